// Stand-in for the System.Windows.Forms.DataVisualization.Charting chart control, written because
// Mono's control is not implemented (ChartAreas.Add and Series.Add throw NotImplementedException).
// The control itself: it keeps the chart elements and draws titles, a legend, and for each chart
// area its axes and series.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        /// <summary>
        /// Series with no color of their own take these ten fixed colors by their position in
        /// Series. The library's Chart defaults to its BrightPastel palette, so default series
        /// colors differ from it.
        /// </summary>
        private static readonly Color[] Palette =
        {
            Color.RoyalBlue, Color.DarkOrange, Color.ForestGreen, Color.Crimson, Color.MediumPurple,
            Color.SaddleBrown, Color.DeepPink, Color.Gray, Color.Olive, Color.Teal
        };

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartNamedElementCollection<ChartArea>(this, "ChartArea");
            Series = new ChartNamedElementCollection<Series>(this, "Series");
            Legends = new ChartNamedElementCollection<Legend>(this, "Legend");
            Titles = new ChartNamedElementCollection<Title>(this, "Title");
        }

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; private set; }
        public ChartNamedElementCollection<Series> Series { get; private set; }
        public ChartNamedElementCollection<Legend> Legends { get; private set; }
        public ChartNamedElementCollection<Title> Titles { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            RequestRedraw();
        }

        /// <summary>Invalidates the control; from another thread the request is posted to the UI thread.</summary>
        internal void RequestRedraw()
        {
            if (!IsHandleCreated || IsDisposed) return;
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)Invalidate);
            else
                Invalidate();
        }

        private ChartArea AreaOf(Series s)
        {
            ChartArea area = ChartAreas.FindByName(s.ChartArea);
            return area ?? (ChartAreas.Count > 0 ? ChartAreas[0] : null);
        }

        private List<Series> SeriesOf(ChartArea area)
        {
            List<Series> list = new List<Series>();
            foreach (Series s in Series)
                if (s.Enabled && AreaOf(s) == area) list.Add(s);
            return list;
        }

        private Color ColorOf(Series s)
        {
            return s.Color.IsEmpty ? Palette[Series.IndexOf(s) % Palette.Length] : s.Color;
        }

        private static double XOf(Series s, int index)
        {
            return s.IsIndexed ? index + 1 : s.Points[index].XValue;
        }

        /// <summary>Sets the automatic ranges of the area's axes from the data of its series.</summary>
        internal void ComputeScale(ChartArea area)
        {
            double[] x = { double.MaxValue, double.MinValue };
            double[] y = { double.MaxValue, double.MinValue };
            double[] y2 = { double.MaxValue, double.MinValue };
            foreach (Series s in SeriesOf(area))
            {
                double[] yr = s.YAxisType == AxisType.Secondary ? y2 : y;
                if (s.Points.Count > 0 && (s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.Area))
                    Include(yr, 0);
                for (int i = 0; i < s.Points.Count; i++)
                {
                    double v = s.Points[i].YValues[0];
                    if (double.IsNaN(v)) continue;
                    Include(x, XOf(s, i));
                    Include(yr, v);
                }
            }
            area.AxisX.Fit(x[0], x[1]);
            area.AxisY.Fit(y[0], y[1]);
            area.AxisY2.Fit(y2[0], y2[1]);
        }

        private static void Include(double[] range, double v)
        {
            range[0] = Math.Min(range[0], v);
            range[1] = Math.Max(range[1], v);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = ClientRectangle;
            r.Inflate(-6, -6);
            using (Font titleFont = new Font(Font.FontFamily, Font.Size * 1.25f, FontStyle.Bold))
            {
                foreach (Title t in Titles)
                {
                    if (t.Text.Length == 0) continue;
                    SizeF size = g.MeasureString(t.Text, titleFont);
                    g.DrawString(t.Text, titleFont, Brushes.Black, r.X + (r.Width - size.Width) / 2, r.Y);
                    r.Y += (int)size.Height + 4;
                    r.Height -= (int)size.Height + 4;
                }
            }
            if (Legends.Count > 0) r.Width -= DrawLegend(g, r);
            if (ChartAreas.Count == 0) return;
            int h = r.Height / ChartAreas.Count;
            for (int i = 0; i < ChartAreas.Count; i++)
                DrawArea(g, ChartAreas[i], new Rectangle(r.X, r.Y + i * h, r.Width, h));
        }

        /// <summary>Draws the legend at the right edge of r and returns the width it takes.</summary>
        private int DrawLegend(Graphics g, Rectangle r)
        {
            List<Series> entries = new List<Series>();
            float width = 0;
            foreach (Series s in Series)
            {
                if (!s.Enabled) continue;
                entries.Add(s);
                width = Math.Max(width, g.MeasureString(LegendTextOf(s), Font).Width);
            }
            if (entries.Count == 0) return 0;
            int line = Font.Height + 2;
            Rectangle box = new Rectangle(r.Right - (int)width - 30, r.Y, (int)width + 28, entries.Count * line + 6);
            g.DrawRectangle(Pens.Gray, box);
            for (int i = 0; i < entries.Count; i++)
            {
                int y = box.Y + 3 + i * line;
                using (Brush b = new SolidBrush(ColorOf(entries[i])))
                    g.FillRectangle(b, box.X + 4, y + line / 2 - 4, 14, 8);
                g.DrawString(LegendTextOf(entries[i]), Font, Brushes.Black, box.X + 22, y);
            }
            return box.Width + 6;
        }

        private static string LegendTextOf(Series s)
        {
            return s.LegendText.Length > 0 ? s.LegendText : s.Name;
        }

        private void DrawArea(Graphics g, ChartArea area, Rectangle rect)
        {
            ComputeScale(area);
            List<Series> list = SeriesOf(area);
            bool useY2 = list.Exists(s => s.YAxisType == AxisType.Secondary);
            Series indexed = list.Find(s => s.IsIndexed);
            int lh = Font.Height;
            int left = (int)MaxLabelWidth(g, area.AxisY) + 8 + (area.AxisY.Title.Length > 0 ? lh + 2 : 0);
            int right = useY2 ? (int)MaxLabelWidth(g, area.AxisY2) + 8 + (area.AxisY2.Title.Length > 0 ? lh + 2 : 0) : 12;
            int bottom = lh + 6 + (area.AxisX.Title.Length > 0 ? lh + 2 : 0);
            Rectangle plot = new Rectangle(rect.X + left, rect.Y + lh / 2, rect.Width - left - right, rect.Height - lh / 2 - bottom);
            if (plot.Width < 10 || plot.Height < 10) return;

            using (Pen grid = new Pen(Color.Gainsboro))
            {
                foreach (double v in Ticks(area.AxisX))
                {
                    float px = MapX(area.AxisX, plot, v);
                    g.DrawLine(grid, px, plot.Top, px, plot.Bottom);
                    string text = XLabel(indexed, v);
                    SizeF size = g.MeasureString(text, Font);
                    g.DrawString(text, Font, Brushes.Black, px - size.Width / 2, plot.Bottom + 3);
                }
                foreach (double v in Ticks(area.AxisY))
                {
                    float py = MapY(area.AxisY, plot, v);
                    g.DrawLine(grid, plot.Left, py, plot.Right, py);
                    string text = v.ToString("G6");
                    SizeF size = g.MeasureString(text, Font);
                    g.DrawString(text, Font, Brushes.Black, plot.Left - size.Width - 3, py - size.Height / 2);
                }
            }
            if (useY2)
            {
                foreach (double v in Ticks(area.AxisY2))
                {
                    float py = MapY(area.AxisY2, plot, v);
                    g.DrawString(v.ToString("G6"), Font, Brushes.Black, plot.Right + 3, py - lh / 2f);
                }
            }
            g.DrawRectangle(Pens.Black, plot);
            DrawAxisTitles(g, area, plot, rect, useY2);

            g.SetClip(plot);
            foreach (Series s in list)
                DrawSeries(g, s, area.AxisX, s.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY, plot);
            g.ResetClip();
        }

        private void DrawAxisTitles(Graphics g, ChartArea area, Rectangle plot, Rectangle rect, bool useY2)
        {
            if (area.AxisX.Title.Length > 0)
            {
                SizeF size = g.MeasureString(area.AxisX.Title, Font);
                g.DrawString(area.AxisX.Title, Font, Brushes.Black, plot.Left + (plot.Width - size.Width) / 2, rect.Bottom - size.Height);
            }
            DrawVerticalText(g, area.AxisY.Title, rect.Left, plot);
            if (useY2) DrawVerticalText(g, area.AxisY2.Title, rect.Right - Font.Height, plot);
        }

        private void DrawVerticalText(Graphics g, string text, float x, Rectangle plot)
        {
            if (text.Length == 0) return;
            SizeF size = g.MeasureString(text, Font);
            GraphicsState state = g.Save();
            g.TranslateTransform(x, plot.Top + (plot.Height + size.Width) / 2);
            g.RotateTransform(-90);
            g.DrawString(text, Font, Brushes.Black, 0, 0);
            g.Restore(state);
        }

        private void DrawSeries(Graphics g, Series s, Axis ax, Axis ay, Rectangle plot)
        {
            Color color = ColorOf(s);
            List<PointF> pts = new List<PointF>();
            List<int> indexes = new List<int>();
            for (int i = 0; i < s.Points.Count; i++)
            {
                double v = s.Points[i].YValues[0];
                if (double.IsNaN(v)) continue;
                pts.Add(new PointF(MapX(ax, plot, XOf(s, i)), MapY(ay, plot, v)));
                indexes.Add(i);
            }
            if (pts.Count == 0) return;

            // Only line, fast line, spline, area and column types get a shape here. Any other
            // type, such as Bar or Pie, which the library draws, shows at most its markers and
            // labels.
            switch (s.ChartType)
            {
                case SeriesChartType.Line:
                case SeriesChartType.FastLine:
                case SeriesChartType.Spline:
                    if (pts.Count < 2) break;
                    using (Pen pen = new Pen(color, Math.Max(1, s.BorderWidth)))
                    {
                        if (s.ChartType == SeriesChartType.Spline) g.DrawCurve(pen, pts.ToArray());
                        else g.DrawLines(pen, pts.ToArray());
                    }
                    break;
                case SeriesChartType.Area:
                    float baseY = MapY(ay, plot, Math.Max(ay.ScaleMin, Math.Min(ay.ScaleMax, 0)));
                    List<PointF> poly = new List<PointF>(pts);
                    poly.Add(new PointF(pts[pts.Count - 1].X, baseY));
                    poly.Add(new PointF(pts[0].X, baseY));
                    using (Brush b = new SolidBrush(color))
                        g.FillPolygon(b, poly.ToArray());
                    break;
                case SeriesChartType.Column:
                    float zeroY = MapY(ay, plot, Math.Max(ay.ScaleMin, Math.Min(ay.ScaleMax, 0)));
                    float gap = plot.Width / 4f;
                    for (int i = 1; i < pts.Count; i++)
                        if (pts[i].X != pts[i - 1].X) gap = Math.Min(gap, Math.Abs(pts[i].X - pts[i - 1].X));
                    float w = Math.Max(1f, Math.Min(60f, gap * 0.6f));
                    for (int i = 0; i < pts.Count; i++)
                    {
                        Color c = s.Points[indexes[i]].Color.IsEmpty ? color : s.Points[indexes[i]].Color;
                        RectangleF bar = RectangleF.FromLTRB(pts[i].X - w / 2, Math.Min(pts[i].Y, zeroY), pts[i].X + w / 2, Math.Max(pts[i].Y, zeroY));
                        using (Brush b = new SolidBrush(c))
                            g.FillRectangle(b, bar);
                        if (!s.BorderColor.IsEmpty)
                            using (Pen pen = new Pen(s.BorderColor))
                                g.DrawRectangle(pen, bar.X, bar.Y, bar.Width, bar.Height);
                    }
                    break;
            }

            bool pointType = s.ChartType == SeriesChartType.Point || s.ChartType == SeriesChartType.FastPoint;
            for (int i = 0; i < pts.Count; i++)
            {
                DataPoint p = s.Points[indexes[i]];
                MarkerStyle style = p.MarkerStyle != MarkerStyle.None ? p.MarkerStyle : s.MarkerStyle;
                if (style == MarkerStyle.None && pointType) style = MarkerStyle.Circle;
                Color c = p.Color.IsEmpty ? color : p.Color;
                if (style != MarkerStyle.None)
                    DrawMarker(g, style, pts[i], p.MarkerSize, s.MarkerColor.IsEmpty ? c : s.MarkerColor, c);
                // The label is drawn as written. The library replaces keywords such as #VALY in
                // point labels with the point's values.
                if (p.Label.Length > 0)
                    g.DrawString(p.Label, Font, Brushes.Black, pts[i].X + 4, pts[i].Y - Font.Height - 2);
            }
        }

        private static void DrawMarker(Graphics g, MarkerStyle style, PointF at, int size, Color fill, Color outline)
        {
            float r = Math.Max(1, size) / 2f;
            using (Brush b = new SolidBrush(fill))
            using (Pen pen = new Pen(outline))
            {
                // Only Diamond has its own shape here; every other style, including Square,
                // Triangle, Cross and Star, is drawn as a circle, where the library draws each
                // shape.
                if (style == MarkerStyle.Diamond)
                {
                    PointF[] d = { new PointF(at.X, at.Y - r - 1), new PointF(at.X + r + 1, at.Y), new PointF(at.X, at.Y + r + 1), new PointF(at.X - r - 1, at.Y) };
                    g.FillPolygon(b, d);
                    g.DrawPolygon(pen, d);
                }
                else
                {
                    g.FillEllipse(b, at.X - r, at.Y - r, 2 * r, 2 * r);
                    g.DrawEllipse(pen, at.X - r, at.Y - r, 2 * r, 2 * r);
                }
            }
        }

        private static IEnumerable<double> Ticks(Axis axis)
        {
            double step = axis.TickStep;
            double first = Math.Ceiling(axis.ScaleMin / step - 1e-9) * step;
            for (int i = 0; i <= 200; i++)
            {
                double v = first + i * step;
                if (v > axis.ScaleMax + step * 1e-9) yield break;
                yield return Math.Abs(v) < step * 1e-9 ? 0 : v;
            }
        }

        /// <summary>X tick text: for text X values the label of the point at that position, else the number.</summary>
        private static string XLabel(Series indexed, double v)
        {
            if (indexed == null) return v.ToString("G6");
            int i = (int)Math.Round(v) - 1;
            return Math.Abs(v - (i + 1)) < 1e-9 && i >= 0 && i < indexed.Points.Count ? indexed.Points[i].AxisLabel ?? "" : "";
        }

        private float MaxLabelWidth(Graphics g, Axis axis)
        {
            float width = 0;
            foreach (double v in Ticks(axis))
                width = Math.Max(width, g.MeasureString(v.ToString("G6"), Font).Width);
            return width;
        }

        private static float MapX(Axis axis, Rectangle plot, double v)
        {
            return Clamp(plot.Left + (v - axis.ScaleMin) / (axis.ScaleMax - axis.ScaleMin) * plot.Width);
        }

        private static float MapY(Axis axis, Rectangle plot, double v)
        {
            return Clamp(plot.Bottom - (v - axis.ScaleMin) / (axis.ScaleMax - axis.ScaleMin) * plot.Height);
        }

        /// <summary>Keeps far-off points within what GDI+ can draw; the plot clip hides them anyway.</summary>
        private static float Clamp(double v)
        {
            return (float)Math.Max(-100000, Math.Min(100000, v));
        }
    }
}
