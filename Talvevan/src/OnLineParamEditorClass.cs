/*
 * Keeps an editor for device parameters. The constructor loads parameter definitions for each
 * product type from CSV files, and BuildTreeView lists each device's parameters in a TreeView,
 * grouped by class. Selecting a parameter queues a read of all its instances through the
 * transaction manager. Response callbacks only push transactions into a locked queue;
 * QueueTimer_Tick drains that queue and turns each returned point into a grid row whose tags carry
 * the device and the per-instance parameter. WritePending sends the values typed into the
 * new-value column, each write's completion starts a countdown on ReadbackTimer, and when the
 * countdown ends the written parameter is read again. The constructor leaves Devices, Tree,
 * GridView and TransManagerRef unset, so they must be assigned before the tree, grid or read and
 * write methods are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using Talvevan.MelreNor.Watbus;
using EcMasterDotNet;

namespace Talvevan 
{
    class OnLineParamEditorClass
    {
        /// <summary>
        /// Grid column positions shared by HandleResponses, which fills the rows, and by
        /// WritePending and DuplicateWrites, which use the new-value column; they must match the
        /// column order of the attached DataGridView.
        /// </summary>
        private const int COLUMN_INSTANCE = 0;
        private const int COLUMN_NAME = 1;
        private const int COLUMN_VALUE = 2;
        private const int COLUMN_NEW_VALUE = 3;
        private const int COLUMN_ENUM_VALUE = 4;
        /// <summary>
        /// Not created here; the owner must assign it before LoadThisTreeView, SaveToNv or
        /// BuildTreeByDeviceType runs.
        /// </summary>
        public List<DeviceClass> Devices;
        public List<ParameterSetClass> ParameterSets;
        /// <summary>
        /// Each file the constructor loads reassigns this, so it ends as the set loaded last;
        /// lookups by product type go through GetSetByName instead.
        /// </summary>
        public ParameterSetClass ParameterSet;
        /// <summary>
        /// Created empty here; the constructor and BuildTreeView search it for the class names of
        /// each product type.
        /// </summary>
        public ObjectSet ClassObjects;
        public TreeView Tree;
        public DataGridView GridView;
        /// <summary>
        /// ReadAllRandom replaces this with the selected device's own manager, so ReadParam and
        /// WriteParam queue on whichever manager was assigned last.
        /// </summary>
        public TransactionManagerClass TransManagerRef;

        /// <summary>
        /// Device count seen at the last rebuild in LoadThisTreeView; starts at 0.
        /// </summary>
        private int LastDevCount;
        /// <summary>
        /// The read callbacks fill this queue and HandleResponses drains it; every access locks the
        /// queue object itself.
        /// </summary>
        private Queue<Transaction> TransResponseQueue;
        private System.Windows.Forms.Timer QueueTimer;
        private System.Windows.Forms.Timer ReadbackTimer;
        /// <summary>
        /// Set when a selection starts a read. HandleResponses clears it on every QueueTimer tick,
        /// so it only blocks further selections until the next tick, whether or not data has
        /// arrived.
        /// </summary>
        private bool WaitingForData;
        /// <summary>
        /// Countdown in ReadbackTimer ticks: 0 means idle, a value above 1 is decremented, and 1
        /// triggers the read-back.
        /// </summary>
        private int DelayedReadback;
        /// <summary>
        /// Holds only the most recent write response, so after several writes only the last one's
        /// parameter is read back.
        /// </summary>
        private Transaction DelayedReadbackTransaction;
        /// <summary>
        /// Lets WriteParam ask for an empty grid without removing rows while WritePending is still
        /// iterating them; QueueTimer_Tick does the clearing.
        /// </summary>
        private bool RequestGridClear = false;         

        public OnLineParamEditorClass()
        {
            ParameterSets = new List<ParameterSetClass>();

            ClassObjects = new ObjectSet();
            TransResponseQueue = new Queue<Transaction>();

            QueueTimer = new System.Windows.Forms.Timer();
            // A Forms timer raises Tick on the UI thread, which is where the grid may be changed,
            // so responses are turned into rows there every 40 ms.
            QueueTimer.Interval = 40;
            QueueTimer.Tick += new EventHandler(QueueTimer_Tick);
            QueueTimer.Enabled = true;
            WaitingForData = false;

            ReadbackTimer = new System.Windows.Forms.Timer();
            // Drives the read-back countdown at 50 ms per tick: the value 8 set by
            // WriteSingleResponse leads to the read on the eighth tick, roughly 400 ms later.
            ReadbackTimer.Interval = 50;
            ReadbackTimer.Tick += new EventHandler(ReadbackTimer_Tick);
            ReadbackTimer.Enabled = true;

            // Each product type is loaded only if its CSV exists. The file names are relative, so
            // they resolve against the current working directory.
            if (File.Exists("Parameters_RMZ.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMZ.csv");
                ParameterSet.ProductType = "RMZ";
                // FindByName may return a container with no items; BuildTreeView then searches
                // ClassObjects.Objects again for this product type.
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMF.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMF.csv");
                ParameterSet.ProductType = "RMF";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMG.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMG.csv");
                ParameterSet.ProductType = "RMG";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }
            
            if (File.Exists("Parameters_PED.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_PED.csv");
                ParameterSet.ProductType = "PED";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_PGL.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_PGL.csv");
                ParameterSet.ProductType = "PGL";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_ATS.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_ATS.csv");
                ParameterSet.ProductType = "ATS";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_AC4.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_AC4.csv");
                ParameterSet.ProductType = "AC4";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_BRK.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_BRK.csv");
                ParameterSet.ProductType = "BRK";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMT.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMT.csv");
                ParameterSet.ProductType = "RMT";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMC.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMC.csv");
                ParameterSet.ProductType = "RMC";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMH.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMH.csv");
                ParameterSet.ProductType = "RMH";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMA.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMA.csv");
                ParameterSet.ProductType = "RMA";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMS.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMS.csv");
                ParameterSet.ProductType = "RMS";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMU.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMU.csv");
                ParameterSet.ProductType = "RMU";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RME.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RME.csv");
                ParameterSet.ProductType = "RME";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RML.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RML.csv");
                ParameterSet.ProductType = "RML";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMB.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMB.csv");
                ParameterSet.ProductType = "RMB";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_STx.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_STx.csv");
                ParameterSet.ProductType = "STx";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_PMx.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_PMx.csv");
                ParameterSet.ProductType = "PMx";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }
        }
        void QueueTimer_Tick(object sender, EventArgs e)
        {            
            // The clear runs before this tick's responses are added, so rows drained in the same
            // tick survive it.
            if (RequestGridClear)
            {
                GridView.Rows.Clear();
                RequestGridClear = false;
            }
            HandleResponses();                
        }       
        
        public void GUI_Tick()
        {
        }
        /// <summary>
        /// Columns are found by header name, so their order in the file is free. A missing header
        /// gives index -1, and the first data row then throws. Existing entries are removed before
        /// loading.
        /// </summary>
        public void LoadMembers(List<ParameterClass> Parameters, string FileName)
        {
            string line;

            FileStream fileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader reader = new StreamReader(fileStream);

            line = reader.ReadLine();
            List<string> headerSplit = line.Split(',').ToList();

            int nameIndex = headerSplit.IndexOf("Name");
            int coeIndex = headerSplit.IndexOf("CoeIndex");
            int subCoeIndex = headerSplit.IndexOf("CoeSubIndex");
            int distCoeIndex = headerSplit.IndexOf("CoeDistance");
            int classIndex = headerSplit.IndexOf("Class");
            int memberIndex = headerSplit.IndexOf("Member");
            int maxInstIndex = headerSplit.IndexOf("MaxInstance");
            int instIndex = headerSplit.IndexOf("Instance");
            int dataTypeIndex = headerSplit.IndexOf("DataType");
            int accessIndex = headerSplit.IndexOf("Access");
            int saveIndex = headerSplit.IndexOf("SaveParameter");

            Parameters.Clear();

            while (!reader.EndOfStream)
            {
                line = reader.ReadLine();
                List<string> split = line.Split(',').ToList();
                // Rows whose Class field is empty or a single space are skipped without parsing
                // any other field.
                if (split[classIndex] != "" && split[classIndex] != " ")
                {
                    // MaxInstance is read as decimal, while Class, Member and the CoE fields below
                    // are hex: Class "1A" gives 26, but MaxInstance "16" gives 16. A malformed
                    // value throws FormatException and ends the load.
                    byte maxInst = Convert.ToByte(split[maxInstIndex], 10);
                    ParameterClass p = new ParameterClass();
                    p.Name = split[nameIndex];
                    p.Class = Convert.ToByte(split[classIndex], 16);
                    p.Member = Convert.ToByte(split[memberIndex], 16);
                    p.CoeDistance = Convert.ToUInt16(split[distCoeIndex], 16);
                    p.CoeIndex = Convert.ToUInt16(split[coeIndex], 16);
                    p.CoeSubIndex = Convert.ToByte(split[subCoeIndex], 16);
                    // Loaded parameters start at instance 1; the read paths copy a parameter and
                    // set their own instance on the copy.
                    p.Instance = 1;
                    p.MaxInstance = maxInst;
                    p.Access = split[accessIndex];
                    p.DataType = split[dataTypeIndex];
                    // Convert.ToBoolean accepts "true" or "false" in any letter case and throws on
                    // anything else.
                    p.SaveParameter = Convert.ToBoolean(split[saveIndex]);
                    Parameters.Add(p);
                }
            }

            reader.Close();
            // Uses ParameterClass's own comparison. BuildTreeView opens a new class node whenever
            // Class differs from the previous entry, so its grouping follows this order.
            Parameters.Sort();
        }
        public void LoadThisTreeView()
        {
            // The tree is rebuilt only when the number of devices changes. Going from 3 devices to
            // 3 again skips the rebuild even if a device was swapped, and with no devices nothing
            // is built.
            if (Devices.Count == LastDevCount) return;

            Tree.Nodes.Clear();

            LastDevCount = Devices.Count;

            foreach (DeviceClass device in Devices)
            {
                BuildTreeView(device);
            }
        }
        /// <summary>
        /// Sends each row whose new-value cell is non-empty, using the device in the row tag and
        /// the per-instance parameter in the instance cell tag, both set by HandleResponses.
        /// </summary>
        public void WritePending()
        {
            foreach (DataGridViewRow r in GridView.Rows)
            {
                if (r.Cells[COLUMN_NEW_VALUE].Value != null)
                {
                    if (r.Cells[COLUMN_NEW_VALUE].Value.ToString() != "")
                    {
                        DeviceClass device = (DeviceClass)r.Tag;
                        ParameterClass param = (ParameterClass)r.Cells[COLUMN_INSTANCE].Tag;
                        // Parsing uses the current culture and throws on text that is not a
                        // number, which stops the remaining rows from being written.
                        string newText = r.Cells[COLUMN_NEW_VALUE].Value.ToString();
                        // DINT and UDINT pass through double and long and then wrap into 32 bits:
                        // "-5" becomes 4294967291, which WriteParam casts back to -5 for DINT, and
                        // "3.9" becomes 3.
                        if (param.DataType == "DINT" || param.DataType == "UDINT")
                            param.WriteValue.UInt32 = unchecked((uint)(long)double.Parse(newText));
                        else
                            param.WriteValue.Float = float.Parse(newText);
                        WriteParam(device, param);
                        // Emptying the cell keeps a second call from sending the same value again.
                        r.Cells[COLUMN_NEW_VALUE].Value = "";
                    }
                }
            }
        }
        /// <summary>
        /// Asks every device in the list to save, not only the devices that were written.
        /// </summary>
        public void SaveToNv()
        {
            foreach(DeviceClass d in Devices)
            {
                d.SendSaveNonVolatile();
            }
        }
        /// <summary>
        /// Copies the last non-empty new value down into empty cells: rows "5", "", "7", "" become
        /// "5", "5", "7", "7", and empty rows before the first value get "".
        /// </summary>
        public void DuplicateWrites()
        {
            string originalWrite = "";
            foreach (DataGridViewRow r in GridView.Rows)
            {
                if (r.Cells[COLUMN_NEW_VALUE].Value != null)
                {
                    if (r.Cells[COLUMN_NEW_VALUE].Value.ToString() != "")
                    {
                        originalWrite = r.Cells[COLUMN_NEW_VALUE].Value.ToString();
                    }
                    else
                    {
                        r.Cells[COLUMN_NEW_VALUE].Value = originalWrite;
                    }
                }
                else
                {
                    r.Cells[COLUMN_NEW_VALUE].Value = originalWrite;
                }
            }
        }
        /// <summary>
        /// Replaces the tree with one device without touching LastDevCount, so a later
        /// LoadThisTreeView still compares against the count from its own last rebuild.
        /// </summary>
        public void BuildTreeByDeviceType(string DeviceType)
        {
            Tree.Nodes.Clear();
            // Only the first device of the given type is shown; nothing is added when none matches.
            DeviceClass device = Devices.Find(d => d.Type == DeviceType);
            if (device != null)
            {
                BuildTreeView(device);
            }
        }
        /// <summary>
        /// Returns the first set whose ProductType equals the given text exactly; "STx" matches but
        /// "STX" does not. Returns null when no set matches.
        /// </summary>
        public ParameterSetClass GetSetByName(string DeviceType)
        {
            foreach (ParameterSetClass pset in ParameterSets)
            {
                if (pset.ProductType == DeviceType) return pset;
            }
            return null;
        }
        private void SelectionMovedHandler(object sender, TreeViewEventArgs e)
        {
            // Selection events raised by expanding or collapsing a node do not start a read.
            if (e.Action == TreeViewAction.Expand || e.Action == TreeViewAction.Collapse)
            {
                return;
            }

            // Only parameter nodes carry a ParameterClass tag. A parameter node's text is empty
            // when its device is neither EtherCAT nor Watbus, so such nodes are ignored.
            if (e.Node.Text == "") return;
            if (e.Node.Tag == null) return;
            if (e.Node.Tag.GetType() != typeof(ParameterClass)) return;
            if (WaitingForData) return;
                        
            ParameterClass p = (ParameterClass)e.Node.Tag;
            // Parameter nodes sit two levels below their device node, whose tag holds the
            // DeviceClass.
            TreeNode dnode = e.Node.Parent.Parent;
            DeviceClass device = (DeviceClass)dnode.Tag;

            // The grid is cleared before the read so that only this parameter's instances appear.
            WaitingForData = true;
            GridView.Rows.Clear();
            ReadParamAllInstancesRandom(device, p);
        }
        /// <summary>
        /// Queues one ReadSingle for each instance from 1 to MaxInstance, each on its own copy so
        /// the queued transactions do not share an Instance; MaxInstance 0 sends nothing. The
        /// read-back after a write uses this method.
        /// </summary>
        private void ReadParamAllInstances(DeviceClass Dev, ParameterClass Param)
        {
            for (byte i = 1; i <= Param.MaxInstance; i++)
            {
                ParameterClass p = Param.ShallowCopy();
                p.Instance = i;
                ReadParam(Dev, p);                
            }            
        }
        private void ReadParam(DeviceClass Dev, ParameterClass Param)
        {
            Transaction trans = new Transaction();
            if (Dev == null) return;
            trans.WatbusDevice = Dev.WatbusDevice;
            // The first Watbus connection is used only when one exists, and the EtherCAT address
            // is set only when an EtherCAT device is present.
            if (Dev.WatbusConnections.Count > 0)
                trans.Connection = Dev.WatbusConnections[0];
            trans.EcatDevice = Dev.EtherCATDevice;
            if(trans.EcatDevice != null)
                trans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
            trans.Address = Dev.DeviceInfo.Zone;
            trans.Param = Param;
            trans.Device = Dev;
            trans.Command = "ReadSingle";
            trans.Instance = Param.Instance;
            trans.Class = Param.Class;
            trans.Member = Param.Member;
            // Instances step through CoE indexes 16 apart: CoeIndex 0x2000 with instance 3 gives
            // 0x2000 + 2 * 16 = 0x2020. The ushort cast wraps any result above 0xFFFF.
            trans.CoeIndex = (ushort)(Param.CoeIndex + (Param.Instance - 1) * 16);
            trans.CoeSubIndex = Param.CoeSubIndex;
            trans.ReadCallback = ReadSingleResponse; 
            // Transaction done? this callback will be called
            TransManagerRef.QueueRequest(trans);
        }
        /// <summary>
        /// Reads the Value attribute of every instance the device reported for the parameter's
        /// class, in one ReadRandom. The instances come from discovery, not from MaxInstance. An
        /// unreported class or an empty instance list sends nothing, so an EtherCAT device whose
        /// parameter BuildTreeView shows without that class gets no read.
        /// </summary>
        private void ReadParamAllInstancesRandom(DeviceClass Dev, ParameterClass Param)
        {

            List<AttributeId> AttributeList = new List<AttributeId>();
            AttributeList.Add(AttributeId.Value);

            List<Talvevan.MelreNor.Watbus.Cmi> RequestList = new List<Talvevan.MelreNor.Watbus.Cmi>();

            ClassInfoClass FoundClass = Dev.DiscoveredClasses.Find(C => C.ClassId == Param.Class);
            if (FoundClass == null) return;
            if (FoundClass.InstanceList.Count < 1) return;

            foreach(byte inst in FoundClass.InstanceList)
            {
                Talvevan.MelreNor.Watbus.Cmi cmi = new Talvevan.MelreNor.Watbus.Cmi();

                cmi.ClassId = Param.Class;
                cmi.MemberId = Param.Member;
                cmi.InstanceId = inst;
                RequestList.Add(cmi);
            }
            ReadAllRandom(Dev, RequestList, AttributeList, Param);
        }
        private void ReadAllRandom(DeviceClass TargetDevice, List<Talvevan.MelreNor.Watbus.Cmi> RequestList,
                                    List<Talvevan.MelreNor.Watbus.AttributeId> AttributeList, ParameterClass Param)
        {
            Transaction trans = new Transaction();
            if (TargetDevice == null) return;
            // Overwrites the shared manager reference that ReadParam and WriteParam use later.
            TransManagerRef = TargetDevice.TransManagerRef;
            trans.Command = "ReadRandom";
            trans.ReadRandomRequestList = RequestList;            
            trans.ReadRandomAttributesList = AttributeList;
            trans.Param = Param;
            trans.ReadCallback = ReadRandomResponse;
            // ReadRandom carries no CoE index of its own; the request list names the class, member
            // and instance of each item.
            trans.CoeIndex = 0;
            trans.Device = TargetDevice;
            trans.Address = TargetDevice.DeviceInfo.Zone;
            trans.EcatDevice = TargetDevice.EtherCATDevice;
            if (trans.EcatDevice != null) 
                trans.EcatAddress = TargetDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = TargetDevice.WatbusDevice;
            // WatbusConnections is indexed directly here, so a Watbus device must have at least
            // one connection.
            if (trans.WatbusDevice != null)
            {
                trans.Connection = TargetDevice.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);
        }
        /// <summary>
        /// Returns the first device in the given zone, or null when none matches or Devices is
        /// unset.
        /// </summary>
        private DeviceClass FindDevice(byte Zone)
        {
            if (Devices == null) return null;
            foreach (DeviceClass d in Devices)
            {
                if (d.DeviceInfo.Zone == Zone)
                {
                    return d;
                }
            }
            return null;
        }
        /// <summary>
        /// Only enqueues. The grid is filled later by HandleResponses on the UI timer, and this
        /// lock pairs with the ones taken there.
        /// </summary>
        private void ReadSingleResponse(Transaction Trans)
        {
            lock (TransResponseQueue)
            {
                TransResponseQueue.Enqueue(Trans);
            }
        }

        /// <summary>
        /// Works like ReadSingleResponse: both kinds of response land in the same queue and are
        /// shown the same way.
        /// </summary>
        private void ReadRandomResponse(Transaction Trans)
        {
            lock (TransResponseQueue)
            {
                TransResponseQueue.Enqueue(Trans);
            }
        }
        private void HandleResponses()
        {
            int newIndex = -1;
            int respCount = 0;

            lock (TransResponseQueue)
            {
                // The count is taken once, so transactions enqueued after this point wait for a
                // later tick.
                respCount = TransResponseQueue.Count;
            }            
            // Cleared on every tick before the count is checked; see the field's comment.
            WaitingForData = false;
            if (respCount == 0) return;
            lock (TransResponseQueue)
            {
                for (int i = 0; i < respCount; i++)
                {
                    if (TransResponseQueue.Count < 1)
                    {
                        break;
                    }
                    Transaction trans = TransResponseQueue.Dequeue();
                    // Adds one grid row per returned point.
                    foreach (CmiPoint point in trans.PointsList)
                    {                        
                        // Each row gets its own copy of the parameter, holding that row's instance.
                        trans.Param = trans.Param.ShallowCopy();
                        trans.Param.Instance = point.Instance;
                        newIndex = GridView.Rows.Add();
                        // WritePending reads these tags back to know which device and instance a
                        // typed value belongs to.
                        GridView.Rows[newIndex].Tag = trans.Device;
                        GridView.Rows[newIndex].Cells[COLUMN_INSTANCE].Tag = trans.Param;
                        GridView.Rows[newIndex].Cells[COLUMN_INSTANCE].Value = point.Instance;
                        GridView.Rows[newIndex].Cells[COLUMN_NAME].Value = trans.Param.Name;
                        GridView.Rows[newIndex].Cells[COLUMN_NEW_VALUE].ToolTipText = "Enter new values in this column";
                        if (trans.PointsList.Count > 0)
                        {
                            // The display depends on the declared type; a DataType not listed here
                            // leaves the value cell empty.
                            switch (trans.Param.DataType)
                            {
                                case "REAL":
                                    // Three decimals in the current culture: 12.34567 is shown as
                                    // 12.346.
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.FloatValue.ToString("F3");
                                    break;

                                case "EXP" :
                                    // Default float formatting, which switches to exponent form
                                    // for very small or large values, for example 1.5E-07.
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.FloatValue.ToString();
                                    break;
                                    
                                case "USINT":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.ByteValue;                                    
                                    // Shows the raw byte and its enum text. The tooltip lists each
                                    // enum entry as text and value on its own line, and the value
                                    // cell shares that tooltip.
                                    GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].Value = trans.Device.Enums.Lookup(point.Class, point.Member, point.ByteValue);
                                    GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText = "";
                                    List<EnumEntry> list = trans.Device.Enums.GetList(point.Class, point.Member);
                                    foreach (EnumEntry e in list)
                                    {
                                        GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText +=
                                            e.Text + " " + e.Value + "\r\n";
                                    }
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].ToolTipText = GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText;
                                    break;

                                case "WORD":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.UInt16Value;
                                    break;

                                case "UINT":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.UInt16Value;
                                    break;

                                case "UDINT":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.UInt32Value;
                                    break;

                                case "DINT":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.Int32Value;
                                    break;

                                case "LONG":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.Int32Value;
                                    break;

                                case "ULONG":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.UInt32Value;
                                    break;

                                case "BOOL":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.ByteValue;
                                    break;

                                case "STRING":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.StringValue;
                                    break;

                                case "CMI":
                                    // Shown as class-member-instance, for example 5-2-1.
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.CmiValue.ClassId + "-" + point.CmiValue.MemberId + "-" + point.CmiValue.InstanceId;
                                    break;

                                case "ENUM8":
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.ByteValue;
                                    // Handled like USINT: the value is one byte, looked up in the
                                    // device's enum table.
                                    GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].Value = trans.Device.Enums.Lookup(point.Class, point.Member, point.ByteValue);
                                    GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText = "";
                                    List<EnumEntry> list8 = trans.Device.Enums.GetList(point.Class, point.Member);
                                    foreach (EnumEntry e in list8)
                                    {
                                        GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText +=
                                            e.Text + " " + e.Value + "\r\n";
                                    }
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].ToolTipText = GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText;
                                    break;

                                case "ENUM":
                                    // Same as ENUM8, but the value is 16 bits wide.
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].Value = point.UInt16Value;
                                    GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].Value = trans.Device.Enums.Lookup(point.Class, point.Member, point.UInt16Value);
                                    GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText = "";
                                    List<EnumEntry> list16 = trans.Device.Enums.GetList(point.Class, point.Member);
                                    foreach (EnumEntry e in list16)
                                    {
                                        GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText +=
                                            e.Text + " " + e.Value + "\r\n";
                                    }
                                    GridView.Rows[newIndex].Cells[COLUMN_VALUE].ToolTipText = GridView.Rows[newIndex].Cells[COLUMN_ENUM_VALUE].ToolTipText;
                                    break;
                            }
                        }
                    }
                }
            }                
        }
        private void WriteParam(DeviceClass Dev, ParameterClass Param)
        {
             Transaction trans = new Transaction();
            
             if (Dev == null) return;
             trans.Address = Dev.DeviceInfo.Zone;
             trans.Device = Dev;
             trans.EcatDevice = Dev.EtherCATDevice;            
             if (trans.EcatDevice != null) 
                trans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
             trans.WatbusDevice = Dev.WatbusDevice;
             // WatbusConnections is indexed directly, so a Watbus device needs at least one
             // connection.
             if (trans.WatbusDevice != null)
                trans.Connection = Dev.WatbusConnections[0];
            
            trans.Param = Param;
            trans.Command = "WriteSingle";
                        
            // Make sure data type is correct
            if(Param.DataType == "REAL" || Param.DataType == "EXP")
            {
                // Maps the parameter type to the transaction's data type: REAL and EXP become
                // Float, ENUM8 becomes Enum, ENUM becomes WideEnum, USINT and BOOL become UByte,
                // UINT becomes UWord, DINT becomes Long, UDINT becomes ULong, and any other type
                // is sent as UWord.
                trans.DataType = "Float";
                trans.FloatValue = Param.WriteValue.Float;
            }
            else if (Param.DataType == "ENUM8")
            {
                trans.DataType = "Enum";
                trans.ByteValue = Param.WriteValue.Byte;
            }
            else if (Param.DataType == "ENUM")
            {
                trans.DataType = "WideEnum";
                trans.UWordValue = Param.WriteValue.UInt16;
            }
            else if (Param.DataType == "USINT")
            {
                trans.DataType = "UByte";
                // Sends only the low byte of UInt16: 300 (0x012C) becomes 44 (0x2C).
                trans.ByteValue = (byte)Param.WriteValue.UInt16;
            }
            else if (Param.DataType == "UINT")
            {
                trans.DataType = "UWord";
                trans.UWordValue = Param.WriteValue.UInt16;      
            }
            else if (Param.DataType == "DINT")
            {
                trans.DataType = "Long";
                // Reinterprets the 32 bits as signed: 0xFFFFFFFB becomes -5.
                trans.LongValue = (int)Param.WriteValue.UInt32; 
            }
            else if (Param.DataType == "UDINT")
            {
                trans.DataType = "ULong";
                trans.ULongValue= Param.WriteValue.UInt32;                          
            }
            else if (Param.DataType == "BOOL")
            {
                trans.DataType = "UByte";
                trans.ByteValue = (byte)Param.WriteValue.UInt16;                             
            }
            else
            {
                // Covers types such as WORD that have no branch of their own.
                trans.DataType = "UWord";
                trans.UWordValue = Param.WriteValue.UInt16;             
            }            

            trans.Instance = Param.Instance;
            trans.Class = Param.Class;
            trans.Member = Param.Member;
            // Uses the same per-instance CoE index formula as ReadParam.
            trans.CoeIndex = (ushort)(Param.CoeIndex + (Param.Instance - 1) * 16);
            trans.CoeSubIndex = Param.CoeSubIndex;
            trans.ReadCallback = WriteSingleResponse; 
            // Done with response, processed in Tick()
            TransManagerRef.QueueRequest(trans);
            // The grid empties on the next QueueTimer tick, and the read-back refills it later.
            RequestGridClear = true;
        }

        /// <summary>
        /// Restarts the countdown at 8 ticks and keeps this transaction. A later write response
        /// restarts the countdown and replaces the transaction.
        /// </summary>
        private void WriteSingleResponse(Transaction Trans)
        {
            DelayedReadback = 8;
            DelayedReadbackTransaction = Trans;// The trans that called this write response
        }
        /// <summary>
        /// Trace: 8 counts down to 1 over seven ticks, and the eighth tick reads and sets 0. If no
        /// transaction is stored when the count reaches 1, the count stays at 1 and is checked
        /// again on each tick.
        /// </summary>
        void ReadbackTimer_Tick(object sender, EventArgs e)
        {   
            if (DelayedReadback > 1)
            {
                DelayedReadback--;
            }
            else
                if (DelayedReadback == 1)
                {
                    if(DelayedReadbackTransaction != null)
                    {
                        // Reads instances 1 through MaxInstance of the written parameter with
                        // single reads, not just the instance that was written.
                        ReadParamAllInstances(DelayedReadbackTransaction.Device, DelayedReadbackTransaction.Param);
                        DelayedReadback = 0;
                    }
                }
        }
        private void BuildTreeView(DeviceClass Device)
        {
            // The handler is attached on every call, before any of the early returns below.
            Tree.AfterSelect += new TreeViewEventHandler(SelectionMovedHandler);
            if (Device.DeviceInfo.ModelNumber == null) return;
            ParameterSetClass set = GetSetByName(Device.Type);
            if (set == null) return;


            // removing RMB from "Bulk Parameter Edit"
            if (Device.Type == "RMB")
            {
                return;
            }

            byte lastClass = 0;
            TreeNode classNode = null;
            // When FindByName found no classes, the last container in ClassObjects.Objects whose
            // DeviceType matches is used.
            if (set.Classes.Items.Count == 0)
            {
                foreach (ObjectsContainer o in ClassObjects.Objects)
                {
                    if (o.DeviceType == set.ProductType) set.Classes = o;
                }
            }
            TreeNode dNode = new TreeNode();
            dNode.Text = Device.DeviceInfo.ModelNumber;
            dNode.Tag = Device;
            Tree.Nodes.Add(dNode);
            foreach (ParameterClass param in set.Parameters)
            {
                // A parameter is shown when the device discovered its class or when the device is
                // an EtherCAT device.
                if (Device.DiscoveredClasses.Find(item => item.ClassId == param.Class) == null
                    && Device.EtherCATDevice == null)
                {
                }
                else
                {
                    // lastClass starts at 0, so the first shown parameter opens a class node
                    // unless its Class is 0.
                    if (param.Class != lastClass)
                    {
                        classNode = new TreeNode();
                        // A class node is labelled with its CoE index in hex when that index is
                        // non-zero, for example "0x2000   name". Otherwise an EtherCAT device
                        // shows "0x0000" and a Watbus device shows decimal and hex, for example
                        // "37 (0x25)   name". Any other device gets empty text.
                        if (param.CoeIndex > 0)
                            classNode.Text = "0x" + param.CoeIndex.ToString("X4") + "   " + set.Classes.FindClassNameByClassNumber(param.Class);
                        else
                        {
                            if (Device.EtherCATDevice != null)
                                classNode.Text = "0x" + param.CoeIndex.ToString("X4") + "   " + set.Classes.FindClassNameByClassNumber(param.Class);
                            else
                                if (Device.WatbusDevice != null)
                                    classNode.Text = param.Class.ToString() + " (0x" + param.Class.ToString("X2") + ")   " + set.Classes.FindClassNameByClassNumber(param.Class);
                        }
                        dNode.Nodes.Add(classNode);
                        lastClass = param.Class;
                    }
                    TreeNode node = new TreeNode();
                    node.Tag = param;
                    // An EtherCAT device shows the name plus the subindex in hex, and a Watbus
                    // device shows the name plus the decimal member, which wins when the device is
                    // both. A device that is neither leaves the text empty, and
                    // SelectionMovedHandler ignores such nodes.
                    if (Device.EtherCATDevice != null)
                        node.Text = param.Name + "     0x" + param.CoeSubIndex.ToString("X2");
                    if (Device.WatbusDevice != null)
                        node.Text = param.Name + "     " + param.Member; 
                    classNode.Nodes.Add(node);
                }
            }
        }
    }
}
