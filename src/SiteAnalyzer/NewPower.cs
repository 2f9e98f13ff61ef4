using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using C1.Win.C1Chart;
using C1.C1Preview;
using C1.C1Preview.Export;
using CalreRen;
using Microsoft.Win32;

namespace SiteAnalyzer
{
	/// <summary>
	/// The import, chart and zoom methods share their state through the fields below; ImportData
	/// rebuilds the per-channel and total arrays, and every drawing and export path reads them by
	/// index.
	/// </summary>
	public class NewPower : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the range of channel 1's log as read by GetStartEnd; a StartDate left at
		/// DateTime.MaxValue means no range is known, and both FillChart overloads then return
		/// without drawing.
		/// </summary>
		private DateTime StartDate;
		private DateTime EndDate;
		/// <summary>
		/// Names the older chart-definition file in the application's startup folder, which
		/// LoadPowerCharts reads only when the configuration holds no power charts.
		/// </summary>
		private const string POWERCHARTS_CFG = "PowerCharts.cfg";
		/// <summary>
		/// Represents one step in the zoom history kept in ZoomList; a start of DateTime.MinValue
		/// with an end of MaxValue stands for the unzoomed view.
		/// </summary>
		private class ZoomLoc
		{
			public DateTime start;
			public DateTime end;
		}
		protected string m_EPAID;
		protected string m_SiteID;
		protected string m_EPAVersion;
		protected string m_Model;
		/// <summary>
		/// Cleared as soon as any import stores a record and set again by ImportData and NewSite;
		/// while it is true, FillChart draws nothing.
		/// </summary>
		private bool m_NoData = true;
		/// <summary>
		/// Holds the drag-zoom state: m_ZoomActive is set by a left press inside the plot, and the
		/// two pixel columns bound the rectangle that c1Chart1_PaintPlotArea draws until the button
		/// is released.
		/// </summary>
		private bool m_ZoomActive;
		private int m_ZoomStartX;
		private int m_ZoomEndX;
		/// <summary>
		/// Seconds between log records, first taken from a scan of the file and then replaced by
		/// any interval marker met while importing; gap filling steps by it, and c1Chart1_MouseUp
		/// uses it as the unit for the minimum zoom width.
		/// </summary>
		private int m_LogInterval;
		/// <summary>
		/// A value of DateTime.MinValue means no zoom is active, and GetZoomStartEnd then takes the
		/// range from the date list instead.
		/// </summary>
		private DateTime m_ZoomStart = DateTime.MinValue;
		/// <summary>
		/// Chart time under the pointer when a drag zoom began, paired with the release time in
		/// c1Chart1_MouseUp.
		/// </summary>
		private DateTime m_ZoomStartt = DateTime.MinValue;
		private DateTime m_ZoomEnd = DateTime.MaxValue;
		private PrintSetupReg m_PrintSetupReg;

		/// <summary>
		/// Off-screen chart that RenderReport fills and turns into an image; RenderReport replaces
		/// it on each call, and butPrint_Click disposes it afterward.
		/// </summary>
		private C1Chart m_PrintChart = new C1Chart();
		/// <summary>
		/// Zoom history, with ZoomIdx as the current entry; ZoomSet drops every entry after the one
		/// it writes, so going back and then zooming again discards the forward steps.
		/// </summary>
		private List<ZoomLoc> ZoomList = new List<ZoomLoc>();
		private int ZoomIdx;
		/// <summary>
		/// Size of one binary record: a 4-byte timestamp followed by twelve 4-byte floats. The
		/// marker records (4 + 4 + 44 bytes) and the zero-time records (4 + 48 bytes) skipped in
		/// ImportBinary have the same size.
		/// </summary>
		private const int LOG_ENTRY_SIZE = 52;

		/// <summary>
		/// Wiring-mode flags set by PowerSourceChanged. Delta makes ImportData read files 5 to 7
		/// for the three lines, and single phase makes totals and line series come from channel 4
		/// (m_PowerTable[3]).
		/// </summary>
		private bool m_SinglePhase;
		private bool m_DeltaPower;
		/// <summary>
		/// Per-record totals built by ComputeTotalPower, all of one length and indexed like
		/// m_PowerTable; float.MaxValue marks a record where a phase value was missing.
		/// </summary>
		private DateTime[] m_Totaldt;
		private float[] m_Totalkva;
		private float[] m_Totalkw;
		private float[] m_Totalkvar;
		private float[] m_Totalpf;
		/// <summary>
		/// Energy per record: index 0 holds the three-line totals and index 1 holds channel 4
		/// alone, which single-phase charts read.
		/// </summary>
		private float[][] m_Totalkwh = new float[2][];
		private float[][] m_Totalkvah = new float[2][];
		private float[][] m_Totalkvarh = new float[2][];

		/// <summary>
		/// While this is true, both FillChart overloads return early, so FillForm can refill lists
		/// whose change events would otherwise redraw the chart.
		/// </summary>
		bool m_DisableFillChart;
		/// <summary>
		/// Demand series from ComputeTotalDemand: m_Demanddt holds the end time of each demand
		/// interval, and the two value arrays hold the average KW and KVA over that interval.
		/// </summary>
		DateTime[] m_Demanddt;
		float[] m_TotalDemandKW;
		float[] m_TotalDemandKVA;
		/// <summary>
		/// Demand interval in seconds, which is the registry value in minutes times 60; a value of
		/// zero turns demand calculation off.
		/// </summary>
		int m_DemandInt;
		float m_KWHRate;
		string m_KWHRateStr;

		SitePanel.PowerSourceType m_PowerSource;

		/// <summary>
		/// The label arrays are filled in order from ChartCfg.energynotes and demandnotes, so only
		/// the first four energy notes and the first three demand notes appear on screen.
		/// </summary>
		private Label[] m_EnergyNoteLabels;
		private Label[] m_DemandNoteLabels;

		private Annotations m_c1Chart1Annot;

		private List<string> m_RangeList = new List<string>();
		private string m_MinPrev = "";
		private string m_MaxPrev = "";

		/// <summary>
		/// One plotted series. logtype is the label text that is parsed to find the source, such as
		/// "L1 KW Avg", "Total KWH" or "Total Demand(KW)"; cgid is the chart group from
		/// AssignLogAxis, with -1 meaning the series is not drawn; color comes from
		/// SeriesColorTable.
		/// </summary>
		public class DataSeriesType
		{
			public string logtype;
			public int cgid;
			public Color color;
		}

		/// <summary>
		/// A named chart definition; axisranges slot 0 is the power axis, slot 1 the power-factor
		/// axis and slot 2 the energy axis, as read by SetChartRange.
		/// </summary>
		public class PowerChartsType
		{
			public string name;
			public string title;
			public List<DataSeriesType> logs = new List<DataSeriesType>();
			public YAxisRangeMenu.AxisRange[] axisranges = new YAxisRangeMenu.AxisRange[3];
		}

		YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
		YAxisRangeMenu.RangeList m_PowerRangeList = new YAxisRangeMenu.RangeList();
		YAxisRangeMenu.RangeList m_PFRangeList = new YAxisRangeMenu.RangeList();
		YAxisRangeMenu.RangeList m_EnergyRangeList = new YAxisRangeMenu.RangeList();

		List<PowerChartsType> m_PowerCharts = new List<PowerChartsType>();
		/// <summary>
		/// AssignLogColors gives the series at position i the color at position i, so the first
		/// series in a definition is red and the second black.
		/// </summary>
		public static Color[] SeriesColorTable = 
			{       Color.Red,
					Color.Black,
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
			};

		/// <summary>
		/// One log record for one channel, in kilo-units after the import scaling; float.MaxValue
		/// in a field means no value, and logdur is the number of seconds the record covers.
		/// </summary>
		public class PowerLogEnt
		{
			public DateTime dt;
			public float kvamin;
			public float kvamax;
			public float kvaavg;
			public float kwmin;
			public float kwmax;
			public float kwavg;
			public float kvarmin;
			public float kvarmax;
			public float kvaravg;
			public float pfmin;
			public float pfmax;
			public float pfavg;
			public int logdur;
		};

		/// <summary>
		/// Four channels: indexes 0 to 2 hold lines L1 to L3 and index 3 holds channel 4;
		/// ImportData creates all four lists, and ComputeTotalPower relies on that.
		/// </summary>
		List<PowerLogEnt>[] m_PowerTable = new List<PowerLogEnt>[4];

		public class TotalPowerLogEnt
		{
			public DateTime dt;
			public float totalkva;
			public float totalkw;
			public float totalkvar;
			public float totalpf;
		}

		/// <summary>
		/// Carries the inputs for one chart render (range, definition, demand interval, rate and
		/// compression). It also collects the outputs gathered while filling the chart: axis
		/// extremes, axis placement, demand peaks and the note strings used by the labels and
		/// reports.
		/// </summary>
		public class ChartCfg
		{
			public DateTime dtstart;
			public DateTime dtend;
			public PowerChartsType powerchart;
			public int demandint;
			public float kwhrate;
			public string kwhratestr;

			/// <summary>
			/// When true, GetPowerLog thins each series through CompVal; export sets it to false to
			/// get one row per record.
			/// </summary>
			public bool compress;

			public bool nodata;
			public bool kwhrateenable;
			public float powerlo;
			public float powerhi;
			public float pflo;
			public float pfhi;
			public float energyhi;
			public int pfaxis;		// -1 = not used, 0 = left, 1 = right
			public int energyaxis;	// -1 = not used, 0 = left, 1 = right
			public float peakdemandkw;
			public DateTime peakdemandkwdt;
			public float peakdemandkva;
			public DateTime peakdemandkvadt;
			public SiteInfo siteinfo;

			public List<string> energynotes;
			public List<string> demandnotes;

			//*******************
			public ChartCfg()
			{
				Reset();
			}
			//*******************
			public ChartCfg(ScriptReportDefs.ReportScript rs, ScriptReportDefs.PowerPage powerpage)
			{
				Set(rs, powerpage);
			}
			//*******************
			public void Set(ScriptReportDefs.ReportScript rs, ScriptReportDefs.PowerPage powerpage)
			{
				// Reset runs first so that fields not taken from the script keep their defaults;
				// powerchart is left for the caller to set.
				Reset();

				dtstart = rs.startdate;
				dtend = rs.enddate;
				// Script pages give the demand interval in minutes, while ChartCfg holds it in
				// seconds.
				demandint = powerpage.demandint * 60;
				kwhrate = powerpage.kwhrate;
				siteinfo = MainForm.m_SiteInfo;
			}
			//*******************
			public void Reset()
			{
				dtstart = DateTime.MinValue;
				dtend = DateTime.MaxValue;
				demandint = 15;
				kwhrate = 0;
				kwhratestr = "";

				compress = true;

				nodata = true;
				kwhrateenable = false;
				pfaxis = -1;
				// The extremes start at the opposite ends of the float range so that the first
				// real value replaces both.
				powerlo = float.MaxValue;
				powerhi = float.MinValue;
				pflo = 0;
				pfhi = 0;
				energyhi = 0;
				energyaxis = -1;
				peakdemandkw = 0;
				peakdemandkwdt = DateTime.MinValue;
				peakdemandkva = 0;
				peakdemandkvadt = DateTime.MinValue;
				siteinfo = new SiteInfo();

				energynotes = new List<string>();
				demandnotes = new List<string>();

			}
		}
		//**************
		public NewPower()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The demand interval is stored in the registry in minutes and written as 15 when
			// absent; Registry.GetValue returns null only when the key itself is missing, which is
			// the case handled here.
			int demaint = 15;
			if (Registry.GetValue(MainForm.ProgKey, "Demand Interval", demaint) == null)
			{
				Registry.SetValue(MainForm.ProgKey, "Demand Interval", demaint);
			}
			demaint = (int)Registry.GetValue(MainForm.ProgKey, "Demand Interval", demaint);
			// Kept in seconds for ComputeTotalDemand, while the text box shows minutes.
			m_DemandInt = demaint * 60;
			txtDemandInt.Text = demaint.ToString();
			// The KWH rate is stored as text. A value that fails to parse leaves the rate at 0 and
			// the box empty, and a rate of 0 is also shown as an empty box.
			if (Registry.GetValue(MainForm.ProgKey, "KWH Rate", "") == null)
			{
				Registry.SetValue(MainForm.ProgKey, "KWH Rate", "0.0");
			}
			string krstr = (string)Registry.GetValue(MainForm.ProgKey, "KWH Rate", "0.0");
			m_KWHRateStr = "";
			m_KWHRate = 0;
			try
			{
				m_KWHRate = Convert.ToSingle(krstr);
				m_KWHRateStr = krstr;
				if (m_KWHRate == 0)
					txtKWHRate.Text = "";
				else
					txtKWHRate.Text = m_KWHRateStr;
			}
			catch { };

			// The last export path is kept between sessions so the save dialog can start in the
			// same folder.
			m_DestFile = GetExportFile();

			// These arrays let FillEnergyNotes and FillDemandNotes fill the note labels by index;
			// the labels start empty until a chart supplies notes.
			m_EnergyNoteLabels = new Label[4];
			m_EnergyNoteLabels[0] = labEnergyNote1;
			m_EnergyNoteLabels[1] = labEnergyNote2;
			m_EnergyNoteLabels[2] = labEnergyNote3;
			m_EnergyNoteLabels[3] = labEnergyNote4;
			m_DemandNoteLabels = new Label[3];
			m_DemandNoteLabels[0] = labDemandNote1;
			m_DemandNoteLabels[1] = labDemandNote2;
			m_DemandNoteLabels[2] = labDemandNote3;
			for (int i = 0 ; i < m_EnergyNoteLabels.Length ; i++)
			{
				m_EnergyNoteLabels[i].Text = "";
			}
			for (int i = 0 ; i < m_DemandNoteLabels.Length ; i++)
			{
				m_DemandNoteLabels[i].Text = "";
			}
			labDate.Text = "";

			// Print settings saved under this form's name are loaded now and written back after
			// each print.
			m_PrintSetupReg = new PrintSetupReg("NewPower");
			m_PrintSetupReg.ReadRegVals();

			// The annotation helper handles clicks, edits and tooltips on c1Chart1 and shares
			// contextMenuStrip1 with the range menu.
			m_c1Chart1Annot = new Annotations(c1Chart1, true, AnnotEdit, contextMenuStrip1);
			m_c1Chart1Annot.SetVertUnit("");
			// The range menu calls back FillChart() after the user changes an axis range, so the
			// change shows at once.
			m_YAxisRangeMenu.Init("NewPower", contextMenuStrip1, this.c1Chart1, new YAxisRangeMenu.FillChartFunc(FillChart));
			// Each range list is stored under its own registry id; UpdateRangeLists loads their
			// contents.
			m_PowerRangeList.regid = "PowerRangeList";
			m_PFRangeList.regid = "PFRangeList";
			m_EnergyRangeList.regid = "EnergyRangeList";
			var f = new Font("Verdana", 8, FontStyle.Regular);
			c1Chart1.ChartArea.AxisX.Font = f;
			c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
			c1Chart1.ChartArea.AxisY.Font = f;
			c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
			c1Chart1.ChartArea.AxisY2.Font = f;
			c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;
			c1Chart1.Legend.Visible = true;
		}
		//**************
		private string GetExportFile()
		{
			// Creates the key with an empty value when the key is absent, so the cast below reads
			// a string rather than null.
			if (Registry.GetValue(MainForm.ProgKey, "PowerExportFile", "") == null)
			{
				Registry.SetValue(MainForm.ProgKey, "PowerExportFile", "");
			}
			return (string)Registry.GetValue(MainForm.ProgKey, "PowerExportFile", "");
		}
		//**************
		private void SaveExportFile(string fpath)
		{
			Registry.SetValue(MainForm.ProgKey, "PowerExportFile", fpath);
		}
		//**************
		private void AssignLogColors(PowerChartsType pc)
		{
			// Colors follow list order, so reordering a definition changes the colors of its
			// series.
			for (int i = 0 ; i < pc.logs.Count ; i++)
			{
				pc.logs[i].color = SeriesColorTable[i];
			}
		}
		//**************
		private void AssignLogAxis(ChartCfg chartcfg)
		{
			// Sorts series into three kinds by logtype. A type is energy when it contains KVAH,
			// KWH or KVARH, power factor when characters 3 and 4 read "PF" or the type is "Total
			// PF", and power otherwise. Power always goes on the left axis (group 0). When any
			// power series exists, PF and energy compete for the right axis: whichever appears
			// first wins, and the other gets -1 and is not drawn. Without power series, the first
			// of the two takes the left axis and the other the right. Example: "L1 KW Avg", "Total
			// KWH" and "L1 PF Avg" get groups 0, 1 and -1.
			chartcfg.pfaxis = -1;
			chartcfg.energyaxis = -1;
			bool hanpf = false;
			var p = chartcfg.powerchart;

			// The first pass only asks whether any plain power series is present; "Total PF" needs
			// its own test because its characters 3 and 4 are "al".
			for (int i = 0 ; i < p.logs.Count ; i++)
			{
				if (!p.logs[i].logtype.Contains("KVAH") &&
					!p.logs[i].logtype.Contains("KWH") &&
					!p.logs[i].logtype.Contains("KVARH") &&
					p.logs[i].logtype.Substring(3, 2) != "PF" &&
					p.logs[i].logtype != "Total PF")
				{
					hanpf = true;
					break;
				}
			}

			for (int i = 0 ; i < p.logs.Count ; i++)
			{
				if (p.logs[i].logtype.Contains("KVAH") || p.logs[i].logtype.Contains("KWH") || p.logs[i].logtype.Contains("KVARH"))
				{
					if (hanpf)
					{
						if (chartcfg.pfaxis != 1)
							chartcfg.energyaxis = 1;
					}
					else
					{
						if (chartcfg.pfaxis == 0)
							chartcfg.energyaxis = 1;
						else
							chartcfg.energyaxis = 0;
					}

					p.logs[i].cgid = chartcfg.energyaxis;
				}
				else if (p.logs[i].logtype.Substring(3, 2) == "PF" || p.logs[i].logtype == "Total PF")
				{
					if (hanpf)
					{
						if (chartcfg.energyaxis != 1)
							chartcfg.pfaxis = 1;
					}
					else
					{
						if (chartcfg.energyaxis == 0)
							chartcfg.pfaxis = 1;
						else
							chartcfg.pfaxis = 0;
					}

					p.logs[i].cgid = chartcfg.pfaxis;
				}
				else
				{
					p.logs[i].cgid = 0;
				}
			}
		}
		//**************
		private int m_CurrChartIdx = 0;
		/// <summary>
		/// Charts are looked up by name because the combo box is sorted and its indexes need not
		/// match m_PowerCharts; an unknown name leaves m_CurrChartIdx as it was.
		/// </summary>
		private void SetCurrPowerChart(string name)
		{
			for (int i = 0 ; i < m_PowerCharts.Count ; i++)
			{
				if (m_PowerCharts[i].name == name)
				{
					SetCurrPowerChart(i);
					return;
				}
			}
		}
		//**************
		private void SetCurrPowerChart(int idx)
		{
			m_CurrChartIdx = idx;
		}
		//**************
		private void SetupPowerChart(ChartCfg chartcfg)
		{
			// Colors and axes must be set before any series is fetched, since GetPowerLog and
			// FillChart route each series by its cgid.
			AssignLogColors(chartcfg.powerchart);
			AssignLogAxis(chartcfg);
		}
		//**************
		private int LoadPowerCharts()
		{
			// Rebuilds m_PowerCharts from the configuration list, giving each definition three
			// automatic axis ranges and cgid 0 until AssignLogAxis runs. It returns -1 only when
			// the configuration is empty and the older file is missing or cannot be opened.
			m_PowerCharts.Clear();
			List<UViewConfigDef.PowerChart> ucon_powerlist = MainForm.Get().GetPowerChartList();
			if (ucon_powerlist.Count > 0)
			{
				for (int i = 0 ; i < ucon_powerlist.Count ; i++)
				{
					var powchart = new PowerChartsType();
					powchart.logs = new List<DataSeriesType>();
					powchart.name = ucon_powerlist[i].name;
					powchart.title = ucon_powerlist[i].title;
					powchart.axisranges = new YAxisRangeMenu.AxisRange[3];
					for (int k = 0 ; k < 3 ; k++)
					{
						powchart.axisranges[k] = new YAxisRangeMenu.AxisRange();
						powchart.axisranges[k].auto = true;
						powchart.axisranges[k].min = "";
						powchart.axisranges[k].max = "";
					}
					for (int j = 0 ; j < ucon_powerlist[i].pcharts.Count ; j++)
					{
						var log = new DataSeriesType();
						log.logtype = ucon_powerlist[i].pcharts[j];
						log.cgid = 0;
						powchart.logs.Add(log);
					}
					m_PowerCharts.Add(powchart);
				}
			}
			else
			{
				// import old cfg file
				string path = Application.StartupPath + "\\" + POWERCHARTS_CFG;
				if (!File.Exists(path))
					return -1;

				StreamReader sr = null;
				try
				{
					sr = new StreamReader(path);
				}
				catch (IOException e)
				{
					Console.WriteLine(e);
					return -1;
				}

				// Each line of the older file holds a name, a title and then the series types,
				// separated by commas; for "Main,Main Title,L1 KW Avg,Total KWH" the chart is
				// named "Main" and has two series.
				string line = sr.ReadLine();
				while (line != null)
				{
					var powchart = new PowerChartsType();
					powchart.logs = new List<DataSeriesType>();
					int idx4 = 0;
					int idx6 = line.IndexOf(',', idx4);
					// Character 7 in a stored name or title becomes a comma again, since plain
					// commas separate the fields.
					powchart.name = line.Substring(idx4, idx6 - idx4).Trim().Replace((char)7, ',');
					idx4 = idx6 + 1;
					idx6 = line.IndexOf(",", idx4);
					string val;
					// A line with no comma after the title gives a chart with a title and no
					// series.
					if (idx6 > 0)
						val = line.Substring(idx4, idx6 - idx4);
					else
						val = line.Substring(idx4);
					powchart.title = val.Replace((char)7, ',');

					powchart.axisranges = new YAxisRangeMenu.AxisRange[3];
					for (int i = 0 ; i < 3 ; i++)
					{
						powchart.axisranges[i] = new YAxisRangeMenu.AxisRange();
						powchart.axisranges[i].auto = true;
						powchart.axisranges[i].min = "";
						powchart.axisranges[i].max = "";
					}
					// Each remaining comma-separated field becomes one series, with the last field
					// running to the end of the line.
					while (idx6 > 0)
					{
						idx4 = idx6 + 1;
						idx6 = line.IndexOf(",", idx4);
						if (idx6 < 0)
							val = line.Substring(idx4);
						else
							val = line.Substring(idx4, idx6 - idx4);

						var log = new DataSeriesType();
						log.logtype = val;
						log.cgid = 0;
						powchart.logs.Add(log);
					}
					m_PowerCharts.Add(powchart);
					line = sr.ReadLine();
				}
				sr.Close();
				// Writing the imported definitions into the configuration means the older file is
				// not read again once the configuration holds charts.
				SavePowerCharts();
			}
			return 0;
		}
		//**************
		private int SavePowerCharts()
		{
			// Replaces the configuration's chart list in place and saves it. Only names, titles
			// and series types are stored, so colors, axes and axis ranges are rebuilt after each
			// load.
			List<UViewConfigDef.PowerChart> ucon_powerlist = MainForm.Get().GetPowerChartList();
			ucon_powerlist.Clear();
			for (int i = 0 ; i < m_PowerCharts.Count ; i++)
			{
				var powchart = new UViewConfigDef.PowerChart();

				powchart.name = m_PowerCharts[i].name;
				powchart.title = m_PowerCharts[i].title;
				for (int j = 0 ; j < m_PowerCharts[i].logs.Count ; j++)
				{
					powchart.pcharts.Add(m_PowerCharts[i].logs[j].logtype);
				}
				ucon_powerlist.Add(powchart);
			}
			MainForm.Get().SaveConfig();
			return 0;
		}
		//**************
		private int ReadBinaryHeader(BinaryReader br)
		{
			// The header is four 20-byte text fields read in order. A short read on any field
			// returns -1 before the later fields are touched; on success the stream is left 80
			// bytes in.
			try
			{
				byte[] barr = new byte[20];
				barr = br.ReadBytes(20);
				if (barr.Length < 20)
					return -1;
				m_EPAID = Utils.ByteArrayToString(barr);
				barr = br.ReadBytes(20);
				if (barr.Length < 20)
					return -1;
				m_SiteID = Utils.ByteArrayToString(barr);
				barr = br.ReadBytes(20);
				if (barr.Length < 20)
					return -1;
				m_EPAVersion = Utils.ByteArrayToString(barr);
				barr = br.ReadBytes(20);
				if (barr.Length < 20)
					return -1;
				m_Model = Utils.ByteArrayToString(barr);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				return -1;
			}
			return 0;
		}
		//**************
		private int GetLogIntervalBinary(string fname)
		{
			// Opens its own stream to find the interval and closes it, so ImportBinary then opens
			// the file a second time and starts again from the header.
			Stream fs = null;
			BinaryReader br = null;

			try
			{
				fs = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (fs == null)
					return -1;
				br = new BinaryReader(fs);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if (br != null)
					br.Close();
				if (fs != null)
					fs.Close();
				MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}

			if (ReadBinaryHeader(br) < 0)
			{
				br.Close();
				fs.Close();
				MessageBox.Show("Error reading file: " + fname);
				return -1;
			}

			// The interval scan itself is shared with RMSVolts, which is told the 52-byte record
			// size.
			int logint = RMSVolts.GetLogIntervalBinary(br, LOG_ENTRY_SIZE);
			br.Close();
			fs.Close();
			return logint;
		}
		//**************
		private int GetLogIntervalASCII(string fname)
		{
			// Returns 0 when the file cannot be read, after reporting the I/O error.
			int logint = 0;
			StreamReader str = null;

			try
			{
				str = new StreamReader(fname);
				logint = RMSVolts.GetLogIntervalASCII(str);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("File I/O Exception: " + e.Message);
			}
			finally
			{
				if (str != null)
				{
					str.Close();
					str.Dispose();
				}
			}
			return logint;
		}
		//**************
		public bool ImportBinary(string fname, int chnum)
		{
			// Reads a binary power log into m_PowerTable[chnum - 1], with chnum running from 1 to
			// 4. After the 80-byte header, each record starts with a 32-bit time_t. All ones marks
			// a new interval followed by padding, and zero marks an empty record. Any other value
			// is followed by twelve floats in the order KVA, KW, KVAR, PF, each as min, max and
			// avg. A gap in time gets one placeholder record of float.MaxValue values, so the
			// chart line breaks there.
			Stream fs = null;
			BinaryReader br = null;

			m_LogInterval = GetLogIntervalBinary(fname);

			try
			{
				fs = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (fs == null)
					return false;
				br = new BinaryReader(fs);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if (br != null)
					br.Close();
				if (fs != null)
					fs.Close();
				MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			if (ReadBinaryHeader(br) < 0)
			{
				br.Close();
				fs.Close();
				MessageBox.Show("Error reading file: " + fname);
				return false;
			}

			uint LogTime = 0;
			DateTime RecordTime = new DateTime();
			bool AtEndOfStream = false;
			DateTime PreviousTime = DateTime.MinValue;

			try
			{
				do
				{
					LogTime = br.ReadUInt32();
					if (LogTime == 0xFFFFFFFF)
					{
						m_LogInterval = br.ReadInt32();
						br.ReadBytes(44);
					}
				} while (LogTime == 0xFFFFFFFF);
				// Times are shifted by the application's offset in seconds before conversion;
				// PreviousTime is the slot where the next stored record should fall.
				RecordTime = Utils.Time_T2DateTime(LogTime + (uint)MainForm.m_TimeOffsetSecs);
				PreviousTime = RecordTime;
			}
			catch (EndOfStreamException)
			{
				// An end of file before the first real record leaves the table empty, and the loop
				// is skipped.
				AtEndOfStream = true;
			}

			bool writefakerec = false;

			float phasecurrcorrval = MainForm.GetPhaseCurrCorrVal();
			float voltcorr = MainForm.GetVoltCorrection();
			while (!AtEndOfStream && !MainForm.Get().StatusDialog.Canceled())
			{
				TimeSpan difft = new TimeSpan(0);
				// LogDateTime defaults to the expected slot, which is the time a placeholder gets
				// when no record is read on this pass.
				DateTime LogDateTime = PreviousTime;
				float fkvamin = float.MaxValue;
				float fkvamax = float.MaxValue;
				float fkvaavg = float.MaxValue;
				float fkwmin = float.MaxValue;
				float fkwmax = float.MaxValue;
				float fkwavg = float.MaxValue;
				float fkvarmin = float.MaxValue;
				float fkvarmax = float.MaxValue;
				float fkvaravg = float.MaxValue;
				float pfmin = float.MaxValue;
				float pfmax = float.MaxValue;
				float pfavg = float.MaxValue;

				// logdur takes the interval in force before this record, since a marker read after
				// it may change m_LogInterval.
				int logdur = m_LogInterval;

				try
				{
					difft = RecordTime.Subtract(PreviousTime);
					// A record is read only when its time has reached the expected slot. A later
					// record is left for a following pass, and this pass emits a placeholder at
					// the slot instead.
					if (difft.TotalSeconds <= 0)
					{
						LogDateTime = RecordTime;
						float readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkvamin = readval / 1000 * phasecurrcorrval * voltcorr;	// VA
						readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkvamax = readval / 1000 * phasecurrcorrval * voltcorr;	// VA
						readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkvaavg = readval / 1000 * phasecurrcorrval * voltcorr;	// VA

						readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkwmin = readval / 1000 * phasecurrcorrval * voltcorr;	// W
						readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkwmax = readval / 1000 * phasecurrcorrval * voltcorr;	// W
						readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkwavg = readval / 1000 * phasecurrcorrval * voltcorr;	// W

						readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkvarmin = readval / 1000 * phasecurrcorrval * voltcorr; // VAR
						readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkvarmax = readval / 1000 * phasecurrcorrval * voltcorr; // VAR
						readval = br.ReadSingle();
						if (readval != float.MaxValue)
							fkvaravg = readval / 1000 * phasecurrcorrval * voltcorr; // VAR

						// Power-factor values are stored unscaled, as read.
						pfmin = br.ReadSingle();
						pfmax = br.ReadSingle();
						pfavg = br.ReadSingle();

						// Looks ahead to the next data record, consuming interval markers and
						// zero-time records. When the end of file is met here, the catch only sets
						// the flag, so the record just read is still stored below.
						do
						{
							LogTime = br.ReadUInt32();
							if (LogTime == 0xFFFFFFFF)
							{
								m_LogInterval = br.ReadInt32();
								br.ReadBytes(44);
							}
							else if (LogTime == 0)
								br.ReadBytes(48);
						} while (LogTime == 0xFFFFFFFF || LogTime == 0);
						RecordTime = Utils.Time_T2DateTime(LogTime + (uint)MainForm.m_TimeOffsetSecs);
					}
				}
				catch (EndOfStreamException)
				{
					AtEndOfStream = true;
				}

				// Placeholders are written once per gap: after a placeholder, writefakerec is
				// true, so further empty passes store nothing until a real record arrives.
				if (!writefakerec || fkvamin != float.MaxValue)
				{
					PowerLogEnt ple = new PowerLogEnt();

					ple.dt = LogDateTime;
					ple.kvamin = fkvamin;
					ple.kvamax = fkvamax;
					ple.kvaavg = fkvaavg;
					ple.kwmin = fkwmin;
					ple.kwmax = fkwmax;
					ple.kwavg = fkwavg;
					ple.kvarmin = fkvarmin;
					ple.kvarmax = fkvarmax;
					ple.kvaravg = fkvaravg;
					ple.logdur = logdur;

					// Power factor is kept only when its average is above 0.4; otherwise all three
					// PF fields are marked missing, so 0.35 is dropped and 0.45 kept.
					if (pfavg > 0.4f)
					{
						ple.pfmin = pfmin;
						ple.pfmax = pfmax;
						ple.pfavg = pfavg;
					}
					else
					{
						ple.pfmin = float.MaxValue;
						ple.pfmax = float.MaxValue;
						ple.pfavg = float.MaxValue;
					}
					m_PowerTable[chnum - 1].Add(ple);

					m_NoData = false;
				}

				// Trace with a 60 s interval and records at 10:00 and 10:05. The 10:00 record is
				// stored and the slot moves to 10:01. On the next pass the 10:05 record is ahead,
				// so a placeholder is stored at 10:01 and the slot jumps to 10:05, where the
				// record is then read.
				writefakerec = (fkvamin == float.MaxValue);
				if (writefakerec)
					PreviousTime = RecordTime;
				else
					PreviousTime = PreviousTime.AddSeconds(m_LogInterval);
				// If the slot has run more than one interval past the next record's time, it is
				// pulled back to that time so later slots count on from the record.
				difft = PreviousTime.Subtract(RecordTime);
				if (difft.TotalSeconds > m_LogInterval)
				{
					PreviousTime = RecordTime;
				}
				// Progress is the byte position as a percentage of the file length; the loop also
				// ends when the status dialog reports a cancel.
				MainForm.Get().StatusDialog.SetProgress((int)((float)fs.Position / (float)fs.Length * 100f));
			}	// while (!AtEndOfStream)

			br.Close();
			fs.Close();

			return true;
		}
		//**************
		public bool ImportASCII(string fname, int chnum)
		{
			// Reads a text power log into m_PowerTable[chnum - 1], using the same gap handling as
			// ImportBinary. Lines beginning with a comma carry settings, of which only
			// ",,LogInterval:N" is used. Data lines are a date followed by twelve tab-separated
			// values in the order KVA, KW, KVAR, PF, each as min, max and avg.
			m_LogInterval = GetLogIntervalASCII(fname);

			StreamReader str = null;

			try
			{
				str = new StreamReader(fname);
				string Buffer = str.ReadLine();
				DateTime PreviousTime = DateTime.MinValue;
				// Skips leading blank and settings lines to reach the first data line, whose date
				// seeds the expected slot.
				while (Buffer != null)
				{
					Buffer = Buffer.Trim();
					if (Buffer != "")
					{
						if (Buffer[0] == ',')
						{
							if (Buffer.StartsWith(",,LogInterval:"))
							{
								m_LogInterval = Convert.ToInt32(Buffer.Substring(Buffer.IndexOf(':') + 1));
							}
						}
						else
						{
							int idx = Buffer.IndexOf('\t');
							// Only lines that still contain a tab after trimming count as data;
							// other lines are skipped.
							if (idx > 0)
							{
								PreviousTime = Convert.ToDateTime(Buffer.Substring(0, idx));
								break;
							}
						}
					}
					Buffer = str.ReadLine();
				}
				// A file with no data line ends here with nothing stored.
				bool AtEndOfStream = Buffer == null;

				bool writefakerec = false;
				float phasecurrcorrval = MainForm.GetPhaseCurrCorrVal();
				float voltcorr = MainForm.GetVoltCorrection();
				while (!AtEndOfStream && !MainForm.Get().StatusDialog.Canceled())
				{
					DateTime LogDateTime = PreviousTime;
					float fkvamin = float.MaxValue;
					float fkvamax = float.MaxValue;
					float fkvaavg = float.MaxValue;
					float fkwmin = float.MaxValue;
					float fkwmax = float.MaxValue;
					float fkwavg = float.MaxValue;
					float fkvarmin = float.MaxValue;
					float fkvarmax = float.MaxValue;
					float fkvaravg = float.MaxValue;
					float pfmin = float.MaxValue;
					float pfmax = float.MaxValue;
					float pfavg = float.MaxValue;
					int logdur = m_LogInterval;
					int idx4 = 0;
					int idx = Buffer.IndexOf('\t');
					// The date is the text before the first tab, parsed with the current culture's
					// format.
					DateTime csvdt = Convert.ToDateTime(Buffer.Substring(idx4, idx));
					TimeSpan difft = csvdt.Subtract(PreviousTime);
					// As in the binary reader, the line is parsed only when its time has reached
					// the expected slot; otherwise this pass stores a placeholder and the same
					// line waits for the next pass.
					if (difft.TotalSeconds <= 0)
					{
						try
						{
							// Each field is the text between idx4 and the next tab. A parse
							// failure stops the parsing, keeps the fields already read and leaves
							// the rest at float.MaxValue.
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							// Uses the same scaling as the binary reader: divide by 1000, then
							// apply the phase-current and voltage corrections.
							fkvamin = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr;	// VA
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							fkvamax = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr;	// VA
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							fkvaavg = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr;	// VA
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							fkwmin = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr;		// W
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							fkwmax = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr;		// W
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							fkwavg = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr;		// W
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							fkvarmin = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr;	// VAR
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							fkvarmax = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr; // VAR
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							fkvaravg = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4)) / 1000 * phasecurrcorrval * voltcorr;	// VAR
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							pfmin = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4));
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							pfmax = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4));
							idx4 = idx + 1;
							idx = Buffer.IndexOf('\t', idx4);
							if (idx < 0)
								idx = Buffer.Length;	// file is getting truncated in some cases
							pfavg = Convert.ToSingle(Buffer.Substring(idx4, idx - idx4));

						}
						catch (Exception e)
						{
							Console.WriteLine(e.ToString());
						}

						// Advances to the next data line, applying any interval settings met on
						// the way; a null Buffer at the end of the file stops the outer loop after
						// the current record is stored.
						do
						{
							Buffer = str.ReadLine();
							if (Buffer == null)
								break;
							Buffer = Buffer.Trim();
							if (Buffer != "")
							{
								if (Buffer[0] == ',')
								{
									if (Buffer.StartsWith(",,LogInterval:"))
									{
										m_LogInterval = Convert.ToInt32(Buffer.Substring(Buffer.IndexOf(':') + 1));
									}
									continue;
								}
								idx = Buffer.IndexOf('\t');
								if (idx > 0)
									break;
							}
						} while (true);
					}	// if (csvdt.Subtract(PreviousTime).TotalSeconds <= 0)

					if (!writefakerec || fkvamin != float.MaxValue)
					{
						var ple = new PowerLogEnt();

						ple.dt = LogDateTime;
						ple.kvamin = fkvamin;
						ple.kvamax = fkvamax;
						ple.kvaavg = fkvaavg;
						ple.kwmin = fkwmin;
						ple.kwmax = fkwmax;
						ple.kwavg = fkwavg;
						ple.kvarmin = fkvarmin;
						ple.kvarmax = fkvarmax;
						ple.kvaravg = fkvaravg;
						ple.logdur = logdur;

						if (pfavg > 0.4f)
						{
							ple.pfmin = pfmin;
							ple.pfmax = pfmax;
							ple.pfavg = pfavg;
						}
						else
						{
							ple.pfmin = float.MaxValue;
							ple.pfmax = float.MaxValue;
							ple.pfavg = float.MaxValue;
						}
						m_PowerTable[chnum - 1].Add(ple);

						m_NoData = false;
					}

					writefakerec = (fkvamin == float.MaxValue);
					if (writefakerec)
						PreviousTime = csvdt;
					else
						PreviousTime = PreviousTime.AddSeconds(m_LogInterval);
					// Pulls the slot back when it is more than one interval ahead of the line just
					// handled, as in ImportBinary.
					if (PreviousTime.Subtract(csvdt).TotalSeconds > m_LogInterval)
					{
						PreviousTime = csvdt;
					}
					MainForm.Get().StatusDialog.SetProgress((int)((float)str.BaseStream.Position / (float)str.BaseStream.Length * 100f));

					if (Buffer == null)
					{
						AtEndOfStream = true;
					}
				}
				return true;
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("File I/O Exception: " + e.Message);
			}
			catch (FormatException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Error reading file: " + fname + "\n\n" + e.Message);
			}
			finally
			{
				if (str != null)
				{
					str.Close();
					str.Dispose();
				}
			}
			// Reached after an I/O or format error has been reported; records stored before the
			// error stay in the table.
			return true;
		}
		//**************
		public bool NoData()
		{
			// True until an import stores at least one record.
			return m_NoData;
		}
		//**************
		private void ComputeTotalPower()
		{
			// Phase records are paired by position, not by time, over the shortest of the four
			// lists, so an empty channel-4 list leaves every total empty; each total takes channel
			// 1's timestamp.
			int cnt = m_PowerTable[0].Count;
			if (cnt > m_PowerTable[1].Count)
				cnt = m_PowerTable[1].Count;
			if (cnt > m_PowerTable[2].Count)
				cnt = m_PowerTable[2].Count;
			if (cnt > m_PowerTable[3].Count)
				cnt = m_PowerTable[3].Count;
			m_Totaldt = new DateTime[cnt];
			m_Totalkva = new float[cnt];
			m_Totalkw = new float[cnt];
			m_Totalkvar = new float[cnt];
			m_Totalpf = new float[cnt];
			for (int i = 0 ; i < 2 ; i++)
			{
				m_Totalkwh[i] = new float[cnt];
				m_Totalkvah[i] = new float[cnt];
				m_Totalkvarh[i] = new float[cnt];
			}

			// A total is missing when any of the three line values is missing; otherwise it is
			// their sum, and PF is total KW over total KVA. Example: KW of 10 + 12 + 8 = 30 and
			// KVA of 12 + 14 + 10 = 36 give a PF of 0.833.
			for (int i = 0 ; i < cnt ; i++)
			{
				m_Totaldt[i] = m_PowerTable[0][i].dt;
				if (m_PowerTable[0][i].kvaavg == float.MaxValue ||
					m_PowerTable[1][i].kvaavg == float.MaxValue ||
					m_PowerTable[2][i].kvaavg == float.MaxValue)
					m_Totalkva[i] = float.MaxValue;
				else
					m_Totalkva[i] = m_PowerTable[0][i].kvaavg +
						m_PowerTable[1][i].kvaavg +
						m_PowerTable[2][i].kvaavg;

				if (m_PowerTable[0][i].kwavg == float.MaxValue ||
					m_PowerTable[1][i].kwavg == float.MaxValue ||
					m_PowerTable[2][i].kwavg == float.MaxValue)
					m_Totalkw[i] = float.MaxValue;
				else
					m_Totalkw[i] = m_PowerTable[0][i].kwavg +
						m_PowerTable[1][i].kwavg +
						m_PowerTable[2][i].kwavg;

				if (m_PowerTable[0][i].kvaravg == float.MaxValue ||
					m_PowerTable[1][i].kvaravg == float.MaxValue ||
					m_PowerTable[2][i].kvaravg == float.MaxValue)
					m_Totalkvar[i] = float.MaxValue;
				else
					m_Totalkvar[i] = m_PowerTable[0][i].kvaravg +
						m_PowerTable[1][i].kvaravg +
						m_PowerTable[2][i].kvaravg;

				if (m_Totalkw[i] == float.MaxValue ||
					m_Totalkva[i] == float.MaxValue)
					m_Totalpf[i] = float.MaxValue;
				else
					m_Totalpf[i] = m_Totalkw[i] / m_Totalkva[i];
			}

			// Energy for a record is its average power times its duration in hours, so 30 KW over
			// 900 s is 30 × 0.25 = 7.5 KWH. Index 1 uses channel 4's averages when that channel
			// has data, and a missing total leaves its energy at 0.
			for (int i = 0 ; i < cnt ; i++)
			{
				m_Totalkwh[0][i] = 0;
				m_Totalkwh[1][i] = 0;
				if (m_Totalkw[i] != float.MaxValue)
				{
					// The duration comes from channel 1's record for all four channels.
					m_Totalkwh[0][i] = m_Totalkw[i] * (m_PowerTable[0][i].logdur / 3600f);
					if (m_PowerTable[3].Count > 0)
						m_Totalkwh[1][i] = m_PowerTable[3][i].kwavg * (m_PowerTable[0][i].logdur / 3600f);
				}
				if (m_Totalkva[i] != float.MaxValue)
				{
					m_Totalkvah[0][i] = m_Totalkva[i] * (m_PowerTable[0][i].logdur / 3600f);
					if (m_PowerTable[3].Count > 0)
						m_Totalkvah[1][i] = m_PowerTable[3][i].kvaavg * (m_PowerTable[0][i].logdur / 3600f);
				}
				m_Totalkvarh[0][i] = 0;
				m_Totalkvarh[1][i] = 0;
				if (m_Totalkvar[i] != float.MaxValue)
				{
					m_Totalkvarh[0][i] = m_Totalkvar[i] * (m_PowerTable[0][i].logdur / 3600f);
					if (m_PowerTable[3].Count > 0)
						m_Totalkvarh[1][i] = m_PowerTable[3][i].kvaravg * (m_PowerTable[0][i].logdur / 3600f);
				}
			}
		}
		//**************
		private void ComputeTotalDemand(ChartCfg chartcfg)
		{
			// Spreads per-record energy over fixed demand intervals starting at dtstart. It walks
			// the record timeline and the demand timeline together, like a merge. Each step takes
			// the overlap of the current record span and demand span, adds the record's share to
			// that interval, then advances whichever span ended first, or both. Callers run it
			// only when demandint is above zero, since it divides by the interval.
			DateTime curr = chartcfg.dtstart;
			int demand_secs = chartcfg.demandint;
			TimeSpan difft = chartcfg.dtend.Subtract(chartcfg.dtstart);
			// Counts the whole intervals in the range, dropping a partial last interval;
			// m_Demanddt[k] holds the end of interval k, which is dtstart plus (k + 1) intervals.
			int sz = (int)(difft.TotalSeconds / demand_secs);
			m_Demanddt = new DateTime[sz];
			m_TotalDemandKW = new float[sz];
			m_TotalDemandKVA = new float[sz];
			if (sz == 0 || m_Totaldt.Length == 0)
				return;
			for (int arrayidx = 0 ; arrayidx < sz ; arrayidx++)
			{
				curr = curr.AddSeconds(demand_secs);
				m_Demanddt[arrayidx] = curr;
				m_TotalDemandKW[arrayidx] = 0;
				m_TotalDemandKVA[arrayidx] = 0;
			}

			int nextdemandidx = 0;
			if (chartcfg.dtstart >= m_Demanddt[0])
			{
				difft = m_Demanddt[0].Subtract(chartcfg.dtstart);
				nextdemandidx = (int)difft.TotalSeconds / demand_secs;
			}

			int nextpowidx = 0;
			// The walk starts at the first total record at or after dtstart, or at record 0 when
			// none qualifies.
			for (int i = 0 ; i < m_Totaldt.Length ; i++)
			{
				if (m_Totaldt[i] >= chartcfg.dtstart)
				{
					nextpowidx = i;
					break;
				}
			}
			// Every record is taken to cover the duration of channel 1's record at the start
			// index, ending at its own timestamp.
			int log_int = m_PowerTable[0][nextpowidx].logdur;
			DateTime prevpowertime = m_Totaldt[nextpowidx].AddSeconds(-log_int);
			DateTime currpowertime = m_Totaldt[nextpowidx];
			DateTime prevdemtime = m_Demanddt[nextdemandidx].AddSeconds(-demand_secs);
			DateTime currdemtime = m_Demanddt[nextdemandidx];

			chartcfg.peakdemandkw = 0;
			chartcfg.peakdemandkva = 0;

			float killowatts = 0;
			float killovoltamps = 0;

			// Single-phase demand reads the channel-4 energy arrays.
			int pwridx = 0;
			if (m_SinglePhase)
				pwridx = 1;
			do
			{
				killowatts = m_Totalkwh[pwridx][nextpowidx];
				killovoltamps = m_Totalkvah[pwridx][nextpowidx];

				// The overlap runs from the later of the two span starts to the earlier of the two
				// span ends.
				DateTime start;
				if (prevpowertime < prevdemtime)
					start = prevdemtime;
				else
					start = prevpowertime;

				DateTime end;
				if (currpowertime > currdemtime)
					end = currdemtime;
				else
					end = currpowertime;

				difft = end.Subtract(start);
				if (difft.TotalSeconds > 0)
				{
					// Energy times overlap over record length gives the energy inside the
					// interval, and multiplying by 3600 over the interval length turns it into
					// average power. Example with a 900 s demand interval and 300 s records of 2.5
					// KWH: each record adds 2.5 × 300 / 300 × 3600 / 900 = 10, so three records
					// give 30 KW.
					m_TotalDemandKW[nextdemandidx] += killowatts * (float)difft.TotalSeconds / log_int * 3600f / demand_secs;
					// The peak keeps the largest magnitude so far, together with the interval's
					// end time; because intervals are still filling, it is compared after each
					// addition.
					if (Math.Abs(m_TotalDemandKW[nextdemandidx]) > Math.Abs(chartcfg.peakdemandkw))
					{
						chartcfg.peakdemandkw = m_TotalDemandKW[nextdemandidx];
						chartcfg.peakdemandkwdt = currdemtime;
					}

					m_TotalDemandKVA[nextdemandidx] += killovoltamps * (float)difft.TotalSeconds / log_int * 3600f / demand_secs;
					if (Math.Abs(m_TotalDemandKVA[nextdemandidx]) > Math.Abs(chartcfg.peakdemandkva))
					{
						chartcfg.peakdemandkva = m_TotalDemandKVA[nextdemandidx];
						chartcfg.peakdemandkvadt = currdemtime;
					}
				}

				// Both timelines may advance in one step when their spans end together, and the
				// walk stops when either timeline runs out.
				if (end == currpowertime)
				{
					nextpowidx++;
					if (nextpowidx >= m_Totaldt.Length)
						break;
					prevpowertime = m_Totaldt[nextpowidx].AddSeconds(-log_int);
					currpowertime = m_Totaldt[nextpowidx];
				}
				if (end == currdemtime)
				{
					nextdemandidx++;
					if (nextdemandidx >= m_Demanddt.Length)
						break;
					prevdemtime = m_Demanddt[nextdemandidx].AddSeconds(-demand_secs);
					currdemtime = m_Demanddt[nextdemandidx];
				}
			} while (true);
		}
		//**************
		public void RefreshOnLoadConfig()
		{
			// Reloads the definitions after the configuration changes; it keeps the chart the user
			// had selected when that name still exists and otherwise selects the first chart.
			LoadPowerCharts();
			UpdateRangeLists();
			string savetitle = cmbPowerCharts.Text;
			FillPowerChartsListBox();
			if (m_PowerCharts.Count > 0)
			{
				bool found = false;
				for (int i = 0 ; i < m_PowerCharts.Count ; i++)
				{
					if (m_PowerCharts[i].name == savetitle)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					cmbPowerCharts.SelectedItem = m_PowerCharts[0].name;
				}
				else
					cmbPowerCharts.SelectedItem = savetitle;
			}
		}
		//**************
		private void UpdateRangeLists()
		{
			// Pulls the stored range lists into the three fields that FillChart() hands to the
			// range menu.
			m_YAxisRangeMenu.GetRangeList(ref m_PowerRangeList);
			m_YAxisRangeMenu.GetRangeList(ref m_PFRangeList);
			m_YAxisRangeMenu.GetRangeList(ref m_EnergyRangeList);
		}		
		//**************
		public bool Import()
		{
			// The order matters: definitions first, then data and totals, then annotations and
			// range lists; drawing waits for FillForm.
			LoadPowerCharts();
			ImportData();
			m_c1Chart1Annot.Load(AnnotationFile.ChartID.Power);
			UpdateRangeLists();
			return true;
		}
		//**************
		public bool ImportData()
		{
			string sitepath = SitePanel.GetSitePath();
			m_NoData = true;
			for (int i = 1 ; i <= 4 ; i++)
			{
				m_PowerTable[i - 1] = new List<PowerLogEnt>();
				int fileno = i;
				if (m_DeltaPower && fileno != 4)
					fileno += 4;
				string fname = sitepath + "\\PowerC" + fileno.ToString() + ".Log";
				if (File.Exists(fname))
				{
					ImportASCII(fname, i);
				}
				else
				{
					fname = sitepath + "\\PowerC" + fileno.ToString() + ".lgd";
					if (File.Exists(fname))
						ImportBinary(fname, i);
					else if (MainForm.m_InHouse)
					{
						string msg = "Power Log file is missing:\n\n" + fname;
						Utils.MessageBoxShow(this, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			// Totals are skipped after a cancel, which leaves the total arrays from any earlier
			// import in place.
			if (!MainForm.Get().StatusDialog.Canceled())
				ComputeTotalPower();

			return true;
		}
		//**************
		private bool GetStartEndBinary(string fname)
		{
			// Reads the header, then lets RMSVolts find the first and last record times and write
			// them into StartDate and EndDate.
			Stream fs = null;
			BinaryReader br = null;

			try
			{
				fs = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (fs == null)
					return false;
				br = new BinaryReader(fs);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if (br != null)
					br.Close();
				if (fs != null)
					fs.Close();
				MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			if (ReadBinaryHeader(br) < 0)
			{
				br.Close();
				fs.Close();
				MessageBox.Show("Error reading file: " + fname);
				return false;
			}

			bool res = RMSVolts.GetStartEndBinary(br, LOG_ENTRY_SIZE, ref StartDate, ref EndDate);
			br.Close();
			fs.Close();
			return res;
		}
		//**************
		private bool GetStartEndASCII(string fname)
		{
			// Returns false when the file cannot be read.
			StreamReader str = null;

			try
			{
				str = new StreamReader(fname);
				return RMSVolts.GetStartEndASCII(str, ref StartDate, ref EndDate);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("File I/O Exception: " + e.Message);
			}
			finally
			{
				if (str != null)
				{
					str.Close();
					str.Dispose();
				}
			}
			return false;
		}
		//**************
		private bool GetStartEnd()
		{
			// The time range always comes from channel 1's file, text first and then binary. Both
			// dates are reset to their sentinels first, so a failure leaves StartDate at MaxValue
			// and blocks drawing.
			int chnum = 1;
			string fname = SitePanel.GetSitePath() + "\\PowerC" + chnum.ToString() + ".log";
			StartDate = DateTime.MaxValue;
			EndDate = DateTime.MinValue;

			if (File.Exists(fname))
			{
				return GetStartEndASCII(fname);
			}
			else
			{
				fname = SitePanel.GetSitePath() + "\\PowerC" + chnum.ToString() + ".lgd";
				if (File.Exists(fname))
					return GetStartEndBinary(fname);
			}
			return false;
		}
		//**************
		public void NewSite()
		{
			// Clears the chart, the date list and the range, and resets the zoom history to a
			// single unzoomed entry, ready for a new site's import.
			m_NoData = true;
			c1Chart1.DataSource = null;
			listBox1.Items.Clear();
			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
			c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
			StartDate = DateTime.MaxValue;
			EndDate = DateTime.MinValue;
			m_ZoomStart = DateTime.MinValue;
			m_ZoomEnd = DateTime.MaxValue;
			ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
		}
		//**************
		private void DoLegendLoc()
		{
			// Centers the legend under the chart area.
			c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width)/2, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);
		}
		//**************
		private bool m_ChartSizeImage = false;
		private float m_ChartSizeHoriz = 0;
		private float m_ChartSizeVert = 0;
		/// <summary>
		/// Lays out every control on each paint. The chart panel fills the client area left of the
		/// side column and above the zoom group, unless a fixed chart size or a scripted image size
		/// in inches applies. The side-column controls are stacked downward from groupBox1 with
		/// 8-pixel gaps.
		/// </summary>
		private void DrawForm()
		{
			MainForm.Get().CheckForNewConfig();

			Rectangle dispRect = DisplayRectangle;
			Rectangle clientRect = ClientRectangle;

			// The defaults leave 24 pixels of vertical and 36 pixels of horizontal margin around
			// the panel.
			int ht1 = clientRect.Height - grpZoomSettings.Height - 24;
			int wd1 = clientRect.Width - groupBox1.Width - 36;

			if (m_ChartSizeImage)
			{
				ChartSizeDialog.InchToPixels(m_ChartSizeHoriz, m_ChartSizeVert, MainForm.m_ChartSizeDef, ref wd1, ref ht1);
			}
			else
			{
				if (!MainForm.m_ChartSizeFull)
				{
					ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref wd1, ref ht1);
				}
			}

			// The height the side column needs; in full-size mode the panel is never made shorter
			// than this nor narrower than the zoom group.
			int ht2 = groupBox1.Height
				+ 8
				+ label2.Height
				+ 2
				+ listBox1.Height
				+ 8
				+ butExport.Height
				+ 8
				+ butResetZoom.Height
				+ 8
				;

			if (MainForm.m_ChartSizeFull && !m_ChartSizeImage)
			{
				int wd2 = grpZoomSettings.Width;

				if (ht1 < ht2)
					ht1 = ht2;
				if (wd1 < wd2)
					wd1 = wd2;
			}

			panel1.Location = new Point(dispRect.X + 12, dispRect.Top + 8);
			panel1.Size = new Size(wd1, ht1);

			label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
			labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);

			labEnergyNote1.Location = new Point(panel1.Width-labEnergyNote1.Width-12, 8);
			labEnergyNote2.Location = new Point(panel1.Width-labEnergyNote2.Width-12, labEnergyNote1.Location.Y + labEnergyNote1.Height + 2);
			labEnergyNote3.Location = new Point(panel1.Width-labEnergyNote3.Width-12, labEnergyNote2.Location.Y + labEnergyNote2.Height + 2);
			labEnergyNote4.Location = new Point(panel1.Width-labEnergyNote4.Width-12, labEnergyNote3.Location.Y + labEnergyNote3.Height + 2);

			labDemandNote1.Location = new Point(12, 8);
			labDemandNote2.Location = new Point(12, labDemandNote1.Location.Y + labDemandNote1.Height + 2);
			labDemandNote3.Location = new Point(12, labDemandNote2.Location.Y + labDemandNote2.Height + 2);
			labPowerSource.Location = new Point(5, c1Chart1.Location.Y + c1Chart1.Size.Height - labPowerSource.Height - 5);

			c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
			c1Chart1.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart1.Location.Y - 2);

			c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
			c1Chart1.ChartArea.Location = new Point(0, 0);
			c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
			DoLegendLoc();

			// Tick spacing depends on the chart's current size, so it is recomputed after the
			// chart area is resized.
			Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
			Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY2);
			Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);

			groupBox1.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
			label2.Location = new Point(groupBox1.Location.X, groupBox1.Location.Y + groupBox1.Height + 8);
			listBox1.Location = new Point(groupBox1.Location.X, label2.Location.Y + label2.Height + 2);

			butZoomBack.Location = new Point(groupBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
			butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width, butZoomBack.Location.Y);
			butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width, butZoomBack.Location.Y);

			butExport.Location = new Point(butResetZoom.Location.X, butResetZoom.Location.Y + butResetZoom.Height + 8);
			butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2, butExport.Location.Y + butExport.Height + 8);
			int ypos = butCapture.Location.Y + butCapture.Height + 8;
			// The print button is shown and placed only in in-house mode; otherwise the demand
			// group moves up into its place.
			butPrint.Visible = MainForm.m_InHouse;
			if (MainForm.m_InHouse)
			{
				butPrint.Location = new Point(butResetZoom.Location.X, ypos);
				ypos = ypos + butPrint.Height + 8;
			}

			grpDemandInt.Location = new Point(groupBox1.Location.X, ypos);
			grpKWHRate.Location = new Point(grpDemandInt.Location.X, grpDemandInt.Location.Y + grpDemandInt.Height + 8);

			int grpZoomWidth = grpZoomSettings.Width;
			grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - grpZoomWidth) / 2, panel1.Location.Y + panel1.Height + 8);
		}
		//**************
		private string XLateTableField(string str)
		{
			// A bare "PF" after the line prefix, as in "L1 PF", means the average power factor.
			if (str == "PF")
				return "PF Avg";
			return str;
		}
		//**************
		private void CompVal(float val, DateTime dtval, ref DateTime cmpdt,
			int cmpsecs, ref List<DateTime> datevals,
			ref List<float> powvals,
			ref float powmin, ref float powmax, ref DateTime dtpowmin, ref DateTime dtpowmax)
		{
			// Thins a series by keeping the minimum and maximum of each time bucket of cmpsecs
			// seconds, written in time order so peaks survive. A value at or past the bucket end
			// cmpdt closes the bucket, counts toward it, and starts the next bucket cmpsecs after
			// it. A missing value (float.MaxValue) flushes any open bucket and is then written
			// itself, which keeps gaps visible. Callers pass float.MaxValue once more after the
			// last value to flush the tail.
			bool addrec = false;

			if (val == float.MaxValue)
			{
				if (powmin != float.MaxValue)
				{
					if (dtpowmin < dtpowmax)
					{
						datevals.Add(dtpowmin);
						powvals.Add(powmin);
						datevals.Add(dtpowmax);
						powvals.Add(powmax);
					}
					else
					{
						datevals.Add(dtpowmax);
						powvals.Add(powmax);
						datevals.Add(dtpowmin);
						powvals.Add(powmin);
					}
				}
				datevals.Add(dtval);
				powvals.Add(val);
				addrec = true;
			}
			else
			{
				if (val < powmin)
				{
					powmin = val;
					dtpowmin = dtval;
				}
				if (val > powmax)
				{
					powmax = val;
					dtpowmax = dtval;
				}
				// Trace with a 60 s bucket: 5 at 0 s is written at once because cmpdt starts at
				// MinValue, while 7 at 20 s and 3 at 40 s wait. Then 6 at 60 s closes the bucket
				// and writes 7 at 20 s followed by 3 at 40 s; the 6 itself is neither the min nor
				// the max and is not kept.
				if (dtval.CompareTo(cmpdt) >= 0)
				{
					if (dtpowmin < dtpowmax)
					{
						datevals.Add(dtpowmin);
						powvals.Add(powmin);
						datevals.Add(dtpowmax);
						powvals.Add(powmax);
					}
					else
					{
						datevals.Add(dtpowmax);
						powvals.Add(powmax);
						datevals.Add(dtpowmin);
						powvals.Add(powmin);
					}
					addrec = true;
				}
			}
			if (addrec)
			{
				cmpdt = dtval.AddSeconds(cmpsecs);
				powmin = float.MaxValue;
				powmax = float.MinValue;
			}
		}
		//**************
		private int GetPowerFieldID(string logtype)
		{
			// Maps a field label to the index used by GetPowerField; an unknown label gives 0, for
			// which GetPowerField returns 0.
			if (logtype == "KVA Min")
				return 1;
			if (logtype == "KVA Max")
				return 2;
			if (logtype == "KVA Avg")
				return 3;
			if (logtype == "KW Min")
				return 4;
			if (logtype == "KW Max")
				return 5;
			if (logtype == "KW Avg")
				return 6;
			if (logtype == "KVAR Min")
				return 7;
			if (logtype == "KVAR Max")
				return 8;
			if (logtype == "KVAR Avg")
				return 9;
			if (logtype == "PF Min")
				return 10;
			if (logtype == "PF Max")
				return 11;
			if (logtype == "PF Avg")
				return 12;
			return 0;
		}
		//**************
		private float GetPowerField(PowerLogEnt ple, int fieldid)
		{
			float retval = 0;

			switch (fieldid)
			{
				case 1:
					retval = ple.kvamin;
					break;
				case 2:
					retval = ple.kvamax;
					break;
				case 3:
					retval = ple.kvaavg;
					break;
				case 4:
					retval = ple.kwmin;
					break;
				case 5:
					retval = ple.kwmax;
					break;
				case 6:
					retval = ple.kwavg;
					break;
				case 7:
					retval = ple.kvarmin;
					break;
				case 8:
					retval = ple.kvarmax;
					break;
				case 9:
					retval = ple.kvaravg;
					break;
				case 10:
					retval = ple.pfmin;
					break;
				case 11:
					retval = ple.pfmax;
					break;
				case 12:
					retval = ple.pfavg;
					break;
			}
			return retval;
		}
		//**************
		private void FillEnergyNotes(ChartCfg chartcfg)
		{
			// Shows one label per note, in order, and hides the labels left over.
			for (int i = 0 ; i < m_EnergyNoteLabels.Length ; i++)
			{
				if (chartcfg.energynotes.Count > i)
				{
					m_EnergyNoteLabels[i].Visible = true;
					m_EnergyNoteLabels[i].Text = chartcfg.energynotes[i];
				}
				else
					m_EnergyNoteLabels[i].Visible = false;
			}
		}
		//**************
		private void FillDemandNotes(ChartCfg chartcfg)
		{
			for (int i = 0 ; i < m_DemandNoteLabels.Length ; i++)
			{
				if (chartcfg.demandnotes.Count > i)
				{
					m_DemandNoteLabels[i].Visible = true;
					m_DemandNoteLabels[i].Text = chartcfg.demandnotes[i];
				}
				else
					m_DemandNoteLabels[i].Visible = false;
			}
		}
		//**************
		private bool ValidSinglePhaseChan(DataSeriesType plt)
		{
			// only totals and L1 are valid
			string ch = plt.logtype;
			// Accepts totals and series whose label starts with "L1", so L2 and L3 series are
			// skipped in single-phase charts.
			string ch2 = ch.Substring(0, 2);
			string ch4 = ch.Substring(3);
			if (ch == "Total Demand(KW)" ||
				ch == "Total Demand(KVA)" ||
				ch.Substring(0, 5) == "Total")
				return true;

			if (ch2 != "L1")
				return false;

			return true;
		}
		//**************
		private void GetPowerLog(DataSeriesType ds, ChartCfg chartcfg, ref DateTime[] datevalsarr, ref float[] powvalsarr)
		{
			// returns DateTime and power(kw, pf)

			string ch = ds.logtype;
			// Fills datevalsarr and powvalsarr for one series over chartcfg's range and widens
			// chartcfg's axis extremes. Demand series come straight from the demand arrays and
			// "Total" series from the total arrays. Line series come from m_PowerTable, with the
			// channel taken from the "L1", "L2" or "L3" prefix and the field from the text after
			// the first three characters; "L2 KW Max" gives field 5 of channel index 1.
			string ch2 = ch.Substring(0, 2);
			string ch4 = ch.Substring(3);

			TimeSpan difft = new TimeSpan();
			difft = chartcfg.dtend.Subtract(chartcfg.dtstart);
			// The bucket length for CompVal is about an 800th of the range and at least 1 s; one
			// day gives 86400 / 800 = 108 s.
			int outsz = (int)difft.TotalSeconds / 800;
			if (outsz < 1)
				outsz = 1;

			float powmin = float.MaxValue;
			DateTime dtpowmin = DateTime.MaxValue;
			float powmax = float.MinValue;
			DateTime dtpowmax = DateTime.MaxValue;
			DateTime cmpdt = DateTime.MinValue;

			List<DateTime> datevals = new List<DateTime>();
			List<float> powvals = new List<float>();

			bool islineval = false;

			if (ch.StartsWith("Total Demand"))
			{
				datevalsarr = new DateTime[0];
				powvalsarr = new float[0];
				if (chartcfg.demandint > 0)
				{
					// The demand arrays are returned as they are, neither thinned nor cut to the
					// range, since they were built for this range; with demand off, both arrays
					// stay empty.
					datevalsarr = m_Demanddt;
					if (ch == "Total Demand(KW)")
						powvalsarr = m_TotalDemandKW;
					else if (ch == "Total Demand(KVA)")
						powvalsarr = m_TotalDemandKVA;
				}
				for (int i = 0 ; i < powvalsarr.Length ; i++)
				{
					if (powvalsarr[i] > chartcfg.powerhi)
						chartcfg.powerhi = powvalsarr[i];
					if (powvalsarr[i] < chartcfg.powerlo)
						chartcfg.powerlo = powvalsarr[i];
				}
				return;
			}
			// Non-demand totals read the arrays from ComputeTotalPower, whose indexes line up with
			// m_Totaldt.
			if (ch.Substring(0, 5) == "Total")
			{
				float[] powarr;
				bool dotot = false;
				string totlab = "";
				// In single phase, the totals are channel 4's own averages, copied into a new
				// array of that channel's length.
				int pidx = m_PowerTable[3].Count;

				int pwridx = 0;
				if (m_SinglePhase)
					pwridx = 1;
				if (ch == "Total KVA")
				{
					if (m_SinglePhase)
					{
						powarr = new float[pidx];
						for (int i = 0 ; i < powarr.Length ; i++)
							powarr[i] = m_PowerTable[3][i].kvaavg;
					}
					else
						powarr = m_Totalkva;
				}
				else if (ch == "Total KW")
				{
					if (m_SinglePhase)
					{
						powarr = new float[pidx];
						for (int i = 0 ; i < powarr.Length ; i++)
							powarr[i] = m_PowerTable[3][i].kwavg;
					}
					else
						powarr = m_Totalkw;
				}
				else if (ch == "Total KVAR")
				{
					if (m_SinglePhase)
					{
						powarr = new float[pidx];
						for (int i = 0 ; i < powarr.Length ; i++)
							powarr[i] = m_PowerTable[3][i].kvaravg;
					}
					else
						powarr = m_Totalkvar;
				}
				else if (ch == "Total PF")
				{
					islineval = true;
					if (m_SinglePhase)
					{
						powarr = new float[pidx];
						for (int i = 0 ; i < powarr.Length ; i++)
							powarr[i] = m_PowerTable[3][i].pfavg;
					}
					else
						powarr = m_Totalpf;
				}
				else if (ch == "Total KWH")
				{
					// Energy series are summed as they go, so the curve shows the energy used
					// since the start of the range.
					powarr = m_Totalkwh[pwridx];
					dotot = true;
					totlab = "Total KWH: ";
				}
				else if (ch == "Total KVAH")
				{
					powarr = m_Totalkvah[pwridx];
					dotot = true;
					totlab = "Total KVAH: ";
				}
				else if (ch == "Total KVARH")
				{
					powarr = m_Totalkvarh[pwridx];
					dotot = true;
					totlab = "Total KVARH: ";
				}
				else
					return;

				float accum = 0;
				DateTime dt = DateTime.MaxValue;
				for (int i = 0 ; i < m_Totaldt.Length ; i++)
				{
					dt = m_Totaldt[i];
					if (dt >= chartcfg.dtstart && dt <= chartcfg.dtend)
					{
						float powerval = powarr[i];

						if (powerval != float.MaxValue)
						{
							if (dotot)
							{
								accum = accum + powerval;
								powerval = accum;
							}

							// Among total series, only those on the left axis widen the power
							// range, so PF or energy drawn on the right does not stretch it.
							if (ds.cgid == 0)
							{
								if (powerval < chartcfg.powerlo)
									chartcfg.powerlo = powerval;
								if (powerval > chartcfg.powerhi)
									chartcfg.powerhi = powerval;
							}
							if (islineval)
							{
								if (powerval < chartcfg.pflo)
									chartcfg.pflo = powerval;
								if (powerval > chartcfg.pfhi)
									chartcfg.pfhi = powerval;
							}
						}

						if (chartcfg.compress)
							CompVal(powerval, dt, ref cmpdt, outsz, ref datevals, ref powvals, ref powmin, ref powmax, ref dtpowmin, ref dtpowmax);
						else
						{
							datevals.Add(dt);
							powvals.Add(powerval);
						}
					}
					// Records are in time order, so the loop stops at the first one past the range
					// end.
					if (dt > chartcfg.dtend)
						break;
				}
				if (chartcfg.compress)
					CompVal(float.MaxValue, dt, ref cmpdt, outsz, ref datevals, ref powvals, ref powmin, ref powmax, ref dtpowmin, ref dtpowmax);
				// The thinned energy curve is pinned to 0 at the range start and held flat to the
				// range end.
				if (dotot && chartcfg.compress)
				{
					datevals.Insert(0, chartcfg.dtstart);
					powvals.Insert(0, 0);
					datevals.Add(chartcfg.dtend);
					powvals.Add(powvals[powvals.Count - 1]);
				}
				datevalsarr = datevals.ToArray();
				powvalsarr = powvals.ToArray();

				// When the first total series arrives, energyhi still holds the float.MaxValue
				// sentinel from FillChart, so it is replaced then (by 0 for a non-energy total).
				// After that, any larger energy sum raises it.
				if ((dotot && accum > chartcfg.energyhi) || chartcfg.energyhi == float.MaxValue)
					chartcfg.energyhi = accum;

				if (dotot)
				{
					// Adds the range total as a note. For KWH it also turns on the rate box and,
					// when the rate is above 0, adds a cost note: 1234.5 KWH at 0.12 gives "Cost:
					// $148.14 @ 0.12".
					totlab = totlab + accum.ToString(Utils.NumFmt(accum, 2));
					chartcfg.energynotes.Add(totlab);
					if (ch == "Total KWH")
					{
						chartcfg.kwhrateenable = true;
						if (chartcfg.kwhrate > 0)
						{
							float totcost = accum * chartcfg.kwhrate;
							string endlab = "Cost: $" + totcost.ToString("0.00") + " @ " + chartcfg.kwhrate.ToString("0.00");
							chartcfg.energynotes.Add(endlab);
						}
					}
				}
				return;
			}
			// Channel index 0 is the default when the prefix is none of L1, L2 or L3.
			int pwrloadr1 = 0;
			int fieldid = GetPowerFieldID(XLateTableField(ch4));

			// Fields 10 to 12 are the power-factor fields, which also widen the PF range.
			bool is_line1_val = fieldid == 10 || fieldid == 11 || fieldid == 12;
			if (m_SinglePhase)
			{
				pwrloadr1 = 3;
			}
			else
			{
				if (ch2 == "L1")
					pwrloadr1 = 0;
				else if (ch2 == "L2")
					pwrloadr1 = 1;
				else if (ch2 == "L3")
					pwrloadr1 = 2;
			}

			float val = 0;
			DateTime dtt = DateTime.MaxValue;
			for (int i = 0 ; i < m_PowerTable[pwrloadr1].Count ; i++)
			{
				dtt = m_PowerTable[pwrloadr1][i].dt;
				if (dtt >= chartcfg.dtstart && dtt <= chartcfg.dtend)
				{
					val = GetPowerField(m_PowerTable[pwrloadr1][i], fieldid);

					if (val != float.MaxValue)
					{
						if (val < chartcfg.powerlo)
							chartcfg.powerlo = val;
						if (val > chartcfg.powerhi)
							chartcfg.powerhi = val;
					}

					if (is_line1_val)
					{
						if (val < chartcfg.pflo)
							chartcfg.pflo = val;
						if (val > chartcfg.pfhi)
							chartcfg.pfhi = val;
					}

					if (chartcfg.compress)
						CompVal(val, dtt, ref cmpdt, outsz, ref datevals, ref powvals, ref powmin, ref powmax, ref dtpowmin, ref dtpowmax);
					else
					{
						datevals.Add(dtt);
						powvals.Add(val);
					}
				}
				if (dtt > chartcfg.dtend)
					break;
			}
			if (chartcfg.compress)
				CompVal(float.MaxValue, dtt, ref cmpdt, outsz, ref datevals, ref powvals, ref powmin, ref powmax, ref dtpowmin, ref dtpowmax);
			datevalsarr = datevals.ToArray();
			powvalsarr = powvals.ToArray();
		}
		//**************
		private void SetChartRange(C1Chart ch, ChartCfg chartcfg)
		{
			// Sets the Y and Y2 limits from the extremes GetPowerLog collected, or from the
			// definition's manual range when it is not automatic and GetRangeValues accepts it.
			// Energy runs from 0 to 10% above the highest sum, so 500 gives 0 to 550. The power
			// scale is set on Y only when neither PF nor energy sits there.
			if (chartcfg.energyaxis >= 0)
			{
				bool userange = false;
				var minv = (float)0d;
				var maxv = chartcfg.energyhi;
				YAxisRangeMenu.AxisRange aranges = chartcfg.powerchart.axisranges[2];
				if (!aranges.auto)
				{
					float newmin = float.MaxValue;
					float newmax = float.MinValue;
					if (YAxisRangeMenu.GetRangeValues(aranges, minv, maxv, ref newmin, ref newmax))
					{
						if (chartcfg.energyaxis == 1)
							ch.ChartArea.AxisY2.SetMinMax(newmin, newmax);
						else
							ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
					}
					else
						userange = true;
				}
				if (aranges.auto || userange)
				{
					var rng = maxv - minv;
					var nv1 = maxv + rng * .1f;
					if (chartcfg.energyaxis == 1)
						ch.ChartArea.AxisY2.SetMinMax(minv, nv1);
					else
						ch.ChartArea.AxisY.SetMinMax(minv, nv1);
				}
			}

			if (chartcfg.pfaxis >= 0)
			{
				bool userange = false;
				float minv = chartcfg.pflo;
				float maxv = chartcfg.pfhi;
				YAxisRangeMenu.AxisRange aranges = chartcfg.powerchart.axisranges[1];
				if (!aranges.auto)
				{
					float newmin = float.MaxValue;
					float newmax = float.MinValue;
					if (YAxisRangeMenu.GetRangeValues(aranges, minv, maxv, ref newmin, ref newmax))
					{
						if (chartcfg.pfaxis == 1)
							ch.ChartArea.AxisY2.SetMinMax(newmin, newmax);
						else
							ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
					}
					else
						userange = true;
				}
				if (aranges.auto || userange)
				{
					// PF values from 0.8 to 0.95 give 0 to 1.1, and values from -0.9 to 0.95 give
					// -1.1 to 1.1.
					float nv0 = 0;
					if (chartcfg.pflo < 0)
						nv0 = -1.1f;
					float nv1 = 0;
					if (chartcfg.pfhi > 0)
						nv1 = 1.1f;
					if (chartcfg.pfaxis == 1)
						ch.ChartArea.AxisY2.SetMinMax(nv0, nv1);
					else
						ch.ChartArea.AxisY.SetMinMax(nv0, nv1);
				}
			}

			if (chartcfg.pfaxis != 0 && chartcfg.energyaxis != 0)
			{
				// special processing for power scale

				bool userange = false;
				YAxisRangeMenu.AxisRange aranges = chartcfg.powerchart.axisranges[0];
				if (!aranges.auto)
				{
					float newmin = float.MaxValue;
					float newmax = float.MinValue;
					if (YAxisRangeMenu.GetRangeValues(aranges, chartcfg.powerlo, chartcfg.powerhi, ref newmin, ref newmax))
						ch.ChartArea.AxisY.SetMinMax(newmin, newmax);
					else
						userange = true;
				}
				if (aranges.auto || userange)
				{
					// Power limits are padded by 10% of the spread on each side, with the lower
					// limit held at 0 when every value is non-negative; 20 to 120 gives 10 to 130,
					// and 5 to 105 gives 0 to 115.
					float rng = chartcfg.powerhi - chartcfg.powerlo;
					float nv0 = chartcfg.powerlo - rng * .1f;
					if (nv0 < 0 && chartcfg.powerlo >= 0)
						nv0 = 0;
					float nv1 = chartcfg.powerhi + rng * .1f;
					ch.ChartArea.AxisY.SetMinMax(nv0, nv1);
				}
			}
		}
		//**************
		private void FillChart(ref C1Chart ch, ChartCfg chartcfg)
		{
			// Series and notes are cleared before the early returns, so a chart with no data or no
			// range ends up empty instead of showing old lines.
			ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
			ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();

			chartcfg.demandnotes = new List<string>();
			chartcfg.energynotes = new List<string>();

			if (StartDate == DateTime.MaxValue)
				return;
			if (m_DisableFillChart || m_NoData)
				return;

			// Demand is computed before any series is fetched because GetPowerLog returns the
			// demand arrays directly.
			if (chartcfg.demandint > 0)
				ComputeTotalDemand(chartcfg);

			SetupPowerChart(chartcfg);

			ch.BeginUpdate();

			// The extremes are reset on every fill, so a reused ChartCfg does not carry the
			// previous range into this one.
			chartcfg.powerlo = float.MaxValue;
			chartcfg.powerhi = float.MinValue;
			chartcfg.pflo = float.MaxValue;
			chartcfg.pfhi = float.MinValue;
			chartcfg.energyhi = float.MaxValue;

			DateTime[] datearr = new DateTime[0];
			float[] powarr = new float[0];

			if (chartcfg.powerchart.logs.Count > 0)
			{
				for (int i = 0 ; i < chartcfg.powerchart.logs.Count ; i++)
				{
					DataSeriesType ds = chartcfg.powerchart.logs[i];
					datearr = new DateTime[0];

					// Series with cgid -1 are not fetched, and in single phase the L2 and L3
					// series are skipped, so neither reaches the chart.
					if (!m_SinglePhase || ValidSinglePhaseChan(ds))
					{
						if (ds.cgid >= 0)
							GetPowerLog(ds, chartcfg, ref datearr, ref powarr);
					}

					if (datearr.Length != 0 && ds.cgid >= 0)
					{
						ChartDataSeries pwrseries = new ChartDataSeries();
						ChartSymbolStyle pwrsymbols = new ChartSymbolStyle();
						ChartLineStyle pwrlinestyle = new ChartLineStyle();
						pwrsymbols.Shape = SymbolShapeEnum.None;
						pwrseries.SymbolStyle = pwrsymbols;
						pwrlinestyle.Color = ds.color;
						pwrlinestyle.Thickness = 2;
						pwrseries.LineStyle = pwrlinestyle;
						pwrseries.Label = ds.logtype;
						pwrseries.Display = SeriesDisplayEnum.Show;
						ch.ChartArea.AxisY.Text = "";
						pwrseries.X.CopyDataIn(datearr);
						pwrseries.Y.CopyDataIn(powarr);
						pwrseries.LineStyle.MiterLimit = 0;		// 0 is intentional - otherwise some of the lines are too wide
						// The series goes to the chart group named by its cgid: group 0 for the
						// left axis and group 1 for the right.
						ch.ChartGroups.ChartGroupsCollection[ds.cgid].ChartData.SeriesList.Add(pwrseries);
					}
				}

				TimeSpan difft = new TimeSpan();
				DateTime xmax = chartcfg.dtend.AddSeconds(-1);
				difft = chartcfg.dtstart.Subtract(xmax);
				ch.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
				// Axis labels show seconds for ranges under five minutes, minutes for ranges under
				// a day, and dates only for longer ranges.
				if (Math.Abs(difft.TotalMinutes) < 5)
				{
					ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
				}
				else if (Math.Abs(difft.TotalDays) < 1)
				{
					ch.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
				}
				else
				{
					ch.ChartArea.AxisX.AnnoFormatString = "MM/dd";
				}

				ch.ChartArea.AxisY.Text = "";
				if (chartcfg.pfaxis == 0)
					ch.ChartArea.AxisY.Text = "Power Factor";
				else if (chartcfg.pfaxis == 1)
					ch.ChartArea.AxisY2.Text = "Power Factor";

				if (chartcfg.energyaxis == 0)
					ch.ChartArea.AxisY.Text = "Energy";
				else if (chartcfg.energyaxis == 1)
					ch.ChartArea.AxisY2.Text = "Energy";

				ch.ChartArea.AxisX.AutoMajor = true;
				ch.ChartArea.AxisX.AutoMinor = false;
				ch.ChartArea.AxisX.UnitMinor = 0;

				SetChartRange(ch, chartcfg);
			}

			Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
			Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY2);
			Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
			// The X axis is fixed to the requested range even where the data is shorter.
			double dt = chartcfg.dtstart.ToOADate();
			ch.ChartArea.AxisX.Min = dt;
			ch.ChartArea.AxisX.Min = dt;
			dt = chartcfg.dtend.ToOADate();
			ch.ChartArea.AxisX.Max = dt;
			ch.EndUpdate();

			// Demand notes are built after drawing because the peaks are known only once
			// ComputeTotalDemand has run; the interval note reads the form's m_DemandInt in
			// minutes.
			bool had_demand = false;
			for (int i = 0 ; i < chartcfg.powerchart.logs.Count ; i++)
			{
				string ch4 = chartcfg.powerchart.logs[i].logtype;
				if (ch4 == "Total Demand(KW)")
				{
					had_demand = true;
					if (chartcfg.demandint > 0)
						chartcfg.demandnotes.Add("Peak Demand(KW): " + chartcfg.peakdemandkw.ToString(Utils.NumFmt(chartcfg.peakdemandkw, 2)));
				}
				else if (ch4 == "Total Demand(KVA)")
				{
					had_demand = true;
					if (chartcfg.demandint > 0)
						chartcfg.demandnotes.Add("Peak Demand(KVA): " + chartcfg.peakdemandkva.ToString(Utils.NumFmt(chartcfg.peakdemandkva, 2)));
				}
			}
			if (had_demand)
				chartcfg.demandnotes.Add("Demand Interval: " + (m_DemandInt / 60).ToString());
		}
		//**************
		public void GetZoomStartEnd(ref DateTime dtStart, ref DateTime dtEnd)
		{
			// With no zoom, "Full Range" gives the whole log, and a date entry gives that day from
			// midnight to the next midnight.
			dtStart = m_ZoomStart;
			dtEnd = m_ZoomEnd;

			if (dtStart == DateTime.MinValue)
			{
				if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
				{
					dtStart = StartDate;
					dtEnd = EndDate;
				}
				else
				{
					dtStart = Convert.ToDateTime(listBox1.SelectedItem).Date;
					dtEnd = Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1);
				}
			}
		}
		//**************
		private void FillChart()
		{
			// Redraws c1Chart1 from the form's state. It builds a ChartCfg from the zoom range,
			// demand interval, rate and current definition, fills the chart and notes, then points
			// the range menu at the lists for whatever sits on each axis. An index past the end of
			// the list falls back to the first chart.
			if (StartDate == DateTime.MaxValue || m_DisableFillChart || m_NoData)
				return;
			if (m_PowerCharts.Count == 0)
				return;
			if (m_CurrChartIdx >= m_PowerCharts.Count)
				m_CurrChartIdx = 0;

			Cursor savecursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			DateTime zoomStart = m_ZoomStart;
			DateTime zoomEnd = m_ZoomEnd;
			GetZoomStartEnd(ref zoomStart, ref zoomEnd);
			labDate.Text = zoomStart.ToString("MMM dd, yy HH:mm") + " - " + zoomEnd.ToString("MMM dd, yy HH:mm");
			dtZoomStart.Value = zoomStart;
			dtZoomEnd.Value = zoomEnd;

			// The demand box is re-enabled only when the drawn chart has demand notes, and the
			// rate box only when it has a KWH total.
			grpDemandInt.Enabled = false;
			grpKWHRate.Enabled = false;
			ChartCfg chartcfg = new ChartCfg();
			chartcfg.dtstart = zoomStart;
			chartcfg.dtend = zoomEnd;
			chartcfg.compress = true;
			chartcfg.demandint = m_DemandInt;
			chartcfg.kwhrate = m_KWHRate;
			chartcfg.powerchart = m_PowerCharts[m_CurrChartIdx];
			FillChart(ref c1Chart1, chartcfg);
			FillDemandNotes(chartcfg);
			FillEnergyNotes(chartcfg);
			grpDemandInt.Enabled = chartcfg.demandnotes.Count > 0;
			grpKWHRate.Enabled = chartcfg.kwhrateenable;


			// The left-axis menu edits the PF or energy range when that kind of series sits on the
			// left, and the power range otherwise; the right-axis menu is active only when PF or
			// energy is on the right.
			m_YAxisRangeMenu.SetY2Active(false);
			if (chartcfg.pfaxis == 0)
				m_YAxisRangeMenu.SetValues(0, chartcfg.powerchart.axisranges[1], m_PFRangeList);
			else if (chartcfg.energyaxis == 0)
				m_YAxisRangeMenu.SetValues(0, chartcfg.powerchart.axisranges[2], m_EnergyRangeList);
			else
				m_YAxisRangeMenu.SetValues(0, chartcfg.powerchart.axisranges[0], m_PowerRangeList);

			if (chartcfg.pfaxis == 1)
			{
				m_YAxisRangeMenu.SetY2Active(true);
				m_YAxisRangeMenu.SetValues(1, chartcfg.powerchart.axisranges[1], m_PFRangeList);
			}
			else if (chartcfg.energyaxis == 1)
			{
				m_YAxisRangeMenu.SetY2Active(true);
				m_YAxisRangeMenu.SetValues(1, chartcfg.powerchart.axisranges[2], m_EnergyRangeList);
			}

			m_c1Chart1Annot.ClearLastToolTip();

			DrawForm();
			DoLegendLoc();
			this.Cursor = savecursor;
		}
		//**************
		public void FillDateListBox()
		{
			// "Full Range" comes first, then one entry per calendar day from the first log date
			// through the last; without a readable channel-1 file, only "Full Range" is listed.
			listBox1.Items.Clear();
			listBox1.Items.Add("Full Range");
			if (!GetStartEnd())
				return;
			for (DateTime day = StartDate.Date ; day <= EndDate ; day = day.AddDays(1))
			{
				listBox1.Items.Add(day.Date);
			}
		}
		//**************
		public void GetPowerChartList(ref List<string> powerchartlist)
		{
			// Returns a new list of definition names in stored order.
			powerchartlist = new List<string>();
			for (int i = 0 ; i < m_PowerCharts.Count ; i++)
			{
				powerchartlist.Add(m_PowerCharts[i].name);
			}
		}
		//**************
		private void FillPowerChartsListBox()
		{
			cmbPowerCharts.Items.Clear();
			for (int i = 0 ; i < m_PowerCharts.Count ; i++)
			{
				cmbPowerCharts.Items.Add(m_PowerCharts[i].name);
			}
		}
		//**************
		public void FillForm()
		{
			// Redraws are held off while the lists are refilled and their selections set, and then
			// one FillChart call draws the chart.
			m_DisableFillChart = true;
			FillDateListBox();
			if (listBox1.Items.Count > 0)
				listBox1.SelectedIndex = 0;
			FillPowerChartsListBox();
			if (cmbPowerCharts.Items.Count > 0)
			{
				cmbPowerCharts.SelectedIndex = 0;
				SetCurrPowerChart(cmbPowerCharts.SelectedText);
				label1.Text = m_PowerCharts[m_CurrChartIdx].title;
			}
			else
				label1.Text = "";
			m_DisableFillChart = false;
			FillChart();
		}
		//**************
		private void ReselectChart()
		{
			// Selection goes by the combo text, since the sorted combo's index need not match
			// m_PowerCharts.
			string chartName = cmbPowerCharts.Text;
			SetCurrPowerChart(chartName);
			label1.Text = m_PowerCharts[m_CurrChartIdx].title;
			FillChart();
		}

		//**************
		private void cmbPowerCharts_SelectedValueChanged(object sender, EventArgs e)
		{
			// In single phase, after drawing, one message is shown if the chart holds an L2 or L3
			// series, which FillChart left out.
			ReselectChart();

			for (int i = 0 ; i < m_PowerCharts[m_CurrChartIdx].logs.Count ; i++)
			{
				DataSeriesType plt = m_PowerCharts[m_CurrChartIdx].logs[i];
				if (m_SinglePhase)
				{
					if (!ValidSinglePhaseChan(plt))
					{
						MessageBox.Show("L2 and L3 power values are not available in Single Phase.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
			}

		}
		//**************
		private void butNewChart_Click(object sender, EventArgs e)
		{
			// The definition is created empty and given to the dialog along with the existing
			// names. If the dialog closes without a cancel, the list receives whatever newcfg then
			// holds and the configuration is saved.
			var d = new PowerChartDialog();
			var newcfg = new PowerChartsType();

			newcfg.name = "";
			newcfg.title = "";
			newcfg.logs = new List<DataSeriesType>();
			newcfg.axisranges[0] = new YAxisRangeMenu.AxisRange();
			newcfg.axisranges[1] = new YAxisRangeMenu.AxisRange();
			newcfg.axisranges[2] = new YAxisRangeMenu.AxisRange();
			d.SetPowerChart(newcfg);

			string[] powerchartnames = new string[m_PowerCharts.Count];
			for (int i = 0 ; i < m_PowerCharts.Count ; i++)
			{
				powerchartnames[i] = m_PowerCharts[i].name;
			}
			d.SetNames(powerchartnames);
			d.ShowDialog();
			MainForm.Get().CheckForNewConfig();
			if (!d.Canceled())
			{
				m_PowerCharts.Add(newcfg);
				SetCurrPowerChart(m_PowerCharts.Count - 1);
				label1.Text = m_PowerCharts[m_CurrChartIdx].title;
				FillPowerChartsListBox();
				// set combobox to the chart you were on
				cmbPowerCharts.SelectedItem = newcfg.name;
				SavePowerCharts();
			}

		}
		//**************
		private void butEditChart_Click(object sender, EventArgs e)
		{
			// Edits a copy whose series list is new but whose series objects and axis ranges are
			// shared with the stored definition. The copy replaces the entry found under the old
			// name, so a renamed chart keeps its position.
			string savepowerchart = cmbPowerCharts.Text;
			if (savepowerchart == "")
			{
				MessageBox.Show("First select a chart to edit.");
				return;
			}

			var d = new PowerChartDialog();
			string oldpowerchartname = m_PowerCharts[m_CurrChartIdx].name;
			// The array keeps a slot for every chart, but the edited chart's own name is left out
			// so it does not count against itself.
			string[] powerchartnames = new string[m_PowerCharts.Count];
			for (int i = 0 ; i < m_PowerCharts.Count ; i++)
			{
				if (m_PowerCharts[i].name != savepowerchart)
					powerchartnames[i] = m_PowerCharts[i].name;
			}

			var ucfg = new PowerChartsType();
			ucfg.name = m_PowerCharts[m_CurrChartIdx].name;
			ucfg.title = m_PowerCharts[m_CurrChartIdx].title;
			ucfg.logs = new List<DataSeriesType>();
			for (int i = 0 ; i < m_PowerCharts[m_CurrChartIdx].logs.Count ; i++)
				ucfg.logs.Add(m_PowerCharts[m_CurrChartIdx].logs[i]);
			ucfg.axisranges = m_PowerCharts[m_CurrChartIdx].axisranges;
			d.SetPowerChart(ucfg);

			d.SetNames(powerchartnames);
			d.ShowDialog();
			MainForm.Get().CheckForNewConfig();
			if (!d.Canceled())
			{
				int idx = -1;
				for (int i = 0 ; i < m_PowerCharts.Count ; i++)
				{
					if (m_PowerCharts[i].name == oldpowerchartname)
					{
						idx = i;
						break;
					}
				}
				if (idx < 0)
					m_PowerCharts.Add(ucfg);
				else
					m_PowerCharts[idx] = ucfg;

				SetCurrPowerChart(ucfg.name);
				label1.Text = m_PowerCharts[m_CurrChartIdx].title;
				FillPowerChartsListBox();
				// set combobox to the chart you were on
				cmbPowerCharts.SelectedItem = ucfg.name;
				SavePowerCharts();
			}
		}
		//**************
		private void butDeleteChart_Click(object sender, EventArgs e)
		{
			// Removes the named definition after confirmation, saves the configuration and selects
			// the first remaining chart.
			string savepowerchart = cmbPowerCharts.Text;
			if (MessageBox.Show("Do you want to remove " + savepowerchart + " from\nyour list of charts?", "Delete Chart", MessageBoxButtons.YesNo) == DialogResult.No)
				return;

			int idx;
			for (idx = 0 ; idx < m_PowerCharts.Count ; idx++)
			{
				if (m_PowerCharts[idx].name == savepowerchart)
				{
					m_PowerCharts.RemoveAt(idx);
					SavePowerCharts();
					FillPowerChartsListBox();
					if (cmbPowerCharts.Items.Count > 0)
					{
						cmbPowerCharts.SelectedIndex = 0;
						SetCurrPowerChart(cmbPowerCharts.SelectedText);
					}
				}
			}

		}
		//**************
		private void NewPower_Paint(object sender, PaintEventArgs e)
		{
			// Layout is redone on every paint, and resizing or scrolling invalidates the form to
			// trigger it.
			DrawForm();
		}
		//**************
		private void NewPower_Resize(object sender, EventArgs e)
		{
			this.Invalidate(true);
		}
		//**************
		private void NewPower_Scroll(object sender, ScrollEventArgs e)
		{
			this.Invalidate(true);
		}
		//**************
		private void NewPower_VisibleChanged(object sender, EventArgs e)
		{
		}
		//**************
		private void listBox1_SelectedValueChanged(object sender, EventArgs e)
		{
			// Choosing "Full Range" clears any zoom. Choosing a day while zoomed keeps the zoom's
			// time of day and width, so 08:00 to 10:00 on one day becomes 08:00 to 10:00 on the
			// new day.
			if (listBox1.SelectedIndex != -1)
			{
				if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
				{
					if (m_ZoomStart != DateTime.MinValue)
					{
						ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
					}
				}
				else
				{
					if (m_ZoomStart != DateTime.MinValue)
					{
						DateTime newdate = Convert.ToDateTime(listBox1.SelectedItem).Date;
						TimeSpan difft;
						difft = new TimeSpan();
						difft = m_ZoomEnd.Subtract(m_ZoomStart);
						m_ZoomStart = newdate.Add(m_ZoomStart.TimeOfDay);
						m_ZoomEnd = m_ZoomStart.Add(difft);
					}
				}
				FillChart();
			}
		}
		//**************
		private void RefreshZoomButtons()
		{
			// Enables each zoom button from the history position: forward when later entries
			// exist, back when not at the first entry, and reset when there is more than one
			// entry.
			butZoomForward.Enabled = (ZoomIdx < (ZoomList.Count - 1));
			butResetZoom.Enabled = (ZoomList.Count > 1);
			butZoomBack.Enabled = ZoomIdx > 0;
		}
		//**************
		private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
		{
			// Writes a range at history position idx: past the end it appends, and otherwise it
			// overwrites the entry and drops all later ones. With entries full, A and B, calling
			// with idx 1 and C leaves full and C.
			ZoomIdx = idx;
			if (ZoomIdx >= ZoomList.Count)
			{
				ZoomLoc z = new ZoomLoc();
				z.start = dtstart;
				z.end = dtend;
				ZoomList.Add(z);
			}
			else
			{
				ZoomList[ZoomIdx].start = dtstart;
				ZoomList[ZoomIdx].end = dtend;
				int delcnt = ZoomList.Count - ZoomIdx - 1;
				if (delcnt > 0)
					ZoomList.RemoveRange(ZoomIdx + 1, delcnt);
			}
			m_ZoomStart = dtstart;
			m_ZoomEnd = dtend;
			RefreshZoomButtons();
		}
		//**************
		private void butZoomBack_Click(object sender, EventArgs e)
		{
			// In full-range mode the stored range is restored. With a day selected, the stored
			// time of day and width are moved onto that day, with the unzoomed entry giving
			// midnight and 24 hours.
			if (ZoomIdx == 0)
				return;
			ZoomIdx--;
			if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
			{
				m_ZoomStart = ZoomList[ZoomIdx].start;
				m_ZoomEnd = ZoomList[ZoomIdx].end;
			}
			else
			{
				DateTime newdate = Convert.ToDateTime(listBox1.SelectedItem).Date;
				TimeSpan difft = new TimeSpan(24, 0, 0);
				if (ZoomList[ZoomIdx].start != DateTime.MinValue &&
					ZoomList[ZoomIdx].end != DateTime.MaxValue)
					difft = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
				m_ZoomStart = newdate.Add(ZoomList[ZoomIdx].start.TimeOfDay);
				m_ZoomEnd = m_ZoomStart.Add(difft);
			}
			RefreshZoomButtons();
			FillChart();
		}
		//**************
		private void butResetZoom_Click(object sender, EventArgs e)
		{
			// Resets the history to the single unzoomed entry.
			ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
			FillChart();
		}
		//**************
		private void butZoomForward_Click(object sender, EventArgs e)
		{
			if (ZoomIdx + 1 >= ZoomList.Count)
				return;
			ZoomIdx++;
			if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
			{
				m_ZoomStart = ZoomList[ZoomIdx].start;
				m_ZoomEnd = ZoomList[ZoomIdx].end;
			}
			else
			{
				DateTime newdate = Convert.ToDateTime(listBox1.SelectedItem).Date;
				TimeSpan difft = new TimeSpan(24, 0, 0);
				if (ZoomList[ZoomIdx].start != DateTime.MinValue &&
					ZoomList[ZoomIdx].end != DateTime.MaxValue)
					difft = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
				m_ZoomStart = newdate.Add(ZoomList[ZoomIdx].start.TimeOfDay);
				m_ZoomEnd = m_ZoomStart.Add(difft);
			}
			RefreshZoomButtons();
			FillChart();
		}
		//**************
		private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// go to the event log at this time
			var pbx = c1Chart1.ChartArea.PlotArea.Location.X;
			// A double-click inside the plot's horizontal extent is turned into a time through
			// chart group 0 and passed to the event log form.
			var pbex = pbx + c1Chart1.ChartArea.PlotArea.Size.Width;
			if (e.X < pbx || e.X > pbex)
				return;

			double xval = 0;
			double yval = 0;
			bool doit = c1Chart1.ChartGroups[0].CoordToDataCoord((int)e.X, 0, ref xval, ref yval);
			if (doit)
			{
				var dt = DateTime.FromOADate(xval);
				MainForm.Get().EventLogForm.GoToDateTime(dt, 5);
			}
		}
		//**************
		private void Size_Click(object sender, System.EventArgs e)
		{
			// The size dialog calls ResizeChart to redraw at a fixed size; the context menu is
			// emptied so it is rebuilt on the next right-click.
			ChartSizeDialog chartsize = new ChartSizeDialog();
			chartsize.m_ChartSizeDef = MainForm.m_ChartSizeDef;
			chartsize.m_RedrawChartFunc = new RedrawChart(ResizeChart);
			chartsize.ShowDialog();
			contextMenuStrip1.Items.Clear();
			DrawForm();
		}
		//**************
		private void FullScreen_Click(object sender, System.EventArgs e)
		{
			MainForm.m_ChartSizeFull = true;
			contextMenuStrip1.Items.Clear();
			DrawForm();
		}
		//**************
		private void ResizeChart()
		{
			MainForm.m_ChartSizeFull = false;
			DrawForm();
		}
		//**************
		private void c1Chart1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Annotation handling comes first, and a right-click goes to the range menu. A left
			// press inside the plot, clamped to its edges, starts a drag zoom when the chart has
			// series.
			if (m_c1Chart1Annot.Annot_MouseDown(e))
			{
				contextMenuStrip1.Items.Add("Chart Size", null, new System.EventHandler(this.Size_Click));
				if (!MainForm.m_ChartSizeFull)
					contextMenuStrip1.Items.Add("Full Size", null, new System.EventHandler(this.FullScreen_Click));
				return;
			}

			if (e.Button == MouseButtons.Right)
			{
				if (m_YAxisRangeMenu.MouseDown(sender, e))
					return;
			}

			if (e.Button != MouseButtons.Left)
				return;
			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
				return;

			if (c1Chart1.ChartArea.PlotArea.Size.Width < 0)
				return;

			int left = c1Chart1.ChartArea.PlotArea.Location.X;
			int right = left + c1Chart1.ChartArea.PlotArea.Size.Width;
			double xval = 0;
			double yval = 0;
			int x = e.X;
			if (x < left)
				x = left;
			if (x > right)
				x = right;
			bool doit = c1Chart1.ChartGroups[0].CoordToDataCoord(x, 0, ref xval, ref yval);
			if (doit)
			{
				m_ZoomStartt = DateTime.FromOADate(xval);
				m_ZoomActive = true;
				m_ZoomStartX = m_ZoomEndX = x;
			}
		}
		//**************
		private void c1Chart1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// During a drag, the end column follows the pointer, clamped to the plot, and the
			// chart is invalidated so the rectangle is redrawn; a move without the left button
			// ends the drag.
			if (m_c1Chart1Annot.Annot_MouseMove(e))
				return;

			if (m_ZoomActive)
			{
				if (e.Button != MouseButtons.Left)
				{
					m_ZoomActive = false;
					return;
				}

				var cloc = c1Chart1.ChartArea.PlotArea.Location;
				int left = cloc.X;
				int right = left + c1Chart1.ChartArea.PlotArea.Size.Width;
				if (e.X < left)
					m_ZoomEndX = left;
				else if (e.X > right)
					m_ZoomEndX = right;
				else
					m_ZoomEndX = e.X;
				c1Chart1.Invalidate();
			}
			else
			{
				Cursor sc = this.Cursor;
				bool doit = m_c1Chart1Annot.AnnotCursor(e, ref sc);
				if (doit)
					this.Cursor = sc;
			}
		}
		//**************
		private void c1Chart1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Ends a drag zoom by putting the two times in order. A zoom step is recorded only
			// when the span exceeds five log intervals, so with 60 s records the drag must cover
			// more than 300 s. The range is clipped to the current axis limits, and once the
			// release maps to a time the chart is redrawn to clear the rectangle.
			if (m_c1Chart1Annot.Annot_MouseUp(e))
				return;
			if (!m_ZoomActive)
				return;
			m_ZoomActive = false;
			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
				return;
			int left = c1Chart1.ChartArea.PlotArea.Location.X - 1;
			int right = left + c1Chart1.ChartArea.PlotArea.Size.Width + 1;
			double xval = 0;
			double yval = 0;
			int x = e.X;
			if (x < left)
				x = left;
			if (x > right)
				x = right;
			bool doit = c1Chart1.ChartGroups[0].CoordToDataCoord(x, 0, ref xval, ref yval);
			if (!doit)
				return;
			DateTime v1, v2;
			v1 = m_ZoomStartt;
			v2 = DateTime.FromOADate(xval);
			if (v1 >= v2)
			{
				DateTime temp = v1;
				v1 = v2;
				v2 = temp;
			}

			TimeSpan ts = new TimeSpan();
			ts = v1.Subtract(v2);
			if (Math.Abs(ts.TotalSeconds) / m_LogInterval > 5)
			{
				if (v1 < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min))
					v1 = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
				if (v2 > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max))
					v2 = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);
				ZoomIdx++;
				ZoomSet(ZoomIdx, v1, v2);
			}
			FillChart();
		}
		//**************
		private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
		{
			// Draws the watermark when it is enabled and, during a drag, the zoom rectangle over
			// the full plot height between the start and current columns.
			if (MainForm.m_DispWatermark)
			{
				e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
			}
			if (!m_ZoomActive)
				return;

			Pen pen = new Pen(Color.DarkGray);
			pen.Width = 2;
			int left;
			if (m_ZoomStartX < m_ZoomEndX)
				left = m_ZoomStartX;
			else
				left = m_ZoomEndX;
			Rectangle rect = new Rectangle(left,
				c1Chart1.ChartArea.PlotArea.Location.Y,
				Math.Abs(m_ZoomStartX - m_ZoomEndX),
				c1Chart1.ChartArea.PlotArea.Size.Height);

			e.Graphics.DrawRectangle(pen, rect);
		}
		//**************
		private string GetToolTipString(int groupidx, int seriesidx, int pointidx)
		{
			// Shows the time and series label; a point stored as float.MaxValue, NaN or infinity
			// shows the label without a value.
			string tipstr = "";
			if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count > 0)
			{
				ChartDataSeries ser = c1Chart1.ChartGroups.ChartGroupsCollection[groupidx].ChartData.SeriesList[seriesidx];
				tipstr = Convert.ToDateTime(ser.X[pointidx]).ToString("MMM dd, yy HH:mm:ss") + "\r\n";
				tipstr = tipstr + ser.Label + ": ";
				float ffval = (float)ser.Y[pointidx];
				if (!float.IsNaN(ffval) && !float.IsInfinity(ffval) && ffval != float.MaxValue)
				{
					tipstr = tipstr + ffval.ToString(Utils.NumFmt(ffval, 2, 1));
				}
			}
			return tipstr;
		}
		//**************
		private void c1Chart1_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e)
		{
			// The tooltip is also handed to the annotation helper so it can later be dropped as an
			// annotation.
			string str = "";
			if (e.PointIndex >= 0)
			{
				str = GetToolTipString(e.GroupIndex, e.SeriesIndex, e.PointIndex);
				ChartDataSeries ser = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
				m_c1Chart1Annot.SetLastToolTip(e, str, 0, ser);
			}
			e.TooltipText = str;
		}

		//**************
		private void c1Chart1_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A drops the tooltip for the group-0 point nearest the mouse as an annotation.
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
			{
				if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
					return;

				Point curscreenpos = Cursor.Position;
				Point curctlpos = c1Chart1.PointToClient(curscreenpos);
				int seriesidx = 0;
				int pointidx = 0;
				int distance = 0;
				c1Chart1.ChartGroups[0].CoordToDataIndex(curctlpos.X, curctlpos.Y, C1.Win.C1Chart.CoordinateFocusEnum.XandYCoord, ref seriesidx, ref pointidx, ref distance);
				if (pointidx < 0)
					return;
				string str = GetToolTipString(0, seriesidx, pointidx);
				ChartDataSeries ser = c1Chart1.ChartGroups[0].ChartData.SeriesList[seriesidx];
				m_c1Chart1Annot.SetLastToolTip(0, pointidx, str, 0, ser);
				m_c1Chart1Annot.DropTooltip(curctlpos.X, curctlpos.Y);
			}
		}

		//**************
		private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
			// The source label is sent back while the panel is drawn into the bitmap and brought
			// to the front afterward; the image is then saved in the capture button's current
			// mode.
			Rectangle rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
			Bitmap memoryImage = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);
			panel1.SuspendLayout();

			labPowerSource.SendToBack();
			Utils.DrawToBitmap(panel1, memoryImage, new Rectangle(0, 0, panel1.Width, panel1.Height));
			labPowerSource.BringToFront();
			panel1.ResumeLayout();

			butCapture.SaveBitmap(memoryImage, e.SavingType);
		}
		//**************
		public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
		{
			// Records a new zoom step after the current one, discarding any forward history,
			// unless the range equals the current zoom.
			if (m_ZoomStart == dtStart && m_ZoomEnd == dtEnd)
				return;
			ZoomIdx++;
			ZoomSet(ZoomIdx, dtStart, dtEnd);
			FillChart();
		}
		//**************
		private void butSetZoom_Click(object sender, EventArgs e)
		{
			// Checks the pickers' range and applies it to this form only; butSetAll_Click hands
			// the same checked range to MainForm.ZoomSetAll.
			var dtStart = dtZoomStart.Value;
			var dtEnd = dtZoomEnd.Value;

			if (dtStart > dtEnd)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}
			ZoomAdd(dtStart, dtEnd);
		}
		//**************
		private void butSetAll_Click(object sender, EventArgs e)
		{
			var dtStart = dtZoomStart.Value;
			var dtEnd = dtZoomEnd.Value;

			if (dtStart > dtEnd)
			{
				MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
				return;
			}
			MainForm.Get().ZoomSetAll(dtStart, dtEnd);
		}
		//**************
		private void txtDemandInt_Leave(object sender, EventArgs e)
		{
			// The interval is cleared before parsing. A value outside 1 to 60 leaves demand off
			// for the redraw, and a non-number leaves it off without a redraw; valid values are
			// stored in the registry in minutes.
			m_DemandInt = 0;
			try
			{
				var val = Convert.ToInt32(txtDemandInt.Text);
				if (val < 1 || val > 60)
					MessageBox.Show("Demand Interval must be between 1 and 60 minutes.", "Error");
				else
				{
					Registry.SetValue(MainForm.ProgKey, "Demand Interval", val);
					m_DemandInt = val * 60;
				}
				FillChart();
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show("Invalid Number", "Error");
			}
		}
		//**************
		private void txtKWHRate_Leave(object sender, EventArgs e)
		{
			// An empty or invalid entry sets the rate to 0 without saving it; only the empty case
			// skips the message, since Convert.ToSingle throws for empty text too.
			try
			{
				txtKWHRate.Text = txtKWHRate.Text.Trim();
				var val = Convert.ToSingle(txtKWHRate.Text);
				Registry.SetValue(MainForm.ProgKey, "KWH Rate", txtKWHRate.Text);
				m_KWHRate = val;
				m_KWHRateStr = txtKWHRate.Text;
				FillChart();
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				if (txtKWHRate.Text.Trim() != "")
				{
					MessageBox.Show("Invalid value", "Error");
				}
				m_KWHRate = 0;
			}
		}
		//**************
		public void SetPicSaveType(CalreRen.PictureButton.SaveType pt)
		{
			butCapture.SavingType = pt;
			m_KWHRateStr = "";
		}
		//**************
		private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
		{
			MainForm.Get().SetPicSaveType(this.butCapture.SavingType);
		}
		//**************
		public void RenderChart(ref C1Chart ch, double wd, double ht, ChartCfg chartcfg)
		{
			// Prepares a chart for printing: fixed axes, grids, a vertical legend, rotated time
			// labels and thinner lines. It then fills the chart from chartcfg, refreshes the
			// annotation labels on it and resizes the area to leave room for the legend.
			ch.Size = new Size((int)wd, (int)ht);
			ch.Margin = new Padding(2);
			ch.ChartArea.Margins.SetMargins(0, 0, 0, 0);
			ch.ChartArea.Location = (new Point(5, 5));
			ch.Legend.Visible = true;
			ch.Legend.Compass = C1.Win.C1Chart.CompassEnum.East;
			ch.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Vertical;
			ch.BackColor = Color.White;
			ch.ChartArea.AxisY.GridMajor.Visible = true;
			ch.ChartArea.AxisY.GridMajor.Thickness = 1;
			ch.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
			ch.ChartArea.AxisX.GridMajor.Visible = true;
			ch.ChartArea.AxisX.GridMajor.Thickness = 1;
			ch.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
			ch.ChartArea.AxisX.Text = "Time";

			ch.ChartArea.AxisX.AnnotationRotation = -45;

			ch.ChartArea.AxisX.AutoMin = false;
			ch.ChartArea.AxisX.AutoMax = false;
			ch.ChartArea.AxisX.AutoOrigin = false;
			var f = new Font("Verdana", 8, FontStyle.Regular);
			ch.ChartArea.AxisX.Font = f;
			ch.ChartArea.AxisX.ForeColor = Color.Black;
			ch.ChartArea.AxisY.Font = f;
			ch.ChartArea.AxisY.ForeColor = Color.Black;
			ch.ChartArea.AxisY2.Font = f;
			ch.ChartArea.AxisY2.ForeColor = Color.Black;

			DateTime dt1 = new DateTime();
			DateTime dt2 = new DateTime();
			GetZoomStartEnd(ref dt1, ref dt2);

			FillChart(ref ch, chartcfg);

			int grpcnt = ch.ChartGroups.Count;
			for (int gidx = 0 ; gidx < grpcnt ; gidx++)
			{
				int srscnt = ch.ChartGroups[gidx].ChartData.SeriesList.Count;
				for (int sidx = 0 ; sidx < srscnt ; sidx++)
				{
					// thinner lines for printing
					ch.ChartGroups[gidx].ChartData.SeriesList[sidx].LineStyle.Thickness = 1;
				}
			}

			m_c1Chart1Annot.RefreshLabels(ch);
			Utils.MyRedraw(ch);
			Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
			Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY2);
			Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
			ch.ChartArea.Size = new Size(ch.Size.Width - 10, ch.Size.Height - ch.Legend.Size.Height - 8);

			ch.Legend.Location = new Point((ch.ChartArea.Size.Width - ch.Legend.Size.Width) / 2, ch.ChartArea.Location.Y + ch.ChartArea.Size.Height);
		}
		//**************
		private void PrintChart_Paint(object sender, PaintEventArgs e)
		{
			// The print chart's paint draws the annotations over it.
			m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
		}
		//**************
		public int RenderReport(C1PrintDocument pd, ChartCfg chartcfg, PrintSetupReg printsetupreg)
		{
			// Builds a one-page report in three parts. The title area holds the logo, title, site,
			// company names, date range, print date and up to four energy and three demand notes.
			// Below it come the chart image with the wiring-mode label, then a footer with the
			// optional comment box. Chart height is the page height less the margins, the title
			// area, the footer and two 100-unit spacers, all at 96 dpi.
			m_PrintChart = new C1Chart();
			m_PrintChart.Paint += new PaintEventHandler(PrintChart_Paint);
			pd.PageLayout.PageSettings.Landscape = printsetupreg.m_Landscape;
			pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");
			pd.StartDoc();
			RenderArea area = new RenderArea();
			area.Height = new Unit(1, UnitTypeEnum.Inch);			//title area
			RenderArea footer = new RenderArea();
			float commentsize = 0.25f;
			if (printsetupreg.m_EnableComment)
				commentsize += 0.5f;
			footer.Height = commentsize + "in";		//footer area
			float dpi = 96;

			double chartheight = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi)
				- pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi)
				- pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi)
				- area.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi)
				- footer.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi)
				- new Unit(100, UnitTypeEnum.Document).ConvertUnit(UnitTypeEnum.Pixel, dpi)
				- new Unit(100, UnitTypeEnum.Document).ConvertUnit(UnitTypeEnum.Pixel, dpi);
			double chartwidth = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Pixel, dpi)
				- pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi)
				- pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi);
			RenderChart(ref m_PrintChart, chartwidth,
				chartheight,
				chartcfg);

			// The logo is copied into a new bitmap inside the using block so the resource stream
			// can be closed, because an image made by Image.FromStream keeps needing its stream.
			System.IO.Stream s = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
			System.Drawing.Image img;
			using (System.Drawing.Image src = System.Drawing.Image.FromStream(s))
				img = new Bitmap(src);
			s.Close();
			var ri = new RenderImage(img);
			ri.Height = new C1.C1Preview.Unit("0.9in");
			ri.Name = "Logo";
			area.Children.Add(ri);

			// title
			RenderText rt = new RenderText(chartcfg.powerchart.title,
				new Font("Microsoft Sans Serif", 18.0F,
				(System.Drawing.FontStyle.Bold)),
				AlignHorzEnum.Center);
			rt.Y = "0";
			area.Children.Add(rt);

			// **left side
			var lfont = new Font("Microsoft Sans Serif", 10.0F, (System.Drawing.FontStyle.Bold));
			var rfont = new Font("Microsoft Sans Serif", 10.0F, (System.Drawing.FontStyle.Regular));

			// An empty site name gets a blank text item with the same name, since later positions
			// refer to "rtsitelabel".
			if (chartcfg.siteinfo.m_Site == "")
			{
				var rt8 = new RenderText("   ", rfont, AlignHorzEnum.Right);
				rt8.Name = "rtsitelabel";
				rt8.Width = "2in";
				// Positions are expression strings that the report engine evaluates; "prev" is the
				// item added just before, and names such as "Logo" and "rtclient" refer to items
				// added earlier.
				rt8.X = "(page.width / 2) - self.width - 0.1in";
				rt8.Y = "prev.bottom";
				area.Children.Add(rt8);
			}
			else
			{
				var rt2 = new RenderText("Site:", lfont, AlignHorzEnum.Right);
				rt2.Name = "rtsitelabel";
				rt2.Width = "2in";
				rt2.X = "(page.width / 2) - self.width - 0.1in";
				rt2.Y = "prev.bottom";
				area.Children.Add(rt2);

				var rt3 = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_Site), lfont, AlignHorzEnum.Left);
				rt3.Width = "2.5in";
				rt3.X = "prev.right + 0.1in";
				rt3.Y = "prev.top";
				area.Children.Add(rt3);
			}

			// **right side
			if (chartcfg.energynotes.Count > 0)
			{
				string text = chartcfg.energynotes[0];
				RenderText rt5 = new RenderText(text, rfont, AlignHorzEnum.Right);
				rt5.Width = "2.0in";
				rt5.X = "page.width - self.width";
				rt5.Y = "prev.top";
				area.Children.Add(rt5);
			}
			if (chartcfg.demandnotes.Count > 0)
			{
				string text = chartcfg.demandnotes[0];
				var rt35 = new RenderText(text, rfont, AlignHorzEnum.Left);
				rt35.Width = "2.0in";
				rt35.X = "Logo.right + 1mm";
				rt35.Y = "prev.top";
				area.Children.Add(rt35);
			}

			// client and site company names

			if (chartcfg.siteinfo.m_ClientCompanyName != "" &&
				chartcfg.siteinfo.m_SiteCompanyName != "")
			{
				var rt4 = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName), rfont, AlignHorzEnum.Right);
				rt4.Name = "rtclient";
				rt4.Width = "3in";
				rt4.X = "(page.width / 2) - self.width - 0.1in";
				rt4.Y = "prev.bottom";
				area.Children.Add(rt4);

				var rt43 = new RenderText(Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName), rfont, AlignHorzEnum.Left);
				rt43.Width = "3in";
				rt43.X = "prev.right + 0.1in";
				rt43.Y = "prev.top";
				area.Children.Add(rt43);
			}
			else
			{
				string xxx = "   ";
				if (chartcfg.siteinfo.m_ClientCompanyName != "")
					xxx = Utils.HeaderString(chartcfg.siteinfo.m_ClientCompanyName);
				else if (chartcfg.siteinfo.m_SiteCompanyName != "")
					xxx = Utils.HeaderString(chartcfg.siteinfo.m_SiteCompanyName);
				var rt4 = new RenderText(xxx, rfont, AlignHorzEnum.Center);
				rt4.Name = "rtclient";
				rt4.Width = "3in";
				rt4.X = "(page.width - self.width) / 2 - 0.1in";
				rt4.Y = "rtsitelabel.bottom";
				area.Children.Add(rt4);
			}

			if (chartcfg.energynotes.Count > 1)
			{
				string text = chartcfg.energynotes[1];
				var rt55 = new RenderText(text, rfont, AlignHorzEnum.Right);
				rt55.Width = "2.0in";
				rt55.X = "page.width - self.width";
				rt55.Y = "prev.top";
				area.Children.Add(rt55);
			}
			if (chartcfg.demandnotes.Count > 1)
			{
				string text = chartcfg.demandnotes[1];
				var rt555 = new RenderText(text, rfont, AlignHorzEnum.Left);
				rt555.Width = "2.0in";
				rt555.X = "Logo.right + 1mm";
				rt555.Y = "prev.top";
				area.Children.Add(rt555);
			}

			// page date/time range
			var rt6 = new RenderText(chartcfg.dtstart.ToString("MMM dd, yy HH:mm") + " - " + chartcfg.dtend.ToString("MMM dd, yy HH:mm"), rfont, AlignHorzEnum.Center);
			rt6.Y = "rtclient.bottom";
			area.Children.Add(rt6);

			if (chartcfg.energynotes.Count > 2)
			{
				string text = chartcfg.energynotes[2];
				var rt65 = new RenderText(text, rfont, AlignHorzEnum.Right);
				rt65.Width = "2.0in";
				rt65.X = "page.width - self.width";
				rt65.Y = "prev.top";
				area.Children.Add(rt65);
			}
			if (chartcfg.demandnotes.Count > 2)
			{
				string text = chartcfg.demandnotes[2];
				var rt655 = new RenderText(text, rfont, AlignHorzEnum.Left);
				rt655.Width = "2.0in";
				rt655.X = "Logo.right + 1mm";
				rt655.Y = "prev.top";
				area.Children.Add(rt655);
			}

			if (chartcfg.energynotes.Count > 3)
			{
				string text = chartcfg.energynotes[3];
				var rt651 = new RenderText(text, rfont, AlignHorzEnum.Right);
				rt651.Width = "2.0in";
				rt651.X = "page.width - self.width";
				rt651.Y = "prev.bottom";
				area.Children.Add(rt651);
			}

			var rt7 = new RenderText(DateTime.Now.ToString("d"), rfont, AlignHorzEnum.Right);
			rt7.Width = "3.0in";
			rt7.X = "page.width - self.width";
			rt7.Y = "0";
			area.Children.Add(rt7);

			// *** comment box ***
			if (printsetupreg.m_EnableComment)
			{
				rfont = new Font("Microsoft Sans Serif", 10.0F, (System.Drawing.FontStyle.Bold));
				var docrt7 = new RenderText("Comments:", rfont, AlignHorzEnum.Left);
				docrt7.Y = "prev.bottom";
				footer.Children.Add(docrt7);

				rfont = new Font("Microsoft Sans Serif", 10.0F, (System.Drawing.FontStyle.Regular));
				var docrt8 = new RenderText(printsetupreg.m_RepComment, rfont);
				docrt8.Width = "page.width";
				docrt8.Height = "0.4in";
				docrt8.Style.Padding.Left = new Unit(1, UnitTypeEnum.Ex);
				docrt8.Style.Padding.Right = new Unit(1, UnitTypeEnum.Ex);
				docrt8.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
				docrt8.Y = "prev.bottom";
				footer.Children.Add(docrt8);
			}

			var rt10 = new RenderText("Copyright © 1996 LansaTec, Inc.",
				new Font("Microsoft Sans Serif", 10.0F, (System.Drawing.FontStyle.Regular)), AlignHorzEnum.Left);
			rt10.Y = "prev.bottom";
			footer.Children.Add(rt10);

			RenderArea charts = new RenderArea();
			charts.Name = "Charts";
			RenderImage rimage = new RenderImage();
			rimage.Width = "page.Width";
			rimage.Image = m_PrintChart.GetImage();
			rimage.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
			charts.Children.Add(rimage);

			// The label printed near the bottom-left of the chart image.
			string pstring = "Wye";
			if (m_DeltaPower)
				pstring = "Delta";
			else if (m_SinglePhase)
				pstring = "Single";
			var rt9 = new RenderText(pstring, new Font("Microsoft Sans Serif", 10.0F, (FontStyle.Bold)), AlignHorzEnum.Left);
			rt9.X = "6mm";
			rt9.Y = "prev.bottom - 6mm";
			charts.Children.Add(rt9);

			pd.RenderBlock(area);
			pd.RenderBlock(charts);

			var rtbottom = new RenderText("");
			rtbottom.Height = new Unit(100, UnitTypeEnum.Document);
			pd.RenderBlock(rtbottom);

			pd.RenderBlock(footer);

			pd.EndDoc();
			return 0;
		}
		//**************
		private void butPrint_Click(object sender, EventArgs e)
		{
			// Takes the print settings from the dialog and saves the site info, then renders the
			// current chart and zoom range into a preview document named after the chart title;
			// the off-screen chart is disposed afterward.
			PrintSetupDialog PrintDlg = new PrintSetupDialog();
			PrintDlg.m_PrintSetupReg = m_PrintSetupReg;
			PrintDlg.m_EnablePhaseSeq = false;
			PrintDlg.m_EnableVoltAngle = false;
			PrintDlg.m_SiteInfo = MainForm.m_SiteInfo;
			PrintDlg.m_EnableSelect = true;
			PrintDlg.SetCommentTable(SelectComment.COMMENT_TABLE_ID.Power);
			PrintDlg.ShowDialog();
			if (PrintDlg.m_Canceled)
				return;
			MainForm.m_SiteInfo.WriteSiteInfo();

			PrintDlg.Dispose();

			PrintPreview pp = new PrintPreview();
			string fname = Utils.StripIllegalChars(label1.Text);
			pp.m_fpath = "Power_" + fname + "_.pdf";
			var pd = pp.GetPrintDocument();
			ChartCfg chartcfg = new ChartCfg();
			chartcfg.compress = true;
			chartcfg.demandint = m_DemandInt;
			chartcfg.kwhrate = m_KWHRate;
			chartcfg.powerchart = m_PowerCharts[m_CurrChartIdx];
			chartcfg.siteinfo = MainForm.m_SiteInfo;

			GetZoomStartEnd(ref chartcfg.dtstart, ref chartcfg.dtend);
			int res = RenderReport(pd, chartcfg, m_PrintSetupReg);

			pp.ShowDialog();

			m_PrintSetupReg.WriteRegVals();

			pd.Dispose();
			pp.Dispose();
			m_PrintChart.Dispose();
			System.GC.Collect();
		}
		//**************
		private void AnnotEdit_KeyDown(object sender, KeyEventArgs e)
		{
			m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
		}
		//**************
		private void AnnotEdit_Leave(object sender, EventArgs e)
		{
			m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
		}
		//**************
		private void AnnotEdit_TextChanged(object sender, EventArgs e)
		{
			m_c1Chart1Annot.Annot_TextChanged(sender, e);
		}
		//**************
		private void c1Chart1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
		}
		//**************
		public void PowerSourceChanged()
		{
			// Acts only when the wiring mode has changed and a current chart exists. The data is
			// re-read because delta mode reads different files and single phase reads a different
			// channel. m_PowerSource is updated only after the early returns, so a skipped change
			// is retried on the next call.
			SitePanel.PowerSourceType ps = SitePanel.GetPowerSource();
			if (ps == m_PowerSource)
				return;
			if (m_PowerCharts.Count <= m_CurrChartIdx)
				return;
			if (ps == SitePanel.PowerSourceType.WYE)
				labPowerSource.Text = "Wye";
			else if (ps == SitePanel.PowerSourceType.DELTA)
				labPowerSource.Text = "Delta";
			else if (ps == SitePanel.PowerSourceType.SINGLE)
				labPowerSource.Text = "Single";
			else
				labPowerSource.Text = "";
			m_PowerSource = ps;
			m_SinglePhase = (m_PowerSource == SitePanel.PowerSourceType.SINGLE);
			m_DeltaPower = (m_PowerSource == SitePanel.PowerSourceType.DELTA);
			this.ImportData();
			FillChart();
			for (int i = 0 ; i < m_PowerCharts[m_CurrChartIdx].logs.Count ; i++)
			{
				var plt = m_PowerCharts[m_CurrChartIdx].logs[i];
				if (m_SinglePhase)
				{
					if (!ValidSinglePhaseChan(plt))
					{
						MessageBox.Show("L2 and L3 power values are not available in Single Phase.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
			}
		}
		//**************
		private int ExportData()
		{
			// Exports the current chart's series over the zoom range, unthinned, to the chosen
			// file. Non-demand series go into the first row list and demand series into a second,
			// each with its own time column. Returns -1 for too many columns, -2 when there are no
			// rows, and -3 for too many rows with an .xls target.
			int channel_count = m_PowerCharts[m_CurrChartIdx].logs.Count;	// this is the number of excel columns
			int power_count = 0;
			int ener_count = 0;
			for (int i = 0 ; i < m_PowerCharts[m_CurrChartIdx].logs.Count ; i++)
			{
				if (m_PowerCharts[m_CurrChartIdx].logs[i].logtype.Contains("Demand"))
					ener_count++;
				else
					power_count++;
			}

			// figure out sheet count a bit convoluted
			int sheetcount = ener_count + power_count;
			// sheetcount counts header cells: one per series plus one "Date/Time" per non-empty
			// group, so three power series and one demand series give 3 + 1 + 2 = 6.
			if (power_count > 0)
				sheetcount++;
			if (ener_count > 0)
				sheetcount++;
			// workschidx is the number of non-empty groups, and therefore the number of row lists.
			int workschidx = 0;
			if (power_count > 0)
				workschidx++;
			if (ener_count > 0)
				workschidx++;

			var logs = new List<ExportStatusDialog.XLSListEntry>[workschidx];
			for (int i = 0 ; i < workschidx ; i++)
				logs[i] = new List<ExportStatusDialog.XLSListEntry>();

			if (channel_count >= 255)
			{
				MessageBox.Show("Excel supports a maximum of 255 columns and you have " + channel_count.ToString() + " active.\r\nPlease deselect channels to be compatible with Excel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}

			int pcparamcnt = 0;
			string[] pcparam = new string[sheetcount];

			DateTime[] datearr = new DateTime[0];
			float[][] pwarr = new float[power_count][];
			DateTime[] dateenarr = new DateTime[0];
			float[][] enarr = new float[ener_count][];

			DateTime exportStart = m_ZoomStart;
			DateTime exportEnd = m_ZoomEnd;
			GetZoomStartEnd(ref exportStart, ref exportEnd);

			var chartcfg = new ChartCfg();
			chartcfg.dtstart = exportStart;
			chartcfg.dtend = exportEnd;
			chartcfg.compress = false;
			chartcfg.demandint = m_DemandInt;
			chartcfg.kwhrate = m_KWHRate;
			chartcfg.powerchart = m_PowerCharts[m_CurrChartIdx];

			if (power_count > 0)
			{
				pcparam[pcparamcnt] = "Date/Time";
				pcparamcnt++;
				int wkidx = 0;
				for (int i = 0 ; i < m_PowerCharts[m_CurrChartIdx].logs.Count ; i++)
				{
					if (!m_PowerCharts[m_CurrChartIdx].logs[i].logtype.Contains("Demand"))
					{
						pcparam[pcparamcnt] = m_PowerCharts[m_CurrChartIdx].logs[i].logtype;
						pcparamcnt++;
						GetPowerLog(m_PowerCharts[m_CurrChartIdx].logs[i], chartcfg, ref datearr, ref pwarr[wkidx]);
						wkidx++;
					}
				}
			}

			if (ener_count > 0)
			{
				pcparam[pcparamcnt] = "Date/Time";
				pcparamcnt++;
				int wkidx = 0;
				for (int i = 0 ; i < m_PowerCharts[m_CurrChartIdx].logs.Count ; i++)
				{
					if (m_PowerCharts[m_CurrChartIdx].logs[i].logtype.Contains("Demand"))
					{
						pcparam[pcparamcnt] = m_PowerCharts[m_CurrChartIdx].logs[i].logtype;
						pcparamcnt++;
						GetPowerLog(m_PowerCharts[m_CurrChartIdx].logs[i], chartcfg, ref dateenarr, ref enarr[wkidx]);
						wkidx++;
					}
				}
			}

			// Rows are numbered by the power timestamps, falling back to the demand timestamps
			// when there are no power series; cells start at double.MaxValue where a series has no
			// value.
			int cnt = datearr.Length;
			if (cnt == 0 && ener_count > 0)
				cnt = dateenarr.Length;
			for (int j = 0 ; j < cnt ; j++)
			{
				int khidx = 0;

				if (power_count > 0)
				{
					var xle = new ExportStatusDialog.XLSListEntry();
					xle.vals = new double[power_count];
					for (int m = 0 ; m < power_count ; m++)
					{
						xle.vals[m] = double.MaxValue;
					}

					int phidx = 0;
					for (int i = 0 ; i < m_PowerCharts[m_CurrChartIdx].logs.Count ; i++)
					{
						xle.dt = datearr[j];
						if (!m_PowerCharts[m_CurrChartIdx].logs[i].logtype.Contains("Demand"))
						{
							if (j < pwarr[phidx].Length)
							{
								float fval = (float)pwarr[phidx][j];
								xle.vals[phidx] = fval;
							}
							else
								Console.WriteLine("Power::ExportData() OOPS - went beyond the end of the array");

							phidx++;
						}
					}
					logs[khidx].Add(xle);
					khidx++;
				}

				if (ener_count > 0)
				{
					ExportStatusDialog.XLSListEntry xle = new ExportStatusDialog.XLSListEntry();
					xle.vals = new double[ener_count];
					xle.dt = DateTime.MaxValue;
					for (int i = 0 ; i < ener_count ; i++)
					{
						xle.vals[i] = double.MaxValue;
					}
					// Demand rows beyond the end of the demand arrays keep DateTime.MaxValue and
					// empty cells.
					if (j < dateenarr.Length)
					{
						int phidx = 0;
						for (int i = 0 ; i < m_PowerCharts[m_CurrChartIdx].logs.Count ; i++)
						{
							xle.dt = dateenarr[j];
							if (m_PowerCharts[m_CurrChartIdx].logs[i].logtype.Contains("Demand"))
							{
								float fval = (float)enarr[phidx][j];
								xle.vals[phidx] = fval;
								phidx++;
							}
						}
					}
					logs[khidx].Add(xle);
				}
			}

			// abort if there's no power data
			if (logs[0].Count == 0)
			{
				MessageBox.Show("There appears to be no data to export.\r\nPlease check your channel selections and zoom\r\nsettings and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -2;
			}
			if (logs[0].Count > 65532 && m_DestFile.ToLower().EndsWith(".xls"))
			{
				MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -3;
			}

			ExportStatusDialog ES = new ExportStatusDialog();
			ES.m_SiteID = MainForm.m_SiteID;

			ES.ExportFile(m_DestFile, pcparam, logs);
			ES.ShowDialog();
			return 0;
		}
		//**************
		private string m_DestFile = "";
		/// <summary>
		/// Requires plotted series and asks for a .csv path, refusing an .xls name and asking
		/// again. It remembers the path and removes an existing file first, so a locked file is
		/// reported before the export runs.
		/// </summary>
		private void butExport_Click(object sender, EventArgs e)
		{
			if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
			{
				MessageBox.Show("There is no data in the chart to export.\nPlease enable channels and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			SaveFileDialog dialog = new SaveFileDialog();

			while (true)
			{
				dialog.InitialDirectory = "";
				try
				{
					dialog.InitialDirectory = Path.GetDirectoryName(m_DestFile);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
				dialog.Filter = "csv|*.csv";
				dialog.CheckFileExists = false;
				dialog.FilterIndex = 0;
				string temppath = Path.GetFileName(m_DestFile);
				if (!temppath.ToLower().EndsWith(".xls"))
					dialog.FileName = temppath;
				else
					dialog.FileName = "";
				if (dialog.ShowDialog() != DialogResult.OK)
					return;

				string newfile = dialog.FileName;
				if (!newfile.ToLower().EndsWith(".xls"))
				{
					m_DestFile = newfile;
					SaveExportFile(m_DestFile);
					break;
				}
				MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (File.Exists(m_DestFile))
			{
				try
				{
					File.Delete(m_DestFile);
				}
				catch (UnauthorizedAccessException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("You do not have access to file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				catch (IOException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("Unable to open file: " + m_DestFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			ExportData();
		}
		//**************
		public int ScriptGenImage(ScriptReportDefs.ReportScript rs, ScriptReportDefs.PowerPage powerpage)
		{
			// Renders a script page to PNG. It copies the named definition so its axis ranges can
			// be set from the script without touching the stored one, draws at the page's size in
			// inches, captures the panel and saves it. Y1 settings go to the range on the left
			// axis (energy slot 2, PF slot 1, otherwise power slot 0), and Y2 settings go to the
			// right axis only when PF or energy is there.
			if (powerpage.szhoriz == 0 || powerpage.szvert == 0)
			{
				MessageBox.Show("Power image size values must be non-zero.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
			this.Visible = true;

			ChartCfg chartcfg = new ChartCfg();
			chartcfg.dtstart = rs.startdate;
			chartcfg.dtend = rs.enddate;
			labDate.Text = rs.startdate.ToString("MMM dd, yy HH:mm") + " - " + rs.enddate.ToString("MMM dd, yy HH:mm");

			chartcfg.compress = true;
			chartcfg.demandint = powerpage.demandint * 60;
			chartcfg.kwhrate = powerpage.kwhrate;
			PowerChartsType powchart = new PowerChartsType();
			powchart.axisranges = new YAxisRangeMenu.AxisRange[3];
			for (int i = 0 ; i < powchart.axisranges.Length ; i++)
			{
				powchart.axisranges[i] = new YAxisRangeMenu.AxisRange();
				powchart.axisranges[i].auto = true;
				powchart.axisranges[i].min = "";
				powchart.axisranges[i].max = "";
			}
			chartcfg.powerchart = powchart;

			bool err = true;
			for (int i = 0 ; i < m_PowerCharts.Count ; i++)
			{
				if (m_PowerCharts[i].name == powerpage.powerchart)
				{
					err = false;
					powchart.name = m_PowerCharts[i].name;
					powchart.title = m_PowerCharts[i].title;
					label1.Text = powchart.title;
					for (int j = 0 ; j < m_PowerCharts[i].logs.Count ; j++)
					{
						DataSeriesType log = new DataSeriesType();
						log.logtype = m_PowerCharts[i].logs[j].logtype;
						powchart.logs.Add(log);
					}
					AssignLogColors(powchart);
					AssignLogAxis(chartcfg);
					int axisidx = 0;	// left axis on chart
					if (chartcfg.energyaxis == 0)
						axisidx = 2;
					else if (chartcfg.pfaxis == 0)
						axisidx = 1;
					powchart.axisranges[axisidx].auto = powerpage.y1axisauto;
					powchart.axisranges[axisidx].min = powerpage.y1axismin;
					powchart.axisranges[axisidx].max = powerpage.y1axismax;

					axisidx = -1;	// right axis on chart
					if (chartcfg.energyaxis == 1)
						axisidx = 2;
					else if (chartcfg.pfaxis == 1)
						axisidx = 1;
					if (axisidx > 0)
					{
						powchart.axisranges[axisidx].auto = powerpage.y2axisauto;
						powchart.axisranges[axisidx].min = powerpage.y2axismin;
						powchart.axisranges[axisidx].max = powerpage.y2axismax;
					}
				}
			}

			if (err)
			{
				string msg;
				if (powerpage.powerchart == "")
					msg = "One of the Power Chart pages does not have a Chart Definition selected.";
				else
					msg = "The Power Report definition " + powerpage.powerchart + " is not defined." +
					"\n\nPlease change the selected Power Report or define one with this name.";
				MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}

			FillChart(ref c1Chart1, chartcfg);
			FillDemandNotes(chartcfg);
			FillEnergyNotes(chartcfg);


			m_ChartSizeImage = true;
			m_ChartSizeHoriz = powerpage.szhoriz;
			m_ChartSizeVert = powerpage.szvert;

			// Two layout and event rounds let the controls settle at the new size before the
			// capture.
			DrawForm();
			Application.DoEvents();
			DrawForm();
			Application.DoEvents();
			Rectangle rect = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
			Bitmap memoryImage = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);
			Utils.DrawToBitmap(panel1, memoryImage, new Rectangle(0, 0, panel1.Width, panel1.Height));

			// The script postfix goes before ".png", so "power.png" with "_A" becomes
			// "power_A.png"; in PNG mode the postfix is put in front of the whole name instead.
			string fq = powerpage.fname;
			int idx = fq.ToLower().IndexOf(".png");
			if (idx > 0)
			{
				string fp = fq;
				if (ScriptEditor.m_PNGmode)
					fq = rs.logpostfix + fq;
				else
					fq = fp.Substring(0, idx) + rs.logpostfix + fp.Substring(idx);
			}
			string ppath = rs.reportpath;
			if (!ppath.EndsWith("\\"))
				ppath = ppath + "\\";
			ppath = ppath + fq;
			var iformat = ImageFormat.Png;
			int reccount = 0;
			// A failed save is retried every 100 ms; after six failures in a row the user can
			// retry or cancel, and cancel returns -1.
			while (true)
			{
				try
				{
					memoryImage.Save(Path.GetFullPath(ppath), iformat);
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
					reccount = reccount + 1;
					if (reccount > 5)
					{
						if (MessageBox.Show("Unable to write file: " + ppath +
							"\n\nCheck to make sure the path exists or" +
							"\nyou don't already have the file open and try again.", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
						{
							m_ChartSizeImage = false;
							return -1;
						}
						reccount = 0;
					}
					Thread.Sleep(100);
					continue;
				}
				break;
			}
			// The image-size mode is cleared and the interactive chart restored before returning.
			m_ChartSizeImage = false;
			ReselectChart();


			return 0;
		}
		//**************
		public int ScriptPrint(ScriptReportDefs.ReportScript rs, ScriptReportDefs.PowerPage powerpage)
		{
			// Renders a script page to PDF using the same definition copy and axis mapping as
			// ScriptGenImage. The print settings come from the page: landscape when pageorient is
			// 0, plus the page's comment.
			ChartCfg chartcfg = new ChartCfg(rs, powerpage);

			// use these routines to get the axis ranges right
			PowerChartsType powchart = new PowerChartsType();
			powchart.axisranges = new YAxisRangeMenu.AxisRange[3];
			for (int i = 0 ; i < powchart.axisranges.Length ; i++)
			{
				powchart.axisranges[i] = new YAxisRangeMenu.AxisRange();
				powchart.axisranges[i].auto = true;
				powchart.axisranges[i].min = "";
				powchart.axisranges[i].max = "";
			}
			chartcfg.powerchart = powchart;

			bool err = true;
			for (int i = 0 ; i < m_PowerCharts.Count ; i++)
			{
				if (m_PowerCharts[i].name == powerpage.powerchart)
				{
					err = false;
					powchart.name = m_PowerCharts[i].name;
					powchart.title = m_PowerCharts[i].title;
					for (int j = 0 ; j < m_PowerCharts[i].logs.Count ; j++)
					{
						DataSeriesType log = new DataSeriesType();
						log.logtype = m_PowerCharts[i].logs[j].logtype;
						powchart.logs.Add(log);
					}

					AssignLogColors(powchart);
					AssignLogAxis(chartcfg);
					int axisidx = 0;	// left axis on chart
					if (chartcfg.energyaxis == 0)
						axisidx = 2;
					else if (chartcfg.pfaxis == 0)
						axisidx = 1;
					powchart.axisranges[axisidx].auto = powerpage.y1axisauto;
					powchart.axisranges[axisidx].min = powerpage.y1axismin;
					powchart.axisranges[axisidx].max = powerpage.y1axismax;

					axisidx = -1;	// right axis on chart
					if (chartcfg.energyaxis == 1)
						axisidx = 2;
					else if (chartcfg.pfaxis == 1)
						axisidx = 1;
					if (axisidx > 0)
					{
						powchart.axisranges[axisidx].auto = powerpage.y2axisauto;
						powchart.axisranges[axisidx].min = powerpage.y2axismin;
						powchart.axisranges[axisidx].max = powerpage.y2axismax;
					}
				}
			}

			if (err)
			{
				string msg;
				if (powerpage.powerchart == "")
					msg = "One of the Power Chart pages does not have a Chart Definition selected.";
				else
					msg = "The Power Report definition " + powerpage.powerchart + " is not defined." +
					"\n\nPlease change the selected Power Report or define one with this name.";
				MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}



			var pd = new C1PrintDocument();
			PrintSetupReg psr = new PrintSetupReg("");
			psr.m_Landscape = (powerpage.pageorient == 0);
			psr.m_EnableComment = powerpage.displaycomment;
			psr.m_RepComment = powerpage.comment;
			RenderReport(pd, chartcfg, psr);

			string fq = powerpage.fname;
			int idx = fq.ToLower().IndexOf(".pdf");
			if (idx > 0)
			{
				string fp = fq;
				if (ScriptEditor.m_PNGmode)
					fq = rs.logpostfix + fq;
				else
					fq = fp.Substring(0, idx) + rs.logpostfix + fp.Substring(idx);
			}
			string ppath = rs.reportpath;
			if (!ppath.EndsWith("\\"))
				ppath = ppath + "\\";
			ppath = ppath + fq;

			PdfExporter exp = new PdfExporter();
			exp.Document = pd;
			exp.DocumentInfo.Author = "";
			exp.ShowOptions = false;
			exp.Preview = false;

			// I/O errors are retried every 100 ms, with a prompt after six in a row; any other
			// error prompts at once.
			int reccount = 0;
			while (true)
			{
				try
				{
					exp.Export(ppath);
				}
				catch (IOException e)
				{
					Console.WriteLine(e);
					reccount = reccount + 1;
					if (reccount > 5)
					{
						if (MessageBox.Show(e.Message +
							"\n\nCheck to make sure the path exists or" +
							"\nyou don't already have the file open and try again.", "Unable to Write File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
							return -1;
						reccount = 0;
					}
					Thread.Sleep(100);
					continue;
				}
				catch (System.Exception e)
				{
					Console.WriteLine(e);
					if (MessageBox.Show(e.Message +
						"\n\nCheck to make sure you don't already" +
						"\nhave the file open and try again.", "Unable to Write File", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
						return -1;
					continue;
				}
				break;
			}
			return 0;
		}
		//**************
		private void panel1_MouseDown(object sender, MouseEventArgs e)
		{
			// Rebuilds the context menu on each right-click so the "Full Size" item appears only
			// when the chart is not already full size.
			if (e.Button == MouseButtons.Right)
			{
				contextMenuStrip1.Items.Clear();
				contextMenuStrip1.Items.Add("Chart Size", null, new System.EventHandler(this.Size_Click));
				if (!MainForm.m_ChartSizeFull)
					contextMenuStrip1.Items.Add("Full Size", null, new System.EventHandler(this.FullScreen_Click));
			}
		}
		//**************
		private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+V sets the picker from clipboard text that parses as a date, and Ctrl+C copies
			// the picker's value.
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
			{
				DateTime x;
				if (DateTime.TryParse(Clipboard.GetText(), out x))
				{
					dtZoomStart.Value = x;
				}
				e.Handled = true;
				return;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
			{
				Clipboard.SetText(dtZoomStart.Value.ToString());
				e.Handled = true;
			}
		}
		//**************
		private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
			{
				DateTime x;
				if (DateTime.TryParse(Clipboard.GetText(), out x))
				{
					dtZoomEnd.Value = x;
				}
				e.Handled = true;
				return;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
			{
				Clipboard.SetText(dtZoomEnd.Value.ToString());
				e.Handled = true;
			}
		}
		//**************
		public void SetupCharts(ScriptReportDefs.PowerPage powerpage)
		{
			// Applies a script page to the interactive form: the demand and rate text and the
			// chart selection, whose change handler redraws. The Y1 and Y2 ranges are written into
			// the power and PF slots of the current definition before a final redraw.
			if (m_PowerCharts.Count == 0)
				return;
			txtDemandInt.Text = powerpage.demandint.ToString();
			txtKWHRate.Text = powerpage.kwhrate.ToString();
			int sidx = cmbPowerCharts.Items.IndexOf(powerpage.powerchart);
			if (sidx >= 0)
			{
				cmbPowerCharts.SelectedIndex = sidx;
			}
			m_PowerCharts[m_CurrChartIdx].axisranges[0].auto = powerpage.y1axisauto;
			if (powerpage.y1axisauto)
			{
				m_PowerCharts[m_CurrChartIdx].axisranges[0].min = "";
				m_PowerCharts[m_CurrChartIdx].axisranges[0].max = "";
			}
			else
			{
				m_PowerCharts[m_CurrChartIdx].axisranges[0].min = powerpage.y1axismin;
				m_PowerCharts[m_CurrChartIdx].axisranges[0].max = powerpage.y1axismax;
			}
			m_PowerCharts[m_CurrChartIdx].axisranges[1].auto = powerpage.y2axisauto;
			if (powerpage.y2axisauto)
			{
				m_PowerCharts[m_CurrChartIdx].axisranges[1].min = "";
				m_PowerCharts[m_CurrChartIdx].axisranges[1].max = "";
			}
			else
			{
				m_PowerCharts[m_CurrChartIdx].axisranges[1].min = powerpage.y2axismin;
				m_PowerCharts[m_CurrChartIdx].axisranges[1].max = powerpage.y2axismax;
			}
			FillChart();
		}
		//**************
		private void cmbPowerCharts_DropDown(object sender, EventArgs e)
		{
			// Checks for a changed configuration before the list opens.
			MainForm.Get().CheckForNewConfig();
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labDate;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1Chart.C1Chart c1Chart1;
		private CalreRen.PictureButton butCapture;
		private System.Windows.Forms.Button butZoomForward;
		private System.Windows.Forms.Button butResetZoom;
		private System.Windows.Forms.Button butZoomBack;
		private System.Windows.Forms.Button butExport;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cmbPowerCharts;
		private System.Windows.Forms.Button butEditChart;
		private System.Windows.Forms.Button butDeleteChart;
		private System.Windows.Forms.Button butNewChart;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox grpZoomSettings;
		private System.Windows.Forms.Button butSetAll;
		private System.Windows.Forms.Button butSetZoom;
		private System.Windows.Forms.Label labZoomEnd;
		private System.Windows.Forms.Label labZoomStart;
		private System.Windows.Forms.DateTimePicker dtZoomEnd;
		private System.Windows.Forms.DateTimePicker dtZoomStart;
		private System.Windows.Forms.Label labEnergyNote2;
		private System.Windows.Forms.Label labEnergyNote1;
		private System.Windows.Forms.Label labEnergyNote3;
		private System.Windows.Forms.TextBox txtDemandInt;
		private System.Windows.Forms.Label labMins;
		private System.Windows.Forms.GroupBox grpDemandInt;
		private System.Windows.Forms.Label labDemandNote3;
		private System.Windows.Forms.Label labDemandNote2;
		private System.Windows.Forms.Label labDemandNote1;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.TextBox AnnotEdit;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox grpKWHRate;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtKWHRate;
		private System.Windows.Forms.Label labEnergyNote4;
		private System.Windows.Forms.Label labPowerSource;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls; the positions set here are replaced by DrawForm on the first
		/// paint. The chart list combo is sorted, which is why chart selection elsewhere goes by
		/// name.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewPower));
			this.panel1 = new System.Windows.Forms.Panel();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.labPowerSource = new System.Windows.Forms.Label();
			this.labEnergyNote4 = new System.Windows.Forms.Label();
			this.AnnotEdit = new System.Windows.Forms.TextBox();
			this.labDemandNote3 = new System.Windows.Forms.Label();
			this.labDemandNote2 = new System.Windows.Forms.Label();
			this.labDemandNote1 = new System.Windows.Forms.Label();
			this.labEnergyNote3 = new System.Windows.Forms.Label();
			this.labEnergyNote2 = new System.Windows.Forms.Label();
			this.labEnergyNote1 = new System.Windows.Forms.Label();
			this.labDate = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
			this.butZoomForward = new System.Windows.Forms.Button();
			this.butResetZoom = new System.Windows.Forms.Button();
			this.butZoomBack = new System.Windows.Forms.Button();
			this.butExport = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.butDeleteChart = new System.Windows.Forms.Button();
			this.butNewChart = new System.Windows.Forms.Button();
			this.butEditChart = new System.Windows.Forms.Button();
			this.cmbPowerCharts = new System.Windows.Forms.ComboBox();
			this.grpZoomSettings = new System.Windows.Forms.GroupBox();
			this.butSetAll = new System.Windows.Forms.Button();
			this.butSetZoom = new System.Windows.Forms.Button();
			this.labZoomEnd = new System.Windows.Forms.Label();
			this.labZoomStart = new System.Windows.Forms.Label();
			this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
			this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
			this.txtDemandInt = new System.Windows.Forms.TextBox();
			this.labMins = new System.Windows.Forms.Label();
			this.grpDemandInt = new System.Windows.Forms.GroupBox();
			this.butPrint = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.grpKWHRate = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtKWHRate = new System.Windows.Forms.TextBox();
			this.butCapture = new CalreRen.PictureButton();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.grpZoomSettings.SuspendLayout();
			this.grpDemandInt.SuspendLayout();
			this.grpKWHRate.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.ContextMenuStrip = this.contextMenuStrip1;
			this.panel1.Controls.Add(this.labPowerSource);
			this.panel1.Controls.Add(this.labEnergyNote4);
			this.panel1.Controls.Add(this.AnnotEdit);
			this.panel1.Controls.Add(this.labDemandNote3);
			this.panel1.Controls.Add(this.labDemandNote2);
			this.panel1.Controls.Add(this.labDemandNote1);
			this.panel1.Controls.Add(this.labEnergyNote3);
			this.panel1.Controls.Add(this.labEnergyNote2);
			this.panel1.Controls.Add(this.labEnergyNote1);
			this.panel1.Controls.Add(this.labDate);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.c1Chart1);
			this.panel1.Location = new System.Drawing.Point(12, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(594, 434);
			this.panel1.TabIndex = 68;
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
			// 
			// labPowerSource
			// 
			this.labPowerSource.AutoSize = true;
			this.labPowerSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labPowerSource.Location = new System.Drawing.Point(150, 43);
			this.labPowerSource.Name = "labPowerSource";
			this.labPowerSource.Size = new System.Drawing.Size(39, 17);
			this.labPowerSource.TabIndex = 76;
			this.labPowerSource.Text = "Wye";
			// 
			// labEnergyNote4
			// 
			this.labEnergyNote4.AutoSize = true;
			this.labEnergyNote4.Location = new System.Drawing.Point(20, 60);
			this.labEnergyNote4.Name = "labEnergyNote4";
			this.labEnergyNote4.Size = new System.Drawing.Size(36, 13);
			this.labEnergyNote4.TabIndex = 75;
			this.labEnergyNote4.Text = "Note4";
			// 
			// AnnotEdit
			// 
			this.AnnotEdit.AcceptsReturn = true;
			this.AnnotEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AnnotEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AnnotEdit.Location = new System.Drawing.Point(398, 9);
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
			// labDemandNote3
			// 
			this.labDemandNote3.AutoSize = true;
			this.labDemandNote3.Location = new System.Drawing.Point(540, 37);
			this.labDemandNote3.Name = "labDemandNote3";
			this.labDemandNote3.Size = new System.Drawing.Size(36, 13);
			this.labDemandNote3.TabIndex = 26;
			this.labDemandNote3.Text = "Note3";
			// 
			// labDemandNote2
			// 
			this.labDemandNote2.AutoSize = true;
			this.labDemandNote2.Location = new System.Drawing.Point(540, 21);
			this.labDemandNote2.Name = "labDemandNote2";
			this.labDemandNote2.Size = new System.Drawing.Size(36, 13);
			this.labDemandNote2.TabIndex = 25;
			this.labDemandNote2.Text = "Note2";
			// 
			// labDemandNote1
			// 
			this.labDemandNote1.AutoSize = true;
			this.labDemandNote1.Location = new System.Drawing.Point(540, 5);
			this.labDemandNote1.Name = "labDemandNote1";
			this.labDemandNote1.Size = new System.Drawing.Size(36, 13);
			this.labDemandNote1.TabIndex = 24;
			this.labDemandNote1.Text = "Note1";
			// 
			// labEnergyNote3
			// 
			this.labEnergyNote3.AutoSize = true;
			this.labEnergyNote3.Location = new System.Drawing.Point(20, 43);
			this.labEnergyNote3.Name = "labEnergyNote3";
			this.labEnergyNote3.Size = new System.Drawing.Size(36, 13);
			this.labEnergyNote3.TabIndex = 23;
			this.labEnergyNote3.Text = "Note3";
			// 
			// labEnergyNote2
			// 
			this.labEnergyNote2.AutoSize = true;
			this.labEnergyNote2.Location = new System.Drawing.Point(20, 27);
			this.labEnergyNote2.Name = "labEnergyNote2";
			this.labEnergyNote2.Size = new System.Drawing.Size(36, 13);
			this.labEnergyNote2.TabIndex = 22;
			this.labEnergyNote2.Text = "Note2";
			// 
			// labEnergyNote1
			// 
			this.labEnergyNote1.AutoSize = true;
			this.labEnergyNote1.Location = new System.Drawing.Point(20, 11);
			this.labEnergyNote1.Name = "labEnergyNote1";
			this.labEnergyNote1.Size = new System.Drawing.Size(36, 13);
			this.labEnergyNote1.TabIndex = 21;
			this.labEnergyNote1.Text = "Note1";
			// 
			// labDate
			// 
			this.labDate.AutoSize = true;
			this.labDate.Location = new System.Drawing.Point(278, 42);
			this.labDate.Name = "labDate";
			this.labDate.Size = new System.Drawing.Size(76, 13);
			this.labDate.TabIndex = 20;
			this.labDate.Text = "StartEndDates";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(207, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(178, 37);
			this.label1.TabIndex = 7;
			this.label1.Text = "Chart Title";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// c1Chart1
			// 
			this.c1Chart1.BackColor = System.Drawing.Color.White;
			this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
			this.c1Chart1.Location = new System.Drawing.Point(16, 85);
			this.c1Chart1.Name = "c1Chart1";
			this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
			this.c1Chart1.Size = new System.Drawing.Size(560, 338);
			this.c1Chart1.TabIndex = 5;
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
			// butZoomForward
			// 
			this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butZoomForward.Location = new System.Drawing.Point(716, 257);
			this.butZoomForward.Name = "butZoomForward";
			this.butZoomForward.Size = new System.Drawing.Size(17, 23);
			this.butZoomForward.TabIndex = 65;
			this.butZoomForward.Text = ">";
			this.butZoomForward.UseVisualStyleBackColor = true;
			this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
			// 
			// butResetZoom
			// 
			this.butResetZoom.Location = new System.Drawing.Point(641, 257);
			this.butResetZoom.Name = "butResetZoom";
			this.butResetZoom.Size = new System.Drawing.Size(75, 23);
			this.butResetZoom.TabIndex = 63;
			this.butResetZoom.Text = "Reset Zoom";
			this.butResetZoom.UseVisualStyleBackColor = true;
			this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
			// 
			// butZoomBack
			// 
			this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butZoomBack.Location = new System.Drawing.Point(624, 257);
			this.butZoomBack.Name = "butZoomBack";
			this.butZoomBack.Size = new System.Drawing.Size(17, 23);
			this.butZoomBack.TabIndex = 64;
			this.butZoomBack.Text = "<";
			this.butZoomBack.UseVisualStyleBackColor = true;
			this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
			// 
			// butExport
			// 
			this.butExport.Location = new System.Drawing.Point(641, 284);
			this.butExport.Name = "butExport";
			this.butExport.Size = new System.Drawing.Size(75, 23);
			this.butExport.TabIndex = 62;
			this.butExport.Text = "Export...";
			this.butExport.UseVisualStyleBackColor = true;
			this.butExport.Click += new System.EventHandler(this.butExport_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(620, 131);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 14);
			this.label2.TabIndex = 59;
			this.label2.Text = "Date:";
			// 
			// listBox1
			// 
			this.listBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 14;
			this.listBox1.Location = new System.Drawing.Point(625, 146);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(104, 102);
			this.listBox1.TabIndex = 58;
			this.listBox1.SelectedValueChanged += new System.EventHandler(this.listBox1_SelectedValueChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.butDeleteChart);
			this.groupBox1.Controls.Add(this.butNewChart);
			this.groupBox1.Controls.Add(this.butEditChart);
			this.groupBox1.Controls.Add(this.cmbPowerCharts);
			this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(616, 7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(123, 121);
			this.groupBox1.TabIndex = 57;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Power Logs:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 17);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(36, 14);
			this.label3.TabIndex = 68;
			this.label3.Text = "Chart:";
			// 
			// butDeleteChart
			// 
			this.butDeleteChart.Location = new System.Drawing.Point(16, 91);
			this.butDeleteChart.Name = "butDeleteChart";
			this.butDeleteChart.Size = new System.Drawing.Size(75, 23);
			this.butDeleteChart.TabIndex = 67;
			this.butDeleteChart.Text = "Delete";
			this.butDeleteChart.UseVisualStyleBackColor = true;
			this.butDeleteChart.Click += new System.EventHandler(this.butDeleteChart_Click);
			// 
			// butNewChart
			// 
			this.butNewChart.Location = new System.Drawing.Point(62, 62);
			this.butNewChart.Name = "butNewChart";
			this.butNewChart.Size = new System.Drawing.Size(47, 23);
			this.butNewChart.TabIndex = 66;
			this.butNewChart.Text = "New...";
			this.butNewChart.UseVisualStyleBackColor = true;
			this.butNewChart.Click += new System.EventHandler(this.butNewChart_Click);
			// 
			// butEditChart
			// 
			this.butEditChart.Location = new System.Drawing.Point(9, 62);
			this.butEditChart.Name = "butEditChart";
			this.butEditChart.Size = new System.Drawing.Size(47, 23);
			this.butEditChart.TabIndex = 65;
			this.butEditChart.Text = "Edit...";
			this.butEditChart.UseVisualStyleBackColor = true;
			this.butEditChart.Click += new System.EventHandler(this.butEditChart_Click);
			// 
			// cmbPowerCharts
			// 
			this.cmbPowerCharts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPowerCharts.FormattingEnabled = true;
			this.cmbPowerCharts.Location = new System.Drawing.Point(9, 33);
			this.cmbPowerCharts.Name = "cmbPowerCharts";
			this.cmbPowerCharts.Size = new System.Drawing.Size(108, 22);
			this.cmbPowerCharts.Sorted = true;
			this.cmbPowerCharts.TabIndex = 64;
			this.cmbPowerCharts.DropDown += new System.EventHandler(this.cmbPowerCharts_DropDown);
			this.cmbPowerCharts.SelectedValueChanged += new System.EventHandler(this.cmbPowerCharts_SelectedValueChanged);
			// 
			// grpZoomSettings
			// 
			this.grpZoomSettings.Controls.Add(this.butSetAll);
			this.grpZoomSettings.Controls.Add(this.butSetZoom);
			this.grpZoomSettings.Controls.Add(this.labZoomEnd);
			this.grpZoomSettings.Controls.Add(this.labZoomStart);
			this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
			this.grpZoomSettings.Controls.Add(this.dtZoomStart);
			this.grpZoomSettings.Location = new System.Drawing.Point(252, 452);
			this.grpZoomSettings.Name = "grpZoomSettings";
			this.grpZoomSettings.Size = new System.Drawing.Size(216, 68);
			this.grpZoomSettings.TabIndex = 69;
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
			// txtDemandInt
			// 
			this.txtDemandInt.Location = new System.Drawing.Point(12, 19);
			this.txtDemandInt.Name = "txtDemandInt";
			this.txtDemandInt.Size = new System.Drawing.Size(44, 20);
			this.txtDemandInt.TabIndex = 71;
			this.txtDemandInt.Leave += new System.EventHandler(this.txtDemandInt_Leave);
			// 
			// labMins
			// 
			this.labMins.AutoSize = true;
			this.labMins.Location = new System.Drawing.Point(58, 22);
			this.labMins.Name = "labMins";
			this.labMins.Size = new System.Drawing.Size(44, 13);
			this.labMins.TabIndex = 72;
			this.labMins.Text = "Minutes";
			// 
			// grpDemandInt
			// 
			this.grpDemandInt.Controls.Add(this.labMins);
			this.grpDemandInt.Controls.Add(this.txtDemandInt);
			this.grpDemandInt.Location = new System.Drawing.Point(620, 351);
			this.grpDemandInt.Name = "grpDemandInt";
			this.grpDemandInt.Size = new System.Drawing.Size(118, 50);
			this.grpDemandInt.TabIndex = 73;
			this.grpDemandInt.TabStop = false;
			this.grpDemandInt.Text = "Demand Interval";
			// 
			// butPrint
			// 
			this.butPrint.Location = new System.Drawing.Point(641, 488);
			this.butPrint.Name = "butPrint";
			this.butPrint.Size = new System.Drawing.Size(75, 23);
			this.butPrint.TabIndex = 74;
			this.butPrint.Text = "Print";
			this.butPrint.UseVisualStyleBackColor = true;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 15000;
			this.toolTip1.InitialDelay = 500;
			this.toolTip1.ReshowDelay = 100;
			this.toolTip1.UseAnimation = false;
			this.toolTip1.UseFading = false;
			// 
			// grpKWHRate
			// 
			this.grpKWHRate.Controls.Add(this.label4);
			this.grpKWHRate.Controls.Add(this.txtKWHRate);
			this.grpKWHRate.Location = new System.Drawing.Point(621, 408);
			this.grpKWHRate.Name = "grpKWHRate";
			this.grpKWHRate.Size = new System.Drawing.Size(118, 50);
			this.grpKWHRate.TabIndex = 74;
			this.grpKWHRate.TabStop = false;
			this.grpKWHRate.Text = "KWH Rate";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(77, 22);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(38, 13);
			this.label4.TabIndex = 72;
			this.label4.Text = "$/kwh";
			// 
			// txtKWHRate
			// 
			this.txtKWHRate.Location = new System.Drawing.Point(12, 19);
			this.txtKWHRate.Name = "txtKWHRate";
			this.txtKWHRate.Size = new System.Drawing.Size(59, 20);
			this.txtKWHRate.TabIndex = 71;
			this.txtKWHRate.Leave += new System.EventHandler(this.txtKWHRate_Leave);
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
			this.butCapture.Location = new System.Drawing.Point(654, 314);
			this.butCapture.Name = "butCapture";
			this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
			this.butCapture.Size = new System.Drawing.Size(43, 31);
			this.butCapture.Stretch = true;
			this.butCapture.TabIndex = 67;
			this.butCapture.Text = "Save To Clipboard";
			this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
			this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
			// 
			// NewPower
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(751, 547);
			this.Controls.Add(this.grpKWHRate);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.grpDemandInt);
			this.Controls.Add(this.grpZoomSettings);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.butCapture);
			this.Controls.Add(this.butZoomForward);
			this.Controls.Add(this.butResetZoom);
			this.Controls.Add(this.butZoomBack);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.butExport);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "NewPower";
			this.Text = "NewPower";
			this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.NewPower_Scroll);
			this.VisibleChanged += new System.EventHandler(this.NewPower_VisibleChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.NewPower_Paint);
			this.Resize += new System.EventHandler(this.NewPower_Resize);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.grpZoomSettings.ResumeLayout(false);
			this.grpZoomSettings.PerformLayout();
			this.grpDemandInt.ResumeLayout(false);
			this.grpDemandInt.PerformLayout();
			this.grpKWHRate.ResumeLayout(false);
			this.grpKWHRate.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
