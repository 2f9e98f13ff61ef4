/*
 * Exports the RMS voltage series shown on this form to a CSV file. butExport_Click checks that at
 * least one series is enabled, asks for a file name that is not .xls, deletes any existing file at
 * that path, then calls ExportData. ExportData builds one column per selected channel and
 * statistic, fetches each series through GetData or GetVImbData, merges the series by timestamp
 * into rows limited to the zoom range, and passes the headers and rows to ExportStatusDialog. The
 * remaining handlers rebuild the chart's right-click menu and add clipboard copy and paste to the
 * two zoom date fields.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Resources;
using System.Data.Sql;
using System.Data.SqlClient;
using C1.Win.C1Chart;				//chart

using ExcelLibrary.SpreadSheet;		//Excel

namespace SiteAnalyzer
{
	public partial class RMSVolts : System.Windows.Forms.Form
	{
		#region Export Data
		/// <summary>
		/// Headers and data are built in two separate passes that must visit channels and
		/// statistics in the same order (ChanOrder, then Min, Max, Avg), because series k in
		/// dtArr/dataArr fills column k+1, the one after Date/Time.
		/// </summary>
		private void ExportData()
		{
			// ExportFile takes an array of row lists, so every row goes into element 0 of a
			// one-element array.
			List<ExportStatusDialog.XLSListEntry>[] rowList = new List<ExportStatusDialog.XLSListEntry>[1];
			rowList[0] = new List<ExportStatusDialog.XLSListEntry>();
			List<string> columns = new List<string>();
			columns.Add("Date/Time");
			int numselected = 0;

            //see which channels are enabled
            if (!chkMultiChan.Checked)
			{
				//single chart
                if (m_SelectedChan == 12 || m_SelectedChan == 13 || m_SelectedChan == 14)
				{
					//Vimb chan
					columns.Add("Vimb");
					// Channels 12 to 14 export a single Vimb column, whatever the Min/Max/Avg
					// boxes say.
					numselected++;
				}
				else
				{
					string prefix = "";
					// Channel 11 uses the fixed prefix DCVC1 instead of a label lookup.
					if (m_SelectedChan == 11)
					{
						prefix = "DCVC1";
					}
					else
					{
						prefix = MainForm.GetVoltChanLabel(m_SelectedChan);
					}

					if (chkMinRMS.Checked)
					{
						columns.Add(prefix + " Min");
						numselected++;
					}
					if (chkMaxRMS.Checked)
					{
						columns.Add(prefix + " Max");
						numselected++;
					}
					if (chkAvgRMS.Checked)
					{
						columns.Add(prefix + " Avg");
						numselected++;
					}
				}
			}
			else
			{
				//multi chans
                for (int i = 0; i < m_MultiChart.Length; i++)
				{
					// ChanOrder[i] is a zero-based index into m_MultiChart, while labels take the
					// one-based number, so ChanOrder[i] = 2 is labelled as channel 3.
					int chan = ChanOrder[i];
					if (m_MultiChart[chan])
					{
					    string prefix = MainForm.GetVoltChanLabel(chan + 1);

						if (chkMinRMS.Checked)
						{
							columns.Add(prefix + " Min");
							numselected++;
						}
						if (chkMaxRMS.Checked)
						{
							columns.Add(prefix + " Max");
							numselected++;
						}
						if (chkAvgRMS.Checked)
						{
							columns.Add(prefix + " Avg");
							numselected++;
						}
					}
				}
			}

			DateTime dtstart = new DateTime();
			DateTime dtend = new DateTime();
			// The zoom range fills the fetch config, but the merge below clips rows against
			// m_ZoomStart and m_ZoomEnd.
			GetZoomStartEnd(ref dtstart, ref dtend);

			// There is one slot per data column, and count points to the next free slot while the
			// series are fetched.
			List<DateTime>[] dtArr = new List<DateTime>[numselected];
			List<float>[] dataArr = new List<float>[numselected];
			int count = 0;

			ChartCfg cfg = new ChartCfg();
			cfg.dtstart = dtstart;
			cfg.dtend = dtend;
			cfg.hdr = new HeaderInfo();
			cfg.multichan = chkMultiChan.Checked;
			cfg.compress = false;

            if (cfg.multichan)
			{
                // The fetch config lists enabled channels one-based in index order, unlike the
                // ChanOrder walk used for slots.
                for (int i = 0; i < m_MultiChart.Length; i++)
				{
					if (m_MultiChart[i])
					{
						cfg.channellist.Add(i + 1);
					}
				}
			}
			else
			{
				cfg.channellist.Add(m_SelectedChan);
			}

			cfg.min = chkMinRMS.Checked;
			cfg.max = chkMaxRMS.Checked;
			cfg.avg = chkAvgRMS.Checked;

			//Get the data.
			if (!cfg.multichan)
			{
                if (m_SelectedChan == 12)
				{
					//Vimb1
					VImbData vimbdata = new VImbData();
					// The Vimb cases fill slot 0 without advancing count, since numselected is 1
					// for them.
					GetVImbData(cfg, ref vimbdata);
					dtArr[count] = vimbdata.dtList;
					dataArr[count] = vimbdata.vimbList;
				}
				else if (m_SelectedChan == 13)
				{
					//Vimb2
					VImbData vimbdata = new VImbData();
					GetVImbData(cfg, ref vimbdata);
					dtArr[count] = vimbdata.dtList;
					dataArr[count] = vimbdata.vimbList;
				}
				else if (m_SelectedChan == 14)
				{
					//Vimb3
					VImbData vimbdata = new VImbData();
					GetVImbData(cfg, ref vimbdata);
					dtArr[count] = vimbdata.dtList;
					dataArr[count] = vimbdata.vimbList;
				}
				else
				{
					//a voltage channel
					RMSVData chanData = new RMSVData();
					GetData(m_SelectedChan, cfg, ref chanData);

					if (cfg.min)
					{
						dataArr[count] = chanData.rmsminList;
						dtArr[count] = chanData.dtminList;
						count++;
					}
                    if (cfg.max)
					{
						dataArr[count] = chanData.rmsmaxList;
						dtArr[count] = chanData.dtmaxList;
						count++;
					}
                    if (cfg.avg)
					{
						dataArr[count] = chanData.rmsavgList;
						dtArr[count] = chanData.dtavgList;
						count++;
					}
				}

			} //end single chart
			else
			{
				//multi chart
				for (int i = 0; i < m_MultiChart.Length; i++)
				{
					int useit = ChanOrder[i] + 1;

					RMSVData chanData = new RMSVData();
					// Data is fetched for each channel in ChanOrder, and only enabled channels
					// take slots.
					GetData(useit, cfg, ref chanData);

					if (m_MultiChart[useit-1])
					{
						if (cfg.min)
						{
							dataArr[count] = chanData.rmsminList;
							dtArr[count] = chanData.dtminList;
							count++;
						}
                        if (cfg.max)
						{
							dataArr[count] = chanData.rmsmaxList;
							dtArr[count] = chanData.dtmaxList;
							count++;
						}
                        if (cfg.avg)
						{
							dataArr[count] = chanData.rmsavgList;
							dtArr[count] = chanData.dtavgList;
							count++;
						}
					}
				}
			}

			//Sort the data by date
			int[] counters = new int[numselected];
			for (int i = 0; i < numselected; i++)
			{
				// counters[k] is the read position in series k, and the loop below is a k-way
				// merge on timestamps.
				counters[i] = 0;
			}

			while (true)
			{
				DateTime minim = DateTime.MaxValue;

				for (count = 0; count < numselected; count++)
				{
					// Exhausted series are skipped, so minim becomes the earliest unread timestamp
					// across all series.
					if (counters[count] < dtArr[count].Count && dtArr[count][counters[count]] < minim)
					{
						minim = dtArr[count][counters[count]];
					}
				}

                // Once every list is used up, minim stays DateTime.MaxValue. Without a zoom,
                // m_ZoomEnd is MaxValue too, and the done test below ends the loop.
                if (minim > m_ZoomEnd)
				{
					//we are out of range
					break;
				}

				if (minim >= m_ZoomStart)
				{
					//in range
					ExportStatusDialog.XLSListEntry entry = new ExportStatusDialog.XLSListEntry();
					entry.vals = new double[numselected];
					for (int i = 0; i < numselected; i++)
					{
						// Double.MaxValue marks a series that has no sample at this timestamp.
						entry.vals[i] = Double.MaxValue;
					}

					entry.dt = minim;
					bool done = true;

					for (count = 0; count < numselected; count++)
					{
						if (counters[count] < dtArr[count].Count)
						{
							done = false;
							// Every series whose next timestamp equals minim contributes its value
							// and advances. For example, A at t1,t3 and B at t1,t2 give rows t1
							// (A,B), t2 (MaxValue,B) and t3 (A,MaxValue).
							if (dtArr[count][counters[count]] == minim)
							{
								entry.vals[count] = dataArr[count][counters[count]];
								counters[count]++;
							}
						}
					}

					if (done)
					{
						break;
					}

					rowList[0].Add(entry);
				}
				else
				{
					// Samples before the zoom start are skipped.
					for (count = 0; count < numselected; count++)
					{
						// Each series whose head equals minim advances, so each pass consumes at
						// least one sample and the loop moves forward.
						if (counters[count] < dtArr[count].Count && dtArr[count][counters[count]] == minim)
						{
							counters[count]++;
						}
					}
				}

			} //end while (true)


			// More than 65532 rows with an .xls target aborts the export before anything is
			// written.
			if (rowList[0].Count > 65532 && m_ExportFile.ToLower().EndsWith(".xls"))
			{
				MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			ExportStatusDialog dlg = new ExportStatusDialog();
			dlg.m_SiteID = MainForm.m_SiteID;
			// The dialog gets the file path, the header array and the rows, and is then shown
			// modally.
			dlg.ExportFile(m_ExportFile, columns.ToArray(), rowList);
			dlg.ShowDialog();
		}
		#endregion

		/// <summary>
		/// The check counts one series per ticked statistic box for each enabled channel. In single
		/// mode only the three boxes count, even for the Vimb channels 12 to 14.
		/// </summary>
		private void butExport_Click(object sender, System.EventArgs e)
		{
			//First check if we are actually active
			int totalcount = 0;
			if (!chkMultiChan.Checked)
			{
				if (chkMinRMS.Checked)
				{
					totalcount++;
				}
                if (chkMaxRMS.Checked)
                {
                    totalcount++;
                }
                if (chkAvgRMS.Checked)
                {
                    totalcount++;
                }
			}
			else
			{
                for (int i = 0; i < m_MultiChart.Length; i++)
				{
					int chan = ChanOrder[i];

					if (m_MultiChart[chan])
					{
						if (chkMinRMS.Checked)
						{
							totalcount++;
						}
                        if (chkMaxRMS.Checked)
                        {
                            totalcount++;
                        }
                        if (chkAvgRMS.Checked)
                        {
                            totalcount++;
                        }
					}
				}
			}
            if (totalcount == 0)
            {
                MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

			SaveFileDialog myDlg = new SaveFileDialog();
			// The save dialog keeps reopening until the user cancels or picks a name that does not
			// end in .xls.
			while (true)
			{
				myDlg.InitialDirectory = "";
				try
				{
					// GetDirectoryName throws on a malformed previous path. The exception is
					// logged and the dialog opens with no initial directory.
					myDlg.InitialDirectory = Path.GetDirectoryName(m_ExportFile);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
                myDlg.Filter = "csv|*.csv";
				myDlg.FilterIndex = 0;
				myDlg.CheckFileExists = false;

				string lastName = Path.GetFileName(m_ExportFile);
				// The previous name is offered again unless it is an .xls name, which would only
				// be rejected.
				if (!lastName.ToLower().EndsWith(".xls"))
				{
					myDlg.FileName = lastName;
				}
				else
				{
					myDlg.FileName = "";
				}

				if (myDlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				string fileName = myDlg.FileName;

				if (!fileName.ToLower().EndsWith(".xls"))
				{
					m_ExportFile = fileName;
					// The chosen path becomes m_ExportFile and is passed to SetExportFPath before
					// the loop exits.
					SetExportFPath(fileName);
					break;
				}
                MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			//Now check that we can write to the file
			if (File.Exists(m_ExportFile))
			{
				try
				{
					// Deleting the old file before any data is gathered reports a locked or
					// read-only file early. Exceptions other than the two caught here propagate.
					File.Delete(m_ExportFile);
				}
				catch (UnauthorizedAccessException ex1)
				{
					Console.WriteLine(ex1);
					MessageBox.Show("You do not have access to file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				catch (IOException ex2)
				{
					Console.WriteLine(ex2);
					MessageBox.Show("Unable to open file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			ExportData();
		}

		private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Clearing first stops items from piling up over repeated right-clicks.
				contextMenuStrip1.Items.Clear();
				contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
				// Full Size is offered only while the chart is not already full size.
				if (!MainForm.m_ChartSizeFull)
				{
					contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
				}
			}
		}

		private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
		{
			// The test is an exact match on Control, so combinations such as Ctrl+Shift+V are not
			// caught here.
			if(e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
			{
				DateTime dt;
				// Clipboard text that does not parse as a date is ignored, but the key is still
				// marked handled.
				if(DateTime.TryParse(Clipboard.GetText(), out dt))
				{
					this.dtZoomStart.Value = dt;
				}
				e.Handled = true;
			}
			else if(e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
			{
				// Value.ToString() uses the current culture's general format without fractional
				// seconds, which the paste branch can parse back, so copying between the zoom
				// fields keeps whole seconds.
				Clipboard.SetText(this.dtZoomStart.Value.ToString());
				e.Handled = true;
			}
		}

		private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
		{
			// This mirrors the start field's handler for the end field.
			if(e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
			{
				DateTime dt;
				if(DateTime.TryParse(Clipboard.GetText(), out dt))
				{
					this.dtZoomEnd.Value = dt;
				}
				e.Handled = true;
			}
			else if(e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
			{
				Clipboard.SetText(this.dtZoomEnd.Value.ToString());
				e.Handled = true;
			}
		}

	}
}
