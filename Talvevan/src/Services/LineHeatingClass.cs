/*
 * Runs a set of heater channels from a WinForms screen: a timer polls one channel per tick through
 * the shared transaction manager, the replies fill fields on HeaterClass objects, and after each
 * full sweep five grids and one chart are redrawn from those fields. The grid and chart fields,
 * TransManagerRef and the heater list must be in place before the first Start, which builds the
 * grid rows once. Each data row keeps a ZCMIClass locator in its Tag naming the class, member,
 * units and data type behind it, and the Update methods count rows in the exact order the Setup
 * methods laid them down. Values typed into the new-value column go out through WriteAnyPending
 * and WriteValue, and the state, fault-reset and baseline commands are queued the same way with an
 * empty reply handler. The remaining public methods zoom and pan the chart axes.
 */
namespace Talvevan.Services
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    /// <summary>
    /// Holds the heater list, the polling timer and the controls it writes to; the timer is a
    /// System.Windows.Forms.Timer, so its Tick and the grid refreshes it starts run on the thread
    /// that owns the form.
    /// </summary>
    internal class LineHeatingClass
    {
        /// <summary>
        /// Column indexes shared by every grid: parameter name, displayed value, the user's new
        /// value to write, and the plot checkbox. Only MyGrid rows get chart series, so CHECK_COL
        /// is read only for MyGrid rows.
        /// </summary>
        private const int NAME_COL = 0;
        private const int VALUE_COL = 1;
        private const int NEW_COL = 2;
        private const int CHECK_COL = 3;
        /// <summary>
        /// Fraction of the current Y range that each zoom step moves an axis limit by; with a range
        /// of 50 the step is 10.
        /// </summary>
        private const double CHART_PERCENT = 0.2;
        /// <summary>
        /// Set from outside before Start; every Setup and Update method uses these controls without
        /// a null check.
        /// </summary>
        public DataGridView MyGrid;
        public DataGridView MyAlarmGrid;
        public DataGridView MyCurrentAlarmGrid;
        public DataGridView MySettingsGrid;
        public DataGridView MyCalGrid;
        public Chart MyChart;

        /// <summary>
        /// Queue through which every read and write here is sent; results come back through the
        /// ReadCallback set on each transaction.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// One entry per channel in channel order; the list index is the polling channel, and grid
        /// row positions are computed from the same order.
        /// </summary>
        public List<HeaterClass> Heaters;

        private Timer RefreshTimer;
        /// <summary>
        /// Set by the first Start so grid setup and the MyGrid event hookup happen only once.
        /// </summary>
        private bool HasRun;
        /// <summary>
        /// Index into Heaters of the channel polled on the next tick; wraps to 0 after the last
        /// heater.
        /// </summary>
        private int CurrentPollingChannel;
        private int CurrentAlarmChannel;
        /// <summary>
        /// X coordinate for chart points; every point added in one sweep shares this value and it
        /// rises by one after each sweep, so the X axis counts sweeps rather than seconds.
        /// </summary>
        private double CurrentX;

        /// <summary>
        /// Creates an empty heater list and a timer that stays off until Start; heaters are added
        /// later by SetNumberOfHeaters.
        /// </summary>
        public LineHeatingClass()
        {
            Heaters = new List<HeaterClass> {
            };
            RefreshTimer = new Timer();
            // One channel is polled per tick, so a sweep of N heaters takes about N × 120 ms, e.g.
            // 480 ms for four heaters.
            RefreshTimer.Interval = 120;
            RefreshTimer.Tick += RefreshTimer_Tick;
            CurrentPollingChannel = 0;
            CurrentAlarmChannel = 0;
        }

        /// <summary>
        /// Replaces the heater list with Number new heaters numbered 1 to Number; zero or a
        /// negative count leaves the list empty. Grids built by an earlier Start are not rebuilt,
        /// so the count belongs before the first Start.
        /// </summary>
        public void SetNumberOfHeaters(int Number)
        {
            int Index;

            Heaters.Clear();
            for (Index = 0; Index < Number; Index++) {
                HeaterClass NewHeater;

                NewHeater = new HeaterClass();
                NewHeater.ChannelNumber = Index + 1;
                NewHeater.Instance = (byte)(Index + 1);
                // Instances run 1 to 4 and then start over: channel 5 gets instance 1 and channel
                // 8 gets 4. Only one 4 is taken off, so channel 9 would get 5.
                if (NewHeater.Instance > 4) {
                    NewHeater.Instance -= 4;
                }
                Heaters.Add(NewHeater);
            }
        } // end SetNumberOfHeaters

        /// <summary>
        /// Turns polling on at every call but builds the grids and attaches the MyGrid handlers
        /// only on the first; Stop followed by Start resumes polling without duplicating rows or
        /// handlers.
        /// </summary>
        public void Start()
        {
            RefreshTimer.Enabled = true;

            if (HasRun) {
                return;
            }
            else {
                HasRun = true;
                // The setup methods read Heaters, so the heater count must already be set; the
                // Update methods later index rows assuming exactly these layouts.
                SetupGridAndChart();
                SetupResistanceAlarmGrid();
                SetupCurrentAlarmGrid();
                SetupSettingsGrid();
                SetupCalibrationGrid();
                MyGrid.CellContentClick += MyGrid_CellContentClick;
                MyGrid.CellValueChanged += MyGrid_CellValueChanged;
            }
        } // end Start

        /// <summary>
        /// Halts polling only; grids and chart keep their last values, and writes or commands can
        /// still be queued.
        /// </summary>
        public void Stop()
        {
            RefreshTimer.Enabled = false;
        } // end Stop

        /// <summary>
        /// Maps a state name to the byte DoStateChange writes: Idle gives 0; Ping, Startup and
        /// Startup/Ping all give 1; Run gives 5. Any other string, including a different case such
        /// as "run", sends nothing.
        /// </summary>
        public void ChangeState(string NewState)
        {
            switch (NewState) {
                case "Idle":
                    DoStateChange(0);
                    break;
                case "Ping":
                    DoStateChange(1);
                    break;
                case "Startup":
                    DoStateChange(1);
                    break;
                case "Startup/Ping":
                    DoStateChange(1);
                    break;
                case "Run":
                    DoStateChange(5);
                    break;
            }
        } // end ChangeState

        /// <summary>
        /// Queues a one-byte write of NewState to class 193 member 21, instance 1, on the first
        /// heater's device only, so it needs at least one heater with MyDevice set. The EtherCAT
        /// address and the first Watbus connection are copied only when present, the same routing
        /// the polls use.
        /// </summary>
        public void DoStateChange(byte NewState)
        {
            Transaction Trans;

            Trans = new Transaction();
            Trans.Address = Heaters[0].MyDevice.DeviceInfo.Zone;
            Trans.EcatDevice = Heaters[0].MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Heaters[0].MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Heaters[0].MyDevice.WatbusDevice;
            if (Heaters[0].MyDevice.WatbusConnections.Count > 0) Trans.Connection = Heaters[0].MyDevice.WatbusConnections[0];
            Trans.Command = "WriteSingle";
            Trans.DataType = "Byte";
            Trans.ByteValue = NewState;
            Trans.Instance = 1;
            Trans.Class = 193;
            Trans.Member = 21;
            Trans.ReadCallback = WriteResponse;
            // Marked as a priority write, like every write this class queues.
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        } // end DoStateChange

        /// <summary>
        /// Queues the byte 1 to class 193 member 23, instance 1, on the first heater's device, with
        /// the same routing and the same need for Heaters[0] to have a device as DoStateChange.
        /// </summary>
        public void ResetFaults()
        {
            Transaction Trans;

            Trans = new Transaction();
            Trans.Address = Heaters[0].MyDevice.DeviceInfo.Zone;
            Trans.EcatDevice = Heaters[0].MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Heaters[0].MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Heaters[0].MyDevice.WatbusDevice;
            if (Heaters[0].MyDevice.WatbusConnections.Count > 0) Trans.Connection = Heaters[0].MyDevice.WatbusConnections[0];
            Trans.Command = "WriteSingle";
            Trans.DataType = "Byte";
            Trans.ByteValue = 1;
            Trans.Instance = 1;
            Trans.Class = 193;
            Trans.Member = 23;
            Trans.ReadCallback = WriteResponse;
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        } // end ResetFaults

        // Polling methods

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // Each tick queues three class reads for one channel; their callbacks store the
            // results on that channel's heater.
            RequestCoe2000Data(CurrentPollingChannel);
            RequestCoe4002Data(CurrentPollingChannel);
            RequestSppData(CurrentPollingChannel);
            CurrentPollingChannel++;
            // After the last channel the index wraps and all five grids plus the chart are redrawn
            // once from the heater fields; with three heaters this happens on every third tick.
            if (CurrentPollingChannel >= Heaters.Count) {
                CurrentPollingChannel = 0;
                UpdateGridAndChart();
                UpdateSettingsGrid();
                UpdateResistanceAlarmGrid();
                UpdateCurrentAlarmGrid();
                UpdateCalibrationGrid();
            }
        } // end RefreshTimer_Tick

        /// <summary>
        /// Queues a read of class 192 at the heater's zone and instance, answered by
        /// Poll2000Response. A heater without MyDevice is skipped before queueing, so its fields
        /// keep their previous values. Tag carries the heater so the reply is stored without a
        /// lookup.
        /// </summary>
        private void RequestCoe2000Data(int Channel)
        {
            Transaction Trans;
            HeaterClass SelectHeater;

            Trans = new Transaction();
            SelectHeater = Heaters[Channel];
            Trans.Command = "ReadClass";
            Trans.Address = SelectHeater.ZoneAddress;
            Trans.Instance = SelectHeater.Instance;
            Trans.Class = 192;
            Trans.ReadCallback = Poll2000Response;
            if (SelectHeater.MyDevice == null) {
                return;
            }
            // EcatAddress is filled only when an EtherCAT device exists, and Connection only when
            // at least one Watbus connection exists; otherwise those fields keep the values of a
            // new Transaction.
            Trans.EcatDevice = SelectHeater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = SelectHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = SelectHeater.MyDevice.WatbusDevice;
            if (SelectHeater.MyDevice.WatbusConnections.Count > 0) Trans.Connection = SelectHeater.MyDevice.WatbusConnections[0];
            Trans.Tag = SelectHeater;
            TransManagerRef.QueueRequest(Trans);
        } // RequestCoe2000Data

        /// <summary>
        /// Copies each returned class 192 point into the heater from Tag by member number; unknown
        /// members are ignored, and an empty reply changes nothing, not even the wattage.
        /// </summary>
        private void Poll2000Response(Transaction Trans)
        {
            HeaterClass SelectHeater;
            int Index;

            SelectHeater = (HeaterClass)Trans.Tag;
            Index = Trans.Instance - 1;
            if (Trans.PointsList.Count < 1)
                return;
            foreach (CmiPoint tPoint in Trans.PointsList) {
                switch (tPoint.Member) {
                    case 26:
                        SelectHeater.LoadResistance = tPoint.FloatValue;
                        break;
                    case 24:
                        SelectHeater.LoadCurrent = tPoint.FloatValue;
                        break;
                    case 25:
                        SelectHeater.LoadVoltage = tPoint.FloatValue;
                        break;
                    case 27:
                        SelectHeater.LoadWattage = tPoint.FloatValue;
                        break;
                    case 31:
                        SelectHeater.ActualPower = tPoint.FloatValue;
                        break;
                    case 28:
                        SelectHeater.LeakageCurrent = tPoint.FloatValue;
                        break;
                    case 29:
                        SelectHeater.DeviceTemperature = tPoint.FloatValue;
                        break;
                    case 30:
                        SelectHeater.ActualHeaterState = tPoint.ByteValue;
                        break;
                    case 23:
                        SelectHeater.FaultFlags = tPoint.UInt32Value;
                        break;
                }
            }
            // The member 27 wattage is replaced by current × voltage × output percent / 100, using
            // the fields after this reply: 2 A, 120 V and 50 % give 120 W. If a reply lacked one
            // of those members, the older stored value is used.
            SelectHeater.LoadWattage = (float)(SelectHeater.LoadCurrent * SelectHeater.LoadVoltage *
                 SelectHeater.ActualPower / 100.0);
        } // Poll2000Response

        /// <summary>
        /// Same routing and device check as RequestCoe2000Data, but reads class 198, whose members
        /// feed the alarm and settings grids, into PollCoe4002Response.
        /// </summary>
        private void RequestCoe4002Data(int Channel)
        {
            Transaction Trans;
            HeaterClass SelectHeater;

            Trans = new Transaction();
            SelectHeater = Heaters[Channel];
            Trans.Command = "ReadClass";
            Trans.Address = SelectHeater.ZoneAddress;
            Trans.Instance = SelectHeater.Instance;
            Trans.Class = 198;
            Trans.ReadCallback = PollCoe4002Response;
            if (SelectHeater.MyDevice == null) {
                return;
            }
            Trans.EcatDevice = SelectHeater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = SelectHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = SelectHeater.MyDevice.WatbusDevice;
            if (SelectHeater.MyDevice.WatbusConnections.Count > 0) Trans.Connection = SelectHeater.MyDevice.WatbusConnections[0];
            Trans.Tag = SelectHeater;
            TransManagerRef.QueueRequest(Trans);
        } // RequestCoe4002Data

        /// <summary>
        /// Stores class 198 members into the heater's baseline, scale, alarm, filter and settings
        /// fields. Members 32 to 34 fill the same filter-time fields that PollSppResponse fills
        /// from class 29, so whichever reply is handled last decides what is stored.
        /// </summary>
        private void PollCoe4002Response(Transaction Trans)
        {
            HeaterClass SelectHeater;
            int Index;

            SelectHeater = (HeaterClass)Trans.Tag;
            Index = Trans.Instance - 1;
            if (Trans.PointsList.Count < 1)
                return;
            foreach (CmiPoint TempPoint in Trans.PointsList) {
                switch (TempPoint.Member) {
                    case 20:
                        SelectHeater.CurrentBaseLine = TempPoint.FloatValue;
                        break;
                    case 21:
                        SelectHeater.ResistanceBaseLine = TempPoint.FloatValue;
                        break;
                    case 22:
                        SelectHeater.LeakageBaseLine = TempPoint.FloatValue;
                        break;
                    case 18:
                        SelectHeater.OutputPowerScaleHigh = TempPoint.FloatValue;
                        break;
                    case 19:
                        SelectHeater.OutputPowerScaleLow = TempPoint.FloatValue;
                        break;
                    case 31:
                        SelectHeater.OverTempHighSetPoint = TempPoint.FloatValue;
                        break;
                    case 23:
                        SelectHeater.ResistanceAlarmHighShift = TempPoint.FloatValue;
                        break;
                    case 24:
                        SelectHeater.ResistanceAlarmLowShift = TempPoint.FloatValue;
                        break;
                    case 25:
                        SelectHeater.ResistanceAlarmHighSetpoint = TempPoint.FloatValue;
                        break;
                    case 26:
                        SelectHeater.ResistanceAlarmLowSetpoint = TempPoint.FloatValue;
                        break;
                    case 27:
                        SelectHeater.CurrentAlarmHighSetpoint = TempPoint.FloatValue;
                        break;
                    case 28:
                        SelectHeater.CurrentAlarmLowSetpoint = TempPoint.FloatValue;
                        break;
                    case 29:
                        SelectHeater.LeakageHighSetPoint = TempPoint.FloatValue;
                        break;
                    case 30:
                        SelectHeater.LeakageLowSetPoint = TempPoint.FloatValue;
                        break;
                    case 32:
                        SelectHeater.FilterTimeCurrent = TempPoint.FloatValue;
                        break;
                    case 34:
                        SelectHeater.FilterTimeResistance = TempPoint.FloatValue;
                        break;
                    case 33:
                        SelectHeater.FilterTimeVoltage = TempPoint.FloatValue;
                        break;
                    case 17:
                        // Member 17 arrives as a byte and is shown through GetHeaterStateString in
                        // the settings grid.
                        SelectHeater.InitialHeaterState = TempPoint.ByteValue;
                        break;
                    case 36:
                        SelectHeater.ExpectedResistance = TempPoint.FloatValue;
                        break;
                }
            }
        } // PollCoe4002Response

        /// <summary>
        /// Reads class 29 for one channel with the same routing and device check as the other
        /// polls; results go to PollSppResponse.
        /// </summary>
        private void RequestSppData(int Channel)
        {
            Transaction Trans;
            HeaterClass SelectHeater;

            // Class 29 holds the gains, offsets and filter times shown on the Heater Cal tab.
            Trans = new Transaction();
            SelectHeater = Heaters[Channel];
            Trans.Command = "ReadClass";
            Trans.Address = SelectHeater.ZoneAddress;
            Trans.Instance = SelectHeater.Instance;
            Trans.Class = 29;
            Trans.ReadCallback = PollSppResponse;
            if (SelectHeater.MyDevice == null) {
                return;
            }
            Trans.EcatDevice = SelectHeater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = SelectHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = SelectHeater.MyDevice.WatbusDevice;
            if (SelectHeater.MyDevice.WatbusConnections.Count > 0) Trans.Connection = SelectHeater.MyDevice.WatbusConnections[0];
            Trans.Tag = SelectHeater;
            TransManagerRef.QueueRequest(Trans);
        } // RequestSppData

        /// <summary>
        /// Fills the gains and offsets shown by UpdateCalibrationGrid, plus the filter times that
        /// overlap class 198; members not listed are ignored.
        /// </summary>
        private void PollSppResponse(Transaction Trans)
        {
            HeaterClass SelectHeater;
            int Index;

            SelectHeater = (HeaterClass)Trans.Tag;
            Index = Trans.Instance - 1;
            if (Trans.PointsList.Count < 1)
                return;
            foreach (CmiPoint TempPoint in Trans.PointsList) {
                switch (TempPoint.Member) {
                    case 10:
                        SelectHeater.CurrentGain = TempPoint.FloatValue;
                        break;
                    case 11:
                        SelectHeater.CurrentOffset = TempPoint.FloatValue;
                        break;
                    case 35:
                        SelectHeater.VoltageGain = TempPoint.FloatValue;
                        break;
                    case 36:
                        SelectHeater.VoltageOffset = TempPoint.FloatValue;
                        break;
                    case 34:
                        SelectHeater.FilterTimeResistance = TempPoint.FloatValue;
                        break;
                    case 32:
                        SelectHeater.FilterTimeCurrent = TempPoint.FloatValue;
                        break;
                    case 33:
                        SelectHeater.FilterTimeVoltage = TempPoint.FloatValue;
                        break;
                }
            }
        } // PollSppResponse

        /// <summary>
        /// Builds a class 8 read with the same routing and device check as the other polls,
        /// answered by LoopDataResponse.
        /// </summary>
        private void RequestLoopData(int Channel)
        {
            Transaction Trans;
            HeaterClass SelectHeater;

            Trans = new Transaction();
            SelectHeater = Heaters[Channel];
            Trans.Command = "ReadClass";
            Trans.Address = SelectHeater.ZoneAddress;
            Trans.Instance = SelectHeater.Instance;
            Trans.Class = 8;
            Trans.ReadCallback = LoopDataResponse;
            if (SelectHeater.MyDevice == null) {
                return;
            }
            Trans.EcatDevice = SelectHeater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = SelectHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = SelectHeater.MyDevice.WatbusDevice;
            if (SelectHeater.MyDevice.WatbusConnections.Count > 0) Trans.Connection = SelectHeater.MyDevice.WatbusConnections[0];
            Trans.Tag = SelectHeater;
            TransManagerRef.QueueRequest(Trans);
        } // RequestLoopData


        private void LoopDataResponse(Transaction Trans)
        {
            HeaterClass SelectHeater;
            int Index;

            SelectHeater = (HeaterClass)Trans.Tag;
            Index = Trans.Instance - 1;
            if (Trans.PointsList.Count < 1)
                return;
            foreach (CmiPoint TempPoint in Trans.PointsList) {
                switch (TempPoint.Member) {
                }
            }
        } // LoopDataResponse

        /// <summary>
        /// Lays out MyGrid as eight rows per heater: a bold header row with "Channel " and the
        /// number, then seven parameter rows, each with a class 192 locator and its own chart
        /// series. Only the chart series are cleared first, and UpdateGridAndChart counts these
        /// rows from row 0 in exactly this order.
        /// </summary>
        public void SetupGridAndChart()
        {
            int FontSize = 11;

            MyChart.Series.Clear();
            foreach (HeaterClass Heater in Heaters) {
                int RowIndex;
                ZCMIClass TempLocator;

                RowIndex = MyGrid.Rows.Add();
                MyGrid.Rows[RowIndex].Cells[0].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                // The header text contains "Channel", which MyGrid_CellValueChanged tests to tell
                // header rows from parameter rows.
                MyGrid.Rows[RowIndex].Cells[0].Value = "Channel ";
                MyGrid.Rows[RowIndex].Cells[1].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MyGrid.Rows[RowIndex].Cells[1].Value = Heater.ChannelNumber.ToString();
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 30;
                // The locator's Instance is the channel number, not Heater.Instance; pending
                // writes take the instance from the heater, so a write does not use this value.
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "USINT";
                TempLocator.Name = "Actual State";
                CreateGridRowAndChart(MyGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 26;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                // Units starts with spaces because UpdateItem appends it straight after the
                // formatted number, giving e.g. "12.3  Ω".
                TempLocator.DataType = "REAL";
                TempLocator.Units = "  Ω";
                TempLocator.Name = "Resistance";
                CreateGridRowAndChart(MyGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 24;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Units = "  A";
                TempLocator.Name = "Current";
                CreateGridRowAndChart(MyGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 25;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Voltage";
                TempLocator.Units = "  V";
                CreateGridRowAndChart(MyGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 27;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Wattage";
                TempLocator.Units = "  W";
                CreateGridRowAndChart(MyGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 31;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Output Power";
                TempLocator.Units = "  %";
                CreateGridRowAndChart(MyGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 23;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                // Fault Code is marked REAL, so a value typed into its row is parsed and written
                // as a float.
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Fault Code";
                CreateGridRowAndChart(MyGrid, TempLocator);
            }
        } // end SetupGridAndChart

        /// <summary>
        /// Appends a row named after the locator, ties it to a new fast-line series named from the
        /// name plus the channel, e.g. "Resistance3", and stores the locator in the row Tag so
        /// UpdateItem and WriteThisGridPending can find the series, units, class and member. The
        /// chart needs an area named ChartArea1.
        /// </summary>
        public void CreateGridRowAndChart(DataGridView ThisGrid, ZCMIClass ParameterLocator)
        {
            int RowIndex;
            Series TempSeries;

            RowIndex = ThisGrid.Rows.Add();
            ThisGrid.Rows[RowIndex].Cells[NAME_COL].Value = ParameterLocator.Name;
            TempSeries = new Series(ThisGrid.Rows[RowIndex].Cells[NAME_COL].Value.ToString() + ParameterLocator.Channel.ToString());
            TempSeries.ChartType = SeriesChartType.FastLine;
            TempSeries.ChartArea = "ChartArea1";
            TempSeries.XValueType = ChartValueType.Double;
            TempSeries.YValueType = ChartValueType.Double;
            // Storing the series on the locator is what makes UpdateItem plot this row; rows from
            // CreateGridRow have no series and are shown as text only.
            ParameterLocator.ChartSeries = TempSeries;
            ThisGrid.Rows[RowIndex].Tag = ParameterLocator;
            MyChart.Series.Add(TempSeries);
        } // end CreateGridRowAndChart

        /// <summary>
        /// Text-only form used by the alarm, settings and calibration grids: the locator goes in
        /// the Tag, but no series is created.
        /// </summary>
        public void CreateGridRow(DataGridView ThisGrid, ZCMIClass ParameterLocator)
        {
            int RowIndex;

            RowIndex = ThisGrid.Rows.Add();
            ThisGrid.Rows[RowIndex].Cells[NAME_COL].Value = ParameterLocator.Name;
            ThisGrid.Rows[RowIndex].Tag = ParameterLocator;
        } // end CreateGridRow

        /// <summary>
        /// Writes each heater's values into the rows SetupGridAndChart made, advancing RowIndex
        /// eight times per heater, header included, so with two heaters the second header is row 8.
        /// Adding or reordering a row there needs the same change here.
        /// </summary>
        public void UpdateGridAndChart()
        {
            int RowIndex = 0;

            foreach (HeaterClass Heater in Heaters) {
                MyGrid.Rows[RowIndex++].Cells[1].Value = Heater.ChannelNumber.ToString();
                UpdateHeaterStateRow(Heater.ActualHeaterState, MyGrid.Rows[RowIndex++]);
                UpdateItem(Heater.LoadResistance, "F1", MyGrid.Rows[RowIndex++]);
                UpdateItem(Heater.LoadCurrent, "F3", MyGrid.Rows[RowIndex++]);
                UpdateItem(Heater.LoadVoltage, "F2", MyGrid.Rows[RowIndex++]);
                UpdateItem(Heater.LoadWattage, "F1", MyGrid.Rows[RowIndex++]);
                UpdateItem(Heater.ActualPower, "F1", MyGrid.Rows[RowIndex++]);
                // FaultFlags is a 32-bit value converted to float, shown with no decimals and
                // plotted like the other rows.
                UpdateItem(Heater.FaultFlags, "F0", MyGrid.Rows[RowIndex++]);
            }
            // Advanced once per sweep, after every series has its point for this sweep.
            CurrentX++;
        } // end UpdateGridAndChart

        /// <summary>
        /// Builds MyAlarmGrid as eight rows per heater: header, state, high and low percent limits,
        /// positive and negative drift, baseline and actual resistance. The named plot column is
        /// removed first; DataGridView throws when asked to remove a column name it does not have,
        /// so this must run only once, as Start's guard ensures.
        /// </summary>
        public void SetupResistanceAlarmGrid()
        {
            int FontSize = 11;

            MyAlarmGrid.Columns.Remove("colAlarmPlot");
            MyAlarmGrid.Rows.Clear();
            foreach (HeaterClass Heater in Heaters) {
                int RowIndex;
                ZCMIClass TempLocator;

                RowIndex = MyAlarmGrid.Rows.Add();
                MyAlarmGrid.Rows[RowIndex].Cells[0].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MyAlarmGrid.Rows[RowIndex].Cells[0].Value = "Channel ";
                MyAlarmGrid.Rows[RowIndex].Cells[1].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MyAlarmGrid.Rows[RowIndex].Cells[1].Value = Heater.ChannelNumber.ToString();
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                // Typed UINT, a type WriteThisGridPending has no branch for, so nothing entered in
                // this row is sent.
                TempLocator.Member = 23;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "UINT";
                TempLocator.Name = "Resistance State";
                CreateGridRow(MyAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 25;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Units = "  %";
                TempLocator.Name = "Resistance %Alarm High";
                CreateGridRow(MyAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 26;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Resistance %Alarm Low";
                TempLocator.Units = "  %";
                CreateGridRow(MyAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 23;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Resistance Pos Drift ";
                TempLocator.Units = "  Ω";
                CreateGridRow(MyAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 24;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Resistance Neg Drift";
                TempLocator.Units = "  Ω";
                CreateGridRow(MyAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 21;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Resistance Baseline";
                TempLocator.Units = "  Ω";
                CreateGridRow(MyAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 26;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Resistance Actual";
                TempLocator.Units = "  Ω";
                CreateGridRow(MyAlarmGrid, TempLocator);
            }
        } // end SetupResistanceAlarmGrid

        /// <summary>
        /// Builds MyCurrentAlarmGrid as six rows per heater: header, state, high and low current
        /// limits, baseline and actual current, after removing its named plot column once.
        /// </summary>
        public void SetupCurrentAlarmGrid()
        {
            int FontSize = 11;

            MyCurrentAlarmGrid.Columns.Remove("colCurrentPlot");
            MyCurrentAlarmGrid.Rows.Clear();
            foreach (HeaterClass Heater in Heaters) {
                byte SetpointInst, BaselineInst;
                int RowIndex;
                ZCMIClass TempLocator;

                RowIndex = MyCurrentAlarmGrid.Rows.Add();
                MyCurrentAlarmGrid.Rows[RowIndex].Cells[0].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MyCurrentAlarmGrid.Rows[RowIndex].Cells[0].Value = "Channel ";
                MyCurrentAlarmGrid.Rows[RowIndex].Cells[1].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MyCurrentAlarmGrid.Rows[RowIndex].Cells[1].Value = Heater.ChannelNumber.ToString();
                // BaselineInst uses the same 1-to-4 wrap as Heater.Instance, so channel 6 gives 2.
                BaselineInst = (byte)Heater.ChannelNumber;
                if (BaselineInst > 4)
                    BaselineInst -= 4;
                // SetpointInst is twice the channel number, wrapped once at 8: channels 1 to 4
                // give 2, 4, 6 and 8, and channel 5 gives 10 − 8 = 2. These instances live only on
                // the locators, because writes use Heater.Instance.
                SetpointInst = (byte)(((Heater.ChannelNumber - 1) * 2) + 2);
                if (SetpointInst > 8)
                    SetpointInst -= 8;
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 23;
                TempLocator.Instance = SetpointInst;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "UINT";
                TempLocator.Name = "Current State";
                CreateGridRow(MyCurrentAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 27;
                TempLocator.Instance = SetpointInst;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Current Alarm High";
                CreateGridRow(MyCurrentAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 28;
                TempLocator.Instance = SetpointInst;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Current Alarm Low";
                CreateGridRow(MyCurrentAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 20;
                TempLocator.Instance = BaselineInst;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Current Baseline";
                CreateGridRow(MyCurrentAlarmGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 192;
                TempLocator.Member = 24;
                TempLocator.Instance = BaselineInst;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Current Actual";
                CreateGridRow(MyCurrentAlarmGrid, TempLocator);
            }
        } // end SetupCurrentAlarmGrid

        /// <summary>
        /// Refreshes MyAlarmGrid in the eight-row order of SetupResistanceAlarmGrid; the state row
        /// is decoded by UpdateEnumRow, and the rest are shown with one decimal.
        /// </summary>
        public void UpdateResistanceAlarmGrid()
        {
            int RowIndex = 0;

            foreach (HeaterClass Heater in Heaters) {

                MyAlarmGrid.Rows[RowIndex++].Cells[1].Value = Heater.ChannelNumber.ToString();
                UpdateEnumRow(Heater.ResistanceAlarmState, MyAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.ResistanceAlarmHighSetpoint, "F1", MyAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.ResistanceAlarmLowSetpoint, "F1", MyAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.ResistanceAlarmHighShift, "F1", MyAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.ResistanceAlarmLowShift, "F1", MyAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.ResistanceBaseLine, "F1", MyAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.LoadResistance, "F1", MyAlarmGrid.Rows[RowIndex++]);
            }
        } // UpdateResistanceAlarmGrid

        /// <summary>
        /// Six rows per heater, matching SetupCurrentAlarmGrid; currents use three decimals and no
        /// units, so 0.4 shows as "0.400".
        /// </summary>
        public void UpdateCurrentAlarmGrid()
        {
            int RowIndex = 0;

            foreach (HeaterClass Heater in Heaters) {
                MyCurrentAlarmGrid.Rows[RowIndex++].Cells[1].Value = Heater.ChannelNumber.ToString();
                UpdateEnumRow(Heater.CurrentAlarmState, MyCurrentAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.CurrentAlarmHighSetpoint, "F3", MyCurrentAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.CurrentAlarmLowSetpoint, "F3", MyCurrentAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.CurrentBaseLine, "F3", MyCurrentAlarmGrid.Rows[RowIndex++]);
                UpdateItem(Heater.LoadCurrent, "F3", MyCurrentAlarmGrid.Rows[RowIndex++]);
            }
        } // end UpdateCurrentAlarmGrid

        /// <summary>
        /// Builds MySettingsGrid as eight rows per heater from class 198: header, initial state,
        /// max duty, resistance filter time, resistance baseline, expected resistance, current
        /// baseline and over-temperature limit.
        /// </summary>
        public void SetupSettingsGrid()
        {
            int FontSize = 11;

            MySettingsGrid.Columns.Remove("colSettingsPlot");
            MySettingsGrid.Rows.Clear();
            foreach (HeaterClass Heater in Heaters) {
                int RowIndex;
                ZCMIClass TempLocator;

                RowIndex = MySettingsGrid.Rows.Add();
                MySettingsGrid.Rows[RowIndex].Cells[0].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MySettingsGrid.Rows[RowIndex].Cells[0].Value = "Channel ";
                MySettingsGrid.Rows[RowIndex].Cells[1].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MySettingsGrid.Rows[RowIndex].Cells[1].Value = Heater.ChannelNumber.ToString();
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 17;
                TempLocator.Instance = Heater.Instance;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                // Initial State is USINT, so typed text is parsed as a UInt16 and sent as a single
                // byte.
                TempLocator.DataType = "USINT";
                TempLocator.Name = "Initial State";
                CreateGridRow(MySettingsGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 18;
                TempLocator.Instance = Heater.Instance;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                // Member 18 is displayed from OutputPowerScaleHigh with no decimals.
                TempLocator.Name = "Max Duty";
                CreateGridRow(MySettingsGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 34;
                TempLocator.Instance = Heater.Instance;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Filter Time R";
                CreateGridRow(MySettingsGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 21;
                TempLocator.Instance = Heater.Instance;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Resistance Baseline";
                CreateGridRow(MySettingsGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 36;
                TempLocator.Instance = Heater.Instance;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Expected Resistance";
                CreateGridRow(MySettingsGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 20;
                TempLocator.Instance = Heater.Instance;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Current Baseline";
                CreateGridRow(MySettingsGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 198;
                TempLocator.Member = 31;
                // This row alone uses the channel number as instance; as elsewhere, writes use
                // Heater.Instance.
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Over High Temp";
                CreateGridRow(MySettingsGrid, TempLocator);
            }
        } // end SetupSettingsGrid

        /// <summary>
        /// Refreshes the eight-row blocks of SetupSettingsGrid in the same order; Initial State is
        /// shown through GetHeaterStateString.
        /// </summary>
        public void UpdateSettingsGrid()
        {
            int RowIndex = 0;

            foreach (HeaterClass Heater in Heaters) {
                MySettingsGrid.Rows[RowIndex++].Cells[1].Value = Heater.ChannelNumber.ToString();
                UpdateHeaterStateRow(Heater.InitialHeaterState, MySettingsGrid.Rows[RowIndex++]);
                UpdateItem(Heater.OutputPowerScaleHigh, "F0", MySettingsGrid.Rows[RowIndex++]);
                UpdateItem(Heater.FilterTimeResistance, "F1", MySettingsGrid.Rows[RowIndex++]);
                UpdateItem(Heater.ResistanceBaseLine, "F1", MySettingsGrid.Rows[RowIndex++]);
                UpdateItem(Heater.ExpectedResistance, "F1", MySettingsGrid.Rows[RowIndex++]);
                UpdateItem(Heater.CurrentBaseLine, "F3", MySettingsGrid.Rows[RowIndex++]);
                UpdateItem(Heater.OverTempHighSetPoint, "F1", MySettingsGrid.Rows[RowIndex++]);
            }
        } // UpdateSettingsGrid

        /// <summary>
        /// Builds five rows per heater on MyCalGrid, a header followed by current gain and offset
        /// and voltage gain and offset from class 29; no column is removed from this grid.
        /// </summary>
        public void SetupCalibrationGrid()
        {
            int FontSize = 11;

            MyCalGrid.Rows.Clear();
            foreach (HeaterClass Heater in Heaters) {
                int RowIndex;
                ZCMIClass TempLocator;

                RowIndex = MyCalGrid.Rows.Add();
                MyCalGrid.Rows[RowIndex].Cells[0].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MyCalGrid.Rows[RowIndex].Cells[0].Value = "Channel ";
                MyCalGrid.Rows[RowIndex].Cells[1].Style.Font = new System.Drawing.Font("Arial", FontSize, System.Drawing.FontStyle.Bold);
                MyCalGrid.Rows[RowIndex].Cells[1].Value = Heater.ChannelNumber.ToString();
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 29;
                TempLocator.Member = 10;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Current Gain";
                CreateGridRow(MyCalGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 29;
                TempLocator.Member = 11;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Current Offset";
                CreateGridRow(MyCalGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 29;
                TempLocator.Member = 35;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Voltage Gain";
                CreateGridRow(MyCalGrid, TempLocator);
                TempLocator = new ZCMIClass();
                TempLocator.Zone = Heater.ZoneAddress;
                TempLocator.Class = 29;
                TempLocator.Member = 36;
                TempLocator.Instance = (byte)Heater.ChannelNumber;
                TempLocator.Channel = Heater.ChannelNumber;
                TempLocator.Heater = Heater;
                TempLocator.DataType = "REAL";
                TempLocator.Name = "Voltage Offset";
                CreateGridRow(MyCalGrid, TempLocator);
            }
        } // end SetupCalibrationGrid

        /// <summary>
        /// Shows each calibration value with five decimals, e.g. 1.02 as "1.02000", walking the
        /// five-row blocks of SetupCalibrationGrid.
        /// </summary>
        public void UpdateCalibrationGrid()
        {
            int RowIndex = 0;

            foreach (HeaterClass Heater in Heaters) {
                MyCalGrid.Rows[RowIndex++].Cells[1].Value = Heater.ChannelNumber.ToString();
                UpdateItem(Heater.CurrentGain, "F5", MyCalGrid.Rows[RowIndex++]);
                UpdateItem(Heater.CurrentOffset, "F5", MyCalGrid.Rows[RowIndex++]);
                UpdateItem(Heater.VoltageGain, "F5", MyCalGrid.Rows[RowIndex++]);
                UpdateItem(Heater.VoltageOffset, "F5", MyCalGrid.Rows[RowIndex++]);
            }
        } // end UpdateCalibrationGrid

        /// <summary>
        /// Shows ItemValue with the given .NET format string plus the locator's units in the value
        /// column. For rows that own a series, it also adds a point at (CurrentX, ItemValue) and
        /// shows or hides the series from the row's checkbox. Points are added even while a series
        /// is hidden, so checking it again shows the whole history.
        /// </summary>
        private void UpdateItem(float ItemValue, string Precision, DataGridViewRow Row)
        {
            ZCMIClass Locator;
            Series tSeries;

            // Needs a locator in Tag; header rows have none and are never passed here.
            Locator = (ZCMIClass)Row.Tag;
            Row.Cells[VALUE_COL].Value = ItemValue.ToString(Precision) + Locator.Units;
            tSeries = Locator.ChartSeries;
            if (tSeries == null)
                return;
            tSeries.BorderWidth = 2;
            tSeries.Points.AddXY(CurrentX, ItemValue);
            DataGridViewCheckBoxCell tempCheck;

            tempCheck = (DataGridViewCheckBoxCell)Row.Cells[CHECK_COL];
            // A checkbox never touched has a null Value, which counts as unchecked.
            if ((tempCheck.Value != null) && (bool)tempCheck.Value) {
                tSeries.Enabled = true;
            }
            else {
                tSeries.Enabled = false;
            }
        } // end UpdateItem

        /// <summary>
        /// Turns an alarm state code into text: 7 and 37 both show High, 8 and 53 both show Low,
        /// and an unlisted code shows with its number, e.g. 12 as "???12".
        /// </summary>
        private void UpdateEnumRow(ushort ItemEnumValue, DataGridViewRow Row)
        {
            switch (ItemEnumValue) {
                case 0:
                    Row.Cells[VALUE_COL].Value = "----";
                    break;
                case 7:
                    Row.Cells[VALUE_COL].Value = "High";
                    break;
                case 8:
                    Row.Cells[VALUE_COL].Value = "Low";
                    break;
                case 28:
                    Row.Cells[VALUE_COL].Value = "Error";
                    break;
                case 88:
                    Row.Cells[VALUE_COL].Value = "StartUp";
                    break;
                case 61:
                    Row.Cells[VALUE_COL].Value = "None";
                    break;
                case 37:
                    Row.Cells[VALUE_COL].Value = "High";
                    break;
                case 53:
                    Row.Cells[VALUE_COL].Value = "Low";
                    break;
                default:
                    Row.Cells[VALUE_COL].Value = "???" + ItemEnumValue.ToString();
                    break;
            }
        } // end UpdateEnumRow

        /// <summary>
        /// Writes the text for a heater state byte into the value column, without plotting.
        /// </summary>
        private void UpdateHeaterStateRow(byte Value, DataGridViewRow Row)
        {
            Row.Cells[VALUE_COL].Value = GetHeaterStateString(Value);
        } // UpdateHeaterStateRow

        /// <summary>
        /// Reports only the first heater's last polled state, so it needs at least one heater.
        /// </summary>
        public string GetHeaterState()
        {
            return GetHeaterStateString(Heaters[0].ActualHeaterState);
        } // end GetHeaterState

        /// <summary>
        /// Maps state bytes 0 to 8 to names and any other value to "???"; ChangeState sends 0, 1
        /// and 5, which read back here as Idle, Ping and Running.
        /// </summary>
        public string GetHeaterStateString(byte Value)
        {
            switch (Value) {
                case 0:
                    return "Idle";
                case 1:
                    return "Ping";
                case 2:
                    return "Startup";
                case 3:
                    return "Ready";
                case 4:
                    return "Startup Fault";
                case 5:
                    return "Running";
                case 6:
                    return "Running Fault";
                case 7:
                    return "Diagnostics";
                case 8:
                    return "Calibration";
            }
            return "???";
        } // end GetHeaterStateString

        /// <summary>
        /// A checkbox edit stays uncommitted until the cell loses focus, so committing on click
        /// raises CellValueChanged at once, and the next sweep's UpdateItem sees the new check
        /// state.
        /// </summary>
        private void MyGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            MyGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        } // CellContentClick

        /// <summary>
        /// When a header row's checkbox changes, its value is copied to the four rows below, e.g.
        /// checking channel 1's header at row 0 sets Actual State, Resistance, Current and Voltage.
        /// Those copies raise this event again, but parameter names lack "Channel", so nothing
        /// cascades.
        /// </summary>
        private void MyGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if ((MyGrid.Rows[e.RowIndex].Cells[0].Value.ToString().Contains("Channel")) && (e.ColumnIndex == CHECK_COL)) {
                DataGridViewCheckBoxCell tempCell;
                tempCell = (DataGridViewCheckBoxCell)MyGrid.Rows[e.RowIndex].Cells[CHECK_COL];
                MyGrid.Rows[e.RowIndex + 1].Cells[CHECK_COL].Value = MyGrid.Rows[e.RowIndex].Cells[CHECK_COL].Value;
                MyGrid.Rows[e.RowIndex + 2].Cells[CHECK_COL].Value = MyGrid.Rows[e.RowIndex].Cells[CHECK_COL].Value;
                MyGrid.Rows[e.RowIndex + 3].Cells[CHECK_COL].Value = MyGrid.Rows[e.RowIndex].Cells[CHECK_COL].Value;
                MyGrid.Rows[e.RowIndex + 4].Cells[CHECK_COL].Value = MyGrid.Rows[e.RowIndex].Cells[CHECK_COL].Value;
            }
        } // end MyGrid_CellValueChanged

        /// <summary>
        /// Raises the Y minimum by 20 % of the range, rounding to whole numbers once the range
        /// exceeds 100 and to one decimal otherwise: min 0 and max 50 give step 10 and a new min of
        /// 10. A range of 0.2 gives a step that rounds to 0.0, which is under 0.1, so the step
        /// becomes 0 and narrowing stops.
        /// </summary>
        public void ChartMinInc()
        {
            int Digits = 1;
            double Step = 0;

            if (MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum > 100)
                Digits = 0;
            Step = Math.Round((MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum) * CHART_PERCENT, Digits);
            if (Step < .1)
                Step = 0;
            // The new limit is rounded again to the same digits, so a limit off that grid, such as
            // 12.34, snaps to it.
            MyChart.ChartAreas[0].AxisY.Minimum = Math.Round(MyChart.ChartAreas[0].AxisY.Minimum + Step, Digits);
        } // end ChartMinInc

        /// <summary>
        /// Lowers the minimum by the same step, but a step under 0.1 becomes 0.1, so widening
        /// always moves: min 0 and max 0.2 give a new min of −0.1.
        /// </summary>
        public void ChartMinDec()
        {
            int Digits = 1;
            double Step = 0;

            if (MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum > 100)
                Digits = 0;
            Step = Math.Round((MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum) * CHART_PERCENT, Digits);
            if (Step < .1)
                Step = .1;
            MyChart.ChartAreas[0].AxisY.Minimum = Math.Round(MyChart.ChartAreas[0].AxisY.Minimum - Step, Digits);
        } // end ChartMinDec

        /// <summary>
        /// Raises the maximum by 20 % of the range, at least 0.1: min 0 and max 300 exceed 100, so
        /// the step is 60 and the new max is 360.
        /// </summary>
        public void ChartMaxInc()
        {
            int Digits = 1;
            double Step = 0;

            if (MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum > 100)
                Digits = 0;
            Step = Math.Round((MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum) * CHART_PERCENT, Digits);
            if (Step < .1)
                Step = .1;
            MyChart.ChartAreas[0].AxisY.Maximum = Math.Round(MyChart.ChartAreas[0].AxisY.Maximum + Step, Digits);
        } // end ChartMaxInc

        /// <summary>
        /// Lowers the maximum by 20 % of the range; as in ChartMinInc, a step under 0.1 becomes 0,
        /// so a range of 0.2 is left as it is.
        /// </summary>
        public void ChartMaxDec()
        {
            int Digits = 1;
            double Step = 0;

            if (MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum > 100)
                Digits = 0;
            Step = Math.Round((MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum) * CHART_PERCENT, Digits);
            if (Step < .1)
                Step = 0;
            MyChart.ChartAreas[0].AxisY.Maximum = Math.Round(MyChart.ChartAreas[0].AxisY.Maximum - Step, Digits);
        } // end ChartMaxDec

        /// <summary>
        /// Shows the X axis from 0, the X value of the first sweep's points.
        /// </summary>
        public void ChartTimeZero()
        {
            MyChart.ChartAreas[0].AxisX.Minimum = 0;
        } // ChartTimeZero

        /// <summary>
        /// Moves the X minimum forward by half the visible span and leaves the maximum alone: 0 to
        /// 200 becomes 100 to 200.
        /// </summary>
        public void ChartTimeShiftUp()
        {
            double Time = 0;

            Time = MyChart.ChartAreas[0].AxisX.Maximum - MyChart.ChartAreas[0].AxisX.Minimum;
            MyChart.ChartAreas[0].AxisX.Minimum += Time * .5;
        }

        /// <summary>
        /// Ignores a maximum less than 0.01 above the current minimum: with min 5, 5.005 is
        /// rejected and 5.02 is accepted.
        /// </summary>
        public void ChartSetMaxY(double Value)
        {
            if (Value < MyChart.ChartAreas[0].AxisY.Minimum + .01)
                return;
            MyChart.ChartAreas[0].AxisY.Maximum = Value;
        }

        /// <summary>
        /// Ignores a minimum above, or within 0.01 below, the current maximum: with max 10, 9.995
        /// is rejected.
        /// </summary>
        public void ChartSetMinY(double Value)
        {
            if (Value > MyChart.ChartAreas[0].AxisY.Maximum - .01)
                return;
            MyChart.ChartAreas[0].AxisY.Minimum = Value;
        }

        /// <summary>
        /// Sends every non-empty new-value cell in all five grids through WriteThisGridPending.
        /// </summary>
        public void WriteAnyPending()
        {
            WriteThisGridPending(MyGrid, "");
            WriteThisGridPending(MyAlarmGrid, "");
            WriteThisGridPending(MyCurrentAlarmGrid, "");
            WriteThisGridPending(MySettingsGrid, "");
            WriteThisGridPending(MyCalGrid, "");
        }

        /// <summary>
        /// Scans every row for text in the new-value column, parses it by the locator's data type
        /// and queues a write, clearing the cell only after a successful parse so that unparsable
        /// text stays for the user to fix. REAL parses as float, USINT and ENUM as UInt16, and
        /// ENUM8 as byte; rows of other types keep their text and send nothing.
        /// </summary>
        public void WriteThisGridPending(DataGridView ThisGrid, string InstanceSelect)
        {
            foreach (DataGridViewRow TempRow in ThisGrid.Rows) {
                if (TempRow.Cells[NEW_COL].Value != null) {
                    string OutString;
                    float FloatValue;
                    UInt16 WordValue;
                    byte ByteValue;
                    ZCMIClass Param;
                    byte Instance;

                    OutString = TempRow.Cells[NEW_COL].Value.ToString();
                    if (OutString != "") {
                        Param = (ZCMIClass)TempRow.Tag;
                        // Header rows carry no locator and are skipped here.
                        if (Param == null) {
                            continue;
                        }
                        // The instance comes from the heater, not the locator, so the 1-to-4 wrap
                        // of SetNumberOfHeaters applies to every write.
                        Instance = Param.Heater.Instance;
                        if (Param.DataType == "REAL") {
                            // This float.TryParse overload uses the current culture, so the
                            // decimal separator typed must match the system settings.
                            if (float.TryParse(OutString, out FloatValue)) {
                                TempRow.Cells[NEW_COL].Value = "";
                                WriteValue(FloatValue, Param, Instance);
                            }
                        }
                        if ((Param.DataType == "USINT") || (Param.DataType == "ENUM")) {
                            if (UInt16.TryParse(OutString, out WordValue)) {
                                TempRow.Cells[NEW_COL].Value = "";
                                WriteValue((float)WordValue, Param, Instance);
                            }
                        }
                        if (Param.DataType == "ENUM8") {
                            if (byte.TryParse(OutString, out ByteValue)) {
                                TempRow.Cells[NEW_COL].Value = "";
                                WriteValue((float)ByteValue, Param, Instance);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues one WriteSingle of NewValue to the locator's zone, class and member at the given
        /// instance, picking the wire type from the locator's data type: REAL as Float, ENUM as
        /// WideEnum, ENUM8 as Enum, USINT as Byte and anything else as UWord. Nothing is queued
        /// when the locator or its heater's device is null.
        /// </summary>
        public void WriteValue(float NewValue, ZCMIClass Param, byte Instance)
        {
            Transaction TempTrans;

            TempTrans = new Transaction();
            if (Param == null) return;
            if (Param.Heater.MyDevice == null) return;
            TempTrans.Address = Param.Zone;
            TempTrans.EcatDevice = Param.Heater.MyDevice.EtherCATDevice;
            if (TempTrans.EcatDevice != null) TempTrans.EcatAddress = Param.Heater.MyDevice.EtherCATDevice.FixedAddress;
            TempTrans.WatbusDevice = Param.Heater.MyDevice.WatbusDevice;
            if (Param.Heater.MyDevice.WatbusConnections.Count > 0) TempTrans.Connection = Param.Heater.MyDevice.WatbusConnections[0];
            TempTrans.Command = "WriteSingle";
            if (Param.DataType == "REAL") {
                TempTrans.DataType = "Float";
                TempTrans.FloatValue = NewValue;
            }
            else if (Param.DataType == "ENUM") {
                TempTrans.DataType = "WideEnum";
                // Numbers arrive as float and are cast down to the integer type of the write.
                TempTrans.UWordValue = (UInt16)NewValue;
            }
            else if (Param.DataType == "ENUM8") {
                TempTrans.DataType = "Enum";
                TempTrans.ByteValue = (byte)NewValue;
            }
            else if (Param.DataType == "USINT") {
                TempTrans.DataType = "Byte";
                TempTrans.ByteValue = (byte)NewValue;
            }
            else {
                TempTrans.DataType = "UWord";
                TempTrans.UWordValue = (UInt16)NewValue;
            }
            TempTrans.Instance = Instance;
            TempTrans.Class = Param.Class;
            TempTrans.Member = Param.Member;
            TempTrans.ReadCallback = WriteResponse;
            TempTrans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(TempTrans);
        } // end WriteValue

        /// <summary>
        /// Reply handler shared by every write; it does nothing with the result.
        /// </summary>
        private void WriteResponse(Transaction Trans)
        {
        } // end WriteResponse

        /// <summary>
        /// Sends the baseline command to each heater in list order.
        /// </summary>
        public void BaseLine()
        {
            foreach (HeaterClass TempHeater in Heaters) {
                BaseLineHeater(TempHeater);
            }
        } // end BaseLine

        /// <summary>
        /// Queues a WideEnum write of 106 to class 29 member 27 at the heater's instance. MyDevice
        /// is used without a null check here, so every heater needs a device before this runs.
        /// </summary>
        public void BaseLineHeater(HeaterClass Heater)
        {
            Transaction Trans;

            Trans = new Transaction();
            Trans.Address = Heater.ZoneAddress;
            Trans.EcatDevice = Heater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = Heater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Heater.MyDevice.WatbusDevice;
            if (Heater.MyDevice.WatbusConnections.Count > 0) Trans.Connection = Heater.MyDevice.WatbusConnections[0];
            Trans.Command = "WriteSingle";
            Trans.DataType = "WideEnum";
            Trans.UWordValue = 106;
            Trans.Instance = Heater.Instance;
            Trans.Class = 29;
            Trans.Member = 27;
            Trans.ReadCallback = WriteResponse;
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        }

        public void AutoScale()
        {
            // This recomputes the axis ranges from the current series data; NaN hands the limits
            // that the zoom and set-limit buttons set back to the chart.
            MyChart.ChartAreas[0].AxisY.Minimum = double.NaN;
            MyChart.ChartAreas[0].AxisY.Maximum = double.NaN;
            MyChart.ChartAreas[0].RecalculateAxesScale();
        }
    } // end class


} // end namespace Talvevan.Services
