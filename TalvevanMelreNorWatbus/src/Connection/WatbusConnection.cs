/*
 * Turns the connection's callback-based bus requests into blocking calls that return their result
 * or throw. Each blocking call takes SemSync so that only one runs at a time, and it sends its
 * request with a private callback as the response handler. It then waits on SemResponse until the
 * callback stores the outcome in SyncStatus and either sListOfInts or sListOfAttributes and sets
 * the event. A status other than Success becomes an ApplicationException carrying the status
 * message. Device discovery works differently: it swaps in its own bus event handlers and counts
 * join and not-on-bus events with a semaphore.
 */
using System;
using System.Collections.Generic;
using Talvevan.MelreNor.Watbus;
using System.Threading;

namespace Talvevan.MelreNor.Watbus.Connection
{
    public partial class WatbusConnection : IWatbusData, IWatbusComplete, ILabVIEW
    {
        /// <summary>
        /// Besides bounding the reset polling loop, this value is the initial MaxRandomMembers, so
        /// random-attribute reads go out in batches of 20 by default.
        /// </summary>
        private const int RESET_MAX_CHECKS = 20;

        /// <summary>
        /// An auto-reset event: each Set from a response callback lets exactly one WaitOne return
        /// and then resets, which pairs one reply with one waiting call.
        /// </summary>
        private AutoResetEvent SemResponse;
        /// <summary>
        /// Byte offsets into an ADU. The frame type is at 0, the function code at 1 and the subcode
        /// at 2. The request builders and the multiple-attributes reply parser share these offsets.
        /// </summary>
        private const int cINDEX_OF_ADU_FRAME_TYPE = 0;
        private const int cINDEX_OF_ADU_FUNCTION_CODE = 1;
        private const int cINDEX_OF_ADU_SUBCODE = 2;
        /// <summary>
        /// Smallest reply the multiple-attributes parser will read. A shorter one is reported to
        /// its callback with a Timeout status.
        /// </summary>
        private const int cMIN_ADU_SIZE_BYTES = 3;
        /// <summary>
        /// Batch size for sGetRandomAttributes. The property setter does not validate it.
        /// </summary>
        private int t_MaxRandomMembers;

        /// <summary>
        /// Discovery result keyed by zone alone. It is rebuilt on each sDiscoverDevices call and
        /// filled both from busPopulation and by the join and leave handlers.
        /// </summary>
        Dictionary<int, WatbusEventArgs> sListOfDevices;
        List<WatbusAttributes> sListOfAttributes;
        /// <summary>
        /// Holds the last integer-list result. Response callbacks usually replace it with the list
        /// the reply processor built, so callers get a ToArray copy rather than the list itself.
        /// </summary>
        List<int> sListOfInts;
        CallbackStatusInfo SyncStatus;
        /// <summary>
        /// SemSync has a maximum count of one and acts as a lock. A Semaphore can be released from
        /// any thread, unlike Monitor. SemDiscovery is recreated by each discovery call.
        /// </summary>
        private Semaphore SemDiscovery, SemSync;

        public int MaxRandomMembers
        {
            get { return t_MaxRandomMembers; }
            set { t_MaxRandomMembers = value; }
        }

        /// <summary>
        /// Called from the constructor, after the link callbacks are registered. SemDiscovery and
        /// sListOfDevices are not created here, so the discovery event handlers below only work
        /// during an sDiscoverDevices call.
        /// </summary>
        private void LabVIEWConnection()
        {
            SemResponse = new AutoResetEvent(false);
            SemSync = new Semaphore(1, 1);
            sListOfAttributes = new List<WatbusAttributes>();
            sListOfInts = new List<int>();
            MaxRandomMembers = RESET_MAX_CHECKS;
        }

        public Dictionary<int, WatbusEventArgs> sDiscoverDevices(DeviceType Type, int ZoneIdBegin, int ZoneIdEnd)
        {
            WatbusEventHandler tmpDeviceJoinedBus = DeviceJoinedBus;
            WatbusEventHandler tmpDeviceLeftBus = DeviceLeftBus;
            WatbusEventHandler tmpDeviceNotOnBus = DeviceNotOnBus;

            // Replaced on every call, so a caller's earlier result dictionary is left untouched.
            sListOfDevices = new Dictionary<int, WatbusEventArgs>();

            int TotalDevices = ZoneIdEnd - ZoneIdBegin + 1;

            int KnownInRange = 0;
            // Every known device goes into the result regardless of type or range. Two known
            // devices of different types in the same zone would make Add throw ArgumentException,
            // because the result is keyed by zone only.
            foreach (int BusEntry in busPopulation.Keys)
            {
                DeviceData busElement = busPopulation[BusEntry];
                sListOfDevices.Add(busElement.DeviceParameters.zone, busElement.DeviceParameters);
                if (busElement.DeviceParameters.deviceType == Type && busElement.DeviceParameters.zone >= ZoneIdBegin && busElement.DeviceParameters.zone <= ZoneIdEnd) KnownInRange++;
            }
            // Known devices get their permits up front, because DiscoverDevices only pings a zone
            // that is already in busPopulation, and that ping releases nothing here. The initial
            // count covers only known devices of this type whose zone lies inside the range.
            // Semaphore throws ArgumentOutOfRangeException if TotalDevices is below 1. Example:
            // zones 1 to 16 with 3 known devices gives 3 permits ready and 13 still to come from
            // events.
            SemDiscovery = new Semaphore(KnownInRange, TotalDevices);

            // Assigning an event from inside the class replaces its whole invocation list. Other
            // subscribers receive no events until the originals saved above are restored after the
            // wait.
            DeviceJoinedBus = new WatbusEventHandler(LabVIEWConnection_DeviceJoinedBus);
            DeviceLeftBus = new WatbusEventHandler(LabVIEWConnection_DeviceLeftBus);
            DeviceNotOnBus = new WatbusEventHandler(LabVIEWConnection_DeviceNotOnBus);

            // For unknown zones this sends a class read. A reply leads, through the function-code
            // reply, to DeviceJoinedBus; a failure raises DeviceNotOnBus. Either way one permit is
            // released per zone.
            DiscoverDevices(Type, ZoneIdBegin, ZoneIdEnd);

            /* Kind of complicated, we need to make sure that we process all Join events or else they may be repeated
             * when we put back the event handlers in the Discover.
             * Simple Process: Register a join event, register a leave event and not on bus event (throw away)
             * Come back in and wait until we get all the responses we can back for all the devices
             * Set the event handlers back to the original version
             * 
             * This is because some events may still be coming in as we are returining.
             */
            for (int i = 0; i < TotalDevices; i++) SemDiscovery.WaitOne();

            DeviceJoinedBus = tmpDeviceJoinedBus;
            DeviceLeftBus = tmpDeviceLeftBus;
            DeviceNotOnBus = tmpDeviceNotOnBus;
            return sListOfDevices;
        }

        /// <summary>
        /// Add runs before Release. A zone already in the dictionary therefore throws and releases
        /// no permit.
        /// </summary>
        void LabVIEWConnection_DeviceJoinedBus(object o, WatbusEventArgs e)
        {
            sListOfDevices.Add(e.zone, e);
            SemDiscovery.Release();
        }

        /// <summary>
        /// Releases no permit. A device that leaves is only dropped from the result.
        /// </summary>
        void LabVIEWConnection_DeviceLeftBus(object o, WatbusEventArgs e)
        {
            sListOfDevices.Remove(e.zone);
        }

        /// <summary>
        /// A zone that did not answer still counts toward the wait, but nothing is added for it.
        /// </summary>
        void LabVIEWConnection_DeviceNotOnBus(object o, WatbusEventArgs e)
        {
            SemDiscovery.Release();
        }

        /// <summary>
        /// Returns the class IDs of one device. The try block ends with the Release just before the
        /// return; anything that could throw after that Release would make the catch release again,
        /// and a semaphore capped at one would then throw SemaphoreFullException.
        /// </summary>
        public int[] sDiscoverClasses(DeviceType Type, int ZoneId)
        {
            SemSync.WaitOne();
            try
            {
                DiscoverClasses(Type, ZoneId, new DeviceClassesResponse(sDiscoverClassesResponse));
                // Waits with no time limit. It returns only when the response callback runs, which
                // ReceivedPacket also triggers on a reply timeout with a Timeout status.
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                int[] retVal = sListOfInts.ToArray();
                SemSync.Release();
                return retVal;
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        /// <summary>
        /// Takes the processor's list by reference and signals the waiting call. It must set
        /// SyncStatus before Set, because the waiter reads it as soon as WaitOne returns.
        /// </summary>
        void sDiscoverClassesResponse(List<int> classList, CallbackStatusInfo statusInfo)
        {
            sListOfInts = classList;
            SyncStatus = statusInfo;
            SemResponse.Set();
        }

        public int[] sDiscoverInstances(DeviceType Type, int ZoneId, int ClassId)
        {
            SemSync.WaitOne();
            try
            {
                DiscoverInstances(Type, ZoneId, ClassId, new ClassInstanceResponse(sDiscoverInstancesResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                int[] retVal = sListOfInts.ToArray();
                SemSync.Release();
                return retVal;
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        /// <summary>
        /// The echoed class ID is dropped. Only the instance list reaches the caller.
        /// </summary>
        void sDiscoverInstancesResponse(int classId, List<int> instanceList, CallbackStatusInfo statusInfo)
        {
            sListOfInts = instanceList;
            SyncStatus = statusInfo;
            SemResponse.Set();
        }

        public int[] sDiscoverMembers(DeviceType Type, int ZoneId, int ClassId)
        {
            SemSync.WaitOne();
            try
            {
                DiscoverMembers(Type, ZoneId, ClassId, new ClassMembersResponse(sDiscoverMembersResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                int[] retVal = sListOfInts.ToArray();
                SemSync.Release();
                return retVal;
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        void sDiscoverMembersResponse(int classId, List<int> membersList, CallbackStatusInfo statusInfo)
        {
            sListOfInts = membersList;
            SyncStatus = statusInfo;
            SemResponse.Set();
        }

        /// <summary>
        /// The name ID comes back through the shared integer list, as its single element.
        /// </summary>
        public int sDiscoverName(DeviceType Type, int ZoneId, int ClassId)
        {
            SemSync.WaitOne();
            try
            {
                DiscoverName(Type, ZoneId, ClassId, new ClassNameResponse(sDiscoverNameResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                int retVal = sListOfInts[0];
                SemSync.Release();
                return retVal;
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        void sDiscoverNameResponse(int classId, int nameId, CallbackStatusInfo statusInfo)
        {
            // Clears whatever list object the field holds at this moment and stores the name ID as
            // its only element. The class ID is dropped.
            sListOfInts.Clear();
            sListOfInts.Add(nameId);
            SyncStatus = statusInfo;
            SemResponse.Set();
        }

        public WatbusAttributes sGetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, eTemperatureUnits TemperatureUnits, eReadType ReadType)
        {
            SemSync.WaitOne();
            try
            {
                // The cast chooses the delegate type stored with the request. The reply processors
                // for a value read and an all-attributes read each cast the stored handler to
                // their own delegate type, so each read type needs its matching delegate.
                if (ReadType == eReadType.Value)
                    GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, ReadType, TemperatureUnits,
                        (GetSetValueResponse)(sGetValueResponse));
                else
                    GetValue(Type, ZoneId, ClassId, InstanceId, MemberId, ReadType, TemperatureUnits,
                        (GetAllAttributesResponse)(sGetValueResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                WatbusAttributes retVal = sListOfAttributes[0];
                SemSync.Release();
                return retVal;
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        /// <summary>
        /// Shared by sGetValue and every sSetValue overload. It keeps the single decoded member as
        /// element 0.
        /// </summary>
        void sGetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
        {
            sListOfAttributes.Clear();
            sListOfAttributes.Add(memberAttributes);
            SyncStatus = statusInfo;
            SemResponse.Set();
        }

        public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, Int64 Value, eTemperatureUnits TemperatureUnits)
        {
            SemSync.WaitOne();
            try
            {
                // The reply's echoed member lands in sListOfAttributes, but this overload returns
                // nothing once the status is Success.
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Representation, Value, TemperatureUnits, new GetSetValueResponse(sGetValueResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                SemSync.Release();
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, float Value, eTemperatureUnits TemperatureUnits)
        {
            SemSync.WaitOne();
            try
            {
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, new GetSetValueResponse(sGetValueResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                SemSync.Release();
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, String Value, eTemperatureUnits TemperatureUnits)
        {
            SemSync.WaitOne();
            try
            {
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, new GetSetValueResponse(sGetValueResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                SemSync.Release();
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        public void sSetValue(DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, Cmi Value, eTemperatureUnits TemperatureUnits)
        {
            SemSync.WaitOne();
            try
            {
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Value, TemperatureUnits, new GetSetValueResponse(sGetValueResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                SemSync.Release();
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        public void sSetValue(
            DeviceType Type, int ZoneId, int ClassId, int InstanceId, int MemberId, DataRepresentation Representation, int[] Value, 
            eTemperatureUnits TemperatureUnits)
        {
            SemSync.WaitOne();
            try
            {
                // A null Value throws ArgumentNullException here, inside the try, so SemSync is
                // still released.
                SetValue(Type, ZoneId, ClassId, InstanceId, MemberId, Representation, new List<int>(Value), TemperatureUnits, new GetSetValueResponse(sGetValueResponse));
                SemResponse.WaitOne();
                if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                SemSync.Release();
            }
            catch
            {
                SemSync.Release();
                throw;
            }
        }

        /// <summary>
        /// Reads the members in batches of at most MaxRandomMembers, one blocking request per
        /// batch. It removes each batch from the caller's list, so Members is empty after success
        /// and holds the unsent remainder after a failure. Example: 45 members with the default of
        /// 20 give batches of 20, 20 and 5. An empty Members sends nothing and returns an empty
        /// array. A MaxRandomMembers of zero produces an empty batch, which GetRandomAttributes
        /// rejects with ArgumentOutOfRangeException.
        /// </summary>
        public WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, List<Cmi> Members, List<AttributeId> Attributes, eTemperatureUnits TemperatureUnits)
        {
            List<Cmi> batch;
            List<WatbusAttributes> results;

            SemSync.WaitOne();
            try
            {
                results = new List<WatbusAttributes>(Members.Count);
                while (Members.Count > 0)
                {
                    int count = Math.Min(Members.Count, MaxRandomMembers);
                    batch = Members.GetRange(0, count);
                    Members.RemoveRange(0, count);
                    GetRandomAttributes(Type, ZoneId, batch, Attributes, TemperatureUnits, new GetMultipleAttributesResponse(sGetRandomAttributesResponse));
                    SemResponse.WaitOne();
                    if (SyncStatus.Status != CallbackStatus.Success) throw new ApplicationException(SyncStatus.Message);
                    // Only members whose reply decoded without error are in this list, so the
                    // result can be shorter than the request.
                    results.AddRange(sListOfAttributes);
                }
                SemSync.Release();
            }
            catch
            {
                SemSync.Release();
                throw;
            }
            return results.ToArray();
        }

        /// <summary>
        /// Copies both arrays into new lists, because the list overload empties Members as it
        /// sends.
        /// </summary>
        public WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, Cmi[] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits)
        {
            List<Cmi> l_members;
            List<AttributeId> l_attributes;

            l_members = new List<Cmi>(Members);
            l_attributes = new List<AttributeId>(Attributes);

            return sGetRandomAttributes(Type, ZoneId, l_members, l_attributes, TemperatureUnits);
        }

        /// <summary>
        /// Each row is read as class, member, instance, in that column order. Example: a row {4, 1,
        /// 2} gives class 4, member 1, instance 2. Zero rows produce an empty result without any
        /// bus traffic.
        /// </summary>
        public WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, int[,] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits)
        {
            List<Cmi> l_members;
            List<AttributeId> l_attributes;
            int count = Members.GetLength(0);
            int columnCount = Members.GetLength(1);

            if(columnCount != 3)
                throw new ApplicationException(string.Format("Expected 3 columns, got {0}", columnCount));

            l_members = new List<Cmi>(count);
            int classId;
            int memberId;
            int instanceId;

            for (int idx = 0; idx < count; idx++)
            {
                classId = Members[idx, 0];
                memberId = Members[idx, 1];
                instanceId = Members[idx, 2];
                l_members.Add(new Cmi(classId, memberId, instanceId));
            }
            l_attributes = new List<AttributeId>(Attributes);

            return sGetRandomAttributes(Type, ZoneId, l_members, l_attributes, TemperatureUnits);
        }

        /// <summary>
        /// Reads a flat array as consecutive triples of class, member and instance. Example: 6
        /// elements give two members, while 7 throw because 7 % 3 is 1.
        /// </summary>
        public WatbusAttributes[] sGetRandomAttributes(DeviceType Type, int ZoneId, int[] Members, AttributeId[] Attributes, eTemperatureUnits TemperatureUnits)
        {
            List<Cmi> l_members;
            List<AttributeId> l_attributes;
            int count = Members.Length / 3;

            if (Members.Length % 3 != 0)
                throw new ApplicationException("Insufficient elements");

            l_members = new List<Cmi>(count);
            int classId;
            int memberId;
            int instanceId;
            int index = 0;

            while (index < Members.Length)
            {
                classId = Members[index++];
                memberId = Members[index++];
                instanceId = Members[index++];
                l_members.Add(new Cmi(classId, memberId, instanceId));
            }
            l_attributes = new List<AttributeId>(Attributes);

            return sGetRandomAttributes(Type, ZoneId, l_members, l_attributes, TemperatureUnits);
        }

        /// <summary>
        /// Keeps the processor's list itself. The caller then copies its elements into the running
        /// result.
        /// </summary>
        void sGetRandomAttributesResponse(List<WatbusAttributes> memberAttributes, CallbackStatusInfo statusInfo)
        {
            sListOfAttributes = memberAttributes;
            SyncStatus = statusInfo;
            SemResponse.Set();
        }
    }
}
