/*
 * Windows Forms dialog that splits the loaded site's data into a new folder, limited to a chosen
 * date range. The constructor fills the range-source combo, restores the last destination path
 * from the registry and seeds the start picker from the event log. Picking a combo entry copies
 * that chart's zoom range into the two pickers. The Split button checks its inputs, saves the
 * paths and range in static fields, then shows SplitSiteStatusDialog modally. The static
 * DoSplitSite reads those fields and reports progress and its outcome through m_Splitdlg, so it
 * depends on ButSplitSite_Click having set them first.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using C1.C1Preview;

using SitePrep;

namespace SiteAnalyzer
{
    /// <summary>
    /// Summary description for Tools.
    /// </summary>
	public class ToolsDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// The order of this list is the index mapping used by cmbGetZoom_SelectedIndexChanged:
        /// index 0 "RMS Volts" goes to RMSVoltsForm, index 9 "Phase Angle" to PhaseAngleForm.
        /// Reordering or inserting entries without changing the switch sends a selection to the
        /// wrong form.
        /// </summary>
        private static string[] m_GetZoomList = { "RMS Volts", "RMS Current", "Peripherals", "Harmonics", "THD", "Power", "Frequency", "Symm Comp - Imbalance", "Symm Comp - Mag/Angle", "Phase Angle" };
        /// <summary>
        /// Split range, written by ButSplitSite_Click and read by DoSplitSite. It is static because
        /// DoSplitSite has no instance to read the pickers from.
        /// </summary>
        private static DateTime m_dtSplitStart;
        private static DateTime m_dtSplitEnd;

        /// <summary>
        /// Files copied unchanged into the destination once all log splits succeed; CopyFile treats
        /// any of them that are absent from the source as success.
        /// </summary>
        private static string[] FileCopylist = {"MonSys.log", "Setup.lgd", "RxCalCert.pdf", "FieldNotes.lgd", "DCWSnapshots.lgd",
                                                "Annotations.dat", "Annotations2.dat", "U-View.RxConfig", "YAxisSettings.cfg", "ZoomSettings.cfg" };

        private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.GroupBox grpSplitSite;
		private System.Windows.Forms.GroupBox grpZoomSettings;
		private System.Windows.Forms.ComboBox cmbGetZoom;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label labZoomEnd;
		private System.Windows.Forms.Label labZoomStart;
		private System.Windows.Forms.DateTimePicker dtZoomEnd;
		private System.Windows.Forms.DateTimePicker dtZoomStart;
		private System.Windows.Forms.TextBox edDestPath;
		private System.Windows.Forms.Label labDestSite;
		private System.Windows.Forms.Button butBrowseDest;
		private System.Windows.Forms.Button ButSplitSite;

		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button butOK;

        /// <summary>
        /// Static for the same reason as the split range: the static DoSplitSite reads them.
        /// </summary>
        private static string m_SrcPath = "";
        private static string m_DestPath = "";
        /// <summary>
        /// Set only while the modal status dialog is open in ButSplitSite_Click. DoSplitSite calls
        /// it without a null check, so DoSplitSite must run while that dialog is showing.
        /// </summary>
        private static SplitSiteStatusDialog m_Splitdlg;

		public ToolsDialog()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Get Zoom
            cmbGetZoom.Items.Clear();

            // Replaces the designer's item list, so m_GetZoomList is the list the switch indices
            // actually match.
            for (int i = 0; i < m_GetZoomList.Length; i++)
            {
                cmbGetZoom.Items.Add(m_GetZoomList[i]);
            }

            // Split Site
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "SplitSitePath", "") == null)
            {
                Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, "SplitSitePath", "");
            }
            // Restores the path that ToolsDialog_FormClosed saved the last time the dialog closed.
            edDestPath.Text = (string)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "SplitSitePath", "");

            // Initialize with the event log first time.
            DateTime dtStart;
            DateTime dtEnd;
            // Both default to now in case GetStartEnd leaves them untouched.
            dtStart = System.DateTime.Now;
            dtEnd = System.DateTime.Now;
            MainForm.Get().EventLogForm.GetStartEnd(ref dtStart, ref dtEnd);
            // Only the start is applied here; the end picker keeps its initial value.
            this.dtZoomStart.Value = dtStart;

		}

        /// <summary>
        /// MinValue and MaxValue act as "not set" markers. The chosen form's GetZoomStartEnd is
        /// expected to overwrite both through the ref parameters.
        /// </summary>
        private void cmbGetZoom_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int sel = this.cmbGetZoom.SelectedIndex;
            DateTime dtStart = DateTime.MinValue;
            DateTime dtEnd = DateTime.MaxValue;

            switch (sel)
            {
                case 0:
                    MainForm.Get().RMSVoltsForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 1:
                    MainForm.Get().RMSCurrForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 2:
                    MainForm.Get().PeriphsForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 3:
                    MainForm.Get().HarmonicLogsForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 4:
                    MainForm.Get().THDForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 5:
                    MainForm.Get().NewPowerForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 6:
                    MainForm.Get().FreqForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 7:
                    MainForm.Get().SymmCompForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 8:
                    MainForm.Get().SymmCompMagAngleForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                case 9:
                    MainForm.Get().PhaseAngleForm.GetZoomStartEnd(ref dtStart, ref dtEnd);
                    break;
                default:
                    Console.WriteLine("OOPS - Did we miss one?");
                    break;
            }

            // Both ends must have been filled in. For example, if a form sets only the start,
            // neither picker changes.
            if (dtStart != DateTime.MinValue && dtEnd != DateTime.MaxValue)
            {
                this.dtZoomStart.Value = dtStart;
                this.dtZoomEnd.Value = dtEnd;
            }

            // Resetting to -1 lets the same entry be chosen again and still raise the event.
            // Setting it raises SelectedIndexChanged once more with -1, which falls to the default
            // branch, only writes to the console and leaves the pickers unchanged.
            cmbGetZoom.SelectedIndex = -1;
        }

        /// <summary>
        /// Returns the deepest existing folder on the path, with a trailing backslash. Trace for
        /// "C:\Data\Old\Site" where only C:\Data exists: "C:\Data\Old\Site\" goes to "C:\Data\Old\"
        /// and then to "C:\Data\", which is returned. If no ancestor exists, such as a missing
        /// drive "Z:\", the result is "". An empty input returns "\".
        /// </summary>
        public static string FindPath(string path)
        {
            string tPath = path;
            int idx;

            if (tPath.EndsWith("\\") == false) tPath += "\\";

            // Standardize the path
            idx = tPath.LastIndexOf("\\");
            if (idx >= 0)
            {
                while (true)
                {
                    // An index of 0 or less means no earlier separator remains to trim back to.
                    if (idx <= 0) break;
                    if (Directory.Exists(tPath.Substring(0, idx))) break;
                    // The search runs on the text before the current separator, so it finds the
                    // previous separator and trims one folder level per pass.
                    idx = (tPath.Substring(0, (idx - 1))).LastIndexOf("\\");
                    tPath = tPath.Substring(0, idx + 1);
                }
            }

            return (tPath);
        }

        private void butBrowseDest_Click(object sender, System.EventArgs e)
        {
            string destPath = edDestPath.Text.Trim();
            string initPath;

            FolderSelect.FolderSelectDialog folderDialog = new FolderSelect.FolderSelectDialog();

            // Starts the picker at the nearest folder that exists, so a stale or partly missing
            // saved path still opens somewhere useful.
            initPath = FindPath(destPath);

            folderDialog.InitialDirectory = initPath;
            // The text box changes only when the user confirms a folder.
            if (folderDialog.ShowDialog(this.Handle))
            {
                edDestPath.Text = folderDialog.FileName.Trim();
            }
         }

        private void butOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copies one named file from srcpath to destpath, overwriting any existing copy. It
        /// returns 0 when the copy succeeds or the source file is absent. It returns -1 after
        /// showing an error box for IO or access errors. Other exception types from File.Copy are
        /// not caught here.
        /// </summary>
        private static int CopyFile(string srcpath, string destpath, string fname)
        {
            string sname = srcpath;
            if (sname.EndsWith("\\") == false) sname += "\\";
            sname += fname;

            if (File.Exists(sname) == false) return (0);

            string dname = destpath;
            if (dname.EndsWith("\\") == false) dname += "\\";
            dname += fname;

            try
            {
                File.Copy(sname, dname, true);
            }
            catch (IOException iox)
            {
                Console.WriteLine(iox);
                MessageBox.Show("IOException trying to copy " + dname, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return(-1);
            }
            catch (UnauthorizedAccessException unax)
            {
                Console.WriteLine(unax);
                MessageBox.Show("You do not have access to this file: " + dname, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return(-1);
            }

            return (0);
        }

        /// <summary>
        /// Checks the preconditions, stores the inputs in the static fields, then blocks in the
        /// status dialog until it closes.
        /// </summary>
        public void ButSplitSite_Click(object sender, System.EventArgs e)
        {
            // Splitting requires a zero time offset; the user must clear it and reload the site
            // first.
            if (MainForm.m_TimeOffsetSecs != 0)
            {
                MessageBox.Show("The Time Offset must be zero before splitting the data.\nPlease clear the Time Offset in the Configuration\nand reload the site.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            m_SrcPath = SitePanel.SitePath.Trim();
            m_DestPath = edDestPath.Text.Trim();

            m_dtSplitStart = dtZoomStart.Value;
            m_dtSplitEnd = dtZoomEnd.Value;

            // Equal times are rejected too, so the range always spans some time.
            if (m_dtSplitStart >= m_dtSplitEnd)
            {
                MessageBox.Show("The Start Date/Time must be before the End.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            m_Splitdlg = new SplitSiteStatusDialog();
            // ShowDialog blocks, so the static fields keep their values for the whole split.
            m_Splitdlg.ShowDialog();
            // Cleared so that nothing holds on to the closed status dialog.
            m_Splitdlg = null;   // free the memory
        }

        /// <summary>
        /// Splits every log type into DestPath for the stored range and reports each stage and the
        /// final result through m_Splitdlg. Every early exit calls SetFailed or SetCancelled first,
        /// so the status dialog always receives an outcome.
        /// </summary>
        public static void DoSplitSite()
        {
            string SitePath = m_SrcPath;
            string DestPath = m_DestPath;

            // Lets pending window messages, such as the status dialog's painting, run before any
            // message box or long file work.
            Application.DoEvents();
            // This is exact string equality, so paths that differ only by case or a trailing
            // backslash count as different.
            if (SitePath == DestPath)
            {
                MessageBox.Show("Source and Destination paths must be different.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                m_Splitdlg.SetFailed();
                return;
            }

            if (Directory.Exists(SitePath) == false)
            {
                MessageBox.Show("Source site path does not exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                m_Splitdlg.SetFailed();
                return;
            }

            if (DestPath == "")
            {
                MessageBox.Show("You must specify a non-blank destination path.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                m_Splitdlg.SetFailed();
                return;
            }

            if (Directory.Exists(DestPath) == false)
            {
                if (MessageBox.Show("The Destination path " + DestPath + " doesn't exist. Create?", "Create Destination path?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    m_Splitdlg.SetCancelled();
                    return;
                }
                try
                {
                    Directory.CreateDirectory(DestPath);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("Unable to create the Destination folder: " + DestPath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    m_Splitdlg.SetFailed();
                    return;
                }
            }

            // Each later stage runs only while Ret stays non-negative and the user has not
            // cancelled. The first negative result skips every remaining stage. The event log
            // split always runs first, with no cancel check and no status text.
            int Ret = 0;
            DateTime StartTime = m_dtSplitStart;
            DateTime EndTime = m_dtSplitEnd;

            // Event Log
            Ret = EventLogFile.SplitEventLog(SitePath, DestPath, StartTime, EndTime);

            // RMS Volts
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("RMS Voltage Logs");
                Ret = RMSVLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // RMS Current
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("RMS Current Logs");
                Ret = RMSCLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // Frequency
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("AC Frequency Logs");
                Ret = ACFreqLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // Harmonics
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Harmonics Logs");
                Ret = HarmonicsLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // Phase Angle
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Phase Angle Logs");
                Ret = PALogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // Power
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Power Logs");
                Ret = PowerLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // THD
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("THD Logs");
                Ret = THDLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // Symmetrical Components
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Symmetrical Components Logs");
                Ret = FundVectLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // The symmetrical-components log split runs under the status text set just above and
            // has no status text of its own.
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                Ret = SymmCompLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // Snapshot waveforms
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Snapshots Logs");
                Ret = SnapshotFile.SplitSnapshotLog(SitePath, DestPath, StartTime, EndTime);
            }
            // Waveforms
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Waveforms Logs");
                Ret = SnapshotFile.SplitWaveformLog(SitePath, DestPath, StartTime, EndTime);
            }
            //DC Voltage
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("DC Voltage Logs");
                Ret = DCVLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // DC Current
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("DC Current Logs");
                Ret = DCALogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // DCW
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("DCW Logs");
                Ret = DCWLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // Temp/ Humidity
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Temp/Hum Logs");
                Ret = TempHumLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // High Temp
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("High Temp Logs");
                Ret = HighTempLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }
            // Air Pres
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Air Pressure Logs");
                Ret = AirPressLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);
            }

            // Dust
            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("Dust Logs");
                Ret = DustLogFile.SplitLogFiles(SitePath, DestPath, StartTime, EndTime);

            }

            if (Ret >= 0 && !m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetFileStatus("CopyFiles");

                // Stops at the first failed copy. The loop does not check m_Canceled, so a cancel
                // during this stage takes effect only after all files are copied.
                foreach (string fname in FileCopylist)
                {
                    Ret = ToolsDialog.CopyFile(SitePath, DestPath, fname);
                    if (Ret < 0)
                        break;
                }
            }

            // Failure is checked before cancellation, so a stage that fails after the user cancels
            // is reported as failed.
            if (Ret < 0)
            {
                m_Splitdlg.SetFailed();
                return;
            }

            if (m_Splitdlg.m_Canceled)
            {
                m_Splitdlg.SetCancelled();
                return;
            }

            m_Splitdlg.SetSplitComplete();
            return;
        }

        /// <summary>
        /// Saves the destination path whenever the dialog closes, whether or not a split ran, so
        /// the next dialog starts with it.
        /// </summary>
        private void ToolsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            string destPath = edDestPath.Text.Trim();
            Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, "SplitSitePath", destPath);
        }

        private void ToolsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components such as the tooltip are released only on an explicit dispose, not
			// during finalization.
			if( disposing )
			{
				if (components != null) 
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
            this.components = new System.ComponentModel.Container();
            this.labTitle = new System.Windows.Forms.Label();
            this.grpSplitSite = new System.Windows.Forms.GroupBox();
            this.ButSplitSite = new System.Windows.Forms.Button();
            this.edDestPath = new System.Windows.Forms.TextBox();
            this.labDestSite = new System.Windows.Forms.Label();
            this.butBrowseDest = new System.Windows.Forms.Button();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.cmbGetZoom = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butOK = new System.Windows.Forms.Button();
            this.grpSplitSite.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(85, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(171, 29);
            this.labTitle.TabIndex = 19;
            this.labTitle.Text = "U-View Tools";
            // 
            // grpSplitSite
            // 
            this.grpSplitSite.Controls.Add(this.ButSplitSite);
            this.grpSplitSite.Controls.Add(this.edDestPath);
            this.grpSplitSite.Controls.Add(this.labDestSite);
            this.grpSplitSite.Controls.Add(this.butBrowseDest);
            this.grpSplitSite.Controls.Add(this.grpZoomSettings);
            this.grpSplitSite.Location = new System.Drawing.Point(12, 57);
            this.grpSplitSite.Name = "grpSplitSite";
            this.grpSplitSite.Size = new System.Drawing.Size(300, 234);
            this.grpSplitSite.TabIndex = 20;
            this.grpSplitSite.TabStop = false;
            this.grpSplitSite.Text = "Split Site";
            // 
            // ButSplitSite
            // 
            this.ButSplitSite.Location = new System.Drawing.Point(105, 177);
            this.ButSplitSite.Name = "ButSplitSite";
            this.ButSplitSite.Size = new System.Drawing.Size(75, 42);
            this.ButSplitSite.TabIndex = 65;
            this.ButSplitSite.Text = "Split Site";
            this.ButSplitSite.UseVisualStyleBackColor = true;
            this.ButSplitSite.Click += new System.EventHandler(this.ButSplitSite_Click);
            // 
            // edDestPath
            // 
            this.edDestPath.Location = new System.Drawing.Point(13, 145);
            this.edDestPath.Multiline = true;
            this.edDestPath.Name = "edDestPath";
            this.edDestPath.Size = new System.Drawing.Size(275, 21);
            this.edDestPath.TabIndex = 64;
            this.edDestPath.TabStop = false;
            // 
            // labDestSite
            // 
            this.labDestSite.AutoSize = true;
            this.labDestSite.Location = new System.Drawing.Point(10, 123);
            this.labDestSite.Name = "labDestSite";
            this.labDestSite.Size = new System.Drawing.Size(63, 13);
            this.labDestSite.TabIndex = 63;
            this.labDestSite.Text = "Destination:";
            // 
            // butBrowseDest
            // 
            this.butBrowseDest.Location = new System.Drawing.Point(213, 119);
            this.butBrowseDest.Name = "butBrowseDest";
            this.butBrowseDest.Size = new System.Drawing.Size(75, 23);
            this.butBrowseDest.TabIndex = 62;
            this.butBrowseDest.Text = "Browse...";
            this.butBrowseDest.UseVisualStyleBackColor = true;
            this.butBrowseDest.Click += new System.EventHandler(this.butBrowseDest_Click);
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.cmbGetZoom);
            this.grpZoomSettings.Controls.Add(this.label11);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(6, 19);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(197, 97);
            this.grpZoomSettings.TabIndex = 56;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Date Range";
            // 
            // cmbGetZoom
            // 
            this.cmbGetZoom.FormattingEnabled = true;
            this.cmbGetZoom.Items.AddRange(new object[] {
            "RMS Volts",
            "RMS Current",
            "Peripherals",
            "Harmonics",
            "THD",
            "Power",
            "Frequency",
            "Symm Comp - Imbalance",
            "Symm Comp - Mag/Angle",
            "Phase Angle"});
            this.cmbGetZoom.Location = new System.Drawing.Point(36, 67);
            this.cmbGetZoom.Name = "cmbGetZoom";
            this.cmbGetZoom.Size = new System.Drawing.Size(153, 21);
            this.cmbGetZoom.TabIndex = 5;
            this.cmbGetZoom.SelectedIndexChanged += new System.EventHandler(this.cmbGetZoom_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 71);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(27, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Get:";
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
            this.dtZoomEnd.Size = new System.Drawing.Size(153, 20);
            this.dtZoomEnd.TabIndex = 1;
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(36, 17);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(153, 20);
            this.dtZoomStart.TabIndex = 0;
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(237, 312);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 21;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // ToolsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 345);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.grpSplitSite);
            this.Controls.Add(this.labTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ToolsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ToolsDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ToolsDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ToolsDialog_FormClosed);
            this.grpSplitSite.ResumeLayout(false);
            this.grpSplitSite.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
