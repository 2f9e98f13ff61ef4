namespace SiteAnalyzer
{
    partial class SyncStatusDialog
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
            this.prgFileProgress = new System.Windows.Forms.ProgressBar();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.edFName = new System.Windows.Forms.TextBox();
            this.prgProgress = new System.Windows.Forms.ProgressBar();
            this.labHeading = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // prgFileProgress
            // 
            this.prgFileProgress.Location = new System.Drawing.Point(15, 89);
            this.prgFileProgress.Name = "prgFileProgress";
            this.prgFileProgress.Size = new System.Drawing.Size(391, 22);
            this.prgFileProgress.TabIndex = 11;
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(91, 151);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 10;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(211, 151);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 9;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // edFName
            // 
            this.edFName.BackColor = System.Drawing.SystemColors.Control;
            this.edFName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edFName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edFName.Location = new System.Drawing.Point(15, 117);
            this.edFName.Name = "edFName";
            this.edFName.ReadOnly = true;
            this.edFName.Size = new System.Drawing.Size(365, 16);
            this.edFName.TabIndex = 8;
            this.edFName.TabStop = false;
            // 
            // prgProgress
            // 
            this.prgProgress.Location = new System.Drawing.Point(15, 51);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(391, 22);
            this.prgProgress.TabIndex = 7;
            // 
            // labHeading
            // 
            this.labHeading.BackColor = System.Drawing.SystemColors.Control;
            this.labHeading.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.labHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHeading.Location = new System.Drawing.Point(12, 12);
            this.labHeading.Name = "labHeading";
            this.labHeading.ReadOnly = true;
            this.labHeading.Size = new System.Drawing.Size(392, 31);
            this.labHeading.TabIndex = 6;
            this.labHeading.TabStop = false;
            this.labHeading.Text = "Syncing...";
            this.labHeading.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SyncStatusDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 198);
            this.Controls.Add(this.prgFileProgress);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.edFName);
            this.Controls.Add(this.prgProgress);
            this.Controls.Add(this.labHeading);
            this.Name = "SyncStatusDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SyncStatusDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar prgFileProgress;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.TextBox edFName;
        private System.Windows.Forms.ProgressBar prgProgress;
        private System.Windows.Forms.TextBox labHeading;
    }
}
