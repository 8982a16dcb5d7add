/*
 * Builds an I/O mapping analysis for one controller, RmzDevice, inside a DataGridView. A chooser
 * grid of buttons picks an analysis. Each analysis fills Locations with the member numbers that
 * hold a bus, zone and instance triple, or a watch variable's zone, class, member and instance,
 * plus optional extra columns. RunAnalysis or RunWatchAnalysis then reads those members slot by
 * slot from OnLineParameterSet and fills Grid, and RunAnalysis also flags duplicate triples and
 * mappings on slots beyond NumberOfLoops. OnLineParameterSet is filled asynchronously:
 * LoadOnLineParameterSet queues read transactions on TransManagerRef, and the Read...Response
 * callbacks append parameters as replies arrive. The write methods parse edited cells back into
 * those parameters, queue WriteSingle transactions, reload the set and rerun the current analysis
 * on a four-second one-shot timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;




namespace Talvevan
{
    /// <summary>
    /// Holds the references the host wires in and the state shared between an analysis and its
    /// later refresh and write: Locations, CurrentProcessFunction, NumberOfLoops and the two
    /// parameter sets. Grid, ParameterSet, listboxMessageOutput and the device passed to WriteParam
    /// and CommitToNv are null-checked. The chooser grid, ShowAllLoops, TransManagerRef and
    /// RmzDevice are not, so they must be assigned before the paths that use them run.
    /// </summary>
    class AnalysisServiceClass
    {
        /// <summary>
        /// Fixed grid column positions. RunAnalysis shows the loop slot, location name, bus, zone,
        /// instance, bus type name and module name here. RunWatchAnalysis reuses columns 2 to 6 for
        /// zone, class, member, instance and watched value. The write methods read the cells back
        /// by these same indexes, so the layouts and the parsers must change together.
        /// </summary>
        public const int COL_LOOP = 0;
        public const int COL_ITEM = 1;
        public const int COL_BUS = 2;
        public const int COL_ZONE = 3;
        public const int COL_INSTANCE = 4;
        public const int COL_TYPE = 5;
        public const int COL_MODULE = 6;
        /// <summary>
        /// Index of the first option column. RunAnalysis deletes every column from here on before
        /// adding the current analysis's columns. Each analysis numbers its
        /// OptionColumnClass.ColumnIndex entries upward from this value, so both sides must add
        /// columns in the same order.
        /// </summary>
        public const int COL_FIRST_FLEX_COLUMN = 7;
        /// <summary>
        /// Tooltip put on every Bus cell by RunAnalysis. BusToName supplies the text shown in the
        /// Bus Type column for the same code.
        /// </summary>
        private const string BusTypeToolTip = "0=Off\r\n1=RM Backplane\r\n2=Legacy\r\n3=Modbus\r\n4=OpticalCard";
        public DataGridView Grid;
        public ParameterSetClass ParameterSet;
        public ParameterSetClass OnLineParameterSet;
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// The analysis routine that ran last. ScheduleRefresh replays it after writes and from
        /// RefreshData, so it decides which view comes back when a timer fires.
        /// </summary>
        private AnalysisHandler CurrentProcessFunction;
        public EnumsClass AllEnums;
        public ListBox listboxMessageOutput;
        public List<DeviceClass> DevicesRef;
        /// <summary>
        /// Slot count treated as in use. Each analysis overwrites it from the model name in
        /// DeviceName, and AlarmGroups forces it to 1. Slots above it are greyed, their non-zero
        /// buses are flagged, and ZeroUnusedZones clears their bus cells.
        /// </summary>
        public byte NumberOfLoops;
        /// <summary>
        /// Receives "GridViewRefresh" after the write methods have queued their writes and the
        /// reload; nothing in this class dequeues it.
        /// </summary>
        public Queue<string> ActionMessages;
        public DataGridView ActionChooserGrid;
        public TabControl Tabs;
        public CheckBox ShowAllLoops;
        public bool OffLineMode;
        /// <summary>
        /// Must be exactly "OnLine" or "OffLine". For any other text GetParameterSet returns null,
        /// and every analysis then leaves the grid as it was.
        /// </summary>
        public string OnLineOffLineMode = "OnLine";
        /// <summary>
        /// Set to "BZI" by the bus, zone and instance views and to "ZCMI" by the watch views;
        /// nothing in this class reads it.
        /// </summary>
        public string GridType = "";
        public string DeviceName;
        public DeviceClass RmzDevice;
        /// <summary>
        /// Decides how RunAnalysis and RunAlarmGroupAnalysis mark a duplicate triple. True gives a
        /// salmon row and a conflict message; false gives a yellow row and an also-maps message.
        /// Every analysis here sets it to true before building.
        /// </summary>
        public bool ConflictsAreErrors;
        /// <summary>
        /// Mapping definitions for the current analysis, rebuilt by each routine. Only the first
        /// entry's OptionColumns create grid columns, so the option column indexes of any later
        /// entry must fit that same layout.
        /// </summary>
        public List<LocationDefinitionClass> Locations;
        /// <summary>
        /// While true, Grid_CellValueChanged ignores changes, so values placed by the build code
        /// are not treated as user edits.
        /// </summary>
        public bool BuildingGrid;

        /// <summary>
        /// Defaults are four loops, conflicts treated as errors, an empty location list, and the
        /// enum tables that RunAnalysis uses for enum names in option columns. The UI references,
        /// TransManagerRef and RmzDevice still have to be set by the host.
        /// </summary>
        public AnalysisServiceClass()
        {
            NumberOfLoops = 4;
            ConflictsAreErrors = true;
            Locations = new List<LocationDefinitionClass>();
            AllEnums = new EnumsClass();
        }

        /// <summary>
        /// Fills the chooser with one labelled button row per analysis, plus blank separator rows.
        /// The row order is the contract with ActionChooserGrid_CellMouseClick, which dispatches by
        /// row index: 0 to 4 inputs, 5 blank, 6 to 13 digital, 14 blank, 15 to 19 analog outputs,
        /// 20 blank, 21 and 22 watch variables, 23 blank, 24 zero bus. Inserting or removing a row
        /// here shifts every later case there.
        /// </summary>
        public void Setup()
        {
            ActionChooserGrid.Rows.Clear();
            // Each call subscribes the click handler again. Setup therefore runs once per chooser
            // grid; after a second call each click would run its analysis twice.
            ActionChooserGrid.CellMouseClick += ActionChooserGrid_CellMouseClick;
            ActionChooserGrid.Tag = this;
            AddChooserRow("Control Sensor Inputs", "Refresh");
            AddChooserRow("Limit Inputs and Settings", "Refresh");
            AddChooserRow("Heater Current Sense", "Refresh");
            AddChooserRow("Direct Analog Inputs", "Refresh");
            AddChooserRow("Line Heating", "Refresh");

            // Blank separator row at index 5; the click handler has an empty case for it.
            ActionChooserGrid.Rows.Add();

            AddChooserRow("Heat Digital Outputs", "Refresh");
            AddChooserRow("Cool Digital Outputs", "Refresh");
            AddChooserRow("Alarm 1 Digital Outputs", "Refresh");
            AddChooserRow("Alarm 2 Digital Outputs", "Refresh");
            AddChooserRow("Direct Digital Inputs", "Refresh");
            AddChooserRow("Direct Digital Outputs", "Refresh");
            AddChooserRow("Alarm Groups", "Refresh");
            AddChooserRow("All Digital Outputs", "Refresh");

            ActionChooserGrid.Rows.Add();

            AddChooserRow("Heat Analog Outputs", "Refresh");
            AddChooserRow("Cool Analog Outputs", "Refresh");
            AddChooserRow("PV Retransmit Analog Outputs", "Refresh");
            AddChooserRow("Direct Analog Outputs", "Refresh");
            AddChooserRow("All Analog Outputs", "Refresh");

            ActionChooserGrid.Rows.Add();

            AddChooserRow("Watch Variable 1", "Refresh");
            AddChooserRow("Watch Variable 2", "Refresh");

            ActionChooserGrid.Rows.Add();

            AddChooserRow("Zero Bus on Unused Inputs", "Zero");
        }

        /// <summary>
        /// Adds a row with the label in column 0 and replaces column 1's cell with a button cell
        /// captioned ButtonName. The chooser grid needs at least two columns, and the click handler
        /// reacts only to column 1.
        /// </summary>
        private void AddChooserRow(string Name, string ButtonName)
        {
            int ndx = ActionChooserGrid.Rows.Add();
            DataGridViewRow row = ActionChooserGrid.Rows[ndx];
            row.Cells[0].Value = Name;
            DataGridViewButtonCell cell = new DataGridViewButtonCell();
            cell.Value = ButtonName;

            row.Cells[1] = cell;
         
        }

        /// <summary>
        /// Runs the analysis whose chooser row was clicked. Clicks outside column 1 are ignored. A
        /// header click arrives with RowIndex -1 and matches no case, and neither do the separator
        /// rows 5, 14, 20 and 23.
        /// </summary>
        private void ActionChooserGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex != 1) return;

            switch (e.RowIndex)
            {
                case 0: SensorInputs(); break;
                case 1: LimitInputs(); break;
                case 2: CurrentInputs(); break;
                case 3: AnalogDirectInputs(); break;
                case 4: LineHeating(); break;
                case 5: break;
                case 6: HeatDigitalOutputs(); break;
                case 7: CoolDigitalOutputs(); break;
                case 8: Alarm1Outputs(); break;
                case 9: Alarm2Outputs(); break;
                case 10: DirectDigitalIns(); break;
                case 11: DirectDigitalOuts(); break;
                case 12: AlarmGroups(); break;
                case 13: AllDigitals(); break;
                case 14: break;
                case 15: AnalogHeatOutputs(); break;
                case 16: AnalogCoolOutputs(); break;
                case 17: AnalogRetransmitOutputs(); break;
                case 18: AnalogDirectOutputs(); break;
                case 19: AllAnalogOutputs(); break;
                case 20: break;
                case 21: WatchVariable1(); break;
                case 22: WatchVariable2(); break;
                case 23: break;
                case 24: ZeroUnusedZones(); break;
            }
        }

        /// <summary>
        /// Maps a bus code to the text shown in the Bus Type column. Codes 0 to 5 have names and
        /// any other value shows "???". For example, a bus cell of 3 shows "Modbus SL-10".
        /// </summary>
        public string BusToName(byte Bus)
        {
            switch (Bus)
            {
                case 0: return "Off";
                case 1: return "RM Backplane";
                case 2: return "Standard Bus ST";
                case 3: return "Modbus SL-10";
                case 4: return "Optical";
                case 5: return "Digital";
            }

            return "???";
        }

        /// <summary>
        /// Names the module at a mapped zone for the Module column. Bus 0 gives an empty cell.
        /// Otherwise the zone is matched against each device's DeviceInfo.Zone; the bus value plays
        /// no part in the match. No match gives "Off Line", and a null device list gives "Devices
        /// Null".
        /// </summary>
        public string GetModuleName(byte Bus, byte Zone)
        {
            if (Bus == 0) return "";
            if (DevicesRef == null) return "Devices Null";

            foreach (DeviceClass Dev in DevicesRef)
            {
                // Only the zone is compared. If two devices report the same zone, the order of
                // DevicesRef decides which model number is shown.
                if (Dev.DeviceInfo.Zone == Zone)
                {
                    return Dev.DeviceInfo.ModelNumber;
                }
            }
            return "Off Line";
        }

        /// <summary>
        /// Queues reads of every parameter block the analyses use, for instances 1 to 48, on the
        /// transaction manager. It returns at once; the data arrives later through the callbacks.
        /// RmzDevice and TransManagerRef must be set, because none of the request methods check
        /// them.
        /// </summary>
        public void LoadOnLineParameterSet()
        {
            // A fresh set is created on every load. The callbacks add to whichever set this field
            // holds when they run, so replies that arrive after a new load go into the new set.
            OnLineParameterSet = new ParameterSetClass();

            // Instances 1 to 48 are read whatever the model's loop count, so slots past
            // NumberOfLoops exist in the set and can be shown greyed. Each loop queues 11
            // transactions (Request4001 queues four), 528 in all, and the alarm groups, which the
            // analysis reads from instance 1 only, one more.
            for (byte loop=1; loop<49; loop++)
            {
                Request2000(loop);
                Request3000(loop);
                Request4000(loop);
                Request4001(loop);
                Request4002(loop);
                Request6000(loop);
                Request7000(loop);
                Request8000(loop);
            }
            // Read for instance 1 only, which matches AlarmGroups, whose locations each scan a
            // single slot.
            RequestAlarmGroups(1);
        }

        /// <summary>
        /// The analysis has been performed already. No need to re-analyze, just update with RT values
        /// </summary>
        public void RefreshData()
        {
            // Queues the full reload and arms the four-second timer that replays the current
            // analysis. The rebuild uses whatever replies have arrived when the timer fires. If no
            // analysis has run yet, nothing is rebuilt, because ScheduleRefresh ignores a null
            // handler.
            LoadOnLineParameterSet();
            ScheduleRefresh(CurrentProcessFunction);
        }

        #region analysis requests

        /// <summary>
        /// Queues a whole-class read of one instance's input block. Every request method builds its
        /// transaction the same way: the device's zone as address, a CoE index of base plus 16 per
        /// instance, and routing for whichever transport the device has, the EtherCAT fixed address
        /// and the first Watbus connection. Replies go to the named callback, which appends to
        /// OnLineParameterSet.
        /// </summary>
        private void Request2000(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Coe2000Inputs;
            trans.ReadCallback = new Callback(Read2000Response);
            // Each instance owns a block of 16 indexes. For example, instance 3 gives 0x2000 + 2 *
            // 16 = 0x2020, and instance 48 gives 0x2000 + 47 * 16 = 0x22F0.
            trans.CoeIndex = (ushort)(0x2000 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            // The two transports are filled independently. A device with both gets both addresses;
            // one with neither is still queued with only the zone address.
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            // Only the first Watbus connection is used, so the list must hold at least one entry
            // whenever WatbusDevice is set.
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Output block for the same instance. Its replies share Read2000Response, which keeps
        /// REAL, byte and UINT points.
        /// </summary>
        private void Request3000(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Coe3000Outputs;
            trans.ReadCallback = new Callback(Read2000Response);
            trans.CoeIndex = (ushort)(0x3000 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Mapping block read for one instance. Read4000Response keeps only REAL and byte points
        /// from it.
        /// </summary>
        private void Request4000(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Coe4000Mapping;
            trans.ReadCallback = new Callback(Read4000Response);
            trans.CoeIndex = (ushort)(0x4000 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Queues four reads for one instance. The first reads the whole parameter class; the other
        /// three are single reads of the sensor filter time and of the control power scale high and
        /// low members. Each reply appends its own parameters, whichever read it comes from.
        /// </summary>
        private void Request4001(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Coe4001Parameters;
            trans.ReadCallback = new Callback(Read4001Response);
            trans.CoeIndex = (ushort)(0x4001 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);

            trans = new Transaction();
            trans.Command = "ReadSingle";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Coe4001Parameters;
            trans.Member = Protocol.Coe4001ConfigurationMembers.SensorFilterTime;
            trans.ReadCallback = new Callback(Read4001SingleResponse);
            trans.CoeIndex = (ushort)(0x4001 + (Instance - 1) * 16);
            // The sub-index equals the member number here. The response callbacks store the same
            // pairing as CoeSubIndex, and WriteParam later writes to that address.
            trans.CoeSubIndex = Protocol.Coe4001ConfigurationMembers.SensorFilterTime;
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);

            trans = new Transaction();
            trans.Command = "ReadSingle";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Coe4001Parameters;
            trans.Member = Protocol.Coe4001ConfigurationMembers.ControlPowerScaleHigh;
            trans.ReadCallback = new Callback(Read4001SingleResponse);
            trans.CoeIndex = (ushort)(0x4001 + (Instance - 1) * 16);
            trans.CoeSubIndex = Protocol.Coe4001ConfigurationMembers.ControlPowerScaleHigh;
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);

            trans = new Transaction();
            trans.Command = "ReadSingle";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Coe4001Parameters;
            trans.Member = Protocol.Coe4001ConfigurationMembers.ControlPowerScaleLow;
            trans.ReadCallback = new Callback(Read4001SingleResponse);
            trans.CoeIndex = (ushort)(0x4001 + (Instance - 1) * 16);
            trans.CoeSubIndex = Protocol.Coe4001ConfigurationMembers.ControlPowerScaleLow;
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Line heating parameters for one instance. Read4002Response keeps REAL, byte and UINT
        /// points.
        /// </summary>
        private void Request4002(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Coe4002LineHeatingParameters;
            trans.ReadCallback = new Callback(Read4002Response);
            trans.CoeIndex = (ushort)(0x4002 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// The alarm groups sit at offset 3 inside the instance's block, next to the 0x4000 to
        /// 0x4002 entries, so instance 1 reads index 0x4003. Replies go through Read2000Response
        /// like the input and output blocks.
        /// </summary>
        private void RequestAlarmGroups(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.AlarmGroups;
            trans.ReadCallback = new Callback(Read2000Response);
            trans.CoeIndex = (ushort)(0x4003 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Reads the 0x6000 input area. Replies go to Read6000Response, which Request7000 shares.
        /// </summary>
        private void Request6000(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Etg6000Inputs;
            trans.ReadCallback = new Callback(Read6000Response);
            trans.CoeIndex = (ushort)(0x6000 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }

        private void Request7000(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Etg7000Outputs;
            // The 0x7000 outputs share the 0x6000 callback, so both areas are converted with the
            // same type rules.
            trans.ReadCallback = new Callback(Read6000Response);
            trans.CoeIndex = (ushort)(0x7000 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Settings area. Read8000Response is the only callback that returns early on a reply
        /// without a point list.
        /// </summary>
        private void Request8000(byte Instance)
        {
            Transaction trans = new Transaction();
            trans.Command = "ReadClass";
            trans.Address = RmzDevice.DeviceInfo.Zone;
            trans.Instance = Instance;
            trans.Class = Protocol.Classes.Etg8000Settings;
            trans.ReadCallback = new Callback(Read8000Response);
            trans.CoeIndex = (ushort)(0x8000 + (Instance - 1) * 16);
            trans.Device = RmzDevice;
            trans.EcatDevice = RmzDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = RmzDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = RmzDevice.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = RmzDevice.WatbusConnections[0];
            TransManagerRef.QueueRequest(trans);
        }
      #endregion

        #region analysis responses
        /// <summary>
        /// Turns each point of a reply into a ParameterClass and appends it to OnLineParameterSet;
        /// nothing is deduplicated. CoeIndex comes from the request and CoeSubIndex from the
        /// point's member, so WriteParam can later address the same entry. Data type 8 is stored as
        /// REAL, 1 or 2 as USINT and 3 as UINT; other codes are appended with no DataType assigned
        /// here. The 0x2000, 0x3000 and alarm group reads use this callback.
        /// </summary>
        private void Read2000Response(Transaction Trans)
        {
            ParameterClass Param;
            foreach (CmiPoint point in Trans.PointsList)
            {
                Param = new ParameterClass();
                Param.Class = point.Class;
                Param.Member = point.Member;
                Param.CoeIndex = Trans.CoeIndex;
                Param.CoeSubIndex = point.Member;
                Param.Instance = point.Instance;

                // The DataType text decides which Value slot is filled here and the wire format
                // WriteParam sends later: REAL as Float, USINT as UByte and UINT as UWord.
                if (point.DataType == 8)
                {
                    Param.DataType = "REAL";
                    Param.Value.Float = point.FloatValue;
                }
                else if (point.DataType == 1 || point.DataType == 2)
                {
                    Param.DataType = "USINT";
                    Param.Value.Byte = point.ByteValue;
                }
                else if (point.DataType==3)
                {
                    Param.DataType = "UINT";
                    Param.Value.UInt16 = point.UInt16Value;
                }
                OnLineParameterSet.Parameters.Add(Param);
            }
        }

        /// <summary>
        /// Same conversion as Read2000Response but without the UINT case. A type 3 point in the
        /// mapping block is appended with no DataType set and no value copied.
        /// </summary>
        private void Read4000Response(Transaction Trans)
        {
            ParameterClass Param;
            foreach (CmiPoint point in Trans.PointsList)
            {
                Param = new ParameterClass();
                Param.Class = point.Class;
                Param.Member = point.Member;
                Param.CoeIndex = Trans.CoeIndex;
                Param.CoeSubIndex = point.Member;
                Param.Instance = point.Instance;

                if (point.DataType == 8)
                {
                    Param.DataType = "REAL";
                    Param.Value.Float = point.FloatValue;
                }
                else if (point.DataType == 1 || point.DataType == 2)
                {
                    Param.DataType = "USINT";
                    Param.Value.Byte = point.ByteValue;
                }
               
                OnLineParameterSet.Parameters.Add(Param);
            }
        }

        /// <summary>
        /// Handles the three single-member reads queued by Request4001, with the REAL and USINT
        /// conversion, appending one parameter per point.
        /// </summary>
        private void Read4001SingleResponse(Transaction Trans)
        {
            ParameterClass Param;
            foreach (CmiPoint point in Trans.PointsList)
            {
                Param = new ParameterClass();
                Param.Class = point.Class;
                Param.Member = point.Member;
                Param.CoeIndex = Trans.CoeIndex;
                Param.CoeSubIndex = point.Member;
                Param.Instance = point.Instance;

                if (point.DataType == 8)
                {
                    Param.DataType = "REAL";
                    Param.Value.Float = point.FloatValue;
                }
                else if (point.DataType == 1 || point.DataType == 2)
                {
                    Param.DataType = "USINT";
                    Param.Value.Byte = point.ByteValue;
                }
                OnLineParameterSet.Parameters.Add(Param);
            }
        }

        /// <summary>
        /// Whole-class reply for the 0x4001 block. Like Read4000Response it converts only REAL and
        /// USINT points.
        /// </summary>
        private void Read4001Response(Transaction Trans)
        {
            ParameterClass Param;
            foreach (CmiPoint point in Trans.PointsList)
            {
                Param = new ParameterClass();
                Param.Class = point.Class;
                Param.Member = point.Member;
                Param.CoeIndex = Trans.CoeIndex;
                Param.CoeSubIndex = point.Member;
                Param.Instance = point.Instance;

                if (point.DataType == 8)
                {
                    Param.DataType = "REAL";
                    Param.Value.Float = point.FloatValue;
                }
                else if (point.DataType == 1 || point.DataType == 2)
                {
                    Param.DataType = "USINT";
                    Param.Value.Byte = point.ByteValue;
                }
                OnLineParameterSet.Parameters.Add(Param);
            }
        }

        /// <summary>
        /// Line heating reply. It keeps REAL, USINT and UINT points, the same set as
        /// Read2000Response.
        /// </summary>
        private void Read4002Response(Transaction Trans)
        {
            ParameterClass Param;
            foreach (CmiPoint point in Trans.PointsList)
            {
                Param = new ParameterClass();
                Param.Class = point.Class;
                Param.Member = point.Member;
                Param.CoeIndex = Trans.CoeIndex;
                Param.CoeSubIndex = point.Member;
                Param.Instance = point.Instance;

                if (point.DataType == 8)
                {
                    Param.DataType = "REAL";
                    Param.Value.Float = point.FloatValue;
                }
                else if (point.DataType == 1 || point.DataType == 2)
                {
                    Param.DataType = "USINT";
                    Param.Value.Byte = point.ByteValue;
                }
                else if (point.DataType == 3)
                {
                    Param.DataType = "UINT";
                    Param.Value.UInt16 = point.UInt16Value;
                }
                OnLineParameterSet.Parameters.Add(Param);
            }
        }

        /// <summary>
        /// Shared by the 0x6000 and 0x7000 reads. It tests UINT before the byte types; the codes do
        /// not overlap, so this gives the same result as the order used elsewhere.
        /// </summary>
        private void Read6000Response(Transaction Trans)
        {
            ParameterClass Param;
            foreach (CmiPoint point in Trans.PointsList)
            {
                Param = new ParameterClass();
                Param.Class = point.Class;
                Param.Member = point.Member;
                Param.CoeIndex = Trans.CoeIndex;
                Param.CoeSubIndex = point.Member;
                Param.Instance = point.Instance;

                if (point.DataType == 8)
                {
                    Param.DataType = "REAL";
                    Param.Value.Float = point.FloatValue;
                }
                else if (point.DataType == 3)
                {
                    Param.DataType = "UINT";
                    Param.Value.UInt16 = point.UInt16Value;
                }
                else if (point.DataType == 1 || point.DataType == 2)
                {
                    Param.DataType = "USINT";
                    Param.Value.Byte = point.ByteValue;
                }

                OnLineParameterSet.Parameters.Add(Param);
            }
        }

        private void Read8000Response(Transaction Trans)
        {
            // A reply with a null point list is dropped here before any parameter is built.
            if (Trans.PointsList == null) return;

            ParameterClass Param;
            foreach (CmiPoint point in Trans.PointsList)
            {
                Param = new ParameterClass();
                Param.Class = point.Class;
                Param.Member = point.Member;
                Param.CoeIndex = Trans.CoeIndex;
                Param.CoeSubIndex = point.Member;
                Param.Instance = point.Instance;

                if (point.DataType == 8)
                {
                    Param.DataType = "REAL";
                    Param.Value.Float = point.FloatValue;
                }
                else if (point.DataType == 1 || point.DataType == 2)
                {
                    Param.DataType = "USINT";
                    Param.Value.Byte = point.ByteValue;
                }
                OnLineParameterSet.Parameters.Add(Param);
            }
         }
        #endregion

        /// <summary>
        /// Returns the parameter set of the first tab whose caption equals Name, or null if none
        /// matches. Every page in Tabs must be a ParameterTabControlClass, because the foreach
        /// casts each page and a plain TabPage throws InvalidCastException.
        /// </summary>
        private ParameterSetClass GetParameterSetFromTabName(string Name)
        {
            foreach (ParameterTabControlClass Control in  Tabs.TabPages)
            {
                if (Control.Text == Name) return Control.MyParameterSet;
            }
            return null;
        }

        /// <summary>
        /// The analysis function must select the source of the data based upon the two modes.
        /// OnLine -- the ParameterSet is in memory and only for the connected controller
        /// OffLine -- the ParameterSet is a listing of parameters within a file that defines the parameters that
        /// are to be configured in an offline controller
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="OnLineOffLine"></param>
        /// <returns></returns>
        private ParameterSetClass GetParameterSet(string Name, string OnLineOffLine)
        {
            // Only these exact strings are recognised. The comparison is ordinal and
            // case-sensitive, so "online" falls through to null.
            if (OnLineOffLine == "OnLine") return OnLineParameterSet;

            if (OnLineOffLine == "OffLine") return GetParameterSetFromTabName(Name);

            return null;
        }

        #region analysis routines
        /// <summary>
        /// Every analysis routine follows the same steps. It picks the parameter set for the mode,
        /// takes the loop count from the model name and rebuilds Locations with the member numbers
        /// that hold the bus, zone and instance bytes. It then adds option columns, stores itself
        /// in CurrentProcessFunction so refreshes replay it, and builds the grid. Here members 21
        /// to 23 give the heat output's triple, shown next to cycle time, high and low power scale,
        /// and a read-only heat power reading.
        /// </summary>
        private void HeatDigitalOutputs()
        {
            // Option column indexes start at 7 and follow the order in which the columns are
            // added, and RunAnalysis creates grid columns in that same order. Here CycleTime is 7,
            // HighPowerScale 8, LowPowerScale 9 and HeatPower 10.
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 21;
            Loc.ZoneMember = 22;
            Loc.InstanceMember = 23;
            Loc.ObjectName = "Heat Digital Output";

            if (ParameterSet != null)
            {
                OptionColumnClass Opt = new OptionColumnClass();
                // The lookup at instance 1 only serves as a template: RunAnalysis takes its Class
                // and Member and looks the parameter up again for each slot. If instance 1 is
                // missing, the result is null and that column stays empty on every row.
                Opt.Param = ParameterSet.FindParamViaCMI(0xE2, 26, 1);
                Opt.NumberOfColumns = 1;
                Opt.HeaderText.Add("CycleTime");
                Opt.ColumnIndex.Add(OptionColumn++);
                Loc.OptionColumns.Add(Opt);

                Opt = new OptionColumnClass();
                Opt.Param = ParameterSet.FindParamViaCMI(0xC3, 56, 1);
                Opt.NumberOfColumns = 1;
                Opt.HeaderText.Add("HighPowerScale");
                Opt.ColumnIndex.Add(OptionColumn++);
                Loc.OptionColumns.Add(Opt);

                Opt = new OptionColumnClass();
                Opt.Param = ParameterSet.FindParamViaCMI(0xC3, 57, 1);
                Opt.NumberOfColumns = 1;
                Opt.HeaderText.Add("LowPowerScale");
                Opt.ColumnIndex.Add(OptionColumn++);
                Loc.OptionColumns.Add(Opt);

                Opt = new OptionColumnClass();
                Opt.Param = ParameterSet.FindParamViaCMI(0xE0, 19, 1);
                Opt.NumberOfColumns = 1;
                Opt.HeaderText.Add("HeatPower");
                Opt.ColumnIndex.Add(OptionColumn++);
                // ReadOnly only stops editing in the grid. WriteChangedValues does not check it
                // and writes any option cell whose Tag holds a parameter.
                Opt.ReadOnly = true;
                Loc.OptionColumns.Add(Opt);
            }

            // Added even when ParameterSet is null. RunAnalysis then returns at once and leaves
            // the grid as it was.
            Locations.Add(Loc);
            CurrentProcessFunction = HeatDigitalOutputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            // RunAnalysis sets and clears BuildingGrid itself, so the flag is also correct for the
            // routines that do not set it here.
            BuildingGrid = true;
            RunAnalysis();
            BuildingGrid = false;
        }

        /// <summary>
        /// Members 40 to 42 hold the cool output triple. CycleTime goes in column 7 and the
        /// read-only CoolPower reading in column 8.
        /// </summary>
        private void CoolDigitalOutputs()
        {
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 40;
            Loc.ZoneMember = 41;
            Loc.InstanceMember = 42;
            Loc.ObjectName = "Cool Digital Output";
            CurrentProcessFunction = CoolDigitalOutputs;

            if (ParameterSet != null)
            {
                OptionColumnClass Opt = new OptionColumnClass();
                Opt.Param = ParameterSet.FindParamViaCMI(0xe2, 27, 1);
                Opt.NumberOfColumns = 1;
                Opt.HeaderText.Add("CycleTime");
                Opt.ColumnIndex.Add(OptionColumn++);
                Loc.OptionColumns.Add(Opt);

                Opt = new OptionColumnClass();
                Opt.Param = ParameterSet.FindParamViaCMI(0xe0, 20, 1);
                Opt.NumberOfColumns = 1;
                Opt.HeaderText.Add("CoolPower");
                Opt.ColumnIndex.Add(OptionColumn++);
                Opt.ReadOnly = true;
                Loc.OptionColumns.Add(Opt);
            }

            Locations.Add(Loc);
            CurrentProcessFunction = CoolDigitalOutputs;
            GridType = "BZI";
            ConflictsAreErrors=true;
            RunAnalysis();
        }

        /// <summary>
        /// Members 43 to 45, with no option columns, so only the seven fixed columns are shown.
        /// Alarm2Outputs below is the same with members 46 to 48.
        /// </summary>
        private void Alarm1Outputs()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 43;
            Loc.ZoneMember = 44;
            Loc.InstanceMember = 45;
            Loc.ObjectName = "Alarm 1 Output";
            Locations.Add(Loc);
            CurrentProcessFunction = Alarm1Outputs;
            GridType = "BZI";
            ConflictsAreErrors=true;
            RunAnalysis();
        }

        private void Alarm2Outputs()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 46;
            Loc.ZoneMember = 47;
            Loc.InstanceMember = 48;
            Loc.ObjectName = "Alarm 2 Output";
            Locations.Add(Loc);
            CurrentProcessFunction = Alarm2Outputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Members 53 to 55, with a read-only DigInValue column at index 7. The location is added
        /// to Locations before its option column is added; this works because the list holds the
        /// same object.
        /// </summary>
        private void DirectDigitalIns()
        {
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 53;
            Loc.ZoneMember = 54;
            Loc.InstanceMember = 55;
            Loc.ObjectName = "Direct Digital Ins";
            Locations.Add(Loc);

            if (ParameterSet != null)
            {
                OptionColumnClass Opt = new OptionColumnClass();
                Opt.Param = ParameterSet.FindParamViaCMI(0xe0, 25, 1);
                Opt.NumberOfColumns = 1;
                Opt.HeaderText.Add("DigInValue");
                Opt.ColumnIndex.Add(OptionColumn++);
                Opt.ReadOnly = true;
                Loc.OptionColumns.Add(Opt);
            }

            CurrentProcessFunction = DirectDigitalIns;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Members 56 to 58. The DigOutValue column at index 7 is editable, so a typed value is
        /// written back by WriteChangedValues.
        /// </summary>
        private void DirectDigitalOuts()
        {
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 56;
            Loc.ZoneMember = 57;
            Loc.InstanceMember = 58;
            Loc.ObjectName = "Direct Digital Outs";
            Locations.Add(Loc);

            if (ParameterSet != null)
            {
                OptionColumnClass Opt = new OptionColumnClass();
                Opt.Param = ParameterSet.FindParamViaCMI(0xe1, 20, 1);
                Opt.NumberOfColumns = 1;
                Opt.HeaderText.Add("DigOutValue");
                Opt.ColumnIndex.Add(OptionColumn++);
                Loc.OptionColumns.Add(Opt);
            }

            CurrentProcessFunction = DirectDigitalOuts;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Builds eight locations, one per alarm group, all in class 0xC4 and each scanning only
        /// slot 1. The triples sit four members apart, from 18, 19, 20 for group 1 up to 46, 47, 48
        /// for group 8. The conflict check therefore compares the eight groups with one another.
        /// </summary>
        private void AlarmGroups()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 18;
            Loc.ZoneMember = 19;
            Loc.InstanceMember = 20;
            Loc.ObjectName = "Alarm Group 1 Output";
            Loc.SlotScanRange = 1;
            Loc.Class = 0xc4;

            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 22;
            Loc.ZoneMember = 23;
            Loc.InstanceMember = 24;
            Loc.ObjectName = "Alarm Group 2 Output";
            Loc.SlotScanRange = 1;
            Loc.Class = 0xc4;
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 26;
            Loc.ZoneMember = 27;
            Loc.InstanceMember = 28;
            Loc.ObjectName = "Alarm Group 3 Output";
            Loc.SlotScanRange = 1;
            Loc.Class = 0xc4;
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 30;
            Loc.ZoneMember = 31;
            Loc.InstanceMember = 32;
            Loc.ObjectName = "Alarm Group 4 Output";
            Loc.SlotScanRange = 1;
            Loc.Class = 0xc4;
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 34;
            Loc.ZoneMember = 35;
            Loc.InstanceMember = 36;
            Loc.ObjectName = "Alarm Group 5 Output";
            Loc.SlotScanRange = 1;
            Loc.Class = 0xc4;
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 38;
            Loc.ZoneMember = 39;
            Loc.InstanceMember = 40;
            Loc.ObjectName = "Alarm Group 6 Output";
            Loc.SlotScanRange = 1;
            Loc.Class = 0xc4;
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 42;
            Loc.ZoneMember = 43;
            Loc.InstanceMember = 44;
            Loc.ObjectName = "Alarm Group 7 Output";
            Loc.SlotScanRange = 1;
            Loc.Class = 0xc4;
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 46;
            Loc.ZoneMember = 47;
            Loc.InstanceMember = 48;
            Loc.ObjectName = "Alarm Group 8 Output";
            Loc.SlotScanRange = 1;
            Loc.Class = 0xc4;
            Locations.Add(Loc);


            CurrentProcessFunction = AlarmGroups;
            GridType = "BZI";
            ConflictsAreErrors = true;
            // Set after the model-based count so that the single slot counts as in use and is
            // never greyed or hidden.
            NumberOfLoops = 1;
            RunAnalysis();
         }

        /// <summary>
        /// Puts heat, cool, alarm 1 and alarm 2 digital outputs into one grid with one row per loop
        /// each. The conflict check then catches two different output kinds mapped to the same bus,
        /// zone and instance. The grid holds those four locations and no option columns.
        /// </summary>
        private void AllDigitals()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();

            Loc.BusMember = 56;
            Loc.ZoneMember = 57;
            Loc.InstanceMember = 58;
            Loc.ObjectName = "All Digital";

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 21;
            Loc.ZoneMember = 22;
            Loc.InstanceMember = 23;
            Loc.ObjectName = "Heat Digital Out";
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 40;
            Loc.ZoneMember = 41;
            Loc.InstanceMember = 42;
            Loc.ObjectName = "Cool Digital Out";
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 43;
            Loc.ZoneMember = 44;
            Loc.InstanceMember = 45;
            Loc.ObjectName = "Alarm 1 Digital Out";
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 46;
            Loc.ZoneMember = 47;
            Loc.InstanceMember = 48;
            Loc.ObjectName = "Alarm 2 Digital Out";
            Locations.Add(Loc);

            CurrentProcessFunction = AllDigitals;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Members 24 to 26. Like the other analog output views below (cool 50 to 52, retransmit 37
        /// to 39, direct 62 to 64), it has no option columns.
        /// </summary>
        private void AnalogHeatOutputs()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 24;
            Loc.ZoneMember = 25;
            Loc.InstanceMember = 26;
            Loc.ObjectName = "Analog Heat Output";
            Locations.Add(Loc);
            CurrentProcessFunction = AnalogHeatOutputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        private void AnalogCoolOutputs()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 50;
            Loc.ZoneMember = 51;
            Loc.InstanceMember = 52;
            Loc.ObjectName = "Analog Cool Output";
            Locations.Add(Loc);
            CurrentProcessFunction = AnalogCoolOutputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        private void AnalogRetransmitOutputs()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 37;
            Loc.ZoneMember = 38;
            Loc.InstanceMember = 39;
            Loc.ObjectName = "Analog Retransmit Output";
            Locations.Add(Loc);
            CurrentProcessFunction = AnalogRetransmitOutputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        private void AnalogDirectOutputs()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 62;
            Loc.ZoneMember = 63;
            Loc.InstanceMember = 64;
            Loc.ObjectName = "Direct Analog Output";
            Locations.Add(Loc);
            CurrentProcessFunction = AnalogDirectOutputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Combines the four analog output triples in one grid. For example, if loop 1's heat
        /// output and loop 2's retransmit output share a bus, zone and instance, both rows are
        /// coloured as conflicts.
        /// </summary>
        private void AllAnalogOutputs()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 24;       
            Loc.ZoneMember = 25;       
            Loc.InstanceMember = 26;  
            Loc.ObjectName = "Heat Analog Out";
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 50;
            Loc.ZoneMember = 51;
            Loc.InstanceMember = 52;
            Loc.ObjectName = "Cool Analog Out";
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 37;
            Loc.ZoneMember = 38;
            Loc.InstanceMember = 39;
            Loc.ObjectName = "Retransmit Analog Out";
            Locations.Add(Loc);

            Loc = new LocationDefinitionClass();
            Loc.BusMember = 62;
            Loc.ZoneMember = 63;
            Loc.InstanceMember = 64;
            Loc.ObjectName = "Direct Analog Output";
            Locations.Add(Loc);

            CurrentProcessFunction = AllAnalogOutputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// A watch variable is a zone, class, member and instance address stored in members 33 to
        /// 36. The value read back for it lives in member 19 of class 192, which this view keeps in
        /// BusMember. RunWatchAnalysis uses its own column layout, and edits go back through
        /// WriteWatchChanges.
        /// </summary>
        private void WatchVariable1()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.ZoneMember = 33;
            Loc.ClassMember = 34;
            Loc.MemberMember = 35;
            Loc.InstanceMember = 36;
            Loc.BusMember = 19;
            Loc.ObjectName = "Watch Variable 1";
            Locations.Add(Loc);
            CurrentProcessFunction = WatchVariable1;
            GridType = "ZCMI";
            ConflictsAreErrors = true;
            RunWatchAnalysis();
         }

        /// <summary>
        /// Same layout as watch variable 1, with the address in members 69 to 72 and the value in
        /// member 34 of class 192.
        /// </summary>
        private void WatchVariable2()
        {
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.ZoneMember = 69;
            Loc.ClassMember = 70;
            Loc.MemberMember = 71;
            Loc.InstanceMember = 72;
            Loc.BusMember = 34;
            Loc.ObjectName = "Watch Variable 2";
            Locations.Add(Loc);
            CurrentProcessFunction = WatchVariable2;
            GridType = "ZCMI";
            ConflictsAreErrors = true;
            RunWatchAnalysis();
        }

         /// <summary>
         /// Sensor input view. Members 18 to 20 give the triple, followed by eight option groups in
         /// columns 7 to 16: Reading 7, Error 8, Sensor 9 and 10, TC_Type 11 and 12, FilterTime 13,
         /// PvBias 14, ScaleHigh 15 and ScaleLow 16.
         /// </summary>
         private void SensorInputs()
        {
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 18;

            if (Loc.BusMember == 4)
                Loc.ZoneMember = 16;
            else
                Loc.ZoneMember = 19;

            Loc.InstanceMember = 20;
            Loc.ObjectName = "Loop Sensor Inputs";
            CurrentProcessFunction = SensorInputs;
            GridType = "BZI";

            // Returns before Locations gets the entry, so Locations stays empty and the grid is
            // untouched. CurrentProcessFunction is already set, so a later refresh retries this
            // view.
            if (ParameterSet == null) return;

            OptionColumnClass Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe0, 17, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("Reading");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.ReadOnly = true;
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe0, 3, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("Error");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.ReadOnly = true;
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe2, 17, 1);
            // Two-column option. RunAnalysis shows the enum name in the first column and the raw
            // value in the second, and only the second can be edited.
            Opt.NumberOfColumns = 2;
            Opt.HeaderText.Add("Sensor");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.HeaderText.Add("Value");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe2, 18, 1);
            Opt.NumberOfColumns = 2;
            Opt.HeaderText.Add("TC_Type");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.HeaderText.Add("Value");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc3, 58, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("FilterTime");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe2, 35, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("PvBias");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);


            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe2, 24, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("ScaleHigh");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe2, 25, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("ScaleLow");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            // The location is added only after all its option columns exist, so RunAnalysis never
            // sees a partly built entry.
            Locations.Add(Loc);
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Members 27 to 29, with eight option groups spanning columns 7 to 18. The Sensor, TC_Type
        /// and LimitType groups each take a name column and a raw value column.
        /// </summary>
        private void LimitInputs()
        {
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 27;
            Loc.ZoneMember = 28;
            Loc.InstanceMember = 29;
            Loc.ObjectName = "Limit Inputs and Settings";

            // Returns before CurrentProcessFunction changes, but after Locations has been cleared,
            // so a later refresh replays the previous view.
            if (ParameterSet == null) return;

            OptionColumnClass Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc0, 20, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("Reading");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.ReadOnly = true;
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc0, 1, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("Error");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.ReadOnly = true;
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc3, 30, 1);
            Opt.NumberOfColumns = 2;
            Opt.HeaderText.Add("Sensor");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.HeaderText.Add("Value");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc3, 31, 1);
            Opt.NumberOfColumns = 2;
            Opt.HeaderText.Add("TC_Type");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.HeaderText.Add("Value");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc3, 21, 1);
            Opt.NumberOfColumns = 2;
            Opt.HeaderText.Add("LimitType");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.HeaderText.Add("Value");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc3, 23, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("HighSP");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe2, 52, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("OverTemp");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xe0, 24, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("State");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.ReadOnly = true;
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc1, 17, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("Clear");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);
            Locations.Add(Loc);
            CurrentProcessFunction = LimitInputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Members 30 to 32, with one read-only Measured Current column at index 7.
        /// </summary>
        private void CurrentInputs()
        {
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 30;
            Loc.ZoneMember = 31;
            Loc.InstanceMember = 32;
            Loc.ObjectName = "Current Sense Inputs";

            if (ParameterSet == null) return;

            OptionColumnClass Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc0, 24, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("Measured Current");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.ReadOnly = true;
            Loc.OptionColumns.Add(Opt);

            Locations.Add(Loc);
            CurrentProcessFunction = CurrentInputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Members 65 to 67. InitialState takes columns 7 and 8 as name and value, then come
        /// HiPowerScale 9, FaultEnables 10 and WarningEnables 11.
        /// </summary>
        private void LineHeating()
        {
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 65;
            Loc.ZoneMember = 66;
            Loc.InstanceMember = 67;
            Loc.ObjectName = "Line Heating";

            if (ParameterSet == null) return;

            OptionColumnClass Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc6, 17, 1);
            Opt.NumberOfColumns = 2;
            Opt.HeaderText.Add("InitialState");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.HeaderText.Add("Value");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc6, 18, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("HiPowerScale");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc6, 37, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("FaultEnables");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc6, 38, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("WarningEnables");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Locations.Add(Loc);
            CurrentProcessFunction = LineHeating;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Members 59 to 61, with Reading in 7, Sensor in 8 and 9, and TcType in 10 and 11.
        /// </summary>
        private void AnalogDirectInputs()
        {
            int OptionColumn = COL_FIRST_FLEX_COLUMN;
            ParameterSet = GetParameterSet(DeviceName, OnLineOffLineMode);
            NumberOfLoops = DeviceAnalyzer.ModelNumberToLoops(DeviceName);
            Locations.Clear();
            LocationDefinitionClass Loc = new LocationDefinitionClass();
            Loc.BusMember = 59;
            Loc.ZoneMember = 60;
            Loc.InstanceMember = 61;
            Loc.ObjectName = "Direct Analog Inputs";

            if (ParameterSet == null) return;

            OptionColumnClass Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc0, 22, 1);
            Opt.NumberOfColumns = 1;
            Opt.HeaderText.Add("Reading");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.ReadOnly = true;
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc3, 50, 1);
            Opt.NumberOfColumns = 2;
            Opt.HeaderText.Add("Sensor");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.HeaderText.Add("Value");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Opt = new OptionColumnClass();
            Opt.Param = ParameterSet.FindParamViaCMI(0xc3, 51, 1);
            Opt.NumberOfColumns = 2;
            Opt.HeaderText.Add("TcType");
            Opt.ColumnIndex.Add(OptionColumn++);
            Opt.HeaderText.Add("Value");
            Opt.ColumnIndex.Add(OptionColumn++);
            Loc.OptionColumns.Add(Opt);

            Locations.Add(Loc);
            CurrentProcessFunction = AnalogDirectInputs;
            GridType = "BZI";
            ConflictsAreErrors = true;
            RunAnalysis();
        }

        /// <summary>
        /// Sets the bus cell to 0 on every row whose loop number exceeds NumberOfLoops, hidden rows
        /// included. It only edits the grid; the device changes when WriteChangedValues writes the
        /// rows. For example, with NumberOfLoops 4, rows for loop 5 and up get bus 0 and loops 1 to
        /// 4 keep theirs.
        /// </summary>
        public void ZeroUnusedZones()
        {
            foreach (DataGridViewRow gridrow in Grid.Rows)
            {
                // The loop cell must hold an integer string, as the build methods write it.
                // BuildingGrid is false here, so each change also goes through
                // Grid_CellValueChanged.
                if (Int32.Parse(gridrow.Cells[COL_LOOP].Value.ToString()) > NumberOfLoops)
                {
                    gridrow.Cells[COL_BUS].Value = 0;
                }
            }
        }   

        #endregion

        #region Analysis Runs

        /// <summary>
        /// Rebuilds Grid from Locations. It removes old option columns, restores the fixed headers
        /// and adds the option columns. It then adds one row per location and slot whose bus member
        /// is found, fills fixed and option cells, greys slots beyond NumberOfLoops and flags
        /// duplicate triples. Finally it hides grey rows when ShowAllLoops is unchecked and sizes
        /// columns to their text. Values come from OnLineParameterSet in either mode; ParameterSet
        /// only gates the run and supplies the option column templates.
        /// </summary>
        public void RunAnalysis()
        {
            byte slot;
            ParameterClass param;
            DataGridViewRow workingrow;
            byte loop;
            bool SeenNonZeroUnused = false;
            int RowsInserted = 0;

            // Without a grid or a parameter set nothing changes, not even the old rows or
            // BuildingGrid.
            if ((Grid == null) || (ParameterSet == null)) return;

            BuildingGrid = true;
            Grid.Rows.Clear();
            Grid.CellValueChanged += Grid_CellValueChanged;
            Grid.CellValidating += Grid_CellValidating;

            if (listboxMessageOutput != null) listboxMessageOutput.Items.Clear();
            ParameterSetClass ParamSet = OnLineParameterSet;

            // delete custom columns
            Font ColumnFont = new Font("Arial", 9);
            // A 1x1 bitmap supplies a Graphics object, used only to measure text for the column
            // widths at the end.
            Bitmap bmp = new Bitmap(1, 1);
            Graphics graph = Graphics.FromImage(bmp);
            
            // Removes every option column from index 7 onward, so columns left over from another
            // view never mix with this one's.
            while (Grid.Columns.Count > COL_FIRST_FLEX_COLUMN)
            {
                Grid.Columns.RemoveAt(COL_FIRST_FLEX_COLUMN);
            }

            // reset the column headers for fixed columns in case they've been manually adjusted
            Grid.Columns[COL_BUS].HeaderText = "Bus";
            Grid.Columns[COL_ZONE].HeaderText = "Zone (Address)";
            Grid.Columns[COL_INSTANCE].HeaderText = "I/O Number (Instance)";
            Grid.Columns[COL_TYPE].HeaderText = "Bus Type";
            // Bus Type is derived from the bus code, so it is not editable here; RunWatchAnalysis
            // reopens it for the watch instance.
            Grid.Columns[COL_TYPE].ReadOnly = true;

            Grid.Columns[COL_MODULE].HeaderText = "Module";
            
            int numcolumns = 6;

            // insert column headers
            foreach (OptionColumnClass Column in Locations[0].OptionColumns)
            {
                // Only Locations[0] defines the option columns, in the order its entries and
                // header texts were added, which matches the ColumnIndex values they carry.
                // Locations must not be empty here; each routine that reaches RunAnalysis has
                // added at least one entry.
                foreach (string header in Column.HeaderText)
                {
                    DataGridViewTextBoxColumn newcol = new DataGridViewTextBoxColumn();
                    newcol.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    newcol.DefaultCellStyle.Font = ColumnFont;
                    newcol.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    newcol.HeaderCell.Style.Font = ColumnFont;
                    newcol.HeaderText = header;
                    Grid.Columns.Add(newcol);
                    ++numcolumns;
                }
            }

            foreach (LocationDefinitionClass Loc in Locations)
            {
                slot = 1;
                // Slots run from 1 to the location's SlotScanRange, one row each, and the slot
                // number is used as the instance in every lookup.
                for (; slot <= Loc.SlotScanRange; ++slot)
                {      
                    // Counted before the bus lookup, so a skipped slot still raises RowsInserted,
                    // and the later loops guard each index against Grid.Rows.Count. For example,
                    // eight slots with slots 6 to 8 missing give RowsInserted 8 but five rows, and
                    // indexes 5 to 7 are skipped.
                    RowsInserted++;
                    param = ParamSet.FindParamViaCMI(Loc.Class, Loc.BusMember, slot);

                    // No bus parameter means no row for that slot, for example before the read for
                    // that instance has replied. The zone and instance lookups below assume those
                    // members exist once the bus does.
                    if (param == null)
                    {
                        continue;
                    }
                    // The triple is also stored on the shared location object. Each slot
                    // overwrites it, so after the loop it holds the last slot's values.
                    Loc.BusValue = param.Value.Byte;
                    param = ParamSet.FindParamViaCMI(Loc.Class, Loc.ZoneMember, slot);
                    Loc.ZoneValue = param.Value.Byte;
                    param = ParamSet.FindParamViaCMI(Loc.Class, Loc.InstanceMember, slot);
                    Loc.InstanceValue = param.Value.Byte;

                    // Rows.Add returns the new row's index, and the row is fetched by that index
                    // so its cells can be set.
                    workingrow = Grid.Rows[Grid.Rows.Add()];
                    // Tag links the row back to its location. WriteChangedValues and
                    // WriteWatchChanges cast it back to find the member numbers to write.
                    workingrow.Tag = Loc;
                    workingrow.Cells[COL_LOOP].Value = slot.ToString();
                    workingrow.Cells[COL_ITEM].Value = Loc.ObjectName;
                    workingrow.Cells[COL_BUS].Value = Loc.BusValue.ToString();
                    workingrow.Cells[COL_BUS].ToolTipText = BusTypeToolTip;

                    workingrow.Cells[COL_ZONE].Value = Loc.ZoneValue.ToString();
                    workingrow.Cells[COL_INSTANCE].Value = Loc.InstanceValue.ToString();
                    workingrow.Cells[COL_TYPE].Value = BusToName(Loc.BusValue);
                    // The module is looked up by zone, and only when the bus is non-zero.
                    workingrow.Cells[COL_MODULE].Value = GetModuleName(Loc.BusValue, Loc.ZoneValue);
                    
                    foreach (OptionColumnClass Opt in Loc.OptionColumns)
                    {
                        if (Opt.Param != null)
                        {
                            // Looks up the template's class and member at this slot's instance. A
                            // missing parameter leaves the option cells of this row empty.
                            param = ParamSet.FindParamViaCMI(Opt.Param.Class, Opt.Param.Member, slot);
                            if (param == null) continue;
                            // Attaches the enum dictionary for this class and member to the
                            // parameter before its text is read for the cell.
                            param.Value.Enums = AllEnums.GetDictionary(param.Class, param.Member);
                       
                            // In a two-column option, column one shows the enum name for the
                            // value, has a tooltip listing all names and is never editable; column
                            // two shows the value text and carries the parameter in its Tag for
                            // writing. A single column shows the value text with the same Tag.
                            if (Opt.NumberOfColumns > 1)
                            {
                                workingrow.Cells[Opt.ColumnIndex[0]].Value = AllEnums.Lookup(param.Class, param.Member, param.Value.Enum);
                                workingrow.Cells[Opt.ColumnIndex[0]].ToolTipText = AllEnums.AllAsString(param.Class, param.Member);
                                workingrow.Cells[Opt.ColumnIndex[0]].ReadOnly= true;
                                workingrow.Cells[Opt.ColumnIndex[1]].Value = param.Value.String;
                                workingrow.Cells[Opt.ColumnIndex[1]].Tag = param;
                                workingrow.Cells[Opt.ColumnIndex[1]].ReadOnly = Opt.ReadOnly;
                            }

                            else
                            {
                                workingrow.Cells[Opt.ColumnIndex[0]].Value = param.Value.String;
                                workingrow.Cells[Opt.ColumnIndex[0]].Tag = param;
                                workingrow.Cells[Opt.ColumnIndex[0]].ReadOnly = Opt.ReadOnly;
                            }
                        }
                    }

                    // Slots beyond the model's loop count are greyed. A non-zero bus there is
                    // flagged yellow and triggers the warning below. For example, NumberOfLoops 4
                    // and slot 6 with bus 2 give a grey row with a yellow bus cell.
                    if (slot > NumberOfLoops)
                    {
                        workingrow.DefaultCellStyle.BackColor = Color.LightGray;

                        if (workingrow.Cells[COL_BUS].Value.ToString() != "0")
                        {
                            workingrow.Cells[COL_BUS].Style.BackColor = Color.Yellow;
                            SeenNonZeroUnused = true;
                        }
                    }
                }
            }

            // Compares every row with every other row by the text of bus, zone and instance. Rows
            // with bus 0 are never matched. Each pair is found from both sides, so both rows are
            // coloured and two messages are written. For example, loops 1 and 3 both at bus 1,
            // zone 2, instance 5 give two salmon rows and two conflict lines.
            for (loop = 0; loop < RowsInserted; ++loop)
            {
                if (loop >= Grid.Rows.Count) continue; // hang protection

                DataGridViewRow row = Grid.Rows[loop];
                for (byte row2=0; row2 < RowsInserted; ++row2)
                {
                    if (row2 == loop)  // don't compare to self
                        continue;

                    if (row2 >= Grid.Rows.Count)
                        continue;  // hang protection

                    if (row.Cells[COL_BUS].Value.ToString() == "0")     // there is no internal mapping yet, just a default definition
                        continue;

                    DataGridViewRow row2ptr = Grid.Rows[row2];
                    // The values are compared as text. Cells filled by the build hold plain
                    // numbers from ToString, but a typed "01" would not match "1".
                    if ((row.Cells[COL_BUS].Value.ToString() == row2ptr.Cells[COL_BUS].Value.ToString()) &&
                        (row.Cells[COL_ZONE].Value.ToString() == row2ptr.Cells[COL_ZONE].Value.ToString()) &&
                        (row.Cells[COL_INSTANCE].Value.ToString() == row2ptr.Cells[COL_INSTANCE].Value.ToString()))
                    {
                        if (ConflictsAreErrors)
                        {
                            // Replacing the row colour also replaces the LightGray set above. A
                            // conflicting slot beyond NumberOfLoops therefore stays visible even
                            // when grey rows are hidden.
                            row.DefaultCellStyle.BackColor = Color.Salmon;
                            if (listboxMessageOutput != null) listboxMessageOutput.Items.Add("Loop " + row.Cells[COL_LOOP].Value.ToString() + " " + row.Cells[COL_ITEM].Value.ToString() + " conflicts with Loop " + row2ptr.Cells[COL_LOOP].Value.ToString() + " " + row2ptr.Cells[COL_ITEM].Value.ToString());
                        }
                        else
                        {
                            row.DefaultCellStyle.BackColor = Color.Yellow;
                            if (listboxMessageOutput != null) listboxMessageOutput.Items.Add("Loop " + row.Cells[COL_LOOP].Value.ToString() + " also maps to Loop " + row2ptr.Cells[COL_LOOP].Value.ToString());
                        }
                    }
                }
            }


            

            if (!ShowAllLoops.Checked)
            {
                loop = 0;
                for (; loop < RowsInserted; ++loop)
                {
                    if (loop >= Grid.Rows.Count) continue;  // hang protection

                    DataGridViewRow row = Grid.Rows[loop];
                    // Hiding depends on the LightGray row colour alone; it is the only marker of
                    // an unused slot at this point.
                    if (row.DefaultCellStyle.BackColor == Color.LightGray)
                    {
                        row.Visible = false;
                    }
                }
            }

            // A single summary line follows the conflict messages, however many unused slots were
            // flagged.
            if (SeenNonZeroUnused)
            {
                if (listboxMessageOutput != null) listboxMessageOutput.Items.Add("WARNING: Unused Loops mapped");
            }

            // resize columns to  fit

            foreach (DataGridViewColumn col in Grid.Columns)
            {
                // Columns 0 to 4 keep their width. Bus Type, Module and every option column are
                // sized to the widest header or cell text measured in Arial 9, plus 5 pixels.
                if (col.Index < 5) continue;  // don't resize fixed columns

                SizeF headersize = graph.MeasureString(col.HeaderText, ColumnFont);
                int maxwidth = (int)headersize.Width;
                foreach (DataGridViewRow row in Grid.Rows)
                {
                    if (row.Cells[col.Index].Value != null)
                    {
                        headersize = graph.MeasureString(row.Cells[col.Index].Value.ToString(), ColumnFont);
                        if (headersize.Width > maxwidth)
                            maxwidth = (int) headersize.Width;
                    }
                }
                col.Width = maxwidth + 5;
            }


            // Cleared only at the end, so none of the cell writes above count as edits.
            BuildingGrid = false;

        }

        /// <summary>
        /// Watch-variable form of RunAnalysis. It relabels fixed columns 2 to 6 as Zone, Class,
        /// Member, Instance and Value and fills them from the location's four address members and
        /// the float read from class 192. It runs no conflict check; grey rows and hiding work as
        /// in RunAnalysis.
        /// </summary>
        public void RunWatchAnalysis()
        {
            byte slot;
            ParameterClass param ;
            DataGridViewRow workingrow;
            byte loop;
            bool SeenNonZeroUnused = false;
            int RowsInserted = 0;

            if ((Grid == null) || (ParameterSet == null)) return;

            BuildingGrid = true;
            Grid.Rows.Clear();
            Grid.CellValueChanged += Grid_CellValueChanged;
            Grid.CellValidating += Grid_CellValidating;

            if (listboxMessageOutput != null) listboxMessageOutput.Items.Clear();
            ParameterSetClass ParamSet = OnLineParameterSet;

            // delete custom columns
            Font ColumnFont = new Font("Arial", 9);
            Bitmap bmp = new Bitmap(1, 1);
            Graphics graph = Graphics.FromImage(bmp);
            while (Grid.Columns.Count > COL_FIRST_FLEX_COLUMN)
            {
                Grid.Columns.RemoveAt(COL_FIRST_FLEX_COLUMN);
            }

            // reset the column headers for fixed columns in case they've been manually adjusted
            Grid.Columns[COL_BUS].HeaderText = "Zone";
            Grid.Columns[COL_ZONE].HeaderText = "Class";
            Grid.Columns[COL_INSTANCE].HeaderText = "Member";
            Grid.Columns[COL_TYPE].HeaderText = "Instance";
            // The Instance value lives in the Bus Type column here, so that column is made
            // editable; RunAnalysis sets it read-only again.
            Grid.Columns[COL_TYPE].ReadOnly = false;
            Grid.Columns[COL_MODULE].HeaderText = "Value";

            int numcolumns = 6;

            // insert column headers
            foreach (OptionColumnClass Column in Locations[0].OptionColumns)
            {
                foreach (string header in Column.HeaderText)
                {
                    DataGridViewTextBoxColumn newcol = new DataGridViewTextBoxColumn();
                    newcol.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    newcol.DefaultCellStyle.Font = ColumnFont;
                    newcol.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    newcol.HeaderCell.Style.Font = ColumnFont;
                    newcol.HeaderText = header;
                    Grid.Columns.Add(newcol);
                    ++numcolumns;
                }
            }

            float WatchValue;

            foreach (LocationDefinitionClass Loc in Locations)
            {
                slot = 1;
                for (; slot <= Loc.SlotScanRange; ++slot)
                {
                    RowsInserted++;
                    // The zone member is the presence test. The other three address members and
                    // the value are then expected to exist for the slot.
                    param = ParamSet.FindParamViaCMI(Loc.Class, Loc.ZoneMember, slot);
                    if (param == null) continue;

                    Loc.ZoneValue = param.Value.Byte;
                    param = ParamSet.FindParamViaCMI(Loc.Class, Loc.ClassMember, slot);
                    Loc.ClassValue = param.Value.Byte;
                    param = ParamSet.FindParamViaCMI(Loc.Class, Loc.MemberMember, slot);
                    Loc.MemberValue = param.Value.Byte;
                    param = ParamSet.FindParamViaCMI(Loc.Class, Loc.InstanceMember, slot);
                    Loc.InstanceValue = param.Value.Byte;

                    // Class 192 is written in decimal here; it is the same 0xC0 class used by the
                    // limit and direct input readings.
                    param = ParamSet.FindParamViaCMI(192, Loc.BusMember, slot);
                    WatchValue = param.Value.Float;

                    workingrow = Grid.Rows[Grid.Rows.Add()];
                    workingrow.Tag = Loc;
                    workingrow.Cells[COL_LOOP].Value = slot.ToString();
                    workingrow.Cells[COL_ITEM].Value = Loc.ObjectName;
                    workingrow.Cells[COL_BUS].Value = Loc.ZoneValue.ToString();
                    workingrow.Cells[COL_ZONE].Value = Loc.ClassValue.ToString();
                    workingrow.Cells[COL_INSTANCE].Value = Loc.MemberValue.ToString();
                    workingrow.Cells[COL_TYPE].Value = Loc.InstanceValue.ToString();
                    workingrow.Cells[COL_MODULE].Value = WatchValue.ToString();
 
                    // With the zone in COL_BUS, a yellow cell here marks a non-zero watch zone on
                    // an unused slot. This view writes no warning line for it.
                    if (slot > NumberOfLoops)
                    {
                        workingrow.DefaultCellStyle.BackColor = Color.LightGray;

                        if (workingrow.Cells[COL_BUS].Value.ToString() != "0")
                        {
                            workingrow.Cells[COL_BUS].Style.BackColor = Color.Yellow;
                            SeenNonZeroUnused = true;
                        }
                    }
                }
            }
 
           
            if (!ShowAllLoops.Checked)
            {
                loop = 0;
                for (; loop < RowsInserted; ++loop)
                {
                    if (loop >= Grid.Rows.Count) continue;  // hang protection

                    DataGridViewRow row = Grid.Rows[loop];
                    if (row.DefaultCellStyle.BackColor == Color.LightGray)
                    {
                        row.Visible = false;
                    }
                }
            }


            // resize columns to  fit

            foreach (DataGridViewColumn col in Grid.Columns)
            {
                if (col.Index < 5) continue;  // don't resize fixed columns

                SizeF headersize = graph.MeasureString(col.HeaderText, ColumnFont);
                int maxwidth = (int)headersize.Width;
                foreach (DataGridViewRow row in Grid.Rows)
                {
                    if (row.Cells[col.Index].Value != null)
                    {
                        headersize = graph.MeasureString(row.Cells[col.Index].Value.ToString(), ColumnFont);
                        if (headersize.Width > maxwidth)
                            maxwidth = (int)headersize.Width;
                    }
                }
                col.Width = maxwidth + 5;
            }


            BuildingGrid = false;
        }

        /// <summary>
        /// Simpler alarm-group build for class 0xC4. It adds one row per location and slot, with no
        /// option columns, no column reset or sizing, no hiding and no row Tag, which
        /// WriteChangedValues needs. It then runs the same two-sided conflict check as RunAnalysis.
        /// </summary>
        public void RunAlarmGroupAnalysis()
        {
            byte slot;
            ParameterClass param;
            DataGridViewRow workingrow;
            byte loop;
            bool SeenNonZeroUnused = false;
            int RowsInserted = 0;

            if ((Grid == null) || (ParameterSet == null)) return;

            BuildingGrid = true;
            Grid.Rows.Clear();

            if (listboxMessageOutput != null) listboxMessageOutput.Items.Clear();
            ParameterSetClass ParamSet = OnLineParameterSet;

            foreach (LocationDefinitionClass Loc in Locations)
            {
                slot = 1;
                for (; slot <= Loc.SlotScanRange; ++slot)
                {
                    RowsInserted++;
                    // These lookups are not null-checked, so each slot's three members must
                    // already be in OnLineParameterSet.
                    param = ParamSet.FindParamViaCMI(0xc4, Loc.BusMember, slot);
                    Loc.BusValue = param.Value.Byte;
                    param = ParamSet.FindParamViaCMI(0xc4, Loc.ZoneMember, slot);
                    Loc.ZoneValue = param.Value.Byte;
                    param = ParamSet.FindParamViaCMI(0xc4, Loc.InstanceMember, slot);
                    Loc.InstanceValue = param.Value.Byte;
                    
                    workingrow = Grid.Rows[Grid.Rows.Add()];
                    workingrow.Cells[COL_LOOP].Value = slot.ToString();
                    workingrow.Cells[COL_ITEM].Value = Loc.ObjectName;
                    workingrow.Cells[COL_BUS].Value = Loc.BusValue.ToString();
                    workingrow.Cells[COL_ZONE].Value = Loc.ZoneValue.ToString();
                    workingrow.Cells[COL_INSTANCE].Value = Loc.InstanceValue.ToString();
                    workingrow.Cells[COL_TYPE].Value = BusToName(Loc.BusValue);
                    workingrow.Cells[COL_MODULE].Value = GetModuleName(Loc.BusValue, Loc.ZoneValue);
                  
                    if (slot > NumberOfLoops)
                    {
                        workingrow.DefaultCellStyle.BackColor = Color.LightGray;

                        if (workingrow.Cells[COL_BUS].Value.ToString() != "0")
                        {
                            workingrow.Cells[COL_BUS].Style.BackColor = Color.Yellow;
                            SeenNonZeroUnused = true;
                        }
                    }
                }
            }

            // Rows are indexed here without the guard RunAnalysis uses. Every counted slot adds a
            // row in this method, so the indexes always exist.
            for (loop = 0; loop < RowsInserted; ++loop)
            {
                DataGridViewRow row = Grid.Rows[loop];
                for (byte row2=0; row2 < RowsInserted; ++row2)
                {
                    if (row2 == loop)  // don't compare to self
                        continue;
                    if (row.Cells[COL_BUS].Value.ToString() == "0")     // there is no internal mapping yet, just a default definition
                        continue;

                    DataGridViewRow row2ptr = Grid.Rows[row2];
                    if ((row.Cells[COL_BUS].Value.ToString() == row2ptr.Cells[COL_BUS].Value.ToString()) &&
                        (row.Cells[COL_ZONE].Value.ToString() == row2ptr.Cells[COL_ZONE].Value.ToString()) &&
                        (row.Cells[COL_INSTANCE].Value.ToString() == row2ptr.Cells[COL_INSTANCE].Value.ToString()))
                    {
                        if (ConflictsAreErrors)
                        {
                            row.DefaultCellStyle.BackColor = Color.Salmon;
                            if (listboxMessageOutput != null) listboxMessageOutput.Items.Add("Loop " + row.Cells[COL_LOOP].Value.ToString() + " " + row.Cells[COL_ITEM].Value.ToString() + " conflicts with Loop " + row2ptr.Cells[COL_LOOP].Value.ToString() + " " + row2ptr.Cells[COL_ITEM].Value.ToString());
                        }
                        else
                        {
                            row.DefaultCellStyle.BackColor = Color.Yellow;
                            if (listboxMessageOutput != null) listboxMessageOutput.Items.Add("Loop " + row.Cells[COL_LOOP].Value.ToString() + " also maps to Loop " + row2ptr.Cells[COL_LOOP].Value.ToString());
                        }
                    }
                }
            }


            if (SeenNonZeroUnused)
            {
                if (listboxMessageOutput != null) listboxMessageOutput.Items.Add("WARNING: Unused Loops mapped");
            }

            BuildingGrid = false;
        }

        #endregion

        #region write changes

        /// <summary>
        /// Write the changed value in each cell to the appropriate device.
        /// The HARD part is keeping track of where the change was made and to what controller parameter.
        /// </summary>
        /// 
        /// NOTE: ENUM PARAMTERS ARE CURRENTLY WRITTEN AS USINTS
        public void WriteChangedValues()
        {
            // Writes every row back, not only edited ones. The bus, zone and instance from the
            // fixed columns are always written, and so is each option cell that carries a
            // parameter in its Tag. Values go into the matching OnLineParameterSet entries for the
            // row's location and slot, then to the device through WriteParam. Afterwards the
            // current view is scheduled to rerun, the set is reloaded and "GridViewRefresh" is
            // queued.
            LocationDefinitionClass Loc;
            ParameterClass param = null;
            byte slot;
            DeviceClass dev;
            ParameterSetClass ParamSet = OnLineParameterSet;

            dev = RmzDevice;


            // Hidden rows are included, so bus values zeroed by ZeroUnusedZones on greyed loops
            // are written as well.
            foreach (DataGridViewRow workingrow in Grid.Rows)
            {
                // The rows must come from RunAnalysis, which sets each row's Tag to its location.
                Loc = (LocationDefinitionClass)workingrow.Tag;
                
                // byte.Parse throws on text that is not a whole number from 0 to 255. A bad bus,
                // zone or instance entry therefore ends the method, with earlier rows written and
                // later ones not.
                slot = byte.Parse(workingrow.Cells[COL_LOOP].Value.ToString());

                // Update the location to support autosave from BG loop and refresh
                Loc.BusValue = byte.Parse(workingrow.Cells[COL_BUS].Value.ToString());
                Loc.ZoneValue = byte.Parse(workingrow.Cells[COL_ZONE].Value.ToString());
                Loc.InstanceValue = byte.Parse(workingrow.Cells[COL_INSTANCE].Value.ToString());


                // Each member is found by the location's class, its member number and the slot.
                // Value and WriteValue both get the new byte, so the in-memory set matches what
                // was sent until the reload replaces it.
                param = ParamSet.FindParamViaCMI(Loc.Class, Loc.BusMember, slot);
                param.Value.Byte = Loc.BusValue;
                param.WriteValue.Byte = Loc.BusValue;
                WriteParam(dev, param);

                param = ParamSet.FindParamViaCMI(Loc.Class, Loc.ZoneMember, slot);
                param.Value.Byte = Loc.ZoneValue;
                param.WriteValue.Byte = Loc.ZoneValue;
                WriteParam(dev, param);

                param = ParamSet.FindParamViaCMI(Loc.Class, Loc.InstanceMember, slot);
                param.Value.Byte = Loc.InstanceValue;
                param.WriteValue.Byte = Loc.InstanceValue;
                WriteParam(dev, param);

                // Resets the fixed cells' colours and font to plain, clearing the marks left by
                // the build or by edits.
                workingrow.Cells[COL_BUS].Style.ForeColor = Color.Black;
                workingrow.Cells[COL_BUS].Style.BackColor = Color.White;
                workingrow.Cells[COL_BUS].Style.Font = new Font(Grid.Font, FontStyle.Regular);

                workingrow.Cells[COL_ZONE].Style.ForeColor = Color.Black;
                workingrow.Cells[COL_ZONE].Style.BackColor = Color.White;
                workingrow.Cells[COL_ZONE].Style.Font = new Font(Grid.Font, FontStyle.Regular);

                workingrow.Cells[COL_INSTANCE].Style.ForeColor = Color.Black;
                workingrow.Cells[COL_INSTANCE].Style.BackColor = Color.White;
                workingrow.Cells[COL_INSTANCE].Style.Font = new Font(Grid.Font, FontStyle.Regular);

                // Option cells are written only when their Tag holds a parameter. Cells of
                // read-only lookups that failed, and enum name columns, carry no Tag and are
                // skipped.
                foreach (OptionColumnClass Opt in Loc.OptionColumns)
                {
                    if (Opt.NumberOfColumns > 1)
                    {
                        
                        param = (ParameterClass) workingrow.Cells[Opt.ColumnIndex[1]].Tag;
                        if (param != null)
                        {
                            string v1 = workingrow.Cells[Opt.ColumnIndex[1]].Value.ToString();
                            byte b1;
                            // An enum raw value must parse as a byte; otherwise the cell turns
                            // yellow and nothing is written for it. For example, 3 is written,
                            // while 300 or "abc" is not.
                            if (byte.TryParse(v1, out b1))
                            {
                                param.WriteValue.Byte = b1;
                                workingrow.Cells[Opt.ColumnIndex[1]].Style.ForeColor = Color.Black;
                                workingrow.Cells[Opt.ColumnIndex[1]].Style.BackColor = Color.White;
                                WriteParam(dev, param);
                            }
                            else
                            {
                                workingrow.Cells[Opt.ColumnIndex[1]].Style.BackColor = Color.Yellow;
                            }
                        }
                    }
                    else
                    {
                        param = (ParameterClass)workingrow.Cells[Opt.ColumnIndex[0]].Tag;
                        if (param != null)
                        {
                            // REAL parameters are parsed as float in the current culture, the same
                            // way IsValidFloat checks them. UINT is sent from a word, and every
                            // other type, enums included, from a single byte.
                            if (param.DataType == "REAL")
                            {
                                string v1 =workingrow.Cells[Opt.ColumnIndex[0]].Value.ToString();
                                if (IsValidFloat(v1))
                                {
                                    param.WriteValue.Float = float.Parse(v1);
                                    workingrow.Cells[Opt.ColumnIndex[0]].Style.ForeColor = Color.Black;
                                    workingrow.Cells[Opt.ColumnIndex[0]].Style.BackColor = Color.White;
                                    WriteParam(dev ,param);
                                }
                                else
                                {
                                    workingrow.Cells[Opt.ColumnIndex[0]].Style.BackColor = Color.Yellow;
                                }

                            }
                            else
                            {
                                string v1 = workingrow.Cells[Opt.ColumnIndex[0]].Value.ToString();
                                ushort u1;
                                // Non-REAL cells parse as an unsigned 16-bit number. UINT takes
                                // the full range; every other type must be 255 or less and is
                                // stored as a byte. For example, 300 is written for a UINT
                                // parameter but marked yellow for a USINT one.
                                if (ushort.TryParse(v1, out u1) && (param.DataType == "UINT" || u1 <= 255))
                                {
                                    if (param.DataType == "UINT") param.WriteValue.UInt16 = u1;
                                    else param.WriteValue.Byte = (byte)u1;
                                    workingrow.Cells[Opt.ColumnIndex[0]].Style.ForeColor = Color.Black;
                                    workingrow.Cells[Opt.ColumnIndex[0]].Style.BackColor = Color.White;
                                    WriteParam(dev, param);
                                }
                                else
                                {
                                    workingrow.Cells[Opt.ColumnIndex[0]].Style.BackColor = Color.Yellow;
                                }

                            }
                        }
                    }


                }
            }
            // The timer is armed before the reload is queued. Either way the rebuild runs four
            // seconds later, against whatever replies the fresh set has received by then.
            ScheduleRefresh(CurrentProcessFunction);

            LoadOnLineParameterSet();
            ActionMessages.Enqueue("GridViewRefresh");
        }

        public void WriteWatchChanges()
        {
            // Watch-variable counterpart of WriteChangedValues. For every row it parses zone,
            // class, member and instance from columns 2 to 5, the layout RunWatchAnalysis builds,
            // and writes all four address members. The Value column is display only and is not
            // written.
            LocationDefinitionClass Loc;
            ParameterClass param = null;
            byte slot;
            DeviceClass dev;
            ParameterSetClass ParamSet = OnLineParameterSet;

            dev = RmzDevice;

            foreach (DataGridViewRow workingrow in Grid.Rows)
            {
                Loc = (LocationDefinitionClass)workingrow.Tag;

                // As in WriteChangedValues, an entry that is not a byte throws and ends the loop
                // at that row.
                slot = byte.Parse(workingrow.Cells[COL_LOOP].Value.ToString());

                // Update the location to support autosave from BG loop and refresh
                Loc.ZoneValue = byte.Parse(workingrow.Cells[COL_BUS].Value.ToString());
                Loc.ClassValue = byte.Parse(workingrow.Cells[COL_ZONE].Value.ToString());
                Loc.MemberValue = byte.Parse(workingrow.Cells[COL_INSTANCE].Value.ToString());
                Loc.InstanceValue = byte.Parse(workingrow.Cells[COL_TYPE].Value.ToString());

                // All four address members are looked up in the location's own Class at the row's
                // slot; the watched value in class 192 is left alone.
                param = ParamSet.FindParamViaCMI(Loc.Class, Loc.ZoneMember, slot);
                param.Value.Byte = Loc.ZoneValue;
                param.WriteValue.Byte = Loc.ZoneValue;
                WriteParam(dev, param);

                param = ParamSet.FindParamViaCMI(Loc.Class, Loc.ClassMember, slot);
                param.Value.Byte = Loc.ClassValue;
                param.WriteValue.Byte = Loc.ClassValue;
                WriteParam(dev, param);

                param = ParamSet.FindParamViaCMI(Loc.Class, Loc.MemberMember, slot);
                param.Value.Byte = Loc.MemberValue;
                param.WriteValue.Byte = Loc.MemberValue;
                WriteParam(dev, param);

                param = ParamSet.FindParamViaCMI(Loc.Class, Loc.InstanceMember, slot);
                param.Value.Byte = Loc.InstanceValue;
                param.WriteValue.Byte = Loc.InstanceValue;
                WriteParam(dev, param);

                workingrow.Cells[COL_BUS].Style.ForeColor = Color.Black;
                workingrow.Cells[COL_BUS].Style.BackColor = Color.White;
                workingrow.Cells[COL_BUS].Style.Font = new Font(Grid.Font, FontStyle.Regular);

                workingrow.Cells[COL_ZONE].Style.ForeColor = Color.Black;
                workingrow.Cells[COL_ZONE].Style.BackColor = Color.White;
                workingrow.Cells[COL_ZONE].Style.Font = new Font(Grid.Font, FontStyle.Regular);

                workingrow.Cells[COL_INSTANCE].Style.ForeColor = Color.Black;
                workingrow.Cells[COL_INSTANCE].Style.BackColor = Color.White;
                workingrow.Cells[COL_INSTANCE].Style.Font = new Font(Grid.Font, FontStyle.Regular);

                workingrow.Cells[COL_TYPE].Style.ForeColor = Color.Black;
                workingrow.Cells[COL_TYPE].Style.BackColor = Color.White;
                workingrow.Cells[COL_TYPE].Style.Font = new Font(Grid.Font, FontStyle.Regular);
            }
            ScheduleRefresh(CurrentProcessFunction);

            LoadOnLineParameterSet();
            ActionMessages.Enqueue("GridViewRefresh");
        }

        #endregion

        /// <summary>
        /// Starts a one-shot Windows Forms timer that calls Function after 4000 ms on the UI
        /// thread. Each call creates its own timer, so several writes in a row give several reruns.
        /// </summary>
        private void ScheduleRefresh(AnalysisHandler Function)
        {
            if (Function == null) return;
            Timer Refresh = new Timer();
            Refresh.Interval = 4000;  // 4 seconds, enough time for scans to catch up to new settings
            // The handler is stored in the timer's Tag, so a later change to
            // CurrentProcessFunction does not affect a timer that is already running.
            Refresh.Tag = Function;
            Refresh.Tick += RefreshNow;
            Refresh.Enabled = true;
        }

        /// <summary>
        /// Runs the handler stored in the timer's Tag, then stops and disposes the timer so it
        /// fires only once. The handler rebuilds Locations and the grid in the same way its button
        /// would.
        /// </summary>
        private void RefreshNow(object sender, EventArgs e)
        {
            Timer Refresh = (Timer)sender;
            AnalysisHandler Funct = (AnalysisHandler) Refresh.Tag;
            if (Funct != null) Funct();
            Refresh.Enabled = false;
            Refresh.Dispose();
        }

        /// <summary>
        /// Calls SendSaveNonVolatile on the device, and does nothing when no device is set.
        /// </summary>
        public void CommitToNv()
        {
            if (RmzDevice != null) RmzDevice.SendSaveNonVolatile();
        }

        /// <summary>
        /// True when float.TryParse accepts the text under the current culture. WriteChangedValues
        /// then parses the text again with the same rules, so the check and the write cannot
        /// disagree.
        /// </summary>
        public bool IsValidFloat(string Value)
        {
            float Val = 0F;
            if (float.TryParse(Value, out Val)) return true;
            return false;
        }

        /// <summary>
        /// Turn the letters in the cell black since they have been altered by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

            // Cells filled during a build keep their style. Only later changes, by the user or by
            // ZeroUnusedZones, set the text to black.
            if (BuildingGrid) return;
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.Black;
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        #region parameter write

        /// <summary>
        /// Queues one WriteSingle transaction for a parameter, routed like the reads. Index,
        /// sub-index, class, member and instance come from the parameter as it was stored when
        /// read. The wire type follows DataType: REAL as Float, ENUM as WideEnum, USINT as UByte
        /// and UINT as UWord.
        /// </summary>
        private void WriteParam(DeviceClass Dev ,ParameterClass Param)
        {
            Transaction trans = new Transaction();
            // A null device means nothing is queued, and the transaction built above is dropped.
            if (Dev == null) return;
            trans.Address = Dev.DeviceInfo.Zone;
            trans.EcatDevice = Dev.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = Dev.WatbusDevice;
            if (trans.WatbusDevice != null) trans.Connection = Dev.WatbusConnections[0];
            trans.Param = Param;
            trans.Command = "WriteSingle";
            if (Param.DataType == "REAL")
            {
                trans.DataType = "Float";
                trans.FloatValue = Param.WriteValue.Float;
            }

            else if (Param.DataType == "ENUM")
            {
                trans.DataType = "WideEnum";
                trans.UWordValue = Param.WriteValue.UInt16;
            }

            else if (Param.DataType == "USINT")
            {
                trans.DataType = "UByte";
                trans.ByteValue = Param.WriteValue.Byte;
            }
            else if (Param.DataType == "UINT")
            {
                trans.DataType = "UWord";
                trans.UWordValue = Param.WriteValue.UInt16;
            }
            else
            {
                // Fallback for any other DataType text, including parameters whose read left it
                // unset; the value is taken from WriteValue.UInt16.
                trans.DataType = "UWord";
                trans.UWordValue = Param.WriteValue.UInt16;
            }

            trans.Instance = Param.Instance;
            trans.Class = Param.Class;
            trans.Member = Param.Member;
            trans.CoeIndex = Param.CoeIndex;
            trans.CoeSubIndex = Param.CoeSubIndex;
            trans.ReadCallback = new Callback(WriteSingleResponse);
            trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Write replies are not examined; a write only shows its effect when the scheduled refresh
        /// rereads the values.
        /// </summary>
        private void WriteSingleResponse(Transaction Trans)
        {
        }
        #endregion
    }


}
