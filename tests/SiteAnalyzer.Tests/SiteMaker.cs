// Test helper: writes a small site folder (the files the tests read) with the program's
// own writers. The paths handed to HFDataFile are joined with "\\" as everywhere in the program, so
// on Linux it runs, like the readers, under MONO_IOMAP=all.
using System;
using System.Collections.Generic;
using System.IO;
using SitePrep;

namespace SiteAnalyzer.Tests
{
    /// <summary>
    /// Make(dir) writes one day of logs, Start to Start + 23 h, one record an hour after a leading
    /// interval record. Record i of channel c holds Avg(b, c, i) = b + c + i/10 as the average, with
    /// min = avg - 1 and max = avg + 1 (written min, max, avg) and b per file as below. Events,
    /// snapshots, HF data and field note follow the Events table.
    /// </summary>
    static class SiteMaker
    {
        public static readonly DateTime Start = new DateTime(2024, 3, 1);
        public const int Interval = 3600;
        public const int Records = 24;
        public const string EPAID = "G3-0001", SiteID = "SITE1", Version = "1.00", Model = "G3";
        public const string FieldNote = "Note on the sag";
        /// <summary>Samples per cycle of every snapshot; 3 cycles in a snapshot, 4 in the swell.</summary>
        public const int SPC = 64;
        public const float SwellPreBuff = 16.666667f;

        public const uint EvStart = 1, EvACFreq = 2, EvNominal = 3, EvSag = 4, EvSurge = 5, EvTrans1 = 6,
            EvTrans2 = 7, EvSnapshot = 8, EvSwell = 9, EvDCW = 10, EvCurrSurge = 11, EvStop = 12;

        /// <summary>One Event.lgd record; Chan is 0-based as stored.</summary>
        public class Event
        {
            public uint Id, Ms;
            public EventLogFile.EventType Type;
            public int Chan;
            public DateTime Time;
            public int[] Args;
            public float ShapeAvg, ShapePeak;

            public Event(uint id, EventLogFile.EventType type, int secs, uint ms, int chan, int a0, int a1, int a2, int a3, float shapeavg = 0, float shapepeak = 0)
            {
                Id = id; Type = type; Time = Start.AddSeconds(secs); Ms = ms; Chan = chan;
                Args = new int[] { a0, a1, a2, a3 }; ShapeAvg = shapeavg; ShapePeak = shapepeak;
            }
        }

        public static readonly Event[] Events =
        {
            new Event(EvStart, EventLogFile.EventType.EVT_START, 0, 0, 0, 0, 0, 0, 0),                 // snapshot in ES1.lgd
            new Event(EvACFreq, EventLogFile.EventType.EVT_MASTER_ACFREQ, 0, 0, 0, 60000, 0, 0, 0),    // 60.000 Hz
            new Event(EvNominal, EventLogFile.EventType.EVT_RMS_NOMINAL, 0, 0, 0, 120000, 0, 0, 0),    // chan 1, 120 V
            new Event(EvSag, EventLogFile.EventType.EVT_RMS_VOLT_SAG, 2 * 3600, 250, 0, 96000, 150, 120000, 0),     // chan 1: 96 V, 150 ms, nominal 120 V
            new Event(EvSurge, EventLogFile.EventType.EVT_RMS_VOLT_SURGE, 4 * 3600, 500, 1, 138000, 80, 120000, 0), // chan 2: 138 V, 80 ms
            new Event(EvTrans1, EventLogFile.EventType.EVT_HF_TRANSIENT, 6 * 3600, 125, 0, 400, 50, 90, 120000, 1.5f, 2.5f),   // chan 1: peak 400, dur 50, 90 deg
            new Event(EvTrans2, EventLogFile.EventType.EVT_HF_TRANSIENT, 8 * 3600, 750, 2, -300, 30, 270, 120000, 0.5f, 1.0f), // chan 3
            new Event(EvSnapshot, EventLogFile.EventType.EVT_SNAPSHOT, 10 * 3600, 0, 0, 0, 0, 0, 0),  // in Snapshots.lgd
            new Event(EvSwell, EventLogFile.EventType.EVT_SWELL_SNAPSHOT, 12 * 3600, 0, 0, 0, 0, 0, 0), // in SwellSnapshots.lgd
            new Event(EvDCW, EventLogFile.EventType.EVT_DCW_SNAPSHOT, 14 * 3600, 0, 0, 1, 0, 0, 0),   // periph 1, in DCWSnapshots.lgd
            new Event(EvCurrSurge, EventLogFile.EventType.EVT_RMS_CURR_SURGE, 16 * 3600, 0, 0, 50000, 100, 10000, 0), // chan 1: 50 A, 100 ms, nominal 10 A
            new Event(EvStop, EventLogFile.EventType.EVT_STOP, 24 * 3600 - 1, 0, 0, 0, 0, 0, 0),
        };

        public static Event Ev(uint id) { return Array.Find(Events, e => e.Id == id); }

        public static float Avg(float b, int chan, int rec) { return b + chan + rec / 10f; }

        /// <summary>Snapshot sample n of channel k (0-9 volts, 10-14 amps): A (sin + 0.1 sin 3x), A = 100 + 10k volts, k amps.</summary>
        public static float Sample(int k, int n)
        {
            double x = 2 * Math.PI * n / SPC;
            return (float)((k < 10 ? 100 + 10 * k : k) * (Math.Sin(x) + 0.1 * Math.Sin(3 * x)));
        }

        /// <summary>
        /// RMSV1-10 (b 120), RMSC1-6 (b 10, peak avg + 2), Freq1-3 (b 59, version 1), PowerC1-7 (VA b
        /// 10000, W b 8000, VAR b 6000, PF 0.7/0.9/0.8), PA1-9 (b 0), THDV1-6 (fund b 120, then 1 to 5),
        /// HarmonicsV1-6 (DC 0, fund b 120, harmonic h fund/h), SymmComp (V chan 1, I chan 2, b 0),
        /// FundVect (mag 120 + i/10 V, 10 + i/10 A; degrees 0, 240, 120, currents 30 behind), Per*1
        /// with note "XX note": AP (b 1000), DC (b 10), DA (b 2), DW (7 chans, b 10, the 7th in thousandths).
        /// </summary>
        public static void Make(string dir)
        {
            Directory.CreateDirectory(dir);

            for (int c = 1; c <= 10; c++)
                Log(dir, "RMSV" + c, 16, null, (bw, i) => Tri(bw, 120, c, i));
            for (int c = 1; c <= 6; c++)
                Log(dir, "RMSC" + c, 20, null, (bw, i) => { Tri(bw, 10, c, i); bw.Write(Avg(10, c, i) + 2); });
            for (int c = 1; c <= 3; c++)
                Log(dir, "Freq" + c, 16, bw => { bw.Write((short)ACFreqLogFile.ACFREQ_MARKER); bw.Write((short)1); }, (bw, i) => Tri(bw, 59, c, i));
            for (int c = 1; c <= 7; c++)
                Log(dir, "PowerC" + c, 52, null, (bw, i) =>
                {
                    Tri(bw, 10000, c, i); Tri(bw, 8000, c, i); Tri(bw, 6000, c, i);
                    bw.Write(0.7f); bw.Write(0.9f); bw.Write(0.8f);
                });
            for (int c = 1; c <= 9; c++)
                Log(dir, "PA" + c, 16, null, (bw, i) => Tri(bw, 0, c, i));
            for (int c = 1; c <= 6; c++)
            {
                Log(dir, "THDV" + c, 28, null, (bw, i) => { bw.Write(Avg(120, c, i)); for (int k = 1; k <= 5; k++) bw.Write((float)k); });
                Log(dir, "HarmonicsV" + c, 132, null, (bw, i) =>
                {
                    float fund = Avg(120, c, i);
                    bw.Write(0f);
                    bw.Write(fund);
                    for (int h = 2; h < 32; h++) bw.Write(fund / h);
                });
            }
            Log(dir, "SymmComp", 28, bw => bw.Write(1), (bw, i) => { Tri(bw, 0, 1, i); Tri(bw, 0, 2, i); });
            Log(dir, "FundVect", 52, bw => bw.Write(100), (bw, i) =>
            {
                for (int k = 0; k < 6; k++)
                {
                    bw.Write((k < 3 ? 120 : 10) + i / 10f);
                    bw.Write((float)((360 - 120 * (k % 3) - (k < 3 ? 0 : 30)) % 360));
                }
            });

            Log(dir, "PerAP1", 16, Note("AP"), (bw, i) => Tri(bw, 1000, 1, i));
            Log(dir, "PerDC1", 16, Note("DC"), (bw, i) => Tri(bw, 10, 1, i));
            Log(dir, "PerDA1", 16, Note("DA"), (bw, i) => Tri(bw, 2, 1, i));
            Log(dir, "PerDW1", 88, Note("DW"), (bw, i) =>
            {
                for (int c = 1; c <= 7; c++)
                {
                    float a = Avg(10, c, i), s = c == 7 ? 1000 : 1;
                    bw.Write((a - 1) * s); bw.Write((a + 1) * s); bw.Write(a * s);
                }
            });

            WriteEvents(dir);
            WriteWaveforms(dir);
            WriteHFData(dir);

            Event sag = Ev(EvSag);
            FieldNotesLogFile.FieldNote fn = new FieldNotesLogFile.FieldNote();
            fn.dt = sag.Time;
            fn.evid = (int)sag.Id;
            fn.fieldnote = FieldNote;
            FieldNotesLogFile.ExportFieldNotes(new List<FieldNotesLogFile.FieldNote> { fn }, Header(), Path.Combine(dir, "FieldNotes.lgd"));
        }

        static uint T(DateTime dt) { return Utils.DateTime2Time_T(dt); }

        static FileHeader Header()
        {
            FileHeader fh = new FileHeader();
            fh.m_EPAID = EPAID;
            fh.m_SiteID = SiteID;
            fh.m_EPAVersion = Version;
            fh.m_Model = Model;
            return fh;
        }

        /// <summary>Creates the file and writes the 80-byte header.</summary>
        static BinaryWriter Create(string dir, string fname)
        {
            BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(dir, fname)));
            Header().WriteBinaryHeader(bw);
            return bw;
        }

        /// <summary>Header, prefix, an interval record padded to recsize, then Records records.</summary>
        static void Log(string dir, string name, int recsize, Action<BinaryWriter> prefix, Action<BinaryWriter, int> rec)
        {
            using (BinaryWriter bw = Create(dir, name + ".lgd"))
            {
                if (prefix != null)
                    prefix(bw);
                bw.Write(0xFFFFFFFF);
                bw.Write(Interval);
                bw.Write(new byte[recsize - 8]);
                for (int i = 0; i < Records; i++)
                {
                    bw.Write(T(Start.AddSeconds(i * Interval)));
                    rec(bw, i);
                }
            }
        }

        static void Tri(BinaryWriter bw, float b, int chan, int rec)
        {
            float a = Avg(b, chan, rec);
            bw.Write(a - 1);
            bw.Write(a + 1);
            bw.Write(a);
        }

        /// <summary>Peripheral version 1 and a 32-byte note "XX note".</summary>
        static Action<BinaryWriter> Note(string type)
        {
            return bw =>
            {
                bw.Write(1);
                byte[] note = new byte[32];
                Utils.StrToByteArray(type + " note").CopyTo(note, 0);
                bw.Write(note);
            };
        }

        static void WriteEvents(string dir)
        {
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(dir, "Event.lgd"))))
            {
                EventLogFileHeader eh = new EventLogFileHeader();
                eh.m_EPAID = EPAID;
                eh.m_SiteID = SiteID;
                eh.m_EPAVersion = Version;
                eh.m_Model = Model;
                eh.WriteBinaryHeader(bw);
                foreach (Event e in Events)
                {
                    bw.Write(T(e.Time));
                    bw.Write(e.Ms);
                    bw.Write(e.Id);
                    bw.Write((int)e.Type);
                    bw.Write(e.Chan);
                    foreach (int a in e.Args)
                        bw.Write(a);
                    bw.Write(e.ShapeAvg);
                    bw.Write(e.ShapePeak);
                }
            }
        }

        /// <summary>
        /// From the 0x1234 marker on: version 3, SPC, rows of 15 samples (Sample times gain), then the
        /// pre-buffer time in ms; 6 + cycles * SPC * 60 + 4 bytes, the size the index files give.
        /// </summary>
        static void Wave(BinaryWriter bw, int cycles, float prebuff, Func<int, float> gain)
        {
            bw.Write((short)SnapshotFile.SNAPSHOT_MARKER);
            bw.Write((short)3);
            bw.Write((short)SPC);
            for (int n = 0; n < cycles * SPC; n++)
                for (int k = 0; k < 15; k++)
                    bw.Write(Sample(k, n) * gain(n));
            bw.Write(prebuff);
        }

        /// <summary>
        /// ES1.lgd holds the Start snapshot, Snapshots.lgd the EvSnapshot one (3 cycles each),
        /// SwellSnapshots.lgd the swell (4 cycles, the middle two at 1.5 times), DCWSnapshots.lgd 768
        /// pairs dcv 48 + n/100, dci n/100 of periph 1.
        /// </summary>
        static void WriteWaveforms(string dir)
        {
            using (BinaryWriter bw = Create(dir, "ES" + EvStart + ".lgd"))
                Wave(bw, 3, 0, n => 1);
            WriteWaveIndexed(dir, "Snapshots.lgd", EvSnapshot, 3, 0, n => 1);
            WriteWaveIndexed(dir, "SwellSnapshots.lgd", EvSwell, 4, SwellPreBuff, n => n >= SPC && n < 3 * SPC ? 1.5f : 1);
            using (BinaryWriter bw = Create(dir, "DCWSnapshots.lgd"))
            {
                bw.Write(1);
                bw.Write(EvDCW);
                bw.Write((uint)(10 + 768 * 8));
                bw.Write((short)SnapshotFile.SNAPSHOT_MARKER);
                bw.Write(T(Ev(EvDCW).Time));
                bw.Write((uint)1);
                for (int n = 0; n < 768; n++)
                {
                    bw.Write(48 + n / 100f);
                    bw.Write(n / 100f);
                }
            }
        }

        /// <summary>Header, an Int32 1, then the event id, the record size and the record.</summary>
        static void WriteWaveIndexed(string dir, string fname, uint evid, int cycles, float prebuff, Func<int, float> gain)
        {
            using (BinaryWriter bw = Create(dir, fname))
            {
                bw.Write(1);
                bw.Write(evid);
                bw.Write((uint)(6 + cycles * SPC * 60 + 4));
                Wave(bw, cycles, prebuff, gain);
            }
        }

        /// <summary>
        /// Version 2 files, one record per HF transient: HFEH 500 samples falling linearly from the
        /// event's peak to 0 at sample 50; HFEL 2 cycles of 170 sin at 256 per cycle, plus peak/2 over
        /// the 8 samples from the event's phase angle; HFEC current 1, 2 cycles of 10 sin at 128.
        /// </summary>
        static void WriteHFData(string dir)
        {
            HFEHDataFile eh = new HFEHDataFile(dir);
            HFELDataFile el = new HFELDataFile(dir);
            HFECDataFile ec = new HFECDataFile(dir);
            foreach (HFDataFile f in new HFDataFile[] { eh, el, ec })
            {
                f.OpenWrite();
                f.WriteHeader(EPAID, SiteID, Version, 2);
            }
            foreach (Event e in Events)
            {
                if (e.Type != EventLogFile.EventType.EVT_HF_TRANSIENT)
                    continue;
                HFDataFile.HFEHDataType hd = new HFDataFile.HFEHDataType();
                hd.EventID = (int)e.Id;
                hd.ChanNum = (ushort)(e.Chan + 1);
                hd.HFData = new short[500];
                for (int n = 0; n < 50; n++)
                    hd.HFData[n] = (short)(e.Args[0] * (50 - n) / 50);
                eh.WriteHFData(hd);

                HFDataFile.HFELDataType ld = new HFDataFile.HFELDataType();
                ld.EventID = (int)e.Id;
                ld.ChanNum = hd.ChanNum;
                ld.HFData = new float[512];
                int p = e.Args[2] * 256 / 360;
                for (int n = 0; n < 512; n++)
                    ld.HFData[n] = (float)(170 * Math.Sin(2 * Math.PI * n / 256)) + (n >= p && n < p + 8 ? e.Args[0] / 2 : 0);
                el.WriteHFData(ld);

                HFDataFile.HFECDataType cd = new HFDataFile.HFECDataType();
                cd.EventID = (int)e.Id;
                cd.ChanNum = 1;
                cd.HFData = new float[256];
                for (int n = 0; n < 256; n++)
                    cd.HFData[n] = (float)(10 * Math.Sin(2 * Math.PI * n / 128));
                ec.WriteHFData(cd);
            }
            eh.Close();
            el.Close();
            ec.Close();
        }
    }
}
