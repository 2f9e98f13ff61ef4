/*
 * Handles the mouse, paint and control events of the snapshot form's bottom waveform chart
 * (c1Chart1) and its zoom history. Picking a snapshot ID loads the capture into m_WD through
 * ImportSnapshot, restores its stored zoom, redraws the chart and recomputes the active analysis
 * (THD, power or symmetrical components). When m_DisplayType is not NONE, a left drag moves a
 * one-cycle analysis window (m_WindowPosIdx, m_WindowX, m_MoveX) and the analysis is recomputed as
 * it moves; otherwise a drag draws a rubber band that becomes a new entry in
 * m_ZoomSetting.zoomlist, which is persisted through m_ZoomSettings. Positions move between
 * pixels, chart x values (scaled by m_TimeScaleMult), unscaled VPtCt units and sample indexes,
 * through CoordToDataIndex, DataLocToIndex, DataCoordToCoord and GetVIdx. The current-invert
 * checkboxes stay in step with other forms through MainForm, and m_IgnoreInvCurr guards against
 * re-entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;


using ExcelLibrary.SpreadSheet;
using C1.Win.C1SpellChecker;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class SwellSnapshot : Form
    {
        #region Miscellaneous

        /// <summary>
        /// Stores the checkbox state in CChans slot 5, then passes the same slot and checkbox to
        /// DoCChan_CheckedChanged, so both refer to the same channel.
        /// </summary>
        private void chkZSequence_CheckedChanged(object sender, System.EventArgs e)
        {
            int chan = 5;
            CChans[chan] = chkZSequence.Checked;
            DoCChan_CheckedChanged(chkZSequence, chan);
        }


        /// <summary>
        /// Sets one current-invert checkbox from outside the form; chan 0 to 4 map to L1, L2, L3, N
        /// and G, and any other value changes nothing. Setting Checked raises the CheckedChanged
        /// handlers below, so m_IgnoreInvCurr is raised around the change to keep
        /// DoCurrentInv_CheckedChanged from calling MainForm.SetInvCurrent again.
        /// </summary>
        public void SetCurrInv(int chan, bool state)
        {            
            m_IgnoreInvCurr = true;

            if (chan == 0)
                chkL1CurrentInv.Checked = state;
            else if (chan == 1)
                chkL2CurrentInv.Checked = state;
            else if (chan == 2)
                chkL3CurrentInv.Checked = state;
            else if (chan == 3)
                chkNCurrentInv.Checked = state;
            else if (chan == 4)
                chkGCurrentInv.Checked = state;
            m_IgnoreInvCurr = false;
        }

        /// <summary>
        /// Shared body of the five current-invert handlers. It passes the new state to MainForm
        /// unless the change came through SetCurrInv, then re-imports the selected snapshot so the
        /// waveform data are rebuilt, and refills the chart. Only the line channels 0 to 2 trigger
        /// a power or symmetrical-component recompute; channels 3 and 4 only refill the chart, and
        /// THD is not recomputed here.
        /// </summary>
        private void DoCurrentInv_CheckedChanged(CheckBox chk, int chan)
        {
            // set all invert current data forms to the same setting
            if (!m_IgnoreInvCurr)
                MainForm.SetInvCurrent(chan, chk.Checked);

            // With no snapshot selected there is nothing to reload, though the MainForm sync above
            // has already run.
            if (cmbSnapshotID.Text == "")
                return;

            int evtid = Convert.ToInt32(cmbSnapshotID.Text);
            // A failed import shows an error and clears the check-data text but does not return,
            // so the recompute and refill below still run on whatever m_WD holds.
            if (ImportSnapshot(evtid) < 0)
            {
                MessageBox.Show("Unable to Load Waveform Capture: " +
                    evtid.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCheckData.Text = "";
            }

            if(chan < 3)
            {
                if (m_DisplayType == InfoTypeEnum.POWER)
                    ComputePower(m_WindowPosIdx);
                else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
                    ComputeSymmComp(m_WindowPosIdx);
            }
            FillSnapshotChart();
        }
        private void chkL1CurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            DoCurrentInv_CheckedChanged(chkL1CurrentInv, 0);
        }

        private void chkL2CurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            DoCurrentInv_CheckedChanged(chkL2CurrentInv, 1);
        }

        private void chkL3CurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            DoCurrentInv_CheckedChanged(chkL3CurrentInv, 2);
        }

     

        private void chkNCurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            DoCurrentInv_CheckedChanged(chkNCurrentInv, 3);
        }

        private void chkGCurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            DoCurrentInv_CheckedChanged(chkGCurrentInv, 4);
        }

        /// <summary>
        /// Nothing happens until a snapshot has loaded, because VPtCt is checked for null first.
        /// </summary>
        private void butCheckData_Click(object sender, System.EventArgs e)
        {

            if (m_WD.VPtCt == null)
                return;

            // Hands the point-count array and the CheckDataVals from the last ProcCheckData call
            // to the shared check-data form, then resets, fills, shows and activates it in that
            // order.
            MainForm.Get().CheckDataForm.PtCt = m_WD.VPtCt;
            MainForm.Get().CheckDataForm.CheckDataVals = CheckDataVals;
            MainForm.Get().CheckDataForm.ResetChart();
            MainForm.Get().CheckDataForm.FillForm();
            MainForm.Get().CheckDataForm.Visible = true;
            MainForm.Get().CheckDataForm.Activate();
        }

        private void labDateTime_DoubleClick(object sender, System.EventArgs e)
        {
            if (cmbSnapshotID.Text == "")
                return;
            int evtid = Convert.ToInt32(cmbSnapshotID.Text);

            MainForm.Get().EventLogForm.GoToEventID(evtid, 5);
        }

        /// <summary>
        /// Scores every event in EVTDataView by importing it and running ProcCheckData, then
        /// reports the highest score and selects that event. Ties keep the first event found, since
        /// only a strictly larger score replaces the running maximum; evtid starts at 0 and stays
        /// there if no score exceeds 0.
        /// </summary>
        private void butCheckAll_Click(object sender, System.EventArgs e)
        {
            txtCheckAll.Text = "";

            float maxchk = 0.0F;
            int evtid = 0;

            // This local shadows the CheckDataVals field, so the scan leaves the field's values
            // untouched.
            float[][] CheckDataVals;

            for (int i = 0; i < EVTDataView.Count; i++)
            {
                int id = Convert.ToInt32(EVTDataView[i]["EventID"]);
                // Each successful import overwrites m_WD, so after the loop m_WD holds the last
                // event scanned, not the winner.
                if (ImportSnapshot(id) >= 0)
                {
                    float chk = ProcCheckData(m_WD.VoltVals, out CheckDataVals);
                    if (chk > maxchk)
                    {
                        maxchk = chk;
                        evtid = id;
                    }
                }
                else
                {
                    MessageBox.Show("Unable to load Waveform Capture: " +
                        id.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (EVTDataView.Count > 0)
            {
                txtCheckAll.Text = maxchk.ToString("0.00");

                // Clearing the text first makes the next assignment a real change even when the
                // winning ID is already shown, pointing the combo back at that event.
                cmbSnapshotID.Text = "";
                cmbSnapshotID.Text = evtid.ToString();
            }
            else
                txtCheckAll.Text = "0.00";
        }

        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Loads and shows the snapshot picked in cmbSnapshotID. Empty text clears the voltage data
        /// and labels. Otherwise the event time, capture, check-data score, stored zoom, field note
        /// and active analysis are set up in this order; the import must come before the zoom step
        /// because GetVIdx reads m_WD.VPtCt.
        /// </summary>
        private void cmbSnapshotID_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (cmbSnapshotID.Text == "")
            {
                m_WD.VoltVals = null;
                FillSnapshotChart();
                labEventID.Text = "Event ID: ";
                labDateTime2.Text = labDateTime.Text = "";
                return;
            }

            // update config in case its changed
            MainForm.Get().CheckForNewConfig();

            m_SnapshotID = Convert.ToInt32(cmbSnapshotID.Text);
            labEventID.Text = "Event ID: " + cmbSnapshotID.Text;

            m_dt = (DateTime)cmbSnapshotID.Columns[0].Value;       // limited to the same day
            // Column 1 holds seconds as a float; times 1000 it is added as milliseconds, so 2.5
            // adds 2500 ms to the column 0 time.
            m_dt = m_dt.AddMilliseconds((float)cmbSnapshotID.Columns[1].Value * 1000.0);

            labDateTime.Text = cmbSnapshotID.Columns[0].Text;
            labDateTime2.Text = cmbSnapshotID.Columns[0].Text;

            if( this.ImportSnapshot(m_SnapshotID) < 0 )
            {
                MessageBox.Show("Unable to load Waveform Capture: " + 
                    m_SnapshotID.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCheckData.Text = "";
                return;
            }

            // Also fills the CheckDataVals field that butCheckData_Click later hands to the
            // check-data form.
            txtCheckData.Text =  ProcCheckData(m_WD.VoltVals, out CheckDataVals).ToString("0.00");

            // Loads the stored bottom (0) and top (1) zoom states of this snapshot's waveform page
            // into the two working settings.
            m_ZoomSettings.Get(m_SnapshotID, PAGEDEF_WAVEFORMS, 0, ref m_ZoomSetting);
            m_ZoomSettings.Get(m_SnapshotID, PAGEDEF_WAVEFORMS, 1, ref m_TopZoomSetting);

            // A zoomstart of Single.MinValue is the marker ResetZoom writes, so any other value
            // means a zoom window is in force.
            m_ZoomWindowActive = !(m_ZoomSetting.zoomstart == Single.MinValue);
            ZoomVStartIdx = GetVIdx(m_ZoomSetting.zoomstart);

            m_ZoomSettings.Save();
            m_YAxisSettings.Save();

            RefreshZoomButtons();
            RefreshTopZoomButtons();

            // The analysis window starts at the first sample of the zoom range, so it is on screen
            // after a snapshot change.
            m_WindowPosIdx = ZoomVStartIdx;

            FillSnapshotChart();

            string str = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
            labFieldNote.Text = "Field Note: " + str;
            txtFieldNote.Text = str;

            if (m_DisplayType == InfoTypeEnum.THD)
                ComputeTHD(m_WindowPosIdx);
            else if (m_DisplayType == InfoTypeEnum.POWER)
                ComputePower(m_WindowPosIdx);
            else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
                ComputeSymmComp(m_WindowPosIdx);
        }

        /// <summary>
        /// Returns the bottom chart to its full range by writing the Single.MinValue and
        /// Single.MaxValue markers and calling ZoomSet at index 0, which trims the history to its
        /// first entry and clears the stored setting. ZoomSet is skipped while no capture is
        /// loaded; the caller does the redraw.
        /// </summary>
        public void ResetZoom()
        {
            m_ZoomSetting.zoomstart = Single.MinValue;
            m_ZoomSetting.zoomend = Single.MaxValue;
            if (m_WD.VPtCt != null)
            {
                ZoomSet(0, m_ZoomSetting.zoomstart, m_ZoomSetting.zoomend);
            }
            m_ZoomWindowActive = false;
        }

        /// <summary>
        /// Same reset for the top chart, except TopZoomSet runs even when no capture is loaded.
        /// </summary>
        public void TopResetZoom()
        {
            m_TopZoomSetting.zoomstart = Single.MinValue;
            m_TopZoomSetting.zoomend = Single.MaxValue;
            TopZoomSet(0, m_TopZoomSetting.zoomstart, m_TopZoomSetting.zoomend);
        }

        /// <summary>
        /// The three AnnotEdit handlers forward to m_c1Chart1Annot; the AnnotEdit2 ones below
        /// forward to m_c1Chart2Annot.
        /// </summary>
        private void AnnotEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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


        private void AnnotEdit2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            m_c1Chart2Annot.AnnotEdit_KeyDown(sender, e);
        }

        private void AnnotEdit2_Leave(object sender, System.EventArgs e)
        {
            m_c1Chart2Annot.AnnotEdit_Leave(sender, e);
        }


        private void AnnotEdit2_TextChanged(object sender, System.EventArgs e)
        {
            m_c1Chart2Annot.Annot_TextChanged(sender, e);
        }
        #endregion

        #region Chart Size / Full Screen

        /// <summary>
        /// Opens the chart size dialog with MainForm's shared size definition and ResizeChart as
        /// its redraw callback, so each size applied in the dialog leaves full-screen mode and
        /// redraws.
        /// </summary>
        private void Size_Click(object sender, System.EventArgs e)
        {
            ChartSizeDialog dlg = new ChartSizeDialog();
            dlg.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            dlg.m_RedrawChartFunc = new RedrawChart(ResizeChart);

            dlg.ShowDialog();

            // The Chart Size and Full Size items are added on each qualifying press in
            // c1Chart1_MouseDown, so they are cleared here before the next one adds them again.
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        private void FullScreen_Click(object sender, System.EventArgs e)
        {
            // m_ChartSizeFull is a static on MainForm; ResizeChart sets it back to false.
            MainForm.m_ChartSizeFull = true;

            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }


        #endregion

        #region Chart 1 Annotations and Ytrend & Region Select

        /// <summary>
        /// Handles a press on the bottom chart in priority order: annotation handling first (adding
        /// the size menu items), then the right-click y-axis range menu, then the left button only.
        /// With an analysis display active, a left press starts dragging the one-cycle window;
        /// otherwise it starts a rubber-band zoom at the pressed x, clamped to one pixel outside
        /// the plot area on each side.
        /// </summary>
        private void c1Chart1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (!MainForm.m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));

                return;
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (m_YAxisRangeMenu.MouseDown(sender, e))
                    return;

            }


            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;


            // we are not in annotation mode..

            // If thd or power start moving region
            if (m_DisplayType != InfoTypeEnum.NONE)
            {
                m_MoveActive = true;
                m_MoveStartX = e.X;
                m_MoveX = 0;
                // Start of the window in unscaled VPtCt units, the same units as the zoom range it
                // is compared with.
                float chartpos = (float)m_WD.VPtCt[m_WindowPosIdx];

                // make sure cursor in in zoom area
                if (chartpos < m_ZoomSetting.zoomstart)
                {
                    // A window starting before the zoom range is snapped to the first sample of
                    // the range.
                    m_WindowPosIdx = ZoomVStartIdx;
                    return;
                }
                if (chartpos + m_SingleCycle > m_ZoomSetting.zoomend)
                {
                    // Places the window so its cycle ends at the zoom end. The index comes from
                    // DataLocToIndex in unscaled VPtCt units.
                    double d = (m_ZoomSetting.zoomend - m_SingleCycle);
                    m_WindowPosIdx = DataLocToIndex(d);
                    return;
                }
                return;
            }

            // check if there is data
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            // A negative plot width means the chart has no usable layout, so no zoom starts.
            if (c1Chart1.ChartArea.PlotArea.Size.Width < 0)
                return;

            int StartX = c1Chart1.ChartArea.PlotArea.Location.X - 1;
            int EndX = StartX + c1Chart1.ChartArea.PlotArea.Size.Width + 2;

            int XCoord = e.X;
            if (XCoord < StartX) XCoord = StartX;
            if (XCoord > EndX) XCoord = EndX;
            m_ZoomStartX = m_ZoomEndX = XCoord;
            m_ZoomActive = true;
            return;
        }

        /// <summary>
        /// Maps a position in unscaled VPtCt units to a sample index by linear interpolation
        /// between the first and last VPtCt values, which treats the points as evenly spaced.
        /// Example: VPtCt running 0 to 100 over 1001 points and datx 25 gives 25 / 100 × 1001 =
        /// 250.25, truncated to 250.
        /// </summary>
        private int DataLocToIndex( double datx)
        {
            double totsiz = m_WD.VPtCt[m_WD.VPtCt.Length - 1] - m_WD.VPtCt[0];
            return (int)(((double)(datx - m_WD.VPtCt[0]) / totsiz) * m_WD.VPtCt.Length);
        }

        /// <summary>
        /// Turns a pixel x on c1Chart1 into a VPtCt sample index: the pixel becomes a chart x
        /// value, is clamped to the axis range, is divided by m_TimeScaleMult into unscaled units
        /// and goes to DataLocToIndex.
        /// </summary>
        private int CoordToDataIndex(int xcoord )
        {
            double xp=0, yp=0;
            c1Chart1.ChartGroups[0].CoordToDataCoord(xcoord, 0, ref xp, ref yp);
            if (xp > c1Chart1.ChartArea.AxisX.Max)
                xp = c1Chart1.ChartArea.AxisX.Max;
            else if (xp < c1Chart1.ChartArea.AxisX.Min)
                xp = c1Chart1.ChartArea.AxisX.Min;
            xp /= m_TimeScaleMult;

            return DataLocToIndex(xp);
        }

        /// <summary>
        /// While the analysis window is dragged, offsets it by the pointer movement and recomputes
        /// the active analysis at the new start on each move; during a rubber-band zoom, tracks its
        /// end x; otherwise lets the annotation helper set the cursor.
        /// </summary>
        private void c1Chart1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseMove(e))
                return;

            if (m_DisplayType != InfoTypeEnum.NONE)
            {
                if (!m_MoveActive)
                    return;

                // Offset from the press point; m_WindowX keeps its press-time value until the
                // button is released.
                int dx = e.X - m_MoveStartX;

                // don't let control go out of range
                Point pt = c1Chart1.ChartArea.PlotArea.Location;
                int bnd1 = pt.X;
                Size sz = c1Chart1.ChartArea.PlotArea.Size;
                int bnd2 = sz.Width;

                // Clamps the offset so the window stays inside the plot area. Example: plot at x
                // 50 and 400 wide, window at 400 and 40 wide, and dx 30 would end at 470, past
                // 450, so dx becomes 450 - 400 - 40 = 10.
                if (m_WindowX + dx < bnd1)
                {
                    dx = bnd1 - m_WindowX;
                }
                else if (m_WindowX + m_WindowXSize + dx > bnd2 + bnd1)
                {
                    dx = bnd2 + bnd1 - m_WindowX - m_WindowXSize;
                }

                m_MoveX = dx;

                int idx = CoordToDataIndex(m_WindowX + m_MoveX);

                if (m_DisplayType == InfoTypeEnum.THD)
                    ComputeTHD(idx);
                else if (m_DisplayType == InfoTypeEnum.POWER)
                    ComputePower(idx);
                else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
                    ComputeSymmComp(idx);

                // Redraw current  propogates to other screens
                c1Chart1.Invalidate();
                return;
            }


            if (m_ZoomActive)
            {
                // A move without the left button held ends the zoom drag without applying it.
                if (e.Button != MouseButtons.Left)
                {
                    m_ZoomActive = false;
                    return;
                }

                int StartX = c1Chart1.ChartArea.PlotArea.Location.X - 1;
                int EndX = StartX + c1Chart1.ChartArea.PlotArea.Size.Width + 2;

                // Clamped to the same bounds used on the press, one pixel outside the plot area.
                if (e.X < StartX)
                    m_ZoomEndX = StartX;
                else if (e.X > EndX)
                    m_ZoomEndX = EndX;
                else
                    m_ZoomEndX = e.X;

                c1Chart1.Invalidate();
                return;
            }


            Cursor crs = this.Cursor;
            if (m_c1Chart1Annot.AnnotCursor(e, ref crs))
                this.Cursor = crs;
        }

        /// <summary>
        /// Left button only. Ends a window drag by committing the offset, turning the new left edge
        /// into m_WindowPosIdx and recomputing the analysis; or ends a rubber-band zoom by turning
        /// the pressed and released x values into a new entry in the zoom history.
        /// </summary>
        private void c1Chart1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            if (m_c1Chart1Annot.Annot_MouseUp(e))
                return;

            // not in the modes above then set range start and end

            if (m_DisplayType != InfoTypeEnum.NONE)
            {
                if (!m_MoveActive)
                    return;
                m_MoveActive = false;
                // The committed m_WindowX is only provisional: DrawChart1Rectangle recomputes it
                // from m_WindowPosIdx on the next paint.
                m_WindowX += m_MoveX;
                int idx = CoordToDataIndex(m_WindowX);
                m_WindowPosIdx = idx;
                m_MoveX = 0;

                if (m_DisplayType == InfoTypeEnum.THD)
                    ComputeTHD(m_WindowPosIdx);
                else if (m_DisplayType == InfoTypeEnum.POWER)
                    ComputePower(m_WindowPosIdx);
                else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
                    ComputeSymmComp(m_WindowPosIdx);

                return;
            }

            // zooming
            if (!m_ZoomActive)
                return;

            m_ZoomActive = false;       
            m_ZoomWindowActive = true;

            // check if there is data
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            if (m_WD.VPtCt == null)
                return;

            int StartX = c1Chart1.ChartArea.PlotArea.Location.X - 1;
            int EndX = StartX + c1Chart1.ChartArea.PlotArea.Size.Width + 2;
          
            double data_x = 0, data_y = 0;
            int XCoord = e.X;
            if (XCoord < StartX) XCoord = StartX;
            if (XCoord > EndX) XCoord = EndX;

            // If either pixel can't be mapped to chart data, the release adds no zoom entry.
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(XCoord, 0, ref data_x, ref data_y) == false)
                return;

            // Start comes from the release point and End from the press point; they are swapped
            // below if reversed, so drags in either direction work.
            float Start = (float)data_x;

            if (c1Chart1.ChartGroups[0].CoordToDataCoord(m_ZoomStartX, 0, ref data_x, ref data_y) == false)
                return;

            float End = (float)data_x;

            // Bands narrower than half an unscaled unit are ignored and only erased; for example,
            // with m_TimeScaleMult at 1000 the ends must be at least 500 chart units apart.
            if (Math.Abs(End-Start) < (0.5f*m_TimeScaleMult))
            {
                c1Chart1.Invalidate();
                return;
            }

            if (End < Start)
            {
                float tmp = End;
                End = Start;
                Start = tmp;
            }

            if (Start < c1Chart1.ChartArea.AxisX.Min)
                Start = (float)c1Chart1.ChartArea.AxisX.Min;
            if (End > c1Chart1.ChartArea.AxisX.Max)
                End = (float)c1Chart1.ChartArea.AxisX.Max;

            // Stored in unscaled VPtCt units, the units GetVIdx and DataLocToIndex expect.
            m_ZoomSetting.zoomstart = (float)(Start / m_TimeScaleMult);
            m_ZoomSetting.zoomend = (float)(End / m_TimeScaleMult);

            // The new zoom goes one step past the current entry; ZoomSet then drops any forward
            // history beyond it.
            m_ZoomSetting.zoomidx++;
            ZoomSet(m_ZoomSetting.zoomidx, m_ZoomSetting.zoomstart, m_ZoomSetting.zoomend);

            FillSnapshotChart();
        }

        /// <summary>
        /// Computes even, odd and total harmonic distortion over one cycle starting at sample idx
        /// and shows each as a percentage. m_WindowSize points are taken at a stride of spc /
        /// m_WindowSize so they span about one cycle, making FFT bin 1 the fundamental and bin i
        /// the ith harmonic.
        /// </summary>
        private void ComputeTHD(int idx)
        {
            if (m_WD.VoltVals == null)
                return;

            float[] sample_in_re = new float[m_WindowSize];
            float[] sample_in_im = new float[m_WindowSize];
            float[] harmonics_out_re = new float[m_WindowSize];
            float[] harmonics_out_im = new float[m_WindowSize];

            // Pulls the start back so the window ends inside the record. This keeps the start plus
            // the larger of m_WindowSize and one cycle of samples below VoltVals[0].Length.
            int span = Math.Max(m_WindowSize, (int)m_WD.spc);
            if ((idx + span) >= m_WD.VoltVals[0].Length)
                idx = m_WD.VoltVals[0].Length - span;

            // subvals is so sample points match FourierTransform points

            // cycle was not a power of 2 samples so reduce to given size..
  
            // copy subsection of data to sample_in_re
            
            int subvals = m_WD.spc / m_WindowSize;
            float fund, thdtotal, thdeven, thdodd, thoddmag, tthdeven, tthdodd, temp;

            // Channels below CHARTIDX_TOTAL_KW read VoltVals at that index; the rest read CurrVals
            // at m_THDChan minus CHARTIDX_TOTAL_KW. The integer stride drops any remainder; for
            // spc 256 and a window of 64 it is 4, taking samples idx, idx+4, up to idx+252.
            if(m_THDChan < CHARTIDX_TOTAL_KW)
                for (int i = 0; i < m_WindowSize; i++)
                    sample_in_re[i] = m_WD.VoltVals[m_THDChan][idx + (i * subvals)];
            else
                for (int i = 0; i < m_WindowSize; i++)
                    sample_in_re[i] = m_WD.CurrVals[m_THDChan - CHARTIDX_TOTAL_KW][idx + (i * subvals)];

            // The imaginary input stays all zero because the samples are real values.
            Harmonics.FourierTransform((uint)m_WindowSize, sample_in_re, sample_in_im, out harmonics_out_re, out harmonics_out_im, false);

            // The magnitude of bin 1, the fundamental, is the reference each harmonic is divided
            // by.
            fund = (float)Math.Sqrt(harmonics_out_re[1] * harmonics_out_re[1] + harmonics_out_im[1] * harmonics_out_im[1]);
            thdtotal = 0.0f;
            thdeven = 0.0f;
            thdodd = 0.0f;

            // Covers harmonics 2 up to below half the window, the bins under the Nyquist limit.
            // Each squared ratio goes into the total and, by the low bit of i, into the even or
            // odd sum.
            for (int i = 2; i < m_WindowSize / 2; i++)
            {
                temp = (float)Math.Sqrt(harmonics_out_re[i] * harmonics_out_re[i] + harmonics_out_im[i] * harmonics_out_im[i]) / fund;
                thdtotal += (temp * temp);
                if ((i & 0x01) == 0)            // check if bit 0 is set
                    thdeven += (temp * temp);
                else
                    thdodd += (temp * temp);
            }

            // Square roots of the sums, as percentages. Example: harmonic 2 at 3% and harmonic 3
            // at 4% of the fundamental give even 3%, odd 4% and total sqrt(0.0009 + 0.0016) × 100
            // = 5%.
            tthdeven = (float)(Math.Sqrt(thdeven) * 100.0);
            txtEvenTHD.Text = tthdeven.ToString(Utils.NumFmt(tthdeven, 3)) + "%";

            tthdodd = (float)(Math.Sqrt(thdodd) * 100.0);
            txtOddTHD.Text = tthdodd.ToString(Utils.NumFmt(tthdodd, 3)) + "%";

            thoddmag = (float)(Math.Sqrt(thdtotal) * 100.0);
            txtTotalTHD.Text = thoddmag.ToString(Utils.NumFmt(thoddmag, 3)) + "%";
        }


        #region Tooltip Utils

        /// <summary>
        /// Labels containing "Current" or "Residual" are in amps; every other label is in volts.
        /// </summary>
        private string GetUnit(string label)
        {
            if (label.Contains("Current") || label.Contains("Residual"))
                return "Amps";
            return "Volts";
        }

        /// <summary>
        /// Builds the hover text for one point: its x divided by m_TimeScaleMult is added as
        /// milliseconds to the snapshot time m_dt, then come the series label and the y value to
        /// one decimal with the unit MainForm derives from the label.
        /// </summary>
        private string GetToolTipString1( int grpidx, int seriesidx, int pointidx )
        {
            C1.Win.C1Chart.ChartDataSeries series = c1Chart1.ChartGroups.ChartGroupsCollection[grpidx].ChartData.SeriesList[seriesidx];

            double xval = Convert.ToDouble(series.X[pointidx]) / m_TimeScaleMult;

            DateTime dt = m_dt.AddMilliseconds( xval );

            string label = dt.ToString("MMM dd, yy HH:mm:ss.fff") + "\r\n" + series.Label + "\r\n" + Convert.ToSingle(series.Y[pointidx]).ToString("0.0") + " " + MainForm.GetUnitFromLabel(series.Label);

            return label;
        }

        #endregion

        /// <summary>
        /// No tooltip while the analysis window is being dragged or when no snapshot is selected,
        /// and only a non-negative PointIndex is looked up. The text and series are also handed to
        /// the annotation helper along with the event ID.
        /// </summary>
        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (m_MoveActive)
                return;

            if (cmbSnapshotID.Text == "")
                return;

            if (e.PointIndex >= 0)
            {
                string tooltiptext = GetToolTipString1(e.GroupIndex, e.SeriesIndex, e.PointIndex);
                e.TooltipText = tooltiptext;
                ChartDataSeries series = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                m_c1Chart1Annot.SetLastToolTip(e, tooltiptext, GetEventID(), series);
            }
        }


        /// <summary>
        /// Maps a data point to pixels by hand with linear maps of the axis ranges onto the plot
        /// area, flipping y because screen y grows downward. Group 0 uses AxisY, higher groups
        /// AxisY2, and a negative group leaves the y range at 0 to 0. Example: an x axis of 0 to
        /// 200 on a plot 400 wide at x 50 puts dx 50 at 50 / 200 × 400 + 50 = 150. The return value
        /// is always 0.
        /// </summary>
        private int DataCoordToCoord(C1.Win.C1Chart.C1Chart chart, int grpidx, double dx, double dy, ref int x, ref int y)
        {

            int PlotWidth = chart.ChartArea.PlotArea.Size.Width;
            int PlotHeight = chart.ChartArea.PlotArea.Size.Height;

            double minX = chart.ChartArea.AxisX.Min;
            double maxX = chart.ChartArea.AxisX.Max;
            double minY = 0, maxY = 0;

            if (grpidx == 0)
            {
                minY = chart.ChartArea.AxisY.Min;
                maxY = chart.ChartArea.AxisY.Max;
            }
            else if (grpidx > 0)
            {
                minY = chart.ChartArea.AxisY2.Min;
                maxY = chart.ChartArea.AxisY2.Max;
            }
            x = (int)(((dx - minX) / (maxX - minX)) * PlotWidth) + chart.ChartArea.PlotArea.Location.X;
            y = (int)(((maxY - dy) / (maxY - minY)) * PlotHeight) + chart.ChartArea.PlotArea.Location.Y;
            return 0;
        }

        /// <summary>
        /// Measures str in fonttitle with trailing spaces counted, then adds 3 pixels above and 2
        /// below; both sizes are truncated to whole pixels.
        /// </summary>
        public static void GetChartTitleSize(Graphics g, string str, Font fonttitle, ref Size sz)
        {
            const int MARGIN_TOP = 3;
            const int MARGIN_BOT = 2;

            // Want to add verticle margins..
            SizeF sf = g.MeasureString(str, fonttitle, new PointF(0, 0), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
            sz.Height =  (int)(sf.Height+MARGIN_BOT+MARGIN_TOP);
            sz.Width = (int)sf.Width;
        }

        /// <summary>
        /// Draws the one-cycle analysis window and records its pixel start and width in m_WindowX
        /// and m_WindowXSize, which c1Chart1_MouseMove clamps against. An index past the end of
        /// VPtCt is reset to 0 before use.
        /// </summary>
        private void DrawChart1Rectangle(C1.Win.C1Chart.C1Chart chart, Graphics g)
        {
            if (m_DisplayType == InfoTypeEnum.NONE)
                return;

            int dtmp = 0;
            int idx = 0;
            int x1 = 0;
            int x2 = 0;
            if (m_WindowPosIdx >= m_WD.VPtCt.Length )
            {
                Console.WriteLine("OOPS - SwellSnapshot::DrawChart1Rectangle() beyond VPtCt array.");
                m_WindowPosIdx = 0;
            }

            // The window edges are the start sample's time and that time plus m_SingleCycle,
            // scaled by m_TimeScaleMult into chart units and then mapped to pixels.
            double dx = m_WD.VPtCt[m_WindowPosIdx] * m_TimeScaleMult;
            DataCoordToCoord(chart, 0, dx, 0, ref x1, ref dtmp);
            dx = (m_WD.VPtCt[m_WindowPosIdx] + m_SingleCycle) * m_TimeScaleMult;
            DataCoordToCoord(chart, 0, dx, 0, ref x2, ref dtmp);

            m_WindowX = x1;
            m_WindowXSize = x2 - x1;
            // A width of at least 1 pixel keeps the window visible and draggable when a cycle
            // spans less than a pixel.
            if (m_WindowXSize == 0)
                m_WindowXSize = 1;

            int minx = chart.ChartArea.PlotArea.Location.X;
            int maxx = chart.ChartArea.PlotArea.Size.Width + chart.ChartArea.PlotArea.Location.X;

            // Adding the live drag offset makes the rectangle follow the pointer before release.
            int xl = m_WindowX + m_MoveX;
            int xr = m_WindowXSize;

            // Trims any part outside the plot area. Example: plot left edge 50 and window at 40
            // with width 30 gives x 50 and width 20; nothing is drawn if no width is left.
            if (xl < minx)
            {
                xr -= (minx - xl);
                xl = minx;
            }
            else if ((xl + m_WindowXSize) > maxx)
            {
                xr -= (xl + m_WindowXSize) - maxx;
                xl = maxx - xr;

            }

            if (xr > 0)
            {
                Pen p = new Pen(Color.DarkGray);
                p.Width = 2.0F;
                Rectangle r = new Rectangle(xl, chart.ChartArea.PlotArea.Location.Y, xr, chart.ChartArea.PlotArea.Size.Height);
                g.DrawRectangle(p, r);
            }
        }

        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

        /// <summary>
        /// While a zoom drag is in progress the rubber band is drawn instead of the analysis
        /// window; the watermark goes underneath either when MainForm enables it.
        /// </summary>
        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

            if (m_ZoomActive)
            {
                Pen p = new Pen(Color.DarkGray);
                p.Width = 2.0F;

                int x = (m_ZoomStartX < m_ZoomEndX ? m_ZoomStartX : m_ZoomEndX);
                int y = c1Chart1.ChartArea.PlotArea.Location.Y;
                int w = Math.Abs(m_ZoomStartX - m_ZoomEndX);
                int h = c1Chart1.ChartArea.PlotArea.Size.Height;

                Rectangle r = new Rectangle(x, y, w, h);
                e.Graphics.DrawRectangle(p, r);
                return;
            }

            if (m_DisplayType != InfoTypeEnum.NONE)
            {
                DrawChart1Rectangle(c1Chart1, e.Graphics);
            }
        }

        private void SwellSnapshot_Paint(object sender, PaintEventArgs e)
        {
            // Each form paint runs DrawForm, and the resize, scroll and visibility handlers below
            // trigger it by invalidating the form and its children.
            DrawForm();
        }

        private void SwellSnapshot_Resize(object sender, System.EventArgs e)
        {
            // Invalidate the entire client area so it gets redrawn.
            this.Invalidate(true);
        }

        private void SwellSnapshot_Scroll(object sender, ScrollEventArgs e)
        {
            // Invalidate the entire client area so it gets redrawn.
            this.Invalidate(true);
        }

        private void SwellSnapshot_VisibleChanged(object sender, System.EventArgs e)
        {
            // Invalidate the entire client area so it gets redrawn.
            this.Invalidate(true);
        }


        #endregion

        #region Zoom Functions
        /// <summary>
        /// Returns the last index whose VPtCt value is at or below pos, stopping at the first
        /// larger value; 0 when pos is below the first value, as with the Single.MinValue reset
        /// marker. Example: VPtCt {0, 10, 20, 30} and pos 25 give 2.
        /// </summary>
        private int GetVIdx(float pos)
        {
            int idx = 0;
            for (int i = 0; i < m_WD.VPtCt.Length; i++)
            {
                if (m_WD.VPtCt[i] > pos)
                    break;
                idx = i;
            }
            return idx;
        }

        /// <summary>
        /// Same search over CPtCt, except pos is divided by m_TimeScaleMult before each comparison.
        /// </summary>
        private int GetCIdx(float pos)
        {
            int idx = 0;
            for (int i = 0; i < m_WD.CPtCt.Length; i++)
            {
                if (m_WD.CPtCt[i] > (pos/m_TimeScaleMult))
                    break;
                idx = i;
            }
            return idx;
        }

        /// <summary>
        /// Top-chart zoom buttons work only in split mode: forward needs a later history entry,
        /// reset needs more than one entry, back needs an index above 0.
        /// </summary>
        private void RefreshTopZoomButtons()
        {
            butTopZoomForward.Enabled = m_SplitMode && (m_TopZoomSetting.zoomidx < (m_TopZoomSetting.zoomlist.Count - 1));
            butTopResetZoom.Enabled = m_SplitMode && (m_TopZoomSetting.zoomlist.Count > 1);
            butTopZoomBack.Enabled = m_SplitMode && (m_TopZoomSetting.zoomidx > 0);
        }

        /// <summary>
        /// Same rules for the bottom chart, without the split-mode condition.
        /// </summary>
        private void RefreshZoomButtons()
        {
            butZoomForward.Enabled = (m_ZoomSetting.zoomidx < (m_ZoomSetting.zoomlist.Count - 1));
            butResetZoom.Enabled = (m_ZoomSetting.zoomlist.Count > 1);
            butZoomBack.Enabled = (m_ZoomSetting.zoomidx > 0);

        }

        /// <summary>
        /// Writes start and end as entry idx of the bottom zoom history and persists the setting.
        /// An idx at or past the end appends; an idx inside the list overwrites that entry and
        /// drops every entry after it, so with four entries and idx 1, entry 1 is replaced and
        /// entries 2 and 3 are removed. The start index comes from m_ZoomSetting.zoomstart, not
        /// from start, so callers set zoomstart first.
        /// </summary>
        private void ZoomSet(int idx, float start, float end)
        {
            if (m_WD.VPtCt == null)
                return;

            m_ZoomSetting.zoomidx = idx;
            int v_start = GetVIdx(m_ZoomSetting.zoomstart);
            int c_start = GetCIdx(m_ZoomSetting.zoomstart);

            if (m_ZoomSetting.zoomidx >= m_ZoomSetting.zoomlist.Count)
            {
                ZoomLoc pos = new ZoomLoc();
                pos.start = start;
                pos.end = end;
                m_ZoomSetting.zoomlist.Add(pos);
            }
            else
            {
                m_ZoomSetting.zoomlist[m_ZoomSetting.zoomidx].start = start;
                m_ZoomSetting.zoomlist[m_ZoomSetting.zoomidx].end = end;
                int cnt = m_ZoomSetting.zoomlist.Count - (m_ZoomSetting.zoomidx + 1);
                if (cnt > 0)
                    m_ZoomSetting.zoomlist.RemoveRange(m_ZoomSetting.zoomidx + 1, cnt);
            }
 
            ZoomVStartIdx = v_start;

            // reset window (all so Get will never fail)
            if (start == Single.MinValue)
                m_ZoomSettings.Reset(m_SnapshotID, PAGEDEF_WAVEFORMS, 0);
            else
                m_ZoomSettings.Set(m_SnapshotID, PAGEDEF_WAVEFORMS, 0, m_ZoomSetting);

            RefreshZoomButtons();
        }

        /// <summary>
        /// Steps back one history entry and redraws, doing nothing at entry 0. Landing on entry 0
        /// clears m_ZoomWindowActive, and the new position is persisted, so selecting the snapshot
        /// again restores it.
        /// </summary>
        private void butZoomBack_Click(object sender, System.EventArgs e)
        {
            if (m_ZoomSetting.zoomidx == 0)
                return;

            m_ZoomSetting.zoomidx--;
            m_ZoomSetting.zoomstart = m_ZoomSetting.zoomlist[m_ZoomSetting.zoomidx].start;
            m_ZoomSetting.zoomend = m_ZoomSetting.zoomlist[m_ZoomSetting.zoomidx].end;

            ZoomVStartIdx = GetVIdx(m_ZoomSetting.zoomstart);

            if (m_ZoomSetting.zoomidx == 0)
                m_ZoomWindowActive = false;
            m_ZoomSettings.Set(m_SnapshotID, PAGEDEF_WAVEFORMS, 0, m_ZoomSetting);
            RefreshZoomButtons();
            FillSnapshotChart();
        }

        /// <summary>
        /// ResetZoom doesn't redraw, so the chart is refilled here.
        /// </summary>
        private void butResetZoom_Click(object sender, System.EventArgs e)
        {
            ResetZoom();
            FillSnapshotChart();
        }

        /// <summary>
        /// Steps forward one entry if a later one exists; any entry above 0 marks a zoom window
        /// active. Only the index moves, the list is unchanged, and the result is persisted.
        /// </summary>
        private void butZoomForward_Click(object sender, System.EventArgs e)
        {
            if (m_ZoomSetting.zoomidx + 1 >= m_ZoomSetting.zoomlist.Count)
                return;
            m_ZoomSetting.zoomidx++;
            m_ZoomSetting.zoomstart = m_ZoomSetting.zoomlist[m_ZoomSetting.zoomidx].start;
            m_ZoomSetting.zoomend = m_ZoomSetting.zoomlist[m_ZoomSetting.zoomidx].end;

            ZoomVStartIdx = GetVIdx(m_ZoomSetting.zoomstart);

            if (m_ZoomSetting.zoomidx > 0)
                m_ZoomWindowActive = true;

            m_ZoomSettings.Set(m_SnapshotID, PAGEDEF_WAVEFORMS, 0, m_ZoomSetting);

            RefreshZoomButtons();
            FillSnapshotChart();
           }

        #endregion

    }
}
