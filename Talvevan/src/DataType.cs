namespace Talvevan
{
    /// <summary>
    /// The data type tags the polling engine puts on each CmiPoint; the codes are those of
    /// Protocol.DataType.
    /// </summary>
    public enum DataType : byte
    {
        UByte = Protocol.DataType.UByte,
        SByte = Protocol.DataType.Byte,
        UWord = Protocol.DataType.UWord,
        Word = Protocol.DataType.Word,
        ULong = Protocol.DataType.ULong,
        Long = Protocol.DataType.Long,
        Enum = Protocol.DataType.Enum,
        Float = Protocol.DataType.Float,
        String = Protocol.DataType.String,
        CMI = Protocol.DataType.Parameter,
        WideEnum = Protocol.DataType.WideEnum
    }
}
