using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Asks for the site number and its data folder on the -Jalrono path. The site's folders
	/// come from the SQL back-end (DBConnection.GetWeeksFromSiteID, column SiteDir) and are listed
	/// by their last folder name; with Week checked that name is the week (m_Week), which the
	/// caller adds to the reports path. OK returns the folder in m_FullPath; Browse returns Cancel
	/// with m_Browse set, so the caller lets the user pick the folder instead.
	/// </summary>
	public class PromptRxSiteID : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label labSiteID;
		private TextBox txtSiteID;
		private CheckBox chkWeek;
		private ComboBox cmbWeek;
		private Button butOK;
		private Button butBrowse;
		private Button butCancel;

		public int m_SiteID = 0;
		public string m_Week = "";
		public bool m_EnableWeek = false;
		/// <summary>
		/// The site folder given on the command line, if any; it is offered when the back-end
		/// lists no folder for the site.
		/// </summary>
		public string m_SitePath = "";
		public bool m_Browse = false;
		public string m_FullPath = "";

		/// <summary>
		/// SiteDir of each entry of cmbWeek, in the same order.
		/// </summary>
		private List<string> m_SiteDirs = new List<string>();
		private int m_ListedSiteID = -1;

		public PromptRxSiteID()
		{
			InitializeComponent();
		}

		private void PromptRxSiteID_Load(object sender, EventArgs e)
		{
			if (m_SiteID > 0)
				txtSiteID.Text = m_SiteID.ToString();
			chkWeek.Checked = m_EnableWeek;
			FillWeeks();
		}

		/// <summary>
		/// Lists the folders the back-end holds for the typed site number and selects m_Week.
		/// </summary>
		private void FillWeeks()
		{
			cmbWeek.Items.Clear();
			m_SiteDirs.Clear();

			int siteid;
			if (!Int32.TryParse(txtSiteID.Text.Trim(), out siteid))
				return;
			m_ListedSiteID = siteid;

			DataTable dt = DBConnection.GetWeeksFromSiteID(siteid);
			if (dt == null)
				return;
			foreach (DataRow row in dt.Rows)
			{
				string dir = Convert.ToString(row["SiteDir"]).Trim().TrimEnd('\\');
				if (dir == "")
					continue;
				m_SiteDirs.Add(dir);
				cmbWeek.Items.Add(dir.Substring(dir.LastIndexOf('\\') + 1));
			}
			int idx = cmbWeek.Items.IndexOf(m_Week);
			if (idx < 0 && cmbWeek.Items.Count > 0)
				idx = cmbWeek.Items.Count - 1;
			cmbWeek.SelectedIndex = idx;
		}

		private void txtSiteID_Leave(object sender, EventArgs e)
		{
			FillWeeks();
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			int siteid;
			if (!Int32.TryParse(txtSiteID.Text.Trim(), out siteid) || siteid <= 0)
			{
				MessageBox.Show(this, "Enter a valid Site number.", "Site", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtSiteID.Focus();
				return;
			}
			// Enter closes the dialog without leaving the text box, so the list may be stale.
			if (siteid != m_ListedSiteID)
				FillWeeks();

			string path = "";
			string week = "";
			if (cmbWeek.SelectedIndex >= 0)
			{
				path = m_SiteDirs[cmbWeek.SelectedIndex];
				if (chkWeek.Checked)
					week = cmbWeek.Text;
			}
			else if (siteid == m_SiteID && m_SitePath != "")
			{
				path = m_SitePath;
				if (chkWeek.Checked)
					week = m_Week;
			}
			if (path == "")
			{
				MessageBox.Show(this, "No folder is registered for Site " + siteid.ToString() + ".\nUse Browse to select the folder.", "Site", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			m_SiteID = siteid;
			m_Week = week;
			m_FullPath = path;
			m_Browse = false;
			DialogResult = DialogResult.OK;
		}

		private void butBrowse_Click(object sender, EventArgs e)
		{
			m_Browse = true;
			DialogResult = DialogResult.Cancel;
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			m_Browse = false;
			DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labSiteID = new System.Windows.Forms.Label();
			this.txtSiteID = new System.Windows.Forms.TextBox();
			this.chkWeek = new System.Windows.Forms.CheckBox();
			this.cmbWeek = new System.Windows.Forms.ComboBox();
			this.butOK = new System.Windows.Forms.Button();
			this.butBrowse = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labSiteID
			// 
			this.labSiteID.AutoSize = true;
			this.labSiteID.Location = new System.Drawing.Point(12, 18);
			this.labSiteID.Name = "labSiteID";
			this.labSiteID.Size = new System.Drawing.Size(28, 13);
			this.labSiteID.TabIndex = 0;
			this.labSiteID.Text = "Site:";
			// 
			// txtSiteID
			// 
			this.txtSiteID.Location = new System.Drawing.Point(70, 15);
			this.txtSiteID.Name = "txtSiteID";
			this.txtSiteID.Size = new System.Drawing.Size(80, 20);
			this.txtSiteID.TabIndex = 1;
			this.txtSiteID.Leave += new System.EventHandler(this.txtSiteID_Leave);
			// 
			// chkWeek
			// 
			this.chkWeek.AutoSize = true;
			this.chkWeek.Location = new System.Drawing.Point(12, 47);
			this.chkWeek.Name = "chkWeek";
			this.chkWeek.Size = new System.Drawing.Size(55, 17);
			this.chkWeek.TabIndex = 2;
			this.chkWeek.Text = "Week";
			this.chkWeek.UseVisualStyleBackColor = true;
			// 
			// cmbWeek
			// 
			this.cmbWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWeek.FormattingEnabled = true;
			this.cmbWeek.Location = new System.Drawing.Point(70, 45);
			this.cmbWeek.Name = "cmbWeek";
			this.cmbWeek.Size = new System.Drawing.Size(170, 21);
			this.cmbWeek.TabIndex = 3;
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(12, 82);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 4;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butBrowse
			// 
			this.butBrowse.Location = new System.Drawing.Point(93, 82);
			this.butBrowse.Name = "butBrowse";
			this.butBrowse.Size = new System.Drawing.Size(75, 23);
			this.butBrowse.TabIndex = 5;
			this.butBrowse.Text = "Browse...";
			this.butBrowse.UseVisualStyleBackColor = true;
			this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
			// 
			// butCancel
			// 
			this.butCancel.Location = new System.Drawing.Point(174, 82);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 6;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// PromptRxSiteID
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(261, 117);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butBrowse);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.cmbWeek);
			this.Controls.Add(this.chkWeek);
			this.Controls.Add(this.txtSiteID);
			this.Controls.Add(this.labSiteID);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PromptRxSiteID";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Site";
			this.Load += new System.EventHandler(this.PromptRxSiteID_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
