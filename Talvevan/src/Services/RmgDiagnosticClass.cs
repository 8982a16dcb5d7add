/*
 * Polls the devices at zones 6, 7, 8, 9 and 16 every half second and shows their heater readings
 * in one DataGridView as a diagnostic table, one column per channel. Setup starts a WinForms timer
 * and creates twelve RmgDataClass records, numbered by instance 1 to 12. Each tick first redraws
 * the grid from those records and then queues ReadRandom transactions through each device's
 * transaction manager. The reply callbacks look up a record by the instance number of each
 * returned point and copy the value into the field picked by its class and member ids, so new
 * values appear on a later redraw. ClearFaults queues a one-byte write to the zone-6 device that
 * the last poll cached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Talvevan.MelreNor.Watbus;
using System.Drawing;

namespace Talvevan.Services
{
    /// <summary>
    /// Holds the grid, labels and device list that the caller supplies, together with the
    /// per-instance records that the poll callbacks fill and the grid drawing reads. Grid67,
    /// Devices, Rmg6Label and Rmg8Label must be set before Setup, because every timer tick
    /// dereferences them.
    /// </summary>
    class RmgDiagnosticClass
    {
        /// <summary>
        /// Grid column indexes. Column 0 holds the row caption and columns 1 to 4 hold channels 1
        /// to 4.
        /// </summary>
        private const int ColName = 0;
        private const int ColChannel1 = 1;
        private const int ColChannel2 = 2;
        private const int ColChannel3 = 3;
        private const int ColChannel4 = 4;
        /// <summary>
        /// The expected-value column sits between channel 4 and channel 5. Because of that,
        /// channels 5 to 8 use indexes 6 to 9, and the grid needs at least ten columns.
        /// </summary>
        private const int ColExpected = 5;

        /// <summary>
        /// DoPoll hides or shows these four columns depending on whether a device exists at zone 8.
        /// </summary>
        private const int ColChannel5 = 6;
        private const int ColChannel6 = 7;
        private const int ColChannel7 = 8;
        private const int ColChannel8 = 9;

        /// <summary>
        /// The table that BuildGrid writes. It must already have at least ten columns, because
        /// cells are addressed up to index 9 and DoPoll toggles the visibility of columns 6 to 9.
        /// </summary>
        public DataGridView Grid67;
        /// <summary>
        /// Searched by zone on every poll. List.Find returns the first match, so if two devices
        /// share a zone only the earlier one in the list is shown and polled.
        /// </summary>
        public List<DeviceClass> Devices;
        /// <summary>
        /// Shows the model and serial number of the zone 6 and zone 7 devices, and Rmg8Label does
        /// the same for zones 8 and 9. DoPoll only reassigns the text when it differs.
        /// </summary>
        public Label Rmg6Label;
        public Label Rmg8Label;

        /// <summary>
        /// Created in Setup. Its Tick handler runs BuildGrids and then DoPoll every 500 ms.
        /// </summary>
        Timer RefreshTimer;

        /// <summary>
        /// The devices that the latest DoPoll found at zones 6, 7, 8, 9 and 16. They stay null
        /// until the first tick. ClearFaults reads Device6 from here instead of searching again.
        /// </summary>
        private DeviceClass Device6;
        private DeviceClass Device7;
        private DeviceClass Device8;
        private DeviceClass Device9;
        private DeviceClass Device16;

        /// <summary>
        /// One record per instance 1 to 12, created in Setup, where index i holds instance i+1. The
        /// callbacks find records by instance number only, not by device, so replies for the same
        /// instance from different devices write into the same record.
        /// </summary>
        public List<RmgDataClass> RmgData;
        public string RmzString;

        /// <summary>
        /// The points read from the zone 6 and zone 8 devices for one instance, each asking for the
        /// Value attribute. Rmg2000Response matches replies by class and member rather than by
        /// position, so the order of entries does not matter. A new entry needs a matching case
        /// there, or its value is dropped.
        /// </summary>
        static readonly PollPoint[] RmgMembers =
            {
                new PollPoint {ClassId=192, MemberId=5},     //HeaterFaulted                 BYTE
                new PollPoint {ClassId=192, MemberId=23},    //HeaterFaultFlags
                new PollPoint {ClassId=192, MemberId=24},    //HeaterCurrent             FLOAT
                new PollPoint {ClassId=192, MemberId=25},    //HeaterVoltage             FLOAT
                new PollPoint {ClassId=192, MemberId=26},    //HeaterResistance          FLOAT
                new PollPoint {ClassId=192, MemberId=27},    //HeaterWattage             FLOAT
                new PollPoint {ClassId=192, MemberId=28},    //HeaterLeakage             FLOAT
                new PollPoint {ClassId=192, MemberId=29},    //DeviceTemperature             FLOAT
                new PollPoint {ClassId=192, MemberId=30},    //ActualHeaterControlState              BYTE
                new PollPoint {ClassId=192, MemberId=31},    //HeaterPower             FLOAT

                new PollPoint {ClassId=198, MemberId=17},   //TargetHeaterControlState      BYTE
                new PollPoint {ClassId=198, MemberId=37},   //FaultTcMin                    FLOAT
                new PollPoint {ClassId=198, MemberId=38},   //FaultTcMax

                new PollPoint {ClassId=6, MemberId=12},       //Zone                          BYTE
                new PollPoint {ClassId=6, MemberId=6},        //Instance                      BYTE
                new PollPoint {ClassId=6, MemberId=5},        //FunctionCode
                new PollPoint {ClassId=6, MemberId=8}         //OutputLevel                   FLOAT
             };

        /// <summary>
        /// The points read from the zone 16 device for each instance. RmzResponse stores the class
        /// 194 bytes as routing fields, the class 224 values as output and control data, and class
        /// 192 member 20 as RmzLimitTc.
        /// </summary>
        static readonly PollPoint[] RmzMembers =
            {
                new PollPoint {ClassId=194, MemberId=18},   //LoopA sensor bus
                new PollPoint {ClassId=194, MemberId=19},   //LoopA sensor zone
                new PollPoint {ClassId=194, MemberId=20},   //LoopA sensor instance
                new PollPoint {ClassId=194, MemberId=65},   //LoopA alt bus
                new PollPoint {ClassId=194, MemberId=66},   //LoopA alt zone
                new PollPoint {ClassId=194, MemberId=67},   //LoopA alt instance
                new PollPoint {ClassId=194, MemberId=21},   //LoopA output bus
                new PollPoint {ClassId=194, MemberId=22},   //LoopA output zone
                new PollPoint {ClassId=194, MemberId=23},   //LoopA output instance

                new PollPoint {ClassId=224, MemberId=18}, //Heater Power
                new PollPoint {ClassId=224, MemberId=22}, //Loop A SP
                new PollPoint {ClassId=224, MemberId=17}, //TC 
                new PollPoint {ClassId=224, MemberId=1},  //Enable

                new PollPoint {ClassId=192, MemberId=20}      //Limit TC                    FLOAT
             };

        #region Polling Logic

        /// <summary>
        /// The single point read from the zone 7 and zone 9 devices. RmuhResponse stores class 4
        /// member 22 in ControlTc.
        /// </summary>
        static readonly PollPoint[] RmuhMembers =
            {
                new PollPoint {ClassId=4, MemberId=22},
            };

          /// <summary>
          /// Must run once, after the public fields are assigned. Calling it again creates another
          /// timer and replaces RmgData with new records, which drops any values collected so far.
          /// </summary>
          public void Setup()
        {

            // WinForms timer, so Tick is raised on the UI thread and may write grid and label
            // properties directly.
            RefreshTimer = new Timer();

            // The interval is in milliseconds, so the grid is redrawn and every device polled
            // twice a second.
            RefreshTimer.Interval = 500;

            RefreshTimer.Tick += new EventHandler(RefreshTimer_Tick);

            // The timer is enabled before RmgData is built. The tick reads RmgData, so the list
            // has to be filled before the first tick runs.
            RefreshTimer.Enabled = true;

            RmgData = new List<RmgDataClass>();

            // Device instance numbers start at one. Loop index 0 gives Instance 1, which is stored
            // at RmgData[0] and drawn in the channel 1 column.
            for (byte Instance = 0; Instance < 12; Instance++ )
            {
                RmgDataClass X = new RmgDataClass();

                X.Instance = (byte)(Instance + 1);

                RmgData.Add(X);
            }

        }

        /// <summary>
        /// BuildGrids runs before DoPoll, so each redraw shows what RmgData held before this tick's
        /// requests were queued. Values from a reply appear on a later tick.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            BuildGrids();
            DoPoll();
        }
        #endregion

        public void BuildGrids()
        {
            // Only Grid67 is drawn.
            BuildGrid(Grid67);
        }

        /// <summary>
        /// Rewrites a fixed 33-row layout on every call: bold section headings in column 0, one row
        /// per reading, channels from RmgData entries, and literal text in the expected column.
        /// Rows are addressed by the running Row counter, so inserting a row shifts every row below
        /// it and means the 33-row minimum must grow.
        /// </summary>
        private void BuildGrid(DataGridView Grid)
        {
            int Row = 0;

            // Rows 0 to 32 are written below, so exactly 33 rows are needed. Rows are only ever
            // added here, never removed.
            while (Grid.Rows.Count < 33)
                Grid.Rows.Add();

            // A new style and two Font objects are built on every call. The style is applied only
            // to the four section heading cells.
            DataGridViewCellStyle CellStyle = new DataGridViewCellStyle();

            CellStyle.Font = new Font("Arial", 12);

            // Makes a bold copy of the 12-point Arial font created just above.
            CellStyle.Font = new Font(CellStyle.Font, FontStyle.Bold);

            // Section heading rows fill only the caption column.
            Grid.Rows[Row].Cells[ColName].Value = "Faults";
            Grid.Rows[Row].Cells[ColName].Style = CellStyle;

            // Each increment moves to the next grid row. The order of these blocks fixes each
            // reading's row index.
            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Heater Faulted";
            // This is the only row that also fills channels 5 to 8, from RmgData[4] to RmgData[7].
            // Every later row fills channels 1 to 4 only.
            Grid.Rows[Row].Cells[ColChannel1].Value = FaultedToString(RmgData[0].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel2].Value = FaultedToString(RmgData[1].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel3].Value = FaultedToString(RmgData[2].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel4].Value = FaultedToString(RmgData[3].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel5].Value = FaultedToString(RmgData[4].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel6].Value = FaultedToString(RmgData[5].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel7].Value = FaultedToString(RmgData[6].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel8].Value = FaultedToString(RmgData[7].HeaterFaulted);

            // The expected column is fixed text. Nothing in this class compares it with the
            // readings.
            Grid.Rows[Row].Cells[ColExpected].Value = "Ok";

            // Yellow when the record's HeaterFaulted byte is 1, white otherwise, using the same
            // test as the cell text.
            Grid.Rows[Row].Cells[ColChannel1].Style.BackColor = FaultedToColor(RmgData[0].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel2].Style.BackColor = FaultedToColor(RmgData[1].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel3].Style.BackColor = FaultedToColor(RmgData[2].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel4].Style.BackColor = FaultedToColor(RmgData[3].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel5].Style.BackColor = FaultedToColor(RmgData[4].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel6].Style.BackColor = FaultedToColor(RmgData[5].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel7].Style.BackColor = FaultedToColor(RmgData[6].HeaterFaulted);
            Grid.Rows[Row].Cells[ColChannel8].Style.BackColor = FaultedToColor(RmgData[7].HeaterFaulted);

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Heater Fault Codes";
            // Shows at least four hex digits. For example, flags 0x12 convert to "12", pad to
            // "0012" and display as "0x0012". PadLeft never truncates, so 0x11000 keeps all five
            // digits.
            Grid.Rows[Row].Cells[ColChannel1].Value = "0x" + Convert.ToString(RmgData[0].HeaterFaultFlags, 16).PadLeft(4, '0');
            Grid.Rows[Row].Cells[ColChannel2].Value = "0x" + Convert.ToString(RmgData[1].HeaterFaultFlags, 16).PadLeft(4, '0');
            Grid.Rows[Row].Cells[ColChannel3].Value = "0x" + Convert.ToString(RmgData[2].HeaterFaultFlags, 16).PadLeft(4, '0');
            Grid.Rows[Row].Cells[ColChannel4].Value = "0x" + Convert.ToString(RmgData[3].HeaterFaultFlags, 16).PadLeft(4, '0');
            Grid.Rows[Row].Cells[ColExpected].Value = "0x0000";

            // Any nonzero flag word turns the cell yellow, and the tooltip lists each bit that
            // DecodeFaults recognises.
            Grid.Rows[Row].Cells[ColChannel1].Style.BackColor = DecodeFaultsToColor(RmgData[0].HeaterFaultFlags);
            Grid.Rows[Row].Cells[ColChannel2].Style.BackColor = DecodeFaultsToColor(RmgData[1].HeaterFaultFlags);
            Grid.Rows[Row].Cells[ColChannel3].Style.BackColor = DecodeFaultsToColor(RmgData[2].HeaterFaultFlags);
            Grid.Rows[Row].Cells[ColChannel4].Style.BackColor = DecodeFaultsToColor(RmgData[3].HeaterFaultFlags);
            Grid.Rows[Row].Cells[ColChannel1].ToolTipText = DecodeFaults(RmgData[0].HeaterFaultFlags);
            Grid.Rows[Row].Cells[ColChannel2].ToolTipText = DecodeFaults(RmgData[1].HeaterFaultFlags);
            Grid.Rows[Row].Cells[ColChannel3].ToolTipText = DecodeFaults(RmgData[2].HeaterFaultFlags);
            Grid.Rows[Row].Cells[ColChannel4].ToolTipText = DecodeFaults(RmgData[3].HeaterFaultFlags);

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Target State";
            // Rmg2000Response sets this text at the same time as the code when class 198 member 17
            // arrives. Until then the record's initial value is shown.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].TargetHeaterControlStateAsString;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].TargetHeaterControlStateAsString;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].TargetHeaterControlStateAsString;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].TargetHeaterControlStateAsString;
            // Matches StateToString, where code 5 is "Running".
            Grid.Rows[Row].Cells[ColExpected].Value = "Running";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Actual State";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].ActualHeaterControlStateAsString;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].ActualHeaterControlStateAsString;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].ActualHeaterControlStateAsString;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].ActualHeaterControlStateAsString;
            Grid.Rows[Row].Cells[ColExpected].Value = "Running";

            // Only the actual-state row is coloured. StateToColor maps each state code to its
            // colour.
            Grid.Rows[Row].Cells[ColChannel1].Style.BackColor = StateToColor(RmgData[0].ActualHeaterControlState);
            Grid.Rows[Row].Cells[ColChannel2].Style.BackColor = StateToColor(RmgData[1].ActualHeaterControlState);
            Grid.Rows[Row].Cells[ColChannel3].Style.BackColor = StateToColor(RmgData[2].ActualHeaterControlState);
            Grid.Rows[Row].Cells[ColChannel4].Style.BackColor = StateToColor(RmgData[3].ActualHeaterControlState);

            Row++;      //***************************************************************

            // Second section heading, styled bold like "Faults".
            Grid.Rows[Row].Cells[ColName].Value = "Readings";
            Grid.Rows[Row].Cells[ColName].Style = CellStyle;

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Heater %Power";
            // F1 rounds to one decimal, so 12.345 shows as 12.3.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].HeaterPower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].HeaterPower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].HeaterPower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].HeaterPower.ToString("F1");
            // The colour on this row marks only readings below 0.1, not readings outside the
            // stated 1 to 75 range.
            Grid.Rows[Row].Cells[ColExpected].Value = "1  -  75%";

            Grid.Rows[Row].Cells[ColChannel1].Style.BackColor = PowerToColor(RmgData[0].HeaterPower);
            Grid.Rows[Row].Cells[ColChannel2].Style.BackColor = PowerToColor(RmgData[1].HeaterPower);
            Grid.Rows[Row].Cells[ColChannel3].Style.BackColor = PowerToColor(RmgData[2].HeaterPower);
            Grid.Rows[Row].Cells[ColChannel4].Style.BackColor = PowerToColor(RmgData[3].HeaterPower);

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Resistance";
            // Resistance is read from class 192 member 26 and shown to one decimal.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].HeaterResistance.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].HeaterResistance.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].HeaterResistance.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].HeaterResistance.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "9.0  -  14.0";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Current";
            // Current uses two decimals, because its expected range is below one, so 0.3456 shows
            // as 0.35.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].HeaterCurrent.ToString("F2");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].HeaterCurrent.ToString("F2");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].HeaterCurrent.ToString("F2");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].HeaterCurrent.ToString("F2");
            Grid.Rows[Row].Cells[ColExpected].Value = "0.26  -  0.41";


            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Voltage";
            // Voltage is read from class 192 member 25.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].HeaterVoltage.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].HeaterVoltage.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].HeaterVoltage.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].HeaterVoltage.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "32.0  -  38.0";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Leakage %";
            // Three decimals here, so 0.0456 shows as 0.046.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].HeaterLeakage.ToString("F3");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].HeaterLeakage.ToString("F3");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].HeaterLeakage.ToString("F3");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].HeaterLeakage.ToString("F3");
            Grid.Rows[Row].Cells[ColExpected].Value = "0.00  -  0.1";


            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Control TC";
            // ControlTc comes from the zone 7 or zone 9 device through RmuhResponse, not from the
            // RMG reply.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].ControlTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].ControlTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].ControlTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].ControlTc.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "22.0  -  50.0";


            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Limit TC";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].LimitTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].LimitTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].LimitTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].LimitTc.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "22.0  -  50.0";


            Row++;      //***************************************************************

            // Third section: the output-source routing reported by the RMG device in class 6.
            Grid.Rows[Row].Cells[ColName].Value = "RMG Connections";
            Grid.Rows[Row].Cells[ColName].Style = CellStyle;

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Zone";
            // The source fields are placed in the cell as raw values rather than as formatted
            // strings.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].SourceZone;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].SourceZone;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].SourceZone;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].SourceZone;
            Grid.Rows[Row].Cells[ColExpected].Value = "16 (the RMZ)";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Function";
            // The name comes from FunctionToString. Code 160 yields "HeatPower", which is the
            // expected function.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].SourceFunctionAsString;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].SourceFunctionAsString;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].SourceFunctionAsString;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].SourceFunctionAsString;
            Grid.Rows[Row].Cells[ColExpected].Value = "Heat Power";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Output Instance";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].SourceInstance;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].SourceInstance;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].SourceInstance;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].SourceInstance;
            // Each channel is expected to report its own instance number as its source.
            Grid.Rows[Row].Cells[ColExpected].Value = "1,2,3,4";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Output Level";

            // SourcePower is class 6 member 8, shown to one decimal.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].SourcePower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].SourcePower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].SourcePower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].SourcePower.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "5  -  75%";


            Row++;      //***************************************************************

            // Fourth section: data read from the zone 16 device.
            Grid.Rows[Row].Cells[ColName].Value = "RMZ Master";
            Grid.Rows[Row].Cells[ColName].Style = CellStyle;

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Sourced Power";
            // RMZ rows are filled through RmzResponse and matched to records by instance only, so
            // channel n shows RMZ instance n.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzOutputPower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzOutputPower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzOutputPower.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzOutputPower.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "5  -  100%";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Controlling SP";
            // The controlling set point is class 224 member 22.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzControllingSP.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzControllingSP.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzControllingSP.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzControllingSP.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "45 C";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Control State";
            // Byte 0 shows "Off", 1 shows "On", and any other value shows "???".
            Grid.Rows[Row].Cells[ColChannel1].Value = ControlStateToString(RmgData[0].RmzControlState);
            Grid.Rows[Row].Cells[ColChannel2].Value = ControlStateToString(RmgData[1].RmzControlState);
            Grid.Rows[Row].Cells[ColChannel3].Value = ControlStateToString(RmgData[2].RmzControlState);
            Grid.Rows[Row].Cells[ColChannel4].Value = ControlStateToString(RmgData[3].RmzControlState);
            Grid.Rows[Row].Cells[ColExpected].Value = "On";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Control TC";
            // Class 224 member 17, stored as a float.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzControlTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzControlTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzControlTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzControlTc.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "22-50 C";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Limit TC";
            // RmzLimitTc comes from class 192 member 20 in the RMZ reply.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzLimitTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzLimitTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzLimitTc.ToString("F1");
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzLimitTc.ToString("F1");
            Grid.Rows[Row].Cells[ColExpected].Value = "22-50 C";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Line Heating Bus";
            // The line heating bus, zone and instance rows come from class 194 members 65, 66 and
            // 67.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzLineHeatingBus;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzLineHeatingBus;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzLineHeatingBus;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzLineHeatingBus;
            Grid.Rows[Row].Cells[ColExpected].Value = "1";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Line Heating Zone";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzLineHeatingZone;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzLineHeatingZone;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzLineHeatingZone;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzLineHeatingZone;
            Grid.Rows[Row].Cells[ColExpected].Value = "6 or 8";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Line Heating Instance";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzLineHeatingInstance;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzLineHeatingInstance;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzLineHeatingInstance;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzLineHeatingInstance;
            Grid.Rows[Row].Cells[ColExpected].Value = "1,2,3,4";

            Row++;      //***************************************************************

            // The loop sensor rows come from class 194 members 18, 19 and 20.
            Grid.Rows[Row].Cells[ColName].Value = "Loop Sensor Bus";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzSensorBus;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzSensorBus;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzSensorBus;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzSensorBus;
            Grid.Rows[Row].Cells[ColExpected].Value = "1";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Loop Sensor Zone";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzSensorZone;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzSensorZone;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzSensorZone;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzSensorZone;
            Grid.Rows[Row].Cells[ColExpected].Value = "7 or 9";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Loop Sensor Instance";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzSensorInstance;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzSensorInstance;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzSensorInstance;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzSensorInstance;
            Grid.Rows[Row].Cells[ColExpected].Value = "1,2,3,4";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Heat Output Bus";
            // The heat output rows come from class 194 members 21, 22 and 23.
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzHeatOutputBus;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzHeatOutputBus;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzHeatOutputBus;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzHeatOutputBus;
            Grid.Rows[Row].Cells[ColExpected].Value = "1";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Heat Output Zone";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzHeatOutputZone;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzHeatOutputZone;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzHeatOutputZone;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzHeatOutputZone;
            Grid.Rows[Row].Cells[ColExpected].Value = "6 or 8";

            Row++;      //***************************************************************

            Grid.Rows[Row].Cells[ColName].Value = "Heat Output Instance";
            Grid.Rows[Row].Cells[ColChannel1].Value = RmgData[0].RmzHeatOutputInstance;
            Grid.Rows[Row].Cells[ColChannel2].Value = RmgData[1].RmzHeatOutputInstance;
            Grid.Rows[Row].Cells[ColChannel3].Value = RmgData[2].RmzHeatOutputInstance;
            Grid.Rows[Row].Cells[ColChannel4].Value = RmgData[3].RmzHeatOutputInstance;
            Grid.Rows[Row].Cells[ColExpected].Value = "1,2,3,4";


        }

        /// <summary>
        /// Only the value 1 counts as faulted. Zero, 2 or any other byte shows "OK".
        /// </summary>
        string FaultedToString(byte Code)
        {
            if (Code == 1)
                return ("Faulted");
            return ("OK");
        }

        /// <summary>
        /// Uses the same test as FaultedToString, so the text and colour of a cell always agree.
        /// </summary>
        Color FaultedToColor(byte Code)
        {
            if (Code == 1)
                return (Color.Yellow);
            return (Color.White);
        }

        /// <summary>
        /// Builds tooltip text: two leading blank lines, then one line for each recognised set bit.
        /// For example, 0x0011 gives the blank lines followed by "Resistance High (0x0001)" and
        /// "Over Current (0x0010)". Bits 0x0200, 0x0400, 0x0800 and anything above 0x1000 add no
        /// text, so 0x0200 alone yields only the blank lines while the cell still turns yellow.
        /// </summary>
        string DecodeFaults( uint Code)
        {
            string Faults = "\r\n\r\n"; 
            // A zero word gets three blank lines before "No Fault", one more than the prefix used
            // for listed faults.
            if (Code == 0)
                return "\r\n\r\n\r\nNo Fault";

            // Each test is independent, so several set bits produce several lines in ascending bit
            // order.
            if ((Code & 0x0001) == 0x0001)
                Faults += "Resistance High (0x0001)\r\n";
            if ((Code & 0x0002) == 0x0002)
                Faults += "Resistance Low (0x0002)\r\n";
            if ((Code & 0x0004) == 0x0004)
                Faults += "R Out Of Spec High (0x0004)\r\n";
            if ((Code & 0x0008) == 0x0008)
                Faults += "R Out Of Spec Low (0x0008)\r\n";
            if ((Code & 0x0010) == 0x0010)
                Faults += "Over Current (0x0010)\r\n";
            if ((Code & 0x0020) == 0x0020)
                Faults += "Under Current (0x0020)\r\n";
            if ((Code & 0x0040) == 0x0040)
                Faults += "High Temp (0x0040)\r\n";
            if ((Code & 0x0080) == 0x0080)
                Faults += "Leakage High (0x0080)\r\n";
            if ((Code & 0x0100) == 0x0100)
                Faults += "Leakage Low (0x0100)\r\n";
            if ((Code & 0x1000) == 0x1000)
                Faults += "No Power (0x1000)\r\n";
            
            

            return (Faults);
        }

        /// <summary>
        /// Any nonzero flag word gives yellow, including bits that DecodeFaults does not name.
        /// </summary>
        Color DecodeFaultsToColor(uint Code)
        {
            if (Code == 0)
                return (Color.White);
            return (Color.Yellow);
        }

        /// <summary>
        /// Readings under 0.1, including zero and negative values, give light yellow. The float is
        /// widened to double for the comparison.
        /// </summary>
        Color PowerToColor(float Power)
        {
            if (Power < 0.1)
                return (Color.LightYellow);
             return (Color.White);
        }

        /// <summary>
        /// The codes follow StateToString: 1 to 3 (Probing, Starting, Ready) are light green, 4
        /// Faulted and 6 RunFault are yellow, 5 Running is white, 7 Diagnostic and 8 Calibration
        /// are light coral, and 0 Idle and any unknown code are light yellow.
        /// </summary>
        Color StateToColor(uint Code)
        {
            switch (Code)
            {
                case 0:
                    return (Color.LightYellow);
                case 1:
                    return (Color.LightGreen);
                case 2:
                    return (Color.LightGreen);
                case 3:
                    return (Color.LightGreen);
                case 4:
                    return (Color.Yellow);
                case 5:
                    return (Color.White);
                case 6:
                    return (Color.Yellow);
                case 7:
                    return (Color.LightCoral);
                case 8:
                    return (Color.LightCoral);
                default:
                    return (Color.LightYellow);
            }

        }

        /// <summary>
        /// Names for heater control-state codes 0 to 8. It is used for both the target and the
        /// actual state, and returns "???" for any other value. Byte codes widen to ushort when
        /// passed in.
        /// </summary>
        private string StateToString(ushort State)
        {
            switch (State)
            {
                case 0:
                    return "Idle";
                case 1:
                    return "Probing";
                case 2:
                    return "Starting";
                case 3:
                    return "Ready";
                case 4:
                    return "Faulted";
                case 5:
                    return "Running";
                case 6:
                    return "RunFault";
                case 7:
                    return "Diagnostic";
                case 8:
                    return "Calibration";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Used for the RMZ on/off state read from class 224 member 1.
        /// </summary>
        private string ControlStateToString(byte State)
        {
            switch (State)
            {
                case 0:
                    return "Off";
                case 1:
                    return "On";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Runs on every tick. It finds the devices at zones 6, 7, 8, 9 and 16, refreshes both
        /// labels, and shows or hides channel columns 5 to 8. It then queues four requests, for
        /// instances 1 to 4, for each device whose Type string matches its zone. The replies are
        /// handled by the callbacks, not here.
        /// </summary>
        private void DoPoll()
        {
            // The search is repeated on every tick, so a device that appears or disappears between
            // ticks is picked up on the next one.
            Device6 = Devices.Find(D => D.DeviceInfo.Zone == 6);

            string Rmg6Str;
            string Rmg7Str;
            string Rmg8Str;

            if (Device6 != null)
                Rmg6Str = "Device 6: " + Device6.DeviceInfo.ModelNumber + "    SN: " + Device6.DeviceInfo.SerialNumber + "\r\n";
            else
                Rmg6Str = "Device 6: None\r\n";

            // The zone 7 line is appended to the zone 6 text so that one label shows both devices.
            // When the device exists, this line has no trailing line break.
            Device7 = Devices.Find(D => D.DeviceInfo.Zone == 7);

            if (Device7 != null)
                Rmg6Str += "Device 7: " + Device7.DeviceInfo.ModelNumber + "    SN: " + Device7.DeviceInfo.SerialNumber;
            else
                Rmg6Str += "Device 7: None\r\n";

            // Assigning only on change avoids resetting the label text twice a second.
            if (Rmg6Str != Rmg6Label.Text)
                Rmg6Label.Text = Rmg6Str;

            // Zones 8 and 9 build the second label in the same way as zones 6 and 7.
            Device8 = Devices.Find(D => D.DeviceInfo.Zone == 8);

            if (Device8 != null)
                Rmg8Str = "Device 8: " + Device8.DeviceInfo.ModelNumber + "    SN: " + Device8.DeviceInfo.SerialNumber + "\r\n";
            else
                Rmg8Str = "Device 8: None\r\n";

            Device9 = Devices.Find(D => D.DeviceInfo.Zone == 9);

            if (Device9 != null)
                Rmg8Str += "Device 9: " + Device9.DeviceInfo.ModelNumber + "    SN: " + Device9.DeviceInfo.SerialNumber;
            else
                Rmg8Str += "Device 9: None\r\n";

            if (Rmg8Str != Rmg8Label.Text)
                Rmg8Label.Text = Rmg8Str;

            Device16 = Devices.Find(D => D.DeviceInfo.Zone == 16);

            if (Device16 != null)
                RmzString =  RmzString + Device16.DeviceInfo.ModelNumber + "    SN: " + Device16.DeviceInfo.SerialNumber;
            else
                RmzString = "No Device";

            // Channel columns 5 to 8 follow the zone 8 device: hidden when it is absent and shown
            // otherwise, whatever its Type.
            if (Device8 == null)
            {
                Grid67.Columns[ColChannel5].Visible = false;
                Grid67.Columns[ColChannel6].Visible = false;
                Grid67.Columns[ColChannel7].Visible = false;
                Grid67.Columns[ColChannel8].Visible = false;
            }
            else
            {
                Grid67.Columns[ColChannel5].Visible = true;
                Grid67.Columns[ColChannel6].Visible = true;
                Grid67.Columns[ColChannel7].Visible = true;
                Grid67.Columns[ColChannel8].Visible = true;
            }

            // Zones 6 and 8 are read as RMG and zones 7 and 9 as RMU. A device whose Type differs
            // still appears in the label but is not polled. Type is compared as an exact,
            // case-sensitive string.
            if ((Device6 != null) && (Device6.Type == "RMG"))
            {
                // Zones 6 and 8 both poll instances 1 to 4, and Rmg2000Response files replies by
                // instance alone, so both devices update RmgData[0] to RmgData[3].
                ReadRMG(Device6, 1);
                ReadRMG(Device6, 2);
                ReadRMG(Device6, 3);
                ReadRMG(Device6, 4);
            }
            if ((Device7 != null) && (Device7.Type == "RMU"))
            {
                ReadRMUH(Device7, 1);
                ReadRMUH(Device7, 2);
                ReadRMUH(Device7, 3);
                ReadRMUH(Device7, 4);
            }

            if ((Device8 != null) && (Device8.Type == "RMG"))
            {
                ReadRMG(Device8, 1);
                ReadRMG(Device8, 2);
                ReadRMG(Device8, 3);
                ReadRMG(Device8, 4);
            }
            if ((Device9 != null) && (Device9.Type == "RMU"))
            {
                ReadRMUH(Device9, 1);
                ReadRMUH(Device9, 2);
                ReadRMUH(Device9, 3);
                ReadRMUH(Device9, 4);
            }

            // Zone 16 gets the RMZ table for the same four instances.
            if ((Device16 != null) && (Device16.Type == "RMZ"))
            {
                ReadRMZ(Device16, 1);
                ReadRMZ(Device16, 2);
                ReadRMZ(Device16, 3);
                ReadRMZ(Device16, 4);
            }
        }

        /// <summary>
        /// Builds one request per RmgMembers entry for the given instance, all asking for the Value
        /// attribute, and queues them as one ReadRandom transaction answered by Rmg2000Response.
        /// For example, instance 2 produces 17 requests, each with InstanceId 2.
        /// </summary>
        public void ReadRMG(DeviceClass Device, byte Instance)
        {
            if (Device == null)
                return;

            List<Cmi> RequestList = new List<Cmi>();

            List<AttributeId> AttributeList = new List<AttributeId>();

            // The single attribute requested is applied to every point in the request list.
            AttributeList.Add(AttributeId.Value);

            foreach (var X in RmgMembers)
            {
                var Request = new Cmi
                {
                    ClassId = X.ClassId,
                    MemberId = X.MemberId,
                    InstanceId = Instance,
                };
                RequestList.Add(Request);
            }

            DoReadRandom(Device.DeviceInfo.Zone, RequestList, AttributeList, Device, new Callback(Rmg2000Response));
        }

        /// <summary>
        /// Follows the same pattern as ReadRMG with the one-entry RmuhMembers table, answered by
        /// RmuhResponse.
        /// </summary>
        public void ReadRMUH(DeviceClass Device, byte Instance)
        {
            if (Device == null)
                return;

            List<Cmi> RequestList = new List<Cmi>();

            List<AttributeId> AttributeList = new List<AttributeId>();

            AttributeList.Add(AttributeId.Value);

            foreach (var X in RmuhMembers)
            {
                var Request = new Cmi
                {
                    ClassId = X.ClassId,
                    MemberId = X.MemberId,
                    InstanceId = Instance,
                };
                RequestList.Add(Request);
            }

            DoReadRandom(Device.DeviceInfo.Zone, RequestList, AttributeList, Device, new Callback(RmuhResponse));
        }

        /// <summary>
        /// Follows the same pattern with the 14-entry RmzMembers table, answered by RmzResponse.
        /// </summary>
        public void ReadRMZ(DeviceClass Device, byte Instance)
        {
            if (Device == null)
                return;

            List<Cmi> RequestList = new List<Cmi>();

            List<AttributeId> AttributeList = new List<AttributeId>();

            AttributeList.Add(AttributeId.Value);

            foreach (var X in RmzMembers)
            {
                var Request = new Cmi
                {
                    ClassId = X.ClassId,
                    MemberId = X.MemberId,
                    InstanceId = Instance,
                };
                RequestList.Add(Request);
            }

            DoReadRandom(Device.DeviceInfo.Zone, RequestList, AttributeList, Device, new Callback(RmzResponse));
        }

        /// <summary>
        /// Fills a ReadRandom transaction and hands it to the device's transaction manager. The
        /// reply is handled by the callback stored in ReadCallback. The address comes from
        /// TargetDevice.DeviceInfo.Zone.
        /// </summary>
        void DoReadRandom(byte Zone, List<Cmi> RequestList, List<AttributeId> AttributeList, DeviceClass TargetDevice, Callback ReadCallback)
        {
            Transaction Trans = new Transaction();

            if (TargetDevice == null)
                return;

            Trans.Command = "ReadRandom";

            Trans.ReadRandomRequestList = RequestList;
            Trans.ReadRandomAttributesList = AttributeList;
            Trans.Param = null;
            Trans.ReadCallback = ReadCallback;
            Trans.CoeIndex = 0;

            Trans.Device = TargetDevice;
            Trans.Address = TargetDevice.DeviceInfo.Zone;
            Trans.EcatDevice = TargetDevice.EtherCATDevice;
            // The EtherCAT address is copied only when the device has an EtherCAT link.
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = TargetDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = TargetDevice.WatbusDevice;
            // For a Watbus device the first connection is used, so such a device needs at least
            // one entry in WatbusConnections or the index throws.
            if (Trans.WatbusDevice != null)
            {
                Trans.Connection = TargetDevice.WatbusConnections[0];
            }

            // The request is queued here, not sent, so the callback runs whenever the manager
            // completes it.
            TargetDevice.TransManagerRef.QueueRequest(Trans);
        }

        /// <summary>
        /// Handles RMG replies. On success, each returned point is filed into the record with the
        /// same instance, and its class and member pick the field. Points whose instance has no
        /// record, and members without a case, are skipped. On failure nothing in RmgData changes.
        /// </summary>
        public void Rmg2000Response(Transaction Trans)
        {
            if (Trans.State != "Success")
            {
                string Error = Trans.Address.ToString() + "  " + Trans.ReadRandomRequestList.ToString();
            }
            else
            {
                RmgDataClass DataPoint;
                string WrongClass;

                foreach (var Item in Trans.PointsList)
                {
                    // The lookup uses the instance only; which device replied is not considered.
                    DataPoint = RmgData.Find(R => R.Instance == Item.Instance);

                    if (DataPoint == null)
                        continue;

                    if (Item.Class == 192)
                    {
                        switch (Item.Member)      //   ClassId, MemberId
                        {
                            case 5:
                                DataPoint.HeaterFaulted = Item.ByteValue;         //Byte
                                break;
                            case 24:
                                DataPoint.HeaterCurrent = Item.FloatValue;         //Float
                                break;
                            case 23:
                                // The fault flags are read as a 32-bit word, then shown in hex and
                                // decoded bit by bit in the grid.
                                DataPoint.HeaterFaultFlags = Item.UInt32Value;     //UInt32
                                break;
                            case 25:
                                DataPoint.HeaterVoltage = Item.FloatValue;         //Float
                                break;
                            case 26:
                                DataPoint.HeaterResistance = Item.FloatValue;      //Float
                                break;
                            case 27:
                                DataPoint.HeaterWattage = Item.FloatValue;         //Float
                                break;
                            case 28:
                                DataPoint.HeaterLeakage = Item.FloatValue;         //Float
                                break;
                            case 29:
                                DataPoint.DeviceTemperature = Item.FloatValue;         //Float
                                break;
                            case 30:
                                DataPoint.ActualHeaterControlState = Item.ByteValue;     //Byte
                                // The text form is refreshed together with the code, so the grid
                                // always shows the name for the latest stored state.
                                DataPoint.ActualHeaterControlStateAsString = StateToString(DataPoint.ActualHeaterControlState);
                                break;
                            case 31:
                                DataPoint.HeaterPower = Item.FloatValue;       //float
                                break;
                        }
                    }
                    else if (Item.Class == 198)
                    {
                        switch (Item.Member)
                        {
                            case 17:
                                DataPoint.TargetHeaterControlState = Item.ByteValue;
                                // The target state gets the same code and text pairing as the
                                // actual state.
                                DataPoint.TargetHeaterControlStateAsString = StateToString(DataPoint.TargetHeaterControlState);
                                break;
                            case 37:        //FaultTcMin                    FLOAT
                                break;
                            case 38:        //FaultTcMax
                                break;

                        }
                    }
                    else if (Item.Class == 6)
                    {
                        switch (Item.Member)
                        {
                            case 8:
                                DataPoint.SourcePower = Item.FloatValue;
                                break;
                            case 12:
                                DataPoint.SourceZone = Item.ByteValue;
                                break;
                            case 6:
                                DataPoint.SourceInstance = Item.ByteValue;
                                break;
                            case 5:
                                // The function code is read as 16 bits and converted to text with
                                // FunctionToString.
                                DataPoint.SourceFunction = Item.UInt16Value;
                                DataPoint.SourceFunctionAsString = FunctionToString(DataPoint.SourceFunction);
                                break;
                            case 7:
                                break;
                        }
                    }
                    else
                        WrongClass = "WrongClass " + Item.Class;
                }
            }

 
        }

        /// <summary>
        /// Stores class 4 member 22 as ControlTc for the matching instance. Failed transactions are
        /// ignored, and any other point is skipped.
        /// </summary>
        public void RmuhResponse(Transaction Trans)
        {
            if (Trans.State != "Success")
            {
                return;
            }

            RmgDataClass DataPoint;

            foreach (var Item in Trans.PointsList)
            {
                DataPoint = RmgData.Find(R => R.Instance == Item.Instance);

                if (DataPoint == null)
                    continue;

                if (Item.Class == 4)
                {
                    byte Member = Item.Member;

                    if (Member == 22)
                        DataPoint.ControlTc = Item.FloatValue;
                }
            }
        }

        /// <summary>
        /// Files RMZ replies. Class 194 bytes hold the sensor, line heating and heat output
        /// routing. Class 224 holds output power, set point, control TC and on/off state. Class 192
        /// member 20 becomes RmzLimitTc. A failed transaction leaves RmgData unchanged.
        /// </summary>
        public void RmzResponse(Transaction Trans)
        {
            if (Trans.State != "Success")
            {
                return;
            }

            RmgDataClass DataPoint;

            foreach (var Item in Trans.PointsList)
            {
                // Uses the same instance-only lookup as the other handlers, so RMZ instance n
                // lands in the record that RMG instance n also uses.
                DataPoint = RmgData.Find(R => R.Instance == Item.Instance);

                if (DataPoint == null)
                    continue;

                if (Item.Class == 194)
                {
                    switch (Item.Member)
                    {
                        case 18:
                            DataPoint.RmzSensorBus = Item.ByteValue;            //Byte
                            break;
                        case 19:
                            DataPoint.RmzSensorZone = Item.ByteValue;         //Byte
                            break;
                        case 20:
                            DataPoint.RmzSensorInstance = Item.ByteValue;     //Byte
                            break;
                        case 65:
                            DataPoint.RmzLineHeatingBus = Item.ByteValue;         //Byte
                            break;
                        case 66:
                            DataPoint.RmzLineHeatingZone = Item.ByteValue;         //Byte
                            break;
                        case 67:
                            DataPoint.RmzLineHeatingInstance = Item.ByteValue;         //Byte
                            break;
                        case 21:
                            DataPoint.RmzHeatOutputBus = Item.ByteValue;         //Byte
                            break;
                        case 22:
                            DataPoint.RmzHeatOutputZone = Item.ByteValue;         //Byte
                            break;
                        case 23:
                            DataPoint.RmzHeatOutputInstance = Item.ByteValue;         //Byte
                            break;
                    }
                }
                else if (Item.Class == 224)
                {
                    switch (Item.Member)
                    {
                        case 18:
                            DataPoint.RmzOutputPower = Item.FloatValue;       //float
                            break;
                        case 22:
                            DataPoint.RmzControllingSP = Item.FloatValue;       //float
                            break;
                        case 17:
                            DataPoint.RmzControlTc = Item.FloatValue;       //float
                            break;
                        case 1:
                            DataPoint.RmzControlState = Item.ByteValue;       //Byte
                            break;
                    }
                }
                else if (Item.Class == 192)
                {
                    byte Member = Item.Member;

                    if (Member == 20)
                        DataPoint.RmzLimitTc = Item.FloatValue;
                }
            }
        }

        /// <summary>
        /// Maps output function codes to names for the grid. Any code not listed shows
        /// "Function???".
        /// </summary>
        private string FunctionToString(ushort State)
        {

            switch (State)
            {
                case 61:
                    return "None";
                case 62:
                    return "Off";
                case 240:
                    return "Math";
                case 160:
                    return "HeatPower";
                case 161:
                    return "CoolPower";
                default:
                    return "Function???";
            }
        }

        /// <summary>
        /// Writes byte 1 to class 193 member 23 of instance 1 on the zone 6 device cached by the
        /// last DoPoll, at menu priority. Before the first tick, or when zone 6 is empty, Device6
        /// is null and nothing is sent. Only zone 6, instance 1 is addressed.
        /// </summary>
        public void ClearFaults()
        {
            DeviceClass Device = Device6;

            if (Device == null)
                return;

            Transaction Trans = new Transaction();

            Trans.Address = Device.DeviceInfo.Zone;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;

            // The connection is assigned only when the list is non-empty; otherwise it keeps the
            // transaction's initial value.
            if (Device.WatbusConnections.Count > 0)
                Trans.Connection = Device.WatbusConnections[0];

            Trans.Command = "WriteSingle";
            Trans.DataType = "Byte";
            Trans.ByteValue = 1;

            Trans.Instance = 1;
            Trans.Class = 193;
            Trans.Member = 23;
            // The write reply goes through ReadCallback, the same field that read requests use.
            Trans.ReadCallback = new Callback(ClearFaultsResponse);
            Trans.PriorityWrite = (byte)PriorityLevels.MenuPriority;

            // Queued on the same manager as the polls, with PriorityWrite set just above.
            Device.TransManagerRef.QueueRequest(Trans);
        }
 

        /// <summary>
        /// Takes no action on the write reply. Any effect shows only when a later poll rereads the
        /// fault flags.
        /// </summary>
        private void ClearFaultsResponse(Transaction Trans)
        {
        }

    }
}
