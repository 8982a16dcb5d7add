namespace Talvevan
{
    /// <summary>
    /// The value fields are independent; nothing ties them to DataType.
    /// </summary>
    public class CmiPoint
    {
        public byte Class;
        public byte Member;
        public byte Instance;
        public byte DataType;
        public float FloatValue;
        public byte ByteValue;
        public int IntValue;
        public ushort UInt16Value;
        public short Int16Value;
        public uint UInt32Value;
        public int Int32Value;
        public string StringValue;
        public MelreNor.Watbus.Cmi CmiValue;

        public CmiPoint()
        {
        }

        public CmiPoint(byte c, byte m, byte i)
        {
            Class = c;
            Member = m;
            Instance = i;
        }

        /// <summary>
        /// Only FloatValue is filled here; DataType stays zero and must be set separately.
        /// </summary>
        public CmiPoint(byte c, byte m, byte i, float v)
        {
            Class = c;
            Member = m;
            Instance = i;
            FloatValue = v;
        }
    }
}
