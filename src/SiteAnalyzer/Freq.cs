/*
 * Windows Forms page that charts AC frequency for up to three lines (L1 to L3), each as Min, Max
 * and Avg series, read from per-line log files in the site folder. Each file is either
 * tab-separated text (.log) or binary (.lgd). FillForm finds the log span and which line files
 * exist and fills the date list. FillChart then builds a ChartCfg from the checkboxes, the zoom
 * window and the Y-range menu, and FillChart(chart, cfg) calls GetData once per line to read,
 * optionally compress and collect samples into FreqData lists before adding them as series. Zoom
 * is a history list moved by mouse drags, the date pickers and the back and forward buttons, and
 * the same read-and-fill path also feeds printing, script PNG and PDF output and CSV export. The
 * fields m_FVer, m_LogInterval and m_LogEntrySize are rewritten by each file read, so the last
 * file read decides how later code parses, labels and enables data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data;
using System.IO;
using System.Windows.Forms;

using CalreRen;

namespace SiteAnalyzer
{
	/// <summary>
	/// Its public methods (FillForm, NewSite, Import, ZoomAdd, SetupCharts, RefreshOnConfigLoad and
	/// the Script methods) are the entry points; everything else is an event handler or a helper
	/// reached from them.
	/// </summary>
	public class Freq : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button butZoomForward;
		private System.Windows.Forms.Button butZoomBack;
		private System.Windows.Forms.Button butResetZoom;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listBox1;
		/// <summary>
		/// Span of the L1 log as set through GetStartEnd. FillDateListBox lists one entry per
		/// calendar day in it, GetZoomStartEnd uses it for "Full Range", and FillChart treats a
		/// StartDate of DateTime.MaxValue as no data and blanks the labels.
		/// </summary>
		private System.DateTime StartDate;
		private System.DateTime EndDate;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The on-screen chart. Series, axes, regions, tooltips and drag zoom all act on it;
		/// printing uses the separate m_PrintChart instead.
		/// </summary>
		private C1.Win.C1Chart.C1Chart c1Chart1;
        /// <summary>
        /// Bytes per binary record, set by ReadBinaryHeader: 8 without the version marker, 16 with
        /// it. The readers use it to skip the rest of an interval-change record after its time and
        /// interval words.
        /// </summary>
        private int m_LogEntrySize;
        /// <summary>
        /// Prefix of a text-log comment line whose number after the colon is a new log interval in
        /// seconds. Other lines starting with a comma are skipped by the text readers.
        /// </summary>
        public const string LOG_INTERVAL_STRING = ",,LogInterval:";
        /// <summary>
        /// These four strings are the 20-byte text fields at the start of a binary log, filled by
        /// ReadBinaryHeader; no other code in this class reads them.
        /// </summary>
        protected string m_EPAID;
        protected string m_SiteID;
        protected string m_EPAVersion;
        protected string m_Model;
        /// <summary>
        /// Log format version. At 0 each record has one value, which is drawn as a single "AC
        /// Frequency" series; above 0 each record has min, max and avg. It is set by
        /// ReadBinaryHeader, by GetDataASCII (a second tab on the first data line) and by FillForm
        /// (an L2 or L3 file exists). It decides record parsing, which series Fill draws and which
        /// checkboxes DrawForm enables.
        /// </summary>
        private short m_FVer;

        /// <summary>
        /// Drag-zoom state. MouseDown sets it and records the pixel X of both ends, MouseMove moves
        /// the end for the rubber band drawn in PaintPlotArea, and MouseUp clears it. MouseMove
        /// also clears it if the left button is no longer down.
        /// </summary>
        private bool m_ZoomActive;
        private int m_ZoomStartX;
        private int m_ZoomEndX;
        /// <summary>
        /// m_ZoomStart and m_ZoomEnd are the active zoom window; MinValue and MaxValue mean no
        /// zoom, and GetZoomStartEnd then falls back to the list box selection. m_ZoomStartt holds
        /// the data time under the pointer when a drag starts.
        /// </summary>
        private DateTime m_ZoomStart = DateTime.MinValue;
        private DateTime m_ZoomStartt = DateTime.MinValue;
        private DateTime m_ZoomEnd = DateTime.MaxValue;

        /// <summary>
        /// Seconds between samples. It is refreshed by every file read and by interval-change
        /// entries inside a file. MouseUp also uses it to reject drags covering five samples or
        /// fewer.
        /// </summary>
        private int m_LogInterval;

        /// <summary>
        /// Print options stored under the "Freq" key. They are read in the constructor, handed to
        /// the print dialog and written back after a preview.
        /// </summary>
        private PrintSetupReg m_PrintSetupReg;
        private Annotations m_c1Chart1Annot;

        /// <summary>
        /// True only while SetupCharts sets the checkboxes, so CheckedChanged skips its redraw;
        /// SetupCharts then redraws once.
        /// </summary>
        private bool m_InitChans;
        /// <summary>
        /// Set by FillForm and cleared by NewSite. Activated and ZoomAdd call FillForm while it is
        /// false, so a new site is read on first use.
        /// </summary>
        private bool m_FormFilled;
        private string m_ExportFile = "";

        /// <summary>
        /// Three colours per line in Min, Max, Avg order. GetSeriesColor indexes it as chan*3 +
        /// kind, so L2 Max (chan index 1, kind 1) gets entry 4, Firebrick.
        /// </summary>
        public static Color[] SeriesColorTable = new Color[] {
            Color.Blue, Color.DarkSlateBlue, Color.CornflowerBlue,
            Color.Red, Color.Firebrick, Color.DarkSalmon,
            Color.Green, Color.DarkSlateGray, Color.LimeGreen };

		/// <summary>
		/// Off-screen chart used only for printing. RenderReport replaces it with a new instance
		/// and hooks its paint events each time, and butPrint_Click disposes it after the preview
		/// closes.
		/// </summary>
		private C1.Win.C1Chart.C1Chart m_PrintChart = new C1.Win.C1Chart.C1Chart();
        /// <summary>
        /// Y-axis range presets and the current range for the context-menu helper; only axis index
        /// 0 is ever used.
        /// </summary>
        YAxisRangeMenu.RangeList m_RangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.AxisRange m_AxisRange = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();

        /// <summary>
        /// While ScriptGenImage runs, DrawForm sizes the panel from these inch values instead of
        /// from the window or the global chart size.
        /// </summary>
        private bool m_ChartSizeImage;
        private float m_ChartSizeHoriz;
        private float m_ChartSizeVert;

        /// <summary>
        /// Entry i is the checkbox for channel id i+1. Ids run 1..9, three per line in Min, Max,
        /// Avg order, which matches GetChannels and the numbers passed to CheckedChanged.
        /// </summary>
        private CheckBox[] m_ChanCheckBoxes = new CheckBox[9];

        /// <summary>
        /// Coloured Y bands painted behind the data; the list is refilled from the region manager
        /// and edited in place by the Regions dialog.
        /// </summary>
        List<UViewConfigDef.ColorRegion> m_RegionList = new List<UViewConfigDef.ColorRegion>();

        /// <summary>
        /// Per line, whether a Freq&lt;n&gt;.log or Freq&lt;n&gt;.lgd file exists. FillForm sets it
        /// and DrawForm uses it to enable that line's three checkboxes when m_FVer &gt; 0.
        /// </summary>
        private bool[] m_Enabled = new bool[3];

        /// <summary>
        /// One zoom history entry. A start of MinValue with an end of MaxValue stands for the
        /// unzoomed view.
        /// </summary>
        private class ZoomLoc
        {
            public DateTime start;
            public DateTime end;

            public ZoomLoc() { }
        }
        /// <summary>
        /// Zoom history and the current position in it. ZoomSet writes at a position and drops
        /// every later entry, so zooming after stepping back discards the forward steps.
        /// </summary>
        private List<ZoomLoc> ZoomList = new List<ZoomLoc>();
        private int ZoomIdx = 0;

        /// <summary>
        /// Lowest and highest value seen per line, index 0 low and index 1 high. The low starts at
        /// float.MaxValue, which SetYRange and GetHeaderStrings take to mean no data for that line;
        /// the high starts at 0.
        /// </summary>
        public class HeaderInfo
        {
            public float[] l1lohivals = new float[2];
            public float[] l2lohivals = new float[2];
            public float[] l3lohivals = new float[2];

            public HeaderInfo()
            {
                l1lohivals[0] = System.Single.MaxValue;
                l1lohivals[1] = 0.0f;
                l2lohivals[0] = System.Single.MaxValue;
                l2lohivals[1] = 0.0f;
                l3lohivals[0] = System.Single.MaxValue;
                l3lohivals[1] = 0.0f;
            }
        }

        /// <summary>
        /// Output of one line's read: paired time and value lists for Min, Max and Avg. Points
        /// added directly by the readers go to both lists of a pair together. A value of
        /// float.MaxValue (or NaN in an uncompressed binary read) marks a gap.
        /// </summary>
        private class FreqData
        {
            public HeaderInfo headerinfo;
            public List<DateTime> dtminList;
            public List<DateTime> dtmaxList;
            public List<DateTime> dtavgList;
            public List<float> freqminList;
            public List<float> freqmaxList;
            public List<float> freqavgList;

            public FreqData()
            {
                Reset();
            }

            public void Reset()
            {
                this.headerinfo = new HeaderInfo();
                this.dtminList = new List<DateTime>();
                this.dtmaxList = new List<DateTime>();
                this.dtavgList = new List<DateTime>();
                this.freqminList = new List<float>();
                this.freqmaxList = new List<float>();
                this.freqavgList = new List<float>();
            }
        }

        /// <summary>
        /// Everything one chart build needs: the time window, the selected channel ids 1..9,
        /// whether to compress, the Y-axis settings, the HeaderInfo that the reads fill with lo/hi
        /// values and the site info for the print header.
        /// </summary>
        private class ChartCfg
        {
            public DateTime dtstart;
            public DateTime dtend;
            public List<int> channellist;
            public HeaderInfo hdr;
            public bool compress;
            public bool yaxisauto;
            public string yaxismin;
            public string yaxismax;
            public SiteInfo siteinfo;

            public ChartCfg()
            {
                Reset();
            }

            /// <summary>
            /// Builds a configuration for a scripted report page; see Set for what is copied.
            /// </summary>
            public ChartCfg(ScriptReportDefs.ReportScript rs, ScriptReportDefs.ACFreqPage acfreqpage)
            {
                Set(rs, acfreqpage);
            }

            /// <summary>
            /// Starts from Reset, so compression stays on and hdr is new. It then copies the script
            /// window, the page's channels (element by element into a new list) and its Y-axis
            /// settings, and takes the main form's current site info.
            /// </summary>
            public void Set(ScriptReportDefs.ReportScript rs, ScriptReportDefs.ACFreqPage acfreqpage)
            {
                Reset();
                this.dtstart = rs.startdate;
                this.dtend = rs.enddate;
                for (int i = 0; i < acfreqpage.channels.Count; i++)
                {
                    this.channellist.Add(acfreqpage.channels[i]);
                }
                this.yaxisauto = acfreqpage.yaxisauto;
                this.yaxismin = acfreqpage.yaxismin;
                this.yaxismax = acfreqpage.yaxismax;
                this.siteinfo = MainForm.m_SiteInfo;
            }

            /// <summary>
            /// Defaults mean the full time range, an automatic Y axis, compression on and no
            /// channels selected.
            /// </summary>
            public void Reset()
            {
                this.dtstart = System.DateTime.MinValue;
                this.dtend = System.DateTime.MaxValue;
                this.channellist = new List<int>();
                this.compress = true;
                this.yaxisauto = true;
                this.yaxismin = "";
                this.yaxismax = "";
                this.hdr = new HeaderInfo();
                this.siteinfo = new SiteInfo();
            }

        }

        /// <summary>
        /// Builds the controls and maps the nine checkboxes into m_ChanCheckBoxes in channel id
        /// order. It then loads print settings, sets up annotations with Hz units and three ruler
        /// decimals, reads the last export path, and hooks the Y-range menu so choosing a range
        /// calls FillChart.
        /// </summary>
        public Freq()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            m_ChanCheckBoxes[0] = chkL1Min;
            m_ChanCheckBoxes[1] = chkL1Max;
            m_ChanCheckBoxes[2] = chkL1Avg;
            m_ChanCheckBoxes[3] = chkL2Min;
            m_ChanCheckBoxes[4] = chkL2Max;
            m_ChanCheckBoxes[5] = chkL2Avg;
            m_ChanCheckBoxes[6] = chkL3Min;
            m_ChanCheckBoxes[7] = chkL3Max;
            m_ChanCheckBoxes[8] = chkL3Avg;

            m_PrintSetupReg = new PrintSetupReg("Freq");
            m_PrintSetupReg.ReadRegVals();
            m_c1Chart1Annot = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetVertUnit("Hz");
            m_c1Chart1Annot.SetVerRulerDecPlaces(3);

			m_ExportFile = GetExportFPath();
            m_YAxisRangeMenu.Init("Freq", contextMenuStrip1, c1Chart1, FillChart);
            m_RangeList.regid = "RangeList";
		}

        /// <summary>
        /// Re-reads Y-range presets and regions after a configuration load, without redrawing.
        /// </summary>
        public void RefreshOnConfigLoad()
        {
            UpdateRangeLists();
            UpdateRegionLists();
        }

        /// <summary>
        /// Fetches the saved Y-range presets. If none come back, one default entry is added so the
        /// menu never starts empty.
        /// </summary>
        void UpdateRangeLists()
        {
            m_YAxisRangeMenu.GetRangeList(ref m_RangeList);
            if (m_RangeList.list.Count == 0)
            {
                m_RangeList.list.Add("58/62");
            }
        }

        /// <summary>
        /// Clears the list first because GetList is handed the same list by ref and the old regions
        /// must not remain.
        /// </summary>
        void UpdateRegionLists()
        {
            m_RegionList.Clear();
            MainForm.Get().m_RegionManager.GetList(RegionsFile.ChartID.ACFreq, ref m_RegionList);
        }

        /// <summary>
        /// Prepares the form for a newly loaded site. It loads annotations, presets and regions and
        /// resets the Y axis to automatic. In in-house mode it also warns once for each line with
        /// neither file. It always returns true; a missing file only produces a message.
        /// </summary>
        public bool Import()
        {
            m_c1Chart1Annot.Load(AnnotationFile.ChartID.ACFreq);
            UpdateRangeLists();
            UpdateRegionLists();

            m_AxisRange.auto = true;
            m_AxisRange.min = "";
            m_AxisRange.max = "";
            m_YAxisRangeMenu.SetValues(0, m_AxisRange, m_RangeList);

            if (MainForm.m_InHouse == true)
            {
                string sitepath = SitePanel.GetSitePath();
                // Ensures exactly one separator before the file name whether or not the site path
                // already ends with one.
                if (sitepath.EndsWith("\\") == false) sitepath += "\\";
                sitepath += "Freq";
                string msg = "AC Frequency log file is missing.\n";
                string fname = sitepath + "1";
                // A line counts as present if either its text .log or its binary .lgd file exists,
                // the same test GetData and FillForm use.
                if (File.Exists(fname + ".log") == false &&
                    File.Exists(fname + ".lgd") == false)
                {
                    Utils.MessageBoxShow(this, msg + fname, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                fname = sitepath + "2";
                if (File.Exists(fname + ".log") == false &&
                    File.Exists(fname + ".lgd") == false)
                {
                    Utils.MessageBoxShow(this, msg + fname, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                fname = sitepath + "3";
                if (File.Exists(fname + ".log") == false &&
                    File.Exists(fname + ".lgd") == false)
                {
                    Utils.MessageBoxShow(this, msg + fname, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads four fixed 20-byte text fields, then peeks at a 16-bit marker. When it equals the
        /// value tested below, a version word follows and records are 16 bytes; otherwise the
        /// reader steps back so those bytes are read again as record data. Returns -1 on a short
        /// field or an I/O error, else 0. A file that ends inside the marker throws
        /// EndOfStreamException, which is an IOException and so also yields -1.
        /// </summary>
        private int ReadBinaryHeader(BinaryReader br)
        {
            try
            {
                byte[] mybytes = new byte[20];
                mybytes = br.ReadBytes(20);
                // BinaryReader.ReadBytes returns fewer bytes at end of stream instead of throwing,
                // so the length check is what detects a truncated header.
                if (mybytes.Length < 20) return -1;
                m_EPAID = Utils.ByteArrayToString(mybytes);
                mybytes = br.ReadBytes(20);
                if (mybytes.Length < 20) return -1;
                m_SiteID = Utils.ByteArrayToString(mybytes);
                mybytes = br.ReadBytes(20);
                if (mybytes.Length < 20) return -1;
                m_EPAVersion = Utils.ByteArrayToString(mybytes);
                mybytes = br.ReadBytes(20);
                if (mybytes.Length < 20) return -1;
                m_Model = Utils.ByteArrayToString(mybytes);
                m_FVer = 0;
                // Defaults for files without the version marker: version 0 and 8-byte records.
                m_LogEntrySize = 8;
                Int16 id = br.ReadInt16();
                if (id == 22136)
                {
                    m_FVer = br.ReadInt16();
                    m_LogEntrySize = 16;
                }
                else
                {
                    // Rewinds the two marker bytes so the first record is read from its true
                    // start.
                    br.BaseStream.Seek(-2, System.IO.SeekOrigin.Current);
                }
            }
            catch (System.IO.IOException ex)
            {
                System.Console.WriteLine(ex);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Opens the binary file on its own just to read the log interval, closing it before
        /// returning. GetDataBinary therefore opens each .lgd twice. Returns -1 if the file cannot
        /// be opened or its header is bad, after showing a message.
        /// </summary>
        private int GetLogIntervalBinary(string fname)
        {
            Stream myStream = null;
            BinaryReader br = null;

            try
            {
                // open the file for reading... this can be very slow if file is large so do it once
                myStream = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                // MyFileOpen signals failure with null rather than an exception, so both paths
                // must be checked.
                if (myStream == null) return -1;
                br = new BinaryReader(myStream);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
                if (br != null) br.Close();
                if (myStream != null) myStream.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                myStream.Close();
                MessageBox.Show("Error reading file: " + fname, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            // The header must be read first, so that m_LogEntrySize is known and the reader sits
            // at the first record.
            int logint = RMSVolts.GetLogIntervalBinary(br, m_LogEntrySize);
            br.Close();
            myStream.Close();

            return logint;
        }

        /// <summary>
        /// Asks RMSVolts for the interval from the text file. It falls back to 300 seconds when the
        /// result is zero or negative, including when an I/O error left li at 0.
        /// </summary>
        private int GetLogIntervalASCII(string fname)
        {
            int li = 0;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fname);

                li = RMSVolts.GetLogIntervalASCII(sr);
            }
            catch (System.IO.IOException ex)
            {
                System.Console.WriteLine(ex);
                MessageBox.Show("File I/O Exception: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            if (li <= 0) li = 300;
            return li;
        }

		/// <summary>
		/// Picks the file for line chan (1..3) in the site folder, preferring text .log over binary
		/// .lgd. Returns false only when neither exists; otherwise it returns the reader's result.
		/// Results are appended to freqd's lists, and the line's lo/hi goes into freqd.headerinfo.
		/// </summary>
		private bool GetData(int chan, ChartCfg chartcfg, ref FreqData freqd)
		{
			string fname = SitePanel.GetSitePath();
            if (fname.EndsWith("\\") == false) fname += "\\";
			fname = fname + "Freq" + chan.ToString();
            if (System.IO.File.Exists(fname + ".log") == true)
            {
                return GetDataASCII(chan, fname + ".log", chartcfg, ref freqd);
            }
            else if (System.IO.File.Exists(fname + ".lgd") == true)
            {
                return GetDataBinary(chan, fname + ".lgd", chartcfg, ref freqd);
            }

            return false;
		}

        /// <summary>
        /// Reads one line's binary log and appends points that fall inside chartcfg's window. Each
        /// record is a 32-bit time and then one float (m_FVer 0) or min, max and avg floats. A time
        /// of 0xFFFFFFFF marks an interval-change record whose next int is the new interval. The
        /// loop ends at end of file, when the status dialog is cancelled, or once the step time
        /// passes the window end.
        /// </summary>
        private bool GetDataBinary(int chan, string fname, ChartCfg chartcfg, ref FreqData freqd)
        {
            bool chanenable = false;
            bool avgenable = false;
            bool dtenable = false;

            // Maps channel ids to this line's kinds: chanenable gates the Min lists (ids 1, 4, 7),
            // avgenable the Max lists (2, 5, 8) and dtenable the Avg lists (3, 6, 9).
            if (chan == 1)
            {
                chanenable = chartcfg.channellist.Contains(1);
                avgenable = chartcfg.channellist.Contains(2);
                dtenable = chartcfg.channellist.Contains(3);
            }
            else if (chan == 2)
            {
                chanenable = chartcfg.channellist.Contains(4);
                avgenable = chartcfg.channellist.Contains(5);
                dtenable = chartcfg.channellist.Contains(6);
            }
            else if (chan == 3)
            {
                chanenable = chartcfg.channellist.Contains(7);
                avgenable = chartcfg.channellist.Contains(8);
                dtenable = chartcfg.channellist.Contains(9);
            }

            // Nothing requested for this line: returns true without opening the file or touching
            // freqd, so the line's HeaderInfo slot keeps its "no data" low.
            if (chanenable == false && avgenable == false && dtenable == false) return true;

            Stream myStream = null;
            BinaryReader br = null;

            // First pass for the interval. Interval-change records met below overwrite it as the
            // read goes on.
            m_LogInterval = GetLogIntervalBinary(fname);

            try
            {
                // open the file for reading... this can be very slow if file is large so do it once
                myStream = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (myStream == null) return false;
                br = new BinaryReader(myStream);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
                if (br != null) br.Close();
                if (myStream != null) myStream.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                myStream.Close();
                MessageBox.Show("Error reading file: " + fname, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            UInt32 Time = 0;
            DateTime exTime1 = DateTime.MinValue; //lower bound
            DateTime exTime2 = DateTime.MinValue; //upper bound
            bool eof = false;
            try
            {
                while (true)
                {
                    // Skips leading interval-change records, keeping the last interval seen; the
                    // first ordinary record's time ends the loop and stays pending in exTime2.
                    Time = br.ReadUInt32();
                    if (Time != 0xFFFFFFFF) break;
                    m_LogInterval = br.ReadInt32();
                    int intRemainEventSize = m_LogEntrySize - sizeof(UInt32) - sizeof(Int32);
                    br.ReadBytes(intRemainEventSize);
                }
                // Stored times get MainForm.m_TimeOffsetSecs added before conversion, so all chart
                // times include that offset.
                exTime2 = Utils.Time_T2DateTime(Time + (uint)MainForm.m_TimeOffsetSecs);
                exTime1 = exTime2;
            }
            catch (System.IO.EndOfStreamException)
            {
                // A file with no records after the header leaves eof set, so the main loop is
                // skipped and only the "no data" lo/hi is written.
                eof = true;
            }

            HeaderInfo headerInfo = freqd.headerinfo;

            List<DateTime> dtavgList = freqd.dtavgList;
            List<DateTime> dtminList = freqd.dtminList;
            List<DateTime> dtmaxList = freqd.dtmaxList;

            List<float> freqavgList = freqd.freqavgList;
            List<float> freqminList = freqd.freqminList;
            List<float> freqmaxList = freqd.freqmaxList;

            // Bucket accumulators for compression: cmpAvg takes the value, cmpMinL1 the record's
            // min and cmpMinL2 its max. Each flush hands a bucket and its sample count to
            // RMSVolts.AddToList for the matching list pair, then resets it.
            RMSVolts.CMPMinMax cmpMinL1 = new RMSVolts.CMPMinMax();
            RMSVolts.CMPMinMax cmpMinL2 = new RMSVolts.CMPMinMax();
            RMSVolts.CMPMinMax cmpAvg = new RMSVolts.CMPMinMax();

            TimeSpan QUTM = new TimeSpan(0);
            QUTM = chartcfg.dtend.Subtract(chartcfg.dtstart);
            int counter = 0;
            // Compression bucket length is window seconds / 1200 in whole seconds, at least 1. A
            // one-day window gives 86400 / 1200 = 72 seconds; a 10-minute window gives 0, raised
            // to 1.
            int divider = (int)QUTM.TotalSeconds / 1200;

            if (divider < 1) divider = 1;
            DateTime compSeconds = chartcfg.dtstart.AddSeconds(divider);
            bool badrecord = false;
            float minall = System.Single.MaxValue;
            float maxall = 0;

            // NaN means no sample at this step; it marks a gap in the time sequence.
            float val = Single.NaN, valmin = Single.NaN, valmax = Single.NaN;

            // Starts exTime1 one interval before the first record, so the first pass sees a gap of
            // exactly one interval and takes the read branch.
            if (exTime1 != DateTime.MinValue) exTime1 = exTime1.AddSeconds(-m_LogInterval);

            while (!eof && !MainForm.Get().StatusDialog.Canceled())
            {
                // exTime3 is the time the step's value is plotted at: the record's own time after
                // a read, or the stepped time in a gap.
                DateTime exTime3 = exTime1;
                TimeSpan tsdif2 = exTime2.Subtract(exTime1);
                val = Single.NaN;
                valmin = Single.NaN;
                valmax = Single.NaN;
                // A gap of at most one interval means the pending record is due. Its values and
                // the next record's time are read, and exTime1 and exTime2 move up one record.
                // Otherwise exTime1 steps one interval forward with no value, which produces a gap
                // step.
                if (tsdif2.TotalSeconds <= m_LogInterval)
                {
                    try
                    {
                        exTime3 = exTime2;
                        val = br.ReadSingle();
                        // Versioned records hold min, max and avg in that order; val ends up as
                        // the avg.
                        if (m_FVer > 0)
                        {
                            valmin = val;
                            valmax = br.ReadSingle();
                            val = br.ReadSingle();
                        }
                        badrecord = false;
                        // Interval-change records can sit between data records; they update
                        // m_LogInterval for the following steps and are skipped.
                        while (true)
                        {
                            Time = br.ReadUInt32();
                            if (Time != 0xFFFFFFFF) break;
                            m_LogInterval = br.ReadInt32();
                            int intRemainEventSize = m_LogEntrySize - sizeof(UInt32) - sizeof(Int32);
                            br.ReadBytes(intRemainEventSize);
                        }
                        exTime1 = exTime2;
                        exTime2 = Utils.Time_T2DateTime(Time + (uint)MainForm.m_TimeOffsetSecs);
                    }
                    catch (System.IO.EndOfStreamException)
                    {
                        // End of file while reading either the values or the next time. If the
                        // values were read, the sample is still used below with the last record's
                        // time.
                        eof = true;
                    }
                }
                else
                {
                    exTime1 = exTime1.AddSeconds(m_LogInterval);
                }

                // Good samples always pass. A NaN passes only when the previous step was good, so
                // a run of missing steps yields a single gap marker.
                if (!badrecord || !Single.IsNaN(val))
                {
                    // Window test on exTime1. After a read it equals the sample time exTime3;
                    // after a gap step it is one interval past it.
                    if (exTime1 >= chartcfg.dtstart && exTime1 <= chartcfg.dtend)
                    {
                        if (chartcfg.compress == true)
                        {
                            if (!Single.IsNaN(val))
                            {
                                cmpAvg.Add(val, exTime3);
                                if (m_FVer > 0)
                                {
                                    cmpMinL1.Add(valmin, exTime3);
                                    cmpMinL2.Add(valmax, exTime3);
                                }
                                counter++;
                            }

                            bool add = false;
                            // A gap first flushes any partial bucket so samples on either side are
                            // not merged. It then appends float.MaxValue at the gap time to each
                            // enabled list, which breaks the plotted line there.
                            if (Single.IsNaN(val))
                            {
                                if (counter > 0)
                                {
                                    if (dtenable) RMSVolts.AddToList(freqavgList, dtavgList, counter, cmpAvg);
                                    if (m_FVer > 0)
                                    {
                                        if (chanenable) RMSVolts.AddToList(freqminList, dtminList, counter, cmpMinL1);
                                        if (avgenable) RMSVolts.AddToList(freqmaxList, dtmaxList, counter, cmpMinL2);
                                    }
                                }
                                if (dtenable)
                                {
                                    freqavgList.Add(float.MaxValue);
                                    dtavgList.Add(exTime3);
                                }
                                if (m_FVer > 0)
                                {
                                    if (chanenable)
                                    {
                                        freqminList.Add(float.MaxValue);
                                        dtminList.Add(exTime3);
                                    }
                                    if (avgenable)
                                    {
                                        freqmaxList.Add(float.MaxValue);
                                        dtmaxList.Add(exTime3);
                                    }
                                }
                                add = true;
                            }
                            else if (exTime3.CompareTo(compSeconds) >= 0 || eof)
                            // Enough samples for the compressed chart collected
                            {
                                if (dtenable) RMSVolts.AddToList(freqavgList, dtavgList, counter, cmpAvg);
                                if (m_FVer > 0)
                                {
                                    if (chanenable) RMSVolts.AddToList(freqminList, dtminList, counter, cmpMinL1);
                                    if (avgenable) RMSVolts.AddToList(freqmaxList, dtmaxList, counter, cmpMinL2);
                                }
                                add = true;
                            }
                            if (add == true)
                            {
                                // The next bucket ends divider seconds after this flush's sample
                                // time. With divider 72 and a flush at 10:00:00, later samples up
                                // to just before 10:01:12 share the next bucket.
                                compSeconds = exTime3.AddSeconds(divider);
                                cmpAvg.Reset();
                                if (m_FVer > 0)
                                {
                                    cmpMinL1.Reset();
                                    cmpMinL2.Reset();
                                }
                                counter = 0;
                            }
                        }
                        else
                        {
                            // Uncompressed path, used by the export, appends every sample that
                            // passes, including a gap step's NaN, at its own time.
                            if (dtenable)
                            {
                                freqavgList.Add(val);
                                dtavgList.Add(exTime3);
                            }
                            if (m_FVer > 0)
                            {
                                if (chanenable)
                                {
                                    freqminList.Add(valmin);
                                    dtminList.Add(exTime3);
                                }
                                if (avgenable)
                                {
                                    freqmaxList.Add(valmax);
                                    dtmaxList.Add(exTime3);
                                }
                            }
                        }

                        // Lo/hi tracking over the enabled kinds ignores zero and NaN. A line whose
                        // enabled values are all zero or missing keeps low float.MaxValue and high
                        // 0.
                        if (dtenable && val != 0 && !Single.IsNaN(val))
                        {
                            if (val < minall) minall = val;
                            if (val > maxall) maxall = val;
                        }

                        if (m_FVer > 0)
                        {
                            if (chanenable && !Single.IsNaN(valmin) && valmin != 0)
                            {
                                if (valmin < minall) minall = valmin;
                                if (valmin > maxall) maxall = valmin;
                            }

                            if (avgenable && !Single.IsNaN(valmax) && valmax != 0)
                            {
                                if (valmax < minall) minall = valmax;
                                if (valmax > maxall) maxall = valmax;
                            }
                        }
                    }
                }

                // After a gap step, exTime1 jumps to the pending record's time so the next pass
                // reads it; after a good step it moves one interval on. With a 60 s interval and
                // records at 10:00, 10:01 and 10:05: both early records are plotted, the pass
                // after 10:01 finds a 3-minute gap, emits one marker at 10:02, jumps to 10:05 and
                // reads it.
                badrecord = Single.IsNaN(val);

                if (badrecord) exTime1 = exTime2;
                else exTime1 = exTime1.AddSeconds(m_LogInterval);

                // If stepping has put exTime1 more than one interval past the pending record, it
                // is pulled back to that record's time.
                TimeSpan tslog = exTime1.Subtract(exTime2);
                if (tslog.TotalSeconds > m_LogInterval) exTime1 = exTime2;

                // Past the window end nothing more can be plotted, so the loop stops without
                // reading the rest of the file.
                if (exTime1 > chartcfg.dtend) eof = true;
            }

            br.Close();
            myStream.Close();

            // Flushes the last partial bucket so samples after the final flush are not lost.
            if (chartcfg.compress == true)
            {
                if (counter > 0)
                {
                    if (dtenable) RMSVolts.AddToList(freqavgList, dtavgList, counter, cmpAvg);
                    if (m_FVer > 0)
                    {
                        if (chanenable) RMSVolts.AddToList(freqminList, dtminList, counter, cmpMinL1);
                        if (avgenable) RMSVolts.AddToList(freqmaxList, dtmaxList, counter, cmpMinL2);
                    }
                }
            }

            // Writes this line's lo/hi into its slot of the HeaderInfo shared through
            // chartcfg.hdr, replacing any earlier value for that line.
            if (chanenable | avgenable | dtenable)
            {
                if (chan == 1)
                {
                    headerInfo.l1lohivals[0] = minall;
                    headerInfo.l1lohivals[1] = maxall;
                }
                else if (chan == 2)
                {
                    headerInfo.l2lohivals[0] = minall;
                    headerInfo.l2lohivals[1] = maxall;
                }
                else if (chan == 3)
                {
                    headerInfo.l3lohivals[0] = minall;
                    headerInfo.l3lohivals[1] = maxall;
                }
            }

            return true;
        }

        /// <summary>
        /// Text counterpart of GetDataBinary, with the same stepping, gap-marker, compression and
        /// lo/hi rules. Data lines hold a date/time, a tab, then either one value or tab-separated
        /// min, max and avg. Lines starting with a comma are comments, and only LOG_INTERVAL_STRING
        /// lines among them are used. Missing steps use float.MaxValue instead of NaN. Only
        /// IOException is caught; other errors, such as a malformed number, leave after finally
        /// closes the reader.
        /// </summary>
        private bool GetDataASCII(int chan, string fname, ChartCfg chartcfg, ref FreqData freqd)
        {
            bool chanenable = false;
            bool avgenable = false;
            bool dtenable = false;

            if (chan == 1)
            {
                chanenable = chartcfg.channellist.Contains(1);
                avgenable = chartcfg.channellist.Contains(2);
                dtenable = chartcfg.channellist.Contains(3);
            }
            else if (chan == 2)
            {
                chanenable = chartcfg.channellist.Contains(4);
                avgenable = chartcfg.channellist.Contains(5);
                dtenable = chartcfg.channellist.Contains(6);
            }
            else if (chan == 3)
            {
                chanenable = chartcfg.channellist.Contains(7);
                avgenable = chartcfg.channellist.Contains(8);
                dtenable = chartcfg.channellist.Contains(9);
            }

            if (chanenable == false && avgenable == false && dtenable == false) return true;

            // Initial interval from the file, possibly the 300-second fallback; interval comment
            // lines met later override it.
            m_LogInterval = GetLogIntervalASCII(fname);

            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fname);
                string line = sr.ReadLine();
                if (line != null) line = line.Trim();

                DateTime exTime1 = DateTime.MinValue, exTime2 = DateTime.MinValue;
                // Scans to the first data line, meaning one whose first tab is past column 0. Its
                // time seeds both exTime1 and exTime2, and the scan stops with that line kept for
                // the main loop.
                while (line != null)
                {
                    line = line.Trim();
                    if (line != "")
                    {
                        if (line[0] == ',')
                        {
                            // Takes the text after the first colon as the new interval in seconds.
                            if (line.StartsWith(LOG_INTERVAL_STRING)) m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                        }
                        else
                        {
                            int idx = line.IndexOf('\t');
                            if (idx > 0)
                            {
                                try
                                {
                                    // A date that fails to parse leaves both times at MinValue,
                                    // which also skips the one-interval back-step below.
                                    exTime2 = exTime1 = Convert.ToDateTime(line.Substring(0, idx));
                                }
                                catch (System.Exception ex)
                                {
                                    System.Console.WriteLine(ex);
                                }
                                int idx2 = line.IndexOf('\t', idx + 1);
                                // A second tab marks min/max/avg format. m_FVer is only ever
                                // raised to 1 here, never lowered.
                                if (idx2 > 0) m_FVer = 1;
                                break;
                            }
                        }
                    }
                    line = sr.ReadLine();
                }

                HeaderInfo headerInfo = freqd.headerinfo;

                List<DateTime> dtavgList = freqd.dtavgList;
                List<DateTime> dtminList = freqd.dtminList;
                List<DateTime> dtmaxList = freqd.dtmaxList;

                List<float> freqavgList = freqd.freqavgList;
                List<float> freqminList = freqd.freqminList;
                List<float> freqmaxList = freqd.freqmaxList;

                RMSVolts.CMPMinMax cmpMinL1 = new RMSVolts.CMPMinMax();
                RMSVolts.CMPMinMax cmpMinL2 = new RMSVolts.CMPMinMax();
                RMSVolts.CMPMinMax cmpAvg = new RMSVolts.CMPMinMax();

                TimeSpan QUTM = new TimeSpan(0);
                QUTM = chartcfg.dtend.Subtract(chartcfg.dtstart);
                int counter = 0;
                int divider = (int)QUTM.TotalSeconds / 1200;

                if (divider < 1) divider = 1;
                DateTime compSeconds = chartcfg.dtstart.AddSeconds(divider);
                // No data line was found, so the main loop is skipped.
                bool eof = line == null;
                bool badrecord = false;
                float minall = System.Single.MaxValue;
                float maxall = 0;

                // float.MaxValue is this reader's "no sample" value, the same value later treated
                // as a gap by the tooltip and the export.
                float val = float.MaxValue, valmin = float.MaxValue, valmax = float.MaxValue;
                if (exTime1 != DateTime.MinValue) exTime1 = exTime1.AddSeconds(-m_LogInterval);

                while (!eof && !MainForm.Get().StatusDialog.Canceled())
                {
                    DateTime exTime3 = exTime1;
                    int ind = 0;
                    int idx = line.IndexOf('\t');
                    TimeSpan tsdif2 = exTime2.Subtract(exTime1);
                    valmin = float.MaxValue;
                    valmax = float.MaxValue;
                    val = float.MaxValue;
                    // Due record: the fields are taken between successive tabs, and the last field
                    // may run to the end of the line.
                    if (tsdif2.TotalSeconds <= m_LogInterval)
                    {
                        exTime3 = exTime2;
                        ind = idx + 1;
                        idx = line.IndexOf('\t', ind);
                        if (idx < 0) idx = line.Length;
                        if (m_FVer == 0) val = Convert.ToSingle(line.Substring(ind, idx - ind));
                        else
                        {
                            valmin = Convert.ToSingle(line.Substring(ind, idx - ind));
                            ind = idx + 1;
                            idx = line.IndexOf('\t', ind);
                            valmax = Convert.ToSingle(line.Substring(ind, idx - ind));
                            ind = idx + 1;
                            idx = line.IndexOf('\t', ind);
                            if (idx < 0) idx = line.Length;
                            val = Convert.ToSingle(line.Substring(ind, idx - ind));
                        }
                        badrecord = false;
                        // Advances to the next data line, applying interval comments on the way;
                        // its leading time becomes the new pending exTime2. At end of file line
                        // stays null and the times stay put, so this sample is the last one.
                        while (true)
                        {
                            line = sr.ReadLine();
                            if (line == null) break;
                            line = line.Trim();
                            if (line != "")
                            {
                                if (line[0] == ',')
                                {
                                    if (line.StartsWith(LOG_INTERVAL_STRING)) m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                                }
                                else
                                {
                                    if (line.IndexOf('\t') > 0) break;
                                }
                            }
                        }
                        if (line != null)
                        {
                            exTime1 = exTime2;
                            exTime2 = Convert.ToDateTime(line.Substring(0, line.IndexOf('\t')));
                        }
                    }
                    else
                    {
                        exTime1 = exTime1.AddSeconds(m_LogInterval);
                    }

                    // Same pass rule as the binary reader: good samples always pass, and only the
                    // first of a run of missing steps becomes a marker.
                    if (badrecord == false || val != float.MaxValue)
                    {
                        if (exTime1 >= chartcfg.dtstart && exTime1 <= chartcfg.dtend)
                        {
                            if (chartcfg.compress == true)
                            {
                                if (val != float.MaxValue)
                                {
                                    cmpAvg.Add(val, exTime3);
                                    if (m_FVer > 0)
                                    {
                                        cmpMinL1.Add(valmin, exTime3);
                                        cmpMinL2.Add(valmax, exTime3);
                                    }
                                    counter++;
                                }

                                bool add = false;
                                if (val == float.MaxValue)
                                {
                                    if (counter > 0)
                                    {
                                        if (dtenable) RMSVolts.AddToList(freqavgList, dtavgList, counter, cmpAvg);
                                        if (m_FVer > 0)
                                        {
                                            if (chanenable) RMSVolts.AddToList(freqminList, dtminList, counter, cmpMinL1);
                                            if (avgenable) RMSVolts.AddToList(freqmaxList, dtmaxList, counter, cmpMinL2);
                                        }
                                    }
                                    if (dtenable)
                                    {
                                        freqavgList.Add(float.MaxValue);
                                        dtavgList.Add(exTime3);
                                    }
                                    if (m_FVer > 0)
                                    {
                                        if (chanenable)
                                        {
                                            freqminList.Add(float.MaxValue);
                                            dtminList.Add(exTime3);
                                        }
                                        if (avgenable)
                                        {
                                            freqmaxList.Add(float.MaxValue);
                                            dtmaxList.Add(exTime3);
                                        }
                                    }
                                    add = true;
                                }
                                else if (exTime3.CompareTo(compSeconds) >= 0)
                                // Enough samples for the compressed chart collected
                                {
                                    if (dtenable) RMSVolts.AddToList(freqavgList, dtavgList, counter, cmpAvg);
                                    if (m_FVer > 0)
                                    {
                                        if (chanenable) RMSVolts.AddToList(freqminList, dtminList, counter, cmpMinL1);
                                        if (avgenable) RMSVolts.AddToList(freqmaxList, dtmaxList, counter, cmpMinL2);
                                    }
                                    add = true;
                                }
                                if (add == true)
                                {
                                    compSeconds = exTime3.AddSeconds(divider);
                                    cmpAvg.Reset();
                                    if (m_FVer > 0)
                                    {
                                        cmpMinL1.Reset();
                                        cmpMinL2.Reset();
                                    }
                                    counter = 0;
                                }
                            }
                            else
                            {
                                if (dtenable)
                                {
                                    freqavgList.Add(val);
                                    dtavgList.Add(exTime3);
                                }
                                if (m_FVer > 0)
                                {
                                    if (chanenable)
                                    {
                                        freqminList.Add(valmin);
                                        dtminList.Add(exTime3);
                                    }
                                    if (avgenable)
                                    {
                                        freqmaxList.Add(valmax);
                                        dtmaxList.Add(exTime3);
                                    }
                                }
                            }

                            if (dtenable && val != 0 && val != float.MaxValue)
                            {
                                if (val < minall) minall = val;
                                if (val > maxall) maxall = val;
                            }

                            if (m_FVer > 0)
                            {
                                if (chanenable && valmin != 0 && valmin != System.Single.MaxValue)
                                {
                                    if (valmin < minall) minall = valmin;
                                    if (valmin > maxall) maxall = valmin;
                                }
                                if (avgenable && valmax != 0 && valmax != System.Single.MaxValue)
                                {
                                    if (valmax > maxall) maxall = valmax;
                                    if (valmax < minall) minall = valmax;
                                }
                            }
                        }
                    }

                    // Same time advance as the binary reader: jump to the pending record after a
                    // gap, otherwise move one interval.
                    badrecord = val == float.MaxValue;

                    if (badrecord) exTime1 = exTime2;
                    else exTime1 = exTime1.AddSeconds(m_LogInterval);

                    TimeSpan tslog = exTime1.Subtract(exTime2);
                    if (tslog.TotalSeconds > m_LogInterval) exTime1 = exTime2;

                    // A null line means the last sample was just handled, so the loop ends after
                    // this pass.
                    if (line == null) eof = true;
                    if (exTime1 > chartcfg.dtend) eof = true;
                }

                // Flushes the last partial bucket.
                if (chartcfg.compress == true)
                {
                    if (counter > 0)
                    {
                        if (dtenable) RMSVolts.AddToList(freqavgList, dtavgList, counter, cmpAvg);
                        if (m_FVer > 0)
                        {
                            if (chanenable) RMSVolts.AddToList(freqminList, dtminList, counter, cmpMinL1);
                            if (avgenable) RMSVolts.AddToList(freqmaxList, dtmaxList, counter, cmpMinL2);
                        }
                    }
                }

                if (chanenable | avgenable | dtenable)
                {
                    if (chan == 1)
                    {
                        headerInfo.l1lohivals[0] = minall;
                        headerInfo.l1lohivals[1] = maxall;
                    }
                    else if (chan == 2)
                    {
                        headerInfo.l2lohivals[0] = minall;
                        headerInfo.l2lohivals[1] = maxall;
                    }
                    else if (chan == 3)
                    {
                        headerInfo.l3lohivals[0] = minall;
                        headerInfo.l3lohivals[1] = maxall;
                    }
                }
            }
            catch (System.IO.IOException ex)
            {
                System.Console.WriteLine(ex);
                MessageBox.Show("File I/O Exception: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }

            // Returns true even after an I/O error has been reported, so callers still draw
            // whatever was appended.
            return true;
        }

		/// <summary>
		/// Adds one series to the first chart group, with no symbols, line thickness 2 and the
		/// given colour, copying both arrays in. An empty time array adds nothing.
		/// </summary>
		private void AddSeries(C1.Win.C1Chart.C1Chart ch, DateTime[] datevals, float[] vals, string label, Color seriescolor)
		{
            if (datevals.Length == 0) return;
			C1.Win.C1Chart.ChartDataSeries cds = new C1.Win.C1Chart.ChartDataSeries();
            C1.Win.C1Chart.ChartSymbolStyle cs = new C1.Win.C1Chart.ChartSymbolStyle();
            C1.Win.C1Chart.ChartLineStyle cl = new C1.Win.C1Chart.ChartLineStyle();
            cs.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
            cds.SymbolStyle = cs;
            cl.Color = Color.Black;
            cl.Thickness = 2;
            cds.LineStyle = cl;
            cds.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
			cds.Label = label;
			cds.X.CopyDataIn(datevals);
            cds.Y.CopyDataIn(vals);
            cds.LineStyle.Color = seriescolor;
            cds.LineStyle.MiterLimit = 0;
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(cds);
		}

        Color GetSeriesColor(int chan, int mmaid)
        {
            return SeriesColorTable[(chan * 3) + mmaid];
        }

		/// <summary>
		/// With m_FVer 0 only the Avg lists are filled, and each non-empty one is drawn as "AC
		/// Frequency" in the first colour. Otherwise each non-empty Min, Max and Avg list becomes
		/// "L&lt;n&gt; Min/Max/Avg" in that line's three colours from SeriesColorTable.
		/// </summary>
		private void Fill(C1.Win.C1Chart.C1Chart ch, int chan, ChartCfg chartcfg, DateTime[] dtvals, float[] freqvals, DateTime[] dtminvals, float[] minvals, DateTime[] dtmaxvals, float[] maxvals)
		{
            if (m_FVer == 0)
            {
                if (freqvals.Length != 0)
                {
                    AddSeries(ch, dtvals, freqvals, "AC Frequency", GetSeriesColor(0, 0));
                }
            }
            else
            {
                string lab = "L" + chan.ToString();
                if (minvals.Length != 0)
                {
                    AddSeries(ch, dtminvals, minvals, lab + " Min", GetSeriesColor(chan - 1, 0));
                }
                if (maxvals.Length != 0)
                {
                    AddSeries(ch, dtmaxvals, maxvals, lab + " Max", GetSeriesColor(chan - 1, 1));
                }
                if (freqvals.Length != 0)
                {
                    AddSeries(ch, dtvals, freqvals, lab + " Avg", GetSeriesColor(chan - 1, 2));
                }
            }
		}

		/// <summary>
		/// Returns the active zoom window when there is one. Otherwise it returns the whole log
		/// span for "Full Range", or for a selected day D the range D 00:00 to D+1 00:00.
		/// </summary>
		public void GetZoomStartEnd(ref DateTime dtStart, ref DateTime dtEnd)
		{
			dtStart = m_ZoomStart;
			dtEnd = m_ZoomEnd;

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
					dtEnd = Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1.0);
				}
			}
		}

        /// <summary>
        /// Rebuilds the list of selected channel ids in id order, 1..9, from the nine checkboxes.
        /// </summary>
        void GetChannels(ref List<int> chans)
        {
            chans.Clear();

            if (chkL1Min.Checked) chans.Add(1);
            if (chkL1Max.Checked) chans.Add(2);
            if (chkL1Avg.Checked) chans.Add(3);
            if (chkL2Min.Checked) chans.Add(4);
            if (chkL2Max.Checked) chans.Add(5);
            if (chkL2Avg.Checked) chans.Add(6);
            if (chkL3Min.Checked) chans.Add(7);
            if (chkL3Max.Checked) chans.Add(8);
            if (chkL3Avg.Checked) chans.Add(9);
        }

        /// <summary>
        /// Combines the lo/hi of every line whose low is not float.MaxValue. In automatic mode, or
        /// when either limit text is blank, it pads the combined span by 10% on each side, with a
        /// span floor of 0.01. Lo 59.95 and hi 60.05 give a span of 0.1 and an axis from 59.94 to
        /// 60.06; with no data the axis runs from 0 to 60.
        /// </summary>
        private void SetYRange(C1.Win.C1Chart.C1Chart ch, ChartCfg chartcfg)
        {
            float yminchartall = float.MaxValue;
            float ymaxchartall = float.MinValue;
            if (chartcfg.hdr.l1lohivals[0] != float.MaxValue)
            {
                yminchartall = chartcfg.hdr.l1lohivals[0];
                ymaxchartall = chartcfg.hdr.l1lohivals[1];
            }
            if (chartcfg.hdr.l2lohivals[0] != float.MaxValue)
            {
                if (chartcfg.hdr.l2lohivals[0] < yminchartall) yminchartall = chartcfg.hdr.l2lohivals[0];
                if (chartcfg.hdr.l2lohivals[1] > ymaxchartall) ymaxchartall = chartcfg.hdr.l2lohivals[1];
            }
            if (chartcfg.hdr.l3lohivals[0] != float.MaxValue)
            {
                if (chartcfg.hdr.l3lohivals[0] < yminchartall) yminchartall = chartcfg.hdr.l3lohivals[0];
                if (chartcfg.hdr.l3lohivals[1] > ymaxchartall) ymaxchartall = chartcfg.hdr.l3lohivals[1];
            }

            if (chartcfg.yaxisauto == true || chartcfg.yaxismin.Trim() == "" || chartcfg.yaxismax.Trim() == "")
            {
                float ymin = 0.0f;
                float ymax = 60.0f;
                if (yminchartall != System.Single.MaxValue && ymaxchartall != System.Single.MinValue)
                {
                    float ten = ymaxchartall - yminchartall;
                    if (ten < 0.01f) ten = 0.01f;
                    ymin = yminchartall - ten * 0.1f;
                    ymax = ymaxchartall + ten * 0.1f;
                }
                ch.ChartArea.AxisY.Min = ymin;
                ch.ChartArea.AxisY.Min = ymin;
                ch.ChartArea.AxisY.Max = ymax;
            }
            else
            {
                // Each manual limit is either a number or "p%" of the data extreme. A min of "-1%"
                // with data low 59.9 gives 59.9 × 0.99 = 59.301. A percent limit with no data, or
                // a min above the max, leaves the axis as it was, and the latter also shows a
                // message. Unparsable text shows "Invalid Number".
                try
                {
                    float fminset = float.MaxValue;
                    int idx = chartcfg.yaxismin.IndexOf('%');
                    if (idx > 0)
                    {
                        if (yminchartall != System.Single.MaxValue)
                        {
                            float percent = Convert.ToSingle(chartcfg.yaxismin.Substring(0, idx));
                            fminset = yminchartall * ((100.0f + percent) / 100.0f);
                        }
                    }
                    else
                    {
                        fminset = Convert.ToSingle(chartcfg.yaxismin);
                    }
                    float fmaxset = float.MinValue;
                    idx = chartcfg.yaxismax.IndexOf('%');
                    if (idx > 0)
                    {
                        if (ymaxchartall != System.Single.MinValue)
                        {
                            float percent = Convert.ToSingle(chartcfg.yaxismax.Substring(0, idx));
                            fmaxset = ymaxchartall * ((100.0f + percent) / 100.0f);
                        }
                    }
                    else
                    {
                        fmaxset = Convert.ToSingle(chartcfg.yaxismax);
                    }

                    if (fminset != float.MaxValue && fmaxset != float.MinValue)
                    {
                        if (fminset > fmaxset)
                        {
                            MessageBox.Show("The Min value needs to be less than the Max value.");
                        }
                        else
                        {
                            ch.ChartArea.AxisY.Min = fminset;
                            ch.ChartArea.AxisY.Min = fminset;
                            ch.ChartArea.AxisY.Max = fmaxset;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex);
                    MessageBox.Show("Invalid Number");
                }
            }
        }

        private void FillChart(C1.Win.C1Chart.C1Chart ch, ChartCfg chartcfg)
        {
			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();

	        for (int i = 1; i < 4; i++)
	        {
                FreqData freqd = new FreqData();
                // Sharing chartcfg.hdr is what lets the Y range and header labels cover all three
                // lines.
                freqd.headerinfo = chartcfg.hdr;
                GetData(i, chartcfg, ref freqd);
                Fill(ch, i, chartcfg, freqd.dtavgList.ToArray(), freqd.freqavgList.ToArray(), freqd.dtminList.ToArray(), freqd.freqminList.ToArray(), freqd.dtmaxList.ToArray(), freqd.freqmaxList.ToArray());
            }
            ch.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
            ch.Legend.Visible = true;

            // The window is measured one second short of its end. A midnight-to-midnight day
            // therefore counts as 23:59:59 and still shows times, while anything of 24 hours and a
            // second or more shows dates only.
            TimeSpan ts = new TimeSpan();
            DateTime dtend = chartcfg.dtend.AddSeconds(-1);
            ts = chartcfg.dtstart.Subtract(dtend);
            ch.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.DateManual;
            if (Math.Abs(ts.TotalMinutes) < 5.0)
            {
                // 5 minutes or less shows seconds
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            }
            else if (Math.Abs(ts.TotalDays) < 1.0)
            {
                // Less than a day shows just the time
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            }
            else
            {
                // Otherwise just show date
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
            }
            ch.ChartArea.AxisX.AutoMajor = true;
            ch.ChartArea.AxisX.AutoMinor = false;
            ch.ChartArea.AxisX.UnitMinor = 0.0;

            // A MinValue start means no window, so the chart picks X limits from the data.
            if (chartcfg.dtstart != DateTime.MinValue)
            {
                ch.ChartArea.AxisX.Min = chartcfg.dtstart.ToOADate();
                ch.ChartArea.AxisX.Min = chartcfg.dtstart.ToOADate();
                ch.ChartArea.AxisX.Max = chartcfg.dtend.ToOADate();
            }
            else
            {
                ch.ChartArea.AxisX.AutoMin = true;
                ch.ChartArea.AxisX.AutoMax = true;
            }

            SetYRange(ch, chartcfg);

            // Major units are computed after the limits are final, because they depend on them.
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
        }

        /// <summary>
        /// Fills strhdr[0..2] with "Ln Lo/Hi" text for each line that has data and at least one
        /// selected channel, packed from index 0, and blanks the rest. With only L2 selected, its
        /// text lands in strhdr[0]. The caller must pass an array of at least three.
        /// </summary>
        private void GetHeaderStrings(ChartCfg chartcfg, string[] strhdr)
        {
            int cnt = 0;
            if (chartcfg.hdr.l1lohivals[0] != float.MaxValue &&
                (chartcfg.channellist.Contains(1) || chartcfg.channellist.Contains(2) || chartcfg.channellist.Contains(3)))
            {
                strhdr[cnt] = "L1 Lo/Hi:  " + chartcfg.hdr.l1lohivals[0].ToString("0.00") + "/" + chartcfg.hdr.l1lohivals[1].ToString("0.00");
                cnt++;
            }
            if (chartcfg.hdr.l2lohivals[0] != float.MaxValue && (chartcfg.channellist.Contains(4) || chartcfg.channellist.Contains(5) || chartcfg.channellist.Contains(6)))
            {
                strhdr[cnt] = "L2 Lo/Hi:  " + chartcfg.hdr.l2lohivals[0].ToString("0.00") + "/" + chartcfg.hdr.l2lohivals[1].ToString("0.00");
                cnt++;
            }
            if (chartcfg.hdr.l3lohivals[0] != float.MaxValue && (chartcfg.channellist.Contains(7) || chartcfg.channellist.Contains(8) || chartcfg.channellist.Contains(9)))
            {
                strhdr[cnt] = "L3 Lo/Hi:  " + chartcfg.hdr.l3lohivals[0].ToString("0.00") + "/" + chartcfg.hdr.l3lohivals[1].ToString("0.00");
                cnt++;
            }

            if (cnt < 3)
            {
                for (int i = cnt; i < 3; i++) strhdr[i] = "";
            }
        }

        /// <summary>
        /// Rebuilds the on-screen chart from the current UI state: the window from GetZoomStartEnd,
        /// channels from the checkboxes and Y settings from the range menu. It then updates the
        /// date label, the zoom pickers and the three lo/hi labels, and lays the form out again. It
        /// does nothing when no date is selected.
        /// </summary>
        private void FillChart()
        {
            if (StartDate == DateTime.MaxValue)
            {
                labAC1.Text = "";
                labAC2.Text = "";
                labAC3.Text = "";
                labDate.Text = "";
                return;
            }
            if (listBox1.SelectedItem == null) return;
            DateTime startDate = new DateTime();
            DateTime endDate = new DateTime();
            // Fills both dates by ref from the zoom state or the list selection.
            GetZoomStartEnd(ref startDate, ref endDate);

            ChartCfg chartcfg = new ChartCfg();

            GetChannels(ref chartcfg.channellist);

            chartcfg.dtstart = startDate;
            chartcfg.dtend = endDate;
            chartcfg.compress = true;

            m_YAxisRangeMenu.GetValues(0, ref chartcfg.yaxisauto, ref chartcfg.yaxismin, ref chartcfg.yaxismax);

            Cursor oldCursor = this.Cursor;
            // A wait cursor is shown because the read can run long on large logs.
            this.Cursor = Cursors.WaitCursor;
            FillChart(c1Chart1, chartcfg);
            if (startDate == DateTime.MinValue) labDate.Text = "";
            else
            {
                labDate.Text = startDate.ToString("MMM dd, yy HH:mm") + " - " + endDate.ToString("MMM dd, yy HH:mm");
                // The pickers mirror the shown window so Set and All start from it.
                dtZoomStart.Value = startDate;
                dtZoomEnd.Value = endDate;
            }

            string[] strhdr = new string[3];
            GetHeaderStrings(chartcfg, strhdr);
            labAC1.Text = strhdr[0];
            labAC2.Text = strhdr[1];
            labAC3.Text = strhdr[2];
            m_c1Chart1Annot.ClearLastToolTip();
            DrawForm();
            this.Cursor = oldCursor;
        }

        /// <summary>
        /// Reads the header first so the record size is known, then lets RMSVolts scan records and
        /// set StartDate and EndDate by ref. Returns false if the file cannot be opened or its
        /// header is bad.
        /// </summary>
        private bool GetStartEndBinary(string fname)
        {
            Stream myStream = null;
            BinaryReader br = null;
            try
            {
                // open the file for reading
                myStream = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (myStream == null) return false;
                br = new BinaryReader(myStream);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
                if (br != null) br.Close();
                if (myStream != null) myStream.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                myStream.Close();
                MessageBox.Show("Error reading file: " + fname, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
            bool ret = RMSVolts.GetStartEndBinary(br, m_LogEntrySize, ref StartDate, ref EndDate);

            br.Close();
            myStream.Close();

            return ret;
        }

        /// <summary>
        /// Lets RMSVolts set StartDate and EndDate from the text file. Any exception is reported
        /// and gives false; the reader is closed in every case.
        /// </summary>
        private bool GetStartEndASCII(string fname)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fname);

                return RMSVolts.GetStartEndASCII(sr, ref StartDate, ref EndDate);
            }
            catch (System.IO.IOException ex)
            {
                System.Console.WriteLine(ex);
                MessageBox.Show("File I/O Exception: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
                MessageBox.Show("Error reading Frequency logs\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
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

        /// <summary>
        /// Only the L1 file decides the span in the date list, with .log preferred over .lgd.
        /// Returns false when neither exists.
        /// </summary>
        private bool GetStartEnd()
        {
            string fpath = SitePanel.GetSitePath() + "\\Freq1.log";
            if (System.IO.File.Exists(fpath))
            {
                return GetStartEndASCII(fpath);
            }
            fpath = SitePanel.GetSitePath() + "\\Freq1.lgd";
            if (System.IO.File.Exists(fpath))
            {
                return GetStartEndBinary(fpath);
            }
            return false;
        }

		/// <summary>
		/// Appends "Full Range" and then one entry per day from StartDate's date through EndDate's
		/// date inclusive, so a span from D 23:00 to D+1 01:00 lists two days. It does not clear
		/// the list; NewSite does that.
		/// </summary>
		public void FillDateListBox()
		{
            if (GetStartEnd() == false) return;
            
            DateTime tmpStart = StartDate;
            listBox1.Items.Add("Full Range");
            for (; tmpStart.Date <= EndDate.Date; tmpStart = tmpStart.AddDays(1.0))
            {
                listBox1.Items.Add(tmpStart.Date);
            }
		}

        /// <summary>
        /// Forgets the previous site. It clears the date list, resets the zoom history to one
        /// unzoomed entry and marks the form unfilled so the next activation refills it.
        /// </summary>
        public void NewSite()
		{
			c1Chart1.DataSource = null;
			listBox1.Items.Clear();

            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            m_FormFilled = false;
		}

        /// <summary>
        /// m_FVer is reset before the date list is filled, and selecting index 0 fires
        /// SelectedIndexChanged, which already draws once. After probing the line files, m_FVer
        /// becomes 1 if L2 or L3 exists, and the checkboxes are set to L1 Avg only. Each checkbox
        /// whose state changes also redraws through CheckedChanged, because m_InitChans is false
        /// here. A final FillChart follows.
        /// </summary>
        public void FillForm()
        {
            m_FormFilled = true;

            m_FVer = 0;
            for (int i = 0; i < 3; i++) m_Enabled[i] = false;
            FillDateListBox();
            if (listBox1.Items.Count > 0) listBox1.SelectedIndex = 0;

            for (int i = 0; i < 3; i++)
            {
                string sfpath = SitePanel.GetSitePath() + "\\Freq" + (i + 1).ToString() + ".log";
                string bfpath = SitePanel.GetSitePath() + "\\Freq" + (i + 1).ToString() + ".lgd";
                m_Enabled[i] = System.IO.File.Exists(sfpath) || System.IO.File.Exists(bfpath);
            }
            // An L2 or L3 file means min/max/avg data; with only L1 the format stays 0 unless a
            // read raises it.
            if (m_Enabled[1] || m_Enabled[2]) m_FVer = 1;

            chkL1Min.Checked = false;
            chkL1Max.Checked = false;
            chkL1Avg.Checked = true;

            chkL2Min.Checked = false;
            chkL2Max.Checked = false;
            chkL2Avg.Checked = false;

            chkL3Min.Checked = false;
            chkL3Max.Checked = false;
            chkL3Avg.Checked = false;

            FillChart();
        }

        /// <summary>
        /// Lays out the chart panel and the side controls. The chart size comes from the script's
        /// inch size during ScriptGenImage, from the global chart size when full size is off, or
        /// else from the window minus the zoom group and buttons. It also enables the checkboxes
        /// per line, and with m_FVer 0 disables them all and forces L1 Avg on. Freq_Paint calls it
        /// on every repaint.
        /// </summary>
        private void DrawForm()
        {
            MainForm.Get().CheckForNewConfig();
            Rectangle cl = DisplayRectangle; // The client area, within the control borders but not necessarly all visable
            Rectangle cr = ClientRectangle; // Will actually show on screen even if it the Maximize button is disabled
            const int ZoomSpaceNeeded = 24;
            const int DatePickerNeeded = 24;
            // Window-based size: the height leaves room for the zoom group under the chart, and
            // the width leaves room for the zoom buttons beside it.
            int ht1 = cr.Height - grpZoomSettings.Height - ZoomSpaceNeeded; // Height of chart
            int wd1 = cr.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36; //Width of chart
			if (m_ChartSizeImage == true)
			{
                ChartSizeDialog.InchToPixels(m_ChartSizeHoriz, m_ChartSizeVert, MainForm.m_ChartSizeDef, ref wd1, ref ht1);
			}
            else if (MainForm.m_ChartSizeFull == false)
            {
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref wd1, ref ht1);
            }
            // Height the side column needs. In full-size mode the chart is kept at least this tall
            // and 500 px wide, so the side controls fit beside it.
            int reqht = label2.Height + listBox1.Height + grpFreqChannels.Height + butResetZoom.Height + DatePickerNeeded + 2 + 8 + butCapture.Height;
            if (MainForm.m_ChartSizeFull == true && m_ChartSizeImage == false)
            {
                if (ht1 < reqht) ht1 = reqht;
                if (wd1 < 500) wd1 = 500;
            }

            panel1.Location = new Point(cl.X + 12, cl.Top + 8);
            panel1.Size = new Size(wd1, ht1);

            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);
            c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);

            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new Point(0, 0);
            // The plot area stops short of the legend's height plus 8, and the legend is placed
            // directly below it.
            c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new Point(c1Chart1.Legend.Location.X, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);
			
            label2.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
			listBox1.Location = new Point(label2.Location.X, label2.Location.Y + label2.Height + 2);
            grpFreqChannels.Location = new Point(listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
			butZoomBack.Location = new Point(grpFreqChannels.Location.X, grpFreqChannels.Location.Y + grpFreqChannels.Height + 8);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
			butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);

            butExport.Location = new Point(butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
			butCapture.Location = new Point(butResetZoom.Location.X, butExport.Location.Y + butExport.Height + 8);
            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
            {
                butPrint.Location = new Point(butResetZoom.Location.X, butCapture.Location.Y + butCapture.Height + 8);
            }

            int ZoomWidth = grpZoomSettings.Width;
            grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - ZoomWidth) / 2, panel1.Location.Y + panel1.Height + 8);

            // Single-value logs only have one series, so every checkbox is locked and L1 Avg is
            // kept on.
            if (m_FVer == 0)
            {
                chkL1Min.Enabled = false;
                chkL1Max.Enabled = false;
                chkL1Avg.Enabled = false;
                chkL1Avg.Checked = true;
                chkL2Min.Enabled = false;
                chkL2Max.Enabled = false;
                chkL2Avg.Enabled = false;
                chkL3Min.Enabled = false;
                chkL3Max.Enabled = false;
                chkL3Avg.Enabled = false;
            }
            else
            {
                chkL1Min.Enabled = m_Enabled[0];
                chkL1Max.Enabled = m_Enabled[0];
                chkL1Avg.Enabled = m_Enabled[0];
                chkL2Min.Enabled = m_Enabled[1];
                chkL2Max.Enabled = m_Enabled[1];
                chkL2Avg.Enabled = m_Enabled[1];
                chkL3Min.Enabled = m_Enabled[2];
                chkL3Max.Enabled = m_Enabled[2];
                chkL3Avg.Enabled = m_Enabled[2];
            }
        }

        /// <summary>
        /// Callback from the Regions dialog so edits show without closing it.
        /// </summary>
        private void Redraw()
		{
            c1Chart1.Invalidate();
		}

        /// <summary>
        /// The dialog edits m_RegionList in place by ref. On close, its custom colours are handed
        /// to the main form and the configuration is saved.
        /// </summary>
        private void Regions_Click(object sender, System.EventArgs e)
        {
            RegionsDialog rd = new RegionsDialog();
            rd.Setup(ref m_RegionList, RegionsFile.ChartID.ACFreq, Redraw, MainForm.Get().GetRegionColorList());
            rd.ShowDialog();

            MainForm.Get().SetRegionColorList(rd.GetCustomColors());
            MainForm.Get().SaveConfig();

            DrawForm();
        }

        /// <summary>
        /// "Full Range" drops any zoom. Picking a day while zoomed keeps the zoom's time of day and
        /// length on the new day, so a 14:00 to 16:00 zoom moves to 14:00 to 16:00 there. The moved
        /// window is not written into ZoomList.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedIndex != -1)
			{
				if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
				{
                    if (m_ZoomStart != DateTime.MinValue) ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
                }
				else
				{
                    if (m_ZoomStart != DateTime.MinValue)
                    {
                        DateTime date = Convert.ToDateTime(listBox1.SelectedItem).Date;
                        TimeSpan tsfromzoomstartd = new TimeSpan();
                        tsfromzoomstartd = (m_ZoomEnd.Subtract(m_ZoomStart));
                        m_ZoomStart = date.Add(m_ZoomStart.TimeOfDay);
                        m_ZoomEnd = m_ZoomStart.Add(tsfromzoomstartd);
                    }
				}
                FillChart();
			}
		}

        /// <summary>
        /// Steps back in history. On "Full Range" the stored window is used as it is. On a day, the
        /// entry's time of day and length are applied to the selected day, with 24 hours for the
        /// unzoomed entry, so that entry shows the day from 00:00 to the next 00:00.
        /// </summary>
        private void butZoomBack_Click(object sender, System.EventArgs e)
        {
            if (ZoomIdx == 0) return;
            ZoomIdx--;
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime date = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan def = new TimeSpan(24, 0, 0);
                if (ZoomList[ZoomIdx].start != DateTime.MinValue && ZoomList[ZoomIdx].end != DateTime.MaxValue)
                {
                    def = (ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start));
                }
                m_ZoomStart = date.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(def);
            }
            RefreshZoomButtons();
            FillChart();
        }

        /// <summary>
        /// Collapses history to its single unzoomed entry and redraws.
        /// </summary>
        private void butResetZoom_Click(object sender, System.EventArgs e)
        {
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            FillChart();
        }

        /// <summary>
        /// Steps forward in history, with the same day rule as butZoomBack_Click.
        /// </summary>
        private void butZoomForward_Click(object sender, System.EventArgs e)
        {
            if ((ZoomIdx + 1) >= ZoomList.Count) return;
            ZoomIdx++;
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime date = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan def = new TimeSpan(24, 0, 0);
                if (ZoomList[ZoomIdx].start != DateTime.MinValue && ZoomList[ZoomIdx].end != DateTime.MaxValue)
                {
                    def = (ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start));
                }
                m_ZoomStart = date.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(def);
            }
            RefreshZoomButtons();
            FillChart();
        }

        /// <summary>
        /// Reset is enabled only when there is more than the unzoomed entry; back and forward
        /// follow the index.
        /// </summary>
        void RefreshZoomButtons()
        {
            butZoomForward.Enabled = ((ZoomIdx) < (ZoomList.Count - 1));
            butResetZoom.Enabled = (ZoomList.Count > 1);
            butZoomBack.Enabled = (ZoomIdx > 0);
        }

        /// <summary>
        /// Writes the window at idx and makes it current. At or past the end of the list a new
        /// entry is appended; otherwise the entry is overwritten and all later entries are dropped.
        /// History [all, A, B] viewed at index 0 plus a new zoom C becomes [all, C].
        /// </summary>
        private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
        {
            ZoomIdx = idx;
            if (ZoomIdx >= ZoomList.Count)
            {
                ZoomLoc zl = new ZoomLoc();
                zl.start = dtstart;
                zl.end = dtend;
                ZoomList.Add(zl);
            }
            else
            {
                ZoomList[ZoomIdx].start = dtstart;
                ZoomList[ZoomIdx].end = dtend;
                int cnt = ZoomList.Count - ZoomIdx - 1;
                if (cnt > 0) ZoomList.RemoveRange(ZoomIdx + 1, cnt);
            }
            m_ZoomStart = dtstart;
            m_ZoomEnd = dtend;
            RefreshZoomButtons();
        }

        /// <summary>
        /// The dialog can resize live through ResizeChart. The context menu is cleared so its items
        /// are rebuilt on the next right click.
        /// </summary>
        private void Size_Click(object sender, System.EventArgs e)
        {
            ChartSizeDialog csd = new ChartSizeDialog();
            csd.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            csd.m_RedrawChartFunc = ResizeChart;
            csd.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        /// <summary>
        /// Switches to window-based sizing and relays out the form.
        /// </summary>
        private void FullScreen_Click(object sender, System.EventArgs e)
        {
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        /// <summary>
        /// Any size chosen in the dialog turns full size off, so DrawForm uses the global size.
        /// </summary>
        void ResizeChart()
		{
            MainForm.m_ChartSizeFull = false;
            DrawForm();
		}

		/// <summary>
		/// The annotation helper gets the first chance. When it returns true, region and size items
		/// are added to the context menu and nothing else happens. A right click next goes to the
		/// Y-range menu. A left press on a chart with series starts a drag zoom at the pointer's
		/// data time, with X clamped to one pixel around the plot area.
		/// </summary>
		private void c1Chart1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Regions", null, new EventHandler(Regions_Click));
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (MainForm.m_ChartSizeFull == false) contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
                return;
            }

            if (e.Button == MouseButtons.Right && m_YAxisRangeMenu.MouseDown(sender, e)) return;

            if (e.Button != MouseButtons.Left) return;

            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) return;
            if (c1Chart1.ChartArea.PlotArea.Size.Width < 0) return;

            int min = c1Chart1.ChartArea.PlotArea.Location.X - 1;
            int max = min + c1Chart1.ChartArea.PlotArea.Size.Width + 1;

            double dblx = 0;
            double dbly = 0;
            int mousex = e.X;
            if (mousex < min) mousex = min;
            if (mousex > max) mousex = max;
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(mousex, 0, ref dblx, ref dbly) == false) return;
            m_ZoomStartt = DateTime.FromOADate(dblx);
            m_ZoomActive = true;
            m_ZoomStartX = m_ZoomEndX = mousex;
        }

		/// <summary>
		/// During a drag, the rubber band's end follows the pointer clamped to the plot area and
		/// the chart repaints. Otherwise the annotation helper may set the cursor.
		/// </summary>
		private void c1Chart1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (m_c1Chart1Annot.Annot_MouseMove(e)) return;

            if (m_ZoomActive)
            {
                if (e.Button != MouseButtons.Left)
                {
                    m_ZoomActive = false;   // something happened during the zoom that caused us to miss the mouse up
                    return;
                }
                Point pt1 = c1Chart1.ChartArea.PlotArea.Location;
                int min = pt1.X;
                int max = min + c1Chart1.ChartArea.PlotArea.Size.Width;
                if (e.X < min) m_ZoomEndX = min;
                else if (e.X > max) m_ZoomEndX = max;
                else m_ZoomEndX = e.X;
                c1Chart1.Invalidate();
                return;
            }

            Cursor cursor = this.Cursor;
            if (m_c1Chart1Annot.AnnotCursor(e, ref cursor)) this.Cursor = cursor;
		}

		/// <summary>
		/// Ends a drag. The release X becomes a time and the two ends are ordered. The zoom is
		/// accepted only if it spans more than five log intervals (with 60 s that is over 300 s),
		/// and it is clipped to the current X limits. Accepted zooms take the next history slot.
		/// FillChart runs either way, which also removes the rubber band.
		/// </summary>
		private void c1Chart1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (m_c1Chart1Annot.Annot_MouseUp(e)) return;

			if (!m_ZoomActive) return;
			m_ZoomActive = false;   // finished with the zoom
			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) return;

			int min = c1Chart1.ChartArea.PlotArea.Location.X - 1;
			int max = min + c1Chart1.ChartArea.PlotArea.Size.Width + 1;

			double dblx = 0;
			double dbly = 0;
			int mousex = e.X;
			if (mousex < min) mousex = min;
			if (mousex > max) mousex = max;
			if (c1Chart1.ChartGroups[0].CoordToDataCoord(mousex, 0, ref dblx, ref dbly) == false) return;

			DateTime dtstart = m_ZoomStartt;
			DateTime dtend = DateTime.FromOADate(dblx);

			if (dtstart >= dtend)
			{
				DateTime tmpdt = dtstart;
				dtstart = dtend;
				dtend = tmpdt;
			}

			// Make sure this is a big enough zoom ( more than 5 samples )
			TimeSpan ts = new TimeSpan(0);
			ts = dtstart.Subtract(dtend);
			if (Math.Abs(ts.TotalSeconds) / m_LogInterval > 5.0)
			{
				// Make sure the times are within the limits of the chart
				if (dtstart < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min)) dtstart = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
				if (dtend > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max)) dtend = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);

                ZoomIdx++;
                ZoomSet(ZoomIdx, dtstart, dtend);
			}

			FillChart();
		}

		private void c1Chart1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

        /// <summary>
        /// Layout is redone on every paint, so size changes made elsewhere take effect.
        /// </summary>
        private void Freq_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawForm();
        }

		/// <summary>
		/// Invalidating the form and its children triggers Freq_Paint, which relays the form out.
		/// </summary>
		private void Freq_Resize(object sender, System.EventArgs e)
		{
			Invalidate(true);
		}

		private void Freq_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			Invalidate(true);
		}

		private void Freq_VisibleChanged(object sender, System.EventArgs e)
		{
			Invalidate(true);
		}

        /// <summary>
        /// Fills a horizontal band across the plot area for the Y range min..max, swapping reversed
        /// ends and clamping both to the axis limits. Values map to pixels linearly from the top:
        /// with axis 59 to 61 and plot height 200, a band from 59.5 to 60.5 covers pixels 50 to 150
        /// below the plot top.
        /// </summary>
        private void DrawRegion(C1.Win.C1Chart.C1Chart ch, Graphics g, float min, float max, Color c)
        {
            if (min > max)
            {
                float tmp = min;
                min = max;
                max = tmp;
            }

            float acymin = (float)ch.ChartArea.AxisY.Min;
            float acymax = (float)ch.ChartArea.AxisY.Max;

            if (min < acymin) min = acymin;
            else if (min > acymax) min = acymax;
            if (max > acymax) max = acymax;
            else if (max < acymin) max = acymin;

            int paLoc_x = ch.ChartArea.PlotArea.Location.X;
            int paLoc_y = ch.ChartArea.PlotArea.Location.Y;
            int paSiz_w = ch.ChartArea.PlotArea.Size.Width;
            int paSiz_h = ch.ChartArea.PlotArea.Size.Height;
            var acy = (acymax - acymin);
            float s1 = ((acymax - max) / acy) * paSiz_h;
            float s2 = ((acymax - min) / acy) * paSiz_h;
            Brush b = new SolidBrush(c);
            g.FillRectangle(b, paLoc_x, paLoc_y + s1, paSiz_w, s2 - s1);
        }

		/// <summary>
		/// Paints the optional watermark, then the enabled regions when there are series, then the
		/// rubber band between the drag ends across the plot height.
		/// </summary>
		private void c1Chart1_PaintPlotArea(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            if (MainForm.m_DispWatermark) e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

            // paint regions
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count > 0)
            {
                for (int i = 0; i < m_RegionList.Count; i++)
                {
                    if (m_RegionList[i].enable) DrawRegion(c1Chart1, e.Graphics, m_RegionList[i].ymin, m_RegionList[i].ymax, Color.FromArgb(m_RegionList[i].color));
                }
            }

            // paint the zoom box
            if (!m_ZoomActive) return;
			Pen p = new Pen(Color.DarkGray);
			p.Width = 2;
			
			int x = (m_ZoomStartX < m_ZoomEndX) ? m_ZoomStartX : m_ZoomEndX;
			Rectangle r = new Rectangle(x, c1Chart1.ChartArea.PlotArea.Location.Y, Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p, r);
		}

        /// <summary>
        /// Tooltip text is the point's time plus its series label and value to three decimals. The
        /// value is left out for NaN, infinity and the float.MaxValue gap marker.
        /// </summary>
        string GetToolTipString(int groupidx, int seriesidx, int pointidx)
        {
            C1.Win.C1Chart.ChartDataSeries dataSeries = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[seriesidx];
            DateTime dt = Convert.ToDateTime((Object)dataSeries.X[pointidx]);
            string tiptext = dt.ToString("MMM dd, yy HH:mm:ss") + "\r\n";
            float val = (float)dataSeries.Y[pointidx];
            if (float.IsNaN(val) == false && float.IsInfinity(val) == false && val != System.Single.MaxValue)
            {
                tiptext += dataSeries.Label + ": " + val.ToString("0.000");
            }
            return tiptext;
        }

        /// <summary>
        /// Records the shown tooltip with the annotation helper so it can be dropped as an
        /// annotation later.
        /// </summary>
        private void c1Chart1_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e)
        {
            string tiptext = "";
            int seriescnt = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
            if (e.PointIndex >= 0 && seriescnt > 0)
            {
                tiptext = GetToolTipString(e.GroupIndex, e.SeriesIndex, e.PointIndex);

                int index = 0;
                C1.Win.C1Chart.ChartDataSeries cds = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[e.SeriesIndex];
                m_c1Chart1Annot.SetLastToolTip(e, tiptext, index, cds);
            }
            e.TooltipText = tiptext;
        }

        /// <summary>
        /// Ctrl+A drops an annotation at the point nearest the mouse, matched on X and Y.
        /// </summary>
        private void c1Chart1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.A)
                {
                    if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0) return;

                    Point screenloc = Cursor.Position;
                    Point chartloc = c1Chart1.PointToClient(screenloc);

                    int seriesIndex = 0;
                    int pointIndex = 0;
                    int distance = 0;
                    // Finds the point nearest the pointer on both axes; a negative index means
                    // none was found.
                    c1Chart1.ChartGroups[0].CoordToDataIndex(chartloc.X, chartloc.Y, C1.Win.C1Chart.CoordinateFocusEnum.XandYCoord, ref seriesIndex, ref pointIndex, ref distance);
                    if (pointIndex < 0) return;

                    string tiptext = GetToolTipString(0, seriesIndex, pointIndex);

                    C1.Win.C1Chart.ChartDataSeries cds = c1Chart1.ChartGroups[0].ChartData.SeriesList[seriesIndex];
                    m_c1Chart1Annot.SetLastToolTip(0, pointIndex, tiptext, 0, cds);
                    m_c1Chart1Annot.DropTooltip(chartloc.X, chartloc.Y);
                }
            }
        }

        /// <summary>
        /// Copies the whole panel, including title, lo/hi labels and chart, to a bitmap and hands
        /// it to the button, which saves it in its chosen way.
        /// </summary>
        private void butCapture_Click(object sender, PictureButton.PictureButtonEventArgs e)
        {
            Rectangle rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
            Bitmap b = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, b, new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(b, e.SavingType);
        }


        private void c1Chart1_DoubleClick(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking inside the plot's X range sends the time under the pointer to the event
        /// log form.
        /// </summary>
        private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int min = c1Chart1.ChartArea.PlotArea.Location.X;
            int max = min + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (e.X < min || e.X > max) return;

            double x = 0.0;
            double y = 0.0;
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(e.X, 0, ref x, ref y) == false) return;

            DateTime dt = DateTime.FromOADate(x);

            MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
        }

        /// <summary>
        /// Zoom request from outside this form. It fills the form first if needed, ignores a window
        /// equal to the current one, and otherwise pushes the window as the next history entry and
        /// redraws.
        /// </summary>
        public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
        {
            if (m_FormFilled == false) FillForm();
            if (m_ZoomStart == dtStart && m_ZoomEnd == dtEnd) return;
            ZoomIdx++;
            ZoomSet(ZoomIdx, dtStart, dtEnd);
            FillChart();
        }

        /// <summary>
        /// Zooms to the picker times; equal start and end times are accepted, and only an end
        /// before the start is refused.
        /// </summary>
        private void butSetZoom_Click(object sender, EventArgs e)
        {
            DateTime dtstart = dtZoomStart.Value;
            DateTime dtend = dtZoomEnd.Value;
            if (dtstart > dtend)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }

            ZoomAdd(dtstart, dtend);
        }

        /// <summary>
        /// Same check, but hands the window to the main form's ZoomSetAll instead of zooming only
        /// this chart.
        /// </summary>
        private void butSetAll_Click(object sender, EventArgs e)
        {
            DateTime dtstart = dtZoomStart.Value;
            DateTime dtend = dtZoomEnd.Value;
            if (dtstart > dtend)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            MainForm.Get().ZoomSetAll(dtstart, dtend);
        }

        /// <summary>
        /// Redraws on any checkbox change unless SetupCharts is setting several at once.
        /// </summary>
        private void CheckedChanged(int chan)
        {
            if (m_InitChans == false) FillChart();
        }

        private void chkL1Min_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(1);
        }

        private void chkL1Max_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(2);
        }

        private void chkL1Avg_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(3);
        }

        private void chkL2Min_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(4);
        }

        private void chkL2Max_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(5);
        }

        private void chkL2Avg_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(6);
        }

        private void chkL3Min_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(7);
        }

        private void chkL3Max_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(8);
        }

        private void chkL3Avg_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(9);
        }

        public void SetPicSaveType(PictureButton.SaveType pt)
		{
			butCapture.SavingType = pt;
		}
		
		/// <summary>
		/// Reports the button's new save type to the main form.
		/// </summary>
		private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
			MainForm.Get().SetPicSaveType(butCapture.SavingType);
		}

        /// <summary>
        /// Styles the print chart with a white background, solid grids, axis titles, rotated X
        /// labels and fixed X limits. It fills the chart through the same FillChart as the screen,
        /// thins all lines to 1 and refreshes annotation labels. Finally it sizes the chart area to
        /// leave the legend's height plus 8 below it.
        /// </summary>
        private void RenderChart(C1.Win.C1Chart.C1Chart ch1, double wd, double ht, ChartCfg chartcfg)
        {
			C1.Win.C1Chart.C1Chart ch = ch1;
            ch.Size = new System.Drawing.Size((int)wd, (int)ht);
			ch.Margin = new System.Windows.Forms.Padding(2);
            ch.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            ch.ChartArea.Location = new Point(5, 5);
            ch.Legend.Visible = true;
            ch.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
            ch.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Auto;
			ch.BackColor = Color.White;
			ch.ChartArea.AxisY.GridMajor.Visible = true;
            ch.ChartArea.AxisY.GridMajor.Thickness = 1;
			ch.ChartArea.AxisY.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
			ch.ChartArea.AxisX.GridMajor.Visible = true;
            ch.ChartArea.AxisX.GridMajor.Thickness = 1;
			ch.ChartArea.AxisX.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
			ch.ChartArea.AxisX.Text = "Time";
			ch.ChartArea.AxisY.Text = "AC Frequency (Hz)";
			ch.ChartArea.AxisX.AnnotationRotation = -45;
			ch.ChartArea.AxisX.AutoMin = false;
			ch.ChartArea.AxisX.AutoMax = false;
			ch.ChartArea.AxisX.AutoOrigin = false;
			Font font = new Font("Verdana",8.0f,FontStyle.Regular);
            ch.ChartArea.AxisX.Font = font;
            ch.ChartArea.AxisX.ForeColor = Color.Black;
			ch.ChartArea.AxisY.Font = font;
            ch.ChartArea.AxisY.ForeColor = Color.Black;

			FillChart(ch, chartcfg);

            for (int i = 0, isize = ch.ChartGroups.Count; i < isize; i++)
            {
                for (int j = 0, jsize = ch.ChartGroups[i].ChartData.SeriesList.Count; j < jsize; j++)
                {
                    ch.ChartGroups[i].ChartData.SeriesList[j].LineStyle.Thickness = 1;
                }
            }
            m_c1Chart1Annot.RefreshLabels(ch);
            Utils.MyRedraw(ch);

            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);

            // Size the Chart Area to compensate for the Title and Legend above and below the actual chart area
            int h = ch.Size.Height - ch.Legend.Size.Height - 8;
            ch.ChartArea.Size = new Size(ch.Size.Width - 10, h);
            ch.Legend.Location = new Point(ch.Legend.Location.X, ch.ChartArea.Location.Y + ch.ChartArea.Size.Height);
        }

        /// <summary>
        /// Draws annotations onto the print chart when it paints.
        /// </summary>
        private void PrintChart_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }

        //----------------------------------------------------------------------
		private void PrintChart_PaintPlotArea(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            // paint regions
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count > 0)
            {
                for (int i = 0; i < m_RegionList.Count; i++)
                {
                    if (m_RegionList[i].enable) DrawRegion(m_PrintChart, e.Graphics, m_RegionList[i].ymin, m_RegionList[i].ymax, Color.FromArgb(m_RegionList[i].color));
                }
            }
		}

        int RenderReport(C1.C1Preview.C1PrintDocument pd, ChartCfg chartcfg, PrintSetupReg printsetupreg)
        {
            m_PrintChart = new C1.Win.C1Chart.C1Chart();
            m_PrintChart.Paint += new System.Windows.Forms.PaintEventHandler(PrintChart_Paint);
			m_PrintChart.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(PrintChart_PaintPlotArea);

            pd.PageLayout.PageSettings.Landscape = printsetupreg.m_Landscape;
            pd.PageLayout.PageSettings.LeftMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.RightMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.TopMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.BottomMargin = new C1.C1Preview.Unit("0.5in");

            pd.StartDoc();
            
            C1.C1Preview.RenderArea ra1 = new C1.C1Preview.RenderArea();
            ra1.Height = new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Inch);
            C1.C1Preview.RenderArea ra2 = new C1.C1Preview.RenderArea();

            float ht2 = 0.25f;
            if (printsetupreg.m_EnableComment)
            {
                ht2 += 0.5f;
            }
            // The footer is 0.25 in tall, or 0.75 in with the comment box.
            ra2.Height = (C1.C1Preview.Unit)(ht2.ToString() + "in");
            // The chart is sized in pixels at 96 dpi: page height less both margins, both block
            // heights and two 100-twip gaps. For an 11 in page with 0.5 in margins, a 1 in header
            // and a 0.25 in footer that is 8.75 × 96 = 840 px, less about 13.3 px, about 826.7 px.
            // The width for an 8.5 in page is 7.5 × 96 = 720 px.
            float dpi = 96f;
            double ht1 = (pd.PageLayout.PageSettings.Height.ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi) -   //in px
                  pd.PageLayout.PageSettings.TopMargin.ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi) -
                  pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi) -
                  ra1.Height.ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi) -   // aka RenderHeight
                  ra2.Height.ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi) -
                  new C1.C1Preview.Unit(100, C1.C1Preview.UnitTypeEnum.Twips).ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi) -
                  new C1.C1Preview.Unit(100, C1.C1Preview.UnitTypeEnum.Twips).ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi));

            double wd1 = (pd.PageLayout.PageSettings.Width.ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi) -
                 pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi) -
                 pd.PageLayout.PageSettings.RightMargin.ConvertUnit(C1.C1Preview.UnitTypeEnum.Pixel, dpi));

            RenderChart(m_PrintChart, wd1, ht1, chartcfg);

            string[] strhdr = new string[3];
            GetHeaderStrings(chartcfg, strhdr);

            // header
            const string resname = "SiteAnalyzer.Resources.logo.bmp";
            Stream myStream = this.GetType().Assembly.GetManifestResourceStream(resname);
            // The logo is copied into a new Bitmap before the resource stream closes, because an
            // image loaded from a stream needs that stream for its lifetime.
            Image logo = new Bitmap(Image.FromStream(myStream));
            myStream.Close();

            C1.C1Preview.RenderImage ri = new C1.C1Preview.RenderImage(logo);
            ri.Height = (C1.C1Preview.Unit)"0.9in";
            ra1.Children.Add(ri);

            C1.C1Preview.RenderText rt1 = new C1.C1Preview.RenderText("AC Frequency", new Font("Microsoft Sans Serif", 18, FontStyle.Bold), C1.C1Preview.AlignHorzEnum.Center);
            rt1.Y = (C1.C1Preview.Unit)"0";
            ra1.Children.Add(rt1);

            Font hdrfont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            // With no site name a blank placeholder is still added under the name rtsitelabel,
            // because later items anchor to "rtsitelabel.bottom".
            if (chartcfg.siteinfo.m_Site == "")
            {
                C1.C1Preview.RenderText rt = new C1.C1Preview.RenderText("   ", hdrfont, C1.C1Preview.AlignHorzEnum.Right);
                rt.Name = "rtsitelabel";
                rt.Width = (C1.C1Preview.Unit)"2in";
                rt.X = (C1.C1Preview.Unit)"(page.width / 2) - self.width - 0.1in";
                rt.Y = (C1.C1Preview.Unit)"prev.bottom";
                ra1.Children.Add(rt);
            }
            else
            {
                C1.C1Preview.RenderText rt1a = new C1.C1Preview.RenderText("Site:", hdrfont, C1.C1Preview.AlignHorzEnum.Right);
                rt1a.Name = "rtsitelabel";
                rt1a.Width = (C1.C1Preview.Unit)"2in";
                rt1a.X = (C1.C1Preview.Unit)"(page.width / 2) - self.width - 0.1in";
                rt1a.Y = (C1.C1Preview.Unit)"prev.bottom";
                ra1.Children.Add(rt1a);

                C1.C1Preview.RenderText rt1b = new C1.C1Preview.RenderText(Utils.HeaderString(chartcfg.siteinfo.m_Site), hdrfont, C1.C1Preview.AlignHorzEnum.Left);
                rt1b.Width = (C1.C1Preview.Unit)"2.5in";
                rt1b.X = (C1.C1Preview.Unit)"prev.right + 0.1in";
                rt1b.Y = (C1.C1Preview.Unit)"prev.top";
                ra1.Children.Add(rt1b);
            }

            hdrfont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
			// Lo/hi lines sit at the right edge, each on the same row as the item added just
			// before it.
			C1.C1Preview.RenderText rt2 = new C1.C1Preview.RenderText(strhdr[0], hdrfont, C1.C1Preview.AlignHorzEnum.Right);
            rt2.Width = (C1.C1Preview.Unit)"3.0in";
            rt2.X = (C1.C1Preview.Unit)"page.width - self.width";
            rt2.Y = (C1.C1Preview.Unit)"prev.top";
            ra1.Children.Add(rt2);

            // With both company names present they sit in two columns either side of the centre;
            // otherwise the one present, or a blank, is centred.
            if (chartcfg.siteinfo.m_ClientCompanyName != "" && chartcfg.siteinfo.m_SiteCompanyName != "")
            {
                C1.C1Preview.RenderText rt2b = new C1.C1Preview.RenderText(Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName), hdrfont, C1.C1Preview.AlignHorzEnum.Right);
                rt2b.Name = "rtclient";
                rt2b.Width = (C1.C1Preview.Unit)"3in";
                rt2b.X = (C1.C1Preview.Unit)"(page.width / 2) - self.width - 0.1in";
                rt2b.Y = (C1.C1Preview.Unit)"rtsitelabel.bottom";
                ra1.Children.Add(rt2b);

                C1.C1Preview.RenderText rt2c = new C1.C1Preview.RenderText(Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName), hdrfont, C1.C1Preview.AlignHorzEnum.Left);
                rt2c.Width = (C1.C1Preview.Unit)"3in";
                rt2c.X = (C1.C1Preview.Unit)"prev.right + 0.1in";
                rt2c.Y = (C1.C1Preview.Unit)"prev.top";
                ra1.Children.Add(rt2c);
            }
            else
            {
                string companyname = "   ";
                if (chartcfg.siteinfo.m_ClientCompanyName != "") companyname = Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName);
                else if (chartcfg.siteinfo.m_SiteCompanyName != "") companyname = Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName);

                C1.C1Preview.RenderText rt2b = new C1.C1Preview.RenderText(companyname, hdrfont, C1.C1Preview.AlignHorzEnum.Center);
                rt2b.Name = "rtclient";
                rt2b.Width = (C1.C1Preview.Unit)"3in";
                rt2b.X = (C1.C1Preview.Unit)"(page.width - self.width) / 2 - 0.1in";
                rt2b.Y = (C1.C1Preview.Unit)"rtsitelabel.bottom";
                ra1.Children.Add(rt2b);
            }

            C1.C1Preview.RenderText rt3 = new C1.C1Preview.RenderText(strhdr[1], C1.C1Preview.AlignHorzEnum.Right);
            rt3.Width = (C1.C1Preview.Unit)"3.0in";
            rt3.X = (C1.C1Preview.Unit)"page.width - self.width";
            rt3.Y = (C1.C1Preview.Unit)"prev.top";
            ra1.Children.Add(rt3);

            C1.C1Preview.RenderText rt4 = new C1.C1Preview.RenderText(chartcfg.dtstart.ToString("MMM dd, yy HH:mm") + " - " + chartcfg.dtend.ToString("MMM dd, yy HH:mm"), hdrfont, C1.C1Preview.AlignHorzEnum.Center);
            rt4.Y = (C1.C1Preview.Unit)"rtclient.bottom";
            ra1.Children.Add(rt4);


            C1.C1Preview.RenderText rt5 = new C1.C1Preview.RenderText(strhdr[2], hdrfont, C1.C1Preview.AlignHorzEnum.Right);
            rt5.Width = (C1.C1Preview.Unit)"3.0in";
            rt5.X = (C1.C1Preview.Unit)"page.width - self.width";
            rt5.Y = (C1.C1Preview.Unit)"prev.top";
            ra1.Children.Add(rt5);

            // The print date goes at the top right of the header.
            C1.C1Preview.RenderText rt6 = new C1.C1Preview.RenderText(DateTime.Now.ToString("d"), hdrfont, C1.C1Preview.AlignHorzEnum.Right);
            rt6.Width = (C1.C1Preview.Unit)"3.0in";
            rt6.X = (C1.C1Preview.Unit)"page.width - self.width";
            rt6.Y = (C1.C1Preview.Unit)"0";
            ra1.Children.Add(rt6);

            // comment
            if (printsetupreg.m_EnableComment)
            {
                hdrfont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                C1.C1Preview.RenderText rt7 = new C1.C1Preview.RenderText("Comments:", hdrfont, C1.C1Preview.AlignHorzEnum.Left);
                rt7.Y = (C1.C1Preview.Unit)"prev.bottom";
                ra2.Children.Add(rt7);

                hdrfont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
                C1.C1Preview.RenderText rt8 = new C1.C1Preview.RenderText(printsetupreg.m_RepComment, hdrfont);
                rt8.Width = (C1.C1Preview.Unit)"page.width";
                rt8.Height = (C1.C1Preview.Unit)"0.4in";
                rt8.Style.Padding.Left = new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Mm);
                rt8.Style.Padding.Right = new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Mm);
                rt8.Style.Borders.All = new C1.C1Preview.LineDef(new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Point), Color.Black);
                rt8.Y = (C1.C1Preview.Unit)"prev.bottom";
                ra2.Children.Add(rt8);
            }
            C1.C1Preview.RenderText rt9 = new C1.C1Preview.RenderText("Copyright © 1996 Sample Instruments Corp.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), C1.C1Preview.AlignHorzEnum.Left);
            rt9.Y = (C1.C1Preview.Unit)"prev.bottom";
            ra2.Children.Add(rt9);

            // charts
            C1.C1Preview.RenderArea ra3 = new C1.C1Preview.RenderArea();
            ra3.Name = "Charts";
            C1.C1Preview.RenderImage ri2 = new C1.C1Preview.RenderImage();
            ri2.Width = (C1.C1Preview.Unit)"page.Width";
            ri2.Image = m_PrintChart.GetImage();
            ri2.Style.Borders.All = new C1.C1Preview.LineDef(new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Point), Color.Black);
            ra3.Children.Add(ri2);

            // Blocks render in this order: header, chart, spacer, footer.
            pd.RenderBlock(ra1);
            pd.RenderBlock(ra3);
            C1.C1Preview.RenderText rt10 = new C1.C1Preview.RenderText("");
            rt10.Height = new C1.C1Preview.Unit(100, C1.C1Preview.UnitTypeEnum.Twips);
            pd.RenderBlock(rt10);
            pd.RenderBlock(ra2);
            pd.EndDoc();

            return 0;
        }

		/// <summary>
		/// Shows the print setup; cancelling ends here. It then saves the site info, builds the
		/// configuration the same way FillChart does, renders into the preview document and shows
		/// it. Afterwards it saves the print settings and disposes the document, preview and print
		/// chart.
		/// </summary>
		private void butPrint_Click(object sender, System.EventArgs e)
		{
			PrintSetupDialog ps = new PrintSetupDialog();
			ps.m_PrintSetupReg = m_PrintSetupReg;
			ps.m_EnablePhaseSeq = false;
            ps.m_EnableVoltAngle = false;
			ps.m_SiteInfo = MainForm.m_SiteInfo;
			ps.m_EnableSelect = true;
			ps.SetCommentTable(SelectComment.COMMENT_TABLE_ID.Freq);
			ps.ShowDialog();
            if (ps.m_Canceled) return;
            MainForm.m_SiteInfo.WriteSiteInfo();
            ps.Dispose();

			PrintPreview pp = new PrintPreview();
			pp.m_fpath = "ACFreq_Logs_.pdf";
			C1.C1Preview.C1PrintDocument pd = pp.GetPrintDocument();

            ChartCfg chartcfg = new ChartCfg();

            GetChannels(ref chartcfg.channellist);

            chartcfg.compress = true;
            m_YAxisRangeMenu.GetValues(0, ref chartcfg.yaxisauto, ref chartcfg.yaxismin, ref chartcfg.yaxismax);
            // The window is written straight into the configuration by ref.
            GetZoomStartEnd(ref chartcfg.dtstart, ref chartcfg.dtend);
            chartcfg.siteinfo = MainForm.m_SiteInfo;

            RenderReport(pd, chartcfg, m_PrintSetupReg);

            pp.ShowDialog();

            m_PrintSetupReg.WriteRegVals();
            pd.Dispose();
            pp.Dispose();
            m_PrintChart.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// These three handlers pass edits of the inline annotation text box to the annotation
        /// helper.
        /// </summary>
        private void AnnotEdit_KeyDown(object sender, KeyEventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
        }

        private void AnnotEdit_Leave(object sender, EventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
        }

        private void AnnotEdit_TextChanged(object sender, EventArgs e)
        {
            m_c1Chart1Annot.Annot_TextChanged(sender, e);
        }

        /// <summary>
        /// Annotations are drawn on each chart paint, on top of the plot.
        /// </summary>
        private void c1Chart1_Paint_1(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

        /// <summary>
        /// Lazily reads the site the first time the form is activated after NewSite.
        /// </summary>
        private void Freq_Activated(object sender, EventArgs e)
        {
            if (m_FormFilled == false) FillForm();
        }

		/// <summary>
		/// Registry.GetValue returns null when the key is missing and the given default when the
		/// value is missing, so both cases give an empty path.
		/// </summary>
		private string GetExportFPath()
		{
			if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "FreqExportFile", "") == null)
			{
				return "";
			}
			else
			{
				return (string)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "FreqExportFile", "");
			}
		}

		private void SetExportFPath(string fpath)
		{
			Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, "FreqExportFile", fpath);
		}

		/// <summary>
		/// Builds a CSV table of the selected channels over the current window. Each line with any
		/// selected kind gets one uncompressed GetData read. The series are then merged by time:
		/// each row takes the earliest pending time among all series and fills the columns whose
		/// next entry has that time, leaving the others at double.MaxValue. Series A at [t1, t2]
		/// and B at [t2, t3] give rows t1 (A), t2 (A, B) and t3 (B).
		/// </summary>
		private void ExportData()
		{
			List<ExportStatusDialog.XLSListEntry>[] ExportData = new List<ExportStatusDialog.XLSListEntry>[1];
			ExportData[0] = new List<ExportStatusDialog.XLSListEntry>();
			List<string> Labels = new List<string>();
			Labels.Add("Date/Time");
			int valweight = 0;
			bool freqen1 = false;
			bool freqen2 = false;
			bool freqen3 = false;
			if (chkL1Min.Checked)
			{
				Labels.Add("L1 Min");
				freqen1 = true;
				valweight++;
			}
			if (chkL1Max.Checked)
			{
				Labels.Add("L1 Max");
				freqen1 = true;
				valweight++;
			}
			if (chkL1Avg.Checked)
			{
				Labels.Add("L1 Avg");
				freqen1 = true;
				valweight++;
			}
			if (chkL2Min.Checked)
			{
				Labels.Add("L2 Min");
				freqen2 = true;
				valweight++;
			}
			if (chkL2Max.Checked)
			{
				Labels.Add("L2 Max");
				freqen2 = true;
				valweight++;
			}
			if (chkL2Avg.Checked)
			{
				Labels.Add("L2 Avg");
				freqen2 = true;
				valweight++;
			}
			if (chkL3Min.Checked)
			{
				Labels.Add("L3 Min");
				freqen3 = true;
				valweight++;
			}
			if (chkL3Max.Checked)
			{
				Labels.Add("L3 Max");
				freqen3 = true;
				valweight++;
			}
			if (chkL3Avg.Checked)
			{
				Labels.Add("L3 Avg");
				freqen3 = true;
				valweight++;
			}

			DateTime dtstart = new DateTime();
			DateTime dtend = new DateTime();
			GetZoomStartEnd(ref dtstart, ref dtend);

			// Column j of the table is series j; the order per line is Min, Max, Avg, matching
			// Labels.
			List<DateTime>[] dtlist = new List<DateTime>[valweight];
			List<float>[] freqlist = new List<float>[valweight];

			int j = 0;
			FreqData[] freqd = new FreqData[3];
			if (freqen1)
			{
				freqd[0] = new FreqData();
				FreqData fd = freqd[0];
                ChartCfg chartcfg = new ChartCfg();
                chartcfg.compress = false;
                chartcfg.dtstart = dtstart;
                chartcfg.dtend = dtend;
                if (chkL1Min.Checked) chartcfg.channellist.Add(1);
                if (chkL1Max.Checked) chartcfg.channellist.Add(2);
                if (chkL1Avg.Checked) chartcfg.channellist.Add(3);

                GetData(1, chartcfg, ref fd);

                if (m_FVer > 0)
                {
                    if (chkL1Min.Checked)
                    {
                        dtlist[j] = fd.dtminList;
                        freqlist[j] = fd.freqminList;
                        j++;
                    }
                    if (chkL1Max.Checked)
                    {
                        dtlist[j] = fd.dtmaxList;
                        freqlist[j] = fd.freqmaxList;
                        j++;
                    }
                }
                if (chkL1Avg.Checked)
                {
                    dtlist[j] = fd.dtavgList;
                    freqlist[j] = fd.freqavgList;
                    j++;
                }
			}
			if (freqen2)
			{
				freqd[1] = new FreqData();
				FreqData fd = freqd[1];
                ChartCfg chartcfg = new ChartCfg();
                chartcfg.compress = false;
                chartcfg.dtstart = dtstart;
                chartcfg.dtend = dtend;
                if (chkL2Min.Checked) chartcfg.channellist.Add(4);
                if (chkL2Max.Checked) chartcfg.channellist.Add(5);
                if (chkL2Avg.Checked) chartcfg.channellist.Add(6);

                GetData(2, chartcfg, ref fd);

                if (m_FVer > 0)
                {
                    if (chkL2Min.Checked)
                    {
                        dtlist[j] = fd.dtminList;
                        freqlist[j] = fd.freqminList;
                        j++;
                    }
                    if (chkL2Max.Checked)
                    {
                        dtlist[j] = fd.dtmaxList;
                        freqlist[j] = fd.freqmaxList;
                        j++;
                    }
                }
                if (chkL2Avg.Checked)
                {
                    dtlist[j] = fd.dtavgList;
                    freqlist[j] = fd.freqavgList;
                    j++;
                }
            }
			if (freqen3)
			{
                freqd[2] = new FreqData();
                FreqData fd = freqd[2];
                ChartCfg chartcfg = new ChartCfg();
                chartcfg.compress = false;
                chartcfg.dtstart = dtstart;
                chartcfg.dtend = dtend;
                if (chkL3Min.Checked) chartcfg.channellist.Add(7);
                if (chkL3Max.Checked) chartcfg.channellist.Add(8);
                if (chkL3Avg.Checked) chartcfg.channellist.Add(9);

                GetData(3, chartcfg, ref fd);

                if (m_FVer > 0)
                {
                    if (chkL3Min.Checked)
                    {
                        dtlist[j] = fd.dtminList;
                        freqlist[j] = fd.freqminList;
                        j++;
                    }
                    if (chkL3Max.Checked)
                    {
                        dtlist[j] = fd.dtmaxList;
                        freqlist[j] = fd.freqmaxList;
                        j++;
                    }
                }
                if (chkL3Avg.Checked)
                {
                    dtlist[j] = fd.dtavgList;
                    freqlist[j] = fd.freqavgList;
                    j++;
                }
			}

			int[] idx = new int[valweight];
			for (int i = 0; i < valweight; i++)
			{
				idx[i] = 0;
			}

			while (true)
			{
				DateTime dt = DateTime.MaxValue;
				for (j = 0; j < valweight; j++)
				{
					if (idx[j] < dtlist[j].Count)
					{
						if (dtlist[j][idx[j]] < dt)
						{
							dt = dtlist[j][idx[j]];
						}
					}
				}
				// Check if we've reached the end end of all the data
				if (dt == DateTime.MaxValue) break;
				// Rows stop at the first time past m_ZoomEnd, and times before m_ZoomStart are
				// skipped. When not zoomed these are MaxValue and MinValue, so the read window
				// alone bounds the rows.
				if (dt > m_ZoomEnd) break;
				if (dt < m_ZoomStart)
				{
					for (j = 0; j < valweight; j++)
					{
						if (idx[j] < dtlist[j].Count && dtlist[j][idx[j]] == dt) idx[j]++;
					}
				}
				if (dt >= m_ZoomStart)
				{
					// must be less than end and greater than or equal to start
					ExportData[0].Add(new ExportStatusDialog.XLSListEntry());
					int listLen = ExportData[0].Count;
					ExportData[0][listLen - 1].vals = new double[valweight];
					for (int i = 0; i < valweight; i++) ExportData[0][listLen - 1].vals[i] = double.MaxValue;
					ExportData[0][listLen - 1].dt = dt;
					bool eof = true;
					for (j = 0; j < valweight; j++)
					{
						if (idx[j] < dtlist[j].Count)
						{
							eof = false;
							if (dtlist[j][idx[j]] == dt)
							{
								ExportData[0][listLen - 1].vals[j] = freqlist[j][idx[j]];
								idx[j]++;
							}
						}
					}
					if (eof == true) break;
				}
			}

			// Guards the row count for a path ending in .xls.
			if (ExportData[0].Count > 65532 && m_ExportFile.ToLower().EndsWith(".xls"))
			{
				MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			ExportStatusDialog esd = new ExportStatusDialog();
			esd.m_SiteID = MainForm.m_SiteID;
			esd.ExportFile(m_ExportFile, Labels.ToArray(), ExportData);
			esd.ShowDialog();
		}
		
		/// <summary>
		/// Needs at least one selected channel, where Min and Max count only when m_FVer &gt; 0. It
		/// asks for a .csv path until a name not ending in .xls is chosen and remembers it in the
		/// registry. It then deletes any existing file, reporting a denied or locked file and
		/// stopping, before exporting.
		/// </summary>
		private void butExport_Click(object sender, System.EventArgs e)
		{
            int num2en = 0;
            if (m_FVer > 0)
            {
                if (chkL1Min.Checked) num2en++;
                if (chkL1Max.Checked) num2en++;
                if (chkL2Min.Checked) num2en++;
                if (chkL2Max.Checked) num2en++;
                if (chkL3Min.Checked) num2en++;
                if (chkL3Max.Checked) num2en++;
            }
            if (chkL1Avg.Checked) num2en++;
            if (chkL2Avg.Checked) num2en++;
            if (chkL3Avg.Checked) num2en++;

            if (num2en == 0)
            {
                MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();
			while(true)
			{
				sfd.InitialDirectory = "";
				// GetDirectoryName throws on a malformed stored path; the dialog then opens with
				// no initial folder.
				try { sfd.InitialDirectory = Path.GetDirectoryName(m_ExportFile); } catch (System.Exception ex) { System.Console.WriteLine(ex); }
				sfd.Filter = "csv|*.csv";
				sfd.FilterIndex = 0;
				sfd.CheckFileExists = false;

				string fpath = Path.GetFileName(m_ExportFile);
				// A stored .xls name is not offered as the default file name.
				if (fpath.ToLower().EndsWith(".xls")) sfd.FileName = "";
				else sfd.FileName = fpath;

				if (sfd.ShowDialog() != DialogResult.OK) return;
				string fp = sfd.FileName;
				if (fp.ToLower().EndsWith(".xls"))
				{
					MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					continue;
				}
				m_ExportFile = fp;
				SetExportFPath(fp);
				break;
			}

			if (File.Exists(m_ExportFile))
			{
				try
				{
					File.Delete(m_ExportFile);
				}
				catch (UnauthorizedAccessException uae)
				{
					System.Console.WriteLine(uae);
					MessageBox.Show("You do not have access to file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				catch (IOException ioe)
				{
					System.Console.WriteLine(ioe);
					MessageBox.Show("Unable to open file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			ExportData();
		}

        /// <summary>
        /// Renders a script page's chart to a PNG using the on-screen form. It fills c1Chart1 and
        /// the labels from the page and switches DrawForm to the page's inch size. Messages are
        /// pumped twice so layout and paint settle, then panel1 is copied to a bitmap and saved.
        /// Afterwards the image sizing is turned off and the chart is redrawn from the UI state.
        /// Returns -1 for a zero size or a cancel after failed saves, else 0.
        /// </summary>
        public int ScriptGenImage(ScriptReportDefs.ReportScript rs, ScriptReportDefs.ACFreqPage freqpage)
        {
            if (freqpage.szhoriz == 0 || freqpage.szvert == 0)
            {
                MessageBox.Show("AC Frequency image size values must be non-zero.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            ChartCfg chartcfg = new ChartCfg();
            chartcfg.dtstart = rs.startdate;
            chartcfg.dtend = rs.enddate;
            chartcfg.hdr = new HeaderInfo();
            chartcfg.compress = true;
            // The page's channel list itself is used, not a copy.
            chartcfg.channellist = freqpage.channels;
            chartcfg.yaxisauto = freqpage.yaxisauto;
            chartcfg.yaxismin = freqpage.yaxismin;
            chartcfg.yaxismax = freqpage.yaxismax;
            FillChart(c1Chart1, chartcfg);
            if (rs.startdate == DateTime.MinValue) labDate.Text = "";
            else
            {
                labDate.Text = rs.startdate.ToString("MMM dd, yy HH:mm") + " - " + rs.enddate.ToString("MMM dd, yy HH:mm");
            }

            string[] strhdr = new string[3];
            GetHeaderStrings(chartcfg, strhdr);
            labAC1.Text = strhdr[0];
            labAC2.Text = strhdr[1];
            labAC3.Text = strhdr[2];

            m_ChartSizeImage = true;
            m_ChartSizeHoriz = freqpage.szhoriz;
            m_ChartSizeVert = freqpage.szvert;
            DrawForm();
            System.Windows.Forms.Application.DoEvents();
            DrawForm();
            System.Windows.Forms.Application.DoEvents();

            Rectangle rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
            Bitmap b = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, b, new Rectangle(0, 0, panel1.Width, panel1.Height));

            string outfname = freqpage.fname;
            // When ".png" appears past position 0, the script's log postfix is added to the name:
            // in front of it in PNG mode, otherwise before the extension, so "freq.png" with
            // postfix "_A" becomes "freq_A.png".
            int idx = outfname.ToLower().IndexOf(".png");
            if (idx > 0)
            {
                string tmpfname = outfname;
                if (ScriptEditor.m_PNGmode == true) outfname = rs.logpostfix + outfname;
                else outfname = tmpfname.Substring(0, idx) + rs.logpostfix + tmpfname.Substring(idx);
            }

            string path = rs.reportpath;
            if (path.EndsWith("\\") == false) path += "\\";
            path += outfname;
            ImageFormat imgfmt = ImageFormat.Png;
            int cnt = 0;
            // Saving retries every 100 ms. After six failures in a row the user gets Retry/Cancel,
            // and Retry allows another six attempts.
            while (true)
            {
                try
                {
                    b.Save(Path.GetFullPath(path), imgfmt);
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex);
                    cnt++;
                    if (cnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to write file: " + path +
                            "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", "Error",
                            System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            m_ChartSizeImage = false;
                            return -1;
                        }
                        cnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }
            m_ChartSizeImage = false;
            FillChart();
            return 0;
        }

        /// <summary>
        /// Renders a script page's report straight to PDF. Settings come from the page, with
        /// orientation 0 meaning landscape, and the file is named the same way as in
        /// ScriptGenImage. I/O errors get six silent retries before Retry/Cancel; other export
        /// errors ask at once.
        /// </summary>
        public int ScriptPrint(ScriptReportDefs.ReportScript rs, ScriptReportDefs.ACFreqPage freqpage)
        {
            ChartCfg chartcfg = new ChartCfg(rs, freqpage);

            C1.C1Preview.C1PrintDocument pd = new C1.C1Preview.C1PrintDocument();
            PrintSetupReg psr = new PrintSetupReg("");
            psr.m_Landscape = freqpage.pageorient == 0 ? true : false;
            psr.m_EnableComment = freqpage.displaycomment;
            psr.m_RepComment = freqpage.comment;
            RenderReport(pd, chartcfg, psr);

            string outfname = freqpage.fname;
            int idx = outfname.ToLower().IndexOf(".pdf");
            if (idx > 0)
            {
                string tmpfname = outfname;
                if (ScriptEditor.m_PNGmode == true) outfname = rs.logpostfix + outfname;
                else outfname = tmpfname.Substring(0, idx) + rs.logpostfix + tmpfname.Substring(idx);
            }

            string path = rs.reportpath;
            if (path.EndsWith("\\") == false) path += "\\";
            path += outfname;

            C1.C1Preview.Export.PdfExporter pdfExporter = new C1.C1Preview.Export.PdfExporter();
            pdfExporter.Document = pd;
            pdfExporter.DocumentInfo.Author = "";
            pdfExporter.ShowOptions = false;
            pdfExporter.Preview = false;
            int cnt = 0;
            while (true)
            {
                try
                {
                    pdfExporter.Export(path);
                }
                catch (IOException ioe)
                {
                    System.Console.WriteLine(ioe);
                    cnt++;
                    if (cnt > 5)
                    {
                        if (MessageBox.Show(ioe.Message + "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", "Unable to Write File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        {
                            return -1;
                        }
                        cnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex);

                    if (MessageBox.Show(ex.Message + "\n\nCheck to make sure you don't already\nhave the file open and try again.", "Unable to Write File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                    {
                        return -1;
                    }
                    else continue;
                }
                break;
            }
            return 0;
        }

        /// <summary>
        /// A right click on the panel outside the chart rebuilds the context menu with only the
        /// size items.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (MainForm.m_ChartSizeFull == false) contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
            }
        }

        /// <summary>
        /// Ctrl+V sets the start picker from clipboard text that parses as a date and ignores other
        /// text; Ctrl+C copies the picker's value. Both keys are marked handled.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt) == true)
                {
                    dtZoomStart.Value = dt;
                }
                e.Handled = true;
                return;
            }
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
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
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt) == true)
                {
                    dtZoomEnd.Value = dt;
                }
                e.Handled = true;
                return;
            }
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
       }

        /// <summary>
        /// Applies a script page's channel selection and Y-axis settings with m_InitChans set, so
        /// the nine checkbox changes do not each redraw, then redraws once. Checkbox i is checked
        /// exactly when id i+1 is in the page's list.
        /// </summary>
        public void SetupCharts(ScriptReportDefs.ACFreqPage acfpage)
        {
            m_InitChans = true;

            for (int i=0;i<m_ChanCheckBoxes.Length;i++)
            {
                if (acfpage.channels.Contains((i + 1)))
                {
                    m_ChanCheckBoxes[i].Checked = true;
                }
                else
                {
                    m_ChanCheckBoxes[i].Checked = false;
                }
            }

            m_AxisRange.auto = acfpage.yaxisauto;
            if (acfpage.yaxisauto == true)
            {
                m_AxisRange.min = "";
                m_AxisRange.max = "";
            }
            else
            {
                m_AxisRange.min = acfpage.yaxismin;
                m_AxisRange.max = acfpage.yaxismax;
            }
            m_InitChans = false;
            FillChart();
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Freq));
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.butResetZoom = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.labAC3 = new System.Windows.Forms.Label();
            this.labAC1 = new System.Windows.Forms.Label();
            this.labAC2 = new System.Windows.Forms.Label();
            this.labDate = new System.Windows.Forms.Label();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.grpFreqChannels = new System.Windows.Forms.GroupBox();
            this.chkL3Avg = new System.Windows.Forms.CheckBox();
            this.chkL3Max = new System.Windows.Forms.CheckBox();
            this.chkL3Min = new System.Windows.Forms.CheckBox();
            this.chkL2Avg = new System.Windows.Forms.CheckBox();
            this.chkL2Max = new System.Windows.Forms.CheckBox();
            this.chkL2Min = new System.Windows.Forms.CheckBox();
            this.chkL1Avg = new System.Windows.Forms.CheckBox();
            this.chkL1Max = new System.Windows.Forms.CheckBox();
            this.chkL1Min = new System.Windows.Forms.CheckBox();
            this.labFreqAvg = new System.Windows.Forms.Label();
            this.labFreqMax = new System.Windows.Forms.Label();
            this.labFreqMin = new System.Windows.Forms.Label();
            this.labL3 = new System.Windows.Forms.Label();
            this.labL2 = new System.Windows.Forms.Label();
            this.labL1 = new System.Windows.Forms.Label();
            this.butPrint = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butCapture = new CalreRen.PictureButton();
            this.butExport = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.panel1.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.grpFreqChannels.SuspendLayout();
            this.SuspendLayout();
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(737, 290);
            this.butZoomForward.Name = "butZoomForward";
            this.butZoomForward.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward.TabIndex = 26;
            this.butZoomForward.Text = ">";
            this.butZoomForward.UseVisualStyleBackColor = true;
            this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
            // 
            // butZoomBack
            // 
            this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.butZoomBack.Location = new System.Drawing.Point(645, 290);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.TabIndex = 25;
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
            // 
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(662, 290);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.TabIndex = 24;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(645, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 14);
            this.label2.TabIndex = 23;
            this.label2.Text = "Date:";
            // 
            // listBox1
            // 
            this.listBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 14;
            this.listBox1.Location = new System.Drawing.Point(645, 23);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(99, 158);
            this.listBox1.TabIndex = 22;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(198, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(233, 37);
            this.label1.TabIndex = 21;
            this.label1.Text = "AC Frequency";
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.SystemColors.Window;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Location = new System.Drawing.Point(14, 72);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(601, 354);
            this.c1Chart1.TabIndex = 27;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_Paint_1);
            this.c1Chart1.DoubleClick += new System.EventHandler(this.c1Chart1_DoubleClick);
            this.c1Chart1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c1Chart1_KeyDown);
            this.c1Chart1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDoubleClick);
            this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
            this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
            this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.labAC3);
            this.panel1.Controls.Add(this.labAC1);
            this.panel1.Controls.Add(this.labAC2);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(630, 445);
            this.panel1.TabIndex = 59;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.AnnotEdit.Location = new System.Drawing.Point(530, 9);
            this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit.TabIndex = 74;
            this.AnnotEdit.Visible = false;
            this.AnnotEdit.WordWrap = false;
            this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
            this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
            this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
            // 
            // labAC3
            // 
            this.labAC3.AutoSize = true;
            this.labAC3.Location = new System.Drawing.Point(11, 45);
            this.labAC3.Name = "labAC3";
            this.labAC3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labAC3.Size = new System.Drawing.Size(19, 13);
            this.labAC3.TabIndex = 31;
            this.labAC3.Text = "L3";
            this.labAC3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labAC1
            // 
            this.labAC1.AutoSize = true;
            this.labAC1.Location = new System.Drawing.Point(11, 11);
            this.labAC1.Name = "labAC1";
            this.labAC1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labAC1.Size = new System.Drawing.Size(19, 13);
            this.labAC1.TabIndex = 30;
            this.labAC1.Text = "L1";
            this.labAC1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labAC2
            // 
            this.labAC2.AutoSize = true;
            this.labAC2.Location = new System.Drawing.Point(11, 28);
            this.labAC2.Name = "labAC2";
            this.labAC2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labAC2.Size = new System.Drawing.Size(19, 13);
            this.labAC2.TabIndex = 29;
            this.labAC2.Text = "L2";
            this.labAC2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Location = new System.Drawing.Point(290, 41);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(76, 13);
            this.labDate.TabIndex = 28;
            this.labDate.Text = "StartEndDates";
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(226, 457);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 68);
            this.grpZoomSettings.TabIndex = 67;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Zoom Settings";
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(173, 40);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 5;
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(173, 14);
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
            this.labZoomEnd.Location = new System.Drawing.Point(7, 43);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 3;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(4, 20);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 2;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(36, 40);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 1;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(36, 17);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 0;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
            // 
            // grpFreqChannels
            // 
            this.grpFreqChannels.Controls.Add(this.chkL3Avg);
            this.grpFreqChannels.Controls.Add(this.chkL3Max);
            this.grpFreqChannels.Controls.Add(this.chkL3Min);
            this.grpFreqChannels.Controls.Add(this.chkL2Avg);
            this.grpFreqChannels.Controls.Add(this.chkL2Max);
            this.grpFreqChannels.Controls.Add(this.chkL2Min);
            this.grpFreqChannels.Controls.Add(this.chkL1Avg);
            this.grpFreqChannels.Controls.Add(this.chkL1Max);
            this.grpFreqChannels.Controls.Add(this.chkL1Min);
            this.grpFreqChannels.Controls.Add(this.labFreqAvg);
            this.grpFreqChannels.Controls.Add(this.labFreqMax);
            this.grpFreqChannels.Controls.Add(this.labFreqMin);
            this.grpFreqChannels.Controls.Add(this.labL3);
            this.grpFreqChannels.Controls.Add(this.labL2);
            this.grpFreqChannels.Controls.Add(this.labL1);
            this.grpFreqChannels.Location = new System.Drawing.Point(644, 188);
            this.grpFreqChannels.Name = "grpFreqChannels";
            this.grpFreqChannels.Size = new System.Drawing.Size(112, 95);
            this.grpFreqChannels.TabIndex = 68;
            this.grpFreqChannels.TabStop = false;
            this.grpFreqChannels.Text = "Channels";
            // 
            // chkL3Avg
            // 
            this.chkL3Avg.AutoSize = true;
            this.chkL3Avg.Location = new System.Drawing.Point(87, 72);
            this.chkL3Avg.Name = "chkL3Avg";
            this.chkL3Avg.Size = new System.Drawing.Size(15, 14);
            this.chkL3Avg.TabIndex = 14;
            this.chkL3Avg.UseVisualStyleBackColor = true;
            this.chkL3Avg.CheckedChanged += new System.EventHandler(this.chkL3Avg_CheckedChanged);
            // 
            // chkL3Max
            // 
            this.chkL3Max.AutoSize = true;
            this.chkL3Max.Location = new System.Drawing.Point(58, 72);
            this.chkL3Max.Name = "chkL3Max";
            this.chkL3Max.Size = new System.Drawing.Size(15, 14);
            this.chkL3Max.TabIndex = 13;
            this.chkL3Max.UseVisualStyleBackColor = true;
            this.chkL3Max.CheckedChanged += new System.EventHandler(this.chkL3Max_CheckedChanged);
            // 
            // chkL3Min
            // 
            this.chkL3Min.AutoSize = true;
            this.chkL3Min.Location = new System.Drawing.Point(29, 72);
            this.chkL3Min.Name = "chkL3Min";
            this.chkL3Min.Size = new System.Drawing.Size(15, 14);
            this.chkL3Min.TabIndex = 12;
            this.chkL3Min.UseVisualStyleBackColor = true;
            this.chkL3Min.CheckedChanged += new System.EventHandler(this.chkL3Min_CheckedChanged);
            // 
            // chkL2Avg
            // 
            this.chkL2Avg.AutoSize = true;
            this.chkL2Avg.Location = new System.Drawing.Point(87, 53);
            this.chkL2Avg.Name = "chkL2Avg";
            this.chkL2Avg.Size = new System.Drawing.Size(15, 14);
            this.chkL2Avg.TabIndex = 11;
            this.chkL2Avg.UseVisualStyleBackColor = true;
            this.chkL2Avg.CheckedChanged += new System.EventHandler(this.chkL2Avg_CheckedChanged);
            // 
            // chkL2Max
            // 
            this.chkL2Max.AutoSize = true;
            this.chkL2Max.Location = new System.Drawing.Point(58, 53);
            this.chkL2Max.Name = "chkL2Max";
            this.chkL2Max.Size = new System.Drawing.Size(15, 14);
            this.chkL2Max.TabIndex = 10;
            this.chkL2Max.UseVisualStyleBackColor = true;
            this.chkL2Max.CheckedChanged += new System.EventHandler(this.chkL2Max_CheckedChanged);
            // 
            // chkL2Min
            // 
            this.chkL2Min.AutoSize = true;
            this.chkL2Min.Location = new System.Drawing.Point(29, 53);
            this.chkL2Min.Name = "chkL2Min";
            this.chkL2Min.Size = new System.Drawing.Size(15, 14);
            this.chkL2Min.TabIndex = 9;
            this.chkL2Min.UseVisualStyleBackColor = true;
            this.chkL2Min.CheckedChanged += new System.EventHandler(this.chkL2Min_CheckedChanged);
            // 
            // chkL1Avg
            // 
            this.chkL1Avg.AutoSize = true;
            this.chkL1Avg.Location = new System.Drawing.Point(87, 34);
            this.chkL1Avg.Name = "chkL1Avg";
            this.chkL1Avg.Size = new System.Drawing.Size(15, 14);
            this.chkL1Avg.TabIndex = 8;
            this.chkL1Avg.UseVisualStyleBackColor = true;
            this.chkL1Avg.CheckedChanged += new System.EventHandler(this.chkL1Avg_CheckedChanged);
            // 
            // chkL1Max
            // 
            this.chkL1Max.AutoSize = true;
            this.chkL1Max.Location = new System.Drawing.Point(58, 34);
            this.chkL1Max.Name = "chkL1Max";
            this.chkL1Max.Size = new System.Drawing.Size(15, 14);
            this.chkL1Max.TabIndex = 7;
            this.chkL1Max.UseVisualStyleBackColor = true;
            this.chkL1Max.CheckedChanged += new System.EventHandler(this.chkL1Max_CheckedChanged);
            // 
            // chkL1Min
            // 
            this.chkL1Min.AutoSize = true;
            this.chkL1Min.Location = new System.Drawing.Point(29, 34);
            this.chkL1Min.Name = "chkL1Min";
            this.chkL1Min.Size = new System.Drawing.Size(15, 14);
            this.chkL1Min.TabIndex = 6;
            this.chkL1Min.UseVisualStyleBackColor = true;
            this.chkL1Min.CheckedChanged += new System.EventHandler(this.chkL1Min_CheckedChanged);
            // 
            // labFreqAvg
            // 
            this.labFreqAvg.AutoSize = true;
            this.labFreqAvg.Location = new System.Drawing.Point(80, 16);
            this.labFreqAvg.Name = "labFreqAvg";
            this.labFreqAvg.Size = new System.Drawing.Size(26, 13);
            this.labFreqAvg.TabIndex = 5;
            this.labFreqAvg.Text = "Avg";
            // 
            // labFreqMax
            // 
            this.labFreqMax.AutoSize = true;
            this.labFreqMax.Location = new System.Drawing.Point(52, 16);
            this.labFreqMax.Name = "labFreqMax";
            this.labFreqMax.Size = new System.Drawing.Size(27, 13);
            this.labFreqMax.TabIndex = 4;
            this.labFreqMax.Text = "Max";
            // 
            // labFreqMin
            // 
            this.labFreqMin.AutoSize = true;
            this.labFreqMin.Location = new System.Drawing.Point(22, 16);
            this.labFreqMin.Name = "labFreqMin";
            this.labFreqMin.Size = new System.Drawing.Size(24, 13);
            this.labFreqMin.TabIndex = 3;
            this.labFreqMin.Text = "Min";
            // 
            // labL3
            // 
            this.labL3.AutoSize = true;
            this.labL3.Location = new System.Drawing.Point(4, 73);
            this.labL3.Name = "labL3";
            this.labL3.Size = new System.Drawing.Size(19, 13);
            this.labL3.TabIndex = 2;
            this.labL3.Text = "L3";
            // 
            // labL2
            // 
            this.labL2.AutoSize = true;
            this.labL2.Location = new System.Drawing.Point(4, 53);
            this.labL2.Name = "labL2";
            this.labL2.Size = new System.Drawing.Size(19, 13);
            this.labL2.TabIndex = 1;
            this.labL2.Text = "L2";
            // 
            // labL1
            // 
            this.labL1.AutoSize = true;
            this.labL1.Location = new System.Drawing.Point(4, 34);
            this.labL1.Name = "labL1";
            this.labL1.Size = new System.Drawing.Size(19, 13);
            this.labL1.TabIndex = 0;
            this.labL1.Text = "L1";
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(662, 379);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 69;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseFading = false;
            // 
            // butCapture
            // 
            this.butCapture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.butCapture.ButtonDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butCapture.ButtonImage = global::SiteAnalyzer.Properties.Resources.j0441489;
            this.butCapture.ButtonScalling = new System.Drawing.Size(24, 24);
            this.butCapture.ButtonText = "Capture";
            this.butCapture.Dock = System.Windows.Forms.DockStyle.None;
            this.butCapture.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.butCapture.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.butCapture.LastFileName = "";
            this.butCapture.Location = new System.Drawing.Point(674, 345);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 58;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(662, 316);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(75, 23);
            this.butExport.TabIndex = 71;
            this.butExport.Text = "Export...";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // Freq
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(822, 543);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.grpFreqChannels);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.butResetZoom);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Freq";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Freq";
            this.Activated += new System.EventHandler(this.Freq_Activated);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Freq_Scroll);
            this.VisibleChanged += new System.EventHandler(this.Freq_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Freq_Paint);
            this.Resize += new System.EventHandler(this.Freq_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.grpFreqChannels.ResumeLayout(false);
            this.grpFreqChannels.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Controls created in InitializeComponent; the nine checkboxes are also reached by channel
        /// id through m_ChanCheckBoxes.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CalreRen.PictureButton butCapture;
        private Panel panel1;
        private Label labDate;
        private GroupBox grpZoomSettings;
        private Button butSetAll;
        private Button butSetZoom;
        private Label labZoomEnd;
        private Label labZoomStart;
        private DateTimePicker dtZoomEnd;
        private DateTimePicker dtZoomStart;
        private GroupBox grpFreqChannels;
        private Label labL3;
        private Label labL2;
        private Label labL1;
        private CheckBox chkL3Avg;
        private CheckBox chkL3Max;
        private CheckBox chkL3Min;
        private CheckBox chkL2Avg;
        private CheckBox chkL2Max;
        private CheckBox chkL2Min;
        private CheckBox chkL1Avg;
        private CheckBox chkL1Max;
        private CheckBox chkL1Min;
        private Label labFreqAvg;
        private Label labFreqMax;
        private Label labFreqMin;
        private Label labAC3;
        private Label labAC1;
        private Label labAC2;
        private Button butPrint;
        private ContextMenuStrip contextMenuStrip1;
        private TextBox AnnotEdit;
        private ToolTip toolTip1;
        private Button butExport;
    }
}
