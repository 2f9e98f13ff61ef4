/*
 * Loads per-channel power logs from the current site folder into one shared DataTable and charts
 * them as apparent power with power factor, reactive power, or summed total power. ImportData
 * reads PowerC1 to PowerC4 in ASCII or binary form and fills gaps with float.MaxValue placeholder
 * rows. FillForm then builds the day list, and most UI changes end in FillChart, which filters
 * PowerDataView to the active time window and rebuilds the chart series. Zoom windows are kept as
 * a back/forward history in ZoomList. Static helpers compute phasors, symmetrical components, RMS
 * and power values from sample arrays.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.IO;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public class Power : System.Windows.Forms.Form
    {
        /// <summary>
        /// One entry of the zoom history, holding a start and an end time. Slot 0 holds
        /// DateTime.MinValue and DateTime.MaxValue, which the chart fills read as no zoom.
        /// </summary>
        private class ZoomLoc
        {
            public DateTime start, end;
        }

        // This structure is used for calculating symmetrical components.  Used with the function ComputeSymmCompPos(),
        // as well as the two similarly named functions.
        public class SymVector
        {
            /// <summary>
            /// ComputePhasor stores here the bin-1 magnitude divided by half the sample count and
            /// by √2.
            /// </summary>
            public float mag;
            /// <summary>
            /// Angle in radians, as passed to Math.Cos and Math.Sin and returned by Math.Atan2 in
            /// the symmetrical component functions.
            /// </summary>
            public float angle;
        }

        /// <summary>
        /// Earliest and latest log times of channel 1, written by reference through the
        /// RMSVolts.GetStartEnd helpers; NewSite sets them to MaxValue and MinValue. They bound the
        /// 'Full Range' window and the day list.
        /// </summary>
        private DateTime StartDate;
        private DateTime EndDate;
        /// <summary>
        /// Holds every imported row for all four channels: one row per log entry per channel, plus
        /// placeholder rows whose values are float.MaxValue where intervals are missing.
        /// </summary>
        private DataTable PowerTable;
        /// <summary>
        /// The single view used by every chart fill and by the export. Each caller resets Sort and
        /// RowFilter before reading, so no filter carries over between calls.
        /// </summary>
        private DataView PowerDataView;
        /// <summary>
        /// Per-mode channel choice for L1-L3. After SetChan the apparent flags have exactly one
        /// true value, while the reactive flags allow any combination and only flagged channels are
        /// drawn.
        /// </summary>
        bool[] ApparentChans = new bool[3];
        bool[] ReactiveChans = new bool[3];
        /// <summary>
        /// Zero-based index of the channel shown in the apparent chart; FillChartTable passes
        /// SelectedChan + 1 as the Channel column value.
        /// </summary>
        private int SelectedChan;
        /// <summary>
        /// Chart mode: 0 apparent/PF, 1 reactive, 2 total. Set by the radio button handlers and
        /// read by FillChartTable, SetChan, StoreScale, EnableChannelButtons and the tooltip.
        /// </summary>
        private int SelectedChart;
        /// <summary>
        /// Vertical scale settings kept per chart mode, saved by StoreScale and put back into
        /// chkAutoScale, edMin and edMax when the mode changes. Empty text means no manual limit,
        /// which the fills treat as automatic scaling.
        /// </summary>
        private bool m_AppAutoScale = true;
        private string m_AppScaleMin = "";
        private string m_AppScaleMax = "";
        private bool m_ReactAutoScale = true;
        private string m_ReactScaleMin = "";
        private string m_ReactScaleMax = "";
        private bool m_TotalAutoScale = true;
        private string m_TotalScaleMin = "";
        private string m_TotalScaleMax = "";

        /// <summary>
        /// Header strings from a binary log, overwritten by each ReadBinaryHeader call, so they
        /// reflect the last binary file read.
        /// </summary>
        protected string m_EPAID;
        protected string m_SiteID;
        protected string m_EPAVersion;
        protected string m_Model;

        /// <summary>
        /// Peaks collected during import to size the Y axes: the apparent peak comes from KVAMax
        /// and the reactive peak from KVARAvg, with the SP fields holding channel 4 only.
        /// Placeholder rows never feed them. MaxTotalPower is recomputed on each total chart fill.
        /// </summary>
        private float MaxApparentVal = 0;
        private float MaxSPApparentVal = 0;
        private float MaxReactVal = 0;
        private float MaxSPReactVal = 0;
        private float MaxTotalPower = 0;

        /// <summary>
        /// Set while code changes the channel boxes or scale controls, so their change handlers
        /// return instead of storing settings or redrawing once per control.
        /// </summary>
        private bool ChartChange = false;
        /// <summary>
        /// True between MouseDown and MouseUp on the chart; PaintPlotArea draws the drag rectangle
        /// only while it is set.
        /// </summary>
        private bool m_ZoomActive = false;
        /// <summary>
        /// Cleared by ImportData when any channel file exists and reported by NoData; NewSite sets
        /// it again.
        /// </summary>
        private bool m_NoData = true;
        /// <summary>
        /// Pixel x-positions of the two drag edges, each clamped to the plot area.
        /// </summary>
        private int m_ZoomStartX, m_ZoomEndX;
        /// <summary>
        /// Active zoom window. A start equal to DateTime.MinValue means no zoom, and the fills then
        /// take the window from the list box selection.
        /// </summary>
        private DateTime m_ZoomStart = DateTime.MinValue;
        /// <summary>
        /// Time under the mouse at MouseDown, used as one end of a dragged zoom window.
        /// </summary>
        private DateTime m_ZoomStartt = DateTime.MinValue;
        private DateTime m_ZoomEnd = DateTime.MaxValue;
        /// <summary>
        /// Zoom history with ZoomIdx as the current position; ZoomSet keeps slot 0 as the unzoomed
        /// state and removes forward entries when a new zoom is set.
        /// </summary>
        private System.Collections.Generic.List<ZoomLoc> ZoomList = new System.Collections.Generic.List<ZoomLoc>();
        private int ZoomIdx = 0;
        /// <summary>
        /// True when a channel 4 file exists; FillForm enables the single-phase check box from it.
        /// </summary>
        private bool m_SinglePhaseImported;
        /// <summary>
        /// A data entry is a 4-byte time stamp plus 12 four-byte floats (4 + 48 = 52); an interval
        /// marker is the 0xffffffff word, an Int32 interval and 44 skipped bytes, also 52.
        /// </summary>
        private const int LOG_ENTRY_SIZE = 52;	// number of bytes per log entry

        private Label label2;
        private ListBox listBox1;
        private Label label1;
        private GroupBox groupBox1;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private RadioButton butApparent;
        private RadioButton butReactive;
        private RadioButton butTotal;
        private GroupBox groupBox2;
        private CheckBox chkChanL1;
        private CheckBox chkChanL3;
        private CheckBox chkChanL2;
        private CheckBox chkSinglePhase;
        private Button butExport;
        private Button butResetZoom;
        private Button butZoomForward;
        private Button butZoomBack;
        private GroupBox grpScaling;
        private TextBox edMax;
        private Label labMax;
        private TextBox edMin;
        private Label labMin;
        private CheckBox chkAutoScale;
        private CalreRen.PictureButton butCapture;
        private Panel panel1;
        private Label labChannel;
        private Label labDate;
        private GroupBox grpZoomSettings;
        private Button butSetAll;
        private Button butSetZoom;
        private Label labZoomEnd;
        private Label labZoomStart;
        private DateTimePicker dtZoomEnd;
        private DateTimePicker dtZoomStart;

		/// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared colour order, index 0 red, 1 blue, 2 black, used for min/max/avg, for L1/L2/L3,
        /// and for TotalKVA/TotalKW.
        /// </summary>
        private Color[] SeriesColorTable = { Color.Red, Color.Blue, Color.Black };
        private String[] SeriesLabel = { "Min", "Max", "Avg" };
        private String[] TotalPowerSeriesLabel = { "TotalKVA", "TotalKW" };

        /// <summary>
        /// Controls are created first, then the table and its view, so PowerTable exists before any
        /// import or chart handler runs.
        /// </summary>
        public Power()
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            CreatePowerTable();
        }
        
        
        /// <summary>
        /// Builds the 14-column schema: time stamp, channel number (1-3 shown as L1-L3, 4 for the
        /// single-phase file), and min/max/avg for KVA, KW, KVAR and PF. The imports store KVA, KW
        /// and KVAR divided by 1000 and PF as read, leaving the PF columns DBNull when the average
        /// PF was 0.4 or less. The table is handed to MainForm.AddDataTable and wrapped in
        /// PowerDataView.
        /// </summary>
        private void CreatePowerTable()
        {
            PowerTable = new DataTable("PowerTable");
            DataColumn column;

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.DateTime");
            column.ColumnName = "TimeStamp";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "Channel";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KVAMin";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KVAMax";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KVAAvg";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KWMin";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KWMax";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KWAvg";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KVARMin";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KVARMax";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "KVARAvg";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "PFMin";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "PFMax";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Single");
            column.ColumnName = "PFAvg";
            column.ReadOnly = false;
            column.Unique = false;
            PowerTable.Columns.Add(column);

            MainForm.AddDataTable(PowerTable);

            PowerDataView = new DataView(PowerTable);        
        }

        // read the file header in logver 35 format
        private int ReadBinaryHeader(BinaryReader br)
        {
            // Reads four fixed 20-byte text fields, 80 bytes in all, each converted by
            // Utils.ByteArrayToString, leaving the reader at the first record. Returns -1 on a
            // short read or IOException and 0 otherwise; callers close the streams and show an
            // error on -1.
            byte[] buffer = new byte[20];

            try
            {
                buffer = br.ReadBytes(20);
                if (buffer.Length < 20)
                    return -1;

                m_EPAID = Utils.ByteArrayToString(buffer);

                buffer = br.ReadBytes(20);
                if (buffer.Length < 20)
                    return -1;

                m_SiteID = Utils.ByteArrayToString(buffer);

                buffer = br.ReadBytes(20);
                if (buffer.Length < 20)
                    return -1;

                m_EPAVersion = Utils.ByteArrayToString(buffer);

                buffer = br.ReadBytes(20);
                if (buffer.Length < 20)
                    return -1;

                m_Model = Utils.ByteArrayToString(buffer);
            }
            catch (IOException err)
            {
                Console.WriteLine(err);
                return -1;
            }
            return 0;
        }

        // read log file trigger settings to determine file interval
        private int GetLogIntervalBinary(String fname)
        {
            // Opens the file apart from the import, skips the 80-byte header and lets
            // RMSVolts.GetLogIntervalBinary find the interval using this file's 52-byte entry
            // size. Returns -1 when the file cannot be opened or its header is short.
            Stream fileStrm = null;
            BinaryReader br = null;
            try
            {
                fileStrm = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fileStrm == null)
                    return -1;

                br = new BinaryReader(fileStrm);
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
                if (br != null)
                {
                    br.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                fileStrm.Close();
                MessageBox.Show("Error reading file: "+fname);
                return -1;
            }

            // The reader stands just past the header when the interval search starts; both streams
            // are closed before returning.
            int LogInterval = RMSVolts.GetLogIntervalBinary(br, LOG_ENTRY_SIZE);
            br.Close();
            fileStrm.Close();

            return LogInterval;
        }

        private int GetLogIntervalASCII(String fname)
        {
            // Returns 0 when the file cannot be read, because LogInterval keeps its initial value
            // after an IOException.
            int LogInterval = 0;
            StreamReader sr = null;
            try
            {
                sr = new System.IO.StreamReader(fname);
                LogInterval = RMSVolts.GetLogIntervalASCII(sr);
            }
            catch (IOException err)
            {
                Console.WriteLine(err);
                MessageBox.Show("File I/O Exception: " + err.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }

            return LogInterval;
        }

        public bool ImportBinary(String fname, int chnum, DateTime dtStart, DateTime dtEnd)
        {
            Stream fileStrm = null;
            BinaryReader br = null;
            // The interval comes from a separate pass over the file; interval markers met during
            // the import below replace it as they are reached.
            int logInterval = GetLogIntervalBinary(fname);

            try
            {
                fileStrm = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fileStrm == null)
                    return false;

                br = new BinaryReader(fileStrm);
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
                if (br != null)
                {
                    br.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                fileStrm.Close();
                MessageBox.Show("Error reading file: " + fname);
                return false;
            }

            bool eof = false;
            DateTime fileDate;
            uint uval = 0;
            fileDate = new DateTime();
            DateTime lastFileDate = DateTime.MinValue;

            // search for first good log entry
            try
            {
                // Skips any leading interval markers, taking the interval from each, until a time
                // stamp word is read. The stamp is converted by Utils.Time_T2DateTime after
                // MainForm.m_TimeOffsetSecs is added. A file with no entry after the header sets
                // eof here and adds nothing.
                do
                {
                    uval = br.ReadUInt32();
                    if (uval == 0xffffffff)
                    {
                        logInterval = br.ReadInt32();
                        br.ReadBytes(44);
                    }
                } while (uval == 0xffffffff);
                fileDate = Utils.Time_T2DateTime(uval + (uint)MainForm.m_TimeOffsetSecs);
                lastFileDate = fileDate;
            }
            catch (EndOfStreamException)
            {
                eof = true;
            }
            // True when the previous pass produced a placeholder; used below so a run of missing
            // intervals yields one placeholder row rather than one per interval.
            bool firstInvalid = false;

            // Walks an expected-time cursor (lastFileDate) in logInterval steps beside the real
            // entry times. An entry less than one interval past the cursor is read and stored at
            // its own time; otherwise a placeholder at the cursor time is produced. With a 60 s
            // interval and entries at 0, 60 and 300 s: 0 and 60 are read, the cursor reaches 120,
            // a placeholder is added at 120, those at 180 and 240 are suppressed, and 300 is read.
            // Cancelling the status dialog stops the loop.
            while (!eof && !MainForm.Get().StatusDialog.Canceled())
            {
                TimeSpan tsDiff = new TimeSpan(0);
                DateTime time = lastFileDate;
                // float.MaxValue in every field is the placeholder value, kept when no entry is
                // read in this pass.
                float kvaMin = float.MaxValue;
                float kvaMax = float.MaxValue;
                float kvaAvg = float.MaxValue;
                float kwMin = float.MaxValue;
                float kwMax = float.MaxValue;
                float kwAvg = float.MaxValue;
                float kvarMin = float.MaxValue;
                float kvarMax = float.MaxValue;
                float kvarAvg = float.MaxValue;
                float pfMin = float.MaxValue;
                float pfMax = float.MaxValue;
                float pfAvg = float.MaxValue;

                try
                {
                    tsDiff = fileDate.Subtract(lastFileDate);
                    // A negative difference, an entry earlier than the cursor, also takes this
                    // branch, so such entries are still read.
                    if (tsDiff.TotalSeconds < logInterval)
                    {
                        time = fileDate;

                        // KVA, KW and KVAR are divided by 1000 as they are read, so a stored
                        // 1500.0 becomes 1.5; the three PF values below are stored as read.
                        kvaMin = br.ReadSingle() / 1000.0f;
                        kvaMax = br.ReadSingle() / 1000.0f;
                        // Peaks are split by channel: 1-3 feed MaxApparentVal and MaxReactVal,
                        // channel 4 feeds the SP fields. The apparent peak is taken from the
                        // maximum, the reactive peak from the average.
                        if (kvaMax > MaxApparentVal && chnum < 4)
                            MaxApparentVal = kvaMax;
                        else if (kvaMax > MaxSPApparentVal && chnum == 4)
                            MaxSPApparentVal = kvaMax;
                        kvaAvg = br.ReadSingle() / 1000.0f;
                        kwMin = br.ReadSingle() / 1000.0f;
                        kwMax = br.ReadSingle() / 1000.0f;
                        kwAvg = br.ReadSingle() / 1000.0f;
                        kvarMin = br.ReadSingle() / 1000.0f;
                        kvarMax = br.ReadSingle() / 1000.0f;
                        kvarAvg = br.ReadSingle() / 1000.0f;
                        if (kvarAvg > MaxReactVal && chnum < 4)
                            MaxReactVal = kvarAvg;
                        else if (kvarAvg > MaxSPReactVal && chnum == 4)
                            MaxSPReactVal = kvarAvg;

                        pfMin = br.ReadSingle();
                        pfMax = br.ReadSingle();
                        pfAvg = br.ReadSingle();

                        // go to next log file entry
                        do
                        {
                            // Reads ahead to the next entry's time stamp so the next pass can
                            // compare it with the cursor, consuming and applying any interval
                            // markers in between. Reaching the end of the stream here still lets
                            // the entry just read be stored.
                            uval = br.ReadUInt32();
                            if (uval == 0xffffffff)
                            {
                                logInterval = br.ReadInt32();
                                br.ReadBytes(44);
                            }
                        } while (uval == 0xffffffff);
                        fileDate = Utils.Time_T2DateTime(uval + (uint)MainForm.m_TimeOffsetSecs);
                    }
                }
                catch (EndOfStreamException)
                {
                    eof = true;

                }
                // A row is added when it holds real values, or when it is the first placeholder
                // after real data, and its time lies in [dtStart, dtEnd). ImportData passes
                // MinValue and MaxValue, so every such row passes the time test.
                if ((!firstInvalid || kvaMin != float.MaxValue) && time >= dtStart && time < dtEnd)
                {
                    DataRow NewRow = PowerTable.NewRow();

                    NewRow["TimeStamp"] = time;
                    NewRow["Channel"] = chnum;
                    NewRow["KVAMin"] = kvaMin;
                    NewRow["KVAMax"] = kvaMax;
                    NewRow["KVAAvg"] = kvaAvg;
                    NewRow["KWMin"] = kwMin;
                    NewRow["KWMax"] = kwMax;
                    NewRow["KWAvg"] = kwAvg;
                    NewRow["KVARMin"] = kvarMin;
                    NewRow["KVARMax"] = kvarMax;
                    NewRow["KVARAvg"] = kvarAvg;
                    // PF columns are filled only when the average PF exceeds 0.4, otherwise they
                    // stay DBNull. Placeholder rows pass this test because their PF is
                    // float.MaxValue.
                    if (pfAvg > 0.4f)
                    {
                        NewRow["PFMin"] = pfMin;
                        NewRow["PFMax"] = pfMax;
                        NewRow["PFAvg"] = pfAvg;
                    }
                    PowerTable.Rows.Add(NewRow);
                }
                firstInvalid = (kvaMin == float.MaxValue);
                // The cursor advances one interval unless the entry was earlier than it; an early
                // entry is read without moving the cursor, so the next entry is measured from the
                // same expected time.
                if (tsDiff.TotalSeconds >= 0)
                {
                    lastFileDate = lastFileDate.AddSeconds(logInterval);
                }
            }
            br.Close();
            fileStrm.Close();

            return true;
        }

        public bool ImportASCII(String fname, int chnum, DateTime dtStart, DateTime dtEnd)
        {
            // Interval from a first pass through RMSVolts.GetLogIntervalASCII; ',,LogInterval:'
            // lines met during the import override it.
            int logInterval = GetLogIntervalASCII(fname);
            StreamReader sr = null;
            try
            {
                sr = new System.IO.StreamReader(fname);
                // Skips blank and comma-led lines, applying any ',,LogInterval:' value, until the
                // first line with a tab after position 0; its leading field seeds the cursor
                // lastDate. A file with no such line leaves strRead null and nothing is imported.
                string strRead = sr.ReadLine();

                DateTime lastDate = DateTime.MinValue;
                while (strRead != null)
                {
                    strRead = strRead.Trim();
                    if (strRead != "")
                    {
                        if (strRead[0] == ',') //It's a log interval
                        {
                            if (strRead.StartsWith(",,LogInterval:"))
                                logInterval = Convert.ToInt32(strRead.Substring(strRead.IndexOf(':') + 1));
                        }
                        else
                        {
                            int n = strRead.IndexOf('\t');
                            if (n > 0)
                            {
                                lastDate = Convert.ToDateTime(strRead.Substring(0, n));
                                break;
                            }
                        }
                    }
                    strRead = sr.ReadLine();
                }
                bool eof = (strRead == null);
                bool firstInvalid = false;

                // Same cursor scheme as ImportBinary, except that parsed rows are stamped with the
                // cursor time lastDate rather than the line's own time. With a 60 s interval and
                // lines at 0, 61 and 125 s, each line is less than one interval past the cursor,
                // so the rows are stored at 0, 60 and 120.
                while (!eof && !MainForm.Get().StatusDialog.Canceled())
                {
                    DateTime time = lastDate;
                    float kvaMin = float.MaxValue;
                    float kvaMax = float.MaxValue;
                    float kvaAvg = float.MaxValue;
                    float kwMin = float.MaxValue;
                    float kwMax = float.MaxValue;
                    float kwAvg = float.MaxValue;
                    float kvarMin = float.MaxValue;
                    float kvarMax = float.MaxValue;
                    float kvarAvg = float.MaxValue;
                    float pfMin = float.MaxValue;
                    float pfMax = float.MaxValue;
                    float pfAvg = float.MaxValue;
                    int n = 0;

                    // n starts at 0, so the first field runs from the start of the line to the
                    // first tab.
                    int p2 = strRead.IndexOf('\t');
                    // Convert.ToDateTime and Convert.ToSingle parse with the current culture, so
                    // dates and decimals in the file must match the machine's regional settings. A
                    // malformed field throws FormatException, which ends this file's import with a
                    // message, keeping the rows added so far.
                    DateTime rtime = Convert.ToDateTime(strRead.Substring(n, p2));

                    // Gap test against the cursor. A line that is not yet due stays in strRead and
                    // is compared again on the next pass while placeholders are produced.
                    TimeSpan tsDiff = rtime.Subtract(lastDate);
                    if (tsDiff.TotalSeconds < logInterval)
                    {
                        // Fields are walked tab by tab in file order: time, then KVA, KW, KVAR and
                        // PF, each as min, max and avg. KVA, KW and KVAR are divided by 1000, PF
                        // is kept as read.
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kvaMin = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kvaMax = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kvaAvg = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kwMin = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kwMax = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        if (kvaMax > MaxApparentVal && chnum < 4)
                            MaxApparentVal = kvaMax;
                        else if (kvaMax > MaxSPApparentVal && chnum == 4)
                            MaxSPApparentVal = kvaMax;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kwAvg = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kvarMin = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kvarMax = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        kvarAvg = Convert.ToSingle(strRead.Substring(n, p2 - n)) / 1000.0f;
                        if (kvarAvg > MaxReactVal && chnum < 4)
                            MaxReactVal = kvarAvg;
                        else if (kvarAvg > MaxSPReactVal && chnum == 4)
                            MaxSPReactVal = kvarAvg;
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        pfMin = Convert.ToSingle(strRead.Substring(n, p2 - n));
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        pfMax = Convert.ToSingle(strRead.Substring(n, p2 - n));
                        n = p2 + 1;
                        p2 = strRead.IndexOf('\t', n);
                        // The last field may end the line without a trailing tab, so a missing tab
                        // means the field runs to the end of the line.
                        if (p2 < 0)
                            p2 = strRead.Length;
                        pfAvg = Convert.ToSingle(strRead.Substring(n, p2 - n));

                        // Reads ahead to the next data line, applying interval lines on the way.
                        // At end of file strRead becomes null; the current row is still stored,
                        // and the loop ends below.
                        do
                        {
                            strRead = sr.ReadLine();

                            if (strRead == null)
                                break;

                            strRead = strRead.Trim();
                            if (strRead != "")
                            {
                                if (strRead[0] == ',') //It's a log interval
                                {
                                    if (strRead.StartsWith(",,LogInterval:"))
                                        logInterval = Convert.ToInt32(strRead.Substring(strRead.IndexOf(':') + 1));
                                }
                                else if (strRead.IndexOf('\t') > 0)
                                    break;
                            }
                        } while (true);
                    }
                    // Same admission rule as ImportBinary: real rows and the first placeholder of
                    // a run, within [dtStart, dtEnd), with PF kept only when its average exceeds
                    // 0.4.
                    if ((!firstInvalid || kvaMin != float.MaxValue) && time >= dtStart && time < dtEnd)
                    {
                        DataRow NewRow = PowerTable.NewRow();

                        NewRow["TimeStamp"] = time;
                        NewRow["Channel"] = chnum;
                        NewRow["KVAMin"] = kvaMin;
                        NewRow["KVAMax"] = kvaMax;
                        NewRow["KVAAvg"] = kvaAvg;
                        NewRow["KWMin"] = kwMin;
                        NewRow["KWMax"] = kwMax;
                        NewRow["KWAvg"] = kwAvg;
                        NewRow["KVARMin"] = kvarMin;
                        NewRow["KVARMax"] = kvarMax;
                        NewRow["KVARAvg"] = kvarAvg;
                        if (pfAvg > 0.4f)
                        {
                            NewRow["PFMin"] = pfMin;
                            NewRow["PFMax"] = pfMax;
                            NewRow["PFAvg"] = pfAvg;
                        }
                        PowerTable.Rows.Add(NewRow);
                    }
                    firstInvalid = (kvaMin == float.MaxValue);
                    // The cursor advances one interval per pass unless the line's time was earlier
                    // than it.
                    if (tsDiff.TotalSeconds >= 0)
                        lastDate = lastDate.AddSeconds(logInterval);
                    if (strRead == null)
                        eof = true;
                }
            }
            catch (IOException err)
            {
                // I/O, format and range errors end this file's import with a message; rows already
                // added stay in the table and the method still returns true.
                Console.WriteLine(err);
                MessageBox.Show("File I/O Exception: " + err.Message);
            }
            catch (FormatException err)
            {
                Console.WriteLine(err);
                MessageBox.Show("Error reading file: " + fname + "\n\n" + err.Message);
            }
            catch (ArgumentOutOfRangeException err)
            {
                Console.WriteLine(err);
                MessageBox.Show("Error reading file: " + fname + "\n\n" + err.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            return true;
        }

        private bool TestForSinglePhase()
        {
            // Single-phase data counts as present when a channel 4 file exists in either ASCII
            // (.Log) or binary (.lgd) form.
            if (File.Exists(SitePanel.GetSitePath() + "\\PowerC4.Log"))
                return true;
            if (File.Exists(SitePanel.GetSitePath() + "\\PowerC4.lgd"))
                return true;
            return false;
        }

        public bool NoData()
        {
            // True until ImportData finds at least one channel file.
            return m_NoData;
        }

        public bool Import()
        {
            // The result of ImportData is not inspected; this wrapper returns true in every case.
            ImportData();
            return true;
        }

        public bool ImportData()
        {
            // Clears the table so a re-import replaces earlier rows instead of adding to them.
            // Import results are not checked, so m_NoData only reports whether any channel file
            // was found.
            MaxReactVal = 0;
            MaxApparentVal = 0;
            m_SinglePhaseImported = TestForSinglePhase();
            DateTime dtStart = DateTime.MinValue;
            DateTime dtEnd = DateTime.MaxValue;
            PowerTable.Clear();
            string sitePath = SitePanel.GetSitePath();
            m_NoData = true;
            // For each channel 1-4 the ASCII .Log file is read when it exists and the binary .lgd
            // only otherwise; a channel with neither is skipped. The loop counter becomes the
            // Channel column value, so 4 marks the single-phase file.
            for (int chan = 1; chan <= 4; ++chan)
            {
                string fname = sitePath + "\\PowerC" + chan.ToString() + ".Log";
                if (File.Exists(fname))
                {
                    m_NoData = false;
                    ImportASCII(fname, chan, dtStart, dtEnd);
                }
                else
                {
                    fname = sitePath + "\\PowerC" + chan.ToString() + ".lgd";
                    if (File.Exists(fname))
                    {
                        m_NoData = false;
                        ImportBinary(fname, chan, dtStart, dtEnd);
                    }
                }
            }
            return true;
        }

        private bool GetStartEndBinary(String fname)
        {
            // Opens channel 1's binary file, skips the header and lets RMSVolts.GetStartEndBinary
            // write StartDate and EndDate by reference, using the 52-byte entry size. Returns
            // false on an open or header failure.
            Stream fileStrm = null;
            BinaryReader br = null;
            try
            {
                fileStrm = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fileStrm == null)
                    return false;

                br = new BinaryReader(fileStrm);
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
                if (br != null)
                {
                    br.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                fileStrm.Close();
                MessageBox.Show("Error reading file: " + fname);
                return false;
            }

            bool result = RMSVolts.GetStartEndBinary(br, LOG_ENTRY_SIZE, ref StartDate, ref EndDate);
            br.Close();
            fileStrm.Close();

            return result;
        }

        private bool GetStartEndASCII(String fname)
        {
            // ASCII form: RMSVolts.GetStartEndASCII writes StartDate and EndDate by reference. An
            // IOException shows a message and returns false, and the reader is closed in the
            // finally block.
            StreamReader sr = null;
            try
            {
                sr = new System.IO.StreamReader(fname);
                return RMSVolts.GetStartEndASCII(sr, ref StartDate, ref EndDate);
            }
            catch (IOException err)
            {
                Console.WriteLine(err);
                MessageBox.Show("File I/O Exception: " + err.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            return false;
        }

        private bool GetStartEnd()
        {
            // The date range comes from channel 1 alone, with the binary file checked before the
            // ASCII one. Without any channel 1 file it returns false and FillDateListBox leaves
            // the list unchanged.
            int chan = 1;
            string fname = SitePanel.GetSitePath() + "\\POWERC" + chan.ToString() + ".lgd";
            if (File.Exists(fname))
                return GetStartEndBinary(fname);

            fname = SitePanel.GetSitePath() + "\\POWERC" + chan.ToString() + ".log";
            if (File.Exists(fname))
                return GetStartEndASCII(fname);

            return false;
        }

        public void NewSite()
        {
            // Resets the form for a new site: clears chart data and the day list, sets
            // SelectedChart to the apparent mode and restores default channel choices (apparent L1
            // only, reactive all three). ChartChange is held while L1-L3 are set so their handlers
            // do not redraw. StartDate and EndDate are inverted, and ZoomSet(0, …) rewrites slot 0
            // as unzoomed and discards the rest of the history.
            m_NoData = true;
            c1Chart1.DataSource = null;
            listBox1.Items.Clear();
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
            SelectedChart = 0;

            ChartChange = true;
            ApparentChans[0] = true;
            ApparentChans[1] = false;
            ApparentChans[2] = false;
            chkChanL1.Checked = ApparentChans[0];
            chkChanL2.Checked = ApparentChans[1];
            chkChanL3.Checked = ApparentChans[2];
            ChartChange = false;

            ReactiveChans[0] = true;
            ReactiveChans[1] = true;
            ReactiveChans[2] = true;

            EndDate = DateTime.MinValue;
            StartDate = DateTime.MaxValue;
            m_ZoomStart = DateTime.MinValue;
            m_ZoomEnd = DateTime.MaxValue;
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
        }

        private void DrawForm()
        {
            // Lays out the form on every paint. The chart panel takes the client area left after
            // the bottom scaling row and the zoom buttons, but never less than the stacked height
            // of the right-hand column or 400 pixels wide. With the designer sizes (client
            // 734×542, scaling box 69 high) the height is 542 − 69 − 24 = 449, under the column's
            // 472, so 472 is used; the width is 734 − (17 + 73 + 17) − 36 = 591.
            Rectangle dispRect = this.DisplayRectangle;
            Rectangle clientRect = this.ClientRectangle;

            int panelHeight = clientRect.Height - grpScaling.Height - 24;
            int panelWidth = clientRect.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36;
            int minHeight = groupBox1.Height + 8 + label2.Height + 2 + listBox1.Height + 8 + groupBox2.Height + 8 +
                            chkSinglePhase.Height + 8 + butExport.Height + 8 + butResetZoom.Height + 8;
            if (panelHeight < minHeight)
                panelHeight = minHeight;
            if (panelWidth < 400)
                panelWidth = 400;

            panel1.Location = new Point(dispRect.X + 12, dispRect.Top + 8);
            panel1.Size = new Size(panelWidth, panelHeight);

            // Title, date and channel labels are centred and stacked at the top of the panel, and
            // the chart fills the rest; its chart area leaves room for the legend underneath.
            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);
            labChannel.Location = new Point((panel1.Width - labChannel.Width) / 2, labDate.Location.Y + labDate.Height + 2);

            c1Chart1.Location = new Point(0, labChannel.Location.Y + labChannel.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);
            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new Point(0, 0);
            c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2,
                                                 c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);

            // The right-hand column starts 12 pixels right of the panel and stacks its controls
            // with 8-pixel gaps; the three zoom buttons sit side by side.
            groupBox1.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
            label2.Location = new Point(groupBox1.Location.X, groupBox1.Location.Y + groupBox1.Height + 8);
            listBox1.Location = new Point(groupBox1.Location.X, label2.Location.Y + label2.Height + 2);
            groupBox2.Location = new Point(groupBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
            chkSinglePhase.Location = new Point(groupBox1.Location.X, groupBox2.Location.Y + groupBox2.Height + 8);
            butZoomBack.Location = new Point(groupBox1.Location.X, chkSinglePhase.Location.Y + chkSinglePhase.Height + 8);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
            butCapture.Location = new Point(groupBox1.Location.X + (groupBox1.Width - butCapture.Width) / 2,
                                            butResetZoom.Location.Y + butResetZoom.Height + 8);

            // The scaling and zoom boxes sit below the panel, shifted right by half their combined
            // width; with designer widths that is (145 + 209 + 12) / 2 = 183 pixels.
            int bottomWidth = grpScaling.Width + grpZoomSettings.Width + 12;
            grpScaling.Location = new Point(panel1.Location.X + bottomWidth / 2, panel1.Location.Y + panel1.Height + 8);
            grpZoomSettings.Location = new Point(grpScaling.Location.X + grpScaling.Width + 12, grpScaling.Location.Y);
        }

        private void FillApparentPowerChartTable(int chan)
        {
            // Sorting by time keeps the points in plotting order for the arrays built below.
            PowerDataView.Sort = "TimeStamp ASC";
            DateTime dtStart = m_ZoomStart;
            DateTime dtEnd = m_ZoomEnd;

            // Window rule shared by all three fills: the active zoom if any; otherwise StartDate
            // to EndDate for 'Full Range', or midnight to the next midnight of the selected day.
            if (dtStart == DateTime.MinValue)
            {
                if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
                {
                    dtStart = StartDate;
                    dtEnd = EndDate;
                }
                else
                {
                    dtStart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                    dtEnd = Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1);
                }
            }

            // Dates are written in invariant culture inside # delimiters so the filter parses them
            // on any regional setting; both ends of the window are included.
            PowerDataView.RowFilter = "Channel = " + chan.ToString() + " AND TimeStamp >= #" + dtStart.ToString(CultureInfo.InvariantCulture) +
                                      "# AND TimeStamp <= #" + dtEnd.ToString(CultureInfo.InvariantCulture) + "#";

            int count = PowerDataView.Count;
            DateTime[] datevals = new DateTime[count];
            float[] minvals = new float[count];
            float[] maxvals = new float[count];
            float[] avgvals = new float[count];
            float[] pfvals = new float[count];

            // Each matching row becomes one point. A row without KVA values becomes float.MaxValue
            // in all four arrays, and a missing PF becomes float.MaxValue on its own.
            for (int i = 0; i < count; ++i)
            {
                datevals[i] = Convert.ToDateTime(PowerDataView[i]["TimeStamp"]);
                if (PowerDataView[i]["KVAMin"] == DBNull.Value)
                {
                    minvals[i] = float.MaxValue;
                    maxvals[i] = float.MaxValue;
                    avgvals[i] = float.MaxValue;
                    pfvals[i] = float.MaxValue;
                }
                else
                {
                    minvals[i] = Convert.ToSingle(PowerDataView[i]["KVAMin"]);
                    maxvals[i] = Convert.ToSingle(PowerDataView[i]["KVAMax"]);
                    avgvals[i] = Convert.ToSingle(PowerDataView[i]["KVAAvg"]);
                    if (PowerDataView[i]["PFAvg"] == DBNull.Value)
                        pfvals[i] = float.MaxValue;
                    else
                        pfvals[i] = Convert.ToSingle(PowerDataView[i]["PFAvg"]);
                }
            }

            FillApparentPowerChart(chan, dtStart, dtEnd, datevals, minvals, maxvals, avgvals, pfvals);
        }

        private void FillApparentPowerChart(int chan, DateTime dtStart, DateTime dtEnd, DateTime[] datevals, float[] minvals, float[] maxvals, float[] avgvals, float[] pfvals)
        {
            // Clears both chart groups so no series from another mode remains, then puts min
            // (red), max (blue) and average (black) KVA in group 0 against the left axis.
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();

            ChartDataSeries series;
            ChartSymbolStyle symStyle;
            ChartLineStyle lineStyle;

            for (int i = 0; i < 3; ++i)
            {
                series = new ChartDataSeries();
                symStyle = new ChartSymbolStyle();
                lineStyle = new ChartLineStyle();

                symStyle.Shape = SymbolShapeEnum.None;
                series.SymbolStyle = symStyle;
                lineStyle.Color = SeriesColorTable[i];
                lineStyle.Thickness = 2;
                series.LineStyle = lineStyle;
                series.Label = SeriesLabel[i];
                series.Display = SeriesDisplayEnum.Show;

                c1Chart1.ChartArea.AxisY.Text = "Apparent Power (KVA)";
                series.X.CopyDataIn(datevals);
                if (i == 0)
                    series.Y.CopyDataIn(minvals);
                else if (i == 1)
                    series.Y.CopyDataIn(maxvals);
                else
                    series.Y.CopyDataIn(avgvals);
                series.LineStyle.MiterLimit = 0;

                c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
            }

            // The Y top is padded from the import peak of the shown channel: tens is the whole
            // part of the peak divided by 10 with integer division. Below 3 tens the peak grows by
            // that many units, otherwise it rounds up to the next ten: 8.0 stays 8.0, 27.4 becomes
            // 29.4, 45.2 becomes 50.
            float maxVal = 0;
            if (chan == 4)
                maxVal = MaxSPApparentVal;
            else
                maxVal = MaxApparentVal;
            int tens = (int)maxVal / 10;
            if (tens < 3)
                maxVal += tens;
            else
                maxVal = (tens + 1) * 10f;
            c1Chart1.ChartArea.AxisY.SetMinMax(0.0, maxVal);

            // Average PF goes in group 1, drawn against the right axis fixed at 0 to 1.
            series = new ChartDataSeries();
            symStyle = new ChartSymbolStyle();
            lineStyle = new ChartLineStyle();

            symStyle.Shape = SymbolShapeEnum.None;
            series.SymbolStyle = symStyle;
            lineStyle.Color = Color.DeepPink;
            lineStyle.Thickness = 2;
            series.LineStyle = lineStyle;
            series.Label = "PF";
            series.Display = SeriesDisplayEnum.Show;
            series.X.CopyDataIn(datevals);
            series.Y.CopyDataIn(pfvals);
            series.LineStyle.MiterLimit = 0;
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Add(series);

            c1Chart1.ChartArea.AxisY2.Text = "Power Factor";
            c1Chart1.ChartArea.AxisY2.SetMinMax(0.0, 1.0);

            label1.Text = "Apparent Power / Power Factor";

            // One second is taken off the end so an exact day does not count as a full day:
            // midnight to midnight gives 23:59:59 and picks 'MM/dd HH:mm'. Under 5 minutes adds
            // seconds; a day or more shows only month and day.
            TimeSpan span = dtStart.Subtract(dtEnd.AddSeconds(-1));
            c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            if (Math.Abs(span.TotalMinutes) < 5)
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            else if (Math.Abs(span.TotalDays) < 1)
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            else
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd";

            c1Chart1.ChartArea.AxisX.Min = dtStart.ToOADate();
            c1Chart1.ChartArea.AxisX.Max = dtEnd.ToOADate();

            // Manual limits apply only when Auto is off and both boxes hold text; otherwise the
            // axis is set to automatic limits. A min above max, or text that does not parse, shows
            // a message and leaves the padded range set above in place.
            if (chkAutoScale.Checked || edMin.Text.Trim() == "" || edMax.Text.Trim() == "")
            {
                c1Chart1.ChartArea.AxisY.AutoMax = true;
                c1Chart1.ChartArea.AxisY.AutoMin = true;
            }
            else
            {
                try
                {
                    float scaleMin = Convert.ToSingle(edMin.Text);
                    float scaleMax = Convert.ToSingle(edMax.Text);
                    if (scaleMin > scaleMax)
                    {
                        MessageBox.Show("The Min value needs to be less than the Max value.");
                    }
                    else
                    {
                        c1Chart1.ChartArea.AxisY.Min = scaleMin;
                        c1Chart1.ChartArea.AxisY.Max = scaleMax;
                    }
                }
                catch (Exception err)
                {
                    Console.WriteLine(err);
                    MessageBox.Show("Invalid Number");
                }
            }

            // The window is also copied into the zoom date pickers, so Set and All start from the
            // range being drawn.
            labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
            dtZoomStart.Value = dtStart;
            dtZoomEnd.Value = dtEnd;
            labChannel.Text = "L" + chan.ToString();
        }

        private void FillReactivePowerChartTable()
        {
            PowerDataView.Sort = "TimeStamp ASC";
            DateTime dtStart = m_ZoomStart;
            DateTime dtEnd = m_ZoomEnd;

            // Same window rule as the apparent chart.
            if (dtStart == DateTime.MinValue)
            {
                if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
                {
                    dtStart = StartDate;
                    dtEnd = EndDate;
                }
                else
                {
                    dtStart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                    dtEnd = Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1);
                }
            }

            // Single-phase mode reads channel 4 only; otherwise channels 1-3 are read together.
            bool singlePhase = chkSinglePhase.Checked;
            if (singlePhase)
                PowerDataView.RowFilter = "Channel = 4 AND TimeStamp >= #" + dtStart.ToString(CultureInfo.InvariantCulture) +
                                          "# AND TimeStamp <= #" + dtEnd.ToString(CultureInfo.InvariantCulture) + "#";
            else
                PowerDataView.RowFilter = "Channel < 4 AND TimeStamp >= #" + dtStart.ToString(CultureInfo.InvariantCulture) +
                                          "# AND TimeStamp <= #" + dtEnd.ToString(CultureInfo.InvariantCulture) + "#";

            // Rows are taken in time order in groups of numChans, one point per group, and count
            // is cut to whole groups: 301 three-phase rows give 100 points and the last row is
            // dropped. This relies on each time stamp having exactly one row per channel. Within a
            // group the Channel column, not the row order, picks the array that receives the
            // value.
            int count = PowerDataView.Count;
            int numChans = 3;
            if (singlePhase)
                numChans = 1;
            count = count / numChans * numChans;

            DateTime[] datevals = new DateTime[count / numChans];
            float[][] powvals = new float[numChans][];
            for (int i = 0; i < numChans; ++i)
                powvals[i] = new float[count / numChans];

            int chanIdx = 0;
            for (int i = 0; i < count; ++i)
            {
                datevals[i / numChans] = Convert.ToDateTime(PowerDataView[i]["TimeStamp"]);
                if (singlePhase)
                    chanIdx = 0;
                else
                    chanIdx = Convert.ToInt32(PowerDataView[i]["Channel"]) - 1;

                // A missing average KVAR is plotted as float.MaxValue.
                if (PowerDataView[i]["KVARAvg"] == DBNull.Value)
                {
                    powvals[chanIdx][i / numChans] = float.MaxValue;
                }
                else
                {
                    float val = Convert.ToSingle(PowerDataView[i]["KVARAvg"]);
                    powvals[chanIdx][i / numChans] = val;
                }
            }

            FillReactivePowerChart(dtStart, dtEnd, datevals, powvals, singlePhase);
        }

        private void FillReactivePowerChart(DateTime dtStart, DateTime dtEnd, DateTime[] datevals, float[][] powvals, bool singlephase)
        {
            // Draws one unlabelled red series in single-phase mode, otherwise one series per
            // channel whose ReactiveChans flag is set, coloured and labelled L1-L3 by channel
            // index. With no flag set the chart has no series, and MouseDown then starts no drag.
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();

            ChartDataSeries series;
            ChartSymbolStyle symStyle;
            ChartLineStyle lineStyle;

            if (singlephase)
            {
                series = new ChartDataSeries();
                symStyle = new ChartSymbolStyle();
                lineStyle = new ChartLineStyle();

                symStyle.Shape = SymbolShapeEnum.None;
                series.SymbolStyle = symStyle;
                lineStyle.Color = SeriesColorTable[0];
                lineStyle.Thickness = 2;
                series.LineStyle = lineStyle;
                series.Label = "";
                series.Display = SeriesDisplayEnum.Show;

                c1Chart1.ChartArea.AxisY.Text = "Reactive Power (KVAR)";
                series.X.CopyDataIn(datevals);
                series.Y.CopyDataIn(powvals[0]);
                series.LineStyle.MiterLimit = 0;

                c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
            }
            else
            {
                for (int i = 0; i < 3; ++i)
                {
                    if (!ReactiveChans[i])
                        continue;

                    series = new ChartDataSeries();
                    symStyle = new ChartSymbolStyle();
                    lineStyle = new ChartLineStyle();

                    symStyle.Shape = SymbolShapeEnum.None;
                    series.SymbolStyle = symStyle;
                    lineStyle.Color = SeriesColorTable[i];
                    lineStyle.Thickness = 2;
                    series.LineStyle = lineStyle;
                    series.Label = "L" + (i + 1).ToString();
                    series.Display = SeriesDisplayEnum.Show;

                    c1Chart1.ChartArea.AxisY.Text = "Reactive Power (KVAR)";
                    series.X.CopyDataIn(datevals);
                    series.Y.CopyDataIn(powvals[i]);
                    series.LineStyle.MiterLimit = 0;

                    c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
                }
            }

            // Same padding as the apparent chart using the reactive peaks, but never below 1: a
            // peak of 0.3 gives tens 0, stays 0.3 and is raised to 1.
            float maxVal = 0;
            if (chkSinglePhase.Checked)
                maxVal = MaxSPReactVal;
            else
                maxVal = MaxReactVal;
            int tens = (int)maxVal / 10;
            if (tens < 3)
                maxVal += tens;
            else
                maxVal = (tens + 1) * 10f;
            if (maxVal < 1)
                maxVal = 1;
            c1Chart1.ChartArea.AxisY.SetMinMax(0.0, maxVal);

            label1.Text = "Reactive Power";

            // Same axis label format choice and scaling rule as the apparent chart.
            TimeSpan span = dtStart.Subtract(dtEnd.AddSeconds(-1));
            c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            if (Math.Abs(span.TotalMinutes) < 5)
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            else if (Math.Abs(span.TotalDays) < 1)
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            else
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd";

            c1Chart1.ChartArea.AxisX.Min = dtStart.ToOADate();
            c1Chart1.ChartArea.AxisX.Max = dtEnd.ToOADate();

            if (chkAutoScale.Checked || edMin.Text.Trim() == "" || edMax.Text.Trim() == "")
            {
                c1Chart1.ChartArea.AxisY.AutoMax = true;
                c1Chart1.ChartArea.AxisY.AutoMin = true;
            }
            else
            {
                try
                {
                    float scaleMin = Convert.ToSingle(edMin.Text);
                    float scaleMax = Convert.ToSingle(edMax.Text);
                    if (scaleMin > scaleMax)
                    {
                        MessageBox.Show("The Min value needs to be less than the Max value.");
                    }
                    else
                    {
                        c1Chart1.ChartArea.AxisY.Min = scaleMin;
                        c1Chart1.ChartArea.AxisY.Max = scaleMax;
                    }
                }
                catch (Exception err)
                {
                    Console.WriteLine(err);
                    MessageBox.Show("Invalid Number");
                }
            }

            // The channel label is left blank since several channels may be drawn.
            labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
            labChannel.Text = "";
        }

        private void FillTotalPowerChartTable()
        {
            PowerDataView.Sort = "TimeStamp ASC";
            DateTime dtStart = m_ZoomStart;
            DateTime dtEnd = m_ZoomEnd;

            if (dtStart == DateTime.MinValue)
            {
                if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
                {
                    dtStart = StartDate;
                    dtEnd = EndDate;
                }
                else
                {
                    dtStart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                    dtEnd = Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1);
                }
            }

            // Channel 4 alone in single-phase mode, channels 1-3 otherwise, with the same window
            // rule as the other charts.
            bool singlePhase = chkSinglePhase.Checked;
            if (singlePhase)
                PowerDataView.RowFilter = "Channel = 4 AND TimeStamp >= #" + dtStart.ToString(CultureInfo.InvariantCulture) +
                                          "# AND TimeStamp <= #" + dtEnd.ToString(CultureInfo.InvariantCulture) + "#";
            else
                PowerDataView.RowFilter = "Channel < 4 AND TimeStamp >= #" + dtStart.ToString(CultureInfo.InvariantCulture) +
                                          "# AND TimeStamp <= #" + dtEnd.ToString(CultureInfo.InvariantCulture) + "#";

            int count = PowerDataView.Count;
            int numChans = 3;
            if (singlePhase)
                numChans = 1;
            // Cut to whole groups of numChans rows, one group per time stamp, as in the reactive
            // fill.
            count = count / numChans * numChans;

            DateTime[] datevals = new DateTime[count / numChans];
            float[] totalkva = new float[count / numChans];
            float[] totalkw = new float[count / numChans];
            for (int i = 0; i < count / numChans; ++i)
            {
                totalkva[i] = 0;
                totalkw[i] = 0;
            }

            // Each point sums its group's average KVA and average KW: three channels at 2.0, 1.5
            // and 1.0 KVA give a TotalKVA of 4.5. MaxTotalPower tracks the largest running sum of
            // either kind and sizes the Y axis in FillTotalPowerChart. A placeholder row sets both
            // totals of its point to float.MaxValue.
            MaxTotalPower = 0;
            for (int i = 0; i < count; ++i)
            {
                int idx = i / numChans;
                datevals[idx] = Convert.ToDateTime(PowerDataView[i]["TimeStamp"]);
                if (Convert.ToSingle(PowerDataView[i]["KVAAvg"]) == float.MaxValue)
                {
                    totalkva[idx] = float.MaxValue;
                    totalkw[idx] = float.MaxValue;
                }
                else
                {
                    float val = Convert.ToSingle(PowerDataView[i]["KVAAvg"]);
                    if (val != float.MaxValue)
                    {
                        totalkva[idx] += val;
                        if (totalkva[idx] > MaxTotalPower)
                            MaxTotalPower = totalkva[idx];
                    }
                    val = Convert.ToSingle(PowerDataView[i]["KWAvg"]);
                    if (val != float.MaxValue)
                    {
                        totalkw[idx] += val;
                        if (totalkw[idx] > MaxTotalPower)
                            MaxTotalPower = totalkw[idx];
                    }
                }
            }

            FillTotalPowerChart(dtStart, dtEnd, datevals, totalkva, totalkw, singlePhase);
        }

        private void FillTotalPowerChart(DateTime dtStart, DateTime dtEnd, DateTime[] datevals, float[] totalkva, float[] totalkw, bool singlephase)
        {
            // Two series in group 0: TotalKVA in red and TotalKW in blue against the left axis.
            // Group 1 stays empty, so no PF is drawn.
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();

            ChartDataSeries series;
            ChartSymbolStyle symStyle;
            ChartLineStyle lineStyle;

            for (int i = 0; i < 2; ++i)
            {
                series = new ChartDataSeries();
                symStyle = new ChartSymbolStyle();
                lineStyle = new ChartLineStyle();

                symStyle.Shape = SymbolShapeEnum.None;
                series.SymbolStyle = symStyle;
                lineStyle.Color = SeriesColorTable[i];
                lineStyle.Thickness = 2;
                series.LineStyle = lineStyle;
                series.Label = TotalPowerSeriesLabel[i];
                series.Display = SeriesDisplayEnum.Show;

                c1Chart1.ChartArea.AxisY.Text = "Total Power";
                series.X.CopyDataIn(datevals);
                if (i == 0)
                    series.Y.CopyDataIn(totalkva);
                else
                    series.Y.CopyDataIn(totalkw);
                series.LineStyle.MiterLimit = 0;

                c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
            }

            TimeSpan span = dtStart.Subtract(dtEnd.AddSeconds(-1));
            c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            if (Math.Abs(span.TotalMinutes) < 5)
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            else if (Math.Abs(span.TotalDays) < 1)
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            else
                c1Chart1.ChartArea.AxisX.AnnoFormatString = "MM/dd";

            // Same padding as the other charts, from MaxTotalPower, with no lower floor.
            int tens = (int)MaxTotalPower / 10;
            float maxVal = 0;
            if (tens < 3)
                maxVal = MaxTotalPower + tens;
            else
                maxVal = (tens + 1) * 10f;
            c1Chart1.ChartArea.AxisY.SetMinMax(0.0, maxVal);

            c1Chart1.ChartArea.AxisX.Min = dtStart.ToOADate();
            c1Chart1.ChartArea.AxisX.Max = dtEnd.ToOADate();

            label1.Text = "Total Power";

            if (chkAutoScale.Checked || edMin.Text.Trim() == "" || edMax.Text.Trim() == "")
            {
                c1Chart1.ChartArea.AxisY.AutoMax = true;
                c1Chart1.ChartArea.AxisY.AutoMin = true;
            }
            else
            {
                try
                {
                    float scaleMin = Convert.ToSingle(edMin.Text);
                    float scaleMax = Convert.ToSingle(edMax.Text);
                    if (scaleMin > scaleMax)
                    {
                        MessageBox.Show("The Min value needs to be less than the Max value.");
                    }
                    else
                    {
                        c1Chart1.ChartArea.AxisY.Min = scaleMin;
                        c1Chart1.ChartArea.AxisY.Max = scaleMax;
                    }
                }
                catch (Exception err)
                {
                    Console.WriteLine(err);
                    MessageBox.Show("Invalid Number");
                }
            }

            labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
            labChannel.Text = "";
        }

        private void FillChartTable()
        {
            // Dispatches on SelectedChart; the apparent chart shows channel 4 in single-phase
            // mode, otherwise the channel in SelectedChan, with 0-2 mapped to 1-3.
            if (SelectedChart == 0)
            {
                if (chkSinglePhase.Checked)
                    FillApparentPowerChartTable(4);
                else
                    FillApparentPowerChartTable(SelectedChan + 1);
            }
            else if (SelectedChart == 1)
            {
                FillReactivePowerChartTable();
            }
            else
            {
                FillTotalPowerChartTable();
            }
        }

        private void FillChart()
        {
            // Refills the chart, then invalidates the form and its children; the repaint runs
            // Power_Paint, which lays the controls out again.
            FillChartTable();
            this.Invalidate(true);
        }

        public void FillDateListBox()
        {
            // Fills only when channel 1's start and end could be read; otherwise the old entries
            // stay. Entries are 'Full Range' and then each calendar day whose midnight is not
            // after EndDate: a log from day 1 22:00 to day 3 01:00 lists day 1, day 2 and day 3.
            if (!GetStartEnd())
                return;

            listBox1.Items.Clear();
            listBox1.Items.Add("Full Range");
            for (DateTime day = StartDate.Date; day <= EndDate; day = day.AddDays(1))
            {
                listBox1.Items.Add(day.Date);
            }
        }

        public void FillForm()
        {
            // Reads m_SinglePhaseImported, which ImportData sets, so the import has to run first.
            // Selecting index 0 raises SelectedValueChanged, which draws the chart for the full
            // range.
            PowerDataView.Sort = "TimeStamp ASC";
            FillDateListBox();
            if (listBox1.Items.Count > 0)
                listBox1.SelectedIndex = 0;

            // The single-phase box is enabled only when a channel 4 file exists, and unchecked
            // when it does not.
            chkSinglePhase.Enabled = m_SinglePhaseImported;
            if (!m_SinglePhaseImported && chkSinglePhase.Checked)
                chkSinglePhase.Checked = false;

            butApparent.Select();
        }

        private void Power_Load(object sender, EventArgs e)
        {
        }

        private void EnableChannelButtons()
        {
            // L1-L3 are disabled in single-phase mode and in the total chart, where the channel
            // choice does not change what is drawn.
            if (chkSinglePhase.Checked || SelectedChart == 2)
            {
                chkChanL1.Enabled = false;
                chkChanL2.Enabled = false;
                chkChanL3.Enabled = false;
            }
            else
            {
                chkChanL1.Enabled = true;
                chkChanL2.Enabled = true;
                chkChanL3.Enabled = true;
            }
        }

        private void butApparent_CheckedChanged(object sender, EventArgs e)
        {
            // Returns when mode 0 is already current, so a repeated CheckedChanged does not
            // redraw. The mode's channel and scale settings are restored under ChartChange so the
            // box handlers stay quiet, then one FillChart follows. At least one apparent channel
            // is forced on, with L1 as the default, and Export is turned off outside the total
            // chart.
            if (SelectedChart == 0)
                return;

            ChartChange = true;
            SelectedChart = 0;
            EnableChannelButtons();
            butExport.Enabled = false;
            if (!ApparentChans[0] && !ApparentChans[1] && !ApparentChans[2])
                ApparentChans[0] = true;
            chkChanL1.Checked = ApparentChans[0];
            chkChanL2.Checked = ApparentChans[1];
            chkChanL3.Checked = ApparentChans[2];
            chkAutoScale.Checked = m_AppAutoScale;
            edMin.Text = m_AppScaleMin;
            edMax.Text = m_AppScaleMax;
            ChartChange = false;
            FillChart();
        }

        private void butReactive_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern for mode 1, restoring the reactive channel flags exactly as they were,
            // even when none is set, and the reactive scale settings.
            if (SelectedChart == 1)
                return;

            ChartChange = true;
            SelectedChart = 1;
            EnableChannelButtons();
            butExport.Enabled = false;
            chkChanL1.Checked = ReactiveChans[0];
            chkChanL2.Checked = ReactiveChans[1];
            chkChanL3.Checked = ReactiveChans[2];
            chkAutoScale.Checked = m_ReactAutoScale;
            edMin.Text = m_ReactScaleMin;
            edMax.Text = m_ReactScaleMax;
            ChartChange = false;
            FillChart();
        }

        private void butTotal_CheckedChanged(object sender, EventArgs e)
        {
            // Mode 2 leaves the channel boxes unchanged, since EnableChannelButtons disables them,
            // and turns Export on.
            if (SelectedChart == 2)
                return;

            ChartChange = true;
            SelectedChart = 2;
            EnableChannelButtons();
            butExport.Enabled = true;
            chkAutoScale.Checked = m_TotalAutoScale;
            edMin.Text = m_TotalScaleMin;
            edMax.Text = m_TotalScaleMax;
            ChartChange = false;
            FillChart();
        }

        private void listBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            // Ignores the event raised when nothing is selected. 'Full Range' while zoomed resets
            // the history to its unzoomed slot. A day chosen while zoomed moves the window to the
            // same time of day on that day and keeps its length, so 10:00-14:00 on day 1 becomes
            // 10:00-14:00 on day 3; the history entry is not changed. Without a zoom the fills
            // take the window from the selection.
            if (listBox1.SelectedIndex == -1)
                return;

            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                if (m_ZoomStart != DateTime.MinValue)
                    ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            }
            else if (m_ZoomStart != DateTime.MinValue)
            {
                DateTime day = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan zoomSpan = m_ZoomEnd.Subtract(m_ZoomStart);
                m_ZoomStart = day.Add(m_ZoomStart.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(zoomSpan);
            }
            FillChart();
        }

        private void Power_SizeChanged(object sender, EventArgs e)
        {
        }

        private void c1Chart1_Load(object sender, EventArgs e)
        {
        }

        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            // Builds 'time\nv1/v2/v3' for the point under the mouse, taking the time from the
            // first series. Every series in group 0 was given the same X array, so one point index
            // serves them all. Apparent mode shows min/max/avg, reactive one value per drawn
            // channel, total TotalKVA/TotalKW.
            if (e.PointIndex < 0)
                return;

            ChartDataSeriesCollection seriesList = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList;
            ChartDataSeries series = seriesList[0];
            string text = Convert.ToDateTime(series.X[e.PointIndex]).ToString("MMM dd, yy HH:mm:ss") + "\n";
            float val = (float)series.Y[e.PointIndex];
            text += val.ToString("0.0");

            if (seriesList.Count > 1)
            {
                val = (float)seriesList[1].Y[e.PointIndex];
                text += "/" + val.ToString("0.0");
            }
            if (SelectedChart < 2 && seriesList.Count > 2)
            {
                val = (float)seriesList[2].Y[e.PointIndex];
                text += "/" + val.ToString("0.0");
            }
            if (SelectedChart == 0)
            {
                // In apparent mode the PF series in group 1 adds a fourth value with three
                // decimals, or nothing after the slash when the PF is a placeholder.
                val = (float)c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList[0].Y[e.PointIndex];
                if (val == float.MaxValue)
                    text += "/";
                else
                    text += "/" + val.ToString("0.000");
            }
            e.TooltipText = text;
        }

        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            // Draws the watermark when MainForm enables it, then, during a drag, a dark grey
            // rectangle between the two clamped x-positions over the full plot height, whichever
            // way the mouse moved.
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

            if (!m_ZoomActive)
                return;

            Pen pen = new Pen(Color.DarkGray);
            pen.Width = 2;
            int left;
            if (m_ZoomStartX < m_ZoomEndX)
                left = m_ZoomStartX;
            else
                left = m_ZoomEndX;
            Rectangle rect = new Rectangle(left, c1Chart1.ChartArea.PlotArea.Location.Y,
                                           Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(pen, rect);
        }

        private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click within the plot's horizontal range turns the x-position into a time
            // and passes it, with 5, to the event log form's GoToDateTime.
            int plotLeft = c1Chart1.ChartArea.PlotArea.Location.X;
            int plotRight = plotLeft + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (e.X < plotLeft || e.X > plotRight)
                return;

            double xval = 0;
            double yval = 0;
            c1Chart1.ChartGroups[0].CoordToDataCoord(e.X, 0, ref xval, ref yval);
            DateTime dt = DateTime.FromOADate(xval);
            MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
        }

        private void SetChan(int chan)
        {
            // In the apparent chart the boxes work as a one-of-three choice: all are cleared and
            // the clicked one is set, so clicking a checked box leaves it checked. ChartChange
            // stops the nested CheckedChanged events from recursing into SetChan. In the reactive
            // chart the box states are copied as they are; in the total chart nothing is stored.
            if (SelectedChart == 0)
            {
                ChartChange = true;
                chkChanL1.Checked = false;
                chkChanL2.Checked = false;
                chkChanL3.Checked = false;
                if (chan == 0)
                    chkChanL1.Checked = true;
                else if (chan == 1)
                    chkChanL2.Checked = true;
                else
                    chkChanL3.Checked = true;
                ChartChange = false;

                SelectedChan = chan;
                ApparentChans[0] = chkChanL1.Checked;
                ApparentChans[1] = chkChanL2.Checked;
                ApparentChans[2] = chkChanL3.Checked;
            }
            else if (SelectedChart == 1)
            {
                ReactiveChans[0] = chkChanL1.Checked;
                ReactiveChans[1] = chkChanL2.Checked;
                ReactiveChans[2] = chkChanL3.Checked;
            }
        }

        private void chkChanL1_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while ChartChange is set; the L2 and L3 handlers follow the same pattern
            // with indexes 1 and 2.
            if (ChartChange)
                return;
            SetChan(0);
            FillChart();
        }

        private void chkChanL2_CheckedChanged(object sender, EventArgs e)
        {
            if (ChartChange)
                return;
            SetChan(1);
            FillChart();
        }

        private void chkChanL3_CheckedChanged(object sender, EventArgs e)
        {
            if (ChartChange)
                return;
            SetChan(2);
            FillChart();
        }

        private void chkSinglePhase_CheckedChanged(object sender, EventArgs e)
        {
            // Not guarded by ChartChange: every change, including FillForm unchecking it, redraws
            // the current chart with channel 4 or channels 1-3.
            EnableChannelButtons();
            FillChart();
        }

        private bool ExportTotalPower(string fpath)
        {
            // A read-only attribute on an existing file is cleared so it can be overwritten;
            // access and I/O errors show a message and return false before anything is written.
            StreamWriter sw = null;
            try
            {
                if (File.Exists(fpath))
                    File.SetAttributes(fpath, FileAttributes.Normal);
                sw = new StreamWriter(fpath, false);
            }
            catch (UnauthorizedAccessException err)
            {
                Console.WriteLine(err);
                MessageBox.Show("You do not have write access to file: " + fpath);
                return false;
            }
            catch (IOException err)
            {
                Console.WriteLine(err);
                MessageBox.Show("Unable to open file: " + fpath);
                return false;
            }

            // Exports the whole table, not the zoom window. Three-phase rows are read in triples
            // after sorting by time, so rows 3i, 3i+1 and 3i+2 are taken as the three channels of
            // one time stamp and their average KVA and KW are summed; count is cut to whole
            // triples. Single-phase mode writes channel 4's values directly.
            PowerDataView.Sort = "TimeStamp ASC";
            bool singlePhase = chkSinglePhase.Checked;
            int count = 0;
            if (singlePhase)
            {
                PowerDataView.RowFilter = "Channel = 4";
                count = PowerDataView.Count;
            }
            else
            {
                PowerDataView.RowFilter = "Channel < 4";
                count = PowerDataView.Count / 3;
            }

            for (int i = 0; i < count; ++i)
            {
                DateTime time = Convert.ToDateTime(PowerDataView[i]["TimeStamp"]);
                float kva = 0;
                float kw = 0;
                if (singlePhase)
                {
                    time = Convert.ToDateTime(PowerDataView[i]["TimeStamp"]);
                    if (PowerDataView[i]["KVAAvg"] == DBNull.Value || PowerDataView[i]["KWAvg"] == DBNull.Value)
                    {
                        kva = float.MaxValue;
                        kw = float.MaxValue;
                    }
                    else
                    {
                        kva = Convert.ToSingle(PowerDataView[i]["KVAAvg"]);
                        kw = Convert.ToSingle(PowerDataView[i]["KWAvg"]);
                    }
                }
                else
                {
                    time = Convert.ToDateTime(PowerDataView[3 * i]["TimeStamp"]);
                    if (PowerDataView[3 * i]["KVAAvg"] == DBNull.Value || PowerDataView[3 * i]["KWAvg"] == DBNull.Value)
                    {
                        kva = float.MaxValue;
                        kw = float.MaxValue;
                    }
                    else
                    {
                        kva = Convert.ToSingle(PowerDataView[3 * i]["KVAAvg"]) + Convert.ToSingle(PowerDataView[3 * i + 1]["KVAAvg"]) + Convert.ToSingle(PowerDataView[3 * i + 2]["KVAAvg"]);
                        kw = Convert.ToSingle(PowerDataView[3 * i]["KWAvg"]) + Convert.ToSingle(PowerDataView[3 * i + 1]["KWAvg"]) + Convert.ToSingle(PowerDataView[3 * i + 2]["KWAvg"]);
                    }
                }

                // Each output line is the quoted time stamp, then KVA and KW with two decimals,
                // such as a quoted time followed by ,4.50,3.20. The ≥ test also catches sums that
                // include a float.MaxValue placeholder, which stay at or above float.MaxValue;
                // those lines get two empty fields.
                sw.Write("\"" + time.ToString("MMM dd, yy HH:mm:ss") + "\",");
                if (kva >= float.MaxValue)
                {
                    sw.Write(",\r\n");
                }
                else
                {
                    sw.Write(kva.ToString("0.00") + ",");
                    sw.Write(kw.ToString("0.00") + "\r\n");
                }
            }
            sw.Flush();
            sw.Close();
            return true;
        }

        private void butExport_Click(object sender, EventArgs e)
        {
            // Writes TotalPower.csv in the site folder and opens it with the associated program.
            // When Windows reports no association, matched by the exception message text, the
            // shell's Open With dialog is started through rundll32; other failures are ignored.
            string fpath = SitePanel.GetSitePath() + "\\TotalPower.csv";
            if (!ExportTotalPower(fpath))
                return;

            try
            {
                System.Diagnostics.Process.Start(fpath);
            }
            catch (Exception err)
            {
                if (err.Message == "No application is associated with the specified file for this operation")
                {
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("C:\\WINDOWS\\system32\\rundll32.exe");
                    psi.Arguments = " C:\\WINDOWS\\system32\\shell32.dll, OpenAs_RunDLL " + fpath;
                    System.Diagnostics.Process.Start(psi);
                }
            }
        }

        private void butResetZoom_Click(object sender, EventArgs e)
        {
            // Rewrites slot 0 as unzoomed and removes every later history entry, then redraws.
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            FillChart();
        }

        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            // No drag starts on an empty chart. The press position is clamped to the plot's
            // horizontal bounds and turned into a time, which becomes one end of the zoom window.
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            int plotLeft = c1Chart1.ChartArea.PlotArea.Location.X;
            int plotRight = plotLeft + c1Chart1.ChartArea.PlotArea.Size.Width;
            double xval = 0;
            double yval = 0;
            int xpos = e.X;
            if (xpos < plotLeft)
                xpos = plotLeft;
            if (xpos > plotRight)
                xpos = plotRight;

            c1Chart1.ChartGroups[0].CoordToDataCoord(xpos, 0, ref xval, ref yval);
            m_ZoomStartt = DateTime.FromOADate(xval);
            m_ZoomActive = true;
            m_ZoomStartX = xpos;
        }

        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            // Tracks the other edge, clamped the same way, and repaints the chart so PaintPlotArea
            // redraws the rectangle.
            if (!m_ZoomActive)
                return;

            int plotLeft = c1Chart1.ChartArea.PlotArea.Location.X;
            int plotRight = plotLeft + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (e.X < plotLeft)
                m_ZoomEndX = plotLeft;
            else if (e.X > plotRight)
                m_ZoomEndX = plotRight;
            else
                m_ZoomEndX = e.X;
            c1Chart1.Invalidate();
        }

        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag. A movement covering fewer than 5 data points, measured by the point
            // indices nearest the two x-positions, counts as a click: the rectangle is erased and
            // no zoom is set.
            m_ZoomActive = false;
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            int plotLeft = c1Chart1.ChartArea.PlotArea.Location.X;
            int plotRight = plotLeft + c1Chart1.ChartArea.PlotArea.Size.Width;
            double xval = 0;
            double yval = 0;
            int xpos = e.X;
            if (xpos < plotLeft)
                xpos = plotLeft;
            if (xpos > plotRight)
                xpos = plotRight;

            c1Chart1.ChartGroups[0].CoordToDataCoord(xpos, 0, ref xval, ref yval);
            DateTime dtStart = m_ZoomStartt;
            DateTime dtEnd = DateTime.FromOADate(xval);

            int seriesIdx = 0;
            int pointIdx = 0;
            int distance = 0;
            c1Chart1.ChartGroups[0].CoordToDataIndex(m_ZoomStartX, 0, CoordinateFocusEnum.XandYCoord, ref seriesIdx, ref pointIdx, ref distance);
            int startPoint = pointIdx;
            c1Chart1.ChartGroups[0].CoordToDataIndex(xpos, 0, CoordinateFocusEnum.XandYCoord, ref seriesIdx, ref pointIdx, ref distance);
            int endPoint = pointIdx;
            if (Math.Abs(startPoint - endPoint) < 5)
            {
                c1Chart1.Invalidate();
                return;
            }

            // The ends are put in order and clamped to the current X axis, then stored as the
            // entry after the current one; ZoomSet removes any forward entries.
            if (dtStart >= dtEnd)
            {
                DateTime tmp = dtStart;
                dtStart = dtEnd;
                dtEnd = tmp;
            }
            if (dtStart < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min))
                dtStart = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
            if (dtEnd > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max))
                dtEnd = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);

            ++ZoomIdx;
            ZoomSet(ZoomIdx, dtStart, dtEnd);
            FillChart();
        }

        private void Power_Paint(object sender, PaintEventArgs e)
        {
            // Layout is done here; the resize, scroll and visibility handlers only invalidate so
            // that this runs.
            DrawForm();
        }

        private void Power_Resize(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        private void Power_Scroll(object sender, ScrollEventArgs e)
        {
            this.Invalidate(true);
        }

        private void Power_VisibleChanged(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
        {
            // Makes idx the current slot. An index past the end appends one entry; an existing
            // index is overwritten and every later entry removed. With [full, A, B] and the user
            // back at A (index 1), a new zoom C calls ZoomSet(2, C) and replaces B; back at index
            // 0 instead, ZoomSet(1, C) replaces A and removes B. The arrow buttons are then
            // enabled from the new position.
            ZoomIdx = idx;
            if (ZoomIdx >= ZoomList.Count)
            {
                ZoomLoc loc = new ZoomLoc();
                loc.start = dtstart;
                loc.end = dtend;
                ZoomList.Add(loc);
            }
            else
            {
                ZoomList[ZoomIdx].start = dtstart;
                ZoomList[ZoomIdx].end = dtend;
                int extra = ZoomList.Count - ZoomIdx - 1;
                if (extra > 0)
                    ZoomList.RemoveRange(ZoomIdx + 1, extra);
            }
            m_ZoomStart = dtstart;
            m_ZoomEnd = dtend;
            butZoomForward.Enabled = ZoomIdx < ZoomList.Count - 1;
            butZoomBack.Enabled = ZoomIdx > 0;
        }

        private void butZoomBack_Click(object sender, EventArgs e)
        {
            // Steps back one entry without changing the history. Under 'Full Range' the stored
            // times are used as they are; with a day selected only their times of day are applied
            // to that day. Slot 0 holds MinValue and MaxValue, which on a selected day become
            // midnight to 23:59:59.9999999, the whole day; under 'Full Range' the MinValue start
            // makes the fills use the full range.
            if (ZoomIdx == 0)
                return;

            --ZoomIdx;
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime day = Convert.ToDateTime(listBox1.SelectedItem).Date;
                m_ZoomStart = day.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = day.Add(ZoomList[ZoomIdx].end.TimeOfDay);
            }
            butZoomForward.Enabled = ZoomIdx < ZoomList.Count - 1;
            butZoomBack.Enabled = ZoomIdx > 0;
            FillChart();
        }

        private void butZoomForward_Click(object sender, EventArgs e)
        {
            // Mirror of the back button, stepping forward while a later entry exists.
            if (ZoomIdx + 1 >= ZoomList.Count)
                return;

            ++ZoomIdx;
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime day = Convert.ToDateTime(listBox1.SelectedItem).Date;
                m_ZoomStart = day.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = day.Add(ZoomList[ZoomIdx].end.TimeOfDay);
            }
            butZoomForward.Enabled = ZoomIdx < ZoomList.Count - 1;
            butZoomBack.Enabled = ZoomIdx > 0;
            FillChart();
        }

        private void StoreScale()
        {
            // Saves the Auto flag and the raw text of both boxes for the current mode, so each
            // chart keeps its own scaling; the text is parsed only when a chart is drawn.
            if (SelectedChart == 0)
            {
                m_AppAutoScale = chkAutoScale.Checked;
                m_AppScaleMin = edMin.Text;
                m_AppScaleMax = edMax.Text;
            }
            else if (SelectedChart == 1)
            {
                m_ReactAutoScale = chkAutoScale.Checked;
                m_ReactScaleMin = edMin.Text;
                m_ReactScaleMax = edMax.Text;
            }
            else
            {
                m_TotalAutoScale = chkAutoScale.Checked;
                m_TotalScaleMin = edMin.Text;
                m_TotalScaleMax = edMax.Text;
            }
        }

        private void chkAutoScale_CheckedChanged(object sender, EventArgs e)
        {
            // The boxes are enabled or disabled even while ChartChange is set, so restoring a
            // mode's Auto flag also restores whether the boxes can be edited.
            edMax.Enabled = !chkAutoScale.Checked;
            edMin.Enabled = !chkAutoScale.Checked;
            if (ChartChange)
                return;
            StoreScale();
            FillChart();
        }

        private void edMin_Leave(object sender, EventArgs e)
        {
            // Leaving either box stores the scale settings and redraws, unless a mode switch is
            // filling the controls.
            if (ChartChange)
                return;
            StoreScale();
            FillChart();
        }

        private void edMax_Leave(object sender, EventArgs e)
        {
            if (ChartChange)
                return;
            StoreScale();
            FillChart();
        }

        public static float ComputePhaseAngle2(float[] dat1, float[] dat2, int sz)
        {
            // Transforms each signal with Harmonics.FourierTransform using sz as the sample count
            // and takes the angle of bin 1 from the two output arrays with Atan2.
            int DFT_FREQ = 1;
            float[] r1 = new float[sz], r2 = new float[sz], m = new float[sz];
            Harmonics.FourierTransform((uint)sz, dat1, r1, out r2, out m, false);
            float ph1 = (float)Math.Atan2(m[DFT_FREQ], r2[DFT_FREQ]);
            Harmonics.FourierTransform((uint)sz, dat2, r1, out r2, out m, false);
            float ph2 = (float)Math.Atan2(m[DFT_FREQ], r2[DFT_FREQ]) - ph1;
            // The result is the second angle minus the first, wrapped into −π..π: 170° and −170°
            // give −340°, which becomes +20°.
            if (Math.Abs(ph2) > Math.PI)
            {
                if (ph2 > 0.0)
                    ph2 -= (float)(Math.PI * 2.0);
                else
                    ph2 += (float)(Math.PI * 2.0);
            }

            return ph2;
        }


        public static float ComputePhaseAngle2(float[] dat1, float[] dat2)
        {
            // The sample count is taken from dat1.
            return ComputePhaseAngle2(dat1, dat2, dat1.Length);
        }


        public static void ComputeSymmCompPos(Power.SymVector[] invecvals, bool rev, ref SymVector outvec)
        {
            // Each vector is +-120 degrees from each other:
            float a0, a1;
            // A is 120° in radians. Positive sequence rotates phase b by +120° and phase c by
            // +240°, sums the three vectors and divides the length by 3; rev swaps the two
            // rotations for reversed phase order. Balanced example: unit vectors at 0°, −120° and
            // +120° all rotate to 0°, giving magnitude 1 at angle 0.
            const float A = 2 * (float)Math.PI / 3;

            a0 = A;
            a1 = A * 2;
            if (rev)
            {
                a0 = A * 2;
                a1 = A;
            }

            float x = (float)(invecvals[0].mag * Math.Cos(invecvals[0].angle) + invecvals[1].mag * Math.Cos(invecvals[1].angle + a0) + invecvals[2].mag * Math.Cos(invecvals[2].angle + a1));
            float y = (float)(invecvals[0].mag * Math.Sin(invecvals[0].angle) + invecvals[1].mag * Math.Sin(invecvals[1].angle + a0) + invecvals[2].mag * Math.Sin(invecvals[2].angle + a1));

            outvec.mag = (float)((Math.Sqrt(x * x + y * y)) / 3);
            outvec.angle = (float)(Math.Atan2(y, x));
        }

        public static void ComputeSymmCompNeg(Power.SymVector[] invecvals, bool rev, ref SymVector outvec)
        {
            // Each vector is +-120 degrees from each other:
            float a0, a1;
            // Negative sequence rotates b by +240° and c by +120°, and rev swaps them. The
            // balanced set from the positive-sequence example puts b at 120° and c at 240°, so the
            // three unit vectors cancel to magnitude 0.
            const float A = 2 * (float)Math.PI / 3;

            a0 = A * 2;
            a1 = A;
            if (rev)
            {
                a0 = A;
                a1 = A * 2;
            }

            float x = (float)(invecvals[0].mag * Math.Cos(invecvals[0].angle) + invecvals[1].mag * Math.Cos(invecvals[1].angle + a0) + invecvals[2].mag * Math.Cos(invecvals[2].angle + a1));
            float y = (float)(invecvals[0].mag * Math.Sin(invecvals[0].angle) + invecvals[1].mag * Math.Sin(invecvals[1].angle + a0) + invecvals[2].mag * Math.Sin(invecvals[2].angle + a1));

            outvec.mag = (float)((Math.Sqrt(x * x + y * y)) / 3);
            outvec.angle = (float)(Math.Atan2(y, x));
        }

        public static void ComputeSymmCompZero(Power.SymVector[] invecvals, ref SymVector outvec)
        {
            // Zero sequence is the plain vector sum divided by 3: a balanced set cancels to 0, and
            // three equal in-phase vectors return their shared magnitude and angle.
            float x = (float)(invecvals[0].mag * Math.Cos(invecvals[0].angle) + invecvals[1].mag * Math.Cos(invecvals[1].angle) + invecvals[2].mag * Math.Cos(invecvals[2].angle));
            float y = (float)(invecvals[0].mag * Math.Sin(invecvals[0].angle) + invecvals[1].mag * Math.Sin(invecvals[1].angle) + invecvals[2].mag * Math.Sin(invecvals[2].angle));

            outvec.mag = (float)((Math.Sqrt(x * x + y * y)) / 3);
            outvec.angle = (float)(Math.Atan2(y, x));
        }
        public static void ComputeSymmComp(Power.SymVector[] invecvals, bool rev, ref SymVector[] outvecvals)
        {
            // Fills outvecvals in the order positive, negative, zero; the array needs three
            // non-null SymVector elements, because each helper writes into an element's fields.
            ComputeSymmCompPos(invecvals, rev, ref outvecvals[0]);
            ComputeSymmCompNeg(invecvals, rev, ref outvecvals[1]);
            ComputeSymmCompZero(invecvals, ref outvecvals[2]);
        }

        public static void ComputePhasor(float[] dat1, ref SymVector vec)
        {
            // Transforms the samples and reads bin 1. The angle is π/2 minus the bin's Atan2
            // angle. The magnitude is the bin length divided by half the sample count and by √2:
            // 128 samples and a bin length of 640 give 640 / 64 / 1.414 ≈ 7.07. vec must already
            // exist, since its fields are written.
            uint sz = (uint)dat1.Length;
            float[] r1 = new float[sz];
            float[] r2 = new float[sz];
            float[] m = new float[sz];
            Harmonics.FourierTransform(sz, dat1, r1, out r2, out m, false);

            float ph1 = (float)Math.Atan2(m[1], r2[1]);
            vec.angle = (float)(Math.PI / 2 - ph1);
        
            int n = dat1.Length / 2;
            float r = (float)Math.Sqrt(2.0);
            vec.mag = ((float)Math.Sqrt(r2[1] * r2[1] + m[1] * m[1])) / n / r;
            
        }

        public static float RAD2DEG(float val)
        {
            // Degrees from radians: π gives 180.
            return (float)(val * 180 / Math.PI);
        }

        public static float DEG2RAD(float val)
        {
            return (float)((val / 180) *Math.PI);
        }

        public static float NormalizeAngle(float val)
        {
            // Adding 720 before the remainder keeps results in 0..360 for inputs from −720 up: −90
            // gives 270 and 400 gives 40.
            return (720+val) % 360;
        }

        public static float CalcRMS(float [] vals)
        {
            return CalcRMS(vals, vals.Length);
        }

        public static float CalcRMS(float [] vals, int sz)
        {
            // Square root of the mean square of the first sz values: 3 and −4 give √12.5 ≈ 3.54.
            // An sz of 0 divides zero by zero and returns NaN.
            float sum = 0;
            for (int i = 0; i < sz; ++i)
            {
                sum += vals[i] * vals[i];
            }
            return (float)Math.Sqrt(sum / sz);
        }


        public static float CalcRMS(float[] vals, ref float peak)
        {
            // Same RMS over the whole array, also returning the largest absolute sample through
            // peak: for 3 and −4 the peak is 4.
            float sum = 0;
            peak = 0;
            for (int i = 0; i < vals.Length; ++i)
            {
                sum += vals[i] * vals[i];
                if (Math.Abs(vals[i]) > peak)
                    peak = Math.Abs(vals[i]);
            }
            return (float)Math.Sqrt(sum / vals.Length);
        }

        // Compute the apparent power based on sample arrays for voltage and current.
        public static float CalcApparentPower(float[] vvals, float[] cvals)
        {
            // Vrms × Irms, each taken by CalcRMS over its whole array.
            return CalcApparentPower(CalcRMS(vvals), CalcRMS(cvals));
        }
    
        // Compute the apparent power based on voltage and current RMS values.
        public static float CalcApparentPower(float vval, float cval)
        {
            return vval * cval;
        }

        // Compute the real power based on sample arrays for voltage and current.
        public static float CalcRealPower(float[] vvals, float[] cvals)
        {
            // Mean of sample-by-sample products over cvals.Length samples, so vvals must hold at
            // least that many: voltages 1 and 2 with currents 3 and 4 give (3 + 8) / 2 = 5.5.
            float val = 0;
            for (int i = 0; i < cvals.Length; ++i)
            {
                val += vvals[i] * cvals[i];
            }
            return val / cvals.Length;
        }

        // Compute the reactive power based on an apparent power and a real power value.
        public static float CalcReactivePower(float apparentpower, float realpower)
        {
            // Q = √(S² − P²): S 5 and P 4 give 3. If rounding makes P larger than S, Math.Sqrt of
            // the negative value returns NaN.
            return (float)Math.Sqrt(apparentpower * apparentpower - realpower * realpower);
        }

        // Compute the true power factor, based on sample arrays for voltage and current.
        public static float CalcTruePowerFactor(float[] vvals, float[] cvals)
        {
            // The angle is the bin-1 phase of current relative to voltage and only supplies the
            // sign of the result.
            float viangle = CalcVIAngle(vvals, cvals, vvals.Length);
            return CalcTruePowerFactor(CalcApparentPower(vvals, cvals), CalcRealPower(vvals, cvals), viangle);
        }

        // Compute the true power factor based on an apparent power, real power, and the voltage-current angle.
        public static float CalcTruePowerFactor(float apppower, float realpower, float viangle)
        {
            // PF is |P / S| carrying the sign of the voltage-current angle, and a non-positive S
            // returns 1: S 5, P −4 and an angle of +0.3 rad give 0.8.
            if (apppower > 0)
                return Math.Abs(realpower / apppower) * Math.Sign(viangle);
            else
                return 1;
        }


        public static float CalcVIAngle(float[] vvals, float[] cvals, int sz)
        {
            return ComputePhaseAngle2(vvals, cvals, sz);
        }

        private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            // Renders the chart panel, with its title, date and channel labels, into a 32-bit ARGB
            // bitmap of the panel's size and hands it to the capture button, which saves it in the
            // format named by the event.
            Rectangle rect = new Rectangle(panel1.Location.X, panel1.Location.Y,
                                panel1.Width, panel1.Height);
            Bitmap bitmap = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            panel1.DrawToBitmap(bitmap, new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(bitmap, e.SavingType);
        }

        public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
        {
            // Public way to set a zoom from outside the chart: the window becomes the entry after
            // the current one, forward history is removed, and the chart is redrawn.
            ++ZoomIdx;
            ZoomSet(ZoomIdx, dtStart, dtEnd);

            FillChart();
        }

        private void butSetZoom_Click(object sender, EventArgs e)
        {
            // Equal start and end times are accepted; only a start after the end is rejected with
            // a message.
            DateTime dtStart = dtZoomStart.Value;
            DateTime dtEnd = dtZoomEnd.Value;
            if (dtStart > dtEnd)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            ZoomAdd(dtStart, dtEnd);
        }

        private void butSetAll_Click(object sender, EventArgs e)
        {
            // Checked the same way, then the window goes to MainForm.ZoomSetAll instead of zooming
            // this form directly.
            DateTime dtStart = dtZoomStart.Value;
            DateTime dtEnd = dtZoomEnd.Value;
            if (dtStart > dtEnd)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            MainForm.Get().ZoomSetAll(dtStart, dtEnd);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on an explicit Dispose, before the
            // base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Power));
            this.label2 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkChanL3 = new System.Windows.Forms.CheckBox();
            this.chkChanL2 = new System.Windows.Forms.CheckBox();
            this.chkChanL1 = new System.Windows.Forms.CheckBox();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.butApparent = new System.Windows.Forms.RadioButton();
            this.butReactive = new System.Windows.Forms.RadioButton();
            this.butTotal = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkSinglePhase = new System.Windows.Forms.CheckBox();
            this.butExport = new System.Windows.Forms.Button();
            this.butResetZoom = new System.Windows.Forms.Button();
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.grpScaling = new System.Windows.Forms.GroupBox();
            this.edMax = new System.Windows.Forms.TextBox();
            this.labMax = new System.Windows.Forms.Label();
            this.edMin = new System.Windows.Forms.TextBox();
            this.labMin = new System.Windows.Forms.Label();
            this.chkAutoScale = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labChannel = new System.Windows.Forms.Label();
            this.labDate = new System.Windows.Forms.Label();
            this.butCapture = new CalreRen.PictureButton();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.grpScaling.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(616, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 14);
            this.label2.TabIndex = 9;
            this.label2.Text = "Date:";
            // 
            // listBox1
            // 
            this.listBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 14;
            this.listBox1.Location = new System.Drawing.Point(616, 122);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(104, 158);
            this.listBox1.TabIndex = 8;
            this.listBox1.SelectedValueChanged += new System.EventHandler(this.listBox1_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(207, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 37);
            this.label1.TabIndex = 7;
            this.label1.Text = "Power Logs";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkChanL3);
            this.groupBox1.Controls.Add(this.chkChanL2);
            this.groupBox1.Controls.Add(this.chkChanL1);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(616, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(104, 89);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Channel";
            // 
            // chkChanL3
            // 
            this.chkChanL3.AutoSize = true;
            this.chkChanL3.Location = new System.Drawing.Point(13, 65);
            this.chkChanL3.Name = "chkChanL3";
            this.chkChanL3.Size = new System.Drawing.Size(38, 18);
            this.chkChanL3.TabIndex = 2;
            this.chkChanL3.Text = "L3";
            this.chkChanL3.UseVisualStyleBackColor = true;
            this.chkChanL3.CheckedChanged += new System.EventHandler(this.chkChanL3_CheckedChanged);
            // 
            // chkChanL2
            // 
            this.chkChanL2.AutoSize = true;
            this.chkChanL2.Location = new System.Drawing.Point(13, 41);
            this.chkChanL2.Name = "chkChanL2";
            this.chkChanL2.Size = new System.Drawing.Size(38, 18);
            this.chkChanL2.TabIndex = 1;
            this.chkChanL2.Text = "L2";
            this.chkChanL2.UseVisualStyleBackColor = true;
            this.chkChanL2.CheckedChanged += new System.EventHandler(this.chkChanL2_CheckedChanged);
            // 
            // chkChanL1
            // 
            this.chkChanL1.AutoSize = true;
            this.chkChanL1.Location = new System.Drawing.Point(13, 19);
            this.chkChanL1.Name = "chkChanL1";
            this.chkChanL1.Size = new System.Drawing.Size(38, 18);
            this.chkChanL1.TabIndex = 0;
            this.chkChanL1.Text = "L1";
            this.chkChanL1.UseVisualStyleBackColor = true;
            this.chkChanL1.CheckedChanged += new System.EventHandler(this.chkChanL1_CheckedChanged);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.Location = new System.Drawing.Point(16, 89);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(560, 334);
            this.c1Chart1.TabIndex = 5;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.Load += new System.EventHandler(this.c1Chart1_Load);
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDoubleClick);
            this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
            this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
            this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            // 
            // butApparent
            // 
            this.butApparent.AutoSize = true;
            this.butApparent.Location = new System.Drawing.Point(6, 23);
            this.butApparent.Name = "butApparent";
            this.butApparent.Size = new System.Drawing.Size(86, 17);
            this.butApparent.TabIndex = 10;
            this.butApparent.TabStop = true;
            this.butApparent.Text = "Apparent/PF";
            this.butApparent.UseVisualStyleBackColor = true;
            this.butApparent.CheckedChanged += new System.EventHandler(this.butApparent_CheckedChanged);
            // 
            // butReactive
            // 
            this.butReactive.AutoSize = true;
            this.butReactive.Location = new System.Drawing.Point(6, 46);
            this.butReactive.Name = "butReactive";
            this.butReactive.Size = new System.Drawing.Size(68, 17);
            this.butReactive.TabIndex = 11;
            this.butReactive.TabStop = true;
            this.butReactive.Text = "Reactive";
            this.butReactive.UseVisualStyleBackColor = true;
            this.butReactive.CheckedChanged += new System.EventHandler(this.butReactive_CheckedChanged);
            // 
            // butTotal
            // 
            this.butTotal.AutoSize = true;
            this.butTotal.Location = new System.Drawing.Point(6, 69);
            this.butTotal.Name = "butTotal";
            this.butTotal.Size = new System.Drawing.Size(49, 17);
            this.butTotal.TabIndex = 12;
            this.butTotal.TabStop = true;
            this.butTotal.Text = "Total";
            this.butTotal.UseVisualStyleBackColor = true;
            this.butTotal.CheckedChanged += new System.EventHandler(this.butTotal_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.butTotal);
            this.groupBox2.Controls.Add(this.butReactive);
            this.groupBox2.Controls.Add(this.butApparent);
            this.groupBox2.Location = new System.Drawing.Point(612, 290);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(104, 98);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Chart Mode";
            // 
            // chkSinglePhase
            // 
            this.chkSinglePhase.AutoSize = true;
            this.chkSinglePhase.Location = new System.Drawing.Point(618, 398);
            this.chkSinglePhase.Name = "chkSinglePhase";
            this.chkSinglePhase.Size = new System.Drawing.Size(88, 17);
            this.chkSinglePhase.TabIndex = 14;
            this.chkSinglePhase.Text = "Single Phase";
            this.chkSinglePhase.UseVisualStyleBackColor = true;
            this.chkSinglePhase.Visible = false;
            this.chkSinglePhase.CheckedChanged += new System.EventHandler(this.chkSinglePhase_CheckedChanged);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(619, 421);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(87, 23);
            this.butExport.TabIndex = 15;
            this.butExport.Text = "Export...";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Visible = false;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(632, 454);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(73, 23);
            this.butResetZoom.TabIndex = 16;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(707, 454);
            this.butZoomForward.Name = "butZoomForward";
            this.butZoomForward.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward.TabIndex = 21;
            this.butZoomForward.Text = ">";
            this.butZoomForward.UseVisualStyleBackColor = true;
            this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
            // 
            // butZoomBack
            // 
            this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack.Location = new System.Drawing.Point(615, 454);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.TabIndex = 20;
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
            // 
            // grpScaling
            // 
            this.grpScaling.Controls.Add(this.edMax);
            this.grpScaling.Controls.Add(this.labMax);
            this.grpScaling.Controls.Add(this.edMin);
            this.grpScaling.Controls.Add(this.labMin);
            this.grpScaling.Controls.Add(this.chkAutoScale);
            this.grpScaling.Location = new System.Drawing.Point(97, 454);
            this.grpScaling.Name = "grpScaling";
            this.grpScaling.Size = new System.Drawing.Size(145, 69);
            this.grpScaling.TabIndex = 54;
            this.grpScaling.TabStop = false;
            this.grpScaling.Text = "Vert. Scaling";
            // 
            // edMax
            // 
            this.edMax.Enabled = false;
            this.edMax.Location = new System.Drawing.Point(100, 41);
            this.edMax.Name = "edMax";
            this.edMax.Size = new System.Drawing.Size(39, 20);
            this.edMax.TabIndex = 50;
            this.edMax.Leave += new System.EventHandler(this.edMax_Leave);
            // 
            // labMax
            // 
            this.labMax.AutoSize = true;
            this.labMax.Location = new System.Drawing.Point(70, 44);
            this.labMax.Name = "labMax";
            this.labMax.Size = new System.Drawing.Size(30, 13);
            this.labMax.TabIndex = 49;
            this.labMax.Text = "Max:";
            // 
            // edMin
            // 
            this.edMin.Enabled = false;
            this.edMin.Location = new System.Drawing.Point(30, 41);
            this.edMin.Name = "edMin";
            this.edMin.Size = new System.Drawing.Size(39, 20);
            this.edMin.TabIndex = 48;
            this.edMin.Leave += new System.EventHandler(this.edMin_Leave);
            // 
            // labMin
            // 
            this.labMin.AutoSize = true;
            this.labMin.Location = new System.Drawing.Point(3, 44);
            this.labMin.Name = "labMin";
            this.labMin.Size = new System.Drawing.Size(27, 13);
            this.labMin.TabIndex = 47;
            this.labMin.Text = "Min:";
            // 
            // chkAutoScale
            // 
            this.chkAutoScale.AutoSize = true;
            this.chkAutoScale.Checked = true;
            this.chkAutoScale.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoScale.Location = new System.Drawing.Point(54, 19);
            this.chkAutoScale.Name = "chkAutoScale";
            this.chkAutoScale.Size = new System.Drawing.Size(48, 17);
            this.chkAutoScale.TabIndex = 46;
            this.chkAutoScale.Text = "Auto";
            this.chkAutoScale.UseVisualStyleBackColor = true;
            this.chkAutoScale.CheckedChanged += new System.EventHandler(this.chkAutoScale_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.labChannel);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(594, 434);
            this.panel1.TabIndex = 56;
            // 
            // labChannel
            // 
            this.labChannel.AutoSize = true;
            this.labChannel.Location = new System.Drawing.Point(282, 59);
            this.labChannel.Name = "labChannel";
            this.labChannel.Size = new System.Drawing.Size(46, 13);
            this.labChannel.TabIndex = 21;
            this.labChannel.Text = "Channel";
            // 
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Location = new System.Drawing.Point(278, 42);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(76, 13);
            this.labDate.TabIndex = 20;
            this.labDate.Text = "StartEndDates";
            // 
            // butCapture
            // 
            this.butCapture.AutoSize = true;
            this.butCapture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.butCapture.ButtonDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butCapture.ButtonImage = global::SiteAnalyzer.Properties.Resources.j0441489;
            this.butCapture.ButtonScalling = new System.Drawing.Size(24, 24);
            this.butCapture.ButtonText = "Capture";
            this.butCapture.LastFileName = "";
            this.butCapture.Location = new System.Drawing.Point(629, 483);
            this.butCapture.Name = "butCapture";
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.TabIndex = 55;
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(248, 455);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(209, 68);
            this.grpZoomSettings.TabIndex = 66;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Zoom Settings";
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(168, 40);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 5;
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(168, 14);
            this.butSetZoom.Name = "butSetZoom";
            this.butSetZoom.Size = new System.Drawing.Size(35, 23);
            this.butSetZoom.TabIndex = 4;
            this.butSetZoom.Text = "Set";
            this.butSetZoom.UseVisualStyleBackColor = true;
            this.butSetZoom.Click += new System.EventHandler(this.butSetZoom_Click);
            // 
            // labZoomEnd
            // 
            this.labZoomEnd.AutoSize = true;
            this.labZoomEnd.Location = new System.Drawing.Point(9, 43);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 3;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(6, 20);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 2;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(38, 40);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(124, 20);
            this.dtZoomEnd.TabIndex = 1;
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(38, 17);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(124, 20);
            this.dtZoomStart.TabIndex = 0;
            // 
            // Power
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(734, 542);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.grpScaling);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.butResetZoom);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.chkSinglePhase);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Power";
            this.ShowInTaskbar = false;
            this.Text = "Power";
            this.Load += new System.EventHandler(this.Power_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Power_Paint);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Power_Scroll);
            this.SizeChanged += new System.EventHandler(this.Power_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.Power_VisibleChanged);
            this.Resize += new System.EventHandler(this.Power_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grpScaling.ResumeLayout(false);
            this.grpScaling.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
