/*
 * Drives a Windows Forms view of per-loop line-heating data for one selected device. It builds the
 * grid columns, reads each loop's parameter class (the 0x4002 block) and polls its input class
 * (the 0x2000 block) through a shared transaction manager, and draws rolling charts for one chosen
 * loop. Read responses are stored in LineHeatDevices, one entry per loop at position instance
 * minus one, and bump RefreshNeeded; a 200 ms timer then copies that list into the grid while
 * Loading suppresses edit tracking. User edits are marked on the cell, sent as single writes on
 * Write All, reread, and can then be committed to non-volatile storage. The host must assign Grid,
 * both combo boxes, both buttons, the five charts and TransManagerRef before calling Setup, and a
 * device must be chosen, which calls Load, before polling starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

namespace Talvevan
{
    class LineHeatConfigClass
    {
        public DataGridView Grid;
        /// <summary>
        /// Every read and write below is handed to this manager through QueueRequest together with
        /// a callback; replies are handled by Read4002Response, Read2000Response or the empty write
        /// and reset callbacks.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        public List<DeviceClass> AvailableDevices = new List<DeviceClass>();
        /// <summary>
        /// The currently selected entry of AvailableDevices. Every request builds its addressing
        /// from it, so it must be set through the device combo box before Load, Baseline,
        /// BaselineAll or ResetFaults run.
        /// </summary>
        public DeviceClass Device;

        /// <summary>
        /// Holds the column index returned by AddColumn for each field. The indices exist only
        /// after Setup, and every grid read or write in this class goes through them rather than
        /// fixed numbers, except Cells[0] in Load.
        /// </summary>
        public ColIndexClass ColIndex = new ColIndexClass();

        /// <summary>
        /// One entry per loop at position Instance-1, created by Load and updated in place by the
        /// read callbacks. Load and the grid refresh lock the list while they add to it or walk it.
        /// </summary>
        public List<LineHeatDeviceDataClass> LineHeatDevices = new List<LineHeatDeviceDataClass>();

        public ComboBox DeviceComboBox;
        public ComboBox LoopComboBox;
        public Button WriteAllBox;
        public Button CommitToNv;

        /// <summary>
        /// Loop count of the loaded device, 40 for RMZ and 4 for RMG. It bounds the polling cycle,
        /// the rereads after Write All and BaselineAll.
        /// </summary>
        private int NumberOfInstance  = 0;
        /// <summary>
        /// Next loop the polling timer asks for; it wraps back to 1 after NumberOfInstance.
        /// </summary>
        private byte PollingInstance  = 1;

        /// <summary>
        /// Set while this class writes cell values itself, so Grid_CellValueChanged does not treat
        /// those writes as user edits; the device combo handler also ignores changes while it is
        /// set.
        /// </summary>
        public bool      Loading        = false;
        private bool     SetupComplete  = false;
        private bool     PollingEnabled = false;

        /// <summary>
        /// Counts responses not yet shown. Each read callback adds one and each grid tick consumes
        /// one, so a burst of five responses leads to five full-grid redraws on five consecutive
        /// ticks, 200 ms apart.
        /// </summary>
        public int RefreshNeeded=0;

        public Chart SpPvChart;
        public Chart CurrentChart;
        public Chart ResistanceChart;
        public Chart ResistanceShiftChart;
        public Chart LeakageChart;

        private Timer UpdateGridTimer;
        private Timer PollingTimer;
        private Timer ChartingTimer;

        /// <summary>
        /// 1-based loop number whose data the charts plot; set from the loop combo box.
        /// </summary>
        int CurrentChannel;
        /// <summary>
        /// Chart X position in seconds since StartCharting last reset it to zero.
        /// </summary>
        double CurrentX;

        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public LineHeatConfigClass()
        {
            // All three timers start enabled here, before Setup has run, so each tick handler has
            // to cope with missing data: charting returns while LineHeatDevices is empty, the grid
            // refresh while RefreshNeeded is zero, and polling while PollingEnabled is false.
            UpdateGridTimer = new Timer();
            UpdateGridTimer.Interval = 200;
            UpdateGridTimer.Tick += new EventHandler(UpdateGridTimer_Tick);
            UpdateGridTimer.Enabled = true;

            PollingTimer = new Timer();
            // Polling asks for one loop per tick, so a full pass over 40 loops takes 40 × 200 ms =
            // 8 s, and over 4 loops 0.8 s.
            PollingTimer.Interval = 200;
            PollingTimer.Tick += new EventHandler(PollingTimer_Tick);
            PollingTimer.Enabled = true;

            ChartingTimer = new Timer();
            // The chart's X step is computed from PollingTimer.Interval, not from this timer, so
            // the axis reads as seconds only while both intervals are the same.
            ChartingTimer.Interval = 200;
            ChartingTimer.Tick += new EventHandler(ChartingTimer_Tick);
            ChartingTimer.Enabled = true;

            // Starting on loop 1 makes the chart index CurrentChannel - 1 equal 0, which exists
            // for any device that has been loaded.
            CurrentChannel = 1;
        }


        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public void Setup()
        {
            // Meant to run once before Load: the columns are rebuilt here, and the handler
            // subscriptions further down are added again on every call.
            Grid.Columns.Clear();

            // Column order here fixes the grid layout, and Load writes the loop number straight
            // into Cells[0], which relies on Loop being added first. The bool is ReadOnly: true
            // columns hold live readings, false ones are editable parameters.
            ColIndex.Loop = AddColumn("Loop",true,Color.White);
            ColIndex.SP = AddColumn("SP",true,Color.White);
            ColIndex.PV = AddColumn("PV",true,Color.White);

            // Header colours group related columns. Only editable columns can be tagged Edited by
            // Grid_CellValueChanged and written back by WriteChanges.
            ColIndex.Resistance    = AddColumn("HeaterR",true,Color.LightGray);
            ColIndex.R_Expected    = AddColumn("Expected",false,Color.LightGray);
            ColIndex.ResMax        = AddColumn("R_Max%",false,Color.LightGray);
            ColIndex.ResMin        = AddColumn("R_Min%",false,Color.LightGray);
            ColIndex.R_Baseline    = AddColumn("Baseline",false,Color.LavenderBlush);
            ColIndex.ResShiftMax   = AddColumn("R_Shift+",false,Color.LavenderBlush);
            ColIndex.ResShiftMin   = AddColumn("R_Shift-",false,Color.LavenderBlush);

            ColIndex.Current       = AddColumn("Current",true,Color.LightYellow);
            ColIndex.CurrentMax    = AddColumn("Current+",false,Color.LightYellow);
            ColIndex.CurrentMin    = AddColumn("Current-",false,Color.LightYellow);

            ColIndex.Leakage       = AddColumn("Leakage",true,Color.LightBlue);
            ColIndex.LeakageMax    = AddColumn("Leak+",false,Color.LightBlue);
            ColIndex.LeakageMin    = AddColumn("Leak-",false,Color.LightBlue);

            ColIndex.Voltage       = AddColumn("Voltage",true,Color.White);

            ColIndex.Power         = AddColumn("%Power",true,Color.LightCyan);
            ColIndex.MaxPower      = AddColumn("Max%",false,Color.LightCyan);
            ColIndex.Wattage       = AddColumn("Wattage",true,Color.LightCyan);

            ColIndex.State         = AddColumn("State",true,Color.LightGreen);
            ColIndex.DesiredState  = AddColumn("Desired",true,Color.LightGreen);
            ColIndex.StartState    = AddColumn("StartState",false,Color.LightGreen);

            // Faults is read-only and shows the raw fault word with a decoded tooltip; the two
            // enable columns are editable hex masks that also get a mask builder menu.
            ColIndex.Faults        = AddColumn("Faults__",true,Color.LightSalmon);
            ColIndex.FaultEnables  = AddColumn("FaultEnables",false,Color.LightSalmon);
            ColIndex.WarningEnables= AddColumn("WarningEnables", false, Color.LightSalmon);

            // Events are wired only after every ColIndex value exists, so no handler sees a grid
            // without its column indices.
            DeviceComboBox.SelectedIndexChanged += new EventHandler(DeviceComboBox_SelectedIndexChanged);
            LoopComboBox.SelectedIndexChanged += new EventHandler(LoopComboBox_SelectedIndexChanged);

            Grid.CellValueChanged += new DataGridViewCellEventHandler(Grid_CellValueChanged);
            WriteAllBox.Click += new EventHandler(WriteAllBox_Click);
            CommitToNv.Click += new EventHandler(CommitToNv_Click);

            // StartCharting needs all five charts assigned, SpPvChart with at least two series and
            // the other four with at least four each.
            StartCharting();

            // Until this is set, Grid_CellValueChanged ignores every change, including any raised
            // while the columns above were being built.
            SetupComplete = true;
        }

        void LoopComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Load fills the loop combo box with the instance numbers, so the text parses to the
            // 1-based channel. Changing loops restarts the charts so two loops' histories never
            // share one time axis.
            CurrentChannel = int.Parse(LoopComboBox.Text);
            StartCharting();
        }

        void ChartingTimer_Tick(object sender, EventArgs e)
        {
            // Nothing to plot before Load has created loop entries; this check also keeps the tick
            // away from charts that Setup has not configured yet.
            if(LineHeatDevices.Count < 1)
                return;

            double HighLimit;
            double LowLimit;

            // CurrentChannel is 1-based, so loop 1 is list entry 0.
            LineHeatDeviceDataClass DeviceData = LineHeatDevices[CurrentChannel - 1];

            while(SpPvChart.Series[0].Points.Count > 7200) SpPvChart.Series[0].Points.RemoveAt(0);
            while(SpPvChart.Series[1].Points.Count > 7200) SpPvChart.Series[1].Points.RemoveAt(0);

            while(CurrentChart.Series[0].Points.Count > 7200) CurrentChart.Series[0].Points.RemoveAt(0);
            while(CurrentChart.Series[1].Points.Count > 7200) CurrentChart.Series[1].Points.RemoveAt(0);
            while(CurrentChart.Series[2].Points.Count > 7200) CurrentChart.Series[2].Points.RemoveAt(0);
            while(CurrentChart.Series[3].Points.Count > 7200) CurrentChart.Series[3].Points.RemoveAt(0);

            while(ResistanceChart.Series[0].Points.Count > 7200) ResistanceChart.Series[0].Points.RemoveAt(0);
            while(ResistanceChart.Series[1].Points.Count > 7200) ResistanceChart.Series[1].Points.RemoveAt(0);
            while(ResistanceChart.Series[2].Points.Count > 7200) ResistanceChart.Series[2].Points.RemoveAt(0);
            while(ResistanceChart.Series[3].Points.Count > 7200) ResistanceChart.Series[3].Points.RemoveAt(0);

            while(ResistanceShiftChart.Series[0].Points.Count > 7200) ResistanceShiftChart.Series[0].Points.RemoveAt(0);
            while(ResistanceShiftChart.Series[1].Points.Count > 7200) ResistanceShiftChart.Series[1].Points.RemoveAt(0);
            while(ResistanceShiftChart.Series[2].Points.Count > 7200) ResistanceShiftChart.Series[2].Points.RemoveAt(0);
            while(ResistanceShiftChart.Series[3].Points.Count > 7200) ResistanceShiftChart.Series[3].Points.RemoveAt(0);

            while(LeakageChart.Series[0].Points.Count > 7200) LeakageChart.Series[0].Points.RemoveAt(0);
            while(LeakageChart.Series[1].Points.Count > 7200) LeakageChart.Series[1].Points.RemoveAt(0);
            while(LeakageChart.Series[2].Points.Count > 7200) LeakageChart.Series[2].Points.RemoveAt(0);
            while(LeakageChart.Series[3].Points.Count > 7200) LeakageChart.Series[3].Points.RemoveAt(0);
            
            // The trimming above caps each series at 7200 points before this add, so afterwards a
            // series holds at most 7201. At one point per 200 ms tick that is 7200 × 0.2 s = 1440
            // s, about 24 minutes of history.
            SpPvChart.Series[0].Points.AddXY(CurrentX,DeviceData.Pv);
            SpPvChart.Series[1].Points.AddXY(CurrentX,DeviceData.Sp);

            CurrentChart.Series[0].Points.AddXY(CurrentX,DeviceData.Current);
            // Current baseline and limits are plotted exactly as read, unlike the resistance
            // limits below, which are derived.
            CurrentChart.Series[1].Points.AddXY(CurrentX,DeviceData.CurrentBaseline);
            CurrentChart.Series[2].Points.AddXY(CurrentX,DeviceData.CurrentMax);
            CurrentChart.Series[3].Points.AddXY(CurrentX,DeviceData.CurrentMin);
             
            ResistanceChart.Series[0].Points.AddXY(CurrentX,DeviceData.Resistance);
            ResistanceChart.Series[1].Points.AddXY(CurrentX,DeviceData.ExpectedResistance);
            // ResMax and ResMin are percentages of the expected resistance. Example:
            // ExpectedResistance 100 with ResMax 10 gives 10/100 × 100 + 100 = 110, and ResMin -10
            // gives 90.
            HighLimit = (DeviceData.ResMax/100.0)*DeviceData.ExpectedResistance + DeviceData.ExpectedResistance;
            LowLimit  = (DeviceData.ResMin/100.0)*DeviceData.ExpectedResistance + DeviceData.ExpectedResistance;
            ResistanceChart.Series[2].Points.AddXY(CurrentX,HighLimit);
            ResistanceChart.Series[3].Points.AddXY(CurrentX,LowLimit);

            ResistanceShiftChart.Series[0].Points.AddXY(CurrentX,DeviceData.Resistance);
            ResistanceShiftChart.Series[1].Points.AddXY(CurrentX,DeviceData.ResistanceBaseline);
            // Shift limits are absolute offsets from the resistance baseline, not percentages:
            // baseline 50 with ResShiftMax 5 gives 55, and ResShiftMin -5 gives 45.
            HighLimit = DeviceData.ResShiftMax + DeviceData.ResistanceBaseline;
            LowLimit  = DeviceData.ResShiftMin  + DeviceData.ResistanceBaseline;
            ResistanceShiftChart.Series[2].Points.AddXY(CurrentX,HighLimit);
            ResistanceShiftChart.Series[3].Points.AddXY(CurrentX,LowLimit);

            LeakageChart.Series[0].Points.AddXY(CurrentX,DeviceData.Leakage);
            LeakageChart.Series[1].Points.AddXY(CurrentX,DeviceData.LeakageBaseline);
            LeakageChart.Series[2].Points.AddXY(CurrentX,DeviceData.LeakageMax);
            LeakageChart.Series[3].Points.AddXY(CurrentX,DeviceData.LeakageMin);

            // X advances by the polling period in seconds, 200 / 1000 = 0.2, once per charting
            // tick, so the n-th point after a reset sits at n × 0.2 s.
            CurrentX+=(PollingTimer.Interval/1000.0);
        }

        /// <summary>
        /// Restyles every series and clears all its points, then resets X; called from Setup and on
        /// each loop change. Series order matches the adds in ChartingTimer_Tick: measured value,
        /// reference, high limit, low limit.
        /// </summary>
        public void StartCharting()
        {
            //--------------------------------------
            SpPvChart.Series[0].LegendText = "PV";
            SpPvChart.Series[0].Color = Color.Red;
            SpPvChart.Series[0].Points.Clear();

            SpPvChart.Series[1].LegendText = "SP";
            SpPvChart.Series[1].Color = Color.Blue;
            SpPvChart.Series[1].Points.Clear();

            //--------------------------------------
            CurrentChart.Series[0].LegendText = "Current";
            CurrentChart.Series[0].Color = Color.Blue;
            CurrentChart.Series[0].Points.Clear();

            CurrentChart.Series[1].LegendText = "Baseline";
            CurrentChart.Series[1].Color = Color.Purple;
            CurrentChart.Series[1].Points.Clear();

            CurrentChart.Series[2].LegendText = "High Limit";
            CurrentChart.Series[2].Color = Color.Red;
            CurrentChart.Series[2].Points.Clear();

            CurrentChart.Series[3].LegendText = "Low Limit";
            CurrentChart.Series[3].Color = Color.Orange;
            CurrentChart.Series[3].Points.Clear();

            //--------------------------------------
            ResistanceChart.Series[0].LegendText = "Resistance";
            ResistanceChart.Series[0].Color = Color.Blue;
            ResistanceChart.Series[0].Points.Clear();

            ResistanceChart.Series[1].LegendText = "Expected";
            ResistanceChart.Series[1].Color = Color.Purple;
            ResistanceChart.Series[1].Points.Clear();

            ResistanceChart.Series[2].LegendText = "High Limit";
            ResistanceChart.Series[2].Color = Color.Red;
            ResistanceChart.Series[2].Points.Clear();

            ResistanceChart.Series[3].LegendText = "Low Limit";
            ResistanceChart.Series[3].Color = Color.Orange;
            ResistanceChart.Series[3].Points.Clear();

            //--------------------------------------
            ResistanceShiftChart.Series[0].LegendText = "Resistance";
            ResistanceShiftChart.Series[0].Color = Color.Blue;
            ResistanceShiftChart.Series[0].Points.Clear();

            ResistanceShiftChart.Series[1].LegendText = "Baseline";
            ResistanceShiftChart.Series[1].Color = Color.Purple;
            ResistanceShiftChart.Series[1].Points.Clear();

            ResistanceShiftChart.Series[2].LegendText = "High Limit";
            ResistanceShiftChart.Series[2].Color = Color.Red;
            ResistanceShiftChart.Series[2].Points.Clear();

            ResistanceShiftChart.Series[3].LegendText = "Low Limit";
            ResistanceShiftChart.Series[3].Color = Color.Orange;
            ResistanceShiftChart.Series[3].Points.Clear();

            //--------------------------------------
            LeakageChart.Series[0].LegendText = "Leakage";
            LeakageChart.Series[0].Color = Color.Blue;
            LeakageChart.Series[0].Points.Clear();

            LeakageChart.Series[1].LegendText = "Baseline";
            LeakageChart.Series[1].Color = Color.Purple;
            LeakageChart.Series[1].Points.Clear();

            LeakageChart.Series[2].LegendText = "High Limit";
            LeakageChart.Series[2].Color = Color.Red;
            LeakageChart.Series[2].Points.Clear();

            LeakageChart.Series[3].LegendText = "Low Limit";
            LeakageChart.Series[3].Color = Color.Orange;
            LeakageChart.Series[3].Points.Clear();

            // X is reset last so the first point of the newly selected loop plots at 0.
            CurrentX=0;
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        void WriteAllBox_Click(object sender, EventArgs e)
        {
            // The edits are queued first and the reread of every loop's parameters after them, so
            // the grid can show what each device holds once those replies arrive.
            WriteChanges();
            WriteAllBox.BackColor                = Color.LightGray;
            WriteAllBox.UseVisualStyleBackColor  = true;
            // Green arms the commit button; CommitToNv_Click does nothing unless it sees this
            // colour, so a commit is refused until Write All has been pressed.
            CommitToNv.BackColor                 = Color.LightGreen;
            for(byte Instance = 1;Instance <= NumberOfInstance;Instance++)
            {
                Request4002(Instance);
            }
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public void WriteChanges()
        {
            // Scans every cell for the Edited tag and chooses a format from the text: one
            // character is parsed as a byte, a 0x prefix as a 16-bit hex word, anything else as a
            // float. A cell whose text fails its parse turns yellow and keeps the tag, so the next
            // Write All tries it again; a parsed cell is handed to WriteCellValue, untagged and
            // turned white.
            float Value;
            UInt16 HexValue;
            byte ByteValue;
            String StringValue;
            String StringValue2;
            //
            // go through all cells looking for ones that have been edited
            //

            // walk down the rows
            foreach(DataGridViewRow Row in Grid.Rows)
            {
                // walk across the columns
                foreach(DataGridViewCell Cell in Row.Cells)
                {
                    // Only cells tagged by Grid_CellValueChanged are considered, so untouched
                    // cells are never written.
                    if((String)Cell.Tag == "Edited")
                    {
                        // Convert.ToString turns a null cell value into an empty string, which
                        // then takes the short-text branch and fails the byte parse.
                        StringValue = Convert.ToString(Cell.Value);
                        
                        // Texts shorter than two characters cannot carry the 0x prefix, and the
                        // Substring(0,2) below needs at least two. Example: 5 parses as byte 5 and
                        // is sent as a Byte for StartState, or as the float 5 for any other
                        // column.
                        if(StringValue.Length < 2)
                        {
                            if(false == byte.TryParse(StringValue,out ByteValue))
                            {
                                Cell.Style.BackColor = Color.Yellow;
                                continue;
                            }
                            else
                            {
                                // write it to the device
                                WriteCellValue(Cell,StringValue,(Cell.ColumnIndex == ColIndex.StartState) ? "Byte" : "Float");
                                // Clear the edited flag
                                Cell.Tag = null;
                                Cell.Style.BackColor = Color.White;
                                continue;
                            }
                        }
                        //
                        // check for a Hex  Value
                        //
                        if(StringValue.Substring(0,2) == "0x")
                        {
                            StringValue2 = StringValue.Substring(2);
                            // The digits after the prefix must fit 16 bits: 0x001F gives 31, sent
                            // as a UWord, while 0x10000 or a bare 0x fails and the cell turns
                            // yellow.
                            if(false == UInt16.TryParse(StringValue2,System.Globalization.NumberStyles.HexNumber,System.Globalization.CultureInfo.InvariantCulture,out HexValue))
                            {
                                Cell.Style.BackColor = Color.Yellow;
                                continue;
                            }
                            else
                            {
                                // write it to the device
                                WriteCellValue(Cell,StringValue2,"Hex");
                                // Clear the edited flag
                                Cell.Tag = null;
                                Cell.Style.BackColor = Color.White;
                                continue;
                            }
                        }
                        //
                        // Assume we have a float now
                        //
                        if(false == float.TryParse(StringValue,out Value))
                        {
                            Cell.Style.BackColor = Color.Yellow;
                            continue;
                        }
                        // write it to the device
                        WriteCellValue(Cell,StringValue,"Float");
                        // Clear the edited flag
                        Cell.Tag = null;
                        Cell.Style.BackColor = Color.White;
                    }
                }
            }
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void WriteCellValue(DataGridViewCell Cell,String CellValue,String Format)
        {
            // Maps the edited column to a member of the parameter class and queues one WriteSingle
            // for the cell's loop. Columns with no mapping return without queuing anything. The
            // text is parsed again in the requested format, and a failed parse queues nothing.
            Transaction Trans;
            float         Value;
            UInt16         UWordValue;
            byte          ByteValue;
            //             DO NOT CHANGE THESE!!
            byte     Member   = 0;
            // Object index of loop 1; each later loop is 16 indices further on, as computed for
            // Trans.CoeIndex below.
            ushort   CoeIndex = 0x4002;
            // Row order equals instance order because Load adds the row for instance k at position
            // k-1.
            byte     Instance   = (byte)(Cell.RowIndex+1);
            //----------------------------------------------------
            if(Cell.ColumnIndex == ColIndex.Loop)
                Member = 36; // expected R hack
            else if(Cell.ColumnIndex == ColIndex.R_Expected)
                Member = 36; // expected R
            else if(Cell.ColumnIndex == ColIndex.ResMin)
                Member = 26; // Low Resistance Limit %
            else if(Cell.ColumnIndex == ColIndex.ResMax)
                Member = 25;    // High Resistance Limit%
            else if (Cell.ColumnIndex == ColIndex.R_Baseline)
                Member=21;
            else if(Cell.ColumnIndex == ColIndex.ResShiftMax)
                Member =23;
            else if(Cell.ColumnIndex == ColIndex.ResShiftMin)
                Member = 24;
            
            else if(Cell.ColumnIndex == ColIndex.CurrentMax)
                Member = 27; // High Current Limit
            else if(Cell.ColumnIndex == ColIndex.CurrentMin)
                Member = 28; // Low Current Limit
            
            else if(Cell.ColumnIndex == ColIndex.LeakageMax)
                Member = 29; // High Leakage Limit
            else if(Cell.ColumnIndex == ColIndex.LeakageMin)
                Member = 30; // Low Leakage Limit
            
            else if(Cell.ColumnIndex == ColIndex.MaxPower)
                Member = 18; // Power High Clamp
            else if(Cell.ColumnIndex == ColIndex.StartState)
                Member = 17; // Start State
            
            else if (Cell.ColumnIndex == ColIndex.FaultEnables)
                Member = 37;
            else if (Cell.ColumnIndex == ColIndex.WarningEnables)
                Member = 38;
            else
                return;
            //
            // Create a write request and put it in the queue
            //
            Trans                     = new Transaction();
            Trans.Command             = "WriteSingle";
            // Routing is filled for whichever transport the device has: the EtherCAT fixed address
            // when EtherCATDevice is set, and the first Watbus connection when WatbusDevice is
            // set.
            Trans.Address             = Device.DeviceInfo.Zone;
            Trans.Instance            = Instance;
            Trans.Class               = Protocol.Classes.Coe4002LineHeatingParameters;
            Trans.Member              = Member;
            Trans.EcatDevice          = Device.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress     = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice        = Device.WatbusDevice;
            if(Trans.WatbusDevice != null)
                Trans.Connection      = Device.WatbusConnections[0];
            // The write reply is handled by Write4002Response; the grid is brought back into line
            // by the parameter rereads queued in WriteAllBox_Click.
            Trans.ReadCallback        = new Callback(Write4002Response);
            // Per-loop object index: loop 3 gives 0x4002 + 2 × 16 = 0x4022.
            Trans.CoeIndex            = (ushort)(CoeIndex + (Instance-1)*16);
            Trans.Device              = Device;

            // Format selects both the parse and the DataType sent; a Format other than Float, Hex
            // or Byte queues nothing.
            if(Format == "Float")
            {
                if(false == float.TryParse(CellValue,out Value))
                    return;
                Trans.DataType              = "Float";
                Trans.FloatValue            = Value;
                TransManagerRef.QueueRequest(Trans);
            }
            else if(Format == "Hex")
            {
                if(false == UInt16.TryParse(CellValue,System.Globalization.NumberStyles.HexNumber,System.Globalization.CultureInfo.InvariantCulture,out UWordValue))
                    return;
                Trans.DataType              = "UWord";
                Trans.UWordValue            = UWordValue;
                TransManagerRef.QueueRequest(Trans);
            }
            else if(Format == "Byte")
            {
                if(false == byte.TryParse(CellValue,out ByteValue))
                    return;
                Trans.DataType  = "Byte";
                Trans.ByteValue = ByteValue;
                TransManagerRef.QueueRequest(Trans);
            }
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        void CommitToNv_Click(object sender, EventArgs e)
        {
            // Commit is armed only by the green set in WriteAllBox_Click. The colour is reset
            // below before sending, so a second click without a new Write All does nothing.
            if(CommitToNv.BackColor != Color.LightGreen)
                return;
            if(Device == null)
                return;
            CommitToNv.BackColor                   = Color.LightGray;
            CommitToNv.UseVisualStyleBackColor     = true;
            // Only the save request is sent here, through the device object; the edited values
            // themselves went out earlier as queued writes from Write All.
            Device.SendSaveNonVolatile();
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Building columns in Setup and the grid refresh both change cell values; these two
            // checks keep such programmatic changes from being marked as edits.
            if(!SetupComplete)
                return;

            if(Loading)
                return;

            // can't edit a greyed out box
            if(Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly == true)
                return;

            // Pink plus the Edited tag marks a pending change. The grid refresh skips tagged
            // cells, so polling cannot overwrite the entry before Write All sends it.
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor  = Color.LightPink;
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag              = "Edited";

            // Green shows there is something to write; WriteAllBox_Click sets it back to grey.
            WriteAllBox.BackColor                  = Color.LightGreen;
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        void DeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(Loading == true)
                return;
            int SelectedDevice = DeviceComboBox.SelectedIndex;
            // The combo box index is used directly as an AvailableDevices index, so both must list
            // devices in the same order.
            Device = AvailableDevices[SelectedDevice];

            // The device type decides the loop count: RMZ loads 40 loops, RMG loads 4, and any
            // other type loads nothing.
            if(Device.Type == "RMZ")
                Load(40);
            else if(Device.Type == "RMG")
                Load(4);
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public void Load(int NumbOfInstances)
        {
            // Rebuilds all per-loop state from scratch: rows, loop entries and loop choices are
            // cleared, then for each instance a data entry, a parameter read, a grid row and a
            // combo item are added in that order.
            Grid.Rows.Clear();
            LineHeatDevices.Clear();
            LoopComboBox.Items.Clear();
            // Clearing the items leaves the last loop's text under Mono; emptied, loop 1 is chosen
            // below.
            LoopComboBox.Text = "";

            // Set before the loop so polling, Write All and BaselineAll use the new count.
            NumberOfInstance = NumbOfInstances;

            for(byte Instance = 1;Instance <= NumberOfInstance;Instance++)
            {
                LineHeatDeviceDataClass DeviceData = new LineHeatDeviceDataClass();
                DeviceData.Instance = Instance;
                // The grid refresh holds this same lock while it walks the list.
                lock(LineHeatDevices)
                {
                    LineHeatDevices.Add(DeviceData);
                }
                // The read is queued before its row exists; the response only fills
                // LineHeatDevices, and the row is drawn later by the grid timer.
                Request4002(Instance);
                int RowIndex;
                RowIndex = Grid.Rows.Add();
                // Cells[0] is the Loop column, the first one Setup adds.
                Grid.Rows[RowIndex].Cells[0].Value = Instance.ToString();
                LoopComboBox.Items.Add(Instance.ToString());
                // Only the first instance sets the text, so the charts start on loop 1.
                if(LoopComboBox.Text == "")
                    LoopComboBox.Text = Instance.ToString();
            }

            // Polling is enabled only after every loop entry exists, so each polled instance has a
            // slot in LineHeatDevices.
            PollingEnabled = true;
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------   
        public void Exit()
        {
            // Stops only the input polling; the grid and chart timers keep running on the data
            // already held, and the next Load turns polling back on.
            PollingEnabled = false;
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void Request4002(byte Instance)
        {
            // Queues a whole-class read of one loop's parameters, answered in Read4002Response.
            // Object index: loop 1 gives 0x4002 and loop 2 gives 0x4012.
            Transaction Trans      = new Transaction();
            Trans.Command          = "ReadClass";
            Trans.Address          = Device.DeviceInfo.Zone;
            Trans.Instance         = Instance;
            Trans.Class            = Protocol.Classes.Coe4002LineHeatingParameters;
            Trans.ReadCallback     = new Callback(Read4002Response);
            Trans.CoeIndex         = (ushort)(0x4000+2 + (Instance-1)*16);
            Trans.Device           = Device;
            Trans.EcatDevice       = Device.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress  = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice     = Device.WatbusDevice;
            if(Trans.WatbusDevice != null)
                Trans.Connection   = Device.WatbusConnections[0];

            TransManagerRef.QueueRequest(Trans);
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void Request2000(byte Instance)
        {
            // Queues a whole-class read of one loop's live inputs, answered in Read2000Response.
            // Object index: loop 1 gives 0x2000 and loop 40 gives 0x2000 + 39 × 16 = 0x2270.
            Transaction Trans      = new Transaction();
            Trans.Command          = "ReadClass";
            Trans.Address          = Device.DeviceInfo.Zone;
            Trans.Instance         = Instance;
            Trans.Class            = Protocol.Classes.Coe2000Inputs;
            Trans.ReadCallback     = new Callback(Read2000Response);
            Trans.CoeIndex         = (ushort)(0x2000 + (Instance-1)*16);
            Trans.Device           = Device;
            Trans.EcatDevice       = Device.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress  = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice     = Device.WatbusDevice;
            if(Trans.WatbusDevice != null)
                Trans.Connection   = Device.WatbusConnections[0];
            TransManagerRef.QueueRequest(Trans);
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void Read4002Response(Transaction Trans)
        {
            // Replies for a loop past the current list are dropped, for example a reply for loop
            // 12 that arrives after Load switched from 40 loops to 4.
            int Loop          = Trans.Instance-1;
            if(Trans.Instance > LineHeatDevices.Count)
                return;
            LineHeatDeviceDataClass DeviceData = LineHeatDevices[Loop];

            // Each point carries one member, and members not listed are ignored, so a reply only
            // updates the fields it names.
            foreach(CmiPoint MyPoint in Trans.PointsList)
            {
                switch(MyPoint.Member)
                {
                    case 25: DeviceData.ResMax            = MyPoint.FloatValue;  break;
                    case 26: DeviceData.ResMin            = MyPoint.FloatValue;  break;
                    
                    case 23: DeviceData.ResShiftMax       = MyPoint.FloatValue;  break;
                    case 24: DeviceData.ResShiftMin       = MyPoint.FloatValue;  break;
                    
                    case 29: DeviceData.LeakageMax        = MyPoint.FloatValue;  break;
                    case 30: DeviceData.LeakageMin        = MyPoint.FloatValue;  break;
                    
                    case 27: DeviceData.CurrentMax        = MyPoint.FloatValue;  break;
                    case 28: DeviceData.CurrentMin        = MyPoint.FloatValue;  break;
                    
                    case 18: DeviceData.MaxPower          = MyPoint.FloatValue;  break;
                    case 19: DeviceData.MinPower          = MyPoint.FloatValue;  break;

                    case 17: DeviceData.StartState        = MyPoint.ByteValue;   break;
                    // OverTemp is also written by member 29 of the input class, so the field holds
                    // whichever of the two replies arrived last.
                    case 31: DeviceData.OverTemp          = MyPoint.FloatValue;  break;
                    
                    case 20: DeviceData.CurrentBaseline   = MyPoint.FloatValue;  break;
                    case 21: DeviceData.ResistanceBaseline= MyPoint.FloatValue;  break;
                    case 22: DeviceData.LeakageBaseline   = MyPoint.FloatValue;  break;
                    case 36: DeviceData.ExpectedResistance= MyPoint.FloatValue;  break;

                    // Enable masks are 16-bit values; the refresh shows them as four hex digits.
                    case 37: DeviceData.FaultEnables      = MyPoint.UInt16Value; break;
                    case 38: DeviceData.WarningEnables    = MyPoint.UInt16Value; break;
                }
            }
            // Tells the grid timer to redraw; the chart reads these fields directly on its own
            // tick and does not use this counter.
            RefreshNeeded++;
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void Write4002Response(Transaction Trans)
        {
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void Read2000Response(Transaction Trans)
        {
            // Same bounds check as Read4002Response. Member numbers here belong to the input
            // class, so equal numbers mean different fields: 29 is OverTemp here but LeakageMax
            // among the parameters.
            int Loop          = Trans.Instance-1;
            if(Trans.Instance > LineHeatDevices.Count)
                return;
            LineHeatDeviceDataClass DeviceData = LineHeatDevices[Loop];

            foreach(CmiPoint MyPoint in Trans.PointsList)
            {
                switch(MyPoint.Member)
                {
                    case 30: DeviceData.State             = MyPoint.ByteValue; break;
                    case 31: DeviceData.Power             = MyPoint.FloatValue; break;
                    case 29: DeviceData.OverTemp          = MyPoint.FloatValue; break;
                    case 24: DeviceData.Current           = MyPoint.FloatValue; break;
                    // Faults is the 32-bit word that DecodeFaultMask splits into flags before each
                    // redraw.
                    case 23: DeviceData.Faults            = MyPoint.UInt32Value; break;
                    case 26: DeviceData.Resistance        = MyPoint.FloatValue; break;
                    case 25: DeviceData.Voltage           = MyPoint.FloatValue; break;
                    case 27: DeviceData.Wattage           = MyPoint.FloatValue; break;
                    case 28: DeviceData.Leakage           = MyPoint.FloatValue; break;
                }
            }
            RefreshNeeded++;
        }
        

        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void UpdateGridTimer_Tick(object sender, EventArgs e)
        {
            // Consumes one pending refresh per tick and redraws every row, so several responses
            // inside one interval still cost one full redraw each over the following ticks.
            if(RefreshNeeded == 0)
                return;

            RefreshNeeded--;

            lock(LineHeatDevices)
            {
                // Held for the whole redraw so the value changes below do not trigger edit
                // marking.
                Loading = true;

                foreach(LineHeatDeviceDataClass DeviceData in LineHeatDevices)
                {
                    // Fault flags are refreshed first because the colours of the limit cells below
                    // depend on them.
                    DecodeFaultMask(DeviceData);

                    // Row k-1 belongs to instance k; Load created them together.
                    int RowIndex = DeviceData.Instance - 1;
                    DataGridViewRow Row = Grid.Rows[RowIndex];

                    // Live readings are always overwritten; each editable cell is refreshed only
                    // while it carries no Edited tag, so a pending edit survives polling.
                    Row.Cells[ColIndex.Current].Value        = DeviceData.Current.ToString("F3");
                    Row.Cells[ColIndex.Voltage].Value        = DeviceData.Voltage.ToString("F1");
                    Row.Cells[ColIndex.Leakage].Value        = DeviceData.Leakage.ToString("F1");
                    Row.Cells[ColIndex.Resistance].Value     = DeviceData.Resistance.ToString("F1");
                    if((String)Row.Cells[ColIndex.R_Expected].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.R_Expected].Value = DeviceData.ExpectedResistance.ToString("F1");
                    }

                    if((String)Row.Cells[ColIndex.ResMax].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.ResMax].Value = DeviceData.ResMax.ToString("F1");
                        // A limit cell turns salmon while its matching fault flag is set, for
                        // example ResMax while bit 0x0004 of the fault word is set, and white
                        // otherwise.
                        Row.Cells[ColIndex.ResMax].Style.BackColor = DeviceData.FaultsIndication.ResOutOfSpecHigh ? Color.Salmon : Color.White;
                    }

                    if((String)Row.Cells[ColIndex.ResMin].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.ResMin].Value = DeviceData.ResMin.ToString("F1");
                        Row.Cells[ColIndex.ResMin].Style.BackColor = DeviceData.FaultsIndication.ResOutOfSpecLow ? Color.Salmon : Color.White;
                    }

                    if((String)Row.Cells[ColIndex.R_Baseline].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.R_Baseline].Value   = DeviceData.ResistanceBaseline.ToString("F1");
                    }

                    if((String)Row.Cells[ColIndex.ResShiftMax].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.ResShiftMax].Value = DeviceData.ResShiftMax.ToString("F1");
                        Row.Cells[ColIndex.ResShiftMax].Style.BackColor = DeviceData.FaultsIndication.ResShiftHigh ? Color.Salmon : Color.White;
                    }

                    if((String)Row.Cells[ColIndex.ResShiftMin].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.ResShiftMin].Value = DeviceData.ResShiftMin.ToString("F1");
                        Row.Cells[ColIndex.ResShiftMin].Style.BackColor = DeviceData.FaultsIndication.ResShiftLow ? Color.Salmon : Color.White;
                    }

                    if((String)Row.Cells[ColIndex.CurrentMax].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.CurrentMax].Value = DeviceData.CurrentMax.ToString("F3");
                        Row.Cells[ColIndex.CurrentMax].Style.BackColor = DeviceData.FaultsIndication.CurrentHigh ? Color.Salmon : Color.White;
                    }

                    if((String)Row.Cells[ColIndex.CurrentMin].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.CurrentMin].Value = DeviceData.CurrentMin.ToString("F3");
                        Row.Cells[ColIndex.CurrentMin].Style.BackColor = DeviceData.FaultsIndication.CurrentLow ? Color.Salmon : Color.White;
                    }

                    if((String)Row.Cells[ColIndex.LeakageMax].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.LeakageMax].Value = (DeviceData.LeakageMax).ToString("F2");
                        Grid.Rows[RowIndex].Cells[ColIndex.LeakageMax].Style.BackColor = DeviceData.FaultsIndication.LeakageHigh ? Color.Salmon : Color.White;
                    }

                    if((String)Row.Cells[ColIndex.LeakageMin].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.LeakageMin].Value = (DeviceData.LeakageMin).ToString("F2");
                        Row.Cells[ColIndex.LeakageMin].Style.BackColor = DeviceData.FaultsIndication.LeakageLow ? Color.Salmon : Color.White;
                    }

                    Row.Cells[ColIndex.Power].Value          = DeviceData.Power.ToString("F1");
                    if((String)Row.Cells[ColIndex.MaxPower].Tag != "Edited")
                        Row.Cells[ColIndex.MaxPower].Value           = DeviceData.MaxPower.ToString("F1");
                    Row.Cells[ColIndex.Wattage].Value        = DeviceData.Wattage.ToString("F1");
                    Row.Cells[ColIndex.State].Value          = DeviceData.State.ToString();
                    Row.Cells[ColIndex.DesiredState].Value   = DeviceData.DesiredState.ToString();

                    if((String)Row.Cells[ColIndex.StartState].Tag != "Edited")
                        Row.Cells[ColIndex.StartState].Value     = DeviceData.StartState.ToString();
                    
                    
                    if((String)Row.Cells[ColIndex.FaultEnables].Tag != "Edited")
                    {
                        // The fault word is shown with at least four hex digits, so 20 becomes
                        // 0x0014, with a tooltip listing the decoded faults.
                        Row.Cells[ColIndex.Faults].Value         = "0x" + DeviceData.Faults.ToString("X4");
                        Row.Cells[ColIndex.Faults].ToolTipText   = BuildFaultText(DeviceData.FaultsIndication);
                    }



                    if((String)Row.Cells[ColIndex.FaultEnables].Tag != "Edited")
                    {

                        Row.Cells[ColIndex.FaultEnables].Value = "0x" + DeviceData.FaultEnables.ToString("X4");
                        Row.Cells[ColIndex.FaultEnables].ToolTipText = DecodeEnables(DeviceData.FaultEnables) + "\r\nRight Click for Builder Tool";
                        // A new context menu is built on every refresh so the value it stores
                        // matches what the cell has just been given.
                        Row.Cells[ColIndex.FaultEnables].ContextMenuStrip = AddPopupMenu("Mask Builder for Faults " + DeviceData.Instance.ToString(),new EventHandler(MaskBuilder),DeviceData.Instance,Row.Cells[ColIndex.FaultEnables]);
                    }

                    if((String)Row.Cells[ColIndex.WarningEnables].Tag != "Edited")
                    {
                        Row.Cells[ColIndex.WarningEnables].Value = "0x" + DeviceData.WarningEnables.ToString("X4");
                        Row.Cells[ColIndex.WarningEnables].ToolTipText = DecodeEnables(DeviceData.WarningEnables)+ "\r\nRight Click for Builder Tool";
                        Row.Cells[ColIndex.WarningEnables].ContextMenuStrip = AddPopupMenu("Mask Builder for Warning " + DeviceData.Instance.ToString(),new EventHandler(MaskBuilder),DeviceData.Instance,Row.Cells[ColIndex.WarningEnables]);
                    }
                }
                Loading = false;
            }
        }

        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void PollingTimer_Tick(object sender, EventArgs e)
        {

            // Does nothing until Load has enabled polling, and again after Exit.
            if(PollingEnabled == false)
                return;
            
            // One loop per tick in round-robin order: with 4 loops the requests go 1, 2, 3, 4, 1
            // and so on.
            Request2000(PollingInstance);

            PollingInstance++;
            // The wrap test follows the increment. If Load lowers the count while PollingInstance
            // is higher, one request for the old loop number still goes out, its reply is dropped
            // by the bounds check in Read2000Response, and the next tick starts again at 1.
            if(PollingInstance > NumberOfInstance)
                PollingInstance = 1;
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private int AddColumn(string Text,bool ReadOnly,Color HeaderColor,string Tags)
        {
            int Index = AddColumn(Text,ReadOnly,HeaderColor);
            Grid.Columns[Index].Tag = Tags;
            return(Index);
        }
        /// <summary>
        /// Builds a one-item context menu whose item Tag carries the loop, the cell and a copy of
        /// the cell's current text; MaskBuilder reads them back when the item is clicked.
        /// Cell.Value must already be set, as it is when the refresh calls this.
        /// </summary>
        private ContextMenuStrip AddPopupMenu(string Text,EventHandler Handler,int Instance,DataGridViewCell Cell)
        {
            ContextMenuStrip DataGridViewContextMenu = new ContextMenuStrip();

            // Create a new ToolStripMenuItem for the Tag option
            ToolStripMenuItem MaskBuilderMenuItem = new ToolStripMenuItem(Text);

            // Set the value in the Tag
            MaskBuilderCellClass MaskBuilderCell = new MaskBuilderCellClass();
            MaskBuilderCell.Instance             = Instance;
            MaskBuilderCell.Cell                 = Cell;
            MaskBuilderCell.ValueString          = Cell.Value.ToString();
            MaskBuilderMenuItem.Tag = MaskBuilderCell;

            // Add the EventHandler for the Click event
            MaskBuilderMenuItem.Click += Handler;

            // Add the ToolStripMenuItem to the menu
            DataGridViewContextMenu.Items.Add(MaskBuilderMenuItem);
            return(DataGridViewContextMenu);
        }

        private void GraphResistance(object sender,EventArgs e)
        {
            GraphingForm MyGraphingForm = new GraphingForm("Hello");
            MyGraphingForm.Show();
        }
        private void GraphShift(object sender, EventArgs e)
        {
        }

        private void GraphCurrent(object sender, EventArgs e)
        {
        }

        private void GraphLeakage(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Queues a priority write of 1 to the heater fault reset output of instance 1 only. Here
        /// the Watbus connection is chosen by the connection count rather than by WatbusDevice
        /// being set.
        /// </summary>
        public void ResetFaults()
        {
            Transaction Trans      = new Transaction();
            Trans.Address          = Device.DeviceInfo.Zone;
            Trans.EcatDevice       = Device.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress  = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice     = Device.WatbusDevice;
            if(Device.WatbusConnections.Count > 0)
                Trans.Connection   = Device.WatbusConnections[0];
            Trans.Command          = "WriteSingle";
            Trans.DataType         = "Byte";
            Trans.ByteValue        = 1;
            Trans.Instance         = 1;
            Trans.Class            = Protocol.Classes.Coe3000Outputs;
            Trans.Member           = Protocol.Coe3000OutputMembers.HeaterFaultReset;
            Trans.ReadCallback     = new Callback(ResetResponse);
            Trans.PriorityWrite    = 1;
            TransManagerRef.QueueRequest(Trans);
        }
        public void ResetResponse(Transaction Trans)
        {}
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        // baseline all units
        public void BaselineAll()
        {
            // Starts a baseline on every loaded loop in turn; each call also queues a parameter
            // reread for that loop.
            for(byte Instance = 1;Instance <= NumberOfInstance;Instance++)
            {
                Baseline(Instance);
            }

        }
        public void Baseline(byte Instance)
        {
            // Queues a priority write of 1 to this loop's initiate-baseline output, then a
            // parameter reread so the new baseline values reach the grid once the device answers.
            Transaction Trans      = new Transaction();
            Trans.Address          = Device.DeviceInfo.Zone;
            Trans.EcatDevice       = Device.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress  = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice     = Device.WatbusDevice;
            if(Device.WatbusConnections.Count > 0)
                Trans.Connection   = Device.WatbusConnections[0];
            Trans.Command          = "WriteSingle";
            Trans.DataType         = "Byte";
            Trans.ByteValue        = 1;
            Trans.Instance         = Instance;
            Trans.Class            = Protocol.Classes.Coe3000Outputs;
            Trans.Member           = Protocol.Coe3000OutputMembers.InitiateBaseline;
            Trans.ReadCallback     = new Callback(BaselineResponse);
            Trans.PriorityWrite    = 1;
            TransManagerRef.QueueRequest(Trans);
            Request4002(Instance);
        }
        public void BaselineResponse(Transaction Trans)
        {}
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void MaskBuilder(object sender, EventArgs e)
        {
            // The sender is the menu item built by AddPopupMenu, and its Tag holds the value
            // copied when the menu was last rebuilt. The form receives the menu text, that copy
            // and the cell itself.
            ToolStripMenuItem TagMenuItem                   = (ToolStripMenuItem)sender;
            MaskBuilderCellClass MaskBuilderCell            = (MaskBuilderCellClass)TagMenuItem.Tag;

            MaskBuilderForm MyMaskBuilder                   = new MaskBuilderForm(TagMenuItem.Text, MaskBuilderCell.ValueString,MaskBuilderCell.Cell);
            MyMaskBuilder.Show();
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private int AddColumn(string Text,bool ReadOnly,Color HeaderColor)
        {
            // Sizes each column to its header text measured in 10-point Arial on a 1×1 scratch
            // bitmap, then adds a pad: 7 under 40 px, 5 under 70 px, otherwise 4. Example: a
            // header measuring 55.3 px becomes (int)60.3 = 60 px wide.
            Font MyFont = new Font("Arial", 10);

            Bitmap objBitmap = new Bitmap(1, 1);
            Graphics objGraphics = Graphics.FromImage(objBitmap);

            SizeF MySize;
            MySize = objGraphics.MeasureString(Text, MyFont);

            int Padding;

            // Header visual styles must be off for the header BackColor set below to show.
            Grid.EnableHeadersVisualStyles=false;

            DataGridViewTextBoxColumn TextColumn = new DataGridViewTextBoxColumn();

            TextColumn.DefaultCellStyle.Font   = MyFont;
            TextColumn.HeaderCell.Style.BackColor = HeaderColor;
            TextColumn.HeaderText              = Text;
            TextColumn.ReadOnly                = ReadOnly;
            // Auto sizing is off so the computed width is kept.
            TextColumn.AutoSizeMode            = DataGridViewAutoSizeColumnMode.None;
            if(MySize.Width < 40)
                Padding = 7;
            else if(MySize.Width < 70)
                Padding = 5;
            else Padding = 4;
            TextColumn.Width                   = (int)(MySize.Width+Padding);
            Grid.Columns.Add(TextColumn);
            // The returned index is what Setup stores in ColIndex.
            return(TextColumn.Index);
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        private void DecodeFaultMask(LineHeatDeviceDataClass Device)
        {
            // Splits the 32-bit Faults word into one flag per bit, from 0x0001 to 0x0800. Higher
            // bits set no flag but still keep None false. Example: 0x0014 sets ResOutOfSpecHigh
            // and CurrentHigh.
            Device.FaultsIndication.None            = (Device.Faults == 0) ? true : false;
            Device.FaultsIndication.ResShiftHigh    = ((Device.Faults & ((UInt32)0x0001)) == ((UInt32)0x0001)) ? true : false;
            Device.FaultsIndication.ResShiftLow     = ((Device.Faults & ((UInt32)0x0002)) == ((UInt32)0x0002)) ? true : false;
            Device.FaultsIndication.ResOutOfSpecHigh= ((Device.Faults & ((UInt32)0x0004)) == ((UInt32)0x0004)) ? true : false;
            Device.FaultsIndication.ResOutOfSpecLow = ((Device.Faults & ((UInt32)0x0008)) == ((UInt32)0x0008)) ? true : false;
            Device.FaultsIndication.CurrentHigh     = ((Device.Faults & ((UInt32)0x0010)) == ((UInt32)0x0010)) ? true : false;
            Device.FaultsIndication.CurrentLow      = ((Device.Faults & ((UInt32)0x0020)) == ((UInt32)0x0020)) ? true : false;
            Device.FaultsIndication.FetOverTemp     = ((Device.Faults & ((UInt32)0x0040)) == ((UInt32)0x0040)) ? true : false;
            Device.FaultsIndication.LeakageHigh     = ((Device.Faults & ((UInt32)0x0080)) == ((UInt32)0x0080)) ? true : false;
            Device.FaultsIndication.LeakageLow      = ((Device.Faults & ((UInt32)0x0100)) == ((UInt32)0x0100)) ? true : false;
            Device.FaultsIndication.ShortedOutput   = ((Device.Faults & ((UInt32)0x0200)) == ((UInt32)0x0200)) ? true : false;
            Device.FaultsIndication.HeaterOpen      = ((Device.Faults & ((UInt32)0x0400)) == ((UInt32)0x0400)) ? true : false;
            Device.FaultsIndication.FetShortedOn    = ((Device.Faults & ((UInt32)0x0800)) == ((UInt32)0x0800)) ? true : false;
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public string BuildFaultText(FaultIndicatorClass FaultsIndication)
        {
            // Lists each set flag with its bit value on its own line; with no faults the text ends
            // in NoFaults with no newline. It reads the flags DecodeFaultMask sets, so that must
            // run first, as it does in the refresh.
            string Text;
            Text = "Decoded:\r\n\r\n";
            if(FaultsIndication.None)
                Text += "NoFaults";
            if(FaultsIndication.ResShiftHigh)
                Text += "Resistance Shift Higher  " +  "0x0001" + "\r\n";
            if(FaultsIndication.ResShiftLow)
                Text += "Resistance Shift Lower  " +   "0x0002" + "\r\n";
            if(FaultsIndication.ResOutOfSpecHigh)
                Text += "Resistance Out of Spec High  "+ "0x0004" + "\r\n";
            if(FaultsIndication.ResOutOfSpecLow)
                Text += "Resistance Out of Spec Low  " +"0x0008" + "\r\n";
            if(FaultsIndication.CurrentHigh)
                Text += "Current High  " +               "0x0010" + "\r\n";
            if(FaultsIndication.CurrentLow)
                Text += "Current Low  " +                "0x0020" + "\r\n";
            if(FaultsIndication.FetOverTemp)
                Text += "FET OverTemp  " +               "0x0040" + "\r\n";
            if(FaultsIndication.LeakageHigh)
                Text += "Leakage High  " +               "0x0080" + "\r\n";
            if(FaultsIndication.LeakageLow)
                Text += "Leakage Low  " +                "0x0100" + "\r\n";
            if(FaultsIndication.ShortedOutput)
                Text += "Output Shorted  " +             "0x0200" + "\r\n";
            if(FaultsIndication.HeaterOpen)
                Text += "Heater Open  " +                "0x0400" + "\r\n";
            if(FaultsIndication.FetShortedOn)
                Text += "FET failed On  "+               "0x0800" + "\r\n";
            return(Text);
        }
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public string DecodeEnables(int EnableCodes)
        {
            // Names each set bit of a fault or warning enable mask, bits 0x01 to 0x40, a layout
            // different from the fault word's. Zero returns None at once, and higher bits are not
            // named. Example: 0x05 lists Shorted Heater and Current Level.
            string Text;
            Text = "Decoded:\r\n\r\n";
            if(EnableCodes == 0)
            {
                Text += "None";
                return(Text);
            }
            if((EnableCodes & 0x01) == 0x01)
                Text+= "Shorted Heater\r\n";
            if((EnableCodes & 0x02) == 0x02)
                Text+= "Open Heater\r\n";
            if((EnableCodes & 0x04) == 0x04)
                Text+= "Current Level\r\n";
            if((EnableCodes & 0x08) == 0x08)
                Text+= "Leakage Level\r\n";
            if((EnableCodes & 0x10) == 0x10)
                Text+= "Restance Shift\r\n";
            if((EnableCodes & 0x20) == 0x20)
                Text+= "Restance OutofSpec\r\n";
            if((EnableCodes & 0x40) == 0x40)
                Text+= "Switch OverTemp\r\n";
            return(Text);
        }
    }
}
