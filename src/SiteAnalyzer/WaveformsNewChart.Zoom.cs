/*
 * Sets up the C1 charts on the waveform form and keeps each chart's zoom history in step with
 * m_ZoomSettings. ConfigureChart applies axis, grid, legend and tooltip styling and attaches the
 * form's mouse, paint and tooltip handlers. SetupYAxisMenus picks which range lists a chart's
 * y-axis menu offers, based on the chart content type and on vct, cct and powchans. The zoom
 * methods edit ChartInfo.zoomsetting, a list of ZoomLoc entries plus a current index, and save it
 * in m_ZoomSettings under the snapshot id, the page name from cmbPageDefs.Text and the chart
 * index.
 */
using SiteAnalyzer.Properties;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using ExcelLibrary;

namespace SiteAnalyzer
{
    public partial class WaveformsNewChart : Form
    {
        /// <summary>
        /// Call this once per chart: every call adds one more subscription to each mouse, paint,
        /// double-click and tooltip handler.
        /// </summary>
        private void ConfigureChart(C1Chart ch)
        {
            ch.ChartArea.AxisX.AutoMajor = true;
            ch.ChartArea.AxisX.AutoMinor = false;
            ch.ChartArea.AxisX.UnitMinor = 0;
            ch.ChartArea.AxisY.GridMajor.Visible = true;
            ch.ChartArea.AxisY.GridMajor.Thickness = 1;
            ch.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Dot;
            ch.ChartArea.AxisX.GridMajor.Visible = true;
            ch.ChartArea.AxisX.GridMajor.Thickness = 1;
            ch.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Dot;
            ch.ChartArea.AxisX.AnnoFormat = FormatEnum.Float;
            ch.ChartArea.AxisY.AutoMax = true;
            ch.ChartArea.AxisY.AutoMin = true;
            ch.ChartArea.AxisY.AutoMax = true;
            ch.ChartArea.AxisY.AutoMin = true;
            ch.Legend.Visible = true;
            ch.Legend.Compass = CompassEnum.East;
            ch.Legend.Orientation = LegendOrientationEnum.Vertical;
            ch.BackColor = Color.White;
            ch.ToolTip.AutoPopDelay = 15000;
            ch.ToolTip.Enabled = true;
            ch.ToolTip.InitialDelay = 100;
            ch.MouseDown += new MouseEventHandler(c1Chart_MouseDown);
            ch.MouseMove += new MouseEventHandler(c1Chart_MouseMove);
            ch.MouseUp += new MouseEventHandler(c1Chart_MouseUp);
            ch.PaintPlotArea += c1Chart_PaintPlotArea;
            ch.Paint += c1Chart_Paint;
            ch.MouseDoubleClick += c1Chart_MouseDoubleClick;
            ch.ShowTooltip += c1Chart_ShowTooltip;
        }

        /// <summary>
        /// Menu slot 0 is the primary axis and slot 1 is Y2. yaxisranges[0] feeds the primary list
        /// and yaxisranges[1] the secondary list. When vct is zero, the secondary range moves to
        /// slot 0 and Y2 is turned off. Content types not matched here leave the menu untouched.
        /// </summary>
        private void SetupYAxisMenus(ChartInfo chi)
        {
            if (chi.chartdef.content == CHART_WAVE_SHAPE)
            {
                if (chi.vct > 0)
                {
                    // For example, vct 3 and cct 3 gives volts in slot 0 and amps on an active Y2.
                    // With vct 0 and cct 2, Y2 is off and slot 0 shows yaxisranges[1] with the
                    // amps list.
                    chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_VoltsRangeList);
                    if (chi.cct > 0)
                    {
                        chi.yaxismenu.SetY2Active(true);
                        chi.yaxismenu.SetValues(1, chi.yaxisranges[1], m_AmpsRangeList);
                    }
                    else
                    {
                        chi.yaxismenu.SetY2Active(false);

                    }
                }
                else
                {
                    chi.yaxismenu.SetY2Active(false);
                    if (chi.cct > 0)
                        chi.yaxismenu.SetValues(0, chi.yaxisranges[1], m_AmpsRangeList);
                }
            }
            else if (chi.chartdef.content == CHART_RMS)
            {
                if (chi.vct > 0)
                {
                    chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_RMSVRangeList);
                    if (chi.cct > 0)
                    {
                        chi.yaxismenu.SetY2Active(true);
                        chi.yaxismenu.SetValues(1, chi.yaxisranges[1], m_RMSCRangeList);
                    }
                    else
                        chi.yaxismenu.SetY2Active(false);
                }
                else
                {
                    // When vct and cct are both zero, neither values nor Y2 state are changed
                    // here, so the menu keeps whatever it showed before.
                    if (chi.cct > 0)
                    {
                        chi.yaxismenu.SetValues(0, chi.yaxisranges[1], m_RMSCRangeList);
                        chi.yaxismenu.SetY2Active(false);
                    }
                }
            }
            else if (chi.chartdef.content == CHART_VFREQ_RMS || chi.chartdef.content == CHART_VFREQDEV_RMS)
            {
                // The same chart layout serves absolute frequency and frequency deviation. Only
                // the range list offered for the frequency axis differs.
                bool isdev = chi.chartdef.content == CHART_VFREQDEV_RMS;
                if (chi.vct > 0)
                {
                    chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_RMSVRangeList);
                    // A frequency axis is added only when at least one of the first three powchans
                    // entries is set.
                    if (chi.chartdef.powchans[0] || chi.chartdef.powchans[1] || chi.chartdef.powchans[2])
                    {
                        chi.yaxismenu.SetY2Active(true);
                        if (isdev)
                            chi.yaxismenu.SetValues(1, chi.yaxisranges[1], m_FreqDevRangeList);
                        else
                            chi.yaxismenu.SetValues(1, chi.yaxisranges[1], m_FreqRangeList);
                    }
                    else
                        chi.yaxismenu.SetY2Active(false);
                }
                else
                {
                    if (chi.chartdef.powchans[0] || chi.chartdef.powchans[1] || chi.chartdef.powchans[2])
                    {
                        chi.yaxismenu.SetY2Active(false);
                        if (isdev)
                            chi.yaxismenu.SetValues(0, chi.yaxisranges[1], m_FreqDevRangeList);
                        else
                            chi.yaxismenu.SetValues(0, chi.yaxisranges[1], m_FreqRangeList);
                    }
                }

            }
            else if (chi.chartdef.content == CHART_CHECK_DATA)
            {
                // The remaining content types use a single axis. They fill slot 0 only and leave
                // Y2 state as it was.
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_CheckDataRangeList);
            }
            else if (chi.chartdef.content == CHART_RMS_DEVIATION)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_RMSDevRangeList);
            }
            else if (chi.chartdef.content == CHART_KVA)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_PowerRangeList);
            }
            else if (chi.chartdef.content == CHART_KW)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_PowerRangeList);
            }
            else if (chi.chartdef.content == CHART_KVAR)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_PowerRangeList);
            }
            else if (chi.chartdef.content == CHART_PF)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_PFRangeList);
            }
            else if (chi.chartdef.content == CHART_TOTAL_KVA)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_PowerRangeList);
            }
            else if (chi.chartdef.content == CHART_TOTAL_KW)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_PowerRangeList);
            }
            else if (chi.chartdef.content == CHART_TOTAL_KVAR)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_PowerRangeList);
            }
            else if (chi.chartdef.content == CHART_TOTAL_PF)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_PFRangeList);
            }
            else if (chi.chartdef.content == CHART_THD)
            {
                chi.yaxismenu.SetValues(0, chi.yaxisranges[0], m_THDRangeList);
            }

        }

        public void ResetZoom()
        {
            // Resets every chart in m_ChartInfo, which covers only the charts of the current page.
            for (int n = 0; n < m_ChartInfo.Count; n++)
                ResetZoom(n);
        }

        private void ResetZoom(int cidx)
        {
            ChartInfo chi = m_ChartInfo[cidx];
            // MinValue/MaxValue mark the full, unzoomed range. ZoomSet checks zoomstart against
            // MinValue to decide whether to clear the stored setting or save it.
            chi.zoomsetting.zoomstart = float.MinValue;
            chi.zoomsetting.zoomend = float.MaxValue;
            // With no VPtCt data, ZoomSet would return early, so only the stored setting is reset
            // and the zoom list is left unchanged.
            if (m_WD.VPtCt != null)
                ZoomSet(cidx, 0, chi.zoomsetting.zoomstart, chi.zoomsetting.zoomend);

            m_ZoomSettings.Reset(m_SnapshotID, cmbPageDefs.Text, cidx);

            // The zoom buttons depend on the list and index that were just changed, so they are
            // refreshed afterwards.
            RefreshZoomButtons();
        }

        /// <summary>
        /// zidx is the position in the chart's undo list. Zooming past the end appends a new entry.
        /// Zooming at an earlier position overwrites that entry and drops everything after it. This
        /// method does not change zoomstart or zoomend; it only reads zoomstart to choose between
        /// Reset and Set.
        /// </summary>
        private void ZoomSet(int cidx, int zidx, float start, float end)
        {
            ChartInfo chi = m_ChartInfo[cidx];

            if (m_WD.VPtCt == null)
                return;

            chi.zoomsetting.zoomidx = zidx;

            // This branch covers a new zoom after the latest entry: zidx equals Count, so the new
            // range is appended.
            if (zidx >= chi.zoomsetting.zoomlist.Count)
            {
                ZoomLoc aaa = new ZoomLoc();
                aaa.start = start;
                aaa.end = end;
                chi.zoomsetting.zoomlist.Add(aaa);

            }
            else
            {
                ZoomLoc aaa = chi.zoomsetting.zoomlist[chi.zoomsetting.zoomidx];
                aaa.start = start;
                aaa.end = end;

                // if undo/redo path taken: remove all later zooms on undo list 
                int numberofZoomLocs = chi.zoomsetting.zoomlist.Count - chi.zoomsetting.zoomidx - 1;
                // For example, with 4 entries and zidx 1, the count is 4 - 1 - 1 = 2. Entries 2
                // and 3 are removed, leaving 2.
                if (numberofZoomLocs > 0)
                    chi.zoomsetting.zoomlist.RemoveRange(chi.zoomsetting.zoomidx + 1, numberofZoomLocs);
            }

            if (chi.zoomsetting.zoomstart == float.MinValue)
                m_ZoomSettings.Reset(m_SnapshotID, cmbPageDefs.Text, cidx);
            else
                m_ZoomSettings.Set(m_SnapshotID, cmbPageDefs.Text, cidx, chi.zoomsetting);

        }

        /// <summary>
        /// Applies one range to every chart on every page for event evid. Each chart's stored
        /// setting is loaded, a new ZoomLoc is appended, and zoomstart, zoomend and zoomidx are set
        /// to it before saving. Unlike ZoomSet, later entries are not truncated, so zoomidx is
        /// moved to the new last entry.
        /// </summary>
        private void ZoomSetAll(int evid, float start, float end)
        {
            // cs is one object reused for every chart. Get is expected to fill it through ref
            // before each change.
            ZoomSetting cs = new ZoomSetting();

            for (int n1 = 0; n1 < m_PageDefs.Count; n1++)
            {
                PageDef pagedef = m_PageDefs[n1];
                for (int n2 = 0; n2 < pagedef.charts.Count; n2++)
                {
                    m_ZoomSettings.Get(evid, pagedef.name, n2, ref cs);
                    ZoomLoc zs = new ZoomLoc();
                    cs.zoomstart = zs.start = start;
                    cs.zoomend = zs.end = end;
                    cs.zoomlist.Add(zs);
                    cs.zoomidx = cs.zoomlist.Count - 1; // make sure it is set correct
                    m_ZoomSettings.Set(evid, pagedef.name, n2, cs);
                }
            }

            // Update current zoom settings
            for (int n = 0; n < m_ChartInfo.Count; n++)
                m_ZoomSettings.Get(m_SnapshotID, cmbPageDefs.Text, n, ref m_ChartInfo[n].zoomsetting);
        }
    }
}
