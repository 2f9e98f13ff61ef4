/*
 * Rebuilds the two snapshot charts of the form from the waveform record m_WD. chart1 gets
 * sample-level voltage and current series, and chart2 gets whatever cmbTopContent names: RMS, RMS
 * deviation, THD, per-phase or total power, frequency, or check data. The method first picks a
 * seconds or milliseconds time scale. It then walks the channels in Snapshot.ChanOrder for
 * voltage-side and top-chart series, and then walks six current channels. Each series is cut to a
 * zoom window and passed through a CMPMinMax (Init, Add per point, Finish, then GetTVals and
 * GetVals) before it is added to a chart group. Running extremes, the channel counts and the DC
 * trackers gathered on the way feed the axis-range and menu helpers, all inside one
 * BeginUpdate/EndUpdate pair per chart.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1List;
using C1.Win.C1FlexGrid;
using C1.Win.C1SpellChecker;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security.Principal;

namespace SiteAnalyzer
{
    public partial class SwellSnapshot : Form
    {
        /// <summary>
        /// Fills chart1 (the chart later passed to SetBottomChartRanges) and chart2 (the chart that
        /// follows cmbTopContent) from m_WD. Both charts are cleared first, so each call replaces
        /// every series instead of adding to them. On return, m_VCt, m_CCt, m_FCt, m_TimeScaleMult
        /// and m_TopChartDataValid hold values taken from this pass, for use by other members of
        /// the form.
        /// </summary>
        private void FillSnapshotChart(C1Chart chart1, C1Chart chart2)
        {
            // isSingle sends power lookups to slot 3 of the per-phase arrays. isDelta shifts power
            // and frequency label indexes up by 3.
            bool isSingle = (m_PowerSource == SitePanel.PowerSourceType.SINGLE);
            bool isDelta = (m_PowerSource == SitePanel.PowerSourceType.DELTA);

            // The clear comes before the null check, so a record with no voltage samples leaves
            // both charts empty rather than showing series from an earlier record.
            ClearChart(chart1);
            ClearChart(chart2);

            // This return comes before BeginUpdate, so this path leaves no BeginUpdate without a
            // matching EndUpdate.
            if (m_WD.VoltVals == null)
                return;

            // No return follows this point; the loops below only use continue. Each BeginUpdate
            // therefore reaches the EndUpdate calls at the end unless an exception is thrown.
            chart1.BeginUpdate();
            chart2.BeginUpdate();

            // Thickness shared by every series drawn in this method.
            int lineSize = 2;

            m_TopChartDataValid = true;

            // The major unit is left automatic here, and Utils.CalcXMajorUnit is called on the
            // same axis once the X limits are set at the end. Minor ticks are switched off by
            // disabling AutoMinor and setting UnitMinor to 0.
            chart1.ChartArea.AxisX.AutoMajor = true;
            chart1.ChartArea.AxisX.AutoMinor = false;
            chart1.ChartArea.AxisX.UnitMinor = 0;

            chart2.ChartArea.AxisX.AutoMajor = true;
            chart2.ChartArea.AxisX.AutoMinor = false;
            chart2.ChartArea.AxisX.UnitMinor = 0;

            // These counts are rebuilt on every call. m_VCt is complete before either channel loop
            // runs, because the frequency and current series test it to choose between the left
            // and right axes.
            m_VCt = 0;
            m_CCt = 0;
            m_FCt = 0;

            for (int i = 0; i < VChans.Length; i++)
                if (VChanActive(i))
                    m_VCt++;


            // The AC frequency is looked up from the date shown in labDateTime, parsed with
            // Convert.ToDateTime, which throws if the label text is not a date.
            float fACFreq = (float)EventLog.GetACFreq(System.Convert.ToDateTime(labDateTime.Text));
            // fNumCycles is the voltage sample count divided by fACFreq times m_WD.spc. For
            // example, 12800 samples at 60 with spc 16 gives 12800 / 960 = 13.3. VoltVals[0] must
            // exist for this line to run.
            float fNumCycles = m_WD.VoltVals[0].Length / (fACFreq * m_WD.spc);

            // m_TimeScaleOverride 0 means automatic: seconds are used when there are more than 10
            // cycles. A value of 1 forces seconds, and any other value forces milliseconds. The
            // 13.3-cycle example above, with override 0, takes the seconds branch.
            if ((fNumCycles > 10 && m_TimeScaleOverride == 0) || m_TimeScaleOverride == 1)
            {
                // Time stamps are taken as milliseconds, so 0.001 turns them into seconds. Every X
                // value and X limit below is multiplied by m_TimeScaleMult. Zoom-window tests
                // compare against the unscaled time stamps, so zoom settings stay in stamp units.
                m_TimeScaleMult = 0.001f;

                chart1.ChartArea.AxisX.Text = "Time(secs)";
                chart2.ChartArea.AxisX.Text = "Time(secs)";
            }
            else
            {
                m_TimeScaleMult = 1.0f;

                chart1.ChartArea.AxisX.Text = "Time(ms)";
                chart2.ChartArea.AxisX.Text = "Time(ms)";
            }

            // The annotations get the inverse factor: 1000 in seconds mode and 1 in milliseconds
            // mode.
            m_c1Chart1Annot.SetXScaleMult(1.0f / m_TimeScaleMult);
            m_c1Chart2Annot.SetXScaleMult(1.0f / m_TimeScaleMult);

            // Counters incremented once for each series added to chart1 and chart2.
            int iUseLine1 = 0;
            int iUseLine2 = 0;
            int iV2Yaxis = 1; //0:specify chart left axis, else specify right axis in chart2
            // Peak absolute value over the voltage-side series on chart1. It starts at 0 and stays
            // 0 when no point falls inside the zoom window.
            float fMaxYAxis = 0;
            // Every min tracker starts at float.MaxValue and every max tracker at float.MinValue,
            // so the first value seen replaces both. A pair that never receives a value reaches
            // its range helper still inverted, with min above max.
            float fCurrRMSMinYAxis = float.MaxValue;
            float fCurrRMSMaxYAxis = float.MinValue;
            float fRMSMinYAxis = float.MaxValue;
            float fRMSMaxYAxis = float.MinValue;
            float fCurrMinYAxis = float.MaxValue;
            float fCurrMaxYAxis = float.MinValue;
            float fFreqMinYAxis = float.MaxValue;
            float fFreqMaxYAxis = float.MinValue;
            float fTHDMinYAxis = float.MaxValue;
            float fTHDMaxYAxis = float.MinValue;

            // dcLoHiDisc gathers the low and high of the CHARTIDX_TOTAL_KW channel's samples. It
            // is switched off as soon as any active voltage channel (index below
            // CHARTIDX_TOTAL_KW) is met, whatever the ChanOrder position. Its range can therefore
            // stay active only when no voltage series is drawn on chart1.
            DCLoHi dcLoHiDisc = new DCLoHi();
            dcLoHiDisc.active = true;
            dcLoHiDisc.lo = float.MaxValue;
            dcLoHiDisc.hi = float.MinValue;

            // Walks ChanOrder positions 0 to CHARTIDX_TOTAL_KVAR - 1, so series are added in
            // ChanOrder order rather than in index order. The top-chart branches after the
            // VChanActive block run for every iCI, whether or not that voltage channel is active.
            for (int i = 0; i < CHARTIDX_TOTAL_KVAR; i++)
            {
                int iCI = Snapshot.ChanOrder[i];

                if (VChanActive(iCI))
                {
                    float[] fVals = new float[1];
                    double[] fPtVals = new double[1];

                    // Indexes below CHARTIDX_TOTAL_KW are voltage channels, read with the voltage
                    // time stamps. CHARTIDX_TOTAL_KW plots current channel 4 with the current time
                    // stamps, but in the voltage group on the left axis.
                    if (iCI < CHARTIDX_TOTAL_KW)
                    {
                        fVals = m_WD.VoltVals[iCI];
                        fPtVals = m_WD.VPtCt;
                        dcLoHiDisc.active = false; // don't do dc if the chart is showing voltages
                    }
                    else if (iCI == CHARTIDX_TOTAL_KW)
                    {
                        fVals = m_WD.CurrVals[4];
                        fPtVals = m_WD.CPtCt;
                    }

                    // The first pass counts the samples inside the chart1 zoom window, so the
                    // CMPMinMax can be initialised before any value is added.
                    int ivCt = 0;

                    for (int j = 0; j < fPtVals.Length; j++)
                    {
                        float fVal = (float)fPtVals[j];

                        if (fVal >= m_ZoomSetting.zoomstart && fVal <= m_ZoomSetting.zoomend)
                            ivCt++;
                    }

                    CMPMinMax cmp = new CMPMinMax();
                    // The argument is the in-window count divided by 1200 with integer division.
                    // For example, 6000 points give 5, and anything under 1200 gives 0.
                    cmp.Init(ivCt / 1200);

                    for (int j = 0; j < fPtVals.Length; j++)
                    {
                        float fVal = (float)fPtVals[j];

                        if (fVal >= m_ZoomSetting.zoomstart && fVal <= m_ZoomSetting.zoomend)
                        {
                            float currVal = fVals[j];

                            // The window test uses the raw time stamp, while the X value stored is
                            // the scaled one.
                            cmp.Add(currVal, fVal * m_TimeScaleMult);

                            if (iCI == CHARTIDX_TOTAL_KW)
                            {
                                // Only the CHARTIDX_TOTAL_KW channel feeds the DC low/high pair.
                                if (currVal < dcLoHiDisc.lo) dcLoHiDisc.lo = currVal;
                                if (currVal > dcLoHiDisc.hi) dcLoHiDisc.hi = currVal;
                            }

                            // Absolute values let negative peaks count too. Samples of -170 and
                            // 165 leave fMaxYAxis at 170.
                            if (System.Math.Abs(currVal) > fMaxYAxis) fMaxYAxis = System.Math.Abs(currVal);
                        }
                    }

                    cmp.Finish();

                    System.Drawing.Color color = SeriesColorTable[iCI];

                    // The CHARTIDX_TOTAL_KW series borrows the colour in the CHARTIDX_THD slot
                    // instead of its own slot.
                    if (iCI == CHARTIDX_TOTAL_KW)
                        color = SeriesColorTable[CHARTIDX_THD];

                    ChartDataSeries series = new ChartDataSeries();
                    ChartSymbolStyle sstyle = new ChartSymbolStyle();
                    ChartLineStyle lstyle = new ChartLineStyle();

                    sstyle.Shape = SymbolShapeEnum.None;
                    series.SymbolStyle = sstyle;

                    lstyle.Color = color;
                    lstyle.Thickness = lineSize;

                    series.LineStyle = lstyle;
                    // Channel labels are looked up 1-based, so index 0 asks for label 1.
                    series.Label = MainForm.GetVoltChanLabel(iCI + 1);
                    series.Display = SeriesDisplayEnum.Show;

                    series.X.CopyDataIn(cmp.GetTVals());
                    series.Y.CopyDataIn(cmp.GetVals());

                    series.LineStyle.MiterLimit = 0;
                    // Group 0 is the left-axis group; voltage-side waveforms always go there.
                    chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);

                    chart1.ChartArea.AxisY.Text = "Volts";

                    // All three choices show voltage RMS. In the two frequency choices these RMS
                    // series share chart2 with the dashed frequency series added further down.
                    if (cmbTopContent.Text == CHART_RMS || cmbTopContent.Text == CHART_VFREQ_RMS || cmbTopContent.Text == CHART_VFREQDEV_RMS)
                    {
                        float[] fTestRMSCVals = new float[1];
                        float[] fTestRMSCPtCt = new float[1];

                        if (iCI < CHARTIDX_TOTAL_KW)
                        {
                            // Voltage channels use their own RMS row with the voltage RMS time
                            // stamps. The CHARTIDX_TOTAL_KW channel uses RMS current row 4 with
                            // the current RMS time stamps.
                            fTestRMSCVals = m_WD.RMSVVals[iCI];
                            fTestRMSCPtCt = m_WD.RMSVPtCt;
                        }
                        else if (iCI == CHARTIDX_TOTAL_KW)
                        {
                            fTestRMSCVals = m_WD.RMSCVals[4];
                            fTestRMSCPtCt = m_WD.RMSCPtCt;
                        }

                        ivCt = 0;
                        for (int j = 0; j < fTestRMSCPtCt.Length; j++)
                            if (fTestRMSCPtCt[j] * m_TimeScaleMult >= m_TopZoomSetting.zoomstart && fTestRMSCPtCt[j] * m_TimeScaleMult <= m_TopZoomSetting.zoomend)
                                ivCt++;

                        // Top-chart series always call Init with 1, whatever the point count,
                        // unlike the chart1 series, which pass count/1200.
                        CMPMinMax cmpTop = new CMPMinMax();
                        cmpTop.Init(1);

                        for (int j = 0; j < fTestRMSCPtCt.Length; j++)
                        {
                            if (fTestRMSCPtCt[j] >= m_TopZoomSetting.zoomstart && fTestRMSCPtCt[j] <= m_TopZoomSetting.zoomend)
                            {
                                // These extremes are handed to SetRMSChartRange,
                                // SetVFreqRMSChartRange or SetVFreqDevRMSChartRange, depending on
                                // the content.
                                if (fTestRMSCVals[j] > fCurrRMSMaxYAxis) fCurrRMSMaxYAxis = fTestRMSCVals[j];
                                if (fTestRMSCVals[j] < fCurrRMSMinYAxis) fCurrRMSMinYAxis = fTestRMSCVals[j];

                                cmpTop.Add(fTestRMSCVals[j], fTestRMSCPtCt[j] * m_TimeScaleMult);
                            }
                        }

                        cmpTop.Finish();

                        ChartDataSeries seriesTop = new ChartDataSeries();
                        ChartSymbolStyle sstyleTop = new ChartSymbolStyle();
                        ChartLineStyle lstyleTop = new ChartLineStyle();

                        sstyleTop.Shape = SymbolShapeEnum.None;
                        seriesTop.SymbolStyle = sstyleTop;

                        // The colour is chosen again with the same CHARTIDX_THD substitution as
                        // the chart1 series, so both charts draw a channel in matching colours.
                        color = SeriesColorTable[iCI];

                        if (iCI == CHARTIDX_TOTAL_KW)
                            color = SeriesColorTable[CHARTIDX_THD];

                        lstyleTop.Color = color;

                        lstyleTop.Thickness = lineSize;

                        seriesTop.LineStyle = lstyleTop;
                        seriesTop.Label = MainForm.GetVoltChanLabel(iCI + 1);
                        seriesTop.Display = SeriesDisplayEnum.Show;

                        seriesTop.X.CopyDataIn(cmpTop.GetTVals());
                        seriesTop.Y.CopyDataIn(cmpTop.GetVals());

                        seriesTop.LineStyle.MiterLimit = 0;
                        chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(seriesTop);

                        chart2.ChartArea.AxisY.Text = "RMS Volts";
                    }
                    else if (cmbTopContent.Text == CHART_RMS_DEVIATION)
                    {
                        // Only voltage channels get a deviation series; the CHARTIDX_TOTAL_KW
                        // channel adds nothing in this mode.
                        if (iCI < CHARTIDX_TOTAL_KW)
                        {

                            float[] fTestRMSCPtCt = new float[1];

                            fTestRMSCPtCt = m_WD.RMSVPtCt;

                            ivCt = 0;
                            for (int j = 0; j < fTestRMSCPtCt.Length; j++)
                                if (fTestRMSCPtCt[j] >= m_TopZoomSetting.zoomstart && fTestRMSCPtCt[j] <= m_TopZoomSetting.zoomend)
                                    ivCt++;

                            CMPMinMax cmpTop = new CMPMinMax();
                            cmpTop.Init(1);


                            float[] vdVals = new float[1];
                            // Reference value precedence is as follows. It starts at the channel's
                            // nominal. When freqsync is set, the mean of the first two RMS values
                            // replaces it; for example, 119 and 121 give 120, and the channel
                            // needs at least two RMS values for this. A user rated value wins over
                            // both when nominal use is off and the value is not the float.MaxValue
                            // marker.
                            float rated = m_WD.RMSVNominal[iCI];
                            if (m_WD.freqsync)
                            {
                                rated = (m_WD.RMSVVals[iCI][0] + m_WD.RMSVVals[iCI][1]) / 2.0f;
                            }

                            if (!m_VoltDevUseNominal && m_VoltDevRatedValue != float.MaxValue)
                            {
                                rated = m_VoltDevRatedValue;
                            }
                            // vdVals is read with the same index j as RMSVPtCt, so it must have at
                            // least as many entries as there are RMS time stamps.
                            ComputeVoltageDeviation(ref m_WD, iCI, rated, ref vdVals);

                            for (int j = 0; j < fTestRMSCPtCt.Length; j++)
                            {
                                if (fTestRMSCPtCt[j] >= m_TopZoomSetting.zoomstart && fTestRMSCPtCt[j] <= m_TopZoomSetting.zoomend)
                                {
                                    float currVal = vdVals[j];
                                    // With the reference below RMSDEVIATION_MIN, every point
                                    // becomes float.MaxValue, the marker other branches here treat
                                    // as no data. The points are still added to the series but are
                                    // kept out of the deviation range.
                                    if (rated < RMSDEVIATION_MIN)
                                    {
                                        currVal = float.MaxValue;
                                    }
                                    else
                                    {
                                        if (currVal > fRMSMaxYAxis) fRMSMaxYAxis = currVal;
                                        if (currVal < fRMSMinYAxis) fRMSMinYAxis = currVal;
                                    }

                                    cmpTop.Add(currVal, fTestRMSCPtCt[j] * m_TimeScaleMult);
                                }
                            }

                            cmpTop.Finish();

                            ChartDataSeries seriesTop = new ChartDataSeries();
                            ChartSymbolStyle sstyleTop = new ChartSymbolStyle();
                            ChartLineStyle lstyleTop = new ChartLineStyle();

                            sstyleTop.Shape = SymbolShapeEnum.None;
                            seriesTop.SymbolStyle = sstyleTop;

                            color = SeriesColorTable[iCI];

                            if (iCI == CHARTIDX_TOTAL_KW)
                                color = SeriesColorTable[CHARTIDX_THD];

                            lstyleTop.Color = color;

                            lstyleTop.Thickness = lineSize;

                            seriesTop.LineStyle = lstyleTop;
                            // The " %" suffix marks the series as a percentage, matching the "RMS
                            // Deviation %" axis title.
                            seriesTop.Label = MainForm.GetVoltChanLabel(iCI + 1) + " %";
                            seriesTop.Display = SeriesDisplayEnum.Show;

                            seriesTop.X.CopyDataIn(cmpTop.GetTVals());
                            seriesTop.Y.CopyDataIn(cmpTop.GetVals());

                            seriesTop.LineStyle.MiterLimit = 0;
                            chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(seriesTop);

                            chart2.ChartArea.AxisY.Text = "RMS Deviation %";
                        }
                    }
                    else if (cmbTopContent.Text == CHART_THD)
                    {
                        // Only voltage channels are drawn here; current THD series are added in
                        // the current-channel loop and share the same range trackers.
                        if (iCI < CHARTIDX_TOTAL_KW)
                        {
                            float[] fThatVals = new float[1];

                            // THD data is computed on first need and stored into m_WD by ref.
                            // Later calls find THDVPtCt set and reuse it.
                            if (m_WD.THDVPtCt == null)
                            {
                                ProcWaveformDataTHD(ref m_WD);
                            }
                            fThatVals = m_WD.THDVPtCt;

                            ivCt = 0;
                            for (int j = 0; j < fThatVals.Length; j++)
                                if (fThatVals[j] >= m_TopZoomSetting.zoomstart && fThatVals[j] <= m_TopZoomSetting.zoomend)
                                    ivCt++;

                            CMPMinMax cmpTop = new CMPMinMax();
                            cmpTop.Init(1);

                            for (int j = 0; j < fThatVals.Length; j++)
                            {
                                if (fThatVals[j] >= m_TopZoomSetting.zoomstart && fThatVals[j] <= m_TopZoomSetting.zoomend)
                                {
                                    // THDVVals rows are indexed by the THD time stamps, not by the
                                    // raw sample stamps.
                                    float thisVal = m_WD.THDVVals[iCI][j];
                                    if (thisVal > fTHDMaxYAxis)
                                        fTHDMaxYAxis = thisVal;
                                    if (thisVal < fTHDMinYAxis)
                                        fTHDMinYAxis = thisVal;

                                    cmpTop.Add(thisVal, fThatVals[j] * m_TimeScaleMult);
                                }
                            }

                            cmpTop.Finish();

                            ChartDataSeries seriesTop = new ChartDataSeries();
                            ChartSymbolStyle sstyleTop = new ChartSymbolStyle();
                            ChartLineStyle lstyleTop = new ChartLineStyle();

                            sstyleTop.Shape = SymbolShapeEnum.None;
                            seriesTop.SymbolStyle = sstyleTop;

                            color = SeriesColorTable[iCI];

                            lstyleTop.Color = color;

                            lstyleTop.Thickness = lineSize;

                            seriesTop.LineStyle = lstyleTop;
                            seriesTop.Label = MainForm.GetVoltChanLabel(iCI + 1) + " %";
                            seriesTop.Display = SeriesDisplayEnum.Show;

                            seriesTop.X.CopyDataIn(cmpTop.GetTVals());
                            seriesTop.Y.CopyDataIn(cmpTop.GetVals());

                            seriesTop.LineStyle.MiterLimit = 0;
                            chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(seriesTop);

                            chart2.ChartArea.AxisY.Text = "THD %";
                        }
                    }

                    iUseLine1++;
                }

                // Check data is drawn for every ChanOrder index that has a CheckDataVals row,
                // whether or not its voltage channel is active. The continue below also skips the
                // frequency block for that iteration.
                if (cmbTopContent.Text == CHART_CHECK_DATA)
                {
                    if (iCI >= CheckDataVals.Length)
                        continue;

                    ChartDataSeries series = new ChartDataSeries();
                    ChartSymbolStyle sstyle = new ChartSymbolStyle();
                    ChartLineStyle lstyle = new ChartLineStyle();

                    sstyle.Shape = SymbolShapeEnum.None;

                    int pts = 0;

                    for (int j = 0; j < m_WD.VPtCt.Length; j++)
                    {
                        if (m_WD.VPtCt[j] >= m_TopZoomSetting.zoomstart && m_WD.VPtCt[j] <= m_TopZoomSetting.zoomend)
                            pts++;
                    }

                    CMPMinMax cmp = new CMPMinMax();
                    // Unlike the other top-chart series, check data calls Init with count/1200,
                    // the same as the chart1 waveforms, because it is indexed by the raw voltage
                    // time stamps.
                    cmp.Init(pts / 1200);

                    for (int j = 0; j < m_WD.VPtCt.Length; j++)
                    {
                        if (m_WD.VPtCt[j] >= m_TopZoomSetting.zoomstart && m_WD.VPtCt[j] <= m_TopZoomSetting.zoomend)
                        {
                            // CheckDataVals rows must be at least as long as VPtCt, since they
                            // share index j.
                            float val = CheckDataVals[iCI][j];
                            float xval = (float)(m_WD.VPtCt[j] * m_TimeScaleMult);

                            cmp.Add(val, xval);
                        }
                    }

                    cmp.Finish();

                    series.SymbolStyle = sstyle;

                    lstyle.Color = SeriesColorTable[iCI];
                    lstyle.Thickness = lineSize;

                    series.LineStyle = lstyle;
                    series.Label = CheckData.CheckDataLabels[iCI];
                    series.Display = SeriesDisplayEnum.Show;

                    //Plot all Check Data points
                    series.X.CopyDataIn(cmp.GetTVals());
                    series.Y.CopyDataIn(cmp.GetVals());

                    series.LineStyle.MiterLimit = 0;
                    chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);

                    chart2.ChartArea.AxisY.Text = "Volt Diff"; // always volts because kva, etc doesn't exist here

                    iUseLine2++;
                }

                // KVA, KW, KVAR, and PF
                else if (cmbTopContent.Text == CHART_KVA || cmbTopContent.Text == CHART_KW || cmbTopContent.Text == CHART_KVAR || cmbTopContent.Text == CHART_PF)
                {
                    // plotidx selects the row of the per-phase power arrays. It stays -1 when the
                    // channel's phase checkbox is clear, and then no series is added.
                    int plotidx = -1;

                    // A single-phase source only plots at iCI 0, with L1 checked, and reads slot
                    // 3, the same slot the total branch uses for single-phase sources.
                    if (isSingle)
                    {
                        if (iCI == 0 && chkTopL1.Checked)
                            plotidx = 3;
                    }
                    else
                    {
                        if (iCI == 0 && chkTopL1.Checked)
                            plotidx = 0;
                        else if (iCI == 1 && chkTopL2.Checked)
                            plotidx = 1;
                        else if (iCI == 2 && chkTopL3.Checked)
                            plotidx = 2;
                    }

                    if (plotidx >= 0)
                    {
                        float[] vArray;

                        // Any content other than KVA, KW or KVAR reaching this point is CHART_PF,
                        // so the last branch reads PFVals.
                        if (cmbTopContent.Text == CHART_KVA)
                            vArray = m_WD.KVAVals[plotidx];
                        else if (cmbTopContent.Text == CHART_KW)
                            vArray = m_WD.KWVals[plotidx];
                        else if (cmbTopContent.Text == CHART_KVAR)
                            vArray = m_WD.KVARVals[plotidx];
                        else
                            vArray = m_WD.PFVals[plotidx];

                        int ivCt = 0;
                        for (int j = 0; j < m_WD.PowerPtCt.Length; j++)
                            if (m_WD.PowerPtCt[j] >= m_TopZoomSetting.zoomstart && m_WD.PowerPtCt[j] <= m_TopZoomSetting.zoomend)
                                ivCt++;

                        CMPMinMax cmpTop = new CMPMinMax();
                        cmpTop.Init(1);

                        for (int j = 0; j < m_WD.PowerPtCt.Length; j++)
                        {
                            if (m_WD.PowerPtCt[j] >= m_TopZoomSetting.zoomstart && m_WD.PowerPtCt[j] <= m_TopZoomSetting.zoomend)
                            {
                                float currVal = vArray[j];

                                // float.MaxValue marks a missing power value; such points are left
                                // out of both the series and the range.
                                if (currVal != float.MaxValue)
                                {
                                    cmpTop.Add(currVal, m_WD.PowerPtCt[j] * m_TimeScaleMult);

                                    // Per-phase and total power share the
                                    // fCurrMinYAxis/fCurrMaxYAxis pair, which then goes to
                                    // SetChartRange with the matching range set.
                                    if (currVal <= fCurrMinYAxis) fCurrMinYAxis = currVal;
                                    if (currVal >= fCurrMaxYAxis) fCurrMaxYAxis = currVal;
                                }
                            }
                        }

                        cmpTop.Finish();

                        ChartDataSeries seriesTop = new ChartDataSeries();
                        ChartSymbolStyle sstyleTop = new ChartSymbolStyle();
                        ChartLineStyle lstyleTop = new ChartLineStyle();

                        sstyleTop.Shape = SymbolShapeEnum.None;
                        seriesTop.SymbolStyle = sstyleTop;

                        lstyleTop.Color = SeriesColorTable[iCI];
                        lstyleTop.Thickness = lineSize;

                        seriesTop.LineStyle = lstyleTop;

                        // Delta sources use the second group of three labels. For example, plotidx
                        // 1 on a delta source reads PowerSeriesLabels[4].
                        int labIdx = plotidx;
                        if (isDelta)
                            labIdx += 3;

                        seriesTop.Label = PowerSeriesLabels[labIdx] + " " + cmbTopContent.Text;

                        seriesTop.Display = SeriesDisplayEnum.Show;

                        seriesTop.X.CopyDataIn(cmpTop.GetTVals());
                        seriesTop.Y.CopyDataIn(cmpTop.GetVals());

                        seriesTop.LineStyle.MiterLimit = 0;
                        chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(seriesTop);

                        chart2.ChartArea.AxisY.Text = cmbTopContent.Text;

                        iUseLine2++;
                    }
                }
                else 
                { 
                    // Total KVA, KVAR, PF
                    if (cmbTopContent.Text == CHART_TOTAL_KVA
                        || cmbTopContent.Text == CHART_TOTAL_KW
                        || cmbTopContent.Text == CHART_TOTAL_KVAR
                        || cmbTopContent.Text == CHART_TOTAL_PF)
                    {
                        // don't address it more than once, even if we end up looping over all channels in this case
                        if (iCI >= 1)
                            continue;

                        // Single-phase totals come from slot 3 of the per-phase arrays. Other
                        // sources use the dedicated Total arrays.
                        float[] vArray = new float[1];
                        if (isSingle)
                        {
                            if (cmbTopContent.Text == CHART_TOTAL_KVA)
                                vArray = m_WD.KVAVals[3];
                            else if (cmbTopContent.Text == CHART_TOTAL_KW)
                                vArray = m_WD.KWVals[3];
                            else if (cmbTopContent.Text == CHART_TOTAL_KVAR)
                                vArray = m_WD.KVARVals[3];
                            else
                                vArray = m_WD.PFVals[3];
                        }
                        else
                        {
                            if (cmbTopContent.Text == CHART_TOTAL_KVA)
                                vArray = m_WD.TotalKVAVals;
                            else if (cmbTopContent.Text == CHART_TOTAL_KW)
                                vArray = m_WD.TotalKWVals;
                            else if (cmbTopContent.Text == CHART_TOTAL_KVAR)
                                vArray = m_WD.TotalKVARVals;
                            else
                                vArray = m_WD.TotalPFVals;
                        }

                        // The same window filter and float.MaxValue skipping are applied as for
                        // the per-phase power series above.
                        int ivCt = 0;
                        for (int j = 0; j < m_WD.PowerPtCt.Length; j++)
                            if (m_WD.PowerPtCt[j] >= m_TopZoomSetting.zoomstart && m_WD.PowerPtCt[j] <= m_TopZoomSetting.zoomend)
                                ivCt++;

                        CMPMinMax cmpTop = new CMPMinMax();
                        cmpTop.Init(1);

                        for (int j = 0; j < m_WD.PowerPtCt.Length; j++)
                        {
                            if (m_WD.PowerPtCt[j] >= m_TopZoomSetting.zoomstart && m_WD.PowerPtCt[j] <= m_TopZoomSetting.zoomend)
                            {
                                float currVal = vArray[j];

                                if (currVal != float.MaxValue)
                                {
                                    cmpTop.Add(currVal, m_WD.PowerPtCt[j] * m_TimeScaleMult);

                                    if (currVal <= fCurrMinYAxis) fCurrMinYAxis = currVal;
                                    if (currVal >= fCurrMaxYAxis) fCurrMaxYAxis = currVal;
                                }
                            }
                        }

                        cmpTop.Finish();

                        ChartDataSeries seriesTop = new ChartDataSeries();
                        ChartSymbolStyle sstyleTop = new ChartSymbolStyle();
                        ChartLineStyle lstyleTop = new ChartLineStyle();

                        sstyleTop.Shape = SymbolShapeEnum.None;
                        seriesTop.SymbolStyle = sstyleTop;

                        lstyleTop.Color = SeriesColorTable[iCI];
                        lstyleTop.Thickness = lineSize;

                        seriesTop.LineStyle = lstyleTop;

                        // A total series is labelled with just the content name, since there is
                        // only one.
                        seriesTop.Label = cmbTopContent.Text;

                        seriesTop.Display = SeriesDisplayEnum.Show;

                        seriesTop.X.CopyDataIn(cmpTop.GetTVals());
                        seriesTop.Y.CopyDataIn(cmpTop.GetVals());

                        seriesTop.LineStyle.MiterLimit = 0;
                        chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(seriesTop);

                        chart2.ChartArea.AxisY.Text = cmbTopContent.Text;

                        iUseLine2++;
                    }
                }

                // Frequency series are added per phase for the two frequency contents, and m_FCt
                // counts them.
                if (cmbTopContent.Text == CHART_VFREQ_RMS || cmbTopContent.Text == CHART_VFREQDEV_RMS)
                {
                    // Indexes beyond the frequency rows end the iteration, since nothing later in
                    // the loop body applies to them.
                    if (iCI >= m_WD.FreqVals.Length)
                        continue;

                    // With no voltage series, frequency moves to the left axis (group 0).
                    // Otherwise it goes to the right axis (group 1), so it does not share a scale
                    // with RMS volts.
                    if (m_VCt == 0)
                        iV2Yaxis = 0; //if no voltage series, use freq on the left axis

                    // Only indexes 0, 1 and 2 can pass, each gated by its own phase checkbox.
                    if ((iCI == 0 && chkTopL1.Checked) || (iCI == 1 && chkTopL2.Checked) || (iCI == 2 && chkTopL3.Checked))
                    {
                        int ivCt = 0;
                        for (int j = 0; j < m_WD.FreqPtCt[iCI].Length; j++)
                            if (m_WD.FreqPtCt[iCI][j] >= m_TopZoomSetting.zoomstart && m_WD.FreqPtCt[iCI][j] <= m_TopZoomSetting.zoomend)
                                ivCt++;

                        CMPMinMax cmp = new CMPMinMax();
                        cmp.Init(1);

                        bool isDevPlot = (cmbTopContent.Text == CHART_VFREQDEV_RMS);
                        float[] devVals = new float[1];
                        if (isDevPlot)
                        {
                            // Frequency reference precedence is the record's nominal unless the
                            // user turned nominal off and set a value other than the
                            // float.MaxValue marker.
                            float rated = m_WD.VFreqNominal;
                            if (!m_FreqDevUseNominal && m_FreqDevRatedValue != float.MaxValue)
                            {
                                rated = m_FreqDevRatedValue;
                            }
                            // devVals must hold at least as many entries as this phase's frequency
                            // time stamps, since it is read with the same index.
                            ComputeFreqDeviation(ref m_WD, iCI, rated, ref devVals);
                        }

                        for (int j = 0; j < m_WD.FreqPtCt[iCI].Length; j++)
                        {
                            if (m_WD.FreqPtCt[iCI][j] >= m_TopZoomSetting.zoomstart && m_WD.FreqPtCt[iCI][j] <= m_TopZoomSetting.zoomend)
                            {
                                float yval = 0;
                                if (isDevPlot)
                                {
                                    yval = devVals[j];
                                }
                                else
                                {
                                    yval = m_WD.FreqVals[iCI][j];
                                }

                                // Unlike the power branches, float.MaxValue points are still added
                                // to the series here; only the range tracking below skips them.
                                cmp.Add(yval, (float)m_WD.FreqPtCt[iCI][j] * m_TimeScaleMult);

                                if (yval != float.MaxValue)
                                {
                                    if (yval <= fFreqMinYAxis) fFreqMinYAxis = yval;
                                    if (yval >= fFreqMaxYAxis) fFreqMaxYAxis = yval;
                                }
                            }
                        }

                        cmp.Finish();

                        // As with power, delta sources use the second group of three labels.
                        int labIdx = iCI;
                        if (isDelta)
                            labIdx += 3;

                        ChartDataSeries series = new ChartDataSeries();
                        ChartSymbolStyle sstyle = new ChartSymbolStyle();
                        ChartLineStyle lstyle = new ChartLineStyle();

                        sstyle.Shape = SymbolShapeEnum.None;
                        series.SymbolStyle = sstyle;

                        // A separate colour table and a dash pattern set frequency apart from the
                        // solid RMS series on the same chart.
                        lstyle.Color = FreqColorTable[iCI];
                        lstyle.Thickness = lineSize;
                        lstyle.Pattern = LinePatternEnum.Dash;

                        series.LineStyle = lstyle;
                        string label = FreqSeriesLabels[labIdx];
                        if (isDevPlot)
                            label += " %";
                        series.Label = label;
                        series.Display = SeriesDisplayEnum.Show;

                        series.X.CopyDataIn(cmp.GetTVals());
                        series.Y.CopyDataIn(cmp.GetVals());

                        series.LineStyle.MiterLimit = 0;
                        chart2.ChartGroups.ChartGroupsCollection[iV2Yaxis].ChartData.SeriesList.Add(series);

                        string tag = "";
                        if (isDevPlot)
                            tag = "Frequency Dev %";
                        else
                            tag = "Frequency";

                        // The axis title goes on whichever axis the series was placed on.
                        if (iV2Yaxis == 0)
                            chart2.ChartArea.AxisY.Text = tag;
                        else
                            chart2.ChartArea.AxisY2.Text = tag;

                        iUseLine2++;
                        m_FCt++;
                    }
                }
            }

            // Current waveforms go to chart1's right axis (group 1) unless no voltage channel is
            // active, in which case they use the left axis.
            int iD2Yaxis = 1; //0:specify chan left axis, 1:specify chan axis right

            if (m_VCt == 0)
                iD2Yaxis = 0; //if no volt series, use current on the left axis

            float fCurrMaxCurrYAxis = 0;
            float fCurrRMSMinCurrYAxis = float.MaxValue;
            float fCurrRMSMaxCurrYAxis = float.MinValue;

            // dcLoHi gathers the low and high of current channel 3 when DC is enabled. It is
            // handed to SetBottomChartRanges together with dcLoHiDisc.
            DCLoHi dcLoHi = new DCLoHi();
            dcLoHi.active = true;
            dcLoHi.lo = float.MaxValue;
            dcLoHi.hi = float.MinValue;

            // Current channels are fixed at six, indexed 0 to 5, each gated by CChanActive.
            for (int i = 0; i < 6; i++)
            {
                if (CChanActive(i))
                {

                    int ivCt2 = 0;
                    for (int j = 0; j < m_WD.CPtCt.Length; j++)
                        if (m_WD.CPtCt[j] >= m_ZoomSetting.zoomstart && m_WD.CPtCt[j] <= m_ZoomSetting.zoomend)
                            ivCt2++;

                    CMPMinMax cmp = new CMPMinMax();
                    // As with the voltage waveforms, Init gets the in-window count divided by
                    // 1200.
                    cmp.Init(ivCt2 / 1200);

                    for (int j = 0; j < m_WD.CPtCt.Length; j++)
                    {
                        float fPtVal = (float)m_WD.CPtCt[j];

                        if (fPtVal >= m_ZoomSetting.zoomstart && fPtVal <= m_ZoomSetting.zoomend)
                        {
                            cmp.Add(m_WD.CurrVals[i][j], fPtVal * m_TimeScaleMult);


                            // Any in-window point from another channel, or from channel 3 when DC
                            // is off, switches dcLoHi off, and nothing switches it back on. The DC
                            // range therefore survives only when channel 3 with DC enabled is the
                            // only current channel with points in the window.
                            if (m_DCAEnable && i == 3)
                            {
                                float val = m_WD.CurrVals[i][j];
                                if (val < dcLoHi.lo) dcLoHi.lo = val;
                                if (val > dcLoHi.hi) dcLoHi.hi = val;
                            }
                            else
                            {
                                dcLoHi.active = false; // don't do dc if the chart is showing another current channel
                            }

                            // Peak absolute current over all drawn current channels, used for the
                            // amps axis range.
                            if (System.Math.Abs(m_WD.CurrVals[i][j]) > fCurrMaxCurrYAxis) fCurrMaxCurrYAxis = System.Math.Abs(m_WD.CurrVals[i][j]);
                        }
                    }

                    cmp.Finish();

                    ChartDataSeries series = new ChartDataSeries();
                    ChartSymbolStyle sstyle = new ChartSymbolStyle();
                    ChartLineStyle lstyle = new ChartLineStyle();

                    sstyle.Shape = SymbolShapeEnum.None;
                    series.SymbolStyle = sstyle;

                    // Current colours start at the CHARTIDX_TOTAL_KW slot, so channel i uses slot
                    // i + CHARTIDX_TOTAL_KW.
                    lstyle.Color = SeriesColorTable[i + CHARTIDX_TOTAL_KW];

                    lstyle.Thickness = lineSize;

                    series.LineStyle = lstyle;
                    // Channel 3 is relabelled as DC current when DC is enabled. Other channels use
                    // their 1-based label.
                    if (m_DCAEnable && i == 3)
                    {
                        series.Label = "DC Current";
                    }
                    else
                    {
                        series.Label = MainForm.GetCurrChanLabel(i + 1);
                    }
                    series.Display = SeriesDisplayEnum.Show;

                    series.X.CopyDataIn(cmp.GetTVals());
                    series.Y.CopyDataIn(cmp.GetVals());

                    series.LineStyle.MiterLimit = 0;
                    chart1.ChartGroups.ChartGroupsCollection[iD2Yaxis].ChartData.SeriesList.Add(series);


                    if (iD2Yaxis == 0) chart1.ChartArea.AxisY.Text = "Amps";
                    else chart1.ChartArea.AxisY2.Text = "Amps";

                    // RMS current is drawn only for plain CHART_RMS, not for the two frequency
                    // contents, where the right axis carries frequency.
                    if (cmbTopContent.Text == CHART_RMS)
                    {
                        ivCt2 = 0;
                        for (int j = 0; j < m_WD.RMSCPtCt.Length; j++)
                            if (m_WD.RMSCPtCt[j] >= m_TopZoomSetting.zoomstart && m_WD.RMSCPtCt[j] <= m_TopZoomSetting.zoomend)
                                ivCt2++;

                        CMPMinMax cmpTop = new CMPMinMax();
                        cmpTop.Init(1);

                        for (int j = 0; j < m_WD.RMSCPtCt.Length; j++)
                        {
                            if (m_WD.RMSCPtCt[j] >= m_TopZoomSetting.zoomstart && m_WD.RMSCPtCt[j] <= m_TopZoomSetting.zoomend)
                            {
                                float val = m_WD.RMSCVals[i][j];

                                // float.MaxValue marks a missing RMS value; such points are left
                                // out of both the series and the range.
                                if (val != float.MaxValue)
                                {
                                    cmpTop.Add(val, m_WD.RMSCPtCt[j] * m_TimeScaleMult);

                                    if (val > fCurrRMSMaxCurrYAxis) fCurrRMSMaxCurrYAxis = val;
                                    if (val < fCurrRMSMinCurrYAxis) fCurrRMSMinCurrYAxis = val;
                                }
                            }
                        }

                        cmpTop.Finish();

                        series = new ChartDataSeries();
                        sstyle = new ChartSymbolStyle();
                        lstyle = new ChartLineStyle();

                        sstyle.Shape = SymbolShapeEnum.None;
                        series.SymbolStyle = sstyle;

                        lstyle.Color = SeriesColorTable[i + CHARTIDX_TOTAL_KW];
                        lstyle.Thickness = lineSize;

                        series.LineStyle = lstyle;
                        if (m_DCAEnable && i == 3)
                        {
                            series.Label = "DC Current";
                        }
                        else
                        {
                            series.Label = MainForm.GetCurrChanLabel(i + 1);
                        }
                        series.Display = SeriesDisplayEnum.Show;

                        series.X.CopyDataIn(cmpTop.GetTVals());
                        series.Y.CopyDataIn(cmpTop.GetVals());
                        series.LineStyle.MiterLimit = 0;
                        // The same axis choice as the chart1 currents is used, so RMS amps sit on
                        // the right axis when voltage RMS is on the left.
                        chart2.ChartGroups.ChartGroupsCollection[iD2Yaxis].ChartData.SeriesList.Add(series);

                        if (iD2Yaxis == 0) chart2.ChartArea.AxisY.Text = "RMS Amps";
                        else chart2.ChartArea.AxisY2.Text = "RMS Amps";
                    }
                    else if (cmbTopContent.Text == CHART_THD)
                    {
                        // Only current channels 0 to 4 get THD series; channel 5 is skipped.
                        if (i < 5)
                        {
                            float[] fThatVals = new float[1];
                            if (m_WD.THDVPtCt == null)
                            {
                                ProcWaveformDataTHD(ref m_WD);
                            }
                            // Current THD values are read against the voltage THD time stamps, so
                            // THDCVals rows must be at least as long as THDVPtCt.
                            fThatVals = m_WD.THDVPtCt;

                            ivCt2 = 0;
                            for (int j = 0; j < fThatVals.Length; j++)
                                if (fThatVals[j] >= m_TopZoomSetting.zoomstart && fThatVals[j] <= m_TopZoomSetting.zoomend)
                                    ivCt2++;

                            CMPMinMax cmpTop = new CMPMinMax();
                            cmpTop.Init(1);

                            for (int j = 0; j < fThatVals.Length; j++)
                            {
                                if (fThatVals[j] >= m_TopZoomSetting.zoomstart && fThatVals[j] <= m_TopZoomSetting.zoomend)
                                {
                                    float thisVal = m_WD.THDCVals[i][j];
                                    if (thisVal > fTHDMaxYAxis)
                                        fTHDMaxYAxis = thisVal;
                                    if (thisVal < fTHDMinYAxis)
                                        fTHDMinYAxis = thisVal;

                                    cmpTop.Add(thisVal, fThatVals[j] * m_TimeScaleMult);
                                }
                            }

                            cmpTop.Finish();

                            ChartDataSeries seriesTop = new ChartDataSeries();
                            ChartSymbolStyle sstyleTop = new ChartSymbolStyle();
                            ChartLineStyle lstyleTop = new ChartLineStyle();

                            sstyleTop.Shape = SymbolShapeEnum.None;
                            seriesTop.SymbolStyle = sstyleTop;

                            lstyleTop.Color = SeriesColorTable[i + CHARTIDX_TOTAL_KW];
                            lstyleTop.Thickness = lineSize;

                            seriesTop.LineStyle = lstyleTop;
                            seriesTop.Label = MainForm.GetCurrChanLabel(i + 1) + " %";
                            seriesTop.Display = SeriesDisplayEnum.Show;

                            seriesTop.X.CopyDataIn(cmpTop.GetTVals());
                            seriesTop.Y.CopyDataIn(cmpTop.GetVals());

                            seriesTop.LineStyle.MiterLimit = 0;
                            // Current THD uses group 0 and the same min/max pair as voltage THD,
                            // so all THD series share one left axis and range.
                            chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(seriesTop);

                            chart2.ChartArea.AxisY.Text = "THD %";
                        }
                    }

                    iUseLine1++;
                    m_CCt++;
                }
            }

            // A zoomend of float.MaxValue means the window is unzoomed, and the full span from
            // -prebuff to the last voltage time stamp is shown. For example, prebuff 100 and last
            // stamp 900 in seconds mode give -0.1 to 0.9.
            if (m_ZoomSetting.zoomend == float.MaxValue)
            {
                chart1.ChartArea.AxisX.SetMinMax(-m_WD.prebuff * m_TimeScaleMult, m_WD.VPtCt[m_WD.VPtCt.Length - 1] * m_TimeScaleMult);
            }
            else
            {
                chart1.ChartArea.AxisX.SetMinMax(m_ZoomSetting.zoomstart * m_TimeScaleMult, m_ZoomSetting.zoomend * m_TimeScaleMult);
            }


            // Unzoomed, chart2 ends at the last voltage stamp for check data and at the last
            // voltage RMS stamp for every other content.
            if (m_TopZoomSetting.zoomend == float.MaxValue)
            {
                chart2.ChartArea.AxisX.Min = -m_WD.prebuff * m_TimeScaleMult;

                float max_for_x = 0;

                if (cmbTopContent.Text == CHART_CHECK_DATA)
                {
                    max_for_x = (float)m_WD.VPtCt[m_WD.VPtCt.Length - 1];
                }
                else
                {
                    max_for_x = m_WD.RMSVPtCt[m_WD.RMSVPtCt.Length - 1];
                }

                chart2.ChartArea.AxisX.Max = max_for_x * m_TimeScaleMult;
            }
            else
            {
                chart2.ChartArea.AxisX.SetMinMax(m_TopZoomSetting.zoomstart * m_TimeScaleMult, m_TopZoomSetting.zoomend * m_TimeScaleMult);
            }

            // The menus are rebuilt from the counts gathered in this pass.
            SetupBottomYAxisMenus(m_VCt, m_CCt);
            SetupTopYAxisMenus(m_VCt, m_CCt);

            // Both DC trackers are passed along with the peak values. Whether their ranges apply
            // depends on the active flags set during the loops.
            SetBottomChartRanges(chart1, m_VCt, m_CCt, fMaxYAxis, fCurrMaxCurrYAxis, dcLoHiDisc, dcLoHi);

            // The Y range helper is chosen by content. A content text not listed here leaves
            // chart2's Y range unchanged.
            if (cmbTopContent.Text == CHART_RMS)
            {
                SetRMSChartRange(chart2, m_VCt, m_CCt, fCurrRMSMinYAxis, fCurrRMSMaxYAxis, fCurrRMSMinCurrYAxis, fCurrRMSMaxCurrYAxis);
            }
            else if (cmbTopContent.Text == CHART_VFREQ_RMS)
            {
                SetVFreqRMSChartRange(chart2, m_VCt, fCurrRMSMinYAxis, fCurrRMSMaxYAxis, fFreqMinYAxis, fFreqMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_VFREQDEV_RMS)
            {
                SetVFreqDevRMSChartRange(chart2, m_VCt, fCurrRMSMinYAxis, fCurrRMSMaxYAxis, fFreqMinYAxis, fFreqMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_CHECK_DATA)
            {
                SetCheckDataChartRange(chart2, m_CheckDataRanges);
            }
            else if (cmbTopContent.Text == CHART_RMS_DEVIATION)
            {
                SetChartRange(chart2, m_RMSDevRanges, fRMSMinYAxis, fRMSMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_KVA)
            {
                SetChartRange(chart2, m_KVARanges, fCurrMinYAxis, fCurrMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_KW)
            {
                SetChartRange(chart2, m_KWRanges, fCurrMinYAxis, fCurrMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_KVAR)
            {
                SetChartRange(chart2, m_KVARRanges, fCurrMinYAxis, fCurrMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_PF)
            {
                SetChartRange(chart2, m_PFRanges, fCurrMinYAxis, fCurrMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_TOTAL_KVA)
            {
                SetChartRange(chart2, m_TotalKVARanges, fCurrMinYAxis, fCurrMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_TOTAL_KW)
            {
                SetChartRange(chart2, m_TotalKWRanges, fCurrMinYAxis, fCurrMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_TOTAL_KVAR)
            {
                SetChartRange(chart2, m_TotalKVARRanges, fCurrMinYAxis, fCurrMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_TOTAL_PF)
            {
                SetChartRange(chart2, m_TotalPFRanges, fCurrMinYAxis, fCurrMaxYAxis);
            }
            else if (cmbTopContent.Text == CHART_THD)
            {
                SetChartRange(chart2, m_THDRanges, fTHDMinYAxis, fTHDMaxYAxis);
            }


            // Major units are worked out only after every range and X limit above has been set.
            Utils.CalcYMajorUnit(chart1, chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(chart1, chart1.ChartArea.AxisY2);
            Utils.CalcYMajorUnit(chart2, chart2.ChartArea.AxisY);
            Utils.CalcYMajorUnit(chart2, chart2.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(chart1, chart1.ChartArea.AxisX);
            Utils.CalcXMajorUnit(chart2, chart2.ChartArea.AxisX);

            // Ends the batched updates begun at the top, then Update redraws both charts at once.
            chart1.EndUpdate();
            chart2.EndUpdate();
            chart1.Update();
            chart2.Update();
        }

    }



}
