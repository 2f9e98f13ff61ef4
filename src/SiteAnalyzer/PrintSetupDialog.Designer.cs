namespace SiteAnalyzer
{
    partial class PrintSetupDialog
    {
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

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
            this.labTitle = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.grpPage = new System.Windows.Forms.GroupBox();
            this.radPortrait = new System.Windows.Forms.RadioButton();
            this.radLandscape = new System.Windows.Forms.RadioButton();
            this.grpComment = new System.Windows.Forms.GroupBox();
            this.chkEnableComment = new System.Windows.Forms.CheckBox();
            this.butSelectComment = new System.Windows.Forms.Button();
            this.edComment = new System.Windows.Forms.TextBox();
            this.dlgSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.labPhaseSeqVal = new System.Windows.Forms.Label();
            this.labVoltAngleVal = new System.Windows.Forms.Label();
            this.chkPhaseSeq = new System.Windows.Forms.CheckBox();
            this.chkVoltAngle = new System.Windows.Forms.CheckBox();
            this.grpHeader = new System.Windows.Forms.GroupBox();
            this.edSiteCo = new System.Windows.Forms.TextBox();
            this.labSiteCo = new System.Windows.Forms.Label();
            this.edClientCo = new System.Windows.Forms.TextBox();
            this.labClientCo = new System.Windows.Forms.Label();
            this.edSite = new System.Windows.Forms.TextBox();
            this.labSite = new System.Windows.Forms.Label();
            this.c1SpellChecker1 = new C1.Win.C1SpellChecker.C1SpellChecker(this.components);
            this.grpPage.SuspendLayout();
            this.grpComment.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.grpHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SpellChecker1)).BeginInit();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(119, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(142, 29);
            this.labTitle.TabIndex = 13;
            this.labTitle.Text = "Print Setup";
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(250, 276);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 1;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(348, 276);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 0;
            this.butPrint.Text = "Preview";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // grpPage
            // 
            this.grpPage.Controls.Add(this.radPortrait);
            this.grpPage.Controls.Add(this.radLandscape);
            this.grpPage.Location = new System.Drawing.Point(274, 14);
            this.grpPage.Name = "grpPage";
            this.grpPage.Size = new System.Drawing.Size(93, 70);
            this.grpPage.TabIndex = 16;
            this.grpPage.TabStop = false;
            this.grpPage.Text = "Page:";
            // 
            // radPortrait
            // 
            this.radPortrait.AutoSize = true;
            this.radPortrait.Location = new System.Drawing.Point(7, 41);
            this.radPortrait.Name = "radPortrait";
            this.radPortrait.Size = new System.Drawing.Size(58, 17);
            this.radPortrait.TabIndex = 1;
            this.radPortrait.TabStop = true;
            this.radPortrait.Text = "Portrait";
            this.radPortrait.UseVisualStyleBackColor = true;
            // 
            // radLandscape
            // 
            this.radLandscape.AutoSize = true;
            this.radLandscape.Location = new System.Drawing.Point(7, 17);
            this.radLandscape.Name = "radLandscape";
            this.radLandscape.Size = new System.Drawing.Size(78, 17);
            this.radLandscape.TabIndex = 0;
            this.radLandscape.TabStop = true;
            this.radLandscape.Text = "Landscape";
            this.radLandscape.UseVisualStyleBackColor = true;
            // 
            // grpComment
            // 
            this.grpComment.Controls.Add(this.chkEnableComment);
            this.grpComment.Controls.Add(this.butSelectComment);
            this.grpComment.Controls.Add(this.edComment);
            this.grpComment.Location = new System.Drawing.Point(12, 166);
            this.grpComment.Name = "grpComment";
            this.grpComment.Size = new System.Drawing.Size(397, 104);
            this.grpComment.TabIndex = 17;
            this.grpComment.TabStop = false;
            this.grpComment.Text = "Comment:";
            // 
            // chkEnableComment
            // 
            this.chkEnableComment.AutoSize = true;
            this.chkEnableComment.Location = new System.Drawing.Point(11, 18);
            this.chkEnableComment.Name = "chkEnableComment";
            this.chkEnableComment.Size = new System.Drawing.Size(70, 17);
            this.chkEnableComment.TabIndex = 0;
            this.chkEnableComment.Text = "Comment";
            this.chkEnableComment.UseVisualStyleBackColor = true;
            // 
            // butSelectComment
            // 
            this.butSelectComment.Location = new System.Drawing.Point(328, 45);
            this.butSelectComment.Name = "butSelectComment";
            this.butSelectComment.Size = new System.Drawing.Size(61, 49);
            this.butSelectComment.TabIndex = 2;
            this.butSelectComment.Text = "Select\r\nComment";
            this.butSelectComment.UseVisualStyleBackColor = true;
            this.butSelectComment.Click += new System.EventHandler(this.butSelectComment_Click);
            // 
            // edComment
            // 
            this.edComment.Location = new System.Drawing.Point(8, 43);
            this.edComment.Multiline = true;
            this.edComment.Name = "edComment";
            this.edComment.Size = new System.Drawing.Size(314, 52);
            this.c1SpellChecker1.SetSpellChecking(this.edComment, true);
            this.edComment.TabIndex = 1;
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.labPhaseSeqVal);
            this.grpOptions.Controls.Add(this.labVoltAngleVal);
            this.grpOptions.Controls.Add(this.chkPhaseSeq);
            this.grpOptions.Controls.Add(this.chkVoltAngle);
            this.grpOptions.Location = new System.Drawing.Point(239, 90);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(170, 70);
            this.grpOptions.TabIndex = 18;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options:";
            // 
            // labPhaseSeqVal
            // 
            this.labPhaseSeqVal.AutoSize = true;
            this.labPhaseSeqVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labPhaseSeqVal.Location = new System.Drawing.Point(89, 45);
            this.labPhaseSeqVal.Name = "labPhaseSeqVal";
            this.labPhaseSeqVal.Size = new System.Drawing.Size(64, 13);
            this.labPhaseSeqVal.TabIndex = 3;
            this.labPhaseSeqVal.Text = "PhaseSeq";
            // 
            // labVoltAngleVal
            // 
            this.labVoltAngleVal.AutoSize = true;
            this.labVoltAngleVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labVoltAngleVal.Location = new System.Drawing.Point(89, 22);
            this.labVoltAngleVal.Name = "labVoltAngleVal";
            this.labVoltAngleVal.Size = new System.Drawing.Size(39, 13);
            this.labVoltAngleVal.TabIndex = 2;
            this.labVoltAngleVal.Text = "Angle";
            // 
            // chkPhaseSeq
            // 
            this.chkPhaseSeq.AutoSize = true;
            this.chkPhaseSeq.Location = new System.Drawing.Point(11, 41);
            this.chkPhaseSeq.Name = "chkPhaseSeq";
            this.chkPhaseSeq.Size = new System.Drawing.Size(78, 17);
            this.chkPhaseSeq.TabIndex = 1;
            this.chkPhaseSeq.Text = "Phase Seq";
            this.chkPhaseSeq.UseVisualStyleBackColor = true;
            // 
            // chkVoltAngle
            // 
            this.chkVoltAngle.AutoSize = true;
            this.chkVoltAngle.Location = new System.Drawing.Point(11, 18);
            this.chkVoltAngle.Name = "chkVoltAngle";
            this.chkVoltAngle.Size = new System.Drawing.Size(74, 17);
            this.chkVoltAngle.TabIndex = 0;
            this.chkVoltAngle.Text = "Volt Angle";
            this.chkVoltAngle.UseVisualStyleBackColor = true;
            // 
            // grpHeader
            // 
            this.grpHeader.Controls.Add(this.edSiteCo);
            this.grpHeader.Controls.Add(this.labSiteCo);
            this.grpHeader.Controls.Add(this.edClientCo);
            this.grpHeader.Controls.Add(this.labClientCo);
            this.grpHeader.Controls.Add(this.edSite);
            this.grpHeader.Controls.Add(this.labSite);
            this.grpHeader.Location = new System.Drawing.Point(12, 61);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(221, 97);
            this.grpHeader.TabIndex = 19;
            this.grpHeader.TabStop = false;
            this.grpHeader.Text = "Header";
            // 
            // edSiteCo
            // 
            this.edSiteCo.Location = new System.Drawing.Point(60, 68);
            this.edSiteCo.Name = "edSiteCo";
            this.edSiteCo.Size = new System.Drawing.Size(155, 20);
            this.edSiteCo.TabIndex = 2;
            // 
            // labSiteCo
            // 
            this.labSiteCo.AutoSize = true;
            this.labSiteCo.Location = new System.Drawing.Point(16, 71);
            this.labSiteCo.Name = "labSiteCo";
            this.labSiteCo.Size = new System.Drawing.Size(44, 13);
            this.labSiteCo.TabIndex = 4;
            this.labSiteCo.Text = "Site Co:";
            // 
            // edClientCo
            // 
            this.edClientCo.Location = new System.Drawing.Point(60, 43);
            this.edClientCo.Name = "edClientCo";
            this.edClientCo.Size = new System.Drawing.Size(155, 20);
            this.edClientCo.TabIndex = 1;
            // 
            // labClientCo
            // 
            this.labClientCo.AutoSize = true;
            this.labClientCo.Location = new System.Drawing.Point(9, 46);
            this.labClientCo.Name = "labClientCo";
            this.labClientCo.Size = new System.Drawing.Size(52, 13);
            this.labClientCo.TabIndex = 2;
            this.labClientCo.Text = "Client Co:";
            // 
            // edSite
            // 
            this.edSite.Location = new System.Drawing.Point(61, 18);
            this.edSite.Name = "edSite";
            this.edSite.Size = new System.Drawing.Size(155, 20);
            this.edSite.TabIndex = 0;
            // 
            // labSite
            // 
            this.labSite.AutoSize = true;
            this.labSite.Location = new System.Drawing.Point(33, 21);
            this.labSite.Name = "labSite";
            this.labSite.Size = new System.Drawing.Size(28, 13);
            this.labSite.TabIndex = 0;
            this.labSite.Text = "Site:";
            // 
            // PrintSetupDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(435, 311);
            this.ControlBox = false;
            this.Controls.Add(this.grpHeader);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.grpComment);
            this.Controls.Add(this.grpPage);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.labTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PrintSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Setup";
            this.Load += new System.EventHandler(this.PrintSetupDialog_Load);
            this.grpPage.ResumeLayout(false);
            this.grpPage.PerformLayout();
            this.grpComment.ResumeLayout(false);
            this.grpComment.PerformLayout();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.grpHeader.ResumeLayout(false);
            this.grpHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SpellChecker1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.GroupBox grpPage;
        private System.Windows.Forms.RadioButton radPortrait;
        private System.Windows.Forms.RadioButton radLandscape;
        private System.Windows.Forms.GroupBox grpComment;
        private System.Windows.Forms.TextBox edComment;
        private System.Windows.Forms.SaveFileDialog dlgSaveFileDialog;
        private System.Windows.Forms.Button butSelectComment;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.CheckBox chkPhaseSeq;
        private System.Windows.Forms.CheckBox chkVoltAngle;
        private System.Windows.Forms.Label labPhaseSeqVal;
        private System.Windows.Forms.Label labVoltAngleVal;
        private System.Windows.Forms.CheckBox chkEnableComment;
        private System.Windows.Forms.GroupBox grpHeader;
        private System.Windows.Forms.TextBox edSiteCo;
        private System.Windows.Forms.Label labSiteCo;
        private System.Windows.Forms.TextBox edClientCo;
        private System.Windows.Forms.Label labClientCo;
        private System.Windows.Forms.TextBox edSite;
        private System.Windows.Forms.Label labSite;
        private C1.Win.C1SpellChecker.C1SpellChecker c1SpellChecker1;
    }
}
