/*
 * Sets the Y-axis ranges of waveform, RMS, frequency and check-data charts, and keeps the list of
 * page definitions (m_PageDefs), where each page is a name, a title and a list of ChartDef. Every
 * range setter follows one pattern: a non-auto yaxisranges entry is resolved through
 * YAxisRangeMenu.GetRangeValues, and if the entry is auto or cannot be resolved, the data extent
 * is padded by 10% of its span. Page definitions come from the main config's waveshape page list,
 * or from a binary PageDefs.cfg in the site folder when that list is empty. Every load ends in
 * NewPageDefs, which rebuilds the page combo box. Selecting a page builds m_ChartInfo, one
 * ChartInfo per chart, whose annotation, y-axis and zoom settings are looked up by page name and
 * chart index.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ExcelLibrary.SpreadSheet;
using C1.Win.C1Chart;
using System.IO;

namespace SiteAnalyzer
{
	public partial class WaveformsNewChart : System.Windows.Forms.Form {

		/// <summary>
		/// Voltage goes on AxisY. Current goes on AxisY2 when voltage is also shown, and on AxisY
		/// otherwise. In auto mode with DC active, lo=10 and hi=30 give a span of 20 and an axis of
		/// 8..32. Without DC the axis is symmetric about zero: maxvval=100 gives 200*0.1=20 of
		/// padding, so the axis is -120..120.
		/// </summary>
		private void SetWSChartRanges(ChartInfo chi, C1.Win.C1Chart.C1Chart ch, int vct, int cct, float maxvval, float maxcval, SwellSnapshot.DCLoHi dcvlohi, SwellSnapshot.DCLoHi dcalohi)
		{
			float minval, maxval;
			if(vct > 0)
			{
				// Set when a custom range is configured but cannot be resolved, so the auto
				// padding below is used instead.
				bool usenom = false;
				if(!chi.yaxisranges[0].auto)
				{
					float cmin = float.MaxValue;
					float cmax = float.MinValue;
					// The symmetric extent -maxvval..maxvval is passed as the data range that the
					// custom setting is resolved against.
					if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[0],-maxvval,maxvval,ref cmin,ref cmax))
					{
						ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
					}
					else
						usenom = true;
				}
				if(chi.yaxisranges[0].auto || usenom)
				{
					if(dcvlohi.active)
					{
						float inc = (dcvlohi.hi-dcvlohi.lo); // add 10% each direction
						minval = dcvlohi.lo - (inc*0.1F);
						maxval = dcvlohi.hi + (inc*0.1F);
						ch.ChartArea.AxisY.SetMinMax(minval,maxval);
					}
					else
					{

						float inc = (maxvval*2);
						minval = -maxvval - (inc*0.1F);
						maxval = maxvval + (inc*0.1F);
						ch.ChartArea.AxisY.SetMinMax(minval,maxval);
					}
				}
			}
			if(cct > 0)
			{
				bool usenom = false;
				if(!chi.yaxisranges[1].auto)
				{
					float cmin = float.MaxValue;
					float cmax = float.MinValue;
					if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[1],-maxcval,maxcval,ref cmin,ref cmax))
					{
						// The current axis is the secondary one only if a voltage trace already
						// occupies AxisY.
						if(vct > 0)
							ch.ChartArea.AxisY2.SetMinMax(cmin, cmax);
						else
							ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
					}
					else
						usenom = true;
				}
				if(chi.yaxisranges[1].auto || usenom)
				{
					if(dcalohi.active)
					{
						float inc = (dcalohi.hi-dcalohi.lo); // add 10% each direction
						minval = dcalohi.lo - (inc*0.1F);
						maxval = dcalohi.hi + (inc*0.1F);
						if(vct > 0)
							ch.ChartArea.AxisY2.SetMinMax(minval,maxval);
						else
							ch.ChartArea.AxisY.SetMinMax(minval,maxval);
					}
					else
					{
						float inc = maxcval*2;
						minval = -maxcval - (inc*0.1F);
						maxval = maxcval + (inc*0.1F);
						if(vct > 0)
							ch.ChartArea.AxisY2.SetMinMax(minval,maxval);
						else
							ch.ChartArea.AxisY.SetMinMax(minval,maxval);
					}
				}
			}
		}

		/// <summary>
		/// Auto ranges pad the min..max RMS extent by 10% of its span on each side. For example,
		/// min 110 and max 130 give a span of 20 and an axis of 108..132. Current is placed on
		/// AxisY2 only when voltage is present.
		/// </summary>
		private void SetRMSChartRange(ChartInfo chi, C1.Win.C1Chart.C1Chart ch, int vct, int cct, float minrmsvval, float maxrmsvval, float minrmscval, float maxrmscval)
		{
			float minval, maxval;
			if(vct > 0)
			{
				bool usenom = false;
				if(!chi.yaxisranges[0].auto)
				{
					float cmin = float.MaxValue;
					float cmax = float.MinValue;
					if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[0],minrmsvval,maxrmsvval,ref cmin,ref cmax))
						ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
					else
						usenom = true;
				}
				if(chi.yaxisranges[0].auto || usenom)
				{
					float dif = maxrmsvval-minrmsvval;
					minval = minrmsvval - (dif*0.1F);
					maxval = maxrmsvval + (dif*0.1F);
					ch.ChartArea.AxisY.SetMinMax(minval,maxval);
				}
			}
			if(cct > 0)
			{
				bool usenom = false;
				if(!chi.yaxisranges[1].auto)
				{
					float cmin = float.MaxValue;
					float cmax = float.MinValue;
					if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[1],minrmscval,maxrmscval,ref cmin,ref cmax))
					{
						if(vct > 0)
							ch.ChartArea.AxisY2.SetMinMax(cmin, cmax);
						else
							ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
					}
					else
						usenom = true;
				}
				if(chi.yaxisranges[1].auto || usenom)
				{
					float dif = maxrmscval-minrmscval;
					minval = minrmscval - (dif*0.1F);
					maxval = maxrmscval + (dif*0.1F);
					if(vct > 0)
						ch.ChartArea.AxisY2.SetMinMax(minval,maxval);
					else
						ch.ChartArea.AxisY.SetMinMax(minval,maxval);
				}
			}
		}

		/// <summary>
		/// Voltage RMS sets AxisY. Frequency gets the second range only when at least one FREQ_AB,
		/// FREQ_BC or FREQ_CD channel is enabled in the chart definition.
		/// </summary>
		private void SetVFreqRMSChartRange(ChartInfo chi, C1.Win.C1Chart.C1Chart ch, int vct, float minrmsvval, float maxrmsvval, float freqminval, float freqmaxval)
		{
			float minval, maxval;
			if(vct > 0)
			{
				bool usenom = false;
				if(!chi.yaxisranges[0].auto)
				{
					float cmin = float.MaxValue;
					float cmax = float.MinValue;
					if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[0],minrmsvval,maxrmsvval,ref cmin,ref cmax))
						ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
					else
						usenom = true;
				}
				if(chi.yaxisranges[0].auto || usenom)
				{
					float dif = maxrmsvval-minrmsvval;
					minval = minrmsvval - (dif*0.1F);
					maxval = maxrmsvval + (dif*0.1F);
					ch.ChartArea.AxisY.SetMinMax(minval,maxval);
				}
			}
			if(chi.chartdef.powchans[(int)SwellSnapshot.PowAnglesType.FREQ_AB] || chi.chartdef.powchans[(int)SwellSnapshot.PowAnglesType.FREQ_BC] || chi.chartdef.powchans[(int)SwellSnapshot.PowAnglesType.FREQ_CD])
			{
				// A float.MaxValue/float.MinValue pair is the untouched accumulator value and
				// means no frequency samples were collected, so the frequency axis is left as it
				// is.
				if(freqminval != float.MaxValue && freqmaxval != float.MinValue)
				{
					bool usenom = false;
					if(!chi.yaxisranges[1].auto)
					{
						float cmin = float.MaxValue;
						float cmax = float.MinValue;
						if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[1],freqminval,freqmaxval,ref cmin,ref cmax))
						{
							if(vct > 0)
								ch.ChartArea.AxisY2.SetMinMax(cmin, cmax);
							else
								ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
						}
						else
							usenom = true;
					}
					if(chi.yaxisranges[1].auto || usenom)
					{
						float dif = freqmaxval-freqminval;
						minval = freqminval - (dif*0.1F);
						maxval = freqmaxval + (dif*0.1F);
						if(vct > 0)
							ch.ChartArea.AxisY2.SetMinMax(minval,maxval);
						else
							ch.ChartArea.AxisY.SetMinMax(minval,maxval);
					}
				}
			}
		}
		/// <summary>
		/// Same range logic as SetVFreqRMSChartRange. Only the min/max values the caller passes in
		/// differ.
		/// </summary>
		private void SetVFreqDevRMSChartRange(ChartInfo chi, C1.Win.C1Chart.C1Chart ch, int vct, float minrmsvval, float maxrmsvval, float freqminval, float freqmaxval)
		{
			float minval, maxval;
			if(vct > 0)
			{
				bool usenom = false;
				if(!chi.yaxisranges[0].auto)
				{
					float cmin = float.MaxValue;
					float cmax = float.MinValue;
					if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[0],minrmsvval,maxrmsvval,ref cmin,ref cmax))
						ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
					else
						usenom = true;
				}
				if(chi.yaxisranges[0].auto || usenom)
				{
					float dif = maxrmsvval-minrmsvval;
					minval = minrmsvval - (dif*0.1F);
					maxval = maxrmsvval + (dif*0.1F);
					ch.ChartArea.AxisY.SetMinMax(minval,maxval);
				}
			}
			if(chi.chartdef.powchans[(int)SwellSnapshot.PowAnglesType.FREQ_AB] || chi.chartdef.powchans[(int)SwellSnapshot.PowAnglesType.FREQ_BC] || chi.chartdef.powchans[(int)SwellSnapshot.PowAnglesType.FREQ_CD])
			{
				if(freqminval != float.MaxValue && freqmaxval != float.MinValue)
				{
					bool usenom = false;
					if(!chi.yaxisranges[1].auto)
					{
						float cmin = float.MaxValue;
						float cmax = float.MinValue;
						if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[1],freqminval,freqmaxval,ref cmin,ref cmax))
						{
							if(vct > 0)
								ch.ChartArea.AxisY2.SetMinMax(cmin, cmax);
							else
								ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
						}
						else
							usenom = true;
					}
					if(chi.yaxisranges[1].auto || usenom)
					{
						float dif = freqmaxval-freqminval;
						minval = freqminval - (dif*0.1F);
						maxval = freqmaxval + (dif*0.1F);
						if(vct > 0)
							ch.ChartArea.AxisY2.SetMinMax(minval,maxval);
						else
							ch.ChartArea.AxisY.SetMinMax(minval,maxval);
					}
				}
			}
		}

		/// <summary>
		/// A custom range is resolved against the actual MinY/MaxY of the first chart group's data.
		/// Auto mode, or a custom range that cannot be resolved, hands scaling back to the chart's
		/// own automatic min and max.
		/// </summary>
		private void SetCheckDataChartRange(ChartInfo chi, C1.Win.C1Chart.C1Chart ch)
		{
			bool usenom = false;
			if(!chi.yaxisranges[0].auto)
			{
				float extracalcf = (float)(ch.ChartGroups[0] as C1.Win.C1Chart.ChartGroup).ChartData.MinY;
				float extracalc = (float)(ch.ChartGroups[0] as C1.Win.C1Chart.ChartGroup).ChartData.MaxY;
				float cmin = 0;
				float cmax = 0;
				if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[0],extracalcf,extracalc,ref cmin,ref cmax))
					ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
				else
					usenom = true;
			}
			if(chi.yaxisranges[0].auto || usenom)
			{
				ch.ChartArea.AxisY.AutoMin = true;
				ch.ChartArea.AxisY.AutoMax = true;
			}
		}

		private void SetChartRange(ChartInfo chi, C1.Win.C1Chart.C1Chart ch, float minval, float maxval)
		{
			// A MaxValue/MinValue pair means no data was accumulated, so a small fixed -0.1..0.1
			// axis is shown.
			if(minval == float.MaxValue && maxval == float.MinValue)
			{
				ch.ChartArea.AxisY.SetMinMax(-0.1F,0.1F);
			}
			else
			{
				bool usenom = false;
				if(!chi.yaxisranges[0].auto)
				{
					float cmin = float.MaxValue;
					float cmax = float.MinValue;
					if(YAxisRangeMenu.GetRangeValues(chi.yaxisranges[0],minval,maxval,ref cmin,ref cmax))
						ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
					else
						usenom = true;
				}
				if(chi.yaxisranges[0].auto || usenom)
				{
					// For example, min 2 and max 12 give dif 10 and an axis of 1..13.
					float dif = maxval-minval;
					minval = (minval - (dif*0.1F));
					maxval = (maxval + (dif*0.1F));
					ch.ChartArea.AxisY.SetMinMax(minval,maxval);
				}
			}
		}
		/// <summary>
		/// m_ChartInfo and m_Charts are indexed in parallel, so m_Charts must hold at least as many
		/// charts as m_ChartInfo. DrawForm runs both before and after the charts are filled.
		/// </summary>
		public void FillPage()
		{
			DrawForm();
			for(int i=0;i<m_ChartInfo.Count;i++)
			{
				FillChart(m_ChartInfo[i],m_Charts[i],m_WD);
			}
			DrawForm();

		}

		private void WaveformsNewChart_Resize(object sender, System.EventArgs e)
		{
			// Passing true also invalidates child controls, so the charts repaint after a resize.
			this.Invalidate(true);
		}

		/// <summary>
		/// The four sets of zoom buttons map to chart indices 0 to 3.
		/// </summary>
		private void butZoomBack1_Click(object sender, System.EventArgs e)
		{
			ZoomBack_Click(0);
		}

		private void butResetZoom1_Click(object sender, System.EventArgs e)
		{
			ResetZoom_Click(0);
		}

		private void butZoomForward1_Click(object sender, System.EventArgs e)
		{
			ZoomForward_Click(0);
		}

		private void butZoomBack2_Click(object sender, System.EventArgs e)
		{
			ZoomBack_Click(1);
		}

		private void butResetZoom2_Click(object sender, System.EventArgs e)
		{
			ResetZoom_Click(1);
		}

		private void butZoomForward2_Click(object sender, System.EventArgs e)
		{
			ZoomForward_Click(1);
		}

		private void butZoomBack3_Click(object sender, System.EventArgs e)
		{
			ZoomBack_Click(2);
		}

		private void butResetZoom3_Click(object sender, System.EventArgs e)
		{
			ResetZoom_Click(2);
		}

		private void butZoomForward3_Click(object sender, System.EventArgs e)
		{
			ZoomForward_Click(2);
		}

		private void butZoomBack4_Click(object sender, System.EventArgs e)
		{
			ZoomBack_Click(3);
		}

		private void butResetZoom4_Click(object sender, System.EventArgs e)
		{
			ResetZoom_Click(3);
		}

		private void butZoomForward4_Click(object sender, System.EventArgs e)
		{
			ZoomForward_Click(3);
		}

		// PageDef storing
		public void SavePageDefs()
		{
			// The shared config list is cleared in place and rebuilt from m_PageDefs, then written
			// by SaveConfig. Channel flag arrays are stored as lists of the indices that are true;
			// for example, vchans {true,false,true} becomes AddVChan(0) and AddVChan(2).
			List<UViewConfigDef.WaveshapePage> pageList = MainForm.Get().GetWaveshapePageList();
			pageList.Clear();
			for(int i=0;i<m_PageDefs.Count;i++)
			{
				UViewConfigDef.WaveshapePage page = new UViewConfigDef.WaveshapePage();
				page.name = m_PageDefs[i].name;
				page.title = m_PageDefs[i].title;
				for(int j=0;j<m_PageDefs[i].charts.Count;j++)
				{
					UViewConfigDef.WaveshapeChart wsc = new UViewConfigDef.WaveshapeChart();
					wsc.content = m_PageDefs[i].charts[j].content;
					wsc.title = m_PageDefs[i].charts[j].title;
					// The devusenominal bool is stored in its string form and converted back by
					// GetDevTypeBool on load.
					wsc.devtype = UViewConfigDef.WaveshapeChart.GetDevTypeStr(m_PageDefs[i].charts[j].devusenominal);
					wsc.devratedval = m_PageDefs[i].charts[j].ratedvalstr;
					for(int k=0;k<(m_PageDefs[i].charts[j].vchans.Length);k++)
					{
						if(m_PageDefs[i].charts[j].vchans[k])
							wsc.AddVChan(k);
					}
					for(int k=0;k<(m_PageDefs[i].charts[j].cchans.Length);k++)
					{
						if(m_PageDefs[i].charts[j].cchans[k])
							wsc.AddCChan(k);
					}
					for(int k=0;k<(m_PageDefs[i].charts[j].powchans.Length);k++)
					{
						if(m_PageDefs[i].charts[j].powchans[k])
							wsc.AddPowChan(k);
					}
					page.AddChart(wsc);
				}
				pageList.Add(page);
			}
			MainForm.Get().SaveConfig();
		}

		/// <summary>
		/// Binary layout: an int32 version of 0, then for each page a short marker 13398, the name,
		/// the title and the chart count. Each chart then writes its content string and one bool
		/// per element of vchans, cchans and powchans. No array lengths are written, so the reader
		/// relies on ChartDef having the same array sizes. Chart titles and rated values are not
		/// part of this format.
		/// </summary>
		private void SavePageDefsFile()
		{
			Stream fs = null;
			BinaryWriter br = null;
			string fpath = SitePanel.GetSitePath() + @"\PageDefs.cfg";
			try
			{
				fs = Utils.MyFileOpen(fpath, FileMode.Create, FileAccess.Write, FileShare.Write);
				// A null stream from MyFileOpen ends the save silently, without a message.
				if(fs == null)
				{
					return;
				}
				else
				{
					br = new BinaryWriter(fs);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if(br != null)
				{
					br.Close();
				}
				if(fs != null)
				{
					fs.Close();
				}
				MessageBox.Show("Unable to Open file: "+fpath+"\n\n"+e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Version 0 is the only value LoadPageDefs(string,bool) accepts.
			br.Write((int)0); // 0-3 version num
			for(int i=0;i<m_PageDefs.Count;i++)
			{
				br.Write((short)13398);
				br.Write(m_PageDefs[i].name);
				br.Write(m_PageDefs[i].title);
				br.Write(m_PageDefs[i].charts.Count);
				for(int j=0;j<m_PageDefs[i].charts.Count;j++)
				{
					br.Write(m_PageDefs[i].charts[j].content);
					for(int k=0;k<m_PageDefs[i].charts[j].vchans.Length;k++)
					{
						br.Write(m_PageDefs[i].charts[j].vchans[k]);
					}
					for(int k=0;k<m_PageDefs[i].charts[j].cchans.Length;k++)
					{
						br.Write(m_PageDefs[i].charts[j].cchans[k]);
					}
					for(int k=0;k<m_PageDefs[i].charts[j].powchans.Length;k++)
					{
						br.Write(m_PageDefs[i].charts[j].powchans[k]);
					}
				}
			}
			br.Close();
			fs.Close();
		}

		private int LoadPageDefs()
		{
			// The config list takes precedence. The legacy file is read only when the config holds
			// no waveshape pages.
			if(MainForm.Get().GetWaveshapePageList().Count == 0)
			{
				string fpath = SitePanel.GetSitePath();
				fpath += @"\PageDefs.cfg";
				return LoadPageDefs(fpath, false);
			}
			else
				return LoadPageDefsFromConfig(false);
		}

		/// <summary>
		/// Without merge, the current definitions are replaced. With merge, incoming pages whose
		/// name already exists in m_PageDefs are skipped, and the merged result is written back to
		/// the config. The method always returns 0.
		/// </summary>
		public int LoadPageDefsFromConfig(bool merge)
		{
			if(!merge)
			{
				m_PageDefs.Clear();
			}

			List<UViewConfigDef.WaveshapePage> waveshapePageList = MainForm.Get().GetWaveshapePageList();

			for(int i=0;i<waveshapePageList.Count;i++)
			{
				bool addit = true;
				if(merge)
				{
					for(int k=0;k<m_PageDefs.Count;k++)
					{
						if(m_PageDefs[k].name == waveshapePageList[i].name)
						{
							addit = false;
							break;
						}
					}
				}
				if(addit)
				{
					PageDef pd = new PageDef();
					pd.name = waveshapePageList[i].name;
					pd.title = waveshapePageList[i].title;
					for(int j=0;j<waveshapePageList[i].waveshapechartlist.Count;j++)
					{
						ChartDef cd = new ChartDef();
						cd.content = waveshapePageList[i].waveshapechartlist[j].content;
						cd.title = waveshapePageList[i].waveshapechartlist[j].title;
						cd.devusenominal = UViewConfigDef.WaveshapeChart.GetDevTypeBool(waveshapePageList[i].waveshapechartlist[j].devtype);
						cd.ratedvalstr = waveshapePageList[i].waveshapechartlist[j].devratedval;
						// If the rated value text does not parse, the exception is logged and
						// ratedval keeps the default it got from the ChartDef constructor.
						try
						{
							cd.ratedval = Convert.ToSingle(cd.ratedvalstr);
						}
						catch(Exception e)
						{
							Console.WriteLine(e);
						}
						// A flag is true when the stored index list contains its index. Stored
						// indices beyond the array length are ignored.
						for(int k=0;k<cd.vchans.Length;k++)
						{
							cd.vchans[k] = waveshapePageList[i].waveshapechartlist[j].vchans.Contains(k);
						}
						for(int k=0;k<cd.cchans.Length;k++)
						{
							cd.cchans[k] = waveshapePageList[i].waveshapechartlist[j].cchans.Contains(k);
						}
						for(int k=0;k<cd.powchans.Length;k++)
						{
							cd.powchans[k] = waveshapePageList[i].waveshapechartlist[j].powchans.Contains(k);
						}
						pd.charts.Add(cd);
					}
					m_PageDefs.Add(pd);
				}
			}
			if(merge)
			{
				SavePageDefs();
			}
			NewPageDefs();

			return 0;
		}

		/// <summary>
		/// Reloads the definitions from the config, replacing the current ones. It then reselects
		/// the saved page name, or the first page when no name is saved.
		/// </summary>
		public void RefreshOnLoadConfig()
		{
			LoadPageDefsFromConfig(false);
			UpdateRangeLists();
			if(cmbPageDefs.Items.Count > 0)
			{
				string selitem = MainForm.GetWaveformPageDef();
				if(selitem != "")
					cmbPageDefs.SelectedItem = selitem;
				else
					cmbPageDefs.SelectedIndex = 0;
			}
			chkDisplayFN.Checked = MainForm.GetWaveformCustomFNCheck();
			chkFullCycleRMS.Checked = MainForm.GetFullCycleVRMS();
			chkFreqComp.Checked = MainForm.GetFreqComp();
		}

		/// <summary>
		/// Returns -1 when the file is missing or cannot be opened, -2 for a wrong version or a bad
		/// page marker, and 0 on success. Without merge, m_PageDefs is cleared before the existence
		/// check, so a missing file leaves the list empty.
		/// </summary>
		private int LoadPageDefs(string fpath, bool merge)
		{
			if(!merge)
			{
				m_PageDefs.Clear();
			}
			if(!File.Exists(fpath))
			{
				return -1;
			}
			Stream fs = null;
			BinaryReader br = null;
			try
			{
				fs = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
				if(fs == null)
				{
					return -1;
				}
				else
				{
					br = new BinaryReader(fs);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if(br != null)
				{
					br.Close();
				}
				if(fs != null)
				{
					fs.Close();
				}
				MessageBox.Show("Unable to Open file: "+fpath+"\n\n"+e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
			// A version other than 0 stops the load before any page is read.
			int version = br.ReadInt32(); // 0-3 version num
			if(version != 0)
			{
				MessageBox.Show("Waveform Capture Page Definitions are a later version\n"+
					"and are not compatible. You will need to update your\n"+
					"version of U-View to be able to load them.",
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				br.Close();
				fs.Close();
				return -2;
			}

			bool eof = false;
			// Pages are read until EndOfStreamException. A page cut short at the end of the file
			// is dropped, because it is added only after it has been fully read.
			while (eof == false)
			{
				try
				{
					short id = br.ReadInt16();
					// Each page must start with the same marker SavePageDefsFile writes. A
					// mismatch aborts the load, but pages already added stay in m_PageDefs.
					if(id != 13398)
					{
						MessageBox.Show("The Waveform Capture Page Definitions file is not\nvalid and may be corrupt so it could not loaded.",
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						br.Close();
						fs.Close();
						return -2;
					}
					PageDef pd = new PageDef();
					pd.name = br.ReadString();
					pd.title = br.ReadString();
					int n = br.ReadInt32();

					for(int i=0;i<n;i++)
					{
						ChartDef cd = new ChartDef();
						cd.content = br.ReadString();
						for(int k=0;k<cd.vchans.Length;k++)
						{
							cd.vchans[k] = br.ReadBoolean();
						}
						for(int k=0;k<cd.cchans.Length;k++)
						{
							cd.cchans[k] = br.ReadBoolean();
						}
						for(int k=0;k<cd.powchans.Length;k++)
						{
							cd.powchans[k] = br.ReadBoolean();
						}
						pd.charts.Add(cd);
					}
					bool addit=true;
					// When merging, an incoming page whose name is already in the list is
					// discarded, so existing definitions win.
					if(merge)
					{
						for(int k=0;k<m_PageDefs.Count;k++)
						{
							if(m_PageDefs[k].name == pd.name)
							{
								addit = false;
								break;
							}
						}
					}
					if(addit)
						m_PageDefs.Add(pd);
				}
				catch (EndOfStreamException)
				{
					eof = true;
				}
			}
			br.Close();
			fs.Close();
			// Copying the file contents into the config means the next LoadPageDefs call reads
			// from the config instead of the file.
			SavePageDefs();
			NewPageDefs();
			return 0;
		}


		/// <summary>
		/// The page name is captured before the dialog opens, because the dialog can rename the
		/// page. After the dialog closes, the page with the old name is updated, or a new page is
		/// added if none matches.
		/// </summary>
		private void butEditChart_Click(object sender, System.EventArgs e)
		{
			WaveformSetupDialog wd = new WaveformSetupDialog();

			wd.SetChartInfo(m_ChartInfo,cmbPageDefs.Text,m_PageTitle);
			wd.m_DCAEnable = m_WD.dcaenable;
			wd.m_DCVEnable = m_WD.dcvenable;

			string oldname = cmbPageDefs.Text;
			
			wd.ShowDialog();
			// ChartDef instances are built from each chart's current definition after the dialog,
			// and these are stored in the page.
			List<ChartDef> chartdefs = new List<ChartDef>();
			for(int i=0;i<m_ChartInfo.Count;i++)
			{
				ChartDef cd = new ChartDef(m_ChartInfo[i].chartdef);
				chartdefs.Add(cd);
			}

			MainForm.Get().CheckForNewConfig();

			bool found=false;
			for(int i=0;i<m_PageDefs.Count;i++)
			{
				if(m_PageDefs[i].name == oldname)
				{
					found = true;
					m_PageDefs[i].name = wd.m_Name;
					m_PageDefs[i].title = wd.m_PageTitle;
					m_PageDefs[i].charts.Clear();
					for(int j=0;j<chartdefs.Count;j++)
					{
						m_PageDefs[i].charts.Add(chartdefs[j]);
					}
					
					// The combo box is rebuilt so that a renamed page shows under its new name.
					cmbPageDefs.Items.Clear();
					for(int j=0;j<m_PageDefs.Count;j++)
						cmbPageDefs.Items.Add(m_PageDefs[j].name);
					cmbPageDefs.SelectedItem = wd.m_Name;
					break;
				}
			}
			if(!found)
			{
				// add new one
				PageDef pd = new PageDef();
				pd.name = wd.m_Name;
				pd.title = wd.m_PageTitle; 
				for(int i=0;i<chartdefs.Count;i++)
				{
					pd.charts.Add(chartdefs[i]);
				}
				m_PageDefs.Add(pd);
				cmbPageDefs.Items.Add(pd.name);
				cmbPageDefs.SelectedItem = pd.name;
			}
			FillPage();
			SavePageDefs();

		}

		/// <summary>
		/// Clears the charts and the page selection before opening the dialog. A cancel, or a name
		/// that ValidPageDefName rejects, restores the previous selection. Otherwise the new page
		/// stores the ChartDef objects from m_ChartInfo directly.
		/// </summary>
		private void butNewChart_Click(object sender, System.EventArgs e)
		{
			m_ChartInfo = new List<ChartInfo>();
			RefreshCharts();
			WaveformSetupDialog wd = new WaveformSetupDialog();

			wd.SetChartInfo(m_ChartInfo,"","");
			wd.m_DCAEnable = m_WD.dcaenable;
			wd.m_DCVEnable = m_WD.dcvenable;
			labHeading.Text="";
			string opag = "";
			if(cmbPageDefs.SelectedItem != null)
			{
				opag = cmbPageDefs.SelectedItem.ToString();
			}
			cmbPageDefs.SelectedIndex = -1;
			wd.ShowDialog();

			MainForm.Get().CheckForNewConfig();
			FillPage();
			if(wd.Canceled() || !ValidPageDefName(wd.m_Name))
			{
				cmbPageDefs.SelectedItem = opag;
			}
			else
			{
				PageDef pd = new PageDef();
				pd.name = wd.m_Name;
				pd.title = wd.m_PageTitle;
				for(int i=0,p=m_ChartInfo.Count;i<p;i++)
				{
					pd.charts.Add(m_ChartInfo[i].chartdef);
				}
				m_PageDefs.Add(pd);
				cmbPageDefs.Items.Add(pd.name);
				cmbPageDefs.SelectedItem = pd.name;
				SavePageDefs();
			}
		}

		private void butDeletePageDef_Click(object sender, System.EventArgs e)
		{
			// Removes the first definition whose name matches, then deletes the zoom, y-axis and
			// annotation records stored under that name.
			if(MessageBox.Show("Are you sure you want to delete this Page Def from the list?","Delete?",MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
				return;
			string name = cmbPageDefs.Text;
			for(int i=0;i<m_PageDefs.Count;i++)
			{
				if(m_PageDefs[i].name == name)
				{
					m_PageDefs.RemoveAt(i);
					break;
				}
			}
			int idx = cmbPageDefs.SelectedIndex;
			cmbPageDefs.Items.Remove(name);
			SavePageDefs();
			m_ZoomSettings.DeletePageDef(name);
			m_ZoomSettings.Save();
			m_YAxisSettings.DeletePageDef(name);
			m_YAxisSettings.Save();
			MainForm.Get().m_AnnotFile.DeletePageDef(name);
			labHeading.Text = "";
			// The previous entry is selected: index 2 becomes 1. Deleting index 0 selects the new
			// first entry if any remain, and leaves -1 when the list is empty.
			idx--;
			if(idx < 0 && cmbPageDefs.Items.Count > 0) idx = 0;
			m_ChartInfo.Clear();
			cmbPageDefs.SelectedIndex = idx;
			FillPage();
		}

		/// <summary>
		/// Resets the annotation, zoom and y-axis stores, then refills the combo box. If the
		/// current text is no longer a page name, it selects the saved page name, or the first
		/// page.
		/// </summary>
		private void NewPageDefs()
		{
			MainForm.Get().m_AnnotFile.NewPageDefs();
			m_ZoomSettings.NewPageDefs();
			m_YAxisSettings.NewPageDefs();
			m_ChartInfo = new List<ChartInfo>();
			string name = cmbPageDefs.Text;
			cmbPageDefs.Items.Clear();
			bool found = false;
			for(int i=0;i<m_PageDefs.Count;i++)
			{
				cmbPageDefs.Items.Add(m_PageDefs[i].name);
				if(!found)
				{
					if(m_PageDefs[i].name == name)
					{
						found = true;
					}
				}
			}
			if(!found && cmbPageDefs.Items.Count > 0)
			{
				string pdname = MainForm.GetWaveformPageDef();
				if(pdname != "")
					cmbPageDefs.SelectedItem = pdname;
				else
					cmbPageDefs.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The incoming fpath only seeds the starting directory, and any exception from
		/// GetDirectoryName is logged and ignored. Returns true whenever a file is chosen, whatever
		/// LoadPageDefs returns.
		/// </summary>
		public bool PromptForImportPageDefs(ref string fpath, bool mergedefs)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.InitialDirectory = "";
			try
			{
				openFileDialog1.InitialDirectory = Path.GetDirectoryName(fpath);
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
			}
			openFileDialog1.Filter = "PageDefs|PageDefs.cfg";
			openFileDialog1.CheckFileExists = true;
			openFileDialog1.RestoreDirectory = true;

			if (openFileDialog1.ShowDialog(this) == DialogResult.OK) 
			{
				fpath = openFileDialog1.FileName;
				LoadPageDefs(fpath, mergedefs);
			}
			else
			{
				return false;
			}
			return true;
		}

		private void butImportPageDef_Click(object sender, System.EventArgs e)
		{
			string fpath = SitePanel.GetSitePath();
			// Imports from the button always merge, so pages that already exist are kept.
			PromptForImportPageDefs(ref fpath, true);
		}

		public bool PageDefDefined(string pagedef)
		{
			for(int i=0;i<m_PageDefs.Count;i++)
			{
				if(m_PageDefs[i].name == pagedef)
				{
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// Builds ChartInfo for the given charts without edit handlers or a y-axis menu. charts
        /// must hold at least as many entries as the page has charts. If no page matches, chinfo is
        /// left unchanged.
        /// </summary>
        private void GetPrintChartInfoList(ref List<ChartInfo> chinfo, string pagedef, int snapshotid, List<C1Chart> charts)
		{
            int x;
			for(x=0;x<m_PageDefs.Count;x++)
			{
				if(m_PageDefs[x].name == pagedef)
				{
                    chinfo = new List<ChartInfo>();
                    int m_NoCharts = m_PageDefs[x].charts.Count;
                    for (int i = 0; i < m_NoCharts; i++)
					{
						ChartInfo chi = new ChartInfo();

						chi.chartdef = m_PageDefs[x].charts[i];
						chi.annot = new Annotations(charts[i],false,null,null);
						chi.annot.SetPageDef(pagedef, i);
						chi.annot.Load(AnnotationFile.ChartID.CustomWaveForm,snapshotid,pagedef, i);
						chi.annot.SetVertUnit("");
						m_YAxisSettings.Get(pagedef,i,0,ref chi.yaxisranges[0]);
						m_YAxisSettings.Get(pagedef,i,1,ref chi.yaxisranges[1]);
						m_ZoomSettings.Get(snapshotid,pagedef,i,ref chi.zoomsetting);
						chinfo.Add(chi);
					}
					return;
				}
			}
		}

		/// <summary>
		/// The chosen name is saved before the lookup. A name with no matching page leaves
		/// m_ChartInfo as it was.
		/// </summary>
		private void cmbPageDefs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string pagedef = cmbPageDefs.Text;
			MainForm.SetWaveformPageDef(pagedef);
			for(int i=0;i<m_PageDefs.Count;i++)
			{
				if(m_PageDefs[i].name == pagedef)
				{
					m_ChartInfo = new List<ChartInfo>();
					int m_NoCharts = m_PageDefs[i].charts.Count;
					for(int j=0;j<m_NoCharts;j++)
					{
						ChartInfo chi = new ChartInfo();

						chi.chartdef = m_PageDefs[i].charts[j];
						chi.annot = new Annotations(m_Charts[j],false,AnnotEdit,contextMenuStrip1);
						chi.annot.SetPageDef(cmbPageDefs.Text, j);
						chi.annot.Load(AnnotationFile.ChartID.CustomWaveForm,this.m_SnapshotID,cmbPageDefs.Text,j);
						chi.annot.ClearLastToolTip();
						chi.annot.SetVertUnit("");
						// The y-axis menu receives FillPage as its callback, so changing a range
						// refills the whole page.
						chi.yaxismenu.Init("SwellSnapshot",contextMenuStrip1,m_Charts[j], new YAxisRangeMenu.FillChartFunc(FillPage));
						m_YAxisSettings.Get(pagedef,j,0,ref chi.yaxisranges[0]);
						m_YAxisSettings.Get(pagedef,j,1,ref chi.yaxisranges[1]);
						m_ZoomSettings.Get(m_SnapshotID,cmbPageDefs.Text,j,ref chi.zoomsetting);

						m_ChartInfo.Add(chi);
					}
					// The heading and m_PageTitle come from the page title before the charts are
					// refreshed.
					m_PageTitle = labHeading.Text = m_PageDefs[i].title;
					RefreshCharts();
					break;
				}
			}
		}
	}
}
