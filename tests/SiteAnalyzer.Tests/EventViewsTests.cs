/*
 * Drives the event views of the fixture's SiteMaker site on the UI thread through p.Ui and checks
 * their tables and chart series against SiteMaker's known events. Private controls and handlers
 * are reached by name through Reach. The views are shared by every test in the "Program"
 * collection, so any test that changes a filter, a radio button or the loaded site puts it back in
 * a finally block. OnCopy is used for the checks that need altered files. It runs them on a copied
 * site and then reloads the fixture's own folder. The last tests work on raw log files: they write
 * binary Event.lgd records, patch bytes, and read converted files back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using C1.Win.C1Chart;
using SitePrep;
using Xunit;

namespace SiteAnalyzer.Tests
{
    /// <summary>
    /// Event Log, ITI (CBEMA), Transient Plot, Transients (with FreqAnalysis) and Field Notes on the
    /// fixture's SiteMaker site, then the rules they rest on.
    /// </summary>
    [Collection("Program")]
    public class EventViewsTests
    {
        readonly ProgramFixture p;
        public EventViewsTests(ProgramFixture p) { this.p = p; }

        /// <summary>
        /// Reads the private chart field named by chart from the view, then returns its series at
        /// the given index.
        /// </summary>
        static ChartDataSeries Series(object view, string chart, int series) { return Reach.Series(Reach.Field<C1Chart>(view, chart), series); }

        /// <summary>
        /// Chart values come back boxed, so they are converted before they are compared as doubles.
        /// </summary>
        static double Y(ChartDataSeries s, int i) { return Convert.ToDouble(s.Y[i]); }

        /// <summary>Loads a copy of the fixture's site, changed by prep, runs check, then loads the fixture's site again.</summary>
        void OnCopy(Action<string> prep, Action check)
        {
            // Every file but SiteFolder.Lock is copied into a new folder, so prep only ever edits
            // the copy and never the fixture's site.
            string dir = ProgramFixture.NewFolder("events");
            foreach (string f in Directory.GetFiles(p.SitePath))
                if (Path.GetFileName(f) != "SiteFolder.Lock")
                    File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            prep(dir);
            try
            {
                // The copy is loaded before check runs, and check runs on the UI thread through
                // p.Ui.
                p.LoadSite(dir);
                p.Ui(check);
            }
            finally
            {
                // Runs even when check throws, so later tests in the collection still see the
                // fixture's original site.
                p.LoadSite(p.SitePath);
            }
        }

        [Fact]
        public void EventLogListsEventsWithTypesChannelsAndParams()
        {
            // GetDataTable is static, but it is still called through p.Ui so the table is read on
            // the UI thread.
            DataTable t = p.Ui(() => MainForm.GetDataTable("EventLogTable"));
            // The Master AC Freq record is a marker, not an event: the other 11 are listed.
            Assert.Equal(SiteMaker.Events.Length - 1, t.Rows.Count);
            // Select filters the rows with a DataTable expression on EventID; an empty result
            // means the marker record never reached the table.
            Assert.Empty(t.Select("EventID = " + SiteMaker.EvACFreq));
            DataRow sag = t.Select("EventID = " + SiteMaker.EvSag)[0];
            Assert.Equal("RMS Sag", sag["EventType"]);
            Assert.Equal("L1->L2", sag["Channel"]);
            Assert.Equal(0.25f, (float)sag["TimeStampMS"]);
            // Boxed floats are compared as objects, so the columns must hold float values and not
            // doubles.
            Assert.Equal(new object[] { 96f, 150f, 120f, 80f }, new[] { sag["Param1"], sag["Param2"], sag["Param3"], sag["PeakPerc"] });
            DataRow tr = t.Select("EventID = " + SiteMaker.EvTrans2)[0];
            Assert.Equal("Transient", tr["EventType"]);
            Assert.Equal("L1->N", tr["Channel"]);
            Assert.Equal(new object[] { -300f, 30f, 270f, 120f, 0.5f, 1.0f }, new[] { tr["Param1"], tr["Param2"], tr["Param3"], tr["Param4"], tr["Shape"], tr["PeakShape"] });
            // PeakPerc is the peak over the nominal peak 120·√2 ≈ 169.706, so -300 gives about
            // -176.777 percent, checked to three places.
            Assert.Equal(-300 / (120 * Math.Sqrt(2)) * 100, (float)tr["PeakPerc"], 3);
            Assert.Equal("L1 Current", t.Select("EventID = " + SiteMaker.EvCurrSurge)[0]["Channel"]);
        }

        [Fact]
        public void CBEMAPlotsSagsSurgesAndTransientsByDurationAndPercentOfNominal()
        {
            ChartDataSeries s = p.Ui(() =>
            {
                // FillForm rebuilds the chart from the loaded events before series 0 is read.
                p.Main.CBEMAIticForm.FillForm();
                return Series(p.Main.CBEMAIticForm, "c1Chart1", 0);
            });
            // Time order: sag, surge, then the two transients (duration in microseconds).
            Assert.Equal(4, s.X.Length);
            // The transients' durations, 50e-6 and 30e-6, are smaller than the 1e-5 tolerance used
            // for the whole array.
            Assert.Equal(new double[] { 0.15, 80, 0.08, 115, 50e-6, 30e-6 },
                new double[] { Convert.ToDouble(s.X[0]), Y(s, 0), Convert.ToDouble(s.X[1]), Y(s, 1), Convert.ToDouble(s.X[2]), Convert.ToDouble(s.X[3]) }, new Tol(1e-5));
        }

        [Fact]
        public void TransientPlotShowsEachTransientsPeakPercentOnItsChannel()
        {
            ChartDataSeries[] s = p.Ui(() =>
            {
                // The plot is opened through the site panel's click handler, so the form is filled
                // the same way a user opens it.
                Reach.Click(p.Main.UserControls, "TransientPlot_Click");
                // Series 0 holds the first transient and series 2 holds the second (L1->N) one;
                // series 1 is not read.
                return new[] { Series(p.Main.TransientPlotForm, "c1Chart1", 0), Series(p.Main.TransientPlotForm, "c1Chart1", 2) };
            });
            // Colour coded: one series per voltage channel, at the event's time.
            Assert.Equal(SiteMaker.Ev(SiteMaker.EvTrans1).Time, (DateTime)s[0].X[0]);
            // 400 over 169.706 gives about 235.70 percent, at EvTrans1's time on the X axis.
            Assert.Equal(400 / (120 * Math.Sqrt(2)) * 100, Y(s[0], 0), 3);
            Assert.Equal(SiteMaker.Ev(SiteMaker.EvTrans2).Time, (DateTime)s[1].X[0]);
            Assert.Equal(-300 / (120 * Math.Sqrt(2)) * 100, Y(s[1], 0), 3);
            // Time: Duration puts them at their durations in ms (50 and 30 us); the Duration filter
            // 0.04 - 0.06 keeps the first alone, inside the X axis.
            TransientPlot v = p.Main.TransientPlotForm;
            // The form is shared, so the finally block restores DateTime mode and resets the zoom
            // whatever the assertions do.
            try
            {
                s = p.Ui(() =>
                {
                    Reach.Field<RadioButton>(v, "radDuration").Checked = true;
                    return new[] { Series(v, "c1Chart1", 0), Series(v, "c1Chart1", 2) };
                });
                // In Duration mode the X values are milliseconds: 50 µs gives 0.05 and 30 µs gives
                // 0.03.
                Assert.Equal(new[] { 0.05, 0.03 }, new[] { Convert.ToDouble(s[0].X[0]), Convert.ToDouble(s[1].X[0]) }, new Tol(1e-6));
                double[] ax = p.Ui(() =>
                {
                    Reach.Field<TextBox>(v, "txtMinDur").Text = "0.04";
                    Reach.Field<TextBox>(v, "txtMaxDur").Text = "0.06";
                    // The handler applies the min and max typed just before it, so the text has to
                    // be set first.
                    Reach.Click(v, "butSetDuration_Click");
                    s = new[] { Series(v, "c1Chart1", 0), Series(v, "c1Chart1", 2) };
                    Axis x = Reach.Field<C1Chart>(v, "c1Chart1").ChartArea.AxisX;
                    return new[] { x.Min, x.Max };
                });
                // The first transient at 0.05 falls in 0.04–0.06 and is kept; the second at 0.03
                // is dropped, which leaves series 2 empty.
                Assert.Equal(new[] { 1, 0 }, new[] { s[0].Length, s[1].Length });
                Assert.InRange(Convert.ToDouble(s[0].X[0]), ax[0], ax[1]);
            }
            finally
            {
                p.Ui(() =>
                {
                    Reach.Field<RadioButton>(v, "radDateTime").Checked = true;
                    Reach.Click(v, "butResetZoom_Click");
                });
            }
        }

        /// <summary>HF samples of event 6: 400 falling to 0 at sample 50; LF: 170 sin plus 200 from sample 64 (90 degrees).</summary>
        void AssertTransient6Drawn()
        {
            // Setting the event ID loads and draws that event's samples; both charts are read
            // afterwards.
            p.Main.TransientForm.SetEventID((int)SiteMaker.EvTrans1);
            ChartDataSeries hf = Series(p.Main.TransientForm, "c1Chart1", 0);
            ChartDataSeries lf = Series(p.Main.TransientForm, "c1Chart2", 0);
            Assert.Equal(500, hf.Y.Length);
            // A linear fall from 400 to 0 over 50 samples gives 200 at sample 25.
            Assert.Equal(new double[] { 400, 200, 0 }, new[] { Y(hf, 0), Y(hf, 25), Y(hf, 50) });
            Assert.Equal(512, lf.Y.Length);
            // 170·sin(90°) plus the 200 step makes 370 at sample 64.
            Assert.Equal(170 + 200, Y(lf, 64), 3);
        }

        [Fact]
        public void TransientsDrawsTheEventsSamplesFromHFEH()
        {
            // The helper touches the form's charts, so it runs through p.Ui.
            p.Ui(AssertTransient6Drawn);
        }

        [Fact]
        public void TransientsReadsTheSamplesFromHFDataFilesZipAlone()
        {
            OnCopy(dir =>
            {
                // The three HF files move into a subfolder, which is zipped with its entries at
                // the archive's root and then deleted, leaving only HFDataFiles.zip in the site.
                string zipdir = Path.Combine(dir, "zip");
                Directory.CreateDirectory(zipdir);
                foreach (string f in new[] { "HFEH.dat", "HFEL.dat", "HFEC.dat" })
                    File.Move(Path.Combine(dir, f), Path.Combine(zipdir, f));
                ZipFile.CreateFromDirectory(zipdir, Path.Combine(dir, "HFDataFiles.zip"));
                Directory.Delete(zipdir, true);
            }, AssertTransient6Drawn);
        }

        [Fact]
        public void FreqAnalysisOfTheLFWaveformPeaksAtTheLineFrequency()
        {
            ChartDataSeries s = p.Ui(() =>
            {
                // The LF analysis opens from the transient form, so the event is set first and its
                // samples are loaded before the button handler runs.
                p.Main.TransientForm.SetEventID((int)SiteMaker.EvTrans1);
                Reach.Click(p.Main.TransientForm, "butFreqVolts_Click");
                return Series(p.Main.FreqAnalysisForm, "c1Chart2", 0);
            });
            // The search starts at index 1 and never compares index 0, the bin that the 200 offset
            // from sample 64 raises.
            int peak = 1;
            for (int k = 1; k < s.Y.Length; k++)
                if (Y(s, k) > Y(s, peak))
                    peak = k;
            Assert.Equal(60.0, Convert.ToDouble(s.X[peak]), 3);
        }

        [Fact]
        public void FieldNoteSetAndDeletedIsReadBackFromFieldNotesLgd()
        {
            string fpath = Path.Combine(p.SitePath, FieldNotes.FIELDNOTES_FNAME);
            // Each call imports the file from disk afresh, so the counts show what was written and
            // not what the form holds in memory.
            Func<List<FieldNotesLogFile.FieldNote>> read = () =>
            {
                List<FieldNotesLogFile.FieldNote> list = new List<FieldNotesLogFile.FieldNote>();
                FileHeader fh = new FileHeader();
                // Fails the test if the import itself fails, rather than returning an empty list.
                Assert.True(FieldNotesLogFile.ImportFieldNotes(fpath, ref fh, list));
                return list;
            };
            DateTime dt = SiteMaker.Ev(SiteMaker.EvTrans1).Time;
            int before = read().Count;
            p.Ui(() => p.Main.FieldNotesForm.SetFieldNote((int)SiteMaker.EvTrans1, dt, "Note on the transient"));
            List<FieldNotesLogFile.FieldNote> notes = read();
            Assert.Equal(before + 1, notes.Count);
            Assert.Contains(notes, n => n.evid == SiteMaker.EvTrans1 && n.dt == dt && n.fieldnote == "Note on the transient");
            Assert.Equal("Note on the transient", p.Ui(() => p.Main.FieldNotesForm.GetFieldNote((int)SiteMaker.EvTrans1)));

            p.Ui(() =>
            {
                C1.Win.C1FlexGrid.C1FlexGrid grid = Reach.Field<C1.Win.C1FlexGrid.C1FlexGrid>(p.Main.FieldNotesForm, "gridFieldNotes");
                // Row 0 and the last (add-new) row are skipped; the last row whose EventID matches
                // becomes the selected row.
                for (int r = 1; r < grid.Rows.Count - 1; r++)
                    if (Convert.ToInt32(grid.Rows[r]["EventID"]) == SiteMaker.EvTrans1)
                        grid.Row = r;
                Reach.Click(p.Main.FieldNotesForm, "butDelete_Click");
            });
            // After the delete, the file must be back to its starting count with no note left for
            // EvTrans1.
            notes = read();
            Assert.Equal(before, notes.Count);
            Assert.DoesNotContain(notes, n => n.evid == SiteMaker.EvTrans1);

            // Delete on the empty add-new row at the bottom deletes nothing.
            p.Ui(() =>
            {
                C1.Win.C1FlexGrid.C1FlexGrid grid = Reach.Field<C1.Win.C1FlexGrid.C1FlexGrid>(p.Main.FieldNotesForm, "gridFieldNotes");
                grid.Row = grid.Rows.Count - 1;
                Reach.Click(p.Main.FieldNotesForm, "butDelete_Click");
            });
            Assert.Equal(before, read().Count);
        }

        [Fact]
        public void DateFilterKeepsEventsFromItsStartOnIncludingThatSecond()
        {
            // The event log form is shared, so the date filter checkbox is cleared in the finally
            // block for later tests.
            EventLog ev = p.Main.EventLogForm;
            try
            {
                // The surge at 04:00:00.500 is stored at 04:00:00: it is kept from 04:00:00 on.
                int n = p.Ui(() =>
                {
                    ev.SetStartEndDateTime(SiteMaker.Ev(SiteMaker.EvSurge).Time, SiteMaker.Ev(SiteMaker.EvStop).Time, true);
                    return Reach.Field<DataView>(ev, "EVTDataView").Count;
                });
                // Counting by Id works because SiteMaker's Ids rise with time; the surge's own
                // record is included even though its milliseconds put it after the filter's start
                // second.
                Assert.Equal(Array.FindAll(SiteMaker.Events, e => e.Id >= SiteMaker.EvSurge).Length, n);
            }
            finally
            {
                p.Ui(() => Reach.Field<System.Windows.Forms.CheckBox>(ev, "chkDateTimeFilter").Checked = false);
            }
        }

        [Fact]
        public void GoToDateTimeSelectsTheNearestEventCountingItsMilliseconds()
        {
            // 07:00:00.400 is 3600.275 s after event 6 (06:00:00.125) and 3600.35 s before event 7 (08:00:00.750).
            int id = p.Ui(() =>
            {
                EventLog ev = p.Main.EventLogForm;
                // GoToDateTime compares full times including milliseconds, so the nearer event 6
                // wins by 0.075 s over event 7.
                ev.GoToDateTime(SiteMaker.Start.AddHours(7).AddMilliseconds(400), 0);
                C1.Win.C1FlexGrid.C1FlexGrid grid = Reach.Field<C1.Win.C1FlexGrid.C1FlexGrid>(ev, "gridEvents");
                return Convert.ToInt32(grid.Rows[grid.Row]["EventID"]);
            });
            Assert.Equal((int)SiteMaker.EvTrans1, id);
        }

        [Fact]
        public void EventLogTextWrittenByToASCIIConvertsBackToTheSameRecords()
        {
            // evid, ms, type, chan, args: a Power Failure at 0 ms (a tab right after the seconds),
            // a Line Impedance, a Current Trigger with three values and a DCW Snapshot (no channel; its value ends the line).
            object[][] recs =
            {
                new object[] { 5u, 0u, EventLogFile.EventType.EVT_POWER_FAIL, 0, new[] { 0, 0, 0, 0 } },
                new object[] { 6u, 0u, EventLogFile.EventType.EVT_LINE_IMPED, 0, new[] { 10000, 2000, 3000, 4000 } },
                new object[] { 7u, 250u, EventLogFile.EventType.EVT_RMS_CURR_SURGE, 1, new[] { 50000, 100, 10000, 0 } },
                new object[] { 8u, 0u, EventLogFile.EventType.EVT_DCW_SNAPSHOT, -1, new[] { 3, 0, 0, 0 } },
            };
            // Three fresh folders: the binary source, its ASCII form, and the binary converted
            // back from that text.
            string src = ProgramFixture.NewFolder("eventbin"), txt = ProgramFixture.NewFolder("eventtxt"), dst = ProgramFixture.NewFolder("eventback");
            // Every record shares this time_t second, so only ms, type, channel and the arguments
            // tell them apart.
            uint t = Utils.DateTime2Time_T(SiteMaker.Start);
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(src, "Event.lgd"))))
            {
                EventLogFileHeader eh = new EventLogFileHeader();
                eh.m_EPAID = SiteMaker.EPAID; eh.m_SiteID = SiteMaker.SiteID; eh.m_EPAVersion = SiteMaker.Version; eh.m_Model = SiteMaker.Model;
                eh.WriteBinaryHeader(bw);
                foreach (object[] r in recs)
                {
                    // Each record is 44 bytes: time, ms and evid as uint, then type and channel as
                    // int, then four int arguments and two floats.
                    bw.Write(t); bw.Write((uint)r[1]); bw.Write((uint)r[0]); bw.Write((int)(EventLogFile.EventType)r[2]); bw.Write((int)r[3]);
                    foreach (int a in (int[])r[4])
                        bw.Write(a);
                    bw.Write(0f); bw.Write(0f);
                }
            }
            // Both conversions run on the UI thread; && means ToBinary runs only when ToASCII has
            // succeeded.
            Assert.True(p.Ui(() => EventLogFile.ToASCII(src, txt) && EventLogFile.ToBinary(txt, dst)));

            Dictionary<uint, int[]> back = new Dictionary<uint, int[]>();
            using (BinaryReader br = new BinaryReader(File.OpenRead(Path.Combine(dst, "Event.lgd"))))
            {
                // Skips the header that WriteBinaryHeader wrote (83 bytes as read here) to reach
                // the first 44-byte record.
                br.ReadBytes(83);
                while (br.BaseStream.Position < br.BaseStream.Length)
                {
                    uint time = br.ReadUInt32(), ms = br.ReadUInt32(), evid = br.ReadUInt32();
                    // Time is stored as an offset from t, so 0 means the same second as written.
                    int[] rec = { (int)(time - t), (int)ms, br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() };
                    // Skips the two trailing floats, which are not compared.
                    br.ReadBytes(8);
                    // Records are keyed by evid, so the assertions do not depend on the order of
                    // records in the converted file.
                    back[evid] = rec;
                }
            }
            Assert.Equal(new[] { 0, 0, (int)EventLogFile.EventType.EVT_POWER_FAIL, 0, 0, 0, 0, 0 }, back[5]);
            Assert.Equal(new[] { 0, 250, (int)EventLogFile.EventType.EVT_RMS_CURR_SURGE, 1, 50000, 100, 10000, 0 }, back[7]);
            Assert.Equal(new[] { 0, 0, (int)EventLogFile.EventType.EVT_DCW_SNAPSHOT, -1, 3, 0, 0, 0 }, back[8]);
        }

        [Fact]
        public void GetACFreqIsSixtyUntilTheMasterACFreqEventThenItsValue()
        {
            OnCopy(dir =>
            {
                // The Master AC Freq record (the second after the header) moved to 12:00 with 50.000 Hz.
                string fpath = Path.Combine(dir, EventLog.EVENTLOG_FNAME);
                byte[] b = File.ReadAllBytes(fpath);
                // With 44-byte records, this offset leaves Events.Length − 1 records after it,
                // which is the second record after the header.
                int rec = b.Length - (SiteMaker.Events.Length - 1) * 44;
                BitConverter.GetBytes(Utils.DateTime2Time_T(SiteMaker.Start.AddHours(12))).CopyTo(b, rec);
                // Offset 20 is the first int argument, after time, ms, evid, type and channel;
                // 50000 reads back as 50 Hz in the assertions.
                BitConverter.GetBytes(50000).CopyTo(b, rec + 20);
                File.WriteAllBytes(fpath, b);
            }, () =>
            {
                // An hour before the moved record, GetACFreq still returns the 60 Hz default.
                Assert.Equal(60f, EventLog.GetACFreq(SiteMaker.Start.AddHours(11)));
                // From the record's own second onward, the new value applies.
                Assert.Equal(50f, EventLog.GetACFreq(SiteMaker.Start.AddHours(12)));
                Assert.Equal(50f, EventLog.GetACFreq(SiteMaker.Start.AddHours(13)));
            });
        }
    }
}
