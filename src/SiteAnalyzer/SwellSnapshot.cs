/*
 * Lists swell-snapshot and waveform-capture events from the shared event-log table in a drop-down,
 * and indexes the combined SwellSnapshots.lgd file in the folder given by SitePanel.GetSitePath so
 * that snapshots stored there can be found. The constructor loads registry values, builds a
 * DataView over the event table, and attaches annotation helpers and Y-axis range menus to both
 * charts. FillSnapshotIDBox binds that view to the combo and formats its columns. UpdateDataView
 * and SetStartEndDateTime re-filter the view by event type and an optional time window, keeping
 * the selection near the previous one. IndexSnapshotsFile fills the shared snapshot list that
 * Exists searches, so Exists only finds snapshots in the combined file after indexing has run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.C1Zip;
using System.IO;
using System.Drawing.Printing;
using System.Collections.Generic;
using ExcelLibrary.SpreadSheet;
using C1.Win.C1Chart;
using C1.Win.C1List;
using Microsoft.Win32;
using CalreRen;

namespace SiteAnalyzer
{
    public partial class SwellSnapshot : System.Windows.Forms.Form
    {
        public const string PAGEDEF_WAVEFORMS = "__WaveForms";

        /// <summary>
        /// Chart indices run from 0 to 14 without gaps, and CHARTIDX_LAST is one past the highest,
        /// 15. The same constants also serve as column positions in the snapshot combo
        /// (FormatComboBox puts the Field Note column at CHARTIDX_LAST+2 = 17) and as a multiplier
        /// in the block-size check in IndexSnapshotsFile.
        /// </summary>
        private const int CHARTIDX_WAVEFORM = 0;
        private const int CHARTIDX_CHECK_DATA = 1;
        private const int CHARTIDX_RMS = 2;
        private const int CHARTIDX_RMS_DEVIATION = 3;
        private const int CHARTIDX_VFREQ_RMS = 4;
        private const int CHARTIDX_KVA = 5;
        private const int CHARTIDX_KW = 6;
        private const int CHARTIDX_KVAR = 7;
        private const int CHARTIDX_PF = 8;
        private const int CHARTIDX_TOTAL_KVA = 9;
        private const int CHARTIDX_TOTAL_KW = 10;
        private const int CHARTIDX_TOTAL_KVAR = 11;
        private const int CHARTIDX_TOTAL_PF = 12;
        private const int CHARTIDX_VFREQ_DEV_RMS = 13;
        private const int CHARTIDX_THD = 14;
        private const int CHARTIDX_LAST = CHARTIDX_THD + 1;

        /// <summary>
        /// Display names for the chart kinds counted by the CHARTIDX_ indices; index 0, the
        /// waveform, has no entry here.
        /// </summary>
        public const string CHART_CHECK_DATA = "Check Data";
        public const string CHART_RMS = "RMS";
        public const string CHART_RMS_DEVIATION = "RMS Deviation";
        public const string CHART_VFREQ_RMS = "V Freq/RMS";
        public const string CHART_VFREQDEV_RMS = "V Freq Dev/RMS";
        public const string CHART_KVA = "KVA";
        public const string CHART_KW = "KW";
        public const string CHART_KVAR = "KVAR";
        public const string CHART_PF = "PF";
        public const string CHART_TOTAL_KVA = "Total KVA";
        public const string CHART_TOTAL_KW = "Total KW";
        public const string CHART_TOTAL_KVAR = "Total KVAR";
        public const string CHART_TOTAL_PF = "Total PF";
        public const string CHART_THD = "THD";

        /// <summary>
        /// EVTTable is the event-log table shared through MainForm. EVTDataView is this form's own
        /// view over it, so the row filter set in UpdateDataView narrows only what this combo
        /// lists.
        /// </summary>
        private System.Data.DataTable EVTTable;
        private System.Data.DataView EVTDataView;

        public const int CURR_CHANS = 6;
        public const int POWER_CHANS = 4;
        public const int FREQ_CHANS = 3;
        public const int FREQ_CYCLES = 5;
        private const int FREQ_NOMCTR_LIMIT = 2;
        private const int THD_FFT_SAMPLES = 64;
        public const double FILTER_PHASE_SHIFT = -2.5;
        public const float CRESTF_RMSVMIN = 90.0F;
        public const float CRESTF_RMSIMIN = 4.0F;
        public const float RMSDEVIATION_MIN = 50.0F;

        /// <summary>
        /// Convert.ToDateTime throws FormatException when the label text is not a date, for example
        /// when the label is empty.
        /// </summary>
        public DateTime GetEventTime()
        {
            DateTime dt = Convert.ToDateTime(labDateTime.Text);
            return dt;
        }

        /// <summary>
        /// Empty combo text gives -1. Otherwise the text is the EventID, because FormatComboBox
        /// makes EventID both the value and the display member, and non-numeric text makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public int GetEventID()
        {
            if (cmbSnapshotID.Text == "")
                return -1;
            int eventid = Convert.ToInt32(cmbSnapshotID.Text);
            return eventid;
        }

        //************************************************************
        //************* SwellSnapshots file indexing *****************
        //************************************************************
        int m_SnapshotID;
        bool m_IgnoreInvCurr;

        bool m_FreqDevUseNominal;

        /// <summary>
        /// Starting deviation settings, which are in place before the constructor calls
        /// GetRegistryValues and UpdateDevControls.
        /// </summary>
        bool m_VoltDevUseNominal = true;
        float m_VoltDevRatedValue = Single.MaxValue;
        float m_FreqDevRatedValue = Single.MaxValue;

        bool m_InitRegValues;

        /// <summary>
        /// Used as the starting value of m_WindowSize.
        /// </summary>
        const int DEFAULT_SPC = 64;

        WaveformData m_WD = new WaveformData();

        /// <summary>
        /// VChans holds 11 flags and CChans holds 6, the same number as CURR_CHANS.
        /// </summary>
        bool[] VChans = new bool[11];
        bool[] CChans = new bool[6];

        /// <summary>
        /// Set to true only while the constructor runs GetRegistryValues, and false at every other
        /// point in this code.
        /// </summary>
        bool m_InitControls = false;
        
        int m_VCt, m_CCt, m_FCt;

        /// <summary>
        /// Copied from MainForm.m_InHouse in the constructor.
        /// </summary>
        bool m_SimExport;
        string m_VoltsAngle = "";
        string m_PhaseSeq = "";

        C1Chart m_PrintChart1 = new C1Chart();
        C1Chart m_PrintChart2 = new C1Chart();
        float m_TimeScaleMult;
        int m_TimeScaleOverride;
        int ZoomVStartIdx;

        bool m_ZoomActive;
        int m_ZoomStartX;
        int m_ZoomEndX;

        ZoomSetting m_ZoomSetting = new ZoomSetting();
        ZoomSetting m_TopZoomSetting = new ZoomSetting();

        /// <summary>
        /// Both are read from MainForm's static fields when this form is constructed.
        /// </summary>
        ZoomSettings m_ZoomSettings = MainForm.m_ZoomSettings;
        YAxisRangeSettings m_YAxisSettings = MainForm.m_YAxisRangeSettings;

        bool m_ZoomActive2;
        bool m_MoveActive2;
        int m_MoveStartX2;
        int m_ZoomStartX2;
        int m_ZoomEndX2;

        float[][] CheckDataVals;

        protected int m_FileVer;

        List<UViewConfigDef.ColorRegion> m_RMSRegionList = new List<UViewConfigDef.ColorRegion>();
        List<UViewConfigDef.ColorRegion> m_VFreqRegionList = new List<UViewConfigDef.ColorRegion>();
        List<UViewConfigDef.ColorRegion> m_VFreqDevRegionList = new List<UViewConfigDef.ColorRegion>();
        List<UViewConfigDef.ColorRegion> m_RMSDevRegionList = new List<UViewConfigDef.ColorRegion>();
        List<UViewConfigDef.ColorRegion> m_THDRegionList = new List<UViewConfigDef.ColorRegion>();

        private PrintSetupReg m_PrintSetupReg;

        YAxisRangeMenu.RangeList m_VoltsRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_AmpsRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_PowerRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_RMSVRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_RMSCRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_RMSDevRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_PFRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_CheckDataRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_FreqRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_FreqDevRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_THDRangeList = new YAxisRangeMenu.RangeList();

        YAxisRangeMenu.AxisRange[] m_AxisRanges = new YAxisRangeMenu.AxisRange[2];
        YAxisRangeMenu.AxisRange m_CheckDataRanges = new YAxisRangeMenu.AxisRange();
        /// <summary>
        /// The constructor fills these two-element arrays. Its loop for m_RMSRanges,
        /// m_VFreqRMSRanges and m_VFreqDevRMSRanges uses m_RMSRanges.Length, so all three must keep
        /// the same length.
        /// </summary>
        YAxisRangeMenu.AxisRange[] m_RMSRanges = new YAxisRangeMenu.AxisRange[2];
        YAxisRangeMenu.AxisRange m_RMSDevRanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange[] m_VFreqRMSRanges = new YAxisRangeMenu.AxisRange[2];
        YAxisRangeMenu.AxisRange[] m_VFreqDevRMSRanges = new YAxisRangeMenu.AxisRange[2];
        YAxisRangeMenu.AxisRange m_KVARanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_KWRanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_KVARRanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_PFRanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_TotalKVARanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_TotalKWRanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_TotalKVARRanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_TotalPFRanges = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_THDRanges = new YAxisRangeMenu.AxisRange();

        YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
        YAxisRangeMenu m_TopYAxisRangeMenu = new YAxisRangeMenu();

        Annotations m_c1Chart1Annot;
        Annotations m_c1Chart2Annot;

        string m_DestFile = "";
        bool m_MoveActive;
        int m_MoveStartX;
        int m_MoveX;

        int m_WindowPosIdx;
        /// <summary>
        /// Starts at DEFAULT_SPC, which is 64.
        /// </summary>
        int m_WindowSize = SwellSnapshot.DEFAULT_SPC;
        int m_WindowX;
        int m_WindowXSize;
        int m_THDChan;
        bool m_HalfCycleRMS = true;

        double m_SingleCycle;
        /// <summary>
        /// The default window spans every representable time. Any real range passed to
        /// SetStartEndDateTime therefore differs from it and gets applied the first time.
        /// </summary>
        DateTime m_dtStart = DateTime.MinValue;
        DateTime m_dtEnd = DateTime.MaxValue;

        private System.ComponentModel.IContainer components;

        TextBox txtCheckData;
        Button butCheckData;
        Label labSnapshotID;
        C1.Win.C1List.C1Combo cmbSnapshotID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkGCurrentInv;
        private System.Windows.Forms.CheckBox chkNCurrentInv;
        private System.Windows.Forms.CheckBox chkL3CurrentInv;
        private System.Windows.Forms.CheckBox chkL2CurrentInv;
        private System.Windows.Forms.CheckBox chkL1CurrentInv;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkGCurrent;
        private System.Windows.Forms.CheckBox chkNCurrent;
        private System.Windows.Forms.CheckBox chkL3Current;
        private System.Windows.Forms.CheckBox chkL2Current;
        private System.Windows.Forms.CheckBox chkL1Current;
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
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labDateTime;
        private System.Windows.Forms.TextBox txtCheckAll;
        private System.Windows.Forms.Button butCheckAll;
        private System.Windows.Forms.Button butResetZoom;
        private System.Windows.Forms.Label labOddTHD;
        private System.Windows.Forms.Label txtOddTHD;
        private System.Windows.Forms.Button butZoomForward;
        private System.Windows.Forms.Button butZoomBack;
        private System.Windows.Forms.GroupBox grpCheckData;
        private System.Windows.Forms.Label txtRMSV;
        private System.Windows.Forms.Label labRMSV;
        private System.Windows.Forms.Label txtPF;
        private System.Windows.Forms.Label labPF;
        private System.Windows.Forms.Label txtKVAR;
        private System.Windows.Forms.Label labKVAR;
        private System.Windows.Forms.Label txtKW;
        private System.Windows.Forms.Label labKW;
        private System.Windows.Forms.Label txtKVA;
        private System.Windows.Forms.Label labKVA;
        private System.Windows.Forms.Label txtRMSI;
        private System.Windows.Forms.Label labRMSI;
        private PictureButton butCapture;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labDateTime2;
        private System.Windows.Forms.Label labEventID;
        private System.Windows.Forms.GroupBox grpInfo;
        private System.Windows.Forms.GroupBox grpTHD;
        private System.Windows.Forms.Label txtTotalTHD;
        private System.Windows.Forms.Label labTotalTHD;
        private System.Windows.Forms.Label txtEvenTHD;
        private System.Windows.Forms.Label labEvenTHD;
        private System.Windows.Forms.Label txtCFV;
        private System.Windows.Forms.Label labCFV;
        private System.Windows.Forms.Label labCFI;
        private System.Windows.Forms.Label txtCFI;
        private System.Windows.Forms.CheckBox chkZSequence;
        private System.Windows.Forms.GroupBox grpSymComp;
        private System.Windows.Forms.Label txtIImbalance;
        private System.Windows.Forms.Label txtVImbalance;
        private System.Windows.Forms.Label labIImbalance;
        private System.Windows.Forms.Label labVImbalance;
        private System.Windows.Forms.Label txtI0Angle;
        private System.Windows.Forms.Label txtI0Mag;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label txtI2Angle;
        private System.Windows.Forms.Label txtI1Angle;
        private System.Windows.Forms.Label txtI2Mag;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label txtI1Mag;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label txtV0Angle;
        private System.Windows.Forms.Label txtV0Mag;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label txtV2Angle;
        private System.Windows.Forms.Label txtV1Angle;
        private System.Windows.Forms.Label txtV2Mag;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label txtV1Mag;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label txtICAngle;
        private System.Windows.Forms.Label txtICMag;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label txtIBAngle;
        private System.Windows.Forms.Label txtIAAngle;
        private System.Windows.Forms.Label txtIBMag;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label txtIAMag;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label txtVCAngle;
        private System.Windows.Forms.Label txtVCMag;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label txtVBAngle;
        private System.Windows.Forms.Label txtVAAngle;
        private System.Windows.Forms.Label txtVBMag;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label txtVAMag;
        private System.Windows.Forms.Label label50;
        bool m_SplitMode;

        bool m_TopChartDataValid;
        bool m_ZoomWindowActive;
        C1.Win.C1Chart.C1Chart c1Chart2;
        C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Button butSplit;
        private System.Windows.Forms.GroupBox grpTopChart;
        private System.Windows.Forms.ComboBox cmbTopContent;
        private System.Windows.Forms.Label labTopContent;
        private System.Windows.Forms.CheckBox chkTopL3;
        private System.Windows.Forms.CheckBox chkTopL2;
        private System.Windows.Forms.CheckBox chkTopL1;
        private System.Windows.Forms.Label labShift;
        private System.Windows.Forms.Label labCtrl;
        private System.Windows.Forms.Button butViewData;
        private System.Windows.Forms.Button butPrint;
        SitePanel.PowerSourceType m_PowerSource;
        bool m_VARelative;
        int m_PowerChan;
        int m_SymmCompMode;
        int m_SymmCompChans;
        DateTime m_dt;
        InfoTypeEnum m_DisplayType;

        bool m_FreqComp;
        private Label labDuration;
        private ContextMenuStrip contextMenuStrip1;
        private TextBox AnnotEdit;
        private TextBox AnnotEdit2;
        private CheckBox chkFullCycleRMS;
        private GroupBox grpInfoMode;
        private ComboBox cmbDisplayInfo;
        private Label labSymmChans;
        private ComboBox cmbSymmChans;
        private Label labPhaseSeq;
        private ComboBox cmbPhaseSeq;
        private CheckBox chkVARelative;
        private GroupBox grpZoomSettings;
        private CheckBox chkDateTimeFilter;
        private Button butSetAll;
        private Button butSetZoom;
        private Label labZoomEnd;
        private Label labZoomStart;
        private DateTimePicker dtZoomEnd;
        private DateTimePicker dtZoomStart;
        private Button butTopZoomForward;
        private Button butTopZoomBack;
        private Button butTopResetZoom;
        private GroupBox grpFieldNotes;
        private CheckBox chkDisplayFN;
        private TextBox txtFieldNote;
        private Label labFieldNote;
        private System.Windows.Forms.CheckBox chkFreqComp;
        private System.Windows.Forms.TextBox txtVoltDev;
        private System.Windows.Forms.Label labVoltDev;
        private System.Windows.Forms.TextBox txtFreqDev;
        private System.Windows.Forms.Label labFreqDev;
        private System.Windows.Forms.Label labDeviation;
        private System.Windows.Forms.ComboBox cmbFreqDev;
        private System.Windows.Forms.ComboBox cmbVoltDev;
        private System.Windows.Forms.ToolTip toolTip1;

        public SwellSnapshot()
        {
            InitializeComponent();

            // The flag brackets GetRegistryValues, so it is true only for the duration of that
            // call.
            m_InitControls = true;
            GetRegistryValues();
            m_InitControls = false;
            // A separate DataView over the shared table means the RowFilter set here changes only
            // this view, not the table or other views of it.
            EVTTable = MainForm.GetDataTable("EventLogTable");
            EVTDataView = new DataView(EVTTable);

            // These are assigned after GetRegistryValues, so any text that call put in these two
            // combos is replaced.
            cmbPhaseSeq.Text = "ABC";
            cmbSymmChans.Text = "P-G";

            // Print settings are keyed by the string "SwellSnapshot" and read once, at
            // construction.
            m_PrintSetupReg = new PrintSetupReg("SwellSnapshot");
            m_PrintSetupReg.ReadRegVals();

            // Each chart gets its own annotation helper with its own edit box. Both helpers share
            // contextMenuStrip1, and the vertical unit starts empty.
            m_c1Chart1Annot = new Annotations(c1Chart1, false, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetVertUnit("");

            m_c1Chart2Annot = new Annotations(c1Chart2, false, AnnotEdit2, contextMenuStrip1);
            m_c1Chart2Annot.SetVertUnit("");
            
            m_DestFile = GetExportFPath();

            // A single Font instance is shared by all six axes of both charts.
            Font labelfont = new Font("Verdana", 8.00F, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = labelfont;
            c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Font = labelfont;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY2.Font = labelfont;
            c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;

            c1Chart2.ChartArea.AxisX.Font = labelfont;
            c1Chart2.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart2.ChartArea.AxisY.Font = labelfont;
            c1Chart2.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart2.ChartArea.AxisY2.Font = labelfont;
            c1Chart2.ChartArea.AxisY2.ForeColor = Color.Black;

            // The bottom-chart and top-chart range menus use the same key string and context menu
            // but different charts. Both pass FillSnapshotChart as their callback.
            m_YAxisRangeMenu.Init("SwellSnapshot", contextMenuStrip1, c1Chart1, FillSnapshotChart);
            for (int i = 0; i < m_AxisRanges.Length; i++)
                m_AxisRanges[i] = new YAxisRangeMenu.AxisRange();
            m_VoltsRangeList.regid = "VoltsRangeList";
            m_AmpsRangeList.regid = "AmpsRangeList";

            m_TopYAxisRangeMenu.Init("SwellSnapshot", contextMenuStrip1, c1Chart2, FillSnapshotChart);
            // One loop fills three arrays, relying on them all having the length of m_RMSRanges.
            for (int i = 0; i < m_RMSRanges.Length; i++)
            {
                m_RMSRanges[i] = new YAxisRangeMenu.AxisRange();
                m_VFreqRMSRanges[i] = new YAxisRangeMenu.AxisRange();
                m_VFreqDevRMSRanges[i] = new YAxisRangeMenu.AxisRange();
            }

            // Each range list gets a distinct regid string.
            m_FreqRangeList.regid = "FreqRangeList";
            m_FreqDevRangeList.regid = "FreqDevRangeList";
            m_PowerRangeList.regid = "PowerRangeList";
            m_RMSVRangeList.regid = "RMSVRangeList";
            m_RMSCRangeList.regid = "RMSCRangeList";
            m_RMSDevRangeList.regid = "RMSDevRangeList";
            m_PFRangeList.regid = "PFRangeList";
            m_CheckDataRangeList.regid = "CheckDataRangeList";
            m_THDRangeList.regid = "THDRangeList";
            
            m_SimExport = MainForm.m_InHouse;
            // Runs last, after the registry values and the default combo texts are in place.
            UpdateDevControls();
        }

        private void FormatComboBox()
        {
            int width;
            // With CHARTIDX_LAST = 15, the Field Note column goes at position 17. It is inserted
            // only while the combo has at most 17 columns. Once it is inserted the count exceeds
            // 17, so later calls do not add a second copy.
            if (cmbSnapshotID.Columns.Count <= CHARTIDX_LAST+2)
            {
                C1DataColumn ddc = new C1DataColumn();
                cmbSnapshotID.Columns.Insert (CHARTIDX_LAST+2, ddc);
                ddc.Caption = "Field Note";
                // HoldFields followed by Rebind keeps the current column layout, including the
                // inserted column, when the combo rebinds. The new display column can then be made
                // visible at the same index.
                cmbSnapshotID.HoldFields();
                cmbSnapshotID.Rebind();
                cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_LAST+2].Visible = true;
            }

            // The drop-down width is the sum of each visible column's width plus 2.
            width = 0;

            cmbSnapshotID.Splits[0].DisplayColumns[0].Width = 135;
            cmbSnapshotID.Splits[0].DisplayColumns[0].DataColumn.Caption = "Date\\Time";
            cmbSnapshotID.Splits[0].DisplayColumns[0].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
            cmbSnapshotID.Splits[0].DisplayColumns[0].Style.HorizontalAlignment = AlignHorzEnum.Near;
            cmbSnapshotID.Splits[0].DisplayColumns[0].DataColumn.NumberFormat = "FormatText Event";
            // Only columns 0, 2 and 17 stay visible. The width is therefore (135+2) + (50+2) +
            // (150+2) = 341, and the drop-down is 341 plus the system's vertical scrollbar width.
            width += cmbSnapshotID.Splits[0].DisplayColumns[0].Width + 2;
            // Every column from 1 to 16 is hidden. The CHARTIDX_ constants below are used here
            // only as the column numbers 10 to 15.
            cmbSnapshotID.Splits[0].DisplayColumns[1].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[2].DataColumn.Caption = "Event ID";
            cmbSnapshotID.Splits[0].DisplayColumns[2].Width = 50;
            cmbSnapshotID.Splits[0].DisplayColumns[2].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
            cmbSnapshotID.Splits[0].DisplayColumns[2].Style.HorizontalAlignment = AlignHorzEnum.Near;
            width += cmbSnapshotID.Splits[0].DisplayColumns[2].Width + 2;
            cmbSnapshotID.Splits[0].DisplayColumns[3].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[4].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[5].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[6].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[7].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[8].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[9].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_TOTAL_KW].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_TOTAL_KVAR].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_TOTAL_PF].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_VFREQ_DEV_RMS].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_THD].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_LAST].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[16].Visible = false;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_LAST+2].DataColumn.Caption = "Field Note";
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_LAST+2].Width = 150;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_LAST+2].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
            cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_LAST+2].Style.HorizontalAlignment = AlignHorzEnum.Near;
            width += cmbSnapshotID.Splits[0].DisplayColumns[CHARTIDX_LAST+2].Width + 2;

            cmbSnapshotID.DropDownWidth = width + SystemInformation.VerticalScrollBarWidth;
            // EventID is both the value and the display member. The combo text is therefore the
            // event ID that UpdateDataView assigns and GetEventID parses.
            cmbSnapshotID.ValueMember = "EventID";
            cmbSnapshotID.DisplayMember = "EventID";
        }

        void UpdateDataView()
        {
            // These remember the current selection. With nothing selected, the time stays
            // DateTime.MinValue and the ID stays -1, so the loop below stops at the first filtered
            // row whose time is later than MinValue.
            DateTime currvent = DateTime.MinValue;
            int currvend = -1;
            if (EVTDataView.Count > 0 && cmbSnapshotID.SelectedValue != null)
            {
                // Column 0 holds the row's time stamp (captioned Date\Time). The count checked
                // above is that of the view under its previous filter, since the new filter has
                // not been set yet.
                currvent = (DateTime)cmbSnapshotID.Columns[0].Value;
                currvend = Convert.ToInt32 (cmbSnapshotID.SelectedValue.ToString());
            }

            // Only the two snapshot event types with data present are listed. The time window is
            // added only while the filter check box is on.
            string filter = "(EventType = 'Swell Snapshot' OR EventType = 'Waveform Capture') AND DataPresent = True";
            if (chkDateTimeFilter.Checked)
            {
                filter += " AND (TimeStamp >= #" + m_dtStart.ToString() + "# AND TimeStamp <= #" + m_dtEnd.ToString() + "#)";
            }
            EVTDataView.RowFilter = filter;
            int startidx = -1;
            // Walks the filtered rows in view order and stops at the first row that is the
            // previous event or later than it. Example: rows with IDs 5, 9 and 14 at rising times,
            // with ID 9 previously selected, stop at 9. If 9 is filtered out, the loop stops at
            // 14. If no row is later, the loop ends holding the last row's ID.
            for (int i=0; i<EVTDataView.Count; i++)
            {
                DateTime ent = Convert.ToDateTime (EVTDataView[i]["TimeStamp"]);
                int envt = Convert.ToInt32 (EVTDataView[i]["EventID"]);
                startidx = envt;
                if (ent > currvent || envt == currvend)
                    break;
            }
            // An empty filtered view leaves startidx at -1, and the combo text is left unchanged.
            if (startidx >= 0)
                cmbSnapshotID.Text = startidx.ToString();
        }

        public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
        {
            // Returns at once when the range is unchanged. In that case forcefilter has no effect
            // and the view is not re-filtered.
            if (m_dtStart == dtStart && m_dtEnd == dtEnd)
                return;

            // Pickers and fields end up equal. UpdateDataView reads the fields, not the pickers.
            dtZoomStart.Value = dtStart;
            dtZoomEnd.Value = dtEnd;

            m_dtStart = dtStart;
            m_dtEnd = dtEnd;

            // forcefilter can only turn the filter on. When it is false, the check box keeps its
            // state, so the new window affects UpdateDataView only if the box is already checked.
            if (forcefilter)
                chkDateTimeFilter.Checked = true;

            UpdateDataView();
        }

        void FillSnapshotIDBox()
        {
            // UpdateDataView sets the filter and a starting selection before the view becomes the
            // data source. FormatComboBox runs after binding because it addresses columns that
            // come from the bound view, and EndInit closes the BeginInit bracket.
            cmbSnapshotID.BeginInit();

            UpdateDataView();

            cmbSnapshotID.DataSource = EVTDataView;

            FormatComboBox();

            cmbSnapshotID.EndInit();
        }

        static int ReadBinaryHeader(BinaryReader br)
        {
            byte[] sbuf = new byte[20];
            byte[] sbuf2;

            // Reads four 20-byte blocks, 80 bytes in all, and discards them. A short read or an
            // IOException returns -1. On 0 the reader sits 80 bytes past where it started.
            try
            {
                sbuf2 = br.ReadBytes(20);
                if (sbuf2.Length < 20)
                    return -1;

                sbuf2 = br.ReadBytes(20);
                if (sbuf2.Length < 20)
                    return -1;
                sbuf2 = br.ReadBytes(20);
                if (sbuf2.Length < 20)
                    return -1;
                sbuf2 = br.ReadBytes(20);
                if (sbuf2.Length < 20)
                    return -1;
            }
            catch (IOException e)
            {
                Console.WriteLine(e);
                return -1;
            }
            return 0;
        }

        public static bool Exists (uint eventid)
        {
            // Example: eventid 42 checks ES42.lgd and ES42.dat in the site folder, and either file
            // existing is enough.
            string path = SitePanel.GetSitePath() + "\\ES" + eventid.ToString();
            string fpath = path + ".lgd";
            path += ".dat";
            if (File.Exists (fpath) || File.Exists (path))
                return true;
            else
            {
                // Falls back to the combined file, but only finds the event in the shared list.
                // That list holds what the last IndexSnapshotsFile call found, so that call must
                // run for the current site first.
                if (File.Exists (SitePanel.GetSitePath() + "\\SwellSnapshots.lgd"))
                {
                    for (int i = 0; i < m_SnapshotsList.Count; i++)
                    {
                        if (m_SnapshotsList[i].eventid == eventid)
                            return true;
                    }
                }
            }
            return false;
        }


        public int IndexSnapshotsFile()
        {
            //
            //  Read the index into the SwellSnapshots file and build the document list
            //
            UInt32 eventid;
            Int32 bsz;	//block size

            // The list is cleared first. A missing file therefore leaves it empty and returns 0,
            // and only a failed open returns -1.
            m_SnapshotsList.Clear();
            string fp = SitePanel.GetSitePath() + "\\SwellSnapshots.lgd";
            if (!File.Exists (fp))
                return 0;

            Stream str = null;
            BinaryReader br = null;
            try
            {
                // Opens read-only while letting others read. A null result from Utils.MyFileOpen
                // counts as a failed open.
                str = Utils.MyFileOpen(fp, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (str == null)
                {
                    return -1;
                }
                br = new BinaryReader (str);
                // Index entries start 84 bytes into the file.
                str.Seek (84, SeekOrigin.Begin);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                if (str != null)
                    str.Close();
                return -1;
            }

            // Each entry is an event ID (UInt32), a block size (UInt32), and then the block. The
            // block starts with a 16-bit signature, then a 16-bit value, then a 16-bit sample
            // count when that value is 3 or more. offset records where the block starts, just
            // after the 8 bytes of ID and size.
            while (true)
            {
                try
                {
                    SnapshotsID snapshot = new SnapshotsID();
                    snapshot.eventid = eventid = br.ReadUInt32();
                    bsz = (int)br.ReadUInt32();
                    snapshot.bsz = bsz;
                    Int64 idstart = snapshot.offset = str.Position;

                    // A block without the expected signature stops indexing with a message.
                    // Entries already added stay in the list, 0 is still returned, and closing the
                    // reader also closes the stream.
                    Int16 tg = br.ReadInt16();	//sig 
                    if (tg != ((Int16)0x1234))
                    {
                        MessageBox.Show("The SwellSnapshots file is corrupted so\nsome SwellSnapshots may be missing.", "Error");
                        br.Close();
                        return 0;
                    }

                    // A block that runs past the end of the file ends the scan without adding that
                    // entry.
                    if (idstart + bsz > str.Length)
                    {
                        br.Close();
                        break;		//File too short, therefore index incomplete
                    }

                    // When the 16-bit value is below 3, nsamples stays 0. wavesize is then 0, and
                    // any positive block size is accepted.
                    short nsamples = 0;
                    if (br.ReadInt16() >= 3)
                        nsamples = br.ReadInt16();
                    // Example: with nsamples = 64, wavesize = 64*4*15*3 = 11520, so only blocks
                    // larger than 11520 bytes are listed. Smaller blocks are still stepped over by
                    // the seek below.
                    int wavesize = nsamples*4*CHARTIDX_LAST*3;	//INT16 per sample (x3 is extra margin of safety)
                    if (bsz > wavesize)
                    {
                        m_SnapshotsList.Add (snapshot);
                    }
                    
                    // Seeking from the block start, rather than from the current position, keeps
                    // the scan aligned however much of the block header was read.
                    str.Seek (idstart + bsz, SeekOrigin.Begin);
                }
                catch (System.IO.IOException)
                {
                    //while inside this function catch the more unspecific exception
                    //and just break out of the loop
                    br.Close();
                    // Reading past the end of the stream throws EndOfStreamException, which is an
                    // IOException. That exception is how this loop ends after the last entry.
                    break;
                }
            }      
            // 0 is returned for a complete scan, a truncated file and a signature mismatch alike,
            // so callers tell these apart only by the list contents.
            return 0;
        }
   }
}
