/*
 * Plain holder for one chart's size in inches and pixels, page size, orientation, charts per page,
 * margins and print scaling, which ChartSizeDialog reads and rewrites.
 */
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using XmlDocument = System.Xml.XmlDocument;

namespace SiteAnalyzer
{
		public class ChartSizeDef
	{
		public float m_HorizSize;
		public float m_VertSize;
		public int m_HorizSizePixels;
		public int m_VertSizePixels;
		/// <summary>
		/// 0 keeps the page width horizontal; 1 makes ChartSizeDialog.ComputeSize swap page width
		/// and height.
		/// </summary>
		public int m_OrientationIdx;
		public int m_PageSizeIdx;
		public int m_ChartsPerPage = 1;
		public float m_PageSizeHoriz = 8.5f;
		public float m_pageSizeVert = 11;

		public float m_MarginTop = 1f;
		public float m_MarginBottom = 1f;
		public float m_MarginLeft = 1f;
		public float m_MarginRight = 1f;
		public float m_Scaling = 100;
	}
}
