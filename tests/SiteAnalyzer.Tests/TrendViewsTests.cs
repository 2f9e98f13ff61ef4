/*
 * Checks that the running program's trend views draw the expected series from the fixture's seeded
 * logs. Each test takes a form from the shared ProgramFixture and changes its zoom or controls
 * through p.Ui. It then compares chart series with values built from SiteMaker.Avg. A finally
 * block puts the form back to its default view, because the same form instances serve every test
 * in the collection.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace SiteAnalyzer.Tests
{
    /// <summary>
    /// Tests in the "Program" collection run one after another against one shared fixture, so any
    /// state a test leaves on a form is seen by the next test.
    /// </summary>
    [Collection("Program")]
    public class TrendViewsTests
    {
        readonly ProgramFixture p;
        public TrendViewsTests(ProgramFixture p) { this.p = p; }

        /// <summary>
        /// Builds expected values from SiteMaker.Avg with a base level, a channel number and a
        /// point index. Min and Max expectations are this value minus and plus one.
        /// </summary>
        static float A(float b, int chan, int i) { return SiteMaker.Avg(b, chan, i); }

        [Fact]
        public void RMSVoltsDrawsMinMaxAvgOfTheChannelInTheZoomedRange()
        {
            RMSVolts v = p.Main.RMSVoltsForm;
            // Zooming changes shared form state, so the finally block resets the zoom even when an
            // assertion throws.
            p.Ui(() => v.ZoomAdd(Reach.T(3), Reach.T(11)));
            try
            {
                Reach.AssertSeries(v.c1Chart1, "L1->L2 Min", 3, 11, i => A(120, 1, i) - 1);
                Reach.AssertSeries(v.c1Chart1, "L1->L2 Max", 3, 11, i => A(120, 1, i) + 1);
                Reach.AssertSeries(v.c1Chart1, "L1->L2 Avg", 3, 11, i => A(120, 1, i));
            }
            finally { p.Ui(() => Reach.Click(v, "butResetZoom_Click")); }
        }

        [Fact]
        public void RMSCurrentDrawsMinMaxAvgOfTheChannelInTheZoomedRange()
        {
            RMSCurrent v = p.Main.RMSCurrForm;
            // RMSCurrent's chart is fetched by field name through Reach.Field, where RMSVolts is
            // read directly through v.c1Chart1.
            C1Chart ch = Reach.Field<C1Chart>(v, "c1Chart1");
            p.Ui(() => v.ZoomAdd(Reach.T(5), Reach.T(20)));
            try
            {
                Reach.AssertSeries(ch, "L1 Current Min", 5, 20, i => A(10, 1, i) - 1);
                Reach.AssertSeries(ch, "L1 Current Max", 5, 20, i => A(10, 1, i) + 1);
                Reach.AssertSeries(ch, "L1 Current Avg", 5, 20, i => A(10, 1, i));
            }
            finally { p.Ui(() => Reach.Click(v, "butResetZoom_Click")); }
        }

        /// <summary>In multi-channel mode the Residual box draws the Residual log, RMSC6.</summary>
        [Fact]
        public void RMSCurrentResidualBoxDrawsTheResidualLog()
        {
            RMSCurrent v = p.Main.RMSCurrForm;
            C1Chart ch = Reach.Field<C1Chart>(v, "c1Chart1");
            CheckBox multi = Reach.Field<CheckBox>(v, "chkMultiChan"), resid = Reach.Field<CheckBox>(v, "chkResidual");
            // Multi-channel is checked before Residual, and the finally block unchecks them in the
            // reverse order before resetting the zoom.
            p.Ui(() => { v.ZoomAdd(Reach.T(5), Reach.T(20)); multi.Checked = true; resid.Checked = true; });
            try
            {
                Reach.AssertSeries(ch, "Residual Avg", 5, 20, i => A(10, 6, i));
            }
            finally { p.Ui(() => { resid.Checked = false; multi.Checked = false; Reach.Click(v, "butResetZoom_Click"); }); }
        }

        /// <summary>
        /// Each content shows the first peripheral (by file name) of its kind: the DW probe, read
        /// after PerDA1 and PerDC1, keeps its own kW bank (its 7th channel, logged in W).
        /// </summary>
        [Fact]
        public void PeripheralsDrawTheFirstProbeOfEachContent()
        {
            Periphs v = p.Main.PeriphsForm;
            C1Chart ch = Reach.Field<C1Chart>(v, "c1Chart1");
            try
            {
                // Each content switch redraws the chart, so each assertion must follow its own
                // cmbContentSet call; the "1 - " label prefix marks the first probe.
                p.Ui(() => v.cmbContentSet("DCW"));
                Reach.AssertSeries(ch, "1 - DW note - kW Avg", 0, 23, i => A(10, 7, i));
                p.Ui(() => v.cmbContentSet("AirP"));
                Reach.AssertSeries(ch, "1 - AP note - Max", 0, 23, i => A(1000, 1, i) + 1);
                p.Ui(() => v.cmbContentSet("DCV"));
                Reach.AssertSeries(ch, "1 - DC note - Min", 0, 23, i => A(10, 1, i) - 1);
            }
            finally { p.Ui(() => v.cmbContentSet("AirP")); }
        }

        /// <summary>A DA text log whose last line ends after its first value keeps that line, its other values missing.</summary>
        [Fact]
        public void PeripheralDATextLogKeepsALastLineCutShort()
        {
            // Invariant culture fixes the month/day order and separators, so the written
            // timestamps do not depend on the machine's culture.
            Func<int, string> t = h => Reach.T(h).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            string log = Path.Combine(ProgramFixture.NewFolder("perda"), "PerDA2.log");
            // A LogInterval header, then a full line with three tab-separated values, then a last
            // line holding only one value.
            File.WriteAllLines(log, new[] { ",,LogInterval:3600", t(1) + "\t1\t3\t2", t(2) + "\t4" });
            Periphs.PeriphItem item = new Periphs.PeriphItem();
            p.Ui(() => p.Main.PeriphsForm.ImportDCAASCII(log, item));
            // Both timestamps come back, so the short last line is kept rather than dropped.
            Assert.Equal(new[] { Reach.T(1), Reach.T(2) }, item.logvals.Select(e => e.dt));
            Assert.Equal(new[] { 1f, 3f, 2f }, item.logvals[0].vals.Take(3));
            // Values absent from the short line are filled with float.MaxValue, the same gap
            // marker the harmonic test filters out.
            Assert.Equal(new[] { 4f, float.MaxValue, float.MaxValue }, item.logvals[1].vals.Take(3));
        }

        /// <summary>Harmonic h is logged as fund / h: 100/h % of the fundamental, or fund / h in RMS.</summary>
        [Fact]
        public void HarmonicLogsAddAHarmonicInPercentAndRMSThenDeleteIt()
        {
            HarmonicLogs v = p.Main.HarmonicLogsForm;
            C1Chart ch = Reach.Field<C1Chart>(v, "c1Chart1");
            ListBox sel = Reach.Field<ListBox>(v, "listSelChans");
            p.Ui(() =>
            {
                Reach.Field<ComboBox>(v, "cmbChan").SelectedIndex = 0;
                Reach.Field<TextBox>(v, "txtHarmIdx").Text = "3";
                Reach.Click(v, "butAdd_Click");
            });
            // A flat trace keeps one point per compression bucket.
            ChartDataSeries pct = ch.ChartGroups[0].ChartData.SeriesList[0];
            Assert.Equal("L1-GH3", pct.Label);
            // Y values are read straight from the series, and float.MaxValue gaps are dropped
            // before comparing. For h = 3 each point should be 100/3 ≈ 33.333, checked to three
            // decimal places.
            float[] pcts = Enumerable.Range(0, pct.Length).Select(i => Convert.ToSingle(pct.Y[i])).Where(y => y != float.MaxValue).ToArray();
            Assert.NotEmpty(pcts);
            Assert.All(pcts, y => Assert.Equal(100f / 3, y, 3));
            // Switches the same series to RMS, where each point is the L1 average (base 120)
            // divided by 3.
            p.Ui(() => Reach.Click(v, "butRMSPerc_Click"));
            Reach.AssertSeries(ch, "L1-GH3", 0, 23, i => A(120, 1, i) / 3);
            p.Ui(() =>
            {
                // A second click returns to percent mode before deleting, so the form is left in
                // its starting mode.
                Reach.Click(v, "butRMSPerc_Click");
                sel.SelectedIndex = 0;
                Reach.Click(v, "butDelete_Click");
            });
            // Deleting the only selected harmonic must empty both the selection list and the
            // chart.
            Assert.Equal(0, sel.Items.Count);
            Assert.Equal(0, ch.ChartGroups[0].ChartData.SeriesList.Count);
        }

        /// <summary>A THD record holds fund, then 1 to 5; Total (the 3rd) is drawn in % of the fundamental.</summary>
        [Fact]
        public void THDDrawsTheTotalOfL1InPercentOfTheFundamental()
        {
            THD v = p.Main.THDForm;
            p.Ui(() => v.ZoomAdd(Reach.T(2), Reach.T(9)));
            try
            {
                // Expected Total is 300 divided by the fundamental average; for a fundamental of
                // 120 this gives 2.5 percent.
                Reach.AssertSeries(Reach.Field<C1Chart>(v, "c1Chart1"), "L1-G Total", 2, 9, i => 300f / A(120, 1, i));
            }
            finally { p.Ui(() => Reach.Click(v, "butResetZoom_Click")); }
        }
    }
}
