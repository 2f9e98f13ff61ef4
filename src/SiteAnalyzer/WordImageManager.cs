/*
 * Shows a window that lists the pictures in a Word report whose alternative text names an image
 * file, and lets the user replace selected pictures with the current copies of those files. When
 * the form is shown or Refresh is clicked, Word is driven through COM interop to open
 * m_WordDocFPath. Each floating and inline shape with non-blank alt text becomes a row in
 * m_LinkedImagesTable, along with its page, the file's date and its size in inches, all looked up
 * under m_ImagePath. Import reopens the document, swaps in pictures loaded from m_ImagePath, then
 * saves and closes it. Every Word operation checks first that the document can be opened
 * exclusively, and ends by calling StopMSWord. Window size, column widths and sort choice are kept
 * in registry values under MainForm.ProgKey.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using Microsoft.Win32;
using C1.Win.C1FlexGrid;
using System.Runtime.InteropServices;

namespace SiteAnalyzer {
    /// <summary>
    /// Modal-style tool window; the caller must set m_ImagePath and m_WordDocFPath before the form
    /// is shown, because WordImageManager_Shown immediately reads the document and the image
    /// folder.
    /// </summary>
    public class WordImageManager : Form {

        /// <summary>
        /// Folder holding the image files; a shape's trimmed alt text is appended to it (with a
        /// backslash added if missing) to locate its file, both when listing and when importing.
        /// </summary>
        public string m_ImagePath = "";
        /// <summary>
        /// Full path of the Word document that is read on refresh and rewritten on import.
        /// </summary>
        public string m_WordDocFPath = "";
        /// <summary>
        /// Registry value names under MainForm.ProgKey for the persisted window and grid settings;
        /// LIM_IMAGESPATH and LIM_WORDFPATH are not read or written in this class.
        /// </summary>
        const string LIM_WIDTH          = "LIMWidth";
        const string LIM_HEIGHT         = "LIMHeight";
        const string LIM_MAXIMIZED      = "LIMMaximized";
        const string LIM_FNAMEWIDTH     = "LimFNameWidth";
        const string LIM_CHDATEWIDTH    = "LimChDateWidth";
        const string LIM_SIZEWIDTH      = "LimSizeWidth";
        const string LIM_SORTCOL        = "LimSortCol";
        const string LIM_SORTORDER      = "LimSortOrder";
        const string LIM_IMAGESPATH     = "LimImagesPath";
        const string LIM_WORDFPATH      = "LimWordFPath";
        /// <summary>
        /// Settings loaded by GetRegistryVals; a width of 0 means no saved value, and FormatGrid
        /// then falls back to a default.
        /// </summary>
        private int     m_Width;
        private int     m_Height;
        private int     m_Max;
        private int     m_FNameWidth;
        /// <summary>
        /// Never assigned here, so it stays 0 and the Page column always gets its 75-pixel default.
        /// </summary>
        private int     m_PageWidth;
        private int     m_ChDateWidth;
        private int     m_SizeWidth;
        /// <summary>
        /// Grid column index of the last sort, and 0 for ascending or 1 for descending, as recorded
        /// by gridImages_AfterSort.
        /// </summary>
        private int     m_SortCol;
        private int     m_SortOrder;

        /// <summary>
        /// Static, so every instance shares one table; CreateTable replaces it each time a form is
        /// constructed, and the grid binds to it by column position: 0 FName, 1 Page, 2 ChDate, 3
        /// Size, 4 Select, 5 FStatus.
        /// </summary>
        static DataTable           m_LinkedImagesTable;
        static bool                m_GridInit;

        /// <summary>
        /// Word instance for the current operation; StartMSWord creates or reuses it and StopMSWord
        /// quits and releases it, leaving it null between operations.
        /// </summary>
        Microsoft.Office.Interop.Word.Application m_WordApp = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labStatus;
        private System.Windows.Forms.Button butImportImages;
        private System.Windows.Forms.Button butRefreshImagePath;
        private System.Windows.Forms.Button butOpenWordDoc;
        private System.Windows.Forms.Label labHeading;
        private C1.Win.C1FlexGrid.C1FlexGrid gridImages;
        private System.Windows.Forms.Button butOK;

        /// <summary>
        /// Saved settings must be loaded before FormatGrid, which reads the column widths and sort
        /// state; the saved size is applied only when both dimensions are positive, so a first run
        /// keeps the designer size.
        /// </summary>
        public WordImageManager () {
            InitializeComponent();
            GetRegistryVals();
            if ((m_Width > 0) && (m_Height > 0)) {
                this.Width = m_Width;
                this.Height = m_Height;
            }
            CreateTable();
            FormatGrid();
            labStatus.Text = "";
        } // WordImageManager
        /// <summary>
        /// For each setting, Registry.GetValue returns null only when the key itself is missing, so
        /// writing a 0 creates the key; the following read then yields the stored DWORD, or the
        /// given default if the value is absent. The (int) casts depend on these values having been
        /// stored as integers, which SetValue does for int arguments.
        /// </summary>
        private void GetRegistryVals() {
            if (Registry.GetValue(MainForm.ProgKey, LIM_WIDTH, 0) == null)
                Registry.SetValue(MainForm.ProgKey, LIM_WIDTH, 0);
            m_Width = (int)Registry.GetValue(MainForm.ProgKey, LIM_WIDTH, 2);

            if (Registry.GetValue(MainForm.ProgKey, LIM_HEIGHT, 0) == null)
                Registry.SetValue(MainForm.ProgKey, LIM_HEIGHT, 0);
            m_Height = (int)Registry.GetValue(MainForm.ProgKey, LIM_HEIGHT, 0);

            if (Registry.GetValue(MainForm.ProgKey, LIM_MAXIMIZED, 0) == null)
                Registry.SetValue(MainForm.ProgKey, LIM_MAXIMIZED, 0);
            m_Max = (int)Registry.GetValue(MainForm.ProgKey, LIM_MAXIMIZED, 0);

            if (Registry.GetValue(MainForm.ProgKey, LIM_FNAMEWIDTH, 0) == null)
                Registry.SetValue(MainForm.ProgKey, LIM_FNAMEWIDTH, 0);
            m_FNameWidth = (int)Registry.GetValue(MainForm.ProgKey, LIM_FNAMEWIDTH, 0);

            if (Registry.GetValue(MainForm.ProgKey, LIM_CHDATEWIDTH, 0) == null)
                Registry.SetValue(MainForm.ProgKey, LIM_CHDATEWIDTH, 0);
            m_ChDateWidth = (int)Registry.GetValue(MainForm.ProgKey, LIM_CHDATEWIDTH, 0);

            if (Registry.GetValue(MainForm.ProgKey, LIM_SIZEWIDTH, 0) == null)
                Registry.SetValue(MainForm.ProgKey, LIM_SIZEWIDTH, 0);
            m_SizeWidth = (int)Registry.GetValue(MainForm.ProgKey, LIM_SIZEWIDTH, 0);

            if (Registry.GetValue(MainForm.ProgKey, LIM_SORTCOL, 0) == null)
                Registry.SetValue(MainForm.ProgKey, LIM_SORTCOL, 0);
            m_SortCol = (int)Registry.GetValue(MainForm.ProgKey, LIM_SORTCOL, 0);

            if (Registry.GetValue(MainForm.ProgKey, LIM_SORTORDER, 0) == null)
                Registry.SetValue(MainForm.ProgKey, LIM_SORTORDER, 0);
            m_SortOrder = (int)Registry.GetValue(MainForm.ProgKey, LIM_SORTORDER, 0);
        } // GetRegistryVals
        /// <summary>
        /// Writes the current size and maximized flag (1 or 0) along with the cached widths and
        /// sort state; it runs on close, after a column resize and after a sort, so the values
        /// persist even if the form later ends abnormally.
        /// </summary>
        private void SaveRegistryVals () {
            Registry.SetValue(MainForm.ProgKey, LIM_WIDTH, Width);
            Registry.SetValue(MainForm.ProgKey, LIM_HEIGHT, Height);
            int val = 0;
            if (WindowState == FormWindowState.Maximized)
                val = 1;
            Registry.SetValue(MainForm.ProgKey, LIM_MAXIMIZED, val);
            Registry.SetValue(MainForm.ProgKey, LIM_FNAMEWIDTH, m_FNameWidth);
            Registry.SetValue(MainForm.ProgKey, LIM_CHDATEWIDTH, m_ChDateWidth);
            Registry.SetValue(MainForm.ProgKey, LIM_SIZEWIDTH, m_SizeWidth);
            Registry.SetValue(MainForm.ProgKey, LIM_SORTCOL, m_SortCol);
            Registry.SetValue(MainForm.ProgKey, LIM_SORTORDER, m_SortOrder);
        } // SaveRegistryVals
        /// <summary>
        /// Column order matters: RefreshImageLinksTable fills rows by index and the grid handlers
        /// read cells by index, so reordering these columns would shift every field.
        /// </summary>
        private void CreateTable () {
            m_LinkedImagesTable = new DataTable("LinkedImagesTable");
            m_LinkedImagesTable.Columns.Add("FName", typeof(string));
            m_LinkedImagesTable.Columns.Add("Page", typeof(int));
            m_LinkedImagesTable.Columns.Add("ChDate", typeof(DateTime));
            m_LinkedImagesTable.Columns.Add("Size", typeof(string));
            m_LinkedImagesTable.Columns.Add("Select", typeof(bool));
            m_LinkedImagesTable.Columns.Add("FStatus", typeof(bool));
        } // CreateTable
        /// <summary>
        /// m_GridInit is true only while formatting runs. Cols.Fixed = 0 makes table column 0 the
        /// first grid column, while row 0 stays the caption row, so grid row r shows table row r-1.
        /// The grid width adds 1 pixel per column plus the scroll bar; with all defaults that gives
        /// 150+75+120+75+20+20 + 6 = 466, plus the scroll bar width.
        /// </summary>
        private void FormatGrid () {
            m_GridInit = true;
            gridImages.DrawMode = DrawModeEnum.OwnerDraw;
            gridImages.Cols.Add(6);
            gridImages.DataSource = m_LinkedImagesTable;
            gridImages.AllowEditing = true;
            gridImages.AllowDragging = AllowDraggingEnum.None;
            gridImages.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;

            gridImages.Rows[0].Visible = true;
            Font font = new Font(gridImages.Cols[0].StyleDisplay.Font, FontStyle.Bold);
            gridImages.Rows[0].StyleDisplay.Font = font;
            gridImages.Rows[0].StyleDisplay.TextAlign = TextAlignEnum.CenterCenter;

            int width = 0;
            gridImages.Cols.Fixed = 0;
            gridImages.Cols[0].Caption = "Filename";
            gridImages.Cols[0].Visible = true;
            gridImages.Cols[0].AllowEditing = false;
            gridImages.Cols[0].AllowSorting = true;
            gridImages.Cols[0].AllowResizing = true;
            gridImages.Cols[0].StyleDisplay.TextAlign = TextAlignEnum.LeftCenter;
            // A stored width of 0 means no saved value; in that case the 150-pixel default is used
            // instead.
            int w = m_FNameWidth;
            if (w == 0)
                w = 150;
            gridImages.Cols[0].Width = w;
            width += (gridImages.Cols[0].Width + 1);

            gridImages.Cols[1].Caption = "Page";
            gridImages.Cols[1].Visible = true;
            gridImages.Cols[1].AllowEditing = false;
            gridImages.Cols[1].AllowSorting = true;
            gridImages.Cols[1].AllowResizing = false;
            gridImages.Cols[1].StyleDisplay.TextAlign = TextAlignEnum.CenterCenter;
            w = m_PageWidth;
            if (w == 0)
                w = 75;
            gridImages.Cols[1].Width = w;
            width += (gridImages.Cols[1].Width + 1);

            gridImages.Cols[2].Caption = "Last Modified";
            gridImages.Cols[2].Visible = true;
            gridImages.Cols[2].AllowEditing = false;
            gridImages.Cols[2].AllowSorting = true;
            gridImages.Cols[2].AllowResizing = true;
            gridImages.Cols[2].Format = "MM/dd/yyyy HH:mm:ss";
            gridImages.Cols[2].StyleDisplay.TextAlign = TextAlignEnum.CenterCenter;
            w = m_ChDateWidth;
            if (w == 0)
                w = 120;
            gridImages.Cols[2].Width = w;
            width += (gridImages.Cols[2].Width + 1);

            gridImages.Cols[3].Caption = "Width x Height";
            gridImages.Cols[3].Visible = true;
            gridImages.Cols[3].AllowEditing = false;
            gridImages.Cols[3].AllowSorting = true;
            gridImages.Cols[3].AllowResizing = true;
            gridImages.Cols[3].StyleDisplay.TextAlign = TextAlignEnum.CenterCenter;
            w = m_SizeWidth;
            if (w == 0)
                w = 75;
            gridImages.Cols[3].Width = w;
            width += (gridImages.Cols[3].Width + 1);

            // Select check box column; it is the only editable column, and double-clicking it
            // copies one row's state to every row.
            gridImages.Cols[4].Caption = "";
            gridImages.Cols[4].Visible = true;
            gridImages.Cols[4].AllowEditing = true;
            gridImages.Cols[4].AllowSorting = false;
            gridImages.Cols[4].AllowResizing = false;
            gridImages.Cols[4].Width = 20;
            gridImages.Cols[4].StyleDisplay.TextAlign = TextAlignEnum.CenterCenter;
            width += (gridImages.Cols[4].Width + 1);

            // File-present column; the cell is painted with an icon in gridImages_OwnerDrawCell
            // instead of showing the bool, and clicking it opens the file.
            gridImages.Cols[5].Caption = "";
            gridImages.Cols[5].Visible = true;
            gridImages.Cols[5].AllowEditing = false;
            gridImages.Cols[5].AllowSorting = true;
            gridImages.Cols[5].AllowResizing = false;
            gridImages.Cols[5].Width = 20;
            width += (gridImages.Cols[5].Width + 1);

            width += SystemInformation.VerticalScrollBarWidth;
            gridImages.Width = width;

            // Re-applies the sort saved by gridImages_AfterSort; m_SortOrder 0 means ascending,
            // and any other value means descending.
            if (m_SortOrder == 0)
                gridImages.Sort(SortFlags.Ascending, m_SortCol);
            else
                gridImages.Sort(SortFlags.Descending, m_SortCol);

            m_GridInit = false;
        } // FormatGrid //
        /// <summary>
        /// Setting Visible on the existing instance serves as a probe: if the COM call throws, for
        /// example because that Word process has gone, a new Application is created. If creation
        /// itself fails, the error is only logged and m_WordApp keeps its old value, so the
        /// caller's first use of it throws inside the caller's own try block.
        /// </summary>
        private void StartMSWord () {
            bool start = false;
            if (m_WordApp == null)
                start = true;
            else {
                try {
                    m_WordApp.Visible = false;
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                    start = true;
                }
            }
            if (start) {
                try {
                    m_WordApp = new Microsoft.Office.Interop.Word.Application();
                    m_WordApp.Visible = false;
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                }
            }
        } // StartMSWord
        /// <summary>
        /// Quit passes Type.Missing for the save, format and route options, so Word's defaults
        /// apply. FinalReleaseComObject drops the runtime wrapper's references so the Word process
        /// can exit. The field is cleared even when Quit throws, so the next StartMSWord creates a
        /// fresh instance.
        /// </summary>
        private void StopMSWord () {
            try {
                if (m_WordApp != null) {
                    object saveChanges = Type.Missing;
                    object originalFormat = Type.Missing;
                    object routeDocument = Type.Missing;
                    m_WordApp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    Marshal.FinalReleaseComObject(m_WordApp);
                }
            } catch (Exception ex) {
                Console.WriteLine(ex);
            }
            m_WordApp = null;
        } // StopMSWord
        /// <summary>
        /// Returns true when the file cannot be opened for reading with FileShare.None after 6
        /// failed attempts, with a 10 ms pause after each of the first 5 failures. Any exception
        /// counts as a failure, including a missing file.
        /// </summary>
        private bool FileAlreadyOpen (string fpath) {
            int count = 0;
            while (true) {
                try {
                    FileInfo fileInfo = new FileInfo(fpath);
                    using (FileStream fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None)) {
                        fileStream.Close();
                        break;
                    }
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                    count++;
                    if (count > 5)
                        return true;
                }
                Thread.Sleep(10);
            }
            return false;
        } // FileAlreadyOpen
        /// <summary>
        /// Returns the pixel size converted to inches, truncated to hundredths. For example, 1000
        /// px at 96 dpi gives 10.4167, then 1041.77 after scaling and adding 0.1, then 1041, then
        /// 10.41. Adding 0.1 before the int cast keeps a float result such as 499.99998 from
        /// dropping to 499. A missing file returns false before wd and ht are zeroed.
        /// </summary>
        private bool GetImageSize (string fpath, ref float wd, ref float ht) {
            if (File.Exists(fpath) == false) return false;
            wd = 0.0f;
            ht = 0.0f;
            FileStream stream = null;
            int count = 0;
            while (true) {
                try {
                    stream = new FileStream(fpath, FileMode.Open, FileAccess.Read);
                } catch (IOException ioex) {
                    Console.WriteLine(ioex);
                    count++;
                    if (count > 5) {
                        DialogResult result = MessageBox.Show("Unable to open file:\n" + fpath + "\n\n" + ioex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                        if (result == DialogResult.Cancel)
                            return false;
                        count = 0;
                    }
                    Thread.Sleep(100);
                    continue;
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                    MessageBox.Show("File Exception reading image size for file: \r\n" + fpath + "\n\n" + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                break;
            }
            Image image = Image.FromStream(stream);
            wd = image.Width;
            ht = image.Height;
            wd = (int)((wd / image.HorizontalResolution * 100.0f) + 0.1) / 100.0f;
            ht = (int)((ht / image.VerticalResolution * 100.0f) + 0.1) / 100.0f;
            image.Dispose();
            stream.Close();
            return true;
        } // GetImageSize
        /// <summary>
        /// dt is set to DateTime.MinValue before any check, so a missing or unreadable file leaves
        /// MinValue, which gridImages_OwnerDrawCell paints as an empty cell.
        /// </summary>
        private bool GetLastModifiedTime (string fpath, ref DateTime dt) {
            dt = DateTime.MinValue;
            if (File.Exists(fpath) == false)
                return false;
            try {
                dt = System.IO.File.GetLastWriteTime(fpath);
            } catch (Exception ex) {
                Console.WriteLine(ex);
                MessageBox.Show("File Exception getting Last Modified Time for file: \r\n" + fpath + "\r\n\r\n" + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        } // GetLastModifiedTime
        private void UpdateImageFileStatus () {
            for (int j = 0; j < m_LinkedImagesTable.Rows.Count; j++) {
                string fpath = (string)m_LinkedImagesTable.Rows[j]["FPath"];
                if (!fpath.EndsWith("\\"))
                    fpath += "\\";
                fpath += (string)m_LinkedImagesTable.Rows[j]["FName"];
                m_LinkedImagesTable.Rows[j]["FStatus"] = File.Exists(fpath);
                DateTime chDate = DateTime.MinValue;
                GetLastModifiedTime(fpath, ref chDate);
                m_LinkedImagesTable.Rows[j]["ChDate"] = chDate;
                float wd = 0.0f;
                float ht = 0.0f;

                 if (GetImageSize(fpath, ref wd, ref ht))
                    m_LinkedImagesTable.Rows[j]["Size"] = wd.ToString("0.00") + " x " + ht.ToString("0.00");
                else
                    m_LinkedImagesTable.Rows[j]["Size"] = "";
            }
        } // UpdateImageFileStatus
        /// <summary>
        /// Returns true when the document cannot be opened read-write with FileShare.None after 6
        /// attempts, the case in which Word or another program holds it. The probe stream is closed
        /// right away so the file is free for Word to open.
        /// </summary>
        private bool TestForFileLock (string fpath) {
            FileStream stream = null;
            int count = 0;
            while (true) {
                try {
                    stream = new FileStream(fpath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                    count++;
                    if (count > 5)
                        return true;
                    Thread.Sleep(10);
                    continue;
                }
                break;
            }
            stream.Close();
            return false;
        } // TestForFileLock
        /// <summary>
        /// Rebuilds the table from the document. Floating Shapes are listed first, then
        /// InlineShapes; a shape whose trimmed alt text is empty is skipped. The page number comes
        /// from wdActiveEndAdjustedPageNumber on the shape's anchor or range, and the date, size
        /// and presence flags describe the file under m_ImagePath that the alt text names. Every
        /// return after StartMSWord goes through StopMSWord.
        /// </summary>
        private bool RefreshImageLinksTable () {
            string fpath = m_WordDocFPath;
            if (TestForFileLock(fpath)) {
                MessageBox.Show("Unable to open file: " + fpath + "\r\n\r\n Please close the Word file and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Rows are cleared before Word opens the document, so a failure after this point
            // leaves only the rows added so far; the error is shown and the method returns false.
            m_LinkedImagesTable.Rows.Clear();
            StartMSWord();
            try {
                Microsoft.Office.Interop.Word.Documents myDocuments = m_WordApp.Documents;
                Microsoft.Office.Interop.Word.Document myDocument;

                object fileName = fpath;
                object missing = Type.Missing;
                myDocument = myDocuments.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                // If Open returns null, Word is shut down and false is returned without showing a
                // message, so the table stays empty.
                if (myDocument == null) {
                    StopMSWord();
                    return false;
                }
                // A row is made for every shape, but it is added only when the alt text is
                // non-blank; the same block is repeated for inline shapes below, where the page
                // comes from shape.Range.
                foreach (Microsoft.Office.Interop.Word.Shape shape in myDocument.Shapes) {
                    DataRow row = m_LinkedImagesTable.NewRow();
                    string name = shape.AlternativeText.Trim();
                    if (name != "") {
                        labStatus.Text = name;
                        string localFPath = m_ImagePath;
                        if (!localFPath.EndsWith("\\"))
                            localFPath += "\\";
                        localFPath += name;
                        row[0] = name;
                        int page = (int)shape.Anchor.get_Information(Microsoft.Office.Interop.Word.WdInformation.wdActiveEndAdjustedPageNumber);
                        row[1] = page;
                        DateTime dt = DateTime.MinValue;
                        GetLastModifiedTime(localFPath, ref dt);
                        row[2] = dt;
                        float wd = 0.0f;
                        float ht = 0.0f;
                        if (GetImageSize(localFPath, ref wd, ref ht))
                            row[3] = wd.ToString("0.00") + " x " + ht.ToString("0.00");
                        else
                            row[3] = "";
                        // New rows start unselected, and the presence flag is taken from
                        // File.Exists on the resolved path.
                        row[4] = false;
                        row[5] = File.Exists(localFPath);
                        m_LinkedImagesTable.Rows.Add(row);
                    }
                }
                foreach (Microsoft.Office.Interop.Word.InlineShape shape in myDocument.InlineShapes) {
                    DataRow row = m_LinkedImagesTable.NewRow();
                    string name = shape.AlternativeText.Trim();
                    if (name != "") {
                        labStatus.Text = name;
                        string localFPath = m_ImagePath;
                        if (!localFPath.EndsWith("\\"))
                            localFPath += "\\";
                        localFPath += name;
                        row[0] = name;
                        int page = (int)shape.Range.get_Information(Microsoft.Office.Interop.Word.WdInformation.wdActiveEndAdjustedPageNumber);
                        row[1] = page;
                        DateTime dt = DateTime.MinValue;
                        GetLastModifiedTime(localFPath, ref dt);
                        row[2] = dt;
                        float wd = 0.0f;
                        float ht = 0.0f;
                        if (GetImageSize(localFPath, ref wd, ref ht))
                            row[3] = wd.ToString("0.00") + " x " + ht.ToString("0.00");
                        else
                            row[3] = "";
                        row[4] = false;
                        row[5] = File.Exists(localFPath);
                        m_LinkedImagesTable.Rows.Add(row);
                    }
                }
                object saveFormat = Type.Missing;
                object routingRecipients = Type.Missing;
                object originalFormat = Type.Missing;
                // The document is closed with Type.Missing for the save option after only reading
                // properties from it.
                myDocument.Close(ref saveFormat, ref routingRecipients, ref originalFormat);
            } catch (Exception e) {
                Console.WriteLine(e);
                MessageBox.Show("Exception reading images from word doc.\n\n" + e.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                StopMSWord();
                return false;
            }
            labStatus.Text = "Refresh Complete";
            StopMSWord();
            return true;
        } // RefreshImageLinksTable
        /// <summary>
        /// Computes the layout from the client size. For example, with a client height of 445, a
        /// grid top of 63, a button height of 53 and a status height of 13, the grid height is
        /// 445-63-53-13-30 = 286, with a floor of 200. The grid width is the sum of the column
        /// widths plus the scroll bar plus 2, capped at the client width minus 20. The buttons sit
        /// 10 pixels below the grid, with OK aligned to the grid's right edge and the status label
        /// 10 pixels below the buttons.
        /// </summary>
        private void DrawForm () {
            Rectangle rect = this.DisplayRectangle;
            Rectangle crect = this.ClientRectangle;

            int gridHeight = crect.Height - gridImages.Location.Y - butRefreshImagePath.Height - labStatus.Height - 30;
            int minh = 200;
            if (gridHeight < minh)
                gridHeight = minh;
            int gridWidth = 0;
            for (int c = 0; c <gridImages.Cols.Count; c++)
                gridWidth += gridImages.Cols[c].Width;
            int totalWidth = gridWidth + SystemInformation.VerticalScrollBarWidth + 2;
            int maxWidth = crect.Width - 20;
            if (totalWidth > maxWidth)
                totalWidth = maxWidth;
            gridImages.Size = new Size(totalWidth, gridHeight);

            butRefreshImagePath.Location = new Point(gridImages.Location.X, gridImages.Location.Y + gridImages.Height + 10);
            butImportImages.Location = new Point(butRefreshImagePath.Location.X + butRefreshImagePath.Width + 10, butRefreshImagePath.Location.Y);
            butOpenWordDoc.Location = new Point(butImportImages.Location.X + butImportImages.Width + 10, butRefreshImagePath.Location.Y);
            butOK.Location = new Point(gridImages.Location.X + gridImages.Width-butOK.Width, butImportImages.Location.Y);
            labHeading.Location = new Point((crect.Width - labHeading.Width) / 2, labHeading.Location.Y);
            labStatus.Location = new Point(butRefreshImagePath.Location.X, butRefreshImagePath.Location.Y + butOpenWordDoc.Height + 10);
        } // DrawForm
        /// <summary>
        /// Both Paint and Resize recompute the layout, so any position set in the designer is
        /// overridden once the form draws.
        /// </summary>
        private void WordImageManager_Paint (object sender, PaintEventArgs e) {
            DrawForm();
        } // WordImageManager_Paint
        private void WordImageManager_Resize (object sender, EventArgs e) {
            DrawForm();
        } // WordImageManager_Resize
        /// <summary>
        /// Settings are saved first so they persist even if shutting Word down throws. Word is quit
        /// and released only if an instance is still referenced; each operation normally stops Word
        /// itself.
        /// </summary>
        private void WordImageManager_FormClosing (object sender, FormClosingEventArgs e) {
            SaveRegistryVals();
            try {
                if (m_WordApp != null) {
                    object saveChanges = Type.Missing;
                    object originalFormat = Type.Missing;
                    object routeDocument = Type.Missing;
                    m_WordApp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    Marshal.FinalReleaseComObject(m_WordApp);
                }
            } catch (Exception ex) {
                Console.WriteLine(ex);
            }
        } // WordImageManager_FormClosing
        /// <summary>
        /// The first refresh runs on Shown, so the window is already visible under the wait cursor
        /// while Word reads the document; the completion box appears only on success, because
        /// failures show their own messages.
        /// </summary>
        private void WordImageManager_Shown (object sender, EventArgs e) {
            Cursor prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            bool success = RefreshImageLinksTable();
            Cursor.Current = prevCursor;
            if (success)
                MessageBox.Show("Refresh Complete", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        } // WordImageManager_Shown
        /// <summary>
        /// Only columns 0, 2 and 3 can be resized, so only those widths are cached; they are saved
        /// immediately, and the layout is redone because the grid width follows the column widths.
        /// </summary>
        private void gridImages_AfterResizeColumn (object sender, RowColEventArgs e) {
            m_FNameWidth = gridImages.Cols[0].Width;
            m_ChDateWidth = gridImages.Cols[2].Width;
            m_SizeWidth = gridImages.Cols[3].Width;
            SaveRegistryVals();
            DrawForm();
        } // gridImages_AfterResizeColumn
        /// <summary>
        /// Records the sorted column and maps the direction to 0 for ascending or 1 for descending,
        /// the encoding FormatGrid reads back.
        /// </summary>
        private void gridImages_AfterSort (object sender, SortColEventArgs e) {
            m_SortCol = e.Col;
            if (e.Order == SortFlags.Ascending)
                m_SortOrder = 0;
            else
                m_SortOrder = 1;
            SaveRegistryVals();
        } // gridImages_AfterSort
        /// <summary>
        /// Row 0 is the caption row and negative rows are outside the cells, so both are ignored.
        /// Only a click on a column-5 cell whose flag is true opens the file, through the shell's
        /// default program. If the exception message equals the exact text shown, the Windows Open
        /// With dialog is launched through rundll32 instead.
        /// </summary>
        private void gridImages_Click (object sender, EventArgs e) {
            HitTestInfo ht = gridImages.HitTest();
            int row = ht.Row;
            if (row <= 0)
                return;
            if (ht.Column == 5) {
                int index = ht.Row;
                if ((bool)gridImages.Rows[index][5]) {
                    string fpath = m_ImagePath;
                    if (!fpath.EndsWith("\\"))
                        fpath += "\\";
                    fpath += (string)gridImages.Rows[index][0];
                    try {
                        System.Diagnostics.Process.Start(fpath);
                    } catch (Exception ex) {
                        if (ex.Message == "No application is associated with the specified file for this operation")
                            System.Diagnostics.Process.Start(new ProcessStartInfo("C:\\WINDOWS\\system32\\rundll32.exe") {
                                Arguments = " C:\\WINDOWS\\system32\\shell32.dll, OpenAs_RunDLL " + fpath
                            });
                    }
                }
            }
        } // gridImages_Click
        /// <summary>
        /// A double-click in the Select column copies that row's check state to every table row, so
        /// it works as select all or clear all.
        /// </summary>
        private void gridImages_DoubleClick (object sender, EventArgs e) {
            int row = gridImages.Row;
            if (row < 1)
                return;
            int col = gridImages.Col;
            if (col == 4) {
                bool select = (bool)gridImages.Rows[row][4];
                foreach (DataRow dr in m_LinkedImagesTable.Rows)
                    dr[4] = select;
            }
        } // gridImages_DoubleClick
        /// <summary>
        /// Grid row r shows table row r-1, so rows 1 to Rows.Count hold data. Column 5 is painted
        /// as MainForm's image icon when the file exists and as a white fill otherwise. Column 2 is
        /// blanked, keeping only its border, when the date is MinValue or MaxValue. All other
        /// cells, and dates with real values, fall through to default drawing because e.Handled
        /// stays false.
        /// </summary>
        private void gridImages_OwnerDrawCell (object sender, OwnerDrawCellEventArgs e) {
            int col = e.Col;
            int row = e.Row;
            if ((col == 5) && ((row > 0) && (row <= m_LinkedImagesTable.Rows.Count))) {
                if ((bool)gridImages.Rows[e.Row][5]) {
                    Rectangle frect = e.Bounds;
                     e.Graphics.DrawImage(MainForm.Get().ImageIcon, frect);
                   }
                else {
                    Brush brush = new SolidBrush(Color.White);
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
                e.Handled = true;
                return;
            }
            if ((col == 2) && ((row > 0) && (row <= m_LinkedImagesTable.Rows.Count))) {
                DateTime dt = (DateTime)gridImages.Rows[e.Row][2];
                if ((dt == DateTime.MaxValue) || (dt == DateTime.MinValue)) {
                    e.Handled = true;
                    e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                    e.DrawCell(DrawCellFlags.Border);
                }
            }
        } // gridImages_OwnerDrawCell
        /// <summary>
        /// Same sequence as WordImageManager_Shown: rebuild the list under a wait cursor and
        /// confirm only on success.
        /// </summary>
        private void butRefreshImagePath_Click (object sender, EventArgs e) {
            Cursor prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            bool success = RefreshImageLinksTable();
            Cursor.Current = prevCursor;
            if (success)
                MessageBox.Show("Refresh Complete", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        } // butRefreshImagePath_Click
        /// <summary>
        /// Matches the name against FName without regard to case and returns the Select flag of the
        /// first match; a name not present in the table returns false.
        /// </summary>
        private bool ImageSelected (string fname) {
            for (int c = 0; c < m_LinkedImagesTable.Rows.Count; c++) {
                string tfname = (string)m_LinkedImagesTable.Rows[c]["FName"];
                if (fname.ToLower() == tfname.ToLower())
                    return (bool)m_LinkedImagesTable.Rows[c]["Select"];
            }
            return false;
        } // ImageSelected
        /// <summary>
        /// Replaces every selected floating shape with a picture loaded from newfpath plus the
        /// shape's alt text. Shapes are gathered into removedShapes before any change, so the loop
        /// that adds and deletes shapes does not walk the collection it is modifying. If the file
        /// is missing, FileNotFound.png in the temp folder is inserted instead. Returns false if
        /// any Word call throws, and Word is stopped either way.
        /// </summary>
        private bool UpdateWordDocShapes (string newfpath) {
            string fpath = m_WordDocFPath;
            if (TestForFileLock(fpath)) {
                MessageBox.Show("Unable to open file: " + fpath + "\r\n\r\n Please close the Word file and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            StartMSWord();
            bool hadErrors = false;
            try {
                Microsoft.Office.Interop.Word.Documents myDocuments = m_WordApp.Documents;
                Microsoft.Office.Interop.Word.Document myDocument;
                object fileName = fpath;
                object missing = Type.Missing;
                myDocument = myDocuments.Open(ref fileName, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                string notFoundFPath = System.IO.Path.GetTempPath() + "FileNotFound.png";
                List<Microsoft.Office.Interop.Word.Shape> removedShapes = new List<Microsoft.Office.Interop.Word.Shape>();
                foreach (Microsoft.Office.Interop.Word.Shape shape in myDocument.Shapes) {
                    string name = shape.AlternativeText.Trim();
                    if (ImageSelected(name))
                        removedShapes.Add(shape);
                }
                foreach (Microsoft.Office.Interop.Word.Shape shape in removedShapes) {
                    string name = shape.AlternativeText.Trim();
                    labStatus.Text = "Importing " + name;
                    string fpathNew = newfpath;
                    if (!fpathNew.EndsWith("\\"))
                        fpathNew += "\\";
                    fpathNew = fpathNew + name;
                    if (!File.Exists(fpathNew))
                        fpathNew = notFoundFPath;
                    // The new picture is anchored where the old one was and takes its position,
                    // size, alt text and wrap type. It is sent to the back, and only then is the
                    // old shape deleted, so the properties are still readable while they are
                    // copied.
                    object anchor = shape.Anchor;
                    Microsoft.Office.Interop.Word.Shape newShape = myDocument.Shapes.AddPicture(fpathNew, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref anchor);
                    newShape.Top = shape.Top;
                    newShape.Left = shape.Left;
                    newShape.Width = shape.Width;
                    newShape.Height = shape.Height;
                    newShape.AlternativeText = shape.AlternativeText.Trim();
                    newShape.WrapFormat.Type = shape.WrapFormat.Type;
                    newShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendToBack);
                    shape.Delete();
                }
                // The document is saved explicitly before Close, so the replacements are kept even
                // though Close is given Type.Missing for its save option.
                myDocument.Save();
                object saveFormat = Type.Missing;
                object routingRecipients = Type.Missing;
                object originalFormat = Type.Missing;
                myDocument.Close(ref saveFormat, ref routingRecipients, ref originalFormat);
            } catch (Exception ex) {
                Console.WriteLine(ex);
                MessageBox.Show("Exception importing images into word doc.\n\n" + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                hadErrors = true;
            }
            StopMSWord();
            return !hadErrors;
        } // UpdateWordDocShapes
        /// <summary>
        /// Inline version of UpdateWordDocShapes: each selected picture is inserted at the old
        /// shape's range and given the same width, height and alt text before the old shape is
        /// deleted. Inline shapes flow with the text, so there is no position, wrap or z-order to
        /// copy.
        /// </summary>
        private bool UpdateWordDocInlineShapes(string newfpath) {
            string fpath = m_WordDocFPath;
            if (TestForFileLock(fpath)) {
                MessageBox.Show("Unable to open file: " + fpath + "\r\n\r\n Please close the Word file and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            StartMSWord();
            bool hadErrors = false;
            try {
                Microsoft.Office.Interop.Word.Documents myDocuments = m_WordApp.Documents;
                Microsoft.Office.Interop.Word.Document myDocument;
                object fileName = fpath;
                object missing = Type.Missing;
                myDocument = myDocuments.Open(ref fileName, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing);
                string notFoundFPath = System.IO.Path.GetTempPath() + "FileNotFound.png";
                List<Microsoft.Office.Interop.Word.InlineShape> removedShapes = new List<Microsoft.Office.Interop.Word.InlineShape>();
                foreach (Microsoft.Office.Interop.Word.InlineShape shape in myDocument.InlineShapes) {
                    string name = shape.AlternativeText.Trim();
                    if (ImageSelected(name))
                        removedShapes.Add(shape);
                }
                foreach (Microsoft.Office.Interop.Word.InlineShape shape in removedShapes) {
                    string name = shape.AlternativeText.Trim();
                    labStatus.Text = "Importing " + name;
                    string fpathNew = newfpath;
                    if (!fpathNew.EndsWith("\\"))
                        fpathNew += "\\";
                    fpathNew = fpathNew + name;
                    if (!File.Exists(fpathNew))
                        fpathNew = notFoundFPath;
                    object range = shape.Range;
                    Microsoft.Office.Interop.Word.InlineShape newShape = myDocument.InlineShapes.AddPicture(fpathNew, ref missing, ref missing, ref range);
                    newShape.Width = shape.Width;
                    newShape.Height = shape.Height;
                    newShape.AlternativeText = shape.AlternativeText.Trim();
                    shape.Delete();
                }
                myDocument.Save();
                object saveFormat = Type.Missing;
                object routingRecipients = Type.Missing;
                object originalFormat = Type.Missing;
                myDocument.Close(ref saveFormat, ref routingRecipients, ref originalFormat);
            } catch (Exception ex) {
                Console.WriteLine(ex);
                MessageBox.Show("Exception importing images into word doc.\n\n" + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                hadErrors = true;
            }
            StopMSWord();
            return !hadErrors;
        } // UpdateWordDocInlineShapes
        /// <summary>
        /// Refuses to run unless at least one row is selected. Two separate passes then follow,
        /// each opening, saving and closing the document with its own Word session: first the
        /// floating shapes, then the inline shapes. The status label and the completion box follow
        /// the result of the inline pass.
        /// </summary>
        private void butImportImages_Click (object sender, EventArgs e) {
            bool none = true;
            for (int c = 0; c < m_LinkedImagesTable.Rows.Count; c++) {
                if ((bool)m_LinkedImagesTable.Rows[c]["Select"]) {
                    none = false;
                    break;
                }
            }
            if (none) {
                MessageBox.Show("You must select at least 1 image to update.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            Cursor prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;


            UpdateWordDocShapes(m_ImagePath);
            bool success = UpdateWordDocInlineShapes(m_ImagePath);
            if (success)
                labStatus.Text = "Import Complete";
            else
                labStatus.Text = "Failed";


            Cursor.Current = prevCursor;
            if (success)
                MessageBox.Show("Import Complete.", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        } // butImportImages_Click
        /// <summary>
        /// Opens the report with its associated program; the same Open With fallback as in
        /// gridImages_Click applies when no program is associated.
        /// </summary>
        private void butOpenWordDoc_Click (object sender, EventArgs e) {
            try {
                System.Diagnostics.Process.Start(m_WordDocFPath);
            } catch (Exception ex) {
                if (ex.Message == "No application is associated with the specified file for this operation")
                    System.Diagnostics.Process.Start(new ProcessStartInfo("C:\\WINDOWS\\system32\\rundll32.exe") {
                        Arguments = " C:\\WINDOWS\\system32\\shell32.dll, OpenAs_RunDLL " + m_WordDocFPath
                    });
            }
        } // butOpenWordDoc_Click
        /// <summary>
        /// Closing the form raises FormClosing, which saves the settings and shuts down any
        /// remaining Word instance.
        /// </summary>
        private void butOK_Click (object sender, EventArgs e) {
            Close();
        } // butOK_Click

        /// <summary>
        /// Disposes the designer component container when the form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        } // Dispose //
        /// <summary>
        /// Designer-generated setup that creates the controls and connects the form and grid events
        /// to the handlers above. The control positions set here are replaced by DrawForm on the
        /// first paint.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WordImageManager));
            this.labStatus = new System.Windows.Forms.Label();
            this.butImportImages = new System.Windows.Forms.Button();
            this.butRefreshImagePath = new System.Windows.Forms.Button();
            this.butOpenWordDoc = new System.Windows.Forms.Button();
            this.labHeading = new System.Windows.Forms.Label();
            this.gridImages = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.butOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridImages)).BeginInit();
            this.SuspendLayout();
            // 
            // labStatus
            // 
            this.labStatus.AutoSize = true;
            this.labStatus.Location = new System.Drawing.Point(21, 415);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(35, 13);
            this.labStatus.TabIndex = 38;
            this.labStatus.Text = "label3";
            // 
            // butImportImages
            // 
            this.butImportImages.Location = new System.Drawing.Point(95, 349);
            this.butImportImages.Name = "butImportImages";
            this.butImportImages.Size = new System.Drawing.Size(75, 53);
            this.butImportImages.TabIndex = 37;
            this.butImportImages.Text = "Import\r\nImages";
            this.butImportImages.UseVisualStyleBackColor = true;
            this.butImportImages.Click += new System.EventHandler(this.butImportImages_Click);
            // 
            // butRefreshImagePath
            // 
            this.butRefreshImagePath.Location = new System.Drawing.Point(14, 349);
            this.butRefreshImagePath.Name = "butRefreshImagePath";
            this.butRefreshImagePath.Size = new System.Drawing.Size(75, 53);
            this.butRefreshImagePath.TabIndex = 35;
            this.butRefreshImagePath.Text = "Refresh";
            this.butRefreshImagePath.UseVisualStyleBackColor = true;
            this.butRefreshImagePath.Click += new System.EventHandler(this.butRefreshImagePath_Click);
            // 
            // butOpenWordDoc
            // 
            this.butOpenWordDoc.Location = new System.Drawing.Point(176, 349);
            this.butOpenWordDoc.Name = "butOpenWordDoc";
            this.butOpenWordDoc.Size = new System.Drawing.Size(75, 53);
            this.butOpenWordDoc.TabIndex = 32;
            this.butOpenWordDoc.Text = "Open \r\nReport...";
            this.butOpenWordDoc.UseVisualStyleBackColor = true;
            this.butOpenWordDoc.Click += new System.EventHandler(this.butOpenWordDoc_Click);
            // 
            // labHeading
            // 
            this.labHeading.AutoSize = true;
            this.labHeading.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHeading.Location = new System.Drawing.Point(265, 11);
            this.labHeading.Name = "labHeading";
            this.labHeading.Size = new System.Drawing.Size(249, 37);
            this.labHeading.TabIndex = 29;
            this.labHeading.Text = "Image Manager";
            // 
            // gridImages
            // 
            this.gridImages.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.gridImages.Location = new System.Drawing.Point(14, 63);
            this.gridImages.Name = "gridImages";
            this.gridImages.Rows.DefaultSize = 19;
            this.gridImages.Size = new System.Drawing.Size(490, 274);
            this.gridImages.TabIndex = 39;
            this.gridImages.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.gridImages_AfterSort);
            this.gridImages.AfterResizeColumn += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridImages_AfterResizeColumn);
            this.gridImages.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridImages_OwnerDrawCell);
            this.gridImages.Click += new System.EventHandler(this.gridImages_Click);
            this.gridImages.DoubleClick += new System.EventHandler(this.gridImages_DoubleClick);
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(429, 349);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 53);
            this.butOK.TabIndex = 40;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // WordImageManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(730, 445);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.gridImages);
            this.Controls.Add(this.labStatus);
            this.Controls.Add(this.butImportImages);
            this.Controls.Add(this.butRefreshImagePath);
            this.Controls.Add(this.butOpenWordDoc);
            this.Controls.Add(this.labHeading);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WordImageManager";
            this.Text = "Image Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WordImageManager_FormClosing);
            this.Shown += new System.EventHandler(this.WordImageManager_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WordImageManager_Paint);
            this.Resize += new System.EventHandler(this.WordImageManager_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.gridImages)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        } // InitializeComponent
    } // WordImageManager
} // SiteAnalyzer //
