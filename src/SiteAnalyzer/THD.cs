// THD view: trends of the THDV1-6/THDI1-3 logs (SitePrep.THDLogFile records). Written for the view
// that MainForm creates and the first commit lacks, after HarmonicLogs and RMSCurrent.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using C1.C1Preview;
using C1.Win.C1Chart;

using CalreRen;
using SitePrep;

namespace SiteAnalyzer
{
    /// <summary>
    /// Charts trends of odd, even, total and maximum harmonic distortion, read from up to nine
    /// per-channel logs in the site folder: six voltage logs and three current logs. Values are
    /// shown either as RMS or as percent of the fundamental. FillDateListBox scans the logs for the
    /// recorded span and lists its days. Each redraw gathers the checkboxes, zoom window, mode and
    /// Y ranges into a ChartCfg; FillChart(C1Chart, ChartCfg) reads each chosen log through
    /// ReadLogFile, converts records with GetVal, thins them with SymmCompLogs.CompVal and sets the
    /// axes. The same drawing path serves the screen, printing, report-script PNG images and PDF
    /// files. ZoomList and ZoomIdx hold zoom state shared by drags, history buttons, date pickers
    /// and the day list, while m_NoData and m_InitChans hold off drawing until logs are scanned and
    /// while checkboxes are set in bulk.
    /// </summary>
    public class THD : System.Windows.Forms.Form
    {
        #region Variable Declarations
        /// <summary>
        /// Channels 1-6 are THDV1-6 and 7-9 are THDI1-3, as in THDLogFile and the report script.
        /// </summary>
        private static string[] ChanLabels = { "L1-G", "L2-G", "L3-G", "L1-L2", "L2-L3", "L3-L1", "I1", "I2", "I3" };
        /// <summary>
        /// The THDPage order: odd, even, total, max. ValIdx gives each one's float in the record
        /// (Fund, Even, Odd, Total, Max, Max %); Max is plotted from Max %.
        /// </summary>
        private static string[] ValLabels = { "Odd", "Even", "Total", "Max" };
        private static int[] ValIdx = { 2, 1, 3, 5 };
        /// <summary>
        /// Records whose fundamental is below these floors plot as gaps, voltage logs using the
        /// first and current logs the second. For example, a current record with a fundamental of
        /// 0.4 gives no point, while one with 1.2 is plotted.
        /// </summary>
        private const float VOLTS_MINFUND = 10f;
        private const float AMPS_MINFUND = 1f;

        /// <summary>
        /// Stays true until FillDateListBox lists at least one day, and NewSite sets it back. While
        /// it is true, the parameterless FillChart returns at once, so nothing is drawn before a
        /// site's logs have been scanned.
        /// </summary>
        private bool m_NoData = true;
        /// <summary>
        /// First and last record times of the first channel log that reads with data. MaxValue and
        /// MinValue mean nothing was found; in that case the day loop in FillDateListBox never
        /// runs.
        /// </summary>
        private DateTime StartDate = DateTime.MaxValue, EndDate = DateTime.MinValue;
        /// <summary>
        /// Start of the zoom window shown. GetZoomStartEnd reads MinValue here as "not zoomed" and
        /// falls back to the full range or the selected day.
        /// </summary>
        private DateTime m_ZoomStart = DateTime.MinValue;
        /// <summary>
        /// Chart date under the mouse when a left-button drag starts. c1Chart1_MouseDown sets it
        /// and c1Chart1_MouseUp reads it, so m_ZoomStart keeps describing the current window during
        /// the drag.
        /// </summary>
        private DateTime m_ZoomStartt = DateTime.MinValue;
        /// <summary>
        /// End of the zoom window shown; it is paired with m_ZoomStart and only used when that is
        /// not MinValue.
        /// </summary>
        private DateTime m_ZoomEnd = DateTime.MaxValue;
        /// <summary>
        /// False plots percent of the fundamental, true plots RMS. The mode also picks index 0
        /// (RMS) or 1 (percent) in the Y range arrays.
        /// </summary>
        private bool m_RMSMode = false;
        /// <summary>
        /// True only while a left-button drag on the plot is in progress; c1Chart1_PaintPlotArea
        /// draws the rubber band only while it is set.
        /// </summary>
        private bool m_ZoomActive;
        /// <summary>
        /// Pixel ends of the drag rubber band, both clamped to the plot area by ClampToPlot.
        /// </summary>
        int m_ZoomStartX, m_ZoomEndX;
        /// <summary>
        /// Seconds between records of the last log FillChart read, 300 until then. c1Chart1_MouseUp
        /// uses it to measure whether a drag is wide enough to zoom.
        /// </summary>
        private int m_LogInterval = 300;
        /// <summary>
        /// Set while code changes several checkboxes. Each change raises Chan_CheckedChanged, and
        /// FillChart returns early while this is true, so the chart is drawn once at the end
        /// instead of once per box.
        /// </summary>
        private bool m_InitChans = false;
        /// <summary>
        /// True only while ScriptGenImage runs; DrawForm then sizes the panel from m_ChartSizeHoriz
        /// and m_ChartSizeVert instead of from the window.
        /// </summary>
        private bool m_ChartSizeImage = false;
        private float m_ChartSizeHoriz = 0;
        private float m_ChartSizeVert = 0;
        /// <summary>
        /// Position in ZoomList of the window shown; the zoom button handlers keep it between 0 and
        /// ZoomList.Count - 1.
        /// </summary>
        private int ZoomIdx = 0;
        /// <summary>
        /// Zoom history; entry 0 is created by NewSite or the reset button and is the unzoomed full
        /// view.
        /// </summary>
        private List<ZoomLoc> ZoomList = new List<ZoomLoc>();
        /// <summary>
        /// Print settings stored under "THD"; read once here and written back after each print
        /// preview.
        /// </summary>
        private PrintSetupReg m_PrintSetupReg;
        /// <summary>
        /// Off-screen chart for printed reports; RenderReport replaces it with a new chart for each
        /// report.
        /// </summary>
        private C1Chart m_PrintChart = new C1Chart();
        private Annotations m_c1Chart1Annot;
        /// <summary>
        /// Last export path, loaded from the THDExportFile registry value; AskExportFile updates it
        /// and the registry together.
        /// </summary>
        private string m_ExportFile = "";
        /// <summary>
        /// Index 0 holds the RMS ranges and index 1 the percent-of-fundamental ranges.
        /// </summary>
        YAxisRangeMenu.RangeList[] m_VRangeList = new YAxisRangeMenu.RangeList[2];
        /// <summary>
        /// Voltage axis settings per mode, indexed like the range lists: 0 for RMS and 1 for
        /// percent. GetChartCfg and SetupCharts choose the entry from m_RMSMode, so each mode keeps
        /// its own Y range.
        /// </summary>
        YAxisRangeMenu.AxisRange[] m_VAxisRanges = new YAxisRangeMenu.AxisRange[2];
        /// <summary>
        /// Current-channel counterparts of the voltage range lists and axis settings, with the same
        /// RMS/percent indexing.
        /// </summary>
        YAxisRangeMenu.RangeList[] m_IRangeList = new YAxisRangeMenu.RangeList[2];
        YAxisRangeMenu.AxisRange[] m_IAxisRanges = new YAxisRangeMenu.AxisRange[2];
        /// <summary>
        /// Shared right-click Y range menu. It calls back the parameterless FillChart when the user
        /// picks a range, and FillChart tells it which axes are shown.
        /// </summary>
        YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
        /// <summary>
        /// Index i holds the checkbox for channel i + 1; the order must match ChanLabels and the
        /// channel numbering in GetChanFileBase.
        /// </summary>
        private CheckBox[] m_ChanCheckBoxes;
        /// <summary>
        /// Index v holds the checkbox for value v; the order must match ValLabels and ValIdx.
        /// </summary>
        private CheckBox[] m_ValCheckBoxes;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox AnnotEdit;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Label labDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butZoomForward;
        private System.Windows.Forms.Button butZoomBack;
        private System.Windows.Forms.Button butResetZoom;
        private System.Windows.Forms.GroupBox grpChans;
        private System.Windows.Forms.CheckBox chkL1G;
        private System.Windows.Forms.CheckBox chkL2G;
        private System.Windows.Forms.CheckBox chkL3G;
        private System.Windows.Forms.CheckBox chkL1L2;
        private System.Windows.Forms.CheckBox chkL2L3;
        private System.Windows.Forms.CheckBox chkL3L1;
        private System.Windows.Forms.CheckBox chkI1;
        private System.Windows.Forms.CheckBox chkI2;
        private System.Windows.Forms.CheckBox chkI3;
        private System.Windows.Forms.GroupBox grpVals;
        private System.Windows.Forms.CheckBox chkOdd;
        private System.Windows.Forms.CheckBox chkEven;
        private System.Windows.Forms.CheckBox chkTotal;
        private System.Windows.Forms.CheckBox chkMax;
        private System.Windows.Forms.Label labDateList;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button butRMSPerc;
        private System.Windows.Forms.GroupBox grpZoomSettings;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.Button butExport;
        private PictureButton butCapture;
        #endregion

        /// <summary>
        /// Everything one rendering needs: the screen, the print and the report-script pages all
        /// draw through it.
        /// </summary>
        class ChartCfg
        {
            /// <summary>
            /// MinValue means "whole logged range"; FillChart(C1Chart, ChartCfg) then fills in
            /// StartDate and EndDate.
            /// </summary>
            public DateTime dtstart = DateTime.MinValue;
            public DateTime dtend = DateTime.MaxValue;
            /// <summary>
            /// Channel numbers 1 to 9, 1-6 voltage and 7-9 current, in the order their series are
            /// drawn and coloured.
            /// </summary>
            public List<int> channellist = new List<int>();
            /// <summary>
            /// One flag per value, in ValLabels order (odd, even, total, max).
            /// </summary>
            public bool[] vals = new bool[4];
            public bool rmsmode = false;
            /// <summary>
            /// Y range settings for the voltage axis and the current axis; which chart axis each
            /// lands on depends on which channel kinds are selected.
            /// </summary>
            public YAxisRangeMenu.AxisRange voltaxis = new YAxisRangeMenu.AxisRange();
            public YAxisRangeMenu.AxisRange curraxis = new YAxisRangeMenu.AxisRange();
            public ChartCfg() { }
            /// <summary>
            /// Copies a script page as it stands, including min and max strings even when auto is
            /// set. SetupCharts instead blanks them for auto axes.
            /// </summary>
            public ChartCfg(ScriptReportDefs.ReportScript rs, ScriptReportDefs.THDPage thdpage)
            {
                dtstart = rs.startdate;
                dtend = rs.enddate;
                channellist.AddRange(thdpage.channels);
                vals[0] = thdpage.odd;
                vals[1] = thdpage.even;
                vals[2] = thdpage.total;
                vals[3] = thdpage.max;
                rmsmode = thdpage.rmsmode;
                voltaxis.auto = thdpage.voltyaxisauto;
                voltaxis.min = thdpage.voltyaxismin;
                voltaxis.max = thdpage.voltyaxismax;
                curraxis.auto = thdpage.curryaxisauto;
                curraxis.min = thdpage.curryaxismin;
                curraxis.max = thdpage.curryaxismax;
            }
        }

        #region Public Interface
        public THD()
        {
            // Runs first, because the checkbox fields gathered into arrays below are null until
            // the designer code creates them.
            InitializeComponent();

            m_PrintSetupReg = new PrintSetupReg("THD");
            m_PrintSetupReg.ReadRegVals();
            // An absent registry key or value both give an empty path.
            m_ExportFile = GetExportFPath();

            m_ChanCheckBoxes = new CheckBox[] { chkL1G, chkL2G, chkL3G, chkL1L2, chkL2L3, chkL3L1, chkI1, chkI2, chkI3 };
            m_ValCheckBoxes = new CheckBox[] { chkOdd, chkEven, chkTotal, chkMax };

            // The annotation helper shares AnnotEdit and contextMenuStrip1 with this form; its
            // vertical unit follows the RMS/percent mode and starts as percent.
            m_c1Chart1Annot = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetVertUnit("%");

            // Hands over the parameterless FillChart, so a range chosen from the menu redraws
            // through the same guards as any other change.
            m_YAxisRangeMenu.Init("THD", contextMenuStrip1, c1Chart1, new YAxisRangeMenu.FillChartFunc(FillChart));
            // Fresh entries in all four arrays, so GetChartCfg and SetValues never meet a null
            // before Import or SetupCharts runs.
            for (int i = 0; i < 2; i++)
            {
                m_VRangeList[i] = new YAxisRangeMenu.RangeList();
                m_IRangeList[i] = new YAxisRangeMenu.RangeList();
                m_VAxisRanges[i] = new YAxisRangeMenu.AxisRange();
                m_IAxisRanges[i] = new YAxisRangeMenu.AxisRange();
            }
            // Registry ids under which GetRangeList finds each saved list; RMS and percent ranges
            // are stored apart for voltage and current.
            m_VRangeList[0].regid = "VRangeList";
            m_VRangeList[1].regid = "VPercRangeList";
            m_IRangeList[0].regid = "IRangeList";
            m_IRangeList[1].regid = "IPercRangeList";

            // Axis fonts match those RenderChart sets on printed charts.
            Font font = new System.Drawing.Font("Verdana", 8, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = font;
            c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Font = font;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY2.Font = font;
            c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;
            c1Chart1.Legend.Visible = true;
        }
        /// <summary>
        /// Clears both chart groups and cuts zoom history back to one unzoomed entry. It does not
        /// read logs; FillForm does that for the new site.
        /// </summary>
        public void NewSite()
        {
            m_NoData = true;
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
            EndDate = DateTime.MinValue;
            StartDate = DateTime.MaxValue;
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
        }
        /// <summary>
        /// Reloads the four Y range lists, for example after a configuration load.
        /// </summary>
        public void RefreshOnLoadConfig()
        {
            UpdateRangeLists();
        }
        /// <summary>
        /// Fills each list from the menu by its regid; both RMS (0) and percent (1) lists are
        /// refreshed.
        /// </summary>
        private void UpdateRangeLists()
        {
            for (int i = 0; i < 2; i++)
            {
                m_YAxisRangeMenu.GetRangeList(ref m_VRangeList[i]);
                m_YAxisRangeMenu.GetRangeList(ref m_IRangeList[i]);
            }
        }
        /// <summary>
        /// Loads this chart's annotations and range lists, then resets all four axis settings to a
        /// fresh default. Always returns true.
        /// </summary>
        public bool Import()
        {
            m_c1Chart1Annot.Load(AnnotationFile.ChartID.THD);
            UpdateRangeLists();
            for (int i = 0; i < 2; i++)
            {
                m_VAxisRanges[i] = new YAxisRangeMenu.AxisRange();
                m_IAxisRanges[i] = new YAxisRangeMenu.AxisRange();
            }
            // Seeds menu slot 0 with voltage and slot 1 with current percent ranges, since
            // m_RMSMode starts false. FillChart later reassigns the slots by channel kind.
            m_YAxisRangeMenu.SetValues(0, m_VAxisRanges[1], m_VRangeList[1]);
            m_YAxisRangeMenu.SetValues(1, m_IAxisRanges[1], m_IRangeList[1]);
            return true;
        }
        public bool NoData()
        {
            // Only the V1 file is checked, as .lgd or .log.
            return !ChanFileExists(1);
        }
        /// <summary>
        /// Enables each channel checkbox whose log exists and checks only L1-G (when its log
        /// exists) and Total; when the L1-G log is absent, no channel starts checked. m_InitChans
        /// holds off a redraw for each box.
        /// </summary>
        public void FillForm()
        {
            m_InitChans = true;
            for (int i = 0; i < m_ChanCheckBoxes.Length; i++)
            {
                m_ChanCheckBoxes[i].Enabled = ChanFileExists(i + 1);
                m_ChanCheckBoxes[i].Checked = (i == 0) && m_ChanCheckBoxes[i].Enabled;
            }
            for (int i = 0; i < m_ValCheckBoxes.Length; i++)
                m_ValCheckBoxes[i].Checked = (i == 2);
            m_InitChans = false;
            // The day list must be filled before a selection can be made; FillDateListBox also
            // clears m_NoData.
            FillDateListBox();
            // A change of selection raises listBox1_SelectedIndexChanged, which draws the chart
            // for Full Range.
            if (listBox1.Items.Count > 0) listBox1.SelectedIndex = 0;
        }
        /// <summary>
        /// MinValue as the zoom start means "not zoomed". The window is then the full logged range,
        /// or the selected day from midnight to midnight.
        /// </summary>
        public void GetZoomStartEnd(ref DateTime dtStart, ref DateTime dtEnd)
        {
            dtStart = m_ZoomStart;
            dtEnd = m_ZoomEnd;
            if (dtStart == DateTime.MinValue)
            {
                // No selection is treated like Full Range.
                if (listBox1.SelectedItem == null || Convert.ToString(listBox1.SelectedItem) == MainForm.FULL_RANGE)
                {
                    dtStart = StartDate;
                    dtEnd = EndDate;
                }
                else
                {
                    // A selected day runs from its midnight to the next, for example day D 00:00
                    // to D+1 00:00.
                    dtStart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                    dtEnd = dtStart.AddDays(1.0);
                }
            }
        }
        /// <summary>
        /// Adds a window to history after the current entry and redraws. For example, with history
        /// [full, A, B] at index 1, adding C gives [full, A, C] at index 2.
        /// </summary>
        public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
        {
            // Re-setting the window already shown adds no history entry.
            if (m_ZoomStart == dtStart && m_ZoomEnd == dtEnd) return;
            ZoomIdx++;
            ZoomSet(ZoomIdx, dtStart, dtEnd);
            FillChart();
        }
        public void SetPicSaveType(PictureButton.SaveType pt)
        {
            // Sets the capture button's save target, such as clipboard or file.
            butCapture.SavingType = pt;
        }
        /// <summary>
        /// Applies a report page's channels, values, mode and Y ranges to the on-screen controls.
        /// </summary>
        public void SetupCharts(ScriptReportDefs.THDPage thdpage)
        {
            // Blocks the redraw each checkbox change would start, so the chart is drawn once by
            // FillChart at the end.
            m_InitChans = true;
            for (int i = 0; i < m_ChanCheckBoxes.Length; i++)
                m_ChanCheckBoxes[i].Checked = thdpage.channels.Contains(i + 1);
            chkOdd.Checked = thdpage.odd;
            chkEven.Checked = thdpage.even;
            chkTotal.Checked = thdpage.total;
            chkMax.Checked = thdpage.max;
            m_RMSMode = thdpage.rmsmode;
            // Only the range entry for the page's mode changes; the other mode keeps its settings.
            int ax = m_RMSMode ? 0 : 1;
            m_VAxisRanges[ax].auto = thdpage.voltyaxisauto;
            // Auto axes get empty min and max strings.
            m_VAxisRanges[ax].min = thdpage.voltyaxisauto ? "" : thdpage.voltyaxismin;
            m_VAxisRanges[ax].max = thdpage.voltyaxisauto ? "" : thdpage.voltyaxismax;
            m_IAxisRanges[ax].auto = thdpage.curryaxisauto;
            m_IAxisRanges[ax].min = thdpage.curryaxisauto ? "" : thdpage.curryaxismin;
            m_IAxisRanges[ax].max = thdpage.curryaxisauto ? "" : thdpage.curryaxismax;
            m_InitChans = false;
            FillChart();
        }
        #endregion

        #region Log File I/O
        /// <summary>
        /// True when either the binary (.lgd) or the text (.log) form of the channel's log exists.
        /// </summary>
        private bool ChanFileExists(int chan)
        {
            string fbase = GetChanFileBase(chan);
            return File.Exists(fbase + ".lgd") || File.Exists(fbase + ".log");
        }
        /// <summary>
        /// Builds the log path without extension. For example, channel 4 gives site folder\THDV4
        /// and channel 8 gives site folder\THDI2.
        /// </summary>
        private string GetChanFileBase(int chan)
        {
            string fname = SitePanel.GetSitePath() + "\\THD";
            if (chan > 6)
                return fname + "I" + (chan - 6).ToString();
            return fname + "V" + chan.ToString();
        }

        /// <summary>
        /// Reads the records of one log (fbase + ".log" in preference to ".lgd") that fall in
        /// dtStart..dtEnd. Each record is a time and nvals floats, and a time of all ones carries a
        /// new log interval. Where readings stop for more than one and a half intervals a gap
        /// record (all float.MaxValue) is added, so the chart line breaks there. Returns the last
        /// log interval in seconds, or -1 when the log is missing or unreadable.
        /// </summary>
        public static int ReadLogFile(string fbase, int nvals, DateTime dtStart, DateTime dtEnd, List<DateTime> dtlist, List<float[]> vallist)
        {
            // Stays 0 until an interval marker is read; while it is 0, AddLogRecord adds no gap
            // records.
            int interval = 0;
            // Time of the previous record, kept also for records outside the window, so a gap just
            // inside the window start is still found.
            DateTime last = DateTime.MinValue;
            // The text form is read when both forms exist.
            if (File.Exists(fbase + ".log"))
            {
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(fbase + ".log");
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.StartsWith(SymmCompLogs.LOG_INTERVAL_STRING))
                            interval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                        // Header and comment lines start with ','; a data line starts with its date and a tab.
                        if (line == "" || line[0] == ',' || line.IndexOf('\t') <= 0)
                            continue;
                        // fields[0] is the date and fields[1..nvals] the values. Missing or empty
                        // fields become float.MaxValue, which GetVal treats as no data. For
                        // example, with nvals of 6 a line of four fields fills three values and
                        // leaves three at MaxValue.
                        string[] fields = line.Split('\t');
                        float[] vals = new float[nvals];
                        for (int i = 0; i < nvals; i++)
                        {
                            vals[i] = float.MaxValue;
                            if (i + 1 < fields.Length && fields[i + 1] != "")
                                vals[i] = Convert.ToSingle(fields[i + 1]);
                        }
                        // The date is parsed with the current culture through Convert.ToDateTime.
                        DateTime dt = Convert.ToDateTime(fields[0]);
                        AddLogRecord(dt, vals, interval, ref last, dtStart, dtEnd, dtlist, vallist);
                    }
                }
                catch (Exception e)
                {
                    // Any parse or read error ends the file with a message box and -1; records
                    // added before the error stay in the caller's lists.
                    Console.WriteLine(e);
                    MessageBox.Show("Error reading file: " + fbase + ".log", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
                finally
                {
                    if (sr != null) sr.Close();
                }
            }
            else if (File.Exists(fbase + ".lgd"))
            {
                // Open with read sharing; a null stream is reported as -1 without a message.
                Stream s = Utils.MyFileOpen(fbase + ".lgd", FileMode.Open, FileAccess.Read, FileShare.Read);
                if (s == null) return -1;
                BinaryReader br = new BinaryReader(s);
                FileHeader hdr = new FileHeader();
                // The header must read before any record; a negative result closes the file and
                // returns -1.
                if (hdr.ReadBinaryHeader(br) < 0)
                {
                    br.Close();
                    s.Close();
                    MessageBox.Show("Error reading file: " + fbase + ".lgd");
                    return -1;
                }
                // Loops only while a whole record remains: a 4-byte time plus 4 bytes per value,
                // which is 28 bytes for 6 values. A shorter tail is ignored.
                while (s.Length - s.Position >= 4 + 4 * nvals)
                {
                    uint t = br.ReadUInt32();
                    // A time of all ones marks an interval record. Its first value slot holds the
                    // new interval as an int, and the other slots are skipped so the next record
                    // starts aligned.
                    if (t == uint.MaxValue)
                    {
                        interval = br.ReadInt32();
                        br.ReadBytes(4 * nvals - 4);
                        continue;
                    }
                    float[] vals = new float[nvals];
                    for (int i = 0; i < nvals; i++)
                        vals[i] = br.ReadSingle();
                    // Record times are seconds since 1970, shifted by MainForm.m_TimeOffsetSecs
                    // before conversion.
                    AddLogRecord(Utils.Time_T2DateTime(t + (uint)MainForm.m_TimeOffsetSecs), vals, interval, ref last, dtStart, dtEnd, dtlist, vallist);
                }
                br.Close();
                s.Close();
            }
            else
                return -1;
            // Falls back to 300 seconds when the log had no interval marker. -1 is kept only for
            // missing or unreadable logs.
            return (interval > 0) ? interval : 300;
        }
        private static void AddLogRecord(DateTime dt, float[] vals, int interval, ref DateTime last, DateTime dtStart, DateTime dtEnd,
                                         List<DateTime> dtlist, List<float[]> vallist)
        {
            // A gap is marked when the previous record is more than one and a half intervals back.
            // For example, with an interval of 300, records at 10:00 and 10:20 are 1200 s apart
            // (over 450), so a gap record at 10:05 goes in before the 10:20 one.
            if (last != DateTime.MinValue && interval > 0 && dt.Subtract(last).TotalSeconds > interval * 1.5)
            {
                DateTime gapdt = last.AddSeconds(interval);
                // The gap record is kept only when its own time falls inside the window.
                if (gapdt >= dtStart && gapdt <= dtEnd)
                {
                    float[] gap = new float[vals.Length];
                    for (int i = 0; i < gap.Length; i++)
                        gap[i] = float.MaxValue;
                    dtlist.Add(gapdt);
                    vallist.Add(gap);
                }
            }
            // Updated for every record, inside the window or not.
            last = dt;
            if (dt >= dtStart && dt <= dtEnd)
            {
                dtlist.Add(dt);
                vallist.Add(vals);
            }
        }

        /// <summary>
        /// One value of a record for plotting: float.MaxValue (a gap) when missing or when the
        /// fundamental is below minfund, else RMS or percent of the fundamental.
        /// </summary>
        private float GetVal(float[] rec, int validx, bool rmsmode, float minfund)
        {
            // Index 0 of each record is the fundamental. For example, a fundamental of 120 with a
            // total of 3.6 plots 3.6 in RMS mode and 3.6 / 120 × 100 = 3.0 in percent mode; a Max
            // % of 2.5 plots 2.5 in percent mode and 2.5 × 120 / 100 = 3.0 in RMS mode.
            float fund = rec[0];
            float val = rec[validx];
            if (val == float.MaxValue || float.IsNaN(val) || fund == float.MaxValue || float.IsNaN(fund) || fund < minfund)
                return float.MaxValue;
            // Max is read from Max %, so it is turned back into RMS.
            if (validx == 5)
                return rmsmode ? val * fund / 100.0f : val;
            return rmsmode ? val : val / fund * 100.0f;
        }

        private void FillDateListBox()
        {
            // Sets the logged range from the first channel, in order 1 to 9, whose log reads with
            // at least one record; later channels are not consulted once one is found.
            StartDate = DateTime.MaxValue;
            EndDate = DateTime.MinValue;
            for (int chan = 1; chan <= ChanLabels.Length && StartDate == DateTime.MaxValue; chan++)
            {
                List<DateTime> dtlist = new List<DateTime>();
                List<float[]> vallist = new List<float[]>();
                // Reads the whole log, MinValue to MaxValue. A gap record is never first or last,
                // so the first and last entries are real readings.
                if (ReadLogFile(GetChanFileBase(chan), THDLogFile.NUM_VALS, DateTime.MinValue, DateTime.MaxValue, dtlist, vallist) < 0 || dtlist.Count == 0)
                    continue;
                StartDate = dtlist[0];
                EndDate = dtlist[dtlist.Count - 1];
            }
            // The list always starts with Full Range, followed by one entry per calendar day.
            listBox1.Items.Clear();
            listBox1.Items.Add(MainForm.FULL_RANGE);
            // Day entries run from the start day's midnight while not past EndDate. For example, a
            // span from D 22:00 to D+2 01:00 lists D, D+1 and D+2.
            for (DateTime dt = StartDate.Date; dt <= EndDate; dt = dt.AddDays(1f))
            {
                m_NoData = false;
                listBox1.Items.Add(dt.Date);
            }
        }
        #endregion

        #region Chart Drawing
        /// <summary>
        /// Collects the on-screen settings into a ChartCfg for drawing, printing and export. An
        /// unzoomed view is already resolved to the full range or selected day here.
        /// </summary>
        private ChartCfg GetChartCfg()
        {
            ChartCfg chartcfg = new ChartCfg();
            GetZoomStartEnd(ref chartcfg.dtstart, ref chartcfg.dtend);
            for (int i = 0; i < m_ChanCheckBoxes.Length; i++)
            {
                if (m_ChanCheckBoxes[i].Checked)
                    chartcfg.channellist.Add(i + 1);
            }
            for (int i = 0; i < m_ValCheckBoxes.Length; i++)
                chartcfg.vals[i] = m_ValCheckBoxes[i].Checked;
            chartcfg.rmsmode = m_RMSMode;
            // The axis settings come from the entry for the current mode.
            int ax = m_RMSMode ? 0 : 1;
            chartcfg.voltaxis = m_VAxisRanges[ax];
            chartcfg.curraxis = m_IAxisRanges[ax];
            return chartcfg;
        }

        private void FillChart()
        {
            // Nothing is drawn before the logs are scanned or while checkboxes are being set in
            // bulk.
            if (m_NoData || m_InitChans)
            {
                return;
            }
            Cursor ox = Cursor;
            Cursor = Cursors.WaitCursor;
            ChartCfg chartcfg = GetChartCfg();
            FillChart(c1Chart1, chartcfg);
            // The date label and both zoom pickers show the window just drawn, so Set starts from
            // the current view.
            labDate.Text = chartcfg.dtstart.ToString("MMM dd, yy HH:mm") + " - " + chartcfg.dtend.ToString("MMM dd, yy HH:mm");
            dtZoomStart.Value = chartcfg.dtstart;
            dtZoomEnd.Value = chartcfg.dtend;

            // The range menu edits the ranges of the axes shown.
            int ax = m_RMSMode ? 0 : 1;
            bool hasv = HasVolts(chartcfg);
            bool hasi = HasCurrs(chartcfg);
            // Menu slot 0 edits AxisY and slot 1 edits AxisY2, which is only in use when both
            // channel kinds are shown. For example, with only I1 and I2 checked, current ranges go
            // to slot 0 and Y2 is inactive.
            m_YAxisRangeMenu.SetY2Active(hasv && hasi);
            // With no channel checked, slot 0 still gets the voltage ranges, matching the axis
            // title FillChart(C1Chart, ChartCfg) sets.
            if (hasv || !hasi)
                m_YAxisRangeMenu.SetValues(0, m_VAxisRanges[ax], m_VRangeList[ax]);
            if (hasi)
                m_YAxisRangeMenu.SetValues(hasv ? 1 : 0, m_IAxisRanges[ax], m_IRangeList[ax]);

            // The stored tooltip refers to series that have just been replaced.
            m_c1Chart1Annot.ClearLastToolTip();
            Cursor = ox;
            DrawForm();
        }
        private static bool HasVolts(ChartCfg chartcfg)
        {
            return chartcfg.channellist.Exists(c => c <= 6);
        }
        private static bool HasCurrs(ChartCfg chartcfg)
        {
            return chartcfg.channellist.Exists(c => c > 6);
        }

        /// <summary>
        /// Voltage series go to group 0 (AxisY); current series go to group 1 (AxisY2) when
        /// voltages are plotted too, else to group 0.
        /// </summary>
        private void FillChart(C1Chart ch, ChartCfg chartcfg)
        {
            // Only a ChartCfg still holding MinValue, such as one built from a script, reaches
            // this; the resolved dates are written back into chartcfg for the caller's labels.
            if (chartcfg.dtstart == DateTime.MinValue)
            {
                chartcfg.dtstart = StartDate;
                chartcfg.dtend = EndDate;
            }
            DateTime dtStart = chartcfg.dtstart;
            DateTime dtEnd = chartcfg.dtend;
            bool hasv = HasVolts(chartcfg);
            bool hasi = HasCurrs(chartcfg);
            // Both groups are cleared before the empty-window check, so an empty or reversed
            // window leaves a blank chart with its axes unchanged.
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
            if (dtStart >= dtEnd)
                return;

            // The window is split into about 800 buckets for SymmCompLogs.CompVal, with at least
            // one second each. For example, a one-day window of 86400 s gives 108-second buckets.
            int cmpsecs = (int)dtEnd.Subtract(dtStart).TotalSeconds / 800;
            if (cmpsecs < 1) cmpsecs = 1;
            int nseries = 0;
            for (int c = 0; c < chartcfg.channellist.Count; c++)
            {
                int chan = chartcfg.channellist[c];
                List<DateTime> dtlist = new List<DateTime>();
                List<float[]> reclist = new List<float[]>();
                // Each selected log is read again on every redraw, limited to the window; a
                // missing or unreadable log adds no series.
                int interval = ReadLogFile(GetChanFileBase(chan), THDLogFile.NUM_VALS, dtStart, dtEnd, dtlist, reclist);
                if (interval < 0)
                    continue;
                // The last channel read sets the interval used to check drag zooms.
                m_LogInterval = interval;
                bool curr = chan > 6;
                float minfund = curr ? AMPS_MINFUND : VOLTS_MINFUND;
                for (int v = 0; v < ValLabels.Length; v++)
                {
                    if (!chartcfg.vals[v])
                        continue;
                    List<DateTime> datevals = new List<DateTime>();
                    List<float> plotvals = new List<float>();
                    // Running state that CompVal carries from one record to the next within this
                    // series.
                    float min = float.MaxValue, max = float.MinValue;
                    DateTime dtmin = DateTime.MaxValue, dtmax = DateTime.MaxValue;
                    // End of the first bucket.
                    DateTime cmpdt = dtStart.AddSeconds(cmpsecs);
                    for (int i = 0; i < dtlist.Count; i++)
                    {
                        float val = GetVal(reclist[i], ValIdx[v], chartcfg.rmsmode, minfund);
                        // Gap values (float.MaxValue) go through CompVal like readings.
                        SymmCompLogs.CompVal(val, dtlist[i], ref cmpdt, cmpsecs, ref datevals, ref plotvals, ref min, ref max, ref dtmin, ref dtmax);
                    }
                    if (dtlist.Count > 0)
                        SymmCompLogs.CompVal(float.MaxValue, dtlist[dtlist.Count - 1], ref cmpdt, cmpsecs, ref datevals, ref plotvals, ref min, ref max, ref dtmin, ref dtmax);

                    ChartDataSeries cseries = new ChartDataSeries();
                    ChartSymbolStyle sbsty = new ChartSymbolStyle();
                    ChartLineStyle lnsty = new ChartLineStyle();
                    sbsty.Shape = SymbolShapeEnum.None;
                    cseries.SymbolStyle = sbsty;
                    cseries.Display = SeriesDisplayEnum.Show;
                    // Colours follow the running series count across all channels and values,
                    // wrapping round the table, so a series' colour depends on which others are
                    // checked.
                    lnsty.Color = SymmCompLogs.SeriesColorTable[nseries % SymmCompLogs.SeriesColorTable.Length];
                    lnsty.Thickness = 2;
                    lnsty.Pattern = LinePatternEnum.Solid;
                    cseries.LineStyle = lnsty;
                    // For example, "L1-L2 Total" or "I2 Max".
                    cseries.Label = ChanLabels[chan - 1] + " " + ValLabels[v];
                    cseries.X.CopyDataIn(datevals.ToArray());
                    cseries.Y.CopyDataIn(plotvals.ToArray());
                    // Current series move to group 1 only when voltage series share the chart.
                    int grpidx = (curr && hasv) ? 1 : 0;
                    ch.ChartGroups.ChartGroupsCollection[grpidx].ChartData.SeriesList.Add(cseries);
                    nseries++;
                }
            }

            // One second is taken off the end, so a whole-day window gets hour:minute labels.
            TimeSpan ts = dtStart.Subtract(dtEnd.AddSeconds(-1.0));
            ch.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            // For example, a three-minute window shows seconds, and a whole day (just under one
            // day once a second is taken off) shows hours and minutes.
            if (Math.Abs(ts.TotalMinutes) < 5)
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            else if (Math.Abs(ts.TotalDays) < 1)
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            else
                ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
            ch.ChartArea.AxisX.AutoMajor = true;
            ch.ChartArea.AxisX.AutoMinor = false;
            ch.ChartArea.AxisX.UnitMinor = 0;
            // The X axis spans the whole window even where the data starts later or ends sooner.
            ch.ChartArea.AxisX.Min = dtStart.ToOADate();
            ch.ChartArea.AxisX.Max = dtEnd.ToOADate();
            string vtext = chartcfg.rmsmode ? "RMS Volts" : "Volts % of Fundamental";
            string itext = chartcfg.rmsmode ? "RMS Amps" : "Amps % of Fundamental";
            // The AxisY title follows what group 0 holds: voltage when any voltage channel or no
            // channel is chosen, otherwise current.
            ch.ChartArea.AxisY.Text = (hasv || !hasi) ? vtext : itext;
            ch.ChartArea.AxisY2.Text = itext;
            ch.ChartArea.AxisY2.Visible = hasv && hasi;

            // Ranges are set after all series are added, because SetYRange scans the group's
            // plotted points.
            if (hasv || !hasi)
                SetYRange(ch, ch.ChartArea.AxisY, 0, chartcfg.voltaxis, dtStart, dtEnd);
            if (hasi)
                SetYRange(ch, hasv ? ch.ChartArea.AxisY2 : ch.ChartArea.AxisY, hasv ? 1 : 0, chartcfg.curraxis, dtStart, dtEnd);
            // Major units are worked out after the ranges they depend on.
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
            Utils.MyRedraw(ch);
        }

        /// <summary>
        /// A fixed range from the Y-axis menu is used when it applies, otherwise the data span
        /// padded by 10% at both ends and never below 0.
        /// </summary>
        private void SetYRange(C1Chart ch, Axis axis, int grpidx, YAxisRangeMenu.AxisRange ar, DateTime dtStart, DateTime dtEnd)
        {
            float chmin = 0, chmax = 0;
            // chmin and chmax are the plotted extremes inside the window, or 0 and 1 when the
            // group has none.
            GetMinMax(ch, dtStart, dtEnd, ref chmin, ref chmax, grpidx);
            if (!ar.auto)
            {
                float dmin = float.MaxValue;
                float dmax = float.MinValue;
                // A fixed range is used only when GetRangeValues accepts it; otherwise the
                // automatic range below applies.
                if (YAxisRangeMenu.GetRangeValues(ar, chmin, chmax, ref dmin, ref dmax))
                {
                    axis.SetMinMax(dmin, dmax);
                    return;
                }
            }
            float diff = chmax - chmin;
            // A flat trace still gets a span to pad.
            if (diff <= 0) diff = Math.Max(Math.Abs(chmax), 1.0F);
            // For example, data from 2 to 4 gives an axis of 1.8 to 4.2; a flat trace at 3 gives a
            // span of 3 and an axis of 2.7 to 3.3; data from 0.2 to 5.2 pads low to -0.3, which is
            // raised to 0.
            float low = chmin - diff * 0.1F;
            if (low < 0.0F) low = 0.0F;
            axis.SetMinMax(low, chmax + diff * 0.1F);
        }
        private void GetMinMax(C1Chart ch, DateTime dtStart, DateTime dtEnd, ref float min, ref float max, int grpidx)
        {
            // Scans every point of every series in the group, skipping gaps and points outside the
            // window.
            int n = ch.ChartGroups.ChartGroupsCollection[grpidx].ChartData.SeriesList.Count;
            min = float.MaxValue;
            max = float.MinValue;
            for (int i = 0; i < n; i++)
            {
                ChartDataSeries cs = ch.ChartGroups.ChartGroupsCollection[grpidx].ChartData.SeriesList[i];
                for (int j = 0; j < cs.Length; j++)
                {
                    DateTime x = (DateTime)cs.X[j];
                    float y = (float)cs.Y[j];
                    if (x >= dtStart && x <= dtEnd && y != float.MaxValue)
                    {
                        if (y < min) min = y;
                        if (y > max) max = y;
                    }
                }
            }
            // With no real point, the range is 0 to 1, which SetYRange pads to 0 to 1.1.
            if (min == float.MaxValue)
            {
                min = 0;
                max = 1;
            }
        }

        private void DrawForm()
        {
            // Lays out the chart panel and the column of controls to its right; runs on every form
            // paint.
            Rectangle rcDisplay = this.DisplayRectangle;
            Rectangle rcClient = this.ClientRectangle;
            // By default the panel fills the client area, less the zoom settings box below and the
            // width of the right column.
            int panelHgt = rcClient.Height - grpZoomSettings.Height - 24;
            int panelWid = rcClient.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36;
            // Size priority: a script image size first, then the fixed chart size when full-size
            // mode is off, otherwise the window.
            if (m_ChartSizeImage)
                ChartSizeDialog.InchToPixels(m_ChartSizeHoriz, m_ChartSizeVert, MainForm.m_ChartSizeDef, ref panelWid, ref panelHgt);
            else if (!MainForm.m_ChartSizeFull)
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref panelWid, ref panelHgt);
            // Height of the right column stacked as placed below, so a full-size panel is never
            // shorter than the controls beside it.
            int minHgt = grpChans.Height + 8 + grpVals.Height + 8 + labDateList.Height + 2 + listBox1.Height + 8 + butResetZoom.Height;
            // The minimums apply only in full-size mode; fixed and script sizes are kept as
            // computed.
            if (MainForm.m_ChartSizeFull && !m_ChartSizeImage)
            {
                if (panelHgt < minHgt) panelHgt = minHgt;
                if (panelWid < grpZoomSettings.Width) panelWid = grpZoomSettings.Width;
            }
            panel1.Location = new Point(rcDisplay.X + 12, rcDisplay.Top + 8);
            panel1.Size = new Size(panelWid, panelHgt);
            // Title and date label are centred across the panel, each 8 pixels below the one
            // above.
            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);

            c1Chart1.BeginUpdate();
            c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
            c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);
            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new Point(0, 0);
            // The legend sits under the chart area, so the area's height leaves room for it.
            c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2,
                                                 c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);
            c1Chart1.EndUpdate();

            // The right column starts 12 pixels right of the panel, and each control sits below
            // the one before.
            grpChans.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
            grpVals.Location = new Point(grpChans.Location.X, grpChans.Location.Y + grpChans.Height + 8);
            labDateList.Location = new Point(grpChans.Location.X, grpVals.Location.Y + grpVals.Height + 8);
            listBox1.Location = new Point(labDateList.Location.X, labDateList.Location.Y + labDateList.Height + 2);
            butZoomBack.Location = new Point(listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
            butRMSPerc.Location = new Point(butResetZoom.Location.X, butZoomBack.Location.Y + butZoomBack.Height + 8);
            // The button names the mode a click switches to.
            butRMSPerc.Text = m_RMSMode ? "Percent" : "RMS";
            butExport.Location = new Point(butRMSPerc.Location.X, butRMSPerc.Location.Y + butRMSPerc.Height + 8);
            butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2,
                                            butExport.Location.Y + butExport.Height + 8);
            // The print button is only shown and placed for in-house use.
            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
                butPrint.Location = new Point(butRMSPerc.Location.X, butCapture.Location.Y + butCapture.Height + 8);
            // The zoom settings box is centred under the panel.
            grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - grpZoomSettings.Width) / 2, panel1.Location.Y + panel1.Height + 8);
        }
        #endregion

        #region Zoom
        private void RefreshZoomButtons()
        {
            // Forward is enabled only when later history exists, back only past entry 0, and reset
            // only when there is more than the base entry.
            butZoomForward.Enabled = (ZoomIdx < (ZoomList.Count - 1));
            butResetZoom.Enabled = (ZoomList.Count > 1);
            butZoomBack.Enabled = (ZoomIdx > 0);
        }
        /// <summary>
        /// ZoomList works like browser history, as in HarmonicLogs: setting an index inside the
        /// list overwrites that entry and drops every later one. Entry 0 holding MinValue/MaxValue
        /// means "not zoomed".
        /// </summary>
        private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
        {
            // For example, with history [full, A, B, C], ZoomSet(1, X) leaves [full, X] at index
            // 1, while ZoomSet(4, X) appends X. Callers never pass an index beyond the list's end.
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
                // Number of entries after the new index; all of them are removed.
                int i = ZoomList.Count - ZoomIdx - 1;
                if (i > 0)
                    ZoomList.RemoveRange(ZoomIdx + 1, i);
            }
            m_ZoomStart = dtstart;
            m_ZoomEnd = dtend;
            RefreshZoomButtons();
        }
        /// <summary>
        /// Steps through the history. With a single day selected, the entry keeps its time of day
        /// and length on the selected day.
        /// </summary>
        private void ZoomStep(int step)
        {
            // Moves only the shown window; the history entries themselves are unchanged.
            ZoomIdx += step;
            if (Convert.ToString(listBox1.SelectedItem) == MainForm.FULL_RANGE || ZoomList[ZoomIdx].start == DateTime.MinValue)
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                // For example, an entry of 10:00 to 12:00 shown while day D is selected becomes D
                // 10:00 to D 12:00, even if it was recorded on another day.
                m_ZoomStart = Convert.ToDateTime(listBox1.SelectedItem).Date.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start));
            }
            RefreshZoomButtons();
            FillChart();
        }
        private void butZoomBack_Click(object sender, System.EventArgs e)
        {
            // Keeps ZoomIdx from leaving the list, since ZoomStep indexes it unchecked.
            if (ZoomIdx == 0) return;
            ZoomStep(-1);
        }
        private void butZoomForward_Click(object sender, System.EventArgs e)
        {
            if ((ZoomIdx + 1) >= ZoomList.Count) return;
            ZoomStep(1);
        }
        private void butResetZoom_Click(object sender, System.EventArgs e)
        {
            // Drops all zoom history.
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            FillChart();
        }
        private void butSetZoom_Click(object sender, System.EventArgs e)
        {
            // Equal start and end pass this check; ZoomAdd ignores a window equal to the one
            // shown, and an empty window draws nothing.
            if (dtZoomStart.Value > dtZoomEnd.Value)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            ZoomAdd(dtZoomStart.Value, dtZoomEnd.Value);
        }
        private void butSetAll_Click(object sender, System.EventArgs e)
        {
            if (dtZoomStart.Value > dtZoomEnd.Value)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            // Sends the window to MainForm.ZoomSetAll instead of zooming only this chart.
            MainForm.Get().ZoomSetAll(dtZoomStart.Value, dtZoomEnd.Value);
        }
        private bool ChartXToDate(int x, ref DateTime dt)
        {
            // Converts with group 0 unless it has no series, then with group 1; false when both
            // are empty or the conversion fails.
            int idx = 0;
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                if (c1Chart1.ChartGroups[1].ChartData.SeriesList.Count == 0) return false;
                idx = 1;
            }
            double xdata = 0, ydata = 0;
            if (!c1Chart1.ChartGroups[idx].CoordToDataCoord(x, 0, ref xdata, ref ydata)) return false;
            // The X data is an OLE automation date, as set on the X axis by FillChart.
            dt = DateTime.FromOADate(xdata);
            return true;
        }
        private int ClampToPlot(int x)
        {
            // Clamps a pixel x to the plot area. For example, with a plot starting at x 50 and 400
            // wide, x 20 becomes 50 and x 600 becomes 450.
            int xstart = c1Chart1.ChartArea.PlotArea.Location.X;
            int xend = xstart + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (x < xstart) return xstart;
            if (x > xend) return xend;
            return x;
        }
        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            // Annotations get the click first; when they take it, the chart-size items are added
            // to the context menu they opened.
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
                return;
            }
            // A right-click the Y range menu handles ends here; other right-clicks and middle
            // clicks do nothing more.
            if (e.Button == MouseButtons.Right && m_YAxisRangeMenu.MouseDown(sender, e) == true) return;
            if (e.Button != MouseButtons.Left) return;
            // The plot width is negative before the chart has laid out; no drag starts then.
            if (c1Chart1.ChartArea.PlotArea.Size.Width < 0) return;
            int xcoord = ClampToPlot(e.X);
            // The drag anchor goes into m_ZoomStartt, so the window shown stays until release.
            if (!ChartXToDate(xcoord, ref m_ZoomStartt)) return;
            m_ZoomActive = true;
            // Both rubber-band ends start at the same clamped pixel.
            m_ZoomStartX = m_ZoomEndX = xcoord;
        }
        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseMove(e)) return;
            if (m_ZoomActive)
            {
                // A move without the left button down ends the drag, for example when the button
                // was released outside the chart.
                if (e.Button != MouseButtons.Left) m_ZoomActive = false;
                else
                {
                    m_ZoomEndX = ClampToPlot(e.X);
                    // Invalidate raises c1Chart1_PaintPlotArea, which redraws the rubber band.
                    c1Chart1.Invalidate();
                }
                return;
            }
            Cursor cvar = this.Cursor;
            if (m_c1Chart1Annot.AnnotCursor(e, ref cvar))
                this.Cursor = cvar;
        }
        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseUp(e)) return;
            if (!m_ZoomActive) return;
            m_ZoomActive = false;
            DateTime dstart = m_ZoomStartt;
            DateTime dend = DateTime.MinValue;
            if (!ChartXToDate(ClampToPlot(e.X), ref dend)) return;
            // Swapping the ends lets a drag run right to left.
            if (dstart >= dend)
            {
                DateTime tmp = dstart;
                dstart = dend;
                dend = tmp;
            }
            // A drag only zooms when it spans more than five log intervals.
            if ((dend.Subtract(dstart).TotalSeconds / m_LogInterval) > 5)
            {
                // Drag ends are clamped to the X axis range shown.
                if (dstart < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min)) dstart = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
                if (dend > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max)) dend = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);
                // Advancing before ZoomSet makes the new window replace any forward history.
                ZoomIdx++;
                ZoomSet(ZoomIdx, dstart, dend);
            }
            // Redraws in every case, which also clears the rubber band now that m_ZoomActive is
            // false.
            FillChart();
        }
        private void c1Chart1_PaintPlotArea(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The watermark is drawn over the clip rectangle before the rubber band.
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
            if (!m_ZoomActive) return;
            Pen p1 = new Pen(Color.DarkGray);
            p1.Width = 2.0F;
            // The band spans from the smaller x across the full plot height, whichever way the
            // drag runs.
            int xcoord = Math.Min(m_ZoomStartX, m_ZoomEndX);
            Rectangle r = new Rectangle(xcoord, c1Chart1.ChartArea.PlotArea.Location.Y,
                                        Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p1, r);
        }
        #endregion

        #region User Interface
        private void Size_Click(object sender, EventArgs e)
        {
            // The dialog calls ResizeChart, which turns off full-size mode; the menu is cleared so
            // the items are not duplicated on the next right-click.
            new ChartSizeDialog { m_ChartSizeDef = MainForm.m_ChartSizeDef, m_RedrawChartFunc = new RedrawChart(ResizeChart) }.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }
        private void FullScreen_Click(object sender, EventArgs e)
        {
            // Full-size mode is a MainForm setting shared by all chart views.
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }
        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is rebuilt on each right-click, offering Full Size only while full-size
                // mode is off.
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (MainForm.m_ChartSizeFull == false)
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
            }
        }
        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            // PointIndex is negative when the mouse is not on a data point.
            if (e.PointIndex >= 0)
            {
                ChartDataSeries s = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                string meg = Convert.ToDateTime((object)s.X[e.PointIndex]).ToString("MMM dd, yy HH:mm:ss");
                meg += "\r\n" + s.Label + " : ";
                float val = Convert.ToSingle((object)s.Y[e.PointIndex]);
                // A gap point shows its time and label with an empty value.
                if (val != float.MaxValue)
                    meg += val.ToString("0.00");
                e.TooltipText = meg;
                // Kept so the annotation helper can place a note at this point.
                m_c1Chart1Annot.SetLastToolTip(e, meg, 0, s);
            }
        }
        private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int xstart = c1Chart1.ChartArea.PlotArea.Location.X;
            int xend = xstart + c1Chart1.ChartArea.PlotArea.Size.Width;
            // Double-clicks left or right of the plot are ignored; inside, the event log view is
            // moved to that time.
            if (e.X < xstart || e.X > xend) return;
            DateTime dt = DateTime.MinValue;
            if (ChartXToDate(e.X, ref dt))
                MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
        }
        private void c1Chart1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Annotations are drawn on every chart paint.
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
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
        private void Chan_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by all nine channel and four value checkboxes; FillChart skips the redraw
            // while m_InitChans is set.
            FillChart();
        }
        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The index is -1 while FillDateListBox empties the list.
            if (listBox1.SelectedIndex == -1) return;
            if (Convert.ToString(listBox1.SelectedItem) == MainForm.FULL_RANGE)
            {
                // Choosing Full Range clears all zoom history.
                if (m_ZoomStart != DateTime.MinValue)
                    ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            }
            else if (m_ZoomStart != DateTime.MinValue)
            {
                // Switching days keeps an active zoom window's time of day and length.
                TimeSpan ts = m_ZoomEnd.Subtract(m_ZoomStart);
                // For example, a zoom of D 14:00 to 16:00 becomes D+3 14:00 to 16:00 when day D+3
                // is chosen; the history list is not changed. Without a zoom, GetZoomStartEnd
                // simply uses the new day.
                m_ZoomStart = Convert.ToDateTime(listBox1.SelectedItem).Date.Add(m_ZoomStart.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(ts);
            }
            FillChart();
        }
        private void butRMSPerc_Click(object sender, System.EventArgs e)
        {
            // Switching mode also switches to the other mode's Y range entries, through the index
            // GetChartCfg and FillChart take from m_RMSMode.
            m_RMSMode = !m_RMSMode;
            m_c1Chart1Annot.SetVertUnit(m_RMSMode ? "RMS" : "%");
            FillChart();
        }
        private void THD_Paint(object sender, PaintEventArgs e)
        {
            // Layout is redone on every paint, so size changes and scrolling take effect through
            // Invalidate.
            DrawForm();
        }
        private void THD_Resize(object sender, EventArgs e)
        {
            // Invalidates child controls too, leading to a repaint and DrawForm.
            Invalidate(true);
        }
        private void THD_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate(true);
        }
        private void butCapture_Click(object sender, PictureButton.PictureButtonEventArgs e)
        {
            // Captures the panel only: title, date label and chart, without the controls beside
            // it.
            Bitmap nb = new Bitmap(panel1.Width, panel1.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, nb, new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(nb, e.SavingType);
        }
        private void butCapture_SaveTypeChanged(object sender, PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }
        private void dtZoom_KeyDown(object sender, KeyEventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            // Ctrl+V sets the picker from clipboard text when it parses as a date and is ignored
            // otherwise; both shortcuts are marked handled so the picker does not act on them.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt))
                    dtp.Value = dt;
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                // Copies in the current culture's default date format, which the paste path parses
                // back.
                Clipboard.SetText(dtp.Value.ToString());
                e.Handled = true;
            }
        }
        #endregion

        #region Export
        private string GetExportFPath()
        {
            // Registry.GetValue gives null when the key is absent and the default "" when the
            // value is absent, so both cases return an empty path.
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "THDExportFile", "") == null) return "";
            return (string)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "THDExportFile", "");
        }
        /// <summary>
        /// One row per record of the first selected channel in the zoom window, uncompressed.
        /// </summary>
        private void ExportData()
        {
            // Uses the on-screen window, channels, values and mode; values are converted by GetVal
            // like the chart but not compressed.
            ChartCfg chartcfg = GetChartCfg();
            List<ExportStatusDialog.XLSListEntry>[] xle = new List<ExportStatusDialog.XLSListEntry>[1];
            xle[0] = new List<ExportStatusDialog.XLSListEntry>();
            List<string> collbl = new List<string>();
            collbl.Add("Date/Time");
            List<DateTime> rowdates = null;
            List<List<float>> cols = new List<List<float>>();
            for (int c = 0; c < chartcfg.channellist.Count; c++)
            {
                int chan = chartcfg.channellist[c];
                List<DateTime> dtlist = new List<DateTime>();
                List<float[]> reclist = new List<float[]>();
                if (ReadLogFile(GetChanFileBase(chan), THDLogFile.NUM_VALS, chartcfg.dtstart, chartcfg.dtend, dtlist, reclist) < 0)
                    continue;
                // Row times come from the first channel that reads, gap records included. Columns
                // of later channels are paired with these rows by index, not by time.
                if (rowdates == null)
                    rowdates = dtlist;
                float minfund = (chan > 6) ? AMPS_MINFUND : VOLTS_MINFUND;
                for (int v = 0; v < ValLabels.Length; v++)
                {
                    if (!chartcfg.vals[v])
                        continue;
                    // For example, "I2 Max %" or "L1-G Total RMS".
                    collbl.Add(ChanLabels[chan - 1] + " " + ValLabels[v] + (m_RMSMode ? " RMS" : " %"));
                    List<float> col = new List<float>();
                    for (int i = 0; i < reclist.Count; i++)
                        col.Add(GetVal(reclist[i], ValIdx[v], m_RMSMode, minfund));
                    cols.Add(col);
                }
            }
            // No readable channel, or no value checked, gives a message and no file.
            if (rowdates == null || cols.Count == 0)
            {
                MessageBox.Show("Please enable at least one channel and value.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            for (int i = 0; i < rowdates.Count; i++)
            {
                ExportStatusDialog.XLSListEntry e1 = new ExportStatusDialog.XLSListEntry();
                e1.dt = rowdates[i];
                e1.vals = new double[cols.Count];
                for (int j = 0; j < cols.Count; j++)
                    e1.vals[j] = (i < cols[j].Count) ? cols[j][i] : float.MaxValue;
                xle[0].Add(e1);
            }
            ExportStatusDialog sdlg = new ExportStatusDialog();
            sdlg.m_SiteID = MainForm.m_SiteID;
            // A single sheet list with a Date/Time column followed by one column per channel and
            // value.
            sdlg.ExportFile(m_ExportFile, collbl.ToArray(), xle);
            sdlg.ShowDialog();
        }
        /// <summary>
        /// Asks for the export file as HarmonicLogs does: .xls names are refused, the chosen name
        /// is kept in the registry value regname, and an existing file is deleted first. Returns
        /// false when the user cancels or the old file cannot be deleted.
        /// </summary>
        internal static bool AskExportFile(ref string exportfile, string regname)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            // Repeats until a name not ending in .xls is chosen or the dialog is cancelled.
            for (;;)
            {
                dlg.InitialDirectory = "";
                try
                {
                    // A path that Path.GetDirectoryName rejects leaves the starting folder empty
                    // instead of failing.
                    dlg.InitialDirectory = Path.GetDirectoryName(exportfile);
                }
                catch (Exception exp1)
                {
                    Console.WriteLine(exp1);
                }
                dlg.Filter = "csv|*.csv";
                dlg.FilterIndex = 0;
                dlg.CheckFileExists = false;
                string fname = Path.GetFileName(exportfile);
                // An old .xls name is not offered again.
                dlg.FileName = fname.ToLower().EndsWith(".xls") ? "" : fname;
                if (dlg.ShowDialog() != DialogResult.OK) return false;
                if (!dlg.FileName.ToLower().EndsWith(".xls"))
                {
                    exportfile = dlg.FileName;
                    // The registry is updated before any old file is deleted.
                    Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, regname, exportfile);
                    break;
                }
                MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (File.Exists(exportfile))
            {
                try
                {
                    // Deleting first means a file held open elsewhere is reported here, before any
                    // export work starts.
                    File.Delete(exportfile);
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp);
                    MessageBox.Show("Unable to open file: " + exportfile + "\r\nIt may currently be open. Please check and try again."
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }
        private void butExport_Click(object sender, EventArgs e)
        {
            // Export runs only after a file name is confirmed and any old file removed.
            if (AskExportFile(ref m_ExportFile, "THDExportFile"))
                ExportData();
        }
        #endregion

        #region Print and Script
        private void RenderChart(C1Chart chart1, ChartCfg chartcfg, double wd, double ht)
        {
            // Sizes the off-screen chart to the page area StartReport worked out and sets print
            // styles before drawing it with the same FillChart as the screen.
            chart1.Size = new Size((int)wd, (int)ht);
            chart1.Margin = new Padding(2);
            chart1.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            chart1.ChartArea.Location = new System.Drawing.Point(5, 5);
            chart1.Legend.Visible = true;
            // The legend goes below the plot.
            chart1.Legend.Compass = CompassEnum.South;
            chart1.Legend.Orientation = LegendOrientationEnum.Auto;
            chart1.BackColor = Color.White;
            chart1.ChartArea.AxisY.GridMajor.Visible = true;
            chart1.ChartArea.AxisY.GridMajor.Thickness = 1;
            chart1.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            chart1.ChartArea.AxisX.GridMajor.Visible = true;
            chart1.ChartArea.AxisX.GridMajor.Thickness = 1;
            chart1.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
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

            FillChart(chart1, chartcfg);

            // Printed lines are 1 pixel thick, against 2 on screen.
            for (int ic = 0; ic < chart1.ChartGroups.Count; ic++)
                for (int i = 0; i < chart1.ChartGroups[ic].ChartData.SeriesList.Count; i++)
                    chart1.ChartGroups[ic].ChartData.SeriesList[i].LineStyle.Thickness = 1;
            // Annotations are placed on the print chart before the final redraw.
            m_c1Chart1Annot.RefreshLabels(chart1);
            Utils.MyRedraw(chart1);
            chart1.BeginUpdate();
            // Chart area and legend are laid out after the redraw, from the legend size it then
            // has, leaving 8 pixels between them.
            int hgt = chart1.Size.Height - chart1.Legend.Size.Height - 8;
            chart1.ChartArea.Size = new Size(chart1.Size.Width - 10, hgt);
            chart1.Legend.Location = new System.Drawing.Point((chart1.ChartArea.Size.Width - chart1.Legend.Size.Width) / 2,
                                                              chart1.ChartArea.Location.Y + chart1.ChartArea.Size.Height);
            Utils.CalcYMajorUnit(chart1, chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(chart1, chart1.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(chart1, chart1.ChartArea.AxisX);
            chart1.EndUpdate();
        }
        private void PrintChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws the screen chart's annotations onto the print chart when it paints.
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }
        /// <summary>
        /// Page setup of a one-chart report, as in HarmonicLogs.RenderReport: wd and ht get the
        /// chart size in pixels left by the margins, the 1 in header, the footer (0.25 in, or
        /// 0.75 in with a comment) and two 100-pixel gaps.
        /// </summary>
        internal static void StartReport(C1PrintDocument pd, PrintSetupReg printsetupreg, out double wd, out double ht)
        {
            // Must run before RenderChart and EndReport; StartDoc opens the document that
            // EndReport closes.
            pd.PageLayout.PageSettings.Landscape = printsetupreg.m_Landscape;
            pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");
            pd.StartDoc();
            float fHeight = 0.25F;
            if (printsetupreg.m_EnableComment) fHeight += 0.5F;
            float dpi = 96;
            // For an 8.5 by 11 inch portrait page at 96 dpi: ht = 1056 - 48 - 48 - 96 - 24 - 100 -
            // 100 = 640 pixels, or 592 with a comment; wd = 816 - 48 - 48 = 720.
            ht = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Document, dpi) -
                 pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Document, dpi) -
                 pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Document, dpi) -
                 new Unit(1.0, UnitTypeEnum.Inch).ConvertUnit(UnitTypeEnum.Document, dpi) -
                 new Unit(fHeight, UnitTypeEnum.Inch).ConvertUnit(UnitTypeEnum.Document, dpi) -
                 new Unit(100, UnitTypeEnum.Pixel).ConvertUnit(UnitTypeEnum.Document, dpi) -
                 new Unit(100, UnitTypeEnum.Pixel).ConvertUnit(UnitTypeEnum.Document, dpi);
            wd = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Document, dpi) -
                 pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Document, dpi) -
                 pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Document, dpi);
        }
        /// <summary>
        /// The rest of the page: header (logo, title, site, client, date range, today's date),
        /// the chart image and the footer with the optional comment.
        /// </summary>
        internal static void EndReport(C1PrintDocument pd, string title, DateTime dtStart, DateTime dtEnd, PrintSetupReg printsetupreg, Image chartimage)
        {
            RenderArea hra = new RenderArea();
            // The header is 1 inch high and the footer as high as StartReport allowed, so the
            // chart fits the space it was sized for.
            hra.Height = new Unit(1.0, UnitTypeEnum.Inch);
            RenderArea fra = new RenderArea();
            float fHeight = 0.25F;
            if (printsetupreg.m_EnableComment) fHeight += 0.5F;
            fra.Height = (Unit)(fHeight.ToString() + "in");

            // The logo is an embedded resource of this assembly.
            Stream s = typeof(THD).Assembly.GetManifestResourceStream(@"SiteAnalyzer.Resources.logo.bmp");
            Image im = new Bitmap(Image.FromStream(s));
            s.Close();
            RenderImage ri = new RenderImage(im);
            ri.Height = (Unit)"0.9in";
            hra.Children.Add(ri);
            // The title sits at the top of the header, centred.
            RenderText rt = new RenderText(title, new Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
            rt.Y = (Unit)"0";
            hra.Children.Add(rt);
            Font hdr_font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            // Both branches name an item "rtsitelabel": the company line is placed under it.
            RenderText rtsitelabel = new RenderText(MainForm.m_SiteInfo.m_Site == "" ? "   " : "Site:", hdr_font, AlignHorzEnum.Right);
            rtsitelabel.Name = "rtsitelabel";
            rtsitelabel.Width = (Unit)"2in";
            // The site label is right-aligned to end 0.1 inch left of the page centre, and the
            // site text starts 0.1 inch to the right of it.
            rtsitelabel.X = (Unit)"(page.width / 2) - self.width - 0.1in";
            rtsitelabel.Y = (Unit)"prev.bottom";
            hra.Children.Add(rtsitelabel);
            if (MainForm.m_SiteInfo.m_Site != "")
            {
                RenderText rtsitedata = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), hdr_font, AlignHorzEnum.Left);
                rtsitedata.Width = (Unit)"2.5in";
                rtsitedata.X = (Unit)"prev.right + 0.1in";
                rtsitedata.Y = (Unit)"prev.top";
                hra.Children.Add(rtsitedata);
            }
            hdr_font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            // With both company names, the client name sits right-aligned left of centre and the
            // site company name to its right; with one, that name is centred, client first; with
            // none, a blank line keeps the layout.
            if (MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "")
            {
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
            RenderText rtdate = new RenderText(dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm"),
                hdr_font, AlignHorzEnum.Center);
            // The date range line goes under the company line, which is why both branches name it
            // "rtclient".
            rtdate.Y = (Unit)"rtclient.bottom";
            hra.Children.Add(rtdate);
            // Today's date in the short pattern, at the top right of the header.
            RenderText rtdt = new RenderText(DateTime.Now.ToString("d"), hdr_font, AlignHorzEnum.Right);
            rtdt.Width = (Unit)"3.0in";
            rtdt.X = (Unit)"page.width - self.width";
            rtdt.Y = (Unit)"0";
            hra.Children.Add(rtdt);

            // The comment box is 0.4 inch high, inside the extra half inch the footer gets for
            // comments.
            if (printsetupreg.m_EnableComment)
            {
                RenderText c_title = new RenderText("Comments:", new Font("Microsoft Sans Serif", 10, FontStyle.Bold), AlignHorzEnum.Left);
                c_title.Y = (Unit)"prev.bottom";
                fra.Children.Add(c_title);
                RenderText c_text = new RenderText(printsetupreg.m_RepComment, new Font("Microsoft Sans Serif", 10, FontStyle.Regular));
                c_text.Width = (Unit)"page.width";
                c_text.Height = (Unit)"0.4in";
                c_text.Style.Padding.Left = new Unit(1, UnitTypeEnum.Millimeter);
                c_text.Style.Padding.Right = new Unit(1, UnitTypeEnum.Millimeter);
                c_text.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
                c_text.Y = (Unit)"prev.bottom";
                fra.Children.Add(c_text);
            }
            RenderText rtr = new RenderText("Copyright © 1996 LansaTec, Inc.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), AlignHorzEnum.Left);
            rtr.Y = (Unit)"prev.bottom";
            fra.Children.Add(rtr);

            RenderArea chras = new RenderArea();
            chras.Name = "Charts";
            RenderImage img = new RenderImage();
            // The chart image is scaled to the page width and framed with a one-point border.
            img.Width = (Unit)"page.Width";
            img.Image = chartimage;
            img.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
            chras.Children.Add(img);

            // Blocks go in order: header, chart, a 100-pixel spacer, footer.
            pd.RenderBlock(hra);
            pd.RenderBlock(chras);
            RenderText rt1 = new RenderText("");
            rt1.Height = new Unit(100, UnitTypeEnum.Pixel);
            pd.RenderBlock(rt1);
            pd.RenderBlock(fra);
            pd.EndDoc();
        }
        private int RenderReport(C1PrintDocument pd, ChartCfg chartcfg, PrintSetupReg printsetupreg)
        {
            double wd, ht;
            StartReport(pd, printsetupreg, out wd, out ht);
            // A new print chart per report, with its Paint hooked so annotations appear in the
            // image GetImage returns.
            m_PrintChart = new C1Chart();
            m_PrintChart.Paint += new PaintEventHandler(PrintChart_Paint);
            RenderChart(m_PrintChart, chartcfg, wd, ht);
            EndReport(pd, "THD", chartcfg.dtstart, chartcfg.dtend, printsetupreg, m_PrintChart.GetImage());
            // Always returns 0.
            return 0;
        }
        private void butPrint_Click(object sender, System.EventArgs e)
        {
            // The phase sequence and voltage angle options are turned off for this report.
            PrintSetupDialog pdlg = new PrintSetupDialog();
            pdlg.m_PrintSetupReg = m_PrintSetupReg;
            pdlg.m_EnablePhaseSeq = false;
            pdlg.m_EnableVoltAngle = false;
            pdlg.m_SiteInfo = MainForm.m_SiteInfo;
            pdlg.m_EnableSelect = true;
            pdlg.SetCommentTable(SelectComment.COMMENT_TABLE_ID.THD);
            pdlg.ShowDialog();
            if (pdlg.m_Canceled) return;
            MainForm.m_SiteInfo.WriteSiteInfo();
            pdlg.Dispose();
            // Renders into the preview's document under a default PDF name, then shows it.
            PrintPreview pp = new PrintPreview();
            pp.m_fpath = "THD_Logs_.pdf";
            C1PrintDocument pd = pp.GetPrintDocument();
            // Prints the view as configured on screen, including zoom and mode.
            RenderReport(pd, GetChartCfg(), m_PrintSetupReg);
            pp.ShowDialog();
            // Print settings are saved after the preview closes, then the document, preview and
            // print chart are disposed.
            m_PrintSetupReg.WriteRegVals();
            pd.Dispose();
            pp.Dispose();
            m_PrintChart.Dispose();
            GC.Collect();
        }
        /// <summary>
        /// The script's postfix goes before the extension, or in front of the name in PNG mode,
        /// as in RMSCurrent.
        /// </summary>
        private static string GetScriptFPath(ScriptReportDefs.ReportScript rs, string fname, string ext)
        {
            // For example, with postfix "_A" and name "thd.png", the result is "thd_A.png", or
            // "_Athd.png" in PNG mode. The search ignores case in the name; a name without the
            // extension, or starting with it, gets no postfix.
            int pos = fname.ToLower().IndexOf(ext);
            if (pos > 0)
            {
                if (ScriptEditor.m_PNGmode)
                    fname = rs.logpostfix + fname;
                else
                    fname = fname.Substring(0, pos) + rs.logpostfix + fname.Substring(pos);
            }
            string fpath = rs.reportpath;
            // The report folder gets a trailing backslash when it lacks one.
            if (!fpath.EndsWith(@"\"))
                fpath += @"\";
            return fpath + fname;
        }
        /// <summary>
        /// Draws a report-script page through the on-screen chart at the page's size and saves it
        /// as a PNG. Returns -1 for a zero size or when the user cancels the save.
        /// </summary>
        public int ScriptGenImage(ScriptReportDefs.ReportScript rs, ScriptReportDefs.THDPage thdpage)
        {
            // Either image dimension being 0 is rejected before anything is drawn.
            if (thdpage.szhoriz == 0 || thdpage.szvert == 0)
            {
                MessageBox.Show("THD image size values must be non-zero.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            ChartCfg chartcfg = new ChartCfg(rs, thdpage);
            // Draws the script page on the visible chart; the checkboxes and zoom state are not
            // changed.
            FillChart(c1Chart1, chartcfg);
            labDate.Text = chartcfg.dtstart.ToString("MMM dd, yy HH:mm") + " - " + chartcfg.dtend.ToString("MMM dd, yy HH:mm");
            // DrawForm sizes the panel to the page's inches while this is set.
            m_ChartSizeImage = true;
            m_ChartSizeHoriz = thdpage.szhoriz;
            m_ChartSizeVert = thdpage.szvert;
            // Drawn twice so the layout settles before the panel is captured.
            DrawForm();
            Application.DoEvents();
            DrawForm();
            Application.DoEvents();

            // The saved image is the whole panel: title, date line and chart.
            Bitmap bitmap1 = new Bitmap(panel1.Width, panel1.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, bitmap1, new Rectangle(0, 0, panel1.Width, panel1.Height));
            string fpath = GetScriptFPath(rs, thdpage.fname, ".png");
            int ntries = 0;
            // Six failed attempts 100 ms apart lead to a Retry/Cancel prompt; Retry starts another
            // six.
            while (true)
            {
                try
                {
                    bitmap1.Save(Path.GetFullPath(fpath), System.Drawing.Imaging.ImageFormat.Png);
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
                            // Cancel turns script sizing off again before returning.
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
            // Restores the interactive view after the capture.
            FillChart();
            return 0;
        }
        /// <summary>
        /// Writes a script page's report straight to a PDF file.
        /// </summary>
        public int ScriptPrint(ScriptReportDefs.ReportScript rs, ScriptReportDefs.THDPage thdpage)
        {
            // Builds a separate document; the print settings come from the script page only, not
            // from the registry.
            ChartCfg chartcfg = new ChartCfg(rs, thdpage);
            C1PrintDocument tempDocument = new C1PrintDocument();
            PrintSetupReg printsetupreg = new PrintSetupReg("");
            // A pageorient of 0 selects landscape.
            printsetupreg.m_Landscape = thdpage.pageorient == 0;
            printsetupreg.m_EnableComment = thdpage.displaycomment;
            printsetupreg.m_RepComment = thdpage.comment;
            // The report is rendered before the output path is built and the export tried.
            RenderReport(tempDocument, chartcfg, printsetupreg);

            string outpath = GetScriptFPath(rs, thdpage.fname, ".pdf");
            C1.C1Preview.Export.PdfExporter pdfe = new C1.C1Preview.Export.PdfExporter();
            pdfe.Document = tempDocument;
            pdfe.DocumentInfo.Author = "";
            pdfe.ShowOptions = false;
            pdfe.Preview = false;
            // I/O errors are retried six times 100 ms apart before a Retry/Cancel prompt; any
            // other error prompts at once. Cancel returns -1, success returns 0.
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

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the components container created in InitializeComponent.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout; DrawForm overwrites most positions on every paint. Every channel and
        /// value checkbox sends CheckedChanged to Chan_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.labDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpChans = new System.Windows.Forms.GroupBox();
            this.grpVals = new System.Windows.Forms.GroupBox();
            this.chkL1G = new System.Windows.Forms.CheckBox();
            this.chkL2G = new System.Windows.Forms.CheckBox();
            this.chkL3G = new System.Windows.Forms.CheckBox();
            this.chkL1L2 = new System.Windows.Forms.CheckBox();
            this.chkL2L3 = new System.Windows.Forms.CheckBox();
            this.chkL3L1 = new System.Windows.Forms.CheckBox();
            this.chkI1 = new System.Windows.Forms.CheckBox();
            this.chkI2 = new System.Windows.Forms.CheckBox();
            this.chkI3 = new System.Windows.Forms.CheckBox();
            this.chkOdd = new System.Windows.Forms.CheckBox();
            this.chkEven = new System.Windows.Forms.CheckBox();
            this.chkTotal = new System.Windows.Forms.CheckBox();
            this.chkMax = new System.Windows.Forms.CheckBox();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.butResetZoom = new System.Windows.Forms.Button();
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butRMSPerc = new System.Windows.Forms.Button();
            this.butExport = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.butSetAll = new System.Windows.Forms.Button();
            this.labDateList = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.butCapture = new CalreRen.PictureButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.grpChans.SuspendLayout();
            this.grpVals.SuspendLayout();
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
            this.AnnotEdit.Location = new System.Drawing.Point(505, 5);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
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
            this.c1Chart1.Size = new System.Drawing.Size(560, 334);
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
            this.labDate.Text = "StartEndDates";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(126, 5);
            this.label1.Name = "label1";
            this.label1.Text = "THD";
            // 
            // grpChans
            // 
            this.grpChans.Controls.Add(this.chkL1G);
            this.grpChans.Controls.Add(this.chkL2G);
            this.grpChans.Controls.Add(this.chkL3G);
            this.grpChans.Controls.Add(this.chkL1L2);
            this.grpChans.Controls.Add(this.chkL2L3);
            this.grpChans.Controls.Add(this.chkL3L1);
            this.grpChans.Controls.Add(this.chkI1);
            this.grpChans.Controls.Add(this.chkI2);
            this.grpChans.Controls.Add(this.chkI3);
            this.grpChans.Location = new System.Drawing.Point(605, 3);
            this.grpChans.Name = "grpChans";
            this.grpChans.Size = new System.Drawing.Size(110, 202);
            this.grpChans.TabIndex = 60;
            this.grpChans.TabStop = false;
            this.grpChans.Text = "Channels:";
            // 
            // chkL1G
            // 
            this.chkL1G.AutoSize = true;
            this.chkL1G.Location = new System.Drawing.Point(8, 18);
            this.chkL1G.Name = "chkL1G";
            this.chkL1G.TabIndex = 0;
            this.chkL1G.Text = "L1-G";
            this.chkL1G.UseVisualStyleBackColor = true;
            this.chkL1G.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkL2G
            // 
            this.chkL2G.AutoSize = true;
            this.chkL2G.Location = new System.Drawing.Point(8, 38);
            this.chkL2G.Name = "chkL2G";
            this.chkL2G.TabIndex = 1;
            this.chkL2G.Text = "L2-G";
            this.chkL2G.UseVisualStyleBackColor = true;
            this.chkL2G.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkL3G
            // 
            this.chkL3G.AutoSize = true;
            this.chkL3G.Location = new System.Drawing.Point(8, 58);
            this.chkL3G.Name = "chkL3G";
            this.chkL3G.TabIndex = 2;
            this.chkL3G.Text = "L3-G";
            this.chkL3G.UseVisualStyleBackColor = true;
            this.chkL3G.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkL1L2
            // 
            this.chkL1L2.AutoSize = true;
            this.chkL1L2.Location = new System.Drawing.Point(8, 78);
            this.chkL1L2.Name = "chkL1L2";
            this.chkL1L2.TabIndex = 3;
            this.chkL1L2.Text = "L1-L2";
            this.chkL1L2.UseVisualStyleBackColor = true;
            this.chkL1L2.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkL2L3
            // 
            this.chkL2L3.AutoSize = true;
            this.chkL2L3.Location = new System.Drawing.Point(8, 98);
            this.chkL2L3.Name = "chkL2L3";
            this.chkL2L3.TabIndex = 4;
            this.chkL2L3.Text = "L2-L3";
            this.chkL2L3.UseVisualStyleBackColor = true;
            this.chkL2L3.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkL3L1
            // 
            this.chkL3L1.AutoSize = true;
            this.chkL3L1.Location = new System.Drawing.Point(8, 118);
            this.chkL3L1.Name = "chkL3L1";
            this.chkL3L1.TabIndex = 5;
            this.chkL3L1.Text = "L3-L1";
            this.chkL3L1.UseVisualStyleBackColor = true;
            this.chkL3L1.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkI1
            // 
            this.chkI1.AutoSize = true;
            this.chkI1.Location = new System.Drawing.Point(8, 138);
            this.chkI1.Name = "chkI1";
            this.chkI1.TabIndex = 6;
            this.chkI1.Text = "I1";
            this.chkI1.UseVisualStyleBackColor = true;
            this.chkI1.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkI2
            // 
            this.chkI2.AutoSize = true;
            this.chkI2.Location = new System.Drawing.Point(8, 158);
            this.chkI2.Name = "chkI2";
            this.chkI2.TabIndex = 7;
            this.chkI2.Text = "I2";
            this.chkI2.UseVisualStyleBackColor = true;
            this.chkI2.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkI3
            // 
            this.chkI3.AutoSize = true;
            this.chkI3.Location = new System.Drawing.Point(8, 178);
            this.chkI3.Name = "chkI3";
            this.chkI3.TabIndex = 8;
            this.chkI3.Text = "I3";
            this.chkI3.UseVisualStyleBackColor = true;
            this.chkI3.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // grpVals
            // 
            this.grpVals.Controls.Add(this.chkOdd);
            this.grpVals.Controls.Add(this.chkEven);
            this.grpVals.Controls.Add(this.chkTotal);
            this.grpVals.Controls.Add(this.chkMax);
            this.grpVals.Location = new System.Drawing.Point(605, 213);
            this.grpVals.Name = "grpVals";
            this.grpVals.Size = new System.Drawing.Size(110, 102);
            this.grpVals.TabIndex = 61;
            this.grpVals.TabStop = false;
            this.grpVals.Text = "Harmonics:";
            // 
            // chkOdd
            // 
            this.chkOdd.AutoSize = true;
            this.chkOdd.Location = new System.Drawing.Point(8, 18);
            this.chkOdd.Name = "chkOdd";
            this.chkOdd.TabIndex = 0;
            this.chkOdd.Text = "Odd";
            this.chkOdd.UseVisualStyleBackColor = true;
            this.chkOdd.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkEven
            // 
            this.chkEven.AutoSize = true;
            this.chkEven.Location = new System.Drawing.Point(8, 38);
            this.chkEven.Name = "chkEven";
            this.chkEven.TabIndex = 1;
            this.chkEven.Text = "Even";
            this.chkEven.UseVisualStyleBackColor = true;
            this.chkEven.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkTotal
            // 
            this.chkTotal.AutoSize = true;
            this.chkTotal.Location = new System.Drawing.Point(8, 58);
            this.chkTotal.Name = "chkTotal";
            this.chkTotal.TabIndex = 2;
            this.chkTotal.Text = "Total";
            this.chkTotal.UseVisualStyleBackColor = true;
            this.chkTotal.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // chkMax
            // 
            this.chkMax.AutoSize = true;
            this.chkMax.Location = new System.Drawing.Point(8, 78);
            this.chkMax.Name = "chkMax";
            this.chkMax.TabIndex = 3;
            this.chkMax.Text = "Max";
            this.chkMax.UseVisualStyleBackColor = true;
            this.chkMax.CheckedChanged += new System.EventHandler(this.Chan_CheckedChanged);
            // 
            // labDateList
            // 
            this.labDateList.AutoSize = true;
            this.labDateList.Location = new System.Drawing.Point(605, 323);
            this.labDateList.Name = "labDateList";
            this.labDateList.Text = "Date:";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(605, 338);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(107, 74);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // butZoomBack
            // 
            this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack.Location = new System.Drawing.Point(606, 383);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
            // 
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(623, 383);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(698, 383);
            this.butZoomForward.Name = "butZoomForward";
            this.butZoomForward.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward.Text = ">";
            this.butZoomForward.UseVisualStyleBackColor = true;
            this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
            // 
            // butRMSPerc
            // 
            this.butRMSPerc.Location = new System.Drawing.Point(623, 412);
            this.butRMSPerc.Name = "butRMSPerc";
            this.butRMSPerc.Size = new System.Drawing.Size(75, 23);
            this.butRMSPerc.Text = "RMS";
            this.butRMSPerc.UseVisualStyleBackColor = true;
            this.butRMSPerc.Click += new System.EventHandler(this.butRMSPerc_Click);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(623, 441);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(75, 23);
            this.butExport.Text = "Export...";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(623, 513);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(397, 413);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 68);
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Zoom Settings";
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(173, 14);
            this.butSetZoom.Name = "butSetZoom";
            this.butSetZoom.Size = new System.Drawing.Size(35, 23);
            this.butSetZoom.Text = "Set";
            this.butSetZoom.UseVisualStyleBackColor = true;
            this.butSetZoom.Click += new System.EventHandler(this.butSetZoom_Click);
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(173, 40);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            this.labZoomEnd.AutoSize = true;
            this.labZoomEnd.Location = new System.Drawing.Point(7, 43);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Text = "End:";
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(4, 20);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Text = "Start:";
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(36, 40);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoom_KeyDown);
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(36, 17);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoom_KeyDown);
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
            this.butCapture.Location = new System.Drawing.Point(637, 470);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // THD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(868, 524);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.butRMSPerc);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.butResetZoom);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.labDateList);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.grpVals);
            this.Controls.Add(this.grpChans);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "THD";
            this.Text = "THD";
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.THD_Scroll);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.THD_Paint);
            this.Resize += new System.EventHandler(this.THD_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.grpChans.ResumeLayout(false);
            this.grpChans.PerformLayout();
            this.grpVals.ResumeLayout(false);
            this.grpVals.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// ZoomLoc is a class, so ZoomList[i].start = ... changes the stored entry in place.
        /// </summary>
        private class ZoomLoc
        {
            public DateTime start;
            public DateTime end;
        }
        #endregion
    }
}
