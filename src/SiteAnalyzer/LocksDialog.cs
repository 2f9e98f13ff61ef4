/*
 * Shows a lock warning. The caller sets the title, text, lock file path and OK visibility in the
 * public fields, then calls Showw, which copies them onto the controls and runs the dialog
 * modally. OK and Cancel close through the DialogResult set in the designer, while Clear Locks
 * first deletes the file.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Warns that a site folder (SiteFolder.Lock) or its report editor (ScrptEditor.Lock) is in
	/// use. OK goes on past the lock, Clear Locks deletes m_LockFile and goes on, Cancel gives up.
	/// m_ButOK = false leaves only Clear Locks and Cancel.
	/// </summary>
	public class LocksDialog : Form
	{
		private System.ComponentModel.IContainer components = null;
		private TextBox txtMessage;
		private Button butOK;
		private Button butClearLocks;
		private Button butCancel;

		public string m_LockFile = "";
		public string m_Title = "";
		public string m_Message = "";
		public bool m_ButOK = true;

		public LocksDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the dialog modally and returns OK when the caller may go on, Cancel when not.
		/// </summary>
		public DialogResult Showw()
		{
			Text = m_Title;
			txtMessage.Text = m_Message;
			butOK.Visible = m_ButOK;
			return ShowDialog();
		}

		private void butClearLocks_Click(object sender, EventArgs e)
		{
			try
			{
				// File.Delete does not throw for a file that is already gone, so in that case the
				// dialog still returns OK.
				File.Delete(m_LockFile);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show(this, "Unable to delete file: " + m_LockFile + "\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// On failure the dialog stays open, leaving the user to retry or cancel.
				return;
			}
			// Setting DialogResult closes the modal dialog, and Showw returns OK.
			DialogResult = DialogResult.OK;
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
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.butOK = new System.Windows.Forms.Button();
			this.butClearLocks = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtMessage
			// 
			this.txtMessage.BackColor = System.Drawing.SystemColors.Control;
			this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMessage.Location = new System.Drawing.Point(15, 15);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(400, 150);
			this.txtMessage.TabIndex = 3;
			this.txtMessage.TabStop = false;
			// 
			// butOK
			// 
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Location = new System.Drawing.Point(90, 178);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 0;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			// 
			// butClearLocks
			// 
			this.butClearLocks.Location = new System.Drawing.Point(178, 178);
			this.butClearLocks.Name = "butClearLocks";
			this.butClearLocks.Size = new System.Drawing.Size(75, 23);
			this.butClearLocks.TabIndex = 1;
			this.butClearLocks.Text = "Clear Locks";
			this.butClearLocks.UseVisualStyleBackColor = true;
			this.butClearLocks.Click += new System.EventHandler(this.butClearLocks_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(266, 178);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// LocksDialog
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(430, 213);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butClearLocks);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.txtMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LocksDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Warning";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
