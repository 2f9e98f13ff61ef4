/*
 * Asks the user which of two charts to export. Top and Bottom each record their choice in
 * m_UserChoice and close the dialog, while Cancel closes it without changing anything. The caller
 * reads m_UserChoice once the dialog has closed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Summary description for ExportSwellDialog.
	/// </summary>
	public class ExportSwellDialog : System.Windows.Forms.Form
	{

		public enum UserChoice { TopChart, BottomChart, Cancel };

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.TextBox labHeading;
        private System.Windows.Forms.Button butBottomChart;
        private System.Windows.Forms.Button butTopChart;

        /// <summary>
        /// Starts as Cancel, so any close other than Top or Bottom reports Cancel.
        /// </summary>
        public UserChoice m_UserChoice = UserChoice.Cancel;
		public ExportSwellDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		}

        private void butTopChart_Click(object sender, System.EventArgs e)
        {
            m_UserChoice = UserChoice.TopChart;           
            this.Close();
        }

        private void butBottomChart_Click(object sender, System.EventArgs e)
        {
            m_UserChoice = UserChoice.BottomChart;
            this.Close();
        }

        /// <summary>
        /// Leaves m_UserChoice at its default of Cancel.
        /// </summary>
        private void butCancel_Click(object sender, System.EventArgs e)
        {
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
            this.butBottomChart = new System.Windows.Forms.Button();
            this.butTopChart = new System.Windows.Forms.Button();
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
            // butBottomChart
            // 
            this.butBottomChart.Location = new System.Drawing.Point(96, 62);
            this.butBottomChart.Name = "butBottomChart";
            this.butBottomChart.Size = new System.Drawing.Size(75, 23);
            this.butBottomChart.TabIndex = 9;
            this.butBottomChart.Text = "Bottom";
            this.butBottomChart.UseVisualStyleBackColor = true;
            this.butBottomChart.Click += new System.EventHandler(this.butBottomChart_Click);
            // 
            // butTopChart
            // 
            this.butTopChart.Location = new System.Drawing.Point(10, 62);
            this.butTopChart.Name = "butTopChart";
            this.butTopChart.Size = new System.Drawing.Size(75, 23);
            this.butTopChart.TabIndex = 10;
            this.butTopChart.Text = "Top";
            this.butTopChart.UseVisualStyleBackColor = true;
            this.butTopChart.Click += new System.EventHandler(this.butTopChart_Click);
            // 
            // ExportSwellDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 97);
            this.Controls.Add(this.butTopChart);
            this.Controls.Add(this.butBottomChart);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.labHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportSwellDialog";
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
