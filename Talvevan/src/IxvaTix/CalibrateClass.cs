/*
 * Runs a two-point calibration for two heater channels and shows and edits it in a grid. Once
 * Start is called, a 500 ms timer adds voltage, terminal-voltage and current counts to per-channel
 * sample lists. CaptureHigh and CaptureLow turn the averages of those lists into count pairs.
 * Calculate fits a gain and offset from those pairs and the reference values entered through
 * WriteGrid. Commit, WriteGrid and ToggleCalEnable queue "WriteSingle" transactions on a
 * transaction manager, and ReadResponse copies returned member values back into the channel fields
 * that RefreshGrid shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Holds shared state for both channels: Cal entry 0 feeds grid column 1 and entry column 4,
    /// and entry 1 feeds column 2 and entry column 5.
    /// </summary>
    public class CalibrateClass
    {
        /// <summary>
        /// Row-tag marker for rows the user cannot edit; RefreshGrid and WriteGrid compare it
        /// against byte row tags, and it differs from every member number used as a tag (33, 80,
        /// 81, 84, 85, 88, 89, 96).
        /// </summary>
        private const byte READ_ONLY = 0xff;
        /// <summary>
        /// Always holds exactly two channel entries. Calculate takes a 1-based channel, while
        /// Commit and WriteGrid take a 0-based channel and add 1 when building the device instance.
        /// </summary>
        public List<CalChannelClass> Cal;
        /// <summary>
        /// Windows Forms timer, so Tick runs on the UI message loop between other UI calls rather
        /// than at the same time as them.
        /// </summary>
        Timer ExecuteTimer;
        /// <summary>
        /// Local record of the last state sent by ToggleCalEnable; it starts false, is never read
        /// back from the device, and only changes inside that method.
        /// </summary>
        private bool CalibrationEnabled;

        /// <summary>
        /// Creates both channel entries and hooks up the timer but leaves it disabled; sampling
        /// begins only when Start is called.
        /// </summary>
        public CalibrateClass()
        {
            Cal = new List<CalChannelClass>();
            Cal.Add(new CalChannelClass());
            Cal.Add(new CalChannelClass());

            ExecuteTimer = new Timer();
            ExecuteTimer.Interval = 500;         // Time in milliseconds (1000 = 1 second).
            ExecuteTimer.Tick += new EventHandler(ExecuteTimer_Tick);
        }       // public CalibrateClass()

        /// <summary>
        /// Adds one sample per list on each tick, reading zone 0 for the first channel and zone 1
        /// for the second. Each channel's AtsRef must be assigned before Start, because the
        /// constructor never sets it.
        /// </summary>
        private void ExecuteTimer_Tick(object sender, EventArgs e)
        {
            Cal[0].AveSensedVoltCounts.Add(Cal[0].AtsRef.AtsZone[0].SensedVoltageCounts);
            Cal[0].AveTerminalVoltCounts.Add(Cal[0].AtsRef.AtsZone[0].TerminalVoltageCounts);
            Cal[0].AveAmpCounts.Add(Cal[0].AtsRef.AtsZone[0].CurrentCounts);

            Cal[1].AveSensedVoltCounts.Add(Cal[1].AtsRef.AtsZone[1].SensedVoltageCounts);
            Cal[1].AveTerminalVoltCounts.Add(Cal[0].AtsRef.AtsZone[1].TerminalVoltageCounts);
            Cal[1].AveAmpCounts.Add(Cal[1].AtsRef.AtsZone[1].CurrentCounts);
        } // private void ExecuteTimer_Tick(object sender, EventArgs e)
        /// <summary>
        /// Empties all six sample lists and then enables the timer. Neither capture method clears
        /// the lists, so Start has to be called again between CaptureHigh and CaptureLow; otherwise
        /// the low average also contains the high samples.
        /// </summary>
        public void Start()
        {
            Cal[0].AveSensedVoltCounts.Clear();
            Cal[0].AveTerminalVoltCounts.Clear();
            Cal[0].AveAmpCounts.Clear();
            Cal[1].AveSensedVoltCounts.Clear();
            Cal[1].AveAmpCounts.Clear();
            Cal[1].AveTerminalVoltCounts.Clear();

            ExecuteTimer.Enabled = true;
        }
        /// <summary>
        /// Only pauses sampling; the collected samples stay in place, so a capture after Stop still
        /// averages them.
        /// </summary>
        public void Stop()
        {
            ExecuteTimer.Enabled = false;
        }

        /// <summary>
        /// Stores the truncated mean of each sample list as the high count point for both channels.
        /// Enumerable.Average throws InvalidOperationException on an empty list, so at least one
        /// tick must have run since Start.
        /// </summary>
        public void CaptureHigh()
        {
            Cal[0].HighVoltCounts = (uint)Cal[0].AveSensedVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[0].HighTerminalVoltCounts = (uint)Cal[0].AveTerminalVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[0].HighAmpsCounts = (uint)Cal[0].AveAmpCounts.Average(num => Convert.ToInt64(num));

            Cal[1].HighVoltCounts = (uint)Cal[1].AveSensedVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[1].HighAmpsCounts = (uint)Cal[1].AveAmpCounts.Average(num => Convert.ToInt64(num));
            Cal[1].HighTerminalVoltCounts = (uint)Cal[1].AveTerminalVoltCounts.Average(num => Convert.ToInt64(num));
        } // public void CaptureHigh()
        /// <summary>
        /// Same as CaptureHigh but fills the low count point, with the same requirement that every
        /// list holds a sample.
        /// </summary>
        public void CaptureLow()
        {
            Cal[0].LowVoltCounts = (uint)Cal[0].AveSensedVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[0].LowTerminalVoltCounts = (uint)Cal[0].AveTerminalVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[0].LowAmpsCounts = (uint)Cal[0].AveAmpCounts.Average(num => Convert.ToInt64(num));

            Cal[1].LowVoltCounts = (uint)Cal[1].AveSensedVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[1].LowAmpsCounts = (uint)Cal[1].AveAmpCounts.Average(num => Convert.ToInt64(num));
            Cal[1].LowTerminalVoltCounts = (uint)Cal[1].AveTerminalVoltCounts.Average(num => Convert.ToInt64(num));
        }   // public void CaptureLow()
        /// <summary>
        /// Fits value = M * counts + B through the high and low points for sensed volts, terminal
        /// volts and amps. Channel is 1-based here, so 1 selects Cal[0]. Example: HiVolts 100,
        /// LoVolts 20, HighVoltCounts 41000 and LowVoltCounts 1000 give M = 80 / 40000 = 0.002 and
        /// B = 100 - 0.002 * 41000 = 18, which maps 1000 counts back to 20 V.
        /// </summary>
        public void Calculate(byte Channel)
        {
            CalChannelClass cal = this.Cal[Channel - 1];

            // When both count points are equal, M keeps its earlier value, and the next line still
            // computes B from that value.
            if ((cal.HighVoltCounts - cal.LowVoltCounts) != 0)
                cal.VoltsM = (cal.HiVolts - cal.LoVolts) / ((float)(cal.HighVoltCounts - cal.LowVoltCounts));

            // The intercept is taken from the high point, so the fitted line passes exactly
            // through (HighVoltCounts, HiVolts).
            cal.VoltsB = cal.HiVolts - cal.VoltsM * (float)cal.HighVoltCounts;

            if ((cal.HighTerminalVoltCounts - cal.LowTerminalVoltCounts) != 0)
                cal.TermVoltsM = (cal.HiTerminalVolts - cal.LoTerminalVolts) / ((float)(cal.HighTerminalVoltCounts - cal.LowTerminalVoltCounts));

            cal.TermVoltsB = cal.HiTerminalVolts - cal.TermVoltsM * (float)cal.HighTerminalVoltCounts;

            // HiAmps and LoAmps are set in RefreshGrid from the entered volts and LoadResistance,
            // so RefreshGrid must run after those entries and before Calculate for the current fit
            // to use them.
            if ((cal.HighAmpsCounts - cal.LowAmpsCounts) != 0)
                cal.AmpsM = (cal.HiAmps - cal.LoAmps) / ((float)(cal.HighAmpsCounts - cal.LowAmpsCounts));

            cal.AmpsB = cal.HiAmps - cal.AmpsM * (float)cal.HighAmpsCounts;
        } // public void Calculate(byte Channel)
        /// <summary>
        /// Channel is 0-based here, unlike Calculate; WriteCalibrationMembers adds 1, so Channel 0
        /// writes device instance 1.
        /// </summary>
        public void Commit(byte Channel,TransactionManagerClass TransManager, DeviceClass Device)
        {
            CalChannelClass c = this.Cal[Channel];

            // Blocks the write when any sensed-volt or amp coefficient is exactly zero, meaning it
            // was never computed; the terminal-voltage pair is not part of this check.
            if (c.VoltsM == 0 || c.VoltsB == 0 || c.AmpsM == 0 || c.AmpsB == 0)
            {
                MessageBox.Show("Null calibration values, please complete High and Low");
                return;
            }

            // These member numbers match the grid row tags and the ReadResponse cases: 84/85 are
            // voltage gain/offset, 88/89 current gain/offset, and 80/81 terminal-voltage
            // gain/offset. Each write is queued as its own transaction.
            WriteCalibrationMembers(TransManager, Device, Channel, 84, c.VoltsM, "Float");
            WriteCalibrationMembers(TransManager, Device, Channel, 85, c.VoltsB, "Float");

            WriteCalibrationMembers(TransManager, Device, Channel, 88, c.AmpsM, "Float");
            WriteCalibrationMembers(TransManager, Device, Channel, 89, c.AmpsB, "Float");

            WriteCalibrationMembers(TransManager, Device, Channel, 80, c.TermVoltsM, "Float");
            WriteCalibrationMembers(TransManager, Device, Channel, 81, c.TermVoltsB, "Float");
        } // public void Commit(byte Channel, TransactionManagerClass TransManager, DeviceClass Device)

        /// <summary>
        /// Returns 0 for an empty list instead of letting Average throw, so RefreshGrid can show a
        /// value before any sample exists.
        /// </summary>
        private ulong Ave(List<ulong> List)
        {
            ulong result=0;

            if (List.Count() < 1)
                return 0;

            // The mean is computed in double and then truncated by the cast to ulong, so 10.9
            // becomes 10.
            double r = List.Average(num => Convert.ToInt64(num));
            
            result = (ulong)r;

            return result;
        }
        /// <summary>
        /// Sample standard deviation using n - 1, truncated to ulong. Example: {2, 4, 6} has mean 4
        /// and squared deviations that sum to 8; 8 / 2 = 4, and the square root gives 2. An empty
        /// list returns 0.
        /// </summary>
        private ulong StdDev(List<ulong> List)
        {
            ulong result = 0;
            double a,b;
            
            if (List.Count() < 1)
                return 0;

            double Avg = List.Average(num => Convert.ToInt64(num));
            a = List.Sum(d => Math.Pow(d - Avg, 2));
            // With exactly one sample the divisor is zero.
            b = Math.Sqrt(a / (List.Count() - 1));

            result = (ulong)b;

            return result;
        } // private ulong StdDev(List<ulong> List)
        
        /// <summary>
        /// Fills a fixed layout of 37 rows: column 0 holds the label, 1 and 2 the values for the
        /// two channels, 3 the unit, and 4 and 5 the entry cells for each channel. The row order is
        /// the only link between a row and its data, so inserting a row moves every row after it.
        /// Row tags drive WriteGrid: READ_ONLY, a byte member number for a device write, or a
        /// string key for a local reference value.
        /// </summary>
        public void RefreshGrid(DataGridView Grid)
        {
            int i=0;
            Color TextColor = Color.Black;

            // Adds rows only while there are fewer than 37, so extra rows are kept and existing
            // entry cells are not wiped.
            while (Grid.Rows.Count < 37)
                Grid.Rows.Add();

            //Read Only
            TextColor = Color.Black;

            // The counter i moves one row per block, so the blocks must stay in this order.
            DataGridViewRow r = Grid.Rows[i++];
            r.Cells[0].Value = "Heater Voltage";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].FilteredHeaterVoltage.ToString("F3");
            r.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].FilteredHeaterVoltage.ToString("F3");

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Sensed Volt Counts";
            r.Cells[3].Value = "";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].SensedVoltageCounts.ToString();
            r.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].SensedVoltageCounts.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Terminal Volt Counts";
            r.Cells[3].Value = "";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].TerminalVoltageCounts.ToString();
            r.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].TerminalVoltageCounts.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Terminal Voltage";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].TerminalVoltage.ToString();
            r.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].TerminalVoltage.ToString();

            //Read Write
            r = Grid.Rows[i++];
            r.Cells[0].Value = "Load Voltage Gain";
            r.Cells[3].Value = "V/cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            // Member tags are stored as boxed bytes because the final loop and WriteGrid unbox
            // them with (byte); a tag of any other numeric type would throw InvalidCastException.
            r.Tag = (byte)84;
            r.Cells[1].Value = Cal[0].VGain.ToString();
            r.Cells[2].Value = Cal[1].VGain.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Load Voltage Offset";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;

            r.Tag = (byte)85;
            r.Cells[1].Value = Cal[0].VOffset.ToString("F3");
            r.Cells[2].Value = Cal[1].VOffset.ToString("F3");

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Terminal Voltage Gain";
            r.Cells[3].Value = "V/cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = (byte)80;

            r.Cells[1].Value = Cal[0].VTermGain.ToString();
            r.Cells[2].Value = Cal[1].VTermGain.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Terminal Voltage Offset";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = (byte)81;

            r.Cells[1].Value = Cal[0].VTermOffset.ToString("F3");
            r.Cells[2].Value = Cal[1].VTermOffset.ToString("F3");

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Line Voltage Gain";
            r.Cells[3].Value = "V/cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            // Device member 96 is written through WriteGrid like the other members; ReadResponse
            // also fills VLineOffset from member 97, but no row shows it.
            r.Tag = (byte)96;

            r.Cells[1].Value = Cal[0].VLineGain.ToString();
            r.Cells[2].Value = Cal[1].VLineGain.ToString();


            TextColor = Color.Blue;

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Heater Current";
            r.Cells[3].Value = "A";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].FilteredHeaterCurrent.ToString("F3");
            r.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].FilteredHeaterCurrent.ToString("F3");

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Current Counts";
            r.Cells[3].Value = "";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].CurrentCounts.ToString();
            r.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].CurrentCounts.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Current Gain";
            r.Cells[3].Value = "A/cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = (byte)88;
            r.Cells[1].Value = Cal[0].IGain.ToString();
            r.Cells[2].Value = Cal[1].IGain.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Current Offset";
            r.Cells[3].Value = "A";
            r.DefaultCellStyle.ForeColor = TextColor;

            r.Tag = (byte)89;
            r.Cells[1].Value = Cal[0].IOffset.ToString("F3");
            r.Cells[2].Value = Cal[1].IOffset.ToString("F3");

            TextColor = Color.Brown;
            r = Grid.Rows[i++];
            r.Cells[0].Value = "Manual Power";
            r.Cells[3].Value = "%";
            r.DefaultCellStyle.ForeColor = TextColor;
            // Tag 33 is special-cased in WriteGrid: it goes to the model class (129) rather than
            // the calibration class (211), and it shows the PID's user output with one decimal.
            r.Tag = (byte)33;
            r.Cells[1].Value = Cal[0].ModelPidRef.UserMv.ToString("F1");
            r.Cells[2].Value = Cal[1].ModelPidRef.UserMv.ToString("F1");

            TextColor = Color.Purple;

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Heater Resistance";
            r.Cells[3].Value = "Ohms";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].FilteredHeaterResistance.ToString("F3");
            r.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].FilteredHeaterResistance.ToString("F3");

            TextColor = Color.Green;
            r = Grid.Rows[i++];
            r.Cells[0].Value = "Ave Voltage Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Ave(Cal[0].AveSensedVoltCounts).ToString();
            r.Cells[2].Value = Ave(Cal[1].AveSensedVoltCounts).ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Ave Terminal Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Ave(Cal[0].AveTerminalVoltCounts).ToString();
            r.Cells[2].Value = Ave(Cal[1].AveTerminalVoltCounts).ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Hi Volts";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            // String tags mark values that WriteGrid stores only in the Cal entries and never
            // sends to the device; Calculate uses them as the high and low references.
            r.Tag = "HI_VOLTS";
            r.Cells[1].Value = Cal[0].HiVolts.ToString("F3");
            r.Cells[2].Value = Cal[1].HiVolts.ToString("F3");


            r = Grid.Rows[i++];
            r.Cells[0].Value = "Lo Volts";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = "LO_VOLTS";
            r.Cells[1].Value = Cal[0].LoVolts.ToString("F3");
            r.Cells[2].Value = Cal[1].LoVolts.ToString("F3");


            r = Grid.Rows[i++];
            r.Cells[0].Value = "Hi Term Volts";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = "HI_TERM_VOLTS";
            r.Cells[1].Value = Cal[0].HiTerminalVolts.ToString("F3");
            r.Cells[2].Value = Cal[1].HiTerminalVolts.ToString("F3");

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Lo Term Volts";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = "LO_TERM_VOLTS";
            r.Cells[1].Value = Cal[0].LoTerminalVolts.ToString("F3");
            r.Cells[2].Value = Cal[1].LoTerminalVolts.ToString("F3");


            r = Grid.Rows[i++];
            r.Cells[0].Value = "Load Resistance";
            r.Cells[3].Value = "Ohms";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = "LOAD_RESISTANCE";
            r.Cells[1].Value = Cal[0].LoadResistance.ToString("F3");
            r.Cells[2].Value = Cal[1].LoadResistance.ToString("F3");

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Ave Amp Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            // Averaged inline instead of through Ave, with a guard for an empty list that shows 0.
            if (Cal[0].AveAmpCounts.Count > 0)
            {
                r.Cells[1].Value = Cal[0].AveAmpCounts.Average(num => Convert.ToInt64(num)).ToString("F0");
            }
            else
            {
                r.Cells[1].Value = 0;
            }

            if (Cal[1].AveAmpCounts.Count > 0)
            {
                r.Cells[2].Value = Cal[1].AveAmpCounts.Average(num => Convert.ToInt64(num)).ToString("F0");
            }
            else
            {
                r.Cells[2].Value = 0;
            }

            // Runs as a side effect of refreshing: when LoadResistance is nonzero, it derives the
            // high reference current by Ohm's law, for example 120 V / 24 Ohms = 5 A. When
            // LoadResistance is zero, the previous HiAmps is kept.
            if (Cal[0].LoadResistance != 0)
                Cal[0].HiAmps = Cal[0].HiVolts / Cal[0].LoadResistance;
            
            if (Cal[1].LoadResistance != 0)
                Cal[1].HiAmps = Cal[1].HiVolts / Cal[1].LoadResistance;

            r = Grid.Rows[i++];
            r.Cells[0].Value = "High Amps";
            r.Cells[3].Value = "A";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].HiAmps.ToString("F3");
            r.Cells[2].Value = Cal[1].HiAmps.ToString("F3");

            // Same derivation for the low point, for example 12 V / 24 Ohms = 0.5 A.
            if (Cal[0].LoadResistance != 0)
                Cal[0].LoAmps = Cal[0].LoVolts / Cal[0].LoadResistance;
            
            if (Cal[1].LoadResistance != 0)
                Cal[1].LoAmps = Cal[1].LoVolts / Cal[1].LoadResistance;

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Lo Amps";
            r.Cells[3].Value = "A";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].LoAmps.ToString("F3");
            r.Cells[2].Value = Cal[1].LoAmps.ToString("F3");

            TextColor = Color.Purple;

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Hi Volt Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].HighVoltCounts.ToString();
            r.Cells[2].Value = Cal[1].HighVoltCounts.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Hi Amps Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;

            r.Cells[1].Value = Cal[0].HighAmpsCounts.ToString();
            r.Cells[2].Value = Cal[1].HighAmpsCounts.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Hi VTerm Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].HighTerminalVoltCounts.ToString();
            r.Cells[2].Value = Cal[1].HighTerminalVoltCounts.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Lo Volt Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;

            r.Cells[1].Value = Cal[0].LowVoltCounts.ToString();
            r.Cells[2].Value = Cal[1].LowVoltCounts.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Lo Amps Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;


            r.Cells[1].Value = Cal[0].LowAmpsCounts.ToString();
            r.Cells[2].Value = Cal[1].LowAmpsCounts.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "Lo VTerm Counts";
            r.Cells[3].Value = "cnt";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;

            r.Cells[1].Value = Cal[0].LowTerminalVoltCounts.ToString();
            r.Cells[2].Value = Cal[1].LowTerminalVoltCounts.ToString();

            TextColor = Color.DarkRed;

            r = Grid.Rows[i++];
            r.Cells[0].Value = "V Gain";
            r.Cells[3].Value = "";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].VoltsM.ToString();
            r.Cells[2].Value = Cal[1].VoltsM.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "V Offset";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].VoltsB.ToString();
            r.Cells[2].Value = Cal[1].VoltsB.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "I Gain";
            r.Cells[3].Value = "";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AmpsM.ToString();
            r.Cells[2].Value = Cal[1].AmpsM.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "I Offset";
            r.Cells[3].Value = "A";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].AmpsB.ToString();
            r.Cells[2].Value = Cal[1].AmpsB.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "VTerm Gain";
            r.Cells[3].Value = "";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].TermVoltsM.ToString();
            r.Cells[2].Value = Cal[1].TermVoltsM.ToString();

            r = Grid.Rows[i++];
            r.Cells[0].Value = "VTerm Offset";
            r.Cells[3].Value = "V";
            r.DefaultCellStyle.ForeColor = TextColor;
            r.Tag = READ_ONLY;
            r.Cells[1].Value = Cal[0].TermVoltsB.ToString();
            r.Cells[2].Value = Cal[1].TermVoltsB.ToString();

            // Greys out and locks both entry columns on READ_ONLY rows. Rows with a string or
            // member tag are left as they are, so this loop never unlocks a cell.
            foreach (DataGridViewRow row in Grid.Rows)
            {
                if (row.Tag == null)
                    continue;

                if (row.Tag is string)
                    continue;

                // Safe to unbox here because the string and null tags were skipped above, and
                // every other tag set in this method is a byte.
                if ((byte)row.Tag == READ_ONLY)
                {
                    row.Cells[4].Style.BackColor = Color.LightGray;
                    row.Cells[4].ReadOnly = true;

                    row.Cells[5].Style.BackColor = Color.LightGray;
                    row.Cells[5].ReadOnly = true;
                }
            }   // foreach (DataGridViewRow row in Grid.Rows)
        }   // public void RefreshGrid(DataGridView Grid)
        /// <summary>
        /// Applies the members of a read reply to one channel. The instance is 1-based: instance 1
        /// fills Cal[0] and instance 2 fills Cal[1].
        /// </summary>
        public void ReadResponse(Transaction Trans)
        {
            // Any instance above 8 is ignored before indexing.
            if (Trans.Instance > 8)
                return;

            // Every member not listed below, and members 82, 83, 86 and 87, leaves the channel
            // unchanged.
            CalChannelClass cal = this.Cal[Trans.Instance-1];

            foreach (CmiPoint p in Trans.PointsList)
            {
                switch (p.Member)
                {
                    case 84:
                        cal.VGain = p.FloatValue;
                        break;
                    case 85:
                        cal.VOffset = p.FloatValue;
                        break;
                    case 88:
                        cal.IGain = p.FloatValue;
                        break;
                    case 89:
                        cal.IOffset = p.FloatValue;
                        break;
                    case 80:
                        cal.VTermGain = p.FloatValue;
                        break;
                    case 81:
                        cal.VTermOffset = p.FloatValue;
                        break;
                    case 96:
                        cal.VLineGain=p.FloatValue;
                        break;
                    case 97:
                        cal.VLineOffset = p.FloatValue;
                        break;
                    case 82:
                        break;
                    case 83:
                        break;
                    case 86:
                        break;
                    case 87:
                        break;
                }   // switch (p.Member)
            } // foreach (CmiPoint p in Trans.PointsList)
        }   // public void ReadResponse(Transaction Trans)
        /// <summary>
        /// Reads the entry column for one 0-based channel and acts on each non-empty cell.
        /// String-tagged rows update local reference values; member-tagged rows queue a device
        /// write. Every entry cell that is processed is cleared afterward, whether or not it
        /// parsed.
        /// </summary>
        public void WriteGrid(byte Channel,TransactionManagerClass TransManager, DeviceClass Device, DataGridView Grid)
        {
            float f;
            byte b;
            // Channel 0 maps to column 4 and channel 1 to column 5, matching the layout in
            // RefreshGrid.
            int col = Channel + 4;

            foreach (DataGridViewRow row in Grid.Rows)
            {
                if (row.Tag == null)
                    continue;

                if (row.Tag is string)
                {
                    // An empty string still passes this check; TryParse then fails, no value is
                    // stored, and the cell is cleared as usual.
                    if (row.Cells[col].Value != null)
                    {
                        if (float.TryParse(row.Cells[col].Value.ToString(), out f))
                        {
                            switch ((string)row.Tag)
                            {
                                case "HI_VOLTS":
                                    Cal[Channel].HiVolts = f;
                                    break;
                                case "LO_VOLTS":
                                    Cal[Channel].LoVolts = f;
                                    break;
                                case "HI_TERM_VOLTS":
                                    Cal[Channel].HiTerminalVolts = f;
                                    break;
                                case "LO_TERM_VOLTS":
                                    Cal[Channel].LoTerminalVolts = f;
                                    break;
                                case "LOAD_RESISTANCE":
                                    Cal[Channel].LoadResistance = f;
                                    break;
                            } // switch ((string)row.Tag)
                        }   // if (float.TryParse(row.Cells[col].Value.ToString(), out f))
                        // Clears the entry after it is stored so the same value is not applied
                        // again on the next call; the text colour is reset from column 2.
                        row.Cells[col].Value = "";
                        row.Cells[col].Style.ForeColor = row.Cells[2].Style.ForeColor;
                    }   // if (row.Cells[col].Value != null)
                } // if (row.Tag is string)
                else
                {
                    // The back colour is reset before the value check, so a red mark from an
                    // earlier failed parse is removed on the next call.
                    b = (byte)row.Tag;
                    if (b == READ_ONLY)
                        row.Cells[col].Style.BackColor = Color.LightGray;
                    else
                        row.Cells[col].Style.BackColor = row.Cells[2].Style.BackColor;

                    // Cells that are null or empty are skipped, so only rows the user typed into
                    // produce a transaction.
                    if (row.Cells[col].Value!=null && row.Cells[col].Value.ToString() != "")
                    {
                        if (float.TryParse(row.Cells[col].Value.ToString(), out f))
                        {
                            // Both branches end up on device instance Channel + 1: the model write
                            // receives it directly, and the calibration write adds 1 itself.
                            if ((byte)row.Tag == 33)
                                WriteModelMembers(TransManager, Device, (byte)(Channel + 1), b, f, "Float");
                            else
                            {
                                WriteCalibrationMembers(TransManager, Device, Channel, b, f, "Float");
                            }

                        } // if (float.TryParse(row.Cells[col].Value.ToString(),out f))
                        else
                        {
                            // Marks text that does not parse as a number in red and deselects the
                            // row; nothing is sent for it.
                            row.Cells[col].Style.BackColor = Color.Red;
                            row.Selected = false;

                        } // else

                        // The cell is cleared here even after a failed parse, so the invalid text
                        // itself is not kept.
                        row.Cells[col].Value = "";
                        row.Cells[col].Style.ForeColor = row.Cells[2].Style.ForeColor;
                    } // if (row.Cells[col].Value!=null && row.Cells[col].Value.ToString()!="")
                } // else
            } // foreach (DataGridViewRow row in Grid.Rows)
        }   // public void WriteGrid(byte Channel, TransactionManagerClass TransManager, DeviceClass Device, DataGridView Grid)
        /// <summary>
        /// Builds a single write to class and CoE index 129 for the given 1-based instance and
        /// queues it. The reply goes to WriteModelResponse.
        /// </summary>
        private void WriteModelMembers(TransactionManagerClass TransManager, DeviceClass Device, byte Instance, byte MemberNumber, float Value, string Type)
        {
            Transaction Trans = new Transaction();

            // When there is no device, the method returns quietly and nothing is queued.
            if (Device == null)
                return;

            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 129;
            Trans.ReadCallback = WriteModelResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 129;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;
            // Only "Float" and "Byte" set a value; "Byte" truncates the float, so 2.9 becomes 2.
            // Any other type string leaves both values unset.
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            // The EtherCAT address is filled only when the device has an EtherCAT side, and the
            // Watbus connection only when it has a Watbus side; a device may have either or both.
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            // Uses the first Watbus connection only.
            if (Trans.WatbusDevice != null)
            {
                Trans.Connection = Device.WatbusConnections[0];
            }
            
            TransManager.QueueRequest(Trans);
        } // private void WriteModelMembers(TransactionManagerClass TransManager, DeviceClass Device, byte Instance, byte MemberNumber, float Value, string Type)
        /// <summary>
        /// Empty body, so replies routed here are dropped and a failed write is not reported.
        /// </summary>
        private void WriteModelResponse(Transaction Trans)
        {

        }
        /// <summary>
        /// Same as WriteModelMembers, but for class and CoE index 211, and it takes a 0-based
        /// channel that it converts to a 1-based instance.
        /// </summary>
        private void WriteCalibrationMembers(TransactionManagerClass TransManager, DeviceClass Device, byte Channel, byte MemberNumber, float Value, string Type)
        {
            Transaction Trans = new Transaction();

            if (Device == null)
                return;

            Trans.Command = "WriteSingle";
            // Channel 0 becomes instance 1, which ReadResponse maps back to Cal[0], so writes and
            // reads refer to the same entry.
            Trans.Instance = (byte)(Channel + 1);
            Trans.Class = 211;
            Trans.ReadCallback = WriteModelResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 211;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            if (Trans.WatbusDevice != null)
            {
                Trans.Connection = Device.WatbusConnections[0];
            }

            TransManager.QueueRequest(Trans);
        } // private void WriteCalibrationMembers(TransactionManagerClass TransManager, DeviceClass Device, byte Channel,byte MemberNumber, float Value, string Type)
        /// <summary>
        /// Empty body: it does nothing with the transaction it receives.
        /// </summary>
        private void WriteCalResponse(Transaction Trans)
        {

        }   // private void WriteCalResponse(Transaction Trans)
        /// <summary>
        /// Each call alternates between sending 0x248D and 0x0000 as a UWord to class 1, instance
        /// 1, member 0x0F. Because the state is only tracked locally, a write that fails on the
        /// device still flips the flag.
        /// </summary>
        public void ToggleCalEnable(TransactionManagerClass TransManager, DeviceClass Device)
        {
            Transaction Trans = new Transaction();

            // Returns before the flag is changed, so a missing device does not put the local state
            // out of step with the device.
            if (Device == null)
            {
                MessageBox.Show("No Device to Enable");
                return;
            }

            // The first call after construction sends the enabling value, because
            // CalibrationEnabled starts false.
            if (!CalibrationEnabled)
            {
                Trans.UWordValue = 0x248D;
                CalibrationEnabled = true;
            }
            else
            {
                CalibrationEnabled = false;
                Trans.UWordValue = 0x0000;
            }
            Trans.Command = "WriteSingle";
            Trans.Instance = 1;
            Trans.Class = 1;
            Trans.ReadCallback = WriteModelResponse;
            Trans.Member = 0x0F;
            Trans.CoeIndex = 1;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = "UWord";
            
            Trans.EcatDevice = Device.EtherCATDevice;
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            if (Trans.WatbusDevice != null)
            {
                Trans.Connection = Device.WatbusConnections[0];
            }

            TransManager.QueueRequest(Trans);
        } // public void ToggleCalEnable(TransactionManagerClass TransManager, DeviceClass Device)
        public void TransferLegacyCal(TransactionManagerClass TransManager, DeviceClass Device)
        {
        } // public void TransferLegacyCal(TransactionManagerClass TransManager, DeviceClass Device)

    }   // public class CalibrateClass
}	// namespace Talvevan.IxvaTix
