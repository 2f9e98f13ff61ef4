/*
 * Handles user interaction with the stack of waveform charts on this form: choosing a snapshot,
 * toggling RMS and frequency options, zooming, panning, annotations, color regions and tooltips.
 * Selecting a snapshot first loads per-chart zoom and annotation state. It then imports and
 * processes the waveform into m_WD and redraws through FillPage and DrawForm. Mouse handlers share
 * per-chart state in m_ChartInfo, which is matched by index to m_Charts: mouse-down starts a zoom
 * rectangle or a Shift-pan, mouse-move updates it, and mouse-up turns pixel positions into
 * millisecond ranges stored in the zoom settings. Annotations get the first chance at mouse events
 * and stop further handling when they take one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using C1.Win.C1List;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class WaveformsNewChart : System.Windows.Forms.Form
    {
        /// <summary>
        /// Removes chart idx of page definition pagedef from the zoom, Y-axis and annotation
        /// stores. It then reloads the annotation at every remaining index from the current
        /// snapshot and page, so each chart shows the entries now stored at its position before the
        /// charts are refreshed.
        /// </summary>
        public void DeleteChart(string pagedef, int idx)
        {
            m_ZoomSettings.DeleteChart(pagedef, idx);
            m_YAxisSettings.DeleteChart(pagedef, idx);

            MainForm.Get().m_AnnotFile.DeletePageDefChart(pagedef, idx);

            for (int i = 0; i < m_ChartInfo.Count; i++)
            {
                m_ChartInfo[i].annot.Load(AnnotationFile.ChartID.CustomWaveForm, m_SnapshotID, cmbPageDefs.Text, i);
                m_ChartInfo[i].annot.SetChart(m_Charts[i]);
            }

            RefreshCharts();
        }
        /// <summary>
        /// Moves a chart from oldidx to newidx in the same three stores. It then reloads both the
        /// zoom setting and the annotation for every index, because entries at the positions
        /// between oldidx and newidx have shifted.
        /// </summary>
        public void MoveChart(string pagedef, int oldidx, int newidx)
        {
            m_ZoomSettings.MoveChart(pagedef, oldidx, newidx);
            m_YAxisSettings.MoveChart(pagedef, oldidx, newidx);

            MainForm.Get().m_AnnotFile.MovePageDefChart(pagedef, oldidx, newidx);

            for (int i = 0; i < m_ChartInfo.Count; i++)
            {
                m_ZoomSettings.Get(m_SnapshotID, cmbPageDefs.Text, i, ref m_ChartInfo[i].zoomsetting);
                m_ChartInfo[i].annot.Load(AnnotationFile.ChartID.CustomWaveForm, m_SnapshotID, cmbPageDefs.Text, i);
                m_ChartInfo[i].annot.SetChart(m_Charts[i]);
            }

            RefreshCharts();
        }


        #region Event Handlers
        /// <summary>
        /// Formats the timestamp column of the snapshot list and appends the fraction of a second
        /// from column 1 of the same row. Example: 14:05:10 with 0.5 becomes 14:05:10.500, since
        /// the .000 format prints no leading zero. An empty column 1 leaves whole seconds.
        /// </summary>
        private void cmbSnapshotID_FormatText(object sender, FormatTextEventArgs e)
        {
            string s;
            DateTime dt = new DateTime();
            dt = Convert.ToDateTime(e.Value);
            s = dt.ToString("MMM dd, yy HH:mm:ss");

            string msstr = cmbSnapshotID.GetItemText(e.Row, 1);
            if (msstr != "")
            {
                float ms = Convert.ToSingle(msstr);
                s += ms.ToString(".000");
            }

            e.Value = s;
        }
        /// <summary>
        /// Fills the unbound column with the field note of the snapshot whose ID is in column 2 of
        /// the row.
        /// </summary>
        private void cmbSnapshotID_UnboundColumnFetch(object sender, UnboundColumnFetchEventArgs e)
        {
            int snapshotid = Convert.ToInt32(cmbSnapshotID.GetItemText(e.Row, 2));
            e.Value = MainForm.Get().FieldNotesForm.GetFieldNote(snapshotid);
        }
        #endregion

        /// <summary>
        /// Copies the form's option state into wd before the shared processing call. The half-cycle
        /// flag is the inverse of the full-cycle checkbox, so an unchecked box gives half-cycle
        /// RMS.
        /// </summary>
        private void ProcWaveformData(ref SwellSnapshot.WaveformData wd)
        {
            wd.ishalfcyclerms = !chkFullCycleRMS.Checked;
            wd.freqsync = chkFreqComp.Checked;
            wd.powersource = m_PowerSource;
            SwellSnapshot.ProcWaveformData(ref wd);            
        }
        /// <summary>
        /// Loads the snapshot named by the combo text into m_SnapshotID and m_WD, updates the
        /// labels, processes the data and refills the page. An empty selection sets VoltVals to
        /// null and clears the labels instead.
        /// </summary>
        private void ImportWaveform()
        {
            if (this.cmbSnapshotID.Text != "")
            {
                m_SnapshotID = Convert.ToInt32(this.cmbSnapshotID.Text);
                labEventID.Text = "Event ID: " + this.cmbSnapshotID.Text;

                // append ms values to the timestamp, e.g. 11:22:00 with 23 ms becomes 11:22:00.023
                try
                {
                    // Column 0 holds the timestamp and column 1 a fraction of a second, scaled by
                    // 1000 to milliseconds. A failed cast is only logged, so m_dt and the labels
                    // keep whatever was assigned before the failure.
                    m_dt = (DateTime)cmbSnapshotID.Columns[0].Value;
                    labDateTime2.Text = labDateTime.Text = cmbSnapshotID.Columns[0].Text;
                    m_dt = m_dt.AddMilliseconds((float)cmbSnapshotID.Columns[1].Value*1000.0);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }

                // A negative return means the import failed. The page is still refilled and the
                // field note still read below, using whatever m_WD holds at that point.
                int retval = SwellSnapshot.ImportSnapshot(m_SnapshotID, ref m_WD);
                if (retval < 0)
                {
                    MessageBox.Show("Unable to load Waveform Capture: " + m_SnapshotID.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtCheckData.Text = "";
                }
                else
                {
                    //m_WD is input but also gets filled as output
                    ProcWaveformData(ref m_WD);

                    // The check-data result is computed from the processed voltage values and
                    // shown with two decimals; the call also fills CheckDataVals.
                    txtCheckData.Text = SwellSnapshot.ProcCheckData(m_WD.VoltVals, out CheckDataVals).ToString("0.00");
                }

                FillPage();
                string s = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
                labFieldNote.Text = "Field Note: " + s;
                txtFieldNote.Text = s;
            }
            else
            {
                m_WD.VoltVals = null;
                labEventID.Text = "Event ID: ";
                labDateTime2.Text = labDateTime.Text = "";
            }
        }
   
        /// <summary>
        /// Reacts to a new snapshot selection. Zoom settings and annotations for each chart are
        /// loaded with the newly parsed ID before ImportWaveform runs. This order matters because
        /// m_SnapshotID still holds the previous ID until ImportWaveform sets it. Afterwards the
        /// zoom and Y-axis settings are saved and the form is redrawn.
        /// </summary>
        private void cmbSnapshotID_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbSnapshotID.Text == "")
            {
                return;
            }

            MainForm.Get().CheckForNewConfig();

            int snapshotid = Convert.ToInt32(cmbSnapshotID.Text);
            for (int i = 0; i < m_ChartInfo.Count; i++)
            {
                m_ZoomSettings.Get(snapshotid, cmbPageDefs.Text, i, ref m_ChartInfo[i].zoomsetting);
                m_ChartInfo[i].annot.Load(AnnotationFile.ChartID.CustomWaveForm, snapshotid, cmbPageDefs.Text, i);
                // Any tooltip the annotation recorded for the previous snapshot is cleared.
                m_ChartInfo[i].annot.ClearLastToolTip();
            }

            ImportWaveform();
            RefreshZoomButtons();
            m_ZoomSettings.Save();
            m_YAxisSettings.Save();
            DrawForm();
        }
        /// <summary>
        /// Returns at once while m_InitControls is set, so changes made while the controls are
        /// being initialised do nothing. Otherwise it stores the new mode on the main form,
        /// reprocesses m_WD, refills the page and saves the registry values.
        /// </summary>
        private void chkFullCycleRMS_CheckedChanged(object sender, EventArgs e)
        {
            if (m_InitControls)
            {
                return;
            }
            MainForm.SetFullCycleVRMS(chkFullCycleRMS.Checked);
            ProcWaveformData(ref m_WD);
            FillPage();
            SaveRegistryValues();
        }
        private void chkFreqComp_CheckedChanged(object sender, EventArgs e)
        {
            if (m_InitControls)
            {
                return;
            }
            MainForm.SetFreqComp(chkFreqComp.Checked);
            // m_WD.freqsync still holds the setting used by the last processing, so this compares
            // the old and new values. Only a real change sets the three THD arrays to null before
            // ProcWaveformData runs with the new setting.
            if (m_WD.freqsync != chkFreqComp.Checked)
            {
                m_WD.THDVVals = null;
                m_WD.THDCVals = null;
                m_WD.THDVPtCt = null;
            }
            ProcWaveformData(ref m_WD);
            FillPage();
            SaveRegistryValues();
        }
        /// <summary>
        /// Linear search by reference; returns -1 when ch is not in clist.
        /// </summary>
        private int GetChartIdx(List<C1Chart> clist, C1Chart ch)
        {
            for (int i = 0; i < clist.Count; i++)
            {
                if (clist[i] == ch)
                {
                    return i;
                }
            }
            return -1;
        }
        private int GetChartIdx(C1Chart ch)
        {
            return GetChartIdx(m_Charts, ch);
        }
        /// <summary>
        /// Finds the chart whose chart area owns plot area p, compared by reference; returns -1
        /// when none does.
        /// </summary>
        private int GetChartIdxFromPlotArea(List<C1Chart> clist, PlotArea p)
        {
            for (int i = 0; i < clist.Count; i++)
            {
                if (clist[i].ChartArea.PlotArea == p)
                {
                    return i;
                }
            }
            return -1;
        }
        private int GetChartIdxFromPlotArea(PlotArea p)
        {
            return GetChartIdxFromPlotArea(m_Charts, p);
        }

        /// <summary>
        /// Used where the event sender is a data series rather than a chart. The cursor is
        /// converted to panel1 client coordinates and matched by Y only against each chart's top
        /// and bottom. Both ends are inclusive, so a Y on an edge shared by two charts goes to the
        /// lower index.
        /// </summary>
        private int GetChartIdxByPos()
        {
            for (int i = 0; i < m_ChartInfo.Count; i++)
            {
                System.Drawing.Point pt = panel1.PointToClient(System.Windows.Forms.Cursor.Position);
                if (pt.Y >= ((C1.Win.C1ChartBase.baseChart)m_Charts[i]).Location.Y &&
                    pt.Y <= ((C1.Win.C1ChartBase.baseChart)m_Charts[i]).Location.Y + m_Charts[i].Height)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Invalidates every chart so each one repaints; RegionsDialog receives this as its redraw
        /// callback.
        /// </summary>
        private void Redraw()
        {
            for (int i = 0; i < m_Charts.Count; i++)
            {
                ((C1.Win.C1ChartBase.baseChart)m_Charts[i]).Invalidate();
            }
        }

        /// <summary>
        /// Opens the color-region editor for the chart that the last mouse-down stored in
        /// m_RegionChartIdx. Only the RMS, frequency, frequency deviation, RMS deviation and THD
        /// chart types map to a region chart ID. Any other content leaves NONE and skips the
        /// dialog, though the form is still redrawn.
        /// </summary>
        private void Regions_Click(object sender, System.EventArgs e)
        {
            int idx = m_RegionChartIdx;
            if (idx < 0)
            {
                return;
            }
            RegionsDialog rd = new RegionsDialog();
            RegionsFile.ChartID regchartid = RegionsFile.ChartID.NONE;         
            if (m_ChartInfo[idx].chartdef.content == CHART_RMS)
            {
                regchartid = RegionsFile.ChartID.WC_RMS;
            }
            else if (m_ChartInfo[idx].chartdef.content == CHART_VFREQ_RMS)
            {
                regchartid = RegionsFile.ChartID.WC_ACFreq;
            }
            else if (m_ChartInfo[idx].chartdef.content == CHART_VFREQDEV_RMS)
            {
                regchartid = RegionsFile.ChartID.WC_ACFreqDev;
            }
            else if (m_ChartInfo[idx].chartdef.content == CHART_RMS_DEVIATION)
            {
                regchartid = RegionsFile.ChartID.WC_RMSDev;
            }
            else if (m_ChartInfo[idx].chartdef.content == CHART_THD)
            {
                regchartid = RegionsFile.ChartID.WC_THD;
            }
            // The dialog edits the region list and can call Redraw to repaint the charts while it
            // is open. Afterwards the custom colors are stored back on the main form and the
            // configuration is saved.
            if (regchartid != RegionsFile.ChartID.NONE)
            {
                List<UViewConfigDef.ColorRegion> clist = new List<UViewConfigDef.ColorRegion>();
                MainForm.Get().m_RegionManager.GetList(regchartid, ref clist);
                m_RegionChartIdx = idx;
                rd.Setup(ref clist, regchartid, new RegionsDialog.RedrawFunc(this.Redraw), MainForm.Get().GetRegionColorList());
                rd.ShowDialog(this);
                MainForm.Get().SetRegionColorList(rd.GetCustomColors());
                MainForm.Get().SaveConfig();
            }
            DrawForm();
        }
        /// <summary>
        /// Shows the size dialog with the shared size definition and ResizeChart as its redraw
        /// callback. The context menu is cleared afterwards so that mouse-down can rebuild it.
        /// </summary>
        private void Size_Click(object sender, EventArgs e)
        {
            ChartSizeDialog sizedlg = new ChartSizeDialog();
            sizedlg.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            sizedlg.m_RedrawChartFunc = new RedrawChart(this.ResizeChart);
            sizedlg.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }
        /// <summary>
        /// Sets the shared full-size flag and clears the menu. While the flag is set, menus built
        /// by mouse-down leave out the Full Size item.
        /// </summary>
        private void FullScreen_Click(object sender, EventArgs e)
        {
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }
        /// <summary>
        /// Redraw callback for the size dialog: it leaves full-size mode so the chosen size
        /// applies, then redraws.
        /// </summary>
        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }


        #region Chart Event Handlers               
        /// <summary>
        /// Dispatches a mouse press. The annotation is asked first; if it takes the press, context
        /// menu items are added and nothing else happens. Otherwise a right press may open the
        /// Y-axis menu. A left press on a chart that has data and a non-negative plot width starts
        /// either a Shift-pan or a zoom rectangle.
        /// </summary>
        private void c1Chart_MouseDown(object sender, MouseEventArgs e)
        {
            int idx = GetChartIdx((C1Chart)sender);
            if (idx < 0)
            {
                contextMenuStrip1.Items.Clear();
                return;
            }
            m_AnnotEditChartIdx = idx;
            if (m_ChartInfo[idx].annot.Annot_MouseDown(e))
            {
                // Only these five chart types have color regions, matching the mapping in
                // Regions_Click and PaintPlotAreaRegions. Their index is kept in m_RegionChartIdx
                // for the Regions item.
                if (m_ChartInfo[idx].chartdef.content == CHART_RMS  ||
                    m_ChartInfo[idx].chartdef.content == CHART_VFREQ_RMS  ||
                    m_ChartInfo[idx].chartdef.content == CHART_VFREQDEV_RMS ||
                    m_ChartInfo[idx].chartdef.content == CHART_RMS_DEVIATION ||
                    m_ChartInfo[idx].chartdef.content == CHART_THD) 
                {
                    m_RegionChartIdx = idx;                
                    contextMenuStrip1.Items.Add("Regions", null, new System.EventHandler(this.Regions_Click));
                }
                contextMenuStrip1.Items.Add("Chart Size", null, new System.EventHandler(this.Size_Click));
                if (!MainForm.m_ChartSizeFull)
                {
                    contextMenuStrip1.Items.Add("Full Size", null, new System.EventHandler(this.FullScreen_Click));
                }
                return; //allow annot to intercept

            }
            // Annotation editing is marked inactive when the annotation did not take the press.
            m_AnnotEditChartIdx = -1;

            if (e.Button == MouseButtons.Right)
            {
                if (m_ChartInfo[idx].yaxismenu.MouseDown(sender, e))
                {
                    return;
                }
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (m_Charts[idx].ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }
            if (m_Charts[idx].ChartArea.PlotArea.Size.Width < 0)
            {
                return;
            }

            // Shift starts a pan. In Chart zoom mode only this chart pans; any other mode stores
            // -1, which the move handler reads as all charts. Each chart's current zoomstart is
            // copied to movestart, so every move is measured from where the drag began rather than
            // from the previous move.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                m_MoveActive = true;
                m_MoveStartX = e.X;
                if (cmbZoomMode.Text == "Chart")
                {
                    m_MoveChartIdx = idx;
                }
                else
                {
                    m_MoveChartIdx = -1;
                }
                for (int i = 0; i < m_ChartInfo.Count; i++)
                {
                    m_ChartInfo[i].movestart = m_ChartInfo[i].zoomsetting.zoomstart;
                }
                return;
            }

            // Without Shift, a zoom rectangle starts with zero width at the press position; only
            // zoomendx changes while dragging.
            m_ChartInfo[idx].zoomstartx = m_ChartInfo[idx].zoomendx = e.X;
            m_ChartInfo[idx].zoomactive = true;
        }

        /// <summary>
        /// Tracks drags. Annotations get the first chance at the event. After that, an active pan
        /// shifts the zoom windows and refills the page, and an active zoom rectangle updates its
        /// end and repaints. Otherwise the annotation may set the cursor.
        /// </summary>
        private void c1Chart_MouseMove(object sender, MouseEventArgs e)
        {
            int idx = GetChartIdx((C1Chart)sender);
            if (idx < 0)
            {
                return;
            }
            if (idx >= m_ChartInfo.Count)
            {
                return;
            }
            if (m_ChartInfo[idx].annot.Annot_MouseMove(e))
            {
                return;
            }

            if (m_MoveActive)
            {
                // newx is the drag distance in pixels since the press. Mapping pixel 0 and pixel
                // newx to data coordinates turns it into a data distance on each chart's own
                // scale.
                int newx = e.X - m_MoveStartX;

                for (int i = 0; i < m_ChartInfo.Count; i++)
                {
                    if ((m_MoveChartIdx == i) ||  //chart being moved is current chart being looped over
                        (m_MoveChartIdx < 0))//means move all charts, it was caught at time of movedown detection
                    {
                        // A start of float.MinValue or an end of float.MaxValue is treated as
                        // unzoomed, so the full captured span becomes the window width.
                        float range = 0;
                        if ((m_ChartInfo[i].zoomsetting.zoomstart == float.MinValue) ||
                            (m_ChartInfo[i].zoomsetting.zoomend == float.MaxValue))
                        {
                            // This span is taken from VPtCt without m_TimeScaleMult, and a
                            // stored zoom width is a difference of stored zoom values; both are
                            // in milliseconds, as are the limits they are compared against.
                            range = (float)(m_WD.VPtCt[m_WD.VPtCt.Length - 1] - m_WD.VPtCt[0]);
                        }
                        else
                        {
                            range = m_ChartInfo[i].zoomsetting.zoomend - m_ChartInfo[i].zoomsetting.zoomstart;
                        }

                        double dataxstart = 0;
                        double dataxend = 0;
                        double datayy = 0;
                        if (m_Charts[i].ChartGroups[0].CoordToDataCoord(0/*x*/, 0, ref dataxstart, ref datayy) == false)
                            return;
                        if (m_Charts[i].ChartGroups[0].CoordToDataCoord(newx, 0, ref dataxend, ref datayy) == false)
                            return;

                        // Dragging right makes dataxend larger than dataxstart, so the window
                        // moves earlier in time. Example: with m_TimeScaleMult 1 and a drag worth
                        // 25 data units, newstart = movestart - 25.
                        float newstart = m_ChartInfo[i].movestart + (float)(dataxstart - dataxend) / m_TimeScaleMult;
                        // The start is clamped to the first sample and the end to the last sample,
                        // both in milliseconds, so panning never leaves
                        // the captured data while the width stays equal to range.
                        if (newstart < m_WD.VPtCt[0])
                        {
                            newstart = (float)m_WD.VPtCt[0];
                        }
                        // Example: samples span 0 to 1000 ms and range is 200. A newstart of 900
                        // would end at 1100, so it becomes 800 and the window is 800 to 1000.
                        if ((newstart + range) > m_WD.VPtCt[m_WD.VPtCt.Length - 1])
                        {
                            newstart = ((float)m_WD.VPtCt[m_WD.VPtCt.Length - 1] - range);
                        }
                        m_ChartInfo[i].zoomsetting.zoomstart = newstart;
                        m_ChartInfo[i].zoomsetting.zoomend = newstart + range;
                    }
                }
                // The grab cursor is set once per pan, and the previous cursor is kept in
                // m_MoveOrigCursor for mouse-up to restore.
                if (m_MoveHandCursor == false)
                {
                    m_MoveOrigCursor = Cursor;
                    Cursor = MainForm.Get().GrabCursor;
                    m_MoveHandCursor = true;
                }
                FillPage();
                return;
            }

            if (m_ChartInfo[idx].zoomactive)
            {
                //in case left mouse button was released outside of the control
                if (e.Button != MouseButtons.Left)
                {
                    m_ChartInfo[idx].zoomactive = false;
                    return;
                }
                // Repainting this chart lets the plot-area paint draw the rectangle from
                // zoomstartx to the new zoomendx.
                m_ChartInfo[idx].zoomendx = e.X;
                ((C1.Win.C1ChartBase.baseChart)m_Charts[idx]).Invalidate();
                return;
            }

            //careful with following code since it's easier to leave the overlay showing than to not
            Cursor c = Cursor;
            // AnnotCursor picks the cursor over annotations; the form cursor changes only when it
            // returns true.
            if (m_ChartInfo[idx].annot.AnnotCursor(e, ref c))
            {
                Cursor = c;
            }
        }

        /// <summary>
        /// Returns the smallest zoom width, in milliseconds, that mouse-up accepts for a chart
        /// type; narrower drags are not applied as a zoom.
        /// </summary>
        private float GetMinZoom(string charttype)
        {            
            float minzoom = 40; // minimum number of milliseconds for a zoom to be applied            
            if (charttype == CHART_WAVE_SHAPE)
            {                
                minzoom = 5; //since wave form num pts arbitrary
            }
            else if (charttype == CHART_CHECK_DATA)
            {                
                minzoom = 1;
            }
            return minzoom;
        }
        /// <summary>
        /// Ends a left-button drag. A pan is stopped and its cursor restored. An active zoom
        /// rectangle is converted to a millisecond range and applied according to the Control key
        /// and the zoom mode.
        /// </summary>
        private void c1Chart_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
         
            int idx = GetChartIdx((C1Chart)sender);
            if (idx < 0 || idx >= m_ChartInfo.Count)
            {                
                return;
            }

            //allow annotation to pass in logic since not zoom commands/buttons being used                                                   
            if (m_ChartInfo[idx].annot.Annot_MouseUp(e))
            {
                return;
            }

            if (m_MoveActive)
            {
                // The pan ends here, but execution goes on to the zoom check, which returns
                // because a Shift press exits before setting zoomactive.
                m_MoveActive = false;
                if (m_MoveHandCursor)
                {
                    Cursor = m_MoveOrigCursor;
                    m_MoveHandCursor = false;
                }
            }

            if (m_ChartInfo[idx].zoomactive == false)
            {
                return;
            }
            m_ChartInfo[idx].zoomactive = false;
            if (m_Charts[idx].ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }

            if (m_WD.VPtCt == null)
            {
                return;
            }

            // Both pixel ends are mapped to data coordinates, clamped to the X axis limits and
            // divided by m_TimeScaleMult to give milliseconds; x0 and y0 are reused for the start
            // point.
            double x0 = 0;
            double y0 = 0;
            int xend = e.X;
            m_Charts[idx].ChartGroups[0].CoordToDataCoord(xend, 0, ref x0, ref y0);
            if (x0 < m_Charts[idx].ChartArea.AxisX.Min)
            {
                x0 = m_Charts[idx].ChartArea.AxisX.Min;
            }
            else if (x0 > m_Charts[idx].ChartArea.AxisX.Max)
            {
                x0 = m_Charts[idx].ChartArea.AxisX.Max;
            }

            float end = (float)x0 / m_TimeScaleMult;
            m_Charts[idx].ChartGroups[0].CoordToDataCoord(m_ChartInfo[idx].zoomstartx, 0, ref x0, ref y0);
            if (x0 < m_Charts[idx].ChartArea.AxisX.Min)
            {
                x0 = m_Charts[idx].ChartArea.AxisX.Min;
            }
            else if (x0 > m_Charts[idx].ChartArea.AxisX.Max)
            {
                x0 = m_Charts[idx].ChartArea.AxisX.Max;
            }
            float start = (float)x0 / m_TimeScaleMult;

            // Example: on an RMS chart with m_TimeScaleMult 1, a drag from 100 to 120 spans 20 ms,
            // under the 40 ms minimum. Only a repaint runs, and because zoomactive is already
            // false the rectangle is not drawn again.
            float minzoom = GetMinZoom(m_ChartInfo[idx].chartdef.content);
            if (Math.Abs(start - end) < minzoom)
            {                
                ((C1.Win.C1ChartBase.baseChart)m_Charts[idx]).Invalidate();
                return;
            }

            // A right-to-left drag is swapped so that start is below end. The values are then
            // clamped again to the axis limits in milliseconds.
            if (start >= end)
            {
                float temp = start;
                start = end;
                end = temp;
            }
            if (start < (float)m_Charts[idx].ChartArea.AxisX.Min / m_TimeScaleMult)
            {
                start = (float)m_Charts[idx].ChartArea.AxisX.Min / m_TimeScaleMult;
            }
            if (end > (float)m_Charts[idx].ChartArea.AxisX.Max / m_TimeScaleMult)
            {
                end = (float)m_Charts[idx].ChartArea.AxisX.Max / m_TimeScaleMult;
            }

            // Control or Page mode applies the range to every chart on the page, Chart mode only
            // to this chart, and All Defs passes it to ZoomSetAll for the snapshot. zoomidx is
            // incremented before ZoomSet, so the range is passed with the next history index.
            if (((Control.ModifierKeys & Keys.Control) == Keys.Control) ||
                (cmbZoomMode.Text == "Page"))
            {
                for (int i = 0; i < m_ChartInfo.Count; i++)
                {
                    ++m_ChartInfo[i].zoomsetting.zoomidx;
                    m_ChartInfo[i].zoomsetting.zoomstart = start;
                    m_ChartInfo[i].zoomsetting.zoomend = end;
                    ZoomSet(i, m_ChartInfo[i].zoomsetting.zoomidx, start, end);
                    RefreshZoomButton(i);
                }
            }
            else if (cmbZoomMode.Text == "Chart")
            {
                ++m_ChartInfo[idx].zoomsetting.zoomidx;
                m_ChartInfo[idx].zoomsetting.zoomstart = start;
                m_ChartInfo[idx].zoomsetting.zoomend = end;
                ZoomSet(idx, m_ChartInfo[idx].zoomsetting.zoomidx, start, end);
                RefreshZoomButton(idx);
            }
            else if (cmbZoomMode.Text == "All Defs")
            {
                ZoomSetAll(m_SnapshotID, start, end);
                RefreshZoomButtons();
            }
            FillPage();
        }
        /// <summary>
        /// Fills a horizontal band across the full plot width between min and max, measured on
        /// AxisY, or on AxisY2 when axisid is above zero. Both values are clamped into the axis
        /// range and scaled so that the axis top maps to the plot top. Example: axis 0 to 200, plot
        /// height 100 and band 100 to 150 give rctop 25 and rcbottom 50, a 25-pixel band starting
        /// 25 pixels below the plot top.
        /// </summary>
        public static void DrawRegion(C1.Win.C1Chart.C1Chart ch, int axisid, Graphics g, float min, float max, Color c)
        {
            if (min > max)
            {
                float temp = min;
                min = max;
                max = temp;
            }

            float yaxismin = (float)ch.ChartArea.AxisY.Min;
            float yaxismax = (float)ch.ChartArea.AxisY.Max;
            if (axisid > 0)
            {
                yaxismin = (float)ch.ChartArea.AxisY2.Min;
                yaxismax = (float)ch.ChartArea.AxisY2.Max;
            }
            if (min < yaxismin)
            {
                min = yaxismin;
            }
            else if (min > yaxismax)
            {
                min = yaxismax;
            }
            if (max > yaxismax)
            {
                max = yaxismax;
            }
            else if (max < yaxismin)
            {
                max = yaxismin;
            }

            int ptarx = ch.ChartArea.PlotArea.Location.X;
            int ptary = ch.ChartArea.PlotArea.Location.Y;
            int ptawidth = ch.ChartArea.PlotArea.Size.Width;
            int ptaheight = ch.ChartArea.PlotArea.Size.Height;

            float totaly = yaxismax - yaxismin;
            float rctop = ((yaxismax - max) / totaly) * ptaheight;
            float rcbottom = ((yaxismax - min) / totaly) * ptaheight;
            Brush b = new SolidBrush(c);
            g.FillRectangle(b, (float)ptarx, ptary + rctop, (float)ptawidth, rcbottom - rctop);
        }
        /// <summary>
        /// Chooses the region set for the chart's content and draws its enabled regions. RMS charts
        /// draw nothing when vct is zero. Frequency charts draw nothing when fct is zero and use
        /// AxisY2 when vct is above zero. Content with no region set returns without drawing.
        /// </summary>
        private void PaintPlotAreaRegions(C1Chart ch, System.Drawing.Graphics g, int idx, List<ChartInfo> chinfo)
        {
            if (idx < 0)
                return;

            int axisid = 0;
            bool doregion = true;
            RegionsFile.ChartID regchartid = RegionsFile.ChartID.NONE;
            if (chinfo[idx].chartdef.content == CHART_RMS)
            {
                regchartid = RegionsFile.ChartID.WC_RMS;
                if (chinfo[idx].vct == 0)
                {
                    doregion = false;
                }
            }
            else if (chinfo[idx].chartdef.content == CHART_VFREQ_RMS ||
                chinfo[idx].chartdef.content == CHART_VFREQDEV_RMS)
            {
                if (chinfo[idx].chartdef.content == CHART_VFREQDEV_RMS)
                {
                    regchartid = RegionsFile.ChartID.WC_ACFreqDev;
                }
                else
                {
                    regchartid = RegionsFile.ChartID.WC_ACFreq;
                }
                if (chinfo[idx].fct == 0)
                {
                    doregion = false;
                }
                else if (chinfo[idx].vct > 0)
                {
                    axisid = 1;
                }
            }
            else if (chinfo[idx].chartdef.content == CHART_RMS_DEVIATION)
            {
                regchartid = RegionsFile.ChartID.WC_RMSDev;
            }
            else if (chinfo[idx].chartdef.content == CHART_THD)
            {
                regchartid = RegionsFile.ChartID.WC_THD;
            }
            if (regchartid == RegionsFile.ChartID.NONE || doregion == false)
            {
                return;
            }

            List<UViewConfigDef.ColorRegion> clist = new List<UViewConfigDef.ColorRegion>();
            MainForm.Get().m_RegionManager.GetList(regchartid, ref clist);
            for (int i = 0; i < clist.Count; i++)
            {
                if (clist[i].enable == false)
                {
                    continue;
                }
                DrawRegion(ch, axisid, g, clist[i].ymin, clist[i].ymax, Color.FromArgb(clist[i].color));
            }
        }
        /// <summary>
        /// Draws the title centred horizontally on the chart area at a fixed Y of 13 pixels,
        /// measured with m_FontChartTile. An index past the end of chinfo or an empty title draws
        /// nothing.
        /// </summary>
        private void PaintChartTitle(C1Chart ch, Graphics g, int idx, List<ChartInfo> chinfo)
        {
            if (idx >= chinfo.Count)
            {
                return;
            }
            string titlestr = chinfo[idx].chartdef.title;
            if (titlestr == "")
            {
                return;
            }
            System.Drawing.Size size = new System.Drawing.Size();
            SwellSnapshot.GetChartTitleSize(g, titlestr, m_FontChartTile, ref size);

            System.Drawing.Brush brush = new System.Drawing.SolidBrush(Color.Black);
            int x = ch.ChartArea.Location.X + (ch.ChartArea.Size.Width - size.Width) / 2;
            int y = 13;
            g.DrawString(titlestr, m_FontChartTile, brush, new PointF(x, y));
        }
        /// <summary>
        /// Paints the regions for the chart that owns the plot area being painted, then the drag
        /// rectangle of the first chart whose zoomactive is set.
        /// </summary>
        private void c1Chart_PaintPlotArea(object sender, PaintEventArgs e)
        {
            PlotArea p = (PlotArea)sender;
            int plotareaidx = GetChartIdxFromPlotArea(p);
            PaintPlotAreaRegions(m_Charts[plotareaidx], e.Graphics, plotareaidx, m_ChartInfo);

            //draw the zoom channel if the mouse is being dragged

            // determine which chart has an active zoom window (only one can have)
            int idx = -1;
            for (int i = 0; i < m_ChartInfo.Count; i++)
            {
                if (m_ChartInfo[i].zoomactive)
                {
                    idx = i;
                    break;
                }
            }
            if (idx < 0) //if no zoom windows active, nothing left to do
            {
                return;
            }
            
            //start zoom of selected chart region            
            if (m_ChartInfo[idx].zoomactive)
            {
                Pen p1 = new Pen(Color.DarkGray);
                p1.Width = 2.0f;
                int r1;
                int r2;
                if (m_ChartInfo[idx].zoomstartx < m_ChartInfo[idx].zoomendx)
                {
                    r1 = m_ChartInfo[idx].zoomstartx;
                    r2 = m_ChartInfo[idx].zoomendx;
                }
                else
                {
                    r1 = m_ChartInfo[idx].zoomendx;
                    r2 = m_ChartInfo[idx].zoomstartx;
                }
                // The rectangle is clamped to the plot area widened by one pixel on each side.
                // Example: a plot at X 50 with width 400 allows 49 to 451.
                int plotr1 = m_Charts[idx].ChartArea.PlotArea.Location.X - 1;
                int plotr2 = plotr1 + m_Charts[idx].ChartArea.PlotArea.Size.Width + 2;
                if (r1 < plotr1)
                {
                    r1 = plotr1;
                }
                if (r1 > plotr2)
                {
                    r1 = plotr2;
                }
                if (r2 < plotr1)
                {
                    r2 = plotr1;
                }
                if (r2 > plotr2)
                {
                    r2 = plotr2;
                }
                Rectangle m = new Rectangle(r1,
                                            m_Charts[idx].ChartArea.PlotArea.Location.Y,
                                            Math.Abs(r1 - r2),
                                            m_Charts[idx].ChartArea.PlotArea.Size.Height);
                e.Graphics.DrawRectangle(p1, m);
            }
            //end zoom of selected area		

        }
        /// <summary>
        /// After the chart paints, the annotation draws over the plot area and the title is drawn
        /// on top.
        /// </summary>
        private void c1Chart_Paint(object sender, PaintEventArgs e)
        {
            int idx = GetChartIdx((C1Chart)sender);
            if (idx < 0)
            {
                return;
            }
           
            m_ChartInfo[idx].annot.Annot_PaintPlotArea(m_Charts[idx], e.Graphics);
            PaintChartTitle(m_Charts[idx], e.Graphics, idx, m_ChartInfo);
        }
        /// <summary>
        /// A left double-click inside the plot area's horizontal bounds either moves the event log
        /// or switches the time scale. Above the bottom of c1Chart2's plot area, the data point
        /// under the cursor is turned into a time offset from m_dt and the event log goes to that
        /// time. Below it, m_TimeScaleOverride toggles.
        /// </summary>
        private void c1Chart_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            
            int idx = GetChartIdx((C1Chart)sender);
            if (idx < 0)
            {
                return;
            }
            if (m_Charts[idx].ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }

            int left = m_Charts[idx].ChartArea.PlotArea.Location.X;
            int right = left + m_Charts[idx].ChartArea.PlotArea.Size.Width;
            if (e.X < left || e.X > right)
            {
                return;
            }

            int yCharEnd = this.c1Chart2.ChartArea.PlotArea.Location.Y + this.c1Chart2.ChartArea.PlotArea.Size.Height;
            if (e.Y < yCharEnd)
            {
                int groupIndex = 0;
                int serIndex = 0;
                int pointIndex = 0;
                if (m_Charts[idx].ChartGroups[0].CoordToDataIndex(e.X, e.Y, 
                    CoordinateFocusEnum.PlotArea, ref groupIndex, ref serIndex, ref pointIndex) == true)
                {
                    // The series X value divided by m_TimeScaleMult is milliseconds from the
                    // capture time m_dt, as in the tooltip.
                    double dx = System.Convert.ToDouble(m_Charts[idx].ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[groupIndex].X[serIndex]) / m_TimeScaleMult;
                    DateTime dt = m_dt.AddMilliseconds(dx);

                    //must sync the event and go back to a specific time
                    MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
                }
                
            }
            else
            {
                // Example: with override 0 and m_TimeScaleMult 0.5, the override first becomes 1
                // and the next test makes it 2. With override 0 and multiplier 1.0 it becomes 1.
                // From 1 it goes to 2, and from 2 back to 1.
                if (m_TimeScaleOverride == 0 && m_TimeScaleMult < 0.9f)
                {
                    m_TimeScaleOverride = 1;
                }

                if (m_TimeScaleOverride == 1)
                {
                    m_TimeScaleOverride = 2;
                }
                else
                {
                    m_TimeScaleOverride = 1;
                }
                FillPage();
            }
        }
        /// <summary>
        /// Steps back one entry in the chart's zoom history and stores the setting for the snapshot
        /// and page; at index 0 nothing changes.
        /// </summary>
        private void ZoomBack_Click(int cidx)
        {
            if (m_ChartInfo[cidx].zoomsetting.zoomidx == 0)
            {
                return;
            }
            --m_ChartInfo[cidx].zoomsetting.zoomidx;
            m_ChartInfo[cidx].zoomsetting.zoomstart = m_ChartInfo[cidx].zoomsetting.zoomlist[m_ChartInfo[cidx].zoomsetting.zoomidx].start;
            m_ChartInfo[cidx].zoomsetting.zoomend = m_ChartInfo[cidx].zoomsetting.zoomlist[m_ChartInfo[cidx].zoomsetting.zoomidx].end;
            RefreshZoomButton(cidx);
            m_ZoomSettings.Set(m_SnapshotID, cmbPageDefs.Text, cidx, m_ChartInfo[cidx].zoomsetting);
            FillPage();
        }
        /// <summary>
        /// With Control held, every chart's zoom is reset; otherwise only chart cidx is reset.
        /// </summary>
        private void ResetZoom_Click(int cidx)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                ResetZoom();
            }
            else
            {
                ResetZoom(cidx);
            }
            FillPage();
        }
        /// <summary>
        /// Steps forward one entry in the history. Example: with three entries and zoomidx 2, the
        /// test 3 &gt;= 3 stops it.
        /// </summary>
        private void ZoomForward_Click(int cidx)
        {
            if (m_ChartInfo[cidx].zoomsetting.zoomidx + 1 >= m_ChartInfo[cidx].zoomsetting.zoomlist.Count)
            {
                return;
            }

            ++m_ChartInfo[cidx].zoomsetting.zoomidx;
            m_ChartInfo[cidx].zoomsetting.zoomstart = m_ChartInfo[cidx].zoomsetting.zoomlist[m_ChartInfo[cidx].zoomsetting.zoomidx].start;
            m_ChartInfo[cidx].zoomsetting.zoomend = m_ChartInfo[cidx].zoomsetting.zoomlist[m_ChartInfo[cidx].zoomsetting.zoomidx].end;
            m_ZoomSettings.Set(m_SnapshotID, cmbPageDefs.Text, cidx, m_ChartInfo[cidx].zoomsetting);
            RefreshZoomButton(cidx);
            FillPage();
        }
        #endregion

        /// <summary>
        /// Returns the selected snapshot ID, or -1 when nothing is selected.
        /// </summary>
        public int GetEventID()
        {
            if (cmbSnapshotID.Text == "")
            {
                return -1;
            }
            return Convert.ToInt32(cmbSnapshotID.Text);
        }
        /// <summary>
        /// Builds the tooltip for a data point. The time is m_dt plus the point's X divided by
        /// m_TimeScaleMult, in milliseconds. The series label follows, then the Y value with two
        /// decimals for power-factor labels, three for Hz and one otherwise, then the unit taken
        /// from the label. The chart is found by cursor position, and the text is also recorded on
        /// that chart's annotation.
        /// </summary>
        private void c1Chart_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (cmbSnapshotID.Text == "")
            {
                return;
            }
            // determine which chart the plotarea belongs to         
            ChartDataSeries s = (ChartDataSeries)sender;
            int idx = GetChartIdxByPos();
            if (idx < 0)
            {
                return;
            }
            if (e.PointIndex >= 0) //dont show outside points
            {
                double dtt = Convert.ToDouble(s.X[e.PointIndex]) / (double)m_TimeScaleMult;
                DateTime dt = m_dt.AddMilliseconds(dtt);
                string unit = "0.0";
                if (s.Label.EndsWith(CHART_PF))
                {
                    unit = "0.00";
                }
                else if (s.Label.EndsWith("Hz"))
                {
                    unit = "0.000";
                }
                string str = dt.ToString("MMM dd, yy HH:mm:ss.fff") + "\r\n" + s.Label + "\r\n" +
                    Convert.ToSingle(s.Y[e.PointIndex]).ToString(unit) + " " + MainForm.GetUnitFromLabel(s.Label);
                e.TooltipText = str;

                m_ChartInfo[idx].annot.SetLastToolTip(e, str, GetEventID(), s);

            }
        }
    }
}
