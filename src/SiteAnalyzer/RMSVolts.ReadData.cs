/*
 * Loads timestamped min/max/avg readings, or three-file voltage-imbalance percentages, into the
 * lists of an RMSVData or VImbData, keeping only samples inside the chart's start–end window. It
 * reads either binary record streams or tab-separated text logs. Every reader walks the data with
 * an expected-slot clock that advances by m_LogInterval. A slot with no record becomes a
 * float.MaxValue gap marker, and consecutive gaps collapse into one. When chartcfg.compress is
 * set, values are gathered into CMPMinMax buckets about 1/1200 of the window wide and passed to
 * AddToList, while gap markers go straight into the lists. Interval-change records found
 * mid-stream overwrite the shared m_LogInterval field, which later slots then use.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class RMSVolts : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads one channel's binary log into rmsvd, scaled by the voltage correction. A record is
        /// a uint32 timestamp followed by three floats: min, max and avg. The method returns false
        /// only when the log interval, the file open or the header fails. A user cancel or reaching
        /// dtend returns true with whatever has been gathered so far. A truncated record throws out
        /// of the method after the file has been closed.
        /// </summary>
        private bool GetDataBinary(int chan, string fpath, ChartCfg chartcfg, ref RMSVData rmsvd) {
            Stream fs = null;
            BinaryReader br = null;
            int trycnt = 0;

            // The interval is read before the file is opened, so a negative result fails without
            // touching the stream.
            m_LogInterval = GetLogIntervalBinary(fpath);

            if (m_LogInterval < 0) return false;

            // Opening loops until it succeeds or the user picks Cancel; both catch blocks close
            // any half-built reader and stream first.
            while (true) {
                try {
                    fs = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    br = new BinaryReader(fs);
                    break;
                } catch (IOException ex) {
                    Console.WriteLine(ex);
                    if (br != null) br.Close();
                    if (fs != null) fs.Close();
                    // IOExceptions are retried silently every 100 ms. On the sixth consecutive
                    // failure the user is asked. Choosing Retry resets the counter, which buys
                    // another six silent attempts.
                    if (++trycnt > 5) {
                        if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            return false;
                        trycnt = 0;
                    }
                    Thread.Sleep(100);
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                    if (br != null) br.Close();
                    if (fs != null) fs.Close();
                    if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        return false;
                }
            }

            // ReadBinaryHeader must leave the reader positioned at the first record; a negative
            // result closes both handles and fails.
            if (ReadBinaryHeader(br) < 0) {
                br.Close();
                fs.Close();
                MessageBox.Show("Error reading file: " + fpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // For channel 11 one extra int32 sits between the header and the first record, and it
            // must be consumed or every later field would be misaligned.
            if (chan == 11 /* VOLTAGE_of_PHASE_A */) {
                br.ReadInt32(); // eliminate CmpCnt_at_Download, but not maximum compression
            }

            // These locals share the list and array objects held by rmsvd, so every Add and every
            // lohivals update lands in the caller's data.
            HeaderInfo hi = rmsvd.headerinfo;
            List<DateTime> dtminList = rmsvd.dtminList;
            List<DateTime> dtmaxList = rmsvd.dtmaxList;
            List<DateTime> dtavgList = rmsvd.dtavgList;
            List<float> rmsminList = rmsvd.rmsminList;
            List<float> rmsmaxList = rmsvd.rmsmaxList;
            List<float> rmsavgList = rmsvd.rmsavgList;

            TimeSpan ts = new TimeSpan(0);
            ts = chartcfg.dtend - chartcfg.dtstart;
            CMPMinMax mm = new CMPMinMax();
            CMPMinMax mx = new CMPMinMax();
            CMPMinMax avg = new CMPMinMax();
            int mmcount = 0;
            // The window is divided into about 1200 buckets, with a floor of one second. Example:
            // a 24-hour window is 86400 s / 1200 = 72 s per bucket, and a 10-minute window gives
            // 0, which becomes 1.
            int totalSecs = (int)ts.TotalSeconds / 1200;
            if (totalSecs < 1) totalSecs = 1;
            DateTime cmprstop = chartcfg.dtstart.AddSeconds(totalSecs);

            bool eof = false;
            uint ret;
            DateTime lastdt = default(DateTime);
            DateTime dt = default(DateTime);
            try {
                // A uint32 equal to LOG_INTERVAL_MARKER is not a timestamp. It is followed by an
                // int32 holding the new interval and then 8 bytes that are skipped; the first
                // value that is not the marker is the first record's timestamp.
                while (true) {
                    ret = br.ReadUInt32();
                    if (ret != LOG_INTERVAL_MARKER) break;
                    m_LogInterval = br.ReadInt32();
                    br.ReadBytes(8);
                }
                // Both clocks start at the first record, so the first iteration of the main loop
                // always finds a record due.
                dt = Utils.Time_T2DateTime(ret + (uint)MainForm.m_TimeOffsetSecs);
                lastdt = dt;
            }
            catch (EndOfStreamException e) {
                eof = true;
            }

            bool fillin = false;
            float voltageCorrection = MainForm.GetVoltCorrection();

            // Loop invariant: lastdt is the time of the slot being filled, and dt is the timestamp
            // of the next unread record, whose three floats have not been read yet. The status
            // dialog's Canceled() is checked on every slot.
            while (!eof && !MainForm.Get().StatusDialog.Canceled()) {
                DateTime xval = lastdt;
                // float.MaxValue means "no reading" from here on. It survives into the lists as a
                // gap marker and is excluded from the lo/hi ranges.
                float min = float.MaxValue;
                float max = float.MaxValue;
                float avg1 = float.MaxValue;
                ts = dt - lastdt;
                // The record is due when its timestamp is at or before the slot time. Otherwise
                // the slot is a gap, and xval stays at the slot time lastdt.
                if (ts.TotalSeconds <= 0) {
                    xval = dt;
                    try {
                        min = br.ReadSingle() * voltageCorrection;
                        max = br.ReadSingle() * voltageCorrection;
                        avg1 = br.ReadSingle() * voltageCorrection;
                    } catch {
                        br.Close();
                        fs.Close();
                        throw;
                    }
                    fillin = false;
                    try {
                        // The scan for the next timestamp consumes interval markers and skips a
                        // zero timestamp together with its 12 bytes of floats. It stops at the
                        // first nonzero value.
                        while (true) {
                            ret = br.ReadUInt32();
                            if (ret == LOG_INTERVAL_MARKER) {
                                m_LogInterval = br.ReadInt32();
                                br.ReadBytes(8);
                                continue;
                            } else if (ret != 0) {
                                break;
                            } else {
                                br.ReadBytes(3 * sizeof(float));
                                continue;
                            }
                        }
                        dt = Utils.Time_T2DateTime(ret + (uint)MainForm.m_TimeOffsetSecs);
                    }
                    catch (EndOfStreamException e) {
                        eof = true;
                    }
                }

                // A gap directly after a gap adds nothing. Example: records at 10:00 and then
                // 10:05 at a 60 s interval yield one marker at 10:02, not one for each of 10:02 to
                // 10:04.
                if (fillin && min == float.MaxValue) {
                    // there are 2 entries in a row with "missing" for min => skip
                } else if (lastdt >= chartcfg.dtstart && lastdt <= chartcfg.dtend) {
                    if (chartcfg.compress) {
                        if (min != float.MaxValue) {
                            mm.Add(min, xval);
                            mx.Add(max, xval);
                            avg.Add(avg1, xval);
                            mmcount++;
                        }
                        bool appendtolists = false;
                        // A gap first flushes the partly filled bucket, so data before the gap is
                        // not merged with data after it, and then writes one marker into each
                        // list.
                        if (min == float.MaxValue) {
                            if (mmcount > 0) {
                                AddToList(rmsminList, dtminList, mmcount, mm);
                                AddToList(rmsmaxList, dtmaxList, mmcount, mx);
                                AddToList(rmsavgList, dtavgList, mmcount, avg);
                            }
                            rmsminList.Add(float.MaxValue);
                            dtminList.Add(xval);
                            rmsmaxList.Add(float.MaxValue);
                            dtmaxList.Add(xval);
                            rmsavgList.Add(float.MaxValue);
                            dtavgList.Add(xval);
                            appendtolists = true;
                        } else if (dt.CompareTo(cmprstop) >= 0 || eof) {
                            AddToList(rmsminList, dtminList, mmcount, mm);
                            AddToList(rmsmaxList, dtmaxList, mmcount, mx);
                            AddToList(rmsavgList, dtavgList, mmcount, avg);
                            appendtolists = true;
                        }
                        if (appendtolists) {
                            // The next bucket starts at the current sample's time, not at the old
                            // boundary, so bucket edges follow the data after a gap.
                            cmprstop = xval.AddSeconds(totalSecs);
                            mm.Reset();
                            mx.Reset();
                            avg.Reset();
                            mmcount = 0;
                        }
                    } else {
                        // Without compression every slot in the window adds one point to each
                        // list, gap markers included.
                        rmsminList.Add(min);
                        dtminList.Add(xval);
                        rmsmaxList.Add(max);
                        dtmaxList.Add(xval);
                        rmsavgList.Add(avg1);
                        dtavgList.Add(xval);
                    }

                    // The lo/hi pairs are only narrowed or widened here, never initialised, so the
                    // caller's starting values decide the result when no reading falls in the
                    // window.
                    if (min != float.MaxValue) {
                        if (min < hi.minlohivals[0])
                            hi.minlohivals[0] = min;
                        if (min > hi.minlohivals[1])
                            hi.minlohivals[1] = min;
                    }
                    if (max != float.MaxValue) {
                        if (max < hi.maxlohivals[0])
                            hi.maxlohivals[0] = max;
                        if (max > hi.maxlohivals[1])
                            hi.maxlohivals[1] = max;
                    }
                    if (avg1 != float.MaxValue) {
                        if (avg1 < hi.avglohivals[0])
                            hi.avglohivals[0] = avg1;
                        if (avg1 > hi.avglohivals[1])
                            hi.avglohivals[1] = avg1;
                    }
                }

                // After a real reading the slot clock steps one interval. After a gap it jumps
                // straight to the next record's time, so the next iteration finds it due. Example
                // at 60 s: readings at 10:00 and 10:01 with the next record at 10:05 move lastdt
                // to 10:02. The gap there then makes lastdt 10:05.
                fillin = min == float.MaxValue;
                if (fillin) {
                    lastdt = dt;
                } else {
                    lastdt = lastdt.AddSeconds(m_LogInterval);
                }
                // If the slot clock has passed the next record by more than one interval, it is
                // pulled back to that record so no record is left behind.
                ts = lastdt - dt;
                if (ts.TotalSeconds > m_LogInterval) {
                    lastdt = dt;
                }
                // Once the slot passes dtend the pending bucket is flushed and reading stops.
                // Later records in the file are never read.
                if (lastdt > chartcfg.dtend) {
                    if (chartcfg.compress && mmcount > 0) {
                        AddToList(rmsminList, dtminList, mmcount, mm);
                        AddToList(rmsmaxList, dtmaxList, mmcount, mx);
                        AddToList(rmsavgList, dtavgList, mmcount, avg);
                    }
                    eof = true;
                }
            }
            // This is the normal exit, reached after eof, range end or cancel.
            br.Close();
            fs.Close();

            return true;
        }

        /// <summary>
        /// Text counterpart of GetDataBinary. Data lines hold a date, then min, max and avg
        /// separated by tabs. Lines starting with a comma are metadata, and blank lines or lines
        /// without a tab after position 0 are skipped. The method returns true on every path that
        /// does not throw. Conversion errors from Convert are not caught here; they leave the
        /// method after the reader is closed.
        /// </summary>
        private bool GetDataASCII(int chan, string fname, ChartCfg chartcfg, ref RMSVData rmsvd) {
            m_LogInterval = GetLogIntervalASCII(fname);

            StreamReader srdr = null;
            try {
                srdr = new StreamReader(fname);

                // The scan finds the first data line and leaves it in buf unconsumed, with its
                // date copied into dt to seed the slot clock.
                string buf = srdr.ReadLine();
                if (buf != null) buf = buf.Trim();
                DateTime dt = DateTime.MinValue;

                while (buf != null) {
                    buf = buf.Trim();
                    if (String.IsNullOrEmpty(buf)) {
                        buf = srdr.ReadLine();
                        continue;
                    }
                    if (buf[0] == ',') {
                        // An interval line carries the new value after its first colon. Other
                        // comma-led lines are ignored.
                        if (buf.StartsWith(LOG_INTERVAL_STRING)) m_LogInterval = Convert.ToInt32(buf.Substring(buf.IndexOf(':') + 1));
                        buf = srdr.ReadLine();
                        continue;
                    }
                    int tabpos = buf.IndexOf('\t');
                    if (tabpos <= 0) {
                        buf = srdr.ReadLine();
                        continue;
                    }

                    // Only the date text before the first tab is parsed here; the numbers are
                    // parsed later in the main loop.
                    dt = Convert.ToDateTime(buf.Substring(0, tabpos));
                    break;
                }

                HeaderInfo hi = rmsvd.headerinfo;
                List<DateTime> dtminList = rmsvd.dtminList;
                List<DateTime> dtmaxList = rmsvd.dtmaxList;
                List<DateTime> dtavgList = rmsvd.dtavgList;
                List<float> rmsminList = rmsvd.rmsminList;
                List<float> rmsmaxList = rmsvd.rmsmaxList;
                List<float> rmsavgList = rmsvd.rmsavgList;

                TimeSpan ts = new TimeSpan(0);
                ts = chartcfg.dtend - chartcfg.dtstart;
                CMPMinMax mm = new CMPMinMax();
                CMPMinMax mx = new CMPMinMax();
                CMPMinMax avg = new CMPMinMax();
                int mmcount = 0;
                int totalSecs = (int)ts.TotalSeconds / 1200;
                if (totalSecs < 1) totalSecs = 1;
                DateTime cmprstop = chartcfg.dtstart.AddSeconds(totalSecs);

                // If no data line was found, buf is null and the loop never runs.
                bool eof = buf == null;
                bool fillin = false;
                float voltageCorrection = MainForm.GetVoltCorrection();

                // Here dt is the slot clock (lastdt in the binary reader), buf is the next
                // unconsumed data line, and buftime is that line's date.
                while (!eof && !MainForm.Get().StatusDialog.Canceled()) {
                    DateTime xval = dt;
                    float min = float.MaxValue;
                    float max = float.MaxValue;
                    float avg1 = float.MaxValue;
                    int startpos = 0;
                    int tabpos = buf.IndexOf('\t');
                    DateTime buftime = Convert.ToDateTime(buf.Substring(startpos, tabpos));
                    ts = buftime - dt;
                    // The line is due when its date is at or before the slot; otherwise this slot
                    // is a gap and the line waits.
                    if (ts.TotalSeconds <= 0) {
                        xval = buftime;
                        startpos = tabpos + 1;
                        tabpos = buf.IndexOf('\t', startpos);
                        // Each field runs from just past the previous tab to the next tab.
                        // Example: "d\t230.1\t231.0\t230.5" gives min 230.1, max 231.0 and avg
                        // 230.5 before the correction factor is applied.
                        min = Convert.ToSingle(buf.Substring(startpos, tabpos - startpos)) * voltageCorrection;
                        startpos = tabpos + 1;
                        tabpos = buf.IndexOf('\t', startpos);
                        max = Convert.ToSingle(buf.Substring(startpos, tabpos - startpos)) * voltageCorrection;
                        startpos = tabpos + 1;
                        tabpos = buf.IndexOf('\t', startpos);
                        // The avg field may end the line, so a missing third tab means the field
                        // runs to the end of the line.
                        if (tabpos < 0) tabpos = buf.Length;
                        avg1 = Convert.ToSingle(buf.Substring(startpos, tabpos - startpos)) * voltageCorrection;
                        fillin = false;
                        // After a line is consumed, reading moves to the next data line. Interval
                        // lines met on the way update m_LogInterval, and null marks the end of the
                        // file.
                        while (true) {
                            buf = srdr.ReadLine();
                            if (buf == null) break;
                            buf = buf.Trim();
                            if (String.IsNullOrEmpty(buf)) continue;
                            if (buf[0] == ',') {
                                if (buf.StartsWith(LOG_INTERVAL_STRING)) m_LogInterval = Convert.ToInt32(buf.Substring(buf.IndexOf(':') + 1));
                                continue;
                            }
                            if (buf.IndexOf('\t') > 0) break;
                        }
                    }

                    // fillin is cleared whenever a line is consumed, so it is still true only when
                    // this slot and the previous one are both gaps. The slot time dt is what must
                    // fall in the window.
                    if (!fillin && dt >= chartcfg.dtstart && dt <= chartcfg.dtend) {
                        if (chartcfg.compress) {
                            if (min != float.MaxValue) {
                                mm.Add(min, xval);
                                mx.Add(max, xval);
                                avg.Add(avg1, xval);
                                mmcount++;
                            }
                            bool appendtolists = false;
                            if (min == float.MaxValue) {
                                if (mmcount > 0) {
                                    AddToList(rmsminList, dtminList, mmcount, mm);
                                    AddToList(rmsmaxList, dtmaxList, mmcount, mx);
                                    AddToList(rmsavgList, dtavgList, mmcount, avg);
                                }
                                rmsminList.Add(float.MaxValue);
                                dtminList.Add(xval);
                                rmsmaxList.Add(float.MaxValue);
                                dtmaxList.Add(xval);
                                rmsavgList.Add(float.MaxValue);
                                dtavgList.Add(xval);
                                appendtolists = true;
                            } else if (xval.CompareTo(cmprstop) >= 0) {
                                AddToList(rmsminList, dtminList, mmcount, mm);
                                AddToList(rmsmaxList, dtmaxList, mmcount, mx);
                                AddToList(rmsavgList, dtavgList, mmcount, avg);
                                appendtolists = true;
                            }
                            if (appendtolists) {
                                // The accumulators are restarted by setting their min and max
                                // fields back to opposite extremes, so the next Add sets both.
                                cmprstop = xval.AddSeconds(totalSecs);
                                mm.min = float.MaxValue;
                                mm.max = float.MinValue;
                                mx.min = float.MaxValue;
                                mx.max = float.MinValue;
                                avg.min = float.MaxValue;
                                avg.max = float.MinValue;
                                mmcount = 0;
                            }
                        } else {
                            rmsminList.Add(min);
                            dtminList.Add(xval);
                            rmsmaxList.Add(max);
                            dtmaxList.Add(xval);
                            rmsavgList.Add(avg1);
                            dtavgList.Add(xval);
                        }

                        if (min != float.MaxValue) {
                            if (min < hi.minlohivals[0])
                                hi.minlohivals[0] = min;
                            if (min > hi.minlohivals[1])
                                hi.minlohivals[1] = min;
                        }
                        if (max != float.MaxValue) {
                            if (max < hi.maxlohivals[0])
                                hi.maxlohivals[0] = max;
                            if (max > hi.maxlohivals[1])
                                hi.maxlohivals[1] = max;
                        }
                        if (avg1 != float.MaxValue) {
                            if (avg1 < hi.avglohivals[0])
                                hi.avglohivals[0] = avg1;
                            if (avg1 > hi.avglohivals[1])
                                hi.avglohivals[1] = avg1;
                        }
                    }

                    // The clock advances exactly as in the binary reader, with buftime playing the
                    // role of the next record's time.
                    fillin = min == float.MaxValue;
                    if (fillin) {
                        dt = buftime;
                    } else {
                        dt = dt.AddSeconds(m_LogInterval);
                    }
                    ts = dt - buftime;
                    if (ts.TotalSeconds > m_LogInterval) {
                        dt = buftime;
                    }
                    // End of file is acted on only after the last line's values have been stored
                    // above.
                    if (buf == null) eof = true;

                    // Passing dtend flushes the pending bucket and stops reading.
                    if (dt > chartcfg.dtend) {
                        if (chartcfg.compress && mmcount > 0) {
                            AddToList(rmsminList, dtminList, mmcount, mm);
                            AddToList(rmsmaxList, dtmaxList, mmcount, mx);
                            AddToList(rmsavgList, dtavgList, mmcount, avg);
                        }
                        eof = true;
                    }
                }
            }
            catch (IOException e) {
                Console.WriteLine(e);
                MessageBox.Show("File I/O Exception: " + e.Message);
            }
            finally {
                if (srdr != null) {
                    srdr.Close();
                    srdr.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Computes an imbalance series from three binary channel files that are read in lockstep,
        /// one record from each file per slot. Unlike the single-channel reader, no voltage
        /// correction is applied. The method returns false if any file cannot be opened or any
        /// header fails; otherwise it returns true.
        /// </summary>
        private bool GetVImbDataBinary(ChartCfg chartcfg, ref VImbData vimbd) {
            string dir = SitePanel.GetSitePath();
            if (!dir.EndsWith("\\")) dir += "\\";

            int[] VImbChans = new int[0];
            // The first chart channel selects which trio of channel numbers supplies the three
            // files.
            if (chartcfg.channellist[0] == 12 /*VOLTAGE_IMBALANCE_of_PHASE_ROOT*/) VImbChans = PhaseVImbChans;
            else if (chartcfg.channellist[0] == 13 /*VOLTAGE_IMBALANCE_of_N_LINE*/) VImbChans = NLineVImbChans;
            else if (chartcfg.channellist[0] == 14 /*VOLTAGE_IMBALANCE_of_G_LINE*/) VImbChans = GLineVImbChans;

            string[] fpath = new string[3];
            // Each path is the site directory plus "RMSV", the channel number and ".lgd".
            for (int i = 0; i < VImbChans.Length; i++) fpath[i] = dir + "RMSV" + VImbChans[i] + ".lgd";
            Stream[] fs = new Stream[3];
            BinaryReader[] br = new BinaryReader[3];
            // The interval is taken from the first file only. Interval markers in any of the three
            // files overwrite it later.
            m_LogInterval = GetLogIntervalBinary(fpath[0]);
            // One retry counter serves all three files, so failures on an earlier file count
            // toward the prompt for a later one.
            int trycnt = 0;
            for (int i = 0; i < 3; i++) {
                while (true) {
                    try {
                        fs[i] = File.Open(fpath[i], FileMode.Open, FileAccess.Read, FileShare.Read);
                        br[i] = new BinaryReader(fs[i]);
                        break;
                    }
                    catch (IOException ex) {
                        Console.WriteLine(ex);
                        if (++trycnt > 5) {
                            if (MessageBox.Show("Unable to Open file: " + fpath[i] + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel) {
                                // On Cancel, every file opened so far, up to and including the
                                // current index, is closed before returning.
                                for (int j = 0; j <= i; j++) {
                                    if (br[j] != null) br[j].Close();
                                    if (fs[j] != null) fs[j].Close();
                                }
                                return false;
                            }
                            trycnt = 0;
                        }
                        Thread.Sleep(100);
                    }
                    catch (Exception ex) {
                        Console.WriteLine(ex);
                        if (MessageBox.Show("Unable to Open file: " + fpath[i] + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel) {
                            for (int j = 0; j <= i; j++) {
                                if (br[j] != null) br[j].Close();
                                if (fs[j] != null) fs[j].Close();
                            }
                            return false;
                        }
                    }
                }
            }

            // All three headers must parse; one failure closes all three handles.
            for (int i = 0; i < 3; i++) {
                if (ReadBinaryHeader(br[i]) < 0) {
                    for (int j = 0; j < 3; j++) {
                        br[j].Close();
                        fs[j].Close();
                    }
                    MessageBox.Show("Error reading file: " + fpath[i], "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            HeaderInfo hi = vimbd.headerinfo;
            List<DateTime> dtList = vimbd.dtList;
            List<float> vimbList = vimbd.vimbList;

            TimeSpan ts = new TimeSpan(0);
            ts = chartcfg.dtend - chartcfg.dtstart;
            CMPMinMax mm = new CMPMinMax();
            int mmcount = 0;
            int totalSecs = (int)ts.TotalSeconds / 1200;
            if (totalSecs < 1) totalSecs = 1;
            DateTime cmprstop = chartcfg.dtstart.AddSeconds(totalSecs);

            bool eof = false;
            uint ret;
            DateTime lastdt = default(DateTime);
            DateTime dt = default(DateTime);
            try {
                // Each file's first timestamp is read after skipping interval markers. dt and
                // lastdt end up holding the third file's value, on the assumption that all three
                // files are aligned.
                for (int i = 0; i < 3; i++) {
                    while (true) {
                        ret = br[i].ReadUInt32();
                        if (ret == LOG_INTERVAL_MARKER) {
                            m_LogInterval = br[i].ReadInt32();
                            br[i].ReadBytes(8);
                            continue;
                        } else {
                            break;
                        }
                    }
                    dt = Utils.Time_T2DateTime(ret + (uint)MainForm.m_TimeOffsetSecs);
                    lastdt = dt;
                }
            }
            catch (EndOfStreamException e) {
                eof = true;
            }

            bool fillin = false;
            // Unlike the min/max/avg lo/hi pairs, the imbalance range is reset here, so it
            // reflects only this read.
            hi.vimblohivals[0] = float.MaxValue;
            hi.vimblohivals[1] = float.MinValue;

            while (!eof && !MainForm.Get().StatusDialog.Canceled()) {
                // Index i in these arrays is the file; each file's record supplies one value to
                // phase, nln and gln.
                DateTime[] xval = new DateTime[3] { lastdt, lastdt, lastdt };
                float[] phase = new float[3] { float.MaxValue, float.MaxValue, float.MaxValue };
                float[] nln = new float[3] { float.MaxValue, float.MaxValue, float.MaxValue };
                float[] gln = new float[3] { float.MaxValue, float.MaxValue, float.MaxValue };
                ts = dt - lastdt;
                if (ts.TotalSeconds <= 0) {
                    // All three floats of each record are read so that every reader stays
                    // positioned at its next timestamp.
                    for (int i = 0; i < 3; i++) {
                        xval[i] = dt;
                        try {
                            phase[i] = br[i].ReadSingle();
                            nln[i] = br[i].ReadSingle();
                            gln[i] = br[i].ReadSingle();
                        } catch {
                            for (int j = 0; j < 3; j++) {
                                br[j].Close();
                                fs[j].Close();
                            }
                            throw;
                        }
                    }
                    fillin = false;
                    try {
                        // Unlike GetDataBinary, a zero timestamp is not skipped here, and dt ends
                        // as the third file's next timestamp.
                        for (int i = 0; i < 3; i++) {
                            while (true) {
                                ret = br[i].ReadUInt32();
                                if (ret == LOG_INTERVAL_MARKER) {
                                    m_LogInterval = br[i].ReadInt32();
                                    br[i].ReadBytes(8);
                                    continue;
                                } else {
                                    break;
                                }
                            }
                            dt = Utils.Time_T2DateTime(ret + (uint)MainForm.m_TimeOffsetSecs);
                        }
                    }
                    catch (EndOfStreamException e) {
                        eof = true;
                    }
                }

                // This skips the slot only when both the previous slot and this one are gaps.
                if (!fillin || gln[0] != float.MaxValue) {
                    if (lastdt >= chartcfg.dtstart && lastdt <= chartcfg.dtend) {
                        // Any file below IMBALANCE_VOLTAGE_MIN in either the first or the third
                        // value turns the whole slot into a gap by marking gln[0].
                        if (gln[0] < IMBALANCE_VOLTAGE_MIN || gln[1] < IMBALANCE_VOLTAGE_MIN || gln[2] < IMBALANCE_VOLTAGE_MIN ||
                            phase[0] < IMBALANCE_VOLTAGE_MIN || phase[1] < IMBALANCE_VOLTAGE_MIN || phase[2] < IMBALANCE_VOLTAGE_MIN) gln[0] = float.MaxValue; // gln[0] == float.MaxValue => vimb == float.MaxValue
                        if (gln[0] != float.MaxValue) {
                            // The imbalance is the largest deviation from the mean of the three
                            // third values, as a percentage of that mean. Example: 230, 232 and
                            // 225 average 229, the deviations are 1, 3 and 4, and 4/229*100 ≈
                            // 1.75.
                            float avg = (gln[0] + gln[1] + gln[2]) / 3.0f;
                            float maxdev = Math.Abs(gln[0] - avg);
                            float dev = Math.Abs(gln[1] - avg);
                            if (dev > maxdev) maxdev = dev;
                            dev = Math.Abs(gln[2] - avg);
                            if (dev > maxdev) maxdev = dev;
                            float vimb = maxdev / avg * 100.0f;
                            if (vimb < hi.vimblohivals[0]) hi.vimblohivals[0] = vimb;
                            if (vimb > hi.vimblohivals[1]) hi.vimblohivals[1] = vimb;
                            // A valid value goes into the bucket when compressing, or straight
                            // into the lists when not.
                            if (chartcfg.compress) {
                                mm.Add(vimb, xval[0]);
                                mmcount++;
                            } else {
                                dtList.Add(xval[0]);
                                vimbList.Add(vimb);
                            }
                        }
                        if (chartcfg.compress) {
                            bool appendtolist = false;
                            // A gap flushes any pending bucket and then writes one marker; without
                            // compression only the marker is written.
                            if (gln[0] == float.MaxValue) {
                                if (mmcount > 0) AddToList(vimbList, dtList, mmcount, mm);
                                vimbList.Add(float.MaxValue);
                                dtList.Add(xval[0]);
                                appendtolist = true;
                            } else if (dt.CompareTo(cmprstop) >= 0 || eof) {
                                AddToList(vimbList, dtList, mmcount, mm);
                                appendtolist = true;
                            }
                            if (appendtolist) {
                                cmprstop = xval[0].AddSeconds(totalSecs);
                                mm.Reset();
                                mmcount = 0;
                            }
                        } else if (gln[0] == float.MaxValue) {
                            vimbList.Add(float.MaxValue);
                            dtList.Add(xval[0]);
                        }
                    }
                }
                // A below-threshold slot counts as a gap here too, so the clock jumps to the next
                // record instead of stepping one interval.
                fillin = gln[0] == float.MaxValue;
                if (fillin) {
                    lastdt = dt;
                } else {
                    lastdt = lastdt.AddSeconds(m_LogInterval);
                }
                ts = lastdt - dt;
                if (ts.TotalSeconds > m_LogInterval) {
                    lastdt = dt;
                }
                // Passing dtend ends the read; a pending bucket is not flushed on this path.
                if (lastdt > chartcfg.dtend) {
                    eof = true;
                }
            }
            // This is the normal exit; all three handles are open at this point.
            for (int i = 0; i < 3; i++) {
                br[i].Close();
                fs[i].Close();
            }

            return true;
        }

        /// <summary>
        /// Text counterpart of GetVImbDataBinary, reading three ".log" files line by line. The
        /// first file's date drives the slot clock, and each file's pending line is consumed only
        /// when its date is due against that clock. The method returns false only if a file cannot
        /// be opened.
        /// </summary>
        private bool GetVImbDataASCII(ChartCfg chartcfg, ref VImbData vimbd) {
            string dir = SitePanel.GetSitePath();
            if (!dir.EndsWith("\\")) dir += "\\";

            int[] VImbChans = new int[0];
            if (chartcfg.channellist[0] == 12 /*VOLTAGE_IMBALANCE_of_PHASE_ROOT*/) VImbChans = PhaseVImbChans;
            else if (chartcfg.channellist[0] == 13 /*VOLTAGE_IMBALANCE_of_N_LINE*/) VImbChans = NLineVImbChans;
            else if (chartcfg.channellist[0] == 14 /*VOLTAGE_IMBALANCE_of_G_LINE*/) VImbChans = GLineVImbChans;

            string[] fpath = new string[3];
            for (int i = 0; i < VImbChans.Length; i++) fpath[i] = dir + "RMSV" + VImbChans[i] + ".log";
            StreamReader[] srdr = new StreamReader[3];
            m_LogInterval = GetLogIntervalASCII(fpath[0]);
            int opencnt = 0;
            try {
                // If opening fails, opencnt still holds the index of the failing file, so the
                // message names the right path.
                for (opencnt = 0; opencnt < 3; opencnt++) {
                    srdr[opencnt] = new StreamReader(fpath[opencnt]);
                }
            }
            catch (IOException e) {
                Console.WriteLine(e);
                MessageBox.Show("Unable to Open file: " + fpath[opencnt]);
                return false;
            }

            HeaderInfo hi = vimbd.headerinfo;
            List<DateTime> dtList = vimbd.dtList;
            List<float> vimbList = vimbd.vimbList;

            TimeSpan ts = new TimeSpan(0);
            ts = chartcfg.dtend - chartcfg.dtstart;
            CMPMinMax mm = new CMPMinMax();
            int mmcount = 0;
            int totalSecs = (int)ts.TotalSeconds / 1200;
            if (totalSecs < 1) totalSecs = 1;
            DateTime cmprstop = chartcfg.dtstart.AddSeconds(totalSecs);

            // dt[1] and dt[2] only seed the first xval; from then on dt[0] alone is the slot
            // clock.
            DateTime[] dt = new DateTime[3] { DateTime.MinValue, DateTime.MinValue, DateTime.MinValue };
            DateTime buftime = default(DateTime);
            bool eof = false;
            hi.vimblohivals[0] = float.MaxValue;
            hi.vimblohivals[1] = float.MinValue;

            try {
                string[] buf = new string[3];
                // Each file is scanned to its first data line exactly as in GetDataASCII. buftime
                // ends as the third file's first date.
                for (int i = 0; i < 3; i++) {
                    buf[i] = srdr[i].ReadLine();
                    if (buf[i] != null) buf[i] = buf[i].Trim();
                    while (buf[i] != null) {
                        buf[i] = buf[i].Trim();
                        if (String.IsNullOrEmpty(buf[i])) {
                            buf[i] = srdr[i].ReadLine();
                            continue;
                        }
                        if (buf[i][0] == ',') {
                            if (buf[i].StartsWith(LOG_INTERVAL_STRING)) m_LogInterval = Convert.ToInt32(buf[i].Substring(buf[i].IndexOf(':') + 1));
                            buf[i] = srdr[i].ReadLine();
                            continue;
                        }
                        int tabpos = buf[i].IndexOf('\t');
                        if (tabpos <= 0) {
                            buf[i] = srdr[i].ReadLine();
                            continue;
                        }
                        buftime = dt[i] = Convert.ToDateTime(buf[i].Substring(0, tabpos));
                        break;
                    }
                }
                // If any of the files has no data line, nothing is read.
                if (buf[0] == null || buf[1] == null || buf[2] == null) eof = true;

                bool fillin = false;
                while (!eof && !MainForm.Get().StatusDialog.Canceled()) {
                    DateTime[] xval = new DateTime[3] { dt[0], dt[1], dt[2] };
                    float[] phase = new float[3] { float.MaxValue, float.MaxValue, float.MaxValue };
                    float[] nln = new float[3] { float.MaxValue, float.MaxValue, float.MaxValue };
                    float[] gln = new float[3] { float.MaxValue, float.MaxValue, float.MaxValue };
                    for (int i = 0; i < 3; i++) {
                        int startpos = 0;
                        int tabpos = buf[i].IndexOf('\t');
                        buftime = Convert.ToDateTime(buf[i].Substring(startpos, tabpos));
                        // Every file is tested against the slot clock dt[0], so a file whose line
                        // is not yet due keeps MaxValue in its entries for this slot.
                        ts = buftime - dt[0];
                        if (ts.TotalSeconds <= 0) {
                            xval[i] = buftime;
                            startpos = tabpos + 1;
                            tabpos = buf[i].IndexOf('\t', startpos);
                            phase[i] = Convert.ToSingle(buf[i].Substring(startpos, tabpos - startpos));
                            startpos = tabpos + 1;
                            tabpos = buf[i].IndexOf('\t', startpos);
                            nln[i] = Convert.ToSingle(buf[i].Substring(startpos, tabpos - startpos));
                            startpos = tabpos + 1;
                            tabpos = buf[i].IndexOf('\t', startpos);
                            if (tabpos < 0) tabpos = buf[i].Length;
                            gln[i] = Convert.ToSingle(buf[i].Substring(startpos, tabpos - startpos));
                            fillin = false;
                            while (true) {
                                // Reaching the end of any one file sets eof, but the remaining
                                // files in this pass are still read.
                                buf[i] = srdr[i].ReadLine();
                                if (buf[i] == null) {
                                    eof = true;
                                    break;
                                }
                                buf[i] = buf[i].Trim();
                                if (String.IsNullOrEmpty(buf[i])) continue;
                                if (buf[i][0] == ',') {
                                    if (buf[i].StartsWith(LOG_INTERVAL_STRING)) m_LogInterval = Convert.ToInt32(buf[i].Substring(buf[i].IndexOf(':') + 1));
                                    continue;
                                }
                                if (buf[i].IndexOf('\t') > 0) break;
                            }
                        }
                    }

                    if (!fillin || gln[0] != float.MaxValue) {
                        if (dt[0] >= chartcfg.dtstart && dt[0] <= chartcfg.dtend) {
                            // The extra tests on gln[1] and gln[2] catch slots where the first
                            // file had a reading but another file's line was not yet due.
                            if (gln[0] < IMBALANCE_VOLTAGE_MIN || gln[1] < IMBALANCE_VOLTAGE_MIN || gln[2] < IMBALANCE_VOLTAGE_MIN ||
                                gln[1] == float.MaxValue || gln[2] == float.MaxValue ||
                                phase[0] < IMBALANCE_VOLTAGE_MIN || phase[1] < IMBALANCE_VOLTAGE_MIN || phase[2] < IMBALANCE_VOLTAGE_MIN) gln[0] = float.MaxValue; // gln[0] == float.MaxValue => vimb == float.MaxValue
                            if (gln[0] != float.MaxValue) {
                                float avg = (gln[0] + gln[1] + gln[2]) / 3.0f;
                                float maxdev = Math.Abs(gln[0] - avg);
                                float dev = Math.Abs(gln[1] - avg);
                                if (dev > maxdev) maxdev = dev;
                                dev = Math.Abs(gln[2] - avg);
                                if (dev > maxdev) maxdev = dev;
                                float vimb = maxdev / avg * 100.0f;
                                if (vimb < hi.vimblohivals[0]) hi.vimblohivals[0] = vimb;
                                if (vimb > hi.vimblohivals[1]) hi.vimblohivals[1] = vimb;
                                if (chartcfg.compress) {
                                    mm.Add(vimb, xval[0]);
                                    mmcount++;
                                } else {
                                    dtList.Add(xval[0]);
                                    vimbList.Add(vimb);
                                }
                            }
                            if (chartcfg.compress) {
                                bool appendtolist = false;
                                if (gln[0] == float.MaxValue) {
                                    if (mmcount > 0) AddToList(vimbList, dtList, mmcount, mm);
                                    vimbList.Add(float.MaxValue);
                                    dtList.Add(xval[0]);
                                    appendtolist = true;
                                } else if (buftime.CompareTo(cmprstop) >= 0 || eof) {
                                    AddToList(vimbList, dtList, mmcount, mm);
                                    appendtolist = true;
                                }
                                if (appendtolist) {
                                    cmprstop = xval[0].AddSeconds(totalSecs);
                                    mm.Reset();
                                    mmcount = 0;
                                }
                            } else if (gln[0] == float.MaxValue) {
                                dtList.Add(xval[0]);
                                vimbList.Add(float.MaxValue);
                            }
                        }
                    }
                    // The clock follows the same advance rule as the other readers, using the
                    // third file's line date.
                    fillin = gln[0] == float.MaxValue;
                    if (fillin) {
                        dt[0] = buftime;
                    } else {
                        dt[0] = dt[0].AddSeconds(m_LogInterval);
                    }
                    ts = dt[0] - buftime;
                    if (ts.TotalSeconds > m_LogInterval) {
                        dt[0] = buftime;
                    }
                    if (dt[0] > chartcfg.dtend) {
                        eof = true;
                    }
                }
            }
            catch (EndOfStreamException e) {
                Console.WriteLine(e);
                MessageBox.Show("File I/O Exception: " + e.Message);
            }
            finally {
                for (int i = 0; i < srdr.Length; i++) {
                    if (srdr[i] != null) {
                        srdr[i].Close();
                        srdr[i].Dispose();
                    }
                }
            }

            return true;
        }
    }
}
