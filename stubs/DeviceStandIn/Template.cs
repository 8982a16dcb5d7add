// Stand-in for a Watbus controller (device), used because there is no hardware here.
// Reads the program's parameter template Parameters_<TYPE>.csv and turns each row into the
// classes, members, instance counts and Watbus representations the simulated device serves.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DeviceStandIn
{
    /// <summary>One member of a class, as declared by one template row.</summary>
    internal sealed class MemberDef
    {
        public byte Class;
        public byte Member;
        public int MaxInstance;
        public string Name;
        public string DataType;
        public string Access;
        public byte Representation;

        public bool Writable { get { return Access == null || Access.IndexOf('W') >= 0; } }
    }

    /// <summary>The classes and members of one device type.</summary>
    internal sealed class DeviceTemplate
    {
        public string Type;
        public string FileName;
        // class -> member -> definition, both sorted ascending so replies list them in order.
        public readonly SortedDictionary<byte, SortedDictionary<byte, MemberDef>> Classes =
            new SortedDictionary<byte, SortedDictionary<byte, MemberDef>>();

        public MemberDef Find(byte cls, byte member)
        {
            SortedDictionary<byte, MemberDef> members;
            MemberDef def;
            if (Classes.TryGetValue(cls, out members) && members.TryGetValue(member, out def))
                return def;
            return null;
        }

        /// <summary>Highest instance of any member of the class, 0 for an unknown class.</summary>
        public int InstanceCount(byte cls)
        {
            SortedDictionary<byte, MemberDef> members;
            if (!Classes.TryGetValue(cls, out members) || members.Count == 0) return 0;
            return members.Values.Max(m => m.MaxInstance);
        }

        public void Add(MemberDef def)
        {
            SortedDictionary<byte, MemberDef> members;
            if (!Classes.TryGetValue(def.Class, out members))
            {
                members = new SortedDictionary<byte, MemberDef>();
                Classes.Add(def.Class, members);
            }
            members[def.Member] = def;
        }

        /// <summary>
        /// Maps a template DataType to the Watbus representation byte. ENUM is the program's
        /// 16-bit enumeration (UploadServiceClass writes it as WideEnum and the editor shows it from
        /// UInt16Value), so it becomes a wide enumeration list; ENUM8 is the 1-byte list.
        /// </summary>
        public static byte RepresentationOf(string dataType)
        {
            switch ((dataType ?? "").Trim().ToUpperInvariant())
            {
                case "REAL":
                case "FLOAT":
                case "EXP":
                    return Rep.Float;
                case "UINT":
                case "WORD":
                    return Rep.UInt16;
                case "INT":
                    return Rep.Int16;
                case "USINT":
                case "BYTE":
                case "BOOL":
                    return Rep.UInt8;
                case "SINT":
                    return Rep.Int8;
                case "DINT":
                case "LONG":
                    return Rep.Int32;
                case "UDINT":
                case "ULONG":
                    return Rep.UInt32;
                case "ENUM":
                case "WIDEENUM":
                    return Rep.WideEnum;
                case "ENUM8":
                    return Rep.Enum;
                case "STRING":
                    return Rep.String;
                case "CMI":
                    return Rep.Cmi;
                default:
                    return Rep.UInt8;
            }
        }

        /// <summary>
        /// The template file for a part number: the first three letters, with ST*/PM* mapped to
        /// STx/PMx and, like ParameterSet.LoadParameterTemplateFromFile, a missing file for those
        /// falling back to RMC.
        /// </summary>
        public static string TypeOf(string partNumber)
        {
            if (partNumber == null || partNumber.Length < 3)
                throw new ArgumentException("part number needs at least three characters: '" + partNumber + "'");
            string type = partNumber.Substring(0, 3);
            if (type[0] == 'S' && type[1] == 'T') type = "STx";
            if (type[0] == 'P' && type[1] == 'M') type = "PMx";
            return type;
        }

        public static DeviceTemplate Load(string dataDir, string type)
        {
            string file = Path.Combine(dataDir, "Parameters_" + type + ".csv");
            if (!File.Exists(file) && (type == "STx" || type == "PMx"))
                file = Path.Combine(dataDir, "Parameters_RMC.csv");
            if (!File.Exists(file))
                throw new FileNotFoundException("no parameter template for device type " + type, file);

            DeviceTemplate t = new DeviceTemplate();
            t.Type = type;
            t.FileName = file;

            string[] lines = File.ReadAllLines(file);
            if (lines.Length == 0) throw new InvalidDataException(file + ": empty");
            List<string> header = lines[0].Split(',').Select(h => h.Trim()).ToList();
            int cClass = Column(header, "Class", file);
            int cMember = Column(header, "Member", file);
            int cMax = Column(header, "MaxInstance", file);
            int cType = Column(header, "DataType", file);
            int cName = header.IndexOf("Name");
            int cAccess = header.IndexOf("Access");

            for (int i = 1; i < lines.Length; i++)
            {
                string[] w = lines[i].Split(',');
                if (w.Length <= cClass) continue;                       // blank line
                if (w[cClass].Trim() == "") continue;                   // the program skips these too
                MemberDef d = new MemberDef();
                d.Class = Convert.ToByte(w[cClass].Trim(), 16);
                d.Member = Convert.ToByte(w[cMember].Trim(), 16);
                d.MaxInstance = Convert.ToByte(w[cMax].Trim(), 10);
                d.DataType = w[cType].Trim().ToUpperInvariant();
                d.Name = cName >= 0 && cName < w.Length ? w[cName] : "";
                d.Access = cAccess >= 0 && cAccess < w.Length ? w[cAccess].Trim() : "RW";
                d.Representation = RepresentationOf(d.DataType);
                if (d.MaxInstance < 1) continue;
                t.Add(d);
            }
            t.EnsureDiscoveryMembers();
            return t;
        }

        static int Column(List<string> header, string name, string file)
        {
            int i = header.IndexOf(name);
            if (i < 0) throw new InvalidDataException(file + ": header has no column " + name);
            return i;
        }

        /// <summary>
        /// Discovery (GetClass of class 1 instance 1) needs members 1-5, 7, 8 (integers), 9, 11,
        /// 17 (strings) and 16 (0x8A = OK). Members a template lacks are added so that any
        /// template still gives a device the library accepts.
        /// </summary>
        void EnsureDiscoveryMembers()
        {
            AddIfMissing(1, "Hardware Id", "UINT");
            AddIfMissing(2, "Firmware Id", "UINT");
            AddIfMissing(3, "Release Version", "UINT");
            AddIfMissing(4, "Prototype Version", "UINT");
            AddIfMissing(5, "Build Number", "UINT");
            AddIfMissing(7, "Serial Number", "UDINT");
            AddIfMissing(8, "Date Code", "UDINT");
            AddIfMissing(9, "Part Number", "STRING");
            AddIfMissing(11, "Device Name", "STRING");
            AddIfMissing(16, "Device Status", "ENUM8");
            AddIfMissing(17, "Hardware Revision", "STRING");
        }

        void AddIfMissing(byte member, string name, string dataType)
        {
            MemberDef d = Find(1, member);
            if (d != null)
            {
                // The part number, name and revision must be strings for the discovery parser.
                if ((member == 9 || member == 11 || member == 17) && d.Representation != Rep.String)
                {
                    Console.Error.WriteLine("warning: {0}: class 1 member {1} is {2}, served as STRING", FileName, member, d.DataType);
                    d.DataType = "STRING";
                    d.Representation = Rep.String;
                }
                return;
            }
            Add(new MemberDef { Class = 1, Member = member, MaxInstance = 1, Name = name, DataType = dataType, Access = "R", Representation = RepresentationOf(dataType) });
        }
    }
}
