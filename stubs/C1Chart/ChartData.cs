// Stands in for ComponentOne's C1Chart (C1.Win.C1Chart), which cannot be had here: chart groups
// (drawn as lines and symbols, or as bars), their data series and styles, and the mapping between
// data values and pixels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// Only XYPlot and Bar are drawn here, and any other group type draws as XYPlot. C1Chart's
    /// Chart2DTypeEnum offers many more chart types, such as pie and area.
    /// </summary>
    public enum Chart2DTypeEnum { XYPlot, Bar }
    public enum CoordinateFocusEnum { PlotArea, XCoord, XandYCoord, YCoord }
    public enum SeriesDisplayEnum { Show, Hide, AutoDetect, Both }
    /// <summary>
    /// This stub knows four line patterns. C1Chart's LinePatternEnum also has mixed dash-dot
    /// patterns.
    /// </summary>
    public enum LinePatternEnum { Solid, Dash, Dot, None }
    /// <summary>
    /// Symbols here are either filled 5-pixel boxes or nothing. C1Chart's SymbolShapeEnum has many
    /// more shapes, and its symbols can be sized.
    /// </summary>
    public enum SymbolShapeEnum { Box, None }

    public class ChartGroups
    {
        internal ChartGroups(C1Chart c) { ChartGroupsCollection = new ChartGroupsCollection(c); }
        public ChartGroupsCollection ChartGroupsCollection { get; }
        public ChartGroup this[int index] { get { return ChartGroupsCollection[index]; } }
        public int Count { get { return 2; } }
    }

    // Group 0 plots against AxisY, group 1 against AxisY2.
    public class ChartGroupsCollection
    {
        readonly ChartGroup[] groups;
        internal ChartGroupsCollection(C1Chart c) { groups = new[] { new ChartGroup(c, 0), new ChartGroup(c, 1) }; }
        public ChartGroup this[int index] { get { return groups[index]; } }
    }

    public class ChartGroup
    {
        readonly C1Chart chart;
        readonly int index;
        internal ChartGroup(C1Chart c, int i)
        {
            chart = c;
            index = i;
            ChartData = new ChartData(c);
        }
        public ChartData ChartData { get; }
        public Chart2DTypeEnum ChartType { get; set; }
        Axis YAxis { get { return index == 0 ? chart.ChartArea.AxisY : chart.ChartArea.AxisY2; } }

        public bool DataCoordToCoord(double x, double y, ref int xcoord, ref int ycoord)
        {
            xcoord = (int)Math.Round(Axis.Clamp(chart.ChartArea.AxisX.Pix(x)));
            ycoord = (int)Math.Round(Axis.Clamp(YAxis.Pix(y)));
            return true;
        }

        public bool CoordToDataCoord(int xcoord, int ycoord, ref double x, ref double y)
        {
            Size ps = chart.ChartArea.PlotArea.Size;
            if (ps.Width <= 0 || ps.Height <= 0)
                return false;
            x = chart.ChartArea.AxisX.Val(xcoord);
            y = YAxis.Val(ycoord);
            return true;
        }

        public bool DataIndexToCoord(int series, int point, ref int xcoord, ref int ycoord)
        {
            if (series < 0 || series >= ChartData.SeriesList.Count || point < 0 || point >= ChartData.SeriesList[series].Length)
                return false;
            ChartDataSeries s = ChartData.SeriesList[series];
            return DataCoordToCoord(s.XAt(point), s.Y.vals[point], ref xcoord, ref ycoord);
        }

        // XCoord takes the point nearest in x; YCoord takes it too but only when it lies within a few
        // pixels of y; XandYCoord and PlotArea take the nearest point, PlotArea only inside the plot.
        public bool CoordToDataIndex(int xcoord, int ycoord, CoordinateFocusEnum focus, ref int series, ref int point, ref int distance)
        {
            double d, dy;
            bool xonly = focus == CoordinateFocusEnum.XCoord || focus == CoordinateFocusEnum.YCoord;
            if (!Nearest(xcoord, ycoord, xonly, out series, out point, out d, out dy) ||
                (focus == CoordinateFocusEnum.YCoord && dy > C1Chart.TipRadius))
            {
                series = -1;
                point = -1;
                return false;
            }
            distance = (int)Math.Round(focus == CoordinateFocusEnum.YCoord ? dy : d);
            return focus != CoordinateFocusEnum.PlotArea || chart.ChartArea.plot.Contains(xcoord, ycoord);
        }

        internal bool Nearest(int x, int y, bool xonly, out int series, out int point, out double dist, out double disty)
        {
            series = point = -1;
            dist = disty = double.MaxValue;
            Axis.Map mx = chart.ChartArea.AxisX.GetMap(), my = YAxis.GetMap();
            List<ChartDataSeries> list = ChartData.SeriesList.list;
            for (int si = 0; si < list.Count; si++)
            {
                ChartDataSeries s = list[si];
                if (s.Display == SeriesDisplayEnum.Hide)
                    continue;
                for (int i = 0; i < s.Length; i++)
                {
                    double xv = s.XAt(i), yv = s.Y.vals[i];
                    if (ChartDataArray.Hole(xv) || ChartDataArray.Hole(yv))
                        continue;
                    double dx = Math.Abs(mx.Pix(xv) - x), dy = Math.Abs(my.Pix(yv) - y);
                    double d = xonly ? dx : Math.Sqrt(dx * dx + dy * dy);
                    if (d < dist || (d == dist && dy < disty))
                    {
                        dist = d;
                        disty = dy;
                        series = si;
                        point = i;
                    }
                }
            }
            return point >= 0;
        }

        internal void Draw(Graphics g)
        {
            Axis.Map mx = chart.ChartArea.AxisX.GetMap(), my = YAxis.GetMap();
            if (ChartType == Chart2DTypeEnum.Bar)
            {
                DrawBars(g, mx, my);
                return;
            }
            var run = new List<PointF>();
            foreach (ChartDataSeries s in ChartData.SeriesList.list)
            {
                if (s.Display == SeriesDisplayEnum.Hide)
                    continue;
                int n = s.Length;
                PointF[] pts = new PointF[n];
                bool[] hole = new bool[n];
                for (int i = 0; i < n; i++)
                {
                    double xv = s.XAt(i), yv = s.Y.vals[i];
                    hole[i] = ChartDataArray.Hole(xv) || ChartDataArray.Hole(yv);
                    pts[i] = new PointF(Axis.Clamp(mx.Pix(xv)), Axis.Clamp(my.Pix(yv)));
                }
                if (s.LineStyle.Pattern != LinePatternEnum.None)
                    using (Pen pen = s.LineStyle.MakePen())
                        for (int i = 0; i <= n; i++)
                        {
                            if (i < n && !hole[i])
                            {
                                run.Add(pts[i]);
                                continue;
                            }
                            if (run.Count > 1)
                                g.DrawLines(pen, run.ToArray());
                            run.Clear();
                        }
                run.Clear();
                for (int i = 0; i < n; i++)
                    if (!hole[i])
                        run.Add(pts[i]);
                s.SymbolStyle.Draw(g, run);
                run.Clear();
            }
        }

        // Bars rise from 0 (or the nearer end of the Y axis) in the series' line colour; the shown
        // series stand side by side in a cluster 80% as wide as the closest step between x values.
        void DrawBars(Graphics g, Axis.Map mx, Axis.Map my)
        {
            var shown = ChartData.SeriesList.list.FindAll(s => s.Display != SeriesDisplayEnum.Hide);
            double step = double.MaxValue;
            foreach (ChartDataSeries s in shown)
                for (int i = 1; i < s.Length; i++)
                {
                    double d = Math.Abs(s.XAt(i) - s.XAt(i - 1));
                    if (d > 0)
                        step = Math.Min(step, d);
                }
            if (step == double.MaxValue)
                step = 1;
            double width = Math.Abs(mx.Pix(step) - mx.Pix(0)) * 0.8 / Math.Max(1, shown.Count);
            float y0 = Axis.Clamp(my.Pix(Math.Max(YAxis.Min, Math.Min(YAxis.Max, 0))));
            for (int k = 0; k < shown.Count; k++)
            {
                ChartDataSeries s = shown[k];
                using (Brush b = new SolidBrush(s.LineStyle.Color))
                    for (int i = 0; i < s.Length; i++)
                    {
                        double xv = s.XAt(i), yv = s.Y.vals[i];
                        if (ChartDataArray.Hole(xv) || ChartDataArray.Hole(yv))
                            continue;
                        float left = Axis.Clamp(mx.Pix(xv) + (k - shown.Count / 2.0) * width), y = Axis.Clamp(my.Pix(yv));
                        g.FillRectangle(b, left, Math.Min(y, y0), (float)width, Math.Abs(y - y0));
                    }
            }
        }
    }

    public class ChartData
    {
        internal ChartData(C1Chart c) { SeriesList = new ChartDataSeriesCollection(c); }
        public ChartDataSeriesCollection SeriesList { get; }
        public ChartDataSeries this[int index] { get { return SeriesList[index]; } }
        public double MinY { get { double v = double.MaxValue; foreach (ChartDataSeries s in SeriesList.list) v = Math.Min(v, s.MinY); return v; } }
        public double MaxY { get { double v = double.MinValue; foreach (ChartDataSeries s in SeriesList.list) v = Math.Max(v, s.MaxY); return v; } }
    }

    public class ChartDataSeriesCollection
    {
        readonly C1Chart chart;
        internal readonly List<ChartDataSeries> list = new List<ChartDataSeries>();
        internal ChartDataSeriesCollection(C1Chart c) { chart = c; }
        public ChartDataSeries this[int index] { get { return list[index]; } }
        public int Count { get { return list.Count; } }
        public int Add(ChartDataSeries series)
        {
            series.chart = chart;
            list.Add(series);
            chart.Changed();
            return list.Count - 1;
        }
        public void RemoveAt(int index) { list.RemoveAt(index); chart.Changed(); }
        public void Clear() { list.Clear(); chart.Changed(); }
        public void RemoveAll() { Clear(); }
    }

    public class ChartDataSeries
    {
        internal C1Chart chart;
        ChartLineStyle line;
        ChartSymbolStyle symbol;
        SeriesDisplayEnum display;
        string label = "";
        bool legendEntry = true;

        public ChartDataSeries()
        {
            X = new ChartDataArray(this);
            Y = new ChartDataArray(this);
            LineStyle = new ChartLineStyle();
            SymbolStyle = new ChartSymbolStyle();
        }
        public ChartDataArray X { get; }
        public ChartDataArray Y { get; }
        public ChartLineStyle LineStyle { get { return line; } set { line = value; line.series = this; Changed(); } }
        public ChartSymbolStyle SymbolStyle { get { return symbol; } set { symbol = value; symbol.series = this; Changed(); } }
        public SeriesDisplayEnum Display { get { return display; } set { display = value; Changed(); } }
        public string Label { get { return label; } set { label = value; Changed(); } }
        public bool LegendEntry { get { return legendEntry; } set { legendEntry = value; Changed(); } }
        public int Length { get { return Y.Length; } }
        public double MinY { get { return Y.lo; } }
        public double MaxY { get { return Y.hi; } }

        // Without X values the point index stands for x.
        internal double XAt(int i) { return i < X.vals.Length ? X.vals[i] : X.vals.Length == 0 ? i : double.NaN; }
        internal void Changed() { chart?.Changed(); }
    }

    // Values as handed in (DateTime, float, double, int, PointF ...), read back in the same type;
    // numbers and dates are also kept as doubles (dates as OLE automation dates) for plotting.
    public class ChartDataArray
    {
        readonly ChartDataSeries owner;
        Array items = new double[0];
        internal double[] vals = new double[0];
        internal double lo = double.MaxValue, hi = double.MinValue;
        internal bool isDate;

        internal ChartDataArray(ChartDataSeries s) { owner = s; }
        public object this[int index] { get { return items.GetValue(index); } }
        public int Length { get { return items.Length; } }
        internal Array Items { get { return items; } }
        // Kept only: values are plotted and read back as handed in, whatever this says.
        public Type DataType { get; set; }

        public void CopyDataIn(object data)
        {
            items = (Array)((Array)data).Clone();
            vals = new double[items.Length];
            lo = double.MaxValue;
            hi = double.MinValue;
            isDate = items.Length > 0 && items.GetValue(0) is DateTime;
            for (int i = 0; i < items.Length; i++)
            {
                object o = items.GetValue(i);
                double v = o is DateTime ? ((DateTime)o).ToOADate() : o is PointF ? double.NaN : Convert.ToDouble(o);
                vals[i] = v;
                if (!Hole(v))
                {
                    lo = Math.Min(lo, v);
                    hi = Math.Max(hi, v);
                }
            }
            owner?.Changed();
        }

        // float.MaxValue (or anything beyond, or NaN) marks a gap in the data.
        internal static bool Hole(double v) { return double.IsNaN(v) || Math.Abs(v) >= float.MaxValue; }
    }

    public class ChartLineStyle
    {
        internal ChartDataSeries series;
        Color color = Color.Black;
        LinePatternEnum pattern = LinePatternEnum.Solid;
        int thickness = 1;
        public Color Color { get { return color; } set { color = value; series?.Changed(); } }
        public LinePatternEnum Pattern { get { return pattern; } set { pattern = value; series?.Changed(); } }
        public int Thickness { get { return thickness; } set { thickness = value; series?.Changed(); } }
        public float MiterLimit { get; set; }

        internal Pen MakePen()
        {
            Pen pen = new Pen(color, Math.Max(1, thickness));
            if (pattern == LinePatternEnum.Dash)
                pen.DashStyle = DashStyle.Dash;
            else if (pattern == LinePatternEnum.Dot)
                pen.DashStyle = DashStyle.Dot;
            return pen;
        }
    }

    public class ChartSymbolStyle
    {
        internal ChartDataSeries series;
        Color color = Color.Black;
        SymbolShapeEnum shape = SymbolShapeEnum.Box;
        public Color Color { get { return color; } set { color = value; series?.Changed(); } }
        public SymbolShapeEnum Shape { get { return shape; } set { shape = value; series?.Changed(); } }

        internal void Draw(Graphics g, List<PointF> at)
        {
            if (shape == SymbolShapeEnum.None || at.Count == 0)
                return;
            using (Brush b = new SolidBrush(color))
                g.FillRectangles(b, at.ConvertAll(p => new RectangleF(p.X - 2.5f, p.Y - 2.5f, 5, 5)).ToArray());
        }
    }
}
