// Stand-in for ComponentOne C1.C1Preview.C1PrintDocument with its PageLayout and PageSettings, written
// from the program's calls. The document keeps the blocks rendered into it between StartDoc and EndDoc,
// with the page layout in force; C1.C1Preview.Export.PdfExporter turns it into pages.
using System.Collections.Generic;
using System.ComponentModel;

namespace C1.C1Preview
{
	/// <summary>A Letter page (8.5 x 11 in), turned on its side when Landscape.</summary>
	public class PageSettings
	{
		public bool Landscape { get; set; }
		public Unit LeftMargin { get; set; } = new Unit(1, UnitTypeEnum.Inch);
		public Unit RightMargin { get; set; } = new Unit(1, UnitTypeEnum.Inch);
		public Unit TopMargin { get; set; } = new Unit(1, UnitTypeEnum.Inch);
		public Unit BottomMargin { get; set; } = new Unit(1, UnitTypeEnum.Inch);
		public Unit Width { get { return new Unit(Landscape ? 11 : 8.5, UnitTypeEnum.Inch); } }
		public Unit Height { get { return new Unit(Landscape ? 8.5 : 11, UnitTypeEnum.Inch); } }
	}

	/// <summary>PageHeader and PageFooter are drawn at the top and bottom of every page.</summary>
	public class PageLayout
	{
		public PageSettings PageSettings { get; } = new PageSettings();
		public RenderObject PageHeader { get; set; }
		public RenderObject PageFooter { get; set; }
	}

	public class C1PrintDocument : Component
	{
		internal readonly List<RenderObject> m_Blocks = new List<RenderObject>();

		public PageLayout PageLayout { get; } = new PageLayout();

		/// <summary>Starts the document afresh: blocks rendered before are dropped.</summary>
		public void StartDoc()
		{
			m_Blocks.Clear();
		}

		/// <summary>Adds a block below the one before it; it goes on a new page when the page is full.</summary>
		public void RenderBlock(RenderObject ro)
		{
			m_Blocks.Add(ro);
		}

		public void EndDoc()
		{
		}
	}
}
