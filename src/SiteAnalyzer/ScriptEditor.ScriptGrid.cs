/*
 * Turns user actions on the script editor's page grid into edits of m_ReportScript.pagelist, and
 * checks the file name, reports path, postfix and image-size boxes before storing them. Each grid
 * row holds its page's list index in column 4, so handlers read that column to set m_Idx, and
 * later handlers use m_Idx to choose the page to edit, link or remove. Edits that call FillTable
 * rebuild the grid and then search column 1 to select the edited row again. LinkPages, ScriptPrint
 * and ScriptGenImage send each page to the chart form that matches its exact runtime type. Column
 * 3 records whether the page's output file exists in the reports folder: UpdatePDFStat fills it
 * and the owner-draw handler shows it as an icon.
 */
#region Using directives
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

#endregion

namespace SiteAnalyzer{
    public partial class ScriptEditor : System.Windows.Forms.Form {

        /// <summary>
        /// Saves the grid's sort column and direction into m_ScriptSortCol and m_ScriptSortOrder,
        /// using 0 for ascending and 1 for anything else. If no column is sorted, both fields keep
        /// their earlier values.
        /// </summary>
        private void RefreshSort() {
            if (gridScript.SortColumn != null) {
                m_ScriptSortCol = gridScript.SortColumn.Index;
                if (gridScript.SortColumn.Sort == SortFlags.Ascending) {
                    m_ScriptSortOrder = 0;
                }
                else {
                    m_ScriptSortOrder = 1;
                }
            }
        }

        /// <summary>
        /// For every row of m_ReportScriptTable, sets column 3 to whether the file named in column
        /// 1 exists directly in the reports folder. A blank reports path returns at once and leaves
        /// column 3 as it was.
        /// </summary>
        private void UpdatePDFStat() {

            string rootpath = MainForm.GetReportsPath();
            if (rootpath == "") {
                return;
            }
            // A trailing backslash is added so that plain concatenation builds the full path, for
            // example "Reports" plus "volts.pdf" gives "Reports\volts.pdf" rather than
            // "Reportsvolts.pdf".
            if (rootpath.EndsWith("\\") == false) {
                rootpath += "\\";
            }

            for (int i = 0; i < m_ReportScriptTable.Rows.Count; i++) {
                string fname = m_ReportScriptTable.Rows[i][1].ToString();
                string str = rootpath + fname;
                if (File.Exists(str)) {
                    m_ReportScriptTable.Rows[i][3] = true;
                }
                else {
                    m_ReportScriptTable.Rows[i][3] = false;
                }
            }
        }

        private void gridScript_Click(object sender, System.EventArgs e) {
            // With no arguments, HitTest uses the current mouse position. Row 0 is the header and
            // -1 means outside the rows, so both cases return.
            HitTestInfo hit = gridScript.HitTest();
            if (hit.Row <= 0) {
                return;
            }

            string rootpath = MainForm.GetReportsPath();
            if (hit.Column == 3) {
                int row = hit.Row;
                // The file is opened only when column 3 says it exists, and it opens in the
                // shell's default application for its extension.
                if ((bool)(gridScript.Rows[row][3])) {
                    string str = rootpath;
                    if (str.EndsWith("\\") == false) {
                        str += "\\";
                    }
                    str += gridScript.Rows[row][1]?.ToString();

                    try {
                        Process.Start(str);
                    }
                    catch (Exception ex) {
                        // When Windows has no application registered for the extension, the shell
                        // "Open With" dialog is shown through rundll32 instead. After any failure
                        // the existence flags are scanned again, so column 3 matches what is on
                        // disk.
                        if (ex.Message == "No application is associated with the specified file for this operation") {
                            Process.Start(new ProcessStartInfo("C:\\WINDOWS\\system32\\rundll32.exe") {
                                Arguments = " C:\\WINDOWS\\system32\\shell32.dll, OpenAs_RunDLL " + str
                            });
                        }
                        UpdatePDFStat();
                    }
                }
            }
            else if (hit.Column == 2) {
                // Copies the clicked checkbox in column 2 into the enabled flag of the page at
                // m_Idx, which is the page chosen by the last selection change.
                m_ReportScript.pagelist[m_Idx].enabled = (bool)(gridScript.Rows[hit.Row][2]);
            }
        }

        private void gridScript_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e) {
            // Only column 3 of data rows is drawn here. The bound "e.Row <= Rows.Count" holds
            // because grid row r shows table row r-1, one below it because of the header.
            if (e.Col == 3 && e.Row > 0 && e.Row <= m_ReportScriptTable.Rows.Count) {

                // The file type comes from the extension in column 1 and is checked without regard
                // to case, so "VOLTS.PDF" counts as a PDF.
                bool ispdf = (gridScript.Rows[e.Row][1]).ToString().ToLower().EndsWith(".pdf");
                bool ispng = (gridScript.Rows[e.Row][1]).ToString().ToLower().EndsWith(".png");

                // An existing file shows PDFIcon or ImageIcon. An existing file with any other
                // extension gets no drawing at all.
                if ((bool)(gridScript.Rows[e.Row][3])) {
                    if (ispdf) {
                        e.Graphics.DrawImage(MainForm.Get().PDFIcon, e.Bounds);
                    }
                    else if (ispng) {
                        e.Graphics.DrawImage(MainForm.Get().ImageIcon, e.Bounds);
                    }
                }
                else {
                    // A missing file gets a white fill, which hides the boolean value in the cell.
                    Brush br = new SolidBrush(Color.White);
                    e.Graphics.FillRectangle(br, e.Bounds);
                }
                // Setting Handled stops the grid from drawing its own boolean checkbox in this
                // column.
                e.Handled = true;
            }
        }

        private void gridScript_Paint(object sender, PaintEventArgs e) {
            DrawForm();
        }

        private void gridScript_SelChange(object sender, EventArgs e) {
            // A negative RowSel means nothing is selected. m_GridInit is set while the grid is
            // being filled, and selection changes during that time are ignored.
            if (gridScript.RowSel < 0) {
                return;
            }
            if (m_GridInit == true) {
                return;
            }
            // Column 4 maps the selected row, which may have moved after sorting, back to its
            // position in pagelist. FillPageConfig then loads that page into the editing controls.
            m_Idx = (int)(gridScript.Rows[gridScript.RowSel][4]);

            FillPageConfig();

            if (cmbLinkPages.Checked == true) {
                LinkPages();
                // Activate in LinkPages brings a chart form to the front, so focus is returned to
                // the grid to keep keyboard navigation there.
                gridScript.Focus();
            } 
            DrawForm();

            Console.WriteLine("RowSel: " + gridScript.RowSel.ToString());
        }

        /// <summary>
        /// Shows the chart form for the page at m_Idx, set up for that page, and applies the page's
        /// image size and the script's date range.
        /// </summary>
        private void LinkPages() {

            if (m_Idx < 0) {
                return;
            }
            // An m_Idx past the end of the list, for example after pages were removed, is reset to
            // 0. If the list is empty it becomes -1 and nothing is linked.
            if (m_Idx >= m_ReportScript.pagelist.Count) {
                if (m_ReportScript.pagelist.Count > 0) {
                    m_Idx = 0;
                }
                else {
                    m_Idx = -1;
                    return;
                }
            }

            float szhoriz = m_ReportScript.pagelist[m_Idx].szhoriz;
            float szvert = m_ReportScript.pagelist[m_Idx].szvert;
            // The page size replaces the shared chart size only when both values are above 1.0. So
            // 800 x 600 is applied, while 0 x 600, an unset size, leaves the shared size
            // unchanged.
            if (szhoriz > 1.0f && szvert > 1.0f) {
                MainForm.m_ChartSizeDef.m_HorizSize = szhoriz;
                MainForm.m_ChartSizeDef.m_VertSize = szvert;
            }

            // The types are compared with ==, so an instance of a subclass matches none of these
            // branches and no form is set up.
            if (m_ReportScript.pagelist[m_Idx].GetType() == typeof(ScriptReportDefs.RMSVoltsPage)) {

                MainForm.Get().RMSVoltsForm.SetupCharts((ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx]);
                MainForm.Get().RMSVoltsForm.Activate();
                
            }
            else if (m_ReportScript.pagelist[m_Idx].GetType() == typeof(ScriptReportDefs.RMSCurrentPage)) {

                MainForm.Get().RMSCurrForm.SetupCharts((ScriptReportDefs.RMSCurrentPage)m_ReportScript.pagelist[m_Idx]);
                MainForm.Get().RMSCurrForm.Activate();
                
            }
            else if (m_ReportScript.pagelist[m_Idx].GetType() == typeof(ScriptReportDefs.ACFreqPage)) {

                MainForm.Get().FreqForm.SetupCharts((ScriptReportDefs.ACFreqPage)m_ReportScript.pagelist[m_Idx]);
                MainForm.Get().FreqForm.Activate();
            }
            else if (m_ReportScript.pagelist[m_Idx].GetType() == typeof(ScriptReportDefs.THDPage)) {

                MainForm.Get().THDForm.SetupCharts((ScriptReportDefs.THDPage)m_ReportScript.pagelist[m_Idx]);
                MainForm.Get().THDForm.Activate();
            }
            else if (m_ReportScript.pagelist[m_Idx].GetType() == typeof(ScriptReportDefs.PowerPage)) {

                MainForm.Get().NewPowerForm.SetupCharts((ScriptReportDefs.PowerPage)m_ReportScript.pagelist[m_Idx]);
                MainForm.Get().NewPowerForm.Activate();
            }
            else if (m_ReportScript.pagelist[m_Idx].GetType() == typeof(ScriptReportDefs.ITICBEMAPage)) {

                MainForm.Get().CBEMAIticForm.SetupCharts((ScriptReportDefs.ITICBEMAPage)m_ReportScript.pagelist[m_Idx]);
                MainForm.Get().CBEMAIticForm.Activate();
            }
           
            
            // Zoom is applied to all forms only when the start date is not after the end date, so
            // a reversed range leaves the zoom as it was.
            if (m_ReportScript.startdate <= m_ReportScript.enddate) {
                MainForm.Get().ZoomSetAll(
                    m_ReportScript.startdate,
                    m_ReportScript.enddate, true);
            }
        }


        private void gridScript_RowColChange(object sender, EventArgs e) {
        }

        private void gridScript_DoubleClick(object sender, EventArgs e) {

            if (gridScript.Row < 1) {
                return;
            }

            if (gridScript.Col == 2) {
                // we are setting the status of all report pages in grid to be
                // in the same state as the checkbox on the row double-clicked

                bool enabled = (bool)(gridScript.Rows[gridScript.Row][2]);

                // The loop walks the table rows, not the grid rows, so sorting does not matter.
                // Column 4 gives each row's list index, and every listed page gets the new flag.
                foreach (System.Data.DataRow datarow in m_ReportScriptTable.Rows) {
                    datarow[2] = enabled;

                    // now find this report page in our list and set it enabled state to the same
                    int id = (int)datarow[4];
                    m_ReportScript.pagelist[id].enabled = enabled;
                }
            }
        }

        private void gridScript_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Right) {
                return;
            }

            HitTestInfo hit = gridScript.HitTest(e.X, e.Y);
            // The row is saved even for header or outside hits, so later menu handlers see 0 or -1
            // there.
            m_RightMouseRow = hit.Row;

            if (hit.Row < 1) {
                return;
            }
            // Node rows, which are the grid's group rows, get no menu.
            if (gridScript.Rows[hit.Row].IsNode == true) {
                return;
            }

            // The menu is rebuilt on every right-click with a single "Run" item wired to
            // Run_Click. This handler fills the menu but does not show it.
            this.contextMenuStrip1.Items.Clear();
            this.contextMenuStrip1.AutoSize = true;
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.ShowCheckMargin = false;

            Color clr = new Color();
            clr = Color.FromArgb(240, 240, 240);
            
            this.contextMenuStrip1.BackColor = clr;
            this.contextMenuStrip1.Items.Add("Run", null, this.Run_Click);
        }

        private void gridScript_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {

            if (gridScript.RowSel < 1) {
                return;
            }
            // Modifiers must equal Control exactly, so Ctrl+Shift+C is not handled here. Setting
            // Handled stops the grid's own copy, which leaves the page file name from column 1 on
            // the clipboard.
            if (e.Modifiers == Keys.Control && e.KeyCode == System.Windows.Forms.Keys.C) {
                Clipboard.SetText(gridScript.Rows[gridScript.RowSel][1].ToString());
                e.Handled = true;
            }
        }


        /// <summary>
        /// Compares the combo text with entries 0 to 5 of m_ScriptCharts in order and appends a new
        /// page of the matching type with default settings, so the new page's list index is
        /// Count-1. Text that matches no entry adds nothing, but the grid is still rebuilt.
        /// </summary>
        private void butAdd_Click(object sender, EventArgs e) {
            string chartselect = cmbCharts.Text;
            if (chartselect == "") {
                MessageBox.Show("Please select a chart type to add to the script.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string latestFname = "";
            if (chartselect == m_ScriptCharts[0].chartname) {

                ScriptReportDefs.RMSVoltsPage newpage = new ScriptReportDefs.RMSVoltsPage();
                newpage.fname = m_ScriptCharts[0].defaultfname;
                // In PNG mode the last three characters of the default name are replaced, for
                // example "volts.pdf" becomes "volts.png". This relies on the default name ending
                // in a three-letter extension.
                if (m_PNGmode == true) {
                    newpage.fname = newpage.fname.Substring(0, newpage.fname.Length - 3) + "png";
                }

                latestFname = newpage.fname;
                newpage.displaycomment = false;
                newpage.comment = "";
                newpage.pageorient = 0;
                newpage.min = true;
                newpage.max = true;
                newpage.avg = true;
                newpage.multi = false;
                newpage.yaxisauto = true;
                newpage.channels = new List<int>();
                // New pages start disabled, so they are left out of runs until their checkbox is
                // ticked.
                newpage.enabled = false;

                m_ReportScript.pagelist.Add(newpage);

            }
            else if (chartselect == m_ScriptCharts[1].chartname) {

                ScriptReportDefs.RMSCurrentPage newpage = new ScriptReportDefs.RMSCurrentPage();
                newpage.fname = m_ScriptCharts[1].defaultfname;
                if (m_PNGmode == true) {
                    newpage.fname = newpage.fname.Substring(0, newpage.fname.Length - 3) + "png";
                }

                latestFname = newpage.fname;
                newpage.displaycomment = false;
                newpage.comment = "";
                newpage.pageorient = 0;
                newpage.min = true;
                newpage.max = true;
                newpage.avg = true;
                newpage.multi = false;
                newpage.yaxisauto = true;
                newpage.channels = new List<int>();
                newpage.enabled = false;

                m_ReportScript.pagelist.Add(newpage);
            }
            else if (chartselect == m_ScriptCharts[2].chartname) {

                ScriptReportDefs.THDPage newpage = new ScriptReportDefs.THDPage();
                newpage.fname = m_ScriptCharts[2].defaultfname;
                if (m_PNGmode == true) {
                    newpage.fname = newpage.fname.Substring(0, newpage.fname.Length - 3) + "png";
                }

                latestFname = newpage.fname;
                newpage.displaycomment = false;
                newpage.comment = "";
                newpage.pageorient = 0;
                newpage.voltyaxisauto = true;
                newpage.curryaxisauto = true;
                newpage.channels = new List<int>();
                newpage.enabled = false;

                m_ReportScript.pagelist.Add(newpage);
            }
            else if (chartselect == m_ScriptCharts[3].chartname) {

                ScriptReportDefs.ACFreqPage newpage = new ScriptReportDefs.ACFreqPage();
                newpage.fname = m_ScriptCharts[3].defaultfname;
                if (m_PNGmode == true) {
                    newpage.fname = newpage.fname.Substring(0, newpage.fname.Length - 3) + "png";
                }

                latestFname = newpage.fname;
                newpage.displaycomment = false;
                newpage.comment = "";
                newpage.pageorient = 0;
                newpage.yaxisauto = true;
                newpage.channels = new List<int>();
                newpage.enabled = false;

                m_ReportScript.pagelist.Add(newpage);
            }
            else if (chartselect == m_ScriptCharts[4].chartname) {

                ScriptReportDefs.PowerPage newpage = new ScriptReportDefs.PowerPage();
                newpage.fname = m_ScriptCharts[4].defaultfname;
                if (m_PNGmode == true) {
                    newpage.fname = newpage.fname.Substring(0, newpage.fname.Length - 3) + "png";
                }

                latestFname = newpage.fname;
                newpage.displaycomment = false;
                newpage.comment = "";
                newpage.pageorient = 0;
                newpage.y1axisauto = true;
                newpage.y2axisauto = true;
                newpage.enabled = false;

                m_ReportScript.pagelist.Add(newpage);

            }
            else if (chartselect == m_ScriptCharts[5].chartname) {

                ScriptReportDefs.ITICBEMAPage newpage = new ScriptReportDefs.ITICBEMAPage();
                newpage.fname = m_ScriptCharts[5].defaultfname;
                if (m_PNGmode == true) {
                    newpage.fname = newpage.fname.Substring(0, newpage.fname.Length - 3) + "png";
                }

                latestFname = newpage.fname;
                // This page type gets a fixed chart type and a full zoom window in place of
                // orientation and axis settings. Duration runs from 0.000001 to 100 and the
                // nominal percentage from 0 to 500.
                newpage.charttype = "ITI(CBEMA) Plot";
                newpage.colorcoded = true;
                newpage.comment = "";
                newpage.displaycomment = false;
                newpage.filtersubsags = false;
                newpage.channels= new List<int>();
                newpage.zoomfull = true;
                newpage.zoomdurmin = 0.000001F;
                newpage.zoomdurmax = 100.0F;
                newpage.zoompnommin = 0.0F;
                newpage.zoompnommax = 500.0F;
                
                m_ReportScript.pagelist.Add(newpage);

            }


            FillTable();

            // AddFNameFix converts the name into the form column 1 shows. The first grid row with
            // that name is then selected, so if names are duplicated an older page can be picked.
            latestFname = AddFNameFix(latestFname);
            for (int i = 0; i < gridScript.Rows.Count; i++) {
                String fname = (String)(gridScript.Rows[i][1]);
                if (latestFname == fname) {
                    gridScript.Row = i;
                    return;
                }
            }
        }

        private void butRemove_Click(object sender, EventArgs e) {
            // A negative m_Idx means no page is selected.
            if (m_Idx < 0) {
                MessageBox.Show("Please select  a chart to be removed from the script.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show("Delete the currently selected report page from the script?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            // The grid row is kept, not m_Idx, so the selection can stay at the same screen
            // position. Removal shifts every later list index down by one, which is why m_Idx is
            // read again from column 4 after the rebuild.
            int rowsel = gridScript.RowSel;
            m_ReportScript.pagelist.RemoveAt(m_Idx);

            FillTable();

            if (rowsel < 1) {
                m_Idx = -1;
                return;
            }

            // Clamps to the last row. For example, removing the last of three data rows gives
            // rowsel 3 while Rows.Count is now 3 (the header plus two rows), so row 2 is selected.
            // If no data rows remain, rowsel becomes 0 and m_Idx becomes -1.
            if (rowsel >= gridScript.Rows.Count) {
                rowsel = gridScript.Rows.Count - 1;
            }

            if (rowsel > 0) {
                gridScript.Row = rowsel;
                m_Idx = (int)gridScript.Rows[gridScript.RowSel][4];
            }
            else {
                m_Idx = -1;
            }
        }

        /// <summary>
        /// Sorting moves rows, so this finds the row whose column 4 equals m_Idx and selects its
        /// column-1 cell. It returns early when m_Idx is 0 or less.
        /// </summary>
        private void ReselectActive() {
            if (m_Idx <= 0) {
                return;
            }

            for (int i = 1; i < gridScript.Rows.Count; i++) {
                if ((int)(gridScript.Rows[i][4]) == m_Idx) {

                    CellRange cr = gridScript.GetCellRange(i, 1);
                    gridScript.Select(cr, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the same m_Idx guard as ReselectActive before selecting the active page's row again
        /// after a sort.
        /// </summary>
        private void gridScript_AfterSort(object sender, SortColEventArgs e) {
            if (m_Idx <= 0) {
                return;
            }
            ReselectActive();
        }

        /// <summary>
        /// PNG mode turns on the image-size controls and turns off the comment and orientation
        /// controls. PDF mode does the reverse.
        /// </summary>
        private void ConfigForFileType () {
            
            chkEnableComment.Enabled = !m_PNGmode;
            radLandscape.Enabled = !m_PNGmode;
            radPortrait.Enabled = !m_PNGmode;
            edComment.Enabled = !m_PNGmode;

            edHorizSize.Enabled = m_PNGmode;
            edVertSize.Enabled = m_PNGmode;
            butGetImageSize.Enabled = m_PNGmode;
            butSetAll.Enabled = m_PNGmode;
            
            
            
        }


        private void edFName_Leave(object sender, System.EventArgs e) {

            // The name is trimmed, then rejected if it is blank or contains a character not
            // allowed in a Windows file name. A rejected name leaves the page and the text box
            // unchanged.
            string fname = edFName.Text.Trim();
            if (fname == "") {
                MessageBox.Show("Invalid report filename.\n\n" + fname + "\n\nFilename must be non-blank.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            char[] invalid = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
            if (fname.IndexOfAny(invalid) >= 0) {
                MessageBox.Show("Invalid Site filename.\n\n" + fname + "\n\nCannot include \\ / : * ? \" < > | characters.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            edFName.Text = fname;
            // Writes the name to the page at m_Idx, rebuilds the grid, and then selects the edited
            // row again by its displayed name, the same way butAdd_Click does.
            m_ReportScript.pagelist[m_Idx].fname = fname;
            FillTable();

            fname = AddFNameFix(fname);

            for (int i = 0; i < gridScript.Rows.Count; i++) {
                String gridfname = (String)(gridScript.Rows[i][1]);

                if (fname == gridfname) {
                    gridScript.Row = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true only for a non-blank path with no forbidden characters that names an
        /// existing folder. A message is shown for the first check that fails.
        /// </summary>
        private bool ValidateReportPath (string str) {
            if (str == "") {
                MessageBox.Show("The Reports path is blank.\n\nPlease set the path and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The colon and the backslash are allowed here because a path needs a drive letter and
            // separators.
            char[] invalid = new char[] { '/', '*', '?', '"', '<', '>', '|' };
            // Separators are turned into backslashes first, so on a system whose separator is '/'
            // the separators are not rejected as forbidden characters.
            if (str.Replace(Path.DirectorySeparatorChar, '\\').IndexOfAny(invalid) >= 0) {
                MessageBox.Show("Invalid reports path.\n\n" + str + "\n\nCannot include / * ? \" < > | characters.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (!Directory.Exists(str)) {
                MessageBox.Show("The Reports path is does not exist.\n\nPlease correct the path and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private void edRootPath_Leave(object sender, System.EventArgs e) {
            string inpath = edRootPath.Text.Trim();

            // The trimmed path is stored before validation, so a path that fails the checks is
            // still saved.
            MainForm.SetReportsPath(inpath);
            m_ReportScript.reportpath = inpath;

            if (ValidateReportPath(inpath) == false) {
                return;
            }

            if (inpath.EndsWith("\\") == false) {
                inpath += "\\";
            }

            // Trims spaces at the end of the last folder name. For example, "Data\Reports \" gives
            // slashidx 5, lastfolder "Reports", and the result "Data\Reports\".
            int slashidx = inpath.Substring(0, inpath.Length - 1).LastIndexOf("\\");
            slashidx += 1;
            string lastfolder = inpath.Substring(slashidx, inpath.Length - slashidx - 1).Trim();
            inpath = inpath.Substring(0, slashidx) + lastfolder + "\\";

            edRootPath.Text = inpath;

            // The normalised path is stored again, replacing the raw value saved above, and then
            // the existence flags are refreshed against the new folder.
            MainForm.SetReportsPath(inpath);
            m_ReportScript.reportpath = inpath;

            UpdatePDFStat();
        }

        private void edLogPostFix_Leave(object sender, EventArgs e) {

            string str = edLogPostFix.Text.Trim();

            // Uses the same character rules as the reports path. Rejected text is not stored.
            char[] invalid = new char[] { '/', '*', '?', '"', '<', '>', '|' };
            if (str.IndexOfAny(invalid) >= 0) {
                MessageBox.Show("Invalid value.\n\n" + str + "\n\nCannot include / * ? \" < > | characters.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_ReportScript.logpostfix = str;
            MainForm.SetSELogsPostfix(str);

            FillTable();
        }

        private void edHorizSize_Leave(object sender, EventArgs e) {

            // Convert.ToSingle uses the current culture's number format. If the text does not
            // parse, the page keeps its old value, and a message appears only for non-blank text,
            // so clearing the box does nothing without any warning.
            try {
                edHorizSize.Text = edHorizSize.Text.Trim();
                float temp = Convert.ToSingle(edHorizSize.Text);
                m_ReportScript.pagelist[m_Idx].szhoriz = temp;
            }
            catch (Exception ex) {
                Console.WriteLine(ex);
                if (edHorizSize.Text.Trim() != "") {
                    MessageBox.Show("Invalid value", "Error");
                }
            }
            // When linking is on, LinkPages copies the page size to the shared chart size, but
            // only if both sizes are above 1.0.
            if (cmbLinkPages.Checked == true) {
                LinkPages();
            }

        }

        private void edVertSize_Leave(object sender, EventArgs e) {
            // Works the same way as edHorizSize_Leave, for the vertical size.
            try {
                edVertSize.Text = edVertSize.Text.Trim();
                float temp = Convert.ToSingle(edVertSize.Text);
                m_ReportScript.pagelist[m_Idx].szvert = temp;
            }
            catch (Exception ex) {
                Console.WriteLine(ex);
                if (edVertSize.Text.Trim() != "") {
                    MessageBox.Show("Invalid value", "Error");
                }
            }
            if (cmbLinkPages.Checked == true) {
                LinkPages();
            }

        }

        /// <summary>
        /// Copies the shared chart size into the selected page and its text boxes, the reverse of
        /// what LinkPages does.
        /// </summary>
        private void butGetImageSize_Click(object sender, EventArgs e) {
            m_ReportScript.pagelist[m_Idx].szhoriz = MainForm.m_ChartSizeDef.m_HorizSize;
            edHorizSize.Text = MainForm.m_ChartSizeDef.m_HorizSize.ToString();

            m_ReportScript.pagelist[m_Idx].szvert = MainForm.m_ChartSizeDef.m_VertSize;
            edVertSize.Text = MainForm.m_ChartSizeDef.m_VertSize.ToString();

        }

        private void butSetAll_Click(object sender, EventArgs e) {

            // Copies the selected page's size to every page, including the selected page itself.
            float szhoriz = m_ReportScript.pagelist[m_Idx].szhoriz;
            float szvert = m_ReportScript.pagelist[m_Idx].szvert;
            
            for (int i=0; i<m_ReportScript.pagelist.Count; i++) {
                m_ReportScript.pagelist[i].szhoriz = szhoriz;
                m_ReportScript.pagelist[i].szvert = szvert;
            }



        }

        private void txtWaveformFname_Leave(object sender, EventArgs e) {

            string str = txtWaveformFname.Text.Trim();

            // Validated with the same character rules as the log postfix. The value is stored only
            // in the main form's settings, not in the script.
            char[] invalid = new char[] { '/', '*', '?', '"', '<', '>', '|' };
            if (str.IndexOfAny(invalid) >= 0) {
                MessageBox.Show("Invalid value.\n\n" + str + "\n\nCannot include / * ? \" < > | characters.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MainForm.SetSEWaveformPostfix(str);
        }

        private void cmbPageDefs_SelectedIndexChanged(object sender, EventArgs e) {

            MainForm.SetSEWaveformPageDef(cmbPageDefs.Text);
        }

        /// <summary>
        /// Sends the page to the matching chart form's ScriptPrint and returns that form's code.
        /// Because types are compared exactly, a page that matches no type returns 0.
        /// </summary>
        private int ScriptPrint(int pageidx) {

            int code = 0;

            if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.RMSVoltsPage)) {

                code = MainForm.Get().RMSVoltsForm.ScriptPrint(m_ReportScript, (ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[pageidx]);

            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.RMSCurrentPage)) {

                code = MainForm.Get().RMSCurrForm.ScriptPrint(m_ReportScript, (ScriptReportDefs.RMSCurrentPage)m_ReportScript.pagelist[pageidx]);

            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.ACFreqPage)) {

                code = MainForm.Get().FreqForm.ScriptPrint(m_ReportScript, (ScriptReportDefs.ACFreqPage)m_ReportScript.pagelist[pageidx]);
            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.THDPage)) {

                code = MainForm.Get().THDForm.ScriptPrint(m_ReportScript, (ScriptReportDefs.THDPage)m_ReportScript.pagelist[pageidx]);
            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.PowerPage)) {
                code = MainForm.Get().NewPowerForm.ScriptPrint(m_ReportScript, (ScriptReportDefs.PowerPage)m_ReportScript.pagelist[pageidx]);
            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.ITICBEMAPage)) {
                code = MainForm.Get().CBEMAIticForm.ScriptPrint(m_ReportScript, (ScriptReportDefs.ITICBEMAPage)m_ReportScript.pagelist[pageidx]);
            }
                
            return code;
        }

        /// <summary>
        /// Sends the page to the matching form's ScriptGenImage in the same way as ScriptPrint, and
        /// returns 0 when no type matches.
        /// </summary>
        private int ScriptGenImage(int pageidx) {

            int code = 0;

            if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.RMSVoltsPage)) {

                code = MainForm.Get().RMSVoltsForm.ScriptGenImage(m_ReportScript, (ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[pageidx]);

            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.RMSCurrentPage)) {

                code = MainForm.Get().RMSCurrForm.ScriptGenImage(m_ReportScript, (ScriptReportDefs.RMSCurrentPage)m_ReportScript.pagelist[pageidx]);

            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.ACFreqPage)) {

                code = MainForm.Get().FreqForm.ScriptGenImage(m_ReportScript, (ScriptReportDefs.ACFreqPage)m_ReportScript.pagelist[pageidx]);
            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.THDPage)) {

                code = MainForm.Get().THDForm.ScriptGenImage(m_ReportScript, (ScriptReportDefs.THDPage)m_ReportScript.pagelist[pageidx]);
            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.PowerPage)) {

                code = MainForm.Get().NewPowerForm.ScriptGenImage(m_ReportScript, (ScriptReportDefs.PowerPage)m_ReportScript.pagelist[pageidx]);
            }
            else if (m_ReportScript.pagelist[pageidx].GetType() == typeof(ScriptReportDefs.ITICBEMAPage)) {

                code = MainForm.Get().CBEMAIticForm.ScriptGenImage(m_ReportScript, (ScriptReportDefs.ITICBEMAPage)m_ReportScript.pagelist[pageidx]);
            }

            return code;

        }

    }
}
