/*
 * Handles the waveform window's user events and builds its printed report. The current-inversion
 * checkboxes report changes to MainForm and reload the waveform, the capture button saves a bitmap
 * of the chart panel, and the field-note box stores notes per snapshot. For printing,
 * butPrint_Click runs the setup dialog, then RenderReport finds the named page definition and
 * fills m_PrintCharts and m_PrintChartInfo as parallel lists with one entry per chart.
 * RenderCharts sizes and fills those charts, and their Paint handlers draw annotations and titles
 * when the images are taken. After the preview closes, butPrint_Click disposes and clears
 * m_PrintCharts, so the next report starts from an empty list whose indexes match the rebuilt info
 * list.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using C1.C1Preview;
using C1.Win.C1Chart;
using CalreRen;

namespace SiteAnalyzer
{
	/// <summary>
	/// Waveform display Form.
	/// </summary>
	public partial class WaveformsNewChart : System.Windows.Forms.Form
	{
		public void SetCurrInv(int chan, bool state)
		{
			// Raising m_IgnoreInvCurr makes the CheckedChanged handlers skip calling
			// MainForm.SetInvCurrent, so a state pushed in from outside is not echoed back.
			// ImportWaveform still runs. Channels 0 to 4 map to L1, L2, L3, neutral and ground,
			// and any other value changes nothing.
			m_IgnoreInvCurr = true;
			if (chan == 0) chkL1Inv.Checked = state;
			else if (chan == 1) chkL2Inv.Checked = state;
			else if (chan == 2) chkL3Inv.Checked = state;
			else if (chan == 3) chkNeuInv.Checked = state;
			else if (chan == 4) chkGndInv.Checked = state;
			// The flag is cleared only after the checkbox assignment has returned, so any handler
			// raised by that assignment has already seen it set.
			m_IgnoreInvCurr = false;
		}

		private void chkL1Inv_CheckedChanged(object sender, System.EventArgs e)
		{
			// Channel 0 is L1, and the four handlers below follow the same order as SetCurrInv.
			// The waveform is re-imported whether the change came from the user or from
			// SetCurrInv.
			if (!m_IgnoreInvCurr) MainForm.SetInvCurrent(0, chkL1Inv.Checked);
			ImportWaveform();
		}

		private void chkL2Inv_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!m_IgnoreInvCurr) MainForm.SetInvCurrent(1, chkL2Inv.Checked);
			ImportWaveform();
		}

		private void chkL3Inv_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!m_IgnoreInvCurr) MainForm.SetInvCurrent(2, chkL3Inv.Checked);
			ImportWaveform();
		}

		private void chkNeuInv_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!m_IgnoreInvCurr) MainForm.SetInvCurrent(3, chkNeuInv.Checked);
			ImportWaveform();
		}

		private void chkGndInv_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!m_IgnoreInvCurr) MainForm.SetInvCurrent(4, chkGndInv.Checked);
			ImportWaveform();
		}

		private void butCapture_Click(object sender, PictureButton.PictureButtonEventArgs e)
		{
			Rectangle rect;

			// When the first chart group of c1Chart1 has no series, the capture height drops by
			// c1Chart1's height plus 9 pixels. For example, a 600 px panel with a 200 px chart
			// gives 600 - 200 - 8 - 1 = 391 px, so the bottom strip is left out of the picture.
			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
			{
				int HtNew = panel1.Height - c1Chart1.Height - 8 - 1;
				rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, HtNew);
			}
			else
			{
				rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
			}

			Bitmap bmp = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// Only the width and height of rect are used for the bitmap, and the panel is drawn
			// from its own origin into it.
			Utils.DrawToBitmap(panel1, bmp, new Rectangle(0, 0, rect.Width, rect.Height));
			butCapture.SaveBitmap(bmp, e.SavingType);
		}

		private void butCapture_SaveTypeChanged(object sender, PictureButton.PictureButtonEventArgs e)
		{
			// Stores the chosen picture format through MainForm so it is kept beyond this window.
			MainForm.Get().SetPicSaveType(butCapture.SavingType);
		}

		private void chkDisplayFN_CheckedChanged(object sender, System.EventArgs e)
		{
			MainForm.SetWaveformCustomFNCheck(chkDisplayFN.Checked);
			DrawForm();
		}

		private void txtFieldNote_KeyPress(object sender, KeyPressEventArgs e)
		{
			// don't permit double quote chars in the field note
			if (e.KeyChar == '"') e.Handled = true;
		}

		private void txtFieldNote_Leave(object sender, EventArgs e)
		{
			// With no snapshot selected the note is not stored. Otherwise Convert.ToInt32 and
			// Convert.ToDateTime throw if the combo or the date label hold text that cannot be
			// parsed.
			if (cmbSnapshotID.Text == "")
				return;
			int snapshotid = Convert.ToInt32(cmbSnapshotID.Text);
			DateTime snapshotDateTime = Convert.ToDateTime(labDateTime.Text);
			// The note is keyed by snapshot id and the date shown on the label, and then the
			// on-screen label and drawing are refreshed to match.
			MainForm.Get().FieldNotesForm.SetFieldNote(snapshotid, snapshotDateTime, txtFieldNote.Text);
			labFieldNote.Text = "Field Note: " + txtFieldNote.Text;
			DrawForm();
		}

		private void txtFieldNote_TextChanged(object sender, System.EventArgs e)
		{
			// don't permit double quote chars in the field note
			txtFieldNote.Text = txtFieldNote.Text.Replace('"', '\'');
		}

		private void WaveformsNewChart_Activated(object sender, System.EventArgs e)
		{
			// Reloads the note for m_SnapshotID each time the window gains focus, so edits made in
			// the field notes window show up here.
			string fn = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
			labFieldNote.Text = "Field Note: " + fn;
			txtFieldNote.Text = fn;
			MainForm.m_WaveformLast = 2;
		}

		private void AnnotEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// A negative m_AnnotEditChartIdx means no chart annotation is being edited, so the
			// event is dropped. Otherwise it goes to that chart's Annotations object.
			if (m_AnnotEditChartIdx < 0)
				return;
			m_ChartInfo[m_AnnotEditChartIdx].annot.AnnotEdit_KeyDown(sender, e);
		}

		private void AnnotEdit_Leave(object sender, System.EventArgs e)
		{
			if (m_AnnotEditChartIdx < 0)
				return;
			m_ChartInfo[m_AnnotEditChartIdx].annot.AnnotEdit_Leave(sender, e);
		}

		private void AnnotEdit_TextChanged(object sender, System.EventArgs e)
		{
			if (m_AnnotEditChartIdx < 0)
				return;
			m_ChartInfo[m_AnnotEditChartIdx].annot.Annot_TextChanged(sender, e);
		}

		private void PrintChart_Paint(object sender, PaintEventArgs e)
		{
			// The sender is one of the off-screen print charts, and its index in m_PrintCharts
			// selects the matching entry in the parallel m_PrintChartInfo list.
			int chartIdx = GetChartIdx(m_PrintCharts, (C1.Win.C1Chart.C1Chart)sender);
			// Paint region annotations
			m_PrintChartInfo[chartIdx].annot.Annot_PaintPlotArea(m_PrintCharts[chartIdx], e.Graphics);
			// The title is painted after the region annotations, so it sits on top of them.
			PaintChartTitle(m_PrintCharts[chartIdx], e.Graphics, chartIdx, m_PrintChartInfo);
		}

		private void PrintChart_PaintPlotArea(object sender, PaintEventArgs e)
		{
			int chartIdx = GetChartIdxFromPlotArea(m_PrintCharts, (C1.Win.C1Chart.PlotArea)sender);
			PaintPlotAreaRegions(m_PrintCharts[chartIdx], e.Graphics, chartIdx, m_PrintChartInfo);
		}

		public DateTime GetEventTime()
		{
			// Parses the date label text and throws if it is not a date.
			return Convert.ToDateTime(labDateTime.Text);
		}

		public int RenderReport(C1PrintDocument pd, PrintSetupReg psr, SwellSnapshot.WaveformData wdata, string pagedef, int snapshotid)
		{
			string title = "";
			int ix;
			// The page definition is matched by exact name. If none matches, the title stays empty
			// and no charts or chart info are created.
			for (ix = 0; ix < m_PageDefs.Count; ix++)
			{
				if (m_PageDefs[ix].name == pagedef)
				{
					title = m_PageDefs[ix].title;
					// get chart info
					for (int i = 0; i < m_PageDefs[ix].charts.Count; i++)
					{
						// Each print chart gets the paint handlers, so annotations, regions and
						// titles are drawn when GetImage renders it later.
						C1.Win.C1Chart.C1Chart chart = new C1.Win.C1Chart.C1Chart();
						chart.Paint += new PaintEventHandler(PrintChart_Paint);
						chart.PaintPlotArea += new PaintEventHandler(PrintChart_PaintPlotArea);
						m_PrintCharts.Add(chart);
					}
					// Entry i of this list is paired with m_PrintCharts[i], which only lines up
					// because m_PrintCharts is empty when this method starts.
					m_PrintChartInfo = new List<ChartInfo>();
					int numCharts = m_PageDefs[ix].charts.Count;
					for (int i = 0; i < numCharts; i++)
					{
						ChartInfo info = new ChartInfo();
						info.chartdef = m_PageDefs[ix].charts[i];
						info.annot = new Annotations(m_PrintCharts[i], false, null, null);
						info.annot.SetPageDef(pagedef, i);
						// Annotations, both Y-axis ranges and the zoom are loaded from the stored
						// settings for this snapshot, page and chart index. They are not copied
						// from the on-screen charts.
						info.annot.Load(AnnotationFile.ChartID.CustomWaveForm, snapshotid, pagedef, i);
						info.annot.SetVertUnit("");
                        m_YAxisSettings.Get(pagedef, i, 0, ref info.yaxisranges[0]);
                        m_YAxisSettings.Get(pagedef, i, 1, ref info.yaxisranges[1]);
                        m_ZoomSettings.Get(snapshotid, pagedef, i, ref info.zoomsetting);
						m_PrintChartInfo.Add(info);
					}
					break;
				}
			}


			// All four margins are half an inch, and the chart height calculation below subtracts
			// the top and bottom ones.
			pd.PageLayout.PageSettings.Landscape = psr.m_Landscape;
			pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");
			pd.StartDoc();

			// ra is the header block. Its height starts at one inch and grows only for a
			// multi-line field note.
			RenderArea ra = new RenderArea();
			float htInches = 1.0f;
			Stream GotFile = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
			// Copying into a new Bitmap lets the resource stream be closed right away.
			Image CompanyLogo = new Bitmap(Image.FromStream(GotFile));
			GotFile.Close();
			RenderImage ri = new RenderImage(CompanyLogo);
			ri.Height = new Unit("0.9in");
			ra.Children.Add(ri);
			Font fg = new Font("Microsoft Sans Serif", 18, FontStyle.Bold);
			RenderText rt3 = new RenderText(title, fg, C1.C1Preview.AlignHorzEnum.Center);
			// The title is centred at the top, in the same band as the logo.
			rt3.Y = new Unit("0");
			ra.Children.Add(rt3);
			Font fs = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
			// The named rtsitelabel box is added even without a site, as blank text, because the
			// client line below positions itself on rtsitelabel.bottom.
			if (MainForm.m_SiteInfo.m_Site == "")
			{
				RenderText rt4 = new RenderText("   ", fs, C1.C1Preview.AlignHorzEnum.Right);
				rt4.Name = "rtsitelabel";
				rt4.Width = new Unit("2in");
				// The label's right edge sits 0.1in left of page centre, and the site value starts
				// 0.1in right of the label on the same row.
				rt4.X = new Unit("(page.width / 2) - self.width - 0.1in");
				rt4.Y = new Unit("prev.bottom");
				ra.Children.Add(rt4);
			}
			else
			{
				RenderText rt4 = new RenderText("Site:", fs, C1.C1Preview.AlignHorzEnum.Right);
				rt4.Name = "rtsitelabel";
				rt4.Width = new Unit("2in");
				rt4.X = new Unit("(page.width / 2) - self.width - 0.1in");
				rt4.Y = new Unit("prev.bottom");
				ra.Children.Add(rt4);
				RenderText rt5 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), fs, C1.C1Preview.AlignHorzEnum.Left);
				rt5.Width = new Unit("2.5in");
				rt5.X = new Unit("prev.right + 0.1in");
				rt5.Y = new Unit("prev.top");
				ra.Children.Add(rt5);
			}
			Font fsc = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
			// With both company names present, the client name is right-aligned left of centre and
			// the site company is left-aligned right of it. Otherwise a single centred line shows
			// whichever one is set, or blanks if neither is.
			if (MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "")
			{
				RenderText rt6 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), fsc, C1.C1Preview.AlignHorzEnum.Right);
				rt6.Name = "rtclient";
				rt6.Width = new Unit("3in");
				rt6.X = new Unit("(page.width / 2) - self.width - 0.1in");
				rt6.Y = new Unit("rtsitelabel.bottom");
				ra.Children.Add(rt6);
				RenderText rt7 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), fsc, C1.C1Preview.AlignHorzEnum.Left);
				rt7.Width = new Unit("3in");
				rt7.X = new Unit("prev.right + 0.1in");
				rt7.Y = new Unit("prev.top");
				ra.Children.Add(rt7);
			}
			else
			{
				string s = "   ";
				if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
				{
					s = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
				}
				else if (MainForm.m_SiteInfo.m_SiteCompanyName != "")
				{
					s = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
				}
				RenderText rt6 = new RenderText(s, fsc, C1.C1Preview.AlignHorzEnum.Center);
				rt6.Name = "rtclient";
				rt6.Width = new Unit("3in");
				rt6.X = new Unit("(page.width - self.width) / 2 - 0.1in");
				rt6.Y = new Unit("rtsitelabel.bottom");
				ra.Children.Add(rt6);
			}
			// Placed at prev.top, the volts angle shares the row of the company line and sits
			// against the right page edge, with one decimal place.
			if (psr.m_ShowVoltAngle)
			{
                string s = SwellSnapshot.ComputeVoltsAngle(wdata).ToString("0.0");
				RenderText rt8 = new RenderText("Volts Angle: " + s, fsc, C1.C1Preview.AlignHorzEnum.Right);
				rt8.Width = new Unit("3.0in");
				rt8.X = new Unit("page.width - self.width");
				rt8.Y = new Unit("prev.top");
				ra.Children.Add(rt8);
			}
			DateTime dt = wdata.dt;
			// The event line holds the snapshot id and the snapshot's own timestamp, including
			// weekday and seconds.
			string snapshotDatetime = dt.ToString("dddd, MMM dd, yyyy HH:mm:ss\t");
			RenderText rt2 = new RenderText("Event " + snapshotid.ToString() + " - " + snapshotDatetime, fsc, C1.C1Preview.AlignHorzEnum.Center);
			rt2.Y = new Unit("prev.bottom");
			ra.Children.Add(rt2);
			// The phase sequence goes on the right of the event line, because prev is the event
			// text at this point.
			if (psr.m_ShowPhaseSeq)
			{
                string s = SwellSnapshot.ComputePhaseSeq(wdata);
				RenderText rt8 = new RenderText("Phase Seq: " + s, fsc, C1.C1Preview.AlignHorzEnum.Right);
				rt8.Width = new Unit("3.0in");
				rt8.X = new Unit("page.width - self.width");
				rt8.Y = new Unit("prev.top");
				ra.Children.Add(rt8);
			}
			if (psr.m_ShowFieldNote)
			{
				string fn = MainForm.Get().FieldNotesForm.GetFieldNote(snapshotid);
				int numLines = Utils.CountLines(fn);
				RenderText rt9 = new RenderText(fn, fsc, C1.C1Preview.AlignHorzEnum.Center);
				rt9.Y = new Unit("prev.bottom");
				// A multi-line note is rebuilt left-aligned at 0.9in, and the header grows by
				// 0.16in per line. Three lines make it 1.0 + 3 × 0.16 = 1.48in. A single-line note
				// stays centred below the event line.
				if (numLines > 1)
				{
					rt9 = new RenderText(fn, fsc, C1.C1Preview.AlignHorzEnum.Left);
					rt9.Y = new Unit("0.9in");
					htInches += numLines * 0.16f;
				}
				ra.Children.Add(rt9);
			}
			// The print date, in short date format, sits at the top right of the header.
			RenderText rt1 = new RenderText(DateTime.Now.ToString("d"), fsc, C1.C1Preview.AlignHorzEnum.Right);
			rt1.Width = new Unit("3.0in");
			rt1.X = new Unit("page.width - self.width");
			rt1.Y = new Unit("0");
			ra.Children.Add(rt1);
			
			ra.Height = new Unit(htInches.ToString() + "in");

			RenderArea ra2 = new RenderArea();
			float htInchesFooter = 0.25f;
			if (psr.m_EnableComment)
			{
				htInchesFooter += 0.5f;
			}
			if (psr.m_EnableComment)
			{
                fs = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                RenderText rt20fs = new RenderText("Comments:", fs, C1.C1Preview.AlignHorzEnum.Left);
                rt20fs.Y = new Unit("prev.bottom");
                ra2.Children.Add(rt20fs);
                fs = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
                RenderText rt20RenderArea = new RenderText(psr.m_RepComment, fs);
                rt20RenderArea.Width = new Unit("page.width");
                rt20RenderArea.Height = new Unit("0.4in");
                rt20RenderArea.Style.Padding.Left = new Unit(1, UnitTypeEnum.Point);
                rt20RenderArea.Style.Padding.Right = new Unit(1, UnitTypeEnum.Point);
                rt20RenderArea.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Document), Color.Black);
                rt20RenderArea.Y = new Unit("prev.bottom");
                ra2.Children.Add(rt20RenderArea);
			}
			RenderText rt22 = new RenderText("Copyright © 1996 Contoso Metering Ltd.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), C1.C1Preview.AlignHorzEnum.Left);
			rt22.Y = new Unit("prev.bottom");
			ra2.Children.Add(rt22);
			ra2.Height = new Unit(htInchesFooter.ToString() + "in");

			// determine space available for charts
			float DPIHeight = 96f;
			// Available chart height is computed in 96-dpi pixels. It is the page height minus
			// both margins, the header, the footer and two 100-twip gaps (about 6.67 px each). An
			// 11in page with a 1in header and no comments gives 1056 - 96 - 96 - 24 - 13.33 =
			// 826.67 px.
			double HtAvail = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			HtAvail -= pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			HtAvail -= pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			HtAvail -= ra.Height.ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			HtAvail -= ra2.Height.ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			HtAvail -= new Unit(100, UnitTypeEnum.Twip).ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			HtAvail -= new Unit(100, UnitTypeEnum.Twip).ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			int ChartsNum = m_PrintCharts.Count;
			double UnitHtInBetwPixels = new Unit(100, UnitTypeEnum.Twip).ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			// Each chart gets an equal share after the gaps between charts are removed. With three
			// charts and 826.67 px, (826.67 - 2 × 6.67) / 3 ≈ 271.1 px each.
			double UnitChtHt = (HtAvail - (ChartsNum - 1) * UnitHtInBetwPixels) / (double)ChartsNum;
			double UnitChtWd = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			UnitChtWd -= pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);
			UnitChtWd -= pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Pixel, DPIHeight);

			// render charts
			RenderCharts(m_PrintCharts, UnitChtWd, UnitChtHt, wdata, m_PrintChartInfo);
			RenderArea ra4 = new RenderArea();
			ra4.Name = "Charts";
			// Chart images are stacked with a 100-twip spacer between them but not after the last
			// one, matching the gaps counted in the height calculation.
			for (int i = 0; i < ChartsNum; i++)
			{
				RenderImage ri4 = new RenderImage();
				ri4.Width = new Unit("page.Width");
				ri4.Image = m_PrintCharts[i].GetImage();
                ri4.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Document), Color.Black);
				ra4.Children.Add(ri4);
				if (i < ChartsNum - 1)
				{
					RenderText rt23 = new RenderText("");
					rt23.Height = new Unit(100, UnitTypeEnum.Twip);
					ra4.Children.Add(rt23);
				}
			}
			// Block order is header, charts, one 100-twip spacer, then footer.
			pd.RenderBlock(ra);
			pd.RenderBlock(ra4);
			RenderText rt = new RenderText("");
			rt.Height = new Unit(100, UnitTypeEnum.Twip);
			pd.RenderBlock(rt);
			pd.RenderBlock(ra2);
			pd.EndDoc();

			// The return value is always 0.
			return 0;
		}

		public void RenderCharts(List<C1.Win.C1Chart.C1Chart> charts, double wd, double ht, SwellSnapshot.WaveformData wdata, List<ChartInfo> chinfo)
		{
			System.Drawing.Font font = new System.Drawing.Font("Verdana", 8, FontStyle.Regular);
			int num = charts.Count;
			// set up charts (size, colors) common to all charts
			for (int i = 0; i < num; i++)
			{
				// The first pass applies shared size, legend and axis styling before any data is
				// added.
				charts[i].Size = new Size((int)wd, (int)ht);
				charts[i].Margin = new System.Windows.Forms.Padding(2);
				charts[i].ChartArea.Margins.SetMargins(0, 0, 0, 0);
				charts[i].ChartArea.Location = new Point(5, 5);
				charts[i].Legend.Visible = true;
				charts[i].Legend.Compass = C1.Win.C1Chart.CompassEnum.North;
				charts[i].Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Auto;
				charts[i].BackColor = Color.White;
				charts[i].ChartArea.AxisY.GridMajor.Visible = true;
				charts[i].ChartArea.AxisY.GridMajor.Thickness = 1;
				charts[i].ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
				charts[i].ChartArea.AxisX.Text = "Time (ms)";
				charts[i].ChartArea.AxisX.AnnoFormat = FormatEnum.Float;
				charts[i].ChartArea.AxisX.AutoMajor = true;
				charts[i].ChartArea.AxisX.AutoMinor = false;
				charts[i].ChartArea.AxisX.UnitMinor = 0;
				charts[i].ChartArea.AxisX.Font = font;
				charts[i].ChartArea.AxisX.ForeColor = Color.Black;
				charts[i].ChartArea.AxisY.Font = font;
				charts[i].ChartArea.AxisY.ForeColor = Color.Black;
				charts[i].ChartArea.AxisY2.Font = font;
				charts[i].ChartArea.AxisY2.ForeColor = Color.Black;
			}
			for (int i = 0; i < num; i++)
			{
				// FillChart adds the series from the waveform data, using each chart's definition,
				// ranges and zoom.
				FillChart(chinfo[i], charts[i], wdata);
			}

			for (int i = 0; i < num; i++)
			{
				int numchrtgrps = charts[i].ChartGroups.Count;
				for (int group = 0; group < numchrtgrps; group++)
				{
					int cvcnt = charts[i].ChartGroups[group].ChartData.SeriesList.Count;
					for (int j = 0; j < cvcnt; j++)
					{
						// Line thickness is reset only after filling, because the series do not
						// exist before FillChart runs.
						charts[i].ChartGroups[group].ChartData.SeriesList[j].LineStyle.Thickness = 1;
					}
				}
			}

			for (int i = 0; i < num; i++)
			{
				// Labels, redraw and major-unit choices come after the data, since they depend on
				// the plotted values and axis ranges.
				chinfo[i].annot.RefreshLabels(charts[i]);
				Utils.MyRedraw(charts[i]);
				Utils.CalcYMajorUnit(charts[i], charts[i].ChartArea.AxisY);
				Utils.CalcYMajorUnit(charts[i], charts[i].ChartArea.AxisY2);
				Utils.CalcXMajorUnit(charts[i], charts[i].ChartArea.AxisX);
			}

			for (int i = 0; i < num; i++)
			{
				// The plot area is sized last, once the legend's size is known. An 800 × 271 chart
				// with a 20 px legend gets a 790 × 243 area, and the legend is centred
				// horizontally just below it.
				charts[i].ChartArea.Size = new Size(charts[i].Size.Width - 10, charts[i].Size.Height - charts[i].Legend.Size.Height - 8);
				charts[i].Legend.Location = new Point((charts[i].ChartArea.Size.Width - charts[i].Legend.Size.Width) / 2, charts[i].ChartArea.Location.Y + charts[i].ChartArea.Size.Height);
			}
		}

		private void butPrint_Click(object sender, System.EventArgs e)
		{
			// Printing does nothing until voltage data has been loaded.
			if (m_WD.VoltVals == null)
				return;
			PrintSetupDialog dlg = new PrintSetupDialog();
			dlg.m_PrintSetupReg = m_PrintSetupReg;
            dlg.m_VoltAngle = SwellSnapshot.ComputeVoltsAngle(m_WD).ToString("0.0");
            dlg.m_PhaseSeq = SwellSnapshot.ComputePhaseSeq(m_WD);
			dlg.m_SiteInfo = MainForm.m_SiteInfo;
			// The setup dialog starts with the current volts angle, phase sequence and site info,
			// and the field-note option follows the on-screen checkbox.
			dlg.m_PrintSetupReg.m_ShowFieldNote = chkDisplayFN.Checked;
			dlg.m_EnableSelect = true;
            dlg.SetCommentTable(SelectComment.COMMENT_TABLE_ID.SwellSnapshot);
			dlg.ShowDialog();
			if (dlg.m_Canceled)
				return;
			m_VoltsAngle = dlg.m_VoltAngle;
			m_PhaseSeq = dlg.m_PhaseSeq;
			// Site details edited in the dialog are saved before the report is built.
			MainForm.m_SiteInfo.WriteSiteInfo();
			dlg.Dispose();
			PrintPreview pp = new PrintPreview();
			pp.m_fpath = "Swell_Snapshot_" + cmbSnapshotID.Text + ".pdf";
			C1PrintDocument pd = pp.GetPrintDocument();
			// The report uses the selected page definition and snapshot, and the preview offers a
			// PDF named after the snapshot id.
			RenderReport(pd, m_PrintSetupReg, m_WD, cmbPageDefs.Text, Convert.ToInt32(cmbSnapshotID.Text));
			pp.ShowDialog();
			// Print settings are saved only after the preview closes.
			m_PrintSetupReg.WriteRegVals();
			pd.Dispose();
			pp.Dispose();
			// Disposing and clearing the print charts returns m_PrintCharts to empty, which
			// RenderReport needs so its chart indexes line up with m_PrintChartInfo.
			for (int i = 0; i < m_PrintCharts.Count; i++)
			{
				m_PrintCharts[i].Dispose();
			}
			m_PrintCharts.Clear();
			System.GC.Collect();
		}
	}
}
