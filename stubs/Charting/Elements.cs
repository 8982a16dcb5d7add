// Stand-in for the System.Windows.Forms.DataVisualization.Charting chart control, written because
// Mono's control is not implemented (ChartAreas.Add and Series.Add throw NotImplementedException).
// Holds the chart elements and enums that the program uses.
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, FastPoint, Line, Spline, FastLine, Column, Area }

    public enum MarkerStyle { None, Circle, Diamond }

    public enum ChartValueType { Auto, Double }

    public enum AxisType { Primary, Secondary }

    /// <summary>Base of the elements a chart keeps by name. Any change asks the owning chart to redraw.</summary>
    public abstract class ChartNamedElement
    {
        private string name = "";
        internal Chart Chart;

        public string Name
        {
            get { return name; }
            set { name = value ?? ""; Changed(); }
        }

        internal void Changed()
        {
            if (Chart != null) Chart.RequestRedraw();
        }
    }

    public class Title : ChartNamedElement
    {
        private string text = "";

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Changed(); }
        }
    }

    public class Legend : ChartNamedElement
    {
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis(this);
            AxisY = new Axis(this);
            AxisY2 = new Axis(this);
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }

        /// <summary>Computes the automatic axis ranges from the current data now, without drawing.</summary>
        public void RecalculateAxesScale()
        {
            if (Chart != null) Chart.ComputeScale(this);
        }
    }

    /// <summary>
    /// One axis of a chart area. Minimum and Maximum are NaN (automatic) until set; while automatic,
    /// reading them returns the range computed from the data.
    /// </summary>
    public class Axis
    {
        private readonly ChartArea area;
        private double minimum = double.NaN;
        private double maximum = double.NaN;
        private double interval;
        private string title = "";
        internal double ScaleMin = double.NaN;
        internal double ScaleMax = double.NaN;

        internal Axis(ChartArea area)
        {
            this.area = area;
        }

        public double Minimum
        {
            get { if (double.IsNaN(minimum)) area.RecalculateAxesScale(); return double.IsNaN(minimum) ? ScaleMin : minimum; }
            set { minimum = value; area.Changed(); }
        }

        public double Maximum
        {
            get { if (double.IsNaN(maximum)) area.RecalculateAxesScale(); return double.IsNaN(maximum) ? ScaleMax : maximum; }
            set { maximum = value; area.Changed(); }
        }

        /// <summary>Distance between tick marks; 0 means automatic.</summary>
        public double Interval
        {
            get { return interval; }
            set { interval = value; area.Changed(); }
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? ""; area.Changed(); }
        }

        /// <summary>Sets ScaleMin and ScaleMax from the data range, keeping any fixed limit.</summary>
        internal void Fit(double lo, double hi)
        {
            if (lo > hi) { lo = 0; hi = 10; }
            if (!double.IsNaN(minimum)) lo = minimum;
            if (!double.IsNaN(maximum)) hi = maximum;
            if (hi - lo <= 0)
            {
                double spread = lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                if (double.IsNaN(minimum)) lo -= spread;
                if (double.IsNaN(maximum)) hi += spread;
                if (hi <= lo) hi = lo + 1;
            }
            double step = NiceStep((hi - lo) / 5);
            ScaleMin = double.IsNaN(minimum) ? Math.Floor(lo / step) * step : minimum;
            ScaleMax = double.IsNaN(maximum) ? Math.Ceiling(hi / step) * step : maximum;
            if (ScaleMax <= ScaleMin) ScaleMax = ScaleMin + step;
        }

        /// <summary>Tick spacing used for drawing: Interval when it is set and sensible, else a round step.</summary>
        internal double TickStep
        {
            get
            {
                double range = ScaleMax - ScaleMin;
                return interval > 0 && range / interval <= 100 ? interval : NiceStep(range / 5);
            }
        }

        private static double NiceStep(double raw)
        {
            if (!(raw > 0) || double.IsInfinity(raw)) return 1;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double f = raw / power;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * power;
        }
    }

    public class Series : ChartNamedElement
    {
        private SeriesChartType chartType = SeriesChartType.Column;
        private Color color = Color.Empty;
        private Color borderColor = Color.Empty;
        private Color markerColor = Color.Empty;
        private int borderWidth = 1;
        private int markerSize = 5;
        private MarkerStyle markerStyle = MarkerStyle.None;
        private string chartArea = "";
        private string legendText = "";
        private AxisType yAxisType = AxisType.Primary;
        private bool enabled = true;

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public DataPointCollection Points { get; private set; }

        public SeriesChartType ChartType { get { return chartType; } set { chartType = value; Changed(); } }
        public Color Color { get { return color; } set { color = value; Changed(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Changed(); } }
        public int BorderWidth { get { return borderWidth; } set { borderWidth = value; Changed(); } }
        public MarkerStyle MarkerStyle { get { return markerStyle; } set { markerStyle = value; Changed(); } }
        public int MarkerSize { get { return markerSize; } set { markerSize = value; Changed(); } }
        public Color MarkerColor { get { return markerColor; } set { markerColor = value; Changed(); } }
        /// <summary>Name of the chart area to draw in; empty or unknown means the first area.</summary>
        public string ChartArea { get { return chartArea; } set { chartArea = value ?? ""; Changed(); } }
        /// <summary>Name of the legend; kept for designer code, every legend lists all enabled series.</summary>
        public string Legend { get; set; }
        public string LegendText { get { return legendText; } set { legendText = value ?? ""; Changed(); } }
        public AxisType YAxisType { get { return yAxisType; } set { yAxisType = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }

        /// <summary>True when the X values were given as text: points are then placed at 1, 2, 3...</summary>
        internal bool IsIndexed
        {
            get { return Points.Count > 0 && Points[0].AxisLabel != null; }
        }
    }

    public class DataPoint
    {
        private double xValue;
        private Color color = Color.Empty;
        private MarkerStyle markerStyle = MarkerStyle.None;
        private int markerSize;
        private string label = "";
        internal Series Series;
        internal string AxisLabel;

        public DataPoint()
        {
            YValues = new double[] { 0 };
        }

        public DataPoint(double xValue, double yValue)
        {
            this.xValue = xValue;
            YValues = new double[] { yValue };
        }

        public double XValue { get { return xValue; } set { xValue = value; Changed(); } }

        /// <summary>The Y values; writing an element does not redraw until the next change to the chart.</summary>
        public double[] YValues { get; set; }

        /// <summary>Empty means the series colour.</summary>
        public Color Color { get { return color; } set { color = value; Changed(); } }

        /// <summary>None means the series marker style.</summary>
        public MarkerStyle MarkerStyle { get { return markerStyle; } set { markerStyle = value; Changed(); } }

        public int MarkerSize
        {
            get { return markerSize > 0 ? markerSize : Series != null ? Series.MarkerSize : 5; }
            set { markerSize = value; Changed(); }
        }

        /// <summary>Text drawn beside the point.</summary>
        public string Label { get { return label; } set { label = value ?? ""; Changed(); } }

        private void Changed()
        {
            if (Series != null) Series.Changed();
        }
    }
}
