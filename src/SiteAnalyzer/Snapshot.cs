/*
 * Lists and checks recorded snapshot events for the current site. The constructor takes the shared
 * event-log table and wraps it in a filtered view that feeds the snapshot ID combo box. It also
 * sets up chart fonts, annotations, print settings and a Y-axis range menu whose callback redraws
 * the chart. UpdateDataView reapplies the filter (event type, data present, optional date window
 * from SetStartEndDateTime) and keeps the selection near where it was. A snapshot is found either
 * as its own ES/ZBES files or as a record in Snapshots.lgd, which IndexSnapshotsFile indexes into
 * a static list that ExistsInSnapshotsFile and Exists search.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using C1.Win.C1Chart;
using C1.Win.C1List;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections.Generic;
using CalreRen;

namespace SiteAnalyzer
{
    public partial class Snapshot : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public so other code can read or set it directly; the members here only declare it.
		/// </summary>
		public string m_DateTime = "";
        /// <summary>
        /// Export destination path, filled once in the constructor from GetExportFPath.
        /// </summary>
        string m_DestFile = "";
        /// <summary>
        /// Reader that ReadBinaryHeader consumes; it must be open and positioned at the header
        /// before that call.
        /// </summary>
        protected BinaryReader m_br;
        protected Stream m_stream;
        protected string m_EPAID;
        protected string m_SiteID;
        protected string m_EPAVersion;
        protected int m_FileVer;
        protected string m_Model;
        private InfoTypeEnum m_DisplayType = InfoTypeEnum.NONE;
        private SitePanel.PowerSourceType m_PowerSource = SitePanel.PowerSourceType.WYE;
        private int m_SymmCompMode = 0;
        private int m_SymmChans = 0;
        /// <summary>
        /// One flag per voltage channel (10) and per current channel (6, matching CURR_CHANS).
        /// </summary>
        private bool[] VChans = new bool[10];
        private bool[] CChans = new bool[6];
        private const int CURR_CHANS = 6;
        /// <summary>
        /// Sixteen series colours.
        /// </summary>
        private Color [] SeriesColorTable = { Color.Red, Color.Black, Color.Blue, Color.DarkKhaki, Color.DarkMagenta, Color.DarkOliveGreen, Color.DarkOrange, Color.DarkOrchid, Color.DarkRed, Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue, Color.DarkTurquoise, Color.SaddleBrown, Color.DeepPink, Color.DarkGoldenrod};
		private C1.Win.C1Chart.C1Chart m_PrintChart = new C1.Win.C1Chart.C1Chart();
        private PrintSetupReg m_PrintSetupReg;
		private YAxisRangeMenu.RangeList m_VoltsRangeList = new YAxisRangeMenu.RangeList();
		private YAxisRangeMenu.RangeList m_AmpsRangeList = new YAxisRangeMenu.RangeList();
        /// <summary>
        /// Two entries.
        /// </summary>
        private YAxisRangeMenu.AxisRange[] m_AxisRanges = new YAxisRangeMenu.AxisRange[2];

        private YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();

        private bool m_IgnoreInvCurr;
        string m_VoltsAngle = "";
        string m_PhaseSeq = "";
        bool m_VARelative = true;
        private bool ZBMode;
		private const float POWER_CURRENT_THRESHOLD = (float)1.0;
        private Annotations m_c1Chart1Annot;
        private const float CRESTF_RMSVMIN = 90.0F;
        private const float CRESTF_RMSIMIN = 4.0F;

        /// <summary>
        /// The event-log table is shared with MainForm; EVTDataView only filters it and does not
        /// copy the rows.
        /// </summary>
        private System.Data.DataTable EVTTable;
        private System.Data.DataView EVTDataView;
        

        /// <summary>
        /// These sample and scaling arrays are static, so every Snapshot form instance reads and
        /// writes the same data.
        /// </summary>
        static float[][] VoltVals;
        static float[][] CurrVals;
        static double[] VPtCt;
        static double[] CPtCt;
        private const int DEFAULT_VSPC = 256;
        private const int DEFAULT_CSPC = 128;

        static float[][] CheckDataVals;
        private const float RIPPLE_VOLT_LIMT = 5;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkChan10;
        private System.Windows.Forms.CheckBox chkChan9;
        private System.Windows.Forms.CheckBox chkChan8;
        private System.Windows.Forms.CheckBox chkChan7;
        private System.Windows.Forms.CheckBox chkChan6;
        private System.Windows.Forms.CheckBox chkChan5;
        private System.Windows.Forms.CheckBox chkChan4;
        private System.Windows.Forms.CheckBox chkChan3;
        private System.Windows.Forms.CheckBox chkChan2;
        private System.Windows.Forms.CheckBox chkChan1;
        private System.Windows.Forms.CheckBox chkL2Current;
        private System.Windows.Forms.CheckBox chkL1Current;
        private System.Windows.Forms.CheckBox chkGCurrent;
        private System.Windows.Forms.CheckBox chkNCurrent;
        private System.Windows.Forms.CheckBox chkL3Current;
        private System.Windows.Forms.CheckBox chkGCurrentInv;
        private System.Windows.Forms.CheckBox chkNCurrentInv;
        private System.Windows.Forms.CheckBox chkL3CurrentInv;
        private System.Windows.Forms.CheckBox chkL2CurrentInv;
        private System.Windows.Forms.CheckBox chkL1CurrentInv;
        private System.Windows.Forms.Label label4;
        private C1.Win.C1List.C1Combo cmbSnapshotID;
        private System.Windows.Forms.Label labSnapshotID;
        private System.Windows.Forms.Button butCheckData;
        private System.Windows.Forms.TextBox txtCheckData;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labDateTime;
        private System.Windows.Forms.TextBox txtCheckAll;
        private System.Windows.Forms.Button butCheckAll;
        private GroupBox grpSnapCheckData;
        private GroupBox grpInfo;
        private Label txtPF1;
        private Label labPF;
        private Label txtKVAR1;
        private Label labKVAR;
        private Label txtKW1;
        private Label labKW;
        private Label txtKVA1;
        private Label labKVA;
        private Label txtRMSI1;
        private Label labRMSI;
        private Label txtRMSV1;
        private Label labRMSV;
        private Label labL3;
        private Label labL2;
        private Label labL1;
        private Label txtPF3;
        private Label txtKVAR3;
        private Label txtKW3;
        private Label txtKVA3;
        private Label txtRMSI3;
        private Label txtRMSV3;
        private Label txtPF2;
        private Label txtKVAR2;
        private Label txtKW2;
        private Label txtKVA2;
        private Label txtRMSI2;
        private Label txtRMSV2;
        private Label txtTotalKVAR;
        private Label txtTotalKW;
        private Label txtTotalKVA;
        private CalreRen.PictureButton butCapture;
        private ContextMenuStrip contextMenuStrip1;
        private GroupBox grpFieldNotes;
        private TextBox txtFieldNote;
        private Label label6;
        private Label labL3Power;
        private Label labL2Power;
        private Label labL1Power;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labDateTime2;
        private System.Windows.Forms.Label labEventID;
        private System.Windows.Forms.CheckBox chkDisplayFN;
        private Label labFieldNote;
        private Button butResetZoom;
        private Label txtCFI3;
        private Label txtCFI2;
        private Label txtCFI1;
        private Label labCFI;
        private Label txtCFV3;
        private Label txtCFV2;
        private Label txtCFV1;
        private Label labCFV;
        private System.Windows.Forms.CheckBox chkZSequence;
        private Button butHarmonics;
        private TextBox AnnotEdit;
        private Button butZoomForward;
        private Button butZoomBack;
        private GroupBox grpSymComp;
        private Label txtVCAngle;
        private Label txtVCMag;
        private Label label16;
        private Label label25;
        private Label label26;
        private Label txtVBAngle;
        private Label txtVAAngle;
        private Label txtVBMag;
        private Label label48;
        private Label txtVAMag;
        private Label label50;
        private Label txtI0Angle;
        private Label txtI0Mag;
        private Label label14;
        private Label label15;
        private Label label17;
        private Label txtI2Angle;
        private Label txtI1Angle;
        private Label txtI2Mag;
        private Label label23;
        private Label txtI1Mag;
        private Label label27;
        private Label txtV0Angle;
        private Label txtV0Mag;
        private Label label30;
        private Label label31;
        private Label label32;
        private Label txtV2Angle;
        private Label txtV1Angle;
        private Label txtV2Mag;
        private Label label36;
        private Label txtV1Mag;
        private Label label38;
        private Label txtICAngle;
        private Label txtICMag;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label txtIBAngle;
        private Label txtIAAngle;
        private Label txtIBMag;
        private Label label18;
        private Label txtIAMag;
        private Label label20;
        private Label txtIImbalance;
        private Label txtVImbalance;
        private Label labIImbalance;
        private Label labVImbalance;
        private GroupBox grpInfoMode;
        private System.Windows.Forms.CheckBox chkVARelative;
        private Label labPhaseSeq;
        private ComboBox cmbPhaseSeq;
        private Button butViewData;
        private Button butPrint;
		private System.Windows.Forms.Label txtTotalPF;
        private System.Windows.Forms.Label labSymmChans;
        private System.Windows.Forms.ComboBox cmbSymmChans;
        private System.Windows.Forms.ComboBox cmbDisplayInfo;
        private GroupBox grpZoomSettings;
        private CheckBox chkDateTimeFilter;
        private Button butSetAll;
        private Button butSetZoom;
        private Label labZoomEnd;
        private Label labZoomStart;
        private DateTimePicker dtZoomEnd;
        private DateTimePicker dtZoomStart;
        private CheckBox chkDCVolts;
        private Button butFix;
        private GroupBox grpDC;
        private Label txtDCARMS;
        private Label txtL3DCVRMS;
        private Label txtL2DCVRMS;
        private Label txtL1DCVRMS;
        private Label label33;
        private Label txtDCAAvg;
        private Label txtL3DCVAvg;
        private Label txtL2DCVAvg;
        private Label txtL1DCVAvg;
        private Label label19;
        private Label labDCA1;
        private Label txtL1ARipple;
        private Label labDCV3;
        private Label labDCV2;
        private Label labDCV1;
        private Label txtL3VRipple;
        private Label txtL2VRipple;
        private Label txtL1VRipple;
        private Label label22;


		/// <summary>
		/// Static zoom state, shared by all instances like the sample arrays above.
		/// </summary>
		private static float ZoomStart = (float)0.0;
		private static int ZoomVStartIdx = 0;
		private static int ZoomCStartIdx = 0;

        private int ZoomIdx;
        /// <summary>
        /// Zoom history; ZoomIdx is the position within this list.
        /// </summary>
        private List<ZoomLoc> ZoomList = new List<ZoomLoc>();
        private bool m_ZoomActive;
		private int m_ZoomStartX;
		private int m_ZoomEndX;

        public Snapshot()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The view is created once here; later filtering only changes its RowFilter, so the
            // combo box stays bound to the same view.
            EVTTable = MainForm.GetDataTable("EventLogTable");
            EVTDataView = new DataView(EVTTable);

            // Initialize Phase Seq

            cmbPhaseSeq.Text = "ABC";
            // Default symmetrical-component channel selection and phase sequence, shown before any
            // snapshot is loaded.
            cmbSymmChans.Text = "P-G";
            chkVARelative.Checked = true;

            // Print setup

            m_PrintSetupReg = new PrintSetupReg("Snapshot");
            // Loads saved print settings for the "Snapshot" key before anything is printed.
            m_PrintSetupReg.ReadRegVals();

            m_c1Chart1Annot = new Annotations(c1Chart1, false, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetVertUnit("");

            cmbDisplayInfo.Text = "None";

            m_DestFile = GetExportFPath();

            Font fnt = new Font("Verdana", 8, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = fnt;
            c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Font = fnt;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY2.Font = fnt;
            c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;

            // FillSnapshotChart is passed as the redraw callback, so choosing a Y-axis range from
            // the context menu rebuilds the chart through it.
            m_YAxisRangeMenu.Init("Snapshot", contextMenuStrip1, c1Chart1, new YAxisRangeMenu.FillChartFunc(FillSnapshotChart)); 

            // Registry ids under which the volts and amps range lists are stored.
            m_VoltsRangeList.regid = "VoltsRangeList";
            m_AmpsRangeList.regid = "AmpsRangeList";

        }
        /// <summary>
        /// MinValue and MaxValue mean no date window; SetStartEndDateTime compares against these to
        /// detect a change.
        /// </summary>
        private DateTime m_dtStart = DateTime.MinValue;
        private DateTime m_dtEnd = DateTime.MaxValue;

        /// <summary>
        /// Lays out the drop-down grid of the snapshot combo box: shows only date/time, event ID
        /// and field note, and sizes the drop-down to fit them.
        /// </summary>
        private void FormatComboBox()
        {
            int Width = 0;

            // Tables with 17 or fewer columns get an empty column at index 17, so the field-note
            // settings below can always address column 17.
            if (cmbSnapshotID.Columns.Count <= 17)
            {
                // Insert empty field note column for old log files
                C1.Win.C1List.C1DataColumn col = new C1.Win.C1List.C1DataColumn();
                cmbSnapshotID.Columns.Insert(17, col);
                col.Caption = "Field Note";
                // HoldFields keeps the current column layout when Rebind refreshes the binding, so
                // the inserted column survives.
                cmbSnapshotID.HoldFields();
                cmbSnapshotID.Rebind();

                cmbSnapshotID.Splits[0].DisplayColumns[17].Visible = true;
            }

            Width = 0;

            cmbSnapshotID.Splits[0].DisplayColumns[0].Width = 110;
            cmbSnapshotID.Splits[0].DisplayColumns[0].DataColumn.Caption = "Date\\Time";
            cmbSnapshotID.Splits[0].DisplayColumns[0].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
            cmbSnapshotID.Splits[0].DisplayColumns[0].Style.HorizontalAlignment = AlignHorzEnum.Near;
            // This number format makes the C1 list raise its FormatText event for the date column,
            // so the shown text is produced by an event handler.
            cmbSnapshotID.Splits[0].DisplayColumns[0].DataColumn.NumberFormat = "FormatText Event";
            // Each visible column adds its width plus 2 pixels, e.g. 110+2 + 58+2 + 150+2 = 324.
            Width += cmbSnapshotID.Splits[0].DisplayColumns[0].Width + 2;
            
            cmbSnapshotID.Splits[0].DisplayColumns[1].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[2].DataColumn.Caption = "Event ID";
            cmbSnapshotID.Splits[0].DisplayColumns[2].Width = 58;
            cmbSnapshotID.Splits[0].DisplayColumns[2].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
            cmbSnapshotID.Splits[0].DisplayColumns[2].Style.HorizontalAlignment = AlignHorzEnum.Near;
            Width += cmbSnapshotID.Splits[0].DisplayColumns[2].Width + 2;

            cmbSnapshotID.Splits[0].DisplayColumns[3].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[4].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[5].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[6].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[7].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[8].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[9].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[10].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[11].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[12].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[13].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[14].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[15].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[16].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[17].DataColumn.Caption = "Field Note";
            cmbSnapshotID.Splits[0].DisplayColumns[17].Width = 150;
            cmbSnapshotID.Splits[0].DisplayColumns[17].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
            cmbSnapshotID.Splits[0].DisplayColumns[17].Style.HorizontalAlignment = AlignHorzEnum.Near;
            Width += cmbSnapshotID.Splits[0].DisplayColumns[17].Width + 2;

            // Adds the scrollbar width so that the three visible columns are not covered when the
            // list scrolls.
            cmbSnapshotID.DropDownWidth = Width + SystemInformation.VerticalScrollBarWidth;
			// Selection and display use EventID, which UpdateDataView relies on when it reads
			// SelectedValue and sets Text.
			cmbSnapshotID.ValueMember = "EventID";
			cmbSnapshotID.DisplayMember = "EventID";
        } 
        /// <summary>
        /// Reapplies the event filter, then tries to keep the user near the previous selection by
        /// choosing the first row that is the same event or is later in time.
        /// </summary>
        private void UpdateDataView()
        {
            DateTime dt = DateTime.MinValue;
            int evtid = -1;

            // The old selection is read before RowFilter changes, because changing the filter can
            // move or drop the selected row.
            if(EVTDataView.Count > 0)
            {
                if (cmbSnapshotID.SelectedValue != null)
                {
                    // Column 0 holds the timestamp; with no selection dt stays MinValue, so the
                    // loop below stops at the first row.
                    dt = (DateTime)cmbSnapshotID.Columns[0].Value;
                    evtid = Convert.ToInt32(cmbSnapshotID.SelectedValue.ToString());
                }
            }

            // Only snapshot events and events whose type starts with "Start" are listed, and only
            // when their data is present.
            string filter = "(EventType = 'SnapShot' OR EventType Like 'Start*') AND DataPresent = True";

            if (chkDateTimeFilter.Checked)
            {
                // DataView filter expressions want dates between # marks; the invariant culture
                // keeps that text independent of the user's locale.
                filter += " AND (TimeStamp >= #" + m_dtStart.ToString(CultureInfo.InvariantCulture) + "# AND TimeStamp <= #" + m_dtEnd.ToString(CultureInfo.InvariantCulture) + "#)";
            }

            EVTDataView.RowFilter = filter;

            int ri = -1;

            // ri is set before the test, so after a break it is the matching row's ID; without a
            // break it is the last row's ID. Example: old selection ID 42 at 10:00 is filtered
            // out, rows are ID 40 at 9:00 and ID 45 at 11:00, so 45 is chosen.
            for (int i = 0; i < EVTDataView.Count; i++)
            {
                DateTime dt2 = Convert.ToDateTime(EVTDataView[i]["TimeStamp"]);
                ri  =  Convert.ToInt32(EVTDataView[i]["EventID"]);

                if (dt2 > dt || ri == evtid)
                    break;
            }

            // An empty view leaves ri at -1, so the combo text stays unchanged.
            if(ri >= 0)
                cmbSnapshotID.Text = ri.ToString();           
        }

        /// <summary>
        /// Sets the date window and refreshes the list; forcefilter also ticks the date filter box.
        /// Otherwise the window only takes effect when that box is already checked.
        /// </summary>
        public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
        {

            // Nothing is done when the window is unchanged, so repeated calls with the same dates
            // skip the refresh.
            if (m_dtStart == dtStart && m_dtEnd == dtEnd)
            {
                return;
            }

            dtZoomStart.Value = dtStart;
            dtZoomEnd.Value = dtEnd;

            m_dtStart = dtStart;
            m_dtEnd = dtEnd;

            if (forcefilter)
                chkDateTimeFilter.Checked = true;

            UpdateDataView();
        }
        
        /// <summary>
        /// Filters the view first, then binds it and formats the columns inside BeginInit/EndInit
        /// so that the combo applies the whole layout at once.
        /// </summary>
        private void FillSnapshotIDBox()
        {
            UpdateDataView();

			cmbSnapshotID.BeginInit();
            cmbSnapshotID.DataSource = EVTDataView;

            FormatComboBox();

			cmbSnapshotID.EndInit();
        }
		/// <summary>
		/// Static accessors, so code without a Snapshot instance can read the shared
		/// samples-per-cycle values.
		/// </summary>
		public static int GetVoltsSamplesPerCycle()
		{
			return m_VoltsSamplesPerCycle;
		}
		public static  int GetCurrSamplesPerCycle()
		{
			return m_CurrSamplesPerCycle;
		}



        /// <summary>
        /// Reads four 20-byte text fields (EPAID, site ID, EPA version, model), 80 bytes in all,
        /// from m_br. It returns 0 on success and -1 on a short read or an IOException.
        /// </summary>
        public int ReadBinaryHeader()
        {
            byte[] buffer = new byte[20];

            try
            {
                // Read EPAID
                buffer = m_br.ReadBytes(20);

                // ReadBytes returns a shorter array at end of stream instead of throwing, so a
                // truncated header is caught here; fields read before the short one keep their new
                // values.
                if (buffer.Length < 20)
                    return -1;

                m_EPAID = Utils.ByteArrayToString(buffer);

                // Read SiteID
                buffer = m_br.ReadBytes(20);
                if (buffer.Length < 20)
                    return -1;

                m_SiteID = Utils.ByteArrayToString(buffer);

                // Read EPAVersion
                buffer = m_br.ReadBytes(20);
                if (buffer.Length < 20)
                    return -1;

                m_EPAVersion = Utils.ByteArrayToString(buffer);

                // Read Model
                buffer = m_br.ReadBytes(20);
                if (buffer.Length < 20)
                    return -1;

                m_Model = Utils.ByteArrayToString(buffer);

            }
            catch (IOException e)
            {
                // Only IOException is caught; any other exception from the reader passes to the
                // caller.
                Console.WriteLine(e);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Searches the in-memory index built by IndexSnapshotsFile, so the result is only current
        /// after that method has run; when Snapshots.lgd is gone it reports false even if the list
        /// still has entries.
        /// </summary>
        public static bool ExistsInSnapshotsFile(uint eventid)
        {
            if (File.Exists(SitePanel.GetSitePath() + "\\Snapshots.lgd"))
            {
                for (int i = 0; i < m_SnapshotsList.Count; i++)
                {
                    if (m_SnapshotsList[i].eventid == eventid)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A snapshot counts as present if any of its own files exists, e.g. for event 57 ES57.lgd,
        /// ES57.dat or ZBES57.dat, or if its ID appears in the indexed Snapshots.lgd.
        /// </summary>
        public static bool Exists(uint eventid)
        {
            string strDatFile = SitePanel.GetSitePath() + "\\ES" + eventid.ToString();
            string strHdrFile = strDatFile + ".lgd";

            strDatFile = strDatFile + ".dat";

            string zbdatfile = SitePanel.GetSitePath() + "\\ZBES" + eventid.ToString() + ".dat";

            if (File.Exists(strHdrFile) || File.Exists(strDatFile) || File.Exists(zbdatfile))
                return true;
            
            if (ExistsInSnapshotsFile(eventid))
                return true;

            return false;
        }

        /// <summary>
        /// Rebuilds m_SnapshotsList from Snapshots.lgd. It returns -1 only when the user cancels an
        /// open error, and 0 otherwise, including when the file is missing or corrupted.
        /// </summary>
        public int IndexSnapshotsFile()
        {
            // The list is cleared first, so a missing file leaves it empty instead of stale.
            m_SnapshotsList.Clear();

            string strSnapFile = SitePanel.GetSitePath() + "\\Snapshots.lgd";

            if (!File.Exists(strSnapFile))
                return 0;

            Stream stream = null;
            BinaryReader br = null;
            int nOpenError = 0;
            // Open retry loop: IOExceptions such as a file locked by a writer are retried silently
            // every 100 ms; other exceptions prompt the user at once.
            while(true)
            {
                try
                {
                    stream = File.Open(strSnapFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    br = new BinaryReader(stream);

                    // Records start at byte 84.
                    stream.Seek(84, SeekOrigin.Begin);                // Skip Header, EVT2,3 Info

                }
                catch (IOException e)
                {
                    Console.WriteLine(e);

                    if (br != null)
                        br.Close();

                    if (stream != null)
                        stream.Close();

                    nOpenError++;
                    // After the sixth failed open in a row the user chooses Retry, which resets
                    // the count for six more silent tries, or Cancel, which returns -1.
                    if(nOpenError > 5)
                    {
                        if (MessageBox.Show("Unable to Open file: " + strSnapFile + "\n\n" + e.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) ==  DialogResult.Cancel)
                            return -1;

                        nOpenError = 0;
                    }
                    Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);

                    if (br != null)
                        br.Close();

                    if (stream != null)
                        stream.Close();

                    if (MessageBox.Show("Unable to Open file: " + strSnapFile + "\n\n" + e.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) ==  DialogResult.Cancel)
                        return -1;
                    continue;
                }
                break;
            }
            // Each record is a UInt32 event ID, a UInt32 block size, then a block that begins with
            // a 0x1234 marker. Example: at position 84, ID 7 and size 500 give offset 92, the
            // marker is read at 92, and the next record starts at 592.
            while (true)
            {
                try
                {
                    SnapshotsID snapid = new SnapshotsID();

                    snapid.eventid = br.ReadUInt32();
                    int bsz = (int)br.ReadUInt32();
                    snapid.bsz = bsz;
                    // The offset points at the marker, the start of the block, which is where the
                    // snapshot's data begins.
                    snapid.offset = stream.Position;

                    bool bAbort = (br.ReadInt16() != 0x1234);

                    // The marker is already read, so bsz - 2 bytes must remain; a shorter file
                    // means a truncated last record.
                    if (stream.Length < stream.Position + bsz - 2)
                        bAbort = true;

                    if (bAbort)
                    {
                        // Records indexed before the bad one remain in the list, and the method
                        // still returns 0.
                        MessageBox.Show("The Snapshots file is corrupted so\nsome Snapshots may be missing.", "Error");
						return 0;
                    }

                    // Blocks of 10 bytes or less are skipped and not indexed, but the stream still
                    // moves past them.
                    if(bsz > 10)
                        m_SnapshotsList.Add(snapid);        
                    
                    // Skips the rest of the block, since only the marker was read from it.
                    stream.Seek(bsz - 2, SeekOrigin.Current);
                }
                catch (IOException e)
                {                    
                    Console.WriteLine(e.ToString());
                    break;
                }
			}
            br.Close();
			stream.Close();
			return 0;
        }

        /// <summary>
        /// Fills m_DCStatusList from the site's Setup.lgd; when that file is absent the list is
        /// left as it was.
        /// </summary>
        private void GetDCStatusList()
        {
            string filename = SitePanel.GetSitePath() + "\\Setup.lgd";

            if (!File.Exists(filename))
                return;

            SitePrep.SetupLogFile.GetDCStatusList(filename, m_DCStatusList);
        }
    }
}
