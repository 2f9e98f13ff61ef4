// Stands in for ComponentOne's C1FlexGrid (C1.Win.C1FlexGrid), which cannot be had here: a grid with
// fixed and scrollable rows and columns that holds its own cells or shows a DataTable/DataView, with
// sorting, selection, cell styles, owner drawing, in-place editing and the events the program handles.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util.BaseControls;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : Control, ISupportInitialize
    {
        static readonly Graphics Measurer = Graphics.FromImage(new Bitmap(1, 1));
        readonly VScrollBar vsb = new VScrollBar();
        readonly HScrollBar hsb = new HScrollBar();
        bool vsbOn, hsbOn, allowAddNew;
        object dataSource;
        DataView view;
        int row = -1, col = -1, rowSel = -1, colSel = -1;
        int topRow = 1, scrollX, updating;
        Column sortCol;
        string columnInfo;
        ScrollBars scrollBars = ScrollBars.Both;
        // Mouse: the column being resized, the header pressed (sort or drag), selecting by dragging.
        int resizeCol = -1, downCol = -1, downX, downWidth;
        bool selecting;
        // In-place editing.
        EditBox editor;
        bool editing, finishing;
        int editRow, editCol;
        DataRowView newRow;

        public event RowColEventHandler AfterAddRow, AfterEdit, AfterResizeColumn, BeforeDeleteRow, BeforeEdit, LeaveEdit, RowValidated;
        public event SortColEventHandler AfterSort;
        public event DragRowColEventHandler AfterDragColumn;
        public event EventHandler ChangeEdit, RowColChange, SelChange;
        public event KeyPressEditEventHandler KeyPressEdit;
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        public event ValidateEditEventHandler ValidateEdit;

        public C1FlexGrid()
        {
            updating++;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Styles = new CellStyleCollection(this);
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            // Sets one row and one column, both fixed, so a new grid holds no scrollable cells.
            // The ComponentOne grid starts with 50 rows and 10 columns, one of each fixed.
            Rows.SetCount(1);
            Cols.SetCount(1);
            AllowEditing = true;
            BackColor = SystemColors.AppWorkspace;
            vsb.Visible = hsb.Visible = false;
            vsb.Scroll += delegate(object s, ScrollEventArgs e) { FinishEditing(false); topRow = Rows.fixedCount + e.NewValue; Invalidate(); };
            hsb.Scroll += delegate(object s, ScrollEventArgs e) { FinishEditing(false); scrollX = e.NewValue; Invalidate(); };
            Controls.Add(vsb);
            Controls.Add(hsb);
            updating--;
        }

        #region Properties
        public RowCollection Rows { get; private set; }
        public ColumnCollection Cols { get; private set; }
        public CellStyleCollection Styles { get; private set; }
        public bool AllowDelete { get; set; }
        public AllowDraggingEnum AllowDragging { get; set; }
        public bool AllowEditing { get; set; }
        public AllowResizingEnum AllowResizing { get; set; }
        public AllowSortingEnum AllowSorting { get; set; }
        // Accepted; columns keep the widths the program gives them.
        public bool AutoResize { get; set; }
        public DrawModeEnum DrawMode { get; set; }
        public FocusRectEnum FocusRect { get; set; }
        public HighLightEnum HighLight { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        // Accepted; the styles keep the grid's own defaults.
        public string StyleInfo { get; set; }

        public bool AllowAddNew
        {
            get { return allowAddNew; }
            set { allowAddNew = value; SyncRows(); }
        }

        // The grid always has a single-line border.
        public BorderStyleEnum BorderStyle { get; set; }

        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set { scrollBars = value; LayoutChanged(); }
        }

        public ScrollBars ScrollBarsVisible
        {
            get { return (vsbOn ? ScrollBars.Vertical : ScrollBars.None) | (hsbOn ? ScrollBars.Horizontal : ScrollBars.None); }
        }

        // The client area left for the scrollable cells: without the fixed rows and columns and
        // without the scroll bars.
        public Rectangle ScrollableRectangle
        {
            get
            {
                Size a = DataArea();
                int fw = FixedWidth(), fh = FixedHeight();
                return new Rectangle(fw, fh, Math.Max(0, a.Width - fw), Math.Max(0, a.Height - fh));
            }
        }

        // Only the leading numbers are read: how many columns there are and how many of them are
        // fixed. The per-column settings after them are not used.
        public string ColumnInfo
        {
            get { return columnInfo; }
            set
            {
                columnInfo = value;
                string[] p = (value ?? "").Split(',');
                int n, f;
                if (p.Length > 1 && int.TryParse(p[0], out n) && int.TryParse(p[1], out f) && !IsBound)
                {
                    Cols.SetCount(n);
                    Cols.fixedCount = Math.Min(f, n);
                }
            }
        }

        // A DataTable is shown through its DefaultView. Columns come from the table (after the
        // fixed ones), one row per view row; the grid follows the view when it changes.
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                FinishEditing(true);
                if (view != null)
                    view.ListChanged -= View_ListChanged;
                dataSource = value;
                // Only a DataTable or a DataView binds here. Any other value, such as a
                // BindingSource or another IList, leaves the grid unbound and keeps its own cells.
                // C1FlexGrid binds to those sources as well.
                view = value is DataTable ? ((DataTable)value).DefaultView : value as DataView;
                if (view != null)
                    view.ListChanged += View_ListChanged;
                sortCol = null;
                foreach (Column c in Cols.list)
                    c.sort = SortFlags.None;
                BindColumns();
                SyncRows();
                topRow = Rows.fixedCount;
                scrollX = 0;
                int r = Rows.Count > Rows.fixedCount ? Rows.fixedCount : -1;
                int c1 = Cols.Count > Cols.fixedCount ? Cols.fixedCount : -1;
                SetSelection(r, c1, r, c1, false);
                LayoutChanged();
            }
        }

        internal bool IsBound { get { return view != null; } }

        public Column SortColumn { get { return sortCol; } }

        // The text box while a cell is being edited, otherwise null.
        public Control Editor { get { return editing ? editor : null; } }

        public int Row
        {
            get { return row; }
            set { SetSelection(value, col, value, col, true); }
        }
        public int Col { get { return col; } }
        public int RowSel { get { return rowSel; } }
        public int ColSel { get { return colSel; } }

        // The first scrollable row shown.
        public int TopRow
        {
            get { return topRow; }
            set { FinishEditing(false); topRow = value; LayoutChanged(); }
        }

        public object this[int row, int col]
        {
            get { return GetData(row, col); }
            set { SetData(row, col, value); }
        }
        #endregion

        #region Data
        DataRowView RowView(int r)
        {
            int i = r - Rows.fixedCount;
            return view != null && i >= 0 && i < view.Count ? view[i] : null;
        }

        bool IsAddNewRow(int r)
        {
            return view != null && allowAddNew && r == Rows.Count - 1;
        }

        // Row 0 holds the captions; bound cells read the view, the others the row's own store.
        internal object GetData(int r, int c)
        {
            Row rw = Rows[r];
            Column cl = Cols[c];
            if (r == 0 && Rows.fixedCount > 0)
                return cl.Caption;
            if (cl.field != null && r >= Rows.fixedCount)
            {
                DataRowView drv = RowView(r);
                return drv == null ? null : drv[cl.field];
            }
            object v;
            return rw.data != null && rw.data.TryGetValue(cl, out v) ? v : null;
        }

        internal void SetData(int r, int c, object value)
        {
            Row rw = Rows[r];
            Column cl = Cols[c];
            if (r == 0 && Rows.fixedCount > 0)
                cl.Caption = Convert.ToString(value);
            else if (cl.field != null && r >= Rows.fixedCount)
            {
                DataRowView drv = RowView(r);
                if (drv != null)
                    drv[cl.field] = value ?? DBNull.Value;
            }
            else
            {
                if (rw.data == null)
                    rw.data = new Dictionary<Column, object>();
                rw.data[cl] = value;
            }
            Invalidate();
        }

        // By column name; a bound table column that the grid does not show is read from the view.
        internal object GetData(int r, string name)
        {
            Column cl = Cols[name];
            if (cl != null)
                return GetData(r, cl.Index);
            DataRowView drv = RowView(r);
            return drv == null ? null : drv[name];
        }

        internal void SetData(int r, string name, object value)
        {
            Column cl = Cols[name];
            if (cl != null)
                SetData(r, cl.Index, value);
            else if (RowView(r) != null)
                RowView(r)[name] = value ?? DBNull.Value;
        }

        string CellText(int r, int c, object v)
        {
            if (v == null || v == DBNull.Value)
                return "";
            string f = r >= Rows.fixedCount ? Cols[c].Format : null;
            if (!string.IsNullOrEmpty(f) && v is IFormattable)
                return ((IFormattable)v).ToString(f, null);
            return v.ToString();
        }

        bool IsBoolCell(int r, int c)
        {
            return r >= Rows.fixedCount && (Cols[c].type == typeof(bool) || GetData(r, c) is bool);
        }

        // Bound columns are matched to the table's by name, so columns that stay keep their settings.
        void BindColumns()
        {
            List<Column> old = Cols.list;
            List<Column> cols = new List<Column>();
            for (int i = 0; i < Cols.fixedCount && i < old.Count; i++)
                cols.Add(old[i].field == null ? old[i] : new Column(this));
            if (view != null)
            {
                foreach (DataColumn dc in view.Table.Columns)
                {
                    Column c = old.Find(x => x.field == dc.ColumnName);
                    if (c == null)
                    {
                        c = new Column(this);
                        c.field = c.Name = c.Caption = dc.ColumnName;
                    }
                    c.type = dc.DataType;
                    cols.Add(c);
                }
            }
            else
                cols.AddRange(old.FindAll(x => x.field == null && !cols.Contains(x)));
            Cols.list = cols;
            LayoutChanged();
        }

        void SyncRows()
        {
            if (view == null)
                return;
            Rows.SetCount(Rows.fixedCount + view.Count + (allowAddNew ? 1 : 0));
            // Keep the cursor on a row that exists; with no data rows it is -1.
            if (row >= Rows.Count || rowSel >= Rows.Count)
            {
                int r = Rows.Count > Rows.fixedCount ? Math.Min(row, Rows.Count - 1) : -1;
                SetSelection(r, col, r, colSel, false);
            }
            LayoutChanged();
        }

        void View_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded ||
                e.ListChangedType == ListChangedType.PropertyDescriptorDeleted ||
                e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                BindColumns();
            SyncRows();
        }

        public void Clear()
        {
            Clear(ClearFlags.Content);
        }

        // Clears the cells the grid holds itself; a bound source is left as it is.
        public void Clear(ClearFlags flags)
        {
            // The flags argument is ignored, so every call clears only the cell values the grid
            // stores itself. In C1FlexGrid the flags also choose whether styles and user data are
            // cleared.
            FinishEditing(true);
            foreach (Row r in Rows.list)
                r.data = null;
            Invalidate();
        }

        // Sorts the bound view by the column.
        public void Sort(SortFlags order, int col)
        {
            // Sorting does nothing unless the grid is bound and the column maps to a table field.
            // C1FlexGrid also sorts the rows of an unbound grid.
            if (col < 0 || col >= Cols.Count || view == null || Cols[col].field == null)
                return;
            FinishEditing(false);
            foreach (Column c in Cols.list)
                c.sort = SortFlags.None;
            sortCol = Cols[col];
            sortCol.sort = order;
            view.Sort = "[" + sortCol.field + "]" + (order == SortFlags.Descending ? " DESC" : " ASC");
            LayoutChanged();
        }
        #endregion

        #region Selection
        public void Select(int row, int col)
        {
            SetSelection(row, col, row, col, true);
        }

        public void Select(int row, int col, int rowSel, int colSel)
        {
            SetSelection(row, col, rowSel, colSel, true);
        }

        public void Select(CellRange range, bool show)
        {
            SetSelection(range.r1, range.c1, range.r2, range.c2, show);
        }

        public CellRange GetCellRange(int row, int col)
        {
            CellRange cr = new CellRange();
            cr.r1 = cr.r2 = row;
            cr.c1 = cr.c2 = col;
            return cr;
        }

        void SetSelection(int r1, int c1, int r2, int c2, bool show)
        {
            if (r1 != row || c1 != col)
                FinishEditing(false);
            r1 = Math.Max(-1, Math.Min(r1, Rows.Count - 1));
            r2 = Math.Max(-1, Math.Min(r2, Rows.Count - 1));
            c1 = Math.Max(-1, Math.Min(c1, Cols.Count - 1));
            c2 = Math.Max(-1, Math.Min(c2, Cols.Count - 1));
            if (SelectionMode == SelectionModeEnum.Row)
                r2 = r1;
            bool moved = r1 != row || c1 != col;
            if (!moved && r2 == rowSel && c2 == colSel)
                return;
            int oldRow = row;
            row = r1; col = c1; rowSel = r2; colSel = c2;
            if (show)
                ShowCell(r2, c2);
            Invalidate();
            if (oldRow != row && oldRow >= Rows.fixedCount && oldRow < Rows.Count && RowValidated != null)
                RowValidated(this, new RowColEventArgs(oldRow, col));
            if (moved && RowColChange != null)
                RowColChange(this, EventArgs.Empty);
            if (SelChange != null)
                SelChange(this, EventArgs.Empty);
        }

        bool IsSelected(int r, int c)
        {
            if (row < Rows.fixedCount || r < Math.Min(row, rowSel) || r > Math.Max(row, rowSel))
                return false;
            if (SelectionMode != SelectionModeEnum.CellRange)
                return true;
            return (r != row || c != col) && c >= Math.Min(col, colSel) && c <= Math.Max(col, colSel);
        }

        // Scrolls so that the cell is in view.
        void ShowCell(int r, int c)
        {
            if (updating > 0)
                return;
            Size a = DataArea();
            if (r >= Rows.fixedCount)
            {
                if (r < topRow)
                    topRow = r;
                else
                {
                    int h = a.Height - FixedHeight();
                    for (int i = r, sum = 0; i >= topRow; i--)
                    {
                        sum += Rows[i].HeightDisplay;
                        if (sum > h)
                        {
                            topRow = Math.Min(i + 1, r);
                            break;
                        }
                    }
                }
            }
            if (c >= Cols.fixedCount)
            {
                int x = 0;
                for (int i = Cols.fixedCount; i < c; i++)
                    x += Cols[i].WidthDisplay;
                int w = a.Width - FixedWidth();
                if (x < scrollX)
                    scrollX = x;
                else if (x + Cols[c].WidthDisplay > scrollX + w)
                    scrollX = Math.Min(x, x + Cols[c].WidthDisplay - w);
            }
            LayoutChanged();
        }
        #endregion

        #region Layout
        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0)
                LayoutChanged();
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        // Sizes, counts or scroll position changed: place the scroll bars and repaint.
        internal void LayoutChanged()
        {
            if (updating > 0 || Cols == null)
                return;
            int fw = FixedWidth(), fh = FixedHeight();
            int sw = 0, sh = 0;
            for (int c = Cols.fixedCount; c < Cols.Count; c++)
                sw += Cols[c].WidthDisplay;
            Size cs = ClientSize;
            bool v = false, h = false;
            for (int pass = 0; pass < 2; pass++)
            {
                int ah = cs.Height - fh - (h ? hsb.Height : 0);
                sh = 0;
                for (int r = Rows.fixedCount; r < Rows.Count && sh <= ah; r++)
                    sh += Rows[r].HeightDisplay;
                v = (scrollBars & ScrollBars.Vertical) != 0 && sh > ah;
                h = (scrollBars & ScrollBars.Horizontal) != 0 && sw > cs.Width - fw - (v ? vsb.Width : 0);
            }
            vsbOn = v;
            hsbOn = h;
            Size a = DataArea();
            vsb.SetBounds(cs.Width - vsb.Width, 0, vsb.Width, a.Height);
            hsb.SetBounds(0, cs.Height - hsb.Height, a.Width, hsb.Height);

            // Vertical scrolling goes by rows: fit is how many of the last rows fill the view.
            int n = Rows.Count - Rows.fixedCount, fit = 0;
            for (int r = Rows.Count - 1, sum = 0; r >= Rows.fixedCount; r--, fit++)
            {
                sum += Rows[r].HeightDisplay;
                if (sum > a.Height - fh && fit > 0)
                    break;
            }
            topRow = v ? Math.Max(Rows.fixedCount, Math.Min(topRow, Rows.fixedCount + n - fit)) : Rows.fixedCount;
            vsb.Maximum = Math.Max(0, n - 1);
            vsb.LargeChange = Math.Max(1, fit);
            vsb.Value = Math.Min(topRow - Rows.fixedCount, vsb.Maximum);
            int aw = Math.Max(1, a.Width - fw);
            scrollX = h ? Math.Max(0, Math.Min(scrollX, sw - aw)) : 0;
            hsb.Maximum = Math.Max(0, sw - 1);
            hsb.LargeChange = aw;
            hsb.SmallChange = 20;
            hsb.Value = Math.Min(scrollX, hsb.Maximum);
            vsb.Visible = v;
            hsb.Visible = h;
            if (editing)
                editor.Bounds = Rectangle.Intersect(CellRect(editRow, editCol), ScrollableRectangle);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutChanged();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutChanged();
        }

        Size DataArea()
        {
            return new Size(ClientSize.Width - (vsbOn ? vsb.Width : 0), ClientSize.Height - (hsbOn ? hsb.Height : 0));
        }

        int FixedWidth()
        {
            int w = 0;
            for (int c = 0; c < Cols.fixedCount && c < Cols.Count; c++)
                w += Cols[c].WidthDisplay;
            return w;
        }

        int FixedHeight()
        {
            int h = 0;
            for (int r = 0; r < Rows.fixedCount && r < Rows.Count; r++)
                h += Rows[r].HeightDisplay;
            return h;
        }

        // The shown columns as {index, left, width}.
        List<int[]> ShownCols()
        {
            List<int[]> list = new List<int[]>();
            int x = 0, right = DataArea().Width;
            for (int c = 0; c < Cols.fixedCount && c < Cols.Count; c++)
                if (Cols[c].WidthDisplay > 0)
                {
                    list.Add(new int[] { c, x, Cols[c].WidthDisplay });
                    x += Cols[c].WidthDisplay;
                }
            int fw = x;
            x -= scrollX;
            for (int c = Cols.fixedCount; c < Cols.Count && x < right; c++)
            {
                int w = Cols[c].WidthDisplay;
                if (w > 0 && x + w > fw)
                    list.Add(new int[] { c, x, w });
                x += w;
            }
            return list;
        }

        // The shown rows as {index, top, height}.
        List<int[]> ShownRows()
        {
            List<int[]> list = new List<int[]>();
            int y = 0, bottom = DataArea().Height;
            for (int r = 0; r < Rows.fixedCount && r < Rows.Count; r++)
                if (Rows[r].HeightDisplay > 0)
                {
                    list.Add(new int[] { r, y, Rows[r].HeightDisplay });
                    y += Rows[r].HeightDisplay;
                }
            for (int r = Math.Max(topRow, Rows.fixedCount); r < Rows.Count && y < bottom; r++)
                if (Rows[r].HeightDisplay > 0)
                {
                    list.Add(new int[] { r, y, Rows[r].HeightDisplay });
                    y += Rows[r].HeightDisplay;
                }
            return list;
        }

        Rectangle CellRect(int r, int c)
        {
            foreach (int[] rr in ShownRows())
                if (rr[0] == r)
                    foreach (int[] cc in ShownCols())
                        if (cc[0] == c)
                            return new Rectangle(cc[1], rr[1], cc[2], rr[2]);
            return Rectangle.Empty;
        }

        public HitTestInfo HitTest()
        {
            Point p = PointToClient(MousePosition);
            return HitTest(p.X, p.Y);
        }

        public HitTestInfo HitTest(int x, int y)
        {
            int r = -1, c = -1;
            Size a = DataArea();
            if (x >= 0 && y >= 0 && x < a.Width && y < a.Height)
            {
                foreach (int[] rr in ShownRows())
                    if (y >= rr[1] && y < rr[1] + rr[2])
                        r = rr[0];
                int fw = FixedWidth();
                foreach (int[] cc in ShownCols())
                    if (x >= Math.Max(cc[1], cc[0] < Cols.fixedCount ? 0 : fw) && x < cc[1] + cc[2])
                        c = cc[0];
            }
            return new HitTestInfo(r, c);
        }

        public void AutoSizeRows()
        {
            BeginUpdate();
            for (int r = 0; r < Rows.Count; r++)
                AutoSizeRow(r);
            EndUpdate();
        }

        // Fits the row to its text: wrapped text, or text with line breaks, may make it taller. The
        // text is measured on a bitmap, so that a grid not yet shown gets no window of its own.
        public void AutoSizeRow(int r)
        {
            if (r < 0 || r >= Rows.Count)
                return;
            int h = Rows.DefaultSize;
            for (int c = 0; c < Cols.Count; c++)
            {
                if (Cols[c].WidthDisplay <= 0)
                    continue;
                CellStyle s = StyleFor(r, c);
                string t = CellText(r, c, GetData(r, c));
                if (t.Length == 0 || (!s.WordWrap && t.IndexOf('\n') < 0))
                    continue;
                SizeF z = Measurer.MeasureString(t, s.Font, s.WordWrap ? Math.Max(1, Cols[c].WidthDisplay - 4) : int.MaxValue);
                h = Math.Max(h, (int)Math.Ceiling(z.Height) + 4);
            }
            Rows[r].Height = h == Rows.DefaultSize ? -1 : h;
        }
        #endregion

        #region Painting
        // The cell's style: Normal or Fixed, then the column's own settings (not in fixed rows),
        // then the row's own settings.
        CellStyle StyleFor(int r, int c)
        {
            bool fixedRow = r < Rows.fixedCount;
            CellStyle s = (fixedRow || c < Cols.fixedCount ? Styles.Fixed : Styles.Normal).Resolve();
            if (!fixedRow)
                s.Merge(Cols[c].style);
            s.Merge(Rows[r].style);
            return s;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Brush b = new SolidBrush(BackColor))
                g.FillRectangle(b, ClientRectangle);
            Size a = DataArea();
            int fw = FixedWidth(), fh = FixedHeight();
            List<int[]> cols = ShownCols();
            foreach (int[] rr in ShownRows())
                foreach (int[] cc in cols)
                {
                    int cx = cc[0] < Cols.fixedCount ? 0 : fw, cy = rr[0] < Rows.fixedCount ? 0 : fh;
                    g.SetClip(new Rectangle(cx, cy, a.Width - cx, a.Height - cy));
                    DrawCell(g, rr[0], cc[0], new Rectangle(cc[1], rr[1], cc[2], rr[2]));
                }
            g.ResetClip();
            g.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            base.OnPaint(e);
        }

        void DrawCell(Graphics g, int r, int c, Rectangle rc)
        {
            CellStyle s = StyleFor(r, c);
            // HighLightEnum.WithFocus is treated like Always, so the selection is highlighted even
            // when the grid does not have focus. C1FlexGrid hides the highlight in that case.
            if (HighLight != HighLightEnum.Never && c >= Cols.fixedCount && IsSelected(r, c))
            {
                s.BackColor = Styles.Highlight.BackColor;
                s.ForeColor = Styles.Highlight.ForeColor;
            }
            object v = GetData(r, c);
            OwnerDrawCellEventArgs e = new OwnerDrawCellEventArgs(this, g, r, c, rc, CellText(r, c, v), s, v);
            PaintCell(e, DrawCellFlags.Background);
            if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
            {
                OwnerDrawCell(this, e);
                if (e.Handled)
                    return;
            }
            PaintCell(e, DrawCellFlags.Content | DrawCellFlags.Border);
            if (r == row && c == col && Focused && FocusRect != FocusRectEnum.None && SelectionMode == SelectionModeEnum.CellRange)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(rc, -1, -1));
        }

        internal void PaintCell(OwnerDrawCellEventArgs e, DrawCellFlags flags)
        {
            Graphics g = e.Graphics;
            Rectangle rc = e.Bounds;
            CellStyle s = e.Style;
            bool fixedCell = e.Row < Rows.fixedCount || e.Col < Cols.fixedCount;
            if ((flags & DrawCellFlags.Background) != 0)
                using (Brush b = new SolidBrush(s.BackColor))
                    g.FillRectangle(b, rc);
            if ((flags & DrawCellFlags.Content) != 0 && s.Display != DisplayEnum.None)
            {
                if (!fixedCell && e.value is bool)
                {
                    Rectangle box = new Rectangle(rc.X + (rc.Width - 13) / 2, rc.Y + (rc.Height - 13) / 2, 13, 13);
                    ControlPaint.DrawCheckBox(g, box, ButtonState.Flat | ((bool)e.value ? ButtonState.Checked : ButtonState.Normal));
                }
                else if (!string.IsNullOrEmpty(e.Text))
                {
                    StringFormat sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    if (!s.WordWrap)
                        sf.FormatFlags |= StringFormatFlags.NoWrap;
                    TypeCode tc = e.value == null ? TypeCode.Empty : Type.GetTypeCode(e.value.GetType());
                    sf.Alignment = s.TextAlign == TextAlignEnum.CenterCenter ? StringAlignment.Center :
                        s.TextAlign == TextAlignEnum.GeneralCenter && tc >= TypeCode.SByte && tc <= TypeCode.Decimal ? StringAlignment.Far : StringAlignment.Near;
                    using (Brush b = new SolidBrush(s.ForeColor))
                        g.DrawString(e.Text, s.Font, b, Rectangle.Inflate(rc, -2, -1), sf);
                }
                // The sorted column shows a small triangle in its heading.
                if (e.Row == Rows.fixedCount - 1 && sortCol != null && sortCol == Cols[e.Col] && sortCol.sort != SortFlags.None && rc.Width > 12)
                {
                    int x = rc.Right - 9, y = rc.Y + rc.Height / 2;
                    Point[] tri = sortCol.sort == SortFlags.Ascending
                        ? new Point[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) }
                        : new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
                    g.FillPolygon(SystemBrushes.ControlDark, tri);
                }
            }
            if ((flags & DrawCellFlags.Border) != 0)
            {
                Pen p = fixedCell ? SystemPens.ControlDark : Pens.Silver;
                g.DrawLine(p, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
                g.DrawLine(p, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
            }
        }
        #endregion

        #region Mouse and keyboard
        int ResizeColAt(int x, int y)
        {
            // Any setting other than None allows only columns to be resized, and only by their
            // edges in the fixed rows. Rows can never be resized here, unlike C1FlexGrid, where
            // the Rows and Both settings allow it.
            if (AllowResizing == AllowResizingEnum.None || y < 0 || y >= FixedHeight())
                return -1;
            foreach (int[] cc in ShownCols())
                if (Math.Abs(x - (cc[1] + cc[2])) <= 3 && Cols[cc[0]].AllowResizing)
                    return cc[0];
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            FinishEditing(false);
            Focus();
            if (e.Button == MouseButtons.Left)
            {
                HitTestInfo ht = HitTest(e.X, e.Y);
                int rc = ResizeColAt(e.X, e.Y);
                if (rc >= 0)
                {
                    resizeCol = rc;
                    downX = e.X;
                    downWidth = Cols[rc].Width;
                }
                else if (ht.Row >= 0 && ht.Row < Rows.fixedCount && ht.Column >= Cols.fixedCount)
                {
                    downCol = ht.Column;
                    downX = e.X;
                }
                else if (ht.Row >= Rows.fixedCount && ht.Column >= 0)
                {
                    int c = Math.Max(ht.Column, Cols.fixedCount);
                    if ((ModifierKeys & Keys.Shift) != 0 && row >= Rows.fixedCount)
                        SetSelection(row, col, ht.Row, c, true);
                    else
                        SetSelection(ht.Row, c, ht.Row, c, true);
                    selecting = true;
                    if (IsBoolCell(ht.Row, c) && CanEdit(ht.Row, c))
                        ToggleBool(ht.Row, c);
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (resizeCol >= 0)
                Cols[resizeCol].Width = Math.Max(1, downWidth + e.X - downX);
            else if (selecting && SelectionMode != SelectionModeEnum.Row)
            {
                HitTestInfo ht = HitTest(e.X, e.Y);
                if (ht.Row >= Rows.fixedCount && ht.Column >= Cols.fixedCount)
                    SetSelection(row, col, ht.Row, ht.Column, true);
            }
            else if (downCol < 0)
                Cursor = ResizeColAt(e.X, e.Y) >= 0 ? Cursors.VSplit : Cursors.Default;
            base.OnMouseMove(e);
        }

        // A released heading sorts by its column, or, dragged onto another column, moves it there.
        protected override void OnMouseUp(MouseEventArgs e)
        {
            selecting = false;
            if (resizeCol >= 0)
            {
                int c = resizeCol;
                resizeCol = -1;
                if (Cols[c].Width != downWidth && AfterResizeColumn != null)
                    AfterResizeColumn(this, new RowColEventArgs(-1, c));
            }
            else if (downCol >= 0)
            {
                int from = downCol, to = -1;
                downCol = -1;
                foreach (int[] cc in ShownCols())
                    if (e.X >= cc[1] && e.X < cc[1] + cc[2])
                        to = cc[0];
                if (Math.Abs(e.X - downX) > 4 && to >= Cols.fixedCount && to != from)
                {
                    // Any setting other than None lets a column be dragged, even one that names
                    // only rows. Rows can never be dragged here.
                    if (AllowDragging != AllowDraggingEnum.None)
                    {
                        Cols.Move(from, to);
                        if (AfterDragColumn != null)
                            AfterDragColumn(this, new DragRowColEventArgs());
                    }
                }
                else if (to == from && Cols[from].AllowSorting && Cols[from].field != null)
                {
                    SortFlags order = sortCol == Cols[from] && sortCol.sort == SortFlags.Ascending ? SortFlags.Descending : SortFlags.Ascending;
                    Sort(order, from);
                    if (AfterSort != null)
                        AfterSort(this, new SortColEventArgs(from, order));
                }
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (vsbOn)
                TopRow = topRow - e.Delta / 120 * 3;
            base.OnMouseWheel(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            HitTestInfo ht = HitTest();
            if (ht.Row == row && ht.Column == col && !IsBoolCell(row, col))
                StartEditing(row, col, null);
            base.OnDoubleClick(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            int r = e.Shift ? rowSel : row, c = e.Shift ? colSel : col;
            int page = Math.Max(1, ScrollableRectangle.Height / Math.Max(1, Rows.DefaultSize));
            switch (e.KeyCode)
            {
                case Keys.Up: r--; break;
                case Keys.Down: r++; break;
                case Keys.PageUp: r -= page; break;
                case Keys.PageDown: r += page; break;
                case Keys.Home: r = Rows.fixedCount; break;
                case Keys.End: r = Rows.Count - 1; break;
                case Keys.Left:
                    do c--; while (c >= Cols.fixedCount && Cols[c].WidthDisplay <= 0);
                    break;
                case Keys.Right:
                    do c++; while (c < Cols.Count && Cols[c].WidthDisplay <= 0);
                    break;
                case Keys.F2:
                case Keys.Enter:
                    StartEditing(row, col, null);
                    e.Handled = true;
                    return;
                case Keys.Space:
                    if (row >= 0 && col >= 0 && IsBoolCell(row, col) && CanEdit(row, col))
                        ToggleBool(row, col);
                    e.Handled = true;
                    return;
                case Keys.Delete:
                    if (AllowDelete)
                        DeleteRow();
                    e.Handled = true;
                    return;
                default:
                    return;
            }
            r = Math.Max(Rows.fixedCount, Math.Min(r, Rows.Count - 1));
            c = Math.Max(Cols.fixedCount, Math.Min(c, Cols.Count - 1));
            if (r < Rows.fixedCount || c < Cols.fixedCount || (c < Cols.Count && Cols[c].WidthDisplay <= 0))
                return;
            if (e.Shift && SelectionMode != SelectionModeEnum.Row && row >= Rows.fixedCount)
                SetSelection(row, col, r, c, true);
            else
                SetSelection(r, c, r, c, true);
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar) && row >= 0 && col >= 0 && !IsBoolCell(row, col))
            {
                StartEditing(row, col, e.KeyChar);
                e.Handled = true;
            }
        }

        // Delete removes the cursor's row from the view unless BeforeDeleteRow cancels it.
        void DeleteRow()
        {
            if (RowView(row) == null)
                return;
            RowColEventArgs e = new RowColEventArgs(row, -1);
            if (BeforeDeleteRow != null)
                BeforeDeleteRow(this, e);
            if (!e.Cancel && RowView(row) != null)
                RowView(row).Delete();
        }
        #endregion

        #region Editing
        bool CanEdit(int r, int c)
        {
            return AllowEditing && r >= Rows.fixedCount && c >= Cols.fixedCount && r < Rows.Count && c < Cols.Count &&
                Cols[c].AllowEditing && Cols[c].WidthDisplay > 0 && (view == null || RowView(r) != null || IsAddNewRow(r));
        }

        void ToggleBool(int r, int c)
        {
            if (IsAddNewRow(r))
                return;
            RowColEventArgs be = new RowColEventArgs(r, c);
            if (BeforeEdit != null)
                BeforeEdit(this, be);
            if (be.Cancel)
                return;
            object v = GetData(r, c);
            SetData(r, c, !(v is bool && (bool)v));
            if (AfterEdit != null)
                AfterEdit(this, new RowColEventArgs(r, c));
        }

        // Opens the text box on the cell. Typing in the add-new row first adds a row to the view.
        void StartEditing(int r, int c, char? key)
        {
            if (editing || !CanEdit(r, c))
                return;
            RowColEventArgs be = new RowColEventArgs(r, c);
            if (BeforeEdit != null)
                BeforeEdit(this, be);
            if (be.Cancel)
                return;
            if (IsAddNewRow(r))
            {
                newRow = view.AddNew();
                if (AfterAddRow != null)
                    AfterAddRow(this, new RowColEventArgs(r, c));
            }
            if (editor == null)
            {
                editor = new EditBox(this);
                Controls.Add(editor);
            }
            object v = GetData(r, c);
            string text = v == null || v == DBNull.Value ? "" : Convert.ToString(v);
            if (key.HasValue)
            {
                KeyPressEditEventArgs ke = new KeyPressEditEventArgs(c, key.Value);
                if (KeyPressEdit != null)
                    KeyPressEdit(this, ke);
                text = ke.Handled ? "" : key.Value.ToString();
            }
            CellStyle s = StyleFor(r, c);
            editor.Font = s.Font;
            editor.WordWrap = s.WordWrap;
            editor.Text = text;
            editRow = r;
            editCol = c;
            editing = true;
            ShowCell(r, c);
            editor.Bounds = Rectangle.Intersect(CellRect(r, c), ScrollableRectangle);
            editor.Visible = true;
            editor.Focus();
            if (key.HasValue)
                editor.SelectionStart = editor.Text.Length;
            else
                editor.SelectAll();
        }

        // Commits (ValidateEdit may refuse) or drops the edit, closes the text box and raises
        // AfterEdit and LeaveEdit.
        internal void FinishEditing(bool cancel)
        {
            if (!editing || finishing)
                return;
            finishing = true;
            try
            {
                int r = editRow, c = editCol;
                if (!cancel)
                {
                    ValidateEditEventArgs ve = new ValidateEditEventArgs(c);
                    if (ValidateEdit != null)
                        ValidateEdit(this, ve);
                    cancel = ve.Cancel || (newRow != null && editor.Text.Length == 0) || !StoreEdit(r, c, editor.Text);
                }
                bool hadFocus = editor.ContainsFocus;
                editing = false;
                editor.Visible = false;
                if (newRow != null)
                {
                    DataRowView nr = newRow;
                    newRow = null;
                    if (cancel)
                        nr.CancelEdit();
                    else
                    {
                        nr.EndEdit();
                        for (int i = 0; i < view.Count; i++)
                            if (view[i].Row == nr.Row)
                                r = Rows.fixedCount + i;
                        SetSelection(r, c, r, c, true);
                    }
                }
                if (!cancel && AfterEdit != null)
                    AfterEdit(this, new RowColEventArgs(r, c));
                if (LeaveEdit != null)
                    LeaveEdit(this, new RowColEventArgs(r, c));
                if (hadFocus)
                    Focus();
            }
            finally
            {
                finishing = false;
            }
        }

        // The text is converted to the column's type; text that does not convert leaves the cell.
        bool StoreEdit(int r, int c, string text)
        {
            object old = GetData(r, c);
            Type t = Cols[c].type ?? (old == null || old == DBNull.Value ? null : old.GetType());
            try
            {
                object v = text;
                if (t != null && t != typeof(string))
                    v = text.Length == 0 ? (object)DBNull.Value : Convert.ChangeType(text, t);
                SetData(r, c, v);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal void EditKeyPress(KeyPressEventArgs e)
        {
            KeyPressEditEventArgs ke = new KeyPressEditEventArgs(editCol, e.KeyChar);
            if (KeyPressEdit != null)
                KeyPressEdit(this, ke);
            e.Handled = ke.Handled;
        }

        internal void EditChanged()
        {
            if (editing && ChangeEdit != null)
                ChangeEdit(this, EventArgs.Empty);
        }

        class EditBox : TextBox
        {
            readonly C1FlexGrid grid;

            public EditBox(C1FlexGrid grid)
            {
                this.grid = grid;
                BorderStyle = System.Windows.Forms.BorderStyle.None;
                Multiline = true;
                Visible = false;
            }

            protected override bool IsInputKey(Keys keyData)
            {
                Keys k = keyData & Keys.KeyCode;
                return k == Keys.Enter || k == Keys.Escape || k == Keys.Tab || base.IsInputKey(keyData);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape)
                {
                    e.Handled = e.SuppressKeyPress = true;
                    grid.FinishEditing(e.KeyCode == Keys.Escape);
                    return;
                }
                base.OnKeyDown(e);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (!char.IsControl(e.KeyChar))
                    grid.EditKeyPress(e);
                if (!e.Handled)
                    base.OnKeyPress(e);
            }

            protected override void OnTextChanged(EventArgs e)
            {
                base.OnTextChanged(e);
                grid.EditChanged();
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);
                grid.FinishEditing(false);
            }
        }
        #endregion
    }
}
