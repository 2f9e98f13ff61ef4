// Stands in for ComponentOne's C1FlexGrid (C1.Win.C1FlexGrid), which cannot be had here: the rows,
// columns, cell styles, event arguments and enums of the grid, with only the members the program uses.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { FixedSingle }
}

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { Columns, None }
    public enum AllowResizingEnum { Columns, None }
    public enum AllowSortingEnum { SingleColumn, MultiColumn }
    public enum ClearFlags { Content }
    public enum DisplayEnum { Stack, None }
    [Flags]
    public enum DrawCellFlags { Background = 1, Border = 2, Content = 4 }
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum FocusRectEnum { Light, None }
    public enum HighLightEnum { Always, Never }
    public enum SelectionModeEnum { CellRange, Row, RowRange }
    public enum SortFlags { None, Ascending, Descending }
    // GeneralCenter puts numbers on the right and everything else on the left.
    public enum TextAlignEnum { GeneralCenter, LeftCenter, CenterCenter }

    /// <summary>
    /// A style keeps only what was set on it and reads the rest from its parent (a row or column
    /// style from Normal, Fixed and Highlight from Normal, Normal from the grid).
    /// </summary>
    public class CellStyle
    {
        readonly C1FlexGrid grid;
        readonly CellStyle parent;
        Color? back, fore;
        Font font;
        TextAlignEnum? align;
        bool? wrap;
        DisplayEnum? display;

        internal CellStyle(C1FlexGrid grid, CellStyle parent)
        {
            this.grid = grid;
            this.parent = parent;
        }

        public Color BackColor
        {
            get { return back ?? (parent != null ? parent.BackColor : SystemColors.Window); }
            set { back = value; Changed(); }
        }
        /// <summary>
        /// ForeColor is internal in this stub, so other code cannot read or set it, while
        /// C1FlexGrid's CellStyle.ForeColor is public.
        /// </summary>
        internal Color ForeColor
        {
            get { return fore ?? (parent != null ? parent.ForeColor : SystemColors.WindowText); }
            set { fore = value; Changed(); }
        }
        public Font Font
        {
            get { return font ?? (parent != null ? parent.Font : grid != null ? grid.Font : System.Windows.Forms.Control.DefaultFont); }
            set { font = value; Changed(); }
        }
        public TextAlignEnum TextAlign
        {
            get { return align ?? (parent != null ? parent.TextAlign : TextAlignEnum.GeneralCenter); }
            set { align = value; Changed(); }
        }
        public bool WordWrap
        {
            get { return wrap ?? (parent != null && parent.WordWrap); }
            set { wrap = value; Changed(); }
        }
        public DisplayEnum Display
        {
            get { return display ?? (parent != null ? parent.Display : DisplayEnum.Stack); }
            set { display = value; Changed(); }
        }

        void Changed()
        {
            if (grid != null)
                grid.LayoutChanged();
        }

        // A detached copy with every value filled in; changing it affects one drawing only.
        internal CellStyle Resolve()
        {
            CellStyle s = new CellStyle(null, null);
            s.back = BackColor; s.fore = ForeColor; s.font = Font;
            s.align = TextAlign; s.wrap = WordWrap; s.display = Display;
            return s;
        }

        internal void Merge(CellStyle o)
        {
            if (o == null)
                return;
            back = o.back ?? back; fore = o.fore ?? fore; font = o.font ?? font;
            align = o.align ?? align; wrap = o.wrap ?? wrap; display = o.display ?? display;
        }
    }

    public class CellStyleCollection
    {
        /// <summary>
        /// Fixed and Highlight are internal fields here and cannot be reached from outside the
        /// assembly, while C1FlexGrid exposes them as public Styles.Fixed and Styles.Highlight.
        /// This stub also offers no way to add styles or look them up by name.
        /// </summary>
        internal readonly CellStyle Fixed, Highlight;

        internal CellStyleCollection(C1FlexGrid grid)
        {
            Normal = new CellStyle(grid, null);
            Fixed = new CellStyle(grid, Normal);
            Fixed.BackColor = SystemColors.Control;
            Fixed.ForeColor = SystemColors.ControlText;
            Highlight = new CellStyle(grid, Normal);
            Highlight.BackColor = SystemColors.Highlight;
            Highlight.ForeColor = SystemColors.HighlightText;
        }

        public CellStyle Normal { get; private set; }
    }

    public class Column
    {
        readonly C1FlexGrid grid;
        internal string field;          // bound DataColumn name, null when unbound
        internal Type type;
        internal CellStyle style;
        internal SortFlags sort;
        string caption;
        int width = -1;
        bool visible = true;

        internal Column(C1FlexGrid grid)
        {
            this.grid = grid;
            AllowEditing = AllowSorting = AllowResizing = true;
        }

        public string Name { get; set; }
        public string Caption
        {
            get { return caption ?? ""; }
            set { caption = value; grid.Invalidate(); }
        }
        public int Width
        {
            get { return width < 0 ? ColumnCollection.DefaultSize : width; }
            set { width = value; grid.LayoutChanged(); }
        }
        public int WidthDisplay { get { return visible ? Width : 0; } }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; grid.LayoutChanged(); }
        }
        public bool AllowEditing { get; set; }
        public bool AllowSorting { get; set; }
        public bool AllowResizing { get; set; }
        public string Format { get; set; }
        public SortFlags Sort
        {
            get { return sort; }
            set { sort = value; grid.Invalidate(); }
        }
        public int Index { get { return grid.Cols.list.IndexOf(this); } }
        public int SafeIndex { get { return Index; } }
        public CellStyle Style { get { return style ?? (style = new CellStyle(grid, grid.Styles.Normal)); } }
        public CellStyle StyleDisplay { get { return Style; } }
        public TextAlignEnum TextAlign
        {
            get { return Style.TextAlign; }
            set { Style.TextAlign = value; }
        }
    }

    public class Row
    {
        readonly C1FlexGrid grid;
        internal int index;
        internal Dictionary<Column, object> data;   // unbound cells
        internal CellStyle style;
        int height = -1;
        bool visible = true;

        internal Row(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public object this[int col]
        {
            get { return grid[index, col]; }
            set { grid[index, col] = value; }
        }
        public object this[string colName]
        {
            get { return grid.GetData(index, colName); }
            set { grid.SetData(index, colName, value); }
        }
        public int Height
        {
            get { return HeightDisplay; }
            set { height = value; grid.LayoutChanged(); }
        }
        public int HeightDisplay
        {
            get { return !visible ? 0 : height < 0 ? grid.Rows.DefaultSize : height; }
            set { Height = value; }
        }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; grid.LayoutChanged(); }
        }
        // The grid has no outline (tree) rows.
        public bool IsNode { get { return false; } }
        public CellStyle StyleDisplay { get { return style ?? (style = new CellStyle(grid, grid.Styles.Normal)); } }
        public TextAlignEnum TextAlign
        {
            get { return StyleDisplay.TextAlign; }
            set { StyleDisplay.TextAlign = value; }
        }
    }

    public class RowCollection
    {
        readonly C1FlexGrid grid;
        internal readonly List<Row> list = new List<Row>();
        internal int fixedCount = 1;
        int defaultSize = 17;

        internal RowCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public Row this[int index] { get { return list[index]; } }
        public int Count
        {
            get { return list.Count; }
            set { if (!grid.IsBound) SetCount(value); }
        }
        public int DefaultSize
        {
            get { return defaultSize; }
            set { defaultSize = value; grid.LayoutChanged(); }
        }

        internal void SetCount(int n)
        {
            n = Math.Max(n, 0);
            if (list.Count > n)
                list.RemoveRange(n, list.Count - n);
            while (list.Count < n)
                list.Add(new Row(grid) { index = list.Count });
            grid.LayoutChanged();
        }
    }

    public class ColumnCollection
    {
        /// <summary>
        /// The default column width is a fixed internal constant of 75 in this stub, while
        /// C1FlexGrid's Cols.DefaultSize is a public property that can be set.
        /// </summary>
        internal const int DefaultSize = 75;
        readonly C1FlexGrid grid;
        internal List<Column> list = new List<Column>();
        internal int fixedCount = 1;

        internal ColumnCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public Column this[int index] { get { return list[index]; } }
        public Column this[string name] { get { return list.Find(c => c.Name == name); } }
        public int Count { get { return list.Count; } }

        // Bound, the fixed columns are unbound ones in front of the data columns, so changing the
        // number adds or removes them; unbound, it only says how many leading columns are fixed.
        public int Fixed
        {
            get { return fixedCount; }
            set
            {
                value = Math.Max(value, 0);
                if (grid.IsBound)
                {
                    for (; fixedCount > value && list.Count > 0; fixedCount--)
                        list.RemoveAt(0);
                    for (; fixedCount < value; fixedCount++)
                        list.Insert(0, new Column(grid));
                }
                else
                {
                    SetCount(Math.Max(list.Count, value));
                    fixedCount = value;
                }
                grid.LayoutChanged();
            }
        }

        public void Add(int count)
        {
            SetCount(list.Count + count);
        }

        public void RemoveRange(int index, int count)
        {
            fixedCount -= Math.Max(0, Math.Min(fixedCount, index + count) - index);
            list.RemoveRange(index, count);
            grid.LayoutChanged();
        }

        public void Move(int from, int to)
        {
            Column c = list[from];
            list.RemoveAt(from);
            list.Insert(to, c);
            grid.LayoutChanged();
        }

        internal void SetCount(int n)
        {
            if (list.Count > n)
                list.RemoveRange(n, list.Count - n);
            while (list.Count < n)
                list.Add(new Column(grid));
            fixedCount = Math.Min(fixedCount, n);
            grid.LayoutChanged();
        }
    }

    public struct CellRange
    {
        /// <summary>
        /// The corner fields are internal here, so outside code cannot read or set a range's rows
        /// and columns, while C1FlexGrid's CellRange exposes r1, c1, r2 and c2 publicly.
        /// </summary>
        internal int r1, c1, r2, c2;
    }

    public class HitTestInfo
    {
        /// <summary>
        /// Only the row and column of a hit are kept; C1FlexGrid's HitTestInfo also reports the
        /// kind of area hit through its Type property.
        /// </summary>
        internal HitTestInfo(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public class RowColEventArgs : EventArgs
    {
        internal RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void SortColEventHandler(object sender, SortColEventArgs e);
    public class SortColEventArgs : EventArgs
    {
        internal SortColEventArgs(int col, SortFlags order)
        {
            Col = col;
            Order = order;
        }

        public int Col { get; private set; }
        public SortFlags Order { get; private set; }
    }

    public delegate void DragRowColEventHandler(object sender, DragRowColEventArgs e);
    public class DragRowColEventArgs : EventArgs
    {
    }

    public delegate void KeyPressEditEventHandler(object sender, KeyPressEditEventArgs e);
    public class KeyPressEditEventArgs : EventArgs
    {
        internal KeyPressEditEventArgs(int col, char keyChar)
        {
            Col = col;
            KeyChar = keyChar;
        }

        public int Col { get; private set; }
        public char KeyChar { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
    public class ValidateEditEventArgs : EventArgs
    {
        internal ValidateEditEventArgs(int col)
        {
            Col = col;
        }

        public int Col { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
    public class OwnerDrawCellEventArgs : EventArgs
    {
        readonly C1FlexGrid grid;
        internal readonly object value;

        internal OwnerDrawCellEventArgs(C1FlexGrid grid, Graphics g, int row, int col, Rectangle bounds, string text, CellStyle style, object value)
        {
            this.grid = grid;
            this.value = value;
            Graphics = g;
            Row = row;
            Col = col;
            Bounds = bounds;
            Text = text;
            Style = style;
        }

        public Graphics Graphics { get; private set; }
        public int Row { get; private set; }
        public int Col { get; private set; }
        public Rectangle Bounds { get; private set; }
        public string Text { get; set; }
        /// <summary>
        /// Style can only be read here, while C1FlexGrid lets an OwnerDrawCell handler assign a
        /// different style to the cell through e.Style.
        /// </summary>
        public CellStyle Style { get; private set; }
        public bool Handled { get; set; }

        // Draws the given parts the grid's way; the cell then counts as drawn by the handler.
        public void DrawCell(DrawCellFlags flags)
        {
            grid.PaintCell(this, flags);
            Handled = true;
        }
    }
}
