namespace SiteAnalyzer
{
    partial class SitePanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SitePanel));
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labSource = new System.Windows.Forms.Label();
            this.cmbSource = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butScriptEditor = new System.Windows.Forms.Button();
            this.toolStrip1 = new MyToolStrip();
            this.tspLoadSite = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tspSync = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButton2 = new System.Windows.Forms.ToolStripSeparator();
            this.EventLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ITICBEMA = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TransientPlot = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.Transients = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Trending = new System.Windows.Forms.ToolStripDropDownButton();
            this.RMSVolts = new System.Windows.Forms.ToolStripMenuItem();
            this.RMSCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.Peripherals = new System.Windows.Forms.ToolStripMenuItem();
            this.Harmonics = new System.Windows.Forms.ToolStripMenuItem();
            this.THD = new System.Windows.Forms.ToolStripMenuItem();
            this.tspNewPower = new System.Windows.Forms.ToolStripMenuItem();
            this.tspFreq = new System.Windows.Forms.ToolStripMenuItem();
            this.tspSymmComp = new System.Windows.Forms.ToolStripMenuItem();
            this.tspSymmCompImbalance = new System.Windows.Forms.ToolStripMenuItem();
            this.tspSymmCompMagAngle = new System.Windows.Forms.ToolStripMenuItem();
            this.tspPhaseAngle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tspSnapshot2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tspMonSnapshot = new System.Windows.Forms.ToolStripMenuItem();
            this.tspDCWSnapshot = new System.Windows.Forms.ToolStripMenuItem();
            this.Snapshot = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tspWaveforms = new System.Windows.Forms.ToolStripDropDownButton();
            this.SwellSnapshot = new System.Windows.Forms.ToolStripMenuItem();
            this.summaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tspWavformsNewChart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.FieldNotes = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tspImportConfig = new System.Windows.Forms.ToolStripButton();
            this.butTools = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 469);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Data Files:";
            // 
            // listBox1
            // 
            this.listBox1.CausesValidation = false;
            this.listBox1.Location = new System.Drawing.Point(6, 485);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(126, 134);
            this.listBox1.TabIndex = 10;
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            // 
            // txtVersion
            // 
            this.txtVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVersion.Location = new System.Drawing.Point(4, 103);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.ReadOnly = true;
            this.txtVersion.Size = new System.Drawing.Size(126, 15);
            this.txtVersion.TabIndex = 12;
            this.txtVersion.TabStop = false;
            this.txtVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Image = global::SiteAnalyzer.Properties.Resources.RxOnly1;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(20, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(90, 78);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // labSource
            // 
            this.labSource.AutoSize = true;
            this.labSource.Location = new System.Drawing.Point(12, 445);
            this.labSource.Name = "labSource";
            this.labSource.Size = new System.Drawing.Size(41, 13);
            this.labSource.TabIndex = 17;
            this.labSource.Text = "Source";
            // 
            // cmbSource
            // 
            this.cmbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSource.FormattingEnabled = true;
            this.cmbSource.Items.AddRange(new object[] {
            "Wye",
            "Delta",
            "Single"});
            this.cmbSource.Location = new System.Drawing.Point(54, 442);
            this.cmbSource.Name = "cmbSource";
            this.cmbSource.Size = new System.Drawing.Size(63, 21);
            this.cmbSource.TabIndex = 18;
            this.toolTip1.SetToolTip(this.cmbSource, resources.GetString("cmbSource.ToolTip"));
            this.cmbSource.SelectedIndexChanged += new System.EventHandler(this.cmbSource_SelectedIndexChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            // 
            // butScriptEditor
            // 
            this.butScriptEditor.Location = new System.Drawing.Point(35, 654);
            this.butScriptEditor.Name = "butScriptEditor";
            this.butScriptEditor.Size = new System.Drawing.Size(75, 23);
            this.butScriptEditor.TabIndex = 19;
            this.butScriptEditor.Text = "Report";
            this.butScriptEditor.UseVisualStyleBackColor = true;
            this.butScriptEditor.Click += new System.EventHandler(this.butScriptEditor_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspLoadSite,
            this.toolStripSeparator8,
            this.tspSync,
            this.toolStripSplitButton1,
            this.toolStripSplitButton2,
            this.EventLog,
            this.toolStripSeparator1,
            this.ITICBEMA,
            this.toolStripSeparator2,
            this.TransientPlot,
            this.toolStripSeparator7,
            this.Transients,
            this.toolStripSeparator3,
            this.Trending,
            this.toolStripSeparator4,
            this.tspSnapshot2,
            this.Snapshot,
            this.toolStripSeparator5,
            this.tspWaveforms,
            this.toolStripSeparator6,
            this.FieldNotes,
            this.toolStripSeparator9,
            this.tspImportConfig});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(9, 120);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(123, 297);
            this.toolStrip1.TabIndex = 16;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tspLoadSite
            // 
            this.tspLoadSite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspLoadSite.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.tspLoadSite.Image = ((System.Drawing.Image)(resources.GetObject("tspLoadSite.Image")));
            this.tspLoadSite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspLoadSite.Name = "tspLoadSite";
            this.tspLoadSite.Size = new System.Drawing.Size(121, 17);
            this.tspLoadSite.Text = "Load Site...";
            this.tspLoadSite.Click += new System.EventHandler(this.tspLoadSite_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(121, 6);
            // 
            // tspSync
            // 
            this.tspSync.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspSync.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tspSync.Image = ((System.Drawing.Image)(resources.GetObject("tspSync.Image")));
            this.tspSync.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspSync.Name = "tspSync";
            this.tspSync.Size = new System.Drawing.Size(121, 17);
            this.tspSync.Text = "Sync...";
            this.tspSync.Click += new System.EventHandler(this.tspSync_Click);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(121, 6);
            // 
            // toolStripSplitButton2
            // 
            this.toolStripSplitButton2.Name = "toolStripSplitButton2";
            this.toolStripSplitButton2.Size = new System.Drawing.Size(121, 6);
            // 
            // EventLog
            // 
            this.EventLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EventLog.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.EventLog.Image = ((System.Drawing.Image)(resources.GetObject("EventLog.Image")));
            this.EventLog.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.EventLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.EventLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EventLog.Name = "EventLog";
            this.EventLog.Size = new System.Drawing.Size(121, 17);
            this.EventLog.Text = "Event Log";
            this.EventLog.Click += new System.EventHandler(this.EventLog_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
            // 
            // ITICBEMA
            // 
            this.ITICBEMA.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ITICBEMA.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ITICBEMA.Image = ((System.Drawing.Image)(resources.GetObject("ITICBEMA.Image")));
            this.ITICBEMA.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ITICBEMA.Name = "ITICBEMA";
            this.ITICBEMA.Size = new System.Drawing.Size(121, 17);
            this.ITICBEMA.Text = "ITI(CBEMA)";
            this.ITICBEMA.Click += new System.EventHandler(this.ITICBEMA_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(121, 6);
            // 
            // TransientPlot
            // 
            this.TransientPlot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TransientPlot.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.TransientPlot.Image = ((System.Drawing.Image)(resources.GetObject("TransientPlot.Image")));
            this.TransientPlot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TransientPlot.Name = "TransientPlot";
            this.TransientPlot.Size = new System.Drawing.Size(121, 17);
            this.TransientPlot.Text = "Transient Plot";
            this.TransientPlot.Click += new System.EventHandler(this.TransientPlot_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(121, 6);
            // 
            // Transients
            // 
            this.Transients.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Transients.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.Transients.Image = ((System.Drawing.Image)(resources.GetObject("Transients.Image")));
            this.Transients.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Transients.Name = "Transients";
            this.Transients.Size = new System.Drawing.Size(121, 17);
            this.Transients.Text = "Transients";
            this.Transients.Click += new System.EventHandler(this.Transients_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(121, 6);
            // 
            // Trending
            // 
            this.Trending.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Trending.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RMSVolts,
            this.RMSCurrent,
            this.Peripherals,
            this.Harmonics,
            this.THD,
            this.tspNewPower,
            this.tspFreq,
            this.tspSymmComp,
            this.tspPhaseAngle});
            this.Trending.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.Trending.Image = ((System.Drawing.Image)(resources.GetObject("Trending.Image")));
            this.Trending.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Trending.Name = "Trending";
            this.Trending.Size = new System.Drawing.Size(121, 17);
            this.Trending.Text = "Trending";
            // 
            // RMSVolts
            // 
            this.RMSVolts.Name = "RMSVolts";
            this.RMSVolts.Size = new System.Drawing.Size(145, 22);
            this.RMSVolts.Text = "RMS Volts";
            this.RMSVolts.Click += new System.EventHandler(this.RMSVolts_Click);
            // 
            // RMSCurrent
            // 
            this.RMSCurrent.Name = "RMSCurrent";
            this.RMSCurrent.Size = new System.Drawing.Size(145, 22);
            this.RMSCurrent.Text = "RMS Current";
            this.RMSCurrent.Click += new System.EventHandler(this.RMSCurrent_Click);
            // 
            // Peripherals
            // 
            this.Peripherals.Name = "Peripherals";
            this.Peripherals.Size = new System.Drawing.Size(145, 22);
            this.Peripherals.Text = "Peripherals";
            this.Peripherals.Click += new System.EventHandler(this.Peripherals_Click);
            // 
            // Harmonics
            // 
            this.Harmonics.Name = "Harmonics";
            this.Harmonics.Size = new System.Drawing.Size(145, 22);
            this.Harmonics.Text = "Harmonics";
            this.Harmonics.Click += new System.EventHandler(this.Harmonics_Click);
            // 
            // THD
            // 
            this.THD.Name = "THD";
            this.THD.Size = new System.Drawing.Size(145, 22);
            this.THD.Text = "THD";
            this.THD.Click += new System.EventHandler(this.THD_Click);
            // 
            // tspNewPower
            // 
            this.tspNewPower.Name = "tspNewPower";
            this.tspNewPower.Size = new System.Drawing.Size(145, 22);
            this.tspNewPower.Text = "Power";
            this.tspNewPower.Click += new System.EventHandler(this.tspNewPower_Click);
            // 
            // tspFreq
            // 
            this.tspFreq.Name = "tspFreq";
            this.tspFreq.Size = new System.Drawing.Size(145, 22);
            this.tspFreq.Text = "Frequency";
            this.tspFreq.Click += new System.EventHandler(this.tspFreq_Click);
            // 
            // tspSymmComp
            // 
            this.tspSymmComp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspSymmCompImbalance,
            this.tspSymmCompMagAngle});
            this.tspSymmComp.Name = "tspSymmComp";
            this.tspSymmComp.Size = new System.Drawing.Size(145, 22);
            this.tspSymmComp.Text = "Symm Comp";
            // 
            // tspSymmCompImbalance
            // 
            this.tspSymmCompImbalance.Name = "tspSymmCompImbalance";
            this.tspSymmCompImbalance.Size = new System.Drawing.Size(136, 22);
            this.tspSymmCompImbalance.Text = "Imbalance";
            this.tspSymmCompImbalance.Click += new System.EventHandler(this.tspSymmCompImbalance_Click);
            // 
            // tspSymmCompMagAngle
            // 
            this.tspSymmCompMagAngle.Name = "tspSymmCompMagAngle";
            this.tspSymmCompMagAngle.Size = new System.Drawing.Size(136, 22);
            this.tspSymmCompMagAngle.Text = "Mag/Angle";
            this.tspSymmCompMagAngle.Click += new System.EventHandler(this.tspSymmCompMagAngle_Click);
            // 
            // tspPhaseAngle
            // 
            this.tspPhaseAngle.Name = "tspPhaseAngle";
            this.tspPhaseAngle.Size = new System.Drawing.Size(145, 22);
            this.tspPhaseAngle.Text = "Phase Angle";
            this.tspPhaseAngle.Click += new System.EventHandler(this.tspPhaseAngle_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(121, 6);
            // 
            // tspSnapshot2
            // 
            this.tspSnapshot2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspSnapshot2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspMonSnapshot,
            this.tspDCWSnapshot});
            this.tspSnapshot2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.tspSnapshot2.Image = ((System.Drawing.Image)(resources.GetObject("tspSnapshot2.Image")));
            this.tspSnapshot2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspSnapshot2.Name = "tspSnapshot2";
            this.tspSnapshot2.Size = new System.Drawing.Size(121, 17);
            this.tspSnapshot2.Text = "Snapshots";
            // 
            // tspMonSnapshot
            // 
            this.tspMonSnapshot.Name = "tspMonSnapshot";
            this.tspMonSnapshot.Size = new System.Drawing.Size(118, 22);
            this.tspMonSnapshot.Text = "Monitor";
            this.tspMonSnapshot.Click += new System.EventHandler(this.tspMonSnapshot_Click);
            // 
            // tspDCWSnapshot
            // 
            this.tspDCWSnapshot.Name = "tspDCWSnapshot";
            this.tspDCWSnapshot.Size = new System.Drawing.Size(118, 22);
            this.tspDCWSnapshot.Text = "DCW";
            this.tspDCWSnapshot.Click += new System.EventHandler(this.tspDCWSnapshot_Click);
            // 
            // Snapshot
            // 
            this.Snapshot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Snapshot.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.Snapshot.Image = ((System.Drawing.Image)(resources.GetObject("Snapshot.Image")));
            this.Snapshot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Snapshot.Name = "Snapshot";
            this.Snapshot.Size = new System.Drawing.Size(121, 17);
            this.Snapshot.Text = "Snapshots";
            this.Snapshot.ToolTipText = "Snapshots";
            this.Snapshot.Click += new System.EventHandler(this.Snapshot_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(121, 6);
            // 
            // tspWaveforms
            // 
            this.tspWaveforms.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspWaveforms.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SwellSnapshot,
            this.summaryToolStripMenuItem,
            this.tspWavformsNewChart});
            this.tspWaveforms.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tspWaveforms.Image = ((System.Drawing.Image)(resources.GetObject("tspWaveforms.Image")));
            this.tspWaveforms.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspWaveforms.Name = "tspWaveforms";
            this.tspWaveforms.Size = new System.Drawing.Size(121, 19);
            this.tspWaveforms.Text = "Waveforms";
            // 
            // SwellSnapshot
            // 
            this.SwellSnapshot.Name = "SwellSnapshot";
            this.SwellSnapshot.Size = new System.Drawing.Size(127, 22);
            this.SwellSnapshot.Text = "Chart";
            this.SwellSnapshot.Click += new System.EventHandler(this.SwellSnapshot_Click);
            // 
            // summaryToolStripMenuItem
            // 
            this.summaryToolStripMenuItem.Name = "summaryToolStripMenuItem";
            this.summaryToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.summaryToolStripMenuItem.Text = "Summary";
            this.summaryToolStripMenuItem.Click += new System.EventHandler(this.butWaveformSummary_Click);
            // 
            // tspWavformsNewChart
            // 
            this.tspWavformsNewChart.Name = "tspWavformsNewChart";
            this.tspWavformsNewChart.Size = new System.Drawing.Size(127, 22);
            this.tspWavformsNewChart.Text = "Custom";
            this.tspWavformsNewChart.Click += new System.EventHandler(this.tspWavformsNewChart_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(121, 6);
            // 
            // FieldNotes
            // 
            this.FieldNotes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.FieldNotes.Image = ((System.Drawing.Image)(resources.GetObject("FieldNotes.Image")));
            this.FieldNotes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldNotes.Name = "FieldNotes";
            this.FieldNotes.Size = new System.Drawing.Size(72, 17);
            this.FieldNotes.Text = "Field Notes";
            this.FieldNotes.Click += new System.EventHandler(this.FieldNotes_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(121, 6);
            // 
            // tspImportConfig
            // 
            this.tspImportConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tspImportConfig.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tspImportConfig.Image = ((System.Drawing.Image)(resources.GetObject("tspImportConfig.Image")));
            this.tspImportConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspImportConfig.Name = "tspImportConfig";
            this.tspImportConfig.Size = new System.Drawing.Size(87, 17);
            this.tspImportConfig.Text = "Configuration";
            this.tspImportConfig.Click += new System.EventHandler(this.tspImportConfig_Click);
            // 
            // butTools
            // 
            this.butTools.Location = new System.Drawing.Point(35, 625);
            this.butTools.Name = "butTools";
            this.butTools.Size = new System.Drawing.Size(75, 23);
            this.butTools.TabIndex = 20;
            this.butTools.Text = "Tools";
            this.butTools.UseVisualStyleBackColor = true;
            this.butTools.Click += new System.EventHandler(this.butTools_Click);
            // 
            // SitePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.butTools);
            this.Controls.Add(this.butScriptEditor);
            this.Controls.Add(this.cmbSource);
            this.Controls.Add(this.labSource);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.Name = "SitePanel";
            this.Size = new System.Drawing.Size(153, 706);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripButton EventLog;
        private System.Windows.Forms.ToolStripDropDownButton Trending;
        private System.Windows.Forms.ToolStripMenuItem RMSVolts;
        private System.Windows.Forms.ToolStripMenuItem RMSCurrent;
        private System.Windows.Forms.ToolStripMenuItem Peripherals;
        private System.Windows.Forms.ToolStripMenuItem Harmonics;
        private System.Windows.Forms.ToolStripMenuItem THD;
        private System.Windows.Forms.ToolStripButton ITICBEMA;
        private System.Windows.Forms.ToolStripButton Transients;
        private System.Windows.Forms.ToolStripButton Snapshot;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tspLoadSite;
        private System.Windows.Forms.ToolStripSeparator toolStripSplitButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSplitButton2;
        private System.Windows.Forms.ToolStripMenuItem tspFreq;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton FieldNotes;
        private System.Windows.Forms.ToolStripButton TransientPlot;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem tspNewPower;
        private System.Windows.Forms.ToolStripMenuItem tspSymmComp;
        private System.Windows.Forms.ToolStripMenuItem tspPhaseAngle;
        private System.Windows.Forms.ToolStripMenuItem tspSymmCompImbalance;
        private System.Windows.Forms.ToolStripMenuItem tspSymmCompMagAngle;
        private System.Windows.Forms.Label labSource;
        private System.Windows.Forms.ComboBox cmbSource;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripDropDownButton tspWaveforms;
        private System.Windows.Forms.ToolStripMenuItem SwellSnapshot;
        private System.Windows.Forms.ToolStripMenuItem summaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tspWavformsNewChart;
        private MyToolStrip toolStrip1;
        private System.Windows.Forms.Button butScriptEditor;
        private System.Windows.Forms.ToolStripButton tspImportConfig;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton tspSync;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripDropDownButton tspSnapshot2;
        private System.Windows.Forms.ToolStripMenuItem tspMonSnapshot;
        private System.Windows.Forms.ToolStripMenuItem tspDCWSnapshot;
        private System.Windows.Forms.Button butTools;
    }
}
