// Stand-in for SoftwareFX ChartFX (commercial chart control, not to be had).
// Holds the series values, legends and x-axis labels StatGraphCom gives it and draws them as lines
// (Gallery.Curve) or bars (Gallery.Bar) with GDI+; Paint(Graphics, Rectangle, PaintFlags) draws the same
// into another surface (007 clsChartImg).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SoftwareFX.ChartFX
{
    public enum Gallery { Lines, Bar, Curve }
    public enum COD { Values }
    public enum ToolAlignment { Near, Center, Far }
    [Flags] public enum Docked { None = 0, Top = 1, Left = 2, Bottom = 4, Right = 8 }
    [Flags] public enum PaintFlags { None = 0, NoBlanking = 1 }

    /// <summary>Indexed label list that grows on demand.</summary>
    public class LabelCollection
    {
        private readonly List<string> m_List = new List<string>();
        private readonly Chart m_Chart;
        internal LabelCollection(Chart chart) { m_Chart = chart; }
        public string this[int index]
        {
            get { return index < m_List.Count ? m_List[index] : null; }
            set { while (m_List.Count <= index) m_List.Add(null); m_List[index] = value; m_Chart.Invalidate(); }
        }
        public int Count { get { return m_List.Count; } }
        internal void Clear() { m_List.Clear(); }
    }

    public class Axis
    {
        internal Axis(Chart chart) { Label = new LabelCollection(chart); }
        public LabelCollection Label { get; private set; }
    }

    public class SeriesAttributes
    {
        public string Legend { get; set; }
    }

    public class SeriesCollection
    {
        private readonly List<SeriesAttributes> m_List = new List<SeriesAttributes>();
        public SeriesAttributes this[int index]
        {
            get { while (m_List.Count <= index) m_List.Add(new SeriesAttributes()); return m_List[index]; }
        }
        public int Count { get { return m_List.Count; } }
        internal void EnsureCount(int n) { if (n > 0) { SeriesAttributes s = this[n - 1]; } }
    }

    /// <summary>Values[series, point]; grows when a series or point beyond the opened size is set.</summary>
    public class ValueCollection
    {
        private readonly Chart m_Chart;
        internal readonly List<List<double>> m_Data = new List<List<double>>();
        internal ValueCollection(Chart chart) { m_Chart = chart; }
        public double this[int series, int point]
        {
            get { return series < m_Data.Count && point < m_Data[series].Count ? m_Data[series][point] : 0; }
            set
            {
                while (m_Data.Count <= series) m_Data.Add(new List<double>());
                List<double> s = m_Data[series];
                while (s.Count <= point) s.Add(double.NaN);
                s[point] = value;
            }
        }
        internal void Open(int series, int points)
        {
            m_Data.Clear();
            for (int i = 0; i < series; i++)
            {
                List<double> s = new List<double>();
                for (int p = 0; p < points; p++) s.Add(double.NaN);
                m_Data.Add(s);
            }
        }
        public int Series { get { return m_Data.Count; } }
        public int Points
        {
            get { int n = 0; foreach (List<double> s in m_Data) n = Math.Max(n, s.Count); return n; }
        }
    }

    public class LegendBoxBase
    {
        public ToolAlignment Alignment { get; set; }
        public Docked Docked { get; set; }
    }

    public class Chart : Control
    {
        private static readonly Color[] s_Colors = { Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.DarkOrchid, Color.Goldenrod, Color.Teal, Color.Brown, Color.SlateGray };
        private bool m_Open;

        public Chart()
        {
            AxisX = new Axis(this);
            Series = new SeriesCollection();
            Value = new ValueCollection(this);
            SerLegBoxObj = new LegendBoxBase { Docked = Docked.Right };
            Gallery = Gallery.Lines;
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public Axis AxisX { get; private set; }
        public Gallery Gallery { get; set; }
        public SeriesCollection Series { get; private set; }
        public ValueCollection Value { get; private set; }
        public bool SerLegBox { get; set; }
        public object SerLegBoxObj { get; private set; }

        /// <summary>Starts a new set of values: nSeries series of nPoints points (both grow when set beyond); the axis labels stay.</summary>
        public void OpenData(COD what, int nSeries, int nPoints)
        {
            m_Open = true;
            Value.Open(nSeries, Math.Max(0, nPoints));
        }

        public void CloseData(COD what)
        {
            m_Open = false;
            Series.EnsureCount(Value.Series);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Paint(e.Graphics, ClientRectangle, PaintFlags.None);
        }

        /// <summary>Draws the chart into the given rectangle of any Graphics.</summary>
        public void Paint(Graphics g, Rectangle rect, PaintFlags flags)
        {
            if ((flags & PaintFlags.NoBlanking) == 0)
                using (Brush b = new SolidBrush(BackColor)) g.FillRectangle(b, rect);
            int series = Value.Series, points = Value.Points;
            if (series == 0 || points == 0 || m_Open) return;

            double max = 0, min = 0;
            for (int s = 0; s < series; s++)
                for (int p = 0; p < points; p++)
                {
                    double v = Value[s, p];
                    if (double.IsNaN(v)) continue;
                    max = Math.Max(max, v); min = Math.Min(min, v);
                }
            if (max == min) max = min + 1;

            Font font = Font;
            int legendH = SerLegBox ? font.Height + 6 : 0;
            Rectangle plot = new Rectangle(rect.Left + 60, rect.Top + 10, Math.Max(10, rect.Width - 70), Math.Max(10, rect.Height - 30 - font.Height - legendH));
            g.DrawRectangle(Pens.Gray, plot);
            Func<double, float> y = v => (float)(plot.Bottom - (v - min) / (max - min) * plot.Height);
            for (int t = 0; t <= 4; t++)
            {
                double v = min + (max - min) * t / 4;
                float yy = y(v);
                g.DrawLine(Pens.Gainsboro, plot.Left, yy, plot.Right, yy);
                g.DrawString(v.ToString("#,##0.##"), font, Brushes.Black, rect.Left + 2, yy - font.Height / 2);
            }
            float step = (float)plot.Width / points;
            for (int p = 0; p < points; p++)
            {
                string label = AxisX.Label[p] ?? (p + 1).ToString();
                g.DrawString(label, font, Brushes.Black, plot.Left + step * p + 2, plot.Bottom + 2);
            }
            for (int s = 0; s < series; s++)
            {
                Color c = s_Colors[s % s_Colors.Length];
                using (Pen pen = new Pen(c, 2))
                using (Brush brush = new SolidBrush(c))
                {
                    PointF? last = null;
                    for (int p = 0; p < points; p++)
                    {
                        double v = Value[s, p];
                        if (double.IsNaN(v)) { last = null; continue; }
                        if (Gallery == Gallery.Bar)
                        {
                            float w = step / (series + 1);
                            float x = plot.Left + step * p + w * (s + 0.5f);
                            float top = Math.Min(y(v), y(0)), bottom = Math.Max(y(v), y(0));
                            g.FillRectangle(brush, x, top, w, Math.Max(1, bottom - top));
                        }
                        else
                        {
                            // Lines and Curve both join the points with straight segments here,
                            // whereas ChartFX draws Curve as a smoothed line.
                            PointF pt = new PointF(plot.Left + step * (p + 0.5f), y(v));
                            if (last.HasValue) g.DrawLine(pen, last.Value, pt);
                            g.FillEllipse(brush, pt.X - 2, pt.Y - 2, 4, 4);
                            last = pt;
                        }
                    }
                }
            }
            // This stub always draws the legend in a strip below the plot and never reads
            // SerLegBoxObj's Docked or Alignment, which default to Right; ChartFX places its
            // legend box on the docked side.
            if (SerLegBox)
            {
                float x = plot.Left;
                float yy = rect.Bottom - legendH + 2;
                for (int s = 0; s < series; s++)
                {
                    string text = Series[s].Legend ?? ("Series " + (s + 1));
                    using (Brush brush = new SolidBrush(s_Colors[s % s_Colors.Length])) g.FillRectangle(brush, x, yy + 3, 10, 10);
                    g.DrawString(text, font, Brushes.Black, x + 12, yy);
                    x += 20 + g.MeasureString(text, font).Width;
                }
            }
        }
    }
}

namespace ChartFX.WinForms
{
    /// <summary>Marker so that <c>using ChartFX.WinForms;</c> resolves (no type of it is called).</summary>
    public static class WinFormsNamespace { }
}
namespace ChartFX.WinForms.Adapters { /// <summary>Marker for <c>using ChartFX.WinForms.Adapters;</c>.</summary>
    public static class AdaptersNamespace { } }
namespace ChartFX.WinForms.DataEngine { /// <summary>Marker for <c>using ChartFX.WinForms.DataEngine;</c>.</summary>
    public static class DataEngineNamespace { } }
namespace ChartFX.WinForms.Statistics { /// <summary>Marker for <c>using ChartFX.WinForms.Statistics;</c>.</summary>
    public static class StatisticsNamespace { } }
