/*
 * Loads a captured voltage and current waveform snapshot into per-channel sample arrays with
 * millisecond time stamps. The source is either a tab-separated text file or binary data, which
 * comes from a per-snapshot file or from a combined file indexed by m_SnapshotsList. Correction
 * factors and current inversion settings from MainForm are applied while loading. ProcWaveformData
 * then derives, in order, frequency points from filtered zero crossings, a per-cycle sample count
 * list (freqspc), and per-cycle RMS voltage, RMS current, kVA, kW, kVAR and power factor series,
 * all kept in a WaveformData. ProcWaveformDataTHD (with sync on) and ComputeVoltageDeviation read
 * freqspc and the RMS series, so ProcWaveformData has to run first. The static m_DCAEnable, set
 * during import, decides whether current channel 3 joins the total current and whether its series
 * holds a mean instead of an RMS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using ExcelLibrary.SpreadSheet;
using ExcelLibrary;
using C1.Win.C1List;
using C1.Win.C1SpellChecker;

namespace SiteAnalyzer
{
    public partial class SwellSnapshot : System.Windows.Forms.Form
    {
        #region Chart Data Import Methods

        /// <summary>
        /// Reads snapshot SnapshotID from ES&lt;id&gt;.lgd or, when that file is absent, from its
        /// record in SwellSnapshots.lgd. Returns 0 with the arrays filled, or -1 when no file
        /// exists, opening fails, the header is rejected or the ID has no usable record. Each
        /// sample row holds 10 voltages then 5 currents: 15 Int16 values in tenths (30 bytes) for
        /// format 0, or 15 floats (60 bytes) otherwise. spc keeps the caller's value unless the
        /// header is format 3 or later.
        /// </summary>
        public static int ImportBinarySnapshot(int SnapshotID, float acfreq, ref float[][] voltvals, ref float[][] currvals, ref double[] vptct, ref double[] cptct, ref float prebuffdur, ref int spc)
        {
            string SnapFileName = SitePanel.GetSitePath() + @"\ES" + SnapshotID.ToString() + ".lgd";
            string SnapsFileName = SitePanel.GetSitePath() + @"\SwellSnapshots.lgd";

            int ctFromHeader = 0;           // Count read from binary file header
            short FType = 0;
            Stream SNAPFILE = null;
            BinaryReader SnapFile = null;

            if (File.Exists(SnapFileName))
            {
                try
                {
                    SNAPFILE = Utils.MyFileOpen((SnapFileName), FileMode.Open, FileAccess.Read, FileShare.Read);
                    if (SNAPFILE == null)
                        return -1;
                    SnapFile = new BinaryReader(SNAPFILE);

                    if (SwellSnapshot.ReadBinaryHeader(SnapFile) < 0)
                    {
                        SnapFile.Close();
                        SNAPFILE.Close();
                        return -1;
                    }

                    // Check for binary file type (waveformcapture has format 4660) and version
                    FType = 0;
                    // A leading Int16 of 4660 marks a versioned file whose next Int16 is the
                    // format number. Without it the two bytes are given back by seeking, so sample
                    // rows start right after the generic header and FType stays 0.
                    if (SnapFile.ReadInt16() == 4660)
                    {
                        FType = SnapFile.ReadInt16();
                        if (FType >= 3) spc = SnapFile.ReadInt16();
                        if (spc <= 0) spc = DEFAULT_SPC;
                    }
                    else
                    {
                        SNAPFILE.Seek(-2, SeekOrigin.Current);
                    }

                    prebuffdur = 16.6666666f;
                    if (FType == 0)
                    {
                        // This is a format 0 binary file
                        ctFromHeader = (int)(SNAPFILE.Length - SNAPFILE.Position) / 30;
                    }
                    else
                    {
                        // This is a format 1 (or higher) binary file
                        ctFromHeader = (int)(SNAPFILE.Length - SNAPFILE.Position) / 60;
                        if (FType >= 0) prebuffdur = SitePrep.SnapshotFile.ReadPreBuffDur(ref SNAPFILE, ref SnapFile);
                    }
                }
                catch (Exception e1)
                {
                    Console.WriteLine(e1);
                    return -1;
                }
            }
            else if (File.Exists(SnapsFileName))
            {
                try
                {
                    SNAPFILE = Utils.MyFileOpen((SnapsFileName), FileMode.Open, FileAccess.Read, FileShare.Read);
                    if (SNAPFILE == null)
                        return -1;
                    SnapFile = new BinaryReader(SNAPFILE);

                    if (SwellSnapshot.ReadBinaryHeader(SnapFile) < 0)
                    {
                        SnapFile.Close();
                        SNAPFILE.Close();
                        return -1;
                    }
                }
                catch (Exception e1)
                {
                    Console.WriteLine(e1);
                    SnapFile.Close();
                    SNAPFILE.Close();
                    return -1;
                }
                // In the combined file a snapshot is located through its m_SnapshotsList entry
                // (eventid, offset, bsz), and this path reads the record's own marker, format and
                // optional spc.
                bool IDFound = false;
                try
                {
                    for (int ctle = 0; ctle < SwellSnapshot.m_SnapshotsList.Count; ctle++)
                    {
                        if (SwellSnapshot.m_SnapshotsList[ctle].eventid == SnapshotID)
                        {
                            IDFound = true;
                            int buffposInit = 8;
                            SNAPFILE.Seek(m_SnapshotsList[ctle].offset, SeekOrigin.Begin);
                            SnapFile.ReadInt16();
                            FType = SnapFile.ReadInt16();
                            if (FType >= 3)
                            {
                                spc = SnapFile.ReadInt16();
                                buffposInit += 2;
                            }
                            // The row count comes from the record size using the 60-byte float
                            // row, and a record that yields zero rows is treated as not found.
                            ctFromHeader = m_SnapshotsList[ctle].bsz / 60;
                            IDFound = ctFromHeader > 0;
                            long posPreAdd = SNAPFILE.Position;
                            // After the record header, seeking bsz - buffposInit lands on offset +
                            // bsz - 4 in both cases (offset + 4 + bsz - 8, or offset + 6 + bsz -
                            // 10 with spc). So the pre-buffer float is the last four bytes of the
                            // record. The position is then restored so sample rows are read from
                            // right after the record header.
                            SNAPFILE.Seek(m_SnapshotsList[ctle].bsz - buffposInit, SeekOrigin.Current);
                            prebuffdur = SnapFile.ReadSingle();
                            SNAPFILE.Seek(posPreAdd, SeekOrigin.Begin);
                            break;
                        }
                    }
                }
                catch (IOException e1)
                {
                    IDFound = false;
                    Console.WriteLine(e1);
                }
                if (!IDFound)
                {
                    SnapFile.Close();
                    SNAPFILE.Close();
                    return -1;
                }
            }
            else
            {
                return -1;
            }

            int ct = 0;
            // Only voltage channels 0 through 9 are filled from the file. currvals has five
            // measured channels plus index 5, which holds the running total current.
            voltvals = new float[CHARTIDX_TOTAL_KW][];
            for (int wfvit = 0; wfvit < CHARTIDX_TOTAL_KW; wfvit++) voltvals[wfvit] = new float[ctFromHeader];
            currvals = new float[6][];
            for (int wfvit = 0; wfvit < 6; wfvit++) currvals[wfvit] = new float[ctFromHeader];
            vptct = new double[ctFromHeader];
            cptct = new double[ctFromHeader];

            // Compute the timestamp for each waveform data sample
            float cvolt, cphase, cneut;

            // The factors are read once per import. Voltages are scaled by cvolt, current channels
            // 0-2 by cphase and channel 3 by cneut, while channel 4 keeps corr = 1.
            cphase = MainForm.GetPhaseCurrCorrVal();
            cneut = MainForm.GetNeutCurrCorrVal();
            cvolt = MainForm.GetVoltCorrection();

            try
            {
                while (ct < ctFromHeader)
                {
                    // Time in ms relative to the trigger is the row index over samples per second,
                    // minus the pre-buffer. With spc 64, acfreq 60 and prebuffdur 16.67, row 64
                    // gets 64/3840*1000 - 16.67 = 0 ms, so earlier rows are negative.
                    vptct[ct] = (((float)ct) / (((float)spc) * acfreq)) * 1000.0 - prebuffdur;
                    for (int vit = 0; vit < 10; vit++)
                    {
                        if (FType == 0)
                        {
                            voltvals[vit][ct] = SnapFile.ReadInt16() / 10f * cvolt;
                        }
                        else
                        {
                            float tmpi = SnapFile.ReadSingle();
                            // A NaN voltage is skipped, leaving that sample at the array default
                            // of zero.
                            if (!float.IsNaN(tmpi))
                            {
                                voltvals[vit][ct] = tmpi * cvolt;
                            }
                        }
                    }

                    cptct[ct] = (((float)ct) / (((float)spc) * acfreq)) * 1000f - prebuffdur;
                    currvals[5][ct] = 0;        // initialize total current to zero
                    // The total current sums channels 0 to 3, or only 0 to 2 when m_DCAEnable is
                    // set, and channel 4 is never included. Inversion is applied before summing,
                    // so an inverted channel enters the total with its sign flipped.
                    int cit_end = 4;
                    if (m_DCAEnable) cit_end--;
                    for (int cit = 0; cit < 5; cit++)
                    {
                        float tmpv = 0, corr = 1;
                        if (cit < 3)
                        {
                            corr = cphase;
                        }
                        else if (cit == 3)
                        {
                            corr = cneut;
                        }

                        if (FType == 0)
                        {
                            tmpv = SnapFile.ReadInt16() / 10f * corr;
                        }
                        else
                        {
                            tmpv = SnapFile.ReadSingle() * corr;
                        }
                        if (MainForm.GetInvCurrent(cit))
                        {
                            tmpv *= -1;
                        }
                        currvals[cit][ct] = tmpv;
                        if (cit < cit_end)
                            currvals[5][ct] += tmpv;
                    }
                    ct++;
                }
            }
            catch (Exception e1)
            {
                // A read failure part way through is only logged: rows not yet read stay zero and
                // the method still returns 0.
                Console.WriteLine(e1.ToString());
            }
            SnapFile.Close();
            SNAPFILE.Close();

            return 0;
        }

        /// <summary>
        /// Reads ES&lt;id&gt;.dat in two passes. The first counts data rows (non-blank lines not
        /// starting with a comma) and picks up a ",,Pre-Buff Dur:" line. The second parses each
        /// data row as 10 voltage fields then 5 current fields. Returns -1 when no data rows are
        /// counted, which also happens when opening throws an IOException, since that is caught and
        /// ct stays 0. Samples per cycle are fixed at 64 here.
        /// </summary>
        public static int ImportASCIISnapshot(int SnapshotID, float acfreq, ref float[][] voltvals, ref float[][] currvals, ref double[] vptct, ref double[] cptct, ref float prebuffdur)
        {
            string chartFName = SitePanel.GetSitePath() + @"\ES" + SnapshotID.ToString() + ".dat";
            StreamReader SnapFile = null;

            // First parse the file to determine how many points it has
            int ct = 0;
            prebuffdur = 16.6666666F;
            try
            {
                SnapFile = new StreamReader(chartFName);
                string InStr = SnapFile.ReadLine();
                while (InStr != null)
                {
                    InStr = InStr.Trim();
                    if ((InStr != "") && (InStr.Substring(0, 1) != ","))
                    {
                        ct++;
                    }
                    else if (InStr.StartsWith(",,Pre-Buff Dur:"))
                    {
                        // The text after the last colon is parsed with Convert.ToSingle, so it
                        // follows the current culture's number format.
                        prebuffdur = Convert.ToSingle(InStr.Substring(InStr.LastIndexOf(':') + 1));
                    }
                    InStr = SnapFile.ReadLine();
                }
            }
            catch (System.IO.IOException e1)
            {
                Console.WriteLine(e1);
            }
            finally
            {
                if (SnapFile != null) SnapFile.Close();
            }

            if (ct == 0) { return -1; }
            // A zero pre-buffer falls back to one cycle in ms: at 50 Hz, 1/50*1000 = 20.
            if (prebuffdur == 0) prebuffdur = 1f / acfreq * 1000;

            int spc = 64;                 // Volt samples/waveform capture
            int spci = 64;

            voltvals = new float[CHARTIDX_TOTAL_KW][];
            for (int wfvit = 0; wfvit < CHARTIDX_TOTAL_KW; wfvit++) voltvals[wfvit] = new float[ct];
            currvals = new float[6][];
            for (int wfvit = 0; wfvit < 6; wfvit++) currvals[wfvit] = new float[ct];
            vptct = new double[ct];
            cptct = new double[ct];

            // Now we read all of the points into the data arrays
            SnapFile = new StreamReader(chartFName);
            string InStrTmp;

            InStrTmp = SnapFile.ReadLine();
            ct = 0;

            // Compute the timestamp for each waveform data sample
            float cphase = MainForm.GetPhaseCurrCorrVal(),
                cneut = MainForm.GetNeutCurrCorrVal(),
                cvolt = MainForm.GetVoltCorrection();
            while (InStrTmp != null)
            {
                InStrTmp = InStrTmp.Trim();
                if ((InStrTmp != "") && (InStrTmp.Substring(0, 1) != ","))
                {
                    vptct[ct] = (((float)ct) / (((float)spc) * acfreq)) * 1000.0 - prebuffdur;
                    int bgn = 0, end = 0;
                    string subStr;
                    for (int vit = 0; vit < 10; vit++)
                    {
                        // Field bounds move from tab to tab, so every field after the first
                        // includes its leading tab, which Convert.ToSingle accepts as leading
                        // white space. For "120.1\t119.8", the fields are "120.1" and "\t119.8".
                        bgn = end; end = InStrTmp.IndexOf('\t', bgn + 1);
                        voltvals[vit][ct] = Convert.ToSingle(InStrTmp.Substring(bgn, end - bgn)) * cvolt;
                    }

                    cptct[ct] = (((float)ct) / (((float)spci) * acfreq)) * 1000f - prebuffdur;
                    currvals[5][ct] = 0;        // initialize total current to zero
                    int cit_end = 4;
                    if (m_DCAEnable) cit_end--;
                    for (int cit = 0; cit < 5; cit++)
                    {
                        bgn = end; end = InStrTmp.IndexOf('\t', bgn + 1);
                        // The last current field has no trailing tab, so it runs to the end of the
                        // line. An empty field leaves that current, and its share of the total, at
                        // zero.
                        if (end < 0)
                        {
                            end = InStrTmp.Length;
                        }
                        subStr = InStrTmp.Substring(bgn, end - bgn);
                        if (subStr != "")
                        {
                            float tmpv = Convert.ToSingle(InStrTmp.Substring(bgn, end - bgn));
                            if (cit < 3) tmpv *= cphase;
                            else if (cit == 3) tmpv *= cneut;
                            if (MainForm.GetInvCurrent(cit))
                            {
                                tmpv *= -1;
                            }
                            currvals[cit][ct] = tmpv;
                            if (cit < cit_end) { currvals[5][ct] += tmpv; }
                        }
                    }
                    ct++;
                }
                InStrTmp = SnapFile.ReadLine();
            }
            SnapFile.Close();

            return 0;
        }

        /// <summary>
        /// Returns the index of a rising zero crossing found within 2*spc samples of startidx. The
        /// signal must first drop below -threshold; the first later sample at or above zero is the
        /// crossing, returned only once the signal also reaches +threshold. With threshold 35 and
        /// samples -50, -10, 5, 40, the result is the index of 5. Returns -1 when the scan reaches
        /// the array end or finds no full crossing. Starting from a crossing yields the next
        /// cycle's crossing, because the signal must go below -threshold again.
        /// </summary>
        private static int FindZeroCross(float[] voltvals, int startidx, float threshold, int spc)
        {
            /*
             * Finds the zero cross point in an array of waveform voltage samples:
             * 
             *               _
             *              / \=
             *     Thr = -2/---\--2 ----
             *            /     \= /
             *          -/       \-/     <== Zero Cross Index
             *              
             *        
             */

            bool IsBelow = false;
            bool IsAbove = false;
            bool IsZero = false;

            int ZeroIndex = -1;

            for (int idx = startidx; idx < startidx + spc * 2; idx++)
            {
                if (idx >= voltvals.Length)
                {
                    return -1;
                }
                if (!IsBelow && voltvals[idx] < -threshold)
                {
                    IsBelow = true;
                    IsAbove = false;
                    IsZero = false;
                }
                if (IsBelow && voltvals[idx] >= threshold)
                {
                    IsAbove = true;
                }
                if (IsBelow && !IsZero && voltvals[idx] >= 0)
                {
                    ZeroIndex = idx;
                    IsZero = true;
                }
                if (IsBelow && IsAbove && IsZero)
                {
                    return ZeroIndex;
                }
            }

            return -1;
        }

        /// <summary>
        /// Estimates the crossing time by stepping up to 5 samples back and forward from idx until
        /// a magnitude exceeds threshold or the array edge is hit. It then interpolates between
        /// those two time stamps in proportion to the magnitudes. For -40 at 10 ms and 60 at 12 ms,
        /// midpct is 40/100 = 0.4 and the result is 10.8 ms, where the line between them crosses
        /// zero.
        /// </summary>
        private static double GetZeroCrossTime(float[] voltvals, double[] vptct, int idx, float threshold)
        {
            int index1 = idx;
            for (int cit = 0; cit < 5; cit++)
            {
                index1--;
                if (index1 < 0)
                {
                    index1 = 0;
                    break;
                }
                if (Math.Abs(voltvals[index1]) > threshold) { break; }
            }

            int index2 = idx;
            for (int cit = 0; cit < 5; cit++)
            {
                index2++;
                if (index2 >= voltvals.Length)
                {
                    index2 = voltvals.Length - 1;
                    break;
                }
                if (Math.Abs(voltvals[index2]) > threshold)
                {
                    break;
                }
            }

            double midpct = Math.Abs(voltvals[index1]) / (Math.Abs(voltvals[index2]) + Math.Abs(voltvals[index1]));
            double midtrigphase = vptct[index1] + midpct * (vptct[index2] - vptct[index1]);

            return midtrigphase;
        }

        private void ProcWaveformData()
        {
            // Copies the form's half-cycle RMS, frequency sync and power source settings into m_WD
            // before the static pass.
            m_WD.ishalfcyclerms = m_HalfCycleRMS;

            // A changed sync setting drops the THD series, since ProcWaveformDataTHD picks its
            // windows and sampling by that setting.
            if (m_WD.freqsync != m_FreqComp)
            {
                m_WD.THDVVals = null;
                m_WD.THDCVals = null;
                m_WD.THDVPtCt = null;
            }
            m_WD.freqsync = m_FreqComp;
            m_WD.powersource = m_PowerSource;
            ProcWaveformData(ref m_WD);
        }

        /// <summary>
        /// Returns the frequency in effect at time ptct. It walks measurement slots in order,
        /// checking channels 0-2 at each slot, and keeps the latest valid value (not MaxValue,
        /// strictly between 40 and 70 Hz). It stops at the first valid point stamped after ptct
        /// once a value is held. If the earliest valid point is already later than ptct it is still
        /// used; with none valid, wd.acfreq is returned.
        /// </summary>
        private static float GetACFreq(ref WaveformData wd, float ptct)
        {
            float fout = wd.acfreq;
            int idx = 0;
            bool HaveOne = false;
            while (idx < wd.FreqPtCt[0].Length)
            {
                for (int chan = 0; chan < 3; chan++)
                {
                    if ((wd.FreqVals[chan][idx] != float.MaxValue) && (wd.FreqPtCt[chan][idx] != float.MaxValue) && (wd.FreqVals[chan][idx] > 40 && wd.FreqVals[chan][idx] < 70))
                    {
                        if (wd.FreqPtCt[chan][idx] > ptct && HaveOne)
                        {
                            return (fout);
                        }
                        HaveOne = true;
                        fout = wd.FreqVals[chan][idx];
                    }
                }
                idx++;
            }
            return (fout);
        }

        /// <summary>
        /// Builds wd.freqspc, the sample count of each successive cycle window. Each length is
        /// taken from the frequency at half a cycle before the window's estimated end (start plus
        /// the previous length). With sync off or an out-of-range frequency it is wd.spc; otherwise
        /// it is scaled by acfreq/measured, e.g. 60/59.5*64 = 64.54 samples. Windows start where
        /// the last ended, so fractional starts accumulate. Needs FreqVals and FreqPtCt from
        /// ProcACFreq.
        /// </summary>
        private static void ProcFreqSync(ref WaveformData wd)
        {
            float startidx = 0;
            float spc = wd.spc;
            wd.freqspc = new List<float>();
            float fp2 = 1f / wd.acfreq / 2 * 1000;
            while (true)
            {
                float endidx = startidx + spc;
                // The loop ends when the next window would pass the last sample, so freqspc holds
                // only windows that fit.
                if (Math.Truncate(endidx + 1) > wd.VoltVals[0].Length) { break; }

                float makept = endidx * (1f / (wd.acfreq * wd.spc) * 1000) - wd.prebuff - fp2;

                float currfreq = GetACFreq(ref wd, makept);
                if (currfreq < 40 || currfreq > 70 || !wd.freqsync)
                    spc = wd.spc;
                else spc = wd.acfreq / currfreq * wd.spc;

                wd.freqspc.Add(spc);
                startidx = endidx;
            }
        }

        /// <summary>
        /// Percent deviation of each frequency point from baseacfreq, with MaxValue markers copied
        /// through: 59.7 Hz against 60 gives -0.5.
        /// </summary>
        public static void ComputeFreqDeviation(ref WaveformData wd, int chan, float baseacfreq, ref float[] freqdevvals)
        {
            int ct = wd.FreqPtCt[chan].Length;
            freqdevvals = new float[ct];

            for (int i = 0; i < wd.FreqVals[chan].Length; i++)
            {
                if (wd.FreqVals[chan][i] == float.MaxValue)
                {
                    freqdevvals[i] = float.MaxValue;
                }
                else
                {
                    freqdevvals[i] = (wd.FreqVals[chan][i] - baseacfreq) / baseacfreq * 100;
                }
            }
        }

        /// <summary>
        /// Measures frequency on three voltage channels picked from FreqChans, row 1 for a delta
        /// source and row 0 otherwise. ctLine is the number of whole cycles in the current data:
        /// 640 samples at spc 64 give 10 slots per channel. Each slot holds a frequency and a time
        /// stamp, or MaxValue where none could be measured.
        /// </summary>
        private static void ProcACFreq(ref WaveformData wd)
        {
            int spc = wd.spc;
            int ctLine = wd.CurrVals[0].Length / spc;

            wd.FreqPtCt = new double[3][];
            wd.FreqVals = new float[3][];
            for (int chan = 0; chan < 3; chan++)
            {
                wd.FreqPtCt[chan] = new double[ctLine];
                wd.FreqVals[chan] = new float[ctLine];
            }

            int popct = 0;
            float avgfreq = 0;
            double tsfilt = 2.5 / wd.acfreq * 1000;

            for (int chan = 0; chan < 3; chan++)
            {
                int fchan = 0;
                if (wd.powersource == SitePanel.PowerSourceType.DELTA) { fchan = FreqChans[1][chan]; }
                else { fchan = FreqChans[0][chan]; }

                int datalen = wd.VoltVals[fchan].Length;
                float[] fvolts = new float[datalen];
                double[] adc2 = new double[3];
                double[] dac2 = new double[3];

                float thd = 0;
                for (int i = 0; i < datalen; i++)
                {
                    // A fixed-coefficient second-order recursive filter: each output combines the
                    // last three scaled inputs with weights 1, 2, 1 and feeds back the two
                    // previous outputs. The largest output magnitude is tracked for the threshold.
                    adc2[0] = adc2[1]; adc2[1] = adc2[2]; adc2[2] = wd.VoltVals[fchan][i] / 166.9854278564453;
                    dac2[0] = dac2[1]; dac2[1] = dac2[2]; dac2[2] = (adc2[0] + adc2[2]) + 2 * adc2[1] + (-0.7934252023696899 * dac2[0]) + (1.7694710493087769 * dac2[1]);
                    fvolts[i] = (float)dac2[2];

                    if (Math.Abs(dac2[2]) > thd) thd = (float)Math.Abs(dac2[2]);
                }

                double trigphase = 0;
                // The search starts half a cycle in, and the threshold is 20% of the filtered peak
                // with a floor of 35.
                int startidx = wd.spc / 2;
                float threshold = thd * 0.20f;
                if (threshold < 35) threshold = 35;

                double lastPct = double.MaxValue;
                for (int i = 0; i < wd.FreqVals[chan].Length; i++)
                {
                    // A slot with no crossing gets MaxValue for both time and value, and the start
                    // moves on by one cycle.
                    int idx1 = FindZeroCross(fvolts, startidx, threshold, spc);
                    if (startidx > datalen || idx1 < 0)
                    {
                        startidx += spc;
                        wd.FreqPtCt[chan][i] = float.MaxValue;
                        wd.FreqVals[chan][i] = float.MaxValue;
                        continue;
                    }

                    // The next slot searches on from this crossing, so successive 5-cycle
                    // measurements overlap and advance by one cycle.
                    startidx = idx1;

                    /*
                     * This algorithm will look for the start zero cross and 5 more zero crosses, 
                     * if it finds them it calculates the frequency and stores the end ptct. If 
                     * it cannot calculate another frequency it will store the end ptct. If there 
                     * is not enough data for the algorithm to run, it breaks out of the loop.
                     * Hence, the algorithm has a 1 cycle delay but it is simpler.
                     */
                    trigphase = GetZeroCrossTime(fvolts, wd.VPtCt, startidx, threshold); bool sbreak = false;
                    // Five more searches, each from the previous crossing, land five cycles later.
                    // If the data runs out, the slot keeps the previous slot's stamp
                    // (double.MaxValue before any) with no frequency.
                    for (int tries = 0; tries < 5; tries++)
                    {
                        idx1 = FindZeroCross(fvolts, idx1, threshold, spc);
                        if (idx1 < 0)
                        {
                            wd.FreqPtCt[chan][i] = lastPct;     // Store the last time stamp even if there were not enough zx for a freq calc
                            wd.FreqVals[chan][i] = float.MaxValue;
                            sbreak = true;
                            break;
                        }
                    }
                    if (!sbreak)
                    {
                        double trigphase2 = GetZeroCrossTime(fvolts, wd.VPtCt, idx1, threshold);
                        // The stamp is the end crossing shifted by FILTER_PHASE_SHIFT and moved
                        // back 2.5 cycles (tsfilt), 41.67 ms at 60 Hz.
                        lastPct = wd.FreqPtCt[chan][i] = trigphase2 + FILTER_PHASE_SHIFT - tsfilt;

                        // Five cycles over the elapsed ms: 83.33 ms between crossings gives
                        // 5*1000/83.33 = 60 Hz.
                        float q = (float)(1000.0 / (trigphase2 - trigphase) * 5);
                        wd.FreqVals[chan][i] = q;

                        // VFreqNominal is the mean of the first two frequencies measured. popct is
                        // shared by all channels, so a later channel only contributes if earlier
                        // ones gave fewer than two.
                        if (popct < 2) { popct++; avgfreq += q; if (popct == 2) { wd.VFreqNominal = avgfreq / popct; } }
                    }
                }
            }
        }

        /// <summary>
        /// RMS over a window with fractional ends: the first sample is weighted by 1 minus the
        /// start's fraction, the last by the end's fraction, and interior samples fully. The
        /// weighted sum is divided by the window length. For start 1.25 and end 65.5, sample 1
        /// weighs 0.75, samples 2-64 weigh 1, sample 65 weighs 0.5, and the divisor is 64.25.
        /// </summary>
        private static float CalcRMS(float startidx, float endidx, float[] vals)
        {
            float sv = vals[(int)Math.Truncate(startidx)];
            float sum_start = sv * sv * (1f - (startidx - (float)Math.Truncate(startidx)));

            // An end past the array is clamped to the last index, and the divisor uses the clamped
            // end.
            if (endidx > vals.Length) { endidx = vals.Length - 1; }

            float ev = vals[(int)Math.Truncate(endidx)];
            float sum_end = ev * ev * (endidx - (float)Math.Truncate(endidx));

            float sv_ev = 0;
            for (int i = (int)Math.Truncate(startidx) + 1; i < (int)Math.Truncate(endidx); i++)
            {
                sv_ev += vals[i] * vals[i];
            }
            return (float)Math.Sqrt((sum_start + sum_end + sv_ev) / (endidx - startidx));
        }

        /// <summary>
        /// Returns the voltage-current angle in degrees over wd.spc samples from idx, so idx +
        /// wd.spc must not exceed the channel length. For a delta source, each voltage sample has
        /// the mean of voltage channels 3, 6 and 8 subtracted first.
        /// </summary>
        private static float CalcVIAngle(ref WaveformData wd, int chan, int idx)
        {
            float[] voltvals = new float[wd.spc];
            float[] currvals = new float[wd.spc];

            for (int spc_idx = 0; spc_idx < voltvals.Length; spc_idx++)
            {
                float offset = 0;
                if (wd.powersource == SitePanel.PowerSourceType.DELTA)
                {
                    offset = (wd.VoltVals[3][idx + spc_idx] + wd.VoltVals[6][idx + spc_idx] + wd.VoltVals[8][idx + spc_idx]) / 3;
                }

                float tmpvolt = wd.VoltVals[PowerChan[chan].v][idx + spc_idx] - offset;
                voltvals[spc_idx] = tmpvolt;
                currvals[spc_idx] = wd.CurrVals[PowerChan[chan].c][idx + spc_idx];

            }

            float rad = Power.CalcVIAngle(voltvals, currvals, voltvals.Length);
            return Power.RAD2DEG(rad);
        }

        private static float GetVDevBase(ref WaveformData wd, int chan)
        {
            // The deviation base is the channel's pre-trigger RMS from ProcWaveformData.
            return wd.RMSVNominal[chan];
        }

        /// <summary>
        /// Percent deviation of each RMS voltage point from vdevbase: an RMS of 108 against a base
        /// of 120 gives -10. It walks the same windows as the RMS pass, so a point whose window
        /// passes the data end repeats the previous deviation.
        /// </summary>
        public static void ComputeVoltageDeviation(ref WaveformData wd, int chan, float vdevbase, ref float[] voltdevvals)
        {
            int ct = wd.RMSVPtCt.Length;
            voltdevvals = new float[ct];
            float startidx = 0;
            int cidx = 0;
            float adv;

            for (int i = 0; i < ct; i++)
            {
                // adv is the number of waveform samples for the current period
                if (wd.ishalfcyclerms) { adv = wd.freqspc[cidx / 2]; }
                else { adv = wd.freqspc[cidx]; }

                float endidx = startidx + adv;
                if (endidx < wd.VoltVals[chan].Length && startidx < wd.VoltVals[chan].Length)
                {
                    voltdevvals[cidx] = (wd.RMSVVals[chan][cidx] - vdevbase) / vdevbase * 100;
                }
                else
                {
                    voltdevvals[cidx] = voltdevvals[cidx - 1];
                }
                if (wd.ishalfcyclerms) { startidx += (adv / 2); }
                else startidx = endidx;
                cidx++;
            }
        }

        /// <summary>
        /// Linear interpolation between the samples either side of idx: 3.25 gives 0.75*vals[3] +
        /// 0.25*vals[4], so idx + 1 must be within the array.
        /// </summary>
        private static float GetInterpVal(float idx, float[] vals)
        {
            int idxt = (int)idx;
            float interppct = 1f - (idx - idxt); ;

            return vals[idxt] * interppct + vals[idxt + 1] * (1f - interppct);
        }

        /// <summary>
        /// Returns THD in percent for one cycle starting at startidx, resampled to 64 points spaced
        /// spc/64 apart. Without sync each point takes the sample at the truncated index; with sync
        /// it interpolates between neighbours.
        /// </summary>
        private static float CalcTHD(float startidx, float[] vals, float spc, bool freqsync)
        {
            float[] input = new float[64];
            float[] live_ff = new float[64];
            float[] film_ff = new float[64];
            float[] fim_ff = new float[64];

            float idx = startidx;
            float interval = spc / 64.0f;
            // A window that would pass the array end is slid back so it ends at the last sample.
            if (idx + 64 * interval >= vals.Length) { idx = vals.Length - (64 * interval); }

            for (int i = 0; i < 64; i++)
            {
                if (!freqsync)
                {
                    input[i] = vals[(int)idx];
                }
                else
                {
                    input[i] = GetInterpVal(idx, vals);
                }
                idx += interval;
            }

            Harmonics.FourierTransform(64, input, live_ff, out film_ff, out fim_ff, false);

            // Bin 1 is the fundamental, since the 64 points span one cycle. Bins 2-31 are summed
            // as squared ratios to it: ratios 0.03 and 0.04 give sqrt(0.0025)*100 = 5.
            float mag1 = (float)(Math.Sqrt(film_ff[1] * film_ff[1] + fim_ff[1] * fim_ff[1]));
            float harmcalc = 0;
            for (int i = 2; i < 32; i++)
            {
                float temyp = (float)(Math.Sqrt(film_ff[i] * film_ff[i] + fim_ff[i] * fim_ff[i]) / mag1);
                harmcalc += temyp * temyp;
            }
            harmcalc = (float)(Math.Sqrt(harmcalc)) * 100;

            return harmcalc;
        }

        /// <summary>
        /// Computes one THD value per cycle window for every voltage channel and for current
        /// channels 0-4. Windows are wd.spc long, or taken from freqspc with sync on, which then
        /// needs ProcWaveformData to have run. Time stamps are written once, on channel 0.
        /// </summary>
        public static void ProcWaveformDataTHD(ref WaveformData wd)
        {
            int ct = wd.VoltVals[0].Length / wd.spc;
            if (wd.freqsync) ct = wd.freqspc.Count;

            wd.THDVPtCt = new float[ct];
            wd.THDVVals = new float[CHARTIDX_TOTAL_KW][];
            for (int chan = 0; chan < CHARTIDX_TOTAL_KW; chan++)
            {
                wd.THDVVals[chan] = new float[ct];
            }

            wd.THDCVals = new float[5][];
            for (int chan = 0; chan < 5; chan++)
            {
                wd.THDCVals[chan] = new float[ct];
            }

            float fp2 = 1f / wd.acfreq / 2 * 1000;
            for (int chan = 0; chan < CHARTIDX_TOTAL_KW; chan++)
            {
                float startidx = 0;
                for (int idx = 0; idx < ct; idx++)
                {
                    float spc = wd.spc;
                    if (wd.freqsync) spc = wd.freqspc[idx];

                    float endidx = startidx + spc;
                    float thd = CalcTHD(startidx, wd.VoltVals[chan], spc, wd.freqsync);
                    wd.THDVVals[chan][idx] = thd;
                    // The point times here use a divisor of acfreq * wd.spc, so they line up with
                    // the other series.
                    if (chan == 0) wd.THDVPtCt[idx] = endidx * (1f / (wd.acfreq * wd.spc) * 1000) - wd.prebuff - fp2;

                    // Current THD shares the voltage loop and uses the same windows as the voltage
                    // channel with the same index.
                    if (chan < 5)         // Compute THD for the current channels
                    {
                        thd = CalcTHD(startidx, wd.CurrVals[chan], spc, wd.freqsync);
                        wd.THDCVals[chan][idx] = thd;
                    }

                    startidx = endidx;
                } // End for (int idx = 0; idx < ct; idx++)
            } // End for (int chan = 0; chan < CHARTIDX_TOTAL_KW; chan++)
        }


        /// <summary>
        /// Runs the full analysis on wd. ProcACFreq fills the frequency points, and ProcFreqSync
        /// reads them to build freqspc, whose count sets the number of cycles. It then computes the
        /// pre-trigger nominal voltages, the RMS voltage series, and per-cycle current RMS and
        /// power series. All series are reallocated on each call, and it returns early with no
        /// voltage data or no whole cycle.
        /// </summary>
        public static void ProcWaveformData(ref WaveformData wd)
        {
            if (wd.VoltVals == null) return;

            ProcACFreq(ref wd);
            ProcFreqSync(ref wd);

            // spc is samples per waveform capture
            int spc = wd.spc;

            // ctline will be the number of points computed in each channel
            int ctline = 0;

            ctline = wd.freqspc.Count;
            if (ctline == 0) return;

            // Half-cycle RMS keeps full-cycle windows but advances them by half a cycle, giving
            // 2n-1 points for n cycles. With 3 cycles of 64 samples, windows start at 0, 32, 64,
            // 96 and 128.
            if (wd.ishalfcyclerms == true)
            {
                ctline = (ctline * 2) - 1;
            }

            wd.RMSVVals = new float[CHARTIDX_TOTAL_KW][];
            wd.RMSVPtCt = new float[ctline];

            for (int chan = 0; chan < CHARTIDX_TOTAL_KW; chan++)
            {
                wd.RMSVVals[chan] = new float[ctline];
            }

            wd.RMSVNominal = new float[CHARTIDX_TOTAL_KW];

            float startidx;
            float endidx;
            int vitend = wd.freqspc.Count;
            wd.RMSCVals = new float[6][];
            wd.KVAVals = new float[4][];
            wd.KWVals = new float[4][];
            wd.KVARVals = new float[4][];
            wd.PFVals = new float[4][];

            // Current and power series have one slot per cycle window, whatever the RMS voltage
            // mode.
            wd.RMSCPtCt = new float[vitend];
            wd.PowerPtCt = new float[vitend];

            wd.TotalKVAVals = new float[vitend];
            wd.TotalKWVals = new float[vitend];
            wd.TotalKVARVals = new float[vitend];
            wd.TotalPFVals = new float[vitend];

            for (int i = 0; i < 6; i++)
            {
                wd.RMSCVals[i] = new float[vitend];
                if (i < 4)
                {
                    wd.KVAVals[i] = new float[vitend];
                    wd.KWVals[i] = new float[vitend];
                    wd.KVARVals[i] = new float[vitend];
                    wd.PFVals[i] = new float[vitend];
                }
            }

            if (wd.VoltVals[0].Length == 0) { return; }

            // Compute the nominal voltages
            int idx = (int)(wd.prebuff / 1000 * wd.acfreq * spc + 0.5f);
            if (idx > wd.VoltVals[0].Length) { idx = wd.VoltVals[0].Length; }
            for (int chan = 0; chan < CHARTIDX_TOTAL_KW; chan++)
            {
                double sum = 0;
                for (int ci = 0; ci < idx; ci++)
                {
                    sum += wd.VoltVals[chan][ci] * wd.VoltVals[chan][ci];
                }
                wd.RMSVNominal[chan] = (float)Math.Sqrt(sum / idx);
            }

            float fp2 = 1f / wd.acfreq / 2 * 1000;
            for (int chan = 0; chan < CHARTIDX_TOTAL_KW; chan++)
            {
                startidx = 0;
                int idx1 = 0;
                float adv = 0;
                float files = 0;

                while (true)
                {
                    if (idx1 >= ctline) { break; }

                    // adv is the number of waveform samples for the current period
                    if (wd.ishalfcyclerms) { adv = wd.freqspc[idx1 / 2]; }
                    else { adv = wd.freqspc[idx1]; }

                    endidx = startidx + adv;

                    // A window past the data end repeats the previous RMS value, while its time
                    // stamp is still computed.
                    if (endidx < wd.VoltVals[chan].Length && startidx < wd.VoltVals[chan].Length)
                    {
                        files = CalcRMS(startidx, endidx, wd.VoltVals[chan]);
                        wd.RMSVVals[chan][idx1] = files;
                        // The stamp is the window end in ms minus the pre-buffer and half a cycle,
                        // which for a full-cycle window is its midpoint.
                        if (chan == 0) wd.RMSVPtCt[idx1] = endidx * (1f / (wd.acfreq * wd.spc) * 1000) - wd.prebuff - fp2;
                    }
                    else
                    {
                        wd.RMSVVals[chan][idx1] = wd.RMSVVals[chan][idx1 - 1];
                        if (chan == 0) wd.RMSVPtCt[idx1] = endidx * (1f / (wd.acfreq * wd.spc) * 1000) - wd.prebuff - fp2;
                    }

                    if (wd.ishalfcyclerms) { startidx += (adv / 2); }
                    else startidx = endidx;

                    idx1++;
                } // End while (true)
            } // End for (int chan = 0; chan < CHARTIDX_TOTAL_KW; chan++)

            fp2 = 1f / wd.acfreq / 2 * 1000;
            // Channels 0-3 also get per-phase power from the voltage channel PowerChan pairs with
            // them. Channel 4 fills the totals from channels 0-2, which this loop has already
            // finished. Channel 5, the total current, gets RMS only.
            for (int chan = 0; chan < 6; chan++)
            {
                startidx = 0;
                endidx = 0;

                for (int cnt = 0; cnt < wd.freqspc.Count; cnt++)
                {
                    // Compute the next endpoint
                    float spc_curr = wd.freqspc[cnt];

                    endidx = startidx + spc_curr;               // Next endpoint is after current samples

                    // From the first window that does not fit, every remaining slot of this
                    // channel is MaxValue, including the totals when chan is 4.
                    if (endidx >= wd.VoltVals[chan].Length)     // is not enough data for a full period,
                    {                                           // then bail out
                        for (int i = cnt; i < wd.freqspc.Count; i++)
                        {
                            wd.RMSCVals[chan][i] = float.MaxValue;
                            if (chan < 4)
                            {
                                wd.KVAVals[chan][i] = float.MaxValue;
                                wd.KWVals[chan][i] = float.MaxValue;
                                wd.KVARVals[chan][i] = float.MaxValue;
                                wd.PFVals[chan][i] = float.MaxValue;
                            }
                            else if (chan == 4)
                            {
                                wd.TotalKVAVals[i] = float.MaxValue;
                                wd.TotalKWVals[i] = float.MaxValue;
                                wd.TotalKVARVals[i] = float.MaxValue;
                                wd.TotalPFVals[i] = float.MaxValue;
                            }
                        }
                        break;
                    }

                    /*
                     * Here we have to take into account the fact that this period
                     * does not have to start and end exactly on a waveform buffer
                     * point. I have done a weighted mean to determine the endpoints.
                     */
                    // weight1 will be the weight of the first point in this period
                    float weight1 = 1 - (startidx - (float)Math.Truncate(startidx));
                    // Start 64.54 and end 129.08 weigh sample 64 by 0.46, samples 65-128 by 1 and
                    // sample 129 by 0.08.
                    float weight2 = endidx - (float)Math.Truncate(endidx);
                    float sum = 0;
                    float dcsum = 0;
                    float powersim = 0;
                    float kvar_calc = 0;
                    float offset = 0;

                    for (int i = (int)Math.Truncate(startidx); i < (int)Math.Truncate(endidx) + 1; i++)
                    {
                        float weight = 1;
                        if (i == (int)Math.Truncate(startidx)) { weight = weight1; }
                        if (i == (int)Math.Truncate(endidx)) { weight = weight2; }

                        if (chan < 4)
                        {
                            if (wd.powersource == SitePanel.PowerSourceType.DELTA)
                            {
                                offset = (wd.VoltVals[3][i] + wd.VoltVals[6][i] + wd.VoltVals[8][i]) / 3;
                            }

                            float tmpvolt = wd.VoltVals[PowerChan[chan].v][i] - offset;
                            // powersim sums squared voltage for the voltage RMS, and kvar_calc
                            // sums voltage times current for the mean instantaneous power; both
                            // are weighted like the current sums.
                            powersim += tmpvolt * tmpvolt * weight;
                            kvar_calc += tmpvolt * wd.CurrVals[PowerChan[chan].c][i] * weight;
                        }

                        dcsum += wd.CurrVals[chan][i] * weight;
                        sum += wd.CurrVals[chan][i] * wd.CurrVals[chan][i] * weight;
                    }

                    float rms_c = (float)Math.Sqrt((double)(sum / (endidx - startidx)));

                    // With DC enabled, channel 3 stores the weighted mean instead of the RMS.
                    if (chan == 3 && m_DCAEnable)
                    {
                        wd.RMSCVals[chan][cnt] = dcsum / (endidx - startidx);
                    }
                    else
                    {
                        wd.RMSCVals[chan][cnt] = rms_c;
                    }
                    if (chan == 0) wd.PowerPtCt[cnt] = wd.RMSCPtCt[cnt] = endidx * (1f / (wd.acfreq * wd.spc) * 1000) - wd.prebuff - fp2;

                    if (chan < 4)
                    {
                        // kVA is Vrms*Irms/1000 and kW is mean v*i/1000. For 120 V, 10 A and mean
                        // power 1000, kVA is 1.2, kW 1.0, kVAR sqrt(1.44 - 1) = 0.663 with the
                        // angle's sign, and PF 0.833.
                        float kva_calc = (float)(Math.Sqrt(powersim / (endidx - startidx))) * rms_c / 1000;
                        float kw_calc = kvar_calc / (endidx - startidx) / 1000;

                        float angle = CalcVIAngle(ref wd, chan, (int)Math.Round(startidx));
                        // A NaN angle leaves all four power slots of this cycle at zero.
                        if (!float.IsNaN(angle))
                        {
                            float kvar = (float)(Math.Sqrt(kva_calc * kva_calc - kw_calc * kw_calc) * Math.Sign(angle));

                            wd.KVAVals[chan][cnt] = kva_calc;
                            wd.KWVals[chan][cnt] = kw_calc;
                            wd.KVARVals[chan][cnt] = kvar;
                            wd.PFVals[chan][cnt] = kw_calc / kva_calc;
                        }
                    }
                    else if (chan == 4)
                    {
                        // Total kVA is a plain sum of phases 0-2, while total kW and kVAR sum
                        // magnitudes; total PF is their kW over kVA.
                        float kva = wd.KVAVals[0][cnt] + wd.KVAVals[1][cnt] + wd.KVAVals[2][cnt];
                        wd.TotalKVAVals[cnt] = kva;

                        float kw = Math.Abs(wd.KWVals[0][cnt]) + Math.Abs(wd.KWVals[1][cnt]) + Math.Abs(wd.KWVals[2][cnt]);
                        wd.TotalKWVals[cnt] = kw;

                        wd.TotalKVARVals[cnt] = Math.Abs(wd.KVARVals[0][cnt]) + Math.Abs(wd.KVARVals[1][cnt]) + Math.Abs(wd.KVARVals[2][cnt]);
                        wd.TotalPFVals[cnt] = kw / kva;
                    }

                    startidx = endidx;
                }
            }
        }

        /// <summary>
        /// Loads the waveform data and chart annotations of the given snapshot and processes the waveform data.
        /// </summary>
        /// <param name="SnapshotID"></param>
        /// <returns></returns>
        public int ImportSnapshot(int SnapshotID)
        {
            // The form's frequency and cycle length come from the date label; the static import
            // looks up its own frequency from the event log time stamp.
            float acfreq = EventLog.GetACFreq(Convert.ToDateTime(labDateTime.Text));
            m_SingleCycle = 1000 / acfreq;

            int rv = ImportSnapshot(SnapshotID, ref m_WD);

            // Annotations are loaded and the waveform processed only after a successful import,
            // while tooltips are cleared either way.
            if (rv >= 0)
            {
                m_c1Chart1Annot.Load(AnnotationFile.ChartID.SwellSnapshot1, SnapshotID);
                m_c1Chart2Annot.Load(AnnotationFile.ChartID.SwellSnapshot2, SnapshotID);
            }

            if (rv >= 0) ProcWaveformData();

            m_c1Chart1Annot.ClearLastToolTip();
            m_c1Chart2Annot.ClearLastToolTip();

            return rv;
        }

        /// <summary>
        /// Returns the time of the Swell Snapshot or Waveform Capture event with this ID, or
        /// DateTime.MaxValue when the event log has no match.
        /// </summary>
        private static DateTime GetDateTime(uint evid)
        {
            DateTime rtime = DateTime.MaxValue;
            DataView theView = new DataView(MainForm.GetDataTable("EventLogTable"));
            string rf = "(EventType = 'Swell Snapshot' OR EventType = 'Waveform Capture') AND (EventID = " + evid.ToString() + ")";
            theView.RowFilter = rf;

            if (theView.Count > 0)
            {
                rtime = Convert.ToDateTime(theView[0]["TimeStamp"]);
                // TimeStampMS is multiplied by 1000 before AddMilliseconds, so it is treated as
                // fractional seconds: 0.25 adds 250 ms.
                double ms = Convert.ToDouble(theView[0]["TimeStampMS"]) * 1000;
                rtime = rtime.AddMilliseconds(ms);
            }

            return rtime;
        }

        /// <summary>
        /// Replaces wd with a fresh WaveformData, fills its event fields and loads the samples,
        /// returning the importer's result. A .dat file takes priority over the binary files. This
        /// overload does no processing; ProcWaveformData has to be called afterwards.
        /// </summary>
        public static int ImportSnapshot(int SnapshotID, ref WaveformData wd)
        {
            wd = new WaveformData();
            DateTime time = GetDateTime((uint)SnapshotID);
            float acfreq = EventLog.GetACFreq(time);

            wd.evid = (uint)SnapshotID;
            wd.dt = time;
            wd.acfreq = acfreq;
            // m_DCAEnable is set before importing because the importers read it to decide which
            // channels make up the total current.
            wd.dcaenable = m_DCAEnable = Snapshot.GetDCStatus(3, time);
            wd.dcvenable = false;
            // 64 samples per cycle is the default; the binary importer can replace it from a
            // format 3 or later header.
            wd.spc = 64;

            int rv = 0;

            if (File.Exists(SitePanel.GetSitePath() + @"\ES" + SnapshotID.ToString() + ".dat"))
            {
                rv = SwellSnapshot.ImportASCIISnapshot(SnapshotID, acfreq, ref wd.VoltVals, ref wd.CurrVals, ref wd.VPtCt, ref wd.CPtCt, ref wd.prebuff);
            }
            else
            {
                rv = SwellSnapshot.ImportBinarySnapshot(SnapshotID, acfreq, ref wd.VoltVals, ref wd.CurrVals, ref wd.VPtCt, ref wd.CPtCt, ref wd.prebuff, ref wd.spc);
            }

            return rv;
        }

        #endregion
    }
}
