/*
 * Shows a site's harmonic logs as time charts, with drag and button zoom, RMS or percent display,
 * printing, picture capture and CSV export. Site files named Harmonics plus V1–V6 or I1–I3, in
 * text .log or binary .lgd form, are read one harmonic index at a time by ReadHarmLogASCII or
 * ReadHarmLogBinary, thinned by CompVal, and turned into series by AddChanToChart. Handlers that
 * change the data or the window call ReloadChart to rebuild series from listSelChans and then
 * FillChart to set axes and labels. The zoom window lives in m_ZoomStart/m_ZoomEnd, with a
 * back/forward history in ZoomList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;

using C1.C1Preview;
using C1.Win.C1Chart;

using ExcelLibrary.SpreadSheet;

using CalreRen;

namespace SiteAnalyzer
{
    /// <summary>
    /// Form holding one C1Chart in panel1 plus the controls that pick channels, days and zoom. When
    /// both kinds are shown, voltage series sit in chart group 0 and current series in group 1.
    /// With only one kind, that kind uses group 0 and the primary Y axis. DrawForm runs on every
    /// paint to lay the controls out.
    /// </summary>
    public class HarmonicLogs : System.Windows.Forms.Form
    {
        #region Variable Declarations

        // Form Definition data
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button butZoomForward;
        private System.Windows.Forms.Button butZoomBack;
        private System.Windows.Forms.Button butResetZoom;
        private PictureButton butCapture;
        private System.Windows.Forms.Label labDate;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Line colors for plotted series, chosen by each entry's position in listSelChans. butAdd
        /// caps the list at this array's length (15), so a position from FindString stays inside
        /// it.
        /// </summary>
        private Color[] SeriesColorTable = { Color.Red, Color.Black, Color.Blue, Color.DarkKhaki, Color.DarkMagenta,
                                                 Color.DarkOliveGreen, Color.DarkOrange, Color.DarkOrchid, Color.DarkRed,
                                                 Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue, Color.DarkTurquoise,
                                                 Color.GreenYellow, Color.DeepPink };
        #region Harmonics
        /// <summary>
        /// Channel labels as shown in cmbChan and used as prefixes of listSelChans entries.
        /// GetHarmChan maps positions 0–5 to voltage files V1–V6 and positions 6–8 to current files
        /// I1–I3, so the order must not change.
        /// </summary>
        private string[] ChanLabels = { "L1-G", "L2-G", "L3-G", "L1-L2", "L2-L3", "L3-L1", "I1", "I2", "I3" };
        /// <summary>
        /// Binary log names checked by CheckForMissingFiles; each is looked for with a .lgd
        /// extension in the site folder.
        /// </summary>
        private string[] FileList = { "HarmonicsI1", "HarmonicsI2", "HarmonicsI3",
                                          "HarmonicsV1", "HarmonicsV2", "HarmonicsV3",
                                          "HarmonicsV4", "HarmonicsV5", "HarmonicsV6" };
        /// <summary>
        /// Smallest index-1 reading a voltage record may have before its point is replaced by the
        /// float.MaxValue gap marker. Index 1 is also the divisor in percent mode.
        /// </summary>
        private const float VOLTS_MINFUND = 10f;
        /// <summary>
        /// Same threshold for current channels.
        /// </summary>
        private const float AMPS_MINFUND = 1f;
        /// <summary>
        /// Stays true until FillDateListBox finds at least one day. While it is set, both FillChart
        /// overloads return without drawing.
        /// </summary>
        private bool m_NoData = true;
        /// <summary>
        /// Full extent of the logs, filled from the V1 file by GetStartEnd. NewSite sets them
        /// inverted (start at MaxValue, end at MinValue), so no days are listed until a file is
        /// read.
        /// </summary>
        private DateTime StartDate, EndDate;
        /// <summary>
        /// Active zoom window. DateTime.MinValue in m_ZoomStart means no zoom: GetZoomStartEnd and
        /// ReloadChart then fall back to the day or Full Range picked in listBox1.
        /// </summary>
        private DateTime m_ZoomStart = DateTime.MinValue;
        /// <summary>
        /// Data time under the mouse when a drag zoom begins. It is set in c1Chart1_MouseDown and
        /// read in c1Chart1_MouseUp.
        /// </summary>
        private DateTime m_ZoomStartt = DateTime.MinValue;
        private DateTime m_ZoomEnd = DateTime.MaxValue;
        /// <summary>
        /// False shows each harmonic as a percent of the index-1 value; true shows the logged
        /// values as read. It also selects slot 0 (RMS) or slot 1 (percent) of the range arrays.
        /// </summary>
        private bool m_RMSMode = false;
        /// <summary>
        /// Number of floats per binary record after its time stamp. Harmonic indexes 0–31 can be
        /// read, which is why butAdd accepts at most 31.
        /// </summary>
        private const int NUM_HARMS = 32;
        #endregion
        #region Chart Zooming
        /// <summary>
        /// True while the left button is held after a valid MouseDown on the plot. It turns on the
        /// drag rectangle drawn in c1Chart1_PaintPlotArea.
        /// </summary>
        private bool m_ZoomActive;
        /// <summary>
        /// Pixel x of the drag anchor and of the current drag end, both clamped to the plot area.
        /// </summary>
        int m_ZoomStartX, m_ZoomEndX;
        #endregion
        #region Searching/Compression
        /// <summary>
        /// Overwritten by each reader call and by interval-change records inside a file. After
        /// ReloadChart it holds the last value seen in the last file read, and MouseUp divides by
        /// it to judge drag width.
        /// </summary>
        private int m_LogInterval = 0;	// Number of seconds between data readings
        /// <summary>
        /// Counts of voltage and current series in the chart being built. AddChanToChart increments
        /// them, and SetChartRange and FillChart use them to decide which axis each kind uses.
        /// </summary>
        private int m_VChans = 0, m_IChans = 0;
        #endregion
        /// <summary>
        /// Print options, read from and written back to the registry under the HarmonicLogs key.
        /// </summary>
        private PrintSetupReg m_PrintSetupReg;
        /// <summary>
        /// Off-screen chart used for the printed image. RenderReport replaces it for each report,
        /// and butPrint disposes it afterwards.
        /// </summary>
        private C1Chart m_PrintChart = new C1Chart();
        private Annotations m_c1Chart1Annot;
        #region Y-Axis Menu
        /// <summary>
        /// Saved range choices per mode. Index 0 is RMS (registry ids VRangeList and IRangeList)
        /// and index 1 is percent (VPercRangeList and IPercRangeList). The AxisRange arrays hold
        /// the current choice for each mode and are created in Import.
        /// </summary>
        YAxisRangeMenu.RangeList[] m_VRangeList = new YAxisRangeMenu.RangeList[2];
        YAxisRangeMenu.AxisRange[] m_VAxisRanges = new YAxisRangeMenu.AxisRange[2];
        YAxisRangeMenu.RangeList[] m_IRangeList = new YAxisRangeMenu.RangeList[2];
        YAxisRangeMenu.AxisRange[] m_IAxisRanges = new YAxisRangeMenu.AxisRange[2];
        /// <summary>
        /// Right-click Y-axis range menu. It calls FillChart back when a range is chosen.
        /// </summary>
        YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
        #endregion
        /// <summary>
        /// Position in ZoomList of the window now shown. ZoomList works as a back/forward history,
        /// and entry 0 is the unzoomed state (MinValue to MaxValue) set by NewSite or Reset Zoom.
        /// </summary>
        private int ZoomIdx = 0;
        private List<ZoomLoc> ZoomList = new List<ZoomLoc>();

        // File header data
        protected string m_EPAID;
        /// <summary>
        /// Header strings filled by ReadBinaryHeader from the first four 20-byte fields of a binary
        /// log; m_EPAID is the first of them.
        /// </summary>
        protected string m_SiteID;
        protected string m_EPAVersion;
        protected string m_Model;

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

        private System.Windows.Forms.TextBox AnnotEdit;

        private System.Windows.Forms.ToolTip toolTip1;

        private System.ComponentModel.IContainer components;

        private C1.Win.C1Chart.C1Chart c1Chart1;
        private ListBox listSelChans;
        private ComboBox cmbChan;
        private Label labChannel;
        private Label labHarmonic;
        private TextBox txtHarmIdx;
        private Button butAdd;
        private GroupBox grpAdd;
        private Button butDelete;
        private Label labChannels;
        private Label labDateList;
        private ListBox listBox1;
        private Button butRMSPerc;
        private GroupBox grpZoomSettings;
        private Button butSetAll;
        private Button butSetZoom;
        private Label labZoomEnd;
        private Label labZoomStart;
        private DateTimePicker dtZoomEnd;
        private DateTimePicker dtZoomStart;
        private Button butPrint;
        private Button butExport;
        /// <summary>
        /// Path of the last export target, loaded from and stored to the registry value
        /// HarmonicLogsExportFile.
        /// </summary>
        private string m_ExportFile="";
        #endregion

        #region Public Interface
        /// <summary>
        /// InitializeComponent must run first, since every later step uses the controls it creates.
        /// The Annotations helper and the Y-axis menu share contextMenuStrip1. The menu gets
        /// FillChart as its callback, so picking a range redraws the current window.
        /// </summary>
        public HarmonicLogs()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_PrintSetupReg = new PrintSetupReg("HarmonicLogs");
            m_PrintSetupReg.ReadRegVals();

            m_ExportFile = GetExportFPath();

            m_c1Chart1Annot = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetVertUnit("");

            m_YAxisRangeMenu.Init("HarmonicLogs", contextMenuStrip1, c1Chart1, new YAxisRangeMenu.FillChartFunc(FillChart));

            // The four range lists differ only by registry id. UpdateRangeLists fills them, at
            // Import and after a configuration load.
            m_VRangeList[0] = new YAxisRangeMenu.RangeList();
            m_VRangeList[1] = new YAxisRangeMenu.RangeList();
            m_VRangeList[0].regid = "VRangeList";
            m_VRangeList[1].regid = "VPercRangeList";

            m_IRangeList[0] = new YAxisRangeMenu.RangeList();
            m_IRangeList[1] = new YAxisRangeMenu.RangeList();
            m_IRangeList[0].regid = "IRangeList";
            m_IRangeList[1].regid = "IPercRangeList";

            // Axis fonts are set here for the screen chart; RenderChart repeats this for the print
            // chart.
            Font font = new System.Drawing.Font("Verdana", 8, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = font;
            c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Font = font;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY2.Font = font;
            c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;
        }
        /// <summary>
        /// Clears the chart and the date extent for a newly chosen site. A start date later than
        /// the end date marks that no extent is known yet. ZoomSet(0, MinValue, MaxValue) cuts the
        /// zoom history to its single unzoomed entry, which leaves the back, forward and reset
        /// buttons disabled.
        /// </summary>
        public void NewSite()
        {
            m_NoData = true;
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
            EndDate = DateTime.MinValue;
            StartDate = DateTime.MaxValue;
            m_ZoomStart = DateTime.MinValue;
            m_ZoomEnd = DateTime.MaxValue;
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
        }
        /// <summary>
        /// Reloads the saved Y-axis range lists after a configuration load.
        /// </summary>
        public void RefreshOnLoadConfig()
        {
            UpdateRangeLists();
        }
        /// <summary>
        /// Each call lets the menu fill the list keyed by that list's regid.
        /// </summary>
        private void UpdateRangeLists()
        {
            m_YAxisRangeMenu.GetRangeList(ref m_VRangeList[0]);
            m_YAxisRangeMenu.GetRangeList(ref m_VRangeList[1]);
            m_YAxisRangeMenu.GetRangeList(ref m_IRangeList[0]);
            m_YAxisRangeMenu.GetRangeList(ref m_IRangeList[1]);
        }
        /// <summary>
        /// Warns only when the binary set is partial. With all nine .lgd files, or none of them
        /// (for example a site logged as .log text), it returns true without a message. Example: if
        /// only HarmonicsV6.lgd is absent, cnt is 8, which is above 0 and not 9, so the error names
        /// that path and false is returned. When several are absent, the message names the last one
        /// found.
        /// </summary>
        public bool CheckForMissingFiles()
        {
            int cnt = 0;
            string dir = SitePanel.GetSitePath();
            string mstr = "";
            // Adds the separator once so file names are not joined onto the folder name.
            if (!dir.EndsWith("\\")) dir += "\\";
            for (int i = 0; i < FileList.Length; i++)
            {
                string fname1 = dir + FileList[i] + ".lgd";
                if (!File.Exists(fname1))
                {
                    mstr = fname1;
                    continue;
                }
                cnt++;
            }
            if (cnt > 0 && cnt != FileList.Length)
            {
                mstr = "Harmonics file is missing.\r\n" + mstr;
                Utils.MessageBoxShow(this, mstr, "Missing File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Prepares the form after a site's data is imported. It loads saved annotations, refreshes
        /// the range lists and gives both modes fresh AxisRange objects. It then pushes the RMS
        /// voltage and current ranges into menu slots 0 and 1. The missing-file check only shows
        /// its warning: its result is ignored and true is returned in every case.
        /// </summary>
        public bool Import()
        {
            m_c1Chart1Annot.Load(AnnotationFile.ChartID.HarmonicLogs);
            UpdateRangeLists();
            for (int i = 0; i < m_VAxisRanges.Length; i++)
            {
                m_VAxisRanges[i] = new YAxisRangeMenu.AxisRange();
                m_IAxisRanges[i] = new YAxisRangeMenu.AxisRange();
            }
            m_YAxisRangeMenu.SetValues(0, m_VAxisRanges[0], m_VRangeList[0]);
            m_YAxisRangeMenu.SetValues(1, m_IAxisRanges[0], m_IRangeList[0]);
            CheckForMissingFiles();
            return true;
        }
        /// <summary>
        /// Reports no data when neither the binary nor the text form of the V1 harmonic log exists;
        /// the other channels are not checked.
        /// </summary>
        public bool NoData()
        {
            string basepath = SitePanel.GetSitePath() + "\\" + "HarmonicsV1.";
            if (File.Exists(basepath + "lgd")) return false;
            if (File.Exists(basepath + "log")) return false;
            return true;
        }
        #endregion
        #region Binary File I/O
        /// <summary>
        /// Reads the four fixed 20-byte text fields at the start of a binary log into the header
        /// members and leaves the reader just past them. Returns -1 if any field comes back short
        /// or an IOException occurs, otherwise 0.
        /// </summary>
        private int ReadBinaryHeader(BinaryReader br)
        {
            try
            {
                // BinaryReader.ReadBytes returns fewer bytes at end of stream instead of throwing,
                // so the length tests are what detect a truncated header.
                byte[] chr20 = new byte[20];
                chr20 = br.ReadBytes(20);
                if (chr20.Length < 20) return -1;
                m_EPAID = Utils.ByteArrayToString(chr20);
                chr20 = br.ReadBytes(20);
                if (chr20.Length < 20) return -1;
                m_SiteID = Utils.ByteArrayToString(chr20);
                chr20 = br.ReadBytes(20);
                if (chr20.Length < 20) return -1;
                m_EPAVersion = Utils.ByteArrayToString(chr20);
                chr20 = br.ReadBytes(20);
                if (chr20.Length < 20) return -1;
                m_Model = Utils.ByteArrayToString(chr20);
            }
            catch (IOException exp1)
            {
                Console.WriteLine(exp1);
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Opens the binary log, reads past its header and lets RMSVolts.GetLogIntervalBinary read
        /// the interval. Returns -1 with a message box when the file cannot be opened or its header
        /// is short.
        /// </summary>
        private int GetLogIntervalBinary(string fname)
        {
            Stream s = null;
            BinaryReader br = null;
            try
            {
                s = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (s == null) return -1;
                br = new BinaryReader(s);
            }
            catch (Exception exp1)
            {
                Console.WriteLine(exp1);
                if (br != null) br.Close();
                if (s != null) s.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + exp1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            // The RMSVolts helper below receives a reader already positioned after the four header
            // fields.
            if (ReadBinaryHeader(br) < 0)
            {
                br.Dispose();
                s.Dispose();
                MessageBox.Show("Error reading file: " + fname);
                return -1;
            }
            int interval = RMSVolts.GetLogIntervalBinary(br, 132);
            br.Close();
            s.Close();
            return interval;
        }
        /// <summary>
        /// Text counterpart of GetLogIntervalBinary. On an IOException it shows the message and
        /// returns 0, the initial value.
        /// </summary>
        private int GetLogIntervalASCII(string fname)
        {
            int interval = 0;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fname);
                interval = RMSVolts.GetLogIntervalASCII(sr);
            }
            catch (System.IO.IOException IOe)
            {
                Console.WriteLine(IOe);
                MessageBox.Show("File I/O Exception: " + IOe.Message);
            }
            finally 
            {
                if (sr != null) 
                {
                    sr.Close();
                    sr.Dispose();
                }
            } 
            return interval;
        }
        /// <summary>
        /// Fills StartDate and EndDate from a binary log through RMSVolts.GetStartEndBinary, after
        /// reading past the header. Returns false if the file cannot be opened or its header is
        /// short.
        /// </summary>
        private bool GetStartEndBinary(string fname)
        {
            Stream s = null;
            BinaryReader br = null;
            try
            {
                s = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (s == null) return false;
                br = new BinaryReader(s);
            }
            catch (Exception exp1)
            {
                Console.WriteLine(exp1);
                if (br != null) br.Close();
                if (s != null) s.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + exp1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (ReadBinaryHeader(br) < 0)
            {
                br.Dispose();
                s.Dispose();
                MessageBox.Show("Error reading file: " + fname);
                return false;
            }
            bool status = RMSVolts.GetStartEndBinary(br, 132, ref StartDate, ref EndDate);
            br.Close();
            s.Close();
            return status;
        }
        /// <summary>
        /// Text form of GetStartEndBinary. The return inside try still runs the finally block, so
        /// the reader is closed on success and after an IOException. False comes back only from the
        /// IOException path.
        /// </summary>
        private bool GetStartEndASCII(string fname)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fname);
                return RMSVolts.GetStartEndASCII(sr, ref StartDate, ref EndDate);
            }
            catch (System.IO.IOException IOe)
            {
                Console.WriteLine(IOe);
                MessageBox.Show("File I/O Exception: " + IOe.Message);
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
        /// Prefers the text .log file and falls back to the binary .lgd file for the given channel
        /// suffix. Returns false if neither exists, leaving StartDate and EndDate unchanged.
        /// </summary>
        private bool GetStartEnd(string chan)
        {
            string fname = SitePanel.GetSitePath() + "\\" + "Harmonics" + chan + ".log";
            if (File.Exists(fname)) return GetStartEndASCII(fname);
            fname = SitePanel.GetSitePath() + "\\" + "Harmonics" + chan + ".lgd";
            if (File.Exists(fname)) return GetStartEndBinary(fname);
            return false;
        }
        #endregion
        #region Harmonic Log Functions
        // Fill in the date list for chart
        public void FillDateListBox()
        {
            // After a first "Full Range" entry, lists each calendar day from the day of StartDate
            // through EndDate. Example: StartDate 3/1 14:00 and EndDate 3/3 09:00 list 3/1, 3/2
            // and 3/3. When StartDate is after EndDate, as NewSite leaves them, no days are added
            // and m_NoData is not cleared.
            GetStartEnd("V1");			// Find the start and end date for zoom
            listBox1.Items.Clear();		// Clear the current list box
            listBox1.Items.Add("Full Range");
            for (DateTime dt = StartDate.Date; dt <= EndDate; dt = dt.AddDays(1f))
            {
                // Cleared only when at least one day exists, which is what lets FillChart draw.
                m_NoData = false;
                listBox1.Items.Add(dt.Date);// Load the list box with the list of days this data is for
            }
        }
        // Compress and normalize values
        private void CompVal(float val, DateTime dtval, ref DateTime cmpdt, int cmpsecs, ref List<DateTime> datevals,
                             ref List<float> harmvals, ref float harmmin, ref float harmmax,
                             ref DateTime dtharmmin, ref DateTime dtharmmax)
        {
            // Min/max thinning used when compress is on. Values are gathered into buckets of
            // cmpsecs seconds, and each bucket is written as two points, its minimum and its
            // maximum, earlier one first, so peaks survive the reduction. A gap value
            // (float.MaxValue) flushes the open bucket and is then written itself, so the plotted
            // line breaks there. After each write the bucket restarts at dtval plus cmpsecs, with
            // min and max reset.
            bool blcmp = false;

            // Example: with cmpsecs 108, take 4 at 10:00:00, 7 at 10:01:00 and 5 at 10:02:00 while
            // cmpdt is 10:01:48. When the third value arrives, (10:00:00, 4) and (10:01:00, 7) are
            // written, and the next bucket ends at 10:03:48.
            if (val == float.MaxValue)
            {
                // Data gap
                if (harmmin != float.MaxValue)
                { // Add previous val
                    // Orders the pair by time so the series X values keep rising. When both times
                    // are equal, the max is written first.
                    if (dtharmmin < dtharmmax)
                    {
                        datevals.Add(dtharmmin);
                        harmvals.Add(harmmin);
                        datevals.Add(dtharmmax);
                        harmvals.Add(harmmax);
                    }
                    else
                    {
                        datevals.Add(dtharmmax);
                        harmvals.Add(harmmax);
                        datevals.Add(dtharmmin);
                        harmvals.Add(harmmin);
                    }
                }
                datevals.Add(dtval);
                harmvals.Add(val);
                blcmp = true;
            }
            else
            {
                // Track Min/max values
                if (val < harmmin)
                {
                    harmmin = val;
                    dtharmmin = dtval;
                }
                if (val > harmmax)
                {
                    harmmax = val;
                    dtharmmax = dtval;
                }
                // Add in data on compression boundary
                if (dtval.CompareTo(cmpdt) >= 0)
                { // Compression time period reached so store next block of data
                    if (dtharmmin < dtharmmax)
                    {
                        datevals.Add(dtharmmin);
                        harmvals.Add(harmmin);
                        datevals.Add(dtharmmax);
                        harmvals.Add(harmmax);
                    }
                    else
                    {
                        datevals.Add(dtharmmax);
                        harmvals.Add(harmmax);
                        datevals.Add(dtharmmin);
                        harmvals.Add(harmmin);
                    }
                    blcmp = true;
                }
            }
            if (blcmp)
            {
                cmpdt = dtval.AddSeconds(cmpsecs);
                harmmin = float.MaxValue;
                // The next value sets both min and max again, because any value is below
                // float.MaxValue and above float.MinValue.
                dtharmmin = DateTime.MaxValue;
                harmmax = float.MinValue;
                dtharmmax = DateTime.MaxValue;
            }
        }
        /******************************************************************************/
        /* ReadHarmLog Functions to read a single harmonic from a single channel      */
        /******************************************************************************/
        #region ReadHarmLog
        #region Binary
        private int ReadHarmLogBinary(string fpath, int harmidx, bool rmsflag, float minfund,
                                      DateTime dtStart, DateTime dtEnd, bool compress, ref List<DateTime> dtlist, ref List<float> harmlist)
        {
            // Return 0 = OK, -1 = Unable to open file, -2 = Error reading file

            // Check to see if file exists
            if (!File.Exists(fpath)) return -1;

            // Reads one harmonic index of one channel from a binary log between dtStart and dtEnd.
            // A record holds a uint time and then NUM_HARMS floats. A time of uint.MaxValue
            // instead starts an interval-change block: an int holding the new interval, then 124
            // bytes that are skipped. dt walks forward one interval at a time as the expected slot
            // time, while dtLast holds the time of the next unread record. A slot with no record
            // yields one float.MaxValue gap point.
            m_LogInterval = GetLogIntervalBinary(fpath);

            Stream s = null;
            BinaryReader br = null;
            try
            {
                s = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (s == null) return -1;
                br = new BinaryReader(s);
            }
            catch (Exception exp1)
            {
                Console.WriteLine(exp1);
                if (br != null) br.Close();
                if (s != null) s.Close();
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exp1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            // The header is read here by SitePrep.FileHeader, so this class's own header fields
            // are not updated by this method.
            SitePrep.FileHeader FHeader = new SitePrep.FileHeader();
            if (FHeader.ReadBinaryHeader(br) < 0)
            {
                br.Dispose();
                s.Dispose();
                MessageBox.Show("Error reading file: " + fpath);
                return -2;                       // file to small: error
            }

            // The ref lists are replaced, not appended to, so whatever the caller passed in is
            // dropped.
            dtlist = new List<DateTime>();
            harmlist = new List<float>();

            // Read first RecTime
            uint recTime = 0;
            DateTime dt, dtLast;
            bool eof = false;
            try
            {
                recTime = br.ReadUInt32();
                // Interval-change blocks may come before the first record; each replaces
                // m_LogInterval before the first time stamp is taken.
                while (recTime == uint.MaxValue)
                {
                    m_LogInterval = br.ReadInt32();
                    br.ReadBytes(124);
                    recTime = br.ReadUInt32();
                }
                // The stored seconds value plus MainForm.m_TimeOffsetSecs is converted by
                // Utils.Time_T2DateTime. The slot cursor dt starts on the first record's time.
                dtLast = Utils.Time_T2DateTime(recTime + (uint)MainForm.m_TimeOffsetSecs);
                dt = dtLast;
            }
            catch (EndOfStreamException)
            {
                // A file with no records leaves eof set, so the loop is skipped and only the final
                // compress flush runs.
                eof = true;
                dt = new DateTime();
                dtLast = new DateTime();
            }

            bool gap = false;
            float prev = 0;
            TimeSpan ts = new TimeSpan(0);       // Number of seconds between first and last data point
            ts = dtEnd.Subtract(dtStart);
            // The bucket width for CompVal is the window length divided by 800, with a minimum of
            // one second. The cast applies before the division. A one-day window gives 86400 / 800
            // = 108 seconds, about 800 buckets of two points each. A 10-minute window gives 600 /
            // 800 = 0, which is raised to 1.
            int cmpsecs = (int)ts.TotalSeconds / 800;
            if (cmpsecs < 1) cmpsecs = 1;

            float harmmin = float.MaxValue;      // Minimum harmonic for compression
            DateTime dtharmmin = DateTime.MaxValue;  // Datetime of minimum harmonic computation
            float harmmax = float.MinValue;      // Maximum harmonic for compression
            DateTime dtharmmax = DateTime.MaxValue;  // Datetime of maximum harmonic computation
            // The first bucket boundary is measured from dtStart, not from the first record.
            DateTime dtCompare = dtStart.AddSeconds(cmpsecs);
            DateTime dtCmpSave = dt;
            while (!eof)
            {
                dtCmpSave = dt;
                float val = float.MaxValue;
                // ts is how far the next record lies ahead of the expected slot time. When it is
                // below one interval, that record fills this slot.
                ts = dtLast.Subtract(dt);
                // Check to see if this record's time matches the time we are looking for
                if (ts.TotalSeconds < m_LogInterval)
                {
                    try
                    {
                        float hopt;
                        for (int i = 0; i < NUM_HARMS; i++)
                        {
                            // All NUM_HARMS floats are read even after the wanted one, so the
                            // reader stays aligned on the next record's time stamp.
                            hopt = br.ReadSingle();
                            // Index 1 is kept as the reference. It is compared against minfund and
                            // divides the value in percent mode, matching the "% of Fundamental"
                            // axis titles.
                            if (i == 1) prev = hopt;
                            if (i == harmidx)
                            {
                                val = hopt;
                            }
                        }
                        gap = false;
                        recTime = br.ReadUInt32();
                        while (recTime == uint.MaxValue)
                        {
                            m_LogInterval = br.ReadInt32();
                            br.ReadBytes(124);
                            recTime = br.ReadUInt32();
                        }
                        dtLast = Utils.Time_T2DateTime(recTime + (uint)MainForm.m_TimeOffsetSecs);
                    }
                    catch (EndOfStreamException)
                    {
                        // Running out of data inside a record or its following time ends the loop.
                        // Whatever value was read for this slot is still handled below first.
                        eof = true;
                    }
                }
                // Only the first slot of a run of empty slots reaches the output, because gap is
                // set after it. Example with a 60 s interval and records at 10:00 and 10:05: this
                // gives a value at 10:00, one gap point at 10:01, nothing for 10:02–10:04, and a
                // value at 10:05.
                if (!gap || val != float.MaxValue)
                {
                    // Slots outside the requested window are dropped here, but the file is still
                    // read from its start to reach them.
                    if (dt >= dtStart && dt <= dtEnd)
                    {
                        // prev comes from the last record read, so in a gap slot it still holds
                        // the earlier record's value. Example in percent mode: an index-1 reading
                        // of 120 and a harmonic of 3.6 give 3.6 / 120 × 100 = 3 percent. A voltage
                        // index-1 reading of 8 is under VOLTS_MINFUND and gives a gap point
                        // instead.
                        if (prev < minfund) val = float.MaxValue;
                        else if (!rmsflag && val != float.MaxValue)
                        {
                            val = (val / prev) * 100;
                        }
                        if (compress)
                        {
                            CompVal(val, dtCmpSave, ref dtCompare, cmpsecs, ref dtlist, ref harmlist,
                                    ref harmmin, ref harmmax, ref dtharmmin, ref dtharmmax);
                        }
                        else
                        {
                            dtlist.Add(dtCmpSave);
                            harmlist.Add(val);
                        }
                    }
                }
                gap = (val == float.MaxValue);
                // ts still holds the offset measured before reading. dt advances only when that
                // record was not behind the slot; a record earlier than the slot time is consumed
                // without moving the slot.
                if (ts.TotalSeconds >= 0) 
                {
                    dt = dt.AddSeconds(m_LogInterval);            // Advance ahead one log interval for next loop
                }
                // If the slot cursor has run more than one interval past the next record, it jumps
                // back to that record's time so the slots line up with the data again.
                ts = dt.Subtract(dtLast);
                if (ts.TotalSeconds > m_LogInterval)
                {
                    dt = dtLast;
                }
            }
            // add last averaging data
            if (compress)
            {
                // A final gap value flushes the last open bucket and adds a trailing gap point.
                CompVal(float.MaxValue, dtCmpSave, ref dtCompare, cmpsecs, ref dtlist, ref harmlist,
                        ref harmmin, ref harmmax, ref dtharmmin, ref dtharmmax);
            }
            br.Close();
            s.Close();
            return 0;
        }
        #endregion
        #region ASCII
        /// <summary>
        /// Text counterpart of ReadHarmLogBinary, with the same slot walk, gap and compression
        /// rules. Lines are trimmed and blank lines skipped. A line starting with a comma is a
        /// comment, except ",,LogInterval:n", which sets the interval. Any other line holds a
        /// date/time, a tab, then tab-separated values from index 0. When a record fills the slot,
        /// the point time is the record's own time, not the slot time. Only IOException is caught,
        /// so a FormatException from a malformed line passes out of this method.
        /// </summary>
        private int ReadHarmLogASCII(string fname, int harmidx, bool rmsflag, float minfund,
                                     DateTime dtStart, DateTime dtEnd, bool compress, ref List<DateTime> dtlist, ref List<float> harmlist)
        {
            // Return 0 = OK, -1 = Unable to open file, -2 = Error reading file

            // Check to see if file exists
            if (!File.Exists(fname)) return -1;

            m_LogInterval = GetLogIntervalASCII(fname);

            StreamReader sr = null;
            string s;
            try
            {
                sr = new StreamReader(fname);
                // This first loop only finds the first data line and its time; interval lines
                // before it can set the interval.
                s = sr.ReadLine();
                if (s != null) s = s.Trim();
                DateTime dt = DateTime.MinValue;
                while (s != null)
                {
                    s = s.Trim();
                    if (s != "")
                    {
                        if (s[0] == ',')
                        { // Comment
                            if (s.StartsWith(",,LogInterval:"))
                            {
                                m_LogInterval = Convert.ToInt32(s.Substring(s.IndexOf(':') + 1));
                            }
                        }
                        else
                        {
                            // j > 0 requires text before the tab, so a line starting with a tab is
                            // not treated as data.
                            int j = s.IndexOf('\t');
                            if (j > 0)
                            {
                                dt = Convert.ToDateTime(s.Substring(0, j));
                                break;
                            }
                        }
                    }
                    s = sr.ReadLine();
                }

                TimeSpan ts = new TimeSpan(0);       // Number of seconds between first and last data point
                ts = dtEnd.Subtract(dtStart);
                int cmpsecs = (int)ts.TotalSeconds / 800;
                if (cmpsecs < 1) cmpsecs = 1;

                float harmmin = float.MaxValue;      // Minimum harmonic for compression
                DateTime dtharmmin = DateTime.MaxValue;  // Datetime of minimum harmonic computation
                float harmmax = float.MinValue;      // Maximum harmonic for compression
                DateTime dtharmmax = DateTime.MaxValue;  // Datetime of maximum harmonic computation
                DateTime dtCompare = dtStart.AddSeconds(cmpsecs);
                dtlist = new List<DateTime>();
                harmlist = new List<float>();

                // s holds the current data line that has not yet been consumed. It is replaced
                // only after its record fills a slot, so during a gap the same line is compared
                // again as dt advances.
                bool eof = (s == null);
                bool gap = false;
                float prev = 0;
                DateTime dtCmpSave = dt;
                while (!eof)
                {
                    dtCmpSave = dt;
                    float val = float.MaxValue;
                    int i = 0;
                    int j = s.IndexOf('\t');
                    // The time field is everything before the first tab (i is 0 here).
                    DateTime dtLast = Convert.ToDateTime(s.Substring(i, j));
                    ts = dtLast.Subtract(dt);
                    if (ts.TotalSeconds < m_LogInterval)
                    {
                        dtCmpSave = dtLast;
                        float temp = 0;
                        // Fields after the time are parsed in order, and the loop stops at
                        // harmidx. Index 1 is therefore parsed only when harmidx is above 1, which
                        // the index range in butAdd gives.
                        for (int k = 0; k < NUM_HARMS; k++)
                        {
                            i = j + 1;
                            j = s.IndexOf('\t', i);
                            // The last field has no trailing tab, so the line end is used as its
                            // end.
                            if (j < 0) j = s.Length;
                            temp = Convert.ToSingle(s.Substring(i, (j - i)));
                            if (k == 1) prev = temp;
                            if (k == harmidx)
                            {
                                val = temp;
                                break;
                            }
                        }
                        gap = false;
                        // Reads ahead to the next data line, applying any interval lines met on
                        // the way. s becomes null at end of file, which ends the loop after this
                        // slot is handled.
                        while (true)
                        {
                            s = sr.ReadLine();
                            if (s == null) break;
                            s = s.Trim();
                            if (s != "")
                            {
                                if (s[0] == ',')
                                { // Comment
                                    if (s.StartsWith(",,LogInterval:"))
                                    {
                                        m_LogInterval = Convert.ToInt32(s.Substring(s.IndexOf(':') + 1));
                                    }
                                }
                                else
                                {
                                    int k = s.IndexOf('\t');
                                    if (k > 0) break;
                                }
                            }
                        }
                    }
                    if (!gap || val != float.MaxValue)
                    {
                        if (dt >= dtStart && dt <= dtEnd)
                        {
                            // Same fundamental threshold and percent scaling as the binary reader.
                            if (prev < minfund) val = float.MaxValue;
                            else if (!rmsflag && val != float.MaxValue) val = (val / prev) * 100;
                            if (compress)
                            {
                                CompVal(val, dtCmpSave, ref dtCompare, cmpsecs, ref dtlist, ref harmlist,
                                        ref harmmin, ref harmmax, ref dtharmmin, ref dtharmmax);
                            }
                            else
                            {
                                dtlist.Add(dtCmpSave);
                                harmlist.Add(val);
                            }
                        }
                    }
                    gap = (val == float.MaxValue);
                    // Slot advance and resync work the same way as in the binary reader.
                    if (ts.TotalSeconds >= 0) dt = dt.AddSeconds(m_LogInterval);            // Advance ahead one log interval for next loop
                    ts = dt.Subtract(dtLast);
                    if (ts.TotalSeconds > m_LogInterval) dt = dtLast;
                    if (s == null) eof = true;
                }
                // add last averaging data
                if (compress)
                {
                    // Final flush of the last bucket, plus a trailing gap point.
                    CompVal(float.MaxValue, dtCmpSave, ref dtCompare, cmpsecs, ref dtlist, ref harmlist,
                            ref harmmin, ref harmmax, ref dtharmmin, ref dtharmmax);
                }
            }
            catch (System.IO.IOException IOe)
            {
                Console.WriteLine(IOe);
                MessageBox.Show("File I/O Exception: " + IOe.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            return 0;
        }
        #endregion
        #endregion
        /// <summary>
        /// Gives the window to draw. If a zoom is set, that zoom is used. Otherwise "Full Range"
        /// gives the whole log extent, and a day picked in listBox1 gives midnight to the next
        /// midnight. Only m_ZoomStart is tested, so a zoom is recognised by its start alone.
        /// </summary>
        public void GetZoomStartEnd(ref DateTime dtStart, ref DateTime dtEnd)
        {
            dtStart = m_ZoomStart;
            dtEnd = m_ZoomEnd;
            if (dtStart == DateTime.MinValue)
            { // No starting date defined so set it to the currently selected date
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
        #endregion
        #region Chart Drawing
        // Set up chart as valid chart scale factors and limits
        private void SetChartRange(C1.Win.C1Chart.C1Chart ch, DateTime dtStart, DateTime dtEnd)
        {
            // Picks the AxisRange for the current mode (0 RMS, 1 percent) and sets each axis from
            // the min and max of its chart group over the window. A fixed range is used when
            // YAxisRangeMenu.GetRangeValues accepts it; otherwise the axis falls back to auto.
            int tabidx = 0;
            if (!m_RMSMode)
                tabidx = 1;
            // Get max and min values along with the associated date and time
            if (m_VChans > 0)
            {
                float chmin = 0, chmax = 0;
                GetMinMax(ch, dtStart, dtEnd, ref chmin, ref chmax, 0);
                bool auto = false;
                YAxisRangeMenu.AxisRange ar = m_VAxisRanges[tabidx];
                if (!ar.auto)
                {
                    float dmin = float.MaxValue;
                    float dmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(ar, chmin, chmax, ref dmin, ref dmax))
                    {
                        ch.ChartArea.AxisY.SetMinMax(dmin, dmax);
                    }
                    else
                    {
                        auto = true;
                    }
                }
                // Auto range pads 10 percent of the span above and below, never going below zero.
                // Example: data from 2 to 12 gives 1 to 13. Data from 0.5 to 10.5 gives a low of
                // -0.5, clamped to 0, so the axis runs from 0 to 11.5. With no plottable points
                // GetMinMax reports 0 and 1, giving 0 to 1.1.
                if (ar.auto || auto)
                {
                    float diff = chmax - chmin;
                    float hgt = chmax + diff * 0.1F;
                    float low = chmin - diff * 0.1F;
                    if (low < 0.0F) low = 0.0F; // Don't go negative
                    ch.ChartArea.AxisY.SetMinMax(low, hgt);
                }
            }
            if (m_IChans > 0)
            {
                float chmin = 0, chmax = 0;
                int ax = 0;
                // Currents are in group 1 when voltages are shown, otherwise in group 0, as placed
                // by AddChanToChart.
                if (m_VChans > 0)
                    ax = 1;
                GetMinMax(ch, dtStart, dtEnd, ref chmin, ref chmax, ax);
                bool auto = false;
                YAxisRangeMenu.AxisRange ar = m_IAxisRanges[tabidx];
                if (!ar.auto)
                {
                    float dmin = float.MaxValue;
                    float dmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(ar, chmin, chmax, ref dmin, ref dmax))
                    {
                        if (m_VChans > 0)
                            ch.ChartArea.AxisY2.SetMinMax(dmin, dmax);
                        else
                            ch.ChartArea.AxisY.SetMinMax(dmin, dmax);
                    }
                    else
                    {
                        auto = true;
                    }
                }
                if (ar.auto || auto)
                {
                    float diff = chmax - chmin;
                    float hgt = chmax + diff * 0.1F;
                    float low = chmin - diff * 0.1F;
                    if (low < 0.0F) low = 0.0F; // Don't go negative
                    if (m_VChans > 0)
                        ch.ChartArea.AxisY2.SetMinMax(low, hgt);
                    else
                        ch.ChartArea.AxisY.SetMinMax(low, hgt);
                }
            }
        }
        /// <summary>
        /// Redraws the screen chart for the current window without rereading files; the series come
        /// from an earlier ReloadChart. It then updates the date label, the zoom pickers and the
        /// layout. When m_NoData is set it only blanks the date label.
        /// </summary>
        private void FillChart()
        {
            if (m_NoData)
            {
                labDate.Text = "";
                return;
            }
            Cursor ox = Cursor;
            Cursor = Cursors.WaitCursor;
            DateTime dtStart = new DateTime();
            DateTime dtEnd = new DateTime();
            GetZoomStartEnd(ref dtStart, ref dtEnd);
            FillChart(c1Chart1, dtStart, dtEnd);
            // The label and pickers show the resolved window, so with no zoom they display the
            // full extent or the selected day rather than MinValue/MaxValue.
            labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
            dtZoomStart.Value = dtStart;
            dtZoomEnd.Value = dtEnd;

            m_c1Chart1Annot.ClearLastToolTip();

            Cursor = ox;
            DrawForm();
        }
        /// <summary>
        /// Sets axes, titles and Y-axis menu state on a chart whose series are already loaded, then
        /// sets ranges and redraws. It serves both the screen chart and the print chart.
        /// </summary>
        private void FillChart(C1Chart ch, DateTime dtStart, DateTime dtEnd)
        {
            if (m_NoData) return;
            TimeSpan ts = new TimeSpan(0);
            // One second is taken off the end, so an exact midnight-to-midnight day counts as
            // 86399 s, under a day, and gets hour and minute labels. Spans under five minutes add
            // seconds; spans of a day or more show only month and day.
            DateTime dt = dtEnd.AddSeconds(-1.0);
            ts = dtStart.Subtract(dt);

            ch.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.DateManual;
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
            ch.ChartArea.AxisX.AutoMajor = true;
            ch.ChartArea.AxisX.AutoMinor = false;
            ch.ChartArea.AxisX.UnitMinor = 0;
            ch.ChartArea.AxisX.Min = dtStart.ToOADate();
            ch.ChartArea.AxisX.Min = dtStart.ToOADate();
            ch.ChartArea.AxisX.Max = dtEnd.ToOADate();	// ChartArea Max X Value
            // Axis titles follow the group layout. With both kinds, voltages use the primary axis
            // and currents use Y2; otherwise the kind shown takes the primary axis.
            if (m_RMSMode)
            {
                if (m_VChans > 0)
                {
                    ch.ChartArea.AxisY.Text = "RMS Volts";
                    ch.ChartArea.AxisY2.Text = "RMS Amps";
                }
                else
                    ch.ChartArea.AxisY.Text = "RMS Amps";
            }
            else
            {
                if (m_VChans > 0)
                {
                    ch.ChartArea.AxisY.Text = "Volts % of Fundamental";
                    ch.ChartArea.AxisY2.Text = "Amps % of Fundamental";
                }
                else
                {
                    ch.ChartArea.AxisY.Text = "Amps % of Fundamental";
                }
            }
            int ax = 0;
            if (!m_RMSMode)
                ax = 1;
            // Y2 is reported active to the range menu only when both kinds are plotted. Slot 0 is
            // given the ranges of whichever kind uses the primary axis.
            m_YAxisRangeMenu.SetY2Active(false);
            if (m_VChans > 0)
            {
                m_YAxisRangeMenu.SetValues(0, m_VAxisRanges[ax], m_VRangeList[ax]);
            }
            if (m_IChans > 0)
            {
                if (m_VChans > 0)
                {
                    m_YAxisRangeMenu.SetY2Active(true);
                    m_YAxisRangeMenu.SetValues(1, m_IAxisRanges[ax], m_IRangeList[ax]);
                }
                else
                {
                    m_YAxisRangeMenu.SetValues(0, m_IAxisRanges[ax], m_IRangeList[ax]);
                }
            }

            SetChartRange(ch, dtStart, dtEnd);		// Set up chart as valid chart scale factors and limits
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
            Utils.MyRedraw(ch);
        }
        // Forms handling
        public void FillForm()
        {
            // Fills the form for a site: the date list with its first entry selected, then the
            // channel choices. Line-to-line voltage entries are offered only when a HarmonicsV4
            // file exists in either form. Setting SelectedIndex raises
            // listBox1_SelectedIndexChanged when the selection changes, and that handler reloads
            // the chart.
            FillDateListBox();
            if (listBox1.Items.Count > 0) listBox1.SelectedIndex = 0;
            cmbChan.Items.Clear();
            cmbChan.Items.Add(ChanLabels[0]);
            cmbChan.Items.Add(ChanLabels[1]);
            cmbChan.Items.Add(ChanLabels[2]);
            string basepath = SitePanel.GetSitePath() + "\\HarmonicsV4.";
            if (File.Exists(basepath + "lgd") || File.Exists(basepath + "log"))
            {
                cmbChan.Items.Add(ChanLabels[3]);
                cmbChan.Items.Add(ChanLabels[4]);
                cmbChan.Items.Add(ChanLabels[5]);
            }
            cmbChan.Items.Add(ChanLabels[6]);
            cmbChan.Items.Add(ChanLabels[7]);
            cmbChan.Items.Add(ChanLabels[8]);
            cmbChan.SelectedIndex = 0;
        }
        // Lay out the controls on the form
        private void DrawForm()
        {
            // Lays out panel1, the chart inside it and the right-hand column of controls. In
            // full-size mode the panel fills the client area, less the zoom group below and the
            // zoom button row's width, but is never smaller than the control column needs.
            // Otherwise ChartSizeDialog.InchToPixels sets the size from the saved inch size, and
            // no minimum is applied.
            Rectangle rcDisplay = this.DisplayRectangle;
            Rectangle rcClient = this.ClientRectangle;
            int panelHgt = rcClient.Height - grpZoomSettings.Height - 24;
            int panelWid = rcClient.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36;
            if (!MainForm.m_ChartSizeFull)
            {
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref panelWid, ref panelHgt);
            }
            int minHgt = grpAdd.Height + 8 + labDate.Height + 2 + listBox1.Height + 8 + butResetZoom.Height + 8 + butRMSPerc.Height + 8 + butCapture.Height;
            int minWid = grpZoomSettings.Width;
            if (MainForm.m_ChartSizeFull)
            {
                if (panelHgt < minHgt) panelHgt = minHgt;
                if (panelWid < minWid) panelWid = minWid;
            }
            panel1.Location = new Point(rcDisplay.X + 12, rcDisplay.Top + 8);
            panel1.Size = new Size(panelWid, panelHgt);
            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);

            c1Chart1.BeginUpdate();
            c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);
            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new Point(0, 0);
            // The chart area leaves room below it for the legend, which is centred under it.
            c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2,
                                                 c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);
            c1Chart1.EndUpdate();

            grpAdd.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
            labDateList.Location = new Point(grpAdd.Location.X, grpAdd.Location.Y + grpAdd.Height + 8);
            listBox1.Location = new Point(labDateList.Location.X, labDateList.Location.Y + labDateList.Height + 2);
            butZoomBack.Location = new Point(listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
            butRMSPerc.Location = new Point(butResetZoom.Location.X, butZoomBack.Location.Y + butZoomBack.Height + 8);
            if (m_RMSMode)
                butRMSPerc.Text = "Percent";
            else
                butRMSPerc.Text = "RMS";
            butExport.Location = new Point(butRMSPerc.Location.X, butRMSPerc.Location.Y + butRMSPerc.Height + 8);
            butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2,
                                            butExport.Location.Y + butExport.Height + 8);
            // Print is shown only when MainForm.m_InHouse is set, and is then placed below the
            // capture button.
            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
            {
                butPrint.Location = new Point(butRMSPerc.Location.X, butCapture.Location.Y + butCapture.Height + 8);
            }
            int grpWid = grpZoomSettings.Width;
            grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - grpWid) / 2, panel1.Location.Y + panel1.Height + 8);
        }
        // Handle zooming
        private void RefreshZoomButtons()
        {
            // Back needs an earlier history entry, forward needs a later one, and reset needs
            // anything beyond the unzoomed entry 0.
            butZoomForward.Enabled = (ZoomIdx < (ZoomList.Count - 1));
            butResetZoom.Enabled = (ZoomList.Count > 1);
            butZoomBack.Enabled = (ZoomIdx > 0);
        }
        /// <summary>
        /// Records a window at history position idx and makes it current. An idx past the end
        /// appends the window; otherwise the entry is overwritten and all later entries are
        /// dropped. Example: with history [full, A, B] and ZoomIdx back at 0, a new drag zoom calls
        /// ZoomSet(1, C), giving [full, C].
        /// </summary>
        private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
        {
            ZoomIdx = idx;
            if (ZoomIdx >= ZoomList.Count)
            {
                ZoomLoc zitem = new ZoomLoc();
                zitem.start = dtstart;
                zitem.end = dtend;
                ZoomList.Add(zitem);
            }
            else
            {
                ZoomList[ZoomIdx].start = dtstart;
                ZoomList[ZoomIdx].end = dtend;
                int i = ZoomList.Count - ZoomIdx - 1;
                if (i > 0)
                {
                    ZoomList.RemoveRange(ZoomIdx + 1, i);
                }
            }
            m_ZoomStart = dtstart;
            m_ZoomEnd = dtend;
            RefreshZoomButtons();
        }
        #endregion
        #region User Interface
        /// <summary>
        /// Steps back in the zoom history. With Full Range selected, the stored window is used as
        /// is. With a day selected, the stored time of day is moved onto that day and the stored
        /// length is kept. Example: a stored 10:00–12:00 window with 3/5 selected shows 3/5
        /// 10:00–12:00.
        /// </summary>
        private void butZoomBack_Click(object sender, System.EventArgs e)
        {
            if (ZoomIdx == 0) return;
            --ZoomIdx;
            DateTime zstart;
            // Default length, used when the stored entry is the unzoomed one. Its start's time of
            // day is midnight, so it becomes the whole selected day.
            TimeSpan tspan = new TimeSpan(24, 0, 0);
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                zstart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                if ((ZoomList[ZoomIdx].start != DateTime.MinValue) && (ZoomList[ZoomIdx].end != DateTime.MaxValue))
                {
                    tspan = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
                }
                m_ZoomStart = zstart.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(tspan);
            }
            RefreshZoomButtons();
            ReloadChart();
            FillChart();
        }
        /// <summary>
        /// Same day mapping as butZoomBack_Click, one step forward.
        /// </summary>
        private void butZoomForward_Click(object sender, System.EventArgs e)
        {
            if ((ZoomIdx + 1) >= ZoomList.Count) return;
            ++ZoomIdx;
            DateTime zstart;
            TimeSpan tspan = new TimeSpan(24, 0, 0);
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                zstart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                if ((ZoomList[ZoomIdx].start != DateTime.MinValue) && (ZoomList[ZoomIdx].end != DateTime.MaxValue))
                {
                    tspan = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
                }
                m_ZoomStart = zstart.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(tspan);
            }
            RefreshZoomButtons();
            ReloadChart();
            FillChart();
        }
        /// <summary>
        /// Drops all zoom history and reloads the unzoomed view.
        /// </summary>
        private void butResetZoom_Click(object sender, System.EventArgs e)
        {
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            ReloadChart();
            FillChart();
        }
        /// <summary>
        /// After the size dialog closes, the context menu is emptied so its size entries are
        /// rebuilt on the next right-click, and the form is laid out again.
        /// </summary>
        private void Size_Click(object sender, EventArgs e)
        {
            new ChartSizeDialog { m_ChartSizeDef = MainForm.m_ChartSizeDef, m_RedrawChartFunc = new RedrawChart(ResizeChart) }.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }
        /// <summary>
        /// Returns to full-size layout; the menu is cleared for the same reason as in Size_Click.
        /// </summary>
        private void FullScreen_Click(object sender, EventArgs e)
        {
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            this.DrawForm();
        }
        /// <summary>
        /// Callback given to ChartSizeDialog. It switches to the fixed inch size and lays out the
        /// form again.
        /// </summary>
        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            this.DrawForm();
        }
        /// <summary>
        /// Annotations get the first claim on a click; when they take it, the chart size entries
        /// are appended to the context menu. Otherwise a right click goes to the Y-axis menu. A
        /// left click starts a drag zoom: its x is clamped to the plot area, converted to a time
        /// and stored as the anchor.
        /// </summary>
        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
                return;
            }
            if (e.Button == MouseButtons.Right && m_YAxisRangeMenu.MouseDown(sender, e) == true) return;

            if (e.Button != MouseButtons.Left) return;
            if (c1Chart1.ChartArea.PlotArea.Size.Width < 0) return;
            int idx = 0;
            // Converting a coordinate needs a group with series. Group 1 is used when group 0 is
            // empty, and no drag starts when both are empty.
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                if (c1Chart1.ChartGroups[1].ChartData.SeriesList.Count == 0) return;
                idx = 1;
            }
            int xstart = c1Chart1.ChartArea.PlotArea.Location.X;
            int xend = xstart + c1Chart1.ChartArea.PlotArea.Size.Width;
            double xdata = 0, ydata = 0;
            int xcoord = e.X;
            if (xcoord < xstart) xcoord = xstart;
            if (xcoord > xend) xcoord = xend;
            if (!c1Chart1.ChartGroups[idx].CoordToDataCoord(xcoord, 0, ref xdata, ref ydata)) return;
            m_ZoomStartt = DateTime.FromOADate(xdata);
            m_ZoomActive = true;
            m_ZoomStartX = m_ZoomEndX = xcoord;
        }
        /// <summary>
        /// While dragging, tracks the clamped end x and invalidates the chart so PaintPlotArea
        /// redraws the band. A move with the left button no longer held cancels the drag. When not
        /// dragging, annotations may set the cursor.
        /// </summary>
        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseMove(e)) return;
            if (m_ZoomActive)
            {
                if (e.Button != MouseButtons.Left) m_ZoomActive = false;
                else
                {
                    int bar_s = c1Chart1.ChartArea.PlotArea.Location.X;
                    int bar_e = bar_s + c1Chart1.ChartArea.PlotArea.Size.Width;
                    if (e.X < bar_s) m_ZoomEndX = bar_s;
                    else if (e.X > bar_e) m_ZoomEndX = bar_e;
                    else m_ZoomEndX = e.X;
                    c1Chart1.Invalidate();
                }
                return;
            }
            Cursor cvar = this.Cursor;
            if (m_c1Chart1Annot.AnnotCursor(e, ref cvar))
            {
                this.Cursor = cvar;
            }
        }
        /// <summary>
        /// Ends a drag zoom. The two times are put in order, and the zoom is applied only if it
        /// spans more than five log intervals; it is then pushed as a new history entry. Example
        /// with 60 s logging: a 4-minute drag gives 240 / 60 = 4 and is ignored, while a 10-minute
        /// drag gives 10 and zooms. The chart is reloaded either way.
        /// </summary>
        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseUp(e)) return;
            if (!m_ZoomActive) return;
            m_ZoomActive = false;
            int idx = 0;
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                if (c1Chart1.ChartGroups[1].ChartData.SeriesList.Count == 0) return;
                idx = 1;
            }

            int xstart = c1Chart1.ChartArea.PlotArea.Location.X;
            int xend = xstart + c1Chart1.ChartArea.PlotArea.Size.Width;
            double xdata = 0, ydata = 0;
            int xcoord = e.X;
            if (xcoord < xstart) xcoord = xstart;
            if (xcoord > xend) xcoord = xend;
            if (!c1Chart1.ChartGroups[idx].CoordToDataCoord(xcoord, 0, ref xdata, ref ydata)) return;

            DateTime dstart = m_ZoomStartt;
            DateTime dend = DateTime.FromOADate(xdata);
            if (dstart >= dend)
            {
                DateTime tmp = dstart;
                dstart = dend;
                dend = tmp;
            }
            TimeSpan ts = new TimeSpan(0);
            ts = dstart.Subtract(dend);
            if ((Math.Abs(ts.TotalSeconds) / m_LogInterval) > 5)
            {
                // Clips the chosen range to the X limits currently shown.
                if (dstart < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min)) dstart = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
                if (dend > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max)) dend = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);
                ZoomIdx++;
                ZoomSet(ZoomIdx, dstart, dend);
            }
            ReloadChart();
            FillChart();
            DrawForm();
        }
        /// <summary>
        /// Draws the optional watermark. During a drag it also draws a 2-pixel dark grey band over
        /// the plot height, from the anchor x to the current x, starting from the smaller of the
        /// two.
        /// </summary>
        private void c1Chart1_PaintPlotArea(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (MainForm.m_DispWatermark)
            {
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
            }
            if (!m_ZoomActive) return;
            Pen p1 = new Pen(Color.DarkGray);
            p1.Width = 2.0F;
            int xcoord;
            if (m_ZoomStartX < m_ZoomEndX) xcoord = m_ZoomStartX;
            else xcoord = m_ZoomEndX;
            Rectangle r = new Rectangle(xcoord, c1Chart1.ChartArea.PlotArea.Location.Y,
                                        Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p1, r);
        }

        /// <summary>
        /// Builds the tooltip from the hovered point's time, series label and value, with two
        /// decimals. A gap point (float.MaxValue) shows the label with no value. The text is also
        /// passed to the annotation helper.
        /// </summary>
        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (e.PointIndex >= 0)
            {
                C1.Win.C1Chart.ChartDataSeries s = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                string meg = Convert.ToDateTime((object)s.X[e.PointIndex]).ToString("MMM dd, yy HH:mm:ss");
                meg += "\r\n" + s.Label + " : ";
                float val = Convert.ToSingle((object)s.Y[e.PointIndex]);
                if (val != float.MaxValue)
                    meg += val.ToString("0.00");
                e.TooltipText = meg;
                m_c1Chart1Annot.SetLastToolTip(e, meg, 0, s);
            }
        }
        /// <summary>
        /// Rereads the selected harmonics for the current window into the screen chart. With no
        /// zoom set, it uses the same fallback as GetZoomStartEnd.
        /// </summary>
        private void ReloadChart()
        {
            Cursor ox = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            DateTime dtStart = m_ZoomStart, dtEnd = m_ZoomEnd;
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
            ReloadChart(c1Chart1, dtStart, dtEnd);
            this.Cursor = ox;
        }
        /// <summary>
        /// Clears both groups and the kind counters, then adds series in listSelChans order.
        /// AddChanToChart uses the counters left by earlier entries to choose groups.
        /// </summary>
        private void ReloadChart(C1Chart ch, DateTime dtStart, DateTime dtEnd)
        {
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
            m_VChans = 0;
            m_IChans = 0;

            for (int i = 0, ni = listSelChans.Items.Count; i < ni; i++)
            {
                string chan = listSelChans.Items[i].ToString();
                AddChanToChart(ch, chan, dtStart, dtEnd);
            }
        }
        /// <summary>
        /// Splits a list entry such as "L1-L2H5" into its harmonic index (the digits after the last
        /// H, here 5) and its file channel. Voltage labels at positions 0–5 map to channels 1–6,
        /// and current labels at 6–8 map to channels 1–3. So "L1-L2H5" gives voltage channel 4
        /// (HarmonicsV4) and "I2H3" gives current channel 2. An entry matching no label leaves chan
        /// at -1.
        /// </summary>
        private void GetHarmChan(string str, ref int chan, ref bool currchan, ref int harmidx)
        {
            currchan = false;
            chan = -1;
            harmidx = Convert.ToInt32(str.Substring(str.LastIndexOf('H') + 1));
            for (int i = 0; i < ChanLabels.Length; i++)
            {
                if (str.StartsWith(ChanLabels[i]))
                {
                    currchan = (i >= 6);
                    if (currchan) chan = i - 5;
                    else chan = i + 1;
                    break;
                }
            }
        }
        /// <summary>
        /// Reads one entry's harmonic into a new series and files it in the right group. Text .log
        /// files are preferred over binary .lgd, values are compressed for display, and the
        /// threshold is VOLTS_MINFUND or AMPS_MINFUND by kind. If neither file exists, an empty
        /// series is added.
        /// </summary>
        private void AddChanToChart(C1Chart ch, string chanlab, DateTime dtStart, DateTime dtEnd)
        {
            List<DateTime> dt = new List<DateTime>();
            List<float> hval = new List<float>();
            string dir = SitePanel.GetSitePath();
            int chan = 0;
            bool currchan = false;
            int harmidx = 0;
            GetHarmChan(chanlab, ref chan, ref currchan, ref harmidx);
            string fname = dir + "\\" + "Harmonics";
            if (currchan) fname += "I";
            else fname += "V";
            fname += chan.ToString();
            float minfund = VOLTS_MINFUND;
            if (currchan) minfund = AMPS_MINFUND;
            if (File.Exists(fname + ".log"))
            {
                fname += ".log";
                ReadHarmLogASCII(fname, harmidx, m_RMSMode, minfund, dtStart, dtEnd, true, ref dt, ref hval);
            }
            else if (File.Exists(fname + ".lgd"))
            {
                fname += ".lgd";
                ReadHarmLogBinary(fname, harmidx, m_RMSMode, minfund, dtStart, dtEnd, true, ref dt, ref hval);
            }

            // now set up the series
            int cn = listSelChans.FindString(chanlab, 0);
            // Color follows the entry's position in listSelChans; a miss falls back to the first
            // color.
            if (cn < 0) cn = 0;
            C1.Win.C1Chart.ChartDataSeries cseries = new C1.Win.C1Chart.ChartDataSeries();
            C1.Win.C1Chart.ChartSymbolStyle sbsty = new C1.Win.C1Chart.ChartSymbolStyle();
            C1.Win.C1Chart.ChartLineStyle lnsty = new C1.Win.C1Chart.ChartLineStyle();
            sbsty.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
            cseries.SymbolStyle = sbsty;
            cseries.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
            lnsty.Color = SeriesColorTable[cn];
            lnsty.Thickness = 2;
            lnsty.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            cseries.LineStyle = lnsty;
            cseries.Label = chanlab;
            cseries.X.CopyDataIn(dt.ToArray());
            cseries.Y.CopyDataIn(hval.ToArray());
            int grpidx = 0;
            if (!currchan)
            { // Voltage
                // The first voltage series to arrive after currents moves those currents from
                // group 0 to group 1 and empties group 0. Voltages then take the primary axis and
                // currents Y2.
                if (m_VChans == 0 && m_IChans > 0)
                {
                    for (int i = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count, k = 0; k < i; k++)
                    {
                        C1.Win.C1Chart.ChartDataSeries s = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[k];
                        cseries.LineStyle.MiterLimit = 0;
                        ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Add(s);
                    }
                    ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
                }
                m_VChans++;
            }
            else
            { // Current
                // A current goes to group 1 only once a voltage is present; until then it shares
                // group 0 and the primary axis.
                if (m_VChans > 0) grpidx = 1;
                m_IChans++;
            }
            cseries.LineStyle.MiterLimit = 0;
            ch.ChartGroups.ChartGroupsCollection[grpidx].ChartData.SeriesList.Add(cseries);
        }
        /// <summary>
        /// Scans every series of one group for points whose time lies in the window, skipping gap
        /// points, and returns the smallest and largest values. With no such points it reports 0
        /// and 1.
        /// </summary>
        private void GetMinMax(C1Chart ch, DateTime dtStart, DateTime dtEnd, ref float min, ref float max, int grpidx)
        {
            int n = ch.ChartGroups.ChartGroupsCollection[grpidx].ChartData.SeriesList.Count;
            min = float.MaxValue;
            max = float.MinValue;
            for (int i = 0; i < n; i++)
            {
                C1.Win.C1Chart.ChartDataSeries cs = ch.ChartGroups.ChartGroupsCollection[grpidx].ChartData.SeriesList[i];
                int n1 = cs.Length;
                for (int j = 0; j < n1; j++)
                {
                    DateTime x = (DateTime)cs.X[j];
                    if (x >= dtStart && x <= dtEnd)
                    {
                        float y = (float)cs.Y[j];
                        if (y != float.MaxValue && y < min) min = y;
                        if (y != float.MaxValue && y > max) max = y;
                    }
                }
            }
            if (min == float.MaxValue)
            {
                min = 0;
                max = 1;
            }
        }
        /// <summary>
        /// Adds a channel/harmonic entry such as "I1H7" built from the combo box and text box, then
        /// reloads and redraws. The index must parse as an integer from 2 to 31 inclusive. Exact
        /// duplicates are refused, and the list is capped at the color table length, 15.
        /// </summary>
        private void butAdd_Click(object sender, System.EventArgs e)
        {
            bool valid = true;
            int harmidx = 0;
            try
            {
                harmidx = Convert.ToInt32(txtHarmIdx.Text);
            }
            catch
            {
                valid = false;
            }
            if (harmidx < 2 || harmidx > 31 || valid == false)
            {
                MessageBox.Show("The Harmonic Index must be greater\nthan 2 and less than 31.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string chmsg = cmbChan.Text + "H" + harmidx.ToString();
            int i = -1;
            for (int j = 0; j < listSelChans.Items.Count; j++)
            {
                if (chmsg == listSelChans.Items[j].ToString())
                {
                    i = j;
                    break;
                }
            }
            if (i >= 0)
            {
                MessageBox.Show("That channel and harmonic is already on the list.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            int ni = SeriesColorTable.Length;
            if (listSelChans.Items.Count >= ni)
            {
                MessageBox.Show("A maximum of " + ni.ToString() + " harmonics can be plotted.", "Error");
                return;
            }
            listSelChans.Items.Add(chmsg);
            ReloadChart();
            FillChart();
            DrawForm();
        }
        /// <summary>
        /// Sets each series' color from its label's current position in listSelChans, in both
        /// groups, using the same lookup as AddChanToChart.
        /// </summary>
        private void ReColorSeries()
        {
            int n = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
            for (int i = 0; i < n; i++)
            {
                C1.Win.C1Chart.ChartDataSeries cs = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[i];
                int cn = listSelChans.FindString(cs.Label, 0);
                if (cn < 0) cn = 0;
                cs.LineStyle.Color = SeriesColorTable[cn];
            }
            n = c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Count;
            for (int i = 0; i < n; i++)
            {
                C1.Win.C1Chart.ChartDataSeries cs = c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList[i];
                int cn = listSelChans.FindString(cs.Label, 0);
                if (cn < 0) cn = 0;
                cs.LineStyle.Color = SeriesColorTable[cn];
            }
        }
        /// <summary>
        /// Removes every selected entry, then reloads the chart and resets the colors.
        /// </summary>
        private void butDelete_Click(object sender, System.EventArgs e)
        {
            if (listSelChans.SelectedItems.Count == 0)
            {
                MessageBox.Show("Select the channel and harmonic\nto remove from the chart.");
                return;
            }
            // Going from the last selected item down keeps the remaining SelectedItems indexes
            // valid as items are removed.
            for (int i = (listSelChans.SelectedItems.Count - 1); i >= 0; i--)
            {
                listSelChans.Items.Remove(listSelChans.SelectedItems[i].ToString());
            }
            ReloadChart();
            FillChart();
            ReColorSeries();
        }
        /// <summary>
        /// Layout is redone on every paint. The resize, scroll and visibility handlers below only
        /// invalidate the form to trigger it.
        /// </summary>
        private void HarmonicLogs_Paint(object sender, PaintEventArgs e)
        {
            this.DrawForm();
        }

        private void HarmonicLogs_Resize(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void HarmonicLogs_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate(true);
        }

        private void HarmonicLogs_VisibleChanged(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        /// <summary>
        /// Picking Full Range drops any zoom history. Picking a day moves the current zoom onto
        /// that day, keeping its time of day and length, without adding a history entry; with no
        /// zoom, the day itself is shown. Example: a 08:00–09:30 zoom on 3/1 becomes 08:00–09:30 on
        /// 3/4 when 3/4 is picked.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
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
                        DateTime d1 = Convert.ToDateTime(listBox1.SelectedItem).Date;
                        TimeSpan ts = new TimeSpan();
                        ts = m_ZoomEnd.Subtract(m_ZoomStart);
                        m_ZoomStart = d1.Add(m_ZoomStart.TimeOfDay);
                        m_ZoomEnd = m_ZoomStart.Add(ts);
                    }
                }
                ReloadChart();
                FillChart();
            }
        }

        /// <summary>
        /// Toggles between logged values and percent of the index-1 value and tells the annotation
        /// helper the new vertical unit. The data is reread because the readers apply the scaling.
        /// </summary>
        private void butRMSPerc_Click(object sender, System.EventArgs e)
        {
            if (!m_RMSMode)
            {
                m_c1Chart1Annot.SetVertUnit("RMS Volts");
            }
            else
            {
                m_c1Chart1Annot.SetVertUnit("%");
            }
            m_RMSMode = !m_RMSMode;
            ReloadChart();
            FillChart();
            DrawForm();
        }

        /// <summary>
        /// A double-click inside the plot width sends its time, converted through group 0, to the
        /// event log form's GoToDateTime.
        /// </summary>
        private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int xstart = c1Chart1.ChartArea.PlotArea.Location.X;
            int xend = xstart + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (e.X < xstart || e.X > xend) return;

            double xdata = 0, ydata = 0;
            int idx = 0;
            if (c1Chart1.ChartGroups[idx].CoordToDataCoord(e.X, 0, ref xdata, ref ydata))
            {
                DateTime dt = DateTime.FromOADate(xdata);
                MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
            }
        }
        // Zoom
        public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
        {
            // Public entry for applying a window from outside or from the zoom pickers. It pushes
            // the window as the history entry after the current one and reloads. Asking for the
            // window already shown does nothing.
            if (m_ZoomStart == dtStart && m_ZoomEnd == dtEnd) return;
            ZoomIdx++;
            ZoomSet(ZoomIdx, dtStart, dtEnd);
            ReloadChart();
            FillChart();
        }
        /// <summary>
        /// Checks the picker order before applying; equal start and end are accepted.
        /// </summary>
        private void butSetZoom_Click(object sender, System.EventArgs e)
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
        /// <summary>
        /// Sends the picker window to MainForm.ZoomSetAll rather than zooming only this form.
        /// </summary>
        private void butSetAll_Click(object sender, System.EventArgs e)
        {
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
        /// Draws panel1, with its title, date label and chart, into a 32-bit bitmap of the panel's
        /// size. It then saves the bitmap the way the capture button's current save type says.
        /// </summary>
        private void butCapture_Click(object sender, PictureButton.PictureButtonEventArgs e)
        {
            Rectangle r12 = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
            Bitmap nb12 = new Bitmap(r12.Width, r12.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, nb12,
                new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(nb12, e.SavingType);
        }
        /// <summary>
        /// Lets MainForm set the save type; user changes are reported back through
        /// butCapture_SaveTypeChanged.
        /// </summary>
        public void SetPicSaveType(PictureButton.SaveType pt)
        {
            butCapture.SavingType = pt;
        }
        private void butCapture_SaveTypeChanged(object sender, PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }
        /// <summary>
        /// Prepares a chart of size wd × ht for printing: white background, solid grid, rotated
        /// time labels and fixed X limits. It then loads and fills the chart through the same
        /// ReloadChart and FillChart overloads as the screen chart and thins lines to 1. Finally it
        /// adds annotation labels and places the legend under a chart area 10 pixels narrower than
        /// the chart.
        /// </summary>
        public void RenderChart(C1Chart chart1, double wd, double ht, DateTime dtStart, DateTime dtEnd)
        {
            chart1.Size = new Size((int)wd, (int)ht);
            chart1.Margin = new Padding(2);
            chart1.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            chart1.ChartArea.Location = new System.Drawing.Point(5, 5);
            chart1.Legend.Visible = true;
            chart1.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
            chart1.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Auto;
            chart1.BackColor = Color.White;
            chart1.ChartArea.AxisY.GridMajor.Visible = true;
            chart1.ChartArea.AxisY.GridMajor.Thickness = 1;
            chart1.ChartArea.AxisY.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            chart1.ChartArea.AxisX.GridMajor.Visible = true;
            chart1.ChartArea.AxisX.GridMajor.Thickness = 1;
            chart1.ChartArea.AxisX.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            chart1.ChartArea.AxisX.Text = "Time";
            chart1.ChartArea.AxisX.AnnotationRotation = -45;
            chart1.ChartArea.AxisX.AutoMin = false;
            chart1.ChartArea.AxisX.AutoMax = false;
            chart1.ChartArea.AxisX.AutoOrigin = false;
            Font font = new System.Drawing.Font("Verdana", 8, FontStyle.Regular);
            chart1.ChartArea.AxisX.Font = font;
            chart1.ChartArea.AxisX.ForeColor = Color.Black;
            chart1.ChartArea.AxisY.Font = font;
            chart1.ChartArea.AxisY.ForeColor = Color.Black;

            // This resets the shared m_VChans and m_IChans. Both charts are built from
            // listSelChans, so the counts end the same as for the screen chart.
            ReloadChart(chart1, dtStart, dtEnd);
            FillChart(chart1, dtStart, dtEnd);

            // Set each series to be thin.
            int ngp = chart1.ChartGroups.Count;
            for (int ic = 0; ic < ngp; ic++)
            {
                int n = chart1.ChartGroups[ic].ChartData.SeriesList.Count;
                for (int i = 0; i < n; i++)
                {
                    C1.Win.C1Chart.ChartDataSeries d = chart1.ChartGroups[ic].ChartData.SeriesList[i];
                    d.LineStyle.Thickness = 1;
                }
            }
            m_c1Chart1Annot.RefreshLabels(chart1);
            Utils.MyRedraw(chart1);
            chart1.BeginUpdate();
            int hgt = chart1.Size.Height - chart1.Legend.Size.Height - 8;
            chart1.ChartArea.Size = new Size(chart1.Size.Width - 10, hgt);
            chart1.Legend.Location = new System.Drawing.Point((chart1.ChartArea.Size.Width - chart1.Legend.Size.Width) / 2,
                                                              chart1.ChartArea.Location.Y + chart1.ChartArea.Size.Height);
            Utils.CalcYMajorUnit(chart1, chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(chart1, chart1.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(chart1, chart1.ChartArea.AxisX);
            chart1.EndUpdate();
        }
        /// <summary>
        /// Paint handler hooked to the print chart, so annotations are drawn onto its image.
        /// </summary>
        private void PrintChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }
        /// <summary>
        /// Builds the report into pd between StartDoc and EndDoc: header block, chart image, a
        /// 100-pixel spacer and footer block, in that order. The chart height is the page height
        /// less margins, the 1-inch header, the footer and two 100-pixel allowances. Example: an
        /// 11-inch page height with comments enabled leaves 11 − 0.5 − 0.5 − 1 − 0.75 = 8.25 inches
        /// before the pixel allowances are taken. Returns 0 in every case.
        /// </summary>
        public int RenderReport(C1PrintDocument pd, bool blandscape)
        {
            pd.PageLayout.PageSettings.Landscape = blandscape;
			pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");

            pd.StartDoc();
            DateTime dtStart = new DateTime();
            DateTime dtEnd = new DateTime();
            GetZoomStartEnd(ref dtStart, ref dtEnd);

            RenderArea hra = new RenderArea();
            hra.Height = new Unit(1.0, UnitTypeEnum.Inch);
            RenderArea fra = new RenderArea();
            // The footer is 0.25 inch, plus 0.5 inch when the comment title and its 0.4-inch box
            // are added.
            float fHeight = 0.25F;
            if (m_PrintSetupReg.m_EnableComment) fHeight += 0.5F;
            fra.Height = (Unit)(fHeight.ToString() + "in");
            float dpi = 96;
            double ht = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Document, dpi) -
                        pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Document, dpi) -
                        pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Document, dpi) -
                        hra.Height.ConvertUnit(UnitTypeEnum.Document, dpi) -
                        fra.Height.ConvertUnit(UnitTypeEnum.Document, dpi) -
                        new Unit(100, UnitTypeEnum.Pixel).ConvertUnit(UnitTypeEnum.Document, dpi) -
                        new Unit(100, UnitTypeEnum.Pixel).ConvertUnit(UnitTypeEnum.Document, dpi);
            double wd = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Document, dpi) -
                        pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Document, dpi) -
                        pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Document, dpi);
            // A new chart is made for each report; butPrint disposes it after the preview closes.
            this.m_PrintChart = new C1Chart();
            m_PrintChart.Paint += new PaintEventHandler(PrintChart_Paint);
            RenderChart(m_PrintChart, wd, ht, dtStart, dtEnd);

            // Set up head area
            // Logo
            Stream s = this.GetType().Assembly.GetManifestResourceStream(@"SiteAnalyzer.Resources.logo.bmp");
            // The bitmap is copied from the loaded image, so the resource stream can be closed
            // right after.
            Image im = new Bitmap(Image.FromStream(s));
            s.Close();
            RenderImage ri = new RenderImage(im);
            ri.Height = (Unit)"0.9in";
            hra.Children.Add(ri);
            // Report title
            RenderText rt = new RenderText("Harmonics",
                                        new Font("Microsoft Sans Serif", 18, FontStyle.Bold),
                                        AlignHorzEnum.Center);
            rt.Y = (Unit)"0";
            hra.Children.Add(rt);
            // Information group
            Font hdr_font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            // An empty site code still gets a blank label named rtsitelabel, because the company
            // line below positions itself from rtsitelabel.bottom.
            if (MainForm.m_SiteInfo.m_Site == "")
			{ // No site code, so make sure spacing is correct
				RenderText rtsitelabel = new RenderText("   ", hdr_font, AlignHorzEnum.Right);
				rtsitelabel.Name = "rtsitelabel";
				rtsitelabel.Width = (Unit)"2in";
				rtsitelabel.X = (Unit)"(page.width / 2) - self.width - 0.1in";
				rtsitelabel.Y = (Unit)"prev.bottom";
				hra.Children.Add(rtsitelabel);
			}
			else
			{
				RenderText rtsitelabel = new RenderText("Site:", hdr_font, AlignHorzEnum.Right);
				rtsitelabel.Name = "rtsitelabel";
				rtsitelabel.Width = (Unit)"2in";
				rtsitelabel.X = (Unit)"(page.width / 2) - self.width - 0.1in";
				rtsitelabel.Y = (Unit)"prev.bottom";
				hra.Children.Add(rtsitelabel);
				RenderText rtsitedata = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), hdr_font, AlignHorzEnum.Left);
				rtsitedata.Width = (Unit)"2.5in";
				rtsitedata.X = (Unit)"prev.right + 0.1in";
				rtsitedata.Y = (Unit)"prev.top";
				hra.Children.Add(rtsitedata);
			}
            // Company information
            if (MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "")
            {
                // With both company names, client and site company are printed side by side.
                // Otherwise a single centred line shows whichever exists, or blanks. Either way
                // the element is named rtclient, which the date line below refers to.
                hdr_font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
                RenderText rtlinelabel = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), hdr_font, AlignHorzEnum.Right);
                rtlinelabel.Name = "rtclient";
                rtlinelabel.Width = (Unit)"3in";
                rtlinelabel.X = (Unit)"(page.width / 2) - self.width - 0.1in";
                rtlinelabel.Y = (Unit)"rtsitelabel.bottom";
                hra.Children.Add(rtlinelabel);
                RenderText rtlinedata = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), hdr_font, AlignHorzEnum.Left);
                rtlinedata.Width = (Unit)"3in";
                rtlinedata.X = (Unit)"prev.right + 0.1in";
                rtlinedata.Y = (Unit)"prev.top";
                hra.Children.Add(rtlinedata);
            }
            else
            {
                string str = "   ";
                if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
                    str = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
                else if (MainForm.m_SiteInfo.m_SiteCompanyName != "")
                    str = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
                RenderText rtlinelabel = new RenderText(str, hdr_font, AlignHorzEnum.Center);
                rtlinelabel.Name = "rtclient";
                rtlinelabel.Width = (Unit)"3in";
                rtlinelabel.X = (Unit)"(page.width - self.width) / 2 - 0.1in";
                rtlinelabel.Y = (Unit)"rtsitelabel.bottom";
                hra.Children.Add(rtlinelabel);
            }
            RenderText rtdate = new RenderText(dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm")
                , hdr_font, AlignHorzEnum.Center);
            rtdate.Y = (Unit)"rtclient.bottom";
            hra.Children.Add(rtdate);

            // Date
            RenderText rtdt = new RenderText(DateTime.Now.ToString("d"), hdr_font, AlignHorzEnum.Right);
            // Print date at the top right; the "d" format gives the current culture's short date.
            rtdt.Width = (Unit)"3.0in";
            rtdt.X = (Unit)"page.width - self.width";
            rtdt.Y = (Unit)"0";
            hra.Children.Add(rtdt);

            // The comment block is printed only when enabled in print setup, using the saved
            // report comment.
            if (m_PrintSetupReg.m_EnableComment)
            {
                Font c_font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                RenderText c_title = new RenderText("Comments:", c_font, AlignHorzEnum.Left);
                c_title.Y = (Unit)"prev.bottom";
                fra.Children.Add(c_title);
                c_font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
                RenderText c_text = new RenderText(m_PrintSetupReg.m_RepComment, c_font);
                c_text.Width = (Unit)"page.width";
                c_text.Height = (Unit)"0.4in";
                c_text.Style.Padding.Left = new Unit(1, UnitTypeEnum.Millimeter);
                c_text.Style.Padding.Right = new Unit(1, UnitTypeEnum.Millimeter);
                c_text.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
                c_text.Y = (Unit)"prev.bottom";
                fra.Children.Add(c_text);
            }
            RenderText rtr = new RenderText("Copyright © 1996 LansaTec, Inc.",
                                            new Font("Microsoft Sans Serif", 10, FontStyle.Regular),
                                            AlignHorzEnum.Left);
            rtr.Y = (Unit)"prev.bottom";
            fra.Children.Add(rtr);

            // Set up the Printing Area
            RenderArea chras = new RenderArea();
            chras.Name = "Charts";
            // Now create the graph's image
            RenderImage img = new RenderImage();
            img.Width = (Unit)"page.Width";
            // The chart is added as a bitmap taken from the print chart, at page width with a
            // 1-point border.
            img.Image = m_PrintChart.GetImage();
            img.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
            chras.Children.Add(img);

            // Blocks are emitted in page order. The 100-pixel spacer matches one of the two
            // allowances taken from ht.
            pd.RenderBlock(hra);
            pd.RenderBlock(chras);
            RenderText rt1 = new RenderText("");
            rt1.Height = new Unit(100, UnitTypeEnum.Pixel);
            pd.RenderBlock(rt1);
            pd.RenderBlock(fra);

            pd.EndDoc();
            return 0;
        }

        /// <summary>
        /// Shows print setup, and nothing is printed on cancel. Otherwise it saves site info and
        /// renders the report into the preview's document. It then shows the preview, stores the
        /// print options and disposes the preview objects and the print chart.
        /// </summary>
        private void butPrint_Click(object sender, System.EventArgs e)
        {
            PrintSetupDialog pdlg = new PrintSetupDialog();
            pdlg.m_PrintSetupReg = m_PrintSetupReg;
            pdlg.m_EnablePhaseSeq = false;
            pdlg.m_EnableVoltAngle = false;
            pdlg.m_SiteInfo = MainForm.m_SiteInfo;
            pdlg.m_EnableSelect = true;
            pdlg.SetCommentTable(SelectComment.COMMENT_TABLE_ID.Harmonics);
            pdlg.ShowDialog();
            if (pdlg.m_Canceled) return;
            MainForm.m_SiteInfo.WriteSiteInfo();
            pdlg.Dispose();
			PrintPreview pp = new PrintPreview();
			pp.m_fpath = "Harmonic_Logs_.pdf";
            C1PrintDocument pd = pp.GetPrintDocument();
            RenderReport(pd, m_PrintSetupReg.m_Landscape);
            pp.ShowDialog();
            m_PrintSetupReg.WriteRegVals();
            pd.Dispose();
            pp.Dispose();
            m_PrintChart.Dispose();
            GC.Collect();
        }

        private void AnnotEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
        }

        private void AnnotEdit_Leave(object sender, System.EventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
        }

        private void AnnotEdit_TextChanged(object sender, System.EventArgs e)
        {
            m_c1Chart1Annot.Annot_TextChanged(sender, e);
        }

        private void c1Chart1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }
        /// <summary>
        /// Returns the stored export path, or an empty string when the key is missing (GetValue
        /// returns null) or the value is missing (the "" default).
        /// </summary>
        private string GetExportFPath()
        {
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "HarmonicLogsExportFile", "") == null) return "";
            return (string)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "HarmonicLogsExportFile", "");
        }
        private void SetExportFPath(string fpath)
        {
            Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, "HarmonicLogsExportFile", fpath);
        }
        /// <summary>
        /// Writes the selected harmonics at full resolution (compress false) for the shown window
        /// to m_ExportFile. Each channel is read separately, and rows are formed by position. Row n
        /// takes channel 0's n-th time and the n-th value of every channel, so points are paired by
        /// index, not matched by time.
        /// </summary>
        private void ExportData()
        {
            // The rows are passed as a single-element array holding one list.
            List<ExportStatusDialog.XLSListEntry>[] xle = new List<ExportStatusDialog.XLSListEntry>[1];
            xle[0] = new List<ExportStatusDialog.XLSListEntry>();
            List<string> collbl = new List<string>();
            collbl.Add("Date/Time");
            int nchans = listSelChans.Items.Count;
            List<DateTime>[] datevals = new List<DateTime>[nchans];
            List<float>[] harmvals = new List<float>[nchans];
            for (int j = 0; j < nchans; j++)
            {
                datevals[j] = new List<DateTime>();
                harmvals[j] = new List<float>();
            }

            // When no zoom is active, GetZoomStartEnd gives the selected day or Full Range, as
            // on the chart.
            DateTime dtStart = m_ZoomStart;
            DateTime dtEnd = m_ZoomEnd;
            GetZoomStartEnd(ref dtStart, ref dtEnd);
            string site_path = SitePanel.GetSitePath();
            for (int i = 0; i < nchans; i++)
            {
                string chanlab = listSelChans.Items[i].ToString();
                if (m_RMSMode)
                    collbl.Add(chanlab + " RMS");
                else
                    collbl.Add(chanlab + " %");
                bool currchan = false;
                int harmidx = 0;
                int chan = 0;
                GetHarmChan(chanlab, ref chan, ref currchan, ref harmidx);
                string fname = site_path + "\\" + "Harmonics";
                if (currchan) fname += "I";
                else fname += "V";
                fname += chan.ToString();
                float minfund = VOLTS_MINFUND;
                if (currchan) minfund = AMPS_MINFUND;
                if (File.Exists(fname + ".log"))
                {
                    fname += ".log";
                    ReadHarmLogASCII(fname, harmidx, m_RMSMode, minfund, dtStart, dtEnd, false, ref datevals[i], ref harmvals[i]);
                }
                else if (File.Exists(fname + ".lgd"))
                {
                    fname += ".lgd";
                    ReadHarmLogBinary(fname, harmidx, m_RMSMode, minfund, dtStart, dtEnd, false, ref datevals[i], ref harmvals[i]);
                }
            }
            // Rows are filtered by the zoom fields directly. With no zoom these are MinValue and
            // MaxValue, so every point read is kept.
            int nidx = 0;
            while (nidx < datevals[0].Count)
            {
                DateTime dt0 = datevals[0][nidx];
                if (dt0 > m_ZoomEnd) break;
                if (dt0 >= m_ZoomStart)
                { // We have a winner. Write it out
                    ExportStatusDialog.XLSListEntry e1 = new ExportStatusDialog.XLSListEntry();
                    e1.vals = new double[nchans];
                    e1.dt = dt0;
                    for (int j = 0; j < nchans; j++)
                    {
                        e1.vals[j] = harmvals[j][nidx];
                    }
                    xle[0].Add(e1);
                }
                nidx++;
            }
            // The row check applies only when the stored target ends in .xls.
            if ((xle[0].Count > 65532) && m_ExportFile.ToLower().EndsWith(".xls"))
            {
                MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ExportStatusDialog sdlg = new ExportStatusDialog();
            sdlg.m_SiteID = MainForm.m_SiteID;
            sdlg.ExportFile(m_ExportFile, collbl.ToArray(), xle);
            sdlg.ShowDialog();
        }
        /// <summary>
        /// Asks for a .csv target, repeating the dialog while a .xls name is chosen, and stores the
        /// path in the registry. It then deletes any existing file at that path and exports. A file
        /// that cannot be deleted stops the export with a message.
        /// </summary>
        private void butExport_Click(object sender, EventArgs e)
        {
            if (listSelChans.Items.Count == 0)
            {
                MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            for (;;)
            {
                dlg.InitialDirectory = "";
                try
                {
                    // If reading the folder from the stored path throws, the dialog opens with no
                    // initial folder.
                    dlg.InitialDirectory = Path.GetDirectoryName(m_ExportFile);
                }
                catch (Exception exp1)
                {
                    Console.WriteLine(exp1);
                }
                dlg.Filter = "csv|*.csv";
                dlg.FilterIndex = 0;
                dlg.CheckFileExists = false;
                string fname = Path.GetFileName(m_ExportFile);
                // A stored .xls name is not offered again as the default file name.
                if (!fname.ToLower().EndsWith(".xls")) dlg.FileName = fname;
                else dlg.FileName = "";
                if (dlg.ShowDialog() != DialogResult.OK) return;
                string fpath = dlg.FileName;
                if (!fpath.ToLower().EndsWith(".xls"))
                {
                    m_ExportFile = fpath;
                    SetExportFPath(fpath);
                    break;
                }
                MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (File.Exists(m_ExportFile))
            {
                try
                {
                    File.Delete(m_ExportFile);
                }
                catch (UnauthorizedAccessException UAe)
                {
                    Console.WriteLine(UAe);
                    // There is something wrong with permissions on this file, show the user a message and abort the save
                    MessageBox.Show("You do not have access to file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again."
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (IOException IOe)
                {
                    Console.WriteLine(IOe);
                    // There is something wrong with this file, show the user a message and abort the save
                    MessageBox.Show("Unable to open file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again."
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            ExportData();
        }

        /// <summary>
        /// A right click on the panel outside the chart rebuilds the context menu with only the
        /// chart size entries.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
            }
        }

        /// <summary>
        /// Ctrl+V fills the picker from clipboard text that parses as a date/time and leaves it
        /// unchanged otherwise. Ctrl+C copies the picker's value. Both keys are marked handled
        /// either way.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt))
                {
                    dtZoomStart.Value = dt;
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
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt))
                {
                    dtZoomEnd.Value = dt;
                }
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components held by the designer container, including the context menu and tooltip,
            // are released only on an explicit dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HarmonicLogs));
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.labDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.butResetZoom = new System.Windows.Forms.Button();
            this.listSelChans = new System.Windows.Forms.ListBox();
            this.cmbChan = new System.Windows.Forms.ComboBox();
            this.labChannel = new System.Windows.Forms.Label();
            this.labHarmonic = new System.Windows.Forms.Label();
            this.txtHarmIdx = new System.Windows.Forms.TextBox();
            this.butAdd = new System.Windows.Forms.Button();
            this.grpAdd = new System.Windows.Forms.GroupBox();
            this.labChannels = new System.Windows.Forms.Label();
            this.butDelete = new System.Windows.Forms.Button();
            this.labDateList = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.butRMSPerc = new System.Windows.Forms.Button();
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
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.grpAdd.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(8, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(588, 403);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnotEdit.Location = new System.Drawing.Point(505, 5);
            this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit.TabIndex = 75;
            this.AnnotEdit.Visible = false;
            this.AnnotEdit.WordWrap = false;
            this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
            this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
            this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Location = new System.Drawing.Point(8, 61);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(560, 334);
            this.c1Chart1.TabIndex = 28;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_Paint);
            this.c1Chart1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDoubleClick);
            this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
            this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
            this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
            // 
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Location = new System.Drawing.Point(197, 42);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(76, 13);
            this.labDate.TabIndex = 27;
            this.labDate.Text = "StartEndDates";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(126, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(182, 37);
            this.label1.TabIndex = 26;
            this.label1.Text = "Harmonics";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(698, 383);
            this.butZoomForward.Name = "butZoomForward";
            this.butZoomForward.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward.TabIndex = 24;
            this.butZoomForward.Text = ">";
            this.butZoomForward.UseVisualStyleBackColor = true;
            this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
            // 
            // butZoomBack
            // 
            this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack.Location = new System.Drawing.Point(606, 383);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.TabIndex = 23;
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
            // 
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(623, 383);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.TabIndex = 22;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // listSelChans
            // 
            this.listSelChans.FormattingEnabled = true;
            this.listSelChans.Location = new System.Drawing.Point(12, 146);
            this.listSelChans.Name = "listSelChans";
            this.listSelChans.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listSelChans.Size = new System.Drawing.Size(87, 95);
            this.listSelChans.TabIndex = 54;
            // 
            // cmbChan
            // 
            this.cmbChan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChan.FormattingEnabled = true;
            this.cmbChan.Items.AddRange(new object[] {
            "L1-G",
            "L2-G",
            "L3-G",
            "L1-L2",
            "L2-L3",
            "L3-L1",
            "I1",
            "I2",
            "I3"});
            this.cmbChan.Location = new System.Drawing.Point(12, 33);
            this.cmbChan.Name = "cmbChan";
            this.cmbChan.Size = new System.Drawing.Size(87, 21);
            this.cmbChan.TabIndex = 55;
            // 
            // labChannel
            // 
            this.labChannel.AutoSize = true;
            this.labChannel.Location = new System.Drawing.Point(2, 17);
            this.labChannel.Name = "labChannel";
            this.labChannel.Size = new System.Drawing.Size(49, 13);
            this.labChannel.TabIndex = 56;
            this.labChannel.Text = "Channel:";
            // 
            // labHarmonic
            // 
            this.labHarmonic.AutoSize = true;
            this.labHarmonic.Location = new System.Drawing.Point(2, 59);
            this.labHarmonic.Name = "labHarmonic";
            this.labHarmonic.Size = new System.Drawing.Size(55, 13);
            this.labHarmonic.TabIndex = 57;
            this.labHarmonic.Text = "Harmonic:";
            // 
            // txtHarmIdx
            // 
            this.txtHarmIdx.Location = new System.Drawing.Point(12, 75);
            this.txtHarmIdx.Name = "txtHarmIdx";
            this.txtHarmIdx.Size = new System.Drawing.Size(78, 20);
            this.txtHarmIdx.TabIndex = 58;
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(15, 100);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 59;
            this.butAdd.Text = "Add";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // grpAdd
            // 
            this.grpAdd.Controls.Add(this.labChannels);
            this.grpAdd.Controls.Add(this.butDelete);
            this.grpAdd.Controls.Add(this.butAdd);
            this.grpAdd.Controls.Add(this.listSelChans);
            this.grpAdd.Controls.Add(this.txtHarmIdx);
            this.grpAdd.Controls.Add(this.labHarmonic);
            this.grpAdd.Controls.Add(this.labChannel);
            this.grpAdd.Controls.Add(this.cmbChan);
            this.grpAdd.Location = new System.Drawing.Point(605, 3);
            this.grpAdd.Name = "grpAdd";
            this.grpAdd.Size = new System.Drawing.Size(110, 280);
            this.grpAdd.TabIndex = 60;
            this.grpAdd.TabStop = false;
            this.grpAdd.Text = "Harmonics:";
            // 
            // labChannels
            // 
            this.labChannels.AutoSize = true;
            this.labChannels.Location = new System.Drawing.Point(2, 130);
            this.labChannels.Name = "labChannels";
            this.labChannels.Size = new System.Drawing.Size(54, 13);
            this.labChannels.TabIndex = 61;
            this.labChannels.Text = "Channels:";
            // 
            // butDelete
            // 
            this.butDelete.Location = new System.Drawing.Point(18, 248);
            this.butDelete.Name = "butDelete";
            this.butDelete.Size = new System.Drawing.Size(75, 23);
            this.butDelete.TabIndex = 60;
            this.butDelete.Text = "Delete";
            this.butDelete.UseVisualStyleBackColor = true;
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // labDateList
            // 
            this.labDateList.AutoSize = true;
            this.labDateList.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDateList.Location = new System.Drawing.Point(605, 287);
            this.labDateList.Name = "labDateList";
            this.labDateList.Size = new System.Drawing.Size(32, 14);
            this.labDateList.TabIndex = 62;
            this.labDateList.Text = "Date:";
            // 
            // listBox1
            // 
            this.listBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 14;
            this.listBox1.Location = new System.Drawing.Point(605, 302);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(107, 74);
            this.listBox1.TabIndex = 61;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // butRMSPerc
            // 
            this.butRMSPerc.Location = new System.Drawing.Point(623, 412);
            this.butRMSPerc.Name = "butRMSPerc";
            this.butRMSPerc.Size = new System.Drawing.Size(75, 23);
            this.butRMSPerc.TabIndex = 62;
            this.butRMSPerc.Text = "RMS";
            this.butRMSPerc.UseVisualStyleBackColor = true;
            this.butRMSPerc.Click += new System.EventHandler(this.butRMSPerc_Click);
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(397, 413);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 68);
            this.grpZoomSettings.TabIndex = 64;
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
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(623, 484);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 67;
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
            this.butCapture.Location = new System.Drawing.Point(637, 450);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 28;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(751, 428);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(75, 23);
            this.butExport.TabIndex = 68;
            this.butExport.Text = "Export...";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // HarmonicLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(868, 524);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.butRMSPerc);
            this.Controls.Add(this.labDateList);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.grpAdd);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.butResetZoom);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HarmonicLogs";
            this.Text = "Harmonic Logs";
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.HarmonicLogs_Scroll);
            this.VisibleChanged += new System.EventHandler(this.HarmonicLogs_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HarmonicLogs_Paint);
            this.Resize += new System.EventHandler(this.HarmonicLogs_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.grpAdd.ResumeLayout(false);
            this.grpAdd.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// One zoom history entry. A MinValue start with a MaxValue end marks the unzoomed state.
        /// </summary>
        private class ZoomLoc
        {
            public DateTime start;
            public DateTime end;
        }
        #endregion Windows Form Designer generated code
    }
}
