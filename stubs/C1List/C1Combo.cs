// Stands in for ComponentOne's C1List (C1.Win.C1List), which cannot be had here: C1Combo as a WinForms
// ComboBox bound to a DataTable/DataView whose drop-down shows the visible columns side by side, with
// the column, split and event types the program uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1List
{
    public enum AlignHorzEnum { Near, Center }
    public enum LineStyleEnum { None }

    public delegate void FormatTextEventHandler(object sender, FormatTextEventArgs e);
    public class FormatTextEventArgs : EventArgs
    {
        internal FormatTextEventArgs(int row, object value)
        {
            Row = row;
            Value = value;
        }

        public int Row { get; private set; }
        public object Value { get; set; }
    }

    public delegate void UnboundColumnFetchEventHandler(object sender, UnboundColumnFetchEventArgs e);
    public class UnboundColumnFetchEventArgs : EventArgs
    {
        internal UnboundColumnFetchEventArgs(int row)
        {
            Row = row;
        }

        public int Row { get; private set; }
        public object Value { get; set; }
    }

    public class Style
    {
        public AlignHorzEnum HorizontalAlignment { get; set; }
    }

    public class RowDividerLine
    {
        public LineStyleEnum Style { get; set; }
    }

    /// <summary>
    /// A list column: bound to the table column of the same name, or unbound (made by the program)
    /// with its values from UnboundColumnFetch. Value and Text are those of the selected row.
    /// </summary>
    public class C1DataColumn
    {
        internal C1Combo combo;
        internal string field;
        internal readonly C1DisplayColumn display;

        public C1DataColumn()
        {
            display = new C1DisplayColumn(this);
        }

        public string Caption { get; set; }
        // "FormatText Event" has the text made by the FormatText event; other strings are .NET
        // format strings, "Fixed" being two decimals.
        public string NumberFormat { get; set; }
        public object Value { get { return combo == null ? null : combo.CellValue(combo.SelectedIndex, this); } }
        public string Text { get { return combo == null ? "" : combo.CellText(combo.SelectedIndex, this); } }
    }

    public class C1DisplayColumn
    {
        internal C1DisplayColumn(C1DataColumn column)
        {
            DataColumn = column;
            Visible = true;
            Width = 60;
            HeadingStyle = new Style();
            Style = new Style();
        }

        public C1DataColumn DataColumn { get; private set; }
        public bool Visible { get; set; }
        public int Width { get; set; }
        public Style HeadingStyle { get; private set; }
        public Style Style { get; private set; }
    }

    public class C1DataColumnCollection
    {
        readonly C1Combo combo;
        internal readonly List<C1DataColumn> list = new List<C1DataColumn>();

        internal C1DataColumnCollection(C1Combo combo)
        {
            this.combo = combo;
        }

        public C1DataColumn this[int index] { get { return list[index]; } }
        public int Count { get { return list.Count; } }

        public void Insert(int index, C1DataColumn column)
        {
            column.combo = combo;
            list.Insert(index, column);
        }
    }

    public class C1DisplayColumnCollection
    {
        readonly C1DataColumnCollection columns;

        internal C1DisplayColumnCollection(C1DataColumnCollection columns)
        {
            this.columns = columns;
        }

        public C1DisplayColumn this[int index] { get { return columns[index].display; } }
    }

    // The list has a single split showing all columns.
    public class Split
    {
        internal Split(C1DataColumnCollection columns)
        {
            DisplayColumns = new C1DisplayColumnCollection(columns);
        }

        public C1DisplayColumnCollection DisplayColumns { get; private set; }
    }

    public class SplitCollection
    {
        readonly Split split;

        internal SplitCollection(C1DataColumnCollection columns)
        {
            split = new Split(columns);
        }

        public Split this[int index] { get { return split; } }
    }

    public class C1Combo : ComboBox, ISupportInitialize
    {
        bool holdFields;

        public event FormatTextEventHandler FormatText;
        public event UnboundColumnFetchEventHandler UnboundColumnFetch;

        public C1Combo()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            Columns = new C1DataColumnCollection(this);
            Splits = new SplitCollection(Columns);
            Images = new List<Image>();
            RowDivider = new RowDividerLine();
        }

        public C1DataColumnCollection Columns { get; private set; }
        public SplitCollection Splits { get; private set; }
        public int ListCount { get { return Items.Count; } }
        // With LimitToList only text naming a list item is taken.
        public bool LimitToList { get; set; }

        // Accepted from the designer; they do not change how the list works here.
        public char AddItemSeparator { get; set; }
        public bool AutoCompletion { get; set; }
        public string Caption { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public Color DeadAreaBackColor { get; set; }
        public List<Image> Images { get; private set; }
        public long MatchEntryTimeout { get; set; }
        public string PropBag { get; set; }
        public RowDividerLine RowDivider { get; private set; }
        public Color RowSubDividerColor { get; set; }

        public Color EditorBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }
        public Font EditorFont
        {
            get { return Font; }
            set { Font = value; }
        }
        public Color EditorForeColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
        public Cursor MouseCursor
        {
            get { return Cursor; }
            set { Cursor = value; }
        }

        // Setting the text selects the item showing it, raising SelectedValueChanged even when it
        // was already selected (the views set the text after swapping the list unseen); "" clears
        // the selection.
        public override string Text
        {
            get { return base.Text; }
            set
            {
                int i = string.IsNullOrEmpty(value) ? -1 : FindStringExact(value);
                if (i >= 0 || string.IsNullOrEmpty(value))
                {
                    if (SelectedIndex != i)
                        SelectedIndex = i;
                    else if (i >= 0)
                        OnSelectedValueChanged(EventArgs.Empty);
                    base.Text = value ?? "";
                }
                else if (!LimitToList)
                    base.Text = value;
            }
        }

        DataView View
        {
            get { return DataSource is DataTable ? ((DataTable)DataSource).DefaultView : DataSource as DataView; }
        }

        // Between BeginInit and EndInit the list is bound and formatted: a selection change waits
        // for EndInit, so the handler sees the finished columns and ValueMember.
        bool initializing, changedInInit;

        public void BeginInit()
        {
            initializing = true;
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
            initializing = false;
            if (changedInInit)
            {
                changedInInit = false;
                OnSelectedValueChanged(EventArgs.Empty);
            }
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (initializing)
                changedInInit = true;
            else
                base.OnSelectedValueChanged(e);
        }

        // Keeps the present columns when the list is bound again.
        public void HoldFields()
        {
            holdFields = true;
        }

        public void Rebind()
        {
            RefreshItems();
            Invalidate();
        }

        public string GetItemText(int row, int col)
        {
            return CellText(row, Columns[col]);
        }

        // The columns are made from the source's table, unless HoldFields was called.
        protected override void OnDataSourceChanged(EventArgs e)
        {
            DataView v = View;
            if (!holdFields && v != null)
            {
                Columns.list.Clear();
                foreach (DataColumn dc in v.Table.Columns)
                {
                    C1DataColumn c = new C1DataColumn();
                    c.field = c.Caption = dc.ColumnName;
                    Columns.Insert(Columns.Count, c);
                }
            }
            base.OnDataSourceChanged(e);
        }

        internal object CellValue(int row, C1DataColumn col)
        {
            DataView v = View;
            if (v == null || row < 0 || row >= v.Count)
                return null;
            if (col.field != null)
                return v.Table.Columns.Contains(col.field) ? v[row][col.field] : null;
            UnboundColumnFetchEventArgs e = new UnboundColumnFetchEventArgs(row);
            if (UnboundColumnFetch != null)
                UnboundColumnFetch(this, e);
            return e.Value;
        }

        internal string CellText(int row, C1DataColumn col)
        {
            object v = CellValue(row, col);
            if (v == null || v == DBNull.Value)
                return "";
            string f = col.NumberFormat;
            if (f == "FormatText Event")
            {
                FormatTextEventArgs e = new FormatTextEventArgs(row, v);
                if (FormatText != null)
                    FormatText(this, e);
                return Convert.ToString(e.Value);
            }
            if (!string.IsNullOrEmpty(f) && v is IFormattable)
                return ((IFormattable)v).ToString(f == "Fixed" ? "F2" : f, null);
            return v.ToString();
        }

        // Each drop-down row shows the visible columns at their widths.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                int x = e.Bounds.X + 1;
                using (Brush b = new SolidBrush(e.ForeColor))
                {
                    if (Columns.Count == 0)
                        e.Graphics.DrawString(GetItemText(Items[e.Index]), e.Font, b, e.Bounds, sf);
                    foreach (C1DataColumn c in Columns.list)
                    {
                        if (!c.display.Visible || c.display.Width <= 0)
                            continue;
                        sf.Alignment = c.display.Style.HorizontalAlignment == AlignHorzEnum.Center ? StringAlignment.Center : StringAlignment.Near;
                        e.Graphics.DrawString(CellText(e.Index, c), e.Font, b, new Rectangle(x, e.Bounds.Y, c.display.Width, e.Bounds.Height), sf);
                        x += c.display.Width + 2;
                    }
                }
            }
            e.DrawFocusRectangle();
        }

        // Typed text naming an item selects it; other text is put back with LimitToList.
        protected override void OnValidating(CancelEventArgs e)
        {
            int i = FindStringExact(base.Text);
            if (i >= 0 && i != SelectedIndex)
                SelectedIndex = i;
            else if (i < 0 && LimitToList)
                base.Text = SelectedIndex >= 0 ? GetItemText(SelectedItem) : "";
            base.OnValidating(e);
        }
    }
}
