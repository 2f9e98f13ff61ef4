/*
 * Rebuilds one chart of the form from a waveform record. Both chart groups are cleared first. The
 * x axis is set to milliseconds or seconds. Then the code branches on the chart's content kind:
 * wave shape, RMS with current or frequency, THD, check data, RMS deviation, per-phase power or
 * total power. Each selected channel is filtered to the zoom window, passed through a `CMPMinMax`,
 * styled and added to group 0 (left Y axis) or group 1 (Y2). Running min/max trackers collect
 * values across all series and are handed to a range setter for that kind. Counts are stored on
 * the `ChartInfo`, the Y-axis ranges of every chart are saved, and tick units are computed before
 * `EndUpdate` closes the batch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Chart;

namespace SiteAnalyzer
{
	public partial class WaveformsNewChart : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills `ch` for the chart described by `chi` from `wd`. It reads and writes form state
		/// (`m_PowerSource`, `m_TimeScaleOverride`, `m_TimeScaleMult`, `m_WD`, `m_ChartInfo`,
		/// `m_YAxisSettings`). Old series are always removed, so calling it again for the same
		/// chart replaces its contents rather than appending.
		/// </summary>
		private void FillChart(ChartInfo chi,C1Chart ch,SwellSnapshot.WaveformData wd)
		{
			// The power source type chooses which power arrays are read and which label index is
			// used. A single source reads index 3; a delta source shifts label indexes by 3.
			bool issinglesource = m_PowerSource==SitePanel.PowerSourceType.SINGLE;
			bool isdeltasource = m_PowerSource==SitePanel.PowerSourceType.DELTA;

			// Both groups are emptied before the null check. A record without voltage data
			// therefore leaves a blank chart instead of stale series.
			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
			ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
	
			// This return comes before `BeginUpdate`, so no update batch is left open on this
			// path.
			if(wd.VoltVals==null)
				return;

			// These two flags are used only in the RMS branch. `iseda` picks the "DC Current"
			// label for current channel 3, and `isdcv` hides current channel 4. The wave-shape
			// branch uses `wd.dcaenable` and `wd.dcvenable` for the same decisions.
			bool iseda=Snapshot.GetDCStatus(3,wd.dt);
			bool isdcv = Snapshot.GetDCStatus(4,wd.dt);

			// begin chart update
			ch.BeginUpdate();
			// Voltage channel index 10 is not a regular voltage input. Its samples are read from
			// current channel 4 and drawn in a current color, and it is shown only when
			// `wd.dcvenable` is set.
			const int DCOFFSET = 10;
			// `vct`, `cct` and `fct` count the voltage, current and frequency series added. They
			// are stored on `chi` at the end. `vct` is computed up front because later series need
			// to know whether any voltage series exists.
			int vct=0;
			int cct=0;
			int fct=0;
			// Counts the selected voltage channels, leaving out the DC voltage slot unless it is
			// enabled. A nonzero count moves current and frequency series to the second Y axis.
			for(int i=0;i<chi.chartdef.vchans.Length;++i)
			{
				if(chi.chartdef.vchans[i])
				{
					if(i!=DCOFFSET || wd.dcvenable)
					{
						++vct;
					}
				}
			}

			// Set timescale based on 10 second cutoff
			float freq = EventLog.GetACFreq(Convert.ToDateTime(labDateTime.Text));
			// Samples of channel 0 divided by `freq*wd.spc` is compared with 10. For example, with
			// `freq` 60 and `spc` 128 the divisor is 7680, so 80000 samples give about 10.4 and
			// select seconds. An override of 1 forces seconds, 0 means automatic, and any other
			// value forces milliseconds.
			if( ((wd.VoltVals[0].Length/(freq*wd.spc))>10.0F && m_TimeScaleOverride==0) ||
				m_TimeScaleOverride==1)
			{
				// Point times are in milliseconds. Every x value added below is multiplied by this
				// factor, so 0.001 turns 2500 ms into 2.5 on the axis.
				m_TimeScaleMult = 0.001F;
				ch.ChartArea.AxisX.Text = "Time(secs)";
			}
			else
			{
				m_TimeScaleMult = 1;
				ch.ChartArea.AxisX.Text = "Time(ms)";
			}
			// Annotations get the inverse factor, 1000 when in seconds, so their positions stay
			// consistent with the rescaled x axis.
			chi.annot.SetXScaleMult(1/m_TimeScaleMult);	// Update annotations to reflect new timescale

			int ioff=0;
			// `maxvval` and `maxcval` hold the largest absolute sample, so they start at 0. The
			// other trackers start at the opposite extreme so the first value replaces them. If no
			// point falls inside the zoom window, they reach the range setters still at
			// `float.MaxValue` / `float.MinValue`.
			float maxvval=0;
			float minvrmsval=float.MaxValue;
			float maxvrmsval=float.MinValue;
			float minfrmsval=float.MaxValue;
			float maxfrmsval=float.MinValue;
			float minpfrmsval=float.MaxValue;
			float maxpfrmsval=float.MinValue;
			float minfval=float.MaxValue;
			float maxfval=float.MinValue;
			float maxcval=0;
			float mincrmsval=float.MaxValue;
			float maxcrmsval=float.MinValue;
			float mincthdval=float.MaxValue;
			float maxcthdval=float.MinValue;
			
			// `lohicurr` tracks the lo/hi of DC current samples, and `lohidccurr` does the same
			// for the DC voltage slot. Both start active with inverted bounds and are switched off
			// when a non-DC series is drawn.
			SwellSnapshot.DCLoHi lohicurr = new SwellSnapshot.DCLoHi();
			lohicurr.active=true;
			lohicurr.lo=float.MaxValue;
			lohicurr.hi=float.MinValue;
				
			SwellSnapshot.DCLoHi lohidccurr = new SwellSnapshot.DCLoHi();
			lohidccurr.active=true;
			lohidccurr.lo=float.MaxValue;
			lohidccurr.hi=float.MinValue;
			int chartlinethickness=2;
			if(chi.chartdef.content==CHART_WAVE_SHAPE)		// Normal waveshape
			{
				// `ChanOrder` maps the loop position to a channel index, which sets the order in
				// which series are added. The selection flag is then checked on the mapped index,
				// not on `vi`.
				for(int vi=0;vi<chi.chartdef.vchans.Length;++vi)
				{
					int si=Snapshot.ChanOrder[vi];
					if(chi.chartdef.vchans[si])
					{
						if(si!=DCOFFSET || wd.dcvenable)
						{
							// The one-element arrays are placeholders that the branches below
							// replace with the record's own arrays.
							float [] curvals = new float[1];
							double [] curpts = new double[1];
							if(si<DCOFFSET)
							{
								curvals=wd.VoltVals[si];
								curpts=wd.VPtCt;
								// Any regular voltage series turns off DC voltage scaling for the
								// whole chart, even if the DC slot is also drawn.
								lohidccurr.active=false;	// Regular voltage channels do nto have DC scaling
							}
							else if(si==DCOFFSET)
							{
								curvals=wd.CurrVals[4];
								curpts=wd.CPtCt;
							}
							// `tarsize` counts the samples inside the inclusive window
							// [`zoomstart`, `zoomend`]. It is passed to `Init` after integer
							// division by 1200, so fewer than 1200 points give 0 and 3000 points
							// give 2.
							int tarsize=0;
							for(int dx=0;dx<curpts.Length;++dx)
							{
								float xx=(float)curpts[dx];
								if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
									tarsize++;
							}
							SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
							newwfdata.Init(tarsize/(1200));
							// A second pass over the same window feeds each value and its scaled
							// time to the compressor. It also tracks DC voltage lo/hi and the
							// largest absolute voltage across all voltage series.
							for(int dx=0;dx<curpts.Length;++dx)
							{
								float xx=(float)curpts[dx];
								if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
								{
									float d = curvals[dx];
									newwfdata.Add(d,xx*m_TimeScaleMult);

									if(si==DCOFFSET)
									{
										if(lohidccurr.lo>d) lohidccurr.lo=d;
										if(lohidccurr.hi<d) lohidccurr.hi=d;
									}
									if(Math.Abs(d)>maxvval) maxvval=Math.Abs(d);
								}
							}
							// `Finish` is called before `GetTVals`/`GetVals` read the compressed
							// arrays into the series.
							newwfdata.Finish();

							System.Drawing.Color cs = SwellSnapshot.SeriesColorTable[si];
							// Color 14 is the current-channel color for channel 4 (4 + 10),
							// matching where the DC slot's samples come from.
							if(si == DCOFFSET)
								cs = SwellSnapshot.SeriesColorTable[14];	// Use current color

							C1.Win.C1Chart.ChartDataSeries csv = new C1.Win.C1Chart.ChartDataSeries();
							C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
							C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
							symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
							csv.SymbolStyle=symbol;
							nline.Color=cs;
							nline.Thickness=chartlinethickness;
							csv.LineStyle=nline;
							csv.Label=MainForm.GetVoltChanLabel(si+1);
							csv.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
							csv.X.CopyDataIn(newwfdata.GetTVals());
							csv.Y.CopyDataIn(newwfdata.GetVals());
							// Every series in this method gets the same styling: no symbols, a
							// line of `chartlinethickness`, a miter limit of 0, and `Show`
							// display.
							csv.LineStyle.MiterLimit = 0f;
							ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(csv);

							ch.ChartArea.AxisY.Text="Volts";

						}
					}
				}

				// Currents go to group 1 (Y2) when any voltage series exists, otherwise to group 0
				// so they use the primary axis.
				int offset=1;
				if(vct==0) offset=0;
				// The current trackers are reset here before the current loop, so only current
				// samples feed them.
				maxcval=0;
				mincrmsval=float.MaxValue;
				maxcrmsval=float.MinValue;
				lohicurr = new SwellSnapshot.DCLoHi();
				lohicurr.active=true;
				lohicurr.lo=float.MaxValue;
				lohicurr.hi=float.MinValue;
				for(int ci=0;ci<chi.chartdef.cchans.Length;++ci)
				{
					if(chi.chartdef.cchans[ci])
					{
						// With DC voltage enabled, current channel 4 is skipped here because its
						// samples are already drawn as voltage slot 10.
						if(!wd.dcvenable ||ci!=4)
						{
							int tarsize=0;

							for(int dx=0;dx<wd.CPtCt.Length;++dx)
							{
								if(wd.CPtCt[dx]>=chi.zoomsetting.zoomstart && wd.CPtCt[dx]<=chi.zoomsetting.zoomend)
									tarsize++;
							}
							SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
							newwfdata.Init(tarsize/(1200));

							for(int dx=0;dx<wd.CPtCt.Length;++dx)
							{
								float xx=(float)wd.CPtCt[dx];
								if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
								{
									newwfdata.Add(wd.CurrVals[ci][dx],xx*m_TimeScaleMult);
									// DC current lo/hi is tracked only for channel 3 when
									// `wd.dcaenable` is set. Any in-window point from another
									// channel switches DC current scaling off for the whole chart.
									if(wd.dcaenable && ci==3)
									{
										float d = wd.CurrVals[ci][dx];
										if(lohicurr.lo>d) lohicurr.lo=d;
										if(lohicurr.hi<d) lohicurr.hi=d;
									}
									else
										lohicurr.active=false;

									// `maxcval` holds the largest absolute current across all
									// drawn current channels. It is passed to the wave-shape range
									// setter.
									if(Math.Abs(wd.CurrVals[ci][dx]) > maxcval)
										maxcval=Math.Abs(wd.CurrVals[ci][dx]);
								}
							}
							newwfdata.Finish();
							C1.Win.C1Chart.ChartDataSeries csc = new C1.Win.C1Chart.ChartDataSeries();
							C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
							C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
							symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
							csc.SymbolStyle=symbol;
							// Current channels use color table entries 10 and up, so channel 3
							// uses entry 13.
							nline.Color=SwellSnapshot.SeriesColorTable[ci+10];
							nline.Thickness=chartlinethickness;
							csc.LineStyle=nline;
							// When DC current is enabled, channel 3 is labelled as DC current
							// rather than by its channel label.
							if(wd.dcaenable && ci==3)
								csc.Label="DC Current";
							else
								csc.Label=MainForm.GetCurrChanLabel(ci+1);
							csc.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
							csc.X.CopyDataIn(newwfdata.GetTVals());
							csc.Y.CopyDataIn(newwfdata.GetVals());
							csc.LineStyle.MiterLimit = 0f;
							ch.ChartGroups.ChartGroupsCollection[offset].ChartData.SeriesList.Add(csc);

							// Y2 part
							if(offset==0)
							{
								ch.ChartArea.AxisY.Text="Amps";
							}
							else
							{
								// Setting the Y2 title only when voltages are present keeps the
								// left axis titled "Volts".
								ch.ChartArea.AxisY2.Text="Amps";
							}
							++cct;
						}
					}
				}
			
			}
			else if(chi.chartdef.content==CHART_RMS
				|| chi.chartdef.content==CHART_VFREQ_RMS
				|| chi.chartdef.content==CHART_VFREQDEV_RMS)
			{
				// The RMS, voltage-frequency and frequency-deviation charts all draw RMS voltages
				// first. Only the series that follow them differ.
				for(int vi=0;vi<chi.chartdef.vchans.Length;++vi)
				{
					int si=Snapshot.ChanOrder[vi];
					if(chi.chartdef.vchans[si])
					{
						if(si!=DCOFFSET || wd.dcvenable)
						{
							float [] curvals = new float[1];
							float [] curpts = new float[1];
							if(si<DCOFFSET)
							{
								// Regular channels read per-channel RMS arrays on the shared RMS
								// voltage time base. The DC slot reads RMS current channel 4 on
								// the RMS current time base.
								curvals=wd.RMSVVals[si];
								curpts=wd.RMSVPtCt;
							}
							else if(si==DCOFFSET)
							{
								curvals=wd.RMSCVals[4];
								curpts=wd.RMSCPtCt;
							}
							int tarsize=0;
							for(int dx=0;dx<curpts.Length;++dx)
							{
								float xx=curpts[dx];
								if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
									tarsize++;
							}
							SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
							newwfdata.Init(1);	// No DC removal in compression
							for(int dx=0;dx<curpts.Length;++dx)
							{
								float xx=curpts[dx];
								if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
								{
									// RMS voltage min/max is taken over every in-window point of
									// every drawn voltage series. No sentinel values are filtered
									// here.
									if(curvals[dx]>maxvrmsval) maxvrmsval=curvals[dx];
									if(curvals[dx]<minvrmsval) minvrmsval=curvals[dx];
									newwfdata.Add(curvals[dx],curpts[dx]*m_TimeScaleMult);
								}
							}
							newwfdata.Finish();

							C1.Win.C1Chart.ChartDataSeries csv = new C1.Win.C1Chart.ChartDataSeries();
							C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
							C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
							symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
							csv.SymbolStyle=symbol;
							System.Drawing.Color cs = SwellSnapshot.SeriesColorTable[si];
							if(si == DCOFFSET)
								cs = SwellSnapshot.SeriesColorTable[14];	// Use current color
							nline.Color=cs;
							nline.Thickness=chartlinethickness;
							csv.LineStyle=nline;
							csv.Label=MainForm.GetVoltChanLabel(si+1);
							csv.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
							csv.X.CopyDataIn(newwfdata.GetTVals());
							csv.Y.CopyDataIn(newwfdata.GetVals());
							csv.LineStyle.MiterLimit = 0f;
							ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(csv);
						
							ch.ChartArea.AxisY.Text="RMS Volts";
						}
					}
				}
				if(chi.chartdef.content==CHART_RMS)
				{
					int offset=1;
					if(vct==0) offset=0;
					// The RMS chart loops over a fixed six current channels, so `cchans` must have
					// at least six entries.
					for(int ci= 0;ci<6;++ci)
					{
						if(chi.chartdef.cchans[ci])
						{
							// When the DC voltage status is set, current channel 4 is left out of
							// the RMS chart.
							if(!isdcv || ci!=4)
							{
								int tarsize=0;
								for(int dx=0;dx<wd.RMSCPtCt.Length;++dx)
								{
									if(wd.RMSCPtCt[dx]>=chi.zoomsetting.zoomstart && wd.RMSCPtCt[dx]<=chi.zoomsetting.zoomend)
										tarsize++;
								}
								SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
								newwfdata.Init(1);
								for(int dx=0;dx<wd.RMSCPtCt.Length;++dx)
								{
									float xx=wd.RMSCPtCt[dx];
									if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
									{
										float d = wd.RMSCVals[ci][dx];
										// `float.MaxValue` marks a missing RMS value. Such points
										// are neither plotted nor counted toward the min/max.
										if(d!=float.MaxValue)
										{
											newwfdata.Add(d,xx*m_TimeScaleMult);
											if(d>maxcrmsval) 
												maxcrmsval=d;
											if(d<mincrmsval) 
												mincrmsval=d;
										}
									}
								}
								newwfdata.Finish();
								C1.Win.C1Chart.ChartDataSeries csc = new C1.Win.C1Chart.ChartDataSeries();
								C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
								C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
								symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
								csc.SymbolStyle=symbol;
								nline.Color=SwellSnapshot.SeriesColorTable[ci+10];
								nline.Thickness=chartlinethickness;
								csc.LineStyle=nline;
								// The DC current label is chosen from the status flag read at the
								// top, not from `wd.dcaenable` as in the wave-shape branch.
								if(iseda && ci==3)
									csc.Label="DC Current";
								else
									csc.Label=MainForm.GetCurrChanLabel(ci+1);
								csc.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
								csc.X.CopyDataIn(newwfdata.GetTVals());
								csc.Y.CopyDataIn(newwfdata.GetVals());
								csc.LineStyle.MiterLimit = 0f;
								ch.ChartGroups.ChartGroupsCollection[offset].ChartData.SeriesList.Add(csc);

								// Y2 part
								if(offset==0)
								{
									ch.ChartArea.AxisY.Text="RMS Amps";
								}
								else
								{
									ch.ChartArea.AxisY2.Text="RMS Amps";
								}
								++cct;
							}
						}
						++ioff;
					}
				}
				else
				{
					// The frequency and frequency-deviation charts share this loop. `usedeviation`
					// decides whether raw frequencies or deviations from a center are plotted.
					bool usedeviation = chi.chartdef.content==CHART_VFREQDEV_RMS;
					int offset=1;
					if(vct==0) offset=0;
					// Each entry of `powchans` selects one frequency series. Frequency data has
					// its own time base per series in `FreqPtCt[fi]`.
					for(int fi=0;fi<chi.chartdef.powchans.Length;++fi)
					{
						if(chi.chartdef.powchans[fi])
						{
							int tarsize=0;

							for(int dx=0;dx<wd.FreqPtCt[fi].Length;++dx)
							{
								if(wd.FreqPtCt[fi][dx]>=chi.zoomsetting.zoomstart && wd.FreqPtCt[fi][dx]<=chi.zoomsetting.zoomend)
									tarsize++;
							}
							SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
							newwfdata.Init(1);

							float []devarr = new float[1];
							// The deviation center is the record's nominal frequency unless
							// `devusenominal` is off and a rated value is set. `float.MaxValue` in
							// `ratedval` means no rated value.
							float devcenter = wd.VFreqNominal;
							if(!chi.chartdef.devusenominal)
							{
								if(chi.chartdef.ratedval!=float.MaxValue)
								{
									devcenter=chi.chartdef.ratedval;
								}
							}

							if(usedeviation)
							{
								// Deviations are computed once for the whole series into `devarr`.
								// `devarr` is indexed with the same `dx` as `FreqPtCt[fi]`.
								SwellSnapshot.ComputeFreqDeviation(ref wd,fi,devcenter,ref devarr);
							}
							for(int dx=0;dx<wd.FreqPtCt[fi].Length;++dx)
							{
								double xx=wd.FreqPtCt[fi][dx];
								if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
								{
									float cval=0;
									if(usedeviation)
									{
										cval=devarr[dx];
									}
									else
									{
										cval=wd.FreqVals[fi][dx];
									}
									// Unlike the RMS current branch, sentinel values are still
									// added to the series. Only the min/max trackers skip them.
									newwfdata.Add(cval,(float)wd.FreqPtCt[fi][dx]*m_TimeScaleMult);

									if(cval!=float.MaxValue)
									{
										if(cval<=minfval) minfval=cval;
										if(cval>=maxfval) maxfval=cval;
									}
								}
							}
							newwfdata.Finish();

							// The label index is shifted by 3 for a delta source, so series 1 uses
							// label 4. The color still uses the unshifted `fi`.
							int seindex = fi;
							if(isdeltasource)
								seindex+=3;

							C1.Win.C1Chart.ChartDataSeries csf = new C1.Win.C1Chart.ChartDataSeries();
							C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
							C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
							symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
							csf.SymbolStyle=symbol;
							nline.Color=SwellSnapshot.FreqColorTable[fi];
							nline.Thickness=chartlinethickness;
							// Frequency series are drawn dashed, unlike every other series in this
							// method.
							nline.Pattern=C1.Win.C1Chart.LinePatternEnum.Dash;
							csf.LineStyle=nline;
							if(usedeviation)
								csf.Label=SwellSnapshot.FreqDevSeriesLabels[seindex];
							else
								csf.Label=SwellSnapshot.FreqSeriesLabels[seindex];
							csf.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
							csf.X.CopyDataIn(newwfdata.GetTVals());
							csf.Y.CopyDataIn(newwfdata.GetVals());
							csf.LineStyle.MiterLimit = 0f;
							ch.ChartGroups.ChartGroupsCollection[offset].ChartData.SeriesList.Add(csf);

							// The axis title follows the chart kind and goes to Y2 when voltage
							// series occupy the left axis.
							string ylabel;
							if(usedeviation)
								ylabel="Frequency Dev %";
							else
								ylabel="Frequency";

							// Y2 part
							if(offset==0)
							{
								ch.ChartArea.AxisY.Text=ylabel;
							}
							else
							{
								ch.ChartArea.AxisY2.Text=ylabel;
							}
							++fct;
						}
					}
				}
			}
			else if(chi.chartdef.content==CHART_THD)
			{
				for(int vi=0;vi<chi.chartdef.vchans.Length;++vi)
				{
					int si=Snapshot.ChanOrder[vi];
					if(chi.chartdef.vchans[si])
					{
						float [] curvals = new float[1];
						float [] curpts = new float[1];
						// THD data is produced on demand. When the form's record has no THD time
						// base, `ProcWaveformDataTHD` is called on `m_WD` before the THD arrays
						// are read.
						if(m_WD.THDVPtCt==null)
						{
							SwellSnapshot.ProcWaveformDataTHD(ref m_WD);
						}

						curvals=wd.THDVVals[si];
						curpts=wd.THDVPtCt;

						int tarsize=0;
						for(int dx=0;dx<curpts.Length;++dx)
						{
							float xx=curpts[dx];
							if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
								tarsize++;
						}
						SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
						newwfdata.Init(1);	// No DC removal in compression
						for(int dx=0;dx<curpts.Length;++dx)
						{
							float xx=curpts[dx];
							if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
							{
								// Voltage and current THD share one pair of trackers, so the chart
								// range covers both.
								if(curvals[dx]>maxcthdval) maxcthdval=curvals[dx];
								if(curvals[dx]<mincthdval) mincthdval=curvals[dx];
								newwfdata.Add(curvals[dx],curpts[dx]*m_TimeScaleMult);
							}
						}
						newwfdata.Finish();

						C1.Win.C1Chart.ChartDataSeries csth = new C1.Win.C1Chart.ChartDataSeries();
						C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
						C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
						symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
						csth.SymbolStyle=symbol;
						System.Drawing.Color cs = SwellSnapshot.SeriesColorTable[si];
						if(si == DCOFFSET)
							cs = SwellSnapshot.SeriesColorTable[14];	// Use current color
						nline.Color=cs;
						nline.Thickness=chartlinethickness;
						csth.LineStyle=nline;
						csth.Label=MainForm.GetVoltChanLabel(si+1)+" %";
						csth.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
						csth.X.CopyDataIn(newwfdata.GetTVals());
						csth.Y.CopyDataIn(newwfdata.GetVals());
						csth.LineStyle.MiterLimit = 0f;
						ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(csth);
						ch.ChartArea.AxisY.Text="THD %";

					}
				}
				// Current THD series use the THD voltage time base and go to group 0, so they
				// share the left "THD %" axis with the voltage THD series.
				for(int ci= 0;ci<6;++ci)
				{
					if(chi.chartdef.cchans[ci])
					{
						if(m_WD.THDVPtCt==null)
						{
							SwellSnapshot.ProcWaveformDataTHD(ref m_WD);
						}

						int tarsize=0;
						for(int dx=0;dx<wd.THDVPtCt.Length;++dx)
						{
							if(wd.THDVPtCt[dx]>=chi.zoomsetting.zoomstart && wd.THDVPtCt[dx]<=chi.zoomsetting.zoomend)
								tarsize++;
						}
						SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
						newwfdata.Init(1);
						for(int dx=0;dx<wd.THDVPtCt.Length;++dx)
						{
							float xx=wd.THDVPtCt[dx];
							if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
							{
								float d = wd.THDCVals[ci][dx];
								// `float.MaxValue` marks a missing THD value. It is skipped both
								// for plotting and for the range.
								if(d!=float.MaxValue)
								{
									newwfdata.Add(d,xx*m_TimeScaleMult);
									if(d>maxcthdval) 
										maxcthdval=d;
									if(d<mincthdval) 
										mincthdval=d;
								}
							}
						}
						newwfdata.Finish();
						C1.Win.C1Chart.ChartDataSeries csth = new C1.Win.C1Chart.ChartDataSeries();
						C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
						C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
						symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
						csth.SymbolStyle=symbol;
						nline.Color=SwellSnapshot.SeriesColorTable[ci+10];
						nline.Thickness=chartlinethickness;
						csth.LineStyle=nline;
						csth.Label=MainForm.GetCurrChanLabel(ci+1);
						csth.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
						csth.X.CopyDataIn(newwfdata.GetTVals());
						csth.Y.CopyDataIn(newwfdata.GetVals());
						csth.LineStyle.MiterLimit = 0f;
						ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(csth);
						ch.ChartArea.AxisY.Text="THD %";
					}
				}
			}
			else if(chi.chartdef.content==CHART_CHECK_DATA)
			{
				// Check-data series are drawn for every mapped channel index below the length of
				// `CheckDataVals`. `vchans` selection is not consulted in this branch.
				for(int vi=0;vi<chi.chartdef.vchans.Length;++vi)
				{
					int si=Snapshot.ChanOrder[vi];
					if(si<CheckDataVals.Length)
					{
						C1.Win.C1Chart.ChartDataSeries csv = new C1.Win.C1Chart.ChartDataSeries();
						C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
						C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
						symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
						

						int tarsize=0;
						for(int dx=0;dx<wd.VPtCt.Length;++dx)
						{
							if(wd.VPtCt[dx]>=chi.zoomsetting.zoomstart && wd.VPtCt[dx]<=chi.zoomsetting.zoomend)
								tarsize++;
						}
						SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
						// Check data sits on the raw voltage time base, so it uses the same
						// window-based `Init` argument as the wave-shape series.
						newwfdata.Init(tarsize/1200);
						for(int dx=0;dx<wd.VPtCt.Length;++dx)
						{
							double xx=wd.VPtCt[dx];
							if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
							{
								float d = CheckDataVals[si][dx];
								// The scaled time is computed in double and then narrowed to float
								// for the compressor.
								float xc = (float)(wd.VPtCt[dx]*m_TimeScaleMult);
								newwfdata.Add(d,xc);
							}
						}
						newwfdata.Finish();


						csv.SymbolStyle=symbol;
						nline.Color=SwellSnapshot.SeriesColorTable[si];
						nline.Thickness=chartlinethickness;
						csv.LineStyle=nline;
						csv.Label=CheckData.CheckDataLabels[si];
						csv.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
						csv.X.CopyDataIn(newwfdata.GetTVals());
						csv.Y.CopyDataIn(newwfdata.GetVals());
						csv.LineStyle.MiterLimit = 0f;
						ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(csv);
						ch.ChartArea.AxisY.Text="Volt Diff";
					}
				}
			}
			else if(chi.chartdef.content==CHART_RMS_DEVIATION)
			{
				for(int vi=0;vi<chi.chartdef.vchans.Length;++vi)
				{
					int si=Snapshot.ChanOrder[vi];
					// Only channel indexes below 10 are considered, so the DC slot never appears
					// on the deviation chart.
					if(si<DCOFFSET)		// Only voltage channels
					{
						if(chi.chartdef.vchans[si])
						{
							float [] curpts = new float[1];

							curpts=wd.RMSVPtCt;

							int tarsize=0;
							for(int dx=0;dx<curpts.Length;++dx)
							{
								float xx=curpts[dx];
								if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
									tarsize++;
							}
							SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
							newwfdata.Init(1);	// No DC removal in compression
							float[] devdata = new float[1];
							// The center starts as the channel's nominal RMS. With `wd.freqsync`
							// it becomes the mean of the first two RMS values, for example 119.8
							// and 120.2 give 120.0. A rated value still overrides both when
							// `devusenominal` is off.
							float devcenter = wd.RMSVNominal[si];
							if(wd.freqsync)
								devcenter=(wd.RMSVVals[si][0]+wd.RMSVVals[si][1])/2;

							if(!chi.chartdef.devusenominal)
							{
								if(chi.chartdef.ratedval!=float.MaxValue)
								{
									devcenter=chi.chartdef.ratedval;
								}
							}
							// Deviation values are computed for the whole channel into `devdata`,
							// which is indexed like `RMSVPtCt`.
							SwellSnapshot.ComputeVoltageDeviation(ref wd,si,devcenter,ref devdata);
							for(int dx=0;dx<curpts.Length;++dx)
							{
								float xx=curpts[dx];
								if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
								{
									float yy =  devdata[dx];
									// When the center is below 50, every point becomes
									// `float.MaxValue` and the range trackers are left untouched
									// for this channel.
									if(devcenter<50)
										yy=float.MaxValue;
									else
									{
										if(yy>maxpfrmsval) maxpfrmsval=yy;
										if(yy<minpfrmsval) minpfrmsval=yy;
									}
									newwfdata.Add(yy,curpts[dx]*m_TimeScaleMult);
								}
							}
							newwfdata.Finish();

							C1.Win.C1Chart.ChartDataSeries csv = new C1.Win.C1Chart.ChartDataSeries();
							C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
							C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
							symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
							csv.SymbolStyle=symbol;
							System.Drawing.Color cs = SwellSnapshot.SeriesColorTable[si];
							if(si == DCOFFSET)
								cs = SwellSnapshot.SeriesColorTable[14];	// Use current color
							nline.Color=cs;
							nline.Thickness=chartlinethickness;
							csv.LineStyle=nline;
							csv.Label=MainForm.GetVoltChanLabel(si+1)+" %";
							csv.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
							csv.X.CopyDataIn(newwfdata.GetTVals());
							csv.Y.CopyDataIn(newwfdata.GetVals());
							csv.LineStyle.MiterLimit = 0f;
							ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(csv);
							ch.ChartArea.AxisY.Text="RMS Deviation %";
						
						}
					}
				}
			}
			else if(chi.chartdef.content==CHART_KVA || chi.chartdef.content==CHART_KW || chi.chartdef.content==CHART_KVAR || chi.chartdef.content==CHART_PF)
			{
				// With a single source, only the first `powchans` entry counts and it reads power
				// index 3. Otherwise each selected entry reads its own index.
				for(int vi=0;vi<chi.chartdef.powchans.Length;++vi)
				{
					int powi = -1;
					if(issinglesource)
					{
						if(vi==0 && chi.chartdef.powchans[vi])
							powi=3;
					}
					else
					{
						if(chi.chartdef.powchans[vi])
							powi=vi;
					}
					if(powi>=0)
					{
						float [] nvals;
						// The content string picks which per-phase power array to read. Anything
						// that is not kVA, kW or kVAR falls through to power factor.
						if(chi.chartdef.content==CHART_KVA)
							nvals = wd.KVAVals[powi];
						else if(chi.chartdef.content==CHART_KW)
							nvals = wd.KWVals[powi];
						else if(chi.chartdef.content==CHART_KVAR)
							nvals = wd.KVARVals[powi];
						else
							nvals = wd.PFVals[powi];

						int tarsize=0;
						for(int dx=0;dx<wd.PowerPtCt.Length;++dx)
						{
							if(wd.PowerPtCt[dx]>=chi.zoomsetting.zoomstart && wd.PowerPtCt[dx]<=chi.zoomsetting.zoomend)
								tarsize++;
						}
						SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
						newwfdata.Init(1);	
						for(int dx=0;dx<wd.PowerPtCt.Length;++dx)
						{
							float xx=wd.PowerPtCt[dx];
							if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
							{
								float d = nvals[dx];
								// `float.MaxValue` marks a missing power sample and is skipped for
								// both plotting and range. Power charts reuse the RMS-deviation
								// trackers.
								if(d != float.MaxValue)
								{
									newwfdata.Add(d,xx*m_TimeScaleMult);
									if(d<=minpfrmsval) minpfrmsval=d;
									if(d>=maxpfrmsval) maxpfrmsval=d;
								}
							}
						}
						newwfdata.Finish();

						C1.Win.C1Chart.ChartDataSeries csp = new C1.Win.C1Chart.ChartDataSeries();
						C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
						C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
						symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
						csp.SymbolStyle=symbol;
						// Colors follow the loop position `vi`, while labels follow `powi`. For a
						// single source, label index 3 is used with color 0.
						System.Drawing.Color cs = SwellSnapshot.SeriesColorTable[vi];
						nline.Color=cs;
						nline.Thickness=chartlinethickness;
						csp.LineStyle=nline;
						int seindex=powi;
						if(isdeltasource)
							seindex+=3;
						// The content string is appended to the phase label and also becomes the
						// Y-axis title.
						csp.Label=SwellSnapshot.PowerSeriesLabels[seindex]+" "+chi.chartdef.content;
						csp.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
						csp.X.CopyDataIn(newwfdata.GetTVals());
						csp.Y.CopyDataIn(newwfdata.GetVals());
						csp.LineStyle.MiterLimit = 0f;
						ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(csp);
						ch.ChartArea.AxisY.Text=chi.chartdef.content;							
					}
				}
			}
			else if(chi.chartdef.content==CHART_TOTAL_KVA || chi.chartdef.content==CHART_TOTAL_KW || chi.chartdef.content==CHART_TOTAL_KVAR || chi.chartdef.content==CHART_TOTAL_PF)
			{
				float [] nvals;
				// A single source has no total arrays, so its index-3 per-phase arrays are plotted
				// as the total.
				if(issinglesource)
				{
					if(chi.chartdef.content==CHART_TOTAL_KVA)
						nvals = wd.KVAVals[3];
					else if(chi.chartdef.content==CHART_TOTAL_KW)
						nvals = wd.KWVals[3];
					else if(chi.chartdef.content==CHART_TOTAL_KVAR)
						nvals = wd.KVARVals[3];
					else
						nvals = wd.PFVals[3];
				}
				else
				{
					if(chi.chartdef.content==CHART_TOTAL_KVA)
						nvals = wd.TotalKVAVals;
					else if(chi.chartdef.content==CHART_TOTAL_KW)
						nvals = wd.TotalKWVals;
					else if(chi.chartdef.content==CHART_TOTAL_KVAR)
						nvals = wd.TotalKVARVals;
					else
						nvals = wd.TotalPFVals;
				}

				int tarsize=0;
				for(int dx=0;dx<wd.PowerPtCt.Length;++dx)
				{
					if(wd.PowerPtCt[dx]>=chi.zoomsetting.zoomstart && wd.PowerPtCt[dx]<=chi.zoomsetting.zoomend)
						tarsize++;
				}
				SwellSnapshot.CMPMinMax newwfdata = new SwellSnapshot.CMPMinMax();
				newwfdata.Init(1);	
				for(int dx=0;dx<wd.PowerPtCt.Length;++dx)
				{
					float xx=wd.PowerPtCt[dx];
					if(xx>=chi.zoomsetting.zoomstart && xx<=chi.zoomsetting.zoomend)
					{
						float d = nvals[dx];
						if(d != float.MaxValue)
						{
							newwfdata.Add(d,xx*m_TimeScaleMult);
							if(d<=minpfrmsval) minpfrmsval=d;
							if(d>=maxpfrmsval) maxpfrmsval=d;
						}
					}
				}
				newwfdata.Finish();

				C1.Win.C1Chart.ChartDataSeries csp = new C1.Win.C1Chart.ChartDataSeries();
				C1.Win.C1Chart.ChartSymbolStyle symbol = new ChartSymbolStyle();
				C1.Win.C1Chart.ChartLineStyle nline = new ChartLineStyle();
				symbol.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
				csp.SymbolStyle=symbol;
				// Only one total series is drawn, always with color 0 and the content string as
				// its label.
				System.Drawing.Color cs = SwellSnapshot.SeriesColorTable[0];
				nline.Color=cs;
				nline.Thickness=chartlinethickness;
				csp.LineStyle=nline;
				csp.Label=chi.chartdef.content;
				csp.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
				csp.X.CopyDataIn(newwfdata.GetTVals());
				csp.Y.CopyDataIn(newwfdata.GetVals());
				csp.LineStyle.MiterLimit = 0f;
				ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(csp);
				ch.ChartArea.AxisY.Text=chi.chartdef.content;							
			}

			// A `zoomend` of `float.MaxValue` means no zoom. The axis then runs from minus the
			// pre-buffer to the last voltage time, so 100 ms and 900 ms in seconds mode give -0.1
			// to 0.9.
			if(chi.zoomsetting.zoomend==float.MaxValue)
			{
				ch.ChartArea.AxisX.SetMinMax(-wd.prebuff*m_TimeScaleMult,wd.VPtCt[wd.VPtCt.Length-1]*m_TimeScaleMult);
			}
			else
			{
				ch.ChartArea.AxisX.SetMinMax(chi.zoomsetting.zoomstart*m_TimeScaleMult,chi.zoomsetting.zoomend*m_TimeScaleMult);
			}

			// The counts must be on `chi` before `SetupYAxisMenus`, which receives only `chi`.
			chi.vct = vct;
			chi.cct=cct;
			chi.fct=fct;
			SetupYAxisMenus(chi);
			// Each chart kind gets its own range setter, fed with the trackers filled by its
			// branch. Check data uses none of them.
			if(chi.chartdef.content==CHART_WAVE_SHAPE)	
			{
				SetWSChartRanges(chi,ch,vct,cct,maxvval,maxcval,lohidccurr,lohicurr);		
			}
			else if(chi.chartdef.content==CHART_RMS)
			{
				SetRMSChartRange(chi,ch,vct,cct,minvrmsval,maxvrmsval,mincrmsval,maxcrmsval);
			}
			else if(chi.chartdef.content==CHART_VFREQ_RMS)
			{
				SetVFreqRMSChartRange(chi,ch,vct,minvrmsval,maxvrmsval,minfval,maxfval);
			}
			else if(chi.chartdef.content==CHART_VFREQDEV_RMS)
			{
				SetVFreqDevRMSChartRange(chi,ch,vct,minvrmsval,maxvrmsval,minfval,maxfval);
			}
			else if(chi.chartdef.content==CHART_CHECK_DATA)
			{
				SetCheckDataChartRange(chi,ch);
			}
			else if(chi.chartdef.content==CHART_RMS_DEVIATION)
			{
				SetChartRange(chi,ch,minpfrmsval,maxpfrmsval);
			}
			else if(chi.chartdef.content==CHART_THD)
			{
				SetChartRange(chi,ch,mincthdval,maxcthdval);
			}
			else if(chi.chartdef.content==CHART_KVA || chi.chartdef.content==CHART_KW || chi.chartdef.content==CHART_KVAR || chi.chartdef.content==CHART_PF
				|| chi.chartdef.content==CHART_TOTAL_KVA || chi.chartdef.content==CHART_TOTAL_KW || chi.chartdef.content==CHART_TOTAL_KVAR || chi.chartdef.content==CHART_TOTAL_PF)
			{
				SetChartRange(chi,ch,minpfrmsval,maxpfrmsval);
			}

			// The Y-axis ranges of every chart on the form, not just this one, are saved under the
			// current page name.
			for(int ci=0;ci<m_ChartInfo.Count;++ci)
			{
				m_YAxisSettings.Set(cmbPageDefs.Text,ci,0,m_ChartInfo[ci].yaxisranges[0]);
				m_YAxisSettings.Set(cmbPageDefs.Text,ci,1,m_ChartInfo[ci].yaxisranges[1]);
			}

			// Tick units are computed after the axis ranges are set. `EndUpdate` closes the batch
			// opened before the branches, and `Update` then redraws the chart.
			Utils.CalcYMajorUnit(ch,ch.ChartArea.AxisY);
			Utils.CalcYMajorUnit(ch,ch.ChartArea.AxisY2);
			Utils.CalcXMajorUnit(ch,ch.ChartArea.AxisX);
			ch.EndUpdate();
			ch.Update();
		}
	
	}

}
