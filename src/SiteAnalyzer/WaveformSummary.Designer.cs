namespace SiteAnalyzer
{
    partial class WaveformSummary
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
            this.labHeading = new System.Windows.Forms.Label();
            this.gbFilters = new System.Windows.Forms.GroupBox();
            this.chkDateTimeFilter = new System.Windows.Forms.CheckBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.gbColumns = new System.Windows.Forms.GroupBox();
            this.labSizeKVA = new System.Windows.Forms.Label();
            this.chkFieldNote = new System.Windows.Forms.CheckBox();
            this.edSizeKVA = new System.Windows.Forms.TextBox();
            this.chkFreq = new System.Windows.Forms.CheckBox();
            this.chkPGDev = new System.Windows.Forms.CheckBox();
            this.chkPPDev = new System.Windows.Forms.CheckBox();
            this.chkTotalKWPer = new System.Windows.Forms.CheckBox();
            this.chkTotalKVAPer = new System.Windows.Forms.CheckBox();
            this.chkTotalKW = new System.Windows.Forms.CheckBox();
            this.chkTotalKVA = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbSummarySource = new System.Windows.Forms.ComboBox();
            this.gridWaveforms = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.butExport = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.grpCompute = new System.Windows.Forms.GroupBox();
            this.chkFreqComp = new System.Windows.Forms.CheckBox();
            this.chkCompFullCycle = new System.Windows.Forms.CheckBox();
            this.butComputeSummary = new System.Windows.Forms.Button();
            this.gbFilters.SuspendLayout();
            this.gbColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWaveforms)).BeginInit();
            this.grpCompute.SuspendLayout();
            this.SuspendLayout();
            // 
            // labHeading
            // 
            this.labHeading.AutoSize = true;
            this.labHeading.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHeading.Location = new System.Drawing.Point(188, 8);
            this.labHeading.Name = "labHeading";
            this.labHeading.Size = new System.Drawing.Size(324, 37);
            this.labHeading.TabIndex = 3;
            this.labHeading.Text = "Waveform Summary";
            // 
            // gbFilters
            // 
            this.gbFilters.Controls.Add(this.chkDateTimeFilter);
            this.gbFilters.Controls.Add(this.butSetAll);
            this.gbFilters.Controls.Add(this.butSetZoom);
            this.gbFilters.Controls.Add(this.labZoomEnd);
            this.gbFilters.Controls.Add(this.labZoomStart);
            this.gbFilters.Controls.Add(this.dtZoomEnd);
            this.gbFilters.Controls.Add(this.dtZoomStart);
            this.gbFilters.Location = new System.Drawing.Point(37, 468);
            this.gbFilters.Name = "gbFilters";
            this.gbFilters.Size = new System.Drawing.Size(182, 119);
            this.gbFilters.TabIndex = 4;
            this.gbFilters.TabStop = false;
            this.gbFilters.Text = "Filters";
            // 
            // chkDateTimeFilter
            // 
            this.chkDateTimeFilter.AutoSize = true;
            this.chkDateTimeFilter.Location = new System.Drawing.Point(12, 18);
            this.chkDateTimeFilter.Name = "chkDateTimeFilter";
            this.chkDateTimeFilter.Size = new System.Drawing.Size(77, 17);
            this.chkDateTimeFilter.TabIndex = 29;
            this.chkDateTimeFilter.Text = "Date/Time";
            this.chkDateTimeFilter.UseVisualStyleBackColor = true;
            this.chkDateTimeFilter.CheckedChanged += new System.EventHandler(this.chkDateTimeFilter_CheckedChanged);
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(38, 88);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(35, 23);
            this.butSetAll.TabIndex = 28;
            this.butSetAll.Text = "All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(78, 88);
            this.butSetZoom.Name = "butSetZoom";
            this.butSetZoom.Size = new System.Drawing.Size(35, 23);
            this.butSetZoom.TabIndex = 27;
            this.butSetZoom.Text = "Set";
            this.butSetZoom.UseVisualStyleBackColor = true;
            this.butSetZoom.Click += new System.EventHandler(this.butSetZoom_Click);
            // 
            // labZoomEnd
            // 
            this.labZoomEnd.AutoSize = true;
            this.labZoomEnd.Location = new System.Drawing.Point(9, 66);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 26;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(6, 43);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 25;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(38, 63);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 24;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(38, 40);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 23;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
            // 
            // gbColumns
            // 
            this.gbColumns.Controls.Add(this.labSizeKVA);
            this.gbColumns.Controls.Add(this.chkFieldNote);
            this.gbColumns.Controls.Add(this.edSizeKVA);
            this.gbColumns.Controls.Add(this.chkFreq);
            this.gbColumns.Controls.Add(this.chkPGDev);
            this.gbColumns.Controls.Add(this.chkPPDev);
            this.gbColumns.Controls.Add(this.chkTotalKWPer);
            this.gbColumns.Controls.Add(this.chkTotalKVAPer);
            this.gbColumns.Controls.Add(this.chkTotalKW);
            this.gbColumns.Controls.Add(this.chkTotalKVA);
            this.gbColumns.Location = new System.Drawing.Point(227, 468);
            this.gbColumns.Name = "gbColumns";
            this.gbColumns.Size = new System.Drawing.Size(256, 119);
            this.gbColumns.TabIndex = 6;
            this.gbColumns.TabStop = false;
            this.gbColumns.Text = "Columns";
            // 
            // labSizeKVA
            // 
            this.labSizeKVA.AutoSize = true;
            this.labSizeKVA.Location = new System.Drawing.Point(176, 21);
            this.labSizeKVA.Name = "labSizeKVA";
            this.labSizeKVA.Size = new System.Drawing.Size(30, 13);
            this.labSizeKVA.TabIndex = 8;
            this.labSizeKVA.Text = "Size:";
            // 
            // chkFieldNote
            // 
            this.chkFieldNote.AutoSize = true;
            this.chkFieldNote.Location = new System.Drawing.Point(89, 79);
            this.chkFieldNote.Name = "chkFieldNote";
            this.chkFieldNote.Size = new System.Drawing.Size(74, 17);
            this.chkFieldNote.TabIndex = 7;
            this.chkFieldNote.Text = "Field Note";
            this.chkFieldNote.UseVisualStyleBackColor = true;
            this.chkFieldNote.CheckedChanged += new System.EventHandler(this.chkFieldNote_CheckedChanged);
            // 
            // edSizeKVA
            // 
            this.edSizeKVA.Location = new System.Drawing.Point(207, 18);
            this.edSizeKVA.Name = "edSizeKVA";
            this.edSizeKVA.Size = new System.Drawing.Size(42, 20);
            this.edSizeKVA.TabIndex = 7;
            this.edSizeKVA.Leave += new System.EventHandler(this.edSizeKVA_Leave);
            // 
            // chkFreq
            // 
            this.chkFreq.AutoSize = true;
            this.chkFreq.Location = new System.Drawing.Point(9, 79);
            this.chkFreq.Name = "chkFreq";
            this.chkFreq.Size = new System.Drawing.Size(64, 17);
            this.chkFreq.TabIndex = 6;
            this.chkFreq.Text = "AC Freq";
            this.chkFreq.UseVisualStyleBackColor = true;
            this.chkFreq.CheckedChanged += new System.EventHandler(this.chFreq_CheckedChanged);
            // 
            // chkPGDev
            // 
            this.chkPGDev.AutoSize = true;
            this.chkPGDev.Location = new System.Drawing.Point(89, 59);
            this.chkPGDev.Name = "chkPGDev";
            this.chkPGDev.Size = new System.Drawing.Size(67, 17);
            this.chkPGDev.TabIndex = 5;
            this.chkPGDev.Text = "P-G Dev";
            this.chkPGDev.UseVisualStyleBackColor = true;
            this.chkPGDev.CheckedChanged += new System.EventHandler(this.chkPGDev_CheckedChanged);
            // 
            // chkPPDev
            // 
            this.chkPPDev.AutoSize = true;
            this.chkPPDev.Location = new System.Drawing.Point(9, 59);
            this.chkPPDev.Name = "chkPPDev";
            this.chkPPDev.Size = new System.Drawing.Size(66, 17);
            this.chkPPDev.TabIndex = 4;
            this.chkPPDev.Text = "P-P Dev";
            this.chkPPDev.UseVisualStyleBackColor = true;
            this.chkPPDev.CheckedChanged += new System.EventHandler(this.chkPPDev_CheckedChanged);
            // 
            // chkTotalKWPer
            // 
            this.chkTotalKWPer.AutoSize = true;
            this.chkTotalKWPer.Location = new System.Drawing.Point(89, 39);
            this.chkTotalKWPer.Name = "chkTotalKWPer";
            this.chkTotalKWPer.Size = new System.Drawing.Size(82, 17);
            this.chkTotalKWPer.TabIndex = 3;
            this.chkTotalKWPer.Text = "Total KW %";
            this.chkTotalKWPer.UseVisualStyleBackColor = true;
            this.chkTotalKWPer.CheckedChanged += new System.EventHandler(this.chkTotalKWPer_CheckedChanged);
            // 
            // chkTotalKVAPer
            // 
            this.chkTotalKVAPer.AutoSize = true;
            this.chkTotalKVAPer.Location = new System.Drawing.Point(89, 19);
            this.chkTotalKVAPer.Name = "chkTotalKVAPer";
            this.chkTotalKVAPer.Size = new System.Drawing.Size(85, 17);
            this.chkTotalKVAPer.TabIndex = 2;
            this.chkTotalKVAPer.Text = "Total KVA %";
            this.chkTotalKVAPer.UseVisualStyleBackColor = true;
            this.chkTotalKVAPer.CheckedChanged += new System.EventHandler(this.chkTotalKVAPer_CheckedChanged);
            // 
            // chkTotalKW
            // 
            this.chkTotalKW.AutoSize = true;
            this.chkTotalKW.Location = new System.Drawing.Point(9, 39);
            this.chkTotalKW.Name = "chkTotalKW";
            this.chkTotalKW.Size = new System.Drawing.Size(71, 17);
            this.chkTotalKW.TabIndex = 1;
            this.chkTotalKW.Text = "Total KW";
            this.chkTotalKW.UseVisualStyleBackColor = true;
            this.chkTotalKW.CheckedChanged += new System.EventHandler(this.chkTotalKW_CheckedChanged);
            // 
            // chkTotalKVA
            // 
            this.chkTotalKVA.AutoSize = true;
            this.chkTotalKVA.Location = new System.Drawing.Point(9, 19);
            this.chkTotalKVA.Name = "chkTotalKVA";
            this.chkTotalKVA.Size = new System.Drawing.Size(74, 17);
            this.chkTotalKVA.TabIndex = 0;
            this.chkTotalKVA.Text = "Total KVA";
            this.chkTotalKVA.UseVisualStyleBackColor = true;
            this.chkTotalKVA.CheckedChanged += new System.EventHandler(this.chkTotalKVA_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Source:";
            // 
            // cmbSummarySource
            // 
            this.cmbSummarySource.FormattingEnabled = true;
            this.cmbSummarySource.Items.AddRange(new object[] {
            "Wye",
            "Delta",
            "Single"});
            this.cmbSummarySource.Location = new System.Drawing.Point(53, 20);
            this.cmbSummarySource.Name = "cmbSummarySource";
            this.cmbSummarySource.Size = new System.Drawing.Size(66, 21);
            this.cmbSummarySource.TabIndex = 9;
            this.cmbSummarySource.SelectedValueChanged += new System.EventHandler(this.cmbSummarySource_SelectedValueChanged);
            // 
            // gridWaveforms
            // 
            this.gridWaveforms.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.MultiColumn;
            this.gridWaveforms.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.gridWaveforms.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridWaveforms.Location = new System.Drawing.Point(37, 72);
            this.gridWaveforms.Name = "gridWaveforms";
            this.gridWaveforms.Rows.DefaultSize = 19;
            this.gridWaveforms.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridWaveforms.Size = new System.Drawing.Size(754, 374);
            this.gridWaveforms.TabIndex = 10;
            this.gridWaveforms.AfterDragColumn += new C1.Win.C1FlexGrid.DragRowColEventHandler(this.gridWaveforms_AfterDragColumn);
            this.gridWaveforms.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.gridWaveforms_AfterSort);
            this.gridWaveforms.AfterResizeColumn += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridWaveforms_AfterResizeColumn);
            this.gridWaveforms.SelChange += new System.EventHandler(this.gridWaveforms_SelChange);
            this.gridWaveforms.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridWaveforms_AfterEdit);
            this.gridWaveforms.ChangeEdit += new System.EventHandler(this.gridWaveforms_ChangeEdit);
            this.gridWaveforms.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridWaveforms_OwnerDrawCell);
            this.gridWaveforms.Paint += new System.Windows.Forms.PaintEventHandler(this.gridWaveforms_Paint);
            this.gridWaveforms.DoubleClick += new System.EventHandler(this.gridWaveforms_DoubleClick);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(716, 479);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(75, 23);
            this.butExport.TabIndex = 59;
            this.butExport.Text = "Export...";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(716, 508);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 58;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // grpCompute
            // 
            this.grpCompute.Controls.Add(this.chkFreqComp);
            this.grpCompute.Controls.Add(this.chkCompFullCycle);
            this.grpCompute.Controls.Add(this.butComputeSummary);
            this.grpCompute.Controls.Add(this.label1);
            this.grpCompute.Controls.Add(this.cmbSummarySource);
            this.grpCompute.Location = new System.Drawing.Point(489, 468);
            this.grpCompute.Name = "grpCompute";
            this.grpCompute.Size = new System.Drawing.Size(132, 119);
            this.grpCompute.TabIndex = 60;
            this.grpCompute.TabStop = false;
            this.grpCompute.Text = "Compute Summary";
            // 
            // chkFreqComp
            // 
            this.chkFreqComp.AutoSize = true;
            this.chkFreqComp.Location = new System.Drawing.Point(16, 68);
            this.chkFreqComp.Name = "chkFreqComp";
            this.chkFreqComp.Size = new System.Drawing.Size(83, 17);
            this.chkFreqComp.TabIndex = 13;
            this.chkFreqComp.Text = "Freq. Comp.";
            this.chkFreqComp.UseVisualStyleBackColor = true;
            this.chkFreqComp.CheckedChanged += new System.EventHandler(this.chkFreqComp_CheckedChanged);
            // 
            // chkCompFullCycle
            // 
            this.chkCompFullCycle.AutoSize = true;
            this.chkCompFullCycle.Location = new System.Drawing.Point(16, 46);
            this.chkCompFullCycle.Name = "chkCompFullCycle";
            this.chkCompFullCycle.Size = new System.Drawing.Size(105, 17);
            this.chkCompFullCycle.TabIndex = 12;
            this.chkCompFullCycle.Text = "Full Cycle VRMS";
            this.chkCompFullCycle.UseVisualStyleBackColor = true;
            this.chkCompFullCycle.CheckedChanged += new System.EventHandler(this.chkCompFullCycle_CheckedChanged);
            // 
            // butComputeSummary
            // 
            this.butComputeSummary.Location = new System.Drawing.Point(29, 90);
            this.butComputeSummary.Name = "butComputeSummary";
            this.butComputeSummary.Size = new System.Drawing.Size(75, 23);
            this.butComputeSummary.TabIndex = 11;
            this.butComputeSummary.Text = "Compute";
            this.butComputeSummary.UseVisualStyleBackColor = true;
            this.butComputeSummary.Click += new System.EventHandler(this.butComputeSummary_Click);
            // 
            // WaveformSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(923, 617);
            this.Controls.Add(this.grpCompute);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.gridWaveforms);
            this.Controls.Add(this.gbColumns);
            this.Controls.Add(this.gbFilters);
            this.Controls.Add(this.labHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WaveformSummary";
            this.Text = "WaveformSummary";
            this.Activated += new System.EventHandler(this.WaveformSummary_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WaveformSummary_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.WaveformSummary_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WaveformSummary_Paint);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.WaveformSummary_MouseDoubleClick);
            this.Resize += new System.EventHandler(this.WaveformSummary_Resize);
            this.gbFilters.ResumeLayout(false);
            this.gbFilters.PerformLayout();
            this.gbColumns.ResumeLayout(false);
            this.gbColumns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWaveforms)).EndInit();
            this.grpCompute.ResumeLayout(false);
            this.grpCompute.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labHeading;
        private System.Windows.Forms.GroupBox gbFilters;
        private System.Windows.Forms.CheckBox chkDateTimeFilter;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;
        private System.Windows.Forms.GroupBox gbColumns;
        private System.Windows.Forms.CheckBox chkTotalKVA;
        private System.Windows.Forms.CheckBox chkTotalKW;
        private System.Windows.Forms.CheckBox chkFreq;
        private System.Windows.Forms.CheckBox chkPGDev;
        private System.Windows.Forms.CheckBox chkPPDev;
        private System.Windows.Forms.CheckBox chkTotalKWPer;
        private System.Windows.Forms.CheckBox chkTotalKVAPer;
        private System.Windows.Forms.TextBox edSizeKVA;
        private System.Windows.Forms.Label labSizeKVA;
        private System.Windows.Forms.CheckBox chkFieldNote;
        private C1.Win.C1FlexGrid.C1FlexGrid gridWaveforms;
        private System.Windows.Forms.Button butExport;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.ComboBox cmbSummarySource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpCompute;
        private System.Windows.Forms.Button butComputeSummary;
        private System.Windows.Forms.CheckBox chkCompFullCycle;
        private System.Windows.Forms.CheckBox chkFreqComp;
    }
}
