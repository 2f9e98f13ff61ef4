namespace SiteAnalyzer
{
    partial class Transients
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Transients));
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.c1Combo1 = new C1.Win.C1List.C1Combo();
            this.c1Chart2 = new C1.Win.C1Chart.C1Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.butViewData = new System.Windows.Forms.Button();
            this.butHFResetZoom = new System.Windows.Forms.Button();
            this.butLFResetZoom = new System.Windows.Forms.Button();
            this.butFreqAnalysis = new System.Windows.Forms.Button();
            this.butFreqVolts = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbHFMode = new System.Windows.Forms.ComboBox();
            this.labHFMode = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.AnnotEdit2 = new System.Windows.Forms.TextBox();
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.labDur = new System.Windows.Forms.Label();
            this.labPeak = new System.Windows.Forms.Label();
            this.labDateTime = new System.Windows.Forms.Label();
            this.labEventID = new System.Windows.Forms.Label();
            this.grpDisplay = new System.Windows.Forms.GroupBox();
            this.chkInvCurrent = new System.Windows.Forms.CheckBox();
            this.chkCurrent = new System.Windows.Forms.CheckBox();
            this.chkSine = new System.Windows.Forms.CheckBox();
            this.butPrint = new System.Windows.Forms.Button();
            this.chkDateTimeFilter = new System.Windows.Forms.CheckBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.gbChannels = new System.Windows.Forms.GroupBox();
            this.chkChan10 = new System.Windows.Forms.CheckBox();
            this.chkChan9 = new System.Windows.Forms.CheckBox();
            this.chkChan8 = new System.Windows.Forms.CheckBox();
            this.chkChan7 = new System.Windows.Forms.CheckBox();
            this.chkChan6 = new System.Windows.Forms.CheckBox();
            this.chkChan5 = new System.Windows.Forms.CheckBox();
            this.chkChan4 = new System.Windows.Forms.CheckBox();
            this.chkChan3 = new System.Windows.Forms.CheckBox();
            this.chkChan2 = new System.Windows.Forms.CheckBox();
            this.chkChan1 = new System.Windows.Forms.CheckBox();
            this.grpFilters = new System.Windows.Forms.GroupBox();
            this.butCapture = new CalreRen.PictureButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart2)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.grpDisplay.SuspendLayout();
            this.gbChannels.SuspendLayout();
            this.grpFilters.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(642, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 14);
            this.label2.TabIndex = 18;
            this.label2.Text = "label2";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            this.label2.DoubleClick += new System.EventHandler(this.label2_DoubleClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(17, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Avg:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(641, 60);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(113, 58);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Shape:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(53, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "label5";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(53, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "label6";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(10, 37);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Peak:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // c1Combo1
            // 
            this.c1Combo1.AddItemSeparator = ';';
            this.c1Combo1.AutoCompletion = true;
            this.c1Combo1.Caption = "";
            this.c1Combo1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.c1Combo1.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.c1Combo1.EditorBackColor = System.Drawing.SystemColors.Window;
            this.c1Combo1.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Combo1.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.c1Combo1.Images.Add(((System.Drawing.Image)(resources.GetObject("c1Combo1.Images"))));
            this.c1Combo1.LimitToList = true;
            this.c1Combo1.Location = new System.Drawing.Point(641, 7);
            this.c1Combo1.MatchEntryTimeout = ((long)(2000));
            this.c1Combo1.MaxDropDownItems = ((short)(10));
            this.c1Combo1.MaxLength = 32767;
            this.c1Combo1.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.c1Combo1.Name = "c1Combo1";
            this.c1Combo1.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.c1Combo1.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.c1Combo1.Size = new System.Drawing.Size(112, 21);
            this.c1Combo1.TabIndex = 14;
            this.c1Combo1.FormatText += new C1.Win.C1List.FormatTextEventHandler(this.c1Combo1_FormatText);
            this.c1Combo1.SelectedValueChanged += new System.EventHandler(this.c1Combo1_SelectedValueChanged);
            this.c1Combo1.PropBag = resources.GetString("c1Combo1.PropBag");
            // 
            // c1Chart2
            // 
            this.c1Chart2.BackColor = System.Drawing.Color.White;
            this.c1Chart2.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart2.Location = new System.Drawing.Point(0, 258);
            this.c1Chart2.Name = "c1Chart2";
            this.c1Chart2.PropBag = resources.GetString("c1Chart2.PropBag");
            this.c1Chart2.Size = new System.Drawing.Size(629, 260);
            this.c1Chart2.TabIndex = 12;
            this.c1Chart2.ToolTip.AutoPopDelay = 15000;
            this.c1Chart2.ToolTip.Enabled = true;
            this.c1Chart2.ToolTip.InitialDelay = 100;
            this.c1Chart2.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart2_PaintPlotArea);
            this.c1Chart2.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart2_ShowTooltip);
            this.c1Chart2.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart2_Paint);
            this.c1Chart2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart2_MouseDown);
            this.c1Chart2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart2_MouseMove);
            this.c1Chart2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart2_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(235, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 37);
            this.label1.TabIndex = 20;
            this.label1.Text = "Transient";
            // 
            // butViewData
            // 
            this.butViewData.Location = new System.Drawing.Point(661, 350);
            this.butViewData.Name = "butViewData";
            this.butViewData.Size = new System.Drawing.Size(75, 23);
            this.butViewData.TabIndex = 21;
            this.butViewData.Text = "Export...";
            this.butViewData.UseVisualStyleBackColor = true;
            this.butViewData.Click += new System.EventHandler(this.butViewData_Click);
            // 
            // butHFResetZoom
            // 
            this.butHFResetZoom.Location = new System.Drawing.Point(661, 321);
            this.butHFResetZoom.Name = "butHFResetZoom";
            this.butHFResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butHFResetZoom.TabIndex = 22;
            this.butHFResetZoom.Text = "Reset Zoom";
            this.butHFResetZoom.UseVisualStyleBackColor = true;
            this.butHFResetZoom.Visible = false;
            this.butHFResetZoom.Click += new System.EventHandler(this.butHFResetZoom_Click);
            // 
            // butLFResetZoom
            // 
            this.butLFResetZoom.Location = new System.Drawing.Point(665, 556);
            this.butLFResetZoom.Name = "butLFResetZoom";
            this.butLFResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butLFResetZoom.TabIndex = 23;
            this.butLFResetZoom.Text = "Reset Zoom";
            this.butLFResetZoom.UseVisualStyleBackColor = true;
            this.butLFResetZoom.Click += new System.EventHandler(this.butLFResetZoom_Click);
            // 
            // butFreqAnalysis
            // 
            this.butFreqAnalysis.Location = new System.Drawing.Point(661, 498);
            this.butFreqAnalysis.Name = "butFreqAnalysis";
            this.butFreqAnalysis.Size = new System.Drawing.Size(75, 23);
            this.butFreqAnalysis.TabIndex = 24;
            this.butFreqAnalysis.Text = "Freq.";
            this.butFreqAnalysis.UseVisualStyleBackColor = true;
            this.butFreqAnalysis.Visible = false;
            this.butFreqAnalysis.Click += new System.EventHandler(this.butFreqAnalysis_Click);
            // 
            // butFreqVolts
            // 
            this.butFreqVolts.Location = new System.Drawing.Point(665, 527);
            this.butFreqVolts.Name = "butFreqVolts";
            this.butFreqVolts.Size = new System.Drawing.Size(75, 23);
            this.butFreqVolts.TabIndex = 25;
            this.butFreqVolts.Text = "Freq.";
            this.butFreqVolts.UseVisualStyleBackColor = true;
            this.butFreqVolts.Visible = false;
            this.butFreqVolts.Click += new System.EventHandler(this.butFreqVolts_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Location = new System.Drawing.Point(641, 124);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(113, 59);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Transient:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(53, 36);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "label7";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(53, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "label8";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(10, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Peak:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(19, 36);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(31, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Dur:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbHFMode
            // 
            this.cmbHFMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHFMode.FormattingEnabled = true;
            this.cmbHFMode.Items.AddRange(new object[] {
            "Enabled",
            "Disabled",
            "Auto"});
            this.cmbHFMode.Location = new System.Drawing.Point(6, 33);
            this.cmbHFMode.Name = "cmbHFMode";
            this.cmbHFMode.Size = new System.Drawing.Size(99, 21);
            this.cmbHFMode.TabIndex = 29;
            this.cmbHFMode.SelectedValueChanged += new System.EventHandler(this.cmbHFMode_SelectedValueChanged);
            // 
            // labHFMode
            // 
            this.labHFMode.AutoSize = true;
            this.labHFMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHFMode.Location = new System.Drawing.Point(4, 15);
            this.labHFMode.Name = "labHFMode";
            this.labHFMode.Size = new System.Drawing.Size(61, 13);
            this.labHFMode.TabIndex = 30;
            this.labHFMode.Text = "HF Chart:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit2);
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.labDur);
            this.panel1.Controls.Add(this.labPeak);
            this.panel1.Controls.Add(this.labDateTime);
            this.panel1.Controls.Add(this.labEventID);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.c1Chart2);
            this.panel1.Location = new System.Drawing.Point(6, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(629, 523);
            this.panel1.TabIndex = 31;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // AnnotEdit2
            // 
            this.AnnotEdit2.AcceptsReturn = true;
            this.AnnotEdit2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnotEdit2.Location = new System.Drawing.Point(80, 4);
            this.AnnotEdit2.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.AnnotEdit2.Multiline = true;
            this.AnnotEdit2.Name = "AnnotEdit2";
            this.AnnotEdit2.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit2.TabIndex = 75;
            this.AnnotEdit2.Visible = false;
            this.AnnotEdit2.WordWrap = false;
            this.AnnotEdit2.TextChanged += new System.EventHandler(this.AnnotEdit2_TextChanged);
            this.AnnotEdit2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit2_KeyDown);
            this.AnnotEdit2.Leave += new System.EventHandler(this.AnnotEdit2_Leave);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.AcceptsReturn = true;
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnotEdit.Location = new System.Drawing.Point(150, 4);
            this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit.TabIndex = 74;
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
            this.c1Chart1.Location = new System.Drawing.Point(1, 44);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(629, 210);
            this.c1Chart1.TabIndex = 76;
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
            // labDur
            // 
            this.labDur.AutoSize = true;
            this.labDur.Location = new System.Drawing.Point(498, 21);
            this.labDur.Name = "labDur";
            this.labDur.Size = new System.Drawing.Size(27, 13);
            this.labDur.TabIndex = 24;
            this.labDur.Text = "Dur:";
            // 
            // labPeak
            // 
            this.labPeak.AutoSize = true;
            this.labPeak.Location = new System.Drawing.Point(490, 4);
            this.labPeak.Name = "labPeak";
            this.labPeak.Size = new System.Drawing.Size(29, 13);
            this.labPeak.TabIndex = 23;
            this.labPeak.Text = "Vpk:";
            // 
            // labDateTime
            // 
            this.labDateTime.AutoSize = true;
            this.labDateTime.Location = new System.Drawing.Point(11, 21);
            this.labDateTime.Name = "labDateTime";
            this.labDateTime.Size = new System.Drawing.Size(56, 13);
            this.labDateTime.TabIndex = 22;
            this.labDateTime.Text = "DateTime:";
            // 
            // labEventID
            // 
            this.labEventID.AutoSize = true;
            this.labEventID.Location = new System.Drawing.Point(11, 4);
            this.labEventID.Name = "labEventID";
            this.labEventID.Size = new System.Drawing.Size(49, 13);
            this.labEventID.TabIndex = 21;
            this.labEventID.Text = "EventID:";
            // 
            // grpDisplay
            // 
            this.grpDisplay.Controls.Add(this.chkInvCurrent);
            this.grpDisplay.Controls.Add(this.chkCurrent);
            this.grpDisplay.Controls.Add(this.chkSine);
            this.grpDisplay.Controls.Add(this.labHFMode);
            this.grpDisplay.Controls.Add(this.cmbHFMode);
            this.grpDisplay.Location = new System.Drawing.Point(642, 189);
            this.grpDisplay.Name = "grpDisplay";
            this.grpDisplay.Size = new System.Drawing.Size(111, 126);
            this.grpDisplay.TabIndex = 32;
            this.grpDisplay.TabStop = false;
            this.grpDisplay.Text = "Display:";
            // 
            // chkInvCurrent
            // 
            this.chkInvCurrent.AutoSize = true;
            this.chkInvCurrent.Location = new System.Drawing.Point(10, 101);
            this.chkInvCurrent.Name = "chkInvCurrent";
            this.chkInvCurrent.Size = new System.Drawing.Size(78, 17);
            this.chkInvCurrent.TabIndex = 33;
            this.chkInvCurrent.Text = "Inv Current";
            this.chkInvCurrent.UseVisualStyleBackColor = true;
            this.chkInvCurrent.CheckedChanged += new System.EventHandler(this.chkInvCurrent_CheckedChanged);
            // 
            // chkCurrent
            // 
            this.chkCurrent.AutoSize = true;
            this.chkCurrent.Location = new System.Drawing.Point(10, 81);
            this.chkCurrent.Name = "chkCurrent";
            this.chkCurrent.Size = new System.Drawing.Size(60, 17);
            this.chkCurrent.TabIndex = 32;
            this.chkCurrent.Text = "Current";
            this.chkCurrent.UseVisualStyleBackColor = true;
            this.chkCurrent.CheckedChanged += new System.EventHandler(this.chkCurrent_CheckedChanged);
            // 
            // chkSine
            // 
            this.chkSine.AutoSize = true;
            this.chkSine.Location = new System.Drawing.Point(10, 61);
            this.chkSine.Name = "chkSine";
            this.chkSine.Size = new System.Drawing.Size(47, 17);
            this.chkSine.TabIndex = 31;
            this.chkSine.Text = "Sine";
            this.chkSine.UseVisualStyleBackColor = true;
            this.chkSine.CheckedChanged += new System.EventHandler(this.chkSine_CheckedChanged);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(661, 439);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 56;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // chkDateTimeFilter
            // 
            this.chkDateTimeFilter.AutoSize = true;
            this.chkDateTimeFilter.Location = new System.Drawing.Point(147, 30);
            this.chkDateTimeFilter.Name = "chkDateTimeFilter";
            this.chkDateTimeFilter.Size = new System.Drawing.Size(77, 17);
            this.chkDateTimeFilter.TabIndex = 64;
            this.chkDateTimeFilter.Text = "Date/Time";
            this.chkDateTimeFilter.UseVisualStyleBackColor = true;
            this.chkDateTimeFilter.CheckedChanged += new System.EventHandler(this.chkDateTimeFilter_CheckedChanged);
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(173, 100);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 63;
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(213, 100);
            this.butSetZoom.Name = "butSetZoom";
            this.butSetZoom.Size = new System.Drawing.Size(35, 23);
            this.butSetZoom.TabIndex = 62;
            this.butSetZoom.Text = "Set";
            this.butSetZoom.UseVisualStyleBackColor = true;
            this.butSetZoom.Click += new System.EventHandler(this.butSetZoom_Click);
            // 
            // labZoomEnd
            // 
            this.labZoomEnd.AutoSize = true;
            this.labZoomEnd.Location = new System.Drawing.Point(144, 78);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 61;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(141, 55);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 60;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(173, 75);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 59;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(173, 52);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 58;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
            // 
            // gbChannels
            // 
            this.gbChannels.Controls.Add(this.chkChan10);
            this.gbChannels.Controls.Add(this.chkChan9);
            this.gbChannels.Controls.Add(this.chkChan8);
            this.gbChannels.Controls.Add(this.chkChan7);
            this.gbChannels.Controls.Add(this.chkChan6);
            this.gbChannels.Controls.Add(this.chkChan5);
            this.gbChannels.Controls.Add(this.chkChan4);
            this.gbChannels.Controls.Add(this.chkChan3);
            this.gbChannels.Controls.Add(this.chkChan2);
            this.gbChannels.Controls.Add(this.chkChan1);
            this.gbChannels.Location = new System.Drawing.Point(7, 13);
            this.gbChannels.Name = "gbChannels";
            this.gbChannels.Size = new System.Drawing.Size(130, 143);
            this.gbChannels.TabIndex = 57;
            this.gbChannels.TabStop = false;
            this.gbChannels.Text = "Channels";
            // 
            // chkChan10
            // 
            this.chkChan10.AutoSize = true;
            this.chkChan10.Location = new System.Drawing.Point(69, 119);
            this.chkChan10.Name = "chkChan10";
            this.chkChan10.Size = new System.Drawing.Size(51, 17);
            this.chkChan10.TabIndex = 9;
            this.chkChan10.Text = "N->G";
            this.chkChan10.UseVisualStyleBackColor = true;
            this.chkChan10.CheckedChanged += new System.EventHandler(this.chkChan10_CheckedChanged);
            // 
            // chkChan9
            // 
            this.chkChan9.AutoSize = true;
            this.chkChan9.Location = new System.Drawing.Point(69, 99);
            this.chkChan9.Name = "chkChan9";
            this.chkChan9.Size = new System.Drawing.Size(55, 17);
            this.chkChan9.TabIndex = 8;
            this.chkChan9.Text = "L3->G";
            this.chkChan9.UseVisualStyleBackColor = true;
            this.chkChan9.CheckedChanged += new System.EventHandler(this.chkChan9_CheckedChanged);
            // 
            // chkChan8
            // 
            this.chkChan8.AutoSize = true;
            this.chkChan8.Location = new System.Drawing.Point(69, 59);
            this.chkChan8.Name = "chkChan8";
            this.chkChan8.Size = new System.Drawing.Size(55, 17);
            this.chkChan8.TabIndex = 7;
            this.chkChan8.Text = "L3->N";
            this.chkChan8.UseVisualStyleBackColor = true;
            this.chkChan8.CheckedChanged += new System.EventHandler(this.chkChan8_CheckedChanged);
            // 
            // chkChan7
            // 
            this.chkChan7.AutoSize = true;
            this.chkChan7.Location = new System.Drawing.Point(8, 119);
            this.chkChan7.Name = "chkChan7";
            this.chkChan7.Size = new System.Drawing.Size(55, 17);
            this.chkChan7.TabIndex = 6;
            this.chkChan7.Text = "L2->G";
            this.chkChan7.UseVisualStyleBackColor = true;
            this.chkChan7.CheckedChanged += new System.EventHandler(this.chkChan7_CheckedChanged);
            // 
            // chkChan6
            // 
            this.chkChan6.AutoSize = true;
            this.chkChan6.Location = new System.Drawing.Point(8, 79);
            this.chkChan6.Name = "chkChan6";
            this.chkChan6.Size = new System.Drawing.Size(55, 17);
            this.chkChan6.TabIndex = 5;
            this.chkChan6.Text = "L2->N";
            this.chkChan6.UseVisualStyleBackColor = true;
            this.chkChan6.CheckedChanged += new System.EventHandler(this.chkChan6_CheckedChanged);
            // 
            // chkChan5
            // 
            this.chkChan5.AutoSize = true;
            this.chkChan5.Location = new System.Drawing.Point(69, 19);
            this.chkChan5.Name = "chkChan5";
            this.chkChan5.Size = new System.Drawing.Size(59, 17);
            this.chkChan5.TabIndex = 4;
            this.chkChan5.Text = "L2->L3";
            this.chkChan5.UseVisualStyleBackColor = true;
            this.chkChan5.CheckedChanged += new System.EventHandler(this.chkChan5_CheckedChanged);
            // 
            // chkChan4
            // 
            this.chkChan4.AutoSize = true;
            this.chkChan4.Location = new System.Drawing.Point(8, 99);
            this.chkChan4.Name = "chkChan4";
            this.chkChan4.Size = new System.Drawing.Size(55, 17);
            this.chkChan4.TabIndex = 3;
            this.chkChan4.Text = "L1->G";
            this.chkChan4.UseVisualStyleBackColor = true;
            this.chkChan4.CheckedChanged += new System.EventHandler(this.chkChan4_CheckedChanged);
            // 
            // chkChan3
            // 
            this.chkChan3.AutoSize = true;
            this.chkChan3.Location = new System.Drawing.Point(8, 59);
            this.chkChan3.Name = "chkChan3";
            this.chkChan3.Size = new System.Drawing.Size(55, 17);
            this.chkChan3.TabIndex = 2;
            this.chkChan3.Text = "L1->N";
            this.chkChan3.UseVisualStyleBackColor = true;
            this.chkChan3.CheckedChanged += new System.EventHandler(this.chkChan3_CheckedChanged);
            // 
            // chkChan2
            // 
            this.chkChan2.AutoSize = true;
            this.chkChan2.Location = new System.Drawing.Point(8, 39);
            this.chkChan2.Name = "chkChan2";
            this.chkChan2.Size = new System.Drawing.Size(59, 17);
            this.chkChan2.TabIndex = 1;
            this.chkChan2.Text = "L3->L1";
            this.chkChan2.UseVisualStyleBackColor = true;
            this.chkChan2.CheckedChanged += new System.EventHandler(this.chkChan2_CheckedChanged);
            // 
            // chkChan1
            // 
            this.chkChan1.AutoSize = true;
            this.chkChan1.Location = new System.Drawing.Point(8, 19);
            this.chkChan1.Name = "chkChan1";
            this.chkChan1.Size = new System.Drawing.Size(59, 17);
            this.chkChan1.TabIndex = 0;
            this.chkChan1.Text = "L1->L2";
            this.chkChan1.UseVisualStyleBackColor = true;
            this.chkChan1.CheckedChanged += new System.EventHandler(this.chkChan1_CheckedChanged);
            // 
            // grpFilters
            // 
            this.grpFilters.Controls.Add(this.labZoomEnd);
            this.grpFilters.Controls.Add(this.chkDateTimeFilter);
            this.grpFilters.Controls.Add(this.gbChannels);
            this.grpFilters.Controls.Add(this.butSetAll);
            this.grpFilters.Controls.Add(this.dtZoomStart);
            this.grpFilters.Controls.Add(this.butSetZoom);
            this.grpFilters.Controls.Add(this.dtZoomEnd);
            this.grpFilters.Controls.Add(this.labZoomStart);
            this.grpFilters.Location = new System.Drawing.Point(25, 534);
            this.grpFilters.Name = "grpFilters";
            this.grpFilters.Size = new System.Drawing.Size(315, 162);
            this.grpFilters.TabIndex = 65;
            this.grpFilters.TabStop = false;
            this.grpFilters.Text = "Filters:";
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
            this.butCapture.Location = new System.Drawing.Point(674, 405);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 28;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // Transients
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(787, 707);
            this.Controls.Add(this.grpFilters);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.grpDisplay);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butHFResetZoom);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.butFreqAnalysis);
            this.Controls.Add(this.butFreqVolts);
            this.Controls.Add(this.butViewData);
            this.Controls.Add(this.butLFResetZoom);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.c1Combo1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Transients";
            this.Text = "Transients";
            this.Activated += new System.EventHandler(this.Transients_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Transients_FormClosing);
            this.Load += new System.EventHandler(this.Transients_Load);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Transients_Scroll);
            this.SizeChanged += new System.EventHandler(this.Transients_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.Transients_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Transients_Paint);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Transients_MouseDoubleClick);
            this.Resize += new System.EventHandler(this.Transients_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.grpDisplay.ResumeLayout(false);
            this.grpDisplay.PerformLayout();
            this.gbChannels.ResumeLayout(false);
            this.gbChannels.PerformLayout();
            this.grpFilters.ResumeLayout(false);
            this.grpFilters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1List.C1Combo c1Combo1;
        private C1.Win.C1Chart.C1Chart c1Chart2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butViewData;
        private System.Windows.Forms.Button butHFResetZoom;
        private System.Windows.Forms.Button butLFResetZoom;
        private System.Windows.Forms.Button butFreqAnalysis;
        private System.Windows.Forms.Button butFreqVolts;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private CalreRen.PictureButton butCapture;
        private System.Windows.Forms.ComboBox cmbHFMode;
        private System.Windows.Forms.Label labHFMode;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labDateTime;
        private System.Windows.Forms.Label labEventID;
        private System.Windows.Forms.GroupBox grpDisplay;
        private System.Windows.Forms.CheckBox chkCurrent;
        private System.Windows.Forms.CheckBox chkSine;
        private System.Windows.Forms.Label labDur;
        private System.Windows.Forms.Label labPeak;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox AnnotEdit2;
        private System.Windows.Forms.TextBox AnnotEdit;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.CheckBox chkInvCurrent;
        private System.Windows.Forms.CheckBox chkDateTimeFilter;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;
        private System.Windows.Forms.GroupBox gbChannels;
        private System.Windows.Forms.CheckBox chkChan10;
        private System.Windows.Forms.CheckBox chkChan9;
        private System.Windows.Forms.CheckBox chkChan8;
        private System.Windows.Forms.CheckBox chkChan7;
        private System.Windows.Forms.CheckBox chkChan6;
        private System.Windows.Forms.CheckBox chkChan5;
        private System.Windows.Forms.CheckBox chkChan4;
        private System.Windows.Forms.CheckBox chkChan3;
        private System.Windows.Forms.CheckBox chkChan2;
        private System.Windows.Forms.CheckBox chkChan1;
        private System.Windows.Forms.GroupBox grpFilters;
    }
}
