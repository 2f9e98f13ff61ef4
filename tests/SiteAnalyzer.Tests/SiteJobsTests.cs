using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using G3Live;
using Xunit;

namespace SiteAnalyzer.Tests
{
    /// <summary>The site jobs of SitePanel (JOBS.md 1-9) through the handlers the user starts them with.</summary>
    [Collection("Program")]
    public class SiteJobsTests
    {
        readonly ProgramFixture p;
        public SiteJobsTests(ProgramFixture p) { this.p = p; }

        /// <summary>
        /// The main form's site panel; the three helpers below read its controls on the UI thread,
        /// because the controls belong to that thread.
        /// </summary>
        SitePanel U { get { return p.Main.UserControls; } }
        string[] Listed() { return p.Ui(() => Reach.Field<ListBox>(U, "listBox1").Items.Cast<string>().ToArray()); }
        bool Enabled(string item) { return p.Ui(() => Reach.Field<ToolStripItem>(U, item).Enabled); }
        /// <summary>
        /// Sorted, so the comparisons hold whatever order Load Site filled the event table in.
        /// </summary>
        int[] EventIDs() { return p.Ui(() => MainForm.GetDataTable("EventLogTable").Rows.Cast<DataRow>().Select(r => (int)r["EventID"]).OrderBy(i => i).ToArray()); }

        [Fact]
        public void LoadSiteListsFilesAndEnablesViewsForDataPresent()
        {
            string[] listed = Listed();
            Assert.Contains("RMSV1.lgd", listed);
            Assert.Contains("PA9.lgd", listed);
            Assert.DoesNotContain("HFEH.dat", listed);
            Assert.DoesNotContain("Snapshots.lgd", listed);     // not in-house
            // The listing must already be in sorted order, not in directory order.
            Assert.Equal(listed.OrderBy(s => s).ToArray(), listed);
            Assert.True(Enabled("tspPhaseAngle") && Enabled("tspSymmComp") && Enabled("THD"));

            string dir = ProgramFixture.NewFolder("nopa");
            SiteMaker.Make(dir);
            // Removes every phase-angle log and SymmComp.lgd from a fresh site, so only those two
            // views lose their data while THD, Harmonics and power keep theirs.
            foreach (string f in Directory.GetFiles(dir, "PA*.lgd").Concat(new[] { Path.Combine(dir, "SymmComp.lgd") }))
                File.Delete(f);
            try
            {
                p.LoadSite(dir);
                Assert.DoesNotContain("PA1.lgd", Listed());
                Assert.False(Enabled("tspPhaseAngle"));
                Assert.False(Enabled("tspSymmComp"));
                Assert.True(Enabled("THD") && Enabled("Harmonics") && Enabled("tspNewPower"));
            }
            finally
            {
                // Reloads the fixture site so the tests that follow see its files and menus.
                p.LoadSite(p.SitePath);
            }
        }

        [Fact]
        public void SiteLockNamesTheUserAndAnotherUsersLockIsWarned()
        {
            Assert.Equal(new[] { Environment.UserName }, File.ReadAllLines(Path.Combine(p.SitePath, "SiteFolder.Lock")));
            // TestLock returns false here because the only name in the open site's lock is this
            // user's.
            Assert.False(p.Ui(() => (bool)Reach.Call(U, "TestLock", p.SitePath)));    // the open site, locked by this user only

            string dir = ProgramFixture.NewFolder("locked");
            File.WriteAllLines(Path.Combine(dir, "SiteFolder.Lock"), new[] { "someone" });
            bool refused = false;
            string msg = null;
            // TestLock meets a lock naming another user, so it shows LocksDialog. Answering Cancel
            // makes it return true, and the dialog's message lists the other user.
            p.Modal(() => refused = (bool)Reach.Call(U, "TestLock", dir), "LocksDialog",
                f => { msg = ((LocksDialog)f).m_Message; f.DialogResult = DialogResult.Cancel; });
            Assert.True(refused);
            Assert.StartsWith("This Site Folder is already open by the following users:\r\nsomeone\r\n", msg);
        }

        [Fact]
        public void DoubleClickOnABinaryLogWritesItsTextDumpToTemp()
        {
            // The dump left by an earlier run is read-only (checked at the end of this test), so
            // its attributes are reset before it is deleted.
            string dump = Path.Combine(Path.GetTempPath(), "RMSV1.log");
            if (File.Exists(dump))
            {
                File.SetAttributes(dump, FileAttributes.Normal);
                File.Delete(dump);
            }
            p.Ui(() =>
            {
                ListBox lb = Reach.Field<ListBox>(U, "listBox1");
                lb.SelectedItem = "RMSV1.lgd";
                Reach.Call(U, "listBox1_DoubleClick", lb, EventArgs.Empty);   // opening it fails quietly where nothing is registered
            });
            float a = SiteMaker.Avg(120, 1, 3);
            // Expected dump line for hour 3: time, then min (a - 1), max (a + 1) and average a,
            // each tab-separated with three decimals.
            string rec = SiteMaker.Start.AddHours(3).ToString("MMM dd, yy HH:mm:ss") + "\t" + (a - 1).ToString("0.000") + "\t" + (a + 1).ToString("0.000") + "\t" + a.ToString("0.000");
            Assert.Contains(rec, File.ReadAllLines(dump));
            Assert.True((File.GetAttributes(dump) & FileAttributes.ReadOnly) != 0);

            string dir = ProgramFixture.NewFolder("notemps");     // a temperature log with no entries yet
            // A header followed by a single zero int; the text file must still be created.
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(dir, "Temp1.lgd"))))
            {
                new SitePrep.FileHeader().WriteBinaryHeader(bw);
                bw.Write(0);
            }
            string empty = p.Ui(() => (string)Reach.Call(U, "GenerateTempLogfile", dir, "Temp1.lgd"));
            Assert.EndsWith("Temp1.log", empty);
            Assert.True(File.Exists(empty));
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(dir, "Freq1.lgd"))))   // and a frequency log
                new SitePrep.FileHeader().WriteBinaryHeader(bw);
            string freq = p.Ui(() => (string)Reach.Call(U, "GenerateTempLogfile", dir, "Freq1.lgd"));
            // A frequency log with a header only: the last line written is the column heading.
            Assert.Equal(",,Date/Time\tMin\tMax\tAverage", File.ReadAllLines(freq).Last());
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(dir, "PowerC1.lgd"))))   // a power record with no PF reading
            {
                new SitePrep.FileHeader().WriteBinaryHeader(bw);
                bw.Write(Utils.DateTime2Time_T(SiteMaker.Start));
                // The conditional expression is a float, so 12 floats follow the time: 1 to 9,
                // then float.MaxValue three times. The dump writes those three as empty fields,
                // which gives the trailing "\t\t\t".
                for (int k = 1; k <= 12; k++)
                    bw.Write(k <= 9 ? k : float.MaxValue);
            }
            string power = p.Ui(() => (string)Reach.Call(U, "GenerateTempLogfile", dir, "PowerC1.lgd"));
            Assert.EndsWith("\t1\t2\t3\t4\t5\t6\t7\t8\t9\t\t\t", File.ReadAllLines(power).Last());
        }

        [Fact]
        public void SplitSiteWritesOnlyTheRangeAndTheFolderLoadsAsASite()
        {
            string dest = ProgramFixture.NewFolder("split");
            DateTime start = SiteMaker.Start.AddHours(6), end = SiteMaker.Start.AddHours(12);
            string power8 = Path.Combine(p.SitePath, "PowerC8.lgd");   // a power channel that the converters also handle
            // A copy of PowerC1 as channel 8, so the split output of both files can be compared
            // byte for byte. It is deleted from the fixture site straight after the split.
            File.Copy(Path.Combine(p.SitePath, "PowerC1.lgd"), power8);
            p.Modal(() =>
            {
                ToolsDialog t = new ToolsDialog();
                Reach.Field<DateTimePicker>(t, "dtZoomStart").Value = start;
                Reach.Field<DateTimePicker>(t, "dtZoomEnd").Value = end;
                Reach.Field<TextBox>(t, "edDestPath").Text = dest;
                t.ButSplitSite_Click(null, EventArgs.Empty);
            }, "SplitSiteStatusDialog", f => f.Close(), f => Reach.Field<Button>(f, "butOK").Enabled);
            File.Delete(power8);
            Assert.Equal(File.ReadAllBytes(Path.Combine(dest, "PowerC1.lgd")), File.ReadAllBytes(Path.Combine(dest, "PowerC8.lgd")));

            List<DateTime> times = new List<DateTime>();
            // Skips the 80-byte header, then reads a uint time from each 16-byte record and skips
            // the other 12 bytes. Times of 0xFFFFFFFF are not collected.
            using (BinaryReader br = new BinaryReader(File.OpenRead(Path.Combine(dest, "RMSV1.lgd"))))
                for (br.ReadBytes(80); br.BaseStream.Position < br.BaseStream.Length; br.ReadBytes(12))
                {
                    uint t = br.ReadUInt32();
                    if (t != 0xFFFFFFFF)
                        times.Add(Utils.Time_T2DateTime(t));
                }
            // Hours 6 to 11: the start hour is kept and the end hour 12 is not.
            Assert.Equal(Enumerable.Range(6, 6).Select(h => SiteMaker.Start.AddHours(h)), times);   // start <= t < end
            try
            {
                p.LoadSite(dest);
                // Only the events inside the split range are kept.
                Assert.Equal(new[] { 6, 7, 8 }, EventIDs());
                Assert.Contains("PA9.lgd", Listed());
            }
            finally
            {
                p.LoadSite(p.SitePath);
            }
        }

        [Fact]
        public void ConfigMultiplierAsksForReloadAndExportImportRoundTrips()
        {
            string cfg = Path.Combine(p.SitePath, "U-View.RxConfig");
            string exported = Path.Combine(ProgramFixture.NewFolder("cfg"), "Exported.RxConfig");
            p.ClearMessages();
            try
            {
                p.Ui(() =>
                {
                    ConfigDialog dlg = new ConfigDialog();
                    dlg.Show();
                    Reach.Field<TextBox>(dlg, "edPhaseCurrMult").Text = "2.5";
                    // Leaving the box saves the multiplier into U-View.RxConfig and asks for a
                    // reload.
                    Reach.Click(dlg, "edPhaseCurrMult_Leave");
                    dlg.Close();
                });
                Assert.True(p.WaitMessage("You must reload the site for your changes to take effect."));
                Assert.Contains("<PhaseCurrMult>2.5</PhaseCurrMult>", File.ReadAllText(cfg));

                // Export saves the config as it stands; Import loads, refreshes and saves it as the site's.
                p.Ui(() => MainForm.Get().SaveConfig(exported));
                p.Ui(() => MainForm.SetPhaseCurrCorrConfig("1.0"));
                p.Ui(() => { MainForm.Get().LoadConfig(exported); MainForm.Get().RefreshOnLoadConfig(); MainForm.Get().SaveConfig(); });
                Assert.Equal("2.5", p.Ui(() => MainForm.GetPhaseCurrCorrConfig()));
                Assert.Contains("<PhaseCurrMult>2.5</PhaseCurrMult>", File.ReadAllText(cfg));
                // The refresh after loading a config reports its current multipliers.
                Assert.True(p.WaitMessage("The Current Multipliers in the Configuration are"));
            }
            finally
            {
                // Puts the multiplier back to 1.0 in the saved config and reloads, so the other
                // tests read unscaled currents.
                p.Ui(() => { MainForm.SetPhaseCurrCorrConfig("1.0"); MainForm.Get().SaveConfig(); });
                p.LoadSite(p.SitePath);
            }
        }

        [Fact]
        public void PowerSourceIsSavedWithTheSiteAndRestoredOnLoad()
        {
            string other = ProgramFixture.NewFolder("wye");
            SiteMaker.Make(other);
            // Reads the combo text anew on each call, after whichever site was loaded last.
            Func<string> source = () => p.Ui(() => Reach.Field<ComboBox>(U, "cmbSource").Text);
            try
            {
                // Setting the text alone changes the power source and writes it to the site
                // config.
                p.Ui(() => Reach.Field<ComboBox>(U, "cmbSource").Text = "Delta");
                Assert.Equal(SitePanel.PowerSourceType.DELTA, SitePanel.GetPowerSource());
                Assert.Contains("<PowerSource>Delta</PowerSource>", File.ReadAllText(Path.Combine(p.SitePath, "U-View.RxConfig")));
                // A freshly made site comes up as Wye, and reloading the fixture site brings back
                // its saved Delta.
                p.LoadSite(other);
                Assert.Equal("Wye", source());
                p.LoadSite(p.SitePath);
                Assert.Equal("Delta", source());
            }
            finally
            {
                p.Ui(() => Reach.Field<ComboBox>(U, "cmbSource").Text = "Wye");
            }
        }

        [Fact]
        public void DataMonitorReportsAGrownEventLog()
        {
            // Asked while Load Site fills the event table, the monitor finds nothing modified.
            bool midLoad = false;
            // Ors LogFileUpdated into midLoad at every row change, so one true result during the
            // load fails the test.
            DataRowChangeEventHandler ask = (s, e) => midLoad |= p.Main.EventLogForm.LogFileUpdated();
            DataTable table = MainForm.GetDataTable("EventLogTable");
            table.RowChanged += ask;
            p.LoadSite(p.SitePath);
            table.RowChanged -= ask;
            Assert.False(midLoad);

            string ev = Path.Combine(p.SitePath, "Event.lgd");
            byte[] orig = File.ReadAllBytes(ev);
            p.ClearMessages();
            try
            {
                // Grows Event.lgd by a copy of its last 44 bytes. The monitor runs on its own
                // thread, so the wait allows up to 15 seconds.
                using (FileStream fs = new FileStream(ev, FileMode.Append))
                    fs.Write(orig, orig.Length - 44, 44);
                Assert.True(p.WaitMessage("The data files have been modified.", 15000));
            }
            finally
            {
                // Restores the original log bytes and reloads, so the event table matches the file
                // again.
                File.WriteAllBytes(ev, orig);
                p.LoadSite(p.SitePath);
            }
        }

        [Fact]
        public void CloseWritesTheSettingsFilesAndReleasesTheLock()
        {
            string zoom = Path.Combine(p.SitePath, "ZoomSettings.cfg"), yaxis = Path.Combine(p.SitePath, "YAxisSettings.cfg");
            File.Delete(zoom);
            File.Delete(yaxis);
            try
            {
                // Calls the closing handler directly: the settings files are written and the lock
                // removed, but the form stays open.
                p.Ui(() => Reach.Call(p.Main, "MainForm_FormClosing", p.Main, new FormClosingEventArgs(CloseReason.UserClosing, false)));
                Assert.True(File.Exists(zoom) && File.Exists(yaxis));
                Assert.False(File.Exists(Path.Combine(p.SitePath, "SiteFolder.Lock")));
            }
            finally
            {
                // The form stays open for the other tests: its data monitor starts again.
                typeof(SitePanel).GetField("m_running", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
                Thread monitor = new Thread(SitePanel.DataMonitorThread);
                typeof(SitePanel).GetField("m_DataMonitorThread", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, monitor);
                monitor.Start();
                p.LoadSite(p.SitePath);
            }
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>The monitor stand-in serving folder on port; the client's port is set through G3Client.SetDefaultPort.</summary>
        static Process StartStandIn(string folder, int port)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(SiteJobsTests).Assembly.Location), "../../../../../stubs/MonitorStandIn/bin/Debug/net48/MonitorStandIn.exe");
            Process proc = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + folder + "\" " + port) { UseShellExecute = false, RedirectStandardError = true });
            proc.StandardError.ReadLine();      // written once it listens
            G3Client.SetDefaultPort(port);
            return proc;
        }

        [Fact]
        public void SyncCopiesTheMonitorSiteByteForByteMergesFieldNotesAndLoadsIt()
        {
            string mon = ProgramFixture.NewFolder("monitor"), dest = ProgramFixture.NewFolder("synced");
            SiteMaker.Make(mon);
            byte[] rmsv1 = File.ReadAllBytes(Path.Combine(mon, "RMSV1.lgd"));
            File.WriteAllBytes(Path.Combine(dest, "RMSV1.lgd"), rmsv1.Take(200).ToArray());    // a partly copied file is resumed
            Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
            string notes = File.ReadAllText(Path.Combine(mon, "FieldNotes.lgd"), latin1);
            // Latin-1 on both read and write maps each byte to one char, so only the note text
            // changes.
            File.WriteAllText(Path.Combine(dest, "FieldNotes.lgd"), notes.Replace(SiteMaker.FieldNote, "Other sag note!"), latin1);
            Process standin = StartStandIn(mon, FreePort());
            try
            {
                // Answers FieldNotesExistsDialog with Merge on another task while Modal drives
                // SyncDialog. Waiting on it makes sure the merge has been answered before the
                // checks.
                Task merge = Task.Run(() => p.Answer("FieldNotesExistsDialog", f => Reach.Click(f, "butMerge_Click")));
                p.Modal(() => Reach.Click(U, "tspSync_Click"), "SyncDialog", f =>
                {
                    Reach.Field<ComboBox>(f, "cmbSystemID").Text = "127.0.0.1";
                    Reach.Click(f, "butConnect_Click");
                    Reach.Field<TextBox>(f, "edDestination").Text = dest;
                    Reach.Click(f, "edDestination_Leave");
                    Reach.Click(f, "butSync_Click");
                });
                merge.Wait();

                // Every file except the field notes must match byte for byte; the field notes are
                // merged instead.
                foreach (string src in Directory.GetFiles(mon).Where(s => Path.GetFileName(s) != "FieldNotes.lgd"))
                    Assert.Equal(File.ReadAllBytes(src), File.ReadAllBytes(Path.Combine(dest, Path.GetFileName(src))));
                string merged = File.ReadAllText(Path.Combine(dest, "FieldNotes.lgd"));
                Assert.Contains("Other sag note!", merged);
                Assert.Contains(SiteMaker.FieldNote, merged);
                Assert.Equal(dest, SitePanel.GetSitePath());
                // The synced site is loaded, and its event table holds every SiteMaker event
                // except the AC frequency one.
                Assert.Equal(SiteMaker.Events.Where(e => e.Id != SiteMaker.EvACFreq).Count(), EventIDs().Length);
            }
            finally
            {
                standin.Kill();
                G3Client.SetDefaultPort(6606);
                MainForm.m_SyncState.connected = false;
                p.LoadSite(p.SitePath);
            }
        }

        [Fact]
        public void SyncIntoAnotherSitesFolderIsRefused()
        {
            string mon = ProgramFixture.NewFolder("monitor"), dest = ProgramFixture.NewFolder("other");
            SiteMaker.Make(mon);
            byte[] rmsv1 = File.ReadAllBytes(Path.Combine(mon, "RMSV1.lgd"));
            // Flips every bit of byte 100, so the destination's RMSV1.lgd is no longer a prefix of
            // the monitor's file.
            rmsv1[100] ^= 0xFF;
            File.WriteAllBytes(Path.Combine(dest, "RMSV1.lgd"), rmsv1);
            Process standin = StartStandIn(mon, FreePort());
            p.ClearMessages();
            try
            {
                // A sync state built as though Connect had succeeded, which skips SyncDialog's
                // connect step.
                SyncState state = new SyncState { connected = true, ipaddress = "127.0.0.1", siteid = SiteMaker.SiteID, sitepath = dest };
                p.Ui(() => Reach.Click(new SyncDialog { m_syncstate = state }, "butSync_Click"));
                Assert.True(p.WaitMessage("This is not the Site or Monitor that was originally downloaded.", 10000));
                // The refused sync copies nothing: the destination still holds only its own
                // RMSV1.lgd.
                Assert.Equal(new[] { "RMSV1.lgd" }, Directory.GetFiles(dest).Select(Path.GetFileName));
            }
            finally
            {
                standin.Kill();
                G3Client.SetDefaultPort(6606);
                p.LoadSite(p.SitePath);
            }
        }
    }
}
