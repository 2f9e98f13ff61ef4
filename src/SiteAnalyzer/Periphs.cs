/*
 * Charts logged peripheral readings in a Windows Forms window built on C1Chart, with one
 * annotation set and one Y-axis range setting per kind of peripheral. The constructor wires the
 * annotation sets, the range menu and its storage keys to the shared chart before any data is
 * drawn, and NewSite clears the chart and labels and resets the zoom before another site is shown.
 * ReadBinaryHeader pulls four fixed-width text fields from a log stream into the site fields.
 * FillTempHumChart walks m_PeriphList in m_PeriphOrder and thins each temperature/humidity log
 * into time buckets of about 1/1200 of the shown span. It adds one chart series per chosen value,
 * sizes the Y axis through SetChartRange and writes up to three summary lines into the header
 * object it is given. GetChanLabel builds the same "id - note - value" style labels for a single
 * channel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using System.IO;
using C1.C1Preview;
using C1.Win.C1Chart;
using CalreRen;

namespace SiteAnalyzer
{
	/// <summary>
	/// Periphs - Periphal Data Form
	/// </summary>
	public partial class Periphs : System.Windows.Forms.Form
	{
        public const string PERIPHNOTES_FNAME = "PeriphNotes.txt";
        private System.DateTime StartDate;
		private System.DateTime EndDate;
		private System.DateTime CurrDate;
        /// <summary>
        /// Line colors handed out in turn as FillTempHumChart adds series; the index is taken
        /// modulo the table length, so with these 16 colors the 17th series drawn wraps back to
        /// Red.
        /// </summary>
        private System.Drawing.Color[] SeriesColorTable =
            { Color.Red, Color.Black, Color.Blue, Color.DarkKhaki, Color.DarkMagenta, Color.DarkOliveGreen, Color.DarkOrange,
                                     Color.DarkOrchid, Color.DarkRed, Color.DarkSalmon,
                                     Color.DarkSeaGreen, Color.DarkSlateBlue, Color.DarkTurquoise,Color.GreenYellow, Color.DeepPink,
                                        Color.DarkGoldenrod};

        /// <summary>
        /// Export destination path, filled once in the constructor from GetExportFPath.
        /// </summary>
        private string m_DestFile="";

        // data file streams
        private System.IO.Stream m_streamT = null;
		private System.IO.BinaryReader m_brT = null;
        private System.IO.Stream m_streamH = null;
		private System.IO.BinaryReader m_brH = null;

        // passed in parameters
        protected string m_EPAID;
		/// <summary>
		/// m_EPAID, m_SiteID, m_EPAVersion and m_Model are overwritten by ReadBinaryHeader from its
		/// four 20-byte fields, in that order.
		/// </summary>
		protected string m_SiteID;
		protected string m_EPAVersion;
		protected string m_Model;
        /// <summary>
        /// Decides which of the six annotation sets GetActiveAnnotations hands back;
        /// FillTempHumChart sets it to TH before drawing.
        /// </summary>
        private Periphs.PERIPH_TYPE m_PerType = Periphs.PERIPH_TYPE.TH;

        /// <summary>
        /// Zoom bounds start at the widest possible range, the same MinValue/MaxValue pair that
        /// NewSite passes to ZoomSet.
        /// </summary>
        private System.DateTime m_ZoomStart = System.DateTime.MinValue;
        private System.DateTime m_ZoomStartt = System.DateTime.MinValue;
        private System.DateTime m_ZoomEnd = System.DateTime.MaxValue;
        private bool m_ZoomActive = false;
        private int m_ZoomStartX = 0;
        private int m_ZoomEndX = 0;
        private int m_LogInterval = 0;            // CPH:    0=1200sec 1=600sec 2=300sec 3=150sec 4=60sec 5=30sec 6=15sec 7=10sec 8=5sec 9=2sec 10=1sec
        private bool m_DispDCV = false;
        private bool m_DispDCVRMS = false;
        private bool m_DispDCVRip = false;
        private bool m_DispDCI = false;
        private bool m_DispDCIRMS = false;
        private bool m_DispDCIRip = false;
        /// <summary>
        /// Decimal digits for DC values; the constructor raises the voltage count to 4 when
        /// MainForm.m_InHouse is set.
        /// </summary>
        private int m_DCVSigDigits = 3;
        private int m_DCASigDigits = 3;
        private string m_LastChanLabel = "";
        private bool m_InitFlag = false;
        /// <summary>
        /// Read once in the constructor from GetTempMode; 0 keeps temperatures in Fahrenheit and
        /// titles them °F, any other value converts logged readings to Centigrade and titles them
        /// °C.
        /// </summary>
        private int m_TempMode;

        /// <summary>
        /// Created in the constructor under the name "Periphs", with its stored values read
        /// straight away.
        /// </summary>
        private PrintSetupReg m_PrintSetupReg;
        private C1.Win.C1Chart.C1Chart m_PrintChart = new C1.Win.C1Chart.C1Chart();

        private List<Periphs.ZoomLoc> ZoomList = new List<Periphs.ZoomLoc>();          // holds previous and next zoom ranges
        private int ZoomIdx;                                           // current ZoomList index

        /// <summary>
        /// Y-axis title last chosen by FillTempHumChart; it is updated even when no series is
        /// shown, in which case the axis text itself is left as it was.
        /// </summary>
        string m_TempHumChartTitle = "";
        /// <summary>
        /// One visibility flag per legend entry, all set back to true by NewSite together with
        /// chkLegend.
        /// </summary>
        private bool[] m_LegendVisible = new bool[8];

        /// <summary>
        /// Initialised in the constructor with FillChart as its callback, so a range picked from
        /// the context menu redraws the chart.
        /// </summary>
        private YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
        /// <summary>
        /// Current Y range choice per chart kind; FillTempHumChart passes m_THRange to the range
        /// menu and then to SetChartRange.
        /// </summary>
        private YAxisRangeMenu.AxisRange m_THRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_DURange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_APRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_DCVRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_DCVRMSRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_DCVRipRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_HTRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_DCIRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_DCIRMSRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_DCIRipRange=new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.AxisRange m_DCWRange=new YAxisRangeMenu.AxisRange();
        
        /// <summary>
        /// Saved range lists per chart kind; each gets a fixed regid string in the constructor.
        /// </summary>
        private YAxisRangeMenu.RangeList m_THRangeList=new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.RangeList m_DURangeList=new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.RangeList m_APRangeList=new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.RangeList m_DCVRangeList=new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.RangeList m_DCVRipRangeList=new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.RangeList m_HTRangeList=new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.RangeList m_DCIRangeList=new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.RangeList m_DCIRipRangeList=new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.RangeList m_DCWRangeList=new YAxisRangeMenu.RangeList();

        private List<UViewConfigDef.ColorRegion> m_THRegionList = new List<UViewConfigDef.ColorRegion>();
        private List<UViewConfigDef.ColorRegion> m_DCVRegionList = new List<UViewConfigDef.ColorRegion>();
        private List<UViewConfigDef.ColorRegion> m_DCIRegionList = new List<UViewConfigDef.ColorRegion>();
        private List<UViewConfigDef.ColorRegion> m_DustRegionList = new List<UViewConfigDef.ColorRegion>();
        private List<UViewConfigDef.ColorRegion> m_AirPRegionList = new List<UViewConfigDef.ColorRegion>();

        /// <summary>
        /// One annotation set per peripheral type, all drawing on c1Chart1 and sharing AnnotEdit
        /// and contextMenuStrip1; GetActiveAnnotations picks the one in use.
        /// </summary>
        private Annotations m_c1ChartAnnotTH = null;
        private Annotations m_c1ChartAnnotDCV = null;
        private Annotations m_c1ChartAnnotDCI = null;
        private Annotations m_c1ChartAnnotDCW = null;
        private Annotations m_c1ChartAnnotDust = null;
        private Annotations m_c1ChartAnnotAirP = null;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label labFormHeading;
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private PictureButton butCapture;
        private System.Windows.Forms.Button butZoomForward;
        private System.Windows.Forms.Button butZoomBack;
        private System.Windows.Forms.Button butResetZoom;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labDate;
        private System.Windows.Forms.GroupBox grpZoomSettings;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;
        private System.Windows.Forms.Label labInfoLine2;
        private System.Windows.Forms.Label labInfoLine1;
        private System.Windows.Forms.Label labInfoLine3;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox AnnotEdit;
        private System.Windows.Forms.GroupBox grpSetup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbContent;
        private System.Windows.Forms.Button butChannels;
        private System.Windows.Forms.Button butExport;
        private System.Windows.Forms.ToolTip toolTip1;
        private CheckBox chkLegend;

        public Periphs()
		{
			// Must run first: everything below reads designer-created controls such as c1Chart1,
			// AnnotEdit and contextMenuStrip1, which do not exist until this call.
			InitializeComponent();

            // Repaints the whole form on every resize rather than only the newly exposed area.
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

            m_PrintSetupReg = new PrintSetupReg("Periphs");
            m_PrintSetupReg.ReadRegVals();

            if (MainForm.m_InHouse) {   // in-house mode show 4 digits
                m_DCVSigDigits = 4;
            }

            // Each annotation set starts with an empty vertical unit and one decimal place on its
            // ruler.
            m_c1ChartAnnotTH = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1ChartAnnotTH.SetVertUnit("");
            m_c1ChartAnnotTH.SetVerRulerDecPlaces(1);
            m_c1ChartAnnotDCV = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1ChartAnnotDCV.SetVertUnit("");
            m_c1ChartAnnotDCV.SetVerRulerDecPlaces(1);
            m_c1ChartAnnotDCI = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1ChartAnnotDCI.SetVertUnit("");
            m_c1ChartAnnotDCI.SetVerRulerDecPlaces(1);
            m_c1ChartAnnotDCW = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1ChartAnnotDCW.SetVertUnit("");
            m_c1ChartAnnotDCW.SetVerRulerDecPlaces(1);
            m_c1ChartAnnotDust = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1ChartAnnotDust.SetVertUnit("");
            m_c1ChartAnnotDust.SetVerRulerDecPlaces(1);
            m_c1ChartAnnotAirP = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
            m_c1ChartAnnotAirP.SetVertUnit("");
            m_c1ChartAnnotAirP.SetVerRulerDecPlaces(1);

            // Drops any series already in chart groups 0 and 1 so the chart shows only what the
            // fill methods add later.
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Clear();

            labFormHeading.Text = "";

            m_DestFile = GetExportFPath();

            m_TempMode = GetTempMode();

            // The range menu gets the same context menu and chart as the annotation sets, plus
            // FillChart to call back after a change.
            m_YAxisRangeMenu.Init("Periphs", contextMenuStrip1, c1Chart1, this.FillChart);
            // Storage keys are fixed strings and do not all match the field names: m_DCVRangeList
            // uses "DCRangeList" and m_DCIRangeList uses "DARangeList".
            m_THRangeList.regid = "THRangeList";
            m_DURangeList.regid = "DURangeList";
            m_APRangeList.regid = "APRangeList";
            m_DCVRangeList.regid = "DCRangeList";
            m_DCVRipRangeList.regid = "DCRipRangeList";
            m_HTRangeList.regid = "HTRangeList";
            m_DCIRangeList.regid = "DARangeList";
            m_DCIRipRangeList.regid = "DARipRangeList";
            m_DCWRangeList.regid = "DWRangeList";

            // One Verdana 8 font object is shared by the X, Y and Y2 axes.
            Font my8Font = new Font("Verdana", 8, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = my8Font;
            c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Font = my8Font;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY2.Font = my8Font;
            c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;
        }

        /// <summary>
        /// Maps m_PerType to its annotation set; HT has no set of its own, so it and any unlisted
        /// type fall through to the TH set.
        /// </summary>
        private Annotations GetActiveAnnotations()
        {
            if (m_PerType == PERIPH_TYPE.TH)
                return m_c1ChartAnnotTH;
            else if (m_PerType == PERIPH_TYPE.DW)
                return m_c1ChartAnnotDCW;
            else if (m_PerType == PERIPH_TYPE.DC)
                return m_c1ChartAnnotDCV;
            else if (m_PerType == PERIPH_TYPE.DA)
                return m_c1ChartAnnotDCI;
            else if (m_PerType == PERIPH_TYPE.DU)
                return m_c1ChartAnnotDust;
            else if (m_PerType == PERIPH_TYPE.AP)
                return m_c1ChartAnnotAirP;

            return m_c1ChartAnnotTH;
        }

        /// <summary>
        /// Resets the form for another site: clears the chart's data source and both series lists,
        /// empties listBox1, widens the zoom to the full range and shows every legend entry again.
        /// </summary>
        public void NewSite()
        {
            c1Chart1.DataSource = null;

            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Clear();
            c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Clear();
            listBox1.Items.Clear();

            ZoomSet(0, System.DateTime.MinValue, System.DateTime.MaxValue);

            labInfoLine1.Text = "";
            labInfoLine2.Text = "";
            labInfoLine3.Text = "";
            labDate.Text = "";

            chkLegend.Checked = true;
            for(int i=0;i<m_LegendVisible.Length;i++) {
                m_LegendVisible[i] = true;
            }
        }

        /// <summary>
        /// Reads 80 bytes as four 20-byte fields, each turned into text by Utils.ByteArrayToString,
        /// and returns 0 on success or -1 on a short read or IOException.
        /// </summary>
        public int ReadBinaryHeader(System.IO.BinaryReader br)
		{
			try 
			{
                byte[] Field = new byte[20];
                Field = br.ReadBytes(20);
				// BinaryReader.ReadBytes returns fewer bytes at end of stream; for example a
				// 50-byte stream fills m_EPAID and m_SiteID, the third read gets 10 bytes and the
				// method returns -1 with the first two fields already replaced.
				if (Field.Length < 20) 
				{
					return -1;
				}
                m_EPAID = Utils.ByteArrayToString(Field);

                Field = br.ReadBytes(20);
				if (Field.Length < 20) 
				{
					return -1;
				}
                m_SiteID = Utils.ByteArrayToString(Field);

                Field = br.ReadBytes(20);
				if (Field.Length < 20) 
				{
					return -1;
				}
                m_EPAVersion = Utils.ByteArrayToString(Field);

                Field = br.ReadBytes(20);
				if (Field.Length < 20) 
				{
					return -1;
				}
                m_Model = Utils.ByteArrayToString(Field);
			}
			catch (System.IO.IOException e) 
			{
				// The IOException is only written to the console; callers see just the -1.
				Console.WriteLine(e);
				return -1;
			}

			return 0;
		}

        /// <summary>
        /// Sets the min/max of AxisY when yidx is 0 or AxisY2 otherwise, using a manual range from
        /// ar when it is set and usable, and otherwise the data extents with 10% padding.
        /// </summary>
        private void SetChartRange(C1.Win.C1Chart.C1Chart ch, int yidx, YAxisRangeMenu.AxisRange ar, float chartmin, float chartmax)
        {
            //AxisY.Scaling sets the values to scientific notation so do out of range values
            bool outside = false;

            if (ar.auto == false)
            {
                // Seeds handed by ref to YAxisRangeMenu.GetRangeValues; they are only applied to
                // the axis when that call returns true.
                float min = float.MaxValue;
                float max = float.MinValue;
                if (YAxisRangeMenu.GetRangeValues(ar, chartmin, chartmax, ref min, ref max) == true)
                {
                    if (yidx == 0)
                        ch.ChartArea.AxisY.SetMinMax(min, max);
                    else
                        ch.ChartArea.AxisY2.SetMinMax(min, max);
                }
                else // outside chart range
                    outside = true;
            }
            // Auto mode, or a manual range that GetRangeValues rejected, falls back to the data
            // extents.
            if ((ar.auto == true) || outside == true)
            {
                // Extents still at their seeds mean no value was gathered, and the axis is then
                // left unchanged.
                if ((chartmin != float.MaxValue) && (chartmax != float.MinValue))
                {
                    // Pads each end by a tenth of the data range; for example data from 20 to 80
                    // gives a range of 60 and an axis of 14 to 86.
                    float chartrange = chartmax - chartmin;
                    float cmin = chartmin - (chartrange * 0.1f);

                    float cmax = chartmax + (chartrange * 0.1f);

                    if (yidx == 0)
                        ch.ChartArea.AxisY.SetMinMax(cmin, cmax);
                    else
                        ch.ChartArea.AxisY2.SetMinMax(cmin, cmax);
                }
            }
        }

        // fill a chart for T/H, reducing each log to about 1200 points
        private void FillTempHumChart(C1.Win.C1Chart.C1Chart ch, System.DateTime dtStart, System.DateTime dtEnd, Periphs.HeaderInfo hdr)
        {
            // Set first so GetActiveAnnotations returns the TH annotation set while this chart is
            // shown.
            m_PerType = Periphs.PERIPH_TYPE.TH;

            // Lo/Hi seeds at MaxValue/MinValue mark "nothing seen yet"; the series and header code
            // below test them to see whether any shown value turned up across all items.
            float CPHTempLo = float.MaxValue;
            float CPHTempHi = float.MinValue;
            float CPHHumLo = float.MaxValue;
            float CPHHumHi = float.MinValue;
            // The CPH maxima start at -1 and are raised only by values whose CPH flag is set.
            float CPHMaxTemp = -1;                      // CPH Temperature High
            float CPHMaxHum = -1;                       // CPH Humidity High
            float GraphMinY = float.MaxValue;                            // min y value of chart
            float GraphMaxY = float.MinValue;                            // max y value of chart
            int ColorIdx = 0;
            bool bCPHDisplayed = false;
            bool bTempDisplayed = false;
            bool bHumDisplayed = false;

            // m_PeriphOrder maps drawing position to list index, so series and colors follow that
            // order rather than list order.
            for (int j = 0; j < m_PeriphList.Count; ++j)
            {
                int i = m_PeriphOrder[j];

                // An item is drawn if it is TH with any of dispvals[0..2] set, or HT with
                // dispvals[0] set; a TH item with only dispvals[3] set is skipped.
                if ((((m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.TH) && ((m_PeriphList[i].dispvals[0] == true) ||
                    (m_PeriphList[i].dispvals[1] == true) ||
                    (m_PeriphList[i].dispvals[2] == true))) ||
                    ((m_PeriphList[i].ptype == Periphs.PERIPH_TYPE.HT) && (m_PeriphList[i].dispvals[0] == true))))
                {
                    string pidstr = m_PeriphList[i].pidstr;
                    List<System.DateTime> DTTempList = new List<DateTime>();
                    List<System.DateTime> DTHumList = new List<DateTime>();
                    List<System.DateTime> DTTempCPHList = new List<DateTime>();
                    List<System.DateTime> DTHumCPHList = new List<DateTime>();
                    
                    List<float> TempList = new List<float>();
                    List<float> HumList = new List<float>();
                    List<float> CPHTempList = new List<float>();
                    List<float> CPHHumList = new List<float>();

                    RMSVolts.CMPMinMax mmTemp = new RMSVolts.CMPMinMax();
                    RMSVolts.CMPMinMax mmHum = new RMSVolts.CMPMinMax();
                    RMSVolts.CMPMinMax mmCPHTemp = new RMSVolts.CMPMinMax();
                    RMSVolts.CMPMinMax mmCPHHum = new RMSVolts.CMPMinMax();

                    System.TimeSpan span = new TimeSpan(0);
                    span = dtEnd.Subtract(dtStart);

                    int TempCt = 0;
                    int HumCt = 0;

                    // Bucket length in whole seconds so each log shrinks to about 1200 points; for
                    // example a one-day span of 86400 s gives 72 s buckets, while a span under
                    // 1200 s gives 0 and is raised to 1.
                    int NumSecondsForRecS = (int)span.TotalSeconds / 1200;
                    if (NumSecondsForRecS < 1)
                        NumSecondsForRecS = 1;

                    // The first temperature and humidity buckets both close one bucket length
                    // after dtStart.
                    DateTime CPHTempPrevDate = dtStart.AddSeconds(NumSecondsForRecS);
                    DateTime CPHHumPrevDate = dtStart.AddSeconds(NumSecondsForRecS);

                    // Latches true once any drawn item has dispvals[2] set; it later decides
                    // whether the CPH summary line is written.
                    if (bCPHDisplayed == false)
                        bCPHDisplayed = m_PeriphList[i].dispvals[2];

                    int LogCt = m_PeriphList[i].logvals.Count;
                    // HT logs are read only for vals[0], so their humidity and CPH values stay at
                    // float.MaxValue.
                    bool bHT = (m_PeriphList[i].ptype == PERIPH_TYPE.HT);

                    for (int k = 0; k < LogCt; ++k)
                    {
                        System.DateTime p = m_PeriphList[i].logvals[k].dt;
                        // Only entries inside dtStart..dtEnd, both ends included, are used.
                        if ((p >= dtStart) && (p <= dtEnd))
                        {
                            float tempK = m_PeriphList[i].logvals[k].vals[0];

                            float humK = float.MaxValue;            // not in chb or old logs
                            float cphtempK = float.MaxValue;
                            float cphhumK = float.MaxValue;

                            if (bHT == false) {
                                humK = m_PeriphList[i].logvals[k].vals[1];
                                cphtempK = m_PeriphList[i].logvals[k].vals[2];
                                cphhumK = m_PeriphList[i].logvals[k].vals[3];
                            }

                            bool bTempCPHListAdded = false;
                            // A temperature of float.MaxValue marks a missing sample, handled by
                            // the gap branch below.
                            if (tempK != float.MaxValue)
                            {
                                if (m_TempMode != 0)
                                {               // convert to Centigrade
                                    // Fahrenheit to Centigrade, for example 68 becomes (68 - 32) ×
                                    // 5/9 = 20.
                                    tempK = (tempK - 32f) * (5f / 9f);
                                    cphtempK = cphtempK * 5 / 9;
                                }

                                // Samples gather in the min/max collectors until the bucket
                                // closes; TempCt counts the samples in the current bucket.
                                mmTemp.Add(tempK, p);
                                mmCPHTemp.Add(cphtempK, p);
                                TempCt++;

                                // Lo/Hi and the graph extents take only values whose series is
                                // shown, so hidden values do not widen the axis.
                                if (m_PeriphList[i].dispvals[0] == true)
                                {
                                    if (tempK < CPHTempLo)
                                        CPHTempLo = tempK;

                                    if (tempK > CPHTempHi)
                                        CPHTempHi = tempK;

                                    if (tempK > GraphMaxY)
                                        GraphMaxY = tempK;

                                    if (tempK < GraphMinY)
                                        GraphMinY = tempK;
                                }
                                if (m_PeriphList[i].dispvals[2] == true)
                                {
                                    if (cphtempK > CPHMaxTemp)
                                        CPHMaxTemp = cphtempK;

                                    if (cphtempK > GraphMaxY)
                                        GraphMaxY = cphtempK;

                                    if (cphtempK < GraphMinY)
                                        GraphMinY = cphtempK;
                                }

                                // Once a sample reaches the bucket end, the bucket's collected
                                // values and count go to RMSVolts.AddToList for the temperature
                                // and CPH temperature point lists.
                                if (p.CompareTo(CPHTempPrevDate) >= 0)
                                {
                                    RMSVolts.AddToList(TempList, DTTempList, TempCt, mmTemp);
                                    RMSVolts.AddToList(CPHTempList, DTTempCPHList, TempCt, mmCPHTemp);
                                    bTempCPHListAdded = true;
                                }
                            }
                            else
                            {
                                // A missing sample first flushes any partial bucket and then
                                // appends a float.MaxValue point at its own time so the line
                                // breaks there.
                                if (TempCt > 0) {
                                    RMSVolts.AddToList(TempList, DTTempList, TempCt, mmTemp);
                                    RMSVolts.AddToList(CPHTempList, DTTempCPHList, TempCt, mmCPHTemp);
                                }
                                // add single empty to create gap in log
                                TempList.Add(float.MaxValue);
                                DTTempList.Add(p);
                                CPHTempList.Add(float.MaxValue);
                                DTTempCPHList.Add(p);
                                bTempCPHListAdded = true;
                            }

                            // After any flush the collectors reset and the next bucket ends one
                            // bucket length after this sample, so buckets follow the data rather
                            // than a fixed grid; with 72 s buckets a flush at 10:00:30 moves the
                            // next end to 10:01:42.
                            if (bTempCPHListAdded == true) {
                                mmTemp.Reset();
                                mmCPHTemp.Reset();
                                CPHTempPrevDate = p.AddSeconds(NumSecondsForRecS);
                                TempCt = 0;
                            }
                            // The same flag is reused for humidity, which keeps its own bucket
                            // timing and count.
                            bTempCPHListAdded = false;

                            // Humidity follows the same bucket, flush and gap rules as
                            // temperature.
                            if (humK != float.MaxValue)
                            {
                                mmHum.Add(humK, p);
                                mmCPHHum.Add(cphhumK, p);
                                HumCt++;

                                if (m_PeriphList[i].dispvals[1] == true)
                                {
                                    if (humK < CPHHumLo)
                                        CPHHumLo = humK;

                                    if (humK > CPHHumHi)
                                        CPHHumHi = humK;

                                    if (humK > GraphMaxY)
                                        GraphMaxY = humK;

                                    if (humK < GraphMinY)
                                        GraphMinY = humK;
                                }
                                if (m_PeriphList[i].dispvals[3] == true)
                                {
                                    if (cphhumK > CPHMaxHum)
                                        CPHMaxHum = cphhumK;

                                    if (cphhumK > GraphMaxY)
                                        GraphMaxY = cphhumK;

                                    if (cphhumK < GraphMinY)
                                        GraphMinY = cphhumK;
                                }

                                if (p.CompareTo(CPHHumPrevDate) >= 0)
                                {
                                    RMSVolts.AddToList(HumList, DTHumList, HumCt, mmHum);
                                    RMSVolts.AddToList(CPHHumList, DTHumCPHList, HumCt, mmCPHHum);
                                    bTempCPHListAdded = true;
                                }
                            }
                            else if (bHT == false)  // humk could not be present in log
                            {
                                if (HumCt > 0) {
                                    RMSVolts.AddToList(HumList, DTHumList, HumCt, mmHum);
                                    RMSVolts.AddToList(CPHHumList, DTHumCPHList, HumCt, mmCPHHum);
                                }
                                // add empty to create gap in log
                                HumList.Add(float.MaxValue);
                                DTHumList.Add(p);
                                CPHHumList.Add(float.MaxValue);
                                DTHumCPHList.Add(p);
                                bTempCPHListAdded = true;
                            }
                            if (bTempCPHListAdded == true) {
                                mmHum.Reset();
                                mmCPHHum.Reset();
                                CPHHumPrevDate = p.AddSeconds(NumSecondsForRecS);
                                HumCt = 0;
                            }
                        }
                    }

                    // check if partials need to be added
                    if (TempCt > 0) {
                        RMSVolts.AddToList(TempList, DTTempList, TempCt, mmTemp);
                        RMSVolts.AddToList(CPHTempList, DTTempCPHList, TempCt, mmCPHTemp);
                    }
                    if (HumCt > 0) {
                        RMSVolts.AddToList(HumList, DTHumList, HumCt, mmHum);
                        RMSVolts.AddToList(CPHHumList, DTHumCPHList, HumCt, mmCPHHum);
                    }
                    // The first set of series objects is used for the temperature series; each
                    // later series creates new ones because the earlier objects are already in the
                    // chart's series list.
                    C1.Win.C1Chart.ChartDataSeries ttData;
                    C1.Win.C1Chart.ChartSymbolStyle ssData;
                    C1.Win.C1Chart.ChartLineStyle lsData;

                    ttData = new C1.Win.C1Chart.ChartDataSeries();
                    ssData = new C1.Win.C1Chart.ChartSymbolStyle();
                    lsData = new C1.Win.C1Chart.ChartLineStyle();

                    string pidlabel = pidstr;
                    // Labels take the form "pidstr - note" when a note exists, else just pidstr.
                    if (m_PeriphList[i].note != "") {
                        pidlabel = pidlabel + " - " + m_PeriphList[i].note;
                    }

                    //Add Temp Series
                    if ((m_PeriphList[i].dispvals[0] == true) && (CPHTempLo != float.MaxValue))
                    {
                        bTempDisplayed = true;
                        ssData.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                        ttData.SymbolStyle = ssData;
                        // Each added series takes the next color and advances ColorIdx, so colors
                        // depend on how many series were added before this one.
                        lsData.Color = SeriesColorTable[ColorIdx % SeriesColorTable.Length];
                        ColorIdx++;
                        lsData.Thickness = 2;
                        ttData.LineStyle = lsData;
                        ttData.Label = pidlabel + " - Temp";
                        // X gets the bucket times and Y the values, float.MaxValue gap points
                        // included, in matching order.
                        ttData.X.CopyDataIn(DTTempList.ToArray());
                        ttData.Y.CopyDataIn(TempList.ToArray());
                        ttData.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
                        ttData.LineStyle.MiterLimit = 0;

                        // add series to series list
                        ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(ttData);
                    }

                    //Add Hum Series
                    if (m_PeriphList[i].dispvals[1] == true && CPHHumLo != float.MaxValue)
                    {
                        bHumDisplayed = true;
                        ttData = new C1.Win.C1Chart.ChartDataSeries();
                        ssData = new C1.Win.C1Chart.ChartSymbolStyle();
                        lsData = new C1.Win.C1Chart.ChartLineStyle();
                        ssData.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                        ttData.SymbolStyle = ssData;
                        lsData.Color = SeriesColorTable[ColorIdx % SeriesColorTable.Length];
                        ColorIdx++;
                        lsData.Thickness = 2;
                        ttData.LineStyle = lsData;
                        ttData.Label = pidlabel + " - %Hum";
                        ttData.X.CopyDataIn(DTHumList.ToArray());
                        ttData.Y.CopyDataIn(HumList.ToArray());
                        ttData.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
                        ttData.LineStyle.MiterLimit = 0;

                        // add series to series list
                        ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(ttData);
                    }

                    //Add Temp CPH Series
                    if (m_PeriphList[i].dispvals[2] == true)
                    {
                        if ((m_PeriphList[i].dispvals[0] == true) && (CPHTempLo != float.MaxValue))
                        {
                            ttData = new C1.Win.C1Chart.ChartDataSeries();
                            ssData = new C1.Win.C1Chart.ChartSymbolStyle();
                            lsData = new C1.Win.C1Chart.ChartLineStyle();
                            ssData.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                            ttData.SymbolStyle = ssData;
                            lsData.Color = SeriesColorTable[ColorIdx % SeriesColorTable.Length];
                            ColorIdx++;
                            lsData.Thickness = 2;
                            ttData.LineStyle = lsData;
                            ttData.Label = pidlabel + " - Temp CPH";
                            ttData.X.CopyDataIn(DTTempCPHList.ToArray());
                            ttData.Y.CopyDataIn(CPHTempList.ToArray());
                            ttData.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
                            ttData.LineStyle.MiterLimit = 0;

                            // add series to series list
                            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(ttData);
                        }
                    }

                    //Add Hum CPH Series
                    if (m_PeriphList[i].dispvals[3] == true)
                    {
                        if (m_PeriphList[i].dispvals[1] == true && CPHHumLo != float.MaxValue)
                        {
                            ttData = new C1.Win.C1Chart.ChartDataSeries();
                            ssData = new C1.Win.C1Chart.ChartSymbolStyle();
                            lsData = new C1.Win.C1Chart.ChartLineStyle();
                            ssData.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                            ttData.SymbolStyle = ssData;
                            lsData.Color = SeriesColorTable[ColorIdx % SeriesColorTable.Length];
                            ColorIdx++;
                            lsData.Thickness = 2;
                            ttData.LineStyle = lsData;
                            ttData.Label = pidlabel + " - Hum CPH";
                            ttData.X.CopyDataIn(DTHumCPHList.ToArray());
                            ttData.Y.CopyDataIn(CPHHumList.ToArray());
                            ttData.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
                            ttData.LineStyle.MiterLimit = 0;

                            // add series to series list
                            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(ttData);
                        }
                    }
                }
            }

            // The unit letter follows m_TempMode: F for 0, C otherwise.
            string graphtitle = "Temperature °";
            if(m_TempMode == 0)
                graphtitle += "F";
            else
                graphtitle += "C";

            // The axis title names only the kinds actually drawn; with nothing drawn the stored
            // title is the combined text and the axis keeps its old title.
            if(bTempDisplayed && bHumDisplayed)
                m_TempHumChartTitle = ch.ChartArea.AxisY.Text = graphtitle+" / Humidity %";
            else if(bTempDisplayed)
                m_TempHumChartTitle = ch.ChartArea.AxisY.Text = graphtitle;
            else if(bHumDisplayed)
                m_TempHumChartTitle = ch.ChartArea.AxisY.Text = "Humidity %";
            else
                m_TempHumChartTitle = graphtitle + " / Humidity %";

            // The range menu is given the TH range and list for axis 0 before SetChartRange
            // applies them; unset extents leave the axis alone.
            m_YAxisRangeMenu.SetValues(0, m_THRange, m_THRangeList);
            SetChartRange(ch, 0, m_THRange, GraphMinY, GraphMaxY);

            // ct is the number of the next free summary line, starting at 1.
            int ct = 1;
            hdr.line1 = "";
            hdr.line2 = "";
            hdr.line3 = "";
            string line3 = "";

            if (CPHTempLo != float.MaxValue && CPHTempHi != float.MinValue)
            {
                hdr.line1 = "Temp Lo/Hi: ";
                // The "0" format rounds to whole numbers, so a low of 19.6 shows as 20.
                hdr.line1 = hdr.line1 + CPHTempLo.ToString("0");
                hdr.line1 = hdr.line1 + "/" + CPHTempHi.ToString("0");
                ct++;

                line3 = "Max CPH Temp: ";
                line3 = line3 + CPHMaxTemp.ToString("0");
            }

            if (CPHHumLo != float.MaxValue && CPHHumHi != float.MinValue)
            {
                string str = "Hum Lo/Hi: ";
                str = str + CPHHumLo.ToString("0");
                str = str + "/" + CPHHumHi.ToString("0");
                if (ct == 1)
                {
                    hdr.line1 = str;
                    line3 = "Max CPH Hum: ";
                    line3 = line3 + CPHMaxHum.ToString("0");
                }
                else
                {
                    hdr.line2 = str;
                    line3 = "Max CPH T/H: ";
                    line3 = line3 + CPHMaxTemp.ToString("0");
                    line3 = line3 + "/";
                    line3 = line3 + CPHMaxHum.ToString("0");
                }
                ct++;
            }
            // The CPH text goes on the next free line; with both temperature and humidity lines
            // present ct is 3 and it lands in hdr.line3.
            if (bCPHDisplayed == true)
            {
                if (ct == 1)
                    hdr.line1 = line3;
                else if (ct == 2)
                    hdr.line2 = line3;
                else
                    hdr.line3 = line3;
            }
        }

        /// <summary>
        /// Builds "pidstr - note - value" for one channel; TH names values 0 to 3, HT is always
        /// Temp, AP/DC/DA name 0 to 2 as Min/Max/Avg, and other types or indexes get no suffix. For
        /// example pidstr "P1", note "Roof", TH with validx 1 gives "P1 - Roof - Hum".
        /// </summary>
        private string GetChanLabel(Periphs.PeriphItem pitem, int validx) {
            string label = pitem.pidstr;
            if (pitem.note != "") {
                label = label + " - " + pitem.note;
            }
            switch (pitem.ptype) {
            case PERIPH_TYPE.TH:
                if(validx == 0)
                    label += " - Temp"; 
                else if (validx == 1)
                    label += " - Hum";
                else if (validx == 2)
                    label += " - Temp CPH";
                else if (validx == 3)
                    label += " - Hum CPH";
                break;
            case PERIPH_TYPE.HT:
                label += " - Temp";
                break;
            case PERIPH_TYPE.AP:
            case PERIPH_TYPE.DC:
            case PERIPH_TYPE.DA:
                if(validx == 0) {
                    label += " - Min";
                } else if(validx == 1) {
                    label += " - Max";
                } else if (validx == 2) {
                    label += " - Avg";
                }
                break;
            case PERIPH_TYPE.DW:
                // DW labels come straight from m_DCWChanLabels at validx, so validx must lie
                // within that array.
                label = label + " - " + m_DCWChanLabels[validx];
                break;
            }

            return label;
        }
    }
}
