/*
 * Draws the time-series charts for high-temperature, DC-watt and DC-current devices, and fills the
 * date list and content list that choose what is drawn. Each Fill method walks m_PeriphList in the
 * order given by m_PeriphOrder and keeps only devices of its type. It thins each chosen value into
 * time buckets: the window is divided by 1200, and a bucket is flushed through RMSVolts.AddToList
 * when it closes or when a missing sample arrives. The resulting ChartDataSeries are added to the
 * chart groups, and the Y axes are set through m_YAxisRangeMenu and SetChartRange from running
 * low/high values. Each Fill method also writes summary text into the HeaderInfo lines.
 * GetZoomStartEnd reads the date list box and GetPType reads the content box to decide which
 * window and which chart to draw.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class Periphs : System.Windows.Forms.Form
    {
        /// <summary>
        /// Adds one line series for each high-temperature device whose first display flag is set.
        /// It then sets the temperature axis and writes the low/high span of all plotted samples,
        /// across every device, into hdr.line1. Samples come from logvals[i].vals[0], and a value
        /// of float.MaxValue marks a missing reading.
        /// </summary>
        private void FillHighTempChart(C1.Win.C1Chart.C1Chart ch, System.DateTime dtStart, System.DateTime dtEnd, HeaderInfo hdr)
        {
            m_PerType = PERIPH_TYPE.HT;
            // The running low and high start inverted, so the first real sample sets both. If
            // nothing is plotted they stay at these sentinels, and the header check further down
            // tests for exactly that.
            float lowtemp = float.MaxValue;
            float hightemp = float.MinValue;
            int seriescount = 0;
            // plidx counts up to m_PeriphList.Count but indexes through m_PeriphOrder, so
            // m_PeriphOrder needs that many entries, each a valid list index. Series colors follow
            // this display order, not the list order.
            for (int plidx = 0; plidx < m_PeriphList.Count; plidx++)
            {
                int pidx = m_PeriphOrder[plidx];
                if (m_PeriphList[pidx].ptype == PERIPH_TYPE.HT && m_PeriphList[pidx].dispvals[0])
                {
                    List<System.DateTime> xvalues = new List<System.DateTime>();
                    List<float> yvalues = new List<float>();
                    RMSVolts.CMPMinMax midval = new RMSVolts.CMPMinMax();

                    System.TimeSpan condsecs = new System.TimeSpan(0);
                    condsecs = dtEnd.Subtract(dtStart);   // See how many seconds plotted
                    int midcount = 0;
                    // The cast binds before the division, so this is whole seconds divided by 1200
                    // in integer math, aiming at about 1200 points per series. For example, a
                    // one-day window of 86400 s gives 72-second buckets, while a ten-minute window
                    // of 600 s gives 0 and is raised to 1 below.
                    int filelengths = (int)condsecs.TotalSeconds / 1200;
                    if (filelengths < 1)
                        filelengths = 1;
                    // The first bucket closes filelengths seconds after the window start. Later
                    // buckets are measured from the sample that closed the previous one, not from
                    // a fixed grid.
                    System.DateTime nextsite = dtStart.AddSeconds(filelengths);
                    string sectitle = m_PeriphList[pidx].pidstr;
                    int serlen = m_PeriphList[pidx].logvals.Count;
                    for (int i = 0; i < serlen; i++)
                    {
                        System.DateTime valdt = m_PeriphList[pidx].logvals[i].dt;
                        bool plotit = false;
                        // Samples outside the window are skipped without touching the open bucket,
                        // so they neither flush nor reset it.
                        if (valdt >= dtStart && valdt <= dtEnd)
                        {
                            float temp = m_PeriphList[pidx].logvals[i].vals[0];
                            // A missing reading first flushes any partial bucket, so an average
                            // never spans the gap. Then the sentinel itself is stored at the
                            // sample's time, keeping the gap visible in the series.
                            if (temp == float.MaxValue)
                            {   // Missing results
                                if (midcount > 0)
                                {   // Wants avg between missing results
                                    RMSVolts.AddToList(yvalues, xvalues, midcount, midval);
                                }
                                yvalues.Add(float.MaxValue);
                                xvalues.Add(valdt);

                                plotit = true;
                            }
                            else
                            {
                                if (m_TempMode != 0)
                                {   // 0=F, 1=C
                                    // This only runs when m_TempMode is not 0. For example, a
                                    // stored 212 becomes (212 - 32) * 5/9 = 100, and 68 becomes
                                    // 20. The range values below use the converted number.
                                    temp = (temp - 32.0f) * (5.0f / 9.0f);  // F to C
                                }
                                // The sample joins the bucket before the boundary test, so the
                                // sample that crosses the boundary is counted in the bucket it
                                // closes.
                                midval.Add(temp, valdt);
                                midcount++;

                                // Low/high come from individual samples, not from the bucket
                                // values, and are shared by every high-temperature device drawn.
                                if (temp < lowtemp && temp != float.MaxValue)
                                    lowtemp = temp;
                                if (temp > hightemp && temp != float.MaxValue)
                                    hightemp = temp;

                                // CompareTo >= 0 closes the bucket as soon as a sample reaches or
                                // passes the boundary time.
                                if (valdt.CompareTo(nextsite) >= 0)
                                {   // Passed seconds over filelengths
                                    RMSVolts.AddToList(yvalues, xvalues, midcount, midval);

                                    plotit = true;
                                }
                            }
                            if (plotit)
                            {
                                midval.Reset();
                                // The next boundary is set from this sample's time. With 72-second
                                // buckets and a sample at 10:01:30, the next bucket closes at
                                // 10:02:42.
                                nextsite = valdt.AddSeconds(filelengths); // Move up next period
                                midcount = 0;
                            }
                        }
                    }
                    // The last bucket is usually still open when the loop ends, so it is flushed
                    // here; otherwise the tail of the window would not be plotted.
                    if (midcount > 0)
                    {
                        RMSVolts.AddToList(yvalues, xvalues, midcount, midval);
                    }
                    ChartDataSeries series = new ChartDataSeries();
                    C1.Win.C1Chart.ChartSymbolStyle symbolStyle2 = new C1.Win.C1Chart.ChartSymbolStyle();
                    C1.Win.C1Chart.ChartLineStyle lineStyle2 = new C1.Win.C1Chart.ChartLineStyle();
                    string SeriesName = sectitle;
                    // An empty note adds nothing, so the label is just pidstr.
                    if (m_PeriphList[pidx].note != "")
                        SeriesName += " - " + m_PeriphList[pidx].note;
                    if (m_PeriphList[pidx].dispvals[0])
                    {
                        symbolStyle2.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                        series.SymbolStyle = symbolStyle2;

                        // The color index wraps with the modulo. With a table of N colors, series
                        // N+1 reuses the first color, and seriescount only grows for series
                        // actually added.
                        lineStyle2.Color = SeriesColorTable[seriescount % SeriesColorTable.Length];
                        seriescount++;
                        lineStyle2.Thickness = 2;
                        series.LineStyle = lineStyle2;
                        series.Label = SeriesName;
                        // X and Y stay the same length because the gap code and every AddToList
                        // call always receive the value list and the time list together.
                        series.X.CopyDataIn(xvalues.ToArray());
                        series.Y.CopyDataIn(yvalues.ToArray());
                        series.Display = C1.Win.C1Chart.SeriesDisplayEnum.Both;
                        series.LineStyle.MiterLimit = 0F;

                        ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
                    }
                }
            }

            ch.ChartArea.AxisY.Text = "Temperature";
            // Axis 0 takes its range choice from m_HTRange. The low/high handed to SetChartRange
            // may still be the sentinels when no sample fell in the window.
            m_YAxisRangeMenu.SetValues(0, m_HTRange, m_HTRangeList);
            SetChartRange(ch, 0, m_HTRange, lowtemp, hightemp);

            hdr.line1 = "Temp Lo/Hi: ";
            // Both sentinels must have been replaced before numbers are shown. Otherwise the line
            // reads only "Temp Lo/Hi: ", and values are shown to one decimal place.
            if (lowtemp != float.MaxValue && hightemp != float.MinValue)
                hdr.line1 += lowtemp.ToString("0.0") + "/" + hightemp.ToString("0.0");
            hdr.line2 = "";
            hdr.line3 = "";

        }

        /// <summary>
        /// Draws the three DC-watt channels of each DW device as separate series, for every channel
        /// whose display flag is set. The channels are stored at vals and dispvals 18 to 20. Each
        /// value is scaled by the device's imult before it is bucketed and before the shared
        /// low/high is updated. Only the primary Y axis is used.
        /// </summary>
        private void FillDCWattsChart(C1.Win.C1Chart.C1Chart ch, System.DateTime dtStart, System.DateTime dtEnd, HeaderInfo hdr)
        {
            m_PerType = PERIPH_TYPE.DW;
            float lowvalue = float.MaxValue;
            float highvalue = float.MinValue;
            int seriescount = 0;
            // UpdateDispFlags runs before any dispvals flag is read in the loop below.
            UpdateDispFlags();
            for (int plidx = 0; plidx < m_PeriphList.Count; plidx++)
            {
                int pidx = m_PeriphOrder[plidx];
                if (m_PeriphList[pidx].ptype == PERIPH_TYPE.DW)
                {
                    System.TimeSpan condsecs = new System.TimeSpan(0); // Stop time minus start time
                    condsecs = dtEnd.Subtract(dtStart); // Condensed Time in secs
                    // midcount is declared once per device but used by each channel in turn. It is
                    // zeroed after every channel's final flush so the next channel does not start
                    // with a stale count.
                    int midcount = 0;
                    int filelengths = (int)condsecs.TotalSeconds / 1200; // time interval for condensing
                    if (filelengths < 1)
                        filelengths = 1;

                    // invar 0 to 2 maps to slots 18 to 20, and the same offset picks the channel
                    // label from m_DCWChanLabels.
                    for (int invar = 0; invar < 3; invar++)
                    {
                        if (m_PeriphList[pidx].dispvals[invar + 18])    // if vars are checked
                        {
                            List<float> plotvalgrp = new List<float>();
                            List<System.DateTime> lasttDt = new List<System.DateTime>();
                            RMSVolts.CMPMinMax midval = new RMSVolts.CMPMinMax();
                            // The boundary, accumulator and output lists start fresh for each
                            // channel, so each channel is bucketed independently over the same
                            // window.
                            System.DateTime nextsite = dtStart.AddSeconds(filelengths);
                            string sectitle = m_PeriphList[pidx].pidstr;

                            int serlen = m_PeriphList[pidx].logvals.Count;
                            for (int i = 0; i < serlen; i++)
                            {
                                System.DateTime valdt = m_PeriphList[pidx].logvals[i].dt;
                                bool plotit = false;
                                if (valdt >= dtStart && valdt <= dtEnd)
                                {
                                    float getval = m_PeriphList[pidx].logvals[i].vals[invar + 18];
                                    // Unlike the temperature chart, NaN is also treated as a
                                    // missing reading here. Both cases flush the open bucket and
                                    // store float.MaxValue as a gap.
                                    if (float.IsNaN(getval) || getval == float.MaxValue)
                                    {
                                        if (midcount > 0)
                                        {   // Wants avg between missing results
                                            RMSVolts.AddToList(plotvalgrp, lasttDt, midcount, midval);
                                        }
                                        plotvalgrp.Add(float.MaxValue);
                                        lasttDt.Add(valdt);
                                        plotit = true;
                                    }
                                    else
                                    {
                                        // Scaling happens before accumulation, so buckets, plotted
                                        // points and the header range are all in scaled units. For
                                        // example, with imult 0.001 a stored 2500 is plotted as
                                        // 2.5.
                                        getval *= m_PeriphList[pidx].imult;
                                        midval.Add(getval, valdt);
                                        midcount++;
                                        // One low/high pair covers every channel of every DW
                                        // device, and it sets the single axis range below.
                                        if (getval > highvalue)
                                            highvalue = getval;
                                        if (getval < lowvalue)
                                            lowvalue = getval;

                                        if (valdt.CompareTo(nextsite) >= 0)
                                        {   // Passed seconds over filelengths
                                            RMSVolts.AddToList(plotvalgrp, lasttDt, midcount, midval);
                                            plotit = true;
                                        }
                                    }
                                    if (plotit)
                                    {
                                        midval.Reset();
                                        nextsite = valdt.AddSeconds(filelengths); // Move up next period
                                        midcount = 0;
                                    }
                                }
                            }
                            if (midcount > 0)
                            {
                                RMSVolts.AddToList(plotvalgrp, lasttDt, midcount, midval);
                                // This reset carries into the next channel, because midcount lives
                                // outside the channel loop.
                                midcount = 0;
                            }
                            ChartDataSeries series = new ChartDataSeries();
                            C1.Win.C1Chart.ChartSymbolStyle symbolStyle2 = new C1.Win.C1Chart.ChartSymbolStyle();
                            C1.Win.C1Chart.ChartLineStyle lineStyle2 = new C1.Win.C1Chart.ChartLineStyle();
                            string SeriesName = sectitle; // This form labels per site not per file
                            if (m_PeriphList[pidx].note != "")
                                SeriesName += " - " + m_PeriphList[pidx].note;
                            symbolStyle2.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                            series.SymbolStyle = symbolStyle2;

                            lineStyle2.Color = SeriesColorTable[seriescount % SeriesColorTable.Length];
                            seriescount++;
                            lineStyle2.Thickness = 2;
                            series.LineStyle = lineStyle2;
                            series.Label = SeriesName + " - " + m_DCWChanLabels[invar + 18];
                            series.X.CopyDataIn(lasttDt.ToArray());
                            series.Y.CopyDataIn(plotvalgrp.ToArray());

                            series.Display = C1.Win.C1Chart.SeriesDisplayEnum.Both;
                            series.LineStyle.MiterLimit = 0F;

                            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
                        }
                    }
                }
            }
            ch.ChartArea.AxisY.Text = "DC kWatt";
            m_YAxisRangeMenu.SetValues(0, m_DCWRange, m_DCWRangeList);
            SetChartRange(ch, 0, m_DCWRange, lowvalue, highvalue);
            // Watts never use the second axis, so it is turned off in case an earlier chart left
            // it on.
            m_YAxisRangeMenu.SetY2Active(false);

            hdr.line1 = "kWatt Lo/Hi: ";
            if (lowvalue != float.MaxValue && highvalue != float.MinValue)
                hdr.line1 += lowvalue.ToString("0.0") + "/" + highvalue.ToString("0.0");
            hdr.line2 = "";
            hdr.line3 = "";

        }

        /// <summary>
        /// Draws both DA devices and DW devices. For DA devices it draws up to three series (Min,
        /// Max and Avg from vals 0 to 2). For DW devices it draws up to nine current channels from
        /// vals 9 to 17. The values feed three separate ranges: DC, AC (RMS) and ripple. After the
        /// loop, the m_DispDCI, m_DispDCIRMS and m_DispDCIRip flags decide which range goes on the
        /// primary axis, which goes on the second axis, and what summary lines the header shows.
        /// </summary>
        private void FillDCAmpsChart(C1.Win.C1Chart.C1Chart ch, System.DateTime dtStart, System.DateTime dtEnd, HeaderInfo hdr)
        {
            m_PerType = PERIPH_TYPE.DA;
            float lowvalue = float.MaxValue;
            float highvalue = float.MinValue;

            // The AC range is filled only by DW channels 3 to 5, and the ripple range only by
            // channels 6 to 8. DA Min/Max/Avg values go into the DC range above.
            float lowrmsval = float.MaxValue;
            float highrmsval = float.MinValue;

            float lowrip = float.MaxValue;
            float highrip = float.MinValue;

            int seriescount = 0;
            UpdateDispFlags();
            for (int plidx = 0; plidx < m_PeriphList.Count; plidx++)
            {
                int pidx = m_PeriphOrder[plidx];
                if (m_PeriphList[pidx].ptype == PERIPH_TYPE.DA)
                {
                    // A DA device is drawn only if at least one of Min, Max or Avg is shown. All
                    // three are still bucketed together even when some are hidden.
                    if (m_PeriphList[pidx].dispvals[0] || m_PeriphList[pidx].dispvals[1] || m_PeriphList[pidx].dispvals[2])
                    {
                        List<float> min_plotvalgrp = new List<float>();
                        List<float> max_plotvalgrp = new List<float>();
                        List<float> avg_plotvalgrp = new List<float>();
                        List<System.DateTime> min_lasttDt = new List<System.DateTime>();
                        List<System.DateTime> max_lasttDt = new List<System.DateTime>();
                        List<System.DateTime> avg_lasttDt = new List<System.DateTime>();
                        RMSVolts.CMPMinMax min_midval = new RMSVolts.CMPMinMax();
                        RMSVolts.CMPMinMax max_midval = new RMSVolts.CMPMinMax();
                        RMSVolts.CMPMinMax avg_midval = new RMSVolts.CMPMinMax();

                        System.TimeSpan condsecs = new System.TimeSpan(0); // Stop time minus start time
                        condsecs = dtEnd.Subtract(dtStart); // Condensed Time in secs
                        // A single count serves all three statistics because every sample adds to
                        // Min, Max and Avg together, so their buckets always open and close at the
                        // same moment.
                        int midcount = 0;
                        int filelengths = (int)condsecs.TotalSeconds / 1200; // time interval for condensing
                        if (filelengths < 1)
                            filelengths = 1;

                        System.DateTime nextsite = dtStart.AddSeconds(filelengths);
                        string sectitle = m_PeriphList[pidx].pidstr;


                        int serlen = m_PeriphList[pidx].logvals.Count;
                        for (int i = 0; i < serlen; i++)
                        {
                            System.DateTime valdt = m_PeriphList[pidx].logvals[i].dt;
                            bool plotit = false;
                            if (valdt >= dtStart && valdt <= dtEnd)
                            {
                                // The product with imult is taken before the MaxValue check, so
                                // the check tests the stored Min value rather than the product.
                                float min_getval = m_PeriphList[pidx].logvals[i].vals[0] * m_PeriphList[pidx].imult;
                                float max_getval = m_PeriphList[pidx].logvals[i].vals[1] * m_PeriphList[pidx].imult;
                                float avg_getval = m_PeriphList[pidx].logvals[i].vals[2] * m_PeriphList[pidx].imult;
                                // When the Min slot is missing, all three series get the gap
                                // marker at the same time. This keeps the three time lists
                                // identical in length and content.
                                if (m_PeriphList[pidx].logvals[i].vals[0] == float.MaxValue)
                                {
                                    if (midcount > 0)
                                    {   // Wants avg between missing results
                                        RMSVolts.AddToList(min_plotvalgrp, min_lasttDt, midcount, min_midval);
                                        RMSVolts.AddToList(max_plotvalgrp, max_lasttDt, midcount, max_midval);
                                        RMSVolts.AddToList(avg_plotvalgrp, avg_lasttDt, midcount, avg_midval);
                                    }
                                    min_plotvalgrp.Add(float.MaxValue);
                                    min_lasttDt.Add(valdt);
                                    max_plotvalgrp.Add(float.MaxValue);
                                    max_lasttDt.Add(valdt);
                                    avg_plotvalgrp.Add(float.MaxValue);
                                    avg_lasttDt.Add(valdt);
                                    plotit = true;
                                }
                                else
                                {
                                    // All three statistics are accumulated, whether shown or not,
                                    // so a flush always has matching data for each list.
                                    min_midval.Add(min_getval, valdt);
                                    max_midval.Add(max_getval, valdt);
                                    avg_midval.Add(avg_getval, valdt);
                                    midcount++;
                                    // Only statistics that are shown widen the DC range. A hidden
                                    // Max, for example, cannot stretch the axis.
                                    if (min_getval != float.MaxValue && m_PeriphList[pidx].dispvals[0])
                                    {
                                        if (min_getval < lowvalue)
                                            lowvalue = min_getval;
                                        if (min_getval > highvalue)
                                            highvalue = min_getval;
                                    }
                                    if (max_getval != float.MaxValue && m_PeriphList[pidx].dispvals[1])
                                    {
                                        if (max_getval < lowvalue)
                                            lowvalue = max_getval;
                                        if (max_getval > highvalue)
                                            highvalue = max_getval;
                                    }
                                    if (avg_getval != float.MaxValue && m_PeriphList[pidx].dispvals[2])
                                    {
                                        if (avg_getval < lowvalue)
                                            lowvalue = avg_getval;
                                        if (avg_getval > highvalue)
                                            highvalue = avg_getval;
                                    }

                                    if (valdt.CompareTo(nextsite) >= 0)
                                    {   // Passed seconds over filelengths
                                        RMSVolts.AddToList(min_plotvalgrp, min_lasttDt, midcount, min_midval);
                                        RMSVolts.AddToList(max_plotvalgrp, max_lasttDt, midcount, max_midval);
                                        RMSVolts.AddToList(avg_plotvalgrp, avg_lasttDt, midcount, avg_midval);
                                        plotit = true;
                                    }
                                }
                                if (plotit)
                                {
                                    min_midval.Reset();
                                    max_midval.Reset();
                                    avg_midval.Reset();
                                    nextsite = valdt.AddSeconds(filelengths); // Move up next period
                                    midcount = 0;
                                }
                            }
                        }
                        if (midcount > 0)
                        {
                            RMSVolts.AddToList(min_plotvalgrp, min_lasttDt, midcount, min_midval);
                            RMSVolts.AddToList(max_plotvalgrp, max_lasttDt, midcount, max_midval);
                            RMSVolts.AddToList(avg_plotvalgrp, avg_lasttDt, midcount, avg_midval);
                        }
                        // A DA device shares one set of series and style objects only for its
                        // first series. Each later shown statistic below builds new instances,
                        // because the earlier one is already in the chart's SeriesList.
                        ChartDataSeries series = new ChartDataSeries();
                        C1.Win.C1Chart.ChartSymbolStyle symbolStyle2 = new C1.Win.C1Chart.ChartSymbolStyle();
                        C1.Win.C1Chart.ChartLineStyle lineStyle2 = new C1.Win.C1Chart.ChartLineStyle();
                        string SeriesName = sectitle; // This form labels per site not per file
                        if (m_PeriphList[pidx].note != "")
                            SeriesName += " - " + m_PeriphList[pidx].note;
                        if (m_PeriphList[pidx].dispvals[0])
                        {
                            symbolStyle2.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                            series.SymbolStyle = symbolStyle2;

                            // All shown DA statistics and DW channels take colors from the same
                            // counter, so colors are unique until the table wraps.
                            lineStyle2.Color = SeriesColorTable[seriescount % SeriesColorTable.Length];
                            seriescount++;
                            lineStyle2.Thickness = 2;
                            series.LineStyle = lineStyle2;
                            series.Label = SeriesName + " - Min";
                            series.X.CopyDataIn(min_lasttDt.ToArray());
                            series.Y.CopyDataIn(min_plotvalgrp.ToArray());

                            series.Display = C1.Win.C1Chart.SeriesDisplayEnum.Both;
                            series.LineStyle.MiterLimit = 0F;

                            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
                        }
                        if (m_PeriphList[pidx].dispvals[1])
                        {
                            series = new ChartDataSeries();
                            symbolStyle2 = new C1.Win.C1Chart.ChartSymbolStyle();
                            lineStyle2 = new C1.Win.C1Chart.ChartLineStyle();
                            symbolStyle2.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                            series.SymbolStyle = symbolStyle2;

                            lineStyle2.Color = SeriesColorTable[seriescount % SeriesColorTable.Length];
                            seriescount++;
                            lineStyle2.Thickness = 2;
                            series.LineStyle = lineStyle2;
                            series.Label = SeriesName + " - Max";
                            series.X.CopyDataIn(max_lasttDt.ToArray());
                            series.Y.CopyDataIn(max_plotvalgrp.ToArray());

                            series.Display = C1.Win.C1Chart.SeriesDisplayEnum.Both;
                            series.LineStyle.MiterLimit = 0F;

                            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
                        }
                        if (m_PeriphList[pidx].dispvals[2])
                        {
                            series = new ChartDataSeries();
                            symbolStyle2 = new C1.Win.C1Chart.ChartSymbolStyle();
                            lineStyle2 = new C1.Win.C1Chart.ChartLineStyle();
                            symbolStyle2.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                            series.SymbolStyle = symbolStyle2;

                            lineStyle2.Color = SeriesColorTable[seriescount % SeriesColorTable.Length];
                            seriescount++;
                            lineStyle2.Thickness = 2;
                            series.LineStyle = lineStyle2;
                            series.Label = SeriesName + " - Avg";
                            series.X.CopyDataIn(avg_lasttDt.ToArray());
                            series.Y.CopyDataIn(avg_plotvalgrp.ToArray());

                            series.Display = C1.Win.C1Chart.SeriesDisplayEnum.Both;
                            series.LineStyle.MiterLimit = 0F;

                            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
                        }
                        // Once a DA device has been handled, the loop moves to the next device.
                        continue;
                    }
                }
                // DW devices are drawn here even though this is the current chart; their current
                // channels are what feed the AC and ripple ranges.
                if (m_PeriphList[pidx].ptype == PERIPH_TYPE.DW)
                {
                    System.TimeSpan condsecs = new System.TimeSpan(0); // Stop time minus start time
                    condsecs = dtEnd.Subtract(dtStart); // Condensed Time in secs
                    int midcount = 0;
                    int filelengths = (int)condsecs.TotalSeconds / 1200; // time interval for condensing
                    if (filelengths < 1)
                        filelengths = 1;

                    // 9=DCMin, 10=DCMax, 11=DCAvg,
                    // 12=GenAmpMin, 13=GenAmpMax, 14=GenAmpAvg,
                    // 15=RMSAmpMin, 16=RMSAmpMax, 17=RMSAmpAvg
                    for (int invar = 0; invar < 9; invar++)
                    {
                        // Each of the nine channels is drawn only if its own display flag is set.
                        // invar picks both the data slot and the label, at offset 9.
                        if (m_PeriphList[pidx].dispvals[invar + 9]    // showing DC Amps info
                            )
                        {
                            List<float> plotvalgrp = new List<float>();
                            List<System.DateTime> lasttDt = new List<System.DateTime>();
                            RMSVolts.CMPMinMax midval = new RMSVolts.CMPMinMax();
                            System.DateTime nextsite = dtStart.AddSeconds(filelengths);
                            string sectitle = m_PeriphList[pidx].pidstr;

                            int serlen = m_PeriphList[pidx].logvals.Count;
                            for (int i = 0; i < serlen; i++)
                            {
                                System.DateTime valdt = m_PeriphList[pidx].logvals[i].dt;
                                bool plotit = false;
                                if (valdt >= dtStart && valdt <= dtEnd)
                                {
                                    float getval = m_PeriphList[pidx].logvals[i].vals[invar + 9];
                                    // Only float.MaxValue is treated as missing here; NaN is not
                                    // checked on this path.
                                    if (getval == float.MaxValue)
                                    {
                                        if (midcount > 0)
                                        {   // Wants avg between missing results
                                            RMSVolts.AddToList(plotvalgrp, lasttDt, midcount, midval);
                                        }
                                        plotvalgrp.Add(float.MaxValue);
                                        lasttDt.Add(valdt);
                                        plotit = true;
                                    }
                                    else
                                    {
                                        // Only the DC and AC channels (invar 0 to 5) are scaled by
                                        // imult. Ripple channels 6 to 8 are bucketed and ranged as
                                        // stored.
                                        if (invar < 6)
                                            getval *= m_PeriphList[pidx].imult;

                                        midval.Add(getval, valdt);
                                        midcount++;
                                        if (getval != float.MaxValue)
                                        {
                                            // Channels are routed by block of three. For example,
                                            // invar 4 (slot 13) updates the AC range, and invar 7
                                            // (slot 16) updates the ripple range.
                                            if (invar < 3)
                                            {
                                                if (getval > highvalue)
                                                    highvalue = getval;
                                                if (getval < lowvalue)
                                                    lowvalue = getval;
                                            }
                                            else if (invar < 6)
                                            {
                                                if (getval > highrmsval)
                                                    highrmsval = getval;
                                                if (getval < lowrmsval)
                                                    lowrmsval = getval;
                                            }
                                            else
                                            {
                                                if (getval < lowrip)
                                                    lowrip = getval;
                                                if (getval > highrip)
                                                    highrip = getval;
                                            }
                                        }
                                        if (valdt.CompareTo(nextsite) >= 0)
                                        {   // Passed seconds over filelengths
                                            RMSVolts.AddToList(plotvalgrp, lasttDt, midcount, midval);
                                            plotit = true;
                                        }
                                    }
                                    if (plotit)
                                    {
                                        midval.Reset();
                                        nextsite = valdt.AddSeconds(filelengths); // Move up next period
                                        midcount = 0;
                                    }
                                }
                            }
                            if (midcount > 0)
                            {
                                RMSVolts.AddToList(plotvalgrp, lasttDt, midcount, midval);
                                // As in the watts chart, this zeroes the per-device count before
                                // the next channel reuses it.
                                midcount = 0;
                            }
                            ChartDataSeries series = new ChartDataSeries();
                            C1.Win.C1Chart.ChartSymbolStyle symbolStyle2 = new C1.Win.C1Chart.ChartSymbolStyle();
                            C1.Win.C1Chart.ChartLineStyle lineStyle2 = new C1.Win.C1Chart.ChartLineStyle();
                            string SeriesName = sectitle; // This form labels per site not per file
                            if (m_PeriphList[pidx].note != "")
                                SeriesName += " - " + m_PeriphList[pidx].note;
                            symbolStyle2.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                            series.SymbolStyle = symbolStyle2;

                            lineStyle2.Color = SeriesColorTable[seriescount % SeriesColorTable.Length];
                            seriescount++;
                            lineStyle2.Thickness = 2;
                            series.LineStyle = lineStyle2;
                            series.Label = SeriesName + " - " + m_DCWChanLabels[invar + 9];
                            series.X.CopyDataIn(lasttDt.ToArray());
                            series.Y.CopyDataIn(plotvalgrp.ToArray());

                            series.Display = C1.Win.C1Chart.SeriesDisplayEnum.Both;
                            series.LineStyle.MiterLimit = 0F;

                            // The group must match the axis layout chosen after the loop. DC is
                            // always in group 0. AC moves to group 1 only when DC is shown and
                            // ripple is not. Ripple is in group 1 whenever DC or AC is shown, and
                            // in group 0 when it is the only quantity shown. For example, with DC,
                            // AC and ripple all on, DC and AC share group 0 and ripple takes group
                            // 1.
                            int grpindex = 0;
                            if (invar < 3) // all 3 in 1 group
                                grpindex = 0;
                            else if (invar < 6) // all 3 in 1 group
                            {
                                if (m_DispDCI && !m_DispDCIRip)  // second axis is free when ripple is not shown
                                    grpindex = 1;
                            }
                            else // last 3 in 1 group
                            {
                                if (!m_DispDCI && !m_DispDCIRMS)
                                    grpindex = 0;
                                else
                                    grpindex = 1;
                            }
                            ch.ChartGroups.ChartGroupsCollection[grpindex].ChartData.SeriesList.Add(series);
                        }
                    }
                }
            }

            // The axis layout below follows the same three flags as the group choice above. Each
            // range call passes the range choice held for that quantity along with the low/high
            // collected in the loop.
            if (m_DispDCI || m_DispDCIRMS)
            {
                if (m_DispDCI && m_DispDCIRMS)
                {
                    if (m_DispDCIRip)
                    {
                        ch.ChartArea.AxisY.Text = "AC-DC Current";
                        m_YAxisRangeMenu.SetValues(0, m_DCIRange, m_DCIRangeList);
                        // With DC, AC and ripple all shown, DC and AC share the primary axis. Its
                        // range is the union of both: for example, DC 1.2 to 4.0 and AC 0.5 to 3.1
                        // give 0.5 to 4.0.
                        float dciyvaluelow = lowvalue;
                        float dciyvaluehigh = highvalue;
                        if(lowrmsval < dciyvaluelow)
                            dciyvaluelow = lowrmsval;
                        if(highrmsval > dciyvaluehigh)
                            dciyvaluehigh = highrmsval;

                        SetChartRange(ch, 0, m_DCIRange, dciyvaluelow, dciyvaluehigh);
                    }
                    else
                    {
                        ch.ChartArea.AxisY.Text = "DC Current";
                        m_YAxisRangeMenu.SetValues(0, m_DCIRange, m_DCIRangeList);
                        SetChartRange(ch, 0, m_DCIRange, lowvalue, highvalue);
                        // With DC and AC shown but no ripple, the second axis is free, so AC gets
                        // its own range on axis 1.
                        ch.ChartArea.AxisY2.Text = "AC Current";
                        m_YAxisRangeMenu.SetValues(1, m_DCIRMSRange, m_DCIRangeList);
                        SetChartRange(ch, 1, m_DCIRMSRange, lowrmsval, highrmsval);
                        m_YAxisRangeMenu.SetY2Active(true);
                    }
                }
                else if (m_DispDCI)
                {
                    ch.ChartArea.AxisY.Text = "DC Current";
                    m_YAxisRangeMenu.SetValues(0, m_DCIRange, m_DCIRangeList);
                    SetChartRange(ch, 0, m_DCIRange, lowvalue, highvalue);
                }
                else if (m_DispDCIRMS)
                {
                    ch.ChartArea.AxisY.Text = "AC Current";
                    m_YAxisRangeMenu.SetValues(0, m_DCIRMSRange, m_DCIRangeList);
                    SetChartRange(ch, 0, m_DCIRMSRange, lowrmsval, highrmsval);
                }
                if (m_DispDCIRip)
                {
                    ch.ChartArea.AxisY2.Text = "% Ripple";
                    m_YAxisRangeMenu.SetValues(1, m_DCIRipRange, m_DCIRipRangeList);
                    // When no ripple sample was seen, fixed bounds of 8 and 92 are passed instead
                    // of the unset sentinels.
                    if (lowrip != float.MaxValue && highrip != float.MinValue)
                        SetChartRange(ch, 1, m_DCIRipRange, lowrip, highrip);
                    else
                        SetChartRange(ch, 1, m_DCIRipRange, 8f, 92f);
                    m_YAxisRangeMenu.SetY2Active(true);
                }
                else
                    m_YAxisRangeMenu.SetY2Active(false);
            }
            else if (m_DispDCIRip)
            {
                // With ripple as the only quantity shown, it moves to the primary axis and the
                // second axis is turned off.
                ch.ChartArea.AxisY.Text = "% Ripple";
                m_YAxisRangeMenu.SetValues(0, m_DCIRipRange, m_DCIRipRangeList);
                if (lowrip != float.MaxValue && highrip != float.MinValue)
                    SetChartRange(ch, 0, m_DCIRipRange, lowrip, highrip);
                else
                    SetChartRange(ch, 0, m_DCIRipRange, 8f, 92f);
                m_YAxisRangeMenu.SetY2Active(false);
            }
            else
                m_YAxisRangeMenu.SetY2Active(false);

            hdr.line1 = "";
            hdr.line2 = "";
            hdr.line3 = "";
            // Summary lines are packed upward in the order DC, AC, ripple. With only ripple shown,
            // its text ends up in line1. There are at most three shown quantities, so the array
            // never overflows.
            string[] lines = new string[3];
            int lineidx = 0;
            if(m_DispDCI)
            {
                lines[lineidx] = "DC Lo/Hi: ";
                // The numbers appear only after both ends of the range were set by a real sample,
                // and they are shown to two decimal places.
                if (lowvalue != float.MaxValue && highvalue != float.MinValue)
                    lines[lineidx] += lowvalue.ToString("0.00") + "/" + highvalue.ToString("0.00");
                lineidx++;
            }
            if(m_DispDCIRMS)
            {
                lines[lineidx] = "AC Lo/Hi: ";
                if (lowrmsval != float.MaxValue && highrmsval != float.MinValue)
                    lines[lineidx] += lowrmsval.ToString("0.00") + "/" + highrmsval.ToString("0.00");
                lineidx++;
            }
            if(m_DispDCIRip)
            {
                lines[lineidx] = "Rip Lo/Hi: ";
                if (lowrip != float.MaxValue && highrip != float.MinValue)
                    lines[lineidx] += lowrip.ToString("0.00") + "/" + highrip.ToString("0.00");   
            }
            // All three header lines are assigned from the packed array, replacing the empty
            // strings set above.
            hdr.line1 = lines[0];
            hdr.line2 = lines[1];
            hdr.line3 = lines[2];
        }
        /// <summary>
        /// Fills listBox1 with a "Full Range" entry followed by one DateTime per calendar day of
        /// the data. GetZoomStartEnd later turns the chosen entry back into a time window.
        /// </summary>
        public void FillDateListBox()
        {
            // Starting from midnight of the start day makes the first start day appear even when
            // the data begins partway through it.
            System.DateTime tempdate = StartDate.Date;

            listBox1.Items.Add("Full Range");
            // The loop compares each midnight with the full EndDate, so the end day is included
            // whenever EndDate falls after its own midnight. For example, a start at 14:00 on one
            // day and an end at 09:00 two days later gives three day entries.
            for (; tempdate <= EndDate; tempdate = tempdate.AddDays(1.0))
            {
                listBox1.Items.Add(tempdate.Date);
            }

        }
        /// <summary>
        /// Static, so it can fill any combo box from any list of devices. It clears the box, then
        /// adds each distinct device label in list order. IndexOf on the items compares strings by
        /// value, so repeated labels are added once.
        /// </summary>
        public static void FillContentComboBox(ComboBox combobox, List<PeriphItem> periphlist)
        {
            combobox.Items.Clear();

            for (int i = 0; i < periphlist.Count; i++)
            {
                string typlab = periphlist[i].label;
                if (combobox.Items.IndexOf(typlab) < 0)
                {
                    combobox.Items.Add(typlab);
                }
                // A DW device also makes the labels at positions 4 and 6 of m_PerTypeLabels
                // selectable. GetPType turns those labels back into the PERIPH_TYPE values with
                // those numbers.
                if (periphlist[i].ptype == PERIPH_TYPE.DW)
                {
                    typlab = m_PerTypeLabels[4];
                    if (combobox.Items.IndexOf(typlab) < 0)
                    {
                        combobox.Items.Add(typlab);
                    }
                    typlab = m_PerTypeLabels[6];
                    if (combobox.Items.IndexOf(typlab) < 0)
                    {
                        combobox.Items.Add(typlab);
                    }
                }
            }
        }


        /// <summary>
        /// Maps a device type to the chart title text; only TH takes its title from a field.
        /// </summary>
        private string GetChartTitle(PERIPH_TYPE ptype)
        {
            string charttxt = "";
            if (ptype == PERIPH_TYPE.TH)
                charttxt = m_TempHumChartTitle;
            else if (ptype == PERIPH_TYPE.AP)
                charttxt = "Air Pressure";
            else if (ptype == PERIPH_TYPE.DU)
                charttxt = "Dust Particles";
            else if (ptype == PERIPH_TYPE.DC)
                charttxt = "DC Voltage";
            else if (ptype == PERIPH_TYPE.HT)
                charttxt = "High Temperature";
            else if (ptype == PERIPH_TYPE.DA)
                charttxt = "DC Current";
            else if (ptype == PERIPH_TYPE.DW)
                charttxt = "DC Watts";
            // Any type not listed, NONE for example, returns an empty title.
            return charttxt;
        }
        /// <summary>
        /// Sets the drawing window. An active zoom wins; otherwise the window comes from the date
        /// list selection.
        /// </summary>
        public void GetZoomStartEnd(ref System.DateTime dtStart, ref System.DateTime dtEnd)
        {
            dtStart = m_ZoomStart;
            dtEnd = m_ZoomEnd;
            // m_ZoomStart equal to DateTime.MinValue means no zoom is in effect. Only the start is
            // tested, so m_ZoomEnd is ignored in that case.
            if (dtStart == System.DateTime.MinValue)
            {
                // Convert.ToString turns both the string item and a null selection into text for
                // this comparison; a null selection does not match "Full Range".
                if (System.Convert.ToString(listBox1.SelectedItem) == "Full Range")
                {
                    dtStart = StartDate;
                    dtEnd = EndDate;
                }
                else
                {
                    // A day entry spans from its midnight to the next midnight. The chart filters
                    // use <= dtEnd, so a sample stamped exactly at the next midnight also falls
                    // inside the window.
                    dtStart = System.Convert.ToDateTime(listBox1.SelectedItem).Date;
                    dtEnd = System.Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1.0);
                }
            }
        }
        /// <summary>
        /// Returns the index of the first label that matches, cast to PERIPH_TYPE, so the order of
        /// m_PerTypeLabels must follow the enum's numbering.
        /// </summary>
        public static PERIPH_TYPE GetPType(string ptype)
        {
            for (int i = 0; i < m_PerTypeLabels.Length; i++)
            {
                if (ptype == m_PerTypeLabels[i])
                {
                    return (PERIPH_TYPE)i;
                }
            }
            // A label that is not found, including an empty string, yields NONE.
            return PERIPH_TYPE.NONE;
        }
        /// <summary>
        /// Reads the chart type from the content box. It needs both a content choice and a date
        /// list selection; if either is missing it returns NONE.
        /// </summary>
        private PERIPH_TYPE GetPType()
        {
            if (cmbContent.Text == "" || listBox1.SelectedItem == null)
            {
                return PERIPH_TYPE.NONE;
            }
            return GetPType(cmbContent.Text);
        }
    }
}
