/*
 * Stands in for one hardware device reached over EtherCAT or Watbus. It holds the device's
 * parameter set, info and discovered classes and functions, and turns each request into a
 * Transaction queued on TransManagerRef. Request methods do nothing until TransManagerRef is set;
 * they target the EtherCAT device when EtherCATDevice is set and use the first entry of
 * WatbusConnections when there is one. Replies come back through callbacks that fill lists, set
 * flags such as NewRmzMode, ClassesKnown and FunctionsKnown, or push text onto OutputConsole for a
 * caller to poll. Instance discovery needs RequestClassList's reply first, because instances are
 * stored on an already discovered class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EcatMaster;
using Talvevan.MelreNor.Watbus;
using Talvevan.MelreNor.Watbus.Connection;


//      If the device has been identified as one we know we will create an
//      instance of the Device Class for it.
//      The device is associated to either an EtherCAT or a Watbus device.
//
//      Because the Device Class is always associated with a hardware device
//      we need to keep communications with the device in both worlds; EtherCAT 
//      and Watbus.
//
//      This class is the surrogate to the device.  Any communications with
//      the hardware is accomplished via the Transaction Manager.

namespace Talvevan
{
    public class DeviceClass
    {
        // Define objects we need that provide services to us.
        // What is available to the device will depend on whether
        // it is tied to EtherCAT or Watbus.  We will have a 
        // member for each type, but only one will be non-NULL.
        public DataClass                    Data;
        public ObjectsContainer             ObjectRef;
        public DeviceInfoClass              DeviceInfo;
        public ParameterSetClass            ParameterSet;
        public EnumsClass                   Enums;
        public Queue<string>                OutputConsole;
        public bool                         RequestFileViewRefresh;
        /// <summary>
        /// While this is null, every request method below returns at once without queuing anything,
        /// so it must be set before any device traffic.
        /// </summary>
        public TransactionManagerClass      TransManagerRef;
        /// <summary>
        /// A non-null value marks an EtherCAT device; its FixedAddress is copied into each
        /// Transaction's EcatAddress.
        /// </summary>
        public EtherCATDeviceInfoClass      EtherCATDevice;
        public string                       ConnectionType;             // "EtherCAT" or "Watbus"
        public string                       Type;                       // "PID", "RMZ", etc.

        // RMZ Mode
        public ushort                       RmzMode;
        /// <summary>
        /// Set by RmzModeResponse whenever a mode arrives; nothing in this class clears it, so a
        /// reader that wants to detect the next reply has to reset it.
        /// </summary>
        public bool                         NewRmzMode;
        /// <summary>
        /// The Requested flags are set when a list request is queued, and the Known flags when a
        /// reply has been processed.
        /// </summary>
        public bool                         ClassesRequested;
        public bool                         FunctionsRequested;
        public bool                         ClassesKnown;
        public bool                         FunctionsKnown;
        public List<ClassInfoClass>         DiscoveredClasses;
        /// <summary>
        /// DiscoveredFunctions and DiscoveredFunctionsNames are filled together, one entry each per
        /// function, so the same index refers to the same function in both.
        /// </summary>
        public List<byte>                   DiscoveredFunctions;
        public List<string>                 DiscoveredFunctionsNames;

        /// <summary>
        /// Request methods use only the entry at index 0; when the list is empty, no Watbus
        /// connection is attached to the transaction.
        /// </summary>
        public List<IWatbusComplete>        WatbusConnections;
        private WatbusEventArgs             watbusDevice;

        // Constructor without the WatbusEventArgs object
        public DeviceClass()
        {

            // Every collection is created here, so response handlers and the
            // WatbusConnections.Count checks never meet a null list; TransManagerRef and
            // EtherCATDevice stay null until the owner assigns them.
            DeviceInfo = new DeviceInfoClass();
            Data = new DataClass( this );
            ParameterSet = new ParameterSetClass();
            Enums = new EnumsClass();
            OutputConsole = new Queue<string>();
            DiscoveredClasses = new List<ClassInfoClass>();
            DiscoveredFunctions = new List<byte>();
            DiscoveredFunctionsNames = new List<string>();
            WatbusConnections = new List<IWatbusComplete>();
        }

        // Watbus Device
        public DeviceClass( WatbusEventArgs WatbusDevice ) : this()
        {
            // The Watbus constructor chains to the default one first, so all lists exist before
            // these assignments.
            this.WatbusDevice = WatbusDevice;

            // Replaces the default DeviceInfo made by the chained constructor with one built from
            // the Watbus event data.
            DeviceInfo = new DeviceInfoClass( WatbusDevice );
        }

        public WatbusEventArgs WatbusDevice
        {
            get { return watbusDevice; }
            set { watbusDevice = value; }
        }

        // Lookup a parameter object given the Class Member Instance ID
        public ParameterClass FindParamViaCMI( byte Class, byte Member, byte Instance )
        {
            // Linear scan of the parameter set that returns the first parameter matching all three
            // of Class, Member and Instance, or null when none matches.
            foreach ( ParameterClass param in ParameterSet.Parameters)
            {

                if ( param.Class == Class
                    && param.Member == Member
                    && param.Instance == Instance )
                {
                    return param;
                }

            }

            return null;
        }

        /// <summary>
        /// Same first-match linear scan as FindParamViaCMI, but keyed on the CoE index and subindex
        /// pair; returns null when nothing matches.
        /// </summary>
        public ParameterClass FindParamViaCoE( ushort CoeIndex, byte SubIndex )
        {
            foreach ( ParameterClass param in ParameterSet.Parameters )
            {

                if ( param.CoeIndex == CoeIndex && param.CoeSubIndex == SubIndex )
                {
                    return param;
                }

            }

            return null;
        }

        /// <summary>
        /// Requests a non-volatile save. EtherCAT devices are told directly through the EtherCAT
        /// master. A transaction is queued only when a Watbus connection exists, so only that path
        /// reports its result through SendSaveNonVolatileResponse.
        /// </summary>
        public void SendSaveNonVolatile()
        {
            Transaction Trans = new Transaction();

            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = Protocol.Classes.Device;
            Trans.Member = Protocol.DeviceMembers.NonVolatileSave;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;

            // If the EtherCATDevice is not NULL this is a EtherCAT device, so
            // get the address and tell the EtherCAT library.
            if ( EtherCATDevice != null )
            {
                Trans.EcatAddress = EtherCATDevice.FixedAddress;
                // The save command goes straight to the EtherCAT library here, outside the
                // transaction queue.
                TransManagerRef.EtherCATClient.EcatMaster.SaveNvCommand( EtherCATDevice );
            }

            Trans.WatbusDevice = WatbusDevice;
            // With no Watbus connection, nothing is queued, and the Transaction built above is
            // simply dropped.
            if ( WatbusConnections.Count > 0 )
            {
                Trans.Connection = WatbusConnections[0];

                Trans.UWordValue = 106;
                Trans.DataType = "WideEnum";
                Trans.WriteCallback = new Callback( SendSaveNonVolatileResponse );
                Trans.PriorityWrite = 1;

                TransManagerRef.QueueRequest( Trans );
            }

        }

        /// <summary>
        /// Writes a success line to OutputConsole only when the transaction state is exactly
        /// "Success"; a null transaction or any other state gives the failure line.
        /// </summary>
        private void SendSaveNonVolatileResponse( Transaction Trans )
        {
            if ( Trans == null )
            {
                OutputConsole.Enqueue( "  Non-Volatile was NOT-saved!" );
            }
            else if ( Trans.State == "Success" )
                OutputConsole.Enqueue( "  Non-Volatile Save was successfully executed!" );
            else
                OutputConsole.Enqueue( "  Non-Volatile was NOT-saved!" );
        }

        /// <summary>
        /// Queues three writes in this order: TestFactoryEnabled set to 9357, then the model number
        /// string, then TestFactoryEnabled set back to 0. None of them has a callback, so
        /// OutputConsole gets no report of the outcome.
        /// </summary>
        public void SetModelNumber( string ModelNumber )
        {
            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Transaction Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = Protocol.Classes.Device;
            Trans.Member = Protocol.DeviceMembers.TestFactoryEnabled;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.UWordValue = 9357;
            Trans.DataType = "UWord";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            // The model number write is queued between the two TestFactoryEnabled writes, so their
            // order on the queue must be kept.
            TransManagerRef.QueueRequest( Trans );

            Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = Protocol.Classes.Device;
            Trans.Member = Protocol.DeviceMembers.ModelNumber;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.StringValue = ModelNumber;
            Trans.DataType = "String";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest( Trans );

            Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = Protocol.Classes.Device;
            Trans.Member = Protocol.DeviceMembers.TestFactoryEnabled;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.UWordValue = 0;
            Trans.DataType = "UWord";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest( Trans );
        }

        /// <summary>
        /// Fire-and-forget write of 31 to LoadParameterSet; with no callback, the caller gets no
        /// confirmation.
        /// </summary>
        public void FullDefaults()
        {
            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Transaction Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 11;
            Trans.Class = Protocol.Classes.Device;
            Trans.Member = Protocol.DeviceMembers.LoadParameterSet;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.UWordValue = 31;
            Trans.DataType = "WideEnum";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest( Trans );
        }

        /// <summary>
        /// Reads the ActiveProtocol member; the reply goes to RmzModeResponse, which updates
        /// RmzMode and NewRmzMode.
        /// </summary>
        public void ReadRmzMode()
        {
            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Transaction Trans = new Transaction();

            Trans.Command = "ReadClass";
            Trans.Address = 11;
            Trans.Class = Protocol.Classes.Device;
            Trans.Member = Protocol.DeviceMembers.ActiveProtocol;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.ReadCallback = new Callback( RmzModeResponse );
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest( Trans );


        }

        /// <summary>
        /// Scans every returned point and keeps the ActiveProtocol value. If several points match,
        /// the last one wins; if none match, RmzMode and NewRmzMode stay as they were.
        /// </summary>
        public void RmzModeResponse( Transaction Trans )
        {
            foreach ( CmiPoint p in Trans.PointsList )
            {
                if ( p.Member == Protocol.DeviceMembers.ActiveProtocol )
                {
                    RmzMode = p.UInt16Value;
                    NewRmzMode = true;
                }
            }
        }

        /// <summary>
        /// The address starts at 16 and is replaced by the device's zone only when a Watbus
        /// connection exists. An EtherCAT-only device therefore keeps 16, while a Watbus device
        /// with zone 5 gets address 5.
        /// </summary>
        public void SetRmzMode( ushort NewMode )
        {
            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Transaction Trans = new Transaction();

            Trans.Command = "WriteSingle";
            Trans.Address = 16;
            Trans.Class = Protocol.Classes.Device;
            Trans.Member = Protocol.DeviceMembers.ActiveProtocol;
            Trans.Instance = 1;
            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
            {
                Trans.Connection = WatbusConnections[0];

                // Have to get device ID to broadcast.
                Trans.Address = DeviceInfo.Zone;
            }

            Trans.UWordValue = NewMode;
            Trans.DataType = "WideEnum";
            Trans.WriteCallback = null;
            Trans.PriorityWrite = 1;

            TransManagerRef.QueueRequest( Trans );

        }

        /// <summary>
        /// ClassesRequested is set as soon as the request is queued, before any reply, so it means
        /// "asked" rather than "answered".
        /// </summary>
        public void RequestClassList()
        {
            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Transaction Trans = new Transaction();

            Trans.Command = "GetClassList";
            Trans.Address = DeviceInfo.Zone;

            ClassesRequested = true;

            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.ReadCallback = new Callback( ClassListResponse );

            TransManagerRef.QueueRequest( Trans );
        }

        /// <summary>
        /// Adds a class entry for each returned id that is not already present, naming it through
        /// Protocol.ClassToString. The id is stored as a byte, keeping only the low 8 bits, so 258
        /// is stored as 2. A null list leaves ClassesKnown unchanged.
        /// </summary>
        public void ClassListResponse( Transaction Trans )
        {
            ClassInfoClass  Class;

            if ( Trans.ListOfIntegers == null ) return;

            foreach ( int ClassId in Trans.ListOfIntegers )
            {
                ClassInfoClass  C = null;

                // This lookup de-duplicates entries, so repeated replies do not add the same class
                // twice.
                C = DiscoveredClasses.Find( delegate( ClassInfoClass Cl ) { return Cl.ClassId == ClassId; } );

                if ( C == null )
                {
                    Class = new ClassInfoClass();
                    Class.ClassId = (byte)ClassId;
                    Class.Name = Protocol.ClassToString( (byte)ClassId );

                    DiscoveredClasses.Add( Class );
                }
            }

            ClassesKnown = true;
        }

        public void RequestFunctionList()
        {
            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Transaction Trans = new Transaction();

            Trans.Command = "GetFunctionsList";
            Trans.Address = DeviceInfo.Zone;

            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.ReadCallback = new Callback( FunctionListResponse );
            FunctionsRequested = true;

            TransManagerRef.QueueRequest( Trans );
        }

        /// <summary>
        /// Appends every returned id with no duplicate check, so processing the list twice doubles
        /// both parallel lists. A null list returns early, leaving FunctionsKnown unchanged.
        /// </summary>
        public void FunctionListResponse( Transaction Trans )
        {
            if ( Trans.ListOfIntegers == null ) return;

            foreach ( int FunctionId in Trans.ListOfIntegers )
            {

                DiscoveredFunctions.Add( (byte)FunctionId );
                DiscoveredFunctionsNames.Add( Protocol.FunctionCodeAsString( FunctionId ) );

            }

            FunctionsKnown = true;
        }

        /// <summary>
        /// The reply handler looks up the class by Trans.Class, so the class must already be in
        /// DiscoveredClasses from an earlier RequestClassList reply.
        /// </summary>
        public void RequestInstanceList( byte ClassId )
        {
            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Transaction Trans = new Transaction();

            Trans.Command = "GetClassInstances";
            Trans.Address = DeviceInfo.Zone;
            Trans.Class = ClassId;

            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.ReadCallback = new Callback( ClassInstancesResponse );

            TransManagerRef.QueueRequest( Trans );

        }

        /// <summary>
        /// The class found here is expected to exist; every returned instance id is appended to its
        /// InstanceList as a byte without de-duplication.
        /// </summary>
        public void ClassInstancesResponse( Transaction Trans )
        {
            ClassInfoClass Class;

            if ( Trans.ListOfIntegers == null ) return;

            // Find the class from the Transaction class member
            Class =  DiscoveredClasses.Find( delegate( ClassInfoClass C ) { return C.ClassId == Trans.Class; } );

            // Note that we presume all returned instances are for the Class
            foreach ( int InstanceId in Trans.ListOfIntegers )
            {
                Class.InstanceList.Add( (byte)InstanceId );
            }

            FunctionsKnown = true;
        }

        /// <summary>
        /// Queues 48 separate writes of SafeMode to SafeAction, for instances 1 through 48, one
        /// transaction per instance. The address follows the same rule as SetRmzMode: 16, or the
        /// zone when a Watbus connection exists.
        /// </summary>
        public void PutAllLoopsInSafeMode( byte SafeMode )
        {
            // Exit if the Queue is not available
            if(TransManagerRef == null) return;

            Transaction Trans;

            // Always presume there are 48 instances
            for ( byte Instance = 0; Instance < 48; Instance++ )
            {
                Trans = new Transaction();

                Trans.Command = "WriteSingle";
                Trans.Address = 16;
                Trans.Class = Protocol.Classes.Etg8000Settings;
                Trans.Member = Protocol.Etg8000Members.SafeAction;
                // The loop counter runs from 0 to 47, so adding 1 gives instance numbers 1 to 48.
                Trans.Instance = (byte)( Instance + 1 );
                Trans.EcatDevice = EtherCATDevice;
                if ( Trans.EcatDevice != null )
                    Trans.EcatAddress = EtherCATDevice.FixedAddress;

                Trans.WatbusDevice = WatbusDevice;
                if ( WatbusConnections.Count > 0 )
                {
                    Trans.Connection = WatbusConnections[0];

                    // Have to get device ID to broadcast.
                    Trans.Address = DeviceInfo.Zone;
                }

                Trans.ByteValue = SafeMode;
                Trans.DataType = "UByte";
                Trans.WriteCallback = null;
                Trans.PriorityWrite = 1;

                TransManagerRef.QueueRequest( Trans );

            }
        }

        /// <summary>
        ///     Get the Model Number from the device
        /// </summary>
        public void ReadModelNumber( DeviceClass Device )
        {
            // Exit if the Queue is not available
            if ( TransManagerRef == null ) return;

            Transaction Trans = new Transaction();

            Trans.Command = "ReadSingle";
            // The address and the reply target come from the Device argument, while the EtherCAT
            // and Watbus routing comes from this object. The two therefore have to describe the
            // same physical device.
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.Class = Protocol.Classes.Device;
            Trans.Member = Protocol.DeviceMembers.ModelNumber;
            Trans.Instance = 1;
            // Carrying the device on the transaction lets ModelNumberReadBack store the result on
            // that device rather than on this object.
            Trans.Device = Device;
            Trans.EcatDevice = EtherCATDevice;
            if ( Trans.EcatDevice != null )
                Trans.EcatAddress = EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = WatbusDevice;
            if ( WatbusConnections.Count > 0 )
                Trans.Connection = WatbusConnections[0];

            Trans.ReadCallback = new Callback( ModelNumberReadBack );


            TransManagerRef.QueueRequest( Trans );
        }

        /// <summary>
        /// Stores the string of the first returned point in the device's info, so the reply must
        /// contain at least one point.
        /// </summary>
        public void ModelNumberReadBack( Transaction Trans )
        {
            DeviceClass Device = Trans.Device;

            Device.DeviceInfo.ModelNumber = Trans.PointsList[0].StringValue;
        }

        /// <summary>
        /// Adds the device name, model number and serial number as three top-level nodes. It then
        /// adds one node per data class, with one child per instance and a grandchild per member.
        /// Members whose DisplayLevel is above MaxLevel (1) are left out, but their instance node
        /// is still added, even if it ends up empty.
        /// </summary>
        public void DisplayDeviceDataTree( TreeView Tree, string InstanceOrMember )
        {
            int MaxLevel = 1;
            TreeNode Node;
            TreeNode ClassNode;
            TreeNode InstanceNode;

            Tree.Nodes.Add( DeviceInfo.Name );
            Tree.Nodes.Add( DeviceInfo.ModelNumber );
            Tree.Nodes.Add( DeviceInfo.SerialNumber );

            foreach(WatbusClassesClass Class in Data.Classes)
            {
                ClassNode = new TreeNode();
                ClassNode.Text = Class.ClassName;

                foreach(InstanceClass Inst in Class.Instances)
                {
                    InstanceNode = new TreeNode();
                    InstanceNode.Text = Class.ClassName + " " + Inst.InstanceId.ToString();

                    foreach(MembersClass Member in Inst.Members)
                    {
                        Node = new TreeNode();
                        // The test reads as DisplayLevel <= MaxLevel, so levels 0 and 1 are shown
                        // and level 2 is hidden.
                        if ( !( Member.DisplayLevel > MaxLevel ) )
                        {
                            Node.Text = Member.Name + " " + Member.MemberId.ToString();
                            Node.Nodes.Add( "Value 123" );
                            Node.Nodes.Add( Member.DataType + " " + Member.Access );
                            InstanceNode.Nodes.Add( Node );
                        }
                    }
                    ClassNode.Nodes.Add( InstanceNode );
                }

                Tree.Nodes.Add(ClassNode);
            }
        }
    }
}
