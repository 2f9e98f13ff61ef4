// Stands in for ComponentOne's C1Chart (C1.Win.C1Chart), which cannot be had here: the chart area
// with its axes (scaling, ticks, labels, grid), plot area and alarm zones.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.C1Chart
{
    public enum FormatEnum { Auto, General, NumericGeneral, DefaultNumbers, DefaultDecimal, Float, FloatNumber, FreeFormat, ShortDate, DateManual }
    public enum AnnotationMethodEnum { Values, ValueLabels }
    public enum AlarmZoneShapeEnum { Rectangle, Polygon }

    public class ChartArea
    {
        readonly C1Chart chart;
        Point? manualLoc;
        Size? manualSize;
        internal Rectangle rect, plot;

        internal ChartArea(C1Chart c)
        {
            chart = c;
            AxisX = new Axis(c, 0);
            AxisY = new Axis(c, 1);
            AxisY2 = new Axis(c, 2);
            PlotArea = new PlotArea(c);
            Margins = new Margins(c);
        }
        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }
        public PlotArea PlotArea { get; }
        public Margins Margins { get; }
        public Point Location { get { chart.DoLayout(); return rect.Location; } set { manualLoc = value; chart.Changed(); } }
        public Size Size { get { chart.DoLayout(); return rect.Size; } set { manualSize = value; chart.Changed(); } }

        // The plot area is what is left inside the margins after the axis labels and titles.
        internal void Arrange(Rectangle auto)
        {
            rect = new Rectangle(manualLoc ?? auto.Location, manualSize ?? auto.Size);
            Rectangle r = Rectangle.FromLTRB(rect.Left + Margins.left, rect.Top + Margins.top, rect.Right - Margins.right, rect.Bottom - Margins.bottom);
            int left = AxisY.Visible ? AxisY.Space(r.Height) : 4;
            int right = AxisY2.Visible ? AxisY2.Space(r.Height) : AxisX.Visible && AxisX.AnnotationRotation == 0 ? Math.Max(12, AxisX.LabelSpace(r.Width, true) / 2 + 2) : 12;
            int bottom = AxisX.Visible ? AxisX.Space(r.Width) : 4;
            int top = (int)C1Chart.Measure("0", AxisY.Font).Height / 2 + 2;
            plot = Rectangle.FromLTRB(r.Left + left, r.Top + top, r.Right - right, r.Bottom - bottom);
        }

        internal void DrawGrid(Graphics g)
        {
            AxisX.DrawGrid(g);
            AxisY.DrawGrid(g);
            AxisY2.DrawGrid(g);
        }

        internal void DrawAxes(Graphics g)
        {
            g.DrawRectangle(Pens.Black, plot);
            AxisX.Draw(g);
            AxisY.Draw(g);
            AxisY2.Draw(g);
        }
    }

    public class Margins
    {
        readonly C1Chart chart;
        internal int left, right, top, bottom;
        internal Margins(C1Chart c) { chart = c; }
        public void SetMargins(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
            chart.Changed();
        }
    }

    public class ChartGridStyle
    {
        readonly C1Chart chart;
        bool visible;
        int thickness = 1;
        LinePatternEnum pattern = LinePatternEnum.Solid;
        internal ChartGridStyle(C1Chart c) { chart = c; }
        public bool Visible { get { return visible; } set { visible = value; chart.Changed(); } }
        public int Thickness { get { return thickness; } set { thickness = value; chart.Changed(); } }
        public LinePatternEnum Pattern { get { return pattern; } set { pattern = value; chart.Changed(); } }
    }

    public class ValueLabelsCollection
    {
        readonly C1Chart chart;
        internal readonly List<KeyValuePair<double, string>> list = new List<KeyValuePair<double, string>>();
        internal ValueLabelsCollection(C1Chart c) { chart = c; }
        public void Add(double value, string text) { list.Add(new KeyValuePair<double, string>(value, text)); chart.Changed(); }
        public void Clear() { list.Clear(); chart.Changed(); }
    }

    // kind 0 is the X axis (bottom), 1 the Y axis (left, group 0), 2 the Y2 axis (right, group 1).
    // Dates are plotted as OLE automation dates, so Min, Max and UnitMajor are in days for them.
    public class Axis
    {
        readonly C1Chart chart;
        readonly int kind;
        double min, max, unitMajor;
        bool autoMin = true, autoMax = true, autoMajor = true, isLog;
        bool? visible;
        string text = "", annoFormatString = "";
        FormatEnum annoFormat = FormatEnum.Auto;
        AnnotationMethodEnum annoMethod;
        int rotation;
        Font font;
        Color foreColor = Color.Black;

        internal Axis(C1Chart c, int k)
        {
            chart = c;
            kind = k;
            GridMajor = new ChartGridStyle(c);
            ValueLabels = new ValueLabelsCollection(c);
        }
        public ChartGridStyle GridMajor { get; }
        public ValueLabelsCollection ValueLabels { get; }
        public double Min { get { return autoMin ? Auto(true) : min; } set { min = value; autoMin = false; chart.Changed(); } }
        public double Max { get { return autoMax ? Auto(false) : max; } set { max = value; autoMax = false; chart.Changed(); } }
        public bool AutoMin { get { return autoMin; } set { autoMin = value; chart.Changed(); } }
        public bool AutoMax { get { return autoMax; } set { autoMax = value; chart.Changed(); } }
        public bool AutoMajor { get { return autoMajor; } set { autoMajor = value; chart.Changed(); } }
        /// <summary>
        /// AutoMinor, AutoOrigin and UnitMinor only store their values in this stub: no minor ticks
        /// are drawn and the axis origin is never moved. In C1Chart, these properties control the
        /// minor tick marks and where the axis origin sits.
        /// </summary>
        public bool AutoMinor { get; set; }
        public bool AutoOrigin { get; set; }
        public double UnitMajor { get { return autoMajor || unitMajor <= 0 ? MajorUnit(AxisLength()) : unitMajor; } set { unitMajor = value; autoMajor = false; chart.Changed(); } }
        public double UnitMinor { get; set; }
        public bool IsLogarithmic { get { return isLog; } set { isLog = value; chart.Changed(); } }
        public bool Visible
        {
            get { return visible ?? (kind != 2 || chart.ChartGroups[1].ChartData.SeriesList.Count > 0); }
            set { visible = value; chart.Changed(); }
        }
        public string Text { get { return text; } set { text = value ?? ""; chart.Changed(); } }
        public FormatEnum AnnoFormat { get { return annoFormat; } set { annoFormat = value; chart.Changed(); } }
        public string AnnoFormatString { get { return annoFormatString; } set { annoFormatString = value ?? ""; chart.Changed(); } }
        public AnnotationMethodEnum AnnoMethod { get { return annoMethod; } set { annoMethod = value; chart.Changed(); } }
        public int AnnotationRotation { get { return rotation; } set { rotation = value; chart.Changed(); } }
        public Font Font { get { return font ?? chart.Font; } set { font = value; chart.Changed(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; chart.Changed(); } }

        public void SetMinMax(double min, double max)
        {
            this.min = min;
            this.max = max;
            autoMin = autoMax = false;
            chart.Changed();
        }

        // A date axis is one formatted as dates, or an automatic one whose X data came in as DateTime.
        internal bool IsDate
        {
            get
            {
                if (annoFormat == FormatEnum.DateManual || annoFormat == FormatEnum.ShortDate)
                    return true;
                if (kind != 0 || (annoFormat != FormatEnum.Auto && annoFormat != FormatEnum.FreeFormat && annoFormat != FormatEnum.General))
                    return false;
                for (int g = 0; g < 2; g++)
                    foreach (ChartDataSeries s in chart.ChartGroups[g].ChartData.SeriesList.list)
                        if (s.X.isDate)
                            return true;
                return false;
            }
        }

        // Automatic ends from the shown series: exact for X, widened to whole steps for Y.
        double Auto(bool low)
        {
            double lo = double.MaxValue, hi = double.MinValue;
            for (int g = 0; g < 2; g++)
            {
                if ((kind == 1 && g != 0) || (kind == 2 && g != 1))
                    continue;
                foreach (ChartDataSeries s in chart.ChartGroups[g].ChartData.SeriesList.list)
                {
                    if (s.Display == SeriesDisplayEnum.Hide)
                        continue;
                    ChartDataArray a = kind == 0 ? s.X : s.Y;
                    if (kind == 0 && a.Length == 0)
                    {
                        lo = Math.Min(lo, 0);
                        hi = Math.Max(hi, s.Length - 1);
                    }
                    else if (isLog)
                        foreach (double v in a.vals)
                        {
                            if (v > 0 && !ChartDataArray.Hole(v))
                            {
                                lo = Math.Min(lo, v);
                                hi = Math.Max(hi, v);
                            }
                        }
                    else if (a.lo <= a.hi)
                    {
                        lo = Math.Min(lo, a.lo);
                        hi = Math.Max(hi, a.hi);
                    }
                }
            }
            if (lo > hi)
            {
                if (kind == 2)
                    return low ? chart.ChartArea.AxisY.Min : chart.ChartArea.AxisY.Max;
                lo = isLog ? 1 : 0;
                hi = isLog ? 10 : 1;
            }
            if (isLog)
                return Math.Pow(10, low ? Math.Floor(Math.Log10(lo)) : Math.Ceiling(Math.Log10(hi)));
            if (lo == hi)
            {
                double pad = IsDate ? 1.0 / 24 : lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                lo -= pad;
                hi += pad;
            }
            if (kind != 0)
            {
                double u = NiceUnit((hi - lo) / 8);
                lo = Math.Floor(lo / u) * u;
                hi = Math.Ceiling(hi / u) * u;
            }
            return low ? lo : hi;
        }

        // Linear (or log10) map between values and pixels of the plot area.
        internal struct Map
        {
            internal double t0, t1, origin, length;
            internal bool log, vertical;
            internal double T(double v) { return log ? Math.Log10(Math.Max(v, 1e-300)) : v; }
            internal double Pix(double v)
            {
                double f = (T(v) - t0) / (t1 - t0);
                return vertical ? origin - f * length : origin + f * length;
            }
            internal double Val(double pix)
            {
                double t = t0 + (vertical ? origin - pix : pix - origin) / length * (t1 - t0);
                return log ? Math.Pow(10, t) : t;
            }
        }

        internal Map GetMap()
        {
            Rectangle p = chart.ChartArea.PlotArea.Rect;
            Map m = new Map { log = isLog, vertical = kind != 0 };
            m.t0 = m.T(Min);
            m.t1 = m.T(Max);
            if (m.t1 == m.t0)
                m.t1 = m.t0 + 1;
            m.origin = kind == 0 ? p.Left : p.Bottom;
            m.length = kind == 0 ? p.Width : p.Height;
            return m;
        }

        internal double Pix(double v) { return GetMap().Pix(v); }
        internal double Val(double pix) { return GetMap().Val(pix); }
        internal static float Clamp(double v) { return double.IsNaN(v) ? -1e6f : (float)Math.Max(-1e6, Math.Min(1e6, v)); }

        int AxisLength()
        {
            Rectangle p = chart.ChartArea.PlotArea.Rect;
            return kind == 0 ? p.Width : p.Height;
        }

        internal static double NiceUnit(double raw)
        {
            if (!(raw > 0) || double.IsInfinity(raw))
                return 1;
            double m = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            foreach (double f in new double[] { 1, 2, 5 })
                if (f * m >= raw * 0.999)
                    return f * m;
            return 10 * m;
        }

        static readonly double[] DateSteps = { 1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 900, 1800, 3600, 7200, 10800, 21600, 43200, 86400, 172800, 604800, 1209600 };

        double MajorUnit(int len)
        {
            double span = Max - Min;
            if (!autoMajor && unitMajor > 0 && span / unitMajor <= 200)
                return unitMajor;
            double raw = span / Math.Max(2, len / (kind == 0 ? 90 : 40));
            if (IsDate)
                foreach (double s in DateSteps)
                    if (s / 86400 >= raw * 0.999)
                        return s / 86400;
            return NiceUnit(raw);
        }

        // Tick values with their labels: the value labels, the decades of a log axis, or whole steps.
        internal List<KeyValuePair<double, string>> Ticks(int len)
        {
            var ticks = new List<KeyValuePair<double, string>>();
            double lo = Min, hi = Max;
            if (!(hi > lo))
                return ticks;
            if (annoMethod == AnnotationMethodEnum.ValueLabels)
            {
                foreach (var vl in ValueLabels.list)
                    if (vl.Key >= lo && vl.Key <= hi)
                        ticks.Add(vl);
                return ticks;
            }
            if (isLog)
            {
                for (double e = Math.Ceiling(Math.Log10(lo)); e <= Math.Floor(Math.Log10(hi)) && ticks.Count < 100; e++)
                    ticks.Add(new KeyValuePair<double, string>(Math.Pow(10, e), Label(Math.Pow(10, e), Math.Pow(10, Math.Min(e, 0)))));
                return ticks;
            }
            double u = MajorUnit(len);
            double first = Math.Ceiling(lo / u - 1e-9) * u;
            for (int k = 0; k < 1000; k++)
            {
                double v = first + k * u;
                if (v > hi + u * 1e-9)
                    break;
                ticks.Add(new KeyValuePair<double, string>(v, Label(v, u)));
            }
            return ticks;
        }

        string Label(double v, double unit)
        {
            string fs = annoFormatString;
            if (IsDate)
            {
                if (v < -657434 || v > 2958465)
                    return "";
                if (fs == "")
                    fs = unit >= 1 ? "MM/dd" : unit >= 1.0 / 1440 - 1e-9 ? "HH:mm" : "HH:mm:ss";
                return DateTime.FromOADate(v).ToString(fs);
            }
            if (Math.Abs(v) < unit * 1e-9)
                v = 0;
            if (fs == "" || (annoFormat != FormatEnum.Auto && annoFormat != FormatEnum.FreeFormat && annoFormat != FormatEnum.General))
            {
                int mag = (int)Math.Floor(Math.Log10(unit));
                fs = mag < 0 ? "0." + new string('0', -mag) : "0";
            }
            return v.ToString(fs);
        }

        // Pixels the tick labels take across the axis (or the widest label alone).
        internal int LabelSpace(int len, bool widest = false)
        {
            int labels = 0;
            double a = rotation * Math.PI / 180;
            foreach (var t in Ticks(len))
            {
                SizeF s = C1Chart.Measure(t.Value, Font);
                labels = Math.Max(labels, (int)Math.Ceiling(kind == 0 && !widest ? s.Width * Math.Abs(Math.Sin(a)) + s.Height * Math.Abs(Math.Cos(a)) : s.Width));
            }
            return labels;
        }

        // Pixels the tick labels and title take beside the plot.
        internal int Space(int len)
        {
            int space = 8 + LabelSpace(len);
            if (text != "")
                space += (int)Math.Ceiling(C1Chart.Measure(text, Font).Height) + 2;
            return space;
        }

        internal void DrawGrid(Graphics g)
        {
            if (!Visible || !GridMajor.Visible || GridMajor.Pattern == LinePatternEnum.None)
                return;
            Rectangle p = chart.ChartArea.PlotArea.Rect;
            Map m = GetMap();
            // Grid lines are always light grey in this stub. In C1Chart, the major grid style
            // carries its own colour.
            using (Pen pen = new ChartLineStyle { Color = Color.LightGray, Pattern = GridMajor.Pattern, Thickness = GridMajor.Thickness }.MakePen())
            {
                foreach (var t in Ticks(AxisLength()))
                {
                    float v = Clamp(m.Pix(t.Key));
                    if (kind == 0)
                        g.DrawLine(pen, v, p.Top, v, p.Bottom);
                    else
                        g.DrawLine(pen, p.Left, v, p.Right, v);
                }
            }
        }

        internal void Draw(Graphics g)
        {
            if (!Visible)
                return;
            Rectangle p = chart.ChartArea.PlotArea.Rect;
            Map m = GetMap();
            Font f = Font;
            using (Pen pen = new Pen(foreColor))
            using (Brush b = new SolidBrush(foreColor))
            {
                foreach (var t in Ticks(AxisLength()))
                {
                    float v = Clamp(m.Pix(t.Key));
                    SizeF s = g.MeasureString(t.Value, f);
                    if (kind == 0)
                    {
                        g.DrawLine(pen, v, p.Bottom, v, p.Bottom + 4);
                        if (rotation == 0)
                            g.DrawString(t.Value, f, b, v - s.Width / 2, p.Bottom + 5);
                        else
                        {
                            GraphicsState gs = g.Save();
                            g.TranslateTransform(v, p.Bottom + 5);
                            g.RotateTransform(rotation);
                            g.DrawString(t.Value, f, b, rotation < 0 ? -s.Width : 0, rotation < 0 ? 0 : -s.Height / 2);
                            g.Restore(gs);
                        }
                    }
                    else if (kind == 1)
                    {
                        g.DrawLine(pen, p.Left - 4, v, p.Left, v);
                        g.DrawString(t.Value, f, b, p.Left - 6 - s.Width, v - s.Height / 2);
                    }
                    else
                    {
                        g.DrawLine(pen, p.Right, v, p.Right + 4, v);
                        g.DrawString(t.Value, f, b, p.Right + 6, v - s.Height / 2);
                    }
                }
                if (text == "")
                    return;
                int edge = LabelSpace(AxisLength());
                SizeF ts = g.MeasureString(text, f);
                GraphicsState st = g.Save();
                if (kind == 0)
                    g.DrawString(text, f, b, p.Left + (p.Width - ts.Width) / 2, p.Bottom + 7 + edge);
                else
                {
                    g.TranslateTransform(kind == 1 ? p.Left - 8 - edge - ts.Height : p.Right + 8 + edge + ts.Height, p.Top + p.Height / 2);
                    g.RotateTransform(kind == 1 ? -90 : 90);
                    g.DrawString(text, f, b, -ts.Width / 2, 0);
                }
                g.Restore(st);
            }
        }
    }

    public class PlotArea
    {
        readonly C1Chart chart;
        internal PlotArea(C1Chart c)
        {
            chart = c;
            AlarmZones = new AlarmZonesCollection(c);
        }
        public AlarmZonesCollection AlarmZones { get; }
        public Point Location { get { return Rect.Location; } }
        public Size Size { get { return Rect.Size; } }
        internal Rectangle Rect { get { chart.DoLayout(); return chart.ChartArea.plot; } }

        // Zones are in the data units of the X axis and the Y axis.
        internal void DrawZones(Graphics g)
        {
            Axis.Map mx = chart.ChartArea.AxisX.GetMap(), my = chart.ChartArea.AxisY.GetMap();
            g.SetClip(Rect);
            foreach (AlarmZone z in AlarmZones.list)
            {
                if (!z.Visible)
                    continue;
                using (Brush b = new SolidBrush(z.BackColor))
                    if (z.Shape == AlarmZoneShapeEnum.Rectangle)
                    {
                        float x0 = Axis.Clamp(mx.Pix(z.NearExtent)), x1 = Axis.Clamp(mx.Pix(z.FarExtent));
                        float y0 = Axis.Clamp(my.Pix(z.UpperExtent)), y1 = Axis.Clamp(my.Pix(z.LowerExtent));
                        g.FillRectangle(b, Math.Min(x0, x1), Math.Min(y0, y1), Math.Abs(x1 - x0), Math.Abs(y1 - y0));
                    }
                    else
                    {
                        Array items = z.PolygonData.PointData.Items;
                        if (items.Length < 3)
                            continue;
                        PointF[] pts = new PointF[items.Length];
                        for (int i = 0; i < pts.Length; i++)
                        {
                            PointF d = (PointF)items.GetValue(i);
                            pts[i] = new PointF(Axis.Clamp(mx.Pix(d.X)), Axis.Clamp(my.Pix(d.Y)));
                        }
                        g.FillPolygon(b, pts);
                    }
            }
            g.ResetClip();
        }
    }

    public class AlarmZonesCollection
    {
        readonly C1Chart chart;
        internal readonly List<AlarmZone> list = new List<AlarmZone>();
        internal AlarmZonesCollection(C1Chart c) { chart = c; }
        public AlarmZone AddNewZone()
        {
            AlarmZone z = new AlarmZone();
            list.Add(z);
            chart.Changed();
            return z;
        }
        public void Clear() { list.Clear(); chart.Changed(); }
    }

    public class AlarmZone
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public AlarmZoneShapeEnum Shape { get; set; }
        public double NearExtent { get; set; }
        public double FarExtent { get; set; }
        public double UpperExtent { get; set; }
        public double LowerExtent { get; set; }
        public bool Visible { get; set; } = true;
        public PolygonData PolygonData { get; } = new PolygonData();
    }

    public class PolygonData
    {
        public ChartDataArray PointData { get; } = new ChartDataArray(null);
    }
}
