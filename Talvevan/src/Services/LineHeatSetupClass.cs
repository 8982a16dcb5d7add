/*
 * Drives a live setup view for one heater channel. A 50 ms forms timer polls the selected heater
 * through the transaction manager and pushes its values into four grid-and-chart lanes:
 * resistance, resistance drift, current and voltage. Each lane's Setup method builds rows in the
 * order its Update method relies on, and each row's Tag holds a ZCMIClass locator. The locator
 * links the row to its chart series and to the class and member that a typed-in value is written
 * to. WriteAnyPending parses edited values in the New column and queues them as single writes.
 * Saving reads instances 1 to 4 of the current heater's device into a separate captured list and
 * writes a text file once four class 198 replies are in; loading fills that same list from a file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using EcMasterDotNet;

namespace Talvevan.Services
{
    /// <summary>
    /// Holds one selected heater at a time in Heater; every poll, grid update, baseline write and
    /// lane build targets it or the locator rows built for it.
    /// </summary>
    class LineHeatSetupClass
    {
        /// <summary>
        /// Column indices shared by every lane grid: row name, live value, and a New column where
        /// the user types a value to write, so each grid needs at least these three columns in this
        /// order.
        /// </summary>
        const int NAME_COL = 0;
        const int VALUE_COL = 1;
        const int NEW_COL = 2;
        const int CHECK_COL = 3;
        /// <summary>
        /// Fraction of the current Y range that one zoom step moves an axis limit; a range of 50
        /// gives a step of 10.
        /// </summary>
        const double CHART_PERCENT = .2;

        /// <summary>
        /// These grids and charts are assigned from outside, and the lane Setup and Update methods
        /// read them directly, so they must be set before Setup runs.
        /// </summary>
        public DataGridView MyResistanceGrid;
        public DataGridView MyResistanceDriftGrid;
        public DataGridView MyCurrentGrid;
        public DataGridView MyVoltageGrid;
        public Chart MyResistanceChart;
        public Chart MyResistanceDriftChart;
        public Chart MyCurrentChart;
        public Chart MyVoltageChart;
        /// <summary>
        /// Queue that carries every read and write request and calls back the method named in each
        /// transaction's ReadCallback.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// One entry per channel, indexed by channel number minus one in Setup and SelectHeater, so
        /// the caller fills it before either is used.
        /// </summary>
        public List<HeaterClass> Heaters;
        /// <summary>
        /// The heater being shown and polled; the refresh tick, the lane builders, BaseLine and the
        /// save and load routines all read this field.
        /// </summary>
        public HeaterClass Heater;

        /// <summary>
        /// Four heater objects for instances 1 to 4, used only by save and load, so capture replies
        /// land in these and not in the live Heater.
        /// </summary>
        private List<HeaterClass> CapturedHeaterData;
        private Timer RefreshTimer;
        private Timer DownloadTimer;
        private DataLimitClass DataLimits;
        /// <summary>
        /// Tick counter that halves the refresh rate; between ticks it only holds 0 or 1.
        /// </summary>
        private int CurrentPollingItem;
        private int CaptureDelay;
        private string FileName;
        /// <summary>
        /// Ticks of DownloadTimer spent waiting for capture replies; a save gives up once this
        /// passes 50.
        /// </summary>
        private int DownloadCounter;
        /// <summary>
        /// Number of class 198 capture replies received since the current save began.
        /// </summary>
        private int QtyHeaterRead = 0;
        /// <summary>
        /// X coordinate for new chart points: it starts at 1 and rises by one per polling refresh,
        /// so the X axis counts refreshes rather than seconds.
        /// </summary>
        private double CurrentX = 1.0;
        /// <summary>
        /// Chart-eligible UpdateItem calls skipped so far, shared by every row of every lane;
        /// plotting waits until 30 have gone by, and SelectHeater resets it.
        /// </summary>
        private int Passes = 0;

        // Constructor
        public LineHeatSetupClass()
        {
            Heaters = new List<HeaterClass>();
            // With a null device SelectHeater returns at once, so Heater stays null after
            // construction until Setup or a later SelectHeater with a device sets it.
            SelectHeater(1, null);
            CapturedHeaterData = new List<HeaterClass>();

            DataLimits = new DataLimitClass();

            // Both are Windows Forms timers, so their ticks run on the UI thread and can touch the
            // grids and charts directly.
            RefreshTimer = new Timer();
            RefreshTimer.Interval = 50;
            RefreshTimer.Tick += new EventHandler(RefreshTimer_Tick);
            // Its interval is set each time a save starts, not here.
            DownloadTimer = new Timer();
            DownloadTimer.Tick += new EventHandler(DownloadTimer_Tick);

            CurrentPollingItem = 0;
            CaptureDelay = 5;
        }

        /// <summary>
        /// Channel is 1-based, so channel 1 selects Heaters[0] and 0 would index -1. Each lane
        /// builder clears its grid rows and chart series first, so typed but unwritten values and
        /// all plotted history are dropped on every call.
        /// </summary>
        public void Setup(byte Channel)
        {
            Heater = Heaters[Channel - 1];
            SetupResistanceLane();
            SetupResistanceShiftLane();
            SetupCurrentLane();
            SetupVoltageLane();
        }

        /// <summary>
        /// The first refresh uses Heater, TransManagerRef and the lane rows, so all of them must be
        /// in place before polling is enabled.
        /// </summary>
        public void Start()
        {
            RefreshTimer.Enabled = true;
        }

        public void Stop()
        {
            RefreshTimer.Enabled = false;
        }

        /// <summary>
        /// Switches Heater only when a device is given, and does not rebuild the lanes, so the rows
        /// keep their old locators until Setup runs. Resetting Passes makes the chart skip its
        /// first 30 eligible updates again for the new heater.
        /// </summary>
        public void SelectHeater(byte Channel, DeviceClass ThisDevice)
        {
            if (ThisDevice == null)
                return;
            Heater = Heaters[Channel - 1];
            Passes = 0;
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // The timer fires every 50 ms, but the heater is polled and the grids and charts
            // refresh only when the counter reaches 2. That is every second tick, about every
            // 100 ms.
            CurrentPollingItem++;
            if (CurrentPollingItem >= 2)
                CurrentPollingItem = 0;
            else
                return;

            // Both reads are queued before the grids update, so the grids show whatever Heater
            // holds now; the replies to these requests fill Heater in when the transaction manager
            // calls back.
            RequestHeaterData(Heater);
            RequestParamsData(Heater);

            UpdateResistanceGridAndChart(Heater);
            UpdateResistanceDriftGridAndChart(Heater);
            UpdateCurrentGridAndChart(Heater);
            UpdateVoltageGridAndChart(Heater);

            // Stepped once per refresh, after all four lanes have used the same X, so points from
            // every lane line up by refresh.
            CurrentX++;
        }

        #region Data Polling

        /// <summary>
        /// Queues a class 192 read that PollCoe2000Response unpacks into the live readings. When
        /// the heater has no device or no Watbus device, nothing is queued and the heater keeps its
        /// last values.
        /// </summary>
        private void RequestHeaterData(HeaterClass ThisHeater)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = ThisHeater.ZoneAddress;
            Trans.Instance = ThisHeater.Instance;
            Trans.Class = 192;
            Trans.ReadCallback = new Callback(PollCoe2000Response);
            if (ThisHeater.MyDevice == null)
                return;
            if (ThisHeater.MyDevice.WatbusDevice == null)
                return;

            // The EtherCAT fixed address is copied only when an EtherCAT device exists, and only
            // the first Watbus connection, if any, is used.
            Trans.EcatDevice = ThisHeater.MyDevice.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress = ThisHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = ThisHeater.MyDevice.WatbusDevice;
            if (ThisHeater.MyDevice.WatbusConnections.Count > 0)
                Trans.Connection = ThisHeater.MyDevice.WatbusConnections[0];
            // Tag carries the heater, so the callback fills the object that asked, whichever
            // heater is selected when the reply arrives.
            Trans.Tag = ThisHeater;
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Copies each returned point into the heater by member number. Members not listed are
        /// ignored, and an empty reply leaves every field as it was.
        /// </summary>
        private void PollCoe2000Response(Transaction Trans)
        {
            HeaterClass ThisHeater = (HeaterClass)Trans.Tag;
            int Ch = Trans.Instance - 1;

            if (Trans.PointsList.Count < 1)
                return;

            foreach (CmiPoint Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    case 26: ThisHeater.LoadResistance = Point.FloatValue; break;
                    case 24: ThisHeater.LoadCurrent = Point.FloatValue; break;
                    case 25: ThisHeater.LoadVoltage = Point.FloatValue; break;
                    case 27: ThisHeater.LoadWattage = Point.FloatValue; break;
                    case 31: ThisHeater.ActualPower = Point.FloatValue; break;
                    case 28: ThisHeater.LeakageCurrent = Point.FloatValue; break;
                    case 29: ThisHeater.DeviceTemperature = Point.FloatValue; break;
                    case 30: ThisHeater.ActualHeaterState = Point.ByteValue; break;
                    case 23: ThisHeater.FaultFlags = Point.UInt32Value; break;
                }
            }
        }

        /// <summary>
        /// Same routing and guards as RequestHeaterData, but for class 198: the alarm setpoints,
        /// baselines, filter times and expected resistance that the lanes display.
        /// </summary>
        private void RequestParamsData(HeaterClass ThisHeater)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = ThisHeater.ZoneAddress;
            Trans.Instance = ThisHeater.Instance;
            Trans.Class = 198;
            Trans.ReadCallback = new Callback(PollCoe4002Response);
            if (ThisHeater.MyDevice == null)
                return;
            if (ThisHeater.MyDevice.WatbusDevice == null)
                return;

            Trans.EcatDevice = ThisHeater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = ThisHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = ThisHeater.MyDevice.WatbusDevice;
            if (ThisHeater.MyDevice.WatbusConnections.Count > 0)
                Trans.Connection = ThisHeater.MyDevice.WatbusConnections[0];
            Trans.Tag = ThisHeater;
            TransManagerRef.QueueRequest(Trans);
        }

       /// <summary>
       /// Fills the class 198 fields by member number. HeaterCaptureResponse reuses it for the
       /// captured heaters, so a member added here is also filled in on them.
       /// </summary>
       private void PollCoe4002Response(Transaction Trans)
        {
            HeaterClass ThisHeater = (HeaterClass)Trans.Tag;
            int Ch = Trans.Instance - 1;

            if (Trans.PointsList.Count < 1)
                return;

            foreach (CmiPoint Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    case 20: ThisHeater.CurrentBaseLine = Point.FloatValue; break;
                    case 21: ThisHeater.ResistanceBaseLine = Point.FloatValue; break;
                    case 22: ThisHeater.LeakageBaseLine = Point.FloatValue; break;
                    case 18: ThisHeater.OutputPowerScaleHigh = Point.FloatValue; break;
                    case 19: ThisHeater.OutputPowerScaleLow = Point.FloatValue; break;
                    case 31: ThisHeater.OverTempHighSetPoint = Point.FloatValue; break;
                    case 23: ThisHeater.ResistanceAlarmHighShift = Point.FloatValue; break;
                    case 24: ThisHeater.ResistanceAlarmLowShift = Point.FloatValue; break;
                    case 25: ThisHeater.ResistanceAlarmHighSetpoint = Point.FloatValue; break;
                    case 26: ThisHeater.ResistanceAlarmLowSetpoint = Point.FloatValue; break;
                    case 27: ThisHeater.CurrentAlarmHighSetpoint = Point.FloatValue; break;
                    case 28: ThisHeater.CurrentAlarmLowSetpoint = Point.FloatValue; break;
                    case 29: ThisHeater.LeakageHighSetPoint = Point.FloatValue; break;
                    case 30: ThisHeater.LeakageLowSetPoint = Point.FloatValue; break;
                    case 32: ThisHeater.FilterTimeCurrent = Point.FloatValue; break;
                    case 34: ThisHeater.FilterTimeResistance = Point.FloatValue; break;
                    case 33: ThisHeater.FilterTimeVoltage = Point.FloatValue; break;
                    case 17: ThisHeater.InitialHeaterState = Point.ByteValue; break;
                    case 36: ThisHeater.ExpectedResistance = Point.FloatValue; break;
                }
            }
        }

        /// <summary>
        /// Class 29 read, queued only while capturing for a save and only when the heater has a
        /// device; the reply goes to PollSppResponse.
        /// </summary>
        private void RequestSppData(HeaterClass ThisHeater)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = ThisHeater.ZoneAddress;
            Trans.Instance = ThisHeater.Instance;
            Trans.Class = 29;
            Trans.ReadCallback = new Callback(PollSppResponse);
            if (ThisHeater.MyDevice == null)
                return;

            Trans.EcatDevice = ThisHeater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = ThisHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = ThisHeater.MyDevice.WatbusDevice;
            if (ThisHeater.MyDevice.WatbusConnections.Count > 0)
                Trans.Connection = ThisHeater.MyDevice.WatbusConnections[0];
            Trans.Tag = ThisHeater;
            TransManagerRef.QueueRequest(Trans);
        }

        private void PollSppResponse(Transaction Trans)
        {
            // Class 29 holds the gains and offsets the saved file carries.
            HeaterClass ThisHeater = (HeaterClass)Trans.Tag;

            if (Trans.PointsList.Count < 1)
                return;

            foreach (CmiPoint Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                    case 10: ThisHeater.CurrentGain = Point.FloatValue; break;
                    case 11: ThisHeater.CurrentOffset = Point.FloatValue; break;
                    case 35: ThisHeater.VoltageGain = Point.FloatValue; break;
                    case 36: ThisHeater.VoltageOffset = Point.FloatValue; break;
                }
            }
        }

        private void RequestLoopData(int Channel)
        {
            Transaction Trans = new Transaction();
            HeaterClass ThisHeater = Heater;

            Trans.Command = "ReadClass";
            Trans.Address = ThisHeater.ZoneAddress;
            Trans.Instance = ThisHeater.Instance;
            Trans.Class = 8;
            Trans.ReadCallback = new Callback(LoopDataResponse);
            if (ThisHeater.MyDevice == null)
                return;

            Trans.EcatDevice = ThisHeater.MyDevice.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress = ThisHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = ThisHeater.MyDevice.WatbusDevice;
            if (ThisHeater.MyDevice.WatbusConnections.Count > 0)
                Trans.Connection = ThisHeater.MyDevice.WatbusConnections[0];
            Trans.Tag = ThisHeater;
            TransManagerRef.QueueRequest(Trans);
        }

        private void LoopDataResponse(Transaction Trans)
        {
            HeaterClass ThisHeater = (HeaterClass)Trans.Tag;
            int LoopIndex = Trans.Instance - 1;

            if (Trans.PointsList.Count < 1)
                return;
            foreach (CmiPoint Point in Trans.PointsList)
            {
                switch (Point.Member)
                {
                }
            }
        }
        #endregion

        #region Grid & Chart Logic

        /// <summary>
        /// Builds six rows in the order UpdateResistanceGridAndChart fills them by position:
        /// measured resistance, expected resistance, the high and low percent rows, then the two
        /// ohm rows. Inserting or reordering a row here shifts every value below it.
        /// </summary>
        public void SetupResistanceLane()
        {
            ZCMIClass Locator;
            DataGridView Grid = MyResistanceGrid;
            Chart Chart = MyResistanceChart;
            Grid.Rows.Clear();
            Chart.Series.Clear();

            // Resistance
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 29;
            Locator.Member = 16;
            // WriteThisGridPending sends writes to the locator's Instance. Rows built from
            // ChannelNumber address that number, while the rows below use Heater.Instance.
            Locator.Instance = (Byte)Heater.ChannelNumber;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Resistance";
            // RO locks and greys the New cell, so this row is display-only.
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Blue, "RO");

            // Expected Resistance
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 36;
            Locator.Instance = (Byte)Heater.ChannelNumber;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Expected Resistance";
            // Editable: a value typed into New is written to class 198 member 36 by
            // WriteAnyPending.
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Purple, "RW");

            // Range High %
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 25;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Spec High%";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Red, "RW");

            // Range Low %
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 26;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Spec Low%";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Red, "RW");

            // Range High
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 25;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Spec High";
            // The ohm rows show the limits computed from the % rows, which are the ones written.
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Red, "RO");

            // Range Low
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 26;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Spec Low";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Red, "RO");
        }

        /// <summary>
        /// Builds four rows in the order UpdateResistanceDriftGridAndChart fills them. The two
        /// shift rows are plotted on top of the baseline, so the chart shows absolute limits while
        /// the grid shows the shift itself.
        /// </summary>
        public void SetupResistanceShiftLane()
        {
            ZCMIClass Locator;
            DataGridView Grid = MyResistanceDriftGrid;
            Chart Chart = MyResistanceDriftChart;
            Grid.Rows.Clear();
            Chart.Series.Clear();

            // Resistance
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 29;
            Locator.Member = 16;
            Locator.Instance = (Byte)Heater.ChannelNumber;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Resistance";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Blue, "RO");

            // Baselined Resistance
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 21;
            Locator.Instance = (Byte)Heater.ChannelNumber;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Baselined Resistance";
            // Access "R" matches neither "RO" nor "ReadOnly", so this New cell stays editable like
            // an RW row.
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Purple, "R");

            // Range High Shift
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 23;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Shift High";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Red, "RW");

            // Range Low Shift
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 24;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Shift Low";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Red, "RW");
        }

        /// <summary>
        /// Builds four rows for UpdateCurrentGridAndChart: measured current, baseline, and the high
        /// and low current setpoints, all plotted as given with no baseline added.
        /// </summary>
        public void SetupCurrentLane()
        {
            ZCMIClass Locator;
            DataGridView Grid = MyCurrentGrid;
            Chart Chart = MyCurrentChart;

            Grid.Rows.Clear();
            Chart.Series.Clear();

            // Current
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 29;
            Locator.Member = 7;
            Locator.Instance = (Byte)Heater.ChannelNumber;
            Locator.Channel = Heater.Instance;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Heater Current";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Blue, "RO");

            // Current Baseline
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 20;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Baseline";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Purple, "RW");

            // Alarm Setpoints
            // Range High
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 27;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Spec High";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Red, "RW");

            // Range Low
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 198;
            Locator.Member = 28;
            Locator.Instance = Heater.Instance;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Spec Low";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Red, "RW");
        }

        /// <summary>
        /// Builds four rows, but UpdateVoltageGridAndChart fills only the first. The other three
        /// keep an empty Value cell and a series with no points, but their New cells can still be
        /// written.
        /// </summary>
        public void SetupVoltageLane()
        {
            ZCMIClass Locator;
            DataGridView Grid = MyVoltageGrid;
            Chart Chart = MyVoltageChart;
            Grid.Rows.Clear();
            Chart.Series.Clear();

            // Voltage
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 29;
            Locator.Member = 16;
            Locator.Instance = Heater.Instance;
            Locator.Channel = Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Voltage";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Blue, "RO");

            // Baseline
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 29;
            Locator.Member = 18;
            Locator.Instance = (Byte)Heater.ChannelNumber;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Baseline";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Blue, "RW");

            // Setpoints High & Low
            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 29;
            Locator.Member = 13;
            Locator.Instance = (Byte)Heater.ChannelNumber;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Spec High";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Blue, "RW");

            Locator = new ZCMIClass();
            Locator.Zone = Heater.ZoneAddress;
            Locator.Class = 29;
            Locator.Member = 14;
            Locator.Instance = (Byte)Heater.ChannelNumber;
            Locator.Channel = (byte)Heater.ChannelNumber;
            Locator.Heater = Heater;
            Locator.DataType = "REAL";
            Locator.Name = "Spec Low";
            CreateGridRowAndChart(Grid, Chart, Locator, Color.Blue, "RW");
        }

        /// <summary>
        /// Adds one grid row and one chart series and links them. The locator keeps the series and
        /// the row's Tag keeps the locator; UpdateItem uses that link to plot, and
        /// WriteThisGridPending uses it to find the target. Only "RO" or "ReadOnly" locks the New
        /// cell, and any other access string leaves it editable.
        /// </summary>
        public void CreateGridRowAndChart(DataGridView ThisGrid, Chart ThisChart,
                                          ZCMIClass ParameterLocator, Color LineColor, string Access)
        {
            int NewRow = ThisGrid.Rows.Add();
            ThisGrid.Rows[NewRow].Cells[NAME_COL].Value = ParameterLocator.Name;
            if (Access == "RO" || Access == "ReadOnly")
            {
                ThisGrid.Rows[NewRow].Cells[NEW_COL].ReadOnly = true;
                ThisGrid.Rows[NewRow].Cells[NEW_COL].Style.BackColor = Color.LightGray;
            }
            // The series takes the row's name, so names within one chart need to stay distinct,
            // and the chart must already have an area called ChartArea1.
            Series ThisSeries = new Series(ThisGrid.Rows[NewRow].Cells[NAME_COL].Value.ToString());
            ThisSeries.ChartType = SeriesChartType.FastLine;
            ThisSeries.ChartArea = "ChartArea1";
            ThisSeries.XValueType = ChartValueType.Double;
            ThisSeries.YValueType = ChartValueType.Double;
            ThisSeries.Color = LineColor;
            ParameterLocator.ChartSeries = ThisSeries;
            ThisGrid.Rows[NewRow].Tag = ParameterLocator;
            ThisChart.Series.Add(ThisSeries);
        }

        /// <summary>
        /// Adds a text-only row. No series is created here, so the row plots only if the locator
        /// already carries one.
        /// </summary>
        public void CreateGridRow(DataGridView ThisGrid, ZCMIClass ParameterLocator)
        {
            int NewRow = ThisGrid.Rows.Add();
            ThisGrid.Rows[NewRow].Cells[NAME_COL].Value = ParameterLocator.Name;
            ThisGrid.Rows[NewRow].Tag = ParameterLocator;
        }

        /// <summary>
        /// Fills the six resistance rows by position. The percent rows pass a baseline of -1, which
        /// shows them in the grid but keeps them off the chart.
        /// </summary>
        public void UpdateResistanceGridAndChart(HeaterClass ThisHeater)
        {
            int RowNo = 0;
            DataGridView Grid = MyResistanceGrid;
            // Each limit is the expected value shifted by a percentage: expected 200 Ω with a high
            // setpoint of 10 gives 200 + 200 × 10 / 100 = 220 Ω. The low setpoint is added the
            // same way, so a low setpoint of -10 gives 180 Ω.
            float ResistanceUpperThreshold = ThisHeater.ExpectedResistance + (float)(ThisHeater.ExpectedResistance * ThisHeater.ResistanceAlarmHighSetpoint / 100);
            float ResistanceLowerThreshold = ThisHeater.ExpectedResistance + (float)(ThisHeater.ExpectedResistance * ThisHeater.ResistanceAlarmLowSetpoint / 100);

            // Returns until Setup has built rows; the indexes below assume all six rows exist.
            if (Grid.Rows.Count < 2)
                return;

            UpdateItem(ThisHeater.LoadResistance,               0, "F1", "  Ω", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.ExpectedResistance,           0, "F1", "  Ω", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.ResistanceAlarmHighSetpoint, -1, "F1", " %", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.ResistanceAlarmLowSetpoint,  -1, "F1", " %", Grid.Rows[RowNo++]);
            UpdateItem(ResistanceUpperThreshold,                0, "F1", "  Ω", Grid.Rows[RowNo++]);
            UpdateItem(ResistanceLowerThreshold,                0, "F1", "  Ω", Grid.Rows[RowNo++]);
        }

        /// <summary>
        /// The shift rows are plotted as shift plus resistance baseline. A 100 Ω baseline with a
        /// high shift of 5 shows "5.0  Ω" in the grid but plots 105. A negative baseline makes
        /// UpdateItem leave those two rows off the chart.
        /// </summary>
        public void UpdateResistanceDriftGridAndChart(HeaterClass ThisHeater)
        {
            int RowNo = 0;
            DataGridView Grid = MyResistanceDriftGrid;

            if (Grid.Rows.Count < 2)
                return;

            UpdateItem(ThisHeater.LoadResistance, 0, "F1", "  Ω", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.ResistanceBaseLine, 0, "F1", "  Ω", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.ResistanceAlarmHighShift, ThisHeater.ResistanceBaseLine, "F1", "  Ω", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.ResistanceAlarmLowShift, ThisHeater.ResistanceBaseLine, "F1", "  Ω", Grid.Rows[RowNo++]);
        }

        /// <summary>
        /// Current is shown to three decimals, and all four rows are plotted with no offset.
        /// </summary>
        public void UpdateCurrentGridAndChart(HeaterClass ThisHeater)
        {
            int RowNo = 0;
            DataGridView Grid = MyCurrentGrid;

            if (Grid.Rows.Count < 2)
                return;

            UpdateItem(ThisHeater.LoadCurrent, 0, "F3", "  A", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.CurrentBaseLine, 0, "F3", "  A", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.CurrentAlarmHighSetpoint, 0, "F3", "  A", Grid.Rows[RowNo++]);
            UpdateItem(ThisHeater.CurrentAlarmLowSetpoint, 0, "F3", "  A", Grid.Rows[RowNo++]);
        }

        /// <summary>
        /// Has no row-count guard, so SetupVoltageLane must have run first; only row 0 gets a
        /// value.
        /// </summary>
        public void UpdateVoltageGridAndChart(HeaterClass ThisHeater)
        {
            int RowNo = 0;
            DataGridView Grid = MyVoltageGrid;

            UpdateItem(ThisHeater.LoadVoltage, 0, "F1", "  V", Grid.Rows[RowNo++]);

        }

        /// <summary>
        /// Rewrites the resistance grid's first four Value cells. Row 0 gets the channel number as
        /// plain text, and rows 1 to 3 get the resistance filter time and the two baselines with no
        /// unit. After warm-up these values are also plotted on those rows' series, and the next
        /// refresh overwrites the cells with the lane's own values.
        /// </summary>
        public void UpdateGrids()
        {
            int RowNo = 0;

            MyResistanceGrid.Rows[RowNo++].Cells[VALUE_COL].Value = Heater.ChannelNumber.ToString();
            UpdateItem(Heater.FilterTimeResistance, 0, "F1", "", MyResistanceGrid.Rows[RowNo++]);
            UpdateItem(Heater.ResistanceBaseLine, 0, "F1", "", MyResistanceGrid.Rows[RowNo++]);
            UpdateItem(Heater.CurrentBaseLine, 0, "F2", "", MyResistanceGrid.Rows[RowNo++]);
        }

        /// <summary>
        /// Sets the row's text and, for charted rows, adds a point at (CurrentX, value + baseline),
        /// while a negative baseline means grid only. Every chart-eligible call counts toward
        /// Passes, so nothing is plotted until 30 calls have gone by. With 13 charted rows per
        /// refresh, plotting starts partway through the third refresh.
        /// </summary>
        private void UpdateItem(float ItemValue, float ItemBaseline, string Precision, String Units, DataGridViewRow Row)
        {
            // Precision is a .NET numeric format: 12.345 with "F1" and unit "  Ω" shows "12.3  Ω".
            Row.Cells[VALUE_COL].Value = ItemValue.ToString(Precision) + Units;

            // Update Chart
            ZCMIClass ZCmi = (ZCMIClass)Row.Tag;
            Series ThisSeries = ZCmi.ChartSeries;
            if (ThisSeries == null)
                return;
            if (ItemBaseline < 0)
                return;

            if (Passes < 30)
            {
                Passes++;
                return;
            }
            ThisSeries.BorderWidth = 2;
            ThisSeries.Points.AddXY(CurrentX, ItemValue + ItemBaseline);
            ThisSeries.Enabled = true;
        }

        /// <summary>
        /// Turns a code into a label. Two codes map to "High" and two to "Low", and an unknown code
        /// such as 5 shows "???5".
        /// </summary>
        private void UpdateEnumRow(ushort ItemEnumValue, DataGridViewRow Row)
        {
            switch (ItemEnumValue)
            {
                case 0: Row.Cells[VALUE_COL].Value = "----"; break;
                case 7: Row.Cells[VALUE_COL].Value = "High"; break;
                case 8: Row.Cells[VALUE_COL].Value = "Low"; break;
                case 28: Row.Cells[VALUE_COL].Value = "Error"; break;
                case 88: Row.Cells[VALUE_COL].Value = "StartUp"; break;
                case 61: Row.Cells[VALUE_COL].Value = "None"; break;
                case 37: Row.Cells[VALUE_COL].Value = "High"; break;
                case 53: Row.Cells[VALUE_COL].Value = "Low"; break;
                default: Row.Cells[VALUE_COL].Value = "???" + ItemEnumValue; break;
            }
        }

        #region Grid Actions
        private void MyGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void MyGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCheckBoxCell Cell;
        }
        #endregion

        /// <summary>
        /// Raises the Y minimum by a fifth of the range, rounded to one decimal, or to whole units
        /// once the range passes 100: min 0 and max 50 give a step of 10 and a new minimum of 10. A
        /// step that rounds below 0.1 becomes 0, so a very narrow range stops moving.
        /// </summary>
        public void ChartMinInc(Chart ThisChart)
        {
            int Digits = 1;
            double ChangeSize = 0;
            double Range = ThisChart.ChartAreas[0].AxisY.Maximum - ThisChart.ChartAreas[0].AxisY.Minimum;

            if (Range > 100)
                Digits = 0;
            ChangeSize = Math.Round(Range * CHART_PERCENT, Digits);
            if (ChangeSize < 0.1)
                ChangeSize = 0;
            ThisChart.ChartAreas[0].AxisY.Minimum = Math.Round(ThisChart.ChartAreas[0].AxisY.Minimum + ChangeSize, Digits);
        }

        /// <summary>
        /// Lowers the Y minimum by the same step, but a step under 0.1 is raised to 0.1, so
        /// widening always works: a range of 0.2 gives 0.04, which rounds to 0.0 and becomes 0.1.
        /// </summary>
        public void ChartMinDec(Chart ThisChart)
        {
            int Digits = 1;
            double ChangeSize = 0;
            double Range = ThisChart.ChartAreas[0].AxisY.Maximum - ThisChart.ChartAreas[0].AxisY.Minimum;

            if (Range > 100)
                Digits = 0;
            ChangeSize = Math.Round(Range * CHART_PERCENT, Digits);
            if (ChangeSize < .1)
                ChangeSize = .1;

            ThisChart.ChartAreas[0].AxisY.Minimum = Math.Round(ThisChart.ChartAreas[0].AxisY.Minimum - ChangeSize, Digits);
        }

        /// <summary>
        /// Raises the Y maximum with the same 0.1 floor as ChartMinDec; a range of 250 uses whole
        /// units, so the step is 50.
        /// </summary>
        public void ChartMaxInc(Chart ThisChart)
        {
            int Digits = 1;
            double ChangeSize = 0;
            double Range = ThisChart.ChartAreas[0].AxisY.Maximum - ThisChart.ChartAreas[0].AxisY.Minimum;

            if (Range > 100)
                Digits = 0;
            ChangeSize = Math.Round(Range * CHART_PERCENT, Digits);
            if (ChangeSize < .1)
                ChangeSize = .1;
            ThisChart.ChartAreas[0].AxisY.Maximum = Math.Round(ThisChart.ChartAreas[0].AxisY.Maximum + ChangeSize, Digits);
        }

        /// <summary>
        /// Lowers the Y maximum. As in ChartMinInc, a step under 0.1 becomes 0, so narrowing stops
        /// once a fifth of the range rounds to zero, for example at a range of 0.2.
        /// </summary>
        public void ChartMaxDec(Chart ThisChart)
        {
            int Digits = 1;
            double ChangeSize = 0;
            double Range = ThisChart.ChartAreas[0].AxisY.Maximum - ThisChart.ChartAreas[0].AxisY.Minimum;

            if (Range > 100)
                Digits = 0;
            ChangeSize = Math.Round(Range * CHART_PERCENT, Digits);
            if (ChangeSize < .1)
                ChangeSize = 0;
            ThisChart.ChartAreas[0].AxisY.Maximum = Math.Round(ThisChart.ChartAreas[0].AxisY.Maximum - ChangeSize,Digits);
        }

        /// <summary>
        /// Pins the X axis start at 0, just left of the first point, which is plotted at X = 1.
        /// </summary>
        public void ChartTimeZero(Chart ThisChart)
        {
            ThisChart.ChartAreas[0].AxisX.Minimum = 0;
        }

        /// <summary>
        /// Moves the X minimum forward by half the visible span and leaves the maximum as it is: 0
        /// to 200 becomes 100 to 200.
        /// </summary>
        public void ChartTimeShiftUp(Chart ThisChart)
        {
            double Range = (ThisChart.ChartAreas[0].AxisX.Maximum - ThisChart.ChartAreas[0].AxisX.Minimum);
            ThisChart.ChartAreas[0].AxisX.Minimum = ThisChart.ChartAreas[0].AxisX.Minimum + Range * 0.5;
        }

        /// <summary>
        /// Accepts a new maximum only if it is at least 0.01 above the current minimum; otherwise
        /// the axis is unchanged.
        /// </summary>
        public void ChartSetMaxY(Chart ThisChart, double Value)
        {
            if (Value < ThisChart.ChartAreas[0].AxisY.Minimum + .01)
                return;

            ThisChart.ChartAreas[0].AxisY.Maximum = Value;
        }

        /// <summary>
        /// Accepts a new minimum only if it is at least 0.01 below the current maximum, so the axis
        /// never inverts or collapses.
        /// </summary>
        public void ChartSetMinY(Chart ThisChart, double Value)
        {
            if (Value > ThisChart.ChartAreas[0].AxisY.Maximum - .01)
                return;

            ThisChart.ChartAreas[0].AxisY.Minimum = Value;
        }

        /// <summary>
        /// Sends every typed value in all four lanes, grid by grid and row by row in order.
        /// </summary>
        public void WriteAnyPending()
        {
            WriteThisGridPending(MyResistanceGrid, "");
            WriteThisGridPending(MyResistanceDriftGrid, "");
            WriteThisGridPending(MyVoltageGrid, "");
            WriteThisGridPending(MyCurrentGrid, "");
        }

        /// <summary>
        /// Walks the rows, skips empty New cells and rows with no locator, parses the text by the
        /// locator's DataType and queues one write per row. A parsed cell is cleared before its
        /// write is queued. Text that fails to parse stays in the cell, so the user can see it was
        /// not sent.
        /// </summary>
        public void WriteThisGridPending(DataGridView ThisGrid, string InstanceSelect)
        {
            byte TheOtherHeaterNumber;
            string NewValue;
            float FloatVal;
            UInt16 Int16Val;
            Byte ByteVal;
            ZCMIClass Param;
            byte ThisInstance;

            foreach (DataGridViewRow Row in ThisGrid.Rows)
            {
                if (Row.Cells[NEW_COL].Value == null)
                    continue;
                NewValue = Row.Cells[NEW_COL].Value.ToString();
                if (NewValue == "")
                    continue;

                Param = (ZCMIClass)Row.Tag;
                if (Param == null)
                    continue;

                switch(InstanceSelect)
                {
                    case "Alarm1":
                        TheOtherHeaterNumber = Param.Heater.Instance;
                        break;
                    default:
                        TheOtherHeaterNumber = Param.Heater.Instance;
                        break;

                }

                ThisInstance = Param.Instance;

                // Parsing follows the current culture's decimal mark: "12.5" is read as 12.5 where
                // that mark is a point.
                if (Param.DataType == "REAL")
                {
                    if (float.TryParse(NewValue, out FloatVal))
                    {
                        Row.Cells[NEW_COL].Value = "";
                        WriteValue(FloatVal, Param, ThisInstance);
                    }
                    else
                    {
                        continue;
                    }
                }
                // USINT and ENUM text must be a whole number from 0 to 65535, and it reaches
                // WriteValue as a float.
                if (Param.DataType == "USINT" || Param.DataType == "ENUM")
                {
                    if (UInt16.TryParse(NewValue, out Int16Val))
                    {
                        Row.Cells[NEW_COL].Value = "";
                        WriteValue(Int16Val, Param, ThisInstance);
                    }
                    else
                    {
                        continue;
                    }
                }
                // ENUM8 text must fit a byte, 0 to 255.
                if (Param.DataType == "ENUM8")
                {
                    if (byte.TryParse(NewValue, out ByteVal))
                    {
                        Row.Cells[NEW_COL].Value = "";
                        WriteValue(ByteVal, Param, ThisInstance);
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a priority single write to the locator's zone, class and member at the given
        /// Instance, routed like the reads. DataType decides the encoding: REAL as a float, ENUM as
        /// a wide enum, ENUM8 as a byte enum, and anything else, USINT included, as an unsigned
        /// word. Nothing is queued when the locator or its heater's device is missing.
        /// </summary>
        public void WriteValue(float NewValue, ZCMIClass Param, byte Instance)
        {
            Transaction Trans = new Transaction();
            if (Param == null)
                return;
            if (Param.Heater.MyDevice == null)
                return;

            Trans.Address = Param.Zone;
            
            Trans.EcatDevice = Param.Heater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Param.Heater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Param.Heater.MyDevice.WatbusDevice;
            if (Param.Heater.MyDevice.WatbusConnections.Count > 0)
                Trans.Connection = Param.Heater.MyDevice.WatbusConnections[0];
            Trans.Command = "WriteSingle";
            if (Param.DataType == "REAL")
            {
                Trans.DataType = "Float";
                Trans.FloatValue = NewValue;
            }
            else if (Param.DataType == "ENUM")
            {
                Trans.DataType = "WideEnum";
                // The value came from a whole-number parse, so the cast keeps it exactly: 42 goes
                // out as 42.
                Trans.UWordValue = (UInt16)NewValue;
            }
            else if (Param.DataType == "ENUM8")
            {
                Trans.DataType = "Enum";
                Trans.ByteValue = (Byte)NewValue;
            }
            else
            {
                Trans.DataType = "UWord";
                Trans.UWordValue = (UInt16)NewValue;
            }
            Trans.Instance = Instance;
            Trans.Class = Param.Class;
            Trans.Member = Param.Member;
            Trans.ReadCallback = new Callback(WriteResponse);
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        }

        private void WriteResponse(Transaction Trans)
        {
        }

        public void BaseLine()
        {
            BaseLineHeater(Heater);
        }

        /// <summary>
        /// Fits the Y axis to all plotted points and adds a quarter of the data span as margin on
        /// each side: points from 90 to 110 give a span of 20, so the axis runs from 85 to 115.
        /// Series with no points are skipped.
        /// </summary>
        public void AutoScale(Chart ThisChart)
        {
            double TopOfGraph = -10000;
            double BottomOfGraph = 10000;

            foreach (Series S in ThisChart.Series)
            {
                if(S.Points.Count < 1)
                    continue;

                // Both searches compare the first Y value of each point, the only one these series
                // hold.
                DataPoint MaxPt = S.Points.FindMaxByValue("Y1");
                DataPoint MinPt = S.Points.FindMinByValue("Y1");
                if(MaxPt.YValues[0] > TopOfGraph)
                    TopOfGraph = MaxPt.YValues[0];
                if (MinPt.YValues[0] < BottomOfGraph)
                    BottomOfGraph = MinPt.YValues[0];
            }
            double Range = TopOfGraph-BottomOfGraph;
            ThisChart.ChartAreas[0].AxisY.Maximum = Math.Round(TopOfGraph + (Range / 4));
            ThisChart.ChartAreas[0].AxisY.Minimum = Math.Round(BottomOfGraph - (Range / 4));
        }

        /// <summary>
        /// Queues a priority write of the wide-enum value 106 to class 29, member 27, at the
        /// heater's instance, routed like the reads. The parameter hides the Heater field, so any
        /// heater can be passed, and BaseLine passes the selected one. MyDevice is used directly,
        /// so the heater must have a device.
        /// </summary>
        public void BaseLineHeater(HeaterClass Heater)
        {
            Transaction Trans = new Transaction();

            Trans.Address = Heater.ZoneAddress;
            Trans.EcatDevice = Heater.MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Heater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Heater.MyDevice.WatbusDevice;
            if (Heater.MyDevice.WatbusConnections.Count > 0)
                Trans.Connection = Heater.MyDevice.WatbusConnections[0];
            Trans.Command = "WriteSingle";
            Trans.DataType = "WideEnum";
            Trans.UWordValue = 106;
            Trans.Instance = Heater.Instance;
            Trans.Class = 29;
            Trans.Member = 27;
            Trans.ReadCallback = new Callback(WriteResponse);
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        }
        #endregion

        #region File Management

        /// <summary>
        /// Asks for a path and starts the save; cancelling the dialog does nothing, and .txt is
        /// added when the user leaves the extension out.
        /// </summary>
        public void SaveSettingsToDisk()
        {
            SaveFileDialog SaveFD = new SaveFileDialog();
            SaveFD.Title = "Save Line Heater Parameters to Disk";
            SaveFD.AddExtension = true;
            SaveFD.DefaultExt = ".txt";
            SaveFD.Filter = "*.txt|*.txt";

            if (DialogResult.OK != SaveFD.ShowDialog())
                return;
            SaveSettingsToDisk(SaveFD.FileName);
        }

        /// <summary>
        /// Reads channels 1 to 4 of the heater's device and writes them to FileName once all four
        /// have answered.
        /// </summary>
        public void SaveSettingsToDisk(string FileName)
        {
            // Kept in the field because DownloadTimer_Tick writes the file later, once the replies
            // are in.
            this.FileName = FileName;

            // The count starts again at zero, and each class 198 capture reply adds one.
            QtyHeaterRead = 0;
            CapturedHeaterData.Clear();

            // First Load Heater Info
            HeaterClass ThisHeater;
            // Each captured heater shares the selected heater's device and zone and differs only
            // in instance and channel number, 1 to 4. Its reads are queued as soon as it is added
            // to the list.
            ThisHeater = new HeaterClass();
            ThisHeater.MyDevice = Heater.MyDevice;
            ThisHeater.ZoneAddress = Heater.ZoneAddress;
            ThisHeater.Instance = 1;
            ThisHeater.ChannelNumber = 1;
            CapturedHeaterData.Add(ThisHeater);
            GetHeaterData(ThisHeater);
            ThisHeater = new HeaterClass();
            ThisHeater.MyDevice = Heater.MyDevice;
            ThisHeater.ZoneAddress = Heater.ZoneAddress;
            ThisHeater.Instance = 2;
            ThisHeater.ChannelNumber = 2;
            CapturedHeaterData.Add(ThisHeater);
            GetHeaterData(ThisHeater);
            ThisHeater = new HeaterClass();
            ThisHeater.MyDevice = Heater.MyDevice;
            ThisHeater.ZoneAddress = Heater.ZoneAddress;
            ThisHeater.Instance = 3;
            ThisHeater.ChannelNumber = 3;
            CapturedHeaterData.Add(ThisHeater);
            GetHeaterData(ThisHeater);
            ThisHeater = new HeaterClass();
            ThisHeater.MyDevice = Heater.MyDevice;
            ThisHeater.ZoneAddress = Heater.ZoneAddress;
            ThisHeater.Instance = 4;
            ThisHeater.ChannelNumber = 4;
            CapturedHeaterData.Add(ThisHeater);
            GetHeaterData(ThisHeater);

            // Checks for completion every 100 ms; the tick decides whether to write the file or
            // give up.
            DownloadCounter = 0;
            DownloadTimer.Interval = 100;
            DownloadTimer.Enabled = true;
        }

        /// <summary>
        /// Asks for a file and loads it; cancelling the dialog does nothing.
        /// </summary>
        public void ReadFromDisk()
        {
            OpenFileDialog ReadFD = new OpenFileDialog();
            ReadFD.Title = "Select Heater Parameters";
            ReadFD.AddExtension = true;
            ReadFD.DefaultExt = ".txt";
            ReadFD.Filter = "*.txt|*.txt";

            if (DialogResult.OK != ReadFD.ShowDialog())
                return;
            ReadFromDisk(ReadFD.FileName);
        }

        public void ReadFromDisk(string FileName)
        {
            CapturedHeaterData.Clear();

            // First Load Heater Info
            HeaterClass ThisHeater;
            ThisHeater = new HeaterClass();
            ThisHeater.MyDevice = Heater.MyDevice;
            ThisHeater.ZoneAddress = Heater.ZoneAddress;
            ThisHeater.Instance = 1;
            ThisHeater.ChannelNumber = 1;
            CapturedHeaterData.Add(ThisHeater);
            ThisHeater = new HeaterClass();
            ThisHeater.MyDevice = Heater.MyDevice;
            ThisHeater.ZoneAddress = Heater.ZoneAddress;
            ThisHeater.Instance = 2;
            ThisHeater.ChannelNumber = 2;
            CapturedHeaterData.Add(ThisHeater);
            ThisHeater = new HeaterClass();
            ThisHeater.MyDevice = Heater.MyDevice;
            ThisHeater.ZoneAddress = Heater.ZoneAddress;
            ThisHeater.Instance = 3;
            ThisHeater.ChannelNumber = 3;
            CapturedHeaterData.Add(ThisHeater);
            ThisHeater = new HeaterClass();
            ThisHeater.MyDevice = Heater.MyDevice;
            ThisHeater.ZoneAddress = Heater.ZoneAddress;
            ThisHeater.Instance = 4;
            ThisHeater.ChannelNumber = 4;
            CapturedHeaterData.Add(ThisHeater);

            ReadData(FileName);
        }

        private void DownloadTimer_Tick(object sender, EventArgs e)
        {
            // The file is written only once all four heaters have answered. Otherwise the timer
            // gives up after 50 ticks of 100 ms, about 5 s, and no file is written.
            if (QtyHeaterRead >= 4)
            {
                // An empty FileName skips the write but still stops the timer.
                if (FileName != "")
                {
                    WriteData(FileName);
                }
                DownloadTimer.Enabled = false;
            }
            else
            {
                DownloadCounter++;
                // The counter starts at 0, so without four replies the save gives up on the 51st
                // tick.
                if (DownloadCounter > 50)
                {
                    DownloadTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Queues both reads for one captured heater, and HeaterCaptureResponse counts the class
        /// 198 reply. With no device neither read is queued, so the count can't reach four and the
        /// save times out.
        /// </summary>
        private void GetHeaterData(HeaterClass ThisHeater)
        {
            // The gains and offsets are read first: replies come back in the order sent, so they
            // are in before the class 198 reply counts this heater as read.
            RequestSppData(ThisHeater);
            Transaction Trans = new Transaction();
            Trans.Command = "ReadClass";
            Trans.Address = ThisHeater.ZoneAddress;
            Trans.Instance = ThisHeater.Instance;
            Trans.Class = 198;
            Trans.ReadCallback = new Callback(HeaterCaptureResponse);
            if (ThisHeater.MyDevice == null)
                return;

            Trans.EcatDevice = ThisHeater.MyDevice.EtherCATDevice;
            if(Trans.EcatDevice != null)
                Trans.EcatAddress = ThisHeater.MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = ThisHeater.MyDevice.WatbusDevice;
            if (ThisHeater.MyDevice.WatbusConnections.Count > 0)
                Trans.Connection = ThisHeater.MyDevice.WatbusConnections[0];
            Trans.Tag = ThisHeater;
            TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// The reply is counted before it is unpacked, so a reply with no points still counts
        /// toward the four.
        /// </summary>
        private void HeaterCaptureResponse(Transaction Trans)
        {
            QtyHeaterRead++;
            PollCoe4002Response(Trans);
        }

        /// <summary>
        /// Writes one header line taken from the first captured heater, then one line per heater in
        /// list order, instance 1 first. A StreamWriter opened with only a path replaces any
        /// existing file.
        /// </summary>
        private void WriteData(string FileName)
        {
            StreamWriter OutFile = new StreamWriter(FileName);

            OutFile.WriteLine(CapturedHeaterData[0].StreamHeader());

            foreach(HeaterClass ThisHeater in CapturedHeaterData)
            {
                OutFile.WriteLine(ThisHeater.StreamOut());
            }

            OutFile.Close();
        }

        /// <summary>
        /// Reads the header line once and passes it with each data line to StreamIn, so HeaterClass
        /// matches the columns. Only as many data lines are read as there are captured heaters,
        /// four.
        /// </summary>
        private void ReadData(string FileName)
        {
            string Headers;
            string Line;
            StreamReader InFile = new StreamReader(FileName);

            Headers = InFile.ReadLine();

            foreach (HeaterClass ThisHeater in CapturedHeaterData)
            {
                Line = InFile.ReadLine();
                ThisHeater.StreamIn(Headers, Line);
            }

            InFile.Close();
        }
        #endregion

    }
}
