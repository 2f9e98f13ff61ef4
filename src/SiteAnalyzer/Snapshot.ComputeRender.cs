/*
 * Turns the sampled voltage and current arrays (VoltVals, CurrVals) of a snapshot into
 * power-quality readouts: per-phase RMS, crest factors, kVA/kW/kVAR, power factor, phasors,
 * symmetrical components, imbalance and DC ripple, all written straight into the form's text
 * boxes. ComputePowerStuff is the main calculation; it takes 64 points from the first cycle, runs
 * them through the Power helpers and then calls ComputeRipple. It runs again whenever the
 * relative-angle, phase-sequence or symmetric-channel settings change. The form also keeps a zoom
 * history (ZoomList, ZoomIdx and the current start/end indices), stores field notes per snapshot,
 * captures the panel as an image, picks a CSV export file and lays out a chart for printing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using C1.Win.C1Chart;
using SiteAnalyzer;
using ExcelLibrary.SpreadSheet;

namespace SiteAnalyzer {
    public partial class Snapshot : System.Windows.Forms.Form {

        /// <summary>
        /// For each channel listed in ripplechans, computes the DC average and, when the waveform
        /// stays on one side of zero, the RMS of its deviation from that average and that RMS as a
        /// percent of the average. It then does the same for the DC current on CurrVals[3]. The
        /// display code reads indexes 0 to 2, so at least three ripple channels are expected.
        /// </summary>
        private void ComputeRipple() {
            int len;
            string s1, s2, s3;
            float ravg;
            // DCV ripple
            for (int i=0; i<displayripplevolts.Length; i++) {
                // Starts as reportable and is cleared once the channel has had both a sample under
                // -5 and a sample over 5. A waveform swinging through zero is treated as AC, and
                // only its average is shown. Example: samples 118..122 keep it true, while samples
                // -170..170 clear it.
                displayripplevolts[i] = true;
                bool above=false,below=false;
                int ch = ripplechans[i];
                len = VoltVals[ch].Length;
                float vsum = 0;
                for (int j=0; j<len; j++) {
                    float val = VoltVals[ch][j];
                    if (val < -5f)
                        above = true;
                    else if (val > 5f)
                        below = true;
                    if (above && below && displayripplevolts[i]==true)
                        displayripplevolts[i] = false;
                    vsum += val;
                }
                // Example: samples 119, 120 and 121 sum to 360 over 3, giving an average of 120.
                ravg = vsum / len;      // Calc DC Content
                rippledcvavg[i] = ravg;
                if (displayripplevolts[i] == true) {
                    float psum = 0;
                    float tmp = 0;
                    for (int j=0; j<len; j++) {
                        tmp = VoltVals[ch][j] - ravg;
                        psum += tmp*tmp;
                    }
                    // RMS of the AC part only, since the average is subtracted first. Example:
                    // samples 119 and 121 around 120 give RMS 1 and ripple 1/120*100, about 0.83
                    // percent.
                    rippledcvrms[i] = (float)Math.Sqrt(psum/len);
                    rippledcvperc[i] = rippledcvrms[i] / Math.Abs(rippledcvavg[i]) * 100;
                }
            }

            s1 = s2 = s3 = "";
            s1 = rippledcvavg[0].ToString("0.0");
            if (displayripplevolts[0] == true) {
                s2 = rippledcvrms[0].ToString("0.0");
                s3 = rippledcvperc[0].ToString("0.0");
            }
            txtL1DCVAvg.Text = s1;
            txtL1DCVRMS.Text = s2;
            txtL1VRipple.Text = s3;

            s1 = s2 = s3 = "";
            s1 = rippledcvavg[1].ToString("0.0");
            if (displayripplevolts[1] == true) {
                s2 = rippledcvrms[1].ToString("0.0");
                s3 = rippledcvperc[1].ToString("0.0");
            }
            txtL2DCVAvg.Text = s1;
            txtL2DCVRMS.Text = s2;
            txtL2VRipple.Text = s3;
		
            s1 = s2 = s3 = "";
            s1 = rippledcvavg[2].ToString("0.0");
            if (displayripplevolts[2] == true) {
                s2 = rippledcvrms[2].ToString("0.0");
                s3 = rippledcvperc[2].ToString("0.0");
            }
            txtL3DCVAvg.Text = s1;
            txtL3DCVRMS.Text = s2;
            txtL3VRipple.Text = s3;

            // DCA ripple
            len = VoltVals[0].Length / (GetVoltsSamplesPerCycle()/GetCurrSamplesPerCycle());
            // len is the voltage sample count divided by the integer ratio of voltage to current
            // samples per cycle, which gives the current sample count. Example: 1024 voltage
            // samples with 256 and 64 samples per cycle gives a ratio of 4 and a len of 256.
            float sum = 0;
            for (int j=0; j<len; j++)
                sum += CurrVals[3][j];
            displayrippleamps = false;
            rippledcaavg = sum / len;
            // Current ripple is reported only when DC current is enabled and the average exceeds 2
            // in magnitude. Otherwise only the average is shown.
            if (Math.Abs(rippledcaavg) > 2 && m_DCAEnable == true) {
                displayrippleamps = true;
                float psum = 0;
                float tmp;
                for (int j=0; j<len; j++) {
                    tmp = CurrVals[3][j] - rippledcaavg;
                    psum += tmp*tmp;
                }
                rippledcarms = (float)Math.Sqrt((psum/len));
                rippledcaperc = rippledcarms / Math.Abs(rippledcaavg) * 100;
            }

            s1 = s2 = s3 = "";
            s1 = rippledcaavg.ToString("0.0");
            if (displayrippleamps == true) {
                s2 = rippledcarms.ToString("0.0");
                s3 = rippledcaperc.ToString("0.0");
            }
            txtDCAAvg.Text = s1;
            txtDCARMS.Text = s2;
            txtL1ARipple.Text = s3;
        }

        /// <summary>
        /// Builds 64-point voltage and current waveforms for up to three phases, then derives RMS
        /// and crest factors, power figures, voltage and current phasors and their symmetrical
        /// components. It fills the matching text boxes, then refreshes the ripple figures and the
        /// totals. It does nothing when no voltage data is loaded.
        /// </summary>
        private void ComputePowerStuff() {
            if (VoltVals == null)
                return;

            // Single-phase uses only channel 0 voltage and current. Delta removes the common
            // average from the three voltages. Any other source uses channels 3, 6 and 8 as they
            // are.
            bool single = m_PowerSource == SitePanel.PowerSourceType.SINGLE;
            bool dd = m_PowerSource == SitePanel.PowerSourceType.DELTA;
            int    ptsper_plot = 64;
            float[][] xvals = new float[3][], xphasevals = new float[3][];
            for (int i=0; i<3; i++) {
                xvals[i] = new float[ptsper_plot];
                xphasevals[i] = new float[ptsper_plot];
            }
            var yvals = new float[3][];
            for (int i = 0; i < 3; i++) {
                yvals[i] = new float[ptsper_plot];
            }
            // The stride between picked samples, so the 64 points cover the first cycle. Example:
            // 256 voltage samples per cycle gives a stride of 4, reading samples 0, 4, ... 252.
            int voltsmaxpts = m_VoltsSamplesPerCycle / ptsper_plot;
            int currmaxpts = m_CurrSamplesPerCycle / ptsper_plot;
            float[] mrms = new float[3], mvrms = new float[3];
            float[] maxv = new float[3];
            float tmpv;

            for (int i=0; i<3; i++) 
	        {
                mrms[i] = 0;
                mvrms[i] = 0;
                maxv[i] = 0;
            }
            for (int i=0; i<ptsper_plot; i++) 
	        {
                // In single-phase only index 0 is filled. The peak here tracks the largest
                // positive sample, not the absolute value.
                if (single) 
		        {
                    tmpv = (VoltVals[0][i*voltsmaxpts]);
                    xvals[0][i] = tmpv;
                    yvals[0][i] = CurrVals[0][i*currmaxpts];
                    mrms[0] += tmpv * tmpv;
                    if (maxv[0] < tmpv)
                        maxv[0] = tmpv;
                } 
		        else 
		        {
                    // vc stays 0 except in delta, where it is the instantaneous mean of channels
                    // 3, 6 and 8. Subtracting it gives waveforms measured from that common point,
                    // and these feed the power calculations.
                    float vc = 0;
                    if (dd) 
		            {
                        vc = (VoltVals[3][i*voltsmaxpts] + VoltVals[6][i*voltsmaxpts] + VoltVals[8][i*voltsmaxpts]) / 3;
                    }
                    xvals[0][i] = VoltVals[3][i*voltsmaxpts] - vc;
                    xvals[1][i] = VoltVals[6][i*voltsmaxpts] - vc;
                    xvals[2][i] = VoltVals[8][i*voltsmaxpts] - vc;
                    yvals[0][i] = CurrVals[0][i*currmaxpts];
                    yvals[1][i] = CurrVals[1][i*currmaxpts];
                    yvals[2][i] = CurrVals[2][i*currmaxpts];
                    // m_SymmChans is 0 when the combo shows "P-G". Phasors then use channels 3, 6
                    // and 8; otherwise they use channels 0, 4 and 1.
                    if (m_SymmChans == 0) 
		            {
                        xphasevals[0][i] = VoltVals[3][i*voltsmaxpts];
                        xphasevals[1][i] = VoltVals[6][i*voltsmaxpts];
                        xphasevals[2][i] = VoltVals[8][i*voltsmaxpts];
                    } 
		            else 
		            {
                        xphasevals[0][i] = VoltVals[0][i*voltsmaxpts];
                        xphasevals[1][i] = VoltVals[4][i*voltsmaxpts];
                        xphasevals[2][i] = VoltVals[1][i*voltsmaxpts];
                    }
                    // mvrms holds only the current sample of each phase for the RMS sum and peak.
                    // Delta reads channels 0, 4 and 1, and other modes read channels 3, 6 and 8.
                    if (dd) 
		            {
                        mvrms[0] = VoltVals[0][i*voltsmaxpts];
                        mvrms[1] = VoltVals[4][i*voltsmaxpts];
                        mvrms[2] = VoltVals[1][i*voltsmaxpts];
		    }
                    else
		    {
			mvrms[0] = VoltVals[3][i*voltsmaxpts];
                        mvrms[1] = VoltVals[6][i*voltsmaxpts];
                        mvrms[2] = VoltVals[8][i*voltsmaxpts];
		    }

                    for (int j=0; j<3; j++) 
		            {
                        mrms[j] += mvrms[j]*mvrms[j];
                        if (maxv[j] < Math.Abs(mvrms[j]))
                            maxv[j] = Math.Abs(mvrms[j]);
                    }
                }
            }
        
            int npasses = 3;
            if (single)
                npasses = 1;
            float[] ycf = new float[3];
            // Voltage RMS is sqrt(sum of squares / 64), and crest factor is peak / RMS. Crest
            // factor is left at 0 when RMS does not exceed CRESTF_RMSVMIN. Example: a sine with a
            // peak of 170 gives an RMS of about 120.2 and a crest factor of about 1.414.
            float tt = (float)Math.Sqrt(mrms[0] / ptsper_plot);
            txtRMSV1.Text = tt.ToString(Utils.NumFmt(tt,1));
            ycf[0] = 0;
            if (tt > CRESTF_RMSVMIN)
                ycf[0] = maxv[0] / tt;
            if (single) 
	        {
                txtRMSV2.Text = "";
                txtRMSV3.Text = "";
            } 
	        else 
	        {
                tt = (float)Math.Sqrt(mrms[1] / ptsper_plot);
                txtRMSV2.Text = tt.ToString(Utils.NumFmt(tt,1));
                ycf[1] = 0;
                if (tt > CRESTF_RMSVMIN)
                    ycf[1] = maxv[1] / tt;
                tt = (float)Math.Sqrt(mrms[2] / ptsper_plot);
                txtRMSV3.Text = tt.ToString(Utils.NumFmt(tt,1));
                ycf[2] = 0;
                if (tt > CRESTF_RMSVMIN)
                    ycf[2] = maxv[2] / tt;
            }

            var yrms = new float[3];
            float[] yprms = new float[3];
            float[] ycfactor = new float[3];
            float crms=0;
            // crms is filled by each CalcRMS call, and the value from the current call is divided
            // by the current RMS to give the current crest factor. That factor is computed only
            // when current RMS exceeds 4; otherwise it stays 0.
            for (int i=0; i<npasses; i++) 
	        {
                yrms[i] = Power.CalcRMS(xvals[i], ref crms);
                yprms[i] = Power.CalcRMS(yvals[i], ref crms);
                ycfactor[i] = 0;
                if (yprms[i] > 4f)
                    ycfactor[i] = crms/yprms[i];
	        }
            float[] ypow = new float[3];
            float[] pow = new float[3], pf = new float[3];
            float[] vars = new float[3];
            float powang = 0;
            // Apparent and real power are divided by 1000 for the k-unit boxes. Reactive power
            // takes the sign of the voltage-current angle, so a zero angle shows 0 kVAR.
            for (int i=0; i<npasses; i++) 
	        {
                ypow[i] = Power.CalcApparentPower(yrms[i], yprms[i])/1000;
                pow[i] = Power.CalcRealPower(xvals[i], yvals[i])/1000;
                powang = (float)Power.RAD2DEG(Power.CalcVIAngle(xvals[i], yvals[i], xvals[i].Length));
                vars[i] = Power.CalcReactivePower(ypow[i], pow[i]) * Math.Sign(powang);
                pf[i] = Power.CalcTruePowerFactor(ypow[i], pow[i], powang);
            }

            Power.SymVector[] v = new Power.SymVector[3] {
                new Power.SymVector(),
                new Power.SymVector(),
                new Power.SymVector()
	        };
            // When m_VARelative is set, vang is phase A's voltage angle and every displayed angle
            // is measured from it, so VA shows 0. When it is not set, angles are absolute. Each
            // angle is converted to degrees and normalized before formatting.
            Power.ComputePhasor(xphasevals[0], ref v[0]);
            float vang = v[0].angle;
            if (this.m_VARelative == false)
                vang = 0;

            txtVAMag.Text = v[0].mag.ToString("0.0");
            txtVAAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(v[0].angle - vang)).ToString("0.0");
            Power.ComputePhasor(xphasevals[1], ref v[1]);
            txtVBMag.Text = v[1].mag.ToString("0.0");
            txtVBAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(v[1].angle - vang)).ToString("0.0");
            Power.ComputePhasor(xphasevals[2], ref v[2]);
            txtVCMag.Text = v[2].mag.ToString("0.0");
            txtVCAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(v[2].angle - vang)).ToString("0.0");
            var vsym = new Power.SymVector[3] {
                new Power.SymVector(),
                new Power.SymVector(),
                new Power.SymVector()
            };
            // m_SymmCompMode is 0 when the phase sequence combo shows "ABC". Index 0 is shown as
            // V1, index 1 as V2 and index 2 as V0.
            Power.ComputeSymmComp(v, (m_SymmCompMode!=0), ref vsym);
            txtV1Mag.Text = vsym[0].mag.ToString("0.0");
            txtV1Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(vsym[0].angle - vang)).ToString("0.0");
            txtV2Mag.Text = vsym[1].mag.ToString("0.0");
            txtV2Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(vsym[1].angle - vang)).ToString("0.0");
            txtV0Mag.Text = vsym[2].mag.ToString("0.0");
            txtV0Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(vsym[2].angle - vang)).ToString("0.0");
            // Imbalance is V2 as a percent of V1. Example: V1 = 120 and V2 = 1.2 display as 1.000.
            txtVImbalance.Text = (vsym[1].mag/vsym[0].mag*100.0).ToString("0.000");

            var yv = new Power.SymVector[3] {
                new Power.SymVector(),
                new Power.SymVector(),
                new Power.SymVector()
            };
            // Current angles use the voltage reference vang, so in relative mode they are measured
            // from phase A voltage.
            Power.ComputePhasor(yvals[0], ref yv[0]);
            txtIAMag.Text = yv[0].mag.ToString("0.0");
            txtIAAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(yv[0].angle - vang)).ToString("0.0");
 
            Power.ComputePhasor(yvals[1], ref yv[1]);
            txtIBMag.Text = yv[1].mag.ToString("0.0");
            txtIBAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(yv[1].angle - vang)).ToString("0.0");
            Power.ComputePhasor(yvals[2], ref yv[2]);
            txtICMag.Text = yv[2].mag.ToString("0.0");
            txtICAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(yv[2].angle - vang)).ToString("0.0");
            var ysym = new Power.SymVector[3] {
                new Power.SymVector(),
                new Power.SymVector(),
                new Power.SymVector()
            };
            Power.ComputeSymmComp(yv, m_SymmCompMode != 0, ref ysym);
            txtI1Mag.Text = ysym[0].mag.ToString("0.0");
            txtI1Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(ysym[0].angle - vang)).ToString("0.0");
            txtI2Mag.Text = ysym[1].mag.ToString("0.0");
            txtI2Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(ysym[1].angle - vang)).ToString("0.0");
            txtI0Mag.Text = ysym[2].mag.ToString("0.0");
            txtI0Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(ysym[2].angle - vang)).ToString("0.0");
            txtIImbalance.Text = (ysym[1].mag/ysym[0].mag*100.0).ToString("0.000");

            // Ripple boxes are refreshed on every recalculation, including those triggered by the
            // setting combos.
            ComputeRipple();

            txtRMSI1.Text = yprms[0].ToString(Utils.NumFmt(yprms[0],1));
            txtKVA1.Text = ypow[0].ToString(Utils.NumFmt(ypow[0],3));
            txtKW1.Text = pow[0].ToString(Utils.NumFmt(pow[0],3));
            txtKVAR1.Text = vars[0].ToString(Utils.NumFmt(vars[0],3));
            txtPF1.Text = pf[0].ToString(Utils.NumFmt(pf[0],3));
            txtCFV1.Text = ycf[0].ToString(Utils.NumFmt(ycf[0],2));
            txtCFI1.Text = ycfactor[0].ToString(Utils.NumFmt(ycfactor[0],2));
            // In single-phase only index 0 was calculated (npasses is 1), so the phase 2 and 3
            // boxes are cleared rather than showing stale values.
            if (single) 
	        {
                txtRMSI2.Text = "";
                txtKVA2.Text = "";
                txtKW2.Text = "";
                txtKVAR2.Text = "";
                txtPF2.Text = "";
                txtCFV2.Text = "";
                txtCFI2.Text = "";
            } 
	        else 
	        {
                txtRMSI2.Text = yprms[1].ToString(Utils.NumFmt(yprms[1],1));
                txtKVA2.Text = ypow[1].ToString(Utils.NumFmt(ypow[1],3));
                txtKW2.Text = pow[1].ToString(Utils.NumFmt(pow[1],3));
                txtKVAR2.Text = vars[1].ToString(Utils.NumFmt(vars[1],3));
                txtPF2.Text = pf[1].ToString(Utils.NumFmt(pf[1],3));
                txtCFV2.Text = ycf[1].ToString(Utils.NumFmt(ycf[1],2));
                txtCFI2.Text = ycfactor[1].ToString(Utils.NumFmt(ycfactor[1],2));
            }
            if (single) 
	        {
                txtRMSI3.Text = "";
                txtKVA3.Text = "";
                txtKW3.Text = "";
                txtKVAR3.Text = "";
                txtPF3.Text = "";
                txtCFV3.Text = "";
                txtCFI3.Text = "";
            } 
	        else 
	        {
                txtRMSI3.Text = yprms[2].ToString(Utils.NumFmt(yprms[2],1));
                txtKVA3.Text = ypow[2].ToString(Utils.NumFmt(ypow[2],3));
                txtKW3.Text = pow[2].ToString(Utils.NumFmt(pow[2],3));
                txtKVAR3.Text = vars[2].ToString(Utils.NumFmt(vars[2],3));
                txtPF3.Text = pf[2].ToString(Utils.NumFmt(pf[2],3));
                txtCFV3.Text = ycf[2].ToString(Utils.NumFmt(ycf[2],2));
                txtCFI3.Text = ycfactor[2].ToString(Utils.NumFmt(ycfactor[2],2));
            }

            // Totals add apparent power as signed values, but real and reactive power as
            // magnitudes. Total PF is total kW / total kVA. Example: three phases of 10 kVA and 8
            // kW give 30 kVA, 24 kW and a PF of 0.8.
            float tpow = ypow[0], tp = Math.Abs(pow[0]), tvars = Math.Abs(vars[0]);
            if (!single) 
	        {
                tpow += ypow[1] + ypow[2];
                tp += Math.Abs(pow[1]) + Math.Abs(pow[2]);
                tvars += Math.Abs(vars[1]) + Math.Abs(vars[2]);
            }
            float tpf = tp / tpow;

            txtTotalKVA.Text = tpow.ToString(Utils.NumFmt(tpow,3));
            txtTotalKW.Text = tp.ToString(Utils.NumFmt(tp,3));
            txtTotalKVAR.Text = tvars.ToString(Utils.NumFmt(tvars,3));
            txtTotalPF.Text = tpf.ToString(Utils.NumFmt(tpf,3));
        }

        /// <summary>
        /// Returns the angle in degrees between channels 3 and 6 over one cycle. It returns 0 when
        /// either channel's RMS is 10 or less, so low-voltage noise gives no angle.
        /// </summary>
        private float ComputeVoltsAngle()
        {
            var rms1 = Power.CalcRMS(VoltVals[3], m_VoltsSamplesPerCycle);
            var rms2 = Power.CalcRMS(VoltVals[6], m_VoltsSamplesPerCycle);
            var vangle = 0f;
            if (rms1 > 10 && rms2 > 10)
                vangle = (float)Power.RAD2DEG(Power.ComputePhaseAngle2(VoltVals[3], VoltVals[6], m_VoltsSamplesPerCycle));

            return vangle;
        }

        /// <summary>
        /// Decides rotation from the angles of channels 6 and 8 relative to channel 3. Both angles
        /// are wrapped into 0..2π first, and the smaller one marks the phase that follows A.
        /// Example: a = 120° and b = 240° give "CW(ABC)". The result is empty if any channel's RMS
        /// is 10 or less.
        /// </summary>
        private string ComputePhaseSeq()
        {
            var rms1 = Power.CalcRMS(VoltVals[3], m_VoltsSamplesPerCycle);
            var rms2 = Power.CalcRMS(VoltVals[6], m_VoltsSamplesPerCycle);
            var rms3 = Power.CalcRMS(VoltVals[8], m_VoltsSamplesPerCycle);
            var str = "";
            if (rms1 > 10 && rms2 > 10 && rms3 > 10) 
            {
                var a = Power.ComputePhaseAngle2(VoltVals[3], VoltVals[6], m_VoltsSamplesPerCycle);
                if (a < 0)
                    a += 2 * (float)Math.PI;
                var b = Power.ComputePhaseAngle2(VoltVals[3], VoltVals[8], m_VoltsSamplesPerCycle);
                if (b < 0)
                    b += 2 * (float)Math.PI;
                if (a < b)
                    str = "CW(ABC)";
                else
                    str = "CCW(CBA)";
            }
            return str;
        }

        /// <summary>
        /// Visibility, resize and scroll all invalidate the form and its children, so DrawForm runs
        /// again from the Paint handler.
        /// </summary>
        private void Snapshot_VisibleChanged(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void Snapshot_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void Snapshot_Resize(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void Snapshot_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate(true);
        }

        /// <summary>
        /// Buttons mirror the position in ZoomList: forward needs a later entry, back needs an
        /// earlier one, and reset needs more than one entry.
        /// </summary>
        private void RefreshZoomButtons() 
        {
            butZoomForward.Enabled = (ZoomIdx < ZoomList.Count-1);
            butResetZoom.Enabled = ZoomList.Count > 1;
            butZoomBack.Enabled = (ZoomIdx > 0);
        }

        /// <summary>
        /// Records a zoom range at position idx. An idx at or past the end appends a new entry.
        /// Otherwise the entry is overwritten and every later entry is dropped, so forward history
        /// is lost. Example: 4 entries and idx 1 leave 2 entries. The current indices are then set
        /// and the buttons refreshed; the chart is not redrawn here.
        /// </summary>
        private void ZoomSet(int idx, int vstart, int vend, int cstart, int cend) 
        {
            ZoomIdx = idx;
            if (ZoomIdx >= ZoomList.Count) 
            {
                ZoomLoc zz = new ZoomLoc {
                    vstart = vstart,
                    vend = vend,
                    cstart = cstart,
                    cend = cend
                };
                ZoomList.Add(zz);
            } 
            else 
            {
                ZoomList[ZoomIdx].vstart = vstart;
                ZoomList[ZoomIdx].vend = vend;
                ZoomList[ZoomIdx].cstart = cstart;
                ZoomList[ZoomIdx].cend = cend;
                int remov = ZoomList.Count - ZoomIdx - 1;
                if (remov > 0)
                    ZoomList.RemoveRange(ZoomIdx+1, remov);
            }
            ZoomVStartIdx = vstart;
            ZoomVEndIdx = vend;
            ZoomCStartIdx = cstart;
            ZoomCEndIdx = cend;
            RefreshZoomButtons();
        }

        /// <summary>
        /// Steps back one history entry, restores its four indices and redraws the chart. It stops
        /// at the first entry.
        /// </summary>
        private void butZoomBack_Click(object sender, EventArgs e)
        {
            if (ZoomIdx == 0)
                return;

            ZoomIdx--;
            ZoomVStartIdx = ZoomList[ZoomIdx].vstart;
            ZoomVEndIdx = ZoomList[ZoomIdx].vend;
            ZoomCStartIdx = ZoomList[ZoomIdx].cstart;
            ZoomCEndIdx = ZoomList[ZoomIdx].cend;
            RefreshZoomButtons();
            FillSnapshotChart();
        }

        /// <summary>
        /// Steps forward only if a later entry exists, mirroring the back button.
        /// </summary>
        private void butZoomForward_Click(object sender, EventArgs e)
        {
            if (ZoomIdx+1 >= ZoomList.Count)
                return;

            ZoomIdx++;
            ZoomVStartIdx = ZoomList[ZoomIdx].vstart;
            ZoomVEndIdx = ZoomList[ZoomIdx].vend;
            ZoomCStartIdx = ZoomList[ZoomIdx].cstart;
            ZoomCEndIdx = ZoomList[ZoomIdx].cend;
            RefreshZoomButtons();
            FillSnapshotChart();
        }

        /// <summary>
        /// Draws panel1 into a 32-bit ARGB bitmap of the same size, then hands it to the capture
        /// button to save in the chosen format.
        /// </summary>
        private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            var bnds = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
            Bitmap bmp = new Bitmap(bnds.Width, bnds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, bmp, new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(bmp, e.SavingType);
        }

        /// <summary>
        /// Pasted double quotes are replaced with single quotes here; typed ones are blocked by the
        /// KeyPress handler below.
        /// </summary>
        private void txtFieldNotes_TextChanged(object sender, EventArgs e)
        {
            txtFieldNote.Text = txtFieldNote.Text.Replace('"', '\'');
        }

        private void txtFieldNotes_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '"')
                e.Handled = true;
        }

        /// <summary>
        /// On leaving the note box, the label is updated and the note is stored under the snapshot
        /// id and the date parsed from the date label. Parse or store failures are written to the
        /// console and skipped, and the form is redrawn either way.
        /// </summary>
        private void txtFieldNote_Leave(object sender, EventArgs e)
        {
            labFieldNote.Text = "Field Note: " + txtFieldNote.Text;
            try 
            {
                int snapid = Convert.ToInt32(cmbSnapshotID.Text);
                var dt = Convert.ToDateTime(labDateTime.Text);
                MainForm.Get().FieldNotesForm.SetFieldNote(snapid, dt, txtFieldNote.Text);
            }
            catch(Exception ex) 
            {
                Console.WriteLine(ex);
            }
            DrawForm();
        }

        private void chkDisplayFN_CheckedChanged(object sender, EventArgs e)
        {
            MainForm.SetSnapshotFNCheck(chkDisplayFN.Checked);
            DrawForm();
        }

        /// <summary>
        /// Reloads the stored note for the selected snapshot on activation. An empty snapshot id
        /// gives an empty note.
        /// </summary>
        private void Snapshot_Activated(object sender, EventArgs e)
        {
            var fn = "";
            if (cmbSnapshotID.Text != "") 
            {
                int snapid = Convert.ToInt32(cmbSnapshotID.Text);
                fn = MainForm.Get().FieldNotesForm.GetFieldNote(snapid);
            }
            labFieldNote.Text = "Field Note: " + fn;
            txtFieldNote.Text = fn;
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Each of these setting handlers updates its field and recalculates everything, because
        /// angles and components depend on it.
        /// </summary>
        private void chkVARelative_CheckedChanged(object sender, EventArgs e)
        {
            m_VARelative = chkVARelative.Checked;
            ComputePowerStuff();
        }

        private void cmbPhaseSeq_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbPhaseSeq.Text == "ABC")
                m_SymmCompMode = 0;
            else
                m_SymmCompMode = 1;
            ComputePowerStuff();
        }

        private void cmbSymmChans_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbSymmChans.Text == "P-G")
                m_SymmChans = 0;
            else
                m_SymmChans = 1;
            ComputePowerStuff();
        }

        public void SetPicSaveType(CalreRen.PictureButton.SaveType pt)
        {
            butCapture.SavingType = pt;
        }

        /// <summary>
        /// Passes the chosen picture format to the main form.
        /// </summary>
        private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }

        /// <summary>
        /// Exports data after checking that at least one voltage or current channel is enabled. It
        /// then asks for a destination until a non-.xls name is chosen or the dialog is cancelled,
        /// deletes any existing file and calls ExportData.
        /// </summary>
        private void butViewData_Click(object sender, EventArgs e)
        {
            int num = 0;
            for (int i = 0; i < VChans.Length; i++)
                if (VChans[i])
                    num++;
            for (int i = 0; i < CChans.Length; i++)
                if (CChans[i])
                    num++;

            if (num == 0) 
            {
                MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var sd = new SaveFileDialog();
            var flag1 = true;

            while (flag1)
            {
                sd.InitialDirectory = "";
                // An unusable previous path is logged, and the dialog opens with no initial
                // directory.
                try { sd.InitialDirectory = Path.GetDirectoryName(m_DestFile); } catch(Exception ex) { Console.WriteLine(ex); }
                sd.Filter = "csv|*.csv";
                sd.FilterIndex = 0;
                sd.CheckFileExists = false;
                var fn = Path.GetFileName(m_DestFile);
                // The previous name is offered again unless it is an .xls file, which is no longer
                // accepted.
                if (!fn.ToLower().EndsWith(".xls"))
                    sd.FileName = fn;
                else
                    sd.FileName = "";
                if (sd.ShowDialog() == DialogResult.OK) 
                {
                    string fname = sd.FileName;
                    if (!fname.ToLower().EndsWith(".xls"))
                    {
                        m_DestFile = fname;
                        SetExportFPath(fname);
                        flag1 = false;
                    }
                    else
                    {
                        MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                } 
		else 
		{
			return;
		}
            }

            // The old file is removed first. If it is locked or access is denied, the user is told
            // and the export is abandoned.
            if (File.Exists(m_DestFile)) 
            {
                try { File.Delete(m_DestFile); }
                catch(UnauthorizedAccessException ex) 
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("You do not have access to file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch(IOException ex) 
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("Unable to open file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            ExportData();
        }

        /// <summary>
        /// Lays out a chart at the given size for printing. It styles it, fills it with snapshot
        /// data, sets all series lines to thickness 1 and refreshes annotations. It then redraws,
        /// recalculates axis units and places the legend centered under the plot area. The legend
        /// size is read only after filling and redraw. Example: 600x400 with a 30-high legend gives
        /// a 590x362 plot area.
        /// </summary>
        public void RenderChart(C1Chart ch1, double wd, double ht)
        {
            C1Chart fc = ch1;
            fc.Size = new Size((int)wd, (int)ht);
            fc.Margin = new Padding(2);
            fc.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            fc.ChartArea.Location = new Point(5,5);
            fc.Legend.Visible = true;
            fc.Legend.Compass = CompassEnum.South;
            fc.Legend.Orientation = LegendOrientationEnum.Auto;
            fc.BackColor = Color.White;
            fc.ChartArea.AxisY.GridMajor.Visible = true;
            fc.ChartArea.AxisY.GridMajor.Thickness = 1;
            fc.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            fc.ChartArea.AxisX.Text = "Time (ms)";
            fc.ChartArea.AxisX.AnnoFormat = FormatEnum.NumericGeneral;
            var ft = new Font("Verdana", 8, FontStyle.Regular);
            fc.ChartArea.AxisX.Font = ft;
            fc.ChartArea.AxisX.ForeColor = Color.Black;
            fc.ChartArea.AxisY.Font = ft;
            fc.ChartArea.AxisY.ForeColor = Color.Black;
            FillSnapshotChart(fc);
            int cgn = fc.ChartGroups.Count;
            for (int g=0; g<cgn; g++) 
            {
                int csn = fc.ChartGroups[g].ChartData.SeriesList.Count;
                for (int j=0; j<csn; j++) 
                {
		    fc.ChartGroups[g].ChartData.SeriesList[j].LineStyle.Thickness = 1;
                }
            }
            m_c1Chart1Annot.RefreshLabels(fc);
            Utils.MyRedraw(fc);
            Utils.CalcYMajorUnit(fc, fc.ChartArea.AxisY);
            Utils.CalcYMajorUnit(fc, fc.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(fc, fc.ChartArea.AxisX);
            fc.ChartArea.Size = new Size(fc.Size.Width - 10, fc.Size.Height - fc.Legend.Size.Height - 8);
            fc.Legend.Location = new Point((fc.ChartArea.Size.Width - fc.Legend.Size.Width)/2, fc.ChartArea.Location.Y + fc.ChartArea.Size.Height);
        }

        /// <summary>
        /// Paints the annotation overlay onto the print chart's plot area.
        /// </summary>
        private void PrintChart_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }
    }
}
