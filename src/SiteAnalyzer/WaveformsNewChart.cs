/*
 * Shows up to four charts for one event picked from the event-log table, offering only rows whose
 * EventType is 'Swell Snapshot' or 'Waveform Capture' and whose DataPresent is true, optionally
 * narrowed to a date/time window. The constructor reads registry values, binds EVTDataView to the
 * event table and pairs each zoom-button set with a chart by index. FillForm loads page
 * definitions, fills the snapshot combo through FillSnapshotIDBox, UpdateDataView and
 * FormatComboBox, and then selects the first listed event. Each ChartInfo passed to AddChartInfo
 * is bound to the chart at the same index, and the count of m_ChartInfo decides how many charts
 * and zoom rows DrawForm shows. m_dtStart and m_dtEnd hold the shared date window that the filter,
 * the pickers and SetSnapshotID all read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalreRen;
using C1.Win.C1Chart;
using C1.Win.C1List;

namespace SiteAnalyzer 
{
  public partial class WaveformsNewChart : System.Windows.Forms.Form
  {
    /// <summary>
    /// Reapplies the row filter and keeps the current event selected if it survives the new filter.
    /// For example, if event 42 is selected and the new window drops it, the combo falls back to
    /// its first row. If 42 is still listed, it stays selected.
    /// </summary>
    private void UpdateDataView()
    {
      // -1 stands for "nothing selected". The combo is only read when the view had rows before the
      // filter changed.
      int snapshotid = -1;
      if (EVTDataView.Count > 0)
        if (cmbSnapshotID.SelectedValue != null)
          snapshotid = Convert.ToInt32(cmbSnapshotID.SelectedValue.ToString());

      // This uses DataView RowFilter syntax, in which # marks date literals. The date clause is
      // appended only while the date/time filter box is checked.
      string filter = "(EventType = 'Swell Snapshot' OR EventType = 'Waveform Capture') AND DataPresent = True";
      if (chkDateTimeFilter.Checked)
        filter = filter + " AND (TimeStamp >= #" + m_dtStart.ToString() + "# AND TimeStamp <= #" + m_dtEnd.ToString() + "#)";

      EVTDataView.RowFilter = filter;

      // Because the match compares EventID with snapshotid, a hit sets newid to snapshotid. newid
      // stays -1 when the old selection is no longer in the filtered view.
      int newid = -1;
      for (int c = 0; c < EVTDataView.Count; c++)
        if (Convert.ToInt32(EVTDataView[c]["EventID"]) == snapshotid)
        {
          newid = Convert.ToInt32(EVTDataView[c]["EventID"]);
          break;
        }

      // Setting Text selects the row by its displayed EventID. With no match, the first row is
      // chosen, and an empty list is left untouched.
      if (newid >= 0)
        cmbSnapshotID.Text = newid.ToString();
      else if (cmbSnapshotID.ListCount > 0)
        cmbSnapshotID.SelectedIndex = 0;
    }

    #region Public Variables

    /// <summary>
    /// The page-definition file name and its format version.
    /// </summary>
    public const string FNAME_PAGEDEF = "PageDefs.cfg";
    public const int PAGEDEF_VER = 0;

    /// <summary>
    /// Name strings for the chart kinds. As consts, their values are compiled into any code that
    /// refers to them.
    /// </summary>
    public const string CHART_WAVE_SHAPE = "Wave Shape";
    public const string CHART_CHECK_DATA = "Check Data";
    public const string CHART_RMS = "RMS";
    public const string CHART_RMS_DEVIATION = "RMS Deviation";
    public const string CHART_VFREQ_RMS = "V Freq/RMS";
    public const string CHART_VFREQDEV_RMS = "V Freq Dev/RMS";
    public const string CHART_KVA = "KVA";
    public const string CHART_KW = "KW";
    public const string CHART_KVAR = "KVAR";
    public const string CHART_PF = "PF";
    public const string CHART_TOTAL_KVA = "Total KVA";
    public const string CHART_TOTAL_KW = "Total KW";
    public const string CHART_TOTAL_KVAR = "Total KVAR";
    public const string CHART_TOTAL_PF = "Total PF";
    public const string CHART_THD = "THD";

    #endregion

    #region Private Variables                  

    /// <summary>
    /// MinValue marks a window that has not been loaded yet: FillForm only asks the event log for
    /// the range while m_dtStart still holds it, and NewSite resets both ends to these sentinels.
    /// </summary>
    private DateTime m_dtStart = DateTime.MinValue;
    private DateTime m_dtEnd = DateTime.MaxValue;
    private System.Data.DataTable EVTTable;
    private System.Data.DataView EVTDataView;
    private string m_PageTitle = "";
    private int m_SnapshotID;
    private DateTime m_dt;
    private float m_TimeScaleMult = 0.0f;
    private int m_TimeScaleOverride = 0;
    /// <summary>
    /// -1 means that no chart is being edited or moved.
    /// </summary>
    private int m_AnnotEditChartIdx = -1;
    private int m_MoveChartIdx = -1;
    private bool m_IgnoreInvCurr = false;
    private int m_WCZoomModeIdx = 0;
    private string m_VoltsAngle = "";
    private string m_PhaseSeq = "";

    private string m_DestFile = "";
    /// <summary>
    /// Stays true only while the constructor runs GetRegistryValues.
    /// </summary>
    private bool m_InitControls = true;

    /// <summary>
    /// Each list is given its own registry id in the constructor and is refreshed by
    /// UpdateRangeLists.
    /// </summary>
    private YAxisRangeMenu.RangeList m_VoltsRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_AmpsRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_PowerRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_RMSVRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_RMSCRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_RMSDevRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_PFRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_CheckDataRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_FreqRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_FreqDevRangeList = new YAxisRangeMenu.RangeList();
    private YAxisRangeMenu.RangeList m_THDRangeList = new YAxisRangeMenu.RangeList();

    /// <summary>
    /// Waveform data for the selected event. NewSite clears its volt and current values, Import
    /// clears VPtCt, and PowerSourceChanged reprocesses it in place.
    /// </summary>
    private SwellSnapshot.WaveformData m_WD = new SwellSnapshot.WaveformData();

    /// <summary>
    /// One entry per chart. Slot c holds the back, reset and forward buttons for m_Charts[c] and
    /// m_ChartInfo[c].
    /// </summary>
    private ZoomButtons[] m_ZoomButtons = new ZoomButtons[4];
    /// <summary>
    /// Taken from MainForm's static settings, so page renames are applied to those shared objects.
    /// </summary>
    private ZoomSettings m_ZoomSettings = MainForm.m_ZoomSettings;
    private YAxisRangeSettings m_YAxisSettings = MainForm.m_YAxisRangeSettings;

    private PrintSetupReg m_PrintSetupReg;

    private List<PageDef> m_PageDefs = new List<PageDef>();
    /// <summary>
    /// Index c of m_ChartInfo describes m_Charts[c]. Its Count, at most four, sets how many charts
    /// are visible.
    /// </summary>
    private List<ChartInfo> m_ChartInfo = new List<ChartInfo>();
    private List<ChartInfo> m_PrintChartInfo = new List<ChartInfo>();
    private List<C1Chart> m_Charts = new List<C1Chart>();
    private List<C1Chart> m_PrintCharts = new List<C1Chart>();
    private int m_RegionChartIdx = -1;

    private bool m_MoveActive = false;
    private int m_MoveStartX;
    private Cursor m_MoveOrigCursor;
    private bool m_MoveHandCursor;

    private float[][] CheckDataVals;

    /// <summary>
    /// Last power source used to process m_WD, so that PowerSourceChanged can skip redundant
    /// reprocessing.
    /// </summary>
    private SitePanel.PowerSourceType m_PowerSource;

    #endregion

    #region Constructor

    public WaveformsNewChart()
    {
      // Must come first, because every later line uses controls that it creates.
      InitializeComponent();
      // Get the name of the file that the export header will get written to.
      m_DestFile = GetExportFPath();

      // The flag brackets the registry read, so code that checks it can tell loading apart from
      // user changes.
      m_InitControls = true;
      GetRegistryValues();
      m_InitControls = false;

      // The view wraps the shared event-log table. UpdateDataView changes only its RowFilter,
      // never the table itself.
      EVTTable = MainForm.GetDataTable("EventLogTable");
      EVTDataView = new System.Data.DataView(EVTTable);

      m_PrintSetupReg = new PrintSetupReg("WaveshapeCustom");
      m_PrintSetupReg.ReadRegVals();

      m_VoltsRangeList.regid = "VoltsRangeList";
      m_AmpsRangeList.regid = "AmpsRangeList";
      m_FreqRangeList.regid = "FreqRangeList";
      m_FreqDevRangeList.regid = "FreqDevRangeList";
      m_PowerRangeList.regid = "PowerRangeList";
      m_RMSVRangeList.regid = "RMSVRangeList";
      m_RMSCRangeList.regid = "RMSCRangeList";
      m_RMSDevRangeList.regid = "RMSDevRangeList";
      m_PFRangeList.regid = "PFRangeList";
      m_CheckDataRangeList.regid = "CheckDataRangeList";

      m_ZoomButtons[0] = new ZoomButtons();
      m_ZoomButtons[0].back = butZoomBack1;
      m_ZoomButtons[0].reset = butResetZoom1;
      m_ZoomButtons[0].forward = butZoomForward1;

      m_ZoomButtons[1] = new ZoomButtons();
      m_ZoomButtons[1].back = butZoomBack2;
      m_ZoomButtons[1].reset = butResetZoom2;
      m_ZoomButtons[1].forward = butZoomForward2;

      m_ZoomButtons[2] = new ZoomButtons();
      m_ZoomButtons[2].back = butZoomBack3;
      m_ZoomButtons[2].reset = butResetZoom3;
      m_ZoomButtons[2].forward = butZoomForward3;

      m_ZoomButtons[3] = new ZoomButtons();
      m_ZoomButtons[3].back = butZoomBack4;
      m_ZoomButtons[3].reset = butResetZoom4;
      m_ZoomButtons[3].forward = butZoomForward4;

      // The order fixes the chart index: c1Chart1 is index 0, matching m_ZoomButtons[0] and the
      // first AddChartInfo call.
      m_Charts.Add( c1Chart1 );
      m_Charts.Add( c1Chart2 );
      m_Charts.Add( c1Chart3 );
      m_Charts.Add( c1Chart4 );

      for (int c = 0; c < m_Charts.Count; c++)
        ConfigureChart(m_Charts[c]);

      // Set after GetRegistryValues, so the combo shows whatever value that call left in
      // m_WCZoomModeIdx.
      cmbZoomMode.SelectedIndex = m_WCZoomModeIdx;
      m_FontChartTile = new System.Drawing.Font( "Microsoft Sans Serif", 8.50F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
    }

    #endregion

    #region Events

    /// <summary>
    /// Binds a new ChartInfo to the chart whose index equals the current count. For example, the
    /// second call after FillForm resets the list gets c1Chart2. A fifth call would index past the
    /// four charts, so at most four calls may follow each reset.
    /// </summary>
    public void AddChartInfo(ChartInfo chi)
    {
      int cidx = m_ChartInfo.Count;
      chi.annot = new Annotations(m_Charts[cidx], false, AnnotEdit, contextMenuStrip1);
      chi.annot.SetVertUnit( "" );
      chi.annot.SetPageDef(cmbPageDefs.Text, cidx);
      // FillPage is passed as the callback, so a range change made from the y-axis menu redraws
      // the page.
      chi.yaxismenu.Init("SwellSnapshot", contextMenuStrip1, m_Charts[cidx], new YAxisRangeMenu.FillChartFunc(FillPage));
      m_ChartInfo.Add(chi);
    }

    public void SetPageTitle(string title)
    {
      // The chained assignment gives the label and m_PageTitle the same text before the layout is
      // redrawn.
      m_PageTitle = labHeading.Text = title;
      DrawForm();
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Rebinds each annotation set and y-axis menu to the chart at its index, updates the zoom
    /// buttons, and then repaints all chart data through FillPage.
    /// </summary>
    public void RefreshCharts()
    {
      for (int c = 0; c < m_ChartInfo.Count; c++)
      {
        m_ChartInfo[c].annot.SetChart(m_Charts[c]);
        m_ChartInfo[c].yaxismenu.SetChart(m_Charts[c]);
      }
      RefreshZoomButtons();

      FillPage();
    }

    /// <summary>
    /// Indexes with no ChartInfo are left as they are, because DrawZoomGroup hides those buttons.
    /// Example: with 3 zoom entries and zoomidx 1, all three buttons are enabled. With zoomidx 2,
    /// forward is disabled. With only one entry, reset and back are disabled as well.
    /// </summary>
    public void RefreshZoomButton(int cidx)
    {
      if (cidx < m_ChartInfo.Count)
      {
        m_ZoomButtons[cidx].forward.Enabled = m_ChartInfo[cidx].zoomsetting.zoomidx < m_ChartInfo[cidx].zoomsetting.zoomlist.Count - 1;
        m_ZoomButtons[cidx].reset.Enabled = m_ChartInfo[cidx].zoomsetting.zoomlist.Count > 1;
        m_ZoomButtons[cidx].back.Enabled = m_ChartInfo[cidx].zoomsetting.zoomidx > 0;
      }
    }

    /// <summary>
    /// Walks all four slots, and RefreshZoomButton skips those that have no chart.
    /// </summary>
    public void RefreshZoomButtons()
    {
      for (int c = 0; c < m_ZoomButtons.Length; c++)
        RefreshZoomButton(c);
    }

    #endregion

    #region Private Functions

    private void FormatComboBox()
    {
      // The bound view can yield 17 or fewer columns. In that case an unbound column captioned
      // Field Note is inserted at position 17, so the index-17 setup below has a column to
      // configure.
      if (cmbSnapshotID.Columns.Count <= 17)
      {
        // Add field note column
        // too hard to update dataset in Visual Studio so just add here.
        C1DataColumn col = new C1DataColumn();
        cmbSnapshotID.Columns.Insert(17, col);
        col.Caption = "Field Note";
        // HoldFields keeps the current column layout so that Rebind does not regenerate it and
        // drop the inserted column.
        cmbSnapshotID.HoldFields();
        cmbSnapshotID.Rebind();
        cmbSnapshotID.Splits[0].DisplayColumns[17].Visible = true;
      }

      // Accumulates the widths of the visible columns, plus 2 each for the grid lines, to size the
      // drop-down: 135+2 + 50+2 + 150+2 = 341, plus the scroll-bar width.
      int width = 0;
      cmbSnapshotID.Splits[0].DisplayColumns[0].Width = 135;
      cmbSnapshotID.Splits[0].DisplayColumns[0].DataColumn.Caption = "Date\\Time";
      cmbSnapshotID.Splits[0].DisplayColumns[0].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
      cmbSnapshotID.Splits[0].DisplayColumns[0].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
      cmbSnapshotID.Splits[0].DisplayColumns[0].DataColumn.NumberFormat = "FormatText Event";
      width += cmbSnapshotID.Splits[0].DisplayColumns[0].Width + 2;

      // Only columns 0, 2 and 17 stay visible. Column 2 is the one FillForm reads as the event ID.
      cmbSnapshotID.Splits[0].DisplayColumns[1].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[2].DataColumn.Caption = "Event ID";
      cmbSnapshotID.Splits[0].DisplayColumns[2].Width = 50;
      cmbSnapshotID.Splits[0].DisplayColumns[2].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
      cmbSnapshotID.Splits[0].DisplayColumns[2].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
      width += cmbSnapshotID.Splits[0].DisplayColumns[2].Width + 2;      

      cmbSnapshotID.Splits[0].DisplayColumns[3].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[4].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[5].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[6].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[7].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[8].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[9].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[10].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[11].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[12].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[13].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[14].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[15].Visible = false;
      cmbSnapshotID.Splits[0].DisplayColumns[16].Visible = false;

      cmbSnapshotID.Splits[0].DisplayColumns[17].DataColumn.Caption = "Field Note";
      cmbSnapshotID.Splits[0].DisplayColumns[17].Width = 150;
      cmbSnapshotID.Splits[0].DisplayColumns[17].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
      cmbSnapshotID.Splits[0].DisplayColumns[17].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
      width += cmbSnapshotID.Splits[0].DisplayColumns[17].Width + 2;

      cmbSnapshotID.DropDownWidth = width + SystemInformation.VerticalScrollBarWidth;


      // With EventID as the value member, SelectedValue in UpdateDataView is an event ID.
      cmbSnapshotID.ValueMember = "EventID";
      cmbSnapshotID.DisplayMember = "EventID";
    }

    /// <summary>
    /// Shows one zoom-button row per chart and hides the rest, then fits the group height. Example:
    /// first button at Y=20, height 23, two charts: 20+5 + (23+3)*2 = 77 pixels.
    /// </summary>
    private void DrawZoomGroup()
    {
      int cnt = m_ChartInfo.Count;

      for (int c = 0; c < m_ZoomButtons.Length; c++)
      {
        m_ZoomButtons[c].forward.Visible = c < m_ChartInfo.Count;
        m_ZoomButtons[c].reset.Visible = c < m_ChartInfo.Count;
        m_ZoomButtons[c].back.Visible = c < m_ChartInfo.Count;
      }

      int height = butZoomBack1.Location.Y + 5;
      height += (butZoomBack1.Height + 3) * cnt;
      grpZoom.Size = new Size(grpZoom.Width, height);
    }

    /// <summary>
    /// Lays out the whole form on each call. The chart panel goes on the left, a column of controls
    /// goes to its right, and the check-data, field-note and zoom-settings groups sit centred
    /// below. The charts share the panel height below the heading.
    /// </summary>
    private void DrawForm()
    {
      Rectangle drect = DisplayRectangle;
      Rectangle crect = this.ClientRectangle;
      // The check-data group and the Print button are shown only when MainForm.m_InHouse is set,
      // and this affects minwid below.
      grpCheckData.Visible = MainForm.m_InHouse;
      butPrint.Visible = MainForm.m_InHouse;

      // In full-size mode the panel fills the client area, less the bottom row and the right-hand
      // control column.
      int height = crect.Height - grpZoomSettings.Height - 24;
      int width = crect.Width - cmbSnapshotID.Width - 36;
      // Otherwise the panel size comes from the configured chart size in inches, converted to
      // pixels.
      if (!MainForm.m_ChartSizeFull)
        ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref width, ref height);

      // The minimum width lets the bottom row of groups fit side by side. The minimum height lets
      // the right-hand control column fit, including a fixed 148 pixels for the zoom group.
      int minwid = grpFieldNotes.Width + 12 + grpZoomSettings.Width;
      if (grpCheckData.Visible)
        minwid += 12 + grpCheckData.Width;
      int minht = labSnapshotID.Height + 2 + cmbSnapshotID.Height + 8 + labDateTime.Height + 8 + 
        grpPageDef.Height + 8 + grpChannels.Height + 8 + 148 + 8 + butExport.Height;


      // The minimums are applied only in full-size mode, so a configured fixed size can be smaller
      // than the controls.
      if (MainForm.m_ChartSizeFull)
      {
        if (height < minht)
          height = minht;
        if (width < minwid)
          width = minwid;
      }

      panel1.Location = new Point(drect.X + 12, drect.Top + 8);
      panel1.Size = new Size(width, height);

      // Draw Heading Group
      labHeading.Location = new Point((panel1.Width - labHeading.Width) / 2, 8);
      labEventID.Location = new Point(0, labHeading.Top);
      labDateTime2.Location = new Point(labEventID.Location.X, labEventID.Location.Y + labEventID.Height + 8);
      labFieldNote.Location = new Point(labDateTime2.Location.X, labDateTime2.Location.Y + labDateTime2.Height + 8);
      labFieldNote.Visible = chkDisplayFN.Checked;

      Point orig = new Point(0, labHeading.Location.Y + labHeading.Height + 8);
      if (chkDisplayFN.Checked)
        orig = new Point(0, labFieldNote.Location.Y + labFieldNote.Height + 8);

      // Even when the panel is narrower, the right column and the bottom row are placed using at
      // least minwid.
      int cwidth = panel1.Width;
      if (cwidth < minwid)
        cwidth = minwid;

      labSnapshotID.Location = new Point(panel1.Location.X + cwidth + 12, panel1.Location.Y);
      cmbSnapshotID.Location = new Point(labSnapshotID.Location.X, labSnapshotID.Location.Y + labSnapshotID.Height + 8);
      labDateTime.Location = new Point(cmbSnapshotID.Location.X, cmbSnapshotID.Location.Y + cmbSnapshotID.Height + 8);

      grpPageDef.Location = new Point(labSnapshotID.Location.X, labDateTime.Location.Y + labDateTime.Height + 8);

      grpChannels.Location = new Point(grpPageDef.Location.X, grpPageDef.Location.Y + grpPageDef.Height + 8);

      DrawZoomGroup();

      grpZoom.Location = new Point(labSnapshotID.Location.X, grpChannels.Location.Y + grpChannels.Height + 8);

      // Centred within the combo's width, which serves as the width of the control column.
      butExport.Location = new Point(grpZoom.Location.X + (cmbSnapshotID.Width - butExport.Width) / 2, grpZoom.Location.Y + grpZoom.Height + 8);

      if (MainForm.m_InHouse)
      {
        butPrint.Location = new Point(butExport.Location.X, butExport.Location.Y + butExport.Height + 8);
        butCapture.Location = new Point(butPrint.Location.X + (butPrint.Width - butCapture.Width) / 2, butPrint.Location.Y + butPrint.Height + 8);
      }
      else
        butCapture.Location = new Point(butExport.Location.X + (butExport.Width - butCapture.Width) / 2, butExport.Location.Y + butExport.Height + 8);

      butEditChart.Enabled = (cmbPageDefs.SelectedIndex >= 0);
      butDeletePageDef.Enabled = (cmbPageDefs.SelectedIndex >= 0);

      // Splits the height below the heading among the charts, with 8-pixel gaps, and gives the
      // integer-division remainder to the top. Example: avhgt 401 and 3 charts gives hgt =
      // (401-16)/3 = 128, xtra = 401 - (16+384) = 1, so the first chart starts 1 pixel lower.
      int charcnt = m_ChartInfo.Count;
      int avhgt = panel1.Size.Height - orig.Y;
      int hgt = 0;
      if (charcnt > 0)
        hgt = (avhgt - (charcnt - 1) * 8) / charcnt;
      int xtra = avhgt - ((charcnt - 1) * 8 + hgt * charcnt);

      int yorig = orig.Y + xtra;
      for (int c = 0; c < m_Charts.Count; c++)
      {
        if (c < m_ChartInfo.Count)
        {
          m_Charts[c].Visible = true;
          m_Charts[c].Location = new Point(orig.X, yorig);
          m_Charts[c].Size = new Size(panel1.Size.Width, hgt);
          yorig += hgt + 8;
          m_Charts[c].ChartArea.Margins.SetMargins(5, 5, 5, 5);

          m_Charts[c].ChartArea.Location = new Point(0, 0);
          // When a legend exists, the plot area shrinks by the legend height plus 8, and the
          // legend is centred beneath it.
          if (m_Charts[c].Legend.Size.Height > 0)
          {
            m_Charts[c].ChartArea.Size = new Size(m_Charts[c].Size.Width, m_Charts[c].Size.Height - m_Charts[c].Legend.Size.Height - 8);
            m_Charts[c].Legend.Location = new Point((m_Charts[c].ChartArea.Size.Width - m_Charts[c].Legend.Size.Width) / 2, m_Charts[c].ChartArea.Location.Y + m_Charts[c].ChartArea.Size.Height);
          }

          // Axis units are recomputed after resizing because they depend on the new chart size.
          Utils.CalcYMajorUnit(m_Charts[c], m_Charts[c].ChartArea.AxisY);
          Utils.CalcYMajorUnit(m_Charts[c], m_Charts[c].ChartArea.AxisY2);
          Utils.CalcXMajorUnit(m_Charts[c], m_Charts[c].ChartArea.AxisX);
        }
        else
          m_Charts[c].Visible = false;
      }

      // The bottom row is centred under the panel by half of the spare width, (cwidth - minwid) /
      // 2.
      Point zorig = new Point();
      if (grpCheckData.Visible)
      {
        grpCheckData.Location = new Point(panel1.Location.X + (cwidth-minwid)/2, panel1.Location.Y + panel1.Height + 8);
        zorig = new Point(grpCheckData.Location.X + grpCheckData.Width + 12, grpCheckData.Location.Y);
      }
      else
        zorig = new Point(panel1.Location.X + (cwidth - minwid) / 2, panel1.Location.Y + panel1.Height + 8);


      grpFieldNotes.Location = zorig;

      grpZoomSettings.Location = new Point(grpFieldNotes.Location.X + grpFieldNotes.Width + 12, zorig.Y);
    }

    private void WaveformsNewChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
      // Layout runs on every paint, so positions follow size changes without a separate resize
      // handler.
      DrawForm();
		}

    /// <summary>
    /// Selects the first row, in the view's current order, whose TimeStamp is at or after dt. If dt
    /// lies outside an active date filter, it warns and keeps the current selection. If no row
    /// qualifies, nothing changes.
    /// </summary>
    public void SetSnapshotID(DateTime dt)
    { 
      if (chkDateTimeFilter.Checked)
      {
        if (dt < m_dtStart || dt > m_dtEnd)
        {
          MessageBox.Show("This event is being filtered by your date/time\r\nfilters in Waveform Capture. Adjust your filters\r\nto load this event.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
      }

      for (int c = 0; c < EVTDataView.Count; c++)
      {
        if (Convert.ToDateTime(EVTDataView[c]["TimeStamp"]) >= dt)
        {
          int id = Convert.ToInt32(EVTDataView[c]["EventID"]);
          cmbSnapshotID.Text = id.ToString();
          return;
        }
      }
    }

    /// <summary>
    /// With the date filter on, the event is selected only if it is among the filtered rows, and
    /// otherwise a warning is shown. With the filter off, the ID is written to the combo without
    /// checking the view.
    /// </summary>
    public void SetSnapshotID(int snapshotid)
    {
      if (chkDateTimeFilter.Checked)
      {
        for (int c = 0; c < EVTDataView.Count; c++)
        {
          if (Convert.ToInt32(EVTDataView[c]["EventID"]) == snapshotid)
          {
            cmbSnapshotID.Text = snapshotid.ToString();
            return;
          }
        }

        MessageBox.Show("This event is being filtered by your date/time\r\nfilters in Waveform Capture. Adjust your filters\r\nto load this event.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      cmbSnapshotID.Text = snapshotid.ToString();
    }

    /// <summary>
    /// Loads the date window once, loads the page definitions, restores the saved page, fills the
    /// event combo and selects the first event, then restores three display options.
    /// </summary>
    public void FillForm()
    {
      if (m_dtStart == DateTime.MinValue)
      {
        MainForm.Get().EventLogForm.GetStartEnd(ref m_dtStart, ref m_dtEnd);

        // The pickers are updated only when the event log returned a real start, not one of the
        // sentinel values.
        if (m_dtStart != DateTime.MinValue && m_dtStart != DateTime.MaxValue)
        {
          dtZoomStart.Value = m_dtStart;
          dtZoomEnd.Value = m_dtEnd;
        }
      }

      LoadPageDefs();

      // A fresh list makes the next AddChartInfo call bind to chart index 0 again.
      m_ChartInfo = new List<ChartInfo>();
      cmbPageDefs.Items.Clear();
      for (int c = 0; c < m_PageDefs.Count; c++)
        cmbPageDefs.Items.Add(m_PageDefs[c].name);

      if (cmbPageDefs.Items.Count > 0)
      {
        string name = MainForm.GetWaveformPageDef();
        // An empty saved name falls back to the first page definition.
        if (name != "")
          cmbPageDefs.SelectedItem = name;
        else
          cmbPageDefs.SelectedIndex = 0;
      }

      FillSnapshotIDBox();

      if (cmbSnapshotID.ListCount > 0)
      {
        // Column 2 holds the event ID, as set up in FormatComboBox.
        int eventid = Convert.ToInt32(cmbSnapshotID.GetItemText(0, 2));
        SetSnapshotID(eventid);
      }

      chkDisplayFN.Checked = MainForm.GetWaveformCustomFNCheck();
      chkFullCycleRMS.Checked = MainForm.GetFullCycleVRMS();
      chkFreqComp.Checked = MainForm.GetFreqComp();
    }

    /// <summary>
    /// Unbinds the combo, drops the cached waveform values and resets the date window to its
    /// sentinels, so the next FillForm asks the event log for a new range.
    /// </summary>
    public void NewSite()
    {
      cmbSnapshotID.DataSource = null;
      txtCheckAll.Text = "";
      m_WD.VoltVals = null;
      m_WD.CurrVals = null;
      txtCheckData.Text = "";
      txtCheckAll.Text = "";
      labDateTime.Text = "";
      labHeading.Text = "";
      m_TimeScaleOverride = 0;
      m_dtStart = DateTime.MinValue;
      m_dtEnd = DateTime.MaxValue;
      chkDateTimeFilter.Checked = false;
    }

    /// <summary>
    /// Each list is passed by ref, so GetRangeList can update or replace it. All of them use the
    /// "SwellSnapshot" group.
    /// </summary>
    private void UpdateRangeLists()
    {
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_VoltsRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_AmpsRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_FreqRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_FreqDevRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_PowerRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_RMSVRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_RMSCRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_RMSDevRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_PFRangeList);
      YAxisRangeMenu.GetRangeList("SwellSnapshot", ref m_CheckDataRangeList);
    }

    /// <summary>
    /// Always returns true once the cached values are cleared and the range lists are reloaded.
    /// </summary>
    public bool Import()
    {
      // Clear cached RMS values if they exist from before.
      m_WD.VPtCt = null; 

      UpdateRangeLists();

      return true;
    }

    private void FillSnapshotIDBox()
    {
      // The filter is set before binding so that the combo only ever lists the filtered rows.
      // Formatting runs after binding because the columns exist only once a data source is set.
      cmbSnapshotID.BeginInit();

      UpdateDataView();
      cmbSnapshotID.DataSource = EVTDataView;
      FormatComboBox();
      cmbSnapshotID.EndInit();
    }

    /// <summary>
    /// Does nothing when the window is unchanged, and forcefilter is then ignored as well.
    /// Otherwise it updates the pickers and fields, optionally turns the filter on, and refilters.
    /// The new window changes the list only while the filter box is checked.
    /// </summary>
    public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
    {
      if (m_dtStart == dtStart && m_dtEnd == dtEnd)
        return;

      dtZoomStart.Value = dtStart;
      dtZoomEnd.Value = dtEnd;
      m_dtStart = dtStart;
      m_dtEnd = dtEnd;
      if (forcefilter)
        chkDateTimeFilter.Checked = true;
      UpdateDataView();
    }

    public void PowerSourceChanged()
    {
      // Recompute waveform data is power source has changed.
      SitePanel.PowerSourceType powersrc = SitePanel.GetPowerSource();
      // Reprocessing and redrawing run only when the source has actually changed since the last
      // call.
      if (powersrc == m_PowerSource)
        return;
      m_PowerSource = powersrc;

      ProcWaveformData(ref m_WD);
      FillPage();
    }

    /// <summary>
    /// Rejects an empty name, the reserved "__WaveForms" name, and a name already used by another
    /// definition. A name equal to the currently selected page passes, so keeping a name while
    /// editing is allowed. Example: with pages "A" and "B" and "A" selected, "A" is valid and "B"
    /// is not.
    /// </summary>
    public bool ValidPageDefName(string name)
    {
      if (name == "" || name == "__WaveForms")
        return false;
      for (int c = 0; c < m_PageDefs.Count; c++)
        if (m_PageDefs[c].name == name && name != cmbPageDefs.Text)
          return false;
      return true;
    }

    /// <summary>
    /// Zoom, y-axis and annotation settings are stored per page name, so all three stores must
    /// follow a rename.
    /// </summary>
    public void RenamePageDef(string oldname, string newname)
    {
      m_ZoomSettings.RenamePageDef(oldname, newname);
      m_YAxisSettings.RenamePageDef(oldname, newname);
      MainForm.Get().m_AnnotFile.RenamePageDef(oldname, newname);
    }
    #endregion

    #region Local Variables

    /// <summary>
    /// Bold 8.5-point font created in the constructor.
    /// </summary>
    private System.Drawing.Font m_FontChartTile;
    private System.ComponentModel.IContainer components;

    #endregion

    #region Control Variables

    private System.Windows.Forms.Label labHeading;

    #region Check Data Group

    private System.Windows.Forms.GroupBox grpCheckData;
    private System.Windows.Forms.Button butCheckAll;
    private System.Windows.Forms.TextBox txtCheckAll;
    private System.Windows.Forms.TextBox txtCheckData;
    private System.Windows.Forms.Button butCheckData;
    
    #endregion

    #region Field Notes Group

    private System.Windows.Forms.GroupBox grpFieldNotes;
    private System.Windows.Forms.CheckBox chkDisplayFN;
    private System.Windows.Forms.TextBox txtFieldNote;

    #endregion

    #region ZoomSettings Group

    private System.Windows.Forms.GroupBox grpZoomSettings;
    private System.Windows.Forms.CheckBox chkDateTimeFilter;
    private System.Windows.Forms.Button butSetAll;
    private System.Windows.Forms.Button butSetZoom;
    private System.Windows.Forms.Label labZoomEnd;
    private System.Windows.Forms.Label labZoomStart;
    private System.Windows.Forms.DateTimePicker dtZoomEnd;
    private System.Windows.Forms.DateTimePicker dtZoomStart;

    #endregion

    #region Other

    private System.Windows.Forms.Button butPrint;
    private System.Windows.Forms.Button butExport;    
    private PictureButton butCapture;
    private System.Windows.Forms.Label labDateTime;

    #endregion

    #region Heading

    private C1.Win.C1List.C1Combo cmbSnapshotID;

    #endregion

    #endregion

    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label labSnapshotID;
    private System.Windows.Forms.Label labFieldNote;
    private System.Windows.Forms.Label labEventID;
    private System.Windows.Forms.Label labDateTime2;
    private System.Windows.Forms.TextBox AnnotEdit;
    private System.Windows.Forms.GroupBox grpZoom;
    /// <summary>
    /// These buttons are grouped by their number suffix into m_ZoomButtons in the constructor.
    /// </summary>
    private System.Windows.Forms.Button butZoomForward1;
    private System.Windows.Forms.Button butZoomBack1;
    private System.Windows.Forms.Button butResetZoom1;
    private System.Windows.Forms.Button butZoomForward4;
    private System.Windows.Forms.Button butZoomBack4;
    private System.Windows.Forms.Button butResetZoom4;
    private System.Windows.Forms.Button butZoomForward3;
    private System.Windows.Forms.Button butZoomBack3;
    private System.Windows.Forms.Button butResetZoom3;
    private System.Windows.Forms.Button butZoomForward2;
    private System.Windows.Forms.Button butZoomBack2;
    private System.Windows.Forms.Button butResetZoom2;
    /// <summary>
    /// The charts enter m_Charts in the order 1 to 4, whatever their declaration order here.
    /// </summary>
    private C1.Win.C1Chart.C1Chart c1Chart1;
    private C1.Win.C1Chart.C1Chart c1Chart4;
    private C1.Win.C1Chart.C1Chart c1Chart3;
    private C1.Win.C1Chart.C1Chart c1Chart2;
    private System.Windows.Forms.CheckBox chkFullCycleRMS;
    private System.Windows.Forms.GroupBox grpPageDef;
    private System.Windows.Forms.Button butDeletePageDef;
    private System.Windows.Forms.Button butNewChart;
    private System.Windows.Forms.Button butEditChart;
    private System.Windows.Forms.ComboBox cmbPageDefs;
    private System.Windows.Forms.GroupBox grpChannels;
    private System.Windows.Forms.CheckBox chkGndInv;
    private System.Windows.Forms.CheckBox chkNeuInv;
    private System.Windows.Forms.CheckBox chkL3Inv;
    private System.Windows.Forms.CheckBox chkL2Inv;
    private System.Windows.Forms.CheckBox chkL1Inv;
    private System.Windows.Forms.GroupBox grpInvCurr;
    private System.Windows.Forms.Label labZoomMode;
    private System.Windows.Forms.ComboBox cmbZoomMode;
    private System.Windows.Forms.CheckBox chkFreqComp;
  }
}
