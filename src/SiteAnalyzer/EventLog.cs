// EventLog view: the site's event list read from Event.lgd. Written for the view that MainForm
// creates and the first commit lacks; it publishes the "EventLogTable" the other views read.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using SitePrep;

namespace SiteAnalyzer
{
    public partial class EventLog : Form
    {
        public const string EVENTLOG_FNAME = "Event.lgd";
        private const int NUM_COLS = 17;

        /// <summary>
        /// Set by Import from the model in the Event.lgd header. A ZBrick site has fewer RMS logs,
        /// so the RMS views skip their missing-file check.
        /// </summary>
        public static bool m_ZBMode = false;

        /// <summary>
        /// "Master AC Freq" events in file order: GetACFreq returns the one in force at a time.
        /// </summary>
        private static List<DateTime> m_ACFreqDates = new List<DateTime>();
        private static List<float> m_ACFreqVals = new List<float>();

        private DataTable EVTTable;
        private DataView EVTDataView;
        private DateTime m_dtStart = DateTime.MinValue;
        private DateTime m_dtEnd = DateTime.MaxValue;
        /// <summary>
        /// The file Import read (Event.log when present, else Event.lgd) and its write time then.
        /// </summary>
        private volatile string m_LoadedFile = "";
        private DateTime m_LastLoadedDT = DateTime.MinValue;

        /// <summary>
        /// Names as EventLogFile.ToASCII writes them, indexed by EventLogFile.EventType.
        /// </summary>
        private static string[] EventTypeNames = { "HF Volt Sensitivity", "Transient", "RMS Nominal", "RMS Sag", "RMS Surge",
            "RMS Re-Nominal", "Power Failure", "Power Restore", "Shock", "Master AC Freq", "Sag/Surge Disabled", "Line Impedance",
            "Snapshot", "Waveform Capture", "HF Transients Disabled", "Start", "Stop", "System Shutdown", "System Power-Up", "Debug",
            "Shape Sensitivity", "Shape Disabled", "USB Download", "Sync", "PFail Disabled", "Current Trigger",
            "Current Trigger Disabled", "RMS Curr Nominal", "RMS Curr Re-Nominal", "DCV Nominal", "DCV Re-Nominal", "DCV Trigger",
            "DCV Trigger Disabled", "DCA Nominal", "DCA Re-Nominal", "DCA Trigger", "DCA Trigger Disabled", "Manual Trigger",
            "DCW Snapshot" };

        /// <summary>
        /// Event types whose channel is a voltage channel (labelled as such and hidden with it).
        /// </summary>
        private static EventLogFile.EventType[] VoltEventTypes = { EventLogFile.EventType.EVT_HF_VOLT_SENS,
            EventLogFile.EventType.EVT_HF_TRANSIENT, EventLogFile.EventType.EVT_RMS_NOMINAL, EventLogFile.EventType.EVT_RMS_VOLT_SAG,
            EventLogFile.EventType.EVT_RMS_VOLT_SURGE, EventLogFile.EventType.EVT_RMS_RENOMINAL, EventLogFile.EventType.EVT_SSDISABLE,
            EventLogFile.EventType.EVT_HFCHAN_DISABLE, EventLogFile.EventType.EVT_SHAPE_SENS, EventLogFile.EventType.EVT_SHAPE_DISABLE };
        private static EventLogFile.EventType[] CurrEventTypes = { EventLogFile.EventType.EVT_RMS_CURR_SURGE,
            EventLogFile.EventType.EVT_CURR_SURGE_DISABLE, EventLogFile.EventType.EVT_RMSCURR_NOMINAL,
            EventLogFile.EventType.EVT_RMSCURR_RENOMINAL };
        /// <summary>
        /// Other event types that carry a channel number (shown as the number).
        /// </summary>
        private static EventLogFile.EventType[] NumberedChanTypes = { EventLogFile.EventType.EVT_POWER_FAIL,
            EventLogFile.EventType.EVT_POWER_RESTORE, EventLogFile.EventType.EVT_LINE_IMPED, EventLogFile.EventType.EVT_SYNC,
            EventLogFile.EventType.EVT_PFAIL_DISABLED, EventLogFile.EventType.EVT_DEBUG, EventLogFile.EventType.EVT_DCV_TRIGGER,
            EventLogFile.EventType.EVT_DCA_TRIGGER, EventLogFile.EventType.EVT_DCV_DISABLE, EventLogFile.EventType.EVT_DCA_DISABLE,
            EventLogFile.EventType.EVT_DCV_NOMINAL, EventLogFile.EventType.EVT_DCV_RENOMINAL, EventLogFile.EventType.EVT_DCA_NOMINAL,
            EventLogFile.EventType.EVT_DCA_RENOMINAL };

        public EventLog()
        {
            InitializeComponent();
            CreateEventLogTable();
        }

        /// <summary>
        /// The column order is read by position: the snapshot and waveform combos hide columns
        /// 1 and 3-16 and add a field note as column 17, and Transients reads the phase angle
        /// (7) and nominal (8) of a transient.
        /// </summary>
        private void CreateEventLogTable()
        {
            // Other views find this table by its name "EventLogTable" once MainForm.AddDataTable
            // registers it. The table is built in the constructor, so it exists before any Import
            // fills it.
            EVTTable = new DataTable("EventLogTable");
            // The names and types arrays run in parallel, and both must hold NUM_COLS entries.
            // Import fills rows as object arrays by position, so the order here is also the order
            // of the values in each row.
            string[] names = { "TimeStamp", "TimeStampMS", "EventID", "EventType", "Channel", "Param1", "Param2", "Param3", "Param4",
                "Shape", "PeakShape", "PeakPerc", "TransientEnergy", "THD", "ChanNum", "DataPresent", "TypeID" };
            string[] types = { "System.DateTime", "System.Single", "System.Int32", "System.String", "System.String", "System.Single",
                "System.Single", "System.Single", "System.Single", "System.Single", "System.Single", "System.Single", "System.Single",
                "System.Single", "System.Int32", "System.Boolean", "System.Int32" };
            for (int i = 0; i < NUM_COLS; i++)
            {
                DataColumn column = new DataColumn();
                column.DataType = System.Type.GetType(types[i]);
                column.ColumnName = names[i];
                column.ReadOnly = false;
                column.Unique = false;
                EVTTable.Columns.Add(column);
            }
            EVTDataView = new DataView(EVTTable);
            // Several events can share one second, so the fractional-second column breaks ties:
            // 12:00:05 + 0.250 sorts before 12:00:05 + 0.900.
            EVTDataView.Sort = "TimeStamp ASC, TimeStampMS ASC";
            MainForm.AddDataTable(EVTTable);
        }

        /// <summary>
        /// Clears the grid and the table and drops the loaded-file name, so LogFileUpdated reports
        /// nothing until the next Import. It also resets the zoom range to everything.
        /// </summary>
        public void NewSite()
        {
            gridEvents.DataSource = null;
            EVTTable.Clear();
            m_LoadedFile = "";
            m_dtStart = DateTime.MinValue;
            m_dtEnd = DateTime.MaxValue;
            // Unchecking fires chkDateTimeFilter_CheckedChanged, which rebuilds the row filter for
            // the now empty table.
            chkDateTimeFilter.Checked = false;
        }

        /// <summary>
        /// Checks the file version in the Event.lgd header before the site is imported. A newer
        /// version than this program reads stops the load.
        /// </summary>
        public bool ValidateLogDataVersion()
        {
            string fpath = SitePanel.GetSitePath() + "\\" + EVENTLOG_FNAME;
            // A site with no Event.lgd passes the check; Import then warns about the missing file
            // and loads an empty table.
            if (!File.Exists(fpath))
                return true;
            Stream s = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (s == null)
                return false;
            BinaryReader br = new BinaryReader(s);
            EventLogFileHeader hdr = new EventLogFileHeader();
            int ret = hdr.ReadBinaryHeader(br);
            br.Close();
            s.Close();
            if (ret < 0)
            {
                MessageBox.Show("Error reading file: " + fpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Only a newer version is refused; any version at or below EventLogFile.EVENT_LOG_VER
            // is accepted.
            if (hdr.m_FileVer > EventLogFile.EVENT_LOG_VER)
            {
                MessageBox.Show("The site data is version " + hdr.m_FileVer.ToString() + ". This version of U-View reads up to version " +
                    EventLogFile.EVENT_LOG_VER.ToString() + ".\nPlease update U-View.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the event log into the table the other views have bound. A text twin Event.log
        /// is read in preference, through a binary copy in the temp folder.
        /// </summary>
        public bool Import()
        {
            // The static frequency list and ZBrick flag are reset first, so a failed import leaves
            // them empty and false rather than holding the previous site's values.
            m_ZBMode = false;
            m_ACFreqDates.Clear();
            m_ACFreqVals.Clear();
            string sitepath = SitePanel.GetSitePath();
            string fpath = sitepath + "\\" + EVENTLOG_FNAME;
            string loaded = fpath;
            if (File.Exists(sitepath + "\\Event.log"))
            {
                string tmppath = Path.GetTempPath().TrimEnd('\\', '/');
                // If the conversion fails, fpath still points at the site's Event.lgd, but loaded
                // still names Event.log, so the change watcher follows the text file either way.
                if (EventLogFile.ToBinary(sitepath, tmppath))
                {
                    loaded = sitepath + "\\Event.log";
                    fpath = tmppath + "\\" + EVENTLOG_FNAME;
                }
            }
            // Set together for the data monitor thread (it reads the name, then the time): time first.
            m_LastLoadedDT = File.GetLastWriteTime(loaded);
            // LogFileUpdated compares later write times of this file, not the temp copy, against
            // m_LastLoadedDT.
            m_LoadedFile = loaded;
            // A missing log still opens the site: the table is loaded empty and true is returned.
            if (!File.Exists(fpath))
            {
                MessageBox.Show("Unable to find file: " + fpath, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadTable(new List<object[]>());
                return true;
            }

            Stream s = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (s == null)
                return false;
            BinaryReader br = new BinaryReader(s);
            EventLogFileHeader hdr = new EventLogFileHeader();
            if (hdr.ReadBinaryHeader(br) < 0)
            {
                br.Close();
                s.Close();
                MessageBox.Show("Error reading file: " + fpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The header publishes site-wide values on MainForm before any record is read.
            MainForm.m_EPAID = hdr.m_EPAID;
            MainForm.m_SiteID = hdr.m_SiteID;
            MainForm.m_EPAVersion = hdr.m_EPAVersion;
            MainForm.m_DataVersion = hdr.m_FileVer;
            MainForm.SetSystemModel(hdr.GetModel());
            EventLogFile.SetModel(hdr.GetModel());
            m_ZBMode = (hdr.GetModel() == "ZBrick");

            // Shapes and transient energy come from the HF files, opened at the first transient.
            HFEHDataFile hfeh = null;
            HFELDataFile hfel = null;
            // Every import starts from 60 Hz, the same default GetACFreq uses, until a "Master AC
            // Freq" record changes it.
            EventLogFile.SetACFreq(60.0f);
            List<object[]> rows = new List<object[]>();
            // Each record is 44 bytes: five 4-byte fields (time, ms, event ID, type, channel),
            // four Int32 params, and two floats. A partial record at the end is left unread. When
            // nrec is 0 the loop never runs, so the percentage below never divides by zero.
            long nrec = (s.Length - s.Position) / 44;
            while (s.Length - s.Position >= 44)
            {
                // Cancel and progress are checked whenever the kept-row count is a multiple of
                // 256. The percentage counts kept rows, for example 512 rows of 1024 records gives
                // 50.
                if ((rows.Count % 256) == 0)
                {
                    if (MainForm.Get().StatusDialog.Canceled())
                        break;
                    MainForm.Get().StatusDialog.SetProgress((int)(rows.Count * 100 / nrec));
                }
                // The stored time is seconds, shifted by MainForm.m_TimeOffsetSecs before
                // conversion.
                DateTime dt = Utils.Time_T2DateTime(br.ReadUInt32() + (uint)MainForm.m_TimeOffsetSecs);
                uint ms = br.ReadUInt32();
                // Milliseconds of 1000 or more carry into the seconds, as in EventLogFile.ToASCII.
                if (ms >= 1000)
                {
                    // For example, ms 1250 adds one second to dt and leaves 250, which row[1]
                    // stores as 0.25.
                    dt = dt.AddSeconds(1.0);
                    ms -= 1000;
                }
                int evid = (int)br.ReadUInt32();
                EventLogFile.EventType type = (EventLogFile.EventType)br.ReadInt32();
                // The channel is stored from zero and shown from one; the manual-trigger case
                // subtracts the 1 again.
                int chan = br.ReadInt32() + 1;
                int[] vals = new int[4];
                for (int i = 0; i < 4; i++)
                    vals[i] = br.ReadInt32();
                float shapeavg = br.ReadSingle();
                float shapepeak = br.ReadSingle();

                // Frequency and download markers are not events (ToASCII writes them as ",," rows).
                if (type == EventLogFile.EventType.EVT_MASTER_ACFREQ)
                {
                    // The dates and values lists stay parallel and in file order, which
                    // GetACFreq's early break relies on. SetACFreq makes the new frequency apply
                    // to transients read after this record.
                    m_ACFreqDates.Add(dt);
                    m_ACFreqVals.Add(vals[0] / 1000.0f);
                    EventLogFile.SetACFreq(vals[0] / 1000.0f);
                    continue;
                }
                // Type IDs outside EventTypeNames are dropped, so the name lookup below cannot go
                // out of range.
                if (type == EventLogFile.EventType.EVT_USB_DOWNLOAD || (int)type < 0 || (int)type >= EventTypeNames.Length)
                    continue;

                // Every cell starts as DBNull, so params an event type does not use stay empty in
                // the grid.
                object[] row = new object[NUM_COLS];
                for (int i = 0; i < NUM_COLS; i++)
                    row[i] = DBNull.Value;
                row[0] = dt;
                row[1] = ms / 1000.0f;
                row[2] = evid;
                row[3] = EventTypeNames[(int)type];
                row[4] = "";
                // ChanNum 0 means no channel; UpdateDataView's channel filter compares ChanNum, so
                // such rows are never hidden by it.
                row[14] = 0;
                row[15] = false;
                row[16] = (int)type;
                // Only these three groups get a channel label and number. Current types are
                // labelled but are not in VoltEventTypes, so switching off voltage channels never
                // hides them.
                if (Array.IndexOf(VoltEventTypes, type) >= 0)
                {
                    row[4] = MainForm.GetVoltChanLabel(chan);
                    row[14] = chan;
                }
                else if (Array.IndexOf(CurrEventTypes, type) >= 0)
                {
                    row[4] = MainForm.GetCurrChanLabel(chan);
                    row[14] = chan;
                }
                else if (Array.IndexOf(NumberedChanTypes, type) >= 0)
                {
                    row[4] = chan.ToString();
                    row[14] = chan;
                }

                // Params hold the values in the units EventLogFile.ToASCII writes them.
                switch (type)
                {
                    // Transient params: vals[3] is the nominal in thousandths; the other three are
                    // kept unscaled.
                    case EventLogFile.EventType.EVT_HF_TRANSIENT:
                        float nomrms = vals[3] / 1000.0f;
                        row[5] = (float)vals[0];
                        row[6] = (float)vals[1];
                        row[7] = (float)vals[2];
                        row[8] = nomrms;
                        // The HF data files are opened once, at the first transient, and reused
                        // for the rest of the loop. Both are created together, so a non-null hfel
                        // implies a non-null hfeh when they are closed after the loop.
                        if (hfel == null)
                        {
                            hfeh = new HFEHDataFile(sitepath);
                            hfeh.Catalog();
                            hfeh.Open();
                            hfel = new HFELDataFile(sitepath);
                            hfel.Catalog();
                            hfel.Open();
                        }
                        // A stored shape of 0 was never computed (older logs): ToASCII recomputes it too.
                        if (shapeavg == 0)
                            EventLogFile.ComputeShape(hfel, evid, (float)vals[2], out shapeavg, out shapepeak);
                        // Shapes come either from the record or from the ComputeShape fallback,
                        // with vals[2] passed as its value.
                        row[9] = shapeavg;
                        row[10] = shapepeak;
                        // Peak percent of the nominal peak: nominal 120.0 and vals[0] 339 give 339
                        // / (120 × 1.4142) × 100 ≈ 199.8. A zero nominal gives 0.
                        row[11] = (nomrms > 0) ? vals[0] / (nomrms * (float)Math.Sqrt(2.0)) * 100.0f : 0.0f;
                        float peakval, durval, phaseangle, transen, thd;
                        // nomrms is passed by ref, but row[8] and row[11] were already filled from
                        // the stored nominal. Of the outputs, only energy and THD are kept.
                        EventLogFile.ComputePeakDuration(hfeh, hfel, evid, true, ref nomrms, out peakval, out durval, out phaseangle, out transen, out thd);
                        row[12] = transen;
                        row[13] = thd;
                        break;
                    case EventLogFile.EventType.EVT_RMS_VOLT_SAG:
                    case EventLogFile.EventType.EVT_RMS_VOLT_SURGE:
                    case EventLogFile.EventType.EVT_RMS_CURR_SURGE:
                    case EventLogFile.EventType.EVT_DCV_TRIGGER:
                    case EventLogFile.EventType.EVT_DCA_TRIGGER:
                        // For these triggers Param1 and Param3 are scaled by 1000. Peak % is
                        // Param1 over Param3, for example 96000 / 120000 × 100 = 80, and is left
                        // empty when vals[2] is 0.
                        row[5] = vals[0] / 1000.0f;
                        row[6] = (float)vals[1];
                        row[7] = vals[2] / 1000.0f;
                        if (vals[2] != 0)
                            row[11] = (float)vals[0] / vals[2] * 100.0f;
                        break;
                    case EventLogFile.EventType.EVT_RMS_NOMINAL:
                    case EventLogFile.EventType.EVT_RMSCURR_NOMINAL:
                    case EventLogFile.EventType.EVT_DCV_NOMINAL:
                    case EventLogFile.EventType.EVT_DCA_NOMINAL:
                        row[5] = vals[0] / 1000.0f;
                        break;
                    case EventLogFile.EventType.EVT_RMS_RENOMINAL:
                    case EventLogFile.EventType.EVT_RMSCURR_RENOMINAL:
                    case EventLogFile.EventType.EVT_DCV_RENOMINAL:
                    case EventLogFile.EventType.EVT_DCA_RENOMINAL:
                        row[5] = vals[0] / 1000.0f;
                        row[6] = vals[1] / 1000.0f;
                        break;
                    case EventLogFile.EventType.EVT_HF_VOLT_SENS:
                    case EventLogFile.EventType.EVT_SHAPE_SENS:
                        row[5] = (float)vals[0];
                        break;
                    case EventLogFile.EventType.EVT_DCW_SNAPSHOT:
                        row[5] = (float)vals[0];
                        row[15] = DCWSnapshotForm.Exists((uint)evid);
                        break;
                    case EventLogFile.EventType.EVT_SYNC:
                        row[5] = (float)vals[0];
                        row[6] = (float)vals[1];
                        break;
                    case EventLogFile.EventType.EVT_DEBUG:
                        for (int i = 0; i < 4; i++)
                            row[5 + i] = (float)vals[i];
                        break;
                    case EventLogFile.EventType.EVT_LINE_IMPED:
                        row[5] = vals[0] / 10000.0f;
                        for (int i = 1; i < 4; i++)
                            row[5 + i] = vals[i] / 1000.0f;
                        break;
                    case EventLogFile.EventType.EVT_START:
                        // Only values 1 and 2 rename the event; any other value keeps the plain
                        // "Start" name.
                        if (vals[0] == 1)
                            row[3] = "Start - Sync";
                        else if (vals[0] == 2)
                            row[3] = "Start - Sync Fail";
                        // DataPresent (column 15) records whether a snapshot exists for this event
                        // ID.
                        row[15] = Snapshot.Exists((uint)evid);
                        break;
                    case EventLogFile.EventType.EVT_SNAPSHOT:
                        row[15] = Snapshot.Exists((uint)evid);
                        break;
                    case EventLogFile.EventType.EVT_SWELL_SNAPSHOT:
                        row[15] = SwellSnapshot.Exists((uint)evid);
                        break;
                    case EventLogFile.EventType.EVT_POWER_UP:
                        if (vals[0] != 0)
                            row[3] = "System Power-Up - Debug";
                        break;
                    case EventLogFile.EventType.EVT_MANUAL_TRIGGER:
                        // The channel field holds the trigger state: 2 starts (on channel vals[0]), 3 ends.
                        int state = chan - 1;
                        // Any state other than 2 or 3 is shown as "Stop", and only a start fills
                        // Param1.
                        row[4] = (state == 3) ? "End" : (state == 2) ? "Start" : "Stop";
                        if (state == 2)
                            row[5] = (float)vals[0];
                        break;
                }
                rows.Add(row);
            }
            br.Close();
            s.Close();
            // The HF files are closed only if a transient opened them.
            if (hfel != null)
            {
                hfeh.Close();
                hfel.Close();
            }
            // Rows read before a cancel are still loaded, so a canceled import shows a partial
            // list.
            LoadTable(rows);
            return true;
        }

        private void LoadTable(List<object[]> rows)
        {
            // Clearing and refilling inside one BeginLoadData/EndLoadData pair holds back
            // notifications and index upkeep until all rows are in. Each object array maps onto
            // the columns by position.
            EVTTable.BeginLoadData();
            EVTTable.Clear();
            for (int i = 0; i < rows.Count; i++)
                EVTTable.Rows.Add(rows[i]);
            EVTTable.EndLoadData();
        }

        public void FillForm()
        {
            // With no events, GetStartEnd returns MinValue, and the pickers keep their current
            // values instead.
            GetStartEnd(ref m_dtStart, ref m_dtEnd);
            if (m_dtStart != DateTime.MinValue)
            {
                dtZoomStart.Value = m_dtStart;
                dtZoomEnd.Value = m_dtEnd;
            }
            // The filter is built before the view is bound, so the grid's first fill is already
            // filtered.
            UpdateDataView();
            gridEvents.DataSource = EVTDataView;
            // FormatGrid runs after binding because the grid's columns come from the bound view.
            FormatGrid();
        }

        private void FormatGrid()
        {
            // The 14 captions cover columns 0 to 13. ChanNum, DataPresent and TypeID (14 to 16)
            // fall past the end and are hidden.
            string[] captions = { "Date/Time", "Secs", "Event ID", "Event Type", "Channel", "Param 1", "Param 2", "Param 3", "Param 4",
                "Shape Avg", "Shape Peak", "Peak %", "Energy %", "THD %" };
            string[] formats = { "MMM dd, yy HH:mm:ss", ".000", "0", "", "", "0.###", "0.###", "0.###", "0.###", "0.00", "0.00", "0.0", "0.0", "0.0" };
            int[] widths = { 130, 40, 60, 140, 60, 60, 60, 60, 60, 65, 65, 55, 60, 50 };
            // With no fixed columns, grid column i is table column i, which the caption arrays
            // index directly.
            gridEvents.Cols.Fixed = 0;
            for (int i = 0; i < gridEvents.Cols.Count; i++)
            {
                gridEvents.Cols[i].AllowEditing = false;
                if (i >= captions.Length)
                {
                    gridEvents.Cols[i].Visible = false;
                    continue;
                }
                gridEvents.Cols[i].Caption = captions[i];
                gridEvents.Cols[i].Width = widths[i];
                if (formats[i] != "")
                    gridEvents.Cols[i].Format = formats[i];
            }
        }

        /// <summary>
        /// The date filter applies while enabled. Events on voltage channels switched off in the
        /// channel selection (MainForm.GetVChans) are hidden.
        /// </summary>
        private void UpdateDataView()
        {
            string rf = "";
            if (chkDateTimeFilter.Checked)
            {
                // DataView expressions take dates between # marks in month/day/year form, so the
                // invariant culture keeps the filter valid under any locale. Only whole seconds
                // are compared; TimeStampMS is not part of this test.
                rf = "(TimeStamp >= #" + m_dtStart.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "# AND TimeStamp <= #" +
                    m_dtEnd.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#)";
            }
            // Switched-off voltage channels are collected as 1-based numbers, matching ChanNum.
            // For example, flags [true, false, true, false] give "2,4".
            bool[] vchans = MainForm.Get().GetVChans();
            string chans = "";
            for (int i = 0; i < vchans.Length; i++)
            {
                if (!vchans[i])
                    chans += (chans == "" ? "" : ",") + (i + 1).ToString();
            }
            if (chans != "")
            {
                string types = "";
                for (int i = 0; i < VoltEventTypes.Length; i++)
                    types += (i == 0 ? "" : ",") + ((int)VoltEventTypes[i]).ToString();
                if (rf != "")
                    rf += " AND ";
                // A row is hidden only when it is both a voltage event type and on an unselected
                // channel. The date range and this test are joined with AND.
                rf += "NOT (TypeID IN (" + types + ") AND ChanNum IN (" + chans + "))";
            }
            EVTDataView.RowFilter = rf;
        }

        /// <summary>
        /// First and last event times of the site, MinValue/MaxValue when there are none.
        /// </summary>
        public void GetStartEnd(ref DateTime dtStart, ref DateTime dtEnd)
        {
            // Starting at the extremes makes the first row set both bounds. A table that is still
            // empty leaves dtStart at MaxValue, which triggers the swap below.
            dtStart = DateTime.MaxValue;
            dtEnd = DateTime.MinValue;
            for (int i = 0; i < EVTTable.Rows.Count; i++)
            {
                DateTime dt = Convert.ToDateTime(EVTTable.Rows[i]["TimeStamp"]);
                if (dt < dtStart) dtStart = dt;
                if (dt > dtEnd) dtEnd = dt;
            }
            if (dtStart == DateTime.MaxValue)
            {
                dtStart = DateTime.MinValue;
                dtEnd = DateTime.MaxValue;
            }
        }

        public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
        {
            // An unchanged range returns early, so neither the pickers nor the filter are touched.
            if ((m_dtStart == dtStart) && (m_dtEnd == dtEnd))
                return;
            dtZoomStart.Value = dtStart;
            dtZoomEnd.Value = dtEnd;
            // The range is stored before the checkbox is forced on, because checking it fires
            // CheckedChanged. That handler's UpdateDataView must already see the new range.
            m_dtStart = dtStart;
            m_dtEnd = dtEnd;
            // Without forcefilter and with the checkbox off, the new range is only stored and
            // shown; the view stays unfiltered.
            if (forcefilter)
                chkDateTimeFilter.Checked = true;
            UpdateDataView();
        }

        public void RefreshVChans()
        {
            UpdateDataView();
        }

        /// <summary>
        /// Shows the event log with the event selected and fromtop rows of the list above it, as
        /// WaveformSummary.GoToEventID does for its list.
        /// </summary>
        public void GoToEventID(int eventid, int fromtop)
        {
            Visible = true;
            Activate();
            // The search runs over the grid rather than the table, so it only finds events that
            // pass the current filter. Row 0 is skipped.
            for (int k = 1; k < gridEvents.Rows.Count; k++)
            {
                if (Convert.ToInt32(gridEvents.Rows[k]["EventID"]) == eventid)
                {
                    SelectRow(k, fromtop);
                    return;
                }
            }
            // A not-found event gets a message only while the date filter is on; otherwise nothing
            // happens.
            if (chkDateTimeFilter.Checked)
            {
                MessageBox.Show("This event is being filtered by your date/time\r\nfilters in the Event Log. Adjust your filters\r\nto see this event.",
                    "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Selects the listed event nearest to dt, with fromtop rows above it.
        /// </summary>
        public void GoToDateTime(DateTime dt, int fromtop)
        {
            Visible = true;
            Activate();
            int row = -1;
            double best = double.MaxValue;
            // The grid's order follows the view's sort.
            for (int k = 1; k < gridEvents.Rows.Count; k++)
            {
                DateTime t = Convert.ToDateTime(gridEvents.Rows[k]["TimeStamp"]);
                // The fractional seconds are added back so events in the same second are told
                // apart.
                t = t.AddSeconds(Convert.ToDouble(gridEvents.Rows[k]["TimeStampMS"]));
                double diff = Math.Abs(t.Subtract(dt).TotalSeconds);
                // The strict comparison keeps the first of two equally near rows.
                if (diff < best)
                {
                    best = diff;
                    row = k;
                }
            }
            // The row stays -1 when the grid has no data rows, and then nothing is selected.
            if (row > 0)
                SelectRow(row, fromtop);
        }

        private void SelectRow(int row, int fromtop)
        {
            // The top row is clamped to 1. For example, row 5 with fromtop 10 scrolls to row 1.
            int top = row - fromtop;
            if (top < 1)
                top = 1;
            gridEvents.Row = row;
            gridEvents.TopRow = top;
        }

        /// <summary>
        /// The master AC frequency in force at dt (60 Hz before the first "Master AC Freq" event).
        /// </summary>
        public static float GetACFreq(DateTime dt)
        {
            float freq = 60.0f;
            // Dates are in file order, so the scan stops at the first later change. With 50 at
            // 10:00 and 60 at 12:00, 11:00 gives 50, while 09:00 gives the 60 default.
            for (int i = 0; i < m_ACFreqDates.Count; i++)
            {
                // A change dated exactly at dt is already in force.
                if (m_ACFreqDates[i] > dt)
                    break;
                freq = m_ACFreqVals[i];
            }
            return freq;
        }

        /// <summary>
        /// Polled by the data monitor thread: true when the loaded event log has been written
        /// since it was loaded. Nothing is reported while a sync rewrites the files.
        /// </summary>
        public bool LogFileUpdated()
        {
            // The volatile name is read once into a local, so the existence check and the time
            // read use the same file even if Import changes it meanwhile.
            string file = m_LoadedFile;
            if (MainForm.m_Syncing || SitePanel.GetSitePath() == "" || file == "" || !File.Exists(file))
                return false;
            // Any difference counts, so an older write time also reports an update.
            return File.GetLastWriteTime(file) != m_LastLoadedDT;
        }

        public void UpdateLastLoadedDateTime()
        {
            // This resets the baseline to the file's current write time, so LogFileUpdated returns
            // false until the file is written again.
            if (m_LoadedFile != "" && File.Exists(m_LoadedFile))
                m_LastLoadedDT = File.GetLastWriteTime(m_LoadedFile);
        }

        private void DrawForm()
        {
            // Each control is placed once per paint: moving one twice would repaint without end.
            Rectangle r = this.DisplayRectangle;
            // Positions start from DisplayRectangle, which moves with scrolling, while the
            // available size comes from ClientRectangle. For example, a client of 800×600 with a
            // 20-pixel label and a 70-pixel group gives a grid of 776 by 600−36−70−24 = 470.
            Rectangle cr = this.ClientRectangle;
            int height = cr.Height - (label1.Height + 16) - grpZoomSettings.Height - 24;
            // Below the 300 by 400 minimum, the grid keeps its size and reaches past the client
            // area rather than shrinking.
            if (height < 300)
                height = 300;
            int width = cr.Width - 24;
            if (width < 400)
                width = 400;
            // The heading is centred over the grid's width, and the zoom group is centred under
            // the grid.
            label1.Location = new Point(r.Left + 12 + (width - label1.Width) / 2, r.Top + 8);
            gridEvents.Location = new Point(r.Left + 12, r.Top + 8 + label1.Height + 8);
            gridEvents.Size = new Size(width, height);
            grpZoomSettings.Location = new Point(gridEvents.Location.X + (gridEvents.Width - grpZoomSettings.Width) / 2,
                gridEvents.Location.Y + gridEvents.Height + 8);
        }

        private void EventLog_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void EventLog_Resize(object sender, EventArgs e)
        {
            // Resizing only invalidates; layout happens in DrawForm on the resulting paint.
            Invalidate(true);
        }

        private void EventLog_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling moves DisplayRectangle, so the controls are laid out again on the next
            // paint.
            Invalidate(true);
        }

        private void chkDateTimeFilter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDataView();
        }

        private void butSetZoom_Click(object sender, EventArgs e)
        {
            // Equal start and end pass this check; only a start after the end is refused.
            if (dtZoomStart.Value > dtZoomEnd.Value)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            SetStartEndDateTime(dtZoomStart.Value, dtZoomEnd.Value, false);
        }

        private void butSetAll_Click(object sender, EventArgs e)
        {
            if (dtZoomStart.Value > dtZoomEnd.Value)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            // Unlike Set, this hands the range to MainForm.ZoomSetAll, which takes it for all
            // views; this form's range is not set here.
            MainForm.Get().ZoomSetAll(dtZoomStart.Value, dtZoomEnd.Value);
        }
    }
}
