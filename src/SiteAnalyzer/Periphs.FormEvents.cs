/*
 * Loads every peripheral log in the site folder into m_PeriphList and m_PeriphOrder, then drives
 * the layout, zoom history, context menu and mouse handling of the peripherals chart form. Import
 * chooses one file per base name, preferring .log over .lgd. It sends each file to a reader picked
 * from the two letters after "per", and gives default display channels only to the first item of
 * each chart group. DrawForm re-lays out the form on every paint, and the resize, scroll and
 * visibility handlers only invalidate to trigger it. Zoom windows live in a ZoomList history
 * indexed by ZoomIdx, which ZoomSet, the back and forward buttons and the day list all read or
 * rewrite.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using System.IO;

using C1.Win.C1Chart;

using CalreRen;

using ExcelLibrary;

namespace SiteAnalyzer
{
	public partial class Periphs : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true on every path that reaches the end. A file whose name can't be parsed or
		/// whose reader throws is written to the console and skipped, but an exception from
		/// Directory.GetFiles leaves the method.
		/// </summary>
		public bool Import()
		{
			// Both lists are rebuilt from scratch, so calling Import again replaces the earlier
			// data rather than appending to it.
			m_PeriphList.Clear();
			m_PeriphOrder.Clear();

			// These start at opposite extremes, so any real timestamp is earlier than StartDate
			// and later than EndDate.
			EndDate = DateTime.MinValue;
			StartDate = DateTime.MaxValue;

			// m_FirstEnabled holds one flag per PERIPH_TYPE index. A flag is set once a file of
			// that group has been given its default visible channels.
			for (int i = 0; i < m_FirstEnabled.Length; i++)
			{
				m_FirstEnabled[i] = false;
			}

			int cnt = 0;

			MainForm.Get().StatusDialog.SetProgress(0);

			string path = SitePanel.GetSitePath();
			string[] files_en = Directory.GetFiles(path);
			// In name order as Windows lists them; the order decides which item shows first.
			Array.Sort(files_en, StringComparer.OrdinalIgnoreCase);

			// Reducing the list to only Perx.log for continued ease.
			List<string> files = new List<string>();
			// Both siblings are derived by swapping the last three characters. So "PerTH3.lgd" and
			// "PerTH3.log" both map to "PerTH3.log" when it exists, and the Contains check keeps
			// that name once.
			foreach (string inputfile in files_en)
			{
				string infile = Path.GetFileName(inputfile);

				if ((infile != PERIPHNOTES_FNAME) && ((infile.ToLower().StartsWith("per"))))
				{
					string logName = inputfile.Substring(0, inputfile.Length - 3) + "lgd";
					string ascName = inputfile.Substring(0, inputfile.Length - 3) + "log";
					if (File.Exists(ascName))
					{
						if(!files.Contains(ascName))
							files.Add(ascName);
					}
					else
						files.Add(logName);
				}
			}

			foreach (string infile in files)
			{
				string inname = Path.GetFileName(infile);

				string pidStr = "";
				string pnote = "";
				PeriphItem[] items = new PeriphItem[1];
				items[0] = new PeriphItem();
				bool success = false;

				try
				{
					// Every per file has this layout: three letters "per", a two-letter type code
					// at index 3, then the pid up to the first dot.
					if ((inname != PERIPHNOTES_FNAME) && ((inname.ToLower().StartsWith("per"))))
					{
						// For "PerTH3.log" the dot is at 6, so Substring(5, 1) gives pid "3". A
						// name whose dot comes before index 5 makes Substring throw, the catch
						// swallows it, and success stays false.
						pidStr = inname.Substring(5, inname.IndexOf('.') - 5);
						SitePrep.TempHumLogFile.GetPeriphNote(infile, ref pnote);

						items[0].pidstr = pidStr;
						items[0].note = pnote;
						items[0].fpath = infile;

						// Both multipliers start at 1.0 so values pass through unscaled unless the
						// reader changes them.
						items[0].imult = 1.0f;
						items[0].vmult = 1.0f;

						if (inname.ToLower().Substring(3, 2) == "th")
						{
							// Substring(3, 4) covers the type code, a one-digit pid and the dot.
							// So "perth6.log" and "perth7.log" are imported only when m_InHouse,
							// and otherwise success stays false and the file is dropped.
							if((((inname.ToLower().Substring(3, 4) != "th6.")) &&
								((inname.ToLower().Substring(3, 4) != "th7."))) ||
								MainForm.m_InHouse)
							{
								if (inname.ToLower().EndsWith("log"))
									success = ImportPerTHASCII(infile, items[0]);
								else if (inname.ToLower().EndsWith("lgd"))
									success = ImportPerTHBinary(infile, items[0]);

								items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.TH];
								items[0].ptype = PERIPH_TYPE.TH;
							}
						}
						else if (inname.ToLower().Substring(3, 2) == "du")
						{
							if (inname.ToLower().EndsWith("log"))
								success = ImportPerDustASCII(infile, items[0]);
							else if (inname.ToLower().EndsWith("lgd"))
								success = ImportPerDustBinary(infile, items[0]);

							items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.DU];
							items[0].ptype = PERIPH_TYPE.DU;
						}
						else if (inname.ToLower().Substring(3, 2) == "ap")
						{
							if (inname.ToLower().EndsWith("log"))
								success = ImportPerAPASCII(infile, items[0]);
							else if (inname.ToLower().EndsWith("lgd"))
								success = ImportPerAPBinary(infile, items[0]);

							items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.AP];
							items[0].ptype = PERIPH_TYPE.AP;
						}
						else if (inname.ToLower().Substring(3, 2) == "dc")
						{
							// Same rule as for th: pid 6 of type dc is imported only in-house.
							if ((((inname.ToLower().Substring(3, 4) != "dc6."))) ||
								MainForm.m_InHouse)
							{
								if (inname.ToLower().EndsWith("log"))
									success = ImportPerDCVASCII(infile, items[0]);
								else if (inname.ToLower().EndsWith("lgd"))
									success = ImportPerDCVBinary(infile, items[0]);

								items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.DC];
								items[0].ptype = PERIPH_TYPE.DC;
							}
						}
						else if (inname.ToLower().Substring(3, 2) == "dx")
						{
							//DCV Extended

							items = new PeriphItem[10];

							for (int j = 0; j < items.Length; j++)
							{
								items[j] = new PeriphItem();

								items[j].fpath = infile;
								items[j].ptype = PERIPH_TYPE.DC;
								items[j].pidstr = pidStr + "-" + (j + 1).ToString("00");
								items[j].label = m_PerTypeLabels[(int)PERIPH_TYPE.DC];
							}


							if (inname.ToLower().EndsWith("log"))
								success = ImportPerDCVXASCII(infile, items);
							else if (inname.ToLower().EndsWith("lgd"))
								success = ImportPerDCVXBinary(infile, items);
						}
						else if (inname.ToLower().Substring(3, 2) == "ht")
						{
							if (inname.ToLower().EndsWith("log"))
								success = ImportPerHighTempASCII(infile, items[0]);
							else if (inname.ToLower().EndsWith("lgd"))
								success = ImportPerHighTempBinary(infile, items[0]);

							items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.HT];
							items[0].ptype = PERIPH_TYPE.HT;
						}
						else if (inname.ToLower().Substring(3, 2) == "da")
						{
							// Same in-house rule as for th and dc, applied to pid 6 of type da.
							if ((((inname.ToLower().Substring(3, 4) != "da6."))) ||
								MainForm.m_InHouse)
							{
								if (inname.ToLower().EndsWith("log"))
									success = ImportPerDCAASCII(infile, items[0]);
								else if (inname.ToLower().EndsWith("lgd"))
									success = ImportPerDCABinary(infile, items[0]);

								items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.DA];
								items[0].ptype = PERIPH_TYPE.DA;
							}
						}
						else if (inname.ToLower().Substring(3, 2) == "dw")
						{
							items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.DW];
							items[0].ptype = PERIPH_TYPE.DW;
							// DW display flags are allocated here with 21 slots. Below, the first
							// 9 are treated as DC-like channels, the next 9 as DA-like, and the
							// last 3 as DW's own.
							items[0].dispvals = new bool[21];

							if (inname.ToLower().EndsWith("log"))
								success = ImportPerDCWASCII(infile, items[0]);
							else if (inname.ToLower().EndsWith("lgd"))
								success = ImportPerDCWBinary(infile, items[0]);
						}
					}
					else if (inname.ToLower().StartsWith("temp"))
					{
						int stridx = inname.IndexOf('.');
						pidStr = inname.Substring(4, inname.IndexOf('.') - 4);
						string tempfile = path + "\\Temp" + pidStr;
						string humfile = path + "\\Hum" + pidStr;
						if (inname.ToLower().EndsWith("log"))
							ImportTHASCII(tempfile + ".log", humfile + ".log", items[0]);
						else if (inname.ToLower().EndsWith("lgd"))
							ImportTHBinary(tempfile + ".lgd", humfile + ".lgd", items[0]);

						SitePrep.TempHumLogFile.GetPeriphNote(infile, ref pnote);
						items[0].pidstr = pidStr;
						items[0].note = pnote;
						items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.TH];
						items[0].ptype = PERIPH_TYPE.TH;
						items[0].fpath = infile;

						success = true;
					}
					else if (inname.ToLower().StartsWith("airpress"))
					{
						SitePrep.TempHumLogFile.GetPeriphNote(inname, ref pnote);

						if (inname.ToLower().EndsWith("log"))
							ImportAPASCII(inname, items[0]);
						else if (inname.ToLower().EndsWith("lgd"))
							ImportAPBinary(inname, items[0]);

						items[0].pidstr = "1";
						items[0].note = pnote;
						items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.AP];
						items[0].ptype = PERIPH_TYPE.AP;
						items[0].fpath = infile;

						success = true;
					}
					else if (inname.ToLower().StartsWith("dust"))
					{
						SitePrep.TempHumLogFile.GetPeriphNote(inname, ref pnote);

						if (inname.ToLower().EndsWith("log"))
							ImportDustASCII(inname, items[0]);
						else if (inname.ToLower().EndsWith("lgd"))
							ImportDustBinary(inname, items[0]);

						items[0].pidstr = "1";
						items[0].note = pnote;
						items[0].label = m_PerTypeLabels[(int)PERIPH_TYPE.DU];
						items[0].ptype = PERIPH_TYPE.DU;
						items[0].fpath = infile;

						success = true;
					}
				}
				catch (Exception exc)
				{
					Console.WriteLine(exc);
				}

				if (success)
				{
					// All items from one file share items[0].ptype, so the group is decided once
					// per file even for the ten dx items.
					for (int j = 0; j < items.Length; j++)
					{
						PERIPH_TYPE ptype = items[0].ptype;

						// HT has no group of its own and shares the TH first-item flag.
						if (ptype == PERIPH_TYPE.HT)
							ptype = PERIPH_TYPE.TH;

						// A DW file borrows the DA group if no DA file has claimed it yet,
						// otherwise the DC group, and only then its own DW group.
						if ((ptype == (PERIPH_TYPE.DW)) && (!m_FirstEnabled[(int)PERIPH_TYPE.DA]))
							ptype = PERIPH_TYPE.DA;
						else if ((ptype == (PERIPH_TYPE.DW)) && (!m_FirstEnabled[(int)PERIPH_TYPE.DC]))
							ptype = PERIPH_TYPE.DC;

						// Only the first item in each group, by the sorted file order, is shown by
						// default. Every later item, including dx items 2 to 10, starts with all
						// channels off.
						if (m_FirstEnabled[(int)ptype] == false)
						{
							m_FirstEnabled[(int)ptype] = true;

							// The check uses the item's real type while ptype holds the borrowed
							// group. A DW item that took the DC group shows slots 0-8, one that
							// took DA shows 9-17, and one left in DW shows 18-20.
							if (items[j].ptype == PERIPH_TYPE.DW)
							{
								if (ptype == PERIPH_TYPE.DC)
								{
									for (int i = 0; i < 9; i++)
										items[j].dispvals[i] = true;
								}
								else if (ptype == PERIPH_TYPE.DA)
								{
									for (int i = 0; i < 9; i++)
										items[j].dispvals[i + 9] = true;
								}
								else if (ptype == PERIPH_TYPE.DW)
								{
									for (int i = 0; i < 3; i++)
										items[j].dispvals[i + 18] = true;
								}
							}
							else
							{
								// A plain pid "6" shows only channel 2. dx pids look like "6-01"
								// and never match this.
								if (items[j].pidstr == "6")
								{
									items[j].dispvals[0] = false;
									items[j].dispvals[1] = false;
									items[j].dispvals[2] = true;
									items[j].dispvals[3] = false;
								}
								else
								{
									// Channel 0 is always on. Channels 1 and 2 are on except for
									// DU and HT, and channel 3 only for TH. So a first TH gives
									// true,true,true,true, a first DU gives true,false,false,false
									// and a first DC gives true,true,true,false.
									items[j].dispvals[0] = true;
									bool ihv = false;

									if ((items[j].ptype != PERIPH_TYPE.DU) && (items[j].ptype != PERIPH_TYPE.HT))
									{
										ihv = true;
									}
									items[j].dispvals[1] = ihv;
									items[j].dispvals[2] = ihv;
									ihv = false;

									if ((items[j].ptype == PERIPH_TYPE.TH))
									{
										ihv = true;
									}
									items[j].dispvals[3] = ihv;
								}
							}
						}
						else
						{
							for (int i = 0; i < items[j].dispvals.Length; i++)
								items[j].dispvals[i] = false;
						}

						m_PeriphList.Add(items[j]);
						int tmpIdx = m_PeriphList.Count - 1;
						// m_PeriphOrder starts as the identity order: entry k holds index k into
						// m_PeriphList.
						m_PeriphOrder.Add(tmpIdx);
					}
				}

				cnt++;
				MainForm.Get().StatusDialog.SetProgress((int)((float)cnt / (float)files_en.Length * 100.0f));

			}
			MainForm.Get().StatusDialog.SetProgress(100);
			// These run once after all files are read, so they see the complete item list.
			ComputeTHCPH();

			m_c1ChartAnnotTH.Load(AnnotationFile.ChartID.PeripheralsTH);
			m_c1ChartAnnotDCV.Load(AnnotationFile.ChartID.PeripheralsDCV);
			m_c1ChartAnnotDCI.Load(AnnotationFile.ChartID.PeripheralsDCI);
			m_c1ChartAnnotDCW.Load(AnnotationFile.ChartID.PeripheralsDCW);
			m_c1ChartAnnotDust.Load(AnnotationFile.ChartID.PeripheralsDust);
			m_c1ChartAnnotAirP.Load(AnnotationFile.ChartID.PeripheralsAirP);

			UpdateRegionLists();
			UpdateRangeLists();
			m_YAxisRangeMenu.SetValues(0, m_THRange, m_THRangeList);

			return true;
		}

		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listBox1.SelectedIndex != -1)
			{
				// A non-negative m_ZoomStart marks an active zoom; "Full Range" resets the history
				// only when one is active.
				if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
				{
					if (m_ZoomStart != DateTime.MinValue)
					{
						ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
					}
				}
				else
				{
					if (m_ZoomStart != DateTime.MinValue)
					{
						// The zoom window moves to the chosen day and keeps its time of day and
						// length. A window of 08:00–14:00 on one day becomes 08:00–14:00 on the
						// selected day.
						DateTime temp = Convert.ToDateTime(listBox1.SelectedItem).Date;
						TimeSpan tiempo;
						tiempo = new TimeSpan();

						tiempo = m_ZoomEnd.Subtract(m_ZoomStart);
						m_ZoomStart = temp.Add(m_ZoomStart.TimeOfDay);
						m_ZoomEnd = m_ZoomStart.Add(tiempo);
					}
				}

				FillChart();
			}
		}

		/// <summary>
		/// Runs on every paint, so any size, config or visibility change is applied here. It also
		/// calls CheckForNewConfig first.
		/// </summary>
		private void DrawForm()
		{
			MainForm.Get().CheckForNewConfig();

			Rectangle dspRec = this.DisplayRectangle;
			Rectangle cliRec = this.ClientRectangle;
			// The 24 and 36 pixel margins leave room below for the zoom settings group and to the
			// right for the control column.
			int heightRem = cliRec.Height - (grpZoomSettings.Height + 24);
			int widthRem = cliRec.Width - grpSetup.Width - 36;
			if (!MainForm.m_ChartSizeFull)
			{
				// In fixed size mode the configured inch size replaces both remainders through the
				// ref arguments.
				ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref widthRem, ref heightRem);
			}

			int rightBarHeight = label2.Height + 2 + listBox1.Height + 8 + grpSetup.Height + 8 + butResetZoom.Height + 8 + butCapture.Height;

			// In full size mode the chart is kept at least as tall as the right-hand control
			// column and at least 600 pixels wide, even if that overflows the client area.
			if (MainForm.m_ChartSizeFull)
			{
				if (heightRem < rightBarHeight)
					heightRem = rightBarHeight;

				if (widthRem < 600)
					widthRem = 600;
			}

			panel1.Location = new Point(dspRec.X + 12, dspRec.Top + 8);
			panel1.Size = new Size(widthRem, heightRem);

			labFormHeading.Location = new Point((panel1.Width - labFormHeading.Width) / 2, 8);
			labDate.Location = new Point((panel1.Width - labDate.Width) / 2, labFormHeading.Location.Y + labFormHeading.Height + 8);
			c1Chart1.Location = new System.Drawing.Point(0, labDate.Location.Y + labDate.Height + 8);
			c1Chart1.Size = new Size((panel1.Width - 2), panel1.Height - c1Chart1.Location.Y - 2);
			c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
			c1Chart1.ChartArea.Location = new System.Drawing.Point(0, 0);
			// With the legend shown, the chart area gives up the legend's height and the legend is
			// placed just below it.
			if (chkLegend.Checked)
			{
				c1Chart1.ChartArea.Size = new System.Drawing.Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
				c1Chart1.Legend.Location = new System.Drawing.Point(c1Chart1.Legend.Location.X, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);
			}
			else
				c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - 8);
			// Axis major units are recomputed after the chart area is resized, since they depend
			// on its final size.
			Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
			Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);

			label2.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
			listBox1.Location = new Point(label2.Location.X, label2.Location.Y + label2.Height + 2);

			grpSetup.Location = new Point(listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);

			butChannels.Enabled = m_PeriphList.Count > 0;

			butZoomBack.Location = new Point(listBox1.Location.X, grpSetup.Location.Y + grpSetup.Height + 8);
			butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
			butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
			butExport.Location = new Point(butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
			butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2, butExport.Location.Y + butExport.Height + 8);
			chkLegend.Location = new Point(butZoomBack.Location.X, butCapture.Location.Y + butCapture.Height + 8);
			butPrint.Visible = MainForm.m_InHouse;
			if (MainForm.m_InHouse)
				butPrint.Location = new Point(butResetZoom.Location.X, chkLegend.Location.Y + chkLegend.Height + 8);

			int width = grpZoomSettings.Width;
			grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - width) / 2, panel1.Location.Y + panel1.Height + 8);
		}

		private void Periphs_SizeChanged(object sender, EventArgs e)
		{
			this.Invalidate(true);
		}

		private void Periphs_Paint(object sender, PaintEventArgs e)
		{
			DrawForm();
		}

		private void Periphs_Resize(object sender, EventArgs e)
		{
			this.Invalidate(true);
		}

		private void Periphs_Scroll(object sender, ScrollEventArgs e)
		{
			this.Invalidate(true);
		}

		private void Periphs_VisibleChanged(object sender, EventArgs e)
		{
			this.Invalidate(true);
		}

		private void butCapture_Click(object sender, PictureButton.PictureButtonEventArgs e)
		{
			// Only the size of srcbnds is used: panel1, with its heading, date and chart, is drawn
			// at its own origin into a 32-bit ARGB bitmap.
			Rectangle srcbnds = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);

			Bitmap bmap = new Bitmap(srcbnds.Width, srcbnds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Utils.DrawToBitmap(panel1, bmap, new Rectangle(0, 0, panel1.Width, panel1.Height));

			butCapture.SaveBitmap(bmap, e.SavingType);
		}

		/// <summary>
		/// ZoomList is the zoom history and ZoomIdx the position within it; reset is offered only
		/// once there is more than the first entry.
		/// </summary>
		private void RefreshZoomButtons()
		{
			butZoomForward.Enabled = (ZoomIdx < ZoomList.Count - 1);
			butResetZoom.Enabled = (ZoomList.Count > 1);
			butZoomBack.Enabled = (ZoomIdx > 0);
		}

		/// <summary>
		/// An index past the end appends a new entry. Otherwise the entry at idx is overwritten and
		/// all later entries are dropped, like browser history. For example, with 4 entries
		/// ZoomSet(1, …) leaves 2 entries.
		/// </summary>
		private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
		{
			ZoomIdx = idx;

			if (ZoomIdx >= ZoomList.Count)
			{
				ZoomLoc tl = new ZoomLoc();
				tl.start = dtstart;
				tl.end = dtend;
				ZoomList.Add(tl);
			}
			else
			{
				ZoomList[ZoomIdx].start = dtstart;
				ZoomList[ZoomIdx].end = dtend;
				int s = ZoomList.Count - ZoomIdx - 1;
				if (s > 0)
					ZoomList.RemoveRange(ZoomIdx + 1, s);
			}

			m_ZoomStart = dtstart;
			m_ZoomEnd = dtend;

			RefreshZoomButtons();
		}

		private void butZoomBack_Click(object sender, EventArgs e)
		{
			if (ZoomIdx == 0)
				return;

			ZoomIdx--;
			// With "Full Range" selected, the stored window is restored as is. With a day
			// selected, its time of day is applied to that day.
			if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
			{
				m_ZoomStart = ZoomList[ZoomIdx].start;
				m_ZoomEnd = ZoomList[ZoomIdx].end;
			}
			else
			{
				DateTime temp = Convert.ToDateTime(listBox1.SelectedItem).Date;
				// The MinValue–MaxValue full-range entry has no usable length, so it becomes 24
				// hours from MinValue's 00:00, which is the whole selected day.
				TimeSpan tiempo = new TimeSpan(24, 0, 0);
				if (ZoomList[ZoomIdx].start != DateTime.MinValue && ZoomList[ZoomIdx].end != DateTime.MaxValue)
					tiempo = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
				m_ZoomStart = temp.Add(ZoomList[ZoomIdx].start.TimeOfDay);
				m_ZoomEnd = m_ZoomStart.Add(tiempo);
			}
			RefreshZoomButtons();
			FillChart();
		}

		private void butResetZoom_Click(object sender, EventArgs e)
		{
			ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
			FillChart();
		}

		/// <summary>
		/// Mirrors butZoomBack_Click, including the day-view rebasing and the 24-hour default span.
		/// </summary>
		private void butZoomForward_Click(object sender, EventArgs e)
		{
			if (ZoomIdx + 1 >= ZoomList.Count)
				return;

			ZoomIdx++;

			if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
			{
				m_ZoomStart = ZoomList[ZoomIdx].start;
				m_ZoomEnd = ZoomList[ZoomIdx].end;
			}
			else
			{

				DateTime temp = Convert.ToDateTime(listBox1.SelectedItem).Date;
				TimeSpan tiempo = new TimeSpan(24, 0, 0);
				if (ZoomList[ZoomIdx].start != DateTime.MinValue && ZoomList[ZoomIdx].end != DateTime.MaxValue)
					tiempo = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
				m_ZoomStart = temp.Add(ZoomList[ZoomIdx].start.TimeOfDay);
				m_ZoomEnd = m_ZoomStart.Add(tiempo);
			}
			RefreshZoomButtons();
			FillChart();
		}

		private void Redraw()
		{
			c1Chart1.Invalidate();
		}

		private void Regions_Click(object sender, EventArgs e)
		{
			RegionsDialog rd = new RegionsDialog();

			// Only TH, DC, DA, DU and AP have region lists. For any other m_PerType the dialog
			// opens without Setup.
			if (m_PerType == PERIPH_TYPE.TH)
				rd.Setup(ref m_THRegionList, RegionsFile.ChartID.Peripherals_TempHum, new RegionsDialog.RedrawFunc(Redraw), MainForm.Get().GetRegionColorList());
			else if (m_PerType == PERIPH_TYPE.DC)
				rd.Setup(ref m_DCVRegionList, RegionsFile.ChartID.Peripherals_DCV, new RegionsDialog.RedrawFunc(Redraw), MainForm.Get().GetRegionColorList());
			else if (m_PerType == PERIPH_TYPE.DA)
				rd.Setup(ref m_DCIRegionList, RegionsFile.ChartID.Peripherals_DCI, new RegionsDialog.RedrawFunc(Redraw), MainForm.Get().GetRegionColorList());
			else if (m_PerType == PERIPH_TYPE.DU)
				rd.Setup(ref m_DustRegionList, RegionsFile.ChartID.Peripherals_Dust, new RegionsDialog.RedrawFunc(Redraw), MainForm.Get().GetRegionColorList());
			else if (m_PerType == PERIPH_TYPE.AP)
				rd.Setup(ref m_AirPRegionList, RegionsFile.ChartID.Peripherals_AirP, new RegionsDialog.RedrawFunc(Redraw), MainForm.Get().GetRegionColorList());

			rd.ShowDialog();
			// The dialog's custom colors are stored and the config is saved even when the user
			// cancels.
			MainForm.Get().SetRegionColorList(rd.GetCustomColors());
			MainForm.Get().SaveConfig();
			DrawForm();

		}

		/// <summary>
		/// Returns the index of the first entry of m_DCWChanLabels found inside the label, or -1 if
		/// none is. That index is used directly as a DW dispvals slot, so the label order must
		/// follow the 21-slot layout. An earlier label that is a substring of a later one wins.
		/// </summary>
		private int GetDispValIdxFromChanLabel(string chanlabel)
		{

			for (int i = 0; i < m_DCWChanLabels.Length; i++)
			{
				if (chanlabel.IndexOf(m_DCWChanLabels[i]) >= 0)
				{
					return i;
				}
			}
			return (-1);
		}

		private void Disable_Click(object sender, EventArgs e)
		{

			// Channel labels have the form "<pid> - <channel>", so the text before " -" is the
			// pid, for example "3" from "3 - Temp".
			int idx = m_LastChanLabel.IndexOf(" -");
			if (idx < 0) return;

			if (MessageBox.Show("Disable channel " + m_LastChanLabel, "Disable Channel", MessageBoxButtons.YesNo) == DialogResult.No)
				return;

			string lblstr = m_LastChanLabel.Substring(0, idx);

			for (int i = 0; i < m_PeriphList.Count; i++)
			{
				// Stops at the first item whose pid matches, whatever its type, and only that
				// item's flags change.
				if (m_PeriphList[i].pidstr == lblstr)
				{
					if (m_PeriphList[i].ptype == PERIPH_TYPE.TH)
					{
						// CPH is checked before Temp and Hum and clears both slots 2 and 3.
						if (m_LastChanLabel.IndexOf("CPH") >= 0)
						{
							m_PeriphList[i].dispvals[2] = false;
							m_PeriphList[i].dispvals[3] = false;
						}
						else if (m_LastChanLabel.IndexOf("Temp") >= 0)
						{
							m_PeriphList[i].dispvals[0] = false;
						}
						else if (m_LastChanLabel.IndexOf("Hum") >= 0)
						{
							m_PeriphList[i].dispvals[1] = false;
						}
						break;
					}
					else if ((m_PeriphList[i].ptype == PERIPH_TYPE.DC) ||
							(m_PeriphList[i].ptype == PERIPH_TYPE.DA))
					{
						// For DC and DA, slots 0, 1 and 2 hold Min, Max and Avg.
						if (m_LastChanLabel.IndexOf("Min") >= 0)
						{
							m_PeriphList[i].dispvals[0] = false;
						}
						else if (m_LastChanLabel.IndexOf("Max") >= 0)
						{
							m_PeriphList[i].dispvals[1] = false;
						}
						else if (m_LastChanLabel.IndexOf("Avg") >= 0)
						{
							m_PeriphList[i].dispvals[2] = false;
						}
						break;
					}
					else if (m_PeriphList[i].ptype == PERIPH_TYPE.DW)
					{
						int dispvalIdx = GetDispValIdxFromChanLabel(m_LastChanLabel);
						if (dispvalIdx >= 0)
						{
							m_PeriphList[i].dispvals[dispvalIdx] = false;
						}
						break;
					}
					else
						break;
				}
			}
			FillChart();
		}

		private void Size_Click(object sender, EventArgs e)
		{
			ChartSizeDialog sd = new ChartSizeDialog();
			sd.m_ChartSizeDef = MainForm.m_ChartSizeDef;
			// The dialog's redraw callback is ResizeChart, which leaves full size mode before
			// re-laying out.
			sd.m_RedrawChartFunc = new RedrawChart(ResizeChart);
			sd.ShowDialog();
			// c1Chart1_MouseDown adds the menu items, so they are cleared after use to avoid
			// duplicate entries next time.
			contextMenuStrip1.Items.Clear();
			DrawForm();
		}

		private void FullScreen_Click(object sender, EventArgs e)
		{
			MainForm.m_ChartSizeFull = true;
			contextMenuStrip1.Items.Clear();
			DrawForm();
		}

		private void ResizeChart()
		{
			MainForm.m_ChartSizeFull = false;
			DrawForm();
		}

		private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
		{
			// This prevents the application from crashing when dragging the 
			// mouse over a chart with no data!
			if ((c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) || (c1Chart1.ChartArea.PlotArea.Size.Width < 0))
			{
				contextMenuStrip1.Items.Clear();
				return;
			}

			// When the annotation layer reports the press, the context menu is built instead of
			// starting a zoom. HT is not in the list, so it gets no menu items, and DW gets no
			// Regions entry.
			if (GetActiveAnnotations().Annot_MouseDown(e))
			{
				if ((m_PerType == PERIPH_TYPE.TH) ||
					 (m_PerType == PERIPH_TYPE.DC) ||
					 (m_PerType == PERIPH_TYPE.DA) ||
					 (m_PerType == PERIPH_TYPE.DW) ||
					 (m_PerType == PERIPH_TYPE.DU) ||
					 (m_PerType == PERIPH_TYPE.AP))
				{
					if (m_PerType != PERIPH_TYPE.DW)
						contextMenuStrip1.Items.Add("Regions", null, new EventHandler(Regions_Click));
					contextMenuStrip1.Items.Add("Disable Channel", null, new EventHandler(Disable_Click));
					contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
					if (!MainForm.m_ChartSizeFull)
						contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
				}
			}
			else if ((e.Button == System.Windows.Forms.MouseButtons.Right) && (m_YAxisRangeMenu.MouseDown(sender, e))) ;
			else if (e.Button == MouseButtons.Left)
			{
				double dt = 0;

				double y = 0;
				int mousePosX = e.X;

				// The pixel X is converted to an OLE Automation date, clamped to the axis range,
				// and stored as the drag's start time.
				if (c1Chart1.ChartGroups[0].CoordToDataCoord(mousePosX, 0, ref dt, ref y) == false)
				{
					return;
				}
				m_ZoomStartt = DateTime.FromOADate(dt);
				if (m_ZoomStartt < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min))
				{
					m_ZoomStartt = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
				}
				else if (m_ZoomStartt > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max))
				{
					m_ZoomStartt = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);
				}

				int minX = c1Chart1.ChartArea.PlotArea.Location.X;
				int maxX = minX + c1Chart1.ChartArea.PlotArea.Size.Width;

				// The pixel start is clamped to the plot area separately from the time, so the
				// drawn selection never leaves the plot.
				if (mousePosX < minX)
				{
					mousePosX = minX;
				}
				if (mousePosX > maxX)
				{
					mousePosX = maxX;
				}

				m_ZoomActive = true;

				// Start and end pixels begin equal, giving a zero-width selection until the mouse
				// moves.
				m_ZoomStartX = m_ZoomEndX = mousePosX;
			}
		}

		private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
		{
			// Annotation dragging has priority; the empty statement means the zoom and cursor
			// branches are skipped.
			if (GetActiveAnnotations().Annot_MouseMove(e)) ;
			else if (m_ZoomActive)
			{
				// If the left button is no longer held, for example released outside the chart,
				// the drag is cancelled with no zoom applied.
				if (e.Button != MouseButtons.Left)
				{
					m_ZoomActive = false;
					return;
				}

				int minX = c1Chart1.ChartArea.PlotArea.Location.X;
				int maxX = minX + c1Chart1.ChartArea.PlotArea.Size.Width;

				if (e.X < minX)
				{
					m_ZoomEndX = minX;
				}
				else if (e.X > maxX)
				{
					m_ZoomEndX = maxX;
				}
				else
				{
					m_ZoomEndX = e.X;
				}

				// Only the end pixel changes, clamped to the plot area, and the invalidate
				// repaints the chart with the new selection width.
				c1Chart1.Invalidate();
			}
			else
			{
				Cursor cursor = this.Cursor;

				// The cursor changes only when the annotation layer supplies one.
				if (GetActiveAnnotations().AnnotCursor(e, ref cursor))
					this.Cursor = cursor;
			}

		}
	}
}
