/*
 * Shows one summary row per waveform-bearing event in a sortable grid: start, min and max power,
 * percentages of a typed size, voltage deviations, frequency, an editable field note and an export
 * tick. Compute starts a worker thread that imports each event's snapshot through SwellSnapshot,
 * reduces it to a row, and adds rows through Invoke-marshalled callbacks; percentages and the date
 * filter are applied at the end. The set of export-ticked event IDs is kept in WCS.dat in the site
 * folder and is reread whenever that file's write time changes. Column visibility, column order,
 * compute options and the export path persist in the registry. The ticked rows feed CSV export, a
 * printed report and the per-waveform folders made by BuildWaveformTree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.C1Preview;
using ExcelLibrary.SpreadSheet;

namespace SiteAnalyzer
{
    public partial class WaveformSummary : System.Windows.Forms.Form
    {
        // little container for flexgrid columns
        private class WaveformField
        {
            /// <summary>
            /// Column descriptor: field is the DataTable column name, heading the grid caption (a
            /// newline in it gives a two-line caption), type the .NET type name resolved by
            /// Type.GetType, width in pixels, and format the grid display format.
            /// </summary>
            public String field, heading, type;
            public int width;
            public String format;
            public WaveformField(String f, String h, String t, int wd, String fmt) { field = f; heading = h; type = t; width = wd; format = fmt; }
        };

        /// <summary>
        /// The array order sets both the DataTable column order and the initial grid column order.
        /// FormatGrid, DrawForm and the double-click handler address columns by these positions:
        /// index 21 is FieldNote and 22 is Enabled. Adding or moving an entry shifts those indexes,
        /// while saved column order is keyed by field name.
        /// </summary>
        private static WaveformField[] m_WaveformFields = new WaveformField[] {
            new WaveformField("TimeStamp", "Date/Time", "System.DateTime",130, "MMM dd, yy HH:mm:ss.fff"),
            new WaveformField("EventID", "Event\nID", "System.Int32",50, "0"),
            new WaveformField("KVAStart", "KVA\nStart", "System.Double",50, "0.0"),
            new WaveformField("KVAMin", "KVA\nMin", "System.Double",50, "0.0"),
            new WaveformField("KVAMax", "KVA\nMax", "System.Double",50, "0.0"),
            new WaveformField("KVAPercStart", "KVA%\nStart", "System.Double",50, "0.0"),
            new WaveformField("KVAPercMin", "KVA%\nMin", "System.Double",50, "0.0"),
            new WaveformField("KVAPercMax", "KVA%\nMax", "System.Double",50, "0.0"),
            new WaveformField("KWStart", "KW\nStart", "System.Double",50, "0.0"),
            new WaveformField("KWMin", "KW\nMin", "System.Double",50, "0.0"),
            new WaveformField("KWMax", "KW\nMax", "System.Double",50, "0.0"),
            new WaveformField("KWPercStart", "KW%\nStart", "System.Double",50, "0.0"),
            new WaveformField("KWPercMin", "KW%\nMin", "System.Double",50, "0.0"),
            new WaveformField("KWPercMax", "KW%\nMax", "System.Double",50, "0.0"),
            new WaveformField("PPVRMSMinDev", "PP Dev\nMin", "System.Double",60, "0.0"),
            new WaveformField("PPVRMSMaxDev", "PP Dev\nMax", "System.Double",60, "0.0"),
            new WaveformField("PGVRMSMinDev", "PG Dev\nMin", "System.Double",60, "0.0"),
            new WaveformField("PGVRMSMaxDev", "PG Dev\nMax", "System.Double",60, "0.0"),
            new WaveformField("FreqStart", "Freq\nStart", "System.Double",50, "0.0"),
            new WaveformField("FreqMin", "Freq\nMin", "System.Double",50, "0.0"),
            new WaveformField("FreqMax", "Freq\nMax", "System.Double",50, "0.0"),
            new WaveformField("FieldNote", "Field\nNote", "System.String",200, ""),
            new WaveformField("Enabled", "Export", "System.Boolean", 50, ""),
        };

        /// <summary>
        /// Holds one row per computed waveform summary; WaveformDataView over it is the grid's data
        /// source and carries the date/time RowFilter.
        /// </summary>
        private DataTable WaveformTable;
        private DataView WaveformDataView;
        private DataTable EVTTable;                         // data table that contains the event data
        private DataView EVTDataView;                       // data view for event table for IDs of WVSH files

        /// <summary>
        /// Indexes into the nine per-channel deviation arrays built in ImportWaveforms; for a
        /// Single source only the first entry of PPDEV_CHANS and the first two of PGDEV_CHANS are
        /// scanned.
        /// </summary>
        private int[] PPDEV_CHANS = new int[] { 0, 4, 1 };
        private int[] PGDEV_CHANS = new int[] { 3, 6, 8 };
        private bool m_UpdateDVRequest = false;

        /// <summary>
        /// Delegates used with Invoke so that the compute thread can reach the grid and the bound
        /// table on the UI thread.
        /// </summary>
        private delegate void UpdateDataViewCallback();
        private delegate void ResetDataViewCallback();
        private delegate void DrawFormCallback();
        private delegate void AddRowCallback(System.Data.DataRow row);

        /// <summary>
        /// Height of the caption row, set to two default rows so the two-line headings fit; with
        /// the designer's default row size of 19 this is 38.
        /// </summary>
        private int m_CaptionHeight;

        /// <summary>
        /// Background fills for alternating grid rows in OwnerDrawCell; brGreen is created with
        /// AliceBlue, the same colour the printed report uses for its alternating rows.
        /// </summary>
        private Brush brWhite;
        private Brush brGreen;
        private Brush brBlue;

        /// <summary>
        /// Sum of visible column widths from the last DrawForm, used to size the grid.
        /// </summary>
        private int m_ListWidth;
        /// <summary>
        /// DateTime.MinValue here means the range hasn't been taken from the event log yet;
        /// FillForm tests for it and NewSite puts it back.
        /// </summary>
        private DateTime m_dtStart = DateTime.MinValue;
        private DateTime m_dtEnd = DateTime.MaxValue;

        // Export Columns
        private String m_ExportFile = "";
        /// <summary>
        /// Set at the end of FormatGrid. DrawForm returns early until then, because it indexes grid
        /// columns that exist only once the view is bound and formatted.
        /// </summary>
        private bool m_FormatComplete = false;
        private PrintSetupReg m_PrintSetupReg;
        /// <summary>
        /// True while GetCheckboxStates sets controls from the registry, so the CheckedChanged
        /// handlers don't write a half-restored state back.
        /// </summary>
        private bool m_InitCheckBoxes = false;

        /// <summary>
        /// Source index copied from the combo box when Compute is pressed: 0 Wye, 1 Delta, any
        /// other value Single; -1 makes ImportWaveforms stop right after clearing the table. The
        /// m_Last values record the settings of the last computed table so DrawForm can colour
        /// Compute yellow when the controls differ from them.
        /// </summary>
        private int m_Source = -1;
        private int m_LastSource = -1;
        private bool m_FullCycle = false;
        private bool m_FreqComp = false;
        private bool m_LastFullCycle = false;
        private bool m_LastFreqComp = false;

        /// <summary>
        /// Last write time of WCS.dat that LoadExportList consumed; setting it back to MinValue
        /// makes the next load reread the file.
        /// </summary>
        DateTime m_LastDT = DateTime.MinValue;
        /// <summary>
        /// Event IDs ticked for export, kept in step with the contents of WCS.dat.
        /// </summary>
        System.Collections.Generic.List<int> m_ExportList = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Set for the life of the compute thread so that a second Compute click is ignored.
        /// </summary>
        private bool m_ImportActive = false;

        /// <summary>
        /// Builds the table before binding the grid so the grid gets one column per field, then
        /// formats it. Column order and checkbox states are restored after FormatGrid: setting a
        /// checkbox fires its handler, which calls DrawForm, and DrawForm only acts once
        /// m_FormatComplete is set.
        /// </summary>
        public WaveformSummary()
        {
            InitializeComponent();

            brWhite = new SolidBrush(Color.White);
            brGreen = new SolidBrush(Color.AliceBlue);
            brBlue = new SolidBrush(Color.DodgerBlue);

            CreateWaveformSummaryTable();

            WaveformDataView = new DataView(WaveformTable);

            // Add Event Log table to dataview so we can recover what data are in WVSH files
            EVTTable = SiteAnalyzer.MainForm.GetDataTable("EventLogTable");
            // A separate view over the shared event log table; GetWaveformList sets its own filter
            // and sort on this view, which leaves other views of that table as they were.
            EVTDataView = new DataView(EVTTable);

            // Binding the view makes grid row 0 the caption row with data from row 1, which every
            // grid loop in this class relies on.
            gridWaveforms.DataSource = WaveformDataView;

            // set other properties
            gridWaveforms.AllowEditing = true;
            // These settings replace the designer's multi-column sorting and single-row selection.
            gridWaveforms.AllowSorting = AllowSortingEnum.SingleColumn;
            gridWaveforms.AllowAddNew = false;
            gridWaveforms.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;  // keep the border...
            gridWaveforms.SelectionMode = SelectionModeEnum.RowRange;

            // finally format the header row and the columns
            m_CaptionHeight = gridWaveforms.Rows.DefaultSize * 2;
            FormatGrid();

            // Print options for this view are stored under their own registry name and loaded once
            // here; butPrint_Click writes them back after each print.
            m_PrintSetupReg = new PrintSetupReg("WaveformSummary");
            m_PrintSetupReg.ReadRegVals();
            // Stored export path, or empty when none has been saved yet.
            m_ExportFile = GetExportFPath();
            ReorderColumns();
            GetCheckboxStates();
        }

        /// <summary>
        /// Creates one column per m_WaveformFields entry, typed from its type name; Type.GetType
        /// resolves these names because they are core library types. Floats written into the Double
        /// columns are widened, so the float.MaxValue and float.MinValue seeds survive the trip
        /// back through Convert.ToSingle in drawing and export.
        /// </summary>
        private void CreateWaveformSummaryTable()
        {
            WaveformTable = new DataTable("WaveformSummaryTable");
            for (int i = 0; i < m_WaveformFields.Length; i++)
            {
                DataColumn column;
                column = new DataColumn();
                column.DataType = System.Type.GetType(m_WaveformFields[i].type);
                column.ColumnName = m_WaveformFields[i].field;
                column.ReadOnly = false;
                column.Unique = false;
                WaveformTable.Columns.Add(column);
            }
            // Registers the table with MainForm by its name, the same registry the constructor
            // uses to fetch the event log table.
            SiteAnalyzer.MainForm.AddDataTable(WaveformTable);
        }


        // Set up the format of the fixed rows and columns
        private void FormatGrid()
        {
            // format the header
            System.Drawing.Font fnt = new System.Drawing.Font(gridWaveforms.Cols[0].StyleDisplay.Font, System.Drawing.FontStyle.Bold);
            // Row 0 is the caption row: bold, centered, and twice the normal height so the
            // two-line headings fit.
            gridWaveforms.Rows[0].StyleDisplay.Font = fnt;
            gridWaveforms.Rows[0].StyleDisplay.TextAlign = TextAlignEnum.CenterCenter;
            gridWaveforms.Rows[0].Height = m_CaptionHeight;
            // With no fixed columns, grid column i is field i of m_WaveformFields until the user
            // drags columns around.
            gridWaveforms.Cols.Fixed = 0;
            gridWaveforms.Cols[0].Visible = true;
            gridWaveforms.Cols[1].Visible = true;
            gridWaveforms.Cols[1].Format = "0";

            // format the fields
            for (int i = 0; i < m_WaveformFields.Length; i++)
            {
                // Every column starts read-only and sortable; only the note and export columns are
                // opened for editing below.
                gridWaveforms.Cols[i].Caption = m_WaveformFields[i].heading;
                gridWaveforms.Cols[i].Width = m_WaveformFields[i].width;
                gridWaveforms.Cols[i].AllowEditing = false;
                gridWaveforms.Cols[i].AllowSorting = true;
                // The Boolean Enabled column gets no format string, leaving the grid's own Boolean
                // display in place.
                if (gridWaveforms.Cols[i].Name != "Enabled")
                {
                    gridWaveforms.Cols[i].Format = m_WaveformFields[i].format;
                }
                gridWaveforms.Cols[i].StyleDisplay.TextAlign = TextAlignEnum.LeftCenter;
            }
            // Allow editing of the field note and export columns
            gridWaveforms.Cols[21].AllowEditing = true;
            gridWaveforms.Cols[22].AllowEditing = true;
            // DrawForm checks this flag before touching any column.
            m_FormatComplete = true;
        }

        /// <summary>
        /// Takes the date range from the event log only the first time, while m_dtStart is still
        /// MinValue, and copies it into the pickers only when a real range came back. NewSite
        /// re-arms this by resetting m_dtStart.
        /// </summary>
        public void FillForm()
        {
            if (m_dtStart == DateTime.MinValue)
            {
                MainForm.Get().EventLogForm.GetStartEnd(ref m_dtStart, ref m_dtEnd);
                if (m_dtStart != DateTime.MinValue && m_dtStart != DateTime.MaxValue)
                {
                    dtZoomStart.Value = m_dtStart;
                    dtZoomEnd.Value = m_dtEnd;
                }
            }
        }

        /// <summary>
        /// Lays the form out top-down from the heading and applies column visibility from the
        /// checkboxes. It is called from Paint, column drags and resizes, option changes and the
        /// end of a compute; off the UI thread it re-enters itself through Invoke, which is
        /// synchronous, so the worker waits for layout to finish.
        /// </summary>
        private void DrawForm()
        {
            if (!m_FormatComplete)
            {
                return;
            }
            if (gridWaveforms.InvokeRequired)
            {
                DrawFormCallback d = new DrawFormCallback(DrawForm);
                Invoke(d, new object[] { });
            }
            else
            {
                // assume no matter what has happened, start working from scratch.
                Rectangle r1 = DisplayRectangle;
                Rectangle r2 = ClientRectangle;

                // Example: a 617-pixel client with a 37-pixel heading and a 119-pixel filter box
                // leaves 617 - 37 - 119 - 32 = 429 for the grid. It never drops below 119 + 12 +
                // 24 = 155, so on a short form the panels below can extend past the client area.
                int graphHeight = r2.Height - labHeading.Height - gbFilters.Height - 32;
                int filterHeight = gbFilters.Height + 12 + 24;
                if (graphHeight < filterHeight)
                {
                    graphHeight = filterHeight;
                }

                // size controls
                labHeading.Location = new Point((r2.Width - labHeading.Width) / 2, labHeading.Location.Y);

                // stop drawing calulations
                gridWaveforms.BeginUpdate();

                // Set fields invisible if requested
                gridWaveforms.Cols[m_WaveformFields[2].field].Visible = chkTotalKVA.Checked;
                // Columns are looked up by field name, so these toggles follow a column the user
                // has dragged elsewhere; TimeStamp, EventID and Enabled are never hidden here.
                gridWaveforms.Cols[m_WaveformFields[3].field].Visible = chkTotalKVA.Checked;
                gridWaveforms.Cols[m_WaveformFields[4].field].Visible = chkTotalKVA.Checked;

                gridWaveforms.Cols[m_WaveformFields[5].field].Visible = chkTotalKVAPer.Checked;
                gridWaveforms.Cols[m_WaveformFields[6].field].Visible = chkTotalKVAPer.Checked;
                gridWaveforms.Cols[m_WaveformFields[7].field].Visible = chkTotalKVAPer.Checked;

                gridWaveforms.Cols[m_WaveformFields[8].field].Visible = chkTotalKW.Checked;
                gridWaveforms.Cols[m_WaveformFields[9].field].Visible = chkTotalKW.Checked;
                gridWaveforms.Cols[m_WaveformFields[10].field].Visible = chkTotalKW.Checked;

                gridWaveforms.Cols[m_WaveformFields[11].field].Visible = chkTotalKWPer.Checked;
                gridWaveforms.Cols[m_WaveformFields[12].field].Visible = chkTotalKWPer.Checked;
                gridWaveforms.Cols[m_WaveformFields[13].field].Visible = chkTotalKWPer.Checked;

                gridWaveforms.Cols[m_WaveformFields[14].field].Visible = chkPPDev.Checked;
                gridWaveforms.Cols[m_WaveformFields[15].field].Visible = chkPPDev.Checked;

                gridWaveforms.Cols[m_WaveformFields[16].field].Visible = chkPGDev.Checked;
                gridWaveforms.Cols[m_WaveformFields[17].field].Visible = chkPGDev.Checked;

                gridWaveforms.Cols[m_WaveformFields[18].field].Visible = chkFreq.Checked;
                gridWaveforms.Cols[m_WaveformFields[19].field].Visible = chkFreq.Checked;
                gridWaveforms.Cols[m_WaveformFields[20].field].Visible = chkFreq.Checked;

                gridWaveforms.Cols[m_WaveformFields[21].field].Visible = chkFieldNote.Checked;

                // Compute the size of the list
                // This is a pain, because we can't just query the width of the flexgrid...
                int lw = 0;
                int cl = 0;
                for (int i = 0; i < gridWaveforms.Cols.Count; i++)
                {
                    if (gridWaveforms.Cols[i].Visible)
                    {
                        lw += gridWaveforms.Cols[i].Width;
                        cl++;
                    }
                }
                m_ListWidth = lw;

                // Grid width is the visible column total plus a vertical scrollbar and 2 pixels,
                // capped at the client width less 24; e.g. columns totalling 600 with a 17-pixel
                // scrollbar give 619.
                int wd = m_ListWidth + SystemInformation.VerticalScrollBarWidth + 2;
                int wdF = r2.Width - 24;
                if (wd > wdF)
                {
                    wd = wdF;
                }

                gridWaveforms.Size = new Size(wd, graphHeight);
                // The grid sits 8 pixels under the heading; each group box then chains off the one
                // to its left, so widening a group shifts everything to its right.
                gridWaveforms.Location = new Point(r1.Left + 12, labHeading.Location.Y + labHeading.Height + 8);

                gbFilters.Location = new Point(gridWaveforms.Location.X, gridWaveforms.Location.Y + gridWaveforms.Size.Height + 8);
                gbColumns.Location = new Point(gbFilters.Location.X + gbFilters.Width + 12, gbFilters.Location.Y);
                grpCompute.Location = new Point(gbColumns.Location.X + gbColumns.Width + 12, gbFilters.Location.Y);
                // Compute turns yellow when no source is picked, or when the source, full-cycle or
                // frequency-compensation choice differs from those of the last computed table,
                // marking the grid as not matching the current options.
                if (cmbSummarySource.SelectedIndex < 0 ||
                    m_LastSource != cmbSummarySource.SelectedIndex ||
                    m_LastFullCycle != chkCompFullCycle.Checked ||
                    m_LastFreqComp != chkFreqComp.Checked)
                {
                    butComputeSummary.BackColor = Color.Yellow;
                }
                else
                {
                    butComputeSummary.BackColor = SystemColors.Control;
                }
                butExport.Location = new Point(grpCompute.Location.X + grpCompute.Width + 12, gbColumns.Location.Y);
                // Print is shown only when MainForm.m_InHouse is set, and then placed under
                // Export.
                butPrint.Visible = MainForm.m_InHouse;
                if (MainForm.m_InHouse)
                {
                    butPrint.Location = new Point(butExport.Location.X, butExport.Location.Y + butExport.Height + 8);
                }

                // finally display the grid
                gridWaveforms.EndUpdate();

            }
        }

        /// <summary>
        /// Drops the computed rows and resets the date range and the last-compute settings, so
        /// FillForm reloads the range and Compute shows yellow. Unchecking the date filter fires
        /// its handler, which reruns UpdateDataView when the box had been checked.
        /// </summary>
        public void NewSite()
        {
            WaveformTable.Clear();
            m_dtStart = DateTime.MinValue;
            m_dtEnd = DateTime.MaxValue;
            chkDateTimeFilter.Checked = false;
            m_LastSource = -1;
            m_LastFullCycle = false;
            m_LastFreqComp = false;
        }

        // Goto an event by eventid - used to sync the event log and waveform summary
        public void GoToEventID(int eventid, int fromtop, bool activate)
        {
            // Searches grid rows, so the current sort and filter apply, for the first row with
            // this EventID and selects the row fromtop rows above it, clamped to 0; e.g. a match
            // at row 10 with fromtop 3 selects row 7. An unmatched ID leaves row at -1, so rr
            // clamps to 0.
            if (activate)
            {
                Activate();
            }
            int k;
            int row = -1;

            // find row with wvshid, starting from 1 to skip the header
            for (k = 1; k < gridWaveforms.Rows.Count; k++)
            {
                if (Convert.ToInt32(gridWaveforms.Rows[k]["EventID"]) == eventid)
                {
                    row = k;
                    break;
                }
            }

            int rr = row - fromtop;
            if (rr < 0)
            {
                rr = 0;
            }

            // Keeps the current column selection; only the row changes.
            gridWaveforms.Select(rr, gridWaveforms.ColSel);
        }

        /// <summary>
        /// Adds one computed row on the UI thread, since the table is bound to the grid; the
        /// compute thread calls this once per event.
        /// </summary>
        private void AddRow(DataRow row)
        {
            if (gridWaveforms.InvokeRequired)
            {
                AddRowCallback d = new AddRowCallback(AddRow);
                Invoke(d, new object[] { row });
            }
            else
            {
                gridWaveforms.BeginUpdate();
                WaveformTable.Rows.Add(row);
                gridWaveforms.EndUpdate();
            }
        }

        /// <summary>
        /// Reapplies the date filter and row sizing and keeps the selected event selected across
        /// the change. It runs on the UI thread, marshalling itself through the grid's Invoke when
        /// called from the compute thread.
        /// </summary>
        private void UpdateDataView()
        {
            if (gridWaveforms.InvokeRequired)
            {
                UpdateDataViewCallback d = new UpdateDataViewCallback(UpdateDataView);
                gridWaveforms.Invoke(d, new object[] { });
            }
            else
            {
                m_UpdateDVRequest = false;

                // Set reset dates
                DateTime dtst = DateTime.MinValue;
                DateTime dtnd = DateTime.MaxValue;

                if (chkDateTimeFilter.Checked)
                {
                    dtst = dtZoomStart.Value;
                    dtnd = dtZoomEnd.Value;
                }

                // Falls back to the event log range when the filter is off or a picker still holds
                // a DateTime extreme.
                if (!chkDateTimeFilter.Checked || dtst == DateTime.MinValue || dtnd == DateTime.MaxValue)
                {
                    MainForm.Get().EventLogForm.GetStartEnd(ref dtst, ref dtnd);
                }

                // filter based on datetime
                string rf = "";
                if (chkDateTimeFilter.Checked)
                {
                    if (rf != "")
                    {
                        rf += " AND ";
                    }
                    // DataView filter syntax takes dates between # signs; both bounds are
                    // inclusive. With the filter off rf stays empty and the view shows every row.
                    rf += "(TimeStamp >= #" + dtst.ToString() + "# AND TimeStamp <= #" + dtnd.ToString() + "#)";
                }

                // RowSel above 0 means a data row is selected, row 0 being the caption row. Its
                // EventID is saved because the filter change reorders and removes rows.
                int evid = -1;
                if (gridWaveforms.RowSel > 0)
                {
                    evid = Convert.ToInt32(gridWaveforms.Rows[gridWaveforms.RowSel]["EventID"]);
                }

                WaveformDataView.RowFilter = rf;
                // Rows are re-measured so wrapped field notes get their height back after the
                // filter change.
                gridWaveforms.AutoSizeRows();

                if (evid >= 0)
                {
                    // fromtop 0 puts the selection on the matching row itself, and activate false
                    // leaves focus where it is.
                    GoToEventID(evid, 0, false);
                }
            }
        }

        // Locate the waveform folder, preferring any folder that ends with the same name - so there isnt a dupe entry for same name date
        private String FindWaveformFolder(String fpath, String folder)
        {
            // Only the part after the first double underscore is compared, and only when that
            // marker isn't at the very start of the name. E.g. a request for 003__Pump, with
            // 007__Pump on disk, returns 007__Pump so that folder is reused; with no match the
            // requested name comes back unchanged.
            String[] wvlist = Directory.GetDirectories(fpath);
            foreach (String wvdir in wvlist)
            {
                String wname = Path.GetFileName(wvdir);
                int p1 = wname.IndexOf("__");
                if (p1 > 0)
                {
                    p1 += 2;
                }
                else
                {
                    p1 = 0;
                }

                int p2 = folder.IndexOf("__");
                if (p2 > 0)
                {
                    p2 += 2;
                }
                else
                {
                    p2 = 0;
                }
                String w1 = wname.Substring(p1);
                String w2 = folder.Substring(p2);
                if (w1 == w2)
                {
                    return wname;
                }
            }

            return folder;
        }
        /// <summary>
        /// For every export-ticked row of the view, in view order, creates a folder under fpath and
        /// has the new-chart form script-print that event's waveform into it as fname using
        /// pagedef. Returns 0 on success and -1 when a folder can't be created (folders already
        /// made stay) or when no row is ticked.
        /// </summary>
        public int BuildWaveformTree(String fpath, String fname, String pagedef)
        {
            // define waveforms
            // build temp waveform page structure
            ScriptReportDefs.WaveformPage page = new ScriptReportDefs.WaveformPage();
            page.dispfieldnote = true;          // print field note at the top
            page.displaycomment = false;
            page.dispphaseseq = false;
            page.dispvoltsangle = false;
            page.pageorient = 1;                // auto orientation

            // Count the number of waveforms flagged - so if 0 we can error back
            int waveformCount = 0;
            List<String> usedFolders = new List<String>();

            // go the the flexgrid / underlying datatable so we can access our "enabled" cells
            // The waveform snapshot data is also stored in this table, so we can use that data
            for (int k = 0; k < WaveformDataView.Count; k++)
            {
                if ((bool)WaveformDataView[k]["Enabled"] == true)
                {
                    waveformCount++;

                    // Folder numbers come from the row's position in the view, counting unticked
                    // rows too, not from its EventID; e.g. the third row with note Feeder A gives
                    // 003__Feeder A. The format 000__ pads to three digits and appends the
                    // underscores literally.
                    int wid = k + 1;
                    String folder = wid.ToString("000__") + WaveformDataView[k]["FieldNote"]?.ToString();
                    char[] invalidFilenameChars = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
                    // Characters Windows forbids in file names become spaces; the Trim below then
                    // drops any trailing ones.
                    if (folder.IndexOfAny(invalidFilenameChars) >= 0)
                    {
                        for (int i = 0; i < invalidFilenameChars.Length; i++)
                        {
                            folder = folder.Replace(invalidFilenameChars[i], ' ');
                        }
                    }

                    // See if this folder already exists.
                    String found = FindWaveformFolder(fpath, folder.Trim());
                    // If two rows resolve to the same existing folder, the later one falls back to
                    // its own generated name so no folder is shared between rows.
                    if (usedFolders.Contains(found))
                    {
                        found = folder.Trim();
                    }
                    folder = found;
                    usedFolders.Add(folder);

                    // Complete and create waveform folder
                    if (!fpath.EndsWith("\\"))
                    {
                        // fpath keeps the added backslash for later rows, and the EndsWith test
                        // stops it being doubled.
                        fpath += "\\";
                    }

                    folder = fpath + folder;
                    try
                    {
                        // CreateDirectory also succeeds when the folder already exists, which lets
                        // a folder from an earlier run be reused.
                        Directory.CreateDirectory(folder);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        MessageBox.Show("Unable to Create folder: " + folder + "\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return -1;
                    }
                    // The same WaveformPage object serves every row; only the file name, page
                    // definition and event ID change per waveform.
                    page.fname = folder + "\\" + fname;
                    page.pagedef = pagedef;
                    page.snapshotid = (int)WaveformDataView[k]["EventID"];

                    // Pass this waveform through the Event Waveforms Script printer
                    MainForm.Get().WaveformsNewChartForm.ScriptPrint(page);
                }
            }

            // Checked only after the loop, so an empty selection is reported once instead of
            // failing partway.
            if (waveformCount == 0)
            {
                MessageBox.Show("No Waveforms in the Waveform Summary.\nYou need to Compute the Waveform Summary table and make\nsure there are entries to create folders for.", "No Waveform Summary Entries", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Entry point for other views to push a date range into the pickers. Setting Checked to
        /// true fires chkDateTimeFilter_CheckedChanged when the box was clear, so UpdateDataView
        /// can run twice in that case.
        /// </summary>
        public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
        {
            dtZoomStart.Value = dtStart;
            dtZoomEnd.Value = dtEnd;

            if (forcefilter)
            {
                chkDateTimeFilter.Checked = true;
            }

            UpdateDataView();
        }

        /// <summary>
        /// Fills the six percentage columns of every table row from the KVA size typed in
        /// edSizeKVA. Unparsable or empty text leaves kvaBase at float.MaxValue, which blanks the
        /// percentages with DBNull. KVA and KW values are both divided by the same KVA size: with
        /// size 150, KVAStart 75 gives 50 and KWStart 60 gives 40.
        /// </summary>
        private void ProcPowerPerc()
        {
            int cnt = WaveformTable.Rows.Count;
            float kvaBase = float.MaxValue;
            try
            {
                // Convert.ToSingle parses with the current culture; an exception here just means
                // no base.
                kvaBase = Convert.ToSingle(edSizeKVA.Text);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            for (int i = 0; i < cnt; i++)
            {
                if (kvaBase == float.MaxValue)
                {
                    WaveformTable.Rows[i]["KVAPercStart"] = DBNull.Value;
                    WaveformTable.Rows[i]["KVAPercMin"] = DBNull.Value;
                    WaveformTable.Rows[i]["KVAPercMax"] = DBNull.Value;

                    WaveformTable.Rows[i]["KWPercStart"] = DBNull.Value;
                    WaveformTable.Rows[i]["KWPercMin"] = DBNull.Value;
                    WaveformTable.Rows[i]["KWPercMax"] = DBNull.Value;
                }
                else
                {
                    float v = Convert.ToSingle(WaveformTable.Rows[i]["KVAStart"]);
                    WaveformTable.Rows[i]["KVAPercStart"] = v / kvaBase * 100;

                    v = Convert.ToSingle(WaveformTable.Rows[i]["KVAMin"]);
                    WaveformTable.Rows[i]["KVAPercMin"] = v / kvaBase * 100;

                    v = Convert.ToSingle(WaveformTable.Rows[i]["KVAMax"]);
                    WaveformTable.Rows[i]["KVAPercMax"] = v / kvaBase * 100;

                    v = Convert.ToSingle(WaveformTable.Rows[i]["KWStart"]);
                    WaveformTable.Rows[i]["KWPercStart"] = v / kvaBase * 100;

                    v = Convert.ToSingle(WaveformTable.Rows[i]["KWMin"]);
                    WaveformTable.Rows[i]["KWPercMin"] = v / kvaBase * 100;

                    v = Convert.ToSingle(WaveformTable.Rows[i]["KWMax"]);
                    WaveformTable.Rows[i]["KWPercMax"] = v / kvaBase * 100;
                }
            }
        }

        /// <summary>
        /// Pulls each row's note from the field notes form by EventID so notes entered there appear
        /// here; this runs on activation and on every grid selection change.
        /// </summary>
        public void RefreshFieldNotes()
        {
            gridWaveforms.BeginUpdate();

            int rows = WaveformTable.Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                int evID = (int)WaveformTable.Rows[i]["EventID"];
                WaveformTable.Rows[i]["FieldNote"] = MainForm.Get().FieldNotesForm.GetFieldNote(evID);
            }

            gridWaveforms.AutoSizeRows();

            gridWaveforms.EndUpdate();
        }

        // Import should also include code to initialize form - like reading in the initial waveform summaries
        public bool Import()
        {
            // Clears the rows and the in-memory export list; the table stays empty until Compute
            // runs again.
            WaveformTable.Clear();
            m_LastDT = DateTime.MinValue;           // force reload of export table on activate
            m_ExportList = new System.Collections.Generic.List<int>();
            return true;
        }

        /// <summary>
        /// Fills wclist with the IDs of event log entries of the two snapshot types that have data
        /// present, ascending by EventID, and returns how many there are. The filter and sort stay
        /// set on EVTDataView afterwards.
        /// </summary>
        private int GetWaveformList(ref uint[] wclist)
        {
            // filter these to make sure we have waveforms
            string rf = "(EventType = 'Swell Snapshot' OR EventType = 'Waveform Capture') AND DataPresent = True";
            EVTDataView.Sort = "EventID ASC";
            EVTDataView.RowFilter = rf;
            int wccnt = EVTDataView.Count;
            wclist = new uint[wccnt];

            for (int k = 0; k < wccnt; k++)
            {
                wclist[k] = Convert.ToUInt32(EVTDataView[k]["EventID"]);
            }

            return wccnt;
        }

        /// <summary>
        /// Only when LoadExportList found a newer WCS.dat are the Enabled cells rewritten and a
        /// repaint requested. Because this also runs from the grid's Paint handler, the repaint it
        /// asks for finds the new timestamp already recorded and returns false, so painting doesn't
        /// loop.
        /// </summary>
        private bool RefreshExportList()
        {
            if (LoadExportList())
            {
                // update enabled checkboxes
                foreach (DataRow r in WaveformTable.Rows)
                {
                    // Every row is set true or false by membership, so ticks removed from the file
                    // are cleared here as well.
                    int evid = (int)r["EventID"];
                    r["Enabled"] = m_ExportList.Contains(evid);
                }
                gridWaveforms.Invalidate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the table on the UI thread; Invoke holds the compute thread until the clear is
        /// done.
        /// </summary>
        private void ResetDataView()
        {
            if (gridWaveforms.InvokeRequired)
            {
                ResetDataViewCallback d = new ResetDataViewCallback(ResetDataView);
                Invoke(d, new object[] { });
            }
            else
            {
                WaveformTable.Clear();
            }
        }

        /// <summary>
        /// Runs on the compute thread. Clears the table, records the settings being computed and
        /// reloads the export list, then for each waveform event imports and processes its snapshot
        /// and reduces it to one row. Percentages and the date filter are applied at the end; a
        /// cancel in the status dialog returns before that, leaving the rows added so far without
        /// percentages.
        /// </summary>
        private void ImportWaveforms()
        {
            // clear out the previous data
            ResetDataView();
            if (m_Source < 0)
            {
                return;
            }

            // Recorded before the loop, so DrawForm treats these settings as computed even if the
            // run is cancelled.
            m_LastSource = m_Source;
            m_LastFullCycle = m_FullCycle;
            m_LastFreqComp = m_FreqComp;

            // load the export list in case enabled has changed
            LoadExportList();

            // Read all waveforms in the table
            uint[] wclist = new uint[0];
            int wccnt = GetWaveformList(ref wclist);

            for (int i = 0; i < wccnt; i++)
            {
                if(MainForm.Get().StatusDialog.Canceled())
                {
                    return;
                }
                // Percent complete; e.g. the 5th of 10 events reports 50.
                MainForm.Get().StatusDialog.SetProgress((int)((float)(i + 1) / (float)wccnt * 100));

                int evid = (int)wclist[i];
                SwellSnapshot.WaveformData wData = new SwellSnapshot.WaveformData();

                // pull in data
                int snapshotnum = SwellSnapshot.ImportSnapshot(evid, ref wData);

                // Half-cycle RMS is used unless Full Cycle VRMS is ticked, and freqsync follows
                // Freq. Comp.; both are read from the controls at this point.
                wData.ishalfcyclerms = !chkCompFullCycle.Checked;
                wData.freqsync = chkFreqComp.Checked;

                // The source index maps onto the power source type in combo box order: 0 Wye, 1
                // Delta, any other value Single.
                if (m_Source == 0)
                {
                    wData.powersource = SitePanel.PowerSourceType.WYE;
                }
                else if (m_Source == 1)
                {
                    wData.powersource = SitePanel.PowerSourceType.DELTA;
                }
                else
                {
                    wData.powersource = SitePanel.PowerSourceType.SINGLE;
                }

                // Processing runs only when the import returned a non-negative number; the row is
                // built from wData either way.
                if (snapshotnum >= 0)
                {
                    SwellSnapshot.ProcWaveformData(ref wData);
                }

                // Now read the snapshot and compute min, max
                DataRow wr = WaveformTable.NewRow();

                wr["TimeStamp"] = wData.dt;
                wr["EventID"] = wData.evid;

                // Total KVA
                float kvaSum = 0.0f;
                int kvaCnt = 0;
                float kvaMin = float.MaxValue;
                float kvaMax = float.MinValue;
                // Points whose PowerPtCt is negative are averaged into the start value and all
                // other points feed min and max; e.g. 10 and 12 with negative counts plus 20 and
                // 30 otherwise give start 11, min 20, max 30. For a Single source the values come
                // from KVAVals[3], while the loop length follows TotalKVAVals.
                for (int n = 0; n < wData.TotalKVAVals.Length; n++)
                {
                    float v = 0.0f;
                    if (wData.powersource == SitePanel.PowerSourceType.SINGLE)
                    {
                        v = wData.KVAVals[3][n];
                    }
                    else
                    {
                        v = wData.TotalKVAVals[n];
                    }
                    // make sure this is a snapshot off the waveform
                    if (wData.PowerPtCt[n] < 0)
                    {
                        kvaSum += v;
                        kvaCnt++;
                    }
                    else
                    {
                        if (v < kvaMin)
                        {
                            kvaMin = v;
                        }
                        if (v > kvaMax)
                        {
                            kvaMax = v;
                        }
                    }
                }
                float kvaStart = 0.0f;
                // With no negative-count point the first value stands in as the start. Min and max
                // keep their float.MaxValue and float.MinValue seeds when no point fed them, and
                // the grid, export and report show those as blanks.
                if (kvaCnt > 0)
                {
                    kvaStart = kvaSum / kvaCnt;
                }
                else
                {
                    kvaStart = wData.TotalKVAVals[0];
                }
                wr["KVAStart"] = kvaStart;
                wr["KVAMin"] = kvaMin;
                wr["KVAMax"] = kvaMax;

                // Total KW
                float kwSum = 0.0f;
                int kwCnt = 0;
                float kwMin = float.MaxValue;
                float kwMax = float.MinValue;
                // Same start, min and max reduction as for KVA, applied to the KW values.
                for (int n = 0; n < wData.TotalKWVals.Length; n++)
                {
                    float v = 0.0f;
                    if (wData.powersource == SitePanel.PowerSourceType.SINGLE)
                    {
                        v = wData.KWVals[3][n];
                    }
                    else
                    {
                        v = wData.TotalKWVals[n];
                    }

                    // make sure this is a snapshot off the waveform
                    if (wData.PowerPtCt[n] < 0)
                    {
                        kwSum += v;
                        kwCnt++;
                    }
                    else
                    {
                        if (v < kwMin)
                        {
                            kwMin = v;
                        }
                        if (v > kwMax)
                        {
                            kwMax = v;
                        }
                    }
                }
                float kwStart = 0.0f;
                if (kwCnt > 0)
                {
                    kwStart = kwSum / kwCnt;
                }
                else
                {
                    kwStart = wData.TotalKWVals[0];
                }
                wr["KWStart"] = kwStart;
                wr["KWMin"] = kwMin;
                wr["KWMax"] = kwMax;

                // Voltage Deviations
                float[][] deviations = new float[9][];
                // One deviation array per channel, filled by ComputeVoltageDeviation against a
                // nominal. With freqsync the nominal is instead the mean of the channel's first
                // two RMS values, e.g. 118 and 122 give 120.
                for (int chan = 0; chan < 9; chan++)
                {
                    float nom = wData.RMSVNominal[chan];
                    if (wData.freqsync)
                    {
                        nom = (wData.RMSVVals[chan][0] + wData.RMSVVals[chan][1]) / 2.0f;
                    }
                    SwellSnapshot.ComputeVoltageDeviation(ref wData, chan, nom, ref deviations[chan]);
                }

                // build min/maxs
                float PPDevMin = float.MaxValue;
                float PPDevMax = float.MinValue;
                float PGDevMin = float.MaxValue;
                float PGDevMax = float.MinValue;

                // look for snapshot, not waveform points
                int rmsnum = deviations[0].Length;
                // rmsnum comes from channel 0, and every channel's array is indexed up to it.
                int ppdevCHANLen = PPDEV_CHANS.Length;
                int pgdevCHANLen = PGDEV_CHANS.Length;

                // A Single source scans only channel 0 for phase-to-phase and channels 3 and 6 for
                // phase-to-ground.
                if (wData.powersource == SitePanel.PowerSourceType.SINGLE)
                {
                    ppdevCHANLen = 1;
                    pgdevCHANLen = 2;
                }
                // Unlike the power values, only points with a non-negative RMSVPtCt count here;
                // deviations equal to float.MaxValue and channels whose nominal is below 50 are
                // skipped.
                for (int j = 0; j < rmsnum; j++)
                {
                    for (int l = 0; l < ppdevCHANLen; l++)
                    {
                        float dev = deviations[PPDEV_CHANS[l]][j];
                        // make sure this is a snapshot off the waveform
                        if (wData.RMSVPtCt[j] >= 0 && dev != float.MaxValue && wData.RMSVNominal[PPDEV_CHANS[l]] >= 50)
                        {
                            if (dev < PPDevMin)
                            {
                                PPDevMin = dev;
                            }
                            if (dev > PPDevMax)
                            {
                                PPDevMax = dev;
                            }
                        }
                    }
                    for (int l = 0; l < pgdevCHANLen; l++)
                    {
                        float dev = deviations[PGDEV_CHANS[l]][j];

                        // make sure this is a snapshot off the waveform
                        if (wData.RMSVPtCt[j] >= 0 && dev != float.MaxValue && wData.RMSVNominal[PGDEV_CHANS[l]] >= 50)
                        {
                            if (dev < PGDevMin)
                            {
                                PGDevMin = dev;
                            }
                            if (dev > PGDevMax)
                            {
                                PGDevMax = dev;
                            }
                        }
                    }
                }
                // The seeds remain when no point qualified, and the display shows them as blanks.
                wr["PPVRMSMinDev"] = PPDevMin;
                wr["PPVRMSMaxDev"] = PPDevMax;
                wr["PGVRMSMinDev"] = PGDevMin;
                wr["PGVRMSMaxDev"] = PGDevMax;

                // Frequency
                float freqSum = 0.0f;
                int freqCnt = 0;
                float freqMin = float.MaxValue;
                float freqMax = float.MinValue;
                // Only FreqVals[0] is read. Entries equal to float.MaxValue are skipped entirely;
                // the rest are split by FreqPtCt into the start average and min/max, as for power.
                for (int n = 0; n < wData.FreqVals[0].Length; n++)
                {
                    float fv = wData.FreqVals[0][n];
                    if (fv != float.MaxValue)
                    {
                        // make sure this is a snapshot off the waveform
                        if (wData.FreqPtCt[0][n] < 0)
                        {
                            freqSum += fv;
                            freqCnt++;
                        }
                        else
                        {
                            if (fv < freqMin)
                            {
                                freqMin = fv;
                            }
                            if (fv > freqMax)
                            {
                                freqMax = fv;
                            }
                        }
                    }

                }

                float freqStart = 0.0f;
                if (freqCnt > 0)
                {
                    freqStart = freqSum / freqCnt;
                }
                else
                {
                    freqStart = wData.FreqVals[0][0];
                }

                // Unlike the other columns, frequency seeds are stored as 0 rather than left for
                // the display to blank, including a start taken from a first point equal to
                // float.MaxValue.
                if (freqStart == float.MaxValue)
                {
                    wr["FreqStart"] = 0.0f;
                }
                else
                {
                    wr["FreqStart"] = freqStart;
                }

                if (freqMin == float.MaxValue)
                {
                    wr["FreqMin"] = 0.0f;
                }
                else
                {
                    wr["FreqMin"] = freqMin;
                }

                if (freqMax == float.MinValue)
                {
                    wr["FreqMax"] = 0.0f;
                }
                else
                {
                    wr["FreqMax"] = freqMax;
                }

                // Field note
                wr["FieldNote"] = MainForm.Get().FieldNotesForm.GetFieldNote(evid);

                // Export ticks come from the list loaded at the start of this run.
                wr["Enabled"] = m_ExportList.Contains(evid);

                // Added through the UI thread, one row per event, in ascending EventID order.
                AddRow(wr);
            }
            // ProcPowerPerc writes to the bound table, so it is run on the UI thread through the
            // form's Invoke before the view is refreshed.
            Invoke(new MethodInvoker(ProcPowerPerc));
            UpdateDataView();
        }

        /// <summary>
        /// Resize and visibility changes invalidate the form and its children; the Paint that
        /// follows runs DrawForm to lay everything out again.
        /// </summary>
        private void WaveformSummary_Resize(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        /// <summary>
        /// All layout happens from Paint, so any invalidation re-lays out the form.
        /// </summary>
        private void WaveformSummary_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void WaveformSummary_VisibleChanged(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        /// <summary>
        /// Activation rereads every field note and, if WCS.dat changed, the export ticks.
        /// </summary>
        private void WaveformSummary_Activated(object sender, EventArgs e)
        {
            RefreshFieldNotes();
            RefreshExportList();
        }

        /// <summary>
        /// Paints alternating row backgrounds and blanks seed values, leaving Handled false so the
        /// grid still does its own drawing of the cell. Errors go to the console so one bad cell
        /// doesn't stop painting.
        /// </summary>
        private void gridWaveforms_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                e.Handled = false;

                // don't shade the heading bar
                if (e.Row == 0)
                {
                    return;
                }

                // leave the checkbox cells to the grid's own drawing
                if (gridWaveforms.Rows[e.Row][e.Col].GetType() == typeof(bool))
                {
                    return;
                }

                // format double values to have no label if they show up as a error message
                // The reason this is only applied in the onwerdraw, because Flexgrid requires the
                // underlying datatable to have DBNull for the blanks instead of something like -1 (which normally shows)
                // as "no value"
                if (gridWaveforms.Rows[e.Row][e.Col].GetType() == typeof(double))
                {
                    // Double cells are narrowed to float so the float.MaxValue and float.MinValue
                    // seeds from ImportWaveforms compare equal and show as empty text.
                    float fval = Convert.ToSingle(gridWaveforms.Rows[e.Row][e.Col]);
                    if (fval == float.MaxValue || fval == float.MinValue)
                    {
                        e.Text = "";
                    }
                }

                // all other cells default to white or green
                if (e.Row % 2 == 0)
                {
                    // Even rows are white and odd rows AliceBlue, so row 1, the first data row, is
                    // AliceBlue.
                    e.Graphics.FillRectangle(brWhite, e.Bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(brGreen, e.Bounds);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Opens the clicked event in one of two chart forms chosen by MainForm.m_WaveformLast: 2
        /// picks the new chart form, any other value the swell snapshot form. The caption row and
        /// out-of-range rows are ignored.
        /// </summary>
        private void gridWaveforms_DoubleClick(object sender, EventArgs e)
        {
            if (gridWaveforms.Row < 1 || gridWaveforms.Row >= gridWaveforms.Rows.Count)
            {
                return;
            }
            // Column index 21, which FormatGrid opens for editing, is skipped so a double-click
            // there goes to editing instead of opening a chart.
            if (gridWaveforms.Col == 21)
            {
                return;
            }
            int wvID = (int)gridWaveforms.Rows[gridWaveforms.Row]["EventID"];
            if (MainForm.m_WaveformLast == 2)
            {
                MainForm.Get().WaveformsNewChartForm.SetSnapshotID(wvID);
                MainForm.Get().WaveformsNewChartForm.Visible = true;
                MainForm.Get().WaveformsNewChartForm.Activate();
            }
            else
            {
                MainForm.Get().SwellSnapshotForm.SetSnapshotID(wvID);
                MainForm.Get().SwellSnapshotForm.Visible = true;
                MainForm.Get().SwellSnapshotForm.Activate();
            }
        }

        // Check if manually edited the field note entry in that columns
        private void gridWaveforms_AfterEdit(object sender, RowColEventArgs e)
        {
            // A field note edit is written straight to the field notes form with the row's EventID
            // and timestamp; the row used is the grid's current row.
            if (gridWaveforms.Cols[e.Col].Name == "FieldNote")
            {
                try
                {
                    int evid = Convert.ToInt32(gridWaveforms.Rows[gridWaveforms.Row]["EventID"]);
                    DateTime dt = Convert.ToDateTime(gridWaveforms.Rows[gridWaveforms.Row]["TimeStamp"]);
                    String str = Convert.ToString(gridWaveforms.Rows[gridWaveforms.Row]["FieldNote"]);
                    MainForm.Get().FieldNotesForm.SetFieldNote(evid, dt, str);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show(ex.Message + "\n\n" + e.Row.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (gridWaveforms.Cols[e.Col].Name == "Enabled")
            {
                // Sync the export checkbox with the exportlist.
                bool en = Convert.ToBoolean(gridWaveforms.Rows[e.Row]["Enabled"]);

                // The new value is read before RefreshExportList, because a changed WCS.dat would
                // overwrite every Enabled cell. It is then put back on the matching table row and
                // the whole list saved, so the file holds this edit plus anything already in the
                // file.
                if (RefreshExportList())
                {
                    // Get eventid of target row in waveform table
                    int evid = (int)gridWaveforms.Rows[gridWaveforms.Row]["EventID"];
                    foreach (DataRow row in WaveformTable.Rows)
                    {
                        if ((int)row["EventID"] == evid)
                        {
                            row["Enabled"] = en;
                            break;
                        }
                    }
                }

                SaveExportList();
            }
            // Row height is refit after either edit, since a note may wrap onto more lines.
            gridWaveforms.AutoSizeRow(e.Row);
        }

        /// <summary>
        /// Sorting reorders the grid rows, so row heights are recomputed for their new contents.
        /// </summary>
        private void gridWaveforms_AfterSort(object sender, SortColEventArgs e)
        {
            // let the table sort, then update the display
            try
            {
                gridWaveforms.AutoSizeRows();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Redraws for the new layout, then stores the new order in the registry so ReorderColumns
        /// restores it next time.
        /// </summary>
        private void gridWaveforms_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            DrawForm();
            SaveColumnOrder();
        }

        private void gridWaveforms_AfterResizeColumn(object sender, RowColEventArgs e)
        {
            DrawForm();
        }

        /// <summary>
        /// Each column checkbox re-lays out the grid and saves all option states; the save is
        /// skipped while GetCheckboxStates is restoring.
        /// </summary>
        private void chkTotalKVA_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        private void chkTotalKW_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        private void chkPPDev_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        private void chkPGDev_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        private void chFreq_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        private void chkFieldNote_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        private void chkTotalKVAPer_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        private void chkTotalKWPer_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        /// <summary>
        /// Percentages are recomputed only when focus leaves the size box; the size itself isn't
        /// stored anywhere.
        /// </summary>
        private void edSizeKVA_Leave(object sender, EventArgs e)
        {
            ProcPowerPerc();
        }

        /// <summary>
        /// Toggling the filter reapplies or clears the date RowFilter.
        /// </summary>
        private void chkDateTimeFilter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDataView();
        }

        /// <summary>
        /// Applies the picker range to this view only, without switching the filter on; an end
        /// before the start is rejected, while equal values pass.
        /// </summary>
        private void butSetZoom_Click(object sender, EventArgs e)
        {
            DateTime dtst = dtZoomStart.Value;
            DateTime dtnd = dtZoomEnd.Value;

            if (dtst > dtnd)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            SetStartEndDateTime(dtst, dtnd, false);
        }

        /// <summary>
        /// Same check, but hands the range to MainForm.ZoomSetAll instead of applying it here.
        /// </summary>
        private void butSetAll_Click(object sender, EventArgs e)
        {
            DateTime dtst = dtZoomStart.Value;
            DateTime dtnd = dtZoomEnd.Value;

            if (dtst > dtnd)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            MainForm.Get().ZoomSetAll(dtst, dtnd);
        }

        // Register storage of export
        private String GetExportFPath()
        {
            // Registry.GetValue returns null when the key is missing and the given default when
            // only the value is; both cases end as an empty path.
            if (Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "WaveformSummaryExportFile", "") == null)
            {
                return "";
            }
            return (String)Microsoft.Win32.Registry.GetValue(MainForm.ProgKey, "WaveformSummaryExportFile", "");
        }
        private void SaveExportFPath(String fpath)
        {
            Microsoft.Win32.Registry.SetValue(MainForm.ProgKey, "WaveformSummaryExportFile", fpath);
        }

        /// <summary>
        /// Builds a string table from the grid: a header from the captions and one row per
        /// export-ticked grid row, so sort order and the date filter carry into the file. A column
        /// is included when visible, not Enabled and wider than 5 pixels, and the header and value
        /// loops use that same test so values stay under their headings.
        /// </summary>
        private void ExportData()
        {
            // export the WaveformTable.
            List<ExportStatusDialog.XLSListStrEntry> data = new List<ExportStatusDialog.XLSListStrEntry>();
            List<String> header = new List<String>();
            int colcnt = gridWaveforms.Cols.Count;
            for (int i = 0; i < colcnt; i++)
            {
                int cwd = gridWaveforms.Cols[i].Width;
                if (gridWaveforms.Cols[i].Visible && gridWaveforms.Cols[i].Name != "Enabled" && cwd > 5)
                {
                    String s = gridWaveforms.Cols[i].Caption.Replace('\n', ' ');        // must remove linefeed
                    header.Add(s);
                }
            }

            for (int j = 1; j < gridWaveforms.Rows.Count; j++)
            {
                if (Convert.ToBoolean(gridWaveforms.Rows[j]["Enabled"]))
                {
                    ExportStatusDialog.XLSListStrEntry row = new ExportStatusDialog.XLSListStrEntry();
                    row.vals = new String[header.Count];

                    int cnt1 = 0;
                    for (int i = 0; i < colcnt; i++)
                    {
                        int cwd = gridWaveforms.Cols[i].Width;
                        if (gridWaveforms.Cols[i].Visible && gridWaveforms.Cols[i].Name != "Enabled" && cwd > 5)
                        {
                            // Doubles are written with the column's own format and seeds become
                            // empty; dates use a fixed month-first format with milliseconds.
                            if (gridWaveforms.Rows[j][i].GetType() == typeof(double))
                            {
                                float fval = Convert.ToSingle(gridWaveforms.Rows[j][i]);
                                if (fval == float.MaxValue || fval == float.MinValue)
                                {
                                    row.vals[cnt1] = "";
                                }
                                else
                                {
                                    row.vals[cnt1] = fval.ToString(gridWaveforms.Cols[i].Format);
                                }
                            }
                            else if (gridWaveforms.Rows[j][i].GetType() == typeof(DateTime))
                            {
                                row.vals[cnt1] = Convert.ToDateTime(gridWaveforms.Rows[j][i]).ToString("MM/dd/yy HH:mm:ss.fff");
                            }
                            else
                            {
                                if (gridWaveforms.Cols[i].Name == "FieldNote")
                                {
                                    // Wrap the FieldNote in double-quotes
                                    row.vals[cnt1] = "\"" + gridWaveforms.Rows[j][i].ToString() + "\"";
                                }
                                else
                                {
                                    row.vals[cnt1] = gridWaveforms.Rows[j][i].ToString();
                                }
                            }
                            cnt1++;
                        }
                    }
                    data.Add(row);
                }
            }

            // Validate number of rows doesnt exceed excel
            if (data.Count > 65535 - 3 && m_ExportFile.ToLower().EndsWith(".xls"))
            {
                // The limit is 65535 - 3 = 65532 data rows, and it applies only to paths ending in
                // .xls.
                MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Check if any rows
            if (data.Count == 0)
            {
                MessageBox.Show("Please select Waveform Summaries to export from\r\nthe Export column.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The dialog is told to treat every value as a string and skip date-column handling,
            // is given the path, header and rows, and is then shown modally.
            ExportStatusDialog exdlg = new ExportStatusDialog();
            exdlg.m_SiteID = MainForm.m_SiteID;
            exdlg.m_XLSType = ExportStatusDialog.XLSListType.STRING_VALS;
            exdlg.m_DateTimeCol = false;         // skip date-column formatting

            exdlg.ExportFile(m_ExportFile, header.ToArray(), data);

            exdlg.ShowDialog();
        }

        /// <summary>
        /// Asks for a target file, looping until a name not ending in .xls is chosen or the dialog
        /// is cancelled; the accepted path is stored in the registry before exporting. An existing
        /// file is deleted first, and if it can't be deleted the export stops with a message.
        /// </summary>
        private void butExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog ofd = new SaveFileDialog();
            while (true)
            {
                ofd.InitialDirectory = "";
                try
                {
                    // GetDirectoryName throws on a malformed stored path; the start folder then
                    // stays empty.
                    ofd.InitialDirectory = Path.GetDirectoryName(m_ExportFile);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }

                ofd.Filter = "csv|*.csv";
                ofd.FilterIndex = 0;
                ofd.CheckFileExists = false;
                // A stored .xls name isn't offered again as the default file name.
                String s1 = Path.GetFileName(m_ExportFile);
                if (!s1.ToLower().EndsWith(".xls"))
                {
                    ofd.FileName = s1;
                }
                else
                {
                    ofd.FileName = "";
                }

                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                String fpath = ofd.FileName;
                if (!fpath.ToLower().EndsWith(".xls"))
                {
                    m_ExportFile = fpath;
                    SaveExportFPath(fpath);
                    break;
                }
                else
                {
                    MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

            if (File.Exists(m_ExportFile))
            {
                try
                {
                    File.Delete(m_ExportFile);
                }
                catch (UnauthorizedAccessException ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("You do not have access to file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("Unable to open file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            ExportData();
        }

        // render report
        public int RenderReport(C1.C1Preview.C1PrintDocument pd, bool blandscape)
        {
            // set landscape orientation
            pd.PageLayout.PageSettings.Landscape = blandscape;

            // set page margins
            pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");

            // The period printed is the picker range when the filter is on, otherwise the range
            // FillForm took from the event log.
            DateTime dtst, dtnd;
            dtst = new DateTime();
            dtnd = new DateTime();
            // Set reset dates
            if (chkDateTimeFilter.Checked)
            {
                dtst = dtZoomStart.Value;
                dtnd = dtZoomEnd.Value;
            }
            else
            {
                dtst = m_dtStart;
                dtnd = m_dtEnd;
            }


            // HEADER -------------

            // Setup the Header of the document to show the basic old-school report page stuff
            // create header
            RenderArea header = new RenderArea();
            // Header placement uses the preview library's expressions: prev refers to the item
            // added just before, and named items such as rtsitelabel let later items place
            // themselves relative to them.
            header.Height = new Unit(1, UnitTypeEnum.Inch);

            RenderArea footer = new RenderArea();

            // Logo
            System.IO.Stream logoStream = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
            // The logo comes from an embedded resource and is copied into a new Bitmap, which lets
            // the stream be closed before rendering.
            Image img = new Bitmap(Image.FromStream(logoStream));
            logoStream.Close();
            RenderImage rImage = new RenderImage(img);
            rImage.Height = "0.9in";
            header.Children.Add(rImage);

            // title
            RenderText title = new RenderText("Waveform Summary", new Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
            title.Y = "0";
            header.Children.Add(title);

            // Site
            Font fnt = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            // With no site name a blank label is still added under the name rtsitelabel, because
            // the client line below positions itself from rtsitelabel.bottom.
            if (MainForm.m_SiteInfo.m_Site == "")
            {
                RenderText repLabel = new RenderText("   ", fnt, AlignHorzEnum.Right);
                repLabel.Name = "rtsitelabel";
                repLabel.Width = "2in";
                repLabel.X = "(page.width / 2) - self.width - 0.1in";
                repLabel.Y = "prev.bottom";
                header.Children.Add(repLabel);
            }
            else
            {
                RenderText repLabel = new RenderText("Site:", fnt, AlignHorzEnum.Right);
                repLabel.Name = "rtsitelabel";
                repLabel.Width = "2in";
                repLabel.X = "(page.width / 2) - self.width - 0.1in";
                repLabel.Y = "prev.bottom";
                header.Children.Add(repLabel);
                RenderText rcName = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), fnt, AlignHorzEnum.Left);
                rcName.Width = "2.5in";
                rcName.X = "prev.right + 0.1in";
                rcName.Y = "prev.top";
                header.Children.Add(rcName);
            }

            // Client / Site Company Name
            fnt = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            // With both names present the client name sits left of center and the site company
            // right of it; otherwise whichever one exists, or a blank, is centered.
            if (MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "")
            {
                RenderText repLabel = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), fnt, AlignHorzEnum.Right);
                repLabel.Name = "rtclient";
                repLabel.Width = "3in";
                repLabel.X = "(page.width / 2) - self.width - 0.1in";
                repLabel.Y = "rtsitelabel.bottom";
                header.Children.Add(repLabel);

                RenderText rcName = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), fnt, AlignHorzEnum.Left);
                rcName.Width = "3in";
                rcName.X = "prev.right + 0.1in";
                rcName.Y = "prev.top";
                header.Children.Add(rcName);
            }
            else
            {
                String s1 = "   ";
                if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
                {
                    s1 = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
                }
                else if (MainForm.m_SiteInfo.m_SiteCompanyName != "")
                {
                    s1 = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
                }
                RenderText repLabel = new RenderText(s1, fnt, AlignHorzEnum.Center);
                repLabel.Name = "rtclient";
                repLabel.Width = "3in";
                repLabel.X = "(page.width - self.width) / 2 - 0.1in";
                repLabel.Y = "rtsitelabel.bottom";
                header.Children.Add(repLabel);
            }

            // Period
            RenderText period = new RenderText(dtst.ToString("MMM dd, yy HH:mm") + " - " + dtnd.ToString("MMM dd, yy HH:mm"), fnt, AlignHorzEnum.Center);
            period.Y = "rtclient.bottom";
            header.Children.Add(period);

            // Date
            RenderText date = new RenderText(DateTime.Now.ToString("d"), fnt, AlignHorzEnum.Right);
            // Print date in short date format, right-aligned at the top of the header.
            date.Width = "3.0in";
            date.X = "page.width - self.width";
            date.Y = "0";
            header.Children.Add(date);

            // add header at the top
            pd.PageLayout.PageHeader = header;


            // FOOTER -----------

            // If the user enabled a comment, allow it on the bottom
            if (m_PrintSetupReg.m_EnableComment == true)
            {
                // The comment box appears only when comments are enabled in the print setup,
                // holding the comment text from those same settings.
                fnt = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                RenderText comlabel = new RenderText("Comments:", fnt, AlignHorzEnum.Left);
                footer.Children.Add(comlabel);

                fnt = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);

                RenderText com = new RenderText(m_PrintSetupReg.m_RepComment, fnt);
                com.Width = "page.width";
                com.Height = "0.4in";
                com.Style.Padding.Left = new Unit(1, UnitTypeEnum.Point);
                com.Style.Padding.Right = new Unit(1, UnitTypeEnum.Point);
                com.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Pixel), Color.Black);
                footer.Children.Add(com);
            }

            // Copyright
            RenderText copyright = new RenderText("Copyright © 1996 Jalrono Monitoring Services, Inc.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), AlignHorzEnum.Left);
            footer.Children.Add(copyright);

            pd.PageLayout.PageFooter = footer;

            // ...and start a new document
            pd.StartDoc();

            // MAIN SECTION -----------
            RenderArea sectionWF = new RenderArea();
            // The body is built after StartDoc, which is called only once the header and footer
            // are assigned.
            sectionWF.Name = "Table";

            // make the table
            RenderTable tblWF = new RenderTable();
            tblWF.Style.GridLines.All = LineDef.Default;
            tblWF.Style.TextAlignHorz = AlignHorzEnum.Left;
            tblWF.Style.Font = new Font("Microsoft Sans Serif", 10);
            tblWF.Style.TextColor = Color.Black;
            tblWF.CellStyle.Padding.Left = "1mm";
            tblWF.CellStyle.Padding.Right = "1mm";

            // Fill the table with the rows flagged for export
            int wrow = 0;
            // Same column test as ExportData, over export-ticked grid rows in grid order; wrow
            // counts output rows and wcol output columns, so hidden columns leave no gaps.
            for (int row = 1; row < gridWaveforms.Rows.Count; row++)
            {
                if (Convert.ToBoolean(gridWaveforms.Rows[row]["Enabled"]))
                {
                    int wcol = 0;
                    for (int col = 0; col < gridWaveforms.Cols.Count; col++)
                    {
                        // only show the columns
                        String str = "";
                        int cwd = gridWaveforms.Cols[col].Width;
                        if (gridWaveforms.Cols[col].Visible && gridWaveforms.Cols[col].Name != "Enabled" && cwd > 5)
                        {
                            if (gridWaveforms.Rows[row][col].GetType() == typeof(double))
                            {
                                float fval = Convert.ToSingle(gridWaveforms.Rows[row][col]);
                                if (fval == float.MaxValue || fval == float.MinValue)
                                {
                                    str = "";
                                }
                                else
                                {
                                    str = fval.ToString(gridWaveforms.Cols[col].Format);
                                }
                            }
                            else if (gridWaveforms.Rows[row][col].GetType() == typeof(DateTime))
                            {
                                str = Convert.ToDateTime(gridWaveforms.Rows[row][col]).ToString("MM/dd/yy HH:mm:ss.fff");
                            }
                            else
                            {
                                str = gridWaveforms.Rows[row][col].ToString();
                            }
                            tblWF.Cells[wrow, wcol].Text = str;
                            // Colours are set before the caption row is inserted, so data row 0
                            // ends up at table row 1 in AliceBlue.
                            if (wrow % 2 == 0)
                            {
                                tblWF.Cells[wrow, wcol].Style.BackColor = Color.AliceBlue;
                            }
                            else
                            {
                                tblWF.Cells[wrow, wcol].Style.BackColor = Color.White;
                            }
                            wcol++;
                        }
                    }
                    wrow++;
                }
            }

            // The caption row is inserted at the top only after the data is in place, and is
            // marked as a header repeated on every page, with a gray background.
            tblWF.Rows.Insert(0);
            tblWF.RowGroups[0, 1].Header = TableHeaderEnum.All;                // repeatable headers

            tblWF.RowGroups[0, 1].Style.BackColor = Color.Gray;
            // table headers
            int hcnt = 0;
            for (int col = 0; col < gridWaveforms.Cols.Count; col++)
            {
                // only show the columns
                String str = "";
                int cwd = gridWaveforms.Cols[col].Width;
                if (gridWaveforms.Cols[col].Visible && gridWaveforms.Cols[col].Name != "Enabled" && cwd > 5)
                {
                    str = gridWaveforms.Cols[col].Caption.Replace('\n', ' ');       // convert newlines to spaces
                    tblWF.Cells[0, hcnt].Text = str;
                    hcnt++;
                }
            }

            int hcnt1 = 0;
            for (int col = 0; col < gridWaveforms.Cols.Count; col++)
            {
                // only show the columns
                int cwd = gridWaveforms.Cols[col].Width;
                if (gridWaveforms.Cols[col].Visible && gridWaveforms.Cols[col].Name != "Enabled" && cwd > 5)
                {
                    // Only TimeStamp and FieldNote get fixed widths, 40 mm and 50 mm; the other
                    // columns keep the table's default sizing.
                    if (gridWaveforms.Cols[col].Name == "TimeStamp")
                    {
                        tblWF.Cols[hcnt1].Width = new Unit("40mm");
                    }
                    else if (gridWaveforms.Cols[col].Name == "FieldNote")
                    {
                        tblWF.Cols[hcnt1].Width = new Unit("50mm");
                    }
                    hcnt1++;
                }
            }

            sectionWF.Children.Add(tblWF);
            pd.RenderBlock(sectionWF);

            pd.EndDoc();

            // Always returns 0.
            return 0;
        }


        // action - make a waveform report
        private void butPrint_Click(object sender, EventArgs e)
        {
            // Shows print setup with the phase sequence and volt angle options off and comments
            // picked from the waveform summary table; a cancel ends here.
            PrintSetupDialog ps = new PrintSetupDialog();
            ps.m_PrintSetupReg = m_PrintSetupReg;
            ps.m_EnablePhaseSeq = false;
            ps.m_EnableVoltAngle = false;
            ps.m_SiteInfo = MainForm.m_SiteInfo;
            ps.m_EnableSelect = true;
            ps.SetCommentTable(SelectComment.COMMENT_TABLE_ID.WaveformSummary);
            ps.ShowDialog();
            if (ps.m_Canceled)
            {
                return;
            }
            // Site info is written back after the dialog, which was handed MainForm.m_SiteInfo.
            MainForm.m_SiteInfo.WriteSiteInfo();
            ps.Dispose();

            // Print out a report
            PrintPreview pp = new PrintPreview();

            // The preview is given this file name as its path.
            String fname = "WaveformSummary.pdf";

            pp.m_fpath = fname;
            C1.C1Preview.C1PrintDocument pd = pp.GetPrintDocument();

            // render the report into the print document
            RenderReport(pd, m_PrintSetupReg.m_Landscape);

            pp.ShowDialog();
            // Print setup goes back to the registry after previewing; the document and preview are
            // then disposed and a collection forced.
            m_PrintSetupReg.WriteRegVals();

            pd.Dispose();
            pp.Dispose();
            GC.Collect();      //<- garbage collect here!
        }

        #region Register Load/Store
        /// <summary>
        /// Restores each option from the Columns registry key, first writing a default (false, or
        /// index 0 for the source) for any missing value so the read that follows always finds one.
        /// Every Checked or SelectedIndex assignment fires a handler that calls DrawForm and
        /// SaveCheckboxStates, and m_InitCheckBoxes makes those saves do nothing until all options
        /// are restored.
        /// </summary>
        private void GetCheckboxStates()
        {
            m_InitCheckBoxes = true;

            string origin = MainForm.ProgKey + "\\WaveformSummary\\Columns";

            bool val = false;
            if (Microsoft.Win32.Registry.GetValue(origin, "chkTotalKVA", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkTotalKVA", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkTotalKVA", 0));
            chkTotalKVA.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkTotalKVAPer", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkTotalKVAPer", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkTotalKVAPer", 0));
            chkTotalKVAPer.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkTotalKW", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkTotalKW", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkTotalKW", 0));
            chkTotalKW.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkTotalKWPer", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkTotalKWPer", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkTotalKWPer", 0));
            chkTotalKWPer.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkPPDev", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkPPDev", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkPPDev", 0));
            chkPPDev.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkPGDev", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkPGDev", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkPGDev", 0));
            chkPGDev.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkFreq", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkFreq", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkFreq", 0));
            chkFreq.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkFieldNote", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkFieldNote", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkFieldNote", 0));
            chkFieldNote.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "cmbSummarySource", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "cmbSummarySource", 0);
            }
            // The source index is read back as an int, matching how SetValue stores an int value.
            int sindex = (int)Microsoft.Win32.Registry.GetValue(origin, "cmbSummarySource", 0);
            cmbSummarySource.SelectedIndex = sindex;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkCompFullCycle", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkCompFullCycle", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkCompFullCycle", 0));
            chkCompFullCycle.Checked = val;

            if (Microsoft.Win32.Registry.GetValue(origin, "chkFreqComp", 0) == null)
            {
                Microsoft.Win32.Registry.SetValue(origin, "chkFreqComp", false);
            }
            val = Convert.ToBoolean(Microsoft.Win32.Registry.GetValue(origin, "chkFreqComp", 0));
            chkFreqComp.Checked = val;
            m_InitCheckBoxes = false;
        }

        /// <summary>
        /// Writes every option at once, whichever one changed, so the key always matches the
        /// controls.
        /// </summary>
        private void SaveCheckboxStates()
        {
            if (m_InitCheckBoxes)
            {
                return;
            }
            string origin = MainForm.ProgKey + "\\WaveformSummary\\Columns";
            Microsoft.Win32.Registry.SetValue(origin, "chkTotalKVA", chkTotalKVA.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "chkTotalKVAPer", chkTotalKVAPer.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "chkTotalKW", chkTotalKW.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "chkTotalKWPer", chkTotalKWPer.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "chkPPDev", chkPPDev.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "chkPGDev", chkPGDev.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "chkFreq", chkFreq.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "chkFieldNote", chkFieldNote.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "cmbSummarySource", cmbSummarySource.SelectedIndex);
            Microsoft.Win32.Registry.SetValue(origin, "chkCompFullCycle", chkCompFullCycle.Checked);
            Microsoft.Win32.Registry.SetValue(origin, "chkFreqComp", chkFreqComp.Checked);
        }

        /// <summary>
        /// Moves each field's column to its saved index, working in field order. Columns are found
        /// by name on each pass, so a lookup doesn't depend on where earlier moves left things.
        /// </summary>
        private void ReorderColumns()
        {
            int[] colorder = new int[0];
            GetColumnOrder(ref colorder);

            for (int i = 0; i < colorder.Length; i++)
            {
                String s1 = m_WaveformFields[i].field;
                if (gridWaveforms.Cols[s1].SafeIndex != colorder[i])
                {
                    gridWaveforms.Cols.Move(gridWaveforms.Cols[s1].SafeIndex, colorder[i]);
                }
            }
        }

        private void GetColumnOrder(ref int[] colorder)
        {
            colorder = new int[m_WaveformFields.Length];
            string origin = MainForm.ProgKey + "\\WaveformSummary\\Columns";
            // If the Columns key or any column value is missing, the identity order 0..22 is written
            // and returned.
            // Column names share this key with the checkbox values, so field names must not match
            // any checkbox value name.
            if (Microsoft.Win32.Registry.GetValue(origin, m_WaveformFields[0].field, null) != null)
            {
                // A single missing value discards the partly read order and falls through to write
                // the identity order.
                bool nodata = false;
                for (int i = 0; i < m_WaveformFields.Length; i++)
                {
                    if (Microsoft.Win32.Registry.GetValue(origin, m_WaveformFields[i].field, null) == null)
                    {
                        nodata = true;
                        break;
                    }
                    // SaveColumnOrder stores these as ints, so the cast matches.
                    int val = (int)Microsoft.Win32.Registry.GetValue(origin, m_WaveformFields[i].field, 0);
                    colorder[i] = val;
                }
                if (!nodata)
                {
                    return;
                }
            }

            for (int i = 0; i < m_WaveformFields.Length; i++)
            {
                Microsoft.Win32.Registry.SetValue(origin, m_WaveformFields[i].field, i);
                colorder[i] = i;
            }
        }

        /// <summary>
        /// Writes each grid column's current index under its Name, which for a bound column is the
        /// field name; e.g. after dragging EventID to the front, EventID is saved as 0 and
        /// TimeStamp as 1.
        /// </summary>
        private void SaveColumnOrder()
        {
            string origin = MainForm.ProgKey + "\\WaveformSummary\\Columns";
            int ccnt = gridWaveforms.Cols.Count;
            for (int i = 0; i < ccnt; i++)
            {
                Microsoft.Win32.Registry.SetValue(origin, gridWaveforms.Cols[i].Name, i);
            }
        }
        #endregion

        /// <summary>
        /// Only in in-house mode: double-clicking the form background calls MainForm.DockForm with
        /// true when the form has no MDI parent and with false when it has one.
        /// </summary>
        private void WaveformSummary_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // If testing, allow user to break View loose from the U-View for development.
            if (MainForm.m_InHouse)
            {
                // Dock from top level
                if (MdiParent == null)
                {
                    MainForm.Get().DockForm(this, true);
                }
                else
                {
                    MainForm.Get().DockForm(this, false);
                }
            }
        }

        /// <summary>
        /// A user close is cancelled and replaced by DockForm(this, true), so the user can't close
        /// the form this way; closes for other reasons go ahead.
        /// </summary>
        private void WaveformSummary_FormClosing(object sender, FormClosingEventArgs e)
        {
            // allow the user to undock from "testing" mode - dont close the program.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                MainForm.Get().DockForm(this, true);
                e.Cancel = true;
            }
        }

        // Building waveform export files

        // Read in the list of events that are in the exported waveform list.
        // This is done rather than using the registry because the list may be very long (larger than registry max)
        private bool LoadExportList()
        {
            // Returns true only when the list was actually replaced: false when the file is
            // missing, unchanged since the last load, or can't be opened.
            String fpath = SitePanel.GetSitePath() + "\\" + "WCS.dat";           // Waveform Current Summaries
            if (!File.Exists(fpath))
            {
                return false;           // nothing saved.
            }

            DateTime dt = File.GetLastWriteTime(fpath);
            // Comparing write times keeps every grid paint from rereading the file.
            if (DateTime.Compare(m_LastDT, dt) == 0)
            {
                return false;           // no new data to process
            }

            // Load in the wvsh numbers
            DataView dvs = new DataView(WaveformTable);

            Stream inFile = null;
            BinaryReader binReader = null;
            try
            {
                // open the file
                inFile = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                // MyFileOpen can return null instead of throwing; that is treated as nothing to
                // load.
                if (inFile == null)
                {
                    return false;
                }

                binReader = new BinaryReader(inFile);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (binReader != null)
                {
                    binReader.Close();
                }
                if (inFile != null)
                {
                    inFile.Close();
                }
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;                                       // nothing to restore
            }

            // Read in vals
            bool done = false;
            // The old list is cleared only after the file opened, then refilled with 32-bit event
            // IDs until the stream ends; a trailing partial ID also ends the read.
            m_ExportList.Clear();
            while (!done)
            {
                try
                {
                    int eventid = binReader.ReadInt32();
                    m_ExportList.Add(eventid);
                }
                catch (EndOfStreamException)
                {
                    done = true;
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                    done = true;
                }
            }

            // clean-up reader
            if (binReader != null)
            {
                binReader.Close();
            }
            if (inFile != null)
            {
                inFile.Close();
            }
            // Recorded only after a full read, so a failed open is retried on the next call.
            m_LastDT = dt;          // update the table

            return true;
        }

        // Save all waveforms that are enabled.
        // This resynchronizes the entire list
        private void SaveExportList()
        {
            // save to temp file, then move over to re-establish timestamp order.
            String fpath = SitePanel.GetSitePath() + "\\" + "WCS_X.dat";           // Waveform Current Summaries

            Stream outFile = null;
            BinaryWriter binWriter = null;
            try
            {
                // FileMode.Create truncates any temp file left from an earlier save.
                outFile = Utils.MyFileOpen(fpath, FileMode.Create, FileAccess.Write, FileShare.Write);
                if (outFile == null)
                {
                    return;
                }
                binWriter = new BinaryWriter(outFile);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (binWriter != null)
                {
                    binWriter.Close();
                }
                if (outFile != null)
                {
                    outFile.Close();
                }
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;                                       // nothing to restore
            }

            // A fresh, unfiltered view over the whole table, so ticked rows hidden by the date
            // filter are still saved.
            DataView dvs = new DataView(WaveformTable);
            // The in-memory list is rebuilt alongside the file so both hold the same IDs in the
            // same order.
            m_ExportList.Clear();

            for (int i = 0; i < dvs.Count; i++)
            {
                try
                {
                    // Each ticked row's EventID is written as a 4-byte integer, the layout
                    // LoadExportList reads back.
                    if (Convert.ToBoolean(dvs[i]["Enabled"]))
                    {
                        int evid = Convert.ToInt32(dvs[i]["EventID"]);
                        binWriter.Write(evid);
                        m_ExportList.Add(evid);
                    }
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                    if (binWriter != null)
                    {
                        binWriter.Close();
                    }
                    if (outFile != null)
                    {
                        outFile.Close();
                    }
                    return;
                }
            }

            // cleanup and rename the WCS_X to WCS
            if (binWriter != null)
            {
                binWriter.Close();
            }
            if (outFile != null)
            {
                outFile.Close();
            }

            // The old WCS.dat is deleted and the temp file moved into its place; if that fails the
            // temp file stays and m_LastDT is left alone. Recording the new write time afterwards
            // keeps LoadExportList from treating this save as a change from outside.
            String fname = SitePanel.GetSitePath() + "\\" + "WCS.dat";

            try
            {
                File.Delete(fname);
                File.Move(fpath, fname);
            }
            catch (UnauthorizedAccessException ex)
            {
                Console.WriteLine(ex);
                return;                             // nothing to restore
            }
            catch (IOException ex)
            {
                Console.WriteLine(ex);
                return;                             // nothing to restore
            }

            // keep the new timestamp
            m_LastDT = File.GetLastWriteTime(fname);
        }

        /// <summary>
        /// Grows the row while a cell is edited so the text stays visible: the editor text is
        /// measured wrapped to the column's displayed width less 2, and the row is raised to that
        /// height plus 4 when taller; e.g. 30 pixels of text lifts a 19-pixel row to 34. Rows never
        /// shrink here.
        /// </summary>
        private void gridWaveforms_ChangeEdit(object sender, EventArgs e)
        {
            // Dynamically resize editing fields 
            try
            {
                using (Graphics g = gridWaveforms.CreateGraphics())
                {
                    // Assume we're editing a string field
                    // Dynamically resize row to match height of text, if necessary
                    StringFormat fmt = new StringFormat();
                    int maxWidth = gridWaveforms.Cols[gridWaveforms.Col].WidthDisplay - 2;
                    string text = gridWaveforms.Editor.Text;
                    SizeF size = g.MeasureString(text, gridWaveforms.Font, maxWidth, fmt);
                    Row r = gridWaveforms.Rows[gridWaveforms.Row];
                    if (size.Height + 4 > r.HeightDisplay)
                        r.HeightDisplay = (int)size.Height + 4;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Changing the source only recolours Compute and saves the choice; the table keeps its
        /// values until Compute is pressed.
        /// </summary>
        private void cmbSummarySource_SelectedValueChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        // use thread to allow cancel
        private void ImportThread()
        {
            // The flag brackets the whole run, including the final DrawForm that clears the yellow
            // Compute state.
            m_ImportActive = true;
            ImportWaveforms();
            DrawForm();
            m_ImportActive = false;
        }

        /// <summary>
        /// Settings are copied into fields on the UI thread before the worker starts, and the new
        /// thread does the whole import; clicks while a run is active are ignored.
        /// </summary>
        private void butComputeSummary_Click(object sender, EventArgs e)
        {
            // calculate selected summary
            if (m_ImportActive)
            {
                return;
            }
            m_Source = cmbSummarySource.SelectedIndex;
            m_FullCycle = chkCompFullCycle.Checked;
            m_FreqComp = chkFreqComp.Checked;
            Thread t = new Thread(ImportThread);
            t.Start();
        }

        /// <summary>
        /// Compute options only recolour the Compute button and persist; they take effect at the
        /// next compute.
        /// </summary>
        private void chkCompFullCycle_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        private void chkFreqComp_CheckedChanged(object sender, EventArgs e)
        {
            DrawForm();
            SaveCheckboxStates();
        }

        /// <summary>
        /// Ctrl+V sets the picker from clipboard text that DateTime.TryParse accepts and ignores
        /// anything else; Ctrl+C copies the value as text. Both mark the key handled so the picker
        /// doesn't also act on it.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                String s1 = Clipboard.GetText();
                if (DateTime.TryParse(s1, out dt))
                {
                    dtZoomStart.Value = dt;
                }
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same clipboard handling as the start picker, for the end picker.
        /// </summary>
        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                String s1 = Clipboard.GetText();
                if (DateTime.TryParse(s1, out dt))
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

        /// <summary>
        /// Every grid repaint checks WCS.dat's write time, so ticks saved to that file appear
        /// without a recompute.
        /// </summary>
        private void gridWaveforms_Paint(object sender, PaintEventArgs e)
        {
            RefreshExportList();
        }

        /// <summary>
        /// Each selection change rereads every row's field note.
        /// </summary>
        private void gridWaveforms_SelChange(object sender, EventArgs e)
        {
            RefreshFieldNotes();
        }
    }
}
