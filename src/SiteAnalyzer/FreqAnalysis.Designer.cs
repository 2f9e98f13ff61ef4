namespace SiteAnalyzer
{
    partial class FreqAnalysis
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1Chart2 = new C1.Win.C1Chart.C1Chart();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.labInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.c1Chart2);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.labInfo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 440);
            this.panel1.TabIndex = 0;
            // 
            // c1Chart2
            // 
            this.c1Chart2.BackColor = System.Drawing.Color.White;
            this.c1Chart2.Location = new System.Drawing.Point(0, 250);
            this.c1Chart2.Name = "c1Chart2";
            this.c1Chart2.Size = new System.Drawing.Size(598, 185);
            this.c1Chart2.TabIndex = 3;
            this.c1Chart2.ToolTip.AutoPopDelay = 15000;
            this.c1Chart2.ToolTip.Enabled = true;
            this.c1Chart2.ToolTip.InitialDelay = 100;
            this.c1Chart2.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart2_ShowTooltip);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.Location = new System.Drawing.Point(0, 60);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.Size = new System.Drawing.Size(598, 185);
            this.c1Chart1.TabIndex = 2;
            // 
            // labInfo
            // 
            this.labInfo.AutoSize = true;
            this.labInfo.Location = new System.Drawing.Point(200, 42);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(0, 13);
            this.labInfo.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(140, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(310, 37);
            this.label1.TabIndex = 0;
            this.label1.Text = "Frequency Analysis";
            // 
            // FreqAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(624, 456);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FreqAnalysis";
            this.Text = "Frequency Analysis";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FreqAnalysis_Paint);
            this.Resize += new System.EventHandler(this.FreqAnalysis_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1Chart.C1Chart c1Chart2;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Label labInfo;
        private System.Windows.Forms.Label label1;
    }
}
