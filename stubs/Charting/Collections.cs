// Stand-in for the System.Windows.Forms.DataVisualization.Charting chart control, written because
// Mono's control is not implemented (ChartAreas.Add and Series.Add throw NotImplementedException).
// Holds the collections of a chart and of a series; every change asks the chart to redraw.
using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Chart areas, series, legends or titles of one chart. An item added without a name gets
    /// the next free one (for example "Series1"); two items may not share a name.
    /// </summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart chart;
        private readonly string prefix;

        internal ChartNamedElementCollection(Chart chart, string prefix)
        {
            this.chart = chart;
            this.prefix = prefix;
        }

        public T this[string name]
        {
            get
            {
                T item = FindByName(name);
                if (item == null) throw new ArgumentException("No chart element is named '" + name + "'.");
                return item;
            }
        }

        public T FindByName(string name)
        {
            foreach (T item in this)
                if (item.Name == name) return item;
            return null;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (item.Name.Length == 0)
            {
                int n = Count + 1;
                while (FindByName(prefix + n) != null) n++;
                item.Name = prefix + n;
            }
            else if (FindByName(item.Name) != null)
            {
                throw new ArgumentException("A chart element named '" + item.Name + "' already exists in the collection.");
            }
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.RequestRedraw();
        }

        protected override void SetItem(int index, T item)
        {
            this[index].Chart = null;
            item.Chart = chart;
            base.SetItem(index, item);
            chart.RequestRedraw();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Chart = null;
            base.RemoveItem(index);
            chart.RequestRedraw();
        }

        protected override void ClearItems()
        {
            foreach (T item in this) item.Chart = null;
            base.ClearItems();
            chart.RequestRedraw();
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        /// <summary>
        /// Adds a point and returns its index. A text X value (such as a time of day) places the
        /// series' points at 1, 2, 3... and the text becomes the X axis label.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            DataPoint point = new DataPoint();
            if (xValue is string)
                point.AxisLabel = (string)xValue;
            else
                point.XValue = ToDouble(xValue);
            point.YValues = new double[Math.Max(1, yValue.Length)];
            for (int i = 0; i < yValue.Length; i++)
                point.YValues[i] = ToDouble(yValue[i]);
            Add(point);
            return Count - 1;
        }

        /// <summary>The point with the largest value ("Y"/"Y1" for the first Y value, "X" for X).</summary>
        public DataPoint FindMaxByValue(string valueName = "Y")
        {
            return FindByValue(valueName, 1);
        }

        /// <summary>The point with the smallest value ("Y"/"Y1" for the first Y value, "X" for X).</summary>
        public DataPoint FindMinByValue(string valueName = "Y")
        {
            return FindByValue(valueName, -1);
        }

        private DataPoint FindByValue(string valueName, int sign)
        {
            DataPoint best = null;
            foreach (DataPoint point in this)
            {
                double v = valueName == "X" ? point.XValue : point.YValues[0];
                if (double.IsNaN(v)) continue;
                double b = best == null ? 0 : valueName == "X" ? best.XValue : best.YValues[0];
                if (best == null || sign * (v - b) > 0) best = point;
            }
            return best;
        }

        private static double ToDouble(object value)
        {
            if (value == null) return 0;
            if (value is DateTime) return ((DateTime)value).ToOADate();
            if (value is string)
            {
                double d;
                return double.TryParse((string)value, out d) ? d : 0;
            }
            return Convert.ToDouble(value);
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            item.Series = series;
            base.InsertItem(index, item);
            series.Changed();
        }

        protected override void SetItem(int index, DataPoint item)
        {
            this[index].Series = null;
            item.Series = series;
            base.SetItem(index, item);
            series.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Series = null;
            base.RemoveItem(index);
            series.Changed();
        }

        protected override void ClearItems()
        {
            foreach (DataPoint point in this) point.Series = null;
            base.ClearItems();
            series.Changed();
        }
    }
}
