using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Microsoft.Win32;
using Xunit;

namespace SiteAnalyzer.Tests
{
    /// <summary>
    /// Monitor and DCW snapshots, Harmonics, Waveforms Chart/Summary/Custom on the fixture's
    /// SiteMaker site, then the rules they rest on. A snapshot's channel k holds
    /// A (sin + 0.1 sin 3x), so its RMS over whole cycles is A sqrt(1.01 / 2).
    /// </summary>
    [Collection("Program")]
    public class WaveformViewsTests
    {
        readonly ProgramFixture p;
        public WaveformViewsTests(ProgramFixture p) { this.p = p; }

        static readonly double R = Math.Sqrt(1.01 / 2);

        static string Text(object o, string control) { return Reach.Field<Control>(o, control).Text; }

        static double Num(object o, string control) { return double.Parse(Text(o, control)); }

        /// <summary>ES1.lgd holds the Start snapshot, Snapshots.lgd the Snapshot event's.</summary>
        [Theory]
        [InlineData(SiteMaker.EvStart)]
        [InlineData(SiteMaker.EvSnapshot)]
        public void SnapshotShowsTheEventsSamplesWithRMSAndPowerOfThem(uint id)
        {
            Snapshot v = p.Main.SnapshotForm;
            p.Ui(() => v.SetSnapshotID((int)id));
            Assert.Equal("Event ID: " + id, Text(v, "labEventID"));
            float[][] volts = Reach.Field<float[][]>(v, "VoltVals");
            for (int k = 0; k < 10; k++)
                Assert.Equal(Enumerable.Range(0, 3 * SiteMaker.SPC).Select(n => SiteMaker.Sample(k, n)), volts[k].Take(3 * SiteMaker.SPC));
            // Wye power: L1-G, L2-G, L3-G (channels 3, 6, 8, A 130, 160, 180) with L1-L3 currents (A 10, 11, 12), in phase.
            double[] av = { 130, 160, 180 };
            for (int l = 0; l < 3; l++)
            {
                Assert.Equal(av[l] * R, Num(v, "txtRMSV" + (l + 1)), 0.5);
                Assert.Equal((10 + l) * R, Num(v, "txtRMSI" + (l + 1)), 0.5);
                Assert.Equal(av[l] * (10 + l) * R * R / 1000, Num(v, "txtKVA" + (l + 1)), 0.001);
                Assert.Equal(av[l] * (10 + l) * R * R / 1000, Num(v, "txtKW" + (l + 1)), 0.001);
            }
            Assert.Equal((130 * 10 + 160 * 11 + 180 * 12) * R * R / 1000, Num(v, "txtTotalKVA"), 0.01);
            // Check data: the largest loop sum, L1-L2 + L3-L1 + L2-L3 = 0.9 (100 + 110 + 140) at the crest.
            Assert.Equal("315.00", Text(v, "txtCheckData"));
        }

        /// <summary>One cycle per transform: L1-L2 (A 100) has a 70.7 V fundamental and a 10 % third.</summary>
        [Fact]
        public void HarmonicsShowTheSnapshotsSpectrum()
        {
            Harmonics h = p.Main.HarmonicsForm;
            ChartDataSeries s = p.Ui(() =>
            {
                p.Main.SnapshotForm.SetSnapshotID((int)SiteMaker.EvSnapshot);
                Reach.Click(p.Main.SnapshotForm, "butHarmonics_Click");
                Reach.Field<ComboBox>(h, "cmbChan").SelectedIndex = 0;
                return Reach.Series(Reach.Field<C1Chart>(h, "c1Chart1"), 0);
            });
            Assert.Equal("Fundamental: 70.7 V    THD: 10.00 %", Text(h, "labFund"));
            Assert.Equal(3.0, Convert.ToDouble(s.X[1]));
            Assert.Equal(10.0, Convert.ToDouble(s.Y[1]), 0.01);
            Assert.All(Enumerable.Range(2, s.Length - 2), i => Assert.Equal(0.0, Convert.ToDouble(s.Y[i]), 0.01));
        }

        /// <summary>768 pairs 48 + n/100 V, n/100 A: mean, RMS about the mean, ripple and mean power.</summary>
        [Fact]
        public void DCWSnapshotComputesDCACRippleAndKW()
        {
            object item = p.Ui(() =>
            {
                p.Main.m_DCWSnapshotForm.SetSnapshotID((int)SiteMaker.EvDCW);
                return Reach.Field<System.Collections.IList>(p.Main.m_DCWSnapshotForm, "m_DCWSnapshotList")[0];
            });
            double[] x = Enumerable.Range(0, 768).Select(n => n / 100.0).ToArray();
            double dc = x.Average(), ac = Math.Sqrt(x.Select(a => (a - dc) * (a - dc)).Average());
            float[] dcs = Reach.Field<float[]>(item, "dc"), acs = Reach.Field<float[]>(item, "ac"), rip = Reach.Field<float[]>(item, "ripple");
            Assert.Equal(48 + dc, dcs[0], 0.001);
            Assert.Equal(dc, dcs[1], 0.001);
            Assert.Equal(ac, acs[0], 0.001);
            Assert.Equal(ac, acs[1], 0.001);
            Assert.Equal(ac / (48 + dc) * 100, rip[0], 0.001);
            // At or below 10 A of mean current no ripple is given.
            Assert.Equal(float.MaxValue, rip[1]);
            Assert.Equal(x.Select(a => (48 + a) * a).Average() / 1000, Reach.Field<float>(item, "kwatt"), 0.0001);

            // Without DCWSnapshots.lgd the event is drawn from the placeholder: all 768 samples 0.
            string lgd = Path.Combine(p.SitePath, "DCWSnapshots.lgd");
            File.Move(lgd, lgd + ".bak");
            try
            {
                item = p.Ui(() =>
                {
                    Reach.Click(p.Main.m_DCWSnapshotForm, "cmbSnapshotID_SelectedValueChanged");
                    return Reach.Field<System.Collections.IList>(p.Main.m_DCWSnapshotForm, "m_DCWSnapshotList")[0];
                });
                Assert.Equal(new float[] { 0, 0 }, Reach.Field<float[]>(item, "dc"));
                Assert.Equal(0, Reach.Field<float>(item, "kwatt"));
            }
            finally
            {
                File.Move(lgd + ".bak", lgd);
                p.Ui(() => Reach.Click(p.Main.m_DCWSnapshotForm, "cmbSnapshotID_SelectedValueChanged"));
            }
        }

        /// <summary>
        /// The swell's middle two cycles are at 1.5 times: the top chart's half-cycle RMS of L1-N
        /// (A 120) is exported through the split view's top chart. A Y range set on the chart (as
        /// its axis menu sets it) is there again after Load Site.
        /// </summary>
        [Fact]
        public void WaveformChartSplitsAndExportsTheTopChartsRMS()
        {
            SwellSnapshot v = p.Main.SwellSnapshotForm;
            string csv = Path.Combine(ProgramFixture.NewFolder("swell"), "top.csv");
            YAxisRangeMenu.AxisRange r = Reach.Field<YAxisRangeMenu.AxisRange[]>(v, "m_AxisRanges")[0];
            WaveformsNewChart wc = p.Main.WaveformsNewChartForm;
            var defs = Reach.Field<List<WaveformsNewChart.PageDef>>(wc, "m_PageDefs");
            string shown = MainForm.GetWaveformPageDef();
            p.Ui(() =>
            {
                v.SetSnapshotID((int)SiteMaker.EvSwell);
                Reach.Field<CheckBox>(v, "chkChan3").Checked = true;
                Reach.Click(v, "butSplit_Click");
                Reach.Set(v, "m_DestFile", csv);
            });
            try
            {
                Assert.True(Reach.Field<bool>(v, "m_SplitMode"));
                Assert.Equal(1, Reach.Field<C1Chart>(v, "c1Chart2").ChartGroups[0].ChartData.SeriesList.Count);
                p.Modal(() => Reach.Call(v, "ExportTopChartData"), "ExportStatusDialog", f => f.Close(), f => Reach.Field<Button>(f, "butOK").Enabled);
                double a = 120 * R;
                Assert.Equal(new[] { "Time(ms),L1->N", Line(-8.333, a), Line(0, a * Math.Sqrt(1.625)), Line(8.333, 1.5 * a), Line(16.667, 1.5 * a), Line(25, 1.5 * a) },
                    File.ReadAllLines(csv));
                p.Ui(() =>
                {
                    r.auto = false; r.min = "-200"; r.max = "200";
                    Reach.Call(v, "FillSnapshotChart");
                    // The site has a Waveforms > Custom page; the program is started again: the
                    // view empty and its ranges automatic until the site's are read.
                    defs.Add(new WaveformsNewChart.PageDef { name = "Volts" });
                    wc.SavePageDefs();
                    v.NewSite();
                    r.auto = true;
                });
                p.LoadSite(p.SitePath);
                YAxisRangeMenu.AxisRange saved = new YAxisRangeMenu.AxisRange();
                p.Ui(() =>
                {
                    YAxisRangeSettings file = new YAxisRangeSettings();
                    file.Load();
                    file.Get(SwellSnapshot.PAGEDEF_WAVEFORMS, 0, 0, ref saved);
                    v.SetSnapshotID((int)SiteMaker.EvSwell);
                    Reach.Field<CheckBox>(v, "chkChan3").Checked = true;
                });
                Assert.Equal(new[] { "-200", "200" }, new[] { saved.min, saved.max });
                Axis y = Reach.Field<C1Chart>(v, "c1Chart1").ChartArea.AxisY;
                Assert.Equal(new[] { -200.0, 200.0 }, p.Ui(() => new[] { y.Min, y.Max }));
            }
            finally
            {
                p.Ui(() =>
                {
                    r.auto = true;
                    Reach.Click(v, "butSplit_Click");
                    Reach.Field<CheckBox>(v, "chkChan3").Checked = false;
                    defs.RemoveAll(d => d.name == "Volts");
                    wc.SavePageDefs();
                    MainForm.SetWaveformPageDef(shown);
                    Reach.Call(wc, "NewPageDefs");
                });
            }
        }

        static string Line(double t, double rms) { return t.ToString("0.000") + "," + rms.ToString("0.000"); }

        /// <summary>
        /// Compute sums the Wye power of the three phases (kVA 2.636 in the first cycle, 2.25 times
        /// that in the swell) and gives the L-L RMS deviation; the export mark goes to WCS.dat and
        /// comes back after the site's views are imported again.
        /// </summary>
        [Fact]
        public void WaveformSummaryComputesAndKeepsExportMarksInWCS()
        {
            WaveformSummary v = p.Main.WaveformSummaryForm;
            Reach.ComputeWaveformSummary(p);
            DataRow r = p.Ui(() => Reach.Field<DataTable>(v, "WaveformTable").Rows[0]);
            double kva = (130 * 10 + 160 * 11 + 180 * 12) * R * R / 1000;
            Assert.Equal((int)SiteMaker.EvSwell, (int)r["EventID"]);
            Assert.Equal(kva, (double)r["KVAStart"], 0.001);
            Assert.Equal(2.25 * kva, (double)r["KVAMax"], 0.001);
            Assert.Equal(50, (double)r["PPVRMSMaxDev"], 0.01);
            // The first window from 0 ms is half at 1 and half at 1.5 times.
            Assert.Equal((Math.Sqrt(1.625) - 1) * 100, (double)r["PPVRMSMinDev"], 0.01);

            string wcs = Path.Combine(p.SitePath, "WCS.dat");
            C1FlexGrid grid = Reach.Field<C1FlexGrid>(v, "gridWaveforms");
            try
            {
                p.Ui(() =>
                {
                    grid.Row = 1;
                    grid.Rows[1]["Enabled"] = true;
                    object e = Activator.CreateInstance(typeof(RowColEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { 1, grid.Cols["Enabled"].Index }, null);
                    Reach.Call(v, "gridWaveforms_AfterEdit", grid, e);
                });
                Assert.Equal(BitConverter.GetBytes((int)SiteMaker.EvSwell), File.ReadAllBytes(wcs));
                List<int> marks = p.Ui(() =>
                {
                    v.Import();
                    Reach.Call(v, "LoadExportList");
                    return Reach.Field<List<int>>(v, "m_ExportList");
                });
                Assert.Equal(new[] { (int)SiteMaker.EvSwell }, marks);
            }
            finally { File.Delete(wcs); }
        }

        /// <summary>
        /// A page written to PageDefs.cfg by the view's own writer is read back by the import and
        /// drawn: its wave-shape chart holds L1-N of the swell, 1.5 times in its middle cycles.
        /// </summary>
        [Fact]
        public void WaveformsCustomDrawsAPageImportedFromPageDefsCfg()
        {
            WaveformsNewChart v = p.Main.WaveformsNewChartForm;
            string cfg = Path.Combine(ProgramFixture.NewFolder("pagedefs"), "PageDefs.cfg");
            var defs = Reach.Field<List<WaveformsNewChart.PageDef>>(v, "m_PageDefs");
            var saved = new List<WaveformsNewChart.PageDef>(defs);
            string shown = MainForm.GetWaveformPageDef();
            try
            {
                ChartDataSeries s = p.Ui(() =>
                {
                    WaveformsNewChart.PageDef pd = new WaveformsNewChart.PageDef { name = "Swell", title = "Swell page" };
                    pd.charts.Add(new WaveformsNewChart.ChartDef { content = WaveformsNewChart.CHART_WAVE_SHAPE });
                    pd.charts[0].vchans[2] = true;
                    defs.Clear();
                    defs.Add(pd);
                    string site = SitePanel.GetSitePath();
                    Reach.Call(v, "SavePageDefsFile");
                    File.Move(Path.Combine(site, "PageDefs.cfg"), cfg);
                    defs.Clear();
                    Assert.Equal(0, (int)Reach.Call(v, "LoadPageDefs", cfg, false));
                    Reach.Field<ComboBox>(v, "cmbPageDefs").SelectedItem = "Swell";
                    v.SetSnapshotID((int)SiteMaker.EvSwell);
                    return Reach.Series(Reach.Field<List<C1Chart>>(v, "m_Charts")[0], 0);
                });
                Assert.Equal("L1->N", s.Label);
                Assert.Equal(4 * SiteMaker.SPC, s.Length);
                Assert.All(Enumerable.Range(0, s.Length), n =>
                    Assert.Equal(SiteMaker.Sample(2, n) * (n >= SiteMaker.SPC && n < 3 * SiteMaker.SPC ? 1.5 : 1), Convert.ToDouble(s.Y[n]), 0.001));
                // The mouse over the first peak shows the view's tooltip: time, channel, value.
                string tip = p.Ui(() =>
                {
                    C1Chart ch = Reach.Field<List<C1Chart>>(v, "m_Charts")[0];
                    int x = 0, y = 0;
                    ch.ChartGroups[0].DataIndexToCoord(0, SiteMaker.SPC / 4, ref x, ref y);
                    Cursor.Position = ch.PointToScreen(new System.Drawing.Point(x, y));
                    Reach.Call(ch, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
                    return Reach.Field<ToolTip>(ch.ToolTip, "tip").GetToolTip(ch);
                });
                Assert.Equal(new[] { "L1->N", Convert.ToSingle(s.Y[SiteMaker.SPC / 4]).ToString("0.0") }, tip.Split('\n').Skip(1).Select(l => l.Split(' ')[0].Trim()));

                // An RMS chart with the DC voltage channel exports a DCV column for its values.
                string csv = Path.Combine(Path.GetDirectoryName(cfg), "rms.csv");
                p.Ui(() =>
                {
                    WaveformsNewChart.ChartDef rms = new WaveformsNewChart.ChartDef { content = WaveformsNewChart.CHART_RMS };
                    rms.vchans[2] = rms.vchans[10] = true;
                    defs[0].charts.Add(rms);
                    Reach.Click(v, "cmbPageDefs_SelectedIndexChanged");
                    Reach.Set(v, "m_DestFile", csv);
                });
                p.Modal(() => Reach.Call(v, "ExportWSCustomData", 1), "ExportStatusDialog", f => f.Close(), f => Reach.Field<Button>(f, "butOK").Enabled);
                string[] lines = File.ReadAllLines(csv);
                Assert.Equal("Time(ms),L1->N,Time(ms),DCV", lines[0]);
                Assert.All(lines, l => Assert.Equal(4, l.Split(',').Length));
                // The page goes back to its one chart, and the charts repaint before it is cleared.
                p.Ui(() =>
                {
                    defs[0].charts.RemoveAt(1);
                    Reach.Click(v, "cmbPageDefs_SelectedIndexChanged");
                });
                System.Threading.Thread.Sleep(500);
                p.Ui(() => v.Refresh());
            }
            finally
            {
                p.Ui(() =>
                {
                    defs.Clear();
                    defs.AddRange(saved);
                    v.SavePageDefs();
                    MainForm.SetWaveformPageDef(shown);
                    Reach.Call(v, "NewPageDefs");
                });
            }
        }

        /// <summary>A page file of another version is refused with a message, and no page is kept.</summary>
        [Fact]
        public void PageDefsOfAnotherVersionAreRefused()
        {
            WaveformsNewChart v = p.Main.WaveformsNewChartForm;
            string cfg = Path.Combine(ProgramFixture.NewFolder("pagedefs"), "PageDefs.cfg");
            File.WriteAllBytes(cfg, BitConverter.GetBytes(1));
            p.ClearMessages();
            Assert.Equal(-2, p.Ui(() => (int)Reach.Call(v, "LoadPageDefs", cfg, false)));
            Assert.Empty(Reach.Field<List<WaveformsNewChart.PageDef>>(v, "m_PageDefs"));
            Assert.True(p.WaitMessage("Error: Waveform Capture Page Definitions are a later version"));
        }

        /// <summary>
        /// As a site load does (NewSite, then FillForm once the files are read), each view binds its
        /// event list and shows its first event with data: the list's selection is only taken once
        /// its columns are set up.
        /// </summary>
        [Fact]
        public void FillingTheViewsShowsTheFirstEventOfEach()
        {
            p.Ui(() =>
            {
                p.Main.SnapshotForm.NewSite();
                p.Main.SnapshotForm.FillForm();
                p.Main.m_DCWSnapshotForm.NewSite();
                p.Main.m_DCWSnapshotForm.FillForm();
                p.Main.SwellSnapshotForm.NewSite();
                p.Main.SwellSnapshotForm.FillForm();
                p.Main.WaveformsNewChartForm.NewSite();
                p.Main.WaveformsNewChartForm.FillForm();
            });
            Assert.Equal("Event ID: " + SiteMaker.EvStart, Text(p.Main.SnapshotForm, "labEventID"));
            Assert.Equal("Event ID: " + SiteMaker.EvDCW, Text(p.Main.m_DCWSnapshotForm, "labEventID"));
            Assert.Equal("Event ID: " + SiteMaker.EvSwell, Text(p.Main.SwellSnapshotForm, "labEventID"));
            Assert.Equal("Event ID: " + SiteMaker.EvSwell, Text(p.Main.WaveformsNewChartForm, "labEventID"));
        }

        /// <summary>
        /// With the date filter on, the list keeps the snapshots in range and moves to the first of
        /// them; an event outside it is refused with a warning.
        /// </summary>
        [Fact]
        public void SnapshotDateFilterHidesEventsOutsideTheRange()
        {
            Snapshot v = p.Main.SnapshotForm;
            try
            {
                p.Ui(() =>
                {
                    v.SetSnapshotID((int)SiteMaker.EvStart);
                    v.SetStartEndDateTime(SiteMaker.Start.AddHours(5), SiteMaker.Start.AddHours(23), true);
                });
                Assert.Equal("Event ID: " + SiteMaker.EvSnapshot, Text(v, "labEventID"));
                p.ClearMessages();
                p.Ui(() => v.SetSnapshotID((int)SiteMaker.EvStart));
                Assert.Equal("Event ID: " + SiteMaker.EvSnapshot, Text(v, "labEventID"));
                Assert.True(p.WaitMessage("filters in Snapshots. Adjust your filters"));
            }
            finally { p.Ui(() => Reach.Field<CheckBox>(v, "chkDateTimeFilter").Checked = false); }
        }

        /// <summary>
        /// Without half-cycle RMS (the views' full-cycle choice) the windows step a whole cycle: the
        /// swell gives one value a cycle, not the 2n - 1 half-cycle values the split export shows.
        /// </summary>
        [Fact]
        public void SwellRMSIsPerWholeCycleWithoutHalfCycleRMS()
        {
            SwellSnapshot.WaveformData wd = new SwellSnapshot.WaveformData();
            p.Ui(() =>
            {
                SwellSnapshot.ImportSnapshot((int)SiteMaker.EvSwell, ref wd);
                wd.ishalfcyclerms = false;
                SwellSnapshot.ProcWaveformData(ref wd);
            });
            double a = 120 * R;
            Assert.Equal(a, wd.RMSVNominal[2], 0.001);
            Assert.Equal(new[] { a, 1.5 * a, 1.5 * a }, wd.RMSVVals[2].Select(x => (double)x), new Tol(1e-5));
        }

        /// <summary>
        /// A capture of 128 samples a cycle (twice the 64-point window): THD and Symm Comp at the
        /// last sample take the record's last whole cycle, every second sample of it.
        /// </summary>
        [Fact]
        public void SwellTHDAndSymmCompAtTheEndOfA128SampleCapture()
        {
            SwellSnapshot v = p.Main.SwellSnapshotForm;
            const int spc = 2 * SiteMaker.SPC, len = 4 * spc;
            Func<int, float[]> wave = a => Enumerable.Range(0, len).Select(n => (float)(a * (Math.Sin(2 * Math.PI * n / spc) + 0.1 * Math.Sin(6 * Math.PI * n / spc)))).ToArray();
            SwellSnapshot.WaveformData wd = new SwellSnapshot.WaveformData { spc = spc,
                VoltVals = Enumerable.Range(0, 10).Select(k => wave(100 + 10 * k)).ToArray(),
                CurrVals = Enumerable.Range(0, 6).Select(k => wave(10 + k)).ToArray() };
            SwellSnapshot.WaveformData shown = Reach.Field<SwellSnapshot.WaveformData>(v, "m_WD");
            try
            {
                p.Ui(() =>
                {
                    Reach.Set(v, "m_WD", wd);
                    Reach.Set(v, "m_THDChan", 0);
                    Reach.Set(v, "m_SymmCompChans", 0);
                    Reach.Call(v, "ComputeTHD", len - 1);
                    Reach.Call(v, "ComputeSymmComp", len - 1);
                });
                Assert.Equal("10.00%", Text(v, "txtTotalTHD"));
                // L1-N, L3-N (channels 3 and 8, A 130 and 180): RMS of the fundamental.
                Assert.Equal(new[] { "91.9", "127.3" }, new[] { Text(v, "txtVAMag"), Text(v, "txtVCMag") });
            }
            finally
            {
                p.Ui(() => Reach.Set(v, "m_WD", shown));
            }
        }

        /// <summary>
        /// The summary's column order is kept under the key that also holds its checkbox states;
        /// with only those states there, the grid keeps the fields' own order.
        /// </summary>
        [Fact]
        public void SummaryColumnsKeepTheFieldOrderWhenNoneIsSaved()
        {
            WaveformSummary v = p.Main.WaveformSummaryForm;
            string key = @"Software\Jalrono Monitoring Svc.\SiteAnalyzer\WaveformSummary\Columns";
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                foreach (string n in k.GetValueNames().Where(n => !n.StartsWith("chk") && !n.StartsWith("cmb")))
                    k.DeleteValue(n);
            int[] order = new int[0];
            object[] args = { order };
            p.Ui(() => Reach.Call(v, "GetColumnOrder", args));
            Assert.Equal(Enumerable.Range(0, 23), (int[])args[0]);
        }
    }
}
