// Stand-in for ComponentOne C1.C1Preview.Export.PdfExporter, written from the program's calls. Export lays
// out the C1PrintDocument's blocks on its pages (page header and footer on each, blocks one below the other,
// a block that does not fit moved to the next page, long tables split with their header rows repeated) and
// writes the PDF with PDFsharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace C1.C1Preview.Export
{
	public class DocumentInfo
	{
		public string Author { get; set; }
	}

	public class PdfExporter
	{
		public C1PrintDocument Document { get; set; }
		public DocumentInfo DocumentInfo { get; } = new DocumentInfo();
		/// <summary>Whether to ask for export options first; this stand-in has none to ask.</summary>
		public bool ShowOptions { get; set; }
		/// <summary>Whether to open the file once written; the program always passes false (PrintPreview opens it).</summary>
		public bool Preview { get; set; }

		/// <summary>Under Windows PDFsharp finds the system fonts; elsewhere FontSetup gives them.</summary>
		static PdfExporter()
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				GlobalFontSettings.UseWindowsFontsUnderWindows = true;
			else
				GlobalFontSettings.FontResolver = new FontSetup();
		}

		public void Export(string fileName)
		{
			PdfDocument pdf = new PdfDocument();
			pdf.Info.Author = DocumentInfo.Author;
			new PageWriter(Document, pdf).Write();
			pdf.Save(fileName);
		}
	}

	/// <summary>Every font family is drawn in DejaVu Sans Condensed.</summary>
	class FontSetup : IFontResolver
	{
		const string Dir = "/usr/share/fonts/truetype/dejavu/";

		public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
		{
			return new FontResolverInfo("DejaVuSansCondensed" + (bold ? "-Bold" : "") + (italic ? (bold ? "Oblique" : "-Oblique") : ""));
		}

		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes(Dir + faceName + ".ttf");
		}
	}

	/// <summary>Places the blocks of one document on PDF pages; all lengths are in points.</summary>
	class PageWriter
	{
		readonly C1PrintDocument m_Doc;
		readonly PdfDocument m_Pdf;
		readonly Layout m_Layout;
		readonly double m_PageW, m_PageH, m_Left, m_Top, m_BodyW, m_BodyTop, m_BodyBottom;
		XGraphics m_Gfx;
		double m_Cursor;

		internal PageWriter(C1PrintDocument doc, PdfDocument pdf)
		{
			m_Doc = doc;
			m_Pdf = pdf;
			PageSettings ps = doc.PageLayout.PageSettings;
			m_PageW = ps.Width.ConvertUnit(UnitTypeEnum.Point, 96);
			m_PageH = ps.Height.ConvertUnit(UnitTypeEnum.Point, 96);
			m_Left = ps.LeftMargin.ConvertUnit(UnitTypeEnum.Point, 96);
			m_Top = ps.TopMargin.ConvertUnit(UnitTypeEnum.Point, 96);
			m_BodyW = m_PageW - m_Left - ps.RightMargin.ConvertUnit(UnitTypeEnum.Point, 96);
			double bodyH = m_PageH - m_Top - ps.BottomMargin.ConvertUnit(UnitTypeEnum.Point, 96);
			m_Layout = new Layout(XGraphics.CreateMeasureContext(new XSize(m_PageW, m_PageH), XGraphicsUnit.Point, XPageDirection.Downwards), m_BodyW, bodyH);
			m_BodyTop = m_Top + TopBlockHeight(doc.PageLayout.PageHeader, bodyH);
			m_BodyBottom = m_Top + bodyH - TopBlockHeight(doc.PageLayout.PageFooter, bodyH);
		}

		double TopBlockHeight(RenderObject ro, double avail)
		{
			if (ro == null)
				return 0;
			m_Layout.Enter(new List<RenderObject> { ro }, m_BodyW, avail);
			return m_Layout.Height(ro);
		}

		internal void Write()
		{
			List<RenderObject> blocks = m_Doc.m_Blocks;
			m_Layout.Enter(blocks, m_BodyW, m_BodyBottom - m_BodyTop);
			NewPage();
			for (int i = 0; i < blocks.Count; i++)
			{
				// A percentage height is of the room left on the page once the blocks after it are placed.
				if (blocks[i].Height.IsPercent)
				{
					double rest = 0;
					for (int j = i + 1; j < blocks.Count; j++)
						rest += m_Layout.Height(blocks[j]);
					m_Layout.SetRoom(blocks[i], Math.Max(0, m_BodyBottom - m_Cursor - rest));
				}
				Place(blocks[i], m_Left);
			}
			m_Gfx.Dispose();
		}

		void NewPage()
		{
			if (m_Gfx != null)
				m_Gfx.Dispose();
			PdfPage page = m_Pdf.AddPage();
			page.Width = XUnit.FromPoint(m_PageW);
			page.Height = XUnit.FromPoint(m_PageH);
			m_Gfx = XGraphics.FromPdfPage(page);
			if (m_Doc.PageLayout.PageHeader != null)
				m_Layout.Draw(m_Gfx, m_Doc.PageLayout.PageHeader, m_Left + m_Layout.Left(m_Doc.PageLayout.PageHeader), m_Top);
			if (m_Doc.PageLayout.PageFooter != null)
				m_Layout.Draw(m_Gfx, m_Doc.PageLayout.PageFooter, m_Left + m_Layout.Left(m_Doc.PageLayout.PageFooter), m_BodyBottom);
			m_Cursor = m_BodyTop;
		}

		/// <summary>
		/// Puts a block at the cursor. One too tall for the room left goes to the next page; a table, or an
		/// area whose children simply follow one another, is split instead.
		/// </summary>
		void Place(RenderObject ro, double x0)
		{
			double h = m_Layout.Height(ro);
			double x = x0 + m_Layout.Left(ro);
			if (m_Cursor + h > m_BodyBottom + 0.01)
			{
				RenderArea area = ro as RenderArea;
				if (ro is RenderTable)
				{
					PlaceTable((RenderTable)ro, x);
					return;
				}
				if (area != null && area.Height.IsAuto && area.Children.TrueForAll(c => c.Y.IsAuto))
				{
					m_Layout.EnterChildren(area);
					foreach (RenderObject child in area.Children)
						Place(child, x);
					return;
				}
				if (m_Cursor > m_BodyTop)
					NewPage();
			}
			m_Layout.Draw(m_Gfx, ro, x, m_Cursor);
			m_Cursor += h;
		}

		void PlaceTable(RenderTable t, double x)
		{
			double[] hs = m_Layout.RowHeights(t);
			List<int> header = new List<int>();
			foreach (TableRowGroup g in t.m_Groups)
				if (g.Header == TableHeaderEnum.All)
					for (int r = g.Start; r < g.Start + g.Count && r < hs.Length; r++)
						header.Add(r);
			double top = m_Cursor;
			bool fresh = m_Cursor <= m_BodyTop;	// nothing of the table on this page yet, below a page top
			for (int r = 0; r < hs.Length; r++)
			{
				if (!fresh && m_Cursor + hs[r] > m_BodyBottom + 0.01)
				{
					m_Layout.DrawTableBorder(m_Gfx, t, x, top, m_Cursor - top);
					NewPage();
					top = m_Cursor;
					if (!header.Contains(r))
						foreach (int hr in header)
						{
							m_Layout.DrawRow(m_Gfx, t, hr, x, m_Cursor);
							m_Cursor += hs[hr];
						}
				}
				m_Layout.DrawRow(m_Gfx, t, r, x, m_Cursor);
				m_Cursor += hs[r];
				fresh = false;
			}
			m_Layout.DrawTableBorder(m_Gfx, t, x, top, m_Cursor - top);
		}
	}

	/// <summary>
	/// Sizes and positions render objects. X, Y, Width and Height are worked out when first asked for, so
	/// an expression may name the page, the object itself, its previous or next sibling or a sibling by
	/// Name. Unset, X is 0, Y follows the previous sibling, a width fills the container and a height fits
	/// the content.
	/// </summary>
	class Layout
	{
		class Geo
		{
			internal List<RenderObject> Siblings;
			internal int Index;
			internal double RoomW, RoomH;
			internal double?[] Val = new double?[4];
			internal bool[] Busy = new bool[4];
		}
		const int LEFT = 0, TOP = 1, WIDTH = 2, HEIGHT = 3;

		readonly XGraphics m_Measure;
		readonly double m_PageW, m_PageH;
		readonly Dictionary<RenderObject, Geo> m_Geo = new Dictionary<RenderObject, Geo>();
		readonly Dictionary<RenderTable, double[]> m_ColWidths = new Dictionary<RenderTable, double[]>();
		readonly Dictionary<RenderTable, double[]> m_RowHeights = new Dictionary<RenderTable, double[]>();
		readonly Dictionary<Font, XFont> m_Fonts = new Dictionary<Font, XFont>();
		readonly Dictionary<Image, XImage> m_Images = new Dictionary<Image, XImage>();

		internal Layout(XGraphics measure, double pageW, double pageH)
		{
			m_Measure = measure;
			m_PageW = pageW;
			m_PageH = pageH;
		}

		internal void Enter(List<RenderObject> list, double roomW, double roomH)
		{
			for (int i = 0; i < list.Count; i++)
				m_Geo[list[i]] = new Geo { Siblings = list, Index = i, RoomW = roomW, RoomH = roomH };
		}

		internal void EnterChildren(RenderArea area)
		{
			if (area.Children.Count > 0 && !m_Geo.ContainsKey(area.Children[0]))
				Enter(area.Children, Width(area), area.Height.IsAuto ? m_PageH : Height(area));
		}

		internal void SetRoom(RenderObject ro, double roomH)
		{
			Geo g = m_Geo[ro];
			g.RoomH = roomH;
			g.Val[HEIGHT] = null;
		}

		internal double Left(RenderObject ro) { return Get(ro, LEFT); }
		internal double Top(RenderObject ro) { return Get(ro, TOP); }
		internal double Width(RenderObject ro) { return Get(ro, WIDTH); }
		internal double Height(RenderObject ro) { return Get(ro, HEIGHT); }

		double Get(RenderObject ro, int what)
		{
			Geo g = m_Geo[ro];
			if (g.Val[what].HasValue)
				return g.Val[what].Value;
			if (g.Busy[what])
				return 0;		// an expression that leads back to itself
			g.Busy[what] = true;
			double v = Compute(ro, g, what);
			g.Busy[what] = false;
			g.Val[what] = v;
			return v;
		}

		double Compute(RenderObject ro, Geo g, int what)
		{
			Unit u = what == LEFT ? ro.X : what == TOP ? ro.Y : what == WIDTH ? ro.Width : ro.Height;
			if (!u.IsAuto)
				return Eval(u, ro, what == LEFT || what == WIDTH ? g.RoomW : g.RoomH);
			RenderImage ri = ro as RenderImage;
			switch (what)
			{
				case LEFT:
					return 0;
				case TOP:
					return g.Index > 0 ? Top(g.Siblings[g.Index - 1]) + Height(g.Siblings[g.Index - 1]) : 0;
				case WIDTH:
					if (ri != null && ri.Image != null)
						return ri.Height.IsAuto ? ri.Image.Width * 72.0 / ri.Image.HorizontalResolution
							: Height(ro) * ri.Image.Width / ri.Image.Height;
					return g.RoomW;
			}
			if (ri != null)
				return ri.Image == null ? 0 : Width(ro) * ri.Image.Height / ri.Image.Width;
			if (ro is RenderText)
				return TextLines(((RenderText)ro).Text, ro.Style, Width(ro)).Count * Font(ro.Style.Font).GetHeight();
			if (ro is RenderTable)
			{
				double sum = 0;
				foreach (double h in RowHeights((RenderTable)ro))
					sum += h;
				return sum;
			}
			RenderArea area = (RenderArea)ro;
			EnterChildren(area);
			double bottom = 0;
			foreach (RenderObject child in area.Children)
				bottom = Math.Max(bottom, Top(child) + Height(child));
			return bottom;
		}

		/// <summary>A length in points; base is what a percentage is of.</summary>
		double Eval(Unit u, RenderObject ro, double baseLen)
		{
			if (u.Expression != null)
				return new Expr(this, ro, u.Expression).Parse();
			if (u.IsPercent)
				return baseLen * u.Value / 100;
			return u.ToPoints(ro.Style.Font.SizeInPoints);
		}

		RenderObject Find(RenderObject ro, string name)
		{
			Geo g = m_Geo[ro];
			int i = name == "prev" ? g.Index - 1 : name == "next" ? g.Index + 1 : -1;
			if (name == "self")
				return ro;
			if (i >= 0 && i < g.Siblings.Count)
				return g.Siblings[i];
			return g.Siblings.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		double Property(RenderObject ro, string name, string prop)
		{
			if (name == "page")
				return prop == "width" ? m_PageW : 0;
			RenderObject o = Find(ro, name);
			if (o == null)
				return 0;
			switch (prop)
			{
				case "left": return Left(o);
				case "top": return Top(o);
				case "right": return Left(o) + Width(o);
				case "bottom": return Top(o) + Height(o);
				case "width": return Width(o);
			}
			throw new FormatException("Unknown property in a Unit: " + name + "." + prop);
		}

		/// <summary>Sums and quotients of lengths ("0.1in", "1mm"), plain numbers and object.property.</summary>
		class Expr
		{
			readonly Layout m_Layout;
			readonly RenderObject m_Obj;
			readonly string m_S;
			int m_Pos;

			internal Expr(Layout layout, RenderObject ro, string s)
			{
				m_Layout = layout;
				m_Obj = ro;
				m_S = s;
			}

			internal double Parse()
			{
				double v = Sum();
				Skip();
				if (m_Pos < m_S.Length)
					throw new FormatException("Bad Unit expression: " + m_S);
				return v;
			}

			void Skip()
			{
				while (m_Pos < m_S.Length && m_S[m_Pos] == ' ')
					m_Pos++;
			}

			bool Take(char c)
			{
				Skip();
				if (m_Pos < m_S.Length && m_S[m_Pos] == c)
				{
					m_Pos++;
					return true;
				}
				return false;
			}

			double Sum()
			{
				double v = Product();
				while (true)
				{
					if (Take('+')) v += Product();
					else if (Take('-')) v -= Product();
					else return v;
				}
			}

			double Product()
			{
				double v = Factor();
				while (Take('/'))
					v /= Factor();
				return v;
			}

			double Factor()
			{
				if (Take('('))
				{
					double v = Sum();
					if (!Take(')'))
						throw new FormatException("Bad Unit expression: " + m_S);
					return v;
				}
				Skip();
				int start = m_Pos;
				if (m_Pos < m_S.Length && (char.IsDigit(m_S[m_Pos]) || m_S[m_Pos] == '.'))
				{
					while (m_Pos < m_S.Length && (char.IsDigit(m_S[m_Pos]) || m_S[m_Pos] == '.'))
						m_Pos++;
					while (m_Pos < m_S.Length && char.IsLetter(m_S[m_Pos]))
						m_Pos++;
					// A number with a unit is a length; a bare one ("/ 2") is a factor.
					string num = m_S.Substring(start, m_Pos - start);
					Unit u = new Unit(num);
					return char.IsLetter(num[num.Length - 1]) ? u.ToPoints(m_Obj.Style.Font.SizeInPoints) : u.Value;
				}
				while (m_Pos < m_S.Length && (char.IsLetterOrDigit(m_S[m_Pos]) || m_S[m_Pos] == '_' || m_S[m_Pos] == '.'))
					m_Pos++;
				string[] parts = m_S.Substring(start, m_Pos - start).Split('.');
				if (parts.Length != 2)
					throw new FormatException("Bad Unit expression: " + m_S);
				return m_Layout.Property(m_Obj, parts[0].ToLower() == "page" ? "page" : parts[0], parts[1].ToLower());
			}
		}

		XFont Font(Font f)
		{
			XFont xf;
			if (!m_Fonts.TryGetValue(f, out xf))
				m_Fonts[f] = xf = new XFont(f.Name, f.SizeInPoints,
					(f.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (f.Italic ? XFontStyleEx.Italic : XFontStyleEx.Regular));
			return xf;
		}

		/// <summary>Unset, a cell's padding is its table's CellStyle padding.</summary>
		double Pad(Style s, bool left)
		{
			Unit u = left ? s.Padding.Left : s.Padding.Right;
			if (u.IsAuto)
				return s.Parent == null ? 0 : Pad(s.Parent, left);
			return u.ToPoints(s.Font.SizeInPoints);
		}

		/// <summary>The text broken into lines at line breaks and, between words, where it is wider than the box.</summary>
		List<string> TextLines(string text, Style s, double boxW)
		{
			XFont f = Font(s.Font);
			double w = boxW - Pad(s, true) - Pad(s, false);
			List<string> lines = new List<string>();
			foreach (string para in (text ?? "").Replace("\r\n", "\n").Split('\n'))
			{
				string line = null;
				foreach (string word in para.Split(' '))
				{
					string longer = line == null ? word : line + " " + word;
					if (line != null && m_Measure.MeasureString(longer, f).Width > w)
					{
						lines.Add(line);
						line = word;
					}
					else
						line = longer;
				}
				lines.Add(line);
			}
			return lines;
		}

		/// <summary>Lines that would end below the box (one of a fixed Height) are left out.</summary>
		void DrawText(XGraphics gfx, string text, Style s, double x, double y, double w, double h)
		{
			double top = y;
			XFont f = Font(s.Font);
			XBrush brush = new XSolidBrush(XColor.FromArgb(s.TextColor.ToArgb()));
			double left = x + Pad(s, true), width = w - Pad(s, true) - Pad(s, false);
			XStringFormat format = s.TextAlignHorz == AlignHorzEnum.Center ? XStringFormats.TopCenter
				: s.TextAlignHorz == AlignHorzEnum.Right ? XStringFormats.TopRight : XStringFormats.TopLeft;
			foreach (string line in TextLines(text, s, w))
			{
				if (y > top && y + f.GetHeight() > top + h + 0.01)
					break;
				gfx.DrawString(line, f, brush, new XRect(left, y, width, f.GetHeight()), format);
				y += f.GetHeight();
			}
		}

		XPen Pen(LineDef ld)
		{
			return new XPen(XColor.FromArgb(ld.Color.ToArgb()), ld.Width.ToPoints(10));
		}

		void Fill(XGraphics gfx, Color c, double x, double y, double w, double h)
		{
			if (!c.IsEmpty)
				gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(c.ToArgb())), x, y, w, h);
		}

		XImage Picture(Image im)
		{
			XImage xi;
			if (!m_Images.TryGetValue(im, out xi))
			{
				MemoryStream ms = new MemoryStream();
				im.Save(ms, ImageFormat.Png);
				ms.Position = 0;
				m_Images[im] = xi = XImage.FromStream(ms);
			}
			return xi;
		}

		internal void Draw(XGraphics gfx, RenderObject ro, double x, double y)
		{
			double w = Width(ro), h = Height(ro);
			if (ro is RenderText)
				DrawText(gfx, ((RenderText)ro).Text, ro.Style, x, y, w, h);
			else if (ro is RenderImage)
			{
				if (((RenderImage)ro).Image != null)
					gfx.DrawImage(Picture(((RenderImage)ro).Image), x, y, w, h);
			}
			else if (ro is RenderTable)
			{
				RenderTable t = (RenderTable)ro;
				double[] hs = RowHeights(t);
				double rowY = y;
				for (int r = 0; r < hs.Length; rowY += hs[r], r++)
					DrawRow(gfx, t, r, x, rowY);
			}
			else
			{
				RenderArea area = (RenderArea)ro;
				EnterChildren(area);
				foreach (RenderObject child in area.Children)
					Draw(gfx, child, x + Left(child), y + Top(child));
			}
			if (ro.Style.Borders.All != null)
				gfx.DrawRectangle(Pen(ro.Style.Borders.All), x, y, w, h);
		}

		/// <summary>Columns given a Width keep it; the others share what is left of the table's width.</summary>
		double[] ColWidths(RenderTable t)
		{
			double[] ws;
			if (m_ColWidths.TryGetValue(t, out ws))
				return ws;
			double total = Width(t), rest = total;
			int free = 0;
			ws = new double[t.m_Cols.Count];
			for (int c = 0; c < ws.Length; c++)
			{
				if (t.m_Cols[c].Width.IsAuto)
					free++;
				else
					rest -= ws[c] = Eval(t.m_Cols[c].Width, t, total);
			}
			for (int c = 0; c < ws.Length; c++)
				if (t.m_Cols[c].Width.IsAuto)
					ws[c] = Math.Max(0, rest / free);
			return m_ColWidths[t] = ws;
		}

		/// <summary>Each row is as high as its tallest cell, and at least one line of the table's font.</summary>
		internal double[] RowHeights(RenderTable t)
		{
			double[] hs;
			if (m_RowHeights.TryGetValue(t, out hs))
				return hs;
			double[] ws = ColWidths(t);
			hs = new double[t.m_Rows.Count];
			for (int r = 0; r < hs.Length; r++)
			{
				hs[r] = Font(t.Style.Font).GetHeight();
				for (int c = 0; c < t.m_Rows[r].Count; c++)
				{
					TableCell cell = t.m_Rows[r][c];
					hs[r] = Math.Max(hs[r], TextLines(cell.Text, cell.Style, ws[c]).Count * Font(cell.Style.Font).GetHeight());
				}
			}
			return m_RowHeights[t] = hs;
		}

		internal void DrawRow(XGraphics gfx, RenderTable t, int r, double x, double y)
		{
			double[] ws = ColWidths(t);
			double h = RowHeights(t)[r];
			Color groupBack = Color.Empty;
			foreach (TableRowGroup g in t.m_Groups)
				if (r >= g.Start && r < g.Start + g.Count && !g.Style.BackColor.IsEmpty)
					groupBack = g.Style.BackColor;
			for (int c = 0; c < ws.Length; x += ws[c], c++)
			{
				TableCell cell = c < t.m_Rows[r].Count ? t.m_Rows[r][c] : null;
				Fill(gfx, cell != null && !cell.Style.BackColor.IsEmpty ? cell.Style.BackColor : groupBack, x, y, ws[c], h);
				if (cell != null)
					DrawText(gfx, cell.Text, cell.Style, x, y, ws[c], h);
				if (t.Style.GridLines.All != null)
					gfx.DrawRectangle(Pen(t.Style.GridLines.All), x, y, ws[c], h);
			}
		}

		internal void DrawTableBorder(XGraphics gfx, RenderTable t, double x, double y, double h)
		{
			if (t.Style.Borders.All != null)
				gfx.DrawRectangle(Pen(t.Style.Borders.All), x, y, Width(t), h);
		}
	}
}
