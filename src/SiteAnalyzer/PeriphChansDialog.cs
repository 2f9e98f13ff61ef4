/*
 * Lets the user choose, for one peripheral type at a time, which channels of each peripheral are
 * shown. It does this through check boxes in a C1FlexGrid bound to a DataTable built from
 * m_PeriphList. On Load the type combo is filled and CreateTable and CreateGrid build the columns
 * and rows for the chosen type. Each edit is checked by CellDisabled and ValidateEdit, then
 * UpdatePeriphList copies it back into the matching list items by serial and PeriphsForm redraws
 * its chart. m_ColumnList and m_PeriphTable must stay in step, since much of the code reaches
 * table columns by their position in that list. The sort column, sort order and form size are
 * static, read from the registry under MainForm.ProgKey and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
using System.Data;
using C1.Win.C1FlexGrid;

namespace SiteAnalyzer
{
    /// <summary>
    /// Summary description for PeriphChansDialog.
    /// </summary>
    public class PeriphChansDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Width in pixels of the DU and TH check-box columns; DrawForm also uses it as the
        /// smallest width it gives the Note column.
        /// </summary>
        private const int GRIDCOL_WIDTH = 50;
        /// <summary>
        /// Width given to every column from index 2 onward for the DC, AP, DA and DW types.
        /// </summary>
        private const int GRIDCOL_WIDTH_DCW = 60;

        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbContent;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button butClearAll;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Label labTemperature;
        private System.Windows.Forms.ComboBox cmbTempMode;

        /// <summary>
        /// Column names in table order, rebuilt by CreateTable. Index 0 is always the serial and
        /// index 1 the note; the type-specific columns start at 2, and CreateGrid, UpdatePeriphList
        /// and butClearAll_Click all index by these positions.
        /// </summary>
        private List<string> m_ColumnList = new List<string>();

        /// <summary>
        /// Peripherals the dialog edits. Rows are built from these items, and UpdatePeriphList
        /// writes note, multiplier and flag changes back into the same items.
        /// </summary>
        public List<Periphs.PeriphItem> m_PeriphList = new List<Periphs.PeriphItem>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // Global variables to keep track of type and Celcius/Fahrenheit mode
        public Periphs.PERIPH_TYPE m_PeriphType;
        /// <summary>
        /// 0 selects the first entry of cmbTempMode (" °F") in CreateGrid and any other value
        /// selects the second; cmbTempMode_SelectedIndexChanged overwrites it with the chosen
        /// index.
        /// </summary>
        public int m_TempMode;
        private C1.Win.C1FlexGrid.C1FlexGrid gridPeriphs;
        /// <summary>
        /// Static, so it is shared by every instance of the dialog; CreateTable replaces it with a
        /// new table on each call.
        /// </summary>
        private static DataTable m_PeriphTable;

        private const string PERIPH_SORT_COL = "PeriphSortCol";
        private const string PERIPH_SORT_ORDER = "PeriphSortOrder";
        /// <summary>
        /// Sort column index, and order as 0 for ascending or 1 for descending. They are static so
        /// the values read from the registry by GetSortSettings are kept between dialogs, and
        /// RefreshSort updates them from the grid.
        /// </summary>
        private static int m_PeriphSortCol;
        private static int m_PeriphSortOrder;

        private const string PERIPHCHANS_HEIGHT = "PeriphChansHeight";
        private const string PERIPHCHANS_WIDTH = "PeriphChansWidth";
        /// <summary>
        /// Form size read from the registry; 0 means none has been stored, and the constructor then
        /// keeps the designer size.
        /// </summary>
        private static int m_Width;
        private static int m_Height;

        // Do a quick scan to determine if there are any DCW (VPS) Probes Selected
        private bool DCWProbePresent()
        {
            // Stops at the first DW item. The answer decides whether DC and DA tables get their
            // nine extra AC and ripple columns.
            for (int i = 0; i < m_PeriphList.Count; i++)
            {
                if (m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.DW)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Populate Peripheral Configuration Data Table
        /// </summary>
        private void CreateTable()
        {
            // A new table is made even for NONE, which then keeps no columns and no rows, and
            // m_ColumnList is left unchanged by that early return.
            m_PeriphTable = new DataTable("PeriphConfigTable");

            if (m_PeriphType == Periphs.PERIPH_TYPE.NONE)
                return;

            m_ColumnList.Clear();

            m_ColumnList.Add("Serial #");
            m_ColumnList.Add("Note");
            // Serial and Note are columns 0 and 1 for every type.
            m_PeriphTable.Columns.Add(m_ColumnList[0], typeof(string));
            m_PeriphTable.Columns.Add(m_ColumnList[1], typeof(string));

            // Each branch appends names and adds columns in the same order, so m_ColumnList[n]
            // names table column n. All added columns are Boolean check boxes, apart from the
            // float Mult column of DA.
            if (m_PeriphType == Periphs.PERIPH_TYPE.DU)
            {
                m_ColumnList.Add("Enable");
                m_PeriphTable.Columns.Add(m_ColumnList[2], typeof(Boolean));
            }
            else if (m_PeriphType == Periphs.PERIPH_TYPE.TH)
            {
                m_ColumnList.Add("Temp");
                m_PeriphTable.Columns.Add(m_ColumnList[2], typeof(Boolean));
                m_ColumnList.Add("Hum");
                m_PeriphTable.Columns.Add(m_ColumnList[3], typeof(Boolean));
                m_ColumnList.Add("CPH");
                m_PeriphTable.Columns.Add(m_ColumnList[4], typeof(Boolean));
            }
            else if (m_PeriphType == Periphs.PERIPH_TYPE.AP)
            {
                m_ColumnList.Add("Min");
                m_ColumnList.Add("Max");
                m_ColumnList.Add("Avg");
                m_PeriphTable.Columns.Add(m_ColumnList[2], typeof(Boolean));
                m_PeriphTable.Columns.Add(m_ColumnList[3], typeof(Boolean));
                m_PeriphTable.Columns.Add(m_ColumnList[4], typeof(Boolean));
            }
            else if (m_PeriphType == Periphs.PERIPH_TYPE.DC)
            {
                m_ColumnList.Add("VDC Min");
                m_ColumnList.Add("VDC Max");
                m_ColumnList.Add("VDC Avg");
                m_PeriphTable.Columns.Add(m_ColumnList[2], typeof(Boolean));
                m_PeriphTable.Columns.Add(m_ColumnList[3], typeof(Boolean));
                m_PeriphTable.Columns.Add(m_ColumnList[4], typeof(Boolean));

                // If VPS probe is selected, add these columns
                if (DCWProbePresent())
                {
                    m_ColumnList.Add("VAC Min");
                    m_ColumnList.Add("VAC Max");
                    m_ColumnList.Add("VAC Avg");
                    m_PeriphTable.Columns.Add(m_ColumnList[5], typeof(Boolean));
                    m_PeriphTable.Columns.Add(m_ColumnList[6], typeof(Boolean));
                    m_PeriphTable.Columns.Add(m_ColumnList[7], typeof(Boolean));
                    m_ColumnList.Add("VRip Min");
                    m_ColumnList.Add("VRip Max");
                    m_ColumnList.Add("VRip Avg");
                    m_PeriphTable.Columns.Add(m_ColumnList[8], typeof(Boolean));
                    m_PeriphTable.Columns.Add(m_ColumnList[9], typeof(Boolean));
                    m_PeriphTable.Columns.Add(m_ColumnList[10], typeof(Boolean));
                }
            }
            else if (m_PeriphType == Periphs.PERIPH_TYPE.DA)
            {
                // Mult at index 2 moves the IDC flags to 3..5; with a DW item present, IAC and
                // IRip take 6..11, for 12 columns in all.
                m_ColumnList.Add("Mult");
                m_PeriphTable.Columns.Add(m_ColumnList[2], typeof(float));
                m_ColumnList.Add("IDC Min");
                m_ColumnList.Add("IDC Max");
                m_ColumnList.Add("IDC Avg");
                m_PeriphTable.Columns.Add(m_ColumnList[3], typeof(Boolean));
                m_PeriphTable.Columns.Add(m_ColumnList[4], typeof(Boolean));
                m_PeriphTable.Columns.Add(m_ColumnList[5], typeof(Boolean));

                // If VPS probe is selected, add these columns
                if (DCWProbePresent())
                {
                    m_ColumnList.Add("IAC Min");
                    m_ColumnList.Add("IAC Max");
                    m_ColumnList.Add("IAC Avg");
                    m_PeriphTable.Columns.Add(m_ColumnList[6], typeof(Boolean));
                    m_PeriphTable.Columns.Add(m_ColumnList[7], typeof(Boolean));
                    m_PeriphTable.Columns.Add(m_ColumnList[8], typeof(Boolean));
                    m_ColumnList.Add("IRip Min");
                    m_ColumnList.Add("IRip Max");
                    m_ColumnList.Add("IRip Avg");
                    m_PeriphTable.Columns.Add(m_ColumnList[9], typeof(Boolean));
                    m_PeriphTable.Columns.Add(m_ColumnList[10], typeof(Boolean));
                    m_PeriphTable.Columns.Add(m_ColumnList[11], typeof(Boolean));
                }
            }

// VPS
            else if (m_PeriphType == Periphs.PERIPH_TYPE.DW)
            {
                // DW on its own shows only the three kW flags, at columns 2..4.
                m_ColumnList.Add("kW Min");
                m_ColumnList.Add("kW Max");
                m_ColumnList.Add("kW Avg");
                m_PeriphTable.Columns.Add(m_ColumnList[2], typeof(Boolean));
                m_PeriphTable.Columns.Add(m_ColumnList[3], typeof(Boolean));
                m_PeriphTable.Columns.Add(m_ColumnList[4], typeof(Boolean));
            }

            // A row is made for items of the dialog's own type, for HT items when showing TH, and
            // for DW items when showing DC or DA. Items of any other type get no row.
            for (int i = 0; i < m_PeriphList.Count; i++)
            {
                if (m_PeriphList[i].ptype == m_PeriphType ||
                    (m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.HT && m_PeriphType == Periphs.PERIPH_TYPE.TH) ||
                    ((m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.DW) && (m_PeriphType == Periphs.PERIPH_TYPE.DC)) ||
                    ((m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.DW) && (m_PeriphType == Periphs.PERIPH_TYPE.DA)))
                {
                    DataRow newRow = m_PeriphTable.NewRow();
                    newRow[m_ColumnList[0]] = m_PeriphList[i].pidstr;
                    newRow[m_ColumnList[1]] = m_PeriphList[i].note;
                    if (m_PeriphType == Periphs.PERIPH_TYPE.DU)
                    {
                        // dispvals holds one flag per channel; DU uses only index 0.
                        newRow[m_ColumnList[2]] = m_PeriphList[i].dispvals[0];
                    }
                    else if (m_PeriphType == Periphs.PERIPH_TYPE.TH)
                    {
                        newRow[m_ColumnList[2]] = m_PeriphList[i].dispvals[0];
                        // The item's own type picks the source: only TH items have Hum and CPH
                        // values, and for other rows those cells get false.
                        if (m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.TH)
                        {
                            newRow[m_ColumnList[3]] = m_PeriphList[i].dispvals[1];
                            newRow[m_ColumnList[4]] = m_PeriphList[i].dispvals[2];
                        }
                        else // For DUET and HTX do not populate Hum and CPH
                        {
                            newRow[m_ColumnList[3]] = false;
                            newRow[m_ColumnList[4]] = false;
                        }

                    }
                    else if (m_PeriphType == Periphs.PERIPH_TYPE.AP)
                    {
                        newRow[m_ColumnList[2]] = m_PeriphList[i].dispvals[0];
                        newRow[m_ColumnList[3]] = m_PeriphList[i].dispvals[1];
                        newRow[m_ColumnList[4]] = m_PeriphList[i].dispvals[2];
                    }
                    else if (m_PeriphType == Periphs.PERIPH_TYPE.DW)
                    {
                        // The kW flags of a DW item are kept at dispvals 18 to 20.
                        newRow[m_ColumnList[2]] = m_PeriphList[i].dispvals[18];
                        newRow[m_ColumnList[3]] = m_PeriphList[i].dispvals[19];
                        newRow[m_ColumnList[4]] = m_PeriphList[i].dispvals[20];
                    }
                    else if (m_PeriphType == Periphs.PERIPH_TYPE.DA)
                    {
                        // The multiplier goes into the float column before the flags.
                        newRow[m_ColumnList[2]] = m_PeriphList[i].imult;
                        // With no DW item the table ends at column 5, so only the three IDC flags
                        // are filled.
                        if (!DCWProbePresent())
                        {
                            newRow[m_ColumnList[3]] = m_PeriphList[i].dispvals[0];
                            newRow[m_ColumnList[4]] = m_PeriphList[i].dispvals[1];
                            newRow[m_ColumnList[5]] = m_PeriphList[i].dispvals[2];
                        }
                        else if (m_PeriphList[i].ptype != Periphs.PERIPH_TYPE.DW)
                        {
                            newRow[m_ColumnList[3]] = m_PeriphList[i].dispvals[0];
                            newRow[m_ColumnList[4]] = m_PeriphList[i].dispvals[1];
                            newRow[m_ColumnList[5]] = m_PeriphList[i].dispvals[2];
                            // A non-DW row in a table that has IAC and IRip columns gets false in
                            // columns 6..11, so every flag cell holds a bool rather than staying
                            // empty.
                            for (int j = 6; j < 12; j++)
                            {
                                newRow[m_ColumnList[j]] = false;
                            }
                        }
                        else
                        {
                            // A DW item under DA maps dispvals 9..17 onto columns 3..11. For
                            // example, j = 0 puts dispvals[9] into column 3 ("IDC Min"), and j = 8
                            // puts dispvals[17] into column 11 ("IRip Avg").
                            for (int j = 0; j < 9; j++)
                            {
                                newRow[m_ColumnList[j + 3]] = m_PeriphList[i].dispvals[j + 9];
                            }
                        }
                    }
                    else if (m_PeriphType == Periphs.PERIPH_TYPE.DC)
                    {
                        newRow[m_ColumnList[2]] = m_PeriphList[i].dispvals[0];
                        newRow[m_ColumnList[3]] = m_PeriphList[i].dispvals[1];
                        newRow[m_ColumnList[4]] = m_PeriphList[i].dispvals[2];
                        if (DCWProbePresent())
                        {
                            if (m_PeriphList[i].ptype != Periphs.PERIPH_TYPE.DW)
                            {
                                // j runs 3..8, so columns 5..10 (the VAC and VRip flags) are set
                                // to false for rows that are not DW.
                                for (int j = 3; j < 9; j++)
                                {
                                    newRow[m_ColumnList[j + 2]] = false;
                                }
                            }
                            else
                            {
                                // For a DW item, dispvals 3..8 go to columns 5..10. Together with
                                // columns 2..4 this maps dispvals 0..8 onto columns 2..10; for
                                // example, j = 3 puts dispvals[3] into "VAC Min".
                                for (int j = 3; j < 9; j++)
                                {
                                    newRow[m_ColumnList[j + 2]] = m_PeriphList[i].dispvals[j];
                                }
                            }
                        }
                    }

                    // Rows are added in list order; the grid sort applied afterwards decides the
                    // display order.
                    m_PeriphTable.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Copies the grid's current sort column and direction into the statics. If the grid has no
        /// sort column, the previous values stay.
        /// </summary>
        private void RefreshSort()
        {
            // Refresh Sort Settings
            if (gridPeriphs.SortColumn != null)
            {
                m_PeriphSortCol = gridPeriphs.SortColumn.Index;
                if (gridPeriphs.SortColumn.Sort == SortFlags.Ascending)
                    m_PeriphSortOrder = 0;
                else
                    m_PeriphSortOrder = 1;
            }
        }

        /// <summary>
        /// Create C1FlexGrid to Display Peripheral Configuration
        /// </summary>
        private void CreateGrid()
        {
            // Reads the sort before Clear and column removal, which would otherwise lose it.
            RefreshSort();

            // All columns are removed and one is added per name before binding, so the grid's
            // column count follows m_ColumnList.
            gridPeriphs.Clear();
            int numCols = gridPeriphs.Cols.Count;
            gridPeriphs.Cols.RemoveRange(0, numCols);
            gridPeriphs.Cols.Add(m_ColumnList.Count);


            // Grid editing is on, but column dragging and resizing are off, which keeps grid
            // column i matching m_ColumnList[i].
            gridPeriphs.DataSource = m_PeriphTable;
            gridPeriphs.AllowEditing = true;
            gridPeriphs.AllowDragging = AllowDraggingEnum.None;
            gridPeriphs.AllowResizing = AllowResizingEnum.None;

            gridPeriphs.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;

            // Relies on the grid having exactly as many columns as m_ColumnList holds names.
            for (int i = 0; i < gridPeriphs.Cols.Count; i++)
            {
                gridPeriphs.Cols[i].Caption = m_ColumnList[i];
            }

            // The header row is bold and centred; the serial column is bold, grey, 65 px wide and
            // read-only.
            Font boldFont = new Font(gridPeriphs.Cols[0].StyleDisplay.Font, FontStyle.Bold);

            gridPeriphs.Rows[0].StyleDisplay.Font = boldFont;
            gridPeriphs.Rows[0].StyleDisplay.TextAlign = TextAlignEnum.CenterCenter;

            gridPeriphs.Cols[0].StyleDisplay.Font = boldFont;
            gridPeriphs.Cols[0].StyleDisplay.TextAlign = TextAlignEnum.LeftCenter;
            gridPeriphs.Cols[0].AllowEditing = false;
            gridPeriphs.Cols[0].Style.BackColor = System.Drawing.Color.LightGray;
            gridPeriphs.Cols[0].Width = 65;


            // Width adds up the column widths plus 1 px for each of the first two columns. For
            // example, DU gives 65+1+170+1+50 = 287, plus the scroll bar width when there are 10
            // or more rows.
            int width = gridPeriphs.Cols[0].Width + 1;

            Font normalFont = new Font(gridPeriphs.Cols[0].StyleDisplay.Font, FontStyle.Regular);

            gridPeriphs.Cols[1].StyleDisplay.Font = normalFont;
            gridPeriphs.Cols[1].StyleDisplay.TextAlign = TextAlignEnum.LeftCenter;
            gridPeriphs.Cols[1].AllowEditing = true;
            gridPeriphs.Cols[1].Style.BackColor = System.Drawing.Color.White;
            gridPeriphs.Cols[1].Width = 170;

            width += gridPeriphs.Cols[1].Width + 1;

            // Fix dropdown by m_TempMode
            if (m_TempMode == 0)
                cmbTempMode.SelectedIndex = 0;
            else
                cmbTempMode.SelectedIndex = 1;

            // Check-box columns are editable but not sortable, so sorting by header click is
            // possible only on the serial and note columns.
            if (m_PeriphType == Periphs.PERIPH_TYPE.DU)
            {

                gridPeriphs.Cols[2].AllowEditing = true;
                gridPeriphs.Cols[2].Width = GRIDCOL_WIDTH;
                gridPeriphs.Cols[2].AllowSorting = false;

                width += gridPeriphs.Cols[2].Width;
            }
            else if (m_PeriphType == Periphs.PERIPH_TYPE.TH)
            {

                gridPeriphs.Cols[2].AllowEditing = true;
                gridPeriphs.Cols[2].Width = GRIDCOL_WIDTH;
                gridPeriphs.Cols[2].AllowSorting = false;

                gridPeriphs.Cols[3].AllowEditing = true;
                gridPeriphs.Cols[3].Width = GRIDCOL_WIDTH;
                gridPeriphs.Cols[3].AllowSorting = false;

                gridPeriphs.Cols[4].AllowEditing = true;
                gridPeriphs.Cols[4].Width = GRIDCOL_WIDTH;
                gridPeriphs.Cols[4].AllowSorting = false;

                width += gridPeriphs.Cols[2].Width + gridPeriphs.Cols[3].Width + gridPeriphs.Cols[4].Width;
            }
            else if (m_PeriphType == Periphs.PERIPH_TYPE.DC ||
                     m_PeriphType == Periphs.PERIPH_TYPE.AP ||
                     m_PeriphType == Periphs.PERIPH_TYPE.DA ||
                     m_PeriphType == Periphs.PERIPH_TYPE.DW)  // VPS wider columns
            {
                // This also covers the DA Mult column, which gets the same 60 px.
                for (int i = 2; i < gridPeriphs.Cols.Count; i++)
                {
                    gridPeriphs.Cols[i].Width = GRIDCOL_WIDTH_DCW;
                    gridPeriphs.Cols[i].AllowSorting = false;
                    width += gridPeriphs.Cols[i].Width;
                }
            }

            // At 10 or more rows, room is kept for a vertical scroll bar.
            if (m_PeriphTable.Rows.Count >= 10)
                width += SystemInformation.VerticalScrollBarWidth;

            // DrawForm replaces this width on the next paint with one taken from the form's client
            // area.
            gridPeriphs.Width = width;

            // Reapplies the sort captured by RefreshSort now that the grid is bound to the new
            // table.
            if (m_PeriphSortOrder == 0)
                gridPeriphs.Sort(SortFlags.Ascending, m_PeriphSortCol);
            else
                gridPeriphs.Sort(SortFlags.Descending, m_PeriphSortCol);
        }

        /// <summary>
        /// Runs on every Paint. The grid fills the client area inside the margins, the Note column
        /// takes the width left over, and the two buttons are centred below the grid.
        /// </summary>
        private void DrawForm()
        {
            Rectangle d = this.DisplayRectangle;
            Rectangle r = this.ClientRectangle;

            // Leaves room under the grid for the button plus 16 px, which is 8 px above and 8 px
            // below the buttons.
            int GridHeight = r.Height - gridPeriphs.Location.Y - butClearAll.Height - 16;
            int GridWidth = r.Width - 24;

            int widthSum = 0;

            // Sums every column except Note. For DC with no DW item this is 65 + 3×60 = 245; with
            // a client width of 419, GridWidth is 395 and Note gets 395 − 245 − 2 = 148.
            for (int i = 0; i < gridPeriphs.Cols.Count; i++)
            {
                if (i != 1)
                    widthSum += gridPeriphs.Cols[i].Width;
            }

            int widthOfComments = GridWidth - widthSum - (2); // 2 = left + right border

            // If there is vertical scrolling, make room for the scroll bar
            if (gridPeriphs.ScrollBarsVisible == ScrollBars.Vertical ||
                gridPeriphs.ScrollBarsVisible == ScrollBars.Both)
                widthOfComments -= SystemInformation.VerticalScrollBarWidth;

            // Note is never made narrower than 50 px.
            if (widthOfComments < GRIDCOL_WIDTH)
                widthOfComments = GRIDCOL_WIDTH;

            gridPeriphs.Cols[1].Width = widthOfComments;
            gridPeriphs.Width = GridWidth;

            gridPeriphs.Height = GridHeight;

            // Centres both buttons with a 12 px gap between them. For example, a grid 395 wide and
            // two 75 px buttons give (395 − 75 − 75 − 12) / 2 = 116.
            int ButLeft = (gridPeriphs.Width - butClearAll.Width - butOK.Width - 12) / 2;

            butClearAll.Location = new Point(gridPeriphs.Location.X + ButLeft, gridPeriphs.Location.Y + GridHeight + 8);
            butOK.Location = new Point(butClearAll.Location.X + butClearAll.Width + 12, gridPeriphs.Location.Y + GridHeight + 8);
        }

        /// <summary>
        /// Runs designer setup, then reads the size and sort settings from the registry; the stored
        /// size is applied only when both values are positive.
        /// </summary>
        public PeriphChansDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            GetRegistryVals();

            if (m_Width > 0 && m_Height > 0)
            {
                Width = m_Width;
                Height = m_Height;
            }

            // The grid is not yet bound here; Load sorts again after building the table.
            if (m_PeriphSortOrder == 0)
                gridPeriphs.Sort(SortFlags.Ascending, m_PeriphSortCol);
            else
                gridPeriphs.Sort(SortFlags.Descending, m_PeriphSortCol);
        }

        /// <summary>
        /// Hands back the statics as they are now, without reading the registry.
        /// </summary>
        public static void GetSortSettings(ref int col, ref int order)
        {
            col = m_PeriphSortCol;
            order = m_PeriphSortOrder;
        }

        /// <summary>
        /// For each value, writes 0 when the read returns null, then reads it again and casts to
        /// int. Registry.GetValue returns null when the key itself is missing, so this first write
        /// creates it.
        /// </summary>
        public static void GetSortSettings()
        {
            if (Registry.GetValue(MainForm.ProgKey, PERIPH_SORT_COL, 0) == null)
                Registry.SetValue(MainForm.ProgKey, PERIPH_SORT_COL, 0);

            m_PeriphSortCol = (int)Registry.GetValue(MainForm.ProgKey, PERIPH_SORT_COL, 0);

            if (Registry.GetValue(MainForm.ProgKey, PERIPH_SORT_ORDER, 0) == null)
                Registry.SetValue(MainForm.ProgKey, PERIPH_SORT_ORDER, 0);

            m_PeriphSortOrder = (int)Registry.GetValue(MainForm.ProgKey, PERIPH_SORT_ORDER, 0);
        }

        /// <summary>
        /// Uses the same pattern for width and height, then loads the sort settings.
        /// </summary>
        private void GetRegistryVals()
        {

            if (Registry.GetValue(MainForm.ProgKey, PERIPHCHANS_WIDTH, 0) == null)
                Registry.SetValue(MainForm.ProgKey, PERIPHCHANS_WIDTH, 0);

            m_Width = (int)Registry.GetValue(MainForm.ProgKey, PERIPHCHANS_WIDTH, 2);

            if (Registry.GetValue(MainForm.ProgKey, PERIPHCHANS_HEIGHT, 0) == null)
                Registry.SetValue(MainForm.ProgKey, PERIPHCHANS_HEIGHT, 0);

            m_Height = (int)Registry.GetValue(MainForm.ProgKey, PERIPHCHANS_HEIGHT, 0);

            GetSortSettings();
        }

        /// <summary>
        /// Writes the current static sort column and order; being static, it can be called without
        /// an instance.
        /// </summary>
        public static void SaveSortSettings()
        {
            Registry.SetValue(MainForm.ProgKey, PERIPH_SORT_COL, m_PeriphSortCol);
            Registry.SetValue(MainForm.ProgKey, PERIPH_SORT_ORDER, m_PeriphSortOrder);
        }

        /// <summary>
        /// Saves the form's current size and then the sort settings.
        /// </summary>
        private void SaveRegistryVals()
        {
            Registry.SetValue(MainForm.ProgKey, PERIPHCHANS_WIDTH, Width);
            Registry.SetValue(MainForm.ProgKey, PERIPHCHANS_HEIGHT, Height);

            SaveSortSettings();
        }

        /// <summary>
        /// Builds the table before selecting the combo entry. Setting SelectedIndex can raise
        /// cmbContent_SelectedIndexChanged, which calls UpdatePeriphList and then rebuilds the
        /// table and grid, so m_PeriphTable must already exist.
        /// </summary>
        private void PeriphChansDialog_Load(object sender, System.EventArgs e)
        {
            Periphs.FillContentComboBox(cmbContent, m_PeriphList);
            if ((m_PeriphType == Periphs.PERIPH_TYPE.NONE) && (cmbContent.Items.Count > 0))
            {
                // With no type given, the first entry of the combo is used.
                m_PeriphType = Periphs.GetPType(cmbContent.Items[0].ToString());
            }
            CreateTable();
            CreateGrid();
            // m_PerTypeLabels is indexed by the enum value; if that label is not in the combo,
            // IndexOf returns −1 and the selection is cleared.
            cmbContent.SelectedIndex = cmbContent.Items.IndexOf(Periphs.m_PerTypeLabels[(int)m_PeriphType]);
            SortFlags sf;
            if (m_PeriphSortOrder == 0) sf = SortFlags.Ascending;
            else sf = SortFlags.Descending;
            gridPeriphs.Sort(sf, m_PeriphSortCol);
        }

        /// <summary>
        /// Writes table edits back into m_PeriphList. For each row it scans the list for an item
        /// with the same serial whose type passes the same test CreateTable uses, then copies the
        /// note and the flags. The branch is chosen by the item's own type.
        /// </summary>
        private void UpdatePeriphList()
        {
            string pidstr, notestr;
            float mult;

            int coli, rowi;

            for (rowi = 0; rowi < m_PeriphTable.Rows.Count; rowi++)
            {
                for (coli = 0; coli < m_PeriphList.Count; coli++)
                {
                    pidstr = (string)m_PeriphTable.Rows[rowi][m_ColumnList[0]];
                    if (pidstr == m_PeriphList[coli].pidstr)
                    {
                        if (m_PeriphList[coli].ptype == m_PeriphType ||
                        (m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.HT && m_PeriphType == Periphs.PERIPH_TYPE.TH) ||
                        ((m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.DW) && (m_PeriphType == Periphs.PERIPH_TYPE.DC)) ||
                        ((m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.DW) && (m_PeriphType == Periphs.PERIPH_TYPE.DA)))
                        {
                            // The note is trimmed, and notechanged is set only when the trimmed
                            // text differs; it is never cleared here.
                            notestr = ((string)m_PeriphTable.Rows[rowi][m_ColumnList[1]]).Trim();
                            if (m_PeriphList[coli].note != notestr)
                                m_PeriphList[coli].notechanged = true;
                            m_PeriphList[coli].note = notestr;

                            if (m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.DU)
                            {
                                // DU takes only Enable into dispvals[0] and clears 1..3.
                                m_PeriphList[coli].dispvals[0] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[2]];
                                m_PeriphList[coli].dispvals[1] = false;
                                m_PeriphList[coli].dispvals[2] = false;
                                m_PeriphList[coli].dispvals[3] = false;
                            }
                            else if (m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.TH ||
                                    m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.HT) // For DUET
                            {
                                m_PeriphList[coli].dispvals[0] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[2]];
                                if (m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.TH)
                                {
                                    // For TH items, Temp goes to 0, Hum to 1, and the CPH column
                                    // to both 2 and 3.
                                    m_PeriphList[coli].dispvals[1] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[3]];
                                    m_PeriphList[coli].dispvals[2] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[4]];
                                    m_PeriphList[coli].dispvals[3] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[4]];
                                }
                                else // For DUET do not store Hum and CPH
                                {
                                    m_PeriphList[coli].dispvals[1] = false;
                                    m_PeriphList[coli].dispvals[2] = false;
                                    m_PeriphList[coli].dispvals[3] = false;
                                }
                            }
                            else if (m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.DC ||
                                    m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.AP)
                            {
                                m_PeriphList[coli].dispvals[0] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[2]];
                                m_PeriphList[coli].dispvals[1] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[3]];
                                m_PeriphList[coli].dispvals[2] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[4]];
                                m_PeriphList[coli].dispvals[3] = false;
                            }
                            else if (m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.DA)
                            {
                                // Unboxing needs the cell to hold a float; ValidateEdit turns away
                                // empty, unparsable and zero entries for this column.
                                mult = (float)m_PeriphTable.Rows[rowi][m_ColumnList[2]];
                                m_PeriphList[coli].imult = mult;
                                m_PeriphList[coli].dispvals[0] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[3]];
                                m_PeriphList[coli].dispvals[1] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[4]];
                                m_PeriphList[coli].dispvals[2] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[5]];
                                m_PeriphList[coli].dispvals[3] = false;
                            }
                            else if (m_PeriphList[coli].ptype == Periphs.PERIPH_TYPE.DW)
                            {
                                // For a DW item, the dialog's type picks the slice: DC writes
                                // 0..8, DA writes imult and 9..17, and DW writes 18..20. The
                                // slices do not overlap, so editing under one type leaves the
                                // others as they were.
                                if (m_PeriphType == Periphs.PERIPH_TYPE.DC)
                                {
                                    for (int j = 0; j < 9; j++)
                                    {
                                        m_PeriphList[coli].dispvals[j] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[j + 2]];
                                    }
                                }
                                else if (m_PeriphType == Periphs.PERIPH_TYPE.DA)
                                {
                                    mult = (float)m_PeriphTable.Rows[rowi][m_ColumnList[2]];
                                    m_PeriphList[coli].imult = mult;
                                    for (int j = 0; j < 9; j++)
                                    {
                                        m_PeriphList[coli].dispvals[j + 9] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[j + 3]];
                                    }
                                }
                                else if (m_PeriphType == Periphs.PERIPH_TYPE.DW)
                                {
                                    for (int j = 0; j < 3; j++)
                                    {
                                        m_PeriphList[coli].dispvals[j + 18] = (bool)m_PeriphTable.Rows[rowi][m_ColumnList[j + 2]];
                                    }
                                }
                            }

                            // Stops at the first matching item, so a second item with the same
                            // serial and an accepted type is never updated.
                            break;
                        }
                    }
                }
            }
        }


        //-------------------------------------------------------------------
        private void butOK_Click(object sender, System.EventArgs e)
        {
            // Captures the sort and writes the edits back; Close then raises FormClosing, which
            // saves size and sort to the registry.
            RefreshSort();

            UpdatePeriphList();
            Close();
        }

        /// <summary>
        /// Writes back the edits for the old type before m_PeriphType changes, then rebuilds the
        /// table and grid and passes the new type text to PeriphsForm.
        /// </summary>
        private void cmbContent_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdatePeriphList();
            m_PeriphType = Periphs.GetPType(cmbContent.Text);
            CreateTable();
            CreateGrid();
            MainForm.Get().PeriphsForm.cmbContentSet(cmbContent.Text);
        }

        /// <summary>
        /// A left click on the header of a check-box column selects all its data rows (1 to
        /// count−1). TopRow is restored afterwards so the selection does not scroll the view.
        /// </summary>
        private void gridPeriphs_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                C1.Win.C1FlexGrid.HitTestInfo hti = gridPeriphs.HitTest(e.X, e.Y);
                int row = hti.Row;
                int col = hti.Column;

                if ((col >= 2) && (row == 0))
                {
                    int viewRow = gridPeriphs.TopRow;
                    int count = gridPeriphs.Rows.Count;
                    
                    gridPeriphs.Select(1, col, count - 1, col);
                    gridPeriphs.TopRow = viewRow;
                }
            }
        }
        /// <summary>
        /// Toggles on the caption: when it reads "Clear All", this click writes false and the
        /// caption becomes "Set All"; any other caption writes true and restores "Clear All". The
        /// list is then updated and the chart redrawn.
        /// </summary>
        private void butClearAll_Click(object sender, EventArgs e)
        {

            bool falseTrue = false;
            if (butClearAll.Text != "Clear All")
            {
                falseTrue = true;
                butClearAll.Text = "Clear All"; 
            }
            else
            {
                butClearAll.Text = "Set All";
            }
            // DU and HT tables are reached by the column name "Enable".
            if (m_PeriphType == Periphs.PERIPH_TYPE.DU || m_PeriphType == Periphs.PERIPH_TYPE.HT)
            {
                for (int i = 0; i < m_PeriphTable.Rows.Count; i++)
                {
                    m_PeriphTable.Rows[i]["Enable"] = falseTrue;
                }
            }
            else if (m_PeriphType == Periphs.PERIPH_TYPE.TH)
            {
                for (int i = 0; i < m_PeriphTable.Rows.Count; i++)
                {
                    m_PeriphTable.Rows[i]["Temp"] = falseTrue;
                    m_PeriphTable.Rows[i]["Hum"] = falseTrue;
                    m_PeriphTable.Rows[i]["CPH"] = falseTrue;
                    m_PeriphTable.Rows[i]["CPH"] = falseTrue;
                }
            }
            else if (m_PeriphType == Periphs.PERIPH_TYPE.DC || m_PeriphType == Periphs.PERIPH_TYPE.AP || m_PeriphType == Periphs.PERIPH_TYPE.DA || m_PeriphType == Periphs.PERIPH_TYPE.DW) 
            {
                // DA starts at column 3 so the float Mult column is skipped; every later column is
                // a Boolean flag.
                int StartCol = 2;
                if (m_PeriphType == Periphs.PERIPH_TYPE.DA)
                {
                    StartCol = 3;
                }
                for (int i = 0; i < m_PeriphTable.Rows.Count; i++)
                {
                    for (int j = StartCol; j < m_ColumnList.Count; j++)
                    {
                        m_PeriphTable.Rows[i][m_ColumnList[j]] = falseTrue;
                    }
                }
            }
            UpdatePeriphList();
            MainForm.Get().PeriphsForm.FillChart();
        }

        /// <summary>
        /// The combo index is the mode (0 is the first entry). It is sent to PeriphsForm and the
        /// chart is redrawn at once.
        /// </summary>
        private void cmbTempMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_TempMode = cmbTempMode.SelectedIndex;
            MainForm.Get().PeriphsForm.SetTempMode(m_TempMode);
            MainForm.Get().PeriphsForm.FillChart();
        }

        /// <summary>
        /// Resize and SizeChanged only invalidate, so layout always happens here on the next paint.
        /// </summary>
        private void PeriphChansDialog_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void PeriphChansDialog_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void PeriphChansDialog_SizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Runs on every close, including the OK path.
        /// </summary>
        private void PeriphChansDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveRegistryVals();
        }

        /// <summary>
        /// True when a cell's channel does not apply to that row's peripheral. Only DC, DA and TH
        /// use this. The header row and the columns before the first optional flag are never
        /// disabled. For DA with a DW item present, a DA row at column 7 ("IAC Max") is disabled,
        /// because 7 is not below 6, while a DW row there is enabled.
        /// </summary>
        private bool CellDisabled(int row, int col)
        {
            if ((m_PeriphType == Periphs.PERIPH_TYPE.DC) ||
                (m_PeriphType == Periphs.PERIPH_TYPE.DA) ||
                (m_PeriphType == Periphs.PERIPH_TYPE.TH))
            {
                // Column 0 holds the serial used for matching; for row 0 it is the caption, but
                // row 0 returns before any lookup.
                string serial = gridPeriphs.Rows[row][0].ToString();
                if (m_PeriphType == Periphs.PERIPH_TYPE.TH)
                {
                    // Under TH, Hum and CPH (columns 3 and 4) are enabled only for items whose own
                    // type is TH, so HT rows show only Temp.
                    if ((col < 3) || (row == 0))
                        return false;
                    for (int i = 0; i < m_PeriphList.Count; i++)
                    {
                        if ((m_PeriphList[i].pidstr == serial) && (m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.TH))
                            return false;
                    }
                    return true;
                }
                if (m_PeriphType == Periphs.PERIPH_TYPE.DC)
                {
                    if ((col < 3) || (row == 0))
                        return false;
                }
                if (m_PeriphType == Periphs.PERIPH_TYPE.DA)
                {
                    if ((col < 4) || (row == 0))
                        return false;
                }
                // Any list item with this serial and type DW enables the cell. Otherwise a DC item
                // is enabled below column 5 and a DA item below column 6, and everything else is
                // disabled.
                for (int i = 0; i < m_PeriphList.Count; i++)
                {
                    if (m_PeriphList[i].pidstr == serial)
                    {
                        if (m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.DW)
                            return false;
                        if (m_PeriphList[i].ptype == m_PeriphType)
                        {
                            if ((m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.DC) && (col < 5))
                                return false;
                            if ((m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.DA) && (col < 6))
                                return false;
                        }
                    }
                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// A disabled cell is not opened for editing, and its value is set to false.
        /// </summary>
        private void gridPeriphs_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (CellDisabled(e.Row, e.Col))
            {
                e.Cancel = true;
                gridPeriphs.Rows[e.Row][e.Col] = false;
            }
        }

        /// <summary>
        /// A disabled cell is reset without a write-back. Any other edit is applied to the list and
        /// the chart at once, not only on OK.
        /// </summary>
        private void gridPeriphs_AfterEdit(object sender, RowColEventArgs e)
        {
            if (CellDisabled(e.Row, e.Col))
            {
                gridPeriphs.Rows[e.Row][e.Col] = false;
                return;
            }
            UpdatePeriphList();
            MainForm.Get().PeriphsForm.FillChart();
        }

        /// <summary>
        /// Disabled cells are drawn with no content, so their check boxes are hidden; every other
        /// cell uses Stack display.
        /// </summary>
        private void gridPeriphs_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {

            if (CellDisabled(e.Row, e.Col))
            {
                e.Style.Display = DisplayEnum.None;
            }
            else
            {
                e.Style.Display = DisplayEnum.Stack;
            }
        }

        /// <summary>
        /// Mult for DA: an empty entry is cancelled without a message; Convert.ToSingle throws on
        /// text it cannot parse, which is caught and cancelled; zero gives an error message and is
        /// cancelled.
        /// </summary>
        private void gridPeriphs_ValidateEdit(object sender, ValidateEditEventArgs e)
        {

            if ((m_PeriphType == Periphs.PERIPH_TYPE.DA) && (e.Col == 2))
            {
                try
                {
                    if (gridPeriphs.Editor.Text.Trim() == "")
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        float val = Convert.ToSingle(gridPeriphs.Editor.Text);
                        if (val == 0)
                        {
                            MessageBox.Show("Please enter a non-zero multiplier.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                        }
                    }
                }
                catch
                {
                    e.Cancel = true;
                }
            }
            // The 30-character note limit holds for every type and counts the untrimmed editor
            // text.
            if ((e.Col == 1) && (gridPeriphs.Editor.Text.Length > 30))
            {
                MessageBox.Show("Peripheral Notes are limited to 30 characters.\n" +
                    "Your note is " + gridPeriphs.Editor.Text.Length.ToString() + " characters.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only when called with disposing true, then hands over
            // to the base Form.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PeriphChansDialog));
            this.labTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbContent = new System.Windows.Forms.ComboBox();
            this.butOK = new System.Windows.Forms.Button();
            this.gridPeriphs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butClearAll = new System.Windows.Forms.Button();
            this.labTemperature = new System.Windows.Forms.Label();
            this.cmbTempMode = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridPeriphs)).BeginInit();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(47, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(251, 29);
            this.labTitle.TabIndex = 13;
            this.labTitle.Text = "Peripheral Channels";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Type:";
            // 
            // cmbContent
            // 
            this.cmbContent.FormattingEnabled = true;
            this.cmbContent.Location = new System.Drawing.Point(92, 41);
            this.cmbContent.Name = "cmbContent";
            this.cmbContent.Size = new System.Drawing.Size(89, 21);
            this.cmbContent.TabIndex = 14;
            this.cmbContent.SelectedIndexChanged += new System.EventHandler(this.cmbContent_SelectedIndexChanged);
            // 
            // butOK
            // 
            this.butOK.AutoSize = true;
            this.butOK.Location = new System.Drawing.Point(278, 297);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 59;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // gridPeriphs
            // 
            this.gridPeriphs.AutoResize = true;
            this.gridPeriphs.ColumnInfo = "3,1,0,0,0,95,Columns:";
            this.gridPeriphs.ContextMenuStrip = this.contextMenuStrip1;
            this.gridPeriphs.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridPeriphs.Location = new System.Drawing.Point(12, 83);
            this.gridPeriphs.Name = "gridPeriphs";
            this.gridPeriphs.Rows.DefaultSize = 19;
            this.gridPeriphs.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.gridPeriphs.Size = new System.Drawing.Size(342, 209);
            this.gridPeriphs.TabIndex = 60;
            this.toolTip1.SetToolTip(this.gridPeriphs, resources.GetString("gridPeriphs.ToolTip"));
            this.gridPeriphs.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridPeriphs_BeforeEdit);
            this.gridPeriphs.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridPeriphs_AfterEdit);
            this.gridPeriphs.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.gridPeriphs_ValidateEdit);
            this.gridPeriphs.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridPeriphs_OwnerDrawCell);
            this.gridPeriphs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridPeriphs_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // butClearAll
            // 
            this.butClearAll.AutoSize = true;
            this.butClearAll.Location = new System.Drawing.Point(145, 297);
            this.butClearAll.Name = "butClearAll";
            this.butClearAll.Size = new System.Drawing.Size(75, 23);
            this.butClearAll.TabIndex = 61;
            this.butClearAll.Text = "Clear All";
            this.butClearAll.UseVisualStyleBackColor = true;
            this.butClearAll.Click += new System.EventHandler(this.butClearAll_Click);
            // 
            // labTemperature
            // 
            this.labTemperature.AutoSize = true;
            this.labTemperature.Location = new System.Drawing.Point(210, 44);
            this.labTemperature.Name = "labTemperature";
            this.labTemperature.Size = new System.Drawing.Size(37, 13);
            this.labTemperature.TabIndex = 63;
            this.labTemperature.Text = "Temp:";
            // 
            // cmbTempMode
            // 
            this.cmbTempMode.FormattingEnabled = true;
            this.cmbTempMode.Items.AddRange(new object[] {
            " °F",
            " °C"});
            this.cmbTempMode.Location = new System.Drawing.Point(248, 41);
            this.cmbTempMode.Name = "cmbTempMode";
            this.cmbTempMode.Size = new System.Drawing.Size(50, 21);
            this.cmbTempMode.TabIndex = 62;
            this.cmbTempMode.SelectedIndexChanged += new System.EventHandler(this.cmbTempMode_SelectedIndexChanged);
            // 
            // PeriphChansDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(419, 333);
            this.ControlBox = false;
            this.Controls.Add(this.labTemperature);
            this.Controls.Add(this.cmbTempMode);
            this.Controls.Add(this.gridPeriphs);
            this.Controls.Add(this.butClearAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.cmbContent);
            this.Controls.Add(this.labTitle);
            this.Name = "PeriphChansDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Peripheral Channels";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PeriphChansDialog_FormClosing);
            this.Load += new System.EventHandler(this.PeriphChansDialog_Load);
            this.SizeChanged += new System.EventHandler(this.PeriphChansDialog_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PeriphChansDialog_Paint);
            this.Resize += new System.EventHandler(this.PeriphChansDialog_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.gridPeriphs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
