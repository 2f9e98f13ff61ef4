// Harmonics view: the harmonic spectrum of the monitor snapshot shown in the Snapshot view
// (which hands its samples over through SetSnapshot). Written for the view that MainForm
// creates and the first commit lacks.
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using CalreRen;
using SitePrep;

namespace SiteAnalyzer
{
    public partial class Harmonics : Form
    {
        /// <summary>
        /// Harmonics 2 to 31 are charted, the range the harmonic logs hold (HarmonicLogs.NUM_HARMS).
        /// </summary>
        private const int MAX_HARM = 31;
        /// <summary>
        /// Stays -1 until SetSnapshot stores an ID, and NewSite puts it back to -1; the tooltip
        /// hands it to the annotations as the event the note belongs to.
        /// </summary>
        private int m_SnapshotID = -1;
        /// <summary>
        /// One sample array per channel, stored as given by SetSnapshot (the reference, not a
        /// copy); a null entry is a channel without data and is never listed.
        /// </summary>
        private float[][] m_VoltVals = null;
        private float[][] m_CurrVals = null;
        /// <summary>
        /// False charts each harmonic as percent of the fundamental, true as its RMS value;
        /// butRMSPerc flips it, and FillChart, the tooltip and the annotation unit all follow it.
        /// </summary>
        private bool m_RMSMode = false;
        private Annotations m_c1Chart1Annot;
        /// <summary>
        /// Filled by GetRangeList in Import and RefreshOnConfigLoad; FillChart reads
        /// m_AxisRange.auto to choose between its own scaling and the menu's range.
        /// </summary>
        private YAxisRangeMenu.RangeList m_RangeList = new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.AxisRange m_AxisRange = new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();

        public Harmonics()
        {
            InitializeComponent();
            // The annotation helper shares contextMenuStrip1 with the Y-axis range menu and the
            // chart-size items added on mouse down.
            m_c1Chart1Annot = new Annotations(c1Chart1, false, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetHorizUnit("");
            m_c1Chart1Annot.SetVertUnit("%");
            // FillChart is passed as the menu's FillChartFunc, so the menu can call the same
            // routine that draws the chart.
            m_YAxisRangeMenu.Init("Harmonics", contextMenuStrip1, c1Chart1, new YAxisRangeMenu.FillChartFunc(FillChart));
            m_RangeList.regid = "RangeList";
            Font font = new Font("Verdana", 8, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = font;
            c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Font = font;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisX.Text = "Harmonic";
            c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.NumericGeneral;
            // Bar chart: one bar per harmonic, at x = harmonic number.
            c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
        }

        /// <summary>
        /// The radix-2 transform of SitePrep.EventLogFile, which Power and SwellSnapshot reach
        /// through this view.
        /// </summary>
        public static float FourierTransform(uint NumSamples, float[] RealIn, float[] ImageIn, out float[] RealOut, out float[] ImagOut, bool InverseTransform)
        {
            return EventLogFile.FourierTransform(NumSamples, RealIn, ImageIn, out RealOut, out ImagOut, InverseTransform);
        }

        public bool Import()
        {
            // Import has to run before charting: it loads the notes stored for this chart, reads
            // the saved range list and resets m_AxisRange to a fresh default that SetValues hands
            // to the menu.
            m_c1Chart1Annot.Load(AnnotationFile.ChartID.SnapshotHarm);
            m_YAxisRangeMenu.GetRangeList(ref m_RangeList);
            m_AxisRange = new YAxisRangeMenu.AxisRange();
            m_YAxisRangeMenu.SetValues(0, m_AxisRange, m_RangeList);
            return true;
        }

        public void FillForm()
        {
            FillChart();
        }

        public void NewSite()
        {
            // Drops the previous site's samples and clears the list, chart and labels, so nothing
            // of the previous site is shown before the next SetSnapshot.
            m_SnapshotID = -1;
            m_VoltVals = null;
            m_CurrVals = null;
            cmbChan.Items.Clear();
            c1Chart1.ChartGroups[0].ChartData.SeriesList.RemoveAll();
            labEventID.Text = "";
            labFund.Text = "";
        }

        public void RefreshOnConfigLoad()
        {
            m_YAxisRangeMenu.GetRangeList(ref m_RangeList);
        }

        public void SetPicSaveType(PictureButton.SaveType pt)
        {
            butCapture.SavingType = pt;
        }

        /// <summary>
        /// The snapshot shown is the one chosen in the Snapshot view, which applies the date range
        /// to its own list, so the range needs nothing here.
        /// </summary>
        public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
        {
        }

        /// <summary>
        /// Takes the samples of the snapshot now shown in the Snapshot view (volts: 10 channels,
        /// currents: 6) and lists the channels that hold at least one cycle.
        /// </summary>
        public void SetSnapshot(int snapshotid, float[][] voltvals, float[][] currvals)
        {
            m_SnapshotID = snapshotid;
            m_VoltVals = voltvals;
            m_CurrVals = currvals;
            // The chosen channel name is kept across the rebuild, so moving to another snapshot
            // keeps the same channel whenever it still qualifies.
            string sel = cmbChan.Text;
            cmbChan.Items.Clear();
            for (int i = 0; m_VoltVals != null && i < m_VoltVals.Length; i++)
            {
                // A channel is listed only if it holds at least one whole cycle; GetChanSamples
                // later finds the array again by this same label.
                if (m_VoltVals[i] != null && m_VoltVals[i].Length >= Snapshot.GetVoltsSamplesPerCycle())
                    cmbChan.Items.Add(MainForm.GetVoltChanLabel(i + 1));
            }
            for (int i = 0; m_CurrVals != null && i < m_CurrVals.Length; i++)
            {
                if (m_CurrVals[i] != null && m_CurrVals[i].Length >= Snapshot.GetCurrSamplesPerCycle())
                    cmbChan.Items.Add(MainForm.GetCurrChanLabel(i + 1));
            }
            labEventID.Text = "Event ID: " + snapshotid.ToString();
            // Setting Text or SelectedIndex can raise cmbChan_SelectedIndexChanged, which draws
            // the chart; the FillChart below runs anyway, so the chart also refreshes when the
            // selection did not change or the list is empty.
            if (cmbChan.Items.Contains(sel))
                cmbChan.Text = sel;
            else if (cmbChan.Items.Count > 0)
                cmbChan.SelectedIndex = 0;
            FillChart();
        }

        /// <summary>
        /// The samples of the chosen channel and its samples per cycle, or null when none is chosen.
        /// </summary>
        private float[] GetChanSamples(ref int spc, ref bool curr)
        {
            // Looks the channel up by its label rather than by list position, trying voltages
            // first, and returns the whole array, which may be longer than the snapshot's cycles.
            string chan = cmbChan.Text;
            for (int i = 0; m_VoltVals != null && i < m_VoltVals.Length; i++)
            {
                if (MainForm.GetVoltChanLabel(i + 1) == chan)
                {
                    spc = Snapshot.GetVoltsSamplesPerCycle();
                    curr = false;
                    return m_VoltVals[i];
                }
            }
            for (int i = 0; m_CurrVals != null && i < m_CurrVals.Length; i++)
            {
                if (MainForm.GetCurrChanLabel(i + 1) == chan)
                {
                    spc = Snapshot.GetCurrSamplesPerCycle();
                    curr = true;
                    return m_CurrVals[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Each whole cycle is transformed on its own (one cycle per transform puts harmonic h in
        /// bin h) and the RMS magnitudes are averaged over the cycles. The bars are percent of the
        /// fundamental, or RMS.
        /// </summary>
        private void FillChart()
        {
            c1Chart1.ChartGroups[0].ChartData.SeriesList.RemoveAll();
            labFund.Text = "";
            int spc = 0;
            bool curr = false;
            float[] samples = GetChanSamples(ref spc, ref curr);
            // Harmonic 31 has to fall below half the samples per cycle, so spc must be at least
            // 64; with fewer samples, or no channel, the chart is only redrawn empty.
            if (samples == null || spc < 2 * (MAX_HARM + 1))
            {
                Utils.MyRedraw(c1Chart1);
                return;
            }
            // Currents are read for the snapshot's cycles only, so the rest of a longer array is empty.
            int ncycles = Math.Min(samples.Length / spc, MainForm.GetSnapshotCycles());
            float[] mags = new float[MAX_HARM + 1];
            float[] re = new float[spc];
            // im is never written, so every transform gets a zero imaginary part (real input); re
            // is overwritten with the next cycle each time.
            float[] im = new float[spc];
            for (int c = 0; c < ncycles; c++)
            {
                float[] reout, imout;
                Array.Copy(samples, c * spc, re, 0, spc);
                FourierTransform((uint)spc, re, im, out reout, out imout, false);
                for (int h = 1; h <= MAX_HARM; h++)
                    mags[h] += (float)(Math.Sqrt(reout[h] * reout[h] + imout[h] * imout[h]) * 2.0 / spc / Math.Sqrt(2.0)) / ncycles;
            }
            float fund = mags[1];
            double sumsq = 0;
            // 30 entries, index h-2 for harmonics 2 to 31; the fundamental is shown in labFund and
            // not as a bar.
            float[] xvals = new float[MAX_HARM - 1];
            float[] yvals = new float[MAX_HARM - 1];
            for (int h = 2; h <= MAX_HARM; h++)
            {
                sumsq += mags[h] * mags[h];
                xvals[h - 2] = h;
                // Example: mags[5] = 3.5 with fund = 70.7 gives 4.95 %; a zero fundamental gives 0
                // rather than a division by zero.
                yvals[h - 2] = m_RMSMode ? mags[h] : ((fund > 0) ? mags[h] / fund * 100.0f : 0.0f);
            }
            string unit = curr ? "A" : "V";
            // THD = √(Σ mags[h]², h = 2..31) / fund · 100. Example: only h5 = 3.5 and h7 = 2.0
            // against 70.7 give √16.25 = 4.03, so 5.70 %.
            labFund.Text = "Fundamental: " + fund.ToString("0.0") + " " + unit + "    THD: " +
                ((fund > 0) ? (Math.Sqrt(sumsq) / fund * 100.0).ToString("0.00") : "0.00") + " %";

            ChartDataSeries cseries = new ChartDataSeries();
            ChartLineStyle lnsty = new ChartLineStyle();
            ChartSymbolStyle sbsty = new ChartSymbolStyle();
            lnsty.Color = Color.Blue;
            sbsty.Color = Color.Blue;
            cseries.LineStyle = lnsty;
            cseries.SymbolStyle = sbsty;
            // The tooltip reads this label back to name the channel.
            cseries.Label = cmbChan.Text;
            cseries.X.CopyDataIn(xvals);
            cseries.Y.CopyDataIn(yvals);
            c1Chart1.ChartGroups[0].ChartData.SeriesList.Add(cseries);
            // Spans 1 to 32, one unit past each end of bars 2 to 31.
            c1Chart1.ChartArea.AxisX.SetMinMax(1, MAX_HARM + 1);
            c1Chart1.ChartArea.AxisY.Text = m_RMSMode ? (curr ? "RMS Amps" : "RMS Volts") : "% of Fundamental";

            float max = 0;
            for (int i = 0; i < yvals.Length; i++)
                if (yvals[i] > max) max = yvals[i];
            // Auto scale runs from 0 to 110 % of the tallest bar; with all bars at zero, 0 to 1
            // keeps the axis from having zero span.
            float dmin = 0, dmax = (max > 0) ? max * 1.1f : 1.0f;
            if (!m_AxisRange.auto)
                YAxisRangeMenu.GetRangeValues(m_AxisRange, 0, max, ref dmin, ref dmax);
            c1Chart1.ChartArea.AxisY.SetMinMax(dmin, dmax);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            // The stored tooltip refers to a series that was just removed.
            m_c1Chart1Annot.ClearLastToolTip();
            Utils.MyRedraw(c1Chart1);
        }

        private void DrawForm()
        {
            Rectangle rcDisplay = this.DisplayRectangle;
            Rectangle rcClient = this.ClientRectangle;
            // The panel fills the client area minus margins and the channel group; with a fixed
            // chart size the stored inch size is turned into pixels, and full size is kept at no
            // less than 400 × 300.
            int panelHgt = rcClient.Height - 16;
            int panelWid = rcClient.Width - grpChan.Width - 36;
            if (!MainForm.m_ChartSizeFull)
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref panelWid, ref panelHgt);
            else
            {
                if (panelHgt < 300) panelHgt = 300;
                if (panelWid < 400) panelWid = 400;
            }
            panel1.Location = new Point(rcDisplay.X + 12, rcDisplay.Top + 8);
            panel1.Size = new Size(panelWid, panelHgt);
            // Title, event ID and fundamental labels are centred and stacked in the panel, and the
            // chart takes the height left below them.
            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            labEventID.Location = new Point((panel1.Width - labEventID.Width) / 2, label1.Location.Y + label1.Height + 4);
            labFund.Location = new Point((panel1.Width - labFund.Width) / 2, labEventID.Location.Y + labEventID.Height + 4);
            c1Chart1.Location = new Point(0, labFund.Location.Y + labFund.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);
            grpChan.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
            butRMSPerc.Location = new Point(grpChan.Location.X + (grpChan.Width - butRMSPerc.Width) / 2, grpChan.Location.Y + grpChan.Height + 8);
            // The button names the mode it switches to, not the one shown.
            butRMSPerc.Text = m_RMSMode ? "Percent" : "RMS";
            butCapture.Location = new Point(grpChan.Location.X + (grpChan.Width - butCapture.Width) / 2, butRMSPerc.Location.Y + butRMSPerc.Height + 8);
        }

        private void Harmonics_Paint(object sender, PaintEventArgs e)
        {
            // Layout is recomputed on every paint, which is why Resize only invalidates.
            DrawForm();
        }

        private void Harmonics_Resize(object sender, EventArgs e)
        {
            // true invalidates the child controls as well, so the whole view repaints at the new
            // size.
            Invalidate(true);
        }

        private void cmbChan_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void butRMSPerc_Click(object sender, EventArgs e)
        {
            m_RMSMode = !m_RMSMode;
            m_c1Chart1Annot.SetVertUnit(m_RMSMode ? "RMS" : "%");
            // FillChart redraws the bars in the new mode; DrawForm updates the button text.
            FillChart();
            DrawForm();
        }

        private void butCapture_Click(object sender, PictureButton.PictureButtonEventArgs e)
        {
            // The capture takes the whole panel, so the title and fundamental/THD labels are in
            // the picture along with the chart.
            Bitmap nb = new Bitmap(panel1.Width, panel1.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, nb, new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(nb, e.SavingType);
        }

        private void butCapture_SaveTypeChanged(object sender, PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }

        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            // A negative PointIndex means no bar is under the pointer.
            if (e.PointIndex >= 0)
            {
                ChartDataSeries s = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                // Example: "V1 H5", then "4.95 %" on the next line; in RMS mode the value has no
                // unit.
                string str = s.Label + " H" + Convert.ToInt32(s.X[e.PointIndex]).ToString() + "\r\n" +
                    Convert.ToSingle(s.Y[e.PointIndex]).ToString("0.00") + (m_RMSMode ? "" : " %");
                e.TooltipText = str;
                m_c1Chart1Annot.SetLastToolTip(e, str, m_SnapshotID, s);
            }
        }

        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            // When the annotation helper takes the click, the chart-size items are added to its
            // menu and the range menu is skipped; otherwise a right click goes to the Y-axis range
            // menu.
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
                return;
            }
            if (e.Button == MouseButtons.Right)
                m_YAxisRangeMenu.MouseDown(sender, e);
        }

        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            // While a note is being dragged, the cursor is left as it is.
            if (m_c1Chart1Annot.Annot_MouseMove(e)) return;
            Cursor cvar = this.Cursor;
            if (m_c1Chart1Annot.AnnotCursor(e, ref cvar))
                this.Cursor = cvar;
        }

        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            m_c1Chart1Annot.Annot_MouseUp(e);
        }

        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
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

        private void Size_Click(object sender, EventArgs e)
        {
            // ResizeChart, passed as the callback, turns full size off and lays the view out
            // again; the menu is cleared afterwards so its items are not carried into the next
            // right click.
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

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is rebuilt on each right click, so the items never pile up.
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
            }
        }
    }
}
