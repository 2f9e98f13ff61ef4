using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using C1.Win.C1Chart;
using CalreRen;

namespace SiteAnalyzer {
    partial class WaveformsNewChart
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaveformsNewChart));
            this.labHeading = new System.Windows.Forms.Label();
            this.grpCheckData = new System.Windows.Forms.GroupBox();
            this.butCheckAll = new System.Windows.Forms.Button();
            this.txtCheckAll = new System.Windows.Forms.TextBox();
            this.txtCheckData = new System.Windows.Forms.TextBox();
            this.butCheckData = new System.Windows.Forms.Button();
            this.grpFieldNotes = new System.Windows.Forms.GroupBox();
            this.chkDisplayFN = new System.Windows.Forms.CheckBox();
            this.txtFieldNote = new System.Windows.Forms.TextBox();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.chkDateTimeFilter = new System.Windows.Forms.CheckBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.butCapture = new CalreRen.PictureButton();
            this.butPrint = new System.Windows.Forms.Button();
            this.butExport = new System.Windows.Forms.Button();
            this.labDateTime = new System.Windows.Forms.Label();
            this.cmbSnapshotID = new C1.Win.C1List.C1Combo();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.c1Chart4 = new C1.Win.C1Chart.C1Chart();
            this.c1Chart3 = new C1.Win.C1Chart.C1Chart();
            this.c1Chart2 = new C1.Win.C1Chart.C1Chart();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.labDateTime2 = new System.Windows.Forms.Label();
            this.labEventID = new System.Windows.Forms.Label();
            this.labFieldNote = new System.Windows.Forms.Label();
            this.labSnapshotID = new System.Windows.Forms.Label();
            this.grpZoom = new System.Windows.Forms.GroupBox();
            this.cmbZoomMode = new System.Windows.Forms.ComboBox();
            this.labZoomMode = new System.Windows.Forms.Label();
            this.butZoomForward4 = new System.Windows.Forms.Button();
            this.butZoomBack4 = new System.Windows.Forms.Button();
            this.butResetZoom4 = new System.Windows.Forms.Button();
            this.butZoomForward3 = new System.Windows.Forms.Button();
            this.butZoomBack3 = new System.Windows.Forms.Button();
            this.butResetZoom3 = new System.Windows.Forms.Button();
            this.butZoomForward2 = new System.Windows.Forms.Button();
            this.butZoomBack2 = new System.Windows.Forms.Button();
            this.butResetZoom2 = new System.Windows.Forms.Button();
            this.butZoomForward1 = new System.Windows.Forms.Button();
            this.butZoomBack1 = new System.Windows.Forms.Button();
            this.butResetZoom1 = new System.Windows.Forms.Button();
            this.chkFullCycleRMS = new System.Windows.Forms.CheckBox();
            this.grpPageDef = new System.Windows.Forms.GroupBox();
            this.butDeletePageDef = new System.Windows.Forms.Button();
            this.butNewChart = new System.Windows.Forms.Button();
            this.butEditChart = new System.Windows.Forms.Button();
            this.cmbPageDefs = new System.Windows.Forms.ComboBox();
            this.grpChannels = new System.Windows.Forms.GroupBox();
            this.chkFreqComp = new System.Windows.Forms.CheckBox();
            this.grpInvCurr = new System.Windows.Forms.GroupBox();
            this.chkGndInv = new System.Windows.Forms.CheckBox();
            this.chkL1Inv = new System.Windows.Forms.CheckBox();
            this.chkNeuInv = new System.Windows.Forms.CheckBox();
            this.chkL2Inv = new System.Windows.Forms.CheckBox();
            this.chkL3Inv = new System.Windows.Forms.CheckBox();
            this.grpCheckData.SuspendLayout();
            this.grpFieldNotes.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSnapshotID)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.grpZoom.SuspendLayout();
            this.grpPageDef.SuspendLayout();
            this.grpChannels.SuspendLayout();
            this.grpInvCurr.SuspendLayout();
            this.SuspendLayout();
            // 
            // labHeading
            // 
            this.labHeading.AutoSize = true;
            this.labHeading.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHeading.Location = new System.Drawing.Point(192, 6);
            this.labHeading.Name = "labHeading";
            this.labHeading.Size = new System.Drawing.Size(301, 37);
            this.labHeading.TabIndex = 4;
            this.labHeading.Text = "Waveform Capture";
            this.labHeading.UseMnemonic = false;
            // 
            // grpCheckData
            // 
            this.grpCheckData.BackColor = System.Drawing.SystemColors.Control;
            this.grpCheckData.Controls.Add(this.butCheckAll);
            this.grpCheckData.Controls.Add(this.txtCheckAll);
            this.grpCheckData.Controls.Add(this.txtCheckData);
            this.grpCheckData.Controls.Add(this.butCheckData);
            this.grpCheckData.Location = new System.Drawing.Point(12, 465);
            this.grpCheckData.Name = "grpCheckData";
            this.grpCheckData.Size = new System.Drawing.Size(153, 81);
            this.grpCheckData.TabIndex = 29;
            this.grpCheckData.TabStop = false;
            this.grpCheckData.Text = "CheckData";
            // 
            // butCheckAll
            // 
            this.butCheckAll.BackColor = System.Drawing.SystemColors.Control;
            this.butCheckAll.Location = new System.Drawing.Point(10, 46);
            this.butCheckAll.Name = "butCheckAll";
            this.butCheckAll.Size = new System.Drawing.Size(85, 23);
            this.butCheckAll.TabIndex = 19;
            this.butCheckAll.Text = "Check All";
            this.butCheckAll.UseVisualStyleBackColor = false;
            this.butCheckAll.Click += new System.EventHandler(this.butCheckAll_Click);
            // 
            // txtCheckAll
            // 
            this.txtCheckAll.BackColor = System.Drawing.SystemColors.Window;
            this.txtCheckAll.Location = new System.Drawing.Point(98, 49);
            this.txtCheckAll.Name = "txtCheckAll";
            this.txtCheckAll.ReadOnly = true;
            this.txtCheckAll.Size = new System.Drawing.Size(45, 20);
            this.txtCheckAll.TabIndex = 18;
            this.txtCheckAll.TabStop = false;
            // 
            // txtCheckData
            // 
            this.txtCheckData.BackColor = System.Drawing.SystemColors.Window;
            this.txtCheckData.Location = new System.Drawing.Point(98, 20);
            this.txtCheckData.Name = "txtCheckData";
            this.txtCheckData.ReadOnly = true;
            this.txtCheckData.Size = new System.Drawing.Size(45, 20);
            this.txtCheckData.TabIndex = 16;
            this.txtCheckData.TabStop = false;
            // 
            // butCheckData
            // 
            this.butCheckData.BackColor = System.Drawing.SystemColors.Control;
            this.butCheckData.Location = new System.Drawing.Point(10, 19);
            this.butCheckData.Name = "butCheckData";
            this.butCheckData.Size = new System.Drawing.Size(85, 23);
            this.butCheckData.TabIndex = 15;
            this.butCheckData.Text = "Check";
            this.butCheckData.UseVisualStyleBackColor = false;
            this.butCheckData.Click += new System.EventHandler(this.butCheckData_Click);
            // 
            // grpFieldNotes
            // 
            this.grpFieldNotes.Controls.Add(this.chkDisplayFN);
            this.grpFieldNotes.Controls.Add(this.txtFieldNote);
            this.grpFieldNotes.Location = new System.Drawing.Point(197, 446);
            this.grpFieldNotes.Name = "grpFieldNotes";
            this.grpFieldNotes.Size = new System.Drawing.Size(195, 100);
            this.grpFieldNotes.TabIndex = 67;
            this.grpFieldNotes.TabStop = false;
            this.grpFieldNotes.Text = "Field Notes:";
            // 
            // chkDisplayFN
            // 
            this.chkDisplayFN.AutoSize = true;
            this.chkDisplayFN.Location = new System.Drawing.Point(68, 80);
            this.chkDisplayFN.Name = "chkDisplayFN";
            this.chkDisplayFN.Size = new System.Drawing.Size(60, 17);
            this.chkDisplayFN.TabIndex = 1;
            this.chkDisplayFN.Text = "Display";
            this.chkDisplayFN.UseVisualStyleBackColor = true;
            this.chkDisplayFN.CheckedChanged += new System.EventHandler(this.chkDisplayFN_CheckedChanged);
            // 
            // txtFieldNote
            // 
            this.txtFieldNote.Location = new System.Drawing.Point(7, 15);
            this.txtFieldNote.Multiline = true;
            this.txtFieldNote.Name = "txtFieldNote";
            this.txtFieldNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFieldNote.Size = new System.Drawing.Size(182, 62);
            this.txtFieldNote.TabIndex = 0;
            this.txtFieldNote.TextChanged += new System.EventHandler(this.txtFieldNote_TextChanged);
            this.txtFieldNote.Enter += new System.EventHandler(this.txtFieldNote_Enter);
            this.txtFieldNote.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFieldNote_KeyPress);
            this.txtFieldNote.Leave += new System.EventHandler(this.txtFieldNote_Leave);
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.chkDateTimeFilter);
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(425, 446);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 100);
            this.grpZoomSettings.TabIndex = 68;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Date/Time Range:";
            // 
            // chkDateTimeFilter
            // 
            this.chkDateTimeFilter.AutoSize = true;
            this.chkDateTimeFilter.Location = new System.Drawing.Point(10, 22);
            this.chkDateTimeFilter.Name = "chkDateTimeFilter";
            this.chkDateTimeFilter.Size = new System.Drawing.Size(59, 17);
            this.chkDateTimeFilter.TabIndex = 6;
            this.chkDateTimeFilter.Text = "Enable";
            this.chkDateTimeFilter.UseVisualStyleBackColor = true;
            this.chkDateTimeFilter.CheckedChanged += new System.EventHandler(this.chkDateTimeFilter_CheckedChanged);
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(174, 68);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 5;
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(174, 41);
            this.butSetZoom.Name = "butSetZoom";
            this.butSetZoom.Size = new System.Drawing.Size(35, 23);
            this.butSetZoom.TabIndex = 4;
            this.butSetZoom.Text = "Set";
            this.butSetZoom.UseVisualStyleBackColor = true;
            this.butSetZoom.Click += new System.EventHandler(this.butSetZoom_Click);
            // 
            // labZoomEnd
            // 
            this.labZoomEnd.AutoSize = true;
            this.labZoomEnd.Location = new System.Drawing.Point(9, 71);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 3;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(6, 46);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 2;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(38, 68);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 1;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(38, 43);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 0;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
            // 
            // butCapture
            // 
            this.butCapture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.butCapture.ButtonDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butCapture.ButtonImage = global::SiteAnalyzer.Properties.Resources.j0441489;
            this.butCapture.ButtonScalling = new System.Drawing.Size(24, 24);
            this.butCapture.ButtonText = "";
            this.butCapture.Dock = System.Windows.Forms.DockStyle.None;
            this.butCapture.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.butCapture.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.butCapture.LastFileName = "";
            this.butCapture.Location = new System.Drawing.Point(783, 351);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 71;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(762, 321);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 73;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(762, 292);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(75, 23);
            this.butExport.TabIndex = 72;
            this.butExport.Text = "Export...";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // labDateTime
            // 
            this.labDateTime.AutoSize = true;
            this.labDateTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDateTime.Location = new System.Drawing.Point(620, 55);
            this.labDateTime.Name = "labDateTime";
            this.labDateTime.Size = new System.Drawing.Size(35, 14);
            this.labDateTime.TabIndex = 70;
            this.labDateTime.Text = "label6";
            this.labDateTime.DoubleClick += new System.EventHandler(this.labDateTime_DoubleClick);
            // 
            // cmbSnapshotID
            // 
            this.cmbSnapshotID.AddItemSeparator = ';';
            this.cmbSnapshotID.AutoCompletion = true;
            this.cmbSnapshotID.Caption = "";
            this.cmbSnapshotID.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cmbSnapshotID.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cmbSnapshotID.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cmbSnapshotID.EditorFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSnapshotID.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbSnapshotID.Images.Add(((System.Drawing.Image)(resources.GetObject("cmbSnapshotID.Images"))));
            this.cmbSnapshotID.LimitToList = true;
            this.cmbSnapshotID.Location = new System.Drawing.Point(601, 30);
            this.cmbSnapshotID.MatchEntryTimeout = ((long)(2000));
            this.cmbSnapshotID.MaxDropDownItems = ((short)(5));
            this.cmbSnapshotID.MaxLength = 32767;
            this.cmbSnapshotID.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cmbSnapshotID.Name = "cmbSnapshotID";
            this.cmbSnapshotID.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cmbSnapshotID.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cmbSnapshotID.Size = new System.Drawing.Size(123, 21);
            this.cmbSnapshotID.TabIndex = 69;
            this.cmbSnapshotID.FormatText += new C1.Win.C1List.FormatTextEventHandler(this.cmbSnapshotID_FormatText);
            this.cmbSnapshotID.UnboundColumnFetch += new C1.Win.C1List.UnboundColumnFetchEventHandler(this.cmbSnapshotID_UnboundColumnFetch);
            this.cmbSnapshotID.SelectedValueChanged += new System.EventHandler(this.cmbSnapshotID_SelectedValueChanged);
            this.cmbSnapshotID.PropBag = resources.GetString("cmbSnapshotID.PropBag");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.c1Chart4);
            this.panel1.Controls.Add(this.c1Chart3);
            this.panel1.Controls.Add(this.c1Chart2);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.labDateTime2);
            this.panel1.Controls.Add(this.labEventID);
            this.panel1.Controls.Add(this.labFieldNote);
            this.panel1.Controls.Add(this.labHeading);
            this.panel1.Location = new System.Drawing.Point(12, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(583, 434);
            this.panel1.TabIndex = 74;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // AnnotEdit
            // 
            this.AnnotEdit.AcceptsReturn = true;
            this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnotEdit.Location = new System.Drawing.Point(499, 398);
            this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit.TabIndex = 78;
            this.AnnotEdit.Visible = false;
            this.AnnotEdit.WordWrap = false;
            this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
            this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
            this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
            // 
            // c1Chart4
            // 
            this.c1Chart4.BackColor = System.Drawing.Color.White;
            this.c1Chart4.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart4.Location = new System.Drawing.Point(10, 319);
            this.c1Chart4.Margin = new System.Windows.Forms.Padding(0);
            this.c1Chart4.Name = "c1Chart4";
            this.c1Chart4.PropBag = resources.GetString("c1Chart4.PropBag");
            this.c1Chart4.Size = new System.Drawing.Size(552, 79);
            this.c1Chart4.TabIndex = 82;
            this.c1Chart4.ToolTip.AutomaticDelay = 100;
            this.c1Chart4.ToolTip.AutoPopDelay = 15000;
            this.c1Chart4.ToolTip.Enabled = true;
            this.c1Chart4.ToolTip.InitialDelay = 100;
            this.c1Chart4.ToolTip.ReshowDelay = 20;
            this.c1Chart4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c1Chart4_KeyDown);
            // 
            // c1Chart3
            // 
            this.c1Chart3.BackColor = System.Drawing.Color.White;
            this.c1Chart3.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart3.Location = new System.Drawing.Point(10, 244);
            this.c1Chart3.Margin = new System.Windows.Forms.Padding(0);
            this.c1Chart3.Name = "c1Chart3";
            this.c1Chart3.PropBag = resources.GetString("c1Chart3.PropBag");
            this.c1Chart3.Size = new System.Drawing.Size(552, 69);
            this.c1Chart3.TabIndex = 81;
            this.c1Chart3.ToolTip.AutomaticDelay = 100;
            this.c1Chart3.ToolTip.AutoPopDelay = 15000;
            this.c1Chart3.ToolTip.Enabled = true;
            this.c1Chart3.ToolTip.InitialDelay = 100;
            this.c1Chart3.ToolTip.ReshowDelay = 20;
            this.c1Chart3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c1Chart4_KeyDown);
            // 
            // c1Chart2
            // 
            this.c1Chart2.BackColor = System.Drawing.Color.White;
            this.c1Chart2.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart2.Location = new System.Drawing.Point(10, 155);
            this.c1Chart2.Margin = new System.Windows.Forms.Padding(0);
            this.c1Chart2.Name = "c1Chart2";
            this.c1Chart2.PropBag = resources.GetString("c1Chart2.PropBag");
            this.c1Chart2.Size = new System.Drawing.Size(552, 81);
            this.c1Chart2.TabIndex = 80;
            this.c1Chart2.ToolTip.AutomaticDelay = 100;
            this.c1Chart2.ToolTip.AutoPopDelay = 15000;
            this.c1Chart2.ToolTip.Enabled = true;
            this.c1Chart2.ToolTip.InitialDelay = 100;
            this.c1Chart2.ToolTip.ReshowDelay = 20;
            this.c1Chart2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c1Chart4_KeyDown);
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.Color.White;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Location = new System.Drawing.Point(10, 66);
            this.c1Chart1.Margin = new System.Windows.Forms.Padding(0);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(552, 86);
            this.c1Chart1.TabIndex = 79;
            this.c1Chart1.ToolTip.AutomaticDelay = 100;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.ToolTip.ReshowDelay = 20;
            this.c1Chart1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c1Chart4_KeyDown);
            // 
            // labDateTime2
            // 
            this.labDateTime2.AutoSize = true;
            this.labDateTime2.Location = new System.Drawing.Point(7, 24);
            this.labDateTime2.Name = "labDateTime2";
            this.labDateTime2.Size = new System.Drawing.Size(56, 13);
            this.labDateTime2.TabIndex = 77;
            this.labDateTime2.Text = "DateTime:";
            // 
            // labEventID
            // 
            this.labEventID.AutoSize = true;
            this.labEventID.Location = new System.Drawing.Point(7, 6);
            this.labEventID.Name = "labEventID";
            this.labEventID.Size = new System.Drawing.Size(49, 13);
            this.labEventID.TabIndex = 76;
            this.labEventID.Text = "EventID:";
            // 
            // labFieldNote
            // 
            this.labFieldNote.AutoSize = true;
            this.labFieldNote.Location = new System.Drawing.Point(7, 42);
            this.labFieldNote.Name = "labFieldNote";
            this.labFieldNote.Size = new System.Drawing.Size(58, 13);
            this.labFieldNote.TabIndex = 75;
            this.labFieldNote.Text = "Field Note:";
            // 
            // labSnapshotID
            // 
            this.labSnapshotID.AutoSize = true;
            this.labSnapshotID.Location = new System.Drawing.Point(605, 6);
            this.labSnapshotID.Name = "labSnapshotID";
            this.labSnapshotID.Size = new System.Drawing.Size(52, 13);
            this.labSnapshotID.TabIndex = 75;
            this.labSnapshotID.Text = "Event ID:";
            // 
            // grpZoom
            // 
            this.grpZoom.Controls.Add(this.cmbZoomMode);
            this.grpZoom.Controls.Add(this.labZoomMode);
            this.grpZoom.Controls.Add(this.butZoomForward4);
            this.grpZoom.Controls.Add(this.butZoomBack4);
            this.grpZoom.Controls.Add(this.butResetZoom4);
            this.grpZoom.Controls.Add(this.butZoomForward3);
            this.grpZoom.Controls.Add(this.butZoomBack3);
            this.grpZoom.Controls.Add(this.butResetZoom3);
            this.grpZoom.Controls.Add(this.butZoomForward2);
            this.grpZoom.Controls.Add(this.butZoomBack2);
            this.grpZoom.Controls.Add(this.butResetZoom2);
            this.grpZoom.Controls.Add(this.butZoomForward1);
            this.grpZoom.Controls.Add(this.butZoomBack1);
            this.grpZoom.Controls.Add(this.butResetZoom1);
            this.grpZoom.Location = new System.Drawing.Point(739, 115);
            this.grpZoom.Name = "grpZoom";
            this.grpZoom.Size = new System.Drawing.Size(120, 148);
            this.grpZoom.TabIndex = 76;
            this.grpZoom.TabStop = false;
            this.grpZoom.Text = "Zoom";
            // 
            // cmbZoomMode
            // 
            this.cmbZoomMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZoomMode.FormattingEnabled = true;
            this.cmbZoomMode.Items.AddRange(new object[] {
            "Chart",
            "Page",
            "All Defs"});
            this.cmbZoomMode.Location = new System.Drawing.Point(39, 13);
            this.cmbZoomMode.Name = "cmbZoomMode";
            this.cmbZoomMode.Size = new System.Drawing.Size(72, 21);
            this.cmbZoomMode.TabIndex = 79;
            this.cmbZoomMode.SelectedIndexChanged += new System.EventHandler(this.cmbZoomMode_SelectedIndexChanged);
            // 
            // labZoomMode
            // 
            this.labZoomMode.AutoSize = true;
            this.labZoomMode.Location = new System.Drawing.Point(4, 17);
            this.labZoomMode.Name = "labZoomMode";
            this.labZoomMode.Size = new System.Drawing.Size(34, 13);
            this.labZoomMode.TabIndex = 78;
            this.labZoomMode.Text = "Mode";
            // 
            // butZoomForward4
            // 
            this.butZoomForward4.BackColor = System.Drawing.SystemColors.Control;
            this.butZoomForward4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward4.Location = new System.Drawing.Point(98, 117);
            this.butZoomForward4.Name = "butZoomForward4";
            this.butZoomForward4.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward4.TabIndex = 77;
            this.butZoomForward4.Text = ">";
            this.butZoomForward4.UseVisualStyleBackColor = false;
            this.butZoomForward4.Click += new System.EventHandler(this.butZoomForward4_Click);
            // 
            // butZoomBack4
            // 
            this.butZoomBack4.BackColor = System.Drawing.SystemColors.Control;
            this.butZoomBack4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack4.Location = new System.Drawing.Point(6, 117);
            this.butZoomBack4.Name = "butZoomBack4";
            this.butZoomBack4.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack4.TabIndex = 76;
            this.butZoomBack4.Text = "<";
            this.butZoomBack4.UseVisualStyleBackColor = false;
            this.butZoomBack4.Click += new System.EventHandler(this.butZoomBack4_Click);
            // 
            // butResetZoom4
            // 
            this.butResetZoom4.BackColor = System.Drawing.SystemColors.Control;
            this.butResetZoom4.Location = new System.Drawing.Point(23, 117);
            this.butResetZoom4.Name = "butResetZoom4";
            this.butResetZoom4.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom4.TabIndex = 75;
            this.butResetZoom4.Text = "Reset Zoom";
            this.butResetZoom4.UseVisualStyleBackColor = false;
            this.butResetZoom4.Click += new System.EventHandler(this.butResetZoom4_Click);
            // 
            // butZoomForward3
            // 
            this.butZoomForward3.BackColor = System.Drawing.SystemColors.Control;
            this.butZoomForward3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward3.Location = new System.Drawing.Point(98, 91);
            this.butZoomForward3.Name = "butZoomForward3";
            this.butZoomForward3.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward3.TabIndex = 74;
            this.butZoomForward3.Text = ">";
            this.butZoomForward3.UseVisualStyleBackColor = false;
            this.butZoomForward3.Click += new System.EventHandler(this.butZoomForward3_Click);
            // 
            // butZoomBack3
            // 
            this.butZoomBack3.BackColor = System.Drawing.SystemColors.Control;
            this.butZoomBack3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack3.Location = new System.Drawing.Point(6, 91);
            this.butZoomBack3.Name = "butZoomBack3";
            this.butZoomBack3.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack3.TabIndex = 73;
            this.butZoomBack3.Text = "<";
            this.butZoomBack3.UseVisualStyleBackColor = false;
            this.butZoomBack3.Click += new System.EventHandler(this.butZoomBack3_Click);
            // 
            // butResetZoom3
            // 
            this.butResetZoom3.BackColor = System.Drawing.SystemColors.Control;
            this.butResetZoom3.Location = new System.Drawing.Point(23, 91);
            this.butResetZoom3.Name = "butResetZoom3";
            this.butResetZoom3.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom3.TabIndex = 72;
            this.butResetZoom3.Text = "Reset Zoom";
            this.butResetZoom3.UseVisualStyleBackColor = false;
            this.butResetZoom3.Click += new System.EventHandler(this.butResetZoom3_Click);
            // 
            // butZoomForward2
            // 
            this.butZoomForward2.BackColor = System.Drawing.SystemColors.Control;
            this.butZoomForward2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward2.Location = new System.Drawing.Point(98, 65);
            this.butZoomForward2.Name = "butZoomForward2";
            this.butZoomForward2.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward2.TabIndex = 71;
            this.butZoomForward2.Text = ">";
            this.butZoomForward2.UseVisualStyleBackColor = false;
            this.butZoomForward2.Click += new System.EventHandler(this.butZoomForward2_Click);
            // 
            // butZoomBack2
            // 
            this.butZoomBack2.BackColor = System.Drawing.SystemColors.Control;
            this.butZoomBack2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack2.Location = new System.Drawing.Point(6, 65);
            this.butZoomBack2.Name = "butZoomBack2";
            this.butZoomBack2.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack2.TabIndex = 70;
            this.butZoomBack2.Text = "<";
            this.butZoomBack2.UseVisualStyleBackColor = false;
            this.butZoomBack2.Click += new System.EventHandler(this.butZoomBack2_Click);
            // 
            // butResetZoom2
            // 
            this.butResetZoom2.BackColor = System.Drawing.SystemColors.Control;
            this.butResetZoom2.Location = new System.Drawing.Point(23, 65);
            this.butResetZoom2.Name = "butResetZoom2";
            this.butResetZoom2.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom2.TabIndex = 69;
            this.butResetZoom2.Text = "Reset Zoom";
            this.butResetZoom2.UseVisualStyleBackColor = false;
            this.butResetZoom2.Click += new System.EventHandler(this.butResetZoom2_Click);
            // 
            // butZoomForward1
            // 
            this.butZoomForward1.BackColor = System.Drawing.SystemColors.Control;
            this.butZoomForward1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward1.Location = new System.Drawing.Point(98, 39);
            this.butZoomForward1.Name = "butZoomForward1";
            this.butZoomForward1.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward1.TabIndex = 68;
            this.butZoomForward1.Text = ">";
            this.butZoomForward1.UseVisualStyleBackColor = false;
            this.butZoomForward1.Click += new System.EventHandler(this.butZoomForward1_Click);
            // 
            // butZoomBack1
            // 
            this.butZoomBack1.BackColor = System.Drawing.SystemColors.Control;
            this.butZoomBack1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack1.Location = new System.Drawing.Point(6, 39);
            this.butZoomBack1.Name = "butZoomBack1";
            this.butZoomBack1.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack1.TabIndex = 67;
            this.butZoomBack1.Text = "<";
            this.butZoomBack1.UseVisualStyleBackColor = false;
            this.butZoomBack1.Click += new System.EventHandler(this.butZoomBack1_Click);
            // 
            // butResetZoom1
            // 
            this.butResetZoom1.BackColor = System.Drawing.SystemColors.Control;
            this.butResetZoom1.Location = new System.Drawing.Point(23, 39);
            this.butResetZoom1.Name = "butResetZoom1";
            this.butResetZoom1.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom1.TabIndex = 66;
            this.butResetZoom1.Text = "Reset Zoom";
            this.butResetZoom1.UseVisualStyleBackColor = false;
            this.butResetZoom1.Click += new System.EventHandler(this.butResetZoom1_Click);
            // 
            // chkFullCycleRMS
            // 
            this.chkFullCycleRMS.AutoSize = true;
            this.chkFullCycleRMS.Location = new System.Drawing.Point(12, 103);
            this.chkFullCycleRMS.Name = "chkFullCycleRMS";
            this.chkFullCycleRMS.Size = new System.Drawing.Size(105, 17);
            this.chkFullCycleRMS.TabIndex = 77;
            this.chkFullCycleRMS.Text = "Full Cycle VRMS";
            this.chkFullCycleRMS.UseVisualStyleBackColor = true;
            this.chkFullCycleRMS.CheckedChanged += new System.EventHandler(this.chkFullCycleRMS_CheckedChanged);
            // 
            // grpPageDef
            // 
            this.grpPageDef.Controls.Add(this.butDeletePageDef);
            this.grpPageDef.Controls.Add(this.butNewChart);
            this.grpPageDef.Controls.Add(this.butEditChart);
            this.grpPageDef.Controls.Add(this.cmbPageDefs);
            this.grpPageDef.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpPageDef.Location = new System.Drawing.Point(601, 72);
            this.grpPageDef.Name = "grpPageDef";
            this.grpPageDef.Size = new System.Drawing.Size(123, 105);
            this.grpPageDef.TabIndex = 78;
            this.grpPageDef.TabStop = false;
            this.grpPageDef.Text = "Page Def:";
            // 
            // butDeletePageDef
            // 
            this.butDeletePageDef.Location = new System.Drawing.Point(26, 74);
            this.butDeletePageDef.Name = "butDeletePageDef";
            this.butDeletePageDef.Size = new System.Drawing.Size(75, 23);
            this.butDeletePageDef.TabIndex = 67;
            this.butDeletePageDef.Text = "Delete";
            this.butDeletePageDef.UseVisualStyleBackColor = true;
            this.butDeletePageDef.Click += new System.EventHandler(this.butDeletePageDef_Click);
            // 
            // butNewChart
            // 
            this.butNewChart.Location = new System.Drawing.Point(70, 45);
            this.butNewChart.Name = "butNewChart";
            this.butNewChart.Size = new System.Drawing.Size(47, 23);
            this.butNewChart.TabIndex = 66;
            this.butNewChart.Text = "New...";
            this.butNewChart.UseVisualStyleBackColor = true;
            this.butNewChart.Click += new System.EventHandler(this.butNewChart_Click);
            // 
            // butEditChart
            // 
            this.butEditChart.Location = new System.Drawing.Point(9, 45);
            this.butEditChart.Name = "butEditChart";
            this.butEditChart.Size = new System.Drawing.Size(47, 23);
            this.butEditChart.TabIndex = 65;
            this.butEditChart.Text = "Edit...";
            this.butEditChart.UseVisualStyleBackColor = true;
            this.butEditChart.Click += new System.EventHandler(this.butEditChart_Click);
            // 
            // cmbPageDefs
            // 
            this.cmbPageDefs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPageDefs.FormattingEnabled = true;
            this.cmbPageDefs.Location = new System.Drawing.Point(9, 16);
            this.cmbPageDefs.Name = "cmbPageDefs";
            this.cmbPageDefs.Size = new System.Drawing.Size(108, 22);
            this.cmbPageDefs.Sorted = true;
            this.cmbPageDefs.TabIndex = 64;
            this.cmbPageDefs.DropDown += new System.EventHandler(this.cmbPageDefs_DropDown);
            this.cmbPageDefs.SelectedIndexChanged += new System.EventHandler(this.cmbPageDefs_SelectedIndexChanged);
            this.cmbPageDefs.Click += new System.EventHandler(this.cmbPageDefs_Click);
            // 
            // grpChannels
            // 
            this.grpChannels.Controls.Add(this.chkFreqComp);
            this.grpChannels.Controls.Add(this.grpInvCurr);
            this.grpChannels.Controls.Add(this.chkFullCycleRMS);
            this.grpChannels.Location = new System.Drawing.Point(601, 225);
            this.grpChannels.Name = "grpChannels";
            this.grpChannels.Size = new System.Drawing.Size(123, 149);
            this.grpChannels.TabIndex = 79;
            this.grpChannels.TabStop = false;
            this.grpChannels.Text = "Channels";
            // 
            // chkFreqComp
            // 
            this.chkFreqComp.AutoSize = true;
            this.chkFreqComp.Location = new System.Drawing.Point(12, 124);
            this.chkFreqComp.Name = "chkFreqComp";
            this.chkFreqComp.Size = new System.Drawing.Size(83, 17);
            this.chkFreqComp.TabIndex = 81;
            this.chkFreqComp.Text = "Freq. Comp.";
            this.chkFreqComp.UseVisualStyleBackColor = true;
            this.chkFreqComp.CheckedChanged += new System.EventHandler(this.chkFreqComp_CheckedChanged);
            // 
            // grpInvCurr
            // 
            this.grpInvCurr.Controls.Add(this.chkGndInv);
            this.grpInvCurr.Controls.Add(this.chkL1Inv);
            this.grpInvCurr.Controls.Add(this.chkNeuInv);
            this.grpInvCurr.Controls.Add(this.chkL2Inv);
            this.grpInvCurr.Controls.Add(this.chkL3Inv);
            this.grpInvCurr.Location = new System.Drawing.Point(9, 15);
            this.grpInvCurr.Name = "grpInvCurr";
            this.grpInvCurr.Size = new System.Drawing.Size(106, 84);
            this.grpInvCurr.TabIndex = 80;
            this.grpInvCurr.TabStop = false;
            this.grpInvCurr.Text = "Inv Current";
            // 
            // chkGndInv
            // 
            this.chkGndInv.AutoSize = true;
            this.chkGndInv.Location = new System.Drawing.Point(51, 37);
            this.chkGndInv.Name = "chkGndInv";
            this.chkGndInv.Size = new System.Drawing.Size(46, 17);
            this.chkGndInv.TabIndex = 83;
            this.chkGndInv.Text = "Gnd";
            this.chkGndInv.UseVisualStyleBackColor = true;
            this.chkGndInv.CheckedChanged += new System.EventHandler(this.chkGndInv_CheckedChanged);
            // 
            // chkL1Inv
            // 
            this.chkL1Inv.AutoSize = true;
            this.chkL1Inv.Location = new System.Drawing.Point(7, 16);
            this.chkL1Inv.Name = "chkL1Inv";
            this.chkL1Inv.Size = new System.Drawing.Size(38, 17);
            this.chkL1Inv.TabIndex = 79;
            this.chkL1Inv.Text = "L1";
            this.chkL1Inv.UseVisualStyleBackColor = true;
            this.chkL1Inv.CheckedChanged += new System.EventHandler(this.chkL1Inv_CheckedChanged);
            // 
            // chkNeuInv
            // 
            this.chkNeuInv.AutoSize = true;
            this.chkNeuInv.Location = new System.Drawing.Point(51, 16);
            this.chkNeuInv.Name = "chkNeuInv";
            this.chkNeuInv.Size = new System.Drawing.Size(46, 17);
            this.chkNeuInv.TabIndex = 82;
            this.chkNeuInv.Text = "Neu";
            this.chkNeuInv.UseVisualStyleBackColor = true;
            this.chkNeuInv.CheckedChanged += new System.EventHandler(this.chkNeuInv_CheckedChanged);
            // 
            // chkL2Inv
            // 
            this.chkL2Inv.AutoSize = true;
            this.chkL2Inv.Location = new System.Drawing.Point(7, 37);
            this.chkL2Inv.Name = "chkL2Inv";
            this.chkL2Inv.Size = new System.Drawing.Size(38, 17);
            this.chkL2Inv.TabIndex = 80;
            this.chkL2Inv.Text = "L2";
            this.chkL2Inv.UseVisualStyleBackColor = true;
            this.chkL2Inv.CheckedChanged += new System.EventHandler(this.chkL2Inv_CheckedChanged);
            // 
            // chkL3Inv
            // 
            this.chkL3Inv.AutoSize = true;
            this.chkL3Inv.Location = new System.Drawing.Point(7, 60);
            this.chkL3Inv.Name = "chkL3Inv";
            this.chkL3Inv.Size = new System.Drawing.Size(38, 17);
            this.chkL3Inv.TabIndex = 81;
            this.chkL3Inv.Text = "L3";
            this.chkL3Inv.UseVisualStyleBackColor = true;
            this.chkL3Inv.CheckedChanged += new System.EventHandler(this.chkL3Inv_CheckedChanged);
            // 
            // WaveformsNewChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(868, 579);
            this.Controls.Add(this.grpChannels);
            this.Controls.Add(this.grpPageDef);
            this.Controls.Add(this.grpZoom);
            this.Controls.Add(this.labSnapshotID);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.labDateTime);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.cmbSnapshotID);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.grpFieldNotes);
            this.Controls.Add(this.grpCheckData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WaveformsNewChart";
            this.Text = "WaveformsNewChart";
            this.Activated += new System.EventHandler(this.WaveformsNewChart_Activated);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WaveformsNewChart_Paint);
            this.Resize += new System.EventHandler(this.WaveformsNewChart_Resize);
            this.grpCheckData.ResumeLayout(false);
            this.grpCheckData.PerformLayout();
            this.grpFieldNotes.ResumeLayout(false);
            this.grpFieldNotes.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSnapshotID)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.grpZoom.ResumeLayout(false);
            this.grpZoom.PerformLayout();
            this.grpPageDef.ResumeLayout(false);
            this.grpChannels.ResumeLayout(false);
            this.grpChannels.PerformLayout();
            this.grpInvCurr.ResumeLayout(false);
            this.grpInvCurr.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
