// Smoke test of the SiteMaker helper: the folder it writes has an Event.lgd the program's own
// reader (EventLogFile.ToASCII) parses. Runs, like the program, under MONO_IOMAP=all.
using System.IO;
using SitePrep;
using Xunit;

namespace SiteAnalyzer.Tests
{
    public class SiteMakerTests
    {
        [Fact]
        public void EventLogParses()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sitemaker-" + Path.GetRandomFileName());
            string outdir = dir + "-out";
            Directory.CreateDirectory(outdir);
            try
            {
                SiteMaker.Make(dir);
                Assert.True(EventLogFile.ToASCII(dir, outdir));
                string[] lines = File.ReadAllLines(Path.Combine(outdir, "Event.log"));
                // Six header lines, then one line per event.
                Assert.Equal(6 + SiteMaker.Events.Length, lines.Length);
                Assert.EndsWith("\t" + SiteMaker.EvSag + "\tRMS Sag\t1\t96\t150\t120", lines[6 + 3]);
            }
            finally
            {
                Directory.Delete(dir, true);
                Directory.Delete(outdir, true);
            }
        }
    }
}
