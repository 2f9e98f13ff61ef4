/*
 * Drives the waveform snapshot form: it resets state for a new site, loads axis ranges and the
 * snapshot list, lays out every control, and keeps the channel check boxes in step with the VChans
 * and CChans flag arrays. FillForm and NewSite set the shared state (date range, axis ranges,
 * channel flags), and DrawForm turns m_SplitMode, m_DisplayType and the chart-size settings into
 * control positions. Each channel check box writes its flag, then goes through
 * DoVChan_CheckedChanged or DoCChan_CheckedChanged, which apply the THD, power or
 * symmetrical-component selection rules before FillSnapshotChart redraws. Voltage channels are
 * numbered from zero and currents continue at CHARTIDX_TOTAL_KW plus their index, so m_THDChan can
 * name either kind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using C1.Win.C1Chart;
using C1.Win.C1List;

namespace SiteAnalyzer
{
    public partial class SwellSnapshot : Form
    {
        /// <summary>
        /// Copies the channel flags and the inverted-current settings into the check boxes, then
        /// enables each box from the power source and display type. Assigning Checked raises
        /// CheckedChanged when the value changes, so these assignments can run the channel handlers
        /// below. Worked cases in POWER mode: a delta source leaves channels 1, 2 and 5 enabled; a
        /// single-phase source leaves only channel 1; any other source leaves channels 4, 7 and 9.
        /// Outside POWER mode every box is enabled, except that a single-phase source disables
        /// channels 2, 5, 8 and 9 and the L3 current.
        /// </summary>
        private void RefreshCheckBoxes()
        {
            bool isSingel = m_PowerSource == SitePanel.PowerSourceType.SINGLE;
            bool isDelta = m_PowerSource == SitePanel.PowerSourceType.DELTA;
            bool isPower = m_DisplayType == InfoTypeEnum.POWER;

            chkChan1.Checked = VChans[0];
            chkChan2.Checked = VChans[1];
            chkChan3.Checked = VChans[2];
            chkChan4.Checked = VChans[3];
            chkChan5.Checked = VChans[4];
            chkChan6.Checked = VChans[5];
            chkChan7.Checked = VChans[6];
            chkChan8.Checked = VChans[7];
            chkChan9.Checked = VChans[8];
            chkChan10.Checked = VChans[9];

            chkL1Current.Checked = CChans[0];
            chkL2Current.Checked = CChans[1];
            chkL3Current.Checked = CChans[2];
            chkNCurrent.Checked = CChans[3];
            chkGCurrent.Checked = CChans[4];
            chkZSequence.Checked = CChans[5];

            chkL1CurrentInv.Checked = MainForm.GetInvCurrent(0);
            chkL2CurrentInv.Checked = MainForm.GetInvCurrent(1);
            chkL3CurrentInv.Checked = MainForm.GetInvCurrent(2);
            chkNCurrentInv.Checked = MainForm.GetInvCurrent(3);
            chkGCurrentInv.Checked = MainForm.GetInvCurrent(4);

            // For a single phase power source there is no L3 current to invert.
            chkL3CurrentInv.Enabled = !isSingel;

            // if DCA is enabled, the N Current check mark will label it DC Current and disable its 'invert' checkmark.
            if (m_DCAEnable)
            {
                // With DCA on, the N current box is relabelled and its invert box is cleared and
                // locked, so no inversion is applied to that channel.
                chkNCurrent.Text = "DC Current";
                chkNCurrentInv.Enabled = false;
                chkNCurrentInv.Checked = false;
            }
            else
            {
                chkNCurrent.Text = "N Current";
                // Re-enabling does not restore the invert tick cleared in the DCA branch; the next
                // refresh reads it back from MainForm.GetInvCurrent.
                chkNCurrentInv.Enabled = true;                
            }
            chkGCurrentInv.Enabled = true;

            // The four lines below gate the first voltage boxes in POWER mode according to the
            // wiring: channel 1 for delta or single, channels 2 and 5 for delta only, channels 4
            // and 7 for any source that is neither delta nor single.
            chkChan1.Enabled = !isPower || isDelta || isSingel;         
            chkChan2.Enabled = (!isPower || isDelta) && !isSingel;
            chkChan5.Enabled = (!isPower || isDelta) && !isSingel;
            chkChan4.Enabled = !isPower || (!isDelta && !isSingel);
            chkChan7.Enabled = !isPower || (!isDelta && !isSingel);
            // Here channel 9 stays enabled in POWER mode only for a source that is neither delta
            // nor single, and it is disabled in every mode when the source is single-phase.
            chkChan9.Enabled = (!isPower || !isDelta) && !isSingel;
            chkChan3.Enabled = !isPower;
            chkChan6.Enabled = !isPower;
            chkChan8.Enabled = !isPower && !isSingel;
            chkChan10.Enabled = !isPower;
            // Every current box is disabled in POWER mode, which is why DoCChan_CheckedChanged has
            // no POWER branch.
            chkL1Current.Enabled = !isPower;
            chkL2Current.Enabled = !isPower;
            chkL3Current.Enabled = !isPower && !isSingel;
            chkNCurrent.Enabled = !isPower;
            chkGCurrent.Enabled = !isPower;
            chkZSequence.Enabled = !isPower;            
        }

        /// <summary>
        /// Rebuilds the range and region lists and the field-note setting from the freshly loaded
        /// configuration, then lays the form out again so the new settings are shown.
        /// </summary>
        public void RefreshOnConfigLoad()
        {
            UpdateRangeLists();
            UpdateRegionLists();
            chkDisplayFN.Checked = MainForm.GetWaveformFNCheck();
            DrawForm();
        }

        void UpdateRangeLists()
        {
            // Each call passes the list by ref so the menu can replace it. The bottom-chart menu
            // supplies the volts and amps lists, and the top-chart menu supplies the others.
            m_YAxisRangeMenu.GetRangeList(ref m_VoltsRangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_AmpsRangeList);
            m_TopYAxisRangeMenu.GetRangeList(ref m_FreqRangeList);
            m_TopYAxisRangeMenu.GetRangeList(ref m_FreqDevRangeList);
            m_TopYAxisRangeMenu.GetRangeList(ref m_PowerRangeList);
            m_TopYAxisRangeMenu.GetRangeList(ref m_RMSVRangeList);
            m_TopYAxisRangeMenu.GetRangeList(ref m_RMSCRangeList);
            m_TopYAxisRangeMenu.GetRangeList(ref m_RMSDevRangeList);
            m_TopYAxisRangeMenu.GetRangeList(ref m_PFRangeList);
            m_TopYAxisRangeMenu.GetRangeList(ref m_CheckDataRangeList);			
            m_TopYAxisRangeMenu.GetRangeList(ref m_THDRangeList);
        }

        void UpdateRegionLists()
        {
            // Region lists come from the main form's shared region manager, one list for each
            // chart ID.
            ColorRegionListManager rf = MainForm.Get().m_RegionManager;

            rf.GetList(RegionsFile.ChartID.WC_RMS, ref m_RMSRegionList);
            rf.GetList(RegionsFile.ChartID.WC_ACFreq, ref m_VFreqRegionList);
            rf.GetList(RegionsFile.ChartID.WC_ACFreqDev, ref m_VFreqDevRegionList);
            rf.GetList(RegionsFile.ChartID.WC_RMSDev, ref m_RMSDevRegionList);
            rf.GetList(RegionsFile.ChartID.WC_THD, ref m_THDRegionList);
        }

        /// <summary>
        /// Prepares the axis menus for a newly imported data set and always returns true. The
        /// in-house check of the snapshot file only warns and does not stop the import.
        /// </summary>
        public bool Import()
        {
            // Clearing VPtCt drops any value held over from the previous data set.
            m_WD.VPtCt = null;

            if (MainForm.m_InHouse)
            {
                string p = SitePanel.GetSitePath();
                if (!p.EndsWith("\\"))
                    p += "\\";
                p += "SwellSnapshots.lgd";
                if (!File.Exists(p))
                    Utils.MessageBoxShow(this, "SwellSnapshots.lgd file is missing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The range lists must be current before SetValues hands them to the menus. Index 0 is
            // the volts axis and index 1 the amps axis, in both the bottom and top menus.
            UpdateRangeLists();

            m_YAxisRangeMenu.SetValues(0, m_AxisRanges[0], m_VoltsRangeList);
            m_YAxisRangeMenu.SetValues(1, m_AxisRanges[1], m_AmpsRangeList);

            // Done before the top menu is set, so the RMS region lists match the new
            // configuration.
            UpdateRegionLists();

            m_TopYAxisRangeMenu.SetValues(0, m_RMSRanges[0], m_RMSVRangeList);
            m_TopYAxisRangeMenu.SetValues(1, m_RMSRanges[1], m_RMSCRangeList);

            return true;
        }

        /// <summary>
        /// Returns the form to an empty state for a new site: no snapshot source, no channels
        /// selected, cleared charts and readouts, full zoom and no date filter.
        /// </summary>
        public void NewSite()
        {
            cmbSnapshotID.DataSource = null;
            
            for (int i = 0; i < CHARTIDX_TOTAL_KW; i++)
                VChans[i] = false;
            // CChans holds six current channels, the same count used by every loop over it in this
            // file.
            for (int i = 0; i < 6; i++)
                CChans[i] = false;
            txtCheckAll.Text = "";

            grpCheckData.Visible = MainForm.m_InHouse;

            cmbDisplayInfo.Text = "None";
            // The top chart defaults to the RMS view only when no view has been chosen yet.
            if (cmbTopContent.Text == "")
                cmbTopContent.Text = CHART_RMS;

            // Called after the flags are cleared so every channel box shows unchecked. That can
            // fire the handlers while the charts are still unchanged.
            RefreshCheckBoxes();
            ClearChart(c1Chart1);
            ClearChart(c1Chart2);
            m_WD.VoltVals = null;
            m_WD.CurrVals = null;
            txtCheckData.Text = "";
            txtCheckAll.Text = "";
            labDateTime.Text = "";
            txtOddTHD.Text = "";
            txtRMSV.Text = "";
            txtRMSI.Text = "";
            txtKVA.Text = "";
            txtKW.Text = "";
            txtKVAR.Text = "";
            txtPF.Text = "";
            txtCFV.Text = "";
            txtCFI.Text = "";

            m_TimeScaleOverride = 0;
            // Passing the full float range to both zoom setters removes any zoom window left from
            // the previous site.
            ZoomSet(0, float.MinValue, float.MaxValue);
            TopZoomSet(0, float.MinValue, float.MaxValue);

            if (MainForm.m_InHouse)
            {
                // The check-data view is offered only in-house and is kept first in the list. The
                // Contains tests stop it being inserted twice or removed when it is absent.
                if (!(cmbTopContent.Items.Contains(CHART_CHECK_DATA)))
                    cmbTopContent.Items.Insert(0, CHART_CHECK_DATA);
            }
            else
            {
                if (cmbTopContent.Items.Contains(CHART_CHECK_DATA))
                    cmbTopContent.Items.Remove(CHART_CHECK_DATA);
            }

            // MinValue is the sentinel that makes FillForm read the start and end from the event
            // log again.
            m_dtStart = DateTime.MinValue;
            m_dtEnd = DateTime.MaxValue;
            chkDateTimeFilter.Checked = false;

            m_DCAEnable = false;
        }

        /// <summary>
        /// Linear scan of the event rows currently in EVTDataView; returns true on the first
        /// EventID equal to snapshotid.
        /// </summary>
        public bool ValidSnapshotID(int snapshotid)
        {
			for (int i = 0; i < EVTDataView.Count; i++)
			{
				if (Convert.ToInt32(EVTDataView[i]["EventID"]) == snapshotid)
                    return true;
			}
            return false;
        }

        /// <summary>
        /// Selects the first event in view order whose timestamp is at or after dt. When no row
        /// qualifies, nothing changes. When the date filter is on and dt is outside
        /// m_dtStart..m_dtEnd, a warning is shown and nothing is selected.
        /// </summary>
        public void SetSnapshotID(DateTime dt)
        {
			if (chkDateTimeFilter.Checked)
			{
				if (dt < m_dtStart || dt > m_dtEnd)
				{
					MessageBox.Show("This event is being filtered by your date/time\r\nfilters in Waveform Capture. Adjust your filters\r\nto load this event.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			for (int i = 0; i < EVTDataView.Count; i++)
			{
                // The first match wins, so with rows stamped 10:00, 10:05 and 10:10 in that order,
                // a dt of 10:03 selects the 10:05 event.
                if (Convert.ToDateTime(EVTDataView[i]["TimeStamp"]) >= dt)
                {
                    int snapshotid = Convert.ToInt32(EVTDataView[i]["EventID"]);
                    cmbSnapshotID.Text = snapshotid.ToString();
                    return;
                }
			}
        }

        /// <summary>
        /// When the date filter is on, only IDs present in the filtered EVTDataView are accepted
        /// and a missing ID gets the warning. With the filter off the ID is written to the box
        /// without a lookup.
        /// </summary>
        public void SetSnapshotID(int snapshotid)
        {
			if (chkDateTimeFilter.Checked)
			{
				for (int i = 0; i < EVTDataView.Count; i++)
				{
					if (Convert.ToInt32(EVTDataView[i]["EventID"]) == snapshotid)
					{
						cmbSnapshotID.Text = snapshotid.ToString();
						return;
					}
				}
				MessageBox.Show("This event is being filtered by your date/time\r\nfilters in Waveform Capture. Adjust your filters\r\nto load this event.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
            cmbSnapshotID.Text = snapshotid.ToString();
        }
        void UpdateDevControls()
        {
            // The deviation selectors are enabled only in split mode with the matching top chart
            // shown. The text boxes are also disabled while the nominal value is used in place of
            // a typed one.
            cmbVoltDev.Enabled = m_SplitMode && cmbTopContent.Text == CHART_RMS_DEVIATION;
            txtVoltDev.Enabled = m_SplitMode && cmbTopContent.Text == CHART_RMS_DEVIATION && !m_VoltDevUseNominal;
            cmbFreqDev.Enabled = m_SplitMode && cmbTopContent.Text == CHART_VFREQDEV_RMS;
            txtFreqDev.Enabled = m_SplitMode && cmbTopContent.Text == CHART_VFREQDEV_RMS && !m_FreqDevUseNominal;
        }

        /// <summary>
        /// Computes the size of the chart panel, splits it between the two charts in split mode,
        /// places the info group under the lower chart, and then stacks the right-hand column and
        /// the bottom row of groups relative to the panel. Control sizes are read as fixed inputs;
        /// only locations, sizes and enabled or visible states are written.
        /// </summary>
        void DrawForm()
        {
            Rectangle rcDisp = DisplayRectangle;
            Rectangle rcClient = ClientRectangle;
            // By default the chart fills the client area less the top-chart group height and the
            // side column width. When full size is off, the configured inch size is converted to
            // pixels and used instead.
            int chartHeight = rcClient.Height - grpTopChart.Height - 24;
            int chartWidth = rcClient.Width - groupBox1.Width - 36;
            if (MainForm.m_ChartSizeFull == false)
            {
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref chartWidth, ref chartHeight);
            }

            // calculate chart heights to match minimum file/top section heights
            int TopChartMinWidth = grpFieldNotes.Width + CHARTIDX_TOTAL_PF + grpInfoMode.Width + CHARTIDX_TOTAL_PF + grpTopChart.Width + CHARTIDX_TOTAL_PF + grpZoomSettings.Width;
            if (grpCheckData.Visible)
            {   // check data section not always active
                TopChartMinWidth += CHARTIDX_TOTAL_PF + grpCheckData.Width;
            }
            // The height needed by the right-hand column of controls, so in full-size mode the
            // panel never becomes shorter than that column.
            int ChartMinHeight = (labSnapshotID.Height + 2 
                + cmbSnapshotID.Height + 8 + labDateTime.Height + 8 + groupBox1.Height + 8 + butResetZoom.Height + 8 + butSplit.Height + 8 + butViewData.Height + 8 + butCapture.Height);
            // The minimums apply only in full-size mode; a configured inch size is used as
            // converted, even when smaller.
            if (MainForm.m_ChartSizeFull)
            {   
                if (chartHeight < ChartMinHeight)
                    chartHeight = ChartMinHeight;
                if (chartWidth < TopChartMinWidth)
                    chartWidth = TopChartMinWidth;
            }

            panel1.Location = new Point(rcDisp.X + CHARTIDX_TOTAL_PF, rcDisp.Top + 8);
            panel1.Size = new Size(chartWidth, chartHeight);

            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);

            labFieldNote.Visible = chkDisplayFN.Checked;
            
            // Charts start 8 pixels below the title, or below the field note when it is shown.
            Point pt = new Point(0, label1.Location.Y + label1.Height + 8);
            if (chkDisplayFN.Checked)
                pt = new Point(0, labFieldNote.Location.Y + labFieldNote.Height + 8);
            // The top chart appears only in split mode and only once top-chart data is valid,
            // though its size is still set below.
            c1Chart2.Visible = m_SplitMode && m_TopChartDataValid;

            Size szChart;
            // POWER, THD and SYMM_COMP each reserve room under the chart for their info group plus
            // a 16-pixel gap; other modes give the chart the full remaining height.
            if (m_DisplayType == InfoTypeEnum.POWER)
                szChart = new Size(panel1.Width - 2, panel1.Height - pt.Y - 2 - grpInfo.Height - 16);
            else if (m_DisplayType == InfoTypeEnum.THD)
                szChart = new Size(panel1.Width - 2, panel1.Height - pt.Y - 2 - grpTHD.Height - 16);
            else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
                szChart = new Size(panel1.Width - 2, panel1.Height - pt.Y - 2 - grpSymComp.Height - 16);
            else
                szChart = new Size(panel1.Width - 2, panel1.Height - pt.Y - 2);

            grpTopChart.Enabled = m_SplitMode;

            if (m_SplitMode)
            {
                // Split mode halves the height less an 8-pixel gap. For example, 600 pixels gives
                // two charts of 296, with the top chart at pt and the bottom chart 304 pixels
                // lower.
                szChart = new Size(szChart.Width, (szChart.Height - 8) / 2);
                c1Chart2.Location = pt;
                c1Chart2.Size = szChart;

                c1Chart1.Location = new Point(pt.X, pt.Y + szChart.Height + 8);
                c1Chart1.Size = szChart;
            }
            else
            {
                c1Chart1.Size = szChart;
                c1Chart1.Location = pt;
            }

            grpInfo.Visible = m_DisplayType == InfoTypeEnum.POWER;
            grpTHD.Visible = m_DisplayType == InfoTypeEnum.THD;
            grpSymComp.Visible = m_DisplayType == InfoTypeEnum.SYMM_COMP;

            if (m_DisplayType == InfoTypeEnum.POWER)
                grpInfo.Location = new Point((panel1.Width - grpInfo.Width) / 2, c1Chart1.Location.Y + c1Chart1.Height + 8);
            else if (m_DisplayType == InfoTypeEnum.THD)
                grpTHD.Location = new Point((panel1.Width - grpTHD.Width) / 2, c1Chart1.Location.Y + c1Chart1.Height + 8);
            else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
                grpSymComp.Location = new Point((panel1.Width - grpSymComp.Width) / 2, c1Chart1.Location.Y + c1Chart1.Height + 8);

            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new Point(0, 0);
            // The plot area takes the chart height less the legend and 8 pixels, and the legend is
            // centred under it.
            c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);
            
            c1Chart2.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart2.ChartArea.Location = new Point(0, 0);
            c1Chart2.ChartArea.Size = new Size(c1Chart2.Size.Width, c1Chart2.Size.Height - c1Chart2.Legend.Size.Height - 8);
            c1Chart2.Legend.Location = new Point((c1Chart2.ChartArea.Size.Width - c1Chart2.Legend.Size.Width) / 2, c1Chart2.ChartArea.Location.Y + c1Chart2.ChartArea.Size.Height);

            // Major units are recalculated after resizing so the tick spacing follows the new
            // chart sizes.
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY2);
            Utils.CalcYMajorUnit(c1Chart2, c1Chart2.ChartArea.AxisY);
            Utils.CalcYMajorUnit(c1Chart2, c1Chart2.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);
            Utils.CalcXMajorUnit(c1Chart2, c1Chart2.ChartArea.AxisX);


            // Centres grpInfo on c1Chart1 whatever the display type; in POWER mode this replaces
            // the placement made above.
            grpInfo.Location = new Point((c1Chart1.Width - grpInfo.Width) / 2, c1Chart1.Location.Y + c1Chart1.Height + 8);

            // The right-hand column starts level with the panel top and stacks downward with fixed
            // gaps. Each control is placed from the one above it, so this order must be kept.
            labSnapshotID.Location = new Point(panel1.Location.X + panel1.Width + CHARTIDX_TOTAL_PF, panel1.Location.Y);
            cmbSnapshotID.Location = new Point(labSnapshotID.Location.X, labSnapshotID.Location.Y + labSnapshotID.Height + 2);
            labDateTime.Location = new Point(cmbSnapshotID.Location.X, cmbSnapshotID.Location.Y + cmbSnapshotID.Height + 8);
            groupBox1.Location = new Point(labDateTime.Location.X, labDateTime.Location.Y + labDateTime.Height + 8);

            butTopZoomBack.Location = new Point(groupBox1.Location.X, groupBox1.Location.Y + groupBox1.Size.Height + 8);
            butTopResetZoom.Location = new Point(butTopZoomBack.Location.X + butTopZoomBack.Width, butTopZoomBack.Location.Y);
            butTopZoomForward.Location = new Point(butTopResetZoom.Location.X + butTopResetZoom.Width, butTopZoomBack.Location.Y);
            butZoomBack.Location = new Point(groupBox1.Location.X, butTopZoomBack.Location.Y + butTopZoomBack.Size.Height + 8);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
            butSplit.Location = new Point(butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
            butViewData.Location = new Point(butSplit.Location.X, butSplit.Location.Y + butSplit.Height + 8);
            // The capture button is centred under the reset-zoom button.
            butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2, butViewData.Location.Y + butViewData.Height + 8);

            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
                butPrint.Location = new Point(butSplit.Location.X, butCapture.Location.Y + butCapture.Height + 8);
                    
            // A delta source labels the three top power boxes with line-to-line labels (indices 3
            // to 5 of PowerSeriesLabels); other sources use the per-line labels at indices 0 to 2.
            if (m_PowerSource == SitePanel.PowerSourceType.DELTA)
            {
                chkTopL1.Text = PowerSeriesLabels[3];   // L1 - L2 pwr
                chkTopL2.Text = PowerSeriesLabels[4];   // L2 - L3 pwr
                chkTopL3.Text = PowerSeriesLabels[5];   // L3 - L1 pwr
            }
            else
            {
                chkTopL1.Text = PowerSeriesLabels[0];   // L1 pwr
                chkTopL2.Text = PowerSeriesLabels[1];   // L2 pwr
                chkTopL3.Text = PowerSeriesLabels[2];   // L3 pwr
            }

            Point ptFile;
            if (grpCheckData.Visible)
            {   // check data section not always active
                // The bottom row is centred under the panel using TopChartMinWidth. When the
                // check-data group is shown it comes first and the other groups shift right after
                // it.
                grpCheckData.Location = new Point(panel1.Location.X + (panel1.Width - TopChartMinWidth) / 2, panel1.Location.Y + panel1.Height + 8);
                ptFile = new Point(grpCheckData.Location.X + grpCheckData.Width + CHARTIDX_TOTAL_PF, grpCheckData.Location.Y);
            }
            else
                ptFile = new Point(panel1.Location.X + (panel1.Width - TopChartMinWidth) / 2, panel1.Location.Y + panel1.Height + 8);

            grpFieldNotes.Location = ptFile;
            grpInfoMode.Location = new Point(grpFieldNotes.Location.X + grpFieldNotes.Width + CHARTIDX_TOTAL_PF, ptFile.Y);
            grpTopChart.Location = new Point(grpInfoMode.Location.X + grpInfoMode.Width + CHARTIDX_TOTAL_PF, ptFile.Y);
            grpZoomSettings.Location = new Point(grpTopChart.Location.X + grpTopChart.Width + CHARTIDX_TOTAL_PF, ptFile.Y);

            // Symm Comp Tab

            labPhaseSeq.Enabled = m_DisplayType == InfoTypeEnum.SYMM_COMP;
            // The symmetrical-component controls are usable only in SYMM_COMP mode.
            chkVARelative.Enabled = m_DisplayType == InfoTypeEnum.SYMM_COMP;
            cmbPhaseSeq.Enabled = m_DisplayType == InfoTypeEnum.SYMM_COMP;
            cmbSymmChans.Enabled = m_DisplayType == InfoTypeEnum.SYMM_COMP;
            labSymmChans.Enabled = m_DisplayType == InfoTypeEnum.SYMM_COMP;
            UpdateDevControls();
        }

        /// <summary>
        /// Loads everything the form needs for the current site: the date range, the saved axis
        /// ranges for each chart and axis, and the snapshot list, then selects the first snapshot.
        /// </summary>
        public void FillForm()
        {
            // The event log's range is read only while m_dtStart still holds the sentinel set by
            // NewSite, so a range already in use is kept. The zoom pickers are updated only when a
            // real start was returned.
            if (m_dtStart == DateTime.MinValue)
            {
                MainForm.Get().EventLogForm.GetStartEnd(ref m_dtStart, ref m_dtEnd);
                if (m_dtStart != DateTime.MinValue && m_dtStart != DateTime.MaxValue)
                {
                    dtZoomStart.Value = m_dtStart;
                    dtZoomEnd.Value = m_dtEnd;
                }
            }

            // The settings are keyed by page, chart index and axis index, with axis 0 the left
            // axis and axis 1 the right one. Each result is written through ref into the matching
            // range field.
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 0, 0, ref m_AxisRanges[0]);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 0, 1, ref m_AxisRanges[1]);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 1, 0, ref m_CheckDataRanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 2, 0, ref m_RMSRanges[0]);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 2, 1, ref m_RMSRanges[1]);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 3, 0, ref m_RMSDevRanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 4, 0, ref m_VFreqRMSRanges[0]); // V FREQ/RMS
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 4, 1, ref m_VFreqRMSRanges[1]); // V FREQ/RMS
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 5, 0, ref m_KVARanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 6, 0, ref m_KWRanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 7, 0, ref m_KVARRanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 8, 0, ref m_PFRanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, 9, 0, ref m_TotalKVARanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, CHARTIDX_TOTAL_KW, 0, ref m_TotalKWRanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, CHARTIDX_TOTAL_KVAR, 0, ref m_TotalKVARRanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, CHARTIDX_TOTAL_PF, 0, ref m_TotalPFRanges);
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, CHARTIDX_VFREQ_DEV_RMS, 0, ref m_VFreqDevRMSRanges[0]); // V FREQ DEV / RMS
            m_YAxisSettings.Get(PAGEDEF_WAVEFORMS, CHARTIDX_VFREQ_DEV_RMS, 1, ref m_VFreqDevRMSRanges[1]); // V FREQ DEV / RMS

            FillSnapshotIDBox();

            // Column 2 of the first row holds the event ID. With no rows the info-mode combo is
            // disabled, since there is no snapshot to describe.
            if (cmbSnapshotID.ListCount > 0)
            {
                int snapshotid = Convert.ToInt32(cmbSnapshotID.GetItemText(0, 2));
                SetSnapshotID(snapshotid);
                cmbDisplayInfo.Enabled = true;
            }
            else
                cmbDisplayInfo.Enabled = false;

            // These stay disabled until DrawForm enables them in SYMM_COMP mode.
            chkVARelative.Enabled = false;
            cmbPhaseSeq.Enabled = false;

            chkDisplayFN.Checked = MainForm.GetWaveformFNCheck();
        }

        /// <summary>
        /// Formats the timestamp of each list row as month, day, two-digit year and 24-hour time.
        /// When column 1 of that row is not empty, its value is appended with three decimals; a
        /// value of 0.5, for example, appends ".500".
        /// </summary>
        void cmbSnapshotID_FormatText(object sender, FormatTextEventArgs e)
        {
            string s;
            DateTime dt;
            float ms;

            dt = new DateTime();
            dt = Convert.ToDateTime(e.Value);
            s = dt.ToString("MMM dd, yy HH:mm:ss");
            string msText = cmbSnapshotID.GetItemText(e.Row, 1);
            if (msText != "")
            {
                ms = Convert.ToSingle(msText);
                s += ms.ToString(".000");
            }
            e.Value = s;
        }

        private void SwellSnapshot_Load(object sender, EventArgs e)
        {
        }

        private void SwellSnapshot_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Narrows the channel flags to the single channel whose THD is shown. A negative chan
        /// picks the first checked voltage channel, then the first checked current, and falls back
        /// to voltage channel 0. For example, with only the L2 current checked the result is
        /// CHARTIDX_TOTAL_KW + 1. Only the arrays and m_THDChan change here; the check boxes still
        /// show their old states until they are refreshed.
        /// </summary>
        void SetTHDChan(int chan)
        {
            if (chan < 0)
            {
                for (int i = 0; i < CHARTIDX_TOTAL_KW; i++)
                {
                    if (VChans[i])
                    {
                        chan = i;
                        break;
                    }
                }
                if (chan < 0)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (CChans[i])
                        {
                            chan = CHARTIDX_TOTAL_KW + i;
                            break;
                        }
                    }
                }

                // Nothing was checked, so channel 0 is forced on to keep one THD channel.
                if (chan < 0)
                {
                    chan = 0;
                    VChans[0] = true;
                }
            }
            // Every flag except the chosen one is cleared, leaving exactly one channel set.
            for (int i = 0; i < CHARTIDX_TOTAL_KW; i++)
            {
                if (chan != i)
                    VChans[i] = false;
            }
            for (int i = 0; i < 6; i++)
            {
                if (chan != CHARTIDX_TOTAL_KW + i)
                    CChans[i] = false;
            }
            m_THDChan = chan;
        }

        /// <summary>
        /// check the given box when no voltage or current channel is checked
        /// </summary>
        /// <param name="chkbox">box to check when no channel is checked</param>
        void CheckChansForSymmComp(CheckBox chkbox)
        {
            //There needs to be at least one channel (analog or digital) checked when entering Symm Comp view
            bool chanChecked = false;
            // The loop runs to the voltage channel count, and currents are tested only for the
            // first six indices, the size of CChans.
            for (int i = 0; i < CHARTIDX_TOTAL_KW; i++)
            {
                if (VChans[i])
                {
                    chanChecked = true;
                    break;
                }
                if (i < 6 && CChans[i])
                {
                    chanChecked = true;
                    break;
                }
            }
            //If none of the analog or digital channels are checked, then check the given channel
            if (!chanChecked)
                chkbox.Checked = true;
        }

        /// <summary>
        /// Applies the mode rules after a voltage box has changed. In THD and POWER modes, checking
        /// a box makes it the only selected channel and recomputes at the current window position;
        /// unchecking the active channel ticks it again, which re-enters this method through the
        /// box's handler. In SYMM_COMP mode, channel 1 is checked when nothing else is.
        /// </summary>
        void DoVChan_CheckedChanged(CheckBox chk, int chan)
        {
            if (m_DisplayType == InfoTypeEnum.THD)
            {
                if (VChans[chan])
                {
                    SetTHDChan(chan);
                    ComputeTHD(m_WindowPosIdx);
                }
                else
                {
                    if (m_THDChan == chan)
                        chk.Checked = true;
                }
            }
            else if (m_DisplayType == InfoTypeEnum.POWER)
            {
                if (VChans[chan])
                {
                    SetPowerChan(chan);
                    ComputePower(m_WindowPosIdx);
                }
                else
                {
                    if (m_PowerChan == chan)
                        chk.Checked = true;
                }
            }
            else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
            {
                // make sure at least one channel stays checked
                CheckChansForSymmComp(chkChan1);
            }

            // Runs in every mode, including when a re-check above has already redrawn once through
            // the nested handler.
            FillSnapshotChart();
        }

        /// <summary>
        /// Each check box handler stores its state at its fixed index in the flag array before the
        /// shared method reads the arrays. Voltage boxes 1 to 10 map to indices 0 to 9.
        /// </summary>
        void chkChan1_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 0;
            VChans[idx] = chkChan1.Checked;
            DoVChan_CheckedChanged(chkChan1, idx);
        }

        void chkChan2_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 1;
            VChans[idx] = chkChan2.Checked;
            DoVChan_CheckedChanged(chkChan2, idx);
        }

        void chkChan3_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 2;
            VChans[idx] = chkChan3.Checked;
            DoVChan_CheckedChanged(chkChan3, idx);
        }

        void chkChan4_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 3;
            VChans[idx] = chkChan4.Checked;
            DoVChan_CheckedChanged(chkChan4, idx);
        }

        void chkChan5_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 4;
            VChans[idx] = chkChan5.Checked;
            DoVChan_CheckedChanged(chkChan5, idx);
        }

        void chkChan6_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 5;
            VChans[idx] = chkChan6.Checked;
            DoVChan_CheckedChanged(chkChan6, idx);
        }

        void chkChan7_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 6;
            VChans[idx] = chkChan7.Checked;
            DoVChan_CheckedChanged(chkChan7, idx);
        }

        void chkChan8_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 7;
            VChans[idx] = chkChan8.Checked;
            DoVChan_CheckedChanged(chkChan8, idx);
        }

        void chkChan9_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 8;
            VChans[idx] = chkChan9.Checked;
            DoVChan_CheckedChanged(chkChan9, idx);
        }

        void chkChan10_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 9;
            VChans[idx] = chkChan10.Checked;
            DoVChan_CheckedChanged(chkChan10, idx);
        }

        /// <summary>
        /// Same rules as for voltage, with current index chan mapped to CHARTIDX_TOTAL_KW + chan
        /// for the THD channel. In SYMM_COMP the box that changed is the one re-checked.
        /// </summary>
        void DoCChan_CheckedChanged(CheckBox chk, int chan)
        {
            if (m_DisplayType == InfoTypeEnum.THD)
            {
                if (CChans[chan])
                {
                    SetTHDChan(chan + CHARTIDX_TOTAL_KW);
                    ComputeTHD(m_WindowPosIdx);
                }
                else
                {
                    if (m_THDChan == chan + CHARTIDX_TOTAL_KW)
                        chk.Checked = true;
                }
            }
            else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
            {
                // make sure at least one channel stays checked
                CheckChansForSymmComp(chk);
            }

            FillSnapshotChart();
        }

        /// <summary>
        /// Current boxes map L1, L2, L3, N and G to indices 0 to 4. The zero-sequence box (index 5)
        /// has no handler in this file.
        /// </summary>
        void chkL1Current_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 0;
            CChans[idx] = chkL1Current.Checked;
            DoCChan_CheckedChanged(chkL1Current, idx);
        }

        void chkL2Current_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 1;
            CChans[idx] = chkL2Current.Checked;
            DoCChan_CheckedChanged(chkL2Current, idx);
        }

        void chkL3Current_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 2;
            CChans[idx] = chkL3Current.Checked;
            DoCChan_CheckedChanged(chkL3Current, idx);
        }

        /// <summary>
        /// Under DCA the same index 3 is shown as the DC current box.
        /// </summary>
        void chkNCurrent_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 3;
            CChans[idx] = chkNCurrent.Checked;
            DoCChan_CheckedChanged(chkNCurrent, idx);
        }

        void chkGCurrent_CheckedChanged(object sender, EventArgs e)
        {
            int idx = 4;
            CChans[idx] = chkGCurrent.Checked;
            DoCChan_CheckedChanged(chkGCurrent, idx);
        }
    }
}
