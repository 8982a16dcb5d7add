/*
 * Wraps one EcMaster instance. Callers configure the adapter and the ENI file, start the master,
 * list the slaves into the shared DeviceRef list, and then move CoE data by SDO upload and
 * download, addressing each slave by its fixed address. Library return codes are cast straight
 * into eCatMasterRC and master states into eMASTER_STATE, so each value matches the library's own.
 * DeviceRef and TransManagerRef must be assigned from outside before GetDevices runs, because it
 * locks the first and hands the second to every new device.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using EcMasterDotNet;
using Talvevan;

namespace EcatMaster
{
    /// <summary>
    /// The program's wrapper over the EtherCAT master library: it chooses the network adapter and
    /// the ENI file, starts the master, adds a DeviceClass for each slave to DeviceRef, and reads
    /// and writes the slaves' CoE objects, whole or one entry at a time.
    /// </summary>
    public class WatloweCatMasterClass
    {
        /// <summary>
        /// Each member takes its ECError value, so casting a library result keeps its meaning; a
        /// library code not listed here still casts but matches no named member.
        /// </summary>
        public enum eCatMasterRC
        {
            EC_NOERROR = ECError.EC_NOERROR,
            EC_ERROR = ECError.EC_ERROR,
            EC_NOTFOUND = ECError.EC_NOTFOUND,
            EC_INVALIDSTATE = ECError.EC_INVALIDSTATE,
            EC_INVALIDPARM = ECError.EC_INVALIDPARM
        }

        /// <summary>
        /// Members copy EcMasterState values one for one, so eCatGetState can cast master.State
        /// directly.
        /// </summary>
        public enum eMASTER_STATE
        {
            eMASTER_STATE_UNKNOWN = EcMasterState.UNKNOWN,
            eMASTER_STATE_INIT = EcMasterState.INIT,
            eMASTER_STATE_PREOP = EcMasterState.PREOP,
            eMASTER_STATE_SAFEOP = EcMasterState.SAFEOP,
            eMASTER_STATE_OP = EcMasterState.OP
        }

        /// <summary>
        /// "save" as CoE object 0x1010 sub-index 1 takes it: the slave stores its parameters.
        /// </summary>
        private const UInt32 SaveSignature = 0x65766173;

        /// <summary>
        /// Handed to every DeviceClass that GetDevices creates, so it must be set before that call.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// GetDevices locks this list object for each lookup and each add; it must be non-null
        /// before GetDevices runs.
        /// </summary>
        public List<DeviceClass> DeviceRef;
        /// <summary>
        /// Written only by eCatMasterInit, which also sets it back to false when a start fails.
        /// </summary>
        public bool Running;

        private readonly EcMaster master = new EcMaster();

        public List<NetworkInterface> eCatGetNetworkDevices()
        {
            return EcMaster.GetNetworkAdapters();
        }

        public eCatMasterRC eCatSetNetworkAdapter(string AdapterId)
        {
            // The adapter and the ENI file go in through separate Configure calls, each passing
            // null for the argument it does not set.
            return (eCatMasterRC)master.Configure(AdapterId, null);
        }

        public eCatMasterRC eCatSetEniFilename(string FileName)
        {
            return (eCatMasterRC)master.Configure(null, FileName);
        }

        public eCatMasterRC eCatMasterInit()
        {
            eCatMasterRC result = (eCatMasterRC)master.Start();
            Running = result == eCatMasterRC.EC_NOERROR;
            return result;
        }

        public eMASTER_STATE eCatGetState()
        {
            return (eMASTER_STATE)master.State;
        }

        /// <summary>
        /// Adds each slave that DeviceRef doesn't hold yet as a DeviceClass, with its type, model
        /// and parameter template, as a device that joins over Watbus gets them.
        /// </summary>
        public void GetDevices()
        {
            foreach (EcSlaveInfo slave in master.Slaves)
            {
                // Slaves are matched by fixed address, and the null test skips entries from other
                // connection types, so a repeated call adds only slaves that are new.
                lock (DeviceRef)
                    if (DeviceRef.Exists(d => d.EtherCATDevice != null && d.EtherCATDevice.FixedAddress == slave.FixedAddress))
                        continue;
                // The lookup lock is released here and taken again only for the add, so it is not
                // held while the parameter template loads.
                DeviceClass Ref = new DeviceClass();
                Ref.ConnectionType = "EtherCAT";
                Ref.DeviceInfo.ModelNumber = slave.Name;
                // The serial number is the fixed address written in decimal.
                Ref.DeviceInfo.SerialNumber = slave.FixedAddress.ToString();
                Ref.DeviceInfo.Name = slave.Name;
                Ref.DeviceInfo.FirmwareVersion = slave.Revision.ToString();
                // Type is the first three characters of the name. For example, "PM8" becomes "PMx"
                // on the next lines, and a two-letter name "ST" is kept whole and then becomes
                // "STx".
                Ref.Type = slave.Name.Length >= 3 ? slave.Name.Substring(0, 3) : slave.Name;
                if (Ref.Type.StartsWith("ST")) Ref.Type = "STx";
                if (Ref.Type.StartsWith("PM")) Ref.Type = "PMx";
                Ref.EtherCATDevice = new EtherCATDeviceInfoClass
                {
                    FixedAddress = slave.FixedAddress,
                    AutoIncAddress = slave.AutoIncAddress,
                    SlaveId = slave.ProductCode,
                    EsiRevision = slave.Revision,
                    DeviceName = slave.Name,
                    MyEtherCatMaster = this
                };
                Ref.TransManagerRef = TransManagerRef;
                // The template is chosen by Type, so every ST or PM slave loads the same family
                // template.
                Ref.ParameterSet.LoadParameterTemplateFromFile(Ref.Type);
                lock (DeviceRef)
                    DeviceRef.Add(Ref);
            }
        }

        public eCatMasterRC ReadCompleteObject(EtherCATDeviceInfoClass Device, ushort CoeIndex, ref byte[] Buffer)
        {
            int length;
            // Complete access starts at sub-index 0. The received length is dropped, so callers
            // learn only the return code and must size Buffer themselves; the ref Buffer is never
            // reassigned.
            return (eCatMasterRC)master.CoeSdoUpload(Device.FixedAddress, CoeIndex, 0, true, Buffer, out length);
        }

        public eCatMasterRC ReadSingle(EtherCATDeviceInfoClass Device, ushort CoeIndex, byte SubIndex, ref byte[] Buffer)
        {
            int length;
            return (eCatMasterRC)master.CoeSdoUpload(Device.FixedAddress, CoeIndex, SubIndex, false, Buffer, out length);
        }

        public eCatMasterRC WriteCompleteObject(EtherCATDeviceInfoClass Device, ushort CoeIndex, byte[] Buffer)
        {
            // The whole Buffer.Length is sent, so the array size sets how many bytes the slave
            // receives.
            return (eCatMasterRC)master.CoeSdoDownload(Device.FixedAddress, CoeIndex, 0, true, Buffer, Buffer.Length);
        }

        public eCatMasterRC WriteSingle(EtherCATDeviceInfoClass Device, ushort CoeIndex, byte SubIndex, byte[] Buffer)
        {
            return (eCatMasterRC)master.CoeSdoDownload(Device.FixedAddress, CoeIndex, SubIndex, false, Buffer, Buffer.Length);
        }

        public eCatMasterRC SaveNvCommand(EtherCATDeviceInfoClass Device)
        {
            // BitConverter.GetBytes gives the four bytes in the machine's byte order, which puts
            // the low byte first on little-endian hosts.
            return WriteSingle(Device, 0x1010, 1, BitConverter.GetBytes(SaveSignature));
        }
    }
}
