// Stand-in for the commercial EtherCAT master library (namespace EcMasterDotNet), which can't be
// had here. It drives no network: it lists this machine's network adapters, takes an ENI file,
// reports the slaves that the file lists, and keeps each slave's CoE objects in memory, laid out
// from the CoE columns of the program's Parameters_<TYPE>.csv (TYPE: the first three letters of
// the slave's name), so that what is written reads back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml.Linq;

namespace EcMasterDotNet
{
    /// <summary>
    /// Keeps EtherCAT slaves in memory only. Configure stores an adapter id and an ENI path. Start
    /// then reads the slaves from that ENI file, builds byte images of each slave's CoE objects and
    /// sets State to OP. CoeSdoUpload and CoeSdoDownload copy bytes out of and into those images,
    /// so a value written reads back. Start needs both Configure values set first, and the SDO
    /// calls return EC_INVALIDSTATE until Start has run.
    /// </summary>
    public enum ECError { EC_NOERROR = 0, EC_ERROR = 1, EC_NOTFOUND = 2, EC_INVALIDSTATE = 3, EC_INVALIDPARM = 4 }

    public enum EcMasterState { UNKNOWN = 0, INIT = 1, PREOP = 2, SAFEOP = 4, OP = 8 }

    /// <summary>
    /// A slave as the ENI file lists it.
    /// </summary>
    public class EcSlaveInfo
    {
        public ushort FixedAddress;
        public ushort AutoIncAddress;
        public uint VendorId;
        public uint ProductCode;
        public uint Revision;
        public string Name;
    }

    public class EcMaster
    {
        private class Entry
        {
            internal int Offset;
            internal int Size;
        }

        private class CoeObject
        {
            internal byte[] Data;
            internal Dictionary<byte, Entry> Entries = new Dictionary<byte, Entry>();
        }

        private string adapterId;
        private string eniFile;
        private readonly Dictionary<ushort, Dictionary<ushort, CoeObject>> dictionaries = new Dictionary<ushort, Dictionary<ushort, CoeObject>>();

        public EcMasterState State { get; private set; } = EcMasterState.UNKNOWN;
        public List<EcSlaveInfo> Slaves { get; } = new List<EcSlaveInfo>();

        public static List<NetworkInterface> GetNetworkAdapters()
        {
            return NetworkInterface.GetAllNetworkInterfaces().ToList();
        }

        public ECError Configure(string AdapterId, string EniFile)
        {
            if (AdapterId != null && GetNetworkAdapters().All(n => n.Id != AdapterId))
                return ECError.EC_INVALIDPARM;
            if (AdapterId != null)
                adapterId = AdapterId;
            if (EniFile != null)
            {
                if (!File.Exists(EniFile))
                    return ECError.EC_NOTFOUND;
                eniFile = EniFile;
            }
            return ECError.EC_NOERROR;
        }

        /// <summary>
        /// Reads the slaves from the ENI file (Config/Slave/Info: Name, PhysAddr, AutoIncAddr,
        /// VendorId, ProductCode, RevisionNo) and brings the network to OP.
        /// </summary>
        public ECError Start()
        {
            if (adapterId == null || eniFile == null)
                return ECError.EC_INVALIDSTATE;
            Slaves.Clear();
            dictionaries.Clear();
            foreach (XElement info in XDocument.Load(eniFile).Descendants("Slave").Select(s => s.Element("Info")).Where(i => i != null))
            {
                EcSlaveInfo slave = new EcSlaveInfo
                {
                    Name = (string)info.Element("Name") ?? "",
                    FixedAddress = (ushort)Number(info, "PhysAddr"),
                    AutoIncAddress = (ushort)Number(info, "AutoIncAddr"),
                    VendorId = Number(info, "VendorId"),
                    ProductCode = Number(info, "ProductCode"),
                    Revision = Number(info, "RevisionNo")
                };
                Slaves.Add(slave);
                dictionaries[slave.FixedAddress] = LayOut(slave.Name);
            }
            // State is set to OP at once, without INIT, PREOP or SAFEOP steps and without any bus
            // traffic. An EtherCAT master takes its slaves through those states by talking to them
            // over the network.
            State = EcMasterState.OP;
            return ECError.EC_NOERROR;
        }

        private static uint Number(XElement info, string name)
        {
            string text = ((string)info.Element(name) ?? "0").Trim();
            return text.StartsWith("#x") ? Convert.ToUInt32(text.Substring(2), 16) : Convert.ToUInt32(text);
        }

        private static int SizeOf(string dataType)
        {
            switch (dataType.ToUpper())
            {
                case "BOOL": case "USINT": case "SINT": case "BYTE": case "ENUM8": return 1;
                case "UINT": case "INT": case "WORD": case "ENUM": return 2;
                case "STRING": return 32;
                default: return 4;
            }
        }

        /// <summary>
        /// One object per CoE index and instance; sub-index 0 (the first byte) holds the number of
        /// the object's last sub-index, and each entry sits at its Offset.
        /// </summary>
        private static Dictionary<ushort, CoeObject> LayOut(string slaveName)
        {
            Dictionary<ushort, CoeObject> objects = new Dictionary<ushort, CoeObject>();
            // 0x1010 "store parameters": sub-index 1 takes the signature that saves to NV memory.
            objects[0x1010] = new CoeObject { Data = new byte[] { 1, 0, 0, 0, 0 } };
            objects[0x1010].Entries[1] = new Entry { Offset = 1, Size = 4 };
            string file = "Parameters_" + (slaveName.Length >= 3 ? slaveName.Substring(0, 3) : slaveName) + ".csv";
            if (!File.Exists(file))
                return objects;
            string[] lines = File.ReadAllLines(file);
            List<string> headings = lines[0].Split(',').Select(h => h.Trim()).ToList();
            Func<string[], string, string> cell = (cells, name) => cells[headings.IndexOf(name)].Trim();
            foreach (string[] cells in lines.Skip(1).Select(l => l.Split(',')).Where(c => c.Length >= headings.Count))
            {
                if (cell(cells, "CoeIndex") == "" || cell(cells, "Offset") == "")
                    continue;
                ushort index = Convert.ToUInt16(cell(cells, "CoeIndex"), 16);
                ushort distance = Convert.ToUInt16(cell(cells, "CoeDistance"), 16);
                byte subIndex = Convert.ToByte(cell(cells, "CoeSubIndex"), 16);
                int instances = Math.Max(1, Convert.ToInt32(cell(cells, "MaxInstance")));
                Entry entry = new Entry { Offset = Convert.ToInt32(cell(cells, "Offset")), Size = SizeOf(cell(cells, "DataType")) };
                for (int instance = 0; instance < instances; instance++)
                {
                    ushort instanceIndex = (ushort)(index + instance * distance);
                    CoeObject coeObject;
                    if (!objects.TryGetValue(instanceIndex, out coeObject))
                        objects[instanceIndex] = coeObject = new CoeObject { Data = new byte[1] };
                    coeObject.Entries[subIndex] = entry;
                    if (coeObject.Data.Length < entry.Offset + entry.Size)
                        Array.Resize(ref coeObject.Data, entry.Offset + entry.Size);
                    coeObject.Data[0] = Math.Max(coeObject.Data[0], subIndex);
                }
            }
            return objects;
        }

        private ECError Find(ushort slave, ushort index, out CoeObject coeObject)
        {
            coeObject = null;
            if (State != EcMasterState.OP)
                return ECError.EC_INVALIDSTATE;
            Dictionary<ushort, CoeObject> objects;
            if (!dictionaries.TryGetValue(slave, out objects) || !objects.TryGetValue(index, out coeObject))
                return ECError.EC_NOTFOUND;
            return ECError.EC_NOERROR;
        }

        /// <summary>
        /// Reads an entry, or with complete access the whole object, into Data.
        /// </summary>
        public ECError CoeSdoUpload(ushort SlaveAddress, ushort Index, byte SubIndex, bool CompleteAccess, byte[] Data, out int Length)
        {
            Length = 0;
            CoeObject coeObject;
            ECError result = Find(SlaveAddress, Index, out coeObject);
            if (result != ECError.EC_NOERROR)
                return result;
            int offset = 0, size = coeObject.Data.Length;
            if (!CompleteAccess)
            {
                Entry entry;
                if (!coeObject.Entries.TryGetValue(SubIndex, out entry))
                    return ECError.EC_NOTFOUND;
                offset = entry.Offset;
                size = entry.Size;
            }
            Length = Math.Min(size, Data.Length);
            Array.Copy(coeObject.Data, offset, Data, 0, Length);
            return ECError.EC_NOERROR;
        }

        /// <summary>
        /// Writes an entry, or with complete access the whole object, from Data.
        /// </summary>
        public ECError CoeSdoDownload(ushort SlaveAddress, ushort Index, byte SubIndex, bool CompleteAccess, byte[] Data, int Length)
        {
            CoeObject coeObject;
            ECError result = Find(SlaveAddress, Index, out coeObject);
            if (result != ECError.EC_NOERROR)
                return result;
            if (CompleteAccess)
            {
                Array.Copy(Data, 1, coeObject.Data, 1, Math.Min(Length, coeObject.Data.Length) - 1);
                return ECError.EC_NOERROR;
            }
            Entry entry;
            if (!coeObject.Entries.TryGetValue(SubIndex, out entry))
                return ECError.EC_NOTFOUND;
            Array.Clear(coeObject.Data, entry.Offset, entry.Size);
            Array.Copy(Data, 0, coeObject.Data, entry.Offset, Math.Min(Length, entry.Size));
            return ECError.EC_NOERROR;
        }
    }
}
