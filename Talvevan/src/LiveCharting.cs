/*
 * Keeps a list of watched device parameters, each tied to a grid row and a chart line, polls their
 * live values from devices, and lets the user write new values back. A 50 ms polling timer groups
 * the watched items by zone and queues one ReadRandom transaction per zone; the response callback
 * stores each returned point in the matching item's Value. A separate plotting timer copies those
 * stored values into the grid's value column and appends them to the chart series, so reads and
 * display run independently. The watch list can be saved to and loaded from a comma-separated
 * LiveWatch.txt file. Helper methods step the chart's X origin and Y limits by amounts scaled to
 * the current axis range.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Talvevan.MelreNor.Watbus;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EcMasterDotNet;

namespace Talvevan
{
    public class LiveCharting
    {
        /// <summary>
        /// Chart that Start fills with one series per watched item; it must be assigned by the
        /// caller before Start or any axis method runs.
        /// </summary>
        public Chart MyChart;
        /// <summary>
        /// Grid whose rows mirror ChartItems one to one; each row's Tag holds its ChartItemClass,
        /// which SaveToDisk, RemoveSelected and WriteNewColumnValues rely on to get back from a row
        /// to its item.
        /// </summary>
        public DataGridView MyGrid; 
        public Timer PlottingTimer;
        public Timer PollingTimer;

        /// <summary>
        /// Parameter templates loaded once in the constructor, one per product code; only
        /// FindParamViaDeviceCMI reads them.
        /// </summary>
        private List<ParameterSetClass> ParameterSets;
        private EnumsClass AllEnums;
        /// <summary>
        /// Transaction queue used by WriteValue; DoReadRandom overwrites it with the polled
        /// device's manager, so a write needs either an earlier poll or an assignment by the
        /// caller.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Device lookup used by Start and LoadFromDisk to resolve a zone number and connection
        /// name into a DeviceClass.
        /// </summary>
        public DiscoveryServiceClass DiscoveredDevices;
        /// <summary>
        /// Watched items in grid-row order; polling, plotting, saving and response matching all
        /// iterate this list.
        /// </summary>
        private List<ChartItemClass> ChartItems;
        private int PollingIndex;
        /// <summary>
        /// Once a series holds more than this many points, the plotting tick clears it and starts
        /// over with the new point.
        /// </summary>
        private int MaxPoints = 10000;
        /// <summary>
        /// Fixed grid column layout shared by BuildGrid, Start, SaveToDisk, the validator and
        /// WriteNewColumnValues; the grid's columns must be created in this order.
        /// </summary>
        private int NAME_COLUMN = 0;
        private int DEV_COLUMN = 1;
        private int ZONE_COLUMN = 2;
        private int INSTANCE_COLUMN = 3;
        private int VALUE_COLUMN = 4;
        private int NEW_VALUE_COLUMN = 5;
        private int LOG_COLUMN = 6;

        /// <summary>
        /// Both timers are created disabled and only start running in Start.
        /// </summary>
        public LiveCharting()
        {
            PlottingTimer = new Timer();
            PlottingTimer.Interval = 1000;
            PlottingTimer.Tick += new EventHandler(PlottingTimer_Tick);
            PlottingTimer.Enabled = false;

            PollingTimer = new Timer();
            PollingTimer.Interval = 50;
            PollingTimer.Tick += new EventHandler(PollingTimer_Tick);
            PollingTimer.Enabled = false;

            // Loads one template per product code, 18 in all; the STx and PMx codes match the
            // device types that LoadFromDisk normalises ST.. and PM.. names to.
            ParameterSets = new List<ParameterSetClass>();
            ParameterSetClass NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMZ");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMC");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMF");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMH");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMA");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMS");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMU");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMG");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RME");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMB");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("PED");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("PGL");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("ATS");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("AC4");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("BRK");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("RMT");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("STx");
            ParameterSets.Add(NewParams);
            NewParams = new ParameterSetClass();
            NewParams.LoadParameterTemplateFromFile("PMx");
            ParameterSets.Add(NewParams);

            ChartItems = new List<ChartItemClass>();
            AllEnums = new EnumsClass();
        }

        /// <summary>
        /// Disables both timers when the object is finalised.
        /// </summary>
        ~LiveCharting()
        {
            PlottingTimer.Enabled = false;
            PollingTimer.Enabled= false;
        }


        /// <summary>
        /// Runs on the UI thread and turns each item's last stored value into display text and a
        /// chart point, independent of when reads arrive.
        /// </summary>
        public void PlottingTimer_Tick(object sender, EventArgs e)
        {
            // The first tick comes after the initial 1000 ms interval; from then on the interval
            // is 500 ms.
            PlottingTimer.Interval = 500;
            try
            {
                // Any exception ends the rest of this tick's loop and is swallowed, so later items
                // wait until the next tick.
                foreach (ChartItemClass ChartItem in ChartItems)
                {
                    float FloatValue;
                    bool IsLongData = false;
                    // Floating values are shown with two decimals, for example 21.456 is shown as
                    // 21.46.
                    if ((ChartItem.DataType == "REAL") || (ChartItem.DataType == "Float"))
                    {
                        FloatValue = ChartItem.Value.Float;
                        ChartItem.Row.Cells[VALUE_COLUMN].Value = FloatValue.ToString("F2");
                    }
                    else if (ChartItem.DataType == "ENUM")
                    {
                        // Enum items show the decoded enum text in the cell, with the full list of
                        // choices for this class and member as the tooltip, while the numeric code
                        // is what gets plotted.
                        FloatValue = ChartItem.Value.UInt16;
                        ChartItem.Row.Cells[VALUE_COLUMN].Value = ChartItem.Value.EnumString;
                        ChartItem.Row.Cells[VALUE_COLUMN].ToolTipText = AllEnums.AllAsString(ChartItem.ClassId, ChartItem.MemberId);
                    }
                    else if (ChartItem.DataType == "ENUM8")
                    {
                        FloatValue = ChartItem.Value.Byte;
                        ChartItem.Row.Cells[VALUE_COLUMN].Value = ChartItem.Value.EnumString;
                        ChartItem.Row.Cells[VALUE_COLUMN].ToolTipText = AllEnums.AllAsString(ChartItem.ClassId, ChartItem.MemberId);
                    }
                    else if (ChartItem.DataType == "LONG")
                    {
                        // LONG values are shown as unsigned text and never plotted; FloatValue is
                        // set only to satisfy definite assignment.
                        ChartItem.Row.Cells[VALUE_COLUMN].Value = ChartItem.Value.UInt32.ToString();
                        IsLongData = true;
                        FloatValue = 0.0f;
                    }
                    else
                    {
                        // Any other data type is shown and plotted as a 16-bit unsigned value.
                        FloatValue = ChartItem.Value.UInt16;
                        ChartItem.Row.Cells[VALUE_COLUMN].Value = FloatValue.ToString();
                    }
                    // Items skipped by Start for lack of a device have a null series, so their
                    // cell still updates but nothing is plotted.
                    if ((IsLongData == false) && (ChartItem.ChartSeries != null))
                    {
                        DateTime Now = DateTime.Now;
                        // The X value is the wall-clock time of day as text, for example 14:05:09,
                        // not a numeric timestamp.
                        string TimeKey = Now.TimeOfDay.ToString(@"hh\:mm\:ss");
                        // When the series holds more than MaxPoints points it is emptied in one
                        // Clear, so the chart restarts from a single point.
                        while (ChartItem.ChartSeries.Points.Count > MaxPoints)
                        {
                            ChartItem.ChartSeries.Points.Clear();
                        }
                        ChartItem.ChartSeries.Points.AddXY(TimeKey, FloatValue);
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Fires every 50 ms once Start has run, and does nothing while no items are watched.
        /// </summary>
        public void PollingTimer_Tick(object sender, EventArgs e)
        {
            if (ChartItems.Count < 1) return;

            MultiItemPolling();
        }

        /// <summary>
        /// Sends one read per distinct zone rather than one per item, so three items in zones 5, 5
        /// and 7 produce two ReadRandom transactions.
        /// </summary>
        private void MultiItemPolling()
        {
            // Distinct zone numbers in the order they first appear in ChartItems.
            List<byte> ZoneList = new List<byte>();

            foreach (ChartItemClass ChartItem in ChartItems)
            {
                byte Zone = ChartItem.ZoneNumber;
                if (!ZoneList.Contains(Zone)) ZoneList.Add(Zone);
            }

            foreach (byte Zone in ZoneList)
            {
                List<Cmi> Requests = new List<Cmi>();
                List<AttributeId> Attributes = new List<AttributeId>();
                // Only the value attribute is requested for every item.
                Attributes.Add(AttributeId.kAttrValue);
                // The transaction goes to the device of the last item found in this zone; if every
                // item in the zone has a null Device, DoReadRandom returns without queuing
                // anything.
                DeviceClass LastDevice = null;

                foreach (ChartItemClass ChartItem in ChartItems)
                {
                    if (ChartItem.ZoneNumber == Zone)
                    {
                        Cmi Param = default(Cmi);
                        Param.ClassId = ChartItem.ClassId;
                        Param.MemberId = ChartItem.MemberId;
                        Param.InstanceId = ChartItem.Instance;
                        Requests.Add(Param);
                        LastDevice = ChartItem.Device;
                    }
                }
                DoReadRandom(Zone, Requests, Attributes, LastDevice);
            }
        }

        /// <summary>
        /// Builds a ReadRandom transaction for the given device and hands it to that device's
        /// transaction manager; the answer comes back through ReadRandomResponse.
        /// </summary>
        private void DoReadRandom(byte Zone, List<Cmi> RequestList, List<AttributeId> AttributeList, DeviceClass TargetDevice)
        {
            Transaction ReadTrans = new Transaction();
            if (TargetDevice == null) return;

            // Also replaces the shared TransManagerRef field, which WriteValue later uses.
            TransManagerRef = TargetDevice.TransManagerRef;
            ReadTrans.Command = "ReadRandom";
            ReadTrans.ReadRandomRequestList = RequestList;
            ReadTrans.ReadRandomAttributesList = AttributeList;
            ReadTrans.Param = null;
            ReadTrans.ReadCallback = new Callback(ReadRandomResponse);
            ReadTrans.CoeIndex = 0;
            ReadTrans.Device = TargetDevice;
            // The transaction address is the device's zone number.
            ReadTrans.Address = TargetDevice.DeviceInfo.Zone;
            ReadTrans.EcatDevice = TargetDevice.EtherCATDevice;
            // The EtherCAT address is set only when the device has an EtherCAT side.
            if (ReadTrans.EcatDevice != null)
                ReadTrans.EcatAddress = TargetDevice.EtherCATDevice.FixedAddress;
            ReadTrans.WatbusDevice = TargetDevice.WatbusDevice;
            if (ReadTrans.WatbusDevice != null)
            {
                // For a Watbus device the first entry of WatbusConnections is used, so that list
                // must not be empty.
                ReadTrans.Connection = TargetDevice.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(ReadTrans);
        }

        /// <summary>
        /// Callback given to each ReadRandom transaction; it hands the result to ReadResponse.
        /// </summary>
        private void ReadRandomResponse(Transaction Trans)
        {
            ReadResponse(Trans);
        }

        /// <summary>
        /// Stores each returned point in the matching item's Value, in the field that the item's
        /// data type selects; a transaction with no PointsList changes nothing.
        /// </summary>
        private void ReadResponse(Transaction Trans)
        {
            if (Trans.PointsList == null) return;

            foreach (CmiPoint Point in Trans.PointsList)
            {
                // Matching uses the responding device together with the point's class, member and
                // instance.
                ChartItemClass ChartItem = FindChartItem(Trans.Device, Point);
                if (ChartItem == null) return;
                // When the matched item sits in grid row 0 and the point's float reading exceeds
                // 3.1, that item keeps its previous value; the later points are still applied.
                if ((ChartItem.RowIndex == 0)&&( Point.FloatValue > 3.1))
                {
                    continue;
                }
                // The field written here has to agree with the one PlottingTimer_Tick reads for
                // the same data type.
                switch (ChartItem.DataType)
                {
                    case "REAL":
                    case "Float":
                        ChartItem.Value.Float = Point.FloatValue;
                        break;
                    case "ENUM8":
                        ChartItem.Value.Byte = Point.ByteValue;
                        break;
                    case "USINT":
                        ChartItem.Value.Byte = Point.ByteValue;
                        break;
                    case "ENUM":
                    case "Word":
                    case "UWord":
                        ChartItem.Value.UInt16 = Point.UInt16Value;
                        break;
                    case "LONG":                        
                        // The signed reading is cast bit for bit, so -1 is stored as 4294967295
                        // and shown that way in the grid.
                        ChartItem.Value.UInt32 = (uint)Point.Int32Value; 
                        break;
                    case "UDINT":
                        ChartItem.Value.UInt32 = Point.UInt32Value;
                        break;
                    default:
                        ChartItem.Value.UInt16 = Point.UInt16Value;
                        break;
                }
            }
          }

        /// <summary>
        /// Returns the first item whose connection name, zone, class, member and instance all match
        /// the device and point, or null when none does.
        /// </summary>
        private ChartItemClass FindChartItem(DeviceClass Dev, CmiPoint Point)
        {
            foreach (ChartItemClass ChartItem in ChartItems)
            {
                if ((ChartItem.Connection == Dev.ConnectionType) &&
                    (ChartItem.ZoneNumber == Dev.DeviceInfo.Zone) &&
                    (ChartItem.ClassId == Point.Class) && (ChartItem.MemberId == Point.Member) &&
                    (ChartItem.Instance == Point.Instance))
                {
                    return ChartItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the chart from scratch, one FastLine series per item that has a device, and
        /// then starts both timers; AddNewPoint and RemoveSelected call it again so the series
        /// follow list changes.
        /// </summary>
        public void Start()
        {
            MyChart.Series.Clear();

            foreach (ChartItemClass ChartItem in ChartItems)
            {
                DataGridViewRow Row = ChartItem.Row;
                // An item without a device is looked up by zone and connection; if none is found
                // it gets no series and stays without one until a later Start.
                if (ChartItem.Device == null) ChartItem.Device = DiscoveredDevices.FindDeviceByZone(ChartItem.ZoneNumber, ChartItem.Connection);
                if (ChartItem.Device == null)
                {
                    continue;
                }
                ChartItem.Device = DiscoveredDevices.FindDeviceByZone(ChartItem.ZoneNumber, ChartItem.Connection);
                // The device's Watbus address is set to the item's zone number.
                ChartItem.Device.DeviceInfo.WatbusAddress = ChartItem.ZoneNumber;
                byte CellInstanceValue;
                // Instance edits made in the grid are copied into the item here, so a changed
                // instance is used from the next poll onward; text that is not a byte leaves the
                // item unchanged.
                if(byte.TryParse(Row.Cells[INSTANCE_COLUMN].Value.ToString(), out CellInstanceValue))
                {
                    if(CellInstanceValue != ChartItem.Instance)
                    {
                        ChartItem.Instance = CellInstanceValue;
                    }
                }

                ChartItem.ChartSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
                ChartItem.ChartSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
                // The legend shows the description and instance, for example "Speed 2".
                ChartItem.ChartSeries.LegendText = ChartItem.Decription + " " + ChartItem.Instance.ToString();
                MyChart.Series.Add(ChartItem.ChartSeries);
            }
            PollingIndex = 0;
            PollingTimer.Enabled = true;
            PlottingTimer.Enabled = true;
        }

        /// <summary>
        /// Copies each item's name, device type, zone, instance and log flag into its row; the
        /// value and new-value columns are left alone.
        /// </summary>
        public void BuildGrid()
        {
            foreach (ChartItemClass ChartItem in ChartItems)
            {
                ChartItem.Row.Cells[NAME_COLUMN].Value = ChartItem.Decription;
                ChartItem.Row.Cells[INSTANCE_COLUMN].Value = ChartItem.Instance;
                ChartItem.Row.Cells[LOG_COLUMN].Value = ChartItem.Log;
                ChartItem.Row.Cells[ZONE_COLUMN].Value = ChartItem.ZoneNumber;
                ChartItem.Row.Cells[DEV_COLUMN].Value = ChartItem.DeviceType;
            }
        }

        /// <summary>
        /// Adds a watch entry for parameter P on Device, appending both an item and a grid row, and
        /// restarts plotting if it was running so the new item gets a series.
        /// </summary>
        public void AddNewPoint(ParameterClass P, string TemplateDeviceType, DeviceClass Device)
        {
            ChartItemClass ThisItem;

            // LastInstance ends up as the instance of the last matching item in list order, not
            // the largest one.
            byte LastInstance = 0;
            bool timerEnabledPrior = PlottingTimer.Enabled;
            foreach (ChartItemClass ChartItem in ChartItems)
            {
                if ((ChartItem.ZoneNumber == Device.DeviceInfo.Zone) && (ChartItem.ClassId == P.Class)
                    && (ChartItem.MemberId == P.Member))
                {
                    LastInstance = ChartItem.Instance;
                }
            }

            ThisItem = new ChartItemClass();
            ChartItems.Add(ThisItem);
            ThisItem.ZoneNumber = Device.DeviceInfo.Zone;
            ThisItem.ClassId = P.Class;
            ThisItem.MemberId = P.Member;
            // The new item takes the next instance, for example 3 after an existing instance 2;
            // after 255 the byte cast wraps to 0.
            ThisItem.Instance = (byte)(LastInstance + 1);
            ThisItem.Device = Device;
            ThisItem.Connection = Device.ConnectionType;
            // Keeps the first three characters of the template's device type, so that value must
            // be at least three characters long.
            ThisItem.DeviceType = TemplateDeviceType.Substring(0, 3);
            ThisItem.Decription = P.Name;
            ThisItem.DataType = P.DataType;
            ThisItem.Log = false;
            // RowIndex is stored once here, when the row is added.
            ThisItem.RowIndex = MyGrid.Rows.Add();
            ThisItem.Row = MyGrid.Rows[ThisItem.RowIndex];
            ThisItem.Row.Tag = ThisItem;
            BuildGrid();
            if (timerEnabledPrior)  
                Start();
        }

        public void Stop()
        {
            PlottingTimer.Enabled = false;
        }

        /// <summary>
        /// Removes the item in the row of the first selected cell, taking both the grid row and the
        /// list entry, and restarts plotting when it was running so the chart loses that series.
        /// </summary>
        public void RemoveSelected()
        {
            bool Restart = false;
            if (PlottingTimer.Enabled)
            {
                Restart = true;
                Stop();
            }
            if(MyGrid.SelectedCells.Count > 0)
            {
                int Index = MyGrid.SelectedCells[0].RowIndex;
                // The row's Tag holds the item, which is what lets the same object be removed from
                // ChartItems.
                ChartItemClass ThisItem = (ChartItemClass)MyGrid.Rows[Index].Tag;
                MyGrid.Rows.RemoveAt(Index);
                ChartItems.Remove(ThisItem);
            }
            if (Restart) Start();
        }

        /// <summary>
        /// Rejects an instance cell edit unless the text parses as a byte no larger than 48; other
        /// columns are accepted as entered.
        /// </summary>
        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if(e.ColumnIndex == INSTANCE_COLUMN)
            {
                byte Instance;
                if(byte.TryParse(e.FormattedValue.ToString(), out Instance))
                {
                    if (Instance > 48) e.Cancel = true;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Writes the watch list to LiveWatch.txt in the working directory, first copying the
        /// user's grid edits back into the items so that the file reflects what the grid shows.
        /// </summary>
        public void SaveToDisk()
        {
            StreamWriter Output = new StreamWriter("LiveWatch.txt");

            foreach (DataGridViewRow MyRow in MyGrid.Rows)
            {
                ChartItemClass ChartItem = (ChartItemClass)MyRow.Tag;
                ChartItem.Decription = MyRow.Cells[NAME_COLUMN].Value.ToString();
                ChartItem.DeviceType = MyRow.Cells[DEV_COLUMN].Value.ToString();
                byte Number;
                // Zone and instance cells that don't parse as bytes keep the item's previous
                // value.
                if (byte.TryParse(MyRow.Cells[ZONE_COLUMN].Value.ToString(), out Number))
                {
                    ChartItem.ZoneNumber = Number;
                }
                if (byte.TryParse(MyRow.Cells[INSTANCE_COLUMN].Value.ToString(), out Number))
                {
                    ChartItem.Instance = Number;
                }
                // The log flag is read from the cell's text and is set only when that text is
                // exactly "True".
                if (MyRow.Cells[LOG_COLUMN].Value.ToString() == "True") ChartItem.Log = true;
                else ChartItem.Log = false;
            }

            // Column order written to the file; LoadFromDisk finds columns by these header names.
            string fileHeaderText = "Name,Class,Member,Instance,Zone,DataType,DeviceType,Connection,Log";
            Output.WriteLine(fileHeaderText);

            // Each field is joined with commas and written as is, one line per item in list order.
            foreach (ChartItemClass ChartItem in ChartItems)
            {
                string LineText = ChartItem.Decription + ",";
                LineText += (ChartItem.ClassId.ToString()) + ",";
                LineText += (ChartItem.MemberId.ToString()) + ",";
                LineText += (ChartItem.Instance.ToString()) + ",";
                LineText += (ChartItem.ZoneNumber.ToString()) + ",";
                LineText += (ChartItem.DataType) + ",";
                LineText += (ChartItem.DeviceType) + ",";
                LineText += (ChartItem.Connection) + ",";
                LineText += (ChartItem.Log.ToString());
                Output.WriteLine(LineText);
            }
            Output.Close();
        }

        /// <summary>
        /// Reads LiveWatch.txt into new grid rows and items, first creating the file through
        /// DefaultFile when it does not exist.
        /// </summary>
        public void LoadFromDisk()
        {
            if (!File.Exists("LiveWatch.txt")) DefaultFile();

            StreamReader Input = new StreamReader("LiveWatch.txt");

            MyGrid.Rows.Clear();
            string LineRead;
            string FirstLine = Input.ReadLine();
            // A first line shorter than three characters, or one whose first field is not Name, is
            // treated as having no header, and loading stops with the grid already cleared.
            if (FirstLine.Length < 3)
            {
                Input.Close();
                return;
            }
            // Both commas and semicolons separate fields.
            string[] Items = FirstLine.Split(new char[] { ',', ';' });
            if (Items[0] != "Name")
            {
                Input.Close();
                return;
            }
            List<string> ItemList = Items.ToList<string>();
            // Each column's position is taken from the header, so the columns may appear in any
            // order as long as each named column is present.
            int NameIndex = ItemList.IndexOf("Name");
            int ClassIndex = ItemList.IndexOf("Class");
            int MemberIndex = ItemList.IndexOf("Member");
            int InstanceIndex = ItemList.IndexOf("Instance");
            int ZoneIndex = ItemList.IndexOf("Zone");
            int ConnectionIndex = ItemList.IndexOf("Connection");
            int DataTypeIndex = ItemList.IndexOf("DataType");
            int DeviceTypeIndex = ItemList.IndexOf("DeviceType");
            int LogIndex = ItemList.IndexOf("Log");

            while (!Input.EndOfStream)
            {
                LineRead = Input.ReadLine();
                // Lines shorter than three characters are skipped.
                if (LineRead.Length < 3) continue;
                Items = LineRead.Split(new char[] { ',', ';' });
                string Name = Items[NameIndex];
                // Class and member use byte.Parse, so a non-numeric value there throws and stops
                // the load.
                byte ClassID = byte.Parse(Items[ClassIndex]);
                byte MemberID = byte.Parse(Items[MemberIndex]);
                string Connection = Items[ConnectionIndex];
                string DataType = Items[DataTypeIndex];
                byte InstanceValue;
                // An instance that is not a byte becomes 1.
                if (byte.TryParse(Items[InstanceIndex], out InstanceValue)) { }
                else InstanceValue = 1;
                string LogValue = Items[LogIndex];
                byte ZoneValue;
                byte ParsedZone;
                // A line with at most five fields gets zone 11, and a zone that does not parse as
                // a byte becomes 0.
                if (Items.Length > 5)
                {
                    if (byte.TryParse(Items[ZoneIndex], out ParsedZone)) ZoneValue = ParsedZone;
                    else ZoneValue = 0;
                }
                else
                    ZoneValue = 11;
                string DeviceType;
                // With more than six fields the device type is cut to three characters, or becomes
                // RM? when it is shorter; with fewer fields it becomes three spaces.
                if (Items.Length > 6)
                    if (Items[DeviceTypeIndex].Length >= 3) DeviceType = Items[DeviceTypeIndex].Substring(0, 3);
                    else DeviceType = "RM?";
                else DeviceType = "   ";
                // Any type starting with ST or PM is folded to STx or PMx, matching the template
                // codes loaded in the constructor.
                if (DeviceType.Substring(0, 2) == "ST") DeviceType = "STx";
                if (DeviceType.Substring(0, 2) == "PM") DeviceType = "PMx";

                // The device may be null here; Start tries the lookup again.
                DeviceClass DeviceInCell = DiscoveredDevices.FindDeviceByZone(ZoneValue, Connection);
                ChartItemClass ChartItem = new ChartItemClass();
                ChartItem.ClassId = ClassID;
                ChartItem.MemberId = MemberID;
                ChartItem.Instance = InstanceValue;
                ChartItem.ZoneNumber = ZoneValue;
                ChartItem.Device = DeviceInCell;
                ChartItem.DeviceType = DeviceType;
                ChartItem.DataType = DataType;
                ChartItem.Decription = Name;
                ChartItem.Connection = Connection;
                // bool.Parse accepts only True or False in any letter case, and other text throws.
                ChartItem.Log = bool.Parse(LogValue);
                ChartItem.RowIndex = MyGrid.Rows.Add();
                ChartItem.Row = MyGrid.Rows[ChartItem.RowIndex];
                ChartItem.Row.Tag = ChartItem;
                ChartItems.Add(ChartItem);
            }
            Input.Close();

            BuildGrid();
        }

        /// <summary>
        /// Returns the parameter from the first template set whose ProductType equals DevType, or
        /// null when no set matches; sets after the first match are not searched.
        /// </summary>
        private ParameterClass FindParamViaDeviceCMI(string DevType, byte Class, byte Member, byte Instance)
        {
            ParameterClass Param;
            foreach (ParameterSetClass ParamSet in ParameterSets)
            {
                if (ParamSet.ProductType == DevType)
                {
                    Param = ParamSet.FindParamViaCMI(Class, Member, Instance);
                    return Param;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the grid and saves, so the new file holds the header and a line for each item
        /// still in ChartItems.
        /// </summary>
        public void DefaultFile()
        {
            MyGrid.Rows.Clear();

            SaveToDisk();
        }

        /// <summary>
        /// Sends every non-empty entry in the new-value column to its device, clearing each cell
        /// whose text parses so that the same value is not sent twice.
        /// </summary>
        public void WriteNewColumnValues()
        {
            foreach (DataGridViewRow MyRow in MyGrid.Rows)
            {
                if (MyRow.Cells[NEW_VALUE_COLUMN].Value != null)
                {
                    string NewValue = MyRow.Cells[NEW_VALUE_COLUMN].Value.ToString();
                    if (NewValue != "")
                    {
                        ChartItemClass ChartItem = (ChartItemClass)MyRow.Tag;
                        DeviceClass Dev = ChartItem.Device;
                        if ((ChartItem.DataType == "REAL") ||
                            (ChartItem.DataType == "Float") )
                        {
                            // Text that does not parse stays in the cell and nothing is written
                            // for that row.
                            if (float.TryParse(NewValue, out float FloatVal))
                            {
                                ChartItem.WriteValue.Float = FloatVal;
                                MyRow.Cells[NEW_VALUE_COLUMN].Value = "";

                                WriteValue(Dev, ChartItem);
                            }
                        }
                        // Integer-typed items are parsed as 0 to 65535 and stored in
                        // WriteValue.UInt16; data types outside these two groups are never
                        // written.
                        if ((ChartItem.DataType == "USINT") ||
                            (ChartItem.DataType == "ENUM") ||
                            (ChartItem.DataType == "ENUM8") ||
                            (ChartItem.DataType == "Byte") ||
                            (ChartItem.DataType == "UWord") )
                        {
                            if (ushort.TryParse(NewValue, out ushort UInt16Val))
                            {
                                ChartItem.WriteValue.UInt16 = UInt16Val;
                                MyRow.Cells[NEW_VALUE_COLUMN].Value = "";

                                WriteValue(Dev, ChartItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues a single-value write for the item on Dev, through the shared TransManagerRef; a
        /// null Dev is ignored.
        /// </summary>
        public void WriteValue(DeviceClass Dev, ChartItemClass ChartItem)
        {
            Transaction WriteTrans = new Transaction();
            if (Dev == null) return;
            WriteTrans.Address = Dev.DeviceInfo.Zone;
            WriteTrans.EcatDevice = Dev.EtherCATDevice;
            if (WriteTrans.EcatDevice != null)
                WriteTrans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
            WriteTrans.WatbusDevice = Dev.WatbusDevice;
            // The connection is set only when the device has at least one Watbus connection.
            if ((Dev.WatbusConnections.Count > 0))
                WriteTrans.Connection = Dev.WatbusConnections[0];

            WriteTrans.Command = "WriteSingle";
            // The item's data type picks the transaction's type name and value field: REAL and
            // Float go as Float, ENUM as WideEnum, ENUM8 as Enum from the byte field, and
            // everything else as UWord.
            if ((ChartItem.DataType == "REAL") || 
                (ChartItem.DataType == "Float"))
            {
                WriteTrans.DataType = "Float";
                WriteTrans.FloatValue = ChartItem.WriteValue.Float;
            }
            else if (ChartItem.DataType == "ENUM")
            {
                WriteTrans.DataType = "WideEnum";
                WriteTrans.UWordValue = ChartItem.WriteValue.UInt16;
            }
            else if (ChartItem.DataType == "ENUM8")
            {
                WriteTrans.DataType = "Enum";
                WriteTrans.ByteValue = ChartItem.WriteValue.Byte;
            }
            else
            {
                WriteTrans.DataType = "UWord";
                WriteTrans.UWordValue = ChartItem.WriteValue.UInt16;
            }
            
            WriteTrans.Instance = ChartItem.Instance;
            WriteTrans.Class = ChartItem.ClassId;
            WriteTrans.Member = ChartItem.MemberId;
            // The member ID is also used as the CoE subindex.
            WriteTrans.CoeSubIndex = ChartItem.MemberId;
            WriteTrans.ReadCallback = new Callback(WriteResponse);
            // Writes are queued with PriorityWrite set to 1.
            WriteTrans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(WriteTrans);
        }

        private void WriteResponse(Transaction Trans)
        {
        }
        
        /// <summary>
        /// Sets the X axis minimum back to 0.
        /// </summary>
        public void ResetXOrgin()
        {
            MyChart.ChartAreas[0].AxisX.Minimum = 0.0;
            return;

        }

        /// <summary>
        /// Moves the X axis start right by a step sized to the visible range and returns the new
        /// minimum; for example a range of 1200 gives a step of 100, so a minimum of 0 becomes 100.
        /// </summary>
        public double IncreaseXOrigin()
        {
            double Range = MyChart.ChartAreas[0].AxisX.Maximum - MyChart.ChartAreas[0].AxisX.Minimum;
            double Step;
            // A range of 1 or less gives a step of 0, so the minimum only gets rounded.
            if (Range > 3000.0) Step = 1000.0;
            else if (Range > 1000.0) Step = 100.0;
            else if (Range > 500.0) Step = 50.0;
            else if (Range > 100.0) Step = 20.0;
            else if (Range > 20.0) Step = 5.0;
            else if (Range > 10.0) Step = 2.0;
            else if (Range > 1.0) Step = 1.0;
            else Step = 0.0;
            MyChart.ChartAreas[0].AxisX.Minimum += Step;

            // The minimum is rounded to a whole number.
            MyChart.ChartAreas[0].AxisX.Minimum = System.Math.Round(MyChart.ChartAreas[0].AxisX.Minimum, 0);
            return MyChart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Moves the X axis start left by a step sized to the range; a minimum below 1 is returned
        /// unchanged.
        /// </summary>
        public double DecreaseXOrigin()
        {
            if (MyChart.ChartAreas[0].AxisX.Minimum < 1.0) return MyChart.ChartAreas[0].AxisX.Minimum;

            double Range = MyChart.ChartAreas[0].AxisX.Maximum - MyChart.ChartAreas[0].AxisX.Minimum;
            double Step;
            // For example a range of 15 gives a step of 2, so a minimum of 10 becomes 8, and the
            // smallest step is 1.
            if (Range > 3000.0) Step = 1000.0;
            else if (Range > 1000.0) Step = 100.0;
            else if (Range > 500.0) Step = 50.0;
            else if (Range > 100.0) Step = 20.0;
            else if (Range > 20.0) Step = 5.0;
            else if (Range > 10.0) Step = 2.0;
            else Step = 1.0;
            MyChart.ChartAreas[0].AxisX.Minimum -= Step;

            MyChart.ChartAreas[0].AxisX.Minimum = System.Math.Round(MyChart.ChartAreas[0].AxisX.Minimum, 0);
            return MyChart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Sets the X axis minimum to NewValue rounded to a whole number, but only when that is at
        /// least 0 and below the axis maximum; the returned minimum shows whether it was applied.
        /// </summary>
        public double ChangeXOrigin(double NewValue)
        {
            double Min = System.Math.Round(NewValue, 0);
            if ((Min >= 0) && (Min < MyChart.ChartAreas[0].AxisX.Maximum)) MyChart.ChartAreas[0].AxisX.Minimum = System.Math.Round(NewValue, 0);
            return MyChart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Lowers the Y axis minimum by a range-scaled step, rounded to one decimal; it can go
        /// below zero, and any exception leaves the axis unchanged.
        /// </summary>
        public double DecreaseMinY()
        {
            try
            {
                double Range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
                double Step;
                // For example a range of 15 gives a step of 2, so a minimum of 3.0 becomes 1.0.
                if (Range > 3000.0) Step = 1000.0;
                else if (Range > 1000.0) Step = 100.0;
                else if (Range > 500.0) Step = 50.0;
                else if (Range > 100.0) Step = 20.0;
                else if (Range > 20.0) Step = 5.0;
                else if (Range > 10.0) Step = 2.0;
                else Step = 1.0;
                double NewMin = MyChart.ChartAreas[0].AxisY.Minimum - Step;
                NewMin = System.Math.Round(NewMin, 1);
                if (NewMin < MyChart.ChartAreas[0].AxisY.Maximum) MyChart.ChartAreas[0].AxisY.Minimum = NewMin;
            }
            catch
            {
            }
            return MyChart.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Raises the Y axis minimum by a range-scaled step, but only while the result stays below
        /// the maximum; a range of 1 or less gives a step of 0.
        /// </summary>
        public double IncreaseMinY()
        {
            try
            {
                double Range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
                double Step;
                if (Range > 3000.0) Step = 1000.0;
                else if (Range > 1000.0) Step = 100.0;
                else if (Range > 500.0) Step = 50.0;
                else if (Range > 100.0) Step = 20.0;
                else if (Range > 20.0) Step = 5.0;
                else if (Range > 10.0) Step = 2.0;
                else if (Range > 1.0) Step = 1.0;
                else Step = 0.0;
                // For example a range of 8 gives a step of 1, so a minimum of 2.0 becomes 3.0
                // while the maximum is 10.
                double newMin = MyChart.ChartAreas[0].AxisY.Minimum + Step;
                newMin = System.Math.Round(newMin, 1);
                if (newMin < MyChart.ChartAreas[0].AxisY.Maximum) MyChart.ChartAreas[0].AxisY.Minimum = newMin;
            }
            catch
            {
            }
            return MyChart.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Lowers the Y axis maximum by a range-scaled step, rounded to one decimal, and keeps the
        /// old maximum when the new one would not stay above the minimum.
        /// </summary>
        public double DecreaseMaxY()
        {
            double Range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
            double Step;
            if (Range > 3000.0) Step = 1000.0;
            else if (Range > 1000.0) Step = 100.0;
            else if (Range > 500.0) Step = 50.0;
            else if (Range > 100.0) Step = 20.0;
            else if (Range > 20.0) Step = 5.0;
            else if (Range > 10.0) Step = 2.0;
            else if (Range > 1.0) Step = 1.0;
            else Step = 0.0;
            double NewMax = MyChart.ChartAreas[0].AxisY.Maximum - Step;
            NewMax = System.Math.Round(NewMax, 1);
            // For example with a minimum of 0 and a maximum of 50, the range of 50 gives a step of
            // 5, so the maximum becomes 45.
            if (NewMax > MyChart.ChartAreas[0].AxisY.Minimum) MyChart.ChartAreas[0].AxisY.Maximum = NewMax;
            return (MyChart.ChartAreas[0].AxisY.Maximum);
        }

        /// <summary>
        /// Raises the Y axis maximum by a range-scaled step rounded to one decimal; the table stops
        /// at a step of 100, so a range of 5000 also steps by 100.
        /// </summary>
        public double IncreaseMaxY()
        {
            double Range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
            double Step;
            if (Range > 1000.0) Step = 100.0;
            else if (Range > 500.0) Step = 50.0;
            else if (Range > 100.0) Step = 20.0;
            else if (Range > 20.0) Step = 5.0;
            else if (Range > 10.0) Step = 2.0;
            else Step = 1.0;
            double NewMax = MyChart.ChartAreas[0].AxisY.Maximum + Step;
            NewMax = System.Math.Round(NewMax, 1);
            // This check always holds when the maximum is above the minimum, because the step is
            // at least 1.
            if (NewMax > MyChart.ChartAreas[0].AxisY.Minimum) MyChart.ChartAreas[0].AxisY.Maximum = NewMax;
            return MyChart.ChartAreas[0].AxisY.Maximum;
        }

    }
}
