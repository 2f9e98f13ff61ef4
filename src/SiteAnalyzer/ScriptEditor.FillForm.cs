/*
 * Lays out and fills a report-script editor form, and writes the user's edits back into the
 * selected page of m_ReportScript. FormatGrid rebuilds the page grid from m_ReportScriptTable.
 * FillForm runs FillPageConfig, which copies the page at m_Idx into the controls, and then
 * DrawForm, which shows the option group that matches that page's type. m_GridInit keeps DrawForm
 * from running while the grid is being rebuilt. m_DisableUpdate keeps change handlers from writing
 * back while controls are being filled. Registry values hold the script path, PNG mode and grid
 * sort settings, and script files are loaded and saved in the site directory.
 */
using System;
using System.IO;
using System.Xml.Serialization;
 
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using Microsoft.Win32;


namespace SiteAnalyzer
{
	public partial class ScriptEditor: Form
	{
		void FormatGrid()
		{
			// DrawForm checks this flag and returns at once, so layout work is skipped until the
			// grid is fully rebuilt; the flag is cleared at the end of this method.
			m_GridInit = true;

			gridScript.Clear(ClearFlags.Content);
			
			gridScript.DrawMode = DrawModeEnum.OwnerDraw;
			// All columns are dropped before binding, and Cols[0] to Cols[4] are indexed below, so
			// the bound table must leave at least five columns or the indexing throws.
			gridScript.Cols.RemoveRange(0,gridScript.Cols.Count);
			gridScript.Cols.Add(4);
			gridScript.DataSource = m_ReportScriptTable;
			gridScript.AllowEditing = true;
			gridScript.AllowDragging = AllowDraggingEnum.None;
			gridScript.AllowResizing = AllowResizingEnum.None;
			gridScript.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;

		    gridScript.Rows[0].Visible = true;			
			
			Font BoldFont = new Font(gridScript.Cols[0].StyleDisplay.Font,FontStyle.Bold);
			gridScript.Rows[0].StyleDisplay.Font = BoldFont;
			gridScript.Rows[0].StyleDisplay.TextAlign = TextAlignEnum.CenterCenter;				

			// The grid width is built from the visible columns plus one pixel each:
			// (80+1)+(220+1)+(20+1)+(20+1) = 344, plus the vertical scroll bar width; hidden
			// column 4 adds nothing.
			int fullwidth = 0;

            gridScript.Cols[0].AllowEditing = false;
            gridScript.Cols[0].AllowSorting = true;			
			gridScript.Cols[0].Width = 80;
			gridScript.Cols[0].Caption = "Type";
			fullwidth += gridScript.Cols[0].Width + 1;

            gridScript.Cols[1].AllowEditing = false;
            gridScript.Cols[1].AllowSorting = true;			
			gridScript.Cols[1].Width = 220;
			gridScript.Cols[1].Caption = "Filename";
			fullwidth += gridScript.Cols[1].Width + 1;

            gridScript.Cols[2].AllowEditing = true;
            gridScript.Cols[2].AllowSorting = true;			
			gridScript.Cols[2].Width = 20;
			gridScript.Cols[2].Caption = "";
			fullwidth += gridScript.Cols[2].Width + 1;

            gridScript.Cols[3].AllowEditing = false;
            gridScript.Cols[3].AllowSorting = true;			
			gridScript.Cols[3].Width = 20;
			gridScript.Cols[3].Caption = "";
			fullwidth += gridScript.Cols[3].Width + 1;

            gridScript.Cols[4].Visible = false;

			fullwidth += SystemInformation.VerticalScrollBarWidth;		// account for vertical scroll bar
			gridScript.Width = fullwidth;

			// A sort order of 0 means ascending and any other value means descending; column and
			// order come from the static fields that GetSortSettings loads.
			if (m_ScriptSortOrder == 0)
				gridScript.Sort(SortFlags.Ascending, m_ScriptSortCol);
			else
				gridScript.Sort(SortFlags.Descending, m_ScriptSortCol);

			m_GridInit = false;
		}

		void DrawForm()
		{
			// No layout is done before a script is loaded or while FormatGrid is rebuilding the
			// grid.
			if (m_ReportScript == null)
				return;

			if (m_GridInit)
				return;

			// Site, client and site company fields can be edited only when the site info reports
			// itself editable.
			edSite.Enabled = MainForm.m_SiteInfo.Editable();
			edClientCo.Enabled = MainForm.m_SiteInfo.Editable();
			edSiteCo.Enabled = MainForm.m_SiteInfo.Editable();
            this.Text = MainForm.m_SiteInfo.m_Site;

			// In PNG mode the script setup group is hidden and the reports-path group moves into
			// its place, with the Word file group 10 pixels below it. The label reads Prefix
			// instead of Postfix.
			if (m_PNGmode)
			{
				grpScriptSetup.Visible = false;
				grpReportsPath.Location = grpScriptSetup.Location;
				grpWordFile.Visible = true;
				grpWordFile.Location = new Point(grpReportsPath.Location.X, grpReportsPath.Location.Y + grpReportsPath.Height + 10 );
				grpWaveforms.Visible = false;

				butSelectComment.Visible = false;

                labPostFix.Text = "Prefix:";
			}
			else
			{
				grpScriptSetup.Visible = true;
				// Outside PNG mode the reports-path group sits 10 pixels below the script setup
				// group.
				grpReportsPath.Location = new Point(grpScriptSetup.Location.X, grpScriptSetup.Location.Y + grpScriptSetup.Height + 10 );
				grpWordFile.Visible = false;
				grpWaveforms.Visible = true;

				butSelectComment.Visible = true;

                labPostFix.Text = "Postfix:";
			}
			
			// File-type specific layout is applied before the page groups are chosen.
			ConfigForFileType();

			// An index outside pagelist, such as the -1 that FillPageConfig sets for an empty
			// list, hides every page group and the file name fields.
			if (m_Idx >= m_ReportScript.pagelist.Count || m_Idx < 0)	// clear GUI if no idx
			{
				grpVolts.Visible = false;
				grpCurrent.Visible = false;
				grpFreq.Visible = false;
				grpTHD.Visible = false;
				grpPower.Visible = false;
				grpCBEMA.Visible = false;
				grpComment.Visible = false;
				labFName.Visible = false;
				edFName.Visible = false;
			}
			else
			{
				// Groups are picked by exact runtime type, so at most one page group is visible
				// and a derived page type would match none.
				if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.RMSVoltsPage))
					grpVolts.Visible = true;
				else
					grpVolts.Visible = false;
				grpCurrent.Visible = m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.RMSCurrentPage);
				
				if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.ACFreqPage))
					grpFreq.Visible = true;
				else
					grpFreq.Visible = false;
				grpTHD.Visible = m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.THDPage);
				grpPower.Visible = m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.PowerPage);
				grpCBEMA.Visible = m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.ITICBEMAPage);
				grpComment.Visible = true;

				labFName.Visible = true;
				edFName.Visible = true;
			}				

			// The else-if chain casts the page to the type of whichever group was made visible
			// above. Multi mode shows the channel checkboxes and hides the radio buttons, single
			// mode does the reverse, and automatic Y axis disables the manual min/max boxes.
			if (grpVolts.Visible)
			{
				ScriptReportDefs.RMSVoltsPage rp = (ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx];
				for (int i=0;i<m_VRMSCheckBoxes.Count;i++)
				{
					if (rp.multi)
						m_VRMSCheckBoxes[i].Visible = true;
					else
						m_VRMSCheckBoxes[i].Visible = false;
				}
				for (int i=0;i<m_VRMSRadioButtons.Count;i++)
				{
					if (!rp.multi)
						m_VRMSRadioButtons[i].Visible = true;
					else
						m_VRMSRadioButtons[i].Visible = false;
				}
				if (rp.yaxisauto)
				{
					edVRMSYMin.Enabled = false;
					edVRMSYMax.Enabled = false;
				}
				else
				{
					edVRMSYMin.Enabled = true;
					edVRMSYMax.Enabled = true;
				}
			}
			else if (grpCurrent.Visible)
			{
				if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.RMSCurrentPage))
				{
					ScriptReportDefs.RMSCurrentPage rp = (ScriptReportDefs.RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
					for (int i=0;i<m_CRMSCheckBoxes.Count;i++)
					{
						if (rp.multi)
							m_CRMSCheckBoxes[i].Visible = true;
						else
							m_CRMSCheckBoxes[i].Visible = false;
					}
					for (int i=0;i<m_CRMSRadioButtons.Count;i++)
					{
						if (!rp.multi)
							m_CRMSRadioButtons[i].Visible = true;
						else
							m_CRMSRadioButtons[i].Visible = false;
					}
					if (rp.yaxisauto)
					{
						edCRMSYMin.Enabled = false;
						edCRMSYMax.Enabled = false;
					}
					else
					{
						edCRMSYMin.Enabled = true;
						edCRMSYMax.Enabled = true;
					}
				}
			}
			else if (grpFreq.Visible)
			{
				ScriptReportDefs.ACFreqPage rp = (ScriptReportDefs.ACFreqPage)m_ReportScript.pagelist[m_Idx];
				if (rp.yaxisauto)
				{
					edFreqYMin.Enabled = false;
					edFreqYMax.Enabled = false;
				}
				else
				{
					edFreqYMin.Enabled = true;
					edFreqYMax.Enabled = true;
				}
			}
			else if (grpTHD.Visible)
			{
				ScriptReportDefs.THDPage rp = (ScriptReportDefs.THDPage)m_ReportScript.pagelist[m_Idx];
				// THD pages have separate automatic flags for the voltage and current Y axes, and
				// each flag disables only its own pair of boxes.
				if (rp.voltyaxisauto)
				{
					edTHDVoltYMin.Enabled = false;
					edTHDVoltYMax.Enabled = false;
				}
				else
				{
					edTHDVoltYMin.Enabled = true;
					edTHDVoltYMax.Enabled = true;
				}
				if (rp.curryaxisauto)
				{
					edTHDCurrYMin.Enabled = false;
					edTHDCurrYMax.Enabled = false;
				}
				else
				{
					edTHDCurrYMin.Enabled = true;
					edTHDCurrYMax.Enabled = true;
				}
				// The button caption reflects the page's current THD display mode.
				if (rp.rmsmode)
					butRMS.Text = "RMS";
				else
					butRMS.Text = "Percent";
			}
			else if (grpPower.Visible)
			{
				ScriptReportDefs.PowerPage rp = (ScriptReportDefs.PowerPage)m_ReportScript.pagelist[m_Idx];
				// Power pages have two Y axes, each with its own automatic flag and min/max pair.
				if (rp.y1axisauto)
				{
					edPowerY1Min.Enabled = false;
					edPowerY1Max.Enabled = false;
				}
				else
				{
					edPowerY1Min.Enabled = true;
					edPowerY1Max.Enabled = true;
				}
				if (rp.y2axisauto)
				{
					edPowerY2Min.Enabled = false;
					edPowerY2Max.Enabled = false;
				}
				else
				{
					edPowerY2Min.Enabled = true;
					edPowerY2Max.Enabled = true;
				}
			}
			else if (grpCBEMA.Visible)
			{
				ScriptReportDefs.ITICBEMAPage rp = (ScriptReportDefs.ITICBEMAPage)m_ReportScript.pagelist[m_Idx];
				// A full-zoom CBEMA page ignores the manual percent and duration limits, so all
				// four boxes are disabled.
				if (rp.zoomfull)
				{
					txtCBEMAPercMin.Enabled = false;
					txtCBEMAPercMax.Enabled = false;
					txtCBEMADurMin.Enabled = false;
					txtCBEMADurMax.Enabled = false;
				}
				else
				{
					txtCBEMAPercMin.Enabled = true;
					txtCBEMAPercMax.Enabled = true;
					txtCBEMADurMin.Enabled = true;
					txtCBEMADurMax.Enabled = true;
				}
			}
		}

		// registry entry to remember if PNG was last active
		private void GetRegistryVals()
		{
			// When the value is absent the default "" is returned, so the path is empty until one
			// is saved.
			m_ScriptPath = (string)Registry.GetValue(MainForm.ProgKey,SCRIPT_PATH,"");
			
			// Only in-house runs read the stored PNG mode, where 0 means off and any other number
			// means on; all other runs force PNG mode on.
			if (MainForm.m_InHouse)
			{
				int i = (int)Registry.GetValue(MainForm.ProgKey,REG_PNG_MODE,0);
				if (i == 0)
					m_PNGmode = false;
				else
					m_PNGmode = true;
			}
			else
				m_PNGmode = true;		// PNG if out in the field
		}

		// registry entry to remember if PNG was last active
		private void SaveRegistryVals()
		{
			// The PNG mode is stored as 1 or 0, the form GetRegistryVals reads back.
			Registry.SetValue(MainForm.ProgKey,SCRIPT_PATH,m_ScriptPath);
			int i = 0;
			if (m_PNGmode)
				i = 1;
			Registry.SetValue(MainForm.ProgKey,REG_PNG_MODE,i);
		}
		
		// initialize the GUI
		private void InitForm()
		{
			// Each multi-channel checkbox is placed on its radio button, so DrawForm's visibility
			// swap shows one set in the same spots. The radio lists must be at least as long as
			// the checkbox lists.
			for (int i=0;i<m_VRMSCheckBoxes.Count;i++)
				m_VRMSCheckBoxes[i].Location = m_VRMSRadioButtons[i].Location;
			for (int i=0;i<m_CRMSCheckBoxes.Count;i++)
				m_CRMSCheckBoxes[i].Location = m_CRMSRadioButtons[i].Location;
			// Current and frequency groups share the volts group's position; DrawForm shows only
			// one of them at a time.
			grpCurrent.Location = grpVolts.Location;
			grpFreq.Location = grpVolts.Location;

			DrawForm();
		}

		// fill the form controls with the current page config
		private void FillPageConfig()
		{
			// A negative index means no page is selected, and the controls are left as they are.
			if (m_Idx < 0)
				return;

			// An index past the end falls back to page 0, or to -1 with nothing filled when the
			// list is empty.
			if  (m_Idx >= m_ReportScript.pagelist.Count)
			{
				if (m_ReportScript.pagelist.Count > 0)
					m_Idx = 0;
				else
				{
					m_Idx = -1;
					return;
				}
			}
			
			// Setting control values below raises their change handlers; each of those returns
			// while this flag is set, so nothing is written back to the page and LinkPages does
			// not run.
			m_DisableUpdate = true;

			if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.RMSVoltsPage))
			{
				ScriptReportDefs.RMSVoltsPage rp = (ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx];
				if (rp.multi)
				{
					for (int i=0;i<m_VRMSCheckBoxes.Count;i++)
					{
						// Channels are numbered from 1, so checkbox i stands for channel i+1;
						// channels {1,3} check boxes 0 and 2.
						m_VRMSCheckBoxes[i].Checked = rp.channels.Contains(i+1);
					}
				}
				else
				{
					// Single-channel mode needs exactly one channel, so any other count is
					// rewritten to channel 1 in the page itself. The radio button index is then
					// channel - 1, so channel 5 selects radio 4.
					if (rp.channels.Count != 1)
					{
						rp.channels.Clear();
						rp.channels.Add(1);
					}
					m_VRMSRadioButtons[rp.channels[0]-1].Checked = true;
				}
				chkVRMSMulti.Checked = rp.multi;
				chkVRMSMin.Checked = rp.min;
				chkVRMSMax.Checked = rp.max;
				chkVRMSAvg.Checked = rp.avg;
				chkVRMSYAuto.Checked = rp.yaxisauto;
				edVRMSYMin.Text = rp.yaxismin;
				edVRMSYMax.Text = rp.yaxismax;
				edVRMSYMin.Text = rp.yaxismin;
				edVRMSYMax.Text = rp.yaxismax;
			}
			else if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.RMSCurrentPage))
			{
				ScriptReportDefs.RMSCurrentPage rp = (ScriptReportDefs.RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
				if (rp.multi)
				{
					for (int i=0;i<m_CRMSCheckBoxes.Count;i++)
					{
						m_CRMSCheckBoxes[i].Checked = rp.channels.Contains(i+1);
					}
				}
				else
				{
					// Same single-channel rule as for volts pages, here using the current radio
					// buttons.
					if (rp.channels.Count != 1)
					{
						rp.channels.Clear();
						rp.channels.Add(1);
					}
					m_CRMSRadioButtons[rp.channels[0]-1].Checked = true;
				}
				chkCRMSMulti.Checked = rp.multi;
				chkCRMSMin.Checked = rp.min;
				chkCRMSMax.Checked = rp.max;
				chkCRMSAvg.Checked = rp.avg;
				chkCRMSYAuto.Checked = rp.yaxisauto;
				edCRMSYMin.Text = rp.yaxismin;
				edCRMSYMax.Text = rp.yaxismax;
				edCRMSYMin.Text = rp.yaxismin;
				edCRMSYMax.Text = rp.yaxismax;
			}
			else if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.ACFreqPage))
			{
				ScriptReportDefs.ACFreqPage rp = (ScriptReportDefs.ACFreqPage)m_ReportScript.pagelist[m_Idx];
				// Frequency pages have no multi mode; every channel checkbox is set from the
				// 1-based channel list.
				for (int i=0;i<m_ACFreqCheckBoxes.Count;i++)
				{
					m_ACFreqCheckBoxes[i].Checked = rp.channels.Contains(i+1);
				}
				chkFreqYAuto.Checked = rp.yaxisauto;
				edFreqYMin.Text = rp.yaxismin;
				edFreqYMax.Text = rp.yaxismax;
			}
			else if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.THDPage))
			{
				ScriptReportDefs.THDPage rp = (ScriptReportDefs.THDPage)m_ReportScript.pagelist[m_Idx];
				for (int i=0;i<m_THDCheckBoxes.Count;i++)
				{
					m_THDCheckBoxes[i].Checked = rp.channels.Contains(i+1);
				}
				chkTHDOdd.Checked = rp.odd;
				chkTHDEven.Checked = rp.even;
				chkTHDTotal.Checked = rp.total;
				chkTHDMax.Checked = rp.max;
				chkTHDVoltYAuto.Checked = rp.voltyaxisauto;
                edTHDVoltYMin.Text = rp.voltyaxismin;
				edTHDVoltYMax.Text = rp.voltyaxismax;
				chkTHDCurrYAuto.Checked = rp.curryaxisauto;
				edTHDCurrYMin.Text = rp.curryaxismin;
				edTHDCurrYMax.Text = rp.curryaxismax;
			}
			else if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.PowerPage))
			{
				ScriptReportDefs.PowerPage rp = (ScriptReportDefs.PowerPage)m_ReportScript.pagelist[m_Idx];

				cmbPowerChart.Text = rp.powerchart;
				// The kWh rate is shown with two decimals, so 0.1 appears as "0.10".
				edPowerDemandInt.Text = rp.demandint.ToString();
				edPowerKWHRate.Text = rp.kwhrate.ToString("0.00");

				chkPowerY1Auto.Checked = rp.y1axisauto;
				edPowerY1Min.Text = rp.y1axismin;
				edPowerY1Max.Text = rp.y1axismax;
				chkPowerY2Auto.Checked = rp.y2axisauto;
				edPowerY2Min.Text = rp.y2axismin;
				edPowerY2Max.Text = rp.y2axismax;
			}
			else if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.ITICBEMAPage))
			{
				ScriptReportDefs.ITICBEMAPage rp = (ScriptReportDefs.ITICBEMAPage)m_ReportScript.pagelist[m_Idx];
				
				for (int i=0;i<m_CBEMACheckBoxes.Count;i++)
					m_CBEMACheckBoxes[i].Checked = rp.channels.Contains(i+1);

				chkCBEMAZoomFull.Checked = rp.zoomfull;
				chkCBEMA_ColorCoded.Checked = rp.colorcoded;
				chkCBEMA_FilterSubCycle.Checked = rp.filtersubsags;
				cmbCBEMAChartType.Text = rp.charttype;
				// Percent limits and maximum duration use one decimal. Minimum duration uses four,
				// so a value such as 0.0083 is not rounded to 0.0.
				txtCBEMAPercMin.Text = rp.zoompnommin.ToString("0.0");
				txtCBEMAPercMax.Text = rp.zoompnommax.ToString("0.0");
				txtCBEMADurMin.Text = rp.zoomdurmin.ToString("0.0000");
				txtCBEMADurMax.Text = rp.zoomdurmax.ToString("0.0");
			}

			// These fields are shared by every page type. An orientation of 0 means landscape and
			// any other value means portrait.
			edFName.Text = m_ReportScript.pagelist[m_Idx].fname;
			chkEnableComment.Checked = m_ReportScript.pagelist[m_Idx].displaycomment;
			edComment.Text = m_ReportScript.pagelist[m_Idx].comment;
			edHorizSize.Text = m_ReportScript.pagelist[m_Idx].szhoriz.ToString();
			edVertSize.Text = m_ReportScript.pagelist[m_Idx].szvert.ToString();
			if (m_ReportScript.pagelist[m_Idx].pageorient == 0)
				radLandscape.Checked = true;
			else
				radPortrait.Checked = true;
			m_DisableUpdate = false;
		}

		private void DefaultStartEnd()
		{
			// A start or end still at DateTime.MinValue or MaxValue counts as unset, and both are
			// replaced with the event log's range. This also keeps the picker assignments below
			// inside the range a DateTimePicker accepts.
			if (m_ReportScript.startdate == DateTime.MinValue || m_ReportScript.startdate == DateTime.MaxValue ||
			    m_ReportScript.enddate == DateTime.MinValue || m_ReportScript.enddate == DateTime.MaxValue)
			{
				DateTime sdt = new DateTime();
				DateTime edt = new DateTime();
				MainForm.Get().EventLogForm.GetStartEnd(ref sdt, ref edt);
			    m_ReportScript.startdate = sdt;
				m_ReportScript.enddate = edt;
			}
			
			// update the GUI
			dtZoomStart.Value = m_ReportScript.startdate;
			dtZoomEnd.Value = m_ReportScript.enddate;
		}

		// fill the form controls with the current script info
		private void FillScriptConfig()
		{
			// check for default M/D/Y
			DefaultStartEnd();
				
			// config site
			edSite.Text = MainForm.m_SiteInfo.m_Site;
			// Site identity fields come from the shared site info rather than from the script.
			edClientCo.Text = MainForm.m_SiteInfo.m_ClientCompanyName;
			edSiteCo.Text = MainForm.m_SiteInfo.m_SiteCompanyName;
			// config defaults
			edLogPostFix.Text = MainForm.GetSELogsPostfix();

			// config waveforms
			string tpq =  MainForm.GetSEWaveformPageDef();
			// A stored waveform page definition is selected only when it is non-empty and present
			// in the list; otherwise the current selection stays.
			if (tpq != "")
			{
				if (cmbPageDefs.Items.Contains(tpq))
					cmbPageDefs.SelectedItem = tpq;
			}
		
			txtWaveformFname.Text = MainForm.GetSEWaveformPostfix();

			// After controls are initialised, a start later than the end shows an error and leaves
			// the zoom alone; otherwise every view is zoomed to the script's range.
			if (!m_InitControls)
			{
				if (m_ReportScript.startdate > m_ReportScript.enddate)
					MessageBox.Show("The End Date/Time must occur after the Start.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					MainForm.Get().ZoomSetAll(m_ReportScript.startdate, m_ReportScript.enddate, true);
			}
			// The report path from the script is shown and applied only outside PNG mode.
			if (!m_PNGmode) {
				edRootPath.Text = m_ReportScript.reportpath;
				MainForm.SetReportsPath(m_ReportScript.reportpath);
			}
		}

		// fill the form controls with the current script info
		private void FillForm()
		{
			// FillPageConfig may move m_Idx to 0 or -1, so it runs first and DrawForm then lays
			// out for the corrected index.
			FillPageConfig();
			DrawForm();
		}

		//	fill the CMB with .RxScript file names
		private void FillCmbScriptFiles()
		{
			cmbScriptFiles.Items.Clear();
			// Nine characters are removed because that is the length of ".RxScript", so
			// "Main.RxScript" is listed as "Main".
			string [] files = Directory.GetFiles(SitePanel.GetSitePath(), "*.RxScript");
			foreach(string fname in files)
			{
				string s = Path.GetFileName(fname);
				s = s.Substring(0,s.Length-9);		// remove extension
				cmbScriptFiles.Items.Add(s);
			}
			bool fchosen = false;
			// MainForm.m_ReportScript holds a file name with its extension. The combo is set to
			// that name without the extension if it is listed.
			if (MainForm.m_ReportScript != "")
			{
				string srps = MainForm.m_ReportScript.Substring(0,MainForm.m_ReportScript.Length-9);
				if (cmbScriptFiles.Items.Contains(srps))
				{
					cmbScriptFiles.SelectedItem =  MainForm.m_ReportScript.Substring(0,MainForm.m_ReportScript.Length-9);
					fchosen = true;
				}
			}
			// When nothing matched, the first listed script is selected and its name, with the
			// extension added back, is stored in MainForm.m_ReportScript.
			if (!fchosen && cmbScriptFiles.Items.Count > 0)
			{
				MainForm.m_ReportScript = cmbScriptFiles.Items[0].ToString()+".RxScript";
				cmbScriptFiles.SelectedIndex = 0;
			}
		}

		//	fill the waveform page definition CMB
		private void FillCmbWaveformPagedefs()
		{
			cmbPageDefs.Items.Clear();
			List<string> list = MainForm.Get().WaveformsNewChartForm.GetPageDefs();
			for (int i=0;i<list.Count;i++)
				cmbPageDefs.Items.Add(list[i]);
		}
		
		// user has clicked on the Save As... button
		private void butScriptSaveAs_Click(object sender, EventArgs e)
		{
			// The dialog opens in the site directory with the current combo name. Cancelling
			// returns without saving.
			SaveFileDialog fd = new SaveFileDialog();
			
			fd.InitialDirectory = SitePanel.GetSitePath();

			fd.Filter = "Rx Script|*.RxScript";
			fd.CheckFileExists = false;
			fd.FileName = cmbScriptFiles.Text;
			if (fd.ShowDialog() != DialogResult.OK)
				return;
			string fname = fd.FileName;

			ReportScriptFile.Save(fname, m_ReportScript);

			// The combo list is rebuilt so a new file appears in it, and the saved name without
			// its extension is then shown.
			FillCmbScriptFiles();
			string s = Path.GetFileName(fname);
			s = s.Substring(0,s.Length-9);		// remove extension
			cmbScriptFiles.Text = s;
		}
		
		// get grid sort setings from the registry
		public static void GetSortSettings()
		{
			// Registry.GetValue returns null only when the key itself does not exist. Writing 0
			// creates the key, so the int casts read a stored value or the default 0.
			if (Registry.GetValue(MainForm.ProgKey,SCRIPT_SORT_COL,0) == null)
				Registry.SetValue(MainForm.ProgKey,SCRIPT_SORT_COL,0);
			m_ScriptSortCol = (int)Registry.GetValue(MainForm.ProgKey,SCRIPT_SORT_COL,0);
			if (Registry.GetValue(MainForm.ProgKey,SCRIPT_SORT_ORDER,0) == null)
				Registry.SetValue(MainForm.ProgKey,SCRIPT_SORT_ORDER,0);
			m_ScriptSortOrder = (int)Registry.GetValue(MainForm.ProgKey,SCRIPT_SORT_ORDER,0);
		}
		
		// save grid sort settings into the registry
		public static void SaveSortSettings()
		{
			// The sort column and order are static and shared by all editor instances; FormatGrid
			// uses them to sort.
			Registry.SetValue(MainForm.ProgKey,SCRIPT_SORT_COL,m_ScriptSortCol);
			Registry.SetValue(MainForm.ProgKey,SCRIPT_SORT_ORDER,m_ScriptSortOrder);
		}

		// save the specified script into the site report scripts directory
		void SaveSiteScript(string fname)
		{
			// An empty name saves nothing. A backslash is added only when missing, so "Site" with
			// "a.RxScript" becomes "Site\a.RxScript".
			if (fname == "")
				return;
			
			string sitepath = SitePanel.GetSitePath();
			if (!sitepath.EndsWith("\\"))
				sitepath += "\\";
			sitepath += fname;
			
			ReportScriptFile.Save(sitepath, m_ReportScript);
		}

		// load the specified script from the site report scripts directory
		void LoadSiteScript(string fname)
		{
			string sitepath = SitePanel.GetSitePath();
			if (!sitepath.EndsWith("\\"))
				sitepath += "\\";
			sitepath += fname;

			// Load replaces m_ReportScript through the ref parameter, so every later step uses the
			// loaded script.
			ReportScriptFile.Load(sitepath, ref m_ReportScript);

			// A null report path becomes "" so text boxes and SetReportsPath get a string.
			if (m_ReportScript.reportpath == null)		// for older script files
				m_ReportScript.reportpath = "";

			DateTime first = new DateTime();
			DateTime last = new DateTime();
			MainForm.Get().EventLogForm.GetStartEnd(ref first, ref last);

			// For a command-line run, a script range that misses the log completely is replaced
			// with the log's range and the site reports path. An example is a script that ends
			// before the first logged event.
			if (MainForm.m_CmdLineRx)		// autorun script
			{
				if (m_ReportScript.enddate < first  ||  m_ReportScript.startdate > last )	// date range does not overlap
				{
					m_ReportScript.startdate = first;
					m_ReportScript.enddate = last;
					m_ReportScript.reportpath = MainForm.m_SiteInfo.m_ReportsPath;
				}
			}

			// The script's log postfix becomes the global setting.
			MainForm.SetSELogsPostfix(m_ReportScript.logpostfix);
			// An unset start or end is replaced with the log range; DefaultStartEnd also covers a
			// start at MaxValue or an end at MinValue.
			if (m_ReportScript.startdate == DateTime.MinValue || m_ReportScript.enddate == DateTime.MaxValue)
			{
				m_ReportScript.startdate = first;
				m_ReportScript.enddate = last;
			}
		}

//=================================================================
		
		// set the current Volts RMS report channel
		void SetRMSVChan(int chan)
		{
			// Updates are ignored while the controls are being filled, when there are no pages and
			// when no page is selected.
			if (m_DisableUpdate)
				return;
			if (m_ReportScript.pagelist.Count ==0)
				return;
			if (m_Idx < 0)
				return;
			if (m_ReportScript.pagelist[m_Idx].GetType() ==  typeof(ScriptReportDefs.RMSVoltsPage))
			{
				ScriptReportDefs.RMSVoltsPage rp = (ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx];
				if (rp.multi)
					return;
				rp.channels.Clear();
				rp.channels.Add(chan);
			}
			if (cmbLinkPages.Checked)
				LinkPages();
		}
		// event handlers for the Volts RMS channel radio buttons
		private void radVRMS1_Click(object sender, EventArgs e)
		{	SetRMSVChan(1);	}
		/// <summary>
		/// Each radio handler passes its own 1-based channel number, whatever order the handlers
		/// are declared in.
		/// </summary>
		private void radVRMS5_Click(object sender, EventArgs e)
		{	SetRMSVChan(5);	}
		private void radVRMS2_Click(object sender, EventArgs e)
		{	SetRMSVChan(2);	}
		private void radVRMS3_Click(object sender, EventArgs e)
		{	SetRMSVChan(3);	}
		private void radVRMS6_Click(object sender, EventArgs e)
		{	SetRMSVChan(6);	}
		private void radVRMS8_Click(object sender, EventArgs e)
		{	SetRMSVChan(8);	}
		private void radVRMS4_Click(object sender, EventArgs e)
		{	SetRMSVChan(4);	}
		private void radVRMS7_Click(object sender, EventArgs e)
		{	SetRMSVChan(7);	}
		private void radVRMS9_Click(object sender, EventArgs e)
		{	SetRMSVChan(9);	}
		private void radVRMS10_Click(object sender, EventArgs e)
		{	SetRMSVChan(10);	}
		private void radVRMS11_Click(object sender, EventArgs e)
		{	SetRMSVChan(11);	}
		private void radVRMS12_Click(object sender, EventArgs e)
		{	SetRMSVChan(12);	}
		private void radVRMS13_Click(object sender, EventArgs e)
		{	SetRMSVChan(13);	}
		private void radVRMS14_Click(object sender, EventArgs e)
		{	SetRMSVChan(14);	}

		/// <summary>
		/// Expects m_Idx to select an RMSVoltsPage. The channel list is rebuilt from every checked
		/// box, so boxes 0 and 3 checked give channels {1,4}.
		/// </summary>
		private void UpdateVRMSMultiChans()
		{
			if (m_DisableUpdate)
				return;
			ScriptReportDefs.RMSVoltsPage rp = (ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx];
			rp.channels.Clear();
			for (int i=0;i<m_VRMSCheckBoxes.Count;i++)
			{
				if (m_VRMSCheckBoxes[i].Checked)
					rp.channels.Add(i+1);
			}
			if (cmbLinkPages.Checked)
				LinkPages();
		}

		// event handler for any checkbox change in the Volts RMS channel group
		private void chkVRMS_CheckedChanged(object sender, EventArgs e)
		{	UpdateVRMSMultiChans();	}

		// event handler for the min checkbox
		private void chkVRMSMin_CheckedChanged(object sender, EventArgs e)
		{
			// Suppressed while filling. A page of another type only logs to the console and leaves
			// the page unchanged.
			if (m_DisableUpdate)
				return;
            if (m_ReportScript.pagelist[m_Idx].GetType() !=  typeof(ScriptReportDefs.RMSVoltsPage))
			{
				Console.WriteLine("chkVRMSMin_CheckedChanged() not valid type.");
				return;
			}
			((ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx]).min = chkVRMSMin.Checked;
			if (cmbLinkPages.Checked)
				LinkPages();
		}

		// event handler for the max checkbox
		private void chkVRMSMax_CheckedChanged(object sender, EventArgs e)
		{
			// Same guards as the min checkbox handler, applied to the max flag.
			if (m_DisableUpdate)
				return;
            if (m_ReportScript.pagelist[m_Idx].GetType() !=  typeof(ScriptReportDefs.RMSVoltsPage))
			{
				Console.WriteLine("chkVRMSMax_CheckedChanged() not valid type.");
				return;
			}
			((ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx]).max = chkVRMSMax.Checked;
			if (cmbLinkPages.Checked)
				LinkPages();
		}

		// event handler for the avg checkbox
		private void chkVRMSAvg_CheckedChanged(object sender, EventArgs e)
		{
			// Same guards as the min checkbox handler, applied to the average flag.
			if (m_DisableUpdate)
				return;
            if (m_ReportScript.pagelist[m_Idx].GetType() !=  typeof(ScriptReportDefs.RMSVoltsPage))
			{
				Console.WriteLine("chkVRMSAvg_CheckedChanged() not valid type.");
				return;
			}
			((ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx]).avg = chkVRMSAvg.Checked;
			if (cmbLinkPages.Checked)
				LinkPages();
		}

		// event handler for the multi checkbox
		private void chkVRMSMulti_CheckedChanged(object sender, EventArgs e)
		{
			// Same guards as the other volts option handlers before the mode is changed.
			if (m_DisableUpdate)
				return;
            if (m_ReportScript.pagelist[m_Idx].GetType() !=  typeof(ScriptReportDefs.RMSVoltsPage))
			{
				Console.WriteLine("chkVRMSMulti_CheckedChanged() not valid type.");
				return;
			}
			ScriptReportDefs.RMSVoltsPage rp = (ScriptReportDefs.RMSVoltsPage)m_ReportScript.pagelist[m_Idx];
			rp.multi = chkVRMSMulti.Checked;
			// Changing mode clears the channels, so multi mode starts with none and single mode
			// starts on channel 1.
			rp.channels.Clear();
			if (!rp.multi)
				rp.channels.Add(1);		// set to default channel if not multi
			if (cmbLinkPages.Checked)
				LinkPages();
			// The controls are refilled while updates are suppressed, then DrawForm swaps the
			// checkboxes and radio buttons to match the new mode.
			FillPageConfig();
			DrawForm();			// update control locations to match multi
		}
	}
}
