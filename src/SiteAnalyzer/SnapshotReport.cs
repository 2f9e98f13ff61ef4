/*
 * Builds a printable snapshot report in a C1PrintDocument from whatever the form currently
 * displays. The steps are: set up the page, build a header area (logo, title, site and company
 * lines, event number and time, optional volts angle, phase sequence and field note), then build a
 * body area (one of three measurement tables chosen by m_DisplayType, an optional comment box and
 * a footer). Header and body heights are running estimates in inches. They are subtracted from the
 * printable page to size the chart that RenderChart draws into m_PrintChart. The blocks are then
 * emitted between StartDoc and EndDoc in this order: header, chart, spacer, body.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using C1.C1Preview;
using Microsoft.Win32;
using C1.Win.C1Chart;
using AlignHorzEnum = C1.C1Preview.AlignHorzEnum;
using Unit = C1.C1Preview.Unit;
using UnitTypeEnum = C1.C1Preview.UnitTypeEnum;


namespace SiteAnalyzer
{
	/// <summary>
	/// Summary description for Snapshot.
	/// </summary>
	public partial class Snapshot : System.Windows.Forms.Form
	{
		// Generates a report of this entry.
		public int RenderReport(C1PrintDocument pd,bool blandscape)
		{
			// Create the chart used for printing.
			m_PrintChart = new C1Chart();
			// Hook up its paint handler.
			m_PrintChart.Paint += new PaintEventHandler(this.PrintChart_Paint);
			
			// Start the document.
			pd.PageLayout.PageSettings.Landscape = blandscape;
			// All four margins are half an inch. Left and right are subtracted again below to get
			// the chart width, and top and bottom to get the chart height, so changing them here
			// also resizes the chart.
			pd.PageLayout.PageSettings.LeftMargin = new C1.C1Preview.Unit( "0.5in");
			pd.PageLayout.PageSettings.RightMargin = new C1.C1Preview.Unit( "0.5in");
			pd.PageLayout.PageSettings.TopMargin = new C1.C1Preview.Unit( "0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new C1.C1Preview.Unit( "0.5in");
			// StartDoc must come before any RenderBlock call, and every block below is emitted
			// before the EndDoc at the end; an exception anywhere in between leaves the document
			// started but not ended.
			pd.StartDoc();

			// define header
			RenderArea header = new RenderArea();

			// A running estimate in inches, not a measurement; it only grows when a multi-line
			// field note is printed, and it feeds both header.Height and the chart height
			// calculation.
			float nHeaderHeight = 1;   // Make sure its always bigger than 1
			// add logo

			System.IO.Stream myStream = this.GetType().Assembly.GetManifestResourceStream( "SiteAnalyzer.Resources.logo.bmp" );
			// The image is copied into a new Bitmap so the resource stream can be closed on the
			// next line; if the resource name does not match an embedded resource,
			// GetManifestResourceStream returns null and loading the image fails.
			Image myImage = new Bitmap( Image.FromStream( myStream ) );
			myStream.Close();

			// The logo is 0.9in tall, close to the 1in starting header estimate; elements placed
			// at Y "0" below sit beside it rather than under it.
			RenderImage myRendImg = new RenderImage( myImage );
			myRendImg.Height = "0.9in";
			header.Children.Add(myRendImg);

			//Add the title
			RenderText t = new RenderText("Snapshot",new Font("Microsoft Sans Serif", 18, FontStyle.Bold),AlignHorzEnum.Center);
			// Pinning the title to Y "0" puts it at the top of the header, level with the logo;
			// horizontal centring comes from AlignHorzEnum.Center.
			t.Y = "0";
			header.Children.Add(t);

			// Bold 10pt font shared by the site label and site value; it is replaced later for the
			// comment heading.
			Font sitefont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
			// Both branches name their first element "rtsitelabel" because the client line below
			// anchors its Y to "rtsitelabel.bottom". With an empty site, a blank three-space label
			// keeps that anchor and the line height in place.
			if (MainForm.m_SiteInfo.m_Site=="")
			{
				RenderText myTextLab2 = new RenderText("   ",sitefont,AlignHorzEnum.Right);
				myTextLab2.Name = "rtsitelabel";
				myTextLab2.Width = "2in";
				// Places the label's right edge 0.1in left of page centre, so its right-aligned
				// text ends just before the centre line.
				myTextLab2.X = "(page.width / 2) - self.width - 0.1in";
				myTextLab2.Y = "prev.bottom";

				header.Children.Add(myTextLab2);
			}
			else
			{
				RenderText myTextLab = new RenderText("Site:",sitefont,AlignHorzEnum.Right);
				myTextLab.Name = "rtsitelabel";
				myTextLab.Width = "2in";
				myTextLab.X = "(page.width / 2) - self.width - 0.1in";
				myTextLab.Y = "prev.bottom";

				header.Children.Add(myTextLab);

				// The value starts at "prev.right + 0.1in", where prev is the label just added.
				// With the label's right edge at centre minus 0.1in, the value starts exactly on
				// the centre line; "prev.top" keeps both on one row.
				RenderText myText = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site),sitefont,AlignHorzEnum.Left);
				myText.Width = "2.5in";
				myText.X = "prev.right + 0.1in";
				myText.Y = "prev.top";

				header.Children.Add(myText);
			}
			// Regular 10pt font used by every remaining header line and, after reassignment, the
			// comment text.
			Font normfont  = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
			// With both company names set, client goes left of centre and site company right of
			// centre, like the site row. Otherwise only one name is shown centred, with the client
			// preferred. Every path names its element "rtclient" because the event line anchors to
			// "rtclient.bottom".
			if  (MainForm.m_SiteInfo.m_ClientCompanyName!="" && MainForm.m_SiteInfo.m_SiteCompanyName!="")
			{
				RenderText myText2 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName),normfont,AlignHorzEnum.Right);
				myText2.Name = "rtclient";
				myText2.Width = "3in";
				myText2.X = "(page.width / 2) - self.width - 0.1in";
				myText2.Y = "rtsitelabel.bottom";

				header.Children.Add(myText2);

				RenderText myText3 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName),normfont, AlignHorzEnum.Left);
				myText3.Width = "3in";
				myText3.X = "prev.right + 0.1in";
				myText3.Y = "prev.top";

				header.Children.Add(myText3);
			}
			else
			{
				// The three-space default keeps the row occupying height when neither company name
				// is set.
				string textToRender = "   ";
				if  (MainForm.m_SiteInfo.m_ClientCompanyName != "")
				{
					textToRender = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
				}
				else if  (MainForm.m_SiteInfo.m_SiteCompanyName != "")
				{
					textToRender = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
				}
				RenderText myText2 = new RenderText(textToRender,normfont,AlignHorzEnum.Center);
				myText2.Name = "rtclient";
				myText2.Width = "3in";
				// Centres the 3in box and then shifts it 0.1in left, matching the split layout's
				// offset from centre.
				myText2.X = "(page.width - self.width) / 2 - 0.1in";
				myText2.Y = "rtsitelabel.bottom";

				header.Children.Add(myText2);
			}
			// Display the Vangle angle, if enabled
			if (m_PrintSetupReg.m_ShowVoltAngle)
			{
				// Right-aligned at the page's right edge; "prev.top" puts it on the same row as
				// the company text added just before it, whichever branch produced that element.
				RenderText t5 = new RenderText("Volts Angle: "+m_VoltsAngle,normfont,AlignHorzEnum.Right);
				t5.Width = "3.0in";
				t5.X = "page.width - self.width";
				t5.Y = "prev.top";
				header.Children.Add(t5);
			}

			// date & time of snapshot
			DateTime date = Convert.ToDateTime(this.labDateTime.Text);

			// We want to display this in the following format "Saturday, May 17, 2008 15:11:24"
			string dateAndTimeString = date.ToString("dddd, MMM dd, yyyy HH:mm:ss\t");

			// This is the event number in the title
			RenderText myTextDateTimeLabel = new RenderText("Event " + this.cmbSnapshotID.Text+" - "+dateAndTimeString,normfont,AlignHorzEnum.Center);
			// The date above comes from labDateTime through Convert.ToDateTime with the current
			// culture, so label text that cannot be parsed throws here, after StartDoc. The
			// formatted string ends with a tab character.
			myTextDateTimeLabel.Y = "rtclient.bottom";
			header.Children.Add(myTextDateTimeLabel);

			// Display the phase sequence, if enabled
			if (m_PrintSetupReg.m_ShowPhaseSeq)
			{
				// Shares a row with the event line, since "prev.top" refers to that label, and
				// aligns to the right edge like the volts angle.
				RenderText t6 = new RenderText("Phase Seq: "+m_PhaseSeq,normfont,AlignHorzEnum.Right);
				t6.Width = "3.0in";
				t6.X = "page.width - self.width";
				t6.Y = "prev.top";
				header.Children.Add(t6);
			}

			// The field note is fetched by m_SnapshotID from the main form's field notes form, so
			// it follows the snapshot id field rather than the combo box text used in the event
			// line.
			if (chkDisplayFN.Checked)
			{
				string fieldNote = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
				// The line count decides both the alignment and how much the header estimate
				// grows.
				int linesOfFieldNote= Utils.CountLines(fieldNote);

				// Label the Notes
				RenderText myTextLabel = new RenderText(fieldNote,normfont,AlignHorzEnum.Center);
				// A single-line note is centred directly below the previous element.
				myTextLabel.Y = "prev.bottom";
				// Multi-line notes replace the centred text with a left-aligned one at a fixed Y
				// of 0.9in. The header estimate grows by 0.16in per line; for example, 3 lines
				// gives 1 + 3 × 0.16 = 1.48in.
				if ( linesOfFieldNote >1)
				{ 
					// The alignment is off center when there are two lines, must correct for this.
					myTextLabel = new RenderText(fieldNote,normfont,AlignHorzEnum.Left);
					myTextLabel.Y = "0.9in";
					//  Increase the height by 0.16in per line of the field note
					nHeaderHeight = nHeaderHeight + linesOfFieldNote*0.16f;   
				}
				header.Children.Add(myTextLabel);
			}
   
			// Get system time
			RenderText txtSystemTime = new RenderText(System.DateTime.Now.ToString("d"),normfont,AlignHorzEnum.Right);
			// The printing date is shown in the current culture's short date format at the top
			// right, on the same Y "0" row as the title.
			txtSystemTime.Width = "3.0in";
			txtSystemTime.X = "page.width - self.width";
			txtSystemTime.Y = "0";
			header.Children.Add(txtSystemTime);
			// Set the height of the header accordingly
			header.Height = nHeaderHeight.ToString()+"in";

			// define body
			RenderArea body = new RenderArea();
			// A running body height in inches, starting at 0.25 for the footer. It adds 0.5 when
			// the comment is enabled, 1 for the power or symmetrical tables, and 0.75 for DC. For
			// example, power with a comment gives 0.25 + 0.5 + 1 = 1.75in.
			float bodyHeight = 0.25f; // initialize for a footer

			// Account for space if the comment is displayed
			if (m_PrintSetupReg.m_EnableComment) bodyHeight = bodyHeight + 0.5f;

			// does the body need to show anything

			if (m_DisplayType != InfoTypeEnum.NONE)
			{
				
				// Only POWER, SYMM_COMP and DC produce a table; any other value besides NONE
				// leaves the body with just the comment and footer.
				if (m_DisplayType == InfoTypeEnum.POWER)
				{
					bodyHeight = bodyHeight + 1;  // Data extends 1" down

					// Label the table
					RenderText lbl111 = new RenderText("Power:",new Font("Microsoft Sans Serif", 10, FontStyle.Regular));
					// "next.left" refers to the table added after this label, so the label lines
					// up 0.1in inside the table's left edge; Y "0" puts it at the top of the body.
					lbl111.X = "next.left + 0.1in";
					lbl111.Y = "0";
					body.Children.Add(lbl111);

					// define a table
					RenderTable tbl = new RenderTable(5,9); //5 rows and 9 columns
					// 5in spread over 9 columns: column 0 holds the left group's row labels,
					// columns 1–3 are L1–L3, column 4 holds the right group's labels, columns 5–7
					// are L1–L3 and column 8 is the total.
					tbl.Width = "5.0in";        // sets width for table

					// A one-pixel black border style applied to the whole table; the other two
					// tables and the comment box use the same line definition.
					tbl.Style.Borders.All = new LineDef( new Unit( 1, UnitTypeEnum.Pixel ), Color.Black );

					// row 0
					tbl.Cells[0,0].Text = "";
					// Row 0 is the bold heading row; columns 0 and 4 stay empty because those
					// columns carry the row labels below.
					tbl.Cells[0,0].Style.FontBold = true;
					tbl.Cells[0,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[0,1].Text = "L1";
					tbl.Cells[0,1].Style.FontBold = true;
					tbl.Cells[0,1].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[0,2].Text = "L2";
					tbl.Cells[0,2].Style.FontBold = true;
					tbl.Cells[0,2].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[0,3].Text = "L3";
					tbl.Cells[0,3].Style.FontBold = true;
					tbl.Cells[0,3].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[0,4].Text = "";
					tbl.Cells[0,4].Style.FontBold = true;
					tbl.Cells[0,4].Style.TextAlignHorz = AlignHorzEnum.Left;

					tbl.Cells[0,5].Text = "L1";
					tbl.Cells[0,5].Style.FontBold = true;
					tbl.Cells[0,5].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[0,6].Text = "L2";
					tbl.Cells[0,6].Style.FontBold = true;
					tbl.Cells[0,6].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[0,7].Text = "L3";
					tbl.Cells[0,7].Style.FontBold = true;
					tbl.Cells[0,7].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[0,8].Text = "Total";
					tbl.Cells[0,8].Style.FontBold = true;
					tbl.Cells[0,8].Style.TextAlignHorz = AlignHorzEnum.Center;

					// row 1
					tbl.Cells[1,0].Text = "RMS V: ";
					tbl.Cells[1,0].Style.FontBold = true;
					tbl.Cells[1,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					// Cell values are copied as the text the form shows, so units, rounding and
					// blanks are whatever the text boxes contain; nothing is recalculated.
					tbl.Cells[1,1].Text = txtRMSV1.Text;
					tbl.Cells[1,1].Style.FontBold = false;
					tbl.Cells[1,1].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[1,2].Text = txtRMSV2.Text;
					tbl.Cells[1,2].Style.FontBold = false;
					tbl.Cells[1,2].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[1,3].Text = txtRMSV3.Text;
					tbl.Cells[1,3].Style.FontBold = false;
					tbl.Cells[1,3].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[1,4].Text = "KVA: ";
					tbl.Cells[1,4].Style.FontBold = true;
					tbl.Cells[1,4].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[1,5].Text = txtKVA1.Text;
					tbl.Cells[1,5].Style.FontBold = false;
					tbl.Cells[1,5].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[1,6].Text = txtKVA2.Text;
					tbl.Cells[1,6].Style.FontBold = false;
					tbl.Cells[1,6].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[1,7].Text = txtKVA3.Text;
					tbl.Cells[1,7].Style.FontBold = false;
					tbl.Cells[1,7].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[1,8].Text = txtTotalKVA.Text;
					tbl.Cells[1,8].Style.FontBold = false;
					tbl.Cells[1,8].Style.TextAlignHorz = AlignHorzEnum.Center;

					// row 2
					tbl.Cells[2,0].Text = "RMS I:";
					tbl.Cells[2,0].Style.FontBold = true;
					tbl.Cells[2,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[2,1].Text = txtRMSI1.Text;
					tbl.Cells[2,1].Style.FontBold = false;
					tbl.Cells[2,1].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[2,2].Text = txtRMSI2.Text;
					tbl.Cells[2,2].Style.FontBold = false;
					tbl.Cells[2,2].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[2,3].Text = txtRMSI3.Text;
					tbl.Cells[2,3].Style.FontBold = false;
					tbl.Cells[2,3].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[2,4].Text = "KW: ";
					tbl.Cells[2,4].Style.FontBold = true;
					tbl.Cells[2,4].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[2,5].Text = txtKW1.Text;
					tbl.Cells[2,5].Style.FontBold = false;
					tbl.Cells[2,5].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[2,6].Text = txtKW2.Text;
					tbl.Cells[2,6].Style.FontBold = false;
					tbl.Cells[2,6].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[2,7].Text = txtKW3.Text;
					tbl.Cells[2,7].Style.FontBold = false;
					tbl.Cells[2,7].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[2,8].Text = txtTotalKW.Text;
					tbl.Cells[2,8].Style.FontBold = false;
					tbl.Cells[2,8].Style.TextAlignHorz = AlignHorzEnum.Center;

					// row 3
					tbl.Cells[3,0].Text = "CF V:";
					tbl.Cells[3,0].Style.FontBold = true;
					tbl.Cells[3,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[3,1].Text = txtCFV1.Text;
					tbl.Cells[3,1].Style.FontBold = false;
					tbl.Cells[3,1].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[3,2].Text = txtCFV2.Text;
					tbl.Cells[3,2].Style.FontBold = false;
					tbl.Cells[3,2].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[3,3].Text = txtCFV3.Text;
					tbl.Cells[3,3].Style.FontBold = false;
					tbl.Cells[3,3].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[3,4].Text = "KVAR:";
					tbl.Cells[3,4].Style.FontBold = true;
					tbl.Cells[3,4].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[3,5].Text = txtKVAR1.Text;
					tbl.Cells[3,5].Style.FontBold = false;
					tbl.Cells[3,5].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[3,6].Text = txtKVAR2.Text;
					tbl.Cells[3,6].Style.FontBold = false;
					tbl.Cells[3,6].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[3,7].Text = txtKVAR3.Text;
					tbl.Cells[3,7].Style.FontBold = false;
					tbl.Cells[3,7].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[3,8].Text = txtTotalKVAR.Text;
					tbl.Cells[3,8].Style.FontBold = false;
					tbl.Cells[3,8].Style.TextAlignHorz = AlignHorzEnum.Center;

					// row 4
					tbl.Cells[4,0].Text = "CF I:";
					tbl.Cells[4,0].Style.FontBold = true;
					tbl.Cells[4,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[4,1].Text = txtCFI1.Text;
					tbl.Cells[4,1].Style.FontBold = false;
					tbl.Cells[4,1].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[4,2].Text = txtCFI2.Text;
					tbl.Cells[4,2].Style.FontBold = false;
					tbl.Cells[4,2].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[4,3].Text = txtCFI3.Text;
					tbl.Cells[4,3].Style.FontBold = false;
					tbl.Cells[4,3].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[4,4].Text = "PF:";
					tbl.Cells[4,4].Style.FontBold = true;
					tbl.Cells[4,4].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[4,5].Text = txtPF1.Text;
					tbl.Cells[4,5].Style.FontBold = false;
					tbl.Cells[4,5].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[4,6].Text = txtPF2.Text;
					tbl.Cells[4,6].Style.FontBold = false;
					tbl.Cells[4,6].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[4,7].Text = txtPF3.Text;
					tbl.Cells[4,7].Style.FontBold = false;
					tbl.Cells[4,7].Style.TextAlignHorz = AlignHorzEnum.Center;

					tbl.Cells[4,8].Text = txtTotalPF.Text;
					tbl.Cells[4,8].Style.FontBold = false;
					tbl.Cells[4,8].Style.TextAlignHorz = AlignHorzEnum.Center;

					// Centres the table horizontally; "prev.bottom" places it directly below the
					// "Power:" label.
					tbl.X = "(page.width - self.width) / 2";
					tbl.Y = "prev.bottom"; 

					body.Children.Add(tbl);
				}
				else if (m_DisplayType == InfoTypeEnum.SYMM_COMP)
				{
					// Adds the same 1in allowance as the power table, since this table also has 5
					// rows.
					bodyHeight = bodyHeight + 1;  // Data extends 1" down

					// Label the table
					RenderText lbl111 = new RenderText("Symmetrical Components:",new Font("Microsoft Sans Serif", 10, FontStyle.Regular));
					lbl111.X = "next.left + 0.1in";
					lbl111.Y = "0";
					body.Children.Add(lbl111);

					// define a table
					RenderTable tbl = new RenderTable(5,13); //5 rows and 13 columns
					// 7in over 13 columns, in four groups of label, magnitude and angle: columns
					// 0–2 for VA to VC, 3–5 for IA to IC, 7–9 for V1, V2 and V0, and 10–12 for I1,
					// I2 and I0. Column 6 is never written and acts as a gap.
					tbl.Width = "7.0in";        // sets width for table

					tbl.Style.Borders.All = new LineDef( new Unit( 1, UnitTypeEnum.Pixel ), Color.Black );

					// One alignment shared by headings and values; the row labels stay
					// right-aligned.
					AlignHorzEnum cellAllign = AlignHorzEnum.Center;

					// row 0
					tbl.Cells[0,1].Text = "mag";
					// Only magnitude and angle columns get headings; the label columns and the gap
					// column stay blank in row 0.
					tbl.Cells[0,1].Style.FontBold = true;
					tbl.Cells[0,1].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,2].Text = "angle";
					tbl.Cells[0,2].Style.FontBold = true;
					tbl.Cells[0,2].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,4].Text = "mag";
					tbl.Cells[0,4].Style.FontBold = true;
					tbl.Cells[0,4].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,5].Text = "angle";
					tbl.Cells[0,5].Style.FontBold = true;
					tbl.Cells[0,5].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,8].Text = "mag";
					tbl.Cells[0,8].Style.FontBold = true;
					tbl.Cells[0,8].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,9].Text = "angle";
					tbl.Cells[0,9].Style.FontBold = true;
					tbl.Cells[0,9].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,11].Text = "mag";
					tbl.Cells[0,11].Style.FontBold = true;
					tbl.Cells[0,11].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,12].Text = "angle";
					tbl.Cells[0,12].Style.FontBold = true;
					tbl.Cells[0,12].Style.TextAlignHorz = cellAllign;



					// row 1
					tbl.Cells[1,0].Text = "VA:";
					tbl.Cells[1,0].Style.FontBold = true;
					tbl.Cells[1,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[1,1].Text = txtVAMag.Text;
					tbl.Cells[1,1].Style.FontBold = false;
					tbl.Cells[1,1].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,2].Text = txtVAAngle.Text;
					tbl.Cells[1,2].Style.FontBold = false;
					tbl.Cells[1,2].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,3].Text = "IA:";
					tbl.Cells[1,3].Style.FontBold = true;
					tbl.Cells[1,3].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[1,4].Text = txtIAMag.Text;
					tbl.Cells[1,4].Style.FontBold = false;
					tbl.Cells[1,4].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,5].Text = txtIAAngle.Text;
					tbl.Cells[1,5].Style.FontBold = false;
					tbl.Cells[1,5].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,7].Text = "V1:";
					tbl.Cells[1,7].Style.FontBold = true;
					tbl.Cells[1,7].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[1,8].Text = txtV1Mag.Text;
					tbl.Cells[1,8].Style.FontBold = false;
					tbl.Cells[1,8].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,9].Text = txtV1Angle.Text;
					tbl.Cells[1,9].Style.FontBold = false;
					tbl.Cells[1,9].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,10].Text = "I1:";
					tbl.Cells[1,10].Style.FontBold = true;
					tbl.Cells[1,10].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[1,11].Text = txtI1Mag.Text;
					tbl.Cells[1,11].Style.FontBold = false;
					tbl.Cells[1,11].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,12].Text = txtI1Angle.Text;
					tbl.Cells[1,12].Style.FontBold = false;
					tbl.Cells[1,12].Style.TextAlignHorz = cellAllign;


					// row 2
					tbl.Cells[2,0].Text = "VB:";
					tbl.Cells[2,0].Style.FontBold = true;
					tbl.Cells[2,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[2,1].Text = txtVBMag.Text;
					tbl.Cells[2,1].Style.FontBold = false;
					tbl.Cells[2,1].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,2].Text = txtVBAngle.Text;
					tbl.Cells[2,2].Style.FontBold = false;
					tbl.Cells[2,2].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,3].Text = "IB:";
					tbl.Cells[2,3].Style.FontBold = true;
					tbl.Cells[2,3].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[2,4].Text = txtIBMag.Text;
					tbl.Cells[2,4].Style.FontBold = false;
					tbl.Cells[2,4].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,5].Text = txtIBAngle.Text;
					tbl.Cells[2,5].Style.FontBold = false;
					tbl.Cells[2,5].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,7].Text = "V2:";
					tbl.Cells[2,7].Style.FontBold = true;
					tbl.Cells[2,7].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[2,8].Text = txtV2Mag.Text;
					tbl.Cells[2,8].Style.FontBold = false;
					tbl.Cells[2,8].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,9].Text = txtV2Angle.Text;
					tbl.Cells[2,9].Style.FontBold = false;
					tbl.Cells[2,9].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,10].Text = "I2:";
					tbl.Cells[2,10].Style.FontBold = true;
					tbl.Cells[2,10].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[2,11].Text = txtI2Mag.Text;
					tbl.Cells[2,11].Style.FontBold = false;
					tbl.Cells[2,11].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,12].Text = txtI2Angle.Text;
					tbl.Cells[2,12].Style.FontBold = false;
					tbl.Cells[2,12].Style.TextAlignHorz = cellAllign;


					// row 3
					tbl.Cells[3,0].Text = "VC:";
					tbl.Cells[3,0].Style.FontBold = true;
					tbl.Cells[3,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[3,1].Text = txtVCMag.Text;
					tbl.Cells[3,1].Style.FontBold = false;
					tbl.Cells[3,1].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,2].Text = txtVCAngle.Text;
					tbl.Cells[3,2].Style.FontBold = false;
					tbl.Cells[3,2].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,3].Text = "IC:";
					tbl.Cells[3,3].Style.FontBold = true;
					tbl.Cells[3,3].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[3,4].Text = txtICMag.Text;
					tbl.Cells[3,4].Style.FontBold = false;
					tbl.Cells[3,4].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,5].Text = txtICAngle.Text;
					tbl.Cells[3,5].Style.FontBold = false;
					tbl.Cells[3,5].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,7].Text = "V0:";
					tbl.Cells[3,7].Style.FontBold = true;
					tbl.Cells[3,7].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[3,8].Text = txtV0Mag.Text;
					tbl.Cells[3,8].Style.FontBold = false;
					tbl.Cells[3,8].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,9].Text = txtV0Angle.Text;
					tbl.Cells[3,9].Style.FontBold = false;
					tbl.Cells[3,9].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,10].Text = "I0:";
					tbl.Cells[3,10].Style.FontBold = true;
					tbl.Cells[3,10].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[3,11].Text = txtI0Mag.Text;
					tbl.Cells[3,11].Style.FontBold = false;
					tbl.Cells[3,11].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,12].Text = txtI0Angle.Text;
					tbl.Cells[3,12].Style.FontBold = false;
					tbl.Cells[3,12].Style.TextAlignHorz = cellAllign;


					// row 4
					tbl.Cells[4,4].Text = "V Imb:";
					tbl.Cells[4,4].Style.FontBold = true;
					tbl.Cells[4,4].Style.TextAlignHorz = AlignHorzEnum.Right;

					// Row 4 fills only columns 4–5 and 7–8. The imbalance values are left-aligned
					// with a leading space instead of centred like the rest of the table.
					tbl.Cells[4,5].Text = " "+txtVImbalance.Text;
					tbl.Cells[4,5].Style.FontBold = false;
					tbl.Cells[4,5].Style.TextAlignHorz = AlignHorzEnum.Left;

					

					tbl.Cells[4,7].Text = "I Imb:";
					tbl.Cells[4,7].Style.FontBold = true;
					tbl.Cells[4,7].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[4,8].Text = " "+txtIImbalance.Text;
					tbl.Cells[4,8].Style.FontBold = false;
					tbl.Cells[4,8].Style.TextAlignHorz = AlignHorzEnum.Left;
					// Centred below its label in the same way as the power table.
					tbl.X = "(page.width - self.width) / 2";
					tbl.Y = "prev.bottom"; 




					body.Children.Add(tbl);
				}
				else if (m_DisplayType == InfoTypeEnum.DC)
				{
					// Only 0.75in is added for this 4-row table, against 1in for the 5-row tables.
					bodyHeight = bodyHeight + 0.75f;  // Data has one entry that goes to 0.75", plus margin = 1.0

					// Label the table
					RenderText lbl111 = new RenderText("DC:",new Font("Microsoft Sans Serif", 10, FontStyle.Regular));
					lbl111.X = "next.left + 0.1in";
					lbl111.Y = "0";
					body.Children.Add(lbl111);

					// define a table
					RenderTable tbl = new RenderTable(4,5); //4 rows and 5 columns
					// 3.5in over 5 columns: a label column, three voltage columns and one current
					// column.
					tbl.Width = "3.5in";        // sets width for table

					tbl.Style.Borders.All = new LineDef( new Unit( 1, UnitTypeEnum.Pixel ), Color.Black );

					AlignHorzEnum cellAllign = AlignHorzEnum.Center;

					// row 0
					tbl.Cells[0,1].Text = "V1";
					tbl.Cells[0,1].Style.FontBold = true;
					tbl.Cells[0,1].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,2].Text = "V2";
					tbl.Cells[0,2].Style.FontBold = true;
					tbl.Cells[0,2].Style.TextAlignHorz = cellAllign;

					tbl.Cells[0,3].Text = "V3";
					tbl.Cells[0,3].Style.FontBold = true;
					tbl.Cells[0,3].Style.TextAlignHorz = cellAllign;

					// The current column holds the single current value for each row, including
					// its ripple in row 3.
					tbl.Cells[0,4].Text = "Curr";
					tbl.Cells[0,4].Style.FontBold = true;
					tbl.Cells[0,4].Style.TextAlignHorz = cellAllign;

					// row 1
					tbl.Cells[1,0].Text = "Avg:";
					tbl.Cells[1,0].Style.FontBold = true;
					tbl.Cells[1,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[1,1].Text = txtL1DCVAvg.Text;
					tbl.Cells[1,1].Style.FontBold = false;
					tbl.Cells[1,1].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,2].Text = txtL2DCVAvg.Text;
					tbl.Cells[1,2].Style.FontBold = false;
					tbl.Cells[1,2].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,3].Text = txtL3DCVAvg.Text;
					tbl.Cells[1,3].Style.FontBold = false;
					tbl.Cells[1,3].Style.TextAlignHorz = cellAllign;

					tbl.Cells[1,4].Text = txtDCAAvg.Text;
					tbl.Cells[1,4].Style.FontBold = false;
					tbl.Cells[1,4].Style.TextAlignHorz = cellAllign;

					// row 2
					tbl.Cells[2,0].Text = "RMS:";
					tbl.Cells[2,0].Style.FontBold = true;
					tbl.Cells[2,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[2,1].Text = txtL1DCVRMS.Text;
					tbl.Cells[2,1].Style.FontBold = false;
					tbl.Cells[2,1].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,2].Text = txtL2DCVRMS.Text;
					tbl.Cells[2,2].Style.FontBold = false;
					tbl.Cells[2,2].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,3].Text = txtL3DCVRMS.Text;
					tbl.Cells[2,3].Style.FontBold = false;
					tbl.Cells[2,3].Style.TextAlignHorz = cellAllign;

					tbl.Cells[2,4].Text = txtDCARMS.Text;
					tbl.Cells[2,4].Style.FontBold = false;
					tbl.Cells[2,4].Style.TextAlignHorz = cellAllign;

					// row 3
					tbl.Cells[3,0].Text = "Ripple%:";
					tbl.Cells[3,0].Style.FontBold = true;
					tbl.Cells[3,0].Style.TextAlignHorz = AlignHorzEnum.Right;

					tbl.Cells[3,1].Text = txtL1VRipple.Text;
					tbl.Cells[3,1].Style.FontBold = false;
					tbl.Cells[3,1].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,2].Text = txtL2VRipple.Text;
					tbl.Cells[3,2].Style.FontBold = false;
					tbl.Cells[3,2].Style.TextAlignHorz = cellAllign;

					tbl.Cells[3,3].Text = txtL3VRipple.Text;
					tbl.Cells[3,3].Style.FontBold = false;
					tbl.Cells[3,3].Style.TextAlignHorz = cellAllign;

					// The current column's ripple comes from txtL1ARipple, unlike the per-line
					// voltage ripples beside it.
					tbl.Cells[3,4].Text = txtL1ARipple.Text;
					tbl.Cells[3,4].Style.FontBold = false;
					tbl.Cells[3,4].Style.TextAlignHorz = cellAllign;

					tbl.X = "(page.width - self.width) / 2";
					tbl.Y = "prev.bottom"; 

					body.Children.Add(tbl);

				}
			}
			// Comment should show on report
			if (m_PrintSetupReg.m_EnableComment)
			{
				// Label the comment
				sitefont= new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
				// "prev.bottom" stacks the heading under whichever table was added, or at the top
				// of the body when there is none.
				RenderText myTextLabel = new RenderText("Comments:",sitefont,AlignHorzEnum.Left);
				myTextLabel.Y = "prev.bottom";
				body.Children.Add(myTextLabel);

				normfont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
				// The comment text comes from the print setup settings, not from the snapshot.
				RenderText t1 = new RenderText(m_PrintSetupReg.m_RepComment, normfont);
				t1.Width = "page.width";
				// A fixed 0.4in box that, with the heading, fills most of the 0.5in added to
				// bodyHeight for the comment.
				t1.Height = "0.4in";
				// 1mm side padding keeps the text off the box's border lines.
				t1.Style.Padding.Left = new C1.C1Preview.Unit( 1, C1.C1Preview.UnitTypeEnum.Millimeter );
				t1.Style.Padding.Right = new C1.C1Preview.Unit( 1, C1.C1Preview.UnitTypeEnum.Millimeter );
				t1.Style.Borders.All = new LineDef( new Unit( 1, UnitTypeEnum.Pixel ), Color.Black );

				t1.Y = "prev.bottom";

				body.Children.Add(t1);

			}


			// Add footer
			Font  copyright = new Font ("Microsoft Sans Serif", 10, FontStyle.Regular);
			// The footer is always the last child of the body and is covered by the initial 0.25in
			// of bodyHeight.
			RenderText footerText  = new RenderText("Copyright © 1996 Example Metering, Inc.", copyright, AlignHorzEnum.Left);
			footerText.Y = "prev.bottom";
			body.Children.Add(footerText);

			// set body height
			body.Height = bodyHeight.ToString()+"in";  



			//--------------------- compare the heights of rendered pages to the printed pages size --------
			float dpiY = 96.0f;				
			// The chart height is the page height minus the top and bottom margins, the estimated
			// header and body heights, and two 100-point allowances. Each term is converted to
			// document units at 96 dpi so they can be subtracted. For example, an 11in page with a
			// 1in header and 1.75in body leaves 11 − 1 − 1 − 1.75 − 2.78 ≈ 4.47in. One 100-point
			// allowance matches the spacer rendered later.
			double pageHeightPx;
			double pageWidthPx;
			
			// We need the page height
			pageHeightPx = ( pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Document,dpiY))
				-(pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Document,dpiY))
				-(pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Document,dpiY))
				-(header.Height.ConvertUnit(UnitTypeEnum.Document,dpiY))
				-(body.Height.ConvertUnit(UnitTypeEnum.Document,dpiY))
				-((new C1.C1Preview.Unit(100,UnitTypeEnum.Point)).ConvertUnit(UnitTypeEnum.Document,dpiY))
				-((new C1.C1Preview.Unit(100,UnitTypeEnum.Point)).ConvertUnit(UnitTypeEnum.Document,dpiY));

			// The chart width is the page width minus the side margins; for example, an 8.5in page
			// gives 7.5in.
			pageWidthPx  = ( pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Document,dpiY))
				-(pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Document,dpiY))
				-(pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Document,dpiY));

			// Must run before GetImage below, because it sizes and draws m_PrintChart, whose Paint
			// handler was attached when the chart was created at the top.
			RenderChart(m_PrintChart, pageWidthPx, pageHeightPx);

			RenderArea link = new RenderArea();
			// The chart area is named "Charts".
			link.Name = "Charts";
			RenderImage rendOverviewChart = new RenderImage();
			rendOverviewChart.Width = "page.Width";
			// Captures the chart as drawn by RenderChart; any later change to m_PrintChart would
			// not reach the report.
			rendOverviewChart.Image=m_PrintChart.GetImage();
			rendOverviewChart.Style.Borders.All = new LineDef( new Unit( 1, UnitTypeEnum.Pixel ), Color.Black );
	
			link.Children.Add(rendOverviewChart);
			
			// The output order is fixed: header, chart, spacer, body. The chart height above
			// assumes exactly this stacking.
			pd.RenderBlock(header);
			pd.RenderBlock(link);

			RenderText reportSpacer = new RenderText("");
			// Its 100-point height is one of the two 100-point allowances subtracted from the
			// chart height, so changing either one alone changes how much fits on the page.
			reportSpacer.Height = new C1.C1Preview.Unit(100,UnitTypeEnum.Point);
			pd.RenderBlock(reportSpacer);

			pd.RenderBlock(body);
			// Closes the document started by StartDoc; nothing is added to pd after this.
			pd.EndDoc();

			// The result is always 0; failures surface only as exceptions.
			return 0;
		}
	}
}
