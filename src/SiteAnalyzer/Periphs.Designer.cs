using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Microsoft.Win32;
using C1.C1Zip; 

namespace SiteAnalyzer
{
	//=========================
	public partial class Periphs : System.Windows.Forms.Form
	{
		/// <summary>
		/// Indexed by PERIPH_TYPE value, so order must match the enum: index 5 (HT) and index 1
		/// (TH) both show "T/H".
		/// </summary>
		public static string[] m_PerTypeLabels = new string[] {"None","T/H","Dust","AirP","DCV","T/H","DCI","DCW"} ;
		public static string[] m_DCWChanLabels = new string[] {"VDC Min","VDC Max","VDC Avg","VAC Min","VAC Max","VAC Avg","VRip Min","VRip Max","VRip Avg",
																"IDC Min","IDC Max","IDC Avg","IAC Min","IAC Max","IAC Avg","IRip Min","IRip Max","IRip Avg",
																"kW Min","kW Max","kW Avg"};
		/// <summary>
		/// One flag per entry of m_PerTypeLabels, sized from that array so both stay the same
		/// length.
		/// </summary>
		public static bool[] m_FirstEnabled = new bool[m_PerTypeLabels.Length];

		private static List<PeriphItem> m_PeriphList = new List<PeriphItem>();
		private static List<int> m_PeriphOrder = new List<int>();
		public enum PERIPH_TYPE {
						NONE=0,
						TH=1,
						DU=2,
						AP=3,
						DC=4,
						/// <summary>
						/// Numbering is explicit because values index m_PerTypeLabels and
						/// m_FirstEnabled.
						/// </summary>
						HT=5,	// External T/H sensor
						DA=6,
						DW=7
						}
		/// <summary>
		/// Slots of PeriphLogEntry.vals for a TH unit: temperature, humidity and their spread over
		/// the last hour (FillTempHumChart reads vals[0..3] in this order).
		/// </summary>
		public enum RMS_COLOR { TEMP = 0, HUM = 1, HPLOTTMP = 2, HPLOTHUM = 3 }
		/// <summary>
		/// Slots of PeriphLogEntry.vals for an AP unit, in the order its log stores them (shown as
		/// Min, Max and Avg).
		/// </summary>
		public enum AP_COLOR { D0P3M = 0, D0P5M = 1, D1M = 2 }

		//=========================
		private class ZoomLoc
		{
			public DateTime start;
			public DateTime end;
		}
		//=========================
		public class PeriphLogEntry
		{
			public DateTime dt;
			/// <summary>
			/// Fixed at four slots even though m_DCWChanLabels lists 21 labels; channel index past
			/// 3 will not fit here.
			/// </summary>
			public float[] vals = new float [4];	// Allow maximum of 4 channels for any device
		}
		//=========================
		public class PeriphItem
		{
			public string pidstr;
			public string note;
			public PERIPH_TYPE ptype;
			public string label ;
			public string fpath;	// Periph file location
			public bool notechanged ;
			public float vmult;
			public float imult;
			/// <summary>
			/// One flag per slot of PeriphLogEntry.vals; keep both lengths equal.
			/// </summary>
			public bool[] dispvals = new bool [4];	// Enable visibility of channels
			public List<PeriphLogEntry> logvals = new List<PeriphLogEntry>();
		}
		//=========================
		public class HeaderInfo
		{
			// Three header lines for report
			public string line1 ;
			public string line2 ;
			public string line3 ;
		}
		//=========================
		class VertScale
		{
			public bool enable = true;
			public string minval = "";
			public string maxval = "";
		}

		//=========================
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Periphs));
			this.label2 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.labFormHeading = new System.Windows.Forms.Label();
			this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.butZoomForward = new System.Windows.Forms.Button();
			this.butZoomBack = new System.Windows.Forms.Button();
			this.butResetZoom = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.AnnotEdit = new System.Windows.Forms.TextBox();
			this.labInfoLine3 = new System.Windows.Forms.Label();
			this.labInfoLine2 = new System.Windows.Forms.Label();
			this.labInfoLine1 = new System.Windows.Forms.Label();
			this.labDate = new System.Windows.Forms.Label();
			this.grpZoomSettings = new System.Windows.Forms.GroupBox();
			this.butSetAll = new System.Windows.Forms.Button();
			this.butSetZoom = new System.Windows.Forms.Button();
			this.labZoomEnd = new System.Windows.Forms.Label();
			this.labZoomStart = new System.Windows.Forms.Label();
			this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
			this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
			this.butPrint = new System.Windows.Forms.Button();
			this.grpSetup = new System.Windows.Forms.GroupBox();
			this.butChannels = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbContent = new System.Windows.Forms.ComboBox();
			this.butExport = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.butCapture = new CalreRen.PictureButton();
			this.chkLegend = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
			this.panel1.SuspendLayout();
			this.grpZoomSettings.SuspendLayout();
			this.grpSetup.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(655, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 14);
			this.label2.TabIndex = 19;
			this.label2.Text = "Date:";
			// 
			// listBox1
			// 
			this.listBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 14;
			this.listBox1.Location = new System.Drawing.Point(653, 22);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(109, 158);
			this.listBox1.TabIndex = 18;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// labFormHeading
			// 
			this.labFormHeading.AutoSize = true;
			this.labFormHeading.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labFormHeading.Location = new System.Drawing.Point(193, 9);
			this.labFormHeading.Name = "labFormHeading";
			this.labFormHeading.Size = new System.Drawing.Size(260, 37);
			this.labFormHeading.TabIndex = 17;
			this.labFormHeading.Text = "Peripheral Logs";
			this.labFormHeading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// c1Chart1
			// 
			this.c1Chart1.BackColor = System.Drawing.Color.White;
			this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
			this.c1Chart1.Location = new System.Drawing.Point(6, 82);
			this.c1Chart1.Name = "c1Chart1";
			this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
			this.c1Chart1.Size = new System.Drawing.Size(610, 334);
			this.c1Chart1.TabIndex = 16;
			this.c1Chart1.ToolTip.AutoPopDelay = 15000;
			this.c1Chart1.ToolTip.Enabled = true;
			this.c1Chart1.ToolTip.InitialDelay = 100;
			this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
			this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
			this.c1Chart1.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_Paint);
			this.c1Chart1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c1Chart1_KeyDown);
			this.c1Chart1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDoubleClick);
			this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
			this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
			this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
			// 
			// butZoomForward
			// 
			this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butZoomForward.Location = new System.Drawing.Point(735, 290);
			this.butZoomForward.Name = "butZoomForward";
			this.butZoomForward.Size = new System.Drawing.Size(17, 23);
			this.butZoomForward.TabIndex = 59;
			this.butZoomForward.Text = ">";
			this.butZoomForward.UseVisualStyleBackColor = true;
			this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
			// 
			// butZoomBack
			// 
			this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butZoomBack.Location = new System.Drawing.Point(643, 290);
			this.butZoomBack.Name = "butZoomBack";
			this.butZoomBack.Size = new System.Drawing.Size(17, 23);
			this.butZoomBack.TabIndex = 58;
			this.butZoomBack.Text = "<";
			this.butZoomBack.UseVisualStyleBackColor = true;
			this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
			// 
			// butResetZoom
			// 
			this.butResetZoom.Location = new System.Drawing.Point(660, 290);
			this.butResetZoom.Name = "butResetZoom";
			this.butResetZoom.Size = new System.Drawing.Size(75, 23);
			this.butResetZoom.TabIndex = 57;
			this.butResetZoom.Text = "Reset Zoom";
			this.butResetZoom.UseVisualStyleBackColor = true;
			this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.ContextMenuStrip = this.contextMenuStrip1;
			this.panel1.Controls.Add(this.AnnotEdit);
			this.panel1.Controls.Add(this.labInfoLine3);
			this.panel1.Controls.Add(this.labInfoLine2);
			this.panel1.Controls.Add(this.labInfoLine1);
			this.panel1.Controls.Add(this.labDate);
			this.panel1.Controls.Add(this.labFormHeading);
			this.panel1.Controls.Add(this.c1Chart1);
			this.panel1.Location = new System.Drawing.Point(13, 10);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(621, 429);
			this.panel1.TabIndex = 60;
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// AnnotEdit
			// 
			this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AnnotEdit.Location = new System.Drawing.Point(536, 19);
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
			// labInfoLine3
			// 
			this.labInfoLine3.AutoSize = true;
			this.labInfoLine3.Location = new System.Drawing.Point(12, 56);
			this.labInfoLine3.Name = "labInfoLine3";
			this.labInfoLine3.Size = new System.Drawing.Size(57, 13);
			this.labInfoLine3.TabIndex = 22;
			this.labInfoLine3.Text = "Info Line 3";
			// 
			// labInfoLine2
			// 
			this.labInfoLine2.AutoSize = true;
			this.labInfoLine2.Location = new System.Drawing.Point(12, 39);
			this.labInfoLine2.Name = "labInfoLine2";
			this.labInfoLine2.Size = new System.Drawing.Size(57, 13);
			this.labInfoLine2.TabIndex = 21;
			this.labInfoLine2.Text = "Info Line 2";
			// 
			// labInfoLine1
			// 
			this.labInfoLine1.AutoSize = true;
			this.labInfoLine1.Location = new System.Drawing.Point(12, 22);
			this.labInfoLine1.Name = "labInfoLine1";
			this.labInfoLine1.Size = new System.Drawing.Size(57, 13);
			this.labInfoLine1.TabIndex = 20;
			this.labInfoLine1.Text = "Info Line 1";
			// 
			// labDate
			// 
			this.labDate.AutoSize = true;
			this.labDate.Location = new System.Drawing.Point(278, 46);
			this.labDate.Name = "labDate";
			this.labDate.Size = new System.Drawing.Size(76, 13);
			this.labDate.TabIndex = 18;
			this.labDate.Text = "StartEndDates";
			// 
			// grpZoomSettings
			// 
			this.grpZoomSettings.Controls.Add(this.butSetAll);
			this.grpZoomSettings.Controls.Add(this.butSetZoom);
			this.grpZoomSettings.Controls.Add(this.labZoomEnd);
			this.grpZoomSettings.Controls.Add(this.labZoomStart);
			this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
			this.grpZoomSettings.Controls.Add(this.dtZoomStart);
			this.grpZoomSettings.Location = new System.Drawing.Point(289, 445);
			this.grpZoomSettings.Name = "grpZoomSettings";
			this.grpZoomSettings.Size = new System.Drawing.Size(216, 68);
			this.grpZoomSettings.TabIndex = 61;
			this.grpZoomSettings.TabStop = false;
			this.grpZoomSettings.Text = "Zoom Settings";
			// 
			// butSetAll
			// 
			this.butSetAll.Location = new System.Drawing.Point(173, 40);
			this.butSetAll.Name = "butSetAll";
			this.butSetAll.Size = new System.Drawing.Size(35, 23);
			this.butSetAll.TabIndex = 5;
			this.butSetAll.Text = "All";
			this.butSetAll.UseVisualStyleBackColor = true;
			this.butSetAll.Click += new System.EventHandler(this.butSetAll_Click);
			// 
			// butSetZoom
			// 
			this.butSetZoom.Location = new System.Drawing.Point(173, 14);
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
			this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
			this.dtZoomEnd.TabIndex = 1;
			this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
			// 
			// dtZoomStart
			// 
			this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
			this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtZoomStart.Location = new System.Drawing.Point(36, 17);
			this.dtZoomStart.Name = "dtZoomStart";
			this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
			this.dtZoomStart.TabIndex = 0;
			this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
			// 
			// butPrint
			// 
			this.butPrint.Location = new System.Drawing.Point(658, 353);
			this.butPrint.Name = "butPrint";
			this.butPrint.Size = new System.Drawing.Size(75, 23);
			this.butPrint.TabIndex = 67;
			this.butPrint.Text = "Print";
			this.butPrint.UseVisualStyleBackColor = true;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// grpSetup
			// 
			this.grpSetup.Controls.Add(this.butChannels);
			this.grpSetup.Controls.Add(this.label1);
			this.grpSetup.Controls.Add(this.cmbContent);
			this.grpSetup.Location = new System.Drawing.Point(645, 186);
			this.grpSetup.Name = "grpSetup";
			this.grpSetup.Size = new System.Drawing.Size(117, 99);
			this.grpSetup.TabIndex = 76;
			this.grpSetup.TabStop = false;
			this.grpSetup.Text = "Setup:";
			// 
			// butChannels
			// 
			this.butChannels.Location = new System.Drawing.Point(15, 68);
			this.butChannels.Name = "butChannels";
			this.butChannels.Size = new System.Drawing.Size(75, 23);
			this.butChannels.TabIndex = 68;
			this.butChannels.Text = "Channels...";
			this.butChannels.UseVisualStyleBackColor = true;
			this.butChannels.Click += new System.EventHandler(this.butChannels_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Content:";
			// 
			// cmbContent
			// 
			this.cmbContent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbContent.FormattingEnabled = true;
			this.cmbContent.Location = new System.Drawing.Point(8, 38);
			this.cmbContent.Name = "cmbContent";
			this.cmbContent.Size = new System.Drawing.Size(89, 21);
			this.cmbContent.TabIndex = 0;
			this.cmbContent.SelectedIndexChanged += new System.EventHandler(this.cmbContent_SelectedIndexChanged);
			// 
			// butExport
			// 
			this.butExport.Location = new System.Drawing.Point(660, 387);
			this.butExport.Name = "butExport";
			this.butExport.Size = new System.Drawing.Size(75, 23);
			this.butExport.TabIndex = 77;
			this.butExport.Text = "Export...";
			this.butExport.UseVisualStyleBackColor = true;
			this.butExport.Click += new System.EventHandler(this.butExport_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 15000;
			this.toolTip1.InitialDelay = 500;
			this.toolTip1.ReshowDelay = 100;
			this.toolTip1.UseAnimation = false;
			this.toolTip1.UseFading = false;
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
			this.butCapture.Location = new System.Drawing.Point(671, 319);
			this.butCapture.Name = "butCapture";
			this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
			this.butCapture.Size = new System.Drawing.Size(43, 31);
			this.butCapture.Stretch = true;
			this.butCapture.TabIndex = 56;
			this.butCapture.Text = "Save To Clipboard";
			this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
			this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
			// 
			// chkLegend
			// 
			this.chkLegend.AutoSize = true;
			this.chkLegend.Location = new System.Drawing.Point(660, 422);
			this.chkLegend.Name = "chkLegend";
			this.chkLegend.Size = new System.Drawing.Size(62, 17);
			this.chkLegend.TabIndex = 89;
			this.chkLegend.Text = "Legend";
			this.chkLegend.UseVisualStyleBackColor = true;
			this.chkLegend.CheckedChanged += new System.EventHandler(this.chkLegend_CheckedChanged);
			// 
			// Periphs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(790, 576);
			this.Controls.Add(this.chkLegend);
			this.Controls.Add(this.butExport);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.grpSetup);
			this.Controls.Add(this.grpZoomSettings);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.butZoomForward);
			this.Controls.Add(this.butZoomBack);
			this.Controls.Add(this.butResetZoom);
			this.Controls.Add(this.butCapture);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.listBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Periphs";
			this.ShowInTaskbar = false;
			this.Text = "Periphs";
			this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Periphs_Scroll);
			this.SizeChanged += new System.EventHandler(this.Periphs_SizeChanged);
			this.VisibleChanged += new System.EventHandler(this.Periphs_VisibleChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Periphs_Paint);
			this.Resize += new System.EventHandler(this.Periphs_Resize);
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.grpZoomSettings.ResumeLayout(false);
			this.grpZoomSettings.PerformLayout();
			this.grpSetup.ResumeLayout(false);
			this.grpSetup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
//========================
}
