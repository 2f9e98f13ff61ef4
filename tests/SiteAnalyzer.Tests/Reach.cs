using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using C1.Win.C1Chart;
using Xunit;

namespace SiteAnalyzer.Tests
{
    /// <summary>Reaches the views' own fields and handlers, as the user's clicks do, and reads their charts.</summary>
    static class Reach
    {
        const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, BF).GetValue(o); }

        public static void Set(object o, string name, object value) { o.GetType().GetField(name, BF).SetValue(o, value); }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethods(BF).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        public static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

        public static DateTime T(int hour) { return SiteMaker.Start.AddHours(hour); }

        public static ChartDataSeries Series(C1Chart ch, int s) { return ch.ChartGroups[0].ChartData.SeriesList[s]; }

        /// <summary>
        /// The series labelled label (in any chart group) is drawn at hours from..to and at no other
        /// time, and its last point at hour i holds f(i) (a time may come twice: a compressing view
        /// gives its bucket's min and max, an energy series starts from 0 at the range's start).
        /// </summary>
        public static void AssertSeries(C1Chart ch, string label, int from, int to, Func<int, double> f)
        {
            ChartDataSeries s = Enumerable.Range(0, ch.ChartGroups.Count).SelectMany(g => Enumerable.Range(0, ch.ChartGroups[g].ChartData.SeriesList.Count)
                .Select(k => ch.ChartGroups[g].ChartData.SeriesList[k])).Single(x => x.Label == label);
            var pts = Enumerable.Range(0, s.Length).Where(i => Convert.ToSingle(s.Y[i]) != float.MaxValue)
                .GroupBy(i => (DateTime)s.X[i], i => Convert.ToDouble(s.Y[i])).ToList();
            Assert.Equal(Enumerable.Range(from, to - from + 1).Select(T), pts.Select(g => g.Key));
            foreach (var g in pts)
                Assert.Equal(f((int)(g.Key - SiteMaker.Start).TotalHours), g.Last(), 1e-3);
        }

        /// <summary>
        /// Opens Waveform Summary and computes it, as its buttons do, and waits for the import thread
        /// to fill the table (emptied first, so that an earlier compute's rows are not taken).
        /// </summary>
        public static void ComputeWaveformSummary(ProgramFixture p)
        {
            WaveformSummary ws = p.Main.WaveformSummaryForm;
            DataTable t = Field<DataTable>(ws, "WaveformTable");
            p.Ui(() =>
            {
                t.Clear();
                Click(p.Main.UserControls, "butWaveformSummary_Click");
                Click(ws, "butComputeSummary_Click");
            });
            for (int i = 0; i < 100 && (Field<bool>(ws, "m_ImportActive") || p.Ui(() => t.Rows.Count) == 0); i++)
                Thread.Sleep(100);
        }
    }

    /// <summary>Equal within tol times the larger of the two.</summary>
    class Tol : IEqualityComparer<double>
    {
        readonly double tol;
        public Tol(double tol) { this.tol = tol; }
        public bool Equals(double a, double b) { return Math.Abs(a - b) <= tol * Math.Max(Math.Abs(a), Math.Abs(b)); }
        public int GetHashCode(double d) { return 0; }
    }
}
