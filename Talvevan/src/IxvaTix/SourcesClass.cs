using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Talvevan.MelreNor.Watbus;

namespace Talvevan.IxvaTix 
{
    class SourcesClass
    {
        const byte READ_ONLY = 255;

        private const int NumberLoggingSensors = 48;

        public DataGridView Grid;

        public List<ModelPidClass> ModelPid;

        public AtsClass Ats;

        public DeviceClass Device;

        // Borrowed reference
        public MetrologyClass MetrologyRef;

        public List<DeviceClass> AllDevices;

        public TransactionManagerClass TransManagerRef;

        /// <summary>The list of sensors that will be data logged into the .pwrdiaglog file. </summary>
        public List<LoggingSensorClass> LoggingSensor;

        /// <summary>Only the sensors that are valid (do not have Instance 0) will be polled. </summary>
        private int PollSensorNumber;

        /// <summary>
        ///  constructor: new()
        /// </summary>
        public SourcesClass()
        {
            LoggingSensor = new List<LoggingSensorClass>();

            // Check to see if there is a pre existing LoggingSensors.txt file, if so open it and read the sensor configurations from it.
            if (File.Exists("LoggingSensors.txt"))
            {
                
                // The file holds a header line, then one "Name,Source,Zone,Instance" line per
                // sensor. There is no cap, so more than 48 lines give a longer list.
                StreamReader Sr = new StreamReader("LoggingSensors.txt");

                String Skip = Sr.ReadLine(); // throw away the first line, it is the header.
                String Line;
                string[] CellAsStringArray;
                int i = 0;
                LoggingSensorClass Sensor;
                while (!Sr.EndOfStream)
                {
                    Line = Sr.ReadLine();
                    Sensor = new LoggingSensorClass();

                    // Name, Source, Zone, Instance
                    CellAsStringArray = Line.Split(',');
                    // Fields are not trimmed. A line with fewer than four fields throws
                    // IndexOutOfRangeException, and text that does not parse throws out of the
                    // constructor.
                    Sensor.Name = CellAsStringArray[0];
                    // Zone and instance parse as byte and source as ushort, so a zone or instance
                    // over 255 throws OverflowException.
                    Sensor.Source = ushort.Parse(CellAsStringArray[1]);
                    Sensor.Zone = byte.Parse(CellAsStringArray[2]);
                    Sensor.Instance = byte.Parse(CellAsStringArray[3]);

                    i++;
                    LoggingSensor.Add(Sensor);
                }
                Sr.Close();

                // Fill up the rest of the list with off-line sensors.
                while (LoggingSensor.Count < NumberLoggingSensors)
                {
                    Sensor = new LoggingSensorClass();
                    Sensor.Source = 142;
                    Sensor.Name = "Sensor" + (LoggingSensor.Count + 1).ToString();
                    LoggingSensor.Add(Sensor);
                    Sensor.Zone = 0;
                    Sensor.Instance = 0;
                }
            }
            else
            {
                // Create a new list of sensors, the first 39 sensors are valid sensors. This is equal to all of the sensors a model 22C
                // would have, including the modulare AI sensors and wafer sensor.
                for (int i = 0; i < NumberLoggingSensors; i++)
                {
                    // Create a new sensor
                    LoggingSensorClass Sensor = new LoggingSensorClass();
                    Sensor.Source = 142;
                    Sensor.Name = "Sensor" + (LoggingSensor.Count + 1).ToString();

                    // initialize the new source
                    // Zones 2 and 3 get 16 sensors each, zone 4 gets 1 and zone 5 gets 6.
                    if (i < 16)
                    {
                        // Indices 0 to 15 map to zone 2, instances 1 to 16.
                        Sensor.Zone = 2;
                        Sensor.Instance = (byte)(i + 1);
                    }
                    else if (i < 32)
                    {
                        Sensor.Zone = 3;
                        // Indices 16 to 31 map to zone 3. For example, i = 16 gives instance 1 and
                        // i = 31 gives instance 16.
                        Sensor.Instance = (byte)(i - 15);
                    }
                    else if (i < 33)
                    {
                        Sensor.Zone = 4;
                        // Only i = 32 reaches here, giving instance 1.
                        Sensor.Instance = (byte)(i - 31);
                    }
                    else if (i < 39)
                    {
                        Sensor.Source = 142;
                        Sensor.Zone = 5;
                        // Indices 33 to 38 give instances 1 to 6. Indices 39 to 47 set no zone or
                        // instance here, so they keep what a new LoggingSensorClass holds.
                        Sensor.Instance = (byte)(i - 32);
                    }

                    // For any additional sensors left over, just make them off-line. They will display as 'none' in the list, but can be connected if needed.
                    // This is backward compatiblity for 22B analyzer.

                    LoggingSensor.Add(Sensor);
                }
            }
        }

        /// <summary>
        ///  destructor: <font color="orange"><b>delete</b></font>
        /// </summary>
        ~SourcesClass()
        {
         }
        

        /// <summary>
        ///  Create or update the display grid.
        /// </summary>
        public void RefreshGrid()
        {
            int RowIndex = 0;
            Color BCol = Color.Black;

            DataGridViewRow row;
            Font font1 = new Font("Arial", 12);      
            // Entries 0 and 1 are heaters 1 and 2, so ModelPid must hold at least two before a
            // refresh.
            ModelPidClass ModelPid1 = ModelPid[0];
            ModelPidClass ModelPid2 = ModelPid[1];

            DataGridViewCellStyle DataStyleBold = new DataGridViewCellStyle();
            DataStyleBold.Font = new Font("Arial", 12);
            DataStyleBold.Font = new Font(DataStyleBold.Font, FontStyle.Bold);

            // context menu
            // Create a menu an add controls to scroll through the allowable values
            if (Grid.ContextMenuStrip == null)
            {
                // The menu is built only once. Without the null check every refresh would add
                // duplicate items and subscribe the handlers again.
                Grid.ContextMenuStrip = new ContextMenuStrip();
                Grid.ContextMenuStrip.Items.Add("Reference Sensor");
                Grid.ContextMenuStrip.Items.Add("Heater Ohms");

                Grid.ContextMenuStrip.Items.Add("Remote SP");
                Grid.ContextMenuStrip.Items.Add("Local SP");

                Grid.ContextMenuStrip.Items.Add("Analog In");
                Grid.ContextMenuStrip.Items.Add("None");

                Grid.ContextMenuStrip.ItemClicked += this.ContextMenuStrip_ItemClicked;
                Grid.ContextMenuStrip.Opening += this.ContextMenuStrip_Opening;
            }

            // Always add grid rows, it is possibble that they were deleted for some reason.
            while(Grid.Rows.Count < 72)
            {
                // AddHeaterToGrid writes rows by index without a bounds check. Two heaters use
                // rows 0 to 17, so the grid must have at least that many rows before they are
                // filled.
                Grid.Rows.Add();
            }

            RowIndex = 0;

            // Source of sensor to control heater
            RowIndex = AddHeaterToGrid(ModelPid1, 1, RowIndex);
            RowIndex = AddHeaterToGrid(ModelPid2, 2, RowIndex);
        }

        /// <summary>
        ///  Fills the grid rows of one heater, starting at RowIndex, and returns the next free row index.
        /// </summary>
        private int AddHeaterToGrid(ModelPidClass Heater, int HtrNumber, int RowIndex)
        {
            Color BCol = Color.Black;

            DataGridViewRow row;
            Font font1 = new Font("Arial", 12);

            DataGridViewCellStyle DataStyleBold = new DataGridViewCellStyle();
            DataStyleBold.Font = new Font("Arial", 12);
            DataStyleBold.Font = new Font(DataStyleBold.Font, FontStyle.Bold);

            // The rows, in order:

            // (header) Heater number
            //    Control sensor
            //    Heater filament temperature
            //    Load via filament temperature
            //    Pedestal TC sensor
            //    Wafer TC sensor
            //    Set point source
            //    Remote power



            BCol = Color.Black;

            row = Grid.Rows[RowIndex];                        row.DefaultCellStyle.ForeColor = BCol;
            // Row.Tag is not set on the header row. WriteGrid skips rows whose Tag is null, so
            // setting a tag here would make it try to process the header.
            row.Cells[SourceCol.Item].Tag = "";

            row.Cells[SourceCol.Item].Value = "Heater " + HtrNumber;
            row.Cells[SourceCol.Item].Style = DataStyleBold;
            RowIndex++;



            BCol = Color.Purple;

            row = Grid.Rows[RowIndex];
            row.Cells[SourceCol.Item].Tag = "WideEnum";  
            row.DefaultCellStyle.ForeColor = BCol;
            // Every data row gets this same tag. WriteGrid only checks that Row.Tag is non-null;
            // the member actually written is chosen by the Item text, not by this byte.
            row.Tag = (byte)34;

            row.Cells[SourceCol.Item].Value = "Control Sensor";
            // WriteGrid converts this heater number into the write instance, so heater 1 writes
            // instance 1.
            row.Cells[SourceCol.Location].Value = HtrNumber;

            row.Cells[SourceCol.Value].Value = Heater.ControlPv.ToString("F1");
            row.Cells[SourceCol.Error].Value = ErrorToString(Heater.ControlPvError);

            row.Cells[SourceCol.Selected].Value = Heater.ControlSensorAsString();

            row.Cells[SourceCol.Zone].Value = "";
            row.Cells[SourceCol.Instance].Value = "";

            // The combo cell is built only while the cell is not one yet, so a refresh keeps a
            // choice the user has not sent. The Tag list holds one token per item in the same
            // order as Items. WriteGrid turns the chosen text into its token by position, so the
            // two lists must stay aligned.
            if (row.Cells[SourceCol.NewSelection] is DataGridViewComboBoxCell)
            {
            }
            else
            {
                DataGridViewComboBoxCell ComboBoxCell = new DataGridViewComboBoxCell();
                List<ushort> Values = new List<ushort>();

                ComboBoxCell.Items.Add("Load<Filament");
                Values.Add(1458);

                ComboBoxCell.Items.Add("Pedestal TC");
                Values.Add(95);

                ComboBoxCell.Items.Add("Wafer TC");
                Values.Add(1329);

                ComboBoxCell.Items.Add("Filament");
                Values.Add(1183);


                ComboBoxCell.Tag = Values;
                row.Cells[SourceCol.NewSelection] = ComboBoxCell;
                row.Cells[SourceCol.NewSelection].ToolTipText = "1329 = Ref Sensor\r\n2057 = Heater Ohms";
            }

            // Make new source and new inst read only.
            row.Cells[SourceCol.NewSource].ReadOnly = true;
            row.Cells[SourceCol.NewInstance].ReadOnly = true;
            row.Cells[SourceCol.NewZone].ReadOnly = true;
            row.Cells[SourceCol.NewSource].Style.BackColor = Color.LightGray;
            row.Cells[SourceCol.NewInstance].Style.BackColor = Color.LightGray;
            row.Cells[SourceCol.NewZone].Style.BackColor = Color.LightGray;

            // ref sensor
            RowIndex++;

            // Heater temperature (note, this is just a read only display of the value, there is no source nor instance)
            BCol = Color.Red;
            row = Grid.Rows[RowIndex];
            row.Cells[SourceCol.Item].Tag = "WideEnum";       // tag 0 handles enums
            row.DefaultCellStyle.ForeColor = BCol;
            row.Tag = (byte)34;

            row.Cells[SourceCol.Item].Value = "Heater Filament Temperature";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Heater.HeaterTemp.ToString("F1");
            row.Cells[SourceCol.Error].Value = "None";

            row.Cells[SourceCol.Source].Value = "Ohms->Temp";
            row.Cells[SourceCol.Zone].Value = "0";
            row.Cells[SourceCol.Instance].Value = "2"; // Uses DeviceInfo (instance == 1) for Ohms->Temp conversion use Material (instance == 2)
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, 0);

            // Make cells read only
            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSource].ReadOnly = true;
            row.Cells[SourceCol.NewInstance].ReadOnly = true;
            row.Cells[SourceCol.NewZone].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;
            row.Cells[SourceCol.NewSource].Style.BackColor = Color.LightGray;
            row.Cells[SourceCol.NewInstance].Style.BackColor = Color.LightGray;
            row.Cells[SourceCol.NewZone].Style.BackColor = Color.LightGray;

            RowIndex++;

            // Heater load temperature (note, this is just a read only display of the value, there is no source nor instance)
            BCol = Color.DarkRed;
            row = Grid.Rows[RowIndex];
            row.Cells[SourceCol.Item].Tag = "WideEnum";       // tag 0 handles enums
            row.DefaultCellStyle.ForeColor = BCol;
            row.Tag = (byte)34;

            row.Cells[SourceCol.Item].Value = "Load via Filament Temperature";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Heater.LoadTemp.ToString("F1");
            row.Cells[SourceCol.Error].Value = "None";

            row.Cells[SourceCol.Source].Value = "Cal Table";
            row.Cells[SourceCol.Zone].Value = "";
            row.Cells[SourceCol.Instance].Value = ""; // make calculated.

            // Make cells read only
            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSource].ReadOnly = true;
            row.Cells[SourceCol.NewInstance].ReadOnly = true;
            row.Cells[SourceCol.NewZone].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;
            row.Cells[SourceCol.NewSource].Style.BackColor = Color.LightGray;
            row.Cells[SourceCol.NewInstance].Style.BackColor = Color.LightGray;
            row.Cells[SourceCol.NewZone].Style.BackColor = Color.LightGray;

            RowIndex++;

            //---------------- Pedestal (Ref sensor)

            BCol = Color.Green;
            row = Grid.Rows[RowIndex];
            row.Cells[SourceCol.Item].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = BCol;
            row.Tag = (byte)34;

            row.Cells[SourceCol.Item].Value = "Pedestal TC Sensor";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Heater.TcSensor.ToString("F1");
            row.Cells[SourceCol.Error].Value = ErrorToString(Heater.RefSensorError);
            row.Cells[SourceCol.Source].Value = SourceToString(Heater.RefSensorSource);
            row.Cells[SourceCol.Zone].Value = Heater.RefSensorZone.ToString();
            row.Cells[SourceCol.Instance].Value = Heater.RefSensorInstance.ToString();
            // The module name is looked up by the sensor's zone. It reads "Off Line" when no
            // listed device has that zone.
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, Heater.RefSensorZone);

            // Make New Selection cell read only
            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;

            // Create the dropdown box of available selections.
            if (row.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell)
            {
            }
            else
            {
                DataGridViewComboBoxCell ComboBoxCell = new DataGridViewComboBoxCell();
                List<ushort> Values = new List<ushort>();

                ComboBoxCell.Items.Add("TC Sensor");
                // These tokens, 142, 240 and 241, are the same ones PollLoggingSensors maps to
                // read classes 0x04, 0x19 and 0x1A.
                Values.Add(142); // TC Analog input (Thermocouple, RTD Optical...)

                ComboBoxCell.Items.Add("Math");
                Values.Add(240);

                ComboBoxCell.Items.Add("Pv Math");
                Values.Add(241);


                ComboBoxCell.Tag = Values;
                row.Cells[SourceCol.NewSource] = ComboBoxCell;
                row.Cells[SourceCol.NewSource].ToolTipText = "142 = TC Analog Input (TC,RTD, Optical...)\r\n240 = Math\r\n241 = PV Math\r\n";
            }


            //---------------- Sensor that is in the calibration table, probably a wafer sensor.
            RowIndex++;

            BCol = Color.BlueViolet;
            row = Grid.Rows[RowIndex];
            row.Cells[SourceCol.Item].Tag = "WideEnum";
            row.DefaultCellStyle.ForeColor = BCol;
            row.Tag = (byte)34;

            // WriteGrid picks the write by the Item text. A row showing a friendly name from
            // MetrologyRef is written as the plain "Wafer TC Sensor" label.
            String FriendlyName;
            if (MetrologyRef == null)
                FriendlyName = null;
            else
                FriendlyName = MetrologyRef.GetSensorName(Heater.CalSensorZone, Heater.CalSensorInstance, Heater.CalSensorSource);

            if (FriendlyName != null)
                row.Cells[SourceCol.Item].Value = "Wafer TC: " + FriendlyName ;
            else
                row.Cells[SourceCol.Item].Value = "Wafer TC Sensor";


            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Heater.CalSensorValue.ToString("F1");
            row.Cells[SourceCol.Error].Value = ErrorToString(Heater.CalSensorError);
            row.Cells[SourceCol.Source].Value = SourceToString(Heater.CalSensorSource);
            row.Cells[SourceCol.Zone].Value = Heater.CalSensorZone.ToString();
            row.Cells[SourceCol.Instance].Value = Heater.CalSensorInstance.ToString();
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, Heater.CalSensorZone);

            // Make New Selection cell read only
            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;

            // Create the dropdown box of available selections.
            if (row.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell)
            {
            }
            else
            {
                DataGridViewComboBoxCell ComboBoxCell = new DataGridViewComboBoxCell();
                List<ushort> Values = new List<ushort>();

                ComboBoxCell.Items.Add("TC Sensor");
                Values.Add(142); // TC Analog input (Thermocouple, RTD Optical...)

                ComboBoxCell.Items.Add("Math");
                Values.Add(240);

                ComboBoxCell.Items.Add("Pv Math");
                Values.Add(241);

                ComboBoxCell.Tag = Values;
                row.Cells[SourceCol.NewSource] = ComboBoxCell;
                row.Cells[SourceCol.NewSource].ToolTipText = "142 = TC Analog Input (TC,RTD, Optical...)\r\n240 = Math\r\n241 = PV Math\r\n";
            }

            RowIndex++;

            //---------------------- Setpoint Sourcing
            BCol = Color.Blue;
            row = Grid.Rows[RowIndex];                              row.DefaultCellStyle.ForeColor = BCol;
            row.Cells[SourceCol.Item].Tag = "WideEnum";    // tag 0 handles enums  
            row.Tag = (byte)34;

            row.Cells[SourceCol.Item].Value = "Set Point Source";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Heater.SourcedSpValue.ToString();
            row.Cells[SourceCol.Error].Value = ErrorToString(Heater.SourcedSpError);
            row.Cells[SourceCol.Selected].Value = Heater.SpSourceSelectAsString();    // Local, Remote
            row.Cells[SourceCol.Source].Value = SourceToString(Heater.SpSource);      // None, PID, User, User open does NOT use Source/Zone/Instance)
            // Source, zone and instance are greyed only when the select text is exactly "Local
            // SP", so this depends on the text SpSourceSelectAsString returns.
            if (Heater.SpSourceSelectAsString() == "Local SP")
            {
                row.Cells[SourceCol.Source].Style.ForeColor = Color.LightGray;
                row.Cells[SourceCol.Zone].Style.ForeColor = Color.LightGray;
                row.Cells[SourceCol.Instance].Style.ForeColor = Color.LightGray;
            }
            else
            {
                row.Cells[SourceCol.Source].Style.ForeColor = BCol;
                row.Cells[SourceCol.Zone].Style.ForeColor = BCol;
                row.Cells[SourceCol.Instance].Style.ForeColor = BCol;
            }
            row.Cells[SourceCol.Zone].Value = Heater.SpZone.ToString();
            row.Cells[SourceCol.Instance].Value = Heater.SpInstance.ToString();
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, Heater.SpZone);

            // Create the dropdown box of available selections.
            if (row.Cells[SourceCol.NewSelection] is DataGridViewComboBoxCell)
            {
            }
            else
            {
                DataGridViewComboBoxCell ComboBoxCell = new DataGridViewComboBoxCell();
                List<ushort> Values = new List<ushort>();

                ComboBoxCell.Items.Add("Local SP");
                Values.Add( 2057); // Local SP

                ComboBoxCell.Items.Add("Remote SP");
                Values.Add(1329); // Remote SP

                ComboBoxCell.Tag = Values;
                row.Cells[SourceCol.NewSelection] = ComboBoxCell;
                row.Cells[SourceCol.NewSelection].ToolTipText = "1329 = Remote SP\r\n2057 = Local SP";
            }

            // Create the dropdown box of available selections.
            if (row.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell)
            {
            }
            else
            {
                DataGridViewComboBoxCell ComboBoxCell = new DataGridViewComboBoxCell();
                List<ushort> Values = new List<ushort>();

                ComboBoxCell.Items.Add("Closed SP");
                Values.Add(142);

                ComboBoxCell.Items.Add("Math");
                Values.Add(240); // Math

                ComboBoxCell.Items.Add("PV Math");
                Values.Add(241); // PV Math

                ComboBoxCell.Tag = Values;
                row.Cells[SourceCol.NewSource] = ComboBoxCell;
                row.Cells[SourceCol.NewSource].ToolTipText = "142 = Closed SP\r\n240 = Math\r\n241 = PV Math\r\n";
            }

            //---------------------- Remote Power
            RowIndex++;

            BCol = Color.DarkCyan;
            row = Grid.Rows[RowIndex];                              row.DefaultCellStyle.ForeColor = BCol;
            row.Cells[SourceCol.Item].Tag = "WideEnum";    // tag 0 handles enums   
            row.Tag = (byte)34;

            row.Cells[SourceCol.Item].Value = "Remote Power";
            row.Cells[SourceCol.Location].Value = HtrNumber;
            row.Cells[SourceCol.Value].Value = Heater.SourcedRemotePowerValue.ToString("F1");
            row.Cells[SourceCol.Error].Value = ErrorToString(Heater.SourcedRemotePowerError);
            row.Cells[SourceCol.Source].Value = SourceToString(Heater.SourcedRemotePowerSource);   // None, Open, Model Pid
            row.Cells[SourceCol.Zone].Value = Heater.SourcedRemotePowerZone;
            row.Cells[SourceCol.Instance].Value = Heater.SourcedRemotePowerInstance;
            row.Cells[SourceCol.RemoteDevice].Value = GetModuleName(1, Heater.SourcedRemotePowerZone);

            // Make New Selection cell read only
            row.Cells[SourceCol.NewSelection].ReadOnly = true;
            row.Cells[SourceCol.NewSelection].Style.BackColor = Color.LightGray;

            // Create the dropdown box of available selections.
            if (row.Cells[SourceCol.NewSource] is DataGridViewComboBoxCell)
            {
            }
            else
            {
                DataGridViewComboBoxCell ComboBoxCell = new DataGridViewComboBoxCell();
                List<ushort> Values = new List<ushort>();

                ComboBoxCell.Items.Add("None");               // Off
                Values.Add(61);

                // Not sure about this token value.
                ComboBoxCell.Items.Add("ModelPid");
                Values.Add(71);


                ComboBoxCell.Items.Add("Power");
                Values.Add(73);

                ComboBoxCell.Tag = Values;
                row.Cells[SourceCol.NewSource] = ComboBoxCell;
                row.Cells[SourceCol.NewSource].ToolTipText = "61 = None\r\n71 = ModelPid\r\n73 = Power\r\n";
            }

            RowIndex++;

            // Leave an empty row between the heaters.
            RowIndex++;
            // Each heater takes nine rows: one header, seven data rows and one blank. A start of 0
            // returns 9, which is where heater 2's header goes.
            return RowIndex;
        }

        /// <summary>
        /// Returns the model number of the on-line device in the given zone. 
        /// </summary>

        private string GetModuleName(byte Bus, byte Zone)
        {
            if (Bus == 0)
            {
                // These sensors are only available on bus 0, the zone is actually part
                // of the friendly name of the sensor itself, so leave this blank 
                return "";
            }

            // With no device list the column stays blank rather than reading "Off Line".
            if (AllDevices == null)
            {
                return "";
            }

            // Use the zone to search the list of currently on-line devices.
            foreach (DeviceClass device in AllDevices)
            {
                // The first device whose zone matches wins.
                if (device.DeviceInfo.Zone == Zone)
                {
                    return device.DeviceInfo.ModelNumber;
                }
            }
            return "Off Line";
        }



        private string SourceToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                // Only None and unknown tokens show the number. Token 72 shows the same "???" text
                // as an unknown token.
                case 61:
                    return "None" + " (" + SourceToken.ToString() + ")";

                case 71:
                    return "Model Pid";

                case 73:
                    return "Power";

                case 72:
                    return "??? (" + SourceToken.ToString() + ")";

                case 142:
                    return "TC Sensor";

                case 240:
                    return "Math ";

                case 241:
                    return "PV Math";

                case 242:
                    return "User Closed";

                case 243:
                    return "User Open";

                case 126:
                    return "Effort Limit";


                default:
                    return "??? (" + SourceToken.ToString() + ")";
            }
        }

        /// <summary>
        /// This uses the same tokens as SourceToString, but every label carries the number, and 142
        /// reads "Heater Ohms" here.
        /// </summary>
        private string AtsSourceToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                case 61:
                    return "None" + " (" + SourceToken.ToString() + ")";

                case 142:
                    return "Heater Ohms" + " (" + SourceToken.ToString() + ")";

                case 240:
                    return "Math" + " (" + SourceToken.ToString() + ")";

                case 242:
                    return "User Closed" + " (" + SourceToken.ToString() + ")";

                case 243:
                    return "User Open" + " (" + SourceToken.ToString() + ")";

                case 126:
                    return "Effort Limit" + " (" + SourceToken.ToString() + ")";


                case 71:
                    return "Model Pid" + " (" + SourceToken.ToString() + ")";


                default:
                    return "??? (" + SourceToken.ToString() + ")";
            }
        }

        private string ErrorToString(ushort SourceToken)
        {
            switch (SourceToken)
            {
                // 0 means no error and shows blank. 0xF6 is 246 and 0x20 is 32, next to decimal
                // cases in the same switch.
                case 00:
                    return "";

                case 61:
                    return "None";

                case 65:
                    return "Open";

                case 127:
                    return "Shorted";

                case 1617:
                    return "Stale";

                case 0xF6:
                    return "UnMapped"; // unmapped

                case 0x20:
                    return "Connect Failed";


                default:
                    return "???";
            }
        }

        /// <summary>
        ///  For the selected cell, change the value to the selected text when an item is clicked in the list
        /// </summary>
        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int Col;
            int Row;

            Col = Grid.SelectedCells[0].ColumnIndex;
            // Columns 0 to 2 are not changed from the menu.
            if (Col < 3)
            {
                // Not a shift-able column?
                return;
            }
            // The header row of the selected heater: 0 for heater 1, 9 for heater 2.
            Row = Grid.SelectedCells[0].RowIndex < 9 ? 0 : 9;

            // The target is the heater's Control Sensor, Set Point Source or Remote Power
            // dropdown, which WriteGrid sends; a token its list does not hold changes nothing.
            if (e.ClickedItem.Text == "Reference Sensor")
            {
                SelectToken(Grid.Rows[Row + 1].Cells[SourceCol.NewSelection], 1329); // token
            }
            else if (e.ClickedItem.Text.Contains("Heater Ohms") )
            {
                SelectToken(Grid.Rows[Row + 1].Cells[SourceCol.NewSelection], 2057);
            }
            else if (e.ClickedItem.Text.Contains("Remote") )
            {
                SelectToken(Grid.Rows[Row + 6].Cells[SourceCol.NewSelection], 1329); // token
            }
            else if (e.ClickedItem.Text.Contains("Local") )
            {
                SelectToken(Grid.Rows[Row + 6].Cells[SourceCol.NewSelection], 2057);
            }
            else if (e.ClickedItem.Text.Contains("None"))
            {
                SelectToken(Grid.Rows[Row + 7].Cells[SourceCol.NewSource], 61); // none
            }
            else if (e.ClickedItem.Text.Contains("Analog In"))
            {
                SelectToken(Grid.Rows[Row + 7].Cells[SourceCol.NewSource], 142); // Analog In
            }
        }// ContextMenuStrip_ItemClicked //

        /// <summary>
        /// Sets a dropdown cell to the item whose token, in the cell's Tag list, is Token.
        /// </summary>
        private void SelectToken(DataGridViewCell Cell, ushort Token)
        {
            int Idx = ((List<ushort>)Cell.Tag).IndexOf(Token);
            if (Idx >= 0) Cell.Value = ((DataGridViewComboBoxCell)Cell).Items[Idx];
        }

        private void ContextMenuStrip_Opening(Object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        public void WriteGrid()
        {
            Byte HeaterInstance;
            Byte Zone;
            Byte Instance;
            String NewSelection;
            UInt16 NewToken;
            List<ushort> Tokens;

            String SourceSelection;
            UInt16 SourceToken;

            DataGridViewComboBoxCell ComboBoxCell;
            int Idx;
            bool IsLogging;
            string Temp;

            foreach (DataGridViewRow Row in Grid.Rows)
            {
                if (Row.Tag == null)
                {
                    // Skip the 'header' rows who have no tags.
                    continue;
                }

                if (Row.Cells[SourceCol.Item].Value.ToString() == null)
                {
                    continue; ;
                }

                if (Row.Cells[SourceCol.Item].Value.ToString() == "")
                {
                    continue;
                }


                Idx = 0;
                IsLogging = false;

                // A Location holding "Sensor" marks a logging row. For example, "Sensor12" becomes
                // list index 11.
                if (Row.Cells[SourceCol.Location].Value.ToString().Contains("Sensor"))
                {
                    HeaterInstance = 255; // just make it huge so its always different from and larger/smaller?
                    IsLogging = true;

                    Temp = Row.Cells[SourceCol.Location].Value.ToString();
                    Temp=Temp.Replace("Sensor", "");
                    Idx = Int32.Parse(Temp) - 1; // make the string index 'sensor1' into index 0 or 'sensor48' into index 47.

                }
                else // The row location contains the Heater number. i.e. 1 or 2
                {

                    // Data rows built by AddHeaterToGrid hold heater number 1 or 2 here, and it
                    // becomes the instance of the ModelPid write.
                    HeaterInstance = Convert.ToByte(Row.Cells[SourceCol.Location].Value);

                }

                // This replaces the LightGray that AddHeaterToGrid put on read-only edit cells
                // with column 2's colour, until the next RefreshGrid.
                Row.Cells[SourceCol.NewSelection].Style.BackColor = Row.Cells[2].Style.BackColor;
                Row.Cells[SourceCol.NewSource].Style.BackColor = Row.Cells[2].Style.BackColor;
                Row.Cells[SourceCol.NewInstance].Style.BackColor = Row.Cells[2].Style.BackColor;
                Row.Cells[SourceCol.NewZone].Style.BackColor = Row.Cells[2].Style.BackColor;


                // 255 means "nothing entered" for both zone and instance, so 255 itself can never
                // be written as a zone or instance.
                Zone = 255;
                Instance = 255;

                NewSelection = "";
                NewToken = 0; // new use 0 because not all rows have Tags?

                // if this is the (possibly) none'd text temperature readback rows, ignore the results.
                if (Row.Cells[SourceCol.NewSelection].Value != null && Row.Cells[SourceCol.NewSelection].Value != "")
                {
                    // IndexOf returns -1 for text that is not in Items, and Tokens[-1] throws. The
                    // value must come from this cell's own dropdown list.
                    ComboBoxCell = (DataGridViewComboBoxCell)Row.Cells[SourceCol.NewSelection];
                    NewSelection = Row.Cells[SourceCol.NewSelection].Value.ToString();
                    Tokens = (List<ushort>)Row.Cells[SourceCol.NewSelection].Tag;
                    NewToken = Tokens[ComboBoxCell.Items.IndexOf(NewSelection)];

                    // Clearing the cell means each choice is sent once. The next WriteGrid finds
                    // it empty and sends nothing for it.
                    ComboBoxCell.Value = ""; // make it blank after sending it
                }

                SourceSelection = "";
                SourceToken = 0; 
                // if this is the (possibly) none'd text temperature readback rows, ignore the results.
                if (Row.Cells[SourceCol.NewSource].Value != null && Row.Cells[SourceCol.NewSource].Value != "")
                {
                    ComboBoxCell = (DataGridViewComboBoxCell)Row.Cells[SourceCol.NewSource];
                    SourceSelection = Row.Cells[SourceCol.NewSource].Value.ToString();
                    Tokens = (List<ushort>)Row.Cells[SourceCol.NewSource].Tag;
                    SourceToken = Tokens[ComboBoxCell.Items.IndexOf(SourceSelection)];
                    ComboBoxCell.Value = ""; // make it blank after sending it
                }

                if (Row.Cells[SourceCol.NewZone].Value != null)
                {
                    if (Row.Cells[SourceCol.NewZone].Value.ToString() != "")
                    {
                        // Byte.TryParse sets Zone to 0 when the text is not a whole number from 0
                        // to 255, so such text goes on as zone 0.
                        Byte.TryParse(Row.Cells[SourceCol.NewZone].Value.ToString(), out Zone);

                        Row.Cells[SourceCol.NewZone].Value = "";
                    }
                }

                if (Row.Cells[SourceCol.NewInstance].Value != null)
                {
                    if (Row.Cells[SourceCol.NewInstance].Value.ToString() != "")
                    {
                        Byte.TryParse(Row.Cells[SourceCol.NewInstance].Value.ToString(), out Instance);

                        Row.Cells[SourceCol.NewInstance].Value = "";
                    }
                }


                // Logging rows change only the in-memory LoggingSensor entry; nothing is sent to
                // the controller. Zone and instance change only when a new value was entered.
                if (IsLogging)
                {
                    if (SourceSelection != "")
                        LoggingSensor[Idx].Source = SourceToken;
                    // don't add/change any sensors that were not already part of the list of sensors to poll.
                    if (!(Zone == 255))
                        LoggingSensor[Idx].Zone = Zone;
                    if (!(Instance == 255))
                        LoggingSensor[Idx].Instance = Instance;

                }
                else
                {

                    // Determine and call the write function cooresponding to a specific item.
                    switch (Row.Cells[SourceCol.Item].Value.ToString().StartsWith("Wafer TC: ") ? "Wafer TC Sensor" : Row.Cells[SourceCol.Item].Value.ToString())
                    {
                        // Writes go to ModelPid class 129 at the heater number as instance. Each
                        // item has its own member numbers, queued in the order source, zone,
                        // instance. For example, Set Point Source uses 37 for select, 6 for
                        // source, 8 for zone and 7 for instance.
                        case "Control Sensor":

                            if (NewSelection != "")
                                WriteModelClassMember(34, NewToken, "WideEnum", HeaterInstance);

                            break;

                        case "Calibration Sensor":

                            if (NewSelection != "")
                                WriteModelClassMember(64, NewToken, "WideEnum", HeaterInstance);

                            break;

                        case "Pedestal TC Sensor":
                            if (SourceSelection != "")
                                WriteModelClassMember(1, SourceToken, "WideEnum", HeaterInstance);

                            if (!(Zone == 255))
                                WriteModelClassMember(3, Zone, "Byte", HeaterInstance);

                            if (!(Instance == 255))
                                WriteModelClassMember(2, Instance, "Byte", HeaterInstance);
                            break;

                        case "Set Point Source":

                            if (NewSelection != "")
                                WriteModelClassMember(37, NewToken, "WideEnum", HeaterInstance);  //  Select

                            if (SourceSelection != "")
                                WriteModelClassMember(6, SourceToken, "WideEnum", HeaterInstance);

                            if (!(Zone == 255))
                                WriteModelClassMember(8, Zone, "Byte", HeaterInstance);

                            if (!(Instance == 255))
                                WriteModelClassMember(7, Instance, "Byte", HeaterInstance);

                            break;

                        case "Wafer TC Sensor":

                            if (SourceSelection != "")
                                WriteModelClassMember(64, SourceToken, "WideEnum", HeaterInstance);

                            if (!(Zone == 255))
                                WriteModelClassMember(66, Zone, "Byte", HeaterInstance);

                            if (!(Instance == 255))
                                WriteModelClassMember(65, Instance, "Byte", HeaterInstance);
                            break;

                        case "Remote Power":

                            if (SourceSelection != "")
                                WriteModelClassMember(55, SourceToken, "WideEnum", HeaterInstance);

                            if (!(Zone == 255))
                                WriteModelClassMember(57, Zone, "Byte", HeaterInstance);

                            if (!(Instance == 255))
                                WriteModelClassMember(56, Instance, "Byte", HeaterInstance);
                            break;
                    }
                }

            }// foreach grid row

        }// WriteGrid

        /// <summary>Write a value to the ModelPid supporting class.</summary>

        private void WriteModelClassMember(Byte MemberNumber, float Value, String Type, Byte Instance)
        {
            Transaction Request = new Transaction();

            // Nothing is queued when Device is null, although the Transaction was already created.
            if (Device == null)
                return;

            // The shared field is overwritten on every write, so it holds the manager of the last
            // device used.
            TransManagerRef = Device.TransManagerRef;

            Request.Command = "WriteSingle";
            Request.Instance = Instance;
            Request.Class = 129;  // ModelPid class 
            Request.ReadCallback = new Callback(WriteModelPidResponse);

            Request.Member = MemberNumber;
            Request.CoeIndex = 129;
            Request.Device = Device;
            Request.Address = Device.DeviceInfo.WatbusAddress;
            Request.DataType = Type;

            // Type must be "Float", "Byte" or "WideEnum", or no value is set. A Byte write
            // truncates the float, so 3.9 is sent as 3.
            if (Type == "Float")
                Request.FloatValue = Value;
            else if (Type == "Byte")
                Request.ByteValue = (byte)Value;
            else if (Type == "WideEnum")
                Request.UWordValue = (ushort)Value;

            Request.EcatDevice = Device.EtherCATDevice;
            if (Request.EcatDevice != null)
            {
                Request.EcatAddress = Device.EtherCATDevice.FixedAddress;
            }

            Request.WatbusDevice = Device.WatbusDevice;
            if (Request.WatbusDevice != null)
            {
                // Only the first Watbus connection of the device is used.
                Request.Connection = Device.WatbusConnections[0];
            }

            TransManagerRef.QueueRequest(Request);
        }

        private void WriteModelPidResponse(Transaction Trans)
        {
        }

        /// <summary> For each selected item in the logging list, make a read request. </summary>
        private void PollLoggingSensors()
        {
            List<Cmi> RequestList = new List<Cmi>();
            List<AttributeId> AttList = new List<AttributeId>();


            // A zone or an instance of zero means that these items are not relevant and should not be polled at all.
            byte SavedZone = 0;

            // Entries with zone 0 or instance 0 are skipped, but the index still advances past
            // them.
            if ((LoggingSensor[PollSensorNumber].Zone > 0) && (LoggingSensor[PollSensorNumber].Instance > 0))
            {
                SavedZone = LoggingSensor[PollSensorNumber].Zone;

                // Add reads until the next sensor is for a different module
                while ((LoggingSensor[PollSensorNumber].Zone == SavedZone)
                        && (RequestList.Count <= 16))
                {
                    Cmi Instruction;
                    Instruction = new Cmi();
                    Instruction.InstanceId = LoggingSensor[PollSensorNumber].Instance;

                    if (LoggingSensor[PollSensorNumber].Source == 240)
                        Instruction.ClassId = 0x19; // Math
 
                    if (LoggingSensor[PollSensorNumber].Source == 241)
                        Instruction.ClassId = 0x1A; // PV Math

                    if (LoggingSensor[PollSensorNumber].Source == 142)
                        Instruction.ClassId = 0x04; // TC Sensor

                    RequestList.Add(Instruction);
                }



               // Check to see if we will need to make multiple read random requests because there are too many sensors in the same zone or series in the same zone.
               // Not terribly likely to happen except in the ALD card with series sensors and a 7 sensors per channel limit.
               // So far I only care about the first sensor I find, the max of 16 should never happend during ixvatix because why would I ever need to see 16
               // simultaneous channel of ClassId==19 (Math)?

                if (LoggingSensor[PollSensorNumber].Source == 240)
                    ReadOneSensor(0x19, LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);



                if (LoggingSensor[PollSensorNumber].Source == 241)
                    ReadOneSensor(0x1A, LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);


                if (LoggingSensor[PollSensorNumber].Source == 142)
                    ReadOneSensor(0x04, LoggingSensor[PollSensorNumber].Zone, LoggingSensor[PollSensorNumber].Instance, PollSensorNumber);
            }

            // Round robin over all 48 entries: index 47 wraps to 0, so one full cycle takes 48
            // calls, skipped entries included. Entries past 47 in a longer list are never reached.
            PollSensorNumber++;
            if (PollSensorNumber >= NumberLoggingSensors)
                PollSensorNumber = 0;
        }

        private void ReadRandom(byte Zone, List<Cmi> RequestList, List<AttributeId> AttributeList )
        {
            Transaction Request = new Transaction();

            DeviceClass Device = FindDevice(Zone);

            // No read is queued when no on-line device has this zone.
            if (Device == null)
                return;

            TransManagerRef = Device.TransManagerRef;

            Request.Command = "ReadRandom";
            Request.ReadRandomRequestList = RequestList;
            Request.ReadRandomAttributesList = AttributeList;
            Request.ReadCallback = new Callback(ReadRandomResponse);
            Request.CoeIndex = 0;

            Request.Device = Device;
            Request.Address = Device.DeviceInfo.WatbusAddress;
            Request.EcatDevice = Device.EtherCATDevice;
            if (Request.EcatDevice != null)
            {
                Request.EcatAddress = Device.EtherCATDevice.FixedAddress;
            }

            Request.WatbusDevice = Device.WatbusDevice;
            if (Request.WatbusDevice != null)
            {
                Request.Connection = Device.WatbusConnections[0];
            }

            TransManagerRef.QueueRequest(Request);
        }

        private void ReadRandomResponse(Transaction Trans)
        {

        }

        // The controller reads random in zone order, but we don't really care because the controller was probably
        // reading a ton of devices in the bus so it had to reduced overhead as much as possible, whereas we are not
        // going to query for a lot of sensors at the same time.
        // Besides, we want to vary the module that we are asking for every single time to prevent any request/comm queue timeouts.

        private void ReadOneSensor(byte Class, byte Zone, byte Instance, int PollingSensorNumber)
        {
            Transaction Request = new Transaction();

            // This local Device hides the field of the same name. Sensor reads go to the module
            // found by the sensor's zone, not to the controller used for ModelPid writes.
            DeviceClass Device = FindDevice(Zone);

            if (Device == null)
                return;

            TransManagerRef = Device.TransManagerRef;

            Request.Command = "ReadSingle";
            Request.Instance = Instance;
            Request.Class = Class;
            Request.ReadCallback = new Callback(ReadSingleSensor);

            // Member 22 is the sensor value.
            if (Class==4)
                Request.Member = 22;
            else if (Class == 25)
                Request.Member = 22;
            else
                Request.Member = 22;

            Request.CoeIndex = 129;
            Request.Device = Device;
            Request.Address = Device.DeviceInfo.WatbusAddress;
            Request.EcatDevice = Device.EtherCATDevice;
            if (Request.EcatDevice != null)
            {
                Request.EcatAddress = Device.EtherCATDevice.FixedAddress;
            }

            Request.WatbusDevice = Device.WatbusDevice;
            if (Request.WatbusDevice != null)
            {
                Request.Connection = Device.WatbusConnections[0];
            }


            // Standard class reads do not respond with their instances, nor do they respond with class or attribute.
            // So we need to keep track of what sensor we were searching for here.
            Request.Tag = PollingSensorNumber;

            TransManagerRef.QueueRequest(Request);
        }

        private void ReadSingleSensor(Transaction Trans)
        {

            if (Trans == null)
                return;

            if (Trans.PointsList == null)
                return;

            int SensorListIndex;

            foreach (CmiPoint Param in Trans.PointsList)
            {
                // The tag holds the index of the logging sensor this request was made for.
                SensorListIndex = (int)Trans.Tag;

                // Only classes 4, 25 and 26 update SensorValue. Points of any other class, or any
                // member other than 22, leave the stored value as it was.
                if (Param.Class == 4) // TC
                {

                    switch (Param.Member)
                    {
                        case 22: // value... alternate could be PV status at 0
                            LoggingSensor[SensorListIndex].SensorValue = Param.FloatValue;
                            break;
                        
                    }
                }
                 
                if (Param.Class == 25 || Param.Class == 26) // Math, PV Math
                {
                    switch (Param.Member)
                    {
                        case 22: // value... alternate could be PV status at 0
                            LoggingSensor[SensorListIndex].SensorValue = Param.FloatValue;
                            break;
                    }
                }
            }

        }

        /// <summary> last resort, just encapsulates a search of the master device list for a specified module by its zone letter. </summary>


        private DeviceClass FindDevice(byte Zone)
        {
            // FindDevice returns the first device whose zone matches, or null when there is no
            // list or no match. Callers then queue nothing.
            if (AllDevices == null)
            {
                return null;
            }

            // Use the zone to search the list of currently on-line devices.
            foreach (DeviceClass device in AllDevices)
            {
                if (device.DeviceInfo.Zone == Zone)
                {
                    return device;
                }
            }
            return null;
        }
    }
}
