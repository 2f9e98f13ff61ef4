/*
 * Renders the form's two snapshot charts for printing and runs the print flow. It also handles the
 * option check boxes, the info combo box, power source changes and the zoom buttons, and saves
 * chart options in the registry. Most handlers follow the same order: update a field, then
 * `ProcWaveformData`, `FillSnapshotChart`, and any THD, power or symmetrical component computation
 * at `m_WindowPosIdx`. The `m_InitControls` flag stops the check box handlers from reprocessing.
 * The `m_InitRegValues` flag turns `SaveRegistryValues` into a no-op while `GetRegistryValues` is
 * setting controls, since setting `Checked` can raise those handlers, which save.
 */
using System;
using Microsoft.Win32;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1List;

namespace SiteAnalyzer
{
    /// <summary>
    /// Summary description for Swell Split Cycle Analysis.
    /// </summary>
    public partial class SwellSnapshot : System.Windows.Forms.Form
    {
        /// <summary>
        /// Applies the same layout, legend, grid and axis font settings to both charts and fills
        /// them together through `FillSnapshotChart(chart1, chart2)`. It then thins their lines,
        /// refreshes annotations, redraws and recomputes axis major units. Chart area and legend
        /// placement is left to the end because it depends on the legend size.
        /// </summary>
        public void RenderChart(C1.Win.C1Chart.C1Chart ch1, C1.Win.C1Chart.C1Chart ch2, double wd, double ht)
        {
            C1.Win.C1Chart.C1Chart chart1 = ch1;
            C1.Win.C1Chart.C1Chart chart2 = ch2;

            // The casts truncate toward zero, so a `wd` of 640.9 gives a width of 640.
            chart1.Size = new System.Drawing.Size((int)wd, (int)ht);
            chart1.Margin = new System.Windows.Forms.Padding(2);
            chart1.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            chart1.ChartArea.Location = new System.Drawing.Point(5, 5);
            chart1.Legend.Visible = true;
            chart1.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
            chart1.Legend.Orientation = LegendOrientationEnum.Horizontal;
            chart1.BackColor = System.Drawing.Color.White;   //white background
            chart1.ChartArea.AxisY.GridMajor.Visible = true;
            chart1.ChartArea.AxisY.GridMajor.Thickness = 1;
            chart1.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            chart1.ChartArea.AxisX.Text = "Time (ms)";
            chart1.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.DefaultNumbers;
            // One `Font` instance is shared by all three axes of `chart1`, and `chart2` gets its
            // own instance.
            System.Drawing.Font font1 = new Font("Verdana", 8.00F, System.Drawing.FontStyle.Regular);
            chart1.ChartArea.AxisX.Font = font1;
            chart1.ChartArea.AxisX.ForeColor = System.Drawing.Color.Black;
            chart1.ChartArea.AxisY.Font = font1;
            chart1.ChartArea.AxisY.ForeColor = System.Drawing.Color.Black;
            chart1.ChartArea.AxisY2.Font = font1;
            chart1.ChartArea.AxisY2.ForeColor = System.Drawing.Color.Black;

            chart2.Size = new System.Drawing.Size((int)wd, (int)ht);
            chart2.Margin = new System.Windows.Forms.Padding(2);
            chart2.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            chart2.ChartArea.Location = new System.Drawing.Point(5, 5);
            chart2.Legend.Visible = true;
            chart2.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
            chart2.Legend.Orientation = LegendOrientationEnum.Horizontal;
            chart2.BackColor = System.Drawing.Color.White;   //white background
            chart2.ChartArea.AxisY.GridMajor.Visible = true;
            chart2.ChartArea.AxisY.GridMajor.Thickness = 1;
            chart2.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            chart2.ChartArea.AxisX.Text = "Time (ms)";
            chart2.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.DefaultNumbers;
            font1 = new Font("Verdana", 8.00F, System.Drawing.FontStyle.Regular);
            chart2.ChartArea.AxisX.Font = font1;
            chart2.ChartArea.AxisX.ForeColor = System.Drawing.Color.Black;
            chart2.ChartArea.AxisY.Font = font1;
            chart2.ChartArea.AxisY.ForeColor = System.Drawing.Color.Black;
            chart2.ChartArea.AxisY2.Font = font1;
            chart2.ChartArea.AxisY2.ForeColor = System.Drawing.Color.Black;

            //Fill the chart
            FillSnapshotChart(chart1, chart2);

            //set line thickness
            int numchartgrps = chart1.ChartGroups.Count;
            // Runs after the fill, so every series in every chart group ends with thickness 1,
            // whatever thickness `FillSnapshotChart` gave it.
            for (int j = 0; j < numchartgrps; j++)
            {
                int numlines = chart1.ChartGroups[j].ChartData.SeriesList.Count;
                for (int i = 0; i < numlines; i++)
                {
                    chart1.ChartGroups[j].ChartData.SeriesList[i].LineStyle.Thickness = 1;
                }
            }
            //set line thickness
            numchartgrps = chart2.ChartGroups.Count;
            for (int j = 0; j < numchartgrps; j++)
            {
                int numlines = chart2.ChartGroups[j].ChartData.SeriesList.Count;
                for (int i = 0; i < numlines; i++)
                {
                    chart2.ChartGroups[j].ChartData.SeriesList[i].LineStyle.Thickness = 1;
                }
            }
            // Annotation labels are refreshed only after the charts hold their new data.
            m_c1Chart1Annot.RefreshLabels(chart1);
            m_c1Chart2Annot.RefreshLabels(chart2);

            //Refresh Chart
            Utils.MyRedraw(chart1);
            Utils.MyRedraw(chart2);

            //Fix axis ticks
            Utils.CalcYMajorUnit(chart1, chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(chart1, chart1.ChartArea.AxisY2);
            Utils.CalcYMajorUnit(chart2, chart2.ChartArea.AxisY);
            Utils.CalcYMajorUnit(chart2, chart2.ChartArea.AxisY2);
            // Tick units are computed after the fill and redraw, for both Y axes of each chart and
            // then both X axes.
            Utils.CalcXMajorUnit(chart1, chart1.ChartArea.AxisX);
            Utils.CalcXMajorUnit(chart2, chart2.ChartArea.AxisX);

            //Set the chart and legend size
            chart1.ChartArea.Size = new System.Drawing.Size(chart1.Size.Width - CHARTIDX_TOTAL_KW,
                                                            chart1.Size.Height - chart1.Legend.Size.Height - 8);
            // The chart area loses `CHARTIDX_TOTAL_KW` in width and the legend height plus 8 in
            // height. The legend is then centred under the area's bottom edge. For example, with
            // an area width of 500 and a legend width of 200, the legend X is (500 - 200) / 2 =
            // 150.
            chart1.Legend.Location = new Point((chart1.ChartArea.Size.Width - chart1.Legend.Size.Width) / 2,
                                               (chart1.ChartArea.Location.Y + chart1.ChartArea.Size.Height));

            chart2.ChartArea.Size = new System.Drawing.Size(chart2.Size.Width - CHARTIDX_TOTAL_KW,
                                                            chart2.Size.Height - chart2.Legend.Size.Height - 8);
            chart2.Legend.Location = new Point((chart2.ChartArea.Size.Width - chart2.Legend.Size.Width) / 2,
                                               (chart2.ChartArea.Location.Y + chart2.ChartArea.Size.Height));
        }

        /// <summary>
        /// Does nothing until `m_WD.VoltVals` is set. The setup dialog's volt angle and phase
        /// sequence are copied back to the form and site info is written before the preview is
        /// built. After the preview closes, the print setup is saved and the document, the preview
        /// and both print charts are disposed.
        /// </summary>
        private void Print_Click(object sender, System.EventArgs e)
        {
            if (m_WD.VoltVals == null  )
                return;

            PrintSetupDialog dlg = new PrintSetupDialog();
            dlg.m_PrintSetupReg = m_PrintSetupReg;
            // The volt angle is formatted to one decimal place, so 119.96 becomes "120.0".
            dlg.m_VoltAngle = ComputeVoltsAngle(m_WD).ToString("0.0");
            dlg.m_PhaseSeq = ComputePhaseSeq(m_WD);
            dlg.m_SiteInfo = MainForm.m_SiteInfo;
            dlg.m_EnableSelect = true;
            dlg.SetCommentTable(SelectComment.COMMENT_TABLE_ID.SwellSnapshot);
            dlg.ShowDialog();
            // A cancel returns before anything is copied, saved or rendered.
            if (dlg.m_Canceled)
            {
                return;
            }
            m_VoltsAngle = dlg.m_VoltAngle;
            m_PhaseSeq = dlg.m_PhaseSeq;
            MainForm.m_SiteInfo.WriteSiteInfo();
            dlg.Dispose();

            PrintPreview pv = new PrintPreview();
            // The file name comes from the snapshot combo text, so ID "12" gives
            // "Swell_Snapshot_12.pdf".
            pv.m_fpath = "Swell_Snapshot_" + cmbSnapshotID.Text + ".pdf";
            C1.C1Preview.C1PrintDocument cp = pv.GetPrintDocument();
            RenderReport(cp, dlg.m_Landscape);
            pv.ShowDialog();
            m_PrintSetupReg.WriteRegVals();
            cp.Dispose();
            pv.Dispose();
            m_PrintChart1.Dispose();
            m_PrintChart2.Dispose();
            GC.Collect();
        }
        /// <summary>
        /// The field is updated even during control setup, so the state is right once the guard
        /// returns. Waveform data is reprocessed before the chart is refilled, and the option is
        /// then saved.
        /// </summary>
        private void chkFullCycleRMS_CheckedChanged(object sender, System.EventArgs e)
        {
            //flip, because checkbox desc is 'half cycle RMS'
            m_HalfCycleRMS = !chkFullCycleRMS.Checked;
            if (m_InitControls)
                return;

            ProcWaveformData();

            FillSnapshotChart();
            SaveRegistryValues();
        }
        /// <summary>
        /// Same order as the RMS handler: record the flag, skip the rest during setup, reprocess,
        /// refill and save.
        /// </summary>
        private void chkFreqComp_CheckedChanged(object sender, System.EventArgs e)
        {
            m_FreqComp = chkFreqComp.Checked;
            if (m_InitControls)
                return;

            ProcWaveformData();

            FillSnapshotChart();
            SaveRegistryValues();
        }
        /// <summary>
        /// Maps the combo text to `InfoTypeEnum`, and any other text means NONE. Picking the type
        /// already shown does nothing. A range shorter than one cycle is rejected before any chart
        /// work.
        /// </summary>
        private void cmbDisplayInfo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            InfoTypeEnum type = InfoTypeEnum.NONE;
            if (cmbDisplayInfo.Text == CHART_THD)
                type = InfoTypeEnum.THD;
            else if (cmbDisplayInfo.Text == "Power")
                type = InfoTypeEnum.POWER;
            else if (cmbDisplayInfo.Text == "Symm Comp")
                type = InfoTypeEnum.SYMM_COMP;

            if (type == m_DisplayType)
                return;

            InfoTypeEnum prevType = m_DisplayType;
            m_DisplayType = type;
            // NONE only refills the chart, with no extra computation.
            if (m_DisplayType == InfoTypeEnum.NONE)
            {
                FillSnapshotChart();
            }
            else
            {
                //if the width of the plateau is more than a single cycle, THD cannot be computed
                double xmin = c1Chart1.ChartArea.AxisX.Min;
                double xmax = c1Chart1.ChartArea.AxisX.Max;
                // The zoomed X range is in display time units, so the single-cycle length is
                // scaled by m_TimeScaleMult before the comparison. A range shorter than one cycle
                // restores the previous m_DisplayType and returns without
                // refilling the chart.
                if (xmax - xmin < m_SingleCycle * m_TimeScaleMult) // single cycle
                {
                    MessageBox.Show("Chart must be at least one full cycle\nin duration to compute THD.\n\n Please reset the zoom and try again.");
                    m_DisplayType = prevType;
                    return;
                }

                //if the individual channels do not fall within Zoom, switch to zoom window index
                float dataplaceloc = (float)m_WD.VPtCt[m_WindowPosIdx];

                if (dataplaceloc < m_ZoomSetting.zoomstart)
                {
                    m_WindowPosIdx = ZoomVStartIdx;
                }
                else if (dataplaceloc + m_SingleCycle > m_ZoomSetting.zoomend)
                {
                    // Example: with zoomend 100 and m_SingleCycle 16.67, the window starts at
                    // 83.33 and its cycle ends exactly at zoomend.
                    double datalocloc = (m_ZoomSetting.zoomend - m_SingleCycle);
                    m_WindowPosIdx = DataLocToIndex(datalocloc);
                }

                // THD keeps only the first enabled entry of `VChans` 0 to 9. If entries 2 and 5
                // are both on, 5 is switched off. `SetTHDChan(-1)` runs before the fill and the
                // computation.
                if (m_DisplayType == InfoTypeEnum.THD)
                {
                    bool channeldisp = false;
                    for (int v = 0; v < 10; v++)
                    {
                        if (VChans[v])
                        {
                            if (channeldisp)
                                VChans[v] = false; //only 1 chan at a time for THD
                            else
                                channeldisp = true;
                        }
                    }
                    SetTHDChan(-1);
                    FillSnapshotChart();
                    ComputeTHD(m_WindowPosIdx);
                }
                else if (m_DisplayType == InfoTypeEnum.POWER)
                {
                    // Power mode changes no channel flags; it only resets the power channel and
                    // then fills and computes.
                    SetPowerChan(-1);
                    FillSnapshotChart();
                    ComputePower(m_WindowPosIdx);
                }
                else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
                {
                    // Looks for any enabled `VChans` entry, or a `CChans` entry for indices 0 to
                    // 5, and stops at the first one found. Only when none is on is `VChans[3]`
                    // turned on, so the computation always has a channel.
                    bool channeldisp = false;
                    for (int v = 0; v < 10; v++)
                    {
                        if (VChans[v])
                        {
                            channeldisp = true;
                            break;
                        }
                        if (v < 6 && CChans[v])
                        {
                            channeldisp = true;
                            break;
                        }
                    }
                    if (!channeldisp)
                    { //SC computed with V1 default
                        VChans[3] = true; // V1
                    }
                    FillSnapshotChart();
                    ComputeSymmComp(m_WindowPosIdx);
                }
            }
            // Reached on every path that did not return early, so the chart and form repaint after
            // any display type change.
            c1Chart1.Invalidate();
            DrawForm();
        }
        /// <summary>
        /// Returns at once if the power source has not changed. The power channel is reset only in
        /// power mode, but the data is reprocessed, refilled and `ComputePower` runs whatever the
        /// display type.
        /// </summary>
        public void PowerSourceChanged()
        {
            SitePanel.PowerSourceType powersource = SitePanel.GetPowerSource();
            if (powersource == m_PowerSource)
                return;

            m_PowerSource = powersource;
            if (m_DisplayType == InfoTypeEnum.POWER)
                SetPowerChan(-1);
            ProcWaveformData();
            FillSnapshotChart();
            ComputePower(m_WindowPosIdx);
        }
        private void chkDateTimeFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateDataView();
        }
        /// <summary>
        /// Rejects only a start strictly later than the end, so equal times are passed on. The zoom
        /// is applied to this form with `false` as the third argument.
        /// </summary>
        private void butSetZoom_Click(object sender, System.EventArgs e)
        {
            DateTime start = this.dtZoomStart.Value;
            DateTime end = this.dtZoomEnd.Value;
            if (start > end)
            {
                MessageBox.Show("The End Date/Time must occur " +
                                "after the Start.", "Error");
            }
            else
            {
                SetStartEndDateTime(start, end, false);
            }
        }
        /// <summary>
        /// Uses the same start and end check as the zoom button, but hands the range to
        /// `MainForm.ZoomSetAll` rather than this form.
        /// </summary>
        private void butSetAll_Click(object sender, System.EventArgs e)
        {
            DateTime start = this.dtZoomStart.Value;
            DateTime end = this.dtZoomEnd.Value;
            if (start > end)
            {
                MessageBox.Show("The End Date/Time must occur " +
                    "after the Start.", "Error");
            }
            else
            {
                MainForm.Get().ZoomSetAll(start, end);
            }
        }
        /// <summary>
        /// `Registry.GetValue` returns null when the key itself does not exist, and that case gives
        /// "". Otherwise the value is read again and cast to string.
        /// </summary>
        private string GetExportFPath()
        {
            if (Registry.GetValue(MainForm.ProgKey, "SwellSnapshotExportFile", "") == null)
                return "";
            return (string)Registry.GetValue(MainForm.ProgKey, "SwellSnapshotExportFile", "");
        }
        private void SetExportFPath(string fpath)
        {
            Registry.SetValue(MainForm.ProgKey, "SwellSnapshotExportFile", fpath);
        }
        /// <summary>
        /// Each setting is written with a default only when `GetValue` returns null, which happens
        /// when the key is missing. A missing value under an existing key returns the passed
        /// default instead: 0, or "" for the two text settings. `m_InitRegValues` stays true until
        /// every control is set.
        /// </summary>
        private void GetRegistryValues()
        {
            m_InitRegValues = true;
            if (Registry.GetValue(MainForm.ProgKey, "WCChartFullCycle", 0) == null)
            {
                Registry.SetValue(MainForm.ProgKey, "WCChartFullCycle", 0);
            }
            // Cast to int because `SetValue` with an int stores a DWORD. Any nonzero value counts
            // as checked.
            bool wcFullCycle = ((int)Registry.GetValue(MainForm.ProgKey, "WCChartFullCycle", 0)) != 0;
            chkFullCycleRMS.Checked = wcFullCycle;

            if (Registry.GetValue(MainForm.ProgKey, "WCChartFreqComp", 0) == null)
            {
                Registry.SetValue(MainForm.ProgKey, "WCChartFreqComp", 0);
            }
            bool wcFreq = ((int)Registry.GetValue(MainForm.ProgKey, "WCChartFreqComp", 0)) != 0;
            chkFreqComp.Checked = wcFreq;

            if (Registry.GetValue(MainForm.ProgKey, "WCChartVoltDev", 0) == null)
            {
                Registry.SetValue(MainForm.ProgKey, "WCChartVoltDev", 0);
            }
            int voltdev =  (int)Registry.GetValue(MainForm.ProgKey, "WCChartVoltDev", 0);
            // The stored number is used directly as the combo index, so it must lie within the
            // combo's item range.
            cmbVoltDev.SelectedIndex = voltdev;

            if (Registry.GetValue(MainForm.ProgKey, "WCChartVoltDevValue", "") == null)
            {
                // "480.0" is stored only when the key was missing and is then read back on the
                // next line.
                Registry.SetValue(MainForm.ProgKey, "WCChartVoltDevValue", "480.0");
            }
            string voltdevvalue = (string)Registry.GetValue(MainForm.ProgKey, "WCChartVoltDevValue", "");
            txtVoltDev.Text = voltdevvalue;

            if (Registry.GetValue(MainForm.ProgKey, "WCChartFreqDev", 0) == null)
            {
                Registry.SetValue(MainForm.ProgKey, "WCChartFreqDev", 0);
            }
            int freqdev = (int)Registry.GetValue(MainForm.ProgKey, "WCChartFreqDev", 0);
            cmbFreqDev.SelectedIndex = freqdev;

            if (Registry.GetValue(MainForm.ProgKey, "WCChartFreqDevValue", "") == null)
            {
                // As with the voltage text, "60.0" is stored only when `GetValue` returned null
                // for the key.
                Registry.SetValue(MainForm.ProgKey, "WCChartFreqDevValue", "60.0");
            }
            string freqdevvalue = (string)Registry.GetValue(MainForm.ProgKey, "WCChartFreqDevValue", "");
            txtFreqDev.Text = freqdevvalue;

            m_InitRegValues = false;
        }
        /// <summary>
        /// Does nothing while the registry values are being loaded. Check boxes are saved as 1 or
        /// 0, matching the `!= 0` test used when reading. Combo indices and text box contents are
        /// saved as they stand.
        /// </summary>
        private void SaveRegistryValues()
        {
            if (m_InitRegValues) return;
            int temp = 0;
            if (chkFullCycleRMS.Checked) temp = 1;
            Registry.SetValue(MainForm.ProgKey, "WCChartFullCycle", temp);

            temp = 0;
            if (chkFreqComp.Checked) temp = 1;
            Registry.SetValue(MainForm.ProgKey, "WCChartFreqComp", temp);

            Registry.SetValue(MainForm.ProgKey, "WCChartVoltDev", cmbVoltDev.SelectedIndex);
            Registry.SetValue(MainForm.ProgKey, "WCChartVoltDevValue", txtVoltDev.Text);
            Registry.SetValue(MainForm.ProgKey, "WCChartFreqDev", cmbFreqDev.SelectedIndex);
            Registry.SetValue(MainForm.ProgKey, "WCChartFreqDevValue", txtFreqDev.Text);
        }
    }
}
