using System;
using System.Threading;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Progress of Tools > Split Site. Once shown it runs ToolsDialog.DoSplitSite on a worker
	/// thread; the worker names each log as it starts it, polls m_Canceled between logs and ends
	/// with SetSplitComplete, SetFailed or SetCancelled. The dialog can only be closed after that,
	/// because DoSplitSite uses ToolsDialog.m_Splitdlg until it returns.
	/// </summary>
	public class SplitSiteStatusDialog : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label labHeading;
		private Label labFile;
		private Button butOK;
		private Button butCancel;

		/// <summary>
		/// Set by the Cancel button on the UI thread and polled by the worker between steps.
		/// </summary>
		public volatile bool m_Canceled = false;

		public SplitSiteStatusDialog()
		{
			InitializeComponent();

			butCancel.Enabled = true;
			butOK.Enabled = false;
		}

		private void SplitSiteStatusDialog_Shown(object sender, EventArgs e)
		{
			Thread splitThread = new Thread(ToolsDialog.DoSplitSite);
			splitThread.Start();
		}

		//This is a delegate (function pointer) to the actual file status setting call.
		//It's used when status needs to be set from a thread
		private delegate void SetFileStatusCallback(string str);

		public void SetFileStatus(string str)
		{
			if (labFile.InvokeRequired)
			{
				//It's on a different thread, so use Invoke
				SetFileStatusCallback d = new SetFileStatusCallback(SetFileStatus);
				this.Invoke(d, new object[] { str });
			}
			else
			{
				labFile.Text = str;
			}
		}

		//This is a delegate (function pointer) to the calls that show the outcome.
		//It's used when the outcome is set from a thread
		private delegate void SetDoneCallback(string heading);

		/// <summary>
		/// Shows the outcome and leaves only OK enabled.
		/// </summary>
		private void SetDone(string heading)
		{
			if (labHeading.InvokeRequired)
			{
				//It's on a different thread, so use Invoke
				SetDoneCallback d = new SetDoneCallback(SetDone);
				this.Invoke(d, new object[] { heading });
			}
			else
			{
				labHeading.Text = heading;
				labFile.Text = "";
				butCancel.Enabled = false;
				butOK.Enabled = true;
			}
		}

		public void SetSplitComplete()
		{
			SetDone("Split Site - Complete");
		}

		public void SetFailed()
		{
			SetDone("Split Site - Failed");
		}

		public void SetCancelled()
		{
			SetDone("Split Site - Canceled");
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			// This only raises the flag. The worker stops before the next log, which can take a
			// while for a large one, hence "Please wait".
			m_Canceled = true;
			labFile.Text = "Split Canceled. Please wait...";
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
			this.labFile = new System.Windows.Forms.Label();
			this.butOK = new System.Windows.Forms.Button();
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
			this.labHeading.Text = "Splitting Site...";
			this.labHeading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labFile
			// 
			this.labFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labFile.Location = new System.Drawing.Point(15, 55);
			this.labFile.Name = "labFile";
			this.labFile.Size = new System.Drawing.Size(391, 20);
			this.labFile.TabIndex = 1;
			this.labFile.Text = "Event Log";
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(91, 113);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 3;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.Location = new System.Drawing.Point(251, 113);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// SplitSiteStatusDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(420, 148);
			this.ControlBox = false;
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.labFile);
			this.Controls.Add(this.labHeading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplitSiteStatusDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Split Site";
			this.Shown += new System.EventHandler(this.SplitSiteStatusDialog_Shown);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
