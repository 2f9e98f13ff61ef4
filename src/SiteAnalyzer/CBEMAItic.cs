/*
 * Plots power-quality events from the shared event-log table on a chart of duration against
 * percent of nominal, with red tolerance bands for one of four selectable curves. UpdateDataView
 * turns a ChartCfg (date range, channels, chart type, zoom, options) into a row filter on a
 * DataView. FillChart then converts each row into a point and groups the points into per-channel
 * series, recording in m_PtLookup which view row each point came from so tooltips and
 * double-clicks can find the event. The parameterless FillChart collects the form's checkboxes,
 * pickers and zoom history into a ChartCfg, and it defers the work while m_InitFlag is set. The
 * same fill path also serves the clipboard capture, the printed or PDF report built by
 * RenderReport, and the script-driven image and PDF export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.C1Preview;

namespace SiteAnalyzer
{
    public class CBEMAItic : Form
    {
        ////////////////////////////////////////////////////////////

        System.Data.DataTable EVTTable;
        System.Data.DataView EVTDataView;

        /// <summary>
        /// These are the full-range axis limits used when no zoom is set. Duration is in seconds on
        /// a logarithmic X axis, so its minimum must stay above zero. ZoomGet and
        /// ValidateZoomSettings check against the same limits.
        /// </summary>
        const float CHART_MIN_DUR = 0.000001f;    //uS
        const float CHART_MAX_DUR = 100;          //sec
        const float CHART_MIN_PN = 0f;            //% 
        const float CHART_MAX_PN = 500f;          //%


        /// <summary>
        /// This is the drag-to-zoom state. The flag is set on a left mouse-down inside the plot
        /// area and cleared on mouse-up or when the button is found released. The four pixel
        /// coordinates are clamped to the plot area and drawn as a rectangle by
        /// c1Chart1_PaintPlotArea.
        /// </summary>
        bool m_ZoomActive;
        int m_ZoomStartX;
        int m_ZoomStartY;
        int m_ZoomEndX;
        int m_ZoomEndY;
        /// <summary>
        /// This is set by every call to the parameterless FillChart and cleared only when the fill
        /// actually proceeds. A fill suppressed by m_InitFlag is therefore remembered, and
        /// CBEMAItic_Activated runs it later.
        /// </summary>
        bool m_FillRequest;
        Annotations m_c1Chart1Annot;

        PrintSetupReg m_PrintSetupReg;
        /// <summary>
        /// This is the position in ZoomList of the zoom now shown. The back, forward and reset
        /// buttons enable themselves from it in RefreshZoomButtons.
        /// </summary>
        int ZoomIdx;
        /// <summary>
        /// While this is true, FillChart only records a request. NewSite sets it so that control
        /// changes made during the reset do not refill the chart from half-reset state.
        /// </summary>
        bool m_InitFlag;

        /// <summary>
        /// These are the committed zoom bounds: duration in seconds and percent of nominal.
        /// float.MinValue and float.MaxValue are sentinels meaning "full range", and FillChart
        /// replaces them with the CHART_ constants. The fields ending in t hold the data
        /// coordinates captured at mouse-down, so an abandoned drag never alters the committed
        /// zoom.
        /// </summary>
        float m_ZoomStartD = float.MinValue;
        float m_ZoomStartDt = float.MinValue;
        float m_ZoomEndD = float.MaxValue;
        float m_ZoomStartPN = float.MinValue;
        float m_ZoomStartPNt = float.MinValue;
        float m_ZoomEndPN = float.MaxValue;

        /// <summary>
        /// This array is indexed by MainForm.VCHAN value, and channel number n in the event table
        /// is element n-1. FillChart, butPrint_Click and SetupCharts rely on that offset.
        /// </summary>
        CheckBox[] m_VChanCheckBoxes = new CheckBox[10];
        /// <summary>
        /// This is the zoom history. Entry 0 is the base view, and ZoomSet trims entries after the
        /// current index whenever a new zoom is recorded.
        /// </summary>
        List<ZoomLoc> ZoomList = new List<ZoomLoc>();
        /// <summary>
        /// There is one list per series. Element k holds the view row index of point k, so
        /// c1Chart1_ShowTooltip and c1Chart1_MouseDoubleClick can go from a chart point back to the
        /// event row.
        /// </summary>
        List<int>[] m_PtLookup = new List<int>[10];

        private System.ComponentModel.IContainer components;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Button butResetZoom;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkChan10;
        private System.Windows.Forms.CheckBox chkChan9;
        private System.Windows.Forms.CheckBox chkChan8;
        private System.Windows.Forms.CheckBox chkChan7;
        private System.Windows.Forms.CheckBox chkChan6;
        private System.Windows.Forms.CheckBox chkChan5;
        private System.Windows.Forms.CheckBox chkChan4;
        private System.Windows.Forms.CheckBox chkChan3;
        private System.Windows.Forms.CheckBox chkChan2;
        private System.Windows.Forms.CheckBox chkChan1;
        private System.Windows.Forms.Button butZoomBack;
        private System.Windows.Forms.Button butZoomForward;
        private CalreRen.PictureButton butCapture;
        private System.Windows.Forms.GroupBox grpZoomSettings;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;
        private System.Windows.Forms.CheckBox chkDateTimeFilter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label labDate;
        private System.Windows.Forms.CheckBox chkColorCoded;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.TextBox AnnotEdit;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Label labChartType;
        private System.Windows.Forms.ComboBox cmbChartType;
        private System.Windows.Forms.CheckBox chkFilterSags;


        ////////////////////////////////////////////////////////////
        public bool EventActive(int evid)
        {
            int dvcnt = EVTDataView.Count;
            for (int i = 0; i < dvcnt; ++i)
            {
                if (Convert.ToInt32(EVTDataView[i]["EventID"]) == evid) return true;
            }
            return false;
        }
        ////////////////////////////////////////////////////////////

        bool m_FilterSybCycSags = false;
        /// <summary>
        /// ScriptGenImage sets this and the two sizes (in inches) so that DrawForm sizes the panel
        /// to a requested image size. It clears the flag again when the image has been written or
        /// the user cancels.
        /// </summary>
        bool m_ChartSizeImage;
        float m_ChartSizeHoriz;
        float m_ChartSizeVert;


        /// <summary>
        /// Lays out every control by hand, because the form uses no anchoring. The panel holding
        /// the title, date and chart is placed first, and the right-hand column and bottom strip
        /// are positioned relative to it. It runs on every Paint, so any size change is picked up
        /// by invalidating the form.
        /// </summary>
        private void DrawForm()
        {
            System.Drawing.Rectangle frmdispwnd = this.DisplayRectangle;
            System.Drawing.Rectangle rc = this.ClientRectangle;
            // The default panel size is the client area less the right column and the bottom
            // strip. With the designer sizes, 831 − 128 − 36 = 667 px wide and 596 − 90 − 24 = 482
            // px tall.
            int wndheight = rc.Height - grpZoomSettings.Height - 24;
            int wndwidth = rc.Width - groupBox1.Width - 36;
            // A script image size takes priority over the user's chart size. Otherwise a fixed
            // size from MainForm.m_ChartSizeDef is used unless full-size mode is on; either way
            // the inches are converted to pixels by ChartSizeDialog.InchToPixels.
            if (m_ChartSizeImage)
            {
                ChartSizeDialog.InchToPixels(m_ChartSizeHoriz, m_ChartSizeVert, MainForm.m_ChartSizeDef, ref wndwidth, ref wndheight);
            }
            else if (!MainForm.m_ChartSizeFull)
            {
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref wndwidth, ref wndheight);
            }

            // The height must fit the channel group, the zoom buttons and the capture button
            // stacked in the right column. With the designer sizes that is 162 + 23 + 16 + 8 + 31
            // = 240 px. The 240 px height and 400 px width minimums apply only in full-size mode;
            // inch-based sizes are used as given.
            int minheight = groupBox1.Height + butResetZoom.Height + 16 + 8 + butCapture.Height;
            if (MainForm.m_ChartSizeFull && !m_ChartSizeImage)
            {
                if (wndheight < minheight) wndheight = minheight;
                if (wndwidth < 400) wndwidth = 400;

            }

            panel1.Location = new Point(frmdispwnd.X + 12, frmdispwnd.Top + 8);
            panel1.Size = new Size(wndwidth, wndheight);

 
            // The title and date labels are centred horizontally in the panel and stacked 8 px
            // apart.
            labTitle.Location = new Point((panel1.Width - labTitle.Width) / 2, 8);

            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, labTitle.Location.Y + labTitle.Height + 8);

            // The chart takes all the panel height left below the date label, less 2 px so the
            // panel border stays visible.
            c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);

            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new System.Drawing.Point(0, 0);
            // The chart area is shortened by the legend height plus 8 px so the horizontal legend
            // can sit centred underneath it.
            c1Chart1.ChartArea.Size = new System.Drawing.Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Compass = CompassEnum.South;
            c1Chart1.Legend.Orientation = LegendOrientationEnum.Horizontal;
            c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width)/2, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);


            // The right-hand column starts 12 px to the right of the panel. The sag filter
            // checkbox, the zoom button row, the capture button and the optional print button each
            // go below the previous control.
            groupBox1.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);

            chkFilterSags.Location = new Point(groupBox1.Location.X, groupBox1.Location.Y + groupBox1.Height + 12);

            butZoomBack.Location = new Point(groupBox1.Location.X, chkFilterSags.Location.Y + chkFilterSags.Height + 12);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Size.Width, butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Size.Width, butZoomBack.Location.Y);
            butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2, butResetZoom.Location.Y + butResetZoom.Height + 8);
            // The print button is shown and placed only when MainForm.m_InHouse is set.
            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse) butPrint.Location = new Point(butResetZoom.Location.X, butCapture.Location.Y + butCapture.Height + 8);

            // botsecwd is the combined width of the chart-type label, combo box and date-range
            // group. It is used to centre that row under the chart, just below the panel.
            int botsecwd = labChartType.Width + cmbChartType.Width + 12 + grpZoomSettings.Width;
            labChartType.Location = new Point(panel1.Location.X + (c1Chart1.Width - botsecwd) / 2, panel1.Location.Y + panel1.Height + 8);
            cmbChartType.Location = new Point(labChartType.Location.X + labChartType.Width, labChartType.Location.Y);

            grpZoomSettings.Location = new Point(cmbChartType.Location.X + cmbChartType.Width + 12, panel1.Location.Y + panel1.Height + 8);
        }
        ////////////////////////////////////////////////////////////
        
        public CBEMAItic()
        {
            InitializeComponent();

            EVTTable = MainForm.GetDataTable("EventLogTable");
            EVTDataView = new System.Data.DataView(EVTTable);

            ConfigChart(c1Chart1);

            m_PrintSetupReg = new PrintSetupReg("CBEMAItic");
            m_PrintSetupReg.ReadRegVals();

            // The annotation helper takes over mouse, paint and text-edit handling on c1Chart1.
            // EventActive lets it check an event against the chart's current filter, and the ruler
            // is switched off for this chart.
            m_c1Chart1Annot = new Annotations(c1Chart1, false, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetEventActiveFunc(EventActive);

            m_c1Chart1Annot.EnableRuler(false);

            // Each VCHAN value selects the designer checkbox for that channel. Because array
            // element i stands for channel i+1, this mapping decides which box filters which
            // ChanNum.
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L1TOL2] = chkChan1;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L2TOL3] = chkChan2;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L3TOL1] = chkChan3;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L1TON] = chkChan4;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L2TON] = chkChan5;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L3TON] = chkChan6;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L1TOG] = chkChan7;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L2TOG] = chkChan8;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.L3TOG] = chkChan9;
            m_VChanCheckBoxes[(int)MainForm.VCHAN.NTOG] = chkChan10;



            System.Drawing.Font chartfont = new Font("Verdana", 8, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = chartfont;
            c1Chart1.ChartArea.AxisX.ForeColor = System.Drawing.Color.Black;
            c1Chart1.ChartArea.AxisY.Font = chartfont;
            c1Chart1.ChartArea.AxisY.ForeColor = System.Drawing.Color.Black;

            cmbChartType.SelectedIndex = 0;
        }

        /// <summary>
        /// Reloads saved annotations for this chart's ID. It always returns true.
        /// </summary>
        public bool Import()
        {
            m_c1Chart1Annot.Load(AnnotationFile.ChartID.CBEMA);
            return true;
        }

        /// <summary>
        /// Resets the form for a newly loaded site: the zoom history goes back to a single
        /// full-range entry, the date filter is switched off and the stored date range is cleared
        /// to its sentinels.
        /// </summary>
        public void NewSite()
        {
            c1Chart1.DataSource = null;
            // Unchecking chkDateTimeFilter below raises its CheckedChanged handler, which calls
            // FillChart. With this flag set, that call only sets m_FillRequest.
            m_InitFlag = true;
            ZoomSet(0, float.MinValue, float.MaxValue, float.MinValue, float.MaxValue);
            // The stored range goes back to MinValue/MaxValue after the checkbox changes, so the
            // deferred fill reseeds it from the event log.
            chkDateTimeFilter.Checked = false;
            m_dtStart = DateTime.MinValue;
            m_dtEnd = DateTime.MaxValue;
            // m_FillRequest stays set after this, so the next Activated event performs the
            // deferred fill with the new site's data.
            m_InitFlag = false;
        }

        /// <summary>
        /// Builds the RowFilter and Sort for a view from a ChartCfg. Only the four event types the
        /// chart can plot are kept. A date clause is added only when both ends of the range are
        /// real values.
        /// </summary>
        private void UpdateDataView(DataView dv, ChartCfg chartcfg)
        {
            string filter = "(EventType = 'Transient' OR EventType = 'HF Transient' OR EventType = 'RMS Sag' OR EventType = 'RMS Surge')";
            if (chartcfg.dtstart != DateTime.MinValue && chartcfg.dtend != DateTime.MaxValue)
            {
                filter = filter + " AND (TimeStamp >= #" + chartcfg.dtstart.ToString() + "# AND TimeStamp <= #" + chartcfg.dtend.ToString() + "#)";
            }

            // The filter excludes each channel that is missing from the list. For example, a list
            // of {1, 2} appends "ChanNum <> 3" through "ChanNum <> 10". An empty list excludes all
            // ten channels.
            for (int i = 0; i < 10; ++i)
            {
                if (!chartcfg.channellist.Contains(i + 1))
                {
                    int chan = i + 1;
                    filter = filter + " AND ChanNum <> " + chan.ToString();
                }
            }

            // Rows are sorted ascending by timestamp. The row indices that FillChart stores in
            // m_PtLookup are positions in this sorted, filtered order.
            dv.Sort = "TimeStamp ASC";
            dv.RowFilter = filter;
        }

        /// <summary>
        /// Rebuilds the chart's alarm zones. A green band from 99 to 101 percent marks nominal. Red
        /// polygons for the lower and upper limits come from the LimitPts table of the selected
        /// chart type.
        /// </summary>
        private void DrawRanges(C1.Win.C1Chart.C1Chart ch, ChartCfg chartcfg)
        {
            AlarmZonesCollection zones = ch.ChartArea.PlotArea.AlarmZones;
            zones.Clear();

            AlarmZone zone = zones.AddNewZone();
            zone.Name = "Test";
            zone.BackColor = Color.Green;
            zone.ForeColor = Color.Green;
            zone.Shape = AlarmZoneShapeEnum.Rectangle;
            zone.UpperExtent = 101;
            zone.LowerExtent = 99;
            zone.FarExtent = 100;
            zone.NearExtent = 0;
            zone.Visible = true;

            zone = zones.AddNewZone();
            zone.BackColor = Color.Red;
            zone.ForeColor = Color.Red;
            zone.Shape = AlarmZoneShapeEnum.Polygon;
            zone.Name = "Lower";
            zone.UpperExtent = 100;
            zone.LowerExtent = 0;
            zone.FarExtent = 100;
            zone.NearExtent = 0;

            // An empty chart type, as left by ChartCfg.Reset, is treated as the ITI(CBEMA) plot.
            // The type is then matched by substring against the combo box item texts.
            string charttype = chartcfg.charttype;
            if (charttype == "") charttype = "ITI(CBEMA) Plot";

            LimitPts[] lowerline;
            LimitPts[] upperline;
            if (charttype.Contains("CBEMA"))
            {
                lowerline = m_CBEMALowerLine;
                upperline = m_CBEMAUpperLine;
            }
            else if (charttype.Contains("Curve 1"))
            {
                lowerline = m_IEC62040_1_Lower;
                upperline = m_IEC62040_1_Upper;
            }
            else if (charttype.Contains("Curve 2"))
            {
                lowerline = m_IEC62040_2_Lower;
                upperline = m_IEC62040_2_Upper;
            }
            else if (charttype.Contains("Curve 3"))
            {
                lowerline = m_IEC62040_3_Lower;
                upperline = m_IEC62040_3_Upper;
            }
            else
            {
                // For an unrecognised type the method returns after adding only the green band and
                // the Lower zone. No polygon points have been copied into the Lower zone yet, and
                // no Upper zone is added.
                return;
            }

            // Each limit point becomes a polygon vertex, with X as the duration in seconds and Y
            // as the percent of nominal. This matches the chart's axes.
            PointF[] lowerpts = new PointF[lowerline.Length];
            for (int i = 0; i < lowerline.Length; ++i)
            {
                lowerpts[i].X = lowerline[i].dur;
                lowerpts[i].Y = lowerline[i].pn;
            }
            zone.PolygonData.PointData.CopyDataIn(lowerpts);
            zone.Visible = true;

            zone = zones.AddNewZone();
            zone.BackColor = Color.Red;
            zone.ForeColor = Color.Red;
            zone.Shape = AlarmZoneShapeEnum.Polygon;
            zone.Name = "Upper";
            zone.UpperExtent = 500;
            zone.LowerExtent = 100;
            zone.FarExtent = 100;
            zone.NearExtent = 0;

            PointF[] upperpts = new PointF[upperline.Length];
            for (int i = 0; i < upperline.Length; ++i)
            {
                upperpts[i].X = upperline[i].dur;
                upperpts[i].Y = upperline[i].pn;
            }
            zone.PolygonData.PointData.CopyDataIn(upperpts);
            zone.Visible = true;
        }

        /// <summary>
        /// Sets the layout and axes shared by the on-screen chart and the print chart. X is
        /// logarithmic duration, labelled only at fixed values from 1 µs to 10 s; Y is percent of
        /// nominal. Both axes get dashed major grid lines.
        /// </summary>
        private void ConfigChart(C1.Win.C1Chart.C1Chart ch)
        {
            ch.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            ch.ChartArea.Location = new System.Drawing.Point(0, 0);
            ch.ChartArea.Size = new System.Drawing.Size(ch.Size.Width, ch.Size.Height - ch.Legend.Size.Height - 8);
            ch.Legend.Compass = CompassEnum.South;
            ch.Legend.Orientation = LegendOrientationEnum.Horizontal;

            ch.ChartArea.AxisX.Visible = true;
            ch.ChartArea.AxisX.Text = "Duration";
            ch.ChartArea.AxisX.IsLogarithmic = true;
            ch.ChartArea.AxisY.Visible = true;
            ch.ChartArea.AxisY.Text = "% of Nominal";

            ch.ChartArea.AxisX.GridMajor.Visible = true;
            ch.ChartArea.AxisX.GridMajor.Thickness = 1;
            ch.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Dash;
            ch.ChartArea.AxisY.GridMajor.Visible = true;
            ch.ChartArea.AxisY.GridMajor.Thickness = 1;
            ch.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Dash;

            ch.ChartArea.AxisX.ValueLabels.Clear();
            ch.ChartArea.AxisX.ValueLabels.Add(0.000001, "1 uSec");
            ch.ChartArea.AxisX.ValueLabels.Add(0.001, "1 ms");
            // The "Half Cycle" and "Full Cycle" labels are fixed at 1/120 s and 1/60 s. They do
            // not follow the frequency that EventLog.GetACFreq reports for the sag filter.
            ch.ChartArea.AxisX.ValueLabels.Add(0.0083333, "Half Cycle");
            ch.ChartArea.AxisX.ValueLabels.Add(0.0166666, "Full Cycle");
            ch.ChartArea.AxisX.ValueLabels.Add(1.0, "1 Sec");
            ch.ChartArea.AxisX.ValueLabels.Add(10.0, "10 Sec");
            ch.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;
            ch.ChartArea.AxisX.AnnotationRotation = -45;
        }

        /// <summary>
        /// Fills a chart from an already filtered view. Each row becomes one point; transients and
        /// RMS events use different columns for duration and magnitude. Points go to series 0 when
        /// colour coding is off, or to series chan−1 when it is on. Axis limits come from the zoom
        /// fields unless the config asks for full range. This method overwrites m_PtLookup, which
        /// RenderChart relies on restoring.
        /// </summary>
        private void FillChart(C1.Win.C1Chart.C1Chart ch, DataView dv, ChartCfg chartcfg)
        {
            ch.ChartGroups[0].ChartData.SeriesList.Clear();
            DrawRanges(ch, chartcfg);

            int dvcnt = dv.Count;
            bool colorcoded = chartcfg.colorcoded;

            List<float>[] durlist = new List<float>[10];
            List<float>[] pnlist = new List<float>[10];
            // Lists are created only for the series that will be used: all ten when colour coded,
            // otherwise just index 0.
            for (int i = 0; i < 10; ++i)
            {
                if (colorcoded || i == 0)
                {
                    durlist[i] = new List<float>();
                    pnlist[i] = new List<float>();
                    m_PtLookup[i] = new List<int>();
                }
            }

            for (int i = 0; i < dvcnt; ++i)
            {
                float pn = 0;
                float dur = 0;
                string evttype = Convert.ToString(dv[i]["EventType"]);
                int chan = Convert.ToInt32(dv[i]["ChanNum"]);
                bool skip = false;

                if (evttype == "Transient" || evttype == "HF Transient")
                {
                    // For transients, Param2 is divided by one million to give seconds, so 2500
                    // becomes 0.0025 s. The magnitude is taken from TransientEnergy, and negative
                    // values are raised to 0 so the point stays on the 0–500 percent axis.
                    dur = Convert.ToSingle(dv[i]["Param2"]) / 1000f / 1000f;
                    pn = Convert.ToSingle(dv[i]["TransientEnergy"]);
                    if (pn < 0) pn = 0;
                }
                else
                {
                    // For sags and surges, magnitude is RMS over nominal as a percentage; for
                    // example, 96 over 120 gives 80. Param2 is divided by 1000, so 500 becomes 0.5
                    // s. Durations are capped at CHART_MAX_DUR so long events still plot at the
                    // right edge.
                    float rms = Convert.ToSingle(dv[i]["Param1"]);
                    float nominal = Convert.ToSingle(dv[i]["Param3"]);
                    pn = rms / nominal * 100f;

                    dur = Convert.ToSingle(dv[i]["Param2"]) / 1000f;
                    if (dur >= CHART_MAX_DUR) dur = CHART_MAX_DUR;

                    // The sub-cycle filter drops RMS events shorter than 1.6 cycles at the
                    // frequency in effect at the event's time. At 60 Hz the cutoff is 1.6 / 60 ≈
                    // 0.0267 s, and at 50 Hz it is 0.032 s, so a 20 ms sag is skipped at either
                    // frequency. Transients are never filtered here.
                    if (chartcfg.filtersubsags)
                    {
                        DateTime ts = Convert.ToDateTime(dv[i]["TimeStamp"]);
                        float mindur = 1f / EventLog.GetACFreq(ts) * 1.6f;
                        if (dur < mindur) skip = true;
                    }
                }

                // Both the point and the row index i are appended together, so point k of a series
                // always maps to the k-th row recorded for it.
                if (chartcfg.channellist.Contains(chan) && !skip)
                {
                    int idx = 0;
                    if (colorcoded) idx = chan - 1;
                    durlist[idx].Add(dur);
                    pnlist[idx].Add(pn);
                    m_PtLookup[idx].Add(i);
                }
            }

            int seriescnt = 1;
            if (colorcoded) seriescnt = 10;

            ch.BeginUpdate();
            // When colour coded, all ten series are added even if a channel is unchecked. The
            // unchecked ones are hidden and left out of the legend, so that series index stays
            // equal to channel − 1 and matches m_PtLookup.
            for (int i = 0; i < seriescnt; ++i)
            {
                ChartDataSeries cds = new ChartDataSeries();
                cds.LineStyle.Pattern = LinePatternEnum.None;

                // SeriesColorTable is indexed by series, and that is also channel − 1. In
                // single-series mode the points are black, the label is channel 1's, and the
                // legend is hidden just below.
                Color sercolor = SeriesColorTable[i];
                if (!colorcoded) sercolor = Color.Black;
                cds.SymbolStyle.Color = sercolor;
                cds.SymbolStyle.Shape = SymbolShapeEnum.Box;
                cds.Label = MainForm.GetVoltChanLabel(i + 1);

                if (!colorcoded)
                {
                    cds.Display = SeriesDisplayEnum.Show;
                    cds.LegendEntry = true;
                }
                else if (chartcfg.channellist.Contains(i + 1))
                {
                    cds.Display = SeriesDisplayEnum.Show;
                    cds.LegendEntry = true;
                }
                else
                {
                    cds.Display = SeriesDisplayEnum.Hide;
                    cds.LegendEntry = false;
                }

                cds.X.CopyDataIn(durlist[i].ToArray());
                cds.Y.CopyDataIn(pnlist[i].ToArray());
                cds.LineStyle.MiterLimit = 0;
                ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(cds);
            }

            ch.Legend.Visible = colorcoded;

            // If either duration bound is a sentinel or the config is marked full range, the axis
            // shows the whole 1 µs to 100 s span. The percent axis follows the same rule with 0 to
            // 500.
            if (chartcfg.zoomdurmin == float.MinValue || chartcfg.zoomdurmax == float.MaxValue || chartcfg.zoomfull)
            {
                ch.ChartArea.AxisX.Min = CHART_MIN_DUR;
                ch.ChartArea.AxisX.Max = CHART_MAX_DUR;
            }
            else
            {
                ch.ChartArea.AxisX.Min = chartcfg.zoomdurmin;
                ch.ChartArea.AxisX.Max = chartcfg.zoomdurmax;
            }

            if (chartcfg.zoompnommin == float.MinValue || chartcfg.zoompnommax == float.MaxValue || chartcfg.zoomfull)
            {
                ch.ChartArea.AxisY.Min = CHART_MIN_PN;
                ch.ChartArea.AxisY.Max = CHART_MAX_PN;
            }
            else
            {
                ch.ChartArea.AxisY.Min = chartcfg.zoompnommin;
                ch.ChartArea.AxisY.Max = chartcfg.zoompnommax;
            }
            ch.EndUpdate();
        }

        /// <summary>
        /// Gathers the form's current state into a ChartCfg and refreshes the on-screen chart. When
        /// m_InitFlag is set it only leaves m_FillRequest set and returns.
        /// </summary>
        private void FillChart()
        {
            m_FillRequest = true;
            if (m_InitFlag) return;
            m_FillRequest = false;

            DateTime dtstart = DateTime.MinValue;
            DateTime dtend = DateTime.MaxValue;
            if (chkDateTimeFilter.Checked)
            {
                dtstart = m_dtStart;
                dtend = m_dtEnd;
            }

            // Without an enabled, fully set date filter, the range is taken from the event-log
            // form. If the event log reports float-style "no start" (DateTime.MaxValue), nothing
            // is drawn and the chart keeps its previous contents.
            if (!chkDateTimeFilter.Checked || dtstart == DateTime.MinValue || dtend == DateTime.MaxValue)
            {
                MainForm.Get().EventLogForm.GetStartEnd(ref dtstart, ref dtend);
                if (dtstart == DateTime.MaxValue) return;
            }

            ChartCfg chartcfg = new ChartCfg();
            chartcfg.dtstart = dtstart;
            chartcfg.dtend = dtend;
            // Every checked box adds channel i+1, following the VCHAN-to-index mapping built in
            // the constructor.
            for (int i = 0; i < m_VChanCheckBoxes.Length; ++i)
            {
                if (m_VChanCheckBoxes[i].Checked)
                {
                    chartcfg.channellist.Add(i + 1);
                }
            }

            chartcfg.colorcoded = chkColorCoded.Checked;
            chartcfg.filtersubsags = chkFilterSags.Checked;
            chartcfg.zoompnommin = m_ZoomStartPN;
            chartcfg.zoompnommax = m_ZoomEndPN;
            chartcfg.zoomdurmin = m_ZoomStartD;
            chartcfg.zoomdurmax = m_ZoomEndD;
            chartcfg.charttype = cmbChartType.Text;
            chartcfg.charttitle = chartcfg.charttype;
            // zoomfull is true if any bound still holds its sentinel. A partly set zoom therefore
            // shows the whole range on both axes.
            chartcfg.zoomfull = chartcfg.zoompnommin == float.MinValue || chartcfg.zoompnommax == float.MaxValue || chartcfg.zoomdurmin == float.MinValue || chartcfg.zoomdurmax == float.MaxValue;

            UpdateDataView(EVTDataView, chartcfg);
            FillChart(c1Chart1, EVTDataView, chartcfg);

            // On the first successful fill after a reset, the stored range and the date pickers
            // are seeded from the event log. Later fills leave the user's picker values alone.
            if (m_dtStart == DateTime.MinValue)
            {
                MainForm.Get().EventLogForm.GetStartEnd(ref m_dtStart, ref m_dtEnd);
                if (m_dtStart != DateTime.MinValue && m_dtStart != DateTime.MaxValue)
                {
                    dtZoomStart.Value = m_dtStart;
                    dtZoomEnd.Value = m_dtEnd;
                }
            }

            labDate.Text = dtstart.ToString("MMM dd, yy HH:mm") + " - " + dtend.ToString("MMM dd, yy HH:mm");
            labTitle.Text = chartcfg.charttitle;

            // The chart is redrawn before DrawForm runs, and the annotation tooltip cache is
            // cleared. The series were rebuilt, so point indices held by the last tooltip no
            // longer apply.
            Utils.MyRedraw(c1Chart1);
            DrawForm();
            m_c1Chart1Annot.ClearLastToolTip();
        }

        /// <summary>
        /// This is the public entry point other forms use to request a refill.
        /// </summary>
        public void FillForm()
        {
            FillChart();
        }
        
        /// <summary>
        /// Draws the rubber-band rectangle while a zoom drag is active. The rectangle's top-left
        /// corner is the smaller of the start and end coordinates, so dragging in any direction
        /// works.
        /// </summary>
        void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            //Draw selection rectangle if active

            if (m_ZoomActive)
            {
                System.Drawing.Pen p = new Pen(Color.DarkGray);
                p.Width = 2;

                int tlx = (m_ZoomStartX < m_ZoomEndX) ? m_ZoomStartX : m_ZoomEndX;
                int tly = (m_ZoomStartY < m_ZoomEndY) ? m_ZoomStartY : m_ZoomEndY;

                Rectangle r = new Rectangle(tlx, tly, Math.Abs(m_ZoomStartX - m_ZoomEndX), Math.Abs(m_ZoomStartY - m_ZoomEndY));
                e.Graphics.DrawRectangle(p, r);
            }
        }

        /// <summary>
        /// Opens the chart size dialog. ResizeChart is passed as its redraw callback, which
        /// switches off full-size mode and re-lays out the form. The context menu entries added on
        /// right-click are cleared afterwards.
        /// </summary>
        void Size_Click(object sender, System.EventArgs e)
        {
            ChartSizeDialog f = new ChartSizeDialog();
            f.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            f.m_RedrawChartFunc = ResizeChart;
            f.ShowDialog();

            contextMenuStrip1.Items.Clear();
            DrawForm();

        }
        void FullScreen_Click(object sender, System.EventArgs e)
        {
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        /// <summary>
        /// This is the callback from ChartSizeDialog. It turns full-size mode off so that DrawForm
        /// applies the inch-based size from MainForm.m_ChartSizeDef.
        /// </summary>
        void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }

        /// <summary>
        /// The annotation helper sees the mouse first. When it handles the press, the chart-size
        /// menu entries are added for the context menu, and no zoom starts.
        /// </summary>
        void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (!MainForm.m_ChartSizeFull) contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
                return;
            }

            //Mouse down for zoom

            if (e.Button != MouseButtons.Left) return;
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) return;
            if (c1Chart1.ChartArea.PlotArea.Size.Width < 0) return;

            int plotareaminx = c1Chart1.ChartArea.PlotArea.Location.X;
            int plotareamaxx = plotareaminx + c1Chart1.ChartArea.PlotArea.Size.Width;
            int plotareaminy = c1Chart1.ChartArea.PlotArea.Location.Y;
            int plotareamaxy = plotareaminy + c1Chart1.ChartArea.PlotArea.Size.Height;

            // The press point is clamped into the plot area before it is converted, so a press on
            // the axis labels starts the zoom at the nearest edge.
            int msx = e.X;
            if (msx < plotareaminx) msx = plotareaminx;
            if (msx > plotareamaxx) msx = plotareamaxx;

            int msy = e.Y;
            if (msy < plotareaminy) msy = plotareaminy;
            if (msy > plotareamaxy) msy = plotareamaxy;

            double msdur = 0;
            double mspn = 0;
            if (!c1Chart1.ChartGroups[0].CoordToDataCoord(msx, msy, ref msdur, ref mspn)) return;

            // The start is kept in data coordinates, used at mouse-up, and in pixels, used for
            // drawing the rectangle. Both ends of the pixel rectangle start at the same point.
            m_ZoomStartDt = (float)msdur;
            m_ZoomStartPNt = (float)mspn;
            m_ZoomStartX = msx;
            m_ZoomEndX = msx;
            m_ZoomStartY = msy;
            m_ZoomEndY = msy;
            m_ZoomActive = true;
        }

        void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {

            // The annotation helper again sees the event first, for example while an annotation is
            // being dragged.
            if (m_c1Chart1Annot.Annot_MouseMove(e))
                return;

            if (m_ZoomActive)
            {
                // If the left button is no longer down, for example because it was released
                // outside the chart, the drag is abandoned without zooming.
                if (e.Button != MouseButtons.Left)
                {
                    m_ZoomActive = false;
                    return;
                }

                int plotareaminx = c1Chart1.ChartArea.PlotArea.Location.X;
                int plotareamaxx = plotareaminx + c1Chart1.ChartArea.PlotArea.Size.Width;
                int plotareaminy = c1Chart1.ChartArea.PlotArea.Location.Y;
                int plotareamaxy = plotareaminy + c1Chart1.ChartArea.PlotArea.Size.Height;

                // The end point is clamped to the plot area, and the chart is invalidated so
                // c1Chart1_PaintPlotArea redraws the rectangle.
                if (e.X < plotareaminx)
                {
                    m_ZoomEndX = plotareaminx;
                }
                else if (e.X > plotareamaxx)
                {
                    m_ZoomEndX = plotareamaxx;
                }
                else
                {
                    m_ZoomEndX = e.X;
                }

                if (e.Y < plotareaminy)
                {
                    m_ZoomEndY = plotareaminy;
                }
                else if (e.Y > plotareamaxy)
                {
                    m_ZoomEndY = plotareamaxy;
                }
                else
                {
                    m_ZoomEndY = e.Y;
                }
                c1Chart1.Invalidate();
            }
            else
            {
                // When no zoom is in progress, the annotation helper may choose the cursor shape
                // for the current mouse position.
                Cursor c = this.Cursor;
                if (m_c1Chart1Annot.AnnotCursor(e, ref c))
                {
                    this.Cursor = c;
                    return;
                }
            }

        }

        /// <summary>
        /// Finishes a zoom drag. The release point is clamped and converted to data coordinates,
        /// and the two corners are ordered and limited to the current axes. The result is pushed as
        /// a new zoom history entry before refilling.
        /// </summary>
        void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseUp(e))
                return;

            if (!m_ZoomActive)
                return;

            m_ZoomActive = false;
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) return;

            int plotareaminx = c1Chart1.ChartArea.PlotArea.Location.X;
            int plotareamaxx = plotareaminx + c1Chart1.ChartArea.PlotArea.Size.Width;
            int plotareaminy = c1Chart1.ChartArea.PlotArea.Location.Y;
            int plotareamaxy = plotareaminy + c1Chart1.ChartArea.PlotArea.Size.Height;

            int msx = e.X;
            if (msx < plotareaminx) msx = plotareaminx;
            if (msx > plotareamaxx) msx = plotareamaxx;

            int msy = e.Y;
            if (msy < plotareaminy) msy = plotareaminy;
            if (msy > plotareamaxy) msy = plotareamaxy;

            double newdur = 0;
            double newpn = 0;

            if (!c1Chart1.ChartGroups[0].CoordToDataCoord(msx, msy, ref newdur, ref newpn))
                return;

            // A drag is ignored when its durations differ by less than 0.00001 s or its
            // percentages by less than 1. Only the rectangle is erased. For example, a drag from 1
            // µs to 5 µs (a difference of 0.000004 s) is treated as a click.
            if (Math.Abs(newdur - m_ZoomStartDt) < 0.00001 || Math.Abs(newpn - m_ZoomStartPNt) < 1)
            {
                c1Chart1.Invalidate();
                return;
            }

            float durmin = m_ZoomStartDt; 
            float durmax = (float)newdur;
            float pnmin = m_ZoomStartPNt;
            float pnmax = (float)newpn;

            if (durmin >= durmax)
            {
                float temp = durmin;
                durmin = durmax;
                durmax = temp;
            }

            if (pnmin >= pnmax)
            {
                float temp = pnmin;
                pnmin = pnmax;
                pnmax = temp;
            }

            // Clamping to the current axis limits keeps the new zoom inside the view the drag was
            // made on.
            if (durmin < c1Chart1.ChartArea.AxisX.Min) durmin = (float)c1Chart1.ChartArea.AxisX.Min;
            if (durmax > c1Chart1.ChartArea.AxisX.Max) durmax = (float)c1Chart1.ChartArea.AxisX.Max;

            if (pnmin < c1Chart1.ChartArea.AxisY.Min) pnmin = (float)c1Chart1.ChartArea.AxisY.Min;
            if (pnmax > c1Chart1.ChartArea.AxisY.Max) pnmax = (float)c1Chart1.ChartArea.AxisY.Max;

            // A lower percent bound under 0.5 is snapped to 0, so zooms that start near the bottom
            // keep the 0 % line.
            if (pnmin < 0.5f) pnmin = 0;

            // Moving to the next index and calling ZoomSet overwrites that entry and drops any
            // later ones. For example, with history [full, A, B] viewing A, a new zoom replaces B,
            // and forward navigation to the old B is lost.
            ZoomIdx++;
            ZoomSet(ZoomIdx, durmin, durmax, pnmin, pnmax);
            FillChart();
        }

        /// <summary>
        /// Resets to a single full-range history entry. ZoomSet(0, ...) removes all later entries,
        /// which also disables the back, forward and reset buttons.
        /// </summary>
        private void butResetZoom_Click(object sender, EventArgs e)
        {
            ZoomSet(0, float.MinValue, float.MaxValue, float.MinValue, float.MaxValue);
            FillChart();
        }

        private void CBEMAItic_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Invalidating the form and its children raises Paint, and CBEMAItic_Paint re-runs
        /// DrawForm for the new size. The Resize, Scroll and VisibleChanged handlers below do the
        /// same.
        /// </summary>
        private void CBEMAItic_SizeChanged(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        /// <summary>
        /// Builds a tooltip for the hovered point. The point is mapped back through m_PtLookup to
        /// its row in EVTDataView, so the view must still hold the filter from the last on-screen
        /// fill.
        /// </summary>
        void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (e.PointIndex >= 0)
            {
                int i = m_PtLookup[e.SeriesIndex][e.PointIndex];

                ChartDataSeries cds = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[e.SeriesIndex];

                object dov = cds.Y[e.PointIndex];
                object dox = cds.X[e.PointIndex];

                float sy = (float)dov;
                // Duration is stored in seconds and shown in milliseconds, so 0.0025 s is
                // displayed as "2.5msecs". The magnitude is shown with no decimals.
                float sx = (float)dox * 1000;

                int evid = Convert.ToInt32(EVTDataView[i]["EventID"]);

                DateTime ts = Convert.ToDateTime(EVTDataView[i]["TimeStamp"]);
                string str = ts.ToString("MMM dd, yy HH:mm:ss") + "\r\n";

                str = str + Convert.ToString(EVTDataView[i]["Channel"]) + "\r\n";

                str = str + "Event: " + evid.ToString() + " " + Convert.ToString(EVTDataView[i]["EventType"]) + " " + sy.ToString("0") + "% - " + sx.ToString("0.0") + "msecs";
                e.TooltipText = str;

                // The text, event ID and series are passed to the annotation helper, presumably so
                // it can act on the last tooltip. ClearLastToolTip resets this after each fill.
                m_c1Chart1Annot.SetLastToolTip(e, str, evid, cds);
            }
        }

        /// <summary>
        /// Finds the point nearest the double-click and opens the matching event. Transients open
        /// in the transient form, which is brought forward while this form is sent back; other
        /// events are located in the event-log form.
        /// </summary>
        void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int seriesidx = 0;
            int pointidx = 0;
            int distance = 0;
            c1Chart1.ChartGroups[0].CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.XandYCoord, ref seriesidx, ref pointidx, ref distance);
            // A negative point index means the click did not land on a plotted point.
            if (pointidx < 0) return;

            int i = m_PtLookup[seriesidx][pointidx];

            int evid = Convert.ToInt32(EVTDataView[i]["EventID"]);
            string evttype = Convert.ToString(EVTDataView[i]["EventType"]);
            if (evttype == "Transient" || evttype == "HF Transient")
            {
                MainForm.Get().TransientForm.SetEventID(evid);
                this.SendToBack();
                MainForm.Get().TransientForm.Visible = true;
                MainForm.Get().TransientForm.Activate();
            }
            else
            {
                MainForm.Get().EventLogForm.GoToEventID(Convert.ToInt32(EVTDataView[i]["EventID"]), 0);
            }
        }

        /// <summary>
        /// SetupCharts sets m_InitChans so the per-channel CheckedChanged handlers return early
        /// while it sets all ten boxes. RefreshVChans copies MainForm's ten channel flags into the
        /// boxes, and each box that actually changes raises its handler.
        /// </summary>
        bool m_InitChans = false;
        public void RefreshVChans()
        {
            MainForm mf = MainForm.Get();
            bool[] vchans = mf.GetVChans();

            for (int i = 0; i < 10; ++i)
            {
                m_VChanCheckBoxes[i].Checked = vchans[i];
            }
        }

        /// <summary>
        /// Records one box's state in the array from MainForm.GetVChans, tells MainForm to refresh
        /// the channel selection, and then refills this chart.
        /// </summary>
        private void VChan_CheckedChanged(int chan)
        {
            if (this.m_InitChans)
                return;

            bool[] vchans = MainForm.Get().GetVChans(); ;

            vchans[chan] = this.m_VChanCheckBoxes[chan].Checked;

            MainForm mf = MainForm.Get();
            mf.RefreshVChans();

            FillChart();
        }

        /// <summary>
        /// Each designer checkbox handler passes its VCHAN value, which is also its index in
        /// m_VChanCheckBoxes.
        /// </summary>
        private void chkChan1_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L1TOL2);
        }

        private void chkChan2_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L2TOL3);
        }

        private void chkChan3_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L3TOL1);
        }

        private void chkChan4_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L1TON);
        }

        private void chkChan5_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L2TON);
        }

        private void chkChan6_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L3TON);
        }

        private void chkChan7_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L1TOG);
        }

        private void chkChan8_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L2TOG);
        }

        private void chkChan9_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.L3TOG);
        }

        private void chkChan10_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged((int)MainForm.VCHAN.NTOG);
        }

        /// <summary>
        /// Forward is enabled only when a later entry exists, back only when the index is past 0,
        /// and reset only when more than the base entry exists.
        /// </summary>
        private void RefreshZoomButtons()
        {
            butZoomForward.Enabled = ZoomIdx < ZoomList.Count - 1;
            butResetZoom.Enabled = ZoomList.Count > 1;
            butZoomBack.Enabled = ZoomIdx > 0;
        }

        /// <summary>
        /// Stores a zoom at the given history index and makes it current. An index past the end
        /// appends a new entry; an existing index is overwritten and every later entry is removed.
        /// For example, with three entries and idx 1, entry 1 is replaced and entry 2 is dropped.
        /// </summary>
        private void ZoomSet(int idx, float startd, float endd, float startpn, float endpn)
        {
            ZoomIdx = idx;
            if (ZoomIdx >= ZoomList.Count)
            {
                ZoomLoc zl = new ZoomLoc();

                zl.startd = startd;
                zl.endd = endd;
                zl.startpn = startpn;
                zl.endpn = endpn;
                ZoomList.Add(zl);
            }
            else
            {
                ZoomList[ZoomIdx].startd = startd;
                ZoomList[ZoomIdx].endd = endd;

                ZoomList[ZoomIdx].startpn = startpn;
                ZoomList[ZoomIdx].endpn = endpn;

                int cnt = ZoomList.Count - ZoomIdx - 1;

                if (cnt > 0) ZoomList.RemoveRange(ZoomIdx + 1, cnt);
            }

            m_ZoomStartD = startd;
            m_ZoomEndD = endd;

            m_ZoomStartPN = startpn;
            m_ZoomEndPN = endpn;

            RefreshZoomButtons();

        }

        /// <summary>
        /// Returns the current zoom with the sentinels replaced by the full-range constants. With
        /// no zoom set it yields 0.000001 to 100 s and 0 to 500 %.
        /// </summary>
        public void ZoomGet(ref float startd, ref float endd, ref float startpn, ref float endpn)
        {
            startd = m_ZoomStartD;
            if (startd == float.MinValue) startd = CHART_MIN_DUR;

            endd = m_ZoomEndD;
            if (endd == float.MaxValue) endd = CHART_MAX_DUR;

            startpn = m_ZoomStartPN;
            if (startpn == float.MinValue) startpn = CHART_MIN_PN;

            endpn = m_ZoomEndPN;
            if (endpn == float.MaxValue) endpn = CHART_MAX_PN;

        }

        /// <summary>
        /// Steps through the history without changing it, copies that entry into the current zoom
        /// fields and refills. Forward mirrors this.
        /// </summary>
        private void butZoomBack_Click(object sender, EventArgs e)
        {
            if (ZoomIdx == 0) return;
            ZoomIdx--;

            m_ZoomStartD = ZoomList[ZoomIdx].startd;
            m_ZoomEndD = ZoomList[ZoomIdx].endd;

            m_ZoomStartPN = ZoomList[ZoomIdx].startpn;
            m_ZoomEndPN = ZoomList[ZoomIdx].endpn;

            RefreshZoomButtons();
            FillChart();
        }

        private void butZoomForward_Click(object sender, EventArgs e)
        {
            if ((ZoomIdx + 1) >= ZoomList.Count) return;
            ZoomIdx++;

            m_ZoomStartD = ZoomList[ZoomIdx].startd;
            m_ZoomEndD = ZoomList[ZoomIdx].endd;

            m_ZoomStartPN = ZoomList[ZoomIdx].startpn;
            m_ZoomEndPN = ZoomList[ZoomIdx].endpn;

            RefreshZoomButtons();
            FillChart();
        }

        /// <summary>
        /// Layout runs on every paint of the form. Controls are positioned from current sizes
        /// rather than anchors.
        /// </summary>
        private void CBEMAItic_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void CBEMAItic_Resize(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        private void CBEMAItic_Scroll(object sender, ScrollEventArgs e)
        {
            this.Invalidate(true);
        }

        private void CBEMAItic_VisibleChanged(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        /// <summary>
        /// Captures the visible panel (title, date and chart) into a 32-bit bitmap of the panel's
        /// size. The picture button saves it by its current save type, which defaults to the
        /// clipboard.
        /// </summary>
        private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            System.Drawing.Rectangle bitmapsize = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
            Bitmap bm = new Bitmap(bitmapsize.Width, bitmapsize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, bm, new Rectangle(0, 0, panel1.Width, panel1.Height));

            butCapture.SaveBitmap(bm, e.SavingType);
        }

        /// <summary>
        /// Updates the pickers and stored range only when the range differs. With forcefilter,
        /// checking the box raises chkDateTimeFilter_CheckedChanged, which calls back into this
        /// method with the now-equal picker values. In that case FillChart can run twice.
        /// </summary>
        public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
        {
            if (m_dtStart != dtStart || m_dtEnd != dtEnd)
            {
                this.dtZoomStart.Value = dtStart;
                this.dtZoomEnd.Value = dtEnd;
                m_dtStart = dtStart;
                m_dtEnd = dtEnd;
            }

            if (forcefilter) this.chkDateTimeFilter.Checked = true;
            FillChart();
        }

        /// <summary>
        /// MinValue and MaxValue mean the range is unset. FillChart seeds the real range from the
        /// event log on its first successful run.
        /// </summary>
        DateTime m_dtStart = DateTime.MinValue;
        DateTime m_dtEnd = DateTime.MaxValue;

        /// <summary>
        /// Applies the picker range to this chart only. FillChart uses the stored range only while
        /// the Enable box is checked.
        /// </summary>
        private void butSetZoom_Click(object sender, EventArgs e)
        {
            DateTime dtStart = this.dtZoomStart.Value;
            DateTime dtEnd = this.dtZoomEnd.Value;

            if (dtStart > dtEnd)
            {
                MessageBox.Show(@"The End Date/Time must occur after the Start.", "Error");
                return;
            }

            SetStartEndDateTime(dtStart, dtEnd, false);
        }

        /// <summary>
        /// Validates the picker range and hands it to MainForm.ZoomSetAll rather than applying it
        /// here.
        /// </summary>
        private void butSetAll_Click(object sender, EventArgs e)
        {
            DateTime dtStart = this.dtZoomStart.Value;
            DateTime dtEnd = this.dtZoomEnd.Value;

            if (dtStart > dtEnd)
            {
                MessageBox.Show(@"The End Date/Time must occur after the Start.", "Error");
                return;
            }

            MainForm.Get().ZoomSetAll(dtStart, dtEnd);
        }

        /// <summary>
        /// Checking and unchecking both re-apply the picker range. FillChart then decides from the
        /// checkbox whether the range filters the events.
        /// </summary>
        private void chkDateTimeFilter_CheckedChanged(object sender, EventArgs e)
        {
            DateTime dtStart = dtZoomStart.Value;
            DateTime dtEnd = dtZoomEnd.Value;
            if (dtStart > dtEnd)
            {
                MessageBox.Show(@"The End Date/Time must occur after the Start.", "Error");
                return;
            }

            SetStartEndDateTime(dtStart, dtEnd, false);
        }


        /// <summary>
        /// When colour coding is on, each channel label takes its series colour, so the channel
        /// checkboxes act as the legend key. Index i matches channel i+1.
        /// </summary>
        private void chkColorCoded_CheckedChanged(object sender, EventArgs e)
        {
            if (chkColorCoded.Checked)
            {
                this.chkChan1.ForeColor = SeriesColorTable[0];
                this.chkChan2.ForeColor = SeriesColorTable[1];
                this.chkChan3.ForeColor = SeriesColorTable[2];
                this.chkChan4.ForeColor = SeriesColorTable[3];
                this.chkChan5.ForeColor = SeriesColorTable[4];
                this.chkChan6.ForeColor = SeriesColorTable[5];
                this.chkChan7.ForeColor = SeriesColorTable[6];
                this.chkChan8.ForeColor = SeriesColorTable[7];
                this.chkChan9.ForeColor = SeriesColorTable[8];
                this.chkChan10.ForeColor = SeriesColorTable[9];
            }
            else
            {
                this.chkChan1.ForeColor = Color.Black;
                this.chkChan2.ForeColor = Color.Black;
                this.chkChan3.ForeColor = Color.Black;
                this.chkChan4.ForeColor = Color.Black;
                this.chkChan5.ForeColor = Color.Black;
                this.chkChan6.ForeColor = Color.Black;
                this.chkChan7.ForeColor = Color.Black;
                this.chkChan8.ForeColor = Color.Black;
                this.chkChan9.ForeColor = Color.Black;
                this.chkChan10.ForeColor = Color.Black;
            }
            FillChart();
        }

        /// <summary>
        /// Keeps the capture button's save type in step with MainForm. The SaveTypeChanged handler
        /// below reports user changes back to MainForm.
        /// </summary>
        public void SetPicSaveType(CalreRen.PictureButton.SaveType pt)
        {
            butCapture.SavingType = pt;
        }

        private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }

        /// <summary>
        /// Applies a script page's settings to the interactive form. The colour, sag-filter and
        /// chart-type controls may each trigger a fill on change, while the channel boxes are set
        /// with m_InitChans guarding their handlers. The page's zoom is recorded as a new history
        /// entry after the current one.
        /// </summary>
        public void SetupCharts(ScriptReportDefs.ITICBEMAPage cbemapage)
        {
            m_InitChans = true;
            chkColorCoded.Checked = cbemapage.colorcoded;
            chkFilterSags.Checked = cbemapage.filtersubsags;
            cmbChartType.Text = cbemapage.charttype;

            ZoomIdx++;
            if (cbemapage.zoomfull)
            {
                ZoomSet(ZoomIdx, float.MinValue, float.MaxValue, float.MinValue, float.MaxValue);
            }
            else
            {
                ZoomSet(ZoomIdx, cbemapage.zoomdurmin, cbemapage.zoomdurmax, cbemapage.zoompnommin, cbemapage.zoompnommax);
            }

            for (int i = 0; i < m_VChanCheckBoxes.Length; ++i)
            {
                if (cbemapage.channels.Contains(i + 1))
                {
                    m_VChanCheckBoxes[i].Checked = true;
                }
                else
                {
                    m_VChanCheckBoxes[i].Checked = false;
                }
            }
            m_InitChans = false;
            FillChart();
        }

        /// <summary>
        /// A snapshot of everything a fill needs. It lets one fill path serve the on-screen chart,
        /// the printed report and the script exports without reading the form's controls.
        /// </summary>
        public class ChartCfg
        {
            public DateTime dtstart;
            public DateTime dtend;
            public List<int> channellist;
            public bool colorcoded;
            public bool filtersubsags;
            public string charttype;

            public bool zoomfull;
            public float zoompnommin;
            public float zoompnommax;
            public float zoomdurmin;
            public float zoomdurmax;
            
            public string charttitle;

            public SiteInfo siteinfo;

            public ChartCfg()
            {
                Reset();
            }

            public ChartCfg(ScriptReportDefs.ReportScript rs, ScriptReportDefs.ITICBEMAPage cbemapage)
            {
                Set(rs, cbemapage);
            }

            /// <summary>
            /// Reset runs first, so the channel list is a new empty list before the page's channels
            /// are copied in. Site information is taken from MainForm.m_SiteInfo.
            /// </summary>
            public void Set(ScriptReportDefs.ReportScript rs, ScriptReportDefs.ITICBEMAPage cbemapage)
            {
                Reset();
                
                dtstart = rs.startdate;
                dtend = rs.enddate;

                for (int i = 0; i < cbemapage.channels.Count; ++i) channellist.Add(cbemapage.channels[i]);

                colorcoded = cbemapage.colorcoded;
                filtersubsags = cbemapage.filtersubsags;
                charttype = cbemapage.charttype;
                charttitle = cbemapage.charttype;

                zoomfull = cbemapage.zoomfull;
                zoompnommin = cbemapage.zoompnommin;
                zoompnommax = cbemapage.zoompnommax;
                zoomdurmin = cbemapage.zoomdurmin;
                zoomdurmax = cbemapage.zoomdurmax;

                siteinfo = MainForm.m_SiteInfo;
            }

            /// <summary>
            /// Defaults are colour coding on, no date range, no channels and full range. charttype
            /// is left empty, which DrawRanges treats as the ITI(CBEMA) curve.
            /// </summary>
            public void Reset()
            {
                dtstart = DateTime.MinValue;
                dtend = DateTime.MaxValue;
                channellist = new List<int>();

                charttitle = "ITI(CBEMA) Plot";

                colorcoded = true;
                filtersubsags = false;
                charttype = "";
                zoomfull = true;
                zoompnommin = CHART_MIN_PN;
                zoompnommax = CHART_MAX_PN;
                zoomdurmin = CHART_MIN_DUR;
                zoomdurmax = CHART_MAX_DUR;

                siteinfo = new SiteInfo();
            }
        }

        /// <summary>
        /// Colours indexed by channel − 1. FillChart and chkColorCoded_CheckedChanged read only the
        /// first ten of the fourteen entries.
        /// </summary>
        Color[] SeriesColorTable = 
        {
	        Color.Red,             //L1TOL2  
	        Color.Black,           //L2TOL3  
	        Color.Blue,            //L3TOL1  
	        Color.DarkKhaki,
	        Color.DarkMagenta,
	        Color.DarkOliveGreen,
	        Color.DarkOrange,
	        Color.DarkOrchid,
	        Color.DarkRed,
	        Color.DarkSeaGreen,
            Color.DarkSlateBlue,
            Color.DarkTurquoise,
            Color.GreenYellow,
            Color.DeepPink
        };

        /// <summary>
        /// Draws a chart off-screen for printing at the given pixel size, using the same
        /// configuration and fill code as the form. It fills from its own DataView, so
        /// EVTDataView's filter is left as the screen chart needs it.
        /// </summary>
        public void RenderChart(C1.Win.C1Chart.C1Chart chart1, ChartCfg chartcfg, double wd, double ht)
        {
            chart1.Size = new Size((int)wd, (int)ht);
            chart1.Margin = new Padding(2);

            ConfigChart(chart1);
            chart1.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            chart1.ChartArea.Location = new Point(5, 5);
            chart1.Legend.Visible = true;
            chart1.Legend.Compass = CompassEnum.South;
            chart1.Legend.Orientation = LegendOrientationEnum.Horizontal;
            chart1.BackColor = Color.White;

            System.Drawing.Font chartfont = new Font("Verdana", 8, FontStyle.Regular);
            chart1.ChartArea.AxisX.Font = chartfont;
            chart1.ChartArea.AxisX.ForeColor = System.Drawing.Color.Black;
            chart1.ChartArea.AxisY.Font = chartfont;
            chart1.ChartArea.AxisY.ForeColor = System.Drawing.Color.Black;

            DataView dv = new DataView(EVTTable);
            UpdateDataView(dv, chartcfg);
            // FillChart replaces m_PtLookup entries with new lists. Keeping a shallow copy of the
            // array and putting it back preserves the screen chart's point-to-row mapping for its
            // tooltips and double-clicks.
            List<int>[] savedlookup = (List<int>[])m_PtLookup.Clone();
            FillChart(chart1, dv, chartcfg);
            m_PtLookup = savedlookup;

            m_c1Chart1Annot.RefreshLabels(chart1);

            Utils.MyRedraw(chart1);

            // The chart area and legend are sized after the redraw, when the legend's size has
            // been computed for this chart.
            int plotareaheight = chart1.Size.Height - chart1.Legend.Size.Height - 8;
            chart1.ChartArea.Size = new System.Drawing.Size(chart1.Size.Width - 10, plotareaheight);
            chart1.Legend.Location = new Point((chart1.ChartArea.Size.Width - chart1.Legend.Size.Width) / 2, chart1.ChartArea.Location.Y + chart1.ChartArea.Size.Height);
        }
 
        /// <summary>
        /// Replaced on each RenderReport call. Its Paint handler draws the screen chart's
        /// annotations onto it, so they appear in the printed image.
        /// </summary>
        C1.Win.C1Chart.C1Chart m_PrintChart = new C1.Win.C1Chart.C1Chart();

        void PrintChart_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }


        public int RenderReport(C1.C1Preview.C1PrintDocument pd, ChartCfg chartcfg, PrintSetupReg printsetupreg)
        {
            pd.PageLayout.PageSettings.Landscape = printsetupreg.m_Landscape;
            pd.PageLayout.PageSettings.LeftMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.RightMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.TopMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.BottomMargin = new C1.C1Preview.Unit("0.5in");

            pd.StartDoc();

            DateTime startdt = chartcfg.dtstart;
            DateTime enddt = chartcfg.dtend;

            RenderArea rtHeader1 = new RenderArea();
            rtHeader1.Height = new Unit(1.0f, UnitTypeEnum.Inch);

            RenderArea rtHeader2 = new RenderArea();
            float heightf = 0.25f;

            if (printsetupreg.m_EnableComment) heightf = heightf + 0.5f;
            rtHeader2.Height = heightf.ToString() + "in";

            const float dpi = 96.0f;
            // Chart height is the page height less the margins, both header blocks and two
            // 100-twip gaps, in 96 dpi pixels. For an 8.5 × 11 in portrait page with no comment:
            // 1056 − 48 − 48 − 96 − 24 − 2 × 6.67 ≈ 826.7 px tall, and 816 − 96 = 720 px wide.
            double chartheight = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) - pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) - pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) - rtHeader1.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) - rtHeader2.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) - (new Unit(100.0f, C1.C1Preview.UnitTypeEnum.Twip)).ConvertUnit(UnitTypeEnum.Pixel, dpi) - (new Unit(100.0f, C1.C1Preview.UnitTypeEnum.Twip)).ConvertUnit(UnitTypeEnum.Pixel, dpi); ;
            double chartwidth = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Pixel, dpi) - pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) - pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi);

            m_PrintChart = new C1.Win.C1Chart.C1Chart();
            m_PrintChart.Paint += new PaintEventHandler(PrintChart_Paint);
            RenderChart(m_PrintChart, chartcfg, chartwidth, chartheight);

            // The logo is copied into a new Bitmap so the resource stream can be closed. An image
            // read with Image.FromStream needs its stream to stay open.
            System.IO.Stream imagestream = GetType().Assembly.GetManifestResourceStream(@"SiteAnalyzer.Resources.logo.bmp");
            System.Drawing.Image but = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(imagestream));
            imagestream.Close();
            imagestream.Dispose();


            C1.C1Preview.RenderImage imgrt = new C1.C1Preview.RenderImage(but);
            imgrt.Height = "0.9in";
            rtHeader1.Children.Add(imgrt);

            C1.C1Preview.RenderText rtrep = new C1.C1Preview.RenderText(chartcfg.charttitle, new System.Drawing.Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
            rtrep.Y = "0";
            rtHeader1.Children.Add(rtrep);

            System.Drawing.Font rtfontbold = new System.Drawing.Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            System.Drawing.Font rtfontnormal = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);

            // The site label is always added under the name rtsitelabel, even as blank text when
            // there is no site. The client line below positions itself from rtsitelabel.bottom.
            if (chartcfg.siteinfo.m_Site == "")
            {
                C1.C1Preview.RenderText sitelabeltext = new RenderText("   ", rtfontbold, AlignHorzEnum.Right);
                sitelabeltext.Name = "rtsitelabel";
                sitelabeltext.Width = "2in";
                sitelabeltext.X = "(page.width / 2) - self.width - 0.1in";
                sitelabeltext.Y = "prev.bottom";
                rtHeader1.Children.Add(sitelabeltext);
            }
            else
            {
                C1.C1Preview.RenderText sitelabeltext = new RenderText("Site:", rtfontbold, AlignHorzEnum.Right);
                sitelabeltext.Name = "rtsitelabel";
                sitelabeltext.Width = "2in";
                sitelabeltext.X = "(page.width / 2) - self.width - 0.1in";
                sitelabeltext.Y = "prev.bottom";
                rtHeader1.Children.Add(sitelabeltext);

                C1.C1Preview.RenderText sitetext = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_Site), rtfontbold, C1.C1Preview.AlignHorzEnum.Left);
                sitetext.Width = "2.5in";
                sitetext.X = "prev.right + 0.1in";
                sitetext.Y = "prev.top";
                rtHeader1.Children.Add(sitetext);
            }

            // With both company names present they go in two columns either side of centre. With
            // only one, it is centred. With neither, a blank line keeps the date line's rtclient
            // anchor valid.
            if (chartcfg.siteinfo.m_ClientCompanyName != "" && chartcfg.siteinfo.m_SiteCompanyName != "")
            {
                C1.C1Preview.RenderText clientrt = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName), rtfontnormal, AlignHorzEnum.Right);
                clientrt.Name = "rtclient";
                clientrt.Width = "3in";
                clientrt.X = "(page.width / 2) - self.width - 0.1in";
                clientrt.Y = "rtsitelabel.bottom";
                rtHeader1.Children.Add(clientrt);

                C1.C1Preview.RenderText siteconrt = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName), rtfontnormal, AlignHorzEnum.Left);
                siteconrt.Width = "3in";
                siteconrt.X = "prev.right + 0.1in";
                siteconrt.Y = "prev.top";
                rtHeader1.Children.Add(siteconrt);
            }
            else
            {
                string centerstr = "   ";
                if (chartcfg.siteinfo.m_ClientCompanyName != "") centerstr = Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName);
                else if (chartcfg.siteinfo.m_SiteCompanyName != "") centerstr = Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName);

                C1.C1Preview.RenderText clientrt = new RenderText(centerstr, rtfontnormal, AlignHorzEnum.Center);
                clientrt.Name = "rtclient";
                clientrt.Width = "3in";
                clientrt.X = "(page.width - self.width) / 2 - 0.1in";
                clientrt.Y = "rtsitelabel.bottom";
                rtHeader1.Children.Add(clientrt);
            }

            C1.C1Preview.RenderText trendrt = new RenderText(startdt.ToString("MMM dd, yy HH:mm") + " - " + enddt.ToString("MMM dd, yy HH:mm"), rtfontnormal, AlignHorzEnum.Center);
            trendrt.Y = "rtclient.bottom";
            rtHeader1.Children.Add(trendrt);

            // The print date, in short date format, goes at the top right of the header.
            C1.C1Preview.RenderText pagernd = new RenderText(DateTime.Now.ToString("d"), rtfontnormal, AlignHorzEnum.Right);
            pagernd.Width = "3.0in";
            pagernd.X = "page.width - self.width";
            pagernd.Y = "0";
            rtHeader1.Children.Add(pagernd);

            // The comment title and a bordered 0.4 in box are added only when comments are
            // enabled. This matches the extra 0.5 in reserved in the rtHeader2 height above.
            if (printsetupreg.m_EnableComment)
            {
                rtfontbold = new System.Drawing.Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                C1.C1Preview.RenderText comtitlert = new RenderText("Comments:", rtfontbold, AlignHorzEnum.Left);
                comtitlert.Y = "prev.bottom";
                rtHeader2.Children.Add(comtitlert);

                rtfontnormal = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
                C1.C1Preview.RenderText comert = new RenderText(printsetupreg.m_RepComment, rtfontnormal);
                comert.Width = "page.width";
                comert.Height = "0.4in";
                comert.Style.Padding.Left = new Unit(1.0f, UnitTypeEnum.Character);
                comert.Style.Padding.Right = new Unit(1.0f, UnitTypeEnum.Character);
                comert.Style.Borders.All = new C1.C1Preview.LineDef(new Unit(1.0f, UnitTypeEnum.Point), Color.Black);
                comert.Y = "prev.bottom";
                rtHeader2.Children.Add(comert);
            }


            C1.C1Preview.RenderText logort = new RenderText("Copyright © 1996 LansaTec, Inc.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), AlignHorzEnum.Left);
            logort.Y = "prev.bottom";
            rtHeader2.Children.Add(logort);

            C1.C1Preview.RenderArea chartmulti = new C1.C1Preview.RenderArea();
            chartmulti.Name = "Charts";

            C1.C1Preview.RenderImage chartimgrt = new C1.C1Preview.RenderImage();
            chartimgrt.Width = "page.Width";
            chartimgrt.Image = m_PrintChart.GetImage();
            chartimgrt.Style.Borders.All = new C1.C1Preview.LineDef(new Unit(1.0f, UnitTypeEnum.Point), Color.Black);
            chartmulti.Children.Add(chartimgrt);

            pd.RenderBlock(rtHeader1);
            pd.RenderBlock(chartmulti);

            C1.C1Preview.RenderText spacert = new RenderText("");
            spacert.Height = new Unit(100.0f, C1.C1Preview.UnitTypeEnum.Twip);
            pd.RenderBlock(spacert);

            pd.RenderBlock(rtHeader2);
            pd.EndDoc();
            return 0;
        }

        /// <summary>
        /// Shows the print setup dialog, builds a ChartCfg from the form's current state and
        /// previews the rendered report. Print settings are written back after the preview closes.
        /// On cancel it returns before anything is rendered.
        /// </summary>
        void butPrint_Click(object sender, EventArgs e)
        {
            PrintSetupDialog psdlg = new PrintSetupDialog();
            psdlg.m_PrintSetupReg = m_PrintSetupReg;
            psdlg.m_EnablePhaseSeq = false;
            psdlg.m_EnableVoltAngle = false;
            psdlg.m_SiteInfo = MainForm.m_SiteInfo;
            psdlg.m_EnableSelect = true;
            psdlg.SetCommentTable(SelectComment.COMMENT_TABLE_ID.ITICBEMA);
            psdlg.ShowDialog();
            if (psdlg.m_Canceled) return;
            MainForm.m_SiteInfo.WriteSiteInfo();
            psdlg.Dispose();

            ChartCfg chartcfg = new ChartCfg();
            // The stored range is used whether or not the Enable box is checked. With no range
            // stored, the date clause is skipped and all matching events are printed.
            chartcfg.dtstart = m_dtStart;
            chartcfg.dtend = m_dtEnd;
            for (int i = 0; i < m_VChanCheckBoxes.Length; ++i)
            {
                if (m_VChanCheckBoxes[i].Checked)
                {
                    chartcfg.channellist.Add(i + 1);
                }
            }

            chartcfg.colorcoded = chkColorCoded.Checked;
            chartcfg.filtersubsags = chkFilterSags.Checked;
            chartcfg.zoompnommin = m_ZoomStartPN;
            chartcfg.zoompnommax = m_ZoomEndPN;
            chartcfg.zoomdurmin = m_ZoomStartD;
            chartcfg.zoomdurmax = m_ZoomEndD;
            chartcfg.charttype = cmbChartType.Text;
            chartcfg.charttitle = chartcfg.charttype;

            chartcfg.zoomfull = chartcfg.zoompnommin == float.MinValue || chartcfg.zoompnommax == float.MaxValue || chartcfg.zoomdurmin == float.MinValue || chartcfg.zoomdurmax == float.MaxValue;

            PrintPreview PrintPreviewDlg = new PrintPreview();
            PrintPreviewDlg.m_fpath = "ITICBEMA.pdf";

            C1PrintDocument pd = PrintPreviewDlg.GetPrintDocument();
            RenderReport(pd, chartcfg, m_PrintSetupReg);
            PrintPreviewDlg.ShowDialog();

            m_PrintSetupReg.WriteRegVals();
            pd.Dispose();
            PrintPreviewDlg.Dispose();
            m_PrintChart.Dispose();
            System.GC.Collect();
        }


        /// <summary>
        /// Checks a script page's zoom values before use; a full-range page passes without checks.
        /// Each rule shows its own message and returns false: durations within the chart limits,
        /// minimum not above maximum, and percentages within 0 to 500.
        /// </summary>
        private static bool ValidateZoomSettings(ScriptReportDefs.ITICBEMAPage cbemapage)
        {
            if (cbemapage.zoomfull) return true;

            if (cbemapage.zoomdurmin < 0f || cbemapage.zoomdurmin > CHART_MAX_DUR)
            {
                MessageBox.Show("CBEMA Zoom Min value must be between " + CHART_MIN_DUR.ToString() + " and " + CHART_MAX_DUR.ToString(), "Zoom Settings", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (cbemapage.zoomdurmax < CHART_MIN_DUR || cbemapage.zoomdurmax > CHART_MAX_DUR)
            {
                MessageBox.Show("CBEMA Zoom Max value must be between " + CHART_MIN_DUR.ToString() + " and " + CHART_MAX_DUR.ToString() + ".", "Zoom Settings", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (cbemapage.zoomdurmin > cbemapage.zoomdurmax)
            {
                MessageBox.Show("CBEMA Zoom Min value must be less than Zoom Max.", "Zoom Settings", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (cbemapage.zoompnommin < CHART_MIN_PN || cbemapage.zoompnommin > CHART_MAX_PN)
            {
                MessageBox.Show("CBEMA Zoom %Min value must be between " + CHART_MIN_PN.ToString() + " and " + CHART_MAX_PN.ToString(), "Zoom Settings", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (cbemapage.zoompnommax < CHART_MIN_PN || cbemapage.zoompnommax > CHART_MAX_PN)
            {
                MessageBox.Show("CBEMA Zoom %Max value must be between " + CHART_MIN_PN.ToString() + " and " + CHART_MAX_PN.ToString() + ".", "Zoom Settings", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (cbemapage.zoompnommin > cbemapage.zoompnommax)
            {
                MessageBox.Show("CBEMA Zoom %Min value must be less than Zoom %Max.", "Zoom Settings", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Renders the on-screen panel at a script-given size and saves it as a PNG under the
        /// report path. Returns -1 on invalid input or a cancelled write, otherwise 0. It restores
        /// the interactive chart afterwards by clearing the size flag and refilling from the form's
        /// controls.
        /// </summary>
        public int ScriptGenImage(ScriptReportDefs.ReportScript rs, ScriptReportDefs.ITICBEMAPage cbemapage)
        {

            if (cbemapage.szhoriz == 0 || cbemapage.szvert == 0)
            {
                MessageBox.Show("ITI(CBEMA) Plot image size values must be non-zero.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return -1;
            }


            if (!ValidateZoomSettings(cbemapage)) return -1;

            ChartCfg chartcfg = new ChartCfg(rs, cbemapage);

            chartcfg.dtstart = rs.startdate;
            chartcfg.dtend = rs.enddate;

            chartcfg.charttitle = cbemapage.charttype;

            UpdateDataView(EVTDataView, chartcfg);
            FillChart(c1Chart1, EVTDataView, chartcfg);
            labTitle.Text = chartcfg.charttitle;

            if (rs.startdate == DateTime.MinValue)
            {
                labDate.Text = "";
            }
            else
            {
                labDate.Text = rs.startdate.ToString("MMM dd, yy HH:mm") + " - " + rs.enddate.ToString("MMM dd, yy HH:mm");
            }

            m_ChartSizeImage = true;
            m_ChartSizeHoriz = cbemapage.szhoriz;
            m_ChartSizeVert = cbemapage.szvert;

            // Layout and painting are each run twice, with pending messages processed in between,
            // so the resized chart and its labels are fully drawn before the panel is copied to
            // the bitmap.
            DrawForm();
            System.Windows.Forms.Application.DoEvents();
            DrawForm();
            System.Windows.Forms.Application.DoEvents();

            System.Drawing.Rectangle bitmapsize = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
            Bitmap bm = new Bitmap(bitmapsize.Width, bitmapsize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, bm, new Rectangle(0, 0, panel1.Width, panel1.Height));

            string ofname = cbemapage.fname;


            // The log postfix is added only when ".png" occurs after the first character. PNG mode
            // puts it in front of the whole name; otherwise it goes before the extension. For
            // example, "cbema.png" with postfix "_A" becomes "_Acbema.png" or "cbema_A.png".
            const string pngstr = @".png";
            int ipngstr = ofname.ToLower().IndexOf(pngstr);
            if (ipngstr > 0) //found .png string in filename...
            {
                string oldfname = ofname;
                if (ScriptEditor.m_PNGmode)
                    ofname = rs.logpostfix + ofname;
                else
                    ofname = oldfname.Substring(0, ipngstr) + rs.logpostfix + oldfname.Substring(ipngstr, oldfname.Length - ipngstr);
            }


            string fname = rs.reportpath;
            if (!fname.EndsWith("\\")) fname = fname + "\\";
            fname = fname + ofname;


            System.Drawing.Imaging.ImageFormat outputformat = System.Drawing.Imaging.ImageFormat.Png;
            int errcount = 0;
            // Each failed save waits 100 ms and retries. After six straight failures the user
            // chooses Retry, which restarts the count, or Cancel, which returns -1.
            while (true)
            {


                try
                {
                    bm.Save(System.IO.Path.GetFullPath(fname), outputformat);
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex);
                    errcount++;
                    if (errcount > 5)
                    {
                        if (MessageBox.Show("Unable to write file: " + fname + "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", @"Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                        {
                            m_ChartSizeImage = false;
                            return -1;
                        }
                        errcount = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }


            m_ChartSizeImage = false;
            FillChart();
            return 0;
        }

        /// <summary>
        /// Renders the report for a script page and exports it straight to PDF with no dialogs. A
        /// temporary PrintSetupReg carries the page's orientation and comment. A pageorient of 0
        /// means landscape.
        /// </summary>
        public int ScriptPrint(ScriptReportDefs.ReportScript rs, ScriptReportDefs.ITICBEMAPage cbemapage)
        {
            if (!ValidateZoomSettings(cbemapage)) return -1;

            ChartCfg chartcfg = new ChartCfg(rs, cbemapage);

            #region C1Preview
            C1.C1Preview.C1PrintDocument pd = new C1.C1Preview.C1PrintDocument();


            PrintSetupReg psr = new PrintSetupReg("");

            psr.m_Landscape = (cbemapage.pageorient == 0);
            psr.m_EnableComment = cbemapage.displaycomment;
            psr.m_RepComment = cbemapage.comment;

            RenderReport(pd, chartcfg, psr);

            string ofname = cbemapage.fname;

            // The ".pdf" postfix rule matches the PNG naming in ScriptGenImage.
            const string pdfstr = @".pdf";
            int ipdfstr = ofname.ToLower().IndexOf(pdfstr);
            if (ipdfstr > 0) //found .pdf string in filename...
            {
                string oldfname = ofname;
                if (ScriptEditor.m_PNGmode)
                    ofname = rs.logpostfix + ofname;
                else
                    ofname = oldfname.Substring(0, ipdfstr) + rs.logpostfix + oldfname.Substring(ipdfstr, oldfname.Length - ipdfstr);
            }

            string fname = rs.reportpath;
            if (!fname.EndsWith("\\")) fname = fname + "\\";
            fname = fname + ofname;

            C1.C1Preview.Export.PdfExporter pdfexp = new C1.C1Preview.Export.PdfExporter();

            pdfexp.Document = pd;
            pdfexp.DocumentInfo.Author = "";
            pdfexp.ShowOptions = false;
            pdfexp.Preview = false;

            int errcount = 0;
            // IOExceptions are retried every 100 ms, and the user is asked only after six in a
            // row. Any other exception prompts at once. Cancel returns -1 in both cases.
            while (true)
            {
                try
                {
                    pdfexp.Export(fname);
                }
                catch (System.IO.IOException ioexp)
                {
                    System.Console.WriteLine(ioexp);

                    errcount++;
                    if (errcount > 5)
                    {
                        if (MessageBox.Show(ioexp.Message + "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", @"Unable to Write File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                        {
                            return -1;
                        }
                        errcount = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception exp)
                {
                    System.Console.WriteLine(exp);
                    if (MessageBox.Show(exp.Message + "\n\nCheck to make sure you don't already\nhave the file open and try again.", @"Unable to Write File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
                    {
                        return -1;
                    }
                    continue;
                }
                break;
            }

            #endregion
            return 0;
        }

        /// <summary>
        /// These three handlers forward the annotation edit box's events to the annotation helper,
        /// which owns that text box.
        /// </summary>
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
        /// Annotations are drawn in the chart's Paint event, on top of the plotted data.
        /// </summary>
        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
            return;
        }

        /// <summary>
        /// Runs any fill that was deferred while m_InitFlag was set, for example after NewSite.
        /// </summary>
        private void CBEMAItic_Activated(object sender, EventArgs e)
        {
            if (m_FillRequest)
            {
                FillChart();
            }
        }

        private void cmbChartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        /// <summary>
        /// A right-click on the panel rebuilds the context menu. "Full Size" is offered only when
        /// full-size mode is off.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (!MainForm.m_ChartSizeFull) contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
            }
        }

        private void chkFilterSags_CheckedChanged(object sender, EventArgs e)
        {
            m_FilterSybCycSags = chkFilterSags.Checked;
            FillChart();
        }

        /// <summary>
        /// Ctrl+V sets the picker from clipboard text that parses as a date and ignores anything
        /// else. Ctrl+C copies the current value. Both keys are marked handled either way, so the
        /// control does not process them itself. dtZoomEnd_KeyDown does the same for the end
        /// picker.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime newval;
                if (DateTime.TryParse(Clipboard.GetText(), out newval))
                {
                    dtZoomStart.Value = newval;
                }
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime newval;
                if (DateTime.TryParse(Clipboard.GetText(), out newval))
                {
                    dtZoomEnd.Value = newval;
                }
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup of every control's initial size, text and event wiring.
        /// DrawForm repositions most of these controls at run time, so the positions set here
        /// mainly matter before the first paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CBEMAItic));
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.butResetZoom = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkColorCoded = new System.Windows.Forms.CheckBox();
            this.chkChan10 = new System.Windows.Forms.CheckBox();
            this.chkChan9 = new System.Windows.Forms.CheckBox();
            this.chkChan8 = new System.Windows.Forms.CheckBox();
            this.chkChan7 = new System.Windows.Forms.CheckBox();
            this.chkChan6 = new System.Windows.Forms.CheckBox();
            this.chkChan5 = new System.Windows.Forms.CheckBox();
            this.chkChan4 = new System.Windows.Forms.CheckBox();
            this.chkChan3 = new System.Windows.Forms.CheckBox();
            this.chkChan2 = new System.Windows.Forms.CheckBox();
            this.chkChan1 = new System.Windows.Forms.CheckBox();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.butZoomForward = new System.Windows.Forms.Button();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.chkDateTimeFilter = new System.Windows.Forms.CheckBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.labDate = new System.Windows.Forms.Label();
            this.labTitle = new System.Windows.Forms.Label();
            this.butCapture = new CalreRen.PictureButton();
            this.butPrint = new System.Windows.Forms.Button();
            this.cmbChartType = new System.Windows.Forms.ComboBox();
            this.labChartType = new System.Windows.Forms.Label();
            this.chkFilterSags = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.c1Chart1.Location = new System.Drawing.Point(3, 79);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(646, 374);
            this.c1Chart1.TabIndex = 3;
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
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(698, 186);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.TabIndex = 14;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkColorCoded);
            this.groupBox1.Controls.Add(this.chkChan10);
            this.groupBox1.Controls.Add(this.chkChan9);
            this.groupBox1.Controls.Add(this.chkChan8);
            this.groupBox1.Controls.Add(this.chkChan7);
            this.groupBox1.Controls.Add(this.chkChan6);
            this.groupBox1.Controls.Add(this.chkChan5);
            this.groupBox1.Controls.Add(this.chkChan4);
            this.groupBox1.Controls.Add(this.chkChan3);
            this.groupBox1.Controls.Add(this.chkChan2);
            this.groupBox1.Controls.Add(this.chkChan1);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(672, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(128, 162);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Channels";
            // 
            // chkColorCoded
            // 
            this.chkColorCoded.AutoSize = true;
            this.chkColorCoded.Location = new System.Drawing.Point(19, 140);
            this.chkColorCoded.Name = "chkColorCoded";
            this.chkColorCoded.Size = new System.Drawing.Size(85, 18);
            this.chkColorCoded.TabIndex = 28;
            this.chkColorCoded.Text = "Color Coded";
            this.chkColorCoded.UseVisualStyleBackColor = true;
            this.chkColorCoded.CheckedChanged += new System.EventHandler(this.chkColorCoded_CheckedChanged);
            // 
            // chkChan10
            // 
            this.chkChan10.AutoSize = true;
            this.chkChan10.Location = new System.Drawing.Point(65, 120);
            this.chkChan10.Name = "chkChan10";
            this.chkChan10.Size = new System.Drawing.Size(51, 18);
            this.chkChan10.TabIndex = 26;
            this.chkChan10.Text = "N->G";
            this.chkChan10.UseVisualStyleBackColor = true;
            this.chkChan10.CheckedChanged += new System.EventHandler(this.chkChan10_CheckedChanged);
            // 
            // chkChan9
            // 
            this.chkChan9.AutoSize = true;
            this.chkChan9.Location = new System.Drawing.Point(65, 100);
            this.chkChan9.Name = "chkChan9";
            this.chkChan9.Size = new System.Drawing.Size(56, 18);
            this.chkChan9.TabIndex = 25;
            this.chkChan9.Text = "L3->G";
            this.chkChan9.UseVisualStyleBackColor = true;
            this.chkChan9.CheckedChanged += new System.EventHandler(this.chkChan9_CheckedChanged);
            // 
            // chkChan8
            // 
            this.chkChan8.AutoSize = true;
            this.chkChan8.Location = new System.Drawing.Point(65, 58);
            this.chkChan8.Name = "chkChan8";
            this.chkChan8.Size = new System.Drawing.Size(55, 18);
            this.chkChan8.TabIndex = 24;
            this.chkChan8.Text = "L3->N";
            this.chkChan8.UseVisualStyleBackColor = true;
            this.chkChan8.CheckedChanged += new System.EventHandler(this.chkChan8_CheckedChanged);
            // 
            // chkChan7
            // 
            this.chkChan7.AutoSize = true;
            this.chkChan7.Location = new System.Drawing.Point(6, 120);
            this.chkChan7.Name = "chkChan7";
            this.chkChan7.Size = new System.Drawing.Size(56, 18);
            this.chkChan7.TabIndex = 23;
            this.chkChan7.Text = "L2->G";
            this.chkChan7.UseVisualStyleBackColor = true;
            this.chkChan7.CheckedChanged += new System.EventHandler(this.chkChan7_CheckedChanged);
            // 
            // chkChan6
            // 
            this.chkChan6.AutoSize = true;
            this.chkChan6.Location = new System.Drawing.Point(6, 78);
            this.chkChan6.Name = "chkChan6";
            this.chkChan6.Size = new System.Drawing.Size(55, 18);
            this.chkChan6.TabIndex = 22;
            this.chkChan6.Text = "L2->N";
            this.chkChan6.UseVisualStyleBackColor = true;
            this.chkChan6.CheckedChanged += new System.EventHandler(this.chkChan6_CheckedChanged);
            // 
            // chkChan5
            // 
            this.chkChan5.AutoSize = true;
            this.chkChan5.Location = new System.Drawing.Point(65, 16);
            this.chkChan5.Name = "chkChan5";
            this.chkChan5.Size = new System.Drawing.Size(60, 18);
            this.chkChan5.TabIndex = 21;
            this.chkChan5.Text = "L2->L3";
            this.chkChan5.UseVisualStyleBackColor = true;
            this.chkChan5.CheckedChanged += new System.EventHandler(this.chkChan5_CheckedChanged);
            // 
            // chkChan4
            // 
            this.chkChan4.AutoSize = true;
            this.chkChan4.Location = new System.Drawing.Point(6, 100);
            this.chkChan4.Name = "chkChan4";
            this.chkChan4.Size = new System.Drawing.Size(56, 18);
            this.chkChan4.TabIndex = 20;
            this.chkChan4.Text = "L1->G";
            this.chkChan4.UseVisualStyleBackColor = true;
            this.chkChan4.CheckedChanged += new System.EventHandler(this.chkChan4_CheckedChanged);
            // 
            // chkChan3
            // 
            this.chkChan3.AutoSize = true;
            this.chkChan3.Location = new System.Drawing.Point(6, 58);
            this.chkChan3.Name = "chkChan3";
            this.chkChan3.Size = new System.Drawing.Size(55, 18);
            this.chkChan3.TabIndex = 19;
            this.chkChan3.Text = "L1->N";
            this.chkChan3.UseVisualStyleBackColor = true;
            this.chkChan3.CheckedChanged += new System.EventHandler(this.chkChan3_CheckedChanged);
            // 
            // chkChan2
            // 
            this.chkChan2.AutoSize = true;
            this.chkChan2.Location = new System.Drawing.Point(6, 36);
            this.chkChan2.Name = "chkChan2";
            this.chkChan2.Size = new System.Drawing.Size(60, 18);
            this.chkChan2.TabIndex = 18;
            this.chkChan2.Text = "L3->L1";
            this.chkChan2.UseVisualStyleBackColor = true;
            this.chkChan2.CheckedChanged += new System.EventHandler(this.chkChan2_CheckedChanged);
            // 
            // chkChan1
            // 
            this.chkChan1.AutoSize = true;
            this.chkChan1.Location = new System.Drawing.Point(6, 16);
            this.chkChan1.Name = "chkChan1";
            this.chkChan1.Size = new System.Drawing.Size(60, 18);
            this.chkChan1.TabIndex = 17;
            this.chkChan1.Text = "L1->L2";
            this.chkChan1.UseVisualStyleBackColor = true;
            this.chkChan1.CheckedChanged += new System.EventHandler(this.chkChan1_CheckedChanged);
            // 
            // butZoomBack
            // 
            this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack.Location = new System.Drawing.Point(682, 186);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.TabIndex = 16;
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(774, 186);
            this.butZoomForward.Name = "butZoomForward";
            this.butZoomForward.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward.TabIndex = 17;
            this.butZoomForward.Text = ">";
            this.butZoomForward.UseVisualStyleBackColor = true;
            this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.chkDateTimeFilter);
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(254, 486);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 90);
            this.grpZoomSettings.TabIndex = 60;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Date/Time Range:";
            // 
            // chkDateTimeFilter
            // 
            this.chkDateTimeFilter.AutoSize = true;
            this.chkDateTimeFilter.Location = new System.Drawing.Point(10, 17);
            this.chkDateTimeFilter.Name = "chkDateTimeFilter";
            this.chkDateTimeFilter.Size = new System.Drawing.Size(59, 17);
            this.chkDateTimeFilter.TabIndex = 6;
            this.chkDateTimeFilter.Text = "Enable";
            this.chkDateTimeFilter.UseVisualStyleBackColor = true;
            this.chkDateTimeFilter.CheckedChanged += new System.EventHandler(this.chkDateTimeFilter_CheckedChanged);
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(174, 61);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 5;
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(174, 36);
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
            this.labZoomEnd.Location = new System.Drawing.Point(9, 64);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 3;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(6, 41);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 2;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(38, 61);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 1;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(38, 38);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 0;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.labTitle);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Location = new System.Drawing.Point(12, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(654, 467);
            this.panel1.TabIndex = 61;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnotEdit.Location = new System.Drawing.Point(558, 14);
            this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit.TabIndex = 74;
            this.AnnotEdit.Visible = false;
            this.AnnotEdit.WordWrap = false;
            this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
            this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
            this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
            // 
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Location = new System.Drawing.Point(263, 52);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(76, 13);
            this.labDate.TabIndex = 4;
            this.labDate.Text = "StartEndDates";
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(179, 10);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(260, 37);
            this.labTitle.TabIndex = 2;
            this.labTitle.Text = "ITI(CBEMA) Plot";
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
            this.butCapture.Location = new System.Drawing.Point(702, 238);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 59;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(682, 272);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 62;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // cmbChartType
            // 
            this.cmbChartType.FormattingEnabled = true;
            this.cmbChartType.Items.AddRange(new object[] {
            "ITI(CBEMA) Plot",
            "IEC 62040-3 Curve 1",
            "IEC 62040-3 Curve 2",
            "IEC 62040-3 Curve 3"});
            this.cmbChartType.Location = new System.Drawing.Point(90, 499);
            this.cmbChartType.Name = "cmbChartType";
            this.cmbChartType.Size = new System.Drawing.Size(121, 21);
            this.cmbChartType.TabIndex = 63;
            this.cmbChartType.SelectedIndexChanged += new System.EventHandler(this.cmbChartType_SelectedIndexChanged);
            // 
            // labChartType
            // 
            this.labChartType.AutoSize = true;
            this.labChartType.Location = new System.Drawing.Point(32, 502);
            this.labChartType.Name = "labChartType";
            this.labChartType.Size = new System.Drawing.Size(56, 13);
            this.labChartType.TabIndex = 64;
            this.labChartType.Text = "ChartType";
            // 
            // chkFilterSags
            // 
            this.chkFilterSags.AutoSize = true;
            this.chkFilterSags.Location = new System.Drawing.Point(678, 215);
            this.chkFilterSags.Name = "chkFilterSags";
            this.chkFilterSags.Size = new System.Drawing.Size(122, 17);
            this.chkFilterSags.TabIndex = 7;
            this.chkFilterSags.Text = "Filter Subcycle Sags";
            this.chkFilterSags.UseVisualStyleBackColor = true;
            this.chkFilterSags.CheckedChanged += new System.EventHandler(this.chkFilterSags_CheckedChanged);
            // 
            // CBEMAItic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(831, 596);
            this.Controls.Add(this.chkFilterSags);
            this.Controls.Add(this.labChartType);
            this.Controls.Add(this.cmbChartType);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butResetZoom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CBEMAItic";
            this.Text = "CBEMAItic";
            this.Activated += new System.EventHandler(this.CBEMAItic_Activated);
            this.Load += new System.EventHandler(this.CBEMAItic_Load);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.CBEMAItic_Scroll);
            this.SizeChanged += new System.EventHandler(this.CBEMAItic_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.CBEMAItic_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CBEMAItic_Paint);
            this.Resize += new System.EventHandler(this.CBEMAItic_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One limit-curve vertex. The constructor takes percent first and duration (seconds)
        /// second, while DrawRanges puts the duration on X.
        /// </summary>
        private class LimitPts
        {
            public float pn;
            public float dur;

            public LimitPts(float ipn, float idur)
            {
                pn = ipn;
                dur = idur;
            }
        }

        /// <summary>
        /// One zoom history entry, in the same units and with the same float.MinValue/MaxValue
        /// full-range sentinels as the m_Zoom fields.
        /// </summary>
        private class ZoomLoc
        {
            public float startd;
            public float endd;
            public float startpn;
            public float endpn;
        }

        /// <summary>
        /// Upper ITI(CBEMA) limit as a closed polygon. The first eight vertices run the curve from
        /// 100 s towards short durations. The rest come back along a copy offset by about 2 % and
        /// slightly longer durations, so the zone draws as a narrow red band tracing the limit
        /// rather than a filled area.
        /// </summary>
        private LimitPts[] m_CBEMAUpperLine =
                {
                    new LimitPts(110.0f,	100.0f),
                    new LimitPts(110.0f,	10.0f),
                    new LimitPts(110.0f,	0.5f),
                    new LimitPts(120.0f,	0.5f),
                    new LimitPts(120.0f,	0.02f),
                    new LimitPts(120.0f,	0.003f),
                    new LimitPts(140.0f,	0.003f),
                    new LimitPts(200.0f,	0.001f),
			        new LimitPts(500.0f,    0.0001666f),
			        new LimitPts(500.0f,    0.000175f),
                    new LimitPts(202.0f,	0.00105f),
                    new LimitPts(141.0f,	0.0032f),
			        new LimitPts(122.0f,    0.0032f),
			        new LimitPts(122.0f,    0.52f),
			        new LimitPts(112.0f,    0.52f),
			        new LimitPts(112.0f,    100.0f),
                };

        /// <summary>
        /// The lower ITI(CBEMA) limit is drawn the same way: out along the limit to 0 % at 0.02 s,
        /// then back along an offset copy 2 % lower and 0.001 s longer.
        /// </summary>
        private LimitPts[] m_CBEMALowerLine =
                {
                    new LimitPts(90.0f,     100.0f),
                    new LimitPts(90.0f,     10.0f),
                    new LimitPts(80.0f,     10.0f),
                    new LimitPts(80.0f,     0.5f),
                    new LimitPts(70.0f,     0.5f),
                    new LimitPts(70.0f,     0.02f),
                    new LimitPts(0.0f,      0.02f),
                    new LimitPts(0.0f,      0.021f),
                    new LimitPts(68.0f,     0.021f),
                    new LimitPts(68.0f,     0.52f),
                    new LimitPts(78.0f,     0.52f),
                    new LimitPts(78.0f,     10.4f),
                    new LimitPts(88.0f,     10.4f),
                    new LimitPts(88.0f,     100.0f),

                };


        /// <summary>
        /// Upper limit for IEC 62040-3 Curve 1 as an outline band, drawn out along the limit and
        /// back along an offset copy. The steps between 0.02 s and 0.1 s and the 130 % segment down
        /// to 1 µs form the curve.
        /// </summary>
        private LimitPts[] m_IEC62040_1_Upper =
                {
                    new LimitPts(110.0f,	100.0f),
                    new LimitPts(110.0f,	0.1f),
                    new LimitPts(111.0f,	0.1f),
                    new LimitPts(111.0f,	0.06f),
                    new LimitPts(112.0f,	0.06f),
                    new LimitPts(112.0f,	0.04f),
                    new LimitPts(114.0f,	0.04f),
                    new LimitPts(114.0f,	0.02f),
                    new LimitPts(130.0f,	0.005f),
                    new LimitPts(130.0f,	0.000001f),
			        new LimitPts(132.0f,    0.000001f),
                    new LimitPts(132.0f,	0.005f),

                    new LimitPts(116.0f,	0.02f),
			        new LimitPts(116.0f,	0.0425f),
			        new LimitPts(114.0f,	0.0425f),
			        new LimitPts(114.0f,	0.063f),
			        new LimitPts(113.0f,	0.063f),
			        new LimitPts(113.0f,	0.106f),
			        new LimitPts(112.0f,	0.106f),
			        new LimitPts(112.0f,	100.0f),
                };

        /// <summary>
        /// Lower limit for IEC 62040-3 Curve 1, mirroring the upper table about 100 %, with the
        /// same outline-band construction.
        /// </summary>
        private LimitPts[] m_IEC62040_1_Lower =
                {
                    new LimitPts(90.0f,	100.0f),
                    new LimitPts(90.0f,	0.1f),
                    new LimitPts(89.0f,	0.1f),
                    new LimitPts(89.0f,	0.06f),
                    new LimitPts(88.0f,	0.06f),
                    new LimitPts(88.0f,	0.04f),
                    new LimitPts(86.0f,	0.04f),
                    new LimitPts(86.0f,	0.02f),
                    new LimitPts(70.0f,	0.005f),
                    new LimitPts(70.0f,	0.000001f),
			        new LimitPts(68.0f,   0.000001f),
                    new LimitPts(68.0f,	0.005f),

                    new LimitPts(84.0f,	0.02f),
			        new LimitPts(84.0f,	0.0425f),
			        new LimitPts(86.0f,	0.0425f),
			        new LimitPts(86.0f,	0.063f),
			        new LimitPts(87.0f,	0.063f),
			        new LimitPts(87.0f,	0.106f),
			        new LimitPts(88.0f,	0.106f),
			        new LimitPts(88.0f,	100.0f),
                };



        /// <summary>
        /// Upper limit for IEC 62040-3 Curve 2. It extends the Curve 1 steps with a rise to 200 %
        /// at 1 ms that continues down to 1 µs.
        /// </summary>
        private LimitPts[] m_IEC62040_2_Upper =
                {
                    new LimitPts(110.0f,	100.0f),
                    new LimitPts(110.0f,	0.1f),
                    new LimitPts(111.0f,	0.1f),
                    new LimitPts(111.0f,	0.06f),
                    new LimitPts(112.0f,	0.06f),
                    new LimitPts(112.0f,	0.04f),
                    new LimitPts(114.0f,	0.04f),
                    new LimitPts(114.0f,	0.02f),
                    new LimitPts(120.0f,	0.02f),
                    new LimitPts(120.0f,	0.01f),
                    new LimitPts(135.0f,	0.004f),
                    new LimitPts(200.0f,	0.001f),
                    new LimitPts(200.0f,	0.000001f),
			        new LimitPts(202.0f,  0.000001f),
                    new LimitPts(202.0f,	0.001f),

                    new LimitPts(137.0f,	0.004f),
                    new LimitPts(122.0f,	0.01f),
                    new LimitPts(122.0f,	0.021f),
			        new LimitPts(116.0f,  0.021f),
			        new LimitPts(116.0f,  0.0425f),
			        new LimitPts(114.0f,  0.0425f),
			        new LimitPts(114.0f,  0.063f),
			        new LimitPts(113.0f,  0.063f),
			        new LimitPts(113.0f,  0.106f),
			        new LimitPts(112.0f,  0.106f),
			        new LimitPts(112.0f,  100.0f),
                };

        /// <summary>
        /// Lower limit for IEC 62040-3 Curve 2. It falls to 0 % at 1 ms; its offset edge at −2 %
        /// lies below the 0 % axis minimum, so the band meets the bottom of the chart.
        /// </summary>
        private LimitPts[] m_IEC62040_2_Lower =
                {
                    new LimitPts(90.0f,	100.0f),
                    new LimitPts(90.0f,	0.1f),
                    new LimitPts(89.0f,	0.1f),
                    new LimitPts(89.0f,	0.06f),
                    new LimitPts(88.0f,	0.06f),
                    new LimitPts(88.0f,	0.04f),
                    new LimitPts(86.0f,	0.04f),
                    new LimitPts(86.0f,	0.02f),
                    new LimitPts(80.0f,	0.02f),
                    new LimitPts(80.0f,	0.01f),
                    new LimitPts(65.0f,	0.004f),
                    new LimitPts(0.0f,	0.001f),
                    new LimitPts(0.0f,	0.000001f),
			        new LimitPts(-2.0f, 0.000001f),
                    new LimitPts(-2.0f,	0.001f),

                    new LimitPts(63.0f,   0.004f),
                    new LimitPts(78.0f,	0.01f),
                    new LimitPts(78.0f,	0.021f),
			        new LimitPts(84.0f,  0.021f),
			        new LimitPts(84.0f,  0.0425f),
			        new LimitPts(86.0f,  0.0425f),
			        new LimitPts(86.0f,  0.063f),
			        new LimitPts(87.0f,  0.063f),
			        new LimitPts(87.0f,  0.106f),
			        new LimitPts(88.0f,  0.106f),
			        new LimitPts(88.0f,  100.0f),
                };



        /// <summary>
        /// Upper limit for IEC 62040-3 Curve 3, with the same vertices as the Curve 2 upper table.
        /// </summary>
        private LimitPts[] m_IEC62040_3_Upper =
                {
                    new LimitPts(110.0f,	100.0f),
                    new LimitPts(110.0f,	0.1f),
                    new LimitPts(111.0f,	0.1f),
                    new LimitPts(111.0f,	0.06f),
                    new LimitPts(112.0f,	0.06f),
                    new LimitPts(112.0f,	0.04f),
                    new LimitPts(114.0f,	0.04f),
                    new LimitPts(114.0f,	0.02f),
                    new LimitPts(120.0f,	0.02f),
                    new LimitPts(120.0f,	0.01f),
                    new LimitPts(135.0f,	0.004f),
                    new LimitPts(200.0f,	0.001f),
                    new LimitPts(200.0f,	0.000001f),
			        new LimitPts(202.0f,  0.000001f),
                    new LimitPts(202.0f,	0.001f),

                    new LimitPts(137.0f,	0.004f),
                    new LimitPts(122.0f,	0.01f),
                    new LimitPts(122.0f,	0.021f),
			        new LimitPts(116.0f,  0.021f),
			        new LimitPts(116.0f,  0.0425f),
			        new LimitPts(114.0f,  0.0425f),
			        new LimitPts(114.0f,  0.063f),
			        new LimitPts(113.0f,  0.063f),
			        new LimitPts(113.0f,  0.106f),
			        new LimitPts(112.0f,  0.106f),
			        new LimitPts(112.0f,  100.0f),
                };

        /// <summary>
        /// Lower limit for IEC 62040-3 Curve 3. It has fewer, broader steps than Curve 2, stays at
        /// 80 % down to 0.1 s and reaches 0 % at 0.01 s.
        /// </summary>
        private LimitPts[] m_IEC62040_3_Lower =
                {
                    new LimitPts(80.0f,	100.0f),
                    new LimitPts(80.0f,	0.1f),
                    new LimitPts(63.0f,	0.1f),
                    new LimitPts(63.0f,	0.04f),
                    new LimitPts(52.0f,	0.02f),
                    new LimitPts(0.0f,	0.01f),
                    new LimitPts(0.0f,	0.000001f),
			        new LimitPts(-2.0f, 0.000001f),
                    new LimitPts(-2.0f,	0.0102f),
                    new LimitPts(50.0f, 0.0202f),
                    new LimitPts(61.0f,	0.04f),
                    new LimitPts(61.0f,	0.106f),
                    new LimitPts(78.0f,	0.106f),
                    new LimitPts(78.0f,	100.0f),
                 };
    }
}
