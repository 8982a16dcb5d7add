/*
 * Drives a PID loop tuning view: a 500 ms timer queues batches of class reads for the selected
 * loop, and each response callback copies the members it recognises into one shared
 * TuneValueClass. Every tick the grids are refreshed from that shared state, and after a short
 * warm-up the charts gain one point per series. Grid rows carry the matching ParameterClass in
 * their Tag, and WriteChanges uses those tags to send values typed into the write column.
 * SetupGridsAndCharts must run after the grids, charts and TransManagerRef are assigned and before
 * Start, because Start enables the timer it creates.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Drawing;

namespace Talvevan.Services
{
    /// <summary>
    /// Latest values returned by the device for the selected loop. Each field is overwritten by
    /// whichever response callback handles its member number, and is read by the grid and chart
    /// updates.
    /// </summary>
    class TuneValueClass
    {
        public Single Pv;
        public Single TargetSp;
        public Single ControllingSp;
        public Single Power;
        public Byte PvError;
        public Byte UserState;
        public Byte UserMode;
        public Byte ActualState;
        public Byte ActualMode;
        public Byte TuneOccurring;
        public Byte TuneState;
        public Single Pb;
        public Single It;
        public Single De;
        public Single PTerm;
        public Single ITerm;
        public Single DTerm;
        public Byte OplpEnable;
        public Single OplpDeviation;
        public Single OplpDetectTime;
        public Byte RampToSpEnable;
        public Single RampToSpRate;

    }

    class LoopTuningClass
    {
        //Parameter Row Number Constatants for PID Data Output_PI grid
        //Parameter Row Number Constatants for PID Outputs Data Output_DPI grid
        //all rows are read only
        const Int32 dROW_PROPBAND = 0;
        const Int32 dROW_INTEGRAL = 1;
        const Int32 dROW_DERIVATIVE = 2;
        const Int32 dROW_TUNE_STATUS = 3;
        const Int32 dROW_RAMP_TO_SP_ENABLE = 4;
        const Int32 dROW_RAMP_RATE = 5;
        const Int32 dROW_OPLP_ENABLE = 6;
        const Int32 dROW_OPLP_DEVIATION = 7;
        const Int32 dROW_OPLP_TIME = 8;

        //Parameter Row Number Constatants for PID Output_DPI grid
        const Int32 dROW_SP = 0;
        const Int32 dROW_PV = 1;
        const Int32 dROW_PV_STATUS = 2;
        const Int32 dROW_LOOP_STATUS = 3;
        const Int32 dROW_LOOP_MODE = 4;
        const Int32 dDEVICE_STATE = 5;
        const Int32 dROW_ACTIVE_SP = 6;

        //Parameter Row Number Constants for PID Inputs Data Output_WO grid
        const Int32 dROW_POWER = 0;
        const Int32 dROW_ACTIVE_STATE_ = 1;
        const Int32 dROW_ACTIVE_MODE = 2;
        const Int32 dROW_LOOP_ERROR = 3;
        const Int32 dROW_P_TERM = 4;
        const Int32 dROW_I_TERM = 5;
        const Int32 dROW_D_TERM = 6;

        //Column Number Constants
        const Int32 NAME_COLUMN = 0;
        /// <summary>
        /// Column 1 shows the polled value and column 2 holds the text the user types; WriteRow
        /// reads and then clears column 2.
        /// </summary>
        const Int32 VALUE_COLUMN = 1;
        const Int32 WRITE_COLUMN = 2;

        /// <summary>
        /// Loop instance used by every poll and by WriteRow; grid Tag lookups always use instance 1
        /// instead.
        /// </summary>
        public byte CurrentLoop = 1;

        public TransactionManagerClass TransManagerRef;
        public ParameterSetClass ParameterSet;
        public DeviceClass Device;



        public TuneValueClass TuneValue;

        /// <summary>
        /// Created in SetupGridsAndCharts and enabled only by Start.
        /// </summary>
        private Timer PollingTimer;

        public DataGridView InputValuesGrid;
        public DataGridView InputMappingGrid;
        public DataGridView OutputValuesGrid;
        public DataGridView OutputMappingGrid;
        public DataGridView PidGrid;

        public Chart InputChart;
        public Chart OutputChart;

        Series InputSeries;
        Series SpSeries;
        Series PowerSeries;
        Series PTermSeries;
        Series ITermSeries;
        Series DTermSeries;

        /// <summary>
        /// X coordinate shared by all six series; it advances by 1 per charted tick, not by elapsed
        /// time.
        /// </summary>
        Single CurrentX= 1;
        
        // don't draw the first few datapoints - wait for the polling times to catch up
        int ChartReady = 3;

        /// <summary>
        /// The charts and grid rows must exist before the first tick, because the tick writes to
        /// fixed row indices and cached series.
        /// </summary>
        public void SetupGridsAndCharts()
        {
            SetupCharts();
            SetupPidGrid();
            SetupInputValuesGrid();
            SetupOutputValuesGrid();
            

            TuneValue = new TuneValueClass();

            PollingTimer = new Timer();
            PollingTimer.Enabled = false;
            // At 500 ms the timer ticks twice a second; this interval sets both the poll rate and
            // the chart spacing.
            PollingTimer.Interval = 500;
            PollingTimer.Tick += new EventHandler(PollingTimer_Tick);
        
        }
        public void Start(DeviceClass Dev)
        {
            if (Dev == null) return;
            Device = Dev;
            // The device's parameter template is loaded before polling starts, since every poll
            // finds its addressing through Device.ParameterSet.
            Device.ParameterSet.LoadParameterTemplateFromFile(Device.Type);
            ParameterSet = Device.ParameterSet;
            PollingTimer.Enabled = true;
        }

        /// <summary>
        /// Each full tick queues up to 8 reads: three input polls, two output reads, and one read
        /// each of the 4001, 8000 and closed-loop groups. The grids show whatever the callbacks
        /// have stored in TuneValue by the time the tick reaches the update step.
        /// </summary>
        void PollingTimer_Tick(object sender, EventArgs e)
        {
            // if not too busy, read inputs
            // Don't stack up too many transactions.  Skip a poll if the watbus queue holds more than 8 items.
            if (TransManagerRef.GetWatbusRequestQueueSize() > 8)
                return;

            // Poll the inputs first.
            PollInputs(Device);
            // Input polls are interleaved between the other group reads so that PV is refreshed
            // several times within one tick.
            Read4001Params(Device);
            ReadPdoOutputs(Device);

            // Poll inputs (again) to make PV updates occur closer
            // in time to the PID and power terms that control
            // the process towards that PV.
            PollInputs(Device);
            Read8000Params(Device);
            PollInputs(Device);
            ReadPdoOutputs(Device);
            
            // Poll the Closed Loop Parameters - though these have more detailed names, the data is essentially the same
            ReadClp(Device);
            
            // update the grids
            UpdatePidGrid();
            UpdateInputValuesGrid();
            UpdateOutputValuesGrid();

            
            // there's a delay between Watbus, usb, and ecat.  The charts look better if they don't catch up immediately, but are a few ticks behind the pid parameter reads
            if (ChartReady > 0)
            {
                // With ChartReady starting at 3, the first three ticks draw nothing and charting
                // begins on the fourth tick.
                ChartReady--;
            }
            else
                UpdateCharts();
        }

        /// <summary>
        /// RMZ devices get a real input poll; every other device type is routed to PollRmInputs.
        /// </summary>
        void PollInputs(DeviceClass Device)
        {
            if (Device.Type == "RMZ")
                PollRmzInputs(Device);
            else
                PollRmInputs(Device);
        }

        /// <summary>
        /// Takes effect on the next tick, because every poll reads CurrentLoop when it builds its
        /// transaction.
        /// </summary>
        public void SetLoopNumber(byte Loop)
        {
            CurrentLoop = Loop;
        }
    
        void PollRmzInputs(DeviceClass Device)
        {
            Transaction trans = new Transaction();

            // The parameter found with codes 0xE0, 17 and the current loop supplies the CoE
            // coordinates; if none is found, this poll is skipped.
            ParameterClass Param = Device.ParameterSet.FindParamViaCMI(0xE0, 17, CurrentLoop);
            if (Param == null)
                return;
            // A class read returns every member of the instance, which PollInputResponse then
            // sorts by member number.
            trans.Command = "ReadClass";
            trans.Instance = CurrentLoop ;
            trans.Class = Param.Class ;
            trans.Member = Param.Member ;
            trans.ReadCallback = PollInputResponse;
            trans.CoeIndex = Param.CoeIndex ;
            trans.CoeSubIndex = Param.CoeSubIndex ;
            trans.Device = Device ;
            // The Watbus address is set on the transaction, and the EtherCAT and Watbus fields are
            // filled only for the links the device actually has.
            trans.Address = Device.DeviceInfo.WatbusAddress;
            trans.EcatDevice = Device.EtherCATDevice;
            if (trans.EcatDevice != null)
                trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = Device.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = Device.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);


        }

        void PollRmInputs(DeviceClass Device)
        {
        }

        /// <summary>
        /// Stores the members it recognises from the input class response into TuneValue; any other
        /// member leaves the state unchanged.
        /// </summary>
        void PollInputResponse(Transaction Trans)
        {

            // since this was a class read of the current instance, we can loop through all the points in the transaction to pull out the data

            foreach (CmiPoint Pt in Trans.PointsList)
            {

                switch (Pt.Member)
                {
                    case 17:
                        TuneValue.Pv = Pt.FloatValue;
                        break;
                    case 3:
                        TuneValue.PvError = Pt.ByteValue;
                        break;
                    case 18:
                        TuneValue.Power = Pt.FloatValue;
                        break ;
                    case 22:
                        TuneValue.ControllingSp = Pt.FloatValue;
                        break;
                    case 2:
                        TuneValue.ActualMode = Pt.ByteValue;
                        break;
                    case 1:
                        TuneValue.ActualState  = Pt.ByteValue;
                        break;
                    case 4:
                        TuneValue.TuneOccurring = Pt.ByteValue;
                        break;
                    // Member 4 writes TuneOccurring and member 26 writes TuneState.
                    case 26:
                        TuneValue.TuneState = Pt.ByteValue;
                        break;
                    // Members 21, 19 and 20 are received but not stored.
                    case 21:
                        break;
                    case 19:
                        break;
                    case 20:       // device state
                        break;
                    default :
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the class that holds Pb, It and De, looked up with codes 0xe2 and 38; this read is
        /// skipped when no parameter is found.
        /// </summary>
        void Read8000Params(DeviceClass Device)
        {
            Transaction trans = new Transaction();

            ParameterClass Param = Device.ParameterSet.FindParamViaCMI(0xe2, 38, CurrentLoop);    
            if (Param == null)
                return;
            trans.Command = "ReadClass";
            trans.Instance = CurrentLoop;
            trans.Class = Param.Class;
            trans.Member = Param.Member;
            trans.ReadCallback = Read8000Response;
            trans.CoeIndex = Param.CoeIndex;
            trans.CoeSubIndex = Param.CoeSubIndex;
            trans.Device = Device;
            trans.Address = Device.DeviceInfo.WatbusAddress;
            trans.EcatDevice = Device.EtherCATDevice;
            if (trans.EcatDevice != null)
                trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = Device.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = Device.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);

        }

        /// <summary>
        /// Members 38, 39 and 40 hold the proportional band, integral and derivative values shown
        /// in PidGrid rows 0 to 2.
        /// </summary>
        void Read8000Response(Transaction Trans)
        {
            foreach (CmiPoint Pt in Trans.PointsList)
            {

                switch (Pt.Member)
                {
                    case 38:
                        TuneValue.Pb = Pt.FloatValue;
                        break;
                    case 39:
                        TuneValue.It = Pt.FloatValue;
                        break;
                    case 40:
                        TuneValue.De = Pt.FloatValue;
                        break;
                  }
            }
        }

        /// <summary>
        /// Reads the ramp and open-loop settings class, looked up with codes 0xc3 and 47.
        /// </summary>
        void Read4001Params(DeviceClass Device)
        {
            Transaction trans = new Transaction();

            ParameterClass Param = Device.ParameterSet.FindParamViaCMI(0xc3, 47, CurrentLoop);
            if (Param == null)
                return;
            trans.Command = "ReadClass";
            trans.Instance = CurrentLoop;
            trans.Class = Param.Class;
            trans.Member = Param.Member;
            trans.ReadCallback = Read4001Response;
            trans.CoeIndex = Param.CoeIndex;
            trans.CoeSubIndex = Param.CoeSubIndex;
            trans.Device = Device;
            trans.Address = Device.DeviceInfo.WatbusAddress;
            trans.EcatDevice = Device.EtherCATDevice;
            if (trans.EcatDevice != null)
                trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = Device.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = Device.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);

        }

        /// <summary>
        /// Member 48 is the detect time and member 49 is the deviation; the case order does not
        /// follow the member numbers.
        /// </summary>
        void Read4001Response(Transaction Trans)
        {
            foreach (CmiPoint Pt in Trans.PointsList)
            {

                switch (Pt.Member)
                {
                    case 47:
                        TuneValue.OplpEnable = Pt.ByteValue;
                        break;
                    case 49:
                        TuneValue.OplpDeviation = Pt.FloatValue;
                        break;
                    case 48:
                        TuneValue.OplpDetectTime = Pt.FloatValue;
                        break;
                    case 32:
                        TuneValue.RampToSpEnable = Pt.ByteValue;
                        break;
                    case 33:
                        TuneValue.RampToSpRate = Pt.FloatValue;
                        break;
                   
                }
            }
        }

        /// <summary>
        /// Unlike the other reads, this one needs no parameter lookup: it names class 75 directly
        /// and sends CoE index and subindex 0.
        /// </summary>
        void ReadClp(DeviceClass Device)
        {
            Transaction trans = new Transaction();


            trans.Command = "ReadClass";
            trans.Instance = CurrentLoop;
            trans.Class = 75;
            trans.ReadCallback = ReadClpResponse;
            trans.CoeIndex = 00;
            trans.CoeSubIndex = 00;
            trans.Device = Device;
            trans.Address = Device.DeviceInfo.WatbusAddress;
            trans.EcatDevice = Device.EtherCATDevice;
            if (trans.EcatDevice != null)
                trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = Device.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = Device.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);

        }

        void ReadClpResponse(Transaction Trans)
        {
            foreach (CmiPoint Pt in Trans.PointsList)
            {

                switch (Pt.Member)
                {
                    case 48:
                        TuneValue.PTerm = Pt.FloatValue;
                        break;
                    case 49:
                        TuneValue.ITerm = Pt.FloatValue;
                        break;
                    case 50 :
                        TuneValue.DTerm = Pt.FloatValue;
                        break;

                }
            }
        }

        /// <summary>
        /// Reads the user-side loop class; the response also carries the user state (member 1) and
        /// user mode (member 2).
        /// </summary>
        void ReadPdoOutputs(DeviceClass Device)
        {
            Transaction trans = new Transaction();

            ParameterClass Param = Device.ParameterSet.FindParamViaCMI(0xe1, 17, CurrentLoop);    // NVM TargetSP is class e1, member 17
            if (Param == null)
                return;
            trans.Command = "ReadClass";
            trans.Instance = CurrentLoop;
            trans.Class = Param.Class;
            trans.Member = Param.Member;
            trans.ReadCallback = ReadOutputPdoResponse;
            trans.CoeIndex = Param.CoeIndex;
            trans.CoeSubIndex = Param.CoeSubIndex;
            trans.Device = Device;
            trans.Address = Device.DeviceInfo.WatbusAddress;
            trans.EcatDevice = Device.EtherCATDevice;
            if (trans.EcatDevice != null)
                trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            trans.WatbusDevice = Device.WatbusDevice;
            if (trans.WatbusDevice != null)
            {
                trans.Connection = Device.WatbusConnections[0];
            }
            TransManagerRef.QueueRequest(trans);


        }

        /// <summary>
        /// Fills the user-requested state, mode and target SP shown in InputValuesGrid rows 0, 3
        /// and 4.
        /// </summary>
        void ReadOutputPdoResponse(Transaction Trans)
        {
            foreach (CmiPoint Pt in Trans.PointsList)
            {

                switch (Pt.Member)
                {
                    case 2 :
                        TuneValue.UserMode = Pt.ByteValue;
                        break;
                    case 1 :
                        TuneValue.UserState = Pt.ByteValue;
                        break;
                    case 17 :
                        TuneValue.TargetSp = Pt.FloatValue;
                        break;
                }
            }
        }

        /// <summary>
        /// InputChart needs at least two series and OutputChart at least four, or the indexing here
        /// throws.
        /// </summary>
        void SetupCharts()
        {


            InputSeries = InputChart.Series[0];
            InputSeries.Color = Color.DarkRed;

            SpSeries = InputChart.Series[1];
            SpSeries.Color = Color.Blue;

            PowerSeries = OutputChart.Series[0];
            PowerSeries.Color = Color.Blue;
            PowerSeries.LegendText = "% Power";

            PTermSeries = OutputChart.Series[1];
            PTermSeries.Color = Color.DarkRed;
            PTermSeries.LegendText = "P Term";

            ITermSeries = OutputChart.Series[2];
            ITermSeries.Color = Color.Green ;
            ITermSeries.LegendText = "I Term";

            DTermSeries = OutputChart.Series[3];
            DTermSeries.Color = Color.Orange ;
            DTermSeries.LegendText = "D Term";
        }

        void UpdateCharts()
        {
            // Only the PV and SP series are cleared, and only once they hold more than 7200
            // points; at 500 ms per tick that is about one hour.
            if (InputSeries.Points.Count > 7200)
                InputSeries.Points.Clear();

            if (SpSeries.Points.Count > 7200)
                SpSeries.Points.Clear();
                        
            InputSeries.Points.AddXY(CurrentX, TuneValue.Pv);
            SpSeries.Points.AddXY(CurrentX, TuneValue.ControllingSp);
            PowerSeries.Points.AddXY(CurrentX, TuneValue.Power);
            PTermSeries.Points.AddXY(CurrentX, TuneValue.PTerm);
            ITermSeries.Points.AddXY(CurrentX, TuneValue.ITerm);
            DTermSeries.Points.AddXY(CurrentX, TuneValue.DTerm);

            // Advances once per call, so every series gets exactly one point per charted tick.
            CurrentX++;

        }

        /// <summary>
        /// The nine rows appear in the same order as the dROW_ constants from PROPBAND to
        /// OPLP_TIME, and UpdatePidGrid addresses them by those indices.
        /// </summary>
        void SetupPidGrid()
        {
            // PID Output grid
            PidGrid.Rows.Add();  // Propband 
            PidGrid.Rows.Add();  // Integral 
            PidGrid.Rows.Add();  // Derivative 
            PidGrid.Rows.Add();  // Tune Status
            PidGrid.Rows[0].Cells[0].Value = "Propband";
            PidGrid.Rows[1].Cells[0].Value = "Integral";
            PidGrid.Rows[2].Cells[0].Value = "Derivative";
            PidGrid.Rows[3].Cells[0].Value = "Tune Status";


            PidGrid.Rows.Add();  // Ramp to SP enable
            PidGrid.Rows.Add();  // Ramp Rate
            PidGrid.Rows[4].Cells[0].Value = "Ramp To SP Enable";
            PidGrid.Rows[5].Cells[0].Value = "Ramp Rate";
            
            PidGrid.Rows.Add();  // OpenLoop Enable
            PidGrid.Rows.Add();  // Deviation
            PidGrid.Rows.Add();  // Time
            
            PidGrid.Rows[6].Cells[0].Value = "OpenLoop Detect Enable";
            PidGrid.Rows[7].Cells[0].Value = "OpenLoop Deviation";
            PidGrid.Rows[8].Cells[0].Value = "OpenLoop Detect Time";
         
        }

        void UpdatePidGrid()
        {
            PidGrid.Rows[0].Cells[1].Value = TuneValue.Pb.ToString("F1");   // Propband 
            // Each Tag is looked up again on every tick at instance 1; WriteRow later copies it
            // and retargets the copy to CurrentLoop.
            PidGrid.Rows[0].Tag = ParameterSet.FindParamViaCMI(0xe2, 38, 1);

            PidGrid.Rows[1].Cells[1].Value = TuneValue.It.ToString("F1");  // Integral 
            PidGrid.Rows[1].Tag = ParameterSet.FindParamViaCMI(0xe2, 39, 1);

            PidGrid.Rows[2].Cells[1].Value = TuneValue.De.ToString("F1");  // Derivative 
            PidGrid.Rows[2].Tag = ParameterSet.FindParamViaCMI(0xe2, 40, 1);

            if (TuneValue.TuneOccurring == 1)
                PidGrid.Rows[3].Cells[1].Value = "1 = Tuning";
            else
                PidGrid.Rows[3].Cells[1].Value = "0 = Not Tuning";

            // A RampToSpEnable value outside 0 to 3 leaves the cell showing its previous text.
            if (TuneValue.RampToSpEnable == 0)
                PidGrid.Rows[4].Cells[1].Value = "0 = Off";
            else if (TuneValue.RampToSpEnable == 1)
                PidGrid.Rows[4].Cells[1].Value = "1 = Startup";
            else if (TuneValue.RampToSpEnable == 2)
                PidGrid.Rows[4].Cells[1].Value = "2 = SP Change";
            else if (TuneValue.RampToSpEnable == 3)
                PidGrid.Rows[4].Cells[1].Value = "3 = SP and Startup";
            PidGrid.Rows[4].Tag = ParameterSet.FindParamViaCMI(0xc3, 32, 1);

            PidGrid.Rows[5].Cells[1].Value = (TuneValue.RampToSpRate.ToString("F1"));  // Ramp Rate 
            PidGrid.Rows[5].Tag = ParameterSet.FindParamViaCMI(0xc3, 33, 1);

            if (TuneValue.OplpEnable == 1)
                PidGrid.Rows[6].Cells[1].Value = "1 = Enabled";
            else
                PidGrid.Rows[6].Cells[1].Value = "0 = Disabled";
            PidGrid.Rows[6].Tag = ParameterSet.FindParamViaCMI(0xc3, 47, 1);

            PidGrid.Rows[7].Cells[1].Value = TuneValue.OplpDeviation.ToString("F1"); ;  // OpenLoop Deviation
            PidGrid.Rows[7].Tag = ParameterSet.FindParamViaCMI(0xc3, 49, 1);

            PidGrid.Rows[8].Cells[1].Value = TuneValue.OplpDetectTime.ToString("F1") ; // OpenLoop Time
            PidGrid.Rows[8].Tag = ParameterSet.FindParamViaCMI(0xc3, 48, 1);

        }

        /// <summary>
        /// Rows 1 and 2 get a read-only, grey write cell, and they never receive a Tag, so WriteRow
        /// skips them.
        /// </summary>
        void SetupInputValuesGrid()
        {
            InputValuesGrid.Rows.Add();  // Target SP 
            InputValuesGrid.Rows.Add();  // PV
            InputValuesGrid.Rows.Add();  // Sensor Status 
            InputValuesGrid.Rows.Add();  // Loop State
            InputValuesGrid.Rows.Add();  // Loop Mode
            InputValuesGrid.Rows.Add();  // Device State


            InputValuesGrid.Rows[0].Cells[0].Value = "Target SP";
            InputValuesGrid.Rows[1].Cells[0].Value = "Process Temperature";
            // Cell index 2 is the write column, the same WRITE_COLUMN that WriteRow reads.
            InputValuesGrid.Rows[1].Cells[WRITE_COLUMN].ReadOnly = true;
            InputValuesGrid.Rows[1].Cells[WRITE_COLUMN].Style.BackColor = Color.LightGray;
            InputValuesGrid.Rows[2].Cells[0].Value = "Sensor Status";
            InputValuesGrid.Rows[2].Cells[WRITE_COLUMN].ReadOnly = true;
            InputValuesGrid.Rows[2].Cells[WRITE_COLUMN].Style.BackColor = Color.LightGray;
            InputValuesGrid.Rows[3].Cells[0].Value = "User Loop State";
            InputValuesGrid.Rows[3].Cells[WRITE_COLUMN].ToolTipText = "0 = Loop Off\r\n1 = Loop On";
            InputValuesGrid.Rows[4].Cells[0].Value = "User Loop Mode";
            InputValuesGrid.Rows[4].Cells[WRITE_COLUMN].ToolTipText = "0 = Auto Closed Loop\r\n1 = Manual Open Loop";
            InputValuesGrid.Rows[5].Cells[0].Value = "Device State";

        }

        /// <summary>
        /// Only rows 0, 3 and 4 get a Tag, so these are the only rows of this grid that
        /// WriteChanges can send.
        /// </summary>
        void UpdateInputValuesGrid()
        {
            InputValuesGrid.Rows[0].Cells[1].Value = TuneValue.TargetSp.ToString("F1");  // Class 0xe1, instance 1, member 17
            InputValuesGrid.Rows[0].Tag = ParameterSet.FindParamViaCMI(0xe1, 17, 1);
            InputValuesGrid.Rows[1].Cells[1].Value = TuneValue.Pv.ToString("F1");  // PV
            InputValuesGrid.Rows[2].Cells[1].Value = TuneValue.PvError.ToString();  // Sensor Status

            if (TuneValue.UserState == 1)
                InputValuesGrid.Rows[3].Cells[1].Value = "1 = Loop On";
            else
                InputValuesGrid.Rows[3].Cells[1].Value = "0 = Loop Off";
            InputValuesGrid.Rows[3].Tag = ParameterSet.FindParamViaCMI(0xe1, 1, 1);

            if (TuneValue.UserMode == 1)
                InputValuesGrid.Rows[4].Cells[1].Value = "1 = Manual";
            else
             InputValuesGrid.Rows[4].Cells[1].Value = "0 = Auto";
            InputValuesGrid.Rows[4].Tag = ParameterSet.FindParamViaCMI(0xe1, 2, 1);
            // The device state row is always blanked.
            InputValuesGrid.Rows[5].Cells[1].Value = ""; // Device State

        }

        /// <summary>
        /// This grid has no Tags and is not passed to WriteChanges, so it is display-only.
        /// </summary>
        void SetupOutputValuesGrid()
        {
            OutputValuesGrid.Rows.Add();  // Power 
            OutputValuesGrid.Rows.Add();  // Active Loop State
            OutputValuesGrid.Rows.Add();  // Active Loop Mode
            OutputValuesGrid.Rows.Add();  // Loop Error
            OutputValuesGrid.Rows[0].Cells[0].Value = "Power";
            OutputValuesGrid.Rows[1].Cells[0].Value = "Actual Loop State";
            OutputValuesGrid.Rows[2].Cells[0].Value = "Actual Loop Mode";
            OutputValuesGrid.Rows[3].Cells[0].Value = "Controlling SP";

            OutputValuesGrid.Rows.Add();  // P Term
            OutputValuesGrid.Rows.Add();  // I Term
            OutputValuesGrid.Rows.Add();  // D Term
            OutputValuesGrid.Rows[4].Cells[0].Value = "P Term";
            OutputValuesGrid.Rows[5].Cells[0].Value = "I Term";
            OutputValuesGrid.Rows[6].Cells[0].Value = "D Term";



        }

        void UpdateOutputValuesGrid()
        {
            OutputValuesGrid.Rows[0].Cells[1].Value = TuneValue.Power.ToString("F1");

            if (TuneValue.ActualState == 1)
                OutputValuesGrid.Rows[1].Cells[1].Value = "1 = Loop On" ;
            else
                OutputValuesGrid.Rows[1].Cells[1].Value = "0 = Loop Off";

            if (TuneValue.ActualMode == 1)
                OutputValuesGrid.Rows[2].Cells[1].Value = "1 = Manual";
            else
                OutputValuesGrid.Rows[2].Cells[1].Value = "0 = Auto";

            // The SP and PID terms are shown with two decimals, while power and the other grids
            // use one.
            OutputValuesGrid.Rows[3].Cells[1].Value = TuneValue.ControllingSp.ToString("F2");
            OutputValuesGrid.Rows[4].Cells[1].Value = TuneValue.PTerm.ToString("F2");
            OutputValuesGrid.Rows[5].Cells[1].Value = TuneValue.ITerm.ToString("F2");
            OutputValuesGrid.Rows[6].Cells[1].Value = TuneValue.DTerm.ToString("F2");

        }

        /// <summary>
        /// Sends each row of the input and PID grids in turn; rows without a Tag or without write
        /// text are skipped.
        /// </summary>
        public void WriteChanges()
        {
            foreach (DataGridViewRow Row in InputValuesGrid.Rows)
            {
                WriteRow(Row);
            }
            foreach (DataGridViewRow Row in PidGrid.Rows)
            {
                WriteRow(Row);
            }
        }

        /// <summary>
        /// Empty or null write cells mean nothing to send.
        /// </summary>
        private void WriteRow(DataGridViewRow Row)
        {
        
            
            if (Row.Cells[WRITE_COLUMN].Value == null)
                return;

            if (Row.Cells[WRITE_COLUMN].Value.ToString() == "")
                return;

            string StringValue = Row.Cells[WRITE_COLUMN].Value.ToString();

            Single SingleValue;
            byte ByteValue; 

            // The Tag is the ParameterClass set during the last grid refresh; rows without one,
            // such as the tune status row, stop here.
            ParameterClass Param = Row.Tag as ParameterClass ;

            if (Param == null)
                return;
            // The parameter set's object stays at instance 1; the write goes through a copy.
            Param = Param.ShallowCopy();

            // Only float and byte data types are handled; any other type returns and leaves the
            // typed text in the cell.
            switch (Param.DataType)
            {
                case "REAL":
                case "Float":
                    if (Single.TryParse(StringValue, out SingleValue))
                    {
                        Param.WriteValue.Float = SingleValue;
                        // The copy's Instance is set here so that DoWrite addresses the loop now
                        // selected.
                        Param.Instance = CurrentLoop;
                        Param.DoWrite(Device, TransManagerRef);
                        // The write cell is cleared only after a successful parse and queue; text
                        // that fails to parse stays in the cell for correction.
                        Row.Cells[WRITE_COLUMN].Value = "";
                    }
                    break ;
                case "USINT":
                case "Byte":
                    if (Byte.TryParse(StringValue, out ByteValue))
                    {
                        Param.WriteValue.Byte = ByteValue;
                        Param.Instance = CurrentLoop;
                        Param.DoWrite(Device, TransManagerRef);
                        Row.Cells[WRITE_COLUMN].Value = "";
                    }
                    break;
                // Unhandled data types are neither written nor cleared.
                default:
                    return ;
            }
        }
    }
}
