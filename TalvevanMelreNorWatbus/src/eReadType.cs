namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This defines the read type options for the local and remote read functions which are unsigned
    /// 8 bit values. Attributes and value read or value-only read.
    /// </summary>
    public enum eReadType : byte
    {
        /// <summary>
        /// 0 is not a member, so default(eReadType) is neither read type.
        /// </summary>
        eREAD_TYPE_VALUE_ONLY = 0x01,
        eREAD_TYPE_VALUE_AND_ATTRIBUTES = 0x02,
        Value = eREAD_TYPE_VALUE_ONLY,
        AllAttributes = eREAD_TYPE_VALUE_AND_ATTRIBUTES
    }
}
