using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SiteAnalyzer.Tests
{
    [Collection("Program")]
    public class SiteJobsTests
    {
        readonly ProgramFixture p;
        public SiteJobsTests(ProgramFixture p) { this.p = p; }

        [Fact]
        public void LoadSiteFillsEventTableAndFileList()
        {
            DataTable t = p.Ui(() => MainForm.GetDataTable("EventLogTable"));
            Assert.True(t.Rows.Count > 0);
            Assert.True(File.Exists(Path.Combine(p.SitePath, "SiteFolder.Lock")));
        }
    }
}
