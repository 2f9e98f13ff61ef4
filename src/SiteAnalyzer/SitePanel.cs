/*
 * Provides the side panel that loads a site folder and opens the analysis views MainForm owns,
 * keeping their buttons disabled until a load succeeds. A load starts in tspLoadSite_Click or
 * tspSync_Click. These pick a folder, check and update the SiteFolder.Lock file of user names, and
 * call LoadSite. LoadSite resets every view, runs LoadSiteThread's staged imports inside a modal
 * status dialog, then fills the views and lists the folder's files. Static fields carry the state
 * these steps share: SitePath, the wiring type, the import result and the first panel built. A
 * thread started by the constructor polls the event log every five seconds and asks the user to
 * reload when it changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Timers;
using System.Diagnostics;
using FolderSelect;
using ExcelLibrary;
using ExcelLibrary.SpreadSheet;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Linq;

namespace SiteAnalyzer
{
    public partial class SitePanel : UserControl
    {
        /// <summary>
        /// Points at the first SitePanel built; later instances don't replace it.
        /// SetDCWSnapshotMode is static and reaches the toolbar only through this field, so it must
        /// be set before that method first runs, as the constructor does before its own call.
        /// </summary>
        static SitePanel m_this = null;

        /// <summary>
        /// LoadSiteThread writes this, and LoadSite reads it after the status dialog closes.
        /// </summary>
        public static bool m_ImportFailed = false;
        /// <summary>
        /// Panel width the constructor computes from the version box, margins and the system scroll
        /// bar width; static, so the last panel built sets it.
        /// </summary>
        public static int m_Width;
        /// <summary>
        /// Panel height the constructor adds up from the toolbar, the file list label and the file
        /// list; static like m_Width.
        /// </summary>
        public static int m_Height;
 
        /// <summary>
        /// Folder of the loaded site; empty means none is loaded. LoadSite sets it before any
        /// import and clears it only when the load is canceled or fails. UnlockSite and TestLock
        /// use it to find the current lock file.
        /// </summary>
        public static string SitePath = "";
        /// <summary>
        /// Wiring types offered by cmbSource; cmbSource_SelectedIndexChanged maps the combo texts
        /// Wye, Delta and Single onto these values.
        /// </summary>
        public enum PowerSourceType {WYE, DELTA, SINGLE};
        /// <summary>
        /// Current wiring type, read through GetPowerSource. The constructor resets it to WYE, and
        /// only cmbSource_SelectedIndexChanged changes it after that.
        /// </summary>
        static PowerSourceType m_PowerSource = PowerSourceType.WYE;
        /// <summary>
        /// Name of the lock file kept in each site folder. LockSite, UnLockSite and TestLock treat
        /// it as one user name per line, with one line added per successful load by that user.
        /// </summary>
        private const string SITEFOLDERLOCK = "SiteFolder.Lock";

        /// <summary>
        /// Script editor window created by butScriptEditor_Click. MainForm.m_ScriptEditorOpen, not
        /// a null test, tells whether it is open, and tspLoadSite_Click and Closing close it
        /// through this field.
        /// </summary>
        public ScriptEditor m_ScriptEditor = null;
        /// <summary>
        /// Holds the most recent tools dialog; butTools_Click replaces it on each click.
        /// </summary>
        public ToolsDialog m_ToolsDialog = null;

        /// <summary>
        /// Loop condition of DataMonitorThread; Closing sets it false so the loop ends at its next
        /// check.
        /// </summary>
        static bool m_running = true;
        /// <summary>
        /// Static, so each panel construction replaces the reference with the thread it starts, and
        /// Closing acts on whichever reference is held at that time.
        /// </summary>
        private static Thread m_DataMonitorThread;
        /// <summary>
        /// Builds the controls, disables every view button until a site loads, and stacks the
        /// source combo, file list and the two lower buttons beneath the toolbar's actual height.
        /// It also starts the event log poller. The layout steps run in this order because each
        /// position is computed from the control placed just before it.
        /// </summary>
        public SitePanel()
        {
            InitializeComponent();
            // Only the first instance is recorded, since SetDCWSnapshotMode at the end of this
            // constructor needs m_this set.
            if (m_this == null)
            {
                m_this = this;
            }

            // Load Site is the only entry point enabled at start; the other buttons and the source
            // combo stay disabled until LoadSite succeeds.
            toolStrip1.Enabled = true;
            tspLoadSite.Enabled = true;
            this.EventLog.Enabled = false;
            ITICBEMA.Enabled = false;
            this.Transients.Enabled = false;
            Trending.Enabled = false;
            this.Snapshot.Enabled = false;
            tspSnapshot2.Enabled = false;
            this.SwellSnapshot.Enabled = false;
            this.FieldNotes.Enabled = false;
            this.TransientPlot.Enabled = false;
            cmbSource.Enabled = false;
            tspWaveforms.Enabled = false;
            tspImportConfig.Enabled = false;
            butTools.Enabled = false;
            butScriptEditor.Enabled = false;

            // Shows the program version string held by MainForm.
            txtVersion.Text = MainForm.version;

            // resize source combo
            labSource.Location = new Point(labSource.Location.X, toolStrip1.Location.Y + toolStrip1.Height + 8 + 2);
            // The combo sits 2 px right of its label and 2 px higher. With the designer values
            // (toolbar at Y 120 and 297 px high, label at X 12 and 41 px wide), the label lands at
            // Y 120 + 297 + 10 = 427 and the combo at (55, 425).
            cmbSource.Location = new Point(labSource.Location.X + labSource.Width + 2, labSource.Location.Y - 2);

            // Height starts from toolStrip1.Location.X plus the toolbar height and an 8 px gap;
            // with the designer values that is 9 + 297 + 8 = 314.
            m_Height = toolStrip1.Location.X + toolStrip1.Height + 8;

            //resize file listbox
            label1.Location = new Point(label1.Location.X, labSource.Location.Y + cmbSource.Height + 8);
            // The label goes 8 px under the combo and the list 2 px under the label: 427 + 21 + 8
            // = 456, then 456 + 13 + 2 = 471 with the designer sizes.
            listBox1.Location = new Point(listBox1.Location.X, label1.Location.Y + label1.Height + 2);

            // Adds the label, the gap and the list heights: 314 + 13 + 8 + 134 = 469.
            m_Height += label1.Height + 8 + listBox1.Height;
            // Width is the version box plus 12 px of margin, room for a vertical scroll bar and 4
            // px more; with a 17 px scroll bar, 126 + 12 + 17 + 4 = 159.
            m_Width = txtVersion.Width + 12 + SystemInformation.VerticalScrollBarWidth + 4;

            // A new Thread is a foreground thread by default, so this one keeps the process alive
            // until Closing aborts it and clears m_running.
            m_DataMonitorThread = new Thread(new ThreadStart(DataMonitorThread));
            m_DataMonitorThread.Start();

            m_PowerSource = PowerSourceType.WYE;

            butTools.Visible = true;
            // Centres the Tools button under the list using the Report button's width, which
            // equals its own 75 px in the designer: X = 6 + (126 - 75) / 2 = 31 with integer
            // division, and Y = 471 + 134 + 8 = 613.
            butTools.Location = new Point(listBox1.Location.X + (listBox1.Width - butScriptEditor.Width) / 2, listBox1.Location.Y + listBox1.Height + 8);
            butScriptEditor.Visible = true;
            // The Report button goes 8 px under Tools, at Y 613 + 23 + 8 = 644 with the designer
            // sizes.
            butScriptEditor.Location = new Point(listBox1.Location.X + (listBox1.Width - butScriptEditor.Width) / 2, butTools.Location.Y + butTools.Height + 8);

            // Starts with the single Snapshots button; LoadSiteThread switches to the Monitor/DCW
            // menu when DCW snapshots are found.
            SetDCWSnapshotMode(false);
        }
        /// <summary>
        /// Signature matching ReportDataModified, used to marshal the call onto the UI thread.
        /// </summary>
        delegate void ReportDataModifiedCallback();
        /// <summary>
        /// Tells the user the site's data files changed. DataMonitorThread calls it from its own
        /// thread, so the first branch re-enters through Invoke on the control's UI thread. Invoke
        /// waits until the message box is dismissed, so the poller makes no further check until
        /// then.
        /// </summary>
        public void ReportDataModified()
        {
            if (this.InvokeRequired)
            {
                ReportDataModifiedCallback d = new ReportDataModifiedCallback(ReportDataModified);
                // Invoke runs this same method on the UI thread, where InvokeRequired is false and
                // the else branch runs.
                this.Invoke(d, new object[0]);
            }
            else
            {
                MessageBox.Show(this,"The data files have been modified.\nPlease reload the site data.", "Modified Data", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Has the event log view record the reload time once the user has acknowledged the
                // message.
                MainForm.Get().EventLogForm.UpdateLastLoadedDateTime();
            }
        }

        /// <summary>
        /// Runs on the UI thread once LoadSite's modal status dialog is shown.
        /// Stages run in a fixed order. Each stage is skipped once the dialog is canceled or an
        /// earlier stage has returned false, so the first failure stops everything after it. tag
        /// names the stage in progress for the error message. LoadComplete is reached on every
        /// path, including after an exception, since the catch doesn't rethrow.
        /// </summary>
        public static void LoadSiteThread()
        {
            // Stage label shown in the exception message.
            string tag = "";
            // Result of the last stage that ran; once false it stays false.
            bool ok = true;

            try
            {
                tag = "LoadConfig";
                MainForm.Get().LoadSiteLoadConfig();        // first load everything that plots depend on

                tag = "Annotations";
                // No result of this call is checked here; only an exception from it stops the
                // load.
                MainForm.Get().m_AnnotFile.Load();

                tag = "Transients";
                // Culture is per thread, so it is set here before any file is parsed.
                MainForm.SetCulture();
                // Cleared at the start of each load so a failure from an earlier load does not
                // carry into this one.
                m_ImportFailed = false;
                MainForm.Get().StatusDialog.SetLoadStatus("Transients...");
                // The transient import runs even if the dialog is already canceled, and no result
                // from it sets ok, so it cannot stop the later stages.
                MainForm.Get().TransientForm.Import();

                tag = "Indexing";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    // Each IndexSnapshotsFile reports failure with a negative value. The three
                    // snapshot files are indexed in order (monitor, waveform capture, DCW), and
                    // the first negative value skips the remaining ones and every later stage.
                    ok = (MainForm.Get().SnapshotForm.IndexSnapshotsFile() >= 0);
                    if (ok)
                        ok = (MainForm.Get().SwellSnapshotForm.IndexSnapshotsFile() >= 0);
                    if (ok)
                        ok = (MainForm.Get().m_DCWSnapshotForm.IndexSnapshotsFile() >= 0);
                }
                // Runs even after a cancel or an indexing failure. It switches the toolbar between
                // the single Snapshots button and the Monitor/DCW menu, depending on whether DCW
                // snapshots were found.
                SetDCWSnapshotMode(MainForm.Get().m_DCWSnapshotForm.DCWSnapshotsPresent());

                tag = "FieldNotes";
                if (!MainForm.Get().StatusDialog.Canceled() && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Field Notes...");
                    ok = MainForm.Get().FieldNotesForm.Import();
                }
 
                tag = "EventLog";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Event Log...");
                    ok = MainForm.Get().EventLogForm.Import();
                }

                tag = "RMSVolts";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("RMS Voltage Logs...");
                    ok = MainForm.Get().RMSVoltsForm.Import();
                }
                tag = "RMSCurr";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("RMS Current Logs...");
                    ok = MainForm.Get().RMSCurrForm.Import();
                }
                tag = "Periphs";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Peripheral Logs...");
                    ok = MainForm.Get().PeriphsForm.Import();
                }
                tag = "Harmonics";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Harmonic Logs...");
                    ok = MainForm.Get().HarmonicLogsForm.Import();
                }
                tag = "Snapshot";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Snapshots...");
                    // The harmonics view imports only after the snapshot import succeeds, and both
                    // share the Snapshot tag in an exception message.
                    ok = MainForm.Get().SnapshotForm.Import();
                    if (ok)
                        ok = MainForm.Get().HarmonicsForm.Import();
                }
                tag = "DCWSnapshot";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("DCW Snapshots...");
                    ok = MainForm.Get().m_DCWSnapshotForm.Import();
                }
                tag = "SwellSnapshot";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Waveform Capture...");
                    ok = MainForm.Get().SwellSnapshotForm.Import();
                }
                tag = "Waveforms";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Waveform Capture...");
                    // Shares its status text with the preceding waveform capture stage.
                    ok = MainForm.Get().WaveformsNewChartForm.Import();
                }
                tag = "CBEMA";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("CBEMA...");
                    ok = MainForm.Get().CBEMAIticForm.Import();
                }
                tag = "TransientPlot";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Transient Plot...");
                    ok = MainForm.Get().TransientPlotForm.Import();
                }
                tag = "Power";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Power Logs...");
                    ok = MainForm.Get().NewPowerForm.Import();
                }
                tag = "THD";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("THD Logs...");
                    ok = MainForm.Get().THDForm.Import();
                }
                tag = "Freq";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("AC Frequency Logs...");
                    ok = MainForm.Get().FreqForm.Import();
                }

                tag = "PhaseAngle";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Phase Angle Logs...");
                    ok = MainForm.Get().PhaseAngleForm.Import();
                }

                tag = "SymmComp";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Symm Comp Imbalance Logs...");
                    ok = MainForm.Get().SymmCompForm.Import();
                }

                tag = "SymmCompMagAngle";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Symm Comp Mag/Angle Logs...");
                    ok = MainForm.Get().SymmCompMagAngleForm.Import();
                }

                tag = "WaveformSummary";
                if ((!MainForm.Get().StatusDialog.Canceled()) && ok)
                {
                    MainForm.Get().StatusDialog.SetLoadStatus("Waveform Summary...");
                    ok = MainForm.Get().WaveformSummaryForm.Import();
                }

                // A cancel skips stages without changing ok, so SaveConfig runs after a full
                // success and also after a cancel that came before any failure.
                if (ok)
                    MainForm.Get().SaveConfig();
            }
            catch (Exception ex)
            {
                // Any exception ends all remaining stages at once, since they sit in the same try
                // block.
                ok = false;

                Console.WriteLine(ex);
                // tag names the stage that threw; for example, Power if NewPowerForm.Import threw.
                MessageBox.Show("Load Site Exception: " + tag + " \n\n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // After a cancel with no failure this is false, which is why LoadSite also tests
            // Canceled to tell a cancel from a success.
            m_ImportFailed = !ok;
            MainForm.Get().StatusDialog.LoadComplete(0);
        }

        /// <summary>
        /// Returns every view to an empty state before another site loads. It calls NewSite on each
        /// view and on the annotation file, hides each view, clears the file list and disables
        /// every button except Load Site. LoadSite calls it before the event log version check, so
        /// even a rejected version leaves the views empty.
        /// </summary>
        public void ResetForNewSite()
        {
            MainForm.Get().EventLogForm.NewSite();
            MainForm.Get().TransientForm.NewSite();
            MainForm.Get().RMSVoltsForm.NewSite();
            MainForm.Get().RMSCurrForm.NewSite();
            MainForm.Get().PeriphsForm.NewSite();
            MainForm.Get().HarmonicLogsForm.NewSite();
            MainForm.Get().SnapshotForm.NewSite();
            MainForm.Get().m_DCWSnapshotForm.NewSite();
            MainForm.Get().SwellSnapshotForm.NewSite();
            MainForm.Get().WaveformsNewChartForm.NewSite();
            MainForm.Get().FieldNotesForm.NewSite();
            MainForm.Get().CheckDataForm.NewSite();
            MainForm.Get().HarmonicsForm.NewSite();
            MainForm.Get().FreqAnalysisForm.NewSite();
            MainForm.Get().NewPowerForm.NewSite();
            MainForm.Get().THDForm.NewSite();
            MainForm.Get().CBEMAIticForm.NewSite();
            MainForm.Get().FreqForm.NewSite();
            MainForm.Get().TransientPlotForm.NewSite();
            MainForm.Get().SymmCompForm.NewSite();
            MainForm.Get().SymmCompMagAngleForm.NewSite();
            MainForm.Get().PhaseAngleForm.NewSite();
            MainForm.Get().WaveformSummaryForm.NewSite();
            MainForm.Get().m_AnnotFile.NewSite();

            // Every view is hidden, including ones LoadSite does not reopen itself, such as the
            // transient and snapshot views; their toolbar buttons reopen them later.
            MainForm.Get().EventLogForm.Visible = false;
            MainForm.Get().TransientForm.Visible = false;
            MainForm.Get().RMSVoltsForm.Visible = false;
            MainForm.Get().RMSCurrForm.Visible = false;
            MainForm.Get().PeriphsForm.Visible = false;
            MainForm.Get().HarmonicLogsForm.Visible = false;
            MainForm.Get().SnapshotForm.Visible = false;
            MainForm.Get().m_DCWSnapshotForm.Visible = false;
            MainForm.Get().SwellSnapshotForm.Visible = false;
            MainForm.Get().WaveformsNewChartForm.Visible = false;
            MainForm.Get().FieldNotesForm.Visible = false;
            MainForm.Get().CheckDataForm.Visible = false;
            MainForm.Get().HarmonicsForm.Visible = false;
            MainForm.Get().FreqAnalysisForm.Visible = false;
            MainForm.Get().NewPowerForm.Visible = false;
            MainForm.Get().THDForm.Visible = false;
            MainForm.Get().CBEMAIticForm.Visible = false;
            MainForm.Get().FreqForm.Visible = false;
            MainForm.Get().TransientPlotForm.Visible = false;
            MainForm.Get().SymmCompForm.Visible = false;
            MainForm.Get().SymmCompMagAngleForm.Visible = false;
            MainForm.Get().PhaseAngleForm.Visible = false;
            MainForm.Get().WaveformSummaryForm.Visible = false;
            
            // The Trending submenu entries keep their own Enabled state; the disabled Trending
            // button makes them unreachable until LoadSite sets them again.
            listBox1.Items.Clear();
            this.EventLog.Enabled = false;
            ITICBEMA.Enabled = false;
            this.Transients.Enabled = false;
            this.TransientPlot.Enabled = false;
            Trending.Enabled = false;
            this.Snapshot.Enabled = false;
            tspSnapshot2.Enabled = false;
            this.SwellSnapshot.Enabled = false;
            this.FieldNotes.Enabled = false;
            cmbSource.Enabled = false;
            tspWaveforms.Enabled = false;
            tspImportConfig.Enabled = false;
            butTools.Enabled = false;
            butScriptEditor.Enabled = false;
        }
        /// <summary>
        /// Loads the folder str as the current site. It resets every view, checks the event log
        /// version and imports all logs while a modal progress dialog runs. On success
        /// it fills and shows the views, lists the data files and writes this user into the lock
        /// file. On cancel or failure it clears SitePath and leaves the panel as it is with no site
        /// loaded.
        /// </summary>
        private void LoadSite(string str)
        {
            // Set first, so every call below that reads SitePath or GetSitePath sees the new
            // folder.
            SitePath = str;

            // LoadSiteThread repeats this call as its first stage, so the config is loaded twice
            // per load.
            MainForm.Get().LoadSiteLoadConfig();        // first load everything that plots depend on

            // If the version check right after this fails, the method returns early: the views
            // stay empty, every view button stays disabled, SitePath keeps the new folder, no lock
            // line is written and the current directory is not reset.
            ResetForNewSite();

            // validate EventLog version
            if (!MainForm.Get().EventLogForm.ValidateLogDataVersion())
                return;

            // A fresh dialog is made for each load. The load runs on this thread once the dialog is
            // shown (the views' controls are not touched from another thread), and ShowDialog
            // blocks here until LoadComplete closes it.
            MainForm.Get().StatusDialog = new LoadSiteStatusDialog();
            // Subscribed before ShowDialog so the handler is in place when the dialog first
            // appears; the lambda runs the whole import inside the Shown event.
            MainForm.Get().StatusDialog.Shown += (s, e) => LoadSiteThread();
            MainForm.Get().StatusDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Owned by this panel, so the modal dialog stays above the main window.
            MainForm.Get().StatusDialog.ShowDialog(this);

            // Both tests are needed, since a cancel leaves m_ImportFailed false.
            if ((!MainForm.Get().StatusDialog.Canceled()) && (!m_ImportFailed))
            {
                MainForm.m_ZoomSettings.Load();     //must load zoom settings first so when we use zoomsettings data it is present
                MainForm.m_YAxisRangeSettings.Load();

                // Each view builds its displayed content from the imported data; FillForm runs
                // only after every import stage succeeded.
                MainForm.Get().EventLogForm.FillForm();
                MainForm.Get().TransientForm.FillForm();
                MainForm.Get().RMSVoltsForm.FillForm();
                MainForm.Get().RMSCurrForm.FillForm();
                MainForm.Get().PeriphsForm.FillForm();
                MainForm.Get().HarmonicLogsForm.FillForm();
                MainForm.Get().CheckDataForm.FillForm();
                MainForm.Get().HarmonicsForm.FillForm();
                MainForm.Get().SnapshotForm.FillForm();
                MainForm.Get().m_DCWSnapshotForm.FillForm();
                MainForm.Get().SwellSnapshotForm.FillForm();
                MainForm.Get().WaveformsNewChartForm.FillForm();
                MainForm.Get().FieldNotesForm.FillForm();
                MainForm.Get().NewPowerForm.FillForm();
                MainForm.Get().THDForm.FillForm();
                MainForm.Get().CBEMAIticForm.FillForm();
                MainForm.Get().FreqForm.FillForm();
                MainForm.Get().TransientPlotForm.FillForm();
                MainForm.Get().SymmCompForm.FillForm();
                MainForm.Get().SymmCompMagAngleForm.FillForm();
                MainForm.Get().PhaseAngleForm.FillForm();
                MainForm.Get().WaveformSummaryForm.FillForm();

                // Only the event log, RMS, power, THD, CBEMA and frequency views open
                // automatically. The event log view is activated again after the others so it ends
                // up in front.
                MainForm.Get().EventLogForm.Visible = true;
                MainForm.Get().EventLogForm.Activate();
                MainForm.Get().EventLogForm.Focus();
                MainForm.Get().RMSVoltsForm.Visible = true;
                MainForm.Get().RMSCurrForm.Visible = true;
                MainForm.Get().NewPowerForm.Visible = true;
                MainForm.Get().THDForm.Visible = true;
                MainForm.Get().CBEMAIticForm.Visible = true;
                MainForm.Get().FreqForm.Visible = true;
                MainForm.Get().EventLogForm.Activate();
                // Processes pending window messages so the newly shown views paint before the
                // title and button updates that follow.
                Application.DoEvents();

                // In-house builds title the main window with the site name from the site info,
                // falling back to the folder path when that name is empty.
                if (MainForm.m_InHouse)
                {
                    string mainTitle = MainForm.m_SiteInfo.m_Site;
                    if (mainTitle != "")
                        MainForm.Get().Text = mainTitle;
                    else
                        MainForm.Get().Text = "U-View - " + SitePath;
                }
                else
                {
                    MainForm.Get().Text = "U-View - " + SitePath;
                }

                // Enables every top-level view button; the Trending submenu entries below are
                // gated on whether their views have data.
                tspLoadSite.Enabled = true;

                this.EventLog.Enabled = true;
                ITICBEMA.Enabled = true;
                this.Transients.Enabled = true;
                this.TransientPlot.Enabled = true;
                Trending.Enabled = true;
                this.Snapshot.Enabled = true;
                tspSnapshot2.Enabled = true;
                this.SwellSnapshot.Enabled = true;
                this.FieldNotes.Enabled = true;
                cmbSource.Enabled = true;
                tspWaveforms.Enabled = true;
                tspImportConfig.Enabled = true;
                butTools.Enabled = true;
                butScriptEditor.Enabled = true;

                // NoData is true when the view imported nothing; its menu entry is then disabled
                // so the empty view cannot be opened.
                if (!MainForm.Get().NewPowerForm.NoData())
                    tspNewPower.Enabled = true;
                else
                    tspNewPower.Enabled = false;

                if (!MainForm.Get().THDForm.NoData())
                    this.THD.Enabled = true;
                else
                    this.THD.Enabled = false;

                if (!MainForm.Get().HarmonicLogsForm.NoData())
                    this.Harmonics.Enabled = true;
                else
                    this.Harmonics.Enabled = false;

                // Mag/Angle is enabled only when both the imbalance view and the mag/angle view
                // have data; without imbalance data the whole Symm Comp submenu is disabled.
                if (!MainForm.Get().SymmCompForm.NoData())
                {
                    tspSymmComp.Enabled = true;
                    tspSymmCompImbalance.Enabled = true;

                    if (!MainForm.Get().SymmCompMagAngleForm.NoData())
                        tspSymmCompMagAngle.Enabled = true;
                    else
                        tspSymmCompMagAngle.Enabled = false;
                }
                else
                {
                    tspSymmComp.Enabled = false;
                    tspSymmCompImbalance.Enabled = false;
                    tspSymmCompMagAngle.Enabled = false;
                }
                if (!MainForm.Get().PhaseAngleForm.NoData())
                    tspPhaseAngle.Enabled = true;
                else
                    tspPhaseAngle.Enabled = false;

                // Restores the saved wiring type; any other value, including empty, falls back to
                // Wye. Setting Text selects the matching item, and when that changes the
                // selection, cmbSource_SelectedIndexChanged runs and updates m_PowerSource and the
                // views.
                string szPowerSource = MainForm.GetPowerSource();
                if (szPowerSource == "Wye" || szPowerSource == "Delta" || szPowerSource == "Single")
                    cmbSource.Text = szPowerSource;
                else
                    cmbSource.Text = "Wye";

                // Cleared again before listing, so the list holds only the folder just loaded.
                listBox1.Items.Clear();
                // GetFiles returns full paths of the folder's files only, not its subfolders.
                string[] dirs = Directory.GetFiles(SitePath);
                bool faults = false;
                foreach (string s in dirs)
                {
                    string spath = Path.GetFileName(s);
                    string spatho = spath.ToLower();

                    // Names are compared in lower case. The three harmonic energy files are always
                    // hidden; every other filter below hides a file only outside in-house builds.
                    if (spatho == "hfec.dat" || spatho == "hfeh.dat"        //Harmonic Energy Presentation Data files
                     || spatho == "hfel.dat")
                        continue;

                    if (!MainForm.m_InHouse && spatho == "snapshots.lgd")  //Snapshot data not available to customers
                        continue;

                    if (!MainForm.m_InHouse && spatho == "dcwsnapshots.lgd")  //DCW Snapshot data not available to customers
                        continue;

                    if (!MainForm.m_InHouse && spatho == "swellsnapshots.lgd")  //Swell Snapshot data not available to customers
                        continue;

                    // Hides any file whose name starts with es outside in-house builds.
                    if (spatho.StartsWith("es") && !MainForm.m_InHouse)  // Waveforms data not available to customers
                        continue;

                    if (!MainForm.m_InHouse && spatho == "dspsys.log")  //DSP System Log data not available to customers
                        continue;

                    if (!MainForm.m_InHouse && spatho == "monsys.log")  //Monitor System Log data not available to customers
                        continue;

                    if (!MainForm.m_InHouse && spatho == "flags.dat")  //Flags data not available to customers
                        continue;

                    if (!MainForm.m_InHouse && spatho == "wcs.dat")  //WCS data not available to customers
                        continue;

                    // In-house, the zoom and y-axis settings files stay listed, and
                    // double-clicking them opens a converted text copy.
                    if (!MainForm.m_InHouse && (spatho == "zoomsettings.cfg"))          // User zoom setting
                        continue;

                    if (!MainForm.m_InHouse && (spatho == "yaxissettings.cfg"))          // User y range setting
                        continue;

                    if (!MainForm.m_InHouse && (spatho == "pagedefs.cfg"))              // files not available to customers
                        continue;

                    if (!MainForm.m_InHouse && (spatho.StartsWith("annotations")))              // files not available to customers
                        continue;

                    if (!MainForm.m_InHouse && (spatho == "perth6.lgd" || spatho == "perda6.lgd" || spatho == "perdc6.lgd"))  // New Periph LgdFileNames files not available to customers
                        continue;

                    // Listed with its original case, while all the tests above used the lower-case
                    // copy.
                    listBox1.Items.Add(spath);
                    // Fault logs raise the warning only in in-house builds; elsewhere they are
                    // listed without it.
                    if ((spatho == "fault.log" || (spatho == "dspfault.log")) && MainForm.m_InHouse)
                        faults = true;
                }
                // Setting Sorted after the loop sorts the filled list alphabetically.
                listBox1.Sorted = true;

                if (faults && MainForm.m_InHouse)
                {
                    MessageBox.Show("Faults were reported","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                }
                // The lock line is written only after a successful load; the cancel and failure
                // path below writes none.
                LockSite(SitePath);
            }
            else
            {
                // On cancel or failure the site path is cleared so UnlockSite has nothing to
                // unlock, the plain title is restored and only Load Site stays enabled.
                SitePath = "";
                MainForm.Get().Text = "U-View";

                tspLoadSite.Enabled = true;
                this.EventLog.Enabled = false;
                ITICBEMA.Enabled = false;
                this.Transients.Enabled = false;
                this.TransientPlot.Enabled = false;
                Trending.Enabled = false;
                this.Snapshot.Enabled = false;
                tspSnapshot2.Enabled = false;
                this.SwellSnapshot.Enabled = false;
                this.FieldNotes.Enabled = false;
                cmbSource.Enabled = false;
                tspWaveforms.Enabled = false;
                tspImportConfig.Enabled = false;
                butTools.Enabled = false;
                butScriptEditor.Enabled = false;

                listBox1.Items.Clear();
            }
            // Reset the current directory, ignore exceptions
            try
            {
                // Sets the working directory to the root of C: after every load that got past the
                // version check; a failure here is only written to the console.
                string appPath = @"C:\";
                Directory.SetCurrentDirectory(appPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Loads a folder under the program's start folder without the lock test, the unlock of the
        /// previous site or the registry update that tspLoadSite_Click performs. The caller
        /// supplies the leading backslash, as in "\\" + MainForm.m_FixedSiteID.
        /// </summary>
        public void LoadFixedSite(string sitedir)
        {
            string dir = Application.StartupPath + sitedir;
            LoadSite(dir);
        }

        public static string GetSitePath() { return SitePath; }

        public static PowerSourceType GetPowerSource() { return m_PowerSource; }

        /// <summary>
        /// Converts one binary site file to a text copy in the temp folder and returns the copy's
        /// path. It returns an empty string when the name matches no branch or the converter fails.
        /// Names are matched ignoring case, in order, and the first match wins, so branch order
        /// decides overlapping prefixes. Most converters return 0 on success and the rest return
        /// true; those taking fname by ref may change it to the output file's name.
        /// </summary>
        private string GenerateTempLogfile(string fpath, string fname)
        {
            string logpath = "";
            string tmpPath = Path.GetTempPath();
            // Path.GetTempPath ends in a backslash; it is dropped so joining with "\\" gives a
            // single separator.
            if (tmpPath.EndsWith("\\"))
                tmpPath = tmpPath.Substring(0, tmpPath.Length - 1);

            // Event.lgd is matched exactly, before the es prefix test and all the others.
            if (String.Equals(fname, "Event.lgd", StringComparison.CurrentCultureIgnoreCase))
            {
                // Its output name is fixed rather than passed back through fname.
                if (SitePrep.EventLogFile.ToASCII(fpath, tmpPath))
                    logpath = tmpPath + "\\Event.log";
            }
            else if (fname.StartsWith("es", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.SnapshotFile.FileToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("rmsv", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.RMSVLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("rmsc", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.RMSCLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("freq", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.ACFreqLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("airpress", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.AirPressLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("dcv", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.DCVLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("dca", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.DCALogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("dust", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.DustLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("power", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.PowerLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("Harmonics", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.HarmonicsLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("THD", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.THDLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("temp", StringComparison.CurrentCultureIgnoreCase))
            {
                // Temperature and humidity files share one converter class with separate methods.
                if (SitePrep.TempHumLogFile.TempFileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("Hum", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.TempHumLogFile.HumFileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("perth", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.TempHumLogFile.PeriphFileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("perdu", StringComparison.CurrentCultureIgnoreCase))
            {
                // perdu and perap files reuse the dust and air pressure converters of the
                // non-peripheral logs, while perdc, perdx and perda use the peripheral methods.
                if (SitePrep.DustLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("perap", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.AirPressLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("perdc", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.DCVLogFile.PeriphFileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("perdx", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.DCVLogFile.PeriphDCVXFileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("perdw", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.DCWLogFile.PeriphFileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("perht", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.HighTempLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("perda", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.DCALogFile.PeriphFileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("fieldnotes", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.FieldNotesLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("symmcomp", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.SymmCompLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("fundvect", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.FundVectLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("pa", StringComparison.CurrentCultureIgnoreCase) && !String.Equals(fname, "PageDefs.cfg", StringComparison.CurrentCultureIgnoreCase))
            {
                // PageDefs.cfg would also match the pa prefix, so it is excluded in the condition
                // and reaches its own branch further down; a name such as PA2.lgd converts here.
                if (SitePrep.PALogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("setup", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.SetupLogFile.FileToASCII(fpath, tmpPath, ref fname) == 0)
                    logpath = tmpPath + "\\" + fname;
            }
            else if (String.Equals(fname, "Snapshots.lgd", StringComparison.CurrentCultureIgnoreCase))
            {
                // Snapshots.lgd and SwellSnapshots.lgd both use the master file converter;
                // DCWSnapshots.lgd has its own.
                if (SitePrep.SnapshotFile.MasterFileToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            else if (String.Equals(fname, "DCWSnapshots.lgd", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.SnapshotFile.DCWSnapshotFileToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            else if (String.Equals(fname, "SwellSnapshots.lgd", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.SnapshotFile.MasterFileToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            else if (String.Equals(fname, "Flags.dat", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.EventLogFile.FlagsToASCII(fpath, tmpPath))
                    logpath = tmpPath + "\\Flags.txt";
            }
            else if (String.Equals(fname, "WCS.dat", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.EventLogFile.WCSToASCII(fpath, tmpPath))
                    logpath = tmpPath + "\\WCS.txt";
            }
            else if (String.Equals(fname, "ZoomSettings.cfg", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.SnapshotFile.ZoomSettingsToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            else if (String.Equals(fname, "YAxisSettings.cfg", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.SnapshotFile.YAxisSettingsToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            else if (String.Equals(fname, "PageDefs.cfg", StringComparison.CurrentCultureIgnoreCase))
            {
                if (SitePrep.SnapshotFile.PageDefsToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            else if (String.Equals(fname, "Annotations.dat", StringComparison.CurrentCultureIgnoreCase) ||
                String.Equals(fname, "Annotations2.dat", StringComparison.CurrentCultureIgnoreCase))
            {
                // Both annotation file names convert through AnnotationFile rather than a SitePrep
                // converter.
                if (AnnotationFile.ToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            else if (fname.StartsWith("Regions", StringComparison.CurrentCultureIgnoreCase))
            {
                if (RegionsFile.ToASCII(fpath, tmpPath, ref fname))
                    logpath = tmpPath + "\\" + fname;
            }
            // A successful copy is made read-only, so a program opening it cannot write changes
            // into it.
            if (logpath != "")
                File.SetAttributes(logpath, FileAttributes.ReadOnly);

            return logpath;
        }

        /// <summary>
        /// Opens the double-clicked file in its associated program. Files ending in .lgd, plus the
        /// listed flag, settings, annotation and region files, are first converted to a temp text
        /// copy. Any other file opens directly from the site folder.
        /// </summary>
        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0)
                return;

            string fname = listBox1.SelectedItem.ToString();
            string path;
            // The extension test is case-insensitive through ToLower; the other names are compared
            // ignoring case.
            if (fname.Substring(fname.Length - 4, 4).ToLower() == ".lgd" || 
                String.Equals(fname, "Flags.dat", StringComparison.CurrentCultureIgnoreCase) ||
                String.Equals(fname, "WCS.dat", StringComparison.CurrentCultureIgnoreCase) ||
                String.Equals(fname, "ZoomSettings.cfg", StringComparison.CurrentCultureIgnoreCase) ||
                String.Equals(fname, "YAxisSettings.cfg", StringComparison.CurrentCultureIgnoreCase) ||
                String.Equals(fname, "PageDefs.cfg", StringComparison.CurrentCultureIgnoreCase) ||
                String.Equals(fname, "Annotations.dat", StringComparison.CurrentCultureIgnoreCase) ||
                String.Equals(fname, "Annotations2.dat", StringComparison.CurrentCultureIgnoreCase) ||
                fname.StartsWith("Regions", StringComparison.CurrentCultureIgnoreCase))
            {
                path = GenerateTempLogfile(SitePath, fname);
            }
            else
            {
                path = SitePath + "\\" + listBox1.SelectedItem.ToString();
            }
            try
            {
                Process proc = Process.Start(path);
            }
            catch (System.Exception ex)
            {
                // When no program is registered for the file type, recognised by the exception
                // message, the Windows Open With dialog is started through rundll32 on the same
                // path; any other failure is caught and dropped.
                if (ex.Message == "No application is associated with the specified file for this operation")
                    Process.Start(new ProcessStartInfo("C:\\WINDOWS\\system32\\rundll32.exe") { Arguments = " C:\\WINDOWS\\system32\\shell32.dll, OpenAs_RunDLL " + path });
            }

        }

        private void butProcessShape_Click(object sender, EventArgs e)
        {
            MainForm.Get().TransientForm.ProcessShape();
        }

        /// <summary>
        /// The Chart entry of the Waveforms menu opens the waveform capture view; like most
        /// handlers here, it shows the view and then brings it to the front.
        /// </summary>
        private void SwellSnapshot_Click(object sender, EventArgs e)
        {
            MainForm.Get().SwellSnapshotForm.Visible = true;
            MainForm.Get().SwellSnapshotForm.Activate();
        }

        private void FieldNotes_Click(object sender, EventArgs e)
        {
            MainForm.Get().FieldNotesForm.Visible = true;
            MainForm.Get().FieldNotesForm.Activate();
        }

        private void butWaveformSummary_Click(object sender, EventArgs e)
        {
            MainForm.Get().WaveformSummaryForm.Visible = true;
            MainForm.Get().WaveformSummaryForm.Activate();
        }

        private void tspWavformsNewChart_Click(object sender, EventArgs e)
        {
            MainForm.Get().WaveformsNewChartForm.Visible = true;
            MainForm.Get().WaveformsNewChartForm.Activate();
        }

        /// <summary>
        /// Only activates the view: LoadSite already made the event log view visible, and
        /// ResetForNewSite hides it only while no site is loaded, when this button is disabled.
        /// </summary>
        private void EventLog_Click(object sender, EventArgs e)
        {
            MainForm.Get().EventLogForm.Activate();
        }

        private void ITICBEMA_Click(object sender, EventArgs e)
        {

            MainForm.Get().CBEMAIticForm.Visible = true;
            MainForm.Get().CBEMAIticForm.Activate();
        }

        private void Transients_Click(object sender, EventArgs e)
        {
            MainForm.Get().TransientForm.Visible = true;
            MainForm.Get().TransientForm.Activate();
        }

        /// <summary>
        /// Activates before showing, with pending messages processed in between; the frequency
        /// handler uses the same order.
        /// </summary>
        private void RMSVolts_Click(object sender, EventArgs e)
        {
            MainForm.Get().RMSVoltsForm.Activate();
            Application.DoEvents();
            MainForm.Get().RMSVoltsForm.Visible = true;
        }

        private void RMSCurrent_Click(object sender, EventArgs e)
        {
            MainForm.Get().RMSCurrForm.Activate();
            Application.DoEvents();
            MainForm.Get().RMSCurrForm.Visible = true;

        }

        private void Peripherals_Click(object sender, EventArgs e)
        {
            MainForm.Get().PeriphsForm.Visible = true;
            MainForm.Get().PeriphsForm.Activate();
        }

        private void Harmonics_Click(object sender, EventArgs e)
        {
            MainForm.Get().HarmonicLogsForm.Visible = true;
            MainForm.Get().HarmonicLogsForm.Activate();

        }
        private void THD_Click(object sender, EventArgs e)
        {
            MainForm.Get().THDForm.Visible = true;
            MainForm.Get().THDForm.Activate();
        }

        /// <summary>
        /// The Snapshots button, shown when no DCW snapshots are present, opens the monitor
        /// snapshot view, the same view as the Monitor menu entry.
        /// </summary>
        private void Snapshot_Click(object sender, EventArgs e)
        {
            MainForm.Get().SnapshotForm.Visible = true;
            MainForm.Get().SnapshotForm.Activate();
        }

        /// <summary>
        /// Parses a site id and an optional week from a path of the form
        /// ...\site&lt;number&gt;[\&lt;week&gt;]. For example, X:\data\Site42\wk07\ gives siteid 42
        /// and week wk07. The last \site is found in a lower-case copy and the text after it is cut
        /// from the original path. Digits up to the next backslash become the id; the rest, with
        /// trailing backslashes trimmed, becomes the week. Returns false when \site is absent or at
        /// the very start.
        /// </summary>
        private bool GetSiteAndWeek(string fpath, ref int siteid, ref string week)
        {
            string fpath2 = fpath.ToLower();
            siteid = 0;
            week = "";

            int ix = fpath2.LastIndexOf(@"\site");
            if (ix <= 0)
                return false;
            ix += 5;

            fpath2 = fpath.Substring(ix);
            int ix2 = fpath2.IndexOf(@"\");
            // No following backslash means the id runs to the end of the path, as in
            // X:\data\Site42, which gives an empty week.
            if (ix2 <= 0)
                ix2 = fpath2.Length;

            // Convert.ToInt32 throws if the id part is not a number.
            siteid = Convert.ToInt32(fpath2.Substring(0, ix2));

            if (fpath2.Length > ix2)
            {
                week = fpath2.Substring(ix2 + 1);
                week = week.TrimEnd(new char[] { '\\' });
            }
            return true;
        }
        /// <summary>
        /// Adds the current Windows user name as a new line of the site's lock file, creating the
        /// file when missing. Reading and writing each retry: an IOException waits 100 ms and tries
        /// again. The sixth consecutive one asks Retry or Cancel, and Retry allows six more
        /// attempts. Any other exception asks at once. Cancel while reading returns without
        /// writing; Cancel while writing gives up. A name already present gets a second line.
        /// </summary>
        private void LockSite(string fpath)
        {
            if (!fpath.EndsWith(@"\"))
                fpath += @"\";
            fpath += SITEFOLDERLOCK;

            List<string> allowed = new List<string>();

            int failures = 0;
            if (File.Exists(fpath))
            {
                while (true)
                {
                    try
                    {
                        allowed = new List<string>(File.ReadAllLines(fpath));
                        break;
                    }
                    catch (IOException ex)
                    {
                        Console.WriteLine(ex);
                        ++failures;
                        // failures > 5 means the sixth consecutive IOException, after five 100 ms
                        // waits; Retry resets the count.
                        if (failures > 5)
                        {
                            if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                                return;

                            failures = 0;
                        }
                        Thread.Sleep(100);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            return;
                    }
                }
            }
            allowed.Add(Environment.UserName);

            failures = 0;
            while (true)
            {
                try
                {
                    // Rewrites the whole file with every earlier line plus this user's.
                    File.WriteAllLines(fpath, allowed.ToArray());
                    break;
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                    failures++;
                    if(failures>5)
                    {
                        if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            break;
                        failures = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        break;
                }
            }
        }
        /// <summary>
        /// Reverses LockSite by removing the first line equal to the current user name. It then
        /// rewrites the file, or deletes it when no line is left. Reading and writing retry as in
        /// LockSite. Other users' lines, and any further lines with this name, stay.
        /// </summary>
        private void UnLockSite(string fpath)
        {
            if (!fpath.EndsWith(@"\"))
                fpath += @"\";
            fpath += SITEFOLDERLOCK;
            if (!File.Exists(fpath))
                return;

            List<string> allowed = new List<string>();

            int failures = 0;
            if (File.Exists(fpath))
            {
                while (true)
                {
                    try
                    {
                        allowed = new List<string>(File.ReadAllLines(fpath));
                        break;
                    }
                    catch (IOException ex)
                    {
                        Console.WriteLine(ex);
                        ++failures;
                        if (failures > 5)
                        {
                            if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                                return;

                            failures = 0;
                        }
                        Thread.Sleep(100);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            return;
                    }
                }
            }

            for (int i = 0; i < allowed.Count; i++)
            {
                if (allowed[i] == Environment.UserName)
                {
                    allowed.RemoveAt(i);
                    break;
                }
            }

            failures = 0;
            while (true)
            {
                try
                {
                    // With lines for this user and one other user, one line remains and the file
                    // is rewritten; with this user's line alone, the file is deleted.
                    if (allowed.Count > 0)
                        File.WriteAllLines(fpath, allowed.ToArray());
                    else
                        File.Delete(fpath);
                    break;
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                    failures++;
                    if (failures > 5)
                    {
                        if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            break;
                        failures = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        break;
                }
            }
        }
        /// <summary>
        /// Releases this user's entry for the loaded site; does nothing when SitePath is empty.
        /// </summary>
        public void UnlockSite()
        {
            if (GetSitePath() != "")
                UnLockSite(GetSitePath());
        }
        /// <summary>
        /// Decides whether loading fpath should be abandoned because of existing lock entries.
        /// Returns false when there is no lock file, when reading it is canceled, or when the only
        /// entry is this user's own for the site already loaded. Otherwise it lists the names in
        /// LocksDialog and returns true only when that dialog is canceled.
        /// </summary>
        private bool TestLock(string fpath)
        {
            if (!fpath.EndsWith(@"\"))
                fpath += @"\";

            string curDir = GetSitePath().ToLower();
            if (!curDir.EndsWith("\\"))
                curDir += "\\";

            // Compared in lower case with a trailing backslash on both sides, so C:\Sites\A and
            // c:\sites\a\ match. With no site loaded, curDir is a lone backslash and never
            // matches.
            bool selectingCurrentSite = (fpath.ToLower() == curDir);

            fpath += SITEFOLDERLOCK;
            if (!File.Exists(fpath))
                return false;

            List<string> allowed = new List<string>();

            int failures = 0;
            string err = "";
            while (true)
            {
                try
                {
                    allowed = new List<string>(File.ReadAllLines(fpath));
                    break;
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                    ++failures;
                    if (failures > 5)
                    {
                        err = "Unable to Open file: " + fpath + "\n\n" + ex.Message;
                        if (MessageBox.Show(err, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            return false;

                        failures = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    err = "Unable to Open file: " + fpath + "\n\n" + ex.Message;
                    if (MessageBox.Show(err, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        return false;
                }
            }
            // When reselecting the loaded site, this user's own line, written by LockSite, is
            // removed first; a file holding this user and one other user still warns, listing only
            // the other user.
            if (selectingCurrentSite)
            {
                for (int i = 0; i < allowed.Count; i++)
                {
                    if (allowed[i] == Environment.UserName)
                    {
                        allowed.RemoveAt(i);
                        break;
                    }
                }
                // Nothing left means only this user had the site open, so the load goes ahead
                // without a warning.
                if (allowed.Count == 0)
                    return false;
            }

            // For a different site every line is listed, including this user's own if present.
            err = "This Site Folder is already open by the following users:\r\n";
            foreach (string s in allowed)
                err += s + "\r\n";

            err += "\r\nThere are no issues with multiple users viewing the same Site data. Changing or adding Annotations and Field Notes by multiple users could cause conflicts. \r\n\r\nIf U-View crashes or the PC disconnects from the network, it may leave invalid locks behind. In this case, use the Clear Locks button to clear them.";

            LocksDialog locksDialog = new LocksDialog() { m_LockFile = fpath, m_Title = "Warning", m_Message = err};
            // LocksDialog also receives the lock file path; Cancel aborts the load and any other
            // result lets it continue.
            DialogResult result = locksDialog.Showw();
            if (result == DialogResult.Cancel)
                return true;
            return false;
        }
        
        /// <summary>
        /// Chooses a site folder and loads it. A fixed site loads at once. Otherwise, with the
        /// command-line Rx flag set and a database connection, a site-ID dialog chooses the folder,
        /// unless the user asks to browse, which shows a folder picker. An accepted choice passes
        /// the lock test, the previous site's lock line and any open script editor are released,
        /// and the folder is saved in the registry, loaded and recorded in the sync state.
        /// </summary>
        private void tspLoadSite_Click(object sender, EventArgs e)
        {
            if (MainForm.m_FixedSite)
            {
                LoadFixedSite("\\" + MainForm.m_FixedSiteID);
                return;
            }

            string path = "";
            DialogResult selectResult = DialogResult.OK;
            bool showBrowsePath = true;
            if (MainForm.m_CmdLineRx && DBConnection.Connected())
            {
                PromptRxSiteID sitedlg = new PromptRxSiteID();
                int siteid = 0;
                string week = "";
                string sitepath = MainForm.m_CmdLineSiteID;
                if (sitepath != "")
                {
                    // Pre-fills the site-ID dialog from a command-line path like ...\site42\wk07;
                    // the week field is enabled only when a week was found.
                    GetSiteAndWeek(sitepath, ref siteid, ref week);
                    sitedlg.m_SiteID = siteid;
                    sitedlg.m_EnableWeek = (week != "");
                    sitedlg.m_Week = week;
                    sitedlg.m_SitePath = sitepath;
                }
                selectResult = sitedlg.ShowDialog();
                // m_Browse makes the folder picker below run even after this dialog, and the
                // picker's path then replaces the one chosen here.
                showBrowsePath = sitedlg.m_Browse;
                if (selectResult == DialogResult.OK)
                {
                    // Site info is cleared before the chosen site's id is stored in it.
                    MainForm.m_SiteInfo.Clear();
                    siteid = sitedlg.m_SiteID;
                    path = sitedlg.m_FullPath;
                    MainForm.m_SiteInfo.m_Site = siteid.ToString();
                    // Reports go under the site's report folder, in a subfolder named after the
                    // week when one was chosen.
                    string rptPath = MainForm.GetReportsPath(sitedlg.m_SiteID);
                    if (sitedlg.m_Week != "")
                        rptPath += sitedlg.m_Week + "\\";
                    MainForm.SetReportsPath(rptPath);
                    // Company names are filled from the database row only when a table comes back.
                    DataTable dt = DBConnection.GetSiteFromID(siteid);
                    if (dt != null)
                    {
                        MainForm.m_SiteInfo.m_ClientCompanyName = Convert.ToString(dt.Rows[0]["Client Company Name"]);
                        MainForm.m_SiteInfo.m_SiteCompanyName = Convert.ToString(dt.Rows[0]["Site Company Name"]);
                    }
                }
            }
            // The picker's starting folder is the command-line path, else the registry value when
            // no site is loaded, else the current site.
            if (showBrowsePath)
            {
                path = "";
                if (MainForm.m_CmdLineSite)
                {
                    path = MainForm.m_CmdLineSiteID;
                }
                else if (SitePath == null || SitePath == "")
                {
                    // Registry.GetValue returns null when the key is missing, so the value is
                    // created empty first and the cast below then gets a string.
                    if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "SitePath", "") == null)
                        Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, "SitePath", "");
                    path = (string)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "SitePath", "");
                }
                else
                    path = SitePath;

                FolderSelectDialog dlg = new FolderSelectDialog();
                dlg.InitialDirectory = path;
                // Starts as Cancel so closing the picker aborts, even after the site-ID dialog
                // returned OK.
                selectResult = DialogResult.Cancel;
                if (dlg.ShowDialog(Handle))
                {
                    // Site info is cleared and re-read from the chosen folder before the lock
                    // test, so it changes even if the load is then abandoned.
                    MainForm.m_SiteInfo.Clear();
                    path = dlg.FileName;
                    MainForm.m_SiteInfo.ReadSiteInfo(path);
                    selectResult = DialogResult.OK;
                }
            }
            if (selectResult == DialogResult.OK)
            {
                // Tested before the old site is unlocked, so declining the warning leaves the
                // current site and its lock untouched.
                if (TestLock(path))
                    return;

                if (GetSitePath() != "")
                    UnLockSite(GetSitePath());

                // An open script editor is closed before switching sites.
                if (MainForm.m_ScriptEditorOpen)
                    m_ScriptEditor.Close();

                Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, "SitePath", path);
                LoadSite(path);
                // The sync state records the folder and MainForm.m_SiteID even when LoadSite was
                // canceled or failed.
                MainForm.m_SyncState.sitepath = path;
                MainForm.m_SyncState.siteid = MainForm.m_SiteID;
           }
        }

        /// <summary>
        /// Runs the sync dialog with MainForm.m_Syncing set for its duration. Unless it is
        /// canceled, the current lock is released and the synced folder is loaded directly, without
        /// TestLock. The site info is re-read from the sync folder in both cases.
        /// </summary>
        private void tspSync_Click(object sender, EventArgs e)
        {
            SyncDialog syncTool = new SyncDialog() { m_syncstate = MainForm.m_SyncState };
            MainForm.m_Syncing = true;
            syncTool.ShowDialog();
            if (!syncTool.m_Canceled)
            {
                UnlockSite();
                LoadSite(MainForm.m_SyncState.sitepath);
            }
            MainForm.m_SiteInfo.Clear();
            MainForm.m_SiteInfo.ReadSiteInfo(MainForm.m_SyncState.sitepath);
            MainForm.m_Syncing = false;
        }

        private void tspFreq_Click(object sender, EventArgs e)
        {
            MainForm.Get().FreqForm.Activate();
            Application.DoEvents();
            MainForm.Get().FreqForm.Visible = true;
        }

        private void TransientPlot_Click(object sender, EventArgs e)
        {
            MainForm.Get().TransientPlotForm.Visible = true;
            MainForm.Get().TransientPlotForm.Activate();
        }

        private void tspNewPower_Click(object sender, EventArgs e)
        {
            MainForm.Get().NewPowerForm.Visible = true;
            MainForm.Get().NewPowerForm.Activate();
        }

        private void tspPhaseAngle_Click(object sender, EventArgs e)
        {
            MainForm.Get().PhaseAngleForm.Visible = true;
            MainForm.Get().PhaseAngleForm.Activate();
        }

        private void tspSymmCompImbalance_Click(object sender, EventArgs e)
        {
            MainForm.Get().SymmCompForm.Visible = true;
            MainForm.Get().SymmCompForm.Activate();
        }

        private void tspSymmCompMagAngle_Click(object sender, EventArgs e)
        {
            MainForm.Get().SymmCompMagAngleForm.Visible = true;
            MainForm.Get().SymmCompMagAngleForm.Activate();
        }

        /// <summary>
        /// Polls every 5 seconds until m_running is false. LogFileUpdated is asked only once the
        /// event log view exists, and a true answer goes to the panel held by
        /// MainForm.UserControls.
        /// </summary>
        public static void DataMonitorThread()
        {
            while (m_running)
            {
                if (MainForm.Get().EventLogForm != null)
                {
                    if (MainForm.Get().EventLogForm.LogFileUpdated())
                        MainForm.Get().UserControls.ReportDataModified();
                }
                Thread.Sleep(5000);     // sleep for 5 seconds before checking again
            }
        }
        /// <summary>
        /// Called at shutdown. It closes an open script editor, removes this user's line from the
        /// loaded site's lock file, then stops the poller by aborting the thread and clearing its
        /// loop flag.
        /// </summary>
        public static void Closing()
        {
            if (MainForm.m_ScriptEditorOpen)
                MainForm.Get().UserControls.m_ScriptEditor.Close();
            MainForm.Get().UserControls.UnlockSite();
            if (m_DataMonitorThread != null)
            {
                m_DataMonitorThread.Abort();
                m_running = false;
            }
        }
        /// <summary>
        /// Maps the combo text to m_PowerSource, treating unknown text as Wye, and always saves the
        /// choice through MainForm.SetPowerSource. Only a real change notifies the four views that
        /// depend on the wiring: going from Wye to Delta calls PowerSourceChanged on each, while an
        /// event that leaves the type unchanged only saves it.
        /// </summary>
        private void cmbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            PowerSourceType oldSource = m_PowerSource;
            string chosenSource = cmbSource.Text;

            if (chosenSource == "Wye")
                m_PowerSource = PowerSourceType.WYE;
            else if (chosenSource == "Delta")
                m_PowerSource = PowerSourceType.DELTA;
            else if (chosenSource == "Single")
                m_PowerSource = PowerSourceType.SINGLE;
            else
            {
                m_PowerSource = PowerSourceType.WYE;
                chosenSource = "Wye";
            }
            MainForm.SetPowerSource(chosenSource);
            if (oldSource != m_PowerSource)
            {
                MainForm.Get().SnapshotForm.PowerSourceChanged();
                MainForm.Get().SwellSnapshotForm.PowerSourceChanged();
                MainForm.Get().WaveformsNewChartForm.PowerSourceChanged();
                MainForm.Get().NewPowerForm.PowerSourceChanged();
            }
        }

        /// <summary>
        /// Keeps one shared script editor. A new editor is refused when ScriptEditor.TestLock
        /// returns true, and an open one is just brought forward. MainForm.m_ScriptEditorOpen is
        /// set here when the editor is created.
        /// </summary>
        private void butScriptEditor_Click(object sender, EventArgs e)
        {
            if (!MainForm.m_ScriptEditorOpen && (ScriptEditor.TestLock()))
                return;

            if (MainForm.m_ScriptEditorOpen)
            {
                m_ScriptEditor.Activate();
            }
            else
            {
                m_ScriptEditor = new ScriptEditor();
                MainForm.m_ScriptEditorOpen = true;
                m_ScriptEditor.Show();
            }
        }

        /// <summary>
        /// Shows the configuration dialog modally; nothing is read back from it here.
        /// </summary>
        private void tspImportConfig_Click(object sender, EventArgs e)
        {
            ConfigDialog dlg = new ConfigDialog();
            dlg.ShowDialog();
        }

        private void tspMonSnapshot_Click(object sender, EventArgs e)
        {
            MainForm.Get().SnapshotForm.Visible = true;
            MainForm.Get().SnapshotForm.Activate();
        }

        private void tspDCWSnapshot_Click(object sender, EventArgs e)
        {
            MainForm.Get().m_DCWSnapshotForm.Visible = true;
            MainForm.Get().m_DCWSnapshotForm.Activate();
        }
        /// <summary>
        /// Shows either the single Snapshots button (mode false) or the Snapshots menu with Monitor
        /// and DCW entries (mode true), never both. It is static and works on m_this, the first
        /// panel built; LoadSiteThread calls it while running on the UI thread.
        /// </summary>
        public static void SetDCWSnapshotMode(bool mode)
        {
            m_this.SuspendLayout();
            m_this.Snapshot.Visible = !mode;
            m_this.tspSnapshot2.Visible = mode;
            m_this.ResumeLayout();
        }

        /// <summary>
        /// Creates a new modal tools dialog on each click and keeps it in m_ToolsDialog.
        /// </summary>
        private void butTools_Click(object sender, EventArgs e)
        {
            m_ToolsDialog = new ToolsDialog();
            m_ToolsDialog.ShowDialog();
        }

    }
}
