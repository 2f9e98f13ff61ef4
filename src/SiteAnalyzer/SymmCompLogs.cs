/*
 * Shows the six symmetrical-component imbalance channels (voltage and current, each min, max and
 * avg) from the site's SymmComp log as a zoomable time chart, and exports or prints the same data.
 * GetData reads the text .log file when it exists and the binary .lgd file otherwise. GetDataASCII
 * or GetDataBinary then walks the records on a grid of log-interval steps and can thin each
 * channel through CompVal into per-bucket min/max pairs. FillChart ties the steps together: it
 * takes the time range from the zoom state or the date list, loads the channels ticked in
 * m_Enabled, adds series, sets the axis ranges and builds the Lo/Hi header strings. Mouse drags,
 * the zoom buttons and the date pickers all feed ZoomSet's history list, and each change ends with
 * another FillChart call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using C1.Win.C1Chart;
using C1.C1Preview;
using Microsoft.Win32;

namespace SiteAnalyzer
{
	/// <summary>
	/// Summary description for SymmCompLogs.
	/// </summary>
	public class SymmCompLogs : System.Windows.Forms.Form
	{
        /// <summary>
        /// Colours go by series position, not by channel: AssignColors gives the i-th series entry
        /// i, so with only I Avg enabled that series is red. Fill adds at most six series, so only
        /// the first six entries are used.
        /// </summary>
        public static Color[] SeriesColorTable = { Color.Red, Color.Black, Color.Blue, Color.DarkKhaki, Color.DarkMagenta, Color.DarkOliveGreen, Color.DarkOrange, Color.DarkOrchid, Color.DarkRed, Color.DarkSalmon, Color.DarkSeaGreen,
				Color.DarkSlateBlue, Color.DarkTurquoise, Color.GreenYellow, Color.DeepPink};
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox grpImbalanceChannels;
		private System.Windows.Forms.CheckBox chkIAvg;
		private System.Windows.Forms.CheckBox chkIMax;
		private System.Windows.Forms.CheckBox chkIMin;
		private System.Windows.Forms.CheckBox chkVAvg;
		private System.Windows.Forms.CheckBox chkVMax;
		private System.Windows.Forms.CheckBox chkVMin;
		private System.Windows.Forms.Label labFreqAvg;
		private System.Windows.Forms.Label labFreqMax;
		private System.Windows.Forms.Label labFreqMin;
		private System.Windows.Forms.Label labI;
		private System.Windows.Forms.Label labV;
		private System.Windows.Forms.GroupBox grpZoomSettings;
		private System.Windows.Forms.Button butSetAll;
		private System.Windows.Forms.Button butSetZoom;
		private System.Windows.Forms.Label labZoomEnd;
		private System.Windows.Forms.Label labZoomStart;
		private System.Windows.Forms.DateTimePicker dtZoomEnd;
		private System.Windows.Forms.DateTimePicker dtZoomStart;
        /// <summary>
        /// Whole span of the log file, set by GetStartEnd; used for the "Full Range" entry and to
        /// build the list of days.
        /// </summary>
        private DateTime StartDate;
        private DateTime EndDate;

        /// <summary>
        /// Size in bytes of one binary record: a 4-byte time stamp plus six 4-byte floats, 4 + 24 =
        /// 28. Interval-marker records are the same size, which is why the readers skip
        /// m_LogEntrySize - 8 bytes after a marker's stamp and interval fields.
        /// </summary>
        private int m_LogEntrySize = 28;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labVImb;
		private System.Windows.Forms.Label labIImb;
		private System.Windows.Forms.Label labDate;
        private C1Chart c1Chart1;
		private System.Windows.Forms.Label label1;
		private CalreRen.PictureButton butCapture;
		private System.Windows.Forms.Button butZoomForward;
		private System.Windows.Forms.Button butZoomBack;
		private System.Windows.Forms.Button butResetZoom;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listBox1;
        /// <summary>
        /// Current zoom range; a start of MinValue means no zoom, and GetZoomStartEnd then falls
        /// back to the date list selection.
        /// </summary>
        private DateTime m_ZoomStart = DateTime.MinValue;
        /// <summary>
        /// Time under the cursor when a left-button drag starts on the chart; c1Chart1_MouseUp
        /// pairs it with the release point.
        /// </summary>
        private DateTime m_ZoomStartt = DateTime.MinValue;
        private DateTime m_ZoomEnd = DateTime.MaxValue;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Prefix of comment lines in the text log that change the logging interval; the number
        /// after the colon becomes the new interval in seconds.
        /// </summary>
        public const string LOG_INTERVAL_STRING = ",,LogInterval:";
        protected string m_EPAID;
		protected string m_SiteID;
		protected string m_EPAVersion;
		protected string m_Model;
		/// <summary>
		/// Set to 1 when the text reader finds its first data line, and read from the binary header
		/// otherwise; FillForm resets it to 0.
		/// </summary>
		private int m_FVer = 0;
        /// <summary>
        /// True while a rubber-band drag is in progress; read by the plot-area painter and cleared
        /// on mouse-up or on a move without the left button.
        /// </summary>
        private bool m_ZoomActive;
        private int m_ZoomStartX;
        private int m_ZoomEndX;
		private System.Windows.Forms.TextBox AnnotEdit;
        /// <summary>
        /// While true, FillChart(ch, ...) clears the chart and returns at once; FillForm sets it
        /// around the checkbox resets so that each CheckedChanged does not reload the log.
        /// </summary>
        private bool m_SkipFill = false;
        /// <summary>
        /// Seconds between expected records. It is seeded from the file before each read pass and
        /// updated by any interval marker met during the pass. c1Chart1_MouseUp also uses it to
        /// require drags longer than five intervals.
        /// </summary>
        private int m_LogInterval;
		/// <summary>
		/// Last export path, read from and written to the registry so the save dialog reopens in
		/// the same folder.
		/// </summary>
		private string m_ExportFile = "";
		private System.Windows.Forms.Button butExport;
		private System.Windows.Forms.Button butPrint;
        /// <summary>
        /// Off-screen chart that RenderReport builds for printing; it is replaced for each report
        /// and disposed after the preview closes.
        /// </summary>
        private C1Chart m_PrintChart = new C1Chart();
        /// <summary>
        /// Lowest and highest voltage (channels 0-2) and current (channels 3-5) readings in the
        /// last load, gap markers excluded. Lows start at float.MaxValue and highs at 0, so a group
        /// with no readings keeps its low at MaxValue, which FillChart and SetChartRange test for.
        /// </summary>
        private float m_VLoVal;
        private float m_VHiVal;
        private float m_ILoVal;
        private float m_IHiVal;
        /// <summary>
        /// Annotation helper bound to c1Chart1; the chart's mouse handlers offer each event to it
        /// first.
        /// </summary>
        private Annotations m_c1Chart1Anot;
        private PrintSetupReg m_PrintSetupReg;
		/// <summary>
		/// Per-channel point lists for one load, indexed 0-5 in ChanLabels order; dtList[i] and
		/// symmcompvals[i] grow in step, so index k of both lists is one point.
		/// </summary>
		private class SymmCompData
		{
			public List<DateTime>[] dtList;
			public List<float>[] symmcompvals;
            public SymmCompData()
			{
				Reset();
			}
			/// <summary>
			/// Makes two six-slot arrays whose slots are null. The readers put a new list in each
			/// slot before adding points, so a SymmCompData that no reader has opened still holds
			/// nulls.
			/// </summary>
			public void Reset()
			{
				dtList = new List<DateTime>[6];
				symmcompvals = new List<float>[6];
			}
		}
        /// <summary>
        /// One step of zoom history; MinValue and MaxValue bounds stand for the unzoomed view.
        /// </summary>
        private class ZoomLoc
        {
            public DateTime start;
            public DateTime end;
            public ZoomLoc() { }
        } ;
        /// <summary>
        /// Zoom history, with ZoomIdx as the current position. ZoomSet overwrites the entry at the
        /// index and drops every later one, so going back and then zooming discards the forward
        /// steps.
        /// </summary>
        private List<ZoomLoc> ZoomList = new List<ZoomLoc>();
        private int ZoomIdx = 0;
        /// <summary>
        /// Channel order used throughout this class: indexes 0-2 are voltage and 3-5 current,
        /// matching the checkbox handlers and the i &lt; 3 voltage test in the readers.
        /// </summary>
        private static string[] ChanLabels = { "V Min", "V Max", "V Avg", "I Min", "I Max", "I Avg" };
		/// <summary>
		/// Which channels are plotted and exported; set by the six checkboxes and cleared by
		/// FillForm.
		/// </summary>
		private bool[] m_Enabled = new bool[6];

        /// <summary>
        /// Y axis range state: m_AxisRange.auto decides in SetChartRange whether the padded
        /// automatic range or a chosen range is used, and UpdateRangeLists refreshes the list from
        /// the menu.
        /// </summary>
        private YAxisRangeMenu.RangeList m_RangeList = new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.AxisRange m_AxisRange = new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
        
        /// <summary>
        /// Lo/Hi summary lines built by FillChart, shown in the labels above the chart and in the
        /// printed header.
        /// </summary>
        public class HeaderInfo
        {
            public string vimblohi = "";
            public string iimblohi = "";
            public HeaderInfo() { }
        }

		/// <summary>
		/// Sets up the helpers that need the designer controls, so InitializeComponent must run
		/// first: the annotation helper and the Y axis menu both take c1Chart1 and
		/// contextMenuStrip1. The menu gets FillChart as its redraw callback, the export path comes
		/// from the registry, and print settings load under the "SymmCompLogs" key.
		/// </summary>
		public SymmCompLogs()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_c1Chart1Anot = new Annotations(this.c1Chart1, true, AnnotEdit, contextMenuStrip1);
			m_c1Chart1Anot.SetVertUnit("");

			System.Drawing.Font axesFont = new System.Drawing.Font("Verdana", 8, FontStyle.Regular);

			this.c1Chart1.ChartArea.AxisX.Font = axesFont;
			this.c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
			this.c1Chart1.ChartArea.AxisY.Font = axesFont;
			this.c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;

			m_ExportFile = GetExportFPath();

			m_YAxisRangeMenu.Init("SymmCompLogs", contextMenuStrip1, c1Chart1, new YAxisRangeMenu.FillChartFunc(FillChart));
			m_RangeList.regid = "RangeList";

			m_PrintSetupReg = new PrintSetupReg("SymmCompLogs");
			m_PrintSetupReg.ReadRegVals();
		}
		
		/// <summary>
		/// Reads the fixed binary header: four 20-byte text fields followed by an Int32, 84 bytes
		/// in all. A short read or an IOException gives -1. On 0 the reader sits just past the
		/// header, where the callers expect the first record or interval marker.
		/// </summary>
		private int ReadBinaryHeader(BinaryReader br)
		{
			try
			{
				byte[] bData = new byte[20];
				bData = br.ReadBytes(20);
				if (bData.Length < 20)
				{
					return -1;
				}
				m_EPAID = Utils.ByteArrayToString(bData);

				bData = br.ReadBytes(20);
				if (bData.Length < 20)
				{
					return -1;
				}
				m_SiteID = Utils.ByteArrayToString(bData);

				bData = br.ReadBytes(20);
				if(bData.Length < 20)
				{
					return -1;
				}
				m_EPAVersion = Utils.ByteArrayToString(bData);

				bData = br.ReadBytes(20);
				if(bData.Length < 20)
				{
					return -1;
				}
				m_Model = Utils.ByteArrayToString(bData);

				m_FVer = br.ReadInt32();
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				return -1;
			}
			return 0;
		}
		
		/// <summary>
		/// Opens its own read-only stream, skips the header and lets RMSVolts.GetLogIntervalBinary
		/// read the interval using the record size. Returns -1, after a message box, if the file
		/// cannot be opened or the header is short.
		/// </summary>
		private int GetLogIntervalBinary(string fname)
		{
			Stream inputStream = null;
			BinaryReader br = null;
            try
            {
                inputStream = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (inputStream == null)
                {
                    return -1;
                }
                br = new BinaryReader(inputStream);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                if (br != null) br.Close();
                if (inputStream != null) inputStream.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            
			if (ReadBinaryHeader(br) < 0)
			{
				br.Close();
				inputStream.Close();
                MessageBox.Show("Error reading file: " + fname);
				return -1;
			}
			int iLogInterval = RMSVolts.GetLogIntervalBinary(br, m_LogEntrySize);

			br.Close();
			inputStream.Close();

			return iLogInterval;
		}
	
		/// <summary>
		/// Returns 300 when the helper yields zero or less, including when an IOException left the
		/// result at 0, so this path always gives a positive interval.
		/// </summary>
		private int GetLogIntervalASCII(string fname)
		{
			int iLogInterval = 0;
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(fname);
				iLogInterval = RMSVolts.GetLogIntervalASCII(sr);
			}
			catch(IOException e)
			{
				Console.WriteLine(e);
				System.Windows.Forms.MessageBox.Show("File I/O Exception: " + e.Message);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr.Dispose();
				}
			}
			return iLogInterval <= 0 ? 300 : iLogInterval;
		}

		/// <summary>
		/// Thins one channel's readings into buckets of cmpsecs seconds, keeping only each bucket's
		/// lowest and highest reading so peaks survive while the point count falls. A reading at or
		/// past cmpdt closes the bucket: the min/max pair is written in time order, cmpdt moves to
		/// that reading's time plus cmpsecs, and the running min/max reset. Example with cmpsecs =
		/// 108 and cmpdt = t+108: 1.5 at t, 2.5 at t+60 and 1.0 at t+120 add (t+60, 2.5) then
		/// (t+120, 1.0), and cmpdt becomes t+228.
		/// </summary>
		public static void CompVal(float val, DateTime dtval, ref DateTime cmpdt, int cmpsecs, ref List<DateTime> datevals, 
			ref List<float> symmvals, ref float symmmin, ref float symmmax, ref DateTime dtmin, ref DateTime dtmax)
		{
            bool bUpdated = false;

			// float.MaxValue is the gap marker. It first flushes any pending bucket so the
			// readings before the gap are kept, then adds the marker itself at dtval. If the
			// bucket is empty (symmmin still MaxValue), only the marker is added.
			if (val == float.MaxValue)
			{
				if (symmmin != float.MaxValue)
				{
					if (dtmin < dtmax)
					{
						datevals.Add(dtmin);
						symmvals.Add(symmmin);
						datevals.Add(dtmax);
						symmvals.Add(symmmax);
					}
					else
					{
						datevals.Add(dtmax);
						symmvals.Add(symmmax);
						datevals.Add(dtmin);
						symmvals.Add(symmmin);
					}
				}

				datevals.Add(dtval);
				symmvals.Add(val);
                bUpdated = true;
			}
            else
            {
                if (val < symmmin)
                {
                    symmmin = val;
                    dtmin = dtval;
                }
                if (val > symmmax)
                {
                    symmmax = val;
                    dtmax = dtval;
                }

                if (dtval.CompareTo(cmpdt) >= 0)
                {
                    // When the bucket held one reading, dtmin equals dtmax and the else branch
                    // adds that point twice, max then min.
                    if (dtmin < dtmax)
                    {
                        datevals.Add(dtmin);
                        symmvals.Add(symmmin);
                        datevals.Add(dtmax);
                        symmvals.Add(symmmax);
                    }
                    else
                    {
                        datevals.Add(dtmax);
                        symmvals.Add(symmmax);
                        datevals.Add(dtmin);
                        symmvals.Add(symmmin);
                    }
                    bUpdated = true;
                }
            }
            if (bUpdated)
            {
                // The next bucket end is measured from the closing reading, not from the old
                // cmpdt, so buckets follow the data rather than a fixed grid.
                cmpdt = dtval.AddSeconds(cmpsecs);
                symmmin = float.MaxValue;
                symmmax = float.MinValue;
            }
		}

		/// <summary>
		/// Picks the source file: SymmComp.log in the site folder is read as text if present,
		/// otherwise SymmComp.lgd as binary. Returns false when neither exists, leaving
		/// symmcompdata's lists null.
		/// </summary>
		private bool GetData(DateTime dtStart, DateTime dtEnd, bool compress, ref SymmCompData symmcompdata)
		{
			string siteFolder = SitePanel.GetSitePath();
			if (!siteFolder.EndsWith("\\")) siteFolder = siteFolder + "\\";
			siteFolder = siteFolder + "SymmComp";

            string fpath = siteFolder + ".log";
			if (File.Exists(fpath))
			{
				return GetDataASCII(fpath, dtStart, dtEnd, compress, ref symmcompdata);
			}
            fpath = siteFolder + ".lgd";
			if (File.Exists(fpath))
			{
				return GetDataBinary(fpath, dtStart, dtEnd, compress, ref symmcompdata);
			}
			return false;
		}

		/// <summary>
		/// Walks the binary log on a grid of expected times: prevdt is the slot due next and dtval
		/// is the stamp of the next unread record. A record at or before its slot is read and
		/// paired with that slot. A slot with no record gets all-MaxValue samples, and only the
		/// first slot in a run of missing ones is stored, as a gap marker. The walk stops at end of
		/// file, on cancel from the status dialog, or once the slot passes dtEnd.
		/// </summary>
		private bool GetDataBinary(string fpath, DateTime dtStart, DateTime dtEnd, bool compress, ref SymmCompData symmcompd)
		{
			Stream inputStream = null;
			BinaryReader br = null;
            // Opens the file a separate time to get the starting interval; marker records met
            // below may change it.
            m_LogInterval = GetLogIntervalBinary(fpath);

            try
            {
                inputStream = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (inputStream == null)
                {
                    return false;
                }
                br = new BinaryReader(inputStream);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                if (br != null) br.Close();
                if (inputStream != null) inputStream.Close();
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
			if (ReadBinaryHeader(br) < 0)
			{
				br.Close();
				inputStream.Close();
                MessageBox.Show("Error reading file: " + fpath);
				return false;
			}

			List<DateTime>[] symmcompdtList = symmcompd.dtList;
            List<float>[] symmcompvals = symmcompd.symmcompvals;
			for (int i = 0; i < symmcompvals.Length; i++)
			{
				symmcompdtList[i] = new List<DateTime>();
				symmcompvals[i] = new List<float>();
			}

			// Reads stamps until one is not uint.MaxValue. Each MaxValue stamp is an interval
			// marker: its Int32 becomes the new interval, and its remaining bytes are skipped to
			// stay on record boundaries.
			uint timet = 0;
			DateTime prevdt = new DateTime();
			DateTime dtval = new DateTime();
			bool bEOF = false;
			try
			{
				while (true)
				{
					timet = br.ReadUInt32();
					if (timet != uint.MaxValue)
					{
						break;
					}
					m_LogInterval = br.ReadInt32();
					br.ReadBytes(m_LogEntrySize - 8);
				}
				// The stored time_t is shifted by the program's time offset before conversion. A
				// negative offset cast to uint wraps when added, which comes to subtracting it.
				dtval = Utils.Time_T2DateTime(timet + (uint)MainForm.m_TimeOffsetSecs);
				prevdt = dtval;
			}
			catch (EndOfStreamException)
			{
				bEOF = true;
			}
			// True when the previous slot had no record; it makes a run of missing slots yield one
			// gap marker instead of one per slot.
			bool missed = false;

			m_VLoVal = float.MaxValue;
			m_ILoVal = float.MaxValue;
			m_VHiVal = 0;
			m_IHiVal = 0;
			DateTime prevdtval = prevdt;
			float[] samples = new float[6];
			TimeSpan ts = new TimeSpan(0);
			ts = dtEnd.Subtract(dtStart);
            // Bucket width for CompVal, about 1/800 of the range and at least one second. A
            // one-day range gives 86400 / 800 = 108 seconds.
            int cmpsecs = (int)ts.TotalSeconds / 800;
            if (cmpsecs < 1)
            {
                cmpsecs = 1;
            }
            float[] symmmin = new float[6];
            float[] symmmax = new float[6];
            DateTime[] dtsymmmin = new DateTime[6];
            DateTime[] dtsymmmax = new DateTime[6];
            DateTime[] cmpdt = new DateTime[6];
            // Each channel starts with an empty bucket that closes cmpsecs after dtStart; the
            // first reading replaces the dtmin/dtmax placeholders.
            for (int chan = 0; chan < symmmin.Length; chan++)
            {
                symmmin[chan] = float.MaxValue;
				symmmax[chan] = float.MinValue;
                dtsymmmin[chan] = DateTime.MaxValue;
                dtsymmmax[chan] = DateTime.MaxValue;
                cmpdt[chan] = dtStart.AddSeconds(cmpsecs);
            }

			while (!bEOF && !MainForm.Get().StatusDialog.Canceled())
			{
				// prevdtval is the time the stored point will carry: the slot time for a gap, or
				// the record's own time when one is read.
				prevdtval = prevdt;
				for (int i = 0; i < 6; i++)
				{
					samples[i] = float.MaxValue;
				}
				ts = dtval.Subtract(prevdt);
				// A record stamped at or before its slot fills that slot. A record stamped later
				// leaves the slot empty and is not consumed, so it is tried again against the next
				// slot.
				if (ts.TotalSeconds <= 0)
				{
					try
					{
						prevdtval = dtval;
						for (int i = 0; i < 6; i++)
						{
							samples[i] = br.ReadSingle();
						}
						missed = false;
						// Reads ahead to the next record's stamp, consuming interval markers, so
						// the next pass can compare it with the next slot.
						while (true)
						{
							timet = br.ReadUInt32();
							if (timet != uint.MaxValue)
							{
								break;
							}
							m_LogInterval = br.ReadInt32();
							br.ReadBytes(m_LogEntrySize - 8);
						}
						dtval = Utils.Time_T2DateTime(timet + (uint)MainForm.m_TimeOffsetSecs);
					}
					catch (EndOfStreamException)
					{
						bEOF = true;
					}
				}
				// If samples are missing, just ignore them.
				if (!missed || (samples[0] != float.MaxValue))            
				{
                    // The range test uses the slot time prevdt, while the stored point carries
                    // prevdtval.
                    if (prevdt >= dtStart && prevdt <= dtEnd)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            if (m_Enabled[i])
                            {
                                // Compressed data goes through CompVal's buckets. Uncompressed
                                // data keeps every point, which gives all enabled channels lists
                                // of equal length with matching times, as ExportData needs.
                                if (compress)
                                {
                                    CompVal(samples[i], prevdtval, ref cmpdt[i], cmpsecs, ref symmcompdtList[i], ref symmcompvals[i], 
                                        ref symmmin[i], ref symmmax[i], ref dtsymmmin[i], ref dtsymmmax[i]);
                                }
                                else
                                {
                                    symmcompdtList[i].Add(prevdtval);
                                    symmcompvals[i].Add(samples[i]);
                                }
                                if (samples[i] != float.MaxValue)
                                {
                                    // Channels 0-2 feed the voltage Lo/Hi and 3-5 the current
                                    // Lo/Hi; gap markers are skipped so MaxValue never becomes a
                                    // high.
                                    if (i < 3)
                                    {
                                        if (samples[i] < m_VLoVal)
                                            m_VLoVal = samples[i];
                                        if (samples[i] > m_VHiVal)
                                            m_VHiVal = samples[i];
                                    }
                                    else
                                    {
                                        if (samples[i] < m_ILoVal)
                                            m_ILoVal = samples[i];
                                        if (samples[i] > m_IHiVal)
                                            m_IHiVal = samples[i];
                                    }
                                }
                            }
                        }
                    }
                    // Set only inside the branch above, so during a run of gaps it stays true and
                    // later empty slots are skipped until a record arrives.
                    missed = (samples[0] == float.MaxValue);
				}

				if (missed)
					prevdt = dtval;         // To avoid getting into an infinite loop
				else
					prevdt = prevdt.AddSeconds(m_LogInterval);

                // If the grid has run more than one interval past the next record, it is pulled
                // back to that record's time. Example with a 300 s interval: a slot at 12:10 and a
                // next record at 12:04 differ by 360 s, so the slot moves to 12:04.
                ts = prevdt.Subtract(dtval);
				if (ts.TotalSeconds > m_LogInterval)
					prevdt = dtval;

				// The flush passes a MaxValue reading so each bucket's pending min/max is written;
				// because that call also adds the marker point, every compressed series ends with
				// a gap marker.
				if (prevdt > dtEnd)
				{
					// Add last value even though it's past the end time so that all samples are there
                    if (compress)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            if (m_Enabled[i])
                            {
                                CompVal(float.MaxValue, prevdtval, ref cmpdt[i], cmpsecs, ref symmcompdtList[i], ref symmcompvals[i],
                                    ref symmmin[i], ref symmmax[i], ref dtsymmmin[i], ref dtsymmmax[i]);
                            }
                        }
                    }
					// Ends the loop the same way as end of file, so the reader is closed below.
					bEOF = true;
				}
			}

			br.Close();
			inputStream.Close();
			return true;
		}

		/// <summary>
		/// Text form of GetDataBinary, with the same slot grid, gap handling and range test. Each
		/// data line is a date/time, a tab, then six tab-separated values. Lines starting with a
		/// comma are comments, and a ",,LogInterval:" line changes the interval. An IOException is
		/// reported in a message box and the method still returns true.
		/// </summary>
		private bool GetDataASCII(string fpath, DateTime dtStart, DateTime dtEnd, bool compress, ref SymmCompData symmcompd)
		{
			m_LogInterval = GetLogIntervalASCII(fpath);
            StreamReader sr = null;
			try
			{
                sr = new StreamReader(fpath);
				// Reads up to the first data line, whose time seeds the slot grid. If no data line
				// exists, str ends null and the main loop never runs, leaving empty lists.
				string str = sr.ReadLine();

				if (str != null) str = str.Trim();
				DateTime prevdt = DateTime.MinValue;
                //goto a non-empty line skipping comment lines
				while (str != null)
				{
					str = str.Trim();
					if (str != "")
					{
                        if (str[0] == ',')
                        {
                            if (str.StartsWith(LOG_INTERVAL_STRING))
                            {
                                m_LogInterval = Convert.ToInt32(str.Substring(str.IndexOf(':') + 1));
                            }
                        }
                        else
                        {
                            int tabPos = str.IndexOf('\t');
                            if (tabPos > 0)
                            {
                                prevdt = Convert.ToDateTime(str.Substring(0, tabPos));
                                m_FVer = 1;
                                break;
                            }
                        }
					}
					str = sr.ReadLine();
				}

				List<DateTime>[] symmcompdtList = symmcompd.dtList;
				List<float>[] symmcompvals = symmcompd.symmcompvals;
				for (int i = 0; i < symmcompvals.Length; i++)
				{
					symmcompdtList[i] = new List<DateTime>();
					symmcompvals[i] = new List<float>();
				}
				bool bEOF = (str == null);
				bool missed = false;

				m_VLoVal = float.MaxValue;
				m_VHiVal = 0;
				m_ILoVal = float.MaxValue;
				m_IHiVal = 0;
                float[] samples = new float[6];
                DateTime dttemp;
                int curidx, nonidx;
                TimeSpan ts = new TimeSpan(0);
                ts = dtEnd.Subtract(dtStart);
                int cmpsecs = (int)ts.TotalSeconds / 800;
                if (cmpsecs < 1)
                {
                    cmpsecs = 1;
                }
                float[] symmmin = new float[6];
                float[] symmmax = new float[6];
                DateTime[] dtsymmmin = new DateTime[6];
                DateTime[] dtsymmmax = new DateTime[6];
                DateTime[] cmpdt = new DateTime[6];
                for (int chan = 0; chan < symmmin.Length; chan++)
                {
                    symmmin[chan] = float.MaxValue;
                    symmmax[chan] = float.MinValue;
                    dtsymmmin[chan] = DateTime.MaxValue;
                    dtsymmmax[chan] = DateTime.MaxValue;
                    cmpdt[chan] = dtStart.AddSeconds(cmpsecs);
                }
                while (!bEOF && !MainForm.Get().StatusDialog.Canceled())
				{
					DateTime prevdtval = prevdt;
					for (int i = 0; i < 6; i++)
					{
						samples[i] = float.MaxValue;
					}
					// Unlike the binary reader, this parses the time from the current line on
					// every pass, because a line stamped later than the slot is left unread for
					// the next pass.
					curidx = 0;
					nonidx = str.IndexOf('\t');
					dttemp = Convert.ToDateTime(str.Substring(curidx, nonidx - curidx));
					ts = dttemp.Subtract(prevdt);
					if (ts.TotalSeconds <= 0)
					{
                        prevdtval = dttemp;
						for (int i = 0; i < 6; i++)
						{
							curidx = nonidx + 1;
							nonidx = str.IndexOf('\t', curidx);
							if (nonidx < 0)
							{
								nonidx = str.Length;
							}
							// The last value has no tab after it, so a missing tab makes that
							// field run to the end of the line.
							samples[i] = Convert.ToSingle(str.Substring(curidx, nonidx - curidx));
						}

						missed = false;
						// Reads ahead to the next data line, applying any interval comments on the
						// way; str becomes null at end of file.
						while (true)
						{
							str = sr.ReadLine();
							if (str == null)
							{
								break;
							}
							str = str.Trim();
							if (str != "")
							{
								if (str[0] == ',')
								{
									if (str.StartsWith(LOG_INTERVAL_STRING))
									{
										m_LogInterval = Convert.ToInt32(str.Substring(str.IndexOf(':') + 1));
									}
								}
								else if (str.IndexOf('\t') > 0)
								{
									break;
								}
							}
						}
					}
                    // If samples are missing, just ignore them.
                    if (!missed || (samples[0] != float.MaxValue))
                    {
                        if (prevdt >= dtStart && prevdt <= dtEnd)
                        {
                            for (int i = 0; i < 6; i++)
                            {
                                if (m_Enabled[i])
                                {
                                    if (compress)
                                    {
                                        CompVal(samples[i], prevdtval, ref cmpdt[i], cmpsecs, ref symmcompdtList[i], 
                                            ref symmcompvals[i], ref symmmin[i], ref symmmax[i], ref dtsymmmin[i], ref dtsymmmax[i]);
                                    }
                                    else
                                    {
                                        symmcompdtList[i].Add(prevdtval);
                                        symmcompvals[i].Add(samples[i]);
                                    }
                                    if (samples[i] != float.MaxValue)
                                    {
                                        if (i < 3)
                                        {
                                            if (samples[i] < m_VLoVal)
                                                m_VLoVal = samples[i];
                                            if (samples[i] > m_VHiVal)
                                                m_VHiVal = samples[i];
                                        }
                                        else
                                        {
                                            if (samples[i] < m_ILoVal)
                                                m_ILoVal = samples[i];
                                            if (samples[i] > m_IHiVal)
                                                m_IHiVal = samples[i];
                                        }
                                    }
                                }
                            }
                        }
                        missed = (samples[0] == float.MaxValue);
                    }

                    if (missed)
						prevdt = dttemp;         // To avoid getting into an infinite loop
					else
						prevdt = prevdt.AddSeconds(m_LogInterval);

                    ts = prevdt.Subtract(dttemp);
					if (ts.TotalSeconds > m_LogInterval)
						prevdt = dttemp;

					// End of file is noted only after the last line has been processed, so the
					// final record is still stored.
					if (str == null) bEOF = true;

					if (prevdt > dtEnd)
					{
                        // Add last value even though it's past the end time so that all samples are there
                        if (compress)
                        {
                            for (int i = 0; i < 6; i++)
                            {
                                if (m_Enabled[i])
                                {
                                    CompVal(float.MaxValue, prevdtval, ref cmpdt[i], cmpsecs, ref symmcompdtList[i], ref symmcompvals[i],
                                        ref symmmin[i], ref symmmax[i], ref dtsymmmin[i], ref dtsymmmax[i]);
                                }
                            }
                        }
                        bEOF = true;
					}
				}
			}
			catch(IOException e)
			{
				Console.WriteLine(e);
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
			return true;
		}

		/// <summary>
		/// Adds one series with no symbols and a 2-pixel black line to the first chart group;
		/// AssignColors replaces the colour later. The DateTimes become the X values and the floats
		/// the Y values.
		/// </summary>
		private void AddSeries(C1Chart ch, DateTime[] datevals, float[] vals, string label)
		{
            ChartDataSeries series = new ChartDataSeries();
            ChartSymbolStyle symbol = new ChartSymbolStyle();
            ChartLineStyle line = new ChartLineStyle();

			symbol.Shape = SymbolShapeEnum.None;
			series.SymbolStyle = symbol;

			line.Color = Color.Black;
			line.Thickness = 2;
			series.LineStyle = line;
			series.Display = SeriesDisplayEnum.Show;

			series.Label = label;

			series.X.CopyDataIn(datevals);
			series.Y.CopyDataIn(vals);
            series.LineStyle.MiterLimit = 0.0f;

            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
		}

		/// <summary>
		/// Must run after Fill, because it colours whatever series exist at that moment.
		/// </summary>
		private void AssignColors(C1Chart ch)
		{
			int	count = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
			for (int i = 0; i < count; i++)
			{
                ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[i].LineStyle.Color = SeriesColorTable[i];
			}
		}

		/// <summary>
		/// Adds a series for each channel whose list has points. Disabled channels and those with
		/// no readings in range add nothing, so the series follow channel order among those
		/// present.
		/// </summary>
		private void Fill(C1Chart ch, DateTime dtStart, DateTime dtEnd, List<DateTime>[] datevals, List<float>[] symvals)
		{
			if (datevals.Length == 0)
			{
				return;
			}

			for (int i = 0; i < m_Enabled.Length; i++)
			{
				if (symvals[i].Count > 0)
				{
					AddSeries(ch, datevals[i].ToArray(), symvals[i].ToArray(), ChanLabels[i]);
				}
			}
		}

		/// <summary>
		/// Picks one Y range for voltage and current together. With a chosen range,
		/// YAxisRangeMenu.GetRangeValues gives the bounds, and the automatic range is used if it
		/// fails or leaves axMin unset. The automatic range pads 10% of the data span on each side
		/// and stops at 0: 0.5 to 2.5 gives 0.3 to 2.7, and 0.1 to 5.0 gives 0 to 5.49. With no
		/// readings the axis runs from 0 to 1.
		/// </summary>
		private void SetChartRange(C1Chart ch, DateTime dtStart, DateTime dtEnd)
		{
			float min = m_VLoVal;
			if (m_ILoVal < min)
				min = m_ILoVal;

			float max = m_VHiVal;
			if (m_IHiVal > max)
				max = m_IHiVal;

            bool bFailed = false;
            YAxisRangeMenu.AxisRange range = m_AxisRange;
            if (range.auto == false)
            {
                float axMin = float.MaxValue, axMax = float.MinValue;

                if (YAxisRangeMenu.GetRangeValues(range, min, max, ref axMin, ref axMax))
                {
                    if (axMin != float.MaxValue)
                    {
                        ch.ChartArea.AxisY.SetMinMax(axMin, axMax);
                    }
                    else
                    {
                        bFailed = true;
                    }
                }
                else
                {
                    bFailed = true;
                }
            }
            if (range.auto || (bFailed == true))
            {
                float axisMin = 0, axisMax = 1;
                if (min != float.MaxValue)
                {
                    float delta = max - min;
                    axisMax = max + delta * 0.1f;
                    axisMin = min - delta * 0.1f;
                    if (axisMin < 0)
                        axisMin = 0;
                }
                ch.ChartArea.AxisY.SetMinMax(axisMin, axisMax);
            }
        }
		/// <summary>
		/// Redraws the on-screen chart for the current zoom or date choice. It then updates the
		/// Lo/Hi labels, the date caption and both zoom pickers so they show the range actually
		/// drawn. DrawForm runs before the caption update to lay out the chart again.
		/// </summary>
		private void FillChart()
		{
			Cursor c = Cursor;
			Cursor = Cursors.WaitCursor;
            HeaderInfo h = new HeaderInfo();
            DateTime dtStart = DateTime.MinValue;
            DateTime dtEnd = DateTime.MinValue;
            GetZoomStartEnd(ref dtStart, ref dtEnd);
			FillChart(c1Chart1, dtStart, dtEnd, ref h);
            labVImb.Text = h.vimblohi;
            labIImb.Text = h.iimblohi;
			DrawForm();
			Cursor = c;

			if (dtStart != DateTime.MinValue)
			{
				labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
				dtZoomStart.Value = dtStart;
				dtZoomEnd.Value = dtEnd;
			}
			m_c1Chart1Anot.ClearLastToolTip();
		}
        /// <summary>
        /// An active zoom takes priority. Otherwise "Full Range" gives the log's StartDate to
        /// EndDate, and a date entry gives that whole day, from midnight to the next midnight.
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
        /// Shared by the screen and print charts. Series are cleared before any early return, so
        /// having no channel ticked or no list selection leaves an empty chart. Data is always
        /// loaded compressed here.
        /// </summary>
        private void FillChart(C1Chart ch, DateTime dtStart, DateTime dtEnd, ref HeaderInfo hdr)
		{
			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
            if (m_SkipFill) return;

			bool bEnabled = false;
			for (int i = 0; i < m_Enabled.Length; i++)
			{
				if (m_Enabled[i])
				{
					bEnabled = true;
					break;
				}
			}
			if (!bEnabled)
			{
				labVImb.Text = "";
				labIImb.Text = "";
				return;
			}

			if (listBox1.SelectedItem == null)
			{
				return;
			}

			SymmCompData symmcompd = new SymmCompData();
			GetData(dtStart, dtEnd, true, ref symmcompd);

			Fill(ch, dtStart, dtEnd, symmcompd.dtList, symmcompd.symmcompvals);

			string str = "";
            // A group's Lo/Hi line appears when any of its channels is enabled. The numbers are
            // added only if a reading was found, so the line can read just "V Lo/Hi: ".
            if (m_Enabled[0] || m_Enabled[1] || m_Enabled[2])
            {
                str = "V Lo/Hi: ";
                if (m_VLoVal != float.MaxValue)
                {
                    str = str + m_VLoVal.ToString("0.0") + "/" + m_VHiVal.ToString("0.0");
                }
            }
            hdr.vimblohi = str;

			str = "";
			if (m_Enabled[3] || m_Enabled[4] || m_Enabled[5])
            {
                str = "I Lo/Hi: ";
                if (m_ILoVal != float.MaxValue)
                {
                    str = str + m_ILoVal.ToString("0.0") + "/" + m_IHiVal.ToString("0.0");
                }
            }
            hdr.iimblohi = str;

			ch.Legend.Compass = CompassEnum.South;
			ch.Legend.Visible = true;

			AssignColors(ch);

            ch.ChartArea.AxisX.AutoMajor = true;
            ch.ChartArea.AxisX.AutoMinor = false;
            ch.ChartArea.AxisX.UnitMinor = 0;
            TimeSpan ts = new TimeSpan(0);
            // One second comes off the end so an exact day counts as under a day: a single-date
            // range from 00:00 to 00:00 the next day spans 23:59:59 and gets hour and minute
            // labels. Spans under five minutes also show seconds, and spans of a day or more show
            // dates only.
            DateTime dtLast = dtEnd.AddSeconds(-1);
            ts = dtStart.Subtract(dtLast);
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

			// With a known start, the X axis is pinned to the requested range even where data is
			// sparse; DateTime.MinValue falls back to automatic limits.
			if (dtStart != DateTime.MinValue)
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

			// Axis ranges are set before the major units are computed from them.
			SetChartRange(ch, dtStart, dtEnd);
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
		}
        /// <summary>
        /// Reads the first and last record times into StartDate and EndDate through
        /// RMSVolts.GetStartEndBinary, after the same open and header steps as the other binary
        /// readers.
        /// </summary>
        private bool GetStartEndBinary(string fname)
        {
            Stream inputStream = null;
            BinaryReader br = null;
            try
            {
                inputStream = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (inputStream == null)
                {
                    return false;
                }
                br = new BinaryReader(inputStream);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                if (br != null) br.Close();
                if (inputStream != null) inputStream.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ReadBinaryHeader(br) < 0)
            {
                br.Close();
                inputStream.Close();
                MessageBox.Show("Error reading file: " + fname);
                return false;
            }

            bool bGotIt = RMSVolts.GetStartEndBinary(br, m_LogEntrySize, ref StartDate, ref EndDate);

            br.Close();
            inputStream.Close();

            return bGotIt;
        }

        private bool GetStartEndASCII(string fname)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fname);
                return RMSVolts.GetStartEndASCII(sr, ref StartDate, ref EndDate);
            }
            catch (IOException e)
            {
                Console.WriteLine(e);
                System.Windows.Forms.MessageBox.Show("File I/O Exception: " + e.Message);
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
        /// Same file preference as GetData: the text log is used when both files exist.
        /// </summary>
        private bool GetStartEnd()
        {
            string siteFolder = SitePanel.GetSitePath();
            string fpath = siteFolder + "\\SymmComp.log";
            if (File.Exists(fpath))
            {
                return GetStartEndASCII(fpath);
            }
            fpath = siteFolder + "\\SymmComp.lgd";
            if (File.Exists(fpath))
            {
                return GetStartEndBinary(fpath);
            }
            return false;
        }

		/// <summary>
		/// Adds "Full Range" and then one entry per calendar day from StartDate to EndDate
		/// inclusive; a log from 5 March 22:00 to 7 March 01:00 gives 5, 6 and 7 March. The list is
		/// not cleared here; NewSite clears it.
		/// </summary>
		public void FillDateListBox()
		{
            if (!GetStartEnd())
            {
                return;
            }
            DateTime dttemp = StartDate;
			listBox1.Items.Add("Full Range");
			while (dttemp.Date <= EndDate.Date)
			{
				listBox1.Items.Add(dttemp.Date);
				dttemp = dttemp.AddDays(1.0);
			}
		}

        /// <summary>
        /// Drops the date list and resets the zoom history to a single unzoomed entry.
        /// </summary>
        public void NewSite()
        {
            c1Chart1.DataSource = null;
            listBox1.Items.Clear();
			ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
        }

        public void RefreshOnConfigLoad()
        {
            UpdateRangeLists();
        }
        private void UpdateRangeLists()
        {
            m_YAxisRangeMenu.GetRangeList(ref m_RangeList);
        }

        /// <summary>
        /// Loads this chart's annotations and passes the stored range list to the Y axis menu.
        /// Always returns true.
        /// </summary>
        public bool Import()
        {
			m_c1Chart1Anot.Load(AnnotationFile.ChartID.SymmCompImbalance);
            UpdateRangeLists();
            m_YAxisRangeMenu.SetValues(0, m_AxisRange, m_RangeList);

            return true;
        }

        /// <summary>
        /// Order matters here. Channel flags are cleared with m_SkipFill set so that unticking each
        /// box does not reload data. The date list is then rebuilt and its first entry, "Full
        /// Range", selected, which runs listBox1_SelectedIndexChanged when the index changes.
        /// Because every channel starts unticked, the chart stays empty until one is ticked.
        /// </summary>
        public void FillForm()
        {
			m_FVer = 0;
            for (int i = 0; i < 6; i++)
            {
                m_Enabled[i] = false;
            }
            m_SkipFill = true;
            
            chkVMin.Checked = false;
            chkVMax.Checked = false;
            chkVAvg.Checked = false;
            chkIMin.Checked = false;
            chkIMax.Checked = false;
            chkIAvg.Checked = false;
            m_SkipFill = false;

            FillDateListBox();
            if (listBox1.Items.Count > 0)
            {
                listBox1.SelectedIndex = 0;
            }
            FillChart();
        }

        /// <summary>
        /// Reports whether neither the binary nor the text log exists in the site folder.
        /// </summary>
        public bool NoData()
        {
            string fpath = SitePanel.GetSitePath() + "\\SymmComp.lgd";
            if (File.Exists(fpath))
            {
                return false;
            }
            fpath = SitePanel.GetSitePath() + "\\SymmComp.log";
            if (File.Exists(fpath))
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// Lays out the form by hand on every paint. The chart panel takes the client area minus
		/// the zoom group below and the button column on the right, or the configured size in
		/// inches when full size is off. In full size the panel stays at least as tall as the
		/// right-hand column and at least 500 pixels wide. The other controls are then placed
		/// relative to the panel.
		/// </summary>
		private void DrawForm()
		{
			Rectangle r = this.DisplayRectangle;
			Rectangle c = this.ClientRectangle;

            int ch = c.Height - grpZoomSettings.Height - 24;
            int cw = c.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36;
            if (!MainForm.m_ChartSizeFull)
            {
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize,
                    MainForm.m_ChartSizeDef, ref cw, ref ch);
            }
            // Height of the right-hand column: date label, list, channel group, zoom buttons and
            // capture button, plus gaps.
            int dispheight = label2.Height + listBox1.Height + grpImbalanceChannels.Height + butResetZoom.Height + 24 + 2 + 8 + butCapture.Height;
            if (MainForm.m_ChartSizeFull)
            {
                if (ch < dispheight)
                {
                    ch = dispheight;
                }
                if (cw < 500)
                {
                    cw = 500;
                }
            }
			panel1.Location = new Point(r.X + 12, r.Top + 8);
            panel1.Size = new Size(cw, ch);

            // Need to refresh center point after size change
            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            // Centred under the title. The chart fills the rest of the panel, leaving 2 pixels at
            // the right and bottom edges.
            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);
            c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);
			c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new Point(0, 0);
			// The plot area stops above the legend, which is centred below it.
			c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2,
                c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);

            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);

			// Channel Select Settings
            label2.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
            listBox1.Location = new Point(label2.Location.X, label2.Location.Y + label2.Height + 2);
			grpImbalanceChannels.Location = new Point(listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);

            // Zoom Buttons
            butZoomBack.Location = new Point(grpImbalanceChannels.Location.X, grpImbalanceChannels.Location.Y + grpImbalanceChannels.Height + 8);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);

            // Export, Print, Capture Buttons
            butExport.Location = new Point(butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
            butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2,
                butExport.Location.Y + butExport.Height + 8);
			// The print button appears only when MainForm.m_InHouse is set.
			butPrint.Visible = MainForm.m_InHouse;
			if (MainForm.m_InHouse)
			{
				butPrint.Location = new Point(butResetZoom.Location.X, butCapture.Location.Y + butCapture.Height + 8);
			}

			// Zoom Settings
			int proposedSize = grpZoomSettings.Width;
			grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - proposedSize) / 2, panel1.Location.Y + panel1.Height + 8);
		}

		/// <summary>
		/// While a zoom is active, picking a date keeps the zoom's time of day and length: 10:00 to
		/// 12:00 on 5 March becomes 10:00 to 12:00 on the chosen day. Picking "Full Range" during a
		/// zoom resets the zoom history. Neither case adds a history step.
		/// </summary>
		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedIndex != -1)
			{
				if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
				{
					if (m_ZoomStart != DateTime.MinValue)
					{
						ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
					}
				}
				else
				{
					if (m_ZoomStart != DateTime.MinValue)
					{
						DateTime dtdate = Convert.ToDateTime(listBox1.SelectedItem).Date;
						TimeSpan ts;
						ts = new TimeSpan(0);

						ts = m_ZoomEnd.Subtract(m_ZoomStart);
						m_ZoomStart = dtdate.Add(m_ZoomStart.TimeOfDay);
						m_ZoomEnd = m_ZoomStart.Add(ts);
					}
				}
				FillChart();
			}
		}

		/// <summary>
		/// On "Full Range" the saved range is restored as is. On a single day, the saved time of
		/// day and length are moved onto the selected date. The unzoomed entry has a start time of
		/// 00:00 and falls back to the 24-hour default, so it becomes the whole selected day.
		/// </summary>
		private void butZoomBack_Click(object sender, System.EventArgs e)
		{
			if (ZoomIdx == 0)
			{
				return;
			}
			ZoomIdx--;

			if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
			{
				m_ZoomStart = ZoomList[ZoomIdx].start;
				m_ZoomEnd = ZoomList[ZoomIdx].end;
			}
			else
			{
                DateTime dtdate = Convert.ToDateTime(listBox1.SelectedItem).Date;
				TimeSpan ts;
				ts = new TimeSpan(24, 0, 0);
				if (ZoomList[ZoomIdx].start != DateTime.MinValue && ZoomList[ZoomIdx].end != DateTime.MaxValue)
				{
					ts = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
				}

				m_ZoomStart = dtdate.Add(ZoomList[ZoomIdx].start.TimeOfDay);
				m_ZoomEnd = m_ZoomStart.Add(ts);
			}

			RefreshZoomButtons();
			FillChart();
		}

		/// <summary>
		/// Returns to a single unzoomed entry, then redraws.
		/// </summary>
		private void butResetZoom_Click(object sender, System.EventArgs e)
		{
			ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);

			FillChart();
		}

		private void butZoomForward_Click(object sender, System.EventArgs e)
		{
			if (ZoomIdx + 1 >= ZoomList.Count)
			{
				return;
			}
			ZoomIdx++;

			if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
			{
				m_ZoomStart = ZoomList[ZoomIdx].start;
				m_ZoomEnd = ZoomList[ZoomIdx].end;
			}
			else
			{
				DateTime dtdate = Convert.ToDateTime(listBox1.SelectedItem).Date;
				TimeSpan ts;
				ts = new TimeSpan(24, 0, 0);
				if (ZoomList[ZoomIdx].start != DateTime.MinValue && ZoomList[ZoomIdx].end != DateTime.MaxValue)
				{
					ts = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
				}

				m_ZoomStart = dtdate.Add(ZoomList[ZoomIdx].start.TimeOfDay);
				m_ZoomEnd = m_ZoomStart.Add(ts);
			}
			RefreshZoomButtons();
			FillChart();
		}

		/// <summary>
		/// Back needs an earlier entry, forward needs a later one, and reset needs any history
		/// beyond the first entry.
		/// </summary>
		private void RefreshZoomButtons()
		{
			butZoomForward.Enabled = (ZoomIdx < ZoomList.Count - 1);
			butResetZoom.Enabled = (ZoomList.Count > 1);
			butZoomBack.Enabled = (ZoomIdx > 0);
		}
		/// <summary>
		/// Writes the range at idx, appending when idx is past the end, and makes it current.
		/// Example: with 3 entries, ZoomSet(2, ...) overwrites entry 2 and keeps the count at 3,
		/// while ZoomSet(0, ...) leaves only entry 0.
		/// </summary>
		private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
		{
			ZoomIdx = idx;
			if (ZoomIdx >= ZoomList.Count)
			{
				ZoomLoc zoomob = new ZoomLoc();
				zoomob.start = dtstart;
				zoomob.end = dtend;
				ZoomList.Add(zoomob);
			}
			else
			{
				ZoomList[ZoomIdx].start = dtstart;
				ZoomList[ZoomIdx].end = dtend;

				int rcnt = ZoomList.Count - ZoomIdx - 1;
				if (rcnt > 0)
				{
					ZoomList.RemoveRange(ZoomIdx + 1, rcnt);
				}
			}
			m_ZoomStart = dtstart;
			m_ZoomEnd = dtend;

			RefreshZoomButtons();
		}
		/// <summary>
		/// Opens the size dialog with ResizeChart as its redraw callback; ResizeChart leaves
		/// full-size mode. The context menu is emptied afterwards so the size items are added again
		/// on the next right click.
		/// </summary>
		private void Size_Click(object sender, System.EventArgs e)
		{
			ChartSizeDialog dialog = new ChartSizeDialog();
			dialog.m_ChartSizeDef = MainForm.m_ChartSizeDef;
			dialog.m_RedrawChartFunc = new RedrawChart(ResizeChart);
			dialog.ShowDialog();
			contextMenuStrip1.Items.Clear();
			DrawForm();
		}

		private void FullScreen_Click(object sender, System.EventArgs e)
		{
			MainForm.m_ChartSizeFull = true;
			contextMenuStrip1.Items.Clear();
			DrawForm();
		}
		private void ResizeChart()
		{
			MainForm.m_ChartSizeFull = false;
			DrawForm();
		}

		/// <summary>
		/// Annotations get the first chance at the click, and when they take it the size items are
		/// added to the context menu. Otherwise a right click may open the Y axis range menu. A
		/// left click on a chart with series starts a rubber-band zoom at the point, clamped into
		/// the plot area.
		/// </summary>
		private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_c1Chart1Anot.Annot_MouseDown(e) == true)
			{
				contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
				if (!MainForm.m_ChartSizeFull)
				{
					contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
				}
				return;
			}

			if (e.Button == MouseButtons.Right && 
                m_YAxisRangeMenu.MouseDown(sender, e))
            {
                return;
            }

			if (e.Button != MouseButtons.Left) return;

			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) return;

			int leftend = c1Chart1.ChartArea.PlotArea.Location.X;
			int rightend = leftend + c1Chart1.ChartArea.PlotArea.Size.Width;
			double chartx = 0;
			double charty = 0;

			int x = e.X;

			// Ignore drags beyond the plotting area limit boundaries.
			if (x < leftend) x = leftend;
			if (x > rightend) x = rightend;
			if (c1Chart1.ChartGroups[0].CoordToDataCoord(x, 0, ref chartx, ref charty))
			{
				m_ZoomStartt = DateTime.FromOADate(chartx);
				m_ZoomActive = true;
				m_ZoomStartX = m_ZoomEndX = x;
			}
		}

		/// <summary>
		/// While dragging, the end x is clamped to the plot area and the chart repainted so that
		/// c1Chart1_PaintPlotArea draws the band; a move with the left button no longer held ends
		/// the drag without zooming. With no drag, the annotation helper may set the cursor.
		/// </summary>
		private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_c1Chart1Anot.Annot_MouseMove(e) == true)
			{
				return;
			}
			int leftend;
			int rightend;
			if (m_ZoomActive)
			{
				if (e.Button != MouseButtons.Left)
				{
					m_ZoomActive = false;
					return;
				}

				Point plotLoc = c1Chart1.ChartArea.PlotArea.Location;
				leftend = plotLoc.X;
				rightend = (int)(leftend + c1Chart1.ChartArea.PlotArea.Size.Width);

				// Ignore drags beyond the plotting area limit boundaries.
				if (e.X < leftend) m_ZoomEndX = leftend;
				else if (e.X > rightend) m_ZoomEndX = rightend;
				else
					m_ZoomEndX = e.X;
				c1Chart1.Invalidate();
			}
			else
			{
				Cursor curs = this.Cursor;
				if (m_c1Chart1Anot.AnnotCursor(e, ref curs) == true)
				{
					this.Cursor = curs;
				}
			}
		}

		/// <summary>
		/// Ends a drag: the release point is clamped, converted to a time and put in order with the
		/// start. Only a drag longer than five log intervals zooms, so with a 300-second interval
		/// it must cover more than 1500 seconds. The new range is clipped to the current axis and
		/// pushed as the next history step. Every path past the early returns ends in FillChart,
		/// which also removes the band.
		/// </summary>
		private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_c1Chart1Anot.Annot_MouseUp(e) == true)
			{
				return;
			}
			if (!m_ZoomActive) return;

			m_ZoomActive = false;
			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) return;

			int leftend = c1Chart1.ChartArea.PlotArea.Location.X - 1;
			int rightend = leftend + c1Chart1.ChartArea.PlotArea.Size.Width + 1;
			double chartx = 0;
			double charty = 0;

			int x = e.X;

			// Ignore drags beyond the plotting area limit boundaries.
			if (x < leftend) x = leftend;
			if (x > rightend) x = rightend;
			if (!c1Chart1.ChartGroups[0].CoordToDataCoord(x, 0, ref chartx, ref charty)) return;
			DateTime dtstart = m_ZoomStartt;
			DateTime dtend = DateTime.FromOADate(chartx);

			if (dtstart > dtend)
			{
				DateTime temp = dtstart;
				dtstart = dtend;
				dtend = temp;
			}

			TimeSpan ts = new TimeSpan(0);
            ts = dtstart.Subtract(dtend);
            if (Math.Abs(ts.TotalSeconds) / m_LogInterval > 5)
            {
                if (dtstart < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min))
                    dtstart = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);

                if (dtend > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max))
                    dtend = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);

                ZoomIdx++;
                ZoomSet(ZoomIdx, dtstart, dtend);
			}
			FillChart();
		}
		private void c1Chart1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// DrawForm runs on every paint; the resize, scroll and visibility handlers below only
		/// invalidate, so the layout follows from the next paint.
		/// </summary>
		private void SymmCompLogs_Paint(object sender, PaintEventArgs e)
		{
			DrawForm();
		}

		private void SymmCompLogs_Resize(object sender, System.EventArgs e)
		{
			Invalidate(true);
		}

		private void SymmCompLogs_Scroll(object sender, ScrollEventArgs e)
		{
			Invalidate(true);
		}

		private void SymmCompLogs_VisibleChanged(object sender, EventArgs e)
		{
			Invalidate(true);
		}

		/// <summary>
		/// The watermark is drawn first so the zoom band lies on top. The band spans the full plot
		/// height between the two x positions, whichever way the drag went.
		/// </summary>
		private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
		{
			if (MainForm.m_DispWatermark == true)
			{
				e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
			}

			if (!m_ZoomActive) return;

			Pen pen = new Pen(Color.DarkGray);
			pen.Width = 2;

			int x = m_ZoomStartX < m_ZoomEndX ? m_ZoomStartX : m_ZoomEndX;
			Rectangle r = new Rectangle(x, c1Chart1.ChartArea.PlotArea.Location.Y,
				Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
			e.Graphics.DrawRectangle(pen, r);
		}

		/// <summary>
		/// Shows the point's time and series label. The value is added only when it is a real
		/// number, so gap markers show just the time and label. The text and point are also passed
		/// to the annotation helper.
		/// </summary>
		private void c1Chart1_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e)
        {
            if (e.PointIndex >= 0)
            {
                if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
                {
                    return;
                }
                ChartDataSeries ds = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[e.SeriesIndex];
                string str = Convert.ToDateTime(ds.X[e.PointIndex]).ToString("MMM dd, yy HH:mm:ss\r\n");

                str += ds.Label + ": ";
                float d = (float)ds.Y[e.PointIndex];
				if (!float.IsNaN(d) && !float.IsInfinity(d) && d != float.MaxValue)
				{
					str += d.ToString(Utils.NumFmt(d, 2));
				}

                e.TooltipText = str;
                m_c1Chart1Anot.SetLastToolTip(e, str, 0, ds);
            }
        }

		/// <summary>
		/// Renders panel1, including title, labels and chart, into a bitmap the panel's size and
		/// saves it in the mode chosen on the capture button.
		/// </summary>
		private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
			Rectangle r = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
			Bitmap bm = new Bitmap(r.Width, r.Height, PixelFormat.Format32bppArgb);
			Utils.DrawToBitmap(panel1, bm, new Rectangle(0, 0, panel1.Width, panel1.Height));
			butCapture.SaveBitmap(bm, e.SavingType);
		}

		private void c1Chart1_DoubleClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Double-clicking inside the plot area opens the event log at that time.
		/// </summary>
		private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Only clicks whose x lies inside the plot area are turned into a time.
			int left = c1Chart1.ChartArea.PlotArea.Location.X;
			int right = left + c1Chart1.ChartArea.PlotArea.Size.Width;
			if (e.X < left || e.X > right) return;

			double chartx = 0;
			double charty = 0;
			if (c1Chart1.ChartGroups[0].CoordToDataCoord(e.X, 0, ref chartx, ref charty))
			{
				DateTime dtTime = DateTime.FromOADate(chartx);
				MainForm.Get().EventLogForm.GoToDateTime(dtTime, 5);
			}
		}

		/// <summary>
		/// Ignores a request for the range already shown. Otherwise the range becomes the next
		/// history step, dropping any forward steps, and the chart is redrawn.
		/// </summary>
		public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
		{
			if (m_ZoomStart == dtStart && m_ZoomEnd == dtEnd) return;

			ZoomIdx++;

			ZoomSet(ZoomIdx, dtStart, dtEnd);

			FillChart();
		}

		private void butSetZoom_Click(object sender, System.EventArgs e)
		{
			DateTime dtStart = dtZoomStart.Value;
			DateTime dtEnd = dtZoomEnd.Value;
			// An equal start and end are accepted; only an end before the start is refused.
			if (dtStart > dtEnd)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}
			ZoomAdd(dtStart, dtEnd);
		}

		private void butSetAll_Click(object sender, System.EventArgs e)
		{
			DateTime dtStart = dtZoomStart.Value;
			DateTime dtEnd = dtZoomEnd.Value;
			if (dtStart > dtEnd)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}
			// The range goes to MainForm.ZoomSetAll instead of being applied to this chart
			// directly.
			MainForm.Get().ZoomSetAll(dtStart, dtEnd);
		}

		/// <summary>
		/// Each checkbox sets its own slot in m_Enabled, in ChanLabels order, and redraws.
		/// </summary>
		private void chkVMin_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Enabled[0] = chkVMin.Checked;
			FillChart();
		}

		private void chkVMax_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Enabled[1] = chkVMax.Checked;
			FillChart();
		}

		private void chkVAvg_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Enabled[2] = chkVAvg.Checked;
			FillChart();
		}

		private void chkIMin_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Enabled[3] = chkIMin.Checked;
			FillChart();
		}

		private void chkIMax_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Enabled[4] = chkIMax.Checked;
			FillChart();
		}

		private void chkIAvg_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Enabled[5] = chkIAvg.Checked;
			FillChart();
		}

        /// <summary>
        /// Keeps the capture button in step with a save mode set elsewhere; the SaveTypeChanged
        /// handler below reports a local change back to MainForm.
        /// </summary>
        public void SetPicSaveType(CalreRen.PictureButton.SaveType pt)
        {
            butCapture.SavingType = pt;
        }
        private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }

		/// <summary>
		/// The annotation edit box's key, focus and text events are passed straight to the helper.
		/// </summary>
		private void AnnotEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            m_c1Chart1Anot.AnnotEdit_KeyDown(sender, e);
		}

		private void AnnotEdit_Leave(object sender, EventArgs e)
		{
            m_c1Chart1Anot.AnnotEdit_Leave(sender, e);
		}

		private void AnnotEdit_TextChanged(object sender, EventArgs e)
		{
            m_c1Chart1Anot.Annot_TextChanged(sender, e);
		}

		/// <summary>
		/// The helper draws its annotations over the chart after the chart's own paint.
		/// </summary>
		private void c1Chart1_Paint_1(object sender, PaintEventArgs e)
		{
			m_c1Chart1Anot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
		}

		/// <summary>
		/// Registry.GetValue returns null when the key is missing and the "" default when only the
		/// value is missing; both cases yield "".
		/// </summary>
		private string GetExportFPath()
		{
            if (Registry.GetValue(MainForm.ProgKey, "SymmCompImbExportFile", "") == null)
            {
                return "";
            }
			return (string)Registry.GetValue(MainForm.ProgKey, "SymmCompImbExportFile", "");
		}
		private void SetExportFPath(string fpath)
		{
            Registry.SetValue(MainForm.ProgKey, "SymmCompImbExportFile", fpath);
		}
		/// <summary>
		/// Writes one row per time, with a column for each enabled channel in ChanLabels order.
		/// Data is loaded uncompressed, so every enabled channel's list has the same length and
		/// times, and the first enabled channel's times can index all the others. Rows before the
		/// range are skipped, the walk stops at the first time past the end, and gap rows carry the
		/// float.MaxValue marker as their values.
		/// </summary>
		private void ExportData()
		{
			List<ExportStatusDialog.XLSListEntry>[] vals = new List<ExportStatusDialog.XLSListEntry>[1];
			vals[0] = new List<ExportStatusDialog.XLSListEntry>();
			List<string> headerlist = new List<string>();
            headerlist.Add("Date/Time");

            int idxCol = 0;
			// butExport_Click checks that a channel is enabled before calling this method, so the
			// loop always sets pivotChannel.
			int pivotChannel = -1;
			for (int j = 0; j < m_Enabled.Length; j++)
			{
				if (m_Enabled[j])
				{
					if (pivotChannel < 0)
					{
						pivotChannel = j;
					}
					headerlist.Add(ChanLabels[j]);
					idxCol++;
				}
			}
			DateTime dtStart = m_ZoomStart;
			DateTime dtEnd = m_ZoomEnd;
			GetZoomStartEnd(ref dtStart, ref dtEnd);
			int chan = 0;
			SymmCompData symmcompd = new SymmCompData();
			if (!GetData(dtStart, dtEnd, false, ref symmcompd))
			{
				return;
			}
			int searchidx = 0;

			while (searchidx < symmcompd.dtList[pivotChannel].Count)
			{
				DateTime dt = symmcompd.dtList[pivotChannel][searchidx];

				if (dt > dtEnd)
				{
					break;
				}
				if (dt >= dtStart)
				{
					ExportStatusDialog.XLSListEntry ob = new ExportStatusDialog.XLSListEntry();
					ob.vals = new double[idxCol];
					ob.dt = dt;

					int colidx = 0;
					for (chan = 0; chan < m_Enabled.Length; chan++)
					{
						if (m_Enabled[chan])
						{
							ob.vals[colidx] = symmcompd.symmcompvals[chan][searchidx];
							colidx++;
						}
					}
					vals[0].Add(ob);
				}
				searchidx++;
			}

            // An .xls target is refused when there are more than 65532 rows.
            if (vals[0].Count > (65536 - 4) && m_ExportFile.ToLower().EndsWith(".xls"))
            {
                MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ExportStatusDialog d = new ExportStatusDialog();
            d.m_SiteID = MainForm.m_SiteID;
			d.ExportFile(m_ExportFile, headerlist.ToArray(), vals);
			d.ShowDialog();
		}
		/// <summary>
		/// Requires at least one enabled channel, then asks for a file name until a non-.xls name
		/// is chosen or the dialog is cancelled. The path is saved to the registry and any existing
		/// file is deleted first. If the delete fails because the file is locked or access is
		/// denied, the export stops with a message.
		/// </summary>
		private void butExport_Click(object sender, EventArgs e)
		{
			int chanCount = 0;
			for (int i = 0; i < m_Enabled.Length; i++)
			{
				if (m_Enabled[i])
				{
					chanCount++;
				}
			}
			if (chanCount == 0)
			{
				MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			SaveFileDialog saveFileDlg = new SaveFileDialog();

			while (true)
			{
				saveFileDlg.InitialDirectory = "";
				try
				{
					// Path.GetDirectoryName throws on an invalid stored path; the catch leaves the
					// initial directory empty.
					saveFileDlg.InitialDirectory = Path.GetDirectoryName(m_ExportFile);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
                saveFileDlg.Filter = "csv|*.csv";
				saveFileDlg.FilterIndex = 0;
				saveFileDlg.CheckFileExists = false;

				// A stored .xls name is not offered again.
				string filename = Path.GetFileName(m_ExportFile);
				if (!filename.ToLower().EndsWith(".xls"))
				{
					saveFileDlg.FileName = filename;
				}
				else
				{
					saveFileDlg.FileName = "";
				}
				if (saveFileDlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				string newfile = saveFileDlg.FileName;
				if (!newfile.ToLower().EndsWith(".xls"))
				{
					m_ExportFile = newfile;
					SetExportFPath(newfile);
					break;
				}
				else
				{
					MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead",
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Force user to try again with a .csv extension
				}
			}

			if (File.Exists(m_ExportFile))
			{
				try
				{
					File.Delete(m_ExportFile);
				}
				catch (UnauthorizedAccessException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("You do not have access to file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.",
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				catch (IOException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("Unable to open file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.",
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			ExportData();
		}

		/// <summary>
		/// Sizes and styles a chart for printing, fills it through FillChart (which also fills
		/// hdr), then thins every line to 1 pixel. The thinning must follow FillChart, because
		/// FillChart recreates the series. Axis units are recalculated after the redraw, and the
		/// plot area is shrunk so the legend fits centred beneath it.
		/// </summary>
		public void RenderChart(C1Chart ch1, double wd, double ht, DateTime dtStart, DateTime dtEnd, ref HeaderInfo hdr)
		{
			ch1.Size = new Size((int)wd, (int)ht);
			ch1.Margin = new Padding(2);
			ch1.ChartArea.Margins.SetMargins(0, 0, 0, 0);
			ch1.ChartArea.Location = new System.Drawing.Point(5, 5);
			ch1.Legend.Visible = true;
			ch1.Legend.Compass = CompassEnum.South;
			ch1.Legend.Orientation = LegendOrientationEnum.Auto;

			ch1.BackColor = Color.White;
			ch1.ChartArea.AxisY.GridMajor.Visible = true;
			ch1.ChartArea.AxisY.GridMajor.Thickness = 1;
			ch1.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
			ch1.ChartArea.AxisX.GridMajor.Visible = true;
			ch1.ChartArea.AxisX.GridMajor.Thickness = 1;
			ch1.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
			ch1.ChartArea.AxisX.Text = "Time";
			ch1.ChartArea.AxisX.AnnotationRotation = -45;

			ch1.ChartArea.AxisX.AutoMin = false;
			ch1.ChartArea.AxisX.AutoMax = false;
			ch1.ChartArea.AxisX.AutoOrigin = false;

			//reset fonts
			Font axesFont = new System.Drawing.Font("Verdana", 8, FontStyle.Regular);
			ch1.ChartArea.AxisX.Font = axesFont;
			ch1.ChartArea.AxisX.ForeColor = Color.Black;
			ch1.ChartArea.AxisY.Font = axesFont;
			ch1.ChartArea.AxisY.ForeColor = Color.Black;

			ch1.Header.Visible = false;
			FillChart(ch1, dtStart, dtEnd, ref hdr);

			int groupsCnt = ch1.ChartGroups.Count;

			for (int group = 0; group < groupsCnt; group++)
			{
				int seriesCnt = ch1.ChartGroups[group].ChartData.SeriesList.Count;
				for (int ser = 0; ser < seriesCnt; ser++)
				{
					ch1.ChartGroups[group].ChartData.SeriesList[ser].LineStyle.Thickness = 1;
				}
			}

            m_c1Chart1Anot.RefreshLabels(ch1);

            Utils.MyRedraw(ch1);
            Utils.CalcYMajorUnit(ch1, ch1.ChartArea.AxisY);
            Utils.CalcXMajorUnit(ch1, ch1.ChartArea.AxisX);

			int plotHeight = ch1.Size.Height - ch1.Legend.Size.Height - 8;
			ch1.ChartArea.Size = new Size(ch1.Size.Width - 10, plotHeight);
            ch1.Legend.Location = new Point((ch1.ChartArea.Size.Width - ch1.Legend.Size.Width) / 2,
                ch1.ChartArea.Location.Y + ch1.ChartArea.Size.Height);
		}

		private void PrintChart1_Paint(object sender, PaintEventArgs e)
		{
			m_c1Chart1Anot.Annot_PaintPlotArea(this.m_PrintChart, e.Graphics);
		}

		/// <summary>
		/// Builds a one-page report in pd. The page holds a 1-inch header (logo, title, site and
		/// company lines, Lo/Hi lines, date range), then the chart image, a spacer, and the comment
		/// and notice area. Chart height in pixels at 96 per inch is the page height minus the
		/// margins, header, description area and two 100-display-unit allowances; a 0.5 inch margin
		/// is 48 pixels. GetZoomStartEnd gives the chart the same range as the screen.
		/// </summary>
		public int RenderReport(C1PrintDocument pd, bool blandscape)
		{
			//build chart
			m_PrintChart = new C1Chart();
			// Lets the annotation helper draw on the print chart as well.
			m_PrintChart.Paint += new PaintEventHandler(PrintChart1_Paint);

			pd.PageLayout.PageSettings.Landscape = blandscape;
			pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");
			pd.StartDoc();

			DateTime dtBegin;
			dtBegin = new DateTime(0);
			DateTime dtEnd;
			dtEnd = new DateTime(0);

			GetZoomStartEnd(ref dtBegin, ref dtEnd);

			RenderArea headerArea = new RenderArea();
			headerArea.Height = new Unit(1.0, UnitTypeEnum.Inch);

			RenderArea descArea = new RenderArea();
            float descAreaInch = 0.25f;
            // The comment box adds half an inch to the description area.
            if(m_PrintSetupReg.m_EnableComment) descAreaInch += (0.5f);
            descArea.Height = new Unit(descAreaInch.ToString() + "in");

			float resolution = 96;
			double plotHeight = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Pixel, resolution)
				- pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Pixel, resolution)
				- pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Pixel, resolution)
				- headerArea.Height.ConvertUnit(UnitTypeEnum.Pixel, resolution)
				- descArea.Height.ConvertUnit(UnitTypeEnum.Pixel, resolution)
				- new Unit(100, UnitTypeEnum.Display).ConvertUnit(UnitTypeEnum.Pixel, resolution)	//plot title
				- new Unit(100, UnitTypeEnum.Display).ConvertUnit(UnitTypeEnum.Pixel, resolution);	//chart legend

			double plotWidth = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Pixel, resolution)
				- pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Pixel, resolution)
				- pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Pixel, resolution);

			HeaderInfo hdr = new HeaderInfo();
			RenderChart(m_PrintChart, plotWidth, plotHeight, dtBegin, dtEnd, ref hdr);

			Stream imgStream = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
			Image miniLogo = new Bitmap(Image.FromStream(imgStream));
			imgStream.Close();

			RenderImage logo = new RenderImage(miniLogo);
			logo.Height = new Unit("0.9in");

			headerArea.Children.Add(logo);

			RenderText cTitle = new RenderText("Symmetrical Components - Imbalance %",
				new Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
			cTitle.Y = new Unit("0");
			headerArea.Children.Add(cTitle);

			Font infoFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
			// The site label is named rtsitelabel in both branches because the client line below
			// is placed at "rtsitelabel.bottom"; with no site, a blank label holds the row.
			if (MainForm.m_SiteInfo.m_Site == "")
			{
				RenderText sitelabel = new RenderText("   ", infoFont, AlignHorzEnum.Right);
				sitelabel.Name = "rtsitelabel";
				sitelabel.Width = new Unit("2in");
				sitelabel.X = new Unit("(page.width / 2) - self.width - 0.1in");
				sitelabel.Y = new Unit("prev.bottom");
                headerArea.Children.Add(sitelabel);
			}
			else
			{
				RenderText sitelabel = new RenderText("Site:", infoFont, AlignHorzEnum.Right);
				sitelabel.Name = "rtsitelabel";
				sitelabel.Width = new Unit("2in");
				sitelabel.X = new Unit("(page.width / 2) - self.width - 0.1in");
				sitelabel.Y = new Unit("prev.bottom");
				headerArea.Children.Add(sitelabel);

				RenderText site = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), infoFont, AlignHorzEnum.Left);
				site.Width = new Unit("2.5in");
				site.X = new Unit("prev.right + 0.1in");
				site.Y = new Unit("prev.top");
				headerArea.Children.Add(site);
			}

			infoFont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);

			// "prev.top" puts the voltage line on the same row as the element added just before
			// it, right-aligned at the page edge.
			RenderText vlblohi = new RenderText(hdr.vimblohi, infoFont, AlignHorzEnum.Right);
			vlblohi.Width = new Unit("3.0in");
			vlblohi.X = new Unit("page.width - self.width");
			vlblohi.Y = new Unit("prev.top");
			headerArea.Children.Add(vlblohi);

			// With both company names, they sit side by side on either side of the centre; with
			// one, it is centred; with neither, a blank keeps the row. Both branches name the
			// element rtclient, and the date line is placed under it.
			if (MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "")
            {
                RenderText client = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), infoFont, AlignHorzEnum.Right);
                client.Name = "rtclient";
                client.Width = new Unit("3in");
				client.X = new Unit("(page.width / 2) - self.width - 0.1in");
                client.Y = new Unit("rtsitelabel.bottom");
                headerArea.Children.Add(client);

                RenderText companyName = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), infoFont, AlignHorzEnum.Left);
                companyName.Width = new Unit("3in");
				companyName.X = new Unit("prev.right + 0.1in");
                companyName.Y = new Unit("prev.top");
                headerArea.Children.Add(companyName);
			}
            else
            {
                string cName = "   ";
                if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
                {
                    cName = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
                }
                else if (MainForm.m_SiteInfo.m_SiteCompanyName != "")
                {
                    cName = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
                }
                RenderText client = new RenderText(cName, infoFont, AlignHorzEnum.Center);
                client.Name = "rtclient";
                client.Width = new Unit("3in");
				client.X = new Unit("(page.width - self.width) / 2 - 0.1in");
                client.Y = new Unit("rtsitelabel.bottom");
                headerArea.Children.Add(client);
            }

			RenderText ilblohi = new RenderText(hdr.iimblohi, infoFont, AlignHorzEnum.Right);
			ilblohi.Width = new Unit("3.0in");
			ilblohi.X = new Unit("page.width - self.width");
			ilblohi.Y = new Unit("prev.top");
			headerArea.Children.Add(ilblohi);

			RenderText bDate = new RenderText(dtBegin.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm"),
				infoFont, AlignHorzEnum.Center);
			bDate.Y = new Unit("rtclient.bottom");
			headerArea.Children.Add(bDate);

			// Print date at the top right, in the short date format.
			RenderText pDate = new RenderText(DateTime.Now.ToString("d"), infoFont, AlignHorzEnum.Right);
			pDate.Width = new Unit("3.0in");
			pDate.X = new Unit("page.width - self.width");
			pDate.Y = new Unit("0");
			headerArea.Children.Add(pDate);

            if (m_PrintSetupReg.m_EnableComment)
            {
                infoFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                RenderText commenttitle = new RenderText("Comments:", infoFont, AlignHorzEnum.Left );
                commenttitle.Y = new Unit("prev.bottom");
                descArea.Children.Add(commenttitle);

                infoFont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
                RenderText comment = new RenderText(m_PrintSetupReg.m_RepComment, infoFont);
                comment.Width = new Unit("page.width");
                comment.Height = new Unit("0.4in");
                comment.Style.Padding.Left = new Unit(1, UnitTypeEnum.Char);
                comment.Style.Padding.Right = new Unit(1, UnitTypeEnum.Char);
                comment.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
                comment.Y = new Unit("prev.bottom");
                descArea.Children.Add(comment);
            }

			RenderText disclaimer = new RenderText("Copyright © 1996 Jalrono Monitoring Services, Inc.",
				new Font("Microsoft Sans Serif", 10, FontStyle.Regular), AlignHorzEnum.Left);
			disclaimer.Y = new Unit("prev.bottom");
			descArea.Children.Add(disclaimer);

			RenderArea chartArea = new RenderArea();
			chartArea.Name = "Charts";

			RenderImage imgChart = new RenderImage();
			imgChart.Width = new Unit("page.Width");
			// The chart is turned into an image here, after RenderChart has filled and sized it.
			imgChart.Image = m_PrintChart.GetImage();
			imgChart.Style.Borders.All = new LineDef(new Unit(1.0, UnitTypeEnum.Point), Color.Black);
			chartArea.Children.Add(imgChart);

			// Blocks render in order: header, chart, a 100-display-unit spacer, then the
			// description area.
			pd.RenderBlock(headerArea);
			pd.RenderBlock(chartArea);

			RenderText dummy = new RenderText("");
			dummy.Height = new Unit(100, UnitTypeEnum.Display);
			pd.RenderBlock(dummy);
            pd.RenderBlock(descArea);
			pd.EndDoc();

			return 0;
		}

		/// <summary>
		/// The setup dialog stores its choices in m_PrintSetupReg and the site info, and cancelling
		/// ends without printing. The report is rendered into the preview's document and shown. The
		/// settings are then written back to the registry before the document, preview and print
		/// chart are disposed.
		/// </summary>
		private void butPrint_Click(object sender, EventArgs e)
		{
			PrintSetupDialog sd = new PrintSetupDialog();
			sd.m_PrintSetupReg = m_PrintSetupReg;
			sd.m_EnablePhaseSeq = false;
            sd.m_EnableVoltAngle = false;
            sd.m_SiteInfo = MainForm.m_SiteInfo;
            sd.m_EnableSelect = true;
            sd.SetCommentTable(SelectComment.COMMENT_TABLE_ID.SymmCompImb);
			sd.ShowDialog();
			if (sd.m_Canceled)
			{
				return;
			}
            MainForm.m_SiteInfo.WriteSiteInfo();
			sd.Dispose();

			PrintPreview pp = new PrintPreview();
            string file = "SymmCompLogs_";
			file += ".pdf";
			pp.m_fpath = file;

			C1PrintDocument pd = pp.GetPrintDocument();
			RenderReport(pd, m_PrintSetupReg.m_Landscape);

			pp.ShowDialog();
			m_PrintSetupReg.WriteRegVals();
			pd.Dispose();
			pp.Dispose();
			m_PrintChart.Dispose();

			System.GC.Collect();
		}

		/// <summary>
		/// A right click on the panel rebuilds the context menu with the size items; "Full Size" is
		/// offered only when the chart is not already full size.
		/// </summary>
		private void panel1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				contextMenuStrip1.Items.Clear();
				contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
				if (!MainForm.m_ChartSizeFull)
				{
					contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
				}
			}
		}
		/// <summary>
		/// Ctrl+V sets the picker from clipboard text that parses as a date, and Ctrl+C copies the
		/// picker's value as text. Both mark the key handled so the picker takes no default action
		/// on it.
		/// </summary>
		private void dtZoomStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
			{
				DateTime dt;
				if (DateTime.TryParse(Clipboard.GetText(), out dt))
				{
					dtZoomStart.Value = dt;
				}
				e.Handled = true;
				return;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
			{
				Clipboard.SetText(dtZoomStart.Value.ToString());
				e.Handled = true;
				return;
			}
		}

		/// <summary>
		/// Same clipboard keys as the start picker, for the end picker.
		/// </summary>
		private void dtZoomEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
			{
				DateTime dt;
				if (DateTime.TryParse(Clipboard.GetText(), out dt))
				{
					dtZoomEnd.Value = dt;
				}
				e.Handled = true;
				return;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
			{
				Clipboard.SetText(dtZoomEnd.Value.ToString());
				e.Handled = true;
				return;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymmCompLogs));
            this.grpImbalanceChannels = new System.Windows.Forms.GroupBox();
            this.chkIAvg = new System.Windows.Forms.CheckBox();
            this.chkIMax = new System.Windows.Forms.CheckBox();
            this.chkIMin = new System.Windows.Forms.CheckBox();
            this.chkVAvg = new System.Windows.Forms.CheckBox();
            this.chkVMax = new System.Windows.Forms.CheckBox();
            this.chkVMin = new System.Windows.Forms.CheckBox();
            this.labFreqAvg = new System.Windows.Forms.Label();
            this.labFreqMax = new System.Windows.Forms.Label();
            this.labFreqMin = new System.Windows.Forms.Label();
            this.labI = new System.Windows.Forms.Label();
            this.labV = new System.Windows.Forms.Label();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.labVImb = new System.Windows.Forms.Label();
            this.labIImb = new System.Windows.Forms.Label();
            this.labDate = new System.Windows.Forms.Label();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.label1 = new System.Windows.Forms.Label();
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.butResetZoom = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.butCapture = new CalreRen.PictureButton();
            this.butExport = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.grpImbalanceChannels.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpImbalanceChannels
            // 
            this.grpImbalanceChannels.Controls.Add(this.chkIAvg);
            this.grpImbalanceChannels.Controls.Add(this.chkIMax);
            this.grpImbalanceChannels.Controls.Add(this.chkIMin);
            this.grpImbalanceChannels.Controls.Add(this.chkVAvg);
            this.grpImbalanceChannels.Controls.Add(this.chkVMax);
            this.grpImbalanceChannels.Controls.Add(this.chkVMin);
            this.grpImbalanceChannels.Controls.Add(this.labFreqAvg);
            this.grpImbalanceChannels.Controls.Add(this.labFreqMax);
            this.grpImbalanceChannels.Controls.Add(this.labFreqMin);
            this.grpImbalanceChannels.Controls.Add(this.labI);
            this.grpImbalanceChannels.Controls.Add(this.labV);
            this.grpImbalanceChannels.Location = new System.Drawing.Point(713, 193);
            this.grpImbalanceChannels.Name = "grpImbalanceChannels";
            this.grpImbalanceChannels.Size = new System.Drawing.Size(112, 77);
            this.grpImbalanceChannels.TabIndex = 78;
            this.grpImbalanceChannels.TabStop = false;
            this.grpImbalanceChannels.Text = "Channels";
            // 
            // chkIAvg
            // 
            this.chkIAvg.AutoSize = true;
            this.chkIAvg.Location = new System.Drawing.Point(87, 53);
            this.chkIAvg.Name = "chkIAvg";
            this.chkIAvg.Size = new System.Drawing.Size(15, 14);
            this.chkIAvg.TabIndex = 11;
            this.chkIAvg.UseVisualStyleBackColor = true;
            this.chkIAvg.CheckedChanged += new System.EventHandler(this.chkIAvg_CheckedChanged);
            // 
            // chkIMax
            // 
            this.chkIMax.AutoSize = true;
            this.chkIMax.Location = new System.Drawing.Point(58, 53);
            this.chkIMax.Name = "chkIMax";
            this.chkIMax.Size = new System.Drawing.Size(15, 14);
            this.chkIMax.TabIndex = 10;
            this.chkIMax.UseVisualStyleBackColor = true;
            this.chkIMax.CheckedChanged += new System.EventHandler(this.chkIMax_CheckedChanged);
            // 
            // chkIMin
            // 
            this.chkIMin.AutoSize = true;
            this.chkIMin.Location = new System.Drawing.Point(29, 53);
            this.chkIMin.Name = "chkIMin";
            this.chkIMin.Size = new System.Drawing.Size(15, 14);
            this.chkIMin.TabIndex = 9;
            this.chkIMin.UseVisualStyleBackColor = true;
            this.chkIMin.CheckedChanged += new System.EventHandler(this.chkIMin_CheckedChanged);
            // 
            // chkVAvg
            // 
            this.chkVAvg.AutoSize = true;
            this.chkVAvg.Location = new System.Drawing.Point(87, 34);
            this.chkVAvg.Name = "chkVAvg";
            this.chkVAvg.Size = new System.Drawing.Size(15, 14);
            this.chkVAvg.TabIndex = 8;
            this.chkVAvg.UseVisualStyleBackColor = true;
            this.chkVAvg.CheckedChanged += new System.EventHandler(this.chkVAvg_CheckedChanged);
            // 
            // chkVMax
            // 
            this.chkVMax.AutoSize = true;
            this.chkVMax.Location = new System.Drawing.Point(58, 34);
            this.chkVMax.Name = "chkVMax";
            this.chkVMax.Size = new System.Drawing.Size(15, 14);
            this.chkVMax.TabIndex = 7;
            this.chkVMax.UseVisualStyleBackColor = true;
            this.chkVMax.CheckedChanged += new System.EventHandler(this.chkVMax_CheckedChanged);
            // 
            // chkVMin
            // 
            this.chkVMin.AutoSize = true;
            this.chkVMin.Location = new System.Drawing.Point(29, 34);
            this.chkVMin.Name = "chkVMin";
            this.chkVMin.Size = new System.Drawing.Size(15, 14);
            this.chkVMin.TabIndex = 6;
            this.chkVMin.UseVisualStyleBackColor = true;
            this.chkVMin.CheckedChanged += new System.EventHandler(this.chkVMin_CheckedChanged);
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
            this.labFreqMin.Location = new System.Drawing.Point(24, 16);
            this.labFreqMin.Name = "labFreqMin";
            this.labFreqMin.Size = new System.Drawing.Size(24, 13);
            this.labFreqMin.TabIndex = 3;
            this.labFreqMin.Text = "Min";
            // 
            // labI
            // 
            this.labI.AutoSize = true;
            this.labI.Location = new System.Drawing.Point(13, 53);
            this.labI.Name = "labI";
            this.labI.Size = new System.Drawing.Size(10, 13);
            this.labI.TabIndex = 1;
            this.labI.Text = "I";
            // 
            // labV
            // 
            this.labV.AutoSize = true;
            this.labV.Location = new System.Drawing.Point(11, 34);
            this.labV.Name = "labV";
            this.labV.Size = new System.Drawing.Size(14, 13);
            this.labV.TabIndex = 0;
            this.labV.Text = "V";
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(295, 462);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 69);
            this.grpZoomSettings.TabIndex = 77;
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
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 1;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(38, 17);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 0;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.labVImb);
            this.panel1.Controls.Add(this.labIImb);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(74, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(630, 445);
            this.panel1.TabIndex = 76;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
			// 
			// AnnotEdit
			// 
			this.AnnotEdit.AcceptsReturn = true;
			this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AnnotEdit.Location = new System.Drawing.Point(552, 4);
			this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this.AnnotEdit.Multiline = true;
			this.AnnotEdit.Name = "AnnotEdit";
			this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
			this.AnnotEdit.TabIndex = 76;
			this.AnnotEdit.Visible = false;
			this.AnnotEdit.WordWrap = false;
			this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
			this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
			this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
			// 
			// labVImb
			// 
			this.labVImb.AutoSize = true;
			this.labVImb.Location = new System.Drawing.Point(11, 17);
			this.labVImb.Name = "labVImb";
			this.labVImb.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.labVImb.Size = new System.Drawing.Size(14, 13);
			this.labVImb.TabIndex = 30;
			this.labVImb.Text = "V";
			this.labVImb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labIImb
			// 
			this.labIImb.AutoSize = true;
			this.labIImb.Location = new System.Drawing.Point(11, 33);
			this.labIImb.Name = "labIImb";
			this.labIImb.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.labIImb.Size = new System.Drawing.Size(10, 13);
			this.labIImb.TabIndex = 29;
			this.labIImb.Text = "I";
			this.labIImb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
			this.c1Chart1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDoubleClick);
			this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
			this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
			this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(135, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(411, 74);
			this.label1.TabIndex = 21;
			this.label1.Text = "Symmetrical Components\r\nImbalance %";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// butZoomForward
			// 
			this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butZoomForward.Location = new System.Drawing.Point(806, 276);
			this.butZoomForward.Name = "butZoomForward";
			this.butZoomForward.Size = new System.Drawing.Size(17, 23);
			this.butZoomForward.TabIndex = 73;
			this.butZoomForward.Text = ">";
			this.butZoomForward.UseVisualStyleBackColor = true;
			this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
			// 
			// butZoomBack
			// 
			this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butZoomBack.Location = new System.Drawing.Point(714, 276);
			this.butZoomBack.Name = "butZoomBack";
			this.butZoomBack.Size = new System.Drawing.Size(17, 23);
			this.butZoomBack.TabIndex = 72;
			this.butZoomBack.Text = "<";
			this.butZoomBack.UseVisualStyleBackColor = true;
			this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
			// 
			// butResetZoom
			// 
			this.butResetZoom.Location = new System.Drawing.Point(731, 276);
			this.butResetZoom.Name = "butResetZoom";
			this.butResetZoom.Size = new System.Drawing.Size(75, 23);
			this.butResetZoom.TabIndex = 71;
			this.butResetZoom.Text = "Reset Zoom";
			this.butResetZoom.UseVisualStyleBackColor = true;
			this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(714, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 14);
			this.label2.TabIndex = 70;
			this.label2.Text = "Date:";
			// 
			// listBox1
			// 
			this.listBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 14;
			this.listBox1.Location = new System.Drawing.Point(714, 28);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(99, 158);
			this.listBox1.TabIndex = 69;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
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
			this.butCapture.Location = new System.Drawing.Point(743, 338);
			this.butCapture.Name = "butCapture";
			this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
			this.butCapture.Size = new System.Drawing.Size(43, 31);
			this.butCapture.Stretch = true;
			this.butCapture.TabIndex = 75;
			this.butCapture.Text = "Save To Clipboard";
			this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
			this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
			// 
			// butExport
			// 
			this.butExport.Location = new System.Drawing.Point(731, 305);
			this.butExport.Name = "butExport";
			this.butExport.Size = new System.Drawing.Size(75, 23);
			this.butExport.TabIndex = 80;
			this.butExport.Text = "Export...";
			this.butExport.UseVisualStyleBackColor = true;
			this.butExport.Click += new System.EventHandler(this.butExport_Click);
			// 
			// butPrint
			// 
			this.butPrint.Location = new System.Drawing.Point(731, 372);
			this.butPrint.Name = "butPrint";
			this.butPrint.Size = new System.Drawing.Size(75, 23);
			this.butPrint.TabIndex = 81;
			this.butPrint.Text = "Print";
			this.butPrint.UseVisualStyleBackColor = true;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// SymmCompLogs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(898, 541);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.butExport);
			this.Controls.Add(this.grpImbalanceChannels);
			this.Controls.Add(this.grpZoomSettings);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.butCapture);
			this.Controls.Add(this.butZoomForward);
			this.Controls.Add(this.butZoomBack);
			this.Controls.Add(this.butResetZoom);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.listBox1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SymmCompLogs";
			this.Text = "SymmCompLogs";
			this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.SymmCompLogs_Scroll);
			this.VisibleChanged += new System.EventHandler(this.SymmCompLogs_VisibleChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SymmCompLogs_Paint);
			this.Resize += new System.EventHandler(this.SymmCompLogs_Resize);
			this.grpImbalanceChannels.ResumeLayout(false);
			this.grpImbalanceChannels.PerformLayout();
			this.grpZoomSettings.ResumeLayout(false);
			this.grpZoomSettings.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
