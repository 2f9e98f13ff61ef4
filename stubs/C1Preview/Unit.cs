// Stand-in for ComponentOne C1.C1Preview.Unit and UnitTypeEnum (C1PrintDocument lengths), written from
// the program's calls. A Unit is a length, a percentage of its container, or an expression such as
// "(page.width - self.width) / 2" or "prev.bottom + 1mm" that PdfExporter resolves when it lays out pages.
using System.Globalization;
using System.Text.RegularExpressions;

namespace C1.C1Preview
{
	// FieldNotes passes (UnitTypeEnum)2, 3 and 6 where its sibling reports pass Inch, Point and Pixel.
	public enum UnitTypeEnum
	{
		Twip, Document, Inch, Point, Mm, Display, Pixel, Character, Ex, GridCell, Percent,
		Twips = Twip, Millimeter = Mm, Char = Character
	}

	public struct Unit
	{
		static readonly Regex s_Length = new Regex(@"^\s*([-+]?[0-9]*\.?[0-9]+)\s*(in|mm)?\s*$");

		readonly double m_Value;
		readonly UnitTypeEnum m_Type;
		readonly bool m_Set;
		readonly string m_Expr;		// an expression kept for layout; null for a plain length

		public Unit(double value, UnitTypeEnum type)
		{
			m_Value = value;
			m_Type = type;
			m_Set = true;
			m_Expr = null;
		}

		/// <summary>"2in", "1mm", a bare number of points, or an expression.</summary>
		public Unit(string str)
		{
			Match m = s_Length.Match(str);
			m_Value = m.Success ? double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
			string unit = m.Groups[2].Value;
			m_Type = unit == "in" ? UnitTypeEnum.Inch : unit == "mm" ? UnitTypeEnum.Mm : UnitTypeEnum.Point;
			m_Set = true;
			m_Expr = m.Success ? null : str;
		}

		public static implicit operator Unit(string str)
		{
			return new Unit(str);
		}

		internal bool IsAuto { get { return !m_Set; } }
		internal string Expression { get { return m_Expr; } }
		internal bool IsPercent { get { return m_Set && m_Expr == null && m_Type == UnitTypeEnum.Percent; } }
		internal double Value { get { return m_Value; } }

		/// <summary>
		/// The length in the given unit; dpi sizes pixels (Display counts as pixels too). A percentage
		/// or an expression has no size of its own outside a layout and gives 0.
		/// </summary>
		public double ConvertUnit(UnitTypeEnum type, double dpi)
		{
			if (!m_Set || m_Expr != null || m_Type == UnitTypeEnum.Percent)
				return 0;
			return ToPoints(m_Value, m_Type, dpi, 10) / ToPoints(1, type, dpi, 10);
		}

		internal double ToPoints(double fontSize)
		{
			return ToPoints(m_Value, m_Type, 96, fontSize);
		}

		/// <summary>Points for a length; fontSize (points) sizes the character units.</summary>
		internal static double ToPoints(double v, UnitTypeEnum type, double dpi, double fontSize)
		{
			switch (type)
			{
				case UnitTypeEnum.Twip: return v / 20;
				case UnitTypeEnum.Document: return v * 72 / 300;
				case UnitTypeEnum.Inch: return v * 72;
				case UnitTypeEnum.Mm: return v * 72 / 25.4;
				case UnitTypeEnum.Display:
				case UnitTypeEnum.Pixel: return v * 72 / dpi;
				case UnitTypeEnum.Character:
				case UnitTypeEnum.Ex:
				case UnitTypeEnum.GridCell: return v * fontSize / 2;
				default: return v;
			}
		}
	}
}
