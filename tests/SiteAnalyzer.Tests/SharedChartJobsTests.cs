/*
 * Drives the RMS Volts view through its private handlers and fields, reached by name through
 * Reach, then checks the chart, the files written and the messages raised. For the "All" zoom it
 * drives every trend view. At maps a time and value to a chart pixel, so mouse events land on
 * known records, and A(i) gives the expected average of record i. Work on controls runs inside
 * p.Ui, and calls that open a dialog go through p.Modal with a closing action and a readiness
 * check. Each test that changes zoom, annotations, axis range or regions undoes the change in a
 * finally block, because the fixture and its forms outlive every test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace SiteAnalyzer.Tests
{
    /// <summary>The jobs every chart view shares, tried on RMS Volts (channel L1->L2, RMSV1).</summary>
    [Collection("Program")]
    public class SharedChartJobsTests
    {
        readonly ProgramFixture p;
        readonly RMSVolts v;
        /// <summary>
        /// v is fixed to the RMS Volts form here, and every test except AllZoomsEveryTrendView
        /// works on that form alone.
        /// </summary>
        public SharedChartJobsTests(ProgramFixture p) { this.p = p; v = p.Main.RMSVoltsForm; }

        /// <summary>
        /// Expected average of record i, as SiteMaker.Avg(120, 1, i); the CSV test expects each
        /// record's min and max to be one below and one above this value.
        /// </summary>
        static float A(int i) { return SiteMaker.Avg(120, 1, i); }

        /// <summary>The chart pixel of time t at value y.</summary>
        Point At(DateTime t, double y)
        {
            return p.Ui(() =>
            {
                int x = 0, py = 0;
                // DataCoordToCoord fills x and py by reference with the client pixel of the OLE
                // Automation date and value, and that pixel is then used as mouse coordinates on
                // c1Chart1.
                v.c1Chart1.ChartGroups[0].DataCoordToCoord(t.ToOADate(), y, ref x, ref py);
                return new Point(x, py);
            });
        }

        /// <summary>
        /// Builds mouse arguments with a zero wheel delta; clicks defaults to 1, and the
        /// double-click test passes 2.
        /// </summary>
        MouseEventArgs Mouse(MouseButtons b, Point pt, int clicks = 1) { return new MouseEventArgs(b, clicks, pt.X, pt.Y, 0); }

        [Fact]
        public void DragZoomsToTheDraggedHoursBackForwardAndResetWalkTheHistory()
        {
            p.Ui(() =>
            {
                // The press is 20 minutes before record 3 and the release 20 minutes after record
                // 11, both at record 3's height, so the drag covers records 3 through 11 with a
                // margin on each side.
                Reach.Call(v, "c1Chart1_MouseDown", v.c1Chart1, Mouse(MouseButtons.Left, At(Reach.T(3).AddMinutes(-20), A(3))));
                Reach.Call(v, "c1Chart1_MouseUp", v.c1Chart1, Mouse(MouseButtons.Left, At(Reach.T(11).AddMinutes(20), A(3))));
            });
            Func<DateTime[]> zoom = () => p.Ui(() => new[] { Reach.Field<DateTime>(v, "m_ZoomStart"), Reach.Field<DateTime>(v, "m_ZoomEnd") });
            DateTime[] z = zoom();
            // Pixel rounding shifts the stored edges slightly, so each edge is allowed 5 minutes
            // either way around its 20-minute margin: the start must lie 15 to 25 minutes before
            // T(3).
            Assert.InRange((z[0] - Reach.T(3)).TotalMinutes, -25, -15);
            Assert.InRange((z[1] - Reach.T(11)).TotalMinutes, 15, 25);
            Reach.AssertSeries(v.c1Chart1, "L1->L2 Avg", 3, 11, i => A(i));

            // Back returns to the unzoomed entry, stored as DateTime.MinValue to
            // DateTime.MaxValue; Forward must then give back exactly the dragged range z.
            p.Ui(() => Reach.Click(v, "butZoomBack_Click"));
            Assert.Equal(new[] { DateTime.MinValue, DateTime.MaxValue }, zoom());
            p.Ui(() => Reach.Click(v, "butZoomForward_Click"));
            Assert.Equal(z, zoom());
            p.Ui(() => Reach.Click(v, "butResetZoom_Click"));
            Assert.Equal(new[] { DateTime.MinValue, DateTime.MaxValue }, zoom());
            // Of the unzoomed and zoomed entries walked through above, only one history entry is
            // left after the reset.
            Assert.Single(Reach.Field<System.Collections.IList>(v, "ZoomList"));
        }

        /// <summary>"All" gives every trend view the range; the views are reset afterwards.</summary>
        [Fact]
        public void AllZoomsEveryTrendView()
        {
            // The ten trend views that ZoomSetAll must reach; the same array drives the reset in
            // finally.
            Form[] views = { p.Main.RMSVoltsForm, p.Main.RMSCurrForm, p.Main.PeriphsForm, p.Main.HarmonicLogsForm, p.Main.THDForm,
                p.Main.NewPowerForm, p.Main.FreqForm, p.Main.SymmCompForm, p.Main.SymmCompMagAngleForm, p.Main.PhaseAngleForm };
            p.Ui(() => p.Main.ZoomSetAll(Reach.T(4), Reach.T(9)));
            try
            {
                Assert.All(views, f => Assert.Equal(Reach.T(4), p.Ui(() => Reach.Field<DateTime>(f, "m_ZoomStart"))));
                // RMS Current is checked through its own chart: its L1 averages follow
                // SiteMaker.Avg(10, 1, i) over the same records 4 through 9.
                Reach.AssertSeries(Reach.Field<C1Chart>(p.Main.RMSCurrForm, "c1Chart1"), "L1 Current Avg", 4, 9, i => SiteMaker.Avg(10, 1, i));
            }
            finally { p.Ui(() => { foreach (Form f in views) Reach.Click(f, "butResetZoom_Click"); }); }
        }

        [Fact]
        public void CsvExportHoldsTheLogRecordsOfTheZoomedRange()
        {
            string csv = Path.Combine(ProgramFixture.NewFolder("csv"), "rmsv.csv");
            // Setting m_ExportFile means no file dialog is needed, and ZoomAdd limits the export
            // to records 2 through 6.
            p.Ui(() => { Reach.Set(v, "m_ExportFile", csv); v.ZoomAdd(Reach.T(2), Reach.T(6)); });
            try
            {
                // ExportData shows ExportStatusDialog; p.Modal waits until its OK button is
                // enabled and then closes it.
                p.Modal(() => Reach.Call(v, "ExportData"), "ExportStatusDialog", f => f.Close(), f => Reach.Field<Button>(f, "butOK").Enabled);
                string[] lines = File.ReadAllLines(csv);
                Assert.Equal("Date/Time,L1->L2 Min,L1->L2 Max,L1->L2 Avg", lines[0]);
                for (int i = 2; i <= 6; i++)
                {
                    string[] c = lines[i - 1].Split(',');
                    Assert.Equal(Reach.T(i), DateTime.Parse(c[0], System.Globalization.CultureInfo.InvariantCulture));
                    // Values are parsed with the invariant culture; for each record the expected
                    // min and max lie one below and one above its average.
                    Assert.Equal(new[] { A(i) - 1, A(i) + 1, A(i) }, c.Skip(1).Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)));
                }
                // A target that cannot be opened for writing (here a folder) is reported on the export's thread.
                string folder = ProgramFixture.NewFolder("csvdir");
                // Clearing the messages first means the wait below can only match the error raised
                // by this export.
                p.ClearMessages();
                p.Ui(() => Reach.Set(v, "m_ExportFile", folder));
                p.Modal(() => Reach.Call(v, "ExportData"), "ExportStatusDialog", f => f.Close(), f => Reach.Field<Button>(f, "butOK").Enabled);
                Assert.True(p.WaitMessage("Unable to open file: " + folder, 5000));

                // Without a zoom the day's records are exported, and the file ends at the last one.
                string all = Path.Combine(Path.GetDirectoryName(csv), "all.csv");
                // The reset removes the 2-to-6 zoom before the full export runs.
                p.Ui(() => { Reach.Click(v, "butResetZoom_Click"); Reach.Set(v, "m_ExportFile", all); });
                p.Modal(() => Reach.Call(v, "ExportData"), "ExportStatusDialog", f => f.Close(), f => Reach.Field<Button>(f, "butOK").Enabled);
                lines = File.ReadAllLines(all);
                // One header line plus one line per record, so SiteMaker.Records records give
                // Records + 1 lines.
                Assert.Equal(SiteMaker.Records + 1, lines.Length);
                // Records are numbered from 0, so the last line must carry T(Records - 1).
                Assert.Equal(Reach.T(SiteMaker.Records - 1), DateTime.Parse(lines.Last().Split(',')[0], System.Globalization.CultureInfo.InvariantCulture));
            }
            finally { p.Ui(() => Reach.Click(v, "butResetZoom_Click")); }
        }

        /// <summary>Capture to a file: the chart panel with its chart drawn in it.</summary>
        [Fact]
        public void CaptureSavesThePanelWithTheDrawnChart()
        {
            string png = Path.Combine(ProgramFixture.NewFolder("cap"), "chart.png");
            // The picture button keeps its last file name in _lastfilename; setting that field
            // points the save dialog at the test's path.
            CalreRen.PictureButton pb = Reach.Field<CalreRen.PictureButton>(v, "butCapture");
            Reach.Set(pb, "_lastfilename", png);
            // The file dialog opens on the name given; its Save button is pressed.
            p.Modal(() => Reach.Call(v, "butCapture_Click", pb, new CalreRen.PictureButton.PictureButtonEventArgs(CalreRen.PictureButton.SaveType.SaveToFile)),
                "DialogForm", f => Controls(f).OfType<Button>().Single(b => b.Text == "Save").PerformClick(), f => f.Text == "Save Bitmap as:");
            // Counts strongly red and strongly blue pixels in the saved PNG; more than 200 of each
            // shows that both series were drawn, not just the empty panel.
            int red = 0, blue = 0;
            p.Ui(() =>
            {
                using (Bitmap b = new Bitmap(png))
                    for (int x = 0; x < b.Width; x++)
                        for (int y = 0; y < b.Height; y++)
                        {
                            Color c = b.GetPixel(x, y);
                            // For example, a pixel of (230, 20, 40) counts as red, while (120, 20,
                            // 40) counts as neither colour.
                            if (c.R > 200 && c.G < 60 && c.B < 60) red++;
                            if (c.B > 200 && c.R < 60 && c.G < 60) blue++;
                        }
            });
            Assert.True(red > 200 && blue > 200, "min (red) and max (blue) lines: " + red + ", " + blue);
        }

        /// <summary>
        /// Flattens the control tree depth-first, each control before its children, so the Save
        /// button is found however deeply it is nested.
        /// </summary>
        static IEnumerable<Control> Controls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
        }

        [Fact]
        public void AnnotationAddedOnTheChartComesBackFromTheFile()
        {
            // This is the view's annotation handler for c1Chart1; its list is what the test reads
            // back.
            Annotations an = Reach.Field<Annotations>(v, "m_c1Chart1Annot");
            Point pt = At(Reach.T(6), A(6));
            p.Ui(() =>
            {
                // A right click at record 6's point, then the New Annotation item, opens
                // AnnotEdit; leaving the box with text in it commits the note.
                an.Annot_MouseDown(Mouse(MouseButtons.Right, pt));
                Reach.Field<ContextMenuStrip>(v, "contextMenuStrip1").Items.Cast<ToolStripItem>().Single(i => i.Text == "New Annotation").PerformClick();
                TextBox ed = Reach.Field<TextBox>(v, "AnnotEdit");
                ed.Text = "Sag here";
                an.AnnotEdit_Leave(ed, EventArgs.Empty);
            });
            // Read back from the file as a site load does: the file, then the view's list.
            Annotations.AnnotationItem item = p.Ui(() =>
            {
                p.Main.m_AnnotFile.NewSite();
                p.Main.m_AnnotFile.Load();
                an.Load(AnnotationFile.ChartID.RMSVolts);
                // Single also fails if the note was stored twice.
                return an.GetAnnotList().Single(a => a.str == "Sag here");
            });
            try
            {
                // Placed at the edit box's centre, just right of and below the click.
                Assert.InRange(DateTime.FromOADate(item.datx), Reach.T(6), Reach.T(9));
                // Screen y grows downward, so a box placed below the click sits at a lower value,
                // between A(6)-1 and A(6).
                Assert.InRange(item.daty, A(6) - 1, A(6));

                // A load that failed (the file held elsewhere) is done again when the view next
                // asks, so a note added then keeps the stored ones.
                using (File.Open(Path.Combine(p.SitePath, "Annotations.xml"), FileMode.Open, FileAccess.Read, FileShare.None))
                    p.Ui(() => { p.Main.m_AnnotFile.NewSite(); p.Main.m_AnnotFile.Load(); });
                // After the file is released, an.Load asks again; a blank item added, updated and
                // deleted stands for a note made after the failed load, and a fresh load must
                // still find "Sag here".
                bool kept = p.Ui(() =>
                {
                    an.Load(AnnotationFile.ChartID.RMSVolts);
                    Annotations.AnnotationItem other = p.Main.m_AnnotFile.GetNewAnnotItem(AnnotationFile.ChartID.RMSVolts);
                    // Empty text, channel and page keep the throwaway item from matching the
                    // search for "Sag here".
                    other.str = other.chan = other.pagedef = "";
                    p.Main.m_AnnotFile.UpdateAnnotItem(AnnotationFile.ChartID.RMSVolts, other);
                    p.Main.m_AnnotFile.DeleteAnnotItem(other);
                    p.Main.m_AnnotFile.NewSite();
                    p.Main.m_AnnotFile.Load();
                    an.Load(AnnotationFile.ChartID.RMSVolts);
                    return an.GetAnnotList().Any(a => a.str == "Sag here");
                });
                Assert.True(kept);
            }
            finally { p.Ui(() => { p.Main.m_AnnotFile.DeleteAnnotItem(item); an.Load(AnnotationFile.ChartID.RMSVolts); }); }
        }

        /// <summary>Min and Max typed in the Y-axis menu set the axis once the menu closes.</summary>
        [Fact]
        public void YAxisRangeTypedInTheMenuSetsTheAxis()
        {
            ContextMenuStrip cms = Reach.Field<ContextMenuStrip>(v, "contextMenuStrip1");
            YAxisRangeMenu menu = Reach.Field<YAxisRangeMenu>(v, "m_YAxisRangeMenu");
            // The point is fifteen pixels left of the first record, at record 10's height;
            // MouseDown must accept it, as asserted below.
            Point pt = At(Reach.T(0), A(10));
            pt.X -= 15;
            try
            {
                // A bad value in the box being typed in is reported once when the menu closes.
                p.ClearMessages();
                p.Ui(() =>
                {
                    menu.MouseDown(v.c1Chart1, Mouse(MouseButtons.Right, pt));
                    cms.Show(v.c1Chart1, pt);
                    ToolStripTextBox min = cms.Items.OfType<ToolStripTextBox>().First();
                    // Focus makes min the box being typed in, and closing the menu with "abc" in
                    // it must raise the error exactly once.
                    min.Focus();
                    min.Text = "abc";
                    cms.Close();
                });
                Assert.Equal(1, p.CountMessages("Invalid Range value."));
                p.Ui(() =>
                {
                    Assert.True(menu.MouseDown(v.c1Chart1, Mouse(MouseButtons.Right, pt)));
                    cms.Show(v.c1Chart1, pt);
                    cms.Items.OfType<ToolStripTextBox>().First().Text = "118";
                    cms.Items.OfType<ToolStripTextBox>().Last().Text = "126";
                    cms.Close();
                });
                // Closing the menu must apply the typed range of 118 to 126 to AxisY.
                Assert.Equal(new[] { 118.0, 126.0 }, p.Ui(() => new[] { v.c1Chart1.ChartArea.AxisY.Min, v.c1Chart1.ChartArea.AxisY.Max }));
            }
            finally
            {
                // Choosing Auto releases the fixed range for the later tests.
                p.Ui(() =>
                {
                    menu.MouseDown(v.c1Chart1, Mouse(MouseButtons.Right, pt));
                    cms.Show(v.c1Chart1, pt);
                    cms.Items.Cast<ToolStripItem>().Single(i => i.Text == "Auto").PerformClick();
                    cms.Close();
                });
            }
        }

        /// <summary>Only zoomed entries are written; a reloaded one holds the full range and its zoom.</summary>
        [Fact]
        public void ZoomSettingsComeBackFromTheFile()
        {
            // 1.5 and 4.25 are exactly representable as float, so Assert.Equal can compare them
            // directly after the round trip.
            ZoomSetting zs = new ZoomSetting { zoomstart = 1.5f, zoomend = 4.25f };
            p.Ui(() =>
            {
                // Each call uses a new ZoomSettings, so the values read back cannot come from the
                // same instance's memory.
                new ZoomSettings().Set(7, "Page A", 2, zs);
                // Entry 3 keeps its default values, that is, it is unzoomed.
                new ZoomSettings().Set(7, "Page A", 3, new ZoomSetting());
            });
            ZoomSetting back = null, unzoomed = null;
            p.Ui(() =>
            {
                ZoomSettings s = new ZoomSettings();
                s.Get(7, "Page A", 2, ref back);
                s.Get(7, "Page A", 3, ref unzoomed);
                // Resetting entry 2 after the reads clears the test's saved zoom.
                s.Reset(7, "Page A", 2);
            });
            Assert.Equal(new[] { 1.5f, 4.25f }, new[] { back.zoomstart, back.zoomend });
            // The reloaded history has two steps, the full range starting at float.MinValue and
            // then the saved zoom; zoomidx 1 points at the saved zoom.
            Assert.Equal(1, back.zoomidx);
            Assert.Equal(new[] { float.MinValue, 1.5f }, back.zoomlist.Select(z => z.start));
            Assert.Equal(float.MinValue, unzoomed.zoomstart);
        }

        /// <summary>
        /// A site whose configuration has no colour regions takes them from its Regions.dat when its
        /// configuration is loaded (the first step of a site load); the view then lists them.
        /// </summary>
        [Fact]
        public void RegionsDatSeedsTheColourRegionsOfTheView()
        {
            // The file goes straight into the open site's folder and is deleted in finally.
            string dat = Path.Combine(p.SitePath, "Regions.dat");
            using (BinaryWriter bw = new BinaryWriter(File.Create(dat)))
            {
                bw.Write(0);
                // The values checked later are written in this order: chart ID, name "High",
                // enabled true, then 121.5 and 122.5, and finally the colour as ARGB; the other
                // values written are not checked.
                bw.Write(1); bw.Write((int)RegionsFile.ChartID.RMSVolts); bw.Write("High"); bw.Write(true); bw.Write(0);
                bw.Write(121.5f); bw.Write(122.5f); bw.Write(0f); bw.Write(0f); bw.Write(Color.Yellow.ToArgb());
            }
            // Load and refresh run together so the view rebuilds its region list; the same pair
            // runs again in finally once the file is gone.
            Action load = () => p.Ui(() => { p.Main.LoadSiteLoadConfig(); p.Main.RefreshOnLoadConfig(); });
            try
            {
                load();
                // Single requires exactly one region in the list.
                UViewConfigDef.ColorRegion r = p.Ui(() => Reach.Field<List<UViewConfigDef.ColorRegion>>(v, "m_RMSVoltsRegionList").Single());
                Assert.Equal("High", r.name);
                Assert.True(r.enable);
                Assert.Equal(new[] { 121.5f, 122.5f }, new[] { r.ymin, r.ymax });
                Assert.Equal(Color.Yellow.ToArgb(), r.color);
            }
            finally
            {
                File.Delete(dat);
                load();
            }
        }

        [Fact]
        public void DoubleClickOnThePlotSelectsTheEventAtThatTime()
        {
            // A double click with clicks set to 2 at record 16's point must leave the event log
            // grid's current row on the EvCurrSurge event.
            p.Ui(() => Reach.Call(v, "c1Chart1_MouseDoubleClick", v.c1Chart1, Mouse(MouseButtons.Left, At(Reach.T(16), A(16)), 2)));
            C1.Win.C1FlexGrid.C1FlexGrid grid = Reach.Field<C1.Win.C1FlexGrid.C1FlexGrid>(p.Main.EventLogForm, "gridEvents");
            Assert.Equal((int)SiteMaker.EvCurrSurge, p.Ui(() => Convert.ToInt32(grid.Rows[grid.Row]["EventID"])));
        }
    }
}
