/*
 * A dialog for editing one power chart: its name, title and ordered list of log series strings.
 * Callers hand it the chart with SetPowerChart and the existing chart names with SetNames, both
 * before the user can press Save, since Save reads both. Add, Remove, Delete and drag-and-drop
 * each change the list box and m_PowerChart.logs together, so that both keep the same entries in
 * the same order. Save checks the name and the series mix, then closes with m_Canceled false, and
 * the caller reads Canceled() afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SiteAnalyzer
{
    /// <summary>
    /// Summary description for PowerChartDialog.
    /// </summary>
    public class PowerChartDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Chart being edited; list edits go straight into its logs, and Cancel does not undo them.
        /// </summary>
        private NewPower.PowerChartsType    m_PowerChart;
        /// <summary>
        /// Stays false until Save or Cancel sets it.
        /// </summary>
        private bool                        m_Canceled;
        /// <summary>
        /// Names that the chart name must not equal on Save.
        /// </summary>
        private string[]                    m_NameList;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labChartName;
        private System.Windows.Forms.Label labChartTitle;
        private System.Windows.Forms.TextBox txtChartName;
        private System.Windows.Forms.TextBox txtChartTitle;
        private System.Windows.Forms.ListBox listPowerLogs;
        private System.Windows.Forms.Label labPowerLogs;
        private System.Windows.Forms.Label labChannel;
        private System.Windows.Forms.ComboBox cmbChannel;
        private System.Windows.Forms.Label labLogType;
        private System.Windows.Forms.ComboBox cmbLogType;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.Button butRemove;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.Button butCancel;

        public PowerChartDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The name is trimmed for display, but the title is shown as stored.
        /// </summary>
        public void SetPowerChart(NewPower.PowerChartsType pc)
        {
            m_PowerChart = pc;
            txtChartName.Text = pc.name.Trim();
            txtChartTitle.Text = pc.title;

            listPowerLogs.Items.Clear();
            for (int i = 0; i < pc.logs.Count; i++)
                listPowerLogs.Items.Add(pc.logs[i].logtype);        
        }

        public void SetNames(string[] names)
        {
            m_NameList = names;
        }

        /// <summary>
        /// Builds a series string from the channel and log type, e.g. "L1" and "KW Avg" give "L1 KW
        /// Avg", while "Total KW" stays "Total KW" even when a channel is selected.
        /// </summary>
        private void butAdd_Click(object sender, System.EventArgs e)
        {
            if (cmbLogType.SelectedItem == null)
            {
                MessageBox.Show("You need to select a log\nbefore you can add it to the list.", "Error");
                return;
            }

            // Only types beginning with "Total" may be added without a channel.
            if (cmbChannel.SelectedItem == null)
            {
                if (cmbLogType.SelectedItem.ToString().Length < 5 || cmbLogType.SelectedItem.ToString().Substring(0, 5) != "Total")
                {
                    MessageBox.Show("You need to select a channel for that log type\nbefore you can add it to the list.", "Error");
                    return;
                }
            }

            string logtype = "";

            // Types of five characters or fewer, such as "PF", always get the channel prefix,
            // giving e.g. "L2 PF".
            if (cmbLogType.SelectedItem.ToString().Length > 5)
            {
                if (cmbLogType.SelectedItem.ToString().Substring(0, 5) != "Total")
                    logtype = cmbChannel.SelectedItem + " ";
            }
            else
                logtype = cmbChannel.SelectedItem + " ";

            logtype += cmbLogType.SelectedItem;

            // Exact string match, so "L1 PF" and "L2 PF" are distinct entries.
            if (listPowerLogs.Items.IndexOf(logtype) >= 0)
            {
                MessageBox.Show("That log is already in the list.", "Error");
                return;
            }

            NewPower.DataSeriesType ds = new NewPower.DataSeriesType();
            ds.logtype = logtype;
            m_PowerChart.logs.Add(ds);
            listPowerLogs.Items.Add(logtype);            
        }

        /// <summary>
        /// Removes the entry from both the list box and the logs, then selects the entry that moved
        /// into its place, or the new last one. With A,B,C, removing B selects C; removing C
        /// selects B. Repeated Delete presses therefore walk down the list.
        /// </summary>
        private void RemoveItem(string item)
        {
            listPowerLogs.Items.Remove(item);

            for (int i = 0; i < m_PowerChart.logs.Count; i++)
            {
                if (m_PowerChart.logs[i].logtype == item)
                {
                    m_PowerChart.logs.RemoveAt(i);

                    if (i >= listPowerLogs.Items.Count)
                    {
                        if (listPowerLogs.Items.Count > 0)
                            listPowerLogs.SelectedIndex = listPowerLogs.Items.Count - 1;

                        return;
                    }

                    listPowerLogs.SelectedIndex = i;
                    return;
                }
            }
        }

        private void butRemove_Click(object sender, System.EventArgs e)
        {
            if (listPowerLogs.SelectedItem == null)
            {
                MessageBox.Show("Please select a log in the list box to remove.");
                return;
            }

            string item = listPowerLogs.SelectedItem.ToString();
            RemoveItem(item);
        }

        /// <summary>
        /// Sorts each series into one of three groups. Power factor is matched by characters 3 and
        /// 4 being "PF" (the "L1 PF" form), or by "Total PF" exactly. Energy means the string
        /// contains KVAH, KWH or KVARH. Everything else counts as power. Only the mix of all three
        /// asks the user, and Cancel there stops the save.
        /// </summary>
        private bool ValidateChannelList()
        {
            bool pwr = false;
            bool energy = false;
            bool pf = false;

            for (int i = 0; i < m_PowerChart.logs.Count; i++)
            {
                if (m_PowerChart.logs[i].logtype.Substring(3, 2) == "PF" || m_PowerChart.logs[i].logtype == "Total PF")
                    pf = true;
                else if (m_PowerChart.logs[i].logtype.Contains("KVAH") || m_PowerChart.logs[i].logtype.Contains("KWH") ||
                    m_PowerChart.logs[i].logtype.Contains("KVARH"))
                    energy = true;
                else
                    pwr = true;
            }

            if (pf && energy && pwr)
            {
                if (MessageBox.Show("You have selected Power, Power Factor, and Energy. Only\ntwo of the three can appear in the chart at a time.\nAs a result, not all channels will be displayed.", "Continue to Save?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the trimmed name for an exact, case-sensitive match against every entry from
        /// SetNames.
        /// </summary>
        private bool ValidateChartName()
        {
            string name = txtChartName.Text.Trim();

            for (int i = 0; i < m_NameList.Length; i++)
            {
                if (m_NameList[i] == name)
                {
                    MessageBox.Show("The chart " + name + " already exists.\nPlease change the Name field to something unique.", "Chart already exists!", MessageBoxButtons.OK);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Name and title are written to the chart before validation, so they stay changed even
        /// when the save is stopped.
        /// </summary>
        private void butSave_Click(object sender, System.EventArgs e)
        {
            m_PowerChart.name = txtChartName.Text.Trim();
            m_PowerChart.title = txtChartTitle.Text;

            if (!ValidateChartName())
                return;

            if (ValidateChannelList())
            {
                m_Canceled = false;
                Close();
            }
        }

        private void butCancel_Click(object sender, System.EventArgs e)
        {
            m_Canceled = true;
            Close();
        }

        /// <summary>
        /// Read after the dialog closes to tell Save from Cancel.
        /// </summary>
        public bool Canceled()
        {
            return m_Canceled;
        }

        /// <summary>
        /// Starts a move drag that carries the entry's string. Clicks on empty space return
        /// NoMatches and start nothing.
        /// </summary>
        private void listPowerLogs_MouseDown(object sender, MouseEventArgs e)
        {
            int item = listPowerLogs.IndexFromPoint(e.Location);

            if (item != -1 && item != ListBox.NoMatches)
            {
                listPowerLogs.DoDragDrop(listPowerLogs.Items[item], DragDropEffects.Move);
            }
        }

        /// <summary>
        /// The dragged string is offered as text, so only drags holding text show the move cursor.
        /// </summary>
        private void listPowerLogs_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Drop coordinates arrive in screen space. A drop below the last entry moves the item to
        /// the end. The target index is taken before removal and reused for both the list box and
        /// the logs. Dragging A onto C in A,B,C yields B,C,A in both.
        /// </summary>
        private void listPowerLogs_DragDrop(object sender, DragEventArgs e)
        {
            Point point = listPowerLogs.PointToClient(new Point(e.X, e.Y));

            int index = listPowerLogs.IndexFromPoint(point);

            if (index < 0 || index == ListBox.NoMatches) 
                index = listPowerLogs.Items.Count - 1;

            // Ignores drops whose string is not already in the list.
            string item = e.Data.GetData(typeof(string)) as string;
            if (item == null || listPowerLogs.Items.IndexOf(item) < 0)
                return;

            listPowerLogs.Items.Remove(item);
            listPowerLogs.Items.Insert(index, item);

            for (int i = 0; i < m_PowerChart.logs.Count; i++)
            {
                if (m_PowerChart.logs[i].logtype == item)
                {
                    m_PowerChart.logs.RemoveAt(i);
                    break;
                }
            }

            NewPower.DataSeriesType ds = new NewPower.DataSeriesType();
            ds.logtype = item;
            m_PowerChart.logs.Insert(index, ds);
        }

        /// <summary>
        /// Delete acts like the Remove button but shows no message when nothing is selected.
        /// </summary>
        private void listPowerLogs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (listPowerLogs.SelectedItem == null)
                    return;

                string item = listPowerLogs.SelectedItem.ToString();
                RemoveItem(item);
            }
        }

        /// <summary>
        /// Disposes the designer container as well as the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It fixes the channel choices to L1–L3 and the log types to the list
        /// that butAdd parses. It also sets AllowDrop on the list box and wires its drag, mouse and
        /// key handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.labChartName = new System.Windows.Forms.Label();
            this.labChartTitle = new System.Windows.Forms.Label();
            this.txtChartName = new System.Windows.Forms.TextBox();
            this.txtChartTitle = new System.Windows.Forms.TextBox();
            this.listPowerLogs = new System.Windows.Forms.ListBox();
            this.labPowerLogs = new System.Windows.Forms.Label();
            this.labChannel = new System.Windows.Forms.Label();
            this.cmbChannel = new System.Windows.Forms.ComboBox();
            this.labLogType = new System.Windows.Forms.Label();
            this.cmbLogType = new System.Windows.Forms.ComboBox();
            this.butAdd = new System.Windows.Forms.Button();
            this.butRemove = new System.Windows.Forms.Button();
            this.labTitle = new System.Windows.Forms.Label();
            this.butSave = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labChartName
            // 
            this.labChartName.AutoSize = true;
            this.labChartName.Location = new System.Drawing.Point(23, 63);
            this.labChartName.Name = "labChartName";
            this.labChartName.Size = new System.Drawing.Size(38, 13);
            this.labChartName.TabIndex = 0;
            this.labChartName.Text = "Name:";
            // 
            // labChartTitle
            // 
            this.labChartTitle.AutoSize = true;
            this.labChartTitle.Location = new System.Drawing.Point(3, 89);
            this.labChartTitle.Name = "labChartTitle";
            this.labChartTitle.Size = new System.Drawing.Size(58, 13);
            this.labChartTitle.TabIndex = 1;
            this.labChartTitle.Text = "Chart Title:";
            // 
            // txtChartName
            // 
            this.txtChartName.Location = new System.Drawing.Point(61, 60);
            this.txtChartName.Name = "txtChartName";
            this.txtChartName.Size = new System.Drawing.Size(128, 20);
            this.txtChartName.TabIndex = 0;
            // 
            // txtChartTitle
            // 
            this.txtChartTitle.Location = new System.Drawing.Point(61, 86);
            this.txtChartTitle.Name = "txtChartTitle";
            this.txtChartTitle.Size = new System.Drawing.Size(128, 20);
            this.txtChartTitle.TabIndex = 1;
            // 
            // listPowerLogs
            // 
            this.listPowerLogs.AllowDrop = true;
            this.listPowerLogs.FormattingEnabled = true;
            this.listPowerLogs.Location = new System.Drawing.Point(203, 58);
            this.listPowerLogs.Name = "listPowerLogs";
            this.listPowerLogs.Size = new System.Drawing.Size(148, 160);
            this.listPowerLogs.TabIndex = 6;
            this.listPowerLogs.DragOver += new System.Windows.Forms.DragEventHandler(this.listPowerLogs_DragOver);
            this.listPowerLogs.DragDrop += new System.Windows.Forms.DragEventHandler(this.listPowerLogs_DragDrop);
            this.listPowerLogs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listPowerLogs_MouseDown);
            this.listPowerLogs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listPowerLogs_KeyDown);
            // 
            // labPowerLogs
            // 
            this.labPowerLogs.AutoSize = true;
            this.labPowerLogs.Location = new System.Drawing.Point(201, 42);
            this.labPowerLogs.Name = "labPowerLogs";
            this.labPowerLogs.Size = new System.Drawing.Size(33, 13);
            this.labPowerLogs.TabIndex = 5;
            this.labPowerLogs.Text = "Logs:";
            // 
            // labChannel
            // 
            this.labChannel.AutoSize = true;
            this.labChannel.Location = new System.Drawing.Point(12, 153);
            this.labChannel.Name = "labChannel";
            this.labChannel.Size = new System.Drawing.Size(49, 13);
            this.labChannel.TabIndex = 6;
            this.labChannel.Text = "Channel:";
            // 
            // cmbChannel
            // 
            this.cmbChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChannel.FormattingEnabled = true;
            this.cmbChannel.Items.AddRange(new object[] {
            "L1",
            "L2",
            "L3"});
            this.cmbChannel.Location = new System.Drawing.Point(61, 149);
            this.cmbChannel.Name = "cmbChannel";
            this.cmbChannel.Size = new System.Drawing.Size(66, 21);
            this.cmbChannel.TabIndex = 2;
            // 
            // labLogType
            // 
            this.labLogType.AutoSize = true;
            this.labLogType.Location = new System.Drawing.Point(6, 179);
            this.labLogType.Name = "labLogType";
            this.labLogType.Size = new System.Drawing.Size(55, 13);
            this.labLogType.TabIndex = 8;
            this.labLogType.Text = "Log Type:";
            // 
            // cmbLogType
            // 
            this.cmbLogType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogType.FormattingEnabled = true;
            this.cmbLogType.Items.AddRange(new object[] {
            "KVA Min",
            "KVA Max",
            "KVA Avg",
            "KW Min",
            "KW Max",
            "KW Avg",
            "KVAR Min",
            "KVAR Max",
            "KVAR Avg",
            "PF",
            "Total KVA",
            "Total KW",
            "Total KVAR",
            "Total PF",
            "Total KVAH",
            "Total KWH",
            "Total KVARH",
            "Total Demand(KVA)",
            "Total Demand(KW)"});
            this.cmbLogType.Location = new System.Drawing.Point(61, 176);
            this.cmbLogType.Name = "cmbLogType";
            this.cmbLogType.Size = new System.Drawing.Size(128, 21);
            this.cmbLogType.TabIndex = 3;
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(67, 203);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 4;
            this.butAdd.Text = "Add";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butRemove
            // 
            this.butRemove.Location = new System.Drawing.Point(67, 232);
            this.butRemove.Name = "butRemove";
            this.butRemove.Size = new System.Drawing.Size(75, 23);
            this.butRemove.TabIndex = 5;
            this.butRemove.Text = "Remove";
            this.butRemove.UseVisualStyleBackColor = true;
            this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(67, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(232, 29);
            this.labTitle.TabIndex = 12;
            this.labTitle.Text = "Power Chart Setup";
            // 
            // butSave
            // 
            this.butSave.Location = new System.Drawing.Point(185, 232);
            this.butSave.Name = "butSave";
            this.butSave.Size = new System.Drawing.Size(75, 23);
            this.butSave.TabIndex = 7;
            this.butSave.Text = "Save";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(280, 232);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 8;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // PowerChartDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(367, 267);
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.labTitle);
            this.Controls.Add(this.butRemove);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.cmbLogType);
            this.Controls.Add(this.labLogType);
            this.Controls.Add(this.cmbChannel);
            this.Controls.Add(this.labChannel);
            this.Controls.Add(this.labPowerLogs);
            this.Controls.Add(this.listPowerLogs);
            this.Controls.Add(this.txtChartTitle);
            this.Controls.Add(this.txtChartName);
            this.Controls.Add(this.labChartTitle);
            this.Controls.Add(this.labChartName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PowerChartDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Power Chart Setup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
