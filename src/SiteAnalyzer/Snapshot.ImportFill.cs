/*
 * Loads one snapshot's voltage and current samples from disk into per-channel arrays, each with a
 * time axis in milliseconds, and then plots them on a chart with two series groups. ImportSnapshot
 * sets the DC flags and the default samples-per-cycle. It then picks the tab-separated text reader
 * or the binary reader. The binary reader reads either a per-event file or one block of the
 * combined Snapshots.lgd file. FillSnapshotChart draws VoltVals, CurrVals, VPtCt and CPtCt within
 * the zoom index range and sizes the axes from the drawn values. Import and NewSite reset the
 * per-site state, and CheckData builds seven three-channel voltage sums.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace SiteAnalyzer {
	public partial class Snapshot : Form {
		/// <summary>
		/// Returns 0 on success. Returns -1 when neither source file exists, the user cancels an
		/// open failure, the header read fails, or the event ID is not in the index. It opens
		/// m_stream and m_br before calling ReadBinaryHeader, which takes no arguments, and closes
		/// them before returning once they are open.
		/// </summary>
		private int ImportBinarySnapshot(int SnapshotID, 
				out float[][] voltvals, out float[][] currvals,
				out double[] vptct, out double[] cptct) {
			// The outputs start null, so every -1 return leaves them null.
			voltvals=null;
			currvals=null;
			vptct=null;
			cptct=null;
			
			// The per-event file is tried first; the combined Snapshots.lgd file is used only when
			// the per-event file is absent.
			string sn=SitePanel.GetSitePath() + "\\ES" + SnapshotID.ToString() + ".lgd";

			//------COMTRADE
			string snSnapfnm = SitePanel.GetSitePath() + "\\Snapshots.lgd";     //comtrade

            int elements=0;
			// Stays 0 unless a version is read, and 0 selects 16-bit samples stored in tenths.
			short evlogversion=0;


            int tried = 0;
			if (File.Exists(sn))
			{
				// An IOException, such as a sharing violation, is retried every 100 ms. After six
				// failures the user chooses Retry, which restarts the count, or Cancel, which
				// returns -1. Any other exception prompts the user at once, with no retries.
				while (true)
				{
					try
					{
						m_stream = File.Open(sn, FileMode.Open, FileAccess.Read, FileShare.Read);
						m_br = new System.IO.BinaryReader(m_stream);
						break;
					}
					catch (IOException exc)
					{
						System.Console.WriteLine(exc);
						if (m_br != null)
							m_br.Close();
						if (m_stream != null)
							m_stream.Close();
						tried++;
						if (tried > 5)
						{
							if (MessageBox.Show("Unable to Open file: " + sn + "\n\n" + exc.Message, "Error",
								MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
							{
								return -1;
							}
							tried = 0;
						}
						System.Threading.Thread.Sleep(100);
					}
					catch(Exception ex) {
						System.Console.WriteLine(ex);
						if (m_br != null)
							m_br.Close();
						if (m_stream != null)
							m_stream.Close();
						if (MessageBox.Show("Unable to Open file: " + sn + "\n\n" + ex.Message, "Error",
								MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
						{
							return -1;
						}
					}
				}

				// A negative header result aborts the import with the file closed.
				if (ReadBinaryHeader() < 0)
				{
					m_br.Close();
					m_stream.Close();
					return -1;
				}

				//Read version
				if (m_br.ReadInt16()==0x1234) { 	//magic #
					evlogversion = m_br.ReadInt16();
					if (evlogversion >= 3) {
						short spc = m_br.ReadInt16();
						// A non-positive samples-per-cycle value falls back to the defaults, as in
						// the Snapshots.lgd branch below.
						if (spc > 0) {
							m_CurrSamplesPerCycle = spc;
							m_VoltsSamplesPerCycle = spc;
						} else {
							m_VoltsSamplesPerCycle = DEFAULT_VSPC;
							m_CurrSamplesPerCycle = DEFAULT_CSPC;
						}
					}
				}
				else m_stream.Seek(-2,SeekOrigin.Current);		//rebackup

				// Without the marker, the two bytes were rewound so they are read as sample data.
				// Each record holds ten voltage values and then five current values: shorts for
				// version 0 (30 bytes) and floats otherwise (60 bytes). For example, 6,000 bytes
				// left after the header give 200 records at version 0 and 100 otherwise; integer
				// division drops a trailing partial record.
				if (evlogversion==0) 
					elements = (int)(m_stream.Length-m_stream.Position)/30;		//sample size: 500 bytes w/ 24 byte header, 30 byte sample size for no evlogversion, therefore header must've been 20b
				else 
					elements = (int)(m_stream.Length-m_stream.Position)/60;		//for evlogversion 1, sample size is 60!
			}
			else if (File.Exists(snSnapfnm))
			{
				tried = 0;
				while (true)
				{
					try
					{
						m_stream = File.Open(snSnapfnm, FileMode.Open, FileAccess.Read, FileShare.Read);
						m_br = new System.IO.BinaryReader(m_stream);
						break;
					}
					catch (IOException exc)
					{
						System.Console.WriteLine(exc);
						if (m_br != null)
							m_br.Close();
						if (m_stream != null)
							m_stream.Close();
						tried++;
						if (tried > 5)
						{
							if (MessageBox.Show("Unable to Open file: " + snSnapfnm + "\n\n" + exc.Message, "Error",
								MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
							{
								return -1;
							}
							tried = 0;
						}
						System.Threading.Thread.Sleep(100);
					}
					catch(Exception ex) {
						System.Console.WriteLine(ex);
						if (m_br != null)
							m_br.Close();
						if (m_stream != null)
							m_stream.Close();
						if (MessageBox.Show("Unable to Open file: " + snSnapfnm + "\n\n" + ex.Message, "Error",
								MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
						{
							return -1;
						}
					}
				}

				if (ReadBinaryHeader() < 0)
				{
					m_br.Close();
					m_stream.Close();
					return -1;
				}

				// Finds the index entry whose eventid matches, seeks to its offset, skips the
				// marker without checking it and reads the version. The record count always
				// divides bsz by 60, the float record size, whatever the version.
				bool found = false;
				for (int idx=0; idx<m_SnapshotsList.Count; idx++) {
					if (m_SnapshotsList[idx].eventid == SnapshotID) {
						found = true;
						m_stream.Seek(m_SnapshotsList[idx].offset, SeekOrigin.Begin);
						m_br.ReadInt16();	//magic #
						evlogversion = m_br.ReadInt16();
						if (evlogversion >= 3) {
							short spc = m_br.ReadInt16();
							if (spc > 0) {
								m_CurrSamplesPerCycle = spc;
								m_VoltsSamplesPerCycle = spc;
							} else {
								m_VoltsSamplesPerCycle = DEFAULT_VSPC;
								m_CurrSamplesPerCycle = DEFAULT_CSPC;
							}
						}
						elements = m_SnapshotsList[idx].bsz/60;
						break;
					}
				}
				// An ID missing from the index closes the file and returns -1 with null outputs.
				if (!found) {
					m_br.Close();
					m_stream.Close();
					return -1;
				}
			}
			else return -1;

			// The AC frequency at the snapshot's displayed time turns sample indexes into
			// milliseconds. The configured cycle count limits how many current samples are
			// decoded.
			float freq=(float)EventLog.GetACFreq(Convert.ToDateTime(this.labDateTime.Text));  //comtrade, zero-crossing
            int ncycles=MainForm.GetSnapshotCycles();
            int count=0;

			// Allocates ten voltage channels and six current slots; slot 5 holds the sum computed
			// below and is not read from the file. Current arrays scale by the current-to-voltage
			// samples-per-cycle ratio, which is 1 whenever version 3 supplied one rate for both.
			voltvals=new float[10][];
			for (int i=0; i<10; i++)
				voltvals[i]=new float[elements];
			currvals=new float[6][];
			for (int i=0; i<6; i++)
				currvals[i]=new float[elements*m_CurrSamplesPerCycle/m_VoltsSamplesPerCycle];
			vptct=new double[elements];
			cptct=new double[elements*m_CurrSamplesPerCycle/m_VoltsSamplesPerCycle];

			float phaseCorrection = MainForm.GetPhaseCurrCorrVal();
			float neutCorrection = MainForm.GetNeutCurrCorrVal();
			float voltCorrection = MainForm.GetVoltCorrection();

			// Each record gives one voltage time point. With 128 samples per cycle at 60 Hz,
			// record 64 lands at 64 / 7680 × 1000 ≈ 8.33 ms. Version 0 shorts are tenths, so 1234
			// becomes 123.4 before the voltage correction, and NaN floats become 0.
			while (count<elements) {
			    vptct[count]=count/(m_VoltsSamplesPerCycle*freq)*1000f;
				for (int c=0; c<10; c++) {
					if (evlogversion==0) 
						voltvals[c][count] = ((float)m_br.ReadInt16())/10f*voltCorrection;
					else {
						float cc = m_br.ReadSingle();
						if (!float.IsNaN(cc))
						  voltvals[c][count] = cc*voltCorrection;
						else voltvals[c][count] = 0f;
					}
				}
				// Currents are decoded only for the first samples-per-cycle × configured-cycles
				// records. Later records skip their five current values (10 bytes as shorts, 20 as
				// floats) so the stream stays aligned on the next record.
				if (count<m_CurrSamplesPerCycle*ncycles) {
					cptct[count]=count/(m_CurrSamplesPerCycle*freq)*1000f;
					currvals[5][count]=0f;
					// Channels below nphases are added into slot 5: channels 0 to 3 normally, or 0
					// to 2 when DC current is enabled, which keeps channel 3 out of the sum.
					// Channel 4 is stored but never summed.
					int nphases=4;
					if (m_DCAEnable) nphases--;
					for (int c=0; c<5; c++) {
						float val=0f;
						if (evlogversion==0) {
							// Phase channels 0 to 2 get the phase correction, channel 3 gets the
							// neutral correction and channel 4 gets none.
							val=((float)m_br.ReadInt16())/10f;
							if (c<3)
								val*=phaseCorrection;
							else if (c==3) 
								val*=neutCorrection;
						}
						else {
							float vvv = m_br.ReadSingle();
							if (!float.IsNaN(vvv)) {
								val = vvv;
								if (c<3) val*=phaseCorrection;
								else if (c==3) val *= neutCorrection;
							} else val = 0f;
						}
						// Inversion comes after the correction and before summing, so an inverted
						// channel is subtracted in slot 5.
						if (MainForm.GetInvCurrent(c)) val*=-1;
						if (c<nphases) {
							currvals[c][count]=val;
								currvals[5][count]+=val;
						}
						else currvals[c][count]=val;
					}
				} else {
					if (evlogversion == 0)
						m_stream.Seek(10,SeekOrigin.Current);
					else m_stream.Seek(20,SeekOrigin.Current);
				}
				count++;
			}
			m_br.Close();
			m_stream.Close();

			return 0;
		}
		/// <summary>
		/// Reads ES&lt;id&gt;.dat, or ZBES&lt;id&gt;.dat when ZBMode is set, as tab-separated text
		/// in two passes. The first pass counts data lines to size the arrays, and the second
		/// reopens the file and parses them. Blank lines and lines starting with a comma are
		/// skipped in both passes, so the counts agree. Returns -1 when there are no data lines and
		/// 0 otherwise, including after a caught I/O exception.
		/// </summary>
		private int ImportASCIISnapshot(int SnapshotID, 
				out float[][] voltvals, out float[][] currvals,
				out double[] vptct, out double[] cptct) {
			voltvals=null;
			currvals=null;
			vptct=null;
			cptct=null;
			
			string path = SitePanel.GetSitePath();
			if (ZBMode)
				path += "\\ZBES";
			else path += "\\ES";
			path += SnapshotID.ToString() + ".dat";
			StreamReader r = null;
			string line;
			int count=0;

			try
			{
				r = new StreamReader(path);
				line = r.ReadLine();
				while (line != null)
				{
					line = line.Trim();
					if ((line != "") && (line.Substring(0,1) != ","))
					{
						count++;
					}
					line = r.ReadLine();
				}
				if (count == 0)
					return -1;
				float freq=(float)EventLog.GetACFreq(Convert.ToDateTime(this.labDateTime.Text)); //comtrade, zero-crossing
				int ncycles = MainForm.GetSnapshotCycles();
				int index = 0;

				voltvals=new float[10][];
				for (int i=0; i<10; i++)
					voltvals[i]=new float[count];
				currvals=new float[6][];
				for (int i=0; i<6; i++)
					currvals[i]=new float[count];
				vptct=new double[count];
				// Current value arrays use the line count, while cptct scales by the
				// samples-per-cycle ratio. This method never changes the rates, so the defaults
				// set by ImportSnapshot apply.
				cptct=new double[count*m_CurrSamplesPerCycle/m_VoltsSamplesPerCycle];

				r.Close();
				r = new StreamReader(path);
				line = r.ReadLine();

				float phaseCorrection = MainForm.GetPhaseCurrCorrVal();
				float neutralCorrection = MainForm.GetNeutCurrCorrVal();
				float voltCorrection = MainForm.GetVoltCorrection();

				while (line != null)
				{
					line = line.Trim();
					if ((line != "") && (line.Substring(0,1) != ","))
					{
						vptct[index]=index/(m_VoltsSamplesPerCycle*freq)*1000f;
						// Each field is found by scanning for a tab from one past the previous
						// end. Every field after the first keeps its leading tab, which the float
						// conversion accepts as whitespace. When no tab is found, the field runs
						// to the end of the line.
						int start=0, end=0;
						int voltAttempts = 10;
						int currAttempts = 5;
						// ZB files carry three voltage fields and three current fields, and the
						// third voltage field is stored in channel 4, leaving channel 2 at zero.
						if (ZBMode) {
							voltAttempts = 3;
							currAttempts = 3;
						}
						for (int i=0; i<voltAttempts; i++) {
							start = end;
							end = line.IndexOf('\t',start+1);
							if (end<0) end = line.Length;
							if (ZBMode && i==2)
								voltvals[4][index] = Convert.ToSingle(line.Substring(start, end - start))*voltCorrection;
							else voltvals[i][index] = Convert.ToSingle(line.Substring(start, end - start))*voltCorrection;
						}
						// Currents are read only within the configured cycle window and only when
						// the line has fields left after the voltages; empty current fields stay
						// 0. In ZBMode every non-empty current is added to slot 5, not only those
						// below nphases.
						if ((index<m_CurrSamplesPerCycle*ncycles)&&(end<line.Length)) {
							cptct[index]=index/(m_CurrSamplesPerCycle*freq)*1000f;
							currvals[5][index]=0f;
							int nphases=4;
							if (m_DCAEnable) nphases--;
							for (int i=0; i<currAttempts; i++) {
								start = end;
								end = line.IndexOf('\t',start+1);
								if (end<0) end = line.Length;
								string substr = line.Substring(start, end - start);
								if (substr != "")
								{
									float value = Convert.ToSingle(substr);
									if (i < 3)
										value *= phaseCorrection;
									else if (i == 3)
										value *= neutralCorrection;

									if (MainForm.GetInvCurrent(i)) value*=-1;
									currvals[i][index]=value;
									if ((i<nphases) || (ZBMode))
										currvals[5][index]+=value;
								}
							}
						}
						index++;
					}
					line = r.ReadLine();
				}
			}
			catch (IOException exc)
			{
				System.Console.WriteLine(exc);
				MessageBox.Show("File I/O Exception: " + exc.Message);
			}
			finally
			{
				if (r != null)
					r.Close();
			}
			return 0;
		}
		private int ImportSnapshot(int SnapshotID, 
							out float[][] voltvals, out float[][] currvals,
							out double[] vptct, out double[] cptct) {
			voltvals=null;
			currvals=null;
			vptct=null;
			cptct=null;
			
			int result=0;
			string path=SitePanel.GetSitePath()+"\\ES"+SnapshotID.ToString()+".dat";
			string ZBpath=SitePanel.GetSitePath()+"\\ZBES"+SnapshotID.ToString()+".dat";	//ZB
			DateTime dt = Convert.ToDateTime(this.labDateTime.Text);
			// The DC flags are looked up for the snapshot's time before either reader runs,
			// because both readers use m_DCAEnable to choose which currents join the sum.
			// Resetting samples-per-cycle keeps a rate read from an earlier binary snapshot from
			// carrying over.
			m_DCAEnable = GetDCStatus(3, dt);
			m_DCVEnable = GetDCStatus(4, dt);

			m_VoltsSamplesPerCycle = Snapshot.DEFAULT_VSPC;
			m_CurrSamplesPerCycle = Snapshot.DEFAULT_CSPC;

			// ZBMode holds only when the ZB text file is the only per-event file and the ID is not
			// in the combined snapshots file. The text reader is chosen whenever either .dat file
			// applies, and the binary reader otherwise.
			ZBMode = File.Exists(ZBpath) && !File.Exists(path) && !ExistsInSnapshotsFile((uint)SnapshotID);    //ZB

			if (File.Exists(path) || ZBMode)
				result=ImportASCIISnapshot(SnapshotID,
					out voltvals, out currvals, out vptct, out cptct);
			else result=ImportBinarySnapshot(SnapshotID,
				out voltvals, out currvals, out vptct, out cptct);
			// Annotations load only after a successful import; the last tooltip is cleared in both
			// cases.
			if (result>=0) m_c1Chart1Annot.Load(AnnotationFile.ChartID.Snapshot, SnapshotID);
            m_c1Chart1Annot.ClearLastToolTip();
			return result;
		}
		/// <summary>
		/// Builds seven check traces, each a signed sum of three voltage channels per sample, and
		/// returns the largest absolute value among them. For example, channels 0, 1 and 4 at 120,
		/// -60 and -59 give 1 for trace 0. Every voltage array must be at least as long as channel
		/// 0, and there must be at least ten channels.
		/// </summary>
		private float CheckData(float[][] voltvals, out float[][] checkdatavals) {
			int count = voltvals[0].Length;
			checkdatavals = new float[7][];
			for (int i=0; i<7; i++)
				checkdatavals[i] = new float[count];
			float maxval = 0;
			for (int i=0; i<count; i++) {
				float val = voltvals[0][i] + voltvals[1][i] + voltvals[4][i];
				checkdatavals[0][i] = val;
				if (Math.Abs(val)>maxval)
					maxval = (float)Math.Abs(val);
				val = voltvals[2][i] - voltvals[3][i] + voltvals[9][i];
				checkdatavals[1][i] = val;
				if (Math.Abs(val)>maxval)
					maxval = (float)Math.Abs(val);
				val = voltvals[5][i] - voltvals[6][i] + voltvals[9][i];
				checkdatavals[2][i] = val;
				if (Math.Abs(val)>maxval)
					maxval = (float)Math.Abs(val);
				val = voltvals[7][i] - voltvals[8][i] + voltvals[9][i];
				checkdatavals[3][i] = val;
				if (Math.Abs(val)>maxval)
					maxval = (float)Math.Abs(val);
				val = voltvals[0][i] - voltvals[2][i] + voltvals[5][i];
				checkdatavals[4][i] = val;
				if (Math.Abs(val)>maxval)
					maxval = (float)Math.Abs(val);
				val = voltvals[4][i] - voltvals[5][i] + voltvals[7][i];
				checkdatavals[5][i] = val;
				if (Math.Abs(val)>maxval)
					maxval = (float)Math.Abs(val);
				val = voltvals[1][i] - voltvals[7][i] + voltvals[2][i];
				checkdatavals[6][i] = val;
				if (Math.Abs(val)>maxval)
					maxval = (float)Math.Abs(val);
			}
			return maxval;
		}
		/// <summary>
		/// Draws the form's own chart first, then runs ComputePowerStuff and DrawForm.
		/// </summary>
		private void FillSnapshotChart() {
			
			FillSnapshotChart(this.c1Chart1);
			ComputePowerStuff();
			DrawForm();
		}
		/// <summary>
		/// Both series groups are emptied before the null check, so a null VoltVals leaves a blank
		/// chart. Group 0 holds voltages and DC volts. Currents go to group 1 on the second Y axis,
		/// or to group 0 when no voltage series was drawn.
		/// </summary>
		private void FillSnapshotChart(C1.Win.C1Chart.C1Chart ch) {
			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
			ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
			if (VoltVals == null)
				return;
			int graphCount=0;
			
			// ZoomEnd at float.MaxValue means no zoom, so the index ranges cover the full arrays;
			// end indexes are exclusive.
			if (ZoomEnd == float.MaxValue) {
				ZoomVStartIdx = 0;
				ZoomCStartIdx = 0;
				ZoomVEndIdx = VPtCt.Length;
				ZoomCEndIdx = CPtCt.Length;
			}
			int i = ZoomVEndIdx - ZoomVStartIdx;
			C1.Win.C1Chart.ChartDataSeries series;
			C1.Win.C1Chart.ChartSymbolStyle series_symbolStyle;
			C1.Win.C1Chart.ChartLineStyle series_lineStyle;
		
			int seriesCount = 0;
			float maxVAmp = 0f;

			int volts = 10;
			// Stays true only when no AC voltage channel is drawn, which lets the DC volts minimum
			// and maximum drive the left axis range.
			bool allowYAutoAdjust = true;
			if (ZBMode)
				volts = 3;

			float downrange, uprange;

			// Channels are visited in ChanOrder; in ZBMode only the first three entries are
			// considered.
			for (int ii=0; ii<volts; ii++) {
				int j = ChanOrder[ii];
				if (VChans[j]) {
					double[] xvals = new double[i];
					float[] yvals=new float[i];
					
					int idx = ZoomVStartIdx;
					allowYAutoAdjust = false;
					for (int y=0; y<i; y++) {
						float val = VoltVals[j][idx];
						xvals[y] = VPtCt[idx];
						yvals[y] = val;
						if (Math.Abs(val)>maxVAmp)
							maxVAmp = Math.Abs(val);
						idx++;
					}
					series=new ChartDataSeries();
					series_symbolStyle=new ChartSymbolStyle();
					series_lineStyle=new ChartLineStyle();
					series_symbolStyle.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
					series.SymbolStyle=series_symbolStyle;
					series_lineStyle.Color=SeriesColorTable[j];
					series_lineStyle.Thickness=2;
					series.LineStyle=series_lineStyle;
					series.Label = MainForm.GetVoltChanLabel(j+1);
					series.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
					series.X.CopyDataIn(xvals);
					series.Y.CopyDataIn(yvals);
					series.LineStyle.MiterLimit=0f;
					ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
					ch.ChartArea.AxisY.Text = "Volts";
					seriesCount++;
					graphCount++;
				}
			}

			float dcvMin = float.MaxValue;
			float dcvMax = float.MinValue;
			// DC volts come from current slot 4 and use the current time axis and zoom range, but
			// they are plotted in the voltage group.
			if (this.chkDCVolts.Checked) {
				i = ZoomCEndIdx - ZoomCStartIdx;
				int j = 4;
				{
					double[] xvals=new double[i];
					float[] yvals=new float[i];
					int idx = ZoomCStartIdx;
					for (int y=0; y<i; y++) {
						xvals[y] = CPtCt[idx];
						float val = CurrVals[j][idx];
						yvals[y] = val;
						if (val<dcvMin)
							dcvMin = val;
						if (val>dcvMax)
							dcvMax = val;
						if (Math.Abs(val)>maxVAmp)
							maxVAmp = Math.Abs(val);
						idx++;
					}
					series=new ChartDataSeries();
					series_symbolStyle=new ChartSymbolStyle();
					series_lineStyle=new ChartLineStyle();
					series_symbolStyle.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
					series.SymbolStyle=series_symbolStyle;
					series_lineStyle.Color=SeriesColorTable[j+10];
					series_lineStyle.Thickness=2;
					series.LineStyle=series_lineStyle;
					series.Label = "DC Volts";
					series.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
					series.X.CopyDataIn(xvals);
					series.Y.CopyDataIn(yvals);
					series.LineStyle.MiterLimit=0f;
					ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(series);
					ch.ChartArea.AxisY.Text = "Volts";

					seriesCount++;
					graphCount++;
				}
			}

			int seriesGroup;

			seriesGroup = 1;

			// With no voltage or DC volts series, currents take group 0 and the primary axis.
			if (graphCount==0)
				seriesGroup=0;

			i = ZoomCEndIdx - ZoomCStartIdx;
			float maxIAmp = 0f;
			// allDCOn stays true only if every plotted current point is from channel 3 with DC
			// current enabled; any other drawn channel clears it. allMinVal and allMaxVal track
			// only channel 3 values.
			bool allDCOn = true;
			float allMinVal = float.MaxValue;
			float allMaxVal = float.MinValue;

			for (int ii=0; ii<6; ii++)
			{
				if (CChans[ii]) {
					double[] xvals=new double[i];
					float[] yvals=new float[i];
					int idx = ZoomCStartIdx;
					
					for (int y=0; y<i; y++){ 
						float val = CurrVals[ii][idx];
						xvals[y] = CPtCt[idx];
						yvals[y] = val;
						if (m_DCAEnable && ii == 3) {
							if (val < allMinVal)
								allMinVal = val;
							if (val > allMaxVal)
								allMaxVal = val;
						}
						else
							allDCOn = false;
						if (Math.Abs(val)>maxIAmp)
							maxIAmp = Math.Abs(val);
						idx++;
					}
					series=new ChartDataSeries();
					series_symbolStyle=new ChartSymbolStyle();
					series_lineStyle=new ChartLineStyle();
					series_symbolStyle.Shape=C1.Win.C1Chart.SymbolShapeEnum.None;
					series_symbolStyle.Color=SeriesColorTable[ii+10];
					series.SymbolStyle=series_symbolStyle;
					series_lineStyle.Color=SeriesColorTable[ii+10];
					series_lineStyle.Thickness=2;
					series.LineStyle=series_lineStyle;
					if (m_DCAEnable && ii == 3)
						series.Label = "DC Current";
					else series.Label = MainForm.GetCurrChanLabel(ii+1);
					series.Display=C1.Win.C1Chart.SeriesDisplayEnum.Show;
					series.X.CopyDataIn(xvals);
					series.Y.CopyDataIn(yvals);
					series.LineStyle.MiterLimit=0f;
					ch.ChartGroups.ChartGroupsCollection[seriesGroup].ChartData.SeriesList.Add(series);
					if (seriesGroup == 0)
						ch.ChartArea.AxisY.Text = "Amps";
					else ch.ChartArea.AxisY2.Text = "Amps";
					seriesCount++;
				}
				
			}

			ch.ChartArea.AxisX.AutoMajor = true;
			ch.ChartArea.AxisX.AutoMinor = false;
			ch.ChartArea.AxisX.UnitMinor = 0;
			
			// The X axis spans the voltage time points of the zoom range. The guard avoids index
			// -1 when the end index is 0.
			ch.ChartArea.AxisX.Min = VPtCt[ZoomVStartIdx];
			ch.ChartArea.AxisX.Min = VPtCt[ZoomVStartIdx];
			if (ZoomVEndIdx>0)
				ch.ChartArea.AxisX.Max = VPtCt[ZoomVEndIdx-1];
			
			// The range menu gets the volts list in slot 0 when voltages are drawn, with the amps
			// list in slot 1 only if currents are drawn too. With currents alone, the amps
			// settings go into slot 0.
			if (graphCount > 0)
			{
				m_YAxisRangeMenu.SetValues(0, this.m_AxisRanges[0], m_VoltsRangeList);
				if (seriesCount > graphCount)
				{
					this.m_YAxisRangeMenu.SetY2Active(true);
					this.m_YAxisRangeMenu.SetValues(1, m_AxisRanges[1], m_AmpsRangeList);
				}
				else
				{
					this.m_YAxisRangeMenu.SetY2Active(false);
				}
			}
			else
			{
				this.m_YAxisRangeMenu.SetY2Active(false);
				if (seriesCount > 0)
					m_YAxisRangeMenu.SetValues(0, m_AxisRanges[1], m_AmpsRangeList);
			}

			// A manual range is used when GetRangeValues accepts it; otherwise the axis falls back
			// to auto. In auto, DC volts are padded by 10% of their span on each side, so min 2
			// and max 12 give 1 to 13; otherwise the axis is ±1.1 times the peak.
			if (graphCount > 0)
			{
				bool auto = false;
				if (!m_AxisRanges[0].auto)
				{
					float min = float.MaxValue;
					float max = float.MinValue;
					bool ret = false;
					if (allowYAutoAdjust && m_DCVEnable)
					{
						ret = YAxisRangeMenu.GetRangeValues(m_AxisRanges[0], dcvMin, dcvMax, ref min, ref max);
					}
					else
					{
						ret = YAxisRangeMenu.GetRangeValues(m_AxisRanges[0], -maxVAmp, maxVAmp, ref min, ref max);          
					}

					if (ret) 
					{
						ch.ChartArea.AxisY.SetMinMax(min, max);
					}
					else
					{
						auto = true;
					}
				}
				if (this.m_AxisRanges[0].auto | auto)
				{
					if (allowYAutoAdjust && m_DCVEnable)
					{
						float yrng = dcvMax - dcvMin;
						downrange = dcvMin - (yrng * .1f);
						uprange = dcvMax + (yrng * .1f);
						ch.ChartArea.AxisY.SetMinMax(downrange, uprange);
					}
					else
					{
						ch.ChartArea.AxisY.SetMinMax(-maxVAmp*1.1f, maxVAmp*1.1f);
					}
				}
			}

			// seriesCount above graphCount means at least one current series was drawn.
			if (seriesCount > graphCount)
			{
				bool auto = false;
				if (!m_AxisRanges[1].auto)
				{
					float min = float.MaxValue;
					float max = float.MinValue;
					bool ret = false;
					if (allDCOn && m_DCAEnable)
					{
						ret = YAxisRangeMenu.GetRangeValues(m_AxisRanges[1], allMinVal, allMaxVal, ref min, ref max);
					}
					else
					{
						ret = YAxisRangeMenu.GetRangeValues(m_AxisRanges[1], -maxIAmp, maxIAmp, ref min, ref max);          
					}

					if (ret) 
					{
						if (graphCount > 0)
							ch.ChartArea.AxisY2.SetMinMax(min, max);
						else
							ch.ChartArea.AxisY.SetMinMax(min, max);
					}
					else
					{
						auto = true;
					}
				}
				if (this.m_AxisRanges[1].auto | auto)
				{
					if (allDCOn && m_DCAEnable)
					{
						float yrng = allMaxVal - allMinVal;
						downrange = allMinVal - (yrng * .1f);
						uprange = allMaxVal + (yrng * .1f);
						if (graphCount > 0)
							ch.ChartArea.AxisY2.SetMinMax(downrange, uprange);
						else
							ch.ChartArea.AxisY.SetMinMax(downrange, uprange);
					}
					else
					{
						// With channel 4 hidden, a peak under 2 A gets a fixed ±2 range: a 1.5 A
						// peak gives ±2, while a 10 A peak gives ±11.
						if ((maxIAmp < 2f) && (!CChans[4]))
							maxIAmp = 2;
						else maxIAmp *= 1.1f;
						if (graphCount > 0)
							ch.ChartArea.AxisY2.SetMinMax(-maxIAmp, maxIAmp);
						else
							ch.ChartArea.AxisY.SetMinMax(-maxIAmp, maxIAmp);
					}
				}
			}
			
			// Major units are set after all axis limits are final.
			Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
			Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY2);

			Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
			
			ch.Update();
		}
		/// <summary>
		/// Refreshes the range lists and the field-note checkbox from the loaded configuration.
		/// </summary>
		public void RefreshOnConfigLoad() {
			UpdateRangeLists();
			this.chkDisplayFN.Checked = MainForm.GetSnapshotFNCheck();
		}
		/// <summary>
		/// Both lists are filled by the same GetRangeList call on the menu.
		/// </summary>
		private void UpdateRangeLists() {
			this.m_YAxisRangeMenu.GetRangeList(ref this.m_VoltsRangeList);
			this.m_YAxisRangeMenu.GetRangeList(ref this.m_AmpsRangeList);
		}
		/// <summary>
		/// Resets per-site state. It clears VPtCt and warns in-house users when Snapshots.lgd is
		/// missing, without stopping. It then reloads the DC status list, sets every axis range to
		/// auto with empty limits and passes both to the menu. It returns true in every case.
		/// </summary>
		public bool Import() {
			VPtCt = null;
			if (MainForm.m_InHouse)
			{
				string path = SitePanel.GetSitePath();
				if (!path.EndsWith("\\"))
					path += "\\";
				path += "Snapshots.lgd";
				if (!File.Exists(path))
				{
					Utils.MessageBoxShow(this, "Snapshots.lgd file is missing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			GetDCStatusList();
			for (int i=0; i<m_AxisRanges.Length; i++)
			{
				m_AxisRanges[i] = new YAxisRangeMenu.AxisRange();
				m_AxisRanges[i].auto = true;
				m_AxisRanges[i].min = "";
				m_AxisRanges[i].max = "";
			}
			UpdateRangeLists();
			m_YAxisRangeMenu.SetValues(0, this.m_AxisRanges[0], this.m_VoltsRangeList);
			m_YAxisRangeMenu.SetValues(1, this.m_AxisRanges[1], this.m_AmpsRangeList);
			return true;
		}

		/// <summary>
		/// Clears every channel selection, checkbox, text field and chart series, drops the loaded
		/// arrays, and resets the date range, the date filter and the DC flags. The inversion
		/// checkboxes are reloaded from the current settings rather than cleared.
		/// </summary>
		public void NewSite() {
			cmbSnapshotID.DataSource=null;
			for (int i=0; i<10; i++)
				VChans[i]=false;
			for (int i=0; i<6; i++)
				CChans[i]=false;
			
			this.chkChan1.Checked = false;
			this.chkChan2.Checked = false;
			this.chkChan3.Checked = false;
			this.chkChan4.Checked = false;
			this.chkChan5.Checked = false;
			this.chkChan6.Checked = false;
			this.chkChan7.Checked = false;
			this.chkChan8.Checked = false;
			this.chkChan9.Checked = false;
			this.chkChan10.Checked = false;

			this.chkL1Current.Checked=false;
			this.chkL2Current.Checked=false;
			this.chkL3Current.Checked=false;
			this.chkNCurrent.Checked=false;
			this.chkGCurrent.Checked=false;
			this.chkZSequence.Checked=false;

			this.chkL1CurrentInv.Checked = MainForm.GetInvCurrent(0);
			this.chkL2CurrentInv.Checked = MainForm.GetInvCurrent(1);
			this.chkL3CurrentInv.Checked = MainForm.GetInvCurrent(2);
			this.chkNCurrentInv.Checked = MainForm.GetInvCurrent(3);
			this.chkGCurrentInv.Checked = MainForm.GetInvCurrent(4);

			txtCheckAll.Text="";
			txtFieldNote.Text="";
			
			labEventID.Text="Event ID: ";
			labDateTime2.Text=labDateTime.Text="";
			
			grpSnapCheckData.Visible=MainForm.m_InHouse;

			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
			c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();

			VoltVals = null;
			CurrVals = null;
			
			txtCheckData.Text = "";
			txtCheckAll.Text = "";

			txtRMSV1.Text = "";
			txtRMSI1.Text = "";
			txtKVA1.Text = "";
			txtKW1.Text = "";
			txtKVAR1.Text = "";
			txtPF1.Text = "";
			txtCFV1.Text = "";
			txtCFI1.Text = "";

			txtRMSV2.Text = "";
			txtRMSI2.Text = "";
			txtKVA2.Text = "";
			txtKW2.Text = "";
			txtKVAR2.Text = "";
			txtPF2.Text = "";
			txtCFV2.Text = "";
			txtCFI2.Text = "";

			txtRMSV3.Text = "";
			txtRMSI3.Text = "";
			txtKVA3.Text = "";
			txtKW3.Text = "";
			txtKVAR3.Text = "";
			txtPF3.Text = "";
			txtCFV3.Text = "";
			txtCFI3.Text = "";

			txtTotalKVA.Text = "";
			txtTotalKW.Text = "";
			txtTotalKVAR.Text = "";
			txtTotalPF.Text = "";

			m_dtStart = DateTime.MinValue;
			m_dtEnd = DateTime.MaxValue;

			m_DCAEnable = false;
			m_DCVEnable = false;

			this.chkDateTimeFilter.Checked = false;
		}
		/// <summary>
		/// Searches the event view item by item for a matching EventID; an empty view returns
		/// false.
		/// </summary>
		public bool ValidSnapshotID(int snapshotid) {
			for (int j = 0; j < EVTDataView.Count; j++)
			{
				if (Convert.ToInt32(EVTDataView[j]["EventID"]) == snapshotid)
				{
					return (true);
				}
			}
			return false;

		}
		/// <summary>
		/// With the date/time filter on, the ID is set only if the filtered view holds it;
		/// otherwise the user is warned and the combo box is left unchanged. With the filter off,
		/// the ID is set without checking.
		/// </summary>
		public void SetSnapshotID(int snapshotid) {
			//comtrade:
			if (chkDateTimeFilter.Checked)
			{
				for (int j = 0; j < EVTDataView.Count; j++)
				{
					if (Convert.ToInt32(EVTDataView[j]["EventID"]) == snapshotid)
					{
						cmbSnapshotID.Text = snapshotid.ToString();
						return;
					}
				}
				MessageBox.Show("This event is being filtered by your date/time\r\nfilters in Snapshots. Adjust your filters\r\nto load this event.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
				cmbSnapshotID.Text=snapshotid.ToString();
		}
	}
}
