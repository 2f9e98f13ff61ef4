/*
 * Event handlers and setup for the waveform chart form. Ctrl+C and Ctrl+V copy and paste the zoom
 * start and end dates as text, and Ctrl+A on a chart drops a tooltip on the data point under the
 * mouse. SetupCharts selects a page definition, copies the first stored Y-axis range for each
 * chart's content type into that chart's axis settings, and then calls FillPage to redraw. The
 * zoom mode choice is saved to the registry each time it changes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Win.C1Chart;
using ExcelLibrary.SpreadSheet;
using C1.Win.C1FlexGrid;
using C1.Win.C1SpellChecker;

namespace SiteAnalyzer
{
    public partial class WaveformsNewChart : System.Windows.Forms.Form
    {
        /// <summary>
        /// Ctrl+V sets the picker only when the clipboard text parses as a DateTime, but the key is
        /// marked handled either way. Ctrl+C copies the value in the current culture's default
        /// format.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dateTime;
                if (DateTime.TryParse(Clipboard.GetText(), out dateTime)) dtZoomStart.Value = dateTime;
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Works the same as the start-date handler, but on the end picker.
        /// </summary>
        private void dtZoomEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dateTime;
                if (DateTime.TryParse(Clipboard.GetText(), out dateTime)) dtZoomEnd.Value = dateTime;
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
        }

        private void c1Chart4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Tooltips hold the event ID, so nothing is done until a snapshot is chosen.
            if (cmbSnapshotID.Text == "") return; // do nothing if SnapshotID is not selected yet

            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A) // Coord to DataIndex
            {
                int cidx = GetChartIdxByPos();
                // A negative index means the cursor is over no chart.
                if (cidx < 0) return;

                Point p = System.Windows.Forms.Cursor.Position;
                // Cursor.Position is in screen coordinates, while CoordToDataIndex expects the
                // chart's client pixel coordinates.
                Point p2 = m_Charts[cidx].PointToClient(p);

                int iseries = 0, ipoint = 0, idistance = 0;
                m_Charts[cidx].ChartGroups[0].CoordToDataIndex(p2.X, p2.Y, C1.Win.C1Chart.CoordinateFocusEnum.XandYCoord, ref iseries, ref ipoint, ref idistance);

                // A negative point index means no data point was found near the cursor.
                if (ipoint < 0)
                    return;

                ChartDataSeries s = m_Charts[cidx].ChartGroups[0].ChartData.SeriesList[iseries];

                // X values are stored times m_TimeScaleMult, so dividing gives milliseconds after
                // m_dt. For example, an X of 2.5 with a multiplier of 0.001 gives 2500 ms.
                double val = Convert.ToDouble(s.X[ipoint]) / m_TimeScaleMult;
                DateTime dt3 = m_dt.AddMilliseconds(val);
                // One decimal by default, two for labels ending in CHART_PF, three for labels
                // ending in "Hz". For example, 59.9734 Hz shows as "59.973".
                string fmt = "0.0";
                if (s.Label.EndsWith(CHART_PF))
                    fmt = "0.00";
                else if (s.Label.EndsWith("Hz")) fmt = "0.000";

                string tooltip = dt3.ToString("MMM dd, yy HH:mm:ss.fff") + "\r\n" +
                    s.Label + "\r\n" +
                    Convert.ToSingle(s.Y[ipoint]).ToString(fmt) + " " + MainForm.GetUnitFromLabel(s.Label);

                // The tooltip text is stored first, so DropTooltip can place it at the cursor
                // position.
                m_ChartInfo[cidx].annot.SetLastToolTip(0, ipoint, tooltip, GetEventID(), s);

                m_ChartInfo[cidx].annot.DropTooltip(p2.X, p2.Y, m_TimeScaleMult);
            }
        }
        private void cmbZoomMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_WCZoomModeIdx = cmbZoomMode.SelectedIndex;
            SaveRegistryValues();
        }

        /// <summary>
        /// Only the first entry of the list is read, and it is split at its first slash. "0/150"
        /// gives min "0" and max "150". An empty list, or an entry with no slash, leaves both
        /// values empty.
        /// </summary>
        private void GetRangeListMinMax(YAxisRangeMenu.RangeList rl, ref string min, ref string max)
        {
            min = "";
            max = "";
            if (rl.list.Count > 0)
            {
                string s = rl.list[0];
                int idx = s.IndexOf('/');
                if (idx >= 0)
                {
                    min = s.Substring(0, idx);
                    max = s.Substring(idx + 1);
                }
            }
        }

        public void SetupCharts(string chartid)
        {
            int idx = cmbPageDefs.Items.IndexOf(chartid);
            // An ID not in the page list leaves the page and the chart ranges unchanged.
            if (idx < 0) return;
            cmbPageDefs.SelectedIndex = idx;

            for (int i = 0; i < m_ChartInfo.Count; i++)
            {
                // for each chart
                // get the range values for this chart type and store it in the chartinfo yaxisranges
                YAxisRangeMenu.RangeList rl = null;
                // Every power-related content type shares m_PowerRangeList. Content types not
                // matched here keep their current axis ranges.
                if (m_ChartInfo[i].chartdef.content == CHART_RMS) rl = m_RMSVRangeList;
                else if (m_ChartInfo[i].chartdef.content == CHART_RMS_DEVIATION) rl = m_RMSDevRangeList;
                else if (m_ChartInfo[i].chartdef.content == CHART_VFREQ_RMS) rl = m_FreqRangeList;
                else if (m_ChartInfo[i].chartdef.content == CHART_VFREQDEV_RMS) rl = m_FreqDevRangeList;
                else if (m_ChartInfo[i].chartdef.content == CHART_THD) rl = m_THDRangeList;
                else if (m_ChartInfo[i].chartdef.content == CHART_TOTAL_KVA || m_ChartInfo[i].chartdef.content == CHART_TOTAL_KW
                    || m_ChartInfo[i].chartdef.content == CHART_TOTAL_KVAR || m_ChartInfo[i].chartdef.content == CHART_TOTAL_PF
                    || m_ChartInfo[i].chartdef.content == CHART_KVA || m_ChartInfo[i].chartdef.content == CHART_KW
                    || m_ChartInfo[i].chartdef.content == CHART_KVAR || m_ChartInfo[i].chartdef.content == CHART_PF)
                    rl = m_PowerRangeList;

                if (rl != null)
                {
                    string smin = "";
                    string smax = "";
                    GetRangeListMinMax(rl, ref smin, ref smax);
                    // The axis is automatic only when both bounds are empty. An entry such as
                    // "/150" sets a max with an empty min and is not automatic.
                    m_ChartInfo[i].yaxisranges[0].auto = (smin == "") && (smax == "");
                    m_ChartInfo[i].yaxisranges[0].min = smin;
                    m_ChartInfo[i].yaxisranges[0].max = smax;

                    // A chart with a second Y axis gets the same range on that axis.
                    if (m_ChartInfo[i].yaxisranges.Length > 1)
                    {
                        m_ChartInfo[i].yaxisranges[1].auto = (smin == "") && (smax == "");
                        m_ChartInfo[i].yaxisranges[1].min = smin;
                        m_ChartInfo[i].yaxisranges[1].max = smax;
                    }
                }

            }

            // FillPage runs after all range updates, so the redraw uses the new ranges.
            FillPage();
        }

        private void cmbPageDefs_DropDown(object sender, System.EventArgs e)
        {
            // Checks for a new configuration before the page list opens.
            MainForm.Get().CheckForNewConfig();
        }

        private void cmbPageDefs_Click(object sender, System.EventArgs e)
        {
        }

        private void txtFieldNote_Enter(object sender, System.EventArgs e)
        {
            // The note is fetched again each time the box gains focus, so it reflects the current
            // snapshot.
            string note = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
            labFieldNote.Text = "Field Note: " + note;
            txtFieldNote.Text = note;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
