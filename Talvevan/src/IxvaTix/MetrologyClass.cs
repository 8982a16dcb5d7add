/*
 * Keeps a table of 48 sensor definitions (name, source, zone, instance, group), loaded from
 * MetrologySensors.csv or built from defaults, and writes it back to that file when the object is
 * finalized. Each RefreshGrid call batches read requests per zone into transactions queued on the
 * matching device's transaction manager, and ReadRandomResponse stores the returned values and
 * error codes in the matching sensors. Sensors are then gathered by group number into average,
 * standard deviation, max and min, shown in two grids and, after a short holdoff, charted as one
 * line per group. WriteChanges applies edits typed into the grid, and the Chart methods step the
 * axis limits by amounts scaled to the current range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Talvevan.MelreNor.Watbus;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan.IxvaTix
{
    public class MetrologyClass
    {
        const byte READ_ONLY = 0xff;
        /// <summary>
        /// Size of the sensor table; the constructor pads to it, RefreshGrid shows this many rows
        /// and reads this many entries from MetrologySensors.
        /// </summary>
        const int NumberMetrologySensors = 48;
        public DataGridView Grid;
        public DataGridView MetricsGrid;
        public Chart Chart;
        /// <summary>
        /// Counts down once per ReadRandomResponse call, not by time; RefreshMetricsGrid charts a
        /// point only once it reaches zero, so the first four responses never reach the chart.
        /// </summary>
        int GotDataHoldOff = 4;     //Number of seconds to wait before logging data, let's values settle down.
        /// <summary>
        /// RefreshGrid reads entries 0 and 1, so at least two must be present before it runs.
        /// </summary>
        public List<ModelPidClass> ModelPid; //panel of pages
        public AtsClass Ats;
        /// <summary>
        /// Only used to supply the first Watbus connection when a target device has a Watbus side.
        /// </summary>
        public DeviceClass Device;
        public List<DeviceClass> AllDevices;
        /// <summary>
        /// Overwritten by ReadRandom with the transaction manager of whichever device owns the zone
        /// being read.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Position in this list equals the row index in Grid, which RefreshGrid and WriteChanges
        /// both rely on.
        /// </summary>
        public List<MetrologySensorClass> MetrologySensors;
        /// <summary>
        /// Rebuilt from scratch by every GenerateMetrics call and kept sorted by group number.
        /// </summary>
        public List<GroupClass> Groups;

        public MetrologyClass()
        {
            MetrologySensors = new List<MetrologySensorClass>();
            Groups = new List<GroupClass>();
            if (File.Exists("MetrologySensors.csv"))
            {
                string header, line;
                string[] tokens;
                // The first line is a header and is skipped; each later line becomes one sensor in
                // file order.
                StreamReader sr = new StreamReader("MetrologySensors.csv");
                header = sr.ReadLine();
                int j = 0;
                while (sr.EndOfStream == false)
                {
                    line = sr.ReadLine();
                    MetrologySensorClass ps;
                    ps = new MetrologySensorClass();
                    tokens = line.Split(',');
                    // Short lines are padded with ",0" until there are five fields, so "Foo,142"
                    // becomes "Foo,142,0,0,0" and gets zone, instance and group 0; a non-numeric
                    // field makes Parse throw.
                    while (tokens.Length < 5) { line += ",0"; tokens = line.Split(','); }
                    ps.Name = tokens[0];
                    ps.Source = ushort.Parse(tokens[1]);
                    ps.Zone = byte.Parse(tokens[2]);
                    ps.Instance = byte.Parse(tokens[3]);
                    ps.Group = byte.Parse(tokens[4]);
                    j++;
                    MetrologySensors.Add(ps);
                }
                // If the file held fewer than 48 rows, the rest are filled with TC Sensor entries
                // at zone 0 and instance 0, which PollSensors skips.
                while (MetrologySensors.Count < NumberMetrologySensors)
                {
                    MetrologySensorClass ps;
                    ps = new MetrologySensorClass();
                    ps.Source = 0x8E;
                    ps.Name = "Sensor" + (MetrologySensors.Count + 1);
                    MetrologySensors.Add(ps);
                    ps.Zone = 0;
                    ps.Instance = 0;
                }
            }
            else
            {
            // Default layout: sensors 1-16 go to zone 2 instances 1-16, sensors 17-32 to zone 3
            // instances 1-16, sensor 33 to zone 4 instance 1, and sensors 34-39 to zone 5
            // instances 1-6.
            for (int i = 0; i < NumberMetrologySensors; i++)
            {
                //start with default sensors, 48 of them.
                MetrologySensorClass ps;
                ps = new MetrologySensorClass();
                ps.Source = 0x8E;
                ps.Name = "Sensor" + (i + 1);
                if (i < 16)
                {
                    ps.Zone = 2;        // zone numbes start at zero on the talvevan processors, but the printed labels start at one.
                    ps.Instance = (byte)(i + 1); //feed this sensor to instance 1
                }
                else if (i < 32)
                {
                    ps.Zone = 3;        //odd rows - zone 4 dz
                    // For i = 16 this gives instance 1 and for i = 31 instance 16, so the second
                    // block repeats the first block's instance numbers in another zone.
                    ps.Instance = (byte)(i - 15);
                }
                else if (i < 33)
                {
                    ps.Zone = 4;        //odd rows - fm zone 5
                    ps.Instance = (byte)(i - 31);

                }
                else if (i < 39)
                {
                    ps.Source = 0x8e;       //column 5 - use DZ
                    ps.Zone = 5;      //last column, power supply zone
                    ps.Instance = (byte)(i - 32);
                }
                // Sensors 40 to 48 match no branch and keep the zone and instance a new
                // MetrologySensorClass starts with.
                MetrologySensors.Add(ps);
            }
            }
        }

        ~MetrologyClass()
        {
            // Saves the table in the same five-column order the constructor parses, so edits made
            // in the grid and through WriteChanges survive to the next run.
            StreamWriter sw = new StreamWriter("MetrologySensors.csv");
            sw.WriteLine("SensorName,Source,Zone,Instance, Group");
            foreach (MetrologySensorClass ps in MetrologySensors) { sw.WriteLine(ps.Name + "," + ps.Source.ToString() + "," + ps.Zone.ToString() + "," + ps.Instance.ToString() + "," + ps.Group.ToString()); }
            sw.Close();
        }

        /// <summary>
        /// Runs one refresh cycle: queue sensor reads, rebuild group statistics, update the metrics
        /// grid and chart, then redraw the 48 sensor rows from the values the sensors currently
        /// hold.
        /// </summary>
        public void RefreshGrid()
        {
            int j = 0;
            Color RowColor = Color.Black;
            DataGridViewRow row;
            Font MyFont = new Font("Arial", 12);
            ModelPidClass Pid1 = ModelPid[0];
            ModelPidClass Pid2 = ModelPid[1];
            DataGridViewCellStyle boldStyle = new DataGridViewCellStyle();
            boldStyle.Font = new Font("Arial", 12);
            boldStyle.Font = new Font(boldStyle.Font, FontStyle.Bold);

            // The displayed values are those already stored by ReadRandomResponse; PollSensors
            // only queues new reads for that callback to store.
            PollSensors();
            GenerateMetrics();
            RefreshMetricsGrid();
            while (this.Grid.Rows.Count < NumberMetrologySensors * 3 / 2) this.Grid.Rows.Add();

            RowColor = Color.Black;
            for (int j1 = 0; j1 < NumberMetrologySensors; j1++)
            {
                MetrologySensorClass ps = MetrologySensors[j1];
                // Bus 1 is passed so GetModuleName always searches AllDevices for the sensor's
                // zone.
                ps.DeviceModel = GetModuleName(1, MetrologySensors[j1].Zone);
                // Row text colour marks the group, so sensors in one group share a colour; groups
                // above 6 fall back to black like group 0.
                switch (ps.Group)
                {
                    case 0: { RowColor = Color.Black; break; }
                    case 1: { RowColor = Color.Purple; break; }
                    case 2: { RowColor = Color.DarkRed; break; }
                    case 3: { RowColor = Color.Blue; break; }
                    case 4: { RowColor = Color.Green; break; }
                    case 5: { RowColor = Color.BlueViolet; break; }
                    case 6: { RowColor = Color.CornflowerBlue; break; }
                    default: { RowColor = Color.Black; break; }
                }
                row = this.Grid.Rows[j++];
                row.Cells[0].Tag = "Float";
                row.DefaultCellStyle.ForeColor = RowColor;
                row.Tag = 0;
                row.Cells[MetrologyCol.SensorNumber].Value = (j1 + 1).ToString();
                // An empty name cell is seeded from the sensor; after that the grid wins, so a
                // name typed into the cell is copied into the sensor and later saved to the CSV.
                if (row.Cells[MetrologyCol.SensorName].Value == null)
                    row.Cells[MetrologyCol.SensorName].Value = ps.Name;
                else
                    ps.Name = row.Cells[MetrologyCol.SensorName].Value.ToString();
                // The reading is shown only when the error code is 0x3d, which ErrorToString
                // labels "None"; any other code shows dashes.
                if (ps.SensorError == 0x3d)
                    row.Cells[MetrologyCol.Value].Value = ps.SensorValue.ToString("F2");
                else
                    row.Cells[MetrologyCol.Value].Value = "---";
                row.Cells[MetrologyCol.Error].Value = ErrorToString(ps.SensorError);
                row.Cells[MetrologyCol.Group].Value = ps.Group;
                row.Cells[MetrologyCol.Source].Value = SourceToString(ps.Source);
                row.Cells[MetrologyCol.Zone].Value = ps.Zone.ToString();
                row.Cells[MetrologyCol.Instance].Value = ps.Instance.ToString();
                row.Cells[MetrologyCol.RemoteDevice].Value = ps.DeviceModel;

                // The combo box is built once per row and then left in place so a pending choice
                // is not reset on each refresh.
                if (!(row.Cells[MetrologyCol.NewSource] is DataGridViewComboBoxCell))
                {
                    DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                    List<ushort> SourceTokens = new List<ushort>();
                    cell.Items.Add("TC Sensor"); SourceTokens.Add(0x8e);
                    cell.Items.Add("Math"); SourceTokens.Add(0xf0);
                    cell.Items.Add("Pv Math"); SourceTokens.Add(0xf1);
                    // The Tag list runs parallel to Items, so the item at index k stands for the
                    // source token at index k.
                    cell.Tag = SourceTokens;
                    row.Cells[MetrologyCol.NewSource] = cell;
                    // The tooltip gives the same tokens in decimal: 0x8e is 142, 0xf0 is 240, 0xf1
                    // is 241.
                    row.Cells[MetrologyCol.NewSource].ToolTipText = "142 = TC Analog Input (TC,RTD, Optical...)\r\n240 = Math\r\n241 = PV Math\r\n";
                }

            }
        }

        public void RefreshMetricsGrid()
        {
            int j = 0;
            Color RowColor = Color.Black;

            // With no groups, the metrics grid and chart are left untouched.
            if (Groups.Count < 1) return;
            DataGridViewRow row;
            DataGridViewCellStyle boldStyle = new DataGridViewCellStyle();
            boldStyle.Font = new Font("Arial", 12);
            boldStyle.Font = new Font(boldStyle.Font, FontStyle.Bold);

            while (this.MetricsGrid.Rows.Count < Groups.Count) this.MetricsGrid.Rows.Add();
            while (this.MetricsGrid.Rows.Count > Groups.Count) this.MetricsGrid.Rows.RemoveAt(Groups.Count);


            // Series are added until there is one per group but never removed, so extra series
            // keep their old points when groups disappear.
            while (Chart.Series.Count < Groups.Count)
            {
                Series ChartSeries = new Series();
                ChartSeries.ChartType = SeriesChartType.FastLine;
                Chart.Series.Add(ChartSeries);
            }

            string TimeStamp;
            foreach (GroupClass gr in Groups)
            {
                row = MetricsGrid.Rows[j];
                row.Cells[0].Value = gr.Number;
                row.Cells[1].Value = (gr.Ave).ToString("F2");
                row.Cells[2].Value = (gr.StdDev).ToString("F3");
                row.Cells[3].Value = gr.Max.ToString("F2");
                row.Cells[4].Value = gr.Min.ToString("F2");
                j++;
                TimeStamp = DateTime.Now.ToString("HH:mm:ss");
                if (GotDataHoldOff == 0)
                {
                    // Series index j-1 is the group's position in the sorted Groups list, so a
                    // group's line can move to another series if a lower-numbered group appears or
                    // goes away.
                    Chart.Series[j - 1].Points.AddXY(TimeStamp, gr.Ave);
                }
            }
        }

        /// <summary>
        /// Builds read requests for each sensor with nonzero zone and instance, two per sensor: one
        /// for the value and one for the error code.
        /// </summary>
        void PollSensors()
        {
            List<Cmi> RandomRequestList = new List<Cmi>();
            List<AttributeId> RandomAttributesList = new List<AttributeId>();

            RandomAttributesList.Add(AttributeId.PidImmediateReadValue);
            // Requests are batched per zone, starting from the first sensor's zone.
            byte Zone = MetrologySensors[0].Zone;
            foreach (MetrologySensorClass ps in MetrologySensors)
            {
                if (ps.Zone > 0 && ps.Instance > 0)
                {
            // A batch is sent when the zone changes or when it already holds more than 16
            // requests; since each sensor adds two, a batch holds at most 18 requests, or nine
            // sensors.
            if (Zone != ps.Zone || RandomRequestList.Count > 16)
            {
                ReadRandom(Zone, RandomRequestList, RandomAttributesList);
                RandomRequestList = new List<Cmi>();
                Zone = ps.Zone;
            }
            Cmi cmi;
            cmi = new Cmi();
            cmi.InstanceId = ps.Instance;
            // Value request: Math reads class 25 and PV Math class 26, while TC Sensor and any
            // other source read class 4; each uses member 22.
            if (ps.Source == 0xf0) { cmi.ClassId = 25; cmi.MemberId = 22; }
            else if (ps.Source == 0xf1) { cmi.ClassId = 26; cmi.MemberId = 22; }
            else if (ps.Source == 0x8E) { cmi.ClassId = 4; cmi.MemberId = 22; }
            else { cmi.ClassId = 4; cmi.MemberId = 22; }

            // Stored so FindSensor can later match the response point back to this sensor.
            ps.ClassId = (byte)cmi.ClassId;
            ps.MemberId = (byte)cmi.MemberId;
            RandomRequestList.Add(cmi);

            cmi = new Cmi();
            cmi.InstanceId = ps.Instance;
            // Error request: member 23 for Math and PV Math, member 2 for TC Sensor; any other
            // source asks class 4 member 22 again, so only its value is updated and SensorError
            // keeps its earlier value.
            if (ps.Source == 0xf0) { cmi.ClassId = 25; cmi.MemberId = 23; }
            else if (ps.Source == 0xf1) { cmi.ClassId = 26; cmi.MemberId = 23; }
            else if (ps.Source == 0x8E) { cmi.ClassId = 4; cmi.MemberId = 2; }
            else { cmi.ClassId = 4; cmi.MemberId = 22; }
            ps.ErrorMemberId = (byte)cmi.MemberId;
            RandomRequestList.Add(cmi);
        }
    }
            // Sends the last partial batch; with no eligible sensors nothing is sent.
            if (RandomRequestList.Count > 0) ReadRandom(Zone, RandomRequestList, RandomAttributesList);
        }

        /// <summary>
        /// Collects the latest value of each sensor with a nonzero group and computes per-group
        /// average, max, min and standard deviation; group 0 means the sensor belongs to no group.
        /// </summary>
        void GenerateMetrics()
        {
            Groups.Clear();
            foreach (MetrologySensorClass Sensor in MetrologySensors)
            {

                if (Sensor.Group == 0) continue;
                GroupClass g = Groups.Find(gr => gr.Number == Sensor.Group);
                if (g == null)
                {
                    g = new GroupClass();
                    g.Number = Sensor.Group;
                    Groups.Add(g);
                }
                // Values are added whatever the sensor's error state, so a sensor showing dashes
                // still counts toward its group.
                g.Values.Add(Sensor.SensorValue);
            }
            // A group exists only after a value was added, so each group has at least one value
            // when Average, Max and Min run.
            foreach (GroupClass g in Groups)
            {
                g.Ave = g.Values.Average();
                g.Max = g.Values.Max();
                g.Min = g.Values.Min();
                g.StdDev = StdDev(g.Values);
            }
            // Groups are created in the order their numbers first appear; for sensors in groups 3,
            // 1, 3 the list is [3, 1] and the sort turns it into [1, 3].
            bool unsorted = true;

            //bubble sort to put groups ascending order.  yeah i should have done this earlier.
            while (unsorted)
            {
                unsorted = false;
                for (int i = 0; i < Groups.Count - 1; i++)
                {
                    if (Groups[i].Number > Groups[i + 1].Number)
                    {
                        GroupClass t = Groups[i];
                        Groups[i] = Groups[i + 1];
                        Groups[i + 1] = t;
                        unsorted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sample standard deviation dividing by n-1; for 1, 2, 3 the mean is 2, the squared
        /// deviations sum to 2, 2/2 = 1, and the result is 1.
        /// </summary>
        float StdDev(List<float> Values)
        {
            float vsum = 0;
            float mean = Values.Average();
            // One value gives 0 here instead of a division by zero in the n-1 step.
            if (Values.Count < 2) return 0;
            foreach (float v in Values)
            {
                vsum += (float)Math.Pow((v - mean), 2);
            }
            vsum /= (Values.Count - 1);
            vsum = (float)Math.Sqrt(vsum);
            return vsum;
        }

        /// <summary>
        /// Wraps one batch in a ReadRandom transaction for the device that owns the zone and queues
        /// it; the response arrives through ReadRandomResponse.
        /// </summary>
        void ReadRandom(byte Zone,
                            List<Cmi> RequestList,
                            List<AttributeId> AttributeList)
        {
            Transaction tr = new Transaction();
            DeviceClass trdevice = FindDevice(Zone);

            // If no device in AllDevices has this zone, the batch is dropped and its sensors keep
            // their old values.
            if (trdevice == null) return;

            TransManagerRef = trdevice.TransManagerRef;

            tr.Command = "ReadRandom";
            tr.ReadRandomRequestList = RequestList;
            tr.ReadRandomAttributesList = AttributeList;
            tr.ReadCallback = new Callback(ReadRandomResponse);
            tr.CoeIndex = 0;
            tr.Device = trdevice;
            // The device's zone is stored as the transaction address, which ReadRandomResponse
            // uses as the zone when matching sensors.
            tr.Address = trdevice.DeviceInfo.Zone;
            tr.EcatDevice = trdevice.EtherCATDevice;
            if (tr.EcatDevice != null) tr.EcatAddress = trdevice.EtherCATDevice.FixedAddress;
            tr.WatbusDevice = trdevice.WatbusDevice;
            // Only a Watbus-side device needs a connection, taken from the first connection of
            // Device, so Device must be set in that case.
            if ((object)tr.WatbusDevice != null) {
                tr.Connection = this.Device.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(tr);
        }

        /// <summary>
        /// Copies each returned point into the sensor with the same zone, class, instance and
        /// either its value or error member; points that match no sensor are ignored.
        /// </summary>
        void ReadRandomResponse(Transaction Trans)
        {
            if (Trans == null) return;
            if (Trans.PointsList == null) return;
            foreach (CmiPoint cmipoint in Trans.PointsList)
            {
                MetrologySensorClass ps = FindSensor(Trans.Address, cmipoint.Class, cmipoint.Member, cmipoint.Instance);
                if (ps != null)
                {
                    switch (cmipoint.Class)
                    {
                        case 4:
                            {
                                switch (cmipoint.Member)
                                {
                                    // For class 4, member 22 carries the float reading and member
                                    // 2 the error code, matching what PollSensors requested for TC
                                    // Sensor.
                                    case 22: ps.SensorValue = cmipoint.FloatValue; break;
                                    case 2: ps.SensorError = cmipoint.UInt16Value; break;
                                }
                                break;
                            }
                        case 25:
                        case 26:
                            {
                                switch (cmipoint.Member)
                                {
                                    case 22: ps.SensorValue = cmipoint.FloatValue; break;
                                    // Math and PV Math use member 23 for their error code instead
                                    // of member 2.
                                    case 23: ps.SensorError = cmipoint.UInt16Value; break;
                                }
                                break;
                            }
                        default: { break; }
                    }
                }
            }
            // Counted only for responses with a non-null points list, since earlier returns skip
            // it.
            if (GotDataHoldOff > 0) GotDataHoldOff--;
        }

        /// <summary>
        /// Returns the name of the first sensor with the given zone, class 4 and instance, or null;
        /// ClassId is set by PollSensors, so sensors not yet polled may not match.
        /// </summary>
        public string GetSensorName(byte Zone, byte Instance, ushort Item)
        {
            byte ClassId;
            if (Item == 0x8E) ClassId = 4;
            else ClassId = 4;

            foreach (MetrologySensorClass ps in MetrologySensors)
            {
                if (ps.Zone == Zone && ps.ClassId == ClassId && ps.Instance == Instance)
                    return ps.Name;
            }
            return null;
        }

        /// <summary>
        /// Either member id matches, so both the value and error points of one read resolve to the
        /// same sensor; if several sensors share zone, class and instance, the first in the list
        /// gets every update.
        /// </summary>
        MetrologySensorClass FindSensor(byte Zone, byte ClassId, byte MemberId, byte Instance)
        {
            foreach (MetrologySensorClass ps in MetrologySensors)
            {
                if (ps.Zone == Zone
                    && ps.ClassId == ClassId
                    && (ps.MemberId == MemberId || ps.ErrorMemberId == MemberId)
                    && ps.Instance == Instance)
                    return ps;
            }
            return null;
        }

        /// <summary>
        /// Applies the group, zone and instance typed into the new-value columns to the sensor of
        /// the same row index.
        /// </summary>
        public void WriteChanges()
        {
            byte o;

            foreach (DataGridViewRow row in this.Grid.Rows)
            {
                // Grid has more rows than sensors; extra rows have no sensor to update.
                if (row.Index >= MetrologySensors.Count) continue;
                if (row.Cells[MetrologyCol.NewGroup].Value != null
                    && row.Cells[MetrologyCol.NewGroup].Value.ToString() != "")
                {
                    // A value that does not parse as a byte, such as "300" or "abc", is left in
                    // the cell and the sensor is unchanged; a parsed value is applied and the cell
                    // cleared.
                    if (byte.TryParse(row.Cells[MetrologyCol.NewGroup].Value.ToString(), out o))
                    {
                        MetrologySensors[row.Index].Group = o;
                        row.Cells[MetrologyCol.NewGroup].Value = "";

                    }
                }
                if (row.Cells[MetrologyCol.NewZone].Value != null
                    && row.Cells[MetrologyCol.NewZone].Value.ToString() != "")
                {
                    if (byte.TryParse(row.Cells[MetrologyCol.NewZone].Value.ToString(), out o))
                    {
                        MetrologySensors[row.Index].Zone = o;
                        row.Cells[MetrologyCol.NewZone].Value = "";
                    }
                }
                if (row.Cells[MetrologyCol.NewInstance].Value != null
                    && row.Cells[MetrologyCol.NewInstance].Value.ToString() != "")
                {
                    if (byte.TryParse(row.Cells[MetrologyCol.NewInstance].Value.ToString(), out o))
                    {
                        MetrologySensors[row.Index].Instance = o;
                        row.Cells[MetrologyCol.NewInstance].Value = "";
                    }
                }
            }
        }

        /// <summary>
        /// Returns the model number of the first device in AllDevices whose zone matches, "Off
        /// Line" if none does, and an empty string for bus 0 or no device list.
        /// </summary>
        string GetModuleName(byte Bus, byte Zone)
        {
            if (Bus == 0) return "";

            if (AllDevices == null) return "";
            foreach (DeviceClass device in AllDevices)
            {
                if (device.DeviceInfo.Zone == Zone)
                {
                    return device.DeviceInfo.ModelNumber;
                }
            }
            return "Off Line";
        }

        /// <summary>
        /// Turns a source token into the label shown in the Source column; unknown tokens show
        /// their decimal value, for example 0x99 shows "??? (153)".
        /// </summary>
        string SourceToString(ushort SourceToken)
        {

            switch (SourceToken)
            {
                case 0x3d: return "None (" + SourceToken.ToString() + ")";
                case 0x8e: return "TC Sensor";
                case 0xf0: return "Math ";
                case 0xf1: return "PV Math";
                case 0xf2: return "User Closed";
                case 0xf3: return "User Open";
                case 0x7e: return "Effort Limit";
                case 0x47: return "Model Pid";
                default: return "??? (" + SourceToken.ToString() + ")";
            }
        }


        /// <summary>
        /// Turns a sensor error code into the Error column text; 0 shows blank and 0x3d shows
        /// "None", the one code for which RefreshGrid shows the reading.
        /// </summary>
        string ErrorToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 0: return "";
                case 0x3d: return "None";
                case 0x41: return "Open";
                case 0x7f: return "Shorted";
                case 0x651: return "Stale";
                case 0xf6: return "UnMapped";
                case 0x20: return "Connect Failed";
                default: return "???";
            }
        }

        // finds a known device on the ixvatix NOT watbus.  so look in all devices.
        DeviceClass FindDevice(byte Zone)
        {
            // Same zone search as GetModuleName, but returns the device itself so ReadRandom can
            // reach its transaction manager and connections.
            if (AllDevices == null) return null;
            foreach (DeviceClass device in AllDevices)
            {
                if (device.DeviceInfo.Zone == Zone)
                {
                    return device;
                }
            }
            return null;
        }

        /// <summary>
        /// Raises the Y maximum by a step chosen from the current range; with min 0 and max 150 the
        /// range is above 100, the step is 20 and the new max is 170.
        /// </summary>
        public double ChartIncMax()
        {
            double IncValue;
            double ChartRange = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
            if (ChartRange > 1000) IncValue = 100;
            else if (ChartRange > 500) IncValue = 50;
            else if (ChartRange > 100) IncValue = 20;
            else if (ChartRange > 20) IncValue = 5;
            else if (ChartRange > 10) IncValue = 2;
            else IncValue = 1;
            double temp = Chart.ChartAreas[0].AxisY.Maximum + IncValue;
            temp = Math.Round(temp, 1);
            // The new maximum is applied only while it stays above the minimum, so the axis never
            // inverts.
            if (temp > Chart.ChartAreas[0].AxisY.Minimum) Chart.ChartAreas[0].AxisY.Maximum = temp;
            return Chart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Lowers the Y maximum by a step scaled to the range; with min 0 and max 150 it becomes
        /// 130, and at a range of 1 or less the step is 0 so nothing changes.
        /// </summary>
        public double ChartDecMax()
        {
            double DecValue;
            double ChartRange = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
            if (ChartRange > 3000) DecValue = 1000;
            else if (ChartRange > 1000) DecValue = 100;
            else if (ChartRange > 500) DecValue = 50;
            else if (ChartRange > 100) DecValue = 20;
            else if (ChartRange > 20) DecValue = 5;
            else if (ChartRange > 10) DecValue = 2;
            else if (ChartRange > 1) DecValue = 1;
            else DecValue = 0;
            double temp = Chart.ChartAreas[0].AxisY.Maximum - DecValue;
            temp = Math.Round(temp, 1);
            // The lowered maximum is kept only if it is still above the minimum; with min 0 and
            // max 3, the step is 1 and the max becomes 2.
            if (temp > Chart.ChartAreas[0].AxisY.Minimum) Chart.ChartAreas[0].AxisY.Maximum = temp;
            return Chart.ChartAreas[0].AxisY.Maximum;
        }


        /// <summary>
        /// Raises the Y minimum by a range-scaled step; with min 0 and max 150 it becomes 20, and
        /// the change is kept only if it stays below the maximum.
        /// </summary>
        public double ChartIncMin()
        {
            try
            {
                double IncValue;
                double ChartRange = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
                if (ChartRange > 3000) IncValue = 1000;
                else if (ChartRange > 1000) IncValue = 100;
                else if (ChartRange > 500) IncValue = 50;
                else if (ChartRange > 100) IncValue = 20;
                else if (ChartRange > 20) IncValue = 5;
                else if (ChartRange > 10) IncValue = 2;
                else if (ChartRange > 1) IncValue = 1;
                else IncValue = 0;
                double temp = Chart.ChartAreas[0].AxisY.Minimum + IncValue;
                temp = Math.Round(temp, 1);
                if (temp < Chart.ChartAreas[0].AxisY.Maximum) Chart.ChartAreas[0].AxisY.Minimum = temp;
            }
            catch { }
            return Chart.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Lowers the Y minimum by a range-scaled step of at least 1; with min 0 and max 15 the
        /// step is 2 and the new min is -2.
        /// </summary>
        public double ChartDecMin()
        {
            try
            {
                double DecValue;
                double ChartRange = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
                if (ChartRange > 3000) DecValue = 1000;
                else if (ChartRange > 1000) DecValue = 100;
                else if (ChartRange > 500) DecValue = 50;
                else if (ChartRange > 100) DecValue = 20;
                else if (ChartRange > 20) DecValue = 5;
                else if (ChartRange > 10) DecValue = 2;
                else DecValue = 1;
                double temp = Chart.ChartAreas[0].AxisY.Minimum - DecValue;
                temp = Math.Round(temp, 1);
                if (temp < Chart.ChartAreas[0].AxisY.Maximum) Chart.ChartAreas[0].AxisY.Minimum = temp;
            }
            catch { }
            return Chart.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Moves the X-axis start forward by a step scaled to the X range and rounds it to a whole
        /// number, narrowing the visible time window.
        /// </summary>
        public double ChartIncTime()
        {
            double IncValue;
            double ChartRange = Chart.ChartAreas[0].AxisX.Maximum - Chart.ChartAreas[0].AxisX.Minimum;
            if (ChartRange > 3000) IncValue = 1000;
            else if (ChartRange > 1000) IncValue = 100;
            else if (ChartRange > 500) IncValue = 50;
            else if (ChartRange > 100) IncValue = 20;
            else if (ChartRange > 20) IncValue = 5;
            else if (ChartRange > 10) IncValue = 2;
            else if (ChartRange > 1) IncValue = 1;
            else IncValue = 0;
            this.Chart.ChartAreas[0].AxisX.Minimum += IncValue;
            Chart.ChartAreas[0].AxisX.Minimum = Math.Round(Chart.ChartAreas[0].AxisX.Minimum, 0);
            return this.Chart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Moves the X-axis start back by the same range-scaled step, rounded to a whole number; a
        /// range of 1 or less gives step 0.
        /// </summary>
        public double ChartDecTime()
        {
            double DecValue;
            double ChartRange = this.Chart.ChartAreas[0].AxisX.Maximum - Chart.ChartAreas[0].AxisX.Minimum;
            if (ChartRange > 3000) DecValue = 1000;
            else if (ChartRange > 1000) DecValue = 100;
            else if (ChartRange > 500) DecValue = 50;
            else if (ChartRange > 100) DecValue = 20;
            else if (ChartRange > 20) DecValue = 5;
            else if (ChartRange > 10) DecValue = 2;
            else if (ChartRange > 1) DecValue = 1;
            else DecValue = 0;
            Chart.ChartAreas[0].AxisX.Minimum -= DecValue;
            Chart.ChartAreas[0].AxisX.Minimum = Math.Round(Chart.ChartAreas[0].AxisX.Minimum, 0);
            return Chart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Puts the X-axis start back at 0 after the time window was moved by the two methods
        /// above.
        /// </summary>
        public double ChartZeroTime()
        {
            Chart.ChartAreas[0].AxisX.Minimum = 0;
            return Chart.ChartAreas[0].AxisX.Minimum;
        }
    }
}
