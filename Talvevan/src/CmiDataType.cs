namespace CmiLib
{
    /// <summary>
    /// The CMI data type codes a CmiPoint carries in its DataType byte.
    /// </summary>
    public static class CmiDataType
    {
        public const byte Char = 1;
        public const byte UnsignedChar = 2;
        public const byte UnsignedInt = 3;
        public const byte Int = 4;
        public const byte UnsignedLong = 5;
        public const byte Long = 6;
        public const byte SensorType = 7;
        public const byte Real = 8;
        public const byte String = 9;
        public const byte Cmi = 12;
        public const byte Enumerated = 15;
    }
}
