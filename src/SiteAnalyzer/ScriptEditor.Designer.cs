using System;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;

namespace SiteAnalyzer
{
    public partial class ScriptEditor : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptEditor));
            this.labTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpVolts = new System.Windows.Forms.GroupBox();
            this.radVRMS14 = new System.Windows.Forms.RadioButton();
            this.radVRMS13 = new System.Windows.Forms.RadioButton();
            this.grpYAxis = new System.Windows.Forms.GroupBox();
            this.butSetAllYVolts = new System.Windows.Forms.Button();
            this.edVRMSYMax = new System.Windows.Forms.TextBox();
            this.edVRMSYMin = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.chkVRMSYAuto = new System.Windows.Forms.CheckBox();
            this.radVRMS12 = new System.Windows.Forms.RadioButton();
            this.chkVRMS11 = new System.Windows.Forms.CheckBox();
            this.radVRMS11 = new System.Windows.Forms.RadioButton();
            this.chkVRMSMulti = new System.Windows.Forms.CheckBox();
            this.chkVRMS10 = new System.Windows.Forms.CheckBox();
            this.chkVRMS9 = new System.Windows.Forms.CheckBox();
            this.chkVRMS7 = new System.Windows.Forms.CheckBox();
            this.chkVRMS4 = new System.Windows.Forms.CheckBox();
            this.chkVRMS8 = new System.Windows.Forms.CheckBox();
            this.chkVRMS6 = new System.Windows.Forms.CheckBox();
            this.chkVRMS3 = new System.Windows.Forms.CheckBox();
            this.chkVRMS5 = new System.Windows.Forms.CheckBox();
            this.chkVRMS2 = new System.Windows.Forms.CheckBox();
            this.chkVRMS1 = new System.Windows.Forms.CheckBox();
            this.labAvgRMS = new System.Windows.Forms.Label();
            this.chkVRMSAvg = new System.Windows.Forms.CheckBox();
            this.labMaxRMS = new System.Windows.Forms.Label();
            this.chkVRMSMax = new System.Windows.Forms.CheckBox();
            this.labMinRMS = new System.Windows.Forms.Label();
            this.chkVRMSMin = new System.Windows.Forms.CheckBox();
            this.radVRMS10 = new System.Windows.Forms.RadioButton();
            this.radVRMS9 = new System.Windows.Forms.RadioButton();
            this.radVRMS8 = new System.Windows.Forms.RadioButton();
            this.radVRMS7 = new System.Windows.Forms.RadioButton();
            this.radVRMS6 = new System.Windows.Forms.RadioButton();
            this.radVRMS5 = new System.Windows.Forms.RadioButton();
            this.radVRMS4 = new System.Windows.Forms.RadioButton();
            this.radVRMS3 = new System.Windows.Forms.RadioButton();
            this.radVRMS2 = new System.Windows.Forms.RadioButton();
            this.radVRMS1 = new System.Windows.Forms.RadioButton();
            this.grpComment = new System.Windows.Forms.GroupBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butGetImageSize = new System.Windows.Forms.Button();
            this.edVertSize = new System.Windows.Forms.TextBox();
            this.edHorizSize = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.edLogPostFix = new System.Windows.Forms.TextBox();
            this.labPostFix = new System.Windows.Forms.Label();
            this.radPortrait = new System.Windows.Forms.RadioButton();
            this.chkEnableComment = new System.Windows.Forms.CheckBox();
            this.radLandscape = new System.Windows.Forms.RadioButton();
            this.butSelectComment = new System.Windows.Forms.Button();
            this.edComment = new System.Windows.Forms.TextBox();
            this.edFName = new System.Windows.Forms.TextBox();
            this.labFName = new System.Windows.Forms.Label();
            this.grpScriptSetup = new System.Windows.Forms.GroupBox();
            this.grpHeader = new System.Windows.Forms.GroupBox();
            this.edSiteCo = new System.Windows.Forms.TextBox();
            this.labSiteCo = new System.Windows.Forms.Label();
            this.edClientCo = new System.Windows.Forms.TextBox();
            this.labClientCo = new System.Windows.Forms.Label();
            this.edSite = new System.Windows.Forms.TextBox();
            this.labSite = new System.Windows.Forms.Label();
            this.butExplore = new System.Windows.Forms.Button();
            this.butBrowse = new System.Windows.Forms.Button();
            this.edRootPath = new System.Windows.Forms.TextBox();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.cmbGetZoom = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.butWaveformTree = new System.Windows.Forms.Button();
            this.butRun = new System.Windows.Forms.Button();
            this.gridScript = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.grpCurrent = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butSetAllYCurrent = new System.Windows.Forms.Button();
            this.edCRMSYMax = new System.Windows.Forms.TextBox();
            this.edCRMSYMin = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.chkCRMSYAuto = new System.Windows.Forms.CheckBox();
            this.chkCRMS6 = new System.Windows.Forms.CheckBox();
            this.radCRMS7 = new System.Windows.Forms.RadioButton();
            this.chkCRMS7 = new System.Windows.Forms.CheckBox();
            this.chkCRMS4 = new System.Windows.Forms.CheckBox();
            this.chkCRMS5 = new System.Windows.Forms.CheckBox();
            this.chkCRMS2 = new System.Windows.Forms.CheckBox();
            this.chkCRMS3 = new System.Windows.Forms.CheckBox();
            this.chkCRMS1 = new System.Windows.Forms.CheckBox();
            this.chkCRMSMulti = new System.Windows.Forms.CheckBox();
            this.radCRMS6 = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.chkCRMSAvg = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkCRMSMax = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkCRMSMin = new System.Windows.Forms.CheckBox();
            this.radCRMS5 = new System.Windows.Forms.RadioButton();
            this.radCRMS4 = new System.Windows.Forms.RadioButton();
            this.radCRMS3 = new System.Windows.Forms.RadioButton();
            this.radCRMS2 = new System.Windows.Forms.RadioButton();
            this.radCRMS1 = new System.Windows.Forms.RadioButton();
            this.grpFreq = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.butSetAllYFreq = new System.Windows.Forms.Button();
            this.edFreqYMax = new System.Windows.Forms.TextBox();
            this.edFreqYMin = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.chkFreqYAuto = new System.Windows.Forms.CheckBox();
            this.chkFreq9 = new System.Windows.Forms.CheckBox();
            this.chkFreq8 = new System.Windows.Forms.CheckBox();
            this.chkFreq7 = new System.Windows.Forms.CheckBox();
            this.chkFreq6 = new System.Windows.Forms.CheckBox();
            this.chkFreq5 = new System.Windows.Forms.CheckBox();
            this.chkFreq4 = new System.Windows.Forms.CheckBox();
            this.chkFreq3 = new System.Windows.Forms.CheckBox();
            this.chkFreq2 = new System.Windows.Forms.CheckBox();
            this.chkFreq1 = new System.Windows.Forms.CheckBox();
            this.labFreqAvg = new System.Windows.Forms.Label();
            this.labFreqMax = new System.Windows.Forms.Label();
            this.labFreqMin = new System.Windows.Forms.Label();
            this.labL3 = new System.Windows.Forms.Label();
            this.labL2 = new System.Windows.Forms.Label();
            this.labL1 = new System.Windows.Forms.Label();
            this.cmbCharts = new System.Windows.Forms.ComboBox();
            this.butRemove = new System.Windows.Forms.Button();
            this.butAdd = new System.Windows.Forms.Button();
            this.grpTHD = new System.Windows.Forms.GroupBox();
            this.butSetAllYTHD = new System.Windows.Forms.Button();
            this.butRMS = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.edTHDCurrYMax = new System.Windows.Forms.TextBox();
            this.edTHDCurrYMin = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.chkTHDCurrYAuto = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.edTHDVoltYMax = new System.Windows.Forms.TextBox();
            this.edTHDVoltYMin = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.chkTHDVoltYAuto = new System.Windows.Forms.CheckBox();
            this.chkTHDMax = new System.Windows.Forms.CheckBox();
            this.chkTHDTotal = new System.Windows.Forms.CheckBox();
            this.chkTHDEven = new System.Windows.Forms.CheckBox();
            this.chkTHDOdd = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.chkTHDL2Curr = new System.Windows.Forms.CheckBox();
            this.chkTHDL3Curr = new System.Windows.Forms.CheckBox();
            this.chkTHDL1Curr = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.chkTHDL2L3 = new System.Windows.Forms.CheckBox();
            this.chkTHDL3L1 = new System.Windows.Forms.CheckBox();
            this.chkTHDL1L2 = new System.Windows.Forms.CheckBox();
            this.chkTHDL2G = new System.Windows.Forms.CheckBox();
            this.chkTHDL3G = new System.Windows.Forms.CheckBox();
            this.chkTHDL1G = new System.Windows.Forms.CheckBox();
            this.grpScriptFiles = new System.Windows.Forms.GroupBox();
            this.butImport = new System.Windows.Forms.Button();
            this.butRunAll = new System.Windows.Forms.Button();
            this.butScriptSaveAs = new System.Windows.Forms.Button();
            this.cmbScriptFiles = new System.Windows.Forms.ComboBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.edPowerY1Max = new System.Windows.Forms.TextBox();
            this.edPowerY1Min = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.chkPowerY1Auto = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.edPowerY2Max = new System.Windows.Forms.TextBox();
            this.edPowerY2Min = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.chkPowerY2Auto = new System.Windows.Forms.CheckBox();
            this.grpPower = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cmbPowerChart = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.edPowerKWHRate = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.edPowerDemandInt = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.grpWaveforms = new System.Windows.Forms.GroupBox();
            this.labWaveformFilename = new System.Windows.Forms.Label();
            this.txtWaveformFname = new System.Windows.Forms.TextBox();
            this.cmbPageDefs = new System.Windows.Forms.ComboBox();
            this.butSetupYAxis = new System.Windows.Forms.Button();
            this.grpReportsPath = new System.Windows.Forms.GroupBox();
            this.butSetAllRepPath = new System.Windows.Forms.Button();
            this.grpWordFile = new System.Windows.Forms.GroupBox();
            this.butWordImages = new System.Windows.Forms.Button();
            this.butOpenWordFile = new System.Windows.Forms.Button();
            this.edWordFile = new System.Windows.Forms.TextBox();
            this.butBrowseWordFile = new System.Windows.Forms.Button();
            this.labMode = new System.Windows.Forms.Label();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.grpCBEMA = new System.Windows.Forms.GroupBox();
            this.cmbCBEMAChartType = new System.Windows.Forms.ComboBox();
            this.chkCBEMA_FilterSubCycle = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_ColorCoded = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_NG = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L3G = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L2G = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L1G = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L3N = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L2N = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L1N = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L3L1 = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L2L3 = new System.Windows.Forms.CheckBox();
            this.chkCBEMA_L1L2 = new System.Windows.Forms.CheckBox();
            this.grpCBEMAZoom = new System.Windows.Forms.GroupBox();
            this.butSetAllCBEMA = new System.Windows.Forms.Button();
            this.butCBEMAGetZoom = new System.Windows.Forms.Button();
            this.txtCBEMADurMax = new System.Windows.Forms.TextBox();
            this.txtCBEMADurMin = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.txtCBEMAPercMax = new System.Windows.Forms.TextBox();
            this.txtCBEMAPercMin = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.chkCBEMAZoomFull = new System.Windows.Forms.CheckBox();
            this.cmbLinkPages = new System.Windows.Forms.CheckBox();
            this.grpVolts.SuspendLayout();
            this.grpYAxis.SuspendLayout();
            this.grpComment.SuspendLayout();
            this.grpScriptSetup.SuspendLayout();
            this.grpHeader.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridScript)).BeginInit();
            this.grpCurrent.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grpFreq.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grpTHD.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpScriptFiles.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.grpPower.SuspendLayout();
            this.grpWaveforms.SuspendLayout();
            this.grpReportsPath.SuspendLayout();
            this.grpWordFile.SuspendLayout();
            this.grpCBEMA.SuspendLayout();
            this.grpCBEMAZoom.SuspendLayout();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(188, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(169, 29);
            this.labTitle.TabIndex = 13;
            this.labTitle.Text = "Report Editor";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Charts:";
            // 
            // grpVolts
            // 
            this.grpVolts.Controls.Add(this.radVRMS14);
            this.grpVolts.Controls.Add(this.radVRMS13);
            this.grpVolts.Controls.Add(this.grpYAxis);
            this.grpVolts.Controls.Add(this.radVRMS12);
            this.grpVolts.Controls.Add(this.chkVRMS11);
            this.grpVolts.Controls.Add(this.radVRMS11);
            this.grpVolts.Controls.Add(this.chkVRMSMulti);
            this.grpVolts.Controls.Add(this.chkVRMS10);
            this.grpVolts.Controls.Add(this.chkVRMS9);
            this.grpVolts.Controls.Add(this.chkVRMS7);
            this.grpVolts.Controls.Add(this.chkVRMS4);
            this.grpVolts.Controls.Add(this.chkVRMS8);
            this.grpVolts.Controls.Add(this.chkVRMS6);
            this.grpVolts.Controls.Add(this.chkVRMS3);
            this.grpVolts.Controls.Add(this.chkVRMS5);
            this.grpVolts.Controls.Add(this.chkVRMS2);
            this.grpVolts.Controls.Add(this.chkVRMS1);
            this.grpVolts.Controls.Add(this.labAvgRMS);
            this.grpVolts.Controls.Add(this.chkVRMSAvg);
            this.grpVolts.Controls.Add(this.labMaxRMS);
            this.grpVolts.Controls.Add(this.chkVRMSMax);
            this.grpVolts.Controls.Add(this.labMinRMS);
            this.grpVolts.Controls.Add(this.chkVRMSMin);
            this.grpVolts.Controls.Add(this.radVRMS10);
            this.grpVolts.Controls.Add(this.radVRMS9);
            this.grpVolts.Controls.Add(this.radVRMS8);
            this.grpVolts.Controls.Add(this.radVRMS7);
            this.grpVolts.Controls.Add(this.radVRMS6);
            this.grpVolts.Controls.Add(this.radVRMS5);
            this.grpVolts.Controls.Add(this.radVRMS4);
            this.grpVolts.Controls.Add(this.radVRMS3);
            this.grpVolts.Controls.Add(this.radVRMS2);
            this.grpVolts.Controls.Add(this.radVRMS1);
            this.grpVolts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpVolts.Location = new System.Drawing.Point(294, 49);
            this.grpVolts.Name = "grpVolts";
            this.grpVolts.Size = new System.Drawing.Size(370, 144);
            this.grpVolts.TabIndex = 16;
            this.grpVolts.TabStop = false;
            this.grpVolts.Text = "Channels";
            // 
            // radVRMS14
            // 
            this.radVRMS14.AutoSize = true;
            this.radVRMS14.Location = new System.Drawing.Point(193, 96);
            this.radVRMS14.Name = "radVRMS14";
            this.radVRMS14.Size = new System.Drawing.Size(75, 18);
            this.radVRMS14.TabIndex = 31;
            this.radVRMS14.TabStop = true;
            this.radVRMS14.Text = "G Line Imb";
            this.radVRMS14.UseVisualStyleBackColor = true;
            this.radVRMS14.Click += new System.EventHandler(this.radVRMS14_Click);
            // 
            // radVRMS13
            // 
            this.radVRMS13.AutoSize = true;
            this.radVRMS13.Location = new System.Drawing.Point(193, 76);
            this.radVRMS13.Name = "radVRMS13";
            this.radVRMS13.Size = new System.Drawing.Size(74, 18);
            this.radVRMS13.TabIndex = 30;
            this.radVRMS13.TabStop = true;
            this.radVRMS13.Text = "N Line Imb";
            this.radVRMS13.UseVisualStyleBackColor = true;
            this.radVRMS13.Click += new System.EventHandler(this.radVRMS13_Click);
            // 
            // grpYAxis
            // 
            this.grpYAxis.Controls.Add(this.butSetAllYVolts);
            this.grpYAxis.Controls.Add(this.edVRMSYMax);
            this.grpYAxis.Controls.Add(this.edVRMSYMin);
            this.grpYAxis.Controls.Add(this.label7);
            this.grpYAxis.Controls.Add(this.label6);
            this.grpYAxis.Controls.Add(this.chkVRMSYAuto);
            this.grpYAxis.Location = new System.Drawing.Point(271, 16);
            this.grpYAxis.Name = "grpYAxis";
            this.grpYAxis.Size = new System.Drawing.Size(92, 121);
            this.grpYAxis.TabIndex = 29;
            this.grpYAxis.TabStop = false;
            this.grpYAxis.Text = "Y-Axis";
            // 
            // butSetAllYVolts
            // 
            this.butSetAllYVolts.Location = new System.Drawing.Point(11, 93);
            this.butSetAllYVolts.Name = "butSetAllYVolts";
            this.butSetAllYVolts.Size = new System.Drawing.Size(75, 23);
            this.butSetAllYVolts.TabIndex = 63;
            this.butSetAllYVolts.Text = "Set All";
            this.butSetAllYVolts.UseVisualStyleBackColor = true;
            this.butSetAllYVolts.Click += new System.EventHandler(this.butSetAllYVolts_Click);
            // 
            // edVRMSYMax
            // 
            this.edVRMSYMax.Location = new System.Drawing.Point(33, 68);
            this.edVRMSYMax.Name = "edVRMSYMax";
            this.edVRMSYMax.Size = new System.Drawing.Size(53, 20);
            this.edVRMSYMax.TabIndex = 4;
            this.edVRMSYMax.Leave += new System.EventHandler(this.edVRMSYMax_Leave);
            // 
            // edVRMSYMin
            // 
            this.edVRMSYMin.Location = new System.Drawing.Point(33, 42);
            this.edVRMSYMin.Name = "edVRMSYMin";
            this.edVRMSYMin.Size = new System.Drawing.Size(53, 20);
            this.edVRMSYMin.TabIndex = 3;
            this.edVRMSYMin.Leave += new System.EventHandler(this.edVRMSYMin_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(27, 14);
            this.label7.TabIndex = 2;
            this.label7.Text = "Max";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 14);
            this.label6.TabIndex = 1;
            this.label6.Text = "Min";
            // 
            // chkVRMSYAuto
            // 
            this.chkVRMSYAuto.AutoSize = true;
            this.chkVRMSYAuto.Location = new System.Drawing.Point(12, 19);
            this.chkVRMSYAuto.Name = "chkVRMSYAuto";
            this.chkVRMSYAuto.Size = new System.Drawing.Size(49, 18);
            this.chkVRMSYAuto.TabIndex = 0;
            this.chkVRMSYAuto.Text = "Auto";
            this.chkVRMSYAuto.UseVisualStyleBackColor = true;
            this.chkVRMSYAuto.CheckedChanged += new System.EventHandler(this.chkVRMSYAuto_CheckedChanged);
            // 
            // radVRMS12
            // 
            this.radVRMS12.AutoSize = true;
            this.radVRMS12.Location = new System.Drawing.Point(193, 56);
            this.radVRMS12.Name = "radVRMS12";
            this.radVRMS12.Size = new System.Drawing.Size(77, 18);
            this.radVRMS12.TabIndex = 11;
            this.radVRMS12.TabStop = true;
            this.radVRMS12.Text = "Phase Imb.";
            this.radVRMS12.UseVisualStyleBackColor = true;
            this.radVRMS12.Click += new System.EventHandler(this.radVRMS12_Click);
            // 
            // chkVRMS11
            // 
            this.chkVRMS11.AutoSize = true;
            this.chkVRMS11.Location = new System.Drawing.Point(205, 158);
            this.chkVRMS11.Name = "chkVRMS11";
            this.chkVRMS11.Size = new System.Drawing.Size(48, 18);
            this.chkVRMS11.TabIndex = 28;
            this.chkVRMS11.Text = "DCV";
            this.chkVRMS11.UseVisualStyleBackColor = true;
            this.chkVRMS11.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // radVRMS11
            // 
            this.radVRMS11.AutoSize = true;
            this.radVRMS11.Location = new System.Drawing.Point(193, 36);
            this.radVRMS11.Name = "radVRMS11";
            this.radVRMS11.Size = new System.Drawing.Size(47, 18);
            this.radVRMS11.TabIndex = 10;
            this.radVRMS11.TabStop = true;
            this.radVRMS11.Text = "DCV";
            this.radVRMS11.UseVisualStyleBackColor = true;
            this.radVRMS11.Click += new System.EventHandler(this.radVRMS11_Click);
            // 
            // chkVRMSMulti
            // 
            this.chkVRMSMulti.AutoSize = true;
            this.chkVRMSMulti.Location = new System.Drawing.Point(107, 112);
            this.chkVRMSMulti.Name = "chkVRMSMulti";
            this.chkVRMSMulti.Size = new System.Drawing.Size(47, 18);
            this.chkVRMSMulti.TabIndex = 26;
            this.chkVRMSMulti.Text = "Multi";
            this.chkVRMSMulti.UseVisualStyleBackColor = true;
            this.chkVRMSMulti.CheckedChanged += new System.EventHandler(this.chkVRMSMulti_CheckedChanged);
            // 
            // chkVRMS10
            // 
            this.chkVRMS10.AutoSize = true;
            this.chkVRMS10.Location = new System.Drawing.Point(205, 138);
            this.chkVRMS10.Name = "chkVRMS10";
            this.chkVRMS10.Size = new System.Drawing.Size(51, 18);
            this.chkVRMS10.TabIndex = 25;
            this.chkVRMS10.Text = "N->G";
            this.chkVRMS10.UseVisualStyleBackColor = true;
            this.chkVRMS10.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS9
            // 
            this.chkVRMS9.AutoSize = true;
            this.chkVRMS9.Location = new System.Drawing.Point(143, 178);
            this.chkVRMS9.Name = "chkVRMS9";
            this.chkVRMS9.Size = new System.Drawing.Size(56, 18);
            this.chkVRMS9.TabIndex = 24;
            this.chkVRMS9.Text = "L3->G";
            this.chkVRMS9.UseVisualStyleBackColor = true;
            this.chkVRMS9.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS7
            // 
            this.chkVRMS7.AutoSize = true;
            this.chkVRMS7.Location = new System.Drawing.Point(143, 158);
            this.chkVRMS7.Name = "chkVRMS7";
            this.chkVRMS7.Size = new System.Drawing.Size(56, 18);
            this.chkVRMS7.TabIndex = 23;
            this.chkVRMS7.Text = "L2->G";
            this.chkVRMS7.UseVisualStyleBackColor = true;
            this.chkVRMS7.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS4
            // 
            this.chkVRMS4.AutoSize = true;
            this.chkVRMS4.Location = new System.Drawing.Point(143, 138);
            this.chkVRMS4.Name = "chkVRMS4";
            this.chkVRMS4.Size = new System.Drawing.Size(56, 18);
            this.chkVRMS4.TabIndex = 22;
            this.chkVRMS4.Text = "L1->G";
            this.chkVRMS4.UseVisualStyleBackColor = true;
            this.chkVRMS4.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS8
            // 
            this.chkVRMS8.AutoSize = true;
            this.chkVRMS8.Location = new System.Drawing.Point(85, 178);
            this.chkVRMS8.Name = "chkVRMS8";
            this.chkVRMS8.Size = new System.Drawing.Size(55, 18);
            this.chkVRMS8.TabIndex = 21;
            this.chkVRMS8.Text = "L3->N";
            this.chkVRMS8.UseVisualStyleBackColor = true;
            this.chkVRMS8.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS6
            // 
            this.chkVRMS6.AutoSize = true;
            this.chkVRMS6.Location = new System.Drawing.Point(85, 158);
            this.chkVRMS6.Name = "chkVRMS6";
            this.chkVRMS6.Size = new System.Drawing.Size(55, 18);
            this.chkVRMS6.TabIndex = 20;
            this.chkVRMS6.Text = "L2->N";
            this.chkVRMS6.UseVisualStyleBackColor = true;
            this.chkVRMS6.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS3
            // 
            this.chkVRMS3.AutoSize = true;
            this.chkVRMS3.Location = new System.Drawing.Point(85, 138);
            this.chkVRMS3.Name = "chkVRMS3";
            this.chkVRMS3.Size = new System.Drawing.Size(55, 18);
            this.chkVRMS3.TabIndex = 19;
            this.chkVRMS3.Text = "L1->N";
            this.chkVRMS3.UseVisualStyleBackColor = true;
            this.chkVRMS3.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS5
            // 
            this.chkVRMS5.AutoSize = true;
            this.chkVRMS5.Location = new System.Drawing.Point(19, 158);
            this.chkVRMS5.Name = "chkVRMS5";
            this.chkVRMS5.Size = new System.Drawing.Size(60, 18);
            this.chkVRMS5.TabIndex = 18;
            this.chkVRMS5.Text = "L2->L3";
            this.chkVRMS5.UseVisualStyleBackColor = true;
            this.chkVRMS5.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS2
            // 
            this.chkVRMS2.AutoSize = true;
            this.chkVRMS2.Location = new System.Drawing.Point(19, 178);
            this.chkVRMS2.Name = "chkVRMS2";
            this.chkVRMS2.Size = new System.Drawing.Size(60, 18);
            this.chkVRMS2.TabIndex = 17;
            this.chkVRMS2.Text = "L3->L1";
            this.chkVRMS2.UseVisualStyleBackColor = true;
            this.chkVRMS2.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // chkVRMS1
            // 
            this.chkVRMS1.AutoSize = true;
            this.chkVRMS1.Location = new System.Drawing.Point(19, 138);
            this.chkVRMS1.Name = "chkVRMS1";
            this.chkVRMS1.Size = new System.Drawing.Size(60, 18);
            this.chkVRMS1.TabIndex = 16;
            this.chkVRMS1.Text = "L1->L2";
            this.chkVRMS1.UseVisualStyleBackColor = true;
            this.chkVRMS1.CheckedChanged += new System.EventHandler(this.chkVRMS_CheckedChanged);
            // 
            // labAvgRMS
            // 
            this.labAvgRMS.AutoSize = true;
            this.labAvgRMS.Location = new System.Drawing.Point(143, 76);
            this.labAvgRMS.Name = "labAvgRMS";
            this.labAvgRMS.Size = new System.Drawing.Size(27, 14);
            this.labAvgRMS.TabIndex = 15;
            this.labAvgRMS.Text = "Avg";
            // 
            // chkVRMSAvg
            // 
            this.chkVRMSAvg.AutoSize = true;
            this.chkVRMSAvg.Checked = true;
            this.chkVRMSAvg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVRMSAvg.Location = new System.Drawing.Point(147, 92);
            this.chkVRMSAvg.Name = "chkVRMSAvg";
            this.chkVRMSAvg.Size = new System.Drawing.Size(15, 14);
            this.chkVRMSAvg.TabIndex = 14;
            this.chkVRMSAvg.UseVisualStyleBackColor = true;
            this.chkVRMSAvg.CheckedChanged += new System.EventHandler(this.chkVRMSAvg_CheckedChanged);
            // 
            // labMaxRMS
            // 
            this.labMaxRMS.AutoSize = true;
            this.labMaxRMS.Location = new System.Drawing.Point(112, 76);
            this.labMaxRMS.Name = "labMaxRMS";
            this.labMaxRMS.Size = new System.Drawing.Size(27, 14);
            this.labMaxRMS.TabIndex = 13;
            this.labMaxRMS.Text = "Max";
            // 
            // chkVRMSMax
            // 
            this.chkVRMSMax.AutoSize = true;
            this.chkVRMSMax.Checked = true;
            this.chkVRMSMax.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVRMSMax.Location = new System.Drawing.Point(117, 92);
            this.chkVRMSMax.Name = "chkVRMSMax";
            this.chkVRMSMax.Size = new System.Drawing.Size(15, 14);
            this.chkVRMSMax.TabIndex = 12;
            this.chkVRMSMax.UseVisualStyleBackColor = true;
            this.chkVRMSMax.CheckedChanged += new System.EventHandler(this.chkVRMSMax_CheckedChanged);
            // 
            // labMinRMS
            // 
            this.labMinRMS.AutoSize = true;
            this.labMinRMS.Location = new System.Drawing.Point(83, 76);
            this.labMinRMS.Name = "labMinRMS";
            this.labMinRMS.Size = new System.Drawing.Size(23, 14);
            this.labMinRMS.TabIndex = 11;
            this.labMinRMS.Text = "Min";
            // 
            // chkVRMSMin
            // 
            this.chkVRMSMin.AutoSize = true;
            this.chkVRMSMin.Checked = true;
            this.chkVRMSMin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVRMSMin.Location = new System.Drawing.Point(87, 92);
            this.chkVRMSMin.Name = "chkVRMSMin";
            this.chkVRMSMin.Size = new System.Drawing.Size(15, 14);
            this.chkVRMSMin.TabIndex = 10;
            this.chkVRMSMin.UseVisualStyleBackColor = true;
            this.chkVRMSMin.CheckedChanged += new System.EventHandler(this.chkVRMSMin_CheckedChanged);
            // 
            // radVRMS10
            // 
            this.radVRMS10.AutoSize = true;
            this.radVRMS10.Location = new System.Drawing.Point(193, 16);
            this.radVRMS10.Name = "radVRMS10";
            this.radVRMS10.Size = new System.Drawing.Size(50, 18);
            this.radVRMS10.TabIndex = 9;
            this.radVRMS10.TabStop = true;
            this.radVRMS10.Text = "N->G";
            this.radVRMS10.UseVisualStyleBackColor = true;
            this.radVRMS10.Click += new System.EventHandler(this.radVRMS10_Click);
            // 
            // radVRMS9
            // 
            this.radVRMS9.AutoSize = true;
            this.radVRMS9.Location = new System.Drawing.Point(133, 56);
            this.radVRMS9.Name = "radVRMS9";
            this.radVRMS9.Size = new System.Drawing.Size(55, 18);
            this.radVRMS9.TabIndex = 8;
            this.radVRMS9.TabStop = true;
            this.radVRMS9.Text = "L3->G";
            this.radVRMS9.UseVisualStyleBackColor = true;
            this.radVRMS9.Click += new System.EventHandler(this.radVRMS9_Click);
            // 
            // radVRMS8
            // 
            this.radVRMS8.AutoSize = true;
            this.radVRMS8.Location = new System.Drawing.Point(76, 56);
            this.radVRMS8.Name = "radVRMS8";
            this.radVRMS8.Size = new System.Drawing.Size(54, 18);
            this.radVRMS8.TabIndex = 5;
            this.radVRMS8.TabStop = true;
            this.radVRMS8.Text = "L3->N";
            this.radVRMS8.UseVisualStyleBackColor = true;
            this.radVRMS8.Click += new System.EventHandler(this.radVRMS8_Click);
            // 
            // radVRMS7
            // 
            this.radVRMS7.AutoSize = true;
            this.radVRMS7.Location = new System.Drawing.Point(133, 36);
            this.radVRMS7.Name = "radVRMS7";
            this.radVRMS7.Size = new System.Drawing.Size(55, 18);
            this.radVRMS7.TabIndex = 7;
            this.radVRMS7.TabStop = true;
            this.radVRMS7.Text = "L2->G";
            this.radVRMS7.UseVisualStyleBackColor = true;
            this.radVRMS7.Click += new System.EventHandler(this.radVRMS7_Click);
            // 
            // radVRMS6
            // 
            this.radVRMS6.AutoSize = true;
            this.radVRMS6.Location = new System.Drawing.Point(76, 36);
            this.radVRMS6.Name = "radVRMS6";
            this.radVRMS6.Size = new System.Drawing.Size(54, 18);
            this.radVRMS6.TabIndex = 4;
            this.radVRMS6.TabStop = true;
            this.radVRMS6.Text = "L2->N";
            this.radVRMS6.UseVisualStyleBackColor = true;
            this.radVRMS6.Click += new System.EventHandler(this.radVRMS6_Click);
            // 
            // radVRMS5
            // 
            this.radVRMS5.AutoSize = true;
            this.radVRMS5.Location = new System.Drawing.Point(11, 36);
            this.radVRMS5.Name = "radVRMS5";
            this.radVRMS5.Size = new System.Drawing.Size(59, 18);
            this.radVRMS5.TabIndex = 1;
            this.radVRMS5.TabStop = true;
            this.radVRMS5.Text = "L2->L3";
            this.radVRMS5.UseVisualStyleBackColor = true;
            this.radVRMS5.Click += new System.EventHandler(this.radVRMS5_Click);
            // 
            // radVRMS4
            // 
            this.radVRMS4.AutoSize = true;
            this.radVRMS4.Location = new System.Drawing.Point(133, 16);
            this.radVRMS4.Name = "radVRMS4";
            this.radVRMS4.Size = new System.Drawing.Size(55, 18);
            this.radVRMS4.TabIndex = 6;
            this.radVRMS4.TabStop = true;
            this.radVRMS4.Text = "L1->G";
            this.radVRMS4.UseVisualStyleBackColor = true;
            this.radVRMS4.Click += new System.EventHandler(this.radVRMS4_Click);
            // 
            // radVRMS3
            // 
            this.radVRMS3.AutoSize = true;
            this.radVRMS3.Location = new System.Drawing.Point(76, 16);
            this.radVRMS3.Name = "radVRMS3";
            this.radVRMS3.Size = new System.Drawing.Size(54, 18);
            this.radVRMS3.TabIndex = 3;
            this.radVRMS3.TabStop = true;
            this.radVRMS3.Text = "L1->N";
            this.radVRMS3.UseVisualStyleBackColor = true;
            this.radVRMS3.Click += new System.EventHandler(this.radVRMS3_Click);
            // 
            // radVRMS2
            // 
            this.radVRMS2.AutoSize = true;
            this.radVRMS2.Location = new System.Drawing.Point(11, 56);
            this.radVRMS2.Name = "radVRMS2";
            this.radVRMS2.Size = new System.Drawing.Size(59, 18);
            this.radVRMS2.TabIndex = 2;
            this.radVRMS2.TabStop = true;
            this.radVRMS2.Text = "L3->L1";
            this.radVRMS2.UseVisualStyleBackColor = true;
            this.radVRMS2.Click += new System.EventHandler(this.radVRMS2_Click);
            // 
            // radVRMS1
            // 
            this.radVRMS1.AutoSize = true;
            this.radVRMS1.Location = new System.Drawing.Point(11, 16);
            this.radVRMS1.Name = "radVRMS1";
            this.radVRMS1.Size = new System.Drawing.Size(59, 18);
            this.radVRMS1.TabIndex = 0;
            this.radVRMS1.TabStop = true;
            this.radVRMS1.Text = "L1->L2";
            this.radVRMS1.UseVisualStyleBackColor = true;
            this.radVRMS1.Click += new System.EventHandler(this.radVRMS1_Click);
            // 
            // grpComment
            // 
            this.grpComment.Controls.Add(this.butSetAll);
            this.grpComment.Controls.Add(this.butGetImageSize);
            this.grpComment.Controls.Add(this.edVertSize);
            this.grpComment.Controls.Add(this.edHorizSize);
            this.grpComment.Controls.Add(this.label28);
            this.grpComment.Controls.Add(this.label29);
            this.grpComment.Controls.Add(this.edLogPostFix);
            this.grpComment.Controls.Add(this.labPostFix);
            this.grpComment.Controls.Add(this.radPortrait);
            this.grpComment.Controls.Add(this.chkEnableComment);
            this.grpComment.Controls.Add(this.radLandscape);
            this.grpComment.Controls.Add(this.butSelectComment);
            this.grpComment.Controls.Add(this.edComment);
            this.grpComment.Controls.Add(this.edFName);
            this.grpComment.Controls.Add(this.labFName);
            this.grpComment.Location = new System.Drawing.Point(294, 201);
            this.grpComment.Name = "grpComment";
            this.grpComment.Size = new System.Drawing.Size(486, 164);
            this.grpComment.TabIndex = 20;
            this.grpComment.TabStop = false;
            this.grpComment.Text = "Comment:";
            this.grpComment.Enter += new System.EventHandler(this.grpComment_Enter);
            // 
            // butSetAll
            // 
            this.butSetAll.Location = new System.Drawing.Point(339, 135);
            this.butSetAll.Name = "butSetAll";
            this.butSetAll.Size = new System.Drawing.Size(49, 23);
            this.butSetAll.TabIndex = 68;
            this.butSetAll.Text = "Set All";
            this.butSetAll.UseVisualStyleBackColor = true;
            this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
            // 
            // butGetImageSize
            // 
            this.butGetImageSize.Location = new System.Drawing.Point(339, 109);
            this.butGetImageSize.Name = "butGetImageSize";
            this.butGetImageSize.Size = new System.Drawing.Size(49, 23);
            this.butGetImageSize.TabIndex = 67;
            this.butGetImageSize.Text = "Get";
            this.butGetImageSize.UseVisualStyleBackColor = true;
            this.butGetImageSize.Click += new System.EventHandler(this.butGetImageSize_Click);
            // 
            // edVertSize
            // 
            this.edVertSize.Location = new System.Drawing.Point(271, 135);
            this.edVertSize.Name = "edVertSize";
            this.edVertSize.Size = new System.Drawing.Size(53, 20);
            this.edVertSize.TabIndex = 66;
            this.edVertSize.Leave += new System.EventHandler(this.edVertSize_Leave);
            // 
            // edHorizSize
            // 
            this.edHorizSize.Location = new System.Drawing.Point(271, 107);
            this.edHorizSize.Name = "edHorizSize";
            this.edHorizSize.Size = new System.Drawing.Size(53, 20);
            this.edHorizSize.TabIndex = 65;
            this.edHorizSize.Leave += new System.EventHandler(this.edHorizSize_Leave);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(233, 138);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(38, 13);
            this.label28.TabIndex = 64;
            this.label28.Text = "Height";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(236, 110);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(35, 13);
            this.label29.TabIndex = 63;
            this.label29.Text = "Width";
            // 
            // edLogPostFix
            // 
            this.edLogPostFix.Location = new System.Drawing.Point(62, 135);
            this.edLogPostFix.Name = "edLogPostFix";
            this.edLogPostFix.Size = new System.Drawing.Size(65, 20);
            this.edLogPostFix.TabIndex = 61;
            this.edLogPostFix.Leave += new System.EventHandler(this.edLogPostFix_Leave);
            // 
            // labPostFix
            // 
            this.labPostFix.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labPostFix.AutoSize = true;
            this.labPostFix.Location = new System.Drawing.Point(21, 138);
            this.labPostFix.Name = "labPostFix";
            this.labPostFix.Size = new System.Drawing.Size(41, 13);
            this.labPostFix.TabIndex = 62;
            this.labPostFix.Text = "Postfix:";
            this.labPostFix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radPortrait
            // 
            this.radPortrait.AutoSize = true;
            this.radPortrait.Location = new System.Drawing.Point(110, 78);
            this.radPortrait.Name = "radPortrait";
            this.radPortrait.Size = new System.Drawing.Size(58, 17);
            this.radPortrait.TabIndex = 1;
            this.radPortrait.TabStop = true;
            this.radPortrait.Text = "Portrait";
            this.radPortrait.UseVisualStyleBackColor = true;
            this.radPortrait.CheckedChanged += new System.EventHandler(this.radPortrait_CheckedChanged);
            // 
            // chkEnableComment
            // 
            this.chkEnableComment.AutoSize = true;
            this.chkEnableComment.Location = new System.Drawing.Point(182, 78);
            this.chkEnableComment.Name = "chkEnableComment";
            this.chkEnableComment.Size = new System.Drawing.Size(70, 17);
            this.chkEnableComment.TabIndex = 0;
            this.chkEnableComment.Text = "Comment";
            this.chkEnableComment.UseVisualStyleBackColor = true;
            this.chkEnableComment.CheckedChanged += new System.EventHandler(this.chkEnableComment_CheckedChanged);
            // 
            // radLandscape
            // 
            this.radLandscape.AutoSize = true;
            this.radLandscape.Location = new System.Drawing.Point(24, 78);
            this.radLandscape.Name = "radLandscape";
            this.radLandscape.Size = new System.Drawing.Size(78, 17);
            this.radLandscape.TabIndex = 0;
            this.radLandscape.TabStop = true;
            this.radLandscape.Text = "Landscape";
            this.radLandscape.UseVisualStyleBackColor = true;
            this.radLandscape.Click += new System.EventHandler(this.radLandscape_Click);
            // 
            // butSelectComment
            // 
            this.butSelectComment.Location = new System.Drawing.Point(414, 20);
            this.butSelectComment.Name = "butSelectComment";
            this.butSelectComment.Size = new System.Drawing.Size(61, 49);
            this.butSelectComment.TabIndex = 2;
            this.butSelectComment.Text = "Select\r\nComment";
            this.butSelectComment.UseVisualStyleBackColor = true;
            this.butSelectComment.Click += new System.EventHandler(this.butSelectComment_Click);
            // 
            // edComment
            // 
            this.edComment.Location = new System.Drawing.Point(10, 18);
            this.edComment.Multiline = true;
            this.edComment.Name = "edComment";
            this.edComment.Size = new System.Drawing.Size(398, 52);
            this.edComment.TabIndex = 1;
            this.edComment.WordWrap = false;
            this.edComment.Leave += new System.EventHandler(this.edComment_Leave);
            // 
            // edFName
            // 
            this.edFName.Location = new System.Drawing.Point(62, 107);
            this.edFName.Name = "edFName";
            this.edFName.Size = new System.Drawing.Size(159, 20);
            this.edFName.TabIndex = 59;
            this.edFName.Leave += new System.EventHandler(this.edFName_Leave);
            // 
            // labFName
            // 
            this.labFName.AutoSize = true;
            this.labFName.Location = new System.Drawing.Point(10, 110);
            this.labFName.Name = "labFName";
            this.labFName.Size = new System.Drawing.Size(52, 13);
            this.labFName.TabIndex = 60;
            this.labFName.Text = "Filename:";
            // 
            // grpScriptSetup
            // 
            this.grpScriptSetup.Controls.Add(this.grpHeader);
            this.grpScriptSetup.Location = new System.Drawing.Point(15, 369);
            this.grpScriptSetup.Name = "grpScriptSetup";
            this.grpScriptSetup.Size = new System.Drawing.Size(370, 116);
            this.grpScriptSetup.TabIndex = 22;
            this.grpScriptSetup.TabStop = false;
            this.grpScriptSetup.Text = "Script Parameters";
            // 
            // grpHeader
            // 
            this.grpHeader.Controls.Add(this.edSiteCo);
            this.grpHeader.Controls.Add(this.labSiteCo);
            this.grpHeader.Controls.Add(this.edClientCo);
            this.grpHeader.Controls.Add(this.labClientCo);
            this.grpHeader.Controls.Add(this.edSite);
            this.grpHeader.Controls.Add(this.labSite);
            this.grpHeader.Location = new System.Drawing.Point(6, 13);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(221, 97);
            this.grpHeader.TabIndex = 20;
            this.grpHeader.TabStop = false;
            this.grpHeader.Text = "Header";
            // 
            // edSiteCo
            // 
            this.edSiteCo.Location = new System.Drawing.Point(60, 68);
            this.edSiteCo.Name = "edSiteCo";
            this.edSiteCo.Size = new System.Drawing.Size(155, 20);
            this.edSiteCo.TabIndex = 2;
            this.edSiteCo.Leave += new System.EventHandler(this.edSiteCo_Leave);
            // 
            // labSiteCo
            // 
            this.labSiteCo.AutoSize = true;
            this.labSiteCo.Location = new System.Drawing.Point(17, 71);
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
            this.edClientCo.Leave += new System.EventHandler(this.edClientCo_Leave);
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
            this.edSite.Leave += new System.EventHandler(this.edSite_Leave);
            // 
            // labSite
            // 
            this.labSite.AutoSize = true;
            this.labSite.Location = new System.Drawing.Point(34, 21);
            this.labSite.Name = "labSite";
            this.labSite.Size = new System.Drawing.Size(28, 13);
            this.labSite.TabIndex = 0;
            this.labSite.Text = "Site:";
            // 
            // butExplore
            // 
            this.butExplore.Location = new System.Drawing.Point(290, 58);
            this.butExplore.Name = "butExplore";
            this.butExplore.Size = new System.Drawing.Size(75, 23);
            this.butExplore.TabIndex = 59;
            this.butExplore.Text = "Explore";
            this.butExplore.UseVisualStyleBackColor = true;
            this.butExplore.Click += new System.EventHandler(this.butExplore_Click);
            // 
            // butBrowse
            // 
            this.butBrowse.Location = new System.Drawing.Point(10, 58);
            this.butBrowse.Name = "butBrowse";
            this.butBrowse.Size = new System.Drawing.Size(75, 23);
            this.butBrowse.TabIndex = 58;
            this.butBrowse.Text = "Browse...";
            this.butBrowse.UseVisualStyleBackColor = true;
            this.butBrowse.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // edRootPath
            // 
            this.edRootPath.Location = new System.Drawing.Point(10, 17);
            this.edRootPath.Multiline = true;
            this.edRootPath.Name = "edRootPath";
            this.edRootPath.Size = new System.Drawing.Size(354, 37);
            this.edRootPath.TabIndex = 56;
            this.edRootPath.TabStop = false;
            this.edRootPath.Leave += new System.EventHandler(this.edRootPath_Leave);
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.cmbGetZoom);
            this.grpZoomSettings.Controls.Add(this.label11);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(8, 49);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(197, 97);
            this.grpZoomSettings.TabIndex = 55;
            this.grpZoomSettings.TabStop = false;
            this.grpZoomSettings.Text = "Zoom Settings";
            // 
            // butSetZoom
            // 
            this.butSetZoom.Location = new System.Drawing.Point(154, 66);
            this.butSetZoom.Name = "butSetZoom";
            this.butSetZoom.Size = new System.Drawing.Size(35, 23);
            this.butSetZoom.TabIndex = 61;
            this.butSetZoom.Text = "Set";
            this.butSetZoom.UseVisualStyleBackColor = true;
            this.butSetZoom.Click += new System.EventHandler(this.butSetZoom_Click);
            // 
            // cmbGetZoom
            // 
            this.cmbGetZoom.FormattingEnabled = true;
            this.cmbGetZoom.Items.AddRange(new object[] {
            "RMS Volts",
            "RMS Current",
            "Peripherals",
            "Harmonics",
            "THD",
            "Power",
            "Frequency",
            "Symm Comp - Imbalance",
            "Symm Comp - Mag/Angle",
            "Phase Angle"});
            this.cmbGetZoom.Location = new System.Drawing.Point(36, 67);
            this.cmbGetZoom.Name = "cmbGetZoom";
            this.cmbGetZoom.Size = new System.Drawing.Size(112, 21);
            this.cmbGetZoom.TabIndex = 5;
            this.cmbGetZoom.SelectedIndexChanged += new System.EventHandler(this.cmbGetZoom_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 71);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(27, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Get:";
            // 
            // labZoomEnd
            // 
            this.labZoomEnd.AutoSize = true;
            this.labZoomEnd.Location = new System.Drawing.Point(7, 43);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 3;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(4, 20);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 2;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(36, 40);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(153, 20);
            this.dtZoomEnd.TabIndex = 1;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            this.dtZoomEnd.Leave += new System.EventHandler(this.dtZoomEnd_Leave);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(36, 17);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(153, 20);
            this.dtZoomStart.TabIndex = 0;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
            this.dtZoomStart.Leave += new System.EventHandler(this.dtZoomStart_Leave);
            // 
            // butWaveformTree
            // 
            this.butWaveformTree.Location = new System.Drawing.Point(33, 100);
            this.butWaveformTree.Name = "butWaveformTree";
            this.butWaveformTree.Size = new System.Drawing.Size(75, 39);
            this.butWaveformTree.TabIndex = 61;
            this.butWaveformTree.Text = "Generate Waveforms";
            this.butWaveformTree.UseVisualStyleBackColor = true;
            this.butWaveformTree.Click += new System.EventHandler(this.butWaveformTree_Click);
            // 
            // butRun
            // 
            this.butRun.Location = new System.Drawing.Point(129, 155);
            this.butRun.Name = "butRun";
            this.butRun.Size = new System.Drawing.Size(75, 23);
            this.butRun.TabIndex = 61;
            this.butRun.Text = "Run Script";
            this.butRun.UseVisualStyleBackColor = true;
            this.butRun.Click += new System.EventHandler(this.butRun_Click);
            // 
            // gridScript
            // 
            this.gridScript.ColumnInfo = "4,1,0,0,0,95,Columns:0{Visible:False;}\t1{Width:127;AllowSorting:False;AllowEditing" +
    ":False;}\t2{Width:25;AllowSorting:False;}\t3{Width:28;AllowSorting:False;}\t";
            this.gridScript.ContextMenuStrip = this.contextMenuStrip1;
            this.gridScript.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridScript.Location = new System.Drawing.Point(15, 55);
            this.gridScript.Name = "gridScript";
            this.gridScript.Rows.DefaultSize = 19;
            this.gridScript.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridScript.Size = new System.Drawing.Size(273, 210);
            this.gridScript.TabIndex = 64;
            this.gridScript.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.gridScript_AfterSort);
            this.gridScript.RowColChange += new System.EventHandler(this.gridScript_RowColChange);
            this.gridScript.SelChange += new System.EventHandler(this.gridScript_SelChange);
            this.gridScript.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridScript_OwnerDrawCell);
            this.gridScript.Click += new System.EventHandler(this.gridScript_Click);
            this.gridScript.Paint += new System.Windows.Forms.PaintEventHandler(this.gridScript_Paint);
            this.gridScript.DoubleClick += new System.EventHandler(this.gridScript_DoubleClick);
            this.gridScript.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridScript_KeyDown);
            this.gridScript.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridScript_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // grpCurrent
            // 
            this.grpCurrent.Controls.Add(this.groupBox1);
            this.grpCurrent.Controls.Add(this.chkCRMS6);
            this.grpCurrent.Controls.Add(this.radCRMS7);
            this.grpCurrent.Controls.Add(this.chkCRMS7);
            this.grpCurrent.Controls.Add(this.chkCRMS4);
            this.grpCurrent.Controls.Add(this.chkCRMS5);
            this.grpCurrent.Controls.Add(this.chkCRMS2);
            this.grpCurrent.Controls.Add(this.chkCRMS3);
            this.grpCurrent.Controls.Add(this.chkCRMS1);
            this.grpCurrent.Controls.Add(this.chkCRMSMulti);
            this.grpCurrent.Controls.Add(this.radCRMS6);
            this.grpCurrent.Controls.Add(this.label3);
            this.grpCurrent.Controls.Add(this.chkCRMSAvg);
            this.grpCurrent.Controls.Add(this.label4);
            this.grpCurrent.Controls.Add(this.chkCRMSMax);
            this.grpCurrent.Controls.Add(this.label5);
            this.grpCurrent.Controls.Add(this.chkCRMSMin);
            this.grpCurrent.Controls.Add(this.radCRMS5);
            this.grpCurrent.Controls.Add(this.radCRMS4);
            this.grpCurrent.Controls.Add(this.radCRMS3);
            this.grpCurrent.Controls.Add(this.radCRMS2);
            this.grpCurrent.Controls.Add(this.radCRMS1);
            this.grpCurrent.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpCurrent.Location = new System.Drawing.Point(797, 12);
            this.grpCurrent.Name = "grpCurrent";
            this.grpCurrent.Size = new System.Drawing.Size(370, 144);
            this.grpCurrent.TabIndex = 65;
            this.grpCurrent.TabStop = false;
            this.grpCurrent.Text = "Channels";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.butSetAllYCurrent);
            this.groupBox1.Controls.Add(this.edCRMSYMax);
            this.groupBox1.Controls.Add(this.edCRMSYMin);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.chkCRMSYAuto);
            this.groupBox1.Location = new System.Drawing.Point(265, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(92, 120);
            this.groupBox1.TabIndex = 62;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Y-Axis";
            // 
            // butSetAllYCurrent
            // 
            this.butSetAllYCurrent.Location = new System.Drawing.Point(11, 93);
            this.butSetAllYCurrent.Name = "butSetAllYCurrent";
            this.butSetAllYCurrent.Size = new System.Drawing.Size(75, 23);
            this.butSetAllYCurrent.TabIndex = 62;
            this.butSetAllYCurrent.Text = "Set All";
            this.butSetAllYCurrent.UseVisualStyleBackColor = true;
            this.butSetAllYCurrent.Click += new System.EventHandler(this.butSetAllYCurrent_Click);
            // 
            // edCRMSYMax
            // 
            this.edCRMSYMax.Location = new System.Drawing.Point(33, 68);
            this.edCRMSYMax.Name = "edCRMSYMax";
            this.edCRMSYMax.Size = new System.Drawing.Size(53, 20);
            this.edCRMSYMax.TabIndex = 4;
            this.edCRMSYMax.Leave += new System.EventHandler(this.edCRMSYMax_Leave);
            // 
            // edCRMSYMin
            // 
            this.edCRMSYMin.Location = new System.Drawing.Point(33, 42);
            this.edCRMSYMin.Name = "edCRMSYMin";
            this.edCRMSYMin.Size = new System.Drawing.Size(53, 20);
            this.edCRMSYMin.TabIndex = 3;
            this.edCRMSYMin.Leave += new System.EventHandler(this.edCRMSYMin_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(5, 71);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 14);
            this.label8.TabIndex = 2;
            this.label8.Text = "Max";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 44);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(23, 14);
            this.label9.TabIndex = 1;
            this.label9.Text = "Min";
            // 
            // chkCRMSYAuto
            // 
            this.chkCRMSYAuto.AutoSize = true;
            this.chkCRMSYAuto.Location = new System.Drawing.Point(12, 19);
            this.chkCRMSYAuto.Name = "chkCRMSYAuto";
            this.chkCRMSYAuto.Size = new System.Drawing.Size(49, 18);
            this.chkCRMSYAuto.TabIndex = 0;
            this.chkCRMSYAuto.Text = "Auto";
            this.chkCRMSYAuto.UseVisualStyleBackColor = true;
            this.chkCRMSYAuto.CheckedChanged += new System.EventHandler(this.chkCRMSYAuto_CheckedChanged);
            // 
            // chkCRMS6
            // 
            this.chkCRMS6.AutoSize = true;
            this.chkCRMS6.Location = new System.Drawing.Point(101, 176);
            this.chkCRMS6.Name = "chkCRMS6";
            this.chkCRMS6.Size = new System.Drawing.Size(67, 18);
            this.chkCRMS6.TabIndex = 61;
            this.chkCRMS6.Text = "Residual";
            this.chkCRMS6.UseVisualStyleBackColor = true;
            this.chkCRMS6.CheckedChanged += new System.EventHandler(this.chkCRMS_CheckedChanged);
            // 
            // radCRMS7
            // 
            this.radCRMS7.AutoSize = true;
            this.radCRMS7.Location = new System.Drawing.Point(173, 18);
            this.radCRMS7.Name = "radCRMS7";
            this.radCRMS7.Size = new System.Drawing.Size(78, 18);
            this.radCRMS7.TabIndex = 60;
            this.radCRMS7.TabStop = true;
            this.radCRMS7.Text = "DC Current";
            this.radCRMS7.UseVisualStyleBackColor = true;
            this.radCRMS7.CheckedChanged += new System.EventHandler(this.radCRMS7_CheckedChanged);
            // 
            // chkCRMS7
            // 
            this.chkCRMS7.AutoSize = true;
            this.chkCRMS7.Location = new System.Drawing.Point(181, 136);
            this.chkCRMS7.Name = "chkCRMS7";
            this.chkCRMS7.Size = new System.Drawing.Size(79, 18);
            this.chkCRMS7.TabIndex = 59;
            this.chkCRMS7.Text = "DC Current";
            this.chkCRMS7.UseVisualStyleBackColor = true;
            this.chkCRMS7.CheckedChanged += new System.EventHandler(this.chkCRMS_CheckedChanged);
            // 
            // chkCRMS4
            // 
            this.chkCRMS4.AutoSize = true;
            this.chkCRMS4.Location = new System.Drawing.Point(101, 136);
            this.chkCRMS4.Name = "chkCRMS4";
            this.chkCRMS4.Size = new System.Drawing.Size(72, 18);
            this.chkCRMS4.TabIndex = 57;
            this.chkCRMS4.Text = "N Current";
            this.chkCRMS4.UseVisualStyleBackColor = true;
            this.chkCRMS4.CheckedChanged += new System.EventHandler(this.chkCRMS_CheckedChanged);
            // 
            // chkCRMS5
            // 
            this.chkCRMS5.AutoSize = true;
            this.chkCRMS5.Location = new System.Drawing.Point(101, 156);
            this.chkCRMS5.Name = "chkCRMS5";
            this.chkCRMS5.Size = new System.Drawing.Size(73, 18);
            this.chkCRMS5.TabIndex = 58;
            this.chkCRMS5.Text = "G Current";
            this.chkCRMS5.UseVisualStyleBackColor = true;
            this.chkCRMS5.CheckedChanged += new System.EventHandler(this.chkCRMS_CheckedChanged);
            // 
            // chkCRMS2
            // 
            this.chkCRMS2.AutoSize = true;
            this.chkCRMS2.Location = new System.Drawing.Point(19, 156);
            this.chkCRMS2.Name = "chkCRMS2";
            this.chkCRMS2.Size = new System.Drawing.Size(77, 18);
            this.chkCRMS2.TabIndex = 29;
            this.chkCRMS2.Text = "L2 Current";
            this.chkCRMS2.UseVisualStyleBackColor = true;
            this.chkCRMS2.CheckedChanged += new System.EventHandler(this.chkCRMS_CheckedChanged);
            // 
            // chkCRMS3
            // 
            this.chkCRMS3.AutoSize = true;
            this.chkCRMS3.Location = new System.Drawing.Point(19, 176);
            this.chkCRMS3.Name = "chkCRMS3";
            this.chkCRMS3.Size = new System.Drawing.Size(77, 18);
            this.chkCRMS3.TabIndex = 30;
            this.chkCRMS3.Text = "L3 Current";
            this.chkCRMS3.UseVisualStyleBackColor = true;
            this.chkCRMS3.CheckedChanged += new System.EventHandler(this.chkCRMS_CheckedChanged);
            // 
            // chkCRMS1
            // 
            this.chkCRMS1.AutoSize = true;
            this.chkCRMS1.Location = new System.Drawing.Point(19, 136);
            this.chkCRMS1.Name = "chkCRMS1";
            this.chkCRMS1.Size = new System.Drawing.Size(77, 18);
            this.chkCRMS1.TabIndex = 28;
            this.chkCRMS1.Text = "L1 Current";
            this.chkCRMS1.UseVisualStyleBackColor = true;
            this.chkCRMS1.CheckedChanged += new System.EventHandler(this.chkCRMS_CheckedChanged);
            // 
            // chkCRMSMulti
            // 
            this.chkCRMSMulti.AutoSize = true;
            this.chkCRMSMulti.Location = new System.Drawing.Point(96, 112);
            this.chkCRMSMulti.Name = "chkCRMSMulti";
            this.chkCRMSMulti.Size = new System.Drawing.Size(47, 18);
            this.chkCRMSMulti.TabIndex = 27;
            this.chkCRMSMulti.Text = "Multi";
            this.chkCRMSMulti.UseVisualStyleBackColor = true;
            this.chkCRMSMulti.CheckedChanged += new System.EventHandler(this.chkCRMSMulti_CheckedChanged);
            // 
            // radCRMS6
            // 
            this.radCRMS6.AutoSize = true;
            this.radCRMS6.Location = new System.Drawing.Point(173, 38);
            this.radCRMS6.Name = "radCRMS6";
            this.radCRMS6.Size = new System.Drawing.Size(66, 18);
            this.radCRMS6.TabIndex = 22;
            this.radCRMS6.TabStop = true;
            this.radCRMS6.Text = "Residual";
            this.radCRMS6.UseVisualStyleBackColor = true;
            this.radCRMS6.CheckedChanged += new System.EventHandler(this.radCRMS6_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(143, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 14);
            this.label3.TabIndex = 21;
            this.label3.Text = "Avg";
            // 
            // chkCRMSAvg
            // 
            this.chkCRMSAvg.AutoSize = true;
            this.chkCRMSAvg.Checked = true;
            this.chkCRMSAvg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCRMSAvg.Location = new System.Drawing.Point(147, 92);
            this.chkCRMSAvg.Name = "chkCRMSAvg";
            this.chkCRMSAvg.Size = new System.Drawing.Size(15, 14);
            this.chkCRMSAvg.TabIndex = 20;
            this.chkCRMSAvg.UseVisualStyleBackColor = true;
            this.chkCRMSAvg.CheckedChanged += new System.EventHandler(this.chkCRMSAvg_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(112, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 14);
            this.label4.TabIndex = 19;
            this.label4.Text = "Max";
            // 
            // chkCRMSMax
            // 
            this.chkCRMSMax.AutoSize = true;
            this.chkCRMSMax.Checked = true;
            this.chkCRMSMax.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCRMSMax.Location = new System.Drawing.Point(117, 92);
            this.chkCRMSMax.Name = "chkCRMSMax";
            this.chkCRMSMax.Size = new System.Drawing.Size(15, 14);
            this.chkCRMSMax.TabIndex = 18;
            this.chkCRMSMax.UseVisualStyleBackColor = true;
            this.chkCRMSMax.CheckedChanged += new System.EventHandler(this.chkCRMSMax_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(83, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 14);
            this.label5.TabIndex = 17;
            this.label5.Text = "Min";
            // 
            // chkCRMSMin
            // 
            this.chkCRMSMin.AutoSize = true;
            this.chkCRMSMin.Checked = true;
            this.chkCRMSMin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCRMSMin.Location = new System.Drawing.Point(87, 92);
            this.chkCRMSMin.Name = "chkCRMSMin";
            this.chkCRMSMin.Size = new System.Drawing.Size(15, 14);
            this.chkCRMSMin.TabIndex = 16;
            this.chkCRMSMin.UseVisualStyleBackColor = true;
            this.chkCRMSMin.CheckedChanged += new System.EventHandler(this.chkCRMSMin_CheckedChanged);
            // 
            // radCRMS5
            // 
            this.radCRMS5.AutoSize = true;
            this.radCRMS5.Location = new System.Drawing.Point(96, 38);
            this.radCRMS5.Name = "radCRMS5";
            this.radCRMS5.Size = new System.Drawing.Size(72, 18);
            this.radCRMS5.TabIndex = 4;
            this.radCRMS5.TabStop = true;
            this.radCRMS5.Text = "G Current";
            this.radCRMS5.UseVisualStyleBackColor = true;
            this.radCRMS5.CheckedChanged += new System.EventHandler(this.radCRMS5_CheckedChanged);
            // 
            // radCRMS4
            // 
            this.radCRMS4.AutoSize = true;
            this.radCRMS4.Location = new System.Drawing.Point(96, 18);
            this.radCRMS4.Name = "radCRMS4";
            this.radCRMS4.Size = new System.Drawing.Size(71, 18);
            this.radCRMS4.TabIndex = 3;
            this.radCRMS4.TabStop = true;
            this.radCRMS4.Text = "N Current";
            this.radCRMS4.UseVisualStyleBackColor = true;
            this.radCRMS4.CheckedChanged += new System.EventHandler(this.radCRMS4_CheckedChanged);
            // 
            // radCRMS3
            // 
            this.radCRMS3.AutoSize = true;
            this.radCRMS3.Location = new System.Drawing.Point(19, 58);
            this.radCRMS3.Name = "radCRMS3";
            this.radCRMS3.Size = new System.Drawing.Size(76, 18);
            this.radCRMS3.TabIndex = 2;
            this.radCRMS3.TabStop = true;
            this.radCRMS3.Text = "L3 Current";
            this.radCRMS3.UseVisualStyleBackColor = true;
            this.radCRMS3.CheckedChanged += new System.EventHandler(this.radCRMS3_CheckedChanged);
            // 
            // radCRMS2
            // 
            this.radCRMS2.AutoSize = true;
            this.radCRMS2.Location = new System.Drawing.Point(19, 38);
            this.radCRMS2.Name = "radCRMS2";
            this.radCRMS2.Size = new System.Drawing.Size(76, 18);
            this.radCRMS2.TabIndex = 1;
            this.radCRMS2.TabStop = true;
            this.radCRMS2.Text = "L2 Current";
            this.radCRMS2.UseVisualStyleBackColor = true;
            this.radCRMS2.CheckedChanged += new System.EventHandler(this.radCRMS2_CheckedChanged);
            // 
            // radCRMS1
            // 
            this.radCRMS1.AutoSize = true;
            this.radCRMS1.Location = new System.Drawing.Point(19, 18);
            this.radCRMS1.Name = "radCRMS1";
            this.radCRMS1.Size = new System.Drawing.Size(76, 18);
            this.radCRMS1.TabIndex = 0;
            this.radCRMS1.TabStop = true;
            this.radCRMS1.Text = "L1 Current";
            this.radCRMS1.UseVisualStyleBackColor = true;
            this.radCRMS1.CheckedChanged += new System.EventHandler(this.radCRMS1_CheckedChanged);
            // 
            // grpFreq
            // 
            this.grpFreq.Controls.Add(this.groupBox2);
            this.grpFreq.Controls.Add(this.chkFreq9);
            this.grpFreq.Controls.Add(this.chkFreq8);
            this.grpFreq.Controls.Add(this.chkFreq7);
            this.grpFreq.Controls.Add(this.chkFreq6);
            this.grpFreq.Controls.Add(this.chkFreq5);
            this.grpFreq.Controls.Add(this.chkFreq4);
            this.grpFreq.Controls.Add(this.chkFreq3);
            this.grpFreq.Controls.Add(this.chkFreq2);
            this.grpFreq.Controls.Add(this.chkFreq1);
            this.grpFreq.Controls.Add(this.labFreqAvg);
            this.grpFreq.Controls.Add(this.labFreqMax);
            this.grpFreq.Controls.Add(this.labFreqMin);
            this.grpFreq.Controls.Add(this.labL3);
            this.grpFreq.Controls.Add(this.labL2);
            this.grpFreq.Controls.Add(this.labL1);
            this.grpFreq.Location = new System.Drawing.Point(400, 603);
            this.grpFreq.Name = "grpFreq";
            this.grpFreq.Size = new System.Drawing.Size(216, 144);
            this.grpFreq.TabIndex = 69;
            this.grpFreq.TabStop = false;
            this.grpFreq.Text = "Channels";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.butSetAllYFreq);
            this.groupBox2.Controls.Add(this.edFreqYMax);
            this.groupBox2.Controls.Add(this.edFreqYMin);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.chkFreqYAuto);
            this.groupBox2.Location = new System.Drawing.Point(117, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(92, 124);
            this.groupBox2.TabIndex = 63;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Y-Axis";
            // 
            // butSetAllYFreq
            // 
            this.butSetAllYFreq.Location = new System.Drawing.Point(11, 95);
            this.butSetAllYFreq.Name = "butSetAllYFreq";
            this.butSetAllYFreq.Size = new System.Drawing.Size(75, 23);
            this.butSetAllYFreq.TabIndex = 61;
            this.butSetAllYFreq.Text = "Set All";
            this.butSetAllYFreq.UseVisualStyleBackColor = true;
            this.butSetAllYFreq.Click += new System.EventHandler(this.butSetAllYFreq_Click);
            // 
            // edFreqYMax
            // 
            this.edFreqYMax.Location = new System.Drawing.Point(33, 68);
            this.edFreqYMax.Name = "edFreqYMax";
            this.edFreqYMax.Size = new System.Drawing.Size(53, 20);
            this.edFreqYMax.TabIndex = 4;
            this.edFreqYMax.Leave += new System.EventHandler(this.edFreqYMax_Leave);
            // 
            // edFreqYMin
            // 
            this.edFreqYMin.Location = new System.Drawing.Point(33, 42);
            this.edFreqYMin.Name = "edFreqYMin";
            this.edFreqYMin.Size = new System.Drawing.Size(53, 20);
            this.edFreqYMin.TabIndex = 3;
            this.edFreqYMin.Leave += new System.EventHandler(this.edFreqYMin_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Max";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 44);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 13);
            this.label10.TabIndex = 1;
            this.label10.Text = "Min";
            // 
            // chkFreqYAuto
            // 
            this.chkFreqYAuto.AutoSize = true;
            this.chkFreqYAuto.Location = new System.Drawing.Point(12, 19);
            this.chkFreqYAuto.Name = "chkFreqYAuto";
            this.chkFreqYAuto.Size = new System.Drawing.Size(48, 17);
            this.chkFreqYAuto.TabIndex = 0;
            this.chkFreqYAuto.Text = "Auto";
            this.chkFreqYAuto.UseVisualStyleBackColor = true;
            this.chkFreqYAuto.CheckedChanged += new System.EventHandler(this.chkFreqYAuto_CheckedChanged);
            // 
            // chkFreq9
            // 
            this.chkFreq9.AutoSize = true;
            this.chkFreq9.Location = new System.Drawing.Point(87, 72);
            this.chkFreq9.Name = "chkFreq9";
            this.chkFreq9.Size = new System.Drawing.Size(15, 14);
            this.chkFreq9.TabIndex = 14;
            this.chkFreq9.UseVisualStyleBackColor = true;
            this.chkFreq9.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkFreq8
            // 
            this.chkFreq8.AutoSize = true;
            this.chkFreq8.Location = new System.Drawing.Point(58, 72);
            this.chkFreq8.Name = "chkFreq8";
            this.chkFreq8.Size = new System.Drawing.Size(15, 14);
            this.chkFreq8.TabIndex = 13;
            this.chkFreq8.UseVisualStyleBackColor = true;
            this.chkFreq8.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkFreq7
            // 
            this.chkFreq7.AutoSize = true;
            this.chkFreq7.Location = new System.Drawing.Point(29, 72);
            this.chkFreq7.Name = "chkFreq7";
            this.chkFreq7.Size = new System.Drawing.Size(15, 14);
            this.chkFreq7.TabIndex = 12;
            this.chkFreq7.UseVisualStyleBackColor = true;
            this.chkFreq7.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkFreq6
            // 
            this.chkFreq6.AutoSize = true;
            this.chkFreq6.Location = new System.Drawing.Point(87, 53);
            this.chkFreq6.Name = "chkFreq6";
            this.chkFreq6.Size = new System.Drawing.Size(15, 14);
            this.chkFreq6.TabIndex = 11;
            this.chkFreq6.UseVisualStyleBackColor = true;
            this.chkFreq6.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkFreq5
            // 
            this.chkFreq5.AutoSize = true;
            this.chkFreq5.Location = new System.Drawing.Point(58, 53);
            this.chkFreq5.Name = "chkFreq5";
            this.chkFreq5.Size = new System.Drawing.Size(15, 14);
            this.chkFreq5.TabIndex = 10;
            this.chkFreq5.UseVisualStyleBackColor = true;
            this.chkFreq5.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkFreq4
            // 
            this.chkFreq4.AutoSize = true;
            this.chkFreq4.Location = new System.Drawing.Point(29, 53);
            this.chkFreq4.Name = "chkFreq4";
            this.chkFreq4.Size = new System.Drawing.Size(15, 14);
            this.chkFreq4.TabIndex = 9;
            this.chkFreq4.UseVisualStyleBackColor = true;
            this.chkFreq4.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkFreq3
            // 
            this.chkFreq3.AutoSize = true;
            this.chkFreq3.Location = new System.Drawing.Point(87, 34);
            this.chkFreq3.Name = "chkFreq3";
            this.chkFreq3.Size = new System.Drawing.Size(15, 14);
            this.chkFreq3.TabIndex = 8;
            this.chkFreq3.UseVisualStyleBackColor = true;
            this.chkFreq3.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkFreq2
            // 
            this.chkFreq2.AutoSize = true;
            this.chkFreq2.Location = new System.Drawing.Point(58, 34);
            this.chkFreq2.Name = "chkFreq2";
            this.chkFreq2.Size = new System.Drawing.Size(15, 14);
            this.chkFreq2.TabIndex = 7;
            this.chkFreq2.UseVisualStyleBackColor = true;
            this.chkFreq2.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // chkFreq1
            // 
            this.chkFreq1.AutoSize = true;
            this.chkFreq1.Location = new System.Drawing.Point(29, 34);
            this.chkFreq1.Name = "chkFreq1";
            this.chkFreq1.Size = new System.Drawing.Size(15, 14);
            this.chkFreq1.TabIndex = 6;
            this.chkFreq1.UseVisualStyleBackColor = true;
            this.chkFreq1.CheckedChanged += new System.EventHandler(this.chkFreq_CheckedChanged);
            // 
            // labFreqAvg
            // 
            this.labFreqAvg.AutoSize = true;
            this.labFreqAvg.Location = new System.Drawing.Point(80, 16);
            this.labFreqAvg.Name = "labFreqAvg";
            this.labFreqAvg.Size = new System.Drawing.Size(26, 13);
            this.labFreqAvg.TabIndex = 5;
            this.labFreqAvg.Text = "Avg";
            // 
            // labFreqMax
            // 
            this.labFreqMax.AutoSize = true;
            this.labFreqMax.Location = new System.Drawing.Point(52, 16);
            this.labFreqMax.Name = "labFreqMax";
            this.labFreqMax.Size = new System.Drawing.Size(27, 13);
            this.labFreqMax.TabIndex = 4;
            this.labFreqMax.Text = "Max";
            // 
            // labFreqMin
            // 
            this.labFreqMin.AutoSize = true;
            this.labFreqMin.Location = new System.Drawing.Point(22, 16);
            this.labFreqMin.Name = "labFreqMin";
            this.labFreqMin.Size = new System.Drawing.Size(24, 13);
            this.labFreqMin.TabIndex = 3;
            this.labFreqMin.Text = "Min";
            // 
            // labL3
            // 
            this.labL3.AutoSize = true;
            this.labL3.Location = new System.Drawing.Point(4, 73);
            this.labL3.Name = "labL3";
            this.labL3.Size = new System.Drawing.Size(19, 13);
            this.labL3.TabIndex = 2;
            this.labL3.Text = "L3";
            // 
            // labL2
            // 
            this.labL2.AutoSize = true;
            this.labL2.Location = new System.Drawing.Point(4, 53);
            this.labL2.Name = "labL2";
            this.labL2.Size = new System.Drawing.Size(19, 13);
            this.labL2.TabIndex = 1;
            this.labL2.Text = "L2";
            // 
            // labL1
            // 
            this.labL1.AutoSize = true;
            this.labL1.Location = new System.Drawing.Point(4, 34);
            this.labL1.Name = "labL1";
            this.labL1.Size = new System.Drawing.Size(19, 13);
            this.labL1.TabIndex = 0;
            this.labL1.Text = "L1";
            // 
            // cmbCharts
            // 
            this.cmbCharts.FormattingEnabled = true;
            this.cmbCharts.Location = new System.Drawing.Point(21, 273);
            this.cmbCharts.Name = "cmbCharts";
            this.cmbCharts.Size = new System.Drawing.Size(127, 21);
            this.cmbCharts.TabIndex = 70;
            // 
            // butRemove
            // 
            this.butRemove.Location = new System.Drawing.Point(160, 303);
            this.butRemove.Name = "butRemove";
            this.butRemove.Size = new System.Drawing.Size(75, 23);
            this.butRemove.TabIndex = 71;
            this.butRemove.Text = "Remove";
            this.butRemove.UseVisualStyleBackColor = true;
            this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(160, 274);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 72;
            this.butAdd.Text = "Add";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // grpTHD
            // 
            this.grpTHD.Controls.Add(this.butSetAllYTHD);
            this.grpTHD.Controls.Add(this.butRMS);
            this.grpTHD.Controls.Add(this.groupBox4);
            this.grpTHD.Controls.Add(this.groupBox3);
            this.grpTHD.Controls.Add(this.chkTHDMax);
            this.grpTHD.Controls.Add(this.chkTHDTotal);
            this.grpTHD.Controls.Add(this.chkTHDEven);
            this.grpTHD.Controls.Add(this.chkTHDOdd);
            this.grpTHD.Controls.Add(this.label14);
            this.grpTHD.Controls.Add(this.label13);
            this.grpTHD.Controls.Add(this.chkTHDL2Curr);
            this.grpTHD.Controls.Add(this.chkTHDL3Curr);
            this.grpTHD.Controls.Add(this.chkTHDL1Curr);
            this.grpTHD.Controls.Add(this.label12);
            this.grpTHD.Controls.Add(this.chkTHDL2L3);
            this.grpTHD.Controls.Add(this.chkTHDL3L1);
            this.grpTHD.Controls.Add(this.chkTHDL1L2);
            this.grpTHD.Controls.Add(this.chkTHDL2G);
            this.grpTHD.Controls.Add(this.chkTHDL3G);
            this.grpTHD.Controls.Add(this.chkTHDL1G);
            this.grpTHD.Location = new System.Drawing.Point(786, 309);
            this.grpTHD.Name = "grpTHD";
            this.grpTHD.Size = new System.Drawing.Size(370, 144);
            this.grpTHD.TabIndex = 73;
            this.grpTHD.TabStop = false;
            this.grpTHD.Text = "Channels";
            this.grpTHD.Enter += new System.EventHandler(this.grpTHD_Enter);
            // 
            // butSetAllYTHD
            // 
            this.butSetAllYTHD.Location = new System.Drawing.Point(283, 109);
            this.butSetAllYTHD.Name = "butSetAllYTHD";
            this.butSetAllYTHD.Size = new System.Drawing.Size(75, 23);
            this.butSetAllYTHD.TabIndex = 64;
            this.butSetAllYTHD.Text = "Set All";
            this.butSetAllYTHD.UseVisualStyleBackColor = true;
            this.butSetAllYTHD.Click += new System.EventHandler(this.butSetAllYTHD_Click);
            // 
            // butRMS
            // 
            this.butRMS.Location = new System.Drawing.Point(210, 109);
            this.butRMS.Name = "butRMS";
            this.butRMS.Size = new System.Drawing.Size(60, 23);
            this.butRMS.TabIndex = 32;
            this.butRMS.Text = "RMS";
            this.butRMS.UseVisualStyleBackColor = true;
            this.butRMS.Click += new System.EventHandler(this.butRMS_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.edTHDCurrYMax);
            this.groupBox4.Controls.Add(this.edTHDCurrYMin);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.chkTHDCurrYAuto);
            this.groupBox4.Location = new System.Drawing.Point(270, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(92, 95);
            this.groupBox4.TabIndex = 31;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Y-Axis - Curr";
            // 
            // edTHDCurrYMax
            // 
            this.edTHDCurrYMax.Location = new System.Drawing.Point(33, 68);
            this.edTHDCurrYMax.Name = "edTHDCurrYMax";
            this.edTHDCurrYMax.Size = new System.Drawing.Size(53, 20);
            this.edTHDCurrYMax.TabIndex = 4;
            this.edTHDCurrYMax.TextChanged += new System.EventHandler(this.edTHDCurrYMax_TextChanged);
            // 
            // edTHDCurrYMin
            // 
            this.edTHDCurrYMin.Location = new System.Drawing.Point(33, 42);
            this.edTHDCurrYMin.Name = "edTHDCurrYMin";
            this.edTHDCurrYMin.Size = new System.Drawing.Size(53, 20);
            this.edTHDCurrYMin.TabIndex = 3;
            this.edTHDCurrYMin.Leave += new System.EventHandler(this.edTHDCurrYMin_Leave);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(5, 71);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(27, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "Max";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 44);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(24, 13);
            this.label18.TabIndex = 1;
            this.label18.Text = "Min";
            // 
            // chkTHDCurrYAuto
            // 
            this.chkTHDCurrYAuto.AutoSize = true;
            this.chkTHDCurrYAuto.Location = new System.Drawing.Point(12, 19);
            this.chkTHDCurrYAuto.Name = "chkTHDCurrYAuto";
            this.chkTHDCurrYAuto.Size = new System.Drawing.Size(48, 17);
            this.chkTHDCurrYAuto.TabIndex = 0;
            this.chkTHDCurrYAuto.Text = "Auto";
            this.chkTHDCurrYAuto.UseVisualStyleBackColor = true;
            this.chkTHDCurrYAuto.CheckedChanged += new System.EventHandler(this.chkTHDCurrYAuto_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.edTHDVoltYMax);
            this.groupBox3.Controls.Add(this.edTHDVoltYMin);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.chkTHDVoltYAuto);
            this.groupBox3.Location = new System.Drawing.Point(172, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(92, 95);
            this.groupBox3.TabIndex = 30;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Y-Axis - Volts";
            // 
            // edTHDVoltYMax
            // 
            this.edTHDVoltYMax.Location = new System.Drawing.Point(33, 68);
            this.edTHDVoltYMax.Name = "edTHDVoltYMax";
            this.edTHDVoltYMax.Size = new System.Drawing.Size(53, 20);
            this.edTHDVoltYMax.TabIndex = 4;
            this.edTHDVoltYMax.Leave += new System.EventHandler(this.edTHDVoltYMax_Leave);
            // 
            // edTHDVoltYMin
            // 
            this.edTHDVoltYMin.Location = new System.Drawing.Point(33, 42);
            this.edTHDVoltYMin.Name = "edTHDVoltYMin";
            this.edTHDVoltYMin.Size = new System.Drawing.Size(53, 20);
            this.edTHDVoltYMin.TabIndex = 3;
            this.edTHDVoltYMin.Leave += new System.EventHandler(this.edTHDVoltYMin_Leave);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(5, 71);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(27, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "Max";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 44);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(24, 13);
            this.label16.TabIndex = 1;
            this.label16.Text = "Min";
            // 
            // chkTHDVoltYAuto
            // 
            this.chkTHDVoltYAuto.AutoSize = true;
            this.chkTHDVoltYAuto.Location = new System.Drawing.Point(12, 19);
            this.chkTHDVoltYAuto.Name = "chkTHDVoltYAuto";
            this.chkTHDVoltYAuto.Size = new System.Drawing.Size(48, 17);
            this.chkTHDVoltYAuto.TabIndex = 0;
            this.chkTHDVoltYAuto.Text = "Auto";
            this.chkTHDVoltYAuto.UseVisualStyleBackColor = true;
            this.chkTHDVoltYAuto.CheckedChanged += new System.EventHandler(this.chkTHDVoltYAuto_CheckedChanged);
            // 
            // chkTHDMax
            // 
            this.chkTHDMax.AutoSize = true;
            this.chkTHDMax.Location = new System.Drawing.Point(162, 114);
            this.chkTHDMax.Name = "chkTHDMax";
            this.chkTHDMax.Size = new System.Drawing.Size(46, 17);
            this.chkTHDMax.TabIndex = 15;
            this.chkTHDMax.Text = "Max";
            this.chkTHDMax.UseVisualStyleBackColor = true;
            this.chkTHDMax.CheckedChanged += new System.EventHandler(this.chkTHDMax_CheckedChanged);
            // 
            // chkTHDTotal
            // 
            this.chkTHDTotal.AutoSize = true;
            this.chkTHDTotal.Location = new System.Drawing.Point(112, 114);
            this.chkTHDTotal.Name = "chkTHDTotal";
            this.chkTHDTotal.Size = new System.Drawing.Size(50, 17);
            this.chkTHDTotal.TabIndex = 14;
            this.chkTHDTotal.Text = "Total";
            this.chkTHDTotal.UseVisualStyleBackColor = true;
            this.chkTHDTotal.CheckedChanged += new System.EventHandler(this.chkTHDTotal_CheckedChanged);
            // 
            // chkTHDEven
            // 
            this.chkTHDEven.AutoSize = true;
            this.chkTHDEven.Location = new System.Drawing.Point(62, 114);
            this.chkTHDEven.Name = "chkTHDEven";
            this.chkTHDEven.Size = new System.Drawing.Size(51, 17);
            this.chkTHDEven.TabIndex = 13;
            this.chkTHDEven.Text = "Even";
            this.chkTHDEven.UseVisualStyleBackColor = true;
            this.chkTHDEven.CheckedChanged += new System.EventHandler(this.chkTHDEven_CheckedChanged);
            // 
            // chkTHDOdd
            // 
            this.chkTHDOdd.AutoSize = true;
            this.chkTHDOdd.Location = new System.Drawing.Point(16, 114);
            this.chkTHDOdd.Name = "chkTHDOdd";
            this.chkTHDOdd.Size = new System.Drawing.Size(46, 17);
            this.chkTHDOdd.TabIndex = 12;
            this.chkTHDOdd.Text = "Odd";
            this.chkTHDOdd.UseVisualStyleBackColor = true;
            this.chkTHDOdd.CheckedChanged += new System.EventHandler(this.chkTHDOdd_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(11, 98);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "Content:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(118, 14);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(34, 13);
            this.label13.TabIndex = 10;
            this.label13.Text = "Curr:";
            // 
            // chkTHDL2Curr
            // 
            this.chkTHDL2Curr.AutoSize = true;
            this.chkTHDL2Curr.Location = new System.Drawing.Point(126, 52);
            this.chkTHDL2Curr.Name = "chkTHDL2Curr";
            this.chkTHDL2Curr.Size = new System.Drawing.Size(38, 17);
            this.chkTHDL2Curr.TabIndex = 9;
            this.chkTHDL2Curr.Text = "L2";
            this.chkTHDL2Curr.UseVisualStyleBackColor = true;
            this.chkTHDL2Curr.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // chkTHDL3Curr
            // 
            this.chkTHDL3Curr.AutoSize = true;
            this.chkTHDL3Curr.Location = new System.Drawing.Point(126, 75);
            this.chkTHDL3Curr.Name = "chkTHDL3Curr";
            this.chkTHDL3Curr.Size = new System.Drawing.Size(38, 17);
            this.chkTHDL3Curr.TabIndex = 8;
            this.chkTHDL3Curr.Text = "L3";
            this.chkTHDL3Curr.UseVisualStyleBackColor = true;
            this.chkTHDL3Curr.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // chkTHDL1Curr
            // 
            this.chkTHDL1Curr.AutoSize = true;
            this.chkTHDL1Curr.Location = new System.Drawing.Point(126, 29);
            this.chkTHDL1Curr.Name = "chkTHDL1Curr";
            this.chkTHDL1Curr.Size = new System.Drawing.Size(38, 17);
            this.chkTHDL1Curr.TabIndex = 7;
            this.chkTHDL1Curr.Text = "L1";
            this.chkTHDL1Curr.UseVisualStyleBackColor = true;
            this.chkTHDL1Curr.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(43, 14);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(39, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Volts:";
            // 
            // chkTHDL2L3
            // 
            this.chkTHDL2L3.AutoSize = true;
            this.chkTHDL2L3.Location = new System.Drawing.Point(69, 52);
            this.chkTHDL2L3.Name = "chkTHDL2L3";
            this.chkTHDL2L3.Size = new System.Drawing.Size(53, 17);
            this.chkTHDL2L3.TabIndex = 5;
            this.chkTHDL2L3.Text = "L2-L3";
            this.chkTHDL2L3.UseVisualStyleBackColor = true;
            this.chkTHDL2L3.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // chkTHDL3L1
            // 
            this.chkTHDL3L1.AutoSize = true;
            this.chkTHDL3L1.Location = new System.Drawing.Point(69, 75);
            this.chkTHDL3L1.Name = "chkTHDL3L1";
            this.chkTHDL3L1.Size = new System.Drawing.Size(53, 17);
            this.chkTHDL3L1.TabIndex = 4;
            this.chkTHDL3L1.Text = "L3-L1";
            this.chkTHDL3L1.UseVisualStyleBackColor = true;
            this.chkTHDL3L1.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // chkTHDL1L2
            // 
            this.chkTHDL1L2.AutoSize = true;
            this.chkTHDL1L2.Location = new System.Drawing.Point(69, 29);
            this.chkTHDL1L2.Name = "chkTHDL1L2";
            this.chkTHDL1L2.Size = new System.Drawing.Size(53, 17);
            this.chkTHDL1L2.TabIndex = 3;
            this.chkTHDL1L2.Text = "L1-L2";
            this.chkTHDL1L2.UseVisualStyleBackColor = true;
            this.chkTHDL1L2.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // chkTHDL2G
            // 
            this.chkTHDL2G.AutoSize = true;
            this.chkTHDL2G.Location = new System.Drawing.Point(16, 52);
            this.chkTHDL2G.Name = "chkTHDL2G";
            this.chkTHDL2G.Size = new System.Drawing.Size(49, 17);
            this.chkTHDL2G.TabIndex = 2;
            this.chkTHDL2G.Text = "L2-G";
            this.chkTHDL2G.UseVisualStyleBackColor = true;
            this.chkTHDL2G.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // chkTHDL3G
            // 
            this.chkTHDL3G.AutoSize = true;
            this.chkTHDL3G.Location = new System.Drawing.Point(16, 75);
            this.chkTHDL3G.Name = "chkTHDL3G";
            this.chkTHDL3G.Size = new System.Drawing.Size(49, 17);
            this.chkTHDL3G.TabIndex = 1;
            this.chkTHDL3G.Text = "L3-G";
            this.chkTHDL3G.UseVisualStyleBackColor = true;
            this.chkTHDL3G.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // chkTHDL1G
            // 
            this.chkTHDL1G.AutoSize = true;
            this.chkTHDL1G.Location = new System.Drawing.Point(16, 29);
            this.chkTHDL1G.Name = "chkTHDL1G";
            this.chkTHDL1G.Size = new System.Drawing.Size(49, 17);
            this.chkTHDL1G.TabIndex = 0;
            this.chkTHDL1G.Text = "L1-G";
            this.chkTHDL1G.UseVisualStyleBackColor = true;
            this.chkTHDL1G.CheckedChanged += new System.EventHandler(this.chkTHD_CheckedChanged);
            // 
            // grpScriptFiles
            // 
            this.grpScriptFiles.Controls.Add(this.butImport);
            this.grpScriptFiles.Controls.Add(this.butRunAll);
            this.grpScriptFiles.Controls.Add(this.butScriptSaveAs);
            this.grpScriptFiles.Controls.Add(this.cmbScriptFiles);
            this.grpScriptFiles.Controls.Add(this.butRun);
            this.grpScriptFiles.Controls.Add(this.grpZoomSettings);
            this.grpScriptFiles.Location = new System.Drawing.Point(392, 369);
            this.grpScriptFiles.Name = "grpScriptFiles";
            this.grpScriptFiles.Size = new System.Drawing.Size(218, 224);
            this.grpScriptFiles.TabIndex = 74;
            this.grpScriptFiles.TabStop = false;
            this.grpScriptFiles.Text = "Test Scripts";
            // 
            // butImport
            // 
            this.butImport.Location = new System.Drawing.Point(8, 188);
            this.butImport.Name = "butImport";
            this.butImport.Size = new System.Drawing.Size(75, 23);
            this.butImport.TabIndex = 78;
            this.butImport.Text = "Import...";
            this.butImport.UseVisualStyleBackColor = true;
            this.butImport.Click += new System.EventHandler(this.butImport_Click);
            // 
            // butRunAll
            // 
            this.butRunAll.Location = new System.Drawing.Point(129, 188);
            this.butRunAll.Name = "butRunAll";
            this.butRunAll.Size = new System.Drawing.Size(75, 23);
            this.butRunAll.TabIndex = 77;
            this.butRunAll.Text = "Run All";
            this.butRunAll.UseVisualStyleBackColor = true;
            this.butRunAll.Click += new System.EventHandler(this.butRunAll_Click);
            // 
            // butScriptSaveAs
            // 
            this.butScriptSaveAs.Location = new System.Drawing.Point(8, 156);
            this.butScriptSaveAs.Name = "butScriptSaveAs";
            this.butScriptSaveAs.Size = new System.Drawing.Size(75, 23);
            this.butScriptSaveAs.TabIndex = 76;
            this.butScriptSaveAs.Text = "Save As...";
            this.butScriptSaveAs.UseVisualStyleBackColor = true;
            this.butScriptSaveAs.Click += new System.EventHandler(this.butScriptSaveAs_Click);
            // 
            // cmbScriptFiles
            // 
            this.cmbScriptFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScriptFiles.FormattingEnabled = true;
            this.cmbScriptFiles.Location = new System.Drawing.Point(8, 19);
            this.cmbScriptFiles.Name = "cmbScriptFiles";
            this.cmbScriptFiles.Size = new System.Drawing.Size(169, 21);
            this.cmbScriptFiles.TabIndex = 75;
            this.cmbScriptFiles.SelectedIndexChanged += new System.EventHandler(this.cmbScriptFiles_SelectedIndexChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.edPowerY1Max);
            this.groupBox7.Controls.Add(this.edPowerY1Min);
            this.groupBox7.Controls.Add(this.label21);
            this.groupBox7.Controls.Add(this.label22);
            this.groupBox7.Controls.Add(this.chkPowerY1Auto);
            this.groupBox7.Location = new System.Drawing.Point(172, 12);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(92, 95);
            this.groupBox7.TabIndex = 30;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Y1-Axis";
            // 
            // edPowerY1Max
            // 
            this.edPowerY1Max.Location = new System.Drawing.Point(33, 68);
            this.edPowerY1Max.Name = "edPowerY1Max";
            this.edPowerY1Max.Size = new System.Drawing.Size(53, 20);
            this.edPowerY1Max.TabIndex = 4;
            this.edPowerY1Max.Leave += new System.EventHandler(this.edPowerY1Max_Leave);
            // 
            // edPowerY1Min
            // 
            this.edPowerY1Min.Location = new System.Drawing.Point(33, 42);
            this.edPowerY1Min.Name = "edPowerY1Min";
            this.edPowerY1Min.Size = new System.Drawing.Size(53, 20);
            this.edPowerY1Min.TabIndex = 3;
            this.edPowerY1Min.Leave += new System.EventHandler(this.edPowerY1Min_Leave);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(5, 71);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(27, 13);
            this.label21.TabIndex = 2;
            this.label21.Text = "Max";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 44);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(24, 13);
            this.label22.TabIndex = 1;
            this.label22.Text = "Min";
            // 
            // chkPowerY1Auto
            // 
            this.chkPowerY1Auto.AutoSize = true;
            this.chkPowerY1Auto.Location = new System.Drawing.Point(12, 19);
            this.chkPowerY1Auto.Name = "chkPowerY1Auto";
            this.chkPowerY1Auto.Size = new System.Drawing.Size(48, 17);
            this.chkPowerY1Auto.TabIndex = 0;
            this.chkPowerY1Auto.Text = "Auto";
            this.chkPowerY1Auto.UseVisualStyleBackColor = true;
            this.chkPowerY1Auto.CheckedChanged += new System.EventHandler(this.chkPowerY1Auto_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.edPowerY2Max);
            this.groupBox6.Controls.Add(this.edPowerY2Min);
            this.groupBox6.Controls.Add(this.label19);
            this.groupBox6.Controls.Add(this.label20);
            this.groupBox6.Controls.Add(this.chkPowerY2Auto);
            this.groupBox6.Location = new System.Drawing.Point(270, 12);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(92, 95);
            this.groupBox6.TabIndex = 31;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Y2-Axis";
            // 
            // edPowerY2Max
            // 
            this.edPowerY2Max.Location = new System.Drawing.Point(33, 68);
            this.edPowerY2Max.Name = "edPowerY2Max";
            this.edPowerY2Max.Size = new System.Drawing.Size(53, 20);
            this.edPowerY2Max.TabIndex = 4;
            this.edPowerY2Max.Leave += new System.EventHandler(this.edPowerY2Max_Leave);
            // 
            // edPowerY2Min
            // 
            this.edPowerY2Min.Location = new System.Drawing.Point(33, 42);
            this.edPowerY2Min.Name = "edPowerY2Min";
            this.edPowerY2Min.Size = new System.Drawing.Size(53, 20);
            this.edPowerY2Min.TabIndex = 3;
            this.edPowerY2Min.Leave += new System.EventHandler(this.edPowerY2Min_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(5, 71);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(27, 13);
            this.label19.TabIndex = 2;
            this.label19.Text = "Max";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 44);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(24, 13);
            this.label20.TabIndex = 1;
            this.label20.Text = "Min";
            // 
            // chkPowerY2Auto
            // 
            this.chkPowerY2Auto.AutoSize = true;
            this.chkPowerY2Auto.Location = new System.Drawing.Point(12, 19);
            this.chkPowerY2Auto.Name = "chkPowerY2Auto";
            this.chkPowerY2Auto.Size = new System.Drawing.Size(48, 17);
            this.chkPowerY2Auto.TabIndex = 0;
            this.chkPowerY2Auto.Text = "Auto";
            this.chkPowerY2Auto.UseVisualStyleBackColor = true;
            this.chkPowerY2Auto.CheckedChanged += new System.EventHandler(this.chkPowerY2Auto_CheckedChanged);
            // 
            // grpPower
            // 
            this.grpPower.Controls.Add(this.label27);
            this.grpPower.Controls.Add(this.cmbPowerChart);
            this.grpPower.Controls.Add(this.label25);
            this.grpPower.Controls.Add(this.edPowerKWHRate);
            this.grpPower.Controls.Add(this.label26);
            this.grpPower.Controls.Add(this.label24);
            this.grpPower.Controls.Add(this.edPowerDemandInt);
            this.grpPower.Controls.Add(this.label23);
            this.grpPower.Controls.Add(this.groupBox6);
            this.grpPower.Controls.Add(this.groupBox7);
            this.grpPower.Location = new System.Drawing.Point(786, 461);
            this.grpPower.Name = "grpPower";
            this.grpPower.Size = new System.Drawing.Size(370, 144);
            this.grpPower.TabIndex = 74;
            this.grpPower.TabStop = false;
            this.grpPower.Text = "Channels";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(11, 18);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(65, 13);
            this.label27.TabIndex = 39;
            this.label27.Text = "Power Chart";
            // 
            // cmbPowerChart
            // 
            this.cmbPowerChart.FormattingEnabled = true;
            this.cmbPowerChart.Location = new System.Drawing.Point(13, 34);
            this.cmbPowerChart.Name = "cmbPowerChart";
            this.cmbPowerChart.Size = new System.Drawing.Size(153, 21);
            this.cmbPowerChart.Sorted = true;
            this.cmbPowerChart.TabIndex = 38;
            this.cmbPowerChart.DropDown += new System.EventHandler(this.cmbPowerChart_DropDown);
            this.cmbPowerChart.SelectedIndexChanged += new System.EventHandler(this.cmbPowerChart_SelectedIndexChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(77, 115);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(38, 13);
            this.label25.TabIndex = 37;
            this.label25.Text = "$/kwh";
            // 
            // edPowerKWHRate
            // 
            this.edPowerKWHRate.Location = new System.Drawing.Point(13, 112);
            this.edPowerKWHRate.Name = "edPowerKWHRate";
            this.edPowerKWHRate.Size = new System.Drawing.Size(61, 20);
            this.edPowerKWHRate.TabIndex = 36;
            this.edPowerKWHRate.Leave += new System.EventHandler(this.edPowerKWHRate_Leave);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(10, 97);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(59, 13);
            this.label26.TabIndex = 35;
            this.label26.Text = "KWH Rate";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(77, 76);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(44, 13);
            this.label24.TabIndex = 34;
            this.label24.Text = "Minutes";
            // 
            // edPowerDemandInt
            // 
            this.edPowerDemandInt.Location = new System.Drawing.Point(13, 73);
            this.edPowerDemandInt.Name = "edPowerDemandInt";
            this.edPowerDemandInt.Size = new System.Drawing.Size(61, 20);
            this.edPowerDemandInt.TabIndex = 33;
            this.edPowerDemandInt.Leave += new System.EventHandler(this.edPowerDemandInt_Leave);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(10, 58);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(85, 13);
            this.label23.TabIndex = 32;
            this.label23.Text = "Demand Interval";
            // 
            // grpWaveforms
            // 
            this.grpWaveforms.Controls.Add(this.labWaveformFilename);
            this.grpWaveforms.Controls.Add(this.txtWaveformFname);
            this.grpWaveforms.Controls.Add(this.cmbPageDefs);
            this.grpWaveforms.Controls.Add(this.butWaveformTree);
            this.grpWaveforms.Location = new System.Drawing.Point(616, 369);
            this.grpWaveforms.Name = "grpWaveforms";
            this.grpWaveforms.Size = new System.Drawing.Size(156, 155);
            this.grpWaveforms.TabIndex = 75;
            this.grpWaveforms.TabStop = false;
            this.grpWaveforms.Text = "Waveforms";
            // 
            // labWaveformFilename
            // 
            this.labWaveformFilename.AutoSize = true;
            this.labWaveformFilename.Location = new System.Drawing.Point(11, 49);
            this.labWaveformFilename.Name = "labWaveformFilename";
            this.labWaveformFilename.Size = new System.Drawing.Size(133, 13);
            this.labWaveformFilename.TabIndex = 77;
            this.labWaveformFilename.Text = "File: Swell_Snapshot_*.pdf";
            // 
            // txtWaveformFname
            // 
            this.txtWaveformFname.Location = new System.Drawing.Point(8, 64);
            this.txtWaveformFname.Name = "txtWaveformFname";
            this.txtWaveformFname.Size = new System.Drawing.Size(139, 20);
            this.txtWaveformFname.TabIndex = 76;
            this.txtWaveformFname.Leave += new System.EventHandler(this.txtWaveformFname_Leave);
            // 
            // cmbPageDefs
            // 
            this.cmbPageDefs.FormattingEnabled = true;
            this.cmbPageDefs.Location = new System.Drawing.Point(8, 19);
            this.cmbPageDefs.Name = "cmbPageDefs";
            this.cmbPageDefs.Size = new System.Drawing.Size(139, 21);
            this.cmbPageDefs.TabIndex = 75;
            this.cmbPageDefs.DropDown += new System.EventHandler(this.cmbPageDefs_DropDown);
            this.cmbPageDefs.SelectedIndexChanged += new System.EventHandler(this.cmbPageDefs_SelectedIndexChanged);
            // 
            // butSetupYAxis
            // 
            this.butSetupYAxis.Location = new System.Drawing.Point(658, 550);
            this.butSetupYAxis.Name = "butSetupYAxis";
            this.butSetupYAxis.Size = new System.Drawing.Size(75, 41);
            this.butSetupYAxis.TabIndex = 76;
            this.butSetupYAxis.Text = "Setup Charts";
            this.butSetupYAxis.UseVisualStyleBackColor = true;
            this.butSetupYAxis.Click += new System.EventHandler(this.butSetupYAxis_Click);
            // 
            // grpReportsPath
            // 
            this.grpReportsPath.Controls.Add(this.butSetAllRepPath);
            this.grpReportsPath.Controls.Add(this.butExplore);
            this.grpReportsPath.Controls.Add(this.edRootPath);
            this.grpReportsPath.Controls.Add(this.butBrowse);
            this.grpReportsPath.Location = new System.Drawing.Point(15, 489);
            this.grpReportsPath.Name = "grpReportsPath";
            this.grpReportsPath.Size = new System.Drawing.Size(370, 91);
            this.grpReportsPath.TabIndex = 77;
            this.grpReportsPath.TabStop = false;
            this.grpReportsPath.Text = "Reports Path";
            // 
            // butSetAllRepPath
            // 
            this.butSetAllRepPath.Location = new System.Drawing.Point(150, 58);
            this.butSetAllRepPath.Name = "butSetAllRepPath";
            this.butSetAllRepPath.Size = new System.Drawing.Size(75, 23);
            this.butSetAllRepPath.TabIndex = 60;
            this.butSetAllRepPath.Text = "Set All";
            this.butSetAllRepPath.UseVisualStyleBackColor = true;
            this.butSetAllRepPath.Visible = false;
            this.butSetAllRepPath.Click += new System.EventHandler(this.butSetAllRepPath_Click);
            // 
            // grpWordFile
            // 
            this.grpWordFile.Controls.Add(this.butWordImages);
            this.grpWordFile.Controls.Add(this.butOpenWordFile);
            this.grpWordFile.Controls.Add(this.edWordFile);
            this.grpWordFile.Controls.Add(this.butBrowseWordFile);
            this.grpWordFile.Location = new System.Drawing.Point(15, 585);
            this.grpWordFile.Name = "grpWordFile";
            this.grpWordFile.Size = new System.Drawing.Size(370, 91);
            this.grpWordFile.TabIndex = 78;
            this.grpWordFile.TabStop = false;
            this.grpWordFile.Text = "Word File";
            // 
            // butWordImages
            // 
            this.butWordImages.Location = new System.Drawing.Point(134, 58);
            this.butWordImages.Name = "butWordImages";
            this.butWordImages.Size = new System.Drawing.Size(106, 23);
            this.butWordImages.TabIndex = 60;
            this.butWordImages.Text = "Image Manager...";
            this.butWordImages.UseVisualStyleBackColor = true;
            this.butWordImages.Click += new System.EventHandler(this.butWordImages_Click);
            // 
            // butOpenWordFile
            // 
            this.butOpenWordFile.Location = new System.Drawing.Point(289, 58);
            this.butOpenWordFile.Name = "butOpenWordFile";
            this.butOpenWordFile.Size = new System.Drawing.Size(75, 23);
            this.butOpenWordFile.TabIndex = 59;
            this.butOpenWordFile.Text = "Open...";
            this.butOpenWordFile.UseVisualStyleBackColor = true;
            this.butOpenWordFile.Click += new System.EventHandler(this.butOpenWordFile_Click);
            // 
            // edWordFile
            // 
            this.edWordFile.Location = new System.Drawing.Point(10, 17);
            this.edWordFile.Multiline = true;
            this.edWordFile.Name = "edWordFile";
            this.edWordFile.Size = new System.Drawing.Size(354, 37);
            this.edWordFile.TabIndex = 56;
            this.edWordFile.TabStop = false;
            // 
            // butBrowseWordFile
            // 
            this.butBrowseWordFile.Location = new System.Drawing.Point(10, 58);
            this.butBrowseWordFile.Name = "butBrowseWordFile";
            this.butBrowseWordFile.Size = new System.Drawing.Size(75, 23);
            this.butBrowseWordFile.TabIndex = 58;
            this.butBrowseWordFile.Text = "Browse...";
            this.butBrowseWordFile.UseVisualStyleBackColor = true;
            this.butBrowseWordFile.Click += new System.EventHandler(this.butBrowseWordFile_Click);
            // 
            // labMode
            // 
            this.labMode.AutoSize = true;
            this.labMode.Location = new System.Drawing.Point(427, 21);
            this.labMode.Name = "labMode";
            this.labMode.Size = new System.Drawing.Size(37, 13);
            this.labMode.TabIndex = 79;
            this.labMode.Text = "Mode:";
            // 
            // cmbMode
            // 
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Items.AddRange(new object[] {
            "PDF",
            "PNG"});
            this.cmbMode.Location = new System.Drawing.Point(470, 16);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new System.Drawing.Size(67, 21);
            this.cmbMode.TabIndex = 80;
            this.cmbMode.SelectedValueChanged += new System.EventHandler(this.cmbMode_SelectedValueChanged);
            // 
            // grpCBEMA
            // 
            this.grpCBEMA.Controls.Add(this.cmbCBEMAChartType);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_FilterSubCycle);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_ColorCoded);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_NG);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L3G);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L2G);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L1G);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L3N);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L2N);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L1N);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L3L1);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L2L3);
            this.grpCBEMA.Controls.Add(this.chkCBEMA_L1L2);
            this.grpCBEMA.Controls.Add(this.grpCBEMAZoom);
            this.grpCBEMA.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpCBEMA.Location = new System.Drawing.Point(786, 603);
            this.grpCBEMA.Name = "grpCBEMA";
            this.grpCBEMA.Size = new System.Drawing.Size(370, 144);
            this.grpCBEMA.TabIndex = 82;
            this.grpCBEMA.TabStop = false;
            this.grpCBEMA.Text = "Channels";
            this.grpCBEMA.Enter += new System.EventHandler(this.grpITICBEMA_Enter);
            // 
            // cmbCBEMAChartType
            // 
            this.cmbCBEMAChartType.FormattingEnabled = true;
            this.cmbCBEMAChartType.Items.AddRange(new object[] {
            "ITI(CBEMA) Plot",
            "IEC 62040-3 Curve 1",
            "IEC 62040-3 Curve 2",
            "IEC 62040-3 Curve 3"});
            this.cmbCBEMAChartType.Location = new System.Drawing.Point(36, 116);
            this.cmbCBEMAChartType.Name = "cmbCBEMAChartType";
            this.cmbCBEMAChartType.Size = new System.Drawing.Size(121, 22);
            this.cmbCBEMAChartType.TabIndex = 42;
            this.cmbCBEMAChartType.SelectedIndexChanged += new System.EventHandler(this.cmbCBEMAChartType_SelectedIndexChanged);
            // 
            // chkCBEMA_FilterSubCycle
            // 
            this.chkCBEMA_FilterSubCycle.AutoSize = true;
            this.chkCBEMA_FilterSubCycle.Location = new System.Drawing.Point(11, 96);
            this.chkCBEMA_FilterSubCycle.Name = "chkCBEMA_FilterSubCycle";
            this.chkCBEMA_FilterSubCycle.Size = new System.Drawing.Size(97, 18);
            this.chkCBEMA_FilterSubCycle.TabIndex = 41;
            this.chkCBEMA_FilterSubCycle.Text = "Filter Subcycle";
            this.chkCBEMA_FilterSubCycle.UseVisualStyleBackColor = true;
            this.chkCBEMA_FilterSubCycle.CheckedChanged += new System.EventHandler(this.chkCBEMA_FilterSubCycle_CheckedChanged);
            // 
            // chkCBEMA_ColorCoded
            // 
            this.chkCBEMA_ColorCoded.AutoSize = true;
            this.chkCBEMA_ColorCoded.Location = new System.Drawing.Point(11, 76);
            this.chkCBEMA_ColorCoded.Name = "chkCBEMA_ColorCoded";
            this.chkCBEMA_ColorCoded.Size = new System.Drawing.Size(85, 18);
            this.chkCBEMA_ColorCoded.TabIndex = 40;
            this.chkCBEMA_ColorCoded.Text = "Color Coded";
            this.chkCBEMA_ColorCoded.UseVisualStyleBackColor = true;
            this.chkCBEMA_ColorCoded.CheckedChanged += new System.EventHandler(this.chkCBEMA_ColorCoded_CheckedChanged);
            // 
            // chkCBEMA_NG
            // 
            this.chkCBEMA_NG.AutoSize = true;
            this.chkCBEMA_NG.Location = new System.Drawing.Point(127, 76);
            this.chkCBEMA_NG.Name = "chkCBEMA_NG";
            this.chkCBEMA_NG.Size = new System.Drawing.Size(45, 18);
            this.chkCBEMA_NG.TabIndex = 39;
            this.chkCBEMA_NG.Text = "N-G";
            this.chkCBEMA_NG.UseVisualStyleBackColor = true;
            this.chkCBEMA_NG.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L3G
            // 
            this.chkCBEMA_L3G.AutoSize = true;
            this.chkCBEMA_L3G.Location = new System.Drawing.Point(127, 56);
            this.chkCBEMA_L3G.Name = "chkCBEMA_L3G";
            this.chkCBEMA_L3G.Size = new System.Drawing.Size(50, 18);
            this.chkCBEMA_L3G.TabIndex = 38;
            this.chkCBEMA_L3G.Text = "L3-G";
            this.chkCBEMA_L3G.UseVisualStyleBackColor = true;
            this.chkCBEMA_L3G.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L2G
            // 
            this.chkCBEMA_L2G.AutoSize = true;
            this.chkCBEMA_L2G.Location = new System.Drawing.Point(127, 36);
            this.chkCBEMA_L2G.Name = "chkCBEMA_L2G";
            this.chkCBEMA_L2G.Size = new System.Drawing.Size(50, 18);
            this.chkCBEMA_L2G.TabIndex = 37;
            this.chkCBEMA_L2G.Text = "L2-G";
            this.chkCBEMA_L2G.UseVisualStyleBackColor = true;
            this.chkCBEMA_L2G.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L1G
            // 
            this.chkCBEMA_L1G.AutoSize = true;
            this.chkCBEMA_L1G.Location = new System.Drawing.Point(127, 16);
            this.chkCBEMA_L1G.Name = "chkCBEMA_L1G";
            this.chkCBEMA_L1G.Size = new System.Drawing.Size(50, 18);
            this.chkCBEMA_L1G.TabIndex = 36;
            this.chkCBEMA_L1G.Text = "L1-G";
            this.chkCBEMA_L1G.UseVisualStyleBackColor = true;
            this.chkCBEMA_L1G.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L3N
            // 
            this.chkCBEMA_L3N.AutoSize = true;
            this.chkCBEMA_L3N.Location = new System.Drawing.Point(72, 56);
            this.chkCBEMA_L3N.Name = "chkCBEMA_L3N";
            this.chkCBEMA_L3N.Size = new System.Drawing.Size(49, 18);
            this.chkCBEMA_L3N.TabIndex = 35;
            this.chkCBEMA_L3N.Text = "L3-N";
            this.chkCBEMA_L3N.UseVisualStyleBackColor = true;
            this.chkCBEMA_L3N.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L2N
            // 
            this.chkCBEMA_L2N.AutoSize = true;
            this.chkCBEMA_L2N.Location = new System.Drawing.Point(72, 36);
            this.chkCBEMA_L2N.Name = "chkCBEMA_L2N";
            this.chkCBEMA_L2N.Size = new System.Drawing.Size(49, 18);
            this.chkCBEMA_L2N.TabIndex = 34;
            this.chkCBEMA_L2N.Text = "L2-N";
            this.chkCBEMA_L2N.UseVisualStyleBackColor = true;
            this.chkCBEMA_L2N.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L1N
            // 
            this.chkCBEMA_L1N.AutoSize = true;
            this.chkCBEMA_L1N.Location = new System.Drawing.Point(72, 16);
            this.chkCBEMA_L1N.Name = "chkCBEMA_L1N";
            this.chkCBEMA_L1N.Size = new System.Drawing.Size(49, 18);
            this.chkCBEMA_L1N.TabIndex = 33;
            this.chkCBEMA_L1N.Text = "L1-N";
            this.chkCBEMA_L1N.UseVisualStyleBackColor = true;
            this.chkCBEMA_L1N.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L3L1
            // 
            this.chkCBEMA_L3L1.AutoSize = true;
            this.chkCBEMA_L3L1.Location = new System.Drawing.Point(11, 56);
            this.chkCBEMA_L3L1.Name = "chkCBEMA_L3L1";
            this.chkCBEMA_L3L1.Size = new System.Drawing.Size(54, 18);
            this.chkCBEMA_L3L1.TabIndex = 32;
            this.chkCBEMA_L3L1.Text = "L3-L1";
            this.chkCBEMA_L3L1.UseVisualStyleBackColor = true;
            this.chkCBEMA_L3L1.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L2L3
            // 
            this.chkCBEMA_L2L3.AutoSize = true;
            this.chkCBEMA_L2L3.Location = new System.Drawing.Point(11, 36);
            this.chkCBEMA_L2L3.Name = "chkCBEMA_L2L3";
            this.chkCBEMA_L2L3.Size = new System.Drawing.Size(54, 18);
            this.chkCBEMA_L2L3.TabIndex = 31;
            this.chkCBEMA_L2L3.Text = "L2-L3";
            this.chkCBEMA_L2L3.UseVisualStyleBackColor = true;
            this.chkCBEMA_L2L3.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // chkCBEMA_L1L2
            // 
            this.chkCBEMA_L1L2.AutoSize = true;
            this.chkCBEMA_L1L2.Location = new System.Drawing.Point(11, 16);
            this.chkCBEMA_L1L2.Name = "chkCBEMA_L1L2";
            this.chkCBEMA_L1L2.Size = new System.Drawing.Size(54, 18);
            this.chkCBEMA_L1L2.TabIndex = 30;
            this.chkCBEMA_L1L2.Text = "L1-L2";
            this.chkCBEMA_L1L2.UseVisualStyleBackColor = true;
            this.chkCBEMA_L1L2.CheckedChanged += new System.EventHandler(this.chkCBEMA_CheckedChanged);
            // 
            // grpCBEMAZoom
            // 
            this.grpCBEMAZoom.Controls.Add(this.butSetAllCBEMA);
            this.grpCBEMAZoom.Controls.Add(this.butCBEMAGetZoom);
            this.grpCBEMAZoom.Controls.Add(this.txtCBEMADurMax);
            this.grpCBEMAZoom.Controls.Add(this.txtCBEMADurMin);
            this.grpCBEMAZoom.Controls.Add(this.label32);
            this.grpCBEMAZoom.Controls.Add(this.label33);
            this.grpCBEMAZoom.Controls.Add(this.txtCBEMAPercMax);
            this.grpCBEMAZoom.Controls.Add(this.txtCBEMAPercMin);
            this.grpCBEMAZoom.Controls.Add(this.label30);
            this.grpCBEMAZoom.Controls.Add(this.label31);
            this.grpCBEMAZoom.Controls.Add(this.chkCBEMAZoomFull);
            this.grpCBEMAZoom.Location = new System.Drawing.Point(180, 12);
            this.grpCBEMAZoom.Name = "grpCBEMAZoom";
            this.grpCBEMAZoom.Size = new System.Drawing.Size(183, 120);
            this.grpCBEMAZoom.TabIndex = 29;
            this.grpCBEMAZoom.TabStop = false;
            this.grpCBEMAZoom.Text = "Zoom";
            // 
            // butSetAllCBEMA
            // 
            this.butSetAllCBEMA.Location = new System.Drawing.Point(30, 93);
            this.butSetAllCBEMA.Name = "butSetAllCBEMA";
            this.butSetAllCBEMA.Size = new System.Drawing.Size(75, 23);
            this.butSetAllCBEMA.TabIndex = 69;
            this.butSetAllCBEMA.Text = "Set All";
            this.butSetAllCBEMA.UseVisualStyleBackColor = true;
            this.butSetAllCBEMA.Click += new System.EventHandler(this.butSetAllCBEMA_Click);
            // 
            // butCBEMAGetZoom
            // 
            this.butCBEMAGetZoom.Location = new System.Drawing.Point(121, 93);
            this.butCBEMAGetZoom.Name = "butCBEMAGetZoom";
            this.butCBEMAGetZoom.Size = new System.Drawing.Size(49, 23);
            this.butCBEMAGetZoom.TabIndex = 68;
            this.butCBEMAGetZoom.Text = "Get";
            this.butCBEMAGetZoom.UseVisualStyleBackColor = true;
            this.butCBEMAGetZoom.Click += new System.EventHandler(this.butCBEMAGetZoom_Click);
            // 
            // txtCBEMADurMax
            // 
            this.txtCBEMADurMax.Location = new System.Drawing.Point(123, 68);
            this.txtCBEMADurMax.Name = "txtCBEMADurMax";
            this.txtCBEMADurMax.Size = new System.Drawing.Size(45, 20);
            this.txtCBEMADurMax.TabIndex = 8;
            this.txtCBEMADurMax.Leave += new System.EventHandler(this.txtCBEMADurMax_Leave);
            // 
            // txtCBEMADurMin
            // 
            this.txtCBEMADurMin.Location = new System.Drawing.Point(123, 42);
            this.txtCBEMADurMin.Name = "txtCBEMADurMin";
            this.txtCBEMADurMin.Size = new System.Drawing.Size(45, 20);
            this.txtCBEMADurMin.TabIndex = 7;
            this.txtCBEMADurMin.Leave += new System.EventHandler(this.txtCBEMADurMin_Leave);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(95, 71);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(27, 14);
            this.label32.TabIndex = 6;
            this.label32.Text = "Max";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(98, 44);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(23, 14);
            this.label33.TabIndex = 5;
            this.label33.Text = "Min";
            // 
            // txtCBEMAPercMax
            // 
            this.txtCBEMAPercMax.Location = new System.Drawing.Point(41, 68);
            this.txtCBEMAPercMax.Name = "txtCBEMAPercMax";
            this.txtCBEMAPercMax.Size = new System.Drawing.Size(45, 20);
            this.txtCBEMAPercMax.TabIndex = 4;
            this.txtCBEMAPercMax.Leave += new System.EventHandler(this.txtCBEMAPercMax_Leave);
            // 
            // txtCBEMAPercMin
            // 
            this.txtCBEMAPercMin.Location = new System.Drawing.Point(41, 42);
            this.txtCBEMAPercMin.Name = "txtCBEMAPercMin";
            this.txtCBEMAPercMin.Size = new System.Drawing.Size(45, 20);
            this.txtCBEMAPercMin.TabIndex = 3;
            this.txtCBEMAPercMin.Leave += new System.EventHandler(this.txtCBEMAPercMin_Leave);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(3, 71);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(37, 14);
            this.label30.TabIndex = 2;
            this.label30.Text = "%Max";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(6, 44);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(33, 14);
            this.label31.TabIndex = 1;
            this.label31.Text = "%Min";
            // 
            // chkCBEMAZoomFull
            // 
            this.chkCBEMAZoomFull.AutoSize = true;
            this.chkCBEMAZoomFull.Location = new System.Drawing.Point(16, 19);
            this.chkCBEMAZoomFull.Name = "chkCBEMAZoomFull";
            this.chkCBEMAZoomFull.Size = new System.Drawing.Size(76, 18);
            this.chkCBEMAZoomFull.TabIndex = 0;
            this.chkCBEMAZoomFull.Text = "Full Range";
            this.chkCBEMAZoomFull.UseVisualStyleBackColor = true;
            this.chkCBEMAZoomFull.CheckedChanged += new System.EventHandler(this.chkCBEMAZoomFull_CheckedChanged);
            // 
            // cmbLinkPages
            // 
            this.cmbLinkPages.AutoSize = true;
            this.cmbLinkPages.Location = new System.Drawing.Point(246, 277);
            this.cmbLinkPages.Name = "cmbLinkPages";
            this.cmbLinkPages.Size = new System.Drawing.Size(89, 17);
            this.cmbLinkPages.TabIndex = 83;
            this.cmbLinkPages.Text = "Update Chart";
            this.cmbLinkPages.UseVisualStyleBackColor = true;
            this.cmbLinkPages.CheckedChanged += new System.EventHandler(this.cmbLinkPages_CheckedChanged);
            // 
            // ScriptEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(891, 607);
            this.Controls.Add(this.cmbLinkPages);
            this.Controls.Add(this.grpCBEMA);
            this.Controls.Add(this.cmbMode);
            this.Controls.Add(this.labMode);
            this.Controls.Add(this.grpWordFile);
            this.Controls.Add(this.grpReportsPath);
            this.Controls.Add(this.butSetupYAxis);
            this.Controls.Add(this.grpWaveforms);
            this.Controls.Add(this.grpPower);
            this.Controls.Add(this.grpScriptFiles);
            this.Controls.Add(this.grpTHD);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butRemove);
            this.Controls.Add(this.cmbCharts);
            this.Controls.Add(this.grpFreq);
            this.Controls.Add(this.grpCurrent);
            this.Controls.Add(this.gridScript);
            this.Controls.Add(this.grpScriptSetup);
            this.Controls.Add(this.grpComment);
            this.Controls.Add(this.grpVolts);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ScriptEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Script Editor";
            this.Activated += new System.EventHandler(this.ScriptEditor_Activated);
            this.Deactivate += new System.EventHandler(this.ScriptEditor_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScriptEditor_FormClosed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScriptEditor_Paint);
            this.grpVolts.ResumeLayout(false);
            this.grpVolts.PerformLayout();
            this.grpYAxis.ResumeLayout(false);
            this.grpYAxis.PerformLayout();
            this.grpComment.ResumeLayout(false);
            this.grpComment.PerformLayout();
            this.grpScriptSetup.ResumeLayout(false);
            this.grpHeader.ResumeLayout(false);
            this.grpHeader.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridScript)).EndInit();
            this.grpCurrent.ResumeLayout(false);
            this.grpCurrent.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpFreq.ResumeLayout(false);
            this.grpFreq.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grpTHD.ResumeLayout(false);
            this.grpTHD.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpScriptFiles.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.grpPower.ResumeLayout(false);
            this.grpPower.PerformLayout();
            this.grpWaveforms.ResumeLayout(false);
            this.grpWaveforms.PerformLayout();
            this.grpReportsPath.ResumeLayout(false);
            this.grpReportsPath.PerformLayout();
            this.grpWordFile.ResumeLayout(false);
            this.grpWordFile.PerformLayout();
            this.grpCBEMA.ResumeLayout(false);
            this.grpCBEMA.PerformLayout();
            this.grpCBEMAZoom.ResumeLayout(false);
            this.grpCBEMAZoom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
