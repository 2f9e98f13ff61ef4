/*
 * Converts an instrument event log between a packed binary form (Event.lgd, 44-byte records laid
 * out as ELogEntryType) and a tab-separated text form (Event.log). It also rewrites transient rows
 * of a text log with values measured from the high-frequency waveform files, dumps two binary
 * Int32 tables to text, and cuts a log and its waveform files down to a date range. Each
 * conversion reads a header through EventLogFileHeader, copies it across, then walks the records
 * in file order. The model string from the header and the AC frequency from 'Master AC Freq' rows
 * sit in static fields that the duration and shape math reads. Transient analysis runs from
 * ComputePeakDuration into an HF pass and an optional LF pass, which also yields the phase angle
 * that ComputeShape uses to fit its reference sine. Splitting must call SplitBinaryEventLog before
 * SplitHFDataFiles, because the first fills the static list of kept transient IDs that the second
 * filters by.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using SiteAnalyzer;
namespace SitePrep
{
    using uint32 = System.UInt32;
    using int32 = System.Int32;
    using float_t = System.Single;

    /// <summary>
    /// Apart from ProcessBinFile every member is static, so all conversions share m_ACFreq, m_Model
    /// and the three event-ID lists. Whichever call set them last decides the values the next
    /// computation sees.
    /// </summary>
    internal class EventLogFile
    {
        /// <summary>
        /// Sequential layout with Pack = 1 gives a 44-byte record with no padding: five 4-byte
        /// fields, a 4-element Int32 array marshalled inline, then two floats. SplitBinaryEventLog
        /// sizes its read buffer from this struct, while ToASCII and ToBinary read and write the
        /// same fields in the same order by hand, so any change here must be mirrored in both.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ELogEntryType
        {
            /// <summary>
            /// Whole-second timestamp, turned into a DateTime by Utils.Time_T2DateTime when read
            /// and produced from one by Utils.DateTime2Time_T when written.
            /// </summary>
            public UInt32 logdate;
            /// <summary>
            /// Millisecond part of the timestamp; ToASCII carries one second when it is 1000 or
            /// more, and ToBinary fills it from the three digits after the seconds in the text
            /// time.
            /// </summary>
            public UInt32 millis;
            /// <summary>
            /// Event ID that links a record to its waveform entries in the HF data files;
            /// SplitHFDataFiles keeps waveform records by matching on it.
            /// </summary>
            public UInt32 eventid;
            /// <summary>
            /// Holds an EventType value as a plain Int32; the numbering is the declaration order of
            /// that enum.
            /// </summary>
            public Int32 eventtype;
            /// <summary>
            /// Zero-based channel: ToASCII prints channel + 1 and ToBinary stores the text channel
            /// minus 1. Manual trigger records reuse it as a start/stop/end code.
            /// </summary>
            public Int32 channel;
            /// <summary>
            /// Four event-specific integers marshalled inline. Many are stored in thousandths and
            /// divided by 1000 for text, and the first line-impedance value in ten-thousandths.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public Int32[] args;
            /// <summary>
            /// Mean cubic shape error from ComputeShape; a stored 0 makes ToASCII recompute it from
            /// the HFEL file.
            /// </summary>
            public float shapeavg;
            /// <summary>
            /// Largest single-sample cubic error from ComputeShape, written next to shapeavg.
            /// </summary>
            public float shapepeak;
        }


        /// <summary>
        /// AC line frequency in hertz, used to turn LF run lengths into microseconds.
        /// ProcessASCIIFile and ToBinary reset it to 60, then replace it from each 'Master AC Freq'
        /// row they pass, so a row affects only the rows after it.
        /// </summary>
        static float m_ACFreq;
        /// <summary>
        /// Model string from the last header read. It selects the HF sample rate and the LF
        /// threshold in Utils, and one model string makes ProcessASCIIFile double the written
        /// duration.
        /// </summary>
        static string m_Model;
        public const byte EVENT_LOG_VER = 0x01;

        /// <summary>
        /// If any single LF sample exceeds this magnitude, ComputeLFPeakDuration2 stops at once and
        /// leaves every output at zero.
        /// </summary>
        private const float MAX_VOLT_VAL = 1000000.0f;

        /// <summary>
        /// Lets a caller set the frequency before calling ComputePeakDuration directly;
        /// ProcessASCIIFile and ToBinary overwrite it with their own value.
        /// </summary>
        public static void SetACFreq(float acfreq)
        {
            m_ACFreq = acfreq;
        }

        /// <summary>
        /// Lets a caller set the model for the Utils lookups; every conversion that reads a header
        /// overwrites it with the header's model.
        /// </summary>
        public static void SetModel(string model)
        {
            m_Model = model;
        }

        /// <summary>
        /// Reads the HFEL waveform for evid and scores it with the other overload. When the read
        /// reports failure with a negative return, both outputs are -1, which ToASCII and ToBinary
        /// treat as 'no shape available'.
        /// </summary>
        public static void ComputeShape(HFELDataFile hfel, int evid, float phaseangle, out float shapeval, out float peakval)
        {
            HFDataFile.HFELDataType hfeldat = new HFDataFile.HFELDataType();

            // ReadHFData signals success with a value of zero or more; hfeldat is filled only on
            // that path.
            if (hfel.ReadHFData(evid, ref hfeldat) >= 0)
            {
                ComputeShape(hfeldat, phaseangle, out shapeval, out peakval);
            }
            else
            {
                // -1 is outside the range the scoring overload can return, so callers can tell a
                // failed read from a real score.
                shapeval = -1.0f;
                peakval = -1.0f;
            }
        }

        /// <summary>
        /// Compares the waveform with an ideal sine of the same RMS. Half the array length is taken
        /// as one sine period, so the buffer holds two cycles, and phaseangle in degrees shifts the
        /// sine by that fraction of a period. Each sample's absolute error is cubed and divided by
        /// RMS squared; shapeval is the mean and peakval the largest value. Signals under 30 RMS
        /// score 0 and 0, and an empty array gives NaN for shapeval.
        /// </summary>
        public static void ComputeShape(HFDataFile.HFELDataType hfeldat, float phaseangle, out float shapeval, out float peakval)
        {
            shapeval = -1.0f;
            peakval = -1.0f;

            // The whole buffer, both cycles, is used for both the RMS and the error sum.
            int len = (int)hfeldat.HFData.Length;
            // Converts degrees into samples of one period. Example: 512 samples and 90 degrees
            // give 90 / 360 × 256 = 64 samples.
            double phaseofs = (double)(phaseangle / 360.0 * (len / 2.0));

            //compute RMS Value
            double sum = 0;
            for (int i = 0; i < len; i++)
            {
                sum += hfeldat.HFData[i] * hfeldat.HFData[i];
            }

            // RMS over every sample; it sets both the reference sine's amplitude and the error
            // scaling below.
            float rms = (float)Math.Sqrt(sum / len);
            // Below 30 the signal counts as absent, so both scores are zero and the division by
            // RMS squared is never reached with a tiny value.
            if (rms < 30.0)
            {
                shapeval = 0.0f;
                peakval = 0.0f;
                return;
            }

            // Dividing each cubed error by RMS squared scales the score to the signal level.
            double vmssqr = rms * rms;

            double peakerr = 0;
            // Peak of a sine whose RMS equals the measured RMS, RMS × √2. Example: RMS 120 gives a
            // peak of about 169.7.
            double fsin = (float)Math.Sqrt(2.0) * rms;
            // Full turn in radians; divided by len / 2 below, it gives one cycle per half buffer.
            double pihz = (float)(2.0 * Math.PI);
            double sumerr = 0.0;
            double err;
            for (int i = 0; i < len; i++)
            {
                // Index i + 1 plus phaseofs over len / 2 runs the reference once per half buffer.
                // Example with len 512 and phaseofs 0: i = 63 gives an angle of 2π × 64 / 256 =
                // π/2, the positive peak of the sine.
                err = Math.Abs((Math.Sin(pihz * (double)(i + phaseofs + 1) / (len / 2.0)) * fsin) - hfeldat.HFData[i]);
                // Cubing weights large deviations far more than small ones. Example: an error of
                // 10 on an RMS of 100 adds 1000 / 10000 = 0.1, while an error of 20 adds 0.8.
                double err3 = err * err * err / vmssqr;
                sumerr += err3;
                if (err3 > peakerr)
                {
                    peakerr = err3;
                }
            }
            // Mean over all len samples; peakval keeps the single largest term.
            shapeval = (float)(sumerr / len);
            peakval = (float)peakerr;
        }


        /// <summary>
        /// Root mean square of ct samples from startidx. The range must lie inside dat, and a ct of
        /// zero divides by zero and gives NaN.
        /// </summary>
        private static float ComputeRMS(float[] dat, int startidx,int ct)
        {
            float ret = 0;
            for (int i = 0; i < ct; i++)
            {
                ret += dat[startidx + i] * dat[startidx + i];
            }
            return (float)Math.Sqrt(ret / ct);
        }

        /// <summary>
        /// Produces peak, duration, phase angle and an RMS ratio for one transient. The HFEH pass
        /// runs whenever its record reads. With newpeakdur the HFEL pass also runs, and peak and
        /// duration each take whichever pass has the larger magnitude. Without it, phaseangle stays
        /// 0 and transen stays at its default of 100. A record that fails to read leaves its pass
        /// at zero.
        /// </summary>
        public static void ComputePeakDuration(HFEHDataFile hfeh,HFELDataFile hfel,int evid,bool newpeakdur, ref float nomrms,out float peakval, out float durval,out float phaseangle, out float transen, out float thd)
        {
            peakval = 0f;
            durval = 0f;
            phaseangle = 0f;
            // 100 means equal to the nominal sine; it is replaced only when the LF pass runs.
            transen = 100.0f;
            thd = 0f;
            float peakdur = 0f;
            float peakdur2 = 0f;
            float peakdurHF = 0f;
            float peakdurHF2 = 0f;

            // HFEH data is read by event ID; failure leaves peakdurHF and peakdurHF2 at zero.
            HFDataFile.HFEHDataType hfehdat = new HFDataFile.HFEHDataType();
            if (hfeh.ReadHFData(evid,ref hfehdat) >= 0)
            {
                ComputeHFPeakDuration(hfehdat, out peakdurHF, out peakdurHF2);
            }
            // newpeakdur chooses between HF-only results and a comparison of the HF and LF passes.
            if (newpeakdur)
            {
                //first get the raw waveform
                HFDataFile.HFELDataType hfeldat = new HFDataFile.HFELDataType();
                // The LF pass needs the raw HFEL waveform for the same event ID; if it cannot be
                // read, phaseangle stays 0 and only HF values can win.
                if (hfel.ReadHFData(evid, ref hfeldat) >= 0)
                {
                    ComputeLFPeakDuration2(hfeldat, ref nomrms, out peakdur, out peakdur2, out phaseangle, out transen,out thd);
                }
                // Past 180 degrees the event sits in the second half of the fitted cycle, and the
                // HF peak's sign is flipped there before the magnitudes are compared; the LF peak
                // keeps its own sign.
                if (phaseangle > 180f)
                {
                    peakdurHF = -peakdurHF;
                }
                //set the raw values
                if (Math.Abs(peakdurHF) > Math.Abs(peakdur))
                {
                    // Ties go to the LF value. Example: HF -850 against LF 600 picks -850 and
                    // keeps its sign.
                    peakval = peakdurHF;
                }
                else
                {
                    peakval = peakdur;
                }
                // Duration is chosen the same way but on its own, so peak and duration may come
                // from different passes.
                if (Math.Abs(peakdurHF2) > Math.Abs(peakdur2))
                {
                    durval = peakdurHF2;
                }
                else
                {
                    durval = peakdur2;
                }
            }
            else 
            {
                // Without the LF pass only the HFEH values are reported.
                peakval = peakdurHF;
                durval = peakdurHF2;
            }
        }

        /// <summary>
        /// Scans the HFEH samples once. peakval keeps the signed sample with the largest magnitude.
        /// ct starts at the first sample whose magnitude reaches the channel threshold from
        /// Utils.GetHFEnd and then counts every later sample; endct snapshots ct at each sample at
        /// or above the threshold, so it spans first to last crossing, quiet gaps included.
        /// Example: crossings at samples 10, 11 and 14 give endct 5. durval is that count times
        /// Utils.GetHFSampleRate for the model, and no crossing leaves it 0.
        /// </summary>
        private static void ComputeHFPeakDuration(HFDataFile.HFEHDataType hfehdat, out float peakval, out float durval)
        {
            peakval = 0f;
            durval = 0f;


            // An empty sample array skips the loop and returns zero peak and duration.
            int len = (int)hfehdat.HFData.Length;
            int ct = 0;
            int endct = 0;

            // Threshold depends on the channel number stored with the waveform record.
            float endval = SiteAnalyzer.Utils.GetHFEnd(hfehdat.ChanNum);
            for (int i = 0; i < len; i++)
            {
                float dat = hfehdat.HFData[i];
                if (Math.Abs(dat) > Math.Abs(peakval))
                {
                    peakval = dat;
                }
                // At or above the threshold both counts advance together; below it, ct grows only
                // once a crossing has been seen.
                if (Math.Abs(dat) >= endval)
                {
                    ct++;
                    endct = ct;
                }
                else if (ct > 0)
                {
                    ct++;
                }
            }
            if (ct > 0)
            {
                // Trailing quiet samples after the last crossing are excluded because endct is
                // used rather than ct.
                durval = (float)(endct * SiteAnalyzer.Utils.GetHFSampleRate(m_Model));
            }
        }

        /// <summary>
        /// LF duration pass that subtracts the second half of the buffer from the first sample by
        /// sample, so a steady repeating cycle cancels and a change between the two cycles stands
        /// out. A run starts when the difference exceeds Utils.GetLFEnd for the model and channel
        /// and closes after 25 quiet samples in a row, which are not counted. The longest run is
        /// returned in durval; peakval is the signed difference of largest magnitude.
        /// </summary>
        private static void ComputeLFPeakDuration(HFDataFile.HFELDataType hfeldat, out float peakval, out float durval)
        {
            peakval = 0f;
            durval = 0f;

            int len = (int)hfeldat.HFData.Length;
            int ct2 = 0;
            int ctt = 0;
            float peakdur2 = 0f;

            // Threshold is looked up by model and channel, unlike ComputeLFPeakDuration2, which
            // derives it from the nominal RMS.
            float endval = SiteAnalyzer.Utils.GetLFEnd(m_Model, (int)hfeldat.ChanNum);

            for (int i = 0; i < len/2; i++) //assumption - need to check upper half for negative peak (in case the first peak is negative)
            {
                // Index i + len / 2 pairs each sample with the one a full cycle later, given len /
                // 2 samples per cycle.
                float dat = hfeldat.HFData[i] - hfeldat.HFData[i + (len / 2)];
                if (Math.Abs(dat) > Math.Abs(peakval))
                {
                    peakval = dat;
                }
                // A sample over the threshold extends the run and resets the quiet counter, so
                // short dips under 25 samples do not split a run.
                if (Math.Abs(dat) > endval)
                {
                    ctt++;
                    ct2 = 0;
                }
                else if (ctt > 0)
                {
                    ctt++;
                    ct2++;
                    // 25 quiet samples in a row close the run; the run is then measured without
                    // those 25.
                    if (ct2 >= 25)
                    {
                        // Samples become microseconds as samples × 10^6 / samples per cycle /
                        // frequency. Example: ctt 57 gives 32 × 1,000,000 / 256 / 60 ≈ 2083 for a
                        // 512-sample buffer at 60 Hz. The product and the division by len / 2 are
                        // done in int, which stays in range for runs up to 2147 samples, and only
                        // the last step is float.
                        durval = (float)((ctt - 25)*1000*1000 / (len / 2) / m_ACFreq);
                        ctt = 0;
                        ct2 = 0;
                        if (durval > peakdur2)
                        {
                            peakdur2 = durval;
                        }
                    }
                }
            }
            // A run still open at the end of the half buffer is counted without its trailing quiet
            // samples (ctt - ct2).
            if (ctt > 0)
            {
                durval = (float)((ctt - ct2) * 1000 * 1000 / (len / 2) / m_ACFreq);
                if (durval > peakdur2)
                {
                    peakdur2 = durval;
                }
            }
            // durval returns the longest run, not the last one.
            durval = peakdur2;
        }
        /// <summary>
        /// Estimates the phase of the cycle from a single DFT bin. Correlating a signal A·sin(angle
        /// + φ) with sin and cos over one cycle gives sumsin ∝ cos φ and sumcos ∝ sin φ, so
        /// Atan2(sumcos, sumsin) returns φ. Example: a pure cosine gives sumsin 0 and a positive
        /// sumcos, so 90 degrees. The result is turned into degrees between 0 and 360.
        /// </summary>
        private static float ComputePhaseAngle(HFDataFile.HFELDataType hfeldat)
        {
            // One cycle is half the buffer; only that many samples enter each correlation.
            int len = (int)hfeldat.HFData.Length / 2;
            double sumsin = 0;
            double sumcos = 0;
            double totval = 0;

            for (int i = 0; i < len; i++)
            {
                // i % len equals i in this loop; the same expression in the second loop maps i =
                // len and above back onto 0 to len - 1, so both halves use the same angles.
                double angle = 2.0 * Math.PI * (i % len) / len;
                float dat = hfeldat.HFData[i];
                totval += Math.Abs(dat);
                sumsin += dat * Math.Sin(angle);
                sumcos += dat * Math.Cos(angle);

            }
            // When the first half's mean absolute value is under 50 it counts as too weak, and the
            // phase is taken from the second half instead.
            if ((totval / len) < 50)
            {
                sumsin = 0;
                sumcos = 0;
                totval = 0;
                // Sums are cleared first so the second half is used on its own, not added to the
                // first.
                for (int i=len; i < (int)hfeldat.HFData.Length; i++)
                {
                    double angle = 2.0 * Math.PI * (i % len) / len;
                    float dat = hfeldat.HFData[i];
                    totval += Math.Abs(dat);
                    sumsin += dat * Math.Sin(angle);
                    sumcos += dat * Math.Cos(angle);
                }
            }

            // Atan2 takes sumcos as y and sumsin as x, giving φ in radians from -π to π.
            float ret = (float)Math.Atan2(sumcos, sumsin);
            // Radians to degrees; since Atan2 stays within -180 to 180, % 360 leaves the value
            // unchanged and negatives are wrapped below. Example: -90 becomes 270.
            ret = (float)(ret * 180 / Math.PI % 360.0);
            if (ret < 0.0)
            {
                ret += 360.0f;
            }
            return ret;
        }
        /// <summary>
        /// Returns log2 of a power of two up to 32768 by comparing against 2^i for i from 0 to 15.
        /// 1 and any value outside that set return 0.
        /// </summary>
        static private uint32 NumberOfBitsNeeded(uint32 PowerOfTwo) //returns # of bits
        {
            for (uint32 i = 0; i < 16; i++)
            {
                if (PowerOfTwo == Math.Pow(2.0, i))
                {
                    return i;
                }
            }

            return 0;
        }
        /// <summary>
        /// A power of two has a single set bit, so X &amp; (X - 1) is zero. Example: 64 &amp; 63 =
        /// 0, while 48 &amp; 47 = 32. Values 0 and 1 are rejected first.
        /// </summary>
        static private bool IsPowerOfTwo(uint32 X)
        {
            if (X < 2)
            {
                return false;
            }

            if ((X & (X - 1)) == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Mirrors the lowest NumBits bits of Index. Example with 3 bits: 1 (001) becomes 4 (100)
        /// and 6 (110) becomes 3 (011).
        /// </summary>
        static private uint32 ReverseBits(uint32 Index, uint32 NumBits)
        {
            uint32 Rev = 0;
            for ( int i = 0; i < NumBits; i++)
            {
                // Each step moves the lowest remaining bit of Index onto the low end of Rev, which
                // shifts earlier bits up.
                Rev = (Rev << 1) | (Index & 1);
                Index >>= 1;
            }
            return Rev;
        }
        /// <summary>
        /// Iterative radix-2 FFT: inputs go into bit-reversed slots, then log2(NumSamples)
        /// butterfly stages of doubling width run in place, with the twiddle factor rotated by
        /// recurrence instead of computing Sin and Cos per butterfly. The forward direction uses a
        /// +2π angle and the inverse -2π with 1/N scaling. NumSamples must be a power of two from 2
        /// to 32768, the range NumberOfBitsNeeded covers, and both inputs need at least that many
        /// elements. The return value is 0 on every path.
        /// </summary>
        public static float_t FourierTransform(uint32 NumSamples, float_t[] RealIn, float_t[] ImageIn, out float_t[] RealOut, out float_t[] ImagOut, bool InverseTransform)
        {
            // Outputs are allocated before validation, so a rejected size still returns
            // zero-filled arrays.
            RealOut = new float_t[NumSamples];
            ImagOut = new float_t[NumSamples];

            float_t sign;
            // Only the sign of the angle differs between the two directions; the 1/N scaling is
            // added at the end.
            if (InverseTransform)
            {
                sign = -2.0f * (float)Math.PI;
            }
            else
            {
                sign = 2.0f * (float)Math.PI;
            }

            // Calculate the number of butterfly stages = log base 2 of NumSamples
            if (!IsPowerOfTwo(NumSamples) || NumSamples < 2)
            {
                // Invalid sizes return the zero-filled outputs without touching the inputs.
                return 0;
            }

            // Stage count is also the bit width for the reversal below.
            uint32 NumStages = NumberOfBitsNeeded(NumSamples);

            // Re-arrange the data in bit-reversed order
            uint32 ReversedIndex = 0;
            for (uint32 i = 0; i < NumSamples; i++)
            {
                // After this reordering the butterflies can work in place in natural order.
                // Example for 8 points: input 1 lands at 4 and input 3 at 6.
                ReversedIndex = ReverseBits(i, NumStages);
                RealOut[ReversedIndex] = RealIn[i];
                ImagOut[ReversedIndex] = ImageIn[i];
            }

            // Perform the butterfly floating-point calculations.

            uint32 BflyWidth = 1;
            // Stage is the span of the butterfly groups, 2, 4, 8 and so on up to NumSamples.
            for (uint32 Stage = 2; Stage <= NumSamples; Stage *= 2)
            {
                // Twiddle step for this stage is sign / Stage radians, for example 2π / 8 in the
                // 8-point stage.
                float_t WAngle = sign / Stage;
                float_t w1 = (float_t)Math.Sin(0.5f * WAngle);
                // w1 = 2·sin²(θ/2) = 1 − cos θ and w2 = sin θ; writing cos θ as 1 − w1 keeps
                // precision when θ is small.
                w1 = 2.0f * w1 * w1;
                float_t w2 = (float_t)Math.Sin(WAngle);

                // Each group starts at a multiple of Stage and holds BflyWidth butterflies.
                for (uint32 BflyNum = 0; BflyNum < NumSamples; BflyNum += Stage)
                {
                    float_t WReal = 1.0f;
                    float_t WImag = 0.0f;
                    uint32 BflyPos = BflyNum;
                    for (uint32 BflyCount = 0; BflyCount < BflyWidth; BflyCount++) // BflyCount is also Pos of "twiddle factor".
                    {
                        // Partner slot is BflyWidth away; WR and WI are that partner multiplied by
                        // the current twiddle W.
                        uint32 BflyOffsetPos = BflyPos + BflyWidth;

                        // Do the FHT ("butterfly") calculation...

                        float_t WR = WReal * RealOut[BflyOffsetPos] - WImag * ImagOut[BflyOffsetPos];
                        float_t WI = WImag * RealOut[BflyOffsetPos] + WReal * ImagOut[BflyOffsetPos];

                        // The partner slot is written first, from the value at BflyPos before that
                        // value is updated on the next lines.
                        RealOut[BflyOffsetPos] = RealOut[BflyPos] - WR;
                        ImagOut[BflyOffsetPos] = ImagOut[BflyPos] - WI;

                        // Upper slot gets the sum; both results come from the same old value at
                        // BflyPos.
                        RealOut[BflyPos] = RealOut[BflyPos] + WR;
                        ImagOut[BflyPos] = ImagOut[BflyPos] + WI;

                        // Update the "twiddle factors"
                        float_t TWReal = w1 * WReal + w2 * WImag;
                        // With TWReal this multiplies W by e^(iθ): WImag becomes WImag·cos θ +
                        // WReal·sin θ and WReal becomes WReal·cos θ − WImag·sin θ, with cos θ
                        // written as 1 − w1. WReal is updated last because this line needs its old
                        // value.
                        WImag = WImag - w1 * WImag + w2 * WReal;
                        WReal = WReal - TWReal;

                        // Moves to the next butterfly in the group, which uses the next twiddle
                        // power.
                        BflyPos++;
                    }
                }
                // The next stage's butterflies are as wide as this stage's span.
                BflyWidth = Stage;
            }

            // Normalize the data IF we are inverse transforming
            if (InverseTransform)
            {
                // Only the inverse is scaled by 1/N, so a forward transform followed by an inverse
                // returns the inputs.
                for (int i = 0; i < NumSamples; i++)
                {
                    RealOut[i] /= NumSamples;
                    ImagOut[i] /= NumSamples;
                }
            }

            return 0;
        }
        /// <summary>
        /// Estimates total harmonic distortion in percent around idx. A 256-sample window centred
        /// on idx is clamped into the array, every 4th sample is kept to give 64 points, and a
        /// 64-point FFT is taken. Bin 1, one cycle across the window, is the reference; bins 2 to
        /// 31 are each divided by it, their squared ratios summed, and the square root × 100
        /// returned. Example: only bin 3 present at 5 % of bin 1 gives √0.0025 × 100 = 5. Null
        /// input returns 0, and VoltVals needs at least 256 samples.
        /// </summary>
        private static float ComputeTHD(float[] VoltVals, int idx)
        {
            if (VoltVals == null)
            {
                return 0f;
            }
            const int NSAMPLES = 256;
            // These arrays are replaced by the ones FourierTransform allocates.
            float[] outreal = new float[NSAMPLES / 4];
            float[] outimag = new float[NSAMPLES / 4];
            // configure the inputs, start at idx - NSAMPLES/2
            int vstartidx = idx - NSAMPLES / 2;
            // Clamps the window into the array. Example: idx 50 starts at 0; idx 1000 in a
            // 1024-sample array would start at 872 and end past the end, so it starts at 768.
            if (vstartidx < 0)
            {
                vstartidx = 0;
            }
            else if (vstartidx + NSAMPLES > VoltVals.Length)
            {
                vstartidx = VoltVals.Length - NSAMPLES;
            }
            float[] inreal = new float[NSAMPLES / 4];
            float[] inimag = new float[NSAMPLES / 4];
            // decimate the sample
            for (int i = 0; i < inreal.Length; i++)
            {
                // Picks samples vstartidx, +4, +8 up to +252; the imaginary input stays zero.
                inreal[i] = VoltVals[vstartidx + i * 4];
            }
            FourierTransform((uint)inreal.Length, inreal, inimag, out outreal, out outimag, false);

            // A zero fundamental makes every ratio below infinite or NaN.
            double fundamental = Math.Sqrt(outreal[1] * outreal[1] + outimag[1] * outimag[1]);
            double alleven = 0;
            double allodd = 0;
            double harm3 = 0;
            // Loop stops below half the 64 points, at bin 31, the highest bin with its own
            // frequency in a real-input FFT.
            for (int i = 2; i < inreal.Length / 2; i++)
            {
                double temp = (Math.Sqrt((outreal[i] * outreal[i]) + (outimag[i] * outimag[i])))/fundamental;
                alleven += temp * temp;
                if ((i & 0x1) == 0)
                {
                    harm3 += temp*temp;
                }
                else
                {
                    allodd += temp*temp;
                }
            }
            double h3 = Math.Sqrt(harm3);
            double htodd = Math.Sqrt(allodd);
            // Root of the summed squared ratios, scaled to percent.
            alleven = Math.Sqrt(alleven) * 100;
            return (float)alleven;
        }


        /// <summary>
        /// LF pass used by ComputePeakDuration when newpeakdur is set. It rejects buffers with any
        /// sample beyond MAX_VOLT_VAL and fits a phase with ComputePhaseAngle. It then finds the
        /// longest run where a sample differs from the one 256 earlier by more than the threshold
        /// for nomrms. Finally it compares the RMS of the raw samples over that run, at least 128
        /// samples, with the RMS of an ideal sine of amplitude nomrms × √2 at the fitted phase.
        /// </summary>
        private static void ComputeLFPeakDuration2(HFDataFile.HFELDataType hfeldat, ref float nomrms, out float peakval, out float durval, out float phaseangle, out float transen, out float thd)
        {
            peakval = 0f;
            durval = 0f;
            phaseangle = 0f;
            transen = 0f;
            thd = 0f;


            // halflen is the number of samples per cycle in the phase and duration math.
            int len = (int)hfeldat.HFData.Length;
            int halflen = len / 2;
            int ctt = 0;
            int ct2 = 0;
            float maxdur = 0f;

            try
            {
                // Every sample is checked before any other work, so a single out-of-range value
                // returns all zeros.
                for (int i = 0; i < len; i++)
                {
                    if (Math.Abs(hfeldat.HFData[i]) > MAX_VOLT_VAL)
                    {
                        return;
                    }
                }
                // Threshold comes from the nominal RMS rather than from the model and channel.
                float endval = SiteAnalyzer.Utils.GetLFEnd(nomrms);
                phaseangle = ComputePhaseAngle(hfeldat);
                // A NaN phase falls back to 0 degrees so phaseofs below stays a number.
                if (float.IsNaN(phaseangle))
                {
                    phaseangle = 0f;
                }
                // Rounded to whole degrees; the same value goes back to ComputePeakDuration, which
                // flips the HF sign above 180.
                phaseangle = (float)Math.Round(phaseangle, 0);
                //upper half is the pure(ish) waveform, so start there
                double phaseofs = (double)(phaseangle / 360.0) * (halflen); // total is len/2 & 360 degrees == len/2
                // Peak of the nominal sine. Example: nomrms 120 gives about 169.7.
                float nsf = nomrms * (float)Math.Sqrt(2.0);

                // If no run is found, the RMS window starts at the halfway point and covers 128
                // samples.
                int pkidx = halflen;
                int dur = 0;
                // Starting at 256 keeps i - 256 inside the array. Each sample is compared with the
                // one a fixed 256 samples earlier, which is one cycle back when halflen is 256.
                for (int i = 256; i < len; i++)
                {
                    // Difference rather than raw value, so a steady repeating waveform cancels
                    // out.
                    float dat = hfeldat.HFData[i] - hfeldat.HFData[i - 256];
                    if (Math.Abs(dat) > Math.Abs(peakval))
                    {
                        peakval = dat;
                    }
                    // Run logic matches ComputeLFPeakDuration: over-threshold samples extend the
                    // run, and 25 quiet samples in a row close it.
                    if (Math.Abs(dat) > endval)
                    {
                        ctt++;
                        ct2 = 0;
                    }
                    else if (ctt > 0)
                    {
                        ctt++;
                        ct2++;
                        if (ct2 >= 25)
                        {
                            // Example: a 57-sample span closed here counts 32 samples, 32 ×
                            // 1,000,000 / 256 / 60 ≈ 2083 for halflen 256 at 60 Hz.
                            durval = (float)((ctt - 25) * 1000 * 1000 / (halflen) / m_ACFreq);
                            if (durval > maxdur)
                            {
                                maxdur = durval;
                                dur = ctt - 25;
                                // i - ctt + 1 is the first sample of the run just closed, since
                                // ctt counted through i.
                                pkidx = (int)(i - ctt + 1);
                            }
                            ctt = 0;
                            ct2 = 0;
                        }
                    }
                }
                // A run still open at the end keeps its full ctt, quiet tail included, and its
                // window index is taken from the end of the buffer.
                if (ctt > 0)
                {
                    durval = (float)(ctt * 1000 * 1000 / (halflen) / m_ACFreq);
                    if (durval > maxdur)
                    {
                        maxdur = durval;
                        dur = ctt;
                        pkidx = (int)(len - ctt + 1);
                    }
                }
                // durval reports the longest run, and dur holds that run's length in samples.
                durval = maxdur;
                // The RMS window is the run length but never under 128 samples, and pkidx is
                // pulled back so the window ends no later than the buffer end. Example: len 512,
                // pkidx 450 and rmscnt 128 give pkidx 384.
                int rmscnt = dur;
                if (rmscnt < 128)
                {
                    rmscnt = 128;
                }
                if ((pkidx + rmscnt) > (int)hfeldat.HFData.Length)
                {
                    pkidx = (int)hfeldat.HFData.Length - rmscnt;
                }
                float rms1 = 0;
                float rms2 = 0;
                // Both sums cover the same index range, so the ratio compares like with like.
                for (int i = pkidx; i < (pkidx + rmscnt); i++)
                {
                    // Ideal sample at index i from the same model as ComputeShape: halflen samples
                    // per cycle, shifted by phaseofs.
                    float val1 = (float)(nsf * (Math.Sin((2.0 * Math.PI) * (i + phaseofs) / (halflen))));
                    rms2 += (val1 * val1);
                    rms1 += ((hfeldat.HFData[i] * hfeldat.HFData[i]));
                }
                // rms1f is the RMS of the ideal sine and rms2f the RMS of the measured samples
                // over the same window; transen is measured over ideal in percent. Example: a
                // measured RMS of 180 against an ideal 120 gives 150.
                float rms1f = (float)Math.Sqrt(rms2 / rmscnt);
                float rms2f = (float)Math.Sqrt(rms1 / rmscnt);
                // TransEn = volts of transient compared to normal.  
                transen = rms2f / rms1f * 100.0f;
            }
            catch (Exception ex)
            {
                // An exception is only printed; the caller gets the outputs as set up to that
                // point.
                Console.WriteLine(ex);
            }
        }


        public bool ProcessBinFile()
        {
            return true;
        }

        
        /// <summary>
        /// Rewrites Event.log under fpath in place. Each line goes to EventX.log: transient rows
        /// get their measurement columns recomputed from the HFEH and HFEL files, and RMS Surge
        /// rows with a zero column count get 8. The original is then deleted and the temporary file
        /// renamed over it. Returns false with a message box when either file cannot be opened or
        /// the swap fails; a parse error throws out of the method.
        /// </summary>
        public static bool ProcessASCIIFile(string fpath, bool newpeakdur)
        {

            // Paths are joined with a backslash, so fpath must not end in one.
            string evlogfile = fpath + "\\Event.log";
            string evlogtemp = fpath + "\\EventX.log";
            StreamReader inputFile = null;
            StreamWriter outputFile = null;

            try
            {
                // The reader is opened before the writer, and the catch blocks below rely on that
                // order.
                inputFile = new StreamReader(evlogfile);
                outputFile = new StreamWriter(evlogtemp);
            }
            catch (UnauthorizedAccessException x)
            {
                Console.WriteLine(x);
                string msg = "You do not have write access to file: ";
                // Which stream exists tells which file failed: no reader means Event.log,
                // otherwise the temporary file.
                if (inputFile == null)
                {
                    msg += evlogfile;
                }
                else
                {
                    msg += evlogtemp;
                }
                System.Windows.Forms.MessageBox.Show(msg,"Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
            }
            catch (IOException x)
            {
                Console.WriteLine(x);
                string msg = "Unable to open file: ";
                if (inputFile == null)
                {
                    msg += evlogfile;
                }
                else
                {
                    msg += evlogtemp;
                }
                System.Windows.Forms.MessageBox.Show(msg, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            // If either stream failed to open, nothing is converted and the original log is
            // untouched.
            if (inputFile == null || outputFile == null)
            {
                return false;
            }
            //read the header
            EventLogFileHeader evlogheader = new EventLogFileHeader();
            string line = "";


            // line is passed by ref so the header reader can hand back where it stopped; the loop
            // below processes whatever line holds first.
            evlogheader.ReadASCIIHeader(ref inputFile, ref line);
            evlogheader.WriteASCIIHeader(ref outputFile, "Event.log");

            // Sets the static model used by the HF sample-rate and threshold lookups for this
            // file.
            m_Model = evlogheader.GetModel();

            // Both waveform readers are catalogued and opened before the loop, which reads them by
            // event ID.
            HFELDataFile hfelread = new HFELDataFile(fpath);
            hfelread.Catalog();
            hfelread.Open();

            HFEHDataFile hfehread = new HFEHDataFile(fpath);
            hfehread.Catalog();
            hfehread.Open();


            //Read the rest of the file
            string line2 = line;
            // 60 is the default until a 'Master AC Freq' row is seen.
            m_ACFreq = 60.0f;
            while (line != null)
            {
                // Rows starting with a comma carry settings rather than events, as ToASCII writes
                // its Master AC Freq and USB Download rows. The frequency is everything after the
                // 14-character label.
                if (line != "" && line.Substring(0, 1) == ",")
                {
                    int index = line.IndexOf("Master AC Freq");
                    // IndexOf > 0 is enough here because the row starts with a comma, so the label
                    // can never be at index 0.
                    if (index > 0)
                    {
                        // Convert.ToSingle parses with the current culture and throws on text it
                        // cannot read, which leaves this method through the exception.
                        m_ACFreq = Convert.ToSingle(line.Substring(index + 14));
                    }
                }
                // Event rows are tab-separated: time, event ID, type, then type-specific fields.
                // Only transient types and RMS Surge are changed; every other row is written back
                // as read.
                if (line != "" && line.Substring(0, 1) != ",")
                {
                    int sidx = 0;
                    // The first tab ends the time field, which is skipped.
                    int eidx = line.IndexOf('\t', sidx);
                    sidx = eidx + 1;
                    eidx = line.IndexOf('\t', sidx);
                    // Event ID must be a plain unsigned number, or Convert.ToUInt32 throws.
                    uint eventid = Convert.ToUInt32(line.Substring(sidx, eidx - sidx));
                    sidx = eidx + 1;
                    eidx = line.IndexOf('\t', sidx);
                    // The type may be the last field, as in rows with no further data.
                    if (eidx < 0)
                    {
                        eidx = line.Length;
                    }
                    string etype = line.Substring(sidx, eidx - sidx);
                    // Three type names share the transient path, so older and newer names are all
                    // reprocessed.
                    if (etype == "HF Transient" || etype == "HF Impulse" || etype == "Transient")
                    {
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        int chan = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        // line2 keeps the text up to the channel field, without its trailing tab;
                        // everything after it is rebuilt.
                        line2 = line.Substring(0, eidx);

                        // Skips three fields and lands on the fourth after the channel, which is
                        // read as the nominal RMS.
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }

                        float peakval;
                        float durval;
                        float phaseangle;
                        float transen;
                        float thd;
                        // Convert.ToInt32 accepts only whole numbers, so this column must hold no
                        // decimal point.
                        float nomrms = (float)Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        ComputePeakDuration(hfehread, hfelread, (int)eventid, newpeakdur, ref nomrms, out peakval, out durval, out phaseangle, out transen, out thd);

                        // The format strings end in a tab character, so each ToString writes the
                        // value rounded to a whole number followed by a tab. New columns are peak,
                        // duration, phase, nominal RMS, then shape average and shape peak with two
                        // decimals.
                        line2 = line2 + "\t" + peakval.ToString("0\t");
                        if (m_Model == "EPA-2000")
                        {
                            // For this model string the duration is doubled before it is written.
                            durval = durval * 2;
                        }
                        // nomrms goes back unchanged apart from rounding.
                        line2 = line2 + durval.ToString("0\t") + phaseangle.ToString("0\t") + nomrms.ToString("0\t");

                        sidx = eidx + 1;
                        float shapeavg;
                        float shapepeak;
                        // Shape uses the phase angle just computed, so it must follow
                        // ComputePeakDuration; an unreadable HFEL record writes -1.00 for both
                        // values.
                        ComputeShape(hfelread, (int)eventid, phaseangle, out shapeavg, out shapepeak);
                        line2 = line2 + shapeavg.ToString("0.00") + "\t" + shapepeak.ToString("0.00");
                    }
                    else if (etype == "RMS Surge")
                    {
                        // Walks past the channel to the next field and keeps everything up to and
                        // including that field's tab; the field after it is the column count.
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        line2 = line.Substring(0, eidx + 1);
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        // Column count must be a whole number or Convert.ToInt32 throws.
                        int cols = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        if (cols == 0)
                        {
                            //previous file format (this really applies to 5000 generation firmware
                            cols = 8;
                        }
                        sidx = eidx + 1;
                        // The rest of the line after the count is appended unchanged.
                        line2 = line2 + cols.ToString("0") + "\t" + line.Substring(sidx);

                    }
                }
                if (outputFile != null)
                { //Writes the array to the file location.
                    outputFile.WriteLine(line2);
                }
                //Reads each line into a string and runs a string operation to the line to get rid of any trailing spaces tabs to clean up.
                line = inputFile.ReadLine();
                if (line != null)
                {
                    // Trim removes leading as well as trailing whitespace, so the comma check and
                    // the field positions see the first real character.
                    line = line.Trim();
                }
                // line2 starts as an unmodified copy; the branches above replace it only for rows
                // they rewrite.
                line2 = line;
            } //it will continue to loop till the end of the file

            // Readers are closed before File.Delete, since Windows refuses to delete a file that
            // is still open.
            hfelread.Close();
            hfehread.Close();
            inputFile.Close();
            if (outputFile != null) 
            {
                //Closes the read stream and write stream.
                outputFile.Close();
                // Delete then Move replaces the log; if Move fails after the delete, only
                // EventX.log holds the data.
                try 
                {
                    //Deletes the non temp file.
                    File.Delete(evlogfile);
                    //Renames the temp file.
                    File.Move(evlogtemp, evlogfile);
                }
                catch (UnauthorizedAccessException x)
                {
                    Console.WriteLine(x);
                    string msg = "You do not have write access to file: ";
                    if (inputFile == null)
                    {
                        msg += evlogfile;
                    }
                    else
                    {
                        msg += evlogtemp;
                    }
                    System.Windows.Forms.MessageBox.Show(msg, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }
                catch (IOException x)
                {
                    Console.WriteLine(x);
                    string msg = "Unable to open file: ";
                    if (inputFile == null)
                    {
                        msg += evlogfile;
                    }
                    else
                    {
                        msg += evlogtemp;
                    }
                    System.Windows.Forms.MessageBox.Show(msg, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Converts in place: reads Event.lgd under fpath and writes Event.log beside it.
        /// </summary>
        public static bool ToASCII(string fpath)
        {
            return ToASCII(fpath, fpath);
        }
        /// <summary>
        /// Converts Event.lgd under srcpath into Event.log under dstpath. The header is written
        /// first by WriteASCIIHeader, then the file is reopened for append and one text line is
        /// written per binary record until the stream ends. The HFEL file under srcpath is opened
        /// so transient records with a zero shape score can be rescored. Returns false with a
        /// message box if the source is missing or unreadable or the header cannot be read, and
        /// true otherwise, even when a read error ends the loop early.
        /// </summary>
        public static bool ToASCII(string srcpath, string dstpath)
        {
            string evlogfile = srcpath;
            // A trailing backslash is added only when missing, so paths with or without one both
            // work.
            if (!evlogfile.EndsWith("\\"))
            {
                evlogfile += "\\";
            }
            evlogfile += "Event.lgd"; 
            string evlogfilenew = dstpath;
            if (!evlogfilenew.EndsWith("\\"))
            {
                evlogfilenew += "\\";
            }
            evlogfilenew += "Event.log";
            // Bare file name passed to WriteASCIIHeader and shown in the read-error message.
            string evlogfile2 = "Event.log";

            Stream inputFile = null;
            BinaryReader inputFile2 = null;

            if (File.Exists(evlogfile))
            {
                try
                {
                    // A null stream from Utils.MyFileOpen returns false without a message box.
                    inputFile = Utils.MyFileOpen(evlogfile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    if (inputFile == null)
                    {
                        return false;
                    }
                    inputFile2 = new BinaryReader(inputFile);
                }
                catch (Exception x)
                {
                    Console.WriteLine(x);
                    if (inputFile2 != null)
                    {
                        inputFile2.Close();
                    }
                    if (inputFile != null)
                    {
                        inputFile.Close();
                    }
                    System.Windows.Forms.MessageBox.Show("Unable to Open file: " + evlogfile + "\n\n" + x.Message, "Error",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Unable to find file: " + evlogfile, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }

            EventLogFileHeader evlogheader = new EventLogFileHeader();
            // A negative result means the header could not be read, and no output is written.
            if (evlogheader.ReadBinaryHeader(inputFile2) < 0)
            {
                System.Windows.Forms.MessageBox.Show("Error reading file: " + evlogfile, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            // The model from this header replaces any earlier value before any transient is
            // scored.
            m_Model = evlogheader.GetModel();

            // The header is written as a separate step, and the stream below opens the same file
            // in append mode so the records follow it.
            if (evlogheader.WriteASCIIHeader(evlogfilenew, evlogfile2) < 0)
            {
                return false;
            }

            StreamWriter outputFile = null;
            try
            {
                // true selects append mode, keeping the header just written.
                outputFile = new StreamWriter(evlogfilenew, true);
            }
            catch (IOException x)
            {
                Console.WriteLine(x);
                System.Windows.Forms.MessageBox.Show("Unable to open file: " + evlogfilenew, "Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }

            // Only the HFEL file is opened, because shape scoring needs only the raw waveform.
            HFELDataFile hfelread = new HFELDataFile(srcpath);
            hfelread.Catalog();
            hfelread.Open();


            // Stops on EndOfStreamException. Every field of a record is read before anything is
            // written, so a truncated last record adds no text.
            bool eof = false;
            while (!eof)
            {
                try
                {
                    // One record is read field by field in ELogEntryType order: time,
                    // milliseconds, ID, type, channel, four values, two shape floats, 44 bytes in
                    // all.
                    DateTime dt = Utils.Time_T2DateTime(inputFile2.ReadUInt32());
                    UInt32 ms = inputFile2.ReadUInt32();
                    // Carries one overflowing second. Example: 1250 ms becomes one more second and
                    // 250 ms; only one carry is applied.
                    if (ms >= 1000)
                    {
                        dt = dt.AddSeconds(1.0f);
                        ms = (UInt32)((int)ms - 1000);
                    }

                    UInt32 eventid = inputFile2.ReadUInt32();
                    // Any Int32 is cast; values with no case below simply produce no line.
                    EventType eventtype = (EventType)inputFile2.ReadInt32();
                    // Stored channels are zero-based, and the text shows them from 1.
                    int chanid = inputFile2.ReadInt32() + 1;

                    int[] vals = new int[4];
                    int i;
                    for (i = 0; i < 4; i++)
                    {
                        vals[i] = inputFile2.ReadInt32();
                    }

                    // Shape scores were stored when the event was logged; zero triggers a
                    // recompute for transients.
                    float shapeavg = inputFile2.ReadSingle();
                    float shapepeak = inputFile2.ReadSingle();


                    string outval;
                    string time;
                    float fval0, fval1;

                    // Each case writes one line ending in \r\n, and types without a case, such as
                    // EVT_SHOCK, write nothing. Events with millisecond timing get a '.' and three
                    // digits right after the seconds, which ToBinary reads back from character
                    // positions 20 to 22.
                    switch ((EventType)eventtype)
                    {
                        case EventType.EVT_START:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outval = "Start";
                            // vals[0] of 1 or 2 adds a sync note to Start, and ToBinary turns the
                            // note back into the same value.
                            if (vals[0] == 1)
                            {
                                outval = outval + " - Sync";
                            }
                            else if (vals[0] == 2)
                            {
                                outval = outval + " - Sync Fail";
                            }
                            outval = outval + "\r\n";
                            outputFile.Write(outval);
                            break;
                        case EventType.EVT_STOP:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Stop\r\n");
                            break;
                        case EventType.EVT_SHUTDOWN:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("System Shutdown\r\n");
                            break;
                        case EventType.EVT_SNAPSHOT:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Snapshot\r\n");
                            break;
                        case EventType.EVT_POWER_UP:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            // Any non-zero vals[0] marks a debug power-up.
                            if (vals[0] != 0)
                            {
                                outputFile.Write("System Power-Up - Debug\r\n");
                            }
                            else
                            {
                                outputFile.Write("System Power-Up\r\n");
                            }
                            break;
                        case EventType.EVT_SWELL_SNAPSHOT:
                            // The time ends in '.' so the millisecond digits follow directly.
                            time = dt.ToString("MMM dd, yy HH:mm:ss.");
                            outputFile.Write(time);
                            outputFile.Write(ms.ToString("000\t"));
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Waveform Capture\r\n");
                            break;
                        case EventType.EVT_RMS_NOMINAL:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("RMS Nominal\t");
                            outputFile.Write(chanid.ToString("0\t"));
                            // Stored in thousandths; the '0' format rounds to a whole number, so
                            // the fraction is lost in text. Example: 120400 writes 120.
                            fval0 = vals[0] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\r\n"));
                            break;
                        case EventType.EVT_RMS_RENOMINAL:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("RMS Re-Nominal\t");
                            outputFile.Write(chanid.ToString("0\t"));
                            fval0 = vals[0] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\t"));
                            fval0 = vals[1] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\r\n"));

                            break;
                        case EventType.EVT_HF_TRANSIENT:
                            time = dt.ToString("MMM dd, yy HH:mm:ss.");
                            outputFile.Write(time);
                            outputFile.Write(ms.ToString("000\t"));
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Transient\t");
                            outputFile.Write(chanid.ToString("0\t"));
                            outputFile.Write(vals[0].ToString("0\t"));
                            outputFile.Write(vals[1].ToString("0\t"));
                            outputFile.Write(vals[2].ToString("0\t"));
                            fval0 = vals[3] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\t"));
                            if (shapeavg == 0) //recompute if 0 (older event logs don't have shape
                            {
                                float nomrms = (float)vals[2];
                                ComputeShape(hfelread, (int)eventid, nomrms, out shapeavg, out shapepeak);
                            }
                            // -1 comes from a failed HFEL read. The line then ends after the
                            // nominal column with no shape fields, which ToBinary detects by
                            // reaching the end of the line.
                            if (shapeavg == -1)
                            {
                                outputFile.Write("\r\n");
                            }
                            else
                            {
                                // Two decimals are kept for shape scores, unlike the whole-number
                                // columns.
                                outputFile.Write(shapeavg.ToString("0.00\t"));
                                outputFile.Write(shapepeak.ToString("0.00\r\n"));
                            }
                            break;
                        case EventType.EVT_HF_VOLT_SENS:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("HF Volt Sensitivity\t");
                            outputFile.Write(chanid.ToString("0\t"));
                            outputFile.Write(vals[0].ToString("0\r\n"));
                            break;
                        case EventType.EVT_DEBUG:
                            time = dt.ToString("MMM dd, yy HH:mm:ss.");
                            outputFile.Write(time);
                            outputFile.Write(ms.ToString("000\t"));
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Debug\t");
                            outputFile.Write(chanid.ToString("0\t"));
                            outputFile.Write(vals[0].ToString("0\t"));
                            outputFile.Write(vals[1].ToString("0\t"));
                            outputFile.Write(vals[2].ToString("0\t"));
                            outputFile.Write(vals[3].ToString("0\r\n"));
                            break;

                        case EventType.EVT_SHAPE_SENS:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Shape Sensitivity\t");
                            outputFile.Write(chanid.ToString("0\t"));
                            outputFile.Write(vals[0].ToString("0\r\n"));
                            break;

                        case EventType.EVT_RMS_VOLT_SAG:
                        case EventType.EVT_RMS_VOLT_SURGE:
                            time = dt.ToString("MMM dd, yy HH:mm:ss.");
                            outputFile.Write(time);
                            outputFile.Write(ms.ToString("000\t"));
                            outputFile.Write(eventid.ToString("0\t"));
                            if (eventtype == EventType.EVT_RMS_VOLT_SAG)
                            {
                                outputFile.Write("RMS Sag\t");
                            }
                            else
                            {
                                outputFile.Write("RMS Surge\t");
                            }
                            outputFile.Write(chanid.ToString("0\t"));
                            // First and third values are in thousandths, the second is written as
                            // stored.
                            fval0 = vals[0] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\t"));
                            outputFile.Write(vals[1].ToString("0\t"));
                            fval1 = vals[2] / 1000.0f;
                            outputFile.Write(fval1.ToString("0\r\n"));
                            break;
                        case EventType.EVT_POWER_FAIL:
                            // Milliseconds are printed only when non-zero; ToBinary checks for the
                            // '.' at index 19 before reading them.
                            if (ms == 0)
                            {
                                time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                                outputFile.Write(time);
                            }
                            else
                            {
                                time = dt.ToString("MMM dd, yy HH:mm:ss.");
                                outputFile.Write(time);
                                outputFile.Write(ms.ToString("000\t"));
                            }
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Power Failure\t");
                            outputFile.Write(chanid.ToString("0\r\n"));
                            break;

                        case EventType.EVT_POWER_RESTORE:
                            if (ms == 0)
                            {
                                time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                                outputFile.Write(time);
                            }
                            else
                            {
                                time = dt.ToString("MMM dd, yy HH:mm:ss.");
                                outputFile.Write(time);
                                outputFile.Write(ms.ToString("000\t"));
                            }
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Power Restore\t");
                            outputFile.Write(chanid.ToString("0\r\n"));
                            break;
                        case EventType.EVT_SSDISABLE:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Sag/Surge Disabled\t");
                            outputFile.Write(chanid.ToString("0\r\n"));
                            break;
                        case EventType.EVT_SHAPE_DISABLE:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Shape Disabled\t");
                            outputFile.Write(chanid.ToString("0\r\n"));
                            break;
                        case EventType.EVT_HFCHAN_DISABLE:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("HF Transients Disabled\t");
                            outputFile.Write(chanid.ToString("0\r\n"));
                            break;
                        case EventType.EVT_LINE_IMPED:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Line Impedance\t");
                            outputFile.Write(chanid.ToString("0\t"));
                            // First value is stored in ten-thousandths, the other three in
                            // thousandths.
                            fval0 = (float)vals[0] / 10000.0f;
                            outputFile.Write(fval0.ToString("0\t"));
                            fval0 = (float)vals[1] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\t"));
                            fval0 = (float)vals[2] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\t"));
                            fval0 = (float)vals[3] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\r\n"));
                            break;
                        case EventType.EVT_MASTER_ACFREQ:
                            // The two leading commas mark this as a settings row, which
                            // ProcessASCIIFile and ToBinary look for; the frequency keeps three
                            // decimals.
                            time = dt.ToString(",,MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Master AC Freq\t");
                            fval0 = (float)vals[0] / 1000.0f;
                            outputFile.Write(fval0.ToString("0.000\r\n"));
                            break;
                        case EventType.EVT_USB_DOWNLOAD:
                            time = dt.ToString(",,MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("USB Download - ");
                            // vals[0] of 0 writes 'No Reset' and anything else 'Reset'; ToBinary
                            // sets 0 only when it finds 'No Reset'.
                            if (vals[0] == 0)
                            {
                                outputFile.Write("No ");
                            }
                            outputFile.Write("Reset\r\n");
                            break;
                        case EventType.EVT_SYNC:
                            time = dt.ToString("MMM dd, yy HH:mm:ss.");
                            outputFile.Write(time);
                            outputFile.Write(ms.ToString("000\t"));
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Sync\t");
                            outputFile.Write(chanid.ToString("0\t"));

                            // Sync values are written raw, with no scaling.
                            outputFile.Write(vals[0].ToString("0\t"));
                            outputFile.Write(vals[1].ToString("0\r\n"));
                            break;
                        case EventType.EVT_PFAIL_DISABLED:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("PFail Disabled\t");
                            outputFile.Write(chanid.ToString("0\r\n"));
                            break;
                        case EventType.EVT_RMS_CURR_SURGE:
                        case EventType.EVT_DCV_TRIGGER:
                        case EventType.EVT_DCA_TRIGGER:
                            time = dt.ToString("MMM dd, yy HH:mm:ss.");
                            outputFile.Write(time);
                            outputFile.Write(ms.ToString("000\t"));
                            outputFile.Write(eventid.ToString("0\t"));
                            if (eventtype == EventType.EVT_DCV_TRIGGER)
                            {
                                outputFile.Write("DCV Trigger\t");
                            }
                            else if (eventtype == EventType.EVT_DCA_TRIGGER)
                            {
                                outputFile.Write("DCA Trigger\t");
                            }
                            else
                            {
                                outputFile.Write("Current Trigger\t");
                            }
                            outputFile.Write(chanid.ToString("0\t"));
                            fval0 = vals[0] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\t"));
                            outputFile.Write(vals[1].ToString("0\t"));
                            fval1 = vals[2] / 1000.0f;
                            outputFile.Write(fval1.ToString("0\r\n"));
                            break;
                        case EventType.EVT_MANUAL_TRIGGER:
                            time = dt.ToString("MMM dd, yy HH:mm:ss.");
                            outputFile.Write(time);
                            outputFile.Write(ms.ToString("000\t"));
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("Manual Trigger\t");
                            // The channel field holds a code here: 3 is End, 2 is Start with the
                            // value from vals[0], anything else Stop. ToBinary stores these codes
                            // minus one like other channels.
                            if (chanid == 3)
                            {
                                outputFile.Write("End\r\n");
                            }
                            else if (chanid == 2)
                            {
                                outputFile.Write("Start\t");
                                int chid = vals[0];
                                outputFile.Write(chid.ToString() + "\r\n");
                            }
                            else
                            {
                                outputFile.Write("Stop\r\n");
                            }
                            break;
                        case EventType.EVT_CURR_SURGE_DISABLE:
                        case EventType.EVT_DCV_DISABLE:
                        case EventType.EVT_DCA_DISABLE:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            if (eventtype == EventType.EVT_DCV_DISABLE)
                            {
                                outputFile.Write("DCV Trigger Disabled\t");
                            }
                            else if (eventtype == EventType.EVT_DCA_DISABLE)
                            {
                                outputFile.Write("DCA Trigger Disabled\t");
                            }
                            else
                            {
                                outputFile.Write("Current Trigger Disabled\t");
                            }
                            outputFile.Write(chanid.ToString("0\r\n"));
                            break;
                        case EventType.EVT_RMSCURR_NOMINAL:
                        case EventType.EVT_DCV_NOMINAL:
                        case EventType.EVT_DCA_NOMINAL:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            if (eventtype == EventType.EVT_DCV_NOMINAL)
                            {
                                outputFile.Write("DCV Nominal\t");
                            }
                            else if (eventtype == EventType.EVT_DCA_NOMINAL)
                            {
                                outputFile.Write("DCA Nominal\t");
                            }
                            else
                            {
                                outputFile.Write("RMS Curr Nominal\t");
                            }
                            outputFile.Write(chanid.ToString("0\t"));
                            fval0 = vals[0] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\r\n"));
                            break;
                        case EventType.EVT_RMSCURR_RENOMINAL:
                        case EventType.EVT_DCV_RENOMINAL:
                        case EventType.EVT_DCA_RENOMINAL:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            if (eventtype == EventType.EVT_DCV_RENOMINAL)
                            {
                                outputFile.Write("DCV Re-Nominal\t");
                            }
                            else if (eventtype == EventType.EVT_DCA_RENOMINAL)
                            {
                                outputFile.Write("DCA Re-Nominal\t");
                            }
                            else
                            {
                                outputFile.Write("RMS Curr Re-Nominal\t");
                            }
                            outputFile.Write(chanid.ToString("0\t"));
                            fval0 = vals[0] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\t"));
                            fval0 = vals[1] / 1000.0f;
                            outputFile.Write(fval0.ToString("0\r\n"));
                            break;
                        case EventType.EVT_DCW_SNAPSHOT:
                            time = dt.ToString("MMM dd, yy HH:mm:ss\t");
                            outputFile.Write(time);
                            outputFile.Write(eventid.ToString("0\t"));
                            outputFile.Write("DCW Snapshot\t");
                            outputFile.Write(vals[0].ToString("0\r\n"));
                            break;

                    }
                }
                catch (System.IO.EndOfStreamException)
                {
                    // Normal end of the log.
                    eof = true;
                }
                catch (System.IO.IOException x)
                {
                    // Other I/O errors are reported and end the loop, but the method still closes
                    // the files and returns true.
                    Console.WriteLine(x);
                    System.Windows.Forms.MessageBox.Show("Unable to Open file: " + evlogfile2, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    eof = true;
                }
            }

            // hfelread was opened whether or not any transient needed rescoring, so it is always
            // closed here.
            hfelread.Close();
            inputFile2.Close();
            inputFile.Close();
            outputFile.Flush();
            outputFile.Close();

            return true;
        }

        public static bool ToBinary(string fpath)
        {
            return ToBinary(fpath, fpath);
        }
        /// <summary>
        /// Converts Event.log under srcpath back to Event.lgd under dstpath: the header goes
        /// through EventLogFileHeader, then each recognised line becomes one 44-byte record. Comma
        /// rows become Master AC Freq, USB Download or Sync records, and event rows are matched on
        /// their type text; a type without a branch writes nothing. Values ToASCII divided by 1000
        /// are multiplied back, so values shown rounded come back as whole thousands. Returns false
        /// when the header, output or input cannot be opened; parse errors throw.
        /// </summary>
        public static bool ToBinary(string srcpath, string dstpath)
        {
            string evlogfile = srcpath + "\\Event.log";
            string evlogfilenew = dstpath + "\\Event.lgd";


            BinaryWriter outputFile = null;
            Stream outputFile3 = null;

            EventLogFileHeader evlogheader = new EventLogFileHeader();

            // The header is read from the text file by path, separately from the reader opened
            // below.
            if (evlogheader.ReadASCIIHeader(evlogfile) < 0)
            {
                return false;
            }
            m_Model = evlogheader.GetModel();
            try
            {
                // FileMode.Create truncates any existing Event.lgd at the destination.
                outputFile3 = Utils.MyFileOpen
                    (evlogfilenew, FileMode.Create, FileAccess.Write, FileShare.Write);
                if (outputFile3 == null)
                {
                    return false;
                }
                outputFile = new BinaryWriter(outputFile3);
            }
            catch (Exception x)
            {
                Console.WriteLine(x);
                if (outputFile != null)
                {
                    outputFile.Close();
                }
                if (outputFile3 != null)
                {
                    outputFile3.Close();
                }
                System.Windows.Forms.MessageBox.Show("Unable to Open file: " + evlogfilenew + "\n\n" + x.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }

            StreamReader inputFile = null;
            try
            {
                inputFile = new StreamReader(evlogfile);
            }
            catch (IOException x)
            {
                Console.WriteLine(x);
                System.Windows.Forms.MessageBox.Show("Unable to open file: " + evlogfile, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }

            // The binary header goes out before any record, matching what ReadBinaryHeader expects
            // when the file is read back.
            if (evlogheader.WriteBinaryHeader(outputFile) < 0)
            {
                return false;
            }

            // Frequency starts at 60, then each 'Master AC Freq' row updates it.
            m_ACFreq = 60.0f;
            string line = inputFile.ReadLine();
            if (line != null)
            {
                line = line.Trim();
            }
            // Opened so transient lines without shape columns can be scored from the waveform
            // file.
            HFELDataFile hfelread = new HFELDataFile(srcpath);
            hfelread.Catalog();
            hfelread.Open();

            while (line != null)
            {
                if (line != "" && line.Substring(0, 1) == ",")
                {
                    int index = line.IndexOf("Master AC Freq");
                    int index2 = line.IndexOf("USB Download");
                    int index3 = line.IndexOf("Sync");
                    // IndexOf > 0 means the label appears after the first character, which holds
                    // in these rows since they start with a comma.
                    if ((index > 0) || (index2 > 0) || (index3 > 0))
                    {
                        float value = 0;
                        int syncval = 0;
                        int usbval = 1;
                        if (index > 0)
                        {
                            // The value after the 14-character label is written in thousandths and
                            // also kept as the current frequency.
                            value = Convert.ToSingle(line.Substring(index + 14));
                            m_ACFreq = value;
                        }
                        else if (index2 > 0)
                        {
                            if (line.IndexOf("No Reset") > 0)
                            {
                                usbval = 0;
                            }
                        }
                        else if (index3 > 0)
                        {
                            // The Sync value is the text after the 4-character label.
                            syncval = Convert.ToInt32(line.Substring(index3 + 4));
                        }
                        int sidx = line.IndexOf('\t');
                        // Commas are stripped, then the time text up to the first tab is parsed.
                        string Ltime = line.TrimStart(',');
                        string tstr = Ltime.Substring(0, Ltime.IndexOf('\t'));
                        // Convert.ToDateTime uses the current culture, so the month names must
                        // match the culture ToASCII wrote with.
                        DateTime Ltime_t = Convert.ToDateTime(tstr);
                        UInt32 secs = Utils.DateTime2Time_T(Ltime_t);
                        sidx++;
                        int eidx = line.IndexOf('\t', sidx);
                        string eventid = line.Substring(sidx, eidx - sidx);
                        UInt32 eventid_t;
                        // An event-ID field that holds the label text itself is stored as ID 0;
                        // otherwise it must parse as a number.
                        if ((eventid != "Master AC Freq") || (index2 > 0))
                        {
                            eventid_t = Convert.ToUInt32(eventid);
                        }
                        else
                        {
                            eventid_t = 0;
                        }

                        // Writes the record in ELogEntryType order with channel 0: type 9 is
                        // EVT_MASTER_ACFREQ, 22 EVT_USB_DOWNLOAD and 23 EVT_SYNC in the EventType
                        // enum. The one value goes in args[0] (frequency in thousandths, the reset
                        // flag or the sync value), and the shape floats are zero.
                        outputFile.Write(secs);
                        if (index3 > 0)
                        {
                            // For Sync rows the milliseconds come from characters 20 to 22 of the
                            // trimmed line.
                            outputFile.Write(Convert.ToUInt32(line.Substring(20, 3)));
                        }
                        else
                        {
                            outputFile.Write((UInt32)0);
                        }
                        outputFile.Write(eventid_t);
                        if (index > 0)
                        {
                            outputFile.Write((Int32)9);
                        }
                        else if (index2 > 0)
                        {
                            outputFile.Write((Int32)22);
                        }
                        else
                        {
                            outputFile.Write((Int32)23);
                        }
                        outputFile.Write((Int32)0);
                        if (index > 0)
                        {
                            outputFile.Write((int)(value * 1000.0f));
                        }
                        else if (index2 > 0)
                        {
                            outputFile.Write((Int32)usbval);
                        }
                        else
                        {
                            outputFile.Write((int)(syncval));
                        }
                        outputFile.Write((int)0);
                        outputFile.Write((int)0);
                        outputFile.Write((int)0);
                        outputFile.Write((float)0.0);
                        outputFile.Write((float)0.0);
                    }
                }

                // Event rows: time, ID and type text are parsed first, then one branch per type
                // fills etype_t (an EventType value), cnt_t (milliseconds), echan_t and vals.
                if (line != "" && line.Substring(0, 1) != ",")
                {
                    int sidx = 0;
                    int eidx = line.IndexOf('\t', sidx);
                    // Time text includes the '.mmm' suffix when present; the milliseconds are
                    // stored separately through cnt_t.
                    string tstr = line.Substring(sidx, eidx - sidx);
                    DateTime Ltime_t = Convert.ToDateTime(tstr);
                    UInt32 secs = Utils.DateTime2Time_T(Ltime_t);
                    sidx = eidx + 1;
                    eidx = line.IndexOf('\t', sidx);
                    string eventid = line.Substring(sidx, eidx - sidx);
                    // Event ID must parse as an unsigned number, or the conversion throws.
                    UInt32 eventid_t = Convert.ToUInt32(eventid);
                    sidx = eidx + 1;
                    eidx = line.IndexOf('\t', sidx);
                    if (eidx < 0)
                    {
                        eidx = line.Length;
                    }
                    string etype = line.Substring(sidx, eidx - sidx);
                    UInt32 cnt_t = 0;
                    int etype_t = 0;
                    int echan_t = 0;
                    int[] vals = new int[4];
                    float shapeavg = 0f;
                    float shapepeak = 0f;
                    bool badline = false;
                    // Start matches by prefix and case-insensitively, so 'Start - Sync' and 'Start
                    // - Sync Fail' land here; 'sync fail' is tested first because it also contains
                    // 'sync'.
                    if (etype.ToLower().StartsWith("start"))
                    {
                        etype_t = 15;
                        if (etype.ToLower().IndexOf("sync fail") > 0) {
                            vals[0] = 2;
                        } else if (etype.ToLower().IndexOf("sync") > 0) {
                            vals[0] = 1;
                        }
                    }
                    else if (etype == "Stop")
                    {
                        etype_t = 16;
                    }
                    else if (etype == "System Shutdown")
                    {
                        etype_t = 17;
                    }
                    else if (etype == "System Power-Up")
                    {
                        etype_t = 18;
                        // Plain power-up stores 0 and the debug variant 1, matching ToASCII's test
                        // for any non-zero value.
                        vals[0] = 0;
                    }
                    else if (etype.ToLower() == "snapshot")
                    {
                        etype_t = 12;
                    }
                    else if (etype == "System Power-Up - Debug")
                    {
                        etype_t = 18;
                        vals[0] = 1;
                    }
                    else if (etype == "Swell Snapshot" || etype == "Waveform Capture") 
                    {
                        etype_t = 13;
                        // Characters 20 to 22 are the three millisecond digits after the '.' that
                        // ToASCII writes at index 19.
                        cnt_t = Convert.ToUInt32(line.Substring(20, 3));
                    }
                    else if (etype == "RMS Nominal")
                    {
                        etype_t = 2;
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        // Whole-number text is scaled to thousandths, and a decimal point here
                        // makes Convert.ToInt32 throw.
                        vals[0] = (Convert.ToInt32(line.Substring(sidx, eidx - sidx))) * 1000;
                    }
                    else if (etype == "RMS Re-Nominal")
                    {
                        etype_t = 5;
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        // Re-Nominal values are parsed as floats, so decimals survive the scaling.
                        vals[0] = (int)(Convert.ToSingle(line.Substring(sidx, eidx - sidx)) * 1000.0f);
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        vals[1] = (int)(Convert.ToSingle(line.Substring(sidx, eidx - sidx)) * 1000.0f);
                    }
                    else if (etype == "HF Transient" || etype == "HF Impulse" || etype == "Transient")
                    {
                        etype_t = 1;
                        // Transient fields are three integers and then a value scaled by 1000;
                        // vals[2] is also kept in nomrms for the shape recomputation below.
                        cnt_t = Convert.ToUInt32(line.Substring(20, 3));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        vals[0] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        vals[1] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        vals[2] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        float nomrms = (float)vals[2];
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        // Back to thousandths, the inverse of ToASCII's division by 1000.
                        vals[3] = (Convert.ToInt32(line.Substring(sidx, eidx - sidx))) * 1000;
                        sidx = eidx + 1;
                        // Reaching the end of the line after vals[3] means there are no shape
                        // columns, so shape is recomputed from the HFEL file; a failed read stores
                        // -1 for both.
                        if (eidx >= line.Length)
                        {
                            //for those old files that don't have the shape values, compute them
                            ComputeShape(hfelread, (int)eventid_t, nomrms, out shapeavg, out shapepeak);
                        }
                        else
                        {
                            eidx = line.IndexOf('\t', sidx);
                            // Shape columns are parsed as floats with the current culture.
                            shapeavg = Convert.ToSingle(line.Substring(sidx, eidx - sidx));
                            sidx = eidx + 1;
                            eidx = line.IndexOf('\t', sidx);
                            if (eidx < 0)
                            {
                                eidx = line.Length;
                            }
                            shapepeak = Convert.ToSingle(line.Substring(sidx, eidx - sidx));
                        }
                    }
                    else if (etype == "Debug")
                    {
                        etype_t = 19;
                        cnt_t = Convert.ToUInt32(line.Substring(20, 3));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        // Up to four values are read; the loop stops at the end of the line and
                        // leaves the rest at 0.
                        for (int i = 0; i < 4; i++)
                        {
                            sidx = eidx + 1;
                            eidx = line.IndexOf('\t', sidx);
                            if (eidx < 0)
                            {
                                eidx = line.Length;
                            }
                            vals[i] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                            if (eidx == line.Length)
                            {
                                break; // in case we get ...\t\r\n cause only 1 val left
                            }
                        }
                    }
                    else if (etype == "HF Volt Sensitivity" || etype == "Shape Sensitivity")
                    {
                        if (etype == "HF Volt Sensitivity")
                        {
                            etype_t = 0;
                        }
                        else
                        {
                            etype_t = 20;
                        }
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        vals[0] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                    }
                    else if (etype == "RMS Sag" || etype == "RMS Surge")
                    {
                        if (etype == "RMS Sag")
                        {
                            etype_t = 3;
                        }
                        else
                        {
                            etype_t = 4;
                        }
                        cnt_t = Convert.ToUInt32(line.Substring(20, 3));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        vals[0] = (Convert.ToInt32(line.Substring(sidx, eidx - sidx))) * 1000;
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        vals[1] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        vals[2] = (Convert.ToInt32(line.Substring(sidx, eidx - sidx))) * 1000;
                    }
                    else if (etype == "Power Failure" || etype == "Power Restore")
                    {
                        if (etype == "Power Failure")
                        {
                            etype_t = 6;
                        }
                        else
                        {
                            etype_t = 7;
                        }
                        // Only lines with milliseconds have '.' at index 19; otherwise cnt_t stays
                        // 0.
                        if (line[19] == '.')
                        {
                            cnt_t = Convert.ToUInt32(line.Substring(20, 3));
                        }
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        // The channel is everything after the type field.
                        echan_t = Convert.ToInt32(line.Substring(sidx, line.Length - sidx));
                    }
                    else if (etype == "Sag/Surge Disabled")
                    {
                        etype_t = 10;
                        sidx = eidx + 1;
                        echan_t = Convert.ToInt32(line.Substring(sidx, line.Length - sidx));
                    }
                    else if (etype == "Shape Disabled")
                    {
                        etype_t = 21;
                        sidx = eidx + 1;
                        echan_t = Convert.ToInt32(line.Substring(sidx, line.Length - sidx));
                    }
                    else if (etype == "HF Transients Disabled")
                    {
                        etype_t = 14;
                        sidx = eidx + 1;
                        echan_t = Convert.ToInt32(line.Substring(sidx, line.Length - sidx));
                    }
                    else if (etype == "PFail Disabled")
                    {
                        etype_t = 24;
                        sidx = eidx + 1;
                        echan_t = Convert.ToInt32(line.Substring(sidx, line.Length - sidx));
                    }
                    else if (etype == "Current Trigger")
                    {
                        etype_t = 25;
                        cnt_t = Convert.ToUInt32(line.Substring(20, 3));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        // Trigger level is stored in thousandths and the second value as written.
                        vals[0] = (Convert.ToInt32(line.Substring(sidx, eidx - sidx))) * 1000;
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        vals[1] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        // The third value is optional, and a missing one leaves vals[2] at 0.
                        if (eidx < line.Length)
                        {
                            sidx = eidx + 1;
                            eidx = line.IndexOf('\t', sidx);
                            if (eidx < 0)
                            {
                                eidx = line.Length;
                            }
                            vals[2] = (Convert.ToInt32(line.Substring(sidx, eidx - sidx))) * 1000;
                        }
                    }
                    else if (etype == "Manual Trigger")
                    {
                        etype_t = 37;
                        cnt_t = Convert.ToUInt32(line.Substring(20, 3));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        // The word after the type sets a code in echan_t: start is 2, with a value
                        // read into vals[0], stop is 1, anything else 3. After the minus one
                        // below, these match what ToASCII expects.
                        if (line.ToLower().Substring(sidx, eidx - sidx) == "start")
                        {
                            echan_t = 2;
                            sidx = eidx + 1;
                            eidx = line.IndexOf('\t', sidx);
                            if (eidx < 0)
                            {
                                eidx = line.Length;
                            }
                            vals[0] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        }
                        else if (line.ToLower().Substring(sidx, eidx - sidx) == "stop")
                        {
                            echan_t = 1;
                        }
                        else
                        {
                            echan_t = 3;
                        }
                    }
                    else if (etype == "Current Trigger Disabled")
                    {
                        etype_t = 26;
                        sidx = eidx + 1;
                        echan_t = Convert.ToInt32(line.Substring(sidx, line.Length - sidx));
                    }
                    else if (etype == "RMS Curr Nominal")
                    {
                        etype_t = 27;
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        vals[0] = (Convert.ToInt32(line.Substring(sidx, eidx - sidx))) * 1000;
                    }
                    else if (etype == "RMS Curr Re-Nominal")
                    {
                        etype_t = 28;
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        echan_t = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        vals[0] = (int)(Convert.ToSingle(line.Substring(sidx, eidx - sidx)) * 1000.0f);
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        vals[1] = (int)(Convert.ToSingle(line.Substring(sidx, eidx - sidx)) * 1000.0f);
                    }
                    else if (etype.ToLower() == "dcw snapshot")
                    {
                        // Matched case-insensitively; the single value is stored as written.
                        etype_t = 38;
                        sidx = eidx + 1;
                        eidx = line.IndexOf('\t', sidx);
                        if (eidx < 0)
                        {
                            eidx = line.Length;
                        }
                        vals[0] = Convert.ToInt32(line.Substring(sidx, eidx - sidx));
                    }
                    else
                    {
                        // Unrecognised type text marks the line to be skipped instead of raising
                        // an error.
                        badline = true;
                    }

                    // Lines with unknown types write nothing. Others write one record in
                    // ELogEntryType order with the channel back to zero-based; a type without a
                    // channel field leaves echan_t at 0 and writes -1.
                    if (!badline)
                    {
                        outputFile.Write(secs);
                        outputFile.Write(cnt_t);
                        outputFile.Write(eventid_t);
                        outputFile.Write(etype_t);
                        outputFile.Write(echan_t - 1);
                        for (int i = 0; i < 4; i++)
                        {
                            outputFile.Write(vals[i]);
                        }
                        outputFile.Write(shapeavg);
                        outputFile.Write(shapepeak);
                    }
                }
                line = inputFile.ReadLine();
                if (line != null)
                {
                    line = line.Trim();
                }
            }
            hfelread.Close();
            outputFile.Close();
            outputFile3.Close();
            inputFile.Close();

            return true;
        }


        /// <summary>
        /// Dumps Flags.dat under srcpath as text: every 4-byte little-endian Int32 becomes one
        /// decimal line in Flags.txt under dstpath, overwriting it. A missing source returns false
        /// without a message. Trailing bytes too few to form an Int32 are dropped.
        /// </summary>
        public static bool FlagsToASCII(string srcpath, string dstpath)
        {
            string flagssrc = srcpath;
            if (!flagssrc.EndsWith("\\"))
            {
                flagssrc += "\\";
            }
            flagssrc += "Flags.dat";
            string flagsdst = dstpath;
            if (!flagsdst.EndsWith("\\"))
            {
                flagsdst += "\\";
            }
            flagsdst += "Flags.txt";

            if (!File.Exists(flagssrc))
            {
                return (false);
            }
            Stream infile = null;
            BinaryReader infile2 = null;

            try
            {
                infile = Utils.MyFileOpen(flagssrc, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (infile == null)
                {
                    return (false);
                }
                infile2 = new BinaryReader(infile);
            }
            catch (Exception x)
            {
                Console.WriteLine(x);
                if (infile != null)
                {
                    infile.Close();
                }
                if (infile2 != null)
                {
                    infile2.Close();
                }
                System.Windows.Forms.MessageBox.Show("Unable to Open file: " + flagssrc + "\n\n" + x.Message,"Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }

            StreamWriter outfile = null;
            try
            {
                if (File.Exists(flagsdst))
                {
                    // Resets attributes such as read-only on an existing file so StreamWriter can
                    // overwrite it.
                    File.SetAttributes(flagsdst, FileAttributes.Normal);
                }
                // false means overwrite instead of append.
                outfile = new StreamWriter(flagsdst,false);
            }
            catch (IOException x)
            {
                infile.Close();
                infile2.Close();
                Console.WriteLine(x);
                System.Windows.Forms.MessageBox.Show("Unable to open file: " + flagsdst);
                return false;
            }
            bool eof = false;
            while (!eof)
            {
                try
                {
                    // ReadInt32 throws EndOfStreamException once fewer than four bytes remain,
                    // which ends the loop.
                    int val = infile2.ReadInt32();
                    outfile.WriteLine(val.ToString());
                }
                catch (EndOfStreamException)
                {
                    eof = true;
                }
            }

            infile.Close();
            infile2.Close();
            outfile.Close();
            return (true);
        }
        /// <summary>
        /// Same conversion as FlagsToASCII, for WCS.dat into WCS.txt.
        /// </summary>
        public static bool WCSToASCII(string srcpath, string dstpath)
        {
            string wcssrc = srcpath;
            if (!wcssrc.EndsWith("\\"))
            {
                wcssrc += "\\";
            }
            wcssrc += "WCS.dat";
            string wcsdst = dstpath;
            if (!wcsdst.EndsWith("\\"))
            {
                wcsdst += "\\";
            }
            wcsdst += "WCS.txt";

            if (!File.Exists(wcssrc))
            {
                return (false);
            }
            Stream infile = null;
            BinaryReader infile2 = null;

            try
            {
                infile = Utils.MyFileOpen(wcssrc, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (infile == null)
                {
                    return (false);
                }
                infile2 = new BinaryReader(infile);
            }
            catch (Exception x)
            {
                Console.WriteLine(x);
                if (infile != null)
                {
                    infile.Close();
                }
                if (infile2 != null)
                {
                    infile2.Close();
                }
                System.Windows.Forms.MessageBox.Show("Unable to Open file: " + wcssrc + "\n\n" + x.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }

            StreamWriter outfile = null;
            try
            {
                if (File.Exists(wcsdst))
                {
                    File.SetAttributes(wcsdst, FileAttributes.Normal);
                }
                outfile = new StreamWriter(wcsdst, false);
            }
            catch (IOException x)
            {
                infile.Close();
                infile2.Close();
                Console.WriteLine(x);
                System.Windows.Forms.MessageBox.Show("Unable to open file: " + wcsdst);
                return false;
            }
            bool eof = false;
            while (!eof)
            {
                try
                {
                    int val = infile2.ReadInt32();
                    outfile.WriteLine(val.ToString());
                }
                catch (EndOfStreamException)
                {
                    eof = true;
                }
            }

            infile.Close();
            infile2.Close();
            outfile.Close();
            return (true);
        }

        /// <summary>
        /// IDs of events kept by the last SplitBinaryEventLog call: snapshot and start events,
        /// waveform captures, and HF transients. They are null until the first split and replaced
        /// on each one.
        /// </summary>
        public static List<uint> m_SnapshotList;
        public static List<uint> m_WaveformList;
        public static List<uint> m_HFTransList;


        /// <summary>
        /// copies the events that occurred between the dates into a new binary event log
        /// </summary>
        /// <param name="srcpath">path to source eventlog (not including 'Event.lgd/Event.log'</param>
        /// <param name="destpath">path to destination for event log (not including final file name)</param>
        /// <param name="dtstart">start date and time of new event log file</param>
        /// <param name="dtend">end date and time of new event log file</param>
        /// <returns>0 - success, -1 - file read error or bad param, -2 Event File not found</returns>
        public static int SplitBinaryEventLog(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
        {
            // Copies records from Event.lgd under srcpath to Event.lgd under destpath when their
            // time falls in [dtstart, dtend), plus earlier Master AC Freq records, and rebuilds
            // the three static ID lists from the kept events. Other codes: -3 when the user
            // declines to overwrite, -4 and -5 when the output cannot be created. Records are
            // copied as raw bytes, so their contents are unchanged.
            string evlogfile = srcpath;
            if (!evlogfile.EndsWith("\\"))
            {
                evlogfile += "\\";
            }
            evlogfile += "Event.lgd";
            string evlogfilenew = destpath;
            if (!evlogfilenew.EndsWith("\\"))
            {
                evlogfilenew += "\\";
            }
            evlogfilenew += "Event.lgd";

            // Lists are recreated before any file check, so a failed split leaves them empty
            // instead of holding the previous split's IDs.
            m_SnapshotList = new List<UInt32>();
            m_WaveformList = new List<UInt32>();
            m_HFTransList = new List<UInt32>();



            Stream inputFile = null;
            BinaryReader inputFile2 = null;

            if (File.Exists(evlogfile))
            {
                try
                {
                    // A null stream returns -1 without a message box.
                    inputFile = Utils.MyFileOpen(evlogfile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    if (inputFile == null)
                    {
                        return -1;
                    }
                    inputFile2 = new BinaryReader(inputFile);
                }
                catch (Exception x)
                {
                    Console.WriteLine(x);
                    if (inputFile2 != null)
                    {
                        inputFile2.Close();
                    }
                    if (inputFile != null)
                    {
                        inputFile.Close();
                    }
                    System.Windows.Forms.MessageBox.Show("Unable to Open file: " + evlogfile + "\n\n" + x.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return -1;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Unable to find file: " + evlogfile, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return -2;
            }

            // An existing destination log prompts the user; Cancel returns -3 before anything is
            // opened for writing.
            if (File.Exists(evlogfilenew) && System.Windows.Forms.MessageBox.Show("The site data already exists. Overwrite?",
                "Overwrite?", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question)
                == System.Windows.Forms.DialogResult.Cancel)
            {
                return -3;
            }
            Stream outputFile3 = null;
            BinaryWriter outputFile = null;
            try
            {

                // FileMode.Create truncates any existing destination log.
                outputFile3 = Utils.MyFileOpen(evlogfilenew, FileMode.Create, FileAccess.Write, FileShare.Write);
                if (outputFile3 == null)
                {
                    return -4;
                }
                outputFile = new BinaryWriter(outputFile3);
            }
            catch (Exception x)
            {
                Console.WriteLine(x);
                inputFile2.Close();
                inputFile.Close();
                if (outputFile != null)
                {
                    outputFile.Close();
                }
                if (outputFile3 != null)
                {
                    outputFile3.Close();
                }
                System.Windows.Forms.MessageBox.Show("Unable to Open file: " + evlogfilenew + "\n\n" + x.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return -5;
            }

            EventLogFileHeader evlogheader = new EventLogFileHeader();
            // The header is copied unchanged, so the split log keeps the source's header fields.
            if (evlogheader.ReadBinaryHeader(inputFile2) < 0)
            {
                System.Windows.Forms.MessageBox.Show("Error reading file: " + evlogfile, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return -1;
            }
            if (evlogheader.WriteBinaryHeader(outputFile) < 0)
            {
                System.Windows.Forms.MessageBox.Show("Error writing to file: " + evlogfilenew, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return -1;
            }


            ELogEntryType eData = new ELogEntryType();
            // Record size comes from the struct layout: 44 bytes with Pack = 1.
            Int32 bufSize = Marshal.SizeOf(eData);
            byte[] buf = new byte[bufSize];

            bool eof = false;
            // Loops until the stream position reaches its length.
            while (inputFile2.BaseStream.Position != inputFile2.BaseStream.Length)
            {
                try
                {
                    //read a data packet
                    inputFile2.Read(buf, 0, bufSize);
                    //cast it into an object
                    eData = Utils.GetObject<ELogEntryType>(buf);
                    // Only logdate is compared; milliseconds are ignored, so any record in the
                    // last whole second before dtend is kept.
                    DateTime evtdate = Utils.Time_T2DateTime(eData.logdate);


                    //if it's between date a and b, copy it
                    if (evtdate >= dtstart && evtdate < dtend)
                    {
                        // The original bytes are written back, not a re-marshalled copy.
                        outputFile.Write(buf);
                        // Start events go into the snapshot list together with snapshots.
                        if (eData.eventtype == (int)EventType.EVT_SNAPSHOT || eData.eventtype == (int)EventType.EVT_START)
                        {
                            m_SnapshotList.Add(eData.eventid);
                        }
                        else if (eData.eventtype == (int)EventType.EVT_SWELL_SNAPSHOT)
                        {
                            m_WaveformList.Add(eData.eventid);
                        }
                        else if (eData.eventtype == (int)EventType.EVT_HF_TRANSIENT)
                        {
                            m_HFTransList.Add(eData.eventid);
                        }
                    }
                        //else, if it's before date b, copy master AC frequency events
                    else if (evtdate < (dtend) && eData.eventtype == (int)EventType.EVT_MASTER_ACFREQ)
                    {
                        // Frequency records from before dtstart are kept, so converting the split
                        // log still sees the frequency in force when the range begins.
                        outputFile.Write(buf);
                    }
                }
                catch (System.IO.EndOfStreamException)
                {
                }
                catch (System.IO.IOException x)
                {
                    Console.WriteLine(x);
                    System.Windows.Forms.MessageBox.Show("File I/O error ", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    eof = true;
                }
            }

            outputFile.Close();
            outputFile3.Close();
            inputFile2.Close();
            inputFile.Close();
            // eof is set only by an IOException, which turns the result into -1.
            if (eof)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// copies the HF data of the transients kept by SplitBinaryEventLog into new HF data files
        /// </summary>
        /// <param name="srcpath">path to source HF data files (not including trailing backslash (but will accept it)</param>
        /// <param name="destpath">path to destination of HF data file (not including trailing backslash</param>
        /// <param name="dtstart">start date and time of new HF files</param>
        /// <param name="dtend">end date and time of HF files</param>
        /// <returns>0 - success, -1 - unable to open a destination file</returns>
        public static int SplitHFDataFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
        {
            // Copies the waveform records of transients in m_HFTransList from the HFEH, HFEL and
            // HFEC files under srcpath into files of the same kinds under destpath, header values
            // first. It must run after SplitBinaryEventLog, which fills the list; with a null list
            // Contains throws. A source that fails to open is skipped, while a destination that
            // fails to open returns -1 after closing its source, leaving the kinds before it
            // already written. Each record does a linear search of the list.
            string srchfpath = srcpath;
            if (!srchfpath.EndsWith("\\"))
            {
                srchfpath += "\\";
            }

            HFEHDataFile hfehsrc = new HFEHDataFile(srchfpath);
            HFEHDataFile hfehdst = new HFEHDataFile(destpath);
            // Open returns a negative value on failure, and that kind of file is then skipped.
            if (hfehsrc.Open() >= 0)
            {
                if (hfehdst.OpenWrite() < 0)
                {
                    hfehsrc.Close();
                    return -1;
                }
                // The source header is read before GetEPAID, GetSiteID, GetEPAVersion and
                // GetFileVer values are copied to the destination header.
                hfehsrc.ReadHeader();

                hfehdst.WriteHeader(hfehsrc.GetEPAID(), hfehsrc.GetSiteID(), hfehsrc.GetEPAVersion(), hfehsrc.GetFileVer());

                HFDataFile.HFEHDataType hitdat = new HFDataFile.HFEHDataType();

                // One hitdat buffer is reused for every record; each is written before the next
                // read fills it.
                while (!hfehsrc.EOF())
                {
                    hfehsrc.ReadHFData(ref hitdat);
                    // EventID is cast to UInt32 to match the list filled from
                    // ELogEntryType.eventid.
                    UInt32 eid = (UInt32)hitdat.EventID;
                    if (m_HFTransList.Contains(eid))
                    {
                        hfehdst.WriteHFData(hitdat);
                    }
                }
                hfehsrc.Close();
                hfehdst.Close();
            }
            HFELDataFile hfelsrc = new HFELDataFile(srchfpath);
            HFELDataFile hfeldst = new HFELDataFile(destpath);
            // Same steps as for HFEH, for the HFEL waveform file.
            if (hfelsrc.Open() >= 0)
            {
                if (hfeldst.OpenWrite() < 0)
                {
                    hfelsrc.Close();
                    return -1;
                }
                hfelsrc.ReadHeader();

                hfeldst.WriteHeader(hfelsrc.GetEPAID(), hfelsrc.GetSiteID(), hfelsrc.GetEPAVersion(), hfelsrc.GetFileVer());

                HFDataFile.HFELDataType hitdat = new HFDataFile.HFELDataType();

                while (!hfelsrc.EOF())
                {
                    hfelsrc.ReadHFData(ref hitdat);
                    UInt32 eid = (UInt32)hitdat.EventID;
                    if (m_HFTransList.Contains(eid))
                    {
                        hfeldst.WriteHFData(hitdat);
                    }
                }
                hfelsrc.Close();
                hfeldst.Close();
            }
            HFECDataFile hfecsrc = new HFECDataFile(srchfpath);
            HFECDataFile hfecdst = new HFECDataFile(destpath);
            // Same steps again, for the HFEC file.
            if (hfecsrc.Open() >= 0)
            {
                if (hfecdst.OpenWrite() < 0)
                {
                    hfecsrc.Close();
                    return -1;
                }
                hfecsrc.ReadHeader();

                hfecdst.WriteHeader(hfecsrc.GetEPAID(), hfecsrc.GetSiteID(), hfecsrc.GetEPAVersion(), hfecsrc.GetFileVer());

                HFDataFile.HFECDataType hitdat = new HFDataFile.HFECDataType();

                while (!hfecsrc.EOF())
                {
                    hfecsrc.ReadHFData(ref hitdat);
                    UInt32 eid = (UInt32)hitdat.EventID;
                    if (m_HFTransList.Contains(eid))
                    {
                        hfecdst.WriteHFData(hitdat);
                    }
                }
                hfecsrc.Close();
                hfecdst.Close();
            }

            // 0 is returned even when no source file existed.
            return 0;
        }

        /// <summary>
        /// removes events from the event log that occurred outside the date and time range
        /// </summary>
        /// <param name="srcpath">source path to Event.lgd and HF data files (if any)</param>
        /// <param name="destpath">destination path to output file(s) - must be unique back copied files get appended if the path is the same as srcpath</param>
        /// <param name="dtstart">start date and time of log</param>
        /// <param name="dtend">end date and time of log</param>
        /// <returns>0 - success, -1 invalid params, -2 event log port doesn't exist</returns>
        public static int SplitEventLog(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
        {
            // A negative result from the binary split returns at once, so HF files are split only
            // when the event log split succeeded and the transient ID list is current.
            int ret = SplitBinaryEventLog(srcpath, destpath, dtstart, dtend);
            if (ret < 0)
            {
                return ret;
            }
            return SplitHFDataFiles(srcpath, destpath, dtstart, dtend);
        }
 
        /// <summary>
        /// Values are the integers stored in ELogEntryType.eventtype, numbered from 0 in
        /// declaration order. ToBinary writes several of them as literals, for example 15 for
        /// EVT_START and 37 for EVT_MANUAL_TRIGGER, so inserting or reordering members changes the
        /// file format.
        /// </summary>
        public enum EventType
        {
            EVT_HF_VOLT_SENS = 0x00, //Volt Sens HF Transients Channels or Channels 1 - 6
            EVT_HF_TRANSIENT,
            EVT_RMS_NOMINAL,  //Nominal for Sags, Surges & HF Transients
            EVT_RMS_VOLT_SAG,
            EVT_RMS_VOLT_SURGE,
            EVT_RMS_RENOMINAL,
            EVT_POWER_FAIL,
            EVT_POWER_RESTORE,
            EVT_SHOCK,
            EVT_MASTER_ACFREQ,
            EVT_SSDISABLE,
            EVT_LINE_IMPED,
            EVT_SNAPSHOT,
            EVT_SWELL_SNAPSHOT,
            EVT_HFCHAN_DISABLE,
            EVT_START,
            EVT_STOP,
            EVT_SHUTDOWN,
            EVT_POWER_UP,
            EVT_DEBUG,
            EVT_SHAPE_SENS,
            EVT_SHAPE_DISABLE,
            EVT_USB_DOWNLOAD,
            EVT_SYNC,
            EVT_PFAIL_DISABLED,
            EVT_RMS_CURR_SURGE,
            EVT_CURR_SURGE_DISABLE,
            EVT_RMSCURR_NOMINAL,
            EVT_RMSCURR_RENOMINAL,
            EVT_DCV_NOMINAL,
            EVT_DCV_RENOMINAL,
            EVT_DCV_TRIGGER,
            EVT_DCV_DISABLE,
            EVT_DCA_NOMINAL,
            EVT_DCA_RENOMINAL,
            EVT_DCA_TRIGGER,
            EVT_DCA_DISABLE,
            EVT_MANUAL_TRIGGER,
            EVT_DCW_SNAPSHOT,
            /// <summary>
            /// Equals the number of real types, 39; no case in ToASCII handles it.
            /// </summary>
            EVT_LAST
        };
    }
}
