/*
 * Edits, reads and writes a device's two 40-slot assembly tables, where each slot names a
 * parameter by class, member and instance and can carry a live value. AssemblyBuilderClass keeps
 * one list of AssemblyClass slots per device instance (1 for the write table, 2 for the read
 * table) and mirrors each list in a DataGridView, linking slot and row through the row's Tag and
 * the slot's MyRow. Reads and writes are queued as transactions against the device selected in the
 * device tree. The read callbacks only update the slot lists and raise build or refresh flags,
 * which RefreshGUIs_Tick later turns into grid updates. Cell background colours carry each row's
 * editing state from changed through vetted to written, and AcceptChanges must run before
 * WriteToDevice for ids typed into the grid to reach the slots that get sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Talvevan
{
    /// <summary>
    /// One slot of an assembly table: the class, member and instance ids of the parameter it points
    /// to, plus the description, data type, value and enum text shown for it in the grid. A Class
    /// of 0x00 marks the slot as unused.
    /// </summary>
    class AssemblyClass
    {
        public string Description;
        public byte Class;
        public byte Member;
        public byte Instance;
        public string DataType;
        public string Value;
        public string EnumValue;
        public DataGridViewRow MyRow; // Reference to the grid row this object is displayed in
        public byte MyAssemblyMemberIndex; // The member index for the assembly object it self, not the parameter its linked to.

        /// <summary>
        /// Class, Member and Instance start at zero and Value at null; the slot only gets real ids
        /// from a device read, an edit accepted in the grid or a parameter chosen in the selector.
        /// MemberIndex is the slot's own 1-based position, 1 to 40 as the builder creates them.
        /// </summary>
        public AssemblyClass(byte MemberIndex)
        {
            Description = "";
            DataType = "";
            EnumValue = "";
            MyAssemblyMemberIndex = MemberIndex;
        }

        /// <summary>
        /// Class 0x00 is what WriteValueToDevice skips and what ReadSetupResponse labels UNUSED;
        /// note Instance is set to 1 here rather than 0.
        /// </summary>
        public void SetAsUnsued()
        {
            Description = "UNUSED";
            Class = 0x00;
            Member = 0x00;
            Instance = 1;
            Value = "";
            DataType = "";
            EnumValue = "";
        }
    }

    /// <summary>
    /// Owns both assembly tables and their grids. Public methods queue reads and writes on the
    /// transaction manager, the private callbacks update the slot lists when answers arrive, and
    /// the grids catch up on the next RefreshGUIs_Tick.
    /// </summary>
    class AssemblyBuilderClass
    {
        /// <summary>
        /// Both lists are filled to this count in the constructor and every loop over slots runs to
        /// it, so it must not be raised after construction.
        /// </summary>
        public int NumberOfAssembiesPerInstance = 40; // This is the PRG1K's number
        /// <summary>
        /// Slots for instance 2, shown in MyReadGrid.
        /// </summary>
        public List<AssemblyClass> ReadAssembly;
        /// <summary>
        /// Slots for instance 1, shown in MyWriteGrid.
        /// </summary>
        public List<AssemblyClass> WriteAssembly;

        /// <summary>
        /// True while BuildGrid or RefreshGrid write cell values, so the CellValueChanged handlers
        /// do not take those program writes for user edits and colour every cell as changed.
        /// </summary>
        bool BuildingGrid = false;
        public DataGridView MyReadGrid;
        public DataGridView MyWriteGrid;

        /// <summary>
        /// Every read and write queues through this, so it has to be assigned before any of them
        /// runs.
        /// </summary>
        public TransactionManagerClass TransManagerRef; // Reference to the Device Tree's transaction manager 

        public DeviceTreeViewer MyDeviceTree;

        /// <summary>
        /// Set from the tree selection by each read or write call; AcceptChanges, ReadSetupResponse
        /// and the parameter selector look parameters up on it, so one of those calls has to come
        /// first.
        /// </summary>
        public DeviceClass SelectedDevice;

        bool HandlersConfigured = false; // So we make sure we do not go through this twice

        /// <summary>
        /// These four flags are raised by the read callbacks and the context-menu actions and
        /// cleared by RefreshGUIs_Tick after it acts on them.
        /// </summary>
        private bool BuildReadGridNeeded; // This flag is to signal to the timer event to build the read grid...
        private bool RefreshReadGridNeeded; // Signal the refreash grid function
        private bool BuildWriteGridNeeded; // Signal the timer to build the write grid...
        private bool RefreshWriteGridNeeded; // Signal the refreash write grid function

        /// <summary>
        /// AcceptChanges returns at once for a table whose flag is false. Raised by the cell
        /// handlers and by AddSelectedParam.
        /// </summary>
        private bool ReadChangesMade = false; // As user stars to change fileds in grids we call them to be remarked
        private bool WriteChangesMade = false;

        /// <summary>
        /// Background colours double as row state: white untouched, salmon edited, cyan accepted by
        /// AcceptChanges, green queued by WriteToDevice, red for an id or value that would not
        /// parse. A grid rebuild clears them all.
        /// </summary>
        Color dCHANGE_COLOR = Color.LightSalmon;
        Color dNOT_CHANGED_COLOR = Color.White;
        Color dVETTED_COLOR = Color.LightCyan;
        Color dWRITTEN_COLOR = Color.LightGreen;
        Color dFAULT_COLOR = Color.Red; // Error finding device to link something to

        // Column indexes
        int ITEM_INDEX = 0;
        /// <summary>
        /// Cells are addressed by these fixed positions, so each grid needs at least nine columns
        /// in this order.
        /// </summary>
        int NAME_INDEX = 1;
        int CLASS_INDEX = 2;
        int MEMBER_INDEX = 3;
        int INSTANCE_INDEX = 4;
        int DATA_TYPE_INDEX = 5;
        int REF_VALUE_INDEX = 6;
        int WRITE_VALUE_INDEX = 7; // This is the only feild that can be edited by user
        int ENUM_INDEX = 8;

        /// <summary>
        /// Instance 1 pairs with WriteAssembly and MyWriteGrid, instance 2 with ReadAssembly and
        /// MyReadGrid; the slot pick-ups in the write loops and response callbacks skip any other
        /// value.
        /// </summary>
        byte dWRITE_INSTANCE = 1; // A constant denoting the 1st instance of this assembly...
        byte dREAD_INSTANCE = 2;


        /// <summary>
        /// Creates the device tree and 40 empty slots per table; the slot at list index c gets
        /// member index c + 1, so index 0 is member 1 and index 39 is member 40.
        /// </summary>
        public AssemblyBuilderClass()
        {
            MyDeviceTree = new DeviceTreeViewer();

            WriteAssembly = new List<AssemblyClass>();
            ReadAssembly = new List<AssemblyClass>();
            for (byte c = 0; c < NumberOfAssembiesPerInstance; c++)
            {
                WriteAssembly.Add(new AssemblyClass((byte)(c + 1)));
                ReadAssembly.Add(new AssemblyClass((byte)(c + 1)));
            }
        }

        void Add_Click(Object sender, System.EventArgs e)
        {
            ShowParameterSelector(); // Basically gets everything ready for the selctor and then opens it up
        }

        void Delete_Click(Object sender, System.EventArgs e)
        {
            // No row was recorded by a right-click, so there is nothing to clear.
            if (CurrentMouseOverRow == null)
                return;

            // Resets the slot behind the row the same way SetAsUnsued does. Only the in-memory
            // slot changes; the device keeps its entry until WriteToDevice sends the table.
            AssemblyClass ThisAssembly = CurrentMouseOverRow.Tag as AssemblyClass;
            ThisAssembly.Class = 0x00;
            ThisAssembly.Member = 0x00;
            ThisAssembly.Instance = 1;
            ThisAssembly.Description = "UNUSED";
            ThisAssembly.DataType = "";
            ThisAssembly.Value = "";
            ThisAssembly.EnumValue = "";

            // Reques a rebuild of all the grids..this dumb and really not necesarry but its eassy
            BuildReadGridNeeded = true;
            BuildWriteGridNeeded = true;

        }

        void Event_MouseClick(Object sender, MouseEventArgs e)
        {
            DataGridView GridThatWasClicked = sender as DataGridView;

            // Only the right button opens the menu, and a new menu is built on every such click.
            if (e.Button == MouseButtons.Right)
            {
                // Invoke the context menu
                // See if we want to delete or add entry
                ContextMenu MyMenu = new ContextMenu();
                MenuItem MI = new MenuItem();
                MI.Text = "Add Entry";
                MI.Click += new EventHandler(Add_Click);
                MyMenu.MenuItems.Add(MI);

                MI = new MenuItem();
                MI.Text = "Delete Entry";
                MI.Click += new EventHandler(Delete_Click);
                MyMenu.MenuItems.Add(MI);

                // Record this selected row index so we know where to add stuff after the menu opens...
                int iRow = GridThatWasClicked.HitTest(e.X, e.Y).RowIndex;
                // A hit outside any row, such as the header or empty area, gives -1; then no menu
                // is shown and the previously recorded row stays.
                if (iRow < 0)
                    return;
                // Recorded before the menu opens because Add_Click and Delete_Click receive only
                // the menu item as sender, not the grid or row.
                CurrentMouseOverRow = GridThatWasClicked.Rows[iRow];
                CurrentMouseOverGrid = GridThatWasClicked;

                // Show the menu.....
                MyMenu.Show(GridThatWasClicked, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Row and grid of the last right-click on a row, read by Delete_Click and
        /// ShowParameterSelector.
        /// </summary>
        int CurrentMouseOverRowIndex;
        DataGridViewRow CurrentMouseOverRow;
        DataGridView CurrentMouseOverGrid;

        /// <summary>
        /// Copy of the right-clicked row taken when the selector opens, so later right-clicks do
        /// not move the insertion point; AddSelectedParam advances it after each pick.
        /// </summary>
        int AddAtRowIndex;
        DataGridViewRow AddAtRow;
        DataGridView AddToGrid;

        /// <summary>
        /// Hooks the grid events once and then refreshes the device tree; both grids must be
        /// assigned before the first call. The guard matters because each extra subscription would
        /// run a handler again per event, opening one more menu per click. The read grid opens its
        /// menu on MouseDown and the write grid on MouseClick.
        /// </summary>
        public void BuildDeviceChooser()
        {
            if (HandlersConfigured == false)
            {
                MyReadGrid.CellValueChanged +=new DataGridViewCellEventHandler(MyReadGrid_CellValueChanged);
                MyReadGrid.MouseDown += new MouseEventHandler(Event_MouseClick);


                MyWriteGrid.CellValueChanged += new DataGridViewCellEventHandler(MyWriteGrid_CellValueChanged);
                MyWriteGrid.MouseClick += new MouseEventHandler(Event_MouseClick);
                HandlersConfigured = true;
            }


            MyDeviceTree.RequestRefresh();
            MyDeviceTree.Refresh();
        }

        /// <summary>
        /// Colours an edited cell of the read table in the change colour so AcceptChanges can find
        /// the row.
        /// </summary>
        void MyReadGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Signify the cell as changed...
            if (BuildingGrid == true)
                return; // We are building our grids so don't bother going in here, its ok to just return

            // Value and enum columns are not slot ids, so edits there are not tracked;
            // WriteValueToDevice reads the write-value cell directly.
            if (e.ColumnIndex == ENUM_INDEX || e.ColumnIndex == WRITE_VALUE_INDEX || e.ColumnIndex == REF_VALUE_INDEX)
                return;

            MyReadGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = dCHANGE_COLOR;


            ReadChangesMade = true;
        }

        /// <summary>
        /// Same as MyReadGrid_CellValueChanged, for the write table.
        /// </summary>
        void MyWriteGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Signify the cell as changed...
            if (BuildingGrid == true)
                return; // We are building our grids so don't bother going in here, its ok to just return

            if (e.ColumnIndex == ENUM_INDEX || e.ColumnIndex == WRITE_VALUE_INDEX || e.ColumnIndex == REF_VALUE_INDEX)
                return;

            MyWriteGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = dCHANGE_COLOR;

            WriteChangesMade = true;
        }

        // This call implies we are writing the Assembly, not setting up values
        public void WriteToDevice(byte Instance)
        {
            // Sends the whole table's ids for the given instance, one WriteSingle per slot to
            // class AssemblySetup, whether or not the slot was edited. Returns without sending
            // when nothing is selected in the tree.
            if (MyDeviceTree.MyTreeView.SelectedNode == null)
                return;

            DeviceClass Device = (DeviceClass)MyDeviceTree.MyTreeView.SelectedNode.Tag;
            if (Device == null)
                return;

            SelectedDevice = Device;
            Transaction Trans;
            for (int i = 0; i < NumberOfAssembiesPerInstance; i++)
            {
                AssemblyClass TempAssembly;
                // Any instance other than 1 or 2 skips every slot, so nothing is queued.
                if (Instance == dREAD_INSTANCE) TempAssembly = ReadAssembly[i];
                else if (Instance == dWRITE_INSTANCE) TempAssembly = WriteAssembly[i];
                else continue; // Something is wrong here!?
                // ALL WE NEED TO DO IS INVOKE A CLASS WRITE OR 40 MEMBER WRITES ON THE CMI ETC... PRETTY EASY, NICE AND SIMPLE!

                if (TempAssembly.MyRow.Cells[CLASS_INDEX].Style.BackColor == dVETTED_COLOR)
                {
                    // Only rows that AcceptChanges vetted turn green. The colour shows they were
                    // queued, not that the device accepted them, since WriteResponse ignores the
                    // reply.
                    TempAssembly.MyRow.Cells[CLASS_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    TempAssembly.MyRow.Cells[MEMBER_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    TempAssembly.MyRow.Cells[NAME_INDEX].Style.BackColor = dWRITTEN_COLOR;
                    TempAssembly.MyRow.Cells[INSTANCE_INDEX].Style.BackColor = dWRITTEN_COLOR;
                }

                Trans = new Transaction();
                Trans.Command = "WriteSingle";
                Trans.Address = Device.DeviceInfo.Zone;
                Trans.Class = Protocol.Classes.AssemblySetup; // Always class 0x13 & mmeber 1-40
                // The slot at list index 5, for example, goes out as member 6, carrying its own
                // Class, Member and Instance ids as the CMI value.
                Trans.Member = (byte)(i + 1);
                Trans.Instance = Instance; // One of two possible device defined instances of the assembly
                Trans.DataType = "CMI";
                Trans.CmiValue.ClassId = TempAssembly.Class;
                Trans.CmiValue.MemberId = TempAssembly.Member;
                Trans.CmiValue.InstanceId = TempAssembly.Instance;

                // Transport details come from the device: the EtherCAT address only when it has an
                // EtherCAT device, and the first Watbus connection only when it has one.
                Trans.EcatDevice = Device.EtherCATDevice;
                if (Trans.EcatDevice != null)
                    Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
                Trans.WatbusDevice = Device.WatbusDevice;
                if (Device.WatbusConnections.Count > 0)
                    Trans.Connection = Device.WatbusConnections[0];

                Trans.WriteCallback = new Callback(WriteResponse);
                // Queued only; this method returns before any write completes.
                TransManagerRef.QueueRequest(Trans);
            }
        }

        // This call implies that we are writing values to the assembly, not setting it up
        public void WriteValueToDevice(byte Instance)
        {
            // Sends the values typed into the write-value column as WriteSingle transactions to
            // class Assembly, member i + 1. Rows with class 0x00 or an empty write-value cell are
            // skipped.
            if (MyDeviceTree.MyTreeView.SelectedNode == null)
                return;

            DeviceClass Device = (DeviceClass)MyDeviceTree.MyTreeView.SelectedNode.Tag;
            if (Device == null)
                return;

            SelectedDevice = Device;
            Transaction Trans;
            // Set for the first row with non-empty text, before parsing, so a row whose text then
            // fails to parse still triggers the read-back below.
            bool ValidWriteData = false; // lame error handler
            for (int i = 0; i < NumberOfAssembiesPerInstance; i++)
            {
                AssemblyClass TempAssembly;
                if (Instance == dREAD_INSTANCE) TempAssembly = ReadAssembly[i];
                else if (Instance == dWRITE_INSTANCE) TempAssembly = WriteAssembly[i];
                else continue; // Something is wrong here!?
                if (TempAssembly.Class == 0x00)
                    continue; // Someone came along and made this far "unused" class...
                if (TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Value == null) // if its not even there just move left...
                    continue;
                if (TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString() == "")
                    continue;

                ValidWriteData = true;

                // If we got to here, we do have a string in the write value cell...
                // ALL WE NEED TO DO IS INVOKE A CLASS WRITE OR 40 MEMBER WRITES ON THE CMI ETC... PRETTY EASY, NICE AND SIMPLE!
                Trans = new Transaction();
                Trans.Command = "WriteSingle";
                Trans.Address = Device.DeviceInfo.Zone;
                Trans.Class = Protocol.Classes.Assembly; // Always class 0x14 & mmeber 1-40
                Trans.Member = (byte)(i + 1);
                Trans.Instance = Instance; // One of two possible device defined instances of the assembly
                // The slot's DataType is the string ReadValueResponse stored from
                // Protocol.DataTypeToString, so values can only be written after a value read has
                // filled it; an empty type falls to the default branch.
                Trans.DataType = TempAssembly.DataType;

                // Determine the CMI data type and decypher that string value accordingly...
                bool ValueParsed = false;
                // A continue inside this switch moves on to the next slot of the for loop, so a
                // value that fails to parse is never queued and its cell stays red with the text
                // in place for correction. For example, type UByte with text 300 fails
                // byte.TryParse because 300 exceeds 255.
                switch (Trans.DataType)
                {
                    case "REAL":
                    case "Float":
                        float ParsedFloat;
                        if (float.TryParse(TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out ParsedFloat))
                        {
                            Trans.FloatValue = ParsedFloat;
                            ValueParsed = true;
                            break;
                        }

                        // Otherwise... we have a fault
                        TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                        continue;

                    case "UWord":
                    case "WideEnum":
                        ushort ParsedUWord;
                        if (ushort.TryParse(TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out ParsedUWord))
                        {
                            Trans.UWordValue = ParsedUWord;
                            ValueParsed = true;
                            break;
                        }

                        TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                        continue;
                    case "UByte":
                    case "Byte":
                    case "Enum":
                        byte ParsedByte;
                        if (byte.TryParse(TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out ParsedByte))
                        {
                            Trans.ByteValue = ParsedByte;
                            ValueParsed = true;
                            break;
                        }

                        TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                        continue;
                    case "ULong":
                        uint ParsedULong;
                        if (uint.TryParse(TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out ParsedULong))
                        {
                            Trans.ULongValue = ParsedULong;
                            ValueParsed = true;
                            break;
                        }

                        TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                        continue;
                    case "Word":
                    case "Long":
                        int ParsedLong;
                        // Word and Long are both parsed as a signed 32-bit int.
                        if (int.TryParse(TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Value.ToString(), out ParsedLong))
                        {
                            Trans.LongValue = ParsedLong;
                            ValueParsed = true;
                            break;
                        }

                        TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                        continue;
                    default:
                        // No parser for this data type, so the value is not queued and its cell
                        // turns red.
                        TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.Red;
                        continue;
                }

                // Reached only after a successful parse, so the cell is emptied and turned white
                // as its value is queued.
                if (ValueParsed == true)
                {
                    TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Value = "";
                    TempAssembly.MyRow.Cells[WRITE_VALUE_INDEX].Style.BackColor = Color.White;
                    ValueParsed = false;
                }

                Trans.EcatDevice = Device.EtherCATDevice;
                if (Trans.EcatDevice != null)
                    Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
                Trans.WatbusDevice = Device.WatbusDevice;
                if (Device.WatbusConnections.Count > 0)
                    Trans.Connection = Device.WatbusConnections[0];

                Trans.WriteCallback = new Callback(WriteResponse);
                TransManagerRef.QueueRequest(Trans);
            }

            // AT this point we've invoked a bunch of commands to move stuff around, once time has passed, lets differ a read value
            // because we should have some new values to read back...
            if (ValidWriteData == true)
            {
                // Queues a read of the same instance after the writes so the reference column can
                // show the new values.
                ReadValuesFromDevice(Instance);
            }
        }

        // Assembly write response... NOT REALLY REALLY NEEDED!
        void WriteResponse(Transaction Trans)
        {
        }

        // Read the class id's, member id's and instance id's
        public void ReadSetupFromDevice(byte Instance)
        {
            // Queues one ReadClass of class AssemblySetup for the instance; ReadSetupResponse
            // fills the ids and descriptions. Returns without reading when no device is selected
            // or MyReadGrid is not assigned, even for instance 1.
            if (MyDeviceTree.MyTreeView.SelectedNode == null)
                return;

            DeviceClass Device = (DeviceClass)MyDeviceTree.MyTreeView.SelectedNode.Tag;
            if (Device == null)
                return;

            if (MyReadGrid == null)
                return;

            SelectedDevice = Device;

            Transaction Trans = new Transaction();    
            Trans.Command = "ReadClass";
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.Class = Protocol.Classes.AssemblySetup;
            Trans.Instance = Instance;
                
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            if (Device.WatbusConnections.Count > 0)
                Trans.Connection = Device.WatbusConnections[0];

            Trans.WriteCallback = new Callback(ReadSetupResponse);
            TransManagerRef.QueueRequest(Trans);
        }

        // Read the current values of the assembly members
        public void ReadValuesFromDevice(byte Instance)
        {                       
            // Queues one ReadClass of class Assembly; ReadValueResponse fills the values and data
            // types.
            if (MyDeviceTree.MyTreeView.SelectedNode == null)
                return;

            DeviceClass Device = (DeviceClass)MyDeviceTree.MyTreeView.SelectedNode.Tag;
            if (Device == null)
                return;

            if (MyReadGrid == null)
                return;

            SelectedDevice = Device;

            Transaction Trans = new Transaction();    
            Trans.Command = "ReadClass";
            Trans.Address = Device.DeviceInfo.Zone;
            Trans.Class = Protocol.Classes.Assembly;
            Trans.Instance = Instance;
            // ReadValueResponse needs the device on the transaction for its enum text lookup; the
            // setup read does not set it.
            Trans.Device = SelectedDevice;
                
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            if (Device.WatbusConnections.Count > 0)
                Trans.Connection = Device.WatbusConnections[0];

            Trans.WriteCallback = new Callback(ReadValueResponse);
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Copies each returned point's CMI ids into the slot matching its member number and sets a
        /// description: UNUSED for class 0x00, the device's parameter name when the ids match one,
        /// otherwise the protocol's member name.
        /// </summary>
        void ReadSetupResponse(Transaction Trans)
        {
            if (Trans == null)
                return;

            AssemblyClass RefAssembly; // Working assembly references ; )
            foreach (CmiPoint Point in Trans.PointsList)
            {
                // Member numbers run 1 to 40 and map to list index Member - 1, so member 1 fills
                // index 0.
                if (Trans.Instance == dREAD_INSTANCE) RefAssembly = ReadAssembly[Point.Member - 1];
                else if (Trans.Instance == dWRITE_INSTANCE) RefAssembly = WriteAssembly[Point.Member - 1];
                else
                    continue;

                RefAssembly.Class = (byte)Point.CmiValue.ClassId;
                RefAssembly.Member = (byte)Point.CmiValue.MemberId;
                RefAssembly.Instance = (byte)Point.CmiValue.InstanceId;
                if (RefAssembly.Class == 0x00)
                {
                    RefAssembly.Description = "UNUSED";
                }
                else
                {
                    ParameterClass Param = SelectedDevice.FindParamViaCMI(RefAssembly.Class, RefAssembly.Member, RefAssembly.Instance);                    
                    if (Param != null)
                        RefAssembly.Description = Protocol.ClassToString(RefAssembly.Class) + " : " + Param.Name;
                    else
                        RefAssembly.Description = Protocol.ClassToString(RefAssembly.Class) + " : " + Protocol.MemberToString(RefAssembly.Class, RefAssembly.Member);
                }
            }

            // A full rebuild rather than a refresh, since it rebinds each row's Tag and MyRow and
            // clears the edit colours along with the old ids.
            if (Trans.Instance == dREAD_INSTANCE) BuildReadGridNeeded = true;
            else if (Trans.Instance == dWRITE_INSTANCE) BuildWriteGridNeeded = true;           
        }

        /// <summary>
        /// Stores each point's value as text according to its data type code and records the type
        /// name that WriteValueToDevice later switches on; unknown codes show xxx. Enum codes also
        /// get text from the device's enum table, keyed by the slot's Class and Member, so those
        /// ids should already hold the setup read's result.
        /// </summary>
        void ReadValueResponse(Transaction Trans)
        {
            AssemblyClass RefAssembly; // Working assembly references ; )
            // Parse the points...
            foreach (CmiPoint Point in Trans.PointsList)
            {
                if (Trans.Instance == dREAD_INSTANCE) RefAssembly = ReadAssembly[Point.Member - 1];
                else if (Trans.Instance == dWRITE_INSTANCE) RefAssembly = WriteAssembly[Point.Member - 1];
                else
                    continue;

                // This, and the first read should be the only places that ever change the Value or EnumValue parts of the assy class...
                switch (Point.DataType)
                {
                    case 0x08:
                        RefAssembly.Value = Point.FloatValue.ToString();
                        break;
                    case 0x07: // WideEnum
                    case 0x0F: // Enum
                        RefAssembly.Value = Point.UInt16Value.ToString();
                        RefAssembly.EnumValue = Trans.Device.Enums.Lookup(RefAssembly.Class, RefAssembly.Member, Point.UInt16Value);
                        break;
                    case 0x03: // SInt
                        RefAssembly.Value = Point.UInt16Value.ToString();
                        break;
                    case 0x02: // USInt 8bit
                        RefAssembly.Value = Point.ByteValue.ToString();
                        break;
                    case 0x05: // UDInt 32bit
                        RefAssembly.Value = Point.UInt32Value.ToString();
                        break;

                    default:
                        RefAssembly.Value = "xxx";
                        RefAssembly.EnumValue = "";
                        break;
                }

                RefAssembly.DataType = Protocol.DataTypeToString(Point.DataType);
            }

            // Only a refresh is requested: rows keep their colours and any typed write values, but
            // the grid must already have been built.
            if (Trans.Instance == dREAD_INSTANCE) RefreshReadGridNeeded = true;
            else if (Trans.Instance == dWRITE_INSTANCE) RefreshWriteGridNeeded = true;          
        }


        // Decide which instnaces of the assembly gets read from the device...
        public void ReadAllFromDevice()
        {
            // Clears the text fields of both tables, keeping their ids, then queues the setup
            // reads for both instances ahead of the value reads, so when answers come in queue
            // order the enum lookups find ids from this device.
            ClearAssembly(ReadAssembly);
            ClearAssembly(WriteAssembly);
            ReadSetupFromDevice(dREAD_INSTANCE);
            ReadSetupFromDevice(dWRITE_INSTANCE);

            ReadValuesFromDevice(dREAD_INSTANCE);
            ReadValuesFromDevice(dWRITE_INSTANCE);
        }

        // Grid and form handlers...
        public void RefreshGUIs_Tick()
        {
            // Builds are handled before refreshes in the same tick, so a refresh raised together
            // with a build finds the new rows. Each flag is cleared after its work, so repeated
            // raises between ticks collapse into one update.
            if (BuildReadGridNeeded)
            {
                BuildGrid(MyReadGrid, ReadAssembly);
                BuildReadGridNeeded = false;
            }

            if (BuildWriteGridNeeded)
            {
                BuildGrid(MyWriteGrid, WriteAssembly);
                BuildWriteGridNeeded = false;
            }

            if (RefreshReadGridNeeded)
            {
                RefreshGrid(MyReadGrid, ReadAssembly);
                RefreshReadGridNeeded = false;
            }

            if (RefreshWriteGridNeeded)
            {
                RefreshGrid(MyWriteGrid, WriteAssembly);
                RefreshWriteGridNeeded = false;
            }
        }

        public void BuildGrid(DataGridView Grid, List<AssemblyClass> Assembly)
        {
            // Recreates every row from the slot list and links row and slot both ways. Rows.Clear
            // drops all state colours and any text typed in the write-value column, which is not
            // filled here.
            BuildingGrid = true;
            Grid.Rows.Clear();
            int RowCount = 0;
            foreach (AssemblyClass Asm in Assembly)
            {
                int ThisRowIndex = Grid.Rows.Add();
                DataGridViewRow dgvRow = Grid.Rows[ThisRowIndex];
                
                int WriteIndex = RowCount + 1; // Authentic, non starting at 0 number

                // MyRow is how WriteToDevice and WriteValueToDevice reach the cells, and Tag is
                // how Delete_Click, AcceptChanges and AddSelectedParam find the slot, so both must
                // point at the current rows.
                dgvRow.Tag = Asm; // All we need retain, everything else is just GUI stuff
                Asm.MyRow = dgvRow;

                dgvRow.Cells[ITEM_INDEX].Value = WriteIndex.ToString();
                dgvRow.Cells[NAME_INDEX].Value = Asm.Description.ToString();
                dgvRow.Cells[CLASS_INDEX].Value = Asm.Class.ToString();
                dgvRow.Cells[MEMBER_INDEX].Value = Asm.Member.ToString();
                dgvRow.Cells[INSTANCE_INDEX].Value = Asm.Instance.ToString();
                dgvRow.Cells[DATA_TYPE_INDEX].Value = Asm.DataType;
                dgvRow.Cells[REF_VALUE_INDEX].Value = Asm.Value;
                dgvRow.Cells[ENUM_INDEX].Value = Asm.EnumValue;

                RowCount++;
            }
            BuildingGrid = false;
        }

        /// <summary>
        /// Rewrites the same columns in place, leaving colours and the write-value column alone. It
        /// relies on BuildGrid having made one row per slot: an empty grid returns at once, and row
        /// RowCount is read for each slot.
        /// </summary>
        public void RefreshGrid(DataGridView Grid, List<AssemblyClass> Assembly)
        {
            if (Grid.Rows.Count < 1)
                return;

            BuildingGrid = true;

            int RowCount = 0;
            foreach (AssemblyClass Asm in Assembly)
            {
                DataGridViewRow dgvRow = Grid.Rows[RowCount];

                int WriteIndex = RowCount + 1; // Authentic, non starting at 0 number                
                dgvRow.Cells[ITEM_INDEX].Value = WriteIndex.ToString();
                dgvRow.Cells[NAME_INDEX].Value = Asm.Description.ToString();
                dgvRow.Cells[CLASS_INDEX].Value = Asm.Class.ToString();
                dgvRow.Cells[MEMBER_INDEX].Value = Asm.Member.ToString();
                dgvRow.Cells[INSTANCE_INDEX].Value = Asm.Instance.ToString();
                dgvRow.Cells[DATA_TYPE_INDEX].Value = Asm.DataType;
                dgvRow.Cells[REF_VALUE_INDEX].Value = Asm.Value;
                dgvRow.Cells[ENUM_INDEX].Value = Asm.EnumValue;

                RowCount++;
            }
            BuildingGrid = false;
        }

        /// <summary>
        /// Blanks only the text fields; Class, Member, Instance, MyRow and the grid itself are left
        /// as they are.
        /// </summary>
        public void ClearAssembly(List<AssemblyClass> Assembly)
        {
            foreach (AssemblyClass Asm in Assembly)
            {
                Asm.Value = "";
                Asm.EnumValue = "";
                Asm.DataType = "";
                Asm.Description = "";
            }
        }

        /// <summary>
        /// Moves edited ids from the grid of the given instance into its slots. A row counts as
        /// edited when any of its class, member, name or instance cells has the change colour; its
        /// class, member and instance texts are parsed as bytes in that order, and the first that
        /// fails is coloured as a fault and the row is left for the user to correct.
        /// </summary>
        public void AcceptChanges(byte Instance)
        {
            byte NewClass;
            byte NewMember;

            DataGridView GridToUse;
            if (Instance == dREAD_INSTANCE)
            {
                if (ReadChangesMade == false)
                    return;

                GridToUse = MyReadGrid;
            }
            else if (Instance == dWRITE_INSTANCE)
            {
                if (WriteChangesMade == false)
                    return;

                GridToUse = MyWriteGrid;
            }
            else
                return;

            AssemblyClass ThisAssembly;

            foreach (DataGridViewRow DataRow in GridToUse.Rows)
            {
                if (DataRow.Cells[CLASS_INDEX].Style.BackColor == dCHANGE_COLOR ||
                 DataRow.Cells[MEMBER_INDEX].Style.BackColor == dCHANGE_COLOR ||
                 DataRow.Cells[NAME_INDEX].Style.BackColor == dCHANGE_COLOR ||
                 DataRow.Cells[INSTANCE_INDEX].Style.BackColor == dCHANGE_COLOR)
                {
                    // We have a changed row...
                    ThisAssembly = (AssemblyClass)DataRow.Tag;

                    // Attempt to read the Class, Member and Instance first, stored as strings....
                    if (byte.TryParse(DataRow.Cells[CLASS_INDEX].Value.ToString(), out NewClass) == false)
                        DataRow.Cells[CLASS_INDEX].Style.BackColor = dFAULT_COLOR;
                    else if (byte.TryParse(DataRow.Cells[MEMBER_INDEX].Value.ToString(), out NewMember) == false)
                        DataRow.Cells[MEMBER_INDEX].Style.BackColor = dFAULT_COLOR;
                    else if (byte.TryParse(DataRow.Cells[INSTANCE_INDEX].Value.ToString(), out Instance) == false)
                        DataRow.Cells[INSTANCE_INDEX].Style.BackColor = dFAULT_COLOR;
                    else
                    {
                        // From here the Instance parameter holds the row's parsed instance; the
                        // table was already chosen above, so this reuse does not change which grid
                        // is scanned. Texts 20, 3 and 1, for example, look up the parameter with
                        // class 20, member 3, instance 1.
                        ParameterClass NewParam = SelectedDevice.FindParamViaCMI(NewClass, NewMember, Instance);

                        // Class 0x00 clears the slot whatever the other ids say. A nonzero class
                        // with no matching parameter leaves the slot unchanged, yet the row is
                        // still coloured as accepted below.
                        if (NewClass == 0x00)
                        {
                            // Set everything unused... keep the foreground color until the write is complete It will be green
                            ThisAssembly.SetAsUnsued();
                            DataRow.Cells[NAME_INDEX].Value = ThisAssembly.Description;
                        }
                        else if (NewParam != null)
                        {
                            ThisAssembly.Description = Protocol.ClassToString(NewParam.Class) + " : " + NewParam.Name;
                            ThisAssembly.Class = NewClass;
                            ThisAssembly.Member = NewMember;
                            ThisAssembly.Instance = Instance;
                            DataRow.Cells[NAME_INDEX].Value = ThisAssembly.Description;
                        }

                        // Cyan is the mark WriteToDevice looks for when turning rows green.
                        DataRow.Cells[CLASS_INDEX].Style.BackColor = dVETTED_COLOR;
                        DataRow.Cells[MEMBER_INDEX].Style.BackColor = dVETTED_COLOR;
                        DataRow.Cells[NAME_INDEX].Style.BackColor = dVETTED_COLOR;
                        DataRow.Cells[INSTANCE_INDEX].Style.BackColor = dVETTED_COLOR;
                    }
                }                
            }
        }

        private void ShowParameterSelector()
        {
            // Opens the parameter selector limited to SelectedDevice and remembers which row the
            // pick should land in; it relies on a row having been recorded by Event_MouseClick.
            // Show is non-modal, so the right-click fields can change while the form is open,
            // which is why the AddAt fields keep the row chosen now.
            List<DeviceClass> DeviceTypeReference = new List<DeviceClass>();
            DeviceTypeReference.Add(SelectedDevice);
            ParamSelectorForm PSF = new ParamSelectorForm(DeviceTypeReference,true);

            AddAtRowIndex = CurrentMouseOverRow.Index;
            AddAtRow = CurrentMouseOverRow;
            AddToGrid = CurrentMouseOverGrid;

            PSF.ParameterWasSelected = new ParamSelectorForm.ParameterWasSelectedDelegate(AddSelectedParam);
            PSF.Left = 630;
            PSF.Top = 180;
            PSF.Show();
        }

        private void AddSelectedParam(ParamSelectorForm SelectForm, ParameterClass SelectedParam, string DeviceType, DeviceClass Device)
        {
            // Called by the selector for each pick: points the target slot at the chosen parameter
            // with instance 1 and requests rebuilds of both grids.
            AssemblyClass ThisAssembly = AddAtRow.Tag as AssemblyClass;
            ThisAssembly.Class = SelectedParam.Class;
            ThisAssembly.Member = SelectedParam.Member;
            ThisAssembly.Instance = 1;
            ThisAssembly.Description = Protocol.ClassToString(SelectedParam.Class) + " : " + SelectedParam.Name;

            // Both flags are raised so AcceptChanges also takes in any other edited cells in both
            // grids. The slot set above is already in the model and its own cells are not
            // change-coloured, so AcceptChanges passes it by.
            ReadChangesMade = true;
            WriteChangesMade = true;

            AcceptChanges(dWRITE_INSTANCE);
            AcceptChanges(dREAD_INSTANCE);
            BuildReadGridNeeded = true;
            BuildWriteGridNeeded = true;

            // Moves the target to the next row so repeated picks fill consecutive slots. At the
            // last row it stays put: with 40 rows, a pick at index 38 moves it to 39, and a pick
            // at 39 leaves it there to be overwritten by the next pick.
            if (AddAtRowIndex < AddToGrid.Rows.Count - 1)
            {
                AddAtRowIndex++;
                AddAtRow = AddToGrid.Rows[AddAtRowIndex];
            }
        }

        /// <summary>
        /// Saves only the slot ids, not values: 40 entries for instance 1 followed by 40 for
        /// instance 2, each written as an AssemblySetup CMI parameter.
        /// </summary>
        public void SaveToFile(string Filename)
        {
            ParameterSetClass PSC = new ParameterSetClass();

            BuildUpParameterSet(PSC, WriteAssembly, dWRITE_INSTANCE);
            BuildUpParameterSet(PSC, ReadAssembly, dREAD_INSTANCE);

            PSC.SaveToFile(Filename);
        }

        private void BuildUpParameterSet(ParameterSetClass ParameterSet, List<AssemblyClass> Assembly, byte AssemblyInstance)
        {
            ParameterClass NewParam;

            foreach (AssemblyClass Asm in Assembly)
            {
                NewParam = new ParameterClass();
                NewParam.DataType = "CMI";
                NewParam.Class = Protocol.Classes.AssemblySetup;
                // The slot's own 1-based position becomes the member, matching the member
                // WriteToDevice sends it to, and the name is built from it, for example
                // AssemblySetup7 for member 7.
                NewParam.Member = Asm.MyAssemblyMemberIndex;
                NewParam.Name = "AssemblySetup" + NewParam.Member.ToString();
                NewParam.Instance = AssemblyInstance;
                NewParam.Access = "RW";
                NewParam.Value.CMI.Class = Asm.Class;
                NewParam.Value.CMI.Member = Asm.Member;
                NewParam.Value.CMI.Instance = Asm.Instance;
                ParameterSet.Parameters.Add(NewParam);    
            }
        }

        public void SpecialLoad()
        {
        }
    }
}
