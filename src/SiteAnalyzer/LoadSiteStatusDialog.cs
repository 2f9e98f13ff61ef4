using System;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Progress of a site load. SitePanel.LoadSite shows this dialog modally and runs
	/// LoadSiteThread once it is shown; the load reports through SetLoadStatus/SetProgress, polls
	/// Canceled() between stages and closes the dialog with LoadComplete.
	/// </summary>
	public class LoadSiteStatusDialog : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label labHeading;
		private Label labStatus;
		private ProgressBar prgProgress;
		private Button butCancel;

		/// <summary>
		/// Set by the Cancel button, read by the load between stages.
		/// </summary>
		private volatile bool m_Canceled = false;

		public LoadSiteStatusDialog()
		{
			InitializeComponent();

			prgProgress.Minimum = 0;
			prgProgress.Maximum = 100;
			prgProgress.Value = 0;
		}

		public bool Canceled()
		{
			return m_Canceled;
		}

		public void SetLoadStatus(string str)
		{
			labStatus.Text = str;
			// The load runs on the UI thread: the dialog paints and takes Cancel between stages.
			Application.DoEvents();
		}

		/// <summary>
		/// val is a percentage, 0 to 100.
		/// </summary>
		public void SetProgress(int val)
		{
			prgProgress.Value = val;
		}

		/// <summary>
		/// Called once by the load when it is done, whatever the outcome; LoadSite reads the
		/// outcome from Canceled() and its own failure flag.
		/// </summary>
		public void LoadComplete(int result)
		{
			this.Close();
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			// This only raises the flag. The load stops at its next check and then closes the
			// dialog, so the views are never filled while it still runs.
			m_Canceled = true;
			labStatus.Text = "Load Canceled. Please wait...";
			butCancel.Enabled = false;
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
			this.labHeading = new System.Windows.Forms.Label();
			this.labStatus = new System.Windows.Forms.Label();
			this.prgProgress = new System.Windows.Forms.ProgressBar();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labHeading
			// 
			this.labHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labHeading.Location = new System.Drawing.Point(12, 12);
			this.labHeading.Name = "labHeading";
			this.labHeading.Size = new System.Drawing.Size(392, 31);
			this.labHeading.TabIndex = 0;
			this.labHeading.Text = "Loading Site...";
			this.labHeading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labStatus
			// 
			this.labStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labStatus.Location = new System.Drawing.Point(15, 51);
			this.labStatus.Name = "labStatus";
			this.labStatus.Size = new System.Drawing.Size(391, 20);
			this.labStatus.TabIndex = 1;
			// 
			// prgProgress
			// 
			this.prgProgress.Location = new System.Drawing.Point(15, 77);
			this.prgProgress.Name = "prgProgress";
			this.prgProgress.Size = new System.Drawing.Size(391, 22);
			this.prgProgress.TabIndex = 2;
			// 
			// butCancel
			// 
			this.butCancel.Location = new System.Drawing.Point(171, 113);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// LoadSiteStatusDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(420, 148);
			this.ControlBox = false;
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.prgProgress);
			this.Controls.Add(this.labStatus);
			this.Controls.Add(this.labHeading);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadSiteStatusDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Load Site";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
