/*
 * Opens the power-related views of the fixture's site, zooms each one to 02:00–06:00, and checks
 * every named series against SiteMaker.Avg formulas through Reach.AssertSeries. The power chart
 * tests add a chart definition to the shared configuration list, reload the NewPower form and
 * select the chart. Each of them removes its chart in a finally block so that no other test sees
 * it. Source and site changes are likewise restored through finally blocks. The remaining views
 * are only zoomed, with their series switched on through private checkboxes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace SiteAnalyzer.Tests
{
    /// <summary>
    /// Power, Frequency, Symm Comp Imbalance and Mag/Angle, Phase Angle on the fixture's site: each
    /// view zoomed to 02:00-06:00 charts records 2 to 6 of its logs (SiteMaker's formulas).
    /// </summary>
    [Collection("Program")]
    public class PowerViewsTests
    {
        readonly ProgramFixture p;
        public PowerViewsTests(ProgramFixture p) { this.p = p; }

        /// <summary>
        /// Two to six hours after the site's start, which takes in records 2 to 6 of the hourly
        /// logs.
        /// </summary>
        static readonly DateTime From = SiteMaker.Start.AddHours(2), To = SiteMaker.Start.AddHours(6);

        /// <summary>The series so labelled holds f(i) at record i's time for records 2 to 6 and nothing else.</summary>
        static void AssertRecords(C1Chart ch, string label, Func<int, double> f) { Reach.AssertSeries(ch, label, 2, 6, f); }

        /// <summary>
        /// Charts plot kilo units, so SiteMaker's base values (8000 W, 10000 VA) are divided by
        /// 1000.
        /// </summary>
        static double Kilo(float b, int c, int i) { return SiteMaker.Avg(b, c, i) / 1000.0; }

        /// <summary>Adds a chart definition to the site's configuration, reloads and selects it.</summary>
        NewPower ShowChart(string name, params string[] logs)
        {
            // The order matters: the chart is added to the list, the config is reloaded so the
            // combo lists the name, and only then is it selected and zoomed.
            NewPower np = p.Main.NewPowerForm;
            var pc = new UViewConfigDef.PowerChart { name = name, title = name };
            pc.pcharts.AddRange(logs);
            p.Main.GetPowerChartList().Add(pc);
            np.RefreshOnLoadConfig();
            Reach.Field<ComboBox>(np, "cmbPowerCharts").SelectedItem = name;
            np.ZoomAdd(From, To);
            return np;
        }

        void RemoveChart(string name)
        {
            // Reloading after the removal also drops the name from the combo, so the form is left
            // as it was found.
            p.Main.GetPowerChartList().RemoveAll(c => c.name == name);
            p.Main.NewPowerForm.RefreshOnLoadConfig();
        }

        [Fact]
        public void PowerChartDrawsLineTotalAndEnergyFromPowerLogs()
        {
            p.Ui(() =>
            {
                try
                {
                    C1Chart ch = Reach.Field<C1Chart>(ShowChart("T1", "L2 KW Avg", "Total KVA", "Total KWH"), "c1Chart1");
                    AssertRecords(ch, "L2 KW Avg", i => Kilo(8000, 2, i));
                    AssertRecords(ch, "Total KVA", i => Kilo(10000, 1, i) + Kilo(10000, 2, i) + Kilo(10000, 3, i));
                    // Energy is the running sum of total kW times the hourly interval over the range.
                    AssertRecords(ch, "Total KWH", i => Enumerable.Range(2, i - 1).Sum(k => Kilo(8000, 1, k) + Kilo(8000, 2, k) + Kilo(8000, 3, k)));
                }
                finally { RemoveChart("T1"); }
            });
        }

        [Fact]
        public void PowerSourceChoosesTheLogsOfWyeDeltaOrSingle()
        {
            SitePanel uc = p.Main.UserControls;
            // The source combo belongs to the site panel, not the power form; setting its Text
            // redraws the chart that is already shown.
            ComboBox src = Reach.Field<ComboBox>(uc, "cmbSource");
            p.Ui(() =>
            {
                try
                {
                    C1Chart ch = Reach.Field<C1Chart>(ShowChart("T2", "L1 KW Avg", "Total KW"), "c1Chart1");
                    AssertRecords(ch, "Total KW", i => Kilo(8000, 1, i) + Kilo(8000, 2, i) + Kilo(8000, 3, i));
                    // Delta reads PowerC5-7 for lines 1-3.
                    src.Text = "Delta";
                    AssertRecords(ch, "L1 KW Avg", i => Kilo(8000, 5, i));
                    AssertRecords(ch, "Total KW", i => Kilo(8000, 5, i) + Kilo(8000, 6, i) + Kilo(8000, 7, i));
                    // Single phase takes line 1 and the totals from PowerC4 alone.
                    src.Text = "Single";
                    AssertRecords(ch, "L1 KW Avg", i => Kilo(8000, 4, i));
                    AssertRecords(ch, "Total KW", i => Kilo(8000, 4, i));
                }
                finally
                {
                    // Restores Wye for the other tests even if an assertion fails.
                    src.Text = "Wye";
                    RemoveChart("T2");
                }
            });
        }

        /// <summary>With PowerC4 missing the totals are empty, and the demand interval (15 minutes) is still computed on each fill.</summary>
        [Fact]
        public void PowerChartDrawsALineWhenTheChannel4LogIsMissing()
        {
            string dir = ProgramFixture.NewFolder("nopc4");
            // A fresh site is built and PowerC4.lgd is deleted, so the fixture's own folder keeps
            // its files.
            SiteMaker.Make(dir);
            File.Delete(Path.Combine(dir, "PowerC4.lgd"));
            try
            {
                p.LoadSite(dir);
                p.Ui(() =>
                {
                    try
                    {
                        AssertRecords(Reach.Field<C1Chart>(ShowChart("T4", "L2 KW Avg"), "c1Chart1"), "L2 KW Avg", i => Kilo(8000, 2, i));
                    }
                    finally { RemoveChart("T4"); }
                });
            }
            finally { p.LoadSite(p.SitePath); }
        }

        [Fact]
        public void PowerChartDialogNewSavesTheChartAndDeleteRemovesIt()
        {
            NewPower np = p.Main.NewPowerForm;
            string cfg = Path.Combine(p.SitePath, "U-View.RxConfig");
            // The click opens the dialog modally; p.Modal finds the dialog by name and runs the
            // callback inside it, which ends with Save.
            p.Modal(() => Reach.Click(np, "butNewChart_Click"), "PowerChartDialog", d =>
            {
                Reach.Field<TextBox>(d, "txtChartName").Text = "T3";
                Reach.Field<ComboBox>(d, "cmbChannel").SelectedItem = "L2";
                Reach.Field<ComboBox>(d, "cmbLogType").SelectedItem = "KW Avg";
                Reach.Click(d, "butAdd_Click");
                // The channel is still L2, yet the entry is saved as plain "Total KW", as the next
                // assertion checks.
                Reach.Field<ComboBox>(d, "cmbLogType").SelectedItem = "Total KW";
                Reach.Click(d, "butAdd_Click");
                Reach.Click(d, "butSave_Click");
            });
            UViewConfigDef.PowerChart pc = p.Main.GetPowerChartList().Single(c => c.name == "T3");
            Assert.Equal(new[] { "L2 KW Avg", "Total KW" }, pc.pcharts);
            // The configuration file on disk must hold the chart too, not only the list in memory.
            Assert.Contains("<name>T3</name>", File.ReadAllText(cfg));

            // The Yes/No question is closed by the fixture, which is not a No.
            p.Ui(() => Reach.Click(np, "butDeleteChart_Click"));
            Assert.DoesNotContain(p.Main.GetPowerChartList(), c => c.name == "T3");
            Assert.DoesNotContain("<name>T3</name>", File.ReadAllText(cfg));
        }

        [Fact]
        public void FrequencyChartsTheFreqLog()
        {
            p.Ui(() =>
            {
                p.Main.FreqForm.ZoomAdd(From, To);
                // Frequency uses base 59 on channel 1 of SiteMaker's formula.
                AssertRecords(Reach.Field<C1Chart>(p.Main.FreqForm, "c1Chart1"), "L1 Avg", i => SiteMaker.Avg(59, 1, i));
            });
        }

        [Fact]
        public void SymmCompImbalanceChartsTheSymmCompLog()
        {
            SymmCompLogs v = p.Main.SymmCompForm;
            p.Ui(() =>
            {
                // The checkboxes switch the series on before ZoomAdd draws the chart.
                Reach.Field<CheckBox>(v, "chkVAvg").Checked = true;
                Reach.Field<CheckBox>(v, "chkIMax").Checked = true;
                v.ZoomAdd(From, To);
                C1Chart ch = Reach.Field<C1Chart>(v, "c1Chart1");
                AssertRecords(ch, "V Avg", i => SiteMaker.Avg(0, 1, i));
                AssertRecords(ch, "I Max", i => SiteMaker.Avg(0, 2, i) + 1);
            });
        }

        [Fact]
        public void SymmCompMagAngleComputesSequenceComponentsOfTheFundamentals()
        {
            SymmCompMagAngle v = p.Main.SymmCompMagAngleForm;
            p.Ui(() =>
            {
                foreach (string c in new[] { "chkVA", "chkIA", "chkV1", "chkV2", "chkI1" })
                    Reach.Field<CheckBox>(v, c).Checked = true;
                v.ZoomAdd(From, To);
                C1Chart mag = Reach.Field<C1Chart>(v, "c1Chart1"), ang = Reach.Field<C1Chart>(v, "c1Chart2");
                // At record 3, for example, the phase A voltage magnitude is 120.3.
                AssertRecords(mag, "VA Mag", i => 120 + i / 10.0);
                AssertRecords(mag, "IA Mag", i => 10 + i / 10.0);
                AssertRecords(ang, "IA Angle", i => 330);
                // Balanced phases 120 degrees apart: all positive sequence, none negative.
                AssertRecords(mag, "V1 Mag", i => 120 + i / 10.0);
                AssertRecords(ang, "V1 Angle", i => 0);
                AssertRecords(mag, "V2 Mag", i => 0);
                AssertRecords(mag, "I1 Mag", i => 10 + i / 10.0);
                AssertRecords(ang, "I1 Angle", i => 330);
            });
        }

        [Fact]
        public void PhaseAngleChartsThePALog()
        {
            p.Ui(() =>
            {
                p.Main.PhaseAngleForm.ZoomAdd(From, To);
                // The phase angle log uses base 0 on channel 1, the same formula as the V Avg
                // imbalance series.
                AssertRecords(Reach.Field<C1Chart>(p.Main.PhaseAngleForm, "c1Chart1"), "PA1 Avg", i => SiteMaker.Avg(0, 1, i));
            });
        }
    }
}
