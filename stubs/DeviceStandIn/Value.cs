// Stand-in for a Watbus controller (device), used because there is no hardware here.
// Member values and their Watbus encoding: a representation byte, then the data, big-endian.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DeviceStandIn
{
    /// <summary>Watbus representation bytes (the library's DataRepresentation codes).</summary>
    internal static class Rep
    {
        public const byte UInt8 = 0x01;
        public const byte Int8 = 0x02;
        public const byte UInt16 = 0x03;
        public const byte Int16 = 0x04;
        public const byte UInt32 = 0x05;
        public const byte Int32 = 0x06;
        public const byte Enum = 0x07;          // count, then 1 byte per entry
        public const byte Float = 0x08;
        public const byte String = 0x09;        // length including the NUL, bytes, 00
        public const byte ListOfBytes = 0x0A;   // count, then 1 byte per entry
        public const byte Cmi = 0x0C;           // class, member, instance
        public const byte WideEnum = 0x0F;      // count, then 2 bytes per entry
        public const byte Raw = 0x11;           // 4 bytes
        public const byte RawShort = 0x12;      // 2 bytes
        public const byte ListOfUInt16 = 0x14;  // count, then 2 bytes per entry
        public const byte ReadError = 0xFF;     // member read error, no data

        public static bool IsInteger(byte rep)
        {
            switch (rep)
            {
                case UInt8: case Int8: case UInt16: case Int16: case UInt32: case Int32:
                case Enum: case WideEnum: case Raw: case RawShort:
                    return true;
            }
            return false;
        }
    }

    /// <summary>A member value in one representation.</summary>
    internal sealed class Value
    {
        public byte Rep;
        public long Long;
        public float Float;
        public string Text = "";
        public byte CmiClass, CmiMember, CmiInstance;
        public List<int> List;  // list representations (0x0A, 0x14) only

        static readonly Encoding Utf8 = new UTF8Encoding(false);

        public static Value Default(byte rep)
        {
            return new Value { Rep = rep };
        }

        public Value Clone()
        {
            Value v = (Value)MemberwiseClone();
            if (List != null) v.List = new List<int>(List);
            return v;
        }

        public override string ToString()
        {
            switch (Rep)
            {
                case DeviceStandIn.Rep.Float: return Float.ToString("R", CultureInfo.InvariantCulture);
                case DeviceStandIn.Rep.String: return "\"" + Text + "\"";
                case DeviceStandIn.Rep.Cmi: return CmiClass + "|" + CmiMember + "|" + CmiInstance;
                case DeviceStandIn.Rep.ListOfBytes:
                case DeviceStandIn.Rep.ListOfUInt16: return "[" + string.Join(" ", List ?? new List<int>()) + "]";
                default: return Long.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Appends the representation byte and the data.</summary>
        public void Encode(List<byte> o)
        {
            o.Add(Rep);
            switch (Rep)
            {
                case DeviceStandIn.Rep.UInt8:
                case DeviceStandIn.Rep.Int8:
                    o.Add((byte)Long);
                    break;
                case DeviceStandIn.Rep.UInt16:
                case DeviceStandIn.Rep.Int16:
                case DeviceStandIn.Rep.RawShort:
                    Be16(o, Long);
                    break;
                case DeviceStandIn.Rep.UInt32:
                case DeviceStandIn.Rep.Int32:
                case DeviceStandIn.Rep.Raw:
                    Be32(o, Long);
                    break;
                case DeviceStandIn.Rep.Float:
                    Be32(o, BitConverter.ToInt32(BitConverter.GetBytes(Float), 0));
                    break;
                case DeviceStandIn.Rep.Enum:
                    // The library's decoder skips the count and reads exactly one entry, so the
                    // current value always goes out as a list of one.
                    o.Add(1);
                    o.Add((byte)Long);
                    break;
                case DeviceStandIn.Rep.WideEnum:
                    o.Add(1);
                    Be16(o, Long);
                    break;
                case DeviceStandIn.Rep.String:
                    {
                        byte[] b = Utf8.GetBytes(Text ?? "");
                        int n = Math.Min(b.Length, 254);
                        o.Add((byte)(n + 1));
                        for (int i = 0; i < n; i++) o.Add(b[i]);
                        o.Add(0);
                    }
                    break;
                case DeviceStandIn.Rep.Cmi:
                    o.Add(CmiClass); o.Add(CmiMember); o.Add(CmiInstance);
                    break;
                case DeviceStandIn.Rep.ListOfBytes:
                    {
                        List<int> l = List ?? new List<int>();
                        o.Add((byte)l.Count);
                        foreach (int x in l) o.Add((byte)x);
                    }
                    break;
                case DeviceStandIn.Rep.ListOfUInt16:
                    {
                        List<int> l = List ?? new List<int>();
                        o.Add((byte)l.Count);
                        foreach (int x in l) Be16(o, x);
                    }
                    break;
                default:
                    throw new InvalidOperationException("cannot encode representation " + Rep);
            }
        }

        /// <summary>
        /// Reads a representation byte and its data at index, as the library's SetValue,
        /// SetRandomValues and SetClass lay them out. Returns null (and leaves index) when the
        /// representation is unknown or the data is short.
        /// </summary>
        public static Value Decode(byte[] a, ref int index)
        {
            int i = index;
            if (i >= a.Length) return null;
            Value v = new Value { Rep = a[i++] };
            switch (v.Rep)
            {
                case DeviceStandIn.Rep.UInt8:
                    if (i + 1 > a.Length) return null;
                    v.Long = a[i]; i += 1; break;
                case DeviceStandIn.Rep.Int8:
                    if (i + 1 > a.Length) return null;
                    v.Long = (sbyte)a[i]; i += 1; break;
                case DeviceStandIn.Rep.UInt16:
                case DeviceStandIn.Rep.RawShort:
                    if (i + 2 > a.Length) return null;
                    v.Long = (a[i] << 8) | a[i + 1]; i += 2; break;
                case DeviceStandIn.Rep.Int16:
                    if (i + 2 > a.Length) return null;
                    v.Long = (short)((a[i] << 8) | a[i + 1]); i += 2; break;
                case DeviceStandIn.Rep.UInt32:
                case DeviceStandIn.Rep.Raw:
                    if (i + 4 > a.Length) return null;
                    v.Long = (uint)Rd32(a, i); i += 4; break;
                case DeviceStandIn.Rep.Int32:
                    if (i + 4 > a.Length) return null;
                    v.Long = Rd32(a, i); i += 4; break;
                case DeviceStandIn.Rep.Float:
                    if (i + 4 > a.Length) return null;
                    v.Float = BitConverter.ToSingle(BitConverter.GetBytes(Rd32(a, i)), 0); i += 4; break;
                case DeviceStandIn.Rep.Enum:
                    {
                        if (i + 1 > a.Length) return null;
                        int n = a[i++];
                        if (n < 1 || i + n > a.Length) return null;
                        v.Long = a[i]; i += n;
                    }
                    break;
                case DeviceStandIn.Rep.WideEnum:
                    {
                        if (i + 1 > a.Length) return null;
                        int n = a[i++];
                        if (n < 1 || i + 2 * n > a.Length) return null;
                        v.Long = (a[i] << 8) | a[i + 1]; i += 2 * n;
                    }
                    break;
                case DeviceStandIn.Rep.String:
                    {
                        if (i + 1 > a.Length) return null;
                        int n = a[i++];                 // includes the NUL
                        if (i + n > a.Length) return null;
                        int len = n;
                        while (len > 0 && a[i + len - 1] == 0) len--;
                        v.Text = Utf8.GetString(a, i, len);
                        i += n;
                    }
                    break;
                case DeviceStandIn.Rep.Cmi:
                    if (i + 3 > a.Length) return null;
                    v.CmiClass = a[i]; v.CmiMember = a[i + 1]; v.CmiInstance = a[i + 2]; i += 3;
                    break;
                case DeviceStandIn.Rep.ListOfBytes:
                    {
                        if (i + 1 > a.Length) return null;
                        int n = a[i++];
                        if (i + n > a.Length) return null;
                        v.List = new List<int>();
                        for (int k = 0; k < n; k++) v.List.Add(a[i + k]);
                        i += n;
                    }
                    break;
                case DeviceStandIn.Rep.ListOfUInt16:
                    {
                        if (i + 1 > a.Length) return null;
                        int n = a[i++];
                        if (i + 2 * n > a.Length) return null;
                        v.List = new List<int>();
                        for (int k = 0; k < n; k++) v.List.Add((a[i + 2 * k] << 8) | a[i + 2 * k + 1]);
                        i += 2 * n;
                    }
                    break;
                default:
                    return null;
            }
            index = i;
            return v;
        }

        /// <summary>
        /// Converts a written value to the member's own representation, the way a device stores a
        /// write: numbers are converted and truncated to the member's size. Null when the kinds do
        /// not mix (text into a number that does not parse, anything but a reference into a CMI).
        /// </summary>
        public static Value ConvertTo(Value src, byte rep)
        {
            Value v = new Value { Rep = rep };
            if (rep == DeviceStandIn.Rep.Float)
            {
                if (src.Rep == DeviceStandIn.Rep.Float) v.Float = src.Float;
                else if (DeviceStandIn.Rep.IsInteger(src.Rep)) v.Float = src.Long;
                else if (src.Rep == DeviceStandIn.Rep.String && float.TryParse(src.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v.Float)) { }
                else return null;
                return v;
            }
            if (DeviceStandIn.Rep.IsInteger(rep))
            {
                long x;
                if (DeviceStandIn.Rep.IsInteger(src.Rep)) x = src.Long;
                else if (src.Rep == DeviceStandIn.Rep.Float) x = (long)Math.Round(src.Float);
                else if (src.Rep == DeviceStandIn.Rep.String && long.TryParse(src.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out x)) { }
                else return null;
                switch (rep)
                {
                    case DeviceStandIn.Rep.UInt8: case DeviceStandIn.Rep.Enum: x &= 0xFF; break;
                    case DeviceStandIn.Rep.Int8: x = (sbyte)x; break;
                    case DeviceStandIn.Rep.UInt16: case DeviceStandIn.Rep.WideEnum: case DeviceStandIn.Rep.RawShort: x &= 0xFFFF; break;
                    case DeviceStandIn.Rep.Int16: x = (short)x; break;
                    case DeviceStandIn.Rep.UInt32: case DeviceStandIn.Rep.Raw: x &= 0xFFFFFFFFL; break;
                    case DeviceStandIn.Rep.Int32: x = (int)x; break;
                }
                v.Long = x;
                return v;
            }
            if (rep == DeviceStandIn.Rep.String)
            {
                v.Text = src.Rep == DeviceStandIn.Rep.String ? src.Text : src.ToString();
                return v;
            }
            if (rep == DeviceStandIn.Rep.Cmi)
            {
                if (src.Rep != DeviceStandIn.Rep.Cmi) return null;
                v.CmiClass = src.CmiClass; v.CmiMember = src.CmiMember; v.CmiInstance = src.CmiInstance;
                return v;
            }
            if (rep == DeviceStandIn.Rep.ListOfBytes || rep == DeviceStandIn.Rep.ListOfUInt16)
            {
                if (src.List == null) return null;
                v.List = new List<int>(src.List);
                return v;
            }
            return null;
        }

        /// <summary>
        /// Maximum and minimum for the attribute replies. The library accepts only plain numeric
        /// representations there (byte, char, shorts, longs, float), so enumerations, strings and
        /// references report byte limits.
        /// </summary>
        public static Value Limit(byte rep, bool max)
        {
            switch (rep)
            {
                case DeviceStandIn.Rep.Int8: return new Value { Rep = rep, Long = max ? 127 : -128 };
                case DeviceStandIn.Rep.UInt16: return new Value { Rep = rep, Long = max ? 0xFFFF : 0 };
                case DeviceStandIn.Rep.Int16: return new Value { Rep = rep, Long = max ? 32767 : -32768 };
                case DeviceStandIn.Rep.UInt32: return new Value { Rep = rep, Long = max ? 0xFFFFFFFFL : 0 };
                case DeviceStandIn.Rep.Int32: return new Value { Rep = rep, Long = max ? int.MaxValue : int.MinValue };
                case DeviceStandIn.Rep.Float: return new Value { Rep = rep, Float = max ? 99999.0f : -99999.0f };
                case DeviceStandIn.Rep.WideEnum: return new Value { Rep = DeviceStandIn.Rep.UInt16, Long = max ? 0xFFFF : 0 };
                case DeviceStandIn.Rep.String: return new Value { Rep = DeviceStandIn.Rep.UInt8, Long = max ? 31 : 0 };
                default: return new Value { Rep = DeviceStandIn.Rep.UInt8, Long = max ? 0xFF : 0 };
            }
        }

        static void Be16(List<byte> o, long x)
        {
            o.Add((byte)(x >> 8)); o.Add((byte)x);
        }

        static void Be32(List<byte> o, long x)
        {
            o.Add((byte)(x >> 24)); o.Add((byte)(x >> 16)); o.Add((byte)(x >> 8)); o.Add((byte)x);
        }

        static int Rd32(byte[] a, int i)
        {
            return (a[i] << 24) | (a[i + 1] << 16) | (a[i + 2] << 8) | a[i + 3];
        }
    }
}
