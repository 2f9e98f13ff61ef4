/*
 * Lays out and drives a snapshot viewer form built around a chart. Choosing an ID in cmbSnapshotID
 * loads that snapshot's voltage and current arrays and their point axes (VPtCt, CPtCt) through
 * ImportSnapshot. The same handler computes check data, resets zoom, replots, refreshes the
 * harmonics form and field note, and then calls DrawForm to lay everything out again. Channel and
 * inversion check boxes change shared flags or MainForm settings and then replot. The chart mouse
 * handlers implement a drag-to-zoom: MouseDown records the start, MouseMove tracks the end and
 * repaints the band drawn in PaintPlotArea, and MouseUp turns the band into index ranges passed to
 * ZoomSet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class Snapshot : System.Windows.Forms.Form
    {
        //=====================================================================
        private void DrawForm()
        {
            // The display rectangle supplies only the top-left origin of panel1; every size below
            // comes from the client rectangle.
            System.Drawing.Rectangle rect;
            rect = DisplayRectangle;

            System.Drawing.Rectangle cl;
            cl = ClientRectangle;
            // The chart panel gets the client height less the field-notes group and a 24-pixel
            // margin; for example, a 700-pixel client with a 120-pixel group leaves 556. The width
            // leaves room for the right-hand column (groupBox1 width plus 36).
            int nFormHeight = cl.Height - grpFieldNotes.Height - 24;

            int nFormWidth = cl.Width - groupBox1.Width - 36;
            // In fixed-size mode both dimensions go by ref to InchToPixels along with the stored
            // inch sizes, so the configured chart size can replace the client-derived values.
            if (!MainForm.m_ChartSizeFull)
            {
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize,
                    MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref nFormWidth, ref nFormHeight);
            }

            // nBottom is the total width of the row of group boxes under the chart, with 12-pixel
            // gaps between them; for example, 300+12+200+12+250 = 774. The snap-check group joins
            // the row only in in-house mode.
            int nBottom = grpFieldNotes.Width + 12 + grpInfoMode.Width + 12 + grpZoomSettings.Width;
            if (MainForm.m_InHouse)
                nBottom += 12 + grpSnapCheckData.Width;

            // nMinHeight stacks the heights of the right-hand column controls and their gaps, so a
            // full-size chart panel is never shorter than that column.
            int nMinHeight = labSnapshotID.Height + 2 + cmbSnapshotID.Height + 8 +
                labDateTime.Height + 8 + groupBox1.Height + 8 + butResetZoom.Height +
                8 + butHarmonics.Height + 8 + butViewData.Height + 8 + butCapture.Height;

            // The minimums apply only in full-size mode; a size chosen through the chart size
            // dialog is used as given, even if it is smaller.
            if (MainForm.m_ChartSizeFull)
            {
                if (nFormHeight < nMinHeight)
                    nFormHeight = nMinHeight;
                if (nFormWidth < nBottom)
                    nFormWidth = nBottom;
            }

            panel1.Location = new System.Drawing.Point(rect.X + 12, rect.Top + 8);
            panel1.Size = new System.Drawing.Size(nFormWidth, nFormHeight);

            // The title label is centred horizontally inside panel1, 8 pixels from its top.
            label1.Location = new System.Drawing.Point((panel1.Width - label1.Width) / 2, 8);

            // When field notes are displayed, the chart is pushed down by the field-note label's
            // height so the label fits between the title and the chart.
            if (chkDisplayFN.Checked)
            {
                labFieldNote.Visible = true;
                c1Chart1.Location = new System.Drawing.Point(0, label1.Location.Y + label1.Height + 8 + labFieldNote.Height);
            }
            else
            {
                labFieldNote.Visible = false;
                c1Chart1.Location = new System.Drawing.Point(0, label1.Location.Y + label1.Height + 8);
            }
            // nHeight starts as the panel height below the chart's top. It then loses the height
            // of whichever info group is shown, plus 16 pixels. For example, a 556 panel with the
            // chart at Y 40 gives 516, and POWER with a 100-pixel grpInfo leaves 516-100-16 = 400.
            int nHeight = panel1.Height - c1Chart1.Location.Y;
            if (m_DisplayType != InfoTypeEnum.NONE)
            {
                if (m_DisplayType == InfoTypeEnum.POWER)
                {
                    nHeight = nHeight - grpInfo.Height;
                }
                else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
                {
                    nHeight = nHeight - grpSymComp.Height;
                }
                else if (m_DisplayType == InfoTypeEnum.DC)
                {
                    nHeight = nHeight - grpDC.Height;
                }
                nHeight = nHeight - 16;
            }

            // The chart is 2 pixels smaller than the space in each direction. Its chart area takes
            // the full width and the height less the legend and 8 pixels, and the legend is
            // centred directly below the chart area.
            c1Chart1.Size = new Size(panel1.Width-2, nHeight-2);
            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new System.Drawing.Point(0, 0);
            c1Chart1.ChartArea.Size = new System.Drawing.Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new System.Drawing.Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2,
                c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);

            // Major units are recomputed for both Y axes and the X axis only after the chart area
            // has its final size.
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);

            // At most one info group is visible, the same one whose height was taken off the chart
            // above; NONE shows none of them.
            grpInfo.Visible = (m_DisplayType == InfoTypeEnum.POWER);
            grpSymComp.Visible = (m_DisplayType == InfoTypeEnum.SYMM_COMP);
            grpDC.Visible = (m_DisplayType == InfoTypeEnum.DC);

            // grpInfo is centred on the chart width while the other two are centred on the panel
            // width; since the chart is 2 pixels narrower, the two centres differ by 1 pixel.
            grpInfo.Location = new System.Drawing.Point((c1Chart1.Width - grpInfo.Width) / 2, c1Chart1.Location.Y + c1Chart1.Height + 8);
            grpSymComp.Location = new System.Drawing.Point((panel1.Width - grpSymComp.Width) / 2,
                c1Chart1.Location.Y + c1Chart1.Height + 8);
            grpDC.Location = new System.Drawing.Point((panel1.Width - grpDC.Width) / 2,
                c1Chart1.Location.Y + c1Chart1.Height + 8);

            // The left column is as wide as the chart or the bottom row, whichever is wider, so
            // the right-hand controls clear both.
            int nWidth1 = c1Chart1.Width;
            if (nWidth1 < nBottom)
                nWidth1 = nBottom;

            // The right-hand column stacks down from panel1's top: 2 pixels after the ID label, 8
            // pixels between the other controls.
            labSnapshotID.Location = new System.Drawing.Point(panel1.Location.X + nWidth1 + 12, panel1.Location.Y);
            cmbSnapshotID.Location = new System.Drawing.Point(labSnapshotID.Location.X, labSnapshotID.Location.Y + 2 + labSnapshotID.Height);
            labDateTime.Location = new System.Drawing.Point(cmbSnapshotID.Location.X, cmbSnapshotID.Location.Y + cmbSnapshotID.Size.Height + 8);

            groupBox1.Location = new System.Drawing.Point(labDateTime.Location.X, labDateTime.Location.Y + labDateTime.Height + 8);
            // The zoom back, reset and forward buttons sit side by side in one row. Harmonics and
            // view data line up under the reset button, and capture is centred under the reset
            // button's width.
            butZoomBack.Location = new System.Drawing.Point(groupBox1.Location.X,
                groupBox1.Location.Y + groupBox1.Size.Height + 8);
            butResetZoom.Location = new System.Drawing.Point(butZoomBack.Location.X + butZoomBack.Width,
                butZoomBack.Location.Y);
            butZoomForward.Location = new System.Drawing.Point(butResetZoom.Location.X + butResetZoom.Width,
                butZoomBack.Location.Y);

            butHarmonics.Location = new System.Drawing.Point(butResetZoom.Location.X,
                butResetZoom.Location.Y + butResetZoom.Height + 8);
            butViewData.Location = new System.Drawing.Point(butResetZoom.Location.X,
                butHarmonics.Location.Y + butHarmonics.Height + 8);
            butCapture.Location = new System.Drawing.Point(butResetZoom.Location.X + (butResetZoom.Size.Width - butCapture.Width) / 2,
                butViewData.Location.Y + butViewData.Height + 8);

            // The print button exists only in in-house mode and goes directly under the capture
            // button.
            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
                butPrint.Location = new System.Drawing.Point(butHarmonics.Location.X, butCapture.Location.Y + butCapture.Height + 8);

            // The bottom row is centred under the left column by offsetting it by half the spare
            // width; for example, nWidth1 900 and nBottom 774 give an offset of 63. In in-house
            // mode the snap-check group comes first and field notes follow it.
            if (MainForm.m_InHouse)
            {
                grpSnapCheckData.Location = new System.Drawing.Point(panel1.Location.X +  (nWidth1 - nBottom) / 2, panel1.Location.Y + panel1.Height + 8);
                grpFieldNotes.Location = new System.Drawing.Point(grpSnapCheckData.Location.X + grpSnapCheckData.Width + 12, grpSnapCheckData.Location.Y);
            }
            else
            {
                grpFieldNotes.Location = new System.Drawing.Point(panel1.Location.X + (nWidth1 - nBottom) / 2, panel1.Location.Y + panel1.Height + 8);
            }

            // Info mode and zoom settings follow field notes with 12-pixel gaps, matching the
            // widths summed into nBottom.
            grpInfoMode.Location = new System.Drawing.Point(grpFieldNotes.Location.X + grpFieldNotes.Width + 12, grpFieldNotes.Location.Y);
            grpZoomSettings.Location = new System.Drawing.Point(grpInfoMode.Location.X + grpInfoMode.Width + 12, grpFieldNotes.Location.Y);

            // Delta sources label the power rows as line-to-line pairs. Other sources get phase
            // names only while an info display is active; with NONE and a non-delta source the
            // labels keep their previous text.
            if (m_PowerSource == SitePanel.PowerSourceType.DELTA)
            {
                labL1Power.Text = "L1-L2";
                labL2Power.Text = "L2-L3";
                labL3Power.Text = "L3-L1";
            }
            else if (m_DisplayType != InfoTypeEnum.NONE)
            {
                labL1Power.Text = "L1";
                labL2Power.Text = "L2";
                labL3Power.Text = "L3";
            }

            // DC voltage and ground current are exclusive. Enabling DC volts disables both
            // ground-current boxes and unchecks ground current; otherwise DC volts is disabled and
            // unchecked. Changing Checked from code raises CheckedChanged, so either uncheck also
            // replots.
            chkGCurrent.Enabled = !m_DCVEnable;
            chkGCurrentInv.Enabled = !m_DCVEnable;
            chkDCVolts.Enabled = m_DCVEnable;
            if (!m_DCVEnable)
            {
                chkDCVolts.Checked = false;
            }
            else
            {
                chkGCurrent.Checked = false;
            }

            // With DC current enabled, the neutral-current box is relabelled and reused for DC
            // current, and its inversion box is disabled and cleared.
            if (m_DCAEnable)
            {
                chkNCurrent.Text = "DC Current";
                chkNCurrentInv.Enabled = false;
                chkNCurrentInv.Checked = false;
            }
            else
            {
                chkNCurrent.Text = "N Current";
                chkNCurrentInv.Enabled = true;
            }

            chkVARelative.Enabled = (m_DisplayType == InfoTypeEnum.NONE);
            // The phase-sequence and symmetrical-channel controls are usable only in SYMM_COMP
            // display mode.
            labPhaseSeq.Enabled = (m_DisplayType == InfoTypeEnum.SYMM_COMP);
            chkVARelative.Enabled = (m_DisplayType == InfoTypeEnum.SYMM_COMP);
            cmbPhaseSeq.Enabled = (m_DisplayType == InfoTypeEnum.SYMM_COMP);
            cmbSymmChans.Enabled = (m_DisplayType == InfoTypeEnum.SYMM_COMP);
            labSymmChans.Enabled = (m_DisplayType == InfoTypeEnum.SYMM_COMP);
        }

        //=====================================================================
        public void FillForm()
        {
            // MinValue in m_dtStart marks the range as not yet fetched, so only the first call
            // asks the event log form. The zoom pickers get the range only when the fetched start
            // is neither MinValue nor MaxValue.
            if (m_dtStart == System.DateTime.MinValue)
            {
                MainForm.Get().EventLogForm.GetStartEnd(ref m_dtStart, ref m_dtEnd);
                if (m_dtStart != System.DateTime.MinValue && m_dtStart != System.DateTime.MaxValue)
                {
                    dtZoomStart.Value = m_dtStart;
                    dtZoomEnd.Value = m_dtEnd;
                }
            }

            // After the list is filled, the first row's column 2 is parsed as the snapshot ID; an
            // empty list leaves the current selection untouched. Non-numeric text would make
            // Convert.ToInt32 throw.
            FillSnapshotIDBox();
            if (cmbSnapshotID.ListCount > 0)
            {
                int nID;
                nID = Convert.ToInt32(cmbSnapshotID.GetItemText(0, 2));
                SetSnapshotID(nID);
            }

            // The display-field-note check is restored from MainForm after the snapshot is
            // selected.
            chkDisplayFN.Checked = MainForm.GetSnapshotFNCheck();
        }

        /// <summary>
        /// Voltage channel boxes 1 to 10 map to VChans[0] to VChans[9]; each toggle stores the flag
        /// and replots straight away.
        /// </summary>
        private void chkChan1_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[0] = chkChan1.Checked;
            FillSnapshotChart();
        }

        private void chkChan2_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[1] = chkChan2.Checked;
            FillSnapshotChart();
        }

        private void chkChan3_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[2] = chkChan3.Checked;
            FillSnapshotChart();
        }

        private void chkChan4_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[3] = chkChan4.Checked;
            FillSnapshotChart();
        }

        private void chkChan5_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[4] = chkChan5.Checked;
            FillSnapshotChart();
        }

        private void chkChan6_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[5] = chkChan6.Checked;
            FillSnapshotChart();
        }

        private void chkChan7_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[6] = chkChan7.Checked;
            FillSnapshotChart();
        }

        private void chkChan8_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[7] = chkChan8.Checked;
            FillSnapshotChart();
        }

        private void chkChan9_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[8] = chkChan9.Checked;
            FillSnapshotChart();
        }

        private void chkChan10_CheckedChanged(object sender, System.EventArgs e)
        {
            VChans[9] = chkChan10.Checked;
            FillSnapshotChart();
        }

        //=====================================================================
        private void chkDCVolts_CheckedChanged(object sender, EventArgs e)
        {
            // DC volts has no slot in VChans or CChans; toggling it only triggers a replot.
            FillSnapshotChart();
        }

        //===========================================================================
        private void chkL1Current_CheckedChanged(object sender, System.EventArgs e)
        {
            // Current boxes map to CChans in the order L1, L2, L3, N, G (indices 0 to 4), with
            // zero sequence at index 5.
            CChans[0] = chkL1Current.Checked;
            FillSnapshotChart();
        }

        //===========================================================================
        private void chkL2Current_CheckedChanged(object sender, System.EventArgs e)
        {
            CChans[1] = chkL2Current.Checked;
            FillSnapshotChart();
        }

        //===========================================================================
        private void chkL3Current_CheckedChanged(object sender, System.EventArgs e)
        {
            CChans[2] = chkL3Current.Checked;
            FillSnapshotChart();
        }

        //===========================================================================
        private void chkNCurrent_CheckedChanged(object sender, EventArgs e)
        {
            // The same slot 3 serves neutral current or DC current, depending on how DrawForm
            // labelled the box.
            CChans[3] = chkNCurrent.Checked;
            FillSnapshotChart();
       }

        //===========================================================================
        private void chkGCurrent_CheckedChanged(object sender, System.EventArgs e)
        {
            CChans[4] = chkGCurrent.Checked;
            FillSnapshotChart();
        }

        private void chkZSequence_CheckedChanged(object sender, EventArgs e)
        {
            CChans[5] = chkZSequence.Checked;
            FillSnapshotChart();
        }

        //=====================================================================
        private void Snapshot_SizeChanged(object sender, System.EventArgs e)
        {
        }

        //=====================================================================
        private void cmbSnapshotID_FormatText(object sender, C1.Win.C1List.FormatTextEventArgs e)
        {
            // Replaces the shown cell text with the date formatted as "MMM dd, yy HH:mm:ss". If
            // the row's column 1 is not empty, it is parsed with the current culture and appended
            // in ".000" form, so "0.25" adds ".250" directly after the seconds.
            String sStr;
            DateTime dt = new DateTime();
            dt = Convert.ToDateTime(e.Value);
            sStr = dt.ToString("MMM dd, yy HH:mm:ss");
            String sVal = cmbSnapshotID.GetItemText(e.Row, 1);
            if (sVal != "")
            {
                float fVal;
                fVal = Convert.ToSingle(sVal);
                sStr += fVal.ToString(".000");
            }
            e.Value = sStr;
        }

        //=====================================================================
        public void SetCurrInv(int chan, bool state)
        {
            // m_IgnoreInvCurr is raised while the box is set, so the box's CheckedChanged handler
            // does not echo the change back through MainForm.SetInvCurrent. The handler still
            // reloads and replots. Channels outside 0 to 4 change nothing.
            m_IgnoreInvCurr = true;
            if (chan == 0)
            {
                chkL1CurrentInv.Checked = state;
            }
            else if (chan == 1)
            {
                chkL2CurrentInv.Checked = state;
            }
            else if (chan == 2)
            {
                chkL3CurrentInv.Checked = state;
            }
            else if (chan == 3)
            {
                chkNCurrentInv.Checked = state;
            }
            else if (chan == 4)
            {
                chkGCurrentInv.Checked = state;
            }

            m_IgnoreInvCurr = false;
        }

        //=====================================================================
        private void chkL1CurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only user changes are reported to MainForm. Every change then re-imports the
            // selected snapshot into the shared arrays and replots, even after a failed import; an
            // empty selection stops before the reload.
            if (!m_IgnoreInvCurr)
                MainForm.SetInvCurrent(0, chkL1CurrentInv.Checked);

            if (cmbSnapshotID.Text == "")
                return;

            // The combo text is the snapshot ID; non-numeric text would make Convert.ToInt32
            // throw.
            int nID = Convert.ToInt32(cmbSnapshotID.Text);
            if (ImportSnapshot(nID, out VoltVals, out CurrVals, out VPtCt, out CPtCt) < 0)
            {
                MessageBox.Show("Unable to Load Snapshot: " + nID.ToString());
                txtCheckData.Text = "";
            }
            FillSnapshotChart();
        }

        //=====================================================================
        private void chkL2CurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_IgnoreInvCurr)
                MainForm.SetInvCurrent(1, chkL2CurrentInv.Checked);

            if (cmbSnapshotID.Text == "")
                return;

            int nID = Convert.ToInt32(cmbSnapshotID.Text);
            if (ImportSnapshot(nID, out VoltVals, out CurrVals, out VPtCt, out CPtCt) < 0)
            {
                MessageBox.Show("Unable to Load Snapshot: " + nID.ToString());
                txtCheckData.Text = "";
            }
            FillSnapshotChart();
        }

        //=====================================================================
        private void chkL3CurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_IgnoreInvCurr)
                MainForm.SetInvCurrent(2, chkL3CurrentInv.Checked);

            if (cmbSnapshotID.Text == "")
                return;

            int nID = Convert.ToInt32(cmbSnapshotID.Text);
            if (ImportSnapshot(nID, out VoltVals, out CurrVals, out VPtCt, out CPtCt) < 0)
            {
                MessageBox.Show("Unable to Load Snapshot: " + nID.ToString());
                txtCheckData.Text = "";
            }
            FillSnapshotChart();
        }

        //=====================================================================
        private void chkNCurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_IgnoreInvCurr)
                MainForm.SetInvCurrent(3, chkNCurrentInv.Checked);

            if (cmbSnapshotID.Text == "")
                return;

            int nID = Convert.ToInt32(cmbSnapshotID.Text);
            if (ImportSnapshot(nID, out VoltVals, out CurrVals, out VPtCt, out CPtCt) < 0)
            {
                MessageBox.Show("Unable to Load Snapshot: " + nID.ToString());
                txtCheckData.Text = "";
            }
            FillSnapshotChart();
        }

        //=====================================================================
        private void chkGCurrentInv_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_IgnoreInvCurr)
                MainForm.SetInvCurrent(4, chkGCurrentInv.Checked);

            if (cmbSnapshotID.Text == "")
                return;

            int nID = Convert.ToInt32(cmbSnapshotID.Text);
            if (ImportSnapshot(nID, out VoltVals, out CurrVals, out VPtCt, out CPtCt) < 0)
            {
                MessageBox.Show("Unable to Load Snapshot: " + nID.ToString());
                txtCheckData.Text = "";
            }
            FillSnapshotChart();
        }

        //=====================================================================
        private void butCheckData_Click(object sender, System.EventArgs e)
        {
            // Works only when a snapshot is loaded and ZBMode is off. It hands the point axis and
            // the CheckDataVals computed on selection to the check-data form, which is reset,
            // filled and brought to the front.
            if (VPtCt == null)
                return;
            if (ZBMode)
                return;
            MainForm.Get().CheckDataForm.PtCt = VPtCt;
            MainForm.Get().CheckDataForm.CheckDataVals = CheckDataVals;
            MainForm.Get().CheckDataForm.ResetChart();
            MainForm.Get().CheckDataForm.FillForm();
            MainForm.Get().CheckDataForm.Visible = true;
            MainForm.Get().CheckDataForm.Activate();
        }

        //=====================================================================
        private void labDateTime_DoubleClick(object sender, System.EventArgs e)
        {
            if (cmbSnapshotID.Text == "")
                return;
            int nID = Convert.ToInt32(cmbSnapshotID.Text);
            MainForm.Get().EventLogForm.GoToEventID(nID, 5);
        }

        //=====================================================================
        private void butCheckAll_Click(object sender, System.EventArgs e)
        {
            // Checks every event in EVTDataView. Each one is loaded into local arrays that shadow
            // the fields, so the displayed snapshot's data is not overwritten. The highest
            // CheckData result and its ID are kept; results of 0 or below never win, which leaves
            // nMaxID at 0.
            if (ZBMode)
                return;
            float[][] VoltVals, CurrVals;
            double[] PtCt, VtCt;
            float[][] outData;

            txtCheckAll.Text = "";
            float fMaxVal = 0;
            int nMaxID = 0;
            for (int i = 0; i < EVTDataView.Count; i++)
            {
                int nID = Convert.ToInt32(EVTDataView[i]["EventID"]);
                if (ImportSnapshot(nID, out VoltVals, out CurrVals, out PtCt, out VtCt) >= 0)
                {
                    float fVal = CheckData(VoltVals, out outData);
                    if (fVal > fMaxVal)
                    {
                        fMaxVal = fVal;
                        nMaxID = nID;
                    }
                }
                else
                {
                    MessageBox.Show("Unable to Load Snapshot: " + nID.ToString());
                }
            }
            if (EVTDataView.Count > 0)
            {
                txtCheckAll.Text = fMaxVal.ToString("0.00");
                // The text is cleared first so that assigning the winning ID is a real change even
                // when that ID is already shown.
                cmbSnapshotID.Text = "";
                cmbSnapshotID.Text = nMaxID.ToString();
            }
            else
            {
                txtCheckAll.Text = "0.00";
            }
        }

        //=====================================================================
        private void RefreshHarmonics()
        {
            // Gives the harmonics form the current ID and the arrays last loaded by the selection
            // or inversion handlers.
            MainForm.Get().HarmonicsForm.SetSnapshot(m_SnapshotID, VoltVals, CurrVals);
        }

        //=====================================================================
        private void cmbSnapshotID_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // The order matters. The import fills VoltVals, CurrVals, VPtCt and CPtCt, which
            // ResetZoom needs to set the full range. Chart, harmonics and field note are updated
            // next, and DrawForm runs last. After a failed import the same steps still run on
            // whatever the import left.
            String sTemp;
            if (cmbSnapshotID.Text != "")
            {
                m_SnapshotID = Convert.ToInt32(cmbSnapshotID.Text);
                labEventID.Text = "Event ID: " + cmbSnapshotID.Text;
                // Column 0 of the selected row supplies the date/time text, which goes to both
                // labels and to m_DateTime.
                labDateTime2.Text = labDateTime.Text = m_DateTime = cmbSnapshotID.Columns[0].Text;

                if (ImportSnapshot(m_SnapshotID, out VoltVals, out CurrVals, 
                    out VPtCt, out CPtCt) < 0)
                {
                    MessageBox.Show("Unable to Load Snapshot: " + m_SnapshotID.ToString());
                    txtCheckData.Text = "";
                }
                else
                {
                    if (!ZBMode)
                        txtCheckData.Text = CheckData(VoltVals, out CheckDataVals).ToString("0.00");
                    else
                        txtCheckData.Text = "";
                }
                ResetZoom();

                FillSnapshotChart();
                RefreshHarmonics();

                sTemp = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
                labFieldNote.Text = "Field Note: " + sTemp;
                txtFieldNote.Text = sTemp;

                DrawForm();
            }
            else
            {
                labEventID.Text = "Event ID: ";
                labDateTime2.Text = labDateTime.Text = "";
            }
        }

        //=====================================================================
        private void Size_Click(object sender, System.EventArgs e)
        {
            // The dialog receives ResizeChart as its redraw callback, which switches to fixed
            // size. Afterwards the context menu is emptied because MouseDown appends its items
            // each time.
            ChartSizeDialog dlg = new ChartSizeDialog();
            dlg.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            dlg.m_RedrawChartFunc = new RedrawChart(this.ResizeChart);
            dlg.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        //=====================================================================
        private void FullScreen_Click(object sender, System.EventArgs e)
        {
            // Switching to full size lets DrawForm size the chart from the client area, subject to
            // the minimums.
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        //=====================================================================
        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }

        //=====================================================================
        private void c1Chart1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The annotation helper gets first claim on the click. When it accepts, the size items
            // are added to the context menu, with "Full Size" only while a fixed size is in use. A
            // right click it declines goes to the Y-axis range menu.
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, new System.EventHandler(Size_Click));
                if (!MainForm.m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, new System.EventHandler(FullScreen_Click));
                return;
            }

            if ((e.Button == MouseButtons.Right) && (m_YAxisRangeMenu.MouseDown(sender, e)))
                return;

            if (e.Button != MouseButtons.Left)
                return;
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            // The press is clamped into the plot area before conversion; with the plot at X 60 and
            // 500 wide, a press at 30 becomes 60 and one at 600 becomes 560. If the conversion
            // fails, no zoom starts.
            int nLeft = c1Chart1.ChartArea.PlotArea.Location.X;
            int nRight = nLeft + c1Chart1.ChartArea.PlotArea.Size.Width;
            double xVal = 0, yVal = 0;

            int nPosX = e.X;
            if (nPosX < nLeft)
                nPosX = nLeft;
            if (nPosX > nRight)
                nPosX = nRight;
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(nPosX, 0, ref xVal, ref yVal))
            {
                ZoomStart = (float)xVal;
                m_ZoomActive = true;
                m_ZoomStartX = m_ZoomEndX = nPosX;
            }
        }

        //=====================================================================
        private void c1Chart1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // During a drag the end X is clamped to the plot area and the chart is invalidated so
            // PaintPlotArea redraws the band. A move without the left button ends the drag.
            // Outside a drag, the annotation helper may change the cursor.
            if (m_c1Chart1Annot.Annot_MouseMove(e))
                return;

            if (m_ZoomActive)
            {
                if (e.Button != MouseButtons.Left)
                {
                    m_ZoomActive = false;
                    return;
                }

                System.Drawing.Point p = c1Chart1.ChartArea.PlotArea.Location;
                int nLeft = p.X;
                int nRight = nLeft + c1Chart1.ChartArea.PlotArea.Size.Width;

                if (e.X < nLeft)
                    m_ZoomEndX = nLeft;
                else if (e.X > nRight)
                    m_ZoomEndX = nRight;
                else
                    m_ZoomEndX = e.X;
                c1Chart1.Invalidate();
            }
            else
            {
                Cursor crsr = Cursor;
                if (m_c1Chart1Annot.AnnotCursor(e, ref crsr))
                    Cursor = crsr;
            }
        }

        //=====================================================================
        private void c1Chart1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The drag flag is cleared before the early returns, so a later repaint drops the band
            // in every case.
            if (m_c1Chart1Annot.Annot_MouseUp(e))
                return;

            if (!m_ZoomActive)
                return;
            m_ZoomActive = false;

            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;
            if (VPtCt == null)
                return;

            int nLeft = c1Chart1.ChartArea.PlotArea.Location.X;
            int nRight = nLeft + c1Chart1.ChartArea.PlotArea.Size.Width;
            double xVal = 0, yVal = 0;

            int nPosX = e.X;
            if (nPosX < nLeft)
                nPosX = nLeft;
            if (nPosX > nRight)
                nPosX = nRight;
            if (!c1Chart1.ChartGroups[0].CoordToDataCoord(nPosX, 0, ref xVal, ref yVal))
                return;
            ZoomEnd = (float)xVal;
            // A drag shorter than 0.5 data units counts as a click: the chart is repainted to
            // erase the band and no zoom level is added.
            if (Math.Abs(ZoomStart - ZoomEnd) < 0.5)
            {
                c1Chart1.Invalidate();
                return;
            }
            // A right-to-left drag is swapped so that ZoomStart is below ZoomEnd. Both ends are
            // then clamped to the first and last voltage points.
            if (ZoomStart >= ZoomEnd)
            {
                float temp = ZoomStart;
                ZoomStart = ZoomEnd;
                ZoomEnd = temp;
            }

            if (ZoomStart < (float)VPtCt[0])
                ZoomStart = (float)VPtCt[0];
            if (ZoomEnd > (float)VPtCt[VPtCt.Length-1])
                ZoomEnd = (float)VPtCt[VPtCt.Length-1];

            // nVStart ends as the last index with a value at or below ZoomStart, and nVEnd as the
            // first at or above ZoomEnd, so the bracketing samples are included. For points
            // 0,1,...,10 with a zoom of 2.4 to 6.2, this gives indices 2 and 7; with no point at
            // or above the end, the last index is used.
            int i;
            int nVStart = 0;
            int nVEnd = Int32.MaxValue;
            for (i = 0; i < VPtCt.Length; i++)
            {
                if (VPtCt[i] <= ZoomStart)
                    nVStart = i;
                if (VPtCt[i] >= ZoomEnd)
                {
                    nVEnd = i;
                    break;
                }
            }
            if (nVEnd == Int32.MaxValue)
                nVEnd = VPtCt.Length - 1;
            // The same search runs over the current point axis, whose spacing can differ from the
            // voltage axis.
            int nCStart = 0;
            int nCEnd = Int32.MaxValue;
            for (i=0; i<CPtCt.Length; i++)
            {
                if (CPtCt[i] <= ZoomStart)
                    nCStart = i;
                if (CPtCt[i] >= ZoomEnd)
                {
                    nCEnd = i;
                    break;
                }
            }
            if (nCEnd == Int32.MaxValue)
                nCEnd = CPtCt.Length - 1;

            // Each completed drag adds one zoom level holding both index ranges before the chart
            // is replotted.
            ZoomIdx++;
            ZoomSet(ZoomIdx, nVStart, nVEnd, nCStart, nCEnd);

            FillSnapshotChart();
        }

        //===========================================================================
        public void ResetZoom()
        {
            // Zoom level 0 spans each array from index 0 to its Length; with no snapshot loaded,
            // only the float bounds are reset.
            ZoomStart = 0;
            ZoomEnd = float.MaxValue;
            if (VPtCt != null)
                ZoomSet(0, 0, VPtCt.Length, 0, CPtCt.Length);
        }

        //===========================================================================
        private void butResetZoom_Click(object sender, System.EventArgs e)
        {
            ResetZoom();
            FillSnapshotChart();
        }

        //===========================================================================
        private void c1Chart1_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e)
        {
            if (cmbSnapshotID.Text == "")
                return;

            // A tooltip is built only for a real point. It shows the series label, the value to
            // one decimal and a unit derived from the label, and it is passed with the snapshot ID
            // to the annotation helper.
            if (e.PointIndex >= 0)
            {
                C1.Win.C1Chart.ChartDataSeries cds =
                    c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];

                string temp = cds.Label + "\r\n" + 
                    Convert.ToSingle(cds.Y[e.PointIndex]).ToString("0.0") + " " + MainForm.GetUnitFromLabel(cds.Label);

                e.TooltipText = temp;
                int nSnapshotID = Convert.ToInt32(cmbSnapshotID.Text);
                m_c1Chart1Annot.SetLastToolTip(e, temp, nSnapshotID, cds);
            }
        }

        //===========================================================================
        private void butHarmonics_Click(object sender, System.EventArgs e)
        {
            // Only shows the harmonics form; its data was already sent by RefreshHarmonics when
            // the snapshot was selected.
            if (VPtCt == null)
                return;
            MainForm.Get().HarmonicsForm.Visible = true;
            MainForm.Get().HarmonicsForm.Activate();
        }

        //===========================================================================
        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            // The watermark is drawn first, so the zoom band lies on top of it.
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

            if (!m_ZoomActive)
                return;
            System.Drawing.Pen drawpen = new System.Drawing.Pen(System.Drawing.Color.DarkGray);
            drawpen.Width = 2;
            // The band starts at the smaller X and spans the full plot height; a drag from 300
            // back to 180 gives a rectangle at X 180, 120 wide.
            int nCoord;
            if (m_ZoomStartX < m_ZoomEndX)
                nCoord = m_ZoomStartX;
            else
                nCoord = m_ZoomEndX;
            Rectangle r = new Rectangle(nCoord,
                c1Chart1.ChartArea.PlotArea.Location.Y,
                Math.Abs(m_ZoomStartX - m_ZoomEndX),
                c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(drawpen, r);
        }
    }
}
