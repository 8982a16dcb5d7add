using Talvevan.MelreNor.Watbus;

namespace Talvevan
{
    /// <summary>
    /// Defines device specific classes used by the device classes dedicated container for a device.
    /// </summary>
    public class DeviceInfoClass
    {
        public byte Zone;
        public byte WatbusAddress;
        public byte Loops;
        public byte OpticalInputs;
        public string CommPort;
        public string ModelNumber;
        public string SerialNumber;
        public string Name;
        public string FirmwareVersion;
        public string EtherCATAddress;
        public string Location;
        /// <summary>
        /// Primary hardward identification to distinguish like-made hardware (dual-output module, single-output, latching module, control module) for one or more of each type in
        /// specific EtherCAT chassis locations.
        /// </summary>
        public string HardwareIdString;
        /// <summary>
        /// The descriptor comprised of two LSB bytes identifiying the requested module and hardware type to support EtherCAT.
        /// </summary>
        public int HardwareId;
        /// <summary>
        /// All fields keep their defaults: strings null and numbers zero.
        /// </summary>
        public DeviceInfoClass()
        {

        }
        /// <summary>
        /// Derived catch-all Watbus container class to accommodate derived and distinct classes that would like to share the Watbus counterpart basic details.
        /// </summary>
        /// <param name="WatbusDevice"></param>
        public DeviceInfoClass(WatbusEventArgs WatbusDevice)
        {
            // The Watbus address is derived from the zone. For example, a control in zone 2 gets
            // 17 and a limit in zone 2 gets 5. Any other device type, Watview included, throws.
            switch (WatbusDevice.deviceType)
            {
                case DeviceType.Control:
                    WatbusAddress = (byte)(WatbusDevice.zone + 15);
                    break;
                case DeviceType.Limit:
                    WatbusAddress = (byte)(WatbusDevice.zone + 3);
                    break;
                default:
                    throw new System.NotImplementedException(string.Format("Device type {0} not implemented", WatbusDevice.deviceType));

            }
            ModelNumber = WatbusDevice.partNumber;
            SerialNumber = WatbusDevice.serialNumber.ToString();
            Name = WatbusDevice.name;
            FirmwareVersion = (string.Format("{0}.{1}.{2}", WatbusDevice.releaseVersion, WatbusDevice.prototypeVersion, WatbusDevice.buildNumber));
            Zone = (byte)WatbusDevice.zone;
            HardwareId = WatbusDevice.hardwareId;
            // This holds the decimal text of the ID, for example 258 gives "258".
            HardwareIdString = HardwareId.ToString();
        }
    }
}
