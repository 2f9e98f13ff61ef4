namespace SiteAnalyzer
{
	partial class SyncDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.butConnect = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbSites = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.butBrowse = new System.Windows.Forms.Button();
			this.edDestination = new System.Windows.Forms.TextBox();
			this.butSync = new System.Windows.Forms.Button();
			this.labSync = new System.Windows.Forms.Label();
			this.butCancel = new System.Windows.Forms.Button();
			this.cmbSystemID = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(6, 65);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "ENET/WIFI:";
			// 
			// butConnect
			// 
			this.butConnect.Location = new System.Drawing.Point(109, 93);
			this.butConnect.Name = "butConnect";
			this.butConnect.Size = new System.Drawing.Size(75, 23);
			this.butConnect.TabIndex = 5;
			this.butConnect.Text = "Connect";
			this.butConnect.UseVisualStyleBackColor = true;
			this.butConnect.Click += new System.EventHandler(this.butConnect_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 118);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(28, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Site:";
			// 
			// cmbSites
			// 
			this.cmbSites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSites.FormattingEnabled = true;
			this.cmbSites.Location = new System.Drawing.Point(9, 140);
			this.cmbSites.Name = "cmbSites";
			this.cmbSites.Size = new System.Drawing.Size(192, 21);
			this.cmbSites.Sorted = true;
			this.cmbSites.TabIndex = 6;
			this.cmbSites.SelectedIndexChanged += new System.EventHandler(this.cmbSites_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.butBrowse);
			this.groupBox1.Controls.Add(this.edDestination);
			this.groupBox1.Location = new System.Drawing.Point(9, 178);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(292, 81);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Site Folder";
			// 
			// butBrowse
			// 
			this.butBrowse.Location = new System.Drawing.Point(10, 17);
			this.butBrowse.Name = "butBrowse";
			this.butBrowse.Size = new System.Drawing.Size(75, 23);
			this.butBrowse.TabIndex = 6;
			this.butBrowse.Text = "Browse...";
			this.butBrowse.UseVisualStyleBackColor = true;
			this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
			// 
			// edDestination
			// 
			this.edDestination.Location = new System.Drawing.Point(8, 48);
			this.edDestination.Name = "edDestination";
			this.edDestination.Size = new System.Drawing.Size(276, 20);
			this.edDestination.TabIndex = 4;
			this.edDestination.Leave += new System.EventHandler(this.edDestination_Leave);
			// 
			// butSync
			// 
			this.butSync.Location = new System.Drawing.Point(109, 265);
			this.butSync.Name = "butSync";
			this.butSync.Size = new System.Drawing.Size(75, 38);
			this.butSync.TabIndex = 2;
			this.butSync.Text = "Sync";
			this.butSync.UseVisualStyleBackColor = true;
			this.butSync.Click += new System.EventHandler(this.butSync_Click);
			// 
			// labSync
			// 
			this.labSync.AutoSize = true;
			this.labSync.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labSync.Location = new System.Drawing.Point(107, 20);
			this.labSync.Name = "labSync";
			this.labSync.Size = new System.Drawing.Size(79, 31);
			this.labSync.TabIndex = 15;
			this.labSync.Text = "Sync";
			// 
			// butCancel
			// 
			this.butCancel.Location = new System.Drawing.Point(226, 265);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 38);
			this.butCancel.TabIndex = 16;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// cmbSystemID
			// 
			this.cmbSystemID.FormattingEnabled = true;
			this.cmbSystemID.Location = new System.Drawing.Point(83, 62);
			this.cmbSystemID.Name = "cmbSystemID";
			this.cmbSystemID.Size = new System.Drawing.Size(132, 21);
			this.cmbSystemID.TabIndex = 17;
			// 
			// SyncDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(312, 311);
			this.Controls.Add(this.cmbSystemID);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.labSync);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.butSync);
			this.Controls.Add(this.cmbSites);
			this.Controls.Add(this.butConnect);
			this.Controls.Add(this.label1);
			this.Name = "SyncDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sync";
			this.Load += new System.EventHandler(this.SyncDialog_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button butConnect;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbSites;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button butBrowse;
		private System.Windows.Forms.TextBox edDestination;
		private System.Windows.Forms.Button butSync;
		private System.Windows.Forms.Label labSync;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.ComboBox cmbSystemID;
	}
}
