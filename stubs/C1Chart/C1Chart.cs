// Stands in for ComponentOne's C1Chart (C1.Win.C1Chart, C1.Win.C1ChartBase), which cannot be had
// here: the chart control with its header, legend, tooltip and events, written from the program's
// calls. It lays out, paints and maps its own data. PropBag is read in this stand-in's own small
// form (below), not the vendor's.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.C1ChartBase
{
    public class baseChart : Control
    {
    }
}

namespace C1.Win.C1Chart
{
    public enum CompassEnum { East, North, South }
    public enum LegendOrientationEnum { Auto, Horizontal, Vertical }

    public delegate void ShowTooltipEventHandler(object sender, ShowTooltipEventArgs e);

    public class ShowTooltipEventArgs : EventArgs
    {
        internal ShowTooltipEventArgs(int group, int series, int point)
        {
            GroupIndex = group;
            SeriesIndex = series;
            PointIndex = point;
        }
        public int GroupIndex { get; }
        public int SeriesIndex { get; }
        public int PointIndex { get; }
        public string TooltipText { get; set; } = "";
    }

    public class C1Chart : C1ChartBase.baseChart, ISupportInitialize
    {
        internal const int TipRadius = 5;
        static readonly Graphics Measurer = Graphics.FromImage(new Bitmap(1, 1));
        int updating;
        bool layoutOk, loaded;
        int tipGroup = -1, tipSeries = -1, tipPoint = -1;
        string propBag;

        public C1Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            ChartArea = new ChartArea(this);
            ChartGroups = new ChartGroups(this);
            Header = new Title(this);
            Legend = new Legend(this);
        }

        public ChartArea ChartArea { get; }
        public ChartGroups ChartGroups { get; }
        public Title Header { get; }
        public Legend Legend { get; }
        public ChartToolTip ToolTip { get; } = new ChartToolTip();
        /// <summary>
        /// Only stored: this stub binds nothing to it, unlike C1Chart, which can fill its series
        /// from a data source.
        /// </summary>
        public object DataSource { get; set; }

        // The series each chart group starts with, as "Group<index>=<count>" items separated by ';'
        // or white space (e.g. "Group0=2"): the initial layout the views index before adding any.
        public string PropBag
        {
            get { return propBag; }
            set
            {
                propBag = value;
                foreach (string item in (value ?? "").Split(new[] { ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = item.Substring("Group".Length).Split('=');
                    ChartDataSeriesCollection list = ChartGroups[int.Parse(kv[0])].ChartData.SeriesList;
                    list.Clear();
                    for (int n = int.Parse(kv[1]); n > 0; n--)
                        list.Add(new ChartDataSeries());
                }
            }
        }

        public event EventHandler Load;
        public event ShowTooltipEventHandler ShowTooltip;
        public event PaintEventHandler PaintPlotArea;

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { updating++; }
        public void EndUpdate()
        {
            if (updating > 0)
                updating--;
            Changed();
        }

        internal void Changed()
        {
            layoutOk = false;
            if (updating == 0)
                Invalidate();
        }

        internal static SizeF Measure(string s, Font f) { return Measurer.MeasureString(s, f); }

        // Places header, legend, chart area and plot area; the getters of all of them come here.
        internal void DoLayout()
        {
            if (layoutOk)
                return;
            layoutOk = true;
            Size cs = ClientSize;
            int top = 0, bottom = cs.Height, right = cs.Width;
            Header.size = Header.Visible && !string.IsNullOrEmpty(Header.Text) ? Size.Ceiling(Measure(Header.Text, Header.Style.Font)) + new Size(4, 4) : Size.Empty;
            Header.loc = Header.manualLoc ?? new Point((cs.Width - Header.size.Width) / 2, 2);
            if (Header.size.Height > 0)
                top = Header.loc.Y + Header.size.Height;
            Legend.Items(cs.Width, out Legend.size);
            Size ls = Legend.size;
            if (Legend.manualLoc.HasValue)
                Legend.loc = Legend.manualLoc.Value;
            else if (Legend.Compass == CompassEnum.North)
            {
                Legend.loc = new Point((cs.Width - ls.Width) / 2, top);
                top += ls.Height;
            }
            else if (Legend.Compass == CompassEnum.South)
            {
                Legend.loc = new Point((cs.Width - ls.Width) / 2, cs.Height - ls.Height - 2);
                if (ls.Height > 0)
                    bottom = Legend.loc.Y;
            }
            else
            {
                Legend.loc = new Point(cs.Width - ls.Width - 2, top + (bottom - top - ls.Height) / 2);
                if (ls.Width > 0)
                    right = Legend.loc.X - 2;
            }
            ChartArea.Arrange(new Rectangle(0, top, right, bottom - top));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            layoutOk = false;
            base.OnSizeChanged(e);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!loaded)
            {
                loaded = true;
                Load?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics);
            base.OnPaint(e);
        }

        public Image GetImage()
        {
            Bitmap bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Draw(g);
                base.OnPaint(new PaintEventArgs(g, new Rectangle(Point.Empty, bmp.Size)));
            }
            return bmp;
        }

        void Draw(Graphics g)
        {
            layoutOk = false;
            DoLayout();
            using (Brush b = new SolidBrush(BackColor))
                g.FillRectangle(b, 0, 0, Width, Height);
            if (Header.size.Height > 0)
                using (Brush b = new SolidBrush(ForeColor))
                    g.DrawString(Header.Text, Header.Style.Font, b, Header.loc.X + 2, Header.loc.Y + 2);
            Rectangle p = ChartArea.plot;
            if (p.Width > 0 && p.Height > 0)
            {
                ChartArea.PlotArea.DrawZones(g);
                ChartArea.DrawGrid(g);
                GraphicsState gs = g.Save();
                PaintPlotArea?.Invoke(ChartArea.PlotArea, new PaintEventArgs(g, p));
                g.Restore(gs);
                g.SetClip(p);
                ChartGroups[0].Draw(g);
                ChartGroups[1].Draw(g);
                g.ResetClip();
                ChartArea.DrawAxes(g);
            }
            Legend.Draw(g);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!ToolTip.Enabled || ShowTooltip == null)
                return;
            int group = -1, series = -1, point = -1;
            double best = TipRadius;
            for (int gi = 0; gi < 2; gi++)
            {
                int s, pt;
                double d, dy;
                if (ChartGroups[gi].Nearest(e.X, e.Y, false, out s, out pt, out d, out dy) && d <= best)
                {
                    best = d;
                    group = gi;
                    series = s;
                    point = pt;
                }
            }
            if (group == tipGroup && series == tipSeries && point == tipPoint)
                return;
            tipGroup = group;
            tipSeries = series;
            tipPoint = point;
            if (point < 0)
            {
                ToolTip.tip.SetToolTip(this, null);
                return;
            }
            ShowTooltipEventArgs args = new ShowTooltipEventArgs(group, series, point);
            ShowTooltip(ChartGroups[group].ChartData.SeriesList[series], args);
            ToolTip.tip.SetToolTip(this, args.TooltipText);
        }
    }

    public class ChartToolTip
    {
        // ShowAlways: Mono shows a tip only on Form.ActiveForm, which an MDI child's form never is.
        internal readonly ToolTip tip = new ToolTip { ShowAlways = true };
        public bool Enabled { get; set; }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int ReshowDelay { get { return tip.ReshowDelay; } set { tip.ReshowDelay = value; } }
        public int AutomaticDelay { get { return tip.AutomaticDelay; } set { tip.AutomaticDelay = value; } }
    }

    public class TextStyle
    {
        readonly C1Chart chart;
        Font font;
        internal TextStyle(C1Chart c) { chart = c; }
        public Font Font { get { return font ?? chart.Font; } set { font = value; chart.Changed(); } }
    }

    // The header above the chart area.
    public class Title
    {
        readonly C1Chart chart;
        string text = "";
        bool visible = true;
        internal Point? manualLoc;
        internal Point loc;
        internal Size size;
        internal Title(C1Chart c)
        {
            chart = c;
            Style = new TextStyle(c);
        }
        public TextStyle Style { get; }
        public string Text { get { return text; } set { text = value ?? ""; chart.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; chart.Changed(); } }
        public Point Location { get { chart.DoLayout(); return loc; } set { manualLoc = value; chart.Changed(); } }
        public Size Size { get { chart.DoLayout(); return size; } }
    }

    // One entry per shown series that has a label and a legend entry.
    public class Legend
    {
        readonly C1Chart chart;
        bool visible;
        CompassEnum compass = CompassEnum.East;
        LegendOrientationEnum orientation = LegendOrientationEnum.Auto;
        internal Point? manualLoc;
        internal Point loc;
        internal Size size;
        internal Legend(C1Chart c) { chart = c; }
        public bool Visible { get { return visible; } set { visible = value; chart.Changed(); } }
        public CompassEnum Compass { get { return compass; } set { compass = value; chart.Changed(); } }
        public LegendOrientationEnum Orientation { get { return orientation; } set { orientation = value; chart.Changed(); } }
        public Point Location { get { chart.DoLayout(); return loc; } set { manualLoc = value; chart.Changed(); } }
        public Size Size { get { chart.DoLayout(); return size; } }

        // Entry rectangles relative to the legend's corner, rows wrapped to maxWidth when horizontal.
        internal List<KeyValuePair<Rectangle, ChartDataSeries>> Items(int maxWidth, out Size total)
        {
            var items = new List<KeyValuePair<Rectangle, ChartDataSeries>>();
            total = Size.Empty;
            if (!visible)
                return items;
            bool vertical = orientation == LegendOrientationEnum.Vertical ||
                (orientation == LegendOrientationEnum.Auto && compass == CompassEnum.East);
            int x = 4, y = 4, rowh = 0, w = 0;
            for (int g = 0; g < 2; g++)
                foreach (ChartDataSeries s in chart.ChartGroups[g].ChartData.SeriesList.list)
                {
                    if (s.Display == SeriesDisplayEnum.Hide || !s.LegendEntry || string.IsNullOrEmpty(s.Label))
                        continue;
                    Size ts = Size.Ceiling(C1Chart.Measure(s.Label, chart.Font));
                    Size es = new Size(28 + ts.Width, Math.Max(ts.Height, 10) + 2);
                    if (vertical && items.Count > 0)
                    {
                        x = 4;
                        y += rowh;
                    }
                    else if (!vertical && x > 4 && x + es.Width > maxWidth - 4)
                    {
                        x = 4;
                        y += rowh;
                        rowh = 0;
                    }
                    items.Add(new KeyValuePair<Rectangle, ChartDataSeries>(new Rectangle(new Point(x, y), es), s));
                    rowh = Math.Max(rowh, es.Height);
                    x += es.Width + 8;
                    w = Math.Max(w, x - 4);
                }
            if (items.Count > 0)
                total = new Size(w + 4, y + rowh + 4);
            return items;
        }

        internal void Draw(Graphics g)
        {
            Size s;
            var items = Items(chart.ClientSize.Width, out s);
            using (Brush tb = new SolidBrush(chart.ForeColor))
                foreach (var it in items)
                {
                    Rectangle r = it.Key;
                    r.Offset(loc);
                    ChartDataSeries ds = it.Value;
                    int my = r.Top + r.Height / 2;
                    if (ds.LineStyle.Pattern != LinePatternEnum.None)
                        using (Pen pen = ds.LineStyle.MakePen())
                            g.DrawLine(pen, r.Left, my, r.Left + 24, my);
                    ds.SymbolStyle.Draw(g, new List<PointF> { new PointF(r.Left + 12, my) });
                    g.DrawString(ds.Label, chart.Font, tb, r.Left + 28, r.Top + 1);
                }
        }
    }
}
