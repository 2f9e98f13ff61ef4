using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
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

        const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        static readonly double R = Math.Sqrt(1.01 / 2);

        static object F(object o, string name) { return o.GetType().GetField(name, BF).GetValue(o); }

        static object Call(object o, string name, params object[] a)
        {
            return o.GetType().GetMethods(BF).First(m => m.Name == name && m.GetParameters().Length == a.Length).Invoke(o, a);
        }

        static string Text(object o, string control) { return ((Control)F(o, control)).Text; }

        static double Num(object o, string control) { return double.Parse(Text(o, control)); }

        static ChartDataSeries Series(C1Chart ch, int s) { return ch.ChartGroups[0].ChartData.SeriesList[s]; }

        /// <summary>ES1.lgd holds the Start snapshot, Snapshots.lgd the Snapshot event's.</summary>
        [Theory]
        [InlineData(SiteMaker.EvStart)]
        [InlineData(SiteMaker.EvSnapshot)]
        public void SnapshotShowsTheEventsSamplesWithRMSAndPowerOfThem(uint id)
        {
            Snapshot v = p.Main.SnapshotForm;
            p.Ui(() => v.SetSnapshotID((int)id));
            Assert.Equal("Event ID: " + id, Text(v, "labEventID"));
            float[][] volts = (float[][])F(v, "VoltVals");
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
                Call(p.Main.SnapshotForm, "butHarmonics_Click", null, EventArgs.Empty);
                ((ComboBox)F(h, "cmbChan")).SelectedIndex = 0;
                return Series((C1Chart)F(h, "c1Chart1"), 0);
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
                return ((System.Collections.IList)F(p.Main.m_DCWSnapshotForm, "m_DCWSnapshotList"))[0];
            });
            double[] x = Enumerable.Range(0, 768).Select(n => n / 100.0).ToArray();
            double dc = x.Average(), ac = Math.Sqrt(x.Select(a => (a - dc) * (a - dc)).Average());
            float[] dcs = (float[])F(item, "dc"), acs = (float[])F(item, "ac"), rip = (float[])F(item, "ripple");
            Assert.Equal(48 + dc, dcs[0], 0.001);
            Assert.Equal(dc, dcs[1], 0.001);
            Assert.Equal(ac, acs[0], 0.001);
            Assert.Equal(ac, acs[1], 0.001);
            Assert.Equal(ac / (48 + dc) * 100, rip[0], 0.001);
            // At or below 10 A of mean current no ripple is given.
            Assert.Equal(float.MaxValue, rip[1]);
            Assert.Equal(x.Select(a => (48 + a) * a).Average() / 1000, (float)F(item, "kwatt"), 0.0001);
        }

        /// <summary>
        /// The swell's middle two cycles are at 1.5 times: the top chart's half-cycle RMS of L1-N
        /// (A 120) is exported through the split view's top chart.
        /// </summary>
        [Fact]
        public void WaveformChartSplitsAndExportsTheTopChartsRMS()
        {
            SwellSnapshot v = p.Main.SwellSnapshotForm;
            string csv = Path.Combine(ProgramFixture.NewFolder("swell"), "top.csv");
            p.Ui(() =>
            {
                v.SetSnapshotID((int)SiteMaker.EvSwell);
                ((CheckBox)F(v, "chkChan3")).Checked = true;
                Call(v, "butSplit_Click", null, EventArgs.Empty);
                v.GetType().GetField("m_DestFile", BF).SetValue(v, csv);
            });
            try
            {
                Assert.True((bool)F(v, "m_SplitMode"));
                Assert.Equal(1, ((C1Chart)F(v, "c1Chart2")).ChartGroups[0].ChartData.SeriesList.Count);
                p.Main.BeginInvoke(new Action(() => Call(v, "ExportTopChartData")));
                CloseWhenWritten(csv);
                double a = 120 * R;
                Assert.Equal(new[] { "Time(ms),L1->N", Line(-8.333, a), Line(0, a * Math.Sqrt(1.625)), Line(8.333, 1.5 * a), Line(16.667, 1.5 * a), Line(25, 1.5 * a) },
                    File.ReadAllLines(csv));
            }
            finally
            {
                p.Ui(() =>
                {
                    Call(v, "butSplit_Click", null, EventArgs.Empty);
                    ((CheckBox)F(v, "chkChan3")).Checked = false;
                });
            }
        }

        static string Line(double t, double rms) { return t.ToString("0.000") + "," + rms.ToString("0.000"); }

        /// <summary>Waits for the export thread's file, then closes its status dialog.</summary>
        void CloseWhenWritten(string path)
        {
            for (int i = 0; i < 100 && !File.Exists(path); i++)
                Thread.Sleep(100);
            Thread.Sleep(300);
            p.Ui(() =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is ExportStatusDialog).ToList())
                    f.Close();
            });
        }

        /// <summary>
        /// Compute sums the Wye power of the three phases (kVA 2.636 in the first cycle, 2.25 times
        /// that in the swell) and gives the L-L RMS deviation; the export mark goes to WCS.dat and
        /// comes back after the site's views are imported again.
        /// </summary>
        [Fact]
        public void WaveformSummaryComputesAndKeepsExportMarksInWCS()
        {
            WaveformSummary v = p.Main.WaveformSummaryForm;
            DataTable t = (DataTable)F(v, "WaveformTable");
            p.Ui(() =>
            {
                Call(p.Main.UserControls, "butWaveformSummary_Click", null, EventArgs.Empty);
                Call(v, "butComputeSummary_Click", null, EventArgs.Empty);
            });
            for (int i = 0; i < 100 && ((bool)F(v, "m_ImportActive") || p.Ui(() => t.Rows.Count) == 0); i++)
                Thread.Sleep(100);
            DataRow r = p.Ui(() => t.Rows[0]);
            double kva = (130 * 10 + 160 * 11 + 180 * 12) * R * R / 1000;
            Assert.Equal((int)SiteMaker.EvSwell, (int)r["EventID"]);
            Assert.Equal(kva, (double)r["KVAStart"], 0.001);
            Assert.Equal(2.25 * kva, (double)r["KVAMax"], 0.001);
            Assert.Equal(50, (double)r["PPVRMSMaxDev"], 0.01);
            // The first window from 0 ms is half at 1 and half at 1.5 times.
            Assert.Equal((Math.Sqrt(1.625) - 1) * 100, (double)r["PPVRMSMinDev"], 0.01);

            string wcs = Path.Combine(p.SitePath, "WCS.dat");
            C1FlexGrid grid = (C1FlexGrid)F(v, "gridWaveforms");
            try
            {
                p.Ui(() =>
                {
                    grid.Row = 1;
                    grid.Rows[1]["Enabled"] = true;
                    object e = Activator.CreateInstance(typeof(RowColEventArgs), BF, null, new object[] { 1, grid.Cols["Enabled"].Index }, null);
                    Call(v, "gridWaveforms_AfterEdit", grid, e);
                });
                Assert.Equal(BitConverter.GetBytes((int)SiteMaker.EvSwell), File.ReadAllBytes(wcs));
                List<int> marks = p.Ui(() =>
                {
                    v.Import();
                    Call(v, "LoadExportList");
                    return (List<int>)F(v, "m_ExportList");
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
            var defs = (List<WaveformsNewChart.PageDef>)F(v, "m_PageDefs");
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
                    string site = UserControl1.GetSitePath();
                    Call(v, "SavePageDefsFile");
                    File.Move(Path.Combine(site, "PageDefs.cfg"), cfg);
                    defs.Clear();
                    Assert.Equal(0, (int)Call(v, "LoadPageDefs", cfg, false));
                    ((ComboBox)F(v, "cmbPageDefs")).SelectedItem = "Swell";
                    v.SetSnapshotID((int)SiteMaker.EvSwell);
                    return Series(((List<C1Chart>)F(v, "m_Charts"))[0], 0);
                });
                Assert.Equal("L1->N", s.Label);
                Assert.Equal(4 * SiteMaker.SPC, s.Length);
                Assert.All(Enumerable.Range(0, s.Length), n =>
                    Assert.Equal(SiteMaker.Sample(2, n) * (n >= SiteMaker.SPC && n < 3 * SiteMaker.SPC ? 1.5 : 1), Convert.ToDouble(s.Y[n]), 0.001));
            }
            finally
            {
                p.Ui(() =>
                {
                    defs.Clear();
                    defs.AddRange(saved);
                    v.SavePageDefs();
                    MainForm.SetWaveformPageDef(shown);
                    Call(v, "NewPageDefs");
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
            Assert.Equal(-2, p.Ui(() => (int)Call(v, "LoadPageDefs", cfg, false)));
            Assert.Empty((List<WaveformsNewChart.PageDef>)F(v, "m_PageDefs"));
            lock (p.Messages)
                Assert.Contains(p.Messages, m => m.StartsWith("Error: Waveform Capture Page Definitions are a later version"));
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
                p.Ui(() => v.SetSnapshotID((int)SiteMaker.EvStart));
                Assert.Equal("Event ID: " + SiteMaker.EvSnapshot, Text(v, "labEventID"));
                lock (p.Messages)
                    Assert.Contains(p.Messages, m => m.StartsWith("Warning: This event is being filtered by your date/time"));
            }
            finally { p.Ui(() => ((CheckBox)F(v, "chkDateTimeFilter")).Checked = false); }
        }

        /// <summary>Half-cycle RMS windows are a cycle long and step half a cycle: n cycles give 2n - 1 values.</summary>
        [Fact]
        public void SwellRMSIsPerCycleOrPerHalfCycle()
        {
            foreach (bool half in new[] { false, true })
            {
                SwellSnapshot.WaveformData wd = new SwellSnapshot.WaveformData();
                p.Ui(() =>
                {
                    SwellSnapshot.ImportSnapshot((int)SiteMaker.EvSwell, ref wd);
                    wd.ishalfcyclerms = half;
                    SwellSnapshot.ProcWaveformData(ref wd);
                });
                double a = 120 * R;
                Assert.Equal(a, wd.RMSVNominal[2], 0.001);
                Assert.Equal(half ? new[] { a, a * Math.Sqrt(1.625), 1.5 * a, 1.5 * a, 1.5 * a } : new[] { a, 1.5 * a, 1.5 * a },
                    wd.RMSVVals[2].Select(x => (double)x), new Tol(0.001));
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
            p.Ui(() => Call(v, "GetColumnOrder", args));
            Assert.Equal(Enumerable.Range(0, 23), (int[])args[0]);
        }

        class Tol : IEqualityComparer<double>
        {
            readonly double tol;
            public Tol(double tol) { this.tol = tol; }
            public bool Equals(double a, double b) { return Math.Abs(a - b) <= tol; }
            public int GetHashCode(double a) { return 0; }
        }
    }
}
