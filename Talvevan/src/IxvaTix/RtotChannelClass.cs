/*
 * Holds one heater channel's resistance-to-temperature calibration: a 16-entry curve table and a
 * 4-entry R versus R/Ro table, each entry tied to fixed device member numbers. Edits typed into
 * the WinForms grids, or produced by the context-menu nulling actions and the new-curve form, are
 * parsed into these tables and flag the entry as WritePending. The Refresh methods then repaint
 * only the rows that are not pending. WriteR_RoGrid and WriteTcrMetricsGrid turn pending or typed
 * values into "WriteSingle" float transactions on class 130, queued on the shared transaction
 * manager. Live readings such as HeaterTemp and PedTcSensorValue are not set by this class; the
 * chart and grid methods only read them. Setup and SetupLiveChart must run after the grids and
 * charts are assigned and before any handler or RefreshLiveChart call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Drawing;

namespace Talvevan.IxvaTix 
{
	class RtotChannelClass
	{
		//----------------------------------------
		// Public Variables
		//----------------------------------------
		public byte Instance;
		/// <summary>
		/// Number of curve entries the constructor builds. RefreshRtoTGrid, BuildNewCurve and the
		/// chart methods use the literal 16 and index 15 instead, so a size change has to be made
		/// in those places too.
		/// </summary>
		int TablePoints = 16;
		/// <summary>
		/// Number of R vs R/Ro rows the constructor builds; WriteR_RoGrid and RefreshRtoRoGrid loop
		/// with a literal 4 instead.
		/// </summary>
		int R_Ro_Points = 4;
		int FirstEntry = 2;
		int LastEntry  = 10;

		/// <summary>
		/// Curve entries indexed by grid row number: row c of Grid shows and edits Table[c].
		/// </summary>
		public List<RotTCurveClass> Table;
		/// <summary>
		/// Rows indexed by RtoRoGrid row number, one to one.
		/// </summary>
		public List<R_Ro_Class> R_Ro_Table;
		/// <summary>
		/// Resistance at the low end of the drawn curve; editing column 3 of RtoRoGrid also sets
		/// it.
		/// </summary>
		public float BaseResistance;
		/// <summary>
		/// Used with BaseResistance in RefreshCurveChart, scaled by 1/1,000,000 per degree above
		/// 20.
		/// </summary>
		public float PPM;
		public float Wattage;
		public float TotalOffset;
		public float StaticOffset;
		public float WattageOffset;
		public float HeaterOhms;
		public float HeaterTemp;
		public float LoadTemp;
		public float PedTcSensorValue;
		public float WaferTcSensorValue;
		public float ControlPv;
		public float MeasuredResistanceValue;
		public List<float> MeasuredResistanceBuffer;
		public List<float> MeasuredTcBuffer;
		public List<float> MeasuredTwoWireBuffer;

		/// <summary>
		/// Must be set before RefreshPpmGrid, which asks it for the control-sensor text.
		/// </summary>
		public ModelPidClass ModelPidRef;
		/// <summary>
		/// When null, both write methods return without queuing anything.
		/// </summary>
		public DeviceClass DeviceRef;
		/// <summary>
		/// Receives every queued write and must be non-null whenever DeviceRef is.
		/// </summary>
		public TransactionManagerClass TransManagerRef;

		public DataGridView Grid;
		public DataGridView TcrMetricsGrid;
		public DataGridView RtoRoGrid;

		public Chart LiveChart;
		public Chart CurveChart;
		public Chart OffsetChart;

        Series ResistanceSeries;
		Series HeaterTempSeries;
		Series LoadTempSeries;
		Series TcTempSeries;

		public Timer AutoLearnTimer;
		public int TableStep;
		public DateTime StartTime;
		public int DwellTimeMinutes = 10;
		public string Mode;
		public TimeSpan StepTimeRemaining;
		//---------------------------------------
		// Constructor
		//---------------------------------------
		public RtotChannelClass()
		{
			Table = new List<RotTCurveClass>();
			R_Ro_Table = new List<R_Ro_Class>();

			int c = 0; for ( ; c < TablePoints; c++ )
			{
				Table.Add( new RotTCurveClass() );
			}

			c = 0; for ( ; c < R_Ro_Points; c++ )
			{
				R_Ro_Table.Add( new R_Ro_Class() );
			}

			// Member numbers follow a stride of 8 per entry: temperature 32+8i, offset 33+8i,
			// calibration setpoint 36+8i and reference TC 37+8i, so entry 3 uses 56, 57, 60 and
			// 61.
			Table[0].TemperatureMemberNumber = 32;
			Table[1].TemperatureMemberNumber = 40;
			Table[2].TemperatureMemberNumber = 48;
			Table[3].TemperatureMemberNumber = 56;
			Table[4].TemperatureMemberNumber = 64;
			Table[5].TemperatureMemberNumber = 72;
			Table[6].TemperatureMemberNumber = 80;
			Table[7].TemperatureMemberNumber = 88;
			Table[8].TemperatureMemberNumber = 96;
			Table[9].TemperatureMemberNumber = 104;
			Table[10].TemperatureMemberNumber = 112;
			Table[11].TemperatureMemberNumber = 120;
			Table[12].TemperatureMemberNumber = 128;
			Table[13].TemperatureMemberNumber = 136;
			Table[14].TemperatureMemberNumber = 144;
			Table[15].TemperatureMemberNumber = 152;

			Table[0].CalSpMemberNumber =  36;
			Table[1].CalSpMemberNumber =  44;
			Table[2].CalSpMemberNumber =  52;
			Table[3].CalSpMemberNumber =  60;
			Table[4].CalSpMemberNumber =  68;
			Table[5].CalSpMemberNumber =  76;
			Table[6].CalSpMemberNumber =  84;
			Table[7].CalSpMemberNumber =  92;
			Table[8].CalSpMemberNumber =  100;
			Table[9].CalSpMemberNumber =  108;
			Table[10].CalSpMemberNumber = 116;
			Table[11].CalSpMemberNumber = 124;
			Table[12].CalSpMemberNumber = 132;
			Table[13].CalSpMemberNumber = 140;
			Table[14].CalSpMemberNumber = 148;
			Table[15].CalSpMemberNumber = 156;

			Table[0].OffsetMemberNumber =  33;
			Table[1].OffsetMemberNumber =  41;
			Table[2].OffsetMemberNumber =  49;
			Table[3].OffsetMemberNumber =  57;
			Table[4].OffsetMemberNumber =  65;
			Table[5].OffsetMemberNumber =  73;
			Table[6].OffsetMemberNumber =  81;
			Table[7].OffsetMemberNumber =  89;
			Table[8].OffsetMemberNumber =  97;
			Table[9].OffsetMemberNumber =  105;
			Table[10].OffsetMemberNumber = 113;
			Table[11].OffsetMemberNumber = 121;
			Table[12].OffsetMemberNumber = 129;
			Table[13].OffsetMemberNumber = 137;
			Table[14].OffsetMemberNumber = 145;
			Table[15].OffsetMemberNumber = 153;

			Table[0].RefTcMemberNumber =  37;
			Table[1].RefTcMemberNumber =  45;
			Table[2].RefTcMemberNumber =  53;
			Table[3].RefTcMemberNumber =  61;
			Table[4].RefTcMemberNumber =  69;
			Table[5].RefTcMemberNumber =  77;
			Table[6].RefTcMemberNumber =  85;
			Table[7].RefTcMemberNumber =  93;
			Table[8].RefTcMemberNumber =  101;
			Table[9].RefTcMemberNumber =  109;
			Table[10].RefTcMemberNumber = 117;
			Table[11].RefTcMemberNumber = 125;
			Table[12].RefTcMemberNumber = 133;
			Table[13].RefTcMemberNumber = 141;
			Table[14].RefTcMemberNumber = 149;
			Table[15].RefTcMemberNumber = 157;

            // Filament, R and R/Ro members advance by 3 per row (16+3i, 17+3i, 18+3i, so row 2
            // uses 22, 23 and 24), while Ro is member 1 for every row.
            R_Ro_Table[0].FilamentMemberNumber = 16;
            R_Ro_Table[1].FilamentMemberNumber = 19;
            R_Ro_Table[2].FilamentMemberNumber = 22;
            R_Ro_Table[3].FilamentMemberNumber = 25;

            R_Ro_Table[0].R_Ro_MemberNumber = 18;
            R_Ro_Table[1].R_Ro_MemberNumber = 21;
            R_Ro_Table[2].R_Ro_MemberNumber = 24;
            R_Ro_Table[3].R_Ro_MemberNumber = 27;

            R_Ro_Table[0].Ro_MemberNumber = 1;
            R_Ro_Table[1].Ro_MemberNumber = 1;
            R_Ro_Table[2].Ro_MemberNumber = 1;
            R_Ro_Table[3].Ro_MemberNumber = 1;

            R_Ro_Table[0].R_MemberNumber = 17;
            R_Ro_Table[1].R_MemberNumber = 20;
            R_Ro_Table[2].R_MemberNumber = 23;
            R_Ro_Table[3].R_MemberNumber = 26;

			MeasuredResistanceBuffer = new List<float>();
			MeasuredTcBuffer = new List<float>();
			MeasuredTwoWireBuffer = new List<float>();
		}

		//-------------------------------------------------------------
		// Wire up the grids
		//-------------------------------------------------------------
		public void Setup()
		{
			// Item indices depend on Add order: items 0, 1 and 3 get handlers by index, and item 2
			// is an empty-text entry with no handler, so inserting an item shifts every later
			// index.
			Grid.ContextMenuStrip = new ContextMenuStrip();
			Grid.ContextMenuStrip.Items.Add( "Null Filament To Pedestal TC > Load"  );
			Grid.ContextMenuStrip.Items[ 0 ].Click += new EventHandler( NullToPedTc );
			Grid.ContextMenuStrip.Items.Add( "Null Filament To Wafer TC > Load"     );
			Grid.ContextMenuStrip.Items[ 1 ].Click += new EventHandler( NullToWaferTc );
			Grid.ContextMenuStrip.Items.Add( ""  );
			Grid.ContextMenuStrip.Items.Add( "Null Filament To Pedestal TC > Wattage > Load"  );
			Grid.ContextMenuStrip.Items[ 3 ].Click += new EventHandler( NullToPedTcViaWattage );

			// Grid and RtoRoGrid must be assigned first. Calling Setup again subscribes these
			// handlers a second time, so each edit would then be handled once per subscription.
			Grid.CellValueChanged += new DataGridViewCellEventHandler( MyGrid_CellValueChanged );
			Grid.ContextMenuStrip  = Grid.ContextMenuStrip;
            Grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(MyRtoTGrid_CellBeginInnerEdit);

            RtoRoGrid.CellValueChanged += new DataGridViewCellEventHandler(RtoRoGrid_CellValueChanged);
		}
	//--------------------------------------------------------------------------

		public void SetupLiveChart()
		{
			// Clearing first keeps repeated calls from stacking series. This must run before
			// RefreshLiveChart or LiveChartReset, which use the series fields created here.
			LiveChart.Series.Clear();

            // SERIES FOR TEMPERATURE CHART

			ResistanceSeries = new Series( "Resistance" );
			ResistanceSeries.ChartType = SeriesChartType.FastLine;

			HeaterTempSeries = new Series( "Heater Filament Temp" );
			HeaterTempSeries.ChartType = SeriesChartType.FastLine;
			LoadTempSeries = new Series( "Load/Wafer Temp" );
			LoadTempSeries.ChartType = SeriesChartType.FastLine;
            TcTempSeries = new Series("TC Sensor");
            TcTempSeries.ChartType = SeriesChartType.FastLine;

			// RefreshLiveChart feeds and scales exactly these three series.
			LiveChart.Series.Add( TcTempSeries );
			LiveChart.Series.Add( HeaterTempSeries );
			LiveChart.Series.Add( LoadTempSeries );
		}
	//--------------------------------------------------------------------------

		public void RefreshLiveChart()
		{
			DateTime localTime = DateTime.Now;
			// Rolling window: a series loses its oldest point only once it exceeds 5000, and a
			// point is added afterwards, so each series settles at 5001 points.
			const int chartPointCount = 5000;

			// Remove oldest points
			if (TcTempSeries.Points.Count > chartPointCount)
				TcTempSeries.Points.RemoveAt( 0 );
			if (HeaterTempSeries.Points.Count > chartPointCount )
				HeaterTempSeries.Points.RemoveAt( 0 );
			if (LoadTempSeries.Points.Count > chartPointCount )
				LoadTempSeries.Points.RemoveAt( 0 );

			// Add current value
			TcTempSeries.Points.AddXY( localTime.TimeOfDay.ToString("hh\\:mm\\:ss"), PedTcSensorValue );
			HeaterTempSeries.Points.AddXY( localTime.TimeOfDay.ToString("hh\\:mm\\:ss"), HeaterTemp);
			LoadTempSeries.Points.AddXY( localTime.TimeOfDay.ToString("hh\\:mm\\:ss"), LoadTemp);

			// The Y axis spans every point held in the three series, padded by 2 and rounded: a
			// highest value of 101.3 gives a maximum of 103 and a lowest of 19.6 gives a minimum
			// of 18. Each call scans all points, up to about 15,000.
			var tcTempSensor = TcTempSeries.Points.FindMaxByValue();
			var heaterTemp   = HeaterTempSeries.Points.FindMaxByValue();
			var loadTemp     = LoadTempSeries.Points.FindMaxByValue();
			double maxVal1   = Math.Max( tcTempSensor.YValues[0], heaterTemp.YValues[0] );
			maxVal1          = Math.Max( maxVal1, loadTemp.YValues[0] );
			maxVal1          = Math.Round( maxVal1 + 2.0 );
		
			var tcTempSensor2 = TcTempSeries.Points.FindMinByValue();
			var heaterTemp2   = HeaterTempSeries.Points.FindMinByValue();
			var loadTemp2     = LoadTempSeries.Points.FindMinByValue();
			double minVal1    = Math.Min( tcTempSensor2.YValues[0], heaterTemp2.YValues[0] );
			minVal1           = Math.Min( minVal1, loadTemp2.YValues[0] );
			minVal1           = Math.Round( minVal1 - 2.0 );
			
			LiveChart.ChartAreas[0].AxisY.Maximum = maxVal1;
			LiveChart.ChartAreas[0].AxisY.Minimum = minVal1;
		}
	//--------------------------------------------------------------------------

		public void LiveChartReset()
		{
			// The series stay attached to the chart, so the next RefreshLiveChart starts a fresh
			// window; the axis limits stay as they are until that refresh.
			TcTempSeries.Points.Clear();
			HeaterTempSeries.Points.Clear();
			LoadTempSeries.Points.Clear();
		}
	//--------------------------------------------------------------------------

		public void RefreshCurveChart()
		{
			CurveChart.ChartAreas[0].AxisX.Title = "Resistance";
			CurveChart.ChartAreas[0].AxisY.Title = "Temperature";
			Series series;

			// Both series are created only if missing, so repeated calls reuse them; series 0 is
			// the inner curve and series 1 the outer.
			if ( CurveChart.Series.Count < 1 )
			{
				series = new Series();
				series.ChartType = SeriesChartType.Line;
				series.MarkerStyle = MarkerStyle.Diamond;
				series.MarkerColor = Color.White;
				series.LegendText = "Inner R to Temperature Curve ";

				CurveChart.Series.Add( series );
			}

			if ( CurveChart.Series.Count < 2 )
			{
				series = new Series();
				series.ChartType = SeriesChartType.Line;
				series.MarkerStyle = MarkerStyle.Diamond;
				series.MarkerColor = Color.White;
				series.LegendText = "Outer R to Temperature Curve ";

				CurveChart.Series.Add( series );
			}

			// The curve is drawn as a straight line between two points: BaseResistance at
			// Table[0].Filament and a computed resistance at Table[15].Filament.
			double MinTemp        = Table[ 0 ].Filament;
			double MaxTemp        = Table[ 15 ].Filament;

			double MinResistance = BaseResistance;
			// Example: BaseResistance 10, PPM 3900 and MaxTemp 420 give 10 + 400 × 3900 /
			// 1,000,000 = 11.56 ohms.
			double MaxResistance = BaseResistance + (MaxTemp - 20.0 ) * PPM / 1000000.0;

			// Instance picks the series, so Instance 1 draws the inner line and 2 the outer;
			// Instance 0 would index -1 and throw. Only this channel's series is cleared, leaving
			// the other channel's line in place.
			int seriesIndex       = Instance - 1;

			CurveChart.Series[ seriesIndex ].Points.Clear();
			CurveChart.Series[ seriesIndex ].Points.AddXY( MinResistance, MinTemp );
			CurveChart.Series[ seriesIndex ].Points.AddXY( MaxResistance, MaxTemp );

			CurveChart.ChartAreas[ 0 ].AxisY.Minimum = Math.Round( MinTemp - 50.0 );
			CurveChart.ChartAreas[ 0 ].AxisY.Maximum = Math.Round( MaxTemp + 50.0 );
			// Math.Round rounds halves to even here; with the values above the X axis runs from
			// Round(9.5) − 0.5 = 9.5 to Round(12.06) + 0.5 = 12.5, and Y runs from MinTemp − 50 to
			// MaxTemp + 50.
			CurveChart.ChartAreas[ 0 ].AxisX.Minimum = Math.Round( MinResistance - 0.5 ) - 0.5;
			CurveChart.ChartAreas[ 0 ].AxisX.Maximum = Math.Round( MaxResistance + 0.5 ) + 0.5;
			CurveChart.ChartAreas[ 0 ].AxisX.Interval = 0.5;
		}

		//--------------------------------------------------------------------------
		public void RefreshOffsetCurveChart()
		{
			OffsetChart.ChartAreas[ 0 ].AxisY.Title = "Offset";
			OffsetChart.ChartAreas[ 0 ].AxisX.Title = "Temperature";
			Series series;

			// Series 0 is a zero reference line and series 1 the offset curve; both are created
			// once and refilled on every call.
			if ( OffsetChart.Series.Count < 1 )
			{
				series = new Series();
				series.ChartType = SeriesChartType.Line;
				series.BorderColor = Color.DarkRed;
				series.BorderWidth = 2;
				series.LegendText = "Heater Temp ";
				OffsetChart.Series.Add( series );
			}

			if ( OffsetChart.Series.Count < 2 )
			{
				series = new Series();
				series.ChartType = SeriesChartType.Line;
				series.BorderColor = Color.Blue;
				series.BorderWidth = 2;
				series.MarkerStyle = MarkerStyle.Diamond;
				series.MarkerColor = Color.White;
				series.LegendText = "Offset to Load ";
				OffsetChart.Series.Add( series );
			}

			double MinTemp = Table[ 0 ].Filament;
			double MaxTemp = Table[ 15 ].Filament;

			// The zero line spans the first to the last entry's Filament temperature.
			OffsetChart.Series[ 0 ].Points.Clear();
			OffsetChart.Series[ 0 ].Points.AddXY( MinTemp, 0.0 );
			OffsetChart.Series[ 0 ].Points.AddXY( MaxTemp, 0.0 );

			float minOffsetValue = Table.Min( x => x.Offset );
			float maxOffsetValue = Table.Max( x => x.Offset );

			double BottomOffsetGridLine = Math.Round( minOffsetValue * .9f - 0.5f, MidpointRounding.ToEven );
			double TopOffsetGridLine    = Math.Round( maxOffsetValue * 1.1f, MidpointRounding.AwayFromZero );

			OffsetChart.ChartAreas[ 0 ].AxisX.Minimum = Math.Round( MinTemp - 50.0 );
			OffsetChart.ChartAreas[ 0 ].AxisX.Maximum = Math.Round( MaxTemp + 50.0 );
			OffsetChart.ChartAreas[ 0 ].AxisX.Interval = 50.0;

			OffsetChart.Series[ 1 ].Points.Clear();

			// One point per curve entry, at its Filament temperature with its Offset as Y, in
			// table order; a table not sorted by Filament draws a line that doubles back.
			int c = 0; for ( ; c < 16; c++ )
			{
				OffsetChart.Series[ 1 ].Points.AddXY( (double) Table[ c ].Filament, Table[ c ].Offset );
			}

			// Limits come from the smallest and largest Offset rounded away from zero, widened by
			// 2: offsets from -3.5 to 7.2 give an axis from -6 to 9.
			OffsetChart.ChartAreas[ 0 ].AxisY.Minimum = Math.Round((double) Table.Min( x => x.Offset ), MidpointRounding.AwayFromZero) - 2.0;
			OffsetChart.ChartAreas[ 0 ].AxisY.Maximum = Math.Round((double) Table.Max( x => x.Offset ), MidpointRounding.AwayFromZero) + 2.0;
			OffsetChart.ChartAreas[ 0 ].AxisY.Interval = 5.0;
		}

		//-------------------------------------------------------------------
		// Write spot temperatures to the rtot
		//-------------------------------------------------------------------
		private void WriteResistance( int Step, float Value )
		{
			// The transaction is built before the null check, so a missing device just drops the
			// write without queuing anything.
			Transaction trans = new Transaction();

			if ( DeviceRef == null ) return;
			
			// Steps 1 to 16 map to odd members 2·Step − 1, so Step 5 writes member 9; any other
			// Step leaves Member as the Transaction constructor set it.
			switch ( Step )
			{
			case 1: trans.Member = 1;  break; 
			case 2: trans.Member = 3;  break; 
			case 3: trans.Member = 5;  break; 
			case 4: trans.Member = 7;  break; 
			case 5: trans.Member = 9;  break; 
			case 6: trans.Member = 11; break; 
			case 7: trans.Member = 13; break; 
			case 8: trans.Member = 15; break; 
			case 9: trans.Member = 17; break; 
			case 10: trans.Member = 19; break; 
			case 11: trans.Member = 21; break; 
			case 12: trans.Member = 23; break; 
			case 13: trans.Member = 25; break; 
			case 14: trans.Member = 27; break; 
			case 15: trans.Member = 29; break; 
			case 16: trans.Member = 31; break; 
			}
			
			trans.Command             = "WriteSingle";
			// Instance is fixed at 1 here, while WriteMembers uses this channel's Instance field.
			trans.Instance            = 1;
			trans.Class               = 130;
			trans.ReadCallback        = new Callback( WriteSpResponse );
			trans.CoeIndex            = 130;
			trans.Device              = DeviceRef;
			// The address always comes from the Watbus device info. The EtherCAT address and the
			// Watbus connection are filled only when that device exists, and the Watbus path
			// always uses connection 0.
			trans.Address             = DeviceRef.DeviceInfo.WatbusAddress;
			trans.FloatValue          = Value;
			trans.DataType            = "Float";
			trans.EcatDevice          = DeviceRef.EtherCATDevice;
			if ( trans.EcatDevice != null ) trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
			trans.WatbusDevice        = DeviceRef.WatbusDevice;
			if ( trans.WatbusDevice != null )
			{
				trans.Connection      = DeviceRef.WatbusConnections[ 0 ];
			}

			// WriteSpResponse has an empty body, so nothing here reacts to the device's reply.
			TransManagerRef.QueueRequest( trans );
		}
		//--------------------------------------------------------------------------
		private void WriteSpResponse( Transaction Trans )
		{
		}
		//--------------------------------------------------------------------------

		private void NullToPedTc( object sender, EventArgs e )
		{
		  	// Acts on the row of the first selected cell; with no selection SelectedCells[0]
		  	// throws.
		  	System.Windows.Forms.DataGridViewCell cell = Grid.SelectedCells[0];
			int rowNumber       = cell.RowIndex;

			DataGridViewRow lineData = Grid.Rows[ cell.RowIndex ];
			// This is the offset that makes the filament read the pedestal TC: TC 398 with heater
			// 400 gives -2.
			float filamentError = PedTcSensorValue - HeaterTemp;
			
			// ChangeTableValue maps columns 2, 3 and 4 to Filament, Tc and Offset.
			lineData.Cells[ 2 ].Value = HeaterTemp;
			lineData.Cells[ 1 ].Tag = "Edited";
			lineData.Cells[ 3 ].Value = PedTcSensorValue;
			lineData.Cells[ 4 ].Value = filamentError;

			// Setting Value in code does not pass MyGrid_CellValueChanged's edit-mode check, so
			// these explicit calls copy the values into Table and set WritePending.
			ChangeTableValue( lineData.Cells[ 2 ] );
			ChangeTableValue( lineData.Cells[ 3 ] );
			ChangeTableValue( lineData.Cells[ 4 ] );
		}

		//--------------------------------------------------------------------------
		private void NullToPedTcViaWattage( object sender, EventArgs e )
		{
		  	System.Windows.Forms.DataGridViewCell cell = Grid.SelectedCells[0];
			int rowNumber       = cell.RowIndex;

			DataGridViewRow lineData = Grid.Rows[ cell.RowIndex ];
			// Example: TC 405, heater 400, StaticOffset 1 and Wattage 200 give an error of 4 and a
			// gain of 0.02. A Wattage of 0 yields infinity or NaN, which then goes into the grid
			// and the parse.
			float filamentError = PedTcSensorValue - HeaterTemp - StaticOffset;
			float wattageOffset = filamentError / Wattage;
			
			lineData.Cells[ 2 ].Value = HeaterTemp;
			lineData.Cells[ 1 ].Tag = "Edited";
			lineData.Cells[ 3 ].Value = PedTcSensorValue;
			// Column 5 maps to WattageGain; the Offset column is left as it is.
			lineData.Cells[ 5 ].Value = wattageOffset;

			ChangeTableValue( lineData.Cells[ 2 ] );
			ChangeTableValue( lineData.Cells[ 3 ] );
			ChangeTableValue( lineData.Cells[ 5 ] );
		}

		//--------------------------------------------------------------------------
		private void NullToWaferTc( object sender, EventArgs e )
		{
		  	System.Windows.Forms.DataGridViewCell cell = Grid.SelectedCells[0];
			int rowNumber       = cell.RowIndex;

			DataGridViewRow lineData = Grid.Rows[ cell.RowIndex ];
			// Same as pedestal nulling but referenced to WaferTcSensorValue: TC 402 with heater
			// 400 writes an offset of 2.
			float filamentError = WaferTcSensorValue - HeaterTemp;
			
			lineData.Cells[ 2 ].Value = HeaterTemp;
			lineData.Cells[ 1 ].Tag = "Edited";
			lineData.Cells[ 3 ].Value = WaferTcSensorValue;
			lineData.Cells[ 4 ].Value = filamentError;

			ChangeTableValue( lineData.Cells[ 2 ] );
			ChangeTableValue( lineData.Cells[ 3 ] );
			ChangeTableValue( lineData.Cells[ 4 ] );
		}
		//--------------------------------------------------------------------------
		// Alter the offset value to match the reference
		//--------------------------------------------------------------------------
		private void NullToReference( object sender, EventArgs e )
		{
		  	System.Windows.Forms.DataGridViewCell cell = Grid.SelectedCells[0];
			int rowNumber       = cell.RowIndex;

			// The result goes into the selected cell itself, so ChangeTableValue stores it in
			// whichever field that cell's column maps to; a cell in column 0 stores nothing.
			cell.Value = DoNullToReference( rowNumber, Table[ rowNumber ].Offset, PedTcSensorValue );
			ChangeTableValue( cell );
		}
		/// <summary>
		/// The new offset is Offset + (Filament − TcValue), so offset 3, Filament 400 and TC 396 give 7.
		/// </summary>
		private float DoNullToReference( int TableIndex, float Offset, float TcValue )
		{
			float cVal = Offset;
			float sp         = Table[ TableIndex ].Filament;
			float error      = sp - TcValue;
			float workingOff = error;

			float newValue = cVal + workingOff;
			return newValue;
		}
		//--------------------------------------------------------------------------
		// Control To Reference
		//--------------------------------------------------------------------------
		private void NullToControl( object sender, EventArgs e )
		{
		  	System.Windows.Forms.DataGridViewCell cell = Grid.SelectedCells[0];
			int rowNumber       = cell.RowIndex;

			float iValue     = Table[ rowNumber ].Filament;
			float filamentError = iValue - ControlPv;

			DataGridViewRow lineData = Grid.Rows[ cell.RowIndex ];
			// Copies the current measured resistance into column 1, which ChangeTableValue stores
			// as the row's CalSp and marks pending.
			lineData.Cells[ 1 ].Value          = MeasuredResistanceValue;
			lineData.Cells[ 1 ].Tag            = "Edited";

			ChangeTableValue( lineData.Cells[ 1 ] );
		}
	
		//----------------------------------------------------------------------------------------------
 		public void BuildNewCurve( float R25, float DefinedPPM, float TempStep, List<RotTCurveClass> NewTable )
  		{
			int c = 0;

			// Only Offset and Filament of the first 16 entries are copied. NewTable needs at least
			// 16 entries, and every other field keeps its old value.
			for ( ; c < 16; c++ )
			{
  				Table[ c ].Offset            = NewTable[ c ].Offset;
		      	Table[ c ].Filament          = NewTable[ c ].Filament;
				Table[ c ].WritePending      = true;
			}
			
			// Every row is now pending, so RefreshRtoTGrid only recolours the rows dark red and
			// leaves their cell text as it was.
			RefreshRtoTGrid();
 		}
			
		//--------------------------------------------------------------------------
		// R vs. R/Ro Section
		//--------------------------------------------------------------------------
		private void WriteMembers( byte MemberNumber, float Value )
		{
			// Routing matches WriteResistance, but the member comes from the caller and the
			// instance is this channel's.
			Transaction trans = new Transaction();

			if ( DeviceRef == null ) return;

			trans.Command             = "WriteSingle";
			trans.Instance            = Instance;
			trans.Class               = 130;
			trans.ReadCallback        = new Callback( WriteTCRResponse );
			trans.Member              = MemberNumber;
			trans.CoeIndex            = 130;
			trans.Device              = DeviceRef;
			trans.Address             = DeviceRef.DeviceInfo.WatbusAddress;
			trans.DataType            = "Float";
			trans.FloatValue          = Value;
			trans.EcatDevice          = DeviceRef.EtherCATDevice;
			if ( trans.EcatDevice != null ) trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;
			trans.WatbusDevice        = DeviceRef.WatbusDevice;
			if ( trans.WatbusDevice != null )
			{
				trans.Connection      = DeviceRef.WatbusConnections[ 0 ];
			}

			// The request is only queued; WriteTCRResponse is empty, so success or failure is not
			// seen here.
			TransManagerRef.QueueRequest( trans );
		}
		//--------------------------------------------------------------------------
		public void WriteR_RoGrid()
		{
			int c = 0; for ( ; c < 4; c++ )
			{
				// Only rows flagged by ChangeR_RoTableValue are sent, with five writes each.
				if ( R_Ro_Table[ c ].WritePending )
				{
					WriteMembers( R_Ro_Table[ c ].FilamentMemberNumber,	R_Ro_Table[ c ].Filament );
					WriteMembers( R_Ro_Table[ c ].R_Ro_MemberNumber,	R_Ro_Table[ c ].R_Ro );
					WriteMembers( R_Ro_Table[ c ].R_MemberNumber,		R_Ro_Table[ c ].R );
					// Ro goes to member 1 and then to Ro_MemberNumber, which the constructor sets
					// to 1 for every row; with those numbers, member 1 receives Ro twice per
					// pending row.
					WriteMembers( 1,									R_Ro_Table[ c ].Ro );
					WriteMembers( R_Ro_Table[ c ].Ro_MemberNumber,		R_Ro_Table[ c ].Ro );
					// The flag clears once the requests are queued, without waiting for the
					// device, so the next RefreshRtoRoGrid repaints the row from the table in
					// black.
					R_Ro_Table[ c ].WritePending = false;
				}
			}
		}
		//--------------------------------------------------------------------------
		private void WriteTCRResponse( Transaction T )
		{
		}
		//--------------------------------------------------------------------------
		public void WriteTcrMetricsGrid()
		{
			float val;
			string name;
			
			foreach( DataGridViewRow row in TcrMetricsGrid.Rows ) 
			{
				// Column 3 is the entry column. Empty or null cells are skipped, a non-number is
				// replaced by "?", and a number is consumed by clearing the cell before the write.
				if ( row.Cells [ 3 ].Value != null && row.Cells [ 3 ].Value.ToString() != "" )
				{
					if ( float.TryParse( row.Cells[ 3 ].Value.ToString(), out val ))
					{
						// Column 0 must hold text on any row that has an entry.
						name = row.Cells [ 0 ].Value.ToString();
						row.Cells[ 3 ].Value = "";

						// Only these two names cause a write: PPM goes to member 2 and base
						// resistance to member 1. A number typed on any other row is cleared and
						// dropped.
						switch ( name )
						{
						case "TCR PPM":
							float ppm = val;

							WriteMembers(2, ppm );
							break;

						case "Base Resistance (R0)":
							float resistance = val;

							WriteMembers( 1, resistance );
							break;
						}
					}
					else
					{
						row.Cells[ 3 ].Value = "?";
					}
				}
			}
		}
		//-------------------------------------------------------------------
		// Change the array
		//-------------------------------------------------------------------
		private void ChangeTableValue( DataGridViewCell Cell )
		{
			// Cell.Value must be non-null because it is turned into text and parsed back. When
			// parsing fails, the entry and its pending flag are left unchanged.
			float val;
			int rowNumber = Cell.RowIndex; 
			
			// Column map: 1 CalSp, 2 Filament, 3 Tc, 4 Offset, 5 WattageGain, 6 Time. Column 0
			// holds the row number and is ignored, and rows map one to one onto Table indices.
			if ( Cell.ColumnIndex == 1 )
			{
				if ( float.TryParse( Cell.Value.ToString(), out val ))
				{
					Table[ rowNumber ].CalSp      = val;
					Table[ rowNumber ].WritePending = true;
				}
			}

			if ( Cell.ColumnIndex == 2 )
			{
				if ( float.TryParse( Cell.Value.ToString(), out val ))
				{
					Table[ rowNumber ].Filament   = val;
					Table[ rowNumber ].WritePending = true;
				}
			}

			if ( Cell.ColumnIndex == 3 )
			{
				if ( float.TryParse( Cell.Value.ToString(), out val ))
				{
					Table[ rowNumber ].Tc         = val;
					Table[ rowNumber ].WritePending = true;
				}
			}

			if ( Cell.ColumnIndex == 4 )
			{
				if ( float.TryParse( Cell.Value.ToString(), out val ))
				{
					Table[ rowNumber ].Offset     = val;
					Table[ rowNumber ].WritePending = true;
				}
			}

			if ( Cell.ColumnIndex == 5 )
			{
				if (float.TryParse(Cell.Value.ToString(), out val))
				{
					Table[ rowNumber ].WattageGain = val;
					Table[ rowNumber ].WritePending = true;
				}
			}

			if ( Cell.ColumnIndex == 6 )
			{
				if ( float.TryParse( Cell.Value.ToString(), out val ))
				{
					Table[ rowNumber ].Time       = val;
					Table[ rowNumber ].WritePending = true;
				}
			}
		}

        
	//-------------------------------------------------------------------

		public void MyGrid_CellValueChanged( object sender, DataGridViewCellEventArgs e )
		{
			// Only a cell the user is editing is copied, which keeps RefreshRtoTGrid's own writes
			// from marking rows pending. The handler reads CurrentCell rather than the event's row
			// and column.
			if ( Grid.CurrentCell != null )
			{
				if ( Grid.CurrentCell.IsInEditMode ) ChangeTableValue( Grid.CurrentCell );
			}
		}

		
		//--------------------------------------------------------------------------
		// R_Ro Table
		//--------------------------------------------------------------------------
		private void ChangeR_RoTableValue( DataGridViewCell Cell )
		{
			float val;
			int rowNumber = Cell.RowIndex; 
			
			// Columns 0 to 3 map to Filament, R_Ro, R and Ro.
			if ( Cell.ColumnIndex == 0 )
			{
				if ( float.TryParse( Cell.Value.ToString(), out val ) )
				{
					R_Ro_Table[ rowNumber ].Filament       = val;
					R_Ro_Table[ rowNumber ].WritePending = true;
				}
			}

			if ( Cell.ColumnIndex == 1 )
			{
				if ( float.TryParse( Cell.Value.ToString(), out val ) )
				{
					R_Ro_Table[ rowNumber ].R_Ro           = val;
					R_Ro_Table[ rowNumber ].WritePending = true;
				}
			}

			if ( Cell.ColumnIndex == 2 )
			{
				if ( float.TryParse( Cell.Value.ToString(), out val ) )
				{
					R_Ro_Table[ rowNumber ].R              = val;
					R_Ro_Table[ rowNumber ].WritePending = true;
				}
			}

			if ( Cell.ColumnIndex == 3 )
			{
				if (float.TryParse(Cell.Value.ToString(), out val))
				{
					// Editing Ro also moves BaseResistance, so the next RefreshCurveChart starts
					// the curve from this value.
					BaseResistance = val;
					R_Ro_Table[rowNumber].Ro = val;
					R_Ro_Table[rowNumber].WritePending = true;
				}
			}
		}
		//----------------------------------------------------------------

    	public void RtoRoGrid_CellValueChanged( object sender, DataGridViewCellEventArgs e )
    	{
			// Uses the same edit-mode filter as the curve grid, so values written by
			// RefreshRtoRoGrid are not copied back.
			if ( RtoRoGrid.CurrentCell != null )
			{
				if ( RtoRoGrid.CurrentCell.IsInEditMode ) ChangeR_RoTableValue( RtoRoGrid.CurrentCell );
			}
    	}

		//-------------------------------------------------------------------
		private void MyRtoTGrid_CellBeginInnerEdit( object sender, DataGridViewCellCancelEventArgs e )
		{
			// Marks the cell as soon as editing starts, using the event's row and column.
			Grid.Rows[ e.RowIndex ].Cells[ e.ColumnIndex ].Tag = "Edited";
		}

		//-------------------------------------------------------------------
		public void RefreshRtoTGrid()
		{
			int c = 0;
			Color BlackColor = Color.Black;
			byte rowTag    = 1;

			// Pads Grid to 16 rows, one per Table entry; rows already present are kept.
			while (Grid.Rows.Count < 16)
			{
				int i = Grid.Rows.Add(); 
				Grid.Rows[ c ].Cells[ 1 ].Tag = "";
				Grid.Rows[ c ].Cells[ 2 ].Tag = "";
				Grid.Rows[ c ].Tag       = rowTag;
				rowTag += 2;
			}

			Grid.Columns[ 0 ].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Grid.Columns[ 1 ].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Grid.Columns[ 2 ].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Grid.Columns[ 3 ].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			Grid.Columns[ 4 ].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

			c = 0; for ( ; c < 16; c++ )
			{
				// A pending row keeps the text the user or a nulling action put in it and turns
				// dark red. Only rows with no pending write are repainted from Table, to one
				// decimal except Offset and WattageGain, which use two. The grid needs at least 7
				// columns.
				if ( Table[ c ].WritePending )
				{
					Grid.Rows[ c ].DefaultCellStyle.ForeColor = Color.DarkRed;
				}
				else
				{
					Grid.Rows[ c ].DefaultCellStyle.ForeColor = BlackColor;
					Grid.Rows[ c ].Cells[ 0 ].Value = c;
					Grid.Rows[ c ].Cells[ 1 ].Value = Table[ c ].CalSp.ToString("F1");
					Grid.Rows[ c ].Cells[ 2 ].Value = Table[ c ].Filament.ToString("F1");
					Grid.Rows[ c ].Cells[ 3 ].Value = Table[ c ].Tc.ToString("F1");
					Grid.Rows[ c ].Cells[ 4 ].Value = Table[ c ].Offset.ToString("F2");
					Grid.Rows[ c ].Cells[ 5 ].Value = Table[ c ].WattageGain.ToString("F2");
					Grid.Rows[ c ].Cells[ 6 ].Value = Table[ c ].Time.ToString("F1");
				}
			}
				
		}
	//---------------------------------------------------------------------------

		public void RefreshRtoRoGrid()
		{
			int c = 0;
			Color BlackColor = Color.Black;

			// Pads RtoRoGrid to four rows, one per R_Ro_Table entry.
			while (RtoRoGrid.Rows.Count < 4) 
			{
				int i = RtoRoGrid.Rows.Add(); 
 			}

			c = 0; for ( ; c < 4; c++ )
			{
				// Same rule as the curve grid: pending rows go dark red and keep their text. Other
				// rows are repainted, Filament to two decimals and the rest to three.
				if ( R_Ro_Table[ c ].WritePending )
				{
					RtoRoGrid.Rows[ c ].DefaultCellStyle.ForeColor = Color.DarkRed;
				}
				else
				{
					RtoRoGrid.Rows[ c ].DefaultCellStyle.ForeColor = BlackColor;
					RtoRoGrid.Rows[ c ].Cells[ 0 ].Value = R_Ro_Table[ c ].Filament.ToString( "F2" );
					RtoRoGrid.Rows[ c ].Cells[ 1 ].Value = R_Ro_Table[ c ].R_Ro.ToString("F3");
					RtoRoGrid.Rows[ c ].Cells[ 2 ].Value = R_Ro_Table[ c ].R.ToString("F3");
					RtoRoGrid.Rows[ c ].Cells[ 3 ].Value = R_Ro_Table[ c ].Ro.ToString("F3");
				}
			}

		}

		public void RefreshPpmGrid()
		{
			int r = 0;
			Color BlackColor = Color.Black;

			// Pads the grid to ten rows. The nine rows filled below are overwritten on every call
			// in a fixed order, and r advances after each row's value is set.
			while ( TcrMetricsGrid.Rows.Count < 10 ) 
			{
				int i = TcrMetricsGrid.Rows.Add();
 			}

			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Heater Resistance";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "Ohms";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = MeasuredResistanceValue.ToString("F3");

			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Heater Filament Temp";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "C";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = HeaterTemp.ToString("F2");

			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Load/Wafer Temp";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "C";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = LoadTemp.ToString("F2");

			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Pedestal TC";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "C";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = PedTcSensorValue.ToString("F2");
			
			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Wafer TC";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "C";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = WaferTcSensorValue.ToString("F2");

			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Control To Temp";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "C";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = ControlPv.ToString("F2");

			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Controlling with";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			// Throws if ModelPidRef is not set.
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = ModelPidRef.ControlSensorAsString();

			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Total Offset";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "C";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = TotalOffset.ToString("F2");

			TcrMetricsGrid.Rows[ r ].Cells[ 0 ].Value = "Static Offset";
			TcrMetricsGrid.Rows[ r ].Cells[ 2 ].Value = "C";
			TcrMetricsGrid.Rows[ r ].DefaultCellStyle.ForeColor = BlackColor;
			TcrMetricsGrid.Rows[ r ].Tag = (byte) 255;
			TcrMetricsGrid.Rows[ r++ ].Cells[ 1 ].Value = StaticOffset.ToString("F2");

			// A byte Tag of 255 marks a display-only row, whose column 3 entry cell is greyed and
			// made read-only. Tag must be null or a boxed byte, since any other type fails the
			// unboxing cast.
			foreach( DataGridViewRow row in TcrMetricsGrid.Rows ) 
			{
				if ( row.Tag == null ) continue;
				if ( (byte) row.Tag == 0xFF )
				{
					row.Cells[ 3 ].Style.BackColor = Color.LightGray;
					row.Cells[ 3 ].ReadOnly = true;
				}
			}
		}

		//-------------------------------------------------------------------
		// Extrapolate Offsets using the inner filament alone
		//-------------------------------------------------------------------
		private float DoExtrapolate( int TableIndex )
		{
		  	// Row 0 has no previous entry, and indices past the table return 0 without changing
		  	// anything.
		  	if ( TableIndex < 1 ) return 0.0f;
		  	if ( TableIndex >= Table.Count ) return 0.0f;

		  	// Offset grows one for one with Filament temperature from the previous entry: a
		  	// previous offset of 2 at 300 with this entry at 350 gives 52.
		  	float o1  = Table[ TableIndex - 1 ].Offset;
			float t1  = Table[ TableIndex - 1 ].Filament;
			float t2  = Table[ TableIndex ].Filament;
			float d   = t2 - t1;
			float m   = 1.0f;
			float dm  = d * m;
			float newVal = o1 + dm;

			DataGridViewRow lineData = Grid.Rows[ TableIndex ];
			// The value goes into the Offset field directly and into the column-1 cell.
			// ChangeTableValue then parses that cell, which stores the same number as CalSp and
			// sets WritePending.
			lineData.Cells[ 1 ].Value	= newVal;
			lineData.Cells[ 1 ].Tag    	= "Edited";
			Table[ TableIndex ].Offset	= newVal;

			ChangeTableValue( lineData.Cells[ 1 ] );

			return newVal;
		}
		private void Extrapolate( object sender, EventArgs e )
		{
		  	// Needs a selected cell; the row of the first one is extrapolated from the row above
		  	// it.
		  	DataGridViewCell cell = Grid.SelectedCells[ 0 ];
			int rowNumber         = cell.RowIndex;
			DoExtrapolate( rowNumber );
		}
		
		//----------------------------------------------------------
		private void ExtrapolateToEnd( object sender, EventArgs e )
		{
		  	DataGridViewCell cell = Grid.SelectedCells[ 0 ];
			int rowNumber         = cell.RowIndex;
			
			// Each pass uses the offset the previous pass just wrote, so the values chain down to
			// the last entry. Starting on row 0 leaves that row unchanged and continues from row 1
			// using row 0's existing offset.
			int c = rowNumber; for ( ; c < Table.Count; c++ )
			{
				DoExtrapolate( c );
				// The curve chart is redrawn once per extrapolated row.
				RefreshCurveChart();
			}
		}

		//----------------------------------------------------------
		public void NewCurve()
		{
			// The form is shown modelessly, so this method returns at once; BuildNewCurve runs
			// later, when the form invokes the callback.
			NewCurveForm MyNewCurveForm = new NewCurveForm();
			MyNewCurveForm.ResultCallback = new NewCurveForm.ResultsFunction( this.BuildNewCurve );

			MyNewCurveForm.Show();
		}
	} //--- End RtotChannelClass ---
}
