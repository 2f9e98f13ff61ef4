using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using static SiteAnalyzer.ScriptReportDefs;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;

namespace SiteAnalyzer.Tests
{
    /// <summary>
    /// The Report button's jobs on the fixture's SiteMaker site: the report editor and its script
    /// files, Run Script through the views, the waveform PDF tree and the Word report images; then
    /// the rules they rest on.
    /// </summary>
    [Collection("Program")]
    public class ReportTests
    {
        readonly ProgramFixture p;
        public ReportTests(ProgramFixture p) { this.p = p; }

        const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        static ReportScript Script
        {
            get { return (ReportScript)typeof(ScriptEditor).GetField("m_ReportScript", BF).GetValue(null); }
            set { typeof(ScriptEditor).GetField("m_ReportScript", BF).SetValue(null, value); }
        }

        /// <summary>Opens the editor with the Report button and runs a on it; closes it and clears the reports path after.</summary>
        void WithEditor(Action<ScriptEditor> a)
        {
            // Without the site the editor would lock "\ScrptEditor.Lock" and every later test wait on its LocksDialog.
            Assert.Equal(p.SitePath, SitePanel.GetSitePath());
            ScriptEditor ed = p.Ui(() =>
            {
                Reach.Click(p.Main.UserControls, "butScriptEditor_Click");
                return p.Main.UserControls.m_ScriptEditor;
            });
            try { a(ed); }
            finally
            {
                p.Ui(() =>
                {
                    MainForm.m_ReportScript = "";
                    ed.Close();
                    MainForm.SetReportsPath("");
                });
            }
        }

        static ReportScript Day(string reportpath, params ReportPage[] pages)
        {
            ReportScript rs = new ReportScript { startdate = SiteMaker.Start, enddate = SiteMaker.Start.AddHours(23), reportpath = reportpath };
            foreach (ReportPage pg in pages)
            {
                pg.enabled = true;
                pg.szhoriz = 8;
                pg.szvert = 5;
                rs.AddPage(pg);
            }
            return rs;
        }

        /// <summary>Runs the script in the editor as Run Script does, with the script's folder as the reports path.</summary>
        int Run(ScriptEditor ed, ReportScript rs)
        {
            return p.Ui(() =>
            {
                Script = rs;
                MainForm.SetReportsPath(rs.reportpath);
                return (int)Reach.Call(ed, "RunCurrentScript");
            });
        }

        static RMSVoltsPage Volts(string fname)
        {
            return new RMSVoltsPage { fname = fname, channels = new List<int> { 1 }, min = true, max = true, avg = true };
        }

        /// <summary>Pixels far from grey: the chart's traces, which only a drawing of the panel's children shows.</summary>
        static int Coloured(string png)
        {
            using (Bitmap b = new Bitmap(png))
            {
                int n = 0;
                for (int y = 0; y < b.Height; y += 2)
                    for (int x = 0; x < b.Width; x += 2)
                    {
                        Color c = b.GetPixel(x, y);
                        if (Math.Max(Math.Abs(c.R - c.G), Math.Max(Math.Abs(c.G - c.B), Math.Abs(c.R - c.B))) > 60)
                            n++;
                    }
                return n;
            }
        }

        /// <summary>
        /// Run Script: an RMS Volts page (L2-L3, RMSV2: avg 122 + i/10) and a Frequency page (L1 min,
        /// max, avg: 59 to 61 + 2.3) become PNGs of the views in the reports folder, prefixed with the
        /// logs postfix, headed with the Lo/Hi of the day as the views are drawn into them.
        /// </summary>
        [Fact]
        public void RunScriptWritesEachPageAsThePngOfItsView()
        {
            string dir = ProgramFixture.NewFolder("report");
            Label[] heads = Reach.Field<Label[]>(p.Main.RMSVoltsForm, "m_Heading");
            Label ac1 = Reach.Field<Label>(p.Main.FreqForm, "labAC1");
            Control vc = Reach.Field<Control>(p.Main.RMSVoltsForm, "c1Chart1"), fc = Reach.Field<Control>(p.Main.FreqForm, "c1Chart1");
            List<string> drawn = new List<string>();
            PaintEventHandler hv = (s, e) => drawn.AddRange(heads.Select(l => l.Text.Replace(" ", ""))), hf = (s, e) => drawn.Add(ac1.Text);
            vc.Paint += hv;
            fc.Paint += hf;
            WithEditor(ed =>
            {
                RMSVoltsPage v = Volts("Volts.png");
                v.channels[0] = 2;
                ReportScript rs = Day(dir, v, new ACFreqPage { fname = "Freq.png", channels = new List<int> { 1, 2, 3 } });
                rs.logpostfix = "Site1_";
                Assert.Equal(0, Run(ed, rs));
            });
            vc.Paint -= hv;
            fc.Paint -= hf;
            Assert.Equal(new[] { "Site1_Freq.png", "Site1_Volts.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(s => s));
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(dir), Path.GetFileName(dir) + "*"));
            Assert.All(Directory.GetFiles(dir), f => Assert.True(p.Ui(() => Coloured(f)) > 200));
            Assert.Contains("AvgLo/Hi:122/124", drawn);
            Assert.Contains("L1 Lo/Hi:  59.00/63.30", drawn);
        }

        /// <summary>
        /// The editor holds ScrptEditor.Lock while open; pages added with Add and edited are saved
        /// as an .RxScript in the site folder and read back when the script is chosen.
        /// </summary>
        [Fact]
        public void EditorSavesAScriptFileAndReadsItBack()
        {
            string lockf = Path.Combine(p.SitePath, "ScrptEditor.Lock"), file = Path.Combine(p.SitePath, "Round.RxScript");
            try
            {
                WithEditor(ed =>
                {
                    Assert.Equal(Environment.UserName, File.ReadAllText(lockf));
                    p.Ui(() =>
                    {
                        foreach (string chart in new[] { "RMS Volts", "ITI(CBEMA)" })
                        {
                            Reach.Field<ComboBox>(ed, "cmbCharts").Text = chart;
                            Reach.Click(ed, "butAdd_Click");
                        }
                        RMSVoltsPage v = (RMSVoltsPage)Script.pagelist[0];
                        v.multi = true;
                        v.channels = new List<int> { 2, 3 };
                        v.yaxisauto = false;
                        v.yaxismin = "100";
                        Script.pagelist[1].pageorient = 1;
                        Script.pagelist[1].comment = "Sags of the day";
                        Reach.Call(ed, "SaveSiteScript", "Round.RxScript");
                        Script = new ReportScript();
                        Reach.Call(ed, "FillCmbScriptFiles");
                    });
                    ReportScript back = Script;
                    RMSVoltsPage bv = Assert.IsType<RMSVoltsPage>(back.pagelist[0]);
                    ITICBEMAPage bi = Assert.IsType<ITICBEMAPage>(back.pagelist[1]);
                    Assert.Equal(new[] { "RMS_Voltage_Logs_.png", "ITICBEMA_.png" }, back.pagelist.Select(pg => pg.fname));
                    Assert.Equal(new[] { 2, 3 }, bv.channels);
                    Assert.True(bv.multi && !bv.yaxisauto && bv.min && bv.max && bv.avg);
                    Assert.Equal("100", bv.yaxismin);
                    Assert.Equal(1, bi.pageorient);
                    Assert.Equal("Sags of the day", bi.comment);
                    Assert.Equal("ITI(CBEMA) Plot", bi.charttype);
                    Assert.Equal(500f, bi.zoompnommax);
                    DataTable t = Reach.Field<DataTable>(ed, "m_ReportScriptTable");
                    Assert.Equal(new[] { "RMS Volts", "ITI(CBEMA)" }, t.Rows.Cast<DataRow>().Select(r => (string)r["ChartType"]));
                });
                Assert.False(File.Exists(lockf));
            }
            finally { File.Delete(file); }
        }

        /// <summary>The widths and RGB bytes of the charts printed in a PDF (its images wider than the logo).</summary>
        static List<Tuple<int, byte[]>> ChartImages(string pdf)
        {
            return PdfReader.Open(pdf, PdfDocumentOpenMode.Import).Internals.GetAllObjects().OfType<PdfDictionary>()
                .Where(o => o.Elements.GetName("/Subtype") == "/Image" && o.Elements.GetInteger("/Width") > 200)
                .Select(o => Tuple.Create(o.Elements.GetInteger("/Width"), o.Stream.UnfilteredValue)).ToList();
        }

        /// <summary>
        /// Generate Waveforms: the swell, marked for export in the computed Waveform Summary, gets a
        /// folder 001__ (its place in the list, no field note) with its page's PDF; a folder already
        /// named for the same note is used again instead. The page's two RMS charts are printed with
        /// their own titles and colour region, not those of the page Waveforms > Custom shows.
        /// </summary>
        [Theory]
        [InlineData(null, "001__")]
        [InlineData("007__", "007__")]
        public void WaveformTreeMakesAFolderPerExportedWaveformWithItsPdf(string existing, string folder)
        {
            string dir = ProgramFixture.NewFolder("tree");
            if (existing != null)
                Directory.CreateDirectory(Path.Combine(dir, existing));
            WaveformSummary ws = p.Main.WaveformSummaryForm;
            WaveformsNewChart wc = p.Main.WaveformsNewChartForm;
            var defs = Reach.Field<List<WaveformsNewChart.PageDef>>(wc, "m_PageDefs");
            DataView view = Reach.Field<DataView>(ws, "WaveformDataView");
            Reach.ComputeWaveformSummary(p);
            UViewConfigDef.ColorRegion region = p.Ui(() => p.Main.m_RegionManager.GetNew(RegionsFile.ChartID.WC_RMS));
            region.enable = true;
            region.ymin = 90;
            region.ymax = 100;
            region.color = Color.Yellow.ToArgb();
            try
            {
                int ret = p.Ui(() =>
                {
                    WaveformsNewChart.PageDef pd = new WaveformsNewChart.PageDef { name = "Tree", title = "Tree page" };
                    foreach (string title in new[] { "L1 volts", "L1 RMS" })
                    {
                        pd.charts.Add(new WaveformsNewChart.ChartDef { content = WaveformsNewChart.CHART_RMS, title = title });
                        pd.charts.Last().vchans[2] = true;
                    }
                    WaveformsNewChart.PageDef shown = new WaveformsNewChart.PageDef { name = "Shown" };
                    shown.charts.Add(new WaveformsNewChart.ChartDef { content = WaveformsNewChart.CHART_WAVE_SHAPE });
                    defs.Add(pd);
                    defs.Add(shown);
                    ComboBox pages = Reach.Field<ComboBox>(wc, "cmbPageDefs");
                    pages.Items.Add(shown.name);
                    pages.SelectedItem = shown.name;
                    wc.SetSnapshotID((int)SiteMaker.EvSwell);
                    view[0]["Enabled"] = true;
                    return ws.BuildWaveformTree(dir, "Swell_Snapshot_T.pdf", "Tree");
                });
                Assert.Equal(0, ret);
            }
            finally
            {
                p.Ui(() =>
                {
                    view[0]["Enabled"] = false;
                    p.Main.m_RegionManager.Delete(region);
                    defs.RemoveAll(d => d.name == "Tree" || d.name == "Shown");
                    Reach.Call(wc, "NewPageDefs");
                });
            }
            Assert.Equal(new[] { folder }, Directory.GetDirectories(dir).Select(Path.GetFileName));
            string pdf = Path.Combine(dir, folder, "Swell_Snapshot_T.pdf");
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            List<Tuple<int, byte[]>> charts = ChartImages(pdf);
            Assert.Equal(2, charts.Count);
            Assert.All(charts, c =>
            {
                int w = c.Item1;
                byte[] rgb = c.Item2;
                Func<int, int, byte> at = (x, y) => Math.Max(rgb[3 * (y * w + x)], Math.Max(rgb[3 * (y * w + x) + 1], rgb[3 * (y * w + x) + 2]));
                // The title is drawn in black 13 pixels from the chart's top, over the middle of it.
                Assert.True(Enumerable.Range(14, 12).Sum(y => Enumerable.Range(w / 3, w / 3).Count(x => at(x, y) < 100)) > 20);
                Assert.True(Enumerable.Range(0, rgb.Length / 3).Count(i => rgb[3 * i] == 255 && rgb[3 * i + 1] == 255 && rgb[3 * i + 2] == 0) > 1000);
            });
        }

        /// <summary>
        /// Word images: a .docx with pictures "A.png", "B.png" and one without alternative text.
        /// The grid lists the named two; importing both puts A.png of the image folder in place of
        /// A and FileNotFound.png (B.png is missing) in place of B, at the same size, and saves.
        /// </summary>
        [Fact]
        public void WordImagesReplaceTheChosenPicturesAndSaveTheDocument()
        {
            string dir = ProgramFixture.NewFolder("word"), docx = Path.Combine(dir, "Report.docx"), png = Path.Combine(dir, "A.png");
            // GDI+ is used on the program's UI thread only: Mono's libgdiplus is not safe across threads.
            p.Ui(() =>
            {
                MakeDocx(docx, "A.png", "B.png", "");
                using (Bitmap b = new Bitmap(96, 48))
                {
                    using (Graphics g = Graphics.FromImage(b))
                        g.Clear(Color.Red);
                    b.Save(png, ImageFormat.Png);
                }
            });
            WordImageManager wm = p.Ui(() => new WordImageManager { m_ImagePath = dir, m_WordDocFPath = docx });
            DataTable t = (DataTable)typeof(WordImageManager).GetField("m_LinkedImagesTable", BF).GetValue(null);
            try
            {
                p.Ui(() => Reach.Call(wm, "RefreshImageLinksTable"));
                Assert.Equal(new[] { "A.png", "B.png" }, t.Rows.Cast<DataRow>().Select(r => (string)r["FName"]));
                Assert.Equal(new[] { true, false }, t.Rows.Cast<DataRow>().Select(r => (bool)r["FStatus"]));
                Assert.Equal("1.00 x 0.50", t.Rows[0]["Size"]);
                p.Ui(() =>
                {
                    foreach (DataRow r in t.Rows)
                        r["Select"] = true;
                    Reach.Click(wm, "butImportImages_Click");
                });
                File.WriteAllText(Path.Combine(dir, "B.png"), "not an image");   // a listed file that is no image fails the refresh
                p.ClearMessages();
                p.Ui(() => Reach.Click(wm, "butRefreshImagePath_Click"));
                Assert.True(p.WaitMessage("Exception reading images from word doc."));
                Assert.Equal(0, p.CountMessages("Refresh Complete"));
            }
            finally { p.Ui(() => wm.Dispose()); }
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
            {
                MainDocumentPart main = d.MainDocumentPart;
                var pics = main.Document.Body.Descendants<DW.Inline>().ToList();
                Assert.Equal(new[] { "A.png", "B.png", null }, pics.Select(i => i.DocProperties.Description?.Value));
                Assert.All(pics, i => Assert.Equal(952500L, i.Extent.Cx.Value));
                byte[][] img = pics.Select(i => Bytes(main, i)).ToArray();
                Assert.Equal(File.ReadAllBytes(png), img[0]);
                Assert.Equal(File.ReadAllBytes(Path.GetTempPath() + "FileNotFound.png"), img[1]);
            }
        }

        static byte[] Bytes(MainDocumentPart main, DW.Inline i)
        {
            string id = i.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().First().Embed.Value;
            using (Stream s = main.GetPartById(id).GetStream())
            using (MemoryStream m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        /// <summary>One paragraph per picture: a 1 x 0.5 in inline grey image with the given alternative text.</summary>
        static void MakeDocx(string path, params string[] alts)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = d.AddMainDocumentPart();
                string body = "";
                for (int k = 0; k < alts.Length; k++)
                {
                    ImagePart ip = main.AddImagePart(ImagePartType.Png);
                    using (Bitmap b = new Bitmap(8, 8))
                    using (MemoryStream m = new MemoryStream())
                    {
                        b.Save(m, ImageFormat.Png);
                        m.Position = 0;
                        ip.FeedData(m);
                    }
                    body += "<w:p><w:r><w:drawing><wp:inline><wp:extent cx=\"952500\" cy=\"476250\"/><wp:docPr id=\"" + (k + 1) + "\" name=\"P" + k + "\""
                        + (alts[k] != "" ? " descr=\"" + alts[k] + "\"" : "") + "/><a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">"
                        + "<pic:pic><pic:nvPicPr><pic:cNvPr id=\"0\" name=\"p.png\"/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed=\"" + main.GetIdOfPart(ip)
                        + "\"/></pic:blipFill><pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"952500\" cy=\"476250\"/></a:xfrm></pic:spPr></pic:pic>"
                        + "</a:graphicData></a:graphic></wp:inline></w:drawing></w:r></w:p>";
                }
                main.Document = new DocumentFormat.OpenXml.Wordprocessing.Document("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\""
                    + " xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\""
                    + " xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">"
                    + "<w:body>" + body + "</w:body></w:document>");
            }
        }

        /// <summary>
        /// Every page name is checked before anything is written: blank, a path character, an
        /// enabled name used twice, an extension other than .pdf/.png. A disabled page may share a name.
        /// </summary>
        [Theory]
        [InlineData("a.png", true, -4)]
        [InlineData("a.png", false, 0)]
        [InlineData("b:c.png", true, -3)]
        [InlineData(" ", true, -2)]
        [InlineData("b.bmp", true, -5)]
        public void RunScriptChecksThePageNamesFirst(string n2, bool enabled2, int code)
        {
            string dir = ProgramFixture.NewFolder("names");
            int ret = 0;
            WithEditor(ed =>
            {
                ReportScript rs = Day(dir, Volts("a.png"), Volts(n2));
                rs.pagelist[1].enabled = enabled2;
                ret = Run(ed, rs);
            });
            Assert.Equal(code, ret);
            Assert.Equal(code == 0 ? new[] { "a.png" } : new string[0], Directory.GetFiles(dir).Select(Path.GetFileName));
        }

        /// <summary>A .pdf page prints through the view on a letter page, portrait when pageorient is 1.</summary>
        [Theory]
        [InlineData(0, "792 612")]
        [InlineData(1, "612 792")]
        public void PdfPagesPrintInTheirOrientation(int orient, string size)
        {
            string dir = ProgramFixture.NewFolder("pdf");
            WithEditor(ed =>
            {
                Assert.Equal(0, Run(ed, Day(dir, new ITICBEMAPage { fname = "iti.pdf", pageorient = orient, channels = new List<int> { 1 }, charttype = "ITI(CBEMA) Plot" })));
            });
            string pdf = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(dir, "iti.pdf")));
            Assert.Contains("/MediaBox[0 0 " + size + "]", pdf);
        }

        /// <summary>The reports path check refuses wildcard characters and missing folders, and takes this host's separator.</summary>
        [Fact]
        public void ReportsPathCheckTakesTheHostsFolders()
        {
            string dir = ProgramFixture.NewFolder("path");
            WithEditor(ed => p.Ui(() =>
            {
                Assert.True((bool)Reach.Call(ed, "ValidateReportPath", dir));
                Assert.False((bool)Reach.Call(ed, "ValidateReportPath", dir + "*"));
                Assert.False((bool)Reach.Call(ed, "ValidateReportPath", Path.Combine(dir, "none")));
            }));
        }
    }
}
