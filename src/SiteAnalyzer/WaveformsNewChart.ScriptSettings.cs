using C1.Win.C1Chart;
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace SiteAnalyzer
{
    public partial class WaveformsNewChart : Form
    {
        public int ScriptPrint(ScriptReportDefs.WaveformPage waveformpage)
        {
            C1.C1Preview.C1PrintDocument repVP;
			repVP = new C1.C1Preview.C1PrintDocument();
            PrintSetupReg setup = new PrintSetupReg("");

            // A pageorient of 0 means landscape; any other value gives portrait.
            setup.m_Landscape = (waveformpage.pageorient == 0);
            setup.m_EnableComment = waveformpage.displaycomment;
            setup.m_RepComment = waveformpage.comment;
			setup.m_ShowFieldNote = waveformpage.dispfieldnote;
            int SnapshotID;
            SnapshotID = waveformpage.snapshotid;

            SwellSnapshot.WaveformData WD = new SwellSnapshot.WaveformData();

            // A negative result means the snapshot could not be loaded; nothing is rendered or
            // exported, and -1 is returned.
            if (SwellSnapshot.ImportSnapshot(SnapshotID, ref WD) < 0)
            {
                System.Windows.Forms.MessageBox.Show("Unable to load Waveform: " + SnapshotID.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCheckData.Text = "";
                return -1;
            }

            // The waveform data must be processed before rendering, since the report is drawn from
            // the processed WD.
            ProcWaveformData(ref WD);
            RenderReport(repVP, setup, WD, waveformpage.pagedef, SnapshotID);

            string outfile = waveformpage.fname;
            C1.C1Preview.Export.PdfExporter exporter = new C1.C1Preview.Export.PdfExporter();

            exporter.Document = repVP;
            exporter.DocumentInfo.Author = "";
            exporter.ShowOptions = false;
            exporter.Preview = false;
            int result = 0;

            try
            {
                exporter.Export(outfile);
            }
            catch (System.IO.IOException exc)
            {
                Console.WriteLine(exc);
                MessageBox.Show("Unable to write file: " + outfile + "\n\nCheck to make sure you don't already\nhave the file open and try again.");
                // On a write failure the method still cleans up and returns -1 instead of
                // throwing.
                result = -1;
            }

            // The document and the print charts are released whether or not the export succeeded.
            // Clearing the list lets the next call start empty.
            repVP.Dispose();

            for (int i = 0; i < m_PrintCharts.Count; i++)
            {
                m_PrintCharts[i].Dispose();
            }
            m_PrintCharts.Clear();
            // A forced collection frees the chart resources between reports when many pages are
            // scripted in a row.
            GC.Collect();
            return result;
        }

        /// <summary>
		/// This method allows the user to move to the Check Data window, which
		/// allows the user to see how Snapshot.dll calculated the Check Data value.
		/// </summary>
		private void butCheckData_Click(object sender, EventArgs e)
		{
			// Abort if there are no voltages to work with.
			if (m_WD.VPtCt == null)
				return;

			// Copy over PT/CT values for Check Data window.
			MainForm.Get().CheckDataForm.PtCt = m_WD.VPtCt;
			// Copy over Check Data values for Check Data window.
			MainForm.Get().CheckDataForm.CheckDataVals = CheckDataVals;
			// Reset chart on window.
			MainForm.Get().CheckDataForm.ResetChart();
			// Fill Form and make it visible.
			MainForm.Get().CheckDataForm.FillForm();
			MainForm.Get().CheckDataForm.Visible = true;
			MainForm.Get().CheckDataForm.Activate();
		}

		/// <summary>
		/// This method will find the worst Check Data Magnitude value.
		/// This doesn't take into account if there is a Check Data Angle value for the associated Magnitude.
		/// Updates event log form, and event summary form to find worst Check Data value.
		/// </summary>
		private void butCheckAll_Click(object sender, EventArgs e)
		{
			txtCheckAll.Text = "";

			float MaxVal = 0.0f;
			int FoundEvtID = 0;
            float[][] CheckDataSnp;

			for (int i = 0; i < this.EVTDataView.Count; i++)
			{
				int SnapshotID = Convert.ToInt32(this.EVTDataView[i]["EventID"]);

				// Load chart from snapshot library.
				int result = SwellSnapshot.ImportSnapshot(SnapshotID, ref m_WD);

				if (result < 0)
				{
					System.Windows.Forms.MessageBox.Show("Unable to load Waveform Capture: " + SnapshotID.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtCheckData.Text = "";
				}
				else
				{
					float checkDataDelay = SwellSnapshot.ProcCheckData(m_WD.VoltVals, out CheckDataSnp);

					// The comparison is strict, so on ties the first event in view order wins. If
					// no delay is above zero, FoundEvtID stays 0 and 0.00 is shown.
					if (checkDataDelay > MaxVal)
					{
						MaxVal = checkDataDelay;
						FoundEvtID = SnapshotID;
					}
				}
			}

			// An empty view skips selection entirely, so no event ID is pushed into cmbSnapshotID.
			if (this.EVTDataView.Count > 0)
			{
				// Now that found worst Check Data value, update forms.
				txtCheckAll.Text = MaxVal.ToString("0.00");
				// Clearing the text first makes the next assignment a real change, so text-change
				// handling runs even when the worst event is the one already shown.
				cmbSnapshotID.Text = "";
				cmbSnapshotID.Text = FoundEvtID.ToString();
			}
			else
				txtCheckAll.Text = "0.00";
		}

		/// <summary>
		/// This method allows the user to go to the Event Log of the Snapshot ID associated with the Date and Time.
		/// </summary>

		private void labDateTime_DoubleClick(object sender, EventArgs e)
        {
            if (cmbSnapshotID.Text == "")
            {
                return;
            }

            // This throws FormatException if the combo holds non-numeric text.
            int snapshotid = Convert.ToInt32(cmbSnapshotID.Text);

            MainForm.Get().EventLogForm.GoToEventID(snapshotid, 5);
        }


		/// <summary>
		/// This method filters the data based on the time range the user has selected.
		/// </summary>
		private void chkDateTimeFilter_CheckedChanged(object sender, EventArgs e)
		{
			UpdateDataView();
		}



		/// <summary>
		/// This method sets the zoom start and end date times of those forms which are visible.
		/// </summary>
		private void butSetZoom_Click(object sender, EventArgs e)
		{
			DateTime start = dtZoomStart.Value;
			DateTime end = dtZoomEnd.Value;

			// Equal start and end times are accepted; only an end before the start is rejected.
			if (start > end)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}

			SetStartEndDateTime(start, end, false);
		}


		/// <summary>
		/// This method sets the zoom start and end date times of all forms and dialogs, visible or not.
		/// </summary>
		private void butSetAll_Click(object sender, EventArgs e)
		{
			DateTime start = dtZoomStart.Value;
			DateTime end = dtZoomEnd.Value;

			if (start > end)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}

			// Unlike Set Zoom, this applies the range to every form and dialog, hidden ones
			// included.
			MainForm.Get().ZoomSetAll(start, end);
		}

		// Registry Section

		/// <summary>
		/// This method gets the custom file name used for exporting.
		/// </summary>
		private string GetExportFPath()
		{
			// Registry.GetValue returns null when the key itself is missing; a missing value under
			// an existing key returns the "" default instead.
			if (Registry.GetValue(MainForm.ProgKey, "WSCustomExportFile", "") == null)
				return "";

			return (string)Registry.GetValue(MainForm.ProgKey, "WSCustomExportFile", "");
		}

		/// <summary>
		/// This method saves the custom file name.
		/// </summary>
		private void SetExportFPath(string fpath)
		{
			Registry.SetValue(MainForm.ProgKey, "WSCustomExportFile", fpath);
		}

		/// <summary>
		/// This method returns the registry values associated with this form.
		/// </summary>
		private void GetRegistryValues()
		{
			// Set default value of Full Cycle RMS to 0. 1 checked, 0 is unchecked.
			if (Registry.GetValue(MainForm.ProgKey, "WCCustomFullCycle", 0) == null)
				Registry.SetValue(MainForm.ProgKey, "WCCustomFullCycle", 0);

			// The cast assumes the value is stored as a DWORD; a string value here would throw
			// InvalidCastException.
			int FullCycle = (int)Registry.GetValue(MainForm.ProgKey, "WCCustomFullCycle", 0);
			
			// Set default value of Frequency Compensation to 0. 1 checked, 0 is unchecked.
			if (Registry.GetValue(MainForm.ProgKey, "WCCustomFreqComp", 0) == null)
				Registry.SetValue(MainForm.ProgKey, "WCCustomFreqComp", 0);

			int FreqComp = (int)Registry.GetValue(MainForm.ProgKey, "WCCustomFreqComp", 0);
			
			// Set default zoom mode index to 0.
			if (Registry.GetValue(MainForm.ProgKey, "WCZoomModeIdx", 0) == null)
				Registry.SetValue(MainForm.ProgKey, "WCZoomModeIdx", 0);

			m_WCZoomModeIdx = (int)Registry.GetValue(MainForm.ProgKey, "WCZoomModeIdx", 0);
		}

		/// <summary>
		/// This method saves the Registry values associated with this form.
		/// </summary>
		private void SaveRegistryValues()
		{
			int BoolValue = 0;

			if (chkFullCycleRMS.Checked)
				BoolValue = 1;

			// Save as DWORD.
			Registry.SetValue(MainForm.ProgKey, "WCCustomFullCycle", BoolValue);

			BoolValue = 0;

			if (chkFreqComp.Checked)
				BoolValue = 1;

			// Save as DWORD.
			Registry.SetValue(MainForm.ProgKey, "WCCustomFreqComp", BoolValue);
			
			// SelectedIndex is -1 when nothing is selected, and that value is stored as is.
			BoolValue = cmbZoomMode.SelectedIndex;
			Registry.SetValue(MainForm.ProgKey, "WCZoomModeIdx", BoolValue);
		}

    }
}
