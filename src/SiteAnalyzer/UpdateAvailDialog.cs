/*
 * Tells the user, in a fixed-size dialog centred on its parent, that a newer version is available;
 * its one OK button, which Enter also presses as AcceptButton, closes it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Shown by MainForm's background version check when the server lists a newer version.
	/// </summary>
	public class UpdateAvailDialog : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label labMessage;
		private Button butOK;

		public UpdateAvailDialog()
		{
			InitializeComponent();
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
			this.labMessage = new System.Windows.Forms.Label();
			this.butOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labMessage
			// 
			this.labMessage.Location = new System.Drawing.Point(12, 15);
			this.labMessage.Name = "labMessage";
			this.labMessage.Size = new System.Drawing.Size(316, 45);
			this.labMessage.TabIndex = 1;
			this.labMessage.Text = "A newer version of U-View is available.\r\n\r\nPlease update U-View to the latest version.";
			this.labMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// butOK
			// 
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Location = new System.Drawing.Point(132, 70);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 0;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			// 
			// UpdateAvailDialog
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(340, 105);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.labMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateAvailDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Update Available";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
