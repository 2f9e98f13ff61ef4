/*
 * Turns the snapshot's chart data into tables for export and handles the form's remaining events.
 * ExportTopChartData picks one branch from the text of cmbTopContent. Each branch builds a heading
 * list and rows of doubles whose cells start at double.MaxValue. It walks the m_WD sample arrays
 * from the first timestamp at or past m_TopZoomSetting.zoomstart until zoomend and hands the table
 * to an ExportStatusDialog. ExportBottomChartData does the same for the raw voltage and current
 * waveforms inside m_ZoomSetting, and both stop without writing when a non-.csv target would get
 * more than 65532 rows. The event handlers keep the field note, the deviation references and the
 * zoom date pickers in step with the form, redrawing through DrawForm or FillSnapshotChart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using System.Runtime.InteropServices;

namespace SiteAnalyzer
{
    public partial class SwellSnapshot : System.Windows.Forms.Form
    {
        #region Main Loading Methods
        #region Export Data
        //Methods are at the top since they take up a while

        private void ExportTopChartData()
        {
            // Exports the top chart as selected. In each branch shrinkArrayBy counts the headings
            // as they are added, and that count becomes the width of every row, so each row has
            // exactly one cell per heading. CSVFile holds a single list of rows, the form in which
            // ExportFile receives it below.
            List<ExportStatusDialog.XLSListEntry>[] CSVFile = { new List<ExportStatusDialog.XLSListEntry>() };
            List<string> CSVHeadings = new List<string>();
            // These flags choose which series indices are read: on delta the label tables are
            // offset by 3, and on single phase L1 maps to series 3 while L2 and L3 are dropped.
            bool Is1Phase = m_PowerSource == SitePanel.PowerSourceType.SINGLE;
            bool IsDelta = m_PowerSource == SitePanel.PowerSourceType.DELTA;
            // A multiplier below 0.9 is taken as seconds, anything else as milliseconds. Every
            // time cell below is the stored timestamp times m_TimeScaleMult.
            string timeScale = "Time(ms)";
            if (m_TimeScaleMult < 0.9f)
                timeScale = "Time(secs)";
            // Frequency branch: one time column shared by the ticked voltage channels from the RMS
            // arrays, then a separate time/value pair per ticked phase. Frequency points have
            // their own timestamps, so each phase advances on its own cursor.
            if (cmbTopContent.Text == CHART_VFREQ_RMS || cmbTopContent.Text == CHART_VFREQDEV_RMS) //Voltage Freq
            {
                bool doDeviation = cmbTopContent.Text == CHART_VFREQDEV_RMS;
                int shrinkArrayBy = 0;
                int numvoltchans = 0;
                // VChans.Length - 1 leaves out the last chart index, and ChanOrder maps display
                // position to channel index, so columns follow the display order.
                for (int c = 0; c < VChans.Length - 1; c++)
				{
                    int chshow = ChanOrder[c];
                    if (VChans[chshow])
					{
                        if (numvoltchans == 0)	// if this is the first volt channel, add timestamp column
						{
                            CSVHeadings.Add(timeScale);
                            shrinkArrayBy++;
						}
                        // Channel labels are looked up 1-based, hence chshow+1.
                        CSVHeadings.Add(MainForm.GetVoltChanLabel(chshow+1));
                        shrinkArrayBy++;
                        numvoltchans++;
					}
                }

                // numfreqseries is an offset into FreqSeriesLabels/FreqDevSeriesLabels: 0
                // normally, 3 on delta, so delta phases 1-3 use labels 3-5.
                int numfreqseries = 0;
                if (IsDelta)
                    numfreqseries += 3;	//skip over the first 3 because they're not displayed
                bool[] showfreqwfm = new bool[3] { chkTopL1.Checked, chkTopL2.Checked, chkTopL3.Checked };
                for (int c = 0; c < 3; c++)
                    if (showfreqwfm[c])
                    {
                        CSVHeadings.Add(timeScale);
                        shrinkArrayBy++;
                        if (doDeviation)
                            CSVHeadings.Add(FreqDevSeriesLabels[numfreqseries + c]);
                        else
                            CSVHeadings.Add(FreqSeriesLabels[numfreqseries + c]);
                        shrinkArrayBy++;
                    }

                // Needs some RMS timestamp at or past zoomstart, since this scan reads until it
                // finds one.
                int vpLoc = 0;
                while (m_WD.RMSVPtCt[vpLoc] < m_TopZoomSetting.zoomstart)
                    vpLoc++;
                // Each ticked phase gets its own start index. Entries equal to float.MaxValue are
                // skipped along with those before zoomstart, and the scan stops at the last index
                // instead of leaving the array.
                int[] freqpLoc = new int[3];
                for (int c = 0; c < 3; c++)
                {
                    if (showfreqwfm[c])
                        while (m_WD.FreqPtCt[c][freqpLoc[c]] == float.MaxValue || m_WD.FreqPtCt[c][freqpLoc[c]] < m_TopZoomSetting.zoomstart)
                        {
                            if (freqpLoc[c] >= m_WD.FreqPtCt[c].Length - 1)
                                break;
                            freqpLoc[c]++;
                        }
                }
                // A stream counts as stopped from the start when nothing of it is exported: RMS
                // when no voltage channel is ticked, a phase when its box is clear. The row loop
                // ends only when all four are stopped.
                bool RMSStopped = numvoltchans == 0;
                bool[] Freqstopped = new bool[3] { !showfreqwfm[0], !showfreqwfm[1], !showfreqwfm[2] };
                float[][] devPhase = new float[3][];
                // Deviation reference is the data's nominal frequency. The user's rated value
                // replaces it when the combo is not on Nominal and the rated value is not
                // float.MaxValue.
                float nominal = m_WD.VFreqNominal;
                if (!m_FreqDevUseNominal && m_FreqDevRatedValue != float.MaxValue)
                    nominal = m_FreqDevRatedValue;
                // Deviations are computed for all three phases, ticked or not, and are read below
                // with the same point index as FreqVals.
                for (int s = 0; s < 3; s++)
                    ComputeFreqDeviation(ref m_WD, s, nominal, ref devPhase[s]);

                // Each pass emits one row holding the next RMS point and the next point of every
                // ticked phase. Streams that have ended keep their cells at double.MaxValue, so
                // the column groups are independent series that share only the row number.
                while (true)
                {
                    ExportStatusDialog.XLSListEntry newentry = new ExportStatusDialog.XLSListEntry();
                    // Every cell starts at double.MaxValue, so a column with nothing to write in
                    // this row keeps that value.
                    newentry.vals = new double[shrinkArrayBy];
                    for (int t = 0; t < shrinkArrayBy; t++)
                    {
                        newentry.vals[t] = double.MaxValue;
                    }
                    // RMS stops when its points run out or pass zoomend. It never restarts, and
                    // from then on its cells stay at the initial value.
                    if (vpLoc >= m_WD.RMSVPtCt.Length || m_WD.RMSVPtCt[vpLoc] > m_TopZoomSetting.zoomend)
                        RMSStopped = true;
                    int v = 0;
                    if (!RMSStopped)
                        newentry.vals[v] = m_WD.RMSVPtCt[vpLoc]*m_TimeScaleMult;
                    // v steps past the time column only if one was added to the headings, keeping
                    // cells aligned with CSVHeadings. Voltage columns are stepped over even when
                    // RMS has stopped.
                    if (numvoltchans > 0) v++;
                    for (int c = 0; c < VChans.Length - 1; c++)
                    {
                        int chshow = ChanOrder[c];
                        if (VChans[chshow])
                        {
                            if (!RMSStopped)
                                newentry.vals[v] = m_WD.RMSVVals[chshow][vpLoc];
                            v++;
                        }
                    }
                    if (!RMSStopped)
                        vpLoc++;
                    // For each phase, running off the array or passing zoomend stops it. Otherwise
                    // a timestamp equal to the previous one marks a duplicate, which gets no cells
                    // in this row.
                    for (int c = 0; c < 3; c++)
                    {
                        bool ptDupe = false;
                        if (!Freqstopped[c])
                        {
                            // The length test comes first so the comparisons never index past the
                            // array.
                            if (freqpLoc[c] >= m_WD.FreqPtCt[c].Length || m_WD.FreqPtCt[c][freqpLoc[c]] > m_TopZoomSetting.zoomend)
                                Freqstopped[c]=true;
                            else if (freqpLoc[c] > 0 && m_WD.FreqPtCt[c][freqpLoc[c]] == m_WD.FreqPtCt[c][freqpLoc[c] - 1])
                                ptDupe = true;
                        }
                        if (showfreqwfm[c])
                        {
                            // Time and value cells are both stepped over whenever the phase is
                            // shown, so later phases stay in their own columns on stopped or
                            // duplicate rows.
                            if (!Freqstopped[c] && !ptDupe)
                                newentry.vals[v] = (float)m_WD.FreqPtCt[c][freqpLoc[c]]*m_TimeScaleMult;
                            v++;
                            if (!Freqstopped[c] && !ptDupe)
                            {
                                if (doDeviation)
                                    newentry.vals[v] = devPhase[c][freqpLoc[c]];
                                else
                                    newentry.vals[v] = m_WD.FreqVals[c][freqpLoc[c]];
                            }
                            v++;
                            // The cursor also steps forward after a duplicate, landing on the next
                            // entry for the skip loop below.
                            if (!Freqstopped[c])
                                freqpLoc[c]+=1;
                        }
                        // After a duplicate, the cursor moves past further entries with the same
                        // timestamp or equal to the constant in the test, stopping at the array
                        // end. Example with times 10,10,10,12: row 1 writes 10. Row 2 finds index
                        // 1 a duplicate and leaves its cells at double.MaxValue, then steps to
                        // index 2, and this loop moves on to index 3, so row 3 writes 12.
                        if (ptDupe)
                            while (true)
                            {
                                if (freqpLoc[c] >= m_WD.FreqPtCt[c].Length || (m_WD.FreqPtCt[c][freqpLoc[c]] != m_WD.FreqPtCt[c][freqpLoc[c]-1] && m_WD.FreqPtCt[c][freqpLoc[c]] != 3.4028234663852886E+38))
                                    break;
                                freqpLoc[c]++;
                            }
                    }
                    // The stop test follows the row build, so the last pass, in which everything
                    // has stopped, is discarded instead of appended.
                    if (RMSStopped && Freqstopped[0] && Freqstopped[1] && Freqstopped[2])
                        break;
                    CSVFile[0].Add(newentry);
                }
            }
            else if (cmbTopContent.Text == CHART_RMS) //RMS
            {
                // RMS branch: voltage channels use the RMS voltage timestamps, while currents and
                // Total kW use the RMS current timestamps. The currents get their own time column
                // only when haveTSCurr is set.
                int shrinkArrayBy = 0;
                int numvoltchans = 0;
                for (int c = 0; c < VChans.Length - 1; c++)
                {
                    int chshow = ChanOrder[c];
                    if (VChans[chshow])
                    {
                        if (numvoltchans == 0)	// if this is the first volt channel, add timestamp column
                        {
                            CSVHeadings.Add(timeScale);
                            shrinkArrayBy++;
                        }
                        CSVHeadings.Add(MainForm.GetVoltChanLabel(chshow+1));
                        shrinkArrayBy++;
                        numvoltchans++;
                    }
                }
                int numcurrchans = 0;
                for (int c = 0; c < CChans.Length; c++)
                    if (CChans[c])
                        numcurrchans++;
                bool haveTSCurr = false;
                // A separate current time column is added when no voltage column exists, or with
                // half-cycle RMS when Total kW or any current is ticked. Otherwise current values
                // share the row, and so the time column, of the voltage point taken on the same
                // pass.
                if (numvoltchans == 0 || (numvoltchans > 0 && m_HalfCycleRMS && (VChans[CHARTIDX_TOTAL_KW] || numcurrchans > 0)))
                {
                    haveTSCurr = true;
                    CSVHeadings.Add(timeScale);
                    shrinkArrayBy++;
                }
                if (VChans[CHARTIDX_TOTAL_KW])
                {
                    CSVHeadings.Add(MainForm.GetVoltChanLabel(CHARTIDX_TOTAL_KW + 1));
                    shrinkArrayBy++;
                }
                for (int c = 0; c < CChans.Length; c++)
                    if (CChans[c])
                    {
                        CSVHeadings.Add(MainForm.GetCurrChanLabel(c + 1));
                        shrinkArrayBy++;
                        numcurrchans++;
                    }

                // Each cursor starts at its own first point at or past zoomstart. After that both
                // advance one step per row.
                int vpLoc = 0;
                while (m_WD.RMSVPtCt[vpLoc] < m_TopZoomSetting.zoomstart)
                    vpLoc++;
                int cpLoc = 0;
                while (m_WD.RMSCPtCt[cpLoc] < m_TopZoomSetting.zoomstart)
                    cpLoc++;
                while (true)
                {
                    ExportStatusDialog.XLSListEntry newentry = new ExportStatusDialog.XLSListEntry();
                    newentry.vals = new double[shrinkArrayBy];
                    for (int t = 0; t < shrinkArrayBy; t++)
                    {
                        newentry.vals[t] = double.MaxValue;
                    }
                    int v = 0;
                    // With voltage columns present, the voltage stream decides the end: the loop
                    // breaks once voltage points run out or pass zoomend, even if current points
                    // remain.
                    if (numvoltchans > 0)
                    {
                        if (vpLoc >= m_WD.RMSVPtCt.Length || m_WD.RMSVPtCt[vpLoc] > m_TopZoomSetting.zoomend)
                            break;
                        // Voltage cells here are written without a stopped flag, because this
                        // block is reached only while voltage points remain.
                        newentry.vals[v] = m_WD.RMSVPtCt[vpLoc]*m_TimeScaleMult;
                        v++;
                        for (int c = 0; c < VChans.Length - 1; c++)
                        {
                            int chshow = ChanOrder[c];
                            if (VChans[chshow])
                            {
                                newentry.vals[v] = m_WD.RMSVVals[chshow][vpLoc];
                                v++;
                            }
                        }
                        vpLoc++;
                    }
                    // The current test excludes a point exactly at zoomend. When currents end
                    // first their cells stay at double.MaxValue; with no voltage columns, the end
                    // of the currents ends the loop.
                    if (cpLoc < m_WD.RMSCPtCt.Length && m_WD.RMSCPtCt[cpLoc] < m_TopZoomSetting.zoomend)
                    {
                        if (haveTSCurr)
                        {
                            newentry.vals[v] = m_WD.RMSCPtCt[cpLoc]*m_TimeScaleMult;
                            v++;
                        }
                        if (VChans[CHARTIDX_TOTAL_KW])
                        {
                            // Total kW comes from current series 4 and is written only when its
                            // voltage-chart slot is selected. Its header and row width are set up
                            // with the current column headings above.
                            newentry.vals[v] = m_WD.RMSCVals[4][cpLoc];
                            v++;
                        }
                        for (int c = 0; c < CChans.Length; c++)
                        {
                            if (CChans[c])
                            {
                                newentry.vals[v] = m_WD.RMSCVals[c][cpLoc];
                                v++;
                            }
                        }
                    }
                    else if (numvoltchans == 0)
                        break;
                    // cpLoc advances on every row, even past the end, because the bounds test
                    // above guards each use.
                    cpLoc++;
                    CSVFile[0].Add(newentry);
                }
            }
            else if (cmbTopContent.Text == CHART_THD) //THD
            {
                // THD branch: the same layout as RMS but without Total kW. Currents reuse the THD
                // voltage timestamps, so a current time column is added only when no voltage
                // column exists.
                int shrinkArrayBy = 0;
                int numvoltchans = 0;
                for (int c = 0; c < VChans.Length - 1; c++)
                {
                    int chshow = ChanOrder[c];
                    if (VChans[chshow])
                    {
                        if (numvoltchans == 0)	// if this is the first volt channel, add timestamp column
                        {
                            CSVHeadings.Add(timeScale);
                            shrinkArrayBy++;
                        }
                        CSVHeadings.Add(MainForm.GetVoltChanLabel(chshow+1));
                        shrinkArrayBy++;
                        numvoltchans++;
                    }
                }
                int numcurrchans = 0;
                for (int c = 0; c < CChans.Length; c++)
                    if (CChans[c])
                        numcurrchans++;
                bool haveTSCurr = false;
                if (numvoltchans == 0)
                {
                    haveTSCurr = true;
                    CSVHeadings.Add(timeScale);
                    shrinkArrayBy++;
                }
                for (int c = 0; c < CChans.Length; c++)
                    if (CChans[c])
                    {
                        CSVHeadings.Add(MainForm.GetCurrChanLabel(c + 1));
                        shrinkArrayBy++;
                        numcurrchans++;
                    }

                int vpLoc = 0;
                while (m_WD.THDVPtCt[vpLoc] < m_TopZoomSetting.zoomstart)
                    vpLoc++;
                // cpLoc starts at vpLoc because voltage and current THD values are both indexed
                // against THDVPtCt.
                int cpLoc = vpLoc;
                while (true)
                {
                    ExportStatusDialog.XLSListEntry newentry = new ExportStatusDialog.XLSListEntry();
                    newentry.vals = new double[shrinkArrayBy];
                    for (int t = 0; t < shrinkArrayBy; t++)
                    {
                        newentry.vals[t] = double.MaxValue;
                    }
                    int v = 0;
                    if (numvoltchans > 0)
                    {
                        if (vpLoc >= m_WD.THDVPtCt.Length || m_WD.THDVPtCt[vpLoc] > m_TopZoomSetting.zoomend)
                            break;
                        newentry.vals[v] = m_WD.THDVPtCt[vpLoc]*m_TimeScaleMult;
                        v++;
                        for (int c = 0; c < VChans.Length - 1; c++)
                        {
                            int chshow = ChanOrder[c];
                            if (VChans[chshow])
                            {
                                newentry.vals[v] = m_WD.THDVVals[chshow][vpLoc];
                                v++;
                            }
                        }
                        vpLoc++;
                    }
                    // Current cells are read from THDCVals at cpLoc while THDVPtCt[cpLoc] is
                    // before zoomend.
                    if (cpLoc < m_WD.THDVPtCt.Length && m_WD.THDVPtCt[cpLoc] < m_TopZoomSetting.zoomend)
                    {
                        if (haveTSCurr)
                        {
                            newentry.vals[v] = m_WD.THDVPtCt[cpLoc]*m_TimeScaleMult;
                            v++;
                        }

                        for (int c = 0; c < CChans.Length; c++)
                        {
                            if (CChans[c])
                            {
                                newentry.vals[v] = m_WD.THDCVals[c][cpLoc];
                                v++;
                            }
                        }
                    }
                    else if (numvoltchans == 0)
                        break;
                    cpLoc++;
                    CSVFile[0].Add(newentry);
                }
            }
            else if (cmbTopContent.Text == CHART_KVA || cmbTopContent.Text == CHART_KW
                || cmbTopContent.Text == CHART_KVAR || cmbTopContent.Text == CHART_PF)
            {
                // Per-phase power branch: one time column from PowerPtCt, then one column per
                // ticked phase. Each phase heading is its phase label with the content name
                // appended.
                int shrinkArrayBy = 0;
                //draw timestamp column
                CSVHeadings.Add(timeScale);
                shrinkArrayBy++;
                int chnoffset = 0;
                if (IsDelta)
                    chnoffset = 3;	//skip over the first 3 because they're not displayed
                if (chkTopL1.Checked)
                {
                    CSVHeadings.Add(PowerSeriesLabels[chnoffset] + " " + cmbTopContent.Text);
                    shrinkArrayBy++;
                }
                // On single phase only the L1 column exists; L2 and L3 are dropped from both the
                // headings and the rows.
                if (chkTopL2.Checked && !Is1Phase)
                {
                    CSVHeadings.Add(PowerSeriesLabels[chnoffset + 1] + " " + cmbTopContent.Text);
                    shrinkArrayBy++;
                }
                if (chkTopL3.Checked && !Is1Phase)
                {
                    CSVHeadings.Add(PowerSeriesLabels[chnoffset + 2] + " " + cmbTopContent.Text);
                    shrinkArrayBy++;
                }
                // Anything other than kVA, kW or kVAR falls through to PFVals, which given this
                // branch's condition is the PF selection.
                float[][] valarray;
                if (cmbTopContent.Text == CHART_KVA)
                    valarray = m_WD.KVAVals;
                else if (cmbTopContent.Text == CHART_KW)
                    valarray = m_WD.KWVals;
                else if (cmbTopContent.Text == CHART_KVAR)
                    valarray = m_WD.KVARVals;
                else
                    valarray = m_WD.PFVals;

                int vpLoc = 0;
                // Needs some power timestamp at or past zoomstart, since this scan reads until it
                // finds one.
                while (m_WD.PowerPtCt[vpLoc] < m_TopZoomSetting.zoomstart)
                    vpLoc++;
                while (true)
                {
                    ExportStatusDialog.XLSListEntry newentry = new ExportStatusDialog.XLSListEntry();
                    newentry.vals = new double[shrinkArrayBy];
                    for (int c = 0; c < shrinkArrayBy; c++)
                        newentry.vals[c] = double.MaxValue;
                    // The loop ends at the first point past zoomend or at the end of PowerPtCt,
                    // before the row is added.
                    if (vpLoc >= m_WD.PowerPtCt.Length || m_WD.PowerPtCt[vpLoc] > m_TopZoomSetting.zoomend)
                        break;
                    int vpCol = 0;
                    newentry.vals[vpCol] = m_WD.PowerPtCt[vpLoc]*m_TimeScaleMult;
                    vpCol++;  //move to next column
                    // draw each series value into its corresponding column
                    if (chkTopL1.Checked)
                    {
                        // On single phase the L1 column reads series 3 instead of series 0.
                        if (Is1Phase)
                            newentry.vals[vpCol] = valarray[3][vpLoc];
                        else
                            newentry.vals[vpCol] = valarray[0][vpLoc];
                        vpCol++;  //move to next column
                    }
                    if (chkTopL2.Checked && !Is1Phase)
                    {
                        newentry.vals[vpCol] = valarray[1][vpLoc];
                        vpCol++;  //move to next column
                    }
                    if (chkTopL3.Checked && !Is1Phase)
                    {
                        newentry.vals[vpCol] = valarray[2][vpLoc];
                        vpCol++;  //move to next column
                    }
                    vpLoc++;
                    CSVFile[0].Add(newentry);
                }
            }
            else if (cmbTopContent.Text == CHART_TOTAL_KVA || cmbTopContent.Text == CHART_TOTAL_KW
                || cmbTopContent.Text == CHART_TOTAL_KVAR || cmbTopContent.Text == CHART_TOTAL_PF)
            {
                // Totals branch: exactly two columns, time and the chosen total. Single phase
                // reads series 3 of the per-phase arrays, and other systems read the dedicated
                // total arrays.
                int shrinkArrayBy = 0;
                //draw timestamp column
                CSVHeadings.Add(timeScale);
                shrinkArrayBy++;
                CSVHeadings.Add(cmbTopContent.Text);
                shrinkArrayBy++;

                float[] valarray;
                if (Is1Phase)
                {
                    if (cmbTopContent.Text == CHART_TOTAL_KVA)
                        valarray = m_WD.KVAVals[3];
                    else if (cmbTopContent.Text == CHART_TOTAL_KW)
                        valarray = m_WD.KWVals[3];
                    else if (cmbTopContent.Text == CHART_TOTAL_KVAR)
                        valarray = m_WD.KVARVals[3];
                    else
                        valarray = m_WD.PFVals[3];
                }
                else
                {
                    if (cmbTopContent.Text == CHART_TOTAL_KVA)
                        valarray = m_WD.TotalKVAVals;
                    else if (cmbTopContent.Text == CHART_TOTAL_KW)
                        valarray = m_WD.TotalKWVals;
                    else if (cmbTopContent.Text == CHART_TOTAL_KVAR)
                        valarray = m_WD.TotalKVARVals;
                    else
                        valarray = m_WD.TotalPFVals;
                }

                int vpLoc = 0;
                while (m_WD.PowerPtCt[vpLoc] < m_TopZoomSetting.zoomstart)
                    vpLoc++;
                while (true)
                {
                    ExportStatusDialog.XLSListEntry newentry = new ExportStatusDialog.XLSListEntry();
                    newentry.vals = new double[shrinkArrayBy];
                    for (int c = 0; c < shrinkArrayBy; c++)
                        newentry.vals[c] = double.MaxValue;
                    if (vpLoc >= m_WD.PowerPtCt.Length || m_WD.PowerPtCt[vpLoc] > m_TopZoomSetting.zoomend)
                        break;
                    int vpCol = 0;
                    newentry.vals[vpCol] = m_WD.PowerPtCt[vpLoc]*m_TimeScaleMult;
                    vpCol++;  //move to next column
                    // The value fills column 1, the last of the two cells, so no further column
                    // step follows.
                    newentry.vals[vpCol] = valarray[vpLoc];
                    vpLoc++;
                    CSVFile[0].Add(newentry);
                }
            }
            else if (cmbTopContent.Text == CHART_CHECK_DATA) //Check Data
            {
                // Check Data branch: a time column, then one column per CheckData.CheckDataLabels
                // entry, read at the raw waveform point index. Row width comes from the label
                // count while the fill loop runs over CheckDataVals.Length, so the two must match.
                int shrinkArrayBy = 0;
                //draw timestamp column
                CSVHeadings.Add(timeScale);
                shrinkArrayBy++;
                //Define the columns
                for (int c = 0; c < CheckData.CheckDataLabels.Length; c++)
                {
                    CSVHeadings.Add(CheckData.CheckDataLabels[c]);
                    shrinkArrayBy++;
                }

                int vpLoc = 0;
                // Uses the raw waveform timestamps VPtCt, the same index used for CheckDataVals
                // below.
                while (m_WD.VPtCt[vpLoc] < m_TopZoomSetting.zoomstart)
                    vpLoc++;
                while (true)
                {
                    ExportStatusDialog.XLSListEntry newentry = new ExportStatusDialog.XLSListEntry();
                    newentry.vals = new double[shrinkArrayBy];
                    for (int c = 0; c < shrinkArrayBy; c++)
                        newentry.vals[c] = double.MaxValue;
                    if (vpLoc >= m_WD.VPtCt.Length || m_WD.VPtCt[vpLoc] > m_TopZoomSetting.zoomend)
                        break;
                    int vpCol = 0;
                    // The product is cast to float before it is stored as a double, so this time
                    // column carries float precision.
                    newentry.vals[vpCol] = (float)(m_WD.VPtCt[vpLoc] * m_TimeScaleMult);
                    vpCol++;  //move to next column
                    //loop through Check Data Channels
                    for (int c = 0; c < CheckDataVals.Length; c++)
                    {
                        newentry.vals[vpCol] = CheckDataVals[c][vpLoc];
                        vpCol++;  //move to next column
                    }
                    vpLoc++;
                    CSVFile[0].Add(newentry);
                }
            }
            else if (cmbTopContent.Text == CHART_RMS_DEVIATION) //RMS Deviation
            {
                // RMS deviation branch: the time column is always present, followed by one
                // deviation column per ticked voltage channel.
                int shrinkArrayBy = 0;
                int numvoltchans = 0;
                //draw timestamp column
                CSVHeadings.Add(timeScale);
                shrinkArrayBy++;
                for (int c = 0; c < VChans.Length - 1; c++)
                {
                    int chshow = ChanOrder[c];
                    if (VChans[chshow])
                    {
                        CSVHeadings.Add(MainForm.GetVoltChanLabel(chshow+1));
                        shrinkArrayBy++;
                        numvoltchans++;
                    }
                }

                int vpLoc = 0;
                while (m_WD.RMSVPtCt[vpLoc] < m_TopZoomSetting.zoomstart)
                    vpLoc++;
                // Nine references and deviation arrays are built, one per RMS voltage series index
                // 0-8, and are indexed by chshow below.
                float[][] devPhase = new float[9][];
                float[] nominals = new float[9];
                for (int s = 0; s < 9; s++)
                {
                    // Per series, the reference is the stored nominal. With freqsync it is instead
                    // the mean of the first two RMS samples, so 119.0 and 121.0 give 120.0. The
                    // user's rated value overrides both when the combo is not on Nominal and the
                    // value is set.
                    nominals[s] = m_WD.RMSVNominal[s];
                    if (m_WD.freqsync)
                        nominals[s] = (m_WD.RMSVVals[s][0] + m_WD.RMSVVals[s][1]) / 2;
                    if (!m_VoltDevUseNominal && m_VoltDevRatedValue != float.MaxValue)
                        nominals[s] = m_VoltDevRatedValue;
                    ComputeVoltageDeviation(ref m_WD, s, nominals[s], ref devPhase[s]);
                }
                while (true)
                {
                    ExportStatusDialog.XLSListEntry newentry = new ExportStatusDialog.XLSListEntry();
                    newentry.vals = new double[shrinkArrayBy];
                    for (int c = 0; c < shrinkArrayBy; c++)
                        newentry.vals[c] = double.MaxValue;
                    // Same end rule as the other single-cursor branches: out of points or past
                    // zoomend.
                    if (vpLoc >= m_WD.RMSVPtCt.Length || m_WD.RMSVPtCt[vpLoc] > m_TopZoomSetting.zoomend)
                        break;
                    int v = 0;
                    newentry.vals[v] = m_WD.RMSVPtCt[vpLoc]*m_TimeScaleMult;
                    v++;
                    for (int c = 0; c < VChans.Length - 1; c++)
                    {
                        int chshow = ChanOrder[c];
                        if (VChans[chshow])
                        {
                            // A reference below RMSDEVIATION_MIN fills that column with
                            // float.MaxValue instead of deviations.
                            if (nominals[chshow] < RMSDEVIATION_MIN)
                                newentry.vals[v] = float.MaxValue;
                            else
                                newentry.vals[v] = devPhase[chshow][vpLoc];
                            v++;
                        }
                    }
                    vpLoc++;
                    CSVFile[0].Add(newentry);
                }
            }

            // For a non-CSV target, more than 65532 rows shows a message and returns before
            // anything is written. The extension test ignores case.
            if (CSVFile[0].Count > 65532 && !m_DestFile.ToLower().EndsWith(".csv"))
            {
                MessageBox.Show("Older versions of Excel support a maximum of 65535 rows.\r\n"
                    + "In order to be compatible, please zoom in or save the\r\n"
                    + "the file as .csv and use Excel 2007 or later.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The dialog is configured and given the file to write before it is shown modally.
            ExportStatusDialog statDlg = new ExportStatusDialog();
            statDlg.m_SiteID = MainForm.m_SiteID;
            statDlg.m_DateTimeCol = false;
            statDlg.ExportFile(m_DestFile, CSVHeadings.ToArray(), CSVFile);
            statDlg.ShowDialog();
        }

        private void ExportBottomChartData()
        {
            // Exports raw voltage and current samples in the bottom chart's zoom window. With
            // m_SimExport every voltage index and the first five currents are exported whether
            // ticked or not, and the range is trimmed to start and end on rising crossings of
            // voltage channel 0.
            List<ExportStatusDialog.XLSListEntry>[] CSVFile = { new List<ExportStatusDialog.XLSListEntry>() };
            List<string> CSVHeadings = new List<string>();
            string timeScale = "Time(ms)";
            // tsCol is passed to the dialog as m_TimePrec: 3 with the millisecond heading, 5 with
            // the seconds heading.
            int tsCol = 3;
            if (m_TimeScaleMult < 0.9f)
            {
                timeScale = "Time(secs)";
                tsCol = 5;
            }
            CSVHeadings.Add(timeScale);
            //draw voltages and currents
            int shrinkArrayBy = 0;
            for (int a = 0; a < VChans.Length; a++)
            {
                int chshow = ChanOrder[a];
                if (VChans[chshow] || m_SimExport)
                {
                    // The Total kW slot appears only when dcvenable is set, and then holds current
                    // series 4. Current 4 gets its own column only when dcvenable is clear, so
                    // series 4 appears at most once in the table.
                    if (chshow != CHARTIDX_TOTAL_KW || m_WD.dcvenable)
                    {
                        CSVHeadings.Add(MainForm.GetVoltChanLabel(chshow+1));
                        shrinkArrayBy++;
                    }
                }
            }
            for (int a = 0; a < CChans.Length; a++)
            {
                if (CChans[a] || (m_SimExport && a < 5))
                {
                    if (a != 4 || !m_WD.dcvenable)
                    {
                        // With m_DCAEnable, current 3 is headed DCA instead of its channel label;
                        // its values are read the same way.
                        if (a == 3 && m_DCAEnable)
                            CSVHeadings.Add("DCA");
                        else
                            CSVHeadings.Add(MainForm.GetCurrChanLabel(a+1));
                        shrinkArrayBy++;
                    }
                }
            }
            // Starts at the first waveform point at or past zoomstart. Needs such a point to
            // exist, since the scan reads until it finds one.
            int vpLoc = 0;
            while (m_WD.VPtCt[vpLoc] < m_ZoomSetting.zoomstart)
                vpLoc++;
            // Sim export start alignment: step forward until channel 0 goes from negative to
            // non-negative, or until the count of samples with magnitude below 20 exceeds 20. The
            // export then starts one index past the stopping point. Example: values -5, -3, 2 stop
            // at index 1 and start at index 2.
            if (m_SimExport)
            {
                // do the AZE hack to increase time by LED, it will get back the right frame numbers since we are doing time stamps anyway
                int probMissedLED = 0;
                while (true)
                {
                    if (Math.Abs(m_WD.VoltVals[0][vpLoc]) < 20)
                        probMissedLED++;
                    if (m_WD.VoltVals[0][vpLoc] < 0 && m_WD.VoltVals[0][vpLoc + 1] >= 0)
                    {
                        vpLoc++;
                        break;
                    }
                    if (probMissedLED > 20)
                    {
                        vpLoc++;
                        break;  //we missed a hit
                    }
                    vpLoc++;
                }
            }
            // currentIdxOffset starts at vpLoc and rises with it, so current samples are read at
            // the same index as the voltages.
            int currentIdxOffset = vpLoc;
            // Runs while the timestamp is at or before zoomend. It also ends after the last point,
            // or in sim export after the closing crossing.
            while (m_WD.VPtCt[vpLoc] <= m_ZoomSetting.zoomend)
            {
                ExportStatusDialog.XLSListEntry newentry = new ExportStatusDialog.XLSListEntry();
                newentry.vals = new double[shrinkArrayBy+1];
                int v = 0;
                // Unlike the top export, cells are not prefilled here; every column is written on
                // every row because ticks do not change inside the loop.
                newentry.vals[v] = m_WD.VPtCt[vpLoc]*m_TimeScaleMult;
                v++;
                for (int c = 0; c < VChans.Length; c++)
                {
                    int chshow = ChanOrder[c];
                    if (VChans[chshow] || m_SimExport)
                    {
                        if (chshow != CHARTIDX_TOTAL_KW || m_WD.dcvenable)
                        {
                            // The Total kW column is filled from current series 4 at the current
                            // index.
                            if (chshow == CHARTIDX_TOTAL_KW)
                                newentry.vals[v] = m_WD.CurrVals[4][currentIdxOffset];
                            else
                                newentry.vals[v] = m_WD.VoltVals[chshow][vpLoc];
                            v++;
                        }
                    }
                }
                for (int c = 0; c < CChans.Length; c++)
                {
                    if (CChans[c] || (m_SimExport && c < 5))
                    {
                        if (c != 4 || !m_WD.dcvenable)
                        {
                            newentry.vals[v] = m_WD.CurrVals[c][currentIdxOffset];
                            v++;
                        }
                    }
                }
                currentIdxOffset++;
                CSVFile[0].Add(newentry);
                if (m_SimExport)
                {
                    // Sim export ends after writing the first rising crossing of channel 0 within
                    // 1000/acfreq of zoomend. Example: acfreq 60 gives about 16.67, so crossings
                    // from zoomend - 16.67 onward end the loop. The check reads vpLoc - 1, which
                    // the start alignment leaves at least one step behind.
                    if (m_WD.VPtCt[vpLoc] >= m_ZoomSetting.zoomend - 1000.0 / m_WD.acfreq && m_WD.VoltVals[0][vpLoc - 1] < 0 && m_WD.VoltVals[0][vpLoc] >= 0) //break after finished cycle
                        break;
                }
                vpLoc++;
                // Checked after the increment, so the while condition never reads past VPtCt.
                if (vpLoc >= m_WD.VPtCt.Length)
                    break;
            }
            if (CSVFile[0].Count > 65532 && !m_DestFile.ToLower().EndsWith(".csv"))
            {
                MessageBox.Show("Older versions of Excel support a maximum of 65535 rows.\r\n"
                    + "In order to be compatible, please zoom in or save the\r\n"
                    + "the file as .csv and use Excel 2007 or later.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ExportStatusDialog statDlg = new ExportStatusDialog();
            statDlg.m_SiteID = MainForm.m_SiteID;
            statDlg.m_DateTimeCol = false;
            statDlg.m_TimePrec = tsCol;
            statDlg.m_SimExport = m_SimExport;
            if (m_SimExport)
            {
                // Sim export passes spc followed by a fixed ", 3" as the settings text.
                statDlg.m_SimSettings = m_WD.spc.ToString() + ", 3";
            }
            statDlg.ExportFile(m_DestFile, CSVHeadings.ToArray(), CSVFile);
            statDlg.ShowDialog();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Swallows the double-quote key so it never reaches the note box. TextChanged below also
        /// replaces quotes that arrive by paste.
        /// </summary>
        private void txtFieldNote_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\"')
                e.Handled = true;
        }

        /// <summary>
        /// Saves the note under the snapshot ID and the start time parsed from labDateTime, then
        /// refreshes the label and the chart. An empty ID combo skips saving; Convert throws if
        /// either text does not parse.
        /// </summary>
        private void txtFieldNote_Leave(object sender, System.EventArgs e)
        {
            if (cmbSnapshotID.Text == "")
                return;
            int snapshotid = Convert.ToInt32(cmbSnapshotID.Text);
            DateTime timeStartLoc = Convert.ToDateTime(labDateTime.Text);
            MainForm.Get().FieldNotesForm.SetFieldNote(snapshotid, timeStartLoc, txtFieldNote.Text);
            labFieldNote.Text = "Field Note: " + txtFieldNote.Text;
            DrawForm();
        }

        private void chkDisplayFN_CheckedChanged(object sender, System.EventArgs e)
        {
            MainForm.SetWaveformFNCheck(chkDisplayFN.Checked);
            DrawForm();
        }

        // Prevents users from entering double quotes, which cause formatting issues when exporting
        private void txtFieldNote_TextChanged(object sender, System.EventArgs e)
        {
            // Quotes become apostrophes here, which covers text the KeyPress handler never sees,
            // such as pasted text.
            txtFieldNote.Text = txtFieldNote.Text.Replace('\"', '\'');
        }

        /// <summary>
        /// Fills the unbound note column of the snapshot list from the event id in column 2 of the
        /// row being fetched.
        /// </summary>
        private void cmbSnapshotID_UnboundColumnFetch(object sender, C1.Win.C1List.UnboundColumnFetchEventArgs e)
        {
            int eventidLoc = Convert.ToInt32(cmbSnapshotID.GetItemText(e.Row, 2));
            e.Value = MainForm.Get().FieldNotesForm.GetFieldNote(eventidLoc);
        }

        /// <summary>
        /// On activation the note label and the note box are reloaded for m_SnapshotID, and
        /// m_WaveformLast is set to 1.
        /// </summary>
        private void SwellSnapshot_Activated(object sender, System.EventArgs e)
        {
            string fieldNoteLoc = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
            labFieldNote.Text = "Field Note: " + fieldNoteLoc;
            txtFieldNote.Text = fieldNoteLoc;
            MainForm.m_WaveformLast = 1;
        }

        /// <summary>
        /// A right click rebuilds the menu each time. Full Size is offered only while
        /// MainForm.m_ChartSizeFull is false.
        /// </summary>
        private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, new System.EventHandler(this.Size_Click));
                if (!MainForm.m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, new System.EventHandler(this.FullScreen_Click));
            }
        }

        /// <summary>
        /// A valid number is stored, saved and then the chart is rebuilt. A parse failure, or
        /// anything thrown while saving or redrawing, shows the same message and returns focus to
        /// the box.
        /// </summary>
        private void txtVoltDev_Leave(object sender, System.EventArgs e)
        {
            try
            {
                float val = Convert.ToSingle(txtVoltDev.Text);
                m_VoltDevRatedValue = val;
                SaveRegistryValues();
                FillSnapshotChart();
            }
            catch
            {
                MessageBox.Show("Not a valid value.", "Invalid Setup Parameter",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtVoltDev.Focus();
            }
        }

        /// <summary>
        /// Same pattern for the frequency deviation rated value, which the frequency export uses
        /// when the combo is not on Nominal.
        /// </summary>
        private void txtFreqDev_Leave(object sender, System.EventArgs e)
        {
            try
            {
                float val = Convert.ToSingle(txtFreqDev.Text);
                m_FreqDevRatedValue = val;
                SaveRegistryValues();
                FillSnapshotChart();
            }
            catch
            {
                MessageBox.Show("Not a valid value.", "Invalid Setup Parameter",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtFreqDev.Focus();
            }
        }

        /// <summary>
        /// Any selection other than Nominal switches to the rated value. Controls are updated
        /// before the setting is saved and the chart refilled.
        /// </summary>
        private void cmbVoltDev_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_VoltDevUseNominal = cmbVoltDev.Text == "Nominal";
            UpdateDevControls();
            SaveRegistryValues();
            FillSnapshotChart();
        }

        private void cmbFreqDev_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_FreqDevUseNominal = cmbFreqDev.Text == "Nominal";
            UpdateDevControls();
            SaveRegistryValues();
            FillSnapshotChart();
        }

        /// <summary>
        /// Ctrl+V sets the picker only if the clipboard text parses as a date, and otherwise leaves
        /// it unchanged. Ctrl+C copies the value in the current culture's default format. Both mark
        /// the key handled.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            // Support date/time weirdness in Win 10
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime FromClip;

                if (DateTime.TryParse(Clipboard.GetText(), out FromClip))
                {
                    dtZoomStart.Value = FromClip;
                }

                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomStart.Value.ToString());

                e.Handled = true;
            }
        }

        /// <summary>
        /// Same clipboard handling for the end picker.
        /// </summary>
        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            // Support date/time weirdness in Win 10
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime FromClip;

                if (DateTime.TryParse(Clipboard.GetText(), out FromClip))
                {
                    dtZoomEnd.Value = FromClip;
                }

                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());

                e.Handled = true;
            }
        }

        /// <summary>
        /// Ctrl+A does nothing when the first chart group has no series.
        /// </summary>
        private void c1Chart1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
                    return;
                Point pt = Cursor.Position;
                Point point = c1Chart1.PointToClient(pt);
                int series = 0, index = 0, distance = 0;
                // Ctrl+A drops a persistent tooltip at the data point nearest the mouse, matched
                // on the X coordinate. A negative index means no point was found.
                c1Chart1.ChartGroups[0].CoordToDataIndex(point.X, point.Y, CoordinateFocusEnum.XCoord, ref series, ref index, ref distance);
                if (index < 0)
                    return;
                // The tooltip text is built for group 0 at the found series and index. It is
                // stored with the snapshot ID and series, then dropped at the mouse position with
                // m_TimeScaleMult passed along.
                string aLine = this.GetToolTipString1(0, series, index);
                ChartDataSeries aSeries = c1Chart1.ChartGroups[0].ChartData.SeriesList[series];
                m_c1Chart1Annot.SetLastToolTip(0, index, aLine, m_SnapshotID, aSeries);
                m_c1Chart1Annot.DropTooltip(point.X, point.Y, m_TimeScaleMult);
            }
        }
        #endregion
        #endregion
    }
}
