/*
 * Keeps two zone objects, shown as Inner and Outer, in step with members of class 130 on a device,
 * and drives the auto-calibration members of class 129. ReadRtoT sends three ReadRandom
 * transactions, and every reply lands in ReadResponse, which copies each value into the zone
 * chosen by the point's instance unless that table row is marked WritePending. Edits go the other
 * way: values typed into column 3 of TcrGrid or AutoCalGrid, or loaded from a file, are queued as
 * WriteSingle transactions through TransManagerRef. RefreshCharts redraws the charts, rebuilds
 * both grids from the current values and, through LogProgress, appends a CSV row to the
 * calibration log each time the current step changes. TcrGrid must be assigned before Setup,
 * because Setup records the grid rows that WriteTcrGrid later reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Globalization;
using Talvevan.MelreNor.Watbus;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Holds no device state of its own beyond the two zones and two ModelPid objects. Every
    /// reference field below is public and is wired in from outside, so the write and read methods
    /// depend on those assignments having been made first.
    /// </summary>
    class RtoTClass
    {
        /// <summary>
        /// Index 0 is the channel with Instance 1, labelled Inner in the grids, and index 1 has
        /// Instance 2, labelled Outer. ReadResponse maps a reply's instance n to Zone[n - 1], so
        /// this order must not change.
        /// </summary>
        public List<RtotChannelClass> Zone;
        /// <summary>
        /// Setup hands each entry to the zone with the same index. LogProgress watches only entry
        /// 0's current step, and every auto-cal setting write targets instance 1.
        /// </summary>
        public List<ModelPidClass> ModelPidRef;
        /// <summary>
        /// Read only by LogAutoCalEvent, for the heat sink temperature and each zone's filtered
        /// voltage, current and wattage. It must be set before a step is logged.
        /// </summary>
        public AtsClass AtsRef;
        /// <summary>
        /// Queue for every write and read in this class. DoReadRandom replaces it with the target
        /// device's own manager, so after the first ReadRtoT the write methods queue through that
        /// device's manager as well.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// When this is null, every write and read method returns without queuing anything. It also
        /// supplies the addresses and connection for each transaction and the serial number and
        /// firmware text for the log header.
        /// </summary>
        public DeviceClass DeviceRef;
        /// <summary>
        /// Must be assigned before Setup. BuildTcrGrid fills columns 0 to 2 with labels, values and
        /// units, and column 3 is where the user types new values.
        /// </summary>
        public DataGridView TcrGrid;
        /// <summary>
        /// Filled by BuildAutoCalGrid on each RefreshCharts. Column 3 holds the user's pending
        /// entries, which SaveAutoCalGrid sends and then clears.
        /// </summary>
        public DataGridView AutoCalGrid;
        /// <summary>
        /// Each entry adds one column to the log. StartAutoCalLogFile and LogAutoCalEvent both walk
        /// this list, so it must not be null when a log starts, and its order and length must stay
        /// the same for the whole run to keep the columns aligned.
        /// </summary>
        public List<LoggingSensorClass> LoggingSensors;
        /// <summary>
        /// These four fields hold the row indexes that BuildTcrGrid recorded. With the current
        /// layout they are 1 and 2 for Inner and 14 and 15 for Outer. WriteTcrGrid reads column 3
        /// of exactly these rows.
        /// </summary>
        private int BaseResRowCh1;
        private int PpmRowCh1;
        private int BaseResRowCh2;
        private int PpmRowCh2;
        /// <summary>
        /// Open only between StartAutoCalLogFile and AbortAutoCalLogFile or StopAutoCalLogFile. A
        /// null value means no run is being logged, and LogAutoCalEvent then does nothing.
        /// </summary>
        private StreamWriter AutoCalWriter;
        /// <summary>
        /// Zero means no step has been seen yet. In that state LogProgress adopts the current step
        /// without logging a row.
        /// </summary>
        private byte LastLoggedAutoCalStep = 0;

        /// <summary>
        /// Creates the two zones with instances 1 and 2 and the two ModelPid objects. They stay
        /// unlinked until Setup, so Setup must be called before the zones are used.
        /// </summary>
        public RtoTClass()
        {
            Zone = new List<RtotChannelClass>();
            Zone.Add(new RtotChannelClass());
            Zone.Add(new RtotChannelClass());
            Zone[0].Instance = 1;
            Zone[1].Instance = 2;

            ModelPidRef = new List<ModelPidClass>();
            ModelPidRef.Add(new ModelPidClass(0));
            ModelPidRef.Add(new ModelPidClass(1));
        }

        /// <summary>
        /// Links each ModelPid to its zone before the zones' own Setup runs, then builds the TCR
        /// grid. AutoCalGrid is not built here; it first appears on the first RefreshCharts.
        /// </summary>
        public void Setup()
        {
            Zone[0].ModelPidRef = ModelPidRef[0];
            Zone[1].ModelPidRef = ModelPidRef[1];
            Zone[0].Setup();
            Zone[1].Setup();
            Zone[0].SetupLiveChart();
            Zone[1].SetupLiveChart();
            BuildTcrGrid();
        }

        /// <summary>
        /// Rewrites the same fixed rows on every call, so it can run repeatedly. Inner uses rows 0
        /// to 11, row 12 stays blank, and Outer uses rows 13 to 24. In each block only the base
        /// ohms and PPM rows leave column 3 editable and white. Those are the cells WriteTcrGrid
        /// reads, and their indexes are stored in the row fields as it goes.
        /// </summary>
        private void BuildTcrGrid()
        {
            int RowCount = 0;

            // Rows are only ever added here, never removed, so repeated builds keep the grid at 28
            // rows, which is more than the 25 the layout needs.
            while (TcrGrid.Rows.Count < 28)
                TcrGrid.Rows.Add();

            // One bold 12-point Arial style is shared by the zone heading cells in column 0.
            DataGridViewCellStyle bigBoldStyle = new DataGridViewCellStyle();
            bigBoldStyle.Font = new Font("Arial", 12);
            bigBoldStyle.Font = new Font(bigBoldStyle.Font, FontStyle.Bold);
            TcrGrid.Rows[RowCount].Cells[0].Style = bigBoldStyle;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Inner";
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Base Ohms";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].BaseResistance.ToString("F3");
            TcrGrid.Rows[RowCount].Cells[2].Value = "Ω";
            // With the rows above, RowCount is 1 here, so BaseResRowCh1 becomes 1 and PpmRowCh1
            // becomes 2 on the next row.
            BaseResRowCh1 = RowCount;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "TCR PPM";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].PPM.ToString("F0");
            PpmRowCh1 = RowCount;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Wattage";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].Wattage.ToString("F0");
            TcrGrid.Rows[RowCount].Cells[2].Value = "W";
            // Column 3 is made read-only and grey on rows that take no input, which keeps the edit
            // column limited to the two rows WriteTcrGrid handles.
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Heater Ohms";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].HeaterOhms.ToString("F3");
            TcrGrid.Rows[RowCount].Cells[2].Value = "Ω";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Heater Filament Temp";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].HeaterTemp.ToString("F1");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Load Temp";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].LoadTemp.ToString("F1");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Pedestal TC";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].PedTcSensorValue.ToString("F1");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Wafer TC";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].WaferTcSensorValue.ToString("F1");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Total Offset";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].TotalOffset.ToString("F2");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Static Amount";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].StaticOffset.ToString("F2");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Wattage Offset";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[0].WattageOffset.ToString("F2");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;

            // This second increment skips row 12, leaving it empty between the Inner and Outer
            // blocks.
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Style = bigBoldStyle;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Outer";
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Base Ohms";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].BaseResistance.ToString("F3");
            TcrGrid.Rows[RowCount].Cells[2].Value = "Ω";
            // With the skipped row, RowCount is 14 here, and the PPM row below is 15. WriteTcrGrid
            // depends on these values staying in step with the layout.
            BaseResRowCh2 = RowCount;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "TCR PPM";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].PPM.ToString("F0");
            PpmRowCh2 = RowCount;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Wattage";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].Wattage.ToString("F0");
            TcrGrid.Rows[RowCount].Cells[2].Value = "W";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Heater Ohms";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].HeaterOhms.ToString("F3");
            TcrGrid.Rows[RowCount].Cells[2].Value = "Ω";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Heater Filament Temp";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].HeaterTemp.ToString("F1");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Load/Wafer Temp";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].LoadTemp.ToString("F1");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Pedestal TC";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].PedTcSensorValue.ToString("F1");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Wafer TC";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].WaferTcSensorValue.ToString("F1");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Total Offset";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].TotalOffset.ToString("F2");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Static Offset";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].StaticOffset.ToString("F2");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;
            TcrGrid.Rows[RowCount].Cells[0].Value = "Wattage Offset";
            TcrGrid.Rows[RowCount].Cells[1].Value = Zone[1].WattageOffset.ToString("F2");
            TcrGrid.Rows[RowCount].Cells[2].Value = "°C";
            TcrGrid.Rows[RowCount].Cells[3].ReadOnly = true;
            TcrGrid.Rows[RowCount].Cells[3].Style.BackColor = Color.LightGray;
            RowCount++;

        }

        /// <summary>
        /// Rebuilt on every refresh with the same fixed rows, last index 24. The labels in column 0
        /// are the keys SaveAutoCalGrid looks up. The settings rows show ModelPid instance 1 only,
        /// while the set point and control value rows show each zone's own ModelPid.
        /// The two combo cells are put in only while the cell is not one yet, so a refresh keeps a
        /// choice the user has not sent.
        /// </summary>
        private void BuildAutoCalGrid()
        {
            int RowCount = 0;
            // The grid is padded to 28 rows in the same way as TcrGrid, and the rows are kept
            // across rebuilds, so values the user typed in column 3 survive a refresh.
            while (AutoCalGrid.Rows.Count < 28)
                AutoCalGrid.Rows.Add();

            DataGridViewCellStyle bigBoldStyle = new DataGridViewCellStyle();
            bigBoldStyle.Font = new Font("Arial", 12);
            bigBoldStyle.Font = new Font(bigBoldStyle.Font, FontStyle.Bold);
            AutoCalGrid.Rows[RowCount].Cells[0].Style = bigBoldStyle;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Control";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "State";
            // The state byte is turned into a label by AutoCalStateToString, so unknown states
            // show as "???".
            AutoCalGrid.Rows[RowCount].Cells[1].Value = AutoCalStateToString(ModelPidRef[0].AutoCalState);
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Current Step";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].AutoCurrentStep.ToString("");
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Dwell Time";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].AutoCalDwellTime.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "Min";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Dwell Time Remaining";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].AutoCalDwellTimeRemaining.ToString("F2");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "Min";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "First Step";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].AutoCalFirstStep.ToString("");
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Last Step";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].AutoCalLastStep.ToString("");
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "SP Change Complete Delta";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].AutoCalSpStability.ToString("F1");
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Zone to Zone Cal Tolerance";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].AutoCalTolerance.ToString("F1");
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Control with";
            // Only the four listed sensor values have labels. Any other value leaves this cell
            // showing an empty string, unlike the Calibrate to row, which shows "???" and the
            // number.
            string ctrlBy = "";
            if (ModelPidRef[0].AutoCalControlSensor == 1183)
                ctrlBy = "Filament";
            else if (ModelPidRef[0].AutoCalControlSensor == 1458)
                ctrlBy = "Load<Filament";
            else if (ModelPidRef[0].AutoCalControlSensor == 95)
                ctrlBy = "Pedestal TC";
            else if (ModelPidRef[0].AutoCalControlSensor == 1329)
                ctrlBy = "Wafer TC";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ctrlBy;
            // Items and vals are parallel lists: the item at index i is sent as vals[i].
            // SaveAutoCalGrid finds the chosen text's index in Items and reads the value from the
            // list stored in Tag, so any edit must keep both lists in the same order.
            DataGridViewComboBoxCell comboBox = new DataGridViewComboBoxCell();
            List<ushort> vals = new List<ushort>();
            comboBox.Items.Add("Load<Filament");
            vals.Add(1458);
            comboBox.Items.Add("Pedestal TC");
            vals.Add(95);
            comboBox.Items.Add("Wafer TC");
            vals.Add(1329);
            comboBox.Items.Add("Filament");
            vals.Add(1183);
            comboBox.Tag = vals;
            // A new combo is built on every refresh but put into the grid only the first time. A
            // cell that is already a combo keeps its original Items and Tag, so changes to these
            // lists reach the grid only when the cell is created.
            if (!(AutoCalGrid.Rows[RowCount].Cells[3] is DataGridViewComboBoxCell))
                AutoCalGrid.Rows[RowCount].Cells[3] = comboBox;

            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Calibrate to";
            string calBy = "";
            // Only the two listed values have labels. Any other value is shown as "???" followed
            // by the raw number, so an unexpected device setting is still visible.
            if (ModelPidRef[0].AutoCalCalSensor == 95)
                calBy = "Pedestal TC";
            else if (ModelPidRef[0].AutoCalCalSensor == 1329)
                calBy = "Wafer TC";
            else
                calBy = "??? " + ModelPidRef[0].AutoCalCalSensor.ToString();
            AutoCalGrid.Rows[RowCount].Cells[1].Value = calBy;
            DataGridViewComboBoxCell comboBox2 = new DataGridViewComboBoxCell();
            List<ushort> vals2 = new List<ushort>();
            comboBox2.Items.Add("Pedestal TC");
            vals2.Add(95);
            comboBox2.Items.Add("Wafer TC");
            vals2.Add(1329);
            comboBox2.Tag = vals2;
            if (!(AutoCalGrid.Rows[RowCount].Cells[3] is DataGridViewComboBoxCell))
                AutoCalGrid.Rows[RowCount].Cells[3] = comboBox2;
            RowCount++;

            // From here on, each zone block shows its own set point and control value together
            // with the same live temperatures that appear in TcrGrid.
            AutoCalGrid.Rows[RowCount].Cells[0].Style = bigBoldStyle;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Inner";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Set Point";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].ActualSp.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Control Sensor Value";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[0].ControlPv.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Heater Filament Temp";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = Zone[0].HeaterTemp.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Load Temp";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = Zone[0].LoadTemp.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Pedestal TC";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = Zone[0].PedTcSensorValue.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Wafer TC";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = Zone[0].WaferTcSensorValue.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Style = bigBoldStyle;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Outer";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Set Point";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[1].ActualSp.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Control Sensor Value";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = ModelPidRef[1].ControlPv.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Heater Filament Temp";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = Zone[1].HeaterTemp.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Load Temp";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = Zone[1].LoadTemp.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Pedestal TC";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = Zone[1].PedTcSensorValue.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
            AutoCalGrid.Rows[RowCount].Cells[0].Value = "Wafer TC";
            AutoCalGrid.Rows[RowCount].Cells[1].Value = Zone[1].WaferTcSensorValue.ToString("F1");
            AutoCalGrid.Rows[RowCount].Cells[2].Value = "⁰C";
            RowCount++;
        }

        /// <summary>
        /// Turns the auto-cal state byte into the text for the State row. Values 0 to 6 have
        /// labels, and any other value gives "???".
        /// </summary>
        private string AutoCalStateToString(byte State)
        {
            switch (State)
            {
                case 0:
                    return "Idle";
                case 1:
                    return "New SP";
                case 2:
                    return "Changing SP";
                case 3:
                    return "Dwelling";
                case 4:
                    return "Sampling";
                case 5:
                    return "Done";
                case 6:
                    return "Fault";
                default:
                    return "???";
            }

        }

        /// <summary>
        /// Builds a display label from a source token, adding a "zone-instance" suffix. For
        /// example, token 142 with zone 1 and instance 2 gives "TC Sensor 1-2". Token 61 shows only
        /// the token in brackets, and any token not listed gives "??? (n)".
        /// </summary>
        private string SourceToString(ushort SourceToken, byte Zone, byte Instance)
        {
            switch (SourceToken)
            {
                case 61:
                    return "None (" + SourceToken.ToString() + ")";
                case 142:
                    return "TC Sensor " + Zone.ToString() + "-" + Instance.ToString();
                case 240:
                    return "Math " + Zone.ToString() + "-" + Instance.ToString();
                case 241:
                    return "PV Math " + Zone.ToString() + "-" + Instance.ToString();
                case 242:
                    return "User Closed " + Zone.ToString() + "-" + Instance.ToString();
                case 243:
                    return "User Open " + Zone.ToString() + "-" + Instance.ToString();
                case 126:
                    return "Effort Limit " + Zone.ToString() + "-" + Instance.ToString();
                case 71:
                    return "Model Pid " + Zone.ToString() + "-" + Instance.ToString();
                case 245:
                    return "Variable " + Zone.ToString() + "-" + Instance.ToString();
            }
            return "??? (" + SourceToken.ToString() + ")";
        }

        /// <summary>
        /// Redraws the charts first, then rebuilds both grids from the current zone and ModelPid
        /// values, then checks for a finished calibration step. Only Zone[0]'s curve chart has its
        /// series cleared before it is redrawn.
        /// </summary>
        public void RefreshCharts()
        {
            Zone[0].RefreshLiveChart();
            Zone[1].RefreshLiveChart();
            Zone[0].CurveChart.Series.Clear();
            Zone[0].RefreshCurveChart();
            Zone[1].RefreshCurveChart();
            Zone[0].RefreshOffsetCurveChart();
            Zone[1].RefreshOffsetCurveChart();
            BuildTcrGrid();
            BuildAutoCalGrid();
            LogProgress();
        }

        /// <summary>
        /// Writes the format LoadFromFile reads back. For each zone it writes a header line,
        /// "BaseResistance,PPM", then "CalSp,Offset,Filament,Tc" for every Table row, using default
        /// ToString in the invariant culture. WattageGain and Time are not saved.
        /// </summary>
        public void SaveToFile()
        {
            // If the dialog is cancelled, nothing is written. The filter offers .txt and .csv, but
            // the content is the same comma format either way.
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = "Text|*.txt|Comma Delimited|*.csv";
            saveDialog.AddExtension = true;
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                // StreamWriter with only a path replaces any existing file at that path.
                StreamWriter writer = new StreamWriter(saveDialog.FileName);
                writer.WriteLine("InnerZone");
                writer.WriteLine(Zone[0].BaseResistance.ToString(CultureInfo.InvariantCulture) + "," + Zone[0].PPM.ToString(CultureInfo.InvariantCulture));
                for (int i = 0; i < Zone[0].Table.Count; i++)
                {
                    writer.WriteLine(Zone[0].Table[i].CalSp.ToString(CultureInfo.InvariantCulture) + ","
                        + Zone[0].Table[i].Offset.ToString(CultureInfo.InvariantCulture) + ","
                        + Zone[0].Table[i].Filament.ToString(CultureInfo.InvariantCulture) + ","
                        + Zone[0].Table[i].Tc.ToString(CultureInfo.InvariantCulture));
                }
                writer.WriteLine("OuterZone");
                writer.WriteLine(Zone[1].BaseResistance.ToString(CultureInfo.InvariantCulture) + "," + Zone[1].PPM.ToString(CultureInfo.InvariantCulture));
                for (int i = 0; i < Zone[1].Table.Count; i++)
                {
                    writer.WriteLine(Zone[1].Table[i].CalSp.ToString(CultureInfo.InvariantCulture) + ","
                        + Zone[1].Table[i].Offset.ToString(CultureInfo.InvariantCulture) + ","
                        + Zone[1].Table[i].Filament.ToString(CultureInfo.InvariantCulture) + ","
                        + Zone[1].Table[i].Tc.ToString(CultureInfo.InvariantCulture));
                }

                writer.Close();
            }
        }

        /// <summary>
        /// Works out which zone's tab is showing by climbing from each zone's Grid two parents up
        /// to its TabPage, so a grid placed at a different depth makes the cast throw
        /// InvalidCastException. If some other tab is selected, Zone[0] is returned.
        /// </summary>
        public RtotChannelClass GetChannelFromTabShowing()
        {
            TabPage tabPage1 = (TabPage)Zone[0].Grid.Parent.Parent;
            TabPage tabPage2 = (TabPage)Zone[1].Grid.Parent.Parent;
            // Only the first page's parent is taken as the TabControl, so both zone pages are
            // expected to sit in that same control.
            TabControl tabControl = (TabControl)tabPage1.Parent;
            if (tabControl.SelectedTab == tabPage1)
                return Zone[0];
            else if (tabControl.SelectedTab == tabPage2)
                return Zone[1];
            else
                return Zone[0];
        }

        /// <summary>
        /// Reads the format SaveToFile writes. For each zone there is a header line, a
        /// "BaseResistance,PPM" line, then one "CalSp,Offset,Filament,Tc" line per Table row.
        /// Values are parsed in the invariant culture, the same culture SaveToFile formats with. Each
        /// loaded row is marked WritePending, so ReadResponse leaves it alone until WriteGrid sends
        /// it at the end.
        /// </summary>
        public void LoadFromFile()
        {
            RtotChannelClass ThisChannel = GetChannelFromTabShowing();
            string line;
            string[] subStrings;
            DataGridView grid = Zone[0].Grid;

            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "Text|*.txt|Comma Delimited|*.csv";
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                // Lines are read in a fixed order with no check of their content. The zone header
                // lines are read and discarded, so the file is interpreted purely by line
                // position.
                StreamReader reader = new StreamReader(openDialog.FileName);
                {
                    // first line is InnerZone
                    line = reader.ReadLine();
                    // This is the base resistance and PPM line for the inner zone. Its two fields
                    // must use a period as the decimal mark, because they are parsed in the
                    // invariant culture.
                    line = reader.ReadLine();
                    subStrings = line.Split(',');
                    Zone[0].BaseResistance = float.Parse(subStrings[0], CultureInfo.InvariantCulture);
                    Zone[0].PPM = float.Parse(subStrings[1], CultureInfo.InvariantCulture);
                    // The number of rows read is taken from Table.Count, not from the file. The
                    // file must therefore hold the same number of rows per zone, or the following
                    // header and value lines shift and are misread.
                    for (int i = 0; i < Zone[0].Table.Count; i++)
                    {
                        line = reader.ReadLine();
                        subStrings = line.Split(',');
                        // The flag is set for each row as it is loaded. That row is then left
                        // alone by ReadResponse, and WriteGrid picks it out to send.
                        Zone[0].Table[i].WritePending = true;
                        Zone[0].Table[i].CalSp = float.Parse(subStrings[0], CultureInfo.InvariantCulture);
                        Zone[0].Table[i].Offset = float.Parse(subStrings[1], CultureInfo.InvariantCulture);
                        Zone[0].Table[i].Filament = float.Parse(subStrings[2], CultureInfo.InvariantCulture);
                        Zone[0].Table[i].Tc = float.Parse(subStrings[3], CultureInfo.InvariantCulture);
                        // The grid shows rounded text, with columns in the order CalSp, Filament,
                        // Tc, Offset. The table keeps the full parsed values, and those are what
                        // WriteGrid sends.
                        Zone[0].Grid.Rows[i].Cells[1].Value = Zone[0].Table[i].CalSp.ToString("F1");
                        Zone[0].Grid.Rows[i].Cells[2].Value = Zone[0].Table[i].Filament.ToString("F1");
                        Zone[0].Grid.Rows[i].Cells[3].Value = Zone[0].Table[i].Tc.ToString("F1");
                        Zone[0].Grid.Rows[i].Cells[4].Value = Zone[0].Table[i].Offset.ToString("F2");
                        // Stops filling rows once the file ends, so a short file loads only its
                        // first rows.
                        if (reader.EndOfStream == true)
                            break;
                    }
                    // Skips the OuterZone header. If the inner block already reached the end of
                    // the file, the next line is null and the Split call below throws
                    // NullReferenceException.
                    line = reader.ReadLine();
                    line = reader.ReadLine();
                    subStrings = line.Split(',');
                    Zone[1].BaseResistance = float.Parse(subStrings[0], CultureInfo.InvariantCulture);
                    Zone[1].PPM = float.Parse(subStrings[1], CultureInfo.InvariantCulture);
                    for (int i = 0; i < Zone[1].Table.Count; i++)
                    {
                        line = reader.ReadLine();
                        subStrings = line.Split(',');
                        Zone[1].Table[i].WritePending = true;
                        Zone[1].Table[i].CalSp = float.Parse(subStrings[0], CultureInfo.InvariantCulture);
                        Zone[1].Table[i].Offset = float.Parse(subStrings[1], CultureInfo.InvariantCulture);
                        Zone[1].Table[i].Filament = float.Parse(subStrings[2], CultureInfo.InvariantCulture);
                        Zone[1].Table[i].Tc = float.Parse(subStrings[3], CultureInfo.InvariantCulture);
                        Zone[1].Grid.Rows[i].Cells[1].Value = Zone[1].Table[i].CalSp.ToString("F1");
                        Zone[1].Grid.Rows[i].Cells[2].Value = Zone[1].Table[i].Filament.ToString("F1");
                        Zone[1].Grid.Rows[i].Cells[3].Value = Zone[1].Table[i].Tc.ToString("F1");
                        Zone[1].Grid.Rows[i].Cells[4].Value = Zone[1].Table[i].Offset.ToString("F2");
                        if (reader.EndOfStream == true)
                            break;
                    }
                    reader.Close();
                    // The reader is closed before any write is queued. WriteGrid then sends every
                    // pending row of both zones in one pass.
                    WriteGrid();
                }
            }
        }

        /// <summary>
        /// For each zone, every row still flagged WritePending among the first 16 is sent as six
        /// float writes to that zone's instance. The rows' own CalSp, Filament, Offset and Tc
        /// member numbers are used, plus two members derived from the filament member. WattageGain
        /// and Time are sent too, with whatever values the table currently holds.
        /// </summary>
        public void WriteGrid()
        {
            byte MemberNumber;
            byte FilamentMemberNumber;
            byte OffsetMemberNumber;
            byte TcMemberNumber;
            byte TimeMemberNumber;
            byte GainMemberNumber;
            int i;
            foreach (RtotChannelClass rc in Zone)
            {
                for (i = 0; i < 16; i++)
                {
                    if (rc.Table[i].WritePending == true)
                    {
                        MemberNumber = rc.Table[i].CalSpMemberNumber;
                        WriteMembers(MemberNumber, rc.Table[i].CalSp, rc.Instance);
                        FilamentMemberNumber = rc.Table[i].TemperatureMemberNumber;
                        WriteMembers(FilamentMemberNumber, rc.Table[i].Filament, rc.Instance);
                        OffsetMemberNumber = rc.Table[i].OffsetMemberNumber;
                        WriteMembers(OffsetMemberNumber, rc.Table[i].Offset, rc.Instance);
                        TcMemberNumber = rc.Table[i].RefTcMemberNumber;
                        WriteMembers(TcMemberNumber, rc.Table[i].Tc, rc.Instance);
                        // The gain and time members sit 2 and 3 above the filament member. For
                        // example, a filament member of 0x20 gives 0x22 and 0x23, which
                        // ReadResponse stores as Table[0].WattageGain and Table[0].Time.
                        GainMemberNumber = (byte) (FilamentMemberNumber + 2);
                        WriteMembers(GainMemberNumber, rc.Table[i].WattageGain, rc.Instance);
                        TimeMemberNumber = (byte) (FilamentMemberNumber + 3);
                        WriteMembers(TimeMemberNumber, rc.Table[i].Time, rc.Instance);
                        // The flag is cleared as soon as the writes are queued, not when the
                        // device confirms them. From the next read onward, ReadResponse updates
                        // this row again.
                        rc.Table[i].WritePending = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sends any entry typed in column 3 of the four recorded rows. Base resistance goes to
        /// member 1 and PPM to member 2 of class 130, with instance 1 for Inner and 2 for Outer;
        /// these are the members ReadResponse stores as BaseResistance and PPM. Text is parsed in
        /// the current culture. A cell is cleared only after a successful parse, so text that
        /// cannot be parsed stays in place.
        /// </summary>
        public void WriteTcrGrid()
        {
            float NewFloat;

            if (TcrGrid.Rows[BaseResRowCh1].Cells[3].Value != null && TcrGrid.Rows[BaseResRowCh1].Cells[3].Value.ToString() != "")
            {
                if (float.TryParse(TcrGrid.Rows[BaseResRowCh1].Cells[3].Value.ToString(), out NewFloat))
                {
                    WriteMembers(1, NewFloat, 1);
                    TcrGrid.Rows[BaseResRowCh1].Cells[3].Value = "";
                }
            }
            if (TcrGrid.Rows[PpmRowCh1].Cells[3].Value != null && TcrGrid.Rows[PpmRowCh1].Cells[3].Value.ToString() != "")
            {
                if (float.TryParse(TcrGrid.Rows[PpmRowCh1].Cells[3].Value.ToString(), out NewFloat))
                {
                    WriteMembers(2, NewFloat, 1);
                    TcrGrid.Rows[PpmRowCh1].Cells[3].Value = "";
                }
            }
            if (TcrGrid.Rows[BaseResRowCh2].Cells[3].Value != null && TcrGrid.Rows[BaseResRowCh2].Cells[3].Value.ToString() != "")
            {
                if (float.TryParse(TcrGrid.Rows[BaseResRowCh2].Cells[3].Value.ToString(), out NewFloat))
                {
                    WriteMembers(1, NewFloat, 2);
                    TcrGrid.Rows[BaseResRowCh2].Cells[3].Value = "";
                }
            }
            if (TcrGrid.Rows[PpmRowCh2].Cells[3].Value != null && TcrGrid.Rows[PpmRowCh2].Cells[3].Value.ToString() != "")
            {
                if (float.TryParse(TcrGrid.Rows[PpmRowCh2].Cells[3].Value.ToString(), out NewFloat))
                {
                    WriteMembers(2, NewFloat, 2);
                    TcrGrid.Rows[PpmRowCh2].Cells[3].Value = "";
                }
            }
        }

        /// <summary>
        /// Writes 1 to the auto-cal command member of instance 1. Through WriteAutoCalCommand this
        /// also opens a new calibration log file.
        /// </summary>
        public void StartAutoLearn()
        {

            WriteAutoCalCommand(1, 1);
        }

        /// <summary>
        /// Writes 2 to the same command member. Through WriteAutoCalCommand this closes any open
        /// log with a "Stopped by User" line.
        /// </summary>
        public void StopAutoLearn()
        {
            WriteAutoCalCommand(2, 1);
        }

        /// <summary>
        /// Walks every row and acts only where column 3 has text. It picks the target member by the
        /// label in column 0, so those labels must match the text BuildAutoCalGrid writes. Every
        /// write goes to ModelPid instance 1 in class 129. Typed text is cleared even when it fails
        /// to parse, so an invalid entry is silently dropped.
        /// </summary>
        public void SaveAutoCalGrid()
        {
            byte ByteVal;
            float FloatVal;
            ushort EnumVal;
            foreach (DataGridViewRow row in AutoCalGrid.Rows)
            {
                if (row.Cells[3].Value != null && row.Cells[3].Value.ToString() != "")
                {
                    // The step entries must fit a byte. For example, "300" fails byte.TryParse,
                    // nothing is sent, and the cell is still cleared.
                    if (row.Cells[0].Value.ToString() == "First Step")
                    {
                        if (byte.TryParse(row.Cells[3].Value.ToString(), out ByteVal))
                        {
                            WriteModelPidByteMembers(48, ByteVal, 1);
                        }
                        row.Cells[3].Value = "";
                    }
                    if (row.Cells[0].Value.ToString() == "Last Step")
                    {
                        if (byte.TryParse(row.Cells[3].Value.ToString(), out ByteVal))
                        {
                            WriteModelPidByteMembers(49, ByteVal, 1);
                        }
                        row.Cells[3].Value = "";
                    }
                    if (row.Cells[0].Value.ToString() == "Dwell Time")
                    {
                        if (float.TryParse(row.Cells[3].Value.ToString(), out FloatVal))
                        {
                            WriteModelPidFloatMembers(47, FloatVal, 1);
                        }
                        row.Cells[3].Value = "";
                    }
                    if (row.Cells[0].Value.ToString() == "Control with")
                    {
                        // The combo's displayed text is looked up among its Items, and that index
                        // picks the value from the Tag list. For example, choosing "Wafer TC" in
                        // Control with gives index 2, vals[2] is 1329, and 1329 is sent as a
                        // WideEnum to member 52.
                        DataGridViewComboBoxCell combo = (DataGridViewComboBoxCell) row.Cells[3];
                        // Value is not null here, because the check at the top of the loop only
                        // lets through rows whose column 3 has text.
                        int index = combo.Items.IndexOf(combo.Value.ToString());
                        List<ushort> vals = (List<ushort>)combo.Tag;
                        EnumVal = vals[index];
                        WriteModelPidEnumMembers(52, EnumVal, 1);
                        row.Cells[3].Value = "";
                    }
                     if (row.Cells[0].Value.ToString() == "Calibrate to")
                    {
                        DataGridViewComboBoxCell combo = (DataGridViewComboBoxCell)row.Cells[3];
                        int index = combo.Items.IndexOf(combo.Value.ToString());
                        List<ushort> vals = (List<ushort>)combo.Tag;
                        EnumVal = vals[index];
                        WriteModelPidEnumMembers(63, EnumVal, 1);
                        row.Cells[3].Value = "";
                    }
                    if (row.Cells[0].Value.ToString() == "SP Change Complete Delta")
                    {
                        if (float.TryParse(row.Cells[3].Value.ToString(), out FloatVal))
                        {
                            WriteModelPidFloatMembers(53, FloatVal, 1);
                        }
                        row.Cells[3].Value = "";
                    }
                    if (row.Cells[0].Value.ToString() == "Zone to Zone Cal Tolerance")
                    {
                        if (float.TryParse(row.Cells[3].Value.ToString(), out FloatVal))
                        {
                            WriteModelPidFloatMembers(54, FloatVal, 1);
                        }
                        row.Cells[3].Value = "";
                    }
                }
            }
        }

        /// <summary>
        /// Queues a single float write to a class 130 member for the given instance. The
        /// transaction is addressed by WatbusAddress. It carries the EtherCAT address only when the
        /// device has an EtherCAT side, and the first Watbus connection only when it has a Watbus
        /// side.
        /// </summary>
        private void WriteMembers(byte MemberNumber, float Value, byte Instance)
        {
            Transaction trans = new Transaction();

            // The transaction is created before this check, and with no device it is simply
            // discarded without being queued.
            if (DeviceRef == null) return;
            trans.Command = "WriteSingle";
            trans.Instance = Instance;
            trans.Class = 130;
            trans.ReadCallback = WriteRtoTResponse;
            trans.Member = MemberNumber;
            trans.CoeIndex = 130;
            trans.Device = DeviceRef;
            trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            trans.DataType = "Float";
            trans.FloatValue = Value;
            trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = DeviceRef.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Ignores the write reply. A written value shows up in the zones only after the next
        /// ReadRtoT brings it back.
        /// </summary>
        private void WriteRtoTResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Same shape as WriteMembers, but it targets class 129 and carries a single byte in
        /// ByteValue.
        /// </summary>
        private void WriteModelPidByteMembers(byte MemberNumber, byte Value, byte Instance)
        {
            Transaction trans = new Transaction();

            if (DeviceRef == null) return;
            trans.Command = "WriteSingle";
            trans.Instance = Instance;
            trans.Class = 129;
            trans.ReadCallback = WriteUByteResponse;
            trans.Member = MemberNumber;
            trans.CoeIndex = 129;
            trans.Device = DeviceRef;
            trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            trans.DataType = "UByte";
            trans.ByteValue = Value;
            trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = DeviceRef.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Targets class 129 with the WideEnum type, so the 16-bit value goes in UWordValue rather
        /// than ByteValue.
        /// </summary>
        private void WriteModelPidEnumMembers(byte MemberNumber, ushort Value, byte Instance)
        {
            Transaction trans = new Transaction();

            if (DeviceRef == null) return;
            trans.Command = "WriteSingle";
            trans.Instance = Instance;
            trans.Class = 129;
            trans.ReadCallback = WriteUByteResponse;
            trans.Member = MemberNumber;
            trans.CoeIndex = 129;
            trans.Device = DeviceRef;
            trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            trans.DataType = "WideEnum";
            trans.UWordValue = Value;
            trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = DeviceRef.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Targets class 129 with a float, for the dwell time and the two tolerance settings.
        /// </summary>
        private void WriteModelPidFloatMembers(byte MemberNumber, float Value, byte Instance)
        {
            Transaction trans = new Transaction();

            if (DeviceRef == null) return;
            trans.Command = "WriteSingle";
            trans.Instance = Instance;
            trans.Class = 129;
            trans.ReadCallback = WriteUByteResponse;
            trans.Member = MemberNumber;
            trans.CoeIndex = 129;
            trans.Device = DeviceRef;
            trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            trans.DataType = "Float";
            trans.FloatValue = Value;
            trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = DeviceRef.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// Shared by all three class 129 setting writes. The reply is ignored here as well.
        /// </summary>
        private void WriteUByteResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Writes the command byte to member 46 of class 129. A value of 1 opens a new log file and
        /// 2 closes the current one. Any other value is sent with no change to logging.
        /// </summary>
        private void WriteAutoCalCommand(byte Value, byte Instance)
        {
            Transaction trans = new Transaction();

            if (DeviceRef == null) return;
            trans.Command = "WriteSingle";
            trans.Instance = Instance;
            trans.Class = 129;
            trans.ReadCallback = WriteModelPidResponse;
            trans.Member = 46;
            trans.CoeIndex = 129;
            trans.Device = DeviceRef;
            trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            trans.DataType = "UByte";
            trans.ByteValue = Value;
            trans.EcatDevice = DeviceRef.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = DeviceRef.WatbusConnections[0];
            }
            // The log is opened or closed when the command is queued, before the device replies,
            // so the file reflects the request rather than a confirmed change. With no device, the
            // early return above skips this step as well.
            if (Value == 1)
                StartAutoCalLogFile();
            else if (Value == 2)
                AbortAutoCalLogFile();
            TransManagerRef.QueueRequest(trans);
        }

        private void WriteModelPidResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Forty-one members of class 0x82, read in the first batch. Each has a case in
        /// ReadResponse: the nine single-value members, plus the WattageGain and Time members of
        /// all sixteen Table rows.
        /// </summary>
        private static readonly byte[] Members1 = new byte[]
		{
			0x01,
			0x02,
			0x04,
			0x05,
			0x06,
			0x07,
			0x08,
			0x03,
			0x0C,
			0x22,
			0x2A,
			0x32,
			0x3A,
			0x42,
			0x4A,
			0x52,
			0x5A,
			0x62,
			0x6A,
			0x72,
			0x7A,
			0x82,
			0x8A,
			0x92,
			0x9A,
			0x23,
			0x2B,
			0x33,
			0x3B,
			0x43,
			0x4B,
			0x53,
			0x5B,
			0x63,
			0x6B,
			0x73,
			0x7B,
			0x83,
			0x8B,
			0x93,
			0x9B
		};
        /// <summary>
        /// Thirty-two members read in the second batch. They are the CalSp and Filament members of
        /// all sixteen Table rows, as ReadResponse maps them.
        /// </summary>
        private static readonly byte[] Members2 = new byte[]
		{
			0x24,
			0x2C,
			0x34,
			0x3C,
			0x44,
			0x4C,
			0x54,
			0x5C,
			0x64,
			0x6C,
			0x74,
			0x7C,
			0x84,
			0x8C,
			0x94,
			0x9C,
			0x20,
			0x28,
			0x30,
			0x38,
			0x40,
			0x48,
			0x50,
			0x58,
			0x60,
			0x68,
			0x70,
			0x78,
			0x80,
			0x88,
			0x90,
			0x98
		};
        /// <summary>
        /// Twenty-eight members read in the third batch. They are the twelve R_Ro_Table members for
        /// its four rows, followed by the Offset member of each of the sixteen Table rows.
        /// </summary>
        private static readonly byte[] Members3 = new byte[]
		{
			0x10,
			0x11,
			0x12,
			0x13,
			0x14,
			0x15,
			0x16,
			0x17,
			0x18,
			0x19,
			0x1A,
			0x1B,
			0x21,
			0x29,
			0x31,
			0x39,
			0x41,
			0x49,
			0x51,
			0x59,
			0x61,
			0x69,
			0x71,
			0x79,
			0x81,
			0x89,
			0x91,
			0x99
		};

        /// <summary>
        /// Reads one zone's parameters, chosen by Instance (1 or 2), in three ReadRandom
        /// transactions, each asking only for the value attribute. Class 0x82 is 130 in decimal,
        /// the same class WriteMembers writes. The three replies arrive through separate callbacks,
        /// but all of them end up in ReadResponse.
        /// </summary>
        public void ReadRtoT(byte Instance)
        {
            if (DeviceRef == null) return;
            List<Cmi> RequestList = new List<Cmi>();
            List<AttributeId> AttributeList = new List<AttributeId>();
            AttributeList.Add(AttributeId.ValueProperty);
            byte[] array = Members1;
            for (int i = 0; i < array.Length; i++)
            {
                byte classMember = array[i];
                Cmi cmi = default(Cmi);
                cmi.ClassId = 0x82;
                cmi.MemberId = classMember;
                cmi.InstanceId = Instance;
                RequestList.Add(cmi);
            }
            DoReadRandom(DeviceRef.DeviceInfo.Zone, RequestList, AttributeList, DeviceRef, ReadResponse1);

            List<Cmi> RequestList2 = new List<Cmi>();
            List<AttributeId> AttributeList2 = new List<AttributeId>();
            AttributeList2.Add(AttributeId.ValueProperty);
            array = Members2;
            for (int i = 0; i < array.Length; i++)
            {
                byte classMember = array[i];
                Cmi cmi = default(Cmi);
                cmi.ClassId = 0x82;
                cmi.MemberId = classMember;
                cmi.InstanceId = Instance;
                RequestList2.Add(cmi);
            }
            DoReadRandom(DeviceRef.DeviceInfo.Zone, RequestList2, AttributeList2, DeviceRef, ReadResponse2);

            List<Cmi> RequestList3 = new List<Cmi>();
            List<AttributeId> AttributeList3 = new List<AttributeId>();
            AttributeList3.Add(AttributeId.ValueProperty);
            array = Members3;
            for (int i = 0; i < array.Length; i++)
            {
                byte classMember = array[i];
                Cmi cmi = default(Cmi);
                cmi.ClassId = 0x82;
                cmi.MemberId = classMember;
                cmi.InstanceId = Instance;
                RequestList3.Add(cmi);
            }
            DoReadRandom(DeviceRef.DeviceInfo.Zone, RequestList3, AttributeList3, DeviceRef, ReadResponse3);
        }

        /// <summary>
        /// Builds a ReadRandom transaction for the given member list. Unlike the write methods, it
        /// addresses the device by DeviceInfo.Zone rather than WatbusAddress. It attaches the
        /// EtherCAT address and the first Watbus connection the same way the writes do.
        /// </summary>
        private void DoReadRandom(byte Zone, List<Cmi> RequestList, List<AttributeId> AttributeList, DeviceClass TargetDevice, Callback ReadCallback)
        {
            Transaction trans = new Transaction();
            if (TargetDevice == null) return;
            // Replacing TransManagerRef here means the read is always queued on the target
            // device's manager. It also makes later writes from this class use that same manager.
            TransManagerRef = TargetDevice.TransManagerRef;
            trans.Command = "ReadRandom";
            trans.ReadRandomRequestList = RequestList;
            trans.ReadRandomAttributesList = AttributeList;
            trans.Param = null;
            trans.ReadCallback = ReadCallback;
            trans.CoeIndex = 0;
            trans.Device = TargetDevice;
            trans.Address = TargetDevice.DeviceInfo.Zone;
            trans.EcatDevice = TargetDevice.EtherCATDevice;
            if (trans.EcatDevice != null) trans.EcatAddress = TargetDevice.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = TargetDevice.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = TargetDevice.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);
        }

        /// <summary>
        /// The three reply handlers only forward to ReadResponse. They exist so that each batch has
        /// its own callback.
        /// </summary>
        public void ReadResponse1(Transaction Trans)
        {
            ReadResponse(Trans);
        }
        public void ReadResponse2(Transaction Trans)
        {
            ReadResponse(Trans);
        }
        public void ReadResponse3(Transaction Trans)
        {
            ReadResponse(Trans);
        }
        /// <summary>
        /// For each returned point, picks the zone from the point's instance and the field from its
        /// member number. It stores point.FloatValue unless the table row that field belongs to is
        /// flagged WritePending, which keeps values loaded from a file from being overwritten
        /// before WriteGrid sends them. Members with no case are ignored. PPM, the live readings
        /// and the offsets have no such guard.
        /// </summary>
        public void ReadResponse(Transaction Trans)
        {

            RtotChannelClass thisChan;
            foreach (CmiPoint point in Trans.PointsList)
            {
                // Instance 1 maps to Zone[0] and instance 2 to Zone[1]. Any other instance makes
                // the list indexer throw ArgumentOutOfRangeException.
                thisChan = Zone[point.Instance - 1];
                switch (point.Member)
                {
                    case 0x01:
                        // This base resistance update is guarded by the first R_Ro_Table row's
                        // flag, not by a Table row's flag.
                        if (thisChan.R_Ro_Table[0].WritePending == false) thisChan.BaseResistance = point.FloatValue;
                        break;
                    case 0x02:
                        thisChan.PPM = point.FloatValue;
                        break;
                    case 0x04:
                        thisChan.Wattage = point.FloatValue;
                        break;
                    case 0x07:
                        thisChan.StaticOffset = point.FloatValue;
                        break;
                    case 0x08:
                        thisChan.TotalOffset = point.FloatValue;
                        break;
                    case 0x0C:
                        thisChan.WattageOffset = point.FloatValue;
                        break;
                    case 0x03:
                        thisChan.HeaterOhms = point.FloatValue;
                        break;
                    case 0x05:
                        thisChan.HeaterTemp = point.FloatValue;
                        break;
                    case 0x06:
                        thisChan.LoadTemp = point.FloatValue;
                        break;
                    case 0x10:
                        if (thisChan.R_Ro_Table[0].WritePending == false) thisChan.R_Ro_Table[0].Filament = point.FloatValue;
                        break;
                    case 0x11:
                        if (thisChan.R_Ro_Table[0].WritePending == false)
                        {
                            thisChan.R_Ro_Table[0].R = point.FloatValue;
                            // The first row's R is copied into the Ro field of all four R_Ro_Table
                            // rows, so every row is measured against the same reference.
                            thisChan.R_Ro_Table[0].Ro = thisChan.R_Ro_Table[0].R;
                            thisChan.R_Ro_Table[1].Ro = thisChan.R_Ro_Table[0].R;
                            thisChan.R_Ro_Table[2].Ro = thisChan.R_Ro_Table[0].R;
                            thisChan.R_Ro_Table[3].Ro = thisChan.R_Ro_Table[0].R;
                        }
                        break;
                    case 0x12:
                        if (thisChan.R_Ro_Table[0].WritePending == false) thisChan.R_Ro_Table[0].R_Ro = point.FloatValue;
                        break;
                    case 0x13:
                        if (thisChan.R_Ro_Table[1].WritePending == false) thisChan.R_Ro_Table[1].Filament = point.FloatValue;
                        break;
                    case 0x14:
                        if (thisChan.R_Ro_Table[1].WritePending == false) thisChan.R_Ro_Table[1].R = point.FloatValue;
                        break;
                    case 0x15:
                        if (thisChan.R_Ro_Table[1].WritePending == false) thisChan.R_Ro_Table[1].R_Ro = point.FloatValue;
                        break;
                    case 0x16:
                        if (thisChan.R_Ro_Table[2].WritePending == false) thisChan.R_Ro_Table[2].Filament = point.FloatValue;
                        break;
                    case 0x17:
                        if (thisChan.R_Ro_Table[2].WritePending == false) thisChan.R_Ro_Table[2].R = point.FloatValue;
                        break;
                    case 0x18:
                        if (thisChan.R_Ro_Table[2].WritePending == false) thisChan.R_Ro_Table[2].R_Ro = point.FloatValue;
                        break;
                    case 0x19:
                        if (thisChan.R_Ro_Table[3].WritePending == false) thisChan.R_Ro_Table[3].Filament = point.FloatValue;
                        break;
                    case 0x1A:
                        if (thisChan.R_Ro_Table[3].WritePending == false) thisChan.R_Ro_Table[3].R = point.FloatValue;
                        break;
                    case 0x1B:
                        if (thisChan.R_Ro_Table[3].WritePending == false) thisChan.R_Ro_Table[3].R_Ro = point.FloatValue;
                        break;
                    // Each Table row n uses members 0x20 + 8n through 0x25 + 8n, in the order
                    // Filament, Offset, WattageGain, Time, CalSp, Tc. For example, row 5 spans
                    // 0x48 to 0x4D, and row 15 spans 0x98 to 0x9D.
                    case 0x20:
                        if (thisChan.Table[0].WritePending == false) thisChan.Table[0].Filament = point.FloatValue;
                        break;
                    case 0x21:
                        if (thisChan.Table[0].WritePending == false) thisChan.Table[0].Offset = point.FloatValue;
                        break;
                    case 0x22:
                        if (thisChan.Table[0].WritePending == false) thisChan.Table[0].WattageGain = point.FloatValue;
                        break;
                    case 0x23:
                        if (thisChan.Table[0].WritePending == false) thisChan.Table[0].Time = point.FloatValue;
                        break;
                    case 0x24:
                        if (thisChan.Table[0].WritePending == false) thisChan.Table[0].CalSp = point.FloatValue;
                        break;
                    case 0x25:
                        if (thisChan.Table[0].WritePending == false) thisChan.Table[0].Tc = point.FloatValue;
                        break;
                    case 0x28:
                        if (thisChan.Table[1].WritePending == false) thisChan.Table[1].Filament = point.FloatValue;
                        break;
                    case 0x29:
                        if (thisChan.Table[1].WritePending == false) thisChan.Table[1].Offset = point.FloatValue;
                        break;
                    case 0x2A:
                        if (thisChan.Table[1].WritePending == false) thisChan.Table[1].WattageGain = point.FloatValue;
                        break;
                    case 0x2B:
                        if (thisChan.Table[1].WritePending == false) thisChan.Table[1].Time = point.FloatValue;
                        break;
                    case 0x2C:
                        if (thisChan.Table[1].WritePending == false) thisChan.Table[1].CalSp = point.FloatValue;
                        break;
                    case 0x2D:
                        if (thisChan.Table[1].WritePending == false) thisChan.Table[1].Tc = point.FloatValue;
                        break;
                    case 0x30:
                        if (thisChan.Table[2].WritePending == false) thisChan.Table[2].Filament = point.FloatValue;
                        break;
                    case 0x31:
                        if (thisChan.Table[2].WritePending == false) thisChan.Table[2].Offset = point.FloatValue;
                        break;
                    case 0x32:
                        if (thisChan.Table[2].WritePending == false) thisChan.Table[2].WattageGain = point.FloatValue;
                        break;
                    case 0x33:
                        if (thisChan.Table[2].WritePending == false) thisChan.Table[2].Time = point.FloatValue;
                        break;
                    case 0x34:
                        if (thisChan.Table[2].WritePending == false) thisChan.Table[2].CalSp = point.FloatValue;
                        break;
                    case 0x35:
                        if (thisChan.Table[2].WritePending == false) thisChan.Table[2].Tc = point.FloatValue;
                        break;
                    case 0x38:
                        if (thisChan.Table[3].WritePending == false) thisChan.Table[3].Filament = point.FloatValue;
                        break;
                    case 0x39:
                        if (thisChan.Table[3].WritePending == false) thisChan.Table[3].Offset = point.FloatValue;
                        break;
                    case 0x3A:
                        if (thisChan.Table[3].WritePending == false) thisChan.Table[3].WattageGain = point.FloatValue;
                        break;
                    case 0x3B:
                        if (thisChan.Table[3].WritePending == false) thisChan.Table[3].Time = point.FloatValue;
                        break;
                    case 0x3C:
                        if (thisChan.Table[3].WritePending == false) thisChan.Table[3].CalSp = point.FloatValue;
                        break;
                    case 0x3D:
                        if (thisChan.Table[3].WritePending == false) thisChan.Table[3].Tc = point.FloatValue;
                        break;
                    case 0x40:
                        if (thisChan.Table[4].WritePending == false) thisChan.Table[4].Filament = point.FloatValue;
                        break;
                    case 0x41:
                        if (thisChan.Table[4].WritePending == false) thisChan.Table[4].Offset = point.FloatValue;
                        break;
                    case 0x42:
                        if (thisChan.Table[4].WritePending == false) thisChan.Table[4].WattageGain = point.FloatValue;
                        break;
                    case 0x43:
                        if (thisChan.Table[4].WritePending == false) thisChan.Table[4].Time = point.FloatValue;
                        break;
                    case 0x44:
                        if (thisChan.Table[4].WritePending == false) thisChan.Table[4].CalSp = point.FloatValue;
                        break;
                    case 0x45:
                        if (thisChan.Table[4].WritePending == false) thisChan.Table[4].Tc = point.FloatValue;
                        break;
                    case 0x48:
                        if (thisChan.Table[5].WritePending == false) thisChan.Table[5].Filament = point.FloatValue;
                        break;
                    case 0x49:
                        if (thisChan.Table[5].WritePending == false) thisChan.Table[5].Offset = point.FloatValue;
                        break;
                    case 0x4A:
                        if (thisChan.Table[5].WritePending == false) thisChan.Table[5].WattageGain = point.FloatValue;
                        break;
                    case 0x4B:
                        if (thisChan.Table[5].WritePending == false) thisChan.Table[5].Time = point.FloatValue;
                        break;
                    case 0x4C:
                        if (thisChan.Table[5].WritePending == false) thisChan.Table[5].CalSp = point.FloatValue;
                        break;
                    case 0x4D:
                        if (thisChan.Table[5].WritePending == false) thisChan.Table[5].Tc = point.FloatValue;
                        break;
                    case 0x50:
                        if (thisChan.Table[6].WritePending == false) thisChan.Table[6].Filament = point.FloatValue;
                        break;
                    case 0x51:
                        if (thisChan.Table[6].WritePending == false) thisChan.Table[6].Offset = point.FloatValue;
                        break;
                    case 0x52:
                        if (thisChan.Table[6].WritePending == false) thisChan.Table[6].WattageGain = point.FloatValue;
                        break;
                    case 0x53:
                        if (thisChan.Table[6].WritePending == false) thisChan.Table[6].Time = point.FloatValue;
                        break;
                    case 0x54:
                        if (thisChan.Table[6].WritePending == false) thisChan.Table[6].CalSp = point.FloatValue;
                        break;
                    case 0x55:
                        if (thisChan.Table[6].WritePending == false) thisChan.Table[6].Tc = point.FloatValue;
                        break;
                    case 0x58:
                        if (thisChan.Table[7].WritePending == false) thisChan.Table[7].Filament = point.FloatValue;
                        break;
                    case 0x59:
                        if (thisChan.Table[7].WritePending == false) thisChan.Table[7].Offset = point.FloatValue;
                        break;
                    case 0x5A:
                        if (thisChan.Table[7].WritePending == false) thisChan.Table[7].WattageGain = point.FloatValue;
                        break;
                    case 0x5B:
                        if (thisChan.Table[7].WritePending == false) thisChan.Table[7].Time = point.FloatValue;
                        break;
                    case 0x5C:
                        if (thisChan.Table[7].WritePending == false) thisChan.Table[7].CalSp = point.FloatValue;
                        break;
                    case 0x5D:
                        if (thisChan.Table[7].WritePending == false) thisChan.Table[7].Tc = point.FloatValue;
                        break;
                    case 0x60:
                        if (thisChan.Table[8].WritePending == false) thisChan.Table[8].Filament = point.FloatValue;
                        break;
                    case 0x61:
                        if (thisChan.Table[8].WritePending == false) thisChan.Table[8].Offset = point.FloatValue;
                        break;
                    case 0x62:
                        if (thisChan.Table[8].WritePending == false) thisChan.Table[8].WattageGain = point.FloatValue;
                        break;
                    case 0x63:
                        if (thisChan.Table[8].WritePending == false) thisChan.Table[8].Time = point.FloatValue;
                        break;
                    case 0x64:
                        if (thisChan.Table[8].WritePending == false) thisChan.Table[8].CalSp = point.FloatValue;
                        break;
                    case 0x65:
                        if (thisChan.Table[8].WritePending == false) thisChan.Table[8].Tc = point.FloatValue;
                        break;
                    case 0x68:
                        if (thisChan.Table[9].WritePending == false) thisChan.Table[9].Filament = point.FloatValue;
                        break;
                    case 0x69:
                        if (thisChan.Table[9].WritePending == false) thisChan.Table[9].Offset = point.FloatValue;
                        break;
                    case 0x6A:
                        if (thisChan.Table[9].WritePending == false) thisChan.Table[9].WattageGain = point.FloatValue;
                        break;
                    case 0x6B:
                        if (thisChan.Table[9].WritePending == false) thisChan.Table[9].Time = point.FloatValue;
                        break;
                    case 0x6C:
                        if (thisChan.Table[9].WritePending == false) thisChan.Table[9].CalSp = point.FloatValue;
                        break;
                    case 0x6D:
                        if (thisChan.Table[9].WritePending == false) thisChan.Table[9].Tc = point.FloatValue;
                        break;
                    case 0x70:
                        if (thisChan.Table[10].WritePending == false) thisChan.Table[10].Filament = point.FloatValue;
                        break;
                    case 0x71:
                        if (thisChan.Table[10].WritePending == false) thisChan.Table[10].Offset = point.FloatValue;
                        break;
                    case 0x72:
                        if (thisChan.Table[10].WritePending == false) thisChan.Table[10].WattageGain = point.FloatValue;
                        break;
                    case 0x73:
                        if (thisChan.Table[10].WritePending == false) thisChan.Table[10].Time = point.FloatValue;
                        break;
                    case 0x74:
                        if (thisChan.Table[10].WritePending == false) thisChan.Table[10].CalSp = point.FloatValue;
                        break;
                    case 0x75:
                        if (thisChan.Table[10].WritePending == false) thisChan.Table[10].Tc = point.FloatValue;
                        break;
                    case 0x78:
                        if (thisChan.Table[11].WritePending == false) thisChan.Table[11].Filament = point.FloatValue;
                        break;
                    case 0x79:
                        if (thisChan.Table[11].WritePending == false) thisChan.Table[11].Offset = point.FloatValue;
                        break;
                    case 0x7A:
                        if (thisChan.Table[11].WritePending == false) thisChan.Table[11].WattageGain = point.FloatValue;
                        break;
                    case 0x7B:
                        if (thisChan.Table[11].WritePending == false) thisChan.Table[11].Time = point.FloatValue;
                        break;
                    case 0x7C:
                        if (thisChan.Table[11].WritePending == false) thisChan.Table[11].CalSp = point.FloatValue;
                        break;
                    case 0x7D:
                        if (thisChan.Table[11].WritePending == false) thisChan.Table[11].Tc = point.FloatValue;
                        break;
                    case 0x80:
                        if (thisChan.Table[12].WritePending == false) thisChan.Table[12].Filament = point.FloatValue;
                        break;
                    case 0x81:
                        if (thisChan.Table[12].WritePending == false) thisChan.Table[12].Offset = point.FloatValue;
                        break;
                    case 0x82:
                        if (thisChan.Table[12].WritePending == false) thisChan.Table[12].WattageGain = point.FloatValue;
                        break;
                    case 0x83:
                        if (thisChan.Table[12].WritePending == false) thisChan.Table[12].Time = point.FloatValue;
                        break;
                    case 0x84:
                        if (thisChan.Table[12].WritePending == false) thisChan.Table[12].CalSp = point.FloatValue;
                        break;
                    case 0x85:
                        if (thisChan.Table[12].WritePending == false) thisChan.Table[12].Tc = point.FloatValue;
                        break;
                    case 0x88:
                        if (thisChan.Table[13].WritePending == false) thisChan.Table[13].Filament = point.FloatValue;
                        break;
                    case 0x89:
                        if (thisChan.Table[13].WritePending == false) thisChan.Table[13].Offset = point.FloatValue;
                        break;
                    case 0x8A:
                        if (thisChan.Table[13].WritePending == false) thisChan.Table[13].WattageGain = point.FloatValue;
                        break;
                    case 0x8B:
                        if (thisChan.Table[13].WritePending == false) thisChan.Table[13].Time = point.FloatValue;
                        break;
                    case 0x8C:
                        if (thisChan.Table[13].WritePending == false) thisChan.Table[13].CalSp = point.FloatValue;
                        break;
                    case 0x8D:
                        if (thisChan.Table[13].WritePending == false) thisChan.Table[13].Tc = point.FloatValue;
                        break;
                    case 0x90:
                        if (thisChan.Table[14].WritePending == false) thisChan.Table[14].Filament = point.FloatValue;
                        break;
                    case 0x91:
                        if (thisChan.Table[14].WritePending == false) thisChan.Table[14].Offset = point.FloatValue;
                        break;
                    case 0x92:
                        if (thisChan.Table[14].WritePending == false) thisChan.Table[14].WattageGain = point.FloatValue;
                        break;
                    case 0x93:
                        if (thisChan.Table[14].WritePending == false) thisChan.Table[14].Time = point.FloatValue;
                        break;
                    case 0x94:
                        if (thisChan.Table[14].WritePending == false) thisChan.Table[14].CalSp = point.FloatValue;
                        break;
                    case 0x95:
                        if (thisChan.Table[14].WritePending == false) thisChan.Table[14].Tc = point.FloatValue;
                        break;
                    case 0x98:
                        if (thisChan.Table[15].WritePending == false) thisChan.Table[15].Filament = point.FloatValue;
                        break;
                    case 0x99:
                        if (thisChan.Table[15].WritePending == false) thisChan.Table[15].Offset = point.FloatValue;
                        break;
                    case 0x9A:
                        if (thisChan.Table[15].WritePending == false) thisChan.Table[15].WattageGain = point.FloatValue;
                        break;
                    case 0x9B:
                        if (thisChan.Table[15].WritePending == false) thisChan.Table[15].Time = point.FloatValue;
                        break;
                    case 0x9C:
                        if (thisChan.Table[15].WritePending == false) thisChan.Table[15].CalSp = point.FloatValue;
                        break;
                    case 0x9D:
                        if (thisChan.Table[15].WritePending == false) thisChan.Table[15].Tc = point.FloatValue;
                        break;
                    // Members not listed, including any returned that were not requested, are
                    // dropped without error.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the Calibration folder under the current working directory if needed and opens a
        /// new CSV there. It writes a header block with the start time, the device serial number
        /// and firmware text, and each zone's base resistance and TCR, followed by the column
        /// header row.
        /// </summary>
        private void StartAutoCalLogFile()
        {
            if (!Directory.Exists("Calibration"))
                Directory.CreateDirectory("Calibration");
            RtotChannelClass thisChannel;
            // The name is built from local time as day name, day, month, year, hour and minute,
            // with no zero padding. A second start within the same minute produces the same name,
            // and the file is replaced.
            string fileName = "Calibration/Cal_Log_" + DateTime.Now.DayOfWeek.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Year.ToString() + "_at_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";
            AutoCalWriter = new StreamWriter(fileName);
            AutoCalWriter.WriteLine("AutoCalibration Start");
            AutoCalWriter.WriteLine(DateTime.Now.ToString());
            AutoCalWriter.WriteLine("Controller SN: " + DeviceRef.DeviceInfo.SerialNumber);
            AutoCalWriter.WriteLine("FW Versions: " + DeviceRef.DeviceInfo.FirmwareVersion);
            AutoCalWriter.WriteLine("");
            thisChannel = Zone[0];
            AutoCalWriter.WriteLine("Inner Zone");
            AutoCalWriter.WriteLine("  Base Resistance " + thisChannel.BaseResistance.ToString());
            AutoCalWriter.WriteLine("  TCR " + thisChannel.PPM.ToString());
            thisChannel = Zone[1];
            AutoCalWriter.WriteLine("Outer Zone");
            AutoCalWriter.WriteLine("  Base Resistance " + thisChannel.BaseResistance.ToString());
            AutoCalWriter.WriteLine("  TCR " + thisChannel.PPM.ToString());

            // Four shared columns, then nine per zone, then one per logging sensor.
            // LogAutoCalEvent writes its values in this exact order, so a column added here must
            // also be added there.
            string headers = "Step,Date,Time,HeatSinkTemp,";
            headers = headers + "Inner_SetPoint,Inner_ControlSensorTemp,Inner_RefSensorTemp,Inner_HeaterFilamentTemp,Inner_Offset,Inner_HeaterResistance,Inner_Voltage,Inner_Current,Inner_Wattage,";
            headers = headers + "Outer_SetPoint,Outer_ControlSensorTemp,Outer_RefSensorTemp,Outer_HeaterFilamentTemp,Outer_Offset,Outer_HeaterResistance,Outer_Voltage,Outer_Current,Outer_Wattage,";
            foreach (LoggingSensorClass Sensor in LoggingSensors)
            {
                headers = headers + Sensor.Name + ",";
            }
            AutoCalWriter.WriteLine("");
            AutoCalWriter.WriteLine(headers);
            // Flushing puts the header on disk at once, before the first step row is written.
            AutoCalWriter.Flush();
        }

        /// <summary>
        /// Logs the step that has just ended, once the current step moves on. For example, with the
        /// last logged step at 0 and the current step at 3, nothing is logged and 3 is recorded.
        /// When the current step becomes 4, a row for step 3 is written and 4 is recorded. A return
        /// of the current step to 0 logs the last step, after which 0 lets the next step be adopted
        /// without a row.
        /// </summary>
        private void LogProgress()
        {
            byte currentStep = ModelPidRef[0].AutoCurrentStep;
            if (LastLoggedAutoCalStep == 0)
            {
                LastLoggedAutoCalStep = currentStep;
            }
            if (currentStep != LastLoggedAutoCalStep)
            {
                LogAutoCalEvent(LastLoggedAutoCalStep);
                LastLoggedAutoCalStep = currentStep;
            }
        }

        /// <summary>
        /// Writes one CSV row for the given step, but only while a log is open. The step number is
        /// used directly as the Table index for both zones, so step 3 reads Table[3]'s CalSp and
        /// Offset. Each row is flushed at once, so the file is complete up to the last step even if
        /// the program stops.
        /// </summary>
        private void LogAutoCalEvent(byte LogThisStep)
        {
            if (AutoCalWriter == null)
                return;

            RtotChannelClass thisChannel;
            string line = LogThisStep.ToString() + ",";
            line = line + DateTime.Now.ToShortDateString() + ",";
            line = line + DateTime.Now.ToLongTimeString() + ",";
            // The heat sink temperature is taken from the first ATS zone only and shared by both
            // zone blocks.
            line = line + AtsRef.AtsZone[0].HeatSinkTemp.ToString("F1") + ",";
            thisChannel = Zone[0];
            // The SetPoint column holds the step's table CalSp, not the live set point. The
            // RefSensor column that follows uses the pedestal TC value.
            line = line + thisChannel.Table[LogThisStep].CalSp.ToString("F2") + ",";
            line = line + thisChannel.ControlPv.ToString("F2") + ",";
            line = line + thisChannel.PedTcSensorValue.ToString("F2") + ",";
            line = line + thisChannel.HeaterTemp.ToString("F2") + ",";
            line = line + thisChannel.Table[LogThisStep].Offset.ToString("F2") + ",";
            line = line + thisChannel.HeaterOhms.ToString() + ",";
            line = line + AtsRef.AtsZone[0].FilteredHeaterVoltage.ToString("F2") + ",";
            line = line + AtsRef.AtsZone[0].FilteredHeaterCurrent.ToString("F3") + ",";
            line = line + AtsRef.AtsZone[0].FilteredWattage.ToString("F1") + ",";
            thisChannel = Zone[1];
            line = line + thisChannel.Table[LogThisStep].CalSp.ToString("F2") + ",";
            line = line + thisChannel.ControlPv.ToString("F2") + ",";
            line = line + thisChannel.PedTcSensorValue.ToString("F2") + ",";
            line = line + thisChannel.HeaterTemp.ToString("F2") + ",";
            line = line + thisChannel.Table[LogThisStep].Offset.ToString("F2") + ",";
            line = line + thisChannel.HeaterOhms.ToString() + ",";
            line = line + AtsRef.AtsZone[1].FilteredHeaterVoltage.ToString("F2") + ",";
            line = line + AtsRef.AtsZone[1].FilteredHeaterCurrent.ToString("F3") + ",";
            line = line + AtsRef.AtsZone[1].FilteredWattage.ToString("F1") + ",";
            foreach (LoggingSensorClass Sensor in LoggingSensors)
            {
                // Each sensor value is written with its default string conversion, and the row
                // ends with a trailing comma, just like the header row.
                line = line + Sensor.SensorValue + ",";
            }
            AutoCalWriter.WriteLine(line);
            AutoCalWriter.Flush();
        }

        /// <summary>
        /// Writes the completion lines and closes the log. Unlike AbortAutoCalLogFile, it does not
        /// check for null, so it expects a log to be open.
        /// </summary>
        private void StopAutoCalLogFile()
        {
            AutoCalWriter.WriteLine("AutoCalibration Complete");
            AutoCalWriter.WriteLine(DateTime.Now.ToShortTimeString());
            AutoCalWriter.Close();
            AutoCalWriter = null;
        }

        /// <summary>
        /// Returns quietly when no log is open, so Stop can be sent at any time. Otherwise it marks
        /// the file as stopped by the user and releases the writer so later steps are not logged.
        /// </summary>
        private void AbortAutoCalLogFile()
        {
            if (AutoCalWriter == null)
                return;
            AutoCalWriter.WriteLine("AutoCalibration Stopped by User");
            AutoCalWriter.WriteLine(DateTime.Now.ToShortTimeString());
            AutoCalWriter.Close();
            AutoCalWriter = null;
        }

    }
}
