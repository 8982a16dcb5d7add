/*
 * Displays two heater zones side by side in a grid, sends a per-channel reset command from the
 * grid, and steps the bounds of a chart's axes. The grid columns map AtsZone[0] to the inner
 * column and AtsZone[1] to the outer column. Grid must be assigned before Setup or RefreshGrid is
 * called. Setup wires the click handler; a click on a "Click" cell builds a write transaction and
 * queues it on DeviceRef's transaction manager. The chart methods assume Chart has at least one
 * ChartArea and move one Y or X bound by a step sized from the current axis range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan.IxvaTix
{
    public class AtsClass
    {
        /// <summary>
        /// Fixed column positions the grid must provide: name at 0, zone 0 at 1, zone 1 at 2, units
        /// at 3.
        /// </summary>
        private int ColumnName  = 0;
        private int ColumnInner = 1;
        private int ColumnOuter = 2;
        private int ColumnUnits = 3;
        /// <summary>
        /// RefreshGrid reads entries 0 and 1 directly, so the list must keep at least the two zones
        /// the constructor adds.
        /// </summary>
        public List<AtsZoneClass> AtsZone;
        public DataGridView Grid=null;
        public Chart Chart = null;
        public DeviceClass DeviceRef = null;
        #region Constuctors and MakeDataSets

        //Constructor
        public AtsClass()
        {
            AtsZone = new List<AtsZoneClass>();
            AtsZone.Add(new AtsZoneClass());
            AtsZone.Add(new AtsZoneClass());
        }
        #endregion

        /// <summary>
        /// Row tag for display-only rows; the reset row is tagged 0x40 instead, so code reading
        /// Row.Tag can tell the two apart.
        /// </summary>
        private const byte READ_ONLY = 0xFF;
        #region Grid
        //Grid Related
        public void RefreshGrid()
        {
            int RowCounter = 0;
            Color BlackText = Color.Black;
            DataGridViewRow Row;
            while (Grid.Rows.Count < 20) Grid.Rows.Add();
            BlackText = Color.Black;
            // RowCounter advances once per row, so the order of these blocks is the display order;
            // inserting a row shifts every later row and needs the 20-row pad raised.
            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Heater Voltage";
            Row.Cells[ColumnUnits].Value = "V RMS";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].FilteredHeaterVoltage.ToString("F3");
            Row.Cells[ColumnOuter].Value = AtsZone[1].FilteredHeaterVoltage.ToString("F3");

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Terminal Voltage";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].TerminalVoltage.ToString("F1");
            Row.Cells[ColumnOuter].Value = AtsZone[1].TerminalVoltage.ToString("F1");

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Heater Current";
            Row.Cells[ColumnUnits].Value = "A";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].FilteredHeaterCurrent.ToString("F4");
            Row.Cells[ColumnOuter].Value = AtsZone[1].FilteredHeaterCurrent.ToString("F4");

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Heater Resistance";
            Row.Cells[ColumnUnits].Value = "Ω";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].FilteredHeaterResistance.ToString("F4");
            Row.Cells[ColumnOuter].Value = AtsZone[1].FilteredHeaterResistance.ToString("F4"); 

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Line Voltage";
            Row.Cells[ColumnUnits].Value = "V RMS";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].LineVoltage.ToString("F1");
            Row.Cells[ColumnOuter].Value = AtsZone[1].LineVoltage.ToString("F1");

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Wattage";
            Row.Cells[ColumnUnits].Value = "W";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].FilteredWattage.ToString("F1");
            Row.Cells[ColumnOuter].Value = AtsZone[1].FilteredWattage.ToString("F1"); 

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "HeatSink Temp";
            Row.Cells[ColumnUnits].Value = "⁰C";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].HeatSinkTemp.ToString("F1");
            Row.Cells[ColumnOuter].Value = AtsZone[1].HeatSinkTemp.ToString("F1");

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Line Frequency";
            Row.Cells[ColumnUnits].Value = "Hz";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].LineFrequency.ToString("F1");
            Row.Cells[ColumnOuter].Value = AtsZone[1].LineFrequency.ToString("F1");

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Heater Temp.";
            Row.Cells[ColumnUnits].Value = "⁰C";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].TwoWireTemperature.ToString("F1"); 
            Row.Cells[ColumnOuter].Value = AtsZone[1].TwoWireTemperature.ToString("F1");

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "TC Sensor Temp.";
            Row.Cells[ColumnUnits].Value = "⁰C";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            // Each zone's ModelPidRef must be set before refreshing, since the sensor value is
            // read through it.
            Row.Cells[ColumnInner].Value = AtsZone[0].ModelPidRef.TcSensor.ToString("F1");
            Row.Cells[ColumnOuter].Value = AtsZone[1].ModelPidRef.TcSensor.ToString("F1");

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Harness Resistance";
            Row.Cells[ColumnUnits].Value = "Ω";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            // Wiring resistance is the drop between terminal and heater voltage divided by
            // current, e.g. terminal 120 V, heater 118 V, current 4 A gives 0.5, shown as
            // "0.5000". With zero or negative current the cell stays at 0 instead of dividing by
            // zero.
            float HarnessResistance = 0;
            if (AtsZone[0].FilteredHeaterCurrent > 0)
                HarnessResistance = (AtsZone[0].TerminalVoltage - AtsZone[0].FilteredHeaterVoltage) / AtsZone[0].FilteredHeaterCurrent;
            float HarnessResistance1 = 0;
            if (AtsZone[1].FilteredHeaterCurrent > 0)
                HarnessResistance1 = (AtsZone[1].TerminalVoltage - AtsZone[1].FilteredHeaterVoltage) / AtsZone[1].FilteredHeaterCurrent;

            Row.Cells[ColumnInner].Value = HarnessResistance.ToString("F4");
            Row.Cells[ColumnOuter].Value = HarnessResistance1.ToString("F4");

            // A new style object is built on every refresh; the second Font line derives a bold
            // version of the Arial 12 font and applies it only to the name cell of the Metrics
            // row.
            DataGridViewCellStyle Heading = new DataGridViewCellStyle();
            Heading.Font = new Font("Arial", 12);
            Heading.Font = new Font(Heading.Font, FontStyle.Bold);

            // Section heading row: no inner or outer value is written, so those cells keep
            // whatever they already hold.
            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Metrics";
            Row.Cells[ColumnName].Style = Heading;
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;

            //Diagnostics
            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Send Manual Reset";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            // Same value as the Member that WriteResetCommand sends.
            Row.Tag = 0x40;//WRITE ONLY
            // This exact text is what Grid_Click matches to send a reset, so renaming it stops the
            // button from working.
            Row.Cells[ColumnInner].Value = "Click";
            Row.Cells[ColumnOuter].Value = "Click";

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "RxDataTransferComplete";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            // Diagnostic counters are shown unformatted; the row label is the only description of
            // each counter's meaning.
            Row.Cells[ColumnInner].Value = AtsZone[0].Merics41.ToString();
            Row.Cells[ColumnOuter].Value = AtsZone[1].Merics41.ToString(); 

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Config Writes (6 per)";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].Merics42.ToString();
            Row.Cells[ColumnOuter].Value = AtsZone[1].Merics42.ToString(); 

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "ErrorNotification";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].Merics43.ToString();
            Row.Cells[ColumnOuter].Value = AtsZone[1].Merics43.ToString(); 

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Reset Acked";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].Merics44.ToString();
            Row.Cells[ColumnOuter].Value = AtsZone[1].Merics44.ToString(); 

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "SpiOverrunError";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].Merics45.ToString();
            Row.Cells[ColumnOuter].Value = AtsZone[1].Merics45.ToString(); 

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "Reset Requested";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].Merics46.ToString();
            Row.Cells[ColumnOuter].Value = AtsZone[1].Merics46.ToString(); 

            Row = Grid.Rows[RowCounter++];
            Row.Cells[ColumnName].Value = "ToSemSyncTransfer";
            Row.Cells[ColumnUnits].Value = "";
            Row.DefaultCellStyle.ForeColor = BlackText;
            Row.Tag = READ_ONLY;
            Row.Cells[ColumnInner].Value = AtsZone[0].Merics47.ToString();
            Row.Cells[ColumnOuter].Value = AtsZone[1].Merics47.ToString(); 
        }
        /// <summary>
        /// Call once after Grid is assigned; each call adds another handler, so a second call would
        /// queue two resets per click.
        /// </summary>
        public void Setup()
        {
            Grid.Click += new EventHandler(Grid_Click);
        }
        private void Grid_Click(object sender, EventArgs e)
        {
            // Ignores clicks with nothing selected or on an empty cell before reading the text.
            if (Grid.SelectedCells.Count == 0 || Grid.SelectedCells[0].Value == null) return;
		    String buttonValue = Grid.SelectedCells[0].Value.ToString();

            // Only the cell text is checked, and the column index becomes the channel: the inner
            // column sends instance 1, the outer column instance 2.
            if (buttonValue == "Click")
            {
                WriteResetCommand(Grid.SelectedCells[0].ColumnIndex);
            }
        }
        /// <summary>
        /// Builds a WriteSingle request (class 0x85, member 0x40, value 0x6A) for one channel and
        /// queues it; with no DeviceRef it returns before queuing anything.
        /// </summary>
        private void WriteResetCommand(int Channel)
        {
            Transaction Trans = new Transaction();
            if (DeviceRef == null) return;
            Trans.Command = "WriteSingle";
            // The column index is narrowed to a byte to address the instance.
            Trans.Instance = (byte)Channel;
            Trans.Class = 0x85;
            Trans.ReadCallback = new Callback(WriteAtsResponse);
            Trans.Member = 0x40;
            Trans.CoeIndex = 0x85;
            Trans.Device = DeviceRef;
            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            Trans.DataType = "WideEnum";
            Trans.UWordValue = 0x6A;
            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            // The EtherCAT address is filled only when the device has an EtherCAT side, so its
            // FixedAddress is never read through a missing device.
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (Trans.WatbusDevice != null)
            {
                // When a Watbus device is present, the first entry of WatbusConnections is used,
                // so that list must hold at least one connection.
                Trans.Connection = DeviceRef.WatbusConnections[0];
            }
            // The request is queued, not sent here; its completion is routed to WriteAtsResponse.
            DeviceRef.TransManagerRef.QueueRequest(Trans);
        }
        /// <summary>
        /// Completion callback for the reset write; it takes no action on the result.
        /// </summary>
        public void WriteAtsResponse(Transaction Trans) { }
        #endregion

        /// <summary>
        /// Raises the Y maximum by a step chosen from the current range, e.g. min 0, max 300 gives
        /// a range of 300, a step of 20 and a new maximum of 320. The result is rounded to one
        /// decimal and is applied only while it stays above the minimum; the current maximum is
        /// returned either way.
        /// </summary>
        public double ChartIncMax()
        {
            double Size;
            double Range = this.Chart.ChartAreas[0].AxisY.Maximum - this.Chart.ChartAreas[0].AxisY.Minimum;
            if (Range > 1000.0)
                Size = 100.0;
            else if (Range > 500.0)
                Size = 50.0;
            else if (Range > 100.0)
                Size = 20.0;
            else if (Range > 20.0)
                Size = 5.0;
            else if (Range > 10.0)
                Size = 2.0;
            else
                Size = 1.0;

            double NewMax = this.Chart.ChartAreas[0].AxisY.Maximum + Size;
            NewMax = Math.Round(NewMax, 1);
            if (NewMax > this.Chart.ChartAreas[0].AxisY.Minimum)
                this.Chart.ChartAreas[0].AxisY.Maximum = NewMax;
            return (this.Chart.ChartAreas[0].AxisY.Maximum);
        }

        /// <summary>
        /// Lowers the Y maximum with a band table that adds a 1000 step above 3000 and a zero step
        /// at a range of 1 or less. For example, min 0, max 50 gives a step of 5 and a maximum of
        /// 45. A result at or below the minimum is not applied.
        /// </summary>
        public double ChartDecMax()
        {
            double Size;
            double Range = this.Chart.ChartAreas[0].AxisY.Maximum - this.Chart.ChartAreas[0].AxisY.Minimum;
            if (Range > 3000)
                Size = 1000.0;
            else if (Range > 1000.0)
                Size = 100.0;
            else if (Range > 500.0)
                Size = 50.0;
            else if (Range > 100.0)
                Size = 20.0;
            else if (Range > 20.0)
                Size = 5.0;
            else if (Range > 10.0)
                Size = 2.0;
            else if (Range > 1.0)
                Size = 1.0;
            else 
                Size = 0.0;

            double NewMax = this.Chart.ChartAreas[0].AxisY.Maximum - Size;
            NewMax = Math.Round(NewMax, 1);
            if (NewMax > this.Chart.ChartAreas[0].AxisY.Minimum)
                this.Chart.ChartAreas[0].AxisY.Maximum = NewMax;
            return (this.Chart.ChartAreas[0].AxisY.Maximum);
        }

        /// <summary>
        /// Raises the Y minimum using the same bands as ChartDecMax, e.g. min 10, max 30 gives a
        /// range of 20, a step of 2 and a minimum of 12. A result at or above the maximum is not
        /// applied. Exceptions inside the try are discarded and the existing minimum is returned.
        /// </summary>
        public double ChartIncMin()
        {
            try
            {
                double Size;
                double Range = this.Chart.ChartAreas[0].AxisY.Maximum - this.Chart.ChartAreas[0].AxisY.Minimum;
                if (Range > 3000)
                    Size = 1000.0;
                else if (Range > 1000.0)
                    Size = 100.0;
                else if (Range > 500.0)
                    Size = 50.0;
                else if (Range > 100.0)
                    Size = 20.0;
                else if (Range > 20.0)
                    Size = 5.0;
                else if (Range > 10.0)
                    Size = 2.0;
                else if (Range > 1.0)
                    Size = 1.0;
                else 
                    Size = 0.0;

                double NewMin = this.Chart.ChartAreas[0].AxisY.Minimum + Size;
                NewMin = Math.Round(NewMin, 1);
                if (NewMin < this.Chart.ChartAreas[0].AxisY.Maximum)
                    this.Chart.ChartAreas[0].AxisY.Minimum = NewMin;
            }
            catch
            {
            }
            return (this.Chart.ChartAreas[0].AxisY.Minimum);
        }

        /// <summary>
        /// Lowers the Y minimum; its bands have no zero step, so even a narrow range moves by 1,
        /// e.g. min 5, max 6 gives a minimum of 4. Exceptions inside the try are discarded.
        /// </summary>
        public double ChartDecMin()
        {
            try
            {
                double Size;
                double Range = this.Chart.ChartAreas[0].AxisY.Maximum - this.Chart.ChartAreas[0].AxisY.Minimum;
                if (Range > 3000)
                    Size = 1000.0;
                else if (Range > 1000.0)
                    Size = 100.0;
                else if (Range > 500.0)
                    Size = 50.0;
                else if (Range > 100.0)
                    Size = 20.0;
                else if (Range > 20.0)
                    Size = 5.0;
                else if (Range > 10.0)
                    Size = 2.0;
                else
                    Size = 1.0;

                double NewMin = this.Chart.ChartAreas[0].AxisY.Minimum - Size;
                NewMin = Math.Round(NewMin, 1);
                if (NewMin < this.Chart.ChartAreas[0].AxisY.Maximum)
                    this.Chart.ChartAreas[0].AxisY.Minimum = NewMin;
            }
            catch
            {
            }
            return (this.Chart.ChartAreas[0].AxisY.Minimum);
        }

        /// <summary>
        /// Moves the X minimum up by a step chosen from the X range, e.g. min 0, max 600 gives a
        /// step of 50. The result is then rounded to a whole unit; unlike the Y methods, it is not
        /// compared with the maximum.
        /// </summary>
        public double ChartIncTime()
        {
            double Range = this.Chart.ChartAreas[0].AxisX.Maximum - this.Chart.ChartAreas[0].AxisX.Minimum;
            double Size;
            if (Range > 3000)
                Size = 1000.0;
            else if (Range > 1000.0)
                Size = 100.0;
            else if (Range > 500.0)
                Size = 50.0;
            else if (Range > 100.0)
                Size = 20.0;
            else if (Range > 20.0)
                Size = 5.0;
            else if (Range > 10.0)
                Size = 2.0;
            else if (Range > 1.0)
                Size = 1.0;
            else 
                Size = 0.0;
            this.Chart.ChartAreas[0].AxisX.Minimum += Size;
            this.Chart.ChartAreas[0].AxisX.Minimum = Math.Round(this.Chart.ChartAreas[0].AxisX.Minimum, 0);
            return (this.Chart.ChartAreas[0].AxisX.Minimum);
        }

        /// <summary>
        /// Moves the X minimum down by the same banded step and rounds it to a whole unit, so the
        /// minimum can drop below zero.
        /// </summary>
        public double ChartDecTime()
        {
            double Range = this.Chart.ChartAreas[0].AxisX.Maximum - this.Chart.ChartAreas[0].AxisX.Minimum;
            double Size;
            if (Range > 3000)
                Size = 1000.0;
            else if (Range > 1000.0)
                Size = 100.0;
            else if (Range > 500.0)
                Size = 50.0;
            else if (Range > 100.0)
                Size = 20.0;
            else if (Range > 20.0)
                Size = 5.0;
            else if (Range > 10.0)
                Size = 2.0;
            else if (Range > 1.0)
                Size = 1.0;
            else 
                Size = 0.0;
            this.Chart.ChartAreas[0].AxisX.Minimum -= Size;
            this.Chart.ChartAreas[0].AxisX.Minimum = Math.Round(this.Chart.ChartAreas[0].AxisX.Minimum, 0);
            return (this.Chart.ChartAreas[0].AxisX.Minimum);
        }

        /// <summary>
        /// Puts the X minimum back at 0 regardless of its current value.
        /// </summary>
        public double ChartZeroTime()
        {
            this.Chart.ChartAreas[0].AxisX.Minimum = 0;
            return (this.Chart.ChartAreas[0].AxisX.Minimum);
        }

    }
}
