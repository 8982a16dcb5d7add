/*
 * Runs three bulk operations against a device through TransactionManagerClass: upload reads each
 * instance of the objects listed for the device's model, download writes the parameters that are
 * read-write and marked for saving, and verify reads back and compares. Each Start method records
 * the target device, clears its completion flag and queues one transaction per item, counting each
 * in a Pending counter. The callbacks run per response: they copy values into the device's
 * parameters, advance the progress fields and set the completion flag when their counter reaches
 * zero. The public progress values, flags and counters are state for a caller to poll, and this
 * class only ever sets TabsNeedBuilding and TabsNeedRefreshing to true. StartVerify uses the
 * device from the last StartDownload, so a download must be started first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CmiLib;

namespace Talvevan
{
    public class UploadServiceClass
    {
        public string FileName;
        /// <summary>
        /// Upload and verify progress: the maximum is the number of read transactions queued and
        /// the value rises by one per response.
        /// </summary>
        public int UploadProgressBarValue;
        public int UploadProgressBarMaximum;
        /// <summary>
        /// Download progress: the maximum is the number of parameters to be written and the value
        /// rises by one per write response.
        /// </summary>
        public int DownloadProgressBarValue;
        public int DownloadProgressBarMaximum;
        public List<DeviceClass> Devices;
        public bool TabsNeedRefreshing;
        public bool TabsNeedBuilding;
        /// <summary>
        /// UploadDevice and DownloadDevice are the targets of the last StartUpload and
        /// StartDownload; the callbacks look parameters up in these fields rather than in the
        /// transaction's device, so responses go to whichever device the field holds when they
        /// arrive.
        /// </summary>
        DeviceClass UploadDevice;
        DeviceClass DownloadDevice;
        /// <summary>
        /// Each flag is cleared by its Start call and set true only by the callback that takes the
        /// matching Pending counter to zero.
        /// </summary>
        public bool UploadComplete;
        public bool DownloadComplete;
        public bool VerifyComplete;
        /// <summary>
        /// When true, DoDownload calls DownloadDevice.SendSaveNonVolatile once the writes are
        /// queued.
        /// </summary>
        public bool SaveNvOnCompletion;
        /// <summary>
        /// Transactions queued and still awaiting a callback; each callback decrements only while
        /// the count is above zero, so it never goes negative.
        /// </summary>
        public int PendingReadResponses;
        public int PendingWriteResponses;
        public int PendingVerifyResponses;
        /// <summary>
        /// SkippedMembers, WriteFaults and VerifyFaults are raised by the callbacks and never reset
        /// in this class, so they add up across operations.
        /// </summary>
        public int SkippedMembers;
        public int ReadFaults;
        public int WriteFaults;
        public int VerifyFaults;
        /// <summary>
        /// Reset at the start of each verify: VerifyCount is the number of points matched to a
        /// parameter, split into VerifyPositives and VerifyNegatives.
        /// </summary>
        public int VerifyCount;
        public int VerifyPositives;
        public int VerifyNegatives;
        /// <summary>
        /// ObjectRef supplies the object list for a model number; DeviceSelected holds that list
        /// for the current upload or verify.
        /// </summary>
        public ObjectSet ObjectRef;
        public ObjectsContainer DeviceSelected;
        public TransactionManagerClass TransManagerRef;
        public ListBox Console;

        /// <summary>
        /// The list is looked up before DoUpload; if none is found, DoUpload returns without
        /// queueing anything and UploadComplete stays false.
        /// </summary>
        public void StartUpload(DeviceClass Device)
        {
            UploadDevice = Device;
            UploadComplete = false;
            DeviceSelected = ObjectRef.FindByName(Device.DeviceInfo.ModelNumber);
            DoUpload(Device);
        }

        /// <summary>
        /// Replaces the device's parameter set, so the writes queued by DoDownload come from
        /// DownloadParameterSet.
        /// </summary>
        public void StartDownload(DeviceClass Device, ParameterSetClass DownloadParameterSet)
        {
            Device.ParameterSet = DownloadParameterSet;
            DownloadDevice = Device;
            DownloadComplete = false;
            DoDownload(Device);
        }

        /// <summary>
        /// Reads DownloadDevice, so a StartDownload must come first; without one DownloadDevice is
        /// null and this throws NullReferenceException.
        /// </summary>
        public void StartVerify()
        {
            VerifyComplete = false;
            DeviceSelected = ObjectRef.FindByName(DownloadDevice.DeviceInfo.ModelNumber);
            DoVerify(DownloadDevice);
        }
        /// <summary>
        /// Sizes the progress bar in a first pass, then queues one ReadClass per instance of each
        /// listed object; over Watbus only objects whose class the device reports among its
        /// discovered classes are read, over any other connection every listed object is.
        /// </summary>
        private void DoUpload(DeviceClass Device)
        {
            byte Instance;
            bool PerformVersionHacks = false;
            Transaction Trans;
            // Clears both progress bars and the pending count so values from an earlier operation
            // do not carry over.
            UploadProgressBarMaximum = 0;
            UploadProgressBarValue = 0;
            DownloadProgressBarMaximum = 0;
            DownloadProgressBarValue = 0;
            PendingReadResponses = 0;
            // The three Watbus type names share one transport setup; any other connection type
            // takes the EtherCAT branch below.
            bool IsWatbusConnection = Device.ConnectionType == "Watbus" || Device.ConnectionType == "WatbusUSB" || Device.ConnectionType == "WatbusEthernet";
            if (DeviceSelected == null) return;
            foreach (var EntryCount in DeviceSelected.Items)
            {
                // Uses the same test as the queueing loop so the maximum matches the reads queued:
                // an entry with FirstInstance 1 and LastInstance 4 adds 4.
                if (Device.DiscoveredClasses.Find(item => item.ClassId == EntryCount.Class) != null || !IsWatbusConnection)
                    UploadProgressBarMaximum += EntryCount.LastInstance - EntryCount.FirstInstance + 1;
            }
            foreach (var Entry in DeviceSelected.Items)
            {
                if (Device.DiscoveredClasses.Find(item => item.ClassId == Entry.Class) != null || !IsWatbusConnection)
                {
                    for (Instance = Entry.FirstInstance; Instance <= Entry.LastInstance; Instance++)
                    {
                        Trans = new Transaction();
                        Trans.Command = "ReadClass";
                        Trans.Instance = Instance;
                        Trans.Class = Entry.Class;
                        Trans.ReadCallback = new Callback(ReadResponse);
                        Trans.Object = Entry;
                        Trans.Device = UploadDevice;

                        if (IsWatbusConnection)
                        {
                            // Watbus reads go through the device's first Watbus connection, so
                            // WatbusConnections must hold at least one entry.
                            Trans.Address = 11;
                            Trans.WatbusDevice = UploadDevice.WatbusDevice;
                            Trans.Connection = UploadDevice.WatbusConnections[0];
                        }
                        else
                        {
                            Trans.EcatDevice = UploadDevice.EtherCATDevice;
                            Trans.EcatAddress = UploadDevice.EtherCATDevice.FixedAddress;
                            // Each instance takes a block of 16 CoE indices above the entry's
                            // base: base 0x6000 with instance 3 gives 0x6000 + 2 * 16 = 0x6020;
                            // the cast keeps only the low 16 bits of the sum.
                            Trans.CoeIndex = (UInt16)(Entry.CoeIndex + ((Instance - 1) * 16));
                            Trans.CoeSubIndex = 0;                            
                        }
                        TransManagerRef.QueueRequest(Trans);
                        // One pending read per queued transaction; ReadResponse takes it off
                        // again.
                        PendingReadResponses++;

                        if (PerformVersionHacks)
                        {
                            if (Entry.CoeIndex == 0x4001 && Instance < 41)
                            {
                                ReadExtras(Entry, Device, 54, Instance);
                                ReadExtras(Entry, Device, 55, Instance);
                                ReadExtras(Entry, Device, 56, Instance);
                                ReadExtras(Entry, Device, 57, Instance);
                                ReadExtras(Entry, Device, 58, Instance);
                            }
                        }
                    }
                }
            }
            // Set once all reads are queued, before their responses need have arrived.
            TabsNeedBuilding = true;
        }
        /// <summary>
        /// Copies each returned point into the upload device's parameter with the same class,
        /// member and instance; a point with no matching parameter only adds to SkippedMembers.
        /// </summary>
        private void ReadResponse(Transaction Trans)
        {
            // Returns before progress and the pending count change, so such a response does not
            // count toward UploadComplete.
            if (Trans.PointsList == null)
            {
                Console.Items.Add("UploadService: Null PointsList");
                return;
            }
            DeviceClass Device = UploadDevice;
            foreach (CmiPoint TransItem in Trans.PointsList)
            {
                var Param = Device.FindParamViaCMI(TransItem.Class, TransItem.Member, TransItem.Instance);
                if (Param != null)
                {
                    GetParamValueFromTransaction(Param, TransItem);
                }
                else
                {
                    SkippedMembers++;
                }
            }
            TabsNeedRefreshing = true;
            // Progress advances once per transaction, however many points it returned.
            UploadProgressBarValue++;
            if (PendingReadResponses > 0)
            {
                PendingReadResponses--;
                if (PendingReadResponses == 0)
                    UploadComplete = true;
            }
        }
        /// <summary>
        /// Queues one ReadSingle for a single member and raises both the pending count and the
        /// progress maximum by one, keeping them in step with the extra response.
        /// </summary>
        private void ReadExtras(ObjectClass Entry, DeviceClass Device, byte Member, byte Instance)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadSingle";
            Trans.Instance = Instance;
            Trans.Class = Entry.Class;
            Trans.ReadCallback = new Callback(ReadResponse);
            Trans.Object = Entry;
            Trans.Member = Member;
            Trans.Device = UploadDevice;

            if (Device.ConnectionType == "Watbus" || Device.ConnectionType == "WatbusUSB" || Device.ConnectionType == "WatbusEthernet")
            {
                Trans.Address = 11;
                Trans.WatbusDevice = UploadDevice.WatbusDevice;
                Trans.Connection = UploadDevice.WatbusConnections[0];
            }
            else
            {
                Trans.EcatDevice = UploadDevice.EtherCATDevice;
                Trans.EcatAddress = UploadDevice.EtherCATDevice.FixedAddress;
                Trans.CoeIndex = (UInt16)(Entry.CoeIndex + ((Instance - 1) * 16));
                Trans.CoeSubIndex = 0;
            }
            TransManagerRef.QueueRequest(Trans);
            PendingReadResponses++;
            UploadProgressBarMaximum++;
        }

        /// <summary>
        /// Counts the parameters to write in a first pass, then queues one WriteSingle for each
        /// parameter whose Access is "RW" and whose SaveParameter is true; both passes use the same
        /// test, so the pending count equals the writes queued.
        /// </summary>
        private void DoDownload(DeviceClass Device)
        {
            UploadProgressBarMaximum = 0;
            UploadProgressBarValue = 0;
            DownloadProgressBarMaximum = 0;
            DownloadProgressBarValue = 0;
            PendingWriteResponses = 0;
            foreach (var Param in DownloadDevice.ParameterSet.Parameters)
            {
                // Written is cleared on every parameter, including those not sent, so afterwards
                // only parameters acknowledged through WriteResponse show "Yes".
                Param.Written = "";
                if (Param.Access == "RW" && Param.SaveParameter)
                {
                    PendingWriteResponses++;
                    DownloadProgressBarMaximum++;
                }
            }
            foreach (var Param in DownloadDevice.ParameterSet.Parameters)
            {
                if (Param.Access != "RW" || !Param.SaveParameter)
                    continue;

                Transaction Trans = new Transaction();
                Trans.Command = "WriteSingle";
                Trans.Address = 11;
                Trans.Class = Param.Class;
                Trans.Member = Param.Member;
                Trans.Instance = Param.Instance;

                Trans.Device = UploadDevice;
                if (Device.ConnectionType =="Watbus" || Device.ConnectionType =="WatbusUSB" || Device.ConnectionType =="WatbusEthernet")
                {
                    Trans.WatbusDevice = DownloadDevice.WatbusDevice;
                    Trans.Connection = DownloadDevice.WatbusConnections[0];
                }
                else
                {
                    Trans.EcatDevice = DownloadDevice.EtherCATDevice;
                    // The EtherCAT address is copied only when the device has an EtherCAT device
                    // object.
                    if (Trans.EcatDevice != null)
                        Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
                    // Uses the same 16-indices-per-instance layout as the reads in DoUpload:
                    // CoeIndex 0x4000 with instance 2 gives 0x4010.
                    Trans.CoeIndex = (UInt16)(Param.CoeIndex + ((Param.Instance - 1) * 16));
                }

                // Maps the parameter-set type name to the transaction data type and puts the
                // value in the field that the polling engine sends for that type.
                switch (Param.DataType)
                {
                    case "FLOAT":
                    case "REAL":
                    case "EXP":
                        Trans.FloatValue = Param.Value.Float;
                        Trans.DataType = "Float";
                        break;
                    case "BYTE":
                    case "BOOL":
                    case "USINT":
                        Trans.ByteValue = Param.Value.Byte;
                        Trans.DataType = "Byte";
                        break;
                    case "INT":
                        // The 16-bit pattern is read as signed before widening, so 0xFFFF is sent
                        // as -1.
                        Trans.LongValue = (Int16)Param.Value.UInt16;
                        Trans.DataType = "Word";
                        break;
                    case "WORD":
                    case "UINT":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "UWord";
                        break;
                    case "ENUM":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "WideEnum";
                        break;
                    case "ENUM8":
                        Trans.ByteValue = Param.Value.Byte;
                        Trans.DataType = "Enum";
                        break;
                    case "STRING":
                        Trans.StringValue = Param.Value.String;
                        Trans.DataType = "String";
                        break;
                    // The cast keeps the bit pattern, so a stored 4294967295 is carried as -1.
                    case "LONG":
                    case "ULONG":
                        // LONG and ULONG both pass the 32-bit value through LongValue, tagged Long.
                        Trans.LongValue = (Int32)Param.Value.UInt32;
                        Trans.DataType = "Long";
                        break;
                    case "CMI":
                        Trans.CmiValue.ClassId = 0;
                        Trans.CmiValue.MemberId = 0;
                        Trans.CmiValue.InstanceId = 0;
                        Trans.DataType = "CMI";
                        break;
                    default:
                        // Parameters with an unlisted type name are still queued, tagged "???".
                        Trans.DataType = "???";
                        break;
                }

                Trans.WriteCallback = new Callback(WriteResponse);
                Trans.PriorityWrite = 1;
                TransManagerRef.QueueRequest(Trans);
            }
            // Called right after the writes are queued, not after their responses have arrived.
            if (SaveNvOnCompletion)
            {
                DownloadDevice.SendSaveNonVolatile();
            }
            TabsNeedBuilding = true;
        }
        /// <summary>
        /// Queues WriteClass transactions from DownloadDevice.ParameterSet, starting a new
        /// transaction whenever a parameter's class or instance differs from the pair last kept in
        /// TestClass and TestInstance.
        /// </summary>
        private void DoDownloadByClass()
        {
            Transaction Trans;
            UploadProgressBarMaximum = 0;
            UploadProgressBarValue = 0;
            DownloadProgressBarMaximum = 0;
            DownloadProgressBarValue = 0;
            PendingWriteResponses = 0;
            foreach (var CountParam in DownloadDevice.ParameterSet.Parameters)
            {
                CountParam.Written = "";
                if (CountParam.Access == "RW" && CountParam.SaveParameter)
                {
                    PendingWriteResponses++;
                    DownloadProgressBarMaximum++;
                }
            }
            byte TestInstance = 0;
            byte TestClass = 0;
            int i = 0;
            // Element 0 is read directly, so an empty parameter list throws
            // ArgumentOutOfRangeException.
            ParameterClass Param = DownloadDevice.ParameterSet.Parameters[i];

            Trans = new Transaction();
            Trans.Command = "WriteClass";
            Trans.Address = 11;
            Trans.Class = Param.Class;
            Trans.Instance = Param.Instance;
            Trans.EcatDevice = DownloadDevice.EtherCATDevice;

            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = DownloadDevice.WatbusDevice;

            if (DownloadDevice.WatbusConnections.Count > 0)
                Trans.Connection = DownloadDevice.WatbusConnections[0];

            Trans.WriteCallback = new Callback(WriteResponse);
            Trans.Device = DownloadDevice;

            TransManagerRef.QueueRequest(Trans);                
            i++;

            while (i < DownloadDevice.ParameterSet.Parameters.Count)
            {
                Param = DownloadDevice.ParameterSet.Parameters[i];
                if (Param.Class != TestClass || Param.Instance != TestInstance)
                {
                    TransManagerRef.QueueRequest(Trans);

                    Trans = new Transaction();
                    Trans.Command = "WriteClass";
                    Trans.Address = 11;
                    Trans.Class = Param.Class;
                    Trans.Instance = Param.Instance;
                    Trans.EcatDevice = DownloadDevice.EtherCATDevice;
                    if (Trans.EcatDevice != null)
                        Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
                    Trans.WatbusDevice = DownloadDevice.WatbusDevice;
                    if (DownloadDevice.WatbusConnections.Count > 0)
                        Trans.Connection = DownloadDevice.WatbusConnections[0];
                    Trans.Device = DownloadDevice;
                    Trans.WriteCallback = new Callback(WriteResponse);
                    TestClass = Param.Class;
                    TestInstance = Param.Instance;
                }
                else
                {
                    if (Param.Access == "RW" && Param.SaveParameter)
                    {
                        Trans.Member = Param.Member;
                        switch (Param.DataType)
                        {
                            case "FLOAT":
                            case "REAL":
                            case "EXP":
                                Trans.FloatValue = Param.Value.Float;
                                Trans.DataType = "Float";
                                break;
                            case "BYTE":
                            case "BOOL":
                            case "USINT":
                                Trans.ByteValue = Param.Value.Byte;
                                Trans.DataType = "Byte";
                                break;
                            case "WORD":
                            case "UINT":
                            case "INT":
                                Trans.UWordValue = Param.Value.UInt16;
                                Trans.DataType = "Word";
                                break;
                            case "ENUM":
                                Trans.UWordValue = Param.Value.UInt16;
                                Trans.DataType = "WideEnum";
                                break;
                            case "ENUM8":
                                Trans.UWordValue = Param.Value.UInt16;
                                Trans.DataType = "Enum";
                                break;
                            case "STRING":
                                Trans.StringValue = Param.Value.String;
                                Trans.DataType = "String";
                                break;
                            case "LONG":
                                Trans.FloatValue = Param.Value.UInt32;
                                Trans.DataType = "Long";
                                break;
                            case "CMI":
                                Trans.CmiValue.ClassId = 0;
                                Trans.CmiValue.MemberId = 0;
                                Trans.CmiValue.InstanceId = 0;
                                Trans.DataType = "CMI";
                                break;
                            default:
                                Trans.DataType = "???";
                                break;
                        }
                    }
                    i++;
                }

                Trans = new Transaction();
                Trans.Command = "WriteClass";
                Trans.Address = 11;
                Trans.Class = Param.Class;
                Trans.Member = Param.Member;
                Trans.Instance = Param.Instance;
                Trans.EcatDevice = DownloadDevice.EtherCATDevice;
                if (Trans.EcatDevice != null)
                    Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
                Trans.WatbusDevice = DownloadDevice.WatbusDevice;
                if (DownloadDevice.WatbusConnections.Count > 0)
                    Trans.Connection = DownloadDevice.WatbusConnections[0];
                Trans.Device = DownloadDevice;

                switch (Param.DataType)
                {
                    case "FLOAT":
                    case "REAL":
                    case "EXP":
                        Trans.FloatValue = Param.Value.Float;
                        Trans.DataType = "Float";
                        break;
                    case "BYTE":
                    case "BOOL":
                    case "USINT":
                        Trans.ByteValue = Param.Value.Byte;
                        Trans.DataType = "Byte";
                        break;
                    case "WORD":
                    case "UINT":
                    case "INT":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "Word";
                        break;
                    case "ENUM":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "WideEnum";
                        break;
                    case "ENUM8":
                        Trans.UWordValue = Param.Value.UInt16;
                        Trans.DataType = "Enum";
                        break;
                    case "STRING":
                        Trans.StringValue = Param.Value.String;
                        Trans.DataType = "String";
                        break;
                    case "LONG":
                        Trans.FloatValue = Param.Value.UInt32;
                        Trans.DataType = "Long";
                        break;
                    case "CMI":
                        Trans.CmiValue.ClassId = 0;
                        Trans.CmiValue.MemberId = 0;
                        Trans.CmiValue.InstanceId = 0;
                        Trans.DataType = "CMI";
                        break;
                    default:
                        Trans.DataType = "???";
                        break;
                }

                Trans.WriteCallback = new Callback(WriteResponse);
                TransManagerRef.QueueRequest(Trans);
            }
            TabsNeedBuilding = true;
        }
        /// <summary>
        /// Marks the download device's parameter that matches the transaction's class, member and
        /// instance as written; a transaction with no matching parameter adds to WriteFaults
        /// instead. Every response advances the download progress, matched or not.
        /// </summary>
        private void WriteResponse(Transaction Trans)
        {
            ParameterClass Param;
            DeviceClass Device = DownloadDevice;
            TabsNeedRefreshing = true;
            Param = Device.FindParamViaCMI(Trans.Class, Trans.Member, Trans.Instance);
            if (Param == null)
                WriteFaults++;
            else
                Param.Written = "Yes";
            DownloadProgressBarValue++;
            // With no qualifying parameters nothing is queued, so this never runs and
            // DownloadComplete stays false.
            if (PendingWriteResponses > 0)
            {
                PendingWriteResponses--;
                if (PendingWriteResponses == 0)
                    DownloadComplete = true;
            }
        }
        /// <summary>
        /// Repeats the upload's selection and progress sizing for the download device and queues
        /// ReadClass transactions answered by VerifyResponse; DeviceSelected must already hold the
        /// list for the download device's model, which StartVerify sets.
        /// </summary>
        private void DoVerify(DeviceClass Device)
        {
            byte Instance;
            UploadProgressBarMaximum = 0;
            UploadProgressBarValue = 0;
            DownloadProgressBarMaximum = 0;
            DownloadProgressBarValue = 0;
            // The verify tallies reset here, unlike the fault counters.
            PendingVerifyResponses = 0;
            VerifyCount = 0;
            VerifyPositives = 0;
            VerifyNegatives = 0;
            bool IsWatbusConnection = Device.ConnectionType == "Watbus" || Device.ConnectionType == "WatbusUSB" || Device.ConnectionType == "WatbusEthernet";
            if (DeviceSelected == null) return;
            foreach (var EntryCount in DeviceSelected.Items)
            {
                if (Device.DiscoveredClasses.Find(item => item.ClassId == EntryCount.Class) != null || !IsWatbusConnection)
                    UploadProgressBarMaximum += EntryCount.LastInstance - EntryCount.FirstInstance + 1;
            }
            foreach (var Entry in DeviceSelected.Items)
            {
                // The same test as in the count loop above.
                if (Device.DiscoveredClasses.Find(item => item.ClassId == Entry.Class) != null || !IsWatbusConnection)
                for (Instance = Entry.FirstInstance; Instance <= Entry.LastInstance; Instance++)
                {
                    Transaction Trans = new Transaction();
                    Trans.Command = "ReadClass";
                    Trans.Address = 11;
                    Trans.Instance = Instance;
                    Trans.Class = Entry.Class;
                    Trans.ReadCallback = new Callback(VerifyResponse);
                    Trans.Object = Entry;
                    Trans.Device = DownloadDevice;

                    if (Device.ConnectionType == "Watbus" || Device.ConnectionType == "WatbusUSB" || Device.ConnectionType == "WatbusEthernet")
                    {
                        Trans.WatbusDevice = DownloadDevice.WatbusDevice;
                        // As in the upload, Watbus needs at least one connection in
                        // WatbusConnections.
                        Trans.Connection = DownloadDevice.WatbusConnections[0];
                    }
                    else
                    {
                        Trans.EcatDevice = DownloadDevice.EtherCATDevice;
                        if (Trans.EcatDevice != null)
                            Trans.EcatAddress = DownloadDevice.EtherCATDevice.FixedAddress;
                        // The same CoE index as the upload reads.
                        Trans.CoeIndex = (UInt16)(Entry.CoeIndex + ((Instance - 1) * 16));
                    }
                    TransManagerRef.QueueRequest(Trans);
                    PendingVerifyResponses++;
                }
            }
            TabsNeedBuilding = true;
            VerifyComplete = false;
        }

        /// <summary>
        /// For each returned point with a matching parameter, keeps the current value, overwrites
        /// the parameter with the value read back and marks it "OK" if the two compare equal or
        /// "FAILED" otherwise; the parameter therefore ends up holding the value read from the
        /// device.
        /// </summary>
        private void VerifyResponse(Transaction Trans)
        {
            ParameterClass Param;
            // Returns before progress and the pending count change, so such a response does not
            // count toward VerifyComplete.
            if (Trans.PointsList == null)
                return;
            DeviceClass Device = DownloadDevice;
            foreach (CmiPoint TransItem in Trans.PointsList)
            {
                Param = Device.FindParamViaCMI(TransItem.Class, TransItem.Member, TransItem.Instance);
                if (Param != null)
                {
                    VerifyCount++;
                    // PriorValue is taken before GetParamValueFromTransaction writes the read-back
                    // value into Param.Value.
                    ComplexValue PriorValue = Param.Value.Copy();

                    GetParamValueFromTransaction(Param, TransItem);
                    if (PriorValue.CompareTo(Param.Value) != 0)
                    {
                        Param.Verified = "FAILED";
                        VerifyNegatives++;
                    }
                    else
                    {
                        Param.Verified = "OK";
                        VerifyPositives++;
                    }
                }
                else
                {
                    // A point with no matching parameter counts as a fault and affects neither
                    // VerifyCount nor the OK and FAILED tallies.
                    VerifyFaults++;
                }
            }
            TabsNeedRefreshing = true;
            UploadProgressBarValue++;
            if (PendingVerifyResponses > 0)
            {
                PendingVerifyResponses--;
                if (PendingVerifyResponses == 0)
                    VerifyComplete = true;
            }
        }
        private void Ping(byte Address)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = Address;
            Trans.Instance = 1;
            Trans.Class = 1;
            Trans.EcatDevice = UploadDevice.EtherCATDevice;
            Trans.WatbusDevice = UploadDevice.WatbusDevice;
            TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Stores a point's value in the ComplexValue field that fits its CmiDataType; signed and
        /// unsigned forms of one width share a field, and a point type not listed here leaves
        /// Param.Value unchanged.
        /// </summary>
        private void GetParamValueFromTransaction(ParameterClass Param, CmiPoint TransItem)
        {
            switch (TransItem.DataType)
            {
                case CmiDataType.UnsignedChar: //  = 2
                    Param.Value.Byte = TransItem.ByteValue;
                    break;
                case CmiDataType.Char: //  = 1
                    Param.Value.Byte = TransItem.ByteValue;
                    break;
                case CmiDataType.UnsignedInt: //  = 3
                    Param.Value.UInt16 = TransItem.UInt16Value;
                    break;
                case CmiDataType.Int: //  = 4
                    Param.Value.UInt16 = TransItem.UInt16Value;
                    break;
                case CmiDataType.UnsignedLong: //  = 5
                    Param.Value.UInt32 = TransItem.UInt32Value;
                    break;
                case CmiDataType.Long: //  = 6
                    // The signed value is kept as its bit pattern: -1 is stored as 4294967295.
                    Param.Value.UInt32 = (UInt32)TransItem.Int32Value;
                    break;
                case CmiDataType.Real: //  = 8
                    Param.Value.Float = TransItem.FloatValue;
                    break;
                case CmiDataType.SensorType: //  = 7
                    Param.Value.Enum = TransItem.ByteValue;
                    break;
                case CmiDataType.Enumerated: //  = 15
                    Param.Value.Enum = TransItem.UInt16Value;
                    break;
                case CmiDataType.String: //  = 9
                    Param.Value.String = TransItem.StringValue;
                    break;
                case CmiDataType.Cmi: //  = 12
                    // Formats the reference as class-member-instance text: class 3, member 7,
                    // instance 1 gives "3-7-1".
                    Param.Value.String = TransItem.CmiValue.ClassId + "-" + TransItem.CmiValue.MemberId + "-" + TransItem.CmiValue.InstanceId;
                    break;
            }
        }

    }

}
