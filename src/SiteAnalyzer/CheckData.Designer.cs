namespace SiteAnalyzer
{
    partial class CheckData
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckData));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkSum7 = new System.Windows.Forms.CheckBox();
            this.chkSum6 = new System.Windows.Forms.CheckBox();
            this.chkSum5 = new System.Windows.Forms.CheckBox();
            this.chkSum4 = new System.Windows.Forms.CheckBox();
            this.chkSum3 = new System.Windows.Forms.CheckBox();
            this.chkSum2 = new System.Windows.Forms.CheckBox();
            this.chkSum1 = new System.Windows.Forms.CheckBox();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.butResetZoom = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(194, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 37);
            this.label1.TabIndex = 8;
            this.label1.Text = "Check Data";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkSum7);
            this.groupBox1.Controls.Add(this.chkSum6);
            this.groupBox1.Controls.Add(this.chkSum5);
            this.groupBox1.Controls.Add(this.chkSum4);
            this.groupBox1.Controls.Add(this.chkSum3);
            this.groupBox1.Controls.Add(this.chkSum2);
            this.groupBox1.Controls.Add(this.chkSum1);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(606, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(161, 182);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Channels";
            // 
            // chkSum7
            // 
            this.chkSum7.AutoSize = true;
            this.chkSum7.Location = new System.Drawing.Point(6, 156);
            this.chkSum7.Name = "chkSum7";
            this.chkSum7.Size = new System.Drawing.Size(53, 18);
            this.chkSum7.TabIndex = 23;
            this.chkSum7.Text = "Sum7";
            this.chkSum7.UseVisualStyleBackColor = true;
            this.chkSum7.CheckedChanged += new System.EventHandler(this.chkSum7_CheckedChanged);
            // 
            // chkSum6
            // 
            this.chkSum6.AutoSize = true;
            this.chkSum6.Location = new System.Drawing.Point(6, 132);
            this.chkSum6.Name = "chkSum6";
            this.chkSum6.Size = new System.Drawing.Size(53, 18);
            this.chkSum6.TabIndex = 22;
            this.chkSum6.Text = "Sum6";
            this.chkSum6.UseVisualStyleBackColor = true;
            this.chkSum6.CheckedChanged += new System.EventHandler(this.chkSum6_CheckedChanged);
            // 
            // chkSum5
            // 
            this.chkSum5.AutoSize = true;
            this.chkSum5.Location = new System.Drawing.Point(6, 108);
            this.chkSum5.Name = "chkSum5";
            this.chkSum5.Size = new System.Drawing.Size(53, 18);
            this.chkSum5.TabIndex = 21;
            this.chkSum5.Text = "Sum5";
            this.chkSum5.UseVisualStyleBackColor = true;
            this.chkSum5.CheckedChanged += new System.EventHandler(this.chkSum5_CheckedChanged);
            // 
            // chkSum4
            // 
            this.chkSum4.AutoSize = true;
            this.chkSum4.Location = new System.Drawing.Point(6, 85);
            this.chkSum4.Name = "chkSum4";
            this.chkSum4.Size = new System.Drawing.Size(53, 18);
            this.chkSum4.TabIndex = 20;
            this.chkSum4.Text = "Sum4";
            this.chkSum4.UseVisualStyleBackColor = true;
            this.chkSum4.CheckedChanged += new System.EventHandler(this.chkSum4_CheckedChanged);
            // 
            // chkSum3
            // 
            this.chkSum3.AutoSize = true;
            this.chkSum3.Location = new System.Drawing.Point(6, 62);
            this.chkSum3.Name = "chkSum3";
            this.chkSum3.Size = new System.Drawing.Size(53, 18);
            this.chkSum3.TabIndex = 19;
            this.chkSum3.Text = "Sum3";
            this.chkSum3.UseVisualStyleBackColor = true;
            this.chkSum3.CheckedChanged += new System.EventHandler(this.chkSum3_CheckedChanged);
            // 
            // chkSum2
            // 
            this.chkSum2.AutoSize = true;
            this.chkSum2.Location = new System.Drawing.Point(6, 39);
            this.chkSum2.Name = "chkSum2";
            this.chkSum2.Size = new System.Drawing.Size(53, 18);
            this.chkSum2.TabIndex = 18;
            this.chkSum2.Text = "Sum2";
            this.chkSum2.UseVisualStyleBackColor = true;
            this.chkSum2.CheckedChanged += new System.EventHandler(this.chkSum2_CheckedChanged);
            // 
            // chkSum1
            // 
            this.chkSum1.AutoSize = true;
            this.chkSum1.Location = new System.Drawing.Point(6, 16);
            this.chkSum1.Name = "chkSum1";
            this.chkSum1.Size = new System.Drawing.Size(53, 18);
            this.chkSum1.TabIndex = 17;
            this.chkSum1.Text = "Sum1";
            this.chkSum1.UseVisualStyleBackColor = true;
            this.chkSum1.CheckedChanged += new System.EventHandler(this.chkSum1_CheckedChanged);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.Location = new System.Drawing.Point(12, 64);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(578, 334);
            this.c1Chart1.TabIndex = 6;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
            this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
            this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            // 
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(625, 264);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.TabIndex = 9;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // CheckData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(779, 550);
            this.Controls.Add(this.butResetZoom);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.c1Chart1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CheckData";
            this.Text = "CheckData";
            this.Load += new System.EventHandler(this.CheckData_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CheckData_Paint);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.CheckData_Scroll);
            this.SizeChanged += new System.EventHandler(this.CheckData_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.CheckData_VisibleChanged);
            this.Resize += new System.EventHandler(this.CheckData_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkSum5;
        private System.Windows.Forms.CheckBox chkSum4;
        private System.Windows.Forms.CheckBox chkSum3;
        private System.Windows.Forms.CheckBox chkSum2;
        private System.Windows.Forms.CheckBox chkSum1;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.CheckBox chkSum7;
        private System.Windows.Forms.CheckBox chkSum6;
        private System.Windows.Forms.Button butResetZoom;
    }
}
