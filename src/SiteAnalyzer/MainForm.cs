/*
 * The application's main MDI window owns the shared state of one loaded monitoring site and serves
 * as the hub that every chart and log view reaches through the static Get(). The constructor
 * builds the images and cursors, restores the window size from the registry, creates each child
 * view hidden and docked, and reads the site, IP and mode switches from the command line. The
 * site's U-View.RxConfig file is loaded into m_Config, and its last write time is remembered so
 * that CheckForNewConfig reloads it and refreshes the views only when the file changes on disk.
 * Static getters and setters expose single config fields to other classes, and most setters save
 * the file at once. On first show, a separate thread compares the embedded version string with a
 * version published on a server and marshals any update prompt back to the UI thread.
 */
using Microsoft.Win32;
using CalreRen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using static SiteAnalyzer.UViewConfigDef;

namespace SiteAnalyzer
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        // Embedded Error Strings
        public static string COMM_ERROR = "U-View has failed to communicate with the monitor.\nPlease check your ethernet or WiFi connection and try again.";

        /// <summary>
        /// Shared site details, including the reports folder; SetReportsPath changes it and writes
        /// it back through WriteSiteInfo.
        /// </summary>
        public static SiteInfo m_SiteInfo = new SiteInfo();
        /// <summary>
        /// The first MainForm constructed; Get() returns it, so every static accessor below needs a
        /// form built before it is called.
        /// </summary>
        private static MainForm m_this = null;
        /// <summary>
        /// Named tables that other views share through GetDataTable and AddDataTable; it is created
        /// in the constructor.
        /// </summary>
        private System.Data.DataSet dataSet;

        public AnnotationFile m_AnnotFile = new AnnotationFile();

        /// <summary>
        /// Each child view below is created once in the constructor as a hidden MDI child filling
        /// the client area; the fan-out methods call them directly and assume none is null.
        /// </summary>
        public EventLog EventLogForm= null;
        public Transients TransientForm= null;
        public RMSVolts RMSVoltsForm= null;
        public RMSCurrent RMSCurrForm= null;
        public Periphs PeriphsForm= null;
        public Snapshot SnapshotForm = null;
        public DCWSnapshotForm m_DCWSnapshotForm = null;
        public SwellSnapshot SwellSnapshotForm = null;
        public FieldNotes FieldNotesForm= null;
        public NewPower NewPowerForm= null;
        public CheckData CheckDataForm= null;
        public Harmonics HarmonicsForm = null;
        public FreqAnalysis FreqAnalysisForm = null;
        public THD THDForm= null;
        public CBEMAItic CBEMAIticForm= null;
        public Freq FreqForm= null;
        public HarmonicLogs HarmonicLogsForm = null;
        public TransientPlot TransientPlotForm= null;
        public SymmCompLogs SymmCompForm= null;
        public SymmCompMagAngle SymmCompMagAngleForm= null;
        public PhaseAngle PhaseAngleForm = null;
        public const string FULL_RANGE = "Full Range";
        public WaveformSummary WaveformSummaryForm = null;
        public WaveformsNewChart WaveformsNewChartForm = null;

        /// <summary>
        /// One flag per voltage channel slot, ten entries to match the ten VCHAN values; all start
        /// enabled, and SetVChans accepts only an array of the same length.
        /// </summary>
        private bool[] m_EnableVChans = new bool[] { true, true, true, true, true, true, true, true, true, true };
        /// <summary>
        /// Both managers are rebuilt from m_Config on every LoadConfig, so references to them held
        /// elsewhere go stale after a reload.
        /// </summary>
        public ColorRegionListManager m_RegionManager;
        public ChartRangeValsManager m_RangeValsManager;
        /// <summary>
        /// Dialog that shows progress while a site loads; it is not assigned in this class.
        /// </summary>
        public LoadSiteStatusDialog StatusDialog;

        /// <summary>
        /// Site selection panel, hosted in a scrolling container docked to the left of the MDI
        /// area.
        /// </summary>
        public SitePanel UserControls;
        ContainerControl containercontrol;

        /// <summary>
        /// Pixel gaps for laying out controls, vertical and horizontal.
        /// </summary>
        public const int VERT_SPACING = 8;
        public const int HORIZ_SPACING = 12;

        public System.Drawing.Image RedFlag;
        public System.Drawing.Image RxWatermark;
        public System.Windows.Forms.Cursor GrabCursor;
        public System.Drawing.Image AnnotMarker;
        public System.Drawing.Image PDFIcon;
        public System.Drawing.Image ImageIcon;
        public System.Drawing.Image m_FileNotFound;

        /// <summary>
        /// Per-user registry key that holds the window size and maximized state, the in-house
        /// marker, the voltage correction and the executable path.
        /// </summary>
        public static string ProgKey = "HKEY_CURRENT_USER\\Software\\Jalrono Monitoring Svc.\\SiteAnalyzer";
        /// <summary>
        /// Parsed by VersionCheckThread: the text after "Ver " must be major, a dot, and a minor
        /// that ends at the next space, or the check quits quietly.
        /// </summary>
        public static string version = "Ver 2.23 06/12/26";

        public static bool m_FixedSite = false;
        public static string m_FixedSiteID = "Site11445";

        /// <summary>
        /// Set by the constructor from the -d, -i and mode switches on the command line; a -d site
        /// path becomes the starting sync path.
        /// </summary>
        public static bool m_CmdLineSite = false;
        public static string m_CmdLineSiteID = "";
        public static string m_CmdLineIP = "";
        public static bool m_CmdLineRx = false;
        /// <summary>
        /// True when the -d site path contains "tempunzip"; it forces m_CmdLineRx back to false.
        /// </summary>
        public static bool m_TempUnzip = false;
        public static ZoomSettings m_ZoomSettings = new ZoomSettings();
        public static YAxisRangeSettings m_YAxisRangeSettings = new YAxisRangeSettings();
        public static SyncState m_SyncState = new SyncState();

        /// <summary>
        /// Recomputed in the constructor from whether the InHouse2 value exists under ProgKey, so
        /// this initializer is always overwritten.
        /// </summary>
        public static bool m_InHouse = true;
        public static bool m_EnableScripting = false;
        public static bool m_DispWatermark = false;

        private static int m_SnapshotCycles = 3;		// Number of cycles between each Snapshot sample (for Envelope calculation).
        /// <summary>
        /// Stays 0 until SetSystemModel derives it from the model string.
        /// </summary>
        private static float m_HFSampleRate = 0.0f;	// HF sample rate in Hz

        public static string m_EPAID = "";
        public static string m_SiteID = "";
        public static string m_EPAVersion = "";
        public static string m_Model = "";
        /// <summary>
        /// Format version of the loaded site data; it starts at 1.
        /// </summary>
        public static ushort m_DataVersion = 1;
        public static int m_WaveformLast = 0;	// 0 - Last Cycle, 1 - Last Event, 2 - Last Cycle All

        public static bool m_ScriptEditorOpen = false;
        public static bool m_FNAlways = false;
        public static bool m_FNAlwaysMerge = false;

        /// <summary>
        /// Voltage channel slots; slot i holds channel number i + 1.
        /// </summary>
        public enum VCHAN { L1TOL2, L2TOL3, L3TOL1, L1TON, L2TON, L3TON, L1TOG, L2TOG, L3TOG, NTOG };
        /// <summary>
        /// Index 0 is the empty label returned for any channel outside 1 to 11, and index 11 is DC
        /// volts; the order here is the lookup order GetVoltChanLabel uses.
        /// </summary>
        static string[] VChanLabels = { "", "L1->L2", "L3->L1", "L1->N", "L1->G", "L2->L3", "L2->N", "L2->G", "L3->N", "L3->G", "N->G", "DCV" };
        /// <summary>
        /// Index 0 is the fallback for channels outside 1 to 7.
        /// </summary>
        static string[] CChanLabels = { "", "L1 Current", "L2 Current", "L3 Current", "N Current", "G Current", "Residual", "DC Current" };
        /// <summary>
        /// Short names for current channels 1 to 5; anything else maps to the empty entry.
        /// </summary>
        static string[] CShortChanLabels = { "", "L1", "L2", "L3", "Neu", "Gnd" };

        public static bool m_Syncing = false;
        public static ChartSizeDef m_ChartSizeDef = new ChartSizeDef();
        public static bool m_ChartSizeFull = true;

        /// <summary>
        /// Multipliers and time offset captured from the config when a site is loaded; later config
        /// edits are compared against these to decide whether to warn that a reload is needed.
        /// </summary>
        static float m_phasecurrmult = 1.0f;
        static float m_neutcurrmult = 1.0f;
        public static int m_TimeOffsetSecs = 0;

        public static string m_ReportScript = "";

        private static bool[] CChanInv = new bool[5];  // Currents L1,L2,L3,N,G

        /// <summary>
        /// Write time of the config file at the last load or save; MinValue means nothing is loaded
        /// yet, so the first CheckForNewConfig always reloads.
        /// </summary>
        static DateTime m_ConfigLastDT = DateTime.MinValue;
        /// <summary>
        /// The in-memory config for the current site; static accessors read and write its fields
        /// directly, and it is replaced on every LoadConfig.
        /// </summary>
        UViewConfigDef.UViewConfig m_Config;
        /// <summary>
        /// True only while LoadSiteLoadConfig runs, telling LoadConfig to adopt the config's
        /// multipliers and offset rather than compare them.
        /// </summary>
        static bool m_LoadSiteFlag = false;
        /// <summary>
        /// Each warning about a config mismatch shows at most once until the next site load clears
        /// these.
        /// </summary>
        static bool m_NotifyCurrMultFlag = false;
        static bool m_NotifyOffsetFlag = false;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The order of steps matters: resources come first, then the site panel and child views,
        /// then RefreshVChans, which needs those views to exist.
        /// </summary>
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // A later MainForm instance does not replace the one returned by Get().
            if (m_this == null)
            {
                m_this = this;
            }

            // The connection string uses a trusted Windows login and a 5-second connect timeout.
            DBConnection.InitDB("Server=dbserver.example\\SQLEXPRESS;Database=SQL_RxBackEnd;Trusted_Connection=True;Connection Timeout=5");

            // Each embedded image is decoded from its manifest resource stream, and the stream is
            // closed afterwards.
            var x = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.RedFlag.bmp");
            RedFlag = Image.FromStream(x);
            x.Close();

            x = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.pdf_icon_small.jpg");
            PDFIcon = Image.FromStream(x);
            x.Close();

            x = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.image-48.png");
            ImageIcon = Image.FromStream(x);
            x.Close();

            x = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.FileNotFound.png");
            // Copying into a new Bitmap inside the using block gives an image that does not depend
            // on the resource stream, which is closed next.
            using (Image img = Image.FromStream(x))
                m_FileNotFound = new Bitmap(img);
            x.Close();
            // The placeholder image is written to the temp folder once and reused on later runs,
            // so other code can refer to it by path.
            string filenotfoundpath = Path.GetTempPath() + "FileNotFound.png";
            if (!(File.Exists(filenotfoundpath)))
                m_FileNotFound.Save(filenotfoundpath);

            // The hand cursor used while dragging charts, built from resource bytes.
            GrabCursor = new Cursor(new MemoryStream(SiteAnalyzer.Properties.Resources.grab));
            
            // White pixels of the marker become transparent so that the marker can be drawn over
            // chart content.
            Bitmap bmp1 = new Bitmap(SiteAnalyzer.Properties.Resources.marker1);
            Color clr = Color.White;
            bmp1.MakeTransparent(clr);
            AnnotMarker = new Bitmap(bmp1);

            x = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.RxOnly_Watermark.bmp");
            RxWatermark = Image.FromStream(x);
            x.Close();

            // GetValue returns null when the key or the value is missing, so InHouse2 is only
            // tested for existence and its content never matters.
            if (Microsoft.Win32.Registry.GetValue(ProgKey, "InHouse2", null) == null)
            {
                m_InHouse = false;
            }
            else
            {
                m_InHouse = true;
            }
            this.dataSet = new System.Data.DataSet();

            // The scrolling container lets the fixed-size site panel be scrolled when the window
            // is smaller than SitePanel.m_Width by m_Height.
            UserControls = new SitePanel();
            containercontrol = new ContainerControl();
            containercontrol.Controls.Add(UserControls);
            containercontrol.Dock = DockStyle.Left;
            containercontrol.Width = SitePanel.m_Width;
            containercontrol.Height = SitePanel.m_Height;
            containercontrol.AutoScroll = true;
            this.Controls.AddRange(new Control[] { (Control)containercontrol });

            // Creating every view up front lets the fan-out methods, such as ZoomSetAll and
            // SetPicSaveType, call each one without null checks.
            this.EventLogForm = new EventLog();
            this.EventLogForm.MdiParent = this;    
            this.EventLogForm.Visible = false;
            this.EventLogForm.Dock = DockStyle.Fill;

            this.TransientPlotForm = new TransientPlot();
            this.TransientPlotForm.MdiParent = this;
            this.TransientPlotForm.Visible = false;
            this.TransientPlotForm.Dock = DockStyle.Fill;

            this.TransientForm = new Transients();
            this.TransientForm.MdiParent = this;
            this.TransientForm.Visible = false;
            this.TransientForm.Dock = DockStyle.Fill;

            this.RMSVoltsForm = new RMSVolts();
            this.RMSVoltsForm.MdiParent = this;
            this.RMSVoltsForm.Visible = false;
            this.RMSVoltsForm.Dock = DockStyle.Fill;

            this.RMSCurrForm = new RMSCurrent();
            this.RMSCurrForm.MdiParent = this;
            this.RMSCurrForm.Visible = false;
            this.RMSCurrForm.Dock = DockStyle.Fill;

            this.PeriphsForm = new Periphs();
            this.PeriphsForm.MdiParent = this;
            this.PeriphsForm.Visible = false;
            this.PeriphsForm.Dock = DockStyle.Fill;

            this.HarmonicLogsForm = new HarmonicLogs();
            this.HarmonicLogsForm.MdiParent = this;
            this.HarmonicLogsForm.Visible = false;
            this.HarmonicLogsForm.Dock = DockStyle.Fill;

            this.CheckDataForm = new CheckData();
            this.CheckDataForm.MdiParent = this;
            this.CheckDataForm.Visible = false;
            this.CheckDataForm.Dock = DockStyle.Fill;

            this.HarmonicsForm = new Harmonics();
            this.HarmonicsForm.MdiParent = this;
            this.HarmonicsForm.Visible = false;
            this.HarmonicsForm.Dock = DockStyle.Fill;

            this.FreqAnalysisForm = new FreqAnalysis();
            this.FreqAnalysisForm.MdiParent = this;
            this.FreqAnalysisForm.Visible = false;
            this.FreqAnalysisForm.Dock = DockStyle.Fill;

            this.SnapshotForm = new Snapshot();
            this.SnapshotForm.MdiParent = this;
            this.SnapshotForm.Visible = false;
            this.SnapshotForm.Dock = DockStyle.Fill;

            this.m_DCWSnapshotForm = new DCWSnapshotForm();
            this.m_DCWSnapshotForm.MdiParent = this;
            this.m_DCWSnapshotForm.Visible = false;
            this.m_DCWSnapshotForm.Dock = DockStyle.Fill;

            this.SwellSnapshotForm = new SwellSnapshot();
            this.SwellSnapshotForm.MdiParent = this;
            this.SwellSnapshotForm.Visible = false;
            this.SwellSnapshotForm.Dock = DockStyle.Fill;

            this.FieldNotesForm = new FieldNotes();
            this.FieldNotesForm.MdiParent = this;
            this.FieldNotesForm.Visible = false;
            this.FieldNotesForm.Dock = DockStyle.Fill;

            this.NewPowerForm = new NewPower();
            this.NewPowerForm.MdiParent = this;
            this.NewPowerForm.Visible = false;
            this.NewPowerForm.Dock = DockStyle.Fill;

            this.THDForm = new THD();
            this.THDForm.MdiParent = this;
            this.THDForm.Visible = false;
            this.THDForm.Dock = DockStyle.Fill;

            this.CBEMAIticForm = new CBEMAItic();
            this.CBEMAIticForm.MdiParent = this;
            this.CBEMAIticForm.Visible = false;
            this.CBEMAIticForm.Dock = DockStyle.Fill;

            this.FreqForm = new Freq();
            this.FreqForm.MdiParent = this;
            this.FreqForm.Visible = false;
            this.FreqForm.Dock = DockStyle.Fill;

            this.SymmCompForm = new SymmCompLogs();
            this.SymmCompForm.MdiParent = this;
            this.SymmCompForm.Visible = false;
            this.SymmCompForm.Dock = DockStyle.Fill;

            this.SymmCompMagAngleForm = new SymmCompMagAngle();
            this.SymmCompMagAngleForm.MdiParent = this;
            this.SymmCompMagAngleForm.Visible = false;
            this.SymmCompMagAngleForm.Dock = DockStyle.Fill;

            this.PhaseAngleForm = new PhaseAngle();
            this.PhaseAngleForm.MdiParent = this;
            this.PhaseAngleForm.Visible = false;
            this.PhaseAngleForm.Dock = DockStyle.Fill;

            this.WaveformSummaryForm = new WaveformSummary();
            this.WaveformSummaryForm.MdiParent = this;
            this.WaveformSummaryForm.Visible = false;
            this.WaveformSummaryForm.Dock = DockStyle.Fill;

            this.WaveformsNewChartForm = new WaveformsNewChart();
            this.WaveformsNewChartForm.MdiParent = this;
            this.WaveformsNewChartForm.Visible = false;
            this.WaveformsNewChartForm.Dock = DockStyle.Fill;
            // The views' channel boxes start as the channel selection, all enabled.
            RefreshVChans();

            // GetValue returns null only when the ProgKey key itself does not exist, that is on
            // first run; the three size values are then created as zero.
            if (Microsoft.Win32.Registry.GetValue(ProgKey, "Height", 0) == null)
            {
                //initialize registry values for saving form sizes
                Microsoft.Win32.Registry.SetValue(ProgKey, "Height", 0);
                Microsoft.Win32.Registry.SetValue(ProgKey, "Width", 0);
                Microsoft.Win32.Registry.SetValue(ProgKey, "Maximized", 0);
            }
            else
            {
                // The casts assume the values were stored as integers, which is how SetValue
                // writes them here and in MainForm_SizeChanged; a stored zero leaves the designer
                // size in place.
                int FormSizeheight = (int)Microsoft.Win32.Registry.GetValue(ProgKey, "Height", 0);
                int FormSizewidth = (int)Microsoft.Win32.Registry.GetValue(ProgKey, "Width", 0);
                int FormSizeMaximized = (int)Microsoft.Win32.Registry.GetValue(ProgKey, "Maximized", 0);
                if (FormSizeheight > 0) this.Height = FormSizeheight;
                if (FormSizewidth > 0) this.Width = FormSizewidth;

                if (FormSizeMaximized != 0)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
            }

            // Element 0 is the executable path. Each switch reads the next argument only when
            // there is one, so a trailing "-d" or "-i" is ignored.
            String[] m_StringArg = Environment.GetCommandLineArgs();
            m_CmdLineSite = false;
            m_CmdLineSiteID = "";
            m_TempUnzip = false;
            for (int i = 0; i < m_StringArg.Length; i++)
            {
                if (m_StringArg[i] == "-d" && i + 1 < m_StringArg.Length) //account ID
                {
                    m_CmdLineSite = true;
                    m_CmdLineSiteID = m_StringArg[i + 1];
                    m_CmdLineSiteID = m_CmdLineSiteID.Trim();
                    // The match is case-insensitive and counts only when "tempunzip" appears after
                    // the first character of the path.
                    if (m_CmdLineSiteID.ToLower().IndexOf("tempunzip") > 0)
                        m_TempUnzip = true;
                }
                if (m_StringArg[i] == "-i" && i + 1 < m_StringArg.Length) //ipaddress
                {
                    m_CmdLineIP = m_StringArg[i + 1];
                    m_CmdLineIP = m_CmdLineIP.Trim();
                }
                if (m_StringArg[i] == "-Jalrono")
                {
                    m_CmdLineRx = true;
                }
            }
            // A temp-unzip site always clears the Jalrono flag, even when "-Jalrono" was given.
            if (m_TempUnzip == true) //tempunzip
                m_CmdLineRx = false;
            // The executable path is recorded in the registry on every start.
            string path = Application.ExecutablePath;
            Microsoft.Win32.Registry.SetValue(ProgKey, "ExePath", path);
            
            // Fixes en-US number and date formats on the UI thread, so that Convert.ToSingle on
            // config strings such as "1.5" reads a dot as the decimal point.
            SetCulture();

            // Called only for its side effect of creating the per-user data folder; the returned
            // path is discarded.
            GetLocalAppDataPath();

            // A site passed on the command line becomes the starting sync path, together with any
            // IP address given with -i.
            if (m_CmdLineSite)
            {
                m_SyncState.sitepath = m_CmdLineSiteID;
                m_SyncState.ipaddress = m_CmdLineIP;
            }

        }

        //Sets:
        // m_Config
        // m_ConfigLastDT
        public void CheckForNewConfig()
        {
            //read file date of the site's config file
            string fpath = SitePanel.GetSitePath();
            if (!fpath.EndsWith("\\"))
            {
                fpath += "\\";
            }
            fpath += "U-View.RxConfig";
            // Any difference in write time, newer or older, counts as a change; SaveConfig
            // refreshes m_ConfigLastDT so that this application's own saves do not trigger a
            // reload.
            if (DateTime.Compare(System.IO.File.GetLastWriteTime(fpath), m_ConfigLastDT) != 0)
            {
                //config file changed since last load
                LoadConfig();

                // The views refresh only after LoadConfig has replaced m_Config and both managers.
                RefreshOnLoadConfig();
            }
        }

        /// <summary>
        /// Use this when a new site is opened: the flag makes LoadConfig take the config's
        /// multipliers and offset as current rather than warning that they differ.
        /// </summary>
        public void LoadSiteLoadConfig()
        {
            m_LoadSiteFlag = true;
            LoadConfig();
            m_LoadSiteFlag = false;
        }

        //Sets:
        // m_Config

        public void LoadConfig()
        {
            // A new config object is created before loading, so a load that fails leaves defaults
            // rather than the previous site's values.
            m_Config = new UViewConfigDef.UViewConfig();
            string fpath = SitePanel.GetSitePath();
            if (!fpath.EndsWith("\\"))
            {
                fpath += "\\";
            }
            fpath += "U-View.RxConfig";

            LoadConfig(fpath);

            //src timestamp 
            m_ConfigLastDT = System.IO.File.GetLastWriteTime(fpath);
        }


        //AFTER this call, m_Config is sync
        public void LoadConfig(string fpath)
        {
            // A negative result reports a load failure; the error is shown and execution continues
            // with whatever m_Config holds, so the managers below still get built.
            if (UViewConfigFile.Load(fpath, ref m_Config) < 0)
            {
                //error opening the config file
                MessageBox.Show("Unable to load the Config file for this site.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //populate other structures (as convenient to use be reset of U-View code)
            m_RegionManager = new ColorRegionListManager(m_Config.colorregionlist);
            m_RangeValsManager = new ChartRangeValsManager(m_Config.chartrangevalslist);

            //check if current/time Config values are out of synch with site data...
            float phasecurrmult = Convert.ToSingle(m_Config.phasecurrmult);
            float neutcurrmult = Convert.ToSingle(m_Config.neutcurrmult);
            // When the offset text does not parse to a usable value, ParseTime's int.MaxValue
            // result leaves the stored m_TimeOffsetSecs unchanged during a site load.
            int timeoffset = Utils.ParseTime(m_Config.timeoffset);
            if (m_LoadSiteFlag)
            {
                //just loaded a new site, so synch all values!
                m_NotifyCurrMultFlag = false;
                m_NotifyOffsetFlag = false;
                m_phasecurrmult = phasecurrmult;
                m_neutcurrmult = neutcurrmult;
                if (timeoffset != int.MaxValue)
                {
                    m_TimeOffsetSecs = timeoffset;
                }
            }
            else
            {
                // Exact float comparison: a config of "1.0" against a loaded 1.0 does not warn,
                // while "2" against 1.0 does, once per site load.
                if (phasecurrmult != m_phasecurrmult || neutcurrmult != m_neutcurrmult)
                {
                    if (!m_NotifyCurrMultFlag)
                    {
                        m_NotifyCurrMultFlag = true;
                        MessageBox.Show("The Current Multipliers in the Configuration are\r\ndifferent from the loaded site data. Please reload the\r\nSite Data for the changes to take effect",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                if (timeoffset != m_TimeOffsetSecs)
                {
                    if (!m_NotifyOffsetFlag)
                    {
                        m_NotifyOffsetFlag = true;
                        MessageBox.Show("The Time Offset in the Configuration is different\r\nfrom the loaded site data. Please reload the\r\nSite Data for the changes to take effect",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            // A site config without colour regions is seeded from the RegionsFile list; this needs
            // m_RegionManager, already built above, and the copied regions are not saved until
            // SaveConfig runs.
            if (m_Config.colorregionlist.Count == 0)
            {
                RegionsFile rf = new RegionsFile();
                rf.Load();
                for (int i = 0; i < rf.m_List.Count; i++)
                {
                    // GetNew creates and registers a region for the chart id, and its fields are
                    // then copied from the file entry.
                    UViewConfigDef.ColorRegion r = Get().m_RegionManager.GetNew(rf.m_List[i].chartid);
                    r.color = rf.m_List[i].color;
                    r.enable = rf.m_List[i].enable;
                    r.name = rf.m_List[i].name;
                    r.orderidx = rf.m_List[i].orderidx;
                    r.xmin = rf.m_List[i].xmin;
                    r.xmax = rf.m_List[i].xmax;
                    r.ymin = rf.m_List[i].ymin;
                    r.ymax = rf.m_List[i].ymax;
                }
            }
        }

        /// <summary>
        /// Pushes newly loaded config values into every view that draws from them; call it after
        /// LoadConfig.
        /// </summary>
        public void RefreshOnLoadConfig()
        {
            RMSVoltsForm.RefreshOnLoadConfig();
            RMSCurrForm.RefreshOnLoadConfig();
            PeriphsForm.RefreshOnLoadConfig();
            HarmonicLogsForm.RefreshOnLoadConfig();
            THDForm.RefreshOnLoadConfig();
            NewPowerForm.RefreshOnLoadConfig();
            // These views name the method RefreshOnConfigLoad rather than RefreshOnLoadConfig;
            // both serve the same purpose here.
            FreqForm.RefreshOnConfigLoad();
            SymmCompForm.RefreshOnConfigLoad();
            SymmCompMagAngleForm.RefreshOnConfigLoad();
            SnapshotForm.RefreshOnConfigLoad();
            HarmonicsForm.RefreshOnConfigLoad();
            SwellSnapshotForm.RefreshOnConfigLoad();
            TransientForm.RefreshOnConfigLoad();
            WaveformsNewChartForm.RefreshOnLoadConfig();
        }

        /// <summary>
        /// The config is saved only when a site path is set; the write time taken afterwards keeps
        /// CheckForNewConfig from treating this save as an outside change.
        /// </summary>
        public void SaveConfig()
        {
            if (SitePanel.GetSitePath() == null) return;
            string fpath = SitePanel.GetSitePath();
            if (!fpath.EndsWith("\\"))
            {
                fpath += "\\";
            }
            fpath += "U-View.RxConfig";
            SaveConfig(fpath);

            //src timestamp
            m_ConfigLastDT = System.IO.File.GetLastWriteTime(fpath);
        }

        public void SaveConfig(string fpath)
        {
            //write out current m_Config
            UViewConfigFile.Save(fpath, m_Config);
        }

        /// <summary>
        /// Returns the live list inside m_Config, so edits to it are persisted by the next
        /// SaveConfig.
        /// </summary>
        public List<PowerChart> GetPowerChartList()
        {
            return m_Config.powerchartlist;
        }

        public List<WaveshapePage> GetWaveshapePageList()
        {
            return m_Config.waveshapepagelist;
        }

        /// <summary>
        /// The colour list is created with three zeroed entries the first time it is asked for when
        /// the config has none.
        /// </summary>
        public int[] GetRegionColorList()
        {
            if (m_Config.regioncolorlist == null)
            {
                m_Config.regioncolorlist = new int[3];
            }
            return m_Config.regioncolorlist;
        }

        public void SetRegionColorList(int[] colorlist)
        {
            m_Config.regioncolorlist = colorlist;
        }

        /// <summary>
        /// Reports are grouped in folders of 500 site numbers; for SiteID 1234, c is 2, giving
        /// folder "1000-1499" and subfolder "Site 1234".
        /// </summary>
        public static string GetReportsPath(int SiteID) 
        {
            int c = SiteID/ 500;
            string s = (c * 500).ToString() + "-" + (c * 500 + 499).ToString();
            string srp = "\\\\fileserver.example\\Reports\\" + s + "\\Site " + SiteID.ToString() + "\\";
            return srp;
        }
        /// <summary>
        /// Returns the reports path stored in the shared site info, not the one computed from a
        /// site number.
        /// </summary>
        public static string GetReportsPath()
        {
            return m_SiteInfo.m_ReportsPath;
        }
        public static void SetReportsPath(string fpath)
        {
            m_SiteInfo.m_ReportsPath = fpath;
            m_SiteInfo.WriteSiteInfo();
        }

        public static MainForm Get()
        {
            return m_this;
        }

        /// <summary>
        /// Affects only the calling thread; threads started later, such as the version check, keep
        /// the system culture.
        /// </summary>
        public static void SetCulture()
        {
            System.Globalization.CultureInfo newCulture;
            newCulture = new System.Globalization.CultureInfo("en-US", false);
            System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = newCulture;
        }

        /// <summary>
        /// The DataTableCollection indexer returns null for a name it does not hold.
        /// </summary>
        public static System.Data.DataTable GetDataTable(string str)
        {
            return m_this.dataSet.Tables[str];
        }

        /// <summary>
        /// Adding a second table with a name already in the set makes DataTableCollection throw.
        /// </summary>
        public static void AddDataTable(System.Data.DataTable dt)
        {
            m_this.dataSet.Tables.Add(dt);
        }

        private void Form1_SizeChanged(object sender, System.EventArgs e)
        {
        }
        
        public static int GetSnapshotCycles()
        {
            return m_SnapshotCycles;
        }

        /// <summary>
        /// Channels are 1-based; for example, channel 11 gives "DCV" and channel 12 or 0 gives the
        /// empty label.
        /// </summary>
        public static string GetVoltChanLabel(int chan)
        {
            if (chan >= 1 && chan <= 11)
                return VChanLabels[chan];
            return VChanLabels[0];
        }

        public static string GetCurrChanLabel(int chan)
        {
            if (chan >= 1 && chan <= 7)
                return CChanLabels[chan];
            return CChanLabels[0];
        }

        /// <summary>
        /// Only channels 1 to 5 have short names, so residual and DC current, channels 6 and 7, get
        /// the empty label.
        /// </summary>
        public static string GetShortCurrChanLabel(int chan)
        {
            if (chan >= 1 && chan <= 5)
                return CShortChanLabels[chan];
            return CShortChanLabels[0];
        }

        public static float GetHFSampleRate()
        {
            return m_HFSampleRate;
        }

        /// <summary>
        /// Snapshot cycles and the HF sample rate are derived from the model string; until this is
        /// called they remain 3 and 0.
        /// </summary>
        public static void SetSystemModel(string str)
        {
            m_Model = str;
            m_SnapshotCycles = Utils.GetSnapshotCycles(str);
            m_HFSampleRate = Utils.GetHFSampleRate(str);
        }

        /// <summary>
        /// A maximized window records only the flag, so the last normal size survives; minimizing
        /// writes nothing, so the stored size is not lost.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                Microsoft.Win32.Registry.SetValue(ProgKey, "Maximized", 1);
            }
            else if (this.WindowState != FormWindowState.Minimized)
            {
                Microsoft.Win32.Registry.SetValue(ProgKey, "Maximized", 0);
                Microsoft.Win32.Registry.SetValue(ProgKey, "Height", this.Height);
                Microsoft.Win32.Registry.SetValue(ProgKey, "Width", this.Width);
            }
        }

        /// <summary>
        /// Docked, the form becomes a borderless MDI child; undocked, it becomes a separate
        /// top-level window with a sizable border.
        /// </summary>
        public void DockForm(System.Windows.Forms.Form form, bool dockstate)
        {
            if (dockstate)
            {
                form.MdiParent = this;
                form.Dock = DockStyle.Fill;
                form.FormBorderStyle = FormBorderStyle.None;
            }
            else
            {
                form.MdiParent = null;
                form.Dock = DockStyle.Fill;
                form.FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        public void ZoomSetAll(DateTime dtStart, DateTime dtEnd)
        {
            ZoomSetAll(dtStart, dtEnd, false);
        }

        /// <summary>
        /// Trend charts add the range through ZoomAdd, while event and waveform views take it as a
        /// start and end filter; forcefilter is passed only to the latter.
        /// </summary>
        public void ZoomSetAll(DateTime dtStart, DateTime dtEnd, bool forcefilter)
        {
            RMSVoltsForm.ZoomAdd(dtStart, dtEnd);
            RMSCurrForm.ZoomAdd(dtStart, dtEnd);
            PeriphsForm.ZoomAdd(dtStart, dtEnd);
            HarmonicLogsForm.ZoomAdd(dtStart, dtEnd);
            THDForm.ZoomAdd(dtStart, dtEnd);
            NewPowerForm.ZoomAdd(dtStart, dtEnd);
            FreqForm.ZoomAdd(dtStart, dtEnd);
            SymmCompForm.ZoomAdd(dtStart, dtEnd);
            SymmCompMagAngleForm.ZoomAdd(dtStart, dtEnd);
            PhaseAngleForm.ZoomAdd(dtStart, dtEnd);
            CBEMAIticForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            TransientPlotForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            EventLogForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            TransientForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            SnapshotForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            m_DCWSnapshotForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            HarmonicsForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            SwellSnapshotForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            WaveformSummaryForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
            WaveformsNewChartForm.SetStartEndDateTime(dtStart, dtEnd, forcefilter);
        }

        /// <summary>
        /// Returns the live array, so changes written into it by a caller take effect without
        /// RefreshVChans being called.
        /// </summary>
        public bool[] GetVChans()
        {
            return m_EnableVChans;
        }

        public void SetVChans(bool[] vchans)
        {
            // An array of the wrong length is ignored without notice. Values are copied element by
            // element, so the caller's array is not kept.
            if (m_EnableVChans.Length != vchans.Length)
                return;
            for (int i = 0; i < m_EnableVChans.Length; i++)
            {
                m_EnableVChans[i] = vchans[i];
            }
            Get().RefreshVChans();
        }

        /// <summary>
        /// Only these four event views show per-channel voltage selections.
        /// </summary>
        public void RefreshVChans()
        {
            EventLogForm.RefreshVChans();
            CBEMAIticForm.RefreshVChans();
            TransientPlotForm.RefreshVChans();
            TransientForm.RefreshVChans();
        }

        public void SetPicSaveType(PictureButton.SaveType pt)
        {
            CBEMAIticForm.SetPicSaveType(pt);
            FreqForm.SetPicSaveType(pt);
            HarmonicLogsForm.SetPicSaveType(pt);
            HarmonicsForm.SetPicSaveType(pt);
            NewPowerForm.SetPicSaveType(pt);
            PeriphsForm.SetPicSaveType(pt);
            PhaseAngleForm.SetPicSaveType(pt);
            RMSCurrForm.SetPicSaveType(pt);
            RMSVoltsForm.SetPicSaveType(pt);
            SnapshotForm.SetPicSaveType(pt);
            m_DCWSnapshotForm.SetPicSaveType(pt);
            SwellSnapshotForm.SetPicSaveType(pt);
            SymmCompForm.SetPicSaveType(pt);
            SymmCompMagAngleForm.SetPicSaveType(pt);
            THDForm.SetPicSaveType(pt);
            TransientPlotForm.SetPicSaveType(pt);
            TransientForm.SetPicSaveType(pt);
        }

        /// <summary>
        /// Persists zoom and Y-axis settings and lets the peripherals view and site panel shut down
        /// before the window closes.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_ZoomSettings.Save();
            m_YAxisRangeSettings.Save();
            PeriphsForm.FormClosing();
            SitePanel.Closing();
       }

        /// <summary>
        /// The Val getters return the multipliers adopted at site load; the Config getters and
        /// setters touch the config text, which takes effect only after a site reload and is saved
        /// only by a later SaveConfig.
        /// </summary>
        public static float GetPhaseCurrCorrVal()
        {
            return m_phasecurrmult;
        }
        public static string GetPhaseCurrCorrConfig()
        {
            return Get().m_Config.phasecurrmult;
        }
        public static void SetPhaseCurrCorrConfig(string val)
        {
            Get().m_Config.phasecurrmult = val;
        }

        public static float GetNeutCurrCorrVal()
        {
            return m_neutcurrmult;
        }
        public static string GetNeutCurrCorrConfig()
        {
            return Get().m_Config.neutcurrmult;
        }
        public static void SetNeutCurrCorrConfig(string val)
        {
            Get().m_Config.neutcurrmult = val;
        }

        public static string GetTimeOffsetConfig()
        {
            return Get().m_Config.timeoffset;
        }
        public static void SetTimeOffsetConfig(string str)
        {
            Get().m_Config.timeoffset = str;
        }

        public static float GetVoltCorrection()
        {
            float phasecorrection = 1.0f;
            // A null result means the ProgKey key is missing; the value is then created as "1.0".
            // A missing value under an existing key returns "" and yields 1.0.
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "Voltage Correction", "") == null)
            {
                Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, "Voltage Correction", "1.0");
            }
            string sCorrection = (string)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "Voltage Correction", "");
            if (sCorrection != "")
            {
                try
                {
                    // Text that does not convert falls back to 1.0, so the correction is never
                    // left unset.
                    phasecorrection = Convert.ToSingle(sCorrection);
                }
                catch
                {
                    phasecorrection = 1.0f;
                }
            }

            return phasecorrection;
        }

        public static string GetWaveformPageDef()
        {
            return Get().m_Config.wfpagedef;
        }
        /// <summary>
        /// Each of these config setters saves the whole config file at once, which also refreshes
        /// m_ConfigLastDT.
        /// </summary>
        public static void SetWaveformPageDef(string str)
        {
            Get().m_Config.wfpagedef = str;
            Get().SaveConfig();
        }

        public static string GetSEWaveformPageDef()
        {
            return Get().m_Config.sewfpagedef;
        }
        public static void SetSEWaveformPageDef(string str)
        {
            Get().m_Config.sewfpagedef = str;
            Get().SaveConfig();
        }

        public static string GetSEWaveformPostfix()
        {
            return Get().m_Config.sewfpostfix;
        }
        public static void SetSEWaveformPostfix(string str)
        {
            Get().m_Config.sewfpostfix = str;
            Get().SaveConfig();
        }

        public static string GetSELogsPostfix()
        {
            return Get().m_Config.selogspostfix;
        }
        public static void SetSELogsPostfix(string str)
        {
            Get().m_Config.selogspostfix = str;
            Get().SaveConfig();
        }

        /// <summary>
        /// Before any config is loaded this returns false, and indices beyond the config's array
        /// also return false.
        /// </summary>
        public static bool GetInvCurrent(int chan)
        {
            //chan is 0 to 4
            if (Get().m_Config == null)
                return false;
            if (chan >= Get().m_Config.invcurrent.Length)
                return false;
            return Get().m_Config.invcurrent[chan];
        }

        /// <summary>
        /// The change is saved and pushed to the four waveform views that draw current polarity, so
        /// they redraw without a reload.
        /// </summary>
        public static void SetInvCurrent(int chan, bool invstate)
        {
            if (chan >= Get().m_Config.invcurrent.Length)
                return;
            Get().m_Config.invcurrent[chan] = invstate;
            Get().SaveConfig();
            Get().SnapshotForm.SetCurrInv(chan, invstate);
            Get().SwellSnapshotForm.SetCurrInv(chan, invstate);
            Get().WaveformsNewChartForm.SetCurrInv(chan, invstate);
            Get().TransientForm.SetCurrInv(chan, invstate);
        }

        public static string GetPowerSource()
        {
            return Get().m_Config.powersource;
        }
        public static void SetPowerSource(string pwr)
        {
            Get().m_Config.powersource = pwr;
            Get().SaveConfig();
        }

        public static bool GetSnapshotFNCheck()
        {
            return Get().m_Config.snapshotfn;
        }
        public static void SetSnapshotFNCheck(bool stat)
        {
            Get().m_Config.snapshotfn = stat;
            Get().SaveConfig();
        }
        public static bool GetWaveformFNCheck()
        {
            return Get().m_Config.waveformfn;
        }
        public static void SetWaveformFNCheck(bool stat)
        {
            Get().m_Config.waveformfn = stat;
            Get().SaveConfig();
        }
        public static bool GetWaveformCustomFNCheck()
        {
            return Get().m_Config.waveformcustomfn;
        }
        public static void SetWaveformCustomFNCheck(bool stat)
        {
            Get().m_Config.waveformcustomfn = stat;
            Get().SaveConfig();
        }

        public static bool GetHarmonicsFNCheck()
        {
            return Get().m_Config.harmonicsfn;
        }
        public static void SetHarmonicsFNCheck(bool stat)
        {
            Get().m_Config.harmonicsfn = stat;
            Get().SaveConfig();
        }

        public static bool GetFullCycleVRMS()
        {
            return Get().m_Config.fullcyclevrms;
        }
        public static void SetFullCycleVRMS(bool stat)
        {
            Get().m_Config.fullcyclevrms = stat;
            Get().SaveConfig();
        }
        public static bool GetFreqComp()
        {
            return Get().m_Config.freqcomp;
        }
        public static void SetFreqComp(bool stat)
        {
            Get().m_Config.freqcomp = stat;
            Get().SaveConfig();
        }

        /// <summary>
        /// Lets ShowNeedNewVerDialog re-invoke itself on the UI thread.
        /// </summary>
        private delegate void VersionCheckCallback();

        private void ShowNeedNewVerDialog()
        {
            // When called from the version thread, the method runs itself again through Invoke on
            // the form's thread, and that second run takes the else branch to show the modal
            // dialog.
            if (this.InvokeRequired)
            {
                //InvokeRequired required compares the thread ID of the
                //calling thread to the thread ID of the creating thread.
                //If these threads are different, it returns true.

                VersionCheckCallback method = new VersionCheckCallback(ShowNeedNewVerDialog);
                this.Invoke(method, new object[] { });
            }
            else
            {
                UpdateAvailDialog dlg = new UpdateAvailDialog();
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Set by the version check; it is read only within VersionCheckThread.
        /// </summary>
        bool m_NeedNewVer = false;
        /// <summary>
        /// Runs on a separate thread started from MainForm_Shown; any download or parse failure
        /// writes to the console and ends silently, so startup is never blocked.
        /// </summary>
        private void VersionCheckThread()
        {
            string info_file_path = "http://updates.example/downloads/software/uview/Info.txt";

            string s;
            try
            {
                System.Net.WebClient client = new System.Net.WebClient();
                // The whole server file is read into s.
                s = new StreamReader(client.OpenRead(info_file_path)).ReadToEnd();
            }
            catch (Exception exc)
            {
                System.Console.WriteLine(exc);
                return;
            }

            int thismajor = -1;
            int thisminor = -1;
            int servermajor = -1;
            int serverminor = -1;
            bool thisplus = false;
            try
            {
                //format example: "Ver 2.19 04/30/19"
                string t = version.Substring(4);
                thismajor = Convert.ToInt32(t.Substring(0, t.IndexOf('.')));
                t = t.Substring(t.IndexOf('.') + 1);
                t = t.Substring(0, t.IndexOf(' '));
                
                //can be like "03 plus" so save "plus" off for later comparision
                for (int i = 0; i < t.Length; i++)
                {
                    // Every non-digit is removed and marks the build as "plus"; for example, a
                    // minor of "05plus" gives 5 with thisplus true.
                    if (!(Char.IsDigit(t, i)))
                    {
                        thisplus = true;
                        t = t.Remove(i, 1);
                        i--;
                    }
                }
                thisminor = Convert.ToInt32(t);

                // The server text must contain "Ver, " followed by major, a dot and a minor that
                // ends at CRLF or at the end of the text, such as "Ver, 2.24".
                int vernum = s.IndexOf("Ver, ");
                if (vernum < 0)
                {
                    return;
                }
                t = s.Substring(vernum + 5);
                servermajor = Convert.ToInt32(t.Substring(0, t.IndexOf('.')));
                t = t.Substring(t.IndexOf('.') + 1);
                vernum = t.IndexOf("\r\n");
                if (vernum < 0)
                {
                    vernum = t.Length;
                }
                t = t.Substring(0, vernum);
                serverminor = Convert.ToInt32(t);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
                return;
            }

            // Local 2.23 against server 2.24 prompts; local 2.24plus against server 2.24 also
            // prompts, because a plus build counts as older than the plain release of the same
            // number.
            if (thismajor < servermajor)
            {
                m_NeedNewVer = true;
            }
            else if (thismajor == servermajor)
            {
                if (thisminor < serverminor || (thisminor == serverminor && thisplus == true))
                {
                    m_NeedNewVer = true;
                }
            }
            if (m_NeedNewVer)
            {
                ShowNeedNewVerDialog();
            }
        }

        /// <summary>
        /// The check starts only once the window is first shown, so any prompt appears over a
        /// visible form.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(VersionCheckThread));
            thread.Start();
        }
  
        /// <summary>
        /// The order of checks matters: any label containing "Current", "Residual" or "Amps" is in
        /// amps even if it also has "%"; frequency, power, PF and percent labels have no unit, and
        /// everything else is in volts.
        /// </summary>
        public static string GetUnitFromLabel(string label)
        {
            if (label.Contains("Current") || label.Contains("Residual") || label.Contains("Amps"))
                return "Amps";
            if (label.Contains("Hz") || label.Contains("KVA") || label.Contains("KW") || label.Contains("KVAR") || label.Contains(" PF")
                || label.Contains("%"))
                return "";
            return "Volts";
        }


        // shell32.dll is the Windows library that contains functionality to access the
        // file system. We need to use it in ways that are not exposed through the .NET
        // framework BCL, so we have to import the functions ourselves. In this case,
        // we need the SHGetFolderPath method. This function retrieves the path of a
        // special (or common) folder based on its integer ID. Note that this method
        // is also capable of retrieving the paths of non-existing folders. In that case
        // it will simply return the full path of the given folder ID.
        [DllImport("shell32.dll")]
        private static extern int SHGetFolderPath(
            IntPtr hwndOwner, // HWND
            int nFolder, // int
            IntPtr hToken, // HANDLE
            uint dwFlags, // DWORD
            [Out] StringBuilder pszPath // LPTSTR
        );

        /// <summary>
        /// The folder is created if it does not exist, and CreateDirectory does nothing when it
        /// already does; the path ends in the company and product names from the assembly.
        /// </summary>
        public static string GetLocalAppDataPath()
        {
            StringBuilder sb = new StringBuilder(260);
            // CSIDL_LOCAL_APPDATA, read through the BCL so that it is found outside Windows too.
            sb.Append(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            string str = sb.ToString() + "\\" + Application.CompanyName + "\\" + Application.ProductName;
            Directory.CreateDirectory(str);
            return str;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer's component container only on an explicit Dispose, not from
            // the finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.SuspendLayout();
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(574, 499);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Text = "U-View";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
