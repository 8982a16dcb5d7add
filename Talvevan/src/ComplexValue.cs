using System;
using System.Collections.Generic;

namespace Talvevan
{
    /// <summary>
    /// A parameter's value. The numeric views share one store and each reads the number last
    /// written through any of them: Byte, UInt16, UInt32 and Enum give its whole part in their
    /// width (7.0 gives 7), and Float gives it as a single (3 gives 3.0). String reads the text
    /// last written to it, or, after a number was written, that number as text. CMI is kept beside
    /// them. Enums, when set, names the enumeration values of the parameter.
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

        public Byte Byte { get { return (Byte)UInt32; } set { SetBits(value, false); } }
        public UInt16 UInt16 { get { return (UInt16)UInt32; } set { SetBits(value, false); } }
        public UInt32 UInt32 { get { return isFloat ? (UInt32)(Int64)Float : bits; } set { SetBits(value, false); } }
        public UInt16 Enum { get { return (UInt16)UInt32; } set { SetBits(value, false); } }

        public float Float
        {
            get { return isFloat ? BitConverter.ToSingle(BitConverter.GetBytes(bits), 0) : bits; }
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
        /// A copy holding the same number, string and CMI.
        /// </summary>
        public ComplexValue Copy()
        {
            return (ComplexValue)MemberwiseClone();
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
