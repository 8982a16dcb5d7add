using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Talvevan.MelreNor.Watbus.Connection;
using Talvevan.MelreNor.Watbus;

namespace Talvevan
{
    /// <summary>
    /// One request and, once the reply is handled, its result. The polling engine writes State,
    /// ListOfIntegers and PointsList on the same object that was queued, so the caller reads
    /// results through its own reference.
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// The command to perform, e.g. ReadSingle, ReadClass, ReadRandom, WriteSingle
        /// </summary>
        public string Command;
        /// <summary>
        /// The state of the transaction. New, InQueue, Sent, Success, Failed, Misaligned, Exception
        /// </summary>
        public string State;
        /// <summary>
        /// Device address
        /// </summary>
        public byte Address;
        /// <summary>
        /// Watbus Class
        /// </summary>
        public byte Class;
        /// <summary>
        /// Talvevan CMI Instance
        /// </summary>
        public byte Instance;
        /// <summary>
        /// Talvevan CMI Member
        /// </summary>
        public byte Member;
        public ushort EcatAddress;
        public ushort CoeIndex;
        public byte CoeSubIndex;
        public EcatMaster.EtherCATDeviceInfoClass EcatDevice;
        public ParameterClass Param;
        public ObjectClass Object;
        public DeviceClass Device;

        public Callback ReadCallback;
        public Callback WriteCallback;
        
        /// <summary>
        /// The Watbus connection object to provide access to Watbus protocol methods and ports.
        /// </summary>
        IWatbusComplete mConnection; 
        /// <summary>
        /// An arguments object compiled by the Watbus Protocol engine for the transaction.
        /// </summary>
        WatbusEventArgs mWatbusDevice; 
        /// <summary>
        /// List of classes, functions or instances returned by a discovery request.
        /// </summary>
        List<int> mListOfIntegers;

        /// <summary>
        /// If the Class uses random data access, this contains the random data access request list.
        /// </summary>
        public List<Cmi> ReadRandomRequestList;
        /// <summary>
        /// If the Class uses random data access, this contains the random data access response list.
        /// </summary>
        public List<AttributeId> ReadRandomAttributesList;
        /// <summary>
        /// If there are multiple parameters returned from either a random data request or a class request, those are stored here. This decouples the two types: CMI and Watbus.
        /// </summary>
        public List<CmiPoint> PointsList;
        /// <summary>
        /// Store the expected Talvevan Data type
        /// </summary>
        public string DataType;
        /// <summary>
        /// Float value to be written.
        /// </summary>
        public float FloatValue;
        /// <summary>
        /// Long value to be written
        /// </summary>
        public int LongValue;
        /// <summary>
        /// Unsigned Long value to be written
        /// </summary>
        public uint ULongValue;
        /// <summary>
        /// Unsigned word value to be written
        /// </summary>
        public ushort UWordValue;
        /// <summary>
        /// Unsigned Byte value to be written
        /// </summary>
        public byte ByteValue;
        /// <summary>
        /// String value to be written
        /// </summary>
        public string StringValue;
        /// <summary>
        /// CMI value to be written
        /// </summary>
        public Cmi CmiValue;

        /// <summary>
        /// The time of the last activity on this transaction
        /// </summary>
        public DateTime ActivityTime;
        /// <summary>
        /// The time permitted to wait before failing the transaction.
        /// </summary>
        public TimeSpan TimeoutTime;
        /// <summary>
        /// Number of retries performed
        /// </summary>
        public byte RetryNumber;
        /// <summary>
        /// Maximum number of retries before failing the transaction
        /// </summary>
        public byte MaxRetries;
        /// <summary>
        /// If Priority Write is 0, this is pushed into the normal Tx Queue, else pushed into the Priority queue.
        /// </summary>
        public int PriorityWrite;
        /// <summary>
        /// This is used for statistical purposes
        /// </summary>
        public DateTime PutInQueueTime;
        /// <summary>
        /// This is used for statistical purposes
        /// </summary>
        public DateTime SentTime;
        /// <summary>
        /// This is used for statistical purposes
        /// </summary>
        public DateTime RxTime;
        /// <summary>
        /// This is used for statistical purposes
        /// </summary>
        public TimeSpan TotalTime;
        /// <summary>
        /// This is used for statistical purposes
        /// </summary>
        public TimeSpan TimeInQueue;
        /// <summary>
        /// This is used for statistical purposes
        /// </summary>
        public TimeSpan TimeOnWire;
        /// <summary>
        /// Optional
        /// </summary>
        public long UniqueId;
        /// <summary>
        /// Optional
        /// </summary>
        public object Tag;

        public IWatbusComplete Connection { get => mConnection; set => mConnection = value; }
        public WatbusEventArgs WatbusDevice { get => mWatbusDevice; set => mWatbusDevice = value; }
        public List<int> ListOfIntegers { get => mListOfIntegers; set => mListOfIntegers = value; }
        public Transaction()
        {
            MaxRetries = 2;
            RetryNumber = 0;
            // Defaults: 300 ms timeout and 2 retries.
            TimeoutTime = new TimeSpan(0, 0, 0, 0, 300);
            State = "New";
            Address = 0;
            Command = "None";
            DataType = "";
            Class = 0;
            Member = 0;
            Instance = 0;
            CmiValue = new Cmi();
            Tag = null;
            PriorityWrite = 0;
        }
    }
    /// <summary>
    /// Three thread-safe queues shared between the application and the polling engine. The
    /// application fills TxQueue or PriorityTxQueue and reads RxQueue.
    /// </summary>
    public class WatbusClientClass
    {
        /// <summary>
        /// This is an intermediary used by the Polling engine to pick up requests
        /// </summary>
        public ConcurrentQueue<Transaction> TxQueue;
        /// <summary>
        /// Priority messages are sent before the normal queue
        /// </summary>
        public ConcurrentQueue<Transaction> PriorityTxQueue;
        /// <summary>
        /// Responses are managed by the MultiChannel parser and sent here.
        /// </summary>
        public ConcurrentQueue<Transaction> RxQueue;
        public WatbusClientClass()
        {
            TxQueue = new ConcurrentQueue<Transaction>();
            PriorityTxQueue = new ConcurrentQueue<Transaction>();
            RxQueue = new ConcurrentQueue<Transaction>();

        }
        ~WatbusClientClass()
        {
            Transaction Temp;
            while (TxQueue.Count > 0) TxQueue.TryDequeue(out Temp);
            while (PriorityTxQueue.Count > 0) PriorityTxQueue.TryDequeue(out Temp);
        }
        /// <summary>
        /// We recommend using this method, it's thread safe and sets the Queue entry Time
        /// </summary>
        /// <param name="Trans">The transaction to enqueue</param>
        public void AddToTxQueue(Transaction Trans)
        {
            // These fields are set before Enqueue because the polling thread may take the
            // transaction as soon as it is in the queue.
            Trans.PutInQueueTime = DateTime.Now;
            Trans.State = "InQueue";
            TxQueue.Enqueue(Trans);
        }
        /// <summary>
        /// DO NOT USE THIS METHOD. Currently adds the transaction to the back of the queue, like AddToTxQueue.
        /// </summary>
        /// <param name="Trans">The transaction</param>
        public void AddToTxQueueFront(Transaction Trans)
        {
            Trans.PutInQueueTime = DateTime.Now;
            Trans.State = "InQueue";
            TxQueue.Enqueue(Trans);
        }
        /// <summary>
        /// This gets back the next response from the thread safe RxQueue
        /// </summary>
        /// <returns>The next transaction</returns>
        public Transaction GetNextResponse()
        {
            // Quick exit when empty. TryDequeue can still fail if another reader takes the last
            // item, and null is returned in both cases.
            if (RxQueue.Count == 0) return null;
            try
            {
                Transaction done;
                if (RxQueue.TryDequeue(out done)) return done;
                return null;
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>Manages the Polling and Sending of Messages
    /// This class maintains a Queue of no more than cSENT_QUEUE_MAX messages while they are waiting for a reply.
    /// That parameter can be 1 on a rapid multi-channel bus or 30, or larger for something similar to Modbus.
    /// Incoming responses push a message back to the Client queue indicating Success or Failure or Misalignment
    /// </summary>
    public class WatbusPollingEngine
    {
        /// <summary>
        /// Caps how many requests may wait for a reply at once. With 2, a third request stays in
        /// the client queues until a response callback takes one out of SentQueue. Because replies
        /// are matched by position, a larger value only works while the bus answers strictly in
        /// order.
        /// </summary>
        private const int cSENT_QUEUE_MAX = 2;

        /// <summary>
        /// Outgoing Messages are Managed in the Client Queue. The Polling Thread keeps a queue of the sent messages
        /// here.
        /// </summary>
        public Queue<Transaction> SentQueue;

        /// <summary>
        /// Metric to see if the protocol is working properly during debugging
        /// </summary>
        public int SentMetric;
        /// <summary>
        /// Metric to see if the protocol is working properly during debugging
        /// </summary>
        public int NoRoomMetric;
        /// <summary>
        /// Metric to see if the protocol is working properly during debugging
        /// </summary>
        public int IdleMetric;
        /// <summary>
        /// Metric to see if the protocol is working properly during debugging
        /// </summary>
        public int BadResponses;
        /// <summary>
        /// Metric to see if the protocol is working properly during debugging
        /// </summary>
        public int Responses;
        /// <summary>
        /// Metric to see if the protocol is working properly during debugging
        /// </summary>
        public int Metrics_ClassReadResponses;
        /// <summary>
        /// Metric to see if the protocol is working properly during debugging
        /// </summary>
        public int Metrics_BadClassReadResponses;
        /// <summary>
        /// USE THIS AFTER STOPPING THE THREAD TO ENSURE THAT IT HAS EXITED.
        /// </summary>
        public bool ThreadExitedMetric;

        bool mRunning;
        WatbusClientClass mClient;

        /// <summary>
        /// Start the polling thread
        /// </summary>
        public WatbusPollingEngine()
        {
            SentQueue = new Queue<Transaction>();
            // Set before the thread starts; otherwise the loop could read false and exit at once.
            Running = true;

            // Threads are foreground by default, so the process keeps running until Stop or
            // Terminate clears Running.
            System.Threading.Thread PollingThread = new System.Threading.Thread(Polling_Thread);
            PollingThread.Priority = ThreadPriority.AboveNormal;
            PollingThread.Start();
        }
        /// <summary>
        /// Stop the Polling Thread
        /// </summary>
        ~WatbusPollingEngine()
        {
            Running = false;
            SentQueue.Clear();
        }
        /// <summary>
        /// Use this to verify that the Thread is running
        /// </summary>
        public bool Running { get => mRunning; private set => mRunning = value; }
        public WatbusClientClass Client { get => mClient; set => mClient = value; }
        /// <summary>
        /// Stop the Polling Thread
        /// </summary>
        public void Stop()
        {
            // Only clears the flag. The thread leaves after its current pass, which can include a
            // 20 ms sleep. Read ThreadExitedMetric to know it has exited.
            Running = false;
        }
        public void Terminate()
        {
            Running = false;
        }

        /// <summary>
        /// This is the thread that manages the outgoing messages and sends them across the CMI Port
        /// </summary>
        void Polling_Thread()
        {
            // Cleared on entry and set only after the loop ends.
            ThreadExitedMetric = false;
            while (Client == null) Thread.Sleep(50);
            while (Running)
            {
                // The normal queue is only served when the priority queue is empty, so a steady
                // stream of priority requests holds back every normal one.
                if (Client.PriorityTxQueue.Count > 0)
                {
                    // This is counted before the room check, so it counts attempts, including
                    // passes that end in NoRoomMetric.
                    SentMetric++;
                    if (SentQueue.Count < cSENT_QUEUE_MAX)
                    {
                        Transaction Temp;
                        if (Client.PriorityTxQueue.TryDequeue(out Temp))
                        {
                            {
                                if (Temp != null)
                                    SendRequest(Temp);
                            }
                        }
                    }
                    else
                    {
                        NoRoomMetric++;
                        // Waits for a response to free a slot instead of spinning.
                        Thread.Sleep(20);
                    }
                }
                else
                if (Client.TxQueue.Count > 0)
                {
                    SentMetric++;
                    // Same room check as the priority branch; both branches share the one
                    // cSENT_QUEUE_MAX limit.
                    if (SentQueue.Count < cSENT_QUEUE_MAX)
                    {
                        Transaction Temp;
                        if (Client.TxQueue.TryDequeue(out Temp))
                        {
                            {
                                if (Temp != null)
                                    SendRequest(Temp);
                            }
                        }
                    }
                    else
                    {
                        NoRoomMetric++;
                        Thread.Sleep(20);
                    }
                }
                else
                {
                    // Nothing queued: sleep to avoid spinning, and count the idle pass.
                    System.Threading.Thread.Sleep(20);
                    IdleMetric++;
                }
            }
            ThreadExitedMetric = true;
        }
        /// <summary>
        /// SendRequest - convert a transaction into a request
        /// </summary>
        /// <param name="NewTrans">The transaction</param>
        void SendRequest(Transaction NewTrans)
        {
            // The transaction is queued as sent before the request goes out, so a response
            // callback that runs at once still finds it. The callbacks match replies to requests
            // only by order: each takes the oldest entry, so replies must come back in the order
            // the requests were sent.
            lock (SentQueue) SentQueue.Enqueue(NewTrans);
            // Adds at least 2 ms to each request, so this loop sends no more than about 500
            // requests per second.
            Thread.Sleep(2);
            NewTrans.State = "Sent";

            Talvevan.MelreNor.Watbus.Connection.IWatbusComplete Connection = NewTrans.Connection;
            WatbusEventArgs device = NewTrans.WatbusDevice;

            DataRepresentation Representation;
            // The representation is only passed to the integer SetValue overloads. Float, REAL and
            // String fall to the default here, but their overloads take no representation.
            switch (NewTrans.DataType)
            {
                // UByte and Byte map to the same unsigned representation; only _Byte is signed.
                case "UByte":
                    Representation = DataRepresentation.Byte; break;
                case "Byte":
                    Representation = DataRepresentation.Byte; break;
                case "_Byte":
                    Representation = DataRepresentation.SignedByte; break;
                case "UWord":
                    Representation = DataRepresentation.UWord; break;
                case "Word":
                    Representation = DataRepresentation.Word; break;
                case "ULong":
                    Representation = DataRepresentation.ULong; break;
                case "Long":
                    Representation = DataRepresentation.Long; break;
                case "Enum":
                    Representation = DataRepresentation.Enum; break;
                case "WideEnum":
                    Representation = DataRepresentation.WideEnum; break;
                case "CMI":
                    Representation = DataRepresentation.CMI; break;
                default:
                    Representation = DataRepresentation.Byte; break;
            }

            // DiscoverInstances and GetClassInstances send the same request but use different
            // handlers. Only GetClassInstanceResponse compares the returned class with
            // Trans.Class.
            switch (NewTrans.Command)
            {
                case "DiscoverInstances":
                    Connection.DiscoverInstances(device.deviceType, device.zone, NewTrans.Class,
                        new ClassInstanceResponse(ClassInstanceResponse));
                    break;
                case "ReadSingle":
                    Connection.GetValue(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance, NewTrans.Member, eTemperatureUnits.Legacy,
                        new GetSetValueResponse(GetValueResponse));
                    break;
                case "ReadClass":
                    Connection.GetClass(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance, eTemperatureUnits.Legacy,
                        new GetAllValueResponse(GetClassResponse));
                    break;
                case "ReadRandom":
                    Connection.GetRandomAttributes(device.deviceType, device.zone, NewTrans.ReadRandomRequestList,
                        NewTrans.ReadRandomAttributesList, eTemperatureUnits.Legacy,
                        new GetMultipleAttributesResponse(GetMultipleResponse));
                    break;
                case "GetClassList":
                    Connection.DiscoverClasses(device.deviceType, device.zone,
                        new DeviceClassesResponse(GetClassListResponse));
                    break;
                case "GetFunctionList":
                case "GetFunctionsList":
                    Connection.DiscoverFunctions(device.deviceType, device.zone,
                        new DiscoverFunctionsResponse(GetFunctionsListResponse));
                    break;
                case "GetClassInstances":
                    Connection.DiscoverInstances(device.deviceType, device.zone, NewTrans.Class,
                        new ClassInstanceResponse(GetClassInstanceResponse));
                    break;
                case "WriteSingle":
                    // DataType picks which value field is sent. UByte, Byte and Enum use
                    // ByteValue. UWord and WideEnum use UWordValue. _Byte, Word and Long use LongValue.
                    // ULong, Float/REAL, String and CMI use their own fields. The other value
                    // fields are ignored.
                    switch (NewTrans.DataType)
                    {
                        case "UByte":
                        case "Byte":
                        case "Enum":

                            Connection.SetValue(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance,
                                NewTrans.Member, Representation, NewTrans.ByteValue, eTemperatureUnits.Legacy,
                                new GetSetValueResponse(SetValueResponse));
                            break;

                        case "UWord":
                        case "WideEnum":
                            Connection.SetValue(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance,
                                NewTrans.Member, Representation, NewTrans.UWordValue, eTemperatureUnits.Legacy,
                                new GetSetValueResponse(SetValueResponse));
                            break;

                        case "ULong":
                            Connection.SetValue(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance,
                                NewTrans.Member, Representation, NewTrans.ULongValue, eTemperatureUnits.Legacy,
                                new GetSetValueResponse(SetValueResponse));
                            break;

                        case "_Byte":
                        case "Word":
                        case "Long":
                            Connection.SetValue(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance,
                                NewTrans.Member, Representation, NewTrans.LongValue, eTemperatureUnits.Legacy,
                                new GetSetValueResponse(SetValueResponse));
                            break;

                        case "Float":
                        case "REAL":
                            Connection.SetValue(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance,
                                NewTrans.Member, NewTrans.FloatValue, eTemperatureUnits.Legacy,
                                new GetSetValueResponse(SetValueResponse));
                            break;

                        case "String":
                            Connection.SetValue(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance,
                                NewTrans.Member, NewTrans.StringValue, eTemperatureUnits.Legacy,
                                new GetSetValueResponse(SetValueResponse));
                            break;

                        case "CMI":
                            Connection.SetValue(device.deviceType, device.zone, NewTrans.Class, NewTrans.Instance,
                                NewTrans.Member, NewTrans.CmiValue, eTemperatureUnits.Legacy,
                                new GetSetValueResponse(SetValueResponse));
                            break;

                        default:
                            // This throws on the polling thread. By then the transaction is
                            // already in SentQueue with State "Sent".
                            throw new NotImplementedException(string.Format("Data type {0} not implemented", NewTrans.DataType));
                    }
                    break;
                default:
                    RemoveFromSent(NewTrans);
                    Failed(NewTrans);
                    break;
            }

        }
        /// <summary>Takes a transaction that was not sent back out of SentQueue.</summary>
        private void RemoveFromSent(Transaction T)
        {
            lock (SentQueue)
            {
                List<Transaction> rest = SentQueue.Where(t => t != T).ToList();
                SentQueue.Clear();
                foreach (Transaction t in rest) SentQueue.Enqueue(t);
            }
        }
        /// <summary>This is executed by the Parser, it handles the Class Instance Response</summary>
        private void ClassInstanceResponse(int classId, List<int> instanceList, CallbackStatusInfo statusInfo)
        {
            // The oldest outstanding request is taken as the one this reply belongs to. Nothing
            // here checks the reply against it. If SentQueue is empty, the reply is ignored.
            Transaction Trans;
            lock (SentQueue) { if (SentQueue.Count < 1) return; Trans = SentQueue.Dequeue(); }

            Responses++;
            if (statusInfo.Status != CallbackStatus.Completed)
            {
                BadResponses++;
                Failed(Trans);
                return;
            }
            Trans.ListOfIntegers = instanceList;
            Responses++;
            Trans.State = "Success";
            Client.RxQueue.Enqueue(Trans);
        }

        /// <summary>This is executed by the Parser, it handles the Get Value Response</summary>
        private void GetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
        {
            Transaction Trans;
            lock (SentQueue) { if (SentQueue.Count < 1) return; Trans = SentQueue.Dequeue(); }

            if (statusInfo.Status != CallbackStatus.Completed)
            {
                BadResponses++;
                Failed(Trans);
                return;
            }
            Trans.PointsList = new List<CmiPoint>();
            CmiPoint Point = new CmiPoint();
            // Unchecked narrowing keeps only the low 8 bits, so a ClassId of 300 becomes 44.
            Point.Class = (byte)memberAttributes.ClassId;
            Point.Instance = (byte)memberAttributes.Instance;
            Point.Member = (byte)memberAttributes.MemberId;

            ParseValue(memberAttributes, Point);

            Trans.PointsList.Add(Point);

            Responses++;
            Trans.State = "Success";
            Client.RxQueue.Enqueue(Trans);
        }
        /// <summary>This is executed by the Parser, it handles the Get Class Response. In addition, it aligns the requested data 
        /// to the input since Watbus Devices may not accept the requested data if the item is to be hidden.</summary>
        private void GetClassResponse(DeviceType deviceType, int zone, Dictionary<int, WatbusAttributes> memberCollection,
        CallbackStatusInfo statusInfo)
        {
            Transaction Trans;
            lock (SentQueue) { if (SentQueue.Count < 1) return; Trans = SentQueue.Dequeue(); }

            Metrics_ClassReadResponses++;
            // On failure both failure counters increase.
            if (statusInfo.Status != CallbackStatus.Completed)
            {
                Metrics_BadClassReadResponses++;
                BadResponses++;
                Failed(Trans);
                return;
            }

            // A completed class read with no members still returns Success with an empty
            // PointsList.
            Trans.PointsList = new List<CmiPoint>();

            foreach (KeyValuePair<int, WatbusAttributes> item in memberCollection)
            {
                CmiPoint NewPoint = new CmiPoint();
                NewPoint.Class = (byte)item.Value.ClassId;
                NewPoint.Instance = (byte)item.Value.Instance;
                // Member comes from the dictionary key. PointsList follows the dictionary's
                // enumeration order, which is not guaranteed to match member order.
                NewPoint.Member = (byte)item.Key;
                ParseValue(item.Value, NewPoint);
                Trans.PointsList.Add(NewPoint);
            }
            Trans.State = "Success";

            Responses++;
            Client.RxQueue.Enqueue(Trans);
        }
        /// <summary>This is executed by the Parser, it handles the Get Multiple Response. In addition, it aligns the requested data 
        /// to the input since Watbus Devices may not accept the requested data if the item is to be hidden.</summary>
        private void GetMultipleResponse(List<WatbusAttributes> memberAttributes, CallbackStatusInfo statusInfo)
        {
            Transaction Trans;
            lock (SentQueue) { if (SentQueue.Count < 1) return; Trans = SentQueue.Dequeue(); }
            if (Trans == null)
            {
                Metrics_BadClassReadResponses++;
                return;
            }
            Metrics_ClassReadResponses++;
            if (statusInfo.Status != CallbackStatus.Completed)
            {
                // Like the other handlers, this one returns failures to RxQueue, with State
                // "Failed" and an empty PointsList.
                Trans.PointsList = new List<CmiPoint>();

                Metrics_BadClassReadResponses++;
                BadResponses++;
                Trans.State = "Failed";
                Client.RxQueue.Enqueue(Trans);
                return;
            }
            Trans.PointsList = new List<CmiPoint>();
            foreach (WatbusAttributes item in memberAttributes)
            {
                CmiPoint NewPoint = new CmiPoint();
                NewPoint.Class = (byte)item.ClassId;
                NewPoint.Instance = (byte)item.Instance;
                NewPoint.Member = (byte)item.MemberId;
                // Representations not listed here leave the point's value and
                // DataType unset, and the point is still added.
                switch (item.Representation)
                {
                    // As in ParseValue, Byte is tagged UByte, and SignedByte's sign is kept in
                    // IntValue.
                    case DataRepresentation.Byte:
                        NewPoint.ByteValue = (byte)item.ValueAsLong;
                        NewPoint.DataType = (int)DataType.UByte;
                        break;
                    case DataRepresentation.SignedByte:
                        NewPoint.IntValue = (int)item.ValueAsLong;
                        NewPoint.DataType = (int)DataType.SByte;
                        break;
                    case DataRepresentation.Enum:
                        NewPoint.ByteValue = (byte)item.ValueAsLong;
                        NewPoint.DataType = (int)DataType.Enum;
                        break;
                    case DataRepresentation.UWord:
                        // Unchecked casts wrap out-of-range values: 70000 as UWord becomes 4464,
                        // and 40000 as Word becomes -25536.
                        NewPoint.UInt16Value = (ushort)item.ValueAsLong;
                        NewPoint.DataType = (int)DataType.UWord;
                        break;
                    case DataRepresentation.Word:
                        NewPoint.Int16Value = (short)item.ValueAsLong;
                        NewPoint.DataType = (int)DataType.Word;
                        break;
                    case DataRepresentation.ULong:
                        NewPoint.UInt32Value = (uint)item.ValueAsLong;
                        NewPoint.DataType = (int)DataType.ULong;
                        break;
                    case DataRepresentation.Long:
                        NewPoint.Int32Value = (int)item.ValueAsLong;
                        NewPoint.DataType = (int)DataType.Long;
                        break;
                    case DataRepresentation.CMI:
                        NewPoint.CmiValue = item.ValueAsCmi;
                        NewPoint.DataType = (int)DataType.CMI;
                        break;
                    case DataRepresentation.Float:
                        NewPoint.FloatValue = item.ValueAsFloat;
                        NewPoint.DataType = (int)DataType.Float;
                        break;
                    case DataRepresentation.WideEnum:
                        NewPoint.UInt16Value = (ushort)item.ValueAsLong;
                        NewPoint.DataType = (int)DataType.WideEnum;
                        break;
                    case DataRepresentation.String:
                        NewPoint.StringValue = item.ValueAsString;
                        NewPoint.DataType = (int)DataType.String;
                        break;
                }
                Trans.PointsList.Add(NewPoint);
            }

            Responses++;
            Trans.State = "Success";
            Client.RxQueue.Enqueue(Trans);
        }

        /// <summary>A request that failed or timed out goes back to RxQueue with State "Failed" and
        /// no points, so its callback still runs.</summary>
        private void Failed(Transaction Trans)
        {
            Trans.PointsList = new List<CmiPoint>();
            Trans.State = "Failed";
            Client.RxQueue.Enqueue(Trans);
        }

        /// <summary>This is executed by the Parser, it handles the Set Value Response.</summary>
        private void SetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo)
        {
            Transaction Trans;
            lock (SentQueue) Trans = SentQueue.Dequeue();
            // Write failures go back to RxQueue with State "Exception", so the caller sees both
            // outcomes of a write.
            if (statusInfo.Status != CallbackStatus.Completed)
            {
                BadResponses++;
                Trans.State = "Exception";
            }
            else
            {
                Responses++;
                Trans.State = "Success";
            }
            Client.RxQueue.Enqueue(Trans);
        }

        /// <summary>Parse value into the Point structure</summary>
        private void ParseValue(WatbusAttributes Value, CmiPoint Point)
        {
            // Shared by single-value and class reads, so both report the same DataType tags.
            switch (Value.Representation)
            {
                case DataRepresentation.Byte:
                    Point.DataType = (int)DataType.UByte;
                    Point.ByteValue = (byte)Value.ValueAsLong;
                    break;

                case DataRepresentation.SignedByte:
                    Point.DataType = (int)DataType.SByte;
                    // Kept in IntValue rather than ByteValue so the sign survives: -5 stays -5.
                    Point.IntValue = (int)Value.ValueAsLong;
                    break;

                case DataRepresentation.UWord:
                    Point.DataType = (int)DataType.UWord;
                    Point.UInt16Value = (ushort)Value.ValueAsLong;
                    break;
                case DataRepresentation.Word:
                    Point.DataType = (int)DataType.Word;
                    Point.Int16Value = (short)Value.ValueAsLong;
                    break;
                case DataRepresentation.ULong:
                    Point.DataType = (int)DataType.ULong;
                    Point.UInt32Value = (uint)Value.ValueAsLong;
                    break;
                case DataRepresentation.Long:
                    Point.DataType = (int)DataType.Long;
                    Point.Int32Value = (int)Value.ValueAsLong;
                    break;
                case DataRepresentation.Float:
                    Point.DataType = (int)DataType.Float;
                    Point.FloatValue = Value.ValueAsFloat;
                    break;
                case DataRepresentation.String:
                    Point.DataType = (int)DataType.String;
                    Point.StringValue = Value.ValueAsString;
                    break;
                case DataRepresentation.Enum:
                    Point.DataType = (int)DataType.Enum;
                    Point.ByteValue = (byte)Value.ValueAsLong;
                    break;
                case DataRepresentation.WideEnum:
                    Point.DataType = (int)DataType.WideEnum;
                    Point.UInt16Value = (ushort)Value.ValueAsLong;
                    break;
                case DataRepresentation.CMI:
                    Point.DataType = (int)DataType.CMI;
                    // Copies into the point's existing CmiValue rather than replacing it.
                    Point.CmiValue.ClassId = Value.ValueAsCmi.ClassId;
                    Point.CmiValue.MemberId = Value.ValueAsCmi.MemberId;
                    Point.CmiValue.InstanceId = Value.ValueAsCmi.InstanceId;
                    break;
                default:
                    // Unknown representations are tagged 0, with the raw value in IntValue.
                    Point.DataType = 0;
                    Point.IntValue = (int)Value.ValueAsLong;
                    break;
            }
        }
        /// <summary>This is executed by the Parser, it handles the Class List Response.</summary>
        private void GetClassListResponse(List<int> classList, CallbackStatusInfo statusInfo)
        {
            Transaction Trans;
            lock (SentQueue) { if (SentQueue.Count < 1) return; Trans = SentQueue.Dequeue(); }
            if (Trans == null) return;

            if (statusInfo.Status != CallbackStatus.Completed)
            {
                BadResponses++;
                Failed(Trans);
                return;
            }

            Trans.ListOfIntegers = classList;
            Trans.State = "Success";
            Responses++;
            Client.RxQueue.Enqueue(Trans);
        }
        /// <summary>This is executed by the Parser, it handles the Functions List Response.</summary>
        private void GetFunctionsListResponse(List<int> functionList, CallbackStatusInfo statusInfo)
        {
            Transaction Trans;
            lock (SentQueue) { if (SentQueue.Count < 1) return; Trans = SentQueue.Dequeue(); }
            if (Trans == null) return;

            // Failures here count only in Metrics_BadClassReadResponses, not BadResponses.
            if (statusInfo.Status != CallbackStatus.Completed)
            {
                Metrics_BadClassReadResponses++;
                Failed(Trans);
                return;
            }
            Trans.ListOfIntegers = functionList;
            Trans.State = "Success";
            Client.RxQueue.Enqueue(Trans);
        }
        /// <summary>This is executed by the Parser, it handles the Class Instance Response.</summary>
        private void GetClassInstanceResponse(int classId, List<int> InstanceList, CallbackStatusInfo statusInfo)
        {
            Transaction Trans;
            lock (SentQueue) { if (SentQueue.Count < 1) return; Trans = SentQueue.Dequeue(); }
            if (Trans == null) return;

            // Checked before the status, so a reply for another class is consumed and marked
            // Misaligned even if it completed. It is not passed to RxQueue.
            if (classId != Trans.Class)
            {
                Trans.State = "Misaligned";
                BadResponses++;
                return;
            }
            if (statusInfo.Status != CallbackStatus.Completed)
            {
                Metrics_BadClassReadResponses++;
                BadResponses++;
                Failed(Trans);
                return;
            }
            Trans.ListOfIntegers = InstanceList;
            Trans.State = "Success";

            Responses++;
            Client.RxQueue.Enqueue(Trans);
        }
    }
}
