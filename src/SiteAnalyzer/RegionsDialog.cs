/*
 * Provides a dialog for editing the list of color regions drawn on one chart: adding, removing,
 * renaming, enabling, setting min/max and color, and reordering regions by drag and drop. Setup
 * hands in the caller's region list, and every edit writes straight into that list, keeps each
 * region's orderidx equal to its position, saves through MainForm.SaveConfig and calls back to
 * redraw the chart. The list box mirrors m_RegionList by index, so handlers that use SelectedIndex
 * rely on both staying in the same order. DrawForm reloads the list box by name when the two drift
 * apart, and then refreshes the settings controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	public class RegionsDialog : Form
	{
		public delegate void RedrawFunc();

		/// <summary>
		/// Replaced in Setup by the caller's list object, so adds, removes and field edits here are
		/// seen by whoever owns that list.
		/// </summary>
		private System.Collections.Generic.List<UViewConfigDef.ColorRegion> m_RegionList = new System.Collections.Generic.List<UViewConfigDef.ColorRegion>();
		/// <summary>
		/// Custom colors for the color picker, read back by the caller through GetCustomColors;
		/// butColor_Click replaces it with a fresh 16-entry array if the supplied one has any other
		/// length.
		/// </summary>
		private int[] m_CustomColors = new int[16];

		/// <summary>
		/// Selects the label text in Setup and the kind of region the region manager creates in
		/// butAdd_Click.
		/// </summary>
		private RegionsFile.ChartID m_ChartID;

		/// <summary>
		/// Index under the mouse at MouseDown, or ListBox.NoMatches (-1) when the press was not on
		/// an item; DragDrop moves the item at this index.
		/// </summary>
		private int m_DragIdx = 0;
		/// <summary>
		/// Item under the pointer during DragOver; -1 means below the last item, so the drop
		/// appends at the end.
		/// </summary>
		private int m_DropIdx = 0;
		private bool m_InternalDrag = false;  // True while a drag started from this list box is in progress.
		/// <summary>
		/// Area of SystemInformation.DragSize centered on the MouseDown point; a drag starts only
		/// once the pointer leaves it, and Empty means no drag can start.
		/// </summary>
		private System.Drawing.Rectangle m_DragRec = new Rectangle();

		private RedrawFunc m_Redraw = null;  // Function to use to redraw the chart.

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butRemove;
		private System.Windows.Forms.Button butAdd;
		private System.Windows.Forms.ListBox listRegions;
		private System.Windows.Forms.TextBox txtAddRegionName;
		private System.Windows.Forms.Label labRegionName;
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.GroupBox grpSettings;
		private System.Windows.Forms.Label labMax;
		private System.Windows.Forms.TextBox txtMax;
		private System.Windows.Forms.Label labMin;
		private System.Windows.Forms.TextBox txtMin;
		private System.Windows.Forms.CheckBox chkEnable;
		private System.Windows.Forms.Button butColor;
		private System.Windows.Forms.Label labColor;
		private System.Windows.Forms.Label labRegionType;
		private System.Windows.Forms.TextBox txtRegionName;
		private System.Windows.Forms.ToolTip toolTip1;


		public RegionsDialog()
		{
			InitializeComponent();

			MainForm mf = MainForm.Get();
			mf.CheckForNewConfig();
		}

		/// <summary>
		/// Rebuilds the list box from m_RegionList and keeps the selection by name, not by index.
		/// For example, if "High" was selected at index 2 and moved to index 0, it is reselected at
		/// index 0. If the same name appears twice, the later index wins.
		/// </summary>
		private void RefreshRegionsListBox()
		{
			// Get the name of the previous selected item (if there is one selected). It will either be stil
			// there or moved to another index. Then after we reload the list box, we will set the
			// current item to the same value.

			string curname = "";
			if (listRegions.SelectedItem != null)
				curname = listRegions.SelectedItem.ToString();

			int curidx = -1;
			listRegions.Items.Clear();
			for (int i=0; i < m_RegionList.Count; i++)
			{
				listRegions.Items.Add(m_RegionList[i].name);
				if (curname == m_RegionList[i].name)
					curidx = i;  // Index of previously selecthed color region.
			}

			if (curidx >= 0)
				listRegions.SelectedIndex = curidx;
			else
			{
				// Previous item no longer in list box. Select the top item.
				if (listRegions.Items.Count > 0)
					listRegions.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Linear search by exact name; returns -1 when no region has that name.
		/// </summary>
		private int GetIdxFromName(string name)
		{
			for (int i=0; i < m_RegionList.Count; i++)
			{
				if (m_RegionList[i].name == name)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Must be called before the dialog is shown, because until then the list is empty and the
		/// callback is null.
		/// </summary>
		public void Setup(ref System.Collections.Generic.List<UViewConfigDef.ColorRegion> rl, RegionsFile.ChartID chartid,
						  RedrawFunc redrawfunc, int[] customcolors)
		{
			m_RegionList = rl;
			m_CustomColors = customcolors;
			m_Redraw = redrawfunc;
			m_ChartID = chartid;
			RefreshRegionsListBox();

			if (chartid == RegionsFile.ChartID.Peripherals_DCV)
				labRegionType.Text = "DC Volts";
			else if (chartid == RegionsFile.ChartID.Peripherals_TempHum)
				labRegionType.Text = "Temp/Hum";
			else if (chartid == RegionsFile.ChartID.Trending_RMSVolts)
				labRegionType.Text = "RMS Volts";
			else if (chartid == RegionsFile.ChartID.WC_ACFreq)
				labRegionType.Text = "AC Frequency";
			else if (chartid == RegionsFile.ChartID.WC_RMS)
				labRegionType.Text = "RMS Volts";
			else if (chartid == RegionsFile.ChartID.WC_RMSDev)
				labRegionType.Text = "RMS Deviation";
			else
				labRegionType.Text = "";
		}

		public int[] GetCustomColors() { return m_CustomColors; }

		/// <summary>
		/// Checks that the list box still matches m_RegionList in count and in the selected name,
		/// and reloads it if not. It then enables the settings controls only when a region is
		/// selected, fills them from that region or blanks them, and redraws the chart.
		/// </summary>
		private void DrawForm()
		{
			MainForm mf = MainForm.Get();
			mf.CheckForNewConfig();

			int ridx = -1;
			if (listRegions.SelectedItem != null)
			{
				ridx = GetIdxFromName(listRegions.SelectedItem.ToString());
				if (ridx < 0 || listRegions.Items.Count != m_RegionList.Count || listRegions.Text != m_RegionList[listRegions.SelectedIndex].name)
				{
					RefreshRegionsListBox();

					// List changed. Try to get selected item again.
					if (listRegions.SelectedItem != null)
						ridx = GetIdxFromName(listRegions.SelectedItem.ToString());
				}
			}

			chkEnable.Enabled = ridx >= 0;
			txtMin.Enabled = ridx >= 0;
			txtMax.Enabled = ridx >= 0;
			butColor.Enabled = ridx >= 0;
			txtRegionName.Enabled = ridx >= 0;

			if (ridx >= 0)
			{
				chkEnable.Checked = m_RegionList[ridx].enable;
				txtMin.Text = m_RegionList[ridx].ymin.ToString();
				txtMax.Text = m_RegionList[ridx].ymax.ToString();
				butColor.BackColor = System.Drawing.Color.FromArgb(m_RegionList[ridx].color);
				txtRegionName.Text = m_RegionList[ridx].name;
			}
			else
			{
				chkEnable.Checked = false;
				txtMin.Text = "";
				txtMax.Text = "";
				butColor.BackColor = System.Drawing.Color.Gray;
				txtRegionName.Text = "";
			}

			if (m_Redraw != null)
				m_Redraw();
		}

		/// <summary>
		/// Rejects blank and already-used names. It then gets a new region of this chart's kind
		/// from the region manager, starts it enabled with ymin and ymax of 0, appends it and
		/// saves. Selecting it fires SelectedIndexChanged, which fills the settings.
		/// </summary>
		private void butAdd_Click(object sender, EventArgs e)
		{
			string name = txtAddRegionName.Text.Trim();
			if (name == "")
			{
				MessageBox.Show("Please enter a non-blank region name.", "Error", MessageBoxButtons.OK,
					   MessageBoxIcon.Error);
				txtAddRegionName.Focus();
				return;
			}

			for (int i = 0; i < m_RegionList.Count; i++)
			{
				if (m_RegionList[i].name == name)
				{
					MessageBox.Show("This region name is already in the list.", "Error", MessageBoxButtons.OK,
						   MessageBoxIcon.Error);
					txtAddRegionName.Focus();
					return;
				}
			}

			MainForm mf = MainForm.Get();
			UViewConfigDef.ColorRegion n = mf.m_RegionManager.GetNew(m_ChartID);
			n.name = name;
			n.enable = true;
			n.ymin = 0;
			n.ymax = 0;

			m_RegionList.Add(n);  // Add our new spec.
			ReOrder();  // Make sure orderidx and the indexes match.

			// Add the new color region to the list box and make it selected.
			int idx = listRegions.Items.Count;
			listRegions.Items.Add(n.name);
			listRegions.SelectedIndex = idx;

			txtAddRegionName.Text = "";

			mf.SaveConfig();
		}

		/// <summary>
		/// Example: removing B from [A,B,C] leaves C at position 1, so its orderidx changes from 2
		/// to 1.
		/// </summary>
		private void ReOrder()
		{
			// Make sure that orderidx matches positions in the vector.
			for (int i=0; i < m_RegionList.Count; i++)
				m_RegionList[i].orderidx = i;
		}

		/// <summary>
		/// Uses the list box index directly as the m_RegionList index. After removal it selects the
		/// item above the removed one, or the new top item when index 0 was removed. DrawForm at
		/// the end blanks the settings if the list is now empty.
		/// </summary>
		private void butRemove_Click(object sender, EventArgs e)
		{
			int idx = listRegions.SelectedIndex;
			if (idx < 0)
				return;

			MainForm mf = MainForm.Get();
			mf.m_RegionManager.Delete(m_RegionList[idx]);

			m_RegionList.RemoveAt(idx);
			ReOrder();

			// Update the list box.
			listRegions.Items.RemoveAt(idx);
			if (listRegions.Items.Count > 0)
			{
				int newidx = idx - 1;
				if (newidx < 0)
					newidx = 0;

				listRegions.SelectedIndex = newidx;
			}

			mf.SaveConfig();
			DrawForm();
		}

		private void listRegions_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Update color region info.
			DrawForm();
		}

		/// <summary>
		/// The first three custom color slots are overwritten each time the picker opens. The
		/// region color changes only on OK, but the config is saved and the form redrawn either
		/// way.
		/// </summary>
		private void butColor_Click(object sender, EventArgs e)
		{
			if (listRegions.SelectedItem == null)
				return;

			int ridx = GetIdxFromName(listRegions.SelectedItem.ToString());
			if (ridx < 0)
			{
				RefreshRegionsListBox();
				return;
			}

			// Pop the color selection dialog.
			ColorDialog dlg = new ColorDialog();

			// Make sure that custom colors array is the right size.
			if (m_CustomColors.Length != 16)
			{
				m_CustomColors = new int[16];
				for (int i=0; i < m_CustomColors.Length; i++)
					m_CustomColors[i] = 0xFFFFFF;  // White
			}

			m_CustomColors[0] = 0xE5E5FF;  // Pink.
			m_CustomColors[1] = 0xAAFFFF;  // Pale yellow.
			m_CustomColors[2] = 0xC8FFC8;  // Pale green.

			dlg.CustomColors = m_CustomColors;
			dlg.Color = System.Drawing.Color.FromArgb(m_RegionList[ridx].color);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				m_RegionList[ridx].color = dlg.Color.ToArgb();
				m_CustomColors = dlg.CustomColors;
			}

			MainForm mf = MainForm.Get();
			mf.SaveConfig();

			DrawForm();
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			MainForm mf = MainForm.Get();
			mf.SaveConfig();
			Close();
		}

		/// <summary>
		/// Click fires after Checked has already toggled, so the new state is copied into the
		/// region.
		/// </summary>
		private void chkEnable_Click(object sender, EventArgs e)
		{
			int ridx = listRegions.SelectedIndex;
			if (ridx < 0)
				return;

			m_RegionList[ridx].enable = chkEnable.Checked;
			MainForm mf = MainForm.Get();
			mf.SaveConfig();

			// Update the chart.
			DrawForm();
		}

		/// <summary>
		/// If the text does not parse as a float, ymin is set to 0 and the box is cleared; DrawForm
		/// then shows "0". The txtMax handler below does the same for ymax.
		/// </summary>
		private void txtMin_Leave(object sender, EventArgs e)
		{
			int ridx = listRegions.SelectedIndex;
			if (ridx < 0)
				return;

			// Convert field to float.
			float fval =0;
			try
			{
				fval = Convert.ToSingle(txtMin.Text);
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex);
				txtMin.Text = "";
			}

			m_RegionList[ridx].ymin = fval;
			MainForm mf = MainForm.Get();
			mf.SaveConfig();

			// Update the chart.
			DrawForm();
		}

		private void txtMax_Leave(object sender, EventArgs e)
		{
			int ridx = listRegions.SelectedIndex;
			if (ridx < 0)
				return;

			// Convert field to float.
			float fval = 0;
			try
			{
				fval = Convert.ToSingle(txtMax.Text);
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex);
				txtMax.Text = "";
			}

			m_RegionList[ridx].ymax = fval;
			MainForm mf = MainForm.Get();
			mf.SaveConfig();

			// Update the chart.
			DrawForm();
		}

		/// <summary>
		/// Trims the name and writes it to both the region and the list box entry at the same
		/// index, so the two stay matched by name for DrawForm.
		/// </summary>
		private void txtRegionName_Leave(object sender, EventArgs e)
		{
			int ridx = listRegions.SelectedIndex;
			if (ridx < 0)
				return;

			String str = txtRegionName.Text.Trim();
			m_RegionList[ridx].name = str;

			// Update the list box.
			listRegions.Items[listRegions.SelectedIndex] = str;

			MainForm mf = MainForm.Get();
			mf.SaveConfig();

			// Update the chart.
			DrawForm();
		}

		/// <summary>
		/// Acts only on drags that started in this list box; m_InternalDrag is true only while
		/// DoDragDrop is running in MouseMove. The list box entry is moved first and then the
		/// matching m_RegionList element, using the same drag and drop indexes. orderidx is
		/// renumbered, the config is saved and DrawForm is run.
		/// </summary>
		private void listRegions_DragDrop(object sender, DragEventArgs e)
		{
			if (m_InternalDrag && e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				// Remove the dragged item.
				listRegions.Items.RemoveAt(m_DragIdx);

				// Insert the dragged item at the current drop location.
				if (m_DropIdx >= 0 && m_DropIdx < listRegions.Items.Count)
				{
					// Insert into existing list. Select the new position of the dragged item.
					listRegions.Items.Insert(m_DropIdx, e.Data.GetData(DataFormats.Text));
					listRegions.SelectedIndex = m_DropIdx;
				}
				else
				{
					// Place at the end of the list. Select the new position.
					listRegions.Items.Add(e.Data.GetData(DataFormats.Text));
					listRegions.SelectedIndex = listRegions.Items.Count - 1;
				}

				// Move the UViewConfig array element directly.
			    UViewConfigDef.ColorRegion n = m_RegionList[m_DragIdx];

				// Remove the UViewConfig spec from the old position.
				m_RegionList.RemoveAt(m_DragIdx);

				// Insert into new position.
				if (m_DropIdx < 0)
					m_RegionList.Add(n);
				else
					m_RegionList.Insert(m_DropIdx, n);

				// Update the orderidx fields to match vector index.
				ReOrder();

				// Clear drag variables.
				m_DragRec = Rectangle.Empty;

				// Save the result.
				MainForm mf = MainForm.Get();
				mf.SaveConfig();

				DrawForm();

				// Clear drop index.
				m_DropIdx = -1;
			}
		}

		/// <summary>
		/// Allows a Move effect only for text data. It also records the target index and scrolls
		/// one row when the pointer is over the top visible item (unless already at the top) or the
		/// last visible row. For example, with Height 134 and ItemHeight 13, 10 rows are visible,
		/// so with TopIndex 0 hovering item 9 gives 9-0+1 &gt;= 10 and scrolls down.
		/// </summary>
		private void listRegions_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Move;

			// Convert drag location from screen to client.
			Point point = listRegions.PointToClient(new Point(e.X, e.Y));

			// See where we are dropping and what item the drop target is nearest to.
			m_DropIdx = listRegions.IndexFromPoint(point.X, point.Y);

			// Handle auto scroll to top of the window.
			if (m_DropIdx >= 0 && m_DropIdx < listRegions.Items.Count)
			{
				int visibleItems = System.Convert.ToInt16(listRegions.Height/listRegions.ItemHeight);
				int topItemIdx = listRegions.TopIndex;
				if (m_DropIdx == topItemIdx && topItemIdx != 0)
				{
					listRegions.TopIndex--;
					return;
				}
				else if (m_DropIdx - topItemIdx + 1 >= visibleItems)
				{
					listRegions.TopIndex++;
					return;
				}
			}
		}

		/// <summary>
		/// Clicks on blank space below the items give NoMatches and an empty rectangle, so
		/// MouseMove will not start a drag.
		/// </summary>
		private void listRegions_MouseDown(object sender, MouseEventArgs e)
		{
			// Record the index of the item under the mouse.
			m_DragIdx = listRegions.IndexFromPoint(e.X, e.Y);
			if (m_DragIdx != System.Windows.Forms.ListBox.NoMatches)
			{
				// Create an invisible rectangle around the current mouse location on which to base
				// drag and drop operations. The rectangle is supposed to be larger than the item
				// to make it easier to drag the item.
				Size dragSize = SystemInformation.DragSize;
				m_DragRec = new Rectangle(new Point(e.X - (dragSize.Width/2), e.Y - (dragSize.Height/2)), dragSize);
			}
			else
				m_DragRec = Rectangle.Empty;
		}

		private void listRegions_MouseMove(object sender, MouseEventArgs e)
		{
			// If the left button is down and the mouse has moved outside the drag rectangle, initiate
			// a drag and drop operation.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				if (m_DragRec != Rectangle.Empty)
				{
					if (!m_DragRec.Contains(e.X,e.Y))
					{
						m_InternalDrag = true;
						// DoDragDrop does not return until the drop ends, so DragDrop runs while
						// m_InternalDrag is still true and the flag is cleared afterward.
						listRegions.DoDragDrop(listRegions.Items[m_DragIdx], DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
						m_InternalDrag = false;
					}
				}
			}
		}

		/// <summary>
		/// A plain click without a drag ends here, so no stale rectangle can start a drag on a
		/// later mouse move.
		/// </summary>
		private void listRegions_MouseUp(object sender, MouseEventArgs e)
		{
			// If drag rectangle was never set up here or in mouse move handler, then this was
			// a normal mouse down/up event and we don't need to do anything.
			m_DragRec = Rectangle.Empty;

			m_DropIdx = -1;   // OK to clear drop index.
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AllowDrop on listRegions is required for DragOver and DragDrop to fire, and all event
		/// handlers are wired here. ControlBox is false, so there are no title bar buttons, leaving
		/// the OK button to save and close.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegionsDialog));
			this.butOK = new System.Windows.Forms.Button();
			this.butRemove = new System.Windows.Forms.Button();
			this.butAdd = new System.Windows.Forms.Button();
			this.listRegions = new System.Windows.Forms.ListBox();
			this.txtAddRegionName = new System.Windows.Forms.TextBox();
			this.labRegionName = new System.Windows.Forms.Label();
			this.labTitle = new System.Windows.Forms.Label();
			this.grpSettings = new System.Windows.Forms.GroupBox();
			this.butColor = new System.Windows.Forms.Button();
			this.labColor = new System.Windows.Forms.Label();
			this.labMax = new System.Windows.Forms.Label();
			this.txtMax = new System.Windows.Forms.TextBox();
			this.labMin = new System.Windows.Forms.Label();
			this.txtMin = new System.Windows.Forms.TextBox();
			this.chkEnable = new System.Windows.Forms.CheckBox();
			this.labRegionType = new System.Windows.Forms.Label();
			this.txtRegionName = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.grpSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(287, 203);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 5;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butRemove
			// 
			this.butRemove.Location = new System.Drawing.Point(173, 203);
			this.butRemove.Name = "butRemove";
			this.butRemove.Size = new System.Drawing.Size(65, 23);
			this.butRemove.TabIndex = 3;
			this.butRemove.Text = "Remove";
			this.toolTip1.SetToolTip(this.butRemove, "Remove Color Region\r\nRemoves the currently selected color region\r\nfrom the listbox.");
			this.butRemove.UseVisualStyleBackColor = true;
			this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
			// 
			// butAdd
			// 
			this.butAdd.Location = new System.Drawing.Point(46, 97);
			this.butAdd.Name = "butAdd";
			this.butAdd.Size = new System.Drawing.Size(65, 23);
			this.butAdd.TabIndex = 1;
			this.butAdd.Text = "Add";
			this.toolTip1.SetToolTip(this.butAdd, "Add Color Region\r\nAdds an item to the color region list.");
			this.butAdd.UseVisualStyleBackColor = true;
			this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
			// 
			// listRegions
			// 
			this.listRegions.AllowDrop = true;
			this.listRegions.FormattingEnabled = true;
			this.listRegions.Location = new System.Drawing.Point(151, 63);
			this.listRegions.Name = "listRegions";
			this.listRegions.Size = new System.Drawing.Size(110, 134);
			this.listRegions.TabIndex = 2;
			this.toolTip1.SetToolTip(this.listRegions, resources.GetString("listRegions.ToolTip"));
			this.listRegions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listRegions_MouseUp);
			this.listRegions.DragOver += new System.Windows.Forms.DragEventHandler(this.listRegions_DragOver);
			this.listRegions.SelectedIndexChanged += new System.EventHandler(this.listRegions_SelectedIndexChanged);
			this.listRegions.DragDrop += new System.Windows.Forms.DragEventHandler(this.listRegions_DragDrop);
			this.listRegions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listRegions_MouseMove);
			this.listRegions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listRegions_MouseDown);
			// 
			// txtAddRegionName
			// 
			this.txtAddRegionName.Location = new System.Drawing.Point(46, 68);
			this.txtAddRegionName.Name = "txtAddRegionName";
			this.txtAddRegionName.Size = new System.Drawing.Size(97, 20);
			this.txtAddRegionName.TabIndex = 0;
			this.toolTip1.SetToolTip(this.txtAddRegionName, "Color Region Name\r\nUsed to specify a color region name to be\r\nadded to the color region list.");
			// 
			// labRegionName
			// 
			this.labRegionName.AutoSize = true;
			this.labRegionName.Location = new System.Drawing.Point(8, 68);
			this.labRegionName.Name = "labRegionName";
			this.labRegionName.Size = new System.Drawing.Size(38, 13);
			this.labRegionName.TabIndex = 28;
			this.labRegionName.Text = "Name:";
			// 
			// labTitle
			// 
			this.labTitle.AutoSize = true;
			this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labTitle.Location = new System.Drawing.Point(115, 4);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(185, 29);
			this.labTitle.TabIndex = 33;
			this.labTitle.Text = "Regions Setup";
			// 
			// grpSettings
			// 
			this.grpSettings.Controls.Add(this.txtRegionName);
			this.grpSettings.Controls.Add(this.butColor);
			this.grpSettings.Controls.Add(this.labColor);
			this.grpSettings.Controls.Add(this.labMax);
			this.grpSettings.Controls.Add(this.txtMax);
			this.grpSettings.Controls.Add(this.labMin);
			this.grpSettings.Controls.Add(this.txtMin);
			this.grpSettings.Controls.Add(this.chkEnable);
			this.grpSettings.Location = new System.Drawing.Point(267, 48);
			this.grpSettings.Name = "grpSettings";
			this.grpSettings.Size = new System.Drawing.Size(116, 149);
			this.grpSettings.TabIndex = 4;
			this.grpSettings.TabStop = false;
			this.grpSettings.Text = "Settings";
			// 
			// butColor
			// 
			this.butColor.Location = new System.Drawing.Point(47, 115);
			this.butColor.Name = "butColor";
			this.butColor.Size = new System.Drawing.Size(44, 23);
			this.butColor.TabIndex = 3;
			this.toolTip1.SetToolTip(this.butColor, "Color Region Color\r\nUse this button to select the color displayed\r\nin this color region.");
			this.butColor.UseVisualStyleBackColor = true;
			this.butColor.Click += new System.EventHandler(this.butColor_Click);
			// 
			// labColor
			// 
			this.labColor.AutoSize = true;
			this.labColor.Location = new System.Drawing.Point(12, 121);
			this.labColor.Name = "labColor";
			this.labColor.Size = new System.Drawing.Size(34, 13);
			this.labColor.TabIndex = 5;
			this.labColor.Text = "Color:";
			// 
			// labMax
			// 
			this.labMax.AutoSize = true;
			this.labMax.Location = new System.Drawing.Point(16, 95);
			this.labMax.Name = "labMax";
			this.labMax.Size = new System.Drawing.Size(30, 13);
			this.labMax.TabIndex = 4;
			this.labMax.Text = "Max:";
			// 
			// txtMax
			// 
			this.txtMax.Location = new System.Drawing.Point(47, 92);
			this.txtMax.Name = "txtMax";
			this.txtMax.Size = new System.Drawing.Size(44, 20);
			this.txtMax.TabIndex = 2;
			this.toolTip1.SetToolTip(this.txtMax, "Color Region Max\r\nY-Axis upper bound.");
			this.txtMax.Leave += new System.EventHandler(this.txtMax_Leave);
			// 
			// labMin
			// 
			this.labMin.AutoSize = true;
			this.labMin.Location = new System.Drawing.Point(17, 71);
			this.labMin.Name = "labMin";
			this.labMin.Size = new System.Drawing.Size(27, 13);
			this.labMin.TabIndex = 2;
			this.labMin.Text = "Min:";
			// 
			// txtMin
			// 
			this.txtMin.Location = new System.Drawing.Point(47, 68);
			this.txtMin.Name = "txtMin";
			this.txtMin.Size = new System.Drawing.Size(44, 20);
			this.txtMin.TabIndex = 1;
			this.toolTip1.SetToolTip(this.txtMin, "Color Region Min\r\nY-Axis lower bound.\r\n");
			this.txtMin.Leave += new System.EventHandler(this.txtMin_Leave);
			// 
			// chkEnable
			// 
			this.chkEnable.AutoSize = true;
			this.chkEnable.Location = new System.Drawing.Point(14, 19);
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.Size = new System.Drawing.Size(59, 17);
			this.chkEnable.TabIndex = 0;
			this.chkEnable.Text = "Enable";
			this.toolTip1.SetToolTip(this.chkEnable, "Color Region Enable\r\nEnable the display of the currently selected\r\ncolor region.");
			this.chkEnable.UseVisualStyleBackColor = true;
			this.chkEnable.Click += new System.EventHandler(this.chkEnable_Click);
			// 
			// labRegionType
			// 
			this.labRegionType.AutoSize = true;
			this.labRegionType.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labRegionType.Location = new System.Drawing.Point(115, 33);
			this.labRegionType.Name = "labRegionType";
			this.labRegionType.Size = new System.Drawing.Size(98, 20);
			this.labRegionType.TabIndex = 34;
			this.labRegionType.Text = "Region Type";
			// 
			// txtRegionName
			// 
			this.txtRegionName.Location = new System.Drawing.Point(10, 41);
			this.txtRegionName.Name = "txtRegionName";
			this.txtRegionName.Size = new System.Drawing.Size(97, 20);
			this.txtRegionName.TabIndex = 6;
			this.toolTip1.SetToolTip(this.txtRegionName, "Color Region Name\r\nName used to reference this color region");
			this.txtRegionName.Leave += new System.EventHandler(this.txtRegionName_Leave);
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 15000;
			this.toolTip1.InitialDelay = 500;
			this.toolTip1.ReshowDelay = 100;
			// 
			// RegionsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(391, 236);
			this.ControlBox = false;
			this.Controls.Add(this.labRegionType);
			this.Controls.Add(this.grpSettings);
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.butRemove);
			this.Controls.Add(this.butAdd);
			this.Controls.Add(this.listRegions);
			this.Controls.Add(this.txtAddRegionName);
			this.Controls.Add(this.labRegionName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegionsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Regions Setup";
			this.grpSettings.ResumeLayout(false);
			this.grpSettings.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
