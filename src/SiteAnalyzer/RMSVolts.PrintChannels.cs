/*
 * Builds the RMS voltage report for this form, either on request or from report scripts, and keeps
 * the channel selection controls in step with the chart. The print button and ScriptPrint each
 * fill a ChartCfg and pass it to RenderReport. RenderReport draws the chart off-screen into
 * m_PrintChart and lays out a header, the chart image, a spacer and a footer in a C1PrintDocument.
 * The button shows that document in a preview, while ScriptPrint exports it to PDF. ScriptGenImage
 * instead sizes and fills the on-screen chart, captures panel1 to a PNG, then resets the sizing
 * flag and refills the chart. SetupCharts and the checkbox handlers update m_MultiChart,
 * m_SelectedChan and m_AxisRanges, and use m_InitChans to hold back redraws until every control is
 * set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using C1.Win.C1Chart;
using C1.C1Preview;
using C1.C1Preview.Export;
using Excel = ExcelLibrary.SpreadSheet;

namespace SiteAnalyzer
{
	public partial class RMSVolts : System.Windows.Forms.Form
	{
		/// <summary>
		/// Writes the whole report into pd between StartDoc and EndDoc and returns 0 whenever it
		/// completes. Each call replaces m_PrintChart with a new chart, and the caller is left to
		/// dispose of it, as butPrint_Click does.
		/// </summary>
		int RenderReport(C1PrintDocument pd, ChartCfg chartcfg, PrintSetupReg printsetupreg)
		{
			MainForm.Get().m_AnnotFile.Save();

			m_PrintChart = new C1.Win.C1Chart.C1Chart();
			// The Paint and PaintPlotArea handlers are attached before RenderChart and GetImage,
			// so whatever they draw ends up in the captured chart image.
			m_PrintChart.Paint += new PaintEventHandler(PrintChart1_Paint);

			m_PrintChart.PaintPlotArea += new PaintEventHandler(PrintChart_PaintPlotArea);

			pd.PageLayout.PageSettings.Landscape = printsetupreg.m_Landscape;
			pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");

			pd.StartDoc();
			RenderArea headerblock = new RenderArea();
			headerblock.Height = new Unit(1.0, UnitTypeEnum.Inch);
			RenderArea footerblock = new RenderArea();
			float f1 = 0.25f;	// for 1 line text
			if(printsetupreg.m_EnableComment) {
				f1 += 0.5f;		// second line
			}
			footerblock.Height = Convert.ToString(f1)+"in";

			// Calculate remaining space for chart, not working perfectly, but not critical
			float dpi = 96;
			// Values are in pixels at 96 dpi. For an 11in page this gives 1056 pixels, minus 48
			// for each margin, 96 for the 1in header and 24 for a 0.25in footer, which is 840
			// before the two percent terms are taken off.
			double chartheight = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
				pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
				pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
				headerblock.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
				footerblock.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
				new Unit(100, UnitTypeEnum.Percent).ConvertUnit(UnitTypeEnum.Pixel, dpi) -
				new Unit(100, UnitTypeEnum.Percent).ConvertUnit(UnitTypeEnum.Pixel, dpi);

			// For an 8.5in page this gives 816 pixels minus two 48-pixel margins, so 720 pixels of
			// chart width.
			double chartwidth = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
				pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
				pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi);

			// RenderChart draws into m_PrintChart at this pixel size, and its image is placed in
			// the chart block further down.
			RenderChart(m_PrintChart, chartcfg, chartwidth, chartheight);

			string[] headerstr = new string[3];
			// The three strings fill the right-hand column, in order, beside the site row, the
			// company row and the date range row.
			GetHeaderStrings(chartcfg, chartcfg.hdr, headerstr);

			// this is a cheap way to load an image for the report:
			// - make sure the image is a resource in this project
			// - the filename extensions must match (.gif or .bmp)
			// - if you created a new folder for the images, it must be in this path:
			Stream bm = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");

			// An image loaded with FromStream needs its stream kept open. Copying it into a new
			// Bitmap lets the stream be closed on the next line.
			System.Drawing.Image image = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(bm));
			bm.Close();

			RenderImage rimage = new RenderImage(image);
			// At 0.9in the logo fits inside the 1.0in header area.
			rimage.Height = "0.9in";
			headerblock.Children.Add(rimage);
	
			RenderText title = new RenderText(chartcfg.charttitle, new Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
			// A Y of 0 puts the centred title at the top of the header, on the same row as the
			// logo.
			title.Y = "0";
			headerblock.Children.Add(title);

			Font font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
			// Both branches add an element named rtsitelabel, because the company row below is
			// placed at rtsitelabel.bottom. With no site, a blank label keeps that anchor in
			// place.
			if(chartcfg.siteinfo.m_Site == "") {
				RenderText siterl = new RenderText("   " , font, AlignHorzEnum.Right);
				siterl.Name = "rtsitelabel";
				siterl.Width = "2in";
				// The label's right edge sits 0.1in left of the page centre. The site value then
				// starts 0.1in right of it, through prev.right.
				siterl.X = "(page.width / 2) - self.width - 0.1in";
				siterl.Y = "prev.bottom";
				headerblock.Children.Add(siterl);
			} else {
				RenderText siterl = new RenderText("Site:" , font, AlignHorzEnum.Right);
				siterl.Name = "rtsitelabel";
				siterl.Width = "2in";
				siterl.X = "(page.width / 2) - self.width - 0.1in";
				siterl.Y = "prev.bottom";
				headerblock.Children.Add(siterl);
				RenderText site = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_Site), font, AlignHorzEnum.Left);
				site.Width = "2.5in";
				site.X = "prev.right + 0.1in";
				site.Y = "prev.top";
				headerblock.Children.Add(site);
			}

			font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
			RenderText rtRType = new RenderText(headerstr[0], font, AlignHorzEnum.Right);
			rtRType.Width = "3.0in";
			rtRType.X = "page.width - self.width";
			// prev.top keeps this right-hand text on the same row as the element just added, which
			// is the site label or the site value.
			rtRType.Y = "prev.top";
			headerblock.Children.Add(rtRType);

			// With both names set, the client is right-aligned left of centre and the site company
			// is left-aligned right of it. Otherwise one centred text shows whichever name exists,
			// or three spaces if neither does. Each branch names an element rtclient so the date
			// range row can anchor to rtclient.bottom.
			if(chartcfg.siteinfo.m_ClientCompanyName != "" && chartcfg.siteinfo.m_SiteCompanyName != "") {
				RenderText client = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName), font, AlignHorzEnum.Right);
				client.Name = "rtclient";
				client.Width = "3in";
				client.X = "(page.width / 2) - self.width - 0.1in";
				client.Y = "rtsitelabel.bottom";
				headerblock.Children.Add(client);
				RenderText company = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName), font, AlignHorzEnum.Left);
				company.Width = "3in";
				company.X = "prev.right + 0.1in";
				company.Y = "prev.top";
				headerblock.Children.Add(company);
			} else {
				string name = "   ";
				if(chartcfg.siteinfo.m_ClientCompanyName != "") {
					name = Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName);
				} else if(chartcfg.siteinfo.m_SiteCompanyName != "") {
					name = Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName);
				}
				RenderText company = new RenderText(name, font, AlignHorzEnum.Center);
				company.Name = "rtclient";
				company.Width = "3in";
				company.X = "(page.width - self.width) / 2 - 0.1in";
				company.Y = "rtsitelabel.bottom";
				headerblock.Children.Add(company);
			}
			
			RenderText rtRPeriod = new RenderText(headerstr[1], font, AlignHorzEnum.Right);
			rtRPeriod.Width = "3.0in";
			rtRPeriod.X = "page.width - self.width";
			rtRPeriod.Y = "prev.top";
			headerblock.Children.Add(rtRPeriod);

			// Shows the start and end of the chart range, each as abbreviated month, day,
			// two-digit year and 24-hour time.
			RenderText rtPeriod = new RenderText(chartcfg.dtstart.ToString("MMM dd, yy HH:mm") + " - " + chartcfg.dtend.ToString("MMM dd, yy HH:mm"), font, AlignHorzEnum.Center);
			rtPeriod.Y = "rtclient.bottom";
			headerblock.Children.Add(rtPeriod);

			RenderText rtLocMonNo = new RenderText(headerstr[2], font, AlignHorzEnum.Right);
			rtLocMonNo.Width = "3.0in";
			rtLocMonNo.X = "page.width - self.width";
			rtLocMonNo.Y = "prev.top";
			headerblock.Children.Add(rtLocMonNo);

			// The date the report is printed goes at the top right, in the current culture's short
			// date pattern.
			RenderText rtPCDate = new RenderText(DateTime.Now.ToString("d"), font, AlignHorzEnum.Right);
			rtPCDate.Width = "3.0in";
			rtPCDate.X = "page.width - self.width";
			rtPCDate.Y = "0";
			headerblock.Children.Add(rtPCDate);

			// The comment footer adds a bold label and then a bordered box 0.4in high and as wide
			// as the page, holding the text from the print setup.
			if(printsetupreg.m_EnableComment) {
				font = new System.Drawing.Font("Microsoft Sans Serif", 10, FontStyle.Bold);
				RenderText rtCom = new RenderText("Comments:", font, AlignHorzEnum.Left);
				rtCom.Y = "prev.bottom";
				footerblock.Children.Add(rtCom);

				font = new System.Drawing.Font("Microsoft Sans Serif", 10, FontStyle.Regular);
				RenderText rtComtxt = new RenderText(printsetupreg.m_RepComment, font);
				rtComtxt.Width = "page.width";
				rtComtxt.Height = "0.4in";
				rtComtxt.Style.Padding.Left = new Unit(1, UnitTypeEnum.Character);
				rtComtxt.Style.Padding.Right = new Unit(1, UnitTypeEnum.Character);
				rtComtxt.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
				rtComtxt.Y = "prev.bottom";
				footerblock.Children.Add(rtComtxt);
			}

			RenderText copyright = new RenderText("Copyright © 1996 Brightline Instruments Co.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), AlignHorzEnum.Left);
			copyright.Y = "prev.bottom";
			footerblock.Children.Add(copyright);

			RenderArea chartblock = new RenderArea();
			chartblock.Name = "Charts";

			// use Image for Charts
			RenderImage ri = new RenderImage();
			ri.Width = "page.Width";
			ri.Image = m_PrintChart.GetImage();
			// The chart goes in as a bordered bitmap as wide as the page, taken from m_PrintChart
			// after RenderChart.
			ri.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
			chartblock.Children.Add(ri);

			// Blocks are rendered in order: header, chart, spacer, footer. The spacer is set to
			// 100 percent height and sits between the chart and the footer.
			pd.RenderBlock(headerblock);
			pd.RenderBlock(chartblock);

			RenderText spacer = new RenderText("");
			spacer.Height = new Unit(100, UnitTypeEnum.Percent);
			pd.RenderBlock(spacer);
			
			pd.RenderBlock(footerblock);
			pd.EndDoc();

			return 0;
		}

		/// <summary>
		/// Shows the print setup dialog, builds a ChartCfg from the current zoom range and
		/// controls, renders the report into the preview's document, and saves the print settings
		/// after the preview closes.
		/// </summary>
		private void butPrint_Click(object sender, System.EventArgs e)
		{
			PrintSetupDialog psd = new PrintSetupDialog();
			psd.m_PrintSetupReg = m_PrintSetupReg;
			psd.m_EnablePhaseSeq = false;
			psd.m_EnableVoltAngle = false;
			psd.m_SiteInfo = MainForm.m_SiteInfo;
			psd.m_EnableSelect = true;
			psd.SetCommentTable(SelectComment.COMMENT_TABLE_ID.RMSVolts);
			psd.ShowDialog();
			// On cancel the method returns before the site info is written or any report is built.
			if(psd.m_Canceled) {
				return;
			}

			
			// Site info edited in the dialog is saved only once the dialog ends without cancel.
			MainForm.m_SiteInfo.WriteSiteInfo();
			psd.Dispose();

			ChartCfg chartcfg = new ChartCfg();
			GetZoomStartEnd(ref chartcfg.dtstart, ref chartcfg.dtend);

			chartcfg.hdr = new HeaderInfo();

			chartcfg.multichan = chkMultiChan.Checked;
			chartcfg.compress = true;

			// Channel numbers are 1-based, so m_MultiChart index 0 adds channel 1. In single mode
			// only m_SelectedChan is added.
			if(chkMultiChan.Checked) {
				for(int i=0; i<m_MultiChart.Length; i++) {
					if(m_MultiChart[i])
					{
						chartcfg.channellist.Add(i+1);
					}
				}
			} else {
				chartcfg.channellist.Add(m_SelectedChan);
			}

			chartcfg.min = chkMinRMS.Checked;
			chartcfg.max = chkMaxRMS.Checked;
			chartcfg.avg = chkAvgRMS.Checked;
			chartcfg.siteinfo = MainForm.m_SiteInfo;
			// The Y axis range comes from entry 0 of the range menu, whatever the channel mode.
			m_YAxisRangeMenu.GetValues(0, ref chartcfg.yaxisauto, ref chartcfg.yaxismin, ref chartcfg.yaxismax);

			PrintPreview pp = new PrintPreview();
			// The file name is only a suggestion for saving from the preview. One channel whose
			// ChanToPage value is 3 gives RMS_Voltage_Logs_03.pdf, since D2 pads to two digits.
			// Multichannel mode gives RMS_Voltage_Logs_.pdf.
			string fname = "RMS_Voltage_Logs_";
			if(!(chkMultiChan.Checked)) {
				fname += ChanToPage[m_SelectedChan-1].ToString("D2");
			}
			fname += ".pdf";
			pp.m_fpath = fname;
			C1PrintDocument pd = pp.GetPrintDocument();
			// The document is complete before ShowDialog, so the preview opens on the finished
			// report.
			RenderReport(pd, chartcfg, m_PrintSetupReg);
			pp.ShowDialog();
			m_PrintSetupReg.WriteRegVals();
			pd.Dispose();
			pp.Dispose();
			// Disposes the chart that RenderReport created, then forces a full garbage collection
			// right away.
			m_PrintChart.Dispose();
			System.GC.Collect();
		}

		// set checkboxes etc on report form from report page values
		public void SetupCharts(ScriptReportDefs.RMSVoltsPage rmsvpage)
		{
			// m_InitChans is set first so that setting Checked on the controls does not call
			// FillChart from their handlers. A single FillChart runs at the end.
			int c = 0;
			m_InitChans = true;
			if(rmsvpage.multi) {
				// Multichannel mode uses axis slot 14 and SetAxisRange(15), the same value the
				// multichannel checkbox handler uses. A single channel n uses SetAxisRange(n) and
				// slot n-1; for example channel 3 uses slot 2.
				c = 14;		//force multichan setting
				SetAxisRange(c+1);
				chkMultiChan.Checked = true;

				for(int i=0; i<m_MultiChart.Length; i++) {
					// rmsvpage.channels holds 1-based numbers, so checkbox index i is ticked only
					// when channel i+1 is listed.
					if(rmsvpage.channels.Contains(i+1)) {
						m_MultiChart[i] = true;
						m_ChanCheckBoxes[i].Checked = true;
					} else {
						m_MultiChart[i] = false;
						m_ChanCheckBoxes[i].Checked = false;
					}
				}

			} else {
				chkMultiChan.Checked = false;
				// Single-channel pages need at least one entry in channels; channels[0] is used as
				// the selected channel.
				m_SelectedChan = c = rmsvpage.channels[0];
				m_ChanRadioButtons[c-1].Checked = true;
				SetAxisRange(m_SelectedChan);
				c = rmsvpage.channels[0]-1;		// list is 1...16
			}

			chkMinRMS.Checked = rmsvpage.min;
			chkMaxRMS.Checked = rmsvpage.max;
			chkAvgRMS.Checked = rmsvpage.avg;

			m_AxisRanges[c].auto = rmsvpage.yaxisauto;
			// With automatic scaling the stored min and max are cleared to empty strings;
			// otherwise the page's values are copied in.
			if(rmsvpage.yaxisauto) {
				m_AxisRanges[c].min = "";
				m_AxisRanges[c].max = "";
			} else {
				m_AxisRanges[c].min = rmsvpage.yaxismin;
				m_AxisRanges[c].max = rmsvpage.yaxismax;
			}

			m_InitChans = false;
			FillChart();
		}

		// see global GenerateImages function
		public int ScriptGenImage(ScriptReportDefs.ReportScript rs, ScriptReportDefs.RMSVoltsPage rmsvpage)
		{
			// A zero width or height is rejected with an error box, and the method returns -1
			// before anything is drawn.
			if(rmsvpage.szhoriz == 0 || rmsvpage.szvert == 0) {
				MessageBox.Show("RMS Volts image size values must be non-zero.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
			
			ChartCfg chartcfg = new ChartCfg();
			chartcfg.dtstart = rs.startdate;
			chartcfg.dtend = rs.enddate;

			chartcfg.hdr = new HeaderInfo();

			chartcfg.multichan = rmsvpage.multi;
			chartcfg.compress = true;
			if(chartcfg.multichan) {
				for(int i=0; i<rmsvpage.channels.Count; i++) {
					chartcfg.channellist.Add(rmsvpage.channels[i]);
				}
			} else {
				chartcfg.channellist.Add(rmsvpage.channels[0]);
			}

			chartcfg.min = rmsvpage.min;
			chartcfg.max = rmsvpage.max;
			chartcfg.avg = rmsvpage.avg;
			chartcfg.yaxisauto = rmsvpage.yaxisauto;
			chartcfg.yaxismin = rmsvpage.yaxismin;
			chartcfg.yaxismax = rmsvpage.yaxismax;

			// A single channel is labelled with its voltage channel name; a multichannel chart
			// clears the label.
			if(!chartcfg.multichan) {
				FillChart(c1Chart1, chartcfg);
				labChannel.Text = MainForm.GetVoltChanLabel(rmsvpage.channels[0]);
			} else {
				FillMultiChart(c1Chart1, chartcfg);
				labChannel.Text = "";
			}

			string[] headerstr = new string[3];
			GetHeaderStrings(chartcfg, chartcfg.hdr, headerstr);
			for(int i=0; i<3; i++)
			{
				m_Heading[i].Text = headerstr[i];
			}
			label1.Text = chartcfg.charttitle;
			// A start date of DateTime.MinValue is treated as no range, which clears the date
			// label and all three headings. Otherwise the zoom pickers are set to the script's
			// range.
			if(rs.startdate == DateTime.MinValue) {
				labDate.Text = "";
				for(int i=0; i<3; i++)
				{
					m_Heading[i].Text = "";
				}
			} else {
				labDate.Text = rs.startdate.ToString("MMM dd, yy HH:mm") + " - " + rs.enddate.ToString("MMM dd, yy HH:mm");
				dtZoomStart.Value = rs.startdate;
				dtZoomEnd.Value = rs.enddate;
			}
			// While m_ChartSizeImage is true, drawing uses the requested pixel size. Both return
			// paths after this point clear it again.
			m_ChartSizeImage = true;
			m_ChartSizeHoriz = rmsvpage.szhoriz;
			m_ChartSizeVert = rmsvpage.szvert;

			// draw multiple times to get scalebar right
			DrawForm();
			Application.DoEvents();
			DrawForm();
			Application.DoEvents();

			// The bitmap is sized to panel1, and Utils.DrawToBitmap renders the panel into it at
			// the origin.
			Rectangle sourcebounds = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
			Bitmap b = new Bitmap(sourcebounds.Width, sourcebounds.Height, PixelFormat.Format32bppArgb);
			Utils.DrawToBitmap(panel1, b, new System.Drawing.Rectangle(0, 0, panel1.Width, panel1.Height));

			string fname = rmsvpage.fname;
			// The .png match ignores case. With postfix _A, chart.png becomes chart_A.png, or
			// _Achart.png in PNG mode. A name without .png, or one that starts with it, is left
			// unchanged.
			int pos = fname.ToLower().IndexOf(".png");
			if(pos > 0) {
				string s = fname;
				if(ScriptEditor.m_PNGmode) {
					fname = rs.logpostfix + fname;
				} else {
					fname = s.Substring(0, pos) + rs.logpostfix + s.Substring(pos);
				}
			}

			string path = rs.reportpath;
			// A backslash is added only when the report path does not already end with one.
			if(!path.EndsWith(@"\")) {
				path += @"\";
			}
			path += fname;

			ImageFormat fmt = System.Drawing.Imaging.ImageFormat.Png;

			// A failed save is retried every 100ms. After the sixth failure the user is asked:
			// Retry resets the count for six more attempts, and Cancel clears the sizing flag and
			// returns -1.
			int retries = 0;
			while(true) {
				try {
					b.Save(Path.GetFullPath(path), fmt);
				} catch(System.Exception e) {
					System.Console.WriteLine(e);
					retries += 1;
					if(retries > 5) {
						if(MessageBox.Show("Unable to Write File: " + path + "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel) {
							m_ChartSizeImage = false;
							return -1;
						} else {
							retries = 0;
						}
					}
					Thread.Sleep(100);
					continue;
				}
				break;
			}

			m_ChartSizeImage = false;
			// Rebuilds the chart for normal on-screen display now that image sizing is off.
			FillChart();	// setup for on-screen display
			
			return 0;
		}

		// see global GeneratePrint function
		public int ScriptPrint(ScriptReportDefs.ReportScript rs, ScriptReportDefs.RMSVoltsPage rmsvpage)
		{
			// A PrintSetupReg built with an empty string carries the page's settings: pageorient 0
			// means landscape, along with the comment flag and text. It is never written back.
			ChartCfg chartcfg = new ChartCfg(rs, rmsvpage);
			C1PrintDocument pd = new C1PrintDocument();
			PrintSetupReg psr = new PrintSetupReg("");
			psr.m_Landscape = rmsvpage.pageorient == 0;
			psr.m_EnableComment = rmsvpage.displaycomment;
			psr.m_RepComment = rmsvpage.comment;
			RenderReport(pd, chartcfg, psr);

			string fname = rmsvpage.fname;
			// Uses the same postfix rule as the PNG names, matching .pdf without regard to case.
			int pos = fname.ToLower().IndexOf(".pdf");
			if(pos > 0) {
				string s = fname;
				if(ScriptEditor.m_PNGmode) {
					fname = rs.logpostfix + fname;
				} else {
					fname = s.Substring(0, pos) + rs.logpostfix + s.Substring(pos);
				}
			}

			string path = rs.reportpath;
			if(!path.EndsWith(@"\")) {
				path += @"\";
			}
			path += fname;

			PdfExporter pdfExporter = new PdfExporter();
			pdfExporter.Document = pd;
			// The exporter shows no options dialog and no preview, so the export runs without user
			// input unless it fails.
			pdfExporter.DocumentInfo.Author = "";
			pdfExporter.ShowOptions = false;
			pdfExporter.Preview = false;

			// throws exception if file already exists
			int retries = 0;
			while(true) {
				try {
					pdfExporter.Export(path);   
				} catch(System.IO.IOException e) {
					System.Console.WriteLine(e);
					retries += 1;
					if(retries > 5) {
						if(MessageBox.Show(e.Message + "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", "Unable to Write File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel) {
							return -1;
						} else {
							retries = 0;
						}
					}
					Thread.Sleep(100);
					continue;
				} catch(System.Exception e) {
					System.Console.WriteLine(e);
					if(MessageBox.Show(e.Message + "\n\nCheck to make sure you don't already\nhave the file open and try again.", "Unable to Write File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel) {
						return -1;
					}
					continue;
				}
				break;
			}

			return 0;
		}

		/// <summary>
		/// Shows the fourteen radio buttons for single-channel mode, or the eleven channel
		/// checkboxes for multichannel mode. Axis slot 15 is used for multichannel and the selected
		/// channel otherwise. The redraw is skipped while SetupCharts is setting up the controls.
		/// </summary>
		private void chkMultiChan_CheckedChanged(object sender, System.EventArgs e)
		{
			radioButton1.Visible = !chkMultiChan.Checked;
			radioButton2.Visible = !chkMultiChan.Checked;
			radioButton3.Visible = !chkMultiChan.Checked;
			radioButton4.Visible = !chkMultiChan.Checked;
			radioButton5.Visible = !chkMultiChan.Checked;
			radioButton6.Visible = !chkMultiChan.Checked;
			radioButton7.Visible = !chkMultiChan.Checked;
			radioButton8.Visible = !chkMultiChan.Checked;
			radioButton9.Visible = !chkMultiChan.Checked;
			radioButton10.Visible = !chkMultiChan.Checked;
			radioButton11.Visible = !chkMultiChan.Checked;
			radioButton12.Visible = !chkMultiChan.Checked;
			radioButton13.Visible = !chkMultiChan.Checked;
			radioButton14.Visible = !chkMultiChan.Checked;
			
			chkChan1.Visible = chkMultiChan.Checked;
			chkChan2.Visible = chkMultiChan.Checked;
			chkChan3.Visible = chkMultiChan.Checked;
			chkChan4.Visible = chkMultiChan.Checked;
			chkChan5.Visible = chkMultiChan.Checked;
			chkChan6.Visible = chkMultiChan.Checked;
			chkChan7.Visible = chkMultiChan.Checked;
			chkChan8.Visible = chkMultiChan.Checked;
			chkChan9.Visible = chkMultiChan.Checked;
			chkChan10.Visible = chkMultiChan.Checked;
			chkChan11.Visible = chkMultiChan.Checked;

			if(chkMultiChan.Checked) {
				SetAxisRange(15);
			} else {
				SetAxisRange(m_SelectedChan);
			}
			if(!m_InitChans) {
				FillChart();
			}
		}

		/// <summary>
		/// chan is 1-based and maps to index chan-1 in both m_MultiChart and m_ChanCheckBoxes. For
		/// example, chan 5 reads m_ChanCheckBoxes[4].
		/// </summary>
		private void CheckedChanged(int chan)
		{
			m_MultiChart[chan-1] = m_ChanCheckBoxes[chan - 1].Checked;
			if(!m_InitChans) {
				FillChart();
			}
		}

		/// <summary>
		/// Each checkbox handler passes its own channel number to CheckedChanged.
		/// </summary>
		private void chkChan1_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(1);
		}

		private void chkChan2_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(2);
		}

		private void chkChan5_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(5);
		}

		private void chkChan3_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(3);
		}

		private void chkChan6_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(6);
		}

		private void chkChan8_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(8);
		}

		private void chkChan4_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(4);
		}

		private void chkChan7_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(7);
		}

		private void chkChan9_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(9);
		}

		private void chkChan10_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(10);
		}

		private void chkChan11_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged(11);
		}

        /// <summary>
        /// Key, leave and text events from the annotation editor are passed to the chart's
        /// annotation helper.
        /// </summary>
        private void AnnotEdit_KeyDown(object sender, KeyEventArgs e)
		{
			m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
		}

        private void AnnotEdit_Leave(object sender, EventArgs e)
		{
			m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
		}

        private void AnnotEdit_TextChanged(object sender, EventArgs e)
		{
			m_c1Chart1Annot.Annot_TextChanged(sender, e);
		}

        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            // Annotations are drawn onto c1Chart1 on each paint, using the event's Graphics.
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

		private void RMSVolts_Activated(object sender, System.EventArgs e)
		{
			// FillForm runs on activation only while m_FormFilled is false.
			if(!m_FormFilled) {
				FillForm();
			}
		}

		string GetExportFPath()
		{
			// Registry.GetValue returns null when the key itself is missing, so that case is
			// turned into an empty string. A missing value under an existing key returns the ""
			// default.
			if(Registry.GetValue(MainForm.ProgKey, "RMSVoltsExportFile", "") == null) {
				return "";
			} else { 
				return(string)Registry.GetValue(MainForm.ProgKey, "RMSVoltsExportFile", "");
			}
		}

		void SetExportFPath(string fpath)
		{
			// Stores the path under the same value name that GetExportFPath reads.
			// Registry.SetValue creates the key if it does not exist.
			Registry.SetValue(MainForm.ProgKey, "RMSVoltsExportFile", fpath);
		}
	}
}
