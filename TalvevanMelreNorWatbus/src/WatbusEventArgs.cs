using System.ComponentModel;

namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// A delegate for general event notification passed back to the calling application.
    /// </summary>
    /// <param name="o">The object this call is to be returned to</param>
    /// <param name="e">The specific event arguments</param>
    public delegate void WatbusEventHandler(object o, WatbusEventArgs e);
    

    /// <summary>
    /// Contains the arguments to pass back to the calling application when specific events occur
    /// this will be used for notification of new controllers getting added to the bus.
    /// </summary>
    public class WatbusEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Also inherits a writable Cancel flag from CancelEventArgs, which starts false.
        /// </summary>
        private InterfaceType _busInterfaceType;

        /// <summary>
        /// Unset, this reads as Usb, the zero member, so it cannot show that no interface was
        /// assigned.
        /// </summary>
        public InterfaceType busInterfaceType
        {
            get { return _busInterfaceType; }
            set { _busInterfaceType = value; }
        }

        private string _busLocation;

        public string busLocation
        {
            get { return _busLocation; }
            set { _busLocation = value; }
        }

        private DeviceType _deviceType;

        /// <summary>
        /// Likewise defaults to Controller, value 0, when never set.
        /// </summary>
        public DeviceType deviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        private int _zone;

        /// <summary>
        /// The zone is also what ToString prints first.
        /// </summary>
        public int zone
        {
            get { return _zone; }
            set { _zone = value; }
        }

        //! Field representing _releaseVersion property.
        private int _releaseVersion;

        //! Get/Set value of _releaseVersion property.
        public int releaseVersion
        {
            get
            {
                return _releaseVersion;
            }
            set
            {
                _releaseVersion = value;
            }
        }

        //! Field representing _prototypeVersion property.
        private int _prototypeVersion;

        //! Get/Set value of _prototypeVersion property.
        public int prototypeVersion
        {
            get
            {
                return _prototypeVersion;
            }
            set
            {
                _prototypeVersion = value;
            }
        }

        //! Field representing _buildNumber property.
        private int _buildNumber;

        //! Get/Set value of _buildNumber property.
        public int buildNumber
        {
            get
            {
                return _buildNumber;
            }
            set
            {
                _buildNumber = value;
            }
        }

        //! Field representing _hardwareId property.
        private int _hardwareId;

        //! Get/Set value of _hardwareId property.
        public int hardwareId
        {
            get
            {
                return _hardwareId;
            }
            set
            {
                _hardwareId = value;
            }
        }

        //! Field representing _firmwareId property.
        private int _firmwareId;

        //! Get/Set value of _firmwareId property.
        public int firmwareId
        {
            get
            {
                return _firmwareId;
            }
            set
            {
                _firmwareId = value;
            }
        }

        private int _serialNumber;

        public int serialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        private int _dateCode;

        public int dateCode
        {
            get { return _dateCode; }
            set { _dateCode = value; }
        }

        /// <summary>
        /// False until set, so a freshly created instance reports the device as not OK.
        /// </summary>
        private bool _deviceOK;

        public bool deviceOK
        {
            get { return _deviceOK; }
            set { _deviceOK = value; }
        }

        /// <summary>
        /// partNumber, revision, name, message and busLocation are all null until set.
        /// </summary>
        private string _partNumber;

        public string partNumber
        {
            get { return _partNumber; }
            set { _partNumber = value; }
        }

        private string _revision;

        public string revision
        {
            get { return _revision; }
            set { _revision = value; }
        }

        private string _name;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _message;

        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Returns the zone, part number and revision of the device to the caller.
        /// </summary>
        /// <returns>A text describing the device.</returns>
        public override string  ToString()
        {
 	        // Null parts print as empty text. For example, zone 3, part "X1" and revision "B" give
 	        // "3: X1 (B)".
 	        return string.Format("{0}: {1} ({2})", zone, partNumber, revision);
        }
    }
}
