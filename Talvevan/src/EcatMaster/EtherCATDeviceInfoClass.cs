#pragma warning disable 0169
#pragma warning disable 0472
#pragma warning disable 0414
using System;
using System.Collections.Concurrent;

namespace EcatMaster
{
    /// <summary>
    /// Describes one EtherCAT slave and the master it is reached through.
    /// </summary>
    public class EtherCATDeviceInfoClass
    {
        public UInt16 FixedAddress;             // 0 based list of Ethercat devies
        public UInt16 AutoIncAddress;           // list of Ecat Devices begins at 1
        public UInt32 SlaveId;
        public UInt32 EsiRevision;
        public string DeviceName;
        public WatloweCatMasterClass MyEtherCatMaster;

        public EtherCATDeviceInfoClass()
        {

        }
    }
}
