/*
 * Loads logged RMS-voltage or voltage-imbalance data into the form's chart, then lays out the
 * chart and the controls around it. There are three views: one channel, several channels overlaid,
 * or one of the imbalance views on channels 12, 13 and 14. The parameterless FillChart reads the
 * zoom window, channel choice, Min/Max/Avg check boxes and Y-axis settings into a ChartCfg. It
 * passes that to FillChart(chart, cfg) or FillMultiChart, which add series through Fill, FillVImb
 * and AddSeries and then set the axes with SetXRange and SetYRange. The lo/hi arrays in cfg.hdr
 * are reset before loading and read afterwards by SetYRange and GetHeaderStrings, and DrawForm
 * positions everything last. The channel radio buttons and date list refill through FillChart,
 * while the tooltip and double-click handlers read back the series that Fill added.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Chart;

namespace SiteAnalyzer
{
	public partial class RMSVolts : System.Windows.Forms.Form
	{
        /// <summary>
        /// Decides which storage format holds the three channels behind the chosen imbalance view
        /// and hands the reading to the ASCII or binary loader. It returns false when neither
        /// format has a complete set of three files, so the caller adds no imbalance series. It is
        /// only reached for channels 12, 13 and 14.
        /// </summary>
        private bool GetVImbData(ChartCfg chartcfg, ref VImbData vimbd)
        {
            // The site path is given a trailing backslash so that file base names can be appended
            // directly.
            String currpath = SitePanel.GetSitePath();
            if (!currpath.EndsWith("\\"))
                currpath += "\\";

            // Channel 12 selects the phase set, 13 the line-neutral set and 14 the line-ground
            // set. Each set needs at least three channel numbers, because indexes 0 to 2 are read
            // next.
            int[] vimbchans = new int[0];
            if (chartcfg.channellist[0] == 12)
                vimbchans = PhaseVImbChans;
            else if (chartcfg.channellist[0] == 13)
                vimbchans = NLineVImbChans;
            else if (chartcfg.channellist[0] == 14)
                vimbchans = GLineVImbChans;

            // Each base name is "RMSV" plus a channel number, with the extension added below;
            // channel 3, for example, gives RMSV3.log or RMSV3.lgd in the site folder.
            string curfilea = currpath + "RMSV" + vimbchans[0].ToString();
            string curfileb = currpath + "RMSV" + vimbchans[1].ToString();
            string curfilec = currpath + "RMSV" + vimbchans[2].ToString();

            // ASCII .log files win only when all three exist. A mix, such as two .log files and
            // one .lgd, falls through to the binary test, which itself needs all three .lgd files.
            if (System.IO.File.Exists(curfilea + ".log") &&
                System.IO.File.Exists(curfileb + ".log") &&
                System.IO.File.Exists(curfilec + ".log"))
            {
                return GetVImbDataASCII(chartcfg, ref vimbd);
            }
            else if (System.IO.File.Exists(curfilea + ".lgd") &&
                     System.IO.File.Exists(curfileb + ".lgd") &&
                     System.IO.File.Exists(curfilec + ".lgd"))
            {
                return GetVImbDataBinary(chartcfg, ref vimbd);
            }
            return false;
        }
        // ************************************************************************
        private void AddSeries(C1Chart ch, DateTime[] datevals, float[] vals, string label, Color color)
        {
            // Builds one line series with no point symbols and a 2-pixel line in the given color,
            // then copies the paired time and value arrays into it. The series is appended to
            // chart group 0, so its index equals the series count before the call; Fill relies on
            // that count to pick colors.
            ChartDataSeries series = new ChartDataSeries();
            ChartSymbolStyle symstyle = new ChartSymbolStyle();
            ChartLineStyle linestyle = new ChartLineStyle();
            symstyle.Shape = SymbolShapeEnum.None;
            series.SymbolStyle = symstyle;          
            linestyle.Color = color;
            linestyle.Thickness = 2;
            series.LineStyle = linestyle;
            series.Display = SeriesDisplayEnum.Show;
            series.Label = label;
            series.X.CopyDataIn(datevals);
            series.Y.CopyDataIn(vals);
            series.LineStyle.MiterLimit = 0;
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
        }
        // ************************************************************************
        private void Fill(C1Chart ch, 
            int chan,
            ChartCfg chartcfg,
            DateTime[] dtminvals, 
            float[] rmsminvals, 
            DateTime[] dtmaxvals, 
            float[] rmsmaxvals,
            DateTime[] dtavgvals, 
            float[] rmsavgvals)
        {
            // Adds up to three series for one channel, in Min, Max, Avg order, each only when its
            // flag is set; GetToolTipString walks the series in this same order. An empty Min time
            // array ends the call before anything is added, even if Max or Avg data exist.
            if (dtminvals.Length == 0)
                return;
            string label = "";
            Color color;
            if (chartcfg.min)
            {
                // In multi-channel mode the color follows the running series count and cycles
                // through SeriesColorTable: with a table of 8 colors, the ninth series (count 8)
                // reuses the first. Single-channel charts use fixed red, blue and black for Min,
                // Max and Avg.
                int idx = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
                label = MainForm.GetVoltChanLabel(chan) + " Min";
                if (chartcfg.multichan)
                    color = SeriesColorTable[idx % SeriesColorTable.Length];
                else
                    color = Color.Red;
                AddSeries(ch, dtminvals, rmsminvals, label, color);
            }
            if (chartcfg.max)
            {
                int idx = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
                label = MainForm.GetVoltChanLabel(chan) + " Max";
                if (chartcfg.multichan)
                    color = SeriesColorTable[idx % SeriesColorTable.Length];
                else
                    color = Color.Blue;
                AddSeries(ch, dtmaxvals, rmsmaxvals, label, color);
            }
            if (chartcfg.avg)
            {
                int idx = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
                label = MainForm.GetVoltChanLabel(chan) + " Avg";
                if (chartcfg.multichan)
                    color = SeriesColorTable[idx % SeriesColorTable.Length];
                else
                    color = Color.Black;
                AddSeries(ch, dtavgvals, rmsavgvals, label, color);
            }
            // The legend and X-axis date format are applied even when no flag was set and no
            // series was added.
            ch.Legend.Compass = CompassEnum.East;
            ch.Legend.Visible = true;
            TimeSpan tsp = new TimeSpan(0);
            // The span runs from the start to one second before the end, taken as an absolute
            // value. A window from 10:00 to 10:05 therefore measures 4 min 59 s and still shows
            // seconds. A window of exactly one day still shows hours and minutes, and any longer
            // window shows only month and day.
            DateTime dtend = chartcfg.dtend.AddSeconds(-1);
            tsp = chartcfg.dtstart.Subtract(dtend);
            ch.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            if (Math.Abs(tsp.TotalMinutes) < 5)
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            }
            else if (Math.Abs(tsp.TotalDays) < 1)
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            }
            else
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
            }
        }
        // ************************************************************************
        private void FillVImb(C1Chart ch, string label, ChartCfg chartcfg, float[] vimbvals, DateTime[] dtvals)
        {
            // Adds a single black imbalance series and then applies the same legend placement and
            // date-format thresholds as Fill, including the one-second end adjustment.
            Color color = System.Drawing.Color.Black;
            AddSeries(ch, dtvals, vimbvals, label, color);
            ch.Legend.Visible = true;
            ch.Legend.Compass = CompassEnum.East;
            TimeSpan tsp = new TimeSpan(0);
            DateTime dtend = chartcfg.dtend.AddSeconds(-1);
            tsp = chartcfg.dtstart.Subtract(dtend);
            ch.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            if (Math.Abs(tsp.TotalMinutes) < 5)
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            }
            else if (Math.Abs(tsp.TotalDays) < 1)
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            }
            else
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
            }
        }
        // ************************************************************************
        private void SetYRange(C1Chart ch, ChartCfg chartcfg)
        {
            // lo starts at float.MaxValue as a no-value-yet marker and hi starts at 0. For
            // imbalance channels both come from vimblohivals. Otherwise lo is the smallest low and
            // hi the largest high among the checked Min, Max and Avg traces.
            float lo = float.MaxValue, hi = (float)0.0;
            int chan = chartcfg.channellist[0];
            if (chan == 12 || chan == 13 || chan == 14)
            {
                // set y range for the Voltage Imbalance chart
                lo = chartcfg.hdr.vimblohivals[0];
                hi = chartcfg.hdr.vimblohivals[1];
            }
            else
            {
                // Example: Min checked with lo/hi 110/118, Max checked with 115/126 and Avg off
                // gives lo = 110 and hi = 126.
                if (chartcfg.min)
                    lo = chartcfg.hdr.minlohivals[0];

                if (chartcfg.max)
                {
                    if (chartcfg.hdr.maxlohivals[0] < lo)
                        lo = chartcfg.hdr.maxlohivals[0];
                }
                if (chartcfg.avg)
                {
                    if (chartcfg.hdr.avglohivals[0] < lo)
                        lo = chartcfg.hdr.avglohivals[0];
                }
                if (chartcfg.max)
                    hi = chartcfg.hdr.maxlohivals[1];

                if (chartcfg.min)
                {
                    if (chartcfg.hdr.minlohivals[1] > hi)
                        hi = chartcfg.hdr.minlohivals[1];
                }
                if (chartcfg.avg)
                {
                    if (chartcfg.hdr.avglohivals[1] > hi)
                        hi = chartcfg.hdr.avglohivals[1];
                }
            }

            //calculate the range when autorange is specified or nothing in min/max fields
            if (chartcfg.yaxisauto || chartcfg.yaxismin.Trim() == "" || chartcfg.yaxismax.Trim() == "")
            {
                // Auto mode, or a blank Min or Max box, pads the data range by 10% of its width on
                // each side. Lo 110 and hi 126 give a range of 16 and an axis from 108.4 to 127.6.
                // If lo equals hi at 120, the range is forced to 0.1, giving 119.99 to 120.01. A
                // padded minimum below zero is clipped to 0; the maximum is never clipped.
                float range = hi - lo;

                // don't let the range be too small
                if (range < .1)
                    range = (float).1;

                float min = lo - (range * (float)0.1);
                if (min < 0)
                    min = 0;
                float max = hi + (range * (float)0.1);
                ch.ChartArea.AxisY.SetMinMax(min, max);
                return;
            }

            // explicit min/max was specified
            try
            {
                // Text ending in "%" is an offset from the data level rather than an absolute
                // value. "-10%" with lo = 200 gives 200 + 200 × (−10/100) = 180, and "5%" with hi
                // = 126 gives 132.3. Math.Abs makes the sign of the offset depend only on the
                // percentage. A '%' in the first position is not treated as a percentage and goes
                // to Convert.ToSingle.
                int pctidx = chartcfg.yaxismin.IndexOf('%');
                if (pctidx > 0)
                {
                    // min is combination of the message min level and a percentage
                    float pct = Convert.ToSingle(chartcfg.yaxismin.Substring(0, pctidx));
                    if (lo != float.MaxValue)
                        lo += Math.Abs(lo) * (pct / (float)100.0);
                }
                else
                {
                    // A plain number replaces the data level outright.
                    lo = Convert.ToSingle(chartcfg.yaxismin);
                }
                pctidx = chartcfg.yaxismax.IndexOf('%');
                if (pctidx > 0)
                {
                    // max is combination of the message max level and a percentage
                    float pct = Convert.ToSingle(chartcfg.yaxismax.Substring(0, pctidx));
                    if (hi != float.MaxValue)
                        hi += Math.Abs(hi) * (pct / (float)100.0);
                }
                else
                {
                    hi = Convert.ToSingle(chartcfg.yaxismax);
                }
                // The axis changes only when lo holds a real value and does not exceed hi. If lo
                // exceeds hi, the user is warned and the previous Y range stays in place.
                if (lo != float.MaxValue)
                {
                    if (lo > hi)
                        MessageBox.Show("The Min value needs to be less than the Max value.");
                    else
                    {
                        ch.ChartArea.AxisY.Min = lo;
                        ch.ChartArea.AxisY.Min = lo;
                        ch.ChartArea.AxisY.Max = hi;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any text that does not parse, such as "abc" or "%5", ends here. The exception
                // goes to the console, the user sees "Invalid Number", and the Y axis keeps its
                // earlier range.
                Console.WriteLine(ex);
                MessageBox.Show("Invalid Number");
                return;
            }
        }
        // ************************************************************************
        private void SetXRange(C1Chart ch, DateTime dtStart, DateTime dtEnd)
        {
            // Major ticks are automatic and minor ticks are off. A start of DateTime.MinValue
            // means there is no zoom window, so both axis ends are auto-scaled. Otherwise the axis
            // is pinned to the window as OLE Automation dates, the numeric form the double-click
            // handler converts back with FromOADate.
            ch.ChartArea.AxisX.AutoMajor = true;
            ch.ChartArea.AxisX.AutoMinor = false;
            ch.ChartArea.AxisX.UnitMinor = 0;
            if (dtStart != System.DateTime.MinValue)
            {
                ch.ChartArea.AxisX.Min = dtStart.ToOADate();
                ch.ChartArea.AxisX.Min = dtStart.ToOADate();
                ch.ChartArea.AxisX.Max = dtEnd.ToOADate();
            }
            else
            {
                ch.ChartArea.AxisX.AutoMin = true;
                ch.ChartArea.AxisX.AutoMax = true;
            }
        }
        // ************************************************************************
        private void FillChart(C1.Win.C1Chart.C1Chart ch, ChartCfg chartcfg)
        {
            // Clears the old series, resets the lo/hi arrays, then draws either one imbalance view
            // or one RMS channel. X range is set before Y range, and the major-unit helpers run
            // last so that they work on the final ranges.
            ch.Legend.Compass = CompassEnum.East;
            ch.Legend.Visible = true;

            //clear out the old series
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
            
            // Each pair is {lo, hi}, and float.MaxValue in slot 0 is the marker that SetYRange and
            // GetHeaderStrings test for "no value". The arrays are replaced with new ones, so
            // values from an earlier fill never carry over.
            chartcfg.hdr.minlohivals = new float[] {float.MaxValue, 0};
            chartcfg.hdr.avglohivals = new float[] {float.MaxValue, 0};
            chartcfg.hdr.maxlohivals = new float[] {float.MaxValue, 0};
            chartcfg.hdr.vimblohivals = new float[] {float.MaxValue, 0};
    
            int chan = chartcfg.channellist[0];
            if (chan == 12)
            {
                // phase voltage imbalance
                ch.ChartArea.AxisY.Text = "Imbalance%";
                chartcfg.charttitle = "Phase Voltage Imbalance";
                // The three imbalance branches differ only in title and series label. When
                // GetVImbData finds no complete file set, no series is added, but the axis label,
                // title and axis ranges are still set.
                VImbData vimbd = new VImbData();
                vimbd.headerinfo = chartcfg.hdr;
                if (GetVImbData(chartcfg, ref vimbd))
                    FillVImb(ch, "VImb", chartcfg, vimbd.vimbList.ToArray(), vimbd.dtList.ToArray());
            }
            else if (chan == 13)
            {
                // line-neutral voltage imbalance
                ch.ChartArea.AxisY.Text = "Imbalance%";
                chartcfg.charttitle = "Line-Neu Voltage Imbalance";
                VImbData vimbd = new VImbData();
                vimbd.headerinfo = chartcfg.hdr;
                if (GetVImbData(chartcfg, ref vimbd))
                    FillVImb(ch, "NImb", chartcfg, vimbd.vimbList.ToArray(), vimbd.dtList.ToArray());
            }
            else if (chan == 14)
            {
                // line-ground voltage imbalance
                ch.ChartArea.AxisY.Text = "Imbalance%";
                chartcfg.charttitle = "Line-Gnd Voltage Imbalance";
                VImbData vimbd = new VImbData();
                vimbd.headerinfo = chartcfg.hdr;
                if (GetVImbData(chartcfg, ref vimbd))
                    FillVImb(ch, "GImb", chartcfg, vimbd.vimbList.ToArray(), vimbd.dtList.ToArray());
            }
            else
            {
                // Any other channel number is drawn as RMS volts. Fill adds nothing when the Min
                // time list from GetData comes back empty.
                ch.ChartArea.AxisY.Text = "RMS Volts";
                chartcfg.charttitle = "RMS Voltage";
                RMSVData rmsd = new RMSVData();
                rmsd.headerinfo = chartcfg.hdr;
                GetData(chan, chartcfg, ref rmsd);

                Fill(ch,
                    chan,
                    chartcfg,
                    rmsd.dtminList.ToArray(),
                    rmsd.rmsminList.ToArray(),
                    rmsd.dtmaxList.ToArray(),
                    rmsd.rmsmaxList.ToArray(),
                    rmsd.dtavgList.ToArray(),
                    rmsd.rmsavgList.ToArray());
            }
            SetXRange(ch, chartcfg.dtstart, chartcfg.dtend);
            SetYRange(ch, chartcfg);
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
        }
        // ************************************************************************
        private void FillMultiChart(C1Chart ch, ChartCfg chartcfg)
        {
            // Overlays every listed channel through Fill, so series from all channels share group
            // 0 and one color cycle. Only the RMS lo/hi arrays are reset here.
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
            
            chartcfg.hdr.minlohivals = new float[]{float.MaxValue, 0};
            chartcfg.hdr.avglohivals = new float[]{float.MaxValue, 0};
            chartcfg.hdr.maxlohivals = new float[]{float.MaxValue, 0};
    
            // needxrange turns false as soon as one channel is processed, so an empty channel list
            // leaves both axis ranges untouched. The Y-axis label is set either way. Major units
            // are not recalculated in this path; DrawForm does that after FillChart returns.
            bool needxrange = true;
            for (int idx=0; idx < chartcfg.channellist.Count; ++idx)
            {
                needxrange = false;
                int chan = chartcfg.channellist[idx];
                RMSVData rmsd = new RMSVData();
                rmsd.headerinfo = chartcfg.hdr;

                GetData(chan, chartcfg, ref rmsd);

                Fill(ch,
                    chan,
                    chartcfg,
                    rmsd.dtminList.ToArray(),
                    rmsd.rmsminList.ToArray(),
                    rmsd.dtmaxList.ToArray(),
                    rmsd.rmsmaxList.ToArray(),
                    rmsd.dtavgList.ToArray(),
                    rmsd.rmsavgList.ToArray());
            }
            ch.ChartArea.AxisY.Text = "RMS Volts";
            if (!needxrange)
            {
                SetXRange(ch, chartcfg.dtstart, chartcfg.dtend);
                SetYRange(ch, chartcfg);
            }
        }
        // ************************************************************************
        void GetHeaderStrings(ChartCfg chartcfg, HeaderInfo hdr, string[] strhdr)
        {
            //first string
            strhdr[0] = "";
            // Produces exactly three heading lines, so strhdr needs at least three slots. An empty
            // channel list leaves all three lines blank.
            strhdr[1] = "";
            strhdr[2] = "";
            if (chartcfg.channellist.Count == 0)
                return;

            int hdridx = 0;
            int ch = chartcfg.channellist[0];
            // A single imbalance view gets one line showing the hi value as the peak, to two
            // decimals; 3.456, for example, becomes "Peak Imbalance: 3.46%". This line is used
            // only outside multi-channel mode.
            if ((ch == 12 || ch == 13 || ch == 14) && !chartcfg.multichan)
            {
                if (hdr.vimblohivals[1] != float.MinValue)
                {
                    strhdr[0] = "Peak Imbalance: " + hdr.vimblohivals[1].ToString("0.00") + "%";
                    strhdr[1] = "";
                    strhdr[2] = "";
                    return;
                }
                return;
            }

            if (hdr.maxlohivals[0] != float.MaxValue && chkMaxRMS.Checked)
            {
                float lo = hdr.maxlohivals[0];
                float hi = hdr.maxlohivals[1];
                strhdr[hdridx] = "Max Lo/Hi:  " + 
                    lo.ToString(Utils.NumFmt(lo,1)) + "/" + 
                    hi.ToString(Utils.NumFmt(hi,1));
                hdridx++;
            }
            if (hdr.avglohivals[0] != float.MaxValue && chkAvgRMS.Checked)
            {
                float lo = hdr.avglohivals[0];
                float hi = hdr.avglohivals[1];
                strhdr[hdridx] = "Avg Lo/Hi:  " + 
                    lo.ToString(Utils.NumFmt(lo,1)) + "/" + 
                    hi.ToString(Utils.NumFmt(hi,1));
                hdridx++;
            }
            if (hdr.minlohivals[0] != float.MaxValue && chkMinRMS.Checked)
            {
                float lo = hdr.minlohivals[0];
                float hi = hdr.minlohivals[1];
                strhdr[hdridx] = "Min Lo/Hi:  " + 
                    lo.ToString(Utils.NumFmt(lo,1)) + "/" + 
                    hi.ToString(Utils.NumFmt(hi,1));
                hdridx++;
            }
            // Any lines below the last filled one are set to empty.
            if (hdridx < 3)
            {
                for (int i=hdridx; i < 3; ++i)
                {
                    strhdr[i] = "";
                }
            }
        }
        // ************************************************************************
        private void FillChart()
        {
            // Shows the wait cursor while data loads. The saved cursor is restored before DrawForm
            // runs.
            Cursor cursave = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            // GetZoomStartEnd supplies the window. A start of DateTime.MinValue means "no window",
            // both to the label code below and to SetXRange, which then auto-scales.
            DateTime dtstart = new DateTime(), dtend = new DateTime();
            GetZoomStartEnd(ref dtstart, ref dtend);

            ChartCfg chartcfg = new ChartCfg();
            chartcfg.dtstart = dtstart;
            chartcfg.dtend = dtend;
            chartcfg.hdr = new HeaderInfo();
            chartcfg.multichan = chkMultiChan.Checked;
            chartcfg.compress = true;

            // m_MultiChart is indexed from 0 while channels are numbered from 1, so a true flag at
            // index 2 adds channel 3. The list ends up in ascending channel order.
            if (chartcfg.multichan)
            {
                // add the channels to the list
                for (int i=0; i < m_MultiChart.Length; ++i)
                {
                    if (m_MultiChart[i]) chartcfg.channellist.Add(i + 1);
                }
            }
            else
            {
                chartcfg.channellist.Add(m_SelectedChan);
            }
            // The three check boxes decide both which series are drawn and which heading lines
            // appear.
            chartcfg.min = chkMinRMS.Checked;
            chartcfg.max = chkMaxRMS.Checked;
            chartcfg.avg = chkAvgRMS.Checked;

            //get axis range
            m_YAxisRangeMenu.GetValues(0, ref chartcfg.yaxisauto, ref chartcfg.yaxismin, ref chartcfg.yaxismax);

            // Single mode names the channel under the date. Multi mode blanks that label, and each
            // series is named in the legend instead.
            if (!chartcfg.multichan)
            {
                FillChart(c1Chart1, chartcfg);
                labChannel.Text = MainForm.GetVoltChanLabel(m_SelectedChan);                
            }
            else
            {
                FillMultiChart(c1Chart1, chartcfg);
                labChannel.Text = "";
            }
            // Headings are built after the fill, from the lo/hi arrays in chartcfg.hdr.
            String[] strhdr = new string[3];
            GetHeaderStrings(chartcfg, chartcfg.hdr, strhdr);
            for (int i=0; i < 3; ++i)
                m_Heading[i].Text = strhdr[i];

            label1.Text = chartcfg.charttitle;
            
            // With no zoom window, the date label and all three headings are blanked, overriding
            // the strings just set. Otherwise the label shows the window and the zoom date pickers
            // are synced to it.
            if (dtstart == System.DateTime.MinValue)
            {
                labDate.Text = "";
                for (int i=0; i < 3; ++i)
                    m_Heading[i].Text = "";
            }
            else
            {
                labDate.Text = dtstart.ToString("MMM dd, yy HH:mm") + " - " + 
                    dtend.ToString("MMM dd, yy HH:mm");
                dtZoomStart.Value = dtstart;
                dtZoomEnd.Value = dtend;
            }
            // Drops the chart annotation's last tooltip, restores the cursor and then re-lays out
            // the form.
            m_c1Chart1Annot.ClearLastToolTip();
            this.Cursor = cursave;
            DrawForm();
        }
        // ************************************************************************
        public void FillDateListBox()
        {
            // Does nothing when GetStartEnd fails. Items are appended to the list, not replaced;
            // NewSite is what clears it.
            if (!GetStartEnd())
                return;

            // "Full Range" is always item 0, followed by one DateTime per calendar day from the
            // start day's midnight up to EndDate. A start on day 1 at 14:00 and an end on day 3 at
            // 09:00 list days 1, 2 and 3, because day 3's midnight still falls before the end.
            listBox1.Items.Add("Full Range");

            // build a list of dates from the StartDate and EndDate
            for (System.DateTime d=StartDate.Date; d <= EndDate; d=d.AddDays(1))
            {
                listBox1.Items.Add(d.Date);
            }
        }
        // ************************************************************************
        public void NewSite()
        {
            // Drops the chart's data source, the date list and every series, and resets the zoom
            // to the full span. It then marks the form as not filled.
            c1Chart1.DataSource = null;
            listBox1.Items.Clear();
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
            ZoomSet(0, System.DateTime.MinValue, System.DateTime.MaxValue);
            m_FormFilled = false;
        }
        
        // ************************************************************************
        public void FillForm()
        {
            // Selecting index 0 picks "Full Range" when the list was filled. If GetStartEnd failed
            // and the list is empty, nothing is selected.
            m_FormFilled = true;
            FillDateListBox();
            if (listBox1.Items.Count > 0)
                listBox1.SelectedIndex = 0;
        }
        // ************************************************************************
        private void DrawForm()
        {
            // Sizes the chart panel, then positions the title labels, chart, legend and right-hand
            // buttons relative to it. Last, it centers the zoom settings group below the panel.
            MainForm.Get().CheckForNewConfig();

            Rectangle rc = this.DisplayRectangle;
            Rectangle rcclient = this.ClientRectangle;
            // By default the panel takes the client area minus the zoom group below it (plus 24
            // px) and minus the three zoom buttons beside it (plus 36 px). A per-form image size,
            // or the program default size when full-size mode is off, overrides both through
            // ChartSizeDialog.InchToPixels.
            int height = rcclient.Height - grpZoomSettings.Height - 24;
            int width = rcclient.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36;

            if (m_ChartSizeImage)
            {
                ChartSizeDialog.InchToPixels(m_ChartSizeHoriz, m_ChartSizeVert,
                    MainForm.m_ChartSizeDef, ref width, ref height);
            }
            else if (!MainForm.m_ChartSizeFull)
            {
                ChartSizeDialog.InchToPixels(
                    MainForm.m_ChartSizeDef.m_HorizSize, 
                    MainForm.m_ChartSizeDef.m_VertSize,
                    MainForm.m_ChartSizeDef,
                    ref width, ref height);
            }

            // butspace is the height of the right-hand column of controls including its gaps. In
            // full-size mode without an image size, the panel is made at least that tall and at
            // least 400 px wide.
            int butspace = groupBox1.Height + 
                label2.Height + 
                listBox1.Height + 
                butResetZoom.Height + 
                16 + 2 + 
                8 + 
                butExport.Height + 8 + 
                butCapture.Height;

            if (MainForm.m_ChartSizeFull && !m_ChartSizeImage)
            {
                if (height < butspace)
                    height = butspace;          // they didn't give us the chart size, so make it bigger
                if (width < 400)
                    width = 400;
            }

            panel1.Location = new Point(rc.X + 12, rc.Top + 8);
            panel1.Size = new Size(width, height);
            
            //position the chart
            label1.Location = new System.Drawing.Point((panel1.Width - label1.Width) / 2, 8);
            // The title, date and channel labels are each centered across the panel and stacked
            // from the top. The chart fills the panel below them, leaving a 2 px edge.
            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);
            labChannel.Location = new Point((panel1.Width - labChannel.Width) / 2, labDate.Location.Y + labDate.Height + 2);
            
            c1Chart1.Location = new Point(0, labChannel.Location.Y + labChannel.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);

            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);

            // The plot area takes the chart's full width and its height minus the legend height
            // and 8 px. The legend is then moved directly below the plot area, keeping its X
            // position.
            c1Chart1.ChartArea.Location = new System.Drawing.Point(0, 0);
            c1Chart1.ChartArea.Size = new System.Drawing.Size(
                c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);

            int chartx = c1Chart1.Legend.Location.X;
            c1Chart1.Legend.Location = new Point(
                chartx, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);

            // Major units are recomputed here, after the chart's size has changed.
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);

            // The right column starts 12 px to the right of the panel. Zoom back, reset and
            // forward sit side by side under the date list, with Export, Capture and the optional
            // Print button stacked under the reset button.
            groupBox1.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
            label2.Location = new Point(groupBox1.Location.X, groupBox1.Location.Y + groupBox1.Height + 8);
            listBox1.Location = new Point(groupBox1.Location.X, label2.Location.Y + label2.Height + 2);

            butZoomBack.Location = new Point(listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
            butResetZoom.Location = new Point(
                butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
            butExport.Location = new Point(
                butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
            butCapture.Location = new Point(
                butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2, 
                butExport.Location.Y + butExport.Height + 8);
            
            // The Print button is shown and placed only when MainForm.m_InHouse is set.
            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
                butPrint.Location = new Point(butResetZoom.Location.X, butCapture.Location.Y + butCapture.Height + 8);

            //position the zoom and axis range settings
            int settingsWidth = grpZoomSettings.Width;
            grpZoomSettings.Location = new Point(
                panel1.Location.X + (panel1.Width - settingsWidth) / 2, panel1.Location.Y + panel1.Height + 8);
        }
        // ************************************************************************
        private void Redraw()
        {
            // Passed to RegionsDialog as a callback, so region edits repaint the chart without
            // reloading any data.
            c1Chart1.Invalidate();
        }
        // ************************************************************************
        private void Regions_Click(object sender, System.EventArgs e)
        {
            // The region list is passed by ref, so the dialog can change m_RMSVoltsRegionList.
            // After the modal dialog closes, its custom colors are stored, the configuration is
            // saved and the form is re-laid out.
            RegionsDialog dlg = new RegionsDialog();
            dlg.Setup(ref m_RMSVoltsRegionList, 
                RegionsFile.ChartID.RMSVolts,
                new RegionsDialog.RedrawFunc(Redraw),
                MainForm.Get().GetRegionColorList());
            dlg.ShowDialog();
            MainForm.Get().SetRegionColorList(dlg.GetCustomColors());
            MainForm.Get().SaveConfig();
            DrawForm();
        }
        // ************************************************************************
        private void RMSVolts_SizeChanged(object sender, System.EventArgs e)
        {
            // Invalidating with true also repaints the chart and every other child control after a
            // resize.
            this.Invalidate(true);
        }

        #region buttons
        /// <summary>
        /// Channels are numbered from 1, so channel 1 loads m_AxisRanges[0]. The values go into
        /// slot 0 of the Y-axis range menu, the slot that FillChart reads back.
        /// </summary>
        private void SetAxisRange(int chan)
        {
            // fill in the axis settings
            m_YAxisRangeMenu.SetValues(0, m_AxisRanges[chan-1], m_RangeList);
        }
        // ************************************************************************
        private void radioButton1_Click(object sender, System.EventArgs e)
        {
            // Each radio handler ignores a click on the channel that is already selected.
            // Otherwise it records the channel, loads that channel's saved Y-axis range into the
            // menu and refills the chart.
            if (m_SelectedChan == 1)
                return;
            m_SelectedChan = 1;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton2_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 2)
                return;
            m_SelectedChan = 2;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton3_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 3)
                return;
            m_SelectedChan = 3;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton4_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 4)
                return;
            m_SelectedChan = 4;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton5_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 5)
                return;
            m_SelectedChan = 5;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton6_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 6)
                return;
            m_SelectedChan = 6;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton7_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 7)
                return;
            m_SelectedChan = 7;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton8_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 8)
                return;
            m_SelectedChan = 8;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton9_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 9)
                return;
            m_SelectedChan = 9;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton10_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 10)
                return;
            m_SelectedChan = 10;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton11_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 11)
                return;
            m_SelectedChan = 11;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton12_Click(object sender, System.EventArgs e)
        {
            // Channels 12 to 14 switch the chart to an imbalance view; their axis ranges come from
            // m_AxisRanges[11] to [13].
            if (m_SelectedChan == 12)
                return;
            m_SelectedChan = 12;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton13_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 13)
                return;
            m_SelectedChan = 13;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        // ************************************************************************
        private void radioButton14_Click(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 14)
                return;
            m_SelectedChan = 14;
            SetAxisRange(m_SelectedChan);
            FillChart();
        }
        #endregion

		private void listBox1_SelectedValueChanged(object sender, System.EventArgs e)
		{
            // An index of -1 means nothing is selected, and that case is ignored.
            if (listBox1.SelectedIndex != -1)
            {
                // "Full Range" resets the zoom only when a window is active. The chart is refilled
                // in both cases.
                if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
                {
                    if (m_ZoomStart != System.DateTime.MinValue)
                        ZoomSet(0, System.DateTime.MinValue, System.DateTime.MaxValue);
                }
                else
                {
                    // Picking a day moves the active window to that day while keeping its time of
                    // day and length. A window from 08:00 to 14:00 becomes 08:00 to 14:00 on the
                    // chosen day, and a window that crosses midnight still ends on the following
                    // day. With no active window, the zoom fields stay as they are and the chart
                    // is simply refilled.
                    if (m_ZoomStart != System.DateTime.MinValue)
                    {
                        System.DateTime selectdate = Convert.ToDateTime(listBox1.SelectedItem).Date;

                        //calculate the span of the current zoom window
                        TimeSpan zoomspan = new TimeSpan();
                        zoomspan = m_ZoomEnd.Subtract(m_ZoomStart);
                        //set the zoom start to be the new date + current zoomstart time
                        m_ZoomStart = selectdate.Add(m_ZoomStart.TimeOfDay);
                        // add the span to the new start to get the new end
                        m_ZoomEnd = m_ZoomStart.Add(zoomspan);
                    }
                }
                FillChart();
            }
		}

        private void c1Chart1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Double-clicks left or right of the plot area are ignored.
            int left = c1Chart1.ChartArea.PlotArea.Location.X;
            int right = left + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (e.X < left || e.X > right)
                return;

            double x = 0, y = 0;
            // Only the X pixel matters, so Y is passed as 0. The returned x is an OLE Automation
            // date, because SetXRange fills the X axis from ToOADate values.
            if (!this.c1Chart1.ChartGroups[0].CoordToDataCoord(e.X, (int)0, ref x, ref y))
            {
                //no data loaded, or double click is not on actual chart
                return;
            }
            DateTime dt = DateTime.FromOADate(x);
            // Opens the event log at the clicked time.
            MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
        }
        // ************************************************************************
        private string GetToolTipString(int seriesidx, int pointidx)
        {
            // Returns an empty string when the chart has no series. The first line of the tooltip
            // is the point's time, taken from the hovered series' X values.
            if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count <= 0)
                return "";

            C1.Win.C1Chart.ChartDataSeries series = 
                c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[seriesidx];

            string str = Convert.ToDateTime(series.X[pointidx]).ToString(
                "MMM dd, yy HH:mm:ss") + "\r\n";

            // In multi-channel mode the tooltip shows only the hovered series' label and its value
            // to one decimal.
            if (chkMultiChan.Checked)
            {
                str += series.Label + ": ";
                float val = (float)series.Y[pointidx];
                str += val.ToString("0.0");
                return str;
            }

            // Each imbalance view has a single series, so series 0 is read whatever seriesidx is,
            // and the value is shown to two decimals with a percent sign. Channel 12 and channels
            // 13 and 14 produce the same text.
            if (m_SelectedChan == 12)
            {
                float val = (float)c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Y[pointidx];
                str += "V Imb " + val.ToString("0.00") + "%";
                return str;
            }
            if (m_SelectedChan == 13 || m_SelectedChan == 14)
            {
                float val = (float)c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Y[pointidx];
                str += "V Imb " + val.ToString("0.00") + "%";
                return str;
            }

            ChartDataSeries rms = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0];

            // For an RMS channel the tooltip combines every checked trace at the same point index,
            // walking the series in the Min, Max, Avg order that Fill used. sidx advances only for
            // checked traces. With Min and Avg checked at 118.24 and 120.06, the text is the
            // channel label and "Min/Avg", a line break, then "118.2/120.1".
            int sidx = 0;
            str += MainForm.GetVoltChanLabel(m_SelectedChan) + " ";
            string vals = "";

            if (chkMinRMS.Checked)
            {
                ChartDataSeries s = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[sidx];
                float val = (float)s.Y[pointidx];
                str += "Min";
                vals += val.ToString("0.0");
                sidx++;
            }
            
            if (chkMaxRMS.Checked)
            {
                ChartDataSeries s = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[sidx];
                if (sidx > 0)
                {
                    str += "/";
                    vals += "/";
                }
                float val = (float)s.Y[pointidx];
                str += "Max";
                vals += val.ToString("0.0");
                sidx++;
            }
            
            if (chkAvgRMS.Checked)
            {
                ChartDataSeries s = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[sidx];
                if (sidx > 0)
                {
                    str += "/";
                    vals += "/";
                }
                float val = (float)s.Y[pointidx];
                str += "Avg";
                vals += val.ToString("0.0");
            }
            str += "\r\n" + vals;

            return str;
        }
    }
}
