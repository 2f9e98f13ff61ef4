/*
 * Shows one DCW snapshot at a time: 768 volt and amp sample pairs read from the site's
 * DCWSnapshots.lgd, drawn as up to two chart traces, summarised in a grid, and exported to CSV or
 * printed as a report. IndexSnapshotsFile scans the file once and builds an index of event IDs and
 * record offsets, plus a DataTable behind the event combo box. Choosing an event in the combo runs
 * cmbSnapshotID_SelectedValueChanged, which reads that record, computes DC, AC, ripple and kW,
 * resets zoom and redraws. Zoom state is a history of x ranges that FillSnapshotChart, ExportData
 * and the zoom buttons share. Import must run before the first chart fill so the axis range
 * settings exist. The date/time filter only narrows the combo's DataView and does not touch the
 * loaded samples.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using C1.Win.C1Chart;
using CalreRen;

namespace SiteAnalyzer
{
	/// <summary>
	/// Summary description for DCWSnapshotForm.
	/// </summary>
	public class DCWSnapshotForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Colors handed to each loaded snapshot's series: index 0 colors the volts trace and index
		/// 1 the amps trace.
		/// </summary>
		private Color[] SeriesColorTable = new Color[] {
			Color.Red, Color.Black, //Volts, Amps
			Color.Blue, 
			Color.DarkKhaki, 
			Color.DarkMagenta, 
			Color.DarkOliveGreen, 
			Color.DarkOrange, 
			Color.DarkOrchid, 
			Color.DarkRed, 
			Color.DarkSalmon, 
			Color.DarkSeaGreen, 
			Color.DarkSlateBlue, 
			Color.DarkTurquoise, 
			Color.GreenYellow, 
			Color.DeepPink, 
			Color.DarkGoldenrod};

		/// <summary>
		/// Ripple percent is only computed when the absolute mean volts exceed this value;
		/// otherwise ComputeDCWVals stores float.MaxValue, which shows as a blank cell.
		/// </summary>
		public static float RIPPLE_DCVAVG_MIN = 2.0f;
		/// <summary>
		/// Same cut-off for the amps ripple: the absolute mean amps must exceed 10.0, or the ripple
		/// is stored as float.MaxValue.
		/// </summary>
		public static float RIPPLE_DCIAVG_MIN = 10.0f;

		/// <summary>
		/// One index entry per record in the snapshots file, built by IndexSnapshotsFile and read
		/// back by ImportDCWSnapshot.
		/// </summary>
		private class DCWSnapshotsID
		{
			/// <summary>
			/// Event ID read from the first four bytes of the record.
			/// </summary>
			public uint eventid;
			/// <summary>
			/// Byte count stored in the record's size field; the next record starts 4 + bsz bytes
			/// after offset.
			/// </summary>
			public int bsz;
			/// <summary>
			/// Stream position of the size field, just past the event ID, where ImportDCWSnapshot
			/// seeks to re-read the record.
			/// </summary>
			public long offset;
		}
		/// <summary>
		/// Static, so every instance of this form shares one index; IndexSnapshotsFile clears it
		/// and rebuilds it.
		/// </summary>
		private static List<DCWSnapshotsID> m_DCWSnapshotsIndexList = new List<DCWSnapshotsID>();

		/// <summary>
		/// DateTime.MinValue means the filter range has not been loaded yet; FillForm then asks the
		/// event log form for its range, and NewSite puts this value back.
		/// </summary>
		DateTime m_dtStart = DateTime.MinValue;
		/// <summary>
		/// Upper end of the combo's date/time filter; used only while chkDateTimeFilter is checked.
		/// </summary>
		DateTime m_dtEnd = DateTime.MaxValue;

		/* Zooming/Panning Stuff Must be done as Event ID number changes*/
		private class ZoomLoc
		{
			/// <summary>
			/// Left end of a zoom window, in the same x units as m_PtCt.
			/// </summary>
			public float start;
			/// <summary>
			/// Right end of the zoom window, in m_PtCt units.
			/// </summary>
			public float end;
		}
		/// <summary>
		/// Zoom history: entry 0 is always the full range set by ResetZoom, and later entries come
		/// from mouse drags.
		/// </summary>
		List<ZoomLoc> ZoomList = new List<ZoomLoc>();
		/// <summary>
		/// Position of the shown window in ZoomList; back and forward buttons move it without
		/// changing the list.
		/// </summary>
		int ZoomIdx;

		/// <summary>
		/// Pixel x where the current drag began; with m_ZoomEndX it bounds the rubber-band box
		/// drawn in c1Chart1_PaintPlotArea.
		/// </summary>
		static int m_ZoomStartX = 0;
		/// <summary>
		/// Pixel x of the drag's current end, clamped to the plot area by c1Chart1_MouseMove.
		/// </summary>
		static int m_ZoomEndX = 0;
		/// <summary>
		/// Data x of the shown window's left edge; float.MinValue together with float.MaxValue in
		/// m_ZoomEnd means no zoom.
		/// </summary>
		float m_ZoomStart = float.MinValue;
		/// <summary>
		/// Data x of the shown window's right edge; float.MaxValue means the window runs to the
		/// last sample.
		/// </summary>
		float m_ZoomEnd = float.MaxValue;
		/// <summary>
		/// First sample index in the zoom window, set by ZoomUpdateIndexes and read by
		/// FillSnapshotChart and ExportData.
		/// </summary>
		int m_ZoomStartIdx = 0;
		/// <summary>
		/// Last sample index in the window, inclusive; FillSnapshotChart sets it to 767 when no
		/// zoom is set.
		/// </summary>
		int m_ZoomEndIdx = int.MaxValue;
		/// <summary>
		/// Data x under the mouse when a left-button drag began; c1Chart1_MouseUp pairs it with the
		/// release point.
		/// </summary>
		static float m_MouseZoomStartX = 0;
		/// <summary>
		/// True between a left-button press on a non-empty chart and its release; static, so shared
		/// by all instances of the form.
		/// </summary>
		static bool m_ZoomActive = false;
		/*****************************************************************/

		private class DCWSnapshotItem
		{
			/// <summary>
			/// Event ID of the loaded record, as chosen in the combo box.
			/// </summary>
			public uint eventid;
			/// <summary>
			/// Value read from the combo's Per ID column; it labels the series and grid row and
			/// keys the peripheral note lookup.
			/// </summary>
			public uint pid;
			/// <summary>
			/// Timestamp parsed from the combo's first column for this event.
			/// </summary>
			public DateTime dt;
			/// <summary>
			/// Peripheral note from PeriphsForm, shown in the grid's Note column and in the printed
			/// table.
			/// </summary>
			public string note;
			/// <summary>
			/// Index 0 is volts and 1 is amps: the RMS deviation from the mean, from
			/// ComputeDCWVals.
			/// </summary>
			public float[] ac;
			/// <summary>
			/// Index 0 is volts and 1 is amps: the mean of the samples.
			/// </summary>
			public float[] dc;
			/// <summary>
			/// Percent ac/dc for volts (0) and amps (1), or float.MaxValue when the mean is below
			/// the RIPPLE_ minimums.
			/// </summary>
			public float[] ripple;
			/// <summary>
			/// Mean of |volts| × |amps| over all samples, divided by 1000.
			/// </summary>
			public float kwatt;
			/// <summary>
			/// The raw sample pairs, preallocated with m_PtCt.Length zeroed entries before
			/// ImportDCWSnapshot replaces them.
			/// </summary>
			public DCW_VALS[] dcwvals;
			/// <summary>
			/// Line colors: index 0 for volts and 1 for amps.
			/// </summary>
			public Color[] seriescolor;
		}
		/// <summary>
		/// The snapshots being shown; cmbSnapshotID_SelectedValueChanged clears it before adding
		/// one, so it holds at most one entry.
		/// </summary>
		static private List<DCWSnapshotItem> m_DCWSnapshotList = new List<DCWSnapshotItem>();

		/*****************************************************************/

		DataTable m_DCWListTable;
		/// <summary>
		/// Sorted and filtered view of m_DCWListTable that serves as the combo's data source;
		/// UpdateDataView sets its sort and row filter.
		/// </summary>
		DataView m_DCWListDataView;
		/// <summary>
		/// Column names of the event list table; index 1 is the value and display member of the
		/// combo.
		/// </summary>
		static string[] DCWListCols = {"Timestamp", "EventID", "Per ID"};

		/*****************************************************************/

		static string[] SnapshotValsCols = {"Serial #", "Note", "VDC", "VAC", "VRip%", "IDC", "IAC", "IRip%", "kWatt"};
		/// <summary>
		/// Backing table for gridPeripherals. It is static but the constructor recreates it, so the
		/// newest form instance owns it.
		/// </summary>
		static DataTable m_DCWSnapshotValsTable = null;

		/******************************************************************/
		YAxisRangeMenu.RangeList m_VoltsRangeList = new YAxisRangeMenu.RangeList();
		/// <summary>
		/// Saved Y-axis ranges offered for the amps axis, stored under its own registry id.
		/// </summary>
		YAxisRangeMenu.RangeList m_AmpsRangeList = new YAxisRangeMenu.RangeList();
		/// <summary>
		/// Axis range choice for volts (0) and amps (1); Import creates both as auto before the
		/// chart reads them.
		/// </summary>
		YAxisRangeMenu.AxisRange[] m_AxisRanges = new YAxisRangeMenu.AxisRange[2];
		/// <summary>
		/// Right-click menu that picks Y-axis ranges; it is bound to the chart and redraws through
		/// FillSnapshotChart.
		/// </summary>
		YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
		/*****************************************************************/

		int m_DCWSnapshotID;

		/// <summary>
		/// Annotation layer on c1Chart1. It takes mouse events first and draws in the chart's Paint
		/// event.
		/// </summary>
		Annotations m_c1Chart1Annot;
		/// <summary>
		/// Print settings under the "DCWSnapshot" registry key, read here and written back after
		/// each print preview.
		/// </summary>
		PrintSetupReg m_PrintSetupReg;
		private System.Windows.Forms.Panel panel1;
		private C1.Win.C1FlexGrid.C1FlexGrid gridPeripherals;
		private System.Windows.Forms.TextBox AnnotEdit;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1Chart.C1Chart c1Chart1;
		private System.Windows.Forms.Button butZoomForward;
		private System.Windows.Forms.Button butZoomBack;
		private System.Windows.Forms.Button butResetZoom;
		private CalreRen.PictureButton butCapture;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.GroupBox grpFieldNotes;
		private System.Windows.Forms.CheckBox chkDisplayFN;
		private System.Windows.Forms.TextBox txtFieldNote;
		private System.Windows.Forms.GroupBox grpZoomSettings;
		private System.Windows.Forms.CheckBox chkDateTimeFilter;
		private System.Windows.Forms.Button butSetAll;
		private System.Windows.Forms.Button butSetZoom;
		private System.Windows.Forms.Label labZoomEnd;
		private System.Windows.Forms.Label labZoomStart;
		private System.Windows.Forms.DateTimePicker dtZoomEnd;
		private System.Windows.Forms.DateTimePicker dtZoomStart;
		private System.Windows.Forms.Label labSnapshotID;
		private C1.Win.C1List.C1Combo cmbSnapshotID;
		private System.Windows.Forms.GroupBox grpChannels;
		private System.Windows.Forms.CheckBox chkDCWAmps;
		private System.Windows.Forms.CheckBox chkDCWVolts;
		private System.Windows.Forms.Label labFieldNote;
		private System.Windows.Forms.Label labDateTime2;
		private System.Windows.Forms.Label labEventID;
		private System.Windows.Forms.Label labDateTime;
		private System.Windows.Forms.Button butViewData;
		private System.Windows.Forms.Button butPrint;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Decimal places for each value column (VDC through kWatt), indexed by grid column minus 3
		/// and shared with the printed table.
		/// </summary>
		static int[] m_NumDigs = new int[7];

		/// <summary>
		/// Order matters: controls must exist before the annotation layer, fonts and range menu
		/// attach to them, and m_PtCt must be filled before any chart fill or zoom uses it.
		/// </summary>
		public DCWSnapshotForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Loads saved print options such as orientation and comment, which RenderReport and
			// butPrint_Click read.
			m_PrintSetupReg = new PrintSetupReg("DCWSnapshot");
			m_PrintSetupReg.ReadRegVals();

			// Annotations share the context menu and use the hidden AnnotEdit box as their
			// in-place editor.
			m_c1Chart1Annot = new Annotations(c1Chart1, false, AnnotEdit, this.contextMenuStrip1);
			m_c1Chart1Annot.SetVertUnit("");

			// Restores the last export path so the save dialog opens in that folder.
			m_DestFile = GetExportFPath();

			Font af = new Font("Verdana", 8, System.Drawing.FontStyle.Regular);
			c1Chart1.ChartArea.AxisX.Font = af;
			c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
			c1Chart1.ChartArea.AxisY.Font = af;
			c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
			c1Chart1.ChartArea.AxisY2.Font = af;
			c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;

			// FillSnapshotChart is passed as the redraw delegate; the two range lists get separate
			// registry ids so volts and amps keep separate saved ranges.
			m_YAxisRangeMenu.Init("DCWSnapshot", contextMenuStrip1, c1Chart1, FillSnapshotChart);
			m_VoltsRangeList.regid = "DCWVoltsRangeList";
			m_AmpsRangeList.regid = "DCWAmpsRangeList";

			// Columns: timestamp, event ID and the Per ID value, one row per record found by
			// IndexSnapshotsFile.
			m_DCWListTable = new DataTable("DCWSnapshotListTable");
			m_DCWListTable.Columns.Add(DCWListCols[0], System.Type.GetType("System.DateTime"));
			m_DCWListTable.Columns.Add(DCWListCols[1], System.Type.GetType("System.Int32"));
			m_DCWListTable.Columns.Add(DCWListCols[2], typeof(string));
			m_DCWListDataView = new DataView(m_DCWListTable);

			// Serial # and Note are strings; the seven value columns are floats so float.MaxValue
			// can mark a blank.
			m_DCWSnapshotValsTable = new DataTable("DCWSnapshotValsTable");
			m_DCWSnapshotValsTable.Columns.Add(SnapshotValsCols[0], typeof(string));
			m_DCWSnapshotValsTable.Columns.Add(SnapshotValsCols[1], typeof(string));
			for(int	i = 2; i < SnapshotValsCols.Length; i++)
			{
				m_DCWSnapshotValsTable.Columns.Add(SnapshotValsCols[i], typeof(float));
			}

			// X value for sample i is i/768 × 200, so index 384 gives 100.0 and the last index,
			// 767, gives about 199.74; charts and exports label this axis in milliseconds.
			m_PtCt = new float[768];
			for(int i = 0; i < 768; i++)
			{
				m_PtCt[i] = ((float)i / (float)768) * (float)200.0;
			}

			// Each form instance resets the shared digit settings to one decimal place.
			m_NumDigs = new int [7];
			for(int i = 0; i < m_NumDigs.Length; i++)
			{
				m_NumDigs[i] = 1;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; m_PrintChart is disposed separately
			// after each print.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DCWSnapshotForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.labFieldNote = new System.Windows.Forms.Label();
			this.labDateTime2 = new System.Windows.Forms.Label();
			this.labEventID = new System.Windows.Forms.Label();
			this.gridPeripherals = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.AnnotEdit = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
			this.butZoomForward = new System.Windows.Forms.Button();
			this.butZoomBack = new System.Windows.Forms.Button();
			this.butResetZoom = new System.Windows.Forms.Button();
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
			this.labSnapshotID = new System.Windows.Forms.Label();
			this.cmbSnapshotID = new C1.Win.C1List.C1Combo();
			this.grpChannels = new System.Windows.Forms.GroupBox();
			this.chkDCWAmps = new System.Windows.Forms.CheckBox();
			this.chkDCWVolts = new System.Windows.Forms.CheckBox();
			this.labDateTime = new System.Windows.Forms.Label();
			this.butCapture = new CalreRen.PictureButton();
			this.butViewData = new System.Windows.Forms.Button();
			this.butPrint = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPeripherals)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
			this.grpFieldNotes.SuspendLayout();
			this.grpZoomSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbSnapshotID)).BeginInit();
			this.grpChannels.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.ContextMenuStrip = this.contextMenuStrip1;
			this.panel1.Controls.Add(this.labFieldNote);
			this.panel1.Controls.Add(this.labDateTime2);
			this.panel1.Controls.Add(this.labEventID);
			this.panel1.Controls.Add(this.gridPeripherals);
			this.panel1.Controls.Add(this.AnnotEdit);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.c1Chart1);
			this.panel1.Location = new System.Drawing.Point(92, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 441);
			this.panel1.TabIndex = 35;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
			// 
			// labFieldNote
			// 
			this.labFieldNote.AutoSize = true;
			this.labFieldNote.Location = new System.Drawing.Point(17, 49);
			this.labFieldNote.Name = "labFieldNote";
			this.labFieldNote.Size = new System.Drawing.Size(58, 13);
			this.labFieldNote.TabIndex = 87;
			this.labFieldNote.Text = "Field Note:";
			// 
			// labDateTime2
			// 
			this.labDateTime2.AutoSize = true;
			this.labDateTime2.Location = new System.Drawing.Point(17, 32);
			this.labDateTime2.Name = "labDateTime2";
			this.labDateTime2.Size = new System.Drawing.Size(56, 13);
			this.labDateTime2.TabIndex = 86;
			this.labDateTime2.Text = "DateTime:";
			// 
			// labEventID
			// 
			this.labEventID.AutoSize = true;
			this.labEventID.Location = new System.Drawing.Point(17, 15);
			this.labEventID.Name = "labEventID";
			this.labEventID.Size = new System.Drawing.Size(49, 13);
			this.labEventID.TabIndex = 85;
			this.labEventID.Text = "EventID:";
			// 
			// gridPeripherals
			// 
			this.gridPeripherals.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.gridPeripherals.AllowEditing = false;
			this.gridPeripherals.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.gridPeripherals.ColumnInfo = resources.GetString("gridPeripherals.ColumnInfo");
			this.gridPeripherals.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
			this.gridPeripherals.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			this.gridPeripherals.Location = new System.Drawing.Point(194, 351);
			this.gridPeripherals.Name = "gridPeripherals";
			this.gridPeripherals.Rows.Count = 2;
			this.gridPeripherals.Rows.DefaultSize = 17;
			this.gridPeripherals.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.gridPeripherals.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.gridPeripherals.Size = new System.Drawing.Size(373, 80);
			this.gridPeripherals.TabIndex = 84;
			this.gridPeripherals.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridPeripherals_OwnerDrawCell);
			this.gridPeripherals.DoubleClick += new System.EventHandler(this.gridPeripherals_DoubleClick);
			// 
			// AnnotEdit
			// 
			this.AnnotEdit.AcceptsReturn = true;
			this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AnnotEdit.Location = new System.Drawing.Point(155, 0);
			this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this.AnnotEdit.Multiline = true;
			this.AnnotEdit.Name = "AnnotEdit";
			this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
			this.AnnotEdit.TabIndex = 83;
			this.AnnotEdit.Visible = false;
			this.AnnotEdit.WordWrap = false;
			this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
			this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
			this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(231, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(247, 37);
			this.label1.TabIndex = 14;
			this.label1.Text = "DCW Snapshot";
			// 
			// c1Chart1
			// 
			this.c1Chart1.BackColor = System.Drawing.Color.White;
			this.c1Chart1.Location = new System.Drawing.Point(20, 75);
			this.c1Chart1.Name = "c1Chart1";
			this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
			this.c1Chart1.Size = new System.Drawing.Size(561, 255);
			this.c1Chart1.TabIndex = 11;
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
			// butZoomForward
			// 
			this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butZoomForward.Location = new System.Drawing.Point(804, 138);
			this.butZoomForward.Name = "butZoomForward";
			this.butZoomForward.Size = new System.Drawing.Size(17, 23);
			this.butZoomForward.TabIndex = 43;
			this.butZoomForward.Text = ">";
			this.butZoomForward.UseVisualStyleBackColor = true;
			this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
			// 
			// butZoomBack
			// 
			this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butZoomBack.Location = new System.Drawing.Point(712, 138);
			this.butZoomBack.Name = "butZoomBack";
			this.butZoomBack.Size = new System.Drawing.Size(17, 23);
			this.butZoomBack.TabIndex = 42;
			this.butZoomBack.Text = "<";
			this.butZoomBack.UseVisualStyleBackColor = true;
			this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
			// 
			// butResetZoom
			// 
			this.butResetZoom.Location = new System.Drawing.Point(728, 138);
			this.butResetZoom.Name = "butResetZoom";
			this.butResetZoom.Size = new System.Drawing.Size(75, 23);
			this.butResetZoom.TabIndex = 41;
			this.butResetZoom.Text = "Reset Zoom";
			this.butResetZoom.UseVisualStyleBackColor = true;
			this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
			// 
			// grpFieldNotes
			// 
			this.grpFieldNotes.Controls.Add(this.chkDisplayFN);
			this.grpFieldNotes.Controls.Add(this.txtFieldNote);
			this.grpFieldNotes.Location = new System.Drawing.Point(188, 459);
			this.grpFieldNotes.Name = "grpFieldNotes";
			this.grpFieldNotes.Size = new System.Drawing.Size(195, 103);
			this.grpFieldNotes.TabIndex = 47;
			this.grpFieldNotes.TabStop = false;
			this.grpFieldNotes.Text = "Field Notes:";
			// 
			// chkDisplayFN
			// 
			this.chkDisplayFN.AutoSize = true;
			this.chkDisplayFN.Location = new System.Drawing.Point(68, 82);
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
			this.txtFieldNote.TextChanged += new System.EventHandler(this.txtFieldNote_TextChanged_1);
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
			this.grpZoomSettings.Location = new System.Drawing.Point(400, 459);
			this.grpZoomSettings.Name = "grpZoomSettings";
			this.grpZoomSettings.Size = new System.Drawing.Size(216, 103);
			this.grpZoomSettings.TabIndex = 62;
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
			// labSnapshotID
			// 
			this.labSnapshotID.AutoSize = true;
			this.labSnapshotID.Location = new System.Drawing.Point(712, 9);
			this.labSnapshotID.Name = "labSnapshotID";
			this.labSnapshotID.Size = new System.Drawing.Size(52, 13);
			this.labSnapshotID.TabIndex = 64;
			this.labSnapshotID.Text = "Event ID:";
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
			this.cmbSnapshotID.Location = new System.Drawing.Point(711, 25);
			this.cmbSnapshotID.MatchEntryTimeout = ((long)(2000));
			this.cmbSnapshotID.MaxDropDownItems = ((short)(5));
			this.cmbSnapshotID.MaxLength = 32767;
			this.cmbSnapshotID.MouseCursor = System.Windows.Forms.Cursors.Default;
			this.cmbSnapshotID.Name = "cmbSnapshotID";
			this.cmbSnapshotID.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
			this.cmbSnapshotID.RowSubDividerColor = System.Drawing.SystemColors.ButtonFace;
			this.cmbSnapshotID.Size = new System.Drawing.Size(102, 21);
			this.cmbSnapshotID.TabIndex = 63;
			this.cmbSnapshotID.FormatText += new C1.Win.C1List.FormatTextEventHandler(this.cmbSnapshotID_FormatText);
			this.cmbSnapshotID.UnboundColumnFetch += new C1.Win.C1List.UnboundColumnFetchEventHandler(this.cmbSnapshotID_UnboundColumnFetch);
			this.cmbSnapshotID.SelectedValueChanged += new System.EventHandler(this.cmbSnapshotID_SelectedValueChanged);
			this.cmbSnapshotID.PropBag = resources.GetString("cmbSnapshotID.PropBag");
			// 
			// grpChannels
			// 
			this.grpChannels.Controls.Add(this.chkDCWAmps);
			this.grpChannels.Controls.Add(this.chkDCWVolts);
			this.grpChannels.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpChannels.Location = new System.Drawing.Point(712, 70);
			this.grpChannels.Name = "grpChannels";
			this.grpChannels.Size = new System.Drawing.Size(109, 62);
			this.grpChannels.TabIndex = 65;
			this.grpChannels.TabStop = false;
			this.grpChannels.Text = "Channels";
			// 
			// chkDCWAmps
			// 
			this.chkDCWAmps.AutoSize = true;
			this.chkDCWAmps.Location = new System.Drawing.Point(16, 38);
			this.chkDCWAmps.Name = "chkDCWAmps";
			this.chkDCWAmps.Size = new System.Drawing.Size(54, 18);
			this.chkDCWAmps.TabIndex = 26;
			this.chkDCWAmps.Text = "Amps";
			this.chkDCWAmps.UseVisualStyleBackColor = true;
			this.chkDCWAmps.CheckedChanged += new System.EventHandler(this.chkDCWAmps_CheckedChanged);
			// 
			// chkDCWVolts
			// 
			this.chkDCWVolts.AutoSize = true;
			this.chkDCWVolts.Location = new System.Drawing.Point(16, 17);
			this.chkDCWVolts.Name = "chkDCWVolts";
			this.chkDCWVolts.Size = new System.Drawing.Size(50, 18);
			this.chkDCWVolts.TabIndex = 25;
			this.chkDCWVolts.Text = "Volts";
			this.chkDCWVolts.UseVisualStyleBackColor = true;
			this.chkDCWVolts.CheckedChanged += new System.EventHandler(this.chkDCWVolts_CheckedChanged);
			// 
			// labDateTime
			// 
			this.labDateTime.AutoSize = true;
			this.labDateTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labDateTime.Location = new System.Drawing.Point(712, 50);
			this.labDateTime.Name = "labDateTime";
			this.labDateTime.Size = new System.Drawing.Size(65, 14);
			this.labDateTime.TabIndex = 66;
			this.labDateTime.Text = "labDateTime";
			this.labDateTime.DoubleClick += new System.EventHandler(this.labDateTime_DoubleClick);
			// 
			// butCapture
			// 
			this.butCapture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.butCapture.ButtonDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.butCapture.ButtonImage = SiteAnalyzer.Properties.Resources.j0441489;
			this.butCapture.ButtonScalling = new System.Drawing.Size(24, 24);
			this.butCapture.ButtonText = "Capture";
			this.butCapture.Dock = System.Windows.Forms.DockStyle.None;
			this.butCapture.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.butCapture.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.butCapture.LastFileName = "";
			this.butCapture.Location = new System.Drawing.Point(730, 197);
			this.butCapture.Name = "butCapture";
			this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
			this.butCapture.Size = new System.Drawing.Size(43, 31);
			this.butCapture.Stretch = true;
			this.butCapture.TabIndex = 46;
			this.butCapture.Text = "Save To Clipboard";
			this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
			this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
			// 
			// butViewData
			// 
			this.butViewData.Location = new System.Drawing.Point(728, 167);
			this.butViewData.Name = "butViewData";
			this.butViewData.Size = new System.Drawing.Size(75, 23);
			this.butViewData.TabIndex = 67;
			this.butViewData.Text = "Export...";
			this.butViewData.UseVisualStyleBackColor = true;
			this.butViewData.Click += new System.EventHandler(this.butViewData_Click);
			// 
			// butPrint
			// 
			this.butPrint.Location = new System.Drawing.Point(728, 238);
			this.butPrint.Name = "butPrint";
			this.butPrint.Size = new System.Drawing.Size(75, 23);
			this.butPrint.TabIndex = 68;
			this.butPrint.Text = "Print";
			this.butPrint.UseVisualStyleBackColor = true;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// DCWSnapshotForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(960, 611);
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.butViewData);
			this.Controls.Add(this.labDateTime);
			this.Controls.Add(this.grpChannels);
			this.Controls.Add(this.labSnapshotID);
			this.Controls.Add(this.cmbSnapshotID);
			this.Controls.Add(this.grpZoomSettings);
			this.Controls.Add(this.grpFieldNotes);
			this.Controls.Add(this.butCapture);
			this.Controls.Add(this.butZoomForward);
			this.Controls.Add(this.butZoomBack);
			this.Controls.Add(this.butResetZoom);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DCWSnapshotForm";
			this.Text = "DCWSnapshotForm";
			this.Activated += new System.EventHandler(this.DCWSnapshotForm_Activated);
			this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DCWSnapshotForm_Scroll);
			this.VisibleChanged += new System.EventHandler(this.DCWSnapshotForm_VisibleChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DCWSnapshotForm_Paint);
			this.Resize += new System.EventHandler(this.DCWSnapshotForm_Resize);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPeripherals)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
			this.grpFieldNotes.ResumeLayout(false);
			this.grpFieldNotes.PerformLayout();
			this.grpZoomSettings.ResumeLayout(false);
			this.grpZoomSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbSnapshotID)).EndInit();
			this.grpChannels.ResumeLayout(false);
			this.grpChannels.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Last CSV export path; the registry keeps it between sessions.
		/// </summary>
		string m_DestFile = "";

		/// <summary>
		/// Returns the saved export path, or an empty string when the program key is missing.
		/// </summary>
		string GetExportFPath()
		{
			// Registry.GetValue returns null when the key itself does not exist, and the default
			// "" when only the value is missing.
			if(Registry.GetValue(MainForm.ProgKey, "DCWSnapshotExportFile", "") == null)
			{
				return "";
			}
			return (string)Registry.GetValue(MainForm.ProgKey, "DCWSnapshotExportFile", "");
		}

		/// <summary>
		/// Sets up the drop-down grid of the event combo; call it after the DataSource is set so
		/// the bound columns exist.
		/// </summary>
		void FormatComboBox()
		{
			int	width;
			// Adds the unbound Field Note column once; later calls find four columns and skip
			// this. Its cells come from cmbSnapshotID_UnboundColumnFetch.
			if (this.cmbSnapshotID.Columns.Count < 4)
			{
				C1.Win.C1List.C1DataColumn dc = new C1.Win.C1List.C1DataColumn();
				this.cmbSnapshotID.Columns.Insert(3, dc);
				dc.Caption = "Field Note";
				this.cmbSnapshotID.HoldFields();
				this.cmbSnapshotID.Rebind();
				this.cmbSnapshotID.Splits[0].DisplayColumns[3].Visible = true;
			}

			// The drop-down width adds each column width plus 2: 110+2 + 58+2 + 50+2 + 150+2 =
			// 376, plus the vertical scrollbar width.
			width = 0;
			this.cmbSnapshotID.Splits[0].DisplayColumns[0].Width = 110;
			cmbSnapshotID.Splits[0].DisplayColumns[0].DataColumn.Caption = "Date\\Time";
			cmbSnapshotID.Splits[0].DisplayColumns[0].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Near;
			cmbSnapshotID.Splits[0].DisplayColumns[0].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Near; 
			// This number format makes the combo raise FormatText for the timestamp column, which
			// cmbSnapshotID_FormatText turns into "MMM dd, yy HH:mm:ss".
			cmbSnapshotID.Splits[0].DisplayColumns[0].DataColumn.NumberFormat = "FormatText Event";
			width += this.cmbSnapshotID.Splits[0].DisplayColumns[0].Width + 2;

			cmbSnapshotID.Splits[0].DisplayColumns[1].DataColumn.Caption = "Event ID";
			this.cmbSnapshotID.Splits[0].DisplayColumns[1].Width = 58;
			this.cmbSnapshotID.Splits[0].DisplayColumns[1].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Near;
			this.cmbSnapshotID.Splits[0].DisplayColumns[1].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Near;
			width += this.cmbSnapshotID.Splits[0].DisplayColumns[1].Width + 2;

			this.cmbSnapshotID.Splits[0].DisplayColumns[2].Visible = true;
			cmbSnapshotID.Splits[0].DisplayColumns[2].DataColumn.Caption = "Per ID";
			this.cmbSnapshotID.Splits[0].DisplayColumns[2].Width = 50;
			this.cmbSnapshotID.Splits[0].DisplayColumns[2].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Near;
			this.cmbSnapshotID.Splits[0].DisplayColumns[2].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Near;
			width += this.cmbSnapshotID.Splits[0].DisplayColumns[2].Width + 2;

			cmbSnapshotID.Splits[0].DisplayColumns[3].DataColumn.Caption = "Field Note";
			cmbSnapshotID.Splits[0].DisplayColumns[3].Width = 150;
			cmbSnapshotID.Splits[0].DisplayColumns[3].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Near;
			cmbSnapshotID.Splits[0].DisplayColumns[3].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Near;
			width += this.cmbSnapshotID.Splits[0].DisplayColumns[3].Width + 2;

			// Selecting a row puts its event ID into Text, which other handlers parse as an int.
			cmbSnapshotID.DropDownWidth = width + SystemInformation.VerticalScrollBarWidth;
			cmbSnapshotID.ValueMember = "EventID";
			cmbSnapshotID.DisplayMember = "EventID";
		}

		/// <summary>
		/// Reapplies the sort and date filter to the combo's view and then chooses an event close
		/// to the one shown before.
		/// </summary>
		void UpdateDataView()
		{
			DateTime dt = DateTime.MinValue;
			int id = -1;
			// Remembers the current selection so it can be found again after the filter changes;
			// with nothing selected, dt stays MinValue and id stays -1.
			if(m_DCWListDataView.Count > 0 && cmbSnapshotID.SelectedValue != null)
			{
				dt = (DateTime)cmbSnapshotID.Columns[0].Value;
				id = Convert.ToInt32(cmbSnapshotID.SelectedValue.ToString());
			}

			// The search below walks rows in event ID order.
			m_DCWListDataView.Sort = "EventID ASC";

			string filter = "";
			if(chkDateTimeFilter.Checked == true)
			{
				// The filter is built from DateTime.ToString(), so its format follows the current
				// culture; with the box unchecked the filter is empty and every row shows.
				filter += "(TimeStamp >= #" + m_dtStart.ToString() + "# AND TimeStamp <= #" + m_dtEnd.ToString() + "#)";
			}
			m_DCWListDataView.RowFilter = filter;
			
			/* search the visible list vor the old event */
			int set = -1;
			// Stops at the first row that is the old event or is later than it. If none matches,
			// set ends as the last row's ID; with an empty view it stays -1. Example: IDs 3, 5, 8
			// in time order with 5 selected: if 5 is filtered out, the search stops at 8.
			for(int i = 0; i < m_DCWListDataView.Count; i++)
			{
				DateTime dte = Convert.ToDateTime(m_DCWListDataView[i]["TimeStamp"]);
				set = Convert.ToInt32(m_DCWListDataView[i]["EventID"]);
				if(dte > dt || set == id)
					break;
			}

			// Setting Text selects that row and so runs cmbSnapshotID_SelectedValueChanged, which
			// loads the event.
			if(set >= 0)
			{
				cmbSnapshotID.Text = set.ToString();
			}
		}

		/// <summary>
		/// Rebinds the combo to the filtered view; BeginInit and EndInit group the formatting with
		/// the binding.
		/// </summary>
		void FillSnapshotIDBox()
		{
			UpdateDataView();

			/* Set the data view as the datasource. A current datetime rowfilter is acceptable !!!*/
			cmbSnapshotID.BeginInit();
			cmbSnapshotID.DataSource = m_DCWListDataView;
			FormatComboBox();
			cmbSnapshotID.EndInit();
		}

		/// <summary>
		/// Instance check of whether the indexed file contains this event ID; it compares after
		/// casting the uint ID to int.
		/// </summary>
		public bool ValidDCWSnapshotID(int snapshotid)
		{
			for(int idx = 0; idx < m_DCWSnapshotsIndexList.Count; idx++)
			{
				if((int)m_DCWSnapshotsIndexList[idx].eventid == snapshotid)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Selects an event in the combo. When the date filter hides it, the user is warned and the
		/// selection stays as it was.
		/// </summary>
		public void SetSnapshotID(int snapshotid)
		{
			// A hidden row cannot be selected, so the visible rows are searched first.
			if(chkDateTimeFilter.Checked == true)
			{
				for(int i = 0; i < m_DCWListDataView.Count; i++)
				{
					int set = Convert.ToInt32(m_DCWListDataView[i]["EventID"]);
					if(set == snapshotid)
					{
						cmbSnapshotID.Text = snapshotid.ToString();
						return;
					}
				}
				/* warn that its being filtered */
				MessageBox.Show("This event is being filtered by your date/time\r\nfilters in DCW Snapshots. Adjust your filters\r\nto load this event.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				// Without a filter every indexed event is in the view, so the ID is set directly.
				cmbSnapshotID.Text = snapshotid.ToString();
			}
		}

		/// <summary>
		/// Fills the combo and shows the first listed event; run IndexSnapshotsFile first so the
		/// list table has rows.
		/// </summary>
		public void FillForm()
		{
			// Only on the first fill after construction or NewSite: take the date range from the
			// event log form.
			if(m_dtStart == DateTime.MinValue)
			{
				MainForm.Get().EventLogForm.GetStartEnd(ref m_dtStart, ref m_dtEnd);
				// The pickers are updated only when the event log returned a real start date.
				if(m_dtStart != DateTime.MinValue && m_dtStart != DateTime.MaxValue)
				{
					dtZoomStart.Value = m_dtStart;
					dtZoomEnd.Value = m_dtEnd;
				}
			}

			FillSnapshotIDBox();

			// Column 1 of row 0 is the first event ID in the sorted, filtered view.
			if(cmbSnapshotID.ListCount > 0)
			{
				int idx = Convert.ToInt32(cmbSnapshotID.GetItemText(0, 1));
				SetSnapshotID(idx);
			}
		}

		/// <summary>
		/// Clears both chart groups: group 0 holds the primary-axis series and group 1 the amps
		/// series when they go on the second Y axis.
		/// </summary>
		void ClearChart(C1.Win.C1Chart.C1Chart ch)
		{
			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
			ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
		}

		/// <summary>
		/// Redraws the on-screen chart; the Y-axis range menu calls this through its delegate.
		/// </summary>
		void FillSnapshotChart()
		{
			FillSnapshotChart(c1Chart1);
			DrawForm();
		}

		/// <summary>
		/// Rebinds the grid to the values table and sizes it to fit its visible columns and rows.
		/// </summary>
		private void DrawGridPeripherals()
		{
			this.gridPeripherals.Clear();
			this.gridPeripherals.DataSource = m_DCWSnapshotValsTable;

			this.gridPeripherals.AllowEditing = false;
			this.gridPeripherals.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;

			Font headingFont = new Font(this.gridPeripherals.Cols[0].StyleDisplay.Font, FontStyle.Bold);
			this.gridPeripherals.Rows[0].StyleDisplay.Font = headingFont;

			this.gridPeripherals.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.gridPeripherals.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			// Grid column 0 is the fixed row-header column; it is hidden, so table column n shows
			// in grid column n+1.
			this.gridPeripherals.Cols[0].Width = 0;
			this.gridPeripherals.Cols[0].Visible = false;

			this.gridPeripherals.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			this.gridPeripherals.Cols[1].Width = 60;
			this.gridPeripherals.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
			this.gridPeripherals.Cols[2].Width = 190;

			for(int i = 3; i < SnapshotValsCols.Length; i++)
			{
				this.gridPeripherals.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				this.gridPeripherals.Cols[i].Width = 60;
				this.gridPeripherals.Cols[i].Visible = true;
			}

			// Starts at 2 for the border and adds each column from 1 up, so the grid is exactly as
			// wide as its columns.
			int width = 2;

			for(int i = 1; i < this.gridPeripherals.Cols.Count; i++)
			{
				width += this.gridPeripherals.Cols[i].WidthDisplay;
			}
			this.gridPeripherals.Width = width;
			// Height is the header row height times the row count plus 2, so with one snapshot the
			// grid shows a header and one data row without scrolling.
			this.gridPeripherals.Height = this.gridPeripherals.Rows[0].HeightDisplay * this.gridPeripherals.Rows.Count + 2;
		}

		/// <summary>
		/// Rebuilds the grid rows. It must run before FillInDCWValsTable, which writes into the
		/// rows added here by index.
		/// </summary>
		void UpdateDCWValsTable()
		{
			this.gridPeripherals.BeginUpdate();

			m_DCWSnapshotValsTable.Clear();

			/* initialize to null */
			for(int i = 0; i < m_DCWSnapshotList.Count; i++)
			{
				// Placeholder row per snapshot: empty strings and float.MaxValue, which
				// DrawPeriphVal paints as blank until values are written.
				m_DCWSnapshotValsTable.Rows.Add(new object[] {"", "", float.MaxValue, float.MaxValue, float.MaxValue, float.MaxValue, float.MaxValue, float.MaxValue, float.MaxValue});
			}

			// Layout and binding happen inside BeginUpdate and EndUpdate so the grid repaints
			// once.
			DrawGridPeripherals();
			this.gridPeripherals.EndUpdate();
		}

		/// <summary>
		/// Copies each snapshot's computed values into the rows UpdateDCWValsTable created, in list
		/// order; snapshots with no dc array take no row.
		/// </summary>
		void FillInDCWValsTable()
		{
			int ct = 0;
			for(int i = 0; i < m_DCWSnapshotList.Count; i++)
			{
				// ct counts filled rows separately from i, so a skipped snapshot does not leave a
				// gap.
				if(m_DCWSnapshotList[i].dc != null)
				{
					m_DCWSnapshotValsTable.Rows[ct][0] = m_DCWSnapshotList[i].pid.ToString();
					m_DCWSnapshotValsTable.Rows[ct][1] = m_DCWSnapshotList[i].note;
					m_DCWSnapshotValsTable.Rows[ct][2] = m_DCWSnapshotList[i].dc[0];
					m_DCWSnapshotValsTable.Rows[ct][3] = m_DCWSnapshotList[i].ac[0];
					m_DCWSnapshotValsTable.Rows[ct][4] = m_DCWSnapshotList[i].ripple[0];
					m_DCWSnapshotValsTable.Rows[ct][5] = m_DCWSnapshotList[i].dc[1];
					m_DCWSnapshotValsTable.Rows[ct][6] = m_DCWSnapshotList[i].ac[1];
					m_DCWSnapshotValsTable.Rows[ct][7] = m_DCWSnapshotList[i].ripple[1];
					m_DCWSnapshotValsTable.Rows[ct][8] = m_DCWSnapshotList[i].kwatt;
					ct++;
				}
			}
		}

		/// <summary>
		/// Rebuilds chart ch from m_DCWSnapshotList over the current zoom window. Volts go to group
		/// 0; amps go to group 1 when volts are shown and to group 0 otherwise. It also resets the
		/// Y-axis ranges and refreshes the on-screen chart, layout and grid values.
		/// </summary>
		void FillSnapshotChart(C1.Win.C1Chart.C1Chart ch)
		{
			C1.Win.C1Chart.ChartDataSeries	cds;
			C1.Win.C1Chart.ChartSymbolStyle	css;
			C1.Win.C1Chart.ChartLineStyle cls;
			int chartIDX = 0;

			ch.BeginUpdate();

			ClearChart(ch);

			/* entire returned set */
			if(m_ZoomStart == float.MinValue || m_ZoomEnd == float.MaxValue)
			{
				// With no zoom set, the window is every sample: 0 to 767, matching m_PtCt's 768
				// entries.
				m_ZoomStartIdx = 0;
				m_ZoomEndIdx = 767;
			}

			// Inclusive count: a window from index 100 to 199 gives 100 points.
			int nmbr = m_ZoomEndIdx - m_ZoomStartIdx + 1;

			// The min and max of volts (sdcv, edcv) and amps (sdci, edci) are gathered across the
			// window for every snapshot, whichever channels are checked, and later set the
			// automatic axis ranges.
			float sdcv = float.MaxValue;
			float edcv = float.MinValue;
			float sdci = float.MaxValue;
			float edci = float.MinValue;
			int validseries = 0;
			// The snapshots and their points are read in order: dc holds the x values, ac the
			// volts and dc2 the amps.
			for(int j = 0; j < m_DCWSnapshotList.Count; j++)
			{
				if(m_DCWSnapshotList[j].dcwvals != null)
				{
					validseries++;
					float[] dc = new float[nmbr];
					float[] ac = new float[nmbr];
					float[] dc2 = new float[nmbr];
					float val;
					int k = m_ZoomStartIdx;
					for(int i = 0; i < nmbr; i++)
					{
						dc[i] = m_PtCt[k];
						// A chained assignment stores the sample for plotting and also keeps it in
						// val for the min/max test.
						val = ac[i] = m_DCWSnapshotList[j].dcwvals[k].dcv;
						if(val < sdcv)
							sdcv = val;
						if(val > edcv)
							edcv = val;

						val = dc2[i] = m_DCWSnapshotList[j].dcwvals[k].dci;
						if(val < sdci)
							sdci = val;
						if(val > edci)
							edci = val;

						k++;
					}

					// Volts series: no symbols, 2-pixel line in the snapshot's first color,
					// labeled with its Per ID.
					if(chkDCWVolts.Checked == true)
					{
						cds = new C1.Win.C1Chart.ChartDataSeries();
						css = new C1.Win.C1Chart.ChartSymbolStyle();
						cls = new C1.Win.C1Chart.ChartLineStyle();
						css.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
						cds.SymbolStyle = css;
						cls.Color = m_DCWSnapshotList[j].seriescolor[0];
						cls.Thickness = 2;
						cds.LineStyle = cls;
						cds.Label = m_DCWSnapshotList[j].pid.ToString() + " - volts";
						cds.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
						cds.X.CopyDataIn(dc);
						cds.Y.CopyDataIn(ac);
						ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(cds);
						ch.ChartArea.AxisY.Text = "Volts";
						// Once volts are plotted, amps move to group 1 and the second Y axis.
						chartIDX = 1;
					}
					// Amps series, in the snapshot's second color.
					if(chkDCWAmps.Checked == true)
					{
						cds = new C1.Win.C1Chart.ChartDataSeries();
						css = new C1.Win.C1Chart.ChartSymbolStyle();
						cls = new C1.Win.C1Chart.ChartLineStyle();
						css.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
						cds.SymbolStyle = css;
						cls.Color = m_DCWSnapshotList[j].seriescolor[1];
						cls.Thickness = 2;
						cds.LineStyle = cls;
						cds.Label = m_DCWSnapshotList[j].pid.ToString() + " - Amps";
						cds.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
						cds.X.CopyDataIn(dc);
						cds.Y.CopyDataIn(dc2);
						// chartIDX is 1 only if volts were added for this snapshot, so amps alone
						// use the primary axis.
						ch.ChartGroups.ChartGroupsCollection[chartIDX].ChartData.SeriesList.Add(cds);
						if(chartIDX == 0)
							ch.ChartArea.AxisY.Text = "Amps";
						else
							ch.ChartArea.AxisY2.Text = "Amps";
					}
				}
			}

			/* timescale */
			if(validseries > 0)
			{
				// X axis spans exactly the zoom window's first and last sample x values.
				ch.ChartArea.AxisX.Min = m_PtCt[m_ZoomStartIdx];
				if(m_ZoomEndIdx > 0)
					ch.ChartArea.AxisX.Max = m_PtCt[m_ZoomEndIdx];

				/* does user want to show both volts and amps in chart */
				/* volts is shown on primary and amps on secondary */
				if(chkDCWVolts.Checked == true)
				{
					m_YAxisRangeMenu.SetValues(0, m_AxisRanges[0], m_VoltsRangeList);
					if(chkDCWAmps.Checked == true)
					{
						m_YAxisRangeMenu.SetY2Active(true);
						m_YAxisRangeMenu.SetValues(1, m_AxisRanges[1], m_AmpsRangeList);
					}
					else
					{
						m_YAxisRangeMenu.SetY2Active(false);
					}
				}
					/* otherwise the amps is shown on primary */
				else
				{
					m_YAxisRangeMenu.SetY2Active(false);
					if(chkDCWAmps.Checked == true)
					{
						m_YAxisRangeMenu.SetValues(0, m_AxisRanges[1], m_AmpsRangeList);
					}
				}

				// Manual ranges go through YAxisRangeMenu.GetRangeValues; if it returns false,
				// escape falls back to the automatic range.
				if(chkDCWVolts.Checked == true)
				{
					bool escape = false;
					// GetRangeValues gets the data min and max so it can work out the manual
					// range.
					if(!m_AxisRanges[0].auto)
					{
						float setmin = float.MaxValue;
						float setmax = float.MinValue;
						if(YAxisRangeMenu.GetRangeValues(m_AxisRanges[0], sdcv, edcv, ref setmin, ref setmax))
						{
							ch.ChartArea.AxisY.SetMinMax(setmin, setmax);
						}
						else
						{
							escape = true;
						}
					}

					if(m_AxisRanges[0].auto || escape)
					{
						// Automatic range pads 10% of the span on each side: data from 90 to 110
						// spans 20, so the axis runs 88 to 112. A flat trace has span 0, so min
						// and max are equal.
						float last = edcv - sdcv;
						ch.ChartArea.AxisY.SetMinMax(sdcv - (last * 0.1f), edcv + (last * 0.1f));
					}
				}

				// Amps use the same rules, on Y2 when volts are shown and on the primary Y axis
				// otherwise.
				if(chkDCWAmps.Checked == true)
				{
					bool escape = false;

					if(!m_AxisRanges[1].auto)
					{
						float setmin = float.MaxValue;
						float setmax = float.MinValue;
						if(YAxisRangeMenu.GetRangeValues(m_AxisRanges[1], sdci, edci, ref setmin, ref setmax))
						{
							if(chkDCWVolts.Checked == true)
							{
								ch.ChartArea.AxisY2.SetMinMax(setmin, setmax);
							}
							else
							{
								ch.ChartArea.AxisY.SetMinMax(setmin, setmax);
							}
						}
						else
						{
							escape = true;
						}
					}

					if(m_AxisRanges[1].auto || escape)
					{
						float last = edci - sdci;

						if(chkDCWVolts.Checked == true)
						{
							ch.ChartArea.AxisY2.SetMinMax(sdci - (last * 0.1f), edci + (last * 0.1f));
						}
						else
						{
							ch.ChartArea.AxisY.SetMinMax(sdci - (last * 0.1f), edci + (last * 0.1f));
						}
					}
				}
			}
			// After the update, the on-screen chart is refreshed and the grid values filled even
			// when ch is the print chart.
			ch.EndUpdate();
			c1Chart1.Update();
			DrawForm();
			FillInDCWValsTable();
		}

		private delegate void DrawFormCallback();
		/// <summary>
		/// Lays out the panel, chart, grid and side controls for the current client size; it runs
		/// on every form paint.
		/// </summary>
		private void DrawForm()
		{
			// Called from another thread, the layout is sent to the UI thread; an
			// ObjectDisposedException from a closed form is ignored.
			if(this.c1Chart1.InvokeRequired)
			{
				DrawFormCallback cb = new DrawFormCallback(DrawForm);
				try
				{
					this.Invoke(cb);
				}
				catch(ObjectDisposedException)
				{
				}
				return;
			}

			this.SuspendLayout();

			Rectangle dr = this.DisplayRectangle;
			Rectangle wr = this.ClientRectangle;

			// Room left after the field-note group below the panel (plus 24) and the channel
			// column to the right (plus 36).
			int Height = wr.Height - this.grpFieldNotes.Height - 24;
			int Width = wr.Width - grpChannels.Width - 36;

			/* if user has overriden - full screen */
			if(MainForm.m_ChartSizeFull== false)
			{
				// Unless full size is chosen, the panel takes the user's chart size in inches,
				// which ChartSizeDialog converts to pixels.
				ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref Width, ref Height);
			}
			
			int RHeight = 200;

			int minWidth = this.grpFieldNotes.Width + 12 + this.grpZoomSettings.Width;

			// Lower bounds: 200 pixels high, and wide enough for the field-note and date-range
			// groups side by side with a 12-pixel gap (195 + 12 + 216 = 423 at design sizes).
			if(Height < RHeight)
			{
				Height = RHeight;
			}
			if(Width < minWidth)
			{
				Width = minWidth;
			}

			panel1.Location = new Point(dr.X + 12, dr.Top + 8);
			panel1.Size = new Size(Width, Height);

			// Title is centered across the panel, 8 pixels from the top.
			label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);

			// When the field note is displayed, the chart moves down by the note label's height to
			// make room for it.
			if(this.chkDisplayFN.Checked == true)
			{
				labFieldNote.Visible = true;
				c1Chart1.Location = new Point(0, label1.Location.Y + label1.Height + 8 + labFieldNote.Height);
			}
			else
			{
				labFieldNote.Visible = false;
				c1Chart1.Location = new Point(0, label1.Location.Y + label1.Height + 8);
			}

			// Chart height is what is left after its top offset, 2 pixels, the grid's height and
			// 16 pixels of spacing.
			int ht = panel1.Height - c1Chart1.Location.Y - 2;
			ht -= this.gridPeripherals.Height; /* grid */
			ht -= 16;
			c1Chart1.Size = new Size(panel1.Width - 2,  ht);
			
			c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
			c1Chart1.ChartArea.Location = new Point(0, 0);
			// The plot area leaves room below itself for the legend, which is centered under it.
			c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
			c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);

            gridPeripherals.Visible = true;
            gridPeripherals.Location = new Point((panel1.Width - gridPeripherals.Width) / 2, c1Chart1.Location.Y + c1Chart1.Height + 8);

			// The right-hand controls stack down from the panel's top-right corner with 8-pixel
			// gaps: event label, combo, date label, channels, zoom buttons, export, capture,
			// print.
			labSnapshotID.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
			cmbSnapshotID.Location = new Point(labSnapshotID.Location.X, labSnapshotID.Location.Y + labSnapshotID.Height + 2);
			this.labDateTime.Location = new Point(labSnapshotID.Location.X, cmbSnapshotID.Location.Y + cmbSnapshotID.Size.Height + 8);
			this.grpChannels.Location = new Point(labSnapshotID.Location.X, labDateTime.Location.Y + labDateTime.Size.Height + 8);
			butZoomBack.Location = new Point(grpChannels.Location.X, grpChannels.Location.Y + grpChannels.Size.Height + 8);
			butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
			butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);
			butViewData.Location = new Point(butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
			butCapture.Location = new Point(grpChannels.Location.X + (grpChannels.Width - butCapture.Width) / 2, butViewData.Location.Y + butViewData.Height + 8); 
			// The print button is visible only when MainForm.m_InHouse is set, and is placed only
			// in that case.
			butPrint.Visible = MainForm.m_InHouse;
			if(MainForm.m_InHouse)
			{
				butPrint.Location = new Point(butResetZoom.Location.X, butCapture.Location.Y + butCapture.Height + 8);
			}

			// Field-note and date-range groups are centered as a pair under the panel, using the
			// same minWidth as above.
			grpFieldNotes.Location = new Point(panel1.Location.X + (panel1.Width - minWidth) / 2, panel1.Location.Y + panel1.Height + 8);
			grpZoomSettings.Location = new Point(grpFieldNotes.Location.X + grpFieldNotes.Width + 12, grpFieldNotes.Location.Y);

			this.ResumeLayout();
		}

		/// <summary>
		/// True once IndexSnapshotsFile has found at least one record.
		/// </summary>
		public bool DCWSnapshotsPresent()
		{
			if(m_DCWSnapshotsIndexList.Count != 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Static form of ValidDCWSnapshotID for callers without an instance; it compares uint IDs
		/// directly.
		/// </summary>
		static public bool Exists(uint eventid)
		{
			for(int i = 0; i < m_DCWSnapshotsIndexList.Count; i++)
			{
				if(m_DCWSnapshotsIndexList[i].eventid == eventid)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Rebuilds the record index and the event list table from the site's snapshots file.
		/// Returns 0 when the file is missing, fully read or stops at a bad record, and -1 when it
		/// cannot be opened.
		/// </summary>
		public int IndexSnapshotsFile()
		{
			// Both tables are cleared first, so a missing file leaves the list empty.
			m_DCWListTable.Clear();
			m_DCWSnapshotsIndexList.Clear();

			string fpath = SitePanel.GetSitePath() +  "\\DCWSnapshots.lgd";

			if(!File.Exists(fpath))
				return 0;
			Stream stream = null;
			BinaryReader br = null;
			try
			{
				stream = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
				if(stream == null)
				{
					return -1;
				}
				br = new BinaryReader(stream);
				/* seek past header*/
				stream.Seek(84, SeekOrigin.Begin); 
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex);
				if(br != null)
					br.Close();
				if(stream != null)
					stream.Close();
				MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return -1;
			}

			for(;;)
			{
				try
				{
					DCWSnapshotsID item = new DCWSnapshotsID();
					// Record layout: uint event ID, uint size, int16 flag, uint time, uint Per ID,
					// then the samples. The size counts bytes after the size field, so after the
					// 10 bytes that follow it have been read, skipping size - 10 reaches the next
					// record.
					uint id = br.ReadUInt32();
					item.eventid = id;
					// Recorded after the ID is read, so the offset points at the size field.
					item.offset = stream.Position;
					int sz = (int)br.ReadUInt32();
					item.bsz = sz;
					short val = br.ReadInt16();
					// A record whose flag is not 0x1234 stops indexing; records indexed before it
					// stay in the list.
					if(val != 0x1234)
					{
						MessageBox.Show("The DCW Snapshots file is corrupted so\nsome Snapshots may be missing.", "Error");
						return 0;
					}
					m_DCWSnapshotsIndexList.Add(item);
					uint tt = br.ReadUInt32();
					uint units = br.ReadUInt32();
					// The stored time is shifted by MainForm.m_TimeOffsetSecs before
					// Utils.Time_T2DateTime converts it; the second uint becomes the Per ID value.
					m_DCWListTable.Rows.Add(new object[] {Utils.Time_T2DateTime(tt + (uint)MainForm.m_TimeOffsetSecs), id, units});
					/* -2 id -4 bsz -2 flag -8 current time -4 site id */
					stream.Seek(sz - 2 - 8, SeekOrigin.Current);
				}
				catch(System.IO.IOException)
				{
					// Reading past the end throws EndOfStreamException, a subclass of IOException,
					// which ends the loop at the last whole record header.
					break;
				}
			}
			br.Close();
			stream.Close();

			return 0;
		}

		/// <summary>
		/// One sample: volts and amps at the same instant.
		/// </summary>
		private struct DCW_VALS
		{
			public float dcv;
			public float dci;
		}

		/// <summary>
		/// Reads the samples for event evid into dcwvals. Returns -1 if the event is not indexed,
		/// the file cannot be opened, the flag is wrong or a read fails; returns 0 on success or
		/// when the file is missing.
		/// </summary>
		int ImportDCWSnapshot(int evid, ref DCW_VALS[] dcwvals)
		{
			int index = -1;
			for(int i = 0; i < m_DCWSnapshotsIndexList.Count; i++)
			{
				if((long)m_DCWSnapshotsIndexList[i].eventid == evid)
				{
					index = i;
					break;
				}
			}
			// Event not in the index: dcwvals is left as the caller passed it.
			if(index < 0)
			{
				return -1;
			}

			string fpath = SitePanel.GetSitePath() +  "\\DCWSnapshots.lgd";

			// If the file has gone missing since indexing, 0 is returned and dcwvals is not
			// changed.
			if(!File.Exists(fpath))
				return 0;
			Stream stream = null;
			BinaryReader br = null;
			try
			{
				stream = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
				if(stream == null)
				{
					return -1;
				}
				br = new BinaryReader(stream);

				/* seek to event id and read */
				stream.Seek(m_DCWSnapshotsIndexList[index].offset, SeekOrigin.Begin); 
				// Seeking to the stored offset places the stream at the size field, skipping the
				// event ID that IndexSnapshotsFile already read.
				uint sz = br.ReadUInt32();
				short val = br.ReadInt16();
				if(val != 0x1234)
				{
					br.Close();
					stream.Close();
					MessageBox.Show("The DCW Snapshots file is corrupted so\nsome DCW Snapshots may be missing.", "Error");
					return -1;
				}
				/* current time and site id */
				br.ReadUInt32();
				br.ReadUInt32();
				/*-2 - eventid -4 blocksize -2 flag -8 current time -4 site id */
				int readct = ((int)sz - 2 - 8) / 4 / 2;
				// Pair count is (size - 10) / 8, since each pair is two 4-byte floats: a size of
				// 6154 gives 6144 / 8 = 768 pairs. The array is replaced only after the header
				// checks pass.
				dcwvals = new DCW_VALS[readct];
				for(int i = 0; i < readct; i++)
				{
					dcwvals[i].dcv = br.ReadSingle();
					dcwvals[i].dci = br.ReadSingle();
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex);
				if(br != null)
					br.Close();
				if(stream != null)
					stream.Close();
				MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return -1;
			}

			br.Close();
			stream.Close();

			return 0;
		}

		/// <summary>
		/// Resets the form for another site: unbinds the combo, empties the chart and labels, and
		/// sets the dates back to MinValue so the next FillForm takes a new range from the event
		/// log.
		/// </summary>
		public void NewSite()
		{
			cmbSnapshotID.DataSource = null;
			ClearChart(c1Chart1);
			labEventID.Text = "Event ID: ";
			labDateTime2.Text = labDateTime.Text = "";
			m_dtStart = DateTime.MinValue;
			m_dtEnd = DateTime.MaxValue;
			chkDateTimeFilter.Checked = false;
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Layout is redone on every paint, so resize, scroll and visibility changes only need to
		/// invalidate.
		/// </summary>
		private void DCWSnapshotForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawForm();
		}

		/// <summary>
		/// Invalidating children too makes the chart and grid repaint with the new layout.
		/// </summary>
		private void DCWSnapshotForm_Resize(object sender, System.EventArgs e)
		{
			this.Invalidate(true);
		}

		private void DCWSnapshotForm_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			this.Invalidate(true);
		}

		private void DCWSnapshotForm_VisibleChanged(object sender, System.EventArgs e)
		{
			this.Invalidate(true);
		}

		private void DCWSnapshotForm_Activated(object sender, System.EventArgs e)
		{

		}

		private void txtFieldNote_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Loads the saved range lists from the range menu into both the volts and amps lists.
		/// </summary>
		private void UpdateRangeLists()
		{
			m_YAxisRangeMenu.GetRangeList(ref m_VoltsRangeList);
			m_YAxisRangeMenu.GetRangeList(ref m_AmpsRangeList);
		}

		/// <summary>
		/// Resets both axes to automatic with empty min and max, then loads the lists into the menu
		/// for axis 0 (volts) and axis 1 (amps). FillSnapshotChart reads these entries, so this
		/// must run before charting.
		/// </summary>
		public bool Import()
		{
			for(int i = 0; i < m_AxisRanges.Length; i++)
			{
				m_AxisRanges[i] = new YAxisRangeMenu.AxisRange();
				m_AxisRanges[i].auto = true;
				m_AxisRanges[i].min = "";
				m_AxisRanges[i].max = "";
			}

			UpdateRangeLists();
			m_YAxisRangeMenu.SetValues(0, m_AxisRanges[0], m_VoltsRangeList);
			m_YAxisRangeMenu.SetValues(1, m_AxisRanges[1], m_AmpsRangeList);
			return true;
		}

		/// <summary>
		/// Fills the unbound Field Note column of the drop-down by looking up the event ID in
		/// column 1 of that row.
		/// </summary>
		private void cmbSnapshotID_UnboundColumnFetch(object sender, C1.Win.C1List.UnboundColumnFetchEventArgs e)
		{
			int eventid = Convert.ToInt32(cmbSnapshotID.GetItemText(e.Row, 1));
			e.Value = MainForm.Get().FieldNotesForm.GetFieldNote(eventid);
		}

		/// <summary>
		/// Saves the edited field note under the current event ID and the timestamp parsed from
		/// labDateTime. Parse or save errors are written to the console and the label still shows
		/// the new text.
		/// </summary>
		private void txtFieldNote_Leave(object sender, System.EventArgs e)
		{
			labFieldNote.Text = "Field Note: " + txtFieldNote.Text;
			// With no event selected, Convert.ToInt32 on empty text throws and nothing is saved.
			try
			{
				int eventid = Convert.ToInt32(cmbSnapshotID.Text);
				System.DateTime dt = Convert.ToDateTime(labDateTime.Text);
				MainForm.Get().FieldNotesForm.SetFieldNote(eventid, dt, txtFieldNote.Text);
			}
			catch(System.Exception ex)
			{
				System.Console.WriteLine(ex);
			}
			DrawForm();
		}

		/// <summary>
		/// Stops typed double quotes; quotes pasted in are handled in txtFieldNote_TextChanged_1.
		/// </summary>
		private void txtFieldNote_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			/* can't allow to happen or will not print right */
			if(e.KeyChar == '\"')
			{
				e.Handled = true; /* prevent the quote */
			}
		}

		/// <summary>
		/// Replaces every double quote with a single quote. Setting Text runs this handler again,
		/// and the second pass finds no quotes.
		/// </summary>
		private void txtFieldNote_TextChanged_1(object sender, System.EventArgs e)
		{
			/* can't allow to happen or will not print right */
			txtFieldNote.Text = txtFieldNote.Text.Replace('\"', '\'');
		}

		/// <summary>
		/// Formats the combo's timestamp column as, for example, "Mar 05, 21 14:03:09"; see the
		/// NumberFormat set in FormatComboBox.
		/// </summary>
		private void cmbSnapshotID_FormatText(object sender, C1.Win.C1List.FormatTextEventArgs e)
		{
			DateTime dt = new DateTime();
			dt = Convert.ToDateTime(e.Value);
			e.Value = dt.ToString("MMM dd, yy HH:mm:ss");
		}

		/// <summary>
		/// Fills dc, ac, ripple and kwatt from dcwsnap.dcwvals. Example, volts 10 and 14 with amps
		/// 5 and 5: dc = 12 and 5; ac = sqrt((4+4)/2) = 2 and 0; volts ripple = 2/12 × 100 =
		/// 16.67%; amps ripple stays float.MaxValue since 5 is not above 10; kwatt = (50+70)/2/1000
		/// = 0.06.
		/// </summary>
		static private void ComputeDCWVals(DCWSnapshotItem dcwsnap)
		{
			dcwsnap.ac = new float[2];
			dcwsnap.dc = new float[2];
			dcwsnap.ripple = new float[2];

			double[] avg = new double[2];
			avg[0] = avg[1] = 0;

			double[] sigma = new double[2];
			double posvals= 0;
			sigma[0] = sigma[1] = 0;

			// With the zero-filled placeholder from cmbSnapshotID_SelectedValueChanged still in
			// place, this works on all-zero samples: dc, ac and kwatt come out 0 and both
			// ripples absent.
			int nmbrPts = dcwsnap.dcwvals.Length;

			// First pass: sums for the means plus the sum of |v| × |i|, taken per sample before
			// averaging.
			for(int i = 0; i < nmbrPts; i++)
			{
				double val = dcwsnap.dcwvals[i].dcv;
				avg[0] += val;
				val = dcwsnap.dcwvals[i].dci;
				avg[1] += val;
				posvals += Math.Abs((double)dcwsnap.dcwvals[i].dcv) * Math.Abs((double)dcwsnap.dcwvals[i].dci);
			}

			// Means are taken in double and stored as float; kwatt divides the mean |v|×|i| by
			// 1000.
			dcwsnap.dc[0] = (float)(avg[0] / (double)nmbrPts);
			dcwsnap.dc[1] = (float)(avg[1] / (double)nmbrPts);

			/* compute kw */
			dcwsnap.kwatt = (float)(posvals / (double)nmbrPts) / 1000.0f;

			// Second pass needs the means from the first: it sums squared deviations for the RMS
			// of the AC part.
			for(int i = 0; i < nmbrPts; i++)
			{
				double val = dcwsnap.dcwvals[i].dcv - dcwsnap.dc[0];
				sigma[0] += (val * val);
				val = dcwsnap.dcwvals[i].dci - dcwsnap.dc[1];
				sigma[1] += (val * val);
			}

			// Population RMS: divides by the point count, not count minus one.
			dcwsnap.ac[0] = (float)System.Math.Sqrt(sigma[0] / (double)nmbrPts);
			dcwsnap.ac[1] = (float)System.Math.Sqrt(sigma[1] / (double)nmbrPts);

			// The guards keep ripple from blowing up when the mean is near zero; float.MaxValue is
			// the blank marker that the grid and report skip.
			if(Math.Abs(dcwsnap.dc[0]) > RIPPLE_DCVAVG_MIN)
			{
				dcwsnap.ripple[0] = (float)System.Math.Abs(dcwsnap.ac[0] / dcwsnap.dc[0]) * 100.0f;
			}
			else
			{
				dcwsnap.ripple[0] = float.MaxValue;
			}

			if(Math.Abs(dcwsnap.dc[1]) > RIPPLE_DCIAVG_MIN)
			{
				dcwsnap.ripple[1] = (float)System.Math.Abs(dcwsnap.ac[1] / dcwsnap.dc[1]) * 100.0f;
			}
			else
			{
				dcwsnap.ripple[1] = float.MaxValue;
			}
		}

		/// <summary>
		/// Loads the event now in the combo. It rebuilds m_DCWSnapshotList with one item, reads and
		/// analyses its samples, refreshes the grid, loads annotations, resets zoom, redraws and
		/// shows the field note. An empty combo only clears the labels.
		/// </summary>
		private void cmbSnapshotID_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(cmbSnapshotID.Text == "")
			{
				labEventID.Text = "Event ID: ";
				labDateTime2.Text = labDateTime.Text = "";
				return;
			}

			m_DCWSnapshotID = Convert.ToInt32(cmbSnapshotID.Text);

			labEventID.Text = "Event ID: " + cmbSnapshotID.Text;
			labDateTime2.Text = labDateTime.Text = cmbSnapshotID.Columns[0].Text;

			// Only the newly chosen event is kept.
			m_DCWSnapshotList.Clear();
			DCWSnapshotItem item = new DCWSnapshotItem();
			item.eventid = (uint)m_DCWSnapshotID;
			item.dt = Convert.ToDateTime(cmbSnapshotID.Columns[0].Text);
			item.pid = Convert.ToUInt32(cmbSnapshotID.Columns[2].Text);
			item.note = MainForm.Get().PeriphsForm.GetPeriphNote(item.pid);
			// Preallocated zeroed samples, so analysis and charting still have 768 points if the
			// import fails.
			item.dcwvals = new DCW_VALS[m_PtCt.Length];
			item.seriescolor = new Color[2];

			item.seriescolor[0] = SeriesColorTable[0];
			item.seriescolor[1] = SeriesColorTable[1];

			// On failure the user is told, but the item is still added with whatever samples
			// dcwvals holds.
			if(ImportDCWSnapshot(m_DCWSnapshotID, ref item.dcwvals) < 0)
				MessageBox.Show("Unable to load DCW Snapshot: " + m_DCWSnapshotID);

			// Values are computed before UpdateDCWValsTable, since FillSnapshotChart copies them
			// into the grid rows at its end.
			ComputeDCWVals(item);
			m_DCWSnapshotList.Add(item);

			// Creates the placeholder rows that FillInDCWValsTable fills during the chart fill
			// below.
			UpdateDCWValsTable();

			// Annotations are stored per event ID; the last tooltip is cleared so it is not
			// applied to the new event.
			m_c1Chart1Annot.Load(AnnotationFile.ChartID.Snapshot, m_DCWSnapshotID);
			m_c1Chart1Annot.ClearLastToolTip();

			// Each new event starts with a one-entry zoom history covering every sample.
			ResetZoom();

			FillSnapshotChart();
			string note = MainForm.Get().FieldNotesForm.GetFieldNote(m_DCWSnapshotID);
			labFieldNote.Text = "Field Note: " + note;
			txtFieldNote.Text = note;
			DrawForm();
		}

		/// <summary>
		/// Double-clicking the timestamp opens the same event ID in the event log form.
		/// </summary>
		private void labDateTime_DoubleClick(object sender, System.EventArgs e)
		{
			if(cmbSnapshotID.Text == "")
				return;
			int eventid = Convert.ToInt32(cmbSnapshotID.Text);
			MainForm.Get().EventLogForm.GoToEventID(eventid, 5);
		}

		/// <summary>
		/// Forward needs a later history entry, reset needs more than the full-range entry, and
		/// back needs a position above 0.
		/// </summary>
		void RefreshZoomButtons()
		{
			butZoomForward.Enabled = ZoomIdx < ZoomList.Count-1;
			butResetZoom.Enabled = ZoomList.Count > 1;
			butZoomBack.Enabled = ZoomIdx > 0;
		}

		/// <summary>
		/// Turns m_ZoomStart and m_ZoomEnd into sample indexes that cover the range. Example, range
		/// 10 to 20 with a step of about 0.2604: start is the last index at or below 10 (38, x ≈
		/// 9.90) and end is the first at or above 20 (77, x ≈ 20.05).
		/// </summary>
		void ZoomUpdateIndexes()
		{
			/* by default this is everything */
			m_ZoomStartIdx = 0;
			m_ZoomEndIdx = m_PtCt.Length - 1;
			// With the float.MinValue/MaxValue sentinels neither test matches, so the defaults 0
			// and 767 stand.
			for(int i= 0; i < m_PtCt.Length; i++)
			{
				if(m_PtCt[i] <= m_ZoomStart)
				{
					m_ZoomStartIdx = i;
				}
				if(m_PtCt[i] >= m_ZoomEnd)
				{
					m_ZoomEndIdx = i;
					break;
				}
			}
		}

		/// <summary>
		/// Stores range (start, end) at history position idx and makes it current. Past the end it
		/// is appended; otherwise that entry is overwritten and any later entries are dropped, so
		/// forward cannot go to a discarded branch.
		/// </summary>
		void ZoomSet(int idx, float start, float end)
		{
			ZoomIdx = idx;

			/* new entry */
			if(ZoomIdx >= ZoomList.Count)
			{
				ZoomLoc zl = new ZoomLoc();
				zl.start = start;
				zl.end = end;
				ZoomList.Add(zl);
			}
			else
			/* revisiting a old entry */
			{
				ZoomList[ZoomIdx].start = start;
				ZoomList[ZoomIdx].end = end;
				/* eliminate trailing history */
				int deltacnt = ZoomList.Count - ZoomIdx - 1;
				// Example: four entries and a drag made while at position 1 writes position 2 and
				// drops position 3, leaving three.
				if(deltacnt > 0)
				{
					ZoomList.RemoveRange(ZoomIdx+1, deltacnt);
				}
			}

			// The indexes and buttons are updated here, but the chart is not redrawn; callers call
			// FillSnapshotChart.
			m_ZoomStart = start;
			m_ZoomEnd = end;
			ZoomUpdateIndexes();
			RefreshZoomButtons();
		}

		/// <summary>
		/// Position 0 with the sentinels means the full range, and all later history is dropped.
		/// </summary>
		public void ResetZoom()
		{
			ZoomSet(0, float.MinValue, float.MaxValue);
		}

		/// <summary>
		/// Redraw delegate handed to ChartSizeDialog: switches to the user size and relays out.
		/// </summary>
		void ResizeChart()
		{
			MainForm.m_ChartSizeFull = false;
			DrawForm();
		}

		/// <summary>
		/// Opens the chart size dialog with the shared size settings.
		/// </summary>
		private void Size_Click(object sender, System.EventArgs e)
		{
			ChartSizeDialog sdlg = new ChartSizeDialog();
			sdlg.m_ChartSizeDef = MainForm.m_ChartSizeDef;
			sdlg.m_RedrawChartFunc = ResizeChart;
			sdlg.ShowDialog();
			// Menu items added in c1Chart1_MouseDown are removed after use so they are not
			// repeated on the next right-click.
			contextMenuStrip1.Items.Clear();
			DrawForm();
		}

		/// <summary>
		/// Turns the full-size option back on and removes the menu items added on mouse down.
		/// </summary>
		private void FullScreen_Click(object sender, System.EventArgs e)
		{
			MainForm.m_ChartSizeFull = true;
			contextMenuStrip1.Items.Clear();
			DrawForm();
		}

		/// <summary>
		/// Mouse-down order: annotations first, then the right-click Y-range menu, then a
		/// left-button drag to zoom.
		/// </summary>
		private void c1Chart1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			/* in annotation mode? */
			if(m_c1Chart1Annot.Annot_MouseDown(e) == true)
			{
				// Adds chart-size items when the annotation layer takes the click; "Full Size"
				// appears only while a user size is in effect.
				this.contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(this.Size_Click));
				if(!MainForm.m_ChartSizeFull)
				{
					this.contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(this.FullScreen_Click));
				}
				return;
			}

			// If the range menu takes the right-click, no zoom drag begins.
			if(e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				if(m_YAxisRangeMenu.MouseDown(sender, e) == true)
					return;
			}

			if(e.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			// With no series in group 0 there is nothing to zoom.
			if(c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
				return;

			/* This is saying that your life depends on getting these 2 lines right */
			int mmin = c1Chart1.ChartArea.PlotArea.Location.X; // left side of cliping rect
			// The press point is clamped to the plot area's left and right edges so a press in the
			// margin starts at the nearest edge.
			int mmax = mmin + c1Chart1.ChartArea.PlotArea.Size.Width; // right side of clipping rect

			double datax = 0, datay = 0;

			int x = e.X;
			if(x < mmin) 
				x = mmin;
			if(x > mmax) 
				x = mmax;

			// The drag starts only if the pixel maps to a data x; start and end pixels begin equal
			// so the box starts with zero width.
			if(c1Chart1.ChartGroups[0].CoordToDataCoord(x, 0, ref datax, ref datay) == true)
			{
				m_MouseZoomStartX = (float)datax;
				m_ZoomActive = true;
				m_ZoomStartX = m_ZoomEndX = x;
			}
		}

		/// <summary>
		/// During a drag it moves the box's end; otherwise it lets the annotation layer set the
		/// cursor.
		/// </summary>
		private void c1Chart1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(m_c1Chart1Annot.Annot_MouseMove(e) == true)
				return;

			if(m_ZoomActive)
			{
				// Ends the drag if the left button is no longer down, for example after a release
				// outside the chart.
				if(e.Button != System.Windows.Forms.MouseButtons.Left)
				{
					m_ZoomActive = false;
					return;
				}

				Point p = c1Chart1.ChartArea.PlotArea.Location;
				int mmin = p.X; // left side of cliping rect
				int mmax = mmin + c1Chart1.ChartArea.PlotArea.Size.Width; // right side of clipping rect

				// The end pixel is held inside the plot area, matching the clamp used on mouse
				// down.
				if(e.X < mmin)
					m_ZoomEndX = mmin;
				else if(e.X > mmax)
					m_ZoomEndX = mmax;
				else
					m_ZoomEndX = e.X;

				// Repaints so c1Chart1_PaintPlotArea redraws the box at its new end.
				c1Chart1.Invalidate();
			}
			else
			{
				// Outside a drag the cursor changes only when the annotation layer asks for it.
				Cursor newCursor = this.Cursor;
				if(m_c1Chart1Annot.AnnotCursor(e, ref newCursor) == true)
				{
					this.Cursor = newCursor;
				}
			}
		}

		/// <summary>
		/// Turns a finished drag into a new zoom history entry and redraws.
		/// </summary>
		private void c1Chart1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(m_c1Chart1Annot.Annot_MouseUp(e) == true)
				return;

			if(!m_ZoomActive)
				return;

			// The drag ends here whatever follows, so the box is no longer drawn.
			m_ZoomActive = false;

			if(c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
				return;

			// One extra pixel on each side of the plot area is allowed so a release on the border
			// still maps to a data x.
			int mmin = c1Chart1.ChartArea.PlotArea.Location.X - 1;
			int mmax = mmin + c1Chart1.ChartArea.PlotArea.Size.Width + 2;

			double datax = 0, datay = 0;
			int x = e.X;
			if(x < mmin) 
				x = mmin;
			if(x > mmax) 
				x = mmax;
			if(c1Chart1.ChartGroups[0].CoordToDataCoord(x, 0, ref datax, ref datay) == false)
			{
				return;
			}

			// Dragging right to left is allowed; the ends are swapped so left is the smaller x.
			float left = m_MouseZoomStartX;
			float right = (float)datax;
			if(left >= right)
			{
				float temp = left;
				left = right;
				right = temp;
			}

			/* minumum mouse distance to perfrom a zoom */
			if(Math.Abs(left-right) < 0.5)
			{
				// Drags under 0.5 x units (about two samples at 0.26 per sample) only clear the
				// box.
				c1Chart1.Invalidate();
				return;
			}

			// The range is clamped to the first and last sample x, 0 and about 199.74.
			if(left < m_PtCt[0])
				left = m_PtCt[0];

			if(right > m_PtCt[m_PtCt.Length - 1])
				right = m_PtCt[m_PtCt.Length - 1];

			// The new entry goes just after the current position, so ZoomSet drops any forward
			// history.
			ZoomIdx++;
			ZoomSet(ZoomIdx, left, right);
			FillSnapshotChart();
		}

		/// <summary>
		/// Changing which channels are shown rebuilds the series, axis placement and ranges.
		/// </summary>
		private void chkDCWVolts_CheckedChanged(object sender, System.EventArgs e)
		{
			FillSnapshotChart();
		}

		private void chkDCWAmps_CheckedChanged(object sender, System.EventArgs e)
		{
			FillSnapshotChart();
		}

		private void chkDisplayFN_CheckedChanged(object sender, System.EventArgs e)
		{
			DrawForm();
		}

		/// <summary>
		/// Back and forward move through ZoomList without changing it, and then recompute indexes
		/// and redraw.
		/// </summary>
		private void butZoomBack_Click(object sender, System.EventArgs e)
		{
			if(ZoomIdx == 0)
				return;

			// ZoomIdx is above 0 here, so the earlier entry exists.
			ZoomIdx--;
			m_ZoomStart = ZoomList[ZoomIdx].start;
			m_ZoomEnd = ZoomList[ZoomIdx].end;
			ZoomUpdateIndexes();
			RefreshZoomButtons();
			FillSnapshotChart();
		}

		private void butResetZoom_Click(object sender, System.EventArgs e)
		{
			ResetZoom();
			FillSnapshotChart();
		}

		/// <summary>
		/// Does nothing at the newest entry; otherwise it shows the next one.
		/// </summary>
		private void butZoomForward_Click(object sender, System.EventArgs e)
		{
			if(ZoomIdx+1 >= ZoomList.Count)
				return;
			ZoomIdx++;
			m_ZoomStart = ZoomList[ZoomIdx].start;
			m_ZoomEnd = ZoomList[ZoomIdx].end;
			ZoomUpdateIndexes();
			RefreshZoomButtons();
			FillSnapshotChart();
		}

		/// <summary>
		/// Paints the optional watermark and, during a drag, the zoom box between the start and end
		/// pixels across the full plot height.
		/// </summary>
		private void c1Chart1_PaintPlotArea(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(MainForm.m_DispWatermark)
			{
				e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
			}

			if(!m_ZoomActive)
				return;

			Pen blackPen = new Pen(Color.DarkGray);
			blackPen.Width = 2.0F;

			int left;
			if(m_ZoomStartX < m_ZoomEndX)
				left = m_ZoomStartX;
			else
				left = m_ZoomEndX;

			// The box's left edge is the smaller pixel and its width is the distance between them,
			// so it draws the same in either drag direction.
			Rectangle rect = new Rectangle(left, c1Chart1.ChartArea.PlotArea.Location.Y, Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
			e.Graphics.DrawRectangle(blackPen, rect);
		}

		/// <summary>
		/// Sample x values shared by all instances, filled in the constructor with 768 entries from
		/// 0 to just under 200.
		/// </summary>
		static float[] m_PtCt;

		/// <summary>
		/// Annotations are drawn on top after the chart has painted.
		/// </summary>
		private void c1Chart1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
		}

		/// <summary>
		/// Tooltip shows the series label and the y value to one decimal, for example "12345 -
		/// volts\r\n230.4"; it is also passed to the annotation layer with the current event ID.
		/// </summary>
		private void c1Chart1_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e)
		{
			if(cmbSnapshotID.Text == "")
				return;

			if(e.PointIndex < 0)
				return;

			C1.Win.C1Chart.ChartDataSeries cd = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
			// e.PointIndex was checked to be non-negative above, so the Y index is valid.
			string text = cd.Label + "\r\n" + Convert.ToSingle(cd.Y[e.PointIndex]).ToString("0.0");
			e.TooltipText = text;

			int ID_VAL = Convert.ToInt32(cmbSnapshotID.Text);
			m_c1Chart1Annot.SetLastToolTip(e, text, ID_VAL, cd);
		}

		/// <summary>
		/// Copies panel1, with title, chart and grid, into a 32-bit bitmap of the panel's size and
		/// saves it the way the button is set.
		/// </summary>
		private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
			// Only the rectangle's width and height are used; drawing starts at 0,0 of the panel.
			Rectangle rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
			Bitmap bm = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Utils.DrawToBitmap(panel1, bm, new System.Drawing.Rectangle(0, 0, panel1.Width, panel1.Height));
			butCapture.SaveBitmap(bm, e.SavingType);
		}

		/// <summary>
		/// Lets the main form apply a shared save type to this form's capture button.
		/// </summary>
		public void SetPicSaveType(PictureButton.SaveType pt)
		{
			butCapture.SavingType = pt;
		}

		/// <summary>
		/// Sends a changed save type back to the main form.
		/// </summary>
		private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
			MainForm.Get().SetPicSaveType(butCapture.SavingType);
		}

		/// <summary>
		/// Builds a numeric format with m_NumDigs[idx] decimal places: 2 gives "0.00" and 0 gives
		/// "0".
		/// </summary>
		string GetFMT(int idx)
		{
			string fmt = "0";
			if(m_NumDigs[idx] > 0)
			{
				fmt += ".";
				for(int i = 0; i < m_NumDigs[idx]; i++)
				{
					fmt += "0";
				}
			}

			return fmt;
		}
    
		/// <summary>
		/// Paints one value cell (grid columns 3 to 9) from the snapshot whose Per ID matches the
		/// row's Serial # cell. It draws the computed value from m_DCWSnapshotList and uses the
		/// table cell only to detect blanks.
		/// </summary>
		private void DrawPeriphVal(C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
		{
			// Grid column 1 holds table column 0, the Serial #.
			string pid = (string)(this.gridPeripherals.Rows[e.Row][1]);
			int idx = -1;
			int i;
			for(i = 0; i < m_DCWSnapshotList.Count; i++)
			{
				if(m_DCWSnapshotList[i].pid.ToString() == pid)
				{
					idx = i;
					break;
				}
			}
			/* not yet filled in */
			if(idx < 0)
			{
				// White cell with a border when no loaded snapshot matches the row.
				e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);
				e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Border);
				return;
			}

			/* check for blanks */
			bool nullval = false;
			// float.MaxValue or MinValue in the table marks a placeholder or absent ripple, drawn
			// blank.
			if(Convert.ToSingle(this.gridPeripherals.Rows[e.Row][e.Col]) == float.MaxValue || 
				Convert.ToSingle(this.gridPeripherals.Rows[e.Row][e.Col]) == float.MinValue)
			{
				nullval = true;
			}

			System.Drawing.SolidBrush valBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

			if(nullval)
			{
				e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);
				e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Border);
				return;
			}

			StringFormat f = new StringFormat();
			f.LineAlignment = StringAlignment.Center;
			f.Alignment = StringAlignment.Center;

			// Grid column 3 (VDC) uses m_NumDigs[0], through column 9 (kWatt) using m_NumDigs[6].
			int coldecr = e.Col - 3;
			string fmt = GetFMT(coldecr);
			e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);

			// Each column maps to one value: 3 VDC, 4 VAC, 5 VRip%, 6 IDC, 7 IAC, 8 IRip%, 9
			// kWatt.
			if(e.Col == 3)
				e.Graphics.DrawString(m_DCWSnapshotList[idx].dc[0].ToString(fmt), gridPeripherals.Font, valBrush, e.Bounds, f);
			else if(e.Col == 4)
				e.Graphics.DrawString(m_DCWSnapshotList[idx].ac[0].ToString(fmt), gridPeripherals.Font, valBrush, e.Bounds, f);
			else if(e.Col == 5)
				e.Graphics.DrawString(m_DCWSnapshotList[idx].ripple[0].ToString(fmt), gridPeripherals.Font, valBrush, e.Bounds, f);
			else if(e.Col == 6)
				e.Graphics.DrawString(m_DCWSnapshotList[idx].dc[1].ToString(fmt), gridPeripherals.Font, valBrush, e.Bounds, f);
			else if(e.Col == 7)
				e.Graphics.DrawString(m_DCWSnapshotList[idx].ac[1].ToString(fmt), gridPeripherals.Font, valBrush, e.Bounds, f);
			else if(e.Col == 8)
				e.Graphics.DrawString(m_DCWSnapshotList[idx].ripple[1].ToString(fmt), gridPeripherals.Font, valBrush, e.Bounds, f);
			else if(e.Col == 9)
				e.Graphics.DrawString(m_DCWSnapshotList[idx].kwatt.ToString(fmt), gridPeripherals.Font, valBrush, e.Bounds, f);

			e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Border);
		}

		/// <summary>
		/// Header row and the first three columns use default drawing; value cells are drawn by
		/// DrawPeriphVal.
		/// </summary>
		private void gridPeripherals_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
		{
			e.Handled = false;
			if(e.Row == 0)
				return;

			if(e.Col > 2)
			{
				if(this.gridPeripherals.Rows[e.Row][e.Col] != null)
				{
					try
					{
						DrawPeriphVal(e);
					}
					catch(System.Exception)
					{
						// Any error while drawing leaves a blank bordered cell instead of a broken
						// one.
						e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), e.Bounds);
						e.DrawCell(C1.Win.C1FlexGrid.DrawCellFlags.Border);
					}
				}
			}
		}

		/// <summary>
		/// Double-clicking a value column cycles its decimal places 1, 2, 3, 4, 0, 1…; the printed
		/// table uses the same settings.
		/// </summary>
		private void gridPeripherals_DoubleClick(object sender, System.EventArgs e)
		{
            C1.Win.C1FlexGrid.HitTestInfo hti = gridPeripherals.HitTest();
            // Only value columns (grid 3 and up) change a setting; column 3 maps to index 0.
            if (hti.Column >= 3 && hti.Column < gridPeripherals.Cols.Count)
			{
				int val = hti.Column - 3;
				m_NumDigs[val]++;
				if(m_NumDigs[val] > 4)
				{
					m_NumDigs[val] = 0;
				}
			}
			gridPeripherals.Invalidate();
		}

		/// <summary>
		/// The annotation edit box's key, leave and text events are passed to the annotation layer.
		/// </summary>
		private void AnnotEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
		}

		private void AnnotEdit_Leave(object sender, System.EventArgs e)
		{
			m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
		}

		private void AnnotEdit_TextChanged(object sender, System.EventArgs e)
		{
			m_c1Chart1Annot.Annot_TextChanged(sender, e);
		}

		/// <summary>
		/// Turning the filter on or off reapplies it at once and may change the selected event.
		/// </summary>
		private void chkDateTimeFilter_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateDataView();
		}

		/// <summary>
		/// Checks the picker range and applies it as the filter range; it narrows the list only
		/// while the Enable box is checked.
		/// </summary>
		private void butSetZoom_Click(object sender, System.EventArgs e)
		{
			DateTime dtStart = this.dtZoomStart.Value;
			DateTime dtEnd = dtZoomEnd.Value;
			if(dtStart > dtEnd)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}

			// forcefilter false leaves the Enable box as it is.
			SetStartEndDateTime(dtStart, dtEnd, false);
		}

		/// <summary>
		/// Checks the range the same way and passes it to the main form instead of applying it
		/// here.
		/// </summary>
		private void butSetAll_Click(object sender, System.EventArgs e)
		{
			DateTime dtStart = this.dtZoomStart.Value;
			DateTime dtEnd = this.dtZoomEnd.Value;
			if(dtStart > dtEnd)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}
			MainForm.Get().ZoomSetAll(dtStart, dtEnd);
		}

		/// <summary>
		/// Stores a new filter range and shows it in the pickers; the same range again does
		/// nothing.
		/// </summary>
		public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
		{
			if(m_dtStart == dtStart && m_dtEnd == dtEnd)
				return;
			dtZoomStart.Value = dtStart;
			dtZoomEnd.Value = dtEnd;
			m_dtStart = dtStart;
			m_dtEnd = dtEnd;
			// Checking the box, if it was unchecked, already re-filters through
			// chkDateTimeFilter_CheckedChanged; UpdateDataView then runs again.
			if(forcefilter == true)
				chkDateTimeFilter.Checked = true;
			UpdateDataView();
		}

        /// <summary>
        /// Stores the chosen export path for GetExportFPath in later sessions.
        /// </summary>
        private void SetExportFPath(string fpath)
		{
			Registry.SetValue(MainForm.ProgKey, "DCWSnapshotExportFile", fpath);
		}

		/// <summary>
		/// Writes the zoom window of the loaded snapshot to m_DestFile through ExportStatusDialog,
		/// one row per sample.
		/// </summary>
		private void ExportData()
		{
			List<ExportStatusDialog.XLSListEntry>[] xlslists = new List<ExportStatusDialog.XLSListEntry>[1];
			xlslists[0] = new List<ExportStatusDialog.XLSListEntry>();

			// Columns are time, then volts and/or amps in that order, matching the checked boxes.
			List<string> colhds = new List<string>();
			colhds.Add("Time(ms)");
			int series = 0;

			if(chkDCWVolts.Checked == true)
			{
				colhds.Add("Volts");
				series++;
			}

			if(chkDCWAmps.Checked == true)
			{
				colhds.Add("Amps");
				series++;
			}

			// One row per sample in the window, inclusive of both ends; the full range gives 768
			// rows.
			for(int i = m_ZoomStartIdx; i <= m_ZoomEndIdx; i++)
			{
				ExportStatusDialog.XLSListEntry item = new ExportStatusDialog.XLSListEntry();
				item.vals = new double[series + 1];
				int offset = 0;
				item.vals[offset] = m_PtCt[i]; 
				offset++;
				if(chkDCWVolts.Checked == true)
				{
					// Uses the first loaded snapshot, indexed with the same sample indexes as
					// m_PtCt.
					item.vals[offset] = m_DCWSnapshotList[0].dcwvals[i].dcv; 
					offset++;
				}
				if(chkDCWAmps.Checked == true)
				{
					item.vals[offset] = m_DCWSnapshotList[0].dcwvals[i].dci; 
					offset++;
				}
				xlslists[0].Add(item);
				
			}

			/* detrmine type or its not superceding destfile */
			if(xlslists[0].Count > 65532 &&  m_DestFile.ToLower().EndsWith(".xls"))
			{
				// This row limit applies only when the destination ends in .xls.
				MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", "Error", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			// The dialog writes the file; m_DateTimeCol is false because the first column is
			// already the time axis.
			ExportStatusDialog dlg = new ExportStatusDialog();
			dlg.m_SiteID = MainForm.m_SiteID;
			dlg.m_DateTimeCol = false;
			dlg.ExportFile(m_DestFile, colhds.ToArray(), xlslists);
			dlg.ShowDialog();
		}

		/// <summary>
		/// Checks that a channel and an event are chosen, asks for a CSV path, clears any existing
		/// file, then exports.
		/// </summary>
		private void butViewData_Click(object sender, System.EventArgs e)
		{
			/* sanity */
			if((chkDCWVolts.Checked == false && chkDCWAmps.Checked == false) || cmbSnapshotID.Text ==  "")
			{
				MessageBox.Show("Please enable volts or amps and\r\nmake sure a DCW Snapshot was loaded.", "Error", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			System.Windows.Forms.SaveFileDialog saveFileDialog = new SaveFileDialog();
			string destFile;

			// Repeats until the user picks a name not ending in .xls or cancels; .xls names are
			// refused with a message.
			while(true)
			{
				saveFileDialog.InitialDirectory = "";
				try
				{
					saveFileDialog.InitialDirectory = Path.GetDirectoryName(m_DestFile);
				}
				catch(System.Exception ex)
				{
					Console.WriteLine(ex);
				}
				saveFileDialog.Filter = "csv|*.csv";
				saveFileDialog.FilterIndex = 0;
				saveFileDialog.CheckFileExists = false;
				// A saved .xls name is not offered as the default file name.
				string name = System.IO.Path.GetFileName(m_DestFile);
				if(!name.ToLower().EndsWith(".xls"))
					saveFileDialog.FileName = name;
				else
					saveFileDialog.FileName = "";

				if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				destFile = saveFileDialog.FileName;
				// Only an accepted path is remembered, in memory and in the registry.
				if(!destFile.ToLower().EndsWith(".xls"))
				{
					m_DestFile = destFile;
					SetExportFPath(destFile);
					break;
				}
				else
				{
					MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}

			// The old file is deleted first; an access or IO error, such as the file being open
			// elsewhere, stops the export with a message.
			if(File.Exists(m_DestFile))
			{
				try
				{
					File.Delete(m_DestFile);
				}
				catch(UnauthorizedAccessException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("You do not have access to file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", 
						"Error", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				catch(System.IO.IOException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("Unable to open file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", 
						"Error", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
			}

			ExportData();
		}

		/// <summary>
		/// Draws annotations on the print chart the same way c1Chart1_Paint does on screen.
		/// </summary>
		private void PrintChart_Paint(object sender, PaintEventArgs e)
		{
			m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
		}

		/// <summary>
		/// Chart used only for printing; RenderReport replaces it each time and butPrint_Click
		/// disposes it.
		/// </summary>
		private C1.Win.C1Chart.C1Chart m_PrintChart = new C1.Win.C1Chart.C1Chart();
		/// <summary>
		/// ch2 is the same object as ch1, so ch1 itself is restyled and filled at the given pixel
		/// size.
		/// </summary>
		public void RenderChart(C1.Win.C1Chart.C1Chart ch1, double wd, double ht)
		{
			C1.Win.C1Chart.C1Chart ch2 = ch1;
			ch2.Size = new Size((int)wd, (int)ht);
			ch2.Margin = new Padding(2, 2, 2, 2);
			ch2.ChartArea.Margins.SetMargins(0, 0, 0, 0);
			ch2.ChartArea.Location = new System.Drawing.Point(5, 5);
			ch2.Legend.Visible = true;
			ch2.Legend.Compass = C1.Win.C1Chart.CompassEnum.North;
			ch2.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Auto; 
			ch2.BackColor = System.Drawing.Color.White;

			ch2.ChartArea.AxisY.GridMajor.Visible = true;
			ch2.ChartArea.AxisY.GridMajor.Thickness = 1;
			ch2.ChartArea.AxisY.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
			ch2.ChartArea.AxisX.Text = "Time (ms)";
			ch2.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.NumericGeneral;

			System.Drawing.Font horizFont = new System.Drawing.Font("Verdana", 8, FontStyle.Regular);
			ch2.ChartArea.AxisX.Font = horizFont;
			ch2.ChartArea.AxisX.ForeColor = Color.Black;
			ch2.ChartArea.AxisY.Font = horizFont;
			ch2.ChartArea.AxisY.ForeColor = Color.Black;

			// Same series and axis rules as on screen, using the current zoom window and channel
			// boxes.
			FillSnapshotChart(ch2);

			int gci;
			// Lines are thinned to 1 pixel for print.
			for(gci = 0; gci < ch2.ChartGroups.Count; gci++)
			{
				for(int j = 0; j < ch2.ChartGroups[gci].ChartData.SeriesList.Count; j++)
				{
					ch2.ChartGroups[gci].ChartData.SeriesList[j].LineStyle.Thickness = 1;
				}
			}
			m_c1Chart1Annot.RefreshLabels(ch2);
			Utils.MyRedraw(ch2);
			Utils.CalcYMajorUnit(ch2, ch2.ChartArea.AxisY);
			Utils.CalcYMajorUnit(ch2, ch2.ChartArea.AxisY2);
			Utils.CalcXMajorUnit(ch2, ch2.ChartArea.AxisX);

			// The legend is sized after the fill, so the plot area is set last, leaving the
			// legend's height plus 8 pixels below it.
			ch2.ChartArea.Size = new System.Drawing.Size(ch2.Size.Width - 10, ch2.Size.Height - ch2.Legend.Size.Height - 8);

			ch2.Legend.Location = new System.Drawing.Point((ch2.ChartArea.Size.Width - ch2.Legend.Size.Width) / 2, ch2.ChartArea.Location.Y + ch2.ChartArea.Size.Height);
		}

		public int RenderReport(C1.C1Preview.C1PrintDocument pd, bool blandscape)
		{
			// A fresh print chart per report, with its Paint hooked so annotations show in its
			// image.
			m_PrintChart = new C1.Win.C1Chart.C1Chart();
			this.m_PrintChart.Paint += new System.Windows.Forms.PaintEventHandler(this.PrintChart_Paint);

			/* page */
			pd.PageLayout.PageSettings.Landscape = blandscape;
			// Half-inch margins on all sides; the chart size below is worked out from them.
			pd.PageLayout.PageSettings.LeftMargin = new C1.C1Preview.Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new C1.C1Preview.Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new C1.C1Preview.Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new C1.C1Preview.Unit("0.5in");

			pd.StartDoc();

			C1.C1Preview.RenderArea titlearea = new C1.C1Preview.RenderArea();

			float nmblines = 1.0f;

			/* site header */
			System.IO.Stream s = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
			Image sitelogoPic = new Bitmap(Image.FromStream(s));
			s.Close();
			C1.C1Preview.RenderImage sitelogoimage = new C1.C1Preview.RenderImage(sitelogoPic);
			sitelogoimage.Height = new C1.C1Preview.Unit("0.9in");
			titlearea.Children.Add(sitelogoimage);

			C1.C1Preview.RenderText title = new C1.C1Preview.RenderText("DCW Snapshot", new System.Drawing.Font("Microsoft Sans Serif", 18, FontStyle.Bold), C1.C1Preview.AlignHorzEnum.Center);
			title.Y = new C1.C1Preview.Unit("0");
			titlearea.Children.Add(title);

			System.Drawing.Font siteInfoFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

			// "rtsitelabel" is always created, blank if there is no site name, because later items
			// place themselves from its bottom.
			if(MainForm.m_SiteInfo.m_Site != "")
			{
				C1.C1Preview.RenderText siteCaption = new C1.C1Preview.RenderText("Site:", siteInfoFont, C1.C1Preview.AlignHorzEnum.Right);
				siteCaption.Name = "rtsitelabel";
				siteCaption.Width = new C1.C1Preview.Unit("2in");
				siteCaption.X = new C1.C1Preview.Unit("(page.width / 2) - self.width - 0.1in");
				siteCaption.Y = new C1.C1Preview.Unit("prev.bottom");
				titlearea.Children.Add(siteCaption);

				C1.C1Preview.RenderText rtsite = new C1.C1Preview.RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), siteInfoFont, C1.C1Preview.AlignHorzEnum.Left);
				rtsite.Width = new C1.C1Preview.Unit("2.5in");
				rtsite.X = new C1.C1Preview.Unit("prev.right + 0.1in");
				rtsite.Y = new C1.C1Preview.Unit("prev.top");
				titlearea.Children.Add(rtsite);
			}
			else
			{
				C1.C1Preview.RenderText siteCaption = new C1.C1Preview.RenderText("   ", siteInfoFont, C1.C1Preview.AlignHorzEnum.Right);
				siteCaption.Name = "rtsitelabel";
				siteCaption.Width = new C1.C1Preview.Unit("2in");
				siteCaption.X = new C1.C1Preview.Unit("(page.width / 2) - self.width - 0.1in");
				siteCaption.Y = new C1.C1Preview.Unit("prev.bottom");
				titlearea.Children.Add(siteCaption);
			}

			System.Drawing.Font ClientSiteFont= new Font("Microsoft Sans Serif", 10, FontStyle.Regular);

			// Both company names go side by side around the page center; with one the other is
			// centered alone, and with none a blank "rtclient" is still added for the event line
			// to follow.
			if(MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "")
			{
				C1.C1Preview.RenderText Client = new C1.C1Preview.RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), ClientSiteFont, C1.C1Preview.AlignHorzEnum.Right);
				Client.Name = "rtclient";
				Client.Width = new C1.C1Preview.Unit("3in");
				Client.X = new C1.C1Preview.Unit("(page.width / 2) - self.width - 0.1in");
				Client.Y = new C1.C1Preview.Unit("rtsitelabel.bottom");
				titlearea.Children.Add(Client);

				C1.C1Preview.RenderText ClientSite = new C1.C1Preview.RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), ClientSiteFont, C1.C1Preview.AlignHorzEnum.Left);
				ClientSite.Width = new C1.C1Preview.Unit("3in");
				ClientSite.X = new C1.C1Preview.Unit("prev.right + 0.1in");
				ClientSite.Y = new C1.C1Preview.Unit("prev.top");
				titlearea.Children.Add(ClientSite);
			}
			else
			{
				string caption = "   ";
				if(MainForm.m_SiteInfo.m_ClientCompanyName != "")
				{
					caption = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
				}
				else if(MainForm.m_SiteInfo.m_SiteCompanyName != "")
				{
					caption = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
				}
				C1.C1Preview.RenderText ClientSite = new C1.C1Preview.RenderText(caption, ClientSiteFont, C1.C1Preview.AlignHorzEnum.Center);
				ClientSite.Name = "rtclient";
				ClientSite.Width = new C1.C1Preview.Unit("3in");
				ClientSite.X = new C1.C1Preview.Unit("(page.width - self.width) / 2 - 0.1in");
				ClientSite.Y = new C1.C1Preview.Unit("rtsitelabel.bottom");
				titlearea.Children.Add(ClientSite);
			}

			// Reads the event time back from the label, so an event must be loaded.
			DateTime dt = Convert.ToDateTime(labDateTime.Text);
			C1.C1Preview.RenderText Event = new C1.C1Preview.RenderText("Event " + cmbSnapshotID.Text + " - " + dt.ToString("dddd, MMM dd, yyyy HH:mm:ss\t"), ClientSiteFont, C1.C1Preview.AlignHorzEnum.Center);
			Event.Y = new C1.C1Preview.Unit("rtclient.bottom");
			titlearea.Children.Add(Event);

			// A one-line note is centered below the event line; a longer one is left-aligned at
			// 0.9 in and adds 0.16 in per line to the title height, so 3 lines give 1 + 0.48 =
			// 1.48 in.
			if(this.chkDisplayFN.Checked == true)
			{
				string note = MainForm.Get().FieldNotesForm.GetFieldNote(m_DCWSnapshotID);
				int nmbrln = Utils.CountLines(note);

				C1.C1Preview.RenderText fieldnote = new C1.C1Preview.RenderText(note, ClientSiteFont, C1.C1Preview.AlignHorzEnum.Center);
				fieldnote.Y = new C1.C1Preview.Unit("prev.bottom");
				if(nmbrln > 1)
				{
					fieldnote = new C1.C1Preview.RenderText(note, ClientSiteFont, C1.C1Preview.AlignHorzEnum.Left);
					fieldnote.Y = new C1.C1Preview.Unit("0.9in");
					nmblines += nmbrln * 0.16f;
				}
				titlearea.Children.Add(fieldnote);
			}

			// Print date in short format at the top right corner.
			C1.C1Preview.RenderText repdt = new C1.C1Preview.RenderText(DateTime.Now.ToString("d"), ClientSiteFont, C1.C1Preview.AlignHorzEnum.Right);
			repdt.Width = new C1.C1Preview.Unit("3.0in");
			repdt.X = new C1.C1Preview.Unit("page.width - self.width");
			repdt.Y = new C1.C1Preview.Unit("0");
			titlearea.Children.Add(repdt);

			// Title block height in inches: 1 plus any field-note lines.
			titlearea.Height = new C1.C1Preview.Unit(nmblines.ToString() + "in");

			/*************************************************************************************/
			C1.C1Preview.RenderArea Datablock = new C1.C1Preview.RenderArea();
			// Data block height: 0.25 in, plus 0.5 with a comment, plus 0.3 per table row; one
			// snapshot with a comment gives 1.05 in.
			float nmblines2 = 0.25f;
			if(m_PrintSetupReg.m_EnableComment)
				nmblines2 += 0.5f;

			// Two rows by nine columns: headings, then the one loaded snapshot.
			C1.C1Preview.RenderTable tblh = new C1.C1Preview.RenderTable(2, 9);

			tblh.Width = new C1.C1Preview.Unit("6.0in");
			tblh.Style.Borders.All = new C1.C1Preview.LineDef("1pt", System.Drawing.Color.Black);

			tblh.Cells[0, 0].Text = "Serial #";
			tblh.Cells[0, 0].Style.FontBold = true;
			tblh.Cells[0, 0].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Left;
			tblh.Cells[0, 1].Text = "Note";
			tblh.Cells[0, 1].Style.FontBold = true;
			tblh.Cells[0, 1].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Left;
			tblh.Cells[0, 2].Text = "VDC";
			tblh.Cells[0, 2].Style.FontBold = true;
			tblh.Cells[0, 2].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
			tblh.Cells[0, 3].Text = "VAC";
			tblh.Cells[0, 3].Style.FontBold = true;
			tblh.Cells[0, 3].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
			tblh.Cells[0, 4].Text = "VRip";
			tblh.Cells[0, 4].Style.FontBold = true;
			tblh.Cells[0, 4].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
			tblh.Cells[0, 5].Text = "IDC";
			tblh.Cells[0, 5].Style.FontBold = true;
			tblh.Cells[0, 5].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
			tblh.Cells[0, 6].Text = "IAC";
			tblh.Cells[0, 6].Style.FontBold = true;
			tblh.Cells[0, 6].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
			tblh.Cells[0, 7].Text = "IRip";
			tblh.Cells[0, 7].Style.FontBold = true;
			tblh.Cells[0, 7].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
			tblh.Cells[0, 8].Text = "kWatt";
			tblh.Cells[0, 8].Style.FontBold = true;
			tblh.Cells[0, 8].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;

			for(int i = 0; i < m_DCWSnapshotList.Count; i++)
			{
				tblh.Cells[i + 1, 0].Text = m_DCWSnapshotList[i].pid.ToString();
				tblh.Cells[i + 1, 0].Style.FontBold = false;
				tblh.Cells[i + 1, 0].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Left;
				tblh.Cells[i + 1, 1].Text = m_DCWSnapshotList[i].note;
				tblh.Cells[i + 1, 1].Style.FontBold = false;
				tblh.Cells[i + 1, 1].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Left;
				tblh.Cells[i + 1, 2].Text = m_DCWSnapshotList[i].dc[0].ToString(GetFMT(0));
				tblh.Cells[i + 1, 2].Style.FontBold = false;
				tblh.Cells[i + 1, 2].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
				tblh.Cells[i + 1, 3].Text = m_DCWSnapshotList[i].ac[0].ToString(GetFMT(1));
				tblh.Cells[i + 1, 3].Style.FontBold = false;
				tblh.Cells[i + 1, 3].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
				// Ripple shows blank when it holds the float.MaxValue marker; every value uses the
				// same digit settings as the on-screen grid.
				string val = "";
				if(m_DCWSnapshotList[i].ripple[0] != float.MaxValue)
				{
					val =  m_DCWSnapshotList[i].ripple[0].ToString(GetFMT(2));
				}
				tblh.Cells[i + 1, 4].Text = val;
				tblh.Cells[i + 1, 4].Style.FontBold = false;
				tblh.Cells[i + 1, 4].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;

				tblh.Cells[i + 1, 5].Text = m_DCWSnapshotList[i].dc[1].ToString(GetFMT(3));
				tblh.Cells[i + 1, 5].Style.FontBold = false;
				tblh.Cells[i + 1, 5].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
				tblh.Cells[i + 1, 6].Text = m_DCWSnapshotList[i].ac[1].ToString(GetFMT(4));
				tblh.Cells[i + 1, 6].Style.FontBold = false;
				tblh.Cells[i + 1, 6].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
				val = "";
				if(m_DCWSnapshotList[i].ripple[1] != float.MaxValue)
				{
					val =  m_DCWSnapshotList[i].ripple[1].ToString(GetFMT(5));
				}
				tblh.Cells[i + 1, 7].Text = val;
				tblh.Cells[i + 1, 7].Style.FontBold = false;
				tblh.Cells[i + 1, 7].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
				tblh.Cells[i + 1, 8].Text = m_DCWSnapshotList[i].kwatt.ToString(GetFMT(6));
				tblh.Cells[i + 1, 8].Style.FontBold = false;
				tblh.Cells[i + 1, 8].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
				nmblines2 += 0.3f;
			}

			// Table is centered across the page and placed below the previous block.
			tblh.X = new C1.C1Preview.Unit("(page.width - self.width) / 2");
			tblh.Y = new C1.C1Preview.Unit("prev.bottom");
			Datablock.Children.Add(tblh);

			if(m_PrintSetupReg.m_EnableComment)
			{
				Font siteComment = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
				C1.C1Preview.RenderText commentCaption = new C1.C1Preview.RenderText("Comments:", siteComment, C1.C1Preview.AlignHorzEnum.Left);
				commentCaption.Y = new C1.C1Preview.Unit("prev.bottom");
				Datablock.Children.Add(commentCaption);

				Font comText = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
				C1.C1Preview.RenderText commentText = new C1.C1Preview.RenderText(m_PrintSetupReg.m_RepComment, comText);
				commentText.Width = new C1.C1Preview.Unit("page.width");
				commentText.Height = new C1.C1Preview.Unit("0.4in");
				commentText.Style.Padding.Left = new C1.C1Preview.Unit("1mm");
				commentText.Style.Padding.Right = new C1.C1Preview.Unit("1mm");
				commentText.Style.Borders.All = new C1.C1Preview.LineDef("1pt", System.Drawing.Color.Black);
				commentText.Y = new C1.C1Preview.Unit("prev.bottom");
				Datablock.Children.Add(commentText);
			}
			
			C1.C1Preview.RenderText copyright = new C1.C1Preview.RenderText("Copyright © 1996 Example Instruments, Inc.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), C1.C1Preview.AlignHorzEnum.Left);
			copyright.Y = new C1.C1Preview.Unit("prev.bottom");
			Datablock.Children.Add(copyright);
			Datablock.Height = new C1.C1Preview.Unit(nmblines2.ToString() + "in");

			float dpi = 96.0f;
			
			// Chart height in 96-dpi pixels: page height minus top and bottom margins, the title
			// and data blocks, and two 100-Document-unit allowances, one of them for the gap block
			// rendered below.
			double cht = ((pd.PageLayout.PageSettings).Height).ConvertUnit(
				C1.C1Preview.UnitTypeEnum.Pixel, dpi) - 
				(pd.PageLayout.PageSettings).TopMargin.ConvertUnit(
				C1.C1Preview.UnitTypeEnum.Pixel, dpi) - 
				(pd.PageLayout.PageSettings).BottomMargin.ConvertUnit(
				C1.C1Preview.UnitTypeEnum.Pixel, dpi) - 
				(titlearea.Height).ConvertUnit(
				C1.C1Preview.UnitTypeEnum.Pixel, dpi) - 
				(Datablock.Height).ConvertUnit(
				C1.C1Preview.UnitTypeEnum.Pixel, dpi) - 
				(new C1.C1Preview.Unit(100.0, C1.C1Preview.UnitTypeEnum.Document)).ConvertUnit(
				C1.C1Preview.UnitTypeEnum.Pixel, dpi) - 
				(new C1.C1Preview.Unit(100.0, C1.C1Preview.UnitTypeEnum.Document)).ConvertUnit(
				C1.C1Preview.UnitTypeEnum.Pixel, dpi);
    
				// Chart width is the page width between the margins; an 8.5-inch page gives (8.5 -
				// 1) × 96 = 720 pixels. Both sizes go to RenderChart on the next line.
				double cwd = (pd.PageLayout.PageSettings.Width).ConvertUnit(
					C1.C1Preview.UnitTypeEnum.Pixel, dpi) -
					pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(
					C1.C1Preview.UnitTypeEnum.Pixel, dpi) -	
					pd.PageLayout.PageSettings.RightMargin.ConvertUnit(
					C1.C1Preview.UnitTypeEnum.Pixel, dpi);

			/****************************** Chart Block *********************************/
			RenderChart(m_PrintChart, cwd, cht);
			C1.C1Preview.RenderArea chartdatablock = new C1.C1Preview.RenderArea();
			chartdatablock.Name = "Charts";
			C1.C1Preview.RenderImage image1 = new C1.C1Preview.RenderImage();
			image1.Width = new C1.C1Preview.Unit("page.Width");
			image1.Image = this.m_PrintChart.GetImage();
			image1.Style.Borders.All = new C1.C1Preview.LineDef("1pt", System.Drawing.Color.Black);
			chartdatablock.Children.Add(image1);

			// Render order: title, chart image, gap, then the data block.
			pd.RenderBlock(titlearea);
			pd.RenderBlock(chartdatablock);

			C1.C1Preview.RenderText gap = new C1.C1Preview.RenderText("");
			gap.Height = new C1.C1Preview.Unit(100.0, C1.C1Preview.UnitTypeEnum.Document);
			pd.RenderBlock(gap);

			pd.RenderBlock(Datablock);
			pd.EndDoc();
			return 0;
		}

		/// <summary>
		/// Prints only with a snapshot loaded: runs the print setup, saves site info, renders into
		/// a preview and disposes the document and print chart afterwards.
		/// </summary>
		private void butPrint_Click(object sender, System.EventArgs e)
		{
			if(m_DCWSnapshotList.Count == 0)
				return;

			PrintSetupDialog setupForm = new PrintSetupDialog();
			setupForm.m_PrintSetupReg = this.m_PrintSetupReg;
			setupForm.m_EnablePhaseSeq = false;
			setupForm.m_EnableVoltAngle = false;
			setupForm.m_SiteInfo = MainForm.m_SiteInfo;
			setupForm.m_EnableSelect = true;

			setupForm.SetCommentTable(SelectComment.COMMENT_TABLE_ID.Snapshot);
			setupForm.ShowDialog();
			// Cancelling setup stops before site info or print settings are written.
			if(setupForm.m_Canceled == true)
				return;

			MainForm.m_SiteInfo.WriteSiteInfo();
			setupForm.Dispose();

			// Default PDF name includes the event ID, for example DCWSnapshot_42.pdf.
			PrintPreview ppv = new PrintPreview();
			ppv.m_fpath = "DCWSnapshot_" + cmbSnapshotID.Text + ".pdf";
			C1.C1Preview.C1PrintDocument pd = ppv.GetPrintDocument();

			/* render - up to caller to dispose the doc */
			RenderReport(pd, this.m_PrintSetupReg.m_Landscape);
		    
			/* preproc done - let user preview and print */
			ppv.ShowDialog();
			// Print settings are saved after the preview closes, so changes from setup are kept.
			this.m_PrintSetupReg.WriteRegVals();
			((System.ComponentModel.Component)pd).Dispose();
			ppv.Dispose();
			m_PrintChart.Dispose();
			// Forces a collection after freeing the document, preview and chart images.
			GC.Collect();
		}

		/// <summary>
		/// Ctrl+C copies the start picker's value as text; Ctrl+V sets it from clipboard text if
		/// that parses as a date, else the key is still swallowed and nothing changes.
		/// </summary>
		private void dtZoomStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Modifiers == System.Windows.Forms.Keys.Control)
			{
				// Ctrl+C => Copy text to clipboard
				if (e.KeyCode == System.Windows.Forms.Keys.C)
				{
					System.Windows.Forms.Clipboard.SetText(this.dtZoomStart.Value.ToString());
					e.Handled = true;
				}
				// Ctrl+V => Paste date/time from clipboard
				else if (e.KeyCode == System.Windows.Forms.Keys.V)
				{
					DateTime dt;
					if(DateTime.TryParse(System.Windows.Forms.Clipboard.GetText(), out dt))
					{
						this.dtZoomStart.Value = dt;
					}
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Same Ctrl+C and Ctrl+V handling for the end picker.
		/// </summary>
		private void dtZoomEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Modifiers == System.Windows.Forms.Keys.Control)
			{
				// Ctrl+C => Copy text to clipboard
				if (e.KeyCode == System.Windows.Forms.Keys.C)
				{
					System.Windows.Forms.Clipboard.SetText(this.dtZoomEnd.Value.ToString());
					e.Handled = true;
				}
					// Ctrl+V => Paste date/time from clipboard
				else if (e.KeyCode == System.Windows.Forms.Keys.V)
				{
					DateTime dt;
					if(DateTime.TryParse(System.Windows.Forms.Clipboard.GetText(), out dt))
					{
						this.dtZoomEnd.Value = dt;
					}
					e.Handled = true;
				}
			}
		}
	}
}
