/*
 * Handles the snapshot form's lower chart and its readouts: mouse drags on c1Chart2 either zoom
 * the top chart, set a zoom window or slide that window, and each completed zoom is pushed onto a
 * history list that the back and forward buttons walk. Zoom history lives in m_TopZoomSetting and
 * m_ZoomSetting, is persisted through m_ZoomSettings, and is followed by FillSnapshotChart to
 * redraw. MouseDown, MouseMove and MouseUp share the m_ZoomActive2, m_MoveActive2 and pixel
 * fields, so they must run in that order for one drag. ComputePower and ComputeSymmComp read a
 * fixed number of stepped samples from m_WD and write the results into text boxes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
	public partial class SwellSnapshot : Form
	{
		/// <summary>
		/// Stores a zoom range at history position idx: when idx is past the list it is appended,
		/// otherwise that entry is overwritten and every later entry is dropped. For example, with
		/// 4 entries and idx 1, entry 1 is replaced and n = 4-1-1 = 2 entries are removed, so
		/// forward can no longer reach them.
		/// </summary>
		private void TopZoomSet(int idx,float start,float end)
		{
            m_TopZoomSetting.zoomidx = idx;
            if (m_TopZoomSetting.zoomidx >= m_TopZoomSetting.zoomlist.Count)
            {
                ZoomLoc zoomloc = new ZoomLoc();
                zoomloc.start = start;
                zoomloc.end = end;
                m_TopZoomSetting.zoomlist.Add(zoomloc);
            }
            else
            {
                m_TopZoomSetting.zoomlist[m_TopZoomSetting.zoomidx].start = start;
                m_TopZoomSetting.zoomlist[m_TopZoomSetting.zoomidx].end = end;
                int n = m_TopZoomSetting.zoomlist.Count - m_TopZoomSetting.zoomidx - 1;
                if (n > 0)
                {
                    m_TopZoomSetting.zoomlist.RemoveRange(m_TopZoomSetting.zoomidx + 1, n);
                }
            }

            // A start of float.MinValue clears the saved zoom for this snapshot instead of saving
            // the range.
            if (start == float.MinValue)
            {
                // clear
                m_ZoomSettings.Reset(m_SnapshotID, PAGEDEF_WAVEFORMS, 1);
            }
            else
            {
                m_ZoomSettings.Set(m_SnapshotID, PAGEDEF_WAVEFORMS, 1, m_TopZoomSetting);
            }

			RefreshTopZoomButtons();
		}

		private void butTopZoomBack_Click(object sender, EventArgs e)
		{
            int idx;

			// Index 0 is the oldest entry, so there is nothing further back.
			if(m_TopZoomSetting.zoomidx == 0)
			{
				return;
			}
			m_TopZoomSetting.zoomidx--;
			// The active range is copied from the history entry; the list itself is not changed,
			// so forward can return to later entries.
			m_TopZoomSetting.zoomstart = m_TopZoomSetting.zoomlist[m_TopZoomSetting.zoomidx].start;
			m_TopZoomSetting.zoomend = m_TopZoomSetting.zoomlist[m_TopZoomSetting.zoomidx].end;

            idx = 1;
            m_ZoomSettings.Set(m_SnapshotID, PAGEDEF_WAVEFORMS, idx, m_TopZoomSetting);

			RefreshTopZoomButtons();
			FillSnapshotChart();
		}

		private void butTopResetZoom_Click(object sender, EventArgs e)
		{
			TopResetZoom();
			FillSnapshotChart();
		}
		
		private void butTopZoomForward_Click(object sender, EventArgs e)
		{
            int idx;

            // Stops at the newest entry; zoomidx must stay below the list count to be a valid
            // index.
            if (m_TopZoomSetting.zoomidx + 1 >= m_TopZoomSetting.zoomlist.Count)
			{
				return;
			}
            m_TopZoomSetting.zoomidx++;
            m_TopZoomSetting.zoomstart = m_TopZoomSetting.zoomlist[m_TopZoomSetting.zoomidx].start;
            m_TopZoomSetting.zoomend = m_TopZoomSetting.zoomlist[m_TopZoomSetting.zoomidx].end;

            idx = 1;
            m_ZoomSettings.Set(m_SnapshotID, PAGEDEF_WAVEFORMS, idx, m_TopZoomSetting);

			RefreshTopZoomButtons();
			FillSnapshotChart();
		}

		/// <summary>
		/// Computes RMS values, kVA, kW, kVAR, power factor and crest factors over m_WindowSize
		/// readings spaced one timewindow apart, starting at sample idx. Before sampling,
		/// m_PowerSource picks the voltage channel, the channel used for the displayed RMS voltage,
		/// and the current channel seg.
		/// </summary>
		private void ComputePower(int idx)
		{
			float voltrms;
            float[] tvolt, tcurr;
			float kva,kw,kvar,pf;
			float angle;
			float cfv,cfi;		// crest factors
			int volt_seg_t, current_seg_t;	// segment for triplen volts and current
			int seg;
			
			if(m_WD.VoltVals == null)
			{
				return;
			}
			volt_seg_t = m_PowerChan;
			current_seg_t = m_PowerChan;
			seg = 0;
			// For DELTA, power channels 0, 4 and 1 are moved to voltage channels 3, 6 and 8, and
			// seg picks current 0, 1 or 2 to match; any other channel keeps seg 0.
			if(m_PowerSource == SitePanel.PowerSourceType.DELTA)
			{
				current_seg_t = volt_seg_t;
				if(volt_seg_t == 0)
				{
					volt_seg_t = 3;
					seg = 0;
				}
				else if(volt_seg_t == 4)
				{
					volt_seg_t = 6;
					seg = 1;
				}
				else if(volt_seg_t == 1)
				{
					volt_seg_t = 8;
					seg = 2;
				}
				else if(volt_seg_t == 6)
				{
					seg = 1;
				}
				else if(volt_seg_t == 8)
				{
					seg = 2;
				}
			}
			else if(m_PowerSource == SitePanel.PowerSourceType.SINGLE)
			{
				volt_seg_t = 0;
				seg = 0;
			}
			else
			{
				if(volt_seg_t == 6)
				{
					seg = 1;
				}
				else if(volt_seg_t == 8)
				{
					seg = 2;
				}
			}
			// Integer division: with spc 128 and a window of 64, readings are 2 samples apart.
			int timewindow = m_WD.spc/m_WindowSize;		// number of samples between readings
			// Pulls the start back so the last reading stays inside the record. For example, with
			// length 1000, window 64, timewindow 2 and idx 900: 900+128 >= 1000, so idx becomes
			// 872 and the last reading is 872+63*2 = 998.
			if(idx + (m_WindowSize*timewindow) >= m_WD.VoltVals[0].Length)
			{
				idx = m_WD.VoltVals[0].Length - (m_WindowSize*timewindow);
			}
			float volt;
			volt=0;
			for(int i=0; i<m_WindowSize; i++)
			{
				volt += m_WD.VoltVals[current_seg_t][idx + (i*timewindow)]*m_WD.VoltVals[current_seg_t][idx + (i*timewindow)];
			}
			voltrms = (float)Math.Sqrt(volt/m_WindowSize);
			txtRMSV.Text = voltrms.ToString(Utils.NumFmt(voltrms,2));

			tvolt = new float[m_WindowSize];

			for(int i=0; i<m_WindowSize; i++)
			{
				float avgv3 = 0;

				// In DELTA mode the average of channels 3, 6 and 8 at each reading is subtracted,
				// so tvolt is measured from that average; other sources subtract 0.
				if(m_PowerSource == SitePanel.PowerSourceType.DELTA)
				{
					avgv3 = (m_WD.VoltVals[3][idx + (i*timewindow)]
						+ m_WD.VoltVals[6][idx  + (i*timewindow)]
						+ m_WD.VoltVals[8][idx  + (i*timewindow)])/3.0F;
				}
			
				tvolt[i] = m_WD.VoltVals[volt_seg_t][idx + (i*timewindow)]-avgv3;
			}
            tcurr = new float[m_WindowSize];

			for(int i=0; i<m_WindowSize; i++)
			{
				tcurr[i] = m_WD.CurrVals[seg][idx + (i*timewindow)];
			}
			float t=0;
			// CalcRMS also returns a value through t, which is divided by the RMS to give the
			// crest factor.
			float vrms = Power.CalcRMS(tvolt, ref t);
			cfv = 0;
			// Crest factors stay 0 when the RMS is at or below the threshold (CRESTF_RMSVMIN for
			// voltage, 4.0 for current), so small signals do not yield large ratios.
			if(vrms > CRESTF_RMSVMIN)
			{
				cfv = t/vrms;
			}
            float irms = Power.CalcRMS(tcurr, ref t);
            cfi = 0;
			if(irms > 4.0)
			{
				cfi = t/irms;
			}
            // Power results are divided by 1000 to display kilo units.
            kva = Power.CalcApparentPower(vrms, irms) / 1000;
			kw = Power.CalcRealPower(tvolt,tcurr)/1000;
            angle = Power.CalcVIAngle(tvolt,tcurr,tvolt.Length);
			// The reactive power takes the sign of the V-I angle, so it reads negative when the
			// angle is negative and 0 when it is exactly 0.
			kvar = Power.CalcReactivePower(kva,kw)*Math.Sign(angle); // Math.Sign added because there was no negative reactive power
			pf = Power.CalcTruePowerFactor(kva, kw, angle);
			txtRMSI.Text = irms.ToString(Utils.NumFmt(irms,2));
			txtKVA.Text = kva.ToString(Utils.NumFmt(kva,3));
			txtKW.Text = kw.ToString(Utils.NumFmt(kw,3));
			txtKVAR.Text = kvar.ToString(Utils.NumFmt(kvar,3));
			txtPF.Text = pf.ToString(Utils.NumFmt(pf,3));
			txtCFV.Text = cfv.ToString(Utils.NumFmt(cfv,2));
			txtCFI.Text = cfi.ToString(Utils.NumFmt(cfi,2));		
		}

        /// <summary>
        /// Returns the angle in degrees between channels 3 and 6 over wd.spc samples, or 0 when
        /// either channel's RMS is 10 or less.
        /// </summary>
        public static float ComputeVoltsAngle(WaveformData wd)
        {
            // compute angle between Va and Vb
            float vrmsc = Power.CalcRMS(wd.VoltVals[3], wd.spc);
            float vrmsa = Power.CalcRMS(wd.VoltVals[6], wd.spc);
            float vangle = 0;
            if (vrmsc > 10 && vrmsa > 10)
            {
                vangle = Power.RAD2DEG(Power.ComputePhaseAngle2(wd.VoltVals[3], wd.VoltVals[6], wd.spc));
            }
            return vangle;
        }

        /// <summary>
        /// Returns "CW(ABC)" or "CCW(CBA)" from the angles of channels 6 and 8 against channel 3,
        /// or an empty string when any of the three has an RMS of 10 or less.
        /// </summary>
        public static string ComputePhaseSeq(WaveformData wd)
        {
            // compute angle between Va and Vb
            float vrmsc = Power.CalcRMS(wd.VoltVals[3], wd.spc);
            float vrmsa = Power.CalcRMS(wd.VoltVals[6], wd.spc);
            float vrmsb = Power.CalcRMS(wd.VoltVals[8], wd.spc);
            string seq = "";
            if (vrmsc > 10 && vrmsa > 10 && vrmsb > 10)
            {
                float angle1 = Power.ComputePhaseAngle2(wd.VoltVals[3], wd.VoltVals[6], wd.spc);
                // Negative angles are moved into 0 to 2π so the two can be compared. For example,
                // angle1 -2.09 becomes 4.19; against an angle2 of 2.09 the test angle1 < angle2
                // fails and the result is "CCW(CBA)".
                if (angle1 < 0)
                {
                    angle1 += (float)Math.PI * 2.0F;
                }
                float angle2 = Power.ComputePhaseAngle2(wd.VoltVals[3], wd.VoltVals[8], wd.spc);
                if (angle2 < 0)
                {
                    angle2 += (float)Math.PI * 2.0F;
                }
                if (angle1 < angle2)
                {
                    seq = "CW(ABC)";
                }
                else
                {
                    seq = "CCW(CBA)";
                }
            }
            return seq;

        }

		/// <summary>
		/// Builds three voltage and three current phasors from m_WindowSize stepped samples at
		/// startidx, splits each set into sequence components with Power.ComputeSymmComp, and shows
		/// magnitudes, angles and the imbalance percentage. Every angle shown, current ones
		/// included, is taken relative to voffset.
		/// </summary>
		private void ComputeSymmComp(int startidx)
		{
		    float[][] v;
            int vl;
			float[][] c;
			Power.SymVector[] p,n;
			int timewindow;				// number of samples between readings
			int wind;

            if (m_WD.VoltVals == null)
            {
                return;
            }
            vl = m_WindowSize;
            v = new float[3][];
            for (wind = 0; wind < 3; wind++)
            {
                v[wind] = new float[vl];
            }
            c = new float[3][];
            for (wind = 0; wind < 3; wind++)
            {
                c[wind] = new float[vl];
            }
            // Keeps startidx + vl*timewindow within channel 3's length, so the stepped readings
            // stay inside the record the way ComputePower does.
            timewindow = m_WD.spc / vl;
            if (startidx + (vl * timewindow) >= m_WD.VoltVals[3].Length)
            {
                startidx = m_WD.VoltVals[3].Length - (vl * timewindow);
            }
            for (int i = 0; i < vl; i++)
            {
                // m_SymmCompChans 0 reads voltage channels 3, 6 and 8, and any other value reads
                // 0, 4 and 1; the currents always come from current channels 0, 1 and 2.
                if (m_SymmCompChans == 0)
                {
                    v[0][i] = m_WD.VoltVals[3][startidx + (i * timewindow)];
                    v[1][i] = m_WD.VoltVals[6][startidx + (i * timewindow)];
                    v[2][i] = m_WD.VoltVals[8][startidx + (i * timewindow)];
                }
                else
                {
                    v[0][i] = m_WD.VoltVals[0][startidx + (i * timewindow)];
                    v[1][i] = m_WD.VoltVals[4][startidx + (i * timewindow)];
                    v[2][i] = m_WD.VoltVals[1][startidx + (i * timewindow)];
                }
                c[0][i] = m_WD.CurrVals[0][startidx + (i * timewindow)];
                c[1][i] = m_WD.CurrVals[1][startidx + (i * timewindow)];
                c[2][i] = m_WD.CurrVals[2][startidx + (i * timewindow)];
            }
            p = new Power.SymVector[] { new Power.SymVector(), new Power.SymVector(), new Power.SymVector() };
            Power.ComputePhasor(v[0], ref p[0]);
            // With m_VARelative on, the first voltage phasor's angle is subtracted from every
            // displayed angle, so that phasor always reads 0.0.
            float voffset = p[0].angle;
            if (!m_VARelative)
            {
                voffset = 0.0F;
            }
            txtVAMag.Text = p[0].mag.ToString("0.0");
            txtVAAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(p[0].angle - voffset)).ToString("0.0");
            
            Power.ComputePhasor(v[1], ref p[1]);
            txtVBMag.Text = p[1].mag.ToString("0.0");
            txtVBAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(p[1].angle - voffset)).ToString("0.0");
            
            Power.ComputePhasor(v[2], ref p[2]);
            txtVCMag.Text = p[2].mag.ToString("0.0");
            txtVCAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(p[2].angle - voffset)).ToString("0.0");

            n = new Power.SymVector[] { new Power.SymVector(), new Power.SymVector(), new Power.SymVector() };
            // The flag is true whenever m_SymmCompMode is nonzero, meaning any choice other than
            // "ABC" in cmbPhaseSeq.
            Power.ComputeSymmComp(p, (m_SymmCompMode == 0)==false, ref n);

            txtV1Mag.Text = n[0].mag.ToString("0.0");
            txtV1Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(n[0].angle - voffset)).ToString("0.0");
            txtV2Mag.Text = n[1].mag.ToString("0.0");
            txtV2Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(n[1].angle - voffset)).ToString("0.0");
            txtV0Mag.Text = n[2].mag.ToString("0.0");
            txtV0Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(n[2].angle - voffset)).ToString("0.0");

            // Imbalance is the ratio of n[1] to n[0] magnitudes shown as a percentage, for example
            // 2.3/230 = 0.01, which displays as 1.000. It stays 0 when n[0] is 0.1 or less, which
            // also avoids division by zero.
            float imbal = 0;
            if (n[0].mag > 0.1)
            {
                imbal = n[1].mag/n[0].mag;
            }
            txtVImbalance.Text = (imbal*100.0).ToString("0.000");

            // A fresh array is created for the current phasors; the voltage results were already
            // written to the text boxes.
            p = new Power.SymVector[] { new Power.SymVector(), new Power.SymVector(), new Power.SymVector() };
            Power.ComputePhasor(c[0], ref p[0]);
            txtIAMag.Text = p[0].mag.ToString("0.0");
            txtIAAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(p[0].angle - voffset)).ToString("0.0");
            Power.ComputePhasor(c[1], ref p[1]);
            txtIBMag.Text = p[1].mag.ToString("0.0");
            txtIBAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(p[1].angle - voffset)).ToString("0.0");
            Power.ComputePhasor(c[2], ref p[2]);
            txtICMag.Text = p[2].mag.ToString("0.0");
            txtICAngle.Text = Power.NormalizeAngle(Power.RAD2DEG(p[2].angle - voffset)).ToString("0.0");

            n = new Power.SymVector[] { new Power.SymVector(), new Power.SymVector(), new Power.SymVector() };
            Power.ComputeSymmComp(p, (m_SymmCompMode == 0) == false, ref n);
            txtI1Mag.Text = n[0].mag.ToString("0.0");
            txtI1Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(n[0].angle - voffset)).ToString("0.0");
            txtI2Mag.Text = n[1].mag.ToString("0.0");
            txtI2Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(n[1].angle - voffset)).ToString("0.0");
            txtI0Mag.Text = n[2].mag.ToString("0.0");
            txtI0Angle.Text = Power.NormalizeAngle(Power.RAD2DEG(n[2].angle - voffset)).ToString("0.0");

            imbal = 0;
            if (n[0].mag > 0.1)
            {
                imbal = n[1].mag/n[0].mag;
            }
            txtIImbalance.Text = (imbal*100.0).ToString("0.000");
		}

		/// <summary>
		/// Selects the channel used for power readouts: it marks that channel in VChans and the
		/// matching current in CChans, then stores it in m_PowerChan. A negative chan means the
		/// default, which is 3 for DELTA and 0 otherwise.
		/// </summary>
		private void SetPowerChan(int chan)
		{
			if(chan < 0)
			{
				chan = 3;
				if(m_PowerSource != SitePanel.PowerSourceType.DELTA)
				{
					chan = 0;
				}
			}

			// VChans[chan] is set before the loop, and the loop clears every other index below
			// CHARTIDX_TOTAL_KW, so at most one voltage channel in that range stays selected.
			VChans[chan] = true;
			for(int i=0; i<CHARTIDX_TOTAL_KW; i++)
			{
				if(chan != i)
				{
					VChans[i] = false;
				}
			}
			for(int i=0; i<6; i++)
			{
				CChans[i] = false;
			}
			// Each pair of voltage channels maps to one current: 3 or 0 to current 0, 6 or 4 to
			// current 1, and 8 or 1 to current 2. Any other channel leaves all six current flags
			// cleared.
			if(chan == 3 || chan == 0)
			{
				CChans[0] = true;
			}
			else if(chan == 6 || chan == 4)
			{
				CChans[1] = true;
			}
			else if(chan == 8 || chan == 1)
			{
				CChans[2] = true;
			}

            m_PowerChan = chan;
		}

		/// <summary>
		/// Renders panel1 into a 32-bit ARGB bitmap and hands it to butCapture to save in the
		/// chosen format.
		/// </summary>
		private void pictureButton1_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
            Rectangle rect;
            // When c1Chart1 has no series, the captured height is reduced by c1Chart1's height
            // plus 9 pixels, so only the top part of panel1 is captured.
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                int height = panel1.Height-c1Chart1.Height-8-1;

                rect = new Rectangle(panel1.Location.X, panel1.Location.Y,
                                         panel1.Width, height);
            }
            else
            {
                rect = new Rectangle(panel1.Location.X, panel1.Location.Y,
                                         panel1.Width, panel1.Height);
            }

            Bitmap bitmap = new Bitmap(rect.Width, rect.Height,
                                        System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            Utils.DrawToBitmap(panel1, bitmap, new Rectangle(0, 0, rect.Width, rect.Height));

            butCapture.SaveBitmap(bitmap, e.SavingType);
		}
		
		/// <summary>
		/// Each of these option handlers stores the new setting, then recomputes the sequence
		/// components at the current window position m_WindowPosIdx so the readouts update at once.
		/// </summary>
		private void chkVARelative_CheckedChanged(object sender, EventArgs e)
		{
			m_VARelative = chkVARelative.Checked;
            ComputeSymmComp(m_WindowPosIdx);
		}

		private void cmbPhaseSeq_SelectedValueChanged(object sender, EventArgs e)
		{
			if(cmbPhaseSeq.Text == "ABC")
			{
				m_SymmCompMode = 0;
			}
			else
			{
				m_SymmCompMode = 1;
			}
            ComputeSymmComp(m_WindowPosIdx);
		}

		private void cmbSymmChans_SelectedValueChanged(object sender, EventArgs e)
		{
			if(cmbSymmChans.Text == "P-G")
			{
				m_SymmCompChans = 0;
			}
			else
			{
				m_SymmCompChans = 1;
			}
            ComputeSymmComp(m_WindowPosIdx);			
		}
		
		private void butSplit_Click(object sender, EventArgs e)
		{
            m_SplitMode = !m_SplitMode;
			DrawForm();
			RefreshTopZoomButtons();
            Utils.MyRedraw(c1Chart1);
            Utils.MyRedraw(c1Chart2);
		}

		/// <summary>
		/// Passed to RegionsDialog as its redraw callback, so c1Chart2 repaints while regions are
		/// being edited.
		/// </summary>
		private void Redraw()
		{
			c1Chart2.Invalidate();
		}

		/// <summary>
		/// Chooses the region list and chart ID that match the top chart's content, lets
		/// RegionsDialog edit that list, then stores the dialog's custom colors in MainForm and
		/// saves the configuration.
		/// </summary>
		private void Regions_Click(object sender, EventArgs e)
		{
			RegionsDialog rd = new RegionsDialog();
			RegionsFile.ChartID cid = RegionsFile.ChartID.NONE;

			List<UViewConfigDef.ColorRegion> lr = new List<UViewConfigDef.ColorRegion>();
			if(cmbTopContent.Text == CHART_RMS)
			{
				cid = RegionsFile.ChartID.WC_RMS;
				lr = m_RMSRegionList;
			}
			else if(cmbTopContent.Text == CHART_VFREQ_RMS)
			{
				cid = RegionsFile.ChartID.WC_ACFreq;
				lr = m_VFreqRegionList;
			}
			else if (cmbTopContent.Text == CHART_VFREQDEV_RMS)
			{
				cid = RegionsFile.ChartID.WC_ACFreqDev;
				lr = m_VFreqDevRegionList;
			}

			else if(cmbTopContent.Text == CHART_RMS_DEVIATION)
			{
				cid = RegionsFile.ChartID.WC_RMSDev;
				lr = m_RMSDevRegionList;
			}
			else if(cmbTopContent.Text == CHART_THD)
			{
				cid = RegionsFile.ChartID.WC_THD;
				lr = m_THDRegionList;
			}
			
			// Chart contents with no regions leave cid at NONE, so no dialog appears, but the form
			// is still redrawn.
			if(cid != RegionsFile.ChartID.NONE)
			{
				// lr refers to the form's own list field, so edits made in the dialog go straight
				// into that list.
				rd.Setup(ref lr, cid, new RegionsDialog.RedrawFunc(Redraw), MainForm.Get().GetRegionColorList());
				rd.ShowDialog();
				MainForm.Get().SetRegionColorList(rd.GetCustomColors());
				MainForm.Get().SaveConfig();
			}
			DrawForm();
		}

		/// <summary>
		/// Starts one of three mouse actions on c1Chart2, in priority order: an annotation action,
		/// a right-click Y-axis range menu, or a left-button drag. A left drag with Shift held
		/// while a zoom window exists moves the window; any other left drag draws a zoom rectangle.
		/// </summary>
		private void c1Chart2_MouseDown(object sender, MouseEventArgs e)
		{
            // When the annotation helper takes the click, menu items are added to
            // contextMenuStrip1; "Regions" appears only for chart contents that have region lists.
            if (m_c1Chart2Annot.Annot_MouseDown(e))
            {
                if (cmbTopContent.Text == CHART_RMS || cmbTopContent.Text == CHART_VFREQ_RMS || cmbTopContent.Text == CHART_VFREQDEV_RMS ||
                    cmbTopContent.Text == CHART_RMS_DEVIATION ||
                        cmbTopContent.Text == CHART_THD)
                {
                    contextMenuStrip1.Items.Add("Regions", null, new EventHandler(Regions_Click));
                }
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (MainForm.m_ChartSizeFull == false)
                {
                    contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
                }
                return;
            }
            
            if (e.Button == MouseButtons.Right)
            {
                if(m_TopYAxisRangeMenu.MouseDown(sender,e))
                {
                    return;
                }
            }
			if(e.Button != MouseButtons.Left)
			{
				return;
			}

			// Drags are ignored when the chart has no series or its plot area has a negative
			// width.
			if(c1Chart2.ChartGroups[0].ChartData.SeriesList.Count == 0)
			{
				return;
			}
			if(c1Chart2.ChartArea.PlotArea.Size.Width < 0)
			{
				return;
			}

			int x,y;
			if((Control.ModifierKeys & Keys.Shift) == Keys.Shift && m_ZoomWindowActive == true)
			{
				x=0;
				y=0;
				
				// Records the current zoom window's edges in pixels; MouseMove offsets
				// m_ZoomStartX2 by the mouse travel since m_MoveStartX2.
				DataCoordToCoord(c1Chart2, 0,m_ZoomSetting.zoomstart*m_TimeScaleMult,0,ref x,ref y);
				m_ZoomStartX2 = x;
				DataCoordToCoord(c1Chart2, 0,m_ZoomSetting.zoomend*m_TimeScaleMult,0,ref x,ref y);
				m_ZoomEndX2 = x;

				m_MoveStartX2 = (int)e.X;
				m_MoveActive2 = true;
			}
			else
			{
				int locx;
				int edgelocx;

				// The drag start is clamped to the plot area, which runs from one pixel left of
				// PlotArea.Location.X to Width+2 pixels past that point.
				locx = c1Chart2.ChartArea.PlotArea.Location.X-1;
				edgelocx = locx;
				int edgex = edgelocx+c1Chart2.ChartArea.PlotArea.Size.Width+2;
                x = e.X;
                if (x < locx)
                {
                    x = locx;
                }
                if (x > edgex)
                {
                    x = edgex;
                }
                m_ZoomStartX2 = x;
				m_ZoomActive2 = true;
				m_ZoomEndX2 = m_ZoomStartX2;
			}
		}

		/// <summary>
		/// Updates whichever drag MouseDown started, and otherwise lets the annotation helper set
		/// the cursor; the chart is invalidated at the end so the rectangle or moved window is
		/// repainted.
		/// </summary>
		private void c1Chart2_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_c1Chart2Annot.Annot_MouseMove(e))
			{
				return;
			}
			if(m_MoveActive2)
			{
				// The window's left edge moves by the mouse travel and is converted to a data X; a
				// pixel that cannot be converted leaves the window unchanged.
				int xdiff = e.X - m_MoveStartX2;
				int x = m_ZoomStartX2 + xdiff;

                double xx=0, yy=0;
                if (!c1Chart2.ChartGroups[0].CoordToDataCoord(x, 0, ref xx, ref yy))
                {
                    return;
                }

				// winsize is the window width in chart units. The start is clamped so the window
				// stays between the first and last VPtCt times, and the end is set from the start,
				// so the width never changes while moving.
				float winsize = (m_ZoomSetting.zoomend-m_ZoomSetting.zoomstart)*m_TimeScaleMult;
				if(xx < m_WD.VPtCt[0]*m_TimeScaleMult)
				{
					xx = m_WD.VPtCt[0]*m_TimeScaleMult;
				}
				if(xx+winsize > m_WD.VPtCt[m_WD.VPtCt.Length-1]*m_TimeScaleMult)
				{
					xx = m_WD.VPtCt[m_WD.VPtCt.Length-1]*m_TimeScaleMult - winsize;
				}
				m_ZoomSetting.zoomstart = (float)xx/m_TimeScaleMult;
				m_ZoomSetting.zoomend = m_ZoomSetting.zoomstart + winsize/m_TimeScaleMult;
				FillSnapshotChart();
			}
			else if(m_ZoomActive2)
			{
				// If the left button is no longer down, the zoom drag is dropped; the button state
				// is not checked again in MouseUp.
				if(e.Button != MouseButtons.Left)
				{
					m_ZoomActive2 = false;
					return;
				}
				
				int locx;
				int edgex;
				locx = c1Chart2.ChartArea.PlotArea.Location.X-1;
				edgex = locx + c1Chart2.ChartArea.PlotArea.Size.Width+2;
				if(e.X < locx)
				{
					m_ZoomEndX2 = locx;
				}
				else if(e.X > edgex)
				{
					m_ZoomEndX2 = edgex;
				}
				else
				{
					m_ZoomEndX2 = e.X;
				}
			}
            else
            {
                Cursor curx = this.Cursor;
                if (m_c1Chart2Annot.AnnotCursor(e, ref curx))
                {
                    this.Cursor = curx;
                }
            }
			c1Chart2.Invalidate();
		}

		/// <summary>
		/// Completes the drag: the mouse X and the drag start are converted to data X values and
		/// ordered, then the range is applied to the zoom window (Ctrl held or a move) or to the
		/// top chart's zoom history.
		/// </summary>
		private void c1Chart2_MouseUp(object sender, MouseEventArgs e)
		{
            if (m_c1Chart2Annot.Annot_MouseUp(e))
            {
                return;
            }
            
            if(m_ZoomActive2 == false && m_MoveActive2 == false)
			{
				return;
			}
			if(c1Chart2.ChartGroups[0].ChartData.SeriesList.Count == 0)
			{
				return;
			}
			if(m_WD.VPtCt == null)
			{
				return;
			}


			int locx;
			int edgex;

			locx = c1Chart2.ChartArea.PlotArea.Location.X-1;
			edgex = locx + c1Chart2.ChartArea.PlotArea.Size.Width+1;

			float x2;
			float y;
            double xx = 0, yy = 0;
            int x = e.X;

			if(x < locx)
			{
				x = locx;
			}
			if(x > edgex)
			{
				x = edgex;
			}
			if(!c1Chart2.ChartGroups[0].CoordToDataCoord((int)x,0,ref xx,ref yy))
			{
				return;
			}   
			x2 = (float)xx;
			if(!c1Chart2.ChartGroups[0].CoordToDataCoord(m_ZoomStartX2,0,ref xx,ref yy))
			{
				return;
			}
			y = (float)xx;
			// The smallest allowed span is 40 ms, or 1 ms for check data and 5 ms with Ctrl,
			// scaled by m_TimeScaleMult to chart units. A shorter drag cancels the rectangle
			// without zooming; a move skips this check.
			float mintime = 40.0F;
			if(cmbTopContent.Text == CHART_CHECK_DATA)
			{
				mintime = 1.0F;		// minimum window = 1ms for check data screen
			}
			else if((Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				mintime = 5.0F;	// minimum window = 5ms
			}
			// For example, with m_TimeScaleMult 1, a drag from 100 to 130 gives a span of 30,
			// which is below 40, so nothing happens.
			if(m_ZoomActive2 == true && Math.Abs((y)-(x2)) < mintime*m_TimeScaleMult)
			{
				c1Chart2.Invalidate();
				m_ZoomActive2 = false;
				return;
			}
			m_ZoomActive2 = false;

			// y always ends up holding the smaller X, whichever way the drag went.
			if(y >= x2)
			{
				float t = y;
				y = x2;
				x2 = t;
			}
			if(y < c1Chart2.ChartArea.AxisX.Min)
			{
				y = (float)c1Chart2.ChartArea.AxisX.Min;
			}
			// A right end past the axis maximum is set to one tenth of m_TimeScaleMult beyond it,
			// not exactly to the maximum.
			if(x2 > c1Chart2.ChartArea.AxisX.Max)
			{
				x2 = (float)c1Chart2.ChartArea.AxisX.Max+m_TimeScaleMult/10.0F;
			}
			if((Control.ModifierKeys & Keys.Control) == Keys.Control) 
			{
                m_ZoomSetting.zoomstart = y/m_TimeScaleMult;
                m_ZoomSetting.zoomend = x2/m_TimeScaleMult;

				m_ZoomWindowActive = true;

				// The history index is advanced before ZoomSet, so the new range goes after the
				// current entry and any entries after it are dropped.
				m_ZoomSetting.zoomidx += 1;
                ZoomSet(m_ZoomSetting.zoomidx,m_ZoomSetting.zoomstart,m_ZoomSetting.zoomend);
			}
			else if(m_MoveActive2)
			{
				m_MoveActive2 = false;
				
                m_ZoomSetting.zoomidx += 1;
                ZoomSet(m_ZoomSetting.zoomidx, m_ZoomSetting.zoomstart, m_ZoomSetting.zoomend);
			}
			else
			{
				m_TopZoomSetting.zoomstart = y/m_TimeScaleMult;
				m_TopZoomSetting.zoomend = x2/m_TimeScaleMult;
				// A plain drag stores the range as the next entry in the top chart's zoom history
				// through TopZoomSet.
				m_TopZoomSetting.zoomidx++;
                TopZoomSet(m_TopZoomSetting.zoomidx,m_TopZoomSetting.zoomstart,m_TopZoomSetting.zoomend);
			}

			FillSnapshotChart();
		}

		/// <summary>
		/// Draws the zoom window m_ZoomSetting as a 2-pixel dark gray rectangle the height of the
		/// plot area, with its edges clamped to c1Chart2's plot area.
		/// </summary>
		private void DrawChart2Rectangle(C1Chart chart,Graphics g)
        {
            int locx = 0, locy = 0;
            int locx2 = 0, locy2 = 0;
		
			DataCoordToCoord(chart,0,m_ZoomSetting.zoomstart*m_TimeScaleMult,0,ref locx,ref locy);
			DataCoordToCoord(chart,0,m_ZoomSetting.zoomend*m_TimeScaleMult,0,ref locx2,ref locy2);

			int locedgex;
			int edgex;

			locedgex = c1Chart2.ChartArea.PlotArea.Location.X-1;
			edgex = locedgex + c1Chart2.ChartArea.PlotArea.Size.Width+2;

            if (locx < locedgex)
            {
                locx = locedgex;
            }
            if (locx2 > edgex)
            {
                locx2 = edgex;
            }

            Pen windowpen = new Pen(Color.DarkGray);
            windowpen.Width = 2;
            Rectangle rect = new Rectangle(locx, chart.ChartArea.PlotArea.Location.Y,
                                            locx2 - locx, chart.ChartArea.PlotArea.Size.Height);
            g.DrawRectangle(windowpen, rect);
		}

        /// <summary>
        /// Fills the enabled color regions for the current top-chart content. RMS is skipped when
        /// m_VCt is 0 and both frequency charts are skipped when m_FCt is 0; the frequency charts
        /// pass index 1 to DrawRegion when m_VCt is above 0, and every other case passes 0.
        /// </summary>
        private void PaintPlotAreaRegions(C1.Win.C1Chart.C1Chart ch,Graphics g)
        {
            int idx = 0;
            bool drawthis = true;

            List<UViewConfigDef.ColorRegion> lr = new List<UViewConfigDef.ColorRegion>();
			RegionsFile.ChartID cid = RegionsFile.ChartID.NONE;
            if (cmbTopContent.Text == CHART_RMS)
			{
                lr = m_RMSRegionList;

                cid = RegionsFile.ChartID.WC_RMS;
				if(m_VCt == 0)
				{
					drawthis = false;
				}
			}
			else if(cmbTopContent.Text == CHART_VFREQ_RMS)
			{
                lr = m_VFreqRegionList;
				cid = RegionsFile.ChartID.WC_ACFreq;
				if(m_FCt == 0)
				{
					drawthis = false;
				}
				else if(m_VCt > 0)
				{
					idx = 1;
				}
			}
			else if (cmbTopContent.Text == CHART_VFREQDEV_RMS)
			{
                lr = m_VFreqDevRegionList;
				cid = RegionsFile.ChartID.WC_ACFreqDev;
				if(m_FCt == 0)
				{
					drawthis = false;
				}
				else if(m_VCt > 0)
				{
					idx = 1;
				}
			}
			else if(cmbTopContent.Text == CHART_RMS_DEVIATION)
			{
                lr = m_RMSDevRegionList;
				cid = RegionsFile.ChartID.WC_RMSDev;
			}
			else if(cmbTopContent.Text == CHART_THD)
			{
                lr = m_THDRegionList;
				cid = RegionsFile.ChartID.WC_THD;
			}

			if(cid != RegionsFile.ChartID.NONE && drawthis)
			{
                // Disabled regions are kept in the list but are not drawn.
                for (int i = 0; i < lr.Count; i++)
                {
                    if (lr[i].enable == false)
                    {
                        continue;
                    }
                    WaveformsNewChart.DrawRegion(ch, idx, g,
                                                    lr[i].ymin, lr[i].ymax,
                                                    Color.FromArgb(lr[i].color));
                }
			}

        }

		private void c1Chart2_PaintPlotArea(object sender, PaintEventArgs e)
		{
            // Regions are drawn first so the zoom rectangle appears on top of them.
            PaintPlotAreaRegions(c1Chart2,e.Graphics);
            if(m_ZoomActive2)
			{
				Pen windowpen = new Pen(Color.DarkGray);
				windowpen.Width = 2;
				int lowerx;
				// The rectangle starts at the smaller of the two X positions and uses the absolute
				// difference as its width, so a drag to the left draws correctly.
				if(m_ZoomStartX2 < m_ZoomEndX2)
				{
					lowerx = m_ZoomStartX2;
				}
				else
				{
					lowerx = m_ZoomEndX2;
				}
				Rectangle rect = new Rectangle(lowerx,c1Chart2.ChartArea.PlotArea.Location.Y,
												Math.Abs(m_ZoomStartX2-m_ZoomEndX2),c1Chart2.ChartArea.PlotArea.Size.Height);
				e.Graphics.DrawRectangle(windowpen,rect);
			}
			else
			{
				// When no drag is in progress, the saved zoom window is drawn only if it is active
				// and c1Chart1 has series to show.
				bool topgraphempty = (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0);
				if(m_ZoomWindowActive == true && topgraphempty == false)
				{
					DrawChart2Rectangle(c1Chart2,e.Graphics);
				}
            }
		}

        private void c1Chart2_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart2Annot.Annot_PaintPlotArea(c1Chart2, e.Graphics);
        }

		private void cmbTopContent_SelectedValueChanged(object sender, EventArgs e)
		{   
			// The L1 to L3 checkboxes are enabled only for the power and frequency chart contents
			// listed here.
			if(cmbTopContent.Text == CHART_KVA ||
				cmbTopContent.Text == CHART_KW || cmbTopContent.Text == CHART_KVAR ||
				cmbTopContent.Text == CHART_PF || cmbTopContent.Text == CHART_VFREQ_RMS ||
				cmbTopContent.Text == CHART_VFREQDEV_RMS)
			{
				chkTopL1.Enabled = true;
				chkTopL2.Enabled = true;
				chkTopL3.Enabled = true;
			}
			else
			{
				chkTopL1.Enabled = false;
				chkTopL2.Enabled = false;
				chkTopL3.Enabled = false;
			}
            // Stale annotation tooltips are cleared on both charts because the refill changes
            // their series.
            m_c1Chart1Annot.ClearLastToolTip();
            m_c1Chart2Annot.ClearLastToolTip();
			FillSnapshotChart();
		}

		private void chkTopL1_CheckedChanged(object sender, EventArgs e)
		{
			FillSnapshotChart();
		}

		private void chkTopL2_CheckedChanged(object sender, EventArgs e)
		{
			FillSnapshotChart();
		}

		private void chkTopL3_CheckedChanged(object sender, EventArgs e)
		{
			FillSnapshotChart();
		}

        /// <summary>
        /// Builds the tooltip for one point as the timestamp, the series label and the Y value. The
        /// X value divided by m_TimeScaleMult is the number of milliseconds after m_dt; for
        /// example, with a multiplier of 1, X 250 gives m_dt plus 250 ms.
        /// </summary>
        private string GetToolTipString2(int grpidx,int seriesidx,int pointidx)
		{
			ChartDataSeries s;
			string labelpt,labels;
            string fmt = "0.0";
			s = c1Chart2.ChartGroups.ChartGroupsCollection[grpidx].ChartData.SeriesList[seriesidx];
			double ndt = (double)Convert.ToDouble(s.X[pointidx])/m_TimeScaleMult;
			DateTime dt = m_dt.AddMilliseconds(ndt);
			labelpt = dt.ToString("MMM dd, yy HH:mm:ss.fff") + "\r\n" + s.Label + "\r\n";
			
			// Power-factor series show two decimals, series whose labels end in "Hz" show three,
			// and all others show one.
			if(s.Label.EndsWith(CHART_PF))
			{
				fmt = "0.00";
			}
			else if(s.Label.EndsWith("Hz"))
			{
				fmt = "0.000";
			}
			
			labels = Convert.ToSingle(s.Y[pointidx]).ToString(fmt);
			return labelpt+labels;
		}

        private void c1Chart2_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            // A negative PointIndex means no point is under the mouse, so no tooltip is set.
            if (e.PointIndex >= 0)
            {
                string labels = GetToolTipString2(e.GroupIndex, e.SeriesIndex, e.PointIndex);
                ChartDataSeries s = c1Chart2.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                e.TooltipText = labels;
                m_c1Chart2Annot.SetLastToolTip(e, labels, GetEventID(), s);
            }
        }
	}

}
