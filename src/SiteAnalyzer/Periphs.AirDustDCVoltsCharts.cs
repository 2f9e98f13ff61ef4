/*
 * Builds the air-pressure, dust and DC-volts charts of the Periphs form from each peripheral's
 * logged samples. Each Fill method walks m_PeriphList in the order given by m_PeriphOrder and
 * keeps the devices of one PERIPH_TYPE. It cuts their samples inside the requested time window
 * into time buckets using RMSVolts.CMPMinMax accumulators and RMSVolts.AddToList, then adds one
 * chart series per displayed channel. Along the way it tracks the lowest and highest displayed
 * value, which set the Y axes through SetChartRange and m_YAxisRangeMenu and fill the Lo/Hi text
 * of the HeaderInfo lines. FillDCVoltsChart first calls UpdateDispFlags, whose m_Disp* flags
 * decide which chart group and axis each volts channel uses.
 */
using C1.Win.C1Chart;
using C1.Win.C1List;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SiteAnalyzer
{
  public partial class Periphs : Form
  {
    /// <summary>
    /// Draws up to three series per air-pressure (AP) device: channel 0 labeled Min, channel 1
    /// labeled Max and channel 2 labeled Avg, each from its own accumulator over the same buckets.
    /// A device is skipped unless at least one of its first three dispvals is set, and only the set
    /// channels get a series. Every series goes to chart group 0 and shares one Y axis.
    /// </summary>
    private void FillAirPressChart(C1Chart ch, DateTime dtStart, DateTime dtEnd, HeaderInfo hdr)
    {
      // Records the peripheral type of the chart being filled, before any series is built.
      m_PerType = PERIPH_TYPE.AP;

      // hival starts at float.MaxValue and only moves down, so it ends as the smallest displayed
      // value; loval starts at float.MinValue and ends as the largest. Both are updated together,
      // so if either still holds its start value after the loop, no displayed sample fell in the
      // window.
      float hival = float.MaxValue;
      float loval = float.MinValue;

      // Counts series across every device of this chart, so consecutive series take successive
      // colors from SeriesColorTable, wrapping around through the modulo.
      int lgcnt = 0;
      for (int i = 0; i < m_PeriphList.Count; i++)
      {
        // m_PeriphOrder maps display position to list index, so devices are drawn and colored in
        // that order; it needs at least m_PeriphList.Count entries.
        int index = m_PeriphOrder[i];

        if (m_PeriphList[index].ptype == PERIPH_TYPE.AP)
        {
          if (m_PeriphList[index].dispvals[0] || m_PeriphList[index].dispvals[1] || m_PeriphList[index].dispvals[2])
          {
            // One value list and one time list per channel, always passed together to AddToList or
            // given a gap point together.
            List<float> avgVals1 = new List<float>();
            List<float> mmVals1 = new List<float>();
            List<float> avgVals3 = new List<float>();

            List<DateTime> dt1 = new List<DateTime>();
            List<DateTime> dmm = new List<DateTime>();
            List<DateTime> dt3 = new List<DateTime>();

            // One accumulator per channel collects the current bucket's samples until it is
            // flushed and Reset.
            RMSVolts.CMPMinMax cmpMinMax1 = new RMSVolts.CMPMinMax();
            RMSVolts.CMPMinMax mmMinMax = new RMSVolts.CMPMinMax();
            RMSVolts.CMPMinMax cmpMinMax3 = new RMSVolts.CMPMinMax();

            TimeSpan diffTime = new TimeSpan(0);

            diffTime = dtEnd.Subtract(dtStart);

            int cnt = 0;

            // Bucket width in seconds aims at about 1200 points across the window: a 24-hour
            // window is 86400 s, giving 72 s buckets. The cast truncates TotalSeconds before the
            // integer division, and a window under 1200 s gives 0, which the next check raises to
            // 1 s.
            int incValue = (int)diffTime.TotalSeconds / 1200;
            if (incValue < 1)
            {
              incValue = 1;
            }

            // The first bucket closes at the first in-range sample at or after dtStart plus one
            // bucket width.
            DateTime avgTime = dtStart.AddSeconds(incValue);

            string pidString = m_PeriphList[index].pidstr;

            int logcnt = m_PeriphList[index].logvals.Count;
            for (int j = 0; j < logcnt; j++)
            {
              DateTime dt = m_PeriphList[index].logvals[j].dt;
              bool bSkip = false;

              // Only samples with dtStart <= dt <= dtEnd are used; others leave the bucket state
              // untouched.
              if (dt >= dtStart && dt <= dtEnd)
              {
                float v1 = m_PeriphList[index].logvals[j].vals[0];
                float v2 = m_PeriphList[index].logvals[j].vals[1];
                float v3 = m_PeriphList[index].logvals[j].vals[2];
                // A channel-0 value of float.MaxValue marks a gap. Any open bucket is flushed
                // first, then a float.MaxValue point at the gap's time is added to all three
                // channels' lists, so each series gets the same marker point. Only channel 0 is
                // tested; channels 1 and 2 of such a sample are not read.
                if (v1 == float.MaxValue)
                {
                  if (cnt > 0)
                  {
                    RMSVolts.AddToList(avgVals1, dt1, cnt, cmpMinMax1);
                    RMSVolts.AddToList(mmVals1, dmm, cnt, mmMinMax);

                    RMSVolts.AddToList(avgVals3, dt3, cnt, cmpMinMax3);
                  }

                  avgVals1.Add(float.MaxValue);
                  dt1.Add(dt);
                  mmVals1.Add(float.MaxValue);
                  dmm.Add(dt);

                  avgVals3.Add(float.MaxValue);
                  dt3.Add(dt);

                  bSkip = true;
                }
                else
                {
                  // All three channels are accumulated whether or not they are displayed, so the
                  // three series share bucket boundaries and one count.
                  cmpMinMax1.Add(v1, dt);
                  mmMinMax.Add(v2, dt);
                  cmpMinMax3.Add(v3, dt);

                  cnt += 1;

                  // The overall low/high only takes displayed channels, so hidden channels don't
                  // widen the axis; a float.MaxValue in channel 1 or 2 is left out here.
                  if (v1 != float.MaxValue && m_PeriphList[index].dispvals[0])
                  {
                    if (v1 < hival)
                    {
                      hival = v1;
                    }

                    if (v1 > loval)
                    {
                      loval = v1;
                    }
                  }

                  if (v2 != float.MaxValue && m_PeriphList[index].dispvals[1])
                  {
                    if (v2 < hival)
                    {
                      hival = v2;
                    }

                    if (v2 > loval)
                    {
                      loval = v2;
                    }
                  }

                  if (v3 != float.MaxValue && m_PeriphList[index].dispvals[2])
                  {
                    if (v3 < hival)
                    {
                      hival = v3;
                    }

                    if (v3 > loval)
                    {
                      loval = v3;
                    }
                  }

                  // A sample at or past avgTime closes the bucket and is counted in it. With 72 s
                  // buckets from time 0 and samples at 0, 30, 60 and 90 s, the one at 90 s closes
                  // the bucket with cnt 4, and the next boundary is 90 + 72 = 162 s.
                  if (dt.CompareTo(avgTime) >= 0)
                  {
                    RMSVolts.AddToList(avgVals1, dt1, cnt, cmpMinMax1);
                    RMSVolts.AddToList(mmVals1, dmm, cnt, mmMinMax);

                    RMSVolts.AddToList(avgVals3, dt3, cnt, cmpMinMax3);

                    bSkip = true;
                  }
                }

                // After a flush or a gap the accumulators and count restart, and the next boundary
                // is measured from this sample's time rather than from the previous boundary, so
                // bucket edges follow the data.
                if (bSkip)
                {
                  cmpMinMax1.Reset();
                  mmMinMax.Reset();
                  cmpMinMax3.Reset();

                  avgTime = dt.AddSeconds(incValue);

                  cnt = 0;
                }
              }
            }

            // Flushes the last partly filled bucket; without it the samples after the final
            // boundary would not be plotted.
            if (cnt > 0)
            {
              RMSVolts.AddToList(avgVals1, dt1, cnt, cmpMinMax1);
              RMSVolts.AddToList(mmVals1, dmm, cnt, mmMinMax);

              RMSVolts.AddToList(avgVals3, dt3, cnt, cmpMinMax3);
            }

            #region Formatting
            // Each series is a line of thickness 2 with no symbols; X takes bucket times and Y the
            // values from the matching pair of lists.
            ChartDataSeries DataSeries0 = new ChartDataSeries();
            ChartSymbolStyle symStyle0 = new ChartSymbolStyle();
            ChartLineStyle lineStyle0 = new ChartLineStyle();

            // Labels are the device's pidstr, plus its note when that is not empty, plus a channel
            // suffix.
            string labelStr = pidString;
            if (m_PeriphList[index].note != "")
            {
              labelStr += " - " + m_PeriphList[index].note;
            }

            if (m_PeriphList[index].dispvals[0])
            {
              symStyle0.Shape = SymbolShapeEnum.None;
              DataSeries0.SymbolStyle = symStyle0;

              lineStyle0.Color = SeriesColorTable[lgcnt % SeriesColorTable.Length];
              lgcnt += 1;
              lineStyle0.Thickness = 2;
              DataSeries0.LineStyle = lineStyle0;

              DataSeries0.Label = labelStr + " - Min";
              DataSeries0.X.CopyDataIn(dt1.ToArray());
              DataSeries0.Y.CopyDataIn(avgVals1.ToArray());
              DataSeries0.Display = SeriesDisplayEnum.AutoDetect;
              DataSeries0.LineStyle.MiterLimit = 0;

              ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(DataSeries0);
            }

            if (m_PeriphList[index].dispvals[1])
            {
              DataSeries0 = new ChartDataSeries();
              symStyle0 = new ChartSymbolStyle();
              lineStyle0 = new ChartLineStyle();

              symStyle0.Shape = SymbolShapeEnum.None;
              DataSeries0.SymbolStyle = symStyle0;

              lineStyle0.Color = SeriesColorTable[lgcnt % SeriesColorTable.Length];
              lgcnt += 1;
              lineStyle0.Thickness = 2;
              DataSeries0.LineStyle = lineStyle0;

              DataSeries0.Label = labelStr + " - Max";
              DataSeries0.X.CopyDataIn(dmm.ToArray());
              DataSeries0.Y.CopyDataIn(mmVals1.ToArray());
              DataSeries0.Display = SeriesDisplayEnum.AutoDetect;
              DataSeries0.LineStyle.MiterLimit = 0;

              ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(DataSeries0);
            }

            if (m_PeriphList[index].dispvals[2])
            {
              DataSeries0 = new ChartDataSeries();
              symStyle0 = new ChartSymbolStyle();
              lineStyle0 = new ChartLineStyle();

              symStyle0.Shape = SymbolShapeEnum.None;
              DataSeries0.SymbolStyle = symStyle0;

              lineStyle0.Color = SeriesColorTable[lgcnt % SeriesColorTable.Length];
              lgcnt += 1;
              lineStyle0.Thickness = 2;
              DataSeries0.LineStyle = lineStyle0;

              DataSeries0.Label = labelStr + " - Avg";
              DataSeries0.X.CopyDataIn(dt3.ToArray());
              DataSeries0.Y.CopyDataIn(avgVals3.ToArray());
              DataSeries0.Display = SeriesDisplayEnum.AutoDetect;
              DataSeries0.LineStyle.MiterLimit = 0;

              ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(DataSeries0);
            }
            #endregion
          }
        }
      }

      // Axis title and range are set once after all devices, using the m_APRange setting for axis
      // index 0 and the low/high found over every displayed AP channel.
      ch.ChartArea.AxisY.Text = "Air Pressure (PSI)";
      m_YAxisRangeMenu.SetValues(0, m_APRange, m_APRangeList);

      SetChartRange(ch, 0, m_APRange, hival, loval);

      // All three header lines are cleared first; only line1 gets text, and only when a displayed
      // sample fell in the window, shown with no decimals, smallest value first.
      hdr.line1 = "";
      hdr.line2 = "";
      hdr.line3 = "";
      if (hival != float.MaxValue && loval != float.MinValue)
      {
        hdr.line1 = "Lo/Hi: " + hival.ToString("0") + "/" + loval.ToString("0");
      }
    }

    /// <summary>
    /// Draws one series per dust (DU) device whose channel 0 is displayed, using the same bucketing
    /// as the air-pressure chart but with a single channel and accumulator. Low/high here take
    /// every non-gap channel-0 sample of those devices, and the Y axis uses the m_DURange setting.
    /// </summary>
    private void FillDustChart(C1Chart ch, DateTime dtStart, DateTime dtEnd, HeaderInfo hdr)
    {
      m_PerType = PERIPH_TYPE.DU;

      float hival = float.MaxValue;
      float loval = float.MinValue;

      int lgcnt = 0;

      for (int i = 0; i < m_PeriphList.Count; i++)
      {
        int index = m_PeriphOrder[i];

        // Devices whose channel 0 is hidden are skipped entirely, including their low/high.
        if (m_PeriphList[index].ptype == PERIPH_TYPE.DU && m_PeriphList[index].dispvals[0])
        {
          List<DateTime> dt1 = new List<DateTime>();
          List<float> vals1 = new List<float>();

          RMSVolts.CMPMinMax cmpMinMax1 = new RMSVolts.CMPMinMax();

          TimeSpan diffTime = new TimeSpan(0);

          diffTime = dtEnd.Subtract(dtStart);

          int cnt = 0;

          int incValue = (int)diffTime.TotalSeconds / 1200;
          if (incValue < 1)
          {
            incValue = 1;
          }

          DateTime avgTime = dtStart.AddSeconds(incValue);

          string pidString = m_PeriphList[index].pidstr;

          int logcnt = m_PeriphList[index].logvals.Count;
          for (int j = 0; j < logcnt; j++)
          {
            DateTime dt = m_PeriphList[index].logvals[j].dt;
            bool bSkip = false;

            if (dt >= dtStart && dt <= dtEnd)
            {
              float v1 = m_PeriphList[index].logvals[j].vals[0];

              // A float.MaxValue sample flushes any open bucket, then adds a float.MaxValue point
              // at that time and starts a new bucket from it.
              if (v1 == float.MaxValue)
              {
                if (cnt > 0)
                  RMSVolts.AddToList(vals1, dt1, cnt, cmpMinMax1);
                vals1.Add(float.MaxValue);
                dt1.Add(dt);
                bSkip = true;
              }
              else
              {
                cmpMinMax1.Add(v1, dt);

                cnt += 1;

                if (v1 > loval)
                {
                  loval = v1;
                }

                if (v1 < hival)
                {
                  hival = v1;
                }

                // Same boundary rule as the air-pressure chart: the sample reaching avgTime is
                // counted in the bucket it closes.
                if (dt.CompareTo(avgTime) >= 0)
                {
                  RMSVolts.AddToList(vals1, dt1, cnt, cmpMinMax1);
                  bSkip = true;
                }
              }

              if (bSkip)
              {
                cmpMinMax1.Reset();

                avgTime = dt.AddSeconds(incValue);

                cnt = 0;
              }
            }
          }

          if (cnt > 0)
          {
            RMSVolts.AddToList(vals1, dt1, cnt, cmpMinMax1);
          }

          #region Formatting
          ChartDataSeries DataSeries0 = new ChartDataSeries();
          ChartSymbolStyle symStyle0 = new ChartSymbolStyle();
          ChartLineStyle lineStyle0 = new ChartLineStyle();

          string labelStr = pidString;
          if (m_PeriphList[index].note != "")
          {
            labelStr += " - " + m_PeriphList[index].note;
          }

          if (m_PeriphList[index].dispvals[0])
          {
            symStyle0.Shape = SymbolShapeEnum.None;
            DataSeries0.SymbolStyle = symStyle0;

            lineStyle0.Color = SeriesColorTable[lgcnt % SeriesColorTable.Length];
            lgcnt += 1;
            lineStyle0.Thickness = 2;
            DataSeries0.LineStyle = lineStyle0;

            // No channel suffix, since only one channel per device is drawn.
            DataSeries0.Label = labelStr;
            DataSeries0.X.CopyDataIn(dt1.ToArray());
            DataSeries0.Y.CopyDataIn(vals1.ToArray());
            DataSeries0.Display = SeriesDisplayEnum.AutoDetect;
            DataSeries0.LineStyle.MiterLimit = 0;

            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(DataSeries0);
          }
          #endregion
        }
      }

      ch.ChartArea.AxisY.Text = "Particle Count (Particls/FT3)";
      m_YAxisRangeMenu.SetValues(0, m_DURange, m_DURangeList);

      SetChartRange(ch, 0, m_DURange, hival, loval);

      hdr.line1 = "";
      hdr.line2 = "";
      hdr.line3 = "";
      if (hival != float.MaxValue && loval != float.MinValue)
      {
        hdr.line1 = "Lo/Hi: " + hival.ToString("0") + "/" + loval.ToString("0");
      }
    }

    /// <summary>
    /// Recomputes the six m_Disp* flags from every device's dispvals. Any displayed channel of a DC
    /// device sets m_DispDCV, and any of a DA device sets m_DispDCI, whatever its index. DW
    /// channels count in groups of three: 0–2 DC volts, 3–5 volts RMS, 6–8 volts ripple, 9–11 DC
    /// current, 12–14 current RMS, 15–17 current ripple; indexes 18 and above set nothing. For
    /// example, a DW device showing only channel 7 sets m_DispDCVRip alone.
    /// </summary>
    private void UpdateDispFlags()
    {
      // Cleared first so flags from an earlier selection don't carry over; a flag is only ever set
      // to true in the loop.
      m_DispDCV = false;
      m_DispDCVRMS = false;
      m_DispDCVRip = false;

      m_DispDCI = false;
      m_DispDCIRMS = false;
      m_DispDCIRip = false;
      for (int i = 0; i < m_PeriphList.Count; i++)
      {
        int index = m_PeriphOrder[i];
        if (m_PeriphList[index].ptype == PERIPH_TYPE.DC)
        {
          for (int j = 0; j < m_PeriphList[index].dispvals.Length; j++)
          {
            if (m_PeriphList[index].dispvals[j])
            {
              m_DispDCV = true;
            }
          }
        }
        else if (m_PeriphList[index].ptype == PERIPH_TYPE.DA)
        {
          for (int j = 0; j < m_PeriphList[index].dispvals.Length; j++)
          {
            if (m_PeriphList[index].dispvals[j])
            {
              m_DispDCI = true;
            }
          }
        }
        else if (m_PeriphList[index].ptype == PERIPH_TYPE.DW)
        {
          for (int j = 0; j < m_PeriphList[index].dispvals.Length; j++)
          {
            if (m_PeriphList[index].dispvals[j])
            {
              if (j < 3)
              {
                m_DispDCV = true;
              }
              else if (j < 6)
              {
                m_DispDCVRMS = true;
              }
              else if (j < 9)
              {
                m_DispDCVRip = true;
              }
              else if (j < 12)
              {
                m_DispDCI = true;
              }
              else if (j < 15)
              {
                m_DispDCIRMS = true;
              }
              else if (j < 18)
              {
                m_DispDCIRip = true;
              }
            }
          }
        }
      }    
    }

    /// <summary>
    /// Draws DC devices as three Min/Max/Avg series in group 0, as the air-pressure chart does, and
    /// DW devices as one series per displayed channel 0–8; DW channels 9 and above are not drawn
    /// here. Three low/high pairs are kept: pair 1 for DC devices and DW channels 0–2, pair 2 for
    /// DW channels 3–5, pair 3 for DW channels 6–8. Those pairs and the m_Disp* flags then choose
    /// the axis titles, which axes are active, and the header lines.
    /// </summary>
    private void FillDCVoltsChart(C1Chart ch, DateTime dtStart, DateTime dtEnd, HeaderInfo hdr)
    {
      m_PerType = PERIPH_TYPE.DC;

      // As in the other charts, each hival ends as the smallest value and each loval as the
      // largest.
      float hival1 = float.MaxValue;
      float loval1 = float.MinValue;

      float hival2 = float.MaxValue;
      float loval2 = float.MinValue;

      float hival3 = float.MaxValue;
      float loval3 = float.MinValue;

      int lgcnt = 0;

      // Must run before the device loop: DW series placement reads m_DispDCV and m_DispDCVRip, and
      // the axis setup after the loop reads all three volts flags.
      UpdateDispFlags();

      for (int i = 0; i < m_PeriphList.Count; i++)
      {
        int index = m_PeriphOrder[i];

        if (m_PeriphList[index].ptype == PERIPH_TYPE.DC)
        {
          if (m_PeriphList[index].dispvals[0] || m_PeriphList[index].dispvals[1] || m_PeriphList[index].dispvals[2])
          {
            List<float> avgVals1 = new List<float>();
            List<float> mmVals1 = new List<float>();
            List<float> avgVals3 = new List<float>();

            List<DateTime> dt1 = new List<DateTime>();
            List<DateTime> dmm = new List<DateTime>();
            List<DateTime> dt3 = new List<DateTime>();

            RMSVolts.CMPMinMax cmpMinMax1 = new RMSVolts.CMPMinMax();
            RMSVolts.CMPMinMax mmMinMax = new RMSVolts.CMPMinMax();
            RMSVolts.CMPMinMax cmpMinMax3 = new RMSVolts.CMPMinMax();

            TimeSpan diffTime = new TimeSpan(0);

            diffTime = dtEnd.Subtract(dtStart);

            int cnt = 0;

            int incValue = (int)diffTime.TotalSeconds / 1200;
            if (incValue < 1)
            {
              incValue = 1;
            }

            DateTime avgTime = dtStart.AddSeconds(incValue);

            string pidString = m_PeriphList[index].pidstr;

            int logcnt = m_PeriphList[index].logvals.Count;
            for (int j = 0; j < logcnt; j++)
            {
              DateTime dt = m_PeriphList[index].logvals[j].dt;
              bool bSkip = false;

              if (dt >= dtStart && dt <= dtEnd)
              {
                float v1 = m_PeriphList[index].logvals[j].vals[0];
                float v2 = m_PeriphList[index].logvals[j].vals[1];
                float v3 = m_PeriphList[index].logvals[j].vals[2];
                if (v1 == float.MaxValue)
                {
                  if (cnt > 0)
                  {
                    RMSVolts.AddToList(avgVals1, dt1, cnt, cmpMinMax1);
                    RMSVolts.AddToList(mmVals1, dmm, cnt, mmMinMax);

                    RMSVolts.AddToList(avgVals3, dt3, cnt, cmpMinMax3);
                  }

                  avgVals1.Add(float.MaxValue);
                  dt1.Add(dt);
                  mmVals1.Add(float.MaxValue);
                  dmm.Add(dt);

                  avgVals3.Add(float.MaxValue);
                  dt3.Add(dt);

                  bSkip = true;
                }
                else
                {
                  cmpMinMax1.Add(v1, dt);
                  mmMinMax.Add(v2, dt);
                  cmpMinMax3.Add(v3, dt);

                  cnt += 1;

                  // DC devices feed pair 1 for all three channels, only for channels that are
                  // displayed.
                  if (v1 != float.MaxValue && m_PeriphList[index].dispvals[0])
                  {
                    if (v1 < hival1)
                    {
                      hival1 = v1;
                    }

                    if (v1 > loval1)
                    {
                      loval1 = v1;
                    }
                  }

                  if (v2 != float.MaxValue && m_PeriphList[index].dispvals[1])
                  {
                    if (v2 < hival1)
                    {
                      hival1 = v2;
                    }

                    if (v2 > loval1)
                    {
                      loval1 = v2;
                    }
                  }

                  if (v3 != float.MaxValue && m_PeriphList[index].dispvals[2])
                  {
                    if (v3 < hival1)
                    {
                      hival1 = v3;
                    }

                    if (v3 > loval1)
                    {
                      loval1 = v3;
                    }
                  }

                  if (dt.CompareTo(avgTime) >= 0)
                  {
                    RMSVolts.AddToList(avgVals1, dt1, cnt, cmpMinMax1);
                    RMSVolts.AddToList(mmVals1, dmm, cnt, mmMinMax);

                    RMSVolts.AddToList(avgVals3, dt3, cnt, cmpMinMax3);

                    bSkip = true;
                  }
                }

                if (bSkip)
                {
                  cmpMinMax1.Reset();
                  mmMinMax.Reset();
                  cmpMinMax3.Reset();

                  avgTime = dt.AddSeconds(incValue);

                  cnt = 0;
                }
              }
            }

            if (cnt > 0)
            {
              RMSVolts.AddToList(avgVals1, dt1, cnt, cmpMinMax1);
              RMSVolts.AddToList(mmVals1, dmm, cnt, mmMinMax);

              RMSVolts.AddToList(avgVals3, dt3, cnt, cmpMinMax3);
            }

            #region Formatting
            ChartDataSeries DataSeries0 = new ChartDataSeries();
            ChartSymbolStyle symStyle0 = new ChartSymbolStyle();
            ChartLineStyle lineStyle0 = new ChartLineStyle();

            string labelStr = pidString;
            if (m_PeriphList[index].note != "")
            {
              labelStr += " - " + m_PeriphList[index].note;
            }

            if (m_PeriphList[index].dispvals[0])
            {
              symStyle0.Shape = SymbolShapeEnum.None;
              DataSeries0.SymbolStyle = symStyle0;

              lineStyle0.Color = SeriesColorTable[lgcnt % SeriesColorTable.Length];
              lgcnt += 1;
              lineStyle0.Thickness = 2;
              DataSeries0.LineStyle = lineStyle0;

              DataSeries0.Label = labelStr + " - Min";
              DataSeries0.X.CopyDataIn(dt1.ToArray());
              DataSeries0.Y.CopyDataIn(avgVals1.ToArray());
              DataSeries0.Display = SeriesDisplayEnum.AutoDetect;
              DataSeries0.LineStyle.MiterLimit = 0;

              ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(DataSeries0);
            }

            if (m_PeriphList[index].dispvals[1])
            {
              DataSeries0 = new ChartDataSeries();
              symStyle0 = new ChartSymbolStyle();
              lineStyle0 = new ChartLineStyle();

              symStyle0.Shape = SymbolShapeEnum.None;
              DataSeries0.SymbolStyle = symStyle0;

              lineStyle0.Color = SeriesColorTable[lgcnt % SeriesColorTable.Length];
              lgcnt += 1;
              lineStyle0.Thickness = 2;
              DataSeries0.LineStyle = lineStyle0;

              DataSeries0.Label = labelStr + " - Max";
              DataSeries0.X.CopyDataIn(dmm.ToArray());
              DataSeries0.Y.CopyDataIn(mmVals1.ToArray());
              DataSeries0.Display = SeriesDisplayEnum.AutoDetect;
              DataSeries0.LineStyle.MiterLimit = 0;

              ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(DataSeries0);
            }

            if (m_PeriphList[index].dispvals[2])
            {
              DataSeries0 = new ChartDataSeries();
              symStyle0 = new ChartSymbolStyle();
              lineStyle0 = new ChartLineStyle();

              symStyle0.Shape = SymbolShapeEnum.None;
              DataSeries0.SymbolStyle = symStyle0;

              lineStyle0.Color = SeriesColorTable[lgcnt % SeriesColorTable.Length];
              lgcnt += 1;
              lineStyle0.Thickness = 2;
              DataSeries0.LineStyle = lineStyle0;

              DataSeries0.Label = labelStr + " - Avg";
              DataSeries0.X.CopyDataIn(dt3.ToArray());
              DataSeries0.Y.CopyDataIn(avgVals3.ToArray());
              DataSeries0.Display = SeriesDisplayEnum.AutoDetect;
              DataSeries0.LineStyle.MiterLimit = 0;

              ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(DataSeries0);
            }
            #endregion
          }
        }
        else if (m_PeriphList[index].ptype == PERIPH_TYPE.DW)
        {
          // The bucket width is worked out once per DW device and used for each of its channels.
          TimeSpan diffTime = new TimeSpan(0);

          diffTime = dtEnd.Subtract(dtStart);

          // cnt is declared once per DW device, outside the channel loop, and is cleared after
          // each channel's final flush so no count carries into the next channel's first bucket.
          int cnt = 0;

          int incValue = (int)diffTime.TotalSeconds / 1200;
          if (incValue < 1)
          {
            incValue = 1;
          }

          // Each displayed channel j from 0 to 8 gets its own pass over the whole log, its own
          // accumulator and lists, and a boundary restarting at dtStart plus one bucket width.
          for (int j = 0; j < 9; j++)
          {
            if (m_PeriphList[index].dispvals[j])
            {
              List<float> avgVals = new List<float>();
              List<DateTime> dt = new List<DateTime>();
              RMSVolts.CMPMinMax minMax = new RMSVolts.CMPMinMax();

              DateTime avgTime = dtStart.AddSeconds(incValue);

              string pidString = m_PeriphList[index].pidstr;

              int logcnt = m_PeriphList[index].logvals.Count;
              for (int k = 0; k < logcnt; k++)
              {
                DateTime tmpdt = m_PeriphList[index].logvals[k].dt;
                bool bSkip = false;

                if (tmpdt >= dtStart && tmpdt <= dtEnd)
                {
                  float v = m_PeriphList[index].logvals[k].vals[j];

                  // The gap test is per channel here: only channel j's value is checked, so a gap
                  // in one channel does not break the series of another.
                  if (v == float.MaxValue)
                  {
                    if (cnt > 0)
                      RMSVolts.AddToList(avgVals, dt, cnt, minMax);

                    avgVals.Add(float.MaxValue);
                    dt.Add(tmpdt);
                    bSkip = true;
                  }
                  else
                  {
                    minMax.Add(v, tmpdt);

                    cnt += 1;

                    if (v != float.MaxValue)
                    {
                      // Channel j picks its low/high pair: 0–2 pair 1, 3–5 pair 2, 6–8 pair 3.
                      // Every non-gap value counts, since the channel is already known to be
                      // displayed.
                      if (j < 3)
                      {
                        if (v < hival1)
                        {
                          hival1 = v;
                        }

                        if (v > loval1)
                        {
                          loval1 = v;
                        }
                      }
                      else if (j < 6)
                      {
                        if (v < hival2)
                        {
                          hival2 = v;
                        }

                        if (v > loval2)
                        {
                          loval2 = v;
                        }
                      }
                      else 
                      {
                        if (v < hival3)
                        {
                          hival3 = v;
                        }

                        if (v > loval3)
                        {
                          loval3 = v;
                        }
                      }
                    }

                    if (tmpdt.CompareTo(avgTime) >= 0)
                    {
                      RMSVolts.AddToList(avgVals, dt, cnt, minMax);
                      bSkip = true;
                    }
                  }

                  if (bSkip)
                  {
                    minMax.Reset();

                    avgTime = tmpdt.AddSeconds(incValue);

                    cnt = 0;
                  }
                }
              }

              if (cnt > 0)
              {
                RMSVolts.AddToList(avgVals, dt, cnt, minMax);
                cnt = 0;
              }

              #region Formatting
              ChartDataSeries DataSeries0 = new ChartDataSeries();
              ChartSymbolStyle symStyle0 = new ChartSymbolStyle();
              ChartLineStyle lineStyle0 = new ChartLineStyle();

              string labelStr = pidString;
              if (m_PeriphList[index].note != "")
              {
                labelStr += " - " + m_PeriphList[index].note;
              }

              symStyle0.Shape = SymbolShapeEnum.None;
              DataSeries0.SymbolStyle = symStyle0;

              lineStyle0.Color = SeriesColorTable[lgcnt % SeriesColorTable.Length];
              lgcnt += 1;
              lineStyle0.Thickness = 2;
              DataSeries0.LineStyle = lineStyle0;

              // m_DCWChanLabels needs an entry for each index 0 through 8.
              DataSeries0.Label = labelStr + " - " + m_DCWChanLabels[j];
              DataSeries0.X.CopyDataIn(dt.ToArray());
              DataSeries0.Y.CopyDataIn(avgVals.ToArray());
              DataSeries0.Display = SeriesDisplayEnum.AutoDetect;
              DataSeries0.LineStyle.MiterLimit = 0;

              // Chooses the chart group to match the axis setup below. Channels 0–2 always use
              // group 0. Channels 3–5 use group 1 only when DC volts are shown without ripple,
              // putting AC on the second axis; with ripple they share group 0 with DC volts, and
              // without DC volts they are alone on group 0. Channels 6–8 use group 1 when DC or AC
              // volts are shown, otherwise group 0. Example: DC and AC shown, no ripple, so a
              // channel-4 series goes to group 1.
              int series = 0;
              if (j < 3)
              {
                series = 0;
              }
              else if (j < 6)
              {
                if (m_DispDCV)
                {
                  if (m_DispDCVRip)
                  {
                    series = 0;
                  }
                  else
                  {
                    series = 1;
                  }
                }
              }
              else if (m_DispDCV || m_DispDCVRMS)
              {
                series = 1;
              }

              ch.ChartGroups.ChartGroupsCollection[series].ChartData.SeriesList.Add(DataSeries0);
              #endregion
            }
          }
        }
      }

      // Four layouts follow from the flags. DC and AC with ripple share AxisY, titled AC-DC Volts,
      // with ripple on AxisY2. DC and AC without ripple split, DC on AxisY and AC on AxisY2. A
      // single volts kind sits alone on AxisY, with ripple on AxisY2 if shown. Ripple alone takes
      // AxisY. With nothing shown, only the second axis is switched off.
      if (m_DispDCV || m_DispDCVRMS)
      {
        if (m_DispDCV && m_DispDCVRMS)
        {
          if (m_DispDCVRip)
          {
            ch.ChartArea.AxisY.Text = "AC-DC Volts";
            m_YAxisRangeMenu.SetValues(0, m_DCVRange, m_DCVRangeList);

            // The shared axis spans both pairs: the lower of the two smallest values and the
            // higher of the two largest. For DC 11.8–12.6 and AC 0.2–0.9 that gives 0.2–12.6.
            float hival = hival1;
            float loval = loval1;
            if (hival2 < hival)
            {
              hival = hival2;
            }

            if (loval2 > loval)
            {
              loval = loval2;
            }

            SetChartRange(ch, 0, m_DCVRange, hival, loval);
          }
          else
          {
            ch.ChartArea.AxisY.Text = "DC Volts";
            m_YAxisRangeMenu.SetValues(0, m_DCVRange, m_DCVRangeList);
            SetChartRange(ch, 0, m_DCVRange, hival1, loval1);

            ch.ChartArea.AxisY2.Text = "AC Volts";
            // AC volts keep their own range setting, m_DCVRMSRange, on axis index 1 while sharing
            // the range list of the DC volts menu.
            m_YAxisRangeMenu.SetValues(1, m_DCVRMSRange, m_DCVRangeList);
            SetChartRange(ch, 1, m_DCVRMSRange, hival2, loval2);

            m_YAxisRangeMenu.SetY2Active(true);
          }
        }
        else if (m_DispDCV)
        {
          ch.ChartArea.AxisY.Text = "DC Volts";
          m_YAxisRangeMenu.SetValues(0, m_DCVRange, m_DCVRangeList);
          SetChartRange(ch, 0, m_DCVRange, hival1, loval1);
        }
        else if (m_DispDCVRMS)
        {
          ch.ChartArea.AxisY.Text = "AC Volts";
          m_YAxisRangeMenu.SetValues(0, m_DCVRMSRange, m_DCVRangeList);
          SetChartRange(ch, 0, m_DCVRMSRange, hival2, loval2);
        }

        if (m_DispDCVRip)
        {
          ch.ChartArea.AxisY2.Text = "% Ripple";
          m_YAxisRangeMenu.SetValues(1, m_DCVRipRange, m_DCVRipRangeList);

          // When no ripple sample was seen, fixed bounds 8 and 92 are passed instead of the
          // untouched start values.
          if (hival3 != float.MaxValue)
          {
            // The ripple axis range here is m_DCVRipRange, the same setting given to the range
            // menu above.
            SetChartRange(ch, 1, m_DCVRipRange, hival3, loval3);
          }
          else
          {
            SetChartRange(ch, 1, m_DCVRipRange, 8, 92);
          }

          m_YAxisRangeMenu.SetY2Active(true);
        }
        else
        {
          // Without ripple, the second axis is active only in the split DC/AC layout.
          m_YAxisRangeMenu.SetY2Active(m_DispDCV && m_DispDCVRMS);
        }
      }
      else if (m_DispDCVRip)
      {
        ch.ChartArea.AxisY.Text = "% Ripple";
        m_YAxisRangeMenu.SetValues(0, m_DCVRipRange, m_DCVRipRangeList);

        // Same fallback as in the layout above when no ripple value was seen.
        if (hival3 != float.MaxValue)
        {
          SetChartRange(ch, 0, m_DCVRipRange, hival3, loval3);
        }
        else
        {
          SetChartRange(ch, 0, m_DCVRipRange, 8, 92);
        }

        m_YAxisRangeMenu.SetY2Active(false);
      }
      else
      {
        m_YAxisRangeMenu.SetY2Active(false);
      }

      // Header lines are filled in the order DC, AC, ripple, skipping kinds not shown, so shown
      // kinds move up. For example, with only AC and ripple shown, line1 reads "AC Lo/Hi: ..." and
      // line2 "Rip Lo/Hi: ...". strLines entries left unfilled stay null, so those header lines
      // end up null rather than empty. A shown kind with no samples in the window keeps only its
      // title text.
      hdr.line1 = "";
      hdr.line2 = "";
      hdr.line3 = "";
      string[] strLines = new string[3];
      int linecnt = 0;
      if (m_DispDCV)
      {
        strLines[linecnt] = "DC Lo/Hi: ";
        if (hival1 != float.MaxValue && loval1 != float.MinValue)
        {
          strLines[linecnt] += hival1.ToString("0.00") + "/" + loval1.ToString("0.00");
        }
        linecnt++;
      }

      if (m_DispDCVRMS)
      {
        strLines[linecnt] = "AC Lo/Hi: ";
        if (hival2 != float.MaxValue && loval2 != float.MinValue)
        {
          strLines[linecnt] += hival2.ToString("0.00") + "/" + loval2.ToString("0.00");
        }
        linecnt++;
      }

      // Ripple is the last possible entry, so linecnt needs no further increment; at most three
      // kinds can fill the three slots.
      if (m_DispDCVRip)
      {
        strLines[linecnt] = "Rip Lo/Hi: ";
        if (hival3 != float.MaxValue && loval3 != float.MinValue)
        {
          strLines[linecnt] += hival3.ToString("0.00") + "/" + loval3.ToString("0.00");
        }
      }

      hdr.line1 = strLines[0];
      hdr.line2 = strLines[1];
      hdr.line3 = strLines[2];
    }
  }
}
