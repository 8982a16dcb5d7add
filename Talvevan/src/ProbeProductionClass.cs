/*
 * Polls one probe for temperature and LED current, and lets an operator freeze and log the
 * readings. Each tick of the UI timer first plots the values already stored and then queues two
 * ReadSingle transactions. ReadResponse later stores the answers in ProbeInfo, so each plotted
 * point comes from the previous round. CaptureTemp and CaptureCurrent copy the live values at the
 * operator's moment. CaptureAndLog then writes those captured values, not the live ones, to the
 * grid and the file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan.Services
{
    /// <summary>
    /// The latest readings of the probe under test.
    /// </summary>
    public class ProbeInfoClass
    {
        /// <summary>
        /// Set only by ReadResponse, so it stays 0 until the first successful read.
        /// </summary>
        public float Temperature;
        public float LedCurrent;
    }

    /// <summary>
    /// The probe production test page. Start reads, twice a second, the temperature and LED
    /// current of the probe (OpticSense instance 1 of MyDevice) into ProbeInfo and plots them on
    /// MyChart. CaptureTemp and CaptureCurrent keep the current readings, and CaptureAndLog adds a
    /// row with them to MyGrid and appends it to ProbeProduction.csv in the working directory.
    /// </summary>
    public class ProbeProductionClass
    {
        public DataGridView MyGrid;
        public Chart MyChart;
        public TransactionManagerClass TransManagerRef;
        public DeviceClass MyDevice;
        public ProbeInfoClass ProbeInfo = new ProbeInfoClass();

        /// <summary>
        /// A relative path, so the file is created in whatever the working directory is when a row
        /// is logged.
        /// </summary>
        private readonly string LogFile = "ProbeProduction.csv";
        /// <summary>
        /// The header order must match the Values array built in CaptureAndLog, because the grid
        /// and the CSV are filled by position.
        /// </summary>
        private readonly string[] Columns = { "Time", "WorkOrder", "PartNumber", "SerialNumber", "Temperature", "LedCurrent" };

        private Timer PollTimer;
        /// <summary>
        /// These stay 0 until the matching Capture method runs, so a row logged without a capture
        /// shows 0.00 and 0.000.
        /// </summary>
        private float CapturedTemperature;
        private float CapturedCurrent;
        /// <summary>
        /// The X value for both chart series. It advances only on ticks where a chart is set.
        /// </summary>
        private int SampleNumber;

        public void Start()
        {
            // The timer is created once and reused, so calling Start again does not attach a
            // second Tick handler.
            if (PollTimer == null)
            {
                PollTimer = new Timer();
                // 500 ms gives two reads per second.
                PollTimer.Interval = 500;
                PollTimer.Tick += new EventHandler(PollTimer_Tick);
            }
            PollTimer.Enabled = true;
        }

        public void CaptureTemp()
        {
            CapturedTemperature = ProbeInfo.Temperature;
        }

        public void CaptureCurrent()
        {
            CapturedCurrent = ProbeInfo.LedCurrent;
        }

        public void CaptureAndLog(string WorkOrder, string PartNumber, string SerialNumber)
        {
            // Example: a temperature of 21.456 and a current of 0.0125 are written as "21.46" and
            // "0.013".
            string[] Values = { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), WorkOrder, PartNumber, SerialNumber,
                                CapturedTemperature.ToString("F2"), CapturedCurrent.ToString("F3") };
            if (MyGrid != null)
            {
                // Headings are added only when the grid has no columns yet.
                if (MyGrid.Columns.Count == 0)
                {
                    foreach (string Heading in Columns)
                        MyGrid.Columns.Add(Heading, Heading);
                }
                // If the grid already has fewer than six columns, no row is added, but the CSV
                // line is still written.
                if (MyGrid.Columns.Count >= Values.Length)
                    MyGrid.Rows.Add(Values);
            }
            // The header row is written only when the file does not exist yet.
            if (!File.Exists(LogFile))
                File.AppendAllText(LogFile, string.Join(",", Columns) + Environment.NewLine);
            File.AppendAllText(LogFile, string.Join(",", Values) + Environment.NewLine);
        }

        private void PollTimer_Tick(object sender, EventArgs e)
        {
            if (MyChart != null)
            {
                SampleNumber++;
                // The chart is set up on first use: one area and two line series. The LED current
                // goes on the secondary Y axis so it gets its own scale.
                if (MyChart.ChartAreas.Count == 0)
                    MyChart.ChartAreas.Add(new ChartArea());
                while (MyChart.Series.Count < 2)
                {
                    Series Plot = new Series();
                    Plot.ChartType = SeriesChartType.Line;
                    MyChart.Series.Add(Plot);
                }
                MyChart.Series[1].YAxisType = AxisType.Secondary;
                // This plots the values held before this tick's reads, so fresh answers appear on
                // the next tick.
                MyChart.Series[0].Points.AddXY(SampleNumber, ProbeInfo.Temperature);
                MyChart.Series[1].Points.AddXY(SampleNumber, ProbeInfo.LedCurrent);
            }
            Read(Protocol.OpticSenseMembers.Temperature);
            Read(Protocol.OpticSenseMembers.LedCurrent);
        }

        private void Read(byte Member)
        {
            // With no device, no transaction manager or no connection, the read is skipped and
            // ProbeInfo keeps its last values.
            if (MyDevice == null || TransManagerRef == null || MyDevice.WatbusConnections.Count == 0)
                return;
            Transaction Trans = new Transaction();
            Trans.Command = "ReadSingle";
            Trans.Device = MyDevice;
            Trans.Address = MyDevice.DeviceInfo.Zone;
            Trans.WatbusDevice = MyDevice.WatbusDevice;
            // Always the device's first connection.
            Trans.Connection = MyDevice.WatbusConnections[0];
            Trans.Class = Protocol.Classes.OpticSense;
            Trans.Member = Member;
            Trans.Instance = 1;
            Trans.ReadCallback = new Callback(ReadResponse);
            TransManagerRef.QueueRequest(Trans);
        }

        private void ReadResponse(Transaction Trans)
        {
            // A failed or empty answer leaves the previous reading in place.
            if (Trans.State != "Success" || Trans.PointsList == null || Trans.PointsList.Count == 0)
                return;
            // The member id on the returned transaction tells which reading the value belongs to.
            if (Trans.Member == Protocol.OpticSenseMembers.Temperature)
                ProbeInfo.Temperature = Trans.PointsList[0].FloatValue;
            else if (Trans.Member == Protocol.OpticSenseMembers.LedCurrent)
                ProbeInfo.LedCurrent = Trans.PointsList[0].FloatValue;
        }
    }
}
