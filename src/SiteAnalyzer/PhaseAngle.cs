// PhaseAngle view: trends of the PA1-PA9 phase angle logs (SitePrep.PALogFile records: min, max,
// average). Written for the view that MainForm creates and the first commit lacks, after
// SymmCompLogs; it reads the logs and builds the report page through THD's shared helpers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using C1.C1Preview;
using C1.Win.C1Chart;

using CalreRen;

namespace SiteAnalyzer
{
    /// <summary>
    /// Draws trend charts of up to nine phase-angle log channels, each record holding three floats,
    /// and lets the user pick channels, values and a day or time window. MainForm drives it through
    /// NewSite, Import, FillForm and ZoomAdd; FillForm enables the channels whose log files exist,
    /// fills the day list and selects its first entry, which leads to FillChart. Every redraw asks
    /// GetZoomStartEnd for the window, rereads the logs, builds compressed series, sets both axes
    /// and lays the form out again. Zoom state is m_ZoomStart/m_ZoomEnd plus a back/forward history
    /// whose entry 0 is the unzoomed view, fed by mouse drags, the date pickers and the day list.
    /// Export and print use the same window and the same log reads.
    /// </summary>
    public class PhaseAngle : System.Windows.Forms.Form
    {
        /// <summary>
        /// Channel count; it sizes m_ChanCheckBoxes and bounds every channel loop, which runs 1 to
        /// NUM_CHANS and indexes the boxes with chan - 1.
        /// </summary>
        private const int NUM_CHANS = 9;
        /// <summary>
        /// Floats per log record, passed to THD.ReadLogFile and used as the bound for ValLabels and
        /// m_ValCheckBoxes.
        /// </summary>
        private const int NUM_VALS = 3;
        /// <summary>
        /// The record's floats in order (PALogFile.PhaseAngleLogEntryType).
        /// </summary>
        private static string[] ValLabels = { "Min", "Max", "Avg" };
        /// <summary>
        /// True until FillDateListBox finds at least one day of data; while it stays true,
        /// FillChart() returns without drawing.
        /// </summary>
        private bool m_NoData = true;
        /// <summary>
        /// MaxValue/MinValue sentinels mean no channel has given a record yet; FillDateListBox sets
        /// them from the first channel with data.
        /// </summary>
        private DateTime StartDate = DateTime.MaxValue, EndDate = DateTime.MinValue;
        /// <summary>
        /// DateTime.MinValue means not zoomed, and GetZoomStartEnd then falls back to the full
        /// range or the selected day.
        /// </summary>
        private DateTime m_ZoomStart = DateTime.MinValue;
        /// <summary>
        /// Date under the pointer when a left drag begins, kept until MouseUp turns the drag into a
        /// zoom window.
        /// </summary>
        private DateTime m_ZoomStartt = DateTime.MinValue;
        private DateTime m_ZoomEnd = DateTime.MaxValue;
        /// <summary>
        /// True between a left MouseDown on the plot and the matching MouseUp; while set,
        /// PaintPlotArea draws the rubber-band rectangle.
        /// </summary>
        private bool m_ZoomActive;
        /// <summary>
        /// Pixel x positions of the drag ends, always clamped to the plot area by ClampToPlot.
        /// </summary>
        private int m_ZoomStartX, m_ZoomEndX;
        /// <summary>
        /// Seconds between log records, taken from the last successful read in FillChart; until
        /// then 300 is used for the drag threshold in MouseUp.
        /// </summary>
        private int m_LogInterval = 300;
        /// <summary>
        /// Set while FillForm changes check boxes, because each CheckedChanged calls FillChart and
        /// would otherwise redraw once per box.
        /// </summary>
        private bool m_SkipFill = false;
        /// <summary>
        /// Index of the current entry in ZoomList; RefreshZoomButtons enables back and forward from
        /// it.
        /// </summary>
        private int ZoomIdx = 0;
        private List<ZoomLoc> ZoomList = new List<ZoomLoc>();
        private PrintSetupReg m_PrintSetupReg;
        /// <summary>
        /// Off-screen chart rebuilt for each print; PrintChart_Paint draws the annotations onto it.
        /// </summary>
        private C1Chart m_PrintChart = new C1Chart();
        private Annotations m_c1Chart1Annot;
        private string m_ExportFile = "";
        private YAxisRangeMenu.RangeList m_RangeList = new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.AxisRange m_AxisRange = new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
        /// <summary>
        /// Filled by InitializeComponent, not by the designer fields; index i is channel PA(i + 1).
        /// </summary>
        private CheckBox[] m_ChanCheckBoxes = new CheckBox[NUM_CHANS];
        /// <summary>
        /// Same order as ValLabels and as the floats in each record, so index v selects both the
        /// box and the value.
        /// </summary>
        private CheckBox[] m_ValCheckBoxes;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox AnnotEdit;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Label labDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpChans;
        private System.Windows.Forms.GroupBox grpVals;
        private System.Windows.Forms.CheckBox chkMin;
        private System.Windows.Forms.CheckBox chkMax;
        private System.Windows.Forms.CheckBox chkAvg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button butZoomForward;
        private System.Windows.Forms.Button butZoomBack;
        private System.Windows.Forms.Button butResetZoom;
        private System.Windows.Forms.Button butExport;
        private System.Windows.Forms.Button butPrint;
        private PictureButton butCapture;
        private System.Windows.Forms.GroupBox grpZoomSettings;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;

        /// <summary>
        /// InitializeComponent must run first: it creates chkMin/chkMax/chkAvg and the channel
        /// boxes that the next line and every fill rely on.
        /// </summary>
        public PhaseAngle()
        {
            InitializeComponent();
            m_ValCheckBoxes = new CheckBox[] { chkMin, chkMax, chkAvg };

            m_c1Chart1Annot = new Annotations(this.c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetVertUnit("deg");

            Font axesFont = new System.Drawing.Font("Verdana", 8, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = axesFont;
            c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Font = axesFont;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Text = "Degrees";
            c1Chart1.Legend.Visible = true;

            m_ExportFile = GetExportFPath();
            // FillChart is handed to the Y-axis range menu as a callback, so choosing a range from
            // the context menu redraws the chart.
            m_YAxisRangeMenu.Init("PhaseAngle", contextMenuStrip1, c1Chart1, new YAxisRangeMenu.FillChartFunc(FillChart));
            m_RangeList.regid = "RangeList";
            m_PrintSetupReg = new PrintSetupReg("PhaseAngle");
            m_PrintSetupReg.ReadRegVals();
        }

        #region Public Interface
        /// <summary>
        /// Clears the chart and the data span and resets zoom to a single unzoomed entry;
        /// ZoomSet(0, ...) drops any later history entries.
        /// </summary>
        public void NewSite()
        {
            m_NoData = true;
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            StartDate = DateTime.MaxValue;
            EndDate = DateTime.MinValue;
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
        }
        /// <summary>
        /// Loads this chart's annotations and the saved Y range list, then starts from a fresh
        /// AxisRange; it always returns true.
        /// </summary>
        public bool Import()
        {
            m_c1Chart1Annot.Load(AnnotationFile.ChartID.PhaseAngle);
            m_YAxisRangeMenu.GetRangeList(ref m_RangeList);
            m_AxisRange = new YAxisRangeMenu.AxisRange();
            m_YAxisRangeMenu.SetValues(0, m_AxisRange, m_RangeList);
            return true;
        }
        /// <summary>
        /// Only PA1 is checked, so a site with logs on other channels but none for PA1 reports no
        /// data.
        /// </summary>
        public bool NoData()
        {
            return !ChanFileExists(1);
        }
        /// <summary>
        /// Enables each channel box whose log file exists and checks only PA1, and only when it is
        /// enabled; Avg is the only value left checked.
        /// </summary>
        public void FillForm()
        {
            m_SkipFill = true;
            for (int i = 0; i < NUM_CHANS; i++)
            {
                m_ChanCheckBoxes[i].Enabled = ChanFileExists(i + 1);
                m_ChanCheckBoxes[i].Checked = (i == 0) && m_ChanCheckBoxes[i].Enabled;
            }
            chkMin.Checked = false;
            chkMax.Checked = false;
            chkAvg.Checked = true;
            m_SkipFill = false;
            // Runs after m_SkipFill is cleared; selecting item 0, the full-range entry, then goes
            // through listBox1_SelectedIndexChanged to FillChart.
            FillDateListBox();
            if (listBox1.Items.Count > 0) listBox1.SelectedIndex = 0;
        }
        /// <summary>
        /// Resolves the window to draw: a set zoom wins; otherwise full range gives the data span,
        /// and a selected day gives that day from 00:00 to 00:00 of the next day.
        /// </summary>
        public void GetZoomStartEnd(ref DateTime dtStart, ref DateTime dtEnd)
        {
            dtStart = m_ZoomStart;
            dtEnd = m_ZoomEnd;
            if (dtStart == DateTime.MinValue)
            {
                if (listBox1.SelectedItem == null || Convert.ToString(listBox1.SelectedItem) == MainForm.FULL_RANGE)
                {
                    dtStart = StartDate;
                    dtEnd = EndDate;
                }
                else
                {
                    dtStart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                    dtEnd = dtStart.AddDays(1.0);
                }
            }
        }
        /// <summary>
        /// Ignores a window equal to the current one; otherwise stores it as the entry after the
        /// current one, dropping any forward history, and redraws.
        /// </summary>
        public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
        {
            if (m_ZoomStart == dtStart && m_ZoomEnd == dtEnd) return;
            ZoomIdx++;
            ZoomSet(ZoomIdx, dtStart, dtEnd);
            FillChart();
        }
        public void SetPicSaveType(PictureButton.SaveType pt)
        {
            butCapture.SavingType = pt;
        }
        #endregion

        #region Chart Drawing
        /// <summary>
        /// Returns the site path plus "\PA" and the channel number without an extension;
        /// ReadLogFile takes this base and ChanFileExists adds ".lgd" or ".log".
        /// </summary>
        private string GetChanFileBase(int chan)
        {
            return SitePanel.GetSitePath() + "\\PA" + chan.ToString();
        }
        private bool ChanFileExists(int chan)
        {
            string fbase = GetChanFileBase(chan);
            return File.Exists(fbase + ".lgd") || File.Exists(fbase + ".log");
        }
        /// <summary>
        /// Takes the span from the first channel, counting up from PA1, that yields at least one
        /// record; the loop stops as soon as StartDate is set.
        /// </summary>
        private void FillDateListBox()
        {
            StartDate = DateTime.MaxValue;
            EndDate = DateTime.MinValue;
            for (int chan = 1; chan <= NUM_CHANS && StartDate == DateTime.MaxValue; chan++)
            {
                List<DateTime> dtlist = new List<DateTime>();
                List<float[]> vallist = new List<float[]>();
                // A negative result or an empty list moves on to the next channel.
                if (THD.ReadLogFile(GetChanFileBase(chan), NUM_VALS, DateTime.MinValue, DateTime.MaxValue, dtlist, vallist) < 0 || dtlist.Count == 0)
                    continue;
                StartDate = dtlist[0];
                EndDate = dtlist[dtlist.Count - 1];
            }
            listBox1.Items.Clear();
            listBox1.Items.Add(MainForm.FULL_RANGE);
            // One entry per calendar day from the first record's date up to the last record, both
            // included: data from the 3rd at 14:00 to the 5th at 09:00 lists the 3rd, 4th and 5th.
            // With no data the loop does not run and only the full-range entry remains.
            for (DateTime dt = StartDate.Date; dt <= EndDate; dt = dt.AddDays(1f))
            {
                m_NoData = false;
                listBox1.Items.Add(dt.Date);
            }
        }
        /// <summary>
        /// Redraws the screen chart for the current window, then updates the date label and
        /// pickers, reapplies the saved Y range and lays out the form.
        /// </summary>
        private void FillChart()
        {
            // Both guards skip the redraw: no day list yet, or FillForm still setting check boxes.
            if (m_NoData || m_SkipFill) return;
            Cursor ox = Cursor;
            Cursor = Cursors.WaitCursor;
            DateTime dtStart = DateTime.MinValue, dtEnd = DateTime.MaxValue;
            GetZoomStartEnd(ref dtStart, ref dtEnd);
            FillChart(c1Chart1, dtStart, dtEnd);
            labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
            // The pickers show the drawn window so Set and All start from what is on screen.
            dtZoomStart.Value = dtStart;
            dtZoomEnd.Value = dtEnd;
            m_YAxisRangeMenu.SetValues(0, m_AxisRange, m_RangeList);
            m_c1Chart1Annot.ClearLastToolTip();
            Cursor = ox;
            DrawForm();
        }
        /// <summary>
        /// One series per checked channel and value, compressed to about 800 buckets with
        /// SymmCompLogs.CompVal; float.MaxValue points are gaps.
        /// </summary>
        private void FillChart(C1Chart ch, DateTime dtStart, DateTime dtEnd)
        {
            // Series are cleared before the window check, so an empty or inverted window leaves a
            // blank chart.
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            if (dtStart >= dtEnd) return;
            // Bucket width in seconds: one day is 86400 / 800 = 108 s; a window under 800 s gives
            // 0, which the next line raises to 1.
            int cmpsecs = (int)dtEnd.Subtract(dtStart).TotalSeconds / 800;
            if (cmpsecs < 1) cmpsecs = 1;
            for (int chan = 1; chan <= NUM_CHANS; chan++)
            {
                if (!m_ChanCheckBoxes[chan - 1].Checked)
                    continue;
                List<DateTime> dtlist = new List<DateTime>();
                List<float[]> reclist = new List<float[]>();
                // A negative result means the channel could not be read and it is skipped;
                // otherwise the result is the log interval in seconds.
                int interval = THD.ReadLogFile(GetChanFileBase(chan), NUM_VALS, dtStart, dtEnd, dtlist, reclist);
                if (interval < 0)
                    continue;
                m_LogInterval = interval;
                for (int v = 0; v < NUM_VALS; v++)
                {
                    if (!m_ValCheckBoxes[v].Checked)
                        continue;
                    List<DateTime> datevals = new List<DateTime>();
                    List<float> plotvals = new List<float>();
                    float min = float.MaxValue, max = float.MinValue;
                    DateTime dtmin = DateTime.MaxValue, dtmax = DateTime.MaxValue;
                    // First bucket boundary is one bucket width after the window start; CompVal
                    // moves it forward through the ref argument.
                    DateTime cmpdt = dtStart.AddSeconds(cmpsecs);
                    for (int i = 0; i < dtlist.Count; i++)
                    {
                        // NaN values become float.MaxValue so they reach the chart as gaps.
                        float val = float.IsNaN(reclist[i][v]) ? float.MaxValue : reclist[i][v];
                        SymmCompLogs.CompVal(val, dtlist[i], ref cmpdt, cmpsecs, ref datevals, ref plotvals, ref min, ref max, ref dtmin, ref dtmax);
                    }
                    // Guarded because an empty record list has no last timestamp to pass.
                    if (dtlist.Count > 0)
                        SymmCompLogs.CompVal(float.MaxValue, dtlist[dtlist.Count - 1], ref cmpdt, cmpsecs, ref datevals, ref plotvals, ref min, ref max, ref dtmin, ref dtmax);
                    ChartDataSeries cseries = new ChartDataSeries();
                    ChartSymbolStyle sbsty = new ChartSymbolStyle();
                    ChartLineStyle lnsty = new ChartLineStyle();
                    sbsty.Shape = SymbolShapeEnum.None;
                    cseries.SymbolStyle = sbsty;
                    cseries.Display = SeriesDisplayEnum.Show;
                    int n = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
                    // Colour follows how many series are already in the chart, wrapping around the
                    // table, so the third series drawn takes entry 2.
                    lnsty.Color = SymmCompLogs.SeriesColorTable[n % SymmCompLogs.SeriesColorTable.Length];
                    lnsty.Thickness = 2;
                    lnsty.Pattern = LinePatternEnum.Solid;
                    cseries.LineStyle = lnsty;
                    // The legend label pairs the channel with the value name, e.g. "PA3 Avg".
                    cseries.Label = "PA" + chan.ToString() + " " + ValLabels[v];
                    cseries.X.CopyDataIn(datevals.ToArray());
                    cseries.Y.CopyDataIn(plotvals.ToArray());
                    ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(cseries);
                }
            }
            // ts is negative, hence Math.Abs below: a 5-minute window gives 4 min 59 s and shows
            // seconds, a 1-hour window shows minutes, and 1 day or more shows dates only.
            TimeSpan ts = dtStart.Subtract(dtEnd.AddSeconds(-1.0));
            ch.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            if (Math.Abs(ts.TotalMinutes) < 5)
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            else if (Math.Abs(ts.TotalDays) < 1)
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            else
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
            ch.ChartArea.AxisX.AutoMajor = true;
            ch.ChartArea.AxisX.AutoMinor = false;
            ch.ChartArea.AxisX.UnitMinor = 0;
            // The X axis spans exactly the requested window, even where the data starts later or
            // ends earlier.
            ch.ChartArea.AxisX.Min = dtStart.ToOADate();
            ch.ChartArea.AxisX.Max = dtEnd.ToOADate();
            // The Y range is set before the major units are worked out, since those depend on the
            // axis limits.
            SetChartRange(ch, dtStart, dtEnd);
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
            Utils.MyRedraw(ch);
        }
        /// <summary>
        /// A fixed range from the Y-axis menu when it applies, else the data span padded by 10%.
        /// Angles may be negative, so the low end is not clamped at 0.
        /// </summary>
        private void SetChartRange(C1Chart ch, DateTime dtStart, DateTime dtEnd)
        {
            // Scans only points inside the window and skips float.MaxValue gaps, so gaps never
            // stretch the axis.
            float min = float.MaxValue, max = float.MinValue;
            for (int i = 0; i < ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count; i++)
            {
                ChartDataSeries cs = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[i];
                for (int j = 0; j < cs.Length; j++)
                {
                    // X values were stored from DateTime lists and Y values from float lists, so
                    // these casts match what FillChart put in.
                    DateTime x = (DateTime)cs.X[j];
                    float y = (float)cs.Y[j];
                    if (x >= dtStart && x <= dtEnd && y != float.MaxValue)
                    {
                        if (y < min) min = y;
                        if (y > max) max = y;
                    }
                }
            }
            // No plotted value at all: a 0 to 1 range keeps the axis valid.
            if (min == float.MaxValue)
            {
                min = 0;
                max = 1;
            }
            // A fixed range is used only when GetRangeValues accepts it; otherwise this falls
            // through to the automatic padding.
            if (!m_AxisRange.auto)
            {
                float dmin = float.MaxValue, dmax = float.MinValue;
                if (YAxisRangeMenu.GetRangeValues(m_AxisRange, min, max, ref dmin, ref dmax))
                {
                    ch.ChartArea.AxisY.SetMinMax(dmin, dmax);
                    return;
                }
            }
            float diff = max - min;
            // A flat trace still gets a span to pad.
            if (diff <= 0) diff = Math.Max(Math.Abs(max), 1.0F);
            // Pads by 10% of the span: min -10 and max 30 give -14 to 34, while a flat trace at 50
            // uses a span of 50 and gives 45 to 55.
            ch.ChartArea.AxisY.SetMinMax(min - diff * 0.1F, max + diff * 0.1F);
        }
        /// <summary>
        /// Sizes the panel and places every control around it on each paint; the chart fills the
        /// panel below the title and date label.
        /// </summary>
        private void DrawForm()
        {
            Rectangle rcDisplay = this.DisplayRectangle;
            Rectangle rcClient = this.ClientRectangle;
            // Full-size height leaves room for the zoom settings group and a 24-pixel margin below
            // the panel.
            int panelHgt = rcClient.Height - grpZoomSettings.Height - 24;
            int panelWid = rcClient.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36;
            // In fixed-size mode the configured inch size replaces both values through the ref
            // arguments.
            if (!MainForm.m_ChartSizeFull)
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref panelWid, ref panelHgt);
            // Height of the right-hand column from the channel group to the zoom buttons; in
            // full-size mode the panel is never shorter than this.
            int minHgt = grpChans.Height + 8 + grpVals.Height + 8 + label2.Height + 2 + listBox1.Height + 8 + butResetZoom.Height;
            if (MainForm.m_ChartSizeFull)
            {
                if (panelHgt < minHgt) panelHgt = minHgt;
                if (panelWid < grpZoomSettings.Width) panelWid = grpZoomSettings.Width;
            }
            panel1.Location = new Point(rcDisplay.X + 12, rcDisplay.Top + 8);
            panel1.Size = new Size(panelWid, panelHgt);
            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);
            c1Chart1.BeginUpdate();
            c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);
            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new Point(0, 0);
            // The plot area stops above the legend, which is then centred under it.
            c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2,
                                                 c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);
            c1Chart1.EndUpdate();

            grpChans.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
            grpVals.Location = new Point(grpChans.Location.X, grpChans.Location.Y + grpChans.Height + 8);
            label2.Location = new Point(grpChans.Location.X, grpVals.Location.Y + grpVals.Height + 8);
            listBox1.Location = new Point(label2.Location.X, label2.Location.Y + label2.Height + 2);
            butZoomBack.Location = new Point(listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
            butExport.Location = new Point(butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
            butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2, butExport.Location.Y + butExport.Height + 8);
            // The print button appears only when MainForm.m_InHouse is set.
            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
                butPrint.Location = new Point(butResetZoom.Location.X, butCapture.Location.Y + butCapture.Height + 8);
            grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - grpZoomSettings.Width) / 2, panel1.Location.Y + panel1.Height + 8);
        }
        #endregion

        #region Zoom
        private void RefreshZoomButtons()
        {
            // Forward needs an entry after the current one, Reset needs any history beyond entry
            // 0, and Back needs to be past entry 0.
            butZoomForward.Enabled = (ZoomIdx < (ZoomList.Count - 1));
            butResetZoom.Enabled = (ZoomList.Count > 1);
            butZoomBack.Enabled = (ZoomIdx > 0);
        }
        /// <summary>
        /// Entry 0 is always the unzoomed view. Setting an entry drops the forward history.
        /// </summary>
        private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
        {
            ZoomIdx = idx;
            // An index past the end appends; otherwise the entry is overwritten and everything
            // after it is removed.
            if (ZoomIdx >= ZoomList.Count)
            {
                ZoomLoc zitem = new ZoomLoc();
                zitem.start = dtstart;
                zitem.end = dtend;
                ZoomList.Add(zitem);
            }
            else
            {
                ZoomList[ZoomIdx].start = dtstart;
                ZoomList[ZoomIdx].end = dtend;
                // With 4 entries and ZoomIdx 1, i = 2 and entries 2 and 3 are removed, so stepping
                // forward after a new zoom is no longer possible.
                int i = ZoomList.Count - ZoomIdx - 1;
                if (i > 0)
                    ZoomList.RemoveRange(ZoomIdx + 1, i);
            }
            m_ZoomStart = dtstart;
            m_ZoomEnd = dtend;
            RefreshZoomButtons();
        }
        /// <summary>
        /// Callers check the bounds before stepping; ZoomList is indexed without a range check
        /// here.
        /// </summary>
        private void ZoomStep(int step)
        {
            ZoomIdx += step;
            // An unzoomed entry or full-range view uses the stored times as they are; otherwise
            // the stored time of day and length are moved onto the selected day, so 10:00 to 12:00
            // becomes 10:00 to 12:00 of that day.
            if (Convert.ToString(listBox1.SelectedItem) == MainForm.FULL_RANGE || ZoomList[ZoomIdx].start == DateTime.MinValue)
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                m_ZoomStart = Convert.ToDateTime(listBox1.SelectedItem).Date.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start));
            }
            RefreshZoomButtons();
            FillChart();
        }
        private void butZoomBack_Click(object sender, System.EventArgs e)
        {
            if (ZoomIdx == 0) return;
            ZoomStep(-1);
        }
        private void butZoomForward_Click(object sender, System.EventArgs e)
        {
            if ((ZoomIdx + 1) >= ZoomList.Count) return;
            ZoomStep(1);
        }
        private void butResetZoom_Click(object sender, System.EventArgs e)
        {
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            FillChart();
        }
        /// <summary>
        /// Equal start and end pass this check, and FillChart then draws an empty chart because its
        /// window is empty.
        /// </summary>
        private void butSetZoom_Click(object sender, System.EventArgs e)
        {
            if (dtZoomStart.Value > dtZoomEnd.Value)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            ZoomAdd(dtZoomStart.Value, dtZoomEnd.Value);
        }
        private void butSetAll_Click(object sender, System.EventArgs e)
        {
            if (dtZoomStart.Value > dtZoomEnd.Value)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            // The window goes to MainForm.ZoomSetAll instead of only this chart's history.
            MainForm.Get().ZoomSetAll(dtZoomStart.Value, dtZoomEnd.Value);
        }
        /// <summary>
        /// Keeps x between the left and right edges of the plot area so a drag outside the plot
        /// still maps to a date.
        /// </summary>
        private int ClampToPlot(int x)
        {
            int xstart = c1Chart1.ChartArea.PlotArea.Location.X;
            int xend = xstart + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (x < xstart) return xstart;
            if (x > xend) return xend;
            return x;
        }
        /// <summary>
        /// Returns false with no series loaded or when the chart cannot map the pixel; otherwise
        /// converts the OLE automation date to a DateTime.
        /// </summary>
        private bool ChartXToDate(int x, ref DateTime dt)
        {
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) return false;
            double xdata = 0, ydata = 0;
            if (!c1Chart1.ChartGroups[0].CoordToDataCoord(x, 0, ref xdata, ref ydata)) return false;
            dt = DateTime.FromOADate(xdata);
            return true;
        }
        /// <summary>
        /// Annotations get the first chance at the click; if they take it, the chart size items are
        /// appended to the context menu.
        /// </summary>
        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
                return;
            }
            // A right click is passed to the Y range menu, and any other non-left button is
            // ignored.
            if (e.Button == MouseButtons.Right && m_YAxisRangeMenu.MouseDown(sender, e) == true) return;
            if (e.Button != MouseButtons.Left) return;
            // A negative plot width means the chart has not been laid out yet.
            if (c1Chart1.ChartArea.PlotArea.Size.Width < 0) return;
            int xcoord = ClampToPlot(e.X);
            if (!ChartXToDate(xcoord, ref m_ZoomStartt)) return;
            m_ZoomActive = true;
            m_ZoomStartX = m_ZoomEndX = xcoord;
        }
        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseMove(e)) return;
            if (m_ZoomActive)
            {
                // The button was released outside a MouseUp this control saw, so the drag is
                // dropped.
                if (e.Button != MouseButtons.Left) m_ZoomActive = false;
                else
                {
                    m_ZoomEndX = ClampToPlot(e.X);
                    // Invalidating makes PaintPlotArea redraw the rectangle at the new end.
                    c1Chart1.Invalidate();
                }
                return;
            }
            Cursor cvar = this.Cursor;
            if (m_c1Chart1Annot.AnnotCursor(e, ref cvar))
                this.Cursor = cvar;
        }
        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseUp(e)) return;
            if (!m_ZoomActive) return;
            m_ZoomActive = false;
            DateTime dstart = m_ZoomStartt;
            DateTime dend = DateTime.MinValue;
            if (!ChartXToDate(ClampToPlot(e.X), ref dend)) return;
            // A right-to-left drag is swapped so the window always runs forward.
            if (dstart >= dend)
            {
                DateTime tmp = dstart;
                dstart = dend;
                dend = tmp;
            }
            // A drag only zooms when it spans more than five log intervals.
            if ((dend.Subtract(dstart).TotalSeconds / m_LogInterval) > 5)
            {
                ZoomIdx++;
                ZoomSet(ZoomIdx, dstart, dend);
            }
            // Runs even when no zoom is added; with m_ZoomActive cleared the redraw has no rubber
            // band.
            FillChart();
        }
        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
            if (!m_ZoomActive) return;
            Pen p1 = new Pen(Color.DarkGray);
            p1.Width = 2.0F;
            // The rectangle covers the full plot height between the two drag positions, whichever
            // is left.
            Rectangle r = new Rectangle(Math.Min(m_ZoomStartX, m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Location.Y,
                                        Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p1, r);
        }
        #endregion

        #region User Interface
        /// <summary>
        /// ResizeChart is the dialog's redraw callback and turns full-size mode off; the menu is
        /// emptied afterwards so the items added on right click do not pile up.
        /// </summary>
        private void Size_Click(object sender, EventArgs e)
        {
            new ChartSizeDialog { m_ChartSizeDef = MainForm.m_ChartSizeDef, m_RedrawChartFunc = new RedrawChart(ResizeChart) }.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }
        private void FullScreen_Click(object sender, EventArgs e)
        {
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }
        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }
        /// <summary>
        /// The size items are rebuilt on every right click because Size_Click and FullScreen_Click
        /// clear the menu.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
            }
        }
        /// <summary>
        /// Gap points show the time and label with no value.
        /// </summary>
        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (e.PointIndex >= 0)
            {
                ChartDataSeries s = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                string meg = Convert.ToDateTime((object)s.X[e.PointIndex]).ToString("MMM dd, yy HH:mm:ss");
                meg += "\r\n" + s.Label + " : ";
                float val = Convert.ToSingle((object)s.Y[e.PointIndex]);
                if (val != float.MaxValue)
                    meg += val.ToString("0.0") + " deg";
                e.TooltipText = meg;
                m_c1Chart1Annot.SetLastToolTip(e, meg, 0, s);
            }
        }
        /// <summary>
        /// Clicks outside the plot area are ignored; inside, the event log view is moved to the
        /// clicked time.
        /// </summary>
        private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int xstart = c1Chart1.ChartArea.PlotArea.Location.X;
            int xend = xstart + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (e.X < xstart || e.X > xend) return;
            DateTime dt = DateTime.MinValue;
            if (ChartXToDate(e.X, ref dt))
                MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
        }
        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }
        private void AnnotEdit_KeyDown(object sender, KeyEventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
        }
        private void AnnotEdit_Leave(object sender, EventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
        }
        private void AnnotEdit_TextChanged(object sender, EventArgs e)
        {
            m_c1Chart1Annot.Annot_TextChanged(sender, e);
        }
        /// <summary>
        /// Shared by the channel and value boxes; FillChart returns early while m_SkipFill is set.
        /// </summary>
        private void Chan_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }
        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listBox1.SelectedIndex == -1) return;
            if (Convert.ToString(listBox1.SelectedItem) == MainForm.FULL_RANGE)
            {
                if (m_ZoomStart != DateTime.MinValue)
                    ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            }
            else if (m_ZoomStart != DateTime.MinValue)
            {
                TimeSpan ts = m_ZoomEnd.Subtract(m_ZoomStart);
                m_ZoomStart = Convert.ToDateTime(listBox1.SelectedItem).Date.Add(m_ZoomStart.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(ts);
            }
            FillChart();
        }
        /// <summary>
        /// Layout happens on every paint, and Resize and Scroll only invalidate, so all moves go
        /// through DrawForm.
        /// </summary>
        private void PhaseAngle_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }
        private void PhaseAngle_Resize(object sender, EventArgs e)
        {
            Invalidate(true);
        }
        private void PhaseAngle_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate(true);
        }
        /// <summary>
        /// The whole panel, title and date label included, is copied into a 32-bit bitmap and saved
        /// in the chosen way.
        /// </summary>
        private void butCapture_Click(object sender, PictureButton.PictureButtonEventArgs e)
        {
            Bitmap nb = new Bitmap(panel1.Width, panel1.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, nb, new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(nb, e.SavingType);
        }
        private void butCapture_SaveTypeChanged(object sender, PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }
        #endregion

        #region Export and Print
        /// <summary>
        /// Registry.GetValue returns null when the key is missing, which gives an empty path.
        /// </summary>
        private string GetExportFPath()
        {
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "PhaseAngleExportFile", "") == null) return "";
            return (string)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "PhaseAngleExportFile", "");
        }
        /// <summary>
        /// One row per record of the first checked channel in the zoom window, uncompressed.
        /// </summary>
        private void ExportData()
        {
            DateTime dtStart = DateTime.MinValue, dtEnd = DateTime.MaxValue;
            GetZoomStartEnd(ref dtStart, ref dtEnd);
            List<ExportStatusDialog.XLSListEntry>[] xle = new List<ExportStatusDialog.XLSListEntry>[1];
            xle[0] = new List<ExportStatusDialog.XLSListEntry>();
            List<string> collbl = new List<string>();
            collbl.Add("Date/Time");
            // Stays null until a checked channel reads successfully; that channel's timestamps
            // become the export rows.
            List<DateTime> rowdates = null;
            List<List<float[]>> recs = new List<List<float[]>>();
            List<int> validx = new List<int>();
            for (int chan = 1; chan <= NUM_CHANS; chan++)
            {
                if (!m_ChanCheckBoxes[chan - 1].Checked)
                    continue;
                List<DateTime> dtlist = new List<DateTime>();
                List<float[]> reclist = new List<float[]>();
                if (THD.ReadLogFile(GetChanFileBase(chan), NUM_VALS, dtStart, dtEnd, dtlist, reclist) < 0)
                    continue;
                if (rowdates == null)
                    rowdates = dtlist;
                for (int v = 0; v < NUM_VALS; v++)
                {
                    if (!m_ValCheckBoxes[v].Checked)
                        continue;
                    collbl.Add("PA" + chan.ToString() + " " + ValLabels[v]);
                    // The same record list is added once per checked value, and validx records
                    // which float that column takes.
                    recs.Add(reclist);
                    validx.Add(v);
                }
            }
            // Also shown when channels are checked but every value box is cleared, since no column
            // was added.
            if (rowdates == null || recs.Count == 0)
            {
                MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            for (int i = 0; i < rowdates.Count; i++)
            {
                ExportStatusDialog.XLSListEntry e1 = new ExportStatusDialog.XLSListEntry();
                e1.dt = rowdates[i];
                e1.vals = new double[recs.Count];
                for (int j = 0; j < recs.Count; j++)
                    e1.vals[j] = (i < recs[j].Count) ? recs[j][i][validx[j]] : float.MaxValue;
                xle[0].Add(e1);
            }
            ExportStatusDialog sdlg = new ExportStatusDialog();
            sdlg.m_SiteID = MainForm.m_SiteID;
            sdlg.ExportFile(m_ExportFile, collbl.ToArray(), xle);
            sdlg.ShowDialog();
        }
        /// <summary>
        /// Exports only when AskExportFile returns true; it may change m_ExportFile through the ref
        /// argument.
        /// </summary>
        private void butExport_Click(object sender, EventArgs e)
        {
            if (THD.AskExportFile(ref m_ExportFile, "PhaseAngleExportFile"))
                ExportData();
        }
        private void PrintChart_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }
        /// <summary>
        /// Builds a print page: settings dialog, then an off-screen chart the size of the report
        /// area drawn for the current window, then a preview.
        /// </summary>
        private void butPrint_Click(object sender, EventArgs e)
        {
            PrintSetupDialog pdlg = new PrintSetupDialog();
            pdlg.m_PrintSetupReg = m_PrintSetupReg;
            pdlg.m_EnablePhaseSeq = false;
            pdlg.m_EnableVoltAngle = false;
            pdlg.m_SiteInfo = MainForm.m_SiteInfo;
            pdlg.m_EnableSelect = true;
            pdlg.SetCommentTable(SelectComment.COMMENT_TABLE_ID.NONE);
            pdlg.ShowDialog();
            // Cancelling leaves the site info and print settings as they were.
            if (pdlg.m_Canceled) return;
            MainForm.m_SiteInfo.WriteSiteInfo();
            pdlg.Dispose();
            PrintPreview pp = new PrintPreview();
            pp.m_fpath = "Phase_Angle_Logs_.pdf";
            C1PrintDocument pd = pp.GetPrintDocument();

            DateTime dtStart = DateTime.MinValue, dtEnd = DateTime.MaxValue;
            GetZoomStartEnd(ref dtStart, ref dtEnd);
            double wd, ht;
            THD.StartReport(pd, m_PrintSetupReg, out wd, out ht);
            m_PrintChart = new C1Chart();
            m_PrintChart.Paint += new PaintEventHandler(PrintChart_Paint);
            // The report area size from StartReport sets the chart size, so the image fits the
            // page.
            m_PrintChart.Size = new Size((int)wd, (int)ht);
            m_PrintChart.ChartArea.Location = new Point(5, 5);
            m_PrintChart.Legend.Visible = true;
            m_PrintChart.Legend.Compass = CompassEnum.South;
            m_PrintChart.BackColor = Color.White;
            m_PrintChart.ChartArea.AxisY.GridMajor.Visible = true;
            m_PrintChart.ChartArea.AxisX.GridMajor.Visible = true;
            m_PrintChart.ChartArea.AxisX.Text = "Time";
            m_PrintChart.ChartArea.AxisY.Text = "Degrees";
            FillChart(m_PrintChart, dtStart, dtEnd);
            // Printed lines are drawn at width 1 instead of the screen's 2.
            for (int i = 0; i < m_PrintChart.ChartGroups[0].ChartData.SeriesList.Count; i++)
                m_PrintChart.ChartGroups[0].ChartData.SeriesList[i].LineStyle.Thickness = 1;
            m_c1Chart1Annot.RefreshLabels(m_PrintChart);
            Utils.MyRedraw(m_PrintChart);
            THD.EndReport(pd, "Phase Angle", dtStart, dtEnd, m_PrintSetupReg, m_PrintChart.GetImage());

            pp.ShowDialog();
            // Print settings are saved only after the preview closes.
            m_PrintSetupReg.WriteRegVals();
            pd.Dispose();
            pp.Dispose();
            m_PrintChart.Dispose();
            GC.Collect();
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Besides the designer layout, this creates the nine channel boxes in code and wires them
        /// to Chan_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.labDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpChans = new System.Windows.Forms.GroupBox();
            this.grpVals = new System.Windows.Forms.GroupBox();
            this.chkMin = new System.Windows.Forms.CheckBox();
            this.chkMax = new System.Windows.Forms.CheckBox();
            this.chkAvg = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.butResetZoom = new System.Windows.Forms.Button();
            this.butExport = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.butCapture = new CalreRen.PictureButton();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.grpChans.SuspendLayout();
            this.grpVals.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(8, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(588, 403);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Location = new System.Drawing.Point(505, 5);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit.TabIndex = 75;
            this.AnnotEdit.Visible = false;
            this.AnnotEdit.WordWrap = false;
            this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
            this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
            this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Location = new System.Drawing.Point(8, 61);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.Size = new System.Drawing.Size(560, 334);
            this.c1Chart1.TabIndex = 28;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_Paint);
            this.c1Chart1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDoubleClick);
            this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
            this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
            this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
            // 
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Location = new System.Drawing.Point(197, 42);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(76, 13);
            this.labDate.TabIndex = 27;
            this.labDate.Text = "StartEndDates";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(126, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(207, 37);
            this.label1.TabIndex = 26;
            this.label1.Text = "Phase Angle";
            // 
            // grpChans
            // 
            this.grpChans.Location = new System.Drawing.Point(605, 3);
            this.grpChans.Name = "grpChans";
            this.grpChans.Size = new System.Drawing.Size(110, 202);
            this.grpChans.TabIndex = 60;
            this.grpChans.TabStop = false;
            this.grpChans.Text = "Channels:";
            // 
            // grpVals
            // 
            this.grpVals.Controls.Add(this.chkMin);
            this.grpVals.Controls.Add(this.chkMax);
            this.grpVals.Controls.Add(this.chkAvg);
            this.grpVals.Location = new System.Drawing.Point(605, 213);
            this.grpVals.Name = "grpVals";
            this.grpVals.Size = new System.Drawing.Size(110, 82);
            this.grpVals.TabIndex = 61;
            this.grpVals.TabStop = false;
            this.grpVals.Text = "Values:";
            // 
            // chkMin
            // 
            this.chkMin.AutoSize = true;
            this.chkMin.Location = new System.Drawing.Point(8, 18);
            this.chkMin.Name = "chkMin";
            this.chkMin.Size = new System.Drawing.Size(43, 17);
            this.chkMin.TabIndex = 0;
            this.chkMin.Text = "Min";
            this.chkMin.UseVisualStyleBackColor = true;
            this.chkMin.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkMax
            // 
            this.chkMax.AutoSize = true;
            this.chkMax.Location = new System.Drawing.Point(8, 38);
            this.chkMax.Name = "chkMax";
            this.chkMax.Size = new System.Drawing.Size(46, 17);
            this.chkMax.TabIndex = 1;
            this.chkMax.Text = "Max";
            this.chkMax.UseVisualStyleBackColor = true;
            this.chkMax.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkAvg
            // 
            this.chkAvg.AutoSize = true;
            this.chkAvg.Location = new System.Drawing.Point(8, 58);
            this.chkAvg.Name = "chkAvg";
            this.chkAvg.Size = new System.Drawing.Size(45, 17);
            this.chkAvg.TabIndex = 2;
            this.chkAvg.Text = "Avg";
            this.chkAvg.UseVisualStyleBackColor = true;
            this.chkAvg.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(605, 300);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 62;
            this.label2.Text = "Date:";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(605, 315);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(107, 69);
            this.listBox1.TabIndex = 63;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(698, 390);
            this.butZoomForward.Name = "butZoomForward";
            this.butZoomForward.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward.TabIndex = 24;
            this.butZoomForward.Text = ">";
            this.butZoomForward.UseVisualStyleBackColor = true;
            this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
            // 
            // butZoomBack
            // 
            this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack.Location = new System.Drawing.Point(606, 390);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.TabIndex = 23;
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
            // 
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(623, 390);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.TabIndex = 22;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(623, 420);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(75, 23);
            this.butExport.TabIndex = 68;
            this.butExport.Text = "Export...";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(623, 490);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 67;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butCapture
            // 
            this.butCapture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.butCapture.ButtonDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butCapture.ButtonImage = global::SiteAnalyzer.Properties.Resources.j0441489;
            this.butCapture.ButtonScalling = new System.Drawing.Size(24, 24);
            this.butCapture.ButtonText = "Capture";
            this.butCapture.Dock = System.Windows.Forms.DockStyle.None;
            this.butCapture.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.butCapture.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.butCapture.LastFileName = "";
            this.butCapture.Location = new System.Drawing.Point(637, 450);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 28;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(197, 413);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 68);
            this.grpZoomSettings.TabIndex = 64;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Zoom Settings";
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(173, 40);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 5;
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(173, 14);
            this.butSetZoom.Name = "butSetZoom";
            this.butSetZoom.Size = new System.Drawing.Size(35, 23);
            this.butSetZoom.TabIndex = 4;
            this.butSetZoom.Text = "Set";
            this.butSetZoom.UseVisualStyleBackColor = true;
            this.butSetZoom.Click += new System.EventHandler(this.butSetZoom_Click);
            // 
            // labZoomEnd
            // 
            this.labZoomEnd.AutoSize = true;
            this.labZoomEnd.Location = new System.Drawing.Point(7, 43);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 3;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(4, 20);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 2;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(36, 40);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 1;
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(36, 17);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 0;
            // 
            // PhaseAngle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(868, 524);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.butResetZoom);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.grpVals);
            this.Controls.Add(this.grpChans);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PhaseAngle";
            this.Text = "Phase Angle";
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.PhaseAngle_Scroll);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PhaseAngle_Paint);
            this.Resize += new System.EventHandler(this.PhaseAngle_Resize);
            // The nine channel boxes, PA1 to PA9, one per log file.
            for (int i = 0; i < NUM_CHANS; i++)
            {
                this.m_ChanCheckBoxes[i] = new System.Windows.Forms.CheckBox();
                this.m_ChanCheckBoxes[i].AutoSize = true;
                this.m_ChanCheckBoxes[i].Location = new System.Drawing.Point(8, 18 + 20 * i);
                this.m_ChanCheckBoxes[i].Name = "chkPA" + (i + 1).ToString();
                this.m_ChanCheckBoxes[i].Text = "PA" + (i + 1).ToString();
                this.m_ChanCheckBoxes[i].UseVisualStyleBackColor = true;
                this.m_ChanCheckBoxes[i].CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
                this.grpChans.Controls.Add(this.m_ChanCheckBoxes[i]);
            }
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.grpChans.ResumeLayout(false);
            this.grpChans.PerformLayout();
            this.grpVals.ResumeLayout(false);
            this.grpVals.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// One zoom history entry; start == DateTime.MinValue marks the unzoomed view kept at index
        /// 0.
        /// </summary>
        private class ZoomLoc
        {
            public DateTime start;
            public DateTime end;
        }
        #endregion
    }
}
