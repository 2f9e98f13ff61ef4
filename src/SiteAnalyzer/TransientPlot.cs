/*
 * Shows transient events from the shared event log table as a scatter chart of one amplitude
 * measure (peak percent, shape peak or shape average) against either date/time or duration, as one
 * colored series per voltage channel or as a single black series. The parameterless FillChart()
 * drives everything: it settles the date range, turns the current zoom entry into a DataView row
 * filter through UpdateDataView, copies that entry's limits into the axis fields through
 * RefreshZoomSettings, and then fills the chart and the filter text boxes. Zoom state is a history
 * list of ZoomLoc entries with a current index. Mouse drags, the Set buttons and
 * SetStartEndDateTime push new entries, and the arrow buttons move the index. m_PtLookup ties each
 * plotted point back to its row in the view so tooltips and double-clicks can find the event, and
 * RenderReport builds a printable page around an offscreen chart that is filled the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using C1.Win.C1Chart;
using C1.C1Preview;
using CalreRen;

namespace SiteAnalyzer
{
	public class TransientPlot : System.Windows.Forms.Form
	{
		/// <summary>
		/// Source table fetched from MainForm by name; the print path builds its own DataView over
		/// it so that printing leaves the screen view's filter alone.
		/// </summary>
		private System.Data.DataTable EVTTable;
		/// <summary>
		/// Filtered, time-sorted view behind the screen chart. Tooltips, double-clicks and
		/// EventActive all index into it through m_PtLookup, so its row order must match the order
		/// used in the last fill.
		/// </summary>
		private System.Data.DataView EVTDataView;

        private const float CHART_MIN_DUR = 0f;
        private const float CHART_MAX_DUR = 33.333332f;

        /// <summary>
        /// Signed amplitude with the largest magnitude found in the last fill, multiplied by 1.2.
        /// It sets the Y range whenever no Y zoom applies.
        /// </summary>
        private float m_MaxPeakVal;
        /// <summary>
        /// True from a left-button press inside the plot until release. The four ints are the pixel
        /// corners of the rubber band drawn by c1Chart1_PaintPlotArea.
        /// </summary>
        private bool m_ZoomActive = false;
        private int m_ZoomStartX;
        private int m_ZoomStartY;
        private int m_ZoomEndX;
        private int m_ZoomEndY;

        /// <summary>
        /// X axis limits taken from the current zoom entry; MinValue/MaxValue mean no limit.
        /// m_ZoomStartDt holds the X data coordinate where a drag began.
        /// </summary>
        private double m_ZoomStartD = double.MinValue;
        private double m_ZoomStartDt = double.MinValue;
        private double m_ZoomEndD = double.MaxValue;

        /// <summary>
        /// Y axis limits for the selected format, again with MinValue/MaxValue meaning no limit;
        /// m_ZoomStartPNt is the Y data coordinate where a drag began.
        /// </summary>
        private float m_ZoomStartPN = float.MinValue;
        private float m_ZoomStartPNt = float.MinValue;
        private float m_ZoomEndPN = float.MaxValue;

        private Annotations m_c1Chart1Annot;						// C1Chart  Annotations class

        /// <summary>
        /// Offscreen chart used only for printing. RenderReport replaces it on each run, and
        /// butPrint_Click disposes it after the preview closes.
        /// </summary>
        private C1Chart m_PrintChart = new C1Chart();

		/// <summary>
		/// One filter and zoom state. Each min/max pair left at MinValue/MaxValue is unbounded, and
		/// UpdateDataView applies a pair only when both ends are set. Durations use the text box
		/// units; the Param2 filter multiplies them by 1000.
		/// </summary>
		private class ZoomLoc
		{
			public System.DateTime startd;
			public System.DateTime endd;
			public double mindur;
			public double maxdur;
			public float minpeakper;
			public float maxpeakper;
			public float minshapepeak;
			public float maxshapepeak;
			public float minshapeavg;
			public float maxshapeavg;
		}

		/// <summary>
		/// Zoom history plus the index of the current entry. Entry 0 is the base that ZoomReset
		/// builds from the event log range. Pushing a new entry drops every entry after the current
		/// one, so going forward after a new zoom is no longer possible.
		/// </summary>
		private List<ZoomLoc> m_ZoomList = new List<ZoomLoc>();
		int m_ZoomIdx = 0;

        /// <summary>
        /// Indexed by channel index (channel number minus one), both for chart series and for the
        /// channel check box text colors.
        /// </summary>
        private Color[] SeriesColorTable = { System.Drawing.Color.Red, System.Drawing.Color.Black, System.Drawing.Color.Blue,
            System.Drawing.Color.DarkKhaki, System.Drawing.Color.DarkMagenta, System.Drawing.Color.DarkOliveGreen,
            System.Drawing.Color.DarkOrange, System.Drawing.Color.DarkOrchid, System.Drawing.Color.DarkRed,
            System.Drawing.Color.DarkSeaGreen, System.Drawing.Color.DarkSlateBlue, System.Drawing.Color.DarkTurquoise,
            System.Drawing.Color.GreenYellow, System.Drawing.Color.DeepPink };

		/// <summary>
		/// m_PtLookup[series][k] is the row index, in the DataView last passed to FillChart, of
		/// point k of that series.
		/// </summary>
		private List<int>[] m_PtLookup = new List<int>[10];

        /// <summary>
        /// Entry i is the check box for channel i + 1, matching the index layout of the GetVChans
        /// array.
        /// </summary>
        private CheckBox[] m_VChanCheckBoxes = new CheckBox[10];

        /// <summary>
        /// Set during NewSite so that check box handlers and FillChart return early instead of
        /// refilling once per changed box.
        /// </summary>
        private bool m_InitFlag = false;
        /// <summary>
        /// Records that a fill was asked for while the form could not draw. TransientPlot_Activated
        /// runs the pending fill.
        /// </summary>
        private bool m_FillRequest = false;

        private PrintSetupReg m_PrintSetupReg;	// Print Settings

        private System.ComponentModel.IContainer components;
        private CalreRen.PictureButton butCapture;
        private System.Windows.Forms.Button butZoomForward;
        private System.Windows.Forms.Button butZoomBack;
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
        private System.Windows.Forms.Button butResetZoom;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.GroupBox grpFormat;
        private System.Windows.Forms.RadioButton radTHD;
        private System.Windows.Forms.RadioButton radShapeAvg;
        private System.Windows.Forms.RadioButton radShapePeak;
        private System.Windows.Forms.RadioButton radPeakPerc;
        private System.Windows.Forms.GroupBox grpTime;
        private System.Windows.Forms.RadioButton radDateTime;
        private System.Windows.Forms.RadioButton radDuration;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpZoomSettings;
        private System.Windows.Forms.CheckBox chkDateTimeFilter;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;
        private System.Windows.Forms.Label labPeakPercMax;
        private System.Windows.Forms.TextBox txtPeakPercMax;
        private System.Windows.Forms.Label labPeakPercMin;
        private System.Windows.Forms.TextBox txtPeakPercMin;
        private System.Windows.Forms.CheckBox chkPeakPerc;
        private System.Windows.Forms.Label labMaxDur;
        private System.Windows.Forms.TextBox txtMaxDur;
        private System.Windows.Forms.Label labMinDur;
        private System.Windows.Forms.TextBox txtMinDur;
        private System.Windows.Forms.CheckBox chkDur;
        private System.Windows.Forms.Label labShapeAvgMax;
        private System.Windows.Forms.TextBox txtShapeAvgMax;
        private System.Windows.Forms.Label labShapeAvgMin;
        private System.Windows.Forms.TextBox txtShapeAvgMin;
        private System.Windows.Forms.CheckBox chkShapeAvg;
        private System.Windows.Forms.Label labShapePeakMax;
        private System.Windows.Forms.TextBox txtShapePeakMax;
        private System.Windows.Forms.Label labShapePeakMin;
        private System.Windows.Forms.TextBox txtShapePeakMin;
        private System.Windows.Forms.CheckBox chkShapePeak;
        private System.Windows.Forms.Button butSetPeakPerc;
        private System.Windows.Forms.Button butSetShapePeak;
        private System.Windows.Forms.Button butSetDuration;
        private System.Windows.Forms.Button butSetShapeAvg;
        private System.Windows.Forms.CheckBox chkColorCoded;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox AnnotEdit;

		/// <summary>
		/// Builds the form and its helpers in a set order. Controls come first, then the data view,
		/// chart settings, stored print settings and the annotation helper. The helper must exist
		/// before radDateTime is checked at the end, because that fires radDateTime_CheckedChanged,
		/// which calls the helper before it calls FillChart.
		/// </summary>
		public TransientPlot()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

            EVTTable = MainForm.GetDataTable("EventLogTable");
			EVTDataView = new System.Data.DataView(EVTTable);

			// Config the chart.
			ConfigChart(c1Chart1);

            // Print Setup Settings
            m_PrintSetupReg = new PrintSetupReg("TransientPlot");
            // Loads the stored print settings kept under "TransientPlot". butPrint_Click writes
            // them back after each preview.
            m_PrintSetupReg.ReadRegVals();

			// The annotation helper gets the chart, the hidden edit box and the shared context
			// menu. EventActive is its callback for asking whether an event id is currently
			// plotted.
			m_c1Chart1Annot = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
			m_c1Chart1Annot.SetEventActiveFunc(new Annotations.EventActiveFunc(EventActive));
            m_c1Chart1Annot.EnableRuler(false);
            m_c1Chart1Annot.SetVertUnit("");

            // Slot order must follow channel order, since VChan_CheckedChanged and RefreshVChans
            // use the same index for the array and the check box.
            m_VChanCheckBoxes[0] = chkChan1;
            m_VChanCheckBoxes[1] = chkChan2;
            m_VChanCheckBoxes[2] = chkChan3;
            m_VChanCheckBoxes[3] = chkChan4;
            m_VChanCheckBoxes[4] = chkChan5;
            m_VChanCheckBoxes[5] = chkChan6;
            m_VChanCheckBoxes[6] = chkChan7;
            m_VChanCheckBoxes[7] = chkChan8;
            m_VChanCheckBoxes[8] = chkChan9;
            m_VChanCheckBoxes[9] = chkChan10;

            // Configure chart axis fonts
            Font fnt = new Font("Verdana", 8, FontStyle.Regular);
            // Both axes share one 8-point Verdana font in black.
            this.c1Chart1.ChartArea.AxisX.Font = fnt;
            this.c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            this.c1Chart1.ChartArea.AxisY.Font = fnt;
            this.c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;

            // Each of these assignments fires its CheckedChanged handler, which ends in FillChart.
            // Unless the form is the active MDI child, that call only sets m_FillRequest.
            radDateTime.Checked = true;
            chkColorCoded.Checked = true;
		}

        /// <summary>
        /// Callback for the annotation helper. In duration mode it reports every id as inactive.
        /// Otherwise it scans the filtered view row by row, so any event removed by the type,
        /// channel or zoom filters also counts as inactive, and the cost grows with the number of
        /// visible rows.
        /// </summary>
        public bool EventActive(int evid)
        {
            if (radDuration.Checked)
            {
                return false;
            }

            int count = EVTDataView.Count;
            for (int i = 0; i < count; i++)
            {
                if (System.Convert.ToInt32(EVTDataView[i]["EventID"]) == evid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lays out every control by hand. TransientPlot_Paint calls it, so the layout is rebuilt
        /// on every paint, and the resize, scroll and visibility handlers only invalidate the form.
        /// For the designer client size of 820x567, the panel starts at 656 wide (820 - 128 - 36)
        /// and 428 high (567 - 115 - 24), before the size-mode checks below.
        /// </summary>
        private void DrawForm()
        {
            Rectangle clRect = this.DisplayRectangle;
            Rectangle wndRect = this.ClientRectangle;

            // Default panel area to window size without checkboxes and zoom settings.
            int panelheight = wndRect.Height - this.grpZoomSettings.Height - 16 - 8;
            int panelwidth = wndRect.Width - this.groupBox1.Width - 24 - 12;

            // Process Chart Size
            if (MainForm.m_ChartSizeFull == false)
            {
                // Fixed-size mode passes both values by ref so they can be converted from the
                // configured inch size to pixels. The full-size limits below do not apply in this
                // mode.
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref panelwidth, ref panelheight);
            }
            else
            {
                // Adjust for checkboxes and zoom setting space required.
                int minheight = this.groupBox1.Height + 8 +
                                this.grpFormat.Height + 8 +
                                this.grpTime.Height + 8 +
                                this.butResetZoom.Height + 8 +
                                this.butCapture.Height + 8 +
                                this.butPrint.Height;

                // Correct the height if less than the required height.
                if (panelheight < minheight)
                {
                    panelheight = minheight;
                }

                // Set Minimum width
                int minwidth = this.grpZoomSettings.Width;
                // Width never drops below the zoom settings group, which is centered under the
                // panel.
                if (panelwidth < minwidth)
                {
                    panelwidth = minwidth;
                }

            }

            // The display rectangle moves as the form scrolls (AutoScroll is on), so the panel
            // follows the scroll position.
            this.panel1.Location = new Point(clRect.X + 12, clRect.Y + 8);
            this.panel1.Size = new Size(panelwidth, panelheight);

            // Title
            this.label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            this.labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);

            // The chart fills the rest of the panel below the date label. The 2 px trim keeps it
            // inside the panel's single border.
            this.c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
            this.c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - this.c1Chart1.Location.Y - 2);
            this.c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);

            this.c1Chart1.ChartArea.Location = new Point(0, 0);
            this.c1Chart1.ChartArea.Size = new Size(this.c1Chart1.Size.Width, this.c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8); // don't cover the legend
            // The legend is centered horizontally, directly below the chart area, in the strip
            // left free above.
            this.c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2, this.c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);

            // Determine max width.
            int maxwidth = this.panel1.Width;
            if (maxwidth < this.grpZoomSettings.Width)
            {
                maxwidth = this.grpZoomSettings.Width;
            }

            // Position the checkbox and zoom settings
            this.groupBox1.Location = new Point(this.panel1.Location.X + maxwidth + 12, this.panel1.Location.Y);
            this.grpFormat.Location = new Point(this.groupBox1.Location.X, this.groupBox1.Location.Y + groupBox1.Height + 12);
            this.grpTime.Location = new Point(this.grpFormat.Location.X, this.grpFormat.Location.Y + grpFormat.Height + 12);
            this.butZoomBack.Location = new Point(this.grpTime.Location.X, this.grpTime.Location.Y + grpTime.Height + 12);
            this.butResetZoom.Location = new Point(this.butZoomBack.Location.X + this.butZoomBack.Size.Width, this.butZoomBack.Location.Y);
            this.butZoomForward.Location = new Point(this.butResetZoom.Location.X + this.butResetZoom.Size.Width, this.butZoomBack.Location.Y);
            this.butCapture.Location = new Point(this.butResetZoom.Location.X + (this.butResetZoom.Width - butCapture.Width) / 2, this.butResetZoom.Location.Y + this.butResetZoom.Height + 8);

            // The Print button appears only when MainForm.m_InHouse is set; otherwise it is hidden
            // and keeps its old position.
            this.butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
            {
                this.butPrint.Location = new Point(this.butResetZoom.Location.X, this.butCapture.Location.Y + butCapture.Height + 8);
            }

            // Centers the zoom group under the chart, but never left of the panel. A 652 px chart
            // and a 488 px group give 12 + 82 = 94.
            maxwidth = panel1.Location.X + (c1Chart1.Width - grpZoomSettings.Width) / 2;
            if (maxwidth < this.panel1.Location.X)
            {
                maxwidth = this.panel1.Location.X;
            }

            this.grpZoomSettings.Location = new Point(maxwidth, this.panel1.Location.Y + panel1.Height + 8);
        }

        /// <summary>
        /// Reloads the saved annotations for this chart id. It always returns true.
        /// </summary>
        public bool Import()
		{
            m_c1Chart1Annot.Load(AnnotationFile.ChartID.TransientPlot);
			return true;
		}

        /// <summary>
        /// Resets the view for a newly loaded site. While m_InitFlag is set, the check box handlers
        /// and FillChart return early, so the many check changes below do not each refill.
        /// FillChart still sets m_FillRequest, so the refill happens on the next FillChart call or
        /// form activation.
        /// </summary>
        public void NewSite()
        {
            // Need to clear out any datasource attached to the chart in case the RestorChart function 
            // doesn't call any of the C1Chart functions to actually change the chart data.
            // This was causing problems when switching between sites because the tooltip would point
            // to events in the previous site.
            c1Chart1.DataSource = null;

            m_InitFlag = true;

            // Rebuilds the history as one base entry spanning the event log range, which drops
            // every zoom made on the previous site.
            ZoomReset();

            radPeakPerc.Checked = true;
            chkPeakPerc.Checked = true;
            chkDur.Checked = true;
            chkShapePeak.Checked = true;
            chkShapeAvg.Checked = true;
            chkDateTimeFilter.Checked = true;

            m_VChanCheckBoxes[0] = chkChan1;
            m_VChanCheckBoxes[1] = chkChan2;
            m_VChanCheckBoxes[2] = chkChan3;
            m_VChanCheckBoxes[3] = chkChan4;
            m_VChanCheckBoxes[4] = chkChan5;
            m_VChanCheckBoxes[5] = chkChan6;
            m_VChanCheckBoxes[6] = chkChan7;
            m_VChanCheckBoxes[7] = chkChan8;
            m_VChanCheckBoxes[8] = chkChan9;
            m_VChanCheckBoxes[9] = chkChan10;

            m_InitFlag = false;
        }

        /// <summary>
        /// Writes a DataColumn expression into dv.RowFilter. It always limits rows to the two
        /// transient event types and drops rows of switched-off channels; the zoom entry adds
        /// optional range terms. For example, mindur 1.5 and maxdur 4 with Duration checked add
        /// "(Param2 &gt;= 1500) AND (Param2 &lt;= 4000)", and channel 3 switched off adds "ChanNum
        /// &lt;&gt; 3".
        /// </summary>
        private void UpdateDataView(DataView dv, System.DateTime dtStart, System.DateTime dtEnd)
        {
            string filter = "(EventType = 'Transient' OR EventType = 'HF Transient')";

            // The channel flag array is indexed from zero, so index i is ChanNum i + 1.
            bool[] vchan = MainForm.Get().GetVChans();

            // With an empty history only the type and channel terms apply.
            if (m_ZoomList.Count > 0)
            {
                // The date term uses the dates passed in, not the zoom entry's dates, so each
                // caller decides the range. It is skipped unless both ends are real values, and
                // the # marks delimit date literals in the expression.
                if ((dtStart != System.DateTime.MinValue) && (dtEnd != System.DateTime.MaxValue))
                {
                    filter += " AND (TimeStamp >= #" + dtStart.ToString() + "# AND TimeStamp <= #" + dtEnd.ToString() + "#)";
                }

                double mindur = m_ZoomList[m_ZoomIdx].mindur;
                double maxdur = m_ZoomList[m_ZoomIdx].maxdur;
                // Each range term needs its filter box checked and both bounds set; otherwise that
                // column is not restricted.
                if ((chkDur.Checked) && (mindur != double.MinValue) && (maxdur != double.MaxValue))
                {
                    filter += " AND ( (Param2 >= " +
                        (m_ZoomList[m_ZoomIdx].mindur * 1000.0).ToString() + ") AND (Param2 <= " +
                        (m_ZoomList[m_ZoomIdx].maxdur * 1000.0).ToString() + ") )";
                }

                float peakminperc = m_ZoomList[m_ZoomIdx].minpeakper;
                float peakmaxperc = m_ZoomList[m_ZoomIdx].maxpeakper;
                if ((chkPeakPerc.Checked) && (peakminperc != float.MinValue) && (peakmaxperc != float.MaxValue))
                {
                    filter += " AND ( (PeakPerc >= " + peakminperc.ToString() + ") AND (PeakPerc <= " + peakmaxperc.ToString() + ") )";
                }

                float minshapepeak = m_ZoomList[m_ZoomIdx].minshapepeak;
                float maxshapepeak = m_ZoomList[m_ZoomIdx].maxshapepeak;
                if ((chkShapePeak.Checked) && (minshapepeak != float.MinValue) && (maxshapepeak != float.MaxValue))
                {
                    filter += " AND ( (PeakShape >= " + minshapepeak.ToString() + ") AND (PeakShape <= " + maxshapepeak.ToString() + ") )";
                }

                float minshapeavg = m_ZoomList[m_ZoomIdx].minshapeavg;
                float maxshapeavg = m_ZoomList[m_ZoomIdx].maxshapeavg;
                if ((chkShapeAvg.Checked) && (minshapeavg != float.MinValue) && (maxshapeavg != float.MaxValue))
                {
                    filter += " AND ( (Shape >= " + minshapeavg.ToString() + ") AND (Shape <= " + maxshapeavg.ToString() + ") )";
                }
            }

            for (int i = 0; i < 10; i++)
            {
                if (vchan[i] == false)
                {
                    int channum = i + 1;
                    filter += " AND ChanNum <> " + channum.ToString();
                }
            }

            // Sorting by time fixes the row order that FillChart walks, and with it every index
            // stored in m_PtLookup.
            dv.Sort = "TimeStamp ASC";
            dv.RowFilter = filter;
        }

        /// <summary>
        /// Copies the current zoom entry into the axis limit fields that FillChart reads, then
        /// updates the zoom buttons. In duration mode X takes the duration bounds. In date mode,
        /// unset or unfiltered dates fall back to the event log range.
        /// </summary>
        private void RefreshZoomSettings()
        {
            if (m_ZoomList.Count == 0)
            {
                return;
            }

            if (radDuration.Checked == true)
            {
                m_ZoomStartD = m_ZoomList[m_ZoomIdx].mindur;
                m_ZoomEndD = m_ZoomList[m_ZoomIdx].maxdur;
            }
            else
            {
                System.DateTime startd;
                System.DateTime endd;

                startd = m_ZoomList[m_ZoomIdx].startd;
                endd = m_ZoomList[m_ZoomIdx].endd;

                if ((chkDateTimeFilter.Checked == false) || (startd == System.DateTime.MinValue) || (endd == System.DateTime.MaxValue))
                {
                    MainForm.Get().EventLogForm.GetStartEnd(ref startd, ref endd);
                }

                m_ZoomStartD = startd.ToOADate();
                m_ZoomEndD = startd.ToOADate();
            }

            // Y limits come only from the pair matching the selected format, and only when that
            // pair's filter box is checked. Otherwise they stay at the sentinels and FillChart
            // uses the full range.
            m_ZoomStartPN = float.MinValue;
            m_ZoomEndPN = float.MaxValue;
            if (radPeakPerc.Checked == true)
            {
                if (chkPeakPerc.Checked == true)
                {
                    m_ZoomStartPN = m_ZoomList[m_ZoomIdx].minpeakper;
                    m_ZoomEndPN = m_ZoomList[m_ZoomIdx].maxpeakper;
                }
            }
            else if (radShapeAvg.Checked == true)
            {
                if (chkShapeAvg.Checked == true)
                {
                    m_ZoomStartPN = m_ZoomList[m_ZoomIdx].minshapeavg;
                    m_ZoomEndPN = m_ZoomList[m_ZoomIdx].maxshapeavg;
                }
            }
            else
            {
                if (chkShapePeak.Checked == true)
                {
                    m_ZoomStartPN = m_ZoomList[m_ZoomIdx].minshapepeak;
                    m_ZoomEndPN = m_ZoomList[m_ZoomIdx].maxshapepeak;
                }
            }

            // With 3 entries and index 1, back, reset and forward are all enabled. Reset needs
            // more than the base entry.
            if (m_ZoomIdx < (m_ZoomList.Count - 1))
            {
                this.butZoomForward.Enabled = true;
            }
            else
            {
                this.butZoomForward.Enabled = false;
            }

            this.butResetZoom.Enabled = (m_ZoomList.Count > 1);

            if (m_ZoomIdx > 0)
            {
                this.butZoomBack.Enabled = true;
            }
            else
            {
                this.butZoomBack.Enabled = false;
            }
        }

		/// <summary>
		/// Applies the settings shared by the screen chart and the print chart. The chart area is
		/// sized from c1Chart1 even when ch is the print chart; RenderChart resizes that chart's
		/// area at the end. Automatic X limits are turned off so that FillChart sets them
		/// explicitly.
		/// </summary>
		private void ConfigChart(C1Chart ch)
		{
            ch.ChartArea.Margins.SetMargins(5, 5, 5, 5);

            ch.ChartArea.Location = new Point(0, 0);
            ch.ChartArea.Size = new Size(this.c1Chart1.Size.Width, this.c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8); // don't cover the legend

			// Show legend at bottom and center it.
			ch.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
			ch.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Auto;

			// X axes gridlines and labels
			ch.ChartArea.AxisX.Text = "Time";
            ch.ChartArea.AxisX.AnnotationRotation = -45;

			ch.ChartArea.AxisX.AutoMin = false;
			ch.ChartArea.AxisX.AutoMax = false;
			ch.ChartArea.AxisX.AutoOrigin = false;

			ch.ChartArea.AxisX.GridMajor.Visible = true;
			ch.ChartArea.AxisX.GridMajor.Thickness = 1;
			ch.ChartArea.AxisX.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;

			// Y axes gridlines and labels
			ch.ChartArea.AxisY.GridMajor.Visible = true;
			ch.ChartArea.AxisY.GridMajor.Thickness = 1;
			ch.ChartArea.AxisY.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;

		}

		/// <summary>
		/// Fills ch from dv. It builds per-series lists of amplitudes, X values and row indices,
		/// then turns them into chart series and sets the axes from the zoom fields. When color
		/// coding is off, all points go into series 0. m_PtLookup is shared: each call rebuilds it
		/// for the dv passed in, including calls made for the print chart.
		/// </summary>
		private void FillChart(C1Chart ch, DataView dv, System.DateTime dtStart, System.DateTime dtEnd)
		{
			int i;
			int j;
            bool showall;

			List<float>[] durlist = new List<float>[10];
			List<System.DateTime>[] dtlist = new List<System.DateTime>[10];
			List<float>[] alist = new List<float>[10];
			float a;
			float durf;
			System.DateTime dt;
            bool[] vchan;

			// Clear the chart
			ch.ChartGroups[0].ChartData.SeriesList.Clear();

			// With an empty view the series are cleared, and the axes, legend and lookup are left
			// as they were.
			if (dv.Count == 0)
			{
				return;
			}

			// See if showing single series or color coded.
            showall = chkColorCoded.Checked;

			// If showing all, then create data structures for each series.
			for (i = 0; i < 10; i++)
			{
				// Lists are created only for the series that will be used: all ten when color
				// coded, otherwise only series 0. The X list type follows the time mode.
				if ((showall == false) && (i != 0))
				{
					continue;
				}

				alist[i] = new List<float>();

                if (radDuration.Checked)
				{
					durlist[i] = new List<float>();
				}
				else
				{
					dtlist[i] = new List<System.DateTime>();
				}

				// Create point lookup array.
				m_PtLookup[i] = new List<int>();

			}

			a = 0;
			durf = 0;
			j = 0;
			m_MaxPeakVal = 0f;

			vchan = MainForm.Get().GetVChans();
			// Go through data and add the lists.
			for (i = 0; i < dv.Count; i++)
			{
				// ChanNum 1 to 10 maps to series 0 to 9. Rows for channels switched off in the
				// shared flags are skipped here as well as being filtered out by UpdateDataView.
				j = System.Convert.ToInt32(dv[i]["ChanNum"]) - 1;
                if (vchan[j] == false)
                {
                    continue;
                }

				// If not color coded, always select first series.
				int series = 0;
				if (showall == true)
				{
					series = j;
				}

                // Get Amplitude value
                if (radPeakPerc.Checked == true)
                {
                    // The format radio button decides which column supplies the Y value.
                    a = System.Convert.ToSingle(dv[i]["PeakPerc"]);
                }
                else if (radShapePeak.Checked == true)
                {
                    a = System.Convert.ToSingle(dv[i]["PeakShape"]);
                }
                else if (radShapeAvg.Checked == true)
                {
                    a = System.Convert.ToSingle(dv[i]["Shape"]);
                }

                // Keeps the signed value with the largest magnitude. Values 80 and -150 leave
                // -150, which the padding below turns into -180.
                if (Math.Abs(a) > Math.Abs(m_MaxPeakVal))
                {
                    m_MaxPeakVal = a;
                }

                alist[series].Add(a);

                if (radDuration.Checked == true)
				{
					durf = System.Convert.ToSingle(dv[i]["Param2"]) / 1000.0f;	// convert to milliseconds
                    durlist[series].Add(durf);
                }
                else
				{
					dt = System.Convert.ToDateTime(dv[i]["TimeStamp"]);
                    dtlist[series].Add(dt);
                }

                // Add to point lookup.
                m_PtLookup[series].Add(i);
			}

            // Pad top of graph by 20%
            m_MaxPeakVal = m_MaxPeakVal * 1.2f;

			// If showing all, then show series for all channels.
			int numseries = 1;
			// Color coding always creates ten series, including empty ones, so series index equals
			// channel index for both the lookup and the tooltip.
			if (showall == true)
			{
				numseries = 10;
			}

			// Begin updating of the chart.
			ch.BeginUpdate();

			// Create and add a data series for each voltage channel
			for (i = 0; i < numseries; i++)
			{
				ChartDataSeries cds = new ChartDataSeries();

                cds.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.None;
				Color color = SeriesColorTable[i];

				// If not color coded then use black.
				if (showall == false)
				{
					color = Color.Black;
				}

				cds.SymbolStyle.Color = color;
				cds.SymbolStyle.Shape = SymbolShapeEnum.Box;
                // The single uncoded series carries channel 1's label, but the legend is hidden in
                // that mode.
                cds.Label = MainForm.GetVoltChanLabel(i + 1);

				// Coded series for switched-off channels are hidden and left out of the legend,
				// yet they keep their slot so the indices stay aligned.
				if (showall == false)
				{
					cds.Display = SeriesDisplayEnum.Show;
					cds.LegendEntry = true;
				}
				else if (vchan[i] == true)
				{
					cds.Display = SeriesDisplayEnum.Show;
					cds.LegendEntry = true;
				}
				else
				{
					cds.Display = SeriesDisplayEnum.Hide;
					cds.LegendEntry = false;
				}

				// The X data type is set before the copy so the chart stores the values as singles
				// (duration) or as dates.
				if (radDuration.Checked == true)
				{
					cds.X.DataType = Type.GetType("System.Single");
                    cds.X.CopyDataIn(durlist[i].ToArray());
				}
				else
				{
                    cds.X.DataType = Type.GetType("System.DateTime");
                    cds.X.CopyDataIn(dtlist[i].ToArray());
				}
                cds.Y.CopyDataIn(alist[i].ToArray());

                ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(cds);
			}

			// Turn the legend off unless showing color coded.
			ch.Legend.Visible = showall;

			// Set the axis' and such.
			if (radPeakPerc.Checked == true)
			{
				ch.ChartArea.AxisY.Text = "% of Nominal";
            }
            else if (radShapePeak.Checked == true)
            {
                ch.ChartArea.AxisY.Text = "Shape Peak";
            }
            else if (radShapeAvg.Checked == true)
            {
                ch.ChartArea.AxisY.Text = "Shape Average";
            }

            // Major ticks are placed automatically and minor ticks are turned off.
            ch.ChartArea.AxisX.AutoMajor = true;
            ch.ChartArea.AxisX.AutoMinor = false;
            ch.ChartArea.AxisX.UnitMinor = 0;

            if (radDuration.Checked == true)
			{
				ch.ChartArea.AxisX.AnnoFormat = FormatEnum.DefaultDecimal;
				ch.ChartArea.AxisX.Text = "Duration (mSecs)";

				// The duration axis starts at 0 with an automatic maximum unless the Duration
				// filter is on and both zoom bounds are set.
				if ((chkDur.Checked == false) || (m_ZoomStartD == double.MinValue) ||
					(m_ZoomEndD == double.MaxValue))
				{
					ch.ChartArea.AxisX.Min = 0;
					ch.ChartArea.AxisX.Min = 0;
					ch.ChartArea.AxisX.AutoMax = true;
				}
				else
				{
					ch.ChartArea.AxisX.Min = m_ZoomStartD;
					ch.ChartArea.AxisX.Min = m_ZoomStartD;
					ch.ChartArea.AxisX.Max = m_ZoomEndD;
				}
			}
			else if (radDateTime.Checked == true)
			{
				ch.ChartArea.AxisX.Text = "Date/Time";

				// ts spans the range minus one second. A 3-minute range gives about 2 minutes 59
				// seconds, which is under 5 minutes, so the labels show seconds. An exact one-day
				// range comes out just under a day and shows hours and minutes.
				TimeSpan ts = new TimeSpan(0);
				System.DateTime dte = dtEnd.AddSeconds(-1.0);
				ts = dtStart.Subtract(dte);

				ch.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.FreeFormat;
				if (Math.Abs(ts.TotalMinutes) < 5.0)
				{
					ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
				}
				else if (Math.Abs(ts.TotalDays) < 1.0)
				{
					ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
				}
				else
				{
					ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
				}

				// A MinValue start means no range is known, so both X limits go back to automatic.
				if (dtStart != System.DateTime.MinValue)
				{
					ch.ChartArea.AxisX.Min = dtStart.ToOADate();
					ch.ChartArea.AxisX.Min = dtStart.ToOADate();
					ch.ChartArea.AxisX.Max = dtEnd.ToOADate();
				}
				else
				{
					ch.ChartArea.AxisX.AutoMin = true;
					ch.ChartArea.AxisX.AutoMax = true;
				}
			}

			// We always use the whole range in Y because if there are multiple channels, they all don't have
			// the same range (zoom is the same).
            if ((m_ZoomStartPN == float.MinValue) || (m_ZoomEndPN == float.MaxValue))
            {
                // Peak percent is drawn symmetric about zero, so an m_MaxPeakVal of -180 gives
                // -180 to 180. The shape formats run from 0 up to the magnitude.
                if (radPeakPerc.Checked == true)
                {
                    ch.ChartArea.AxisY.Min = -Math.Abs(m_MaxPeakVal);
                }
                else
                {
                    ch.ChartArea.AxisY.Min = 0;
                }
                ch.ChartArea.AxisY.Max = Math.Abs(m_MaxPeakVal);
			}
			else
			{
				ch.ChartArea.AxisY.Min = m_ZoomStartPN;
				ch.ChartArea.AxisY.Max = m_ZoomEndPN;
			}

			// End updating of the chart.
			ch.EndUpdate();
		}

		/// <summary>
		/// Screen entry point for a refill. The request is recorded first, and the method returns
		/// unless this form is the active MDI child and not initializing. TransientPlot_Activated
		/// later runs the pending request.
		/// </summary>
		private void FillChart()
		{
            m_FillRequest = true;
            if (MdiParent == null)
            {
                return;
            }
            if (MdiParent.ActiveMdiChild == null)
            {
                return;
            }
            if (MdiParent.ActiveMdiChild.Name != this.Name)
            {
                return;
            }
            if (m_InitFlag == true)
            {
                return;
            }
            m_FillRequest = false;

			float minp;
			float maxp;
			double mindur;
			double maxdur;
			System.DateTime startd;
			System.DateTime endd;
            float minshapepeak;
            float maxshapepeak;
            float minshapeavg;
            float maxshapeavg;

			startd = System.DateTime.MinValue;
			endd = System.DateTime.MaxValue;
			// Zoom dates apply only when the Date/Time filter is on and both ends are set.
			// Otherwise the range comes from the event log form.
			if ((m_ZoomList.Count > 0) && (chkDateTimeFilter.Checked == true))
			{
				startd = m_ZoomList[m_ZoomIdx].startd;
				endd = m_ZoomList[m_ZoomIdx].endd;
			}
			if ((chkDateTimeFilter.Checked == false) || (startd == System.DateTime.MinValue) || (endd == System.DateTime.MaxValue))
			{
				MainForm.Get().EventLogForm.GetStartEnd(ref startd, ref endd);
				// A start still at MaxValue after GetStartEnd is treated as no range, and nothing
				// is redrawn.
				if (startd == System.DateTime.MaxValue)
				{
					return;
				}
			}

			// Order matters: the filter must be set before the fill, and RefreshZoomSettings must
			// set the axis fields that the inner FillChart reads.
			UpdateDataView(EVTDataView, startd, endd);

            RefreshZoomSettings();

			FillChart(c1Chart1, EVTDataView, startd, endd);

            // Update data range display
            if (EVTDataView.Count == 0)
            {
                return;
            }

            // The pickers show the range actually used, and SetStartEndDateTime compares against
            // them to skip changes that alter nothing.
            dtZoomStart.Value = startd;
            dtZoomEnd.Value = endd;

			// Update zoom settings.
			labDate.Text = startd.ToString("MMM dd, yy HH:mm") + " - " + endd.ToString("MMM dd, yy HH:mm");

            // The text boxes show the current entry's bounds, or stay blank when a pair is unset.
            // The "0.0" format rounds to one decimal, so 2.36 shows as 2.4.
            mindur = m_ZoomList[m_ZoomIdx].mindur;
            maxdur = m_ZoomList[m_ZoomIdx].maxdur;
            if ((mindur != double.MinValue) && (maxdur != double.MaxValue))
			{
				// use max 1 decimal place
				this.txtMinDur.Text = mindur.ToString("0.0");
				this.txtMaxDur.Text = maxdur.ToString("0.0");
			}
			else
			{
				this.txtMinDur.Text = "";
				this.txtMaxDur.Text = "";
			}

			minp = m_ZoomList[m_ZoomIdx].minpeakper;
			maxp = m_ZoomList[m_ZoomIdx].maxpeakper;
			if ((minp != float.MinValue) && (maxp != float.MaxValue))
			{
				// peak % max 1 decimal place
				this.txtPeakPercMin.Text = minp.ToString("0.0");
				this.txtPeakPercMax.Text = maxp.ToString("0.0");
			}
			else
			{
				this.txtPeakPercMin.Text = "";
                this.txtPeakPercMax.Text = "";
			}

            minshapepeak = m_ZoomList[m_ZoomIdx].minshapepeak;
            maxshapepeak = m_ZoomList[m_ZoomIdx].maxshapepeak;
            if ((minshapepeak != float.MinValue) && (maxshapepeak != float.MaxValue))
            {
                // Shape Peak max 1 decimal place
                this.txtShapePeakMin.Text = minshapepeak.ToString("0.0");
                this.txtShapePeakMax.Text = maxshapepeak.ToString("0.0");
            }
            else
            {
                this.txtShapePeakMin.Text = "";
                this.txtShapePeakMax.Text = "";
            }

            minshapeavg = m_ZoomList[m_ZoomIdx].minshapeavg;
            maxshapeavg = m_ZoomList[m_ZoomIdx].maxshapeavg;
            if ((minshapeavg != float.MinValue) && (maxshapeavg != float.MaxValue))
            {
                // Shape Avg max 1 decimal place
                this.txtShapeAvgMin.Text = minshapeavg.ToString("0.0");
                this.txtShapeAvgMax.Text = maxshapeavg.ToString("0.0");
            }
            else
            {
                this.txtShapeAvgMin.Text = "";
                this.txtShapeAvgMax.Text = "";
            }

            // Always redraw the chart.
            Utils.MyRedraw(c1Chart1);

            // The layout is redone after the fill, and the annotation helper forgets its cached
            // tooltip because the points under it may have changed.
            DrawForm();

            m_c1Chart1Annot.ClearLastToolTip();
		}

        public void FillForm()
        {
            FillChart();
        }

        /// <summary>
        /// Draws the rubber band from normalized corners. A start of (300,80) and an end of
        /// (200,150) give a rectangle at (200,80) that is 100 wide and 70 high.
        /// </summary>
        private void c1Chart1_PaintPlotArea(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (m_ZoomActive == true)
            {
                Pen pen = new Pen(Color.DarkGray);
                pen.Width = 2f;

                int left;
                if (m_ZoomStartX < m_ZoomEndX)
                {
                    left = m_ZoomStartX;
                }
                else
                {
                    left = m_ZoomEndX;
                }

                int top;
                if (m_ZoomStartY < m_ZoomEndY)
                {
                    top = m_ZoomStartY;
                }
                else
                {
                    top = m_ZoomEndY;
                }

                Rectangle rect = new Rectangle(left, top, Math.Abs(m_ZoomStartX - m_ZoomEndX), Math.Abs(m_ZoomStartY - m_ZoomEndY));
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// ResizeChart is handed to the dialog as its redraw callback. The context menu is emptied
        /// afterwards because its items are added again on each right-click.
        /// </summary>
        private void Size_Click(object sender, System.EventArgs e)
        {
            ChartSizeDialog csd = new ChartSizeDialog();
            csd.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            csd.m_RedrawChartFunc = new RedrawChart(ResizeChart);
            csd.ShowDialog();

            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        /// <summary>
        /// Switches to full-size layout; DrawForm then sizes the panel from the window.
        /// </summary>
        private void FullScreen_Click(object sender, System.EventArgs e)
        {
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        /// <summary>
        /// Callback from the chart size dialog. It leaves full-size mode so DrawForm uses the inch
        /// size.
        /// </summary>
        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }

        /// <summary>
        /// In date/time mode the annotation helper sees the press first. If it takes the press, the
        /// size entries are added to the context menu and no drag starts. Otherwise a left press
        /// inside a drawn plot starts a zoom drag, with the point clamped to the plot edges: on a
        /// plot spanning x 50 to 550, a press at x 30 starts at 50.
        /// </summary>
        private void c1Chart1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((radDuration.Checked == false) && m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (MainForm.m_ChartSizeFull == false)
                {
                    contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
                }
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }

            if (c1Chart1.ChartArea.PlotArea.Size.Width < 0)
            {
                return;
            }

            // Keep the start point within the plot area.
            int left = c1Chart1.ChartArea.PlotArea.Location.X;
            int right = left + c1Chart1.ChartArea.PlotArea.Size.Width;
            int top = c1Chart1.ChartArea.PlotArea.Location.Y;
            int bottom = top + c1Chart1.ChartArea.PlotArea.Size.Height;

            int x = e.X;
            if (x < left)
            {
                x = left;
            }
            if (x > right)
            {
                x = right;
            }

            int y = e.Y;
            if (y < top)
            {
                y = top;
            }
            if (y > bottom)
            {
                y = bottom;
            }

            double xd = 0;
            double yd = 0;
            // The drag starts only if the pixel converts to data coordinates. The start is kept
            // both as pixels, for drawing, and as data values, for the zoom.
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(x, y, ref xd, ref yd))
            {
                m_ZoomStartDt = xd;
                m_ZoomStartPNt = (float)yd;
                m_ZoomStartX = x;
                m_ZoomEndX = x;
                m_ZoomStartY = y;
                m_ZoomEndY = y;
                m_ZoomActive = true;
            }
        }

        /// <summary>
        /// Annotation moves take priority. During a drag, a move without the left button cancels
        /// the drag, which covers a release that the chart never saw. Otherwise the end corner is
        /// clamped to the plot and the chart is invalidated so PaintPlotArea redraws the band.
        /// Outside a drag, the annotation helper may set the cursor.
        /// </summary>
        private void c1Chart1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseMove(e))
            {
                return;
            }

            if (m_ZoomActive == true)
            {
                if (e.Button != MouseButtons.Left)
                {
                    m_ZoomActive = false;
                    return;
                }

                int left = c1Chart1.ChartArea.PlotArea.Location.X;
                int right = left + c1Chart1.ChartArea.PlotArea.Size.Width;
                int top = c1Chart1.ChartArea.PlotArea.Location.Y;
                int bottom = top + c1Chart1.ChartArea.PlotArea.Size.Height;

                if (e.X < left)
                {
                    m_ZoomEndX = left;
                }
                else if (e.X > right)
                {
                    m_ZoomEndX = right;
                }
                else
                {
                    m_ZoomEndX = e.X;
                }

                if (e.Y < top)
                {
                    m_ZoomEndY = top;
                }
                else if (e.Y > bottom)
                {
                    m_ZoomEndY = bottom;
                }
                else
                {
                    m_ZoomEndY = e.Y;
                }

                c1Chart1.Invalidate();
                return;
            }

            Cursor cursor = this.Cursor;
            if (m_c1Chart1Annot.AnnotCursor(e, ref cursor))
            {
                this.Cursor = cursor;
            }
        }

        /// <summary>
        /// Ends a drag and turns it into a zoom entry unless the box is too small.
        /// </summary>
        private void c1Chart1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseUp(e))
            {
                return;
            }

            if (m_ZoomActive == false)
            {
                return;
            }

            m_ZoomActive = false;

            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }

            // Keep the end point within the plot area.
            int left = c1Chart1.ChartArea.PlotArea.Location.X - 1;
            int right = left + c1Chart1.ChartArea.PlotArea.Size.Width + 1;
            int top = c1Chart1.ChartArea.PlotArea.Location.Y;
            int bottom = top + c1Chart1.ChartArea.PlotArea.Size.Height;

            int x = e.X;
            if (x < left)
            {
                x = left;
            }
            if (x > right)
            {
                x = right;
            }

            int y = e.Y;
            if (y < top)
            {
                y = top;
            }
            if (y > bottom)
            {
                y = bottom;
            }

            double xd = 0;
            double yd = 0;
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(x, y, ref xd, ref yd) == false)
            {
                return;
            }

            // Ignore zoom areas that are too small.
            float minydelta = 0f;
            if (radPeakPerc.Checked == true)
            {
                minydelta = 1f;
            }
            else
            {
                minydelta = 0.01f;
            }

            if ((Math.Abs(xd - m_ZoomStartDt) < 0.00001) || (Math.Abs(yd - m_ZoomStartPNt) < minydelta))
            {
                c1Chart1.Invalidate();
                return;
            }

            double startd = m_ZoomStartDt;
            double endd = xd;
            float starty = m_ZoomStartPNt;
            float endy = (float)yd;

            // Both pairs are normalized so that a drag in any direction gives start below end.
            if (startd >= endd)
            {
                double tmp = startd;
                startd = endd;
                endd = tmp;
            }

            if (starty >= endy)
            {
                float tmp = starty;
                starty = endy;
                endy = tmp;
            }

            // Limit to the current axis ranges.
            if (startd < c1Chart1.ChartArea.AxisX.Min)
            {
                startd = c1Chart1.ChartArea.AxisX.Min;
            }
            if (endd > c1Chart1.ChartArea.AxisX.Max)
            {
                endd = c1Chart1.ChartArea.AxisX.Max;
            }
            if (starty < c1Chart1.ChartArea.AxisY.Min)
            {
                starty = (float)c1Chart1.ChartArea.AxisY.Min;
            }
            if (endy > c1Chart1.ChartArea.AxisY.Max)
            {
                endy = (float)c1Chart1.ChartArea.AxisY.Max;
            }

            // Push the new entry, then refill, which rebuilds the filter and axes from it.
            ZoomAdd(startd, endd, starty, endy);

            FillChart();
        }

        /// <summary>
        /// Drops all history back to the base entry and refills.
        /// </summary>
        private void butResetZoom_Click(object sender, System.EventArgs e)
        {
            ZoomReset();

            FillChart();
        }

		private void CBEMAItic_SizeChanged(object sender, System.EventArgs e)
		{
			this.Invalidate(true);
		}

		/// <summary>
		/// Builds the hover text from the view row found through m_PtLookup. Param1 is shown as
		/// volts and Param2 / 1000 as msecs, and the amplitude comes from the plotted Y value,
		/// formatted for the chosen format. In date/time mode the text is also passed to the
		/// annotation helper. If the transient form has no MDI parent, hovering also selects the
		/// event there.
		/// </summary>
		private void c1Chart1_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e)
		{
			float durf;
			float val;
			float ms;
			int evid;
			System.DateTime dt;
			int lookupidx;

            if (e.PointIndex >= 0)
            {
                lookupidx = m_PtLookup[e.SeriesIndex][e.PointIndex];

                C1.Win.C1Chart.ChartDataSeries ds = this.c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[e.SeriesIndex];

                val = System.Convert.ToSingle(EVTDataView[lookupidx]["Param1"]);
                durf = System.Convert.ToSingle(EVTDataView[lookupidx]["Param2"]) / 1000.0f;

                float amplitude = (float)ds.Y[e.PointIndex];

                ms = System.Convert.ToSingle(EVTDataView[lookupidx]["TimeStampMS"]);
                evid = System.Convert.ToInt32(EVTDataView[lookupidx]["EventID"]);
                dt = System.Convert.ToDateTime(EVTDataView[lookupidx]["TimeStamp"]);

                string desc = dt.ToString("MMM dd, yy HH:mm:ss") + ms.ToString(".000") + "\r\n";
                desc = desc + "Event: " + evid.ToString() + " " + System.Convert.ToString(EVTDataView[lookupidx]["Channel"]) +
                    " " + val.ToString("0") + " volts - " +
                    durf.ToString("0.0") + "msecs";

                if (radPeakPerc.Checked)
                {
                    desc = desc + "\r\n" + amplitude.ToString("0.0") + "%";
                }
                else if (radShapePeak.Checked)
                {
                    desc = desc + "\r\n" + amplitude.ToString("0.00");
                }
                else if (radShapeAvg.Checked)
                {
                    desc = desc + "\r\n" + amplitude.ToString("0.00");
                }
                else if (radTHD.Checked)
                {
                    desc = desc + "\r\n" + amplitude.ToString("0.0") + "%";
                }

                e.TooltipText = desc;

                if (radDuration.Checked == false)
                {
                    m_c1Chart1Annot.SetLastToolTip(e, desc, evid, ds);
                }

                if (MainForm.Get().TransientForm.MdiParent == null)
                {
                    MainForm.Get().TransientForm.SetEventID(evid);
                }
            }
		}

		/// <summary>
		/// Finds the point nearest in Y, maps it through m_PtLookup to its row, then opens
		/// transient events in the transient form or sends other event types to the event log form.
		/// The transient form is brought forward only when it has an MDI parent.
		/// </summary>
		private void c1Chart1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int seriesIndex = 0;
			int pointIndex = 0;
			int iX = 0;

			this.c1Chart1.ChartGroups[0].CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.YCoord, ref seriesIndex, ref pointIndex, ref iX);

			if (pointIndex < 0)
			{
				return;
			}

			int looksel = m_PtLookup[seriesIndex][pointIndex];

            int evid = System.Convert.ToInt32(EVTDataView[looksel]["EventID"]);
            string evType = System.Convert.ToString(EVTDataView[looksel]["EventType"]);

            if ((evType == "Transient") || (evType == "HF Transient"))
            {
                MainForm.Get().TransientForm.SetEventID(evid);
                if (MainForm.Get().TransientForm.MdiParent != null)
                {
                    this.SendToBack();
                    MainForm.Get().TransientForm.Visible = true;
                    MainForm.Get().TransientForm.Activate();
                }
            }

            // Show the event log form for this event.
            else
            {
                MainForm.Get().EventLogForm.GoToEventID(System.Convert.ToInt32(EVTDataView[looksel]["EventID"]), 0);
            }
		}

        /// <summary>
        /// Copies the shared channel flags onto the check boxes. Only boxes whose state actually
        /// changes fire their handlers, and each of those refills the chart.
        /// </summary>
        public void RefreshVChans()
        {
            bool[] vchans = MainForm.Get().GetVChans();

            for (int i = 0; i < 10; i++)
            {
                this.m_VChanCheckBoxes[i].Checked = vchans[i];
            }
        }

        /// <summary>
        /// Writes the box state into the array GetVChans returns, asks MainForm to refresh channel
        /// views, then refills this chart.
        /// </summary>
        private void VChan_CheckedChanged(int chan)
        {
            bool[] vchan = MainForm.Get().GetVChans();

            vchan[chan] = m_VChanCheckBoxes[chan].Checked;

            MainForm.Get().RefreshVChans();

            FillChart();
        }

        /// <summary>
        /// Each channel handler passes its channel number minus one.
        /// </summary>
        private void chkChan1_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(0);
        }

        private void chkChan2_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(1);
        }

        private void chkChan3_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(2);
        }

        private void chkChan4_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(3);
        }

        private void chkChan5_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(4);
        }

        private void chkChan6_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(5);
        }

        private void chkChan7_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(6);
        }

        private void chkChan8_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(7);
        }

        private void chkChan9_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(8);
        }

        private void chkChan10_CheckedChanged(object sender, System.EventArgs e)
        {
            VChan_CheckedChanged(9);
        }

        /// <summary>
        /// Pushes an entry after the current one and makes it current, dropping every later entry
        /// first. With 4 entries and index 1, entries 2 and 3 are removed, the new one lands at
        /// index 2, and the count becomes 3.
        /// </summary>
        private void ZoomAdd(ZoomLoc zoomloc)
        {
            int i = m_ZoomList.Count - m_ZoomIdx - 1;
            if (i > 0)
            {
                m_ZoomList.RemoveRange(m_ZoomIdx + 1, i);
            }

            m_ZoomList.Add(zoomloc);
            m_ZoomIdx++;
        }

		/// <summary>
		/// Pushes a drag zoom. At the end of the history a new reset entry is appended; otherwise
		/// the next entry is reused and everything after it removed. The entry starts as a copy of
		/// the previous one so other filters carry over. X goes into the duration pair or, through
		/// FromOADate, into the date pair, and Y goes only into the pair matching the format.
		/// </summary>
		private void ZoomAdd(double startd, double endd, float starty, float endy)
		{
			ZoomLoc zoomloc;

            if ((m_ZoomIdx + 1) == m_ZoomList.Count)
            {
                zoomloc = new ZoomLoc();
                ZoomLocReset(ref zoomloc);
                m_ZoomList.Add(zoomloc);
                m_ZoomIdx = m_ZoomList.Count - 1;
            }
            else
            {
                m_ZoomIdx++;

                int i = m_ZoomList.Count - m_ZoomIdx - 1;
                if (i > 0)
                {
                    m_ZoomList.RemoveRange(m_ZoomIdx + 1, i);
                }

                zoomloc = m_ZoomList[m_ZoomIdx];
            }

			zoomloc.startd = m_ZoomList[m_ZoomIdx - 1].startd;
			zoomloc.endd = m_ZoomList[m_ZoomIdx - 1].endd;
			zoomloc.mindur = m_ZoomList[m_ZoomIdx - 1].mindur;
			zoomloc.maxdur = m_ZoomList[m_ZoomIdx - 1].maxdur;
			zoomloc.minpeakper = m_ZoomList[m_ZoomIdx - 1].minpeakper;
			zoomloc.maxpeakper = m_ZoomList[m_ZoomIdx - 1].maxpeakper;
            zoomloc.minshapeavg = m_ZoomList[m_ZoomIdx - 1].minshapeavg;
            zoomloc.maxshapeavg = m_ZoomList[m_ZoomIdx - 1].maxshapeavg; 
            zoomloc.minshapepeak = m_ZoomList[m_ZoomIdx - 1].minshapepeak;
            zoomloc.maxshapepeak = m_ZoomList[m_ZoomIdx - 1].maxshapepeak;

			// Add duration to zoom list if showing by duration.
			if (radDuration.Checked == true)
			{
				zoomloc.mindur = startd;
				zoomloc.maxdur = endd;
			}
			else
			{
				zoomloc.startd = System.DateTime.FromOADate(startd);
				zoomloc.endd = System.DateTime.FromOADate(endd);
			}

			// If zooming in Y as well, then do it.
			if ((starty != float.MinValue) && (endy != float.MaxValue))
			{
				if (radPeakPerc.Checked == true)
				{
					zoomloc.minpeakper = starty;
					zoomloc.maxpeakper = endy;
				}
                else if (radShapeAvg.Checked == true)
                {
                    zoomloc.minshapeavg = starty;
                    zoomloc.maxshapeavg = endy;
                }
				else
				{
                    zoomloc.minshapepeak = starty;
                    zoomloc.maxshapepeak = endy;
                }
			}
		}

        /// <summary>
        /// Sets every pair to its MinValue/MaxValue sentinels, which means no limit on any filter.
        /// </summary>
        private void ZoomLocReset(ref ZoomLoc zoomloc)
        {
            zoomloc.startd = System.DateTime.MinValue;
            zoomloc.endd = System.DateTime.MaxValue;
            zoomloc.mindur = double.MinValue;
            zoomloc.maxdur = double.MaxValue;
            zoomloc.minpeakper = float.MinValue;
            zoomloc.maxpeakper = float.MaxValue;
            zoomloc.minshapepeak = float.MinValue;
            zoomloc.maxshapepeak = float.MaxValue;
            zoomloc.minshapeavg = float.MinValue;
            zoomloc.maxshapeavg = float.MaxValue;            
        }

        /// <summary>
        /// Leaves exactly one entry at index 0: no value limits, dates from the event log form.
        /// Because DateTimePicker rejects values outside its allowed range, the pickers are set
        /// only when real dates came back.
        /// </summary>
        private void ZoomReset()
        {
            m_ZoomIdx = 0;
            m_ZoomList.Clear();

            ZoomLoc zoomloc = new ZoomLoc();

            ZoomLocReset(ref zoomloc);

            System.DateTime dtStart = System.DateTime.MinValue;
            System.DateTime dtEnd = System.DateTime.MaxValue;
            MainForm.Get().EventLogForm.GetStartEnd(ref dtStart, ref dtEnd);

            zoomloc.startd = dtStart;
            zoomloc.endd = dtEnd;

            m_ZoomList.Add(zoomloc);

            if (dtStart != System.DateTime.MinValue)
            {
                dtZoomStart.Value = dtStart;
            }

            if (dtEnd != System.DateTime.MaxValue)
            {
                dtZoomEnd.Value = dtEnd;
            }
        }

        /// <summary>
        /// Steps back one entry; the entries are kept so forward can return.
        /// </summary>
        private void butZoomBack_Click(object sender, System.EventArgs e)
        {
            if (m_ZoomIdx == 0)
            {
                return;
            }

            m_ZoomIdx--;

            FillChart();
        }

        /// <summary>
        /// Steps forward when a later entry exists.
        /// </summary>
        private void butZoomForward_Click(object sender, System.EventArgs e)
        {
            if ((m_ZoomIdx + 1) >= m_ZoomList.Count)
            {
                return;
            }

            m_ZoomIdx++;

            FillChart();
        }

        /// <summary>
        /// Invalidating the form and its children leads to Paint, which reruns DrawForm.
        /// </summary>
        private void c1Chart1_VisibleChanged(object sender, System.EventArgs e)
        {
            this.Invalidate(true);
        }

        private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            Rectangle rect;
            Bitmap bm;

            rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);

            bm = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            Utils.DrawToBitmap(panel1, bm, new Rectangle(0, 0, panel1.Width, panel1.Height));

            butCapture.SaveBitmap(bm, e.SavingType);
        }

        /// <summary>
        /// The whole layout is recomputed on each paint of the form.
        /// </summary>
        private void TransientPlot_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawForm();
        }

        private void TransientPlot_Resize(object sender, System.EventArgs e)
        {
            this.Invalidate(true);
        }

        private void TransientPlot_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            this.Invalidate(true);
        }

        private void TransientPlot_SizeChanged(object sender, System.EventArgs e)
        {
            this.Invalidate(true);
        }

        private void TransientPlot_VisibleChanged(object sender, System.EventArgs e)
        {
            this.Invalidate(true);
        }

		/// <summary>
		/// Switching radio buttons fires CheckedChanged on both the old and the new button, so a
		/// switch can run FillChart twice.
		/// </summary>
		private void radPeakPerc_CheckedChanged(object sender, System.EventArgs e)
		{
			FillChart();
		}

        private void radShapePeak_CheckedChanged(object sender, System.EventArgs e)
        {
            FillChart();
        }

        private void radShapeAvg_CheckedChanged(object sender, System.EventArgs e)
        {
            FillChart();
        }

        private void radTHD_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void radDuration_CheckedChanged(object sender, System.EventArgs e)
        {
            FillChart();
        }

        /// <summary>
        /// The annotation ruler is available only in date/time mode.
        /// </summary>
        private void radDateTime_CheckedChanged(object sender, System.EventArgs e)
        {
            m_c1Chart1Annot.EnableRuler(radDateTime.Checked);

            FillChart();
        }

		/// <summary>
		/// Pushes a new entry with the given dates, carrying over the current value filters, and
		/// shows the dates in the pickers. When forcefilter is set, checking the Date/Time box may
		/// itself trigger a refill before the final one.
		/// </summary>
		public void SetStartEndDateTime(System.DateTime dtStart, System.DateTime dtEnd, bool forcefilter)
		{
			// Don't do anything if nothing is being changed.
			if ((this.dtZoomStart.Value == dtStart) && (this.dtZoomEnd.Value == dtEnd))
			{
				return;
			}

            ZoomLoc zoomloc = new ZoomLoc();

            zoomloc.startd = dtStart;
            zoomloc.endd = dtEnd;
            zoomloc.mindur = m_ZoomList[m_ZoomIdx].mindur;
            zoomloc.maxdur = m_ZoomList[m_ZoomIdx].maxdur;
            zoomloc.minpeakper = m_ZoomList[m_ZoomIdx].minpeakper;
            zoomloc.maxpeakper = m_ZoomList[m_ZoomIdx].maxpeakper;
            zoomloc.minshapeavg = m_ZoomList[m_ZoomIdx].minshapeavg;
            zoomloc.maxshapeavg = m_ZoomList[m_ZoomIdx].maxshapeavg;
            zoomloc.minshapepeak = m_ZoomList[m_ZoomIdx].minshapepeak;
            zoomloc.maxshapepeak = m_ZoomList[m_ZoomIdx].maxshapepeak;

            ZoomAdd(zoomloc);

            this.dtZoomStart.Value = dtStart;
            this.dtZoomEnd.Value = dtEnd;

			if (forcefilter == true)
			{
				this.chkDateTimeFilter.Checked = true;
			}

			FillChart();
		}

		/// <summary>
		/// Toggling only decides whether the current entry's dates are used. The pickers are
		/// checked for order but not stored.
		/// </summary>
		private void chkDateTimeFilter_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_InitFlag == true)
            {
                return;
            }

			System.DateTime startd = this.dtZoomStart.Value;
			System.DateTime endd = this.dtZoomEnd.Value;

			if (startd > endd)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}

			FillChart();
		}

        /// <summary>
        /// Applies the picker range to this chart as a new history entry.
        /// </summary>
        private void butSetZoom_Click(object sender, System.EventArgs e)
        {
            System.DateTime startd = this.dtZoomStart.Value;
            System.DateTime endd = this.dtZoomEnd.Value;

            if (startd > endd)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }

            this.SetStartEndDateTime(startd, endd, false);
        }

        /// <summary>
        /// Checks the picker range, then hands it to MainForm.ZoomSetAll instead of applying it
        /// here.
        /// </summary>
        private void butSetAll_Click(object sender, System.EventArgs e)
        {
            System.DateTime startd = this.dtZoomStart.Value;
            System.DateTime endd = this.dtZoomEnd.Value;

            if (startd > endd)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }

            MainForm.Get().ZoomSetAll(startd, endd);
        }

		/// <summary>
		/// The filter boxes leave the history unchanged; the next fill just includes or ignores the
		/// stored bounds.
		/// </summary>
		private void chkPeakPerc_CheckedChanged(object sender, System.EventArgs e)
		{
			FillChart();
		}

		private void chkDur_CheckedChanged(object sender, System.EventArgs e)
		{
			FillChart();
		}

        private void chkShapePeak_CheckedChanged(object sender, System.EventArgs e)
        {
            FillChart();
        }

        private void chkShapeAvg_CheckedChanged(object sender, System.EventArgs e)
        {
            FillChart();
        }

		private void butSetDuration_Click(object sender, System.EventArgs e)
		{
			double mind;
			double maxd;
			ZoomLoc zoomloc;

			// Validate duration.
			try
			{
				mind = System.Convert.ToDouble(this.txtMinDur.Text);
				maxd = System.Convert.ToDouble(this.txtMaxDur.Text);
				if (mind >= maxd)
				{
					MessageBox.Show("Transient Duration Min must be less than Max.", "Error");
                    return;
				}
			}

            catch (Exception ex)
            {
                Console.WriteLine(ex);
				MessageBox.Show("Invalid number for Min/Max Duration.", "Error");
				return;
			}

			// Add to zoom list if different.
			if ((m_ZoomList[m_ZoomIdx].mindur != mind) || (m_ZoomList[m_ZoomIdx].maxdur != maxd))
			{
				zoomloc = new ZoomLoc();
                zoomloc.startd = m_ZoomList[m_ZoomIdx].startd;
                zoomloc.endd = m_ZoomList[m_ZoomIdx].endd;
				zoomloc.mindur = mind;
				zoomloc.maxdur = maxd;
                zoomloc.minpeakper = m_ZoomList[m_ZoomIdx].minpeakper;
                zoomloc.maxpeakper = m_ZoomList[m_ZoomIdx].maxpeakper;
                zoomloc.minshapeavg = m_ZoomList[m_ZoomIdx].minshapeavg;
                zoomloc.maxshapeavg = m_ZoomList[m_ZoomIdx].maxshapeavg;
                zoomloc.minshapepeak = m_ZoomList[m_ZoomIdx].minshapepeak;
                zoomloc.maxshapepeak = m_ZoomList[m_ZoomIdx].maxshapepeak;

                ZoomAdd(zoomloc);

				FillChart();
			}
		}

		/// <summary>
		/// Same pattern as the duration Set button, for the peak percent pair.
		/// </summary>
		private void butSetPeakPerc_Click(object sender, System.EventArgs e)
		{
			float minp;
			float maxp;
			ZoomLoc zoomloc;

			// Validate peak percent.
			try
			{
				minp = System.Convert.ToSingle(this.txtPeakPercMin.Text);
                maxp = System.Convert.ToSingle(this.txtPeakPercMax.Text);
				if (minp >= maxp)
				{
					MessageBox.Show("Shape % Min must be less than Max.", "Error");
                    return;
				}
			}

            catch (Exception ex)
            {
                Console.WriteLine(ex);
				MessageBox.Show("Invalid value for Min/Max Shape %.", "Error");
				return;
			}

			// Add to zoom list if different.
			if ((m_ZoomList[m_ZoomIdx].minpeakper != minp) || (m_ZoomList[m_ZoomIdx].maxpeakper != maxp))
			{
				zoomloc = new ZoomLoc();
                zoomloc.startd = m_ZoomList[m_ZoomIdx].startd;
                zoomloc.endd = m_ZoomList[m_ZoomIdx].endd;
                zoomloc.mindur = m_ZoomList[m_ZoomIdx].mindur;
                zoomloc.maxdur = m_ZoomList[m_ZoomIdx].maxdur;
				zoomloc.minpeakper = minp;
				zoomloc.maxpeakper = maxp;
                zoomloc.minshapeavg = m_ZoomList[m_ZoomIdx].minshapeavg;
                zoomloc.maxshapeavg = m_ZoomList[m_ZoomIdx].maxshapeavg;
                zoomloc.minshapepeak = m_ZoomList[m_ZoomIdx].minshapepeak;
                zoomloc.maxshapepeak = m_ZoomList[m_ZoomIdx].maxshapepeak;

                ZoomAdd(zoomloc);

				FillChart();
			}
		}

        /// <summary>
        /// Same pattern, for the shape peak pair.
        /// </summary>
        private void butSetShapePeak_Click(object sender, System.EventArgs e)
        {
            float minp;
            float maxp;
            ZoomLoc zoomloc;

            // Validate shape peak.
            try
            {
                minp = System.Convert.ToSingle(this.txtShapePeakMin.Text);
                maxp = System.Convert.ToSingle(this.txtShapePeakMax.Text);
                if (minp >= maxp)
                {
                    MessageBox.Show("Shape Peak Min must be less than Max.", "Error");
                    return;
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show("Invalid value for Min/Max Shape Peak.", "Error");
                return;
            }

            // Add to zoom list if different.
            if ((m_ZoomList[m_ZoomIdx].minshapepeak != minp) || (m_ZoomList[m_ZoomIdx].maxshapepeak != maxp))
            {
                zoomloc = new ZoomLoc();
                zoomloc.startd = m_ZoomList[m_ZoomIdx].startd;
                zoomloc.endd = m_ZoomList[m_ZoomIdx].endd;
                zoomloc.mindur = m_ZoomList[m_ZoomIdx].mindur;
                zoomloc.maxdur = m_ZoomList[m_ZoomIdx].maxdur;
                zoomloc.minpeakper = m_ZoomList[m_ZoomIdx].minpeakper;
                zoomloc.maxpeakper = m_ZoomList[m_ZoomIdx].maxpeakper;
                zoomloc.minshapeavg = m_ZoomList[m_ZoomIdx].minshapeavg;
                zoomloc.maxshapeavg = m_ZoomList[m_ZoomIdx].maxshapeavg;
                zoomloc.minshapepeak = minp;
                zoomloc.maxshapepeak = maxp;

                ZoomAdd(zoomloc);

                FillChart();
            }
        }

        /// <summary>
        /// Same pattern, for the shape average pair.
        /// </summary>
        private void butSetShapeAvg_Click(object sender, System.EventArgs e)
        {
            float minp;
            float maxp;
            ZoomLoc zoomloc;

            // Validate shape average.
            try
            {
                minp = System.Convert.ToSingle(this.txtShapeAvgMin.Text);
                maxp = System.Convert.ToSingle(this.txtShapeAvgMax.Text);
                if (minp >= maxp)
                {
                    MessageBox.Show("Shape Avg Min must be less than Max.", "Error");
                    return;
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show("Invalid value for Min/Max Shape Avg.", "Error");
                return;
            }

            // Add to zoom list if different.
            if ((m_ZoomList[m_ZoomIdx].minshapeavg != minp) || (m_ZoomList[m_ZoomIdx].maxshapeavg != maxp))
            {
                zoomloc = new ZoomLoc();
                zoomloc.startd = m_ZoomList[m_ZoomIdx].startd;
                zoomloc.endd = m_ZoomList[m_ZoomIdx].endd;
                zoomloc.mindur = m_ZoomList[m_ZoomIdx].mindur;
                zoomloc.maxdur = m_ZoomList[m_ZoomIdx].maxdur;
                zoomloc.minpeakper = m_ZoomList[m_ZoomIdx].minpeakper;
                zoomloc.maxpeakper = m_ZoomList[m_ZoomIdx].maxpeakper;
                zoomloc.minshapeavg = minp;
                zoomloc.maxshapeavg = maxp;
                zoomloc.minshapepeak = m_ZoomList[m_ZoomIdx].minshapepeak;
                zoomloc.maxshapepeak = m_ZoomList[m_ZoomIdx].maxshapepeak;

                ZoomAdd(zoomloc);

                FillChart();
            }
        }

        /// <summary>
        /// The check box text colors match the series colors FillChart uses for each channel index,
        /// or black when coding is off.
        /// </summary>
        private void chkColorCoded_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkColorCoded.Checked)
            {
                chkChan1.ForeColor = SeriesColorTable[0];
                chkChan2.ForeColor = SeriesColorTable[1];
                chkChan3.ForeColor = SeriesColorTable[2];
                chkChan4.ForeColor = SeriesColorTable[3];
                chkChan5.ForeColor = SeriesColorTable[4];
                chkChan6.ForeColor = SeriesColorTable[5];
                chkChan7.ForeColor = SeriesColorTable[6];
                chkChan8.ForeColor = SeriesColorTable[7];
                chkChan9.ForeColor = SeriesColorTable[8];
                chkChan10.ForeColor = SeriesColorTable[9];
            }
            else
            {
                chkChan1.ForeColor = Color.Black;
                chkChan2.ForeColor = Color.Black;
                chkChan3.ForeColor = Color.Black;
                chkChan4.ForeColor = Color.Black;
                chkChan5.ForeColor = Color.Black;
                chkChan6.ForeColor = Color.Black;
                chkChan7.ForeColor = Color.Black;
                chkChan8.ForeColor = Color.Black;
                chkChan9.ForeColor = Color.Black;
                chkChan10.ForeColor = Color.Black;
            }

            FillChart();
        }

        /// <summary>
        /// Lets MainForm set the capture button's save target.
        /// </summary>
        public void SetPicSaveType(CalreRen.PictureButton.SaveType pt)
        {
			butCapture.SavingType = pt;
        }

        /// <summary>
        /// Reports a save-target change made here back to MainForm.
        /// </summary>
        private void butCapture_SaveTypeChanged(object sender, PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }

        /// <summary>
        /// Prepares an offscreen chart at the given pixel size and fills it through the same
        /// UpdateDataView and FillChart path as the screen chart, using its own DataView.
        /// m_PtLookup is rebuilt for that view along the way.
        /// </summary>
        public void RenderChart(C1Chart chart1, double wd, double ht, System.DateTime dtStart, System.DateTime dtEnd)
        {
            ConfigChart(chart1);

            chart1.Size = new Size((int)wd, (int)ht);
            chart1.Margin = new Padding(2);
		    chart1.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            chart1.ChartArea.Location = new Point(5, 5);

            chart1.Legend.Visible = true;
            chart1.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
            chart1.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Auto;
            chart1.BackColor = Color.White;

            // X axes gridlines and labels
            chart1.ChartArea.AxisX.Text = "Time";
            chart1.ChartArea.AxisX.AnnotationRotation = -45;

            chart1.ChartArea.AxisX.AutoMin = false;
            chart1.ChartArea.AxisX.AutoMax = false;
            chart1.ChartArea.AxisX.AutoOrigin = false;

            Font fnt = new Font("Verdana", 8, FontStyle.Regular);
            chart1.ChartArea.AxisX.Font = fnt;
            chart1.ChartArea.AxisX.ForeColor = Color.Black;
            chart1.ChartArea.AxisY.Font = fnt;
            chart1.ChartArea.AxisY.ForeColor = Color.Black;
            
			DataView dv = new DataView(EVTTable);
            UpdateDataView(dv, dtStart, dtEnd);
		    FillChart(chart1, dv, dtStart, dtEnd);
   
            m_c1Chart1Annot.RefreshLabels(chart1);

            // Always redraw the chart.
            Utils.MyRedraw(chart1);

            // The chart area and legend are placed after the redraw, using the legend size at that
            // point.
            int ht1 = chart1.Size.Height - chart1.Legend.Size.Height - 8;
            chart1.ChartArea.Size = new Size(chart1.Size.Width - 10, ht1);

            chart1.Legend.Location = new Point((chart1.ChartArea.Size.Width - chart1.Legend.Size.Width) / 2, chart1.ChartArea.Location.Y + chart1.ChartArea.Size.Height);

        }

        /// <summary>
        /// Draws the annotations onto the print chart whenever it paints.
        /// </summary>
        private void PrintChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }

        /// <summary>
        /// Builds the report with 0.5 inch margins: a header with logo, title, site, companies and
        /// date range, then the chart image, a spacer and a footer. The chart size is worked out in
        /// pixels at 96 dpi. It always returns 0.
        /// </summary>
        public int RenderReport(C1PrintDocument pd, bool blandscape)
        {
            pd.PageLayout.PageSettings.Landscape = blandscape;
            pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");

            pd.StartDoc();

            System.DateTime dtStart;
            System.DateTime dtEnd;

            // A default DateTime equals MinValue, so when the date filter is off or the history is
            // empty, the check below falls through to the event log range.
            dtStart = new System.DateTime();
            dtEnd = new System.DateTime();

            if ((m_ZoomList.Count > 0) && (chkDateTimeFilter.Checked == true))
            {
                dtStart = m_ZoomList[m_ZoomIdx].startd;
                dtEnd = m_ZoomList[m_ZoomIdx].endd;
            }
            if ((chkDateTimeFilter.Checked == false) || (dtStart == System.DateTime.MinValue) || (dtEnd == System.DateTime.MaxValue))
            {
                MainForm.Get().EventLogForm.GetStartEnd(ref dtStart, ref dtEnd);
            }

            #region Setup Page

            RenderArea hd = new RenderArea();
            hd.Height = new Unit(1, UnitTypeEnum.Inch);

            RenderArea ft = new RenderArea();
            // The footer is 0.25 inch tall, plus 0.5 inch when a comment box is printed.
            float footerheight = 0.25f;

            if (m_PrintSetupReg.m_EnableComment == true)
            {
                footerheight += 0.5f;
            }

            ft.Height = footerheight.ToString() + "in";

            // Calculate height and Width
            float ScreenResolution = 96;
            // Height left for the chart after margins, header, footer and two 100-twip gaps. An
            // 11-inch page gives 1056 - 48 - 48 - 96 - 24 - about 13.3, roughly 827 px, without a
            // comment.
            double RowHeight = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution)
            - pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution)
            - pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution)
            - hd.Height.ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution)
            - ft.Height.ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution)
            - new Unit(100, UnitTypeEnum.Twip).ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution)
            - new Unit(100, UnitTypeEnum.Twip).ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution);

            double ReportWidth = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution)
            - pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution)
            - pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Pixel, ScreenResolution);

            // A fresh chart each time, with its Paint event hooked so the annotations are drawn on
            // it.
            m_PrintChart = new C1Chart();
            m_PrintChart.Paint += new PaintEventHandler(PrintChart_Paint);

            RenderChart(m_PrintChart, ReportWidth, RowHeight, dtStart, dtEnd);

            System.IO.Stream logostream = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
            // Copying into a new Bitmap detaches the image from the stream, so the stream can be
            // closed right away.
            Image logo = new Bitmap(Image.FromStream(logostream));
            logostream.Close();

            // Logo
            RenderImage im = new RenderImage(logo);
            im.Height = new Unit("0.9in");
            hd.Children.Add(im);

            // Title
            RenderText rt = new RenderText("Transient Plot", new Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
            rt.Y = new Unit("0");
            hd.Children.Add(rt);

            // Title - Site
            Font fntSiteLabel = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            // Even with no site, a block named "rtsitelabel" is still added, because the company
            // line below is positioned from "rtsitelabel.bottom".
            if (MainForm.m_SiteInfo.m_Site == "")
            {
                RenderText rtsitelabel0 = new RenderText("   ", fntSiteLabel, AlignHorzEnum.Right);
                rtsitelabel0.Name = "rtsitelabel";
                rtsitelabel0.Width = new Unit("2in");
                rtsitelabel0.X = new Unit("(page.width / 2) - self.width - 0.1in");
                rtsitelabel0.Y = new Unit("prev.bottom");
                hd.Children.Add(rtsitelabel0);
            }
            else
            {
                RenderText rtsitelabel2 = new RenderText("Site:", fntSiteLabel, AlignHorzEnum.Right);
                rtsitelabel2.Name = "rtsitelabel";
                rtsitelabel2.Width = new Unit("2in");
                rtsitelabel2.X = new Unit("(page.width / 2) - self.width - 0.1in");
                rtsitelabel2.Y = new Unit("prev.bottom");
                hd.Children.Add(rtsitelabel2);

                RenderText rtsite2 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), fntSiteLabel, AlignHorzEnum.Left);
                rtsite2.Width = new Unit("2.5in");
                rtsite2.X = new Unit("prev.right + 0.1in");
                rtsite2.Y = new Unit("prev.top");
                hd.Children.Add(rtsite2);
            }

            // Client and Site Company
            Font fnt = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            // With both company names they are printed side by side across the page center.
            // Otherwise a single centered line shows whichever name exists, or blanks, and keeps
            // the name "rtclient" that the date range line refers to.
            if ((MainForm.m_SiteInfo.m_ClientCompanyName != "") &&
                 (MainForm.m_SiteInfo.m_SiteCompanyName != ""))
            {
                RenderText rtclient1 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), fnt, AlignHorzEnum.Right);
                rtclient1.Name = "rtclient";
                rtclient1.Width = new Unit("3in");
                rtclient1.X = new Unit("(page.width / 2) - self.width - 0.1in");
                rtclient1.Y = new Unit("rtsitelabel.bottom");
                hd.Children.Add(rtclient1);

                RenderText rtclient2 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), fnt, AlignHorzEnum.Left);
                rtclient2.Width = new Unit("3in");
                rtclient2.X = new Unit("prev.right + 0.1in");
                rtclient2.Y = new Unit("prev.top");
                hd.Children.Add(rtclient2);
            }

            // Other
            else
            {
                string hdrstr = "   ";

                // Client
                if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
                {
                    hdrstr = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
                }

                // Site Company
                else if (MainForm.m_SiteInfo.m_SiteCompanyName != "")
                {
                    hdrstr = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
                }

                // Center in page
                RenderText rtclient0 = new RenderText(hdrstr, fnt, AlignHorzEnum.Center);
                rtclient0.Name = "rtclient";
                rtclient0.Width = new Unit("3in");
                rtclient0.X = new Unit("(page.width - self.width) / 2 - 0.1in");
                rtclient0.Y = new Unit("rtsitelabel.bottom");
                hd.Children.Add(rtclient0);
            }

            // Date range
            RenderText rt2 = new RenderText(dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm"), fnt, AlignHorzEnum.Center);
            rt2.Y = new Unit("rtclient.bottom");
            hd.Children.Add(rt2);

            // Date
            RenderText rt3 = new RenderText(System.DateTime.Now.ToString("d"), fnt, AlignHorzEnum.Right);
            rt3.Width = new Unit("3.0in");
            rt3.X = new Unit("page.width - self.width");
            rt3.Y = new Unit("0");
            hd.Children.Add(rt3);

            // Comments
            if (m_PrintSetupReg.m_EnableComment == true)
            {
                RenderText rtcommentlabel = new RenderText("Comments:", new Font("Microsoft Sans Serif", 10, FontStyle.Bold), AlignHorzEnum.Left);
                rtcommentlabel.Y = new Unit("prev.bottom");
                ft.Children.Add(rtcommentlabel);

                RenderText rtcomment = new RenderText(m_PrintSetupReg.m_RepComment, new Font("Microsoft Sans Serif", 10, FontStyle.Regular));
                rtcomment.Width = new Unit("page.width");
                rtcomment.Height = new Unit("0.4in");
                rtcomment.Style.Padding.Left = new Unit(1, UnitTypeEnum.Mm);
                rtcomment.Style.Padding.Right = new Unit(1, UnitTypeEnum.Mm);
                rtcomment.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), System.Drawing.Color.Black);
                rtcomment.Y = new Unit("prev.bottom");
                ft.Children.Add(rtcomment);
            }

            RenderText ftrtDataFormats = new RenderText("Copyright © 1996 Northwind Power Analytics.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), AlignHorzEnum.Left);
            ftrtDataFormats.Y = new Unit("prev.bottom");
            ft.Children.Add(ftrtDataFormats);

            // Charts
            RenderArea RAcharts = new RenderArea();
            RAcharts.Name = "Charts";

            // The chart image is stretched to page width with a 1-point border.
            RenderImage im2 = new RenderImage();
            im2.Width = new Unit("page.Width");
            im2.Image = m_PrintChart.GetImage();

            im2.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), System.Drawing.Color.Black);
            RAcharts.Children.Add(im2);

            #endregion

            // Render
            pd.RenderBlock(hd);
            pd.RenderBlock(RAcharts);
            RenderText rtpagebreak = new RenderText("");
            rtpagebreak.Height = new Unit(100, UnitTypeEnum.Twip);
            pd.RenderBlock(rtpagebreak);

            pd.RenderBlock(ft);

            pd.EndDoc();

            return 0;
        }

        /// <summary>
        /// Runs the print setup dialog, saves the site information, builds the report into the
        /// preview document and shows it. The print settings are written back only after the
        /// preview closes, and then the document, preview and print chart are disposed.
        /// </summary>
        private void butPrint_Click(object sender, System.EventArgs e)
        {
            bool blandscape;

            PrintSetupDialog psd = new PrintSetupDialog();

            psd.m_PrintSetupReg = m_PrintSetupReg;
            psd.m_EnablePhaseSeq = false;
            psd.m_EnableVoltAngle = false;
            psd.m_SiteInfo = MainForm.m_SiteInfo;
            psd.m_EnableSelect = true;
            psd.SetCommentTable(SelectComment.COMMENT_TABLE_ID.TransientPlot);

            psd.ShowDialog();
            if (psd.m_Canceled == true)
            {
                return;
            }

            MainForm.m_SiteInfo.WriteSiteInfo();    // Tell Main Form to store the site information now in case it changed.

            psd.Dispose();
            
            PrintPreview pp = new PrintPreview();
            pp.m_fpath = "Transient_Plot.pdf";
            // Orientation comes from the settings the dialog just edited.
            blandscape = m_PrintSetupReg.m_Landscape;
            C1PrintDocument pd = pp.GetPrintDocument();
            RenderReport(pd, blandscape);
            pp.ShowDialog();
            m_PrintSetupReg.WriteRegVals();

            pd.Dispose();
            pp.Dispose();
            m_PrintChart.Dispose();

            GC.Collect();       // Try to clear out printscreen stuff from memory
        }

        /// <summary>
        /// The annotation edit box forwards its keys, focus loss and text changes to the annotation
        /// helper.
        /// </summary>
        private void AnnotEdit_KeyDown(object sender, KeyEventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
        }

        private void AnnotEdit_Leave(object sender, System.EventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
        }

        private void AnnotEdit_TextChanged(object sender, System.EventArgs e)
        {
            m_c1Chart1Annot.Annot_TextChanged(sender, e);
        }

        /// <summary>
        /// Annotations are painted over the chart after it draws.
        /// </summary>
        private void c1Chart1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(this.c1Chart1, e.Graphics);
        }

        /// <summary>
        /// Runs a fill that was requested while the form was not the active MDI child.
        /// </summary>
        private void TransientPlot_Activated(object sender, EventArgs e)
        {
            if (m_FillRequest == true)
            {
                FillChart();
            }
        }

        /// <summary>
        /// A right-click on the panel rebuilds the context menu with the size entries; Full Size is
        /// offered only when not already in full size.
        /// </summary>
        private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (MainForm.m_ChartSizeFull == false)
                {
                    contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
                }
            }
        }

        /// <summary>
        /// Ctrl+V sets the start picker from clipboard text when it parses as a date. The key is
        /// marked handled even when parsing fails, so the picker never sees it. Ctrl+C copies the
        /// value in the default DateTime text form.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            // Paste a date/time from the clipboard.
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.V))
            {
                System.DateTime dt;
                if (System.DateTime.TryParse(Clipboard.GetText(), out dt))
                {
                    dtZoomStart.Value = dt;
                }
                e.Handled = true;
                return;
            }

            // Copy the date/time to the clipboard.
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.C))
            {
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same clipboard handling for the end picker.
        /// </summary>
        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            // Paste a date/time from the clipboard.
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.V))
            {
                System.DateTime dt;
                if (System.DateTime.TryParse(Clipboard.GetText(), out dt))
                {
                    dtZoomEnd.Value = dt;
                }
                e.Handled = true;
                return;
            }

            // Copy the date/time to the clipboard.
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.C))
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built controls. Besides positions and sizes, it hooks every event handler above
        /// to its control, loads the chart's stored property bag from resources, sets the chart
        /// tooltips to show after 100 ms and stay for 15 s, and hides the THD button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransientPlot));
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butZoomBack = new System.Windows.Forms.Button();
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
            this.butResetZoom = new System.Windows.Forms.Button();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.grpFormat = new System.Windows.Forms.GroupBox();
            this.radTHD = new System.Windows.Forms.RadioButton();
            this.radShapeAvg = new System.Windows.Forms.RadioButton();
            this.radShapePeak = new System.Windows.Forms.RadioButton();
            this.radPeakPerc = new System.Windows.Forms.RadioButton();
            this.grpTime = new System.Windows.Forms.GroupBox();
            this.radDateTime = new System.Windows.Forms.RadioButton();
            this.radDuration = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.labDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.butSetShapeAvg = new System.Windows.Forms.Button();
            this.butSetShapePeak = new System.Windows.Forms.Button();
            this.butSetDuration = new System.Windows.Forms.Button();
            this.butSetPeakPerc = new System.Windows.Forms.Button();
            this.labShapeAvgMax = new System.Windows.Forms.Label();
            this.txtShapeAvgMax = new System.Windows.Forms.TextBox();
            this.labShapeAvgMin = new System.Windows.Forms.Label();
            this.txtShapeAvgMin = new System.Windows.Forms.TextBox();
            this.chkShapeAvg = new System.Windows.Forms.CheckBox();
            this.labShapePeakMax = new System.Windows.Forms.Label();
            this.txtShapePeakMax = new System.Windows.Forms.TextBox();
            this.labShapePeakMin = new System.Windows.Forms.Label();
            this.txtShapePeakMin = new System.Windows.Forms.TextBox();
            this.chkShapePeak = new System.Windows.Forms.CheckBox();
            this.labPeakPercMax = new System.Windows.Forms.Label();
            this.txtPeakPercMax = new System.Windows.Forms.TextBox();
            this.labPeakPercMin = new System.Windows.Forms.Label();
            this.txtPeakPercMin = new System.Windows.Forms.TextBox();
            this.chkPeakPerc = new System.Windows.Forms.CheckBox();
            this.labMaxDur = new System.Windows.Forms.Label();
            this.txtMaxDur = new System.Windows.Forms.TextBox();
            this.labMinDur = new System.Windows.Forms.Label();
            this.txtMinDur = new System.Windows.Forms.TextBox();
            this.chkDur = new System.Windows.Forms.CheckBox();
            this.chkDateTimeFilter = new System.Windows.Forms.CheckBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.butCapture = new CalreRen.PictureButton();
            this.butPrint = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.grpFormat.SuspendLayout();
            this.grpTime.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(779, 351);
            this.butZoomForward.Name = "butZoomForward";
            this.butZoomForward.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward.TabIndex = 64;
            this.butZoomForward.Text = ">";
            this.butZoomForward.UseVisualStyleBackColor = true;
            this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
            // 
            // butZoomBack
            // 
            this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack.Location = new System.Drawing.Point(687, 351);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.TabIndex = 63;
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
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
            this.groupBox1.Location = new System.Drawing.Point(676, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(128, 162);
            this.groupBox1.TabIndex = 62;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Channels";
            // 
            // chkColorCoded
            // 
            this.chkColorCoded.AutoSize = true;
            this.chkColorCoded.Location = new System.Drawing.Point(20, 140);
            this.chkColorCoded.Name = "chkColorCoded";
            this.chkColorCoded.Size = new System.Drawing.Size(85, 18);
            this.chkColorCoded.TabIndex = 27;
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
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(703, 351);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.TabIndex = 61;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.c1Chart1.Location = new System.Drawing.Point(3, 68);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(633, 379);
            this.c1Chart1.TabIndex = 60;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.VisibleChanged += new System.EventHandler(this.c1Chart1_VisibleChanged);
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
            // grpFormat
            // 
            this.grpFormat.Controls.Add(this.radTHD);
            this.grpFormat.Controls.Add(this.radShapeAvg);
            this.grpFormat.Controls.Add(this.radShapePeak);
            this.grpFormat.Controls.Add(this.radPeakPerc);
            this.grpFormat.Location = new System.Drawing.Point(676, 175);
            this.grpFormat.Name = "grpFormat";
            this.grpFormat.Size = new System.Drawing.Size(128, 81);
            this.grpFormat.TabIndex = 66;
            this.grpFormat.TabStop = false;
            this.grpFormat.Text = "Format:";
            // 
            // radTHD
            // 
            this.radTHD.AutoSize = true;
            this.radTHD.Location = new System.Drawing.Point(92, 62);
            this.radTHD.Name = "radTHD";
            this.radTHD.Size = new System.Drawing.Size(48, 17);
            this.radTHD.TabIndex = 3;
            this.radTHD.TabStop = true;
            this.radTHD.Text = "THD";
            this.radTHD.UseVisualStyleBackColor = true;
            this.radTHD.Visible = false;
            this.radTHD.CheckedChanged += new System.EventHandler(this.radTHD_CheckedChanged);
            // 
            // radShapeAvg
            // 
            this.radShapeAvg.AutoSize = true;
            this.radShapeAvg.Location = new System.Drawing.Point(8, 59);
            this.radShapeAvg.Name = "radShapeAvg";
            this.radShapeAvg.Size = new System.Drawing.Size(78, 17);
            this.radShapeAvg.TabIndex = 2;
            this.radShapeAvg.TabStop = true;
            this.radShapeAvg.Text = "Shape Avg";
            this.radShapeAvg.UseVisualStyleBackColor = true;
            this.radShapeAvg.CheckedChanged += new System.EventHandler(this.radShapeAvg_CheckedChanged);
            // 
            // radShapePeak
            // 
            this.radShapePeak.AutoSize = true;
            this.radShapePeak.Location = new System.Drawing.Point(8, 39);
            this.radShapePeak.Name = "radShapePeak";
            this.radShapePeak.Size = new System.Drawing.Size(84, 17);
            this.radShapePeak.TabIndex = 1;
            this.radShapePeak.TabStop = true;
            this.radShapePeak.Text = "Shape Peak";
            this.radShapePeak.UseVisualStyleBackColor = true;
            this.radShapePeak.CheckedChanged += new System.EventHandler(this.radShapePeak_CheckedChanged);
            // 
            // radPeakPerc
            // 
            this.radPeakPerc.AutoSize = true;
            this.radPeakPerc.Location = new System.Drawing.Point(8, 19);
            this.radPeakPerc.Name = "radPeakPerc";
            this.radPeakPerc.Size = new System.Drawing.Size(61, 17);
            this.radPeakPerc.TabIndex = 0;
            this.radPeakPerc.TabStop = true;
            this.radPeakPerc.Text = "Peak %";
            this.radPeakPerc.UseVisualStyleBackColor = true;
            this.radPeakPerc.CheckedChanged += new System.EventHandler(this.radPeakPerc_CheckedChanged);
            // 
            // grpTime
            // 
            this.grpTime.Controls.Add(this.radDateTime);
            this.grpTime.Controls.Add(this.radDuration);
            this.grpTime.Location = new System.Drawing.Point(676, 268);
            this.grpTime.Name = "grpTime";
            this.grpTime.Size = new System.Drawing.Size(128, 64);
            this.grpTime.TabIndex = 67;
            this.grpTime.TabStop = false;
            this.grpTime.Text = "Time";
            // 
            // radDateTime
            // 
            this.radDateTime.AutoSize = true;
            this.radDateTime.Location = new System.Drawing.Point(8, 37);
            this.radDateTime.Name = "radDateTime";
            this.radDateTime.Size = new System.Drawing.Size(76, 17);
            this.radDateTime.TabIndex = 1;
            this.radDateTime.TabStop = true;
            this.radDateTime.Text = "Date/Time";
            this.radDateTime.UseVisualStyleBackColor = true;
            this.radDateTime.CheckedChanged += new System.EventHandler(this.radDateTime_CheckedChanged);
            // 
            // radDuration
            // 
            this.radDuration.AutoSize = true;
            this.radDuration.Location = new System.Drawing.Point(8, 17);
            this.radDuration.Name = "radDuration";
            this.radDuration.Size = new System.Drawing.Size(65, 17);
            this.radDuration.TabIndex = 0;
            this.radDuration.TabStop = true;
            this.radDuration.Text = "Duration";
            this.radDuration.UseVisualStyleBackColor = true;
            this.radDuration.CheckedChanged += new System.EventHandler(this.radDuration_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Location = new System.Drawing.Point(12, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(654, 427);
            this.panel1.TabIndex = 68;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnotEdit.Location = new System.Drawing.Point(573, 10);
            this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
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
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Location = new System.Drawing.Point(263, 52);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(76, 13);
            this.labDate.TabIndex = 4;
            this.labDate.Text = "StartEndDates";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(179, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 37);
            this.label1.TabIndex = 2;
            this.label1.Text = "Transient Plot";
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.butSetShapeAvg);
            this.grpZoomSettings.Controls.Add(this.butSetShapePeak);
            this.grpZoomSettings.Controls.Add(this.butSetDuration);
            this.grpZoomSettings.Controls.Add(this.butSetPeakPerc);
            this.grpZoomSettings.Controls.Add(this.labShapeAvgMax);
            this.grpZoomSettings.Controls.Add(this.txtShapeAvgMax);
            this.grpZoomSettings.Controls.Add(this.labShapeAvgMin);
            this.grpZoomSettings.Controls.Add(this.txtShapeAvgMin);
            this.grpZoomSettings.Controls.Add(this.chkShapeAvg);
            this.grpZoomSettings.Controls.Add(this.labShapePeakMax);
            this.grpZoomSettings.Controls.Add(this.txtShapePeakMax);
            this.grpZoomSettings.Controls.Add(this.labShapePeakMin);
            this.grpZoomSettings.Controls.Add(this.txtShapePeakMin);
            this.grpZoomSettings.Controls.Add(this.chkShapePeak);
            this.grpZoomSettings.Controls.Add(this.labPeakPercMax);
            this.grpZoomSettings.Controls.Add(this.txtPeakPercMax);
            this.grpZoomSettings.Controls.Add(this.labPeakPercMin);
            this.grpZoomSettings.Controls.Add(this.txtPeakPercMin);
            this.grpZoomSettings.Controls.Add(this.chkPeakPerc);
            this.grpZoomSettings.Controls.Add(this.labMaxDur);
            this.grpZoomSettings.Controls.Add(this.txtMaxDur);
            this.grpZoomSettings.Controls.Add(this.labMinDur);
            this.grpZoomSettings.Controls.Add(this.txtMinDur);
            this.grpZoomSettings.Controls.Add(this.chkDur);
            this.grpZoomSettings.Controls.Add(this.chkDateTimeFilter);
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(97, 442);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(488, 115);
            this.grpZoomSettings.TabIndex = 69;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Filters:";
            // 
            // butSetShapeAvg
            // 
            this.butSetShapeAvg.Location = new System.Drawing.Point(432, 86);
            this.butSetShapeAvg.Name = "butSetShapeAvg";
            this.butSetShapeAvg.Size = new System.Drawing.Size(35, 23);
            this.butSetShapeAvg.TabIndex = 30;
            this.butSetShapeAvg.Text = "Set";
            this.butSetShapeAvg.UseVisualStyleBackColor = true;
            this.butSetShapeAvg.Click += new System.EventHandler(this.butSetShapeAvg_Click);
            // 
            // butSetShapePeak
            // 
            this.butSetShapePeak.Location = new System.Drawing.Point(355, 86);
            this.butSetShapePeak.Name = "butSetShapePeak";
            this.butSetShapePeak.Size = new System.Drawing.Size(35, 23);
            this.butSetShapePeak.TabIndex = 29;
            this.butSetShapePeak.Text = "Set";
            this.butSetShapePeak.UseVisualStyleBackColor = true;
            this.butSetShapePeak.Click += new System.EventHandler(this.butSetShapePeak_Click);
            // 
            // butSetDuration
            // 
            this.butSetDuration.Location = new System.Drawing.Point(201, 86);
            this.butSetDuration.Name = "butSetDuration";
            this.butSetDuration.Size = new System.Drawing.Size(35, 23);
            this.butSetDuration.TabIndex = 28;
            this.butSetDuration.Text = "Set";
            this.butSetDuration.UseVisualStyleBackColor = true;
            this.butSetDuration.Click += new System.EventHandler(this.butSetDuration_Click);
            // 
            // butSetPeakPerc
            // 
            this.butSetPeakPerc.Location = new System.Drawing.Point(278, 86);
            this.butSetPeakPerc.Name = "butSetPeakPerc";
            this.butSetPeakPerc.Size = new System.Drawing.Size(35, 23);
            this.butSetPeakPerc.TabIndex = 27;
            this.butSetPeakPerc.Text = "Set";
            this.butSetPeakPerc.UseVisualStyleBackColor = true;
            this.butSetPeakPerc.Click += new System.EventHandler(this.butSetPeakPerc_Click);
            // 
            // labShapeAvgMax
            // 
            this.labShapeAvgMax.AutoSize = true;
            this.labShapeAvgMax.Location = new System.Drawing.Point(402, 62);
            this.labShapeAvgMax.Name = "labShapeAvgMax";
            this.labShapeAvgMax.Size = new System.Drawing.Size(30, 13);
            this.labShapeAvgMax.TabIndex = 26;
            this.labShapeAvgMax.Text = "Max:";
            // 
            // txtShapeAvgMax
            // 
            this.txtShapeAvgMax.Location = new System.Drawing.Point(432, 61);
            this.txtShapeAvgMax.Name = "txtShapeAvgMax";
            this.txtShapeAvgMax.Size = new System.Drawing.Size(42, 20);
            this.txtShapeAvgMax.TabIndex = 25;
            // 
            // labShapeAvgMin
            // 
            this.labShapeAvgMin.AutoSize = true;
            this.labShapeAvgMin.Location = new System.Drawing.Point(405, 39);
            this.labShapeAvgMin.Name = "labShapeAvgMin";
            this.labShapeAvgMin.Size = new System.Drawing.Size(27, 13);
            this.labShapeAvgMin.TabIndex = 24;
            this.labShapeAvgMin.Text = "Min:";
            // 
            // txtShapeAvgMin
            // 
            this.txtShapeAvgMin.Location = new System.Drawing.Point(432, 38);
            this.txtShapeAvgMin.Name = "txtShapeAvgMin";
            this.txtShapeAvgMin.Size = new System.Drawing.Size(42, 20);
            this.txtShapeAvgMin.TabIndex = 23;
            // 
            // chkShapeAvg
            // 
            this.chkShapeAvg.AutoSize = true;
            this.chkShapeAvg.Location = new System.Drawing.Point(407, 16);
            this.chkShapeAvg.Name = "chkShapeAvg";
            this.chkShapeAvg.Size = new System.Drawing.Size(79, 17);
            this.chkShapeAvg.TabIndex = 22;
            this.chkShapeAvg.Text = "Shape Avg";
            this.chkShapeAvg.UseVisualStyleBackColor = true;
            this.chkShapeAvg.CheckedChanged += new System.EventHandler(this.chkShapeAvg_CheckedChanged);
            // 
            // labShapePeakMax
            // 
            this.labShapePeakMax.AutoSize = true;
            this.labShapePeakMax.Location = new System.Drawing.Point(325, 64);
            this.labShapePeakMax.Name = "labShapePeakMax";
            this.labShapePeakMax.Size = new System.Drawing.Size(30, 13);
            this.labShapePeakMax.TabIndex = 21;
            this.labShapePeakMax.Text = "Max:";
            // 
            // txtShapePeakMax
            // 
            this.txtShapePeakMax.Location = new System.Drawing.Point(355, 61);
            this.txtShapePeakMax.Name = "txtShapePeakMax";
            this.txtShapePeakMax.Size = new System.Drawing.Size(42, 20);
            this.txtShapePeakMax.TabIndex = 20;
            // 
            // labShapePeakMin
            // 
            this.labShapePeakMin.AutoSize = true;
            this.labShapePeakMin.Location = new System.Drawing.Point(328, 41);
            this.labShapePeakMin.Name = "labShapePeakMin";
            this.labShapePeakMin.Size = new System.Drawing.Size(27, 13);
            this.labShapePeakMin.TabIndex = 19;
            this.labShapePeakMin.Text = "Min:";
            // 
            // txtShapePeakMin
            // 
            this.txtShapePeakMin.Location = new System.Drawing.Point(355, 38);
            this.txtShapePeakMin.Name = "txtShapePeakMin";
            this.txtShapePeakMin.Size = new System.Drawing.Size(42, 20);
            this.txtShapePeakMin.TabIndex = 18;
            // 
            // chkShapePeak
            // 
            this.chkShapePeak.AutoSize = true;
            this.chkShapePeak.Location = new System.Drawing.Point(328, 16);
            this.chkShapePeak.Name = "chkShapePeak";
            this.chkShapePeak.Size = new System.Drawing.Size(73, 17);
            this.chkShapePeak.TabIndex = 17;
            this.chkShapePeak.Text = "Shape Pk";
            this.chkShapePeak.UseVisualStyleBackColor = true;
            this.chkShapePeak.CheckedChanged += new System.EventHandler(this.chkShapePeak_CheckedChanged);
            // 
            // labPeakPercMax
            // 
            this.labPeakPercMax.AutoSize = true;
            this.labPeakPercMax.Location = new System.Drawing.Point(248, 64);
            this.labPeakPercMax.Name = "labPeakPercMax";
            this.labPeakPercMax.Size = new System.Drawing.Size(30, 13);
            this.labPeakPercMax.TabIndex = 16;
            this.labPeakPercMax.Text = "Max:";
            // 
            // txtPeakPercMax
            // 
            this.txtPeakPercMax.Location = new System.Drawing.Point(278, 61);
            this.txtPeakPercMax.Name = "txtPeakPercMax";
            this.txtPeakPercMax.Size = new System.Drawing.Size(42, 20);
            this.txtPeakPercMax.TabIndex = 15;
            // 
            // labPeakPercMin
            // 
            this.labPeakPercMin.AutoSize = true;
            this.labPeakPercMin.Location = new System.Drawing.Point(251, 41);
            this.labPeakPercMin.Name = "labPeakPercMin";
            this.labPeakPercMin.Size = new System.Drawing.Size(27, 13);
            this.labPeakPercMin.TabIndex = 14;
            this.labPeakPercMin.Text = "Min:";
            // 
            // txtPeakPercMin
            // 
            this.txtPeakPercMin.Location = new System.Drawing.Point(278, 38);
            this.txtPeakPercMin.Name = "txtPeakPercMin";
            this.txtPeakPercMin.Size = new System.Drawing.Size(42, 20);
            this.txtPeakPercMin.TabIndex = 13;
            // 
            // chkPeakPerc
            // 
            this.chkPeakPerc.AutoSize = true;
            this.chkPeakPerc.Location = new System.Drawing.Point(255, 16);
            this.chkPeakPerc.Name = "chkPeakPerc";
            this.chkPeakPerc.Size = new System.Drawing.Size(62, 17);
            this.chkPeakPerc.TabIndex = 12;
            this.chkPeakPerc.Text = "Peak %";
            this.chkPeakPerc.UseVisualStyleBackColor = true;
            this.chkPeakPerc.CheckedChanged += new System.EventHandler(this.chkPeakPerc_CheckedChanged);
            // 
            // labMaxDur
            // 
            this.labMaxDur.AutoSize = true;
            this.labMaxDur.Location = new System.Drawing.Point(171, 64);
            this.labMaxDur.Name = "labMaxDur";
            this.labMaxDur.Size = new System.Drawing.Size(30, 13);
            this.labMaxDur.TabIndex = 11;
            this.labMaxDur.Text = "Max:";
            // 
            // txtMaxDur
            // 
            this.txtMaxDur.Location = new System.Drawing.Point(201, 61);
            this.txtMaxDur.Name = "txtMaxDur";
            this.txtMaxDur.Size = new System.Drawing.Size(42, 20);
            this.txtMaxDur.TabIndex = 10;
            // 
            // labMinDur
            // 
            this.labMinDur.AutoSize = true;
            this.labMinDur.Location = new System.Drawing.Point(174, 41);
            this.labMinDur.Name = "labMinDur";
            this.labMinDur.Size = new System.Drawing.Size(27, 13);
            this.labMinDur.TabIndex = 9;
            this.labMinDur.Text = "Min:";
            // 
            // txtMinDur
            // 
            this.txtMinDur.Location = new System.Drawing.Point(201, 38);
            this.txtMinDur.Name = "txtMinDur";
            this.txtMinDur.Size = new System.Drawing.Size(42, 20);
            this.txtMinDur.TabIndex = 8;
            // 
            // chkDur
            // 
            this.chkDur.AutoSize = true;
            this.chkDur.Location = new System.Drawing.Point(178, 16);
            this.chkDur.Name = "chkDur";
            this.chkDur.Size = new System.Drawing.Size(66, 17);
            this.chkDur.TabIndex = 7;
            this.chkDur.Text = "Duration";
            this.chkDur.UseVisualStyleBackColor = true;
            this.chkDur.CheckedChanged += new System.EventHandler(this.chkDur_CheckedChanged);
            // 
            // chkDateTimeFilter
            // 
            this.chkDateTimeFilter.AutoSize = true;
            this.chkDateTimeFilter.Location = new System.Drawing.Point(10, 16);
            this.chkDateTimeFilter.Name = "chkDateTimeFilter";
            this.chkDateTimeFilter.Size = new System.Drawing.Size(77, 17);
            this.chkDateTimeFilter.TabIndex = 6;
            this.chkDateTimeFilter.Text = "Date/Time";
            this.chkDateTimeFilter.UseVisualStyleBackColor = true;
            this.chkDateTimeFilter.CheckedChanged += new System.EventHandler(this.chkDateTimeFilter_CheckedChanged);
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(36, 86);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 5;
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(76, 86);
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
            this.labZoomEnd.Location = new System.Drawing.Point(7, 64);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 3;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(4, 41);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 2;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(36, 61);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 1;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(36, 38);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 0;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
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
            this.butCapture.Location = new System.Drawing.Point(719, 380);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 65;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(703, 413);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 70;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // TransientPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(820, 567);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grpTime);
            this.Controls.Add(this.grpFormat);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butResetZoom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TransientPlot";
            this.Text = "TransientPlot";
            this.Activated += new System.EventHandler(this.TransientPlot_Activated);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.TransientPlot_Scroll);
            this.SizeChanged += new System.EventHandler(this.TransientPlot_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.TransientPlot_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TransientPlot_Paint);
            this.Resize += new System.EventHandler(this.TransientPlot_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.grpFormat.ResumeLayout(false);
            this.grpFormat.PerformLayout();
            this.grpTime.ResumeLayout(false);
            this.grpTime.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

	}
}
