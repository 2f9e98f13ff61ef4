namespace SiteAnalyzer
{
    partial class Harmonics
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.labFund = new System.Windows.Forms.Label();
            this.labEventID = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpChan = new System.Windows.Forms.GroupBox();
            this.cmbChan = new System.Windows.Forms.ComboBox();
            this.butRMSPerc = new System.Windows.Forms.Button();
            this.butCapture = new CalreRen.PictureButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.grpChan.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.labFund);
            this.panel1.Controls.Add(this.labEventID);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(8, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(588, 403);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Location = new System.Drawing.Point(505, 5);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit.TabIndex = 75;
            this.AnnotEdit.Visible = false;
            this.AnnotEdit.WordWrap = false;
            this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
            this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
            this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Location = new System.Drawing.Point(8, 80);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.Size = new System.Drawing.Size(560, 315);
            this.c1Chart1.TabIndex = 28;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_Paint);
            this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
            this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
            this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
            // 
            // labFund
            // 
            this.labFund.AutoSize = true;
            this.labFund.Location = new System.Drawing.Point(197, 60);
            this.labFund.Name = "labFund";
            this.labFund.Size = new System.Drawing.Size(0, 13);
            this.labFund.TabIndex = 28;
            // 
            // labEventID
            // 
            this.labEventID.AutoSize = true;
            this.labEventID.Location = new System.Drawing.Point(197, 42);
            this.labEventID.Name = "labEventID";
            this.labEventID.Size = new System.Drawing.Size(0, 13);
            this.labEventID.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(126, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(182, 37);
            this.label1.TabIndex = 26;
            this.label1.Text = "Harmonics";
            // 
            // grpChan
            // 
            this.grpChan.Controls.Add(this.cmbChan);
            this.grpChan.Location = new System.Drawing.Point(605, 3);
            this.grpChan.Name = "grpChan";
            this.grpChan.Size = new System.Drawing.Size(110, 50);
            this.grpChan.TabIndex = 1;
            this.grpChan.TabStop = false;
            this.grpChan.Text = "Channel:";
            // 
            // cmbChan
            // 
            this.cmbChan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChan.FormattingEnabled = true;
            this.cmbChan.Location = new System.Drawing.Point(8, 19);
            this.cmbChan.Name = "cmbChan";
            this.cmbChan.Size = new System.Drawing.Size(94, 21);
            this.cmbChan.TabIndex = 0;
            this.cmbChan.SelectedIndexChanged += new System.EventHandler(this.cmbChan_SelectedIndexChanged);
            // 
            // butRMSPerc
            // 
            this.butRMSPerc.Location = new System.Drawing.Point(623, 61);
            this.butRMSPerc.Name = "butRMSPerc";
            this.butRMSPerc.Size = new System.Drawing.Size(75, 23);
            this.butRMSPerc.TabIndex = 2;
            this.butRMSPerc.Text = "RMS";
            this.butRMSPerc.UseVisualStyleBackColor = true;
            this.butRMSPerc.Click += new System.EventHandler(this.butRMSPerc_Click);
            // 
            // butCapture
            // 
            this.butCapture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.butCapture.ButtonDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butCapture.ButtonImage = global::SiteAnalyzer.Properties.Resources.j0441489;
            this.butCapture.ButtonScalling = new System.Drawing.Size(24, 24);
            this.butCapture.ButtonText = "Capture";
            this.butCapture.Dock = System.Windows.Forms.DockStyle.None;
            this.butCapture.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.butCapture.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.butCapture.LastFileName = "";
            this.butCapture.Location = new System.Drawing.Point(637, 92);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 3;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // Harmonics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(736, 424);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.butRMSPerc);
            this.Controls.Add(this.grpChan);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Harmonics";
            this.Text = "Harmonics";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Harmonics_Paint);
            this.Resize += new System.EventHandler(this.Harmonics_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.grpChan.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox AnnotEdit;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Label labFund;
        private System.Windows.Forms.Label labEventID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpChan;
        private System.Windows.Forms.ComboBox cmbChan;
        private System.Windows.Forms.Button butRMSPerc;
        private CalreRen.PictureButton butCapture;
    }
}
