/*
 * Handles the peripheral chart window's printing, CSV export, peripheral notes and chart
 * interaction. Print and export both run a settings dialog first, then produce output: a preview
 * document, or a time-merged table of the active channels within the zoom range. Peripheral notes
 * are saved to the log files and also rewritten into annotation channel labels. Horizontal ruler
 * settings are shared across the DC, DA and DW views. The export path and temperature mode are
 * stored in the registry under MainForm.ProgKey.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using ExcelLibrary.SpreadSheet;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
	public partial class Periphs : System.Windows.Forms.Form
	{
        private void butPrint_Click(object sender, System.EventArgs e)
        {
            // The setup dialog is configured to hide phase sequence and voltage angle options and
            // to use the peripherals comment table.
            PrintSetupDialog printSetupDialog = new PrintSetupDialog();
            printSetupDialog.m_PrintSetupReg = m_PrintSetupReg;
            printSetupDialog.m_EnablePhaseSeq = false;
            printSetupDialog.m_EnableVoltAngle = false;
            printSetupDialog.m_SiteInfo = MainForm.m_SiteInfo;
            printSetupDialog.m_EnableSelect = true;
            printSetupDialog.SetCommentTable(SelectComment.COMMENT_TABLE_ID.Peripherals);
            printSetupDialog.ShowDialog();
            // On cancel nothing is saved and no preview is built.
            if (printSetupDialog.m_Canceled)
                return;
            MainForm.m_SiteInfo.WriteSiteInfo();
            printSetupDialog.Dispose();

            PrintPreview preview = new PrintPreview();
            
            string fpath = "";

            // The prefix depends on the peripheral type and ".pdf" is appended to it, so a TH view
            // gives "PerTH_.pdf". Any other type gives just ".pdf".
            if (m_PerType == PERIPH_TYPE.TH)
                fpath = "PerTH_";
            else if (m_PerType == PERIPH_TYPE.AP)
                fpath = "PerAP_";
            else if (m_PerType == PERIPH_TYPE.DC)
                fpath = "PerDC_";
            else if (m_PerType == PERIPH_TYPE.DA)
                fpath = "PerDA_";
            else if (m_PerType == PERIPH_TYPE.DU)
                fpath = "PerDU_";
            else if (m_PerType == PERIPH_TYPE.HT)
                fpath = "PerHT_";
            else if (m_PerType == PERIPH_TYPE.DW)
                fpath = "PerDW_";
            fpath += ".pdf";
            preview.m_fpath = fpath;
            
            C1.C1Preview.C1PrintDocument doc = preview.GetPrintDocument();

            // The document is rendered before the preview is shown, so the preview opens with the
            // finished report.
            RenderReport(doc, m_PrintSetupReg.m_Landscape);
            
            preview.ShowDialog();
            // Print settings are written back to the registry only after the preview closes.
            m_PrintSetupReg.WriteRegVals();
            doc.Dispose();
            preview.Dispose();
            m_PrintChart.Dispose();
            GC.Collect();
        }

        private void AnnotEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The annotation handlers below forward to whichever Annotations set belongs to the
            // current chart type, so editing and painting always act on the visible chart's
            // annotations.
            GetActiveAnnotations().AnnotEdit_KeyDown(sender, e);
        }

        private void AnnotEdit_Leave(object sender, System.EventArgs e)
        {
            GetActiveAnnotations().AnnotEdit_Leave(sender, e);
        }

        private void AnnotEdit_TextChanged(object sender, System.EventArgs e)
        {
            GetActiveAnnotations().Annot_TextChanged(sender, e);
        }

        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            GetActiveAnnotations().Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

        private void FixAnnotations()
        {
            Annotations annots = GetActiveAnnotations();
            // Annotation labels have the form "pid - chan" or "pid - note - chan". The text before
            // the first " - " is the pid and the text after the last " - " is the channel. For "12
            // - Old - Temp" with new note "Roof", the label becomes "12 - Roof - Temp". With an
            // empty note it becomes "12 - Temp".
            for (int i = 0; i < annots.m_AnnotList.Count; i++) {
                string oldStr = annots.m_AnnotList[i].chan;
                int dashpos = oldStr.IndexOf(" - ");
                string pidstr = "";
                // If there is no separator, or the label starts with one, the pid stays empty, and
                // only a peripheral whose pidstr is also empty would match.
                if (dashpos > 0)
                    pidstr = oldStr.Substring(0, dashpos);

                dashpos = oldStr.LastIndexOf(" - ");
                string chanstr = "";
                if (dashpos > 0)
                    chanstr = oldStr.Substring(dashpos + 3);

                for (int p = 0; p < m_PeriphList.Count; p++) {
                    if (m_PeriphList[p].pidstr == pidstr) {
                        string newstr = pidstr + " - ";
                        if (m_PeriphList[p].note != "")
                            newstr += m_PeriphList[p].note + " - ";
                        newstr += chanstr;
                        annots.m_AnnotList[i].chan = newstr;
                    }
                }
            }
        }
        
		private string GetExportFPath ()
		{
            // Registry.GetValue returns null when the key itself is missing, and the default ""
            // when only the value is missing. Both cases therefore yield an empty path.
            if (Registry.GetValue(MainForm.ProgKey, "PeriphExportFile", "") == null)
                return "";

            return (string)Registry.GetValue(MainForm.ProgKey, "PeriphExportFile", "");
            
		}

		private void SetExportFPath (string fpath)
		{
			Registry.SetValue(MainForm.ProgKey, "PeriphExportFile", fpath);
		}

        private int GetTempMode()
        {
            // As with the export path, a missing key gives 0. A stored value is cast to int, so it
            // must be a DWORD.
            if (Registry.GetValue(MainForm.ProgKey, "TempMode", 0) == null)
                return 0;

            return (int)Registry.GetValue(MainForm.ProgKey, "TempMode", 0);
        }

        private void SaveTempMode(int mode)
        {
            Registry.SetValue(MainForm.ProgKey, "TempMode", mode);
        }

        /// <summary>
        /// Updates the field and persists it, so the mode survives a restart.
        /// </summary>
        public void SetTempMode(int tmode)
        {
            m_TempMode = tmode;
            SaveTempMode(m_TempMode);
        }
        
        /// <summary>
        /// Linear search by the decimal pid string. Returns "" when no peripheral matches.
        /// </summary>
        public string GetPeriphNote(uint pid)
        {
            string pidstr = pid.ToString();
            for (int i = 0; i < m_PeriphList.Count; i++) {
                if (m_PeriphList[i].pidstr == pidstr)
                    return m_PeriphList[i].note;
            }
            return "";
        }

        /// <summary>
        /// Only the first entry with this pid is changed. Every changed note is then saved at once.
        /// An unknown pid changes and saves nothing.
        /// </summary>
        public void SetPeriphNote(string pidstr, string note)
        {
            for (int i = 0; i < m_PeriphList.Count; i++) {
                if (m_PeriphList[i].pidstr == pidstr) {
                    m_PeriphList[i].note = note;
                    m_PeriphList[i].notechanged = true;
                    SavePeriphNotes();
                    return;
                }
            }
        }

        public void SetPeriphNote(uint pid, string note)
        {
            SetPeriphNote(pid.ToString(), note);
        }

        private void SavePeriphNotes()
        {
            // The index advances inside each branch rather than in the loop header, because a
            // hyphenated pid consumes ten entries at once.
            for (int i = 0; i < m_PeriphList.Count; ) {
                // Hyphenated pids are handled as runs of ten consecutive entries. Their notes are
                // collected into one array and written together to the file of the run's first
                // entry, if any entry in the run changed. The list must hold these entries in
                // complete runs of ten.
                if (m_PeriphList[i].pidstr.Contains("-")) {
                    bool dowrite = false;
                    string[] ps = new string[10];
                    string fpath = m_PeriphList[i].fpath;
                    for (int j = 0; j < 10; j++) {
                        ps[j] = m_PeriphList[i].note;
                        if (m_PeriphList[i].notechanged)
                            dowrite = true;
                        i++;
                    }
                    if (dowrite) {
                        SitePrep.DCVLogFile.SetPeriphNotes(fpath, ps);
                    }
                }
                else {
                    // Other peripherals are written one by one. The changed flag is cleared so the
                    // next save skips them.
                    if (m_PeriphList[i].notechanged) {
                        SitePrep.TempHumLogFile.SetPeriphNote(m_PeriphList[i].fpath, m_PeriphList[i].note);
                        m_PeriphList[i].notechanged = false;
                    }
                    i++;
                }
            }
        }

        private void butChannels_Click(object sender, System.EventArgs e)
        {
            PeriphChansDialog dialog = new PeriphChansDialog();
            dialog.m_TempMode = m_TempMode;
            dialog.m_PeriphList = m_PeriphList;
            // The dialog edits channel selections, notes and temperature mode. The steps after it
            // persist those edits before the chart is redrawn.
            dialog.m_PeriphType = GetPType();
            dialog.ShowDialog();
            m_TempMode = dialog.m_TempMode;
            SaveTempMode(m_TempMode);
            SavePeriphNotes();
            // Notes appear inside annotation labels, so labels are rewritten before FillChart
            // draws them.
            FixAnnotations();
            FillChart();
        }

        private void SyncHorizRulers()
        {
            if (m_PerType == PERIPH_TYPE.DC || m_PerType == PERIPH_TYPE.DA || m_PerType == PERIPH_TYPE.DW)
            {   // Update the other two DC chart types so that their horiz ruler settings are synced
                // Copies the active chart's ruler settings into the other two DC-family charts,
                // skipping itself. Other peripheral types sync nothing, but the annotation file is
                // still saved.
                PERIPH_TYPE pertype = m_PerType;
                Annotations annots = GetActiveAnnotations();
                if (pertype != PERIPH_TYPE.DC) {
                    m_c1ChartAnnotDCV.SyncHorizRulers(annots);
                }
                if (pertype != PERIPH_TYPE.DA) {
                    m_c1ChartAnnotDCI.SyncHorizRulers(annots);
                }
                if (pertype != PERIPH_TYPE.DW) {
                    m_c1ChartAnnotDCW.SyncHorizRulers(annots);
                }
            }
            // May as well save this setting now too
            MainForm.Get().m_AnnotFile.Save();
        }

        public void FormClosing()
        {
            // Called from outside as a method, not as an event handler, so ruler settings are
            // synced and saved before the window closes.
            SyncHorizRulers();
        }

        private void cmbContent_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rulers are synced before the content changes so the outgoing view's settings are not
            // lost.
            SyncHorizRulers();
            // m_LegendVisible is indexed by m_PerType. The checkbox is stored under the type in
            // effect before FillChart and read back under the type in effect after it.
            m_LegendVisible[(int)m_PerType] = chkLegend.Checked;
            FillChart();
            chkLegend.Checked = m_LegendVisible[(int)m_PerType];
        }

        public void cmbContentSet(string str)
        {
            cmbContent.Text = str;
        }

        private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Nothing happens on an empty chart or when clicking outside the plot area
            // horizontally.
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            Point p1 = c1Chart1.ChartArea.PlotArea.Location;
            int plotX1 = p1.X;
            int plotX2 = p1.X + c1Chart1.ChartArea.PlotArea.Size.Width;
            if (e.X < plotX1 || e.X > plotX2)
                return;

            double xval1 = 0;
            double yval1 = 0;
            // Only X matters here, so Y is passed as 0. The X data coordinate is an OLE Automation
            // date, which is converted to a DateTime and sent to the event log window.
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(e.X, 0, ref xval1, ref yval1))
            {
                DateTime dt = DateTime.FromOADate(xval1);
                MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
            }
        }

        private int ExportData()
        {
            List<ExportStatusDialog.XLSListEntry>[] entries = new List<ExportStatusDialog.XLSListEntry>[1];
            entries[0] = new List<ExportStatusDialog.XLSListEntry>();
            // These values select a window of a DW peripheral's dispvals. DC uses indices 0 to 8,
            // DA uses 9 to 17, and DW uses 18 to 20. Channel j of the window maps to index j +
            // dispstart.
            int dispstart = 0;
            int dispend = 9;
            if (m_PerType == PERIPH_TYPE.DA) {
                dispstart = 9;
            }
            else if (m_PerType == PERIPH_TYPE.DW) {
                dispstart = 18;
                dispend = 3;
            }

            int numchans = 0;

            // The first pass only counts columns. It must apply the same filters as the two passes
            // below so that column indexes line up. HT peripherals are included when viewing TH,
            // and DW peripherals contribute their window under any DC-family view.
            for (int i = 0; i < m_PeriphList.Count; i++) {
                if ((m_PeriphList[i].ptype == m_PerType || ((m_PeriphList[i].ptype) == PERIPH_TYPE.HT && m_PerType == PERIPH_TYPE.TH)) && m_PeriphList[i].ptype != PERIPH_TYPE.DW) {
                    for (int j = 0; j < m_PeriphList[i].dispvals.Length; j++) {
                        if (PeriphActive(i, j)) {
                            numchans++;
                        }
                    }
                }
                else if (m_PeriphList[i].ptype == PERIPH_TYPE.DW) {
                    if (m_PerType == PERIPH_TYPE.DC || m_PerType == PERIPH_TYPE.DA || m_PerType == PERIPH_TYPE.DW) {
                        for (int j = 0; j < dispend; j++) {
                            if (m_PeriphList[i].dispvals[j + dispstart]) {
                                numchans++;
                            }
                        }
                    }
                }
            }

            // Values from 255 up are rejected and return -1 before any work is done.
            if (numchans >= 0xFF) {
				MessageBox.Show("Excel supports a maximum of 255 columns and you have " + numchans + " active.\r\nPlease deselect channels to be compatible with Excel.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}

            // dataptr holds one cursor per column into that peripheral's logvals. Each cursor
            // advances independently as samples are consumed.
            int[] dataptr = new int[numchans];
            for (int i = 0; i < numchans; i++) {
                dataptr[i] = 0;
            }
            
            int curcol = 0;
            DateTime mindt = DateTime.MaxValue;
            string[] labels = new string[numchans + 1];
            labels[0] = "Date/Time";

            // The second pass walks peripherals in m_PeriphOrder, which fixes the column order. It
            // also moves each cursor to the first sample at or after m_ZoomStart, or to the last
            // sample if none is that late. mindt becomes the earliest such timestamp.
            for (int i = 0; i < m_PeriphList.Count; i++) {
                int id = m_PeriphOrder[i];
                if ((m_PeriphList[id].ptype == m_PerType || ((m_PeriphList[id].ptype) == PERIPH_TYPE.HT && m_PerType == PERIPH_TYPE.TH)) && m_PeriphList[id].ptype != PERIPH_TYPE.DW) {
                    for (int j = 0; j < m_PeriphList[id].dispvals.Length; j++) {
                        if (PeriphActive(id, j)) {
                            if (dataptr[curcol] < m_PeriphList[id].logvals.Count) {
                                DateTime dt = m_PeriphList[id].logvals[dataptr[curcol]].dt;
                                while (dt < m_ZoomStart && dataptr[curcol] < (m_PeriphList[id].logvals.Count - 1)) {
                                    dataptr[curcol]++;
                                    dt = m_PeriphList[id].logvals[dataptr[curcol]].dt;
                                }
                                if (dt < mindt) {
                                    mindt = dt;
                                }
                            }			
                            // labels[0] is the date column, so channel columns are shifted by one.
                            labels[curcol + 1] = GetChanLabel(m_PeriphList[id], j);
                            curcol++;
                        }
                    }
				}
                else if (m_PeriphList[id].ptype == PERIPH_TYPE.DW) {
                    if (m_PerType == PERIPH_TYPE.DC || m_PerType == PERIPH_TYPE.DA || m_PerType == PERIPH_TYPE.DW) {
                        for (int j = 0; j < dispend; j++) {
                            if (m_PeriphList[id].dispvals[j + dispstart]) {
                                if (dataptr[curcol] < m_PeriphList[id].logvals.Count) {
                                    DateTime dt = m_PeriphList[id].logvals[dataptr[curcol]].dt;
                                    while (dt < m_ZoomStart && dataptr[curcol] < (m_PeriphList[id].logvals.Count - 1)) {
                                        dataptr[curcol]++;
                                        dt = m_PeriphList[id].logvals[dataptr[curcol]].dt;
                                    }
                                    if (dt < mindt) {
                                        mindt = dt;
                                    }
                                }
                                labels[curcol + 1] = GetChanLabel(m_PeriphList[id], j + dispstart);
                                curcol++;
                            }
                        }
                    }
                }
            }

            curcol = 0;
            bool usefahrenheit = m_TempMode != 0;
            // Merges all columns by timestamp. Each pass builds one row for mindt, taking a value
            // only from columns whose current sample has exactly that time, and advancing those
            // cursors. Columns without a sample at that time keep double.MaxValue.
            do {
                ExportStatusDialog.XLSListEntry entry = new ExportStatusDialog.XLSListEntry();
                entry.vals = new double[numchans];
                for (int i = 0; i < numchans; i++) {
                    entry.vals[i] = double.MaxValue;
                }
                int totalvals = 0;
                DateTime nextdt = DateTime.MaxValue;
                curcol = 0;
                for (int i = 0; i < m_PeriphList.Count; i++) {
                    int id = m_PeriphOrder[i];
                    if ((m_PeriphList[id].ptype == m_PerType || ((m_PeriphList[id].ptype) == PERIPH_TYPE.HT && m_PerType == PERIPH_TYPE.TH)) && m_PeriphList[id].ptype != PERIPH_TYPE.DW) {
                        for (int j = 0; j < m_PeriphList[id].dispvals.Length; j++) {
                            if (!PeriphActive(id, j))
                                continue;
                            // An exhausted column still advances curcol so later columns stay
                            // aligned.
                            if (dataptr[curcol] >= m_PeriphList[id].logvals.Count) {
                                curcol++;
                                continue;
                            }
                            
                            float fval = m_PeriphList[id].logvals[dataptr[curcol]].vals[j];
                            if (m_PeriphList[id].logvals[dataptr[curcol]].dt == mindt) {
                                // Samples before the zoom start are consumed without being
                                // written. A row made only of them has totalvals 0 and is dropped.
                                if (mindt >= m_ZoomStart) {
                                    if (m_PerType == PERIPH_TYPE.TH) {
                                        if (usefahrenheit) {
                                            if (fval != float.MaxValue && !float.IsNaN(fval)) {
                                                // In Fahrenheit mode, channel 0 is converted with an
                                                // offset: 68 becomes (68-32)*5/9 = 20. Channel 2 is
                                                // only scaled, so 9 becomes 5. Values equal to
                                                // float.MaxValue and NaN are left as they are.
                                                if (j == 0)
                                                    fval = (fval - 32F) * (5F / 9F);
                                                else if (j == 2)
                                                    fval = fval * 5F / 9F;
                                            }
                                        }
                                    }
                                    else if (m_PerType == PERIPH_TYPE.DA && fval != float.MaxValue) {
                                        // For DA the value is multiplied by the peripheral's
                                        // imult. float.MaxValue is excluded so it is not scaled.
                                        fval *= (float)m_PeriphList[id].imult;
                                    }
                                    entry.vals[curcol] = fval;
                                    totalvals++;
                                }
								dataptr[curcol]++;
							}
							if (dataptr[curcol] < m_PeriphList[id].logvals.Count)
							{
								DateTime dt = m_PeriphList[id].logvals[dataptr[curcol]].dt;
								// nextdt collects the smallest pending timestamp not earlier than
								// the current row, across all columns. It becomes the next row's
								// time.
								if (dt < nextdt && dt >= mindt)
									nextdt = dt;
							}
							curcol++;
                        }
                    }
                    else if(m_PeriphList[id].ptype == PERIPH_TYPE.DW) {
                        if (m_PerType == PERIPH_TYPE.DC || m_PerType == PERIPH_TYPE.DA || m_PerType == PERIPH_TYPE.DW) {
                            for (int j = 0; j < dispend; j++) {
                                if (!m_PeriphList[id].dispvals[dispstart + j])
                                    continue;
                                if (dataptr[curcol] >= m_PeriphList[id].logvals.Count) {
                                    curcol++;
                                    continue;
                                }

                                float fval = m_PeriphList[id].logvals[dataptr[curcol]].vals[j + dispstart];
                                if (m_PeriphList[id].logvals[dataptr[curcol]].dt == mindt) {
                                    if (mindt >= m_ZoomStart) {
                                        if (m_PerType == PERIPH_TYPE.DA && fval != float.MaxValue) {
                                            // Under DA only the first six channels of a DW window
                                            // are scaled by imult. Under DW every channel in the
                                            // window is scaled.
                                            if (j < 6) {
                                                fval *= m_PeriphList[id].imult;
                                            }
                                        }
                                        else if (m_PerType == PERIPH_TYPE.DW && fval != float.MaxValue) {
                                            fval *= (float)m_PeriphList[id].imult;
                                        }
                                        entry.vals[curcol] = fval;
                                        totalvals++;
                                    }
                                    dataptr[curcol]++;
                                }
                                if (dataptr[curcol] < m_PeriphList[id].logvals.Count) {
                                    DateTime dt = m_PeriphList[id].logvals[dataptr[curcol]].dt;
                                    if (dt < nextdt && dt >= mindt)
                                        nextdt = dt;
                                }
                                curcol++;
                            }
                        }
                    }
                }

                if (totalvals > 0) {
                    entry.dt = mindt;
                    entries[0].Add(entry);
                }

                // The loop ends when the next time passes m_ZoomEnd, or when no column has samples
                // left.
                mindt = nextdt;
                if (mindt > m_ZoomEnd)
                    break;
                if (nextdt == DateTime.MaxValue)
                    break;

            } while (true);

            // Return codes: -2 means no rows, -3 means too many rows for an .xls target, and 0
            // means the export dialog ran. ExportFile takes an array of row lists, and only the
            // first is filled here.
            if (entries[0].Count == 0) {
                MessageBox.Show("There appears to be no data to export.\r\nPlease check your channel selections and zoom\r\nsettings and try again.", 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -2;
            }
            else if (entries[0].Count > 65532 && m_DestFile.ToLower().EndsWith(".xls")) {
                MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -3;
            }
            else {
                ExportStatusDialog dialog = new ExportStatusDialog();
                dialog.m_SiteID = MainForm.m_SiteID;
                dialog.ExportFile(m_DestFile, labels, entries);
                dialog.ShowDialog();
            }
            
            return 0;
        }
    
        private void butExport_Click(object sender, System.EventArgs e)
        {
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) {
                MessageBox.Show("There is no data in the chart to export.\nPlease enable channels and try again.", 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Loops until a non-.xls name is chosen, or returns if the dialog is cancelled.
            SaveFileDialog saveDialog = new SaveFileDialog();
            do {
                saveDialog.InitialDirectory = "";
                try {
                    // GetDirectoryName can throw on a malformed stored path. In that case the
                    // directory stays "" and the dialog opens at its default location.
                    saveDialog.InitialDirectory = Path.GetDirectoryName(m_DestFile);
                }
                catch (Exception ex) {
                    Console.WriteLine(ex);
                }
                saveDialog.Filter = "csv|*.csv";
                saveDialog.FilterIndex = 0;
                saveDialog.CheckFileExists = false;
                string fname = Path.GetFileName(m_DestFile);
                // An old .xls name is not offered as the default, since it would be rejected
                // below.
                if (!fname.ToLower().EndsWith(".xls"))
                    saveDialog.FileName = fname;
                else
                    saveDialog.FileName = "";
                if (saveDialog.ShowDialog() != DialogResult.OK)
                    return;
                
                string fpath = saveDialog.FileName;
                if (!fpath.ToLower().EndsWith(".xls")) {
                    m_DestFile = fpath;
                    // The accepted path is stored in the registry for the next export.
                    SetExportFPath(fpath);
                    break;
                }
                else {
                    MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", 
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            } while (true);

			// The target is deleted first. If it is locked or inaccessible, the export is
			// abandoned with a message and nothing is written.
			if (File.Exists(m_DestFile))
			{
				try
				{
					File.Delete(m_DestFile);
				}
				catch (UnauthorizedAccessException ex)
				{
					Console.WriteLine(ex);
                    MessageBox.Show("You do not have access to file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", 
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				catch (IOException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("Unable to open file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", 
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

            // The return code is not used here, because ExportData shows its own error messages.
            ExportData();
        }

        private void chkLegend_CheckedChanged(object sender, System.EventArgs e)
        {
            // The setting is remembered per chart type and applied at once.
            m_LegendVisible[(int)m_PerType] = chkLegend.Checked;
            c1Chart1.Legend.Visible = chkLegend.Checked;
            this.Invalidate();
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) {
                // The menu is rebuilt on each right click. "Full Size" is offered only while the
                // chart is not already full size.
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, new System.EventHandler(Size_Click));
                if (!MainForm.m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, new System.EventHandler(FullScreen_Click));
            }
        }

        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            // The modifier test requires Control alone, so Ctrl+Shift+V is not caught. Text that
            // does not parse is ignored, but the key is still marked handled so the control does
            // not process it.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V) {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt)) {
                    dtZoomStart.Value = dt;
                }
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C) {
                // The value is copied in the current culture's format, which TryParse in the paste
                // handler reads back under the same culture.
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V) {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt)) {
                    dtZoomEnd.Value = dt;
                }
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C) {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
        }

        private bool PeriphActive(int periphid, int dispid)
        {
            // For TH peripherals, display indices 2 and 3 count as active only when flag 2 and
            // their base channel (0 or 1) are both set. With dispvals {true, false, true, ...},
            // index 2 is active and index 3 is not. HT peripherals use the flag directly.
            if (m_PeriphList[periphid].ptype == PERIPH_TYPE.TH) {
                if (dispid == 2) {
                    return m_PeriphList[periphid].dispvals[0] && m_PeriphList[periphid].dispvals[2];
                }
                else if (dispid == 3) {
                    return m_PeriphList[periphid].dispvals[1] && m_PeriphList[periphid].dispvals[2];
                }
            }
            return m_PeriphList[periphid].dispvals[dispid];
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not from the
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
