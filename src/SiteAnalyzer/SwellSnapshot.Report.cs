/*
 * Builds the printable waveform-capture report into a C1PrintDocument supplied by the caller. It
 * draws on the form's current site details, the snapshot selection, the measurement text boxes on
 * screen and the print settings. RenderReport creates two off-screen print charts wired to the
 * form's paint handlers and sets orientation and margins. It then assembles a header area, a
 * measurement and comment area, and a chart area whose image height is whatever page height the
 * other two leave. RenderChart has to fill the print charts after those heights are known and
 * before their images are taken, and the blocks are emitted in a fixed order between StartDoc and
 * EndDoc.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Win.C1Chart;
using System.Reflection;
using C1.Win.C1FlexGrid;
using System.IO;
using C1.C1Preview;
using Font = System.Drawing.Font;
using AlignHorzEnum = C1.C1Preview.AlignHorzEnum;
using Unit = C1.C1Preview.Unit;
using UnitTypeEnum = C1.C1Preview.UnitTypeEnum;
using LineDef = C1.C1Preview.LineDef;

namespace SiteAnalyzer
{
	public partial class SwellSnapshot : System.Windows.Forms.Form
	{
		/// <summary>
		/// Lays out one complete report on pd between StartDoc and EndDoc. blandscape sets the
		/// orientation, which also changes the page width and height read back later to size the
		/// charts. Each call replaces m_PrintChart1 and m_PrintChart2 with new chart instances. It
		/// returns 0 when it reaches the end, and exceptions from resource loading or rendering
		/// pass to the caller.
		/// </summary>
		public int RenderReport(C1.C1Preview.C1PrintDocument pd, bool blandscape)
		{
			// The print charts are separate from the on-screen c1Chart1, so they can be sized to
			// the page. Their paint handlers are attached before RenderChart draws into them, so
			// any drawing those handlers do shows up in the captured images.
			m_PrintChart1 = new C1Chart();
			m_PrintChart1.PaintPlotArea += new PaintEventHandler(this.PrintChart1_PaintPlotArea);
			m_PrintChart1.Paint += new PaintEventHandler(this.PrintChart1_Paint);

			m_PrintChart2 = new C1Chart();
			m_PrintChart2.PaintPlotArea += new PaintEventHandler(this.PrintChart2_PaintPlotArea);
			m_PrintChart2.Paint += new PaintEventHandler(this.PrintChart2_Paint);

			// Orientation and margins must be set before StartDoc and before the chart-size
			// calculation below, which reads these PageSettings values back.
			pd.PageLayout.PageSettings.Landscape = blandscape;
			pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");
			pd.StartDoc();
			
			// the main block
			RenderArea rarea = new C1.C1Preview.RenderArea();
			// Header height in inches. It starts at 1in and grows only for a multi-line field
			// note, and the chart height calculation subtracts it.
			float fHeight = 1.0f;

			// Add logo
			Stream stream = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
			Image bmp = new Bitmap(Image.FromStream(stream));
			// The logo is copied into a Bitmap, so it does not depend on the stream closed
			// below.
			stream.Close();
			RenderImage rim = new RenderImage(bmp);
			// The 0.9in logo height is also the Y used below for a multi-line field note, so that
			// note starts just under the logo.
			rim.Height = new Unit("0.9in");
			rarea.Children.Add(rim);
			
			// An explicit Y of 0 puts the title at the top of the area, level with the logo,
			// instead of below it.
			RenderText rt = new RenderText("Waveform Capture", new System.Drawing.Font("Microsoft Sans Serif", (float)18, System.Drawing.FontStyle.Bold), AlignHorzEnum.Center);
			rt.Y = new Unit("0");
			rarea.Children.Add(rt);

			Font fdetail = new System.Drawing.Font("Microsoft Sans Serif", (float)10, System.Drawing.FontStyle.Bold);
			// Both branches name a block rtsitelabel because rtclient is positioned with the
			// expression rtsitelabel.bottom. With no site, a blank label keeps that anchor and the
			// row height. The label's right edge sits 0.1in left of the page centre: for this 2in
			// label, X = page.width/2 - 2.1in.
			if (MainForm.m_SiteInfo.m_Site == "")
			{
				RenderText rtsitelabel = new C1.C1Preview.RenderText("   ", fdetail, AlignHorzEnum.Right);
				rtsitelabel.Name = "rtsitelabel";
				rtsitelabel.Width = new Unit("2in");
				rtsitelabel.X = new Unit("(page.width / 2) - self.width - 0.1in");
				rtsitelabel.Y = new Unit("prev.bottom");
				rarea.Children.Add(rtsitelabel);
			} else
			{
				RenderText rtsitelabel = new C1.C1Preview.RenderText("Site:", fdetail, AlignHorzEnum.Right);
				rtsitelabel.Name = "rtsitelabel";
				rtsitelabel.Width = new Unit("2in");
				rtsitelabel.X = new Unit("(page.width / 2) - self.width - 0.1in");
				rtsitelabel.Y = new Unit("prev.bottom");
				rarea.Children.Add(rtsitelabel);
				// Placed on the label's row through prev.top and starting 0.1in right of the
				// label, so the label and the site name meet around the page centre.
				RenderText rtsitename = new C1.C1Preview.RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), fdetail, AlignHorzEnum.Left);
				rtsitename.Width = new Unit("2.5in");
				rtsitename.X = new Unit("prev.right + 0.1in");
				rtsitename.Y = new Unit("prev.top");
				rarea.Children.Add(rtsitename);
			}


			fdetail = new System.Drawing.Font("Microsoft Sans Serif", (float)10, System.Drawing.FontStyle.Regular);
			// With both company names, the client name is right-aligned left of centre and the
			// site company name left-aligned right of centre, mirroring the site row. With only
			// one name, that name is centred; with neither, a blank centred line still holds the
			// row.
			if (MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "")
			{
				RenderText rtclient = new C1.C1Preview.RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), fdetail, AlignHorzEnum.Right);
				rtclient.Name = "rtclient";
				rtclient.Width = new Unit("3in");
				rtclient.X = new Unit("(page.width / 2) - self.width - 0.1in");
				rtclient.Y = new Unit("rtsitelabel.bottom");
				rarea.Children.Add(rtclient);
				
				RenderText rtcompany = new C1.C1Preview.RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), fdetail, AlignHorzEnum.Left);
				rtcompany.Width = new Unit("3in");
				rtcompany.X = new Unit("prev.right + 0.1in");
				rtcompany.Y = new Unit("prev.top");
				rarea.Children.Add(rtcompany);
			} else
			{
				string strclient = "   ";
				if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
				{
					strclient = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
				} else if (MainForm.m_SiteInfo.m_SiteCompanyName != "")
				{
					strclient = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
				}
				RenderText rtclient = new C1.C1Preview.RenderText(strclient, fdetail, AlignHorzEnum.Center);
				rtclient.Name = "rtclient";
				rtclient.Width = new Unit("3in");
				// Centres the 3in block and shifts it 0.1in left: for a page.width of 7.5in, X =
				// (7.5 - 3) / 2 - 0.1 = 2.15in.
				rtclient.X = new Unit("(page.width - self.width) / 2 - 0.1in");
				rtclient.Y = new Unit("rtsitelabel.bottom");
				rarea.Children.Add(rtclient);
			}

			
			// prev.top puts this text on the row of the block added just before it, the client
			// row, right-aligned against the page's right edge.
			if (m_PrintSetupReg.m_ShowVoltAngle)
			{
				RenderText rtVoltsAngle = new C1.C1Preview.RenderText("Volts Angle: " + m_VoltsAngle, fdetail, AlignHorzEnum.Right);
				rtVoltsAngle.Width = new Unit("3.0in");
				rtVoltsAngle.X = new Unit("page.width - self.width");
				rtVoltsAngle.Y = new Unit("prev.top");
				rarea.Children.Add(rtVoltsAngle);
			}
			// for date time
			DateTime dt = GetEventTime();
			RenderText rtdatetime = new C1.C1Preview.RenderText("Event " + cmbSnapshotID.Text + " - " + dt.ToString("dddd, MMM dd, yyyy HH:mm:ss\t"), fdetail, AlignHorzEnum.Center);
			rtdatetime.Y = new Unit("prev.bottom");
			rarea.Children.Add(rtdatetime);
			// Shares the event line's row through prev.top and is right-aligned at the page's
			// right edge.
			if (m_PrintSetupReg.m_ShowPhaseSeq)
			{
				RenderText rtphaseseq = new C1.C1Preview.RenderText("Phase Seq: " + m_PhaseSeq, fdetail, AlignHorzEnum.Right);
				rtphaseseq.Width = new Unit("3.0in");
				rtphaseseq.X = new Unit("page.width - self.width");
				rtphaseseq.Y = new Unit("prev.top");
				rarea.Children.Add(rtphaseseq);
			}

			// A single-line note is centred under the previous row. A note with more than one line
			// is rebuilt left-aligned at Y = 0.9in, under the logo, and the header grows by 0.16in
			// per line. For example, a 3-line note gives 1 + 3 × 0.16 = 1.48in.
			if (chkDisplayFN.Checked)
			{
				string fnote = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
				int numlines = Utils.CountLines(fnote);
				RenderText rttime = new C1.C1Preview.RenderText(fnote, fdetail, AlignHorzEnum.Center);
				rttime.Y = new Unit("prev.bottom");
				if (numlines > 1)
				{
					rttime = new C1.C1Preview.RenderText(fnote, fdetail, AlignHorzEnum.Left);
					rttime.Y = new Unit("0.9in");
					fHeight += numlines * 0.16f;
				}
				rarea.Children.Add(rttime);
			}

			// for date
			RenderText rtonlydate = new C1.C1Preview.RenderText(DateTime.Now.ToString("d"), fdetail, AlignHorzEnum.Right);
			rtonlydate.Width = new Unit("3.0in");
			rtonlydate.X = new Unit("page.width - self.width");
			rtonlydate.Y = new Unit("0");
			rarea.Children.Add(rtonlydate);

			// The chart sizing below subtracts this estimated height, not the measured size of the
			// text.
			rarea.Height = new Unit(fHeight.ToString() + "in");
			// render page 2 now
			// the main block
			RenderArea rareapage2 = new C1.C1Preview.RenderArea();
			// Footer height in inches. It starts at 0.25, adds 0.5 when comments are enabled, and
			// adds 0.5, 0.75 or 1 for the THD, POWER or SYMM_COMP table; any other display type
			// adds no table. For example, POWER with comments gives 0.25 + 0.5 + 0.75 = 1.5in.
			float fpage2Height = 0.25f;
			if (m_PrintSetupReg.m_EnableComment)
			{
				fpage2Height += 0.50f;
			}
			if (m_DisplayType == InfoTypeEnum.THD)
			{
				fpage2Height += 0.5f;
				RenderText rthd = new C1.C1Preview.RenderText("Harmonic Dist:", new Font("Microsoft Sans Serif", (float) 10, FontStyle.Regular));
				// next.left refers to the table added right after this caption, so the caption
				// starts 0.1in inside the centred table's left edge. The table is then placed
				// under the caption through prev.bottom.
				rthd.X = new Unit("next.left + 0.1in");
				rthd.Y = new Unit("0");
				rareapage2.Children.Add(rthd);

				// One row of three label/value pairs. Bold, right-aligned labels sit in the even
				// columns and values from the on-screen text boxes, each prefixed with a space, in
				// the odd columns.
				RenderTable rttHDloss = new C1.C1Preview.RenderTable(1, 6);
				rttHDloss.Width = new Unit("3.2in");
				rttHDloss.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Pixel), Color.Black);
				rttHDloss.Cells[0, 0].Text = "Odd: ";
				rttHDloss.Cells[0, 0].Style.FontBold = true;
				rttHDloss.Cells[0, 0].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttHDloss.Cells[0, 1].Text = " " + txtOddTHD.Text;
				rttHDloss.Cells[0, 1].Style.FontBold = false;
				rttHDloss.Cells[0, 1].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttHDloss.Cells[0, 2].Text = "Even: ";
				rttHDloss.Cells[0, 2].Style.FontBold = true;
				rttHDloss.Cells[0, 2].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttHDloss.Cells[0, 3].Text = " " + txtEvenTHD.Text;
				rttHDloss.Cells[0, 3].Style.FontBold = false;
				rttHDloss.Cells[0, 3].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttHDloss.Cells[0, 4].Text = "Total: ";
				rttHDloss.Cells[0, 4].Style.FontBold = true;
				rttHDloss.Cells[0, 4].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttHDloss.Cells[0, 5].Text = " " + txtTotalTHD.Text;
				rttHDloss.Cells[0, 5].Style.FontBold = false;
				rttHDloss.Cells[0, 5].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttHDloss.X = new Unit("(page.width - self.width) / 2");
				rttHDloss.Y = new Unit("prev.bottom");
				rareapage2.Children.Add(rttHDloss);

			} else if (m_DisplayType == InfoTypeEnum.POWER)
			{
				fpage2Height += 0.75f;
				RenderText rtpower = new C1.C1Preview.RenderText("Power:", new Font("Microsoft Sans Serif", (float) 10, FontStyle.Regular));
				rtpower.X = new Unit("next.left + 0.1in");
				rtpower.Y = new Unit("0");
				rareapage2.Children.Add(rtpower);
				// Two rows of four label/value pairs in the same pattern: labels in even columns,
				// values in odd columns. Voltage quantities fill the first row and current
				// quantities the second.
				RenderTable rttPowerLoss = new C1.C1Preview.RenderTable(2, 8);
				rttPowerLoss.Width = new Unit("4.0in");
				rttPowerLoss.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Pixel), Color.Black);
				rttPowerLoss.Cells[0, 0].Text = "RMS V:";
				rttPowerLoss.Cells[0, 0].Style.FontBold = true;
				rttPowerLoss.Cells[0, 0].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttPowerLoss.Cells[0, 1].Text = " " + txtRMSV.Text;
				rttPowerLoss.Cells[0, 1].Style.FontBold = false;
				rttPowerLoss.Cells[0, 1].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttPowerLoss.Cells[0, 2].Text = "CF V:";
				rttPowerLoss.Cells[0, 2].Style.FontBold = true;
				rttPowerLoss.Cells[0, 2].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttPowerLoss.Cells[0, 3].Text = " " + txtCFV.Text;
				rttPowerLoss.Cells[0, 3].Style.FontBold = false;
				rttPowerLoss.Cells[0, 3].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttPowerLoss.Cells[0, 4].Text = "KVA:";
				rttPowerLoss.Cells[0, 4].Style.FontBold = true;
				rttPowerLoss.Cells[0, 4].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttPowerLoss.Cells[0, 5].Text = " " + txtKVA.Text;
				rttPowerLoss.Cells[0, 5].Style.FontBold = false;
				rttPowerLoss.Cells[0, 5].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttPowerLoss.Cells[0, 6].Text = "PF:";
				rttPowerLoss.Cells[0, 6].Style.FontBold = true;
				rttPowerLoss.Cells[0, 6].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttPowerLoss.Cells[0, 7].Text = " " + txtPF.Text;
				rttPowerLoss.Cells[0, 7].Style.FontBold = false;
				rttPowerLoss.Cells[0, 7].Style.TextAlignHorz = AlignHorzEnum.Left;
				
				rttPowerLoss.Cells[1, 0].Text = "RMS I:";
				rttPowerLoss.Cells[1, 0].Style.FontBold = true;
				rttPowerLoss.Cells[1, 0].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttPowerLoss.Cells[1, 1].Text = " " + txtRMSI.Text;
				rttPowerLoss.Cells[1, 1].Style.FontBold = false;
				rttPowerLoss.Cells[1, 1].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttPowerLoss.Cells[1, 2].Text = "CF I:";
				rttPowerLoss.Cells[1, 2].Style.FontBold = true;
				rttPowerLoss.Cells[1, 2].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttPowerLoss.Cells[1, 3].Text = " " + txtCFI.Text;
				rttPowerLoss.Cells[1, 3].Style.FontBold = false;
				rttPowerLoss.Cells[1, 3].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttPowerLoss.Cells[1, 4].Text = "KW:";
				rttPowerLoss.Cells[1, 4].Style.FontBold = true;
				rttPowerLoss.Cells[1, 4].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttPowerLoss.Cells[1, 5].Text = " " + txtKW.Text;
				rttPowerLoss.Cells[1, 5].Style.FontBold = false;
				rttPowerLoss.Cells[1, 5].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttPowerLoss.Cells[1, 6].Text = "PVAR:";
				rttPowerLoss.Cells[1, 6].Style.FontBold = true;
				rttPowerLoss.Cells[1, 6].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttPowerLoss.Cells[1, 7].Text = " " + txtKVAR.Text;
				rttPowerLoss.Cells[1, 7].Style.FontBold = false;
				rttPowerLoss.Cells[1, 7].Style.TextAlignHorz = AlignHorzEnum.Left;

				rttPowerLoss.X = new Unit("(page.width - self.width) / 2");
				rttPowerLoss.Y = new Unit("prev.bottom");
				rareapage2.Children.Add(rttPowerLoss);
			} else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
			{
				fpage2Height += 1;
				RenderText rtsymm_comp = new C1.C1Preview.RenderText("Symmetrical Components:", new Font("Microsoft Sans Serif", (float) 10, FontStyle.Regular));
				rtsymm_comp.X = new Unit("next.left + 0.1in");
				rtsymm_comp.Y = new Unit("0");
				rareapage2.Children.Add(rtsymm_comp);
				// Five rows: mag/angle captions, then three rows pairing phases A, B and C with
				// the 1, 2 and 0 components, then the two imbalance values. The columns given by
				// CHARTIDX_TOTAL_KW, CHARTIDX_TOTAL_KVAR and CHARTIDX_TOTAL_PF hold the third
				// label/mag/angle group. Those indices must differ from the literal columns 0 to 9
				// and stay below the column count, or cells overwrite each other or fall outside
				// the table.
				RenderTable rttSymmComp = new C1.C1Preview.RenderTable(5, CHARTIDX_VFREQ_DEV_RMS);
				rttSymmComp.Width = new Unit("6.0in");
				rttSymmComp.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Pixel), Color.Black);

				// Row 0 leaves the label columns empty, so the mag and angle captions sit only
				// over the value columns.
				rttSymmComp.Cells[0, 1].Text = "mag";
				rttSymmComp.Cells[0, 1].Style.FontBold = true;
				rttSymmComp.Cells[0, 1].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[0, 2].Text = "angle";
				rttSymmComp.Cells[0, 2].Style.FontBold = true;
				rttSymmComp.Cells[0, 2].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[0, 4].Text = "mag";
				rttSymmComp.Cells[0, 4].Style.FontBold = true;
				rttSymmComp.Cells[0, 4].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[0, 5].Text = "angle";
				rttSymmComp.Cells[0, 5].Style.FontBold = true;
				rttSymmComp.Cells[0, 5].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[0, 8].Text = "mag";
				rttSymmComp.Cells[0, 8].Style.FontBold = true;
				rttSymmComp.Cells[0, 8].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[0, 9].Text = "angle";
				rttSymmComp.Cells[0, 9].Style.FontBold = true;
				rttSymmComp.Cells[0, 9].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[0, CHARTIDX_TOTAL_KVAR].Text = "mag";
				rttSymmComp.Cells[0, CHARTIDX_TOTAL_KVAR].Style.FontBold = true;
				rttSymmComp.Cells[0, CHARTIDX_TOTAL_KVAR].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[0, CHARTIDX_TOTAL_PF].Text = "angle";
				rttSymmComp.Cells[0, CHARTIDX_TOTAL_PF].Style.FontBold = true;
				rttSymmComp.Cells[0, CHARTIDX_TOTAL_PF].Style.TextAlignHorz = AlignHorzEnum.Left;

				// Each phase row holds three groups, each a label followed by a magnitude cell and
				// an angle cell: phase voltage in columns 0 to 2, phase current in 3 to 5, and the
				// sequence voltage from column 7. Column 6 is left empty as a gap.
				rttSymmComp.Cells[1, 0].Text = "VA:";
				rttSymmComp.Cells[1, 0].Style.FontBold = true;
				rttSymmComp.Cells[1, 0].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[1, 1].Text = " " + txtVAMag.Text;
				rttSymmComp.Cells[1, 1].Style.FontBold = false;
				rttSymmComp.Cells[1, 1].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[1, 2].Text = " " + txtVAAngle.Text;
				rttSymmComp.Cells[1, 2].Style.FontBold = false;
				rttSymmComp.Cells[1, 2].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[1, 3].Text = "IA:";
				rttSymmComp.Cells[1, 3].Style.FontBold = true;
				rttSymmComp.Cells[1, 3].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[1, 4].Text = " " + txtIAMag.Text;
				rttSymmComp.Cells[1, 4].Style.FontBold = false;
				rttSymmComp.Cells[1, 4].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[1, 5].Text = " " + txtIAAngle.Text;
				rttSymmComp.Cells[1, 5].Style.FontBold = false;
				rttSymmComp.Cells[1, 5].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[1, 7].Text = "V1:";
				rttSymmComp.Cells[1, 7].Style.FontBold = true;
				rttSymmComp.Cells[1, 7].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[1, 8].Text = " " + txtV1Mag.Text;
				rttSymmComp.Cells[1, 8].Style.FontBold = false;
				rttSymmComp.Cells[1, 8].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[1, 9].Text = " " + txtV1Angle.Text;
				rttSymmComp.Cells[1, 9].Style.FontBold = false;
				rttSymmComp.Cells[1, 9].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_KW].Text = "I1:";
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_KW].Style.FontBold = true;
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_KW].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_KVAR].Text = " " + txtI1Mag.Text;
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_KVAR].Style.FontBold = false;
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_KVAR].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_PF].Text = " " + txtI1Angle.Text;
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_PF].Style.FontBold = false;
				rttSymmComp.Cells[1, CHARTIDX_TOTAL_PF].Style.TextAlignHorz = AlignHorzEnum.Left;

				rttSymmComp.Cells[2, 0].Text = "VB:";
				rttSymmComp.Cells[2, 0].Style.FontBold = true;
				rttSymmComp.Cells[2, 0].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[2, 1].Text = " " + txtVBMag.Text;
				rttSymmComp.Cells[2, 1].Style.FontBold = false;
				rttSymmComp.Cells[2, 1].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[2, 2].Text = " " + txtVBAngle.Text;
				rttSymmComp.Cells[2, 2].Style.FontBold = false;
				rttSymmComp.Cells[2, 2].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[2, 3].Text = "IB:";
				rttSymmComp.Cells[2, 3].Style.FontBold = true;
				rttSymmComp.Cells[2, 3].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[2, 4].Text = " " + txtIBMag.Text;
				rttSymmComp.Cells[2, 4].Style.FontBold = false;
				rttSymmComp.Cells[2, 4].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[2, 5].Text = " " + txtIBAngle.Text;
				rttSymmComp.Cells[2, 5].Style.FontBold = false;
				rttSymmComp.Cells[2, 5].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[2, 7].Text = "V2:";
				rttSymmComp.Cells[2, 7].Style.FontBold = true;
				rttSymmComp.Cells[2, 7].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[2, 8].Text = " " + txtV2Mag.Text;
				rttSymmComp.Cells[2, 8].Style.FontBold = false;
				rttSymmComp.Cells[2, 8].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[2, 9].Text = " " + txtV2Angle.Text;
				rttSymmComp.Cells[2, 9].Style.FontBold = false;
				rttSymmComp.Cells[2, 9].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_KW].Text = "I2:";
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_KW].Style.FontBold = true;
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_KW].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_KVAR].Text = " " + txtI2Mag.Text;
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_KVAR].Style.FontBold = false;
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_KVAR].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_PF].Text = " " + txtI2Angle.Text;
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_PF].Style.FontBold = false;
				rttSymmComp.Cells[2, CHARTIDX_TOTAL_PF].Style.TextAlignHorz = AlignHorzEnum.Left;

				rttSymmComp.Cells[3, 0].Text = "VC:";
				rttSymmComp.Cells[3, 0].Style.FontBold = true;
				rttSymmComp.Cells[3, 0].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[3, 1].Text = " " + txtVCMag.Text;
				rttSymmComp.Cells[3, 1].Style.FontBold = false;
				rttSymmComp.Cells[3, 1].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[3, 2].Text = " " + txtVCAngle.Text;
				rttSymmComp.Cells[3, 2].Style.FontBold = false;
				rttSymmComp.Cells[3, 2].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[3, 3].Text = "IC:";
				rttSymmComp.Cells[3, 3].Style.FontBold = true;
				rttSymmComp.Cells[3, 3].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[3, 4].Text = " " + txtICMag.Text;
				rttSymmComp.Cells[3, 4].Style.FontBold = false;
				rttSymmComp.Cells[3, 4].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[3, 5].Text = " " + txtICAngle.Text;
				rttSymmComp.Cells[3, 5].Style.FontBold = false;
				rttSymmComp.Cells[3, 5].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[3, 7].Text = "V0:";
				rttSymmComp.Cells[3, 7].Style.FontBold = true;
				rttSymmComp.Cells[3, 7].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[3, 8].Text = " " + txtV0Mag.Text;
				rttSymmComp.Cells[3, 8].Style.FontBold = false;
				rttSymmComp.Cells[3, 8].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[3, 9].Text = " " + txtV0Angle.Text;
				rttSymmComp.Cells[3, 9].Style.FontBold = false;
				rttSymmComp.Cells[3, 9].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_KW].Text = "I0:";
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_KW].Style.FontBold = true;
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_KW].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_KVAR].Text = " " + txtI0Mag.Text;
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_KVAR].Style.FontBold = false;
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_KVAR].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_PF].Text = " " + txtI0Angle.Text;
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_PF].Style.FontBold = false;
				rttSymmComp.Cells[3, CHARTIDX_TOTAL_PF].Style.TextAlignHorz = AlignHorzEnum.Left;

				// Row 4 uses only the middle columns, for voltage and current imbalance; its other
				// cells stay blank.
				rttSymmComp.Cells[4, 4].Text = "V Imb:";
				rttSymmComp.Cells[4, 4].Style.FontBold = true;
				rttSymmComp.Cells[4, 4].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[4, 5].Text = " " + txtVImbalance.Text;
				rttSymmComp.Cells[4, 5].Style.FontBold = false;
				rttSymmComp.Cells[4, 5].Style.TextAlignHorz = AlignHorzEnum.Left;
				rttSymmComp.Cells[4, 7].Text = "I Imb:";
				rttSymmComp.Cells[4, 7].Style.FontBold = true;
				rttSymmComp.Cells[4, 7].Style.TextAlignHorz = AlignHorzEnum.Right;
				rttSymmComp.Cells[4, 8].Text = " " + txtIImbalance.Text;
				rttSymmComp.Cells[4, 8].Style.FontBold = false;
				rttSymmComp.Cells[4, 8].Style.TextAlignHorz = AlignHorzEnum.Left;
				
				rttSymmComp.X = new Unit("(page.width - self.width) / 2");
				rttSymmComp.Y = new Unit("prev.bottom");
				rareapage2.Children.Add(rttSymmComp);
			}

			// The comment caption and the 0.4in box below it are what the extra 0.5in added to
			// fpage2Height covers. The box spans page.width with one grid cell of padding on each
			// side.
			if (m_PrintSetupReg.m_EnableComment)
			{
				fdetail = new Font("Microsoft Sans Serif", (float) 10, FontStyle.Bold);
				RenderText rtcomment = new C1.C1Preview.RenderText("Comments:", fdetail, AlignHorzEnum.Left);
				rtcomment.Y = new Unit("prev.bottom");
				rareapage2.Children.Add(rtcomment);
				fdetail = new Font("Microsoft Sans Serif", (float) 10, FontStyle.Regular);
				RenderText rtcommentnote = new C1.C1Preview.RenderText(m_PrintSetupReg.m_RepComment, fdetail);
				rtcommentnote.Width = new Unit("page.width");
				rtcommentnote.Height = new Unit("0.4in");
				rtcommentnote.Style.Padding.Left = new Unit(1, UnitTypeEnum.GridCell);
				rtcommentnote.Style.Padding.Right = new Unit(1, UnitTypeEnum.GridCell);
				rtcommentnote.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Pixel), Color.Black);
				rtcommentnote.Y = new Unit("prev.bottom");
				rareapage2.Children.Add(rtcommentnote);
			}

			// Placed under the last block added to this area: the comment box, the measurement
			// table, or, when neither exists, the top of the area.
			RenderText rtcopyright = new C1.C1Preview.RenderText("Copyright © 1996 Jalrono Monitoring Services, Inc.", new System.Drawing.Font("Microsoft Sans Serif", (float)10, System.Drawing.FontStyle.Regular), AlignHorzEnum.Left);
			rtcopyright.Y = new Unit("prev.bottom");
			rareapage2.Children.Add(rtcopyright);
			rareapage2.Height = new Unit(fpage2Height.ToString() + "in");

			// do charting
			// create the chart and draw it

			float ppi = 96.0f;    // pixels per inch
			// All sizes are converted to display pixels at 96 per inch. The chart height is what
			// remains after the top and bottom margins, both fixed area heights and two 100-point
			// allowances, one of which matches the rtbottom spacer. Example for an 11in page with
			// a 1in header and a 0.75in footer: 1056 - 48 - 48 - 96 - 72 - 2 × 133.3 ≈ 525px.
			double chartHeight = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Display, ppi) - pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Display, ppi) - pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Display, ppi) - rarea.Height.ConvertUnit(UnitTypeEnum.Display, ppi) - rareapage2.Height.ConvertUnit(UnitTypeEnum.Display, ppi) - new Unit(100, UnitTypeEnum.Point).ConvertUnit(UnitTypeEnum.Display, ppi) - new Unit(100, UnitTypeEnum.Point).ConvertUnit(UnitTypeEnum.Display, ppi);
			// Series are counted on the on-screen c1Chart1, not on the print charts. Its first
			// chart group decides whether the primary chart and its separator appear in split
			// mode.
			bool bNoSeries = c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0;
			// In split mode with series, another 100-point gap for the separator between the two
			// images is removed and the rest is split evenly. The 525px from the example becomes
			// (525 - 133.3) / 2 ≈ 196px per chart. Without series, the single chart keeps the full
			// height.
			if (m_SplitMode && !bNoSeries)
			{
				chartHeight -= new Unit(100, UnitTypeEnum.Point).ConvertUnit(UnitTypeEnum.Display, ppi);
				chartHeight /= 2;
			}
			// Full width between the left and right margins: an 8.5in page gives 816 - 48 - 48 =
			// 720px.
			double chartWidth = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Display, ppi) - pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Display, ppi) - pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Display, ppi);

			// RenderChart fills both print charts at the computed size. They are then invalidated
			// so they repaint before GetImage below captures them.
			RenderChart(m_PrintChart1, m_PrintChart2, chartWidth, chartHeight);
			m_PrintChart1.Invalidate();
			m_PrintChart2.Invalidate();

			RenderArea rachart = new C1.C1Preview.RenderArea();
			rachart.Name = "Charts";
			// Split mode prints m_PrintChart2 first. Only when c1Chart1 has series does it then
			// add a 100-point spacer and m_PrintChart1. Outside split mode only m_PrintChart1 is
			// printed, whatever the series count.
			if (m_SplitMode)
			{
				RenderImage rimf = new C1.C1Preview.RenderImage();
				rimf.Width = new Unit("page.Width");
				rimf.Image = m_PrintChart2.GetImage();
				rimf.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Pixel), Color.Black);
				rachart.Children.Add(rimf);
				if (!bNoSeries)
				{
					// add a seperator
					RenderText rtseperator = new C1.C1Preview.RenderText("");
					rtseperator.Height = new Unit(100, UnitTypeEnum.Point);
					rachart.Children.Add(rtseperator);
				}
			}
			if (m_SplitMode == false || !bNoSeries)
			{
				// render page 1 now
				RenderImage rimchart = new C1.C1Preview.RenderImage();
				rimchart.Width = new Unit("page.Width");
				rimchart.Image = m_PrintChart1.GetImage();
				rimchart.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Pixel), Color.Black);
				rachart.Children.Add(rimchart);
			}

			// The order of emission sets the page flow: header, charts, a 100-point blank spacer,
			// then the block built as page 2. That block is rendered in the same flow right after
			// the charts, and the chart height above was reduced to leave room for it.
			pd.RenderBlock(rarea);
			pd.RenderBlock(rachart);
			// add seperator at the bottom
			RenderText rtbottom = new C1.C1Preview.RenderText("");
			rtbottom.Height = new Unit(100, UnitTypeEnum.Point);
			pd.RenderBlock(rtbottom);
			pd.RenderBlock(rareapage2);
			pd.EndDoc();
			// Returns 0 on every completed run, so the value carries no status.
			return 0;
		}
	}
}
