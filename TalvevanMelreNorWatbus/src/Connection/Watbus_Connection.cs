#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Talvevan.MelreNor.Watbus;

namespace Talvevan.MelreNor.Watbus.Connection
{
    public delegate void VersionResponse(int CommunicationVersion, int MaxMessageSize, byte Options, CallbackStatusInfo statusInfo);

    /* This is a generic callback used when the "caller" doesn't want to process the callback, typically used in 
       Reset, Broadcast, Timeout responses and Send Frame. Supports only Success, Timeout and Fail types. */
    public delegate void GenericResponse(byte[] rcvdData, CallbackStatusInfo statusInfo);
    public delegate void DiscoverFunctionsResponse(List<int> functionList, CallbackStatusInfo statusInfo);

    public delegate void ClassInstanceResponse(int classId, List<int> instanceList, CallbackStatusInfo statusInfo);
    public delegate void ClassMembersResponse(int classId, List<int> membersList, CallbackStatusInfo statusInfo);

    public delegate void UiPageInfoResponse(int interfaceSet, List<PageStructure> pageInfoList, CallbackStatusInfo statusInfo);
    public delegate void UiMenuInfoResponse(int interfaceSet, int pageId, List<MenuStructure> menuInfoList, CallbackStatusInfo statusInfo);

    public delegate void MenuElementsResponse(int interfaceSet, int menuId, int menuInstance, List<Cmi> menuElements, CallbackStatusInfo statusInfo);
    public delegate void ConsumerDataResponse(int functionBlock, int count, List<FunctionBlockConsumerData> consumerData, CallbackStatusInfo statusInfo);

    public delegate void DeviceResetCallback(int zone, CallbackStatusInfo statusInfo);

    public partial class WatbusConnection
    {
        /// <summary>
        /// Holds what is remembered about a request until its reply or timeout. Function and
        /// subfunction route the reply; the handler is the caller's delegate; UniqueId is copied
        /// into every CallbackStatusInfo built for the reply.
        /// </summary>
        private class ResponseData
        {
            public byte WatbusFunction;
            public byte WatbusSubFunction;
            public System.Delegate ResponseHandler;
            public int UniqueId;

            public ResponseData(byte function, byte subFunction, System.Delegate handler)
            {
                this.WatbusFunction = function;
                this.WatbusSubFunction = subFunction;
                this.ResponseHandler = handler;
            }

            public ResponseData(byte function, byte subFunction, System.Delegate handler, int UniqueId)
                : this(function, subFunction, handler)
            {
                this.UniqueId = UniqueId;
            }
        };

        /// <summary>
        /// One busPopulation entry. SupportedFunctionCodes stays null until the function-code reply
        /// arrives, so the *Supported checks return false until then.
        /// </summary>
        private class DeviceData
        {
            public WatbusEventArgs DeviceParameters;
            public List<int> SupportedFunctionCodes;
            /// <summary>
            /// Makes DeviceJoinedBus fire once per entry. A replacement entry starts at false
            /// again.
            /// </summary>
            public bool CalledDeviceJoinedBusEvent = false;

            public DeviceData()
            {
            }

            public DeviceData(WatbusEventArgs data)
            {
                DeviceParameters = data;
            }
        }

        /// <summary>
        /// the watbus link layer
        /// </summary>
        IWatbusLink connection = null;
        /// <summary>
        /// Last transaction id issued, guarded by lockObjectPacketNumber. RegisterCallback never
        /// leaves it at 0.
        /// </summary>
        uint packetNumber = 0;
        bool IsClosing = false;
        /// <summary>
        /// True from ResetDevice until DeviceChanged sees the device come back. While it is true, a
        /// removal notice from the link is not treated as a lost port.
        /// </summary>
        bool resetting = false;
        /// <summary>
        /// Stops a reset from completing twice, once from the link's arrival notice and once from
        /// ResetCheck.
        /// </summary>
        bool resetCompleted = false;
        object resetCompletedLock = new object();
        /// <summary>
        /// Set by VerifyDeviceExistence when a poll during a reset gets a successful reply;
        /// ResetCheck then completes the reset.
        /// </summary>
        bool resetDeviceOnline = false;
        /// <summary>
        /// Set when the link reports a removal outside a reset. IsOpen then reports false whatever
        /// the link says.
        /// </summary>
        bool portClosed = false;

        private object lockObjectPacketNumber = new object();
        private object lockObjectPendingResponses = new object();

        /// <summary>
        /// Requests waiting for a reply, keyed by transaction id and guarded by
        /// lockObjectPendingResponses.
        /// </summary>
        private Dictionary<uint, ResponseData> pendingResponses;
        private DeviceType resettingDeviceType;
        private int resettingZone;
        private DeviceResetCallback resetCallback;
        private Thread busClosingThread;

        public WatbusConnection(IWatbusLink myLinkLayer)
        {
            if (myLinkLayer == null)
                throw new ArgumentNullException("myLinkLayer", "Watbus Link cannot be null when instantiating a WatbusConnection.");

            /// save the watbus link object
            connection = myLinkLayer;

            // The dictionaries must exist before the link callbacks are registered, because the
            // link may call ReceivedPacket or DeviceChanged as soon as they are registered.
            pendingResponses = new Dictionary<uint, ResponseData>();
            busPopulation = new Dictionary<int, DeviceData>();

            /// register device changed and packet received methods
            connection.RegisterReceivedPacketMethod(this.ReceivedPacket);
            connection.RegisterDeviceChangedMethod(this.DeviceChanged);

            // Sets up the state for the blocking calls.
            LabVIEWConnection();
        }

        /// <summary>
        /// used to preform any local clean up code for message object
        /// </summary>
        ~WatbusConnection()
        {
            // free up com port between iterations of executable program
            if (connection != null)
            {
                try
                {
                    connection.Close(true);
                }
                catch (Exception e)
                {
                    DebugException(e);
                }
                finally
                {
                    connection = null;
                }
            }
        }

        /// <summary>
        /// Exceptions passed here are discarded. It gives every catch block one place to hand them
        /// to.
        /// </summary>
        private void DebugException(Exception ex)
        {
        }

        /// <summary>
        /// Returns whether the connection is open.
        /// </summary>
        public bool IsOpen()
        {
            // portClosed takes precedence over the link's own state.
            if (portClosed)
                return false;
            else
                return connection.IsOpen;
        }

        /// <summary>
        /// Number of requests waiting in the link layer queue.
        /// </summary>
        public int TotalPendingRequests
        {
            get { return connection.QueueSize; }
        }

        /// <summary>
        /// Typical time per queued request, in milliseconds.
        /// </summary>
        public int TypicalRequestTimeInMilliseconds
        {
            // The TimeSpan is truncated to whole milliseconds; for example, 12.7 ms reads as 12.
            get { return (int)connection.TypicalTimePerQueueItem.TotalMilliseconds; }
        }

        /// <summary>
        /// Perform the operations to close the watbus connection
        /// </summary>
        public void Close()
        {
            resetCallback = null;
            // Only the first call proceeds. IsClosing is set before BusClosing runs, so a Close
            // from inside a handler returns at once.
            if (IsClosing)
            {
                return;
            }
            IsClosing = true;
            WatbusEventArgs e = new WatbusEventArgs();
            e.busInterfaceType = connection.BusInterfaceType;
            e.busLocation = connection.BusLocation;
            if (BusClosing != null)
            {
                try
                {
                    // BusClosing handlers can set Cancel to keep the bus open. An exception from a
                    // handler is rethrown wrapped, and the bus is then not closed.
                    BusClosing(this, e);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("Error attempting to call BusClosing event in Close() in WatbusConnection", ex);
                }
            }
            if (!e.Cancel)
            {
                // The closing work runs on its own thread, so Close returns before the link is
                // closed and before BusClosed fires.
                busClosingThread = new Thread(new ThreadStart(closeBus));
                busClosingThread.Name = "busClosingThread";
                busClosingThread.Start();

            }
        }

        /// <summary>
        /// Order: close the link, raise DeviceLeftBus for each known device, then raise BusClosed.
        /// Exceptions from closing the link are dropped so the events still run. busPopulation is
        /// cleared only when a DeviceLeftBus subscriber exists.
        /// </summary>
        private void closeBus()
        {
            try
            {
                connection.Close(true);
            }
            catch (Exception exc)
            {
                DebugException(exc);
            }
            if (DeviceLeftBus != null)
            {
                foreach (int zone in busPopulation.Keys)
                {
                    DeviceLeftBus(this, busPopulation[zone].DeviceParameters);
                }
                busPopulation.Clear();

            }
            WatbusEventArgs closedArgs;
            if (BusClosed != null)
            {
                closedArgs = new WatbusEventArgs();
                closedArgs.busInterfaceType = connection.BusInterfaceType;
                closedArgs.busLocation = connection.BusLocation;

                try
                {
                    BusClosed(this, closedArgs);
                }
                catch (Exception exc)
                {
                    DebugException(exc);

                }
            }
        }

        /// <summary>
        /// Performs range checks for common parameters used by multiple messages.
        /// Throws an ArgumentOutOfRange exception if one fails.
        /// </summary>
        /// <param name="methodName">Method name performing the check.</param>
        /// <param name="zone">Zone value (destination).</param>
        /// <param name="classId">Class Id.</param>
        /// <param name="instance">Instance Id.</param>
        /// <param name="member">Member Id.</param>
        private void performRangeChecks(string methodName, int zone, int classId, int instance, int member)
        {
            // Each id goes into a single byte of the request, and 0 is refused; 256 would wrap to
            // 0 when cast. Callers that send no class, instance or member pass 1 so that only the
            // zone is really checked.
            if ((zone < 1) || (zone > 255))
                throw new ArgumentOutOfRangeException("zone", "zone value of " + zone + " passed into " + methodName + ", valid range of 1 to 255");

            if ((classId < 1) || (classId > 255))
                throw new ArgumentOutOfRangeException("classId", "classId value of " + classId + " passed into " + methodName + ", valid range of 1 to 255");

            if ((instance < 1) || (instance > 255))
                throw new ArgumentOutOfRangeException("instance", "instance value of " + instance + " passed into " + methodName + ", valid range of 1 to 255");

            if ((member < 1) || (member > 255))
                throw new ArgumentOutOfRangeException("member", "member value of " + member + " passed into " + methodName + ", valid range of 1 to 255");
        }

        #region Output Watbus Commands For Device
        /// <summary>
        /// Gets the EZ-ZONE's communication version.
        /// </summary>
        /// <param name="Type">Type of device to call Version.</param>
        /// <param name="ZoneId">Zone number to call Version.</param>
        /// <param name="Options">Options byte sent with the request.</param>
        /// <param name="Response">Response from version command.</param>
        public void Version(DeviceType Type, int ZoneId, byte Options, VersionResponse Response)
        {
            // Without a UniqueId, the callback's status reports 0.
            Version(Type, ZoneId, Options, Response, 0);
        }

        /// <summary>
        /// Gets the EZ-ZONE's communication version.
        /// </summary>
        /// <param name="Type">Type of device to call Version.</param>
        /// <param name="ZoneId">Zone number to call Version.</param>
        /// <param name="Options">Options byte sent with the request.</param>
        /// <param name="Response">Response from version command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void Version(DeviceType Type, int ZoneId, byte Options, VersionResponse Response, int UniqueId)
        {
            // Request is frame type 0x01, function 0x01, options byte. It is registered with
            // subfunction 0 because the version parser checks only the function code.
            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cOPTIONS_INDEX = 2;
            const byte frameFunction = 0x01;
            const byte size = 3;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cOPTIONS_INDEX] = Options;

            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, 0, Response, UniqueId));
        }

        /// <summary>
        /// Internal form of DiscoverFunctions, used after a device is discovered. It registers a
        /// null handler, so the reply matters only because the parser stores SupportedFunctionCodes
        /// and raises DeviceJoinedBus. The later call on the null handler throws inside the
        /// parser's try block and is dropped.
        /// </summary>
        void GetDeviceFunctionCodes(DeviceType deviceType, int zone)
        {
            performRangeChecks("GetDeviceFunctionCodes", zone, 1, 1, 1);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte frameFunction = 0x02;
            const byte frameSubFunction = 0x01;
            const byte size = 3;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;

            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, null));
        }

        /// <summary>
        /// Returns the Function Codes supported by this device.
        /// </summary>
        /// <param name="Type">Type of device to call DiscoverFunctions.</param>
        /// <param name="ZoneId">Zone number to call DiscoverFunctions.</param>
        /// <param name="Response">Response containing the function codes.</param>
        public void DiscoverFunctions(DeviceType Type, int ZoneId, DiscoverFunctionsResponse Response)
        {
            DiscoverFunctions(Type, ZoneId, Response, 0);
        }

        /// <summary>
        /// Returns the Function Codes supported by this device.
        /// </summary>
        /// <param name="Type">Type of device to call DiscoverFunctions.</param>
        /// <param name="ZoneId">Zone number to call DiscoverFunctions.</param>
        /// <param name="Response">Response containing the function codes.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void DiscoverFunctions(DeviceType Type, int ZoneId, DiscoverFunctionsResponse Response, int UniqueId)
        {
            // This is the same frame as GetDeviceFunctionCodes. A reply here also refreshes
            // SupportedFunctionCodes and can raise DeviceJoinedBus for a known device that has not
            // had it yet.
            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte frameFunction = 0x02;
            const byte frameSubFunction = 0x01;
            const byte size = 3;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;

            // The check runs after the frame is built but before SendPacket, so a bad zone sends
            // nothing.
            performRangeChecks("DiscoverFunctions", ZoneId, 1, 1, 1);


            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, Response, UniqueId));
        }


        /// <summary>
        /// Returns this device's class IDs.
        /// </summary>
        /// <param name="deviceType">Type of device to call DiscoverFunctions.</param>
        /// <param name="zone">Zone number to call DiscoverFunctions.</param>
        /// <param name="myDeviceClassesResponse">Response containing the class Ids.</param>
        public void GetDeviceClasses(DeviceType deviceType, int zone, DeviceClassesResponse myDeviceClassesResponse)
        {
            GetDeviceClasses(deviceType, zone, myDeviceClassesResponse, 0);
        }

        /// <summary>
        /// Returns this device's class IDs.
        /// </summary>
        /// <param name="deviceType">Type of device to call DiscoverFunctions.</param>
        /// <param name="zone">Zone number to call DiscoverFunctions.</param>
        /// <param name="myDeviceClassesResponse">Response containing the class Ids.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        private void GetDeviceClasses(DeviceType deviceType, int zone, DeviceClassesResponse myDeviceClassesResponse, int UniqueId)
        {
            // Request is 0x01, 0x02, 0x02. The reply has the class count at byte 3 and one class
            // id per byte after it.
            performRangeChecks("GetDeviceClasses", zone, 1, 1, 1);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte frameFunction = 0x02;
            const byte frameSubFunction = 0x02;
            const byte size = 3;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;

            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, myDeviceClassesResponse, UniqueId));

        }

        /// <summary>
        /// Returns this device's class IDs.
        /// </summary>
        /// <param name="Type">Type of device to call DiscoverClasses.</param>
        /// <param name="ZoneId">Zone number to call DiscoverClasses.</param>
        /// <param name="Response">Response containing the class Ids.</param>
        public void DiscoverClasses(DeviceType Type, int ZoneId, DeviceClassesResponse Response)
        {
            // DiscoverClasses is the same request as GetDeviceClasses under another name, as are
            // the other Discover* forwarders below.
            GetDeviceClasses(Type, ZoneId, Response);
        }

        /// <summary>
        /// Returns this device's class IDs.
        /// </summary>
        /// <param name="Type">Type of device to call DiscoverClasses.</param>
        /// <param name="ZoneId">Zone number to call DiscoverClasses.</param>
        /// <param name="Response">Response containing the class Ids.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void DiscoverClasses(DeviceType Type, int ZoneId, DeviceClassesResponse Response, int UniqueId)
        {
            GetDeviceClasses(Type, ZoneId, Response, UniqueId);
        }

        /// <summary>
        /// Returns the instance IDs for the given class.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetClassInstances.</param>
        /// <param name="zone">Zone number to call GetClassInstances.</param>
        /// <param name="classId">Class number to call GetClassInstances.</param>
        /// <param name="myClassInstanceResponse">Response containing the instance IDS.</param>
        public void GetClassInstances(DeviceType deviceType, int zone, int classId, ClassInstanceResponse myClassInstanceResponse)
        {
            GetClassInstances(deviceType, zone, classId, myClassInstanceResponse, 0);
        }

        /// <summary>
        /// Returns the instance IDs for the given class.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetClassInstances.</param>
        /// <param name="zone">Zone number to call GetClassInstances.</param>
        /// <param name="classId">Class number to call GetClassInstances.</param>
        /// <param name="myClassInstanceResponse">Response containing the instance IDS.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        private void GetClassInstances(DeviceType deviceType, int zone, int classId, ClassInstanceResponse myClassInstanceResponse, int UniqueId)
        {
            // Request is 0x01, 0x02, 0x03, then the class id. The class id is checked to 1..255
            // because it fills one byte.
            performRangeChecks("GetClassInstances", zone, classId, 1, 1);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte cCLASS_ID_INDEX = 3;
            const byte frameFunction = 0x02;
            const byte frameSubFunction = 0x03;
            const byte size = 4;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;
            adu[cCLASS_ID_INDEX] = (byte)classId;

            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, myClassInstanceResponse, UniqueId));

        }

        /// <summary>
        /// Returns the instance IDs for the given class.
        /// </summary>
        /// <param name="Type">Type of device to call GetClassInstances.</param>
        /// <param name="ZoneId">Zone number to call GetClassInstances.</param>
        /// <param name="ClassId">Class number to call GetClassInstances.</param>
        /// <param name="Response">Response containing the instance IDS.</param>
        public void DiscoverInstances(DeviceType Type, int ZoneId, int ClassId, ClassInstanceResponse Response)
        {
            GetClassInstances(Type, ZoneId, ClassId, Response);
        }

        /// <summary>
        /// Returns the instance IDs for the given class.
        /// </summary>
        /// <param name="Type">Type of device to call GetClassInstances.</param>
        /// <param name="ZoneId">Zone number to call GetClassInstances.</param>
        /// <param name="ClassId">Class number to call GetClassInstances.</param>
        /// <param name="Response">Response containing the instance IDS.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void DiscoverInstances(DeviceType Type, int ZoneId, int ClassId, ClassInstanceResponse Response, int UniqueId)
        {
            GetClassInstances(Type, ZoneId, ClassId, Response, UniqueId);
        }

        /// <summary>
        /// Returns the member IDs supported by the given class.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetClassMembers.</param>
        /// <param name="zone">Zone number to call GetClassMembers.</param>
        /// <param name="classId">Class number to call GetClassMembers.</param>
        /// <param name="myClassMembersResponse">Response containing the member IDS.</param>
        public void GetClassMembers(DeviceType deviceType, int zone, int classId, ClassMembersResponse myClassMembersResponse)
        {
            GetClassMembers(deviceType, zone, classId, myClassMembersResponse, 0);
        }

        /// <summary>
        /// Returns the member IDs supported by the given class.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetClassMembers.</param>
        /// <param name="zone">Zone number to call GetClassMembers.</param>
        /// <param name="classId">Class number to call GetClassMembers.</param>
        /// <param name="myClassMembersResponse">Response containing the member IDS.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        private void GetClassMembers(DeviceType deviceType, int zone, int classId, ClassMembersResponse myClassMembersResponse, int UniqueId)
        {
            // Same layout as the instance request, with subfunction 0x04.
            performRangeChecks("GetClassMembers", zone, classId, 1, 1);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte cCLASS_ID_INDEX = 3;
            const byte frameFunction = 0x02;
            const byte frameSubFunction = 0x04;
            const byte size = 4;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;
            adu[cCLASS_ID_INDEX] = (byte)classId;

            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, myClassMembersResponse, UniqueId));

        }

        /// <summary>
        /// Returns the member IDs supported by the given class.
        /// </summary>
        /// <param name="Type">Type of device to call GetClassMembers.</param>
        /// <param name="ZoneId">Zone number to call GetClassMembers.</param>
        /// <param name="ClassId">Class number to call GetClassMembers.</param>
        /// <param name="Response">Response containing the member IDS.</param>
        public void DiscoverMembers(DeviceType Type, int ZoneId, int ClassId, ClassMembersResponse Response)
        {
            GetClassMembers(Type, ZoneId, ClassId, Response);
        }

        /// <summary>
        /// Returns the member IDs supported by the given class.
        /// </summary>
        /// <param name="Type">Type of device to call GetClassMembers.</param>
        /// <param name="ZoneId">Zone number to call GetClassMembers.</param>
        /// <param name="ClassId">Class number to call GetClassMembers.</param>
        /// <param name="Response">Response containing the member IDS.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void DiscoverMembers(DeviceType Type, int ZoneId, int ClassId, ClassMembersResponse Response, int UniqueId)
        {
            GetClassMembers(Type, ZoneId, ClassId, Response, UniqueId);
        }

        /// <summary>
        /// Returns the Name Id for a given class.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetClassNameId.</param>
        /// <param name="zone">Zone number to call GetClassNameId.</param>
        /// <param name="classId">Class number to call GetClassNameId.</param>
        /// <param name="classNameResponseCallback">Response containing the name Id.</param>
        public void GetClassNameId(DeviceType deviceType, int zone, int classId, ClassNameResponse classNameResponseCallback)
        {
            GetClassNameId(deviceType, zone, classId, classNameResponseCallback, 0);
        }

        /// <summary>
        /// Returns the Name Id for a given class.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetClassNameId.</param>
        /// <param name="zone">Zone number to call GetClassNameId.</param>
        /// <param name="classId">Class number to call GetClassNameId.</param>
        /// <param name="classNameResponseCallback">Response containing the name Id.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        private void GetClassNameId(DeviceType deviceType, int zone, int classId, ClassNameResponse classNameResponseCallback, int UniqueId)
        {
            // Same layout with subfunction 0x05. The reply carries a two-byte name id.
            performRangeChecks("GetClassNameId", zone, classId, 1, 1);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte cCLASS_ID_INDEX = 3;
            const byte frameFunction = 0x02;
            const byte frameSubFunction = 0x05;
            const byte size = 4;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;
            adu[cCLASS_ID_INDEX] = (byte)classId;

            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, classNameResponseCallback, UniqueId));
        }

        /// <summary>
        /// Returns the Name Id for a given class.
        /// </summary>
        /// <param name="Type">Type of device to call GetClassNameId.</param>
        /// <param name="ZoneId">Zone number to call GetClassNameId.</param>
        /// <param name="ClassId">Class number to call GetClassNameId.</param>
        /// <param name="Response">Response containing the name Id.</param>
        public void DiscoverName(DeviceType Type, int ZoneId, int ClassId, ClassNameResponse Response)
        {
            GetClassNameId(Type, ZoneId, ClassId, Response);
        }

        /// <summary>
        /// Returns the Name Id for a given class.
        /// </summary>
        /// <param name="Type">Type of device to call GetClassNameId.</param>
        /// <param name="ZoneId">Zone number to call GetClassNameId.</param>
        /// <param name="ClassId">Class number to call GetClassNameId.</param>
        /// <param name="Response">Response containing the name Id.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void DiscoverName(DeviceType Type, int ZoneId, int ClassId, ClassNameResponse Response, int UniqueId)
        {
            GetClassNameId(Type, ZoneId, ClassId, Response, UniqueId);
        }

        /// <summary>
        /// Performs discover attribute.
        /// </summary>
        /// <param name="Type">Type of device perform discover attribute.</param>
        /// <param name="ZoneId">Zone number perform discover attribute.</param>
        /// <param name="ClassId">ClassId of the attribute.</param>
        /// <param name="InstanceId">Instance of the attribute.</param>
        /// <param name="MemberId">Member of the attribute.</param>
        /// <param name="Attribute">Attribute Id to discover.</param>
        /// <param name="Response">Response from the discover attribute command.</param>
        public void DiscoverAttribute(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, AttributeId Attribute, DiscoverAttributeResponse Response)
        {
            DiscoverAttribute(Type, ZoneId, ClassId, InstanceId, MemberId, Attribute, Response, 0);
        }


        /// <summary>
        /// Sent even when the device never declared this function; nothing consults
        /// SupportedFunctionCodes before sending.
        /// </summary>
        public void DiscoverAttribute(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, AttributeId Attribute, DiscoverAttributeResponse Response, int UniqueId)
        {
            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte cATTRIBUTE_INDEX = 3;
            const byte cCLASS_ID_INDEX = 4;
            const byte cMEMBER_ID_INDEX = 5;
            const byte cINSTANCE_ID_INDEX = 6;
            const byte frameFunction = 0x02;
            const byte frameSubFunction = 0x06;
            const byte size = 7;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;
            adu[cATTRIBUTE_INDEX] = (byte)Attribute;

            // Byte order is attribute, class, member, instance. Member comes before instance on
            // the wire, although the parameters list instance first.
            adu[cCLASS_ID_INDEX] = (byte)ClassId;
            adu[cMEMBER_ID_INDEX] = (byte)MemberId;
            adu[cINSTANCE_ID_INDEX] = (byte)InstanceId;
            // Range checks run after the frame is built and before it is sent, so nothing goes out
            // on bad ids.
            performRangeChecks("DiscoverAttribute", ZoneId, ClassId, InstanceId, MemberId);
            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, Response, UniqueId));
        }

        /// <summary>
        /// GetValue retrieves the value from the given class, member, and instance.
        /// </summary>
        /// <param name="deviceType">Type of device to perform GetValue.</param>
        /// <param name="zone">Zone number to perform GetValue.</param>
        /// <param name="classId">Class Id to retrieve the value from.</param>
        /// <param name="instance">Instance to retrieve the value from.</param>
        /// <param name="member">Member to retrieve the value from.</param>
        /// <param name="myGetValueResponse">Response from GetValue command.</param>
        public void GetValue(DeviceType deviceType, int zone, int classId, int instance, int member, GetSetValueResponse myGetValueResponse)
        {
            // Without units, reads use Celsius codes.
            GetValue(deviceType, zone, classId, instance, member, eReadType.Value, eTemperatureUnits.C, myGetValueResponse);
        }

        /// <summary>
        /// GetAllAttributes retrieves all the attributes from the given class, member, and instance.
        /// </summary>
        /// <param name="deviceType">Type of device to perform GetValue.</param>
        /// <param name="zone">Zone number to perform GetValue.</param>
        /// <param name="classId">Class Id to retrieve the value from.</param>
        /// <param name="instance">Instance to retrieve the value from.</param>
        /// <param name="member">Member to retrieve the value from.</param>
        /// <param name="myGetAllAttributesResponse">Response from GetValue command.</param>
        public void GetAllAttributes(DeviceType deviceType, int zone, int classId, int instance, int member, GetAllAttributesResponse myGetAllAttributesResponse)
        {
            GetValue(deviceType, zone, classId, instance, member, eReadType.AllAttributes, eTemperatureUnits.C, myGetAllAttributesResponse);
        }

        /// <summary>
        /// GetValue retrieves the value from the given class, member, and instance.
        /// </summary>
        /// <param name="Type">Type of device to perform GetValue.</param>
        /// <param name="ZoneId">Zone number to perform GetValue.</param>
        /// <param name="ClassId">Class Id to retrieve the value from.</param>
        /// <param name="InstanceId">Instance to retrieve the value from.</param>
        /// <param name="MemberId">Member to retrieve the value from.</param>
        /// <param name="TemperatureUnits">Whether to use (C) or (F) units.</param>
        /// <param name="Response">Response from GetValue command.</param>
        public void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
        {
            GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, eReadType.Value, TemperatureUnits, Response);
        }

        /// <summary>
        /// GetValue retrieves the value from the given class, member, and instance.
        /// </summary>
        /// <param name="Type">Type of device to perform GetValue.</param>
        /// <param name="ZoneId">Zone number to perform GetValue.</param>
        /// <param name="ClassId">Class Id to retrieve the value from.</param>
        /// <param name="InstanceId">Instance to retrieve the value from.</param>
        /// <param name="MemberId">Member to retrieve the value from.</param>
        /// <param name="TemperatureUnits">Whether to use (C) or (F) units.</param>
        /// <param name="Response">Response from GetValue command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
        {
            GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, eReadType.Value, TemperatureUnits, Response, UniqueId);
        }

        /// <summary>
        /// GetAllAttributes retrieves all the attributes from the given class, member, and instance.
        /// </summary>
        /// <param name="Type">Type of device to perform GetValue.</param>
        /// <param name="ZoneId">Zone number to perform GetValue.</param>
        /// <param name="ClassId">Class Id to retrieve the value from.</param>
        /// <param name="InstanceId">Instance to retrieve the value from.</param>
        /// <param name="MemberId">Member to retrieve the value from.</param>
        /// <param name="TemperatureUnits">Whether to use (C) or (F) units.</param>
        /// <param name="Response">Response from GetValue command.</param>
        public void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetAllAttributesResponse Response)
        {
            GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, eReadType.AllAttributes, TemperatureUnits, Response);
        }

        /// <summary>
        /// GetAllAttributes retrieves all the attributes from the given class, member, and instance.
        /// </summary>
        /// <param name="Type">Type of device to perform GetValue.</param>
        /// <param name="ZoneId">Zone number to perform GetValue.</param>
        /// <param name="ClassId">Class Id to retrieve the value from.</param>
        /// <param name="InstanceId">Instance to retrieve the value from.</param>
        /// <param name="MemberId">Member to retrieve the value from.</param>
        /// <param name="TemperatureUnits">Whether to use (C) or (F) units.</param>
        /// <param name="Response">Response from GetValue command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, GetAllAttributesResponse Response, int UniqueId)
        {
            GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, eReadType.AllAttributes, TemperatureUnits, Response, UniqueId);
        }

        private void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eReadType ReadType, eTemperatureUnits TemperatureUnits, System.Delegate Response)
        {
            GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, ReadType, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Shared by every value read and every all-attributes read. ReadType is sent as the third
        /// byte and also recorded as the subfunction, which is how ReceivedPacket chooses the value
        /// parser or the all-attributes parser. Example: class 4, instance 2, member 1 in
        /// Fahrenheit sends {0x01, 0x13, ReadType, 4, 1, 2}.
        /// </summary>
        private void GetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eReadType ReadType, eTemperatureUnits TemperatureUnits, System.Delegate Response, int UniqueId)
        {
            performRangeChecks("GetValue", ZoneId, ClassId, InstanceId, MemberId);
            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cREAD_TYPE_INDEX = 2;
            const byte cCLASS_ID_INDEX = 3;
            const byte cMEMBER_ID_INDEX = 4;
            const byte cINSTANCE_ID_INDEX = 5;
            byte frameFunction;

            const byte size = 6;

            // Select C or F version of function code
            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x03;
                    break;
                case eTemperatureUnits.F:
                    // 0x13 is 0x03 plus 0x10. Replies to both codes go to the same parser.
                    frameFunction = 0x13;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cREAD_TYPE_INDEX] = (byte)ReadType;
            adu[cCLASS_ID_INDEX] = (byte)ClassId;
            adu[cMEMBER_ID_INDEX] = (byte)MemberId;
            adu[cINSTANCE_ID_INDEX] = (byte)InstanceId;

            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, (byte)ReadType, Response, UniqueId));
        }

        /// <summary>
        /// Discovers device from its class id, and instances.
        /// </summary>
        /// <param name="deviceType">Type of device to perform DiscoverDevice.</param>
        /// <param name="zone">Zone number to perform DiscoverDevice.</param>
        /// <param name="myDiscoverDeviceResponse">Response from DiscoverDevice command.</param>
        private void DiscoverDevice(DeviceType deviceType, int zone, GetAllValueResponse myDiscoverDeviceResponse)
        {
            // Reads class 1, instance 1 of the device; DiscoverDeviceResponseHandler takes the
            // identity fields from that reply.
            GetClass(deviceType, zone, 0x01, 0x01, eTemperatureUnits.C, myDiscoverDeviceResponse);
        }

        /// <summary>
        /// Returns all the member attributes from a class.
        /// </summary>
        /// <param name="Type">Type of device to returns all the member attributes from.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the attributes.</param>
        /// <param name="InstanceId">Instance of the attributes.</param>
        /// <param name="Response">Response from get class command.</param>
        public void GetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response)
        {
            GetClass(Type, ZoneId, ClassId, InstanceId, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Returns all the member attributes from a class.
        /// </summary>
        /// <param name="Type">Type of device to returns all the member attributes from.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the attributes.</param>
        /// <param name="InstanceId">Instance of the attributes.</param>
        /// <param name="Response">Response from get class command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void GetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response, int UniqueId)
        {
            // Request is 0x01, function, class, instance, with no member and no range checks.
            // Subfunction 0 is recorded because the reply parser checks only the function code.
            // The reply lists every member of the class.
            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cCLASS_ID_INDEX = 2;
            const byte cINSTANCE_ID_INDEX = 3;
            byte frameFunction;

            const byte size = 4;

            // Select C or F version of function code
            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x05;
                    break;
                case eTemperatureUnits.F:
                    frameFunction = 0x15;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cCLASS_ID_INDEX] = (byte)ClassId;
            adu[cINSTANCE_ID_INDEX] = (byte)InstanceId;

            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, 0x00, Response, UniqueId));
        }

        public bool GetMultipleSupported(DeviceType deviceType, int zone)
        {
            // 29 is 0x1D, the multiple-attribute code that GetRandomAttributes sends.
            const int cGET_MULTIPLE_ATTRIBUTES = 29;
            performRangeChecks("GetMultipleSupported", zone, 1, 1, 1);

            // The reply thread changes busPopulation, so it is read under its lock. The result is
            // also false for a known device whose function-code reply has not yet arrived.
            lock (busPopulation)
            {
                if (busPopulation.ContainsKey(DeviceHash(deviceType, zone)))
                {
                    if (busPopulation[DeviceHash(deviceType, zone)].SupportedFunctionCodes != null)
                    {
                        // If GetMultipleAttributes is contained in SupportedFunctionCodes,
                        // implies that the EZ-ZONE supports this command.
                        if (busPopulation[DeviceHash(deviceType, zone)].SupportedFunctionCodes.Contains(cGET_MULTIPLE_ATTRIBUTES))
                            return true;
                    }
                }
            }
            // Obviously, the EZ-ZONE wasn't discovered so there was no way for it to reply
            // with a yes or no on the supported commands, so return false.
            return false;
        }

        /// <summary>
        /// Obtains multiple attributes from multiple members.
        /// </summary>
        /// <param name="deviceType">Type of the device to obtain multiple attributes from.</param>
        /// <param name="zone">Zone number.</param>
        /// <param name="members">List of members to obtain multiple attributes from.</param>
        /// <param name="attributes">List of attributes to obtain multiple attributes from.</param>
        /// <param name="getMultipleAttributesResponseCallback">Response from discover multiple attributes command.</param>
        public void GetMultipleMembersAttributes(DeviceType deviceType, int zone, List<Cmi> members, List<AttributeId> attributes, GetMultipleAttributesResponse getMultipleAttributesResponseCallback)
        {
            GetRandomAttributes(deviceType, zone, members, attributes, eTemperatureUnits.C, getMultipleAttributesResponseCallback);
        }

        /// <summary>
        /// Obtains random attributes from multiple members.
        /// </summary>
        /// <param name="Type">Type of the device to obtain multiple attributes from.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="Members">List of members to obtain multiple attributes from.</param>
        /// <param name="Attributes">List of attributes to obtain multiple attributes from.</param>
        /// <param name="Response">Response from discover multiple attributes command.</param>
        public void GetRandomAttributes(DeviceType Type, int ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits, GetMultipleAttributesResponse Response)
        {
            GetRandomAttributes(Type, ZoneId, Members, Attributes, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Obtains random attributes from multiple members.
        /// </summary>
        /// <param name="Type">Type of the device to obtain multiple attributes from.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="Members">List of members to obtain multiple attributes from.</param>
        /// <param name="Attributes">List of attributes to obtain multiple attributes from.</param>
        /// <param name="Response">Response from discover multiple attributes command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void GetRandomAttributes(DeviceType Type, int ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits, GetMultipleAttributesResponse Response, int UniqueId)
        {
            // Layout: frame type, function, attribute count, attribute ids, member count, then
            // class, member, instance per member. Example: 2 members and 3 attributes give 4 + 6 +
            // 3 = 13 bytes, with ids at bytes 3–5, member count at 6 and triples at 7–12.
            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cNUM_ATTRIBUTES_INDEX = 2;
            const byte cATTRIBUTE_LIST_INDEX = 3;
            byte nextAvailableIndex;
            byte frameFunction;
            performRangeChecks("GetRandomAttributes", ZoneId, 1, 1, 1);

            List<Cmi> members = Members;
            List<AttributeId> attributes = Attributes;
            // Both lists must hold at least one element; null or empty throws before anything is
            // sent.
            if (members == null || members.Count == 0)
            {
                throw new ArgumentOutOfRangeException("Members", "List needs at least one element passed into GetMultipleMembersAttributes");
            }
            if (attributes == null || attributes.Count == 0)
            {
                throw new ArgumentOutOfRangeException("Attributes", "List needs at least one element passed into GetMultipleMembersAttributes");
            }

            int messageLength = 4 + (members.Count * 3) + attributes.Count; /* 4 bytes for frame type, function, number of attributes and number of members
                                                                             * 3 bytes from everytime a member is added (class id + member id + instance id)
                                                                             * 1 byte per attribute retrieved */
            byte[] adu = new byte[messageLength];
            const byte cGET_MULTIPLE_ATTRIBUTES = 29;
            const byte cGET_MULTIPLE_ATTRIBUTES_F = 30;

            // Function 29 is for Celsius and 30 for Fahrenheit.
            if (TemperatureUnits == eTemperatureUnits.C)
                frameFunction = cGET_MULTIPLE_ATTRIBUTES;
            else if (TemperatureUnits == eTemperatureUnits.F)
                frameFunction = cGET_MULTIPLE_ATTRIBUTES_F;
            else
                throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            // Counts are cast to byte, so a count above 255 does not fit; 256 would be sent as 0.
            adu[cNUM_ATTRIBUTES_INDEX] = (byte)attributes.Count;

            /* Note that we do not check to see if the supplied AttributeId's are valid, so the client beware here. */
            nextAvailableIndex = cATTRIBUTE_LIST_INDEX;
            byte attrib;
            // The reply gives each member's attributes in this order. Its parser reads the order
            // back from the ids the reply echoes.
            foreach (AttributeId attributeId in attributes)
            {
                attrib = (byte)attributeId;
                adu[nextAvailableIndex++] = attrib;
            }

            /* Add another index for the numMembers */
            adu[nextAvailableIndex++] = (byte)members.Count;
            foreach (Cmi element in members)
            {
                adu[nextAvailableIndex++] = (byte)element.ClassId;
                adu[nextAvailableIndex++] = (byte)element.MemberId;
                adu[nextAvailableIndex++] = (byte)element.InstanceId;
            }

            // Subfunction 0 is recorded; the reply parser checks only the function code.
            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, 0x00, Response, UniqueId));
        }

        /// <summary>
        /// Sets the member value using Int64 (signed long) in the given class, instance, and member.
        /// </summary>
        /// <param name="deviceType">Type of device to set member value.</param>
        /// <param name="zone">Zone number.</param>
        /// <param name="classId">ClassId of the member to have its value set.</param>
        /// <param name="instance">Instance of the member to have its value set.</param>
        /// <param name="member">Member Id to have its value set.</param>
        /// <param name="dataType">How to interpret the information being set.</param>
        /// <param name="value">Value being set, in Int64 (signed long) format.</param>
        /// <param name="mySetValueResponse">Response from set member value command.</param>
        public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, long value, GetSetValueResponse mySetValueResponse)
        {
            SetValue(deviceType, zone, classId, instance, member, dataType, value, eTemperatureUnits.C, mySetValueResponse);
        }

        /// <summary>
        /// Sets the member value using float in the given class, instance, and member.
        /// </summary>
        /// <param name="deviceType">Type of device to set member value.</param>
        /// <param name="zone">Zone number.</param>
        /// <param name="classId">ClassId of the member to have its value set.</param>
        /// <param name="instance">Instance of the member to have its value set.</param>
        /// <param name="member">Member Id to have its value set.</param>
        /// <param name="dataType">How to interpret the information being set.</param>
        /// <param name="value">Value being set, in float format.</param>
        /// <param name="mySetValueResponse">Response from set member value command.</param>
        public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, float value, GetSetValueResponse mySetValueResponse)
        {
            SetValue(deviceType, zone, classId, instance, member, value, eTemperatureUnits.C, mySetValueResponse);
        }

        /// <summary>
        /// Sets the member value using string in the given class, instance, and member.
        /// </summary>
        /// <param name="deviceType">Type of device to set member value.</param>
        /// <param name="zone">Zone number.</param>
        /// <param name="classId">ClassId of the member to have its value set.</param>
        /// <param name="instance">Instance of the member to have its value set.</param>
        /// <param name="member">Member Id to have its value set.</param>
        /// <param name="dataType">How to interpret the information being set.</param>
        /// <param name="value">Value being set, in string format.</param>
        /// <param name="mySetValueResponse">Response from set member value command.</param>
        public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, String value, GetSetValueResponse mySetValueResponse)
        {
            SetValue(deviceType, zone, classId, instance, member, value, eTemperatureUnits.C, mySetValueResponse);
        }

        /// <summary>
        /// Sets the member value using Cmi in the given class, instance, and member.
        /// </summary>
        /// <param name="deviceType">Type of device to set member value.</param>
        /// <param name="zone">Zone number.</param>
        /// <param name="classId">ClassId of the member to have its value set.</param>
        /// <param name="instance">Instance of the member to have its value set.</param>
        /// <param name="member">Member Id to have its value set.</param>
        /// <param name="dataType">How to interpret the information being set.</param>
        /// <param name="value">Value being set, in Cmi format.</param>
        /// <param name="mySetValueResponse">Response from set member value command.</param>
        public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, Cmi value, GetSetValueResponse mySetValueResponse)
        {
            SetValue(deviceType, zone, classId, instance, member, value, eTemperatureUnits.C, mySetValueResponse);
        }

        /// <summary>
        /// Sets the member value using list<int> in the given class, instance, and member.
        /// </summary>
        /// <param name="deviceType">Type of device to set member value.</param>
        /// <param name="zone">Zone number.</param>
        /// <param name="classId">ClassId of the member to have its value set.</param>
        /// <param name="instance">Instance of the member to have its value set.</param>
        /// <param name="member">Member Id to have its value set.</param>
        /// <param name="dataType">How to interpret the information being set.</param>
        /// <param name="value">Value being set, in list<int> format.</param>
        /// <param name="mySetValueResponse">Response from set member value command.</param>
        public void SetValue(DeviceType deviceType, int zone, int classId, int instance, int member, DataRepresentation dataType, List<int> value, GetSetValueResponse mySetValueResponse)
        {
            SetValue(deviceType, zone, classId, instance, member, dataType, value, eTemperatureUnits.C, mySetValueResponse);
        }

        /// <summary>
        /// Sets the member value using Int64 (signed long) in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Representation">How to interpret the information being set.</param>
        /// <param name="Value">Value being set, in Int64 (signed long) format.</param>
        /// <param name="Response">Response from set member value command.</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, Int64 Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
        {
            SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Representation, Value, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Sets the member value using Int64 (signed long) in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Representation">How to interpret the information being set.</param>
        /// <param name="Value">Value being set, in Int64 (signed long) format.</param>
        /// <param name="Response">Response from set member value command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, Int64 Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
        {
            // Encodes an integer member value after checking that it fits the representation.
            // Value bytes go out most significant first. Length is six header bytes (frame type,
            // function, class, member, instance, data type) plus the value bytes: 1 for BYTE and
            // CHAR, 2 for enumeration lists and shorts, 3 for wide enumeration lists, 4 for longs.
            performRangeChecks("SetValue(long)", ZoneId, ClassId, InstanceId, MemberId);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cCLASS_ID_INDEX = 2;
            const byte cMEMBER_ID_INDEX = 3;
            const byte cINSTANCE_ID_INDEX = 4;
            const byte cDATA_TYPE_INDEX = 5;
            const byte cVALUE_HIGH_INDEX = 6;
            const byte cVALUE_MID_HIGH_INDEX = 7;
            const byte cVALUE_MID_LOW_INDEX = 8;
            const byte cVALUE_LOW_INDEX = 9;

            int size = 0;

            long maxValue = 0;
            long minValue = 0;

            byte frameFunction;
            byte frameSubFunction = 0x00;

            // Select C or F version of function code
            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x04;
                    break;
                case eTemperatureUnits.F:
                    frameFunction = 0x14;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }

            // UI and UL share ranges and encodings with unsigned short and unsigned long.
            switch (Representation)
            {
                case DataRepresentation.BYTE:
                    maxValue = 255;
                    minValue = 0;
                    size = 7;
                    break;
                case DataRepresentation.CHAR:
                    maxValue = 127;
                    minValue = -128;
                    size = 7;
                    break;
                case DataRepresentation.EnumerationList:
                    maxValue = 255;
                    minValue = 0;
                    size = 8;
                    break;
                case DataRepresentation.UNSIGNED_SHORT:
                case DataRepresentation.UI:
                    maxValue = 65535;
                    minValue = 0;
                    size = 8;
                    break;
                case DataRepresentation.SIGNED_SHORT:
                    maxValue = 32767;
                    minValue = -32768;
                    size = 8;
                    break;
                case DataRepresentation.WideEnumerationList:
                    maxValue = 32767;
                    minValue = -32768;
                    size = 9;
                    break;
                case DataRepresentation.UNSIGNED_LONG:
                case DataRepresentation.UL:
                    maxValue = 4294967295;
                    minValue = 0;
                    size = 10;
                    break;
                case DataRepresentation.SIGNED_LONG:
                    maxValue = 2147483647;
                    minValue = -2147483648;
                    size = 10;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Representation", "DataRepresentation used in SetValue( ... int Value ...) invalid");
            }

            // The value is checked before anything is allocated or sent. Example: 300 as BYTE
            // throws, and so does -1 as UNSIGNED_SHORT.
            if ((Value < minValue) || (Value > maxValue))
            {
                throw new ArgumentOutOfRangeException("Representation", "Value out of range for given DataRepresentation in SetValue( ... int Value ...)");
            }

            byte[] adu = new byte[size];

            // BitConverter.GetBytes returns host byte order; on a little-endian host bytes[0] is
            // the least significant byte. Writing bytes[1] before bytes[0] puts the high byte
            // first. Example: SIGNED_SHORT -2 is 0xFFFE, so adu[6] = 0xFF and adu[7] = 0xFE.
            byte[] bytes = BitConverter.GetBytes(Value);

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cCLASS_ID_INDEX] = (byte)ClassId;
            adu[cMEMBER_ID_INDEX] = (byte)MemberId;
            adu[cINSTANCE_ID_INDEX] = (byte)InstanceId;
            adu[cDATA_TYPE_INDEX] = (byte)Representation;

            switch (Representation)
            {
                case DataRepresentation.BYTE:
                case DataRepresentation.CHAR:
                    adu[cVALUE_HIGH_INDEX] = bytes[0];
                    break;
                case DataRepresentation.EnumerationList:
                    // An enumeration value goes out as a list of one entry: count 0x01, then the
                    // value byte.
                    adu[cVALUE_HIGH_INDEX] = 0x01;
                    adu[cVALUE_MID_HIGH_INDEX] = bytes[0];
                    break;
                case DataRepresentation.UNSIGNED_SHORT:
                case DataRepresentation.UI:
                case DataRepresentation.SIGNED_SHORT:
                    adu[cVALUE_HIGH_INDEX] = bytes[1];
                    adu[cVALUE_MID_HIGH_INDEX] = bytes[0];
                    break;
                case DataRepresentation.WideEnumerationList:
                    adu[cVALUE_HIGH_INDEX] = 0x01;
                    adu[cVALUE_MID_HIGH_INDEX] = bytes[1];
                    adu[cVALUE_MID_LOW_INDEX] = bytes[0];
                    break;
                case DataRepresentation.UNSIGNED_LONG:
                case DataRepresentation.SIGNED_LONG:
                case DataRepresentation.UL:
                    adu[cVALUE_HIGH_INDEX] = bytes[3];
                    adu[cVALUE_MID_HIGH_INDEX] = bytes[2];
                    adu[cVALUE_MID_LOW_INDEX] = bytes[1];
                    adu[cVALUE_LOW_INDEX] = bytes[0];
                    break;
            }

            // Output the request
            uint transactionId = RegisterCallback(frameFunction, frameSubFunction, Response, UniqueId);
            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, transactionId);
        }

        /// <summary>
        /// Sets the member value using float in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Value">Value being set, in float format.</param>
        /// <param name="Response">Response from set member value command.</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, float Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
        {
            SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Sets the member value using float in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Value">Value being set, in float format.</param>
        /// <param name="Response">Response from set member value command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, float Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
        {
            // Always 10 bytes: the header plus a 4-byte IEEE single, most significant byte first.
            // Example: 1.0f is 0x3F800000 and goes out as 3F 80 00 00 in bytes 6–9.
            performRangeChecks("SetValue(float)", ZoneId, ClassId, InstanceId, MemberId);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cCLASS_ID_INDEX = 2;
            const byte cMEMBER_ID_INDEX = 3;
            const byte cINSTANCE_ID_INDEX = 4;
            const byte cDATA_TYPE_INDEX = 5;
            const byte cVALUE_HIGH_INDEX = 6;
            const byte cVALUE_MID_HIGH_INDEX = 7;
            const byte cVALUE_MID_LOW_INDEX = 8;
            const byte cVALUE_LOW_INDEX = 9;

            int size = 10;
            byte frameFunction;
            const byte frameSubFunction = 0x00;

            // Select C or F version of function code
            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x04;
                    break;
                case eTemperatureUnits.F:
                    frameFunction = 0x14;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }

            byte[] adu = new byte[size];
            byte[] bytes = BitConverter.GetBytes(Value);

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cCLASS_ID_INDEX] = (byte)ClassId;
            adu[cMEMBER_ID_INDEX] = (byte)MemberId;
            adu[cINSTANCE_ID_INDEX] = (byte)InstanceId;
            adu[cDATA_TYPE_INDEX] = (byte)DataRepresentation.Float32; // Float see Watbus Specification Datatype
            adu[cVALUE_HIGH_INDEX] = bytes[3];
            adu[cVALUE_MID_HIGH_INDEX] = bytes[2];
            adu[cVALUE_MID_LOW_INDEX] = bytes[1];
            adu[cVALUE_LOW_INDEX] = bytes[0];


            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, Response, UniqueId));
        }

        /// <summary>
        /// Sets the member value using string in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Value">Value being set, in string format.</param>
        /// <param name="Response">Response from set member value command.</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, String Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
        {
            SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Sets the member value using string in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Value">Value being set, in string format.</param>
        /// <param name="Response">Response from set member value command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, String Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
        {
            // A null string is refused before the range checks.
            if (Value == null)
                throw new ArgumentNullException("Value", "The string Value cannot be null when calling SetValue() with a string parameter.");

            performRangeChecks("SetValue", ZoneId, ClassId, InstanceId, MemberId);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cCLASS_ID_INDEX = 2;
            const byte cMEMBER_ID_INDEX = 3;
            const byte cINSTANCE_ID_INDEX = 4;
            const byte cDATA_TYPE_INDEX = 5;
            const byte cSTRING_LENGTH_INDEX = 6;
            const byte cSTRING_INDEX = 7;

            UTF8Encoding encoding = new UTF8Encoding();
            // The length is counted in UTF-8 bytes, not characters, so "é" counts 2. Example: "AB"
            // gives size 10, length byte 3, then 'A', 'B', 0x00. An empty string sends length 1
            // and the null only.
            int byteCount = encoding.GetByteCount(Value);
            int size = 8 + byteCount;   // 6 bytes from the above indices, byte count of string, and null at the end.
            byte frameFunction;
            byte frameSubFunction = 0x00;
            byte[] utf8Bytes;   // Calling encoding.GetByteCount() gives the number of bytes of the encoding - MAX 255 one byte chars.
            byte[] adu = new byte[size];

            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x04;
                    break;
                case eTemperatureUnits.F:
                    frameFunction = 0x14;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cCLASS_ID_INDEX] = (byte)ClassId;
            adu[cMEMBER_ID_INDEX] = (byte)MemberId;
            adu[cINSTANCE_ID_INDEX] = (byte)InstanceId;
            adu[cDATA_TYPE_INDEX] = (byte)DataRepresentation.String; // String  see Watbus Specification Datatype
            // The length byte includes the null, so the string must encode to at most 254 bytes
            // for the count to fit one byte.
            adu[cSTRING_LENGTH_INDEX] = (byte)(byteCount + 1);   // length of string + 1

            utf8Bytes = encoding.GetBytes(Value);
            for (int x = 0; x < utf8Bytes.Length; x++)
            {
                adu[cSTRING_INDEX + x] = utf8Bytes[x];
            }

            adu[size - 1] = 0x00;   // The NULL required at the end of all strings being sent.

            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, Response, UniqueId));
        }


        /// <summary>
        /// Sets the member value using Cmi in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Value">Value being set, in Cmi format.</param>
        /// <param name="Response">Response from set member value command.</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, Cmi Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
        {
            SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Sets the member value using Cmi in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Value">Value being set, in Cmi format.</param>
        /// <param name="Response">Response from set member value command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, Cmi Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
        {
            // Always 9 bytes: the header with data type 0x0C, followed by the referenced class,
            // member and instance.
            performRangeChecks("SetValue", ZoneId, ClassId, InstanceId, MemberId);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cCLASS_ID_INDEX = 2;
            const byte cMEMBER_ID_INDEX = 3;
            const byte cINSTANCE_ID_INDEX = 4;
            const byte cDATA_TYPE_INDEX = 5;

            int size = 9;   // Cmi has 3 values - class, member, and instance.

            byte frameFunction;
            const byte frameSubFunction = 0x00;

            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x04;
                    break;
                case eTemperatureUnits.F:
                    frameFunction = 0x14;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }

            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cCLASS_ID_INDEX] = (byte)ClassId;
            adu[cMEMBER_ID_INDEX] = (byte)MemberId;
            adu[cINSTANCE_ID_INDEX] = (byte)InstanceId;
            adu[cDATA_TYPE_INDEX] = (byte)DataRepresentation.CmiType; // see Watbus Specification Datatype
            adu[cDATA_TYPE_INDEX + 0x01] = (byte)Value.ClassId;
            adu[cDATA_TYPE_INDEX + 0x02] = (byte)Value.MemberId;
            adu[cDATA_TYPE_INDEX + 0x03] = (byte)Value.InstanceId;

            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, Response, UniqueId));
        }

        /// <summary>
        /// Sets the member value using list<int> in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Representation">How to interpret the information being set.</param>
        /// <param name="Value">Value being set, in list<int> format.</param>
        /// <param name="Response">Response from set member value command.</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, List<int> Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response)
        {
            SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Representation, Value, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Sets the member value using list of numbers in the given class, instance, and member.
        /// </summary>
        /// <param name="Type">Type of device to set member value.</param>
        /// <param name="ZoneId">Zone number.</param>
        /// <param name="ClassId">ClassId of the member to have its value set.</param>
        /// <param name="InstanceId">Instance of the member to have its value set.</param>
        /// <param name="MemberId">Member Id to have its value set.</param>
        /// <param name="Representation">How to interpret the information being set.</param>
        /// <param name="Value">Value being set, in list<int> format.</param>
        /// <param name="Response">Response from set member value command.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void SetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, List<int> Value, eTemperatureUnits TemperatureUnits, GetSetValueResponse Response, int UniqueId)
        {
            // Only ListOfNumbers (one byte per entry) and ListOfUnsignedShorts (two bytes per
            // entry, high byte first) are accepted. The count byte holds the number of entries,
            // not bytes. Example: ListOfUnsignedShorts {1, 300} sends count 2, then 00 01 01 2C,
            // for a size of 11.
            if (Representation != DataRepresentation.ListOfNumbers && Representation != DataRepresentation.ListOfUnsignedShorts)
                throw new ArgumentOutOfRangeException("Representation", "DataRepresentation must be a list of numbers to use SetValue() with a Value type of list<int>");

            performRangeChecks("GetMultipleSupported", ZoneId, ClassId, InstanceId, MemberId);

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cCLASS_ID_INDEX = 2;
            const byte cMEMBER_ID_INDEX = 3;
            const byte cINSTANCE_ID_INDEX = 4;
            const byte cDATA_TYPE_INDEX = 5;
            const byte cNUM_VALUE_INDEX = 6;
            const byte cINT_LIST_INDEX = 7;

            // The entry count must fit one byte.
            if (Value.Count > 255)
                throw new ArgumentOutOfRangeException("Value", "List size exceeds 255.");

            byte frameFunction;
            const byte frameSubFunction = 0x00;
            int size;

            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x04;
                    break;
                case eTemperatureUnits.F:
                    frameFunction = 0x14;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }

            if (Representation == DataRepresentation.ListOfNumbers)
            {
                size = Value.Count + cINT_LIST_INDEX;
            }
            else
            {
                size = (Value.Count * 2) + cINT_LIST_INDEX;
            }

            byte[] adu = new byte[size];
            byte[] bytes;

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cCLASS_ID_INDEX] = (byte)ClassId;
            adu[cMEMBER_ID_INDEX] = (byte)MemberId;
            adu[cINSTANCE_ID_INDEX] = (byte)InstanceId;
            adu[cDATA_TYPE_INDEX] = (byte)Representation;
            adu[cNUM_VALUE_INDEX] = (byte)Value.Count; // don't add one to the length for cNUM_VALUE_INDEX as it does not include NULL in length.

            if (Representation == DataRepresentation.ListOfNumbers)
            {
                for (int index = 0; index < Value.Count; index++)
                {
                    // The cast keeps only the low byte, so 300 sent as ListOfNumbers becomes 44.
                    adu[cINT_LIST_INDEX + index] = (byte)Value[index];
                }
            }
            else
            {
                int aduIndex = cINT_LIST_INDEX;
                for (int index = 0; index < Value.Count; index++)
                {
                    // bytes[1] and bytes[0] are the high and low bytes of the entry on a
                    // little-endian host.
                    bytes = BitConverter.GetBytes(Value[index]);
                    adu[aduIndex++] = bytes[1];
                    adu[aduIndex++] = bytes[0];
                }
            }

            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, Response, UniqueId));
        }

        /// <summary>
        /// Set random device values.
        /// </summary>
        /// <param name="Type">Type of device to call SetRandomValues.</param>
        /// <param name="ZoneId">Zone number to call SetRandomValues.</param>
        /// <param name="Members">List of members containing the class, member, instance and value.</param>
        /// <param name="Response">Response of the set of random values which contains class, member, and instance information for a successful set.</param>
        public void SetRandomValues(DeviceType Type, int ZoneId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, SetRandomValuesResponse Response)
        {
            SetRandomValues(Type, ZoneId, Members, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Set random device values.
        /// </summary>
        /// <param name="Type">Type of device to call SetRandomValues.</param>
        /// <param name="ZoneId">Zone number to call SetRandomValues.</param>
        /// <param name="Members">List of members containing the class, member, instance and value.</param>
        /// <param name="Response">Response of the set of random values which contains class, member, and instance information for a successful set.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void SetRandomValues(DeviceType Type, int ZoneId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, SetRandomValuesResponse Response, int UniqueId)
        {
            // Layout: frame type, function, member count, then per member class, member, instance,
            // representation and the value bytes, encoded as in SetValue. There are no range
            // checks; zone and ids are cast to bytes as given. Representations with no encoding
            // below throw NotImplementedException.
            int nextAvailableIndex;
            byte frameFunction;
            byte[] bytes;

            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x09;
                    break;
                case eTemperatureUnits.F:
                    frameFunction = 0x19;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }

            // The request is built in a 512-byte buffer and trimmed to what was written. A request
            // needing more throws IndexOutOfRangeException before anything is sent.
            byte[] adu = new byte[512];

            nextAvailableIndex = 0;
            adu[nextAvailableIndex++] = 0x01;
            adu[nextAvailableIndex++] = frameFunction;
            adu[nextAvailableIndex++] = (byte)Members.Count;

            foreach (WatbusAttributes item in Members)
            {
                adu[nextAvailableIndex++] = (byte)item.ClassId;
                adu[nextAvailableIndex++] = (byte)item.MemberId;
                adu[nextAvailableIndex++] = (byte)item.Instance;
                adu[nextAvailableIndex++] = (byte)item.Representation;

                // Integer types read ValueAsLong, Float32 reads ValueAsFloat and String reads
                // ValueAsString. The second switch writes them high byte first.
                switch (item.Representation)
                {
                    case DataRepresentation.BYTE:
                    case DataRepresentation.CHAR:
                    case DataRepresentation.SIGNED_LONG:
                    case DataRepresentation.SIGNED_SHORT:
                    case DataRepresentation.UNSIGNED_LONG:
                    case DataRepresentation.UNSIGNED_SHORT:
                    case DataRepresentation.UI:
                    case DataRepresentation.UL:
                    case DataRepresentation.EnumerationList:
                    case DataRepresentation.WideEnumerationList:
                        bytes = BitConverter.GetBytes(item.ValueAsLong);
                        break;

                    case DataRepresentation.Float32:
                        bytes = BitConverter.GetBytes(item.ValueAsFloat);
                        break;

                    case DataRepresentation.String:
                        UTF8Encoding encoding = new UTF8Encoding();
                        bytes = encoding.GetBytes(item.ValueAsString);
                        break;

                    default:
                        bytes = new byte[0];
                        break;
                }

                switch (item.Representation)
                {
                    case DataRepresentation.BYTE:
                    case DataRepresentation.CHAR:
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.SIGNED_SHORT:
                    case DataRepresentation.UNSIGNED_SHORT:
                    case DataRepresentation.UI:
                        adu[nextAvailableIndex++] = bytes[1];
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.SIGNED_LONG:
                    case DataRepresentation.UNSIGNED_LONG:
                    case DataRepresentation.Float32:
                    case DataRepresentation.UL:
                        adu[nextAvailableIndex++] = bytes[3];
                        adu[nextAvailableIndex++] = bytes[2];
                        adu[nextAvailableIndex++] = bytes[1];
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.EnumerationList:
                        adu[nextAvailableIndex++] = 0x01;
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.WideEnumerationList:
                        adu[nextAvailableIndex++] = 0x01;
                        adu[nextAvailableIndex++] = bytes[1];
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.CmiType:
                        adu[nextAvailableIndex++] = (byte)item.ValueAsCmi.ClassId;
                        adu[nextAvailableIndex++] = (byte)item.ValueAsCmi.MemberId;
                        adu[nextAvailableIndex++] = (byte)item.ValueAsCmi.InstanceId;
                        break;

                    case DataRepresentation.String:
                        // The length byte counts the terminating null, as in SetValue for strings.
                        adu[nextAvailableIndex++] = (byte)(bytes.Length + 1);
                        Array.Copy(bytes, 0, adu, nextAvailableIndex, bytes.Length);
                        nextAvailableIndex += bytes.Length;
                        adu[nextAvailableIndex++] = 0x00;
                        break;

                    default:
                        throw new NotImplementedException(string.Format("Representation {0} not implemented", item.Representation));
                }
            }

            // We don't want junk bytes at the end..
            Array.Resize(ref adu, nextAvailableIndex);

            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, 0x00, Response, UniqueId));
        }

        /// <summary>
        /// Sets all class attributes according to information presented in List of WatbusAttributes.
        /// </summary>
        /// <param name="Type">Type of device to call SetClass.</param>
        /// <param name="ZoneId">Zone number to call SetClass.</param>
        /// <param name="ClassId">Class Id to set.</param>
        /// <param name="InstanceId">Instance to set.</param>
        /// <param name="Members">List of member information to set.</param>
        /// <param name="Response">Response containing result of SetClass.</param>
        public void SetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response)
        {
            SetClass(Type, ZoneId, ClassId, InstanceId, Members, TemperatureUnits, Response, 0);
        }

        /// <summary>
        /// Sets all class attributes according to information presented in List of WatbusAttributes.
        /// </summary>
        /// <param name="Type">Type of device to call SetClass.</param>
        /// <param name="ZoneId">Zone number to call SetClass.</param>
        /// <param name="ClassId">Class Id to set.</param>
        /// <param name="InstanceId">Instance to set.</param>
        /// <param name="Members">List of member information to set.</param>
        /// <param name="Response">Response containing result of SetClass.</param>
        /// <param name="UniqueId">User sent parameter to identify a transaction, responded by the callback (defaults to 0).</param>
        public void SetClass(DeviceType Type, int ZoneId, int ClassId, int InstanceId, List<WatbusAttributes> Members, eTemperatureUnits TemperatureUnits, GetAllValueResponse Response, int UniqueId)
        {
            // Same encoding as SetRandomValues, except that class and instance are given once in
            // the header and each entry carries only the member id and representation. The reply
            // has the GetClass layout, which is why Response is a GetAllValueResponse.
            int nextAvailableIndex;
            byte frameFunction;
            byte[] bytes;

            switch (TemperatureUnits)
            {
                case eTemperatureUnits.C:
                    frameFunction = 0x0A;
                    break;
                case eTemperatureUnits.F:
                    frameFunction = 0x1A;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Temperature units {0} not implemented", TemperatureUnits));
            }

            byte[] adu = new byte[512];

            nextAvailableIndex = 0;
            adu[nextAvailableIndex++] = 0x01;
            adu[nextAvailableIndex++] = frameFunction;
            adu[nextAvailableIndex++] = (byte)ClassId;
            adu[nextAvailableIndex++] = (byte)InstanceId;
            adu[nextAvailableIndex++] = (byte)Members.Count;

            foreach (WatbusAttributes item in Members)
            {
                adu[nextAvailableIndex++] = (byte)item.MemberId;
                adu[nextAvailableIndex++] = (byte)item.Representation;

                switch (item.Representation)
                {
                    case DataRepresentation.BYTE:
                    case DataRepresentation.CHAR:
                    case DataRepresentation.SIGNED_LONG:
                    case DataRepresentation.SIGNED_SHORT:
                    case DataRepresentation.UNSIGNED_LONG:
                    case DataRepresentation.UNSIGNED_SHORT:
                    case DataRepresentation.UI:
                    case DataRepresentation.UL:
                    case DataRepresentation.EnumerationList:
                    case DataRepresentation.WideEnumerationList:
                        bytes = BitConverter.GetBytes(item.ValueAsLong);
                        break;

                    case DataRepresentation.Float32:
                        bytes = BitConverter.GetBytes(item.ValueAsFloat);
                        break;

                    case DataRepresentation.String:
                        UTF8Encoding encoding = new UTF8Encoding();
                        bytes = encoding.GetBytes(item.ValueAsString);
                        break;

                    default:
                        bytes = new byte[0];
                        break;
                }

                switch (item.Representation)
                {
                    case DataRepresentation.BYTE:
                    case DataRepresentation.CHAR:
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.SIGNED_SHORT:
                    case DataRepresentation.UNSIGNED_SHORT:
                    case DataRepresentation.UI:
                        adu[nextAvailableIndex++] = bytes[1];
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.SIGNED_LONG:
                    case DataRepresentation.UNSIGNED_LONG:
                    case DataRepresentation.Float32:
                    case DataRepresentation.UL:
                        adu[nextAvailableIndex++] = bytes[3];
                        adu[nextAvailableIndex++] = bytes[2];
                        adu[nextAvailableIndex++] = bytes[1];
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.EnumerationList:
                        adu[nextAvailableIndex++] = 0x01;
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.WideEnumerationList:
                        adu[nextAvailableIndex++] = 0x01;
                        adu[nextAvailableIndex++] = bytes[1];
                        adu[nextAvailableIndex++] = bytes[0];
                        break;

                    case DataRepresentation.CmiType:
                        adu[nextAvailableIndex++] = (byte)item.ValueAsCmi.ClassId;
                        adu[nextAvailableIndex++] = (byte)item.ValueAsCmi.MemberId;
                        adu[nextAvailableIndex++] = (byte)item.ValueAsCmi.InstanceId;
                        break;

                    case DataRepresentation.String:
                        adu[nextAvailableIndex++] = (byte)(bytes.Length + 1);
                        Array.Copy(bytes, 0, adu, nextAvailableIndex, bytes.Length);
                        nextAvailableIndex += bytes.Length;
                        adu[nextAvailableIndex++] = 0x00;
                        break;

                    default:
                        throw new NotImplementedException(string.Format("Representation {0} not implemented", item.Representation));
                }
            }

            // We don't want junk bytes at the end..
            Array.Resize(ref adu, nextAvailableIndex);

            connection.SendPacket(Type, ZoneId, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, 0x00, Response, UniqueId));
        }
        #endregion


        #region Menu Commands
        /// <summary>
        /// Gets the UI page information from the connected device.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetUiPageInfo.</param>
        /// <param name="zone">Zone number to call GetUiPageInfo.</param>
        /// <param name="interfaceSet">Interface set Id to get page information about.</param>
        /// <param name="uiPageInfoResponseCallback">Response containing a list of page information.</param>
        public void GetUiPageInfo(DeviceType deviceType, int zone, int interfaceSet, UiPageInfoResponse uiPageInfoResponseCallback)
        {
            performRangeChecks("GetUiPageInfo", zone, 1, 1, 1);

            // Interface set, page and menu ids may be 0, unlike zone, class, instance and member.
            if ((interfaceSet < 0) || (interfaceSet > 255))
                throw new ArgumentOutOfRangeException("interfaceSet", string.Format("interfaceSet value of {0} passed into {0}, valid range of 0 to 255", interfaceSet, "GetUiPageInfo"));

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte cINTERFACE_SET_INDEX = 3;
            const byte frameFunction = 0x0D;
            const byte frameSubFunction = 0x08;
            const byte size = 4;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;
            adu[cINTERFACE_SET_INDEX] = (byte)interfaceSet;

            // The menu requests register without a UniqueId, so their callbacks report 0.
            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, uiPageInfoResponseCallback));
        }
        /// <summary>
        /// Gets the UI menu information from the connected device.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetUiMenuInfo.</param>
        /// <param name="zone">Zone number to call GetUiMenuInfo.</param>
        /// <param name="interfaceSet">Interface set Id to get menu information about.</param>
        /// <param name="pageId">Page Id to get menu information about.</param>
        /// <param name="uiMenuInfoResponseCallback">Response containing a list of menu information.</param>
        public void GetUiMenuInfo(DeviceType deviceType, int zone, int interfaceSet, int pageId, UiMenuInfoResponse uiMenuInfoResponseCallback)
        {
            performRangeChecks("GetUiMenuInfo", zone, 1, 1, 1);

            if ((interfaceSet < 0) || (interfaceSet > 255))
                throw new ArgumentOutOfRangeException("interfaceSet", string.Format("interfaceSet value of {0} passed into {0}, valid range of 0 to 255", interfaceSet, "GetUiMenuInfo"));

            if ((pageId < 0) || (pageId > 255))
                throw new ArgumentOutOfRangeException("pageId", string.Format("pageId value of {0} passed into {0}, valid range of 0 to 255", pageId, "GetUiMenuInfo"));

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte cINTERFACE_SET_INDEX = 3;
            const byte cPAGE_ID_INDEX = 4;
            const byte frameFunction = 0x0D;
            const byte frameSubFunction = 0x09;
            const byte size = 5;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;
            adu[cINTERFACE_SET_INDEX] = (byte)interfaceSet;
            adu[cPAGE_ID_INDEX] = (byte)pageId;

            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, uiMenuInfoResponseCallback));
        }

        /// <summary>
        /// Gets the menu element's information from the given interface set, menu Id and instance.
        /// </summary>
        /// <param name="deviceType">Type of device to call GetMenuElements.</param>
        /// <param name="zone">Zone number to call GetMenuElements.</param>
        /// <param name="interfaceSet">Interface set Id to get menu elements from.</param>
        /// <param name="menuId">Menu Id to get menu elements from.</param>
        /// <param name="menuInstance">Menu instance to get menu elements from.</param>
        /// <param name="menuElementsResponseCallback">Response containing a list of Cmi that describes the menu elements.</param>
        public void GetMenuElements(DeviceType deviceType, int zone, int interfaceSet, int menuId, int menuInstance, MenuElementsResponse menuElementsResponseCallback)
        {
            performRangeChecks("GetMenuElements", zone, 1, 1, 1);

            if ((interfaceSet < 0) || (interfaceSet > 255))
                throw new ArgumentOutOfRangeException("interfaceSet", string.Format("interfaceSet value of {0} passed into {0}, valid range of 0 to 255", interfaceSet, "GetMenuElements"));

            if ((menuId < 0) || (menuId > 255))
                throw new ArgumentOutOfRangeException("menuId", string.Format("menuId value of {0} passed into {0}, valid range of 0 to 255", menuId, "GetMenuElements"));

            if ((menuInstance < 0) || (menuInstance > 255))
                throw new ArgumentOutOfRangeException("menuInstance", string.Format("menuInstance value of {0} passed into {0}, valid range of 0 to 255", menuInstance, "GetMenuElements"));

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte cINTERFACE_SET_INDEX = 3;
            const byte cMENU_ID_INDEX = 4;
            const byte cMENU_INSTANCE_INDEX = 5;
            const byte frameFunction = 0x0D;
            const byte frameSubFunction = 0x06;
            const byte size = 6;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;
            adu[cINTERFACE_SET_INDEX] = (byte)interfaceSet;
            adu[cMENU_ID_INDEX] = (byte)menuId;
            adu[cMENU_INSTANCE_INDEX] = (byte)menuInstance;

            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, menuElementsResponseCallback));
        }
        #endregion

        /// <summary>
        /// Determines if the connection supports Consumer Data commands.
        /// </summary>
        /// <param name="deviceType">Type of device.</param>
        /// <param name="zone">Zone of device.</param>
        /// <returns>Returns if the connection supports Consumer Data commands.</returns>
        public bool GetConsumerDataSupported(DeviceType deviceType, int zone)
        {
            const int cGET_CONSUMERDATA = 0x17;

            // 0x17 is the function code GetConsumerData sends. As with GetMultipleSupported, the
            // result is false until the device's function-code reply has arrived.
            if ((zone < 1) || (zone > 255))
                throw new ArgumentOutOfRangeException("zone", string.Format("zone value of {0} passed into GetMultipleSupported, valid range of 1 to 255", zone));

            lock (busPopulation)
            {
                if (busPopulation.ContainsKey(DeviceHash(deviceType, zone)))
                {
                    if (busPopulation[DeviceHash(deviceType, zone)].SupportedFunctionCodes != null)
                    {
                        // If GetConsumerData is contained in SupportedFunctionCodes,
                        // implies that the EZ-ZONE supports this command.
                        if (busPopulation[DeviceHash(deviceType, zone)].SupportedFunctionCodes.Contains(cGET_CONSUMERDATA))
                            return true;
                    }
                }
            }

            // Obviously, the EZ-ZONE wasn't discovered so there was no way for it to reply
            // with a yes or no on the supported commands, so return false.
            return false;
        }

        /// <summary>
        /// Gets the Consumer Data for a block of function blocks with the selected start ID.
        /// </summary>
        /// <param name="deviceType">Type of device.</param>
        /// <param name="zone">Zone of device.</param>
        /// <param name="functionBlock">Block of function block to retrieve.</param>
        /// <param name="startingInstance">The instance to start at.</param>
        /// <param name="consumerDataResponseCallback">Callback for the response.</param>
        public void GetConsumerData(DeviceType deviceType, int zone, int functionBlock, int startingInstance, ConsumerDataResponse consumerDataResponseCallback)
        {
            performRangeChecks("GetConsumerData", zone, 1, 1, 1);

            // Function block and starting instance must each fit one byte and be at least 1.
            if ((functionBlock < 1) || (functionBlock > 255))
                throw new ArgumentOutOfRangeException("functionBlock", string.Format("functionBlock value of {0} passed into GetConsumerData, valid range of 1 to 255", functionBlock));

            if ((startingInstance < 1) || (startingInstance > 255))
                throw new ArgumentOutOfRangeException("startingInstance", string.Format("startingInstance value of {0} passed into GetConsumerData, valid range of 1 to 255", startingInstance));

            const byte cFUNCTION_CODE_INDEX = 1;
            const byte cSUB_FUNC_CODE_INDEX = 2;
            const byte cFUNCTION_BLOCK_INDEX = 3;
            const byte cSTARTING_INSTANCE_INDEX = 4;
            const byte frameFunction = 0x17;
            const byte frameSubFunction = 0x01;
            const byte size = 5;
            byte[] adu = new byte[size];

            adu[cINDEX_OF_ADU_FRAME_TYPE] = 0x01;
            adu[cFUNCTION_CODE_INDEX] = frameFunction;
            adu[cSUB_FUNC_CODE_INDEX] = frameSubFunction;
            adu[cFUNCTION_BLOCK_INDEX] = (byte)functionBlock;
            adu[cSTARTING_INSTANCE_INDEX] = (byte)startingInstance;

            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestExpectingReply, adu, RegisterCallback(frameFunction, frameSubFunction, consumerDataResponseCallback));
        }

        /// <summary>
        /// Handles a device attachment or de-attachment.
        /// </summary>
        public void DeviceChanged(bool deviceAdded)
        {
            // A removal notice outside a reset is treated as loss of the port: portClosed is set,
            // BusClosed is raised on a new thread, and then the link is closed with false. Here
            // BusClosed fires before the link closes, whereas closeBus does it the other way
            // round. During a reset a removal is expected and ignored, and the next arrival
            // completes the reset.
            if (!deviceAdded && !resetting)
            {
                portClosed = true;
                busClosingThread = new Thread(() =>
                    {
                        if (BusClosed != null)
                            BusClosed(this, new WatbusEventArgs());
                        connection.Close(false);
                    });
                busClosingThread.Name = "busClosingThread";
                busClosingThread.Start();
            }
            else if (deviceAdded && resetting)
            {
                // ResetCompleted stops a second completion when both the link and ResetCheck
                // report the device back.
                if (!ResetCompleted)
                {
                    ResetCompleted = true;
                    connection.Reset();
                    resetCallback(resettingZone, new CallbackStatusInfo(CallbackStatus.Success, null, string.Empty));
                }
                resetting = false;
                resetCallback = null;
            }
        }

        /// <summary>
        /// Sends a RESET message to zone (or device) LduAddress
        /// </summary>
        /// <param name="deviceType">Type of device to reset.</param>
        /// <param name="zone">Zone number to reset.</param>
        /// <param name="callback">Method to be called back once reset is completed or times out.</param>
        public void ResetDevice(DeviceType deviceType, int zone, DeviceResetCallback callback)
        {
            performRangeChecks("ResetDevice", zone, 1, 1, 1);

            // The caller is blocked for three seconds before the reset frame is sent.
            Thread.Sleep(TimeSpan.FromSeconds(3));

            const byte cACTION_CODE_INDEX = 1;
            byte[] adu = {
                            0x03,
                            0x00,   // action code (set at below)
                            0x22,
                            0x33,
                            0x44,
                            0x55,
                        };
            adu[cACTION_CODE_INDEX] = 0xEF;

            // The reset state is set before the frame goes out, so a removal notice caused by the
            // reset is not taken as a lost port.
            resetting = true;
            resettingDeviceType = deviceType;
            resettingZone = zone;
            resetCallback = callback;
            // No reply is expected and transaction id 0 is used, so nothing is added to
            // pendingResponses. Completion is reported through DeviceChanged, directly or via
            // ResetCheck.
            connection.SendPacket(deviceType, zone, WatbusLinkFrameType.RequestNotExpectingReply, adu, 0);
            resetDeviceOnline = false;
            ResetCompleted = false;
            // Polling runs as a task so that ResetDevice returns after sending.
            Task.Factory.StartNew(() => ResetCheck());
        }

        bool ResetCompleted
        {
            get { return resetCompleted; }
            // The setter takes resetCompletedLock; the getter reads without it.
            set { lock (resetCompletedLock) { resetCompleted = value; } }
        }

        /// <summary>
        /// Polls once a second, up to RESET_MAX_CHECKS (20) times. Each poll reads class 1, member
        /// 1, instance 1. A successful reply sets resetDeviceOnline through VerifyDeviceExistence,
        /// and the next pass completes the reset through DeviceChanged(true). Polling stops as soon
        /// as ResetCompleted is set.
        /// </summary>
        void ResetCheck()
        {
            for (int tries = 0; tries <= RESET_MAX_CHECKS ; tries++)
            {
                if (ResetCompleted)
                {
                    return;
                }
                if (resetDeviceOnline)
                    DeviceChanged(true);
                else if (tries < RESET_MAX_CHECKS)
                {
                    GetValue(resettingDeviceType, resettingZone, 1, 1, 1, VerifyDeviceExistence);
                }
                else
                {
                    resetCallback(resettingZone, new CallbackStatusInfo(CallbackStatus.Success, null, string.Empty));
                    resetting = false;
                    resetCallback = null;
                    return;
                }
                Thread.Sleep(TimeSpan.FromSeconds(1));
            }
        }

        /// <summary>
        /// Sends a frame built by the caller. Adu[1] and Adu[2] are recorded as function and
        /// subfunction, so the reply is routed like any other request with those codes. A pending
        /// entry is registered even for frame types that expect no reply.
        /// </summary>
        public void SendFrame(DeviceType deviceType, byte ZoneId, WatbusLinkFrameType LduFrameType, byte[] Adu, GenericResponse Callback)
        {
            // ZoneId is a byte, so 0 is the only value out of range.
            if (ZoneId == 0)
                throw new ArgumentOutOfRangeException("ZoneId", string.Format("ZoneId is {0} in SendFrame, valid range of 1 to 255", ZoneId));

            if (Adu == null)
                throw new ArgumentOutOfRangeException("Adu", "Adu is null");

            // At least 3 bytes are required because Adu[2] is read for the subfunction.
            if (Adu.Length < 3)
                throw new ArgumentOutOfRangeException("Adu", string.Format("Adu.Length is {0}, must be >= 3", Adu.Length));

            connection.SendPacket(deviceType, ZoneId, LduFrameType, Adu, RegisterCallback(Adu[1], Adu[2], Callback, 0));
        }

        /// <summary>
        /// Sends a CHANGE ZONE message to zone currentZoneNumber.  On a MINI WATBUS NETWORK, this 
        /// WILL BE HONORED.
        /// </summary>
        /// <param name="newZoneNumber">New Zone number of the device.</param>
        public void ChangeZone(DeviceType deviceType, int currentZoneNumber, int newZoneNumber)
        {
            // The change-zone frame expects no reply.
            if ((currentZoneNumber < 1) || (currentZoneNumber > 255))
                throw new ArgumentOutOfRangeException("currentZoneNumber", string.Format("zone value of {0} passed into ChangeZone, valid range of 1 to 255", currentZoneNumber));

            if ((newZoneNumber < 1) || (newZoneNumber > 255))
                throw new ArgumentOutOfRangeException("newZoneNumber", string.Format("zone value of {0} passed into ChangeZone, valid range of 1 to 255", newZoneNumber));

            const byte cACTION_CODE_INDEX = 1;
            const byte cDATA_INDEX = 6;
            byte[] adu = {
                            0x01,
                            0x00,   // action code (set at below)
                            0x11,
                            0x01,
                            0x01,
                            0x01,
                            0xAA,
                        };

            // On a little-endian host this is the low byte of the new zone; for example, 17 gives
            // 0x11.
            adu[cDATA_INDEX] = BitConverter.GetBytes(newZoneNumber)[0];
            adu[cACTION_CODE_INDEX] = 0x04;
            connection.SendPacket(deviceType, currentZoneNumber, WatbusLinkFrameType.RequestNotExpectingReply, adu, 0);

            // A read at the old zone follows. If it times out, the old entry is removed and
            // DeviceLeftBus is raised; discovery at the new zone then adds the device under its
            // new key.
            GetValue(deviceType, currentZoneNumber, 0x01, 0x01, 0x01, VerifyDeviceExistence);
            DiscoverDevices(deviceType, newZoneNumber, newZoneNumber);
        }

        private uint RegisterCallback(byte function, byte subFunction, System.Delegate callbackFunction)
        {
            return RegisterCallback(function, subFunction, callbackFunction, 0);
        }

        /// <summary>
        /// Issues the next transaction id and stores the pending request under it. Ids still
        /// pending are skipped, and so is 0, which is what SendPacket gets for frames that expect
        /// no reply. uint arithmetic wraps, so after 4294967295 the counter passes 0, skips it, and
        /// issues 1. Lock order is lockObjectPacketNumber, then lockObjectPendingResponses.
        /// ReceivedPacket takes only the second, so the two never wait on each other in opposite
        /// order.
        /// </summary>
        private uint RegisterCallback(byte function, byte subFunction, System.Delegate callbackFunction, int UniqueId)
        {
            lock (lockObjectPacketNumber)
            {
                packetNumber++;

                lock (lockObjectPendingResponses)
                {
                    // The skip loop ends as long as fewer than 4294967295 requests are pending.
                    while (pendingResponses.ContainsKey(packetNumber) || (packetNumber == 0))
                    {
                        packetNumber++;
                    }

                    ResponseData newRespData = new ResponseData(function, subFunction, callbackFunction, UniqueId);

                    pendingResponses.Add(packetNumber, newRespData);
                }

                return (packetNumber);
            }
        }

        #region Receive Watbus Responses
        /// <summary>
        /// Single entry point for everything the link delivers. The pending entry is removed under
        /// the lock before any parsing, so each transaction id is handled at most once. A reply
        /// that arrives after its entry is gone, such as one after a timeout, finds nothing and is
        /// dropped. Replies are routed by the function and subfunction recorded at request time,
        /// not by the bytes in the reply. Each parser then checks the reply's own function code
        /// against the recorded one.
        /// </summary>
        private void ReceivedPacket(DeviceType deviceType, int sourceZone, WatbusLinkFrameType frameType, int packetLength, byte[] packet, uint transactionId)
        {
            bool timeout;
            ResponseData originalRequest;

            lock (lockObjectPendingResponses)
            {
                if (pendingResponses.ContainsKey(transactionId))
                {
                    originalRequest = pendingResponses[transactionId];
                    pendingResponses.Remove(transactionId);
                }
                else
                {
                    originalRequest = null;
                }
            }

            // Only Reply and ReplyTimeout reach the dispatch below; every other frame type returns
            // early.
            if (frameType == WatbusLinkFrameType.Reply)
            {
                timeout = false;

                if (originalRequest == null)
                    // Got a reply to a packet we sent previously, but now are no longer interested
                    return;

                // Every parser reads packet[1], so a reply shorter than 2 bytes is not parsed. A
                // Failure status goes straight to the typed handler with empty arguments.
                if (packetLength < 2)
                {
                    CallbackStatusInfo e = new CallbackStatusInfo();
                    e.Status = CallbackStatus.Failure;
                    e.Message = string.Format("Incorrect packet size was received in ReceivedPacket, got:{0}, need at least a size of 2.", packetLength);
                    // This chain must name every delegate type that can be registered for an
                    // expected reply. A short reply whose handler type is not listed, or whose
                    // handler is null, ends in the ArgumentException below.
                    System.Delegate handler = originalRequest.ResponseHandler;
                    if (handler is DeviceResetCallback)
                        ((DeviceResetCallback)(handler)).Invoke(0, e);

                    else if (handler is DeviceClassesResponse)
                        ((DeviceClassesResponse)(handler)).Invoke(null, e);

                    else if (handler is ClassInstanceResponse)
                        ((ClassInstanceResponse)(handler)).Invoke(0, null, e);

                    else if (handler is ClassMembersResponse)
                        ((ClassMembersResponse)(handler)).Invoke(0, null, e);

                    else if (handler is ClassNameResponse)
                        ((ClassNameResponse)(handler)).Invoke(0, 0, e);

                    else if (handler is GetAllAttributesResponse)
                        ((GetAllAttributesResponse)(handler)).Invoke(null, e);

                    else if (handler is GetSetValueResponse)
                        ((GetSetValueResponse)(handler)).Invoke(null, e);

                    else if (handler is GetMultipleAttributesResponse)
                        ((GetMultipleAttributesResponse)(handler)).Invoke(null, e);

                    else if (handler is UiPageInfoResponse)
                        ((UiPageInfoResponse)(handler)).Invoke(0, null, e);

                    else if (handler is UiMenuInfoResponse)
                        ((UiMenuInfoResponse)(handler)).Invoke(0, 0, null, e);

                    else if (handler is MenuElementsResponse)
                        ((MenuElementsResponse)(handler)).Invoke(0, 0, 0, null, e);

                    else if (handler is ConsumerDataResponse)
                        ((ConsumerDataResponse)(handler)).Invoke(0, 0, null, e);

                    else
                        throw new ArgumentException("The response handler that was received is not valid.");

                    return;
                }
                else
                {
                    if (packet == null)
                        throw new ArgumentNullException("packet", "Received packet was null.");

                    if (packetLength > packet.Length)
                        throw new ArgumentOutOfRangeException("packetLength", "Incorrect packetLength of " + packetLength + ", the actual packet only has a length of " + packet.Length);
                }
            }
            else if (frameType == WatbusLinkFrameType.ReplyTimeout)
            {
                // On a timeout the device is removed from busPopulation, the link is flushed for
                // that zone, and DeviceLeftBus is raised. The request that timed out still gets a
                // Timeout status below. Parsers check timeout before touching packet.
                timeout = true;
                lock (busPopulation)
                {
                    if (busPopulation.ContainsKey(DeviceHash(deviceType, sourceZone)))
                    {
                        if (DeviceLeftBus != null)
                        {
                            try
                            {
                                DeviceLeftBus(this, busPopulation[DeviceHash(deviceType, sourceZone)].DeviceParameters);
                            }
                            catch (Exception ex)
                            {
                                throw new ApplicationException("Error attempting to call DeviceLeftBus event in ReceivedPacket in WatbusConnection", ex);
                            }
                        }
                        connection.Flush(sourceZone);
                        busPopulation.Remove(DeviceHash(deviceType, sourceZone));
                    }
                }
                // A timeout with no pending entry still removes the device, then stops here.
                if (originalRequest == null)
                    return;
            }
            else if (frameType == WatbusLinkFrameType.Broadcast)
            {
                // A broadcast from a zone not in busPopulation starts discovery of that one zone,
                // but only when something listens for DeviceJoinedBus.
                if (!busPopulation.ContainsKey(DeviceHash(deviceType, sourceZone)) && (DeviceJoinedBus != null))
                    DiscoverDevices(deviceType, sourceZone, sourceZone);
                return;
            }
            else if (frameType == WatbusLinkFrameType.DelayedResponse)
            {
                Debug.WriteLine("Server Busy");
                return;
            }
            else
                return;

            // These are the values recorded by RegisterCallback. For value reads the subfunction
            // slot holds the read type.
            int watbusFunction = originalRequest.WatbusFunction;
            int watbusSubFunction = originalRequest.WatbusSubFunction;

            // Celsius and Fahrenheit request codes differ by 0x10 (0x03/0x13, 0x04/0x14,
            // 0x05/0x15, 0x09/0x19, 0x0A/0x1A), and each pair shares one parser. 0x1D and 0x1E are
            // 29 and 30, the two multiple-attribute codes.
            switch (watbusFunction)
            {
                case 0x01:
                    ProcessVersionResponse(packetLength, packet, originalRequest, timeout);
                    break;

                case 0x02:
                    // Function 0x02 carries its kind in the subfunction. A subfunction not listed
                    // here gets no callback at all.
                    switch (watbusSubFunction)
                    {
                        case 0x01:
                            ProcessGetDeviceFunctionsResponse(deviceType, sourceZone, packetLength, packet, originalRequest, timeout);
                            break;
                        case 0x02:
                            ProcessGetClassesResponse(packetLength, packet, originalRequest, timeout);
                            break;
                        case 0x03:
                            ProcessGetClassInstancesResponse(packetLength, packet, originalRequest, timeout);
                            break;
                        case 0x04:
                            ProcessGetClassMembersResponse(packetLength, packet, originalRequest, timeout);
                            break;
                        case 0x05:
                            ProcessGetClassNameResponse(packetLength, packet, originalRequest, timeout);
                            break;
                        case 0x06:
                            ProcessDiscoverAttributeResponse(packetLength, packet, originalRequest, timeout);
                            break;
                    }

                    break;

                case 0x03:
                case 0x13:
                    switch (watbusSubFunction)
                    {
                        case 0x01:
                            ProcessGetValueResponse(packetLength, packet, originalRequest, timeout);
                            break;
                        case 0x02:
                            ProcessGetAllAttributesResponse(packetLength, packet, originalRequest, timeout);
                            break;
                    }
                    break;

                case 0x04:
                case 0x14:
                    ProcessSetValueResponse(packetLength, packet, originalRequest, timeout, transactionId);
                    break;

                // GetClass (0x05/0x15) and SetClass (0x0A/0x1A) replies share one layout, so both
                // go to ProcessGetAllValueResponse.
                case 0x05:
                case 0x0A:
                case 0x15:
                case 0x1A:
                    ProcessGetAllValueResponse(deviceType, sourceZone, packetLength, packet, originalRequest, timeout);
                    break;

                case 0x0D:
                    switch (watbusSubFunction)
                    {
                        case 0x06:
                            ProcessGetMenuElementsResponse(packetLength, packet, originalRequest, timeout);
                            break;
                        case 0x08:
                            ProcessGetUiPageInfoResponse(packetLength, packet, originalRequest, timeout);
                            break;
                        case 0x09:
                            ProcessGetUiMenuInfoResponse(packetLength, packet, originalRequest, timeout);
                            break;
                    }
                    break;

                case 0x17:
                    switch (watbusSubFunction)
                    {
                        case 0x01:
                            ProcessGetConsumerDataResponse(packetLength, packet, originalRequest, timeout);
                            break;
                    }
                    break;

                case 0x1D:
                case 0x1E:
                    ProcessGetMultipleMembersAttributesResponse(packetLength, packet, originalRequest, timeout);
                    break;

                case 0x09:
                case 0x19:
                    ProcessSetRandomValuesResponse(packetLength, packet, originalRequest, timeout);
                    break;

                // These are the only codes whose handler is called as GenericResponse. SendFrame
                // callers need one of them in Adu[1] for their callback to run.
                case 0xEA:
                case 0xEB:
                case 0xEC:
                case 0xED:
                case 0xEE:
                case 0xEF:
                    ProcessGenericResponse(packetLength, packet, originalRequest, timeout);
                    break;

                default:
                    // responses for 0x06, 0x07, 0x08, 0x0B, 0x0C, 0x0E, 0x0F, 0x10,
                    // 0x11, 0x12, 0x16, 0x18, 0x1B, 0x1C
                    break;
            }
        }

        /// <summary>
        /// Returns the byte at the given index of a received packet, or zero if the packet is shorter.
        /// </summary>
        private static byte ByteAt(byte[] packet, int packetLength, int index)
        {
            // A 2-byte reply has no subfunction byte. Returning 0 makes the subfunction comparison
            // fail, so the reply is reported as Failure instead of throwing. The bound is
            // packetLength, not packet.Length, because the buffer can be longer than the reply.
            return (index < packetLength) ? packet[index] : (byte)0;
        }

        /// <summary>
        /// Success depends only on a matching function code. The callback receives the raw packet
        /// as delivered.
        /// </summary>
        private void ProcessGenericResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            CallbackStatusInfo argsGeneric = new CallbackStatusInfo(this, originalRequest.UniqueId);
            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction)
                {
                    argsGeneric.Status = CallbackStatus.Success;
                }
                else
                {
                    argsGeneric.Status = CallbackStatus.Failure;
                    // A reply function code at 0x50 or above is reported as an exception response
                    // with that code; any other mismatch is an unexpected function code.
                    if (function >= 0x50)
                        argsGeneric.Message = string.Format("Exception response in ProcessGetValueResponse, code: {0}", function);
                    else
                        argsGeneric.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                }
            }
            else
            {
                argsGeneric.Status = CallbackStatus.Timeout;
                argsGeneric.Message = "Time out";
            }

            GenericResponse handler = (GenericResponse)(originalRequest.ResponseHandler);

            try
            {
                handler(packet, argsGeneric);
            }
            catch
            {
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        /// <summary>
        /// Reply layout: version at byte 2, maximum message size at 3, options at 4. Fewer than 5
        /// bytes is a Failure.
        /// </summary>
        private void ProcessVersionResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            int communicationVersion = 0;
            int maxMessageSize = 0;
            byte options = 0;
            if (!timeout)
            {
                byte function = packet[1];
                if (function == originalRequest.WatbusFunction)
                {
                    if (packetLength >= 5)
                    {
                        e.Status = CallbackStatus.Success;
                        communicationVersion = packet[2];
                        maxMessageSize = packet[3];
                        options = packet[4];
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessVersionResponse, got:{0}, need at least 5", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                        e.Message = string.Format("Exception response in ProcessGetValueResponse, code: {0}", function);
                    else
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                }

            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }

            VersionResponse handler = (VersionResponse)(originalRequest.ResponseHandler);

            try
            {
                handler(communicationVersion, maxMessageSize, options, e);
            }
            catch
            {
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessDiscoverAttributeResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            const int cFUNCTION_INDEX = 0x01;
            const int cSUBFUNCTION_INDEX = 0x02;
            const int cATTRIBUTE_INDEX = 0x03;

            // Name is reported as the attribute when nothing is parsed.
            AttributeId attributeResult = AttributeId.Name;

            WatbusAttributes attribute = new WatbusAttributes();

            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            if (!timeout)
            {
                byte function = packet[cFUNCTION_INDEX];
                byte subfunction = ByteAt(packet, packetLength, cSUBFUNCTION_INDEX);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    // Reply layout: function, subfunction, attribute id, class, member, instance,
                    // then the attribute's encoding from byte 7. Short data makes Array.Copy throw
                    // IndexOutOfRangeException or ArgumentException, and both are reported as
                    // Failure.
                    if (packetLength >= 7)
                    {
                        e.Status = CallbackStatus.Success;
                        int index = cATTRIBUTE_INDEX;
                        attributeResult = (AttributeId)packet[index++];
                        attribute.ClassId = packet[index++];
                        attribute.MemberId = packet[index++];
                        attribute.Instance = packet[index++];
                        try
                        {
                            ParseAttribute(packet, ref index, attributeResult, ref attribute);
                        }
                        catch (IndexOutOfRangeException)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in ProcessDiscoverAttributeResponse, got:{0}", packetLength);
                        }
                        catch (ArgumentException)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in ProcessDiscoverAttributeResponse, got:{0}", packetLength);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessDiscoverAttributeResponse, got:{0}, need at least 7", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                        e.Message = string.Format("Exception response in ProcessDiscoverAttributeResponse, code: {0}", function);
                    else
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            DiscoverAttributeResponse handler = (DiscoverAttributeResponse)(originalRequest.ResponseHandler);

            try
            {
                handler(attributeResult, attribute, e);
            }
            catch
            {
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        /// <summary>
        /// Parses attribute results and puts the answer into an WatbusAttributes.
        /// </summary>
        /// <param name="Adu">Packet containing the Watbus response.</param>
        /// <param name="Index">Index while incrementing through the Watbus response packet.</param>
        /// <param name="Attribute">AttributId to parse out.</param>
        /// <param name="Value">WatbusAttributes type to put parsed out data into.</param>
        void ParseAttribute(byte[] Adu, ref int Index, AttributeId Attribute, ref WatbusAttributes Value)
        {
            // Reads one attribute's encoding at Index and advances past it. Name is a fixed
            // two-byte id, high byte first: 0x01 0x2C is 300. Max, Min and Value go through
            // ParseValue, which reads their own representation byte first. For Enumeration, only
            // an enumeration-list representation is parsed; any other value is a single byte and
            // is skipped. Attribute ids not listed consume nothing.
            byte[] temp;
            switch (Attribute)
            {
                case AttributeId.Name:
                    temp = new byte[2];
                    Array.Copy(Adu, Index, temp, 0, temp.Length);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(temp);
                    Value.NameID = (int)BitConverter.ToUInt16(temp, 0);
                    Index += temp.Length;
                    break;

                case AttributeId.Representation:
                    Value.Representation = (DataRepresentation)((int)Adu[Index++]);
                    break;

                case AttributeId.Max:
                    ParseValue(Adu, ref Index, ref Value);
                    break;

                case AttributeId.Min:
                    ParseValue(Adu, ref Index, ref Value);
                    break;

                case AttributeId.Active:
                    Value.Active = (int)Adu[Index++];
                    break;

                case AttributeId.Access:
                    Value.Access = (int)Adu[Index++];
                    break;

                case AttributeId.Enumeration:
                    DataRepresentation enumType = (DataRepresentation)(Adu[Index]);
                    if ((enumType == DataRepresentation.EnumerationList) || (enumType == DataRepresentation.WideEnumerationList))
                        ParseValue(Adu, ref Index, ref Value);
                    else
                        Index++;
                    break;

                case AttributeId.Presentation:
                    Value.Presentation = (int)Adu[Index++];
                    break;

                case AttributeId.Security:
                    Value.Security = (int)Adu[Index++];
                    break;

                case AttributeId.Value:
                    ParseValue(Adu, ref Index, ref Value);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Parses attribute results and puts the answer into an memberValue.
        /// </summary>
        /// <param name="Adu">Packet containing the Watbus response.</param>
        /// <param name="Index">Index while incrementing through the Watbus response packet.</param>
        /// <param name="Value">WatbusAttributes type to put parsed out data into.</param>
        void ParseValue(byte[] Adu, ref int Index, ref WatbusAttributes Value)
        {
            // Reads a representation byte and then a value in that representation, advancing
            // Index. Fixed-size values are copied first and reversed on little-endian hosts,
            // because the device sends them most significant first.
            byte[] temp;
            int x;
            byte numEntries;
            Cmi tempCmi;

            Value.Representation = (DataRepresentation)((int)Adu[Index++]);

            switch (Value.Representation)
            {
                case DataRepresentation.BYTE:
                case DataRepresentation.CHAR:
                    temp = new byte[1];
                    break;

                case DataRepresentation.UNSIGNED_SHORT:
                case DataRepresentation.SIGNED_SHORT:
                case DataRepresentation.UI:
                    temp = new byte[2];
                    break;

                case DataRepresentation.UNSIGNED_LONG:
                case DataRepresentation.SIGNED_LONG:
                case DataRepresentation.Float32:
                case DataRepresentation.UL:
                    temp = new byte[4];
                    break;

                default:
                    // Variable-length and list types copy nothing here; their cases below read
                    // directly from Adu.
                    temp = new byte[0];
                    break;
            }

            Array.Copy(Adu, Index, temp, 0, temp.Length);
            Index += temp.Length;

            // The device sends values big endian, but .NET reads them in the order of the architecture
            // the application is running on, so we need to reverse manually, if necessary.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(temp);

            switch (Value.Representation)
            {
                case DataRepresentation.BYTE:
                    Value.ValueAsLong = (long)temp[0];
                    break;

                case DataRepresentation.CHAR:
                    Value.ValueAsLong = (long)((sbyte)temp[0]);
                    break;

                case DataRepresentation.UNSIGNED_SHORT:
                    Value.ValueAsLong = (long)BitConverter.ToUInt16(temp, 0);
                    break;

                case DataRepresentation.SIGNED_SHORT:
                case DataRepresentation.UI:
                    Value.ValueAsLong = (long)BitConverter.ToInt16(temp, 0);
                    break;

                case DataRepresentation.UNSIGNED_LONG:
                    Value.ValueAsLong = (long)BitConverter.ToUInt32(temp, 0);
                    break;

                case DataRepresentation.SIGNED_LONG:
                case DataRepresentation.UL:
                    Value.ValueAsLong = (long)BitConverter.ToInt32(temp, 0);
                    break;

                case DataRepresentation.Float32:
                    Value.ValueAsFloat = BitConverter.ToSingle(temp, 0);
                    break;

                case DataRepresentation.String:
                    // The length byte includes the terminating null. Length 4 covers "ABC" plus
                    // 0x00, so 3 bytes are decoded and Index moves 4. A length of 0 gives a count
                    // of -1, which GetString rejects with ArgumentOutOfRangeException.
                    byte stringLength = Adu[Index++];
                    Value.ValueAsString = Encoding.UTF8.GetString(Adu, Index, stringLength - 1);
                    Index += stringLength;
                    break;

                case DataRepresentation.CmiType:
                    tempCmi = new Cmi();

                    tempCmi.ClassId = Adu[Index++];
                    tempCmi.MemberId = Adu[Index++];
                    tempCmi.InstanceId = Adu[Index++];

                    Value.ValueAsCmi = tempCmi;
                    break;

                case DataRepresentation.EnumerationList:
                    Value.EnumerationList = new List<int>();

                    numEntries = Adu[Index++];
                    for (x = 0; x < numEntries; x++)
                    {
                        Value.EnumerationList.Add((int)Adu[Index]);
                        Index++;
                    }

                    // The current value is the first entry. An empty list throws
                    // ArgumentOutOfRangeException here, which the DiscoverAttribute parser reports
                    // as Failure.
                    Value.ValueAsLong = (long)Value.EnumerationList[0];
                    break;

                case DataRepresentation.WideEnumerationList:
                    Value.EnumerationList = new List<int>();

                    numEntries = Adu[Index++];
                    temp = new byte[2];
                    for (x = 0; x < numEntries; x++)
                    {
                        // Wide entries are two bytes each, high byte first.
                        Array.Copy(Adu, Index, temp, 0, temp.Length);
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(temp);
                        Value.EnumerationList.Add((int)BitConverter.ToUInt16(temp, 0));
                        Index += temp.Length;
                    }

                    Value.ValueAsLong = (long)Value.EnumerationList[0];
                    break;

                case DataRepresentation.ListOfNumbers:
                    Value.ValueAsListOfNumbers = new List<int>();

                    numEntries = Adu[Index++];
                    for (x = 0; x < numEntries; x++)
                    {
                        Value.ValueAsListOfNumbers.Add((int)Adu[Index]);
                        Index++;
                    }
                    break;

                case DataRepresentation.ListOfUnsignedShorts:
                    Value.ValueAsListOfNumbers = new List<int>();

                    numEntries = Adu[Index++];
                    temp = new byte[2];
                    for (x = 0; x < numEntries; x++)
                    {
                        Array.Copy(Adu, Index, temp, 0, temp.Length);
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(temp);
                        Value.ValueAsListOfNumbers.Add((int)BitConverter.ToUInt16(temp, 0));
                        Index += temp.Length;
                    }
                    break;

                default:
                    throw new NotImplementedException(string.Format("ParseValue() representation {0} not implemented", Value.Representation));
            }
        }

        private void ProcessSetRandomValuesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            byte numMembers;
            List<Cmi> members = new List<Cmi>();

            if (!timeout)
            {
                byte function = packet[1];
                if (function == originalRequest.WatbusFunction)
                {
                    numMembers = ByteAt(packet, packetLength, 2);
                    // Reply layout: function, member count at byte 2, then one class, member,
                    // instance triple for each member set. Example: 2 members need at least 9
                    // bytes.
                    if (packetLength >= 3 + (numMembers * 3))
                    {
                        e.Status = CallbackStatus.Success;
                        int index = 3;
                        Cmi tempCmi;
                        for (int x = 0; x < numMembers; x++)
                        {
                            tempCmi = new Cmi();
                            {
                                tempCmi.ClassId = packet[index++];
                                tempCmi.MemberId = packet[index++];
                                tempCmi.InstanceId = packet[index++];
                            };

                            members.Add(tempCmi);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessSetRandomValuesResponse, got:{0}, expected:{1}", packetLength, 3 + (numMembers * 3));
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                        e.Message = string.Format("Exception response in ProcessSetRandomValuesResponse, code: {0}", function);
                    else
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }

            SetRandomValuesResponse handler = (SetRandomValuesResponse)(originalRequest.ResponseHandler);

            try
            {
                handler(members, e);
            }
            catch
            {
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        /// <summary>
        /// Besides answering the caller, this stores the device's function codes and raises
        /// DeviceJoinedBus. A join is therefore announced only once GetMultipleSupported and
        /// GetConsumerDataSupported can answer for the device.
        /// </summary>
        private void ProcessGetDeviceFunctionsResponse(DeviceType deviceType, int source, int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            List<int> functionCodes = new List<int>();

            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    e.Status = CallbackStatus.Success;
                    if (packetLength >= 4)
                    {
                        // The count is at byte 3, with one code per byte from byte 4. The length
                        // must be exactly count + 4; for example, 3 codes make 7 bytes.
                        int expectedPacketLength = (int)packet[3] + 4;
                        if (packetLength == expectedPacketLength)
                        {
                            for (int tempIndex = 0; tempIndex < packet[3]; tempIndex++)
                            {
                                functionCodes.Add((int)packet[tempIndex + 4]);
                            }
                            // Monitor.Enter sets lockTaken, so the finally block exits only a lock
                            // that was actually taken.
                            bool lockTaken = false;
                            try
                            {
                                Monitor.Enter(busPopulation, ref lockTaken);
                                if (busPopulation.ContainsKey(DeviceHash(deviceType, source)))
                                {
                                    busPopulation[DeviceHash(deviceType, source)].SupportedFunctionCodes = functionCodes;
                                    if (DeviceJoinedBus != null)
                                    {
                                        try
                                        {
                                            DeviceJoinedBus(this, busPopulation[DeviceHash(deviceType, source)].DeviceParameters);
                                            // Set only after the subscriber returns. A throwing
                                            // subscriber leaves it false, so DiscoverDevices
                                            // raises the event again later.
                                            busPopulation[DeviceHash(deviceType, source)].CalledDeviceJoinedBusEvent = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            DebugException(ex);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                if (lockTaken) Monitor.Exit(busPopulation);
                            }
                        }
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                        e.Message = string.Format("Exception response in ProcessGetDeviceFunctionsResponse, code: {0}", function);
                    else
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            DiscoverFunctionsResponse handler = (DiscoverFunctionsResponse)(originalRequest.ResponseHandler);

            try
            {
                handler(functionCodes, e);
            }
            catch
            {
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetClassesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            List<int> classIDList = new List<int>();
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);

            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 4)
                    {
                        // The length must be exactly count + 4; for example, 5 classes make 9
                        // bytes.
                        int expectedPacketLength = (int)packet[3] + 4;
                        if (packetLength == expectedPacketLength)
                        {
                            for (int tempIndex = 0; tempIndex < packet[3]; tempIndex++)
                            {
                                classIDList.Add((int)packet[tempIndex + 4]);
                            }
                            e.Status = CallbackStatus.Success;
                        }
                        else
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in GetClassesResponse, got:{0}, expected:{1}", packetLength, expectedPacketLength);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in GetClassesResponse, got:{0}, need at least 4", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in GetClassesResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            DeviceClassesResponse handler = (DeviceClassesResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(classIDList, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetClassInstancesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            List<int> instanceIDList = new List<int>();
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            int classId = 0;
            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 5)
                    {
                        classId = (int)packet[3]; // Class Id is in index 3
                        // Class at byte 3, count at byte 4, ids from byte 5. The length must be
                        // exactly count + 5; for example, 2 instances make 7 bytes. The member
                        // reply uses the same layout.
                        int expectedPacketLength = (int)packet[4] + 5;
                        if (packetLength == expectedPacketLength)
                        {
                            for (int tempIndex = 0; tempIndex < packet[4]; tempIndex++)
                            {
                                instanceIDList.Add((int)packet[tempIndex + 5]);
                            }
                            e.Status = CallbackStatus.Success;
                        }
                        else
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in GetClassInstancesResponse, got:{0}, expected:{1}", packetLength, expectedPacketLength);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in GetClassInstancesResponse, got:{0}, need at least 5", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in GetClassInstancesResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            ClassInstanceResponse handler = (ClassInstanceResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(classId, instanceIDList, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetClassMembersResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            List<int> memberList = new List<int>();
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            int classId = 0;

            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 5)
                    {
                        classId = (int)packet[3];
                        int expectedPacketLength = (int)packet[4] + 5;
                        if (packetLength == expectedPacketLength)
                        {
                            for (int tempIndex = 0; tempIndex < packet[4]; tempIndex++)
                            {
                                memberList.Add((int)packet[tempIndex + 5]);
                            }
                            e.Status = CallbackStatus.Success;
                        }
                        else
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in GetClassMembersResponse, got:{0}, expected:{1}", packetLength, expectedPacketLength);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in GetClassMembersResponse, got:{0}, need at least 5", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in GetClassMembersResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            ClassMembersResponse handler = (ClassMembersResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(classId, memberList, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetClassNameResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            int classId = 0;
            int nameId = 0;
            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength == 6)
                    {
                        classId = (int)packet[3];
                        // The name id is high byte first: 0x01, 0x2C gives 300. The reply must be
                        // exactly 6 bytes.
                        nameId = ((int)packet[4]) * 256 + ((int)packet[5]);
                        e.Status = CallbackStatus.Success;
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in GetClassNameResponse, got:{0}, need 6", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in GetClassNameResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            ClassNameResponse handler = (ClassNameResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(classId, nameId, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetValueResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            WatbusAttributes memberValue = new WatbusAttributes();
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 7)
                    {
                        e.Status = CallbackStatus.Success;
                        memberValue.ClassId = (int)packet[3];
                        memberValue.MemberId = (int)packet[4];
                        memberValue.Instance = (int)packet[5];

                        // Class, member and instance are at bytes 3–5, with the representation at
                        // byte 6. The 7-byte minimum covers only the header and representation;
                        // DecodeMemberValue checks the value length.
                        int nextPosition = 6;
                        DecodeError returnValue = DecodeMemberValue(packet, ref nextPosition, ref memberValue);   // passing ref so return memberValue has appropriate Representation and is sized correctly

                        if (returnValue == DecodeError.UnhandledRepresentation)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Unhandled data representation in ProcessGetValueResponse, got:{0} for C:{1}, M:{2}, I{3}",
                                packet[6] /* This would be Representation*/, memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                        }
                        else if (returnValue == DecodeError.InvalidPacket)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in ProcessGetValueResponse, got {0} bytes for C:{1}, M:{2}, I{3}",
                                packetLength, memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                        }
                        else if (returnValue == DecodeError.MemberReadError)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Member Read Error in ProcessGetValueResponse for C:{0}, M:{1}, I{2}",
                                memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessGetValueResponse, got:{0}, need at least 7", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in ProcessGetValueResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }

            GetSetValueResponse handler = (GetSetValueResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(memberValue, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        /// <summary>
        /// Handles GetClass and SetClass replies, including device discovery. Layout: function,
        /// class at byte 2, instance at 3, member count at 4, then for each member its id followed
        /// by an encoded value. The result is keyed by member id.
        /// </summary>
        private void ProcessGetAllValueResponse(DeviceType deviceType, int source, int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            Dictionary<int, WatbusAttributes> memberCollection = new Dictionary<int, WatbusAttributes>();

            if (!timeout)
            {
                byte function = packet[1];                
                if (function == originalRequest.WatbusFunction)
                {
                    if (packetLength >= 5)
                    {
                        e.Status = CallbackStatus.Success;

                        int classId = (int)packet[2];
                        int instanceId = (int)packet[3];
                        int numMembersInPacket = (int)packet[4];

                        int nextPosition = 5;
                        for (int tempIndex = 0; tempIndex < numMembersInPacket; tempIndex++)
                        {
                            // Each member needs at least its id byte and a representation byte.
                            if (nextPosition + 2 > packetLength)
                            {
                                e.Status = CallbackStatus.Failure;
                                e.Message = string.Format("Incorrect packet size in ProcessGetAllValueResponse, got {0} bytes for C:{1}, I{2}",
                                    packetLength, classId, instanceId);
                                break;
                            }

                            WatbusAttributes memberValue = new WatbusAttributes();
                            memberValue.ClassId = classId;
                            memberValue.Instance = instanceId;
                            memberValue.MemberId = (int)packet[nextPosition++];

                            DecodeError decodeResult = DecodeMemberValue(packet, ref nextPosition, ref memberValue);   // passing ref so return memberValue has appropriate Representation and is sized correctly

                            // A member whose representation byte is 0xFF is left out, decoding
                            // continues with the next byte, and the status stays Success.
                            if (decodeResult == DecodeError.None)
                            {
                                memberCollection.Add(memberValue.MemberId, memberValue);
                                continue;
                            }
                            else if (decodeResult == DecodeError.UnhandledRepresentation)
                            {
                                e.Status = CallbackStatus.Failure;
                                e.Message = string.Format("Unhandled data representation in ProcessGetAllValueResponse, got:{0} for C:{1}, M:{2}, I{3}",
                                    packet[6] /* This would be Representation*/, memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                                break;
                            }
                            else if (decodeResult == DecodeError.InvalidPacket)
                            {
                                e.Status = CallbackStatus.Failure;
                                e.Message = string.Format("Incorrect packet size in ProcessGetAllValueResponse, got {0} bytes for C:{1}, I{2}",
                                    packetLength, memberValue.ClassId, memberValue.Instance);
                                break;
                            }
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessGetAllValueResponse, got:{0}, need at least 5", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in ProcessGetAllValueResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }

            GetAllValueResponse handler = (GetAllValueResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(deviceType, source, memberCollection, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        /// <summary>
        /// Layout: class 3, member 4, instance 5, name id 6–7 high byte first, representation 8,
        /// access 9, security 10, active 11, presentation 12. Three encoded values follow in the
        /// order maximum, minimum, current, and enumeration types add a trailing list. The shortest
        /// reply accepted is 19 bytes.
        /// </summary>
        private void ProcessGetAllAttributesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            WatbusAttributes memberValue = new WatbusAttributes();
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 19)
                    {
                        e.Status = CallbackStatus.Success;
                        memberValue.ClassId = (int)packet[3];
                        memberValue.MemberId = (int)packet[4];
                        memberValue.Instance = (int)packet[5];
                        memberValue.NameID = ((int)packet[6]) * 256 + ((int)packet[7]);

                        DataRepresentation representation = (DataRepresentation)((int)packet[8]);
                        memberValue.Access = (int)packet[9];
                        memberValue.Security = (int)packet[10];
                        memberValue.Active = (int)packet[11];
                        memberValue.Presentation = (int)packet[12];

                        int nextPosition = 13;
                        // The same memberValue receives each decoded item in turn. The maximum and
                        // minimum are copied out before the next decode overwrites ValueAsLong or
                        // ValueAsFloat, so these three steps must stay in this order.
                        DecodeError returnValue = DecodeMemberValue(packet, ref nextPosition, ref memberValue);   // passing ref so return memberValue has appropriate Representation and is sized correctly

                        // From the watbus spec, if the value that was encoded in memberValue.Representation is NOT either of these enums, don't mess with setting
                        // the Mins and Maxs.  Such an example is if you perform a get on a string class/member, like the device name.
                        switch (memberValue.Representation)
                        {
                            case DataRepresentation.BYTE:
                            case DataRepresentation.CHAR:
                            case DataRepresentation.SIGNED_LONG:
                            case DataRepresentation.SIGNED_SHORT:
                            case DataRepresentation.UNSIGNED_LONG:
                            case DataRepresentation.UNSIGNED_SHORT:
                                memberValue.MaxLongValue = memberValue.ValueAsLong;
                                break;

                            case DataRepresentation.Float32:
                                memberValue.MaxFloatValue = memberValue.ValueAsFloat;
                                break;

                            default:
                                break;
                        }

                        if (returnValue == DecodeError.None)
                        {
                            returnValue = DecodeMemberValue(packet, ref nextPosition, ref memberValue);   // passing ref so return memberValue has appropriate Representation and is sized correctly

                            switch (memberValue.Representation)
                            {
                                case DataRepresentation.BYTE:
                                case DataRepresentation.CHAR:
                                case DataRepresentation.SIGNED_LONG:
                                case DataRepresentation.SIGNED_SHORT:
                                case DataRepresentation.UNSIGNED_LONG:
                                case DataRepresentation.UNSIGNED_SHORT:
                                    memberValue.MinLongValue = memberValue.ValueAsLong;
                                    break;

                                case DataRepresentation.Float32:
                                    memberValue.MinFloatValue = memberValue.ValueAsFloat;
                                    break;

                                default:
                                    break;
                            }
                        }

                        if (returnValue == DecodeError.None)
                        {
                            returnValue = DecodeMemberValue(packet, ref nextPosition, ref memberValue);   // passing ref so return memberValue has appropriate Representation and is sized correctly
                            // The current value must come in the representation announced at byte
                            // 8; otherwise the packet is treated as invalid.
                            if (memberValue.Representation != representation)
                            {
                                returnValue = DecodeError.InvalidPacket;
                            }
                        }

                        if (returnValue == DecodeError.None)
                        {
                            if (representation == DataRepresentation.EnumerationList)
                            {
                                if ((nextPosition + 1) >= packet.Length)
                                    throw new ArgumentOutOfRangeException("nextPosition", "Received packet does not contain enough data to be a full EnumeratedList.");

                                // The list repeats the representation byte, then gives the entry
                                // count, then the entries.
                                if (((int)representation) != packet[nextPosition])
                                {
                                    returnValue = DecodeError.InvalidPacket;
                                }
                                else
                                {
                                    List<int> values = new List<int>();

                                    nextPosition++;
                                    int numElements = packet[nextPosition++];
                                    if ((nextPosition + numElements) > packet.Length)
                                        throw new ArgumentOutOfRangeException("size", "Incorrect Enumerated List Size of " + numElements + ", the actual Enumerated List Size is " + (packet.Length - nextPosition));

                                    for (int index = 0; index < numElements; index++)
                                    {
                                        values.Add((int)packet[nextPosition++]);
                                    }
                                    memberValue.EnumerationList = values;
                                }
                            }
                            else if (representation == DataRepresentation.WideEnumerationList)
                            {
                                if ((nextPosition + 1) >= packet.Length)
                                    throw new ArgumentOutOfRangeException("nextPosition", "Received packet does not contain enough data to be a full WideEnumerationList.");

                                if (((int)representation) != packet[nextPosition])
                                {
                                    returnValue = DecodeError.InvalidPacket;
                                }
                                else
                                {
                                    List<int> values = new List<int>();

                                    nextPosition++;
                                    int numElements = packet[nextPosition++];
                                    if ((nextPosition + (numElements * 2)) > packet.Length)
                                        throw new ArgumentOutOfRangeException("size", "Incorrect Wide Enumeration List Size of " + (numElements * 2) + ", the actual Wide Enumeration List Size is " + (packet.Length - nextPosition));

                                    for (int index = 0; index < numElements; index++)
                                    {
                                        // Wide entries are high byte first: 0x01 0x2C gives 300.
                                        values.Add(((int)packet[nextPosition] * 256) + ((int)packet[nextPosition + 1]));
                                        nextPosition += 2;
                                    }
                                    memberValue.EnumerationList = values;
                                }
                            }
                        }

                        if (returnValue == DecodeError.UnhandledRepresentation)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Unhandled data representation in ProcessGetAllAttributesResponse, got:{0} for C:{1}, M:{2}, I{3}",
                                packet[6] /* This would be Representation*/, memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                        }
                        else if (returnValue == DecodeError.InvalidPacket)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Invalid packet in ProcessGetAllAttributesResponse, got {0} bytes for C:{1}, M:{2}, I{3}",
                                packetLength, memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                        }
                        else if (returnValue == DecodeError.MemberReadError)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Member Read Error in ProcessGetAllAttributesResponse for C:{0}, M:{1}, I{2}",
                                memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessGetAllAttributesResponse, got:{0}, need at least 19", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in ProcessGetAllAttributesResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }

            GetAllAttributesResponse handler = (GetAllAttributesResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(memberValue, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        /// <summary>
        /// Layout: function, attribute count at byte 2, the attribute ids, member count, then for
        /// each member its class, member, instance and each attribute's encoding in the listed
        /// order.
        /// </summary>
        private void ProcessGetMultipleMembersAttributesResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            // The status starts as Success. The first bad member stops parsing, and members parsed
            // before it stay in the list.
            e.Status = CallbackStatus.Success;
            List<WatbusAttributes> membersAttributes = new List<WatbusAttributes>();

            if (!timeout && packetLength >= cMIN_ADU_SIZE_BYTES)
            {
                byte function = packet[cINDEX_OF_ADU_FUNCTION_CODE];
                byte numAttributes = packet[cINDEX_OF_ADU_SUBCODE];
                byte[] attributeList = new byte[numAttributes];
                // The minimum is 3 + attribute count + 1; for example, 2 attributes need 6 bytes.
                int minimumLength = cMIN_ADU_SIZE_BYTES + numAttributes + 1;
                DecodeError returnValue = DecodeError.None;

                if (function == originalRequest.WatbusFunction)
                {
                    if (packetLength >= minimumLength)
                    {
                        int nextAvailableIndex = 3;
                        for (int x = 0; x < numAttributes; x++)
                        {
                            attributeList[x] = packet[nextAvailableIndex++];
                        }
                        byte numMembers = packet[nextAvailableIndex++];

                        // Max and Min are decoded here before being copied into the member
                        WatbusAttributes limitValue = new WatbusAttributes();
                        // limitValue is scratch space shared by Max and Min across all members;
                        // only the values copied out of it are kept.
                        for (int i = 0; i < numMembers; i++)
                        {
                            WatbusAttributes memberValue = new WatbusAttributes();
                            try
                            {
                                // fill in memberValue, class, member, and instance
                                memberValue.ClassId = (int)packet[nextAvailableIndex++];
                                memberValue.MemberId = (int)packet[nextAvailableIndex++];
                                memberValue.Instance = (int)packet[nextAvailableIndex++];

                                // An attribute id not handled below consumes no bytes, so every
                                // requested id must be one of these for the rest of the reply to
                                // line up.
                                for (int j = 0; j < numAttributes; j++)
                                {
                                    switch ((AttributeId)attributeList[j])
                                    {
                                        case AttributeId.Access:
                                            memberValue.Access = (int)packet[nextAvailableIndex++];
                                            break;
                                        case AttributeId.Active:
                                            memberValue.Active = (int)packet[nextAvailableIndex++];
                                            break;
                                        case AttributeId.Presentation:
                                            memberValue.Presentation = (int)packet[nextAvailableIndex++];
                                            break;
                                        case AttributeId.Security:
                                            memberValue.Security = (int)packet[nextAvailableIndex++];
                                            break;
                                        case AttributeId.Name:
                                            int NameID;
                                            // High byte first: 0x01 0x2C gives 300.
                                            NameID = (((int)packet[nextAvailableIndex]) * 256 + ((int)packet[nextAvailableIndex + 1]));
                                            nextAvailableIndex += 2;
                                            memberValue.NameID = NameID;
                                            break;
                                        case AttributeId.Representation:
                                            memberValue.Representation = (DataRepresentation)((int)packet[nextAvailableIndex++]);
                                            break;
                                        case AttributeId.Max:
                                            returnValue = DecodeMemberValue(packet, ref nextAvailableIndex, ref limitValue);

                                            switch (limitValue.Representation)
                                            {
                                                case DataRepresentation.BYTE:
                                                case DataRepresentation.CHAR:
                                                case DataRepresentation.SIGNED_LONG:
                                                case DataRepresentation.SIGNED_SHORT:
                                                case DataRepresentation.UNSIGNED_LONG:
                                                case DataRepresentation.UNSIGNED_SHORT:
                                                    memberValue.MaxLongValue = limitValue.ValueAsLong;
                                                    break;

                                                case DataRepresentation.Float32:
                                                    memberValue.MaxFloatValue = limitValue.ValueAsFloat;
                                                    break;

                                                default:
                                                    returnValue = DecodeError.UnhandledRepresentation;
                                                    break;
                                            }
                                            break;
                                        case AttributeId.Min:
                                            returnValue = DecodeMemberValue(packet, ref nextAvailableIndex, ref limitValue);

                                            switch (limitValue.Representation)
                                            {
                                                case DataRepresentation.BYTE:
                                                case DataRepresentation.CHAR:
                                                case DataRepresentation.SIGNED_LONG:
                                                case DataRepresentation.SIGNED_SHORT:
                                                case DataRepresentation.UNSIGNED_LONG:
                                                case DataRepresentation.UNSIGNED_SHORT:
                                                    memberValue.MinLongValue = limitValue.ValueAsLong;
                                                    break;

                                                case DataRepresentation.Float32:
                                                    memberValue.MinFloatValue = limitValue.ValueAsFloat;
                                                    break;

                                                default:
                                                    returnValue = DecodeError.UnhandledRepresentation;
                                                    break;
                                            }
                                            break;
                                        case AttributeId.Value:
                                            returnValue = DecodeMemberValue(packet, ref nextAvailableIndex, ref memberValue);   // pass memberValue has appropriate Representation and is sized correctly
                                            break;
                                        case AttributeId.Enumeration:
                                            if (packet[nextAvailableIndex] == (byte)DataRepresentation.EnumerationList)
                                            {
                                                List<int> values = new List<int>();

                                                nextAvailableIndex++;
                                                int numElements = packet[nextAvailableIndex++];

                                                for (int index = 0; index < numElements; index++)
                                                {
                                                    values.Add((int)packet[nextAvailableIndex++]);
                                                }
                                                memberValue.EnumerationList = values;
                                            }
                                            else if (packet[nextAvailableIndex] == (byte)DataRepresentation.WideEnumerationList)
                                            {
                                                List<int> values = new List<int>();

                                                nextAvailableIndex++;
                                                int numElements = packet[nextAvailableIndex++];

                                                for (int index = 0; index < numElements; index++)
                                                {
                                                    values.Add(((int)packet[nextAvailableIndex] * 256) + ((int)packet[nextAvailableIndex + 1]));
                                                    nextAvailableIndex += 2;
                                                }
                                                memberValue.EnumerationList = values;
                                            }
                                            else if (packet[nextAvailableIndex] == 0x00)
                                            {
                                                // Representation byte 0 means there is no list, and
                                                // only that byte is consumed.
                                                nextAvailableIndex += 1;
                                            }
                                            else
                                                returnValue = DecodeError.UnhandledRepresentation;
                                            break;
                                    }

                                    if (returnValue != DecodeError.None)
                                    {
                                        break;  // from for loop
                                    }
                                }

                                if (returnValue == DecodeError.None)
                                    membersAttributes.Add(memberValue);
                            }
                            catch
                            {
                                // Any read past the end throws IndexOutOfRangeException, which
                                // lands here and is reported as an invalid packet.
                                returnValue = DecodeError.InvalidPacket;
                            }

                            if (returnValue == DecodeError.None)
                            {
                                continue;
                            }
                            else if (returnValue == DecodeError.UnhandledRepresentation)
                            {
                                e.Status = CallbackStatus.Failure;
                                e.Message = string.Format("Unhandled data representation in ProcessGetMultipleMembersAttributesResponse, got:{0} for C:{1}, M:{2}, I{3}",
                                    packet[6] /* This would be Representation*/, memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                                break;
                            }
                            else if (returnValue == DecodeError.InvalidPacket)
                            {
                                e.Status = CallbackStatus.Failure;
                                e.Message = string.Format("Incorrect packet size in ProcessGetMultipleMembersAttributesResponse, got {0} bytes",
                                    packetLength);
                                break;
                            }
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessGetMultipleMembersAttributesResponse, got:{0}, need at least {1}",
                            packetLength, minimumLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in ProcessGetMultipleMembersAttributesResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }

            GetMultipleAttributesResponse handler = (GetMultipleAttributesResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(membersAttributes, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
            }
        }

        /// <summary>
        /// Decodes the value of any attribute from a Watbus packet.
        /// </summary>
        /// <param name="packet">The packet sent back from the remote client.</param>
        /// <param name="nextPosition">The position where to start looking for class/member information.</param>
        /// <param name="memberAttributes">The member attributes where information will be stored.</param>
        /// <returns>A value saying of success or failure to decode the member value.</returns>
        private DecodeError DecodeMemberValue(byte[] packet, ref int nextPosition, ref WatbusAttributes memberAttributes)
        {
            // Reads a representation byte and a value at nextPosition and advances past both.
            // Bounds are checked against packet.Length. It throws only when there is no
            // representation byte at all; short value data returns InvalidPacket instead.
            DecodeError result = DecodeError.None;

            if (nextPosition >= packet.Length)
                throw new ArgumentOutOfRangeException("nextPosition", "Received packet does not contain enough data to Decode a Value from.");

            byte representation = packet[nextPosition++];
            DataRepresentation datatype = (DataRepresentation)representation;
            memberAttributes.Representation = datatype;
            // 0xFF returns MemberReadError after consuming only the representation byte.
            if (representation == 0xFF)
            {
                return (DecodeError.MemberReadError);
            }

            // Bytes are placed least significant first, matching BitConverter on a little-endian
            // host. Example: SIGNED_SHORT FF FE fills temp as {FE, FF} and reads -2.
            byte[] temp = new byte[4]; // up to 4 bytes of data...

            switch (datatype)
            {
                // EnumerationList consumes the count byte and then one entry byte, which becomes
                // ValueAsLong. WideEnumerationList likewise consumes the count and one two-byte
                // entry.
                case DataRepresentation.EnumerationList:
                    nextPosition++;
                    goto case DataRepresentation.BYTE;

                case DataRepresentation.BYTE:
                    if (nextPosition + 1 <= packet.Length)
                        memberAttributes.ValueAsLong = (Int64)(packet[nextPosition++]);
                    else
                        result = DecodeError.InvalidPacket;
                    break;
                case DataRepresentation.CHAR:
                    if (nextPosition + 1 <= packet.Length)
                        memberAttributes.ValueAsLong = (Int64)((sbyte)packet[nextPosition++]);
                    else
                        result = DecodeError.InvalidPacket;
                    break;

                case DataRepresentation.WideEnumerationList:
                    nextPosition++;
                    goto case DataRepresentation.UNSIGNED_SHORT;

                case DataRepresentation.SIGNED_SHORT:
                    if (nextPosition + 2 <= packet.Length)
                    {
                        temp[1] = packet[nextPosition++];
                        temp[0] = packet[nextPosition++];
                        memberAttributes.ValueAsLong = (Int64)BitConverter.ToInt16(temp, 0);
                    }
                    else
                        result = DecodeError.InvalidPacket;
                    break;
                case DataRepresentation.UNSIGNED_SHORT:
                case DataRepresentation.UI:
                    if (nextPosition + 2 <= packet.Length)
                    {
                        temp[1] = packet[nextPosition++];
                        temp[0] = packet[nextPosition++];
                        memberAttributes.ValueAsLong = (Int64)BitConverter.ToUInt16(temp, 0);
                    }
                    else
                        result = DecodeError.InvalidPacket;
                    break;

                case DataRepresentation.SIGNED_LONG:
                    if (nextPosition + 4 <= packet.Length)
                    {// 4 byte Value
                        temp[3] = packet[nextPosition++];
                        temp[2] = packet[nextPosition++];
                        temp[1] = packet[nextPosition++];
                        temp[0] = packet[nextPosition++];
                        memberAttributes.ValueAsLong = (Int64)BitConverter.ToInt32(temp, 0);
                    }
                    else
                        result = DecodeError.InvalidPacket;
                    break;

                case DataRepresentation.UNSIGNED_LONG:
                case DataRepresentation.UL:
                    if (nextPosition + 4 <= packet.Length)
                    {// 4 byte Value
                        temp[3] = packet[nextPosition++];
                        temp[2] = packet[nextPosition++];
                        temp[1] = packet[nextPosition++];
                        temp[0] = packet[nextPosition++];
                        memberAttributes.ValueAsLong = (Int64)BitConverter.ToUInt32(temp, 0);
                    }
                    else
                        result = DecodeError.InvalidPacket;
                    break;

                case DataRepresentation.Float32:
                    if (nextPosition + 4 <= packet.Length)
                    {// 4 byte Value
                        temp[3] = packet[nextPosition++];
                        temp[2] = packet[nextPosition++];
                        temp[1] = packet[nextPosition++];
                        temp[0] = packet[nextPosition++];
                        memberAttributes.ValueAsFloat = BitConverter.ToSingle(temp, 0);
                    }
                    else
                        result = DecodeError.InvalidPacket;
                    break;

                case DataRepresentation.CmiType:
                    if (nextPosition + 3 <= packet.Length)
                    {
                        Cmi tempCmi = new Cmi();

                        tempCmi.ClassId = packet[nextPosition++];
                        tempCmi.MemberId = packet[nextPosition++];
                        tempCmi.InstanceId = packet[nextPosition++];
                        memberAttributes.ValueAsCmi = tempCmi;
                    }
                    else
                        result = DecodeError.InvalidPacket;
                    break;

                case DataRepresentation.String:
                    // The first byte is the character count, which includes the NULL at the end.
                    if (nextPosition >= packet.Length)
                        return DecodeError.InvalidPacket;

                    // The count includes the terminating null. Length 4 yields 3 characters and
                    // consumes 4 bytes.
                    int strLength = (int)packet[nextPosition++];
                    if (nextPosition + strLength <= packet.Length)
                    {
                        StringBuilder workString = new StringBuilder();
                        for (int i = 0; i < strLength; i++)
                        {
                            if (i < (strLength - 1))
                            {
                                // Convert.ToChar maps each byte to the char with that code, so
                                // multi-byte UTF-8 sequences are not combined.
                                workString.Append(Convert.ToChar(packet[nextPosition]));
                            }
                            nextPosition++;
                        }
                        memberAttributes.ValueAsString = workString.ToString();
                    }
                    else
                        result = DecodeError.InvalidPacket;
                    break;

                case DataRepresentation.REGISTER:
                    // Older controllers use this to hold rudimentary "register" information - it is read and skipped over
                    if (nextPosition >= packet.Length)
                        return DecodeError.InvalidPacket;
                    int registerlength = (int)packet[nextPosition++];
                    // Each register entry is four bytes.
                    if ((registerlength * 4) + nextPosition > packet.Length)
                        return DecodeError.InvalidPacket;

                    for (int i = 0; i < registerlength; i++)
                    {
                        int bitFrom, bitTo, destArea, destIndex;

                        bitFrom     = packet[nextPosition++];
                        bitTo       = packet[nextPosition++];
                        destArea    = packet[nextPosition++];
                        destIndex   = packet[nextPosition++];
                    }
                    break;

                case DataRepresentation.ListOfNumbers:
                    if (nextPosition >= packet.Length)
                        return DecodeError.InvalidPacket;

                    int length = (int)packet[nextPosition++];
                    List<int> tempList = new List<int>();

                    if (length + nextPosition > packet.Length)
                        return DecodeError.InvalidPacket;

                    for (int i = 0; i < length; i++)
                    {
                        tempList.Add((int)packet[nextPosition++]);
                    }
                    memberAttributes.ValueAsListOfNumbers = tempList;
                    break;

                case DataRepresentation.ListOfUnsignedShorts:
                    if (nextPosition >= packet.Length)
                        return DecodeError.InvalidPacket;

                    int list_length = (int)packet[nextPosition++];
                    List<int> tempShortsList = new List<int>();
                    // The upper bytes are cleared so ToUInt16 reads only the two entry bytes.
                    temp[3] = temp[2] = 0;

                    if ((list_length * 2) + nextPosition > packet.Length)
                        return DecodeError.InvalidPacket;

                    for (int i = 0; i < list_length; i++)
                    {
                        temp[1] = packet[nextPosition++];
                        temp[0] = packet[nextPosition++];
                        tempShortsList.Add((int)BitConverter.ToUInt16(temp, 0));
                    }
                    memberAttributes.ValueAsListOfNumbers = tempShortsList;
                    break;

                default:
                    result = DecodeError.UnhandledRepresentation;
                    break;
            }

            return result;
        }

        private void ProcessSetValueResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout, uint transactionID)
        {
            WatbusAttributes memberValue = new WatbusAttributes();
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            if (!timeout)
            {
                byte function = packet[1];
                if (function == originalRequest.WatbusFunction)
                {
                    if (packetLength >= 7)
                    {
                        e.Status = CallbackStatus.Success;
                        memberValue.ClassId = (int)packet[2];
                        memberValue.MemberId = (int)packet[3];
                        memberValue.Instance = (int)packet[4];

                        // Layout: function, class 2, member 3, instance 4, then the encoded value
                        // from byte 5. There is no subfunction byte.
                        int nextPosition = 5;
                        DecodeError returnValue = DecodeMemberValue(packet, ref nextPosition, ref memberValue);   // passing ref so return memberValue has appropriate Representation and is sized correctly

                        if (returnValue == DecodeError.UnhandledRepresentation)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Unhandled data representation in ProcessSetValueResponse, got:{0} for C:{1}, M:{2}, I{3}",
                                packet[6] /* This would be Representation*/, memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                        }
                        else if (returnValue == DecodeError.InvalidPacket)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in ProcessSetValueResponse, got {0} bytes for C:{1}, M:{2}, I{3}",
                                packetLength, memberValue.ClassId, memberValue.MemberId, memberValue.Instance);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessSetValueResponse, got:{0}, need at least 7", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in SetClassesResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            GetSetValueResponse handler = (GetSetValueResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(memberValue, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetMenuElementsResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            List<Cmi> menuElements = new List<Cmi>();
            int interfaceSet = 0;
            int menuId = 0;
            int menuInstance = 0;
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);

            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 7)
                    {
                        interfaceSet = (int)packet[3];
                        menuId = (int)packet[4];
                        menuInstance = (int)packet[5];
                        // Layout: interface set 3, menu 4, instance 5, count 6, then 4 bytes per
                        // element: a representation byte, which must be 12 for a Cmi, then class,
                        // member, instance. The length must be exact; for example, 3 elements make
                        // 19 bytes.
                        int expectedPacketLength = packet[6] * 4 + 7;
                        if (packetLength == expectedPacketLength)
                        {
                            Cmi tempCmi = new Cmi();
                            int numAdditions = (int)packet[6];
                            int index = 7;
                            for (int tempIndex = 0; tempIndex < numAdditions; tempIndex++)
                            {
                                e.Status = CallbackStatus.Success;
                                if (packet[index++] == (byte)DataRepresentation.CmiType)  // Representation of Cmi is 12
                                {
                                    tempCmi.ClassId = (int)(packet[index++]);
                                    tempCmi.MemberId = (int)(packet[index++]);
                                    tempCmi.InstanceId = (int)(packet[index++]);

                                    menuElements.Add(tempCmi);
                                }
                                else
                                {
                                    e.Status = CallbackStatus.Failure;
                                    e.Message = string.Format("Unknown data representation in ProcessGetMenuElementsResponse, got:{0}", packet[--index]);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in ProcessGetMenuElementsResponse, got:{0}, expected:{1}", packetLength, expectedPacketLength);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessGetMenuElementsResponse, got:{0}, need at least 7", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in ProcessGetMenuElementsResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            MenuElementsResponse handler = (MenuElementsResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(interfaceSet, menuId, menuInstance, menuElements, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetUiPageInfoResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            List<PageStructure> pageInfoList = new List<PageStructure>();

            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            int interfaceSet = 0;

            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 5)
                    {
                        interfaceSet = (int)packet[3];
                        int expectedPacketLength = packet[4] * 4 + 5;
                        if (packetLength == expectedPacketLength)
                        {
                            PageStructure pageStruct = new PageStructure();
                            for (int x = 0; x < packet[4]; x++)
                            {
                                // Entries are 4 bytes from byte 5: page id, name id high and low
                                // bytes, and security. Entry 0 starts at 5 and entry 1 at 9.
                                int offset = (x + 1) * 4 + 1;

                                pageStruct.PageId = packet[offset];
                                pageStruct.NameId = (int)packet[offset + 1] * 256 + (int)(packet[offset + 2]);
                                pageStruct.Security = packet[offset + 3];

                                pageInfoList.Add(pageStruct);
                            }
                            e.Status = CallbackStatus.Success;
                        }
                        else
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in GetClassMembersResponse, got:{0}, expected:{1}", packetLength, expectedPacketLength);
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in GetClassMembersResponse, got:{0}, need at least 5", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in GetClassMembersResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            UiPageInfoResponse handler = (UiPageInfoResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(interfaceSet, pageInfoList, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetUiMenuInfoResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            List<MenuStructure> menuInfoList = new List<MenuStructure>();
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            int interfaceSet = 0;
            int pageId = 0;

            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 6)
                    {
                        interfaceSet = (int)packet[3];
                        pageId = (int)packet[4];
                        MenuStructure menuStruct = new MenuStructure();
                        int index = 6;

                        for (int tempIndex = 0; tempIndex < packet[5]; tempIndex++)
                        {
                            if ((index + 4) >= packet.Length)
                                throw new ArgumentOutOfRangeException("packetOffset", "Received packet does not contain enough data for all of the menu info. Need " + (index + 4) + " bytes, yet the packet only contains " + (packet.Length) + " bytes.");

                            menuStruct.MenuId = packet[index++];
                            menuStruct.NameId = (int)packet[index++] * 256 + (int)(packet[index++]);
                            menuStruct.Security = packet[index++];
                            menuStruct.Instances = new List<int>();

                            // Each entry is menu id, two-byte name id, security, then an instance
                            // byte. 0xFF means an inclusive range given by the next two bytes, so
                            // FF 01 04 gives instances 1, 2, 3, 4. Any other value is the number
                            // of instance bytes that follow.
                            byte instanceItems = packet[index++];
                            if (instanceItems == 0xFF)
                            {
                                if ((index + 1) >= packet.Length)
                                    throw new ArgumentOutOfRangeException("packetOffset", "Received packet does not contain enough data for all of the menu info. Need " + (index + 1) + " bytes, yet the packet only contains " + (packet.Length) + " bytes.");

                                int start = packet[index++];
                                int stop = packet[index++];

                                for (int i = start; i <= stop; i++)
                                    menuStruct.Instances.Add(i);
                            }
                            else
                            {
                                if ((index + instanceItems - 1) >= packet.Length)
                                    throw new ArgumentOutOfRangeException("packetOffset", "Received packet does not contain enough data for all of the menu info. Need " + ((index + instanceItems - 1)) + " bytes, yet the packet only contains " + (packet.Length) + " bytes.");

                                for (int i = 0; i < instanceItems; i++)
                                    menuStruct.Instances.Add((int)packet[index++]);
                            }
                            menuInfoList.Add(menuStruct);
                        }
                        e.Status = CallbackStatus.Success;
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessGetUiMenuInfoResponse, got:{0}, need at least 6", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in ProcessGetUiMenuInfoResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            UiMenuInfoResponse handler = (UiMenuInfoResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(interfaceSet, pageId, menuInfoList, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }

        private void ProcessGetConsumerDataResponse(int packetLength, byte[] packet, ResponseData originalRequest, bool timeout)
        {
            List<FunctionBlockConsumerData> consumerDataList = new List<FunctionBlockConsumerData>();
            CallbackStatusInfo e = new CallbackStatusInfo(this, originalRequest.UniqueId);
            int functionBlock = 0, count = 0, tempIndex = 0, tempIndex2 = 0, offset = 0, consumersCount = 0;
            bool invalidPacket = false;

            if (!timeout)
            {
                byte function = packet[1];
                byte subfunction = ByteAt(packet, packetLength, 2);
                if (function == originalRequest.WatbusFunction && subfunction == originalRequest.WatbusSubFunction)
                {
                    if (packetLength >= 5)
                    {
                        functionBlock = (int)packet[3];
                        count = (int)packet[4];

                        offset = 5;

                        // Per instance: an instance byte and a consumer count, then 5 bytes per
                        // consumer. Those are source zone, two-byte address high byte first,
                        // consumed function block, and consumed instance or zone. On short data
                        // the entries already parsed are kept and the status becomes Failure.
                        for (tempIndex = 0; tempIndex < count; tempIndex++)
                        {
                            if (packetLength >= (offset) + 2)
                            {
                                FunctionBlockConsumerData functionBlockConsumerData = new FunctionBlockConsumerData(functionBlock, (int)packet[offset++]);
                                functionBlockConsumerData.Consumers = new List<ConsumerData>();

                                consumersCount = (int)packet[offset++];

                                for (tempIndex2 = 0; tempIndex2 < consumersCount; tempIndex2++)
                                {
                                    if (packetLength >= (offset) + 5)
                                    {
                                        int sourceZone = packet[offset++];
                                        // Example: 0x01 0x02 gives address 258.
                                        int address = (packet[offset] << 8) | packet[offset + 1];
                                        offset += 2;
                                        int consumedFunctionBlock = packet[offset++];
                                        int consumedInstanceZone = packet[offset++];

                                        functionBlockConsumerData.Consumers.Add(new ConsumerData(sourceZone, address, 
                                            consumedFunctionBlock, consumedInstanceZone));
                                    }
                                    else
                                    {
                                        invalidPacket = true;
                                        break;
                                    }
                                }
                                consumerDataList.Add(functionBlockConsumerData);
                            }
                            else
                            {
                                invalidPacket = true;
                                break;
                            }
                        }

                        if (invalidPacket)
                        {
                            e.Status = CallbackStatus.Failure;
                            e.Message = string.Format("Incorrect packet size in ProcessGetConsumerDataResponse, got:{0}, processed {1} of {2} instances and {3} of {4} consumers",
                                packetLength, tempIndex, count, tempIndex2, consumersCount);
                        }
                        else
                        {
                            e.Status = CallbackStatus.Success;
                        }
                    }
                    else
                    {
                        e.Status = CallbackStatus.Failure;
                        e.Message = string.Format("Incorrect packet size in ProcessGetConsumerDataResponse, got:{0}, need at least 5", packetLength);
                    }
                }
                else
                {
                    e.Status = CallbackStatus.Failure;
                    if (function >= 0x50)
                    {
                        e.Message = string.Format("Exception response in ProcessGetConsumerDataResponse, code: {0}", function);
                    }
                    else
                    {
                        e.Message = string.Format("Unexpected Function code: got: {0}, expected: {1}", function, originalRequest.WatbusFunction);
                    }
                }
            }
            else
            {
                e.Status = CallbackStatus.Timeout;
                e.Message = "Time out";
            }
            ConsumerDataResponse handler = (ConsumerDataResponse)(originalRequest.ResponseHandler);
            try
            {
                handler(functionBlock, count, consumerDataList, e);
            }
            catch (Exception exc)
            {
                DebugException(exc);
                /* The consumer of the library may have provided an invalid method in the response argument -
                 * and this would cause a crash which would ultimately leave the connection open; as we don't
                 * know anymore about the reliability of such a method, we will simply ignore it.. Potentially,
                 * some debug messages could throw out, but we wouldn't know distinctly what is caused by whichise. */
            }
        }
        #endregion
        /// <summary>
        /// Event fired when a device has joined the WATBus.
        /// </summary>
        public event WatbusEventHandler DeviceJoinedBus;

        /// <summary>
        /// Event fired when a device has left the WATBus.
        /// </summary>
        public event WatbusEventHandler DeviceLeftBus;

        /// <summary>
        /// Event fired when the connection has closed.
        /// </summary>
        public event WatbusEventHandler BusClosed;

        /// <summary>
        /// Event fired when the connection is closing.
        /// </summary>
        public event WatbusEventHandler BusClosing;

        /// <summary>
        /// Event fired when a device left the WatBus because a connection was lost (ping failure)
        /// </summary>
        public event WatbusEventHandler DeviceNotOnBus;

        /// <summary>
        /// Discovers all Watbus Connection devices from starting zone to ending zone.
        /// </summary>
        /// <param name="deviceType">Type of devices.</param>
        /// <param name="startingZone">Starting zone to discover from.</param>
        /// <param name="endingZone">Ending zone to discover from.</param>
        public void DiscoverDevices(DeviceType deviceType, int startingZone, int endingZone)
        {
            // Zones are not range-checked here. Each zone is handled on its own, and replies
            // arrive asynchronously on the reply thread.
            for (int zone = startingZone; zone <= endingZone; zone++)
            {
                if (busPopulation.ContainsKey(DeviceHash(deviceType, zone)) == false)
                {
                    // Typically this occurs when a device in another zone was previously disconnected and now
                    // that zone has been switched to our zone.
                    DiscoverDevice(deviceType, zone, new GetAllValueResponse(DiscoverDeviceResponseHandler));
                }
                else
                {
                    if ((DeviceJoinedBus != null) && (busPopulation[DeviceHash(deviceType, zone)].CalledDeviceJoinedBusEvent == false))
                    {
                        // This event handles when a device has been INSTANTIATED in the network prior to
                        // calling DeviceJoinedBus registering with the event.
                        try
                        {
                            DeviceJoinedBus(this, busPopulation[DeviceHash(deviceType, zone)].DeviceParameters);
                            busPopulation[DeviceHash(deviceType, zone)].CalledDeviceJoinedBusEvent = true;
                        }
                        catch (Exception ex)
                        {
                            DebugException(ex);
                        }
                    }
                    // This function just re-freshes the timeout on the device, that way if the device stops responding, a timeout will
                    // be sent out from the watbus software and whoever has hooked the DeviceLeftBus event will know.
                    GetValue(deviceType, zone, 0x01, 0x01, 0x01, VerifyDeviceExistence);
                }
            }
        }

        /// <summary>
        /// Only the reset path uses a successful reply. A failed poll matters only through the
        /// ReplyTimeout handling in ReceivedPacket.
        /// </summary>
        private void VerifyDeviceExistence(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
        {
            if (statusInfo.Status == CallbackStatus.Success)
            {
                if (resetting)
                    resetDeviceOnline = true;
            }
        }

        private int DeviceHash(DeviceType deviceType, int zone)
        {
            // Example: type 0 zone 5 gives 261, and type 1 zone 5 gives 517. Keys stay distinct
            // between types only while the zone is within 0..255.
            return ((int)deviceType + 1) * 256 + zone;
        }

        private Dictionary<int, DeviceData> busPopulation;

        #region DiscoverDevice Handlers
        /// <summary>
        /// Builds the event data from the class 1 reply.
        /// </summary>
        private void DiscoverDeviceResponseHandler(DeviceType deviceType, int zone, Dictionary<int, WatbusAttributes> memberCollection, CallbackStatusInfo statusInfo)
        {
            WatbusEventArgs response = new WatbusEventArgs();
            response.busInterfaceType = connection.BusInterfaceType;
            response.busLocation = connection.BusLocation;
            response.deviceType = deviceType;
            response.zone = zone;
            if (statusInfo.Status == CallbackStatus.Success)
            {
                // Every member id read here must be present. A missing one throws
                // KeyNotFoundException, which the try block in ProcessGetAllValueResponse drops,
                // so the device is not added and no event is raised.
                response.hardwareId = (int)(memberCollection[1].ValueAsLong);
                response.partNumber = memberCollection[9].ValueAsString;
                response.prototypeVersion = (int)(memberCollection[4].ValueAsLong);
                response.releaseVersion = (int)(memberCollection[3].ValueAsLong);
                response.revision = memberCollection[17].ValueAsString;
                response.serialNumber = (int)(memberCollection[7].ValueAsLong);
                response.buildNumber = (int)(memberCollection[5].ValueAsLong);
                response.dateCode = (int)(memberCollection[8].ValueAsLong);
                if (memberCollection[16].ValueAsLong == 0x8A)
                    response.deviceOK = true;
                else
                    response.deviceOK = false;
                response.firmwareId = (int)(memberCollection[2].ValueAsLong);
                response.name = memberCollection[11].ValueAsString;

                // A new device is added now, but DeviceJoinedBus waits for its function-code
                // reply.
                if (busPopulation.ContainsKey(DeviceHash(deviceType, zone)) == false)
                {
                    busPopulation.Add(DeviceHash(deviceType, zone), new DeviceData(response));
                    GetDeviceFunctionCodes(deviceType, zone);
                }
                else
                {
                    // A different part number or serial number at a known key counts as a new
                    // device. The old one gets DeviceLeftBus, its entry is replaced, and a fresh
                    // function-code request follows, which raises DeviceJoinedBus.
                    if ((response.partNumber != busPopulation[DeviceHash(deviceType, zone)].DeviceParameters.partNumber) ||
                        (response.serialNumber != busPopulation[DeviceHash(deviceType, zone)].DeviceParameters.serialNumber))
                    {
                        if (DeviceLeftBus != null)
                        {
                            try
                            {
                                DeviceLeftBus(this, busPopulation[DeviceHash(deviceType, zone)].DeviceParameters);
                            }
                            catch (Exception ex)
                            {
                                DebugException(ex);
                            }
                        }
                        lock (busPopulation)
                        {
                            busPopulation.Remove(DeviceHash(deviceType, zone));
                        }
                        busPopulation.Add(DeviceHash(deviceType, zone), new DeviceData(response));
                        GetDeviceFunctionCodes(deviceType, zone);
                    }
                }
            }
            else
            {
                // Any non-success status, Timeout included, raises DeviceNotOnBus.
                // sDiscoverDevices counts these events.
                if (DeviceNotOnBus != null)
                {
                    try
                    {
                        DeviceNotOnBus(this, response);
                    }
                    catch (Exception ex)
                    {
                        DebugException(ex);
                    }
                }
            }
        }
        /// <summary>
        /// MemberReadError stands for a representation byte of 0xFF.
        /// </summary>
        private enum DecodeError { None, UnhandledRepresentation, InvalidPacket, MemberReadError };
        #endregion
    }
}
