/*
 * Builds a table of one chart's visible data and hands it to ExportStatusDialog to write.
 * butExport_Click picks the chart, asking when there are several, and checks that the chart kind
 * has enough channels enabled. It then gets a destination that does not end in .xls, deletes any
 * file already there and calls ExportWSCustomData. That method branches on the chart's content
 * string and builds a header list plus one row of doubles per point whose time lies between the
 * chart's zoom start and end. Cells without data keep double.MaxValue. All of it reads shared form
 * state (m_WD, m_ChartInfo, m_TimeScaleMult), and the click handler sets m_DestFile before the
 * export reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using static SiteAnalyzer.MainForm;
namespace SiteAnalyzer
{
    public partial class WaveformsNewChart : Form
    {
        /// <summary>
        /// Row ceiling for any destination not ending in .csv; ExportWSCustomData refuses to export
        /// when the collected row count is above it.
        /// </summary>
        const int MAX_XLS_LINES = 65532;

        /// <summary>
        /// Collects the rows of chart chidx and writes them to m_DestFile. Every table starts with
        /// a time column, and the columns after it depend on chartdef.content, with only the
        /// channels flagged in vchans, cchans or powchans written. Each row array holds exactly as
        /// many entries as header fields were added, and rows span the points inside zoomsetting.
        /// </summary>
        void ExportWSCustomData(int chidx)  //WS - Waveform Snapshot
        {
            // ExportFile takes an array of row lists; only element 0 is filled here.
            var XLSData = new List<ExportStatusDialog.XLSListEntry>[1];
            XLSData[0] = new List<ExportStatusDialog.XLSListEntry>();

             List<string> CSVFields = new List<string>();
            // singlephase limits the power charts to one column and swaps totals for array 3;
            // deltaphase moves the label lookups to the second group of three.
            bool singlephase = (m_PowerSource == SitePanel.PowerSourceType.SINGLE);
            bool deltaphase = (m_PowerSource == SitePanel.PowerSourceType.DELTA);
            // Decimal places the dialog uses for the time column; only the wave-shape branch
            // raises it to 5, and only when times are shown in seconds.
            int TimePrec = 3;
            string strTime = "Time(ms)";
            // A multiplier below 0.9 switches the header to seconds. Every exported time is its
            // point value times m_TimeScaleMult, so with 0.001 a point at 250 is written as 0.25.
            if (m_TimeScaleMult < 0.9f)
                strTime = "Time(secs)";

            // Raw waveform branch: one row per voltage sample, with voltage and current samples
            // read at the same position.
            if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_WAVE_SHAPE)
            {
                //Add header lines
                CSVFields.Add(strTime);

                if (m_TimeScaleMult < 0.9f)
                    TimePrec = 5;

                int tot_fields = 0;
                // Voltage columns follow the order in SwellSnapshot.ChanOrder, not index order,
                // and channel 10 appears only while DC voltage is enabled. The row loop below
                // repeats exactly these tests so the values line up with the header.
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.vchans.Length; j++)
                {
                    int chno = SwellSnapshot.ChanOrder[j];
                    if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                        continue;
                    if (chno == 10 && !(bool)m_WD.dcvenable)
                        continue;
                    CSVFields.Add(GetVoltChanLabel(chno + 1));
                    ++tot_fields;
                }
                // Current channel 4 is dropped while DC voltage is enabled, and channel 3 is
                // titled DCA while DC current is enabled.
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.cchans.Length; j++)
                {
                    if (!m_ChartInfo[chidx].chartdef.cchans[j])
                        continue;
                    if (j == 4 && (bool)m_WD.dcvenable)
                        continue;
                    if (j == 3 && (bool)m_WD.dcaenable)
                        CSVFields.Add("DCA");
                    else
                        CSVFields.Add(GetCurrChanLabel(j + 1));
                    ++tot_fields;
                }

                int vidx;
                // Finds the first voltage sample at or after the zoom start.
                for (vidx = 0; ; vidx++)
                {
                    if ((m_WD.VPtCt)[vidx] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }

                int cidx;
                // cidx starts equal to vidx and both advance once per row, so current samples are
                // read at the same position as voltage samples.
                for (cidx = vidx; vidx < m_WD.VPtCt.Length; )
                {
                    if ((m_WD.VPtCt)[vidx] > m_ChartInfo[chidx].zoomsetting.zoomend)
                        break;

                    //Add the data.
                    ExportStatusDialog.XLSListEntry xcurr = new ExportStatusDialog.XLSListEntry();
                    // One slot for time plus one per header column counted in tot_fields.
                    xcurr.vals = new double[tot_fields + 1];

                    int j = 0;
                    xcurr.vals[j] = (m_WD.VPtCt)[vidx] * m_TimeScaleMult;
                    ++j;
                    for (int k = 0; k < m_ChartInfo[chidx].chartdef.vchans.Length; k++)
                    {
                        int chno = SwellSnapshot.ChanOrder[k];
                        if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                            continue;
                        if (chno == 10 && !(bool)m_WD.dcvenable)
                            continue;
                        // The DC voltage column is read from current array 4 at cidx, which is why
                        // current channel 4 is left out of the current loop while DC voltage is
                        // enabled.
                        if (chno == 10)
                            xcurr.vals[j] = (m_WD.CurrVals[4])[cidx];
                        else
                            xcurr.vals[j] = (m_WD.VoltVals[chno])[vidx];
                        ++j;
                    }
                    // vidx moves on before the current loop, which reads through cidx and so is
                    // unaffected.
                    ++vidx;
                    for (int k = 0; k < m_ChartInfo[chidx].chartdef.cchans.Length; k++)
                    {
                        if (!m_ChartInfo[chidx].chartdef.cchans[k])
                            continue;
                        if (k == 4 && (bool)m_WD.dcvenable)
                            continue;
                        xcurr.vals[j] = (m_WD.CurrVals[k])[cidx];
                        ++j;
                    }
                    ++cidx;

                    XLSData[0].Add(xcurr);

                    // Ends at the last voltage sample even when the zoom end was not reached.
                    if (vidx >= m_WD.VPtCt.Length)
                        break;
                }
            }
            else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_VFREQ_RMS ||
                 m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_VFREQDEV_RMS)
            {
                //Add header lines
                bool frdev = (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_VFREQDEV_RMS);
                // Layout: an optional time column shared by the RMS voltages, then a time and
                // value pair for each enabled phase, since frequency points carry their own
                // timestamps. For example, two voltages with phases 0 and 2 enabled give 1 + 2 + 2
                // + 2 = 7 fields.
                int fieldct = 0;
                int vct = 0;
                // The loop stops one short of vchans.Length, so the channel ChanOrder lists last
                // is not exported in this chart kind; the time column is added only before the
                // first enabled voltage.
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.vchans.Length - 1; j++)
                {
                    int chno = SwellSnapshot.ChanOrder[j];
                    if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                        continue;
                    if (vct == 0)
                    {
                        CSVFields.Add(strTime);
                        ++fieldct;
                    }
                    CSVFields.Add(GetVoltChanLabel(chno + 1));
                    ++fieldct;
                    ++vct;
                }
                int freqoffset = 0;

                // Delta sources use the second group of three labels, so phase j takes label 3 +
                // j.
                if (deltaphase)
                    freqoffset += 3;

                for (int j = 0; j < 3; j++)
                {
                    if (!m_ChartInfo[chidx].chartdef.powchans[j])
                        continue;
                    CSVFields.Add(strTime);
                    ++fieldct;
                    if (frdev)
                        CSVFields.Add(SwellSnapshot.FreqDevSeriesLabels[freqoffset + j]);
                    else
                        CSVFields.Add(SwellSnapshot.FreqSeriesLabels[freqoffset + j]);
                    ++fieldct;
                }

                int refidx;
                // First RMS voltage point at or after the zoom start.
                for (refidx = 0; ; refidx++)
                {
                    if ((m_WD.RMSVPtCt)[refidx] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }

                // One read position per phase; disabled phases stay at 0 and are never read.
                int[] freqidx = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    if (!m_ChartInfo[chidx].chartdef.powchans[i])
                        continue;
                    // For each enabled phase, skips float.MaxValue markers and points before the
                    // zoom start, and stops at the last index if none qualify.
                    for (freqidx[i] = 0; ; freqidx[i]++)
                    {
                        if (((m_WD.FreqPtCt)[i][freqidx[i]] != float.MaxValue && (m_WD.FreqPtCt)[i][freqidx[i]] >= m_ChartInfo[chidx].zoomsetting.zoomstart) ||
                            freqidx[i] >= m_WD.FreqPtCt[i].Length - 1)
                            break;
                    }
                }

                //Compute the frequency deviations.
                var freqdevvals = new float[3][];
                //Choose the frequency to check against
                float cmpfreq = m_WD.VFreqNominal;
                // The nominal frequency is the reference unless the chart asks not to use nominal
                // and holds a rated value, float.MaxValue meaning none is set.
                if (!m_ChartInfo[chidx].chartdef.devusenominal &&
                    m_ChartInfo[chidx].chartdef.ratedval != float.MaxValue)
                    cmpfreq = m_ChartInfo[chidx].chartdef.ratedval;

                // Deviation arrays are computed for all three phases, enabled or not, and are
                // indexed in step with FreqPtCt.
                for (int i = 0; i < 3; i++)
                {
                    SwellSnapshot.ComputeFreqDeviation(ref m_WD, i, cmpfreq, ref freqdevvals[i]);
                }

                // With no voltage columns the RMS side counts as finished from the start, so only
                // the frequency phases drive the rows.
                bool done = vct == 0;
                bool[] powend = new bool[3];
                // A disabled phase is marked finished at once so it never holds the loop open.
                powend[0] = !m_ChartInfo[chidx].chartdef.powchans[0];
                powend[1] = !m_ChartInfo[chidx].chartdef.powchans[1];
                powend[2] = !m_ChartInfo[chidx].chartdef.powchans[2];

                // Each pass joins the next RMS point with the next point of each enabled phase,
                // and the streams advance independently. A stream that runs out leaves its cells
                // at double.MaxValue while the others go on. The loop ends once the RMS side and
                // all three phases are finished.
                while (true)
                {
                    var xcurr = new ExportStatusDialog.XLSListEntry();
                    // Every cell starts as double.MaxValue, so any column not written on this pass
                    // keeps that value.
                    xcurr.vals = new double[fieldct];
                    for (int i = 0; i < fieldct; i++)
                    {
                        xcurr.vals[i] = double.MaxValue;
                    }

                    // The RMS side finishes at the end of its array or once a point passes the
                    // zoom end.
                    if (refidx >= m_WD.RMSVPtCt.Length || m_WD.RMSVPtCt[refidx] > m_ChartInfo[chidx].zoomsetting.zoomend)
                        done = true;

                    int j = 0;
                    if (!done)
                        xcurr.vals[j] = m_WD.RMSVPtCt[refidx] * m_TimeScaleMult;
                    // The time slot is stepped over only when a time column exists, matching the
                    // header.
                    if (vct > 0)
                        ++j;
                    for (int k = 0; k < m_ChartInfo[chidx].chartdef.vchans.Length - 1; k++)
                    {
                        int chno = SwellSnapshot.ChanOrder[k];
                        if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                            continue;
                        // Voltage slots are still stepped over after the RMS side finishes, so the
                        // phase pairs keep their column positions.
                        if (!done)
                            xcurr.vals[j] = (m_WD.RMSVVals[chno])[refidx];
                        ++j;
                    }

                    if (!done)
                        ++refidx;

                    for (int k = 0; k < 3; k++)
                    {
                        bool prevmatch = false;
                        // A phase finishes past its array or the zoom end. A point whose time
                        // equals the previous point's time is flagged, and its pair is left empty
                        // instead of being written as a new entry.
                        if (!powend[k])
                        {
                            if (freqidx[k] >= (m_WD.FreqPtCt[k]).Length || (m_WD.FreqPtCt)[k][freqidx[k]] > m_ChartInfo[chidx].zoomsetting.zoomend)
                                powend[k] = true;
                            else
                            if (freqidx[k] > 0 && (m_WD.FreqPtCt)[k][freqidx[k]] == (m_WD.FreqPtCt)[k][freqidx[k] - 1])
                                prevmatch = true;
                        }

                        // Each enabled phase always steps over its two columns, even when they are
                        // left empty.
                        if (m_ChartInfo[chidx].chartdef.powchans[k])
                        {
                            if (!powend[k] && !prevmatch)
                                xcurr.vals[j] = (m_WD.FreqPtCt)[k][freqidx[k]] * m_TimeScaleMult;
                            ++j;

                            if (!powend[k] && !prevmatch)
                            {
                                if (frdev)
                                    xcurr.vals[j] = freqdevvals[k][freqidx[k]];
                                else
                                    xcurr.vals[j] = (m_WD.FreqVals)[k][freqidx[k]];
                            }
                            ++j;

                            // Moves past the current frequency point once it has been written or
                            // skipped.
                            if (!powend[k])
                                ++freqidx[k];
                        }
                        // After a repeated time, moves forward until the time differs from the one
                        // before and is not a float.MaxValue marker, so the next row gets a fresh
                        // point.
                        if (prevmatch)
                        {
                            for (; freqidx[k] < (m_WD.FreqPtCt)[k].Length; freqidx[k] += 1)
                            {
                                if (freqidx[k] >= (m_WD.FreqPtCt)[k].Length)
                                    break;
                                if ((m_WD.FreqPtCt)[k][freqidx[k]] != (m_WD.FreqPtCt)[k][freqidx[k] - 1] &&
                                    (m_WD.FreqPtCt)[k][freqidx[k]] != float.MaxValue)
                                    break;
                            }
                        }
                    }
                    // The row built on the pass that finds every stream finished is discarded.
                    if (done && powend[0] && powend[1] && powend[2])
                        break;
                    XLSData[0].Add(xcurr);
                }
            }
            else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_RMS)
            {
                //Add header lines
                int vct = 0;
                // RMS branch: voltages use the RMS voltage time base (RMSVPtCt), while DC voltage
                // and currents use the RMS current time base (RMSCPtCt), each with its own index.
                int tot_fields = 0;

                // As in the frequency chart, the last ChanOrder position is excluded; DC voltage,
                // index 10, is written among the current-based columns instead.
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.vchans.Length - 1; j++)
                {
                    int chno = SwellSnapshot.ChanOrder[j];
                    if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                        continue;
                    if (vct == 0)
                    {
                        CSVFields.Add(strTime);
                        ++tot_fields;
                    }
                    CSVFields.Add(GetVoltChanLabel(chno + 1));
                    ++tot_fields;
                    ++vct;
                }
                int cct = 0;
                // cct feeds only the test that follows; the header loop below increments it again.
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.cchans.Length; j++)
                {
                    if (m_ChartInfo[chidx].chartdef.cchans[j])
                        ++cct;
                }

                bool extendarr = false;
                // A second time column for the current time base is added when there are no
                // voltage columns, or when half-cycle RMS data has DC voltage or current columns;
                // otherwise currents share the voltage time column. For example, three voltages,
                // half-cycle RMS and two currents give time, three voltages, time, two currents,
                // which is 7 fields.
                if (vct == 0 || (vct > 0 && m_WD.ishalfcyclerms &&
                     (m_ChartInfo[chidx].chartdef.vchans[10] || cct > 0)))
                {
                    extendarr = true;
                    CSVFields.Add(strTime);
                    ++tot_fields;
                }
                if (m_ChartInfo[chidx].chartdef.vchans[10])
                {
                    CSVFields.Add(GetVoltChanLabel(10 + 1));
                    ++tot_fields;
                }
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.cchans.Length; j++)
                {
                    if (!m_ChartInfo[chidx].chartdef.cchans[j])
                        continue;
                    CSVFields.Add(GetCurrChanLabel(j + 1));
                    ++tot_fields;
                    ++cct;
                }

                // First RMS voltage point at or after the zoom start.
                int refidx;
                for (refidx = 0; ; refidx++)
                {
                    if ((m_WD.RMSVPtCt)[refidx] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }

                // First RMS current point at or after the zoom start; this index advances
                // separately from refidx.
                int refidx2;
                for (refidx2 = 0; ; refidx2++)
                {
                    if ((m_WD.RMSCPtCt)[refidx2] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }

                while (true)
                {
                    // With voltage columns, rows continue while the voltage index is in range;
                    // without them, every pass goes on to the current-based checks.
                    if (!(vct > 0) || refidx < m_WD.RMSVPtCt.Length && (m_WD.RMSVPtCt)[refidx] <= m_ChartInfo[chidx].zoomsetting.zoomend)
                    {
                        var xcurr = new ExportStatusDialog.XLSListEntry();
                        xcurr.vals = new double[tot_fields];
                        for (int i = 0; i < tot_fields; i++)
                        {
                            xcurr.vals[i] = double.MaxValue;
                        }
                        int j = 0;

                        if (vct > 0)
                        {
                            if (refidx >= m_WD.RMSVPtCt.Length || (m_WD.RMSVPtCt)[refidx] > m_ChartInfo[chidx].zoomsetting.zoomend)
                                break;
                            xcurr.vals[j] = (m_WD.RMSVPtCt)[refidx] * m_TimeScaleMult;
                            ++j;

                            for (int k = 0; k < m_ChartInfo[chidx].chartdef.vchans.Length - 1; k++)
                            {
                                int chno = SwellSnapshot.ChanOrder[k];
                                if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                                    continue;
                                xcurr.vals[j] = (m_WD.RMSVVals[chno])[refidx];
                                ++j;
                            }
                            ++refidx;
                        }
                        else if (refidx2 >= m_WD.RMSCPtCt.Length || (m_WD.RMSCPtCt)[refidx2] >= m_ChartInfo[chidx].zoomsetting.zoomend)
                            break;

                        // When voltage rows outlast the current points, the current cells stay at
                        // double.MaxValue and the rows are still added.
                        if (refidx2 < m_WD.RMSCPtCt.Length && (m_WD.RMSCPtCt)[refidx2] < m_ChartInfo[chidx].zoomsetting.zoomend)
                        {
                            if (extendarr)
                            {
                                xcurr.vals[j] = (m_WD.RMSCPtCt)[refidx2] * m_TimeScaleMult;
                                ++j;
                            }
                            // When vchans[10] is set, DC voltage comes from current RMS array 4 on
                            // the current time base. Its header column is added ahead of the
                            // current channel columns.
                            if (m_ChartInfo[chidx].chartdef.vchans[10])
                            {
                                xcurr.vals[j] = (m_WD.RMSCVals[4])[refidx2];
                                ++j;
                            }

                            for (int k = 0; k < m_ChartInfo[chidx].chartdef.cchans.Length; k++)
                            {
                                if (!m_ChartInfo[chidx].chartdef.cchans[k])
                                    continue;
                                xcurr.vals[j] = (m_WD.RMSCVals[k])[refidx2];
                                ++j;
                            }
                        }
                        // refidx2 advances once per row, so the nth voltage row is paired with the
                        // nth current point from the zoom start.
                        ++refidx2;

                        XLSData[0].Add(xcurr);
                    }
                    else
                        break;
                }
            }
            else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_THD)
            {
                //Add header lines
                int tot_fields = 0;
                int vct = 0;
                // THD branch: one time column from THDVPtCt, with voltage and current THD values
                // both read at that same index.
                CSVFields.Add(strTime);
                ++tot_fields;
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.vchans.Length - 1; j++)
                {
                    int chno = SwellSnapshot.ChanOrder[j];
                    if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                        continue;
                    CSVFields.Add(GetVoltChanLabel(chno + 1));
                    ++tot_fields;
                    ++vct;
                }
                int cct = 0;

                for (int j = 0; j < m_ChartInfo[chidx].chartdef.cchans.Length; j++)
                {
                    if (m_ChartInfo[chidx].chartdef.cchans[j])
                        ++cct;
                }
                // cct is incremented again on top of the count above; it is only tested for being
                // above zero.
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.cchans.Length; j++)
                {
                    if (!m_ChartInfo[chidx].chartdef.cchans[j])
                        continue;
                    CSVFields.Add(GetCurrChanLabel(j + 1));
                    ++tot_fields;
                    ++cct;
                }

                int refidx;
                for (refidx = 0; ; refidx++)
                {
                    if ((m_WD.THDVPtCt)[refidx] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }

                while (true)
                {
                    var xcurr = new ExportStatusDialog.XLSListEntry();
                    xcurr.vals = new double[tot_fields];
                    for (int i = 0; i < tot_fields; i++)
                    {
                        xcurr.vals[i] = double.MaxValue;
                    }
                    int j = 0;

                    // Rows end at the end of THDVPtCt or once a point passes the zoom end.
                    if (refidx >= m_WD.THDVPtCt.Length || (m_WD.THDVPtCt)[refidx] > m_ChartInfo[chidx].zoomsetting.zoomend)
                        break;
                    xcurr.vals[j] = (m_WD.THDVPtCt)[refidx] * m_TimeScaleMult;
                    ++j;
                    if (vct > 0)
                    {
                        for (int k = 0; k < m_ChartInfo[chidx].chartdef.vchans.Length - 1; k++)
                        {
                            int chno = SwellSnapshot.ChanOrder[k];
                            if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                                continue;
                            xcurr.vals[j] = (m_WD.THDVVals[chno])[refidx];
                            ++j;
                        }
                    }

                    if (cct > 0)
                    {
                        for (int k = 0; k < m_ChartInfo[chidx].chartdef.cchans.Length; k++)
                        {
                            if (!m_ChartInfo[chidx].chartdef.cchans[k])
                                continue;
                            // Current THD values are indexed with the voltage time index refidx.
                            xcurr.vals[j] = (m_WD.THDCVals[k])[refidx];
                            ++j;
                        }
                    }
                    ++refidx;

                    XLSData[0].Add(xcurr);
                }
            }
            else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_KVA ||
                     m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_KW ||
                     m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_KVAR ||
                     m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_PF)
            {
                //Add header lines
                int tot_fields = 0;

                CSVFields.Add(strTime);
                ++tot_fields;
                // Delta sources take labels from the second group of three. Each header is the
                // label, a space, then the chart's content string, so phase 1 on delta uses
                // PowerSeriesLabels[4].
                int offset = 0;
                if (deltaphase)
                    offset = 3;
                if (m_ChartInfo[chidx].chartdef.powchans[0])
                {
                    CSVFields.Add(SwellSnapshot.PowerSeriesLabels[offset] + " " + m_ChartInfo[chidx].chartdef.content);
                    ++tot_fields;
                }
                // Single-phase sources export only the first power column.
                if (m_ChartInfo[chidx].chartdef.powchans[1] && !singlephase)
                {
                    CSVFields.Add(SwellSnapshot.PowerSeriesLabels[offset + 1] + " " + m_ChartInfo[chidx].chartdef.content);
                    ++tot_fields;
                }
                if (m_ChartInfo[chidx].chartdef.powchans[2] && !singlephase)
                {
                    CSVFields.Add(SwellSnapshot.PowerSeriesLabels[offset + 2] + " " + m_ChartInfo[chidx].chartdef.content);
                    ++tot_fields;
                }

                float[][] powchanvals;
                // Picks the per-phase array set matching the chart kind; PF is the fallback when
                // none of KVA, KW or KVAR match.
                if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_KVA)
                    powchanvals = m_WD.KVAVals;
                else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_KW)
                    powchanvals = m_WD.KWVals;
                else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_KVAR)
                    powchanvals = m_WD.KVARVals;
                else
                    powchanvals = m_WD.PFVals;

                int refidx;
                for (refidx = 0; ; refidx++)
                {
                    if ((m_WD.PowerPtCt)[refidx] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }
                // One row per power point from the zoom start until the array ends or a point
                // passes the zoom end.
                while (true)
                {
                    var xcurr = new ExportStatusDialog.XLSListEntry();
                    xcurr.vals = new double[tot_fields];
                    for (int i = 0; i < tot_fields; i++)
                    {
                        xcurr.vals[i] = double.MaxValue;
                    }

                    if (refidx >= m_WD.PowerPtCt.Length || (m_WD.PowerPtCt)[refidx] > m_ChartInfo[chidx].zoomsetting.zoomend)
                        break;

                    int j = 0;
                    xcurr.vals[j] = (m_WD.PowerPtCt)[refidx] * m_TimeScaleMult;
                    ++j;
                    if (m_ChartInfo[chidx].chartdef.powchans[0])
                    {
                        // For single-phase sources, the first column is read from array 3 of the
                        // set instead of array 0.
                        if (singlephase)
                            xcurr.vals[j] = powchanvals[3][refidx];
                        else
                            xcurr.vals[j] = powchanvals[0][refidx];
                        ++j;
                    }
                    if (m_ChartInfo[chidx].chartdef.powchans[1] && !singlephase)
                    {
                        xcurr.vals[j] = powchanvals[1][refidx];
                        ++j;
                    }
                    if (m_ChartInfo[chidx].chartdef.powchans[2] && !singlephase)
                    {
                        xcurr.vals[j] = powchanvals[2][refidx];
                        ++j;
                    }

                    ++refidx;
                    XLSData[0].Add(xcurr);
                }
            }
            else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KVA ||
                     m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KW ||
                     m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KVAR ||
                     m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_PF)
            {
                //Add header lines
                int tot_fields = 0;
                CSVFields.Add(strTime);
                ++tot_fields;

                // The single value column is titled with the chart's content string.
                CSVFields.Add(m_ChartInfo[chidx].chartdef.content);
                ++tot_fields;

                float[] powchanvals;
                // Single-phase sources read array 3 of the per-phase set instead of the separate
                // total arrays.
                if (singlephase)
                {
                    if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KVA)
                        powchanvals = m_WD.KVAVals[3];
                    else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KW)
                        powchanvals = m_WD.KWVals[3];
                    else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KVAR)
                        powchanvals = m_WD.KVARVals[3];
                    else
                        powchanvals = m_WD.PFVals[3];
                }
                else
                {
                    if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KVA)
                        powchanvals = m_WD.TotalKVAVals;
                    else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KW)
                        powchanvals = m_WD.TotalKWVals;
                    else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_TOTAL_KVAR)
                        powchanvals = m_WD.TotalKVARVals;
                    else
                        powchanvals = m_WD.TotalPFVals;
                }

                int refidx;
                for (refidx = 0; ; refidx++)
                {
                    if ((m_WD.PowerPtCt)[refidx] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }
                while (true)
                {
                    var xcurr = new ExportStatusDialog.XLSListEntry();
                    xcurr.vals = new double[tot_fields];
                    for (int i = 0; i < tot_fields; i++)
                    {
                        xcurr.vals[i] = double.MaxValue;
                    }

                    if (refidx >= m_WD.PowerPtCt.Length || (m_WD.PowerPtCt)[refidx] > m_ChartInfo[chidx].zoomsetting.zoomend)
                        break;

                    int j = 0;
                    xcurr.vals[j] = (m_WD.PowerPtCt)[refidx] * m_TimeScaleMult;
                    ++j;
                    // j is not advanced again because each row has exactly two fields.
                    xcurr.vals[j] = powchanvals[refidx];

                    ++refidx;
                    XLSData[0].Add(xcurr);
                }
            }
            else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_CHECK_DATA)
            {
                //Add header lines
                CSVFields.Add(strTime);
                // Time plus one column per entry of CheckData.CheckDataLabels.
                int tot_fields = 1;
                for (int j = 0; j < CheckData.CheckDataLabels.Length; j++)
                {
                    CSVFields.Add(CheckData.CheckDataLabels[j]);
                    ++tot_fields;
                }
                int vidx;
                for (vidx = 0; ; vidx++)
                {
                    if ((m_WD.VPtCt)[vidx] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }

                // Rows run on the voltage time base from the first sample at or after the zoom
                // start, and CheckDataVals is read at the same sample index.
                while (true)
                {
                    var xcurr = new ExportStatusDialog.XLSListEntry();
                    xcurr.vals = new double[tot_fields];
                    for (int i = 0; i < tot_fields; i++)
                    {
                        xcurr.vals[i] = double.MaxValue;
                    }

                    if (vidx >= m_WD.VPtCt.Length || (m_WD.VPtCt)[vidx] > m_ChartInfo[chidx].zoomsetting.zoomend)
                        break;
                    int j = 0;
                    xcurr.vals[j] = (m_WD.VPtCt)[vidx] * m_TimeScaleMult;
                    ++j;
                    // Writes one value per row of CheckDataVals at sample vidx.
                    for (int k = 0; k < CheckDataVals.Length; k++)
                    {
                        xcurr.vals[j] = CheckDataVals[k][vidx];
                        ++j;
                    }
                    ++vidx;
                    XLSData[0].Add(xcurr);
                }

            }
            else if (m_ChartInfo[chidx].chartdef.content == WaveformsNewChart.CHART_RMS_DEVIATION)
            {
                //Add header lines
                int tot_fields = 0;
                int vct = 0;
                CSVFields.Add(strTime);
                ++tot_fields;
                for (int j = 0; j < m_ChartInfo[chidx].chartdef.vchans.Length - 1; j++)
                {
                    int chno = SwellSnapshot.ChanOrder[j];
                    if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                        continue;
                    CSVFields.Add(GetVoltChanLabel(chno + 1));
                    ++tot_fields;
                    ++vct;
                }

                int refidx;
                for (refidx = 0; ; refidx++)
                {
                    if ((m_WD.RMSVPtCt)[refidx] >= m_ChartInfo[chidx].zoomsetting.zoomstart)
                        break;
                }

                // Each of the nine voltage channels gets a deviation series computed against its
                // own reference.
                float[][] rmsdevvals = new float[9][];
                //Determine the nominal voltage.
                float[] cmpvolt = new float[9];
                for (int i = 0; i < 9; i++)
                {
                    // The nominal RMS voltage is the first choice. With freqsync it is replaced by
                    // the mean of the first two RMS values, so 118 and 122 give 120. A set rated
                    // value replaces both when nominal is not requested.
                    cmpvolt[i] = m_WD.RMSVNominal[i];
                    if (m_WD.freqsync)
                        cmpvolt[i] = (m_WD.RMSVVals[i][0] + m_WD.RMSVVals[i][1]) / 2.0f;
                    if (!m_ChartInfo[chidx].chartdef.devusenominal &&
                        m_ChartInfo[chidx].chartdef.ratedval != float.MaxValue)
                        cmpvolt[i] = m_ChartInfo[chidx].chartdef.ratedval;

                    // Deviations are computed for all nine channels whether or not they are shown.
                    SwellSnapshot.ComputeVoltageDeviation(ref m_WD, i, cmpvolt[i], ref rmsdevvals[i]);
                }

                while (true)
                {
                    //Record the time for this set.
                    var xcurr = new ExportStatusDialog.XLSListEntry();
                    xcurr.vals = new double[tot_fields];
                    for (int i = 0; i < tot_fields; i++)
                    {
                        xcurr.vals[i] = double.MaxValue;
                    }

                    if (refidx >= m_WD.RMSVPtCt.Length || (m_WD.RMSVPtCt)[refidx] > m_ChartInfo[chidx].zoomsetting.zoomend)
                        break;

                    int j = 0;
                    xcurr.vals[j] = (m_WD.RMSVPtCt)[refidx] * m_TimeScaleMult;
                    ++j;

                    for (int k = 0; k < m_ChartInfo[chidx].chartdef.vchans.Length - 1; k++)
                    {
                        int chno = SwellSnapshot.ChanOrder[k];
                        if (!m_ChartInfo[chidx].chartdef.vchans[chno])
                            continue;
                        // A channel whose reference is below 50 gets float.MaxValue instead of a
                        // deviation.
                        if (cmpvolt[chno] < 50.0f)
                            xcurr.vals[j] = float.MaxValue;
                        else
                            xcurr.vals[j] = (rmsdevvals[chno])[refidx];
                        ++j;
                    }

                    ++refidx;
                    XLSData[0].Add(xcurr);
                }

            }

            // The row limit applies only when the destination does not end in .csv, compared
            // case-insensitively; if it is exceeded, the export stops with nothing written.
            if (XLSData[0].Count > MAX_XLS_LINES &&
                !m_DestFile.ToLower().EndsWith(".csv"))
            {
                MessageBox.Show("Older versions of Excel support a maximum of 65535 rows.\r\nIn order to be compatible, please zoom in or save the\r\nthe file as .csv and use Excel 2007 or later.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Rows carry only a relative time column, so the date-time column is off and TimePrec
            // sets the decimals for time.
            var export_dialog = new ExportStatusDialog
            {
                m_SiteID = MainForm.m_SiteID,
                m_DateTimeCol = false,
                m_TimePrec = TimePrec
            };
            // The file is written before the status dialog is shown.
            export_dialog.ExportFile(m_DestFile, CSVFields.ToArray(), XLSData);
            export_dialog.ShowDialog();
        }

        /// <summary>
        /// Export button: chooses the chart, checks its channel selections, gets a destination
        /// path, removes any existing file there, then runs ExportWSCustomData. Any cancel or
        /// failed check returns with nothing written.
        /// </summary>
        private void butExport_Click(object sender, EventArgs e)
        {

            int numchart = m_ChartInfo.Count;
            if (numchart == 0)
                return;
            int chartidx = 0;
            // With several charts the user picks one from a numbered list, and a negative
            // m_UserChoice means cancel; with one chart, index 0 is used without asking.
            if (numchart > 1)
            {
                var ChartListView = new string[numchart];
                for (int i = 0; i < numchart; i++)
                {
                    ChartListView[i] = (i + 1).ToString() + ". " + (string)m_ChartInfo[i].chartdef.content;
                }
                var ExportWarnBox = new ExportWCCustomDialog(ChartListView);
                ExportWarnBox.ShowDialog();
                if (ExportWarnBox.m_UserChoice < 0)
                    return;
                chartidx = ExportWarnBox.m_UserChoice;
            }
            // The counts of enabled channels drive the checks below; chart kinds without a branch
            // here, such as THD, totals and check data, are exported without a check.
            int numencvchan = 0;
            int numenccchan = 0;
            int numencpowchan = 0;
            for (int j = 0; j < m_ChartInfo[chartidx].chartdef.vchans.Length; j++)
            {
                if (m_ChartInfo[chartidx].chartdef.vchans[j])
                    ++numencvchan;
            }
            for (int j = 0; j < m_ChartInfo[chartidx].chartdef.cchans.Length; j++)
            {
                if (m_ChartInfo[chartidx].chartdef.cchans[j])
                    ++numenccchan;
            }
            for (int j = 0; j < m_ChartInfo[chartidx].chartdef.powchans.Length; j++)
            {
                if (m_ChartInfo[chartidx].chartdef.powchans[j])
                    ++numencpowchan;
            }

            // Wave-shape and RMS charts need at least one voltage or current channel.
            if (m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_WAVE_SHAPE ||
                        m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_RMS)
            {
                if (numencvchan == 0 && numenccchan == 0)
                {
                    MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_VFREQ_RMS ||
                     m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_VFREQDEV_RMS)
            {
                if (numencvchan == 0 && numencpowchan == 0)
                {
                    MessageBox.Show("Please enable at least one voltage or frequency channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_RMS_DEVIATION)
            {
                if (numencvchan == 0)
                {
                    MessageBox.Show("Please enable at least one voltage channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_KVA ||
                     m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_KW ||
                     m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_KVAR ||
                     m_ChartInfo[chartidx].chartdef.content == WaveformsNewChart.CHART_PF)
            {
                if (numencpowchan == 0)
                {
                    MessageBox.Show("Please enable at least one of the power channels.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // Repeats until a name not ending in .xls is chosen or the dialog is cancelled.
            while (true)
            {
                // Cleared first so that if the directory cannot be taken from m_DestFile the
                // dialog falls back to its default; the exception is only logged.
                saveFileDialog1.InitialDirectory = "";
                try
                {
                    saveFileDialog1.InitialDirectory = Path.GetDirectoryName(m_DestFile);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                saveFileDialog1.Filter = "csv|*.csv";
                saveFileDialog1.FilterIndex = 0;
                saveFileDialog1.CheckFileExists = false;
                string fname = Path.GetFileName(m_DestFile);
                // A previous .xls name is not offered again, since that extension is rejected
                // below.
                if (!fname.ToLower().EndsWith(".xls"))
                    saveFileDialog1.FileName = fname;
                else
                    saveFileDialog1.FileName = "";
                var dialogResult = saveFileDialog1.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    string path = saveFileDialog1.FileName;
                    // The accepted path becomes m_DestFile, which ExportWSCustomData writes to,
                    // and is also passed to SetExportFPath.
                    if (!path.ToLower().EndsWith(".xls"))
                    {
                        m_DestFile = path;
                        SetExportFPath(path);
                        break;
                    }
                    // An .xls choice shows this message, and the loop reopens the dialog.
                    MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    return;
                }
            }

            // An existing file is deleted before the export; if it cannot be accessed or is
            // locked, a message is shown and the export is abandoned.
            if (File.Exists(m_DestFile))
            {
                try
                {
                    File.Delete(m_DestFile);
                }
                catch (UnauthorizedAccessException ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("You do not have access to file: " + m_DestFile +
                        "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("Unable to open file: " + m_DestFile +
                        "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            ExportWSCustomData(chartidx);
        }

        /// <summary>
        /// On a right-click the context menu is rebuilt each time, and Full Size is offered only
        /// while the chart is not already full size.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (!m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
            }
        }

        /// <summary>
        /// Returns the names of m_PageDefs in their stored order, or an empty list when there are
        /// none.
        /// </summary>
        public List<string> GetPageDefs()
        {
            var plist = new List<string>();

            for (int i = 0; i < m_PageDefs.Count; i++)
            {
                plist.Add(m_PageDefs[i].name);
            }

            return plist;
        }
    }
}
