/*
 * Charts logged RMS current for one or several channels of a site and turns the same data into
 * on-screen charts, PDF reports, PNG images and CSV exports. Each channel's log comes from an
 * RMSCn or DCAC1 file in the site folder, either as tab-separated text (.log) or as binary records
 * (.lgd). GetData picks the format and fills parallel time/value lists for min, max, average and
 * peak, optionally compressed into time buckets. A ChartCfg carries the range, channels and
 * statistics for one render, and its HeaderInfo gathers the lo/hi values that set the y-axis and
 * the heading lines. The visible range comes from the date list plus a zoom history (ZoomList and
 * ZoomIdx) that dragging, Set, back and forward edit. Import has to run before SetupCharts or a
 * channel switch, because it creates the axis-range entries that SetAxisRange and SetupCharts use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using C1.C1Preview.Export;
using C1.C1Preview;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
	/// <summary>
	/// Summary description for RMSCurrent.
	/// </summary>
	public class RMSCurrent : Form
	{
		/// <summary>
		/// Running lo/hi of each statistic across every point read into one chart: index 0 holds
		/// the lowest value and index 1 the highest. Index 0 starts at float.MaxValue, so the first
		/// real value replaces it. If it is still float.MaxValue after a read, no value was seen,
		/// and GetHeaderStrings and SetYRange treat it that way.
		/// </summary>
		public class HeaderInfo
		{
			public float[] minlohivals = {float.MaxValue, 0};
			public float[] avglohivals = {float.MaxValue, 0};
			public float[] maxlohivals = {float.MaxValue, 0};
			public HeaderInfo()
			{
			}
		}
		/// <summary>
		/// One entry in the zoom history. The pair DateTime.MinValue/DateTime.MaxValue stands for
		/// the full, unzoomed range, which ZoomSet(0, ...) writes on reset.
		/// </summary>
		class ZoomLoc
		{
			public DateTime start;
            public DateTime end;
			public ZoomLoc()
			{
			}
		}
		private Label label2;
		private System.Windows.Forms.ListBox listBox1;
		private Label label1;

		/// <summary>
		/// Time span of the channel 1 log, filled by GetStartEnd. It sets the days offered in the
		/// date list and the range used for "Full Range".
		/// </summary>
		private DateTime StartDate = new DateTime();
		private DateTime EndDate = new DateTime();
		private DataView RMSCDataView;
		private DataTable RMSCurrTable;
		/// <summary>
		/// Static, so it is shared by every instance: each constructor overwrites it with that
		/// form's own labels. The order max, avg, min matches the order in which GetHeaderStrings
		/// fills its three strings.
		/// </summary>
		static private Label[] m_Heading = new Label[3];
		private GroupBox groupBox1;
		private RadioButton radioButton6;
		private RadioButton radioButton5;
		private RadioButton radioButton4;
		private RadioButton radioButton3;
		private RadioButton radioButton2;
		private RadioButton radioButton1;
		private C1Chart c1Chart1;
		private Button butResetZoom;
		private Button butZoomForward;
		private Button butZoomBack;
		private CalreRen.PictureButton butCapture;
		private Panel panel1;
		private Label labMinLoHi;
		private Label labMaxLoHi;
		private Label labAvgLoHi;
		private Label labChannel;
		private Label labDate;
		private GroupBox grpZoomSettings;
		private Button butSetZoom;
		private Label labZoomEnd;
		private Label labZoomStart;
		private DateTimePicker dtZoomEnd;
		private DateTimePicker dtZoomStart;
		private Button butSetAll;
		protected string m_EPAID = "";
		protected string m_SiteID = "";
		protected string m_EPAVersion = "";
		protected string m_Model = "";

		/// <summary>
		/// Zoom-drag state: m_ZoomActive is true between a left mouse-down on the plot and the
		/// release. m_ZoomStartX/m_ZoomEndX are pixel positions for the drag rectangle, and
		/// m_ZoomStartt is the chart time under the mouse-down point.
		/// </summary>
		private bool m_ZoomActive = false;
		private int m_ZoomStartX = 0;
		private int m_ZoomEndX = 0;
		/// <summary>
		/// m_ZoomStart == DateTime.MinValue means no zoom is in force, and GetZoomStartEnd then
		/// falls back to the date list selection.
		/// </summary>
		private DateTime m_ZoomStart = DateTime.MinValue;
		private DateTime m_ZoomStartt = DateTime.MinValue;
		private DateTime m_ZoomEnd = DateTime.MaxValue;
		/// <summary>
		/// Seconds between log records. The readers set it from the file and update it whenever an
		/// interval record appears in the middle of a log. Zoom uses it to reject drags narrower
		/// than five intervals.
		/// </summary>
		int m_LogInterval = 0;
		private Button butPrint;

		/// <summary>
		/// One-based channel shown in single-channel mode: 1 to 6 read RMSC1 to RMSC6, and 7 reads
		/// DCAC1.
		/// </summary>
		private int m_SelectedChan = 1;
		private bool m_NeuAvail = false;
		private bool m_GndAvail = false;
		private bool m_DCAEnabled = false;
		private bool m_DCAAvail = false;
		private bool m_ResidAvail = false;
		private bool m_InitChans = false;
		private bool m_ChartSizeImage = false;
		private float m_ChartSizeHoriz = 0;
		private float m_ChartSizeVert = 0;
		private CheckBox chkMultiChan;
		private CheckBox chkNCurrent;
		private CheckBox chkL2Current;
		private CheckBox chkL3Current;
		private CheckBox chkL1Current;
		private CheckBox chkGCurrent;
		private CheckBox chkResidual;
        private System.ComponentModel.IContainer components;
        private Label labMinRMS;
        private CheckBox chkMinRMS;
        private Label labMaxRMS;
        private CheckBox chkMaxRMS;
        private Label labAvgRMS;
        private CheckBox chKAvgRMS;
		/// <summary>
		/// Multi-channel selection: element i is true when channel i+1 is to be drawn.
		/// CheckedChanged and SetupCharts keep it in step with the check boxes.
		/// </summary>
		private bool[] m_MultiChart = new bool[7];
        private ContextMenuStrip contextMenuStrip1;
        private Annotations m_c1Chart1Annot = null;
        private TextBox AnnotEdit;
        private CheckBox chkDCCurrent;
        private RadioButton radioButton7;
        private bool m_FormFilled = false;
        /// <summary>
        /// Position in ZoomList of the zoom currently shown. Entries after it can be reached with
        /// the forward button until a new zoom overwrites them.
        /// </summary>
        private int ZoomIdx = 0;
        List<ZoomLoc> ZoomList = new List<ZoomLoc>();
        private YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
        /// <summary>
        /// Saved y-axis ranges: SetAxisRange(chan) loads entry chan-1, so single channels use
        /// entries 0 to 6 and multi-channel mode, through SetAxisRange(8), uses entry 7. The
        /// entries stay null until Import creates them.
        /// </summary>
        YAxisRangeMenu.AxisRange[] m_AxisRanges = new YAxisRangeMenu.AxisRange[9];
        YAxisRangeMenu.RangeList m_RangeList = new YAxisRangeMenu.RangeList();
		private PrintSetupReg m_PrintSetupReg;
		/// <summary>
		/// Off-screen chart used only while a report is rendered; RenderReport replaces it with a
		/// new instance each time.
		/// </summary>
		private C1Chart m_PrintChart = new C1Chart();
		private CheckBox[] m_ChanCheckBoxes = new CheckBox[7];
		private RadioButton[] m_ChanRadioButtons = new RadioButton[7];
		private string m_ExportFile = "";
		private ToolTip toolTip1;
		private Button butExport;
		/// <summary>
		/// In multi-channel mode each new series takes the colour at its series index modulo 16.
		/// With two channels and all three statistics, series 0 to 5 get Red, Black, Blue,
		/// DarkKhaki, DarkMagenta and DarkOliveGreen, and a seventeenth series would wrap back to
		/// Red.
		/// </summary>
		static private Color[] SeriesColorTable = {Color.Red, Color.Black, Color.Blue,
                                            Color.DarkKhaki, Color.DarkMagenta, Color.DarkOliveGreen, Color.DarkOrange, Color.DarkOrchid,
											Color.DarkRed, Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue, Color.DarkTurquoise,
											Color.GreenYellow, Color.DeepPink, Color.DarkGoldenrod}; 		//max 16 entries


		public RMSCurrent()
		{
			InitializeComponent();

			m_Heading[0] = labMaxLoHi;
			m_Heading[1] = labAvgLoHi;
			m_Heading[2] = labMinLoHi;

			// Each check box is placed exactly on its radio button, so switching Multi on or off
			// swaps one set for the other in the same spot.
			chkL1Current.Location = radioButton1.Location;
			chkL2Current.Location = radioButton2.Location;
			chkL3Current.Location = radioButton3.Location;
			chkNCurrent.Location = radioButton4.Location;
			chkGCurrent.Location = radioButton5.Location;
			chkResidual.Location = radioButton6.Location;
            chkDCCurrent.Location = radioButton7.Location;
			chkMultiChan.Checked = false;
			radioButton1.Visible = !chkMultiChan.Checked;
			radioButton2.Visible = !chkMultiChan.Checked;
			radioButton3.Visible = !chkMultiChan.Checked;
			radioButton4.Visible = !chkMultiChan.Checked;
			radioButton5.Visible = !chkMultiChan.Checked;
			radioButton6.Visible = !chkMultiChan.Checked;
            radioButton7.Visible = !chkMultiChan.Checked;

			chkL1Current.Visible = chkMultiChan.Checked;
			chkL2Current.Visible = chkMultiChan.Checked;
			chkL3Current.Visible = chkMultiChan.Checked;
			chkNCurrent.Visible = chkMultiChan.Checked;
			chkGCurrent.Visible = chkMultiChan.Checked;
			chkResidual.Visible = chkMultiChan.Checked;
            chkDCCurrent.Visible = chkMultiChan.Checked;
			// Both arrays are indexed by channel minus one, which lets CheckedChanged and
			// SetupCharts address a control from a channel number.
			m_ChanCheckBoxes[0] = chkL1Current;
			m_ChanCheckBoxes[1] = chkL2Current;
			m_ChanCheckBoxes[2] = chkL3Current;
			m_ChanCheckBoxes[3] = chkNCurrent;
			m_ChanCheckBoxes[4] = chkGCurrent;
            m_ChanCheckBoxes[5] = chkResidual;
			m_ChanCheckBoxes[6] = chkDCCurrent;

			m_ChanRadioButtons[0] = radioButton1;
			m_ChanRadioButtons[1] = radioButton2;
			m_ChanRadioButtons[2] = radioButton3;
			m_ChanRadioButtons[3] = radioButton4;
			m_ChanRadioButtons[4] = radioButton5;
			m_ChanRadioButtons[5] = radioButton6;
            m_ChanRadioButtons[6] = radioButton7;

			for (int i = 0; i < m_MultiChart.Length; i++)
				m_MultiChart[i] = false;

			// Print options are persisted under the "RMSCurrent" name, read here and written back
			// after each print preview.
			m_PrintSetupReg = new PrintSetupReg("RMSCurrent");
			m_PrintSetupReg.ReadRegVals();

            // Annotations are attached to the on-screen chart, its inline edit box and the shared
            // context menu, with values in amps.
            m_c1Chart1Annot = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetVertUnit("Amps");
			m_ExportFile = GetExportFPath();

            // The y-axis range menu shares the chart's context menu and calls back through
            // FillChartFunc to redraw after the user changes a range.
            m_YAxisRangeMenu.Init("RMSCurrent", contextMenuStrip1, c1Chart1, new YAxisRangeMenu.FillChartFunc(FillChart));
            m_RangeList.regid = "RangeList";
		}

		/// <summary>
		/// Reads four fixed 20-byte text fields from the start of a binary log into the identity
		/// strings. It leaves the reader 80 bytes in. Returns -1 on a short read or an I/O error
		/// and 0 on success.
		/// </summary>
		int ReadBinaryHeader(BinaryReader br)
		{
			try
			{
				byte[] bytearray = new byte[20];
				bytearray = br.ReadBytes(20);
				if (bytearray.Length < 20)
					return -1;

				m_EPAID = Utils.ByteArrayToString(bytearray);

				bytearray = br.ReadBytes(20);
				if (bytearray.Length < 20)
					return -1;
				m_SiteID = Utils.ByteArrayToString(bytearray);

				bytearray = br.ReadBytes(20);
				if (bytearray.Length < 20)
					return -1;
				m_EPAVersion = Utils.ByteArrayToString(bytearray);

				bytearray = br.ReadBytes(20);
				if (bytearray.Length < 20)
					return -1;
				m_Model = Utils.ByteArrayToString(bytearray);
			}
			catch (IOException exc)
			{
				Console.WriteLine(exc);
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// Opens a binary log, skips the identity header and asks RMSVolts for the log interval.
		/// Returns -1 when opening is cancelled or the header cannot be read. The reader and the
		/// stream are both closed on every exit after the open succeeds.
		/// </summary>
		int GetLogIntervalBinary(string fpath)
		{
			Stream fstr = null;
			BinaryReader br = null;
			int ntries = 0;
			while (true)
			{
				// IOException, such as a file still locked by a writer, is retried quietly every
				// 100 ms. Any other exception asks the user at once whether to retry.
				try
				{
					fstr = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
					br = new BinaryReader(fstr);
				}
				catch (IOException exc)
				{
					Console.WriteLine(exc);
					if (br != null)
						br.Close();
					if (fstr != null)
						fstr.Close();
					ntries++;
					// Only the sixth consecutive failure shows the Retry/Cancel box. Choosing
					// Retry resets the count, so another six silent attempts follow.
					if (ntries > 5)
					{
						if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exc.Message, "Error", MessageBoxButtons.RetryCancel,
								MessageBoxIcon.Error) == DialogResult.Cancel)
							return -1;
						ntries = 0;
					}
					System.Threading.Thread.Sleep(100);
					continue;
				}
				catch (Exception exc)
				{
					Console.WriteLine(exc);
					if (br != null)
						br.Close();
					if (fstr != null)
						fstr.Close();
					if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exc.Message, "Error", MessageBoxButtons.RetryCancel,
							MessageBoxIcon.Error) == DialogResult.Cancel)
						return -1;
					continue;
				}
				break;
			}

			if (ReadBinaryHeader(br) < 0)
			{
				br.Close();
				fstr.Close();
				MessageBox.Show("Error reading file: " + fpath, "Error", MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				return -1;
			}
			int loginterval = RMSVolts.GetLogIntervalBinary(br, 20);
            br.Close();
			fstr.Close();
			return loginterval;
		}

		/// <summary>
		/// Text-log version: RMSVolts reads the interval from the open reader. On an I/O error a
		/// message is shown and 0 is returned.
		/// </summary>
		int GetLogIntervalASCII(string fname)
		{
			int loginterval = 0;
            StreamReader inFile = null;
			try
			{
                inFile = new StreamReader(fname);
                loginterval = RMSVolts.GetLogIntervalASCII(inFile);
			}
			catch (IOException exc)
			{
				Console.WriteLine(exc);
				MessageBox.Show("File I/O Exception: " + exc.Message);
			}
			finally
			{
				if (inFile != null)
				{
					inFile.Close();
					inFile.Dispose();
				}
			}
			return loginterval;
		}
        /// <summary>
        /// Pulls the saved list of y-axis ranges from the menu. If it is empty, "-10%/+10%" is
        /// added so the list always has an entry.
        /// </summary>
        void UpdateRangeList()
        {
            m_YAxisRangeMenu.GetRangeList(ref m_RangeList);
            //make sure we always have at least one range
            if (m_RangeList.list.Count == 0)
            {
                m_RangeList.list.Add("-10%/+10%");
            }
        }
		#region Refresh on config read
		public void RefreshOnLoadConfig()
		{
            UpdateRangeList();
		}
		#endregion
		/// <summary>
		/// Prepares the form for a newly selected site: it clears the zoom and the labels, checks
		/// which channel logs exist and loads the chart annotations. It then resets all nine
		/// axis-range entries to automatic and loads entry 0 into the menu. It always returns true,
		/// even when a required log is missing.
		/// </summary>
		public bool Import()
		{
			m_ZoomStart = DateTime.MinValue;
			m_ZoomEnd = DateTime.MaxValue;
			labDate.Text = "";
			labChannel.Text = "";
			string path = SitePanel.GetSitePath();
			if (!path.EndsWith(@"\"))
				path += @"\";

            string fpath;

			// Outside ZB mode, the L1 to L3 logs (RMSC1 to RMSC3) are expected. The first one
			// missing in both .lgd and .log form produces a single message and ends the check.
			if (!EventLog.m_ZBMode)
			{
				for (int i = 1; i < 4; i++)
				{
					string basefname = path + "RMSC" + i.ToString();
                    if (!File.Exists(basefname + ".lgd") && !File.Exists(basefname + ".log"))
					{
						string msg = "Unable to find all the RMS Current log files.\n" + basefname;
						msg += "\n\nPlease re-download the data from the monitor and try again.";
						Utils.MessageBoxShow(this, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					}
				}
			}
			// Channels 4 to 7 are optional. These flags are set when either file form exists, and
			// DrawForm uses them to enable or disable the matching radio buttons and check boxes.
			fpath = path + "RMSC6";
            m_ResidAvail = File.Exists(fpath + ".lgd") || File.Exists(fpath + ".log");
			fpath = path + "RMSC4";
            m_NeuAvail = File.Exists(fpath + ".lgd") || File.Exists(fpath + ".log");
			fpath = path + "RMSC5";
            m_GndAvail = File.Exists(fpath + ".lgd") || File.Exists(fpath + ".log");
			fpath = path + "DCAC1";
            m_DCAAvail = File.Exists(fpath + ".lgd") || File.Exists(fpath + ".log");

            m_c1Chart1Annot.Load(AnnotationFile.ChartID.RMSCurrent);
            UpdateRangeList();
            // New AxisRange objects replace any left from a previous site, so every channel starts
            // on automatic scaling.
            for (int i = 0; i < m_AxisRanges.Length; ++i)
            {
                m_AxisRanges[i] = new YAxisRangeMenu.AxisRange();
                //default to auto
                m_AxisRanges[i].auto = true;
                m_AxisRanges[i].min = "";
                m_AxisRanges[i].max = "";
            }
            m_YAxisRangeMenu.SetValues(0, m_AxisRanges[0], m_RangeList);
			return true;
		}
		/// <summary>
		/// Builds a six-column table (time stamp, channel, RMS min/max/avg, peak current),
		/// registers it with MainForm and wraps it in a DataView.
		/// </summary>
		private void CreateRMSCurrTable()
		{
			RMSCurrTable = new DataTable("RMSCurrTable");
			DataColumn colstart = new DataColumn();
			colstart.DataType = Type.GetType("System.DateTime");
			colstart.ColumnName = "TimeStamp";
			colstart.ReadOnly = false;
			colstart.Unique = false;
			RMSCurrTable.Columns.Add(colstart);

			colstart = new DataColumn();
			colstart.DataType = Type.GetType("System.Int32");
			colstart.ColumnName = "Channel";
			colstart.ReadOnly = false;
			colstart.Unique = false;
			RMSCurrTable.Columns.Add(colstart);

			colstart = new DataColumn();
			colstart.DataType = Type.GetType("System.Single");
			colstart.ColumnName = "RMSMin";
			colstart.ReadOnly = false;
			colstart.Unique = false;
			RMSCurrTable.Columns.Add(colstart);

			colstart = new DataColumn();
			colstart.DataType = Type.GetType("System.Single");
			colstart.ColumnName = "RMSMax";
			colstart.ReadOnly = false;
			colstart.Unique = false;
			RMSCurrTable.Columns.Add(colstart);

			colstart = new DataColumn();
			colstart.DataType = Type.GetType("System.Single");
			colstart.ColumnName = "RMSAvg";
			colstart.ReadOnly = false;
			colstart.Unique = false;
			RMSCurrTable.Columns.Add(colstart);

			colstart = new DataColumn();
			colstart.DataType = Type.GetType("System.Single");
			colstart.ColumnName = "PeakCurr";
			colstart.ReadOnly = false;
			colstart.Unique = false;
			RMSCurrTable.Columns.Add(colstart);

			MainForm.AddDataTable(RMSCurrTable);

			// Assign a dataview to the datatable
			RMSCDataView = new DataView(RMSCurrTable);
		}
		/// <summary>
		/// Binary counterpart of GetStartEndASCII. It uses the same open-and-retry loop as
		/// GetLogIntervalBinary and writes the log's first and last times straight into StartDate
		/// and EndDate. Returns false on cancel or a bad header.
		/// </summary>
		bool GetStartEndBinary(string fpath)
		{
			Stream fstr = null;
			BinaryReader br = null;
			int ntries = 0;
			while (true)
			{
				try
				{
					fstr = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
					br = new BinaryReader(fstr);
				}
				catch (IOException exc)
				{
					Console.WriteLine(exc);
					if (br != null)
						br.Close();
					if (fstr != null)
						fstr.Close();
					ntries++;
					if (ntries > 5)
					{
						if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exc.Message, "Error", MessageBoxButtons.RetryCancel,
								MessageBoxIcon.Error) == DialogResult.Cancel)
							return false;
						ntries = 0;
					}
					System.Threading.Thread.Sleep(100);
					continue;
				}
				catch (Exception exc)
				{
					Console.WriteLine(exc);
					if (br != null)
						br.Close();
					if (fstr != null)
						fstr.Close();
					if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exc.Message, "Error", MessageBoxButtons.RetryCancel,
							MessageBoxIcon.Error) == DialogResult.Cancel)
						return false;
					continue;
				}
				break;
			}

			if (ReadBinaryHeader(br) < 0)
			{
				br.Close();
				fstr.Close();
				MessageBox.Show("Error reading file: " + fpath, "Error", MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				return false;
			}
			bool ret = RMSVolts.GetStartEndBinary(br, 20, ref StartDate, ref EndDate);
            br.Close();
			fstr.Close();
			return ret;
		}
		/// <summary>
		/// The reader is closed in the finally block after RMSVolts has produced the return value.
		/// An I/O error shows a message and returns false.
		/// </summary>
		static bool GetStartEndASCII(string fname, ref DateTime startdt, ref DateTime enddt)
		{
            StreamReader inFile = null;
			try
			{
                inFile = new StreamReader(fname);
                return RMSVolts.GetStartEndASCII(inFile, ref startdt, ref enddt);
			}
			catch (IOException exc)
			{
				Console.WriteLine(exc);
				MessageBox.Show("File I/O Exception: " + exc.Message);
				return false;
			}
			finally
			{
				if (inFile != null)
				{
					inFile.Close();
					inFile.Dispose();
				}
			}
		}

		/// <summary>
		/// The date range is taken from channel 1 only, with the text log preferred over the binary
		/// one. When neither exists, false is returned and FillDateListBox adds nothing.
		/// </summary>
		private bool GetStartEnd()
		{
			int chan = 1;
			string fname = SitePanel.GetSitePath() + @"\RMSC" + chan.ToString() + ".log";
			if (File.Exists(fname))
				return GetStartEndASCII(fname, ref StartDate, ref EndDate);
			fname = SitePanel.GetSitePath() + @"\RMSC" + chan.ToString() + ".lgd";
			if (File.Exists(fname))
				return GetStartEndBinary(fname);
			return false;
		}

        /// <summary>
        /// Works out the range to chart. An active zoom wins. Otherwise "Full Range" gives the
        /// whole channel 1 span, and a selected day gives midnight to the next midnight: day D
        /// yields D 00:00 to D+1 00:00.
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
					dtEnd = Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1);
				}
			}
        }
		/// <summary>
		/// Everything one render needs: range, channels, which statistics to draw, compression and
		/// y-axis settings, site details and the HeaderInfo that collects lo/hi values. Screen
		/// drawing, printing, script output and export all build one of these and pass it to the
		/// same fill routines.
		/// </summary>
		class ChartCfg
		{
			public DateTime dtstart;
			public DateTime dtend;
			public List<int> channellist;
			public HeaderInfo hdr;
			public bool compress;
			public bool multichan;
			public bool min;
			public bool max;
			public bool avg;
            public bool yaxisauto;
            public string yaxismin;
            public string yaxismax;
            public SiteInfo siteinfo;
			public ChartCfg()
			{
				Reset();
			}
			public ChartCfg(ScriptReportDefs.ReportScript rs, ScriptReportDefs.RMSCurrentPage rmscpage)
			{
				Set(rs, rmscpage);
			}
			/// <summary>
			/// Loads a script page. Reset runs first so the channel list starts empty and hdr is
			/// fresh. Every listed channel is copied, whatever the multi flag says.
			/// </summary>
			public void Set(ScriptReportDefs.ReportScript rs, ScriptReportDefs.RMSCurrentPage rmscpage)
			{
				Reset();
				dtstart = rs.startdate;
				dtend = rs.enddate;
				for (int i = 0; i < rmscpage.channels.Count; i++)
					channellist.Add(rmscpage.channels[i]);
				multichan = rmscpage.multi;
				min = rmscpage.min;
				max = rmscpage.max;
				avg = rmscpage.avg;
                yaxisauto = rmscpage.yaxisauto;
                yaxismin = rmscpage.yaxismin;
                yaxismax = rmscpage.yaxismax;
                siteinfo = MainForm.m_SiteInfo;
			}
			/// <summary>
			/// Defaults: full time range, no channels, compression on, single channel, all three
			/// statistics on and automatic y-axis.
			/// </summary>
			public void Reset()
			{
				dtstart = DateTime.MinValue;
				dtend = DateTime.MaxValue;
				channellist = new List<int>();
				compress = true;
				multichan = false;
				min = true;
				max = true;
				avg = true;
                yaxisauto = true;
                yaxismin = "";
                yaxismax = "";
				hdr = new HeaderInfo();
                siteinfo = new SiteInfo();
			}
		}
		/// <summary>
		/// Four pairs of parallel lists, one pair per statistic. Each value list lines up index for
		/// index with its time list, and a float.MaxValue value marks a gap in the log.
		/// </summary>
		class RMSCData
		{
			public HeaderInfo headerinfo;
			public List<DateTime> dtminList;
			public List<DateTime> dtmaxList;
			public List<DateTime> dtavgList;
			public List<DateTime> dtpeakList;
			public List<float> rmsminList;
			public List<float> rmsmaxList;
			public List<float> rmsavgList;
			public List<float> peakList;
			public RMSCData()
			{
				Reset();
			}
			public void Reset()
			{
				headerinfo = new HeaderInfo();
				dtminList = new List<DateTime>();
				dtmaxList = new List<DateTime>();
				dtavgList = new List<DateTime>();
				dtpeakList = new List<DateTime>();
				rmsminList = new List<float>();
				rmsmaxList = new List<float>();
				rmsavgList = new List<float>();
				peakList = new List<float>();
			}
		}
		/// <summary>
		/// Maps the channel to its log file (7 to DCAC1, others to RMSCn) and hands off to the text
		/// or binary reader, trying .log first. Returns false with rmscd untouched when neither
		/// file exists.
		/// </summary>
		private bool GetData(int chan, ChartCfg chartcfg, ref RMSCData rmscd)
		{
			string path = SitePanel.GetSitePath();
			if (!path.EndsWith(@"\"))
				path += @"\";
			if (chan == 7)
				path += "DCAC1";
			else
				path += "RMSC" + chan.ToString();
            if (File.Exists(path + ".log"))
                return GetDataASCII(chan, path + ".log", chartcfg, ref rmscd);
            else if (File.Exists(path + ".lgd"))
                return GetDataBinary(chan, path + ".lgd", chartcfg, ref rmscd);
            else
                return false;
		}
		/// <summary>
		/// Decodes a binary log into rmscd for the chart range. Each record is a 32-bit time_t
		/// stamp followed by four floats: min, max, avg and peak. A stamp of 0xffffffff starts a
		/// 20-byte interval record, and a stamp of 0 starts a 20-byte record that is skipped. dt is
		/// the time expected for the next point and lastdt the stamp of the record read ahead. When
		/// they differ, one gap marker is emitted.
		/// </summary>
		private bool GetDataBinary(int chan, string fpath, ChartCfg chartcfg, ref RMSCData rmscd)
		{
			Stream fstr = null;
			BinaryReader br = null;
			// The interval is read in a separate pass, which opens and closes the file on its own,
			// before the data pass reopens it.
			m_LogInterval = GetLogIntervalBinary(fpath);
			if (m_LogInterval < 0)
				return false;

			int ntries = 0;
			while (true)
			{
				try
				{
					fstr = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
					br = new BinaryReader(fstr);
				}
				catch (IOException exc)
				{
					Console.WriteLine(exc);
					if (br != null)
						br.Close();
					if (fstr != null)
						fstr.Close();
					ntries++;
					if (ntries > 5)
					{
						if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exc.Message, "Error", MessageBoxButtons.RetryCancel,
								MessageBoxIcon.Error) == DialogResult.Cancel)
							return false;
						ntries = 0;
					}
					System.Threading.Thread.Sleep(100);
					continue;
				}
				catch (Exception exc)
				{
					Console.WriteLine(exc);
					if (br != null)
						br.Close();
					if (fstr != null)
						fstr.Close();
					if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exc.Message, "Error", MessageBoxButtons.RetryCancel,
							MessageBoxIcon.Error) == DialogResult.Cancel)
						return false;
					continue;
				}
				break;
			}

			if (ReadBinaryHeader(br) < 0)
			{
				br.Close();
				fstr.Close();
				MessageBox.Show("Error reading file: " + fpath, "Error", MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				return false;
			}
			HeaderInfo headerinfo = rmscd.headerinfo;
			List<DateTime> dtminList = rmscd.dtminList;
			List<DateTime> dtmaxList = rmscd.dtmaxList;
			List<DateTime> dtavgList = rmscd.dtavgList;
			List<DateTime> dtpeakList = rmscd.dtpeakList;
			List<float> rmsminList = rmscd.rmsminList;
			List<float> rmsmaxList = rmscd.rmsmaxList;
			List<float> rmsavgList = rmscd.rmsavgList;
			List<float> peakList = rmscd.peakList;
			TimeSpan timespan = new TimeSpan(0);

			timespan = chartcfg.dtend.Subtract(chartcfg.dtstart);
			RMSVolts.CMPMinMax minval = new RMSVolts.CMPMinMax();
			RMSVolts.CMPMinMax maxval = new RMSVolts.CMPMinMax();
			RMSVolts.CMPMinMax avgval = new RMSVolts.CMPMinMax();
			RMSVolts.CMPMinMax peakval = new RMSVolts.CMPMinMax();
			int nvals = 0;
			// Bucket width for compression: the range is split into about 1200 buckets. A full day
			// gives 86400 / 1200 = 72 s per bucket, and any range under 1200 s gives 1 s.
			int nsecs = (int)timespan.TotalSeconds / 1200;
			if (nsecs < 1)
				nsecs = 1;
			DateTime dtcompress = chartcfg.dtstart.AddSeconds(nsecs);
			uint raw_dt = 0;
			DateTime dt = new DateTime();
			DateTime lastdt = new DateTime();
			bool eof = false;
			try
			{
				// Leading interval records are consumed until the first real time stamp. An empty
				// data section sets eof, so the main loop never runs.
				for (; ; )
				{
					raw_dt = br.ReadUInt32();
					if (raw_dt != 0xffffffff)   //command = 0xffffffff
						break;
					m_LogInterval = br.ReadInt32();
					br.ReadBytes(12);
				}
				// The device's Unix-style stamps are shifted by the site's time offset before
				// conversion.
				lastdt = Utils.Time_T2DateTime(raw_dt + (uint)MainForm.m_TimeOffsetSecs);
				dt = lastdt;    //so first data point timestamp will line up with the second data point in the log
			}
			catch (EndOfStreamException)
			{
				eof = true;
			}
			bool nextPoint = false;
			// Channels 1 to 3 take the phase current correction factor and channel 4 the neutral
			// one. Ground, residual and DC values are left unscaled.
			float adjvalue = 1;
			if (chan < 4)
				adjvalue = MainForm.GetPhaseCurrCorrVal();
			else if (chan == 4)
				adjvalue = MainForm.GetNeutCurrCorrVal();
			// Reading also stops when the user cancels the status dialog. The lists then hold
			// whatever was decoded so far.
			while (!eof && !MainForm.Get().StatusDialog.Canceled())
			{
				DateTime dt1 = dt;
				float rmsmin = float.MaxValue;
				float rmsmax = float.MaxValue;
				float rmsavg = float.MaxValue;
				float peak = float.MaxValue;
				// A record is consumed only once the expected time dt has reached its stamp. Trace
				// with a 60 s interval and stamps 10:00, 10:01 and 10:05: points are read at 10:00
				// and 10:01. With dt at 10:02 and 10:05 still ahead, a gap marker is emitted at
				// 10:02 and dt jumps to 10:05, where the next record is read.
				timespan = lastdt.Subtract(dt);
				if (timespan.TotalSeconds <= 0)
				{
					dt1 = lastdt;
					try
					{
						rmsmin = br.ReadSingle();
						// float.MaxValue is the device's "no value" marker and is left unscaled,
						// so gap checks later still recognise it.
						if (rmsmin != float.MaxValue)
							rmsmin *= adjvalue;
						rmsmax = br.ReadSingle();
						if (rmsmax != float.MaxValue)
							rmsmax *= adjvalue;
						rmsavg = br.ReadSingle();
						if (rmsavg != float.MaxValue)
							rmsavg *= adjvalue;
						peak = br.ReadSingle();
						if (peak != float.MaxValue)
							peak *= adjvalue;
					}
					catch (EndOfStreamException)
					{
						// A record cut short is treated as a gap, and reading ends.
						rmsmin = rmsmax = rmsavg = peak = float.MaxValue;
						eof = true;
					}
					nextPoint = false;
					// Reads ahead to the next real stamp, applying any interval records and
					// skipping zero-stamp records along the way. The stamp ends up in lastdt for
					// the next pass.
					try
					{
						for (; ; )
						{
							raw_dt = br.ReadUInt32();
							if (raw_dt == 0xffffffff)   //command = 0xffffffff
							{
								m_LogInterval = br.ReadInt32();
								br.ReadBytes(12);
							}
							else
							{
								if (raw_dt != 0)
									break;
								br.ReadBytes(16);
							}
						}
						lastdt = Utils.Time_T2DateTime(raw_dt + (uint)MainForm.m_TimeOffsetSecs);
					}
					catch (EndOfStreamException)
					{
						eof = true;
					}
				}
				// After a gap marker, further missing points are suppressed until real data
				// returns, so each gap produces a single marker.
				if (!nextPoint || rmsmin != float.MaxValue)
				{
					// The range test uses the expected time dt, while stored points carry dt1, the
					// stamp of the record actually read.
					if (dt >= chartcfg.dtstart && dt <= chartcfg.dtend)
					{
						// Compressed mode gathers real values into the current bucket. The bucket
						// is flushed through RMSVolts.AddToList when the next stamp reaches
						// dtcompress, at end of file, or just before a gap marker. The next bucket
						// then ends nsecs after the last point.
						if (chartcfg.compress)
						{
							if (rmsmin != float.MaxValue)
							{
								minval.Add(rmsmin, dt1);
								maxval.Add(rmsmax, dt1);
								avgval.Add(rmsavg, dt1);
								// Peak is tracked by hand: min keeps the smallest value, while max
								// keeps the value with the largest magnitude, with its sign.
								if (peak < peakval.min)
								{
									peakval.min = peak;
									peakval.dtmin = dt1;
								}
								if (Math.Abs(peak) > Math.Abs(peakval.max))
								{
									peakval.max = peak;
									peakval.dtmax = dt1;
								}
								nvals++;
							}
							bool add = false;
							// A gap flushes any partial bucket first, so its points keep their
							// place in time, then appends a float.MaxValue marker to all four
							// lists.
							if (rmsmin == float.MaxValue)
							{
								if (nvals > 0)
								{
									RMSVolts.AddToList(rmsminList, dtminList, nvals, minval);
									RMSVolts.AddToList(rmsmaxList, dtmaxList, nvals, maxval);
									RMSVolts.AddToList(rmsavgList, dtavgList, nvals, avgval);
									RMSVolts.AddToList(peakList, dtpeakList, nvals, peakval);
								}
								dtminList.Add(dt1);
								rmsminList.Add(float.MaxValue);
								dtmaxList.Add(dt1);
								rmsmaxList.Add(float.MaxValue);
								dtavgList.Add(dt1);
								rmsavgList.Add(float.MaxValue);
								dtpeakList.Add(dt1);
								peakList.Add(float.MaxValue);
								add = true;
							}
							else if (lastdt.CompareTo(dtcompress) >= 0 || eof)
							{
								RMSVolts.AddToList(rmsminList, dtminList, nvals, minval);
								RMSVolts.AddToList(rmsmaxList, dtmaxList, nvals, maxval);
								RMSVolts.AddToList(rmsavgList, dtavgList, nvals, avgval);
								RMSVolts.AddToList(peakList, dtpeakList, nvals, peakval);
								add = true;
							}
							if (add)
							{
								dtcompress = dt1.AddSeconds(nsecs);
								minval.Reset();
								maxval.Reset();
								avgval.Reset();
								peakval.Reset();
								nvals = 0;
							}
						}
						else
						{
							// Uncompressed mode, used by export, keeps every point, gap markers
							// included, exactly as read.
							rmsminList.Add(rmsmin);
							dtminList.Add(dt1);
							rmsmaxList.Add(rmsmax);
							dtmaxList.Add(dt1);
							rmsavgList.Add(rmsavg);
							dtavgList.Add(dt1);
							peakList.Add(peak);
							dtpeakList.Add(dt1);
						}
						// Lo/hi tracking ignores gap markers. It only counts points inside the
						// chart range, so the header and axis reflect what is plotted.
						if (rmsmin != float.MaxValue)
						{
							 if (rmsmin < headerinfo.minlohivals[0])
								 headerinfo.minlohivals[0] = rmsmin;
							 if (rmsmin > headerinfo.minlohivals[1])
								 headerinfo.minlohivals[1] = rmsmin;
						}
						if (rmsmax != float.MaxValue)
						{
							if (rmsmax < headerinfo.maxlohivals[0])
								headerinfo.maxlohivals[0] = rmsmax;
							if (rmsmax > headerinfo.maxlohivals[1])
								headerinfo.maxlohivals[1] = rmsmax;
						}
						if (rmsavg != float.MaxValue)
						{
							if (rmsavg < headerinfo.avglohivals[0])
								headerinfo.avglohivals[0] = rmsavg;
							if (rmsavg > headerinfo.avglohivals[1])
								headerinfo.avglohivals[1] = rmsavg;
						}
					}
				}
				// After a gap, dt jumps straight to the next real stamp. Otherwise it steps one
				// interval. If stepping overshoots the next stamp by more than one interval, dt
				// snaps back to that stamp to stay aligned.
				nextPoint = rmsmin == float.MaxValue;
				if (nextPoint)
					dt = lastdt;
				else
					dt = dt.AddSeconds(m_LogInterval);
				timespan = dt.Subtract(lastdt);
				if (timespan.TotalSeconds > m_LogInterval)
					dt = lastdt;
				// Passing the end of the range flushes any partial bucket and stops; records
				// beyond the range are never read.
				if (dt > chartcfg.dtend)
				{
					if (chartcfg.compress && nvals > 0)
					{
						RMSVolts.AddToList(rmsminList, dtminList, nvals, minval);
						RMSVolts.AddToList(rmsmaxList, dtmaxList, nvals, maxval);
						RMSVolts.AddToList(rmsavgList, dtavgList, nvals, avgval);
						RMSVolts.AddToList(peakList, dtpeakList, nvals, peakval);
					}
					eof = true;
				}
			}
			br.Close();
			fstr.Close();
			return true;
		}

		/// <summary>
		/// Text counterpart of GetDataBinary with the same gap and bucket rules. Lines starting
		/// with ',' are metadata, and ",,LogInterval:N" changes the interval. Data lines hold a
		/// time, min, max and avg separated by tabs, with an optional fifth peak column. Here
		/// lastdt is the expected time and lastdt1 the stamp of the current line.
		/// </summary>
		private bool GetDataASCII(int chan, string fname, ChartCfg chartcfg, ref RMSCData rmscd)
		{
			m_LogInterval = GetLogIntervalASCII(fname);
			StreamReader inFile = null;
			try
			{
				inFile = new StreamReader(fname);
				string buff = inFile.ReadLine();
				if (buff != null)
					buff = buff.Trim();
				DateTime lastdt = DateTime.MinValue;
                // Skips to the first data line, which is one whose first tab is past position 0.
                // Each time the main loop runs, buff therefore holds such a line.
                while (buff != null)
				{
					buff = buff.Trim();
					if (buff != "")
					{
                        if (buff[0] == ',')
                        {
                            if (buff.StartsWith(",,LogInterval:"))
                            {
                                m_LogInterval = Convert.ToInt32(buff.Substring(buff.IndexOf(':') + 1));
                            }
                        }
                        else
                        {
                            int dtpos = buff.IndexOf('\t');
                            if (dtpos > 0)
                            {
                                lastdt = Convert.ToDateTime(buff.Substring(0, dtpos));
                                break;
                            }
						}
					}
                    buff = inFile.ReadLine();
				}
				HeaderInfo headerinfo = rmscd.headerinfo;
				List<DateTime> dtminList = rmscd.dtminList;
				List<DateTime> dtmaxList = rmscd.dtmaxList;
				List<DateTime> dtavgList = rmscd.dtavgList;
				List<DateTime> dtpeakList = rmscd.dtpeakList;
				List<float> rmsminList = rmscd.rmsminList;
				List<float> rmsmaxList = rmscd.rmsmaxList;
				List<float> rmsavgList = rmscd.rmsavgList;
				List<float> peakList = rmscd.peakList;
				TimeSpan timespan = new TimeSpan(0);

				timespan = chartcfg.dtend.Subtract(chartcfg.dtstart);
				RMSVolts.CMPMinMax minval = new RMSVolts.CMPMinMax();
				RMSVolts.CMPMinMax maxval = new RMSVolts.CMPMinMax();
				RMSVolts.CMPMinMax avgval = new RMSVolts.CMPMinMax();
				RMSVolts.CMPMinMax peakval = new RMSVolts.CMPMinMax();
				int nvals = 0;
				int nsecs = (int)timespan.TotalSeconds / 1200;
				if (nsecs < 1)
					nsecs = 1;
				DateTime dtcompress = chartcfg.dtstart.AddSeconds(nsecs);
				// A log with no data line leaves buff null, so the main loop is skipped and the
				// lists stay empty.
				bool eof = buff == null;
				DateTime dt = new DateTime();
				bool nextPoint = false;
				float adjvalue = 1;
				if (chan < 4)
					adjvalue = MainForm.GetPhaseCurrCorrVal();
				else if (chan == 4)
					adjvalue = MainForm.GetNeutCurrCorrVal();
				while (!eof && !MainForm.Get().StatusDialog.Canceled())
				{
					DateTime dt1 = lastdt;
					float rmsmin = float.MaxValue;
					float rmsmax = float.MaxValue;
					float rmsavg = float.MaxValue;
					float peak = float.MaxValue;

					int dtpos = 0;
                    int dtpos1 = buff.IndexOf('\t');
                    // Times and numbers are parsed with Convert, so they follow the current
                    // culture's formats.
                    DateTime lastdt1 = Convert.ToDateTime(buff.Substring(dtpos, dtpos1));
					timespan = lastdt1.Subtract(lastdt);
					// The line is consumed only when its stamp is not later than the expected
					// time. Otherwise this pass produces a gap marker at lastdt and the line
					// waits.
					if (timespan.TotalSeconds <= 0)
					{
						dt1 = lastdt1;
						dtpos = dtpos1 + 1;
						dtpos1 = buff.IndexOf('\t', dtpos);
                        rmsmin = Convert.ToSingle(buff.Substring(dtpos, dtpos1 - dtpos)) * adjvalue;
						dtpos = dtpos1 + 1;
						dtpos1 = buff.IndexOf('\t', dtpos);
                        rmsmax = Convert.ToSingle(buff.Substring(dtpos, dtpos1 - dtpos)) * adjvalue;
						dtpos = dtpos1 + 1;
                        // The average may be the last field on the line, so a missing tab means
                        // the field runs to the end of the line.
                        dtpos1 = buff.IndexOf('\t', dtpos);
                        if (dtpos1 < 0)
                            dtpos1 = buff.Length;
                        rmsavg = Convert.ToSingle(buff.Substring(dtpos, dtpos1 - dtpos)) * adjvalue;
						dtpos = dtpos1 + 1;
						// Logs without a peak column store NaN for peak rather than the gap
						// marker, so the point still counts as real data.
						if (dtpos < buff.Length)
						{
                            dtpos1 = buff.IndexOf('\t', dtpos);
                            if (dtpos1 < 0)
                                dtpos1 = buff.Length;
                            peak = Convert.ToSingle(buff.Substring(dtpos, dtpos1 - dtpos)) * adjvalue;
						}
						else
							peak = float.NaN;
						nextPoint = false;
						// Advances to the next data line, applying interval metadata on the way.
						// buff becomes null at end of file, which ends the loop after this point
						// is stored.
						for (; ; )
						{
                            buff = inFile.ReadLine();
							if (buff == null)
								break;
							buff = buff.Trim();
							if (buff != "")
							{
                                if (buff[0] == ',')
                                {
                                    if (buff.StartsWith(",,LogInterval:"))
                                    {
                                        m_LogInterval = Convert.ToInt32(buff.Substring(buff.IndexOf(':') + 1));
                                    }
                                }
								else
								{
									dtpos = buff.IndexOf('\t');
									if (dtpos > 0)
										break;
								}
							}
						}
					}
					if (!nextPoint && lastdt >= chartcfg.dtstart && lastdt <= chartcfg.dtend)
					{
						if (chartcfg.compress)
						{
							if (rmsmin != float.MaxValue)
							{
								minval.Add(rmsmin, dt1);
								maxval.Add(rmsmax, dt1);
								avgval.Add(rmsavg, dt1);
								if (peak < peakval.min)
								{
									peakval.min = peak;
									peakval.dtmin = dt1;
								}
								if (Math.Abs(peak) > Math.Abs(peakval.max))
								{
									peakval.max = peak;
									peakval.dtmax = dt1;
								}
								nvals++;
							}
							bool add = false;
							if (rmsmin == float.MaxValue)
							{
								if (nvals > 0)
								{
									RMSVolts.AddToList(rmsminList, dtminList, nvals, minval);
									RMSVolts.AddToList(rmsmaxList, dtmaxList, nvals, maxval);
									RMSVolts.AddToList(rmsavgList, dtavgList, nvals, avgval);
									RMSVolts.AddToList(peakList, dtpeakList, nvals, peakval);
								}
								dtminList.Add(dt1);
								rmsminList.Add(float.MaxValue);
								dtmaxList.Add(dt1);
								rmsmaxList.Add(float.MaxValue);
								dtavgList.Add(dt1);
								rmsavgList.Add(float.MaxValue);
								dtpeakList.Add(dt1);
								peakList.Add(float.MaxValue);
								add = true;
							}
							else if (lastdt1.CompareTo(dtcompress) >= 0 || eof)
							{
								RMSVolts.AddToList(rmsminList, dtminList, nvals, minval);
								RMSVolts.AddToList(rmsmaxList, dtmaxList, nvals, maxval);
								RMSVolts.AddToList(rmsavgList, dtavgList, nvals, avgval);
								RMSVolts.AddToList(peakList, dtpeakList, nvals, peakval);
								add = true;
							}
							if (add)
							{
								dtcompress = dt1.AddSeconds(nsecs);
								minval.Reset();
								maxval.Reset();
								avgval.Reset();
								peakval.Reset();
								nvals = 0;
							}
						}
						else
						{
							rmsminList.Add(rmsmin);
							dtminList.Add(dt1);
							rmsmaxList.Add(rmsmax);
							dtmaxList.Add(dt1);
							rmsavgList.Add(rmsavg);
							dtavgList.Add(dt1);
							peakList.Add(peak);
							dtpeakList.Add(dt1);
						}
						if (rmsmin != float.MaxValue)
						{
							 if (rmsmin < headerinfo.minlohivals[0])
								 headerinfo.minlohivals[0] = rmsmin;
							 if (rmsmin > headerinfo.minlohivals[1])
								 headerinfo.minlohivals[1] = rmsmin;
						}
						if (rmsmax != float.MaxValue)
						{
							if (rmsmax < headerinfo.maxlohivals[0])
								headerinfo.maxlohivals[0] = rmsmax;
							if (rmsmax > headerinfo.maxlohivals[1])
								headerinfo.maxlohivals[1] = rmsmax;
						}
						if (rmsavg != float.MaxValue)
						{
							if (rmsavg < headerinfo.avglohivals[0])
								headerinfo.avglohivals[0] = rmsavg;
							if (rmsavg > headerinfo.avglohivals[1])
								headerinfo.avglohivals[1] = rmsavg;
						}
					}
					// Same stepping rule as the binary reader: jump to the waiting line's stamp
					// after a gap, else add one interval, and snap back if that overshoots by more
					// than an interval.
					nextPoint = rmsmin == float.MaxValue;
					if (nextPoint)
						lastdt = lastdt1;
					else
						lastdt = lastdt.AddSeconds(m_LogInterval);
					timespan = lastdt.Subtract(lastdt1);
					if (timespan.TotalSeconds > m_LogInterval)
						lastdt = lastdt1;
					if (buff == null)
						eof = true;
					if (lastdt > chartcfg.dtend)
					{
						if (chartcfg.compress && nvals > 0)
						{
							RMSVolts.AddToList(rmsminList, dtminList, nvals, minval);
							RMSVolts.AddToList(rmsmaxList, dtmaxList, nvals, maxval);
							RMSVolts.AddToList(rmsavgList, dtavgList, nvals, avgval);
							RMSVolts.AddToList(peakList, dtpeakList, nvals, peakval);
						}
						eof = true;
					}
				}
			}
			catch (IOException exc)
			{
				Console.WriteLine(exc);
				MessageBox.Show("File I/O Exception: " + exc.Message);
			}
			finally
			{
				if (inFile != null)
				{
					inFile.Close();
					inFile.Dispose();
				}
			}
			return true;
		}
		/// <summary>
		/// Appends one line series to chart group 0: no point symbols, 2-pixel line, given colour
		/// and legend label. The time and value arrays must be the same length.
		/// </summary>
		private void AddSeries(C1Chart ch, DateTime[] datevals, float[] vals, string label, Color color)
		{
			ChartDataSeries tmpchartdataseries;
			ChartSymbolStyle tmpchartsymbolstyle;
			ChartLineStyle tmpchartlinestyle;


			tmpchartsymbolstyle = new ChartSymbolStyle();
			tmpchartlinestyle = new ChartLineStyle();

			tmpchartsymbolstyle.Shape = SymbolShapeEnum.None;

			tmpchartdataseries = new ChartDataSeries();
			tmpchartdataseries.SymbolStyle = tmpchartsymbolstyle;
			tmpchartlinestyle.Color = color;
			tmpchartlinestyle.Thickness = 2;
			tmpchartdataseries.LineStyle = tmpchartlinestyle;
			tmpchartdataseries.Display = SeriesDisplayEnum.Show;
			tmpchartdataseries.Label = label;
			tmpchartdataseries.X.CopyDataIn(datevals);
			tmpchartdataseries.Y.CopyDataIn(vals);
            tmpchartdataseries.LineStyle.MiterLimit = 0;

			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(tmpchartdataseries);
		}

		/// <summary>
		/// Adds one series per enabled statistic for a channel, labelled with the channel name plus
		/// Min, Max or Avg. It returns early when the channel has no points, leaving the legend and
		/// axis formats as they were.
		/// </summary>
		private void Fill(C1Chart ch, int chan, ChartCfg chartcfg, DateTime[] dtminvals, float[] rmsminvals, DateTime[] dtmaxvals,
						 float[] rmsmaxvals, DateTime[] dtavgvals, float[] rmsavgvals)
		{
			if (dtminvals.Length == 0)
				return;
			string label = "";
			if (chartcfg.min)
			{
				// The series count before adding becomes the colour index, so colours follow the
				// order in which series are added across all channels.
				int idx = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
				label = MainForm.GetCurrChanLabel(chan) + " Min";
                Color color;
				if (chartcfg.multichan)
					color = SeriesColorTable[idx % SeriesColorTable.Length];
				else
					color = Color.Red;
				AddSeries(ch, dtminvals, rmsminvals, label, color);
			}
			if (chartcfg.max)
			{
				int idx = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
				label = MainForm.GetCurrChanLabel(chan) + " Max";
				Color color;
				if (chartcfg.multichan)
					color = SeriesColorTable[idx % SeriesColorTable.Length];
				else
					color = Color.Blue;
				AddSeries(ch, dtmaxvals, rmsmaxvals, label, color);
			}
			if (chartcfg.avg)
			{
				int idx = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
				label = MainForm.GetCurrChanLabel(chan) + " Avg";
				Color color;
				if (chartcfg.multichan)
					color = SeriesColorTable[idx % SeriesColorTable.Length];
				else
					color = Color.Black;
				AddSeries(ch, dtavgvals, rmsavgvals, label, color);
			}
			ch.Legend.Compass = CompassEnum.South;
			ch.Legend.Visible = true;
			TimeSpan timespan;
			timespan = new TimeSpan(0);
			// The span is measured to one second before the end, so an exact midnight-to-midnight
			// day (23:59:59) gets the "MM/dd HH:mm" format rather than date-only. Spans under 5
			// minutes show seconds, and anything a day or longer shows only month and day.
			DateTime dtend = chartcfg.dtend.AddSeconds(-1);
			timespan = chartcfg.dtstart.Subtract(dtend);
			ch.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
			if (Math.Abs(timespan.TotalMinutes) < 5)
				ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
			else if (Math.Abs(timespan.TotalDays) < 1)
				ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
			else
				ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
			ch.ChartArea.AxisY.Text = "RMS Amps";
		}

		/// <summary>
		/// Sets the y-axis from the combined lo/hi of the enabled statistics. Automatic mode pads
		/// by 10% of the span: lo 40 and hi 60 give a span of 20 and an axis of 38 to 62. Below
		/// zero the axis is clamped to 0 unless m_DCAEnabled is set. Only the parameterless
		/// FillChart sets that flag, so print and script renders use its value from the last
		/// on-screen draw.
		/// </summary>
		private void SetYRange(C1Chart ch, ChartCfg chartcfg)
		{
			// min stays float.MaxValue if no enabled statistic has data, and the manual branch
			// then leaves the axis untouched.
			float min = float.MaxValue;
			float max = 0;
			//find min/max on the lo/hi values based on what selections are enabled
			if (chartcfg.min)
				min = chartcfg.hdr.minlohivals[0];
			if (chartcfg.max)
				if (chartcfg.hdr.maxlohivals[0] < min)
					min = chartcfg.hdr.maxlohivals[0];
			if (chartcfg.avg)
				if (chartcfg.hdr.avglohivals[0] < min)
					min = chartcfg.hdr.avglohivals[0];

			if (chartcfg.max)
				max = chartcfg.hdr.maxlohivals[1];
			if (chartcfg.min)
				if (chartcfg.hdr.minlohivals[1] > max)
					max = chartcfg.hdr.minlohivals[1];
			if (chartcfg.avg)
				if (chartcfg.hdr.avglohivals[1] > max)
					max = chartcfg.hdr.avglohivals[1];

            //string defaults to ""
            if (chartcfg.yaxisauto || chartcfg.yaxismin.Trim() == "" || chartcfg.yaxismax.Trim() == "")
            {
                float range = max - min;
                float retmin = min - range * 0.1f;
                if (!m_DCAEnabled)
                {
                    //current can be bipolar
                    if (retmin < 0)
                        retmin = 0;
                }
                float retmax = max + range * 0.1f;
                ch.ChartArea.AxisY.SetMinMax(retmin, retmax);
            }
            else
            {
                // Manual limits ending in '%' are relative to the data: "-10%" on a min of 50
                // gives 50 + 50 × -0.1 = 45, and "+10%" on a max of 80 gives 88. Other text is
                // taken as an absolute value. Unparseable text shows "Invalid Number" and leaves
                // the axis as it was.
                try
                {
                    int pos = chartcfg.yaxismin.IndexOf('%');
                    if (pos > 0)
                    {
                        float per = Convert.ToSingle(chartcfg.yaxismin.Substring(0, pos)) / 100;
                        if (min != float.MaxValue)
                        {
                            min += Math.Abs(min) * per;
                        }
                    }
                    else
                    {
                        min = Convert.ToSingle(chartcfg.yaxismin);
                    }
                    pos = chartcfg.yaxismax.IndexOf('%');
                    if (pos > 0)
                    {
                        float per = Convert.ToSingle(chartcfg.yaxismax.Substring(0, pos)) / 100;
                        if (max != float.MaxValue)
                        {
                            max += Math.Abs(max) * per;
                        }
                    }
                    else
                    {
                        max = Convert.ToSingle(chartcfg.yaxismax);
                    }
                    if (min != float.MaxValue)
                    {
                        // A reversed range is refused with a message and the axis keeps its
                        // previous limits.
                        if (min > max)
                        {
                            MessageBox.Show("The Min value needs to be less than the Max value.");
                            return;
                        }
                        ch.ChartArea.AxisY.Min = min;
                        ch.ChartArea.AxisY.Min = min;
                        ch.ChartArea.AxisY.Max = max;
                    }
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc);
                    MessageBox.Show("Invalid Number");
                }
            }

		}
		/// <summary>
		/// A real start time pins the x-axis to the requested range, even where data stops short of
		/// it. DateTime.MinValue instead lets the chart fit the data. Minor ticks are off in both
		/// cases.
		/// </summary>
		private void SetXRange(C1Chart ch, DateTime dtStart, DateTime dtEnd)
		{
			ch.ChartArea.AxisX.AutoMajor = true;
			ch.ChartArea.AxisX.AutoMinor = false;
			ch.ChartArea.AxisX.UnitMinor = 0;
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
		}
		/// <summary>
		/// Draws a single channel, the first in channellist. rmscd.headerinfo is pointed at
		/// chartcfg.hdr, so the lo/hi values GetData gathers land in the config, where SetYRange
		/// and later GetHeaderStrings read them.
		/// </summary>
		private void FillChart(C1Chart ch, ChartCfg chartcfg)
		{
			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
			RMSCData rmscd = new RMSCData();
			rmscd.headerinfo = chartcfg.hdr;
			int chan = chartcfg.channellist[0];
			GetData(chan, chartcfg, ref rmscd);
			Fill(ch, chan, chartcfg, rmscd.dtminList.ToArray(), rmscd.rmsminList.ToArray(), rmscd.dtmaxList.ToArray(), rmscd.rmsmaxList.ToArray(), rmscd.dtavgList.ToArray(), rmscd.rmsavgList.ToArray());
			SetXRange(ch, chartcfg.dtstart, chartcfg.dtend);
			SetYRange(ch, chartcfg);
			Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
			Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
		}

		/// <summary>
		/// Draws every listed channel into one chart. All channels share chartcfg.hdr, so the
		/// y-axis and headings cover all of them. The axes are set only when at least one channel
		/// is listed.
		/// </summary>
		private void FillMultiChart(C1Chart ch, ChartCfg chartcfg)
		{
			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
            bool bNoData = true;
			for (int i = 0; i < chartcfg.channellist.Count; i++)
			{
                bNoData = false;
				RMSCData rmscd = new RMSCData();
				rmscd.headerinfo = chartcfg.hdr;
				GetData(chartcfg.channellist[i], chartcfg, ref rmscd);
				Fill(ch, chartcfg.channellist[i], chartcfg, rmscd.dtminList.ToArray(), rmscd.rmsminList.ToArray(), rmscd.dtmaxList.ToArray(), rmscd.rmsmaxList.ToArray(), rmscd.dtavgList.ToArray(), rmscd.rmsavgList.ToArray());
			}
            if (!bNoData)
            {
			    SetXRange(ch, chartcfg.dtstart, chartcfg.dtend);
			    SetYRange(ch, chartcfg);
            }
		}
		/// <summary>
		/// Fills strhdr with up to three "Lo/Hi" lines in the order max, avg, min. Statistics that
		/// are turned off or have no data are skipped and later lines move up. With only avg and
		/// min enabled the result is [Avg, Min, ""]. strhdr must hold at least three entries.
		/// </summary>
		private void GetHeaderStrings(ChartCfg chartcfg, string[] strhdr)
		{
			int hdridx = 0;
			if (chartcfg.hdr.maxlohivals[0] != float.MaxValue && chartcfg.max)
			{
				float lo = chartcfg.hdr.maxlohivals[0];
				float hi = chartcfg.hdr.maxlohivals[1];
				strhdr[hdridx] = "Max Lo/Hi:  " + lo.ToString(Utils.NumFmt(lo, 1)) + "/" + hi.ToString(Utils.NumFmt(hi, 1));
				hdridx++;
			}
			if (chartcfg.hdr.avglohivals[0] != float.MaxValue && chartcfg.avg)
			{
				float lo = chartcfg.hdr.avglohivals[0];
				float hi = chartcfg.hdr.avglohivals[1];
				strhdr[hdridx] = "Avg Lo/Hi:  " + lo.ToString(Utils.NumFmt(lo, 1)) + "/" + hi.ToString(Utils.NumFmt(hi, 1));
				hdridx++;
			}
			if (chartcfg.hdr.minlohivals[0] != float.MaxValue && chartcfg.min)
			{
				float lo = chartcfg.hdr.minlohivals[0];
				float hi = chartcfg.hdr.minlohivals[1];
				strhdr[hdridx] = "Min Lo/Hi:  " + lo.ToString(Utils.NumFmt(lo, 1)) + "/" + hi.ToString(Utils.NumFmt(hi, 1));
				hdridx++;
			}
			if (hdridx < 3)
				for (int i = hdridx; i < 3; i++)
					strhdr[i] = "";
		}
		/// <summary>
		/// Redraws the on-screen chart from the current controls: range from GetZoomStartEnd,
		/// channels from the radio buttons or the Multi check boxes, statistics from the three
		/// check boxes and y-axis settings from the range menu. Nothing happens until a date-list
		/// entry is selected. It also updates the heading labels and the zoom pickers, then relays
		/// out the form.
		/// </summary>
		private void FillChart()
		{
			if (listBox1.SelectedItem == null)
				return;
			Cursor curCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			DateTime dtStart = new DateTime();
			DateTime dtEnd = new DateTime();
            GetZoomStartEnd(ref dtStart, ref dtEnd);

			ChartCfg chartcfg = new ChartCfg();
			chartcfg.dtstart = dtStart;
			chartcfg.dtend = dtEnd;
			chartcfg.hdr = new HeaderInfo();

			chartcfg.multichan = chkMultiChan.Checked;
			chartcfg.compress = true;
			if (chartcfg.multichan)
			{
				for (int i = 0; i < m_MultiChart.Length; i++)
				{
					if (m_MultiChart[i])
						chartcfg.channellist.Add(i + 1);
				}
			}
			else
				chartcfg.channellist.Add(m_SelectedChan);
			chartcfg.min = chkMinRMS.Checked;
			chartcfg.max = chkMaxRMS.Checked;
			chartcfg.avg = chKAvgRMS.Checked;
            m_YAxisRangeMenu.GetValues(0, ref chartcfg.yaxisauto, ref chartcfg.yaxismin, ref chartcfg.yaxismax);
			chartcfg.hdr.minlohivals = new float[] { float.MaxValue, 0 };
			chartcfg.hdr.avglohivals = new float[] { float.MaxValue, 0 };
			chartcfg.hdr.maxlohivals = new float[] { float.MaxValue, 0 };
			if (!chartcfg.multichan)
			{
                // The DC channel (7) may go negative, so its presence switches off the zero floor
                // in SetYRange.
                m_DCAEnabled = m_SelectedChan == 7;
				FillChart(c1Chart1, chartcfg);
				labChannel.Text = MainForm.GetCurrChanLabel(m_SelectedChan);
			}
			else
			{
				m_DCAEnabled = m_MultiChart[6];
				FillMultiChart(c1Chart1, chartcfg);
				labChannel.Text = "";
			}
			string[] strhdr = new string[3];
			GetHeaderStrings(chartcfg, strhdr);
			for (int i = 0; i < 3; i++)
				m_Heading[i].Text = strhdr[i];
			// Without a start time the date and heading labels are blanked. Otherwise the zoom
			// pickers are synced to the drawn range so Set and All start from it.
			if (dtStart == DateTime.MinValue)
			{
				labDate.Text = "";
				for (int i = 0; i < 3; i++)
					m_Heading[i].Text = "";
			}
			else
			{
				labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
				dtZoomStart.Value = dtStart;
				dtZoomEnd.Value = dtEnd;
			}
            m_c1Chart1Annot.ClearLastToolTip();
			this.Cursor = curCursor;
			DrawForm();
		}
        /// <summary>
        /// Adds "Full Range" followed by one DateTime item per calendar day from the first log day
        /// through the last. GetZoomStartEnd turns those items back into day ranges. Existing items
        /// are not cleared here; NewSite does that.
        /// </summary>
        public void FillDateListBox()
        {
			if (!GetStartEnd())
				return;
            listBox1.Items.Add("Full Range");
            for (DateTime currDate = StartDate.Date; currDate <= EndDate; currDate = currDate.AddDays(1))
            {
                listBox1.Items.Add(currDate.Date);
            }
        }
		/// <summary>
		/// Clears the chart, the date list and the zoom history, which returns to a single
		/// full-range entry. m_FormFilled is reset so the next activation or ZoomAdd refills the
		/// form.
		/// </summary>
		public void NewSite()
		{
			c1Chart1.DataSource = null;
			listBox1.Items.Clear();
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
	        ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            m_FormFilled = false;
		}

        /// <summary>
        /// m_FormFilled is set before filling. Selecting index 0 raises SelectedValueChanged, which
        /// draws the full range.
        /// </summary>
        public void FillForm()
        {
            m_FormFilled = true;
            FillDateListBox();
            if (listBox1.Items.Count > 0)
                listBox1.SelectedIndex = 0;
            radioButton1.Select();
        }
		/// <summary>
		/// Lays out the whole form; it runs on every paint of the form. wd holds the chart panel's
		/// height and ht its width. Script image mode sizes the panel from the script's inches,
		/// normal mode from the default chart size, and full-size mode from the client area.
		/// Full-size mode keeps at least the height of the right-hand controls and a width of 400.
		/// </summary>
		private void DrawForm()
		{
			MainForm.Get().CheckForNewConfig();
			Rectangle rect = this.DisplayRectangle;
            Rectangle cliprect = this.ClientRectangle;
            int wd = cliprect.Height - grpZoomSettings.Height - 24;
            int ht = cliprect.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36;
			if (m_ChartSizeImage)
				ChartSizeDialog.InchToPixels(m_ChartSizeHoriz, m_ChartSizeVert, MainForm.m_ChartSizeDef, ref ht, ref wd);
			else if (!MainForm.m_ChartSizeFull)
				ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref ht, ref wd);

			// Height of the right-hand column (channel box, date list, zoom buttons and capture
			// button plus gaps). In full-size mode the chart panel is never shorter than this.
			int htright = groupBox1.Height + label2.Height + listBox1.Height + butResetZoom.Height + 16 + 2 + 8 + butCapture.Height;
			if (MainForm.m_ChartSizeFull && !m_ChartSizeImage)
			{
				if (wd < htright)
					wd = htright;
				if (ht < 400)
					ht = 400;
			}
			panel1.Location = new Point(rect.X + 12, rect.Top + 8);
			panel1.Size = new Size(ht, wd);
			
			label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
			labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);
			labChannel.Location = new Point((panel1.Width - labChannel.Width) / 2, labDate.Location.Y + labDate.Height + 2);
			c1Chart1.Location = new Point(0, labChannel.Location.Y + labChannel.Height + 8);
			c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);
			c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
			c1Chart1.ChartArea.Location = new Point(0, 0);
			// The plot area takes the chart's full height minus the legend and an 8-pixel gap, and
			// the legend is centred below it.
			c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
			c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);
			Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
			Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);

			groupBox1.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
			label2.Location = new Point(groupBox1.Location.X, groupBox1.Location.Y + groupBox1.Height + 8);
			listBox1.Location = new Point(groupBox1.Location.X, label2.Location.Y + label2.Height + 2);
			butZoomBack.Location = new Point(listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
			butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
			butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
            butExport.Location = new Point(butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
            butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2, butExport.Location.Y + butExport.Height + 8);
			butPrint.Visible = MainForm.m_InHouse;
			if (MainForm.m_InHouse)
				butPrint.Location = new Point(butResetZoom.Location.X, butCapture.Location.Y + butCapture.Height + 8);
			int wdgrpzoom = grpZoomSettings.Width;
			grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - wdgrpzoom) / 2, panel1.Location.Y + panel1.Height + 8);

			// Channel controls follow the file checks made in Import. An unavailable channel's
			// check box is also unchecked, which raises its CheckedChanged handler and a redraw.
			radioButton6.Enabled = m_ResidAvail;
			radioButton4.Enabled = m_NeuAvail;
			radioButton5.Enabled = m_GndAvail;
			radioButton7.Enabled = m_DCAAvail;
			chkNCurrent.Enabled = m_NeuAvail;
			if (!m_NeuAvail)
				chkNCurrent.Checked = false;
			chkGCurrent.Enabled = m_GndAvail;
			if (!m_GndAvail)
				chkGCurrent.Checked = false;
			chkDCCurrent.Enabled = m_DCAAvail;
			if (!m_DCAAvail)
				chkDCCurrent.Checked = false;
		}
		private void RMSCurrent_Load(object sender, EventArgs e)
		{

		}

		private void RMSCurrent_SizeChanged(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Loads saved range entry chan-1 into the menu; pass 8 for the multi-channel entry.
        /// </summary>
        private void SetAxisRange(int chan)
        {
            m_YAxisRangeMenu.SetValues(0, m_AxisRanges[chan - 1], m_RangeList);
        }
		/// <summary>
		/// Returns early when this channel is already selected, so repeated events do not reload
		/// the range or redraw. The handlers for channels 2 to 7 follow the same pattern.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			if (m_SelectedChan == 1)
				return;
			m_SelectedChan = 1;
            SetAxisRange(m_SelectedChan);
			FillChart();
			DrawForm();
		}

		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			if (m_SelectedChan == 2)
				return;
			m_SelectedChan = 2;
            SetAxisRange(m_SelectedChan);
			FillChart();
			DrawForm();
		}

		private void radioButton3_CheckedChanged(object sender, EventArgs e)
		{
			if (m_SelectedChan == 3)
				return;
			m_SelectedChan = 3;
            SetAxisRange(m_SelectedChan);
			FillChart();
			DrawForm();
		}

		private void radioButton4_CheckedChanged(object sender, EventArgs e)
		{
			if (m_SelectedChan == 4)
				return;
			m_SelectedChan = 4;
            SetAxisRange(m_SelectedChan);
			FillChart();
			DrawForm();
		}

		private void radioButton5_CheckedChanged(object sender, EventArgs e)
		{
			if (m_SelectedChan == 5)
				return;
			m_SelectedChan = 5;
            SetAxisRange(m_SelectedChan);
			FillChart();
			DrawForm();
		}

		private void radioButton6_CheckedChanged(object sender, EventArgs e)
		{
			if (m_SelectedChan == 6)
				return;
			m_SelectedChan = 6;
            SetAxisRange(m_SelectedChan);
			FillChart();
			DrawForm();
		}

        private void radioButton7_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_SelectedChan == 7)
                return;
            m_SelectedChan = 7;
            SetAxisRange(m_SelectedChan);
            FillChart();
            DrawForm();
        }

		/// <summary>
		/// Picking "Full Range" while zoomed resets the zoom history. Picking a day while zoomed
		/// keeps the zoom's time of day and length but moves it to that day: a 14:00–16:00 zoom
		/// becomes 14:00–16:00 on the new day. ZoomList itself is left unchanged.
		/// </summary>
		private void listBox1_SelectedValueChanged(object sender, EventArgs e)
		{
			if (listBox1.SelectedIndex != -1)
			{
				if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
				{
					if (m_ZoomStart != DateTime.MinValue)
						ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
				}
				else
				{
					if (m_ZoomStart != DateTime.MinValue)
					{
						DateTime dt = Convert.ToDateTime(listBox1.SelectedItem).Date;
						TimeSpan ts;
						ts = new TimeSpan(0);
						ts = m_ZoomEnd.Subtract(m_ZoomStart);
						m_ZoomStart = dt.Add(m_ZoomStart.TimeOfDay);
						m_ZoomEnd = m_ZoomStart.Add(ts);
					}
				}
				FillChart();
			}
		}

		/// <summary>
		/// A double-click inside the plot converts the x pixel to a chart time and asks the event
		/// log form to go to that moment.
		/// </summary>
		private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			int leftedge = c1Chart1.ChartArea.PlotArea.Location.X;
			int rightedge = leftedge + c1Chart1.ChartArea.PlotArea.Size.Width;
			if (e.X < leftedge || e.X > rightedge)
				return;

			double xval = 0, yval = 0;
			if (c1Chart1.ChartGroups[0].CoordToDataCoord(e.X, 0, ref xval, ref yval))
			{
				DateTime dt = DateTime.FromOADate(xval);
				MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
			}
		}
        /// <summary>
        /// Builds the hover text for one point. Multi mode shows the hovered series' label and
        /// value. Single mode lists the enabled statistics at the same point index, for example
        /// "Min/Max/Avg" over "12.3/15.0/13.1". That works because GetData builds the min, max and
        /// avg series together, so their indexes line up.
        /// </summary>
        string GetToolTipString(int seriesidx, int pointidx)
        {
            if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
                return "";
            ChartDataSeries dataseries;
            dataseries = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[seriesidx];
            string currtip = Convert.ToDateTime(dataseries.X[pointidx]).ToString("MMM dd, yy HH:mm:ss") + "\r\n";
            if (chkMultiChan.Checked == true)
            {
                currtip += dataseries.Label + ": ";
                float val = (float)dataseries.Y[pointidx];
                currtip += val.ToString("0.0");
            }
            else
            {
                int seridx = 0;
                ChartDataSeries dataseries1 = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[seridx];
                currtip += MainForm.GetCurrChanLabel(m_SelectedChan) + " ";
                string strvals = "";
                if (chkMinRMS.Checked == true)
                {
                    float val = (float)c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[seridx].Y[pointidx];
                    currtip += "Min";
                    strvals += val.ToString("0.0");
                    seridx++;
                }
                if (chkMaxRMS.Checked == true)
                {
                    ChartDataSeries dataseries2 = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[seridx];
                    if (seridx > 0)
                    {
                        currtip += "/";
                        strvals += "/";
                    }
                    float val = (float)dataseries2.Y[pointidx];
                    currtip += "Max";
                    strvals += val.ToString("0.0");
                    seridx++;
                }
                if (chKAvgRMS.Checked == true)
                {
                    ChartDataSeries dataseries3 = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[seridx];
                    if (seridx > 0)
                    {
                        currtip += "/";
                        strvals += "/";
                    }
                    float val = (float)dataseries3.Y[pointidx];
                    currtip += "Avg";
                    strvals += val.ToString("0.0");
                }
                currtip += "\r\n" + strvals;
            }
            return currtip;
        }
        /// <summary>
        /// Keeps the last tooltip with the annotation helper so it can later be placed on the chart
        /// as an annotation.
        /// </summary>
        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (e.PointIndex >= 0)
            {
                if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
                    return;
                string currtip = GetToolTipString(e.SeriesIndex, e.PointIndex);
                e.TooltipText = currtip;
                ChartDataSeries dataseries = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[e.SeriesIndex];
                m_c1Chart1Annot.SetLastToolTip(e, currtip, 0, dataseries);
            }
        }
        /// <summary>
        /// Ctrl+A finds the point under the mouse and drops its tooltip text onto the chart as an
        /// annotation.
        /// </summary>
        private void c1Chart1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
                    return;
                Point p = System.Windows.Forms.Cursor.Position;
                Point p1 = c1Chart1.PointToClient(p);
                int dataseridx = 0, pointidx = 0, idx = 0;
                c1Chart1.ChartGroups[0].CoordToDataIndex(p1.X, p1.Y, CoordinateFocusEnum.XandYCoord, ref dataseridx, ref pointidx, ref idx);
                if (pointidx < 0)
                    return;
                string currtip = GetToolTipString(dataseridx, pointidx);
                ChartDataSeries dataseries = c1Chart1.ChartGroups[0].ChartData.SeriesList[dataseridx];
                m_c1Chart1Annot.SetLastToolTip(0, pointidx, currtip, 0, dataseries);
                m_c1Chart1Annot.DropTooltip(p1.X, p1.Y);
            }
        }

		/// <summary>
		/// Draws the watermark when enabled and, during a zoom drag, a 2-pixel grey rectangle from
		/// the drag's left edge to its right edge across the full plot height.
		/// </summary>
		private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
		{
			if (MainForm.m_DispWatermark)
				e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
			if (m_ZoomActive == false)
				return;
			Pen selectPen = new Pen(Color.DarkGray);
			selectPen.Width = 2;
			int startx;
			if (m_ZoomStartX < m_ZoomEndX)
				startx = m_ZoomStartX;
			else
				startx = m_ZoomEndX;

			Rectangle rect = new Rectangle(startx, c1Chart1.ChartArea.PlotArea.Location.Y,
						Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
			e.Graphics.DrawRectangle(selectPen, rect);
		}

		/// <summary>
		/// Returns to the single full-range history entry and redraws.
		/// </summary>
		private void butResetZoom_Click(object sender, EventArgs e)
		{
			ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
			FillChart();
		}

        /// <summary>
        /// The size dialog calls ResizeChart to leave full-size mode. The context menu is emptied
        /// afterwards so it is rebuilt on the next right-click.
        /// </summary>
        private void Size_Click(object sender, EventArgs e)
        {
            ChartSizeDialog sizedlg = new ChartSizeDialog();
            sizedlg.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            sizedlg.m_RedrawChartFunc = new RedrawChart(ResizeChart);
            sizedlg.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        private void FullScreen_Click(object sender, EventArgs e)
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
		/// Annotations get the mouse first; when they take the click, the chart-size items are
		/// added to the context menu. A right-click then goes to the y-axis range menu. A
		/// left-click on a chart with data starts a zoom drag, with x clamped to one pixel beyond
		/// the plot edges.
		/// </summary>
		private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
		{
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
                return;
            }
            if (e.Button == MouseButtons.Right && m_YAxisRangeMenu.MouseDown(sender, e))
            {
                return;
            }
			if (e.Button != MouseButtons.Left)
				return;
			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
				return;
			if (c1Chart1.ChartArea.PlotArea.Size.Width < 0)
				return;
			int leftedge = c1Chart1.ChartArea.PlotArea.Location.X - 1;
			int rightedge = leftedge + c1Chart1.ChartArea.PlotArea.Size.Width + 1;
			double xval = 0, yval = 0;
			int xval1 = e.X;
			if (xval1 < leftedge)
				xval1 = leftedge;
			else if (xval1 > rightedge)
				xval1 = rightedge;
			if (c1Chart1.ChartGroups[0].CoordToDataCoord(xval1, 0, ref xval, ref yval))
			{
				m_ZoomStartt = DateTime.FromOADate(xval);
				m_ZoomActive = true;
				m_ZoomStartX = xval1;
				m_ZoomEndX = xval1;
			}
		}
		private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
		{
            if (m_c1Chart1Annot.Annot_MouseMove(e))
                return;
			// A drag ends if the left button is no longer down, for instance when it was released
			// outside the chart.
			if (m_ZoomActive)
			{
				if (e.Button != MouseButtons.Left)
				{
					m_ZoomActive = false;
					return;
				}
				//necessary to set the start/end points of the chartarea in MouseMove instead of Up because the C1Chart
				//object won't generate Up events unless the mouse is within the area its set to
				int leftedge = c1Chart1.ChartArea.PlotArea.Location.X;
				int rightedge = leftedge + c1Chart1.ChartArea.PlotArea.Size.Width;
				if (e.X < leftedge)
					m_ZoomEndX = leftedge;
				else if (e.X > rightedge)
					m_ZoomEndX = rightedge;
				else
					m_ZoomEndX = e.X;
				c1Chart1.Invalidate();
			}
            else
            {
                Cursor curCursor = this.Cursor;
                if (m_c1Chart1Annot.AnnotCursor(e, ref curCursor))
                {
                    this.Cursor = curCursor;
                }
            }
		}

		/// <summary>
		/// Finishes a zoom drag. The two end times are put in order. A new zoom is recorded only
		/// when the span exceeds five log intervals, for example more than 300 s with a 60 s
		/// interval; shorter drags just redraw. The span is clipped to the current axis and stored
		/// at the next history slot, dropping any forward entries.
		/// </summary>
		private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
		{
            if (m_c1Chart1Annot.Annot_MouseUp(e))
                return;
			if (m_ZoomActive == false)
				return;
			m_ZoomActive = false;
			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
				return;
			int leftedge = c1Chart1.ChartArea.PlotArea.Location.X - 1;
			int rightedge = leftedge + c1Chart1.ChartArea.PlotArea.Size.Width + 1;
			double xval = 0, yval = 0;
			int xval1 = e.X;
			if (xval1 < leftedge)
				xval1 = leftedge;
			else if (xval1 > rightedge)
				xval1 = rightedge;
			if (!c1Chart1.ChartGroups[0].CoordToDataCoord(xval1, 0, ref xval, ref yval))
				return;

			DateTime dtstart = m_ZoomStartt;
			DateTime dtend = DateTime.FromOADate(xval);
			if (dtstart >= dtend)
			{
				DateTime dt = dtstart;
				dtstart = dtend;
				dtend = dt;
			}
			TimeSpan timespan = new TimeSpan(0);
			timespan = dtstart.Subtract(dtend);
			if (Math.Abs(timespan.TotalSeconds)/m_LogInterval > 5)
			{
				if (dtstart < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min))
					dtstart = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
				if (dtend > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max))
					dtend = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);

                //set up for zoom
                ZoomIdx++;
                ZoomSet(ZoomIdx, dtstart, dtend);
			}
			FillChart();
		}

		private void RMSCurrent_Resize(object sender, EventArgs e)
		{
			Invalidate(true);
		}

		private void RMSCurrent_Scroll(object sender, ScrollEventArgs e)
		{
			Invalidate(true);
		}

		private void RMSCurrent_Paint(object sender, PaintEventArgs e)
		{
			DrawForm();
		}

		private void RMSCurrent_VisibleChanged(object sender, EventArgs e)
		{
			Invalidate(true);
		}

		/// <summary>
		/// Forward needs an entry after ZoomIdx, back needs ZoomIdx &gt; 0, and reset needs more
		/// than the single full-range entry.
		/// </summary>
		private void RefreshZoomButtons()
		{
			butZoomForward.Enabled = ZoomIdx < (ZoomList.Count - 1);
			butResetZoom.Enabled = ZoomList.Count > 1;
			butZoomBack.Enabled = ZoomIdx > 0;
		}
		/// <summary>
		/// Stores a zoom at history slot idx and makes it current. An existing slot is overwritten
		/// and every later entry is removed. idx equal to the count appends a new entry. For
		/// example, at slot 0 of [full, A, B], a new zoom at slot 1 replaces A and drops B.
		/// </summary>
		private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
		{
			ZoomIdx = idx;
			if (ZoomIdx < ZoomList.Count)
			{
				ZoomList[ZoomIdx].start = dtstart;
				ZoomList[ZoomIdx].end = dtend;
				int nitems = ZoomList.Count - ZoomIdx - 1;
				if (nitems > 0)
					ZoomList.RemoveRange(ZoomIdx + 1, nitems);
			}
			else
			{
				ZoomLoc zoomloc = new ZoomLoc();
				zoomloc.start = dtstart;
				zoomloc.end = dtend;
				ZoomList.Add(zoomloc);
			}
			m_ZoomStart = dtstart;
			m_ZoomEnd = dtend;
			RefreshZoomButtons();
		}
        /// <summary>
        /// Steps back one zoom. Under "Full Range" the stored times are used as they are. Under a
        /// day selection the stored time of day and length are applied to the selected day, and the
        /// full-range entry maps to a 24-hour span starting at that day's midnight.
        /// </summary>
        private void butZoomBack_Click(object sender, EventArgs e)
        {
            if (ZoomIdx == 0)
                return;
            ZoomIdx--;
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime dt = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan ts = new TimeSpan(24, 0, 0);
                if (ZoomList[ZoomIdx].start != DateTime.MinValue && ZoomList[ZoomIdx].end != DateTime.MaxValue)
                    ts = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
                m_ZoomStart = dt.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(ts);
            }
            RefreshZoomButtons();
            FillChart();
        }

        /// <summary>
        /// Mirror of butZoomBack_Click, one step forward in the history.
        /// </summary>
        private void butZoomForward_Click(object sender, EventArgs e)
        {
            if (ZoomIdx + 1 >= ZoomList.Count)
                return;
            ZoomIdx++;
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime dt = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan ts = new TimeSpan(24, 0, 0);
                if (ZoomList[ZoomIdx].start != DateTime.MinValue && ZoomList[ZoomIdx].end != DateTime.MaxValue)
                    ts = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
                m_ZoomStart = dt.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(ts);
            }
            RefreshZoomButtons();
            FillChart();
        }
		/// <summary>
		/// Captures the chart panel (title, labels and chart) into a 32-bit bitmap and saves it
		/// according to the button's current save type.
		/// </summary>
		private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
			Rectangle rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width,
										   panel1.Height);
			Bitmap bitmap1 = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Utils.DrawToBitmap(panel1, bitmap1, new Rectangle(0, 0, panel1.Width, panel1.Height));
			butCapture.SaveBitmap(bitmap1, e.SavingType);
		}
        /// <summary>
        /// Pushes an externally requested range onto the zoom history, filling the form first if
        /// that has not happened. A request equal to the current zoom is ignored.
        /// </summary>
        public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
        {
            //make sure the form has been filled
			if (!m_FormFilled)
				FillForm();

            //ignore if this matches the current zoom setting
            if (m_ZoomStart == dtStart && m_ZoomEnd == dtEnd)
                return;

            ZoomIdx++;
            ZoomSet(ZoomIdx, dtStart, dtEnd);
            FillChart();
        }
		/// <summary>
		/// Equal start and end times pass this check; only an end before the start is refused.
		/// </summary>
		private void butSetZoom_Click(object sender, EventArgs e)
		{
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
			DateTime dtStart = dtZoomStart.Value;
			DateTime dtEnd = dtZoomEnd.Value;
			if (dtStart > dtEnd)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}
			// Sends the range to MainForm.ZoomSetAll instead of zooming this chart alone.
			MainForm.Get().ZoomSetAll(dtStart, dtEnd);
		}

		private void chkMinRMS_CheckedChanged(object sender, EventArgs e)
		{
			FillChart();
			DrawForm();
		}

		private void chkMaxRMS_CheckedChanged(object sender, EventArgs e)
		{
			FillChart();
			DrawForm();
		}

		private void chKAvgRMS_CheckedChanged(object sender, EventArgs e)
		{
			FillChart();
			DrawForm();
		}

		public void SetPicSaveType(CalreRen.PictureButton.SaveType pt)
		{
			butCapture.SavingType = pt;
		}
		private void butCapture1_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
			MainForm.Get().SetPicSaveType(butCapture.SavingType);
		}
		/// <summary>
		/// Prepares a chart for printing. It applies the print fonts, grid and fixed x-axis limits,
		/// then fills it in single or multi-channel mode. Single-channel charts also get a bold
		/// header with the channel name, and the plot area is moved down to 32 pixels to make room
		/// for it. Lines are thinned to 1 pixel. The plot area height is set to the chart height
		/// minus the legend, the header's bottom edge and 8 pixels.
		/// </summary>
		private void RenderChart(C1Chart ch1, ChartCfg chartcfg, double wd, double ht)
		{
			C1Chart tmpchart = ch1;
			tmpchart.Size = new Size((int)wd, (int)ht);
			tmpchart.Margin = new Padding(2);
			tmpchart.ChartArea.Margins.SetMargins(0, 0, 0, 0);
			tmpchart.ChartArea.Location = new Point(5, 5);
			tmpchart.Legend.Visible = true;
			tmpchart.Legend.Compass = CompassEnum.South;
			tmpchart.Legend.Orientation = LegendOrientationEnum.Auto;
			tmpchart.BackColor = Color.White;
			tmpchart.ChartArea.AxisY.GridMajor.Visible = true;
			tmpchart.ChartArea.AxisY.GridMajor.Thickness = 1;
			tmpchart.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
			tmpchart.ChartArea.AxisX.GridMajor.Visible = true;
			tmpchart.ChartArea.AxisX.GridMajor.Thickness = 1;
			tmpchart.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
			tmpchart.ChartArea.AxisX.Text = "Time";
			tmpchart.ChartArea.AxisX.AnnotationRotation = -45;
			tmpchart.ChartArea.AxisX.AutoMin = false;
			tmpchart.ChartArea.AxisX.AutoMax = false;
			tmpchart.ChartArea.AxisX.AutoOrigin = false;
			tmpchart.Header.Visible = false;
			Font ftemp = new Font("Verdana", 8, FontStyle.Regular);
			tmpchart.ChartArea.AxisX.Font = ftemp;
			tmpchart.ChartArea.AxisX.ForeColor = Color.Black;
			tmpchart.ChartArea.AxisY.Font = ftemp;
			tmpchart.ChartArea.AxisY.ForeColor = Color.Black;
			int headerheight = 0;
			if (chartcfg.multichan == true)
				FillMultiChart(tmpchart, chartcfg);
			else
			{
				tmpchart.ChartArea.Location = new Point(5, 32);
				tmpchart.Header.Visible = true;
				tmpchart.Header.Text = MainForm.GetCurrChanLabel(chartcfg.channellist[0]);
				tmpchart.Header.Location = new Point(tmpchart.Header.Location.X, 5);
				tmpchart.Header.Style.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
				FillChart(tmpchart, chartcfg);
			}
			for (int j = 0, l = tmpchart.ChartGroups.Count; j < l; j++)
				for (int k = 0, l1 = tmpchart.ChartGroups[j].ChartData.SeriesList.Count; k < l1; k++)
					tmpchart.ChartGroups[j].ChartData.SeriesList[k].LineStyle.Thickness = 1;
			m_c1Chart1Annot.RefreshLabels(tmpchart);
			Utils.MyRedraw(tmpchart);
			tmpchart.BeginUpdate();
			if (tmpchart.Header.Visible == true)
				headerheight = tmpchart.Header.Location.Y + tmpchart.Header.Size.Height;

			int htchartarea = tmpchart.Size.Height - tmpchart.Legend.Size.Height - headerheight - 8;
			tmpchart.ChartArea.Size = new Size(tmpchart.Size.Width - (5 + 5), htchartarea);

			tmpchart.Legend.Location = new Point(5 + 5 + tmpchart.Legend.Location.X, tmpchart.ChartArea.Location.Y + tmpchart.ChartArea.Size.Height);
			Utils.CalcYMajorUnit(tmpchart, tmpchart.ChartArea.AxisY);
			Utils.CalcXMajorUnit(tmpchart, tmpchart.ChartArea.AxisX);
			tmpchart.EndUpdate();
		}


		private void PrintChart1_Paint(object sender, PaintEventArgs e)
		{
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }
		/// <summary>
		/// Writes one report page into pd: a 1-inch header with logo, title, site and client
		/// details, the date range, lo/hi lines and print date, then the chart image and a footer
		/// with an optional comment box and a fixed notice. Always returns 0.
		/// </summary>
		private int RenderReport(C1PrintDocument pd, ChartCfg chartcfg, PrintSetupReg printsetupreg)
		{
			m_PrintChart = new C1Chart();
			m_PrintChart.Paint += new PaintEventHandler(PrintChart1_Paint);

			pd.PageLayout.PageSettings.Landscape = printsetupreg.m_Landscape;
			pd.PageLayout.PageSettings.LeftMargin = new C1.C1Preview.Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new C1.C1Preview.Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new C1.C1Preview.Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new C1.C1Preview.Unit("0.5in");
			pd.StartDoc();
			RenderArea headerarea = new RenderArea();
			headerarea.Height = new C1.C1Preview.Unit(1.0, UnitTypeEnum.Inch);
			RenderArea footerarea = new RenderArea();
			float h = 0.25f;
			if (printsetupreg.m_EnableComment)
				h += 0.5f;
			footerarea.Height = new C1.C1Preview.Unit(h.ToString() + "in");
			float pixelsPerInch = 96;
			// Chart height in 96-dpi pixels: page height minus both margins, the header, the
			// footer and two 100-twip spacers. For an 11-inch page with no comment: 11 − 0.5 − 0.5
			// − 1 − 0.25 = 8.75 in = 840 px, less about 13.3 px for the spacers.
			double reportheight = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch) -
				pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch) -
				pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch) -
				headerarea.Height.ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch) -
				footerarea.Height.ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch) -
				new C1.C1Preview.Unit(100.0, UnitTypeEnum.Twip).ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch) -
				new C1.C1Preview.Unit(100.0, UnitTypeEnum.Twip).ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch);

			double reportwidth = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch) -
				pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch) -
				pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Pixel, pixelsPerInch);

			new HeaderInfo();
			RenderChart(m_PrintChart, chartcfg, reportwidth, reportheight);

			string[] strhdr = new string[3];
			GetHeaderStrings(chartcfg, strhdr);

			// The logo comes from an embedded resource and is copied into a new Bitmap, so the
			// stream can be closed at once.
			Stream strmLogo = this.GetType().Assembly.GetManifestResourceStream(
														 "SiteAnalyzer.Resources.logo.bmp");
			Image imagelogo = new Bitmap(Image.FromStream(strmLogo));
			strmLogo.Close();
			RenderImage rimagelogo = new RenderImage(imagelogo);
			rimagelogo.Height = "0.9in";
			headerarea.Children.Add(rimagelogo);

			RenderText rt1 = new RenderText("RMS Current", new Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
			rt1.Y = "0";
			headerarea.Children.Add(rt1);

			Font fontHeading = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
			//Site Info
			if (chartcfg.siteinfo.m_Site == "")
			{
				RenderText rt1a = new RenderText("   ", fontHeading, AlignHorzEnum.Right);
				rt1a.Name = "rtsitelabel";
				rt1a.Width = "2in";
				rt1a.X = "(page.width / 2) - self.width - 0.1in";
				rt1a.Y = "prev.bottom";
				headerarea.Children.Add(rt1a);
			}
			else
			{
				RenderText rt1a = new RenderText("Site:", fontHeading, AlignHorzEnum.Right);
				rt1a.Name = "rtsitelabel";
				rt1a.Width = "2in";
				rt1a.X = "(page.width / 2) - self.width - 0.1in";
				rt1a.Y = "prev.bottom";
				headerarea.Children.Add(rt1a);
				RenderText rt1b = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_Site), fontHeading, AlignHorzEnum.Left);

				rt1b.Width = "2.5in";
				rt1b.X = "prev.right + 0.1in";
				rt1b.Y = "prev.top";
				headerarea.Children.Add(rt1b);
			}
			Font fontBody = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
			RenderText rt2 = new RenderText(strhdr[0], fontBody, AlignHorzEnum.Right);
			rt2.Width = "3.0in";
			rt2.X = "page.width - self.width";
			rt2.Y = "prev.top";
			headerarea.Children.Add(rt2);

			//clientinfo
			if (chartcfg.siteinfo.m_ClientCompanyName != "" && chartcfg.siteinfo.m_SiteCompanyName != "")
			{
				RenderText r4 = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName), fontBody, AlignHorzEnum.Right);
				r4.Name = "rtclient";
				r4.Width = "3in";
				r4.X = "(page.width / 2) - self.width - 0.1in";
				r4.Y = "rtsitelabel.bottom";
				headerarea.Children.Add(r4);
				RenderText r5 = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName), fontBody, AlignHorzEnum.Left);
				r5.Width = "3in";
				r5.X = "prev.right + 0.1in";
				r5.Y = "prev.top";
				headerarea.Children.Add(r5);
			}
			else
			{
				string str = "   ";
				if (chartcfg.siteinfo.m_ClientCompanyName != "")
					str = Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName);
				else if (chartcfg.siteinfo.m_SiteCompanyName != "")
					str = Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName);
				RenderText r6 = new RenderText(str, fontBody, AlignHorzEnum.Center);
				r6.Name = "rtclient";
				r6.Width = "3in";
				r6.X = "(page.width - self.width) / 2 - 0.1in";
				r6.Y = "rtsitelabel.bottom";
				headerarea.Children.Add(r6);
			}

			RenderText rt3 = new RenderText(strhdr[1], fontBody, AlignHorzEnum.Right);
			rt3.Width = "3.0in";
			rt3.X = "page.width - self.width";
			rt3.Y = "prev.top";
			headerarea.Children.Add(rt3);

			RenderText rt4 = new RenderText(chartcfg.dtstart.ToString("MMM dd, yy HH:mm") + " - " + chartcfg.dtend.ToString("MMM dd, yy HH:mm"), fontBody, AlignHorzEnum.Center);
			rt4.Y = "rtclient.bottom";
			headerarea.Children.Add(rt4);

			RenderText rt5 = new RenderText(strhdr[2], fontBody, AlignHorzEnum.Right);
			rt5.Width = "3.0in";
			rt5.X = "page.width - self.width";
			rt5.Y = "prev.top";
			headerarea.Children.Add(rt5);

			RenderText rt6 = new RenderText(DateTime.Now.ToString("d"), fontBody, AlignHorzEnum.Right);
			rt6.Width = "3.0in";
			rt6.X = "page.width - self.width";
			rt6.Y = "0";
			headerarea.Children.Add(rt6);
			if (printsetupreg.m_EnableComment)
			{
				fontBody = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
				RenderText rt8 = new RenderText("Comments:", fontBody, AlignHorzEnum.Left);
				rt8.Y = "prev.bottom";
				footerarea.Children.Add(rt8);
				fontBody = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
				RenderText rt9 = new RenderText(printsetupreg.m_RepComment, fontBody);
				rt9.Width = "page.width";
				rt9.Height = "0.4in";
				rt9.Style.Padding.Left = new C1.C1Preview.Unit(1, UnitTypeEnum.Mm);
				rt9.Style.Padding.Right = new C1.C1Preview.Unit(1, UnitTypeEnum.Mm);
				rt9.Style.Borders.All = new LineDef(new C1.C1Preview.Unit(1,
						UnitTypeEnum.Point), Color.Black);
				rt9.Y = "prev.bottom";
				footerarea.Children.Add(rt9);
			}

			RenderText rt7 = new RenderText("Copyright © 1996 Example Metering Corp.",
										new Font("Microsoft Sans Serif", 10, FontStyle.Regular),
										AlignHorzEnum.Left);
			rt7.Y = "prev.bottom";
			footerarea.Children.Add(rt7);

			RenderArea chartsarea = new RenderArea();
			chartsarea.Name = "Charts";
			RenderImage ri = new RenderImage();
			ri.Width = "page.Width";
			ri.Image = m_PrintChart.GetImage();
			ri.Style.Borders.All = new LineDef(new C1.C1Preview.Unit(1,
					UnitTypeEnum.Point), Color.Black);
			chartsarea.Children.Add(ri);

			pd.RenderBlock(headerarea);
			pd.RenderBlock(chartsarea);
			RenderText rt = new RenderText("");
			rt.Height = new C1.C1Preview.Unit(100, UnitTypeEnum.Twip);
			pd.RenderBlock(rt);
			pd.RenderBlock(footerarea);

			pd.EndDoc();
			return 0;
		}


		/// <summary>
		/// Prints through the preview dialog. The setup dialog can be cancelled; otherwise site
		/// details are saved and the same kind of config FillChart builds is rendered. The
		/// suggested PDF name carries the channel as two digits (channel 3 gives
		/// "RMS_Current_Logs_03.pdf"), or no number in multi mode. Print settings are saved after
		/// the preview closes.
		/// </summary>
		private void butPrint_Click(object sender, EventArgs e)
		{
			PrintSetupDialog psd = new PrintSetupDialog();
			psd.m_PrintSetupReg = m_PrintSetupReg;
			psd.m_EnablePhaseSeq = false;
			psd.m_EnableVoltAngle = false;
			psd.m_SiteInfo = MainForm.m_SiteInfo;
			psd.m_EnableSelect = true;
			psd.SetCommentTable(SelectComment.COMMENT_TABLE_ID.RMSCurrent);
			psd.ShowDialog();
			if (psd.m_Canceled == true)
				return;
			MainForm.m_SiteInfo.WriteSiteInfo();
			psd.Dispose();
			ChartCfg chartcfg = new ChartCfg();
            GetZoomStartEnd(ref chartcfg.dtstart, ref chartcfg.dtend);
			chartcfg.hdr = new HeaderInfo();
			chartcfg.multichan = chkMultiChan.Checked;
			chartcfg.compress = true;
			if (chartcfg.multichan)
			{
				for (int i = 0; i < m_MultiChart.Length; i++)
				{
					if (m_MultiChart[i])
						chartcfg.channellist.Add(i + 1);
				}
			}
			else
				chartcfg.channellist.Add(m_SelectedChan);
			chartcfg.min = chkMinRMS.Checked;
			chartcfg.max = chkMaxRMS.Checked;
			chartcfg.avg = chKAvgRMS.Checked;
			chartcfg.siteinfo = MainForm.m_SiteInfo;
            m_YAxisRangeMenu.GetValues(0, ref chartcfg.yaxisauto, ref chartcfg.yaxismin, ref chartcfg.yaxismax);
			PrintPreview preview = new PrintPreview();
			string fname = "RMS_Current_Logs_";
			if (!chkMultiChan.Checked)
				fname += m_SelectedChan.ToString("D2");
			fname += ".pdf";

			preview.m_fpath = fname;
			C1PrintDocument tempDocument = preview.GetPrintDocument();
			RenderReport(tempDocument, chartcfg, m_PrintSetupReg);
			preview.ShowDialog();
			m_PrintSetupReg.WriteRegVals();
			tempDocument.Dispose();
			preview.Dispose();
			m_PrintChart.Dispose();
			GC.Collect();
		}
		#region Script Gen Functions
		/// <summary>
		/// Renders a script page to a PNG file using the on-screen chart. Returns -1 on a zero
		/// image size or a cancelled write, and 0 on success. While it runs, m_ChartSizeImage makes
		/// DrawForm size the panel from the script's inches. The flag is cleared on both exits, and
		/// the normal view is redrawn afterwards.
		/// </summary>
		public int ScriptGenImage(ScriptReportDefs.ReportScript rs, ScriptReportDefs.RMSCurrentPage rmscpage)
		{
			if (rmscpage.szhoriz == 0 || rmscpage.szvert == 0)
			{
				MessageBox.Show("RMS Current image size values must be non-zero.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
			ChartCfg chartcfg = new ChartCfg();
			chartcfg.dtstart = rs.startdate;
			chartcfg.dtend = rs.enddate;
			chartcfg.hdr = new HeaderInfo();
			chartcfg.multichan = rmscpage.multi;
			chartcfg.compress = true;
            if (chartcfg.multichan)
            {
                for (int i = 0; i < rmscpage.channels.Count; i++)
                    chartcfg.channellist.Add(rmscpage.channels[i]);
            }
            else
                chartcfg.channellist.Add(rmscpage.channels[0]);
			chartcfg.min = rmscpage.min;
			chartcfg.max = rmscpage.max;
			chartcfg.avg = rmscpage.avg;
			chartcfg.yaxisauto = rmscpage.yaxisauto;
			chartcfg.yaxismin = rmscpage.yaxismin;
			chartcfg.yaxismax = rmscpage.yaxismax;

			if (!chartcfg.multichan)
			{
				FillChart(c1Chart1, chartcfg);
				labChannel.Text = MainForm.GetCurrChanLabel(rmscpage.channels[0]);
			}
			else
			{
				FillMultiChart(c1Chart1, chartcfg);
				labChannel.Text = "";
			}
			string[] strhdr = new string[3];
			GetHeaderStrings(chartcfg, strhdr);
			for (int i = 0; i < 3; i++)
				m_Heading[i].Text = strhdr[i];
			if (rs.startdate == DateTime.MinValue)
			{
				labDate.Text = "";
				for (int i = 0; i < 3; i++)
					m_Heading[i].Text = "";
			}
			else
			{
				labDate.Text = rs.startdate.ToString("MMM dd, yy HH:mm") + " - " + rs.enddate.ToString("MMM dd, yy HH:mm");
				dtZoomStart.Value = rs.startdate;
				dtZoomEnd.Value = rs.enddate;
			}
			m_ChartSizeImage = true;
			m_ChartSizeHoriz = rmscpage.szhoriz;
			m_ChartSizeVert = rmscpage.szvert;

			DrawForm();
			Application.DoEvents();
			//draw twice so the image also gets generated when some of the plotted data is
			//out of the range of the visible chart area
			DrawForm();
			Application.DoEvents();


			Rectangle rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
			Bitmap bitmap1 = new Bitmap(rect.Width, rect.Height,
										System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Utils.DrawToBitmap(panel1, bitmap1, new Rectangle(0, 0, panel1.Width, panel1.Height));
			string imgfile = rmscpage.fname;
			// A ".png" found after the first character gets the log postfix. PNG mode puts it in
			// front ("rms.png" with "_A" becomes "_Arms.png"); otherwise it goes before the
			// extension ("rms_A.png"). Names without ".png" are used as given.
			int pos = imgfile.ToLower().IndexOf(".png");
			if (pos > 0)
			{
				string tmp = imgfile;
				if (ScriptEditor.m_PNGmode)
					imgfile = rs.logpostfix + imgfile;
				else
					imgfile = tmp.Substring(0, pos) + rs.logpostfix + tmp.Substring(pos);
			}
			string fpath = rs.reportpath;
			if (!fpath.EndsWith(@"\"))
				fpath += @"\";
			fpath += imgfile;
			System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Png;
			int ntries = 0;
			while (true)
			{
				try
				{
					bitmap1.Save(Path.GetFullPath(fpath), format);
				}
				catch (Exception exc)
				{
					Console.WriteLine(exc);
					ntries++;
					if (ntries > 5)
					{
						if (MessageBox.Show("Unable to write file: " + fpath + "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", "Error",
								MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
						{
							m_ChartSizeImage = false;
							return -1;
						}
						ntries = 0;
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
        /// Renders a script page straight to a PDF without preview. A pageorient of 0 selects
        /// landscape. The file name gets the log postfix the same way as in ScriptGenImage.
        /// IOException is retried quietly up to six times before asking; other errors ask at once.
        /// </summary>
        public int ScriptPrint(ScriptReportDefs.ReportScript rs, ScriptReportDefs.RMSCurrentPage rmscpage)
        {
            ChartCfg chartcfg = new ChartCfg(rs, rmscpage);
            C1PrintDocument tempDocument = new C1PrintDocument();
            PrintSetupReg printsetupreg = new PrintSetupReg("");
            printsetupreg.m_Landscape = rmscpage.pageorient == 0;
            printsetupreg.m_EnableComment = rmscpage.displaycomment;
            printsetupreg.m_RepComment = rmscpage.comment;
            RenderReport(tempDocument, chartcfg, printsetupreg);

            string outfile = rmscpage.fname;
            int pos = outfile.ToLower().IndexOf(".pdf");
			if (pos > 0)
			{
				string tmp = outfile;
                if (ScriptEditor.m_PNGmode)
                    outfile = rs.logpostfix + outfile;
                else
                    outfile = tmp.Substring(0, pos) + rs.logpostfix + tmp.Substring(pos);
			}
            string outpath = rs.reportpath;
            if (!outpath.EndsWith(@"\"))
                outpath += @"\";
            outpath += outfile;
            C1.C1Preview.Export.PdfExporter pdfe = new C1.C1Preview.Export.PdfExporter();
			pdfe.Document = tempDocument;
            pdfe.DocumentInfo.Author = "";
            pdfe.ShowOptions = false;
            pdfe.Preview = false;
            int ntries = 0;
            while (true)
            {
                try
                {
                    pdfe.Export(outpath);
                }
                catch (IOException exc)
                {
                    Console.WriteLine(exc);
                    ntries++;
                    if (ntries > 5)
                    {
                        if (MessageBox.Show(exc.Message + "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", "Unable to Write File",
                                   MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
							return -1;
						ntries = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc);
                    if (MessageBox.Show(exc.Message + "\n\nCheck to make sure you don't already\nhave the file open and try again.", "Unable to Write File", 
                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
						return -1;
					continue;
				}
                break;
            }
            return 0;
        }
        #endregion
		/// <summary>
		/// Swaps the visible selectors and loads either the multi-channel range entry or the
		/// selected channel's before redrawing.
		/// </summary>
		private void chkMultiChan_CheckedChanged(object sender, EventArgs e)
		{
			radioButton1.Visible = !chkMultiChan.Checked;
			radioButton2.Visible = !chkMultiChan.Checked;
			radioButton3.Visible = !chkMultiChan.Checked;
			radioButton4.Visible = !chkMultiChan.Checked;
			radioButton5.Visible = !chkMultiChan.Checked;
			radioButton6.Visible = !chkMultiChan.Checked;
            radioButton7.Visible = !chkMultiChan.Checked;

			chkL1Current.Visible = chkMultiChan.Checked;
			chkL2Current.Visible = chkMultiChan.Checked;
			chkL3Current.Visible = chkMultiChan.Checked;
			chkNCurrent.Visible = chkMultiChan.Checked;
			chkGCurrent.Visible = chkMultiChan.Checked;
			chkResidual.Visible = chkMultiChan.Checked;
            chkDCCurrent.Visible = chkMultiChan.Checked;
            if (chkMultiChan.Checked)
            {
                SetAxisRange(8);
            }
            else
            {
                SetAxisRange(m_SelectedChan);
            }
			FillChart();
			DrawForm();
		}
		/// <summary>
		/// Records one Multi check box in m_MultiChart. The redraw is skipped while SetupCharts
		/// sets several boxes at once.
		/// </summary>
		private void CheckedChanged(int chan)
		{
			m_MultiChart[chan-1] = m_ChanCheckBoxes[chan-1].Checked;
			if (m_InitChans == false)
			{
				FillChart();
				DrawForm();
			}
		}
		#region multichan checkbox events
		private void chkL1Current_CheckedChanged(object sender, EventArgs e)
		{
			CheckedChanged(1);
		}

		private void chkL2Current_CheckedChanged(object sender, EventArgs e)
		{
			CheckedChanged(2);
		}

		private void chkL3Current_CheckedChanged(object sender, EventArgs e)
		{
			CheckedChanged(3);
		}

		private void chkNCurrent_CheckedChanged(object sender, EventArgs e)
		{
			CheckedChanged(4);
		}

		private void chkGCurrent_CheckedChanged(object sender, EventArgs e)
		{
			CheckedChanged(5);
		}

		/// <summary>
		/// Wired to chkResidual; the residual channel is 6.
		/// </summary>
		private void checkBox5_CheckedChanged(object sender, EventArgs e)
		{
			CheckedChanged(6);
		}
        private void chkDCCurrent_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged(7);
        }
        #endregion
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

        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

        private void RMSCurrent_Activated(object sender, EventArgs e)
        {
            if (m_FormFilled == false)
                FillForm();
        }
		/// <summary>
		/// Registry.GetValue returns null when the program key is missing and the "" default when
		/// only the value is missing, so both cases give "".
		/// </summary>
		private string GetExportFPath()
		{
            if (Registry.GetValue(MainForm.ProgKey, "RMSCurrentExportFile", "") == null)
				return "";
            else
                return (string)Registry.GetValue(MainForm.ProgKey, "RMSCurrentExportFile", "");
		}
		private void SetExportFPath(string fpath)
		{
            Registry.SetValue(MainForm.ProgKey, "RMSCurrentExportFile", fpath);
		}
		/// <summary>
		/// Writes the selected series as one table to m_ExportFile. Data is read uncompressed, so
		/// every record and gap marker is kept. Column order follows channel number and then min,
		/// max, avg. The lists are merged by time: each row takes the earliest unread stamp, and
		/// any column without a point at that stamp gets double.MaxValue. With column A at [t0, t1]
		/// and B at [t1], row t0 holds only A's value and row t1 holds both.
		/// </summary>
		private void ExportData()
		{
            List<ExportStatusDialog.XLSListEntry>[] list = new List<ExportStatusDialog.XLSListEntry>[1];
            list[0] = new List<ExportStatusDialog.XLSListEntry>();
			List<string> titles = new List<string>();

			titles.Add("Date/Time");
			int nentries = 0;
			if (!chkMultiChan.Checked)
			{
                string chanstr = MainForm.GetCurrChanLabel(m_SelectedChan);
				if (chkMinRMS.Checked)
				{
					titles.Add(chanstr + " Min");
					nentries++;
				}
				if (chkMaxRMS.Checked)
				{
					titles.Add(chanstr + " Max");
					nentries++;
				}
				if (chKAvgRMS.Checked)
				{
					titles.Add(chanstr + " Avg");
					nentries++;
				}
			}
			else
			{
				for (int i = 0; i < m_MultiChart.Length; i++)
				{
					if (m_MultiChart[i])
					{
						string chanstr = MainForm.GetCurrChanLabel(i + 1);
						if (chkMinRMS.Checked)
						{
							titles.Add(chanstr + " Min");
							nentries++;
						}
						if (chkMaxRMS.Checked)
						{
							titles.Add(chanstr + " Max");
							nentries++;
						}
						if (chKAvgRMS.Checked)
						{
							titles.Add(chanstr + " Avg");
							nentries++;
						}
					}
				}
			}
			DateTime dtStart = new DateTime();
			DateTime dtEnd = new DateTime();
            GetZoomStartEnd(ref dtStart, ref dtEnd);

			// One time list and one value list per column, filled in the same order as the titles
			// so column idx lines up with titles[idx+1].
			List<DateTime>[] dtvallist = new List<DateTime>[nentries];
			List<float>[] rmsvallist = new List<float>[nentries];
			int idx = 0;
			ChartCfg chartcfg = new ChartCfg();
			chartcfg.dtstart = dtStart;
			chartcfg.dtend = dtEnd;
			chartcfg.hdr = new HeaderInfo();
			chartcfg.multichan = chkMultiChan.Checked;
			chartcfg.compress = false;
			if (chartcfg.multichan)
			{
				for (int i = 0; i < m_MultiChart.Length; i++)
				{
					if (m_MultiChart[i])
						chartcfg.channellist.Add(i + 1);
				}
			}
			else
				chartcfg.channellist.Add(m_SelectedChan);
			chartcfg.min = chkMinRMS.Checked;
			chartcfg.max = chkMaxRMS.Checked;
			chartcfg.avg = chKAvgRMS.Checked;
			if (!chartcfg.multichan)
			{
				RMSCData rmscd = new RMSCData();
				GetData(m_SelectedChan, chartcfg, ref rmscd);
				if (chartcfg.min)
				{
					rmsvallist[idx] = rmscd.rmsminList;
					dtvallist[idx] = rmscd.dtminList;
					idx++;
				}
				if (chartcfg.max)
				{
					rmsvallist[idx] = rmscd.rmsmaxList;
					dtvallist[idx] = rmscd.dtmaxList;
					idx++;
				}
				if (chartcfg.avg)
				{
					rmsvallist[idx] = rmscd.rmsavgList;
					dtvallist[idx] = rmscd.dtavgList;
					idx++;
				}
			}
			else
			{
				for (int seridx = 0; seridx < m_MultiChart.Length; seridx++)
				{
					RMSCData rmscd = new RMSCData();
					GetData(seridx + 1, chartcfg, ref rmscd);
					if (m_MultiChart[seridx])
					{
						if (chartcfg.min)
						{
							rmsvallist[idx] = rmscd.rmsminList;
							dtvallist[idx] = rmscd.dtminList;
							idx++;
						}
						if (chartcfg.max)
						{
							rmsvallist[idx] = rmscd.rmsmaxList;
							dtvallist[idx] = rmscd.dtmaxList;
							idx++;
						}
						if (chartcfg.avg)
						{
							rmsvallist[idx] = rmscd.rmsavgList;
							dtvallist[idx] = rmscd.dtavgList;
							idx++;
						}
					}
				}
			}

			int[] listidxlist = new int[nentries];
			for (int i = 0; i < nentries; i++)
				listidxlist[i] = 0;
			for (; ; )
			{
				// Finds the earliest stamp not yet written across all columns. Once every column
				// is used up it stays DateTime.MaxValue.
				DateTime mindt = DateTime.MaxValue;
				idx = 0;
				for (; idx < nentries; idx++)
				{
					if (listidxlist[idx] < dtvallist[idx].Count && dtvallist[idx][listidxlist[idx]] < mindt)
						mindt = dtvallist[idx][listidxlist[idx]];
				}
				if (mindt > m_ZoomEnd)
					break;
				if (mindt >= m_ZoomStart)
				{
                    ExportStatusDialog.XLSListEntry xlsentry = new ExportStatusDialog.XLSListEntry();
					xlsentry.vals = new double[nentries];
					for (int i = 0; i < nentries; i++)
						xlsentry.vals[i] = double.MaxValue;
					xlsentry.dt = mindt;
					bool eof = true;
					idx = 0;
					for (; idx < nentries; idx++)
					{
						if (listidxlist[idx] < dtvallist[idx].Count)
						{
							eof = false;
							if (dtvallist[idx][listidxlist[idx]] == mindt)
							{
								xlsentry.vals[idx] = rmsvallist[idx][listidxlist[idx]];
								listidxlist[idx]++;
							}
						}
					}
					// Stops without a row once every column is used up.
					if (eof)
						break;
					list[0].Add(xlsentry);
				}
				else
				{
					// Points before the zoom start are skipped.
					for (idx = 0; idx < nentries; idx++)
						if (listidxlist[idx] < dtvallist[idx].Count && dtvallist[idx][listidxlist[idx]] == mindt)
							listidxlist[idx]++;
				}
			}
			// More than 65532 data rows (65535 minus the header lines) is refused only when the
			// target name ends in .xls.
			if (list[0].Count > 65532 && (m_ExportFile.ToLower().EndsWith(".xls")))
			{
				MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
            ExportStatusDialog statusdlg = new ExportStatusDialog();
            statusdlg.m_SiteID = MainForm.m_SiteID;
            statusdlg.ExportFile(m_ExportFile, titles.ToArray(), list);
            statusdlg.ShowDialog();
		}
		/// <summary>
		/// Checks that at least one column will be exported, then asks for a CSV path. .xls names
		/// are refused and the dialog reopens. The chosen path is saved to the registry, and any
		/// existing file is deleted first; if deleting fails, export stops with a message.
		/// </summary>
		private void butExport_Click(object sender, EventArgs e)
		{
			int nentries = 0;
			if (!chkMultiChan.Checked)
			{
				if (chkMinRMS.Checked)
					nentries++;
				if (chkMaxRMS.Checked)
					nentries++;
				if (chKAvgRMS.Checked)
					nentries++;
			}
			else
			{
				for (int i = 0; i < m_MultiChart.Length; i++)
				{
					if (m_MultiChart[i])
					{
						if (chkMinRMS.Checked)
							nentries++;
						if (chkMaxRMS.Checked)
							nentries++;
						if (chKAvgRMS.Checked)
							nentries++;
					}
				}
			}
			if (nentries == 0)
			{
				MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
            SaveFileDialog dlgfile = new SaveFileDialog();
            while (true)
            {
                dlgfile.InitialDirectory = "";
                // An empty or malformed saved path makes GetDirectoryName throw; the dialog then
                // opens with no initial directory.
                try
                {
                    dlgfile.InitialDirectory = Path.GetDirectoryName(m_ExportFile);
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc);
                }

				dlgfile.Filter = "csv|*.csv";
				dlgfile.CheckFileExists = false;
				dlgfile.FilterIndex = 0;
                string defname = Path.GetFileName(m_ExportFile);
                if (defname.ToLower().EndsWith(".xls"))
                    dlgfile.FileName = "";
                else
                    dlgfile.FileName = defname;
                if (dlgfile.ShowDialog() != DialogResult.OK)
                    return;
                string fpath = dlgfile.FileName;
                if (!fpath.ToLower().EndsWith(".xls"))
                {
                    m_ExportFile = fpath;
                    SetExportFPath(fpath);
                    break;
                }
                else
                    MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
			if (File.Exists(m_ExportFile))
			{
				try
				{
					File.Delete(m_ExportFile);
				}
				catch (UnauthorizedAccessException exc)
				{
					Console.WriteLine(exc);
					MessageBox.Show("You do not have access to file: " +
								m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
                catch (IOException exc)
                {
                    Console.WriteLine(exc);
                    MessageBox.Show("Unable to open file: " + m_ExportFile  + "\r\nIt may currently be open. Please check and try again.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
			}
			ExportData();
		}

		/// <summary>
		/// Right-click on the panel rebuilds the context menu with the chart-size items; "Full
		/// Size" appears only when not already in full-size mode.
		/// </summary>
		private void panel1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				contextMenuStrip1.Items.Clear();
				contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
				if (MainForm.m_ChartSizeFull == false)
					contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
			}
		}

        /// <summary>
        /// Ctrl+V loads clipboard text into the picker when it parses as a date in the current
        /// culture, and ignores it otherwise. Ctrl+C copies the picker's value. Both mark the key
        /// as handled so the control's own handling is skipped.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Control | Keys.V))
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt))
                    dtZoomStart.Value = dt;
                e.Handled = true;
            }
            else if (e.KeyData == (Keys.Control | Keys.C))
            {
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Control | Keys.V))
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt))
                    dtZoomEnd.Value = dt;
                e.Handled = true;
            }
            else if (e.KeyData == (Keys.Control | Keys.C))
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
        }
		/// <summary>
		/// Applies a script page to the controls: multi or single mode, channel selection,
		/// statistics and the y-axis range for the matching slot (7 for multi, channel minus one
		/// otherwise). m_InitChans stops each check box from redrawing on its own. Import must have
		/// run first, since the slot written here is created there.
		/// </summary>
		public void SetupCharts(ScriptReportDefs.RMSCurrentPage rmscpage)
		{
			int axisidx = 0;
			m_InitChans = true;	//used to prevent each series from triggering their callbacks one at a time
			if (rmscpage.multi)
			{
				axisidx = (int)m_ChanCheckBoxes.Length;
				SetAxisRange(8);
				chkMultiChan.Checked = true;
				for (int j = 0; j < m_MultiChart.Length; j++)
				{
					if (rmscpage.channels.Contains(j + 1))
					{
						m_MultiChart[j] = true;
						m_ChanCheckBoxes[j].Checked = true;
					}
					else
					{
						m_MultiChart[j] = false;
						m_ChanCheckBoxes[j].Checked = false;
					}
				}
			}
			else
			{
				chkMultiChan.Checked = false;
				m_SelectedChan = rmscpage.channels[0];
				m_ChanRadioButtons[m_SelectedChan-1].Checked = true;
                SetAxisRange(m_SelectedChan);

				axisidx = rmscpage.channels[0]-1;
			}
			chkMinRMS.Checked = rmscpage.min;
			chkMaxRMS.Checked = rmscpage.max;
			chKAvgRMS.Checked = rmscpage.avg;
            m_AxisRanges[axisidx].auto = rmscpage.yaxisauto;
            if (rmscpage.yaxisauto)
            {
                m_AxisRanges[axisidx].min = "";
                m_AxisRanges[axisidx].max = "";
            }
            else
            {
                m_AxisRanges[axisidx].min = rmscpage.yaxismin;
                m_AxisRanges[axisidx].max = rmscpage.yaxismax;
            }
			m_InitChans = false;
			FillChart();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Designer-built layout and event wiring. DrawForm later overrides most of these
		/// positions. The Min, Max and Avg boxes start checked, and chkResidual is wired to
		/// checkBox5_CheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RMSCurrent));
            this.label2 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkDCCurrent = new System.Windows.Forms.CheckBox();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.chkResidual = new System.Windows.Forms.CheckBox();
            this.chkNCurrent = new System.Windows.Forms.CheckBox();
            this.chkGCurrent = new System.Windows.Forms.CheckBox();
            this.chkL2Current = new System.Windows.Forms.CheckBox();
            this.chkL3Current = new System.Windows.Forms.CheckBox();
            this.chkL1Current = new System.Windows.Forms.CheckBox();
            this.chkMultiChan = new System.Windows.Forms.CheckBox();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.labAvgRMS = new System.Windows.Forms.Label();
            this.chKAvgRMS = new System.Windows.Forms.CheckBox();
            this.labMaxRMS = new System.Windows.Forms.Label();
            this.chkMaxRMS = new System.Windows.Forms.CheckBox();
            this.labMinRMS = new System.Windows.Forms.Label();
            this.chkMinRMS = new System.Windows.Forms.CheckBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.butResetZoom = new System.Windows.Forms.Button();
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.labMinLoHi = new System.Windows.Forms.Label();
            this.labMaxLoHi = new System.Windows.Forms.Label();
            this.labAvgLoHi = new System.Windows.Forms.Label();
            this.labChannel = new System.Windows.Forms.Label();
            this.labDate = new System.Windows.Forms.Label();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.butPrint = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butCapture = new CalreRen.PictureButton();
            this.butExport = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.panel1.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(610, 251);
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
            this.listBox1.Location = new System.Drawing.Point(610, 266);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(99, 158);
            this.listBox1.TabIndex = 8;
            this.listBox1.SelectedValueChanged += new System.EventHandler(this.listBox1_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(190, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(212, 37);
            this.label1.TabIndex = 7;
            this.label1.Text = "RMS Current";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkDCCurrent);
            this.groupBox1.Controls.Add(this.radioButton7);
            this.groupBox1.Controls.Add(this.chkResidual);
            this.groupBox1.Controls.Add(this.chkNCurrent);
            this.groupBox1.Controls.Add(this.chkGCurrent);
            this.groupBox1.Controls.Add(this.chkL2Current);
            this.groupBox1.Controls.Add(this.chkL3Current);
            this.groupBox1.Controls.Add(this.chkL1Current);
            this.groupBox1.Controls.Add(this.chkMultiChan);
            this.groupBox1.Controls.Add(this.radioButton6);
            this.groupBox1.Controls.Add(this.labAvgRMS);
            this.groupBox1.Controls.Add(this.chKAvgRMS);
            this.groupBox1.Controls.Add(this.labMaxRMS);
            this.groupBox1.Controls.Add(this.chkMaxRMS);
            this.groupBox1.Controls.Add(this.labMinRMS);
            this.groupBox1.Controls.Add(this.chkMinRMS);
            this.groupBox1.Controls.Add(this.radioButton5);
            this.groupBox1.Controls.Add(this.radioButton4);
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(610, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(99, 234);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Channel";
            // 
            // chkDCCurrent
            // 
            this.chkDCCurrent.AutoSize = true;
            this.chkDCCurrent.Location = new System.Drawing.Point(92, 118);
            this.chkDCCurrent.Name = "chkDCCurrent";
            this.chkDCCurrent.Size = new System.Drawing.Size(79, 18);
            this.chkDCCurrent.TabIndex = 61;
            this.chkDCCurrent.Text = "DC Current";
            this.chkDCCurrent.UseVisualStyleBackColor = true;
            this.chkDCCurrent.CheckedChanged += new System.EventHandler(this.chkDCCurrent_CheckedChanged);
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Location = new System.Drawing.Point(19, 118);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(78, 18);
            this.radioButton7.TabIndex = 60;
            this.radioButton7.TabStop = true;
            this.radioButton7.Text = "DC Current";
            this.radioButton7.UseVisualStyleBackColor = true;
            this.radioButton7.CheckedChanged += new System.EventHandler(this.radioButton7_CheckedChanged);
            // 
            // chkResidual
            // 
            this.chkResidual.AutoSize = true;
            this.chkResidual.Location = new System.Drawing.Point(92, 138);
            this.chkResidual.Name = "chkResidual";
            this.chkResidual.Size = new System.Drawing.Size(67, 18);
            this.chkResidual.TabIndex = 59;
            this.chkResidual.Text = "Residual";
            this.chkResidual.UseVisualStyleBackColor = true;
            this.chkResidual.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // chkNCurrent
            // 
            this.chkNCurrent.AutoSize = true;
            this.chkNCurrent.Location = new System.Drawing.Point(92, 78);
            this.chkNCurrent.Name = "chkNCurrent";
            this.chkNCurrent.Size = new System.Drawing.Size(72, 18);
            this.chkNCurrent.TabIndex = 57;
            this.chkNCurrent.Text = "N Current";
            this.chkNCurrent.UseVisualStyleBackColor = true;
            this.chkNCurrent.CheckedChanged += new System.EventHandler(this.chkNCurrent_CheckedChanged);
            // 
            // chkGCurrent
            // 
            this.chkGCurrent.AutoSize = true;
            this.chkGCurrent.Location = new System.Drawing.Point(92, 98);
            this.chkGCurrent.Name = "chkGCurrent";
            this.chkGCurrent.Size = new System.Drawing.Size(73, 18);
            this.chkGCurrent.TabIndex = 58;
            this.chkGCurrent.Text = "G Current";
            this.chkGCurrent.UseVisualStyleBackColor = true;
            this.chkGCurrent.CheckedChanged += new System.EventHandler(this.chkGCurrent_CheckedChanged);
            // 
            // chkL2Current
            // 
            this.chkL2Current.AutoSize = true;
            this.chkL2Current.Location = new System.Drawing.Point(92, 38);
            this.chkL2Current.Name = "chkL2Current";
            this.chkL2Current.Size = new System.Drawing.Size(77, 18);
            this.chkL2Current.TabIndex = 29;
            this.chkL2Current.Text = "L2 Current";
            this.chkL2Current.UseVisualStyleBackColor = true;
            this.chkL2Current.CheckedChanged += new System.EventHandler(this.chkL2Current_CheckedChanged);
            // 
            // chkL3Current
            // 
            this.chkL3Current.AutoSize = true;
            this.chkL3Current.Location = new System.Drawing.Point(92, 58);
            this.chkL3Current.Name = "chkL3Current";
            this.chkL3Current.Size = new System.Drawing.Size(77, 18);
            this.chkL3Current.TabIndex = 30;
            this.chkL3Current.Text = "L3 Current";
            this.chkL3Current.UseVisualStyleBackColor = true;
            this.chkL3Current.CheckedChanged += new System.EventHandler(this.chkL3Current_CheckedChanged);
            // 
            // chkL1Current
            // 
            this.chkL1Current.AutoSize = true;
            this.chkL1Current.Location = new System.Drawing.Point(92, 18);
            this.chkL1Current.Name = "chkL1Current";
            this.chkL1Current.Size = new System.Drawing.Size(77, 18);
            this.chkL1Current.TabIndex = 28;
            this.chkL1Current.Text = "L1 Current";
            this.chkL1Current.UseVisualStyleBackColor = true;
            this.chkL1Current.CheckedChanged += new System.EventHandler(this.chkL1Current_CheckedChanged);
            // 
            // chkMultiChan
            // 
            this.chkMultiChan.AutoSize = true;
            this.chkMultiChan.Location = new System.Drawing.Point(21, 196);
            this.chkMultiChan.Name = "chkMultiChan";
            this.chkMultiChan.Size = new System.Drawing.Size(47, 18);
            this.chkMultiChan.TabIndex = 27;
            this.chkMultiChan.Text = "Multi";
            this.chkMultiChan.UseVisualStyleBackColor = true;
            this.chkMultiChan.CheckedChanged += new System.EventHandler(this.chkMultiChan_CheckedChanged);
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(19, 138);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(66, 18);
            this.radioButton6.TabIndex = 22;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = "Residual";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new System.EventHandler(this.radioButton6_CheckedChanged);
            // 
            // labAvgRMS
            // 
            this.labAvgRMS.AutoSize = true;
            this.labAvgRMS.Location = new System.Drawing.Point(68, 160);
            this.labAvgRMS.Name = "labAvgRMS";
            this.labAvgRMS.Size = new System.Drawing.Size(27, 14);
            this.labAvgRMS.TabIndex = 21;
            this.labAvgRMS.Text = "Avg";
            // 
            // chKAvgRMS
            // 
            this.chKAvgRMS.AutoSize = true;
            this.chKAvgRMS.Checked = true;
            this.chKAvgRMS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chKAvgRMS.Location = new System.Drawing.Point(72, 176);
            this.chKAvgRMS.Name = "chKAvgRMS";
            this.chKAvgRMS.Size = new System.Drawing.Size(15, 14);
            this.chKAvgRMS.TabIndex = 20;
            this.chKAvgRMS.UseVisualStyleBackColor = true;
            this.chKAvgRMS.CheckedChanged += new System.EventHandler(this.chKAvgRMS_CheckedChanged);
            // 
            // labMaxRMS
            // 
            this.labMaxRMS.AutoSize = true;
            this.labMaxRMS.Location = new System.Drawing.Point(37, 160);
            this.labMaxRMS.Name = "labMaxRMS";
            this.labMaxRMS.Size = new System.Drawing.Size(27, 14);
            this.labMaxRMS.TabIndex = 19;
            this.labMaxRMS.Text = "Max";
            // 
            // chkMaxRMS
            // 
            this.chkMaxRMS.AutoSize = true;
            this.chkMaxRMS.Checked = true;
            this.chkMaxRMS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMaxRMS.Location = new System.Drawing.Point(42, 176);
            this.chkMaxRMS.Name = "chkMaxRMS";
            this.chkMaxRMS.Size = new System.Drawing.Size(15, 14);
            this.chkMaxRMS.TabIndex = 18;
            this.chkMaxRMS.UseVisualStyleBackColor = true;
            this.chkMaxRMS.CheckedChanged += new System.EventHandler(this.chkMaxRMS_CheckedChanged);
            // 
            // labMinRMS
            // 
            this.labMinRMS.AutoSize = true;
            this.labMinRMS.Location = new System.Drawing.Point(8, 160);
            this.labMinRMS.Name = "labMinRMS";
            this.labMinRMS.Size = new System.Drawing.Size(23, 14);
            this.labMinRMS.TabIndex = 17;
            this.labMinRMS.Text = "Min";
            // 
            // chkMinRMS
            // 
            this.chkMinRMS.AutoSize = true;
            this.chkMinRMS.Checked = true;
            this.chkMinRMS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMinRMS.Location = new System.Drawing.Point(12, 176);
            this.chkMinRMS.Name = "chkMinRMS";
            this.chkMinRMS.Size = new System.Drawing.Size(15, 14);
            this.chkMinRMS.TabIndex = 16;
            this.chkMinRMS.UseVisualStyleBackColor = true;
            this.chkMinRMS.CheckedChanged += new System.EventHandler(this.chkMinRMS_CheckedChanged);
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(19, 98);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(72, 18);
            this.radioButton5.TabIndex = 4;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "G Current";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(19, 78);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(71, 18);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = "N Current";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(19, 58);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(76, 18);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "L3 Current";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(19, 38);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(76, 18);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "L2 Current";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(19, 18);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(76, 18);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "L1 Current";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.c1Chart1.Location = new System.Drawing.Point(3, 80);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(560, 389);
            this.c1Chart1.TabIndex = 5;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_Paint);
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
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(610, 427);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.TabIndex = 10;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(686, 427);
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
            this.butZoomBack.Location = new System.Drawing.Point(594, 427);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.TabIndex = 20;
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.labMinLoHi);
            this.panel1.Controls.Add(this.labMaxLoHi);
            this.panel1.Controls.Add(this.labAvgLoHi);
            this.panel1.Controls.Add(this.labChannel);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Location = new System.Drawing.Point(16, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(572, 474);
            this.panel1.TabIndex = 54;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnotEdit.Location = new System.Drawing.Point(477, 16);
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
            // labMinLoHi
            // 
            this.labMinLoHi.AutoSize = true;
            this.labMinLoHi.Location = new System.Drawing.Point(5, 58);
            this.labMinLoHi.Name = "labMinLoHi";
            this.labMinLoHi.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labMinLoHi.Size = new System.Drawing.Size(57, 13);
            this.labMinLoHi.TabIndex = 15;
            this.labMinLoHi.Text = "Min Lo/Hi:";
            this.labMinLoHi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labMaxLoHi
            // 
            this.labMaxLoHi.AutoSize = true;
            this.labMaxLoHi.Location = new System.Drawing.Point(5, 24);
            this.labMaxLoHi.Name = "labMaxLoHi";
            this.labMaxLoHi.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labMaxLoHi.Size = new System.Drawing.Size(60, 13);
            this.labMaxLoHi.TabIndex = 12;
            this.labMaxLoHi.Text = "Max Lo/Hi:";
            this.labMaxLoHi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labAvgLoHi
            // 
            this.labAvgLoHi.AutoSize = true;
            this.labAvgLoHi.Location = new System.Drawing.Point(5, 41);
            this.labAvgLoHi.Name = "labAvgLoHi";
            this.labAvgLoHi.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labAvgLoHi.Size = new System.Drawing.Size(59, 13);
            this.labAvgLoHi.TabIndex = 11;
            this.labAvgLoHi.Text = "Avg Lo/Hi:";
            this.labAvgLoHi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labChannel
            // 
            this.labChannel.AutoSize = true;
            this.labChannel.Location = new System.Drawing.Point(269, 55);
            this.labChannel.Name = "labChannel";
            this.labChannel.Size = new System.Drawing.Size(46, 13);
            this.labChannel.TabIndex = 9;
            this.labChannel.Text = "Channel";
            // 
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Location = new System.Drawing.Point(265, 38);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(76, 13);
            this.labDate.TabIndex = 8;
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
            this.grpZoomSettings.Location = new System.Drawing.Point(284, 494);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 68);
            this.grpZoomSettings.TabIndex = 55;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Zoom Settings";
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(173, 40);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 6;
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
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(610, 517);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 56;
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
            this.butCapture.Location = new System.Drawing.Point(629, 483);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 53;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture1_SaveTypeChanged);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(609, 454);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(75, 23);
            this.butExport.TabIndex = 70;
            this.butExport.Text = "Export...";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // RMSCurrent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(866, 578);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.butResetZoom);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RMSCurrent";
            this.ShowInTaskbar = false;
            this.Text = "RMSCurrent";
            this.Activated += new System.EventHandler(this.RMSCurrent_Activated);
            this.Load += new System.EventHandler(this.RMSCurrent_Load);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.RMSCurrent_Scroll);
            this.SizeChanged += new System.EventHandler(this.RMSCurrent_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.RMSCurrent_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RMSCurrent_Paint);
            this.Resize += new System.EventHandler(this.RMSCurrent_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
