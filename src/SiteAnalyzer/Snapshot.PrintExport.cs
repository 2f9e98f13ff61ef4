/*
 * Handles the Snapshot form's printing, display-mode and power-source changes, zoom range entry,
 * DC status lookup, and export of the zoomed waveform window to a file. Printing runs a setup
 * dialog, keeps the voltage angle and phase sequence it returns, renders a report into a preview
 * document and then saves the print settings. Export builds a header row, then one row for each
 * voltage sample from ZoomVStartIdx up to ZoomVEndIdx. Current samples are read through a separate
 * index, which advances every row when both sample rates match and every other row when they
 * don't. Display and power-source changes redraw and recompute only when the selection actually
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms; //Clipboard
using Microsoft.Win32;
using C1.Win.C1Chart;
using C1.Win.C1List;
using C1.C1Preview;

namespace SiteAnalyzer
{
    public partial class Snapshot : Form
    {
        private void butPrint_Click(object sender, EventArgs e)
        {
            // With no voltage data loaded there is nothing to print, so the click does nothing.
            if (VoltVals == null)
            {
                return;
            }
            
            PrintSetupDialog dlg = new PrintSetupDialog();
            dlg.m_PrintSetupReg = m_PrintSetupReg;
            dlg.m_VoltAngle = ComputeVoltsAngle().ToString("0.0");
            dlg.m_PhaseSeq = ComputePhaseSeq();
            dlg.m_SiteInfo = MainForm.m_SiteInfo;
            dlg.m_EnableSelect = true;
            dlg.SetCommentTable(SelectComment.COMMENT_TABLE_ID.Snapshot);
            dlg.ShowDialog();
            if (dlg.m_Canceled)
            {
                return;
            }
            // The dialog may have edited the angle and phase-sequence text, so the returned values
            // replace the form's copies before site info is saved.
            m_VoltsAngle = dlg.m_VoltAngle;
            m_PhaseSeq = dlg.m_PhaseSeq;
            MainForm.m_SiteInfo.WriteSiteInfo();

            dlg.Dispose();

            PrintPreview prvw = new PrintPreview();
            // Suggested output name, e.g. snapshot ID 12 gives "Waveform_Snapshot_12.pdf".
            prvw.m_fpath = "Waveform_Snapshot_" + cmbSnapshotID.Text + ".pdf";
            C1PrintDocument prtDoc = prvw.GetPrintDocument();

            // The report is rendered before the preview opens, so the preview shows the finished
            // pages.
            RenderReport(prtDoc, m_PrintSetupReg.m_Landscape);
            prvw.ShowDialog();

            // Print settings are saved only after the preview closes, so options picked in setup,
            // such as landscape, carry over to the next print.
            m_PrintSetupReg.WriteRegVals();
            prtDoc.Dispose();
            prvw.Dispose();
            m_PrintChart.Dispose();
            GC.Collect();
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

        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

        private void cmbDisplayInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            InfoTypeEnum infoType = InfoTypeEnum.NONE;
            // Any other combo text, including empty, maps to NONE.
            if( cmbDisplayInfo.Text == "Power") infoType = InfoTypeEnum.POWER;
            else if( cmbDisplayInfo.Text == "Symm Comp") infoType = InfoTypeEnum.SYMM_COMP;
            else if( cmbDisplayInfo.Text == "DC") infoType = InfoTypeEnum.DC;
            else infoType = InfoTypeEnum.NONE;

            // Reselecting the current mode returns early and skips the redraw and the power
            // recomputation.
            if( infoType == m_DisplayType ) return;

            m_DisplayType = infoType;
            DrawForm();
            ComputePowerStuff();
        }

        public void PowerSourceChanged()
        {
            SitePanel.PowerSourceType type = SitePanel.GetPowerSource();
            // Same guard as the display combo: redraw and recompute only on a real change of
            // source.
            if (type == m_PowerSource) return;

            m_PowerSource = type;
            DrawForm();
            ComputePowerStuff();
        }

        private void chkDateTimeFilter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDataView();
        }

        private void butSetZoom_Click(object sender, EventArgs e)
        {
            DateTime zoomStart = dtZoomStart.Value;
            DateTime zoomEnd = dtZoomEnd.Value;

            // Equal start and end times pass this check; only a reversed range is rejected.
            if (zoomStart > zoomEnd)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }

            SetStartEndDateTime(zoomStart, zoomEnd, false);
        }

        private void butSetAll_Click(object sender, EventArgs e)
        {
            DateTime zoomStart = dtZoomStart.Value;
            DateTime zoomEnd = dtZoomEnd.Value;

            if (zoomStart > zoomEnd)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }

            // Same validation as Set Zoom, but the range goes to MainForm instead of this form
            // alone.
            MainForm.Get().ZoomSetAll(zoomStart, zoomEnd);
        }

        /// <summary>
        /// Returns the DC flag for channel 3 (neu is 5 or 6) or channel 4 (gnd is 4) in force at
        /// dt, and false for channels below 3 or an empty status list.
        /// </summary>
        public static bool GetDCStatus(int chan, DateTime dt)
        {
            int idx;
            bool flag;

            if (chan < 3)
            {
                return false;
            }
            Debug.Assert(chan == 3 || chan == 4);
            flag = false;
            // Seeding from the first entry means times before the first entry still get that
            // entry's status.
            if (m_DCStatusList.Count > 0)
            {
                if (chan == 3)
                {
                    flag = (m_DCStatusList[0].neu == 5 || m_DCStatusList[0].neu == 6);
                }
                else if (chan == 4)
                {
                    flag = m_DCStatusList[0].gnd == 4;
                }
            }
            // Walks the list up to the first entry later than dt, so the last entry at or before
            // dt wins. For example, with channel-4 entries at 10:00 (gnd 4) and 10:05 (gnd 0),
            // 10:03 gives true, 10:07 gives false and 9:00 gives true from the seed. The early
            // break only gives this result if the list is in time order.
            for (idx = 0; idx < m_DCStatusList.Count; idx++)
            {
                if (dt < m_DCStatusList[idx].dt)
                {
                    break;
                }
                if (chan == 3)
                {
                    flag = (m_DCStatusList[idx].neu == 5 || m_DCStatusList[idx].neu == 6);
                }
                else if (chan == 4)
                {
                    flag = m_DCStatusList[idx].gnd == 4;
                }
            }
            return flag;
        }

        private void butFix_Click(object sender, EventArgs e)
        {
        }

        string GetExportFPath() 
        {
            // Registry.GetValue returns null when the key itself is missing, and that case is
            // turned into an empty path.
            if (Registry.GetValue(MainForm.ProgKey, "SnapshotExportFile", "") == null) return "";

            return (string)Registry.GetValue(MainForm.ProgKey, "SnapshotExportFile", "");
        }

        void SetExportFPath(string fpath)
        {
            // Registry.SetValue creates the key if it does not exist yet.
            Registry.SetValue(MainForm.ProgKey, "SnapshotExportFile", fpath);
        }

        private void ExportData()
        {
            int idxV, idxC, c, nc;
            // The rows are wrapped in a one-element array because ExportFile takes an array of row
            // lists.
            List<ExportStatusDialog.XLSListEntry>[] WaveList = new List<ExportStatusDialog.XLSListEntry>[1];

            bool s;

            WaveList[0] = new List<ExportStatusDialog.XLSListEntry>();
            List<string> strList = new List<string>();

            // c counts the data columns only, so each row later gets c+1 values with the time
            // column first.
            strList.Add("Time(ms)");
            c = 0;
            // The header loops and the row loops must use the same channel order and the same skip
            // rules, or values land under the wrong headings.
            for (idxV = 0; idxV < VChans.Length; idxV++)
            {
                int i = ChanOrder[idxV];
                if (VChans[i])
                {
                    strList.Add(MainForm.GetVoltChanLabel(i + 1));
                    c++;
                }
            }

            // When DC volts is enabled and checked, current channel 4 is exported as "DCV" right
            // after the voltages, and it is skipped in the current loop below so it does not
            // appear twice.
            if (m_DCVEnable && chkDCVolts.Checked)
            { strList.Add("DCV"); c++; }

            for (idxC = 0; idxC < CChans.Length; idxC++)
            {
                if (CChans[idxC])
                {
                    // Current channel index 3 is labelled "DCA" instead of its normal label when
                    // DC amps is enabled.
                    if (idxC == 3 && m_DCAEnable)
                    {
                        strList.Add("DCA"); c++;
                    }
                    else if (idxC == 4 && m_DCVEnable && chkDCVolts.Checked)
                        continue;
                    else
                    { strList.Add(MainForm.GetCurrChanLabel(idxC + 1)); c++; }
                }
            }

            idxV = ZoomVStartIdx;
            idxC = ZoomCStartIdx;
            s = (m_VoltsSamplesPerCycle == m_CurrSamplesPerCycle);
            while (idxV < ZoomVEndIdx)
            {
                ExportStatusDialog.XLSListEntry lval = new ExportStatusDialog.XLSListEntry();
                lval.vals = new double[c+1];
                
                nc = 0;
                lval.vals[nc] = VPtCt[idxV];
                nc++;

                for (int i=0; i< VChans.Length; i++)
                {
                    int v = ChanOrder[i];
                    if (VChans[v])
                    {
                        lval.vals[nc] = VoltVals[v][idxV];
                        nc++;
                    }
                }

                if (m_DCVEnable && chkDCVolts.Checked)
                {
                    // Parity uses the absolute idxV. For example, with s false and idxC 5: row 10
                    // takes C[5], row 11 takes (C[5]+C[6])/2 and then idxC becomes 6, and row 12
                    // takes C[6].
                    if ((idxV % 2 == 0) || s)//take even idx of sample point as 2nd derivative is straight line in the case of max noise
                    {
                        lval.vals[nc] = CurrVals[4][idxC];
                    }
                    else if ((idxC + 1) < CurrVals[4].Length)
                    {
                        lval.vals[nc] = (CurrVals[4][idxC] + CurrVals[4][idxC + 1]) / 2.0f;
                    }
                    else
                    {
                        lval.vals[nc] = CurrVals[4][idxC];
                    }
                    nc++;
                }
                for (int i = 0; i < CChans.Length; i++)
                {
                    if (CChans[i])
                    {
                        if (i==4 && m_DCVEnable && chkDCVolts.Checked) //DC
                            continue;

                        // Same even/odd pairing as the DCV column, applied to each selected
                        // current channel.
                        if ((idxV % 2 == 0) || s)//take even idx of sample point as 2nd derivative is straight line in the case of max noise
                        {
                            lval.vals[nc] = CurrVals[i][idxC];
                        }
                        else if ((idxC + 1) < CurrVals[i].Length)
                        {
                            lval.vals[nc] = (CurrVals[i][idxC] + CurrVals[i][idxC + 1]) / 2.0f;
                        }
                        else
                        {
                            lval.vals[nc] = CurrVals[i][idxC];
                        }
                        nc++;
                    }
                }
                // The current index moves after odd voltage rows, or after every row when the
                // sample rates match, which keeps it in step with the pairing above.
                if ((idxV % 2 == 1) || s)//current sample rate is twice faster than volts or both have the same sample rate. Therefore, increase the index of current data by 1
                {
                    idxC++;
                }
                idxV++;

                WaveList[0].Add(lval);
            }

            // The row limit is checked only for an .xls destination; other extensions are exported
            // whatever the row count.
            if( WaveList[0].Count > 65532 && m_DestFile.ToLower().EndsWith(".xls") )
            {
                MessageBox.Show("Excel supports a maximum of 65535 rows.\r\n" +
                                "Please zoom in to be compatible with Excel.",
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ExportStatusDialog dlg = new ExportStatusDialog();
            dlg.m_SiteID = MainForm.m_SiteID;
            // No date-time column is written; the ms time column is the row key.
            dlg.m_DateTimeCol = false;
            dlg.ExportFile(m_DestFile, strList.ToArray(), WaveList);
            dlg.ShowDialog();
            
        }

        private void cmbSnapshotID_UnboundColumnFetch(object sender, UnboundColumnFetchEventArgs e)
        {
            // Column 2 of the row holds the snapshot ID, which is used to look up that snapshot's
            // field note for the unbound column.
            int id = Convert.ToInt32(cmbSnapshotID.GetItemText(e.Row, 2));

            e.Value = MainForm.Get().FieldNotesForm.GetFieldNote(id);
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is rebuilt on every right-click, and "Full Size" is offered only while
                // the chart is not already full size.
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (!MainForm.m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
            }
        }

        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            DateTime dt;

            // Modifiers must equal Control exactly, so Ctrl+Shift+V is not caught. Text that does
            // not parse is ignored, but the key is still marked handled so the picker's own paste
            // does not run.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                string s = Clipboard.GetText();

                if (DateTime.TryParse(s, out dt))
                {
                    dtZoomStart.Value = dt;
                }

                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                // Copies the value in the default string format of the current culture, which
                // TryParse on paste reads back.
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            DateTime dt;

            // Same clipboard handling as the start picker, applied to the end picker.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                string s = Clipboard.GetText();

                if (DateTime.TryParse(s, out dt))
                {
                    dtZoomEnd.Value = dt;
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
            // The components container is disposed only on an explicit dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
