/*
 * Edits one page definition: its name, its title and a list of at most four charts, each with a
 * chart type, channel selections, a chart title and deviation settings. SetChartInfo hands in the
 * chart list and fills the list box so that list row i and m_Charts[i] describe the same chart.
 * Edits write into the selected chart's chartdef and then ask WaveformsNewChartForm to redraw.
 * Adding, removing, reordering and renaming are also passed to that form. After the dialog closes,
 * the caller reads Canceled(), m_Name and m_PageTitle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using C1.Win.C1List;
using SiteAnalyzer;

namespace SiteAnalyzer
{
	public class WaveformSetupDialog : System.Windows.Forms.Form
	{
		public string m_Name = "";
		public string m_PageTitle = "";
		public bool m_DCAEnable;
		public bool m_DCVEnable;
		private bool m_Canceled;
		/// <summary>
		/// Shares the list passed to SetChartInfo rather than copying it. Every handler indexes it
		/// with the list box's SelectedIndex, so the two must stay in the same order.
		/// </summary>
		private List<WaveformsNewChart.ChartInfo> m_Charts = new List<WaveformsNewChart.ChartInfo>();
		/// <summary>
		/// Set while RefreshCheckboxes loads checkbox states from a chart, so the CheckedChanged
		/// handlers skip writing those values back into the chart they came from.
		/// </summary>
		private bool m_InitCheckboxes;
		/// <summary>
		/// Array position matches the index into chartdef.vchans, cchans or powchans, so
		/// SetVChan(i) and similar handlers can pair checkbox i with element i.
		/// </summary>
		private CheckBox[] m_chkVolts = new CheckBox[10];
		private CheckBox[] m_chkCurrent = new CheckBox[6];
		private CheckBox[] m_chkPower = new CheckBox[3];
		private CheckBox[] m_chkACFreq = new CheckBox[3];

		public WaveformSetupDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_chkVolts[0] = chkChan1;
			m_chkVolts[1] = chkChan2;
			m_chkVolts[2] = chkChan3;
			m_chkVolts[3] = chkChan4;
			m_chkVolts[4] = chkChan5;
			m_chkVolts[5] = chkChan6;
			m_chkVolts[6] = chkChan7;
			m_chkVolts[7] = chkChan8;
			m_chkVolts[8] = chkChan9;
			m_chkVolts[9] = chkChan10;
			m_chkCurrent[0] = chkL1Current;
			m_chkCurrent[1] = chkL2Current;
			m_chkCurrent[2] = chkL3Current;
			m_chkCurrent[3] = chkNCurrent;
			m_chkCurrent[4] = chkGCurrent;
			m_chkCurrent[5] = chkZSequence;
			m_chkPower[0] = chkL1Power;
			m_chkPower[1] = chkL2Power;
			m_chkPower[2] = chkL3Power;
			m_chkACFreq[0] = chkL1ACFreq;
			m_chkACFreq[1] = chkL2ACFreq;
			m_chkACFreq[2] = chkL3ACFreq;
			// Stacks the power group on the voltage/current group, the AC Freq label on the
			// Current label, and the AC Freq boxes on the L1–L3 Current boxes. DrawForm and
			// RefreshCheckboxes then swap what is shown by changing Visible alone.
			grpChannels2.Location = grpChannels1.Location;
			label4.Location = label3.Location;
			chkL1ACFreq.Location = chkL1Current.Location;
			chkL2ACFreq.Location = chkL2Current.Location;
			chkL3ACFreq.Location = chkL3Current.Location;
			if (!MainForm.m_InHouse) // This is an in-house only feature right now. 
			{
				cmbWaveformCharts.Items.Remove("Check Data");
			}
		}

		/// <summary>
		/// Copies the chart at idx into the checkboxes. For the two "V Freq" types the AC Freq
		/// column replaces the current column in the same spot.
		/// </summary>
		private void RefreshCheckboxes(string ch, int idx)
		{
			m_InitCheckboxes = true;
			bool vtype = (ch == "Wave Shape") || (ch == "RMS") || (ch == "RMS Deviation") || (ch == "V Freq/RMS") || (ch == "V Freq Dev/RMS") || ch == "THD";
			bool itype = (ch == "Wave Shape") || (ch == "RMS") || ch == "THD";
			bool acfreq = (ch == "V Freq/RMS") || (ch == "V Freq Dev/RMS");
			for (int i = 0; i < m_chkVolts.Length; i++)
				m_chkVolts[i].Checked = m_Charts[idx].chartdef.vchans[i];
			label3.Visible = !acfreq;
			label4.Visible = acfreq;
			for (int i = 0; i < m_chkCurrent.Length; i++)
			{
				m_chkCurrent[i].Checked = m_Charts[idx].chartdef.cchans[i];
				m_chkCurrent[i].Visible = !acfreq;
				if (i < m_chkACFreq.Length)
				{
					m_chkACFreq[i].Visible = acfreq;
					// The AC Freq boxes and the power boxes both read and write powchans. For
					// example, ticking L1 under AC Freq sets powchans[0], and L1 Power then shows
					// as ticked too.
					m_chkACFreq[i].Checked = m_Charts[idx].chartdef.powchans[i];
				}
			}
			for (int i = 0; i < m_chkPower.Length; i++)
				m_chkACFreq[i].Checked = m_chkPower[i].Checked = m_Charts[idx].chartdef.powchans[i];
			// Cleared only after every box is set, so a CheckedChanged event raised mid-refresh
			// cannot overwrite the chart with a half-loaded state.
			m_InitCheckboxes = false;
		}

		/// <summary>
		/// Brings the whole panel in line with the selected chart and the chart-type combo. It runs
		/// on load, on selection change, on combo change, after a remove, after a drop and after a
		/// deviation-type change.
		/// </summary>
		private void DrawForm()
		{
			string curr;

			curr = listWaveformCharts.Text;
			if (curr == "" || m_Charts.Count == 0)
			{
				// No selection or count == 0;
				grpChannels1.Visible = false;
				grpChannels2.Visible = false;
			}
			else
			{
				// Total and Check Data charts have no per-channel settings, so both groups stay
				// hidden. Voltage and current types use grpChannels1, and the remaining power
				// types (KVA, KW, KVAR, PF) use grpChannels2.
				if (curr.StartsWith("Tot") || curr == "Check Data")
				{
					grpChannels1.Visible = false;
					grpChannels2.Visible = false;
				}
				else if (curr == "Wave Shape" || curr == "RMS" || curr == "RMS Deviation"
						 || curr == "V Freq/RMS" || curr == "V Freq Dev/RMS" || curr == "THD")
				{
					grpChannels1.Visible = true;
					grpChannels2.Visible = false;
				}
				else
				{
					grpChannels1.Visible = false;
					grpChannels2.Visible = true;
				}
				bool acfreq;
				// RMS Deviation charts can only select voltage channels, so every current box is
				// disabled for that type.
				chkL1Current.Enabled = chkL2Current.Enabled = chkL3Current.Enabled = chkNCurrent.Enabled = chkGCurrent.Enabled = chkZSequence.Enabled = curr != "RMS Deviation";
				if (m_DCAEnable)
					chkNCurrent.Text = "DC Current";
				else
					chkNCurrent.Text = "N Current";
				int idx = listWaveformCharts.SelectedIndex;
				RefreshCheckboxes(curr, idx);
				txtChartTitle.Text = m_Charts[idx].chartdef.title;
				txtDevVal.Text = m_Charts[idx].chartdef.ratedvalstr;
				cmbDevType.Text = UViewConfigDef.WaveshapeChart.GetDevTypeStr(m_Charts[idx].chartdef.devusenominal);

				// Deviation settings apply only to RMS Deviation and V Freq Dev/RMS. The
				// rated-value box is editable only when the deviation type is Rated, meaning
				// devusenominal is false.
				acfreq = (curr == "RMS Deviation" || curr == "V Freq Dev/RMS");
				cmbDevType.Enabled = acfreq;
				txtDevVal.Enabled = (acfreq && (m_Charts[idx].chartdef.devusenominal == false));
			}
			// Add requires fewer than four charts and a chart type picked in the combo. Because
			// combo changes also call DrawForm, the button follows the combo.
			butAdd.Enabled = listWaveformCharts.Items.Count < 4 && cmbWaveformCharts.Text != "";
			butRemove.Enabled = listWaveformCharts.Items.Count > 0;
		}


		/// <summary>
		/// Call before showing the dialog. m_Charts must be set before SelectedIndex = 0, because
		/// that assignment raises SelectedIndexChanged and DrawForm then reads m_Charts[0].
		/// </summary>
		public void SetChartInfo(List<WaveformsNewChart.ChartInfo> ci, string name, string title)
		{
			m_Charts = ci;
			txtPageName.Text = m_Name = name;
			txtPageTitle.Text = m_PageTitle = title;
			listWaveformCharts.Items.Clear();
			for (int i = 0; i < ci.Count; i++)
				listWaveformCharts.Items.Add(m_Charts[i].chartdef.content);
			if (ci.Count > 0)
				listWaveformCharts.SelectedIndex = 0;
		}

		public bool Canceled()
		{
			return m_Canceled;
		}

		private void butCancel_Click(object sender, System.EventArgs e)
		{
			m_Canceled = true;
			this.Close();
		}

		/// <summary>
		/// Shows the reason for rejection: a blank name, or any other name the owning form rejects
		/// as already used.
		/// </summary>
		private bool ValidatePageDefName(string name)
		{
			if (MainForm.Get().WaveformsNewChartForm.ValidPageDefName(name) == false)
			{
				string s = "";
				if (name == "")
					s = "The Page Definition Name must be non-blank.";
				else
					s = "The Page Definition Name is already used.";
				System.Windows.Forms.MessageBox.Show(s, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return false;
			}
			return true;
		}

		/// <summary>
		/// An empty page whose name is also invalid is treated as a cancel. For example, no charts
		/// and a blank name closes the dialog with Canceled() true. If charts exist and the name is
		/// taken, the error is shown and the dialog stays open.
		/// </summary>
		private void butSave_Click(object sender, System.EventArgs e)
		{
			string n = txtPageName.Text.Trim();
			if (listWaveformCharts.Items.Count > 0 || MainForm.Get().WaveformsNewChartForm.ValidPageDefName(n))
			{
				if (!ValidatePageDefName(n))
					return;
				m_Name = n;
				m_PageTitle = txtPageTitle.Text;
				m_Canceled = false;
			}
			else
				m_Canceled = true;
			this.Close();
		}

		private void listWaveformCharts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DrawForm();
		}

		private void listWaveformCharts_SelectedValueChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The new ChartInfo is registered through AddChartInfo, and its type string is appended to
		/// the list box. Selecting the new last row raises SelectedIndexChanged, which redraws the
		/// panel for it.
		/// </summary>
		private void butAdd_Click(object sender, System.EventArgs e)
		{
			if (m_Charts.Count == 4)
				return;
			string c = cmbWaveformCharts.Text;
			if (c == "")
				return;
			WaveformsNewChart.ChartInfo ci = new WaveformsNewChart.ChartInfo();
			ci.chartdef.content = c;
			MainForm.Get().WaveformsNewChartForm.AddChartInfo(ci);
			MainForm.Get().WaveformsNewChartForm.RefreshCharts();
			listWaveformCharts.Items.Add(c);
			listWaveformCharts.SelectedIndex = listWaveformCharts.Items.Count - 1;
		}

		/// <summary>
		/// The row and its chart are removed at the same index so the pairing holds. The selection
		/// moves to the previous row: removing row 2 of 3 selects row 1, and removing row 0 selects
		/// the new row 0.
		/// </summary>
		private void butRemove_Click(object sender, System.EventArgs e)
		{
			int i, j;

			i = listWaveformCharts.SelectedIndex;
			if (i < 0)
				return;
			listWaveformCharts.Items.RemoveAt(i);
			m_Charts.RemoveAt(i);
			if (listWaveformCharts.Items.Count > 0)
			{
				j = i - 1;
				if (j < 0)
					j = 0;
				listWaveformCharts.SelectedIndex = j;
			}

			// Uses the index from before the removal. The final DrawForm also covers the case
			// where the list is now empty and no selection event fires.
			MainForm.Get().WaveformsNewChartForm.DeleteChart(m_Name, i);
			DrawForm();
		}

		/// <summary>
		/// Writes one voltage channel flag of the selected chart, except during RefreshCheckboxes.
		/// The per-checkbox handlers below only supply the index.
		/// </summary>
		private void SetVChan(int i)
		{
			if (m_InitCheckboxes)
				return;
			int idx = listWaveformCharts.SelectedIndex;

			m_Charts[idx].chartdef.vchans[i] = m_chkVolts[i].Checked;
			MainForm.Get().WaveformsNewChartForm.RefreshCharts();
		}

		private void chkChan1_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(0);
		}

		private void chkChan2_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(1);
		}

		private void chkChan3_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(2);
		}

		private void chkChan4_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(3);
		}

		private void chkChan5_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(4);
		}

		private void chkChan6_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(5);
		}

		private void chkChan7_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(6);
		}

		private void chkChan8_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(7);
		}

		private void chkChan9_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(8);
		}

		private void chkChan10_CheckedChanged(object sender, System.EventArgs e)
		{
			SetVChan(9);
		}

		private void SetCChan(int i)
		{
			if (m_InitCheckboxes)
				return;
			int idx = listWaveformCharts.SelectedIndex;

			m_Charts[idx].chartdef.cchans[i] = m_chkCurrent[i].Checked;
			MainForm.Get().WaveformsNewChartForm.RefreshCharts();
		}

		private void chkL1Current_CheckedChanged(object sender, System.EventArgs e)
		{
			SetCChan(0);
		}

		private void chkL2Current_CheckedChanged(object sender, System.EventArgs e)
		{
			SetCChan(1);
		}

		private void chkL3Current_CheckedChanged(object sender, System.EventArgs e)
		{
			SetCChan(2);
		}

		private void chkNCurrent_CheckedChanged(object sender, System.EventArgs e)
		{
			SetCChan(3);
		}

		private void chkGCurrent_CheckedChanged(object sender, System.EventArgs e)
		{
			SetCChan(4);
		}

		private void chkZSequence_CheckedChanged(object sender, System.EventArgs e)
		{
			SetCChan(5);
		}
		private void SetPowChan(int i)
		{
			if (m_InitCheckboxes)
				return;
			int idx = listWaveformCharts.SelectedIndex;

			m_Charts[idx].chartdef.powchans[i] = m_chkPower[i].Checked;
			MainForm.Get().WaveformsNewChartForm.RefreshCharts();
		}

		private void chkL1Power_CheckedChanged(object sender, System.EventArgs e)
		{
			SetPowChan(0);
		}

		private void chkL2Power_CheckedChanged(object sender, System.EventArgs e)
		{
			SetPowChan(1);
		}

		private void chkL3Power_CheckedChanged(object sender, System.EventArgs e)
		{
			SetPowChan(2);
		}
		/// <summary>
		/// Writes powchans, the same array SetPowChan writes, so AC Freq and power selections for a
		/// line are one setting.
		/// </summary>
		private void SetACFreqChan(int i)
		{
			if (m_InitCheckboxes)
				return;
			int idx = listWaveformCharts.SelectedIndex;

			m_Charts[idx].chartdef.powchans[i] = m_chkACFreq[i].Checked;
			MainForm.Get().WaveformsNewChartForm.RefreshCharts();
		}

		private void chkL1ACFreq_CheckedChanged(object sender, System.EventArgs e)
		{
			SetACFreqChan(0);
		}

		private void chkL2ACFreq_CheckedChanged(object sender, System.EventArgs e)
		{
			SetACFreqChan(1);
		}

		private void chkL3ACFreq_CheckedChanged(object sender, System.EventArgs e)
		{
			SetACFreqChan(2);
		}

		/// <summary>
		/// Drag state: m_DragRec is the no-drag zone around the mouse-down point, and Empty means
		/// no drag is pending. m_DragIdx is the row picked up, and m_DropIdx is the row under the
		/// pointer, with -1 meaning none.
		/// </summary>
		private Rectangle m_DragRec;
		private int m_DragIdx = 0;
		private int m_DropIdx = 0;

		private void listWaveformCharts_MouseDown(object sender, MouseEventArgs e)
		{
			m_DragIdx = listWaveformCharts.IndexFromPoint(e.X, e.Y);
			if (m_DragIdx != -1)
			{
				Size dragSize = SystemInformation.DragSize;
				// The rectangle is SystemInformation.DragSize centred on the click. A drag starts
				// only once the pointer leaves it, so plain clicks still select.
				m_DragRec = new System.Drawing.Rectangle(new System.Drawing.Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
			}
			else
			{
				m_DragRec = System.Drawing.Rectangle.Empty;
			}
		}

		private void listWaveformCharts_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				e.Effect = DragDropEffects.Move;
			}
			// Drag coordinates are in screen space and must be converted to list client space
			// before hit-testing rows.
			Point p = listWaveformCharts.PointToClient(new Point(e.X, e.Y));
			m_DropIdx = listWaveformCharts.IndexFromPoint(p.X, p.Y);
			if (m_DropIdx >= 0 && m_DropIdx < listWaveformCharts.Items.Count)
			{
				// Number of whole rows visible. For example, a height of 95 with an item height of
				// 13 gives 7. Hovering over the top visible row scrolls up one. Hovering over the
				// bottom row, where (drop - top) + 1 >= 7, scrolls down one.
				int visSize = Convert.ToInt16(listWaveformCharts.Height/listWaveformCharts.ItemHeight);
				int topIdx = listWaveformCharts.TopIndex;
				if (m_DropIdx == topIdx && topIdx != 0)
				{
					listWaveformCharts.TopIndex--;
					return;
				}
				if (((m_DropIdx - topIdx) + 1) >= visSize)
				{
					listWaveformCharts.TopIndex++;
				}
			}
		}

		private void listWaveformCharts_MouseMove(object sender, MouseEventArgs e)
		{
			// Starts the drag only while the left button is held and a row was hit on mouse-down.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left && m_DragRec != System.Drawing.Rectangle.Empty)
			{
				if (!m_DragRec.Contains(e.X, e.Y))
				{
					object o = listWaveformCharts.Items[m_DragIdx];
					listWaveformCharts.DoDragDrop(o, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link | DragDropEffects.Scroll);
				}
			}
		}

		private void listWaveformCharts_MouseUp(object sender, MouseEventArgs e)
		{
			m_DragRec = System.Drawing.Rectangle.Empty;

			m_DropIdx = -1;
		}

		private void listWaveformCharts_DragDrop(object sender, DragEventArgs e)
		{
			int i, j;
			if (e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				// The dragged row is removed first, so m_DropIdx is tested against the shortened
				// list. For example, dragging A in A,B,C onto C (index 2) finds 2 is not below 2,
				// so A is appended, giving B,C,A.
				listWaveformCharts.Items.RemoveAt(m_DragIdx);
				if (m_DropIdx >= 0 && m_DropIdx < listWaveformCharts.Items.Count)
				{
					listWaveformCharts.Items.Insert(m_DropIdx, e.Data.GetData(DataFormats.Text));
					listWaveformCharts.SelectedIndex = m_DropIdx;
				}
				else
				{
					listWaveformCharts.Items.Add(e.Data.GetData(DataFormats.Text));
					listWaveformCharts.SelectedIndex = listWaveformCharts.Items.Count - 1;
				}
				//Must also update the list of chart information
				WaveformsNewChart.ChartInfo ci = (WaveformsNewChart.ChartInfo)m_Charts[m_DragIdx];

				// Mirrors the list-box move in m_Charts so row i still matches chart i.
				m_Charts.RemoveAt(m_DragIdx);
				if (m_DropIdx < 0)
					m_Charts.Add(ci);
				else
					m_Charts.Insert(m_DropIdx, ci);

				m_DragRec = System.Drawing.Rectangle.Empty;
				// Called again because the SelectedIndex assignment above redrew the panel while
				// m_Charts still had the old order.
				DrawForm();
				// MoveChart is given the final position, with an append mapped to the last index.
				j = m_DropIdx;
				if (j < 0)
					j = listWaveformCharts.Items.Count - 1;
				MainForm.Get().WaveformsNewChartForm.MoveChart(m_Name, m_DragIdx, j);
				m_DropIdx = -1;
			}
		}

		private void txtPageTitle_Leave(object sender, System.EventArgs e)
		{
			// The page title is applied as soon as focus leaves the box, not only on OK.
			m_PageTitle = txtPageTitle.Text;
			MainForm.Get().WaveformsNewChartForm.SetPageTitle(m_PageTitle);
		}

		/// <summary>
		/// Renames only a page that already has a non-blank name which changed. If the new name is
		/// rejected, m_Name keeps the old name while the text box keeps the typed one.
		/// </summary>
		private void txtChartName_Leave(object sender, System.EventArgs e)
		{
			string n = txtPageName.Text.Trim();
			if (m_Name != n && m_Name != "")
			{
				if (!ValidatePageDefName(n))
					return;
				string s = m_Name;
				m_Name = n;
				// Passes the old name first so the owning form can find the existing page
				// definition.
				MainForm.Get().WaveformsNewChartForm.RenamePageDef(s, m_Name);
			}
		}

		private void WaveformSetupDialog_Load(object sender, EventArgs e)
		{
			DrawForm();
		}

		private void cmbWaveformCharts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DrawForm();
		}
		private void butCancel_Click_1(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Stores the typed title on the selected chart when focus leaves the box.
		/// </summary>
		private void txtChartTitle_Leave(object sender, System.EventArgs e)
		{
			string s = txtChartTitle.Text;
			int idx = listWaveformCharts.SelectedIndex;

			m_Charts[idx].chartdef.title = s;
			MainForm.Get().WaveformsNewChartForm.RefreshCharts();
		}

		/// <summary>
		/// The text must parse as a float under the current culture. Empty text or an overflowing
		/// value throws, the message is shown, and focus returns to the box, leaving the chart
		/// unchanged.
		/// </summary>
		private void txtDevVal_Leave(object sender, System.EventArgs e)
		{
			try
			{
				float f = Convert.ToSingle(txtDevVal.Text);
				int idx = listWaveformCharts.SelectedIndex;

				// Keeps both the text as typed, which DrawForm redisplays, and the parsed number.
				m_Charts[idx].chartdef.ratedvalstr = txtDevVal.Text;
				m_Charts[idx].chartdef.ratedval = f;
				MainForm.Get().WaveformsNewChartForm.RefreshCharts();
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Not a valid value.", "Invalid Setup Parameter", MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtDevVal.Focus();
			}
		}

		private void cmbDevType_SelectedIndexChanged(object sender, EventArgs e)
		{
			string s = cmbDevType.Text;
			int idx = listWaveformCharts.SelectedIndex;

			// devusenominal is true only when the combo text equals the string GetDevTypeStr gives
			// for true. DrawForm then enables or disables the rated-value box to match.
			m_Charts[idx].chartdef.devusenominal = (UViewConfigDef.WaveshapeChart.GetDevTypeStr(true) == s);
			MainForm.Get().WaveformsNewChartForm.RefreshCharts();
			DrawForm();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Owns toolTip1, which is why Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.Label labPowerLogs;
		private System.Windows.Forms.ListBox listWaveformCharts;
		private System.Windows.Forms.TextBox txtPageTitle;
		private System.Windows.Forms.TextBox txtPageName;
		private System.Windows.Forms.Label labPageTitle;
		private System.Windows.Forms.Label labChartName;
		private System.Windows.Forms.GroupBox grpChannels1;
		private System.Windows.Forms.CheckBox chkZSequence;
		private System.Windows.Forms.CheckBox chkGCurrent;
		private System.Windows.Forms.CheckBox chkNCurrent;
		private System.Windows.Forms.CheckBox chkL3Current;
		private System.Windows.Forms.CheckBox chkL2Current;
		private System.Windows.Forms.CheckBox chkL1Current;
		private System.Windows.Forms.CheckBox chkChan10;
		private System.Windows.Forms.CheckBox chkChan9;
		private System.Windows.Forms.CheckBox chkChan8;
		private System.Windows.Forms.CheckBox chkChan7;
		private System.Windows.Forms.CheckBox chkChan6;
		private System.Windows.Forms.CheckBox chkChan5;
		private System.Windows.Forms.CheckBox chkChan4;
		private System.Windows.Forms.CheckBox chkChan3;
		private System.Windows.Forms.CheckBox chkChan2;
		private System.Windows.Forms.CheckBox chkChan1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox grpChannels2;
		private System.Windows.Forms.CheckBox chkL2Power;
		private System.Windows.Forms.CheckBox chkL3Power;
		private System.Windows.Forms.CheckBox chkL1Power;
		private System.Windows.Forms.ComboBox cmbWaveformCharts;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button butAdd;
		private System.Windows.Forms.Button butRemove;
		private System.Windows.Forms.Button butSave;
		private System.Windows.Forms.CheckBox chkL3ACFreq;
		private System.Windows.Forms.CheckBox chkL2ACFreq;
		private System.Windows.Forms.CheckBox chkL1ACFreq;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtChartTitle;
		private System.Windows.Forms.Label labChartTitle;
		private System.Windows.Forms.Label labDeviation;
		private System.Windows.Forms.TextBox txtDevVal;
		private System.Windows.Forms.ComboBox cmbDevType;
		private System.Windows.Forms.ToolTip toolTip1;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labTitle = new System.Windows.Forms.Label();
            this.labPowerLogs = new System.Windows.Forms.Label();
            this.listWaveformCharts = new System.Windows.Forms.ListBox();
            this.txtPageTitle = new System.Windows.Forms.TextBox();
            this.txtPageName = new System.Windows.Forms.TextBox();
            this.labPageTitle = new System.Windows.Forms.Label();
            this.labChartName = new System.Windows.Forms.Label();
            this.grpChannels1 = new System.Windows.Forms.GroupBox();
            this.cmbDevType = new System.Windows.Forms.ComboBox();
            this.txtDevVal = new System.Windows.Forms.TextBox();
            this.labDeviation = new System.Windows.Forms.Label();
            this.txtChartTitle = new System.Windows.Forms.TextBox();
            this.labChartTitle = new System.Windows.Forms.Label();
            this.chkL3ACFreq = new System.Windows.Forms.CheckBox();
            this.chkL2ACFreq = new System.Windows.Forms.CheckBox();
            this.chkL1ACFreq = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkZSequence = new System.Windows.Forms.CheckBox();
            this.chkGCurrent = new System.Windows.Forms.CheckBox();
            this.chkNCurrent = new System.Windows.Forms.CheckBox();
            this.chkL3Current = new System.Windows.Forms.CheckBox();
            this.chkL2Current = new System.Windows.Forms.CheckBox();
            this.chkL1Current = new System.Windows.Forms.CheckBox();
            this.chkChan10 = new System.Windows.Forms.CheckBox();
            this.chkChan9 = new System.Windows.Forms.CheckBox();
            this.chkChan8 = new System.Windows.Forms.CheckBox();
            this.chkChan7 = new System.Windows.Forms.CheckBox();
            this.chkChan6 = new System.Windows.Forms.CheckBox();
            this.chkChan5 = new System.Windows.Forms.CheckBox();
            this.chkChan4 = new System.Windows.Forms.CheckBox();
            this.chkChan3 = new System.Windows.Forms.CheckBox();
            this.chkChan2 = new System.Windows.Forms.CheckBox();
            this.chkChan1 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grpChannels2 = new System.Windows.Forms.GroupBox();
            this.chkL2Power = new System.Windows.Forms.CheckBox();
            this.chkL3Power = new System.Windows.Forms.CheckBox();
            this.chkL1Power = new System.Windows.Forms.CheckBox();
            this.cmbWaveformCharts = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butAdd = new System.Windows.Forms.Button();
            this.butRemove = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpChannels1.SuspendLayout();
            this.grpChannels2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(169, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(267, 29);
            this.labTitle.TabIndex = 19;
            this.labTitle.Text = "Page Definition Setup";
            // 
            // labPowerLogs
            // 
            this.labPowerLogs.AutoSize = true;
            this.labPowerLogs.Location = new System.Drawing.Point(203, 41);
            this.labPowerLogs.Name = "labPowerLogs";
            this.labPowerLogs.Size = new System.Drawing.Size(40, 13);
            this.labPowerLogs.TabIndex = 17;
            this.labPowerLogs.Text = "Charts:";
            // 
            // listWaveformCharts
            // 
            this.listWaveformCharts.AllowDrop = true;
            this.listWaveformCharts.FormattingEnabled = true;
            this.listWaveformCharts.Location = new System.Drawing.Point(205, 57);
            this.listWaveformCharts.Name = "listWaveformCharts";
            this.listWaveformCharts.Size = new System.Drawing.Size(148, 95);
            this.listWaveformCharts.TabIndex = 18;
            this.toolTip1.SetToolTip(this.listWaveformCharts, "Chart List\r\nThe list of currently selected charts to be displayed.\r\nTo change thei" +
        "r order, select one and drag it to the\r\nnew location in order.");
            this.listWaveformCharts.SelectedIndexChanged += new System.EventHandler(this.listWaveformCharts_SelectedIndexChanged);
            this.listWaveformCharts.SelectedValueChanged += new System.EventHandler(this.listWaveformCharts_SelectedValueChanged);
            this.listWaveformCharts.DragDrop += new System.Windows.Forms.DragEventHandler(this.listWaveformCharts_DragDrop);
            this.listWaveformCharts.DragOver += new System.Windows.Forms.DragEventHandler(this.listWaveformCharts_DragOver);
            this.listWaveformCharts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listWaveformCharts_MouseDown);
            this.listWaveformCharts.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listWaveformCharts_MouseMove);
            this.listWaveformCharts.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listWaveformCharts_MouseUp);
            // 
            // txtPageTitle
            // 
            this.txtPageTitle.Location = new System.Drawing.Point(63, 85);
            this.txtPageTitle.Name = "txtPageTitle";
            this.txtPageTitle.Size = new System.Drawing.Size(128, 20);
            this.txtPageTitle.TabIndex = 16;
            this.toolTip1.SetToolTip(this.txtPageTitle, "Page Title\r\nThe text to appear at the top of the page.");
            this.txtPageTitle.Leave += new System.EventHandler(this.txtPageTitle_Leave);
            // 
            // txtPageName
            // 
            this.txtPageName.Location = new System.Drawing.Point(63, 59);
            this.txtPageName.Name = "txtPageName";
            this.txtPageName.Size = new System.Drawing.Size(128, 20);
            this.txtPageName.TabIndex = 13;
            this.toolTip1.SetToolTip(this.txtPageName, "Page Name\r\nThe text to appear in the Page List combo box.");
            this.txtPageName.Leave += new System.EventHandler(this.txtChartName_Leave);
            // 
            // labPageTitle
            // 
            this.labPageTitle.AutoSize = true;
            this.labPageTitle.Location = new System.Drawing.Point(5, 88);
            this.labPageTitle.Name = "labPageTitle";
            this.labPageTitle.Size = new System.Drawing.Size(58, 13);
            this.labPageTitle.TabIndex = 15;
            this.labPageTitle.Text = "Page Title:";
            // 
            // labChartName
            // 
            this.labChartName.AutoSize = true;
            this.labChartName.Location = new System.Drawing.Point(25, 62);
            this.labChartName.Name = "labChartName";
            this.labChartName.Size = new System.Drawing.Size(38, 13);
            this.labChartName.TabIndex = 14;
            this.labChartName.Text = "Name:";
            // 
            // grpChannels1
            // 
            this.grpChannels1.BackColor = System.Drawing.SystemColors.Control;
            this.grpChannels1.Controls.Add(this.cmbDevType);
            this.grpChannels1.Controls.Add(this.txtDevVal);
            this.grpChannels1.Controls.Add(this.labDeviation);
            this.grpChannels1.Controls.Add(this.txtChartTitle);
            this.grpChannels1.Controls.Add(this.labChartTitle);
            this.grpChannels1.Controls.Add(this.chkL3ACFreq);
            this.grpChannels1.Controls.Add(this.chkL2ACFreq);
            this.grpChannels1.Controls.Add(this.chkL1ACFreq);
            this.grpChannels1.Controls.Add(this.label4);
            this.grpChannels1.Controls.Add(this.chkZSequence);
            this.grpChannels1.Controls.Add(this.chkGCurrent);
            this.grpChannels1.Controls.Add(this.chkNCurrent);
            this.grpChannels1.Controls.Add(this.chkL3Current);
            this.grpChannels1.Controls.Add(this.chkL2Current);
            this.grpChannels1.Controls.Add(this.chkL1Current);
            this.grpChannels1.Controls.Add(this.chkChan10);
            this.grpChannels1.Controls.Add(this.chkChan9);
            this.grpChannels1.Controls.Add(this.chkChan8);
            this.grpChannels1.Controls.Add(this.chkChan7);
            this.grpChannels1.Controls.Add(this.chkChan6);
            this.grpChannels1.Controls.Add(this.chkChan5);
            this.grpChannels1.Controls.Add(this.chkChan4);
            this.grpChannels1.Controls.Add(this.chkChan3);
            this.grpChannels1.Controls.Add(this.chkChan2);
            this.grpChannels1.Controls.Add(this.chkChan1);
            this.grpChannels1.Controls.Add(this.label3);
            this.grpChannels1.Controls.Add(this.label2);
            this.grpChannels1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpChannels1.Location = new System.Drawing.Point(359, 41);
            this.grpChannels1.Name = "grpChannels1";
            this.grpChannels1.Size = new System.Drawing.Size(205, 239);
            this.grpChannels1.TabIndex = 20;
            this.grpChannels1.TabStop = false;
            this.grpChannels1.Text = "Chart Setup";
            // 
            // cmbDevType
            // 
            this.cmbDevType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDevType.FormattingEnabled = true;
            this.cmbDevType.Items.AddRange(new object[] {
            "Nominal",
            "Rated"});
            this.cmbDevType.Location = new System.Drawing.Point(65, 207);
            this.cmbDevType.Name = "cmbDevType";
            this.cmbDevType.Size = new System.Drawing.Size(62, 21);
            this.cmbDevType.TabIndex = 91;
            this.toolTip1.SetToolTip(this.cmbDevType, "Volt/Freq Deviation Type\r\nNominal, Rated\r\nSelect how Deviation is computed, relat" +
        "ive to the\r\nNominal at the time of the event or the specified\r\nRated value spe" +
        "cified in the text box.");
            this.cmbDevType.SelectedIndexChanged += new System.EventHandler(this.cmbDevType_SelectedIndexChanged);
            // 
            // txtDevVal
            // 
            this.txtDevVal.Location = new System.Drawing.Point(133, 207);
            this.txtDevVal.Name = "txtDevVal";
            this.txtDevVal.Size = new System.Drawing.Size(67, 20);
            this.txtDevVal.TabIndex = 90;
            this.toolTip1.SetToolTip(this.txtDevVal, "Volt/Freq Deviation Rated Value\r\nThe Rated value to compute deviation against.");
            this.txtDevVal.Leave += new System.EventHandler(this.txtDevVal_Leave);
            // 
            // labDeviation
            // 
            this.labDeviation.AutoSize = true;
            this.labDeviation.Location = new System.Drawing.Point(5, 210);
            this.labDeviation.Name = "labDeviation";
            this.labDeviation.Size = new System.Drawing.Size(55, 13);
            this.labDeviation.TabIndex = 45;
            this.labDeviation.Text = "Deviation:";
            // 
            // txtChartTitle
            // 
            this.txtChartTitle.Location = new System.Drawing.Point(65, 180);
            this.txtChartTitle.Name = "txtChartTitle";
            this.txtChartTitle.Size = new System.Drawing.Size(128, 20);
            this.txtChartTitle.TabIndex = 28;
            this.toolTip1.SetToolTip(this.txtChartTitle, "Chart Title\r\nText displayed at the top-center of this chart");
            this.txtChartTitle.Leave += new System.EventHandler(this.txtChartTitle_Leave);
            // 
            // labChartTitle
            // 
            this.labChartTitle.AutoSize = true;
            this.labChartTitle.Location = new System.Drawing.Point(7, 183);
            this.labChartTitle.Name = "labChartTitle";
            this.labChartTitle.Size = new System.Drawing.Size(58, 13);
            this.labChartTitle.TabIndex = 27;
            this.labChartTitle.Text = "Chart Title:";
            // 
            // chkL3ACFreq
            // 
            this.chkL3ACFreq.AutoSize = true;
            this.chkL3ACFreq.Location = new System.Drawing.Point(209, 72);
            this.chkL3ACFreq.Name = "chkL3ACFreq";
            this.chkL3ACFreq.Size = new System.Drawing.Size(38, 17);
            this.chkL3ACFreq.TabIndex = 44;
            this.chkL3ACFreq.Text = "L3";
            this.chkL3ACFreq.UseVisualStyleBackColor = true;
            this.chkL3ACFreq.CheckedChanged += new System.EventHandler(this.chkL3ACFreq_CheckedChanged);
            // 
            // chkL2ACFreq
            // 
            this.chkL2ACFreq.AutoSize = true;
            this.chkL2ACFreq.Location = new System.Drawing.Point(209, 52);
            this.chkL2ACFreq.Name = "chkL2ACFreq";
            this.chkL2ACFreq.Size = new System.Drawing.Size(38, 17);
            this.chkL2ACFreq.TabIndex = 43;
            this.chkL2ACFreq.Text = "L2";
            this.chkL2ACFreq.UseVisualStyleBackColor = true;
            this.chkL2ACFreq.CheckedChanged += new System.EventHandler(this.chkL2ACFreq_CheckedChanged);
            // 
            // chkL1ACFreq
            // 
            this.chkL1ACFreq.AutoSize = true;
            this.chkL1ACFreq.Location = new System.Drawing.Point(209, 32);
            this.chkL1ACFreq.Name = "chkL1ACFreq";
            this.chkL1ACFreq.Size = new System.Drawing.Size(38, 17);
            this.chkL1ACFreq.TabIndex = 42;
            this.chkL1ACFreq.Text = "L1";
            this.chkL1ACFreq.UseVisualStyleBackColor = true;
            this.chkL1ACFreq.CheckedChanged += new System.EventHandler(this.chkL1ACFreq_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(222, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 14);
            this.label4.TabIndex = 41;
            this.label4.Text = "AC Freq";
            // 
            // chkZSequence
            // 
            this.chkZSequence.AutoSize = true;
            this.chkZSequence.Location = new System.Drawing.Point(126, 132);
            this.chkZSequence.Name = "chkZSequence";
            this.chkZSequence.Size = new System.Drawing.Size(67, 17);
            this.chkZSequence.TabIndex = 38;
            this.chkZSequence.Text = "Residual";
            this.chkZSequence.UseVisualStyleBackColor = true;
            this.chkZSequence.CheckedChanged += new System.EventHandler(this.chkZSequence_CheckedChanged);
            // 
            // chkGCurrent
            // 
            this.chkGCurrent.AutoSize = true;
            this.chkGCurrent.Location = new System.Drawing.Point(126, 112);
            this.chkGCurrent.Name = "chkGCurrent";
            this.chkGCurrent.Size = new System.Drawing.Size(71, 17);
            this.chkGCurrent.TabIndex = 31;
            this.chkGCurrent.Text = "G Current";
            this.chkGCurrent.UseVisualStyleBackColor = true;
            this.chkGCurrent.CheckedChanged += new System.EventHandler(this.chkGCurrent_CheckedChanged);
            // 
            // chkNCurrent
            // 
            this.chkNCurrent.AutoSize = true;
            this.chkNCurrent.Location = new System.Drawing.Point(126, 92);
            this.chkNCurrent.Name = "chkNCurrent";
            this.chkNCurrent.Size = new System.Drawing.Size(71, 17);
            this.chkNCurrent.TabIndex = 30;
            this.chkNCurrent.Text = "N Current";
            this.chkNCurrent.UseVisualStyleBackColor = true;
            this.chkNCurrent.CheckedChanged += new System.EventHandler(this.chkNCurrent_CheckedChanged);
            // 
            // chkL3Current
            // 
            this.chkL3Current.AutoSize = true;
            this.chkL3Current.Location = new System.Drawing.Point(126, 72);
            this.chkL3Current.Name = "chkL3Current";
            this.chkL3Current.Size = new System.Drawing.Size(75, 17);
            this.chkL3Current.TabIndex = 29;
            this.chkL3Current.Text = "L3 Current";
            this.chkL3Current.UseVisualStyleBackColor = true;
            this.chkL3Current.CheckedChanged += new System.EventHandler(this.chkL3Current_CheckedChanged);
            // 
            // chkL2Current
            // 
            this.chkL2Current.AutoSize = true;
            this.chkL2Current.Location = new System.Drawing.Point(126, 52);
            this.chkL2Current.Name = "chkL2Current";
            this.chkL2Current.Size = new System.Drawing.Size(75, 17);
            this.chkL2Current.TabIndex = 28;
            this.chkL2Current.Text = "L2 Current";
            this.chkL2Current.UseVisualStyleBackColor = true;
            this.chkL2Current.CheckedChanged += new System.EventHandler(this.chkL2Current_CheckedChanged);
            // 
            // chkL1Current
            // 
            this.chkL1Current.AutoSize = true;
            this.chkL1Current.Location = new System.Drawing.Point(126, 32);
            this.chkL1Current.Name = "chkL1Current";
            this.chkL1Current.Size = new System.Drawing.Size(75, 17);
            this.chkL1Current.TabIndex = 27;
            this.chkL1Current.Text = "L1 Current";
            this.chkL1Current.UseVisualStyleBackColor = true;
            this.chkL1Current.CheckedChanged += new System.EventHandler(this.chkL1Current_CheckedChanged);
            // 
            // chkChan10
            // 
            this.chkChan10.AutoSize = true;
            this.chkChan10.Location = new System.Drawing.Point(65, 136);
            this.chkChan10.Name = "chkChan10";
            this.chkChan10.Size = new System.Drawing.Size(51, 17);
            this.chkChan10.TabIndex = 26;
            this.chkChan10.Text = "N->G";
            this.chkChan10.UseVisualStyleBackColor = true;
            this.chkChan10.CheckedChanged += new System.EventHandler(this.chkChan10_CheckedChanged);
            // 
            // chkChan9
            // 
            this.chkChan9.AutoSize = true;
            this.chkChan9.Location = new System.Drawing.Point(65, 116);
            this.chkChan9.Name = "chkChan9";
            this.chkChan9.Size = new System.Drawing.Size(55, 17);
            this.chkChan9.TabIndex = 25;
            this.chkChan9.Text = "L3->G";
            this.chkChan9.UseVisualStyleBackColor = true;
            this.chkChan9.CheckedChanged += new System.EventHandler(this.chkChan9_CheckedChanged);
            // 
            // chkChan8
            // 
            this.chkChan8.AutoSize = true;
            this.chkChan8.Location = new System.Drawing.Point(65, 74);
            this.chkChan8.Name = "chkChan8";
            this.chkChan8.Size = new System.Drawing.Size(55, 17);
            this.chkChan8.TabIndex = 24;
            this.chkChan8.Text = "L3->N";
            this.chkChan8.UseVisualStyleBackColor = true;
            this.chkChan8.CheckedChanged += new System.EventHandler(this.chkChan8_CheckedChanged);
            // 
            // chkChan7
            // 
            this.chkChan7.AutoSize = true;
            this.chkChan7.Location = new System.Drawing.Point(6, 136);
            this.chkChan7.Name = "chkChan7";
            this.chkChan7.Size = new System.Drawing.Size(55, 17);
            this.chkChan7.TabIndex = 23;
            this.chkChan7.Text = "L2->G";
            this.chkChan7.UseVisualStyleBackColor = true;
            this.chkChan7.CheckedChanged += new System.EventHandler(this.chkChan7_CheckedChanged);
            // 
            // chkChan6
            // 
            this.chkChan6.AutoSize = true;
            this.chkChan6.Location = new System.Drawing.Point(6, 94);
            this.chkChan6.Name = "chkChan6";
            this.chkChan6.Size = new System.Drawing.Size(55, 17);
            this.chkChan6.TabIndex = 22;
            this.chkChan6.Text = "L2->N";
            this.chkChan6.UseVisualStyleBackColor = true;
            this.chkChan6.CheckedChanged += new System.EventHandler(this.chkChan6_CheckedChanged);
            // 
            // chkChan5
            // 
            this.chkChan5.AutoSize = true;
            this.chkChan5.Location = new System.Drawing.Point(6, 52);
            this.chkChan5.Name = "chkChan5";
            this.chkChan5.Size = new System.Drawing.Size(59, 17);
            this.chkChan5.TabIndex = 21;
            this.chkChan5.Text = "L2->L3";
            this.chkChan5.UseVisualStyleBackColor = true;
            this.chkChan5.CheckedChanged += new System.EventHandler(this.chkChan5_CheckedChanged);
            // 
            // chkChan4
            // 
            this.chkChan4.AutoSize = true;
            this.chkChan4.Location = new System.Drawing.Point(6, 116);
            this.chkChan4.Name = "chkChan4";
            this.chkChan4.Size = new System.Drawing.Size(55, 17);
            this.chkChan4.TabIndex = 20;
            this.chkChan4.Text = "L1->G";
            this.chkChan4.UseVisualStyleBackColor = true;
            this.chkChan4.CheckedChanged += new System.EventHandler(this.chkChan4_CheckedChanged);
            // 
            // chkChan3
            // 
            this.chkChan3.AutoSize = true;
            this.chkChan3.Location = new System.Drawing.Point(6, 74);
            this.chkChan3.Name = "chkChan3";
            this.chkChan3.Size = new System.Drawing.Size(55, 17);
            this.chkChan3.TabIndex = 19;
            this.chkChan3.Text = "L1->N";
            this.chkChan3.UseVisualStyleBackColor = true;
            this.chkChan3.CheckedChanged += new System.EventHandler(this.chkChan3_CheckedChanged);
            // 
            // chkChan2
            // 
            this.chkChan2.AutoSize = true;
            this.chkChan2.Location = new System.Drawing.Point(65, 32);
            this.chkChan2.Name = "chkChan2";
            this.chkChan2.Size = new System.Drawing.Size(59, 17);
            this.chkChan2.TabIndex = 18;
            this.chkChan2.Text = "L3->L1";
            this.chkChan2.UseVisualStyleBackColor = true;
            this.chkChan2.CheckedChanged += new System.EventHandler(this.chkChan2_CheckedChanged);
            // 
            // chkChan1
            // 
            this.chkChan1.AutoSize = true;
            this.chkChan1.Location = new System.Drawing.Point(6, 32);
            this.chkChan1.Name = "chkChan1";
            this.chkChan1.Size = new System.Drawing.Size(59, 17);
            this.chkChan1.TabIndex = 17;
            this.chkChan1.Text = "L1->L2";
            this.chkChan1.UseVisualStyleBackColor = true;
            this.chkChan1.CheckedChanged += new System.EventHandler(this.chkChan1_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(139, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 14);
            this.label3.TabIndex = 16;
            this.label3.Text = "Current";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(33, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 14);
            this.label2.TabIndex = 10;
            this.label2.Text = "Voltage";
            // 
            // grpChannels2
            // 
            this.grpChannels2.Controls.Add(this.chkL2Power);
            this.grpChannels2.Controls.Add(this.chkL3Power);
            this.grpChannels2.Controls.Add(this.chkL1Power);
            this.grpChannels2.Location = new System.Drawing.Point(26, 195);
            this.grpChannels2.Name = "grpChannels2";
            this.grpChannels2.Size = new System.Drawing.Size(165, 44);
            this.grpChannels2.TabIndex = 21;
            this.grpChannels2.TabStop = false;
            this.grpChannels2.Text = "Channels";
            // 
            // chkL2Power
            // 
            this.chkL2Power.AutoSize = true;
            this.chkL2Power.Location = new System.Drawing.Point(65, 19);
            this.chkL2Power.Name = "chkL2Power";
            this.chkL2Power.Size = new System.Drawing.Size(38, 17);
            this.chkL2Power.TabIndex = 43;
            this.chkL2Power.Text = "L2";
            this.chkL2Power.UseVisualStyleBackColor = true;
            this.chkL2Power.CheckedChanged += new System.EventHandler(this.chkL2Power_CheckedChanged);
            // 
            // chkL3Power
            // 
            this.chkL3Power.AutoSize = true;
            this.chkL3Power.Location = new System.Drawing.Point(109, 19);
            this.chkL3Power.Name = "chkL3Power";
            this.chkL3Power.Size = new System.Drawing.Size(38, 17);
            this.chkL3Power.TabIndex = 42;
            this.chkL3Power.Text = "L3";
            this.chkL3Power.UseVisualStyleBackColor = true;
            this.chkL3Power.CheckedChanged += new System.EventHandler(this.chkL3Power_CheckedChanged);
            // 
            // chkL1Power
            // 
            this.chkL1Power.AutoSize = true;
            this.chkL1Power.Location = new System.Drawing.Point(16, 19);
            this.chkL1Power.Name = "chkL1Power";
            this.chkL1Power.Size = new System.Drawing.Size(38, 17);
            this.chkL1Power.TabIndex = 41;
            this.chkL1Power.Text = "L1";
            this.chkL1Power.UseVisualStyleBackColor = true;
            this.chkL1Power.CheckedChanged += new System.EventHandler(this.chkL1Power_CheckedChanged);
            // 
            // cmbWaveformCharts
            // 
            this.cmbWaveformCharts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWaveformCharts.FormattingEnabled = true;
            this.cmbWaveformCharts.Items.AddRange(new object[] {
            "Wave Shape",
            "RMS",
            "RMS Deviation",
            "V Freq/RMS",
            "V Freq Dev/RMS",
            "KVA",
            "KW",
            "KVAR",
            "PF",
            "Total KVA",
            "Total KW",
            "Total KVAR",
            "Total PF",
            "Check Data",
            "THD"});
            this.cmbWaveformCharts.Location = new System.Drawing.Point(63, 139);
            this.cmbWaveformCharts.Name = "cmbWaveformCharts";
            this.cmbWaveformCharts.Size = new System.Drawing.Size(128, 21);
            this.cmbWaveformCharts.TabIndex = 22;
            this.toolTip1.SetToolTip(this.cmbWaveformCharts, "Select Chart Type\r\nThe chart type to be added to the chart list.");
            this.cmbWaveformCharts.SelectedIndexChanged += new System.EventHandler(this.cmbWaveformCharts_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 142);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "Chart";
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(95, 166);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(65, 23);
            this.butAdd.TabIndex = 24;
            this.butAdd.Text = "Add";
            this.toolTip1.SetToolTip(this.butAdd, "Add Chart\r\nAdd the currently selected chart type to the list\r\nof charts displayed " +
        "in the list box.");
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butRemove
            // 
            this.butRemove.Location = new System.Drawing.Point(247, 158);
            this.butRemove.Name = "butRemove";
            this.butRemove.Size = new System.Drawing.Size(65, 23);
            this.butRemove.TabIndex = 25;
            this.butRemove.Text = "Remove";
            this.toolTip1.SetToolTip(this.butRemove, "Remove Chart\r\nRemove the currently selected chart from the list\r\nof charts list b" +
        "ox.");
            this.butRemove.UseVisualStyleBackColor = true;
            this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
            // 
            // butSave
            // 
            this.butSave.Location = new System.Drawing.Point(205, 257);
            this.butSave.Name = "butSave";
            this.butSave.Size = new System.Drawing.Size(75, 23);
            this.butSave.TabIndex = 26;
            this.butSave.Text = "OK";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // WaveformSetupDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(591, 292);
            this.ControlBox = false;
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.butRemove);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbWaveformCharts);
            this.Controls.Add(this.grpChannels2);
            this.Controls.Add(this.grpChannels1);
            this.Controls.Add(this.labTitle);
            this.Controls.Add(this.labPowerLogs);
            this.Controls.Add(this.listWaveformCharts);
            this.Controls.Add(this.txtPageTitle);
            this.Controls.Add(this.txtPageName);
            this.Controls.Add(this.labPageTitle);
            this.Controls.Add(this.labChartName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaveformSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page Definition Setup";
            this.Load += new System.EventHandler(this.WaveformSetupDialog_Load);
            this.grpChannels1.ResumeLayout(false);
            this.grpChannels1.PerformLayout();
            this.grpChannels2.ResumeLayout(false);
            this.grpChannels2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
