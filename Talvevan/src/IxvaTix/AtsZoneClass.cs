/*
 * Holds a set of per-zone measurement fields and drives a two-zone live display made of a chart
 * and a grid. ReadAllZonesResponse copies PV and SP values from a transaction's points into
 * AllZones, using the device's zone number minus one as the index. RefreshChart and RefreshGrid
 * then read only entries 0 and 1. AllZonesChart and Grid are never created here, so they must be
 * assigned before use, and Setup must run before RefreshChart because that method writes to series
 * indexes 0 to 3. The four LiveChart methods move the Y axis maximum or minimum by a step that
 * scales with the current axis range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Talvevan.IxvaTix
    {
    /// <summary>
    /// A container of public fields with no behaviour of its own; the Merics fields are unsigned
    /// 64-bit values kept alongside float readings and raw uint counts.
    /// </summary>
    public class AtsZoneClass
        {			// list of metrics register values
        public float FilteredHeaterCurrent;
        public float FilteredHeaterVoltage;
        public float FilteredHeaterResistance;
        public float FilteredWattage;
        public float LineVoltage;
        public float TerminalVoltage;
        public float LineFrequency;
        public float HeatSinkTemp;
        public float TwoWireTemperature;
        public float CurrentGain;
        public float CurrentOffset;
        public uint CurrentCounts;
        public float LoadVoltageGain;
        public float LoadVoltageOffset;
        public ulong Merics41;
        public ulong Merics42;
        public ulong Merics43;
        public ulong Merics44;
        public ulong Merics45;
        public ulong Merics46;
        public ulong Merics47;
        public uint TerminalVoltageCounts;
        public uint SensedVoltageCounts;
        public ModelPidClass ModelPidRef;
        }


    /// <summary>
    /// Stuff to draw all-zones chart
    /// </summary>
    class AllZonesGuiClass
        {
        /// <summary>
        /// Assigned from outside; Setup, RefreshChart and the LiveChart methods all read it and
        /// would fail on null.
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.Chart AllZonesChart;
        /// <summary>
        /// Assigned from outside; RefreshGrid writes to column indexes 0 and 1, so the grid needs
        /// at least two columns.
        /// </summary>
        public DataGridView Grid;

        /// <summary>
        /// Entry 0 belongs to zone 1 and entry 1 to zone 2, because ReadAllZonesResponse indexes by
        /// zone minus one.
        /// </summary>
        public List<AllZonesClass> AllZones;

        //---------------------------------------------------------------------------
        // -constructor
        //---------------------------------------------------------------------------
        public AllZonesGuiClass()
            {
            // Starts empty, so the refresh methods do nothing until entries are added.
            AllZones = new List<AllZonesClass>();
            }


        //---------------------------------------------------------------------------
        // -set up all series within each chart
        //---------------------------------------------------------------------------
        public void Setup()
            {
            // Clearing first keeps repeated Setup calls from stacking series, and the add order
            // fixes the indexes: 0 PV inner, 1 SP inner, 2 PV outer, 3 SP outer.
            AllZonesChart.Series.Clear();

            var s1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            s1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            s1.Color = System.Drawing.Color.DarkGreen;
            s1.LegendText = "PV Inner";
            AllZonesChart.Series.Add(s1);

            var s2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            s2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            s2.Color = System.Drawing.Color.DarkBlue;
            s2.LegendText = "SP Inner";
            AllZonesChart.Series.Add(s2);

            var s3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            s3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            s3.Color = System.Drawing.Color.DarkRed;
            s3.LegendText = "PV Outer";
            AllZonesChart.Series.Add(s3);

            var s4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            s4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            s4.Color = System.Drawing.Color.Purple;
            s4.LegendText = "SP Outer";
            AllZonesChart.Series.Add(s4);
            }


        //---------------------------------------------------------------------------
        // -refresh chart data
        //---------------------------------------------------------------------------
        public void RefreshChart()
            {
            // With no zones nothing is plotted, which keeps indexing into AllZones in range.
            if (AllZones.Count < 1) return;
            var tod = System.DateTime.Now.TimeOfDay;
            // The X value is the time of day as text, for example 14:05:09, so each point carries
            // that label.
            var x = tod.ToString(@"hh\:mm\:ss");

            AllZonesChart.Series[0].Points.AddXY(x, AllZones[0].Pv);
            AllZonesChart.Series[1].Points.AddXY(x, AllZones[0].Sp);

            // A second zone is optional; with only one, only series 0 and 1 gain points.
            if (AllZones.Count < 2) return;
            AllZonesChart.Series[2].Points.AddXY(x, AllZones[1].Pv);
            AllZonesChart.Series[3].Points.AddXY(x, AllZones[1].Sp);
            }


        //---------------------------------------------------------------------------
        // -refresh grid data
        //---------------------------------------------------------------------------
        public void RefreshGrid()
            {
            if (AllZones.Count < 1) return;

            // Rows are added only while fewer than four exist, so later refreshes reuse the same
            // rows.
            while (Grid.Rows.Count < 4)
                {
                Grid.Rows.Add();
                }

            var x = Grid.Rows[0];
            x.Cells[0].Value = "PV1";
            // F1 gives one decimal place, so 123.456 is shown as 123.5.
            x.Cells[1].Value = AllZones[0].Pv.ToString("F1");

            x = Grid.Rows[1];
            x.Cells[0].Value = "SP1";
            x.Cells[1].Value = AllZones[0].Sp.ToString("F1");

            // With one zone, rows 2 and 3 keep whatever they already held.
            if (AllZones.Count > 1)
                {
                x = Grid.Rows[2];
                x.Cells[0].Value = "PV2";
                x.Cells[1].Value = AllZones[1].Pv.ToString("F1");

                x = Grid.Rows[3];
                x.Cells[0].Value = "SP2";
                x.Cells[1].Value = AllZones[1].Sp.ToString("F1");
                }
            }


        //---------------------------------------------------------------------------
        // -read responses
        //---------------------------------------------------------------------------
        public void ReadAllZonesResponse(Transaction Trans)
            {
            var dev = Trans.Device;
            var zone = dev.WatbusDevice.zone;
            // Zone numbers are 1-based; zone 2 maps to index 1.
            var n = zone - 1;

            // An index outside AllZones, such as zone 3 with two entries, throws, and the empty
            // catch ends the loop without storing the remaining points.
            try
                {
                foreach (CmiPoint cp in Trans.PointsList)
                    {
                    // Member 35 goes to Pv and member 27 to Sp; any other member is ignored.
                    switch (cp.Member)
                        {
                        case 35:
                            AllZones[n].Pv = cp.FloatValue;
                            break;

                        case 27:
                            AllZones[n].Sp = cp.FloatValue;
                            break;

                        }
                    }
                }
            catch
                {
                }
            }







        //---------------------------------------------------------------------------
        // -adjust chart axes to add space above maximum temperature
        //---------------------------------------------------------------------------
        public double LiveChartMaxPlus()
            {
            var MyChart = AllZonesChart;

            // add some prettiness to max value depending on how far apart min-max are
            double step;
            // A wider range gives a coarser step; with min 0 and max 300 the range is over 100, so
            // the step is 20 and the maximum becomes 320.
            double range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
            if (range > 1000.0)
                step = 100;
            else if (range > 500.0)
                step = 50;
            else if (range > 100.0)
                step = 20.0;
            else if (range > 20.0)
                step = 5.0;
            else if (range > 10.0)
                step = 2.0;
            else
                step = 1.0;

            double temp = MyChart.ChartAreas[0].AxisY.Maximum + step;
            temp = Math.Round(temp, 1);
            // The new maximum is applied only if it stays above the minimum, and the method
            // returns the axis maximum whether or not it changed.
            if (temp > MyChart.ChartAreas[0].AxisY.Minimum) MyChart.ChartAreas[0].AxisY.Maximum = temp;
            return MyChart.ChartAreas[0].AxisY.Maximum;
            }

        public double LiveChartMaxMinus()
            {
            var MyChart = AllZonesChart;

            // add some prettiness to max value depending on how far apart min-max are
            double step;
            // This ladder has an extra band above 3000 that steps by 1000, and for a range of 1 or
            // less the step is 0, which leaves the maximum unchanged.
            double range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
            if (range > 3000.0)
                step = 1000.0;
            else if (range > 1000.0)
                step = 100.0;
            else if (range > 500.0)
                step = 50.0;
            else if (range > 100.0)
                step = 20.0;
            else if (range > 20.0)
                step = 5.0;
            else if (range > 10.0)
                step = 2.0;
            else if (range > 1.0)
                step = 1.0;
            else
                step = 0.0;

            double temp = MyChart.ChartAreas[0].AxisY.Maximum - step;
            temp = Math.Round(temp, 1);
            // Example: with min 0 and max 2 the step is 1, so the maximum becomes 1; a further
            // call sees a range of 1, gets a step of 0, and the maximum stays at 1.
            if (temp > MyChart.ChartAreas[0].AxisY.Minimum) MyChart.ChartAreas[0].AxisY.Maximum = temp;
            return MyChart.ChartAreas[0].AxisY.Maximum;
            }

        public double LiveChartMinPlus()
            {
            var MyChart = AllZonesChart;
            try
                {
                // add some prettiness to max value depending on how far apart min-max are
                double step;
                // Same ladder as LiveChartMaxMinus, but the step is added to the minimum to raise
                // it; with min 0 and max 25 the step is 5, so the minimum becomes 5.
                double range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
                if (range > 3000.0)
                    step = 1000.0;
                else if (range > 1000.0)
                    step = 100.0;
                else if (range > 500.0)
                    step = 50.0;
                else if (range > 100.0)
                    step = 20.0;
                else if (range > 20.0)
                    step = 5.0;
                else if (range > 10.0)
                    step = 2.0;
                else if (range > 1.0)
                    step = 1.0;
                else
                    step = 0.0;

                double temp = MyChart.ChartAreas[0].AxisY.Minimum + step;
                temp = Math.Round(temp, 1);
                // The minimum is raised only while it stays below the maximum, which keeps the
                // axis from inverting.
                if (temp < MyChart.ChartAreas[0].AxisY.Maximum) MyChart.ChartAreas[0].AxisY.Minimum = temp;
                return MyChart.ChartAreas[0].AxisY.Minimum;
                }
            catch
                {
                }

            // If anything in the try block throws, this line still returns the current axis
            // minimum.
            return MyChart.ChartAreas[0].AxisY.Minimum;
            }

        public double LiveChartMinMinus()
            {
            var MyChart = AllZonesChart;
            try
                {
                // add some prettiness to max value depending on how far apart min-max are
                double step;
                // A range of 10 or less still steps by 1, so with min 0 and max 8 the minimum
                // becomes -1.
                double range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
                if (range > 3000.0)
                    step = 1000.0;
                else if (range > 1000.0)
                    step = 100.0;
                else if (range > 500.0)
                    step = 50.0;
                else if (range > 100.0)
                    step = 20.0;
                else if (range > 20.0)
                    step = 5.0;
                else if (range > 10.0)
                    step = 2.0;
                else
                    step = 1.0;

                // Rounding to one decimal keeps axis limits from drifting into long fractions
                // after repeated clicks.
                double temp = MyChart.ChartAreas[0].AxisY.Minimum - step;
                temp = Math.Round(temp, 1);
                if (temp < MyChart.ChartAreas[0].AxisY.Maximum) MyChart.ChartAreas[0].AxisY.Minimum = temp;
                }
            catch
                {
                }

            return MyChart.ChartAreas[0].AxisY.Minimum;
            }
        }
    }
