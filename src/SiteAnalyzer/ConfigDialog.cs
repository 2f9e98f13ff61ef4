/*
 * Presents a fixed-size settings form for MainForm's configuration. It can import, export or reset
 * the whole configuration, import waveform page definitions, and edit the phase and neutral
 * current multipliers and a time offset. Registry values under MainForm.ProgKey supply the merge
 * flag and remembered file paths when the form is built, and SaveRegistrySettings writes them back
 * whenever the form closes. The text boxes validate and commit on Leave, and a committed edit
 * calls MainForm.Get().SaveConfig() and sets a flag that produces a reload warning once the form
 * has closed. The import and default buttons load a file, refresh MainForm, save and then close
 * the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SiteAnalyzer
{
    /// <summary>
    /// U-View configuration Dialog box.
    /// </summary>
    public class ConfigDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Value names under MainForm.ProgKey: the merge flag is stored as an int, and the two
        /// paths as strings.
        /// </summary>
        private const String MERGEDEFS_KEY = "MergeDefs";
        private const String PAGEDEF_FPATH_KEY = "PageDefsFPath";
        private const String CONFIG_FPATH_KEY = "ConfigFPath";
        /// <summary>
        /// File name joined to Application.StartupPath by the Default button.
        /// </summary>
        private const String DEFAULT_CONFIG = "Default.RxConfig";

        /// <summary>
        /// Path used for page definition import. It is read from the registry, may be updated
        /// through the ref argument in butImportPageDefs_Click, and is written back on close.
        /// </summary>
        private String m_PageDefsFPath = "";

        /// <summary>
        /// Only seeds chkMergeDefs in the constructor; after that, the checkbox state is what gets
        /// saved.
        /// </summary>
        private Boolean m_MergeDefs;
        /// <summary>
        /// Set by a committed multiplier or time offset edit and read in ConfigDialog_FormClosed to
        /// warn that the site must be reloaded.
        /// </summary>
        private Boolean m_ReloadWarning;

        private System.Windows.Forms.GroupBox grpPageDefs;
        private System.Windows.Forms.Button butImportPageDefs;
        private System.Windows.Forms.Button butImportConfig;
        private System.Windows.Forms.Button butExportConfig;
        private System.Windows.Forms.Button butDefaultConfig;
        private System.Windows.Forms.GroupBox grpUViewConfig;
        private System.Windows.Forms.Label labTitle;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.CheckBox chkMergeDefs;
        private System.Windows.Forms.GroupBox grpCurrentMult;
        private System.Windows.Forms.TextBox edNeutCurrMult;
        private System.Windows.Forms.Label labNeutCurrMult;
        private System.Windows.Forms.TextBox edPhaseCurrMult;
        private System.Windows.Forms.Label labPhaseCurrMult;
        private System.Windows.Forms.Label labNote;
        private System.Windows.Forms.GroupBox grpTimeOffset;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edTimeOffset;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Get some settings that we need.
            GetRegistrySettings();

            // GetRegistrySettings has to run first so m_MergeDefs holds the stored flag before it
            // is copied into the checkbox.
            chkMergeDefs.Checked = m_MergeDefs;
            // Shows the current configured values as text; only the Leave handlers write them
            // back.
            edPhaseCurrMult.Text = MainForm.GetPhaseCurrCorrConfig();
            edNeutCurrMult.Text = MainForm.GetNeutCurrCorrConfig();
            edTimeOffset.Text = MainForm.GetTimeOffsetConfig();
        }

        /// <summary>
        /// Get the registry settings that we need.
        /// </summary>
        private void GetRegistrySettings()
        {
            // Registry.GetValue returns null when the key itself is absent, so this creates the
            // key with a 0 value. A missing value under an existing key just yields the default 0.
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, MERGEDEFS_KEY, 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, MERGEDEFS_KEY, 0);
            }
            // Any nonzero stored int means merge; SaveRegistrySettings writes 1 or 0.
            m_MergeDefs = (int)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, MERGEDEFS_KEY, 0) != 0;

            String defPath = SitePanel.GetSitePath();
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, PAGEDEF_FPATH_KEY, "") == null)
            {
                Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, PAGEDEF_FPATH_KEY, defPath);
            }
            m_PageDefsFPath = (String)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, PAGEDEF_FPATH_KEY, "");
            // An empty string, for example from a missing value under an existing key, falls back
            // to the site path.
            if (m_PageDefsFPath == "")
            {
                m_PageDefsFPath = SitePanel.GetSitePath();
            }
        }

        /// <summary>
        /// Returns the remembered config file path. It seeds the registry with the site path when
        /// the key is absent and falls back to the site path when the stored value is empty.
        /// Callers take its directory part as a file dialog's start folder.
        /// </summary>
        private String GetConfigPath()
        {
            String defPath = SitePanel.GetSitePath();
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, CONFIG_FPATH_KEY, "") == null)
            {
                Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, CONFIG_FPATH_KEY, defPath);
            }
            defPath = (String)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, CONFIG_FPATH_KEY, "");
            if (defPath == "")
            {
                defPath = SitePanel.GetSitePath();
            }
            return defPath;
        }

        /// <summary>
        /// Remembers the chosen file so the next import or export starts in its folder and, for
        /// export, proposes its name.
        /// </summary>
        private void SaveConfigPath(String configpath)
        {
            Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, CONFIG_FPATH_KEY, configpath);
        }

        /// <summary>
        /// Save the registry settings we currently have.
        /// </summary>
        private void SaveRegistrySettings()
        {
            // The checkbox is saved as 1 or 0, which the nonzero test in GetRegistrySettings reads
            // back.
            int v = 0;
            if (chkMergeDefs.Checked)
            {
                v = 1;
            }
            Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, MERGEDEFS_KEY, v);
            Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, PAGEDEF_FPATH_KEY, m_PageDefsFPath);
        }

        /// <summary>
        /// Loads a chosen config file into MainForm, refreshes, saves it as the current config and
        /// closes the form. Cancelling leaves everything unchanged.
        /// </summary>
        private void butImportConfig_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();

            dlg.InitialDirectory = "";
            // GetDirectoryName throws on a malformed path; the error is only logged, and the
            // dialog opens with an empty InitialDirectory.
            try
            {
                dlg.InitialDirectory = System.IO.Path.GetDirectoryName(GetConfigPath());
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            // Here we specify the types of files that it will select.
            dlg.Filter = "Jalrono Configs|*.RxConfig";
            // Only existing files can be picked, and RestoreDirectory puts the process working
            // directory back afterwards.
            dlg.CheckFileExists = true;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The path is stored before the load, so it is remembered even if LoadConfig
                // throws.
                SaveConfigPath(dlg.FileName);

                // Loads first, so that RefreshOnLoadConfig and the argumentless SaveConfig act on
                // the imported settings.
                MainForm.Get().LoadConfig(dlg.FileName);
                MainForm.Get().RefreshOnLoadConfig();
                MainForm.Get().SaveConfig();

                // Just close the dialog.
                this.Close();
            }
        }

        /// <summary>
        /// Writes MainForm's current config to a chosen file, proposing the remembered folder and
        /// file name.
        /// </summary>
        private void butExportConfig_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            String origPath = GetConfigPath();

            dlg.InitialDirectory = "";
            try
            {
                dlg.InitialDirectory = System.IO.Path.GetDirectoryName(origPath);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            // Here we specify the types of files that it will select.
            dlg.Filter = "Jalrono Configs|*.RxConfig";
            // Allows a new name to be typed; an existing file is replaced below.
            dlg.CheckFileExists = false;
            dlg.FileName = System.IO.Path.GetFileName(origPath);

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            String fpath = dlg.FileName;
            // Stored before the delete, so a failed delete still leaves this path as the next
            // default.
            SaveConfigPath(dlg.FileName);
            // An existing file is deleted first. If it is locked or access is denied, the user is
            // told, and the method returns with nothing saved and the form still open.
            if (System.IO.File.Exists(fpath))
            {
                // First delete the file.
                try
                {
                    System.IO.File.Delete(fpath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("You do not have access to file: " + fpath + "\r\n"
                        + "It may currently be open. Please check and try again.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (System.IO.IOException ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("Unable to open file: " + fpath + "\r\n"
                        + "It may currently be open. Please check and try again.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Save the config we currently have.
            MainForm.Get().SaveConfig(fpath);

            // Just close the dialog.
            this.Close();
        }

        /// <summary>
        /// After a Yes/No confirmation, replaces the configuration with the default file beside the
        /// executable. Answering No returns with nothing changed.
        /// </summary>
        private void butDefaultConfig_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("This will default all your Power Chart and Waveform Page definitions.",
                "Default Config", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            String fpath = Application.StartupPath;
            // Appends a separator only when it is missing, so a StartupPath of Bin becomes
            // Bin\Default.RxConfig rather than BinDefault.RxConfig.
            if (!fpath.EndsWith("\\"))
            {
                fpath += "\\";
            }
            fpath += DEFAULT_CONFIG;

            // Same load, refresh and save sequence as an import, but this file's location is not
            // stored as the config path.
            MainForm.Get().LoadConfig(fpath);
            MainForm.Get().RefreshOnLoadConfig();
            MainForm.Get().SaveConfig();

            // Just close the dialog.
            this.Close();
        }

        /// <summary>
        /// Passes the remembered path by reference so the prompt can update it, along with the
        /// current merge choice. The form closes only when the prompt returns true.
        /// </summary>
        private void butImportPageDefs_Click(object sender, System.EventArgs e)
        {
            Boolean m = chkMergeDefs.Checked;
            // Pop up the file selection dialog.
            if (MainForm.Get().WaveformsNewChartForm.PromptForImportPageDefs(ref m_PageDefsFPath, m))
            {
                // Just close the dialog.
                this.Close();
            }
        }

        /// <summary>
        /// Closing raises FormClosing, which commits any pending text box edit, and then
        /// FormClosed.
        /// </summary>
        private void butOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs after every close, including those from the import, export and default buttons, so
        /// the merge flag and page definition path are written each time.
        /// </summary>
        private void ConfigDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_ReloadWarning)
            {
                MessageBox.Show("You must reload the site for your changes to take effect.", "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Save the registry settings whenever we exit.
            SaveRegistrySettings();
        }

        private void edPhaseCurrMult_Leave(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToSingle only validates here, throwing on non-numeric text; the text is
                // stored exactly as typed. A valid value is saved and flags a reload even when
                // unchanged. An invalid one only shows a message and leaves the stored value as it
                // was.
                float v = Convert.ToSingle(edPhaseCurrMult.Text);

                MainForm.SetPhaseCurrCorrConfig(edPhaseCurrMult.Text);
                MainForm.Get().SaveConfig();
                m_ReloadWarning = true;
            }
            catch
            {
                MessageBox.Show("Phase Current Multiplier\n" + "Not a valid value.", "Invalid Value", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        private void edNeutCurrMult_Leave(object sender, EventArgs e)
        {
            try
            {
                // Same validation and commit as the phase multiplier, for the neutral value.
                float v = Convert.ToSingle(edNeutCurrMult.Text);

                MainForm.SetNeutCurrCorrConfig(edNeutCurrMult.Text);
                MainForm.Get().SaveConfig();
                m_ReloadWarning = true;
            }
            catch
            {
                MessageBox.Show("Neutral Current Multiplier\n" + "Not a valid value.", "Invalid Value", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        private void edTimeOffset_Leave(object sender, EventArgs e)
        {
            int v;
            // The comparison below uses the trimmed text, so adding only surrounding spaces does
            // not count as a change and causes no save or reload warning.
            String stime = edTimeOffset.Text.Trim();

            v = Utils.ParseTime(stime);
            // The code treats Int32.MaxValue from Utils.ParseTime as a failed parse; nothing is
            // stored in that case.
            if (v == Int32.MaxValue)
            {
                MessageBox.Show("Time Offset\n" + "Not a valid value.", "Invalid Value",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // If the value is different, then save it, tell the user
            // that they have to re-load the data.
            if (MainForm.GetTimeOffsetConfig() != stime)
            {
                // Unlike the multiplier handlers, this saves and flags a reload only when the text
                // differs from the stored value.
                MainForm.SetTimeOffsetConfig(stime);
                MainForm.Get().SaveConfig();
                m_ReloadWarning = true;
            }
        }

        /// <summary>
        /// Moving focus to the OK button raises Leave on a text box that still has focus. Its edit
        /// is then validated, saved and can set m_ReloadWarning before FormClosed checks it.
        /// </summary>
        private void ConfigDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Make sure a different control has focus before closing.
            butOK.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip; it is released only on explicit disposal, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpPageDefs = new System.Windows.Forms.GroupBox();
            this.chkMergeDefs = new System.Windows.Forms.CheckBox();
            this.butImportPageDefs = new System.Windows.Forms.Button();
            this.butImportConfig = new System.Windows.Forms.Button();
            this.butExportConfig = new System.Windows.Forms.Button();
            this.butDefaultConfig = new System.Windows.Forms.Button();
            this.grpUViewConfig = new System.Windows.Forms.GroupBox();
            this.labTitle = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butOK = new System.Windows.Forms.Button();
            this.grpCurrentMult = new System.Windows.Forms.GroupBox();
            this.labNote = new System.Windows.Forms.Label();
            this.edNeutCurrMult = new System.Windows.Forms.TextBox();
            this.labNeutCurrMult = new System.Windows.Forms.Label();
            this.edPhaseCurrMult = new System.Windows.Forms.TextBox();
            this.labPhaseCurrMult = new System.Windows.Forms.Label();
            this.grpTimeOffset = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.edTimeOffset = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grpPageDefs.SuspendLayout();
            this.grpUViewConfig.SuspendLayout();
            this.grpCurrentMult.SuspendLayout();
            this.grpTimeOffset.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPageDefs
            // 
            this.grpPageDefs.Controls.Add(this.chkMergeDefs);
            this.grpPageDefs.Controls.Add(this.butImportPageDefs);
            this.grpPageDefs.Location = new System.Drawing.Point(137, 50);
            this.grpPageDefs.Name = "grpPageDefs";
            this.grpPageDefs.Size = new System.Drawing.Size(122, 83);
            this.grpPageDefs.TabIndex = 0;
            this.grpPageDefs.TabStop = false;
            this.grpPageDefs.Text = "Waveform PageDefs";
            // 
            // chkMergeDefs
            // 
            this.chkMergeDefs.AutoSize = true;
            this.chkMergeDefs.Location = new System.Drawing.Point(17, 20);
            this.chkMergeDefs.Name = "chkMergeDefs";
            this.chkMergeDefs.Size = new System.Drawing.Size(56, 17);
            this.chkMergeDefs.TabIndex = 1;
            this.chkMergeDefs.Text = "Merge";
            this.toolTip1.SetToolTip(this.chkMergeDefs, "Merge the page definitions you currently \r\nhave with the imported definitions or" +
        " just\r\nreplace the ones you have.\r\n");
            this.chkMergeDefs.UseVisualStyleBackColor = true;
            // 
            // butImportPageDefs
            // 
            this.butImportPageDefs.Location = new System.Drawing.Point(25, 47);
            this.butImportPageDefs.Name = "butImportPageDefs";
            this.butImportPageDefs.Size = new System.Drawing.Size(75, 23);
            this.butImportPageDefs.TabIndex = 0;
            this.butImportPageDefs.Text = "Import...";
            this.toolTip1.SetToolTip(this.butImportPageDefs, "Import just the Waveform PageDefs\r\nfrom an existing site folder.");
            this.butImportPageDefs.UseVisualStyleBackColor = true;
            this.butImportPageDefs.Click += new System.EventHandler(this.butImportPageDefs_Click);
            // 
            // butImportConfig
            // 
            this.butImportConfig.Location = new System.Drawing.Point(17, 23);
            this.butImportConfig.Name = "butImportConfig";
            this.butImportConfig.Size = new System.Drawing.Size(75, 23);
            this.butImportConfig.TabIndex = 1;
            this.butImportConfig.Text = "Import...";
            this.toolTip1.SetToolTip(this.butImportConfig, "Import a U-View configuration that was\r\nexported previosly or from another site " +
        "folder.");
            this.butImportConfig.UseVisualStyleBackColor = true;
            this.butImportConfig.Click += new System.EventHandler(this.butImportConfig_Click);
            // 
            // butExportConfig
            // 
            this.butExportConfig.Location = new System.Drawing.Point(17, 52);
            this.butExportConfig.Name = "butExportConfig";
            this.butExportConfig.Size = new System.Drawing.Size(75, 23);
            this.butExportConfig.TabIndex = 2;
            this.butExportConfig.Text = "Export...";
            this.toolTip1.SetToolTip(this.butExportConfig, "Export the currently loaded \r\nU-View Configuration,");
            this.butExportConfig.UseVisualStyleBackColor = true;
            this.butExportConfig.Click += new System.EventHandler(this.butExportConfig_Click);
            // 
            // butDefaultConfig
            // 
            this.butDefaultConfig.Location = new System.Drawing.Point(17, 107);
            this.butDefaultConfig.Name = "butDefaultConfig";
            this.butDefaultConfig.Size = new System.Drawing.Size(75, 23);
            this.butDefaultConfig.TabIndex = 3;
            this.butDefaultConfig.Text = "Default";
            this.toolTip1.SetToolTip(this.butDefaultConfig, "Load an Jalrono supplied default \r\nU-View configuration.");
            this.butDefaultConfig.UseVisualStyleBackColor = true;
            this.butDefaultConfig.Click += new System.EventHandler(this.butDefaultConfig_Click);
            // 
            // grpUViewConfig
            // 
            this.grpUViewConfig.Controls.Add(this.butDefaultConfig);
            this.grpUViewConfig.Controls.Add(this.butExportConfig);
            this.grpUViewConfig.Controls.Add(this.butImportConfig);
            this.grpUViewConfig.Location = new System.Drawing.Point(12, 50);
            this.grpUViewConfig.Name = "grpUViewConfig";
            this.grpUViewConfig.Size = new System.Drawing.Size(112, 144);
            this.grpUViewConfig.TabIndex = 4;
            this.grpUViewConfig.TabStop = false;
            this.grpUViewConfig.Text = "U-View Config";
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(13, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(260, 29);
            this.labTitle.TabIndex = 18;
            this.labTitle.Text = "U-View Configuration";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseFading = false;
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(330, 251);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 19;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // grpCurrentMult
            // 
            this.grpCurrentMult.Controls.Add(this.labNote);
            this.grpCurrentMult.Controls.Add(this.edNeutCurrMult);
            this.grpCurrentMult.Controls.Add(this.labNeutCurrMult);
            this.grpCurrentMult.Controls.Add(this.edPhaseCurrMult);
            this.grpCurrentMult.Controls.Add(this.labPhaseCurrMult);
            this.grpCurrentMult.Location = new System.Drawing.Point(271, 50);
            this.grpCurrentMult.Name = "grpCurrentMult";
            this.grpCurrentMult.Size = new System.Drawing.Size(136, 144);
            this.grpCurrentMult.TabIndex = 20;
            this.grpCurrentMult.TabStop = false;
            this.grpCurrentMult.Text = "Current Multiplier";
            // 
            // labNote
            // 
            this.labNote.Location = new System.Drawing.Point(6, 83);
            this.labNote.Name = "labNote";
            this.labNote.Size = new System.Drawing.Size(128, 48);
            this.labNote.TabIndex = 4;
            this.labNote.Text = "If you change any of the \r\nmultipliers, you will need \r\nto re-load the site data.";
            // 
            // edNeutCurrMult
            // 
            this.edNeutCurrMult.Location = new System.Drawing.Point(53, 54);
            this.edNeutCurrMult.Name = "edNeutCurrMult";
            this.edNeutCurrMult.Size = new System.Drawing.Size(72, 20);
            this.edNeutCurrMult.TabIndex = 3;
            this.edNeutCurrMult.Leave += new System.EventHandler(this.edNeutCurrMult_Leave);
            // 
            // labNeutCurrMult
            // 
            this.labNeutCurrMult.AutoSize = true;
            this.labNeutCurrMult.Location = new System.Drawing.Point(8, 54);
            this.labNeutCurrMult.Name = "labNeutCurrMult";
            this.labNeutCurrMult.Size = new System.Drawing.Size(44, 13);
            this.labNeutCurrMult.TabIndex = 2;
            this.labNeutCurrMult.Text = "Neutral:";
            // 
            // edPhaseCurrMult
            // 
            this.edPhaseCurrMult.Location = new System.Drawing.Point(53, 21);
            this.edPhaseCurrMult.Name = "edPhaseCurrMult";
            this.edPhaseCurrMult.Size = new System.Drawing.Size(72, 20);
            this.edPhaseCurrMult.TabIndex = 1;
            this.edPhaseCurrMult.Leave += new System.EventHandler(this.edPhaseCurrMult_Leave);
            // 
            // labPhaseCurrMult
            // 
            this.labPhaseCurrMult.AutoSize = true;
            this.labPhaseCurrMult.Location = new System.Drawing.Point(8, 24);
            this.labPhaseCurrMult.Name = "labPhaseCurrMult";
            this.labPhaseCurrMult.Size = new System.Drawing.Size(40, 13);
            this.labPhaseCurrMult.TabIndex = 0;
            this.labPhaseCurrMult.Text = "Phase:";
            // 
            // grpTimeOffset
            // 
            this.grpTimeOffset.Controls.Add(this.label3);
            this.grpTimeOffset.Controls.Add(this.label1);
            this.grpTimeOffset.Controls.Add(this.edTimeOffset);
            this.grpTimeOffset.Controls.Add(this.label2);
            this.grpTimeOffset.Location = new System.Drawing.Point(12, 200);
            this.grpTimeOffset.Name = "grpTimeOffset";
            this.grpTimeOffset.Size = new System.Drawing.Size(175, 77);
            this.grpTimeOffset.TabIndex = 21;
            this.grpTimeOffset.TabStop = false;
            this.grpTimeOffset.Text = "Time Offset";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(126, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "secs";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(165, 33);
            this.label1.TabIndex = 4;
            this.label1.Text = "If you change this value you will\r\nneed to re-load the site data.";
            // 
            // edTimeOffset
            // 
            this.edTimeOffset.Location = new System.Drawing.Point(53, 15);
            this.edTimeOffset.Name = "edTimeOffset";
            this.edTimeOffset.Size = new System.Drawing.Size(72, 20);
            this.edTimeOffset.TabIndex = 3;
            this.edTimeOffset.Leave += new System.EventHandler(this.edTimeOffset_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Offset:";
            // 
            // ConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 286);
            this.Controls.Add(this.grpTimeOffset);
            this.Controls.Add(this.grpCurrentMult);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.labTitle);
            this.Controls.Add(this.grpUViewConfig);
            this.Controls.Add(this.grpPageDefs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UView Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConfigDialog_FormClosed);
            this.grpPageDefs.ResumeLayout(false);
            this.grpPageDefs.PerformLayout();
            this.grpUViewConfig.ResumeLayout(false);
            this.grpCurrentMult.ResumeLayout(false);
            this.grpCurrentMult.PerformLayout();
            this.grpTimeOffset.ResumeLayout(false);
            this.grpTimeOffset.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
