/*
 * Provides the form for editing a site's report script, with a grid listing each page of the
 * script and group boxes beside it holding chart-specific settings. Opening the form writes a lock
 * file named ScrptEditor.Lock into the site folder containing the Windows user name. TestLock lets
 * callers check for that file before opening the editor, and UnLock deletes it. Each of the three
 * uses the same retry-then-ask loop around a single file operation. The constructor takes the lock
 * before any control exists and creates the DataTable that FillTable later rebuilds from
 * ReportScript.pagelist. FillTable uses the chart lookup helpers to name each row and AddFNameFix
 * to adjust each displayed file name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using C1.Win.C1Chart;
using System.Diagnostics.Eventing.Reader;
using System.Security.Cryptography;

namespace SiteAnalyzer
{
    public partial class ScriptEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets up the whole form in a fixed order: lock, designer controls, control lists, chart
        /// combo box, backing table and grid, a new empty ReportScript, paths and combo boxes, then
        /// group box layout.
        /// </summary>
        public ScriptEditor()
        {
            // The lock is written before any control is built, so a TestLock call from another
            // session already sees it while this form is still being set up. If the write keeps
            // failing and the user picks Cancel, the form still opens, but without a lock file.
            Lock();
            // The flag is cleared only at the very end of the constructor, so it stays true for
            // the whole time controls are being filled in here.
            m_InitControls = true;
            InitializeComponent();   // create controls
            GetSortSettings();

            // A control's position in each list is set by the order of these Add calls, so code
            // that indexes a list relies on this order. Inserting a control in the middle shifts
            // every later index.
            m_VRMSCheckBoxes.Add(chkVRMS1);
            m_VRMSCheckBoxes.Add(chkVRMS2);
            m_VRMSCheckBoxes.Add(chkVRMS3);
            m_VRMSCheckBoxes.Add(chkVRMS4);
            m_VRMSCheckBoxes.Add(chkVRMS5);
            m_VRMSCheckBoxes.Add(chkVRMS6);
            m_VRMSCheckBoxes.Add(chkVRMS7);
            m_VRMSCheckBoxes.Add(chkVRMS8);
            m_VRMSCheckBoxes.Add(chkVRMS9);
            m_VRMSCheckBoxes.Add(chkVRMS10);
            m_VRMSCheckBoxes.Add(chkVRMS11);

            // This list gets fourteen radio buttons while the check box list above gets eleven. An
            // index that is valid in one VRMS list is therefore not always valid in the other.
            m_VRMSRadioButtons.Add(radVRMS1);
            m_VRMSRadioButtons.Add(radVRMS2);
            m_VRMSRadioButtons.Add(radVRMS3);
            m_VRMSRadioButtons.Add(radVRMS4);
            m_VRMSRadioButtons.Add(radVRMS5);
            m_VRMSRadioButtons.Add(radVRMS6);
            m_VRMSRadioButtons.Add(radVRMS7);
            m_VRMSRadioButtons.Add(radVRMS8);
            m_VRMSRadioButtons.Add(radVRMS9);
            m_VRMSRadioButtons.Add(radVRMS10);
            m_VRMSRadioButtons.Add(radVRMS11);
            m_VRMSRadioButtons.Add(radVRMS12);
            m_VRMSRadioButtons.Add(radVRMS13);
            m_VRMSRadioButtons.Add(radVRMS14);

            // The current lists are the same length, seven check boxes and seven radio buttons, so
            // here one index covers both lists.
            m_CRMSCheckBoxes.Add(chkCRMS1);
            m_CRMSCheckBoxes.Add(chkCRMS2);
            m_CRMSCheckBoxes.Add(chkCRMS3);
            m_CRMSCheckBoxes.Add(chkCRMS4);
            m_CRMSCheckBoxes.Add(chkCRMS5);
            m_CRMSCheckBoxes.Add(chkCRMS6);
            m_CRMSCheckBoxes.Add(chkCRMS7);

            m_CRMSRadioButtons.Add(radCRMS1);
            m_CRMSRadioButtons.Add(radCRMS2);
            m_CRMSRadioButtons.Add(radCRMS3);
            m_CRMSRadioButtons.Add(radCRMS4);
            m_CRMSRadioButtons.Add(radCRMS5);
            m_CRMSRadioButtons.Add(radCRMS6);
            m_CRMSRadioButtons.Add(radCRMS7);

            // Nine frequency boxes, added in numeric order, give indexes 0 to 8.
            m_ACFreqCheckBoxes.Add(chkFreq1);
            m_ACFreqCheckBoxes.Add(chkFreq2);
            m_ACFreqCheckBoxes.Add(chkFreq3);
            m_ACFreqCheckBoxes.Add(chkFreq4);
            m_ACFreqCheckBoxes.Add(chkFreq5);
            m_ACFreqCheckBoxes.Add(chkFreq6);
            m_ACFreqCheckBoxes.Add(chkFreq7);
            m_ACFreqCheckBoxes.Add(chkFreq8);
            m_ACFreqCheckBoxes.Add(chkFreq9);

            // Voltage THD boxes take indexes 0 to 5, with three line-to-ground entries first and
            // then three line-to-line entries. The three current boxes take indexes 6 to 8.
            m_THDCheckBoxes.Add(chkTHDL1G);
            m_THDCheckBoxes.Add(chkTHDL2G);
            m_THDCheckBoxes.Add(chkTHDL3G);
            m_THDCheckBoxes.Add(chkTHDL1L2);
            m_THDCheckBoxes.Add(chkTHDL2L3);
            m_THDCheckBoxes.Add(chkTHDL3L1);
            m_THDCheckBoxes.Add(chkTHDL1Curr);
            m_THDCheckBoxes.Add(chkTHDL2Curr);
            m_THDCheckBoxes.Add(chkTHDL3Curr);

            // The CBEMA boxes are not added by phase. The order is L1L2, L3L1, L1N, L1G, L2L3,
            // L2N, L2G, L3N, L3G, NG, and that is the index order of m_CBEMACheckBoxes, so index 2
            // is L1N rather than an L2 entry.
            m_CBEMACheckBoxes.Add(chkCBEMA_L1L2);
            m_CBEMACheckBoxes.Add(chkCBEMA_L3L1);
            m_CBEMACheckBoxes.Add(chkCBEMA_L1N);
            m_CBEMACheckBoxes.Add(chkCBEMA_L1G);
            m_CBEMACheckBoxes.Add(chkCBEMA_L2L3);
            m_CBEMACheckBoxes.Add(chkCBEMA_L2N);
            m_CBEMACheckBoxes.Add(chkCBEMA_L2G);
            m_CBEMACheckBoxes.Add(chkCBEMA_L3N);
            m_CBEMACheckBoxes.Add(chkCBEMA_L3G);
            m_CBEMACheckBoxes.Add(chkCBEMA_NG);



            // The chart combo box gets one entry per m_ScriptCharts element, in array order. While
            // the combo box is not sorted, an item's position equals the m_ScriptCharts index that
            // GetChartIdx returns for that chart type.
            cmbCharts.Items.Clear();
            for (int i = 0; i < m_ScriptCharts.Length; i++)
            {
                cmbCharts.Items.Add(m_ScriptCharts[i].chartname);
            }
            GetRegistryVals();
            // FillTable writes into m_ReportScriptTable without creating it, so CreateTable has to
            // run before any FillTable call.
            CreateTable();                  // Create the (backing table/datagrid)
            FormatGrid();
            InitForm();

            // The script starts out empty here, and the site's report path is copied into it a few
            // lines further down.
            m_ReportScript = new ScriptReportDefs.ReportScript();

            // The output-mode selector and its label are shown only when MainForm.m_InHouse is
            // set. In every other case cmbMode stays hidden and its text is never set here.
            labMode.Visible = MainForm.m_InHouse;
            cmbMode.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
            {
                // The combo box text mirrors m_PNGmode. AddFNameFix uses the same flag to decide
                // whether the postfix goes in front of the file name or before its extension.
                if (m_PNGmode) cmbMode.Text = "PNG";
                else cmbMode.Text = "PDF";
            }
            // The chained assignment puts the same site reports path into both the root path text
            // box and the new script object.
            m_ReportScript.reportpath = edRootPath.Text = MainForm.m_SiteInfo.m_ReportsPath;
            edWordFile.Text = MainForm.m_SiteInfo.m_WordFile;

            // The Word file path is shown but the box is disabled, so the user cannot type into it
            // directly.
            edWordFile.Enabled = false;

            DefaultStartEnd();
            FillCmbScriptFiles();

            FillCmbWaveformPagedefs();

            // arragnge control groupboxes so they are on top of each other (only visible one is on top)
            grpVolts.Location = new System.Drawing.Point(gridScript.Location.X + gridScript.Width + 12, grpVolts.Location.Y);
            // Every chart settings group box is given the same location, 12 pixels to the right of
            // the grid's right edge. They all occupy the same spot, and whichever one is visible
            // is the one the user sees. grpComment uses the same X but keeps its own Y.
            grpCurrent.Location = grpVolts.Location;
            grpFreq.Location = grpVolts.Location;
            grpTHD.Location = grpVolts.Location;
            grpPower.Location = grpVolts.Location;
            grpCBEMA.Location = grpVolts.Location;
            grpComment.Location = new System.Drawing.Point(gridScript.Location.X + gridScript.Width + 12, grpComment.Location.Y);

            // fill in gyz combobox 
            cmbGetZoom.Items.Clear();
            // The zoom combo box gets one entry per m_GetZoomList element, in array order.
            for (int i = 0; i < m_GetZoomList.Length; i++)
            {
                cmbGetZoom.Items.Add(m_GetZoomList[i]);
            }
            // show the sitePath in the title line
            Text = SitePanel.GetSitePath();
            // Clearing the flag here ends the setup phase. Invalidate(true) then asks for a
            // repaint of the form and all of its child controls.
            m_InitControls = false;
            Invalidate(true);
        }

        /// <summary>
        /// Returns true when the caller should not open the editor, which happens when the user
        /// cancels a failed read or cancels the in-use warning. Returns false when no lock file
        /// exists, or when the lock dialog closes with any result other than Cancel.
        /// </summary>
        static public bool TestLock()
        {
            // The variable called username holds the full lock file path. It is built from the
            // site path, plus a backslash if one is missing, plus ScrptEditor.Lock, so a site path
            // ending in Site1 becomes Site1\ScrptEditor.Lock.
            string username = SitePanel.GetSitePath();
            if (!username.EndsWith("\\")) username += "\\";
            username += "ScrptEditor.Lock";
            int cntr = 0;
            string outmsg;
            string txt = "";
            // With no lock file there is nothing to warn about, so the method returns without
            // reading or showing anything.
            if (!File.Exists(username)) return false;
            // The read repeats until it succeeds or the user cancels. IOExceptions, such as the
            // file being held open elsewhere, are retried every 100 ms without asking. Only after
            // the sixth failure in a row (cntr goes past 5) is the user offered Retry or Cancel.
            // Retry resets the counter and allows six more silent attempts.
            while (true)
            {
                try
                {
                    txt = File.ReadAllText(username);
                    break;
                }
                catch (IOException e)
                {
                    System.Console.WriteLine(e);
                    cntr++;
                    if (cntr > 5)
                    {
                        outmsg = "Unable to Open file: " + username + "\n\n" + e.Message;
                        DialogResult r1;
                        r1 = System.Windows.Forms.MessageBox.Show(outmsg, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                        if (r1 == System.Windows.Forms.DialogResult.Cancel) return true;
                        cntr = 0;
                    }
                    Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e);
                    outmsg = "Unable to Open file: " + username + "\n\n" + e.Message;
                    DialogResult r1;
                    r1 = System.Windows.Forms.MessageBox.Show(outmsg, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                    if (r1 == System.Windows.Forms.DialogResult.Cancel) return true;
                    continue;
                }
            }
            // txt holds the lock file's contents, which Lock writes as the Windows user name of
            // whoever opened the editor. The warning is shown whenever the file exists, even when
            // that name is the current user's own.
            outmsg = "The Report Editor is currently in use by " + txt + "\r\n\r\n" +
                     "Only one person should make changes to the report at a time.\r\n\r\n" +
                     "If no one else is editing this site, use Clear Lock to edit the report.";
            LocksDialog h = new LocksDialog();
            h.m_LockFile = username;
            h.m_Title = "Warning";
            h.m_Message = outmsg;
            h.m_ButOK = false;
            // Only Cancel stops the caller. Any other result returned by Showw lets the editor
            // open.
            if (h.Showw() == DialogResult.Cancel)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates or overwrites the lock file with the current Windows user name, using the same
        /// retry scheme as TestLock. If the user chooses Cancel, the loop ends with no lock
        /// written. Because the method returns nothing, the constructor carries on without knowing.
        /// </summary>
        static private void Lock()
        {
            string username = System.Environment.UserName;
            string fname = SitePanel.GetSitePath();
            if (!fname.EndsWith("\\")) fname += "\\";
            fname += "ScrptEditor.Lock";
            string outmsg;
            int cntr = 0;
            while (true)
            {
                try
                {
                    // WriteAllText replaces any existing content, so a lock left by another user
                    // is overwritten with this user's name.
                    File.WriteAllText(fname, username);
                    break;
                }
                catch (IOException e)
                {
                    System.Console.WriteLine(e);
                    cntr++;
                    // After six failed writes in a row the user is asked. Retry sets cntr back to
                    // 0, so the next prompt comes only after six more failures.
                    if (cntr > 5)
                    {
                        outmsg = "Unable to Open file: " + fname + "\n\n" + e.Message;
                        DialogResult r1;
                        r1 = System.Windows.Forms.MessageBox.Show(outmsg, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                        if (r1 == System.Windows.Forms.DialogResult.Cancel) break;
                        cntr = 0;
                    }
                    Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e);
                    outmsg = "Unable to Open file: " + fname + "\n\n" + e.Message;
                    DialogResult r1;
                    r1 = System.Windows.Forms.MessageBox.Show(outmsg, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                    if (r1 == System.Windows.Forms.DialogResult.Cancel) break;
                    continue;
                }
            }
        }

        /// <summary>
        /// Deletes the lock file using the same retry scheme as Lock. File.Delete does not throw
        /// when the file is already gone, so calling UnLock when no lock exists still ends the loop
        /// on the first pass. If the user cancels after failures, the file stays and later TestLock
        /// calls will still report the editor as in use.
        /// </summary>
        private static void UnLock()
        {
            string username = System.Environment.UserName;
            string fname = SitePanel.GetSitePath();
            if (!fname.EndsWith("\\")) fname += "\\";
            fname += "ScrptEditor.Lock";
            string outmsg;
            int cntr = 0;
            while (true)
            {
                try
                {
                    File.Delete(fname);
                    break;
                }
                catch (IOException e)
                {
                    System.Console.WriteLine(e);
                    cntr++;
                    if (cntr > 5)
                    {
                        outmsg = "Unable to Open file: " + fname + "\n\n" + e.Message;
                        DialogResult r1;
                        r1 = System.Windows.Forms.MessageBox.Show(outmsg, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                        if (r1 == System.Windows.Forms.DialogResult.Cancel) break;
                        cntr = 0;
                    }
                    Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    // Non-IO failures are not counted and prompt the user straight away. Only
                    // Cancel ends the loop.
                    System.Console.WriteLine(e);
                    outmsg = "Unable to Open file: " + fname + "\n\n" + e.Message;
                    DialogResult r1;
                    r1 = System.Windows.Forms.MessageBox.Show(outmsg, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                    if (r1 == System.Windows.Forms.DialogResult.Cancel) break;
                    continue;
                }
            }
        }
        // ================================== Form definition =================================
        #region Form Definition 


        const string SCRIPT_SORT_COL = "ScriptSortCol";
        const string SCRIPT_SORT_ORDER = "ScriptSortOrder";
        const string SCRIPT_PATH = "ScriptPath";
        const string REG_PNG_MODE = "PNGMode";

        /// <summary>
        /// Because it is static, m_Idx is shared by every ScriptEditor instance and is not reset
        /// when a new form is created.
        /// </summary>
        private static int m_Idx = 0;

        bool            m_DisableUpdate = false;
        bool            m_InitControls;

        /// <summary>
        /// Starts true for every new form instance.
        /// </summary>
        private bool m_GridInit = true;                                         // Set to true by initalization, to false by Populating Dialog

        bool m_CmbScriptsInit = true;
        /// <summary>
        /// Starts at -1, which is not a valid grid row index.
        /// </summary>
        private int m_RightMouseRow = -1;
        /// <summary>
        /// Starts empty. The constructor shown here never assigns it.
        /// </summary>
        private string m_ScriptPath = "";
        /// <summary>
        /// Each list is filled once in the constructor, in a fixed order that defines its indexes.
        /// </summary>
        List<CheckBox>  m_VRMSCheckBoxes = new List<CheckBox>();               // make it easier to deal with, 
        List<RadioButton> m_VRMSRadioButtons = new List<RadioButton>();         // and easier to add new ones
        List<CheckBox>  m_CRMSCheckBoxes = new List<CheckBox>();               // make it easier to deal with, 
        List<RadioButton> m_CRMSRadioButtons = new List<RadioButton>();         // and easier to add new ones
        List<CheckBox>  m_ACFreqCheckBoxes = new List<CheckBox>();             // make it easier to deal with, 
        List<CheckBox>  m_THDCheckBoxes = new List<CheckBox>();                // make it easier to deal with, 
        List<CheckBox>  m_CBEMACheckBoxes = new List<CheckBox>();               // make it easier to deal with, 

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpVolts;
        private System.Windows.Forms.RadioButton radVRMS12;
        private System.Windows.Forms.CheckBox chkVRMS11;
        private System.Windows.Forms.RadioButton radVRMS11;
        private System.Windows.Forms.CheckBox chkVRMSMulti;
        private System.Windows.Forms.CheckBox chkVRMS10;
        private System.Windows.Forms.CheckBox chkVRMS9;
        private System.Windows.Forms.CheckBox chkVRMS7;
        private System.Windows.Forms.CheckBox chkVRMS4;
        private System.Windows.Forms.CheckBox chkVRMS8;
        private System.Windows.Forms.CheckBox chkVRMS6;
        private System.Windows.Forms.CheckBox chkVRMS3;
        private System.Windows.Forms.CheckBox chkVRMS5;
        private System.Windows.Forms.CheckBox chkVRMS2;
        private System.Windows.Forms.CheckBox chkVRMS1;
        private System.Windows.Forms.Label labAvgRMS;
        private System.Windows.Forms.CheckBox chkVRMSAvg;
        private System.Windows.Forms.Label labMaxRMS;
        private System.Windows.Forms.CheckBox chkVRMSMax;
        private System.Windows.Forms.Label labMinRMS;
        private System.Windows.Forms.CheckBox chkVRMSMin;
        private System.Windows.Forms.RadioButton radVRMS10;
        private System.Windows.Forms.RadioButton radVRMS9;
        private System.Windows.Forms.RadioButton radVRMS8;
        private System.Windows.Forms.RadioButton radVRMS7;
        private System.Windows.Forms.RadioButton radVRMS6;
        private System.Windows.Forms.RadioButton radVRMS5;
        private System.Windows.Forms.RadioButton radVRMS4;
        private System.Windows.Forms.RadioButton radVRMS3;
        private System.Windows.Forms.RadioButton radVRMS2;
        private System.Windows.Forms.RadioButton radVRMS1;
        private System.Windows.Forms.GroupBox grpComment;
        private System.Windows.Forms.CheckBox chkEnableComment;
        private System.Windows.Forms.Button butSelectComment;
        private System.Windows.Forms.TextBox edComment;
        private System.Windows.Forms.RadioButton radPortrait;
        private System.Windows.Forms.RadioButton radLandscape;
        private System.Windows.Forms.GroupBox grpScriptSetup;
        private System.Windows.Forms.GroupBox grpHeader;
        private System.Windows.Forms.TextBox edSiteCo;
        private System.Windows.Forms.Label labSiteCo;
        private System.Windows.Forms.TextBox edClientCo;
        private System.Windows.Forms.Label labClientCo;
        private System.Windows.Forms.TextBox edSite;
        private System.Windows.Forms.Label labSite;
        private System.Windows.Forms.GroupBox grpZoomSettings;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;
        private System.Windows.Forms.Button butBrowse;
        private System.Windows.Forms.TextBox edRootPath;
        private System.Windows.Forms.TextBox edFName;
        private System.Windows.Forms.Label labFName;
        private System.Windows.Forms.Button butRun;
        private C1.Win.C1FlexGrid.C1FlexGrid gridScript;
        private System.Windows.Forms.GroupBox grpCurrent;
        private System.Windows.Forms.CheckBox chkCRMS6;
        private System.Windows.Forms.RadioButton radCRMS7;
        private System.Windows.Forms.CheckBox chkCRMS7;
        private System.Windows.Forms.CheckBox chkCRMS4;
        private System.Windows.Forms.CheckBox chkCRMS5;
        private System.Windows.Forms.CheckBox chkCRMS2;
        private System.Windows.Forms.CheckBox chkCRMS3;
        private System.Windows.Forms.CheckBox chkCRMS1;
        private System.Windows.Forms.CheckBox chkCRMSMulti;
        private System.Windows.Forms.RadioButton radCRMS6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkCRMSAvg;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkCRMSMax;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkCRMSMin;
        private System.Windows.Forms.RadioButton radCRMS5;
        private System.Windows.Forms.RadioButton radCRMS4;
        private System.Windows.Forms.RadioButton radCRMS3;
        private System.Windows.Forms.RadioButton radCRMS2;
        private System.Windows.Forms.RadioButton radCRMS1;
        private System.Windows.Forms.GroupBox grpYAxis;
        private System.Windows.Forms.TextBox edVRMSYMax;
        private System.Windows.Forms.TextBox edVRMSYMin;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkVRMSYAuto;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox edCRMSYMax;
        private System.Windows.Forms.TextBox edCRMSYMin;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkCRMSYAuto;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox edFreqYMax;
        private System.Windows.Forms.TextBox edFreqYMin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox chkFreqYAuto;
        private System.Windows.Forms.GroupBox grpFreq;
        private System.Windows.Forms.CheckBox chkFreq9;
        private System.Windows.Forms.CheckBox chkFreq8;
        private System.Windows.Forms.CheckBox chkFreq7;
        private System.Windows.Forms.CheckBox chkFreq6;
        private System.Windows.Forms.CheckBox chkFreq5;
        private System.Windows.Forms.CheckBox chkFreq4;
        private System.Windows.Forms.CheckBox chkFreq3;
        private System.Windows.Forms.CheckBox chkFreq2;
        private System.Windows.Forms.CheckBox chkFreq1;
        private System.Windows.Forms.Label labFreqAvg;
        private System.Windows.Forms.Label labFreqMax;
        private System.Windows.Forms.Label labFreqMin;
        private System.Windows.Forms.Label labL3;
        private System.Windows.Forms.Label labL2;
        private System.Windows.Forms.Label labL1;
        private System.Windows.Forms.ComboBox cmbCharts;
        private System.Windows.Forms.Button butRemove;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.ComboBox cmbGetZoom;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox grpTHD;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox chkTHDL2L3;
        private System.Windows.Forms.CheckBox chkTHDL3L1;
        private System.Windows.Forms.CheckBox chkTHDL1L2;
        private System.Windows.Forms.CheckBox chkTHDL2G;
        private System.Windows.Forms.CheckBox chkTHDL3G;
        private System.Windows.Forms.CheckBox chkTHDL1G;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chkTHDL2Curr;
        private System.Windows.Forms.CheckBox chkTHDL3Curr;
        private System.Windows.Forms.CheckBox chkTHDL1Curr;
        private System.Windows.Forms.CheckBox chkTHDMax;
        private System.Windows.Forms.CheckBox chkTHDTotal;
        private System.Windows.Forms.CheckBox chkTHDEven;
        private System.Windows.Forms.CheckBox chkTHDOdd;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox edTHDCurrYMax;
        private System.Windows.Forms.TextBox edTHDCurrYMin;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.CheckBox chkTHDCurrYAuto;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox edTHDVoltYMax;
        private System.Windows.Forms.TextBox edTHDVoltYMin;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox chkTHDVoltYAuto;
        private System.Windows.Forms.Button butRMS;
        private System.Windows.Forms.GroupBox grpScriptFiles;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox edPowerY1Max;
        private System.Windows.Forms.TextBox edPowerY1Min;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox chkPowerY1Auto;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox edPowerY2Max;
        private System.Windows.Forms.TextBox edPowerY2Min;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox chkPowerY2Auto;
        private System.Windows.Forms.GroupBox grpPower;
        private System.Windows.Forms.TextBox edPowerDemandInt;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox edPowerKWHRate;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cmbPowerChart;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.RadioButton radVRMS13;
        private System.Windows.Forms.RadioButton radVRMS14;
        private System.Windows.Forms.ComboBox cmbScriptFiles;
        private System.Windows.Forms.Button butExplore;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Button butWaveformTree;
        private System.Windows.Forms.GroupBox grpWaveforms;
        private System.Windows.Forms.Label labWaveformFilename;
        private System.Windows.Forms.TextBox txtWaveformFname;
        private System.Windows.Forms.ComboBox cmbPageDefs;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.TextBox edLogPostFix;
        private System.Windows.Forms.Label labPostFix;
        private System.Windows.Forms.Button butSetupYAxis;
        private System.Windows.Forms.TextBox edVertSize;
        private System.Windows.Forms.TextBox edHorizSize;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Button butGetImageSize;
        private System.Windows.Forms.Button butScriptSaveAs;
        private System.Windows.Forms.GroupBox grpReportsPath;
        private System.Windows.Forms.GroupBox grpWordFile;
        private System.Windows.Forms.TextBox edWordFile;
        private System.Windows.Forms.Button butBrowseWordFile;
        private System.Windows.Forms.Button butOpenWordFile;
        private System.Windows.Forms.Button butWordImages;
        private System.Windows.Forms.Label labMode;
        private System.Windows.Forms.ComboBox cmbMode;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.GroupBox grpCBEMA;
        private System.Windows.Forms.CheckBox chkCBEMA_L3N;
        private System.Windows.Forms.CheckBox chkCBEMA_L2N;
        private System.Windows.Forms.CheckBox chkCBEMA_L1N;
        private System.Windows.Forms.CheckBox chkCBEMA_L3L1;
        private System.Windows.Forms.CheckBox chkCBEMA_L2L3;
        private System.Windows.Forms.CheckBox chkCBEMA_L1L2;
        private System.Windows.Forms.GroupBox grpCBEMAZoom;
        private System.Windows.Forms.TextBox txtCBEMAPercMax;
        private System.Windows.Forms.TextBox txtCBEMAPercMin;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.CheckBox chkCBEMAZoomFull;
        private System.Windows.Forms.CheckBox chkCBEMA_L3G;
        private System.Windows.Forms.CheckBox chkCBEMA_L2G;
        private System.Windows.Forms.CheckBox chkCBEMA_L1G;
        private System.Windows.Forms.CheckBox chkCBEMA_FilterSubCycle;
        private System.Windows.Forms.CheckBox chkCBEMA_ColorCoded;
        private System.Windows.Forms.CheckBox chkCBEMA_NG;
        private System.Windows.Forms.TextBox txtCBEMADurMax;
        private System.Windows.Forms.TextBox txtCBEMADurMin;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Button butCBEMAGetZoom;
        private System.Windows.Forms.ComboBox cmbCBEMAChartType;
        private System.Windows.Forms.Button butSetAllRepPath;
        private System.Windows.Forms.CheckBox cmbLinkPages;
        private System.Windows.Forms.Button butSetAllYFreq;
        private System.Windows.Forms.Button butSetAllYCurrent;
        private System.Windows.Forms.Button butSetAllYVolts;
        private System.Windows.Forms.Button butRunAll;
        private System.Windows.Forms.Button butImport;
        private System.Windows.Forms.Button butSetAllYTHD;
        private System.Windows.Forms.Button butSetAllCBEMA;

        #endregion


        // ============================ Scriptlist Table/Grid =====================================
        #region Scriptlist Table/Grid

        // Create Report Script table -- 1:1 with ReportScript.pagelist entries
        private void CreateTable()
        {
            // Column order matters, because FillTable writes each row by position, 0 through 4.
            // Inserting or reordering a column here would put chart names, file names and flags
            // into the wrong columns.
            m_ReportScriptTable = new System.Data.DataTable("ReportScriptTable");
            m_ReportScriptTable.Columns.Add("ChartType", typeof(string));
            m_ReportScriptTable.Columns.Add("FName", typeof(string));
            // Typed as bool, so FillTable can store a page's enabled flag here directly.
            m_ReportScriptTable.Columns.Add("Enable", typeof(bool));
            m_ReportScriptTable.Columns.Add("PdfFile", typeof(bool));
            // Idx stores each row's position in pagelist, so a row can still be traced back to its
            // page even when the grid shows the rows in a different order.
            m_ReportScriptTable.Columns.Add("Idx", typeof(int));
        }


        // Helper functions to find information about the chart type based on type
        private int GetChartIdx(Type t)
        {
            for (int i = 0; i < m_ScriptCharts.Length; i++)
            {
                if (t == m_ScriptCharts[i].t) return i;
            }
            return -1;
        }

        /// <summary>
        /// An unlisted type gets an empty string rather than -1 or an exception, so FillTable shows
        /// a blank ChartType for such a page.
        /// </summary>
        private string GetChartName(Type t)
        {
            int i = GetChartIdx(t);
            if (i >= 0) return m_ScriptCharts[i].chartname;
            return "";
        }

        /// <summary>
        /// An unlisted type gets COMMENT_TABLE_ID.NONE, the same fallback GetChartName gives with
        /// an empty name.
        /// </summary>
        private SelectComment.COMMENT_TABLE_ID GetCommentTableID(Type t)
        {
            int i = GetChartIdx(t);
            if (i >= 0) return m_ScriptCharts[i].commentid;
            return SelectComment.COMMENT_TABLE_ID.NONE;
        }

        /// <summary>
        /// Adds the SE logs postfix to a file name for display. With an empty postfix, the name
        /// comes back unchanged.
        /// </summary>
        private string AddFNameFix(string fname)
        {
            string sePostfix = MainForm.GetSELogsPostfix();
            if (sePostfix != "")
            {
                // Both the name and the pattern are lower case, so ".PDF" matches too, and the
                // first match is the one used. Because the check is i <= 0, a name that begins
                // with ".pdf" is treated like one with no ".pdf" at all, and the ".png" search
                // runs instead.
                int i = fname.ToLower().IndexOf(".pdf");
                if (i <= 0) i = fname.ToLower().IndexOf(".png");
                // If neither extension was found past the first character, i is 0 or -1 and the
                // name is returned as it was.
                if (i > 0)
                {
                    string f1 = fname;
                    // For example, with "Volts.pdf" and postfix "_A", PNG mode gives
                    // "_AVolts.pdf". In the other mode the postfix goes just before the extension,
                    // giving "Volts_A.pdf".
                    if (m_PNGmode) fname = sePostfix + f1;
                    else fname = f1.Substring(0, i) + sePostfix + f1.Substring(i);
                }
            }
            return fname;
        }

        // This maintains the ReportScriptTable, based on entries in ReportScript.pagelist
        private void FillTable()
        {
            // The rows are cleared first, so the table is rebuilt from scratch and calling
            // FillTable again does not duplicate rows.
            m_ReportScriptTable.Rows.Clear();

            // One row is added per pagelist entry, in pagelist order. An empty pagelist leaves the
            // table empty.
            for (int i = 0; i < m_ReportScript.pagelist.Count; i++)
            {
                System.Data.DataRow r = m_ReportScriptTable.NewRow();
                // The chart name comes from the page's runtime type, so a page whose type is not
                // in m_ScriptCharts gets an empty chart name.
                r[0] = GetChartName(m_ReportScript.pagelist[i].GetType());
                string f = m_ReportScript.pagelist[i].fname;
                // The postfix only changes the local copy shown in the grid. The fname stored in
                // the pagelist entry is not changed.
                f = AddFNameFix(f);

                r[1] = f;
                r[2] = m_ReportScript.pagelist[i].enabled;
                // PdfFile is set to false for every row here. UpdatePDFStat runs only once, after
                // all rows have been added.
                r[3] = false;
                // Stores the pagelist index, which is the value the Idx column keeps for mapping a
                // row back to its page.
                r[4] = i;
                m_ReportScriptTable.Rows.Add(r);
            }
            UpdatePDFStat();
        }
        #endregion

  
    }
}
