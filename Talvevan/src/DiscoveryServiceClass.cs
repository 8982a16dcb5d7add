using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.IO;
using System.Net;
using Talvevan.MelreNor.Watbus;
using Talvevan.MelreNor.Watbus.Connection;
using EcatMaster;

namespace Talvevan
{
    /// <summary>
    /// Used as a basic container for various connection types. <br/>
    /// For widely used names: <see cref="Talvevan.MelreNor.Watbus.Connection.WatbusInterface"/>,
    /// <see cref="Talvevan.MelreNor.Watbus.Connection.WatbusLocation"/>; serial port via RS232 being the traditional type of connection,
    /// USB and Ethernet being newer avenues to providing connections to better serve MelreNor devices.
    /// </summary>
    public class NetworkClass
    {
        /// <summary>
        /// Specific interface, such as a serial port on your computer, to connect to the desired network. <br/>
        /// Properties: Description, Interface (the type associated with Interface). 
        /// </summary>
        public WatbusInterface Interface;
        /// <summary>
        /// A collection of locations that are serviced by the interface on the network.<br/>
        /// For example, a serial port is a location. A USB connection is a location. A specific IP address and the port is a location.
        /// </summary>
        public List<WatbusLocation> Locations;
    }
    /// <summary>
    /// Container to associate a name with an address.
    /// </summary>
    public class WatbusEtherNode
    {
        /// <summary>
        /// The IP address associated with the hard-wired port on the back corner of either the iTools or gateway devices.
        /// </summary>
        public string Address;
        /// <summary>
        /// Friendly name to distinguish between multiple nodes.
        /// </summary>
        public string Name;
    }
    /// <summary>
    /// The mechanism for detecting Talvevan products. <br/>
    /// Searches for, and keeps a list of, networks and devices. Watches for user changes to the Ethernet list in order to add/remove nodes. <br/>
    /// Provides member methods for finding specific devices. <br/>
    /// Translates inbound device information into outbound DeviceClass object for upper-level user interface rendering and interaction.
    /// </summary>
    public class DiscoveryServiceClass
    {
        /// <summary>
        /// A collection containing a network hierarchy. <br/>
        /// The periodic discoveries run by DiscoveryServiceClass populate the System collection. 
        /// </summary>
        public List<NetworkClass> System;
        /// <summary>
        /// The network module used to discover Talvevan devices that are either in master mode, or that 
        /// map to the EtherCAT distributed clock protocols.
        /// </summary>
        private NetworkClass EtherCATNetwork;
        /// <summary>
        /// A collection of known devices. User interface is instructed to iterate through this to determine what devices to display. <br/>
        /// If this collection is empty, the GUI is instructed to display a notification that no connections were found. 
        /// </summary>
        public ObjectSet ObjectRef;

        /// <summary>
        /// Every enqueue below checks for null first, so leaving this queue unassigned suppresses
        /// all "DeviceTreeRefresh" messages without raising an error.
        /// </summary>
        public Queue<string> ActionMessages;
        /// <summary>
        /// List of network nodes to search for on the Ethernet network; populated via reading of a text file named EthernetNodes.txt that is in the Application folder. 
        /// </summary>
        public List<WatbusEtherNode> AddNodes;
        /// <summary>
        /// List of network nodes to ignore when searching the Ethernet network; populated via reading of a text file named EthernetNodes.txt that is in the Application folder. 
        /// </summary>
        public List<WatbusEtherNode> RemoveNodes;
        /// <summary>
        /// The list of devices that this service has discovered so far. Used also by the GUI to display the list of devices to the user. <br/>
        /// The parameters of a specific connected device are placed in the DevicesRef list based on indexing and assignment / pairing with its unique ID. 
        /// </summary>
        public List<DeviceClass> DevicesRef;
        
        /// <summary>
        /// Each device created in a join handler receives the value held at that moment. Assigning
        /// this later does not reach devices already in DevicesRef.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Reference used for interfacing the DLL used specifically for name space EtherCAT, as indicated by its name: EcMasterDotNet.dll.
        /// </summary>
        public WatloweCatMasterClass EcatMaster;
        /// <summary>
        /// Collection of available network adapters for the host workstation.
        /// </summary>
        public List<NetworkInterface> NetworkAdapterList;
        /// <summary>
        /// Polling for additional device details.<br/>
        /// At a regular interval, goes through the list of devices and requests specific pieces of information per device, specifically, 
        /// the class list, the function list and the instances of each known class.
        /// </summary>
        private Timer DetailFinderTimer;
        /// <summary>
        /// Constructor: Initialize objects needed, such as the EtherCAT network entry and the Detail Finder Timer for
        /// subsequent discoveries.
        /// </summary>
        public DiscoveryServiceClass()
        {
            // This list is emptied and rebuilt on every call to DiscoverNetworksAndDevices.
            System = new List<NetworkClass>();

            // The EtherCAT entry is built once here and appended again after every rebuild of
            // System, so the same instance is returned before and after each discovery.
            EtherCATNetwork = new NetworkClass();
            EtherCATNetwork.Interface = new WatbusInterface();
            EtherCATNetwork.Interface.Description = "EtherCAT";
            EtherCATNetwork.Interface.Interface = InterfaceType.Ethernet;
            EtherCATNetwork.Locations = new List<WatbusLocation>();
            WatbusLocation Loc = new WatbusLocation(InterfaceType.Ethernet, "1001", "1001", string.Empty, string.Empty);
            EtherCATNetwork.Locations.Add(Loc);

            AddNodes = new List<WatbusEtherNode>();
            RemoveNodes = new List<WatbusEtherNode>();
            NetworkAdapterList = new List<NetworkInterface>();
            // This is a Windows Forms timer, so Tick runs on the UI thread. It is enabled at once,
            // so DevicesRef must be assigned before the first tick, because the handler locks on
            // it.
            DetailFinderTimer = new Timer();
            DetailFinderTimer.Interval = 100;
            DetailFinderTimer.Tick += new EventHandler(DetailFinderTimer_Tick);
            DetailFinderTimer.Enabled = true;
        }
        /// <summary>
        /// Fires at 100 mSec intervals. <br/>
        /// For each device, the system will ascertain if it has Classes or Functions assigned in order to fill out the list of
        /// meas/ctl/set point/outputs that are available.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailFinderTimer_Tick(object sender, EventArgs e)
        {
            // The budget is shared by devices visited and instance requests sent in one tick. With
            // no instance requests, the 22nd device sees count 21 (21 > 20) and the tick stops, so
            // 21 devices are visited.
            int count = 0;
            int maxCount = 20;

            lock (DevicesRef)
            {
                foreach (DeviceClass Device in DevicesRef)
                {
                    if (count++ > maxCount)
                        break;

                    // A device gets at most one request per tick from this chain. The class list
                    // comes first, the function list once classes are known or requested, and
                    // instance lists only after the class list is known.
                    if (!Device.ClassesKnown && !Device.ClassesRequested)
                        Device.RequestClassList();
                    else if (!Device.FunctionsKnown && !Device.FunctionsRequested)
                        Device.RequestFunctionList();
                    else if (Device.ClassesKnown)
                    {
						foreach (var ClassInfo in Device.DiscoveredClasses)
                        {
							// A null list together with an unset flag means this class has never
							// been asked for its instances.
							if (ClassInfo.InstanceList == null && !ClassInfo.InstancesRequested)
							{
								// Both markers are set before the request goes out, so the next
								// tick skips this class even if no reply has arrived yet.
								ClassInfo.InstancesRequested = true;
								ClassInfo.InstanceList = new List<byte>();  // This null indicates no info, empty list indicates we got a response with no info
								Device.RequestInstanceList(ClassInfo.ClassId);
								// This break leaves only the class loop. Count is already past the
								// limit, so the outer check ends the tick at the next device.
								if (count++ > maxCount)
									break;
							}
						}
                    }
                }
            }
        }
        /// <summary>
        /// Run a periodic search for USB, serial and Ethernet networks.
        /// </summary>
        public void DiscoverNetworksAndDevices()
        {
            // Callers that kept a NetworkClass from an earlier call still hold the old object.
            // Only EtherCATNetwork survives the rebuild.
            System.Clear();
            // One NetworkClass is created per interface the factory reports, with that interface's
            // locations.
            List<WatbusInterface> WatbusConnections = WatbusFactory.AvailableInterfaces();

            foreach (WatbusInterface Interface in WatbusConnections)
            {
                NetworkClass Network = new NetworkClass();
                Network.Interface = Interface;
                Network.Locations = WatbusFactory.AvailableLocations(Interface.Interface);
                System.Add(Network);
            }

            // The EtherCAT entry is typed Ethernet and is appended last. GetEthernetDetails
            // therefore finds a factory-reported Ethernet interface first and returns this entry
            // only when there is none.
            System.Add(EtherCATNetwork);
// posts a message to the user interface, on timer tick, to refresh the device tree control
            if (ActionMessages != null)
                ActionMessages.Enqueue("DeviceTreeRefresh");
        }
        /// <summary>
        /// Provide an EtherCAT connection status indicator; attempt to establish a connection per prevailing port settings data provided. <br/>
        /// Must be filtered for the specific Ethernet adapter to use on the host workstation, and the specific EtherCAT Network Interface Configuration file (ENI) must be specified. <br/>
        /// Required Ethernet settings to make this a functional test so far:<br/>
        /// Manual IP Address: 192.168.0.10<br/>
        /// Subnet Mask: 255.255.255.0<br/>
        /// Jumbo Packets: 9K (set under the attributes tab for the Ethernet adapter setting, under properties for the Ethernet NIC in use)<br/>
        /// </summary>
        /// <param name="Settings">Intended for use by the GUI and the user interface (front-end) to authorize or filter specific connections (serial, usb, ethernet, etc.).</param>
        public void ConnectViaEtherCAT(PortSettingsClass Settings)
        {
            // When EtherCAT is not selected, nothing is touched and no refresh message is posted.
            if (!Settings.UseEtherCAT)
                return;

            NetworkAdapterList = EcatMaster.eCatGetNetworkDevices();

            // The adapter is matched by its exact Description text. With no match the method
            // returns silently, without a message box or a refresh message.
            NetworkInterface Net = NetworkAdapterList.Find(n => n.Description == Settings.EtherCATPort);
            if (Net == null)
                return;

            // The adapter is chosen before the ENI file is set and before the master is
            // initialised.
            EcatMaster.eCatSetNetworkAdapter(Net.Id);

            // These relative paths resolve against the process's current directory.
            if (!Directory.Exists("ENI_Files/"))
                Directory.CreateDirectory("ENI_Files");
            string fileToFind = "ENI_Files/" + Settings.EtherCatEniFile;

            // A missing ENI file only shows a message. Initialisation below is still attempted.
            if (File.Exists(fileToFind))
                EcatMaster.eCatSetEniFilename(fileToFind);
            else
                MessageBox.Show("Can't Find ENI file " + Settings.EtherCatEniFile);
            // A failed init shows its return code, but execution continues to read the state and
            // the device list.
            WatloweCatMasterClass.eCatMasterRC RetVal = EcatMaster.eCatMasterInit();

            if (RetVal != WatloweCatMasterClass.eCatMasterRC.EC_NOERROR)
            {
                MessageBox.Show("Couldn't open EtherCAT network Code:" + RetVal);
            }
            WatloweCatMasterClass.eMASTER_STATE state = EcatMaster.eCatGetState();
            EcatMaster.GetDevices();

// posts a message to the user interface, on timer tick, to refresh the device tree control
            if (ActionMessages != null)
                ActionMessages.Enqueue("DeviceTreeRefresh");
        }
        /// <summary>
        /// Function to call both the Watbus factory and the Watbus connection object: intended to check for a serial connection. <br/>
        /// Subsequent _DeviceJoinedBus, _DeviceLeftBus and _BusClosed functions indicate if a discovery was successful.
        /// </summary>
        /// <param name="Settings"></param>
        public void StartDeviceDiscovery(PortSettingsClass Settings)
        {
            WatbusLocation loc;
            if (Settings.UseSerial)
            {
                // TrimStart strips any leading run of the letters C, O and M in any order. For
                // example "COM3" gives "3" and "COM12" gives "12", while a name without that
                // prefix passes unchanged.
                loc = new WatbusLocation(InterfaceType.Serial, Settings.SerialPort.TrimStart('C', 'O', 'M'), Settings.SerialPort, string.Empty, string.Empty);
                FindAllSerialDevices(loc);
            }
            List<WatbusLocation> USBLocations;
            if (Settings.UseUSB)
            {
                // Each USB location gets its own connection and its own discovery.
                USBLocations = WatbusFactory.AvailableLocations(InterfaceType.Usb);

                if (USBLocations.Count > 0)
                {
                    foreach (WatbusLocation l in USBLocations)
                    {
                        FindAllUsbDevices(l);
                    }
                }
            }
            List<WatbusLocation> NetLocations;
            if (Settings.UseEthernet)
            {
                // The node file is applied before the Ethernet locations are read, so additions
                // and removals from it are already reflected in NetLocations.
                ManageEthernetList();
                NetLocations = WatbusFactory.AvailableLocations(InterfaceType.Ethernet);

                if (NetLocations.Count > 0)
                {
                    foreach (WatbusLocation l in NetLocations)
                    {
                        loc = l;
                        // This blocks the calling thread for 50 ms per location. For example, 10
                        // locations add half a second.
                        global::System.Threading.Thread.Sleep(50);
                        FindAllEtherNetDevices(loc);
                    }
                }
            }
        }
        /// <summary>
        /// Function designed to read the EthernetNodes text file and to call inner functions designed to add or remove nodes.
        /// </summary>
        private void ManageEthernetList()
        {
            // The node lists are not cleared before loading, so each call appends the file's
            // entries again. The add loop skips any address whose location FindLocation already
            // finds.
            LoadEthernetNodeList();
            // Read text file for permitted/prohibited IP addresses
            List<WatbusLocation> Locations = WatbusFactory.AvailableLocations(InterfaceType.Ethernet);
            WatbusLocation Loc;
            foreach (WatbusEtherNode addNode in AddNodes)
            {
                // Only addresses not already present are added, using the name from the file.
                Loc = FindLocation(addNode.Address);
                if (Loc == null)
                    Loc = WatbusFactory.AddLocation(addNode.Address, addNode.Name);
            }
            foreach (WatbusEtherNode RemoveNode in RemoveNodes)
            {
                // Removal goes through the same lookup, so a starred entry removes the first
                // location whose description or host name contains the text.
                Loc = FindLocation(RemoveNode.Address);
                Locations = WatbusFactory.AvailableLocations(InterfaceType.Ethernet);
                if (Loc != null)
                    WatbusFactory.RemoveLocation(Loc);
                Locations = WatbusFactory.AvailableLocations(InterfaceType.Ethernet);
            }
            Locations = WatbusFactory.AvailableLocations(InterfaceType.Ethernet);
        }

        /// <summary>
        /// Looks to see if there is any direct match between the nominal string address and the stored IP address locations.
        /// </summary>
        /// <param name="LocationNameOrIP"></param>
        /// <returns></returns>
        private WatbusLocation FindLocation(string LocationNameOrIP)
        {
            // Without '*', the text is resolved through DNS and its first address is compared
            // exactly with each location. With '*', all stars are stripped and the rest is matched
            // as a substring.
            if (!LocationNameOrIP.Contains("*"))
            {   // Should not end in an "*"
                try
                {
                    // Only the first resolved address is compared. Resolution failures and an
                    // empty address list fall into the catch and yield null.
                    IPHostEntry HostInfo = Dns.GetHostEntry(LocationNameOrIP);
                    string LocationIp = HostInfo.AddressList[0].ToString();
                    List<WatbusLocation> Locations = WatbusFactory.AvailableLocations(InterfaceType.Ethernet);
                    foreach (WatbusLocation Loc in Locations)
                    {
                        if (LocationIp == Loc.Location)
                        {
                            return Loc;
                        }
                    }
                }
                catch { }
            }
            else
            {
                // Each location is reverse-resolved before its description is tested. A location
                // whose lookup throws is skipped even when its description would match.
                List<WatbusLocation> Locations = WatbusFactory.AvailableLocations(InterfaceType.Ethernet);
                foreach (WatbusLocation Loc in Locations)
                {
                    try
                    {
                        IPHostEntry HostInfo = Dns.GetHostEntry(Loc.Location);
                        // For example "*Oven" becomes "Oven" and matches "Lab Oven 2". A bare "*"
                        // becomes empty and matches the first location that resolves.
                        string NewLocString = LocationNameOrIP.Replace("*", "");
                        if (Loc.Description.Contains(NewLocString))
                        {   // Match
                            return Loc;
                        }
                        else if (HostInfo.HostName.Contains(NewLocString))
                        {   // Match
                            return Loc;
                        }
                    }
                    catch { }
                }
            }
            return null;
        }

        /// <summary>
        /// Accesses the text file in the Application folder; reads the contents and breaks them into comma-delimited instructions for processing.
        /// </summary>
        private void LoadEthernetNodeList()
        {
            WatbusEtherNode wNode;
            // Lines before the first "Add" or "Remove" header are parsed and then dropped, because
            // neither list is chosen yet.
            string WriteMode = "";
            string Text;
            string[] values;

            // A missing file is created empty, and nothing is loaded on this call.
            if (!File.Exists("EthernetNodes.txt"))
            {
                File.Create("EthernetNodes.txt").Close();
            }
            else
            {
                StreamReader InputStream = new StreamReader("EthernetNodes.txt");

                while (!InputStream.EndOfStream)
                {
                    Text = InputStream.ReadLine();
                    // Headers must match the whole line exactly and case-sensitively. "add" or "
                    // Add" is read as an address line.
                    if (Text == "Add")
                        WriteMode = "Add";
                    else if (Text == "Remove")
                        WriteMode = "Remove";
                    else
                    {
                        values = Text.Split(',', ';');
                        wNode = new WatbusEtherNode();
                        wNode.Address = values[0].Trim();
                        if (values.Length < 2)
                            wNode.Name = "IP " + wNode.Address;
                        else
                            wNode.Name = values[1].Trim();
                        if (WriteMode == "Add")
                        {
                            AddNodes.Add(wNode);
                        }
                        else if (WriteMode == "Remove")
                        {
                            RemoveNodes.Add(wNode);
                        }
                    }
                }
                InputStream.Close();
            }
        }
        /// <summary>
        /// Overridden to accomodate serial and Ethernet connections. <br/>
        /// Couples the running system to the Watbus library, and establishes connections through those libraries to the individual Talvevan devices present. <br/>
        /// As devices are discovered, they are assigned to their intended DeviceClass (which contains each device's known parameters) by virtue of the
        /// DevicesRef object (a List<DeviceClass>). <br/>
        /// I.E. DeviceClass Temp2 - iTemp2: EZ_ZPAD_SERIAL
        /// </summary>
        /// <param name="Location"></param>
        public void FindAllSerialDevices(WatbusLocation Location)
        {
            // When the connection is not open, no handlers are attached and nothing is searched.
            IWatbusData WatbusConnection = WatbusFactory.GetWatbusConnection(Location);
            if (WatbusConnection.IsOpen())
            {
                // attach delegates to Watbus events
                WatbusConnection.DeviceJoinedBus += new WatbusEventHandler(Serial_DeviceJoinedBus);
                WatbusConnection.DeviceLeftBus += new WatbusEventHandler(Serial_DeviceLeftBus);
                WatbusConnection.BusClosed += new WatbusEventHandler(Serial_BusClosed);

                // Search for control, limit and Watview devices
                WatbusConnection.DiscoverDevices(DeviceType.Control, 1, 17);
                WatbusConnection.DiscoverDevices(DeviceType.Limit, 1, 8);
                WatbusConnection.DiscoverDevices(DeviceType.Watview, 1, 4);
            }
            else
            {
                WatbusConnection = null;
            }
        }
        /// <summary>
        /// Overridden to accomodate serial and Ethernet connections. <br/>
        /// Couples the running system to the Watbus library, and establishes connections through those libraries to the individual Talvevan devices present. <br/>
        /// As devices are discovered, they are assigned to their intended DeviceClass (which contains each device's known parameters) by virtue of the
        /// DevicesRef object (a List<DeviceClass>). <br/>
        /// I.E. DeviceClass Temp2 - iTemp2: EZ_ZPAD_SERIAL
        /// </summary>
        /// <param name="Location"></param>
        public void FindAllUsbDevices(WatbusLocation Location)
        {
            IWatbusData WatbusConnection = WatbusFactory.GetWatbusConnection(Location);
            if (WatbusConnection.IsOpen())
            {
                // attach delegates to Watbus events
                WatbusConnection.DeviceJoinedBus += new WatbusEventHandler(Usb_DeviceJoinedBus);
                WatbusConnection.DeviceLeftBus += new WatbusEventHandler(Usb_DeviceLeftBus);
                WatbusConnection.BusClosed += new WatbusEventHandler(Usb_BusClosed);

                WatbusConnection.DiscoverDevices(DeviceType.Control, 1, 17);
            }
            else
            {
                WatbusConnection = null;
            }
        }
        /// <summary>
        /// Overridden to accomodate serial and Ethernet connections. <br/>
        /// Couples the running system to the Watbus library, and establishes connections through those libraries to the individual Talvevan devices present. <br/>
        /// As devices are discovered, they are assigned to their intended DeviceClass (which contains each device's known parameters) by virtue of the
        /// DevicesRef object (a List<DeviceClass>). <br/>
        /// I.E. DeviceClass Temp2 - iTemp2: EZ_ZPAD_SERIAL
        /// </summary>
        /// <param name="Location"></param>
        public void FindAllEtherNetDevices(WatbusLocation Location)
        {
            IWatbusData WatbusConnection = WatbusFactory.GetWatbusConnection(Location);
            if (WatbusConnection.IsOpen())
            {
                // attach delegates to Watbus events
                WatbusConnection.DeviceJoinedBus += new WatbusEventHandler(EtherNet_DeviceJoinedBus);
                WatbusConnection.DeviceLeftBus += new WatbusEventHandler(EtherNet_DeviceLeftBus);
                WatbusConnection.BusClosed += new WatbusEventHandler(EtherNet_BusClosed);

                WatbusConnection.DiscoverDevices(DeviceType.Control, 1, 17);
            }
            else
            {
                WatbusConnection = null;
            }
        }
        /// <summary>
        /// Event-handling in the Watbus library. A device is located and this function seeks to establish a communication relationship.<br/>
        /// The 'o' will be associated with the DLL; the traditional sender/obj function.<br/>
        /// The 'e' is the ObjectSet associated with the device that has been defined in the watbus library.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void Serial_DeviceJoinedBus(Object o, WatbusEventArgs e)
        {
            // Duplicates are keyed by model and serial number across every connection type. A
            // device already found over another link keeps its first entry, connection type and
            // connection list unchanged.
            bool AlreadyExists = false;
            foreach (DeviceClass dev in DevicesRef)
            {
                if (dev.DeviceInfo.ModelNumber == e.partNumber && dev.DeviceInfo.SerialNumber == e.serialNumber.ToString())
                {
                    AlreadyExists = true;
                }
            }
// if there is a device already using that serial number, and that device is already assigned, do not add another device to the list for that serial number
            if (!AlreadyExists)
            {
                DeviceClass Ref = new DeviceClass();
                Ref.ConnectionType = "Watbus";

                Ref.DeviceInfo.ModelNumber = e.partNumber;
                Ref.DeviceInfo.SerialNumber = e.serialNumber.ToString();
                Ref.DeviceInfo.Name = e.name;
                // For example, release 3, prototype 1 and build 12 give "3.1.12".
                Ref.DeviceInfo.FirmwareVersion = (string.Format("{0}.{1}.{2}", e.releaseVersion, e.prototypeVersion, e.buildNumber));
                Ref.DeviceInfo.Zone = (byte)e.zone;

                // The model number needs at least three characters, or Substring throws. Every
                // model starting "ST" or "PM" collapses to one template name, for example "PM8…"
                // gives "PMx"; other models keep their first three characters.
                Ref.Type = Ref.DeviceInfo.ModelNumber.Substring(0, 3);
                if (Ref.Type[0] == 'S' && Ref.Type[1] == 'T') Ref.Type = "STx";
                if (Ref.Type[0] == 'P' && Ref.Type[1] == 'M') Ref.Type = "PMx";


                Ref.WatbusDevice = e;
                // If the sender is not an IWatbusComplete, the 'as' cast adds null to the list.
                Ref.WatbusConnections.Add(o as IWatbusComplete);
                Ref.TransManagerRef = TransManagerRef;
                // This makes the detail timer begin with the class list for this device.
                Ref.ClassesKnown = false;

                // The template is loaded before the entry is published under the lock, so the
                // timer never sees the device without it.
                Ref.ParameterSet.LoadParameterTemplateFromFile(Ref.Type);

                lock (DevicesRef)
                {
                    DevicesRef.Add(Ref);
                }
            }
// posts a message to the user interface, on timer tick, to refresh the device tree control
            if (ActionMessages != null)
                ActionMessages.Enqueue("DeviceTreeRefresh");
        }
        /// <summary>
        /// Event-handling: Removal of a device from the detection bus.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void Serial_DeviceLeftBus(Object o, WatbusEventArgs e)
        {

        }
        /// <summary>
        /// Event-handling in the Watbus library. Termination of a communication relationship.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void Serial_BusClosed(Object o, WatbusEventArgs e)
        {

        }
        /// <summary>
        /// Event-handling in the Watbus library. A device is located and this function seeks to establish a communication relationship.<br/>
        /// The 'o' will be associated with the DLL; the traditional sender/obj function.<br/>
        /// The 'e' is the ObjectSet associated with the device that has been defined in the watbus library.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void Usb_DeviceJoinedBus(Object o, WatbusEventArgs e)
        {
            bool AlreadyExists = false;
            foreach (DeviceClass dev in DevicesRef)
            {
                if (dev.DeviceInfo.ModelNumber == e.partNumber && dev.DeviceInfo.SerialNumber == e.serialNumber.ToString())
                {
                    AlreadyExists = true;
                }
            }
// if there is a device already using that serial number, and that device is already assigned, do not add another device to the list for that serial number
            if (!AlreadyExists)
            {
                DeviceClass Ref = new DeviceClass();
                // FindDeviceByZone compares against this exact string.
                Ref.ConnectionType = "WatbusUSB";
                Ref.DeviceInfo.ModelNumber = e.partNumber;
                Ref.DeviceInfo.SerialNumber = e.serialNumber.ToString();
                Ref.DeviceInfo.Name = e.name;
                Ref.DeviceInfo.FirmwareVersion = (string.Format("{0}.{1}.{2}", e.releaseVersion, e.prototypeVersion, e.buildNumber));
                Ref.DeviceInfo.Zone = (byte)e.zone;

                Ref.Type = Ref.DeviceInfo.ModelNumber.Substring(0, 3);
                if (Ref.Type[0] == 'S' && Ref.Type[1] == 'T') Ref.Type = "STx";
                if (Ref.Type[0] == 'P' && Ref.Type[1] == 'M') Ref.Type = "PMx";


                Ref.WatbusDevice = e;
                Ref.WatbusConnections.Add(o as IWatbusComplete);
                Ref.TransManagerRef = TransManagerRef;

                Ref.ParameterSet.LoadParameterTemplateFromFile(Ref.Type);

                Ref.ClassesKnown = false;
                Ref.FunctionsKnown = false;
                lock (DevicesRef)
                {
                    DevicesRef.Add(Ref);
                }
            }
// posts a message to the user interface, on timer tick, to refresh the device tree control
            if (ActionMessages != null)
                ActionMessages.Enqueue("DeviceTreeRefresh");
        }
        /// <summary>
        /// Event-handling: Removal of a device from the detection bus.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void Usb_DeviceLeftBus(Object o, WatbusEventArgs e)
        {

        }
        /// <summary>
        /// Event-handling in the Watbus library. Termination of a communication relationship.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void Usb_BusClosed(Object o, WatbusEventArgs e)
        {

        }
        /// <summary>
        /// Event-handling in the Watbus library. A device is located and this function seeks to establish a communication relationship.<br/>
        /// The 'o' will be associated with the DLL; the traditional sender/obj function.<br/>
        /// The 'e' is the ObjectSet associated with the device that has been defined in the watbus library.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void EtherNet_DeviceJoinedBus(Object o, WatbusEventArgs e)
        {
            // The duplicate scan runs before the removal filters. The filters still decide whether
            // anything is added.
            bool AlreadyExists = false;
            foreach (DeviceClass dev in DevicesRef)
            {
                if (dev.DeviceInfo.ModelNumber == e.partNumber && dev.DeviceInfo.SerialNumber == e.serialNumber.ToString())
                {
                    AlreadyExists = true;
                }
            }
            // A part number matching a starred Remove entry drops the device silently, with no
            // refresh message.
            if (IsPartNumberOnRemoveList(e.partNumber))
            {
            }
            else
            {
// if the IP address of the device is on the removal list, do not add that device.
                if (IsIpAddressOnRemoveList(e.busLocation))
                {
                    return;
                }
// if there is a device already using that serial number, and that device is already assigned, do not add another device to the list for that serial number
                if (!AlreadyExists)
                {
                    DeviceClass Ref = new DeviceClass();
                    Ref.ConnectionType = "WatbusEthernet";
                    Ref.DeviceInfo.ModelNumber = e.partNumber;
                    Ref.DeviceInfo.SerialNumber = e.serialNumber.ToString();
                    Ref.DeviceInfo.Name = e.name;
                    Ref.DeviceInfo.FirmwareVersion = (string.Format("{0}.{1}.{2}", e.releaseVersion, e.prototypeVersion, e.buildNumber));
                    Ref.DeviceInfo.Zone = (byte)e.zone;
                    // Only Ethernet entries record the bus location.
                    Ref.DeviceInfo.Location = e.busLocation;
// model number sub-set
                    Ref.Type = Ref.DeviceInfo.ModelNumber.Substring(0, 3);
                    if (Ref.Type[0] == 'S' && Ref.Type[1] == 'T') Ref.Type = "STx";
                    if (Ref.Type[0] == 'P' && Ref.Type[1] == 'M') Ref.Type = "PMx";

                    Ref.WatbusDevice = e;
                    Ref.WatbusConnections.Add(o as IWatbusComplete);
                    Ref.TransManagerRef = TransManagerRef;

                    Ref.ParameterSet.LoadParameterTemplateFromFile(Ref.Type);

                    Ref.ClassesKnown = false;
                    Ref.FunctionsKnown = false;
                    lock (DevicesRef)
                    {
                        DevicesRef.Add(Ref);
                    }
                }
// posts a message to the user interface, on timer tick, to refresh the device tree control
                if (ActionMessages != null)
                    ActionMessages.Enqueue("DeviceTreeRefresh");
            }
        }
        /// <summary>
        /// For instances of device part numbers that should be filtered from display due to their attachment to the host IT/EtherCAT gateway device, for instance, or
        /// a device that should not be used in general because of reservation of the device for internal use by Talvevan test personnel. <br/>
        /// Intended modules to be ignored (whether indivdually, by wildcard, or by ambiguity of any type) are present after the word Remove in the EthernetNodes.txt file.
        /// </summary>
        /// <param name="ModelNumber"></param>
        /// <returns></returns>
        private bool IsPartNumberOnRemoveList(string ModelNumber)
        {
            // Only entries containing '*' act as part-number filters. For example "*PM6" matches
            // any model containing "PM6", and a bare "*" matches every model.
            foreach (WatbusEtherNode node in RemoveNodes)
            {
                if (node.Address.Contains("*"))
                {
                    string test = node.Address.Replace("*", "");
                    if (ModelNumber.Contains(test))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// For instances of device part numbers that should be filtered from display due to their attachment to the host IT/EtherCAT gateway device, for instance, or
        /// a device that should not be used in general because of reservation of the device for internal use by Talvevan test personnel. <br/>
        /// Intended modules to be ignored (whether indivdually, by wildcard, or by ambiguity of any type) are present after the word Remove in the EthernetNodes.txt file.
        /// </summary>
        /// <param name="IpAddress"></param>
        /// <returns></returns>
        private bool IsIpAddressOnRemoveList(string IpAddress)
        {
            foreach (WatbusEtherNode node in RemoveNodes)
            {
                // No DNS lookup happens here, unlike FindLocation, so an entry matches only when
                // written exactly as the device reports its bus location.
                if (IpAddress == node.Address)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Event-handling: Removal of a device from the detection bus.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void EtherNet_DeviceLeftBus(Object o, WatbusEventArgs e)
        {

        }
        /// <summary>
        /// Event-handling in the Watbus library. Termination of a communication relationship.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void EtherNet_BusClosed(Object o, WatbusEventArgs e)
        {

        }
        /// <summary>
        /// Searches the set of access and discovered devices contained in the DevicesRef collection. Target the specific device by using its model number.
        /// </summary>
        /// <param name="ModelNumber"></param>
        /// <returns></returns>
        public DeviceClass FindDeviceByModelNumber(string ModelNumber)
        {
            // The first entry in list order wins when several devices share a model number.
            foreach (DeviceClass info in DevicesRef)
            {
                if (info.DeviceInfo.ModelNumber == ModelNumber)
                    return info;
            }
            return null;
        }
        /// <summary>
        /// Searches the set of access and discovered devices contained in the DevicesRef collection. Target the specific device its abbreviated model type name (iTools, ePAD, HMI, etc.).
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public DeviceClass FindDeviceByType(string Type)
        {
            // Types are stored collapsed, so ST and PM devices are found only with "STx" or "PMx".
            foreach (DeviceClass info in DevicesRef)
            {
                if (info.Type == Type)
                    return info;
            }
            return null;
        }
        /// <summary>
        /// Naming convention utilitized by Talvevan manufacturing to assign configured, matching devices in a chassis an ID that coordinates their presentation to 
        /// iTools systems.<br/>
        /// Searches the set of access and discovered devices contained in the DevicesRef collection. Target the specific device by its zone and connection type.
        /// </summary>
        /// <param name="Zone"></param>
        /// <param name="Connection"></param>
        /// <returns></returns>
        public DeviceClass FindDeviceByZone(byte Zone, string Connection)
        {
            // Connection must be one of "Watbus", "WatbusUSB" or "WatbusEthernet", as set by the
            // join handlers.
            foreach (DeviceClass info in DevicesRef)
            {
                if (info.ConnectionType == Connection && info.DeviceInfo.Zone == Zone)
                    return info;
            }
            return null;
        }
        /// <summary>
        /// Collects the details of any serial port-based Watbus connections.
        /// </summary>
        /// <returns></returns>
        public NetworkClass GetSerialDetails()
        {
            // This returns null until DiscoverNetworksAndDevices has run, and only the first
            // serial network is returned.
            foreach (NetworkClass network in System)
            {
                if (network.Interface.Interface == InterfaceType.Serial)
                    return network;
            }
            return null;
        }
        /// <summary>
        /// Collects the details of any Ethernet-based Watbus connections: Assumes only one Ethernet adapter is operational for Talvevan applications.
        /// </summary>
        /// <returns></returns>
        public NetworkClass GetEthernetDetails()
        {
            foreach (NetworkClass network in System)
            {
                if (network.Interface.Interface == InterfaceType.Ethernet)
                    return network;
            }
            return null;
        }
        /// <summary>
        /// Collects the EtherCAT details established in the discovery service module; as the module is defined for a single method of connection, this object is specific and serves its API support role.
        /// </summary>
        /// <returns></returns>
        public NetworkClass GetEtherCATDetails()
        {
            // The same instance is returned even before any discovery has run.
            return EtherCATNetwork;
        }
        /// <summary>
        /// Collects the details of any USB-based Watbus connections: Assumes only one USB channel is in play.
        /// </summary>
        /// <returns></returns>
        public NetworkClass GetUSBDetails()
        {
            foreach (NetworkClass network in System)
            {
                if (network.Interface.Interface == InterfaceType.Usb)
                    return network;
            }
            return null;
        }
        /// <summary>
        /// Call-back for a device model list request; no action is taken on the response.
        /// </summary>
        /// <param name="Trans"></param>
        private void WatbusDiscoveryResponse(Transaction Trans)
        {
        }
    }
}
