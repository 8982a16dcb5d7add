/*
 * Keeps the temperature fault and mitigation limits, draws them as horizontal marker lines on a
 * zone-temperature chart and a rate chart, and writes edited limits back to the device. The caller
 * sets the zone values, the grids, the charts, Ped and the device references.
 * SyncClassResponseHandler must run before RefreshCharts, because it derives every marker level
 * and the axis range from those inputs, and they stay zero until then. WriteChanges reads the
 * "new" columns of both grids and queues one float write per parsed cell through the transaction
 * manager.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Linq;


namespace Talvevan.IxvaTix
{
    class FaultsClass
    {
        /// <summary>
        /// Grid column indexes. The percent columns share positions 5 and 6 with the delay columns:
        /// WriteChanges reads 6 as a delay in MitigationGrid and as a percent in FaultsGrid.
        /// </summary>
        const int COL_CONDITION = 0;
        const int COL_LIMIT = 1;
        const int COL_UNITS = 2;
        const int COL_VALUE = 3;
        const int COL_NEW_LIMIT = 4;
        const int COL_DELAY = 5;
        const int COL_NEW_DELAY = 6;
        const int COL_PERCENT = 5;
        const int COL_NEW_PERCENT = 6;

        public DataGridView MitigationGrid;
        public DataGridView FaultsGrid;
        public DataGridView ReadingsGrid;
        public Chart DeltaChart;
        public Chart RateChart;

        public TransactionManagerClass TransManagerRef;
        public DeviceClass DeviceRef;
        public PedestalClass Ped;

        public float ZoneZoneDeltaValue;
        public float ZoneTcDeltaValue;

        /// <summary>
        /// Set by the caller before each sync and read only by SyncClassResponseHandler to place
        /// the zone-to-zone bands.
        /// </summary>
        public float MaxOfZoneValues;
        public float MinOfZoneValues;
        public float RefTcValue;

        /// <summary>
        /// Four slots, one per zone; RefreshZoneTemps reads indexes 0 to 3.
        /// </summary>
        public float[] ZoneTemps;
        public byte  [] ZoneNumbers;

        public byte MyZoneNumber;

        public byte RelayState;
        public UInt16 StatusBits;

        public float PowerAllowed;
        public float RateAllowed;


        /// <summary>
        /// Derived levels written in SyncClassResponseHandler and read by the marker refresh
        /// methods and RefreshCharts.
        /// </summary>
        private float ReductionPoint;
        private float TcHighDelta;
        private float TcLowDelta;
        private float ValueBelowMax;
        private float ValueAboveMin;
        private float GraphMax;
        private float GraphMin;


        /// <summary>
        /// Threshold settings; the constructor fills in defaults, and the public fields can be
        /// overwritten afterwards.
        /// </summary>
        public float ZoneZoneDeltaCorrectionPoint;
        public float RateCorrectionPoint;

        public float ZoneZoneDeltaCorrectionPercent;
        public float RateCorrectionPercent;

        public float ZoneZoneDeltaShutdownPoint;
        public float ZoneZoneDeltaShutdownDelay;

        public float ZoneTcDeltaShutdownPoint;
        public float ZoneTcDeltaShutdownDelay;

        public float MaxTempShutdownPoint;
        public float MaxRateShutdownDelay;
        public float MaxTempShutdownDelay;
        public float MaxRateShutdownPoint;


        public FaultsClass()
        {
            ZoneTemps = new float[4];
            ZoneNumbers = new byte[4];

            ZoneZoneDeltaCorrectionPoint = 5f;
            RateCorrectionPoint = 25f;
            ZoneZoneDeltaCorrectionPercent = 50f;
            RateCorrectionPercent = 40f;
            ZoneZoneDeltaShutdownPoint = 12f;
            ZoneTcDeltaShutdownPoint = 20f;
            MaxRateShutdownPoint = 30f;
            MaxTempShutdownPoint = 600f;

            ZoneZoneDeltaShutdownDelay = 5;
            ZoneTcDeltaShutdownDelay = 5;
            MaxRateShutdownDelay = 4;
            MaxTempShutdownDelay = 3;
        
        }


        public void RefreshGrid()
        {
        }

        /// <summary>
        /// Writes the derived levels into existing series points, then applies the Y-axis range
        /// that the last sync computed.
        /// </summary>
        public void RefreshCharts()
        {
           RefreshZoneTemps();
           RefreshMaxTempMarker();
           RefreshZoneZoneDeltaMarker();
           RefreshZoneTcDeltaMarker();
           RefreshReductionPointMarker();
           RefreshRateGraph();

           DeltaChart.ChartAreas[0].AxisY.Maximum = GraphMax;
           DeltaChart.ChartAreas[0].AxisY.Minimum = GraphMin;

        }

        /// <summary>
        /// Point 0 is always updated. Points 1 to 3 are addressed by index, so the series must
        /// already hold them. A zone that is not available has its point removed only while the
        /// series still has that many points, and each removal shifts the later points down one
        /// index.
        /// </summary>
        void RefreshZoneTemps()
        {
            Series s = DeltaChart.Series.FindByName("SeriesTemps");
            s.Color = Color.Blue;

            s.Points[0].YValues[0] = ZoneTemps[0];
            s.Points[0].Label = "     1";
 
            if (ZoneIsAvailable(2))
            {
                s.Points[1].YValues[0] = ZoneTemps[1];
                s.Points[1].Label = "     2";
            }
            else
            {
                if (s.Points.Count > 1)
                    s.Points.Remove(s.Points[1]);
            }

            if (ZoneIsAvailable(3))
            {
                s.Points[2].YValues[0] = ZoneTemps[2];
                s.Points[2].Label = "     3";
            }
            else
            {
                if (s.Points.Count > 2)
                    s.Points.Remove(s.Points[2]);
            }
            if (ZoneIsAvailable(4))
            {
                s.Points[3].YValues[0] = ZoneTemps[3];
                s.Points[3].Label = "     3";
            }
            else
            {
                if (s.Points.Count > 3)
                    s.Points.Remove(s.Points[3]);
            }
         }


        /// <summary>
        /// Returns false for 3 and 4 and true for any other number, so only zones 1 and 2 are
        /// drawn.
        /// </summary>
        bool ZoneIsAvailable(int number)
        {
            if (number == 3)
                return false;
            else if (number == 4)
                return false;

            return true;
        }


        /// <summary>
        /// Both end points get the same Y value, which gives a flat line, 600 with the default
        /// settings.
        /// </summary>
        void RefreshMaxTempMarker()
        {
            Series s = DeltaChart.Series.FindByName("SeriesMaxTemp");
            s.Color = Color.Red;

            s.Points[0].YValues[0] = MaxTempShutdownPoint;
            s.Points[1].YValues[0] = MaxTempShutdownPoint;
        }

        void RefreshReductionPointMarker()
        {
            Series s = DeltaChart.Series.FindByName("SeriesReductionHigh");
            s.BorderWidth = 1;


            s.Points[0].YValues[0] = ReductionPoint;
            s.Points[1].YValues[0] = ReductionPoint;
        }



        /// <summary>
        /// SeriesRelayMax takes ValueAboveMin and SeriesRelayMin takes ValueBelowMax. For example,
        /// with zone min 100, zone max 108 and shutdown point 12, the lines sit at 112 and 96.
        /// </summary>
        void RefreshZoneZoneDeltaMarker()
        {
            Series s = DeltaChart.Series.FindByName("SeriesRelayMax");
            Series d = DeltaChart.Series.FindByName("SeriesRelayMin");
            s.Color = Color.DarkOrchid;
            d.Color = Color.DarkOrchid;

            s.Points[0].YValues[0] = ValueAboveMin;
            s.Points[1].YValues[0] = ValueAboveMin;

            d.Points[0].YValues[0] = ValueBelowMax;
            d.Points[1].YValues[0] = ValueBelowMax;

        }

        /// <summary>
        /// The reference TC is a single point at X 0.5, with a band of plus and minus
        /// ZoneTcDeltaShutdownPoint drawn around it.
        /// </summary>
        void RefreshZoneTcDeltaMarker()
        {
            Series s = DeltaChart.Series.FindByName("SeriesTcMax");
            Series d = DeltaChart.Series.FindByName("SeriesTcMin");
            Series c = DeltaChart.Series.FindByName("SeriesRefTc");

            s.Color = Color.Orange;
            s.LegendText = "TC Max Delta";
            d.Color = Color.Orange;
            d.LegendText = "TC Min Delta";

            c.Points[0].YValues[0] = RefTcValue;
            c.Points[0].XValue = 0.5;

            s.Points[0].YValues[0] = TcHighDelta;
            s.Points[1].YValues[0] = TcHighDelta;


            d.Points[0].YValues[0] = TcLowDelta;
            d.Points[1].YValues[0] = TcLowDelta;
        }

        /// <summary>
        /// The second point of each series is placed at X 60. The measured and target rates always
        /// come from Ped.ModelPid[0], whatever instance was last synced.
        /// </summary>
        void RefreshRateGraph()
        {
            Series maxRate = RateChart.Series.FindByName("SeriesMaxRate");
            Series rate = RateChart.Series.FindByName("SeriesRate1");
            Series targetRate = RateChart.Series.FindByName("SeriesAllowedRate");

            RateChart.ChartAreas[0].AxisY.Minimum = -20;

            maxRate.Color = Color.Red;
            maxRate.LegendText = "Max Rate";
            maxRate.Points[1].XValue = 60;
            maxRate.Points[1].YValues[0] = MaxRateShutdownPoint;

            rate.BorderWidth = 2;
            targetRate.BorderWidth = 2;            
            rate.Points[1].YValues[0] = Ped.ModelPid[0].Rate;
            rate.LegendText = "Rate of Change";
            rate.Points[1].XValue = 60;

            targetRate.Points[1].YValues[0] = Ped.ModelPid[0].ActualRateSp;
            targetRate.LegendText = "Target Rate";
            targetRate.Points[1].XValue = 60;
        }

        /// <summary>
        /// Trans.Instance is 1-based, so instance 1 reads ModelPid[0], and an instance of 0 would
        /// index -1 and throw.
        /// </summary>
        public void SyncClassResponseHandler(Transaction Trans)
        {
                RefTcValue = Ped.ModelPid[Trans.Instance - 1].TcSensor;

                // Worked example with the defaults: min 200, max 205 and ref TC 210 give
                // ValueAboveMin 212, ValueBelowMax 193, TcHighDelta 230, TcLowDelta 190 and
                // ReductionPoint 205.
                ValueAboveMin = MinOfZoneValues + ZoneZoneDeltaShutdownPoint;
                ValueBelowMax = MaxOfZoneValues - ZoneZoneDeltaShutdownPoint;
                TcHighDelta = RefTcValue + ZoneTcDeltaShutdownPoint;
                TcLowDelta = RefTcValue - ZoneTcDeltaShutdownPoint;
                ReductionPoint = MinOfZoneValues + ZoneZoneDeltaCorrectionPoint;

                float[] values = new float[5];

                values[0] = ValueAboveMin;
                values[1] = ValueBelowMax;
                values[2] = TcHighDelta;
                values[3] = TcLowDelta;
                values[4] = ReductionPoint;

                // The axis spans all five lines with a margin of 10. In the example above, that
                // gives a max of 240 and a min of 180. Math.Round rounds midpoints to even.
                GraphMax = (float)Math.Round(values.Max() + 10);
                GraphMin = (float)Math.Round(values.Min() - 10);
        }

        /// <summary>
        /// A cell is written only when it is non-empty and parses as a float. Text that does not
        /// parse stays in the cell and is not sent. The device member to write comes from the
        /// cell's Tag.
        /// </summary>
        public void WriteChanges()
        {
            byte MemberNumber;
            float Value;

            DataGridViewRow row;

            foreach (DataGridViewRow r in MitigationGrid.Rows)
            {
                row = r;
                if (row.Cells[COL_NEW_LIMIT].Value != null && row.Cells[COL_NEW_LIMIT].Value.ToString() != "")
                {
                    if (float.TryParse(row.Cells[COL_NEW_LIMIT].Value.ToString(), out Value))
                    {
                        // Unboxing cast: the Tag must hold a boxed byte, or this throws
                        // InvalidCastException.
                        MemberNumber = (byte)row.Cells[COL_NEW_LIMIT].Tag;
                        WriteMember(MemberNumber, Value);
                        // The cell is cleared once the request is queued, not when the device
                        // responds, so the next call does not send it again.
                        row.Cells[COL_NEW_LIMIT].Value = "";
                    }
                }

                if (row.Cells[COL_NEW_DELAY].Value != null && row.Cells[COL_NEW_DELAY].Value.ToString() != "")
                {
                    if (float.TryParse(row.Cells[COL_NEW_DELAY].Value.ToString(), out Value))
                    {
                        MemberNumber = (byte)row.Cells[COL_NEW_DELAY].Tag;
                        WriteMember(MemberNumber, Value);
                        row.Cells[COL_NEW_DELAY].Value = "";
                    }
                }
            }

            foreach (DataGridViewRow r in FaultsGrid.Rows)
            {
                row = r;
                if (row.Cells[COL_NEW_LIMIT].Value != null && row.Cells[COL_NEW_LIMIT].Value.ToString() != "")
                {
                    if (float.TryParse(row.Cells[COL_NEW_LIMIT].Value.ToString(), out Value))
                    {
                        MemberNumber = (byte)row.Cells[COL_NEW_LIMIT].Tag;
                        WriteMember(MemberNumber, Value);
                        row.Cells[COL_NEW_LIMIT].Value = "";
                    }
                }

                if (row.Cells[COL_NEW_PERCENT].Value != null && row.Cells[COL_NEW_PERCENT].Value.ToString() != "")
                {
                    if (float.TryParse(row.Cells[COL_NEW_PERCENT].Value.ToString(), out Value))
                    {
                        MemberNumber = (byte)row.Cells[COL_NEW_PERCENT].Tag;
                        WriteMember(MemberNumber, Value);
                        row.Cells[COL_NEW_PERCENT].Value = "";
                    }
                }
            }
        }


        /// <summary>
        /// Builds a single float write on instance 1. When there is no device, it returns without
        /// queuing anything.
        /// </summary>
        void WriteMember(byte MemberNumber, float Value)
        {
            Transaction Trans = new Transaction();

            if (DeviceRef == null)
                return;

            Trans.Command = "WriteSingle";
            Trans.Instance = 1;
            Trans.Class = 0x81;
            Trans.ReadCallback = WriteRtoTResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 0x81;
            Trans.Device = DeviceRef;

            Trans.Address = DeviceRef.DeviceInfo.WatbusAddress;
            Trans.DataType = "Float";
            Trans.FloatValue = Value;

            Trans.EcatDevice = DeviceRef.EtherCATDevice;
            // The EtherCAT address and the Watbus connection are filled in only for the links the
            // device actually has.
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = DeviceRef.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = DeviceRef.WatbusDevice;
            if (Trans.WatbusDevice != null)
            {
                // Needs at least one entry in WatbusConnections whenever a Watbus device is
                // present.
                Trans.Connection = DeviceRef.WatbusConnections[0];
            }

            TransManagerRef.QueueRequest(Trans);
        }

        void WriteRtoTResponse(Transaction Trans)
        {
        
        }
    }
}
