/*
 * Drives a two-zone heater pedestal view in a Windows Forms tool. It polls one selected PED or PGL
 * device through that device's transaction manager and stores the decoded replies in ModelPid, Ats
 * and other shared objects. A Windows Forms timer then redraws the grids and charts from those
 * objects. Start chooses the device, enables both timers and queues a full first read. The polling
 * timer then queues one group of reads per tick in an eight-step cycle, and reply callbacks such
 * as ReadModelResponse only update fields. Values typed into the live grid go back as
 * single-member writes through WriteNewLiveGrid, and Setup must run before the GUI timer first
 * ticks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace Talvevan {
    /// <summary>
    /// Owns the two model/PID zones, the helper objects that share them, and the timers that poll
    /// the device and refresh the GUI. Throughout the class, index 0 of each per-zone list or array
    /// corresponds to device instance 1, and index 1 to instance 2.
    /// </summary>
    class PedestalClass {
        /// <summary>
        /// Marker stored in a live-grid row's Tag for rows that take no input. RefreshMonitorGrid
        /// and WriteNewLiveGrid grey and lock the new-value cells of such rows. Any other Tag byte
        /// is the ModelPid member number that a typed value is written to.
        /// </summary>
        const byte READ_ONLY = 0xFF;
        /// <summary>
        /// Number of zones walked by the grid loops and by the control-sensor writes, counting
        /// instances from 1. The constructor builds exactly two ModelPid entries, and the loops
        /// index ModelPid[i] up to Zones - 1, so the value cannot exceed 2 unless more models are
        /// created.
        /// </summary>
        public int Zones = 2;
        /// <summary>
        /// Queues device reads. Its interval starts at 2000 ms, so the first polling tick comes two
        /// seconds after Start. After that, each tick resets the interval from the depth of the
        /// transmit queue.
        /// </summary>
        System.Windows.Forms.Timer PollingTimer;
        /// <summary>
        /// Redraws grids and charts every 500 ms from the values the polling callbacks stored.
        /// MonitorChartSetMinTime also uses this interval to turn elapsed seconds into chart
        /// positions.
        /// </summary>
        System.Windows.Forms.Timer GuiTimer;
        /// <summary>
        /// Set by Start after the first full poll has been queued; MonitorChartSetMinTime measures
        /// time offsets from it.
        /// </summary>
        DateTime ChartStartTime;
        /// <summary>
        /// Transaction manager of the selected device, refreshed together with it. Every request
        /// this class builds is queued here.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Must be assigned before Start or the first polling tick, because GetCurrentDevice and
        /// NumberOfIxvaTixs search its DevicesRef list.
        /// </summary>
        public DiscoveryServiceClass DiscoveredDevices;

        /// <summary>
        /// Selected device, re-resolved by Start and by every polling tick. Every read and write
        /// built here targets it, except the round-robin all-zones reads.
        /// </summary>
        public DeviceClass Device;
        /// <summary>
        /// Not filled in by this class. Each polling tick passes the current reference on to
        /// Sources and Metrology.
        /// </summary>
        public List<DeviceClass> AllDevices;
        /// <summary>
        /// Step of the polling cycle that the next PollingTimer tick runs. Steps 0 to 7 repeat, and
        /// any value without a case is set back to 0 by the default branch.
        /// </summary>
        int PollingItem;
        /// <summary>
        /// Print, from 1 to 8, whose data step 3 of the polling cycle reads for both zones. It
        /// advances once per full cycle.
        /// </summary>
        byte PollingPrintNumber = 1;
        bool StartingUp = true;
        /// <summary>
        /// Round-robin position in IxvaTixList used by DoPollAllZones, so each call reads the next
        /// PED or PGL device.
        /// </summary>
        int AllZonesIndex;

        /// <summary>
        /// Two entries, built by the constructor. Entry n serves device instance n + 1, which is
        /// how ReadModelResponse and DoPollPrint map instances back to a list index.
        /// </summary>
        public List<Talvevan.IxvaTix.ModelPidClass> ModelPid;
        public Talvevan.IxvaTix.PowerDeliveryClass PowerDelivery;
        public Talvevan.IxvaTix.RtoTClass RtoT;
        public Talvevan.IxvaTix.AtsClass Ats;
        public Talvevan.IxvaTix.CalibrateClass Cal;
        public Talvevan.IxvaTix.SpScalingClass SpScaling;
        public Talvevan.IxvaTix.SourcesClass Sources;
        public Talvevan.IxvaTix.MetrologyClass Metrology;
        public Talvevan.IxvaTix.ProtectionClass Protection;
        public Talvevan.IxvaTix.FaultsClass Faults;

        /// <summary>
        /// Live chart. RefreshMonitorGrid adds two series to it for each live-grid row, and the
        /// range methods at the end of the class adjust its first chart area.
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.Chart MyLiveChart;
        /// <summary>
        /// Live grid. RefreshMonitorGrid lays out its rows, and WriteNewLiveGrid sends the entries
        /// typed into it.
        /// </summary>
        public System.Windows.Forms.DataGridView MyLiveGrid;
        public System.Windows.Forms.DataGridView MyCalGrid;
        public System.Windows.Forms.DataGridView TcrGrid;
        public System.Windows.Forms.DataGridView AutoCalGrid;
        /// <summary>
        /// Filled by the owner of the form. GuiTimer_Tick indexes entries 0 to 15, with zone 1's
        /// eight prints in 0 to 7 and zone 2's in 8 to 15, so all sixteen grids must be present
        /// before the GUI timer starts.
        /// </summary>
        public List<System.Windows.Forms.DataGridView> MyPrintGrids;
        public Talvevan.IxvaTix.PedLoggingClass Logging;
        public List<DeviceClass> IxvaTixList;
        /// <summary>
        /// Receives the round-robin all-zones reads queued by DoPollAllZones and draws them in its
        /// own grid and chart.
        /// </summary>
        public Talvevan.IxvaTix.AllZonesGuiClass AllZonesGui;
        /// <summary>
        /// Count of prints that PollAll reads per zone. The polling cycle and GuiTimer_Tick use a
        /// fixed count of eight instead.
        /// </summary>
        public byte NumberOfPrints = 8;
        /// <summary>
        /// Zone value that GetCurrentDevice compares with each discovered device's
        /// WatbusDevice.zone to choose the device to poll.
        /// </summary>
        public byte SelectedZoneNumber = 2;
        /// <summary>
        /// Column positions in the live grid, sized by Zones. They give the per-zone value and
        /// new-value columns plus the item, units and show columns.
        /// </summary>
        public ColumnsClass Columns;

        /// <summary>
        /// Builds the sub-objects and gives each one references to the same two ModelPid entries
        /// and the same Ats object. A value stored by a read callback is therefore seen at once by
        /// RtoT, logging, sources, metrology and the GUI. Both timers are created here but stay
        /// disabled until Start.
        /// </summary>
        public PedestalClass() {
            Columns = new ColumnsClass(Zones);
            this.ModelPid = new List<Talvevan.IxvaTix.ModelPidClass>();
            this.PowerDelivery = new Talvevan.IxvaTix.PowerDeliveryClass();
            this.RtoT = new Talvevan.IxvaTix.RtoTClass();
            this.Ats = new Talvevan.IxvaTix.AtsClass();
            this.SpScaling = new Talvevan.IxvaTix.SpScalingClass();
            this.Logging = new Talvevan.IxvaTix.PedLoggingClass();
            this.Faults = new Talvevan.IxvaTix.FaultsClass();
            this.Protection = new Talvevan.IxvaTix.ProtectionClass();
            this.Sources = new Talvevan.IxvaTix.SourcesClass();
            this.Metrology = new Talvevan.IxvaTix.MetrologyClass();

            // Arguments 0 and 1 give each model's zone index. The list order must match them,
            // since everything below reaches a zone as ModelPid[0] or ModelPid[1].
            this.ModelPid.Add(new Talvevan.IxvaTix.ModelPidClass(0));
            this.ModelPid.Add(new Talvevan.IxvaTix.ModelPidClass(1));

            // RtoT and the two ATS zones hold the model objects themselves, so their views follow
            // every model update without any copying step.
            this.RtoT.AtsRef = this.Ats;
            this.RtoT.ModelPidRef[0] = this.ModelPid[0];
            this.RtoT.ModelPidRef[1] = this.ModelPid[1];
            this.RtoT.LoggingSensors = this.Sources.LoggingSensor;

            this.Ats.AtsZone[0].ModelPidRef = this.ModelPid[0];
            this.Ats.AtsZone[1].ModelPidRef = this.ModelPid[1];

            this.Faults.Ped = this;
            // Starts each model on its first print so CurrentPrint is set before any reply
            // arrives. RefreshMonitorGrid later replaces it with the print the device reports.
            this.ModelPid[0].CurrentPrint = this.ModelPid[0].PrintSet.GetPrint(0);
            this.ModelPid[1].CurrentPrint = this.ModelPid[1].PrintSet.GetPrint(0);
            this.MyPrintGrids = new List<DataGridView>();

            this.Logging.Model = this.ModelPid;
            this.Logging.Ats = this.Ats;
            this.Logging.MetrologySensors = this.Metrology.MetrologySensors;

            this.Sources.Ats = this.Ats;
            this.Sources.ModelPid = this.ModelPid;

            this.Metrology.Ats = this.Ats;
            this.Metrology.ModelPid = this.ModelPid;

            this.AllZonesGui = new Talvevan.IxvaTix.AllZonesGuiClass();
            // Left null here; nothing in this class assigns the all-zones grid or chart.
            this.AllZonesGui.Grid = null;
            this.AllZonesGui.AllZonesChart = null;

            this.Cal = new Talvevan.IxvaTix.CalibrateClass();

            // A Windows Forms timer raises Tick on the UI thread, so the polling handler and the
            // GUI refresh never run at the same moment as each other.
            PollingTimer = new System.Windows.Forms.Timer();
            PollingTimer.Interval = 2000;
            PollingTimer.Tick += new System.EventHandler(PollingTimer_Tick);

            GuiTimer = new Timer();
            GuiTimer.Interval = 500;
            GuiTimer.Tick += new System.EventHandler(GuiTimer_Tick);
        }

        /// <summary>
        /// Runs every 500 ms once Start enables it. It only reads state that the polling callbacks
        /// stored and pushes it into grids and charts; no device traffic starts here.
        /// RefreshMonitorGrid is called first because it creates the live-grid rows and chart
        /// series that RefreshMonitorChart reads next.
        /// </summary>
        void GuiTimer_Tick(object sender, EventArgs e) {
            RefreshMonitorGrid();
            RefreshMonitorChart();
            PowerDelivery.RefreshCurrentLimitChart();
            PowerDelivery.RefreshVoltageLimitChart();
            PowerDelivery.RefreshSlewChart();
            PowerDelivery.RefeshPowerDeliveryChart();
            PowerDelivery.RefreshGrid();
            RtoT.RefreshCharts();
            this.RefreshRtoTGrid();
            Sources.RefreshGrid();
            Metrology.RefreshGrid();
            Ats.RefreshGrid();
            RefreshAtsChart();
            RefreshCalGrid();
            AllZonesGui.RefreshChart();
            AllZonesGui.RefreshGrid();
            SpScaling.RefreshGrid();
            Faults.RefreshGrid();
            Faults.RefreshCharts();
            Protection.Refresh();
            // On every tick, all eight prints of both zones are pointed back at their own model
            // before the print grids are drawn, so each print renders against its own zone's
            // current values.
            for (int i = 0; i < 8; i++) {
                ModelPid[0].PrintSet.GetPrint(i).Model = ModelPid[0];
                ModelPid[1].PrintSet.GetPrint(i).Model = ModelPid[1];
            }
            // Zone 1's prints 0 to 7 go to grids 0 to 7, and zone 2's prints go to grids 8 to 15.
            // For example, zone 2 print 3 lands in MyPrintGrids[11].
            ModelPid[0].PrintSet.GetPrint(0).RefreshPrintGrid(MyPrintGrids[0]);
            ModelPid[0].PrintSet.GetPrint(1).RefreshPrintGrid(MyPrintGrids[1]);
            ModelPid[0].PrintSet.GetPrint(2).RefreshPrintGrid(MyPrintGrids[2]);
            ModelPid[0].PrintSet.GetPrint(3).RefreshPrintGrid(MyPrintGrids[3]);
            ModelPid[0].PrintSet.GetPrint(4).RefreshPrintGrid(MyPrintGrids[4]);
            ModelPid[0].PrintSet.GetPrint(5).RefreshPrintGrid(MyPrintGrids[5]);
            ModelPid[0].PrintSet.GetPrint(6).RefreshPrintGrid(MyPrintGrids[6]);
            ModelPid[0].PrintSet.GetPrint(7).RefreshPrintGrid(MyPrintGrids[7]);
            ModelPid[1].PrintSet.GetPrint(0).RefreshPrintGrid(MyPrintGrids[8]);
            ModelPid[1].PrintSet.GetPrint(1).RefreshPrintGrid(MyPrintGrids[9]);
            ModelPid[1].PrintSet.GetPrint(2).RefreshPrintGrid(MyPrintGrids[10]);
            ModelPid[1].PrintSet.GetPrint(3).RefreshPrintGrid(MyPrintGrids[11]);
            ModelPid[1].PrintSet.GetPrint(4).RefreshPrintGrid(MyPrintGrids[12]);
            ModelPid[1].PrintSet.GetPrint(5).RefreshPrintGrid(MyPrintGrids[13]);
            ModelPid[1].PrintSet.GetPrint(6).RefreshPrintGrid(MyPrintGrids[14]);
            ModelPid[1].PrintSet.GetPrint(7).RefreshPrintGrid(MyPrintGrids[15]);
        }

        /// <summary>
        /// Prepares the charts and grid events and links the sub-objects to grids handed in from
        /// outside. MyLiveChart, MyLiveGrid, TcrGrid, AutoCalGrid and Ats.Chart must be set before
        /// the call. It must also finish before the GUI timer first ticks, because RefreshAtsChart
        /// and RefreshMonitorChart use the series created here.
        /// </summary>
        public void Setup() {
            // Removes any existing series. RefreshMonitorGrid adds two series per row as it
            // creates the rows.
            MyLiveChart.Series.Clear();
            MyLiveChart.ChartAreas[0].AxisX.Title = "Time";
            MyLiveChart.ChartAreas[0].AxisY.Title = "Value";

            this.MyLiveGrid.GotFocus += new System.EventHandler(this.MyLiveGrid_GotFocus);
            MyLiveGrid.CellContentClick += new DataGridViewCellEventHandler(MyLiveGrid_CellContentClick);
            PowerDelivery.Setup();

            // Series are added in the order current, resistance, voltage, temperature.
            // RefreshAtsChart writes to them by position 0 to 3, so this order must stay the same.
            Ats.Chart.Series.Clear();
            System.Windows.Forms.DataVisualization.Charting.Series s = new System.Windows.Forms.DataVisualization.Charting.Series();
            s.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            s.Color = Color.Purple;
            s.LegendText = "Heater Current";
            Ats.Chart.Series.Add(s);
            s = new System.Windows.Forms.DataVisualization.Charting.Series();
            s.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            s.Color = Color.Blue;
            s.LegendText = "Heater Resistance";
            // Resistance is plotted against the secondary Y axis so it keeps its own scale,
            // separate from current, voltage and temperature.
            s.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            Ats.Chart.ChartAreas[0].AxisY2.Title = "Resistance";
            Ats.Chart.Series.Add(s);
            s = new System.Windows.Forms.DataVisualization.Charting.Series();
            s.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            s.Color = Color.DarkGreen;
            s.LegendText = "Heater Voltage";
            Ats.Chart.Series.Add(s);
            s = new System.Windows.Forms.DataVisualization.Charting.Series();
            s.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            s.Color = Color.DarkRed;
            s.LegendText = "Heater Temp";
            Ats.Chart.Series.Add(s);

            // RtoT needs both of its grids before its own Setup runs.
            this.RtoT.TcrGrid = TcrGrid;
            this.RtoT.AutoCalGrid = AutoCalGrid;
            this.RtoT.Setup();
            this.SpScaling.Setup();
            // Each power-delivery channel is tied to the model with the same index and to the
            // shared Ats object.
            this.PowerDelivery.Channel[0].ModelPid = this.ModelPid[0];
            this.PowerDelivery.Channel[0].Ats = this.Ats;
            this.PowerDelivery.Channel[1].ModelPid = this.ModelPid[1];
            this.PowerDelivery.Channel[1].Ats = this.Ats;
            Protection.Setup();
            AllZonesGui.Setup();
        }

        /// <summary>
        /// Commits the edit on every content click so a toggled Show checkbox takes effect at once.
        /// A DataGridView check box otherwise keeps its new value pending until the cell leaves
        /// edit mode, and the chart refresh reads only the committed Value.
        /// </summary>
        private void MyLiveGrid_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            MyLiveGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void MyLiveGrid_GotFocus(object sender, EventArgs e) {
        }

        /// <summary>
        /// Writes 1 as a byte to the ClearFaultRequest member of instance 1 only. Nothing is queued
        /// when no device is selected.
        /// </summary>
        public void ClearFaults() {
            WriteModelClassMember(Protocol.ModelPidMembers.ClearFaultRequest, 0x01, "Byte", 1);
        }

        /// <summary>
        /// Returns the first discovered device of type PGL or PED whose Watbus zone equals
        /// SelectedZoneNumber. It returns null when nothing matches, because List.Find returns the
        /// default value when there is no match.
        /// </summary>
        DeviceClass GetCurrentDevice() {
            DeviceClass device = DiscoveredDevices.DevicesRef.Find(x => ((x.Type == "PGL" || x.Type == "PED") &&
                                                                         (x.WatbusDevice.zone == SelectedZoneNumber)));
            return device;
        }

        int NumberOfIxvaTixs() {
            // Also refreshes IxvaTixList, which DoPollAllZones indexes right after this call.
            IxvaTixList = DiscoveredDevices.DevicesRef.FindAll(x => ((x.Type == "PGL") || (x.Type == "PED")));
            return IxvaTixList.Count;
        }

        /// <summary>
        /// Selects the device and passes its transaction manager and reference to the sub-objects
        /// that need them immediately. It then enables both timers and queues a full first read. If
        /// no device matches, it returns before enabling anything, and the view stays idle until
        /// Start is called again.
        /// </summary>
        public void Start() {
            Device = GetCurrentDevice();
            if (Device == null) return;
            // The device's own transaction manager carries every request, so polls and writes go
            // through the channel of the device actually selected.
            TransManagerRef = Device.TransManagerRef;
            this.PowerDelivery.TransManagerRef = TransManagerRef;
            this.ModelPid[0].PrintSet.Device = this.Device;
            this.ModelPid[1].PrintSet.Device = this.Device;
            Protection.DeviceRef = Device;
            this.PollingTimer.Enabled = true;
            this.GuiTimer.Enabled = true;
            // Queues the complete initial read so the grids have data before the polling cycle has
            // reached every step. ChartStartTime is taken after this call.
            this.PollAll();
            this.ChartStartTime = System.DateTime.Now;
            Ats.Setup();
        }

        /// <summary>
        /// On each tick it re-resolves the selected device, rewires every sub-object to it, sets
        /// the next interval from the queue load and queues one step of the polling cycle. Because
        /// the device is resolved on every tick, a change of SelectedZoneNumber or of the
        /// discovered device list takes effect without calling Start again.
        /// </summary>
        void PollingTimer_Tick(object sender, EventArgs e) {
            Device = GetCurrentDevice();
            // With no device, nothing is queued and PollingItem does not advance, so the cycle
            // resumes at the same step once a device appears.
            if (Device == null) return;

            TransManagerRef = Device.TransManagerRef;

            // Every consumer is re-pointed on every tick, even when the device is unchanged, so no
            // sub-object keeps a reference to a device that is no longer selected.
            this.RtoT.TransManagerRef = TransManagerRef;
            this.SpScaling.TransManagerRef = TransManagerRef;
            Faults.DeviceRef = Device;
            RtoT.DeviceRef = Device;
            RtoT.Zone[0].DeviceRef = Device;
            RtoT.Zone[1].DeviceRef = Device;
            RtoT.Zone[0].TransManagerRef = this.TransManagerRef;
            RtoT.Zone[1].TransManagerRef = this.TransManagerRef;
            RtoT.TcrGrid = TcrGrid;
            SpScaling.DeviceRef = Device;
            this.ModelPid[0].PrintSet.Device = Device;
            this.ModelPid[1].PrintSet.Device = Device;
            Sources.Device = Device;
            Sources.AllDevices = AllDevices;
            Sources.MetrologyRef = Metrology;
            Metrology.Device = Device;
            Metrology.AllDevices = AllDevices;
            Protection.DeviceRef = Device;
            Ats.DeviceRef = Device;
            // A fuller transmit queue gives a longer interval, which slows polling while replies
            // are pending. Traced through the branches: 30 queued gives 50 ms, 60 gives 80 ms, 150
            // gives 200 ms and 400 gives 1000 ms.
            if (TransManagerRef.WatbusClient.TxQueue.Count > 300) PollingTimer.Interval = 1000;
            else if (TransManagerRef.WatbusClient.TxQueue.Count > 2000) PollingTimer.Interval = 400;
            else if (TransManagerRef.WatbusClient.TxQueue.Count > 100) PollingTimer.Interval = 200;
            else if (TransManagerRef.WatbusClient.TxQueue.Count > 50) PollingTimer.Interval = 80;
            else PollingTimer.Interval = 50;

            // Steps 0 to 7 form one cycle, and each tick queues one group of reads for both zones.
            // Step 7 wraps back to 0. Spreading the groups over several ticks keeps each tick to a
            // few transactions; at the 50 ms minimum interval a full cycle takes about 400 ms.
            switch (PollingItem) {
                default:
                    PollingItem = 0;
                    break;
                case 0: //model pid for sp, pv etc..
                    // Step 0 reads both models plus one device of the all-zones round robin. With
                    // three PED or PGL devices, for example, each one is refreshed in the
                    // all-zones view every third cycle.
                    DoPollModel(1);
                    DoPollModel(2);
                    DoPollAllZones();   // sp, pv of the next PED or PGL in turn for the all-zones view
                    PollingItem += 1;
                    break;
                case 1: //ats data for charting
                    // Step 1 reads ATS data for both instances. This data feeds the ATS chart, the
                    // Measured Volts row and the resistance copied into RtoT below.
                    DoPollAts(1);
                    DoPollAts(2);
                    PollingItem += 1;
                    break;
                case 2: //effort limit source
                    // Step 2 reads the effort limits of both instances, which PowerDelivery
                    // decodes.
                    DoPollEffortLimit(1);
                    DoPollEffortLimit(2);
                    PollingItem += 1;
                    break;
                case 3:
                    //print data circulates one print per cycle
                    DoPollPrint(1, PollingPrintNumber);
                    DoPollPrint(2, PollingPrintNumber);
                    DoPollDio(4);   // to show Ramp State (Done=4)
                    PollingItem += 1;
                    break;
                case 4:
                    // Step 4 only triggers RtoT's own reads for both zones; RtoT builds and
                    // handles those transactions itself.
                    this.RtoT.ReadRtoT(1);
                    this.RtoT.ReadRtoT(2);
                    PollingItem += 1;
                    break;
                case 5:
                    // poll Calibration, 2 msgs per zone
                    DoPollCal(1);
                    DoPollCal(2);
                    PollingItem += 1;
                    break;
                case 6:
                    // poll Protection, 2 msgs per zone
                    DoPollProtection(1);
                    DoPollProtection(2);
                    PollingItem += 1;
                    break;
                case 7:
                    // Step 7 closes the cycle: it queues the set-point scaling reads for both
                    // zones, then wraps the print number and the step index.
                    SpScaling.DoPoll(Device, 1);
                    SpScaling.DoPoll(Device, 2);
                    // The print number advances once per full cycle and wraps from 8 back to 1.
                    // Each print of each zone is therefore re-read every eight cycles, which is 64
                    // ticks.
                    PollingPrintNumber += 1;
                    if (PollingPrintNumber > 8) PollingPrintNumber = 1;
                    PollingItem = 0;
                    StartingUp = false;
                    break;

                case 8:
                    DoPollModel(1);
                    PollingItem += 1;
                    break;
                case 9:
                    DoPollAts(1);
                    PollingItem += 1;
                    break;
                case 10:
                    DoPollModel(2);
                    PollingItem += 1;
                    break;
                case 11:
                    DoPollAts(2);
                    PollingItem += 1;
                    break;
                case 12:
                    DoPollModel(1);
                    PollingItem += 1;
                    break;
                case 13:    // poll dio digital outputs
                    DoPollDio(5);
                    DoPollDio(6);
                    PollingItem += 1;
                    break;
                case 14:
                    DoPollModel(2);
                    PollingItem += 1;
                    break;
                case 15:
                    this.RtoT.ReadRtoT(1);
                    this.RtoT.ReadRtoT(2);
                    PollingItem += 1;
                    break;
                case 16:
                    DoPollModel(1);
                    PollingItem += 1;
                    break;
                case 17:    // poll Calibration - one msg per zone
                    DoPollCal(1);
                    PollingItem += 1;
                    break;

                case 18:
                    DoPollModel(2);
                    PollingItem += 1;
                    break;
                case 19:    // poll Calibration - one msg per zone
                    DoPollCal(2);
                    PollingItem += 1;
                    break;

                case 20:
                    DoPollModel(1);
                    PollingItem += 1;
                    break;
                case 21:    // poll Protection - one msg per zone
                    DoPollProtection(1);
                    PollingItem += 1;
                    break;
                case 22:
                    DoPollModel(2);
                    PollingItem += 1;
                    break;
                case 23:
                    PollingItem += 1;
                    break;
                case 24:
                    PollingItem = 0;
                    StartingUp = false;
                    break;
            }
            // These copies run after every step, not only after a model read. RtoT therefore
            // always holds the most recent values from the last model and ATS replies, even when
            // those replies are older than this tick.
            RtoT.Zone[0].PedTcSensorValue = ModelPid[0].TcSensor;
            RtoT.Zone[0].WaferTcSensorValue = ModelPid[0].CalSensorValue;
            RtoT.Zone[0].HeaterTemp = ModelPid[0].HeaterTemp;
            RtoT.Zone[0].LoadTemp = ModelPid[0].LoadTemp;
            RtoT.Zone[0].ControlPv = ModelPid[0].ControlPv;
            // Measured resistance comes from ATS rather than from the model, so RtoT pairs each
            // zone's model temperatures with that same zone's filtered heater resistance.
            RtoT.Zone[0].MeasuredResistanceValue = Ats.AtsZone[0].FilteredHeaterResistance;

            RtoT.Zone[1].PedTcSensorValue = ModelPid[1].TcSensor;
            RtoT.Zone[1].WaferTcSensorValue = ModelPid[1].CalSensorValue;
            RtoT.Zone[1].HeaterTemp = ModelPid[1].HeaterTemp;
            RtoT.Zone[1].LoadTemp = ModelPid[1].LoadTemp;
            RtoT.Zone[1].ControlPv = ModelPid[1].ControlPv;
            RtoT.Zone[1].MeasuredResistanceValue = Ats.AtsZone[1].FilteredHeaterResistance;
            // Only zone 1's state is passed to Protection for display.
            Protection.DisplayModelState(ModelPid[0].State);
        }

        /// <summary>
        /// Queues one read of every group at once: model, effort limit and ATS for both instances,
        /// RtoT for both zones, and prints 1 to NumberOfPrints for both models. With eight prints,
        /// that is sixteen print reads.
        /// </summary>
        void PollAll() {
            this.DoPollModel(1);
            this.DoPollModel(2);
            this.DoPollEffortLimit(1);
            this.DoPollEffortLimit(2);
            this.DoPollAts(1);
            this.DoPollAts(2);
            this.RtoT.ReadRtoT(1);
            this.RtoT.ReadRtoT(2);
            for (byte i = 1; i <= this.NumberOfPrints; i++) {
                this.DoPollPrint(1, i);
                this.DoPollPrint(2, i);
            }
        }

        /// <summary>
        /// Passes Cal the device and transaction manager stored by Start or by the latest polling
        /// tick. Before either has run with a device present, those references are null.
        /// </summary>
        public void ToggleCalEnable() {
            Cal.ToggleCalEnable(TransManagerRef, Device);
        }

        /// <summary>
        /// Uses the same stored device and transaction manager as ToggleCalEnable.
        /// </summary>
        public void TransferLegacyCal() {
            Cal.TransferLegacyCal(TransManagerRef, Device);
        }

        /// <summary>
        /// Appends one point per row and zone to the live chart. The value comes from the Tag that
        /// the grid refresh left in that zone's value cell. The rows and series must already exist,
        /// which RefreshMonitorGrid ensures by running earlier in the same GUI tick.
        /// </summary>
        private void RefreshMonitorChart() {
            // X values are time-of-day strings, so the chart places points by their order.
            // MonitorChartSetMinTime relies on this when it converts elapsed seconds into a point
            // position.
            string TimeNow = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
            foreach (DataGridViewRow NewRow in this.MyLiveGrid.Rows) {
                for (int i = 0; i < 2; i++) {
                    // Zone 1's series is kept in cell 3's Tag and zone 2's in cell 6's, the two
                    // cells where RefreshMonitorGrid stores them.
                    System.Windows.Forms.DataVisualization.Charting.Series SelectedSeries = (System.Windows.Forms.DataVisualization.Charting.Series)NewRow.Cells[3 + (i * 3)].Tag;
                    // A row without a series, or whose value cell has no Tag yet, adds no point
                    // for that zone on this tick.
                    if (SelectedSeries == null) continue;
                    if (NewRow.Cells[Columns.Value[i]].Tag == null) continue;
                    // Drops the oldest point once a series holds more than 28800. At one point per
                    // 500 ms tick, that is four hours of history.
                    if (SelectedSeries.Points.Count > 28800) {
                        SelectedSeries.Points.RemoveAt(0);
                    }
                    // The type of cell 1's Tag decides how the value is unboxed. Single, Int32 and
                    // Byte each add a point, and any other type adds nothing for that row.
                    // RefreshMonitorGrid gives cell 1 a float Tag when it creates the row.
                    Type T = NewRow.Cells[1].Tag.GetType();
                    if (T.Name == "Single") {
                        float Y = (float)NewRow.Cells[Columns.Value[i]].Tag;
                        SelectedSeries.Points.AddXY(TimeNow, Y);
                    }
                    else if (T.Name == "Int32") {
                        int Y = (int)NewRow.Cells[Columns.Value[i]].Tag;
                        SelectedSeries.Points.AddXY(TimeNow, Y);
                    }
                    else if (T.Name == "Byte") {
                        byte Y = (byte)NewRow.Cells[Columns.Value[i]].Tag;
                        SelectedSeries.Points.AddXY(TimeNow, Y);
                    }
                    // Series visibility follows the row's Show checkbox on every tick. Unchecking
                    // hides the line, but points are still added and the history is kept.
                    DataGridViewCheckBoxCell CheckBoxCell = (DataGridViewCheckBoxCell)NewRow.Cells[Columns.Show];
                    if (Convert.ToBoolean(CheckBoxCell.Value)) {
                        SelectedSeries.Enabled = true;
                    }
                    else {
                        SelectedSeries.Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Plots zone 1's filtered current, resistance and voltage and its two-wire temperature
        /// into the four series that Setup created. Each series is kept to about 7200 points, which
        /// is one hour at the 500 ms GUI interval.
        /// </summary>
        private void RefreshAtsChart() {
            string TimeNow = System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");
            for (int i = 0; i <= 3; i++) {
                if (this.Ats.Chart.Series[i].Points.Count > 7200) {
                    this.Ats.Chart.Series[i].Points.RemoveAt(0);
                }
            }
            // All four points share one time label, so the four series stay aligned point for
            // point.
            this.Ats.Chart.Series[0].Points.AddXY(TimeNow, this.Ats.AtsZone[0].FilteredHeaterCurrent);
            this.Ats.Chart.Series[1].Points.AddXY(TimeNow, this.Ats.AtsZone[0].FilteredHeaterResistance);
            this.Ats.Chart.Series[2].Points.AddXY(TimeNow, this.Ats.AtsZone[0].FilteredHeaterVoltage);
            this.Ats.Chart.Series[3].Points.AddXY(TimeNow, this.Ats.AtsZone[0].TwoWireTemperature);
        }

        void SetupMonitorGrid() {
        }

        /// <summary>
        /// Keeps the live grid at a fixed layout of 39 rows and rewrites every row from the two
        /// models on each GUI tick. Rows are addressed by position through r, which the last
        /// statement of each row block advances. Inserting a row therefore shifts every later row,
        /// its default Show setting and the member number in its Tag. A row's Tag is either
        /// READ_ONLY or the ModelPid member that WriteNewLiveGrid writes to, and the item cell's
        /// Tag names the write type.
        /// </summary>
        void RefreshMonitorGrid() {
            System.Windows.Forms.DataVisualization.Charting.Series s;
            System.Windows.Forms.DataVisualization.Charting.Series LineSeries;
            int r = 0;
            int i;
            int NewRowIndex;
            Color PowerColor;
            Talvevan.IxvaTix.ModelPidClass FirstModel = ModelPid[0];
            // Thirty-six rows are always filled, and three more are used when zone 1's print has a
            // second exit condition, giving 39. Each new row gets two disabled FastLine series,
            // one for each zone.
            while (MyLiveGrid.Rows.Count < 39) {
                NewRowIndex = MyLiveGrid.Rows.Add();
                // Cell 1 gets a float Tag at once, so RefreshMonitorChart finds a known type
                // before the row's real value has been written.
                MyLiveGrid.Rows[NewRowIndex].Cells[1].Tag = (float)0;
                s = new System.Windows.Forms.DataVisualization.Charting.Series();
                s.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
                s.Enabled = false;
                MyLiveChart.Series.Add(s);
                MyLiveGrid.Rows[NewRowIndex].Cells[3].Tag = s;
                // second series for the second channel
                s = new System.Windows.Forms.DataVisualization.Charting.Series();
                s.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
                s.Enabled = false;
                MyLiveChart.Series.Add(s);
                MyLiveGrid.Rows[NewRowIndex].Cells[6].Tag = s;
                // temperature rows and the actual setpoint are shown by default
                if ((NewRowIndex >= 6 && NewRowIndex <= 8) || (NewRowIndex == 11)) {
                    MyLiveGrid.Rows[NewRowIndex].Cells[Columns.Show].Value = true;
                    s.Enabled = true;
                }
            }
            // Device print numbers count from 1 while the print set counts from 0, so print 3 maps
            // to GetPrint(2).
            ModelPid[0].CurrentPrint = ModelPid[0].PrintSet.GetPrint(ModelPid[0].CurrentPrintNumber - 1);
            ModelPid[1].CurrentPrint = ModelPid[1].PrintSet.GetPrint(ModelPid[1].CurrentPrintNumber - 1);
            //Row 0 Power available
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Power Available";
            // The item cell's Tag holds the data type that WriteNewLiveGrid uses if the row is
            // written. Row 0 is READ_ONLY, so here the Tag only records the type of the value.
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "WideEnum";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].LoadPowerAvailableAsString();
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].LoadPowerAvailable;
            }

            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = Color.Black;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 1
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "State";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "WideEnum";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].StateAsString();
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].State;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = Color.Black;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 2
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Model Type";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "WideEnum";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrintTypeAsString();
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrintNumber;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = Color.Black;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 3
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Print Number";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Byte";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrintNumber.ToString();
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrintNumber;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = Color.Black;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 4
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Force Print Number";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Byte";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].SetPrintCommand.ToString();
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrintNumber;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = Color.Black;
            // Force Print Number is a writable row: its Tag is member 0x20 and its type is Byte.
            // Entering 3 in zone 1's new-value cell therefore queues a single-byte write of 3 to
            // member 0x20 of instance 1. The value shown is the model's SetPrintCommand.
            MyLiveGrid.Rows[r++].Tag = (byte)0x20;
            // Row 5
            if (FirstModel.ControlSensor == 1329) PowerColor = Color.DarkGreen;
            else PowerColor = Color.DarkBlue;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Control via";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Byte";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].ControlSensorAsString();
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].ControlSensor;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = Color.Black;
            // The second ForeColor assignment is the one that takes effect, so the row shows the
            // colour chosen from the control sensor.
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;


            // Row 6

            if (FirstModel.ControlSensor == 1329) PowerColor = Color.DarkGreen;
            else PowerColor = Color.DarkBlue;

            PowerColor = Color.DarkBlue;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Heater Filament Temp";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].HeaterTemp.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].HeaterTemp;
            }
            // Charted rows name and colour both zone series. The legend is the item text with 1 or
            // 2 appended, such as Heater Filament Temp1 and Heater Filament Temp2.
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Red;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[Columns.Item].Value.ToString() + "1";
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[6].Tag;
            LineSeries.Color = Color.DarkRed;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[Columns.Item].Value.ToString() + "2";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 7
            PowerColor = Color.DarkBlue;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Load Temp";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].LoadTemp.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].LoadTemp;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Purple;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[Columns.Item].Value.ToString() + "1";
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[6].Tag;
            LineSeries.Color = Color.DarkOrange;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[Columns.Item].Value.ToString() + "2";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 8
            PowerColor = Color.DarkGreen;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Ped TC Sensor";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].TcSensor.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].TcSensor;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Blue;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[Columns.Item].Value.ToString() + "1";
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[6].Tag;
            LineSeries.Color = Color.DarkBlue;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[Columns.Item].Value.ToString() + "2";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;

            // Row 9
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Wafer TC Sensor";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                // WaferTcSensor is the copy of CalSensorValue that ReadModelResponse makes for
                // member 67.
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].WaferTcSensor.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].WaferTcSensor;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Blue;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[Columns.Item].Value.ToString() + "1";
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[6].Tag;
            LineSeries.Color = Color.DarkBlue;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[Columns.Item].Value.ToString() + "2";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 10
            PowerColor = Color.Purple;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "SP Source";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Byte";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].SpSourceSelectAsString();
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].SpSourceSelect;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 11
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Actual SP";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].ActualSp.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].ActualSp;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Green;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString() + "1";
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[6].Tag;
            LineSeries.Color = Color.DarkGreen;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString() + "2";
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // Row 12
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Remote SP";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].RemoteSp.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].RemoteSp;
            }
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;

            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Local SP";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].UserSp.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].UserSp;
            }
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            // Local SP is written through member 0x1D with type Float. Entering 250 for zone 2
            // queues a float write of 250 to that member on instance 2.
            MyLiveGrid.Rows[r++].Tag = (byte)0x1D;
            PowerColor = Color.Brown;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "User MV";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "%";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].UserMv.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].UserMv;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Brown;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString();
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            // User MV is written through member 0x21. Only the zone 1 series is styled here; the
            // final loop of this method sets both legends.
            MyLiveGrid.Rows[r++].Tag = (byte)0x21;
            PowerColor = Color.DarkGreen;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Rate";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C/min";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].Rate.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].Rate;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Purple;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString();
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Rate SP";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C/min";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].RateSp.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].RateSp;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            // Rate SP, Pb and Ti carry member numbers 18, 20 and 21, the same numbers
            // ReadModelResponse reads them back from. A written value therefore reappears in the
            // value column after the next model poll.
            MyLiveGrid.Rows[r++].Tag = (byte)18;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Actual Rate SP";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C/min";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].ActualRateSp.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].ActualRateSp;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.DarkGray;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString();
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Ramping SP";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].RampingSP.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].RampingSP;
            }

            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Ramping Target";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].RampingTargetSp.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].RampingTargetSp;
            }
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            PowerColor = Color.Blue;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "PropBand PB";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "⁰C";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].Pb.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].Pb;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = (byte)20;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Integral Gain Ti";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "Float";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "sec";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].Ti.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].Ti;
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = (byte)21;
            PowerColor = Color.Brown;

            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "P Term";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "%";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].PTerm.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].PTerm;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Blue;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString();
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "I Term";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "%";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].ITerm.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].ITerm;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Green;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString();
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Model % Power";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "% W";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].ModelEffort.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].ModelEffort;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Brown;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString();
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Requested Volts";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "V";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            for (i = 0; i <= Zones - 1; i++) {
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].RequestOutputVoltage.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].RequestOutputVoltage;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Magenta;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString();
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;

            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Measured Volts";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "V";
            for (i = 0; i <= Zones - 1; i++) {
                // Measured Volts comes from the ATS zones rather than from the models, so it
                // changes only when an ATS reply arrives.
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = Ats.AtsZone[i].FilteredHeaterVoltage.ToString("F2");
                MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = Ats.AtsZone[i].FilteredHeaterVoltage;
            }
            LineSeries = (System.Windows.Forms.DataVisualization.Charting.Series)MyLiveGrid.Rows[r].Cells[3].Tag;
            LineSeries.Color = Color.Blue;
            LineSeries.LegendText = MyLiveGrid.Rows[r].Cells[0].Value.ToString();
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            PowerColor = Color.Green;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Entry Action";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            for (i = 0; i <= Zones - 1; i++) {
                // Rows derived from the print are filled only for a zone whose CurrentPrint is
                // set. Otherwise the cells keep whatever an earlier refresh wrote.
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.StartActionAsString();
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.StartAction;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Scale";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";

            for (i = 0; i <= Zones - 1; i++) {
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.Scale.ToString("F3");
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.Scale;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Offet";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "%";
            for (i = 0; i <= Zones - 1; i++) {
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.Offset.ToString("F1");
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.Offset;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Constant";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "%";
            for (i = 0; i <= Zones - 1; i++) {
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.Constant.ToString("F1");
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.Constant;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            PowerColor = Color.Purple;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Exit Condition 1";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            for (i = 0; i <= Zones - 1; i++) {
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.ExitConditionAsString(1);
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.ExitCondition1;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Absolute Parameter 1";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            for (i = 0; i <= Zones - 1; i++) {
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.ExitAbsParameter1.ToString("F1");
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.ExitAbsParameter1;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Relative Parameter 1";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            for (i = 0; i <= Zones - 1; i++) {
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.ExitRelParameter1.ToString("F1");
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.ExitRelParameter1;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Next Print 1";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";

            for (i = 0; i <= Zones - 1; i++) {
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.NextPrint1.ToString();
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.NextPrint1;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            PowerColor = Color.Blue;
            MyLiveGrid.Rows[r].Cells[Columns.Item].Value = "Exit Condition 2";
            MyLiveGrid.Rows[r].Cells[Columns.Item].Tag = "";
            MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
            for (i = 0; i <= Zones - 1; i++) {
                if (ModelPid[i].CurrentPrint != null) {
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Value = ModelPid[i].CurrentPrint.ExitConditionAsString(2);
                    MyLiveGrid.Rows[r].Cells[Columns.Value[i]].Tag = ModelPid[i].CurrentPrint.NextPrint1;
                }
            }
            MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
            MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
            MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
            MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            // The three rows for exit condition 2 are written only when zone 1's print uses it,
            // and only with zone 1's values in cell 1. When the condition is 0, those rows are not
            // rewritten.
            if ((FirstModel.CurrentPrint != null) && (FirstModel.CurrentPrint.ExitCondition2 != 0)) {
                MyLiveGrid.Rows[r].Cells[0].Value = "Absolute Parameter 2";
                MyLiveGrid.Rows[r].Cells[0].Tag = "";
                MyLiveGrid.Rows[r].Cells[1].Value = FirstModel.CurrentPrint.ExitAbsParameter2.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
                MyLiveGrid.Rows[r++].Tag = READ_ONLY;
                MyLiveGrid.Rows[r].Cells[0].Value = "Relative Parameter 2";
                MyLiveGrid.Rows[r].Cells[0].Tag = "";
                MyLiveGrid.Rows[r].Cells[1].Value = FirstModel.CurrentPrint.ExitRelParameter2.ToString("F1");
                MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
                MyLiveGrid.Rows[r++].Tag = READ_ONLY;
                MyLiveGrid.Rows[r].Cells[0].Value = "Next Print 2";
                MyLiveGrid.Rows[r].Cells[0].Tag = "";
                MyLiveGrid.Rows[r].Cells[1].Value = FirstModel.CurrentPrint.NextPrint2.ToString();
                MyLiveGrid.Rows[r].Cells[Columns.Units].Value = "";
                MyLiveGrid.Rows[r].Cells[Columns.Show].ReadOnly = true;
                MyLiveGrid.Rows[r].Cells[Columns.Show].Style.BackColor = Color.LightGray;
                MyLiveGrid.Rows[r].DefaultCellStyle.ForeColor = PowerColor;
                MyLiveGrid.Rows[r++].Tag = READ_ONLY;
            }
            else {
            }
            // Final pass over every row that has a Tag. It locks the new-value cells of READ_ONLY
            // rows and syncs each zone's series legend and visibility with the Show checkbox.
            foreach (DataGridViewRow NewRow in ((System.Collections.IEnumerable)(this.MyLiveGrid.Rows))) {
                for (i = 0; i < Zones; i++) { 
                    if (NewRow.Tag == null) continue;
                    // Every Tag this method writes is a byte, so the unboxing cast holds for all
                    // rows it laid out.
                    if ((byte)NewRow.Tag == READ_ONLY) {
                        NewRow.Cells[Columns.NewValue[i]].Style.BackColor = Color.LightGray;
                        NewRow.Cells[Columns.NewValue[i]].ReadOnly = true;
                    }
                    if (NewRow.Cells[Columns.Show] == null) continue;
                    DataGridViewCheckBoxCell CheckBoxCell = (DataGridViewCheckBoxCell)NewRow.Cells[Columns.Show];
                    System.Windows.Forms.DataVisualization.Charting.Series SelectedSeries;
                    // Zone 0 uses cell 3's series and zone 1 uses cell 6's. The legend is rebuilt
                    // from the item text with 1 or 2 on every tick, which replaces the plain names
                    // given to single-series rows above.
                    if (i == 0) {
                        SelectedSeries = (System.Windows.Forms.DataVisualization.Charting.Series)NewRow.Cells[3].Tag;
                        SelectedSeries.LegendText = NewRow.Cells[0].Value.ToString() + "1";
                    }
                    else {
                        SelectedSeries = (System.Windows.Forms.DataVisualization.Charting.Series)NewRow.Cells[6].Tag;
                        SelectedSeries.LegendText = NewRow.Cells[0].Value.ToString() + "2";
                    }
                    if (Convert.ToBoolean(CheckBoxCell.Value)) {
                        SelectedSeries.Enabled = true;
                    }
                    else {
                        SelectedSeries.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the RtoT, ppm and resistance-ratio grids of both RtoT zones.
        /// </summary>
        void RefreshRtoTGrid() {
            this.RtoT.Zone[0].RefreshRtoTGrid();
            this.RtoT.Zone[1].RefreshRtoTGrid();
            this.RtoT.Zone[0].RefreshPpmGrid();
            this.RtoT.Zone[1].RefreshPpmGrid();
            this.RtoT.Zone[0].RefreshRtoRoGrid();
            this.RtoT.Zone[1].RefreshRtoRoGrid();
        }

        /// <summary>
        /// Relinks both calibration channels to the shared Ats object and to their zone's model on
        /// every tick before drawing, so the grid reflects the current references.
        /// </summary>
        void RefreshCalGrid() {
            Cal.Cal[0].AtsRef = Ats;
            Cal.Cal[0].ModelPidRef = ModelPid[0];
            Cal.Cal[1].AtsRef = Ats;
            Cal.Cal[1].ModelPidRef = ModelPid[1];
            Cal.RefreshGrid(MyCalGrid);
        }

        /// <summary>
        /// Sends each entry typed into the live grid's new-value cells to the device, then clears
        /// it. For each row, the Tag gives the ModelPid member and the first cell's Tag gives the
        /// data type; zone index i is written to instance i + 1. Text that does not parse as a
        /// float is not sent, and its cell turns red instead.
        /// </summary>
        public void WriteNewLiveGrid() {
            float WorkingValue;
            byte i;
            string Type;
            foreach (DataGridViewRow NewRow in ((System.Collections.IEnumerable)(this.MyLiveGrid.Rows))) {
                if (NewRow.Tag == null) continue;
                // Rows without a Tag are skipped just above, so every row reaching this cast holds
                // the byte member number or READ_ONLY.
                byte Member = (byte)NewRow.Tag;
                for (i = 0; i < Zones; i++) {
                    // Cells of writable rows take the units cell's background, which clears a red
                    // mark left by an earlier failed parse.
                    if (Member == READ_ONLY) NewRow.Cells[Columns.NewValue[i]].Style.BackColor = Color.LightGray;
                    else NewRow.Cells[Columns.NewValue[i]].Style.BackColor = NewRow.Cells[Columns.Units].Style.BackColor;
                    // An empty or null cell means nothing was entered for that zone, so it is
                    // skipped untouched.
                    if ((NewRow.Cells[Columns.NewValue[i]].Value != null) && (NewRow.Cells[Columns.NewValue[i]].Value.ToString() != "")) {
                        // Every value is parsed as a float first, even for Byte rows, and
                        // WriteModelClassMember narrows it afterwards. Typing 3.7 on a Byte row
                        // sends 3.
                        if (float.TryParse(NewRow.Cells[Columns.NewValue[i]].Value.ToString(), out WorkingValue)) {
                            // The type string that RefreshMonitorGrid put in the item cell's Tag,
                            // such as Float, Byte or WideEnum, decides how the value is packed.
                            Type = (string)NewRow.Cells[0].Tag;
                            this.WriteModelClassMember(Member, WorkingValue, Type, (byte)(i + 1));
                        }
                        else {
                            // Deselecting the row lets the red background show instead of the
                            // selection colour.
                            NewRow.Cells[Columns.NewValue[i]].Style.BackColor = Color.Red;
                            NewRow.Selected = false;
                        }
                        // The entry is cleared after either outcome, so a rejected value must be
                        // typed again; only the red background remains as a marker.
                        NewRow.Cells[Columns.NewValue[i]].Value = "";
                        NewRow.Cells[Columns.NewValue[i]].Style.ForeColor = NewRow.Cells[Columns.Units].Style.ForeColor;
                    }
                }
            }
        }

        public void WriteAtsGrid() {
            foreach (DataGridViewRow NewRow in ((System.Collections.IEnumerable)(Ats.Grid.Rows))) {
            }
        }

        /// <summary>
        /// Writes calibration channels 0 and 1 from the same calibration grid, using the stored
        /// device and transaction manager.
        /// </summary>
        public void WriteNewCalGrid() {
            Cal.WriteGrid(0, TransManagerRef, Device, MyCalGrid);
            Cal.WriteGrid(1, TransManagerRef, Device, MyCalGrid);
        }

        /// <summary>
        /// Passes the channel number straight to Cal, along with the stored device and transaction
        /// manager.
        /// </summary>
        public void CommitCal(byte Channel) {
            Cal.Commit(Channel, TransManagerRef, Device);
        }

        /// <summary>
        /// Queues a read of the whole ModelPid class for one instance of the selected device. The
        /// reply goes to ReadModelResponse, which maps Instance back to ModelPid[Instance - 1], so
        /// only instances 1 and 2 fit here.
        /// </summary>
        private void DoPollModel(byte Instance) {
            Transaction p = new Transaction();
            p.Command = "ReadClass";        // string representation of the function we intend to call on the receiving device
            p.Instance = Instance;          // the index to which our transaction is targeted
            p.Class = Protocol.Classes.ModelPid; // decimal 129 the class that we intend to access
            p.ReadCallback = new Callback(ReadModelResponse);  // method to invoke when response to transaction is received
            p.CoeIndex = 0x81;              // decimal 129 index into the Coe dictionary that describes our class
            p.Device = Device;              // the device being polled
            p.Address = Device.DeviceInfo.WatbusAddress;    // maps to the dest_address in the Watbus message
            p.EcatDevice = Device.EtherCATDevice;           // if this is an EtherCAT device it will be assigned a reference to the EcatDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // if this is an EtherCAT device it will be the FixedAddress otherwise NULL
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device this will be assigned the detailed specific Watbus device class if this is /Watbus device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // for a Watbus device this will also be the WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);    // enqueue our transaction 
        }

        /// <summary>
        /// Reads the model class of one PED or PGL device per call, stepping through all of them in
        /// turn so the all-zones view fills over successive cycles. The reply goes to AllZonesGui
        /// rather than to ModelPid.
        /// </summary>
        void DoPollAllZones() {
            int IxvaTixCount = NumberOfIxvaTixs();
            while (AllZonesGui.AllZones.Count < IxvaTixCount) AllZonesGui.AllZones.Add(new Talvevan.IxvaTix.AllZonesClass());
            // The local Device hides the field. The transaction below therefore targets the
            // round-robin device but is queued on the transaction manager of the selected device.
            DeviceClass Device = IxvaTixList[AllZonesIndex];
            AllZonesGui.AllZones[AllZonesIndex].DevRef = Device;

            
            // Advances and wraps the index. With three devices, successive calls read devices 0,
            // 1, 2, 0 and so on.
            AllZonesIndex++;
            if (AllZonesIndex >= IxvaTixCount) AllZonesIndex = 0;


            Transaction p = new Transaction();
            p.Command = "ReadClass";        // string representation of the function we intend to call on the receiving device
            p.Instance = 1;          // the index to which our transaction is targeted
            p.Class = Protocol.Classes.ModelPid; // decimal 129 the class that we intend to access
            // ReadAllZonesResponse receives the reply. Instance is fixed at 1, so only the first
            // model of each device is read for the all-zones view.
            p.ReadCallback = new Callback(AllZonesGui.ReadAllZonesResponse);  // method to invoke when response to transaction is received
            p.CoeIndex = 0x81;              // decimal 129 index into the Coe dictionary that describes our class
            p.Device = Device;              // the device being polled
            p.Address = Device.DeviceInfo.WatbusAddress;    // maps to the dest_address in the Watbus message
            p.EcatDevice = Device.EtherCATDevice;           // if this is an EtherCAT device it will be assigned a reference to the EcatDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // if this is an EtherCAT device it will be the FixedAddress otherwise NULL
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device this will be assigned the detailed specific Watbus device class if this is /Watbus device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // for a Watbus device this will also be the WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);    // enqueue our transaction 
        }

        /// <summary>
        /// Reads the effort-limit class for one instance; PowerDelivery decodes the reply.
        /// </summary>
        private void DoPollEffortLimit(byte Instance) {
            Transaction p = new Transaction();
            p.Command = "ReadClass";        // string representation of the function we intend to call on the receiving device
            p.Instance = Instance;          // the index to which our transaction is targeted
            p.Class = Protocol.Classes.EffortLimit; // decimal 128 the class that we intend to access
            p.ReadCallback = new Callback(PowerDelivery.ReadEffortResponse);  // method to invoke when response to transaction is received
            p.CoeIndex = 0x80;              // decimal 128 index into the Coe dictionary that describes our class
            p.Device = Device;              // the device being polled
            p.Address = Device.DeviceInfo.WatbusAddress;    // maps to the dest_address in the Watbus message
            p.EcatDevice = Device.EtherCATDevice;           // if this is an EtherCAT device it will be assigned a reference to the EcatDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // if this is an EtherCAT device it will be the FixedAddress otherwise NULL
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device this will be assigned the detailed specific Watbus device class if this is /Watbus device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // for a Watbus device this will also be the WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);    // enqueue our transaction 
        }

        /// <summary>
        /// Reads one print of one model. The device numbers print instances consecutively across
        /// models, eight per model: instance = PrintNumber + (ModelInstance - 1) * 8. So model 1
        /// print 8 is instance 8, and model 2 print 3 is instance 11. The reply goes to that
        /// model's print set.
        /// </summary>
        private void DoPollPrint(byte ModelInstance, byte PrintNumber) {
            Transaction p = new Transaction();
            p.Command = "ReadClass";        // string representation of the function we intend to call on the receiving device
            p.Instance = (byte)(PrintNumber + ((ModelInstance - 1) * 8));          // the index to which our transaction is targeted
            p.Class = Protocol.Classes.Coe4003FingerPrintingParameters; // decimal 200 the class that we intend to access
            p.ReadCallback = new Callback(ModelPid[ModelInstance - 1].PrintSet.ReadPrintResponse);  // method to invoke when response to transaction is received
            p.CoeIndex = 0xC8;              // decimal 200 index into the Coe dictionary that describes our class
            p.Device = Device;              // the device being polled
            p.Address = Device.DeviceInfo.WatbusAddress;    // maps to the dest_address in the Watbus message
            p.EcatDevice = Device.EtherCATDevice;           // if this is an EtherCAT device it will be assigned a reference to the EcatDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // if this is an EtherCAT device it will be the FixedAddress otherwise NULL
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device this will be assigned the detailed specific Watbus device class if this is /Watbus device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // for a Watbus device this will also be the WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);    // enqueue our transaction 
        }

        /// <summary>
        /// Reads ATS data for one instance; ReadAtsResponse stores it in the matching ATS zone.
        /// </summary>
        private void DoPollAts(byte Instance) {
            Transaction p = new Transaction();
            p.Command = "ReadClass";        // string representation of the function we intend to call on the receiving device
            p.Instance = Instance;          // the index to which our transaction is targeted
            p.Class = Protocol.Classes.Ats; // decimal 133 the class that we intend to access
            p.ReadCallback = new Callback(this.ReadAtsResponse);  // method to invoke when response to transaction is received
            p.CoeIndex = 0x85;              // decimal 133 index into the Coe dictionary that describes our class
            p.Device = Device;              // the device being polled
            p.Address = Device.DeviceInfo.WatbusAddress;    // maps to the dest_address in the Watbus message
            p.EcatDevice = Device.EtherCATDevice;           // if this is an EtherCAT device it will be assigned a reference to the EcatDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // if this is an EtherCAT device it will be the FixedAddress otherwise NULL
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device this will be assigned the detailed specific Watbus device class if this is /Watbus device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // for a Watbus device this will also be the WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);    // enqueue our transaction 
        }

        /// <summary>
        /// Reads calibration data for one instance; Cal decodes the reply.
        /// </summary>
        private void DoPollCal(byte Instance) {
            Transaction p = new Transaction();
            p.Command = "ReadClass";        // string representation of the function we intend to call on the receiving device
            p.Instance = Instance;          // the index to which our transaction is targeted
            p.Class = Protocol.Classes.Calibration; // decimal 211 the class that we intend to access
            p.ReadCallback = new Callback(Cal.ReadResponse);  // method to invoke when response to transaction is received
            p.CoeIndex = 0xD3;              // decimal 211 index into the Coe dictionary that describes our class
            p.Device = Device;              // the device being polled
            p.Address = Device.DeviceInfo.WatbusAddress;    // maps to the dest_address in the Watbus message
            p.EcatDevice = Device.EtherCATDevice;           // if this is an EtherCAT device it will be assigned a reference to the EcatDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // if this is an EtherCAT device it will be the FixedAddress otherwise NULL
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device this will be assigned the detailed specific Watbus device class if this is /Watbus device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // for a Watbus device this will also be the WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);    // enqueue our transaction 
        }

        /// <summary>
        /// Reads protection data for one instance; Protection decodes the reply.
        /// </summary>
        private void DoPollProtection(byte Instance) {
            Transaction p = new Transaction();
            p.Command = "ReadClass";        // string representation of the function we intend to call on the receiving device
            p.Instance = Instance;          // the index to which our transaction is targeted
            p.Class = Protocol.Classes.Protection; // decimal 132 the class that we intend to access
            p.ReadCallback = new Callback(Protection.ReadResponse);  // method to invoke when response to transaction is received
            p.CoeIndex = 0x84;              // decimal 132 index into the Coe dictionary that describes our class
            p.Device = Device;              // the device being polled
            p.Address = Device.DeviceInfo.WatbusAddress;    // maps to the dest_address in the Watbus message
            p.EcatDevice = Device.EtherCATDevice;           // if this is an EtherCAT device it will be assigned a reference to the EcatDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // if this is an EtherCAT device it will be the FixedAddress otherwise NULL
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device this will be assigned the detailed specific Watbus device class if this is /Watbus device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // for a Watbus device this will also be the WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);    // enqueue our transaction 
        }

        /// <summary>
        /// Reads one digital I/O instance, and Protection decodes the reply. The polling cycle uses
        /// instance 4 for the ramp state.
        /// </summary>
        private void DoPollDio(byte Instance) {
            Transaction p = new Transaction();
            p.Command = "ReadClass";        // string representation of the function we intend to call on the receiving device
            p.Instance = Instance;          // the index to which our transaction is targeted
            p.Class = Protocol.Classes.DigitalIO; // decimal 6 the class that we intend to access
            p.ReadCallback = new Callback(Protection.ReadDioResponse);  // method to invoke when response to transaction is received
            p.CoeIndex = 0x06;              // decimal 6 index into the Coe dictionary that describes our class
            p.Device = Device;              // the device being polled
            p.Address = Device.DeviceInfo.WatbusAddress;    // maps to the dest_address in the Watbus message
            p.EcatDevice = Device.EtherCATDevice;           // if this is an EtherCAT device it will be assigned a reference to the EcatDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // if this is an EtherCAT device it will be the FixedAddress otherwise NULL
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device this will be assigned the detailed specific Watbus device class if this is /Watbus device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // for a Watbus device this will also be the WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);    // enqueue our transaction 
        }
        /// <summary>
        /// Copies each returned ModelPid member into the model of the replying instance: instance 1
        /// to ModelPid[0] and instance 2 to ModelPid[1]. Member numbers not listed are ignored.
        /// Only fields change here; the grids show the new values on the next GUI tick.
        /// </summary>
        private void ReadModelResponse(Transaction Trans) {
            Talvevan.IxvaTix.ModelPidClass ModelRef = ModelPid[Trans.Instance - 1];
            // A reply without points leaves the model untouched and does not reach the fault
            // handler.
            if (Trans.PointsList == null) return;
            foreach (CmiPoint cmip in Trans.PointsList) {
                switch (cmip.Member) {
                    case 19:
                        // The stored print number decides which print RefreshMonitorGrid treats as
                        // current on its next pass.
                        ModelRef.CurrentPrintNumber = cmip.ByteValue;
                        break;
                    case 35:
                        ModelRef.ControlPv = cmip.FloatValue;
                        break;
                    case 36:
                        ModelRef.RefPv = cmip.FloatValue;
                        break;
                    case 38:
                        ModelRef.HeaterTemp = cmip.FloatValue;
                        break;
                    case 39:
                        ModelRef.TcSensor = cmip.FloatValue;
                        break;
                    case 40:
                        ModelRef.RemoteSp = cmip.FloatValue;
                        break;
                    case 42:
                        ModelRef.LoadTemp = cmip.FloatValue;
                        break;
                    case 43:
                        // State feeds the live grid's State row and, for zone 1,
                        // Protection.DisplayModelState on every polling tick.
                        ModelRef.State = cmip.ByteValue;
                        break;
                    case 44:
                        ModelRef.ClearFaultRequest = cmip.ByteValue;
                        break;
                    case 45:
                        ModelRef.AutoCalState = cmip.ByteValue;
                        break;
                    case 46:
                        ModelRef.AutoCalCommand = cmip.ByteValue;
                        break;
                    case 47:
                        ModelRef.AutoCalDwellTime = cmip.FloatValue;
                        break;
                    case 48:
                        ModelRef.AutoCalFirstStep = cmip.ByteValue;
                        break;
                    case 49:
                        ModelRef.AutoCalLastStep = cmip.ByteValue;
                        break;
                    case 50:
                        ModelRef.AutoCurrentStep = cmip.ByteValue;
                        break;
                    case 51:
                        ModelRef.AutoCalDwellTimeRemaining = cmip.FloatValue;
                        break;
                    case 52:
                        ModelRef.AutoCalControlSensor = cmip.UInt16Value;
                        break;
                    case 53:
                        ModelRef.AutoCalSpStability = cmip.FloatValue;
                        break;
                    case 54:
                        ModelRef.AutoCalTolerance = cmip.FloatValue;
                        break;
                    case 63:
                        ModelRef.AutoCalCalSensor = cmip.UInt16Value;
                        break;
                    case 18:
                        ModelRef.RateSp = cmip.FloatValue;
                        break;
                    case 20:
                        ModelRef.Pb = cmip.FloatValue;
                        break;
                    case 21:
                        ModelRef.Ti = cmip.FloatValue;
                        break;
                    case 22:
                        ModelRef.Td = cmip.FloatValue;
                        break;
                    case 16:
                        ModelRef.RequestOutputVoltage = cmip.FloatValue;
                        // Expresses the output as a percentage of MaxLoadVoltage: 120 V requested
                        // against a 240 V maximum gives 50. With no positive maximum, the raw
                        // voltage is stored unscaled. The maximum used is the one already stored,
                        // from member 71 of this reply or an earlier one, depending on point
                        // order.
                        if (ModelRef.MaxLoadVoltage > 0) ModelRef.HeaterPercentOutput = 100 * ModelRef.RequestOutputVoltage / ModelRef.MaxLoadVoltage;
                        else ModelRef.HeaterPercentOutput = ModelRef.RequestOutputVoltage;
                        break;
                    case 23:
                        ModelRef.PTerm = cmip.FloatValue;
                        break;
                    case 24:
                        ModelRef.ITerm = cmip.FloatValue;
                        break;
                    case 25:
                        ModelRef.DTerm = cmip.FloatValue;
                        break;
                    case 17:
                        ModelRef.Rate = cmip.FloatValue;
                        break;
                    case 27:
                        ModelRef.ActualSp = cmip.FloatValue;
                        break;
                    case 28:
                        ModelRef.ModelEffort = cmip.FloatValue;
                        break;
                    case 29:
                        ModelRef.UserSp = cmip.FloatValue;
                        break;
                    case 37:
                        ModelRef.SpSourceSelect = cmip.UInt16Value;
                        break;
                    case 1:
                        ModelRef.RefSensorSource = cmip.UInt16Value;
                        break;
                    case 2:
                        ModelRef.RefSensorInstance = cmip.ByteValue;
                        break;
                    case 3:
                        ModelRef.RefSensorZone = cmip.ByteValue;
                        break;
                    case 5:
                        ModelRef.RefSensorError = cmip.UInt16Value;
                        break;
                    case 6:
                        ModelRef.SpSource = cmip.UInt16Value;
                        break;
                    case 7:
                        ModelRef.SpInstance = cmip.ByteValue;
                        break;
                    case 8:
                        ModelRef.SpZone = cmip.ByteValue;
                        break;
                    case 9:
                        ModelRef.SourcedSpValue = cmip.FloatValue;
                        break;
                    case 10:
                        ModelRef.SourcedSpError = cmip.UInt16Value;
                        break;
                    case 11:
                        ModelRef.DigValue = cmip.FloatValue;
                        break;
                    case 12:
                        ModelRef.DigError = cmip.UInt16Value;
                        break;
                    case 13:
                        ModelRef.DigSource = cmip.UInt16Value;
                        break;
                    case 14:
                        ModelRef.DigInstance = cmip.ByteValue;
                        break;
                    case 15:
                        ModelRef.DigZone = cmip.ByteValue;
                        break;
                    case 30:
                        ModelRef.CurrentPrintType = cmip.ByteValue;
                        break;
                    case 31:
                        ModelRef.LoadPowerAvailable = cmip.UInt16Value;
                        break;
                    case 33:
                        ModelRef.UserMv = cmip.FloatValue;
                        break;
                    case 34:
                        // ControlSensor is the member that SetControlToRefTC and
                        // SetControlToTwoWire write. Reading it back here is what recolours the
                        // live grid's Control via row.
                        ModelRef.ControlSensor = cmip.UInt16Value;
                        break;
                    case 55:
                        ModelRef.SourcedRemotePowerSource = cmip.UInt16Value;
                        break;
                    case 56:
                        ModelRef.SourcedRemotePowerInstance = cmip.ByteValue;
                        break;
                    case 57:
                        ModelRef.SourcedRemotePowerZone = cmip.ByteValue;
                        break;
                    case 58:
                        ModelRef.SourcedRemotePowerValue = cmip.FloatValue;
                        break;
                    case 59:
                        ModelRef.SourcedRemotePowerError = cmip.UInt16Value;
                        break;
                    case 64:
                        ModelRef.CalSensorSource = cmip.UInt16Value;
                        break;
                    case 65:
                        ModelRef.CalSensorInstance = cmip.ByteValue;
                        break;
                    case 66:
                        ModelRef.CalSensorZone = cmip.ByteValue;
                        break;
                    case 68:
                        ModelRef.CalSensorError = cmip.UInt16Value;
                        break;
                    case 67:
                        // Member 67 is stored twice: as the calibration sensor value and as
                        // WaferTcSensor. The live grid's Wafer TC Sensor row reads the copy, and
                        // RtoT reads the original as WaferTcSensorValue.
                        ModelRef.CalSensorValue = cmip.FloatValue;
                        ModelRef.WaferTcSensor = ModelRef.CalSensorValue;
                        break;
                    case 69:
                        ModelRef.OutputVoltagePercent = cmip.FloatValue;
                        break;
                    case 70:
                        ModelRef.PowerMapping = cmip.UInt16Value;
                        break;
                    case 71:
                        ModelRef.MaxLoadVoltage = cmip.FloatValue;
                        break;
                    case 72:
                        ModelRef.ExpectedLineVoltage = cmip.FloatValue;
                        break;
                    case 73:
                        ModelRef.MinimumOutputVoltage = cmip.FloatValue;
                        // Derived from the MaxLoadVoltage stored so far; 24 V against 240 V gives
                        // 10.
                        ModelRef.MinimumOutputVoltagePercentage = 100 * ModelRef.MinimumOutputVoltage / ModelRef.MaxLoadVoltage;
                        break;
                    case 74:
                        ModelRef.RampingSP = cmip.FloatValue;
                        break;
                    case 75:
                        ModelRef.RampingTargetSp = cmip.FloatValue;
                        break;
                    case 76:
                        ModelRef.VoltageSlew = cmip.FloatValue;
                        break;
                    case 77:
                        ModelRef.HotStartThreshold = cmip.FloatValue;
                        break;
                    case 41:
                        ModelRef.ActualRateSp = cmip.FloatValue;
                        break;
                    default:
                        break;
                }
            }
            // Faults sees every model reply after the fields above have been updated.
            Faults.SyncClassResponseHandler(Trans);
        }

        private void ReadRtoTResponse(Transaction Trans) {
            RtoT.ReadResponse(Trans);
        }

        /// <summary>
        /// Stores ATS members in the zone of the replying instance. Instances above 8 are dropped,
        /// and member numbers not listed are ignored.
        /// </summary>
        private void ReadAtsResponse(Transaction Trans) {
            if (Trans.PointsList == null) return;
            if (Trans.Instance > 8) return;
            // Instance 1 maps to AtsZone[0]; the polling code only sends instances 1 and 2.
            Talvevan.IxvaTix.AtsZoneClass AtsRef = this.Ats.AtsZone[Trans.Instance - 1];

            foreach (CmiPoint cmip in Trans.PointsList) {
                byte Member = cmip.Member;
                switch (Member) {
                    case 6:
                        AtsRef.CurrentCounts = cmip.UInt32Value;
                        break;
                    case 7:
                        AtsRef.TerminalVoltageCounts = cmip.UInt32Value;
                        break;
                    case 8:
                        AtsRef.SensedVoltageCounts = cmip.UInt32Value;
                        break;
                    case 16:
                        AtsRef.LineVoltage = cmip.FloatValue;
                        break;
                    case 18:
                        AtsRef.TerminalVoltage = cmip.FloatValue;
                        break;
                    case 49:
                        // Zone 1's filtered current, resistance and voltage feed the ATS chart.
                        // The resistance is also copied into RtoT each polling tick, and the
                        // voltage fills the Measured Volts row.
                        AtsRef.FilteredHeaterCurrent = cmip.FloatValue;
                        break;
                    case 52:
                        AtsRef.FilteredHeaterResistance = cmip.FloatValue;
                        break;
                    case 51:
                        AtsRef.FilteredHeaterVoltage = cmip.FloatValue;
                        break;
                    case 53:
                        AtsRef.FilteredWattage = cmip.FloatValue;
                        break;
                    case 24:
                        AtsRef.HeatSinkTemp = cmip.FloatValue;
                        break;
                    case 54:
                        AtsRef.TwoWireTemperature = cmip.FloatValue;
                        break;
                    case 65:
                        AtsRef.Merics41 = cmip.UInt32Value;
                        break;
                    case 66:
                        AtsRef.Merics42 = cmip.UInt32Value;
                        break;
                    case 67:
                        AtsRef.Merics43 = cmip.UInt32Value;
                        break;
                    case 68:
                        AtsRef.Merics44 = cmip.UInt32Value;
                        break;
                    case 69:
                        AtsRef.Merics45 = cmip.UInt32Value;
                        break;
                    case 70:
                        AtsRef.Merics46 = cmip.UInt32Value;
                        break;
                    case 71:
                        AtsRef.Merics47 = cmip.UInt32Value;
                        break;

                }
            }
        }

        /// <summary>
        /// Builds and queues a write of one ModelPid member. Type picks the field that carries the
        /// value: Float sends it unchanged, Byte truncates it and WideEnum converts it to an
        /// unsigned 16-bit word. Nothing is queued when no device is selected.
        /// </summary>
        private void WriteModelClassMember(byte MemberNumber, float Value, string Type, byte Instance) {
            Transaction p = new Transaction();      // all CMI communication to a device takes place within a transaction block 
            if (Device == null) return;
            p.Command = "WriteSingle";              // the function we would like to invoke on the remote device
            p.Instance = Instance;                  // the instance on which we intend to operate 
            p.Class = Protocol.Classes.ModelPid;    // the class in which we intend to operate
            p.ReadCallback = new Callback(WriteModelPidResponse);   // the response handler for this transaction
            p.Member = MemberNumber;                // the member number (attribute/property) that we intend to write
            p.CoeIndex = 0x81;                      // the CoE index into the CoE Object Dictionary describing this device
            p.Device = Device;                      // the device that we are writing to
            p.Address = Device.DeviceInfo.WatbusAddress;  // the address byte that will be assigned to the WatbusMessage header
            p.DataType = Type;                      // WriteSingle requires DataType to specify which class member value should be packaged inside the transaction
            if (Type == "Float") p.FloatValue = Value;
            else if (Type == "Byte") p.ByteValue = (byte)Value;
            else if (Type == "WideEnum") p.UWordValue = (ushort)Value;
            p.EcatDevice = Device.EtherCATDevice;           // the EtherCATDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // the FixedAddress of the EtherCATDevice
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device the WatbusDevice object that represents the remote device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // and finally if this is a WatbusDevice it will have a WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);        // this enqueues our transaction
        }

        /// <summary>
        /// Write replies need no handling here; a written value appears once the next model poll
        /// reads it back.
        /// </summary>
        private void WriteModelPidResponse(Transaction Trans) {
        }

        private void WriteAtsMembers(byte MemberNumber, float Value, string Type) {
            Transaction p = new Transaction();      // all CMI communication to a device takes place within a transaction block 
            if (Device == null) return;
            p.Command = "WriteSingle";              // the function we would like to invoke on the remote device
            p.Instance = 1;                         // the instance on which we intend to operate 
            p.Class = 0x1D;                         // the class in which we intend to operate
            p.ReadCallback = new Callback(WriteAtsResponse);   //the response handler for this transaction
            p.Member = MemberNumber;                // the member number (attribute/property) that we intend to write
            p.CoeIndex = 0x1D;                      // the CoE index into the CoE Object Dictionary describing this device
            p.Device = Device;                      // the device that we are writing to
            p.Address = Device.DeviceInfo.WatbusAddress;    // the address byte that will be assigned to the WatbusMessage header
            p.DataType = Type;                      // WriteSingle requires DataType to specify which class member value should be packaged inside the transaction
            if (Type == "Float") p.FloatValue = Value;
            else if (Type == "Byte") p.ByteValue = (byte)Value;
            p.EcatDevice = Device.EtherCATDevice;           // the EtherCATDevice object which represents the device
            if (p.EcatDevice != null) p.EcatAddress = Device.EtherCATDevice.FixedAddress;  // the FixedAddress of the EtherCATDevice
            p.WatbusDevice = Device.WatbusDevice;           // if this is a Watbus device the WatbusDevice object that represents the remote device
            if (p.WatbusDevice != null) {
                p.Connection = Device.WatbusConnections[0]; // and finally if this is a WatbusDevice it will have a WatbusConnection that should be used for Tx/Rx
            }
            TransManagerRef.QueueRequest(p);        // this enqueues our transaction
        }

        private void WriteAtsResponse(Transaction Trans) {
        }

        string SourceToString(UInt16 SourceToken) {
            switch (SourceToken) {
                default:
                    return "??? (" + SourceToken.ToString() + ")";
                case 0x3D:      // 61 Null/none class 61
                    return "None (" + SourceToken.ToString() + ")";
                case 0x8E:      // 142 Source = Sensor class 142
                    return "TC Sensor (" + SourceToken.ToString() + ")";
                case 0xF0:      // 240 Math 
                    return "Math (" + SourceToken.ToString() + ")";
                case 0xF2:      // 242 User Closed from button set
                    return "User Closed (" + SourceToken.ToString() + ")";
                case 0xF3:      // 243 User Open from button set
                    return "User Open (" + SourceToken.ToString() + ")";
                case 0x7E:      // 126 Output
                    return "Effort Limit (" + SourceToken.ToString() + ")";
                case 0x47:      // 71 Control
                    return "Model Pid (" + SourceToken.ToString() + ")";
            }
        }

        string AtsSourceToString(UInt16 SourceToken) {
            switch (SourceToken) {
                default:
                    return "??? (" + SourceToken.ToString() + ")";
                case 0x3D:      // 61 Null/none class 61
                    return "None (" + SourceToken.ToString() + ")";
                case 0x8E:      // 142 Source = Sensor class 142
                    return "Heater Ohms (" + SourceToken.ToString() + ")";
                case 0xF0:      // 240 Math 
                    return "Math (" + SourceToken.ToString() + ")";
                case 0xF2:      // 242 User Closed from button set
                    return "User Closed (" + SourceToken.ToString() + ")";
                case 0xF3:      // 243 User Open from button set
                    return "User Open (" + SourceToken.ToString() + ")";
                case 0x7E:      // 126 Output
                    return "Effort Limit (" + SourceToken.ToString() + ")";
                case 0x47:      // 71 Control
                    return "Model Pid (" + SourceToken.ToString() + ")";
            }
        }

        string ErrorToString(UInt16 SourceToken) {
            switch (SourceToken) {
                default:
                    return "???";
                case 0x003D:      // 61 No error
                    return "None";
                case 0x0041:      // 65 Error open sensor
                    return "Open";
                case 0x007F:      // 127 Shorted
                    return "Shorted";
                case 0x0651:      // 1617 Stale
                    return "Stale";
                case 0x00F6:      // 246 Unmapped
                    return "UnMapped";
                case 0x0020:      // 32 Control Connect fail
                    return "Connect Failed";
            }
        }

        /// <summary>
        /// Sets the Y maximum only when it stays above the current minimum. It returns the maximum
        /// in force, changed or not, so the caller can show the real value.
        /// </summary>
        public double MonitorChartSetMaxValue(double Value) {
            if (Value > this.MyLiveChart.ChartAreas[0].AxisY.Minimum) this.MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;
            return this.MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Mirror of MonitorChartSetMaxValue: the minimum changes only when it stays below the
        /// maximum, and the value in force is returned.
        /// </summary>
        public double MonitorChartSetMinValue(double Value) {
            if (Value < this.MyLiveChart.ChartAreas[0].AxisY.Maximum) this.MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
            return this.MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }

        public double MonitorChartSetMinTime(DateTime Value) {
            TimeSpan TS;
            TS = Value - ChartStartTime;
            // Multiplies elapsed seconds by ticks per second, using integer division 1000 / 500 =
            // 2. A time 30 s after ChartStartTime becomes 60, the number of GUI ticks and so the
            // point position. Earlier times clamp to 0, and the minimum changes only if it stays
            // below the maximum.
            double SecondsDiff = Math.Round(TS.TotalSeconds * (1000 / GuiTimer.Interval));
            if (SecondsDiff < 0) SecondsDiff = 0;
            if (SecondsDiff < this.MyLiveChart.ChartAreas[0].AxisX.Maximum) this.MyLiveChart.ChartAreas[0].AxisX.Minimum = SecondsDiff;
            return this.MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Raises the Y maximum by a step sized to the current span. A span above 1000 steps 100,
        /// above 500 steps 50, above 100 steps 20, above 20 steps 5, above 10 steps 2, and
        /// otherwise 1. On a 0 to 150 axis the step is 20, so the maximum becomes 170.
        /// </summary>
        public double LiveChartMaxPlus() {
            double Value = this.MyLiveChart.ChartAreas[0].AxisY.Maximum - this.MyLiveChart.ChartAreas[0].AxisY.Minimum;
            double Delta;
            if (Value > 1000) Delta = 100;
            else if (Value > 500) Delta = 50;
            else if (Value > 100) Delta = 20;
            else if (Value > 20) Delta = 5;
            else if (Value > 10) Delta = 2;
            else Delta = 1;
            Value = this.MyLiveChart.ChartAreas[0].AxisY.Maximum + Delta;
            Value = Math.Round(Value, 1);
            if (Value > this.MyLiveChart.ChartAreas[0].AxisY.Minimum) this.MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;
            return this.MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Lowers the Y maximum by a step sized to the span: 1000 for spans over 3000, and 0 for
        /// spans of 1 or less, which leaves a very narrow axis unchanged. On 0 to 150 the maximum
        /// drops to 130. A result not above the minimum is rejected.
        /// </summary>
        public double LiveChartMaxMinus() {
            double Value = this.MyLiveChart.ChartAreas[0].AxisY.Maximum - this.MyLiveChart.ChartAreas[0].AxisY.Minimum;
            double Delta;
            if (Value > 3000) Delta = 1000;
            else if (Value > 1000) Delta = 100;
            else if (Value > 500) Delta = 50;
            else if (Value > 100) Delta = 20;
            else if (Value > 20) Delta = 5;
            else if (Value > 10) Delta = 2;
            else if (Value > 1) Delta = 1;
            else Delta = 0;
            Value = this.MyLiveChart.ChartAreas[0].AxisY.Maximum - Delta;
            Value = Math.Round(Value, 1);
            if (Value > this.MyLiveChart.ChartAreas[0].AxisY.Minimum) this.MyLiveChart.ChartAreas[0].AxisY.Maximum = Value;
            return this.MyLiveChart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Raises the Y minimum by the same span-sized step as LiveChartMaxMinus, keeping it below
        /// the maximum; on 0 to 150 the minimum becomes 20. Exceptions raised inside the block are
        /// swallowed, and the current minimum is returned.
        /// </summary>
        public double LiveChartMinPlus() {
            try {
                double Value = this.MyLiveChart.ChartAreas[0].AxisY.Maximum - this.MyLiveChart.ChartAreas[0].AxisY.Minimum;
                double Delta;
                if (Value > 3000) Delta = 1000;
                else if (Value > 1000) Delta = 100;
                else if (Value > 500) Delta = 50;
                else if (Value > 100) Delta = 20;
                else if (Value > 20) Delta = 5;
                else if (Value > 10) Delta = 2;
                else if (Value > 1) Delta = 1;
                else Delta = 0;
                Value = this.MyLiveChart.ChartAreas[0].AxisY.Minimum + Delta;
                Value = Math.Round(Value, 1);
                if (Value < this.MyLiveChart.ChartAreas[0].AxisY.Maximum) this.MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
            }
            catch { }
            return this.MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Lowers the Y minimum by a span-sized step of at least 1; on 0 to 150 it becomes -20.
        /// Exceptions raised inside the block are swallowed, and the current minimum is returned.
        /// </summary>
        public double LiveChartMinMinus() {
            try {
                double Value = this.MyLiveChart.ChartAreas[0].AxisY.Maximum - this.MyLiveChart.ChartAreas[0].AxisY.Minimum;
                double Delta;
                if (Value > 3000) Delta = 1000;
                else if (Value > 1000) Delta = 100;
                else if (Value > 500) Delta = 50;
                else if (Value > 100) Delta = 20;
                else if (Value > 20) Delta = 5;
                else if (Value > 10) Delta = 2;
                else Delta = 1;
                Value = this.MyLiveChart.ChartAreas[0].AxisY.Minimum - Delta;
                Value = Math.Round(Value, 1);
                if (Value < this.MyLiveChart.ChartAreas[0].AxisY.Maximum) this.MyLiveChart.ChartAreas[0].AxisY.Minimum = Value;
            }
            catch { }
            return this.MyLiveChart.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Moves the X origin later by a step chosen from the current X span, then rounds it to a
        /// whole point position. A span of 200 gives a step of 20.
        /// </summary>
        public double LiveChartTimeOriginPlus() {
            double Value = this.MyLiveChart.ChartAreas[0].AxisX.Maximum - this.MyLiveChart.ChartAreas[0].AxisX.Minimum;
            double Delta;
            if (Value > 3000) Delta = 1000;
            else if (Value > 1000) Delta = 100;
            else if (Value > 500) Delta = 50;
            else if (Value > 100) Delta = 20;
            else if (Value > 20) Delta = 5;
            else if (Value > 10) Delta = 2;
            else if (Value > 1) Delta = 1;
            else Delta = 0;
            this.MyLiveChart.ChartAreas[0].AxisX.Minimum = this.MyLiveChart.ChartAreas[0].AxisX.Minimum + Delta;
            this.MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(this.MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);
            return this.MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Moves the X origin earlier by the same span-sized step, rounded to a whole position. A
        /// span of 200 with the origin at 40 gives 20.
        /// </summary>
        public double LiveChartTimeOriginMinus() {
            double Value = this.MyLiveChart.ChartAreas[0].AxisX.Maximum - this.MyLiveChart.ChartAreas[0].AxisX.Minimum;
            double Delta;
            if (Value > 3000) Delta = 1000;
            else if (Value > 1000) Delta = 100;
            else if (Value > 500) Delta = 50;
            else if (Value > 100) Delta = 20;
            else if (Value > 20) Delta = 5;
            else if (Value > 10) Delta = 2;
            else if (Value > 1) Delta = 1;
            else Delta = 0;
            this.MyLiveChart.ChartAreas[0].AxisX.Minimum = this.MyLiveChart.ChartAreas[0].AxisX.Minimum - Delta;
            this.MyLiveChart.ChartAreas[0].AxisX.Minimum = Math.Round(this.MyLiveChart.ChartAreas[0].AxisX.Minimum, 0);
            return this.MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Puts the X origin back at the first point; the maximum is left as it is.
        /// </summary>
        public double ZeroChartOrigin() {
            this.MyLiveChart.ChartAreas[0].AxisX.Minimum = 0;
            return this.MyLiveChart.ChartAreas[0].AxisX.Minimum;
        }

        public void SetControlToRefTC() {
            // Member 34 is read back per zone as ControlSensor, so it is written to both zones,
            // instances 1 and 2. 1329 is the token that turns the live grid's Control via row dark
            // green.
            for (byte i = 1; i <= Zones; i++) this.WriteModelClassMember(Protocol.ModelPidMembers.ControlSensor, 1329, "WideEnum", i);
        }

        /// <summary>
        /// Writes control-sensor token 2057 as a WideEnum to the ControlSensor member of every
        /// zone, instances 1 to Zones. Any token other than 1329 gives the live grid's Control via
        /// row its dark blue colour once the value is read back.
        /// </summary>
        public void SetControlToTwoWire() {
            for (byte i = 1; i <= Zones; i++) this.WriteModelClassMember(Protocol.ModelPidMembers.ControlSensor, 2057, "WideEnum", i);
        }

    }
} // end of namespace Talvevan
