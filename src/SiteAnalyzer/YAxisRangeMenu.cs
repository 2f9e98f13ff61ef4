/*
 * Builds and handles a right-click context menu for choosing the range of a chart's left (index 0)
 * or right (index 1) Y axis. The host calls Init once, stores each axis's AxisRange and preset
 * RangeList with SetValues, and marks the right axis with SetY2Active. On a mouse down it calls
 * MouseDown, which finds the axis under the pointer, sets m_YIdx and rebuilds the strip with an
 * Auto button, a preset combo, an edit button and Min/Max boxes. The handlers then edit
 * m_RangeVals[m_YIdx] in place and call FillChart to redraw. GetRangeValues turns the stored
 * min/max strings, plain or percentage, into numeric limits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;

namespace SiteAnalyzer
{
    public class YAxisRangeMenu
    {
        // Represents the range for a Y axis.  auto is true when the range should be determined by C1Chart.
        public class AxisRange
        {
            /// <summary>
            /// min and max hold the user's text, either a number or a number followed by '%', later
            /// read by GetRangeValues; empty strings mean no bound was given.
            /// </summary>
            public bool auto = true;
            public string min = "";
            public string max = "";
        }

        /// <summary>
        /// Preset ranges for one axis, each item written as "min/max" (for example "0/100"); regid
        /// names the list id and registry subkey used by GetRangeList.
        /// </summary>
        public class RangeList
        {
            public string regid = "";     // registry id
            public List<string> list = new List<string>();
        }

        /// <summary>
        /// Each slot holds the reference passed to SetValues, so the handlers below change the
        /// caller's AxisRange object directly rather than a copy.
        /// </summary>
        private AxisRange[] m_RangeVals = new AxisRange[2];             // hold the Y 1 and Y 2 values
        /// <summary>
        /// Preset lists for Y 1 and Y 2, indexed like m_RangeVals; the combo box is filled from the
        /// slot of the clicked axis.
        /// </summary>
        private RangeList[] m_RangeList = new RangeList[2];
        private ContextMenuStrip m_MenuStrip;
        private C1.Win.C1Chart.C1Chart m_Chart;
        public delegate void FillChartFunc();                           // used to call the function in the form that does the charting in the main window
        private FillChartFunc FillChart;
        private bool m_Y2Active = false;                                // true when Y 2 is active
        private int m_YIdx = 0;                                         // The index into m_RangeVals and m_RangeList for the Y Axis that has beeen right clicked.
                                                                                                      // (Y 1 = 0    Y 2 = 1)
        private ToolStripComboBox m_ComboBox;
        private ToolStripTextBox m_edMin, m_edMax;
        string m_ChartID = "";                                          // Chart identifier to be used for registry

        public void SetChart(C1.Win.C1Chart.C1Chart ch) { m_Chart = ch; }

        /// <summary>
        /// Must run before MouseDown. m_Y2Active is reset here, so SetY2Active has to be called
        /// again afterwards to enable the right axis.
        /// </summary>
        public void Init(string chartid, ContextMenuStrip strip, C1.Win.C1Chart.C1Chart chart, FillChartFunc f)
        {
            m_ChartID = chartid;
            m_MenuStrip = strip;
            m_Chart = chart;
            FillChart = f;
            m_Y2Active = false;
            // Under Mono the menu's text boxes get no LostFocus when it closes, and its hosted controls
            // left in a cleared strip throw when painted or finalized: on closing the typed values are
            // taken once (a message shown then takes the focus, so the boxes' handlers are unhooked
            // first) and the controls disposed.
            strip.Closed -= Menu_Closed;
            // The removal just above keeps Menu_Closed attached only once when Init is called
            // again on the same strip.
            strip.Closed += Menu_Closed;
        }

        private void Menu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Returns when no menu has been built yet or an earlier close already disposed the
            // boxes; only m_edMin is checked, since the three controls are created and disposed
            // together.
            if (m_edMin == null || m_edMin.IsDisposed)
                return;
            m_edMin.LostFocus -= YAxisMin_LostFocus;
            m_edMax.LostFocus -= YAxisMax_LostFocus;
            // The typed values are taken from the boxes before the controls are disposed; a box
            // with unparsable text shows the error message and its stored value stays as it was.
            YAxisMin_LostFocus(m_edMin, e);
            YAxisMax_LostFocus(m_edMax, e);
            m_ComboBox.Dispose();
            m_edMin.Dispose();
            m_edMax.Dispose();
        }

        /// <summary>
        /// Stores references, not copies. It must be called for index 0, and for index 1 when Y 2
        /// is active, before MouseDown reads m_RangeVals for that axis.
        /// </summary>
        public void SetValues(int yidx, AxisRange ar, RangeList rangelist)
        {
            m_RangeVals[yidx] = ar;
            m_RangeList[yidx] = rangelist;
        }

        public void GetValues(int yidx, ref bool auto, ref string min, ref string max)
        {
            auto = m_RangeVals[yidx].auto;
            min = m_RangeVals[yidx].min;
            max = m_RangeVals[yidx].max;
        }

        /// <summary>
        /// Copies the three fields into the caller's existing object, so ar must not be null; the
        /// ref itself is never reassigned.
        /// </summary>
        public void GetValues(int yidx, ref AxisRange ar)
        {
            ar.auto = m_RangeVals[yidx].auto;
            ar.min = m_RangeVals[yidx].min;
            ar.max = m_RangeVals[yidx].max;
        }

        public void GetRangeList(ref RangeList rangelist)
        {
            GetRangeList(m_ChartID, ref rangelist);
        }

        /// <summary>
        /// Asks the main form's range manager for the list of chartname and regid; when no manager
        /// exists nothing is read and the list is left as passed.
        /// </summary>
        public static void GetRangeList(string chartname, ref RangeList rangelist)
        {
            if (MainForm.Get().m_RangeValsManager == null)
            {
                return;
            }
            MainForm.Get().m_RangeValsManager.GetList(chartname, rangelist.regid, ref rangelist.list);
            if (rangelist.list.Count == 0) // If no entries in RangeValues.cfg then try the registry which is where the range lists used to be kept.
            {
                // Registry fallback: values named Range000, Range001 and so on under
                // ProgKey\chartname\regid are appended in order until the first missing name. With
                // null as the default, Registry.GetValue returns null both for a missing value and
                // for a missing key, so an absent key adds nothing.
                string str = MainForm.ProgKey + "\\" + chartname + "\\" + rangelist.regid;
                int idx = 0;
                for (;;idx++)
                {
                    string name = "Range" + idx.ToString("000");
                    if (Registry.GetValue(str, name, null) == null)
                        break;
                    string entry = (string)Registry.GetValue(str, name, "");
                    rangelist.list.Add(entry);
                }
            }
        }

        // return values are in the given DC unit (the Datlo or Dathi unit).
        // returns false when the range cannot be determined (hasn't been set up into rnglo and rnghi).
        public static bool GetRangeValues(AxisRange ar, float datlo, float dathi, ref float rnglo, ref float rnghi)
        {
            // Despite their names, maxrng ends up as the low limit (from ar.min) and minrng as the
            // high limit (from ar.max); the starting extremes remain only when a percentage cannot
            // be applied.
            float maxrng = float.MaxValue;
            float minrng = float.MinValue;

            if (ar.min.Trim() == "" || ar.max.Trim() == "")
            {
                return false;   //no range information
            }
            try
            {
                // A '%' after at least one character makes min relative to datlo: low = datlo +
                // |datlo| * pct / 100, so datlo 200 with "10%" gives 220 and datlo -50 with "10%"
                // gives -45. A leading '%' at index 0 falls to the plain conversion, which throws.
                int idx = ar.min.IndexOf('%');
                if (idx > 0)
                {
                    float pct = Convert.ToSingle(ar.min.Substring(0, idx));
                    // float.MaxValue in datlo means no data low is known; the low limit then stays
                    // float.MaxValue, which the min/max check below normally refuses.
                    if (datlo != float.MaxValue)
                    {
                        maxrng = datlo + (Math.Abs(datlo) * (pct / 100f));
                    }
                }
                else
                {
                    maxrng = Convert.ToSingle(ar.min);
                }
                // Same rule for max against dathi: dathi 1000 with "-5%" gives 1000 - 50 = 950.
                idx = ar.max.IndexOf('%');
                if (idx > 0)
                {
                    float pct = Convert.ToSingle(ar.max.Substring(0, idx));
                    if (dathi != float.MaxValue)
                    {
                        minrng = dathi + (Math.Abs(dathi) * (pct / 100f));
                    }
                }
                else
                {
                    minrng = Convert.ToSingle(ar.max);
                }
            }
            catch (Exception e)
            {
                // Any text Convert.ToSingle cannot parse in the current culture ends here,
                // returning false with rnglo and rnghi unchanged.
                Console.WriteLine(e);
                MessageBox.Show("Invalid Range value.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Equal limits pass; only a low strictly above the high is refused, again leaving the
            // outputs untouched.
            if (maxrng > minrng)
            {
                MessageBox.Show("The Min value needs to be less than the Max value.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            rnglo = maxrng;
            rnghi = minrng;
            return true;
        }

        public void SetY2Active(bool state)
        {
            m_Y2Active = state;
        }

        /// <summary>
        /// Returning to auto clears both stored bounds and both boxes, so a later switch away from
        /// auto starts from empty text.
        /// </summary>
        private void YAxisAuto_Clicked(object sender, EventArgs e)
        {
            m_RangeVals[m_YIdx].auto = true;
            m_edMin.Text = m_RangeVals[m_YIdx].min = "";
            m_edMax.Text = m_RangeVals[m_YIdx].max = "";
            FillChart();
        }

        /// <summary>
        /// Hit test against the plot rectangle: Y 1 is any point left of its left edge, Y 2 any
        /// point at or right of its right edge, both strictly between top and bottom. For a plot at
        /// X 60, width 400, Y 50, height 300, a click at (30, 200) hits Y 1, (470, 200) hits Y 2,
        /// and (30, 40) hits neither. Index 1 is true only while m_Y2Active.
        /// </summary>
        bool OnYAxis(int yidx, C1.Win.C1Chart.C1Chart ch, int x, int y)
        {
            int x1 = ch.ChartArea.PlotArea.Location.X;
            int x2 = x1 + ch.ChartArea.PlotArea.Size.Width;
            int y1 = ch.ChartArea.PlotArea.Location.Y;
            int y2 = y1 + ch.ChartArea.PlotArea.Size.Height;
            if (yidx == 0)
            {
                if (x < x1 && y > y1 && y < y2)
                {
                    return true;
                }
            }
            else if (m_Y2Active)
            {
                if (x >= x2 && y > y1 && y < y2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// auto is turned off before the '/' check, so an item without '/' leaves auto false
        /// without changing the bounds or redrawing. "0/100" splits at the first '/' into min "0"
        /// and max "100".
        /// </summary>
        private void YAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_RangeVals[m_YIdx].auto = false;
            string txt = ((ToolStripComboBox)sender).SelectedItem.ToString();
            int idx = txt.IndexOf('/');
            if (idx < 0)
            {
                return;
            }
            m_RangeVals[m_YIdx].min = m_edMin.Text = txt.Substring(0, idx);
            m_RangeVals[m_YIdx].max = m_edMax.Text = txt.Substring(idx + 1);
            FillChart();
        }

        /// <summary>
        /// Appends the clicked axis's presets in list order; items already in the combo are not
        /// removed first.
        /// </summary>
        private void UpdateRangeListComboBox()
        {
            for (int i = 0; i < m_RangeList[m_YIdx].list.Count; i++)
            {
                m_ComboBox.Items.Add(m_RangeList[m_YIdx].list[i]);
            }
        }

        /// <summary>
        /// The dialog gets the axis's preset list and the current box texts. After OK the list is
        /// appended to the combo again, the configuration is saved, and a selected "min/max" item
        /// is applied as in YAxis_SelectedIndexChanged; Cancel changes nothing.
        /// </summary>
        private void YAxisEditRanges_Click(object sender, EventArgs e)
        {
            RangeListDialog dlg = new RangeListDialog();
            dlg.SetRangeList(m_RangeList[m_YIdx].list);
            dlg.SetInitialMinMax(m_edMin.Text, m_edMax.Text);
            dlg.ShowDialog();
            if (dlg.m_Canceled == false)
			{
                UpdateRangeListComboBox();
                MainForm.Get().SaveConfig();
                string txt = dlg.GetSelectedItem();
                if (txt != "")
				{
                    int idx = txt.IndexOf('/');
                    if (idx >= 0)
                    {
                        m_RangeVals[m_YIdx].auto = false;
                        m_RangeVals[m_YIdx].min = m_edMin.Text = txt.Substring(0, idx);
                        m_RangeVals[m_YIdx].max = m_edMax.Text = txt.Substring(idx + 1);
                        FillChart();
                    }
				}
			}
        }

        /// <summary>
        /// Validation only checks that the text, or the part before a '%' at index 1 or later,
        /// converts; the number is discarded and the trimmed text ("  5 " becomes "5") is stored.
        /// Empty text passes, so clearing the box clears that bound. On bad text the message shows,
        /// the stored value is kept, and the box keeps showing the bad text.
        /// </summary>
        private void YAxisMin_LostFocus(object sender, EventArgs e)
        {
            m_edMin.Text = m_edMin.Text.Trim();
            if (m_edMin.Text != "")
            {
                try
                {
                    string txt = m_edMin.Text;
                    int idx = txt.IndexOf('%');
                    if (idx > 0)
                    {
                        float val = Convert.ToSingle(txt.Substring(0, idx));
                    }
                    else
                    {
                        float val = Convert.ToSingle(txt);
                    }
                }
                catch (Exception err)
                {
                    Console.WriteLine(err);
                    MessageBox.Show("Invalid Range value.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Redraws only when the text differs from the stored one, so leaving the box unchanged
            // leaves auto as it was.
            if (m_edMin.Text != m_RangeVals[m_YIdx].min)
            {
                m_RangeVals[m_YIdx].auto = false;
                m_RangeVals[m_YIdx].min = m_edMin.Text;
                FillChart();
            }
        }

        /// <summary>
        /// Mirror of YAxisMin_LostFocus for the max box and the max bound.
        /// </summary>
        private void YAxisMax_LostFocus(object sender, EventArgs e)
        {
            m_edMax.Text = m_edMax.Text.Trim();
            if (m_edMax.Text != "")
            {
                try
                {
                    string txt = m_edMax.Text;
                    int idx = txt.IndexOf('%');
                    if (idx > 0)
                    {
                        float val = Convert.ToSingle(txt.Substring(0, idx));
                    }
                    else
                    {
                        float val = Convert.ToSingle(txt);
                    }
                }
                catch (Exception err)
                {
                    Console.WriteLine(err);
                    MessageBox.Show("Invalid Range value.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            if (m_edMax.Text != m_RangeVals[m_YIdx].max)
            {
                m_RangeVals[m_YIdx].auto = false;
                m_RangeVals[m_YIdx].max = m_edMax.Text;
                FillChart();
            }
        }

        // return true if the context menu will be shown.
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            // m_YIdx is set to -1 first, so a click off both axes returns false without touching
            // the strip; Y 1 is tested first.
            bool y1 = OnYAxis(0, m_Chart, e.X, e.Y);
            bool y2 = false;
            if (m_Y2Active)
            {
                y2 = OnYAxis(1, m_Chart, e.X, e.Y);
            }
            m_YIdx = -1;
            if (y1)
            {
                m_YIdx = 0;
            }
            else if (y2)
            {
                m_YIdx = 1;
            }
            if (m_YIdx >= 0)
            {
                // Called before the strip is rebuilt and the combo filled from m_RangeList.
                MainForm.Get().CheckForNewConfig();
                ContextMenuStrip menu = m_MenuStrip;
                // The strip is cleared and rebuilt on every axis hit, at a fixed 130 by 200 with
                // no margins; new combo and box objects replace the fields each time.
                menu.Items.Clear();
                menu.AutoSize = false;
                menu.Width = 130;
                menu.Height = 200;
                menu.ShowImageMargin = false;
                menu.ShowCheckMargin = false;
                menu.BackColor = Color.Moccasin;
                
                // Add Auto
                ToolStripButton stripAuto = new ToolStripButton("Auto", null, new EventHandler(YAxisAuto_Clicked));
                Font FNormal = new Font("Segoe UI", 9, FontStyle.Bold);
                stripAuto.Font = FNormal;
                menu.Items.Add(stripAuto);

                // Add horizontal line
                menu.Items.Add("-");

                // Add label "Ranges:"
                ToolStripLabel stripBoldLabel1 = new ToolStripLabel("Ranges:");
                menu.Items.Add(stripBoldLabel1);

                // Add combobox
                m_ComboBox = new ToolStripComboBox("Range");
                m_ComboBox.AutoSize = false;
                m_ComboBox.Width = 110;
                m_ComboBox.SelectedIndexChanged += new EventHandler(YAxis_SelectedIndexChanged);
                UpdateRangeListComboBox();
                menu.Items.Add(m_ComboBox);

                // Add "Edit Ranges..." button
                ToolStripButton stripEdit = new ToolStripButton("Edit Ranges...", null, new EventHandler(YAxisEditRanges_Click));
                stripEdit.Font = FNormal;
                menu.Items.Add(stripEdit);

                // Add horizontal line
                menu.Items.Add("-");

                // Add label "Min:"
                ToolStripLabel stripBoldLabel2 = new ToolStripLabel("Min:");
                menu.Items.Add(stripBoldLabel2);

                // Add "Min:" textbox
                m_edMin = new ToolStripTextBox();
                m_edMin.AutoSize = false;
                m_edMin.Width = 50;
                m_edMin.BorderStyle = BorderStyle.FixedSingle;
                // The boxes start from the stored strings, which SetValues must have supplied for
                // this axis.
                m_edMin.Text = m_RangeVals[m_YIdx].min;
                m_edMin.LostFocus += new EventHandler(YAxisMin_LostFocus);
                menu.Items.Add(m_edMin);

                // Add label "Max:"
                ToolStripLabel stripBoldLabel2b = new ToolStripLabel("Max:");
                menu.Items.Add(stripBoldLabel2b);

                // Add "Max:" textbox
                m_edMax = new ToolStripTextBox();
                m_edMax.AutoSize = false;
                m_edMax.Width = 50;
                m_edMax.BorderStyle = BorderStyle.FixedSingle;
                m_edMax.Text = m_RangeVals[m_YIdx].max;
                m_edMax.LostFocus += new EventHandler(YAxisMax_LostFocus);
                menu.Items.Add(m_edMax);

                return true;
            }
            return false;
        }
    }
}
