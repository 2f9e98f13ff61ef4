/*
 * Imports temperature/humidity and AP peripheral logs from ASCII and binary files into
 * PeriphItem.logvals, and draws the chosen peripheral type on a C1Chart. Each importer first gets
 * the log interval from GetLogIntervalASCII or GetLogIntervalBinary. Most importers then walk the
 * records against an expected time that steps by m_LogInterval, writing float.MaxValue
 * placeholders for missed slots and collapsing runs of them into one; ImportTHBinary fills a grid
 * from midnight instead. Every imported time widens the shared StartDate/EndDate range, which
 * FillForm checks before building the lists and calling FillChart.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class Periphs : Form
    {

        /// <summary>
        /// Rebuilds chart ch for one peripheral type over dtStart to dtEnd. It clears both chart
        /// groups' series, sorts the shared m_PeriphOrder index list by the dialog's sort settings,
        /// and passes hdr to the type-specific fill. It then sets the X-axis limits, major units
        /// and date labels and redraws. For PERIPH_TYPE.NONE it returns right after clearing, so
        /// the axes, tooltips and redraw are left as they were.
        /// </summary>
        private void FillChart(C1Chart ch, PERIPH_TYPE ptype, DateTime dtStart, DateTime dtEnd, HeaderInfo hdr)
        {

            // Both groups are cleared so that series of the previously shown type do not remain
            // when another type is drawn.
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
            ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Clear();

            if (ptype == PERIPH_TYPE.NONE)
            {
                return;
            }

            PeriphChansDialog.GetSortSettings();

            int sortcol = 0;
            int sortorder = 0;

            PeriphChansDialog.GetSortSettings(ref sortcol, ref sortorder);

            // The delegate indexes m_PeriphList, so sorting reorders indexes and leaves
            // m_PeriphList itself untouched. Sort column 0 compares pidstr, ascending when
            // sortorder is 0 and descending otherwise. Any other column compares note in the
            // chosen direction and breaks ties by pidstr, always ascending: equal notes with
            // pidstr "2" and "1" sort as "1", "2" even when the order is descending.
            m_PeriphOrder.Sort(delegate(int left, int right)
            {
                if (sortcol == 0)
                {
                    if (sortorder == 0)
                    {
                        return (string.Compare(m_PeriphList[left].pidstr, m_PeriphList[right].pidstr));
                    }
                    else
                    {
                        return (string.Compare(m_PeriphList[right].pidstr, m_PeriphList[left].pidstr));
                    }
                }
                else
                {
                    // The pidstr result is worked out up front but is returned only when the two
                    // notes compare equal.
                    int retval = string.Compare(m_PeriphList[left].pidstr, m_PeriphList[right].pidstr);
                    if (sortorder == 0)
                    {
                        int c = string.Compare(m_PeriphList[left].note, m_PeriphList[right].note);
                        if (c != 0)
                        {
                            return (c);
                        }
                    }
                    else
                    {
                        int c = string.Compare(m_PeriphList[right].note, m_PeriphList[left].note);
                        if (c != 0)
                        {
                            return (c);
                        }
                    }
                    return (retval);
                }
            });

            // Only these six types add series; any other value leaves the chart empty but still
            // gets the axis settings below.
            if (ptype == PERIPH_TYPE.TH)
            {
                FillTempHumChart(ch, dtStart, dtEnd, hdr);
            }
            else if (ptype == PERIPH_TYPE.AP)
            {
                FillAirPressChart(ch, dtStart, dtEnd, hdr);
            }
            else if (ptype == PERIPH_TYPE.DU)
            {
                FillDustChart(ch, dtStart, dtEnd, hdr);
            }
            else if (ptype == PERIPH_TYPE.DC)
            {
                FillDCVoltsChart(ch, dtStart, dtEnd, hdr);
            }
            else if (ptype == PERIPH_TYPE.DA)
            {
                FillDCAmpsChart(ch, dtStart, dtEnd, hdr);
            }
            else if (ptype == PERIPH_TYPE.DW)
            {
                FillDCWattsChart(ch, dtStart, dtEnd, hdr);
            }

            // Axis limits are set as OLE Automation dates, which count days as doubles.
            ch.ChartArea.AxisX.Min = dtStart.ToOADate();

            ch.ChartArea.AxisX.Min = dtStart.ToOADate();
            ch.ChartArea.AxisX.Max = dtEnd.ToOADate();
            ch.ChartArea.AxisX.UnitMinor = 0;

            // Both helpers run after the limits are set and the series are filled, so they work on
            // the new chart state.
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);

            // The span runs from dtStart to one second before dtEnd, and Math.Abs removes the
            // negative sign. A window of exactly one day, 00:00 to the next 00:00, gives 23:59:59,
            // which is under one day, so it keeps the hour-and-minute format. A 4-minute window
            // gets seconds, and a window longer than one day gets dates only.
            TimeSpan ts = new TimeSpan();
            DateTime end = dtEnd.AddSeconds(-1);
            ts = dtStart.Subtract(end);

            ch.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;

            if (Math.Abs(ts.TotalMinutes) < 5)
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            }
            else if (Math.Abs(ts.TotalDays) < 1)
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            }
            else
            {
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
            }

            // Each annotation helper drops its remembered tooltip, because the series it pointed
            // at have just been replaced.
            m_c1ChartAnnotTH.ClearLastToolTip();
            m_c1ChartAnnotDCV.ClearLastToolTip();
            m_c1ChartAnnotDCI.ClearLastToolTip();
            m_c1ChartAnnotDCW.ClearLastToolTip();
            m_c1ChartAnnotDust.ClearLastToolTip();
            m_c1ChartAnnotAirP.ClearLastToolTip();

            Utils.MyRedraw(ch);
        }

        /// <summary>
        /// Redraws c1Chart1 from the form's current zoom window and selected peripheral type, then
        /// updates the date, heading and info labels. It does nothing while m_InitFlag is set.
        /// </summary>
        public void FillChart()
        {
            if (m_InitFlag)
            {
                return;
            }

            // The hdr lines start empty. The info labels below show whatever hdr holds after the
            // fill call, so a type that writes nothing clears them.
            HeaderInfo hdr = new HeaderInfo();

            DateTime dtStart = new DateTime();
            DateTime dtEnd = new DateTime();

            GetZoomStartEnd(ref dtStart, ref dtEnd);

            // m_PerType is kept as form state and also picks the heading through GetChartTitle
            // below.
            m_PerType = GetPType();

            hdr.line1 = "";
            hdr.line2 = "";
            hdr.line3 = "";

            FillChart(c1Chart1, m_PerType, dtStart, dtEnd, hdr);

            // The zoom pickers are synced only when a type is shown; with NONE the date label is
            // blanked and the pickers keep their values.
            if (m_PerType != PERIPH_TYPE.NONE)
            {
                labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
                dtZoomStart.Value = dtStart;
                dtZoomEnd.Value = dtEnd;
            }
            else
            {
                labDate.Text = "";
            }

            labFormHeading.Text = GetChartTitle(m_PerType);
            labInfoLine1.Text = hdr.line1;
            labInfoLine2.Text = hdr.line2;
            labInfoLine3.Text = hdr.line3;

            DrawForm();
        }

        /// <summary>
        /// Repopulates the date list, the content combo box and the chart from imported data. A
        /// StartDate equal to DateTime.MaxValue is treated as having no data: the combo box is
        /// cleared and the method returns without touching the list or the chart.
        /// </summary>
        public void FillForm()
        {

            cmbContent.Items.Clear();

            if (StartDate == DateTime.MaxValue)
            {
                return;
            }

            FillDateListBox();

            if (listBox1.Items.Count > 0)
            {
                listBox1.SelectedIndex = 0;
            }

            FillContentComboBox(cmbContent, m_PeriphList);

            if (cmbContent.Items.Count > 0)
            {
                cmbContent.SelectedIndex = 0;
            }

            FillChart();
        }



        /// <summary>
        /// Opens the text file and lets RMSVolts.GetLogIntervalASCII read the interval in seconds.
        /// An I/O error is shown in a message box and leaves retval at 0. Any result of 0 or less
        /// becomes the 300-second default, so a returned value is always positive.
        /// </summary>
        public int GetLogIntervalASCII(string fname)
        {
            int retval = 0;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fname);
                retval = RMSVolts.GetLogIntervalASCII(sr);

            }
            catch (System.IO.IOException e)
            {
                System.Console.WriteLine(e);
                MessageBox.Show("File I/O Exception: " + e.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }

            if (retval <= 0)
            {
                return 300;
            }

            return retval;
        }
        /// <summary>
        /// Guesses the spacing of fixed-size records whose first 4 bytes are a time_t stamp. The
        /// first gap sets a candidate interval, and each equal gap after it raises count; a
        /// different gap restarts count at 1 with itself as the candidate. Example: with stamps 60
        /// s apart, the second record sets 60, and the seventh brings count to 6, which ends the
        /// scan with 60.
        /// </summary>
        static public int GetTHLogIntervalBinary(BinaryReader br, int logentrysize)
        {
            int retval = 0;
            bool done = false;
            DateTime prevdt = DateTime.MinValue;
            int count = 0;
            TimeSpan ts = new TimeSpan();

            while (!done)
            {
                uint l = 0;
                DateTime dt;

                try
                {
                    l = br.ReadUInt32();

                    // A 0xFFFFFFFF stamp stops the scan. The UInt16 after it goes into retval,
                    // while count stays where it was for the check below.
                    if (l == 0xffFFffFF)
                    {
                        retval = br.ReadUInt16();
                        break;
                    }
                    dt = Utils.Time_T2DateTime(l);
                    // Skips the rest of the record. logentrysize minus 4 here, plus the 4-byte
                    // stamp just read, spans logentrysize bytes in total.
                    br.ReadBytes(logentrysize - 4); 
                }
                catch (System.IO.EndOfStreamException)
                {
                    done = true;
                    break;
                }

                // For the first record prevdt is still MinValue, so its gap is ignored and only
                // count is set to 1.
                ts = dt.Subtract(prevdt);
                if ((count == 0) || (ts.TotalSeconds != retval))
                {
                    if (prevdt != DateTime.MinValue)
                    {
                        retval = (int)(ts.TotalSeconds);
                    }
                    count = 1;
                }
                else
                {
                    ++count;
                    if (count > 5)
                    {
                        done = true;
                    }
                }
                prevdt = dt;
            }

            // The scan falls back to 300 seconds in three cases: count is 5 or less, the stream
            // ended before that, or the candidate is not positive.
            if ((retval <= 0) || (count <= 5))
            {
                return 300;
            }

            return retval;

        }

        /// <summary>
        /// Opens a binary log, reads its header and flag, skips any option blocks, and hands the
        /// positioned reader to an interval scanner. It returns -1 when the file can't be opened or
        /// the header is rejected; otherwise it returns the scanner's result.
        /// </summary>
        public int GetLogIntervalBinary(string fname, int logentrysize, bool temphum)
        {
            int retval = 0;
            Stream sm = null;
            BinaryReader br = null;

            try
            {
                sm = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (sm == null)
                {
                    return (-1);
                }
                br = new System.IO.BinaryReader(sm);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                if (br != null)
                {
                    br.Close();
                }
                if (sm != null)
                {
                    sm.Close();
                }
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return (-1);
            }
            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                sm.Close();
                MessageBox.Show("Error reading file: " + fname);
                return (-1);
            }

            // A positive flag means 32-byte blocks follow. Files whose name starts with "perdx",
            // in any case, have ten of them (320 bytes), and others have one; all of them are read
            // past.
            int flag = br.ReadInt32();

            if (flag > 0)
            {
                int n = 1;
                if (Path.GetFileName(fname).ToLower().StartsWith("perdx"))
                {
                    n = 10;
                }
                byte[] lb = new byte[32];
                for (int i = 0; i < n; ++i)
                {
                    lb = br.ReadBytes(lb.Length);
                }
            }

            if (temphum && (flag == 0))
            {
                // The byte form's record is a 4-byte stamp and two value bytes, 6 in all.
                retval = GetTHLogIntervalBinary(br, 6);
            }
            else
            {
                // Every other case goes to the RMSVolts scanner with the caller's record size.
                // That includes temp/hum files with a nonzero flag, which ImportPerTHBinary passes
                // as 12-byte records.
                retval = RMSVolts.GetLogIntervalBinary(br, logentrysize);
            }

            br.Close();
            sm.Close();
            return retval;
        }

        /// <summary>
        /// Imports one tab-separated temp/hum text file into periphitem.logvals, adding to the
        /// entries already there. Lines starting with ',' are notes, and a
        /// ",,LogInterval:&lt;n&gt;" note replaces m_LogInterval wherever it appears. Returns false
        /// only when the file is missing. An I/O error is shown in a message box, and the method
        /// still returns true with the entries read so far.
        /// </summary>
        public bool ImportPerTHASCII(string fname, PeriphItem periphitem)
        {
            if (!File.Exists(fname))
            {
                return (false);
            }
            // The pre-scan gives a starting interval; LogInterval notes met while reading override
            // it.
            m_LogInterval = GetLogIntervalASCII(fname);
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fname);
                string line = sr.ReadLine();
                if (line != null)
                {
                    line = line.Trim();
                }
                // This first pass only finds the first data line, one with a tab after at least
                // one character. Its time becomes the first expected slot, and line is left
                // holding that data line.
                DateTime prevdt = DateTime.MinValue;
                while (line != null)
                {
                    line = line.Trim();
                    if (line != "")
                    {
                        if (line[0] == ',')
                        {
                            if (line.StartsWith(",,LogInterval:"))
                            {
                                m_LogInterval = Convert.ToInt32(line.Substring((line.IndexOf(':') + 1)));
                            }
                        }
                        else
                        {
                            int ti = line.IndexOf('\t');
                            if (ti > 0)
                            {
                                prevdt = Convert.ToDateTime(line.Substring(0, ti));
                                break;
                            }
                        }
                    }
                    line = sr.ReadLine();
                }

                // With no data line the main loop is skipped and nothing is added.
                bool done = (line == null);

                bool PrevWasNull = false;

                // Each pass fills one slot at the expected time prevdt, and line always holds the
                // next unconsumed data line. A line is consumed only when its time is at or before
                // prevdt. Otherwise a placeholder is written at prevdt, and the same line is tried
                // again on the next pass.
                while (!done)
                {
                    DateTime dt = prevdt;
                    float t = float.MaxValue;
                    float h = float.MaxValue;
                    TimeSpan ts = new TimeSpan();


                    int start = 0;
                    int end = line.IndexOf('\t');

                    // datedt is the pending line's time. Each one widens the shared
                    // StartDate/EndDate range, even when the line is being retried.
                    DateTime datedt = Convert.ToDateTime(line.Substring(start, end - start));
                    if (datedt > EndDate)
                    {
                        EndDate = datedt;
                    }
                    if (datedt < StartDate)
                    {
                        StartDate = datedt;
                    }


                    ts = datedt.Subtract(prevdt);

                    // Columns are date, temperature and humidity, split on tabs and parsed with
                    // the current culture. A 0/0 pair is stored as a missing reading. After
                    // parsing, the reader moves on to the next data line and applies any
                    // LogInterval note it passes.
                    if (ts.TotalSeconds <= 0)
                    {
                        dt = datedt;
                        start = end + 1;
                        end = line.IndexOf('\t', start);
                        t = (float)Convert.ToSingle(line.Substring(start, end - start));
                        start = end + 1;
                        end = line.Length;
                        h = (float)Convert.ToSingle(line.Substring(start, end - start));

                        if ((t == 0) && (h == 0))
                        {
                            t = float.MaxValue;
                            h = float.MaxValue;
                        }

                        PrevWasNull = false;

                        while (true)
                        {
                            line = sr.ReadLine();
                            if (line == null)
                            {
                                break;
                            }
                            line = line.Trim();
                            if (line != "")
                            {
                                if (line[0] == ',')
                                {
                                    if (line.StartsWith(",,LogInterval:"))
                                    {
                                        m_LogInterval = Convert.ToInt32(line.Substring((line.IndexOf(':') + 1)));
                                    }
                                }
                                else
                                {
                                    int ti = line.IndexOf('\t');
                                    if (ti > 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                    }

                    // Runs of missing slots collapse into one placeholder: an entry is added
                    // unless both this slot and the previous one are placeholders. Example with a
                    // 300 s interval and lines at 10:00, 10:05 and 10:20: the entries are 10:00,
                    // 10:05, a placeholder at 10:10, then 10:20.
                    if (!(PrevWasNull) || (t != float.MaxValue))
                    {
                        PeriphLogEntry ple = new PeriphLogEntry();
                        ple.dt = dt;
                        ple.vals[(int)RMS_COLOR.TEMP] = t;
                        ple.vals[(int)RMS_COLOR.HUM] = h;
                        periphitem.logvals.Add(ple);
                    }

                    PrevWasNull = (t == float.MaxValue);

                    // After a placeholder, the expected time jumps to the pending line's time;
                    // after a reading, it steps by one interval. If the step leaves prevdt more
                    // than one interval past the consumed line's time, it is pulled back to that
                    // time.
                    if (PrevWasNull)
                    {
                        prevdt = datedt;
                    }
                    else
                    {
                        prevdt = prevdt.AddSeconds(m_LogInterval);
                    }


                    ts = prevdt.Subtract(datedt);

                    if (ts.TotalSeconds > m_LogInterval)
                    {
                        prevdt = datedt;
                    }

                    // The import ends once the read-ahead after a consumed line reaches end of
                    // file.
                    if (line == null)
                    {
                        done = true;
                    }

                }
            }
            catch (System.IO.IOException e)
            {
                System.Console.WriteLine(e);
                MessageBox.Show("File I/O Exception: " + e.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

            return (true);
        }

        /// <summary>
        /// Imports a binary temp/hum log into periphitem.logvals, replacing its earlier entries.
        /// After the header comes an Int32 flag. When flag is 0, each record is a 4-byte stamp and
        /// two whole-number bytes; otherwise it is a stamp and two floats. A 0xFFFFFFFF stamp
        /// carries a new interval, and a zero stamp marks a record to skip. The loop stops early
        /// when the status dialog is cancelled, and the method returns false for a missing,
        /// unopenable or unreadable file.
        /// </summary>
        public bool ImportPerTHBinary(string fname, PeriphItem periphitem)
        {
            if (!System.IO.File.Exists(fname))
            {
                return (false);
            }

            periphitem.logvals.Clear();

            // 12 is the float record size, a 4-byte stamp plus two 4-byte floats;
            // GetLogIntervalBinary switches to 6-byte records itself when flag is 0.
            m_LogInterval = GetLogIntervalBinary(fname, 12, true);

            Stream sm = null;
            BinaryReader br = null;

            try
            {
                sm = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (sm == null)
                {
                    return (false);
                }

                br = new System.IO.BinaryReader(sm);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                if (br != null)
                {
                    br.Close();
                }
                if (sm != null)
                {
                    sm.Close();
                }
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (false);
            }
            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                sm.Close();
                MessageBox.Show("Error reading file: " + fname);
                return (false);
            }

            bool done = false;
            DateTime dt = DateTime.MinValue;
            DateTime prevdt = DateTime.MinValue;
            uint l = 0;
            int flag = 0;

            try
            {
                flag = br.ReadInt32();

                // A positive flag skips one 32-byte block here, whatever the file name.
                if (flag > 0)
                {
                    byte[] lb = new byte[32];
                    lb = br.ReadBytes(lb.Length);
                }


                // Finds the first real record. An interval marker is followed by a UInt16 interval
                // when flag is 0, or by an Int32 interval and a float otherwise, and both are
                // consumed. A zero stamp is dropped along with the 8 bytes after it. Any other
                // value is the first stamp.
                while (true)
                {
                    l = br.ReadUInt32();

                    if (l == 0xffFFffFF)
                    {
                        if (flag == 0)
                        {
                            m_LogInterval = br.ReadUInt16();
                        }
                        else
                        {
                            m_LogInterval = br.ReadInt32();
                            br.ReadSingle();
                        }
                    }
                    else
                    {
                        if (l != 0)
                        {
                            break;
                        }
                        br.ReadBytes(8);
                    }

                }


                // m_TimeOffsetSecs is added to every stamp before conversion. The first stamp is
                // also the first expected time, so the first pass reads a record.
                dt = Utils.Time_T2DateTime(l + (uint)MainForm.m_TimeOffsetSecs);
                prevdt = dt;

            }
            catch (System.IO.EndOfStreamException) 
            {
                // A file with no real record leaves done set, so nothing is added and true is
                // returned.
                done = true;
            }

            TimeSpan ts = new TimeSpan();

            bool PrevWasNull = false;

            // Uses the same slot logic as ImportPerTHASCII, with dt as the pending record's time
            // and prevdt as the expected time. The stream is read only in the branch below, so a
            // record later than expected waits for a later pass.
            while ((!done) && (!MainForm.Get().StatusDialog.Canceled()))
            {
                DateTime dtTmp = prevdt;
                float t = float.MaxValue;
                float h = float.MaxValue;
                bool doWork = false;

                if (dt > EndDate)
                {
                    EndDate = dt;
                }
                if (dt < StartDate)
                {
                    StartDate = dt;
                }


                ts = dt.Subtract(prevdt);

                // A record at or before the expected time is read and keeps its own time.
                // Otherwise dtTmp keeps the expected time and t/h stay as MaxValue placeholders.
                if (ts.TotalSeconds <= 0)
                {
                    dtTmp = dt;
                    PrevWasNull = false;

                    try
                    {
                        // Byte values are used as they are; only the float form turns a 0/0 pair
                        // into a missing reading.
                        if (flag == 0)
                        {
                            t = (float)br.ReadByte();
                            h = (float)br.ReadByte();
                        }
                        else
                        {
                            t = br.ReadSingle();
                            h = br.ReadSingle();

                            if ((t == 0) && (h == 0))
                            {
                                t = float.MaxValue;
                                h = float.MaxValue;

                            }

                        }
                        // doWork marks a pass that consumed a record, so its entry is stored even
                        // right after a placeholder. That includes a 0/0 record turned into
                        // MaxValue.
                        doWork = true;


                        // Looks ahead to the next real stamp with the same marker and zero-stamp
                        // handling as before the loop. A marker in the middle of the file changes
                        // m_LogInterval from then on.
                        while (true)
                        {
                            l = br.ReadUInt32();

                            if (l == 0xffFFffFF)
                            {
                                if (flag == 0)
                                {
                                    m_LogInterval = br.ReadUInt16();
                                }
                                else
                                {
                                    m_LogInterval = br.ReadInt32();
                                    br.ReadSingle();
                                }
                            }
                            else
                            {
                                if (l != 0)
                                {
                                    break;
                                }
                                br.ReadBytes(8);
                            }

                        }

                        // dt now holds the next record's time, which the next pass compares with
                        // the updated expected time.
                        dt = Utils.Time_T2DateTime(l + (uint)MainForm.m_TimeOffsetSecs);

                    }
                    catch (System.IO.EndOfStreamException)
                    {
                        // If the stream ends after the values were read, doWork is already set, so
                        // they are still stored below before the loop stops.
                        done = true;
                    }
                    catch (System.IO.IOException e)
                    {
                        // Other I/O errors close the file and end the import with false; entries
                        // already added stay in logvals.
                        System.Console.WriteLine(e);
                        MessageBox.Show("IO Error reading file: " + fname);
                        br.Close();
                        sm.Close();
                        return (false);
                    }
                }

                // An entry is stored unless this pass and the previous one are both placeholders.
                if (!(PrevWasNull) || (doWork))
                {
                    PeriphLogEntry ple = new PeriphLogEntry();
                    ple.dt = dtTmp;
                    ple.vals[(int)RMS_COLOR.TEMP] = t;
                    ple.vals[(int)RMS_COLOR.HUM] = h;
                    periphitem.logvals.Add(ple);
                }

                PrevWasNull = (t == float.MaxValue);

                // After a placeholder, the expected time jumps to the pending record's stamp;
                // otherwise it steps one interval. It is pulled back to dt if the step lands more
                // than one interval past it.
                if (PrevWasNull)
                {
                    prevdt = dt;
                }
                else
                {
                    prevdt = prevdt.AddSeconds(m_LogInterval);
                }


                ts = prevdt.Subtract(dt);

                if (ts.TotalSeconds > m_LogInterval)
                {
                    prevdt = dt;
                }
            }

            br.Close();
            sm.Close();

            return (true);

        }

        /// <summary>
        /// Merges a temperature file and a humidity file into one entry per interval slot. Each
        /// file is a header, an Int32, and 5-byte records of a 4-byte stamp and one value byte.
        /// Slots start at midnight of the first temperature stamp, and an entry is added for every
        /// slot whether or not either file had a sample for it. Readers and streams are held in the
        /// form fields m_brT, m_brH, m_streamT and m_streamH.
        /// </summary>
        public bool ImportTHBinary(string fnameT, string fnameH, PeriphItem periphitem)
        {

            if (!System.IO.File.Exists(fnameT) || !System.IO.File.Exists(fnameH))
            {
                return (false);
            }

            // The interval comes from the temperature file alone; 5 is its record size.
            m_LogInterval = GetLogIntervalBinary(fnameT, 5, false);

            try
            {
                m_streamT = Utils.MyFileOpen(fnameT, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (m_streamT == null)
                {
                    return (false);
                }

                m_brT = new System.IO.BinaryReader(m_streamT);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                if (m_brT != null)
                {
                    m_brT.Close();
                }
                if (m_streamT != null)
                {
                    m_streamT.Close();
                }
                MessageBox.Show("Unable to Open file: " + fnameT + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (false);

            }


            try
            {
                m_streamH = Utils.MyFileOpen(fnameH, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (m_streamH == null)
                {
                    return (false);
                }

                m_brH = new System.IO.BinaryReader(m_streamH);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                if (m_brT != null)
                {
                    m_brT.Close();
                }
                if (m_streamT != null)
                {
                    m_streamT.Close();
                }
                if (m_brH != null)
                {
                    m_brH.Close();
                }
                if (m_streamH != null)
                {
                    m_streamH.Close();
                }
                MessageBox.Show("Unable to Open file: " + fnameH + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (false);

            }


            // Both headers must pass before any record is read; a failure closes all four handles.
            if (ReadBinaryHeader(m_brT) < 0)
            {
                m_brT.Close();
                m_streamT.Close();
                m_brH.Close();
                m_streamH.Close();
                MessageBox.Show("Error reading file: " + fnameT);
                return (false);
            }
            if (ReadBinaryHeader(m_brH) < 0)
            {
                m_brT.Close();
                m_streamT.Close();
                m_brH.Close();
                m_streamH.Close();
                MessageBox.Show("Error reading file: " + fnameH);
                return (false);
            }


            // The Int32 after each header is discarded without the flag handling used by the
            // single-file importers.
            m_brH.ReadInt32();
            m_brT.ReadInt32();

            DateTime tStart = Utils.Time_T2DateTime(m_brT.ReadUInt32());
            DateTime hStart = Utils.Time_T2DateTime(m_brH.ReadUInt32());

            // Example: with a 300 s interval and a first temperature stamp of 08:03, slots run
            // 00:00, 00:05 and so on. 08:00 is the first slot whose temperature is read, because
            // 08:03 is less than 300 s past it.
            CurrDate = new DateTime(tStart.Year, tStart.Month, tStart.Day, 0, 0, 0);


            bool done = false;
            bool TDone = false;
            bool HDone = false;

            while (!done)
            {
                PeriphLogEntry ple = new PeriphLogEntry();

                ple.dt = CurrDate;

                TimeSpan ts = new TimeSpan();

                if (!TDone)
                {
                    if (tStart > EndDate)
                    {
                        EndDate = tStart;
                    }
                    if (tStart < StartDate)
                    {
                        StartDate = tStart;
                    }

                    ts = tStart.Subtract(CurrDate);

                    // A sample goes into the current slot when its stamp is less than one interval
                    // after the slot start, which includes stamps earlier than the slot. TDone is
                    // set by end of file while reading the next stamp.
                    if (ts.TotalSeconds < m_LogInterval)
                    {
                        byte t = m_brT.ReadByte();
                        ple.vals[(int)RMS_COLOR.TEMP] = (float)t;
                        try
                        {
                            tStart = Utils.Time_T2DateTime(m_brT.ReadUInt32());
                        }
                        catch (System.IO.EndOfStreamException)
                        {
                            TDone = true;
                        }
                    }
                }
                if (!HDone)
                {
                    // The humidity check overwrites ts. So the slot advance below follows humidity
                    // while it lasts, then temperature, and once both files are done ts stays
                    // zero.
                    ts = hStart.Subtract(CurrDate);

                    if (ts.TotalSeconds < m_LogInterval)
                    {
                        byte h = m_brH.ReadByte();
                        ple.vals[(int)RMS_COLOR.HUM] = (float)h;
                        try
                        {
                            hStart = Utils.Time_T2DateTime(m_brH.ReadUInt32());
                        }
                        catch (System.IO.EndOfStreamException)
                        {
                            HDone = true;
                        }
                    }
                }




                periphitem.logvals.Add(ple);

                // CurrDate stays put while the deciding stamp lies before the slot, so that sample
                // is read into another entry with the same slot time.
                if (ts.TotalSeconds >= 0)
                {
                    CurrDate = CurrDate.AddSeconds(m_LogInterval);
                }

                // After the temperature file ends, slots continue until CurrDate falls exactly on
                // a midnight. With an interval that divides 86400 seconds, that is the end of the
                // same day.
                if (TDone)
                {
                    if (CurrDate.TimeOfDay.ToString() == "00:00:00")
                    {
                        done = true;
                    }
                }

            }

            m_brT.Close();
            m_brH.Close();

            m_streamT.Close();
            m_streamH.Close();

            return (true);

        }

        /// <summary>
        /// Merges a tab-separated temperature file and humidity file, each line holding a time and
        /// one whole-number value, stepping an expected time CurrDate by m_LogInterval. A value is
        /// taken only from a line whose time equals CurrDate exactly, and that file then moves to
        /// its next data line. Blank lines and lines starting with ',' are skipped in both files.
        /// Any exception ends the import with the entries gathered so far, and the method still
        /// returns true once both files exist.
        /// </summary>
        public bool ImportTHASCII(string fnameT, string fnameH, PeriphItem periphitem)
        {

            if (!System.IO.File.Exists(fnameT) || !System.IO.File.Exists(fnameH))
            {
                return (false);
            }

            m_LogInterval = GetLogIntervalASCII(fnameT);

            StreamReader srT = null;
            StreamReader srH = null;

            try
            {
                srT = new StreamReader(fnameT);
                srH = new StreamReader(fnameH);

                // The first temperature data line sets the first expected time. A temperature or
                // humidity file with no data line leaves nothing to import.
                string tLine = srT.ReadLine();
                if (tLine != null)
                {
                    tLine = tLine.Trim();
                }
                CurrDate = DateTime.MinValue;

                while (tLine != null)
                {
                    tLine = tLine.Trim();
                    if (tLine != "")
                    {
                        if (tLine[0] != ',')
                        {
                            int ti = tLine.IndexOf('\t');
                            if (ti > 0)
                            {
                                CurrDate = Convert.ToDateTime(tLine.Substring(0, ti));
                                break;
                            }
                        }
                    }
                    tLine = srT.ReadLine();
                }

                string hLine = srH.ReadLine();
                if (hLine != null)
                {
                    hLine = hLine.Trim();
                }
                while (hLine != null && (hLine == "" || hLine.Substring(0, 1) == ","))
                {
                    hLine = srH.ReadLine();
                    if (hLine != null)
                    {
                        hLine = hLine.Trim();
                    }
                }

                bool doneT = ((tLine == null) || (hLine == null));
                bool PrevWasNull = false;

                while (!doneT)
                {
                    float temp = float.MaxValue;
                    float hum = float.MaxValue;
                    TimeSpan ts = new TimeSpan();
                    PeriphLogEntry ple = new PeriphLogEntry();

                    // dt becomes the earlier of the two pending line times and is used as the
                    // entry's time stamp.
                    DateTime dt = DateTime.MaxValue;

                    if ((tLine != null) && (tLine != ""))
                    {
                        int start = 0;
                        int end = tLine.IndexOf('\t');

                        DateTime datedtT = Convert.ToDateTime(tLine.Substring(start, end - start));

                        dt = datedtT;

                        if (datedtT > EndDate)
                        {
                            EndDate = datedtT;
                        }
                        if (datedtT < StartDate)
                        {
                            StartDate = datedtT;
                        }

                        ts = datedtT.Subtract(CurrDate);

                        if (ts.TotalSeconds == 0)
                        {
                            start = end + 1;
                            // Convert.ToInt32 accepts only whole numbers, so a value such as 23.5
                            // throws, and the general catch below ends the import.
                            temp = (float)Convert.ToInt32(tLine.Substring(start, tLine.Length - start));
                            do
                            {
                                tLine = srT.ReadLine();
                                if (tLine != null)
                                {
                                    tLine = tLine.Trim();
                                }
                            }
                            while (tLine != null && (tLine == "" || tLine.Substring(0, 1) == ","));
                        }
                    }

                    if ((hLine != null) && (hLine != ""))
                    {
                        int start = 0;
                        int end = hLine.IndexOf('\t');

                        DateTime datedtH = Convert.ToDateTime(hLine.Substring(start, end - start));
                        if (datedtH < dt)
                            dt = datedtH;

                        ts = datedtH.Subtract(CurrDate);

                        if (ts.TotalSeconds == 0)
                        {
                            start = end + 1;
                            hum = (float)Convert.ToInt32(hLine.Substring(start, hLine.Length - start));

                            do
                            {
                                hLine = srH.ReadLine();
                                if (hLine != null)
                                {
                                    hLine = hLine.Trim();
                                }
                            }
                            while (hLine != null && (hLine == "" || hLine.Substring(0, 1) == ","));
                        }
                    }

                    // An entry is stored unless both this slot and the previous one lack both
                    // values.
                    if (!(PrevWasNull) || (temp != float.MaxValue) || (hum != float.MaxValue))
                    {
                        ple.dt = dt;
                        ple.vals[(int)RMS_COLOR.TEMP] = temp;
                        ple.vals[(int)RMS_COLOR.HUM] = hum;
                        periphitem.logvals.Add(ple);
                    }

                    PrevWasNull = ((temp == float.MaxValue) && (hum == float.MaxValue));

                    // With no match, CurrDate jumps to dt, the earliest pending line, so the next
                    // pass reads that line. Example with 300 s, and temperature and humidity lines
                    // at 10:00 and 10:15: the entries are 10:00, a placeholder stamped 10:15
                    // because slot 10:05 had nothing, then 10:15 with values.
                    if (PrevWasNull)
                    {
                        CurrDate = dt;

                    }
                    else
                    {
                        // CurrDate is not stepped when it is DateTime.MaxValue, because AddSeconds
                        // throws past that value.
                        if (CurrDate != DateTime.MaxValue)
                        {
                            CurrDate = CurrDate.AddSeconds(m_LogInterval);
                        }
                    }


                    if ((tLine == null) && (hLine == null))
                    {
                        doneT = true;
                    }

                }
            }
            catch (System.IO.IOException e)
            {
                System.Console.WriteLine(e);
                MessageBox.Show("File I/O Exception: " + e.Message);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
            }
            finally
            {
                if (srT != null)
                {
                    srT.Close();
                }
                if (srH != null)
                {
                    srH.Close();
                }
            }
            return (true);
        }

        /// <summary>
        /// For each TH peripheral, stores the spread (max minus min) of temperature and humidity in
        /// every entry's HPLOTTMP and HPLOTHUM slots. The spread covers that entry and the earlier
        /// ones up to 60 minutes before it. MaxValue readings are ignored, and a window with no
        /// valid value stores MaxValue. The backward scan stops at the first entry more than 60
        /// minutes older, so it relies on logvals being in time order.
        /// </summary>
        private void ComputeTHCPH()
        {
            MainForm.Get().StatusDialog.SetProgress(0);
            for (int p = 0; p < m_PeriphList.Count; ++p)
            {
                if (m_PeriphList[p].ptype == PERIPH_TYPE.TH)
                {
                    for (int i = 0; i < m_PeriphList[p].logvals.Count; ++i)
                    {
                        float htempmax = float.MinValue;
                        float htempmin = float.MaxValue;
                        float humidmax = float.MinValue;
                        float humidmin = float.MaxValue;
                        int j = i;
                        DateTime currdt = m_PeriphList[p].logvals[i].dt;
                        // Example: temperatures of 20 at 10:00, 22 at 10:30 and 21 at 11:05 give
                        // 11:05 a window of 11:05 and 10:30, since 10:00 is 65 minutes back. Its
                        // HPLOTTMP is 22 - 21 = 1.
                        for (; j >= 0; --j)
                        {
                            TimeSpan ts = currdt.Subtract(m_PeriphList[p].logvals[j].dt);
                            if (!(ts.TotalMinutes <= 60))
                            {
                                break;
                            }
                            float t = m_PeriphList[p].logvals[j].vals[(int)RMS_COLOR.TEMP];
                            if (t != float.MaxValue)
                            {
                                if (t > htempmax)
                                {
                                    htempmax = t;
                                }
                                if (t < htempmin)
                                {
                                    htempmin = t;
                                }
                            }
                            float h = m_PeriphList[p].logvals[j].vals[(int)RMS_COLOR.HUM];

                            if (h != float.MaxValue)
                            {
                                if (h > humidmax)
                                {
                                    humidmax = h;
                                }
                                if (h < humidmin)
                                {
                                    humidmin = h;
                                }
                            }
                        }
                        if ((htempmin == float.MaxValue) || (htempmax == float.MinValue))
                        {
                            m_PeriphList[p].logvals[i].vals[(int)RMS_COLOR.HPLOTTMP] = float.MaxValue;
                        }
                        else
                        {
                            m_PeriphList[p].logvals[i].vals[(int)RMS_COLOR.HPLOTTMP] = (float)(htempmax - htempmin);
                        }
                        if ((humidmin == float.MaxValue) || (humidmax == float.MinValue))
                        {
                            m_PeriphList[p].logvals[i].vals[(int)RMS_COLOR.HPLOTHUM] = float.MaxValue;
                        }
                        else
                        {
                            m_PeriphList[p].logvals[i].vals[(int)RMS_COLOR.HPLOTHUM] = (float)(humidmax - humidmin);
                        }
                    }
                }
                // Progress is reported per peripheral as p divided by the count, then 100 at the
                // end: with four peripherals it shows 0, 25, 50, 75 and 100.
                MainForm.Get().StatusDialog.SetProgress((int)(((float)p / (float)m_PeriphList.Count) * 100f));
            }
            MainForm.Get().StatusDialog.SetProgress(100);
        }


        /// <summary>
        /// Forwards to ImportAPBinary unchanged; the ASCII wrapper below forwards to ImportAPASCII
        /// the same way.
        /// </summary>
        public bool ImportPerAPBinary(string fname, PeriphItem periphitem)
        {
            return(ImportAPBinary(fname, periphitem));
        }

        public bool ImportPerAPASCII(string fname, PeriphItem periphitem)
        {
            return(ImportAPASCII(fname, periphitem));

        }

        /// <summary>
        /// Imports a binary AP log of 16-byte records, a 4-byte stamp and three floats, adding to
        /// periphitem.logvals. It uses the same expected-time slots and placeholder collapsing as
        /// ImportPerTHBinary, but d0p3m alone decides whether a slot counts as missing. A
        /// 0xFFFFFFFF stamp carries an Int32 interval plus 8 skipped bytes, and a zero stamp skips
        /// 12 bytes, so both keep the 16-byte stride.
        /// </summary>
        public bool ImportAPBinary(string fname, PeriphItem periphitem)
        {
            if (!System.IO.File.Exists(fname))
            {
                return (false);
            }
            m_LogInterval = GetLogIntervalBinary(fname, 16, false);

            Stream sm = null;
            BinaryReader br = null;

            try
            {
                sm = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (sm == null)
                {
                    return (false);
                }

                br = new System.IO.BinaryReader(sm);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                if (br != null)
                {
                    br.Close();
                }
                if (sm != null)
                {
                    sm.Close();
                }
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (false);
            }
            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                sm.Close();
                MessageBox.Show("Error reading file: " + fname);
                return (false);
            }

            bool done = false;

            DateTime dt = DateTime.MinValue;
            DateTime prevdt = DateTime.MinValue;
            uint l = 0;

            try
            {
                // flag only decides whether a 32-byte block follows the header; the record layout
                // is the same either way.
                int flag = br.ReadInt32();

                if (flag > 0)
                {
                    byte[] lb = new byte[32];
                    lb = br.ReadBytes(lb.Length);
                }

                while (true)
                {
                    l = br.ReadUInt32();

                    if (l == 0xffFFffFF)
                    {
                        m_LogInterval = br.ReadInt32();
                        br.ReadBytes(8);
                    }
                    else
                    {
                        if (l != 0)
                        {
                            break;
                        }
                        br.ReadBytes(12);
                    }

                }

                // The first real stamp, shifted by m_TimeOffsetSecs, is also the first expected
                // time.
                dt = Utils.Time_T2DateTime(l + (uint)MainForm.m_TimeOffsetSecs);
                prevdt = dt;

            }
            catch (System.IO.EndOfStreamException)
            {
                done = true;
            }

            TimeSpan ts = new TimeSpan();

            bool PrevWasNull = false;

            while ((!done) && (!MainForm.Get().StatusDialog.Canceled()))
            {
                DateTime dtTmp = prevdt;
                float d0p3m = float.MaxValue;
                float d0p5m = float.MaxValue;
                float d1m =  float.MaxValue;

                if (dt > EndDate)
                {
                    EndDate = dt;
                }
                if (dt < StartDate)
                {
                    StartDate = dt;
                }


                ts = dt.Subtract(prevdt);

                // A record at or before the expected time is read and keeps its own time.
                // Otherwise a placeholder is written at prevdt and the record waits for a later
                // pass.
                if (ts.TotalSeconds <= 0)
                {
                    dtTmp = dt;
                    PrevWasNull = false;

                    try
                    {

                        d0p3m = br.ReadSingle();
                        d0p5m = br.ReadSingle();
                        d1m = br.ReadSingle();


                        while (true)
                        {
                            l = br.ReadUInt32();

                            if (l == 0xffFFffFF)
                            {
                                m_LogInterval = (int)br.ReadUInt32();
                                br.ReadBytes(8);
                            }
                            else
                            {
                                if (l != 0)
                                {
                                    break;
                                }
                                br.ReadBytes(12);
                            }

                        }

                        dt = Utils.Time_T2DateTime(l + (uint)MainForm.m_TimeOffsetSecs);

                    }
                    catch (System.IO.EndOfStreamException)
                    {
                        done = true;
                    }
                    catch (System.IO.IOException e)
                    {
                        System.Console.WriteLine(e);
                        MessageBox.Show("IO Error reading file: " + fname);
                        br.Close();
                        sm.Close();
                        return (false);
                    }
                }

                // An entry is stored unless the previous one was a placeholder and d0p3m is still
                // float.MaxValue; d0p5m and d1m play no part, and there is no 0/0 rule here.
                if (!(PrevWasNull) || (d0p3m != float.MaxValue))
                {
                    PeriphLogEntry ple = new PeriphLogEntry();
                    ple.dt = dtTmp;
                    ple.vals[(int)AP_COLOR.D0P3M] = d0p3m;
                    ple.vals[(int)AP_COLOR.D0P5M] = d0p5m;
                    ple.vals[(int)AP_COLOR.D1M] = d1m;
                    periphitem.logvals.Add(ple);
                }

                PrevWasNull = (d0p3m == float.MaxValue);

                // After a placeholder, the expected time jumps to the pending stamp; otherwise it
                // steps one interval and is pulled back to dt if it lands more than one interval
                // ahead of it.
                if (PrevWasNull)
                {
                    prevdt = dt;
                }
                else
                {
                    prevdt = prevdt.AddSeconds(m_LogInterval);
                }


                ts = prevdt.Subtract(dt);

                if (ts.TotalSeconds > m_LogInterval)
                {
                    prevdt = dt;
                }
            }

            br.Close();
            sm.Close();

            return (true);
        }
    }
}
