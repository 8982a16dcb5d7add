using System;
using System.Collections.Generic;

namespace Talvevan
{
    /// <summary>
    /// A parameter's value. Like a union, the numeric views share one 32-bit store: Byte, UInt16,
    /// UInt32 and Enum read the low bits of what was written last through any of them, and Float
    /// reads the same bits as a single. String reads the text last written to it, or, after a
    /// number was written, that number as text. CMI is kept beside them. Enums, when set, names
    /// the enumeration values of the parameter.
    /// </summary>
    public class ComplexValue : IComparable
    {
        private UInt32 bits;
        private string text = "";
        private bool isFloat;

        public CmiPoint CMI = new CmiPoint();
        public Dictionary<UInt16, string> Enums;

        private void SetBits(UInt32 value, bool floatValue)
        {
            bits = value;
            isFloat = floatValue;
            text = null;
        }

        public Byte Byte { get { return (Byte)bits; } set { SetBits(value, false); } }
        public UInt16 UInt16 { get { return (UInt16)bits; } set { SetBits(value, false); } }
        public UInt32 UInt32 { get { return bits; } set { SetBits(value, false); } }
        public UInt16 Enum { get { return (UInt16)bits; } set { SetBits(value, false); } }

        public float Float
        {
            get { return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0); }
            set { SetBits(BitConverter.ToUInt32(BitConverter.GetBytes(value), 0), true); }
        }

        public string String
        {
            get { return text ?? (isFloat ? Float.ToString() : bits.ToString()); }
            set { text = value; }
        }

        /// <summary>
        /// The name of the current enumeration value, or the number when it has no name.
        /// </summary>
        public string EnumString
        {
            get
            {
                string text;
                if (Enums != null && Enums.TryGetValue(Enum, out text))
                    return text;
                return Enum.ToString();
            }
        }

        /// <summary>
        /// 0 when both hold the same number, string and CMI.
        /// </summary>
        public int CompareTo(object obj)
        {
            ComplexValue other = (ComplexValue)obj;
            int result = bits.CompareTo(other.bits);
            if (result == 0)
                result = string.Compare(String, other.String, StringComparison.Ordinal);
            if (result == 0)
                result = (CMI.Class << 16 | CMI.Member << 8 | CMI.Instance).CompareTo(other.CMI.Class << 16 | other.CMI.Member << 8 | other.CMI.Instance);
            return result;
        }
    }
}
