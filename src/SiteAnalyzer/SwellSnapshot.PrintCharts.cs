/*
 * Handles user actions on the swell snapshot form's two charts and on their print copies.
 * Double-clicking inside a chart's plot area moves the event log to the time of the data point
 * under the cursor. Double-clicking below the plot area flips the time scale override and refills
 * the snapshot chart. The view-data button checks which channels are enabled, asks for a CSV
 * destination and removes any existing file there. It then hands off to the top- or bottom-chart
 * exporter, keeping the chosen path in m_DestFile for the next export.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SiteAnalyzer
{
	public partial class SwellSnapshot : System.Windows.Forms.Form
	{
        /// <summary>
        /// Unlike c1Chart1_MouseDoubleClick, this accepts any mouse button. Clicks left of the plot
        /// area's X location or right of X plus width are ignored; the vertical position then
        /// decides between jumping the event log and toggling the time scale.
        /// </summary>
        private void c1Chart2_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (c1Chart2.ChartGroups[0].ChartData.SeriesList.Count == 0) {
				return;
			}
			int chartPlotRight = c1Chart2.ChartArea.PlotArea.Location.X;
			int chartPlotLeft = chartPlotRight + c1Chart2.ChartArea.PlotArea.Size.Width;
			if (e.X < chartPlotRight || e.X > chartPlotLeft) {
				return;
			}
			// Anything above the plot area's bottom edge is treated as a data click; only clicks
			// below that edge reach the time-scale toggle.
			int chartPlotBottom = c1Chart2.ChartArea.PlotArea.Location.Y + c1Chart2.ChartArea.PlotArea.Size.Height;
			if (e.Y < chartPlotBottom) {
				int groupIndex = 0;
				int seriesIndex = 0;
				int pointIndex = 0;
				// CoordToDataIndex returns false when the click maps to no data point, and then
				// nothing happens.
				if (c1Chart2.ChartGroups[0].CoordToDataIndex(e.X, e.Y, C1.Win.C1Chart.CoordinateFocusEnum.PlotArea,
					ref groupIndex, ref seriesIndex, ref pointIndex)) {
                    double x = Convert.ToDouble(c1Chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[groupIndex].X[seriesIndex]);
                    // Example: an X value of 1500 becomes m_dt plus 1.5 seconds.
                    DateTime t = m_dt.AddMilliseconds(x);
                    // x contains milliseconds from the beginning    
                    MainForm.Get().EventLogForm.GoToDateTime(t, 5);
				}
			}
			else {
				// toggle view of top chart (only close up for voltage and current charts)
				if (m_TimeScaleOverride == 0 && (m_TimeScaleMult < 0.9f)) {
					m_TimeScaleOverride = 1;	// ms
				}
				// Together with the test above: from 0 with m_TimeScaleMult 0.5, the first test
				// sets 1 and this one turns it into 2 at once; from 0 with a multiplier of 1 it
				// becomes 1; after that each double-click alternates between 1 and 2.
				if (m_TimeScaleOverride == 1) {
					m_TimeScaleOverride = 2; // seconds
				}
				else {
					m_TimeScaleOverride = 1; // ms
				}

				FillSnapshotChart();
			}
		}

		/// <summary>
		/// Same logic as c1Chart2_MouseDoubleClick but only for the left button. Both handlers
		/// share m_TimeScaleOverride, and both toggles end in FillSnapshotChart.
		/// </summary>
		private void c1Chart1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// only handle double-clicks of the left button
		    if (e.Button != MouseButtons.Left)
		    {
		        return;
		    }

			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0) {
				return;
			}
			int chartPlotRight = c1Chart1.ChartArea.PlotArea.Location.X;
			int chartPlotLeft = chartPlotRight + c1Chart1.ChartArea.PlotArea.Size.Width;
			if (e.X < chartPlotRight || e.X > chartPlotLeft) {
				return;
			}
			int chartPlotBottom = c1Chart1.ChartArea.PlotArea.Location.Y + c1Chart1.ChartArea.PlotArea.Size.Height;
			if (e.Y < chartPlotBottom) {
				int groupIndex = 0;
				int seriesIndex = 0;
				int pointIndex = 0;
				if (c1Chart1.ChartGroups[0].CoordToDataIndex(e.X, e.Y, C1.Win.C1Chart.CoordinateFocusEnum.PlotArea,
					ref groupIndex, ref seriesIndex, ref pointIndex)) {
					double x = Convert.ToDouble(c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[groupIndex].X[seriesIndex]);
					DateTime t = m_dt.AddMilliseconds(x);
					// x contains milliseconds from the beginning
					MainForm.Get().EventLogForm.GoToDateTime(t, 5);
				}
			}
			else {
				// toggle view of top chart (only close up for voltage and current charts)
				if (m_TimeScaleOverride == 0 && (m_TimeScaleMult < 0.9f)) {
					m_TimeScaleOverride = 1;	// ms
				}
				if (m_TimeScaleOverride == 1) {
					m_TimeScaleOverride = 2; // seconds
				}
				else {
					m_TimeScaleOverride = 1; // ms
				}

				FillSnapshotChart();
			}
		}

		public void SetPicSaveType(CalreRen.PictureButton.SaveType pt) {
			butCapture.SavingType = pt;
		}

		/// <summary>
		/// Pushes a save type chosen on this form's capture button to the main form; SetPicSaveType
		/// is the path for setting it here from outside.
		/// </summary>
		private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e) {
			MainForm.Get().SetPicSaveType(this.butCapture.SavingType);
		}

		private void butViewData_Click(object sender, System.EventArgs e)
		{
			// Outside split mode there is no choice to make, so the bottom chart's data is
			// exported.
			ExportSwellDialog.UserChoice bottomExportChoice = ExportSwellDialog.UserChoice.BottomChart;
			if (m_SplitMode) { // need to ask which dataset the user wants to export
				ExportSwellDialog exportDialog = new ExportSwellDialog();
				exportDialog.ShowDialog();
				bottomExportChoice = exportDialog.m_UserChoice;
				// Cancel stops before any channel check or file dialog.
				if (bottomExportChoice == ExportSwellDialog.UserChoice.Cancel) {
					return;
				}
			}

			// numTopVChans always ends equal to numVChans; it is tested only for the RMS deviation
			// top chart.
			int numVChans = 0;
			int numTopVChans = 0;
			int i = 0;
			for (; i < VChans.Length; i++) {
				if (VChans[i]) {
					numVChans++;
					numTopVChans++;
				}
			}

			int numCChans = 0;
			int j = 0;
			for (; j < CChans.Length; j++) {
				if (CChans[j]) {
					numCChans++;
				}
			}
			// Bottom export needs any voltage or current channel. Top export rules depend on
			// cmbTopContent: RMS and THD need any channel, frequency and power content need one of
			// the top L1 to L3 boxes, RMS deviation needs a voltage channel, and any other content
			// passes unchecked.
			if (bottomExportChoice == ExportSwellDialog.UserChoice.BottomChart) {
				if (numVChans == 0 && numCChans == 0) {
					MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			else {
				if (cmbTopContent.Text == CHART_RMS || cmbTopContent.Text == CHART_THD) {
					if (numVChans == 0 && numCChans == 0) {
						MessageBox.Show("Please enable at least one channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				else if (cmbTopContent.Text == CHART_VFREQ_RMS || cmbTopContent.Text == CHART_VFREQDEV_RMS) {
					if (!chkTopL1.Checked && !chkTopL2.Checked && !chkTopL3.Checked) {
						MessageBox.Show("Please enable at least one of the Top Chart channels.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				else if (cmbTopContent.Text == CHART_RMS_DEVIATION) {
					if (numTopVChans == 0) {
						MessageBox.Show("Please enable at least one voltage channel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				else if (cmbTopContent.Text == CHART_KVA || cmbTopContent.Text == CHART_KW || cmbTopContent.Text == CHART_KVAR || cmbTopContent.Text == CHART_PF) {
					if (!chkTopL1.Checked && !chkTopL2.Checked && !chkTopL3.Checked) {
						MessageBox.Show("Please enable at least one of the power channels.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
			}

			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			while (true)
			{
				// Reset first so that if GetDirectoryName throws on m_DestFile, the dialog opens
				// with no initial directory.
				saveFileDialog1.InitialDirectory = "";
				try {
					saveFileDialog1.InitialDirectory = Path.GetDirectoryName(m_DestFile);
				}
				catch (Exception ex) {
					Console.WriteLine(ex);
				}
				saveFileDialog1.Filter = "csv|*.csv";
				saveFileDialog1.FilterIndex = 0;
				saveFileDialog1.CheckFileExists = false;

				// Don't offer a previous Excel file name
				string fname = Path.GetFileName(m_DestFile);
				if (!fname.ToLower().EndsWith(".xls")) {
					saveFileDialog1.FileName = fname;
				}
				else {
					saveFileDialog1.FileName = "";
				}

				// The loop repeats until the user picks a non-.xls name or cancels, and cancel
				// abandons the export without touching any file. The accepted path is stored in
				// m_DestFile and passed to SetExportFPath before anything is written.
				if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					string inPath = saveFileDialog1.FileName;
					if (!inPath.ToLower().EndsWith(".xls")) { // don't support exporting to Excel anymore
						m_DestFile = inPath;
						SetExportFPath(inPath);
						break;
					}
					else {
						MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				else {
					return;
				}
			}

			// An existing file is deleted up front, so a locked or inaccessible file is reported
			// here and no export is attempted.
			if (File.Exists(m_DestFile)) {
				try {
					File.Delete(m_DestFile);
				}
				catch (UnauthorizedAccessException ex) {
					Console.WriteLine(ex);
					MessageBox.Show("You do not have access to file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				catch (IOException ex) {
					Console.WriteLine(ex);
					MessageBox.Show("Unable to open file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}

			// TopChart can only come from the split-mode dialog; every other path exports the
			// bottom chart.
			if (bottomExportChoice == ExportSwellDialog.UserChoice.TopChart) {
				ExportTopChartData();
			}
			else {
				ExportBottomChartData();
			}
		}

		/// <summary>
		/// Returns -2 when no snapshots are loaded and 0 when none has event id evid. Otherwise it
		/// returns the first match's bsz divided by 60 with integer division, e.g. 3600 gives 60
		/// and 119 gives 1, so callers can tell an empty list from a missing event.
		/// </summary>
		public int GetSwellDurSamps(int evid) {
			if (m_SnapshotsList.Count == 0) {
				return -2;
			}
			for (int i = 0; i < m_SnapshotsList.Count; i++) {
				if (m_SnapshotsList[i].eventid == evid) {
					return (m_SnapshotsList[i].bsz / 60);
				}
			}
			return 0;
		}

        private void PrintChart1_PaintPlotArea(object sender, PaintEventArgs e) {
            // The rectangle is drawn on the first print chart unless no info type is shown, as on
            // screen.
            if (m_DisplayType != InfoTypeEnum.NONE) {
                DrawChart1Rectangle(m_PrintChart1, e.Graphics);
            }
        }

        private void PrintChart1_Paint(object sender, PaintEventArgs e) {
            // Annotations come from the m_c1Chart1Annot helper, drawn onto the print chart with
            // the print graphics.
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart1, e.Graphics);
        }

        private void PrintChart2_Paint(object sender, PaintEventArgs e) {
            m_c1Chart2Annot.Annot_PaintPlotArea(m_PrintChart2, e.Graphics);
        }

        private void PrintChart2_PaintPlotArea(object sender, PaintEventArgs e) {
            // The no-data test looks at print chart 1's series, not chart 2's. Without data there,
            // regions are still painted but the zoom rectangle is left out.
            bool noData = (m_PrintChart1.ChartGroups[0].ChartData.SeriesList.Count == 0);
            PaintPlotAreaRegions(m_PrintChart2, e.Graphics);
            // don't draw the chart rectangle if there's no way to zoom again
            if (m_ZoomWindowActive && !noData) {
                DrawChart2Rectangle(m_PrintChart2, e.Graphics);
            }
        }
    }
}
