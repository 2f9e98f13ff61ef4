/*
 * Lets the user pick one export target from a list the caller supplies. The constructor copies
 * each string into a drop-down list in order, and choosing an entry stores its index in
 * m_UserChoice and closes the dialog at once. Cancel closes it with m_UserChoice still -1, which
 * the caller reads after the close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Summary description for ExportWCCustomDialog.
	/// </summary>
	public class ExportWCCustomDialog : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.TextBox labHeading;
		private System.Windows.Forms.ComboBox cmbUserChoices;
		public string[] m_UserChoices = null;
		public int m_UserChoice = -1;
		/// <summary>
		/// userchoices must be non-null; combo item i matches userchoices[i], so the stored index
		/// can index that array directly.
		/// </summary>
		public ExportWCCustomDialog(string[] userchoices)
		{
			m_UserChoices = userchoices;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			for (int i = 0; i < m_UserChoices.Length; i++)
				cmbUserChoices.Items.Add(m_UserChoices[i]);
			
		}
        private void butCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

		/// <summary>
		/// Closes on the first selection with no confirm step; the stored index is 0-based.
		/// </summary>
		private void cmbUserChoices_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_UserChoice = cmbUserChoices.SelectedIndex;
			this.Close();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.butCancel = new System.Windows.Forms.Button();
            this.labHeading = new System.Windows.Forms.TextBox();
            this.cmbUserChoices = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(182, 62);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 8;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // labHeading
            // 
            this.labHeading.BackColor = System.Drawing.SystemColors.Control;
            this.labHeading.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.labHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHeading.Location = new System.Drawing.Point(24, 11);
            this.labHeading.Multiline = true;
            this.labHeading.Name = "labHeading";
            this.labHeading.ReadOnly = true;
            this.labHeading.Size = new System.Drawing.Size(237, 43);
            this.labHeading.TabIndex = 7;
            this.labHeading.TabStop = false;
            this.labHeading.Text = "Which chart to you want to export?";
            // 
            // cmbUserChoices
            // 
            this.cmbUserChoices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserChoices.FormattingEnabled = true;
            this.cmbUserChoices.Location = new System.Drawing.Point(37, 62);
            this.cmbUserChoices.Name = "cmbUserChoices";
            this.cmbUserChoices.Size = new System.Drawing.Size(121, 21);
            this.cmbUserChoices.TabIndex = 9;
            this.cmbUserChoices.SelectedIndexChanged += new System.EventHandler(this.cmbUserChoices_SelectedIndexChanged);
            // 
            // ExportWCCustomDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 97);
            this.Controls.Add(this.cmbUserChoices);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.labHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportWCCustomDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}

}
