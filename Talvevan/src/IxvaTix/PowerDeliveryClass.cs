/*
 * Keeps the state of two power-delivery channels for a heater controller and shows it in a
 * WinForms grid and four charts. Index 0 of Channel is the Inner channel and index 1 the Outer
 * one. ReadEffortResponse copies the points of a reply transaction into a channel. RefreshGrid and
 * the Refresh…Chart methods then redraw from the channel fields. Edits typed into the grid's
 * new-value columns go the other way: WriteGrid parses them and WriteClassMember queues one
 * WriteSingle transaction per value on TransManagerRef. The caller must assign Grid, the four
 * charts and TransManagerRef and call Setup before any refresh, because the series fields stay
 * null until Setup creates them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;
using System.Drawing.Printing;

namespace Talvevan.IxvaTix
{
  /// <summary>
  /// Holds the two channels, the host-supplied grid, the charts and the transaction manager. Each
  /// grid row's Tag carries a member number and the Inner cell's Tag a class id, which lets
  /// WriteGrid turn a typed cell back into a device write.
  /// </summary>
  public class PowerDeliveryClass
  {
    // Used to highlight grid row values that the user cannot edit
    const byte READ_ONLY = 255;

    // This as two instances, Inner and Outer
    public List <DeliveryChannelClass> Channel;

    // This is the DataGrid shown on Power Delivery tab
    public DataGridView       Grid;

    // We queue transactions  on the PowerTransManagerRef object
    public TransactionManagerClass TransManagerRef;

    // The chart that on the View/Power Delivery/Current Limit tab
    public Chart  CurrentLimitChart;

    // The chart that on the View/Power Delivery/Voltage Limit tab
    public Chart  VoltageLimitChart;

    // The chart that on the View/Power Delivery/Slew tab
    public Chart  SlewChart;

    // The chart that on the View/Power Delivery/Power Delivery tab
    public Chart  PowerDeliverChart;

    // Chart series for current limit tab
    private Series AreaSeries;
    /// <summary>
    /// Four points: the value and the maximum for Inner, then the same pair for Outer, all filled
    /// in by RefreshCurrentLimitChart.
    /// </summary>
    private Series CurrentLimitSeries;

    // Chart series for slew rate tab
    private Series SlewSeries;

    // Chart series for voltage limit tab
    private Series VoltageSeries;
    /// <summary>
    /// Two points, Inner and Outer, positioned at each channel's reference temperature.
    /// </summary>
    private Series HeaterVoltageSeries;

    // Chart series for power delivery tab
    private Series RequestPowerSeries;
    /// <summary>
    /// Plotted from Channel[0].InputEffort, one point per RefeshPowerDeliveryChart call.
    /// </summary>
    private Series ConvertedPowerSeries;
    /// <summary>
    /// Plotted from Channel[0].OutputEffort, one point per RefeshPowerDeliveryChart call.
    /// </summary>
    private Series DeliveredPowerSeries;

    // Constructor
    public PowerDeliveryClass()
    {
      // Exactly two channels are created, and every other method indexes them directly as [0] and
      // [1], so the list must never be resized.
      Channel = new List < DeliveryChannelClass >();
      Channel.Add( new DeliveryChannelClass());
      Channel.Add( new DeliveryChannelClass());
    }

    /// <summary>
    /// Rebuilds every series from scratch. The Series.Clear calls drop any earlier series, so a
    /// repeated call leaves no duplicates. The new Series objects are empty, and the refresh
    /// methods pad them with placeholder points before they set values by index.
    /// </summary>
    public void Setup()
    {
      // Current Limit Chart
      CurrentLimitChart.Series.Clear();
      // The three limit charts share a reference-temperature X axis, while the power-delivery
      // chart uses time-of-day strings instead.
      CurrentLimitChart.ChartAreas[0].AxisX.Title = "Reference Temperature";
      CurrentLimitChart.ChartAreas[0].AxisY.Title = "Current";

      // Add and area that is filled in for the allowable range
      AreaSeries      = new Series();
      AreaSeries.ChartType = SeriesChartType.Area;
      // The alpha value of 128 makes the fill half transparent, so the point markers drawn over it
      // stay visible.
      AreaSeries.Color = Color.FromArgb(128,193,255,193);
      AreaSeries.LegendText = "Unlimited Area";
      CurrentLimitChart.Series.Add( AreaSeries );

      // Add as a series a set of points
      CurrentLimitSeries      = new Series();
      CurrentLimitSeries.ChartType = SeriesChartType.Point;
      CurrentLimitSeries.Color = Color.Blue;
      CurrentLimitSeries.LegendText = "Current Value";
      CurrentLimitChart.Series.Add( CurrentLimitSeries );

      SlewChart.Series.Clear();
      SlewChart.ChartAreas[0].AxisX.Title = "Reference Temperature";
      SlewChart.ChartAreas[0].AxisY.Title = "Slew Rate";

      // Add as a series a set of points
      SlewSeries      = new Series();
      SlewSeries.ChartType = SeriesChartType.Line;
      SlewSeries.Color = Color.Purple;
      SlewSeries.LegendText = "Slew Amount";
      SlewChart.Series.Add( SlewSeries );

      VoltageLimitChart.Series.Clear();
      VoltageLimitChart.ChartAreas[0].AxisX.Title = "Reference Temperature";
      VoltageLimitChart.ChartAreas[0].AxisY.Title = "Voltage Limit";

      // Add as a series a set of points
      VoltageSeries      = new Series();
      VoltageSeries.ChartType = SeriesChartType.Line;
      VoltageSeries.Color = Color.Blue;
      VoltageSeries.LegendText = "Max Voltage";
      VoltageLimitChart.Series.Add( VoltageSeries );

      // We create this temporarily to set the color.
      HeaterVoltageSeries      = new Series();
      HeaterVoltageSeries.ChartType = SeriesChartType.Point;
      HeaterVoltageSeries.Color = Color.DarkRed;
      HeaterVoltageSeries.LegendText = "Actual Voltage";
      VoltageLimitChart.Series.Add( HeaterVoltageSeries );

      // Add a couple of points so the thing knows the color by the legend of the Bar.
      HeaterVoltageSeries.Points.AddXY( 0, 0 );

      // Power Delivery Chart
      PowerDeliverChart.Series.Clear();

      // Add as a series a set of points
      RequestPowerSeries            = new Series();
      RequestPowerSeries.ChartType  = SeriesChartType.Line;
      RequestPowerSeries.Color      = Color.Purple;
      RequestPowerSeries.LegendText = "Power Requested";
      PowerDeliverChart.Series.Add( RequestPowerSeries );

      // Add as a series a set of points
      ConvertedPowerSeries            = new Series();
      ConvertedPowerSeries.ChartType  = SeriesChartType.Line;
      ConvertedPowerSeries.Color      = Color.Blue;
      ConvertedPowerSeries.LegendText = "Converted Target";
      PowerDeliverChart.Series.Add( ConvertedPowerSeries );

      // Add as a series a set of points
      DeliveredPowerSeries      = new Series();
      DeliveredPowerSeries.ChartType = SeriesChartType.Line;
      DeliveredPowerSeries.Color = Color.DarkGreen;
      DeliveredPowerSeries.LegendText = "Delivered";
      PowerDeliverChart.Series.Add( DeliveredPowerSeries );

    }

    /// <summary>
    /// Rewrites the labels, tags, units and current channel values of a fixed layout of 18 rows
    /// (index 0 through 17), one row at a time. Row.Tag holds the member number that WriteGrid
    /// sends, or READ_ONLY. The Inner cell's Tag holds the class id byte. Row colours group related
    /// rows. The method can be called repeatedly, because it only adds missing rows and overwrites
    /// the values in place.
    /// </summary>
    public void RefreshGrid()
    {
      byte Row;
      Color TextColor = Color.Black;
      // The numbers in this tooltip are the same ones that ContextMenuStrip_ItemClicked puts into
      // the cell.
      string PowerMappingToolTip = "1509=Linear Voltage\r\n1697=Linear Power";

      // Size the grid to 19 rows
      Row = 0;
      // The loop only adds rows and never removes any. Row 18 and any later row get no Tag, so
      // WriteGrid skips them.
      while ( Grid.Rows.Count < 19 )
        Grid.Rows.Add();

      // The menu is built only once. Without this check, every refresh would add another menu and
      // another ItemClicked handler.
      if ( Grid.ContextMenuStrip == null )
      {
          Grid.ContextMenuStrip = new ContextMenuStrip();
          Grid.ContextMenuStrip.Items.Add("Linear Voltage");
          Grid.ContextMenuStrip.Items.Add("Linear Power");
          Grid.ContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler( ContextMenuStrip_ItemClicked );
      }

      Grid.Rows[Row].Cells[Col.Item   ].Value      = "Power Mapping";
      Grid.Rows[Row].Cells[Col.Item   ].Tag        = "WideEnum";
      // WriteGrid reads this byte as the class id for both the Inner and the Outer write of this
      // row.
      Grid.Rows[Row].Cells[Col.Inner  ].Tag        = (byte) 129;
      Grid.Rows[Row].DefaultCellStyle.ForeColor    = TextColor;
      // WriteGrid casts this tag to byte and sends it as the member number. Here that is member 70
      // of class 129.
      Grid.Rows[Row].Tag                           = (byte) 70;
      Grid.Rows[Row].Cells[Col.Inner  ].Value      = Channel[0].ModelPid.PowerMappingAsString();
      Grid.Rows[Row].Cells[Col.Outer  ].Value      = Channel[1].ModelPid.PowerMappingAsString();
      // The tooltip is set on cells 1 through 5, so it shows whichever data or entry column the
      // mouse is over.
      Grid.Rows[Row].Cells[1].ToolTipText = PowerMappingToolTip;
      Grid.Rows[Row].Cells[2].ToolTipText = PowerMappingToolTip;
      Grid.Rows[Row].Cells[3].ToolTipText = PowerMappingToolTip;
      Grid.Rows[Row].Cells[4].ToolTipText = PowerMappingToolTip;
      Grid.Rows[Row].Cells[5].ToolTipText = PowerMappingToolTip;

      Row++;
      Grid.Rows[Row].Cells[Col.Item ].Value        = "Limited";
      Grid.Rows[Row].Cells[Col.Item ].Tag          = "WideEnum";
      Grid.Rows[Row].DefaultCellStyle.ForeColor    = TextColor;
      // Rows tagged READ_ONLY get grey, locked new-value cells in the pass at the end of this
      // method. They also set no Inner cell Tag, because they are never written.
      Grid.Rows[Row].Tag                           = READ_ONLY;
      Grid.Rows[Row].Cells[Col.Inner].Value        = Channel[0].IsLimited.ToString();
                     Grid.Rows[Row].Cells[Col.Outer].Value        = Channel[1].IsLimited.ToString();
      Row++;
      Grid.Rows[Row].Cells[Col.Item ].Value        = "State";
      Grid.Rows[Row].Cells[Col.Item ].Tag          = "WideEnum";
      Grid.Rows[Row].DefaultCellStyle.ForeColor    = TextColor;
      Grid.Rows[Row].Tag                           = READ_ONLY;
      Grid.Rows[Row].Cells[Col.Inner].Value        = StateToString(Channel[0].State);
                     Grid.Rows[Row].Cells[Col.Outer].Value        = StateToString(Channel[1].State);

      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Minimum Output";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 129;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "V";
      // Model values are formatted with two decimals ("F2"). The limit, voltage and temperature
      // rows below use one decimal ("F1"), or the default float format for the scale temperatures.
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].ModelPid.MinimumOutputVoltage.ToString("F2");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].ModelPid.MinimumOutputVoltage.ToString("F2");
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 73;
      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Model Request";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Units ].Value        = "% W";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = READ_ONLY;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].ModelPid.ModelEffort.ToString("F2");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].ModelPid.ModelEffort.ToString("F2");
      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Output Level";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Units ].Value        = "%";
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].ModelPid.HeaterPercentOutput.ToString("F2");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].ModelPid.HeaterPercentOutput.ToString("F2");
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = READ_ONLY;

      Row++;
      // TextColor stays in effect for each following row until it is reassigned, so rows 6 to 9
      // are green, 10 to 12 brown, 13 and 14 purple, and 15 to 17 blue.
      TextColor                                = Color.Green;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Heater Current";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Units ].Value        = "A";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = READ_ONLY;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].LimitVariableValue.ToString("F2");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].LimitVariableValue.ToString("F2");
      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Max Allowed Current";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Units ].Value        = "A";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = READ_ONLY;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].MaxAmpsAllowed.ToString("F2");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].MaxAmpsAllowed.ToString("F2");
      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "High Limit";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      // These current-limit and temperature-scale rows use class 128, which is also the CoeIndex
      // that WriteClassMember sets. The model rows use class 129.
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 128;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "A";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 9;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].LimitVarHigh.ToString("F1");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].LimitVarHigh.ToString("F1");
      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Low Limit";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 128;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "A";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 10;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].LimitVarLow.ToString("F1");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].LimitVarLow.ToString("F1");
      Row++;
      TextColor                                = Color.Brown;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Heater Voltage";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Units ].Value        = "Volts";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = READ_ONLY;
      // The heater voltage comes from the ATS zones reached through Channel[0]. Zone 0 fills the
      // Inner column and zone 1 the Outer column.
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].Ats.AtsZone[0].FilteredHeaterVoltage.ToString("F1");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[0].Ats.AtsZone[1].FilteredHeaterVoltage.ToString("F1");


      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Expected Line Voltage";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 129;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "Volts";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 72;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].ModelPid.ExpectedLineVoltage.ToString("F1");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].ModelPid.ExpectedLineVoltage.ToString("F1");
      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Max Load Voltage";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 129;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "Volts";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 71;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].ModelPid.MaxLoadVoltage.ToString("F1");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].ModelPid.MaxLoadVoltage.ToString("F1");

      Row++;
      TextColor                                = Color.Purple;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Max Allowed Slew";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 129;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "V/min";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 76;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].ModelPid.VoltageSlew.ToString("F1");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].ModelPid.VoltageSlew.ToString("F1");
      Row++;


      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Hot Start Low Temp";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 129;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "⁰C";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 77;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].ModelPid.HotStartThreshold.ToString("F1");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].ModelPid.HotStartThreshold.ToString("F1");
      Row++;

      TextColor                                = Color.Blue;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Ref Temperature";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 128;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "⁰C";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = READ_ONLY;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].RefTemp.ToString("F1");
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].RefTemp.ToString("F1");
      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "High Scale Temperature";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 128;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "⁰C";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 11;
      // TempHigh and TempLow use the default float format, so 25 shows as "25" rather than "25.0".
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].TempHigh.ToString();
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].TempHigh.ToString();
      Row++;
      Grid.Rows[Row].Cells[Col.Item  ].Value        = "Low Scale Temperature";
      Grid.Rows[Row].Cells[Col.Item  ].Tag          = "Float";
      Grid.Rows[Row].Cells[Col.Inner ].Tag          = (byte) 128;
      Grid.Rows[Row].Cells[Col.Units ].Value        = "⁰C";
      Grid.Rows[Row].DefaultCellStyle.ForeColor     = TextColor;
      Grid.Rows[Row].Tag                            = (byte) 12;
      Grid.Rows[Row].Cells[Col.Inner ].Value        = Channel[0].TempLow.ToString();
                     Grid.Rows[Row].Cells[Col.Outer ].Value = Channel[1].TempLow.ToString();
      Row++;

      // Set the read only cells to read-only
      foreach ( DataGridViewRow Row1 in Grid.Rows )
      {

        // Set new value cells to gray for read only entries
        if ( Row1.Tag != null && (byte) Row1.Tag == READ_ONLY )
        {

          // Read-only state is set here but never cleared. That is consistent only because each
          // row keeps the same Tag on every refresh.
          Row1.Cells[Col.NewInner].Style.BackColor = Color.LightGray;
          Row1.Cells[Col.NewInner].ReadOnly        = true;

          Row1.Cells[Col.NewOuter].Style.BackColor = Color.LightGray;
          Row1.Cells[Col.NewOuter].ReadOnly        = true;

        }

      }

    }

    /// <summary>
    /// Puts the number listed in the tooltip into row 0 at the current cell's column. WriteGrid
    /// then sends it as a WideEnum value, so picking "Linear Voltage" in a new-value column results
    /// in 1509 being written.
    /// </summary>
    private void ContextMenuStrip_ItemClicked( object sender, ToolStripItemClickedEventArgs e )
    {
      // The first item is matched by exact text and the second by Contains. Any other item leaves
      // the grid unchanged.
      if ( e.ClickedItem.Text == "Linear Voltage" )
      {
          
          Grid.Rows[0].Cells[Grid.CurrentCell.ColumnIndex].Value = 1509;

      }
      else if ( e.ClickedItem.Text.Contains("Linear Power") )
      {

          Grid.Rows[0].Cells[Grid.CurrentCell.ColumnIndex].Value = 1697;

      }
    }

    /// <summary>
    /// Sends every value typed into the NewInner or NewOuter column of a tagged row to Device, then
    /// empties those cells. For example, typing 12.5 in NewInner of "High Limit" queues class 128,
    /// member 9, instance 1, value 12.5. Typing "abc" queues nothing and turns the cell red until
    /// the next call. Parsing uses float.TryParse with the current culture.
    /// </summary>
    public void WriteGrid( DeviceClass Device )
    {
      float         TempFloat;
      byte          RowTag;
      int           ColumnNumber;
      string        DataType;
      byte          ClassId;

      // Rows are handled independently. A bad value in one row does not stop later rows from being
      // written.
      foreach ( DataGridViewRow Row in Grid.Rows )
      {

        // Skip empty rows
        if ( Row.Tag == null )
          continue;

        // Are there any values to update
        RowTag = (byte) Row.Tag;

        // Reset the new value cell colors
        if ( RowTag == READ_ONLY )
        {
          // The colours are reset at the start of each call, so a red mark from an earlier failed
          // parse lasts only until the next WriteGrid.
          Row.Cells[Col.NewInner].Style.BackColor = Color.LightGray;
          Row.Cells[Col.NewOuter].Style.BackColor = Color.LightGray;
        }
        else
        {
          // Editable cells take cell 2's background, so they match the row's ordinary data cells.
          Row.Cells[Col.NewInner].Style.BackColor = Row.Cells[2].Style.BackColor;
          Row.Cells[Col.NewOuter].Style.BackColor = Row.Cells[2].Style.BackColor;
        }

        // Write in inner device
        ColumnNumber = Col.NewInner;
        // Null and empty cells are skipped, which means an untouched cell sends nothing.
        if ( Row.Cells[ColumnNumber].Value != null && Row.Cells[ColumnNumber].Value.ToString() != "" )
        {

          if ( float.TryParse( Row.Cells[ColumnNumber].Value.ToString(), out TempFloat ) )
          {

            // The Item cell's Tag ("Float" or "WideEnum") decides which value field
            // WriteClassMember fills on the transaction.
            DataType = (string) Row.Cells[Col.Item].Tag;
            ClassId  = (byte)   Row.Cells[Col.Inner].Tag;
            WriteClassMember( Device, ClassId, RowTag, 1, TempFloat, DataType );
          
          }
          else // Mark bad values as bad
          {

            Row.Cells[ColumnNumber].Style.BackColor = Color.Red;
            // Deselecting the row keeps the selection highlight from hiding the red background.
            Row.Selected = false;

          }

          // Lose the temp value no matter what
          Row.Cells[ColumnNumber].Value = "";
          // The cell is cleared whether or not the parse succeeded, so each typed value is sent at
          // most once.
          Row.Cells[ColumnNumber].Style.ForeColor = Row.Cells[2].Style.ForeColor;

        }

        // Same as above but for Outer device
        ColumnNumber = Col.NewOuter;
        if ( Row.Cells[ColumnNumber].Value != null && Row.Cells[ColumnNumber].Value.ToString() != "" )
        {

          if ( float.TryParse( Row.Cells[ColumnNumber].Value.ToString(), out TempFloat ) )
          {

            DataType = (string) Row.Cells[Col.Item].Tag;
            // The class id is read from the Inner cell for the Outer write as well, because
            // RefreshGrid stores it only on the Inner cell.
            ClassId  = (byte)   Row.Cells[Col.Inner].Tag;
            // Instance 2 addresses the Outer channel, matching ReadEffortResponse's Instance - 1
            // indexing of Channel.
            WriteClassMember( Device, ClassId, RowTag, 2, TempFloat, DataType );
          
          }
          else 
          {

            Row.Cells[ColumnNumber].Style.BackColor = Color.Red;
            Row.Selected = false;

          }

          // Lose the temp value no matter what
          Row.Cells[ColumnNumber].Value = "";
          Row.Cells[ColumnNumber].Style.ForeColor = Row.Cells[2].Style.ForeColor;

        }

      }

    }

    /// <summary>
    /// Copies each point of a reply transaction into the channel chosen by Trans.Instance, keyed on
    /// the point's member number. Members with no case are ignored. Instance 1 maps to Channel[0]
    /// and instance 2 to Channel[1]. Any other instance makes the List indexer throw
    /// ArgumentOutOfRangeException. After the loop, a RefTemp below -80 or above 1000 (for example
    /// -200 or 1500) is replaced with 0, which keeps the chart axes from being stretched by such
    /// values.
    /// </summary>
    public void ReadEffortResponse(  Transaction Trans )
    {
      DeliveryChannelClass  ThisChannel;
      ThisChannel = Channel[Trans.Instance - 1];

      // Points are applied in list order, so if the same member appears twice, the later value
      // wins.
      foreach( CmiPoint Point in Trans.PointsList )
      {

        switch ( Point.Member )
        {

          case 1:
            ThisChannel.InputEffort = Point.FloatValue;
            break;

          case 5:
            ThisChannel.OutputEffort = Point.FloatValue;
            break;

          case 2:
            ThisChannel.RefTemp = Point.FloatValue;
            break;

          case 11:
            ThisChannel.TempHigh = Point.FloatValue;
            break;

          case 12:
            ThisChannel.TempLow = Point.FloatValue;
            break;

          case 3:
            ThisChannel.LimitVariableValue = Point.FloatValue;
            break;

          case 9:
            ThisChannel.LimitVarHigh = Point.FloatValue;
            break;

          case 10:
            ThisChannel.LimitVarLow = Point.FloatValue;
            break;

          case 8:
            // State is the only member read as an integer. StateToString later turns it into grid
            // text.
            ThisChannel.State = Point.IntValue;
            break;

          case 6:
            ThisChannel.MaxAmpsAllowed = Point.FloatValue;
            break;

          case 15:
            ThisChannel.SlewHigh = Point.FloatValue;
            break;

          case 16:
            ThisChannel.SlewLow = Point.FloatValue;
            break;

          case 18:
            ThisChannel.MaxAllowedSlew = Point.FloatValue;
            break;

          case 19:
            ThisChannel.ActualSlew = Point.FloatValue;
            break;

          case 14:
            ThisChannel.Hysteresis = Point.FloatValue;
            break;

          case 7:
            // IsLimited is true only for the exact 16-bit value 63. Every other value, including
            // 0, sets it false.
            if ( Point.UInt16Value == (ushort) 63 )
              ThisChannel.IsLimited = true;
            else
              ThisChannel.IsLimited = false;
            break;

        }


      }
      

      // If we have bad values drop it down to something useful.
      if ( ThisChannel.RefTemp < -80 )
        ThisChannel.RefTemp = 0;
      if ( ThisChannel.RefTemp > 1000 )
        ThisChannel.RefTemp = 0;

    }

    /// <summary>
    /// Builds one WriteSingle transaction for a single member and queues it on TransManagerRef. A
    /// null Device returns before anything is queued. Device and its DeviceInfo must be non-null,
    /// and TransManagerRef must be assigned.
    /// </summary>
    private void WriteClassMember( DeviceClass Device, byte ClassId, byte MemberNumber, byte Instance, float Value, string Type )
    {
      var CmiTrans = new Transaction();

      if ( Device == null )
        return;

      CmiTrans.Command      = "WriteSingle";
      CmiTrans.Instance     = Instance;
      CmiTrans.Class        = ClassId;
      // The reply is routed to WriteEffortLimitResponse, which does nothing, so a write result
      // does not update any channel field.
      CmiTrans.ReadCallback = new Callback( WriteEffortLimitResponse );
      CmiTrans.Member       = MemberNumber;
      CmiTrans.CoeIndex     = 128;
      CmiTrans.Device       = Device;
      CmiTrans.Address      = Device.DeviceInfo.WatbusAddress;

      CmiTrans.DataType     = Type;
      // Value arrives as a float and is cast down for the integer types, so 1509.0 becomes ushort
      // 1509 and a fraction such as 2.7 is truncated to 2. An unknown Type sets no value field and
      // leaves only DataType naming it.
      if ( Type == "Float" )
        CmiTrans.FloatValue = Value;
      else if ( Type == "Byte" )
          CmiTrans.ByteValue = (byte) Value;
      else if ( Type == "WideEnum" )
          CmiTrans.UWordValue = (ushort) Value;

      // EtherCAT and Watbus routing are filled in independently, so a device that has both gets
      // both.
      CmiTrans.EcatDevice   = Device.EtherCATDevice;
      if ( CmiTrans.EcatDevice != null )
          CmiTrans.EcatAddress = Device.EtherCATDevice.FixedAddress;

      CmiTrans.WatbusDevice = Device.WatbusDevice;
      if ( CmiTrans.WatbusDevice != null )
      {

          // A Watbus device always uses its first connection. This assumes WatbusConnections has
          // at least one entry.
          CmiTrans.Connection = Device.WatbusConnections[0];

      }

      TransManagerRef.QueueRequest( CmiTrans );

    }

    private void WriteEffortLimitResponse( Transaction Trans )
    {
    }

    /// <summary>
    /// Positions the four point markers and the allowed-current area. The area's temperature range
    /// and limits come from Channel[0] alone. Example: TempLow 20, TempHigh 80, LimitVarLow 5,
    /// LimitVarHigh 15 give an area through (10,5), (20,5), (80,15), (90,15), an X axis from 10 to
    /// 90, and a Y axis from 0 to 17, because 15 × 1.1 = 16.5 rounds away from zero to 17.
    /// </summary>
    public void RefreshCurrentLimitChart()
    {
      var Chart = CurrentLimitChart;

      // Padding to four placeholder points lets the code below assign by index. Points are never
      // removed, so each later call just reuses them.
      while ( CurrentLimitSeries.Points.Count < 4 )
        CurrentLimitSeries.Points.AddXY( 0,0);

      while ( AreaSeries.Points.Count < 4 )
        AreaSeries.Points.AddXY(0,0);

      // Each float is widened to double for the X values. The ±10 margin keeps the marker points
      // off the axis edges.
      float RefTempHigh = Channel[0].TempHigh;
      float RefTempLow  = Channel[0].TempLow;
      double XValueLow  = RefTempLow  - 10;
      double XValueHigh = RefTempHigh + 10;
      float HighValue   = Channel[0].LimitVarHigh;
      float LowValue    = Channel[0].LimitVarLow;

      // Both Inner markers share Channel[0].RefTemp as their X value, so the value and its maximum
      // stack vertically. The Outer pair does the same at Channel[1].RefTemp.
      CurrentLimitSeries.Points[0].Color       = Color.Blue;
      CurrentLimitSeries.Points[0].MarkerStyle = MarkerStyle.Circle;
      CurrentLimitSeries.Points[0].MarkerSize  = 8;
      CurrentLimitSeries.Points[0].XValue      = (double) Channel[0].RefTemp;
      CurrentLimitSeries.Points[0].YValues[0]  = Channel[0].LimitVariableValue;
      CurrentLimitSeries.Points[0].Label       = "Inner " + Channel[0].LimitVariableValue.ToString("F1" ) + " A";

      CurrentLimitSeries.Points[1].Color       = Color.Orange;
      CurrentLimitSeries.Points[1].MarkerStyle = MarkerStyle.Diamond;
      CurrentLimitSeries.Points[1].MarkerSize  = 8;
      CurrentLimitSeries.Points[1].XValue      = (double) Channel[0].RefTemp;
      CurrentLimitSeries.Points[1].YValues[0]  = Channel[0].MaxAmpsAllowed;
      CurrentLimitSeries.Points[1].Label       = "InnerMax " + Channel[0].MaxAmpsAllowed.ToString("F1") + " A";

      CurrentLimitSeries.Points[2].Color       = Color.Black;
      CurrentLimitSeries.Points[2].MarkerStyle = MarkerStyle.Circle;
      CurrentLimitSeries.Points[2].MarkerSize  = 8;
      CurrentLimitSeries.Points[2].XValue      = (double) Channel[1].RefTemp;
      CurrentLimitSeries.Points[2].YValues[0]  = Channel[1].LimitVariableValue;
      CurrentLimitSeries.Points[2].Label       = "Outer " + Channel[1].LimitVariableValue.ToString("F1" ) + " A";

      CurrentLimitSeries.Points[3].Color       = Color.Red;
      CurrentLimitSeries.Points[3].MarkerStyle = MarkerStyle.Diamond;
      CurrentLimitSeries.Points[3].MarkerSize  = 8;
      CurrentLimitSeries.Points[3].XValue      = (double) Channel[1].RefTemp;
      CurrentLimitSeries.Points[3].YValues[0]  = Channel[1].MaxAmpsAllowed;
      CurrentLimitSeries.Points[3].Label       = "OuterMax " + Channel[1].MaxAmpsAllowed.ToString("F1") + " A";

      // Will create a polygon that is filled in to show the currents allowed.
      // We extend the lines out by 10 degrees on each side and use the point
      // count for this kind of chart to draw the polygon.

      AreaSeries.Points[0].XValue = XValueLow;
      // The area steps up between TempLow and TempHigh, and the extra end points hold it flat over
      // the 10-degree margins.
      AreaSeries.Points[1].XValue = RefTempLow;
      AreaSeries.Points[2].XValue = RefTempHigh;
      AreaSeries.Points[3].XValue = XValueHigh;

      AreaSeries.Points[0].YValues[0] = LowValue;
      AreaSeries.Points[1].YValues[0] = LowValue;
      AreaSeries.Points[2].YValues[0] = HighValue;
      AreaSeries.Points[3].YValues[0] = HighValue;

      // Ensure at least some rise
      if ( XValueHigh - XValueLow < 1 )
          XValueHigh = XValueLow + 1;
      // The width check above affects only the axis. It can trigger only when TempHigh is more
      // than 19 degrees below TempLow.
      Chart.ChartAreas[0].AxisX.Minimum = XValueLow;               // Ref Temp Low  -  10
      Chart.ChartAreas[0].AxisX.Maximum = XValueHigh;              // Ref Temp High + 10

      double YValueLow  = (double) 0;
      // The Y maximum is HighValue plus 10 %, rounded, with a floor of 1 so the axis never
      // collapses. For HighValue 0.5, the result 0.55 rounds to 1 anyway.
      double YValueHigh = (double) ( (float) Math.Round( HighValue * 1.1f, MidpointRounding.AwayFromZero ) );
      if ( YValueHigh - YValueLow < 1 )
        YValueHigh = YValueLow + 1;
      Chart.ChartAreas[0].AxisY.Minimum = YValueLow;
      Chart.ChartAreas[0].AxisY.Maximum = YValueHigh;
    }

    /// <summary>
    /// Draws a flat limit line across the widest temperature range of both channels and one
    /// heater-voltage point for each channel. Example: TempLow 20 and 15, TempHigh 80 and 90,
    /// RefTemp 0 and 25 give a range of 0 to 90, because the lowest RefTemp pulls RefTempLow down.
    /// The X axis then runs from -10 to 100.
    /// </summary>
    public void RefreshVoltageLimitChart()
    {
      var Chart = VoltageLimitChart;

      // Setup added one point to HeaterVoltageSeries, so this loop adds one more. VoltageSeries
      // starts empty and gets four.
      while ( VoltageSeries.Points.Count < 4 )
        VoltageSeries.Points.AddXY( 0,0);

      while ( HeaterVoltageSeries.Points.Count < 2 )
        HeaterVoltageSeries.Points.AddXY( 0,0);

      // The range is the union of both channels' scales, unlike the current-limit and slew charts,
      // which use Channel[0] only.
      float RefTempHigh = Channel[0].TempHigh;
      if ( RefTempHigh < Channel[1].TempHigh )
          RefTempHigh = Channel[1].TempHigh;
      float RefTempLow  = Channel[0].TempLow;
      if ( RefTempLow > Channel[1].TempLow )
          RefTempLow = Channel[1].TempLow;
      if ( RefTempLow > Channel[0].RefTemp )
          RefTempLow = Channel[0].RefTemp;        // They seem to roll down to 0.0 as default value
      if ( RefTempLow > Channel[1].RefTemp )
          RefTempLow = Channel[1].RefTemp;        // They seem to roll down to 0.0 as default value

      // Math.Round here works on doubles with the default to-even rounding. For example, 2.5
      // becomes 2, unlike the away-from-zero rounding used for the Y axis.
      double XValueLow  = Math.Round( RefTempLow  - 10 );
      double XValueHigh = Math.Round( RefTempHigh + 10 );
      // The Y axis is sized from the larger of the two channels' MaxLoadVoltage, so either
      // channel's limit stays inside the chart.
      float HighValue   = Channel[0].ModelPid.MaxLoadVoltage;
      if ( HighValue < Channel[1].ModelPid.MaxLoadVoltage )
        HighValue = Channel[1].ModelPid.MaxLoadVoltage;

      // Voltage series is line on 
      VoltageSeries.Color = Color.Blue;
      VoltageSeries.BorderWidth = 3;
      // Only the second point carries a label, so the limit text appears once, at the left end of
      // the scale range.
      VoltageSeries.Points[1].Label = "Limit " + Channel[0].ModelPid.MaxLoadVoltage.ToString() + " V";
      VoltageSeries.Points[0].XValue     = XValueLow;
      VoltageSeries.Points[1].XValue     = (double) RefTempLow;
      VoltageSeries.Points[2].XValue     = (double) RefTempHigh;
      VoltageSeries.Points[3].XValue     = XValueHigh;
      // All four Y values use Channel[0]'s limit, so the line is flat at the Inner limit.
      VoltageSeries.Points[0].YValues[0] = (double) Channel[0].ModelPid.MaxLoadVoltage;
      VoltageSeries.Points[1].YValues[0] = (double) Channel[0].ModelPid.MaxLoadVoltage;
      VoltageSeries.Points[2].YValues[0] = (double) Channel[0].ModelPid.MaxLoadVoltage;
      VoltageSeries.Points[3].YValues[0] = (double) Channel[0].ModelPid.MaxLoadVoltage;

      // Now the two points for the main elements
      HeaterVoltageSeries.MarkerStyle = MarkerStyle.Circle;
      HeaterVoltageSeries.MarkerSize  = 8;

      // Point 0 takes its X value from Channel[0].RefTemp and its voltage from zone 0. Point 1
      // takes Channel[1].RefTemp and zone 1 reached through Channel[1].
      HeaterVoltageSeries.Points[0].Color    = Color.Red;
      HeaterVoltageSeries.Points[0].Label    = "Inner "+ Channel[0].Ats.AtsZone[0].FilteredHeaterVoltage.ToString("F1") + " V";
      HeaterVoltageSeries.Points[0].XValue   = (double) Channel[0].RefTemp;
      HeaterVoltageSeries.Points[0].YValues[0] = (double) Channel[0].Ats.AtsZone[0].FilteredHeaterVoltage;

      HeaterVoltageSeries.Points[1].Color    = Color.Purple;
      HeaterVoltageSeries.Points[1].Label    = "Outer " + Channel[1].Ats.AtsZone[1].FilteredHeaterVoltage.ToString("F1") + " V";
      HeaterVoltageSeries.Points[1].XValue     = (double) Channel[1].RefTemp;
      HeaterVoltageSeries.Points[1].YValues[0] = (double) Channel[1].Ats.AtsZone[1].FilteredHeaterVoltage;

      if ( XValueHigh - XValueLow < 1 )
          XValueHigh = XValueLow + 1;
      Chart.ChartAreas[0].AxisX.Minimum = XValueLow;               // Ref Temp Low  -  10
      Chart.ChartAreas[0].AxisX.Maximum = XValueHigh;              // Ref Temp High + 10

      double YValueLow  = (double) 0;
      // Example: a larger MaxLoadVoltage of 240 gives 264 as the Y maximum. A value of 0 is raised
      // to the floor of 1.
      double YValueHigh = (double) ( (float) Math.Round( HighValue * 1.1f, MidpointRounding.AwayFromZero ) );
      if ( YValueHigh - YValueLow < 1 )
        YValueHigh = YValueLow + 1;

      Chart.ChartAreas[0].AxisY.Minimum = YValueLow;
      Chart.ChartAreas[0].AxisY.Maximum = YValueHigh;

    }

    /// <summary>
    /// Draws Channel[0]'s slew profile as a stepped line. The line is held at SlewLow from TempLow
    /// - 10 to TempLow, rises to SlewHigh at TempHigh, and is held there to TempHigh + 10.
    /// </summary>
    public void RefreshSlewChart()
    {
      var Chart = SlewChart;

      // Points are created once and then updated in place, so repeated refreshes do not add
      // points.
      while ( SlewSeries.Points.Count < 4 )
          SlewSeries.Points.AddXY( 0, 0 );

      SlewSeries.BorderWidth = 3;

      // Unlike the voltage chart, these bounds are not rounded, so fractional temperatures carry
      // straight into the axis limits.
      float RefTempHigh = Channel[0].TempHigh;
        float RefTempLow  = Channel[0].TempLow;
        double XValueLow  = RefTempLow  - 10;
        double XValueHigh = RefTempHigh + 10;
        // The SlewLow value is drawn at the low-temperature end and SlewHigh at the high end.
        // The Y axis is sized from SlewHigh only.
        float SlewLow     = Channel[0].SlewLow;
        float SlewHigh    = Channel[0].SlewHigh;

      // Slew series is line on 
      SlewSeries.Color = Color.Purple;
      SlewSeries.Points[0].XValue     = XValueLow;
      SlewSeries.Points[1].XValue     = RefTempLow;
      SlewSeries.Points[2].XValue     = RefTempHigh;
      SlewSeries.Points[3].XValue     = XValueHigh;
      SlewSeries.Points[0].YValues[0] = SlewLow;
      SlewSeries.Points[1].YValues[0] = SlewLow;
      SlewSeries.Points[2].YValues[0] = SlewHigh;
      SlewSeries.Points[3].YValues[0] = SlewHigh;

      if ( XValueHigh - XValueLow < 1 )
          XValueHigh = XValueLow + 1;
      Chart.ChartAreas[0].AxisX.Minimum = XValueLow;               // Ref Temp Low  -  10
      Chart.ChartAreas[0].AxisX.Maximum = XValueHigh;              // Ref Temp High + 10

      double YValueLow  = (double) 0;
      // Example: SlewHigh 4 gives 4.4, which rounds to 4. SlewHigh 0.3 gives 0.33, which rounds to
      // 0 and is then raised to the floor of 1.
      double YValueHigh = (double) ( (float) Math.Round( SlewHigh * 1.1f, MidpointRounding.AwayFromZero ) );
      if ( YValueHigh - YValueLow < 1 )
        YValueHigh = YValueLow + 1;

      Chart.ChartAreas[0].AxisY.Minimum = YValueLow;
      Chart.ChartAreas[0].AxisY.Maximum = YValueHigh;

    }

    /// <summary>
    /// Appends one sample per series for Channel[0], using the time of day as a category X value,
    /// so each call adds one step to the strip chart. Samples beyond the window are dropped from
    /// the front first.
    /// </summary>
    public void RefeshPowerDeliveryChart()
    {
      // The hh format of a TimeSpan gives hours 00 to 23 with no date, so samples after midnight
      // restart at 00:00:00.
      string TimeValue = DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss");

      // One point is removed while the count exceeds 7200, and then one is added. A series
      // therefore settles at 7201 points, and each call shifts the window by one.
      if ( RequestPowerSeries.Points.Count > 7200 )
        RequestPowerSeries.Points.RemoveAt(0);
      if ( ConvertedPowerSeries.Points.Count > 7200 )
        ConvertedPowerSeries.Points.RemoveAt(0);
      if ( DeliveredPowerSeries.Points.Count > 7200 )
        DeliveredPowerSeries.Points.RemoveAt(0);

      // The three series are always appended together, so their point counts and X labels stay
      // aligned.
      RequestPowerSeries.Points.AddXY(   TimeValue, Channel[0].ModelPid.ModelEffort );
      ConvertedPowerSeries.Points.AddXY( TimeValue, Channel[0].InputEffort );
      DeliveredPowerSeries.Points.AddXY( TimeValue, Channel[0].OutputEffort );

    }

    /// <summary>
    /// Turns the channel state code into the text shown in the grid's State row. Codes 0 to 2 are
    /// current conditions, 3 to 5 voltage conditions, and 6 means no limit.
    /// </summary>
    private string StateToString( int State )
    {

      switch ( State )
      {

        case 0 :
          return "Over Current";

        case 1 :
          return "Slightly Over I";

        case 2 :
          return "Near I Limit";

        case 3 :
          return "Over Voltage";

        case 4 :
          return "Slightly Over V";

        case 5 :
          return "Near V Limit";

        case 6 :
          return "Unlimited";

        // Any code outside 0 to 6, including negative values, shows as "???" rather than throwing.
        default :
          return "???";

      }

    }
  }
}
