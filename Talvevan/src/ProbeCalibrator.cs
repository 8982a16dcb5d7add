using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan
{
    /// <summary>
    /// The optical-probe calibration page. While started it reads, twice a second, the decay time
    /// and temperature of the optic channel chosen in comboOpticChannel (instance = channel) from
    /// the OpticSense class of MyDevice, plots them on DecayTimeChart and ProbeReadingChart, and
    /// shows the decay time average since RestartAverage in AveTextBox (and the last reading in
    /// CurrentValueTextBox when there is one). The reads are answered on the dispatcher thread;
    /// the readings are put on the page by the timer, on the UI thread.
    /// WriteTablesToDevice writes the calibration tables and the probe offsets; SaveTables
    /// commits them to the probe's non-volatile memory.
    /// </summary>
    public class ProbeCalibrator
    {
        /// <summary>
        /// Each table grid has three columns: point, decay time, temperature. Table t goes to
        /// instance t+1 of the Calibration class (211): row r's decay time to member 2r+1 and its
        /// temperature to member 2r+2.
        /// </summary>
        public List<DataGridView> MyCalTableGrids = new List<DataGridView>();
        /// <summary>
        /// One row per optic channel: channel, offset. Row r's offset goes to the FactoryOffset
        /// of OpticSense instance r+1.
        /// </summary>
        public DataGridView MyOffsetGrid;
        public Chart DecayTimeChart;
        public Chart ProbeReadingChart;
        public ComboBox comboOpticChannel;
        public TransactionManagerClass TransManagerRef;
        public TextBox AveTextBox;
        public TextBox CurrentValueTextBox;
        public DeviceClass MyDevice;

        private const int TableRows = 16;
        private const int OpticChannels = 16;

        private Timer PollTimer;
        private readonly object ReadingLock = new object();
        private float DecayTime;
        private float Temperature;
        private bool NewDecayTime;
        private bool NewTemperature;
        private double DecaySum;
        private int DecayCount;
        private int SampleNumber;

        /// <summary>
        /// Starts the average again and clears the decay time plot.
        /// </summary>
        public void RestartAverage()
        {
            DecaySum = 0;
            DecayCount = 0;
            if (AveTextBox != null)
                AveTextBox.Text = "";
            if (DecayTimeChart != null)
                PlotSeries(DecayTimeChart).Points.Clear();
        }

        public void Start()
        {
            SetUpPage();
            if (PollTimer == null)
            {
                PollTimer = new Timer();
                PollTimer.Interval = 500;
                PollTimer.Tick += new EventHandler(PollTimer_Tick);
            }
            PollTimer.Enabled = true;
        }

        public void Stop()
        {
            if (PollTimer != null)
                PollTimer.Enabled = false;
        }

        public void WriteTablesToDevice()
        {
            for (int Table = 0; Table < MyCalTableGrids.Count; Table++)
            {
                foreach (DataGridViewRow Row in MyCalTableGrids[Table].Rows)
                {
                    if (Row.IsNewRow || Row.Cells.Count < 3)
                        continue;
                    byte Member = (byte)(2 * Row.Index + 1);
                    WriteFloat(Protocol.Classes.Calibration, Member, (byte)(Table + 1), Row.Cells[1].Value);
                    WriteFloat(Protocol.Classes.Calibration, (byte)(Member + 1), (byte)(Table + 1), Row.Cells[2].Value);
                }
            }
            if (MyOffsetGrid == null)
                return;
            foreach (DataGridViewRow Row in MyOffsetGrid.Rows)
            {
                if (Row.IsNewRow || Row.Cells.Count < 2)
                    continue;
                WriteFloat(Protocol.Classes.OpticSense, Protocol.OpticSenseMembers.FactoryOffset, (byte)(Row.Index + 1), Row.Cells[1].Value);
            }
        }

        public void SaveTables()
        {
            if (MyDevice != null)
                MyDevice.SendSaveNonVolatile();
        }

        /// <summary>
        /// Gives the grids their columns and rows and the combo box its channels, where the page
        /// does not have them yet.
        /// </summary>
        private void SetUpPage()
        {
            foreach (DataGridView Grid in MyCalTableGrids)
            {
                if (Grid.Columns.Count == 0)
                {
                    Grid.Columns.Add("Point", "Point");
                    Grid.Columns.Add("DecayTime", "Decay time");
                    Grid.Columns.Add("Temperature", "Temperature");
                }
                if (Grid.Columns.Count >= 3 && Grid.Rows.Count <= 1)
                {
                    Grid.AllowUserToAddRows = false;
                    for (int Point = 1; Point <= TableRows; Point++)
                        Grid.Rows.Add(Point.ToString(), "0", "0");
                }
            }
            if (MyOffsetGrid != null)
            {
                if (MyOffsetGrid.Columns.Count == 0)
                {
                    MyOffsetGrid.Columns.Add("Channel", "Channel");
                    MyOffsetGrid.Columns.Add("Offset", "Offset");
                }
                if (MyOffsetGrid.Columns.Count >= 2 && MyOffsetGrid.Rows.Count <= 1)
                {
                    MyOffsetGrid.AllowUserToAddRows = false;
                    for (int Channel = 1; Channel <= OpticChannels; Channel++)
                        MyOffsetGrid.Rows.Add(Channel.ToString(), "0");
                }
            }
            if (comboOpticChannel != null && comboOpticChannel.Items.Count == 0)
            {
                for (int Channel = 1; Channel <= OpticChannels; Channel++)
                    comboOpticChannel.Items.Add(Channel.ToString());
                comboOpticChannel.SelectedIndex = 0;
            }
        }

        private byte Channel()
        {
            if (comboOpticChannel == null || comboOpticChannel.SelectedIndex < 0)
                return 1;
            return (byte)(comboOpticChannel.SelectedIndex + 1);
        }

        private void PollTimer_Tick(object sender, EventArgs e)
        {
            ShowReadings();
            Read(Protocol.OpticSenseMembers.DecayTime);
            Read(Protocol.OpticSenseMembers.Temperature);
        }

        private void ShowReadings()
        {
            float Decay;
            float Temp;
            bool HaveDecay;
            bool HaveTemp;
            lock (ReadingLock)
            {
                Decay = DecayTime;
                Temp = Temperature;
                HaveDecay = NewDecayTime;
                HaveTemp = NewTemperature;
                NewDecayTime = false;
                NewTemperature = false;
            }
            if (!HaveDecay && !HaveTemp)
                return;
            SampleNumber++;
            if (HaveDecay)
            {
                DecaySum += Decay;
                DecayCount++;
                if (AveTextBox != null)
                    AveTextBox.Text = (DecaySum / DecayCount).ToString("F3");
                if (CurrentValueTextBox != null)
                    CurrentValueTextBox.Text = Decay.ToString("F3");
                if (DecayTimeChart != null)
                    PlotSeries(DecayTimeChart).Points.AddXY(SampleNumber, Decay);
            }
            if (HaveTemp && ProbeReadingChart != null)
                PlotSeries(ProbeReadingChart).Points.AddXY(SampleNumber, Temp);
        }

        private static Series PlotSeries(Chart MyChart)
        {
            if (MyChart.ChartAreas.Count == 0)
                MyChart.ChartAreas.Add(new ChartArea());
            if (MyChart.Series.Count == 0)
            {
                Series Plot = new Series();
                Plot.ChartType = SeriesChartType.Line;
                MyChart.Series.Add(Plot);
            }
            return MyChart.Series[0];
        }

        private Transaction NewTransaction(byte Class, byte Member, byte Instance)
        {
            if (MyDevice == null || TransManagerRef == null || MyDevice.WatbusConnections.Count == 0)
                return null;
            Transaction Trans = new Transaction();
            Trans.Device = MyDevice;
            Trans.Address = MyDevice.DeviceInfo.Zone;
            Trans.WatbusDevice = MyDevice.WatbusDevice;
            Trans.Connection = MyDevice.WatbusConnections[0];
            Trans.Class = Class;
            Trans.Member = Member;
            Trans.Instance = Instance;
            return Trans;
        }

        private void Read(byte Member)
        {
            Transaction Trans = NewTransaction(Protocol.Classes.OpticSense, Member, Channel());
            if (Trans == null)
                return;
            Trans.Command = "ReadSingle";
            Trans.ReadCallback = new Callback(ReadResponse);
            TransManagerRef.QueueRequest(Trans);
        }

        private void ReadResponse(Transaction Trans)
        {
            if (Trans.State != "Success" || Trans.PointsList == null || Trans.PointsList.Count == 0)
                return;
            lock (ReadingLock)
            {
                if (Trans.Member == Protocol.OpticSenseMembers.DecayTime)
                {
                    DecayTime = Trans.PointsList[0].FloatValue;
                    NewDecayTime = true;
                }
                else if (Trans.Member == Protocol.OpticSenseMembers.Temperature)
                {
                    Temperature = Trans.PointsList[0].FloatValue;
                    NewTemperature = true;
                }
            }
        }

        /// <summary>
        /// Cells that are empty or do not hold a number are not written.
        /// </summary>
        private void WriteFloat(byte Class, byte Member, byte Instance, object CellValue)
        {
            float Value;
            if (CellValue == null || !float.TryParse(CellValue.ToString(), out Value))
                return;
            Transaction Trans = NewTransaction(Class, Member, Instance);
            if (Trans == null)
                return;
            Trans.Command = "WriteSingle";
            Trans.DataType = "Float";
            Trans.FloatValue = Value;
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);
        }
    }
}
