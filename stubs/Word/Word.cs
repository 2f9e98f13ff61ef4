// Stand-in for Microsoft Word driven through Microsoft.Office.Interop.Word (Application, Document, Range,
// Shape, Shapes, InlineShapes, WrapFormat, WdInformation), written from the program's calls in
// WordImageManager.cs. It implements the program's own Documents and InlineShape interfaces
// (src/Microsoft/Office/Interop/Word/IDocuments.cs) and works on the .docx file itself with
// DocumentFormat.OpenXml: the pictures of the document body, their alternative text (docPr descr),
// size, position and wrapping; pictures are added from image files and always embedded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
	public enum WdInformation { wdActiveEndAdjustedPageNumber = 1 }

	/// <summary>How text flows round a floating picture, after the wrap element of the .docx.</summary>
	public enum WdWrapType { wdWrapSquare, wdWrapTight, wdWrapThrough, wdWrapTopBottom, wdWrapFront, wdWrapBehind }

	public class Application
	{
		internal readonly List<Document> m_Open = new List<Document>();

		public Application()
		{
			Documents = new DocumentList(this);
		}

		/// <summary>There is no window: the value is only kept.</summary>
		public bool Visible { get; set; }
		public Documents Documents { get; }

		/// <summary>Closes every open document without saving it.</summary>
		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			foreach (Document doc in m_Open.ToArray())
				doc.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
		}
	}

	class DocumentList : Documents
	{
		readonly Application m_App;

		internal DocumentList(Application app)
		{
			m_App = app;
		}

		/// <summary>Opens the .docx FileName; only that argument is used.</summary>
		public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
		{
			Document doc = new Document(m_App, (string)FileName);
			m_App.m_Open.Add(doc);
			return doc;
		}

		public IEnumerator GetEnumerator()
		{
			return m_App.m_Open.GetEnumerator();
		}
	}

	/// <summary>The file is read into memory; Save writes it back, Close drops what was not saved.</summary>
	public class Document
	{
		readonly Application m_App;
		readonly string m_Path;
		readonly MemoryStream m_Stream = new MemoryStream();
		internal readonly WordprocessingDocument m_Word;

		internal Document(Application app, string path)
		{
			m_App = app;
			m_Path = path;
			byte[] bytes = File.ReadAllBytes(path);
			m_Stream.Write(bytes, 0, bytes.Length);
			m_Word = WordprocessingDocument.Open(m_Stream, true, new OpenSettings { AutoSave = false });
		}

		internal MainDocumentPart Main { get { return m_Word.MainDocumentPart; } }
		internal W.Body Body { get { return Main.Document.Body; } }

		public Shapes Shapes { get { return new Shapes(this); } }
		public InlineShapes InlineShapes { get { return new InlineShapes(this); } }

		public void Save()
		{
			m_Word.Save();
			File.WriteAllBytes(m_Path, m_Stream.ToArray());
		}

		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			m_Word.Dispose();
			m_App.m_Open.Remove(this);
		}

		/// <summary>Adds the image file as a part and returns a w:drawing showing it at its own size.</summary>
		internal W.Drawing NewDrawing(string fileName, bool inline)
		{
			string ext = Path.GetExtension(fileName).ToLower();
			PartTypeInfo type = ext == ".png" ? ImagePartType.Png : ext == ".gif" ? ImagePartType.Gif
				: ext == ".bmp" ? ImagePartType.Bmp : ImagePartType.Jpeg;
			ImagePart part = Main.AddImagePart(type);
			using (FileStream fs = File.OpenRead(fileName))
				part.FeedData(fs);
			long cx, cy;
			using (Image im = Image.FromFile(Path.GetFullPath(fileName)))
			{
				cx = (long)(im.Width * 914400.0 / im.HorizontalResolution);
				cy = (long)(im.Height * 914400.0 / im.VerticalResolution);
			}
			uint id = Body.Descendants<DW.DocProperties>().Select(p => p.Id.Value).DefaultIfEmpty(0u).Max() + 1;
			string graphic = string.Format("<wp:extent cx=\"{0}\" cy=\"{1}\"/><wp:docPr id=\"{2}\" name=\"Picture {2}\"/>"
				+ "<a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic>"
				+ "<pic:nvPicPr><pic:cNvPr id=\"0\" name=\"{3}\"/><pic:cNvPicPr/></pic:nvPicPr>"
				+ "<pic:blipFill><a:blip r:embed=\"{4}\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill>"
				+ "<pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"{0}\" cy=\"{1}\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr>"
				+ "</pic:pic></a:graphicData></a:graphic>", cx, cy, id, System.Security.SecurityElement.Escape(Path.GetFileName(fileName)), Main.GetIdOfPart(part));
			if (!inline)
			{
				long top = Body.Descendants<DW.Anchor>().Select(a => (long)a.RelativeHeight.Value).DefaultIfEmpty(0).Max() + 1;
				graphic = "<wp:simplePos x=\"0\" y=\"0\"/><wp:positionH relativeFrom=\"column\"><wp:posOffset>0</wp:posOffset></wp:positionH>"
					+ "<wp:positionV relativeFrom=\"paragraph\"><wp:posOffset>0</wp:posOffset></wp:positionV>"
					+ graphic.Replace("<wp:docPr", "<wp:wrapNone/><wp:docPr");
				graphic = "<wp:anchor distT=\"0\" distB=\"0\" distL=\"114300\" distR=\"114300\" simplePos=\"0\" relativeHeight=\"" + top
					+ "\" behindDoc=\"0\" locked=\"0\" layoutInCell=\"1\" allowOverlap=\"1\">" + graphic + "</wp:anchor>";
			}
			else
				graphic = "<wp:inline distT=\"0\" distB=\"0\" distL=\"0\" distR=\"0\">" + graphic + "</wp:inline>";
			return new W.Drawing("<w:drawing xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\""
				+ " xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\""
				+ " xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\""
				+ " xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\""
				+ " xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" + graphic + "</w:drawing>");
		}
	}

	/// <summary>A place in the document: the run of an inline picture or the paragraph a floating one is anchored to.</summary>
	public class Range
	{
		internal readonly Document m_Doc;
		internal readonly OpenXmlElement m_Element;

		internal Range(Document doc, OpenXmlElement element)
		{
			m_Doc = doc;
			m_Element = element;
		}

		/// <summary>
		/// The page number: one more than the page breaks before this place. Word records where its pages
		/// broke when it last laid the document out (lastRenderedPageBreak); a document without those
		/// counts its hard page breaks and section breaks.
		/// </summary>
		public object get_Information(WdInformation Type)
		{
			bool rendered = m_Doc.Body.Descendants<W.LastRenderedPageBreak>().Any();
			int page = 1;
			foreach (OpenXmlElement e in m_Doc.Body.Descendants())
			{
				if (e == m_Element)
					break;
				if (rendered ? e is W.LastRenderedPageBreak
					: (e is W.Break && ((W.Break)e).Type != null && ((W.Break)e).Type.Value == W.BreakValues.Page)
					|| (e is W.SectionProperties && e.Parent is W.ParagraphProperties
						&& (((W.SectionProperties)e).GetFirstChild<W.SectionType>() == null
							|| ((W.SectionProperties)e).GetFirstChild<W.SectionType>().Val.Value != W.SectionMarkValues.Continuous)))
					page++;
			}
			return page;
		}
	}

	/// <summary>A picture of the document (a w:drawing), inline or floating.</summary>
	public abstract class WordPicture
	{
		internal readonly Document m_Doc;
		internal readonly W.Drawing m_Drawing;

		internal WordPicture(Document doc, W.Drawing drawing)
		{
			m_Doc = doc;
			m_Drawing = drawing;
		}

		DW.DocProperties DocPr { get { return m_Drawing.Descendants<DW.DocProperties>().First(); } }
		DW.Extent Extent { get { return m_Drawing.Descendants<DW.Extent>().First(); } }
		A.Extents Xfrm { get { return m_Drawing.Descendants<A.Extents>().FirstOrDefault(); } }

		public string AlternativeText
		{
			get { return DocPr.Description != null ? DocPr.Description.Value : ""; }
			set { DocPr.Description = value; }
		}

		/// <summary>In points.</summary>
		public float Width
		{
			get { return Extent.Cx.Value / 12700f; }
			set
			{
				Extent.Cx = (long)(value * 12700);
				if (Xfrm != null)
					Xfrm.Cx = Extent.Cx.Value;
			}
		}

		public float Height
		{
			get { return Extent.Cy.Value / 12700f; }
			set
			{
				Extent.Cy = (long)(value * 12700);
				if (Xfrm != null)
					Xfrm.Cy = Extent.Cy.Value;
			}
		}

		/// <summary>Removes the picture, its run when nothing else is left in it, and its image once nothing shows it.</summary>
		public void Delete()
		{
			OpenXmlElement run = m_Drawing.Parent;
			m_Drawing.Remove();
			if (run is W.Run && run.ChildElements.All(e => e is W.RunProperties))
				run.Remove();
			foreach (A.Blip blip in m_Drawing.Descendants<A.Blip>())
				if (blip.Embed != null && !m_Doc.Body.Descendants<A.Blip>().Any(b => b.Embed != null && b.Embed.Value == blip.Embed.Value))
					m_Doc.Main.DeletePart(blip.Embed.Value);
		}
	}

	class InlinePicture : WordPicture, InlineShape
	{
		internal InlinePicture(Document doc, W.Drawing drawing) : base(doc, drawing)
		{
		}

		public Range Range { get { return new Range(m_Doc, m_Drawing.Parent); } }
	}

	/// <summary>A floating picture (wp:anchor).</summary>
	public class Shape : WordPicture
	{
		internal Shape(Document doc, W.Drawing drawing) : base(doc, drawing)
		{
		}

		internal DW.Anchor AnchorElement { get { return m_Drawing.GetFirstChild<DW.Anchor>(); } }

		public Range Anchor { get { return new Range(m_Doc, m_Drawing.Ancestors<W.Paragraph>().First()); } }
		public WrapFormat WrapFormat { get { return new WrapFormat(this); } }

		/// <summary>Points from what the picture is placed against (its paragraph or column, page, margin).</summary>
		public float Left
		{
			get { return Offset(AnchorElement.HorizontalPosition); }
			set { SetOffset(AnchorElement.HorizontalPosition, value); }
		}

		public float Top
		{
			get { return Offset(AnchorElement.VerticalPosition); }
			set { SetOffset(AnchorElement.VerticalPosition, value); }
		}

		static float Offset(OpenXmlCompositeElement pos)
		{
			DW.PositionOffset off = pos.GetFirstChild<DW.PositionOffset>();
			return off == null ? 0 : long.Parse(off.Text) / 12700f;
		}

		static void SetOffset(OpenXmlCompositeElement pos, float value)
		{
			pos.RemoveAllChildren();
			pos.AppendChild(new DW.PositionOffset(((long)(value * 12700)).ToString()));
		}

		/// <summary>Only msoSendToBack, the one the program sends: below the other floating pictures.</summary>
		public void ZOrder(MsoZOrderCmd ZOrderCmd)
		{
			long lowest = m_Doc.Body.Descendants<DW.Anchor>().Min(a => (long)a.RelativeHeight.Value);
			AnchorElement.RelativeHeight = (uint)Math.Max(0, lowest - 1);
		}
	}

	public class WrapFormat
	{
		readonly Shape m_Shape;

		internal WrapFormat(Shape shape)
		{
			m_Shape = shape;
		}

		public WdWrapType Type
		{
			get
			{
				DW.Anchor a = m_Shape.AnchorElement;
				if (a.GetFirstChild<DW.WrapSquare>() != null) return WdWrapType.wdWrapSquare;
				if (a.GetFirstChild<DW.WrapTight>() != null) return WdWrapType.wdWrapTight;
				if (a.GetFirstChild<DW.WrapThrough>() != null) return WdWrapType.wdWrapThrough;
				if (a.GetFirstChild<DW.WrapTopBottom>() != null) return WdWrapType.wdWrapTopBottom;
				return a.BehindDoc != null && a.BehindDoc.Value ? WdWrapType.wdWrapBehind : WdWrapType.wdWrapFront;
			}
			set
			{
				DW.Anchor a = m_Shape.AnchorElement;
				OpenXmlElement old = a.ChildElements.First(e => e is DW.WrapNone || e is DW.WrapSquare || e is DW.WrapTight || e is DW.WrapThrough || e is DW.WrapTopBottom);
				string polygon = "<wp:wrapPolygon xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\" edited=\"0\"><wp:start x=\"0\" y=\"0\"/>"
					+ "<wp:lineTo x=\"0\" y=\"21600\"/><wp:lineTo x=\"21600\" y=\"21600\"/><wp:lineTo x=\"21600\" y=\"0\"/><wp:lineTo x=\"0\" y=\"0\"/></wp:wrapPolygon>";
				OpenXmlElement wrap;
				switch (value)
				{
					case WdWrapType.wdWrapSquare: wrap = new DW.WrapSquare { WrapText = DW.WrapTextValues.BothSides }; break;
					case WdWrapType.wdWrapTight: wrap = new DW.WrapTight(new DW.WrapPolygon(polygon)) { WrapText = DW.WrapTextValues.BothSides }; break;
					case WdWrapType.wdWrapThrough: wrap = new DW.WrapThrough(new DW.WrapPolygon(polygon)) { WrapText = DW.WrapTextValues.BothSides }; break;
					case WdWrapType.wdWrapTopBottom: wrap = new DW.WrapTopBottom(); break;
					default: wrap = new DW.WrapNone(); break;
				}
				a.ReplaceChild(wrap, old);
				a.BehindDoc = value == WdWrapType.wdWrapBehind;
			}
		}
	}

	public class Shapes : IEnumerable<Shape>
	{
		readonly Document m_Doc;

		internal Shapes(Document doc)
		{
			m_Doc = doc;
		}

		public IEnumerator<Shape> GetEnumerator()
		{
			return m_Doc.Body.Descendants<DW.Anchor>().Select(a => new Shape(m_Doc, (W.Drawing)a.Parent)).ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>A floating picture anchored at the start of the paragraph of Anchor (another Shape's Anchor); the program sets its place and size afterwards.</summary>
		public Shape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Left, ref object Top, ref object Width, ref object Height, ref object Anchor)
		{
			W.Paragraph para = (W.Paragraph)((Range)Anchor).m_Element;
			W.Drawing drawing = m_Doc.NewDrawing(FileName, false);
			para.InsertAfter(new W.Run(drawing), para.ParagraphProperties);
			return new Shape(m_Doc, drawing);
		}
	}

	public class InlineShapes : IEnumerable<InlineShape>
	{
		readonly Document m_Doc;

		internal InlineShapes(Document doc)
		{
			m_Doc = doc;
		}

		public IEnumerator<InlineShape> GetEnumerator()
		{
			return m_Doc.Body.Descendants<DW.Inline>().Select(i => (InlineShape)new InlinePicture(m_Doc, (W.Drawing)i.Parent)).ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>An inline picture put just before Range (another InlineShape's Range, its run).</summary>
		public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
		{
			W.Run run = new W.Run(m_Doc.NewDrawing(FileName, true));
			((Range)Range).m_Element.InsertBeforeSelf(run);
			return new InlinePicture(m_Doc, (W.Drawing)run.FirstChild);
		}
	}
}
