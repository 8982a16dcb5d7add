// Stand-in for a Watbus controller (device), used because there is no hardware here.
// One simulated controller: its member values and the answer it gives to each Watbus request.
// The reply layouts follow the library's parsers (TalvevanMelreNorWatbus/src/Connection/
// Watbus_Connection.cs, the ProcessXxxResponse methods and DecodeMemberValue).

using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceStandIn
{
    internal sealed class SimDevice
    {
        /// <summary>Exception codes carried in byte 2 of an exception reply (function | 0x80).</summary>
        public const byte ErrIllegalFunction = 0x01;
        public const byte ErrUnknownAddress = 0x02;   // class, member or instance does not exist
        public const byte ErrBadValue = 0x03;
        public const byte ErrBadRequest = 0x04;       // request too short or malformed

        /// <summary>The functions answered here; sent as the function list (0x1D makes
        /// GetMultipleSupported true).</summary>
        public static readonly byte[] Functions = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x09, 0x0A, 0x13, 0x14, 0x15, 0x19, 0x1A, 0x1D, 0x1E };

        public int Zone;
        public readonly string PartNumber;
        public readonly DeviceTemplate Template;

        readonly Dictionary<int, Value> values = new Dictionary<int, Value>();

        /// <summary>Set by a ChangeZone write; the caller moves the device.</summary>
        public int RequestedZone;

        public SimDevice(int zone, string partNumber, string name, DeviceTemplate template)
        {
            Zone = zone;
            PartNumber = partNumber;
            Template = template;

            foreach (var cls in template.Classes)
                foreach (MemberDef d in cls.Value.Values)
                    for (int inst = 1; inst <= d.MaxInstance; inst++)
                        values[Key(d.Class, d.Member, inst)] = Value.Default(d.Representation);

            // Identity (class 1, instance 1). Serial numbers differ per device because the program
            // treats equal part and serial numbers as the same unit.
            Init(1, 1, template.Type.Sum(ch => (int)ch) & 0xFF);        // hardware id (one byte)
            Init(1, 2, 0x0010);                                         // firmware id
            Init(1, 3, 1);                                              // release version
            Init(1, 4, 0);                                              // prototype version
            Init(1, 5, 100);                                            // build number
            Init(1, 7, 10000 + zone);                                   // serial number
            Init(1, 8, 2401);                                           // date code (yyww)
            Init(1, 16, 0x8A);                                          // status: 0x8A = OK
            InitText(1, 9, partNumber);
            InitText(1, 11, string.IsNullOrEmpty(name) ? template.Type + " zone " + zone : name);
            InitText(1, 17, "A");

            // Analog input sensor errors (class 4 member 2) read 0x3D, "None", as a working
            // sensor's do.
            for (int inst = 1; inst <= template.InstanceCount(4); inst++)
            {
                Value v;
                if (values.TryGetValue(Key(4, 2, inst), out v)) v.Long = 0x3D;
            }
        }

        static int Key(int cls, int member, int instance)
        {
            return (cls << 16) | (member << 8) | instance;
        }

        void Init(byte cls, byte member, long x)
        {
            Value v;
            if (values.TryGetValue(Key(cls, member, 1), out v))
            {
                if (v.Rep == Rep.Float) v.Float = x;
                else if (Rep.IsInteger(v.Rep)) v.Long = x;
                else if (v.Rep == Rep.String) v.Text = x.ToString();
            }
        }

        void InitText(byte cls, byte member, string s)
        {
            Value v;
            if (values.TryGetValue(Key(cls, member, 1), out v) && v.Rep == Rep.String) v.Text = s;
        }

        Value Get(byte cls, byte member, byte instance)
        {
            Value v;
            return values.TryGetValue(Key(cls, member, instance), out v) ? v : null;
        }

        // ------------------------------------------------------------------------------------
        // Request dispatch. Returns the reply ADU, or null when the request expects no reply.
        // ------------------------------------------------------------------------------------
        public byte[] Handle(byte[] a)
        {
            if (a.Length < 2) return null;
            if (a[0] == 0x03) return null;                 // reset (03 EF 22 33 44 55): no reply
            byte fn = a[1];
            switch (fn)
            {
                case 0x01: return Version(a);
                case 0x02: return Discover(a);
                case 0x03:
                case 0x13: return GetValue(a);
                case 0x04:
                case 0x14: return SetValue(a);
                case 0x05:
                case 0x15: return GetClass(a);
                case 0x09:
                case 0x19: return SetRandom(a);
                case 0x0A:
                case 0x1A: return SetClass(a);
                case 0x1D:
                case 0x1E: return GetMultiple(a);
                case 0xEA: return Flash(a);
                default: return Exception(fn, ErrIllegalFunction);
            }
        }

        // Flash image: the data bytes of the S1/S2/S3 records by address, and the records taken.
        readonly SortedDictionary<uint, byte> flashImage = new SortedDictionary<uint, byte>();
        int flashRecords;

        /// <summary>Flash record: 01 EA 01 s3 s2 s1 s0 T N b1..bN (record number, S-record type,
        /// then the record's count byte and bytes: address, data, checksum). Replies 02 EA 01 and the
        /// record number. An end record (S7/S8/S9) prints the image held, on standard output.</summary>
        byte[] Flash(byte[] a)
        {
            if (a.Length < 9 || a[2] != 0x01 || a.Length != 9 + a[8]) return Exception(0xEA, ErrBadRequest);
            int type = a[7];
            int addressSize = type == 1 || type == 9 ? 2 : type == 2 || type == 8 ? 3 : 4;
            flashRecords++;
            if (type >= 1 && type <= 3)
            {
                uint address = 0;
                for (int i = 0; i < addressSize; i++) address = address << 8 | a[9 + i];
                for (int i = 9 + addressSize; i < a.Length - 1; i++) flashImage[address++] = a[i];
            }
            if (type >= 7)
            {
                Console.WriteLine("flash image: {0} records, {1} bytes from 0x{2:X}", flashRecords, flashImage.Count,
                                  flashImage.Count > 0 ? flashImage.Keys.First() : 0);
                Console.Out.Flush();
            }
            return new byte[] { 0x02, 0xEA, 0x01, a[3], a[4], a[5], a[6] };
        }

        static List<byte> Reply(byte fn)
        {
            return new List<byte> { 0x02, fn };
        }

        /// <summary>Exception reply: the request's function with 0x80 set (>= 0x50, which every
        /// parser reports as "Exception response"), then a code.</summary>
        static byte[] Exception(byte fn, byte code)
        {
            return new byte[] { 0x02, (byte)(fn | 0x80), code };
        }

        // 01 01 opt  ->  xx 01 version maxMessage options
        byte[] Version(byte[] a)
        {
            byte opt = a.Length > 2 ? a[2] : (byte)0;
            return new byte[] { 0x02, 0x01, 0x01, 0xFF, opt };
        }

        byte[] Discover(byte[] a)
        {
            if (a.Length < 3) return Exception(0x02, ErrBadRequest);
            byte sub = a[2];
            List<byte> o = Reply(0x02);
            o.Add(sub);
            switch (sub)
            {
                case 0x01:  // function list: xx 02 01 n f...
                    o.Add((byte)Functions.Length);
                    o.AddRange(Functions);
                    return o.ToArray();

                case 0x02:  // class list: xx 02 02 n id...
                    o.Add((byte)Template.Classes.Count);
                    o.AddRange(Template.Classes.Keys);
                    return o.ToArray();

                case 0x03:  // instances: xx 02 03 cls n id...
                    {
                        if (a.Length < 4) return Exception(0x02, ErrBadRequest);
                        int n = Template.InstanceCount(a[3]);
                        if (n == 0) return Exception(0x02, ErrUnknownAddress);
                        o.Add(a[3]);
                        o.Add((byte)n);
                        for (int i = 1; i <= n; i++) o.Add((byte)i);
                        return o.ToArray();
                    }

                case 0x04:  // members: xx 02 04 cls n id...
                    {
                        if (a.Length < 4) return Exception(0x02, ErrBadRequest);
                        SortedDictionary<byte, MemberDef> members;
                        if (!Template.Classes.TryGetValue(a[3], out members)) return Exception(0x02, ErrUnknownAddress);
                        o.Add(a[3]);
                        o.Add((byte)members.Count);
                        o.AddRange(members.Keys);
                        return o.ToArray();
                    }

                case 0x05:  // class name id: xx 02 05 cls hi lo (exactly 6 bytes)
                    {
                        if (a.Length < 4) return Exception(0x02, ErrBadRequest);
                        if (!Template.Classes.ContainsKey(a[3])) return Exception(0x02, ErrUnknownAddress);
                        int nameId = 0x1000 + a[3];
                        o.Add(a[3]);
                        o.Add((byte)(nameId >> 8));
                        o.Add((byte)nameId);
                        return o.ToArray();
                    }

                case 0x06:  // attribute: 01 02 06 attr c m i -> xx 02 06 attr c m i enc
                    {
                        if (a.Length < 7) return Exception(0x02, ErrBadRequest);
                        byte attr = a[3], c = a[4], m = a[5], i = a[6];
                        MemberDef d = Template.Find(c, m);
                        Value v = Get(c, m, i);
                        if (d == null || v == null) return Exception(0x02, ErrUnknownAddress);
                        o.Add(attr); o.Add(c); o.Add(m); o.Add(i);
                        EncodeAttribute(o, attr, d, v, false);
                        return o.ToArray();
                    }

                default:
                    return Exception(0x02, ErrIllegalFunction);
            }
        }

        // 01 fn readType c m i
        //   readType 1 -> xx fn 01 c m i enc            (unknown member: enc = FF, member read error)
        //   readType 2 -> xx fn 02 c m i nameHi nameLo repr access security active presentation
        //                 max min value [enum list]     (unknown member: exception reply)
        byte[] GetValue(byte[] a)
        {
            byte fn = a[1];
            if (a.Length < 6) return Exception(fn, ErrBadRequest);
            byte readType = a[2], c = a[3], m = a[4], i = a[5];
            MemberDef d = Template.Find(c, m);
            Value v = Get(c, m, i);
            List<byte> o = Reply(fn);
            o.Add(readType); o.Add(c); o.Add(m); o.Add(i);
            if (readType == 1)
            {
                if (d == null || v == null) o.Add(Rep.ReadError);
                else v.Encode(o);
                return o.ToArray();
            }
            if (readType == 2)
            {
                if (d == null || v == null) return Exception(fn, ErrUnknownAddress);
                int nameId = NameId(d);
                o.Add((byte)(nameId >> 8)); o.Add((byte)nameId);
                o.Add(v.Rep);
                o.Add(AccessByte(d));
                o.Add(0);       // security
                o.Add(1);       // active
                o.Add(0);       // presentation
                Value.Limit(v.Rep, true).Encode(o);
                Value.Limit(v.Rep, false).Encode(o);
                v.Encode(o);
                if (v.Rep == Rep.Enum || v.Rep == Rep.WideEnum) EncodeEnumList(o, v);
                return o.ToArray();
            }
            return Exception(fn, ErrBadRequest);
        }

        // 01 fn c m i repr value  ->  xx fn c m i enc (the stored value)
        // Class 0x11 member 1 is the zone change (01 04 11 01 01 01 newZone): no reply.
        byte[] SetValue(byte[] a)
        {
            byte fn = a[1];
            if (a.Length < 7) return Exception(fn, ErrBadRequest);
            byte c = a[2], m = a[3], i = a[4];
            int index = 5;
            Value src = Value.Decode(a, ref index);

            if (c == 0x11 && m == 0x01)
            {
                if (src != null && Rep.IsInteger(src.Rep) && src.Long >= 1 && src.Long <= 255)
                    RequestedZone = (int)src.Long;
                return null;
            }

            if (src == null) return Exception(fn, ErrBadValue);
            byte code;
            Value stored = Write(c, m, i, src, out code);
            if (stored == null) return Exception(fn, code);
            List<byte> o = Reply(fn);
            o.Add(c); o.Add(m); o.Add(i);
            stored.Encode(o);
            return o.ToArray();
        }

        /// <summary>Stores a written value; null plus an exception code when it cannot.</summary>
        Value Write(byte c, byte m, byte i, Value src, out byte code)
        {
            code = 0;
            MemberDef d = Template.Find(c, m);
            Value old = Get(c, m, i);
            if (d == null || old == null) { code = ErrUnknownAddress; return null; }
            Value v = Value.ConvertTo(src, d.Representation);
            if (v == null) { code = ErrBadValue; return null; }
            values[Key(c, m, i)] = v;
            return v;
        }

        // 01 fn cls inst  ->  xx fn cls inst n {member enc}...
        byte[] GetClass(byte[] a)
        {
            byte fn = a[1];
            if (a.Length < 4) return Exception(fn, ErrBadRequest);
            byte c = a[2], i = a[3];
            SortedDictionary<byte, MemberDef> members;
            if (!Template.Classes.TryGetValue(c, out members)) return Exception(fn, ErrUnknownAddress);
            List<MemberDef> present = members.Values.Where(d => i >= 1 && i <= d.MaxInstance).ToList();
            if (present.Count == 0) return Exception(fn, ErrUnknownAddress);
            List<byte> o = Reply(fn);
            o.Add(c); o.Add(i); o.Add((byte)present.Count);
            foreach (MemberDef d in present)
            {
                o.Add(d.Member);
                Get(c, d.Member, i).Encode(o);
            }
            return o.ToArray();
        }

        // 01 fn cls inst n {member repr value}...  ->  same layout as GetClass, for the members set
        byte[] SetClass(byte[] a)
        {
            byte fn = a[1];
            if (a.Length < 5) return Exception(fn, ErrBadRequest);
            byte c = a[2], i = a[3];
            int n = a[4];
            if (!Template.Classes.ContainsKey(c)) return Exception(fn, ErrUnknownAddress);
            int index = 5;
            List<KeyValuePair<byte, Value>> written = new List<KeyValuePair<byte, Value>>();
            for (int k = 0; k < n; k++)
            {
                if (index >= a.Length) return Exception(fn, ErrBadRequest);
                byte m = a[index++];
                Value src = Value.Decode(a, ref index);
                if (src == null) return Exception(fn, ErrBadValue);
                byte code;
                Value stored = Write(c, m, i, src, out code);
                if (stored == null) return Exception(fn, code);
                written.Add(new KeyValuePair<byte, Value>(m, stored));
            }
            List<byte> o = Reply(fn);
            o.Add(c); o.Add(i); o.Add((byte)written.Count);
            foreach (var w in written) { o.Add(w.Key); w.Value.Encode(o); }
            return o.ToArray();
        }

        // 01 fn n {c m i repr value}...  ->  xx fn n {c m i}... (the members that were set)
        byte[] SetRandom(byte[] a)
        {
            byte fn = a[1];
            if (a.Length < 3) return Exception(fn, ErrBadRequest);
            int n = a[2];
            int index = 3;
            List<byte[]> done = new List<byte[]>();
            for (int k = 0; k < n; k++)
            {
                if (index + 3 > a.Length) return Exception(fn, ErrBadRequest);
                byte c = a[index], m = a[index + 1], i = a[index + 2];
                index += 3;
                Value src = Value.Decode(a, ref index);
                if (src == null) return Exception(fn, ErrBadValue);
                byte code;
                if (Write(c, m, i, src, out code) != null) done.Add(new[] { c, m, i });
            }
            List<byte> o = Reply(fn);
            o.Add((byte)done.Count);
            foreach (byte[] cmi in done) o.AddRange(cmi);
            return o.ToArray();
        }

        // 01 fn nA attr... nM {c m i}...  ->  xx fn nA attr... nM {c m i, one encoding per attribute}...
        byte[] GetMultiple(byte[] a)
        {
            byte fn = a[1];
            if (a.Length < 4) return Exception(fn, ErrBadRequest);
            int nA = a[2];
            if (3 + nA + 1 > a.Length) return Exception(fn, ErrBadRequest);
            byte[] attrs = new byte[nA];
            Array.Copy(a, 3, attrs, 0, nA);
            int nM = a[3 + nA];
            int index = 4 + nA;
            if (index + 3 * nM > a.Length) return Exception(fn, ErrBadRequest);

            List<byte> o = Reply(fn);
            o.Add((byte)nA);
            o.AddRange(attrs);
            o.Add((byte)nM);
            for (int k = 0; k < nM; k++)
            {
                byte c = a[index], m = a[index + 1], i = a[index + 2];
                index += 3;
                o.Add(c); o.Add(m); o.Add(i);
                MemberDef d = Template.Find(c, m);
                Value v = Get(c, m, i);
                foreach (byte attr in attrs)
                {
                    if (d == null || v == null) EncodeMissingAttribute(o, attr);
                    else EncodeAttribute(o, attr, d, v, true);
                }
            }
            return o.ToArray();
        }

        // ------------------------------------------------------------------------------------
        // Attributes (ids as the library's AttributeId: 1 name, 2 representation, 3 max, 4 min,
        // 5 active, 6 access, 7 enumeration list, 8 presentation, 9 security, 10 value).
        // ------------------------------------------------------------------------------------
        void EncodeAttribute(List<byte> o, byte attr, MemberDef d, Value v, bool multiple)
        {
            switch (attr)
            {
                case 1: { int id = NameId(d); o.Add((byte)(id >> 8)); o.Add((byte)id); } break;
                case 2: o.Add(v.Rep); break;
                case 3: Value.Limit(v.Rep, true).Encode(o); break;
                case 4: Value.Limit(v.Rep, false).Encode(o); break;
                case 5: o.Add(1); break;
                case 6: o.Add(AccessByte(d)); break;
                case 7:
                    if (v.Rep == Rep.Enum || v.Rep == Rep.WideEnum) EncodeEnumList(o, v);
                    else o.Add(0);          // no list: one byte, skipped by both parsers
                    break;
                case 8: o.Add(0); break;
                case 9: o.Add(0); break;
                case 10: v.Encode(o); break;
                default: break;             // the parsers consume nothing for other ids
            }
        }

        /// <summary>
        /// Attributes of a member that does not exist, in a multiple read: the value (and the
        /// representation) read as FF = member read error; limits as byte 0 so the parser does not
        /// fail the whole reply; everything else zero.
        /// </summary>
        static void EncodeMissingAttribute(List<byte> o, byte attr)
        {
            switch (attr)
            {
                case 1: o.Add(0); o.Add(0); break;
                case 2: o.Add(Rep.ReadError); break;
                case 3:
                case 4: o.Add(Rep.UInt8); o.Add(0); break;
                case 5: case 6: case 7: case 8: case 9: o.Add(0); break;
                case 10: o.Add(Rep.ReadError); break;
                default: break;
            }
        }

        /// <summary>Enumeration list: the representation, a count and the entries {0..3, current}.</summary>
        static void EncodeEnumList(List<byte> o, Value v)
        {
            SortedSet<long> entries = new SortedSet<long> { 0, 1, 2, 3, v.Long };
            o.Add(v.Rep);
            o.Add((byte)entries.Count);
            foreach (long e in entries)
            {
                if (v.Rep == Rep.WideEnum) o.Add((byte)(e >> 8));
                o.Add((byte)e);
            }
        }

        static int NameId(MemberDef d)
        {
            return (d.Class << 8) | d.Member;
        }

        static byte AccessByte(MemberDef d)
        {
            string s = (d.Access ?? "").ToUpperInvariant();
            bool r = s.IndexOf('R') >= 0, w = s.IndexOf('W') >= 0;
            return (byte)((r ? 1 : 0) | (w ? 2 : 0));
        }
    }
}
