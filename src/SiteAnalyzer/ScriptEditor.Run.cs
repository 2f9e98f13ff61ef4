/*
 * Runs report scripts and handles the script editor's controls. RunCurrentScript checks every page
 * filename in m_ReportScript and makes sure the reports folder exists before it writes any output.
 * It then sends each enabled page to ScriptPrint for .pdf or ScriptGenImage for .png, and the run
 * and run-all buttons call it. Most other handlers copy values from controls into the loaded
 * script (m_ReportScript at index m_Idx) or into MainForm.m_SiteInfo, which is written back with
 * WriteSiteInfo. Selecting a different entry in cmbScriptFiles saves the current script, then
 * loads the new one and refills the form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using System.Runtime.InteropServices;

namespace SiteAnalyzer {
    public partial class ScriptEditor:Form {

        /// <summary>
        /// Returns 0 or the last page generator's result on success, and a negative code on
        /// failure: -1 blank reports path, -2 blank name, -3 bad character, -4 duplicate enabled
        /// name, -5 wrong extension, -6 folder creation refused. Every page is validated before any
        /// folder is created or any file is generated, so one bad name stops the run before
        /// anything is written.
        /// </summary>
        private int RunCurrentScript()
        {
            string reportpath = MainForm.GetReportsPath();

            if (reportpath == "")
            {
                MessageBox.Show("The Reports path is blank.\n\nPlease set the path and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            for (int i = 0; i < m_ReportScript.pagelist.Count; i++)
            {
                // Trims the stored filename in place, so the script itself keeps the trimmed name
                // and the checks below see it.
                m_ReportScript.pagelist[i].fname = m_ReportScript.pagelist[i].fname.Trim();

                if (m_ReportScript.pagelist[i].fname == "")
                {
                    MessageBox.Show("Invalid report filename.\n\n" + m_ReportScript.pagelist[i].fname + "\n\nFilename must be non-blank.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -2;
                }

                //avoid invalid chars in filename
                char[] badchars = {'\\', '/', ':', '*', '?', '\"', '<', '>', '|',};

                if (m_ReportScript.pagelist[i].fname.IndexOfAny(badchars) >= 0)
                {
                    MessageBox.Show("Invalid Site filename.\n\n" + m_ReportScript.pagelist[i].fname + "\n\nCannot include \\ / : * ? \" < > | characters.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -3;
                }

                //check if name used already
                for (int j = 0; j < m_ReportScript.pagelist.Count; j++)
                {
                    // Compares each pair in both orders. A name is only rejected when both copies
                    // are enabled, so a disabled page may share a name with an enabled one.
                    if (i != j)
                    {
                        if (m_ReportScript.pagelist[i].fname == m_ReportScript.pagelist[j].fname)
                        {
                            if (m_ReportScript.pagelist[i].enabled && m_ReportScript.pagelist[j].enabled)
                            {
                                MessageBox.Show("The following enabled filename is duplicated in the script.\n\n" + m_ReportScript.pagelist[i].fname + "\n\nPlease rename or disable the pages with the filename and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return -4;
                            }
                        }
                    }
                }

                //verify the filename has an extension
                if (!m_ReportScript.pagelist[i].fname.ToLower().EndsWith(".pdf") && !m_ReportScript.pagelist[i].fname.ToLower().EndsWith(".png"))
                {
                    MessageBox.Show("Filename Invalid: " + m_ReportScript.pagelist[i].fname + "\n\nFilename must end with .pdf to signify a PDF file or\n.png to signify an image file.", "Invalid Filename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -5;
                }
            }

            //check if path exists
            if (Directory.Exists(reportpath) == false)
            {
                if (MessageBox.Show("The reports path " + reportpath + " doesn't exist. Create?", 
                    "Create reports path?", 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return -6;
                }
                Directory.CreateDirectory(reportpath);
            }

            // Stores the checked path in the script and in MainForm before generating, so the page
            // generators see the same folder.
            m_ReportScript.reportpath = reportpath;
            MainForm.SetReportsPath(reportpath);
            int ret = 0;
            // Disabled pages leave ret unchanged. The loop stops at the first negative result, and
            // pages after it are not generated.
            for (int i = 0; i < m_ReportScript.pagelist.Count; i++)
            {
                if (m_ReportScript.pagelist[i].enabled)
                {
                    if (m_ReportScript.pagelist[i].fname.ToLower().EndsWith(".pdf"))         //is it a pdf or an image file
                    {
                        ret = ScriptPrint(i);   //pdf to  be created
                    }
                    else if (m_ReportScript.pagelist[i].fname.ToLower().EndsWith(".png"))
                    {
                        ret = ScriptGenImage(i);        //png image to be created
                    }
                }
                if (ret < 0)
                {
                    break;
                }
            }

            return ret;
        }      
      
        private void butRun_Click(object sender, EventArgs e)
        {
            // Saves the edited script to its file first, so the file on disk matches what is about
            // to run. RunCurrentScript reports its own errors in dialogs.
            SaveSiteScript(MainForm.m_ReportScript);
            RunCurrentScript();
            UpdatePDFStat();
            MessageBox.Show("Run Script Complete.", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Runs every script listed in the dropdown in order and stops at the first one that
        /// returns a negative code.
        /// </summary>
        private void butRunAll_Click(object sender, EventArgs e)
        {
            SaveSiteScript(MainForm.m_ReportScript);
            int idx = cmbScriptFiles.SelectedIndex;          //get currently selected Script# into Script Dropdown
            bool hasErrors = false;
            for (int i = 0; i < cmbScriptFiles.Items.Count; i++)
            {
                // Changing SelectedIndex fires cmbScriptFiles_SelectedIndexChanged, which saves
                // the current script and loads script i into m_ReportScript. That is how
                // RunCurrentScript below gets each script in turn.
                cmbScriptFiles.SelectedIndex = i;       //step thru all scripts in dropdown
                Console.WriteLine(m_ReportScript.pagelist.Count);
                if (RunCurrentScript() < 0)
                {
                    hasErrors = true;
                    break;
                }
            }

            // After an error the failing script stays selected, so it can be corrected straight
            // away. On success the starting script is selected again.
            if (hasErrors == false)
            {   //make sure we reselect the script we started with
                cmbScriptFiles.SelectedIndex = idx;
            }
            UpdatePDFStat();

            if (hasErrors == true)
            {
                MessageBox.Show("One of the scripts reported an error. Please correct the issue and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("Run All Scripts Complete.", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        
        private void chkEnableComment_CheckedChanged(object sender, EventArgs e)
        {
            // While m_DisableUpdate is set, control changes are not copied into the current page.
            if (m_DisableUpdate) return;
            m_ReportScript.pagelist[m_Idx].displaycomment = chkEnableComment.Checked;
        }

        private void radLandscape_Click(object sender, EventArgs e)
        {
            if (m_DisableUpdate) return;
            // pageorient 0 means landscape here; the portrait handler below sets 1.
            m_ReportScript.pagelist[m_Idx].pageorient = 0;
        }

        private void radPortrait_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate) return;
            m_ReportScript.pagelist[m_Idx].pageorient = 1;
        }

        /// <summary>
        /// The dropdown index picks which chart form supplies its current zoom range: 0 RMS volts,
        /// 1 RMS current, 2 peripherals, 3 harmonic logs, 4 THD, 5 power, 6 frequency, 7 and 8
        /// symmetrical components, 9 phase angle.
        /// </summary>
        private void cmbGetZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idx = cmbGetZoom.SelectedIndex;
            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MaxValue;
            //use the currently displayed window to get the zoom start/end
            switch(idx)
            {
                case 0:
                    MainForm.Get().RMSVoltsForm.GetZoomStartEnd(ref start, ref end);
                    break;
                case 1:
                    MainForm.Get().RMSCurrForm.GetZoomStartEnd(ref start, ref end);
                    break;
                case 2:
                    MainForm.Get().PeriphsForm.GetZoomStartEnd(ref start, ref end);
                    break;
                case 3:
                    MainForm.Get().HarmonicLogsForm.GetZoomStartEnd(ref start, ref end);
                    break;
                case 4:
                    MainForm.Get().THDForm.GetZoomStartEnd(ref start, ref end);
                    break;
                case 5:
                    MainForm.Get().NewPowerForm.GetZoomStartEnd(ref start, ref end);
                    break;
                case 6:
                    MainForm.Get().FreqForm.GetZoomStartEnd(ref start, ref end);
                    break;
                case 7:
                    MainForm.Get().SymmCompForm.GetZoomStartEnd(ref start, ref end);                
                    break;
                case 8:
                    MainForm.Get().SymmCompMagAngleForm.GetZoomStartEnd(ref start, ref end);
                    break;
                case 9:
                    MainForm.Get().PhaseAngleForm.GetZoomStartEnd(ref start, ref end);
                    break;
                default:
                    Console.WriteLine("OOPS - Did we miss one?");
                    break;
            }
            // start still equal to MinValue means no form filled in a range, so the script dates
            // are left unchanged.
            if (start != DateTime.MinValue)
            {
                m_ReportScript.startdate = start;
                m_ReportScript.enddate = end;
                FillScriptConfig();
            }
            // Clears the selection so the same entry can be picked again. This fires the handler
            // once more with index -1, which lands in the default case and changes nothing.
            cmbGetZoom.SelectedIndex = -1;
        }

        private void grpTHD_Enter(object sender, EventArgs e)
        {

        }

        private void edComment_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count) return;
            
            if (m_Idx < m_ReportScript.pagelist.Count)
            {
                m_ReportScript.pagelist[m_Idx].comment = edComment.Text;
            }
        }

        private void edSite_Leave(object sender, EventArgs e)
        {            
            // The chained assignment sets the window caption and the site name to the same trimmed
            // text.
            this.Text = MainForm.m_SiteInfo.m_Site = edSite.Text.Trim();
            MainForm.m_SiteInfo.WriteSiteInfo();
        }

        private void edClientCo_Leave(object sender, EventArgs e)
        {
            MainForm.m_SiteInfo.m_ClientCompanyName = edClientCo.Text;
            MainForm.m_SiteInfo.WriteSiteInfo();
        }

        private void edSiteCo_Leave(object sender, EventArgs e)
        {
            MainForm.m_SiteInfo.m_SiteCompanyName = edSiteCo.Text;
            MainForm.m_SiteInfo.WriteSiteInfo();
        }

        /// <summary>
        /// Saves editor settings and, if a script name is set, the current script. It then clears
        /// the flag that marks the editor as open and calls UnLock.
        /// </summary>
        private void ScriptEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveRegistryVals();
            RefreshSort();
            SaveSortSettings();
            if (MainForm.m_ReportScript != "")
            {
                SaveSiteScript(MainForm.m_ReportScript);
            }
            MainForm.m_ScriptEditorOpen = false;
            UnLock();
        }
        /// <summary>
        /// Returns the folder itself, or its nearest existing parent, always with a trailing
        /// backslash. Example: for C:\a\b where only C:\a exists, "C:\a\b\" is tested at "C:\a\b",
        /// cut to "C:\a\", and returned. If no prefix exists, the result can shrink to an empty
        /// string.
        /// </summary>
        public static string FindPath(string path)
        {
            string fpath = path;
            if (!fpath.EndsWith("\\"))
            {
                fpath += "\\";
            }
            int idx = fpath.LastIndexOf("\\");
            if (idx >= 0)
            {
                while (idx > 0 && Directory.Exists(fpath.Substring(0, idx)) == false)
                {
                    // Finds the backslash before the one at idx. Taking the substring to idx - 1
                    // keeps that earlier separator in range for LastIndexOf.
                    idx = fpath.Substring(0, idx - 1).LastIndexOf("\\");
                    fpath = fpath.Substring(0, idx + 1);
                }
            }
            return fpath;
        }

        private void butBrowse_Click(object sender, EventArgs e)
        {
            string defrpath = edRootPath.Text;
            FolderSelect.FolderSelectDialog fsd = new FolderSelect.FolderSelectDialog();

            //If the reports path exists, start there, else go to its nearest existing parent
            string initpath = FindPath(defrpath);

            fsd.InitialDirectory = initpath;
            // When a folder is chosen, it becomes the reports path in the text box, in MainForm
            // and in the loaded script together.
            if (fsd.ShowDialog(Handle))
            {
                string fpath = fsd.FileName;
                edRootPath.Text = fpath;
                MainForm.SetReportsPath(fpath);
                m_ReportScript.reportpath = fpath;
                UpdatePDFStat();
            }
        }

        /// <summary>
        /// Each time the window gets focus, the site fields and waveform settings are reloaded from
        /// shared state, because other windows may have changed them.
        /// </summary>
        private void ScriptEditor_Activated(object sender, EventArgs e)
        {
            edSite.Text = MainForm.m_SiteInfo.m_Site;
            edClientCo.Text = MainForm.m_SiteInfo.m_ClientCompanyName;
            edSiteCo.Text = MainForm.m_SiteInfo.m_SiteCompanyName;
            edLogPostFix.Text = MainForm.GetSELogsPostfix();

            FillCmbWaveformPagedefs();
            string pagedef = MainForm.GetSEWaveformPageDef();
            if (pagedef != "")
            {
                // A saved page definition is only selected if it is still in the refreshed list.
                if (cmbPageDefs.Items.Contains(pagedef))
                {
                    cmbPageDefs.SelectedItem = pagedef;
                }
            }

            txtWaveformFname.Text = MainForm.GetSEWaveformPostfix();
            UpdatePDFStat();
        }

        /// <summary>
        /// Writes the site fields back when focus leaves the form, so typed text is kept even
        /// without a Leave event on the text box.
        /// </summary>
        private void ScriptEditor_Deactivate(object sender, EventArgs e)
        {            
            MainForm.m_SiteInfo.m_Site = edSite.Text;       //save typed in changes as you move away
            MainForm.m_SiteInfo.m_ClientCompanyName = edClientCo.Text;
            MainForm.m_SiteInfo.m_SiteCompanyName = edSiteCo.Text;
            MainForm.m_SiteInfo.WriteSiteInfo();
        }

        private void butSelectComment_Click(object sender, EventArgs e)
        {
            SelectComment comwin = new SelectComment();
            // The comment table is chosen by the runtime type of the current page.
            // NUM_COMMENT_TABLES means that page type has no table, and then nothing happens.
            SelectComment.COMMENT_TABLE_ID id = GetCommentTableID(m_ReportScript.pagelist[m_Idx].GetType());

            if (id != SelectComment.COMMENT_TABLE_ID.NUM_COMMENT_TABLES)
            {
                comwin.SetCommentTable(id);
                comwin.ShowDialog();
                if (comwin.m_Canceled) return;


                edComment.Text = comwin.m_Comment;
                m_ReportScript.pagelist[m_Idx].comment = edComment.Text;
            }
        }

        private void cmbLinkPages_CheckedChanged(object sender, EventArgs e)
        {
            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        private void butImport_Click(object sender, EventArgs e)
        {
            // Copies the chosen .RxScript files into the site folder. If a file is already there,
            // the user is asked before it is overwritten.
            if(MessageBox.Show("Import will copy selected script file(s) into the current site folder. Use the Ctrl or Shift keys to select multiple files. Any duplicate files in your site folder will prompt to overwrite.", "Warning",
            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) return;

  
            OpenFileDialog myDialog = new OpenFileDialog();
            myDialog.InitialDirectory = m_ScriptPath;
            myDialog.Filter = "Rx Script|*.RxScript";
            myDialog.CheckFileExists = true;
            myDialog.Multiselect=true;  //enable select multiple files
            if (myDialog.ShowDialog(this) != DialogResult.OK) return;

            string destpath = SitePanel.GetSitePath();
            string sourcepath = Path.GetDirectoryName(myDialog.FileName);
            // Copying from the site folder into itself is refused. The check is a plain string
            // comparison of the two directory paths.
            if (destpath == sourcepath)
            {
                MessageBox.Show("The Source Path is your current Site Folder. Select a different folder to copy scripts from.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Remembers the source folder so the next import dialog opens there.
            m_ScriptPath = sourcepath;
            int count = 0;
            for (int j = 0; j < myDialog.FileNames.Length;j++ )                          //multiple script files possible
            {
                string fpath = destpath;
                if (!fpath.EndsWith("\\"))
                {
                    fpath += "\\";
                }
                fpath += Path.GetFileName(myDialog.FileNames[j]);

                //duplicate filename warning and decision will prompt to overwrite
                bool okToCopy = true;
                if (File.Exists(fpath))
                {
                    if (MessageBox.Show("The file already exists. Overwrite?", "File Exists",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) okToCopy = false;
                }
                int loopnum = 0;

                //retry the copy on errors until it succeeds or the user cancels
                while (true)
                {
                    try
                    {
                        if (okToCopy == true)                     //asks before overwrite duplicates
                        {
                            File.Copy(myDialog.FileNames[j], fpath, true);
                            // count only rises on a copy that succeeded, so it is the number of
                            // files actually written.
                            count = count + 1;
                        }
                    }
                    catch (IOException e2)
                    {
                        Console.WriteLine(e2);
                        loopnum++;
                        if (loopnum >= 5)
                        {
                            loopnum = 0;
                            DialogResult dr = MessageBox.Show("File Copy Error - " + e2.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                            if (dr != DialogResult.Retry)
                            {
                                break;
                            }
                        }
                        Thread.Sleep(100);
                        continue;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DialogResult dr = MessageBox.Show("File Copy Error - " + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                        if (dr != DialogResult.Retry)
                        {
                            break;
                        }
                        continue;
                    }
                    break;
                }
            }


            // Refilling the dropdown loses the selection, so the entry that was shown before is
            // selected again by its text.
            string entry = cmbScriptFiles.Text;
            FillCmbScriptFiles();
            cmbScriptFiles.SelectedItem = entry;
            if (count == 0)
            {
                MessageBox.Show("No Script files were copied.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(count.ToString() + " Script files were copied.", "Script Files Copied", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void cmbScriptFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown lists script names without their extension; .RxScript is added to get
            // the file name.
            string item = cmbScriptFiles.Text + ".RxScript";
            // One-time flag: the first selection after the list is set up skips the save, and
            // every later change saves the outgoing script before the new one is loaded.
            if (m_CmbScriptsInit)
            {
                m_CmbScriptsInit = false;
            }
            else
            {
                SaveSiteScript(MainForm.m_ReportScript);
            }
            
            MainForm.m_ReportScript = item;
            LoadSiteScript(item);
            // Resets the page index before refilling, so m_Idx points at the first page of the new
            // script.
            m_Idx = 0;
            FillScriptConfig();
            FillTable();
            // Row 0 is skipped; the selection starts at row 1, column 1, and only if there is a
            // row after row 0.
            if (gridScript.Rows.Count > 1)
            {
                gridScript.Select(1, 1);
            }
        }

        private void ScriptEditor_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void dtZoomStart_Leave(object sender, EventArgs e)
        {
            m_ReportScript.startdate = dtZoomStart.Value;
        }

        private void dtZoomEnd_Leave(object sender, EventArgs e)
        {
            m_ReportScript.enddate = dtZoomEnd.Value;
        }

        private void butExplore_Click(object sender, EventArgs e)
        {
            string dir = FindPath(edRootPath.Text);
            System.Diagnostics.Process.Start("explorer.exe", dir);
        }

        private void Run_Click(object sender, EventArgs e)
        {
            // A negative m_RightMouseRow means the right-click was not on a grid row.
            if (m_RightMouseRow < 0) return;
            string reportpath = MainForm.GetReportsPath();
            if (ValidateReportPath(reportpath) == false)
            {
                return;
            }

            m_ReportScript.reportpath = reportpath;

            // The grid's Idx column maps the clicked row back to its position in pagelist, so the
            // right page is found even when the grid order differs. This runs the page whether or
            // not it is enabled.
            int i = Convert.ToInt32(gridScript.Rows[m_RightMouseRow]["Idx"]);

            if (m_ReportScript.pagelist[i].fname.ToLower().EndsWith(".pdf"))     //option to create pdf via right click on editor grid
            {
                ScriptPrint(i);
            }
            else if (m_ReportScript.pagelist[i].fname.ToLower().EndsWith(".png"))       //or create image file
            {
                ScriptGenImage(i);

            }
            UpdatePDFStat();
        }

        /// <summary>
        /// Checks that the folder name begins with three digits followed by an underscore. The
        /// comment below shows the expected layout.
        /// </summary>
        private bool ValidDir(string folderpath)
        {
            string name = Path.GetFileName(folderpath);
            //mmddyy_HHMM_hhmm    811_1134_1140
            
            if ((name[0] >= '0' && name[0] <= '9') && (name[1] >= '0' && name[1] <= '9') && (name[2] >= '0' && name[2] <= '9') && 
                name[3] == '_' && name[4] <= '_')
            {
                return true;
            }
            return false;
        }

        private void butWaveformTree_Click(object sender, EventArgs e)
        {
            string pagedef = cmbPageDefs.Text;
            if (pagedef == "")
            {
                MessageBox.Show("The Waveform Pagedef is blank.\n\nPlease select one and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string fname = txtWaveformFname.Text.Trim();
            if (fname == "")
            {
                MessageBox.Show("The Waveform filename is blank.\n\nPlease enter a filename and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //avoid invalid chars in filename
            char[] badchars = {'\\', '/', ':', '*', '?', '\"', '<', '>', '|',};

            if (fname.IndexOfAny(badchars) >= 0)
            {
                MessageBox.Show("Invalid waveform filename.\n\n" + fname + "\n\nCannot include \\ / : * ? \" < > | characters.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Example: the text "A1" gives the output file Swell_Snapshot_A1.pdf.
            fname = "Swell_Snapshot_" + fname + ".pdf";

            // Uses the path stored in the loaded script rather than MainForm.GetReportsPath, and
            // copies it to MainForm before the blank check.
            string reportpath = m_ReportScript.reportpath;
            MainForm.SetReportsPath(reportpath);
            if (reportpath == "")
            {
                MessageBox.Show("The Reports path is blank.\n\nPlease set the path and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //check if path exists
            if (Directory.Exists(reportpath) == false)
            {
                if (MessageBox.Show("The reports path " + reportpath + " doesn't exist. Create?", "Create reports path?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
                Directory.CreateDirectory(reportpath);
            }

            // The completion message is shown only when BuildWaveformTree returns 0.
            if (MainForm.Get().WaveformSummaryForm.BuildWaveformTree(reportpath, fname, pagedef) == 0)
            {
                MessageBox.Show("Generate Waveforms Complete.", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V reads a date from the clipboard. Text that does not parse is ignored, but the
            // key is still marked handled.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                string copyText = Clipboard.GetText();
                if (DateTime.TryParse(copyText, out dt) == true)
                {
                    dtZoomStart.Value = dt;
                }
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                // Copies the value in the current culture's default format, which
                // DateTime.TryParse on paste reads back under the same culture.
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                string copyText = Clipboard.GetText();
                if (DateTime.TryParse(copyText, out dt) == true)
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

        private void grpComment_Enter(object sender, EventArgs e)
        {

        }

        private void butSetZoom_Click(object sender, EventArgs e)
        {
            FillScriptConfig();
        }

        /// <summary>
        /// Refreshes the page definition list each time it drops down and puts back the text that
        /// was there, since refilling the items would change it.
        /// </summary>
        private void cmbPageDefs_DropDown(object sender, EventArgs e)
        {
            string dropdown = cmbPageDefs.Text;
            FillCmbWaveformPagedefs();
            cmbPageDefs.Text = dropdown;
        }
        private void SetupCharts()
        {
            // One flag per page type (volts, current, frequency, THD, power, ITIC/CBEMA). Only the
            // first page of each type in the list sets up that form's charts, because each type
            // shares one form.
            bool[] added = new bool[6];

            for (int i = 0; i < added.Length; i++)
            {
                added[i] = false;
            }

            for (int i = 0; i < m_ReportScript.pagelist.Count; i++)
            {
                if (m_ReportScript.pagelist[i].GetType() == typeof(ScriptReportDefs.RMSVoltsPage) && added[0] == false)
                {
                    MainForm.Get().RMSVoltsForm.SetupCharts((ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[i]);
                    added[0] = true;
                }
                else if (m_ReportScript.pagelist[i].GetType() == typeof(ScriptReportDefs.RMSCurrentPage) && added[1] == false)
                {
                   MainForm.Get().RMSCurrForm.SetupCharts((ScriptReportDefs.RMSCurrentPage)m_ReportScript.pagelist[i]);
                    added[1] = true;
                }
                else if (m_ReportScript.pagelist[i].GetType() == typeof(ScriptReportDefs.ACFreqPage) && added[2] == false)
                {
                    MainForm.Get().FreqForm.SetupCharts((ScriptReportDefs.ACFreqPage)m_ReportScript.pagelist[i]);
                    added[2] = true;
                }
                else if (m_ReportScript.pagelist[i].GetType() == typeof(ScriptReportDefs.THDPage) && added[3] == false)
                {
                    MainForm.Get().THDForm.SetupCharts((ScriptReportDefs.THDPage)m_ReportScript.pagelist[i]);
                    added[3] = true;
                }
                else if (m_ReportScript.pagelist[i].GetType() == typeof(ScriptReportDefs.PowerPage) && added[4] == false)
                {
                   MainForm.Get().NewPowerForm.SetupCharts((ScriptReportDefs.PowerPage)m_ReportScript.pagelist[i]);
                    added[4] = true;
                }
                else if (m_ReportScript.pagelist[i].GetType() == typeof(ScriptReportDefs.ITICBEMAPage)  && added[5] == false)
                {
                    MainForm.Get().CBEMAIticForm.SetupCharts((ScriptReportDefs.ITICBEMAPage)m_ReportScript.pagelist[i]);
                    added[5] = true;
                }
            }
             //option to setup custom yaxis and markerline values for  a waveform page selected in editor setup for rebuilding waveform pdfs.
            MainForm.Get().WaveformsNewChartForm.SetupCharts(cmbPageDefs.Text);
        }

        private void butSetupYAxis_Click(object sender, EventArgs e)
        {
            SetupCharts();
        }

        private void butBrowseWordFile_Click(object sender, EventArgs e)
        {

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = "";

            //start from the previous wordfile location
            string defpath = MainForm.m_SiteInfo.m_WordFile;
            // The dialog starts in the folder of the previous Word file, or in the reports path if
            // there is none. Any exception from the path handling is logged, and the dialog then
            // starts from the empty directory set above.
            try
            {
                if (defpath == "")
                {
                    //start from the reports folder
                    defpath = MainForm.m_SiteInfo.m_ReportsPath;
                }
                else
                {
                    defpath = Path.GetDirectoryName(defpath);
                }

                dlg.InitialDirectory = defpath;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            dlg.Filter = "Word File (.docx ,.doc)|*.docx;*.doc";
            dlg.CheckFileExists = true;
            if (dlg.ShowDialog(this) != DialogResult.OK) return;

            edWordFile.Text = dlg.FileName;
            MainForm.m_SiteInfo.m_WordFile = dlg.FileName;
            MainForm.m_SiteInfo.WriteSiteInfo();

        }

        private void cmbMode_SelectedValueChanged(object sender, EventArgs e)
        {
            // Only the exact text "PDF" turns PNG mode off; any other mode text turns it on. The
            // table and form are then redrawn for that mode.
            if (cmbMode.Text == "PDF" )
            {
                m_PNGmode = false;
            }
            else
            {
                m_PNGmode = true;
            }
            FillTable();
            DrawForm();
        }

        private void butOpenWordFile_Click(object sender, EventArgs e)
        {
            string fpath = MainForm.m_SiteInfo.m_WordFile;
            try
            {
                System.Diagnostics.Process.Start(fpath);
            }
            catch (Exception ex)
            {
                // When Windows has no program for the file type, rundll32 opens the shell's Open
                // With dialog for the file. Other exceptions are not reported.
                if (ex.Message == "No application is associated with the specified file for this operation")
                {
                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(@"C:\WINDOWS\system32\rundll32.exe");
                    info.Arguments = " C:\\WINDOWS\\system32\\shell32.dll, OpenAs_RunDLL " + fpath;
                    System.Diagnostics.Process.Start(info);
                }
            }
        } 

        private void butWordImages_Click(object sender, EventArgs e)
        {
            // On Windows NT platforms, the feature is blocked when the Word.Application ProgID is
            // not registered.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Type.GetTypeFromProgID("Word.Application") == null)
            {
                MessageBox.Show("Microsoft Word is not installed on this PC so this feature is unavailable.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
           
            string reportpath = MainForm.GetReportsPath();
            if (ValidateReportPath(reportpath) == false)
            {
                return;
            }
            WordImageManager dlg = new WordImageManager();
            dlg.m_ImagePath = edRootPath.Text;
            dlg.m_WordDocFPath = edWordFile.Text;
            dlg.ShowDialog(this);
        }

        private void grpITICBEMA_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// For each script in the dropdown, the .RxScript file is loaded from the site folder, its
        /// reportpath replaced, and the file saved. This works on the files on disk; m_ReportScript
        /// in memory is not touched here.
        /// </summary>
        private void SetAllRepPath(string newfpath)
        {
            for (int i = 0; i < cmbScriptFiles.Items.Count; i++)
            {
                string itm = (string)cmbScriptFiles.Items[i] + ".RxScript";
                string loaddir = SitePanel.GetSitePath();
                if (loaddir.EndsWith("\\") == false)
                {
                    loaddir += "\\";
                }
                string fpath = loaddir + itm;
                ScriptReportDefs.ReportScript newsc = new ScriptReportDefs.ReportScript();
                ReportScriptFile.Load(fpath, ref newsc);
                newsc.reportpath = newfpath;
                ReportScriptFile.Save(fpath, newsc);
            }
        }

        private void butSetAllRepPath_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("This will set the Report Path of all the scripts\r\nin this data folder to this Report Path.\r\n\r\nIs this what you want?", 
            "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) return;

            SetAllRepPath(edRootPath.Text);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only when called from Dispose(), not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
