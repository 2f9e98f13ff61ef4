/*
 * Loads peripheral logs from tab-delimited text files or fixed-size binary records into
 * PeriphItem.logvals as PeriphLogEntry rows spaced by the log interval. Each importer seeds
 * m_LogInterval from GetLogIntervalASCII or GetLogIntervalBinary, lets in-file LogInterval records
 * change it mid-file, and widens the shared StartDate/EndDate to cover every record read. All
 * importers use the same expected-time walk: a record at or before the expected time is stored,
 * and a later record first produces one entry filled with float.MaxValue to mark a gap. The class
 * also reloads its Y-axis range lists and chart region lists and redraws after a configuration
 * load.
 */
using System.IO;
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;

namespace SiteAnalyzer {
    public partial class Periphs : Form {

        /// <summary>
        /// Imports a single-value text log into vals[0] of each entry; returns false only when the
        /// file does not exist.
        /// </summary>
        public bool ImportHighTempASCII(string fname, PeriphItem periphitem) {
            bool bgap;

            if (File.Exists(fname) == false) return false;

            // Starting interval; a ",,LogInterval:" line met while reading overwrites it.
            m_LogInterval = GetLogIntervalASCII(fname);

            StreamReader sr = null;
            try {
                sr = new System.IO.StreamReader(fname);
                string line = sr.ReadLine();
                if (line != null) line = line.Trim();
                DateTime dt = DateTime.MinValue;

                // Finds the first data line and takes its timestamp as the first expected time, so
                // the main loop's first record is always consumed.
                while (line != null) {
                    line = line.Trim();
                    if (line == "") {
                        line = sr.ReadLine();
                        continue;
                    }
                    // Lines starting with a comma are metadata; only the LogInterval one carries
                    // data, and its integer comes from the text after the first colon.
                    if (line[0] == ',') {
                        if (line.StartsWith(",,LogInterval:")) {
                            m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':')+1));
                        }
                        line = sr.ReadLine();
                        continue;
                    }
                    // A data line needs a tab after at least one character; a line with no tab, or
                    // a tab in column 0, is skipped here and in the read-ahead loop.
                    int tabpos = line.IndexOf('\t');
                    if (tabpos > 0) {
                        dt = Convert.ToDateTime(line.Substring(0, tabpos));
                        break;
                    }
                    line = sr.ReadLine();
                }

                // With no data line the main loop never runs and no entries are added.
                bool eof = line == null;
                bgap = false;

                // dt is the expected time of the next slot and dtlog is the time on the current
                // line; each pass adds at most one entry.
                while (eof == false) {
                    DateTime logtime = dt;
                    // float.MaxValue is the "no reading" marker stored in gap entries and tested
                    // to set bgap.
                    float empty = float.MaxValue;
                    TimeSpan ts = new TimeSpan(0);

                    int idx = 0;
                    int tabpos = line.IndexOf('\t');
                    DateTime dtlog = Convert.ToDateTime(line.Substring(idx, tabpos));
                    if (dtlog > EndDate) EndDate = dtlog;
                    if (dtlog < StartDate) StartDate = dtlog;
                    ts = dtlog.Subtract(dt);

                    // Record at or before the expected slot: store it under its own timestamp and
                    // read ahead, so the next pass works on the following data line.
                    if (ts.TotalSeconds <= 0) {
                        logtime = dtlog;
                        idx = tabpos + 1;
                        // The value is everything after the first tab, so this format allows one
                        // field.
                        empty = Convert.ToSingle(line.Substring(idx, line.Length - idx));
                        bgap = false;
                        // Read-ahead skips blank and comma lines, still applying LogInterval
                        // changes, and leaves line null at end of file, which ends the main loop
                        // after this pass.
                        while (true) {
                            line = sr.ReadLine();
                            if (line == null) break;
                            line = line.Trim();
                            if (line == "") continue;
                            if (line[0] == ',') {
                                if (line.StartsWith(",,LogInterval:")) {
                                    m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                                }
                                continue;
                            }
                            if (line.IndexOf('\t') > 0) break;
                        }
                    }

                    // A gap entry is added only on the first missed slot; later misses are dropped
                    // until a real value arrives.
                    if ((bgap == false) || (empty != float.MaxValue)) {
                        PeriphLogEntry entry = new PeriphLogEntry();
                        entry.dt = logtime;
                        entry.vals[0] = empty;
                        periphitem.logvals.Add(entry);
                    }

                    // After a gap the expected time jumps to the pending record, so the next pass
                    // stores it. Example with a 60 s interval and records at 10:00, 10:01, 10:05:
                    // entries are 10:00, 10:01, a MaxValue gap at 10:02, then 10:05.
                    bgap = empty == float.MaxValue;
                    if (bgap == true) dt = dtlog;
                    else dt = dt.AddSeconds(m_LogInterval);

                    // If the expected time ends up more than one interval past the record just
                    // handled, as when timestamps step backwards, it is reset to that record's
                    // time.
                    ts = dt.Subtract(dtlog);
                    if (ts.TotalSeconds > m_LogInterval) dt = dtlog;
                    if (line == null) eof = true;
                }
            } catch (IOException except) {
                Console.WriteLine(except);
                MessageBox.Show("File I/O Exception: " + except.Message);
            } finally {
                if (sr != null) sr.Close();
            }
            return true;
        }

        /// <summary>
        /// These two names route to the DCA importers unchanged.
        /// </summary>
        public bool ImportPerDCABinary(string fname, PeriphItem periphitem) { return ImportDCABinary(fname, periphitem); }
        public bool ImportPerDCAASCII(string fname, PeriphItem periphitem) { return ImportDCAASCII(fname, periphitem); }

        /// <summary>
        /// Imports binary records of a seconds timestamp plus three floats into vals[0..2]; returns
        /// false if the file is missing, cannot be opened, has a bad header or hits an I/O error
        /// mid-read.
        /// </summary>
        public bool ImportDCABinary(string fname, PeriphItem periphitem) {
            bool eof;
            if (File.Exists(fname) == false) return false;
            // Record size passed on is 16 bytes: a uint timestamp and three floats.
            m_LogInterval = GetLogIntervalBinary(fname, sizeof(uint) + sizeof(float)*3, false);

            Stream fs = null;
            BinaryReader br = null;
            try {
                fs = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fs == null) return false;
                br = new BinaryReader(fs);
            } catch (Exception e) {
                Console.WriteLine(e);
                if (br != null) br.Close();
                if (fs != null) fs.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // ReadBinaryHeader must leave the reader just past the header; a negative result
            // aborts.
            if (ReadBinaryHeader(br) < 0) {
                br.Close();
                fs.Close();
                MessageBox.Show("Error reading file: " + fname);
                return false;
            }

            eof = false;
            DateTime dt = DateTime.MinValue;
            DateTime logtime = DateTime.MinValue;
            uint sec = 0;
            try {
                // A positive flag means 32 bytes of unit id follow; they are read and discarded.
                if (br.ReadInt32() > 0) {
                    byte[] unit_id = new byte[32];
                    unit_id = br.ReadBytes(unit_id.Length);
                }
                // Skips non-data records until a timestamp: 0xFFFFFFFF marks an interval record
                // (int interval plus 8 bytes) and 0 marks an empty one (12 bytes), both 16 bytes
                // in total.
                while (true) {
                    sec = br.ReadUInt32();
                    if (sec == 0xFFFFFFFF) {
                        m_LogInterval = br.ReadInt32();
                        br.ReadBytes(sizeof(long));
                    } else {
                        if (sec != 0) break;
                        br.ReadBytes(sizeof(uint) * 3);
                    }
                }
                // The timestamp is shifted by MainForm.m_TimeOffsetSecs before conversion.
                dt = Utils.Time_T2DateTime(sec + (uint)MainForm.m_TimeOffsetSecs);
                logtime = dt;
            } catch (EndOfStreamException) {
                    eof = true;
            }
            
            TimeSpan ts = new TimeSpan(0);
            bool bgap = false;

            // The loop also stops when the status dialog reports Canceled; entries added up to
            // then are kept.
            while((eof == false) && (MainForm.Get().StatusDialog.Canceled() == false)) {
                DateTime printtime = logtime;
                float val1 = float.MaxValue;
                float val2 = float.MaxValue;
                float val3 = float.MaxValue;
                bool bval = false;

                if (dt > EndDate) EndDate = dt;
                if (dt < StartDate) StartDate = dt;
                // Here dt holds the pending record's time and logtime the expected slot, the
                // reverse of the text importers' naming.
                ts = dt.Subtract(logtime);

                // A record at or before the expected time is consumed; a later one emits a gap
                // slot and keeps the current record for the next pass.
                if (ts.TotalSeconds <= 0) {
                    printtime = dt;
                    bgap = false;
                    // Values are read first, then the next timestamp, skipping interval and empty
                    // records as at the start.
                    try {
                        val1 = br.ReadSingle();
                        val2 = br.ReadSingle();
                        val3 = br.ReadSingle();
                        bval = true;
                        while (true) {
                            sec = br.ReadUInt32();
                            if (sec == 0xFFFFFFFF) {
                                m_LogInterval = br.ReadInt32();
                                br.ReadBytes(sizeof(long));
                            } else {
                                if (sec != 0) break;
                                br.ReadBytes(sizeof(uint) * 3);
                            }
                        }
                        dt = Utils.Time_T2DateTime(sec + (uint)MainForm.m_TimeOffsetSecs);
                    } catch (EndOfStreamException) {
                        eof = true;
                    } catch (IOException e) {
                        Console.WriteLine(e);
                        MessageBox.Show("IO Error reading file: " + fname);
                        br.Close();
                        fs.Close();
                        return false;
                    }
                }
                    
                // Same rule as the text importers: one gap entry per run of missed slots, every
                // real record kept.
                if (!bgap || bval) {
                    PeriphLogEntry entry = new PeriphLogEntry();
                    entry.dt = printtime;
                    entry.vals[0] = val1;
                    entry.vals[1] = val2;
                    entry.vals[2] = val3;
                    periphitem.logvals.Add(entry);
                }

                // A gap moves the expected time to the pending record; otherwise it advances one
                // interval. With records at 10:00, 10:01 and 10:05 and a 60 s interval this yields
                // 10:00, 10:01, a gap at 10:02, then 10:05.
                bgap = val1 == float.MaxValue;
                if (bgap) {
                    logtime = dt;
                } else {
                    logtime = logtime.AddSeconds(m_LogInterval);
                }

                // Resync: if the expected time is more than one interval ahead of the pending
                // record, e.g. expected 10:01 but next record 09:58, the expected time snaps back
                // to 09:58.
                ts = logtime.Subtract(dt);
                if (ts.TotalSeconds > m_LogInterval) {
                    logtime = dt;
                }
            }
            br.Close();
            fs.Close();
            return true;
        }

        /// <summary>
        /// Text variant of the three-value import: a timestamp then up to three tab-separated
        /// floats per line, with the same skipping, gap and resync rules as ImportHighTempASCII.
        /// </summary>
        public bool ImportDCAASCII(string fname, PeriphItem periphitem) {
            bool bgap;

            if (File.Exists(fname) == false) return false;

            m_LogInterval = GetLogIntervalASCII(fname);

            StreamReader sr = null;
            try {
                sr = new System.IO.StreamReader(fname);
                string line = sr.ReadLine();
                if (line != null) line = line.Trim();
                DateTime dt = DateTime.MinValue;

                while (line != null) {
                    line = line.Trim();
                    if (line == "") {
                        line = sr.ReadLine();
                        continue;
                    }
                    if (line[0] == ',') {
                        if (line.StartsWith(",,LogInterval:")) {
                            m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':')+1));
                        }
                        line = sr.ReadLine();
                        continue;
                    }
                    int tabpos = line.IndexOf('\t');
                    if (tabpos > 0) {
                        dt = Convert.ToDateTime(line.Substring(0, tabpos));
                        break;
                    }
                    line = sr.ReadLine();
                }

                bool eof = line == null;
                bgap = false;

                while (eof == false) {
                    DateTime logtime = dt;
                    float val1 = float.MaxValue;
                    float val2 = float.MaxValue;
                    float val3 = float.MaxValue;
                    TimeSpan ts = new TimeSpan(0);

                    int idx = 0;
                    int tabpos = line.IndexOf('\t');
                    DateTime dtlog = Convert.ToDateTime(line.Substring(idx, tabpos));
                    if (dtlog > EndDate) EndDate = dtlog;
                    if (dtlog < StartDate) StartDate = dtlog;
                    ts = dtlog.Subtract(dt);

                    if (ts.TotalSeconds <= 0) {
                        logtime = dtlog;
                        idx = tabpos + 1;
                        // Fields are cut at the next tab or the end of line; with fewer than three
                        // fields the later values stay float.MaxValue.
                        tabpos = line.IndexOf('\t', idx);
                        if (tabpos < 0) tabpos = line.Length;
                        val1 = Convert.ToSingle(line.Substring(idx, tabpos - idx));
                        if (tabpos < line.Length) {
                            idx = tabpos + 1;
                            tabpos = line.IndexOf('\t', idx);
                            if (tabpos < 0) tabpos = line.Length;
                            val2 = Convert.ToSingle(line.Substring(idx, tabpos - idx));
                            if (tabpos < line.Length) {
                                idx = tabpos + 1;
                                tabpos = line.IndexOf('\t', idx);
                                if (tabpos < 0) tabpos = line.Length;
                                val3 = Convert.ToSingle(line.Substring(idx, tabpos - idx));
                            }
                        }
                        bgap = false;
                        while (true) {
                            line = sr.ReadLine();
                            if (line == null) break;
                            line = line.Trim();
                            if (line == "") continue;
                            if (line[0] == ',') {
                                if (line.StartsWith(",,LogInterval:")) {
                                    m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                                }
                                continue;
                            }
                            if (line.IndexOf('\t') > 0) break;
                        }
                    }

                    // Gap detection uses only val1, so a line with its first field present counts
                    // as real.
                    if ((bgap == false) || (val1 != float.MaxValue)) {
                        PeriphLogEntry entry = new PeriphLogEntry();
                        entry.dt = logtime;
                        entry.vals[0] = val1;
                        entry.vals[1] = val2;
                        entry.vals[2] = val3;
                        periphitem.logvals.Add(entry);
                    }

                    bgap = val1 == float.MaxValue;
                    if (bgap == true) dt = dtlog;
                    else dt = dt.AddSeconds(m_LogInterval);

                    ts = dt.Subtract(dtlog);
                    if (ts.TotalSeconds > m_LogInterval) dt = dtlog;
                    if (line == null) eof = true;
                }
            } catch (IOException e) {
                Console.WriteLine(e);
                MessageBox.Show("File I/O Exception: " + e.Message);
            } finally {
                if (sr != null) sr.Close();
            }
            return true;
        }

        /// <summary>
        /// Imports binary records holding 21 floats each (seven channels, three values per channel)
        /// into a fresh 21-element vals array per entry.
        /// </summary>
        public bool ImportPerDCWBinary(string fname, PeriphItem periphitem) {
            bool eof;
            if (File.Exists(fname) == false) return false;

            int num_ch = 7;
            // Record length is 22 four-byte items: the timestamp plus 21 floats, 88 bytes.
            int line_len = (num_ch * 3 + 1) * sizeof(float);

            m_LogInterval = GetLogIntervalBinary(fname, line_len, false);

            Stream fs = null;
            BinaryReader br = null;
            try {
                fs = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fs == null) return false;
                br = new BinaryReader(fs);
            } catch (Exception e) {
                Console.WriteLine(e);
                if (br != null) br.Close();
                if (fs != null) fs.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (ReadBinaryHeader(br) < 0) {
                br.Close();
                fs.Close();
                MessageBox.Show("Error reading file: " + fname);
                return false;
            }

            eof = false;
            DateTime dt = DateTime.MinValue;
            DateTime logtime = DateTime.MinValue;
            uint sec = 0;
            try {
                if (br.ReadInt32() > 0) {
                    byte[] unit_id = new byte[32];
                    unit_id = br.ReadBytes(unit_id.Length);
                }
                while (true) {
                    sec = br.ReadUInt32();
                    if (sec == 0xFFFFFFFF) {
                        m_LogInterval = br.ReadInt32();
                        // Interval record: the 4-byte marker and 4-byte interval are read, and the
                        // remaining 80 bytes skipped.
                        br.ReadBytes(line_len - sizeof(long));
                    } else {
                        if (sec != 0) break;
                        // Empty record: after its 4-byte zero timestamp the remaining 84 bytes are
                        // skipped.
                        br.ReadBytes(line_len - sizeof(uint));
                    }
                }
                dt = Utils.Time_T2DateTime(sec + (uint)MainForm.m_TimeOffsetSecs);
                logtime = dt;
            } catch (EndOfStreamException) {
                    eof = true;
            }
            
            TimeSpan ts = new TimeSpan(0);
            bool bgap = false;

            while((eof == false) && (MainForm.Get().StatusDialog.Canceled() == false)) {
                DateTime printtime = logtime;
                // A new array is made each pass because it is stored directly in the entry;
                // reusing one would make all entries share it.
                float[] logvals = new float[num_ch * 3];
                for (int i=0; i < (num_ch*3); i++) logvals[i] = float.MaxValue;
                bool bval = false;

                if (dt > EndDate) EndDate = dt;
                if (dt < StartDate) StartDate = dt;
                ts = dt.Subtract(logtime);

                if (ts.TotalSeconds <= 0) {
                    printtime = dt;
                    bgap = false;
                    try {
                        for (int i=0; i < (num_ch*3); i++) {
                            logvals[i] = br.ReadSingle();
                            // Values at indices 18 to 20, the last three of the record, are
                            // divided by 1000 on import.
                            if (i >= 18) logvals[i] = logvals[i] / 1000f;
                        }
                        bval = true;
                        while (true) {
                            sec = br.ReadUInt32();
                            if (sec == 0xFFFFFFFF) {
                                m_LogInterval = br.ReadInt32();
                                br.ReadBytes(line_len - sizeof(long));
                            } else {
                                if (sec != 0) break;
                                br.ReadBytes(line_len - sizeof(uint));
                            }
                        }
                        dt = Utils.Time_T2DateTime(sec + (uint)MainForm.m_TimeOffsetSecs);
                    } catch (EndOfStreamException) {
                        eof = true;
                    } catch (IOException e) {
                        Console.WriteLine(e);
                        MessageBox.Show("IO Error reading file: " + fname);
                        br.Close();
                        fs.Close();
                        return false;
                    }
                }
                    
                if (!bgap || bval) {
                    PeriphLogEntry entry = new PeriphLogEntry();
                    entry.dt = printtime;
                    entry.vals = logvals;
                    periphitem.logvals.Add(entry);
                }

                // Gap state follows logvals[0], which stays float.MaxValue only when no values
                // were read.
                bgap = logvals[0] == float.MaxValue;
                if (bgap) {
                    logtime = dt;
                } else {
                    logtime = logtime.AddSeconds(m_LogInterval);
                }

                ts = logtime.Subtract(dt);
                if (ts.TotalSeconds > m_LogInterval) {
                    logtime = dt;
                }
            }
            br.Close();
            fs.Close();
            return true;
        }

        /// <summary>
        /// Text variant of the 21-value import: a timestamp then up to 21 tab-separated fields,
        /// with the last three divided by 1000.
        /// </summary>
        public bool ImportPerDCWASCII(string fname, PeriphItem periphitems) {
            bool bgap;
            int num_ch = 7;

            if (File.Exists(fname) == false) return false;

            m_LogInterval = GetLogIntervalASCII(fname);

            StreamReader sr = null;
            try {
                sr = new System.IO.StreamReader(fname);
                string line = sr.ReadLine();
                if (line != null) line = line.Trim();
                DateTime dt = DateTime.MinValue;

                while (line != null) {
                    line = line.Trim();
                    if (line == "") {
                        line = sr.ReadLine();
                        continue;
                    }
                    // The line was already trimmed and known non-empty above, so these two lines
                    // change nothing.
                    line = line.Trim();
                    if (line == "") continue;
                    if (line[0] == ',') {
                        if (line.StartsWith(",,LogInterval:")) {
                            m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                        }
                        line = sr.ReadLine();
                        continue;
                    }
                    int tabpos = line.IndexOf('\t');
                    if (tabpos > 0) {
                        dt = Convert.ToDateTime(line.Substring(0, tabpos));
                        break;
                    }
                    line = sr.ReadLine();
                }

                bool eof = line == null;
                bgap = false;

                while (eof == false) {
                    DateTime logtime = dt;
                    float[] logvals = new float[num_ch * 3];
                    for (int i = 0; i < (num_ch * 3); i++) logvals[i] = float.MaxValue;
                    bool bval = false;

                    TimeSpan ts = new TimeSpan(0);
                    int idx = 0;
                    int tabpos = line.IndexOf('\t');
                    DateTime dtlog = Convert.ToDateTime(line.Substring(idx, tabpos));
                    if (dtlog > EndDate) EndDate = dtlog;
                    if (dtlog < StartDate) StartDate = dtlog;
                    ts = dtlog.Subtract(dt);

                    if (ts.TotalSeconds <= 0) {
                        logtime = dtlog;
                        string tempstr = "";
                        // Each field is parsed on its own; a field that cannot be read leaves that
                        // slot at float.MaxValue without affecting the others.
                        for (int i = 0; i < (num_ch * 3); i++) {
                            try {
                                idx = tabpos + 1;
                                tabpos = line.IndexOf('\t', idx);
                                if (tabpos < 0) tabpos = line.Length;
                                tempstr = line.Substring(idx, tabpos - idx);
                                // "Miss" and "NAN" are accepted markers for no reading and stay
                                // float.MaxValue.
                                if ((tempstr != "Miss") && (tempstr != "NAN")) {
                                    logvals[i] = Convert.ToSingle(tempstr);
                                    if (i >= 18) logvals[i] = logvals[i] / 1000f;
                                }
                            } catch (Exception e) {
                                Console.WriteLine(e);
                            }
                            // bval becomes true for every consumed line, even if all fields were
                            // markers, so such a line is stored and does not start a gap.
                            bval = true;
                        }
                        bgap = false;
                        while (true) {
                            line = sr.ReadLine();
                            if (line == null) break;
                            line = line.Trim();
                            if (line == "") continue;
                            if (line[0] == ',') {
                                if (line.StartsWith(",,LogInterval:")) {
                                    m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                                }
                                continue;
                            }
                            if (line.IndexOf('\t') > 0) break;
                        }
                    }

                    if ((bgap == false) || (bval == true)) {
                        PeriphLogEntry entry = new PeriphLogEntry();
                        entry.dt = logtime;
                        entry.vals = logvals;
                        periphitems.logvals.Add(entry);
                    }

                    // Here the gap flag depends on bval rather than on the first value.
                    bgap = bval == false;
                    if (bgap == true) dt = dtlog;
                    else dt = dt.AddSeconds(m_LogInterval);

                    ts = dt.Subtract(dtlog);
                    if (ts.TotalSeconds > m_LogInterval) dt = dtlog;
                    if (line == null) eof = true;
                }
            } catch (IOException e) {
                Console.WriteLine(e);
                MessageBox.Show("File I/O Exception: " + e.Message);
            } finally {
                if (sr != null) sr.Close();
            }
            return true;
        }

        /// <summary>
        /// Run after a configuration load: the range and region lists are refreshed before DrawForm
        /// so the redraw uses the new settings.
        /// </summary>
        public void RefreshOnLoadConfig() {
            UpdateRangeLists();
            UpdateRegionLists();
            DrawForm();
        }

        /// <summary>
        /// Each of the eight Y-axis range lists is refilled from the same range menu by reference.
        /// </summary>
        private void UpdateRangeLists() {
            m_YAxisRangeMenu.GetRangeList(ref m_THRangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_DURangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_APRangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_DCVRangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_DCVRipRangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_HTRangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_DCIRangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_DCIRipRangeList);
        }

        /// <summary>
        /// The five region lists are emptied first, then each is filled through the region manager
        /// with the list for its chart ID.
        /// </summary>
        private void UpdateRegionLists() {
            m_THRegionList.Clear();
            m_DCVRegionList.Clear();
            m_DCIRegionList.Clear();
            m_DustRegionList.Clear();
            m_AirPRegionList.Clear();
            MainForm.Get().m_RegionManager.GetList(RegionsFile.ChartID.Peripherals_TempHum, ref m_THRegionList);
            MainForm.Get().m_RegionManager.GetList(RegionsFile.ChartID.Peripherals_DCV, ref m_DCVRegionList);
            MainForm.Get().m_RegionManager.GetList(RegionsFile.ChartID.Peripherals_DCI, ref m_DCIRegionList);
            MainForm.Get().m_RegionManager.GetList(RegionsFile.ChartID.Peripherals_Dust, ref m_DustRegionList);
            MainForm.Get().m_RegionManager.GetList(RegionsFile.ChartID.Peripherals_AirP, ref m_AirPRegionList);
        }
    }
}
