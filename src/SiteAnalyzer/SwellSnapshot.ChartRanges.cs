/*
 * Builds the seven derived check-sum traces from the voltage channel arrays and sets up the Y-axis
 * range menus and axis limits for the two snapshot charts. SetupTopYAxisMenus and
 * SetupBottomYAxisMenus load each menu with the stored AxisRange objects and range lists that
 * match the top-content choice and the voltage and current channel counts, and write those ranges
 * into m_YAxisSettings. The Set...ChartRange methods then put those same AxisRange objects onto a
 * chart. A manual range goes through YAxisRangeMenu.GetRangeValues, and when that returns false,
 * or the range is set to auto, the data span is padded by 10% at each end. Where voltage channels
 * are present, the second quantity (current or frequency) goes on AxisY2; otherwise it takes
 * AxisY. Two helpers report channel activity, with some channels forced off for a SINGLE power
 * source, and one empties a chart's series.
 */
using System;
using System.Windows.Forms;
using C1.C1Preview;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class SwellSnapshot : Form
    {
        /// <summary>
        /// This computes check data values.
        /// </summary>
        /// <param name="voltvals">Incoming volt chan values</param>
        /// <returns>Maximum absolute value over all channels</returns>
        public static float ProcCheckData(float[][] voltvals,
                                            out float[][] checkdatavals)
        {
            // voltvals must hold at least ten arrays (indexes 0 to 9), and each must be at least
            // as long as voltvals[0], or indexing throws. checkdatavals is always reallocated as
            // seven new arrays of that length.
            int len, j;
            float maxabsval, val;

            // The sample count comes from channel 0 alone, so a shorter array among channels 1 to
            // 9 throws inside the loop.
            len = voltvals[0].Length;
            checkdatavals = new float[7][];
            for (j = 0; j < 7; j++)
            {
                checkdatavals[j] = new float[len];
            }

            // Starting at 0 means a zero-length input returns 0 and seven empty arrays. Only
            // magnitudes are tracked, so the sign of the largest sample is lost.
            maxabsval = 0;
            for (int i = 0; i < len; i++)
            {
                // Example: if voltvals[0][i]=1, voltvals[1][i]=2 and voltvals[4][i]=-5, the sum is
                // -2, and if nothing larger has been seen yet, its absolute value 2 raises
                // maxabsval from 0 to 2.
                val = voltvals[0][i] + voltvals[1][i] + voltvals[4][i];
                checkdatavals[0][i] = val;
                if (Math.Abs(val) > maxabsval)
                {
                    maxabsval = Math.Abs(val);
                }

                // Rows 1 to 3 each add channel 9 to the difference of a channel pair: 2 minus 3, 5
                // minus 6 and 7 minus 8.
                val = voltvals[2][i] - voltvals[3][i] + voltvals[9][i];
                checkdatavals[1][i] = val;
                if (Math.Abs(val) > maxabsval)
                {
                    maxabsval = Math.Abs(val);
                }

                val = voltvals[5][i] - voltvals[6][i] + voltvals[9][i];
                checkdatavals[2][i] = val;
                if (Math.Abs(val) > maxabsval)
                {
                    maxabsval = Math.Abs(val);
                }

                val = voltvals[7][i] - voltvals[8][i] + voltvals[9][i];
                checkdatavals[3][i] = val;
                if (Math.Abs(val) > maxabsval)
                {
                    maxabsval = Math.Abs(val);
                }

                // Rows 4 to 6 mix channels from different pairs, and each feeds the same running
                // maximum, so the return value bounds all seven rows together.
                val = voltvals[0][i] - voltvals[2][i] + voltvals[5][i];
                checkdatavals[4][i] = val;
                if (Math.Abs(val) > maxabsval)
                {
                    maxabsval = Math.Abs(val);
                }

                val = voltvals[4][i] - voltvals[5][i] + voltvals[7][i];
                checkdatavals[5][i] = val;
                if (Math.Abs(val) > maxabsval)
                {
                    maxabsval = Math.Abs(val);
                }

                val = voltvals[1][i] - voltvals[7][i] + voltvals[2][i];
                checkdatavals[6][i] = val;
                if (Math.Abs(val) > maxabsval)
                {
                    maxabsval = Math.Abs(val);
                }
            }

            return (maxabsval);
        }

        private void FillSnapshotChart()
        {
            // The two-argument overload fills both charts before the checkboxes are refreshed and
            // the form is redrawn.
            FillSnapshotChart(c1Chart1, c1Chart2);
            RefreshCheckBoxes();
            DrawForm();
        }

        #region YRange Setup Functions

        /// <summary>
        /// Picks the range objects and choice lists for the top chart's menu from
        /// cmbTopContent.Text. For two-axis content, slot 0 gets the voltage range; slot 1 gets the
        /// current or frequency range and is enabled only when voltages are also shown. The second
        /// argument to m_YAxisSettings.Set differs for each content type, and the third is the axis
        /// (0 or 1). Only this method calls Save.
        /// </summary>
        private void SetupTopYAxisMenus(int vct, int cct)
        {
            if (cmbTopContent.Text == CHART_RMS)
            {
                if (vct > 0)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_RMSRanges[0], m_RMSVRangeList);
                    if (cct > 0)
                    {
                        m_TopYAxisRangeMenu.SetY2Active(true);
                        m_TopYAxisRangeMenu.SetValues(1, m_RMSRanges[1], m_RMSCRangeList);
                    }
                    else
                    {
                        m_TopYAxisRangeMenu.SetY2Active(false);
                    }
                }
                else if (cct > 0)
                {
                    // With no voltage channels, the current range moves into slot 0 and Y2 is
                    // turned off, matching SetRMSChartRange, which then puts current on AxisY.
                    m_TopYAxisRangeMenu.SetValues(0, m_RMSRanges[1], m_RMSCRangeList);
                    m_TopYAxisRangeMenu.SetY2Active(false);
                }
                // Both RMS ranges are stored even when vct and cct are both zero and the menu was
                // left unchanged.
                m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 2, 0, m_RMSRanges[0]);
                m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 2, 1, m_RMSRanges[1]);
            }
            else if (cmbTopContent.Text == CHART_VFREQ_RMS ||
                     cmbTopContent.Text == CHART_VFREQDEV_RMS)
            {
                // Frequency and frequency-deviation content share one layout and differ only in
                // which range objects, lists and settings slot (4 or 13) they use.
                bool devmode = cmbTopContent.Text == CHART_VFREQDEV_RMS;
                if (vct > 0)
                {
                    if (devmode)
                    {
                        m_TopYAxisRangeMenu.SetValues(0, m_VFreqDevRMSRanges[0], m_RMSVRangeList);
                    }
                    else
                    {
                        m_TopYAxisRangeMenu.SetValues(0, m_VFreqRMSRanges[0], m_RMSVRangeList);
                    }
                    // The frequency axis appears only when at least one of the L1 to L3 top
                    // checkboxes is checked, which is the same test SetVFreqRMSChartRange and
                    // SetVFreqDevRMSChartRange use.
                    if (chkTopL1.Checked || chkTopL2.Checked || chkTopL3.Checked)
                    {
                        m_TopYAxisRangeMenu.SetY2Active(true);
                        if (devmode)
                        {
                            m_TopYAxisRangeMenu.SetValues(1, m_VFreqDevRMSRanges[1], m_FreqDevRangeList);
                        }
                        else
                        {
                            m_TopYAxisRangeMenu.SetValues(1, m_VFreqRMSRanges[1], m_FreqRangeList);
                        }
                    }
                    else
                    {
                        m_TopYAxisRangeMenu.SetY2Active(false);
                    }
                }
                else if (chkTopL1.Checked || chkTopL2.Checked || chkTopL3.Checked)
                {
                    // With no voltage channels but a phase checked, frequency takes slot 0 alone,
                    // so Y2 is disabled.
                    m_TopYAxisRangeMenu.SetY2Active(false);
                    if (devmode)
                    {
                        m_TopYAxisRangeMenu.SetValues(0, m_VFreqDevRMSRanges[1], m_FreqDevRangeList);
                    }
                    else
                    {
                        m_TopYAxisRangeMenu.SetValues(0, m_VFreqRMSRanges[1], m_FreqRangeList);
                    }
                }
                if (devmode)
                {
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 13, 0, m_VFreqDevRMSRanges[0]);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 13, 1, m_VFreqDevRMSRanges[1]);
                }
                else
                {
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 4, 0, m_VFreqRMSRanges[0]);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 4, 1, m_VFreqRMSRanges[1]);
                }
            }
            else
            {
                // Every remaining content type plots on one axis, so Y2 is switched off before the
                // chain runs. Text matching none of the branches leaves slot 0 and the settings as
                // they were.
                m_TopYAxisRangeMenu.SetY2Active(false);
                if (cmbTopContent.Text == CHART_CHECK_DATA)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_CheckDataRanges,
                                                    m_CheckDataRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 1, 0, m_CheckDataRanges);
                }
                else if (cmbTopContent.Text == CHART_RMS_DEVIATION)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_RMSDevRanges,
                                                    m_RMSDevRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 3, 0, m_RMSDevRanges);
                }
                else if (cmbTopContent.Text == CHART_KVA)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_KVARanges,
                                                    m_PowerRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 5, 0, m_KVARanges);
                }
                else if (cmbTopContent.Text == CHART_KW)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_KWRanges,
                                                    m_PowerRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 6, 0, m_KWRanges);
                }
                else if (cmbTopContent.Text == CHART_KVAR)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_KVARRanges,
                                                    m_PowerRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 7, 0, m_KVARRanges);
                }
                else if (cmbTopContent.Text == CHART_PF)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_PFRanges,
                                                    m_PFRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 8, 0, m_PFRanges);
                }
                else if (cmbTopContent.Text == CHART_TOTAL_KVA)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_TotalKVARanges,
                                                    m_PowerRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 9, 0, m_TotalKVARanges);
                }
                else if (cmbTopContent.Text == CHART_TOTAL_KW)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_TotalKWRanges,
                                                    m_PowerRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 10, 0, m_TotalKWRanges);
                }
                else if (cmbTopContent.Text == CHART_TOTAL_KVAR)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_TotalKVARRanges,
                                                    m_PowerRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 11, 0, m_TotalKVARRanges);
                }
                else if (cmbTopContent.Text == CHART_TOTAL_PF)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_TotalPFRanges,
                                                    m_PFRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 12, 0, m_TotalPFRanges);
                }
                else if (cmbTopContent.Text == CHART_THD)
                {
                    m_TopYAxisRangeMenu.SetValues(0, m_THDRanges,
                                                    m_THDRangeList);
                    m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 14, 0, m_THDRanges);
                }
            }
            // Save runs once after every Set call for the top chart.
            m_YAxisSettings.Save();
        }

        /// <summary>
        /// Same slot rule as the top RMS case: volts in slot 0 with amps in slot 1, or amps alone
        /// in slot 0. Both axis ranges are stored under the bottom-chart settings slot 0, but
        /// nothing is saved here.
        /// </summary>
        private void SetupBottomYAxisMenus(int vct, int cct)
        {
            if (vct > 0)
            {
                m_YAxisRangeMenu.SetValues(0, m_AxisRanges[0],
                                                m_VoltsRangeList);
                if (cct > 0)
                {
                    m_YAxisRangeMenu.SetY2Active(true);
                    m_YAxisRangeMenu.SetValues(1, m_AxisRanges[1],
                                                    m_AmpsRangeList);
                }
                else
                {
                    m_YAxisRangeMenu.SetY2Active(false);
                }
            }
            else
            {
                m_YAxisRangeMenu.SetY2Active(false);
                if (cct > 0)
                {
                    m_YAxisRangeMenu.SetValues(0, m_AxisRanges[1],
                                                    m_AmpsRangeList);
                }
            }
            m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 0, 0, m_AxisRanges[0]);
            m_YAxisSettings.Set(PAGEDEF_WAVEFORMS, 0, 1, m_AxisRanges[1]);
        }

        /// <summary>
        /// maxvval and maxcval are used as peak magnitudes, so the automatic range is symmetric
        /// around zero unless the matching DCLoHi is active. Example: maxvval=100 gives a span of
        /// 200 and an axis of -120 to 120. An active DC range with lo=10 and hi=30 gives a span of
        /// 20 and an axis of 8 to 32.
        /// </summary>
        private void SetBottomChartRanges(C1.Win.C1Chart.C1Chart ch, int vct,
                int cct, float maxvval, float maxcval, DCLoHi dcvlohi,
                DCLoHi dcalohi)
        {
            if (vct > 0)
            {
                bool def = false;
                if (!m_AxisRanges[0].auto)
                {
                    // The extreme seeds are replaced only if GetRangeValues succeeds. When it
                    // returns false, def makes the automatic path below run instead.
                    float newmin = float.MaxValue;
                    float newmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(m_AxisRanges[0], -maxvval,
                                maxvval, ref newmin, ref newmax))
                    {
                        ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                    }
                    else
                    {
                        def = true;
                    }
                }
                // Auto mode and a failed manual lookup both end here, so the axis is always set
                // whenever voltage channels exist.
                if (m_AxisRanges[0].auto || def)
                {
                    if (dcvlohi.active)
                    {
                        float range = dcvlohi.hi - dcvlohi.lo;
                        float ynewmin = dcvlohi.lo - range * 0.1F;
                        float ynewmax = dcvlohi.hi + range * 0.1F;
                        ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
                    }
                    else
                    {
                        float range = maxvval * 2.0F;
                        float ynewmin = -maxvval - range * 0.1F;
                        float ynewmax = maxvval + range * 0.1F;
                        ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
                    }
                }
            }

            // Current goes on AxisY2 when voltages share the chart and on AxisY otherwise, which
            // matches the slot layout from SetupBottomYAxisMenus.
            if (cct > 0)
            {
                bool def = false;
                if (!m_AxisRanges[1].auto)
                {
                    float newmin = float.MaxValue;
                    float newmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(m_AxisRanges[1], -maxcval,
                                maxcval, ref newmin, ref newmax))
                    {
                        if (vct > 0)
                        {
                            ch.ChartArea.AxisY2.SetMinMax(newmin, newmax);
                        }
                        else
                        {
                            ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                        }
                    }
                    else
                    {
                        def = true;
                    }
                }
                if (m_AxisRanges[1].auto || def)
                {
                    if (dcalohi.active)
                    {
                        float range = dcalohi.hi - dcalohi.lo;
                        float ynewmin = dcalohi.lo - range * 0.1F;
                        float ynewmax = dcalohi.hi + range * 0.1F;
                        if (vct > 0)
                        {
                            ch.ChartArea.AxisY2.SetMinMax(ynewmin,
                                                            ynewmax);
                        }
                        else
                        {
                            ch.ChartArea.AxisY.SetMinMax(ynewmin,
                                                            ynewmax);
                        }
                    }
                    else
                    {
                        float range = maxcval * 2.0F;
                        float ynewmin = -maxcval - range * 0.1F;
                        float ynewmax = maxcval + range * 0.1F;
                        if (vct > 0)
                        {
                            ch.ChartArea.AxisY2.SetMinMax(ynewmin,
                                                            ynewmax);
                        }
                        else
                        {
                            ch.ChartArea.AxisY.SetMinMax(ynewmin,
                                                            ynewmax);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike SetBottomChartRanges, minimums and maximums arrive separately, so the automatic
        /// range follows the data rather than zero. Example: an RMS voltage of 110 to 130 has a
        /// span of 20 and gives an axis of 108 to 132. Equal min and max give no padding, so both
        /// axis ends get that value.
        /// </summary>
        private void SetRMSChartRange(C1.Win.C1Chart.C1Chart ch, int vct, int cct,
                float minrmsvval, float maxrmsvval, float minrmscval, float maxrmscval)
        {
            if (vct > 0)
            {
                bool def = false;
                if (!m_RMSRanges[0].auto)
                {
                    float newmin = float.MaxValue;
                    float newmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(m_RMSRanges[0], minrmsvval,
                                maxrmsvval, ref newmin, ref newmax))
                    {
                        ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                    }
                    else
                    {
                        def = true;
                    }
                }
                // The single bar on two bools gives the same result as ||, since def can only be
                // true when auto is false.
                if (m_RMSRanges[0].auto | def)
                {
                    float range = maxrmsvval - minrmsvval;
                    float ynewmin = minrmsvval - range * 0.1F;
                    float ynewmax = maxrmsvval + range * 0.1F;
                    ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
                }
            }

            // The current range lands on AxisY2 beside voltages or on AxisY alone, mirroring the
            // menu layout in SetupTopYAxisMenus.
            if (cct > 0)
            {
                bool def = false;
                if (!m_RMSRanges[1].auto)
                {
                    float newmin = float.MaxValue;
                    float newmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(m_RMSRanges[1], minrmscval,
                                maxrmscval, ref newmin, ref newmax))
                    {
                        if (vct > 0)
                        {
                            ch.ChartArea.AxisY2.SetMinMax(newmin, newmax);
                        }
                        else
                        {
                            ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                        }
                    }
                    else
                    {
                        def = true;
                    }
                }
                if (m_RMSRanges[1].auto | def)
                {
                    float range = maxrmscval - minrmscval;
                    float ynewmin = minrmscval - range * 0.1F;
                    float ynewmax = maxrmscval + range * 0.1F;
                    if (vct > 0)
                    {
                        ch.ChartArea.AxisY2.SetMinMax(ynewmin, ynewmax);
                    }
                    else
                    {
                        ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
                    }
                }
            }
        }

        /// <summary>
        /// Voltage RMS goes on AxisY. Frequency is plotted only when a top phase checkbox is
        /// checked, and then on AxisY2 or AxisY by the same voltage-count rule.
        /// </summary>
        private void SetVFreqRMSChartRange(C1.Win.C1Chart.C1Chart ch, int vct,
                float minrmsvval, float maxrmsvval,
                float freqminval, float freqmaxval)
        {
            if (vct > 0)
            {
                bool def = false;
                if (!m_VFreqRMSRanges[0].auto)
                {
                    float newmin = float.MaxValue;
                    float newmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(m_VFreqRMSRanges[0], minrmsvval,
                                maxrmsvval, ref newmin, ref newmax))
                    {
                        ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                    }
                    else
                    {
                        def = true;
                    }
                }
                if (m_VFreqRMSRanges[0].auto | def)
                {
                    float range = maxrmsvval - minrmsvval;
                    float ynewmin = minrmsvval - range * 0.1F;
                    float ynewmax = maxrmsvval + range * 0.1F;
                    ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
                }
            }

            if (chkTopL1.Checked || chkTopL2.Checked || chkTopL3.Checked)
            {
                // If either bound still holds its float.MaxValue or float.MinValue seed, the
                // frequency axis is left untouched, so no span is computed from those extremes.
                if (freqminval != float.MaxValue && freqmaxval != float.MinValue)
                {
                    bool def = false;
                    if (!m_VFreqRMSRanges[1].auto)
                    {
                        float newmin = float.MaxValue;
                        float newmax = float.MinValue;
                        if (YAxisRangeMenu.GetRangeValues(m_VFreqRMSRanges[1], freqminval,
                                    freqmaxval, ref newmin, ref newmax))
                        {
                            if (vct > 0)
                            {
                                ch.ChartArea.AxisY2.SetMinMax(newmin, newmax);
                            }
                            else
                            {
                                ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                            }
                        }
                        else
                        {
                            def = true;
                        }
                    }
                    if (m_VFreqRMSRanges[1].auto | def)
                    {
                        // Example: frequency from 49.9 to 50.1 has a span of 0.2 and gives an axis
                        // of 49.88 to 50.12.
                        float range = freqmaxval - freqminval;
                        float ynewmin = freqminval - range * 0.1F;
                        float ynewmax = freqmaxval + range * 0.1F;
                        if (vct > 0)
                        {
                            ch.ChartArea.AxisY2.SetMinMax(ynewmin, ynewmax);
                        }
                        else
                        {
                            ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as SetVFreqRMSChartRange, but it reads and applies the deviation range
        /// objects, so the two content types keep separate manual settings.
        /// </summary>
        private void SetVFreqDevRMSChartRange(C1.Win.C1Chart.C1Chart ch, int vct,
                float minrmsvval, float maxrmsvval,
                float freqminval, float freqmaxval)
        {
            if (vct > 0)
            {
                bool def = false;
                if (!m_VFreqDevRMSRanges[0].auto)
                {
                    float newmin = float.MaxValue;
                    float newmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(m_VFreqDevRMSRanges[0], minrmsvval,
                                maxrmsvval, ref newmin, ref newmax))
                    {
                        ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                    }
                    else
                    {
                        def = true;
                    }
                }
                if (m_VFreqDevRMSRanges[0].auto | def)
                {
                    float range = maxrmsvval - minrmsvval;
                    float ynewmin = minrmsvval - range * 0.1F;
                    float ynewmax = maxrmsvval + range * 0.1F;
                    ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
                }
            }

            if (chkTopL1.Checked || chkTopL2.Checked || chkTopL3.Checked)
            {
                // When either bound still holds its seed value, the frequency-deviation axis keeps
                // whatever limits it had before.
                if (freqminval != float.MaxValue && freqmaxval != float.MinValue)
                {
                    bool def = false;
                    if (!m_VFreqDevRMSRanges[1].auto)
                    {
                        float newmin = float.MaxValue;
                        float newmax = float.MinValue;
                        if (YAxisRangeMenu.GetRangeValues(m_VFreqDevRMSRanges[1], freqminval,
                                    freqmaxval, ref newmin, ref newmax))
                        {
                            if (vct > 0)
                            {
                                ch.ChartArea.AxisY2.SetMinMax(newmin, newmax);
                            }
                            else
                            {
                                ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                            }
                        }
                        else
                        {
                            def = true;
                        }
                    }
                    if (m_VFreqDevRMSRanges[1].auto | def)
                    {
                        float range = freqmaxval - freqminval;
                        float ynewmin = freqminval - range * 0.1F;
                        float ynewmax = freqmaxval + range * 0.1F;
                        if (vct > 0)
                        {
                            ch.ChartArea.AxisY2.SetMinMax(ynewmin, ynewmax);
                        }
                        else
                        {
                            ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Manual ranges are checked against the data already loaded into the chart's first chart
        /// group, not against values passed in, so the chart must be filled first. Auto mode, or a
        /// failed lookup, hands both ends back to the chart's own AutoMin and AutoMax instead of
        /// padding.
        /// </summary>
        private void SetCheckDataChartRange(C1.Win.C1Chart.C1Chart ch,
                        YAxisRangeMenu.AxisRange ar)
        {
            bool def = false;
            if (!ar.auto)
            {
                float cur_min = (float) ch.ChartGroups[0].ChartData.MinY;
                float cur_max = (float) ch.ChartGroups[0].ChartData.MaxY;
                float newmin = 0F;
                float newmax = 0F;
                if (YAxisRangeMenu.GetRangeValues(ar, cur_min, cur_max,
                                ref newmin, ref newmax))
                {
                    ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                }
                else
                {
                    def = true;
                }
            }
            if (ar.auto | def)
            {
                ch.ChartArea.AxisY.AutoMin = true;
                ch.ChartArea.AxisY.AutoMax = true;
            }
        }

        private void SetChartRange(C1.Win.C1Chart.C1Chart ch,
                YAxisRangeMenu.AxisRange ar, float minval, float maxval)
        {
            // Both bounds still at their seeds means no data was seen. A fixed axis of -0.1 to 0.1
            // is used, and the method returns before maxval minus minval would overflow. If only
            // one bound is a seed, the code continues.
            if (minval == float.MaxValue && maxval == float.MinValue)
            {
                ch.ChartArea.AxisY.SetMinMax(-0.1F, 0.1F);
                return;
            }

            bool def = false;
            if (!ar.auto)
            {
                float newmin = float.MaxValue;
                float newmax = float.MinValue;
                if (YAxisRangeMenu.GetRangeValues(ar, minval,
                            maxval, ref newmin, ref newmax))
                {
                    ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
                }
                else
                {
                    def = true;
                }
            }
            if (ar.auto | def)
            {
                // Example: data from -2 to 8 has a span of 10 and gives an axis of -3 to 9.
                float range = maxval - minval;
                float ynewmin = minval - range * 0.1F;
                float ynewmax = maxval + range * 0.1F;
                ch.ChartArea.AxisY.SetMinMax(ynewmin, ynewmax);
            }
        }

        #endregion

        /// <summary>
        /// For a SINGLE power source, voltage channels 1, 4, 7 and 8 report inactive whatever
        /// VChans holds. Otherwise VChans decides, and chan must be a valid index into it.
        /// </summary>
        private bool VChanActive(int chan)
        {
            if (m_PowerSource == SitePanel.PowerSourceType.SINGLE)
            {
                if (chan == 1 || chan == 4
                        || chan == 7 || chan == 8)
                {
                    return false;
                }
            }
            return VChans[chan];
        }

        /// <summary>
        /// For a SINGLE power source, current channel 2 is reported inactive. Every other channel
        /// follows CChans.
        /// </summary>
        private bool CChanActive(int chan)
        {
            if (m_PowerSource == SitePanel.PowerSourceType.SINGLE)
            {
                return chan != 2 && CChans[chan];
            }
            return (CChans[chan]);
        }

        /// <summary>
        /// Empties the series lists of the first two chart groups only, so the chart must have at
        /// least two groups. Axis settings are left as they were.
        /// </summary>
        private void ClearChart(C1.Win.C1Chart.C1Chart chart)
        {
            chart.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            chart.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
        }

    }
}
