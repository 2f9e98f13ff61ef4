// Stand-in for ComponentOne C1.C1Preview render objects (RenderText, RenderArea, RenderImage, RenderTable),
// their Style, LineDef and the alignment and table-header enums, written from the program's calls.
// They only hold what the reports set; PdfExporter lays them out and draws them.
using System.Collections.Generic;
using System.Drawing;

namespace C1.C1Preview
{
	/// <summary>
	/// Records the text, images, sizes and style settings that reports give their render objects. A
	/// table cell's Style has the table's CellStyle as its Parent, and CellStyle has the table's
	/// own Style, so a font, alignment or colour left unset on a cell is taken from the table.
	/// Reading a cell or column by index first adds empty rows, columns and cells up to it.
	/// RowGroups returns the group already stored for a given start and count, or adds one.
	/// </summary>
	public enum AlignHorzEnum { Left, Center, Right }

	public enum TableHeaderEnum { All = 1 }

	public class LineDef
	{
		public static LineDef Default { get { return new LineDef(new Unit(0.5, UnitTypeEnum.Point), Color.Black); } }

		internal readonly Unit Width;
		internal readonly Color Color;

		public LineDef(Unit width, Color color)
		{
			Width = width;
			Color = color;
		}
	}

	public class BorderDef
	{
		public LineDef All { get; set; }
	}

	public class PaddingDef
	{
		public Unit Left { get; set; }
		public Unit Right { get; set; }
	}

	/// <summary>Unset values are taken from Parent (a cell's table), then from the defaults.</summary>
	public class Style
	{
		static readonly Font s_DefaultFont = new Font("Microsoft Sans Serif", 10);
		internal Style Parent;
		Font m_Font;
		bool? m_FontBold;
		AlignHorzEnum? m_Align;
		Color m_TextColor = Color.Empty;

		public Font Font
		{
			get
			{
				Font f = m_Font ?? (Parent != null ? Parent.Font : s_DefaultFont);
				if (m_FontBold.HasValue && f.Bold != m_FontBold.Value)
					f = new Font(f, m_FontBold.Value ? f.Style | FontStyle.Bold : f.Style & ~FontStyle.Bold);
				return f;
			}
			set { m_Font = value; }
		}
		public bool FontBold { set { m_FontBold = value; } }
		public AlignHorzEnum TextAlignHorz
		{
			get { return m_Align ?? (Parent != null ? Parent.TextAlignHorz : AlignHorzEnum.Left); }
			set { m_Align = value; }
		}
		public Color TextColor
		{
			get { return !m_TextColor.IsEmpty ? m_TextColor : Parent != null ? Parent.TextColor : Color.Black; }
			set { m_TextColor = value; }
		}
		public Color BackColor { get; set; } = Color.Empty;
		public PaddingDef Padding { get; } = new PaddingDef();
		public BorderDef Borders { get; } = new BorderDef();
		public BorderDef GridLines { get; } = new BorderDef();
	}

	public abstract class RenderObject
	{
		public string Name { get; set; }
		public Unit X { get; set; }
		public Unit Y { get; set; }
		public Unit Width { get; set; }
		public Unit Height { get; set; }
		public Style Style { get; } = new Style();
	}

	public class RenderArea : RenderObject
	{
		public List<RenderObject> Children { get; } = new List<RenderObject>();
	}

	public class RenderText : RenderObject
	{
		public string Text { get; set; }

		public RenderText(string text)
		{
			Text = text;
		}

		public RenderText(string text, Font font) : this(text)
		{
			Style.Font = font;
		}

		public RenderText(string text, Font font, AlignHorzEnum align) : this(text, font)
		{
			Style.TextAlignHorz = align;
		}

		public RenderText(string text, AlignHorzEnum align) : this(text)
		{
			Style.TextAlignHorz = align;
		}
	}

	public class RenderImage : RenderObject
	{
		public Image Image { get; set; }

		public RenderImage()
		{
		}

		public RenderImage(Image image)
		{
			Image = image;
		}
	}

	public class TableCell
	{
		public string Text { get; set; } = "";
		public Style Style { get; } = new Style();
	}

	public class TableCol
	{
		public Unit Width { get; set; }
	}

	/// <summary>Rows from Start on, Count of them; Header = All repeats them atop every page the table reaches.</summary>
	public class TableRowGroup
	{
		internal int Start, Count;
		public TableHeaderEnum Header { get; set; }
		public Style Style { get; } = new Style();
	}

	/// <summary>A table grows to hold any cell, column or row it is asked for.</summary>
	public class RenderTable : RenderObject
	{
		internal readonly List<List<TableCell>> m_Rows = new List<List<TableCell>>();
		internal readonly List<TableCol> m_Cols = new List<TableCol>();
		internal readonly List<TableRowGroup> m_Groups = new List<TableRowGroup>();

		public RenderTable()
		{
			CellStyle.Parent = Style;
			Cells = new TableCells(this);
			Cols = new TableCols(this);
			Rows = new TableRows(this);
			RowGroups = new TableRowGroups(this);
		}

		public RenderTable(int rows, int cols) : this()
		{
			Cell(rows - 1, cols - 1);
		}

		public Style CellStyle { get; } = new Style();
		public TableCells Cells { get; }
		public TableCols Cols { get; }
		public TableRows Rows { get; }
		public TableRowGroups RowGroups { get; }

		internal TableCell Cell(int row, int col)
		{
			while (m_Rows.Count <= row)
				m_Rows.Add(new List<TableCell>());
			Col(col);
			List<TableCell> r = m_Rows[row];
			while (r.Count <= col)
				r.Add(new TableCell { Style = { Parent = CellStyle } });
			return r[col];
		}

		internal TableCol Col(int col)
		{
			while (m_Cols.Count <= col)
				m_Cols.Add(new TableCol());
			return m_Cols[col];
		}

		public class TableCells
		{
			readonly RenderTable m_Table;
			internal TableCells(RenderTable table) { m_Table = table; }
			public TableCell this[int row, int col] { get { return m_Table.Cell(row, col); } }
		}

		public class TableCols
		{
			readonly RenderTable m_Table;
			internal TableCols(RenderTable table) { m_Table = table; }
			public TableCol this[int col] { get { return m_Table.Col(col); } }
		}

		public class TableRows
		{
			readonly RenderTable m_Table;
			internal TableRows(RenderTable table) { m_Table = table; }
			/// <summary>Inserts an empty row; the rows from index on move down one.</summary>
			public void Insert(int index)
			{
				m_Table.m_Rows.Insert(index, new List<TableCell>());
			}
		}

		public class TableRowGroups
		{
			readonly RenderTable m_Table;
			internal TableRowGroups(RenderTable table) { m_Table = table; }
			public TableRowGroup this[int start, int count]
			{
				get
				{
					TableRowGroup g = m_Table.m_Groups.Find(x => x.Start == start && x.Count == count);
					if (g == null)
						m_Table.m_Groups.Add(g = new TableRowGroup { Start = start, Count = count });
					return g;
				}
			}
		}
	}
}
