/*
 * Loads per-channel RMS voltage logs from the site folder, as ASCII ".log" or binary ".lgd" files,
 * to find the time span and logging interval and to fetch chart data. Binary files start with four
 * 20-byte text fields and then hold fixed-size entries whose first four bytes are a time_t; an
 * entry whose time is 0xFFFFFFFF is followed by an int32 interval. ASCII files hold lines that
 * begin with a tab-terminated date, and a line starting with ",,LogInterval:" gives the interval.
 * The path-based wrappers open a file and hand the reader to the static scanners. Import resets
 * zoom and axis state; GetZoomStartEnd relies on StartDate and EndDate, which GetStartEnd fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
	public partial class RMSVolts : System.Windows.Forms.Form
	{
		/// <summary>
		/// Filled by reference from the private GetStartEnd wrappers and returned by
		/// GetZoomStartEnd when "Full Range" is selected.
		/// </summary>
		private DateTime StartDate;
		private DateTime EndDate;

		/// <summary>
		/// Found in the time slot of a binary entry; the scanners either take the next int32 as the
		/// interval or skip the whole entry.
		/// </summary>
		public const uint LOG_INTERVAL_MARKER = 0xFFFFFFFF;
		/// <summary>
		/// Text after the first colon is parsed as the interval, so ",,LogInterval:60" yields 60.
		/// </summary>
		public const string LOG_INTERVAL_STRING = ",,LogInterval:";
		private const float IMBALANCE_VOLTAGE_MIN = 50.0f;

		protected string m_EPAID;
		protected string m_SiteID;
		protected string m_EPAVersion;
		protected string m_Model;

		private Color[] SeriesColorTable = {
												Color.Red,Color.Black,Color.Blue,Color.DarkKhaki,Color.DarkMagenta,Color.DarkOliveGreen,Color.DarkOrange,
												Color.DarkOrchid, Color.DarkRed, Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue, Color.DarkTurquoise, 
												Color.GreenYellow, Color.DeepPink, Color.DarkGoldenrod};
		/// <summary>
		/// The two tables are inverses offset by one: ChanToPage[ChanOrder[k]] is k + 1, so
		/// ChanOrder[1] is 4 and ChanToPage[4] is 2.
		/// </summary>
		private int[] ChanToPage = { 1, 3, 4, 7, 2, 5, 8, 6, 9, 10, 11, 12, 13, 14 };
		/// <summary>
		/// The three lists are disjoint and together cover channel numbers 1 to 9.
		/// </summary>
		private int[] PhaseVImbChans = { 1, 2, 5 };
		private int[] NLineVImbChans = { 3, 6, 8 };
		private int[] GLineVImbChans = { 4, 7, 9 };
		private int[] ChanOrder = { 0, 4, 1, 2, 5, 7, 3, 6, 8, 9, 10, 11, 12, 13 };

		/// <summary>
		/// Starts at 1 to match radioButton1, which the constructor checks.
		/// </summary>
		private int m_SelectedChan = 1;
		private bool m_ZoomActive = false;
		private int m_ZoomStartX;
		private int m_ZoomEndX;
		/// <summary>
		/// MinValue for the start and MaxValue for the end mean no zoom; Import restores both, and
		/// GetZoomStartEnd tests the start.
		/// </summary>
		private DateTime m_ZoomStart = DateTime.MinValue;
		private DateTime m_ZoomStartt = DateTime.MinValue;
		private DateTime m_ZoomEnd = DateTime.MaxValue;
		private bool m_InitChans = false;

		/// <summary>
		/// Only 11 check boxes exist for the 14 radio buttons, so multi-channel selection covers
		/// the first 11 channels.
		/// </summary>
		private CheckBox[] m_ChanCheckBoxes = new CheckBox[11];
		private RadioButton[] m_ChanRadioButtons = new RadioButton[14];
		private string m_ExportFile = "";

		private int m_LogInterval = 0;

		private Annotations m_c1Chart1Annot = null;
		private Annotations m_PrintAnnot = null;
		private bool[] m_MultiChart = new bool[11];
		private C1Chart m_PrintChart = new C1Chart();
		private bool m_FormFilled = false;
		private PrintSetupReg m_PrintSetupReg = null;
		private List<ZoomLoc> ZoomList = new List<ZoomLoc>();
		private int ZoomIdx;
		private YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
		/// <summary>
		/// Import sets all 15 entries to auto with empty min and max.
		/// </summary>
		private YAxisRangeMenu.AxisRange[] m_AxisRanges = new YAxisRangeMenu.AxisRange[15];
		private YAxisRangeMenu.RangeList m_RangeList = new YAxisRangeMenu.RangeList(); // place in RMSVolts form - default size RangeList
		private List<UViewConfigDef.ColorRegion> m_RMSVoltsRegionList = new List<UViewConfigDef.ColorRegion>();

		private bool m_ChartSizeImage = false;
		private float m_ChartSizeHoriz = 0;
		private float m_ChartSizeVert = 0;

		public RMSVolts()
		{
			InitializeComponent();
            m_Heading[0] = labMaxLoHi;
            m_Heading[1] = labAvgLoHi;
            m_Heading[2] = labMinLoHi;

			radioButton1.Checked = true;
			// Each check box sits exactly on its radio button, so switching multi-channel mode
			// swaps one control for the other in the same spot.
			chkChan1.Location = radioButton1.Location;
			chkChan2.Location = radioButton2.Location;
			chkChan3.Location = radioButton3.Location;
			chkChan4.Location = radioButton4.Location;
			chkChan5.Location = radioButton5.Location;
			chkChan6.Location = radioButton6.Location;
			chkChan7.Location = radioButton7.Location;
			chkChan8.Location = radioButton8.Location;
			chkChan9.Location = radioButton9.Location;
			chkChan10.Location = radioButton10.Location;
			chkChan11.Location = radioButton11.Location;
			chkMultiChan.Checked = false;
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
            // Radio buttons 12 to 14 have no check box counterpart, so multi-channel mode only
            // hides them.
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
			for (int i = 0 ; i < m_MultiChart.Length ; i++)
			{
				m_MultiChart[i] = false;
			}

			m_ChanCheckBoxes[0] = chkChan1;
			m_ChanCheckBoxes[1] = chkChan2;
			m_ChanCheckBoxes[2] = chkChan3;
			m_ChanCheckBoxes[3] = chkChan4;
			m_ChanCheckBoxes[4] = chkChan5;
			m_ChanCheckBoxes[5] = chkChan6;
			m_ChanCheckBoxes[6] = chkChan7;
			m_ChanCheckBoxes[7] = chkChan8;
			m_ChanCheckBoxes[8] = chkChan9;
			m_ChanCheckBoxes[9] = chkChan10;
			m_ChanCheckBoxes[10] = chkChan11;

			m_ChanRadioButtons[0] = radioButton1;
			m_ChanRadioButtons[1] = radioButton2;
			m_ChanRadioButtons[2] = radioButton3;
			m_ChanRadioButtons[3] = radioButton4;
			m_ChanRadioButtons[4] = radioButton5;
			m_ChanRadioButtons[5] = radioButton6;
			m_ChanRadioButtons[6] = radioButton7;
			m_ChanRadioButtons[7] = radioButton8;
			m_ChanRadioButtons[8] = radioButton9;
			m_ChanRadioButtons[9] = radioButton10;
			m_ChanRadioButtons[10] = radioButton11;
            m_ChanRadioButtons[11] = radioButton12;
            m_ChanRadioButtons[12] = radioButton13;
            m_ChanRadioButtons[13] = radioButton14;

			// Print settings are read once here, keyed by "RMSVolts".
			m_PrintSetupReg = new PrintSetupReg("RMSVolts");
			m_PrintSetupReg.ReadRegVals();

			m_c1Chart1Annot = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
			m_c1Chart1Annot.SetVertUnit("Volts");
			m_ExportFile = GetExportFPath();

			// The menu is given the chart, the shared context menu and FillChart; m_RangeList gets
			// its id afterwards.
			m_YAxisRangeMenu.Init("RMSVolts", contextMenuStrip1, c1Chart1, FillChart);
			m_RangeList.regid = "RangeList";
		} // RMSVolts

		// return < 0 on error
		private int ReadBinaryHeader(System.IO.BinaryReader br)
		{
			//header
			// 20 bytes EPA ID
			// 20 bytes Site ID
			// 20 bytes EPA Version
			// 20 bytes Mode

			try
			{
				// ReadBytes returns a short array at end of stream instead of throwing, so each
				// length check catches a truncated header; on success the reader sits 80 bytes in,
				// at the first entry.
				Byte[] temp = new byte[20];

				// New Trio32 data logger
				temp = br.ReadBytes(20);
				if (temp.Length < 20)
				{
					return -1;
				}

				m_EPAID = Utils.ByteArrayToString(temp);

				temp = br.ReadBytes(20);
				if (temp.Length < 20)
				{
					return -1;
				}

				m_SiteID = Utils.ByteArrayToString(temp);

				temp = br.ReadBytes(20);
				if (temp.Length < 20)
				{
					return -1;
				}

				m_EPAVersion = Utils.ByteArrayToString(temp);

				temp = br.ReadBytes(20);
				if (temp.Length < 20)
				{
					return -1;
				}

				m_Model = Utils.ByteArrayToString(temp);
			}
			catch (System.IO.IOException exp)
			{
				System.Console.WriteLine(exp);
				return -1;
			}
			return 0;
		} // ReadBinaryHeader

		// returns log interval
		// or 300 when no interval was found
		public static int GetLogIntervalBinary(System.IO.BinaryReader br, int logentrysize)
		{
			// Scans entries in order, comparing each time gap with the current guess; a found
			// marker returns at once.
			int logInterval = 0;
			bool done = false;
			DateTime lastTime = DateTime.MinValue;
			int cnt = 0;
			TimeSpan tspan = new TimeSpan(0);

			while (!done)
			{
				UInt32 utime = 0;
				DateTime time;

				try
				{
					utime = br.ReadUInt32();

					// found marker
					if (utime == LOG_INTERVAL_MARKER)
					{
						logInterval = br.ReadInt32();
						return logInterval;
					}

					// Only gaps between times matter here, so no time offset is added as in
					// GetStartEndBinary.
					time = Utils.Time_T2DateTime(utime);

					// read remaining values
					br.ReadBytes(logentrysize - 4);
				}
				catch (System.IO.EndOfStreamException)
				{
					// A partial last entry is skipped without error by ReadBytes, so the scan ends
					// at the next ReadUInt32.
					done = true;
					break;
				}

				tspan = time.Subtract(lastTime);
				// With entries every 60 s: the first only sets lastTime, the second sets the guess
				// to 60 with cnt 1, and the seventh brings cnt to 6 and stops, so six equal gaps
				// in a row are needed.
				if (cnt == 0 || tspan.TotalSeconds != logInterval )
				{
					if (lastTime != DateTime.MinValue)
					{
						logInterval = (int)tspan.TotalSeconds;
					}
					cnt = 1;
				}
				else
				{
					cnt++;
					if (cnt > 5) // wait until at least 6 good samples in a row
					{
						done = true;
					}
				}

				lastTime = time;
			}

			// Falls back to 300 when the file ends before six matching gaps.
			if (logInterval > 0 &&  cnt > 5)
			{
				return logInterval;
			}
			//monitor not in event logging mode
			return 300;
		} // GetLogIntervalBinary

		// returns -1 when cancel button is pressed
		// or on error
		//
		// 300 default
		// or log interval = x
		private int GetLogIntervalBinary(string fpath)
		{
			Stream str = null;
			BinaryReader binr = null;

			int nRetry = 0;
			// IOException is retried silently every 100 ms; after six failures the user chooses
			// Retry, which resets the count, or Cancel. Any other exception prompts at once.
			while (true)
			{
				try
				{
					str = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
					binr = new BinaryReader(str);
				}
				catch (System.IO.IOException exp)
				{
					Console.WriteLine(exp);
					if (binr != null) binr.Close();
					if (str != null) str.Close();
					nRetry++;
					if (nRetry > 5)
					{
						if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exp.Message, "Error", MessageBoxButtons.RetryCancel,
							MessageBoxIcon.Error) == DialogResult.Cancel)
						{
							return -1;
						}
						nRetry = 0;
					}
					System.Threading.Thread.Sleep(100);
					continue;
				}
				catch (System.Exception exp)
				{
					Console.WriteLine(exp);
					if (binr != null) binr.Close();
					if (str != null) str.Close();
					if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exp.Message, "Error", MessageBoxButtons.RetryCancel,
						MessageBoxIcon.Error) == DialogResult.Cancel)
					{
						return -1;
					}
					continue;
				}
				break; // got the file
			} // while

			// read header
			if (ReadBinaryHeader(binr) < 0)
			{
				binr.Close();
				str.Close();
				MessageBox.Show("Error reading file: " + fpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}

			// get stats
			int lInterval = GetLogIntervalBinary(binr, 16);

			// Header failure returns -1, the same as Cancel; the scan used 16-byte entries, a
			// 4-byte time plus 12 skipped bytes.
			binr.Close();
			str.Close();

			return lInterval;
		} // GetLogIntervalBinary

		// returns log interval in secs
		// or 300 when no interval was found
		public static int GetLogIntervalASCII(StreamReader sr)
		{
			int logInterval = 0;

			string line = sr.ReadLine();
			if (line != null)
			{
				line = line.Trim();
			}

			DateTime dt = DateTime.MinValue;
			DateTime lastdt = dt;
			bool done = (line == null);
			int lcnt = 0;

			TimeSpan tspan = new TimeSpan(0);

			// Canceling the shared status dialog ends the scan early, and the result then falls
			// back to 300 if no gap was found.
			while (!done
				&& !MainForm.Get().StatusDialog.Canceled()
				)
			{
				if (line != "")
				{
					if (line.StartsWith(LOG_INTERVAL_STRING))
					{
						logInterval = System.Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
						return logInterval;
					}

					// Lines starting with a comma hold no date and are skipped.
					if (line[0] != ',')
					{
						// date time
						int idx = 0;
						// A line with no tab, or a tab at index 0, is skipped; otherwise the text
						// before the first tab is parsed as the date.
						int idx2 = line.IndexOf('\t');
						if (idx2 > 0)
						{
							dt = System.Convert.ToDateTime(line.Substring(idx, idx2));

							tspan = dt.Subtract(lastdt);
							// Same six-equal-gaps rule as the binary scan.
							if (lcnt == 0 || tspan.TotalSeconds != logInterval )
							{
								if (lastdt != DateTime.MinValue)
								{
									logInterval = (int)tspan.TotalSeconds;
								}
								lcnt = 1;
							}
							else
							{
								lcnt++;
								if (lcnt > 5) // wait until at least 6 good samples in a row
								{
									done = true;
								}
							}

							lastdt = dt;
						}
					}
				} // if line != ""

				line = sr.ReadLine();
				if (line != null)
				{
					line = line.Trim();
				}
				if (line == null)
				{
					done = true;
				}
			} // while !done

			if (logInterval <= 0)
			{
				//monitor not in event logging mode
				logInterval = 300;
			}

			return logInterval;
		} // GetLogIntervalASCII

		private int GetLogIntervalASCII(string fname)
		{
			// Returns 0, not 300, when an IOException occurs; other exceptions, such as a parse
			// failure from Convert, reach the caller.
			int tt = 0;
			System.IO.StreamReader sr = null;

			try
			{
				sr = new System.IO.StreamReader(fname);
				tt = GetLogIntervalASCII(sr);
			}
			catch (System.IO.IOException exp)
			{
				System.Console.WriteLine(exp);
				MessageBox.Show("File I/O Exception: " + exp.Message);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr.Dispose();
				}
			}
			return tt;
		} // GetLogIntervalASCII

		private void UpdateRangeList()
		{
			// When the menu supplies no saved ranges, a default list is used; entries are low/high
			// pairs, the first in percent.
			m_YAxisRangeMenu.GetRangeList(ref m_RangeList);
			if (m_RangeList.list.Count == 0)
			{
				m_RangeList.list.Add("-10%/+10%");
				m_RangeList.list.Add("0/10");
				m_RangeList.list.Add("0/40");
				m_RangeList.list.Add("50/100");
				m_RangeList.list.Add("70/190");
				m_RangeList.list.Add("90/140");
				m_RangeList.list.Add("180/240");
				m_RangeList.list.Add("200/250");
				m_RangeList.list.Add("220/280");
				m_RangeList.list.Add("250/300");
				m_RangeList.list.Add("340/420");
				m_RangeList.list.Add("360/460");
				m_RangeList.list.Add("430/520");
				m_RangeList.list.Add("470/600");
				m_RangeList.list.Add("540/660");
			}
		}

		private void UpdateRegionLists()
		{
			// Cleared first so no regions from an earlier config remain if GetList adds to the
			// list.
			m_RMSVoltsRegionList.Clear();
			MainForm.Get().m_RegionManager.GetList(RegionsFile.ChartID.RMSVolts, ref m_RMSVoltsRegionList);
		}

		public void RefreshOnLoadConfig()
		{
			// Refreshes ranges and regions only, leaving zoom and axis settings as they are,
			// unlike Import.
			UpdateRangeList();
			UpdateRegionLists();
		}

		public bool Import()
		{
			// Clearing zoom makes GetZoomStartEnd fall back to the list box selection.
			m_ZoomStart = DateTime.MinValue;
			m_ZoomEnd = DateTime.MaxValue;
			labDate.Text = "";
			labChannel.Text = "";

			// load annotations
			m_c1Chart1Annot.Load(AnnotationFile.ChartID.RMSVolts);

			String currdir = SitePanel.GetSitePath();
			if (!currdir.EndsWith("\\"))
				currdir += "\\";

			// Outside ZB mode, RMSV1 to RMSV10 must each exist as .lgd or .log; the first missing
			// one shows a message and stops the check, and Import still returns true.
			if (EventLog.m_ZBMode == false)
			{
			    for (int Chan = 1; Chan <= 10; Chan++)
			    {
                    string path = currdir + "RMSV" + Chan.ToString();
				    if (!File.Exists(path + ".lgd") && !File.Exists(path + ".log"))
				    {
					    MessageBox.Show("Unable to find all the RMS Voltage log files.\n" + path +
						    "\n\nPlease re-download the data from the monitor and try again.",
						    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					    break;
				    }
			    }
			}

			// initilize axis ranges
			UpdateRangeList();
			UpdateRegionLists();
			// Every range starts as auto with empty limits, and only entry 0 is loaded into the
			// menu.
			for (int i = 0; i < m_AxisRanges.Length; i++)
			{
				m_AxisRanges[i] = new YAxisRangeMenu.AxisRange();
				m_AxisRanges[i].auto = true;
				m_AxisRanges[i].min = "";
				m_AxisRanges[i].max = "";
			}
			m_YAxisRangeMenu.SetValues(0, m_AxisRanges[0], m_RangeList);

			return true;
		} // Import

		public static bool GetStartEndBinary(System.IO.BinaryReader br, int logentrysize, ref DateTime StartDate, ref DateTime EndDate)
		{
			// Inverted sentinels let the first valid time replace both bounds.
			StartDate = DateTime.MaxValue;
			EndDate = DateTime.MinValue;

			bool done = false;
			while (!done
				&& !MainForm.Get().StatusDialog.Canceled()
				)
			{
				try
				{
					// must skip over 0 times
					UInt32 utime = br.ReadUInt32();
					// Zero and marker times are skipped, but their remaining bytes are still read
					// so later entries stay aligned.
					if (utime != LOG_INTERVAL_MARKER
						&& utime != 0)
					{
						// The global time offset is added in seconds before conversion, so the
						// span is in shifted time.
						DateTime dt = Utils.Time_T2DateTime(utime + (uint)MainForm.m_TimeOffsetSecs);
						// min max fnd
						if (dt > EndDate)
						{
							EndDate = dt;
						}
						if (dt < StartDate)
						{
							StartDate = dt;
						}
					}
					br.ReadBytes(logentrysize - 4);
				}
				catch (System.IO.EndOfStreamException)
				{
					break;
				}
			} // while !done

			// False when no valid time was read, including an empty file or a cancel before the
			// first entry.
			if (StartDate == DateTime.MaxValue
				|| EndDate == DateTime.MinValue)
			{
				return false;
			}
			return true;
		} // GetStartEndBinary

		// returns
		// true/false
		private bool GetStartEndBinary(string fpath)
		{
			Stream str = null;
			BinaryReader binr = null;

			int nRetry = 0;
			while (true)
			{
				try
				{
					str = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
					binr = new BinaryReader(str);
				}
				catch (System.IO.IOException exp)
				{
					Console.WriteLine(exp);
					if (binr != null) binr.Close();
					if (str != null) str.Close();
					nRetry++;
					if (nRetry > 5)
					{
						if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exp.Message, "Error", MessageBoxButtons.RetryCancel,
							MessageBoxIcon.Error) == DialogResult.Cancel)
						{
							return false;
						}
						nRetry = 0;
					}
					System.Threading.Thread.Sleep(100);
					continue;
				}
				catch (System.Exception exp)
				{
					Console.WriteLine(exp);
					if (binr != null) binr.Close();
					if (str != null) str.Close();
					if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + exp.Message, "Error", MessageBoxButtons.RetryCancel,
						MessageBoxIcon.Error) == DialogResult.Cancel)
					{
						return false;
					}
					continue;
				}
				break; // got the file
			} // while

			// read header
			if (ReadBinaryHeader(binr) < 0)
			{
				binr.Close();
				str.Close();
				MessageBox.Show("Error reading file: " + fpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// The result lands in the StartDate and EndDate fields.
			bool bGotStartEndDate;
			bGotStartEndDate = GetStartEndBinary(binr, 16, ref StartDate, ref EndDate);

			binr.Close();
			str.Close();
			return bGotStartEndDate;
		} // GetStartEndBinary

		public static bool GetStartEndASCII(StreamReader sr, ref DateTime StartDate, ref DateTime EndDate)
		{
			string line;

			// read first line
			line = sr.ReadLine();
			if (line != null)
			{
				line = line.Trim();
			}

			DateTime dt = DateTime.MinValue;
			StartDate = DateTime.MaxValue;
			EndDate = DateTime.MinValue;

			// process data logs
			while ((line != null)
				&& !MainForm.Get().StatusDialog.Canceled()
				)
			{
				// Unlike the interval scan, a line with no tab is parsed whole as a date.
				if ((line != "")
					&& line[0] != ','
					)
				{
					// date time
					int idx = 0;
					int idx2 = line.IndexOf('\t');
					if (idx2 < 0)
					{
						idx2 = line.Length;
					}

					// A line that is not a valid date throws from Convert, which is not caught
					// here.
					dt = System.Convert.ToDateTime(line.Substring(idx, idx2));
					// min max fnd
					if (dt > EndDate)
					{
						EndDate = dt;
					}
					if (dt < StartDate)
					{
						StartDate = dt;
					}
				} // if data line

				// get next line
				line = sr.ReadLine();
				if (line != null)
				{
					line = line.Trim();
				}
			} // while !done

			if (StartDate == DateTime.MaxValue
				|| EndDate == DateTime.MinValue
				)
			{
				return false;
			}

			return true;
		} // GetStartEndASCII

		private bool GetStartEndASCII(string fname)
		{
			System.IO.StreamReader sr = null;

			try
			{
				sr = new System.IO.StreamReader(fname);

				// Returning inside the try still runs the finally block, so the reader is closed
				// on every path.
				return GetStartEndASCII(sr, ref StartDate, ref EndDate);
			}
			catch (System.IO.IOException exp)
			{
				System.Console.WriteLine(exp);
				MessageBox.Show("File I/O Exception: " + exp.Message);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr.Dispose();
				}
			}
			return false;
		} // GetStartEndASCII

		private bool GetStartEnd()
		{
			// Only channel 1 sets the span used for all channels, and its .log file is preferred
			// over .lgd.
			int Chan = 1;
			string path = SitePanel.GetSitePath() + "\\RMSV" + Chan.ToString() + ".log";

			if (File.Exists(path))
			{
				return GetStartEndASCII(path);
			}

			path = SitePanel.GetSitePath() + "\\RMSV" + Chan.ToString() + ".lgd";

			if (File.Exists(path))
			{
				return GetStartEndBinary(path);
			}

			return false;
		}

		public void GetZoomStartEnd(ref DateTime dtStart, ref DateTime dtEnd)
		{
			// An active zoom returns the zoom bounds unchanged.
			dtStart = m_ZoomStart;
			dtEnd = m_ZoomEnd;

			if (dtStart == DateTime.MinValue)
			{
				if (System.Convert.ToString(listBox1.SelectedItem) == "Full Range")
				{
					dtStart = StartDate;
					dtEnd = EndDate;
				}
				else
				{
					// A date item gives that whole day: from midnight to midnight of the next day.
					dtStart = System.Convert.ToDateTime(listBox1.SelectedItem).Date;
					dtEnd = System.Convert.ToDateTime(listBox1.SelectedItem).Date;
					dtEnd = dtEnd.AddDays(1);
				}
			}
		}

		public static void AddToList(List<float> vallist, List<DateTime> dtlist,
			int cmpct, CMPMinMax cmpmm)
		{
			// With more than one compacted sample, both extremes are added in time order; for a
			// max at 2 s and a min at 5 s the max goes first. Equal times take the else branch,
			// max first.
			if (cmpct > 1)
			{
				if (cmpmm.dtmin < cmpmm.dtmax)
				{
					vallist.Add(cmpmm.min);
					dtlist.Add(cmpmm.dtmin);
					vallist.Add(cmpmm.max);
					dtlist.Add(cmpmm.dtmax);
				}
				else
				{
					vallist.Add(cmpmm.max);
					dtlist.Add(cmpmm.dtmax);
					vallist.Add(cmpmm.min);
					dtlist.Add(cmpmm.dtmin);
				}
			}
			else
			{
				// A group of one sample adds only its max value and time.
				vallist.Add(cmpmm.max);
				dtlist.Add(cmpmm.dtmax);
			}
		}

		private bool GetData(int chan, ChartCfg chartcfg, ref RMSVData rmsvd)
		{
			String path = SitePanel.GetSitePath();
			if (!path.EndsWith("\\"))
				path += "\\";

			// Channel 11 reads the DCVC1 file; channels 1 to 10 read RMSV followed by the number.
			if (chan == 11)
			{
				path += "DCVC1";
			}
			else
			{
				path += "RMSV" + chan.ToString();
			}

			// .log is preferred over .lgd; the reader it calls fills rmsvd, and false means
			// neither file exists.
			if (File.Exists(path + ".log"))
			{
				return GetDataASCII(chan, path + ".log", chartcfg, ref rmsvd);
			}

			if (File.Exists(path + ".lgd"))
			{
				return GetDataBinary(chan, path + ".lgd", chartcfg, ref rmsvd);
			}

			return false;
		} // GetData
	} // RMSVolts
}
