using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1SpellChecker;
using CalreRen;
using C1.Win.C1Chart;
using C1.C1Preview;

using Microsoft.Win32;
using System.Xml.Serialization;

namespace SiteAnalyzer
{
    public class SymmCompMagAngle : System.Windows.Forms.Form
    {
        //
        // ---------- SymmCompMagAngle ---------- //
        // Site Symmetrical Components Mag/Angle Analysis Form
        //
        //-----------------       Modified log file Notes       ---------
        // <File Header> (14)
        // 0 - ...19 (20)      EPAID
        // 20 - ... 39 (20)    SiteID
        // 40 - ... 59 (20)    EPAVersion
        // 60 - ... 79 (20)    Model
        // 80 - ...83 (4)      FVer
        //---

        //-----------------   Constants   ---------
        public static Color[] SeriesColorTable = { Color.Red, Color.Black, Color.Blue,
                                                   Color.DarkKhaki, Color.DarkMagenta, Color.DarkOliveGreen, Color.DarkOrange,
                                                   Color.DarkOrchid, Color.DarkRed,Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue,
                                                   Color.DarkTurquoise,Color.GreenYellow, Color.DeepPink,
                                                   };
        /// <summary>
        /// Twenty-four labels, two per channel in m_Enabled order (VA, VB, VC, IA, IB, IC, V1, V2,
        /// V0, I1, I2, I0). Series index k is a magnitude when even and an angle when odd, and k /
        /// 2 is its channel, so index 13 is V1 Angle of channel 6.
        /// </summary>
        public static string[] SeriesLabel = { "VA Mag","VA Angle","VB Mag","VB Angle","VC Mag","VC Angle","IA Mag",
                                               "IA Angle","IB Mag","IB Angle","IC Mag","IC Angle",
                                               "V1 Mag","V1 Angle","V2 Mag","V2 Angle","V0 Mag","V0 Angle",
                                               "I1 Mag","I1 Angle","I2 Mag","I2 Angle","I0 Mag","I0 Angle" };


        /// <summary>
        /// Number of selectable channels, one per checkbox; every per-series array is 2 * NUM_CHANS
        /// long because each channel yields a magnitude series and an angle series.
        /// </summary>
        private const int NUM_CHANS = 12;  // actual # chans really * 2

        /// <summary>
        /// Byte length of one binary record; interval-marker records are skipped by reading this
        /// length less the 8 bytes of marker and interval already consumed.
        /// </summary>
        private int m_LogEntrySize = SitePrep.FundVectLogFile.LogEntrySize;   // valid for ver 100
        /// <summary>
        /// First and last sample times of the whole log, filled by GetStartEnd; they bound the Full
        /// Range view, the day list and an unzoomed export.
        /// </summary>
        private DateTime StartDate = new DateTime();
        private DateTime EndDate = new DateTime();

        //-----------------       Log Header Info     ---------
        public const string LOG_INTERVAL_STRING = ",,LogInterval:";              //---- signal to log_interval is next val
        
        /// <summary>
        /// Header strings taken from the four 20-byte text fields of a binary log by
        /// ReadBinaryHeader.
        /// </summary>
        protected string m_EPAID;
        protected string m_SiteID;
        protected string m_EPAVersion;
        protected string m_Model;
        /// <summary>
        /// Format version: the int that ends the binary header, or 1 once the text reader finds its
        /// first data line; FillForm resets it to 0.
        /// </summary>
        private int m_FVer;
        /// <summary>
        /// True from a left press on a plot area until release while a zoom rectangle is dragged;
        /// m_ZoomStartX and m_ZoomEndX are its pixel edges.
        /// </summary>
        private bool m_ZoomActive =false;
        private int m_ZoomStartX;
        private int m_ZoomEndX;
        /// <summary>
        /// Seconds between samples; loaded before each read, changed by interval markers inside the
        /// log, used as the runner step when gaps are detected and in the minimum-drag test on the
        /// magnitude chart.
        /// </summary>
        private int m_LogInterval;
        /// <summary>
        /// Set while FillForm unchecks every box, so each CheckedChanged handler's FillChart only
        /// clears the charts instead of reading the file once per box.
        /// </summary>
        private bool m_SkipFill = false;
        /// <summary>
        /// DateTime.MinValue here means no zoom is active and GetZoomStartEnd falls back to the day
        /// list selection; m_ZoomEnd is DateTime.MaxValue in that state.
        /// </summary>
        private DateTime m_ZoomStart = DateTime.MinValue;
        /// <summary>
        /// Data time under the pointer when a zoom drag began; set on mouse down and paired with
        /// the release time on mouse up.
        /// </summary>
        private DateTime m_ZoomStartt = DateTime.MinValue;
        private DateTime m_ZoomEnd = DateTime.MaxValue;

        private float m_VMagLo = float.MaxValue;
        private float m_VMagHi = float.MinValue;
        private float m_IMagLo = float.MaxValue;
        private float m_IMagHi = float.MinValue;
        private float m_AngleLo = float.MaxValue;
        private float m_AngleHi = float.MinValue;
        /// <summary>
        /// Counts of enabled voltage and current channels, and among them the per-phase
        /// (fundamental) ones; recomputed by every Fill call and read by the axis menu setup, the
        /// range setup and GetIDX.
        /// </summary>
        private int m_vct = 0;
        private int m_cct = 0;
        private int m_vctfund = 0;
        private int m_cctfund = 0;
        /// <summary>
        /// Off-screen charts used only while printing; RenderReport replaces them with new charts
        /// and butPrint_Click disposes them once the preview closes.
        /// </summary>
        private C1.Win.C1Chart.C1Chart m_PrintMagChart = new C1Chart();
        private C1.Win.C1Chart.C1Chart m_PrintAngleChart = new C1Chart();
        private PrintSetupReg m_PrintSetupReg;
        /// <summary>
        /// Zoom history with ZoomIdx as the entry on view; NewSite and Reset Zoom write a single
        /// full-range entry at index 0, and a new zoom drops any entries after the current one.
        /// </summary>
        private List<ZoomLoc> ZoomList = new List<ZoomLoc>();
        private int ZoomIdx;
        private Annotations m_c1Chart1Annot;
        private Annotations m_c1Chart2Annot;
        /// <summary>
        /// Axis range choices for the volt, amp and angle axes. The volt and amp lists share the
        /// menu bound to c1Chart1 and the angle list has its own menu on c1Chart2; a range whose
        /// auto flag is false overrides the padded data range in SetMagChartRanges and
        /// SetAngleChartRanges.
        /// </summary>
        YAxisRangeMenu.RangeList m_VRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.RangeList m_IRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.AxisRange m_VAxisRange = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu.AxisRange m_IAxisRange = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu m_YAxisRangeMenu = new YAxisRangeMenu();
        YAxisRangeMenu.RangeList m_AngleRangeList = new YAxisRangeMenu.RangeList();
        YAxisRangeMenu.AxisRange m_AngleAxisRange = new YAxisRangeMenu.AxisRange();
        YAxisRangeMenu m_AngleYAxisRangeMenu = new YAxisRangeMenu();

        // ------  Data Export Info  -----------
        private string m_ExportFile = "";

        // --------- available channels ------
        private bool[] m_Enabled = new bool[NUM_CHANS];

        /// <summary>
        /// Wires each chart to its own annotation helper and hidden edit box, loads the last export
        /// path, sets small black axis fonts and registers both Y-axis range menus with FillChart
        /// as their redraw callback. Both annotation helpers and both range menus share
        /// contextMenuStrip1, so the mouse handlers add or clear its items per click.
        /// </summary>
        public SymmCompMagAngle()
        {
            InitializeComponent();
            m_c1Chart1Annot = new Annotations(c1Chart1, true, this.AnnotEdit, this.contextMenuStrip1);
            m_c1Chart1Annot.SetVertUnit("");
            m_c1Chart2Annot = new Annotations(c1Chart2, true, this.AnnotEdit2, this.contextMenuStrip1);
            m_c1Chart2Annot.SetVertUnit("");

            m_ExportFile = GetExportFPath();

            Font fsmall = new Font("Verdana", 8f, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = fsmall;
            c1Chart1.ChartArea.AxisX.ForeColor =Color.Black;
            c1Chart1.ChartArea.AxisY.Font = fsmall;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY2.Font = fsmall;
            c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;
            c1Chart2.ChartArea.AxisX.Font = fsmall;
            c1Chart2.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart2.ChartArea.AxisY.Font = fsmall;
            c1Chart2.ChartArea.AxisY.ForeColor = Color.Black;


            // Both menus are registered under the same name; the regid values distinguish the
            // volt, amp and angle lists.
            m_YAxisRangeMenu.Init("SymmCompMagAngle", contextMenuStrip1, c1Chart1, new YAxisRangeMenu.FillChartFunc(FillChart));
            m_VRangeList.regid = "VRangeList";
            m_IRangeList.regid = "IRangeList";
            m_AngleYAxisRangeMenu.Init("SymmCompMagAngle", contextMenuStrip1, c1Chart2, new YAxisRangeMenu.FillChartFunc(FillChart));
            m_AngleRangeList.regid = "AngleRangeList";


            // Print options such as orientation and the comment block are read here and written
            // back after each print preview.
            m_PrintSetupReg = new PrintSetupReg("SymmCompMagAngle");
            m_PrintSetupReg.ReadRegVals();
        }

        //------------------------------ GetExportFPath ------------
        //     
        //------------------------------ GetExportFPath ------------
        private string GetExportFPath()
        {
            // Registry.GetValue returns null when the key itself is missing and the given default
            // when only the value is missing, so both cases yield an empty path.
            if (Registry.GetValue(MainForm.ProgKey, "SymmCompMagAngleExportFile", "") == null)
                return "";
            return (string)Registry.GetValue(MainForm.ProgKey, "SymmCompMagAngleExportFile", "");
        }
        
        //------------------------------ SetExportFPath ------------
        //     
        //------------------------------ SetExportFPath ------------
        private void SetExportFPath(string fpath)
        {
            // Remembers the chosen export path so the next Export dialog opens in the same folder;
            // called only after a name not ending in .xls is accepted.
            Registry.SetValue(MainForm.ProgKey, "SymmCompMagAngleExportFile", fpath);
        }

        //------------------------------ ReadBinaryHeader ------------
        public int ReadBinaryHeader(BinaryReader br)
        {
            //        0 - ...19 (20)      EPAID
            //        20 - ... 39 (20)    SiteID
            //        40 - ... 59 (20)    EPAVersion
            //        60 - ... 79 (20)    Model
            //        80-83    FVer
            try
            {
                // Reads the fixed 84-byte header: four 20-byte text fields, then a 32-bit version.
                // A short read on a text field returns -1; a missing version throws
                // EndOfStreamException, which is an IOException and also returns -1. On success
                // the reader sits at the first record.
                byte[] b = new byte[20];

                b = br.ReadBytes(20);
                if (b.Length < 20)
                    return -1;
                m_EPAID = Utils.ByteArrayToString(b);
                           
                b = br.ReadBytes(20);
                if (b.Length < 20)
                    return -1;
                m_SiteID = Utils.ByteArrayToString(b);
                                
                b = br.ReadBytes(20);
                if (b.Length < 20)
                    return -1;
                m_EPAVersion = Utils.ByteArrayToString(b);
                                    
                b = br.ReadBytes(20);
                if (b.Length < 20)
                    return -1;
                m_Model = Utils.ByteArrayToString(b);
                             
                m_FVer = br.ReadInt32();
            }
            catch (System.IO.IOException exp)
            {
                System.Console.WriteLine(exp);
                return -1;
            }
 
            return 0;
        }

        //------------------------------ GetLogIntervalBinary ------------
        public int GetLogIntervalBinary(string fname)
        {
            Stream fs = null;
            BinaryReader br = null;

            try
            {
                // Opens the binary log only long enough to pass the header and let RMSVolts read
                // the interval from the records. Returns -1 when the file can't be opened or the
                // header is short; a message is shown in both cases except when MyFileOpen returns
                // null.
                fs = Utils.MyFileOpen(fname,System.IO.FileMode.Open,
                            System.IO.FileAccess.Read,System.IO.FileShare.Read );
                if ( fs == null )
                    return -1;

                br = new BinaryReader(fs);
            }
            catch (Exception exp)
            {
                System.Console.WriteLine (exp);
                if (br != null)
                    br.Close();
                if (fs != null)
                    fs.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + exp.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error );
                return -1;
            }

            if (ReadBinaryHeader(br)<0)
            {
                br.Close();
                fs.Close();
                MessageBox.Show("Error reading file: " + fname);
                return -1;
            }

            int li = RMSVolts.GetLogIntervalBinary(br, m_LogEntrySize);

            br.Close();
            fs.Close();
            return li;
        }

        //------------------------------ GetLogIntervalASCII ------------
        public int GetLogIntervalASCII(string fname)
        {
            int loginterval=0;
            StreamReader sr = null;

            try
            {
                // An IOException is reported and leaves the interval at 0, which the check below
                // turns into the default.
                sr = new System.IO.StreamReader(fname);
                loginterval = RMSVolts.GetLogIntervalASCII(sr);
            }
            catch (System.IO.IOException exp)
            {
                System.Console.WriteLine(exp);
                System.Windows.Forms.MessageBox.Show("File I/O Exception: " + exp.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }

            // A missing or non-positive interval becomes 300 seconds, so this path never hands a
            // zero step to the readers.
            if ( loginterval <=0)
                return 300;
            return loginterval;
        }

        //----------------------------------- AssignColors ------------
        //
        //
        //----------------------------------- AssignColors ------------
        private void AssignColors()
        {
            // Recolours existing series in table order: magnitude group 0 from index 0, group 1
            // continuing after group 0's count, and the angle chart again from 0. With three volt
            // and two amp series, the amp series take colours 3 and 4.
            int magcnt = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
            int cnt = magcnt;

            for (int k = 0; k < cnt; k++)
            {
                c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[k].LineStyle.Color = SeriesColorTable[k];
            }

            cnt = c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Count;
            for (int k = 0; k < cnt; k++)
            {
                c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList[k].LineStyle.Color = SeriesColorTable[k+magcnt];
            }


            cnt = c1Chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
            for (int k = 0; k < cnt; k++)
            {
                c1Chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[k].LineStyle.Color = SeriesColorTable[k];
            }

        }
        
        //--------------------------------- Fill ------------
        //  Fill Data type is "Symm Comp" or "Sequence"
        //---------------------------------
        private void Fill(C1Chart chmag, C1Chart changle, DateTime dtStart, DateTime dtEnd,
            List<DateTime>[] datevals, List<float>[] symvals)
        {
            // Adds one chart series per non-empty list: magnitudes (even indexes) to chmag and
            // angles (odd) to changle. The volt/amp counts come from m_Enabled, not from the
            // lists. FillChart's menu and range setup read these counts afterwards, so Fill must
            // run first.
            if (datevals.Length == 0)
                return;

            m_vct = 0;
            m_cct = 0;
            m_vctfund = 0;
            m_cctfund = 0;
            // Example: VA, VB and I1 checked gives m_vct 2, m_vctfund 2, m_cct 1 and m_cctfund 0,
            // since I1 (channel 9) is neither a volt nor a fundamental channel.
            for (int k = 0; k < m_Enabled.Length; k++)
            {
                if (!m_Enabled[k])
                    continue;
                if (IsVoltChan(k))
                {
                    m_vct++;
                    if (IsFundChan(k))
                        m_vctfund++;
                }
                else
                {
                    m_cct++;
                    if (IsFundChan(k))
                        m_cctfund++;
                }
            }

            // With both kinds shown, volts take the left axis and amps the right; with amps only,
            // they move to the left axis.
            if ( m_vct >0)
            {
                chmag.ChartArea.AxisY.Text = "Magnitude - Volts";
                if (m_cct > 0)
                    chmag.ChartArea.AxisY2.Text = "Magnitude - Amps";
            }
            else
            {
                chmag.ChartArea.AxisY.Text = "Magnitude - Amps";
            }
            changle.ChartArea.AxisY.Text = "Angle";


            //----- Add Series to Chart 
            int nu = 0;
            // Each list index maps to SeriesLabel by position; lists of disabled channels stay
            // empty and are skipped here.
            for (int k = 0; k < symvals.Length; k++)
            {            
                if ( symvals[k].Count >0)
                {
                    ChartDataSeries ds = new ChartDataSeries();
                    ChartSymbolStyle css = new ChartSymbolStyle();
                    ChartLineStyle cls = new ChartLineStyle();
                    css.Shape = SymbolShapeEnum.None;
                    ds.SymbolStyle = css;
                    // nu counts series actually added, magnitudes and angles together, so nu / 2
                    // gives a magnitude and its angle the same colour and the next channel the
                    // next colour. Example: VA and IB enabled add series 0, 1, 8, 9 with nu 0 to
                    // 3, coloured Red, Red, Black, Black.
                    cls.Color = SeriesColorTable[nu / 2];
                    cls.Thickness = 2;
                    ds.LineStyle = cls;
                    ds.Display = SeriesDisplayEnum.Show;
                    ds.Label = SeriesLabel[k];
                    ds.X.CopyDataIn(datevals[k].ToArray());
                    ds.Y.CopyDataIn(symvals[k].ToArray());
                    nu++;
                    ds.LineStyle.MiterLimit = 0;

                    // A magnitude goes to group 0 (left axis) when it is a volt channel or no
                    // volts are shown, otherwise to group 1 (right axis); SetMagChartRanges reads
                    // the groups by the same rule.
                    if (k % 2 == 0)     //---&&&&& Magitude  &&&&--------
                    {
                        if (IsVoltChan(k / 2) || m_vct==0)
                            chmag.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(ds);
                        else
                            chmag.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Add(ds);
                    }
                    else    //---&&&&& Angle  &&&&--------
                        changle.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(ds);
                }
            }
        }

        //------------------------ SetupMagYAxisMenus -----------
        // set up mag Y-axis right click menus,
        // set left/right axis active
        //------------------------ SetupMagYAxisMenus -----------
        private void SetupMagYAxisMenus(int vct, int cct)
        {
            // Points the magnitude range menu at the volt settings for the left axis and at the
            // amp settings for the right when both are present, or at the amp settings for the
            // left axis when only currents are shown; with neither, the menu is left as it was.
            if (vct>0)
            {
                m_YAxisRangeMenu.SetValues(0, m_VAxisRange, m_VRangeList);
                if (cct>0)
                {
                    m_YAxisRangeMenu.SetY2Active(true);
                    m_YAxisRangeMenu.SetValues(1, m_IAxisRange, m_IRangeList);
                }
                else
                    m_YAxisRangeMenu.SetY2Active(false);
            }
            else
            {
                if (cct>0)
                {
                    m_YAxisRangeMenu.SetValues(0, m_IAxisRange, m_IRangeList);
                    m_YAxisRangeMenu.SetY2Active(false);
                }
            }
        }


        //----------------- GetMinMax-----------
        private void GetMinMax(C1Chart ch, int grpidx, ref float datlo, ref float dathi)
        {
            // loop all series (left and right)
            for (int j = 0; j < ch.ChartGroups[grpidx].ChartData.SeriesList.Count; j++)
            {
                // Widens datlo/dathi over every series of the group. Callers start them at
                // float.MaxValue/float.MinValue, so an empty group leaves datlo at MaxValue, which
                // callers test for; a MinY or MaxY equal to float.MaxValue is ignored.
                float fy = (float)ch.ChartGroups[grpidx].ChartData.SeriesList[j].MinY;
                if (fy < datlo && fy != float.MaxValue)
                    datlo = fy;
                fy = (float)ch.ChartGroups[grpidx].ChartData.SeriesList[j].MaxY;
                if (fy > dathi && fy != float.MaxValue)
                    dathi = fy;
            }
        }

        //----------------- SetMagChartRanges-----------
        //
        //----------------- SetMagChartRanges-----------
        //           
        private void SetMagChartRanges(C1Chart ch)
        {
            float datlo;
            float dathi;
            float rmin;
            float rmax;

            // A fixed range from the menu wins unless GetRangeValues rejects it or leaves rmin
            // unset; either way badrange makes the automatic range below apply instead.
            if (m_vct>0)
            {
                datlo = float.MaxValue;
                dathi = float.MinValue;
                GetMinMax(ch,0,ref datlo,ref dathi);

                bool badrange = false;
                if ( !m_VAxisRange.auto )       // if not auto get regkey range
                {
                    rmin = float.MaxValue;
                    rmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(m_VAxisRange, datlo, dathi, ref rmin, ref rmax) && rmin != float.MaxValue)
                        ch.ChartArea.AxisY.SetMinMax(rmin, rmax);
                    else
                        badrange = true;
                }

                if (m_VAxisRange.auto || badrange)
                {
                    float ymin = 0.0f;            // adjust the range
                    float ymax = 1.0f;
                    // The automatic range pads 10% of the data span on each side: data 100 to 120
                    // gives 98 to 122. With no data the axis is 0 to 1.
                    if (datlo != float.MaxValue)
                    {
                        float ydiff = dathi - datlo;
                        ymin = datlo - ydiff * 0.1f;        // put 10% space above and below
                        ymax = dathi + ydiff * 0.1f;
                    }
                    ch.ChartArea.AxisY.SetMinMax(ymin, ymax);
                }
            }
            if (m_cct>0)
            {
                datlo = float.MaxValue;
                dathi = float.MinValue;
                int a = 0;
                // Amp series sit in group 1 only when volts occupy group 0, as Fill places them,
                // and their range then goes to AxisY2 rather than AxisY.
                if (m_vct>0)
                    a = 1;
                GetMinMax(ch,a,ref datlo,ref dathi);

                bool badrange = false;
                if ( !m_IAxisRange.auto)       // if not auto get regkey range
                {
                    rmin = float.MaxValue;
                    rmax = float.MinValue;
                    if (YAxisRangeMenu.GetRangeValues(m_IAxisRange, datlo, dathi, ref rmin, ref rmax) && rmin != float.MaxValue)
                    {
                        if ( m_vct >0)
                            ch.ChartArea.AxisY2.SetMinMax(rmin, rmax);
                        else
                            ch.ChartArea.AxisY.SetMinMax(rmin, rmax);
                    }
                    else
                        badrange = true;
                }

                if (m_IAxisRange.auto || badrange)
                {
                    float ymin = 0.0f;            // adjust the range
                    float ymax = 1.0f;
                    if (datlo != float.MaxValue)
                    {
                        float ydiff = dathi - datlo;
                        ymin = datlo - ydiff * 0.1f;        // put 10% space above and below
                        ymax = dathi + ydiff * 0.1f;
                    }
                    if (m_vct > 0)
                        ch.ChartArea.AxisY2.SetMinMax(ymin, ymax);
                    else
                        ch.ChartArea.AxisY.SetMinMax(ymin, ymax);
                }
            }

        }

        //----------------- SetAngleChartRanges-----------
        //
        //----------------- SetAngleChartRanges-----------
        //           
        private void SetAngleChartRanges(C1Chart ch)
        {
            // Same fixed-or-padded logic as SetMagChartRanges for the single angle group. Computed
            // sequence angles lie in 0 to 360, so data spanning all of that becomes -36 to 396.
            float datlo = float.MaxValue;
            float dathi = float.MinValue;
            GetMinMax(ch,0,ref datlo,ref dathi);

            bool badrange = false;
            if ( !m_AngleAxisRange.auto)       // if not auto get regkey range
            {
                float rmin = float.MaxValue;
                float rmax = float.MinValue;
                if (YAxisRangeMenu.GetRangeValues(m_AngleAxisRange, datlo, dathi, ref rmin, ref rmax) && rmin != float.MaxValue)
                    ch.ChartArea.AxisY.SetMinMax(rmin, rmax);
                else
                    badrange = true;
            }
            
            if (m_AngleAxisRange.auto || badrange)
            {
                float ymin = 0.0f;            // adjust the range
                float ymax = 1.0f;
                if (datlo != float.MaxValue)
                {
                    float ydiff = dathi - datlo;
                    ymin = datlo - ydiff * 0.1f;        // put 10% space above and below
                    ymax = dathi + ydiff * 0.1f;
                }
                ch.ChartArea.AxisY.SetMinMax(ymin, ymax);
            }

        }

        /// <summary>
        /// Resolves the window to display: the zoom window when one is set, else the whole log for
        /// Full Range, else midnight to midnight of the selected day (day D 00:00 to day D+1
        /// 00:00).
        /// </summary>
        public void GetZoomStartEnd(ref DateTime dtStart, ref DateTime dtEnd)
        {
            dtStart=m_ZoomStart;
            dtEnd=m_ZoomEnd;

            if ( dtStart == DateTime.MinValue)
            {
                if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
                {
                    dtStart=StartDate;
                    dtEnd=EndDate;
                }
                else
                {
                    dtStart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                    dtEnd = Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1.0);
                }
            }
        }

        //------------------------------ FillChart ------------
        //  
        //
        //------------------------------ FillChart ------------
        private void FillChart()
        {
            // Redraws both on-screen charts for the current window and lays out the form again. It
            // copies the window into the date label and the zoom pickers so Set and All start from
            // what is shown, then clears stale annotation tooltips.
            Cursor oldCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            DateTime dtStart = new DateTime();
            DateTime dtEnd = new DateTime();
            GetZoomStartEnd(ref dtStart,ref dtEnd);

            FillChart(c1Chart1,c1Chart2,dtStart,dtEnd);
            DrawForm();
            Cursor = oldCursor;
            if ( dtStart != DateTime.MinValue)
            {
                labDate.Text = dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm");
                dtZoomStart.Value=dtStart;
                dtZoomEnd.Value=dtEnd;
            }
            m_c1Chart1Annot.ClearLastToolTip();
            m_c1Chart2Annot.ClearLastToolTip();
        }

        //------------------------------ FillChart ------------
        //  
        //
        //------------------------------ FillChart ------------
        private void FillChart(C1Chart chmag, C1Chart changle, DateTime dtStart, DateTime dtEnd)
        {
            // Series are removed before any early return, so a skipped fill, no enabled channel,
            // no selected day or a missing log leaves both charts empty rather than showing old
            // data.
            chmag.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            chmag.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();
            changle.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAll();
            
            if ( m_SkipFill)
                return;

            bool ena = false;
            for ( int k=0; k<m_Enabled.Length; k++)
            {
                if ( m_Enabled[k])
                {
                    ena = true;
                    break;
                }
            }
            if ( !ena)
                return;

            if (listBox1.SelectedItem == null)
                return;

            // The text log is used when both exist. GetStartEnd and ExportData check the files in
            // the same order, so the day list, charts and export all read one file.
            if ( File.Exists(SitePanel.GetSitePath() + "\\FundVect.log"))
            {
                FillChartASCII(chmag,changle,dtStart,dtEnd);
            }
            else if ( File.Exists(SitePanel.GetSitePath() + "\\FundVect.lgd"))
            {
                FillChartBinary(chmag,changle,dtStart,dtEnd);
            }
            else
                return;

            chmag.Legend.Compass = CompassEnum.North;
            chmag.Legend.Visible = true;
            changle.Legend.Compass = CompassEnum.North;
            changle.Legend.Visible = true;

            // *** Attempt to determine how to scale the X axis labels time, day, month
            System.TimeSpan dtspan = new TimeSpan(0);
            // The span is measured to one second before dtEnd, so exactly one day (00:00 to next
            // 00:00 gives 23:59:59) still gets hour labels and 00:00 to 00:05 (4:59) gets seconds.
            // Under 5 minutes shows seconds, under a day hours and minutes, otherwise month and
            // day only.
            DateTime dtlessSec = dtEnd.AddSeconds(-1.0);
            dtspan = dtStart.Subtract(dtlessSec);
            chmag.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            changle.ChartArea.AxisX.AnnoFormat = FormatEnum.DateManual;
            if (Math.Abs(dtspan.TotalMinutes) < 5.0)
            {
                chmag.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
                changle.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm:ss";
            }
            else if (Math.Abs(dtspan.TotalDays) < 1.0)
            {
                chmag.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
                changle.ChartArea.AxisX.AnnoFormatString = "MM/dd HH:mm";
            }
            else
            {
                chmag.ChartArea.AxisX.AnnoFormatString = "MM/dd";
                changle.ChartArea.AxisX.AnnoFormatString = "MM/dd";
            }
            chmag.ChartArea.AxisX.AutoMajor = true;
            chmag.ChartArea.AxisX.AutoMinor = false;
            chmag.ChartArea.AxisX.UnitMinor = 0;
            changle.ChartArea.AxisX.AutoMajor = true;
            changle.ChartArea.AxisX.AutoMinor = false;
            changle.ChartArea.AxisX.UnitMinor = 0;

            // A resolved window pins both X axes to it as OLE automation dates, the X unit the
            // mouse handlers convert back with FromOADate; otherwise the chart picks its own
            // limits.
            if (dtStart != DateTime.MinValue)
            {
                chmag.ChartArea.AxisX.Min = dtStart.ToOADate();
                chmag.ChartArea.AxisX.Min = dtStart.ToOADate();
                chmag.ChartArea.AxisX.Max = dtEnd.ToOADate();
                changle.ChartArea.AxisX.Min = dtStart.ToOADate();
                changle.ChartArea.AxisX.Min = dtStart.ToOADate();
                changle.ChartArea.AxisX.Max = dtEnd.ToOADate();
            }
            else
            {
                chmag.ChartArea.AxisX.AutoMin = true;
                chmag.ChartArea.AxisX.AutoMax = true;
                changle.ChartArea.AxisX.AutoMin = true;
                changle.ChartArea.AxisX.AutoMax = true;
            }
            // Must follow Fill, which sets the m_vct and m_cct used by both the menu setup and the
            // magnitude range logic.
            SetupMagYAxisMenus(m_vct,m_cct);
            SetMagChartRanges(chmag);
            SetAngleChartRanges(changle);

            Utils.CalcYMajorUnit(chmag, chmag.ChartArea.AxisY);
            Utils.CalcYMajorUnit(chmag, chmag.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(chmag, chmag.ChartArea.AxisX);
            Utils.CalcYMajorUnit(changle, changle.ChartArea.AxisY);
            Utils.CalcYMajorUnit(changle, changle.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(changle, changle.ChartArea.AxisX);
        }

        //------------------------------ IsVoltChan ------------
        //
        //
        //------------------------------ IsVoltChan ------------
        private bool IsVoltChan(int chan)
        {
            // Channels 0 to 2 (VA, VB, VC) and 6 to 8 (V1, V2, V0) are voltages; every other
            // index, including ones past 11, counts as current.
            if (chan < 3)
                return true;
            if (chan >= 6 && chan < 9)
                return true;
            return false;
        }

        //------------------------------ IsFundChan ------------
        //
        //
        //------------------------------ IsFundChan ------------
        private bool IsFundChan(int chan)
        {
            // Channels 0 to 5 are the measured per-phase values; 6 and up are the computed
            // sequence components.
            if (chan < 6)
                return true;
            return false;
        }


        //---------------------------------- ComputeDataBinary ------------
        // called to update list of charts
        //---------------------------------- ComputeDataBinary ------------
        private bool ComputeDataBinary(DateTime dtStart, DateTime dtEnd, bool compress, 
            ref List<DateTime>[] dtlist, ref List<float>[] symmcompvals)
        {
            // Reads the binary log and fills 24 time/value lists for the enabled channels inside
            // dtStart..dtEnd. A runner time t0 walks forward in steps of m_LogInterval while t1b
            // holds the timestamp of the next unread record. A record that is due is read and
            // stored at its own time. When the next record is later than the runner, one
            // float.MaxValue gap sample is stored and the runner jumps to that record. Returns
            // false only when the file or header can't be read.
            string fname = SitePanel.GetSitePath() + "\\FundVect.lgd";

            Stream fs = null;
            BinaryReader br = null;

            // The file is opened once separately to get the starting interval; marker records met
            // below may change it.
            m_LogInterval = GetLogIntervalBinary(fname);

            uint u = 0;
            float[] t1;
            DateTime t1b = new DateTime();      // latest log entry read
            DateTime t0 = new DateTime();       // runner
            bool stop = false;

            // ---------- Open the voltage file  --------
            try
            {
                fs = Utils.MyFileOpen(fname, System.IO.FileMode.Open,
                            System.IO.FileAccess.Read, System.IO.FileShare.Read);
                if (fs == null)
                    return false;
                br = new BinaryReader(fs);
            }
            catch (Exception exp)
            {
                System.Console.WriteLine(exp);
                if (br != null)
                    br.Close();
                if (fs != null)
                    fs.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + exp.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ReadBinaryHeader(br)<0)
            {
                br.Close();
                fs.Close();
                MessageBox.Show("Error reading file: " + fname);
                return false;
            }

            // --- chans: mag then angle, VA,VB,VC,IA,IB,IC,V1,V2,V0,I1,I2,I0 
            dtlist = new List<DateTime>[2 * NUM_CHANS];
            // Lists are created for all 24 series although only enabled channels receive points,
            // so later code meets empty lists rather than nulls.
            symmcompvals = new List<float>[2 * NUM_CHANS];
            for (int k = 0; k < symmcompvals.Length; k++)
            {
                dtlist[k] = new List<DateTime>();
                symmcompvals[k] = new List<float>();
            }

            // ------  load first entry ------
            u = 0;
            t0 = new DateTime();
            t1b = new DateTime();
            stop = false;

            try
            {
                // A first word of 0xFFFFFFFF marks an interval record: its next int is the new
                // interval and the rest of the record is skipped. Any other word is the record's
                // time. An empty file, or one holding only markers, ends in EndOfStreamException
                // and sets stop, so no points are produced.
                while (true)
                {
                    u = br.ReadUInt32();
                    if ( u != 0xFFFFFFFF)
                        break;
                    m_LogInterval = br.ReadInt32();
                    br.ReadBytes(m_LogEntrySize - 8);
                }
                // The site time offset is added to the raw time word before it becomes a DateTime.
                t1b = Utils.Time_T2DateTime(u + (uint)MainForm.m_TimeOffsetSecs);
                t0 = t1b;
            }
            catch (System.IO.EndOfStreamException)
            {
                stop = true;
            }

            bool donewithfile = false;
            t1 = new float[2 * NUM_CHANS];
            TimeSpan tspanmin30 = new TimeSpan(0);
            tspanmin30 = dtEnd.Subtract(dtStart);
            int compressionfactor = 1;
            if (compress)
            {
                // The factor is the window in seconds divided by 800, at least 1: a one-day window
                // gives 86400 / 800 = 108, and a window under 800 seconds gives 1. The factor and
                // each series' running min, max, their times and next boundary time are handed to
                // SymmCompLogs.CompVal.
                compressionfactor = (int)(tspanmin30.TotalSeconds) / 800;
                if (compressionfactor < 1)
                    compressionfactor = 1;
            }
            
            // Initialize the max and mins
            float[] symmcompmax = new float[NUM_CHANS * 2];
            float[] symmcompmin = new float[NUM_CHANS * 2];
            DateTime[] maxtime = new DateTime[NUM_CHANS * 2];
            DateTime[] mintime = new DateTime[NUM_CHANS * 2];
            DateTime[] nextavgtime = new DateTime[NUM_CHANS * 2];
            // Running state per series starts empty: max at float.MinValue, min at float.MaxValue,
            // both times at DateTime.MaxValue, and the next boundary at dtStart.
            for (int k = 0; k < symmcompmax.Length; k++)
            {
                symmcompmax[k] = float.MinValue;
                symmcompmin[k] = float.MaxValue;
                maxtime[k] = DateTime.MaxValue;
                mintime[k] = DateTime.MaxValue;
                nextavgtime[k] = dtStart;
            }


            // Cancelling the status dialog ends the read with whatever has been collected; the
            // file is still closed below.
            while (!stop && !MainForm.Get().StatusDialog.Canceled())
            {
                // t0b is the time a stored sample is stamped with: the runner for a gap, or the
                // record's own time when a record is read.
                DateTime t0b = t0;              // store current time;
                for (int k = 0; k < t1.Length; k++)
                    t1[k] = float.MaxValue;

                // A record is due when its time is at or before the runner; otherwise every slot
                // of t1 keeps float.MaxValue, which is what marks a gap.
                tspanmin30 = t1b.Subtract(t0);
                if (tspanmin30.TotalSeconds <= 0)
                {
                    // ----- read the next record -----------
                    try
                    {
                        t0b = t1b;              // store current time;

                        // ----------- read the mag ----
                        for (int k = 0; k < t1.Length / 2; k++)
                        {
                            // The first 12 floats of a record are magnitude and angle in degrees
                            // for VA, VB, VC, IA, IB, IC, landing in slots 0 to 11 in SeriesLabel
                            // order.
                            t1[k] = br.ReadSingle();
                        }

                        // ----------- now compute the symm comps -----------

                        for (int k = 0; k < t1.Length / 4; k++)         // k= fund, v12, v0, i0, i12,i0
                        {
                            // Six passes fill slots 12 to 23: pp selects voltages (0) for k 0 to 2
                            // and currents (6) for k 3 to 5. p0 is 120 degrees in radians. k % 3
                            // == 0 rotates phase B by 120 and C by 240 degrees, k % 3 == 1 by 240
                            // and 120, and k % 3 == 2 adds nothing, so the three sums land in the
                            // V1, V2, V0 (or I1, I2, I0) slots.
                            float p0 = (float)(2.0943952);
                            float p1 = 0;
                            float p2 = 0;
                            int pp = 0;
                            if (k >= 3)     //----- fund and v12 components offset
                                pp = 6;
                            if ((k % 3) == 0)      //-------v0, i0-----
                            {
                                p1 = p0;
                                p2 = p0 * 2;
                            }
                            else if ((k % 3) == 1)      //-------v12, i12-----
                            {
                                p1 = p0 * 2;
                                p2 = p0;
                            }
                            // a and b are the real and imaginary parts of the rotated phasor sum.
                            // Example, balanced set VA 100 at 0, VB 100 at 240, VC 100 at 120
                            // degrees: for k 0 all three rotate to 0 degrees, summing to 300 for a
                            // magnitude of 100; for k 1 they sit at 0, 120 and 240 degrees and
                            // cancel to 0.
                            float a = (float)(t1[pp] * Math.Cos(t1[pp + 1] * Math.PI / 180)
                                    + t1[pp + 2] * Math.Cos(t1[pp + 3] * Math.PI / 180 + p1)
                                    + t1[pp + 4] * Math.Cos(t1[pp + 5] * Math.PI / 180 + p2));
                            float b = (float)(t1[pp] * Math.Sin(t1[pp + 1] * Math.PI / 180)
                                    + t1[pp + 2] * Math.Sin(t1[pp + 3] * Math.PI / 180 + p1)
                                    + t1[pp + 4] * Math.Sin(t1[pp + 5] * Math.PI / 180 + p2));
                            // Dividing by 3 gives the component magnitude. The angle is turned
                            // into degrees and moved from -180..180 into 0..360, so -90 becomes
                            // 270.
                            t1[k * 2 + (t1.Length / 2)] = (float)Math.Sqrt(a * a + b * b) / 3;

                            float ang;
                            ang = (float)Math.Atan2(b, a) * 180 / 3.1415927f;
                            if (ang < 0f)
                                ang += 360f;
                            t1[k * 2 + (t1.Length / 2) + 1] = ang;
                        }

                        donewithfile = false;


                        //-------------------- read next time ---------------------
                        while (true)
                        {
                            // Reads ahead to the next timestamp, skipping interval markers.
                            // Reaching the end here still keeps the record just computed, because
                            // stop only ends the loop after that record is stored.
                            u = br.ReadUInt32();
                            if ( u != 0xFFFFFFFF )
                                break;
                            m_LogInterval = br.ReadInt32();
                            br.ReadBytes(m_LogEntrySize - 8);
                        }
                        t1b = Utils.Time_T2DateTime(u + (uint)MainForm.m_TimeOffsetSecs);

                    }
                    catch (System.IO.EndOfStreamException)
                    {
                        stop = true;
                    }
                }

                // Stores a record that was read, or one gap sample right after a stored record; a
                // second non-read pass in a row stores nothing. The window test uses the runner t0
                // while the stored time is t0b.
                if (!donewithfile || t1[0] != float.MaxValue)
                {
                    if (t0 >= dtStart && t0 <= dtEnd)
                    {
                        for (int k = 0; k < symmcompvals.Length; k++)
                        {
                            if ( m_Enabled[k/2] )
                            {
                                // Uncompressed mode, used by export, appends every sample, so all
                                // enabled series receive the same number of points in the same
                                // order.
                                if ( compress )
                                    SymmCompLogs.CompVal(t1[k], t0b, ref nextavgtime[k], compressionfactor,
                                        ref dtlist[k], ref symmcompvals[k],
                                        ref symmcompmin[k], ref symmcompmax[k], ref mintime[k], ref maxtime[k]);
                                else
                                {
                                    dtlist[k].Add(t0b);
                                    symmcompvals[k].Add(t1[k]);
                                }
                            }
                        }
                    }
                }

                // After a gap the runner jumps to the next record's time; otherwise it steps one
                // interval. Trace with 300 s and records at 10:00, 10:05, 10:20: store 10:00,
                // store 10:05, the runner at 10:10 finds 10:20 not due and stores a gap at 10:10,
                // then jumps to 10:20 and reads it.
                donewithfile = (t1[0] == float.MaxValue);
                if (donewithfile)
                    t0 = t1b;
                else
                    t0 = t0.AddSeconds( m_LogInterval );
                // A runner more than one interval past the next record is pulled back to that
                // record's time: with a 60-second interval, runner 10:10 and next record 10:08,
                // the runner becomes 10:08.
                tspanmin30 = t0.Subtract(t1b);
                if (tspanmin30.TotalSeconds > m_LogInterval )
                    t0 = t1b;

                // Leaving the window ends the read; in compressed mode each enabled series gets
                // one last CompVal call with float.MaxValue at time t0b.
                if (t0 > dtEnd)
                {
                    for (int k = 0; k < symmcompvals.Length; k++)
                    {
                        if (m_Enabled[k/2] && compress)
                            SymmCompLogs.CompVal(float.MaxValue, t0b, ref nextavgtime[k] , compressionfactor, ref dtlist[k], ref symmcompvals[k],
                                ref symmcompmin[k], ref symmcompmax[k], ref mintime[k], ref maxtime[k]);
                    }
                    stop = true;
                }

            }

            br.Close();
            fs.Close();

            return true;
        }


        //---------------------------------- FillChartBinary ------------
        // called to update list of charts
        //---------------------------------- FillChartBinary ------------
        private bool FillChartBinary(C1.Win.C1Chart.C1Chart chmag, C1.Win.C1Chart.C1Chart changle,
            DateTime dtStart, DateTime dtEnd)
        {
            // Binary path of FillChart: compressed data for the window, then Fill adds the series.
            // Returns false, leaving the charts empty, when the file can't be read.
            List<DateTime>[] dtlist = new List<DateTime>[2*NUM_CHANS];
            List<float>[] symmcompvals = new List<float>[2*NUM_CHANS];

            if ( !ComputeDataBinary(dtStart,dtEnd, true, ref dtlist, ref symmcompvals))
                return false;
            
            Fill(chmag,changle, dtStart, dtEnd, dtlist, symmcompvals);
            return true;
        }

        //---------------------------------- ComputeDataASCII ------------
        // called to update list of charts
        //---------------------------------- ComputeDataASCII ------------
        private bool ComputeDataASCII(DateTime dtStart, DateTime dtEnd, bool compress, 
            ref List<DateTime>[] dtlist, ref List<float>[] symmcompvals)
        {
            // Text counterpart of ComputeDataBinary. Data lines are tab-separated: a date/time,
            // then the 12 magnitude/angle values. Lines starting with a comma are metadata, and
            // ",,LogInterval:N" changes the interval mid-file. The runner dtin is compared with
            // the time dt of the current line, and the line is consumed when dt is less than one
            // interval past the runner. Always returns true; an IOException is reported in a
            // message box.
            string fname = SitePanel.GetSitePath() + "\\FundVect.log";

            m_LogInterval = GetLogIntervalASCII(fname);
            StreamReader sr = null;
            string line;

            try
            {
                sr = new System.IO.StreamReader(fname);
                bool stop;
                TimeSpan tspanmin30 = new TimeSpan(0);
                line = sr.ReadLine();
                if (line != null)
                    line = line.Trim();

                DateTime dtin = DateTime.MinValue;        // always the first
                while (line != null)
                {
                    // Skips blank and metadata lines up to the first data line, recognised by a
                    // tab after position 0; its time seeds the runner.
                    line = line.Trim();
                    if (line != "")
                    {
                        if (line[0] == ',')
                        {
                            if (line.StartsWith(LOG_INTERVAL_STRING))
                                m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                        }
                        else
                        {
                            int ix = line.IndexOf('\t');
                            if (ix > 0)
                            {
                                dtin = Convert.ToDateTime(line.Substring(0, ix));
                                m_FVer = 1;
                                break;
                            }
                        }
                    }
                    line = sr.ReadLine();
                }
                
                // --- chans: mag then angle, VA,VB,VC,IA,IB,IC,V1,V2,V0,I1,I2,I0 
                dtlist = new List<DateTime>[NUM_CHANS*2];
                symmcompvals = new List<float>[NUM_CHANS*2];
                for (int k = 0; k < symmcompvals.Length; k++)
                {
                    dtlist[k] = new List<DateTime>();
                    symmcompvals[k] = new List<float>();
                }

                // A file with no data line leaves line null and every list empty.
                stop = (line == null);
                bool donewithline = false;
                char[] delim = new char[1] { '\t' };
                float[] val = new float[2*NUM_CHANS];
                tspanmin30 = new TimeSpan(0);
                tspanmin30 = dtEnd.Subtract(dtStart);
                int compressionfactor = 1;
                if ( compress )
                {
                    compressionfactor = (int)( tspanmin30.TotalSeconds)/800;
                    if (compressionfactor < 1)
                        compressionfactor = 1;
                }

                    // Initialize the max and mins
                float[] symmcompmax = new float[NUM_CHANS * 2];
                float[] symmcompmin = new float[NUM_CHANS * 2];
                DateTime[] maxtime = new DateTime[NUM_CHANS * 2];
                DateTime[] mintime = new DateTime[NUM_CHANS * 2];
                DateTime[] nextavgtime = new DateTime[NUM_CHANS * 2];
                for (int k = 0; k < symmcompmax.Length; k++)
                {
                    symmcompmax[k] = float.MinValue;
                    symmcompmin[k] = float.MaxValue;
                    maxtime[k] = DateTime.MaxValue;
                    mintime[k] = DateTime.MaxValue;
                    nextavgtime[k] = dtStart;
                }
                
                while (!stop && !MainForm.Get().StatusDialog.Canceled())
                {
                    for (int k = 0; k < val.Length; k++)
                        val[k] = float.MaxValue;

                    DateTime dt0 = dtin;
                    int ix = 0;
                    int ix2 = line.IndexOf('\t');
                    // With ix at 0, Substring(0, ix2) is the text before the first tab, the
                    // date/time field.
                    DateTime dt = Convert.ToDateTime(line.Substring(ix, ix2));

                    tspanmin30 = dt.Subtract(dtin);
                    // Trace with 300 s and lines at 10:00, 10:05, 10:20: the first two are read
                    // and stored at their own times. The runner reaches 10:10, and 10:20 is 600 s
                    // ahead of it, so a gap is stored at 10:10. The runner then jumps to 10:20.
                    if (tspanmin30.TotalSeconds < m_LogInterval)
                    {
                        dt0 = dt;

                            // ----------- read the mag ----
                        for (int k = 0; k < val.Length / 2; k++)
                        {
                            // Fields are taken between successive tabs; the last has no trailing
                            // tab and runs to the end of the line.
                            ix = ix2 + 1;
                            ix2 = line.IndexOf('\t', ix);
                            if (ix2 < 0)
                                ix2 = line.Length;
                            val[k] = Convert.ToSingle(line.Substring(ix, ix2 - ix));
                        }

                            // ----------- now compute the symm comps -----------

                        for ( int k=0;k<val.Length/4;k++)       // k= fund, v12, v0, i0, i12,i0
                        {
                            // Same sequence-component math as the binary reader, from slots 0 to
                            // 11 into 12 to 23.
                            float p0=(float)( 2.0943952);
                            float p1=0;
                            float p2=0;
                            int p = 0;
                            if (k>=3)     //----- fund and v12 components offset
                                p=6;
                            if ( ( k %3)==0)      //-------v0, i0-----
                            {
                                p1=p0;
                                p2=p0*2;
                            }
                            else if ( (k %3)==1)      //-------v12, i12-----
                            {
                                p1=p0*2;
                                p2=p0;
                            }
                            float a = (float)(val[p] * Math.Cos(val[p+1]*Math.PI/180)
                                    +val[p+2]*Math.Cos(val[p+3]*Math.PI/180+p1)
                                    +val[p+4]*Math.Cos(val[p+5]*Math.PI/180+p2));
                            float b = (float)(val[p] * Math.Sin(val[p+1]*Math.PI/180)
                                    +val[p+2]*Math.Sin(val[p+3]*Math.PI/180+p1)
                                    +val[p+4]*Math.Sin(val[p+5]*Math.PI/180+p2));
                            val[k * 2 + (val.Length / 2)] = (float)Math.Sqrt(a * a + b * b)/3;

                            float ang;
                            ang = (float)Math.Atan2(b, a)*180/3.1415927f;
                            if ( ang<0f)
                                ang += 360f;
                            val[k*2 + (val.Length/2) + 1] = ang;
                        }

                        donewithline = false;
                        // Reads ahead to the next data line, applying interval lines on the way;
                        // at end of file line becomes null and the loop stops after this record is
                        // stored.
                        while (true)
                        {
                            line = sr.ReadLine();
                            if (line == null)
                                break;
                            line = line.Trim();
                            if (line != "")
                            {
                                if (line[0] == ',')
                                {
                                    if (line.StartsWith(LOG_INTERVAL_STRING))
                                        m_LogInterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                                }
                                else if (line.IndexOf('\t') > 0)
                                    break;
                            }
                        }
                    }

                    // The storage rule and window test mirror the binary reader, with dtin as the
                    // runner and dt0 as the stamp.
                    if (!donewithline || val[0] != float.MaxValue)
                    {
                        if (dtin >= dtStart && dtin <= dtEnd)
                        {
                            if (compress)
                            {
                                for (int k = 0; k < symmcompvals.Length; k++)
                                {
                                    if (m_Enabled[k/2])
                                    {
                                        SymmCompLogs.CompVal(val[k], dt0, ref nextavgtime[k],
                                            compressionfactor, ref dtlist[k], 
                                            ref symmcompvals[k],
                                            ref symmcompmin[k], ref symmcompmax[k],
                                            ref mintime[k], ref maxtime[k]);
                                    }
                                }
                            }
                            else
                            {
                                for (int k = 0; k < symmcompvals.Length; k++)
                                {
                                    if (m_Enabled[k/2])
                                    {
                                        dtlist[k].Add(dt0);
                                        symmcompvals[k].Add(val[k]);
                                    }
                                }
                            }
                        }

                    }
                    // After a gap the runner jumps to the unread line's time dt; otherwise it
                    // steps one interval and is pulled back to dt if it ran more than an interval
                    // past it.
                    donewithline = (val[0] == float.MaxValue);
                    if (donewithline)
                        dtin = dt;
                    else
                        dtin = dtin.AddSeconds(m_LogInterval);
                    tspanmin30 = dtin.Subtract(dt);
                    if (tspanmin30.TotalSeconds > m_LogInterval)
                        dtin = dt;

                    if (line == null)
                        stop = true;
                    // On leaving the window in compressed mode, each enabled series gets a final
                    // CompVal call with the current values and time dt0.
                    if (dtin > dtEnd)
                    {
                        if (compress)
                        {
                            for (int k = 0; k < symmcompvals.Length; k++)
                            {
                                if ( m_Enabled[k/2])
                                {
                                    SymmCompLogs.CompVal(val[k], dt0, ref nextavgtime[k], compressionfactor,
                                        ref dtlist[k], ref symmcompvals[k],
                                        ref symmcompmin[k], ref symmcompmax[k], ref mintime[k], ref maxtime[k]);
                                }
                            }
                        }
                        stop = true;
                    }
                }
            }
            catch (System.IO.IOException exp)
            {
                System.Console.WriteLine(exp);
                System.Windows.Forms.MessageBox.Show("File I/O Exception: " + exp.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            return true;
        }

        //---------------------------------- FillChartASCII ------------
        // called to update list of charts
        //---------------------------------- FillChartASCII ------------
        private bool FillChartASCII(C1.Win.C1Chart.C1Chart chmag, C1.Win.C1Chart.C1Chart changle,
            DateTime dtStart, DateTime dtEnd)
        {
            // Text path of FillChart, with the same contract as FillChartBinary.
            List<DateTime>[] dtlist = new List<DateTime>[2*NUM_CHANS];
            List<float>[] symmcompvals = new List<float>[2*NUM_CHANS];

            if (!ComputeDataASCII(dtStart,dtEnd,true,ref dtlist, ref symmcompvals))
                    return false;

            Fill(chmag,changle,dtStart, dtEnd, dtlist, symmcompvals);
            return true;
        }


        //-------------------------------- RefreshOnConfigLoad -------------
        public void RefreshOnConfigLoad()
        {
            UpdateRangeLists();
        }

        private void UpdateRangeLists()
        {
            // The volt and amp lists are both read from the magnitude menu and the angle list from
            // the angle menu.
            m_YAxisRangeMenu.GetRangeList(ref m_VRangeList);
            m_YAxisRangeMenu.GetRangeList(ref m_IRangeList);
            m_AngleYAxisRangeMenu.GetRangeList(ref m_AngleRangeList);
        }

        //-------------------------------- Import -------------
        // called to update list of charts
        //-------------------------------- Import -------------
        public bool Import()
        {
            // Loads saved annotations for both charts, re-reads the range lists and gives each
            // list its axis slot: volts to axis 0 and amps to axis 1 of the magnitude menu, angles
            // to axis 0 of the angle menu. SetupMagYAxisMenus reassigns the magnitude slots once
            // the enabled channels are known.
            m_c1Chart1Annot.Load(AnnotationFile.ChartID.SymmCompMagAngle1);
            m_c1Chart2Annot.Load(AnnotationFile.ChartID.SymmCompMagAngle2);

            UpdateRangeLists();

            m_YAxisRangeMenu.SetValues(0, m_VAxisRange, m_VRangeList);
            m_YAxisRangeMenu.SetValues(1, m_IAxisRange, m_IRangeList);
            m_AngleYAxisRangeMenu.SetValues(0, m_AngleAxisRange, m_AngleRangeList);

            return true;
        }

        //------------------------------ DrawForm ------------
        //  resize form, and control and chart sizes according
        //  to form resizing
        //------------------------------ DrawForm ------------
        private void DrawForm()
        {
            // Lays out the form by hand on every paint. The panel holding title, date and both
            // charts gets what is left after the zoom group and the right-hand column, and the two
            // charts split the panel height. Sizes come from the window in full-size mode, or from
            // the saved inch size otherwise.
            Rectangle c = this.DisplayRectangle;     // client area
            Rectangle r = this.ClientRectangle;     // full form area

            // Example at the designer size 776 x 589: height 589 - 69 - 24 = 496 and width 776 -
            // (17 + 75 + 17) - 36 = 631.
            int height = r.Height - grpZoomSettings.Height - 24;
            int width = r.Width - (butZoomBack.Width + butResetZoom.Width + butZoomForward.Width) - 36;

            if (!MainForm.m_ChartSizeFull)
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize ,
                    MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef,ref width, ref height);

            // In full-size mode the panel is kept at least as tall as the right-hand column and at
            // least 500 pixels wide; the saved inch size is not clamped.
            int minheight = label2.Height + listBox1.Height + grpImbalanceChannels.Height + 
                butResetZoom.Height + 24 + 2 + 8 + butCapture.Height;

            if (MainForm.m_ChartSizeFull)
            {
                if (height < minheight)
                    height = minheight;

                if ( width < 500)
                    width = 500;
            }

            panel1.Location = new Point(c.X + 12, c.Top + 8);
            panel1.Size = new Size(width - 2, height - 2);

            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            labDate.Location = new Point((panel1.Width - labDate.Width) / 2, label1.Location.Y + label1.Height + 8);
            c1Chart1.Location = new Point(0, labDate.Location.Y + labDate.Height + 8);
            // Each chart gets half of the space below the date label less an 8-pixel gap; the
            // angle chart takes the remainder, so rounding ends up there.
            int chtht = (panel1.Height - c1Chart1.Location.Y - 8 - 2) / 2;
            c1Chart1.Size = new Size(panel1.Width - 2, chtht);
            c1Chart2.Location = new Point(0, c1Chart1.Location.Y + chtht + 8);
            c1Chart2.Size = new Size(panel1.Width - 2, panel1.Height - c1Chart2.Location.Y -2);

            c1Chart1.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart1.ChartArea.Location = new Point(0, 0);
            // The plot area shrinks by the legend height plus 8 pixels, and the legend is centred
            // below it.
            c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Legend.Size.Height - 8);
            c1Chart1.Legend.Location = new Point((c1Chart1.ChartArea.Size.Width - c1Chart1.Legend.Size.Width) / 2, c1Chart1.ChartArea.Location.Y + c1Chart1.ChartArea.Size.Height);

            c1Chart2.ChartArea.Margins.SetMargins(5, 5, 5, 5);
            c1Chart2.ChartArea.Location = new Point(0, 0);
            c1Chart2.ChartArea.Size = new Size(c1Chart2.Size.Width, c1Chart2.Size.Height - c1Chart2.Legend.Size.Height - 8);
            c1Chart2.Legend.Location = new Point((c1Chart2.ChartArea.Size.Width - c1Chart2.Legend.Size.Width) / 2, c1Chart2.ChartArea.Location.Y + c1Chart2.ChartArea.Size.Height);

            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY);
            Utils.CalcYMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(c1Chart1, c1Chart1.ChartArea.AxisX);
            Utils.CalcYMajorUnit(c1Chart2, c1Chart2.ChartArea.AxisY);
            Utils.CalcYMajorUnit(c1Chart2, c1Chart2.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(c1Chart2, c1Chart2.ChartArea.AxisX);

            // Right-hand column, top to bottom: date label, day list, channel group, the zoom
            // buttons in a row, then Export, Capture and, when MainForm.m_InHouse is set, Print.
            label2.Location = new Point(panel1.Location.X + panel1.Width + 12, panel1.Location.Y);
            listBox1.Location = new Point(label2.Location.X, label2.Location.Y + label2.Height + 2);
            
            grpImbalanceChannels.Location = new Point( listBox1.Location.X, listBox1.Location.Y + listBox1.Height + 8);
            butZoomBack.Location = new Point(grpImbalanceChannels.Location.X, grpImbalanceChannels.Location.Y + grpImbalanceChannels.Height + 8);
            butResetZoom.Location = new Point(butZoomBack.Location.X + butZoomBack.Width,
                butZoomBack.Location.Y);
            butZoomForward.Location = new Point(butResetZoom.Location.X + butResetZoom.Width,
                butZoomBack.Location.Y);
            butViewData.Location = new Point(grpImbalanceChannels.Location.X + (grpImbalanceChannels.Width - butViewData.Width) / 2,
                butResetZoom.Location.Y + butResetZoom.Height + 8);
            butCapture.Location = new Point(butResetZoom.Location.X + (butResetZoom.Width - butCapture.Width) / 2,
                butViewData.Location.Y + butViewData.Height + 8);

            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
                butPrint.Location = new Point(butResetZoom.Location.X,
                     butCapture.Location.Y + butCapture.Height + 8);

            int wd = grpZoomSettings.Width;
            grpZoomSettings.Location = new Point(panel1.Location.X + (panel1.Width - wd) / 2,
                panel1.Location.Y + panel1.Height + 8);

        }

        //-----------------------------------------
        // ---------- GetStartEndBinary ----------
        //
        //-----------------------------------------
        private bool GetStartEndBinary(string fname)
        {
            // Opens the binary log, checks the header and lets RMSVolts.GetStartEndBinary fill
            // StartDate and EndDate; false on any failure.
            Stream fs = null;
            BinaryReader br = null;

            try
            {
                fs = Utils.MyFileOpen(fname, System.IO.FileMode.Open,
                            System.IO.FileAccess.Read, System.IO.FileShare.Read);
                if (fs == null)
                    return false;

                br = new BinaryReader(fs);
            }
            catch (Exception exp)
            {
                System.Console.WriteLine(exp);
                if (br != null)
                    br.Close();
                if (fs != null)
                    fs.Close();
                MessageBox.Show("Unable to Open file: " + fname + "\n\n" + exp.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ReadBinaryHeader(br)<0)
            {
                br.Close();
                fs.Close();
                MessageBox.Show("Error reading file: " + fname);
                return false;
            }

            bool result = RMSVolts.GetStartEndBinary(br, m_LogEntrySize, ref StartDate, ref EndDate);
            br.Close();
            fs.Close();
            return result;
        }

        //-----------------------------------------
        // ---------------- GetStartEndASCII ------------
        // 
        //-----------------------------------------
        private bool GetStartEndASCII(string fname)
        {
            StreamReader sr = null;
            try
            {
                // Text counterpart; an IOException is reported and gives false.
                sr = new System.IO.StreamReader(fname);

                bool result = RMSVolts.GetStartEndASCII(sr, ref StartDate, ref EndDate);
                return result;
            }
            catch (System.IO.IOException exp)
            {
                System.Console.WriteLine(exp);
                System.Windows.Forms.MessageBox.Show("File I/O Exception: " + exp.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
            }
            return false;
        }

        //-----------------------------------------
        // ----------- GetStartEnd ----------
        //
        //-----------------------------------------
        private bool GetStartEnd()
        {
            string fname;

            // Same file preference as FillChart, text log first, then binary; false when the site
            // has neither.
            fname = SitePanel.GetSitePath() + "\\FundVect.log";
            if ( File.Exists(fname))
            {
                return GetStartEndASCII(fname);
            }
            fname = SitePanel.GetSitePath() + "\\FundVect.lgd";
            if (File.Exists(fname))
            {
                return GetStartEndBinary(fname);
            }
            return false;
        }

        //--------------------------- FillDateListBox ----------------
        // 
        //--------------------------- FillDateListBox ----------------
        public void FillDateListBox()
        {
            // Adds Full Range followed by one DateTime item for each calendar day the log touches.
            // Items are appended, so the list must already be cleared, as NewSite does. A log from
            // 22:00 on day D to 01:00 on day D+2 gives Full Range, D, D+1, D+2.
            if (!GetStartEnd())
                return;

            //---------- fill date list box ----------
            DateTime dt = StartDate;

            listBox1.Items.Add("Full Range");

            for (; dt.Date <= EndDate.Date; dt = dt.AddDays(1))
            {
                listBox1.Items.Add(dt.Date);
            }
        }

        //------------------ NewSite ---------
        // called when a new Site is selected
        //------------------ NewSite ---------
        public void NewSite()
        {
            // Clears the chart data sources and the day list, and resets the zoom history to a
            // single full-range entry.
            c1Chart1.DataSource = null;
            c1Chart2.DataSource = null;
            this.listBox1.Items.Clear();
            ZoomSet(0,DateTime.MinValue, DateTime.MaxValue);
        }

        //-----------------------------------------------------
        // FillForm -----------------------------------------
        //    called at the end of NewSite when all info is valid
        //-----------------------------------------------------
        public void FillForm()
        {
            // Unchecks every channel without reading the file once per box, rebuilds the day list,
            // selects Full Range and draws. With nothing enabled, the final FillChart only clears
            // the charts.
            m_FVer = 0;
            for (int k = 0; k < NUM_CHANS; k++)
                m_Enabled[k] = false;

            m_SkipFill = true;
            chkVA.Checked=false;
            chkVB.Checked = false;
            chkVC.Checked = false;
            chkIA.Checked = false;
            chkIB.Checked = false;
            chkIC.Checked = false;
            chkV1.Checked = false;
            chkV2.Checked = false;
            chkV0.Checked = false;
            chkI1.Checked = false;
            chkI2.Checked = false;
            chkI0.Checked = false;
            m_SkipFill = false;

            FillDateListBox();
            if (listBox1.Items.Count > 0)
                listBox1.SelectedIndex = 0;

            FillChart();
        }

        //-----------------------------------------------------
        // NoData ------------------- 
        //
        //-----------------------------------------------------
        public bool NoData()
        {
            // True when the site folder holds neither log file.
            if ( File.Exists(SitePanel.GetSitePath() + "\\FundVect.lgd") ||  
                File.Exists((SitePanel.GetSitePath() + "\\FundVect.log")))
                return false;
            return true;
        }  

        private void labI3_Click(object sender, EventArgs e)
        {

        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Full Range drops any zoom. A day pick while zoomed keeps the zoom's time of day and
            // length on the new day without adding a history entry, so a zoom of 08:00 to 10:00
            // becomes 08:00 to 10:00 on the picked day. A day pick while unzoomed shows that whole
            // day through GetZoomStartEnd.
            if (listBox1.SelectedIndex != -1)
            {
                if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
                {
                    if (m_ZoomStart != DateTime.MinValue)
                        ZoomSet(0,DateTime.MinValue, DateTime.MaxValue);
                }
                else if (m_ZoomStart != DateTime.MinValue) // first time through, full range
                {
                    DateTime dtstart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                    TimeSpan tspan;
                    tspan = new TimeSpan(0);
                    tspan = m_ZoomEnd.Subtract(m_ZoomStart);

                    m_ZoomStart = dtstart.Add(m_ZoomStart.TimeOfDay);
                    m_ZoomEnd = m_ZoomStart.Add(tspan);
                }
                FillChart();
            }
        }

//--------------------------------------- c1ChartX_MouseDoubleDown
//
//---------------------------------------
        private void c1Chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click inside the plot area opens the event log at the time under the
            // pointer; clicks in the margins are ignored.
            int x = c1Chart1.ChartArea.PlotArea.Location.X;
            int x1 = x + c1Chart1.ChartArea.PlotArea.Size.Width;

            if (e.X < x || e.X > x1)
                return;

            //----- get/set the start time, not afraid of overwriting time as it is rolled later ------
            double a = 0;
            double b = 0;
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(e.X, 0, ref a, ref b))
            {
                DateTime dt = DateTime.FromOADate(a);
                MainForm.Get().EventLogForm.GoToDateTime(dt,5);
            }
        }

        private void c1Chart2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int x = c1Chart2.ChartArea.PlotArea.Location.X;
            int x1 = x + c1Chart2.ChartArea.PlotArea.Size.Width;

            if (e.X < x || e.X > x1)
                return;

            //----- get/set the start time, not afraid of overwriting time as it is rolled later ------
            double a = 0;
            double b = 0;
            if (c1Chart2.ChartGroups[0].CoordToDataCoord(e.X, 0, ref a, ref b))
            {
                DateTime dt = DateTime.FromOADate(a);
                MainForm.Get().EventLogForm.GoToDateTime(dt,5);
            }
        }

//--------------------------------------- c1ChartX_MouseDown
//
//---------------------------------------
        private ContextMenuStrip contextMenuStrip1;
        
        /// <summary>
        /// Opens the chart size dialog, whose redraw callback switches off full-size mode; the
        /// shared context menu is then emptied so the next right-click rebuilds it.
        /// </summary>
        private void Size_Click(object sender, EventArgs e)
        {
            ChartSizeDialog diag = new ChartSizeDialog();

            diag.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            diag.m_RedrawChartFunc = new RedrawChart(ResizeChart);

            diag.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        private void FullScreen_Click(object sender, EventArgs e)
        {
            // Switches to sizing from the window and redraws.
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }


        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }

        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            // Annotation handling comes first. When it accepts the press, Chart Size and, unless
            // already full size, Full Size are appended to the shared menu. Otherwise a
            // right-click goes to the range menu, and only a left press with data starts a zoom
            // drag, its pixel clamped to the plot area so the anchor time lies on the axis.
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (!MainForm.m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
                return;
            }

            if (e.Button == MouseButtons.Right &&
                m_YAxisRangeMenu.MouseDown(sender, e))
                return;

            if (e.Button != MouseButtons.Left)
                return;

            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;


            int x = c1Chart1.ChartArea.PlotArea.Location.X;
            int x1 = x + c1Chart1.ChartArea.PlotArea.Size.Width;

            double a = 0;
            double b = 0;
            int ix = e.X;
            if (ix < x)
                ix = x;
            if (ix > x1)
                ix = x1;
            if (c1Chart1.ChartGroups[0].CoordToDataCoord(ix, 0, ref a, ref b))
            {
                m_ZoomStartt = DateTime.FromOADate(a);
                m_ZoomActive = true;
                m_ZoomStartX = m_ZoomEndX = ix;
            }
        }

        private void c1Chart2_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_c1Chart2Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (!MainForm.m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
                return;
            }
            if (e.Button == MouseButtons.Right &&
                m_AngleYAxisRangeMenu.MouseDown(sender, e))
                return;

            if (e.Button != MouseButtons.Left)
                return;

            if (c1Chart2.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;


            int x = c1Chart2.ChartArea.PlotArea.Location.X;
            int x1 = x + c1Chart2.ChartArea.PlotArea.Size.Width;

            double a = 0;
            double b = 0;
            int ix = e.X;
            if (ix < x)
                ix = x;
            if (ix > x1)
                ix = x1;
            if (c1Chart2.ChartGroups[0].CoordToDataCoord(ix, 0, ref a, ref b))
            {
                m_ZoomStartt = DateTime.FromOADate(a);
                m_ZoomActive = true;
                m_ZoomStartX = m_ZoomEndX = ix;
            }
        }

//--------------------------------------- c1ChartX_MouseMove
//
//---------------------------------------
        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseMove(e))
                return;

            // While dragging, the free edge follows the pointer clamped to the plot area, and the
            // chart repaints so PaintPlotArea draws the rectangle. A move with the left button no
            // longer down cancels the drag. With no drag, the annotation helper may change the
            // cursor.
            if (m_ZoomActive)
            {
                if (e.Button != MouseButtons.Left)
                {
                    m_ZoomActive = false;
                    return;
                }
                Point po = c1Chart1.ChartArea.PlotArea.Location;
                int x = po.X;
                int x1 = x + c1Chart1.ChartArea.PlotArea.Size.Width;
                if (e.X < x)
                    m_ZoomEndX = x;
                else if (e.X > x1)
                    m_ZoomEndX = x1;
                else
                    m_ZoomEndX = e.X;

                c1Chart1.Invalidate();
            }
            else
            {
                Cursor cursor = Cursor;
                if (m_c1Chart1Annot.AnnotCursor(e, ref cursor))
                    Cursor = cursor;
            }
        }

        private void c1Chart2_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_c1Chart2Annot.Annot_MouseMove(e))
                return;

            if (m_ZoomActive)
            {
                if (e.Button != MouseButtons.Left)
                {
                    m_ZoomActive = false;
                    return;
                }
                Point po = c1Chart2.ChartArea.PlotArea.Location;
                int x = po.X;
                int x1 = x + c1Chart2.ChartArea.PlotArea.Size.Width;
                if (e.X < x)
                    m_ZoomEndX = x;
                else if (e.X > x1)
                    m_ZoomEndX = x1;
                else
                    m_ZoomEndX = e.X;

                c1Chart2.Invalidate();
            }
            else
            {
                Cursor cursor = Cursor;
                if (m_c1Chart2Annot.AnnotCursor(e, ref cursor))
                    Cursor = cursor;
            }
        }

//--------------------------------------- c1ChartX_MouseUp
//
//---------------------------------------
        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends a zoom drag: the release pixel is clamped one pixel beyond the plot area,
            // turned into a time and put in order with the anchor. When the span exceeds five log
            // intervals, the window is clipped to the current axis limits and pushed as a new
            // zoom; with a 300-second interval a drag must cover more than 1500 seconds. The chart
            // is refilled in either case.
            if (m_c1Chart1Annot.Annot_MouseUp(e))
            {
                return;
            }

            if (!m_ZoomActive)
                return;
            m_ZoomActive = false;

            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            int x = c1Chart1.ChartArea.PlotArea.Location.X-1;
            int x1 = x + c1Chart1.ChartArea.PlotArea.Size.Width+1;

            double a = 0;
            double b = 0;
            int ix = e.X;
            if (ix < x)
                ix = x;
            if (ix > x1)
                ix = x1;
            if (!c1Chart1.ChartGroups[0].CoordToDataCoord(ix, 0, ref a, ref b))
                return;

            DateTime dtstart = m_ZoomStartt;
            DateTime dtend = DateTime.FromOADate(a);
            if (dtstart >= dtend)
            {
                DateTime dttmp = dtstart;
                dtstart = dtend;
                dtend = dttmp;
            }
            TimeSpan tspan = new TimeSpan(0);
            tspan = dtend.Subtract(dtstart);
            if (Math.Abs(tspan.TotalSeconds) / m_LogInterval > 5)
            {
                if (dtstart < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min))
                    dtstart = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
                if (dtend > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max))
                    dtend = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);

                ZoomIdx++;
                ZoomSet(ZoomIdx,dtstart, dtend);
            }
            FillChart();
        }

        private void c1Chart2_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_c1Chart2Annot.Annot_MouseUp(e))
            {
                return;
            }

            if (!m_ZoomActive)
                return;
            m_ZoomActive = false;

            if (c1Chart2.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            int x = c1Chart2.ChartArea.PlotArea.Location.X-1;
            int x1 = x + c1Chart2.ChartArea.PlotArea.Size.Width+1;

            double a = 0;
            double b = 0;
            int ix = e.X;
            if (ix < x)
                ix = x;
            if (ix > x1)
                ix = x1;
            if (!c1Chart2.ChartGroups[0].CoordToDataCoord(ix, 0, ref a, ref b))
                return;

            DateTime dtstart = m_ZoomStartt;
            DateTime dtend = DateTime.FromOADate(a);
            if (dtstart >= dtend)
            {
                DateTime dttmp = dtstart;
                dtstart = dtend;
                dtend = dttmp;
            }
            TimeSpan tspan = new TimeSpan(0);
            tspan = dtend.Subtract(dtstart);
            // The angle chart uses a fixed two-minute minimum instead of the interval test, and
            // refills only when it zooms.
            if (Math.Abs(tspan.TotalSeconds) >= 120)
            {
                if (dtstart < DateTime.FromOADate(c1Chart2.ChartArea.AxisX.Min))
                    dtstart = DateTime.FromOADate(c1Chart2.ChartArea.AxisX.Min);
                if (dtend > DateTime.FromOADate(c1Chart2.ChartArea.AxisX.Max))
                    dtend = DateTime.FromOADate(c1Chart2.ChartArea.AxisX.Max);

                ZoomIdx++;
                ZoomSet(ZoomIdx,dtstart, dtend);
                FillChart();
            }
        }

        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            // Paints the optional watermark, then the drag rectangle from its leftmost pixel edge
            // across the full plot height.
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

            if (!m_ZoomActive)
                return;

            Pen p = new Pen(Color.DarkGray);
            p.Width = 2;
            int x;
            if (m_ZoomStartX < m_ZoomEndX)
                x = m_ZoomStartX;
            else
                x = m_ZoomEndX;
            Rectangle r = new Rectangle(x, c1Chart1.ChartArea.PlotArea.Location.Y
                , Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p, r);
        }

        private void c1Chart2_PaintPlotArea(object sender, PaintEventArgs e)
        {
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

            if (!m_ZoomActive)
                return;

            Pen p = new Pen(Color.DarkGray);
            p.Width = 2;
            int x;
            if (m_ZoomStartX < m_ZoomEndX)
                x = m_ZoomStartX;
            else
                x = m_ZoomEndX;
            Rectangle r = new Rectangle(x, c1Chart2.ChartArea.PlotArea.Location.Y
                , Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart2.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p, r);
        }

        private int DataCoordToPointIndex(C1.Win.C1Chart.ChartDataSeries cds, DateTime dt)
        {
            // Linear search for the first point at or after dt; -1 when every point is earlier.
            // The tooltips use it to read other series at the hovered time.
            for (int k = 0; k < cds.X.Length; k++)
            {
                if ((DateTime)cds.X[k] >= dt)
                    return k;
            }

            return -1;
        }

        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (e.PointIndex >= 0)
            {
                // Builds a tooltip with the hovered time and, for every series in both magnitude
                // groups, its value at the first point at or after that time, to three decimals. A
                // gap value prints the label with no number. The text is also handed to the
                // annotation helper.
                int seriescount0 = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
                int seriescount1 = c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Count;
                if (seriescount0 == 0)
                    return;

                C1.Win.C1Chart.ChartDataSeries ds = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                DateTime dttime = (DateTime)ds.X[e.PointIndex];

                string tip = Convert.ToDateTime(ds.X[e.PointIndex]).ToString("MMM dd, yy HH:mm:ss");

                for ( int k=0; k<seriescount0; k++)
                {
                    ds = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[k];
                    int pt = DataCoordToPointIndex(ds, dttime);
                    if (pt >= 0)
                    {
                        tip += "\r\n" + ds.Label + ": ";
                        float a = (float)ds.Y[pt];
                        if (a != float.MaxValue)
                            tip += a.ToString("0.000");
                    }
                }
                ds = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                for (int k = 0; k < seriescount1; k++)
                {
                    ds = c1Chart1.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList[k];
                    int pt = DataCoordToPointIndex(ds, dttime);
                    if (pt >= 0)
                    {
                        tip += "\r\n" + ds.Label + ": ";
                        float a = (float)ds.Y[pt];
                        if (a != float.MaxValue)
                            tip += a.ToString("0.000");
                    }
                }
                e.TooltipText = tip;

                ds = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];

                m_c1Chart1Annot.SetLastToolTip(e, tip, 0,ds);
                
            }
        }

        private void c1Chart2_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (e.PointIndex >= 0)
            {
                int seriescount = c1Chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count;
                if (seriescount == 0)
                    return;
            
                C1.Win.C1Chart.ChartDataSeries ds = c1Chart2.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                DateTime dttime = (DateTime)ds.X[e.PointIndex];
                string tip = Convert.ToDateTime(ds.X[e.PointIndex]).ToString("MMM dd, yy HH:mm:ss");
                for (int k = 0; k < seriescount; k++)
                {
                    // Fill puts every angle series in group 0, so e.GroupIndex selects that same
                    // list.
                    ds = c1Chart2.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[k];
                    int pt = DataCoordToPointIndex(ds, dttime);
                    if (pt >= 0)
                    {
                        float a = (float)ds.Y[pt];
                        tip += "\r\n" + ds.Label + ": ";
                        if (a != float.MaxValue)
                            tip += a.ToString("0.000");
                    }
                }
                e.TooltipText = tip;
                ds = c1Chart2.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                m_c1Chart2Annot.SetLastToolTip(e,tip,0,ds);
                
            }
        }

        public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
        {
            // Pushes a new history entry after the current one and redraws, unless the window is
            // unchanged; the Set button uses it.
            if (m_ZoomStart == dtStart && m_ZoomEnd == dtEnd)
                return;
            ZoomIdx++;
            ZoomSet(ZoomIdx,dtStart, dtEnd);
            FillChart();
        }

        private void butSetZoom_Click(object sender, EventArgs e)
        {
            DateTime dtst = dtZoomStart.Value;
            DateTime dtend = dtZoomEnd.Value;
            
            // Equal start and end pass; only an end before the start is refused.
            if (dtst > dtend)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            ZoomAdd(dtst, dtend);
        }

        private void butSetAll_Click(object sender, EventArgs e)
        {
            DateTime dtst = dtZoomStart.Value;
            DateTime dtend = dtZoomEnd.Value;
            
            if (dtst > dtend)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            // Hands the window to MainForm.ZoomSetAll instead of zooming only this view.
            MainForm.Get().ZoomSetAll(dtst,dtend);
        }

        private void RefreshZoomButtons()
        {
            // Forward needs an entry after the current one, Back any entry before it, and Reset
            // more than one entry.
            butZoomForward.Enabled = ZoomIdx < ZoomList.Count - 1;
            butResetZoom.Enabled = ZoomList.Count > 1;
            butZoomBack.Enabled = ZoomIdx > 0;
        }

        private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
        {
            // Writes entry idx and makes it current. An idx at or past the end appends; otherwise
            // the entry is overwritten and every later one dropped. Example: entries [full, A, B,
            // C] with A current; a new zoom calls ZoomSet(2, ...) and leaves [full, A, new].
            ZoomIdx = idx;
            if (ZoomIdx >= ZoomList.Count)
            {
                ZoomLoc zl = new ZoomLoc();

                zl.start = dtstart;
                zl.end = dtend;
                ZoomList.Add(zl);
            }
            else
            {
                ZoomList[ZoomIdx].start = dtstart;
                ZoomList[ZoomIdx].end = dtend;
                int cnt = ZoomList.Count - ZoomIdx - 1;
                if (cnt > 0)
                    ZoomList.RemoveRange(ZoomIdx + 1, cnt);
            }
            m_ZoomStart = dtstart;
            m_ZoomEnd = dtend;
            RefreshZoomButtons();
        }
//-------------------------- butZoomBack_Click --------------
//
//-------------------------- butZoomBack_Click --------------
        private void butZoomBack_Click(object sender, EventArgs e)
        {
            // Steps back in history. Under Full Range the stored window is used as is; with a day
            // selected, the entry's time of day and length are moved onto that day, and a
            // full-range entry becomes midnight plus 24 hours.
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
                DateTime dtstart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan tspan = new TimeSpan(24, 0, 0);

                // ** if full range, default to 24 hours
                if ((ZoomList[ZoomIdx].start != DateTime.MinValue) && (ZoomList[ZoomIdx].end != DateTime.MaxValue))
                    tspan = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
                m_ZoomStart = dtstart.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(tspan);
            }

            RefreshZoomButtons();
            FillChart();

        }

        /// <summary>
        /// Replaces the whole history with one full-range entry and redraws.
        /// </summary>
        private void butResetZoom_Click(object sender, EventArgs e)
        {
            ZoomSet(0,DateTime.MinValue, DateTime.MaxValue);
            FillChart();
        }

        private void butZoomForward_Click(object sender, EventArgs e)
        {
            // Mirror of Back, one entry forward.
            if (ZoomIdx +1 >= ZoomList.Count)
                return;

            ZoomIdx++;
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime dtstart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan tspan = new TimeSpan(24, 0, 0);
                if ((ZoomList[ZoomIdx].start != DateTime.MinValue) && (ZoomList[ZoomIdx].end != DateTime.MaxValue))
                    tspan = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);

                m_ZoomStart = dtstart.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(tspan);
            }

            RefreshZoomButtons();
            FillChart();
        }

        private void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            // Renders the whole chart panel, titles and both charts included, into a 32-bit bitmap
            // and lets the capture button save it by its current saving type.
            Rectangle r = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);

            Bitmap b = new Bitmap(r.Width, r.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, b, new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(b, e.SavingType);
        }

        public void SetPicSaveType(PictureButton.SaveType pt)
        {
            butCapture.SavingType = pt;
        }

        private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            // Passes a save type chosen here on to the main form; SetPicSaveType lets the main
            // form set it on this button.
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }

        private void SymmCompMagAngle_Paint(object sender, PaintEventArgs e)
        {
            // Layout is redone on every paint; Resize, Scroll and VisibleChanged only invalidate,
            // so layout runs through here.
            DrawForm();
        }

        private void SymmCompMagAngle_Resize(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void SymmCompMagAngle_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate(true);
        }

        private void SymmCompMagAngle_VisibleChanged(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void chkVA_CheckedChanged(object sender, EventArgs e)
        {
            // Each box writes its own m_Enabled slot (0 to 11, in SeriesLabel channel order) and
            // redraws; FillChart does nothing more than clear while FillForm has m_SkipFill set.
            m_Enabled[0] = chkVA.Checked;
            FillChart();
        }
        private void chkVB_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[1] = chkVB.Checked;
            FillChart();
        }
        private void chkVC_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[2] = chkVC.Checked;
            FillChart();
        }
        private void chkIA_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[3] = chkIA.Checked;
            FillChart();
        }
        private void chkIB_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[4] = chkIB.Checked;
            FillChart();
        }
        private void chkIC_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[5] = chkIC.Checked;
            FillChart();
        }

        private void chkV1_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[6] = chkV1.Checked;
            FillChart();
        }

        private void chkV2_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[7] = chkV2.Checked;
            FillChart();
        }
        private void chkV0_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[8] = chkV0.Checked;
            FillChart();
        }
        private void chkI1_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[9] = chkI1.Checked;
            FillChart();
        }
        private void chkI2_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[10] = chkI2.Checked;
            FillChart();
        }
        private void chkI0_CheckedChanged(object sender, EventArgs e)
        {
            m_Enabled[11] = chkI0.Checked;
            FillChart();
        }


        /// <summary>
        /// Maps a position among enabled channels to a chart group and series index using Fill's
        /// counts: fundamental volts in group 0, then fundamental amps in group 1, then the
        /// remaining volts in group 0, then the remaining amps in group 1. Example with m_vctfund
        /// 2, m_cctfund 1, m_vct 3: positions 0 and 1 go to group 0 series 0 and 1, 2 to group 1
        /// series 0, 3 to group 0 series 2, and 4 to group 1 series 1.
        /// </summary>
        private void GetIDX(int chan, ref int grpidx, ref int seridx)
        {
            if (chan < m_vctfund)
            {
                grpidx = 0;
                seridx = chan;
            }
            else if (chan < (m_vctfund + m_cctfund))
            {
                grpidx = 1;
                seridx = chan - m_vctfund;
            }
            else if (chan < (m_cctfund + m_vct))
            {
                grpidx = 0;
                seridx = chan - m_cctfund;
            }
            else
            {
                grpidx = 1;
                seridx = chan - m_vct;
            }
        }

//-------------------------------- ExportData ------------
        private int ExportData()
        {
            // Exports the current window, uncompressed, to m_ExportFile through
            // ExportStatusDialog: one row per sample time and one column per series with data.
            // Returns 0 on success, -1 for too many columns, -2 when nothing was found, and -3 for
            // too many rows for an .xls target.
            List<ExportStatusDialog.XLSListEntry>[] llent = new List<ExportStatusDialog.XLSListEntry>[1];

            llent[0] = new List<ExportStatusDialog.XLSListEntry>();


            // Same window rule as GetZoomStartEnd.
            DateTime dtstart = m_ZoomStart;
            DateTime dtend = m_ZoomEnd;

            if (m_ZoomStart == DateTime.MinValue)
            {
                if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
                {
                    dtstart = StartDate;
                    dtend = EndDate;
                }
                else
                {
                    dtstart = Convert.ToDateTime(listBox1.SelectedItem).Date;
                    dtend = Convert.ToDateTime(listBox1.SelectedItem).Date.AddDays(1.0);
                }
            }

            List<DateTime>[] dtlist = new List<DateTime>[2 * NUM_CHANS];
            List<float>[] symmcompvals = new List<float>[2 * NUM_CHANS];

            if (File.Exists(SitePanel.GetSitePath() + "\\FundVect.log"))
            {
                ComputeDataASCII(dtstart,dtend,false, ref dtlist, ref symmcompvals);
            }
            else
            {
                ComputeDataBinary(dtstart,dtend, false, ref dtlist, ref symmcompvals);
            }

            int cnt = 0;
            
            // --- setup headers an count # of channels with data -----
            List<string> headss = new List<string>();

            // Each data column header is a tab followed by the label right-aligned to 8
            // characters, so VA Mag gets two leading spaces.
            headss.Add("Date/Time");
            for (int j = 0; j < symmcompvals.Length; j++)
            {
                if (dtlist[j].Count > 0)
                {
                    headss.Add(string.Format("\t{0,8}", SeriesLabel[j]));
                    ++cnt;
                }
            }

            if (cnt >= 255)
            {
                MessageBox.Show("Excel supports a maximum of 255 columns and you have " +
                    cnt.ToString() + " active.\r\n" +
                    "Please deselect channels to be compatible with Excel.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            // *** for each channel
            //   loop the whole list, and pick out the chan
            //   at a given time index
            //
            int t0i = -1;           // 1st non zero dtlist
            // The first non-empty series supplies the row times. In uncompressed mode every
            // enabled series got a point on the same passes, so all non-empty lists line up index
            // by index with it.
            for (int k = 0; k < dtlist.Length; k++)
            {
                if (dtlist[k].Count > 0 && t0i < 0)
                {
                    t0i = k;
                }
            }
            // Each row starts with every value at double.MaxValue and is filled left to right only
            // for series with data, keeping the header order.
            for (int k = 0; t0i >= 0 && k < dtlist[t0i].Count; k++)
            {
                ExportStatusDialog.XLSListEntry xls = new ExportStatusDialog.XLSListEntry();
                xls.vals = new double[cnt];

                for (int chan = 0; chan < cnt; chan++)
                {
                    xls.vals[chan] = double.MaxValue;
                }

                xls.dt = dtlist[t0i][k];

                int hinsert = 0;
                for (int chan=0;chan<dtlist.Length;chan++)
                {
                        // search for time index for this chan
                        // there is no guarantee chans have same data sets
                    if (symmcompvals[chan].Count > 0)
                    {
                        // NaN and infinite values stay at double.MaxValue; a float.MaxValue gap
                        // sample is finite and is written as that number.
                        if ( !float.IsNaN(symmcompvals[chan][k] ) && !float.IsInfinity(symmcompvals[chan][k] ))
                            xls.vals[hinsert] = symmcompvals[chan][k] ;
                        ++hinsert;
                    }
                }

                llent[0].Add(xls);
            }

            if ( llent[0].Count == 0)
            {
                MessageBox.Show("There appears to be no data to export.\r\n" +
                    "Please check your channel selections and zoom\r\n" +
                    "settings and try again.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -2;
            }

            // The row check for .xls targets allows at most 65532 data rows.
            if (llent[0].Count > 65532 &&
                m_ExportFile.ToLower().EndsWith(".xls"))
            {
                MessageBox.Show("Excel supports a maximum of 65535 rows.\r\n" +
                "Please zoom in to be compatible with Excel.",
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -3;
            }

            // Headers, rows and the site ID go to ExportStatusDialog, which is then shown modally.
            ExportStatusDialog diag = new ExportStatusDialog();
            diag.m_SiteID = MainForm.m_SiteID;
            diag.ExportFile(m_ExportFile, headss.ToArray(), llent);
            diag.ShowDialog();
            return 0;
        }

        //-------------------------------- butViewData_Click -----------
        //
        //-------------------------------- butViewData_Click -----------
        private void butViewData_Click(object sender, EventArgs e)
        {
            // Loops until the user cancels or picks a name not ending in .xls. The dialog starts
            // in the last export folder, and a stored .xls name is not offered again. The chosen
            // path is saved to the registry before exporting.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            while (true)
            {
                saveFileDialog1.InitialDirectory = "";
                try
                {
                    saveFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(m_ExportFile);
                }
                catch (Exception exp)
                {
                    System.Console.WriteLine(exp);
                }

                saveFileDialog1.Filter = "csv|*.csv";
                saveFileDialog1.FilterIndex = 0;
                saveFileDialog1.CheckFileExists = false;

                string fname = System.IO.Path.GetFileName(m_ExportFile);      // strip the path
                if (!fname.ToLower().EndsWith(".xls"))
                    saveFileDialog1.FileName = fname;
                else
                    saveFileDialog1.FileName = "";

                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                    return;
                string fileName = saveFileDialog1.FileName;
                if (!fileName.ToLower().EndsWith(".xls"))
                {
                    m_ExportFile = fileName;
                    SetExportFPath(fileName);
                    break;
                }
                else
                    MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\n" +
                        "Please save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // *** delete the export file if it already exists ***
            if (File.Exists(m_ExportFile))
            {
                // An existing file is deleted first; if another program holds it, the export stops
                // with a message.
                try
                {
                    File.Delete(m_ExportFile);
                }
                catch (UnauthorizedAccessException exp)
                {
                    System.Console.WriteLine(exp);
                    MessageBox.Show("You do not have access to file: " + m_ExportFile + "\r\n" +
                        "It may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); return;
                }
                catch (IOException exp)
                {
                    System.Console.WriteLine(exp);
                    MessageBox.Show("Unable to open file: " + m_ExportFile + "\r\n" +
                        "It may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); return;
                }
            }

            ExportData();
        }

        //-------------------------------- AnnotEdit_KeyDown -----------
        //
        //-------------------------------- AnnotEdit_KeyDown -----------
        private void AnnotEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // The edit-box handlers only forward to the annotation helper of the chart they belong
            // to.
            m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
        }

        //-------------------------------- AnnotEdit_Leave -----------
        //
        //
        //-------------------------------- AnnotEdit_Leave -----------
        private void AnnotEdit_Leave(object sender, EventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
        }

        private void AnnotEdit_TextChanged(object sender, EventArgs e)
        {
            m_c1Chart1Annot.Annot_TextChanged(sender, e);
        }

        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            // Annotations are drawn on each chart paint; PrintMagChart_Paint and
            // PrintAngleChart_Paint draw the same annotations onto the print charts.
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

       //-------------------------------- AnnotEdit_KeyDown -----------
        //
        //-------------------------------- AnnotEdit_KeyDown -----------
        private void AnnotEdit2_KeyDown(object sender, KeyEventArgs e)
        {
            m_c1Chart2Annot.AnnotEdit_KeyDown(sender, e);
        }

        //-------------------------------- AnnotEdit_Leave -----------
        //
        //
        //-------------------------------- AnnotEdit_Leave -----------
        private void AnnotEdit2_Leave(object sender, EventArgs e)
        {
            m_c1Chart2Annot.AnnotEdit_Leave(sender, e);
        }

        private void AnnotEdit2_TextChanged(object sender, EventArgs e)
        {
            m_c1Chart2Annot.Annot_TextChanged(sender, e);
        }

//---------- Printing stuff *****
        public void RenderCharts(C1.Win.C1Chart.C1Chart chmag, C1.Win.C1Chart.C1Chart changle, double wd, double ht,
                DateTime dtStart, DateTime dtEnd)
        {
            // Prepares the two off-screen print charts at the given size, with white background,
            // solid grids, rotated time labels and small fonts. It fills them through the same
            // FillChart path as the screen, thins every line to 1 and then sizes plot area and
            // legend.
            chmag.Size = new Size((int)wd, (int)ht);
            chmag.Margin = new Padding(2);
            chmag.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            chmag.ChartArea.Location = new Point(5, 5);
            chmag.Legend.Visible = true;
            chmag.Legend.Compass = CompassEnum.North;
            chmag.Legend.Orientation = LegendOrientationEnum.Auto;
            
            chmag.BackColor = System.Drawing.Color.White;
            chmag.ChartArea.AxisY.GridMajor.Visible = true;
            chmag.ChartArea.AxisY.GridMajor.Thickness = 1;
            chmag.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            chmag.ChartArea.AxisX.GridMajor.Visible = true;
            chmag.ChartArea.AxisX.GridMajor.Thickness = 1;
            chmag.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
            chmag.ChartArea.AxisX.Text = "Time";
            chmag.ChartArea.AxisX.AnnotationRotation = -45;

            chmag.ChartArea.AxisX.AutoMin = false;
            chmag.ChartArea.AxisX.AutoMax = false;
            chmag.ChartArea.AxisX.AutoOrigin = false;

            Font fsmall = new Font("Verdana",8f, FontStyle.Regular);
            chmag.ChartArea.AxisX.Font = fsmall;
            chmag.ChartArea.AxisX.ForeColor = Color.Black;
            chmag.ChartArea.AxisY.Font = fsmall;
            chmag.ChartArea.AxisY.ForeColor = Color.Black;
            chmag.Header.Visible = false;

            changle.Size = new Size((int)wd, (int)ht);
            changle.Margin = new Padding(2);
            changle.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            changle.ChartArea.Location = new Point(5, 5);
            changle.Legend.Visible = true;
            changle.Legend.Compass = CompassEnum.North;
            changle.Legend.Orientation = LegendOrientationEnum.Auto;

            changle.BackColor = System.Drawing.Color.White;
            changle.ChartArea.AxisY.GridMajor.Visible = true;
            changle.ChartArea.AxisY.GridMajor.Thickness = 1;
            changle.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            changle.ChartArea.AxisX.GridMajor.Visible = true;
            changle.ChartArea.AxisX.GridMajor.Thickness = 1;
            changle.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
            changle.ChartArea.AxisX.Text = "Time";
            changle.ChartArea.AxisX.AnnotationRotation = -45;

            changle.ChartArea.AxisX.AutoMin = false;
            changle.ChartArea.AxisX.AutoMax = false;
            changle.ChartArea.AxisX.AutoOrigin = false;
            changle.ChartArea.AxisX.Font = fsmall;
            changle.ChartArea.AxisX.ForeColor = Color.Black;
            changle.ChartArea.AxisY.Font = fsmall;
            changle.ChartArea.AxisY.ForeColor = Color.Black;
            changle.Header.Visible = false;

            // Uses the current m_Enabled, day selection and counts, so the printout matches the
            // on-screen channel choice at the moment of printing.
            FillChart(chmag,changle,dtStart,dtEnd);

            int cnt = chmag.ChartGroups.Count;
            for (int j = 0; j < cnt; j++)
            {
                int serCount = chmag.ChartGroups[j].ChartData.SeriesList.Count;
                for (int k = 0; k < serCount; k++)
                {
                    chmag.ChartGroups[j].ChartData.SeriesList[k].LineStyle.Thickness = 1;
                }
            }

            cnt = changle.ChartGroups.Count;
            for (int j = 0; j < cnt; j++)
            {
                int serCount = changle.ChartGroups[j].ChartData.SeriesList.Count;
                for (int k = 0; k < serCount; k++)
                {
                    changle.ChartGroups[j].ChartData.SeriesList[k].LineStyle.Thickness = 1;
                }
            }
            // * needs to be after fill *
            m_c1Chart1Annot.RefreshLabels(chmag);
            Utils.MyRedraw(chmag);
            m_c1Chart2Annot.RefreshLabels(changle);
            Utils.MyRedraw(changle);

            Utils.CalcYMajorUnit(chmag, chmag.ChartArea.AxisY);
            Utils.CalcYMajorUnit(chmag, chmag.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(chmag, chmag.ChartArea.AxisX);

            Utils.CalcYMajorUnit(changle, changle.ChartArea.AxisY);
            Utils.CalcYMajorUnit(changle, changle.ChartArea.AxisY2);
            Utils.CalcXMajorUnit(changle, changle.ChartArea.AxisX);

            // The plot area is the chart size less 10 pixels of width and the legend height plus
            // 8, with the legend centred below.
            int ht0 = chmag.Size.Height - chmag.Legend.Size.Height - 8;
            chmag.ChartArea.Size = new System.Drawing.Size(chmag.Size.Width-10, ht0);
            chmag.Legend.Location = new System.Drawing.Point((chmag.ChartArea.Size.Width - chmag.Legend.Size.Width) / 2, 
                chmag.ChartArea.Location.Y + chmag.ChartArea.Size.Height);

            ht0 = changle.Size.Height - changle.Legend.Size.Height - 8;
            changle.ChartArea.Size = new System.Drawing.Size(changle.Size.Width-10, ht0);
            changle.Legend.Location = new System.Drawing.Point((changle.ChartArea.Size.Width - changle.Legend.Size.Width) / 2, 
                changle.ChartArea.Location.Y + changle.ChartArea.Size.Height);
        }
        private void c1Chart2_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart2Annot.Annot_PaintPlotArea(c1Chart2, e.Graphics);
        }

        private void PrintMagChart_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintMagChart, e.Graphics);
        }

        private void PrintAngleChart_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart2Annot.Annot_PaintPlotArea(m_PrintAngleChart, e.Graphics);
        }

        public int RenderReport(C1.C1Preview.C1PrintDocument pd, bool blandscape)
        {
            // Builds the printed page: a header block with logo, title, site, companies and window
            // dates; the magnitude and angle charts as bordered images; a spacer; and a footer
            // with the optional comment. New print charts with paint hooks are created each time
            // so their images carry the annotations.
            m_PrintMagChart = new C1Chart();
            m_PrintMagChart.Paint += new PaintEventHandler(PrintMagChart_Paint);
            m_PrintAngleChart = new C1Chart();
            m_PrintAngleChart.Paint += new PaintEventHandler(PrintAngleChart_Paint);

            pd.PageLayout.PageSettings.Landscape = blandscape;

            pd.PageLayout.PageSettings.LeftMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.RightMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.TopMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.BottomMargin = new C1.C1Preview.Unit("0.5in");

            pd.StartDoc();
            DateTime dtStart = new DateTime();
            DateTime dtEnd =new DateTime();

            GetZoomStartEnd(ref dtStart, ref dtEnd);


            RenderArea r1 = new RenderArea();
            // The header block is 1 inch tall; the footer is 0.25 inch, or 0.75 inch with a
            // comment.
            r1.Height = new C1.C1Preview.Unit(1f, C1.C1Preview.UnitTypeEnum.Inch);

            RenderArea r2 = new RenderArea();
            float height = 0.25f;
            if (m_PrintSetupReg.m_EnableComment)
                height += 0.5f;         // room for comment
            r2.Height = height.ToString() + "in";

            // ----- size the charts to fit the page ------
            float dpi = 96f;
            // Chart height in points is the page height less margins, header, footer and three
            // 100-pixel allowances, split between two charts. Example, 11-inch page with 0.5-inch
            // margins and no comment: 792 - 36 - 36 - 72 - 18 - 3 x 75 = 405 points, so 202.5
            // each. The width is the page width less both margins.
            double chtht = pd.PageLayout.PageSettings.Height.ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi)
                - pd.PageLayout.PageSettings.TopMargin.ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi)
                - pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi)
                - r1.Height.ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi)
                - r2.Height.ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi)
                - new C1.C1Preview.Unit(100, C1.C1Preview.UnitTypeEnum.Pixel).ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi)
                - new C1.C1Preview.Unit(100, C1.C1Preview.UnitTypeEnum.Pixel).ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi);
            chtht -= new C1.C1Preview.Unit(100, C1.C1Preview.UnitTypeEnum.Pixel).ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi);
            chtht /= 2;
            double chtwd = pd.PageLayout.PageSettings.Width.ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi)
                - pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi)
                - pd.PageLayout.PageSettings.RightMargin.ConvertUnit(C1.C1Preview.UnitTypeEnum.Point, dpi);
            RenderCharts(m_PrintMagChart, m_PrintAngleChart, chtwd, chtht, dtStart, dtEnd);

            // The logo comes from an embedded resource; its stream is closed once the bitmap has
            // been built from it.
            System.IO.Stream stm = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
            System.Drawing.Image im = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(stm));
            stm.Close();
            RenderImage ri = new RenderImage(im);
            ri.Height = "0.9in";
            r1.Children.Add(ri);

            // ----- RenderHeader ------
            Font f = new System.Drawing.Font("Microsoft Sans Serif", 18, FontStyle.Bold);
            RenderText rt = new RenderText("Symmetrical Components - Mag/Angle", f, C1.C1Preview.AlignHorzEnum.Center);
            rt.Y = "0";
            r1.Children.Add(rt);

            f = new System.Drawing.Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            // With no site name the site label is a blank placeholder, still named rtsitelabel
            // because the company line is placed below it by name.
            if (MainForm.m_SiteInfo.m_Site == "")
            {
                RenderText rtsitelabel = new RenderText("   ", f, C1.C1Preview.AlignHorzEnum.Right);
                rtsitelabel.Name = "rtsitelabel";
                rtsitelabel.Width = "2in";
                rtsitelabel.X = "(page.width / 2) - self.width - 0.1in";
                rtsitelabel.Y = "prev.bottom";
                r1.Children.Add(rtsitelabel);
            }
            else
            {
                RenderText rtsitelabel = new RenderText( "Site:", f, C1.C1Preview.AlignHorzEnum.Right);
                rtsitelabel.Name = "rtsitelabel";
                rtsitelabel.Width = "2in";
                rtsitelabel.X = "(page.width / 2) - self.width - 0.1in";
                rtsitelabel.Y = "prev.bottom";
                r1.Children.Add(rtsitelabel);

                RenderText rt2 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), f, C1.C1Preview.AlignHorzEnum.Left);
                rt2.Width = "2.5in";
                rt2.X = "prev.right + 0.1in";
                rt2.Y = "prev.top";
                r1.Children.Add(rt2);
            }

            // Both company names print side by side around the page centre; with only one it is
            // centred, and with neither a blank keeps the rtclient name that the date line is
            // placed under.
            if (MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "")
            {
                RenderText rt4 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), f, C1.C1Preview.AlignHorzEnum.Right);
                rt4.Name = "rtclient";
                rt4.Width = "3in";
                rt4.X = "(page.width / 2) - self.width - 0.1in";
                rt4.Y = "rtsitelabel.bottom";
                r1.Children.Add(rt4);
                RenderText rt5 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), f, C1.C1Preview.AlignHorzEnum.Left);
                rt5.Width = "3in";
                rt5.X = "prev.right + 0.1in";
                rt5.Y = "prev.top";
                r1.Children.Add(rt5);
            }
            else
            {
                string sx = "   ";
                if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
                    sx = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
                else if (MainForm.m_SiteInfo.m_SiteCompanyName != "")
                    sx = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
                RenderText rt4 = new RenderText(sx, f, C1.C1Preview.AlignHorzEnum.Center);
                rt4.Name = "rtclient";
                rt4.Width = "3in";
                rt4.X = "(page.width - self.width) / 2 - 0.1in";
                rt4.Y = "rtsitelabel.bottom";
                r1.Children.Add(rt4);

            }

            
            // Shows the window from GetZoomStartEnd, the same window the charts were filled with.
            RenderText rtdates = new RenderText(dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm") , f, C1.C1Preview.AlignHorzEnum.Center);
            rtdates.Y = "rtclient.bottom";
            r1.Children.Add(rtdates);


            RenderText rt3 = new RenderText(System.DateTime.Now.ToString("d"), f, C1.C1Preview.AlignHorzEnum.Right);
            rt3.Width = "3.0in";
            rt3.X = "page.width - self.width";
            rt3.Y = "0";
            r1.Children.Add(rt3);

            if (m_PrintSetupReg.m_EnableComment)
            {
                f = new System.Drawing.Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                RenderText rt1 = new RenderText("Comments:", f, C1.C1Preview.AlignHorzEnum.Left);
                rt1.Y = "prev.bottom";
                r2.Children.Add(rt1);

                f = new System.Drawing.Font("Microsoft Sans Serif", 10);
                RenderText rt2 = new RenderText(m_PrintSetupReg.m_RepComment, f);
                rt2.Width = "page.width";
                rt2.Height = "0.4in";
                rt2.Style.Padding.Left = new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Mm);
                rt2.Style.Padding.Right = new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Mm);
                rt2.Style.Borders.All = new C1.C1Preview.LineDef(new C1.C1Preview.Unit(1,C1.C1Preview.UnitTypeEnum.Twip), Color.Black);
                rt2.Y = "prev.bottom";
                r2.Children.Add(rt2);
            }
            RenderText txt = new RenderText("Copyright © 1996 Jalrono Monitoring Services, Inc.", new System.Drawing.Font("Microsoft Sans Serif", 10), C1.C1Preview.AlignHorzEnum.Left);
            txt.Y = "prev.bottom";
            r2.Children.Add(txt);

            RenderArea r3 = new RenderArea();
            r3.Name = "Charts";
            
            //--------------- Mag Chart --------------
            RenderImage rimg = new RenderImage();
            rimg.Width = "page.Width";
            rimg.Image = m_PrintMagChart.GetImage();
            rimg.Style.Borders.All = new C1.C1Preview.LineDef(new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Twip), Color.Black);
            r3.Children.Add(rimg);


            RenderText spacer = new RenderText("");
            spacer.Height = new C1.C1Preview.Unit(100, C1.C1Preview.UnitTypeEnum.Pixel);
            r3.Children.Add(spacer);

            //--------------- Angle Chart --------------
            rimg = new RenderImage();
            rimg.Width = "page.Width";
            rimg.Image = m_PrintAngleChart.GetImage();
            rimg.Style.Borders.All = new C1.C1Preview.LineDef(new C1.C1Preview.Unit(1, C1.C1Preview.UnitTypeEnum.Twip), Color.Black);
            r3.Children.Add(rimg);

            // Order on the page: header, charts, a 100-pixel spacer, footer.
            pd.RenderBlock(r1);
            pd.RenderBlock(r3);

            RenderText spacer2 = new RenderText("");
            spacer2.Height = new C1.C1Preview.Unit(100, C1.C1Preview.UnitTypeEnum.Pixel);
            pd.RenderBlock(spacer2);

            pd.RenderBlock(r2);
            pd.EndDoc();
            return 0;
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            // Collects print options, saves site info, renders into a preview whose default file
            // name is SymmCompMagAngle_.pdf, then writes the options back and frees the print
            // documents and charts. Cancelling the setup dialog prints nothing.
            PrintSetupDialog diag = new PrintSetupDialog();

            diag.m_PrintSetupReg = m_PrintSetupReg;
            diag.m_EnablePhaseSeq = false;
            diag.m_EnableVoltAngle = false;
            diag.m_SiteInfo = MainForm.m_SiteInfo;
            diag.m_EnableSelect = true;
            diag.SetCommentTable(SelectComment.COMMENT_TABLE_ID.SymmCompMagAngle);

            diag.ShowDialog();
            if (diag.m_Canceled)
                return;

            MainForm.m_SiteInfo.WriteSiteInfo();
            diag.Dispose();

            PrintPreview diagpre = new PrintPreview();
            string save_fpath = "SymmCompMagAngle_";

            save_fpath += ".pdf";

            diagpre.m_fpath = save_fpath;

            C1.C1Preview.C1PrintDocument pd = diagpre.GetPrintDocument();

            RenderReport(pd, m_PrintSetupReg.m_Landscape);
            diagpre.ShowDialog();
            m_PrintSetupReg.WriteRegVals();

            pd.Dispose();
            diagpre.Dispose();

            // The print charts made by RenderReport are disposed here; the next print creates new
            // ones.
            m_PrintMagChart.Dispose();
            m_PrintAngleChart.Dispose();
            System.GC.Collect();
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click on the panel outside the charts rebuilds the shared menu with only the
            // size items.
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, new EventHandler(Size_Click));
                if (!MainForm.m_ChartSizeFull)
                    contextMenuStrip1.Items.Add("Full Size", null, new EventHandler(FullScreen_Click));
                return;
            }

        }

        
        /// <summary>
        /// Ctrl+V sets the picker from clipboard text when it parses as a date/time, and the key is
        /// consumed either way; Ctrl+C copies the picker's value as text. The end-picker handler
        /// below works the same way.
        /// </summary>
        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
             // *** Ctrl-V / Ctrl-C copy / paste ***
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dtt;
                if (DateTime.TryParse(Clipboard.GetText(), out dtt))
                    dtZoomStart.Value = dtt;
                e.Handled = true;
                return;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
        }

        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            // *** Ctrl-V / Ctrl-C copy / paste ***
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dtt;
                if (DateTime.TryParse(Clipboard.GetText(), out dtt))
                    dtZoomEnd.Value = dtt;
                e.Handled = true;
                return;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Releases the designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //============================================
        //
        //                  Form Layout
        //
        //============================================
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpImbalanceChannels;
        private System.Windows.Forms.CheckBox chkVB;
        private System.Windows.Forms.CheckBox chkVA;
        private System.Windows.Forms.Label labVB;
        private System.Windows.Forms.Label labVA;
        private System.Windows.Forms.GroupBox grpZoomSettings;
        private System.Windows.Forms.Button butSetAll;
        private System.Windows.Forms.Button butSetZoom;
        private System.Windows.Forms.Label labZoomEnd;
        private System.Windows.Forms.Label labZoomStart;
        private System.Windows.Forms.DateTimePicker dtZoomEnd;
        private System.Windows.Forms.DateTimePicker dtZoomStart;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labVImb;
        private System.Windows.Forms.Label labIImb;
        private System.Windows.Forms.Label labDate;
        /// <summary>
        /// Magnitude chart: group 0 on the left axis, group 1 on the right.
        /// </summary>
        private C1.Win.C1Chart.C1Chart c1Chart1;
        private System.Windows.Forms.Label label1;
        private CalreRen.PictureButton butCapture;
        private System.Windows.Forms.Button butZoomForward;
        private System.Windows.Forms.Button butZoomBack;
        private System.Windows.Forms.Button butResetZoom;
        private System.Windows.Forms.ListBox listBox1;
        /// <summary>
        /// Angle chart: Fill puts every series in group 0.
        /// </summary>
        private C1.Win.C1Chart.C1Chart c1Chart2;
        private System.Windows.Forms.CheckBox chkVC;
        private System.Windows.Forms.Label labVC;
        private System.Windows.Forms.CheckBox chkI0;
        private System.Windows.Forms.Label labI0;
        private System.Windows.Forms.CheckBox chkI2;
        private System.Windows.Forms.CheckBox chkI1;
        private System.Windows.Forms.Label labI2;
        private System.Windows.Forms.Label labI1;
        private System.Windows.Forms.CheckBox chkV0;
        private System.Windows.Forms.Label labV0;
        private System.Windows.Forms.CheckBox chkV2;
        private System.Windows.Forms.CheckBox chkV1;
        private System.Windows.Forms.Label labV2;
        private System.Windows.Forms.Label labV1;
        private System.Windows.Forms.CheckBox chkIC;
        private System.Windows.Forms.Label labIC;
        private System.Windows.Forms.CheckBox chkIB;
        private System.Windows.Forms.CheckBox chkIA;
        private System.Windows.Forms.Label labIB;
        private System.Windows.Forms.Label labIA;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labSymmComp;
        private System.Windows.Forms.Label labFund;
        private System.Windows.Forms.Button butViewData;
        private System.Windows.Forms.TextBox AnnotEdit2;
        private System.Windows.Forms.TextBox AnnotEdit;
        private System.Windows.Forms.Button butPrint;

        /// <summary>
        /// Designer layout; it also hooks the checkboxes, chart mouse, paint and tooltip events,
        /// zoom, export and print buttons, and the form's paint, resize, scroll and visibility
        /// events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymmCompMagAngle));
            this.grpImbalanceChannels = new System.Windows.Forms.GroupBox();
            this.labSymmComp = new System.Windows.Forms.Label();
            this.labFund = new System.Windows.Forms.Label();
            this.chkI0 = new System.Windows.Forms.CheckBox();
            this.labI0 = new System.Windows.Forms.Label();
            this.chkI2 = new System.Windows.Forms.CheckBox();
            this.chkI1 = new System.Windows.Forms.CheckBox();
            this.labI2 = new System.Windows.Forms.Label();
            this.labI1 = new System.Windows.Forms.Label();
            this.chkV0 = new System.Windows.Forms.CheckBox();
            this.labV0 = new System.Windows.Forms.Label();
            this.chkV2 = new System.Windows.Forms.CheckBox();
            this.chkV1 = new System.Windows.Forms.CheckBox();
            this.chkIB = new System.Windows.Forms.CheckBox();
            this.labIA = new System.Windows.Forms.Label();
            this.labV2 = new System.Windows.Forms.Label();
            this.chkIC = new System.Windows.Forms.CheckBox();
            this.labV1 = new System.Windows.Forms.Label();
            this.labIB = new System.Windows.Forms.Label();
            this.chkVC = new System.Windows.Forms.CheckBox();
            this.labIC = new System.Windows.Forms.Label();
            this.labVC = new System.Windows.Forms.Label();
            this.chkIA = new System.Windows.Forms.CheckBox();
            this.chkVB = new System.Windows.Forms.CheckBox();
            this.chkVA = new System.Windows.Forms.CheckBox();
            this.labVB = new System.Windows.Forms.Label();
            this.labVA = new System.Windows.Forms.Label();
            this.grpZoomSettings = new System.Windows.Forms.GroupBox();
            this.butSetAll = new System.Windows.Forms.Button();
            this.butSetZoom = new System.Windows.Forms.Button();
            this.labZoomEnd = new System.Windows.Forms.Label();
            this.labZoomStart = new System.Windows.Forms.Label();
            this.dtZoomEnd = new System.Windows.Forms.DateTimePicker();
            this.dtZoomStart = new System.Windows.Forms.DateTimePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AnnotEdit2 = new System.Windows.Forms.TextBox();
            this.AnnotEdit = new System.Windows.Forms.TextBox();
            this.c1Chart2 = new C1.Win.C1Chart.C1Chart();
            this.labVImb = new System.Windows.Forms.Label();
            this.labIImb = new System.Windows.Forms.Label();
            this.labDate = new System.Windows.Forms.Label();
            this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
            this.label1 = new System.Windows.Forms.Label();
            this.butZoomForward = new System.Windows.Forms.Button();
            this.butZoomBack = new System.Windows.Forms.Button();
            this.butResetZoom = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.butViewData = new System.Windows.Forms.Button();
            this.butCapture = new CalreRen.PictureButton();
            this.butPrint = new System.Windows.Forms.Button();
            this.grpImbalanceChannels.SuspendLayout();
            this.grpZoomSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpImbalanceChannels
            // 
            this.grpImbalanceChannels.Controls.Add(this.labSymmComp);
            this.grpImbalanceChannels.Controls.Add(this.labFund);
            this.grpImbalanceChannels.Controls.Add(this.chkI0);
            this.grpImbalanceChannels.Controls.Add(this.labI0);
            this.grpImbalanceChannels.Controls.Add(this.chkI2);
            this.grpImbalanceChannels.Controls.Add(this.chkI1);
            this.grpImbalanceChannels.Controls.Add(this.labI2);
            this.grpImbalanceChannels.Controls.Add(this.labI1);
            this.grpImbalanceChannels.Controls.Add(this.chkV0);
            this.grpImbalanceChannels.Controls.Add(this.labV0);
            this.grpImbalanceChannels.Controls.Add(this.chkV2);
            this.grpImbalanceChannels.Controls.Add(this.chkV1);
            this.grpImbalanceChannels.Controls.Add(this.chkIB);
            this.grpImbalanceChannels.Controls.Add(this.labIA);
            this.grpImbalanceChannels.Controls.Add(this.labV2);
            this.grpImbalanceChannels.Controls.Add(this.chkIC);
            this.grpImbalanceChannels.Controls.Add(this.labV1);
            this.grpImbalanceChannels.Controls.Add(this.labIB);
            this.grpImbalanceChannels.Controls.Add(this.chkVC);
            this.grpImbalanceChannels.Controls.Add(this.labIC);
            this.grpImbalanceChannels.Controls.Add(this.labVC);
            this.grpImbalanceChannels.Controls.Add(this.chkIA);
            this.grpImbalanceChannels.Controls.Add(this.chkVB);
            this.grpImbalanceChannels.Controls.Add(this.chkVA);
            this.grpImbalanceChannels.Controls.Add(this.labVB);
            this.grpImbalanceChannels.Controls.Add(this.labVA);
            this.grpImbalanceChannels.Location = new System.Drawing.Point(651, 195);
            this.grpImbalanceChannels.Name = "grpImbalanceChannels";
            this.grpImbalanceChannels.Size = new System.Drawing.Size(110, 168);
            this.grpImbalanceChannels.TabIndex = 87;
            this.grpImbalanceChannels.TabStop = false;
            this.grpImbalanceChannels.Text = "Channels";
            // 
            // labSymmComp
            // 
            this.labSymmComp.AutoSize = true;
            this.labSymmComp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSymmComp.Location = new System.Drawing.Point(13, 90);
            this.labSymmComp.Name = "labSymmComp";
            this.labSymmComp.Size = new System.Drawing.Size(74, 13);
            this.labSymmComp.TabIndex = 31;
            this.labSymmComp.Text = "Symm Comp";
            // 
            // labFund
            // 
            this.labFund.AutoSize = true;
            this.labFund.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labFund.Location = new System.Drawing.Point(31, 15);
            this.labFund.Name = "labFund";
            this.labFund.Size = new System.Drawing.Size(35, 13);
            this.labFund.TabIndex = 30;
            this.labFund.Text = "Fund";
            // 
            // chkI0
            // 
            this.chkI0.AutoSize = true;
            this.chkI0.Location = new System.Drawing.Point(78, 146);
            this.chkI0.Name = "chkI0";
            this.chkI0.Size = new System.Drawing.Size(15, 14);
            this.chkI0.TabIndex = 29;
            this.chkI0.UseVisualStyleBackColor = true;
            this.chkI0.CheckedChanged += new System.EventHandler(this.chkI0_CheckedChanged);
            // 
            // labI0
            // 
            this.labI0.AutoSize = true;
            this.labI0.Location = new System.Drawing.Point(61, 146);
            this.labI0.Name = "labI0";
            this.labI0.Size = new System.Drawing.Size(16, 13);
            this.labI0.TabIndex = 28;
            this.labI0.Text = "I0";
            this.labI0.Click += new System.EventHandler(this.labI3_Click);
            // 
            // chkI2
            // 
            this.chkI2.AutoSize = true;
            this.chkI2.Location = new System.Drawing.Point(78, 127);
            this.chkI2.Name = "chkI2";
            this.chkI2.Size = new System.Drawing.Size(15, 14);
            this.chkI2.TabIndex = 27;
            this.chkI2.UseVisualStyleBackColor = true;
            this.chkI2.CheckedChanged += new System.EventHandler(this.chkI2_CheckedChanged);
            // 
            // chkI1
            // 
            this.chkI1.AutoSize = true;
            this.chkI1.Location = new System.Drawing.Point(78, 108);
            this.chkI1.Name = "chkI1";
            this.chkI1.Size = new System.Drawing.Size(15, 14);
            this.chkI1.TabIndex = 26;
            this.chkI1.UseVisualStyleBackColor = true;
            this.chkI1.CheckedChanged += new System.EventHandler(this.chkI1_CheckedChanged);
            // 
            // labI2
            // 
            this.labI2.AutoSize = true;
            this.labI2.Location = new System.Drawing.Point(61, 127);
            this.labI2.Name = "labI2";
            this.labI2.Size = new System.Drawing.Size(16, 13);
            this.labI2.TabIndex = 25;
            this.labI2.Text = "I2";
            // 
            // labI1
            // 
            this.labI1.AutoSize = true;
            this.labI1.Location = new System.Drawing.Point(61, 108);
            this.labI1.Name = "labI1";
            this.labI1.Size = new System.Drawing.Size(16, 13);
            this.labI1.TabIndex = 24;
            this.labI1.Text = "I1";
            this.labI1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkV0
            // 
            this.chkV0.AutoSize = true;
            this.chkV0.Location = new System.Drawing.Point(30, 146);
            this.chkV0.Name = "chkV0";
            this.chkV0.Size = new System.Drawing.Size(15, 14);
            this.chkV0.TabIndex = 23;
            this.chkV0.UseVisualStyleBackColor = true;
            this.chkV0.CheckedChanged += new System.EventHandler(this.chkV0_CheckedChanged);
            // 
            // labV0
            // 
            this.labV0.AutoSize = true;
            this.labV0.Location = new System.Drawing.Point(9, 146);
            this.labV0.Name = "labV0";
            this.labV0.Size = new System.Drawing.Size(20, 13);
            this.labV0.TabIndex = 22;
            this.labV0.Text = "V0";
            // 
            // chkV2
            // 
            this.chkV2.AutoSize = true;
            this.chkV2.Location = new System.Drawing.Point(30, 127);
            this.chkV2.Name = "chkV2";
            this.chkV2.Size = new System.Drawing.Size(15, 14);
            this.chkV2.TabIndex = 21;
            this.chkV2.UseVisualStyleBackColor = true;
            this.chkV2.CheckedChanged += new System.EventHandler(this.chkV2_CheckedChanged);
            // 
            // chkV1
            // 
            this.chkV1.AutoSize = true;
            this.chkV1.Location = new System.Drawing.Point(30, 108);
            this.chkV1.Name = "chkV1";
            this.chkV1.Size = new System.Drawing.Size(15, 14);
            this.chkV1.TabIndex = 20;
            this.chkV1.UseVisualStyleBackColor = true;
            this.chkV1.CheckedChanged += new System.EventHandler(this.chkV1_CheckedChanged);
            // 
            // chkIB
            // 
            this.chkIB.AutoSize = true;
            this.chkIB.Location = new System.Drawing.Point(78, 51);
            this.chkIB.Name = "chkIB";
            this.chkIB.Size = new System.Drawing.Size(15, 14);
            this.chkIB.TabIndex = 15;
            this.chkIB.UseVisualStyleBackColor = true;
            this.chkIB.CheckedChanged += new System.EventHandler(this.chkIB_CheckedChanged);
            // 
            // labIA
            // 
            this.labIA.AutoSize = true;
            this.labIA.Location = new System.Drawing.Point(61, 32);
            this.labIA.Name = "labIA";
            this.labIA.Size = new System.Drawing.Size(17, 13);
            this.labIA.TabIndex = 12;
            this.labIA.Text = "IA";
            this.labIA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labV2
            // 
            this.labV2.AutoSize = true;
            this.labV2.Location = new System.Drawing.Point(9, 127);
            this.labV2.Name = "labV2";
            this.labV2.Size = new System.Drawing.Size(20, 13);
            this.labV2.TabIndex = 19;
            this.labV2.Text = "V2";
            // 
            // chkIC
            // 
            this.chkIC.AutoSize = true;
            this.chkIC.Location = new System.Drawing.Point(78, 70);
            this.chkIC.Name = "chkIC";
            this.chkIC.Size = new System.Drawing.Size(15, 14);
            this.chkIC.TabIndex = 17;
            this.chkIC.UseVisualStyleBackColor = true;
            this.chkIC.CheckedChanged += new System.EventHandler(this.chkIC_CheckedChanged);
            // 
            // labV1
            // 
            this.labV1.AutoSize = true;
            this.labV1.Location = new System.Drawing.Point(9, 108);
            this.labV1.Name = "labV1";
            this.labV1.Size = new System.Drawing.Size(20, 13);
            this.labV1.TabIndex = 18;
            this.labV1.Text = "V1";
            this.labV1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labIB
            // 
            this.labIB.AutoSize = true;
            this.labIB.Location = new System.Drawing.Point(61, 51);
            this.labIB.Name = "labIB";
            this.labIB.Size = new System.Drawing.Size(17, 13);
            this.labIB.TabIndex = 13;
            this.labIB.Text = "IB";
            // 
            // chkVC
            // 
            this.chkVC.AutoSize = true;
            this.chkVC.Location = new System.Drawing.Point(30, 70);
            this.chkVC.Name = "chkVC";
            this.chkVC.Size = new System.Drawing.Size(15, 14);
            this.chkVC.TabIndex = 11;
            this.chkVC.UseVisualStyleBackColor = true;
            this.chkVC.CheckedChanged += new System.EventHandler(this.chkVC_CheckedChanged);
            // 
            // labIC
            // 
            this.labIC.AutoSize = true;
            this.labIC.Location = new System.Drawing.Point(61, 70);
            this.labIC.Name = "labIC";
            this.labIC.Size = new System.Drawing.Size(17, 13);
            this.labIC.TabIndex = 16;
            this.labIC.Text = "IC";
            // 
            // labVC
            // 
            this.labVC.AutoSize = true;
            this.labVC.Location = new System.Drawing.Point(9, 70);
            this.labVC.Name = "labVC";
            this.labVC.Size = new System.Drawing.Size(21, 13);
            this.labVC.TabIndex = 10;
            this.labVC.Text = "VC";
            // 
            // chkIA
            // 
            this.chkIA.AutoSize = true;
            this.chkIA.Location = new System.Drawing.Point(78, 32);
            this.chkIA.Name = "chkIA";
            this.chkIA.Size = new System.Drawing.Size(15, 14);
            this.chkIA.TabIndex = 14;
            this.chkIA.UseVisualStyleBackColor = true;
            this.chkIA.CheckedChanged += new System.EventHandler(this.chkIA_CheckedChanged);
            // 
            // chkVB
            // 
            this.chkVB.AutoSize = true;
            this.chkVB.Location = new System.Drawing.Point(30, 51);
            this.chkVB.Name = "chkVB";
            this.chkVB.Size = new System.Drawing.Size(15, 14);
            this.chkVB.TabIndex = 9;
            this.chkVB.UseVisualStyleBackColor = true;
            this.chkVB.CheckedChanged += new System.EventHandler(this.chkVB_CheckedChanged);
            // 
            // chkVA
            // 
            this.chkVA.AutoSize = true;
            this.chkVA.Location = new System.Drawing.Point(30, 32);
            this.chkVA.Name = "chkVA";
            this.chkVA.Size = new System.Drawing.Size(15, 14);
            this.chkVA.TabIndex = 6;
            this.chkVA.UseVisualStyleBackColor = true;
            this.chkVA.CheckedChanged += new System.EventHandler(this.chkVA_CheckedChanged);
            // 
            // labVB
            // 
            this.labVB.AutoSize = true;
            this.labVB.Location = new System.Drawing.Point(9, 51);
            this.labVB.Name = "labVB";
            this.labVB.Size = new System.Drawing.Size(21, 13);
            this.labVB.TabIndex = 1;
            this.labVB.Text = "VB";
            // 
            // labVA
            // 
            this.labVA.AutoSize = true;
            this.labVA.Location = new System.Drawing.Point(9, 32);
            this.labVA.Name = "labVA";
            this.labVA.Size = new System.Drawing.Size(21, 13);
            this.labVA.TabIndex = 0;
            this.labVA.Text = "VA";
            this.labVA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpZoomSettings
            // 
            this.grpZoomSettings.Controls.Add(this.butSetAll);
            this.grpZoomSettings.Controls.Add(this.butSetZoom);
            this.grpZoomSettings.Controls.Add(this.labZoomEnd);
            this.grpZoomSettings.Controls.Add(this.labZoomStart);
            this.grpZoomSettings.Controls.Add(this.dtZoomEnd);
            this.grpZoomSettings.Controls.Add(this.dtZoomStart);
            this.grpZoomSettings.Location = new System.Drawing.Point(383, 463);
            this.grpZoomSettings.Name = "grpZoomSettings";
            this.grpZoomSettings.Size = new System.Drawing.Size(216, 69);
            this.grpZoomSettings.TabIndex = 86;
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
            this.labZoomEnd.Location = new System.Drawing.Point(9, 43);
            this.labZoomEnd.Name = "labZoomEnd";
            this.labZoomEnd.Size = new System.Drawing.Size(29, 13);
            this.labZoomEnd.TabIndex = 3;
            this.labZoomEnd.Text = "End:";
            // 
            // labZoomStart
            // 
            this.labZoomStart.AutoSize = true;
            this.labZoomStart.Location = new System.Drawing.Point(6, 20);
            this.labZoomStart.Name = "labZoomStart";
            this.labZoomStart.Size = new System.Drawing.Size(32, 13);
            this.labZoomStart.TabIndex = 2;
            this.labZoomStart.Text = "Start:";
            // 
            // dtZoomEnd
            // 
            this.dtZoomEnd.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomEnd.Location = new System.Drawing.Point(38, 40);
            this.dtZoomEnd.Name = "dtZoomEnd";
            this.dtZoomEnd.Size = new System.Drawing.Size(132, 20);
            this.dtZoomEnd.TabIndex = 1;
            this.dtZoomEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomEnd_KeyDown);
            // 
            // dtZoomStart
            // 
            this.dtZoomStart.CustomFormat = "MM/dd/yy HH:mm:ss";
            this.dtZoomStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtZoomStart.Location = new System.Drawing.Point(38, 17);
            this.dtZoomStart.Name = "dtZoomStart";
            this.dtZoomStart.Size = new System.Drawing.Size(132, 20);
            this.dtZoomStart.TabIndex = 0;
            this.dtZoomStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtZoomStart_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Controls.Add(this.AnnotEdit2);
            this.panel1.Controls.Add(this.AnnotEdit);
            this.panel1.Controls.Add(this.c1Chart2);
            this.panel1.Controls.Add(this.labVImb);
            this.panel1.Controls.Add(this.labIImb);
            this.panel1.Controls.Add(this.labDate);
            this.panel1.Controls.Add(this.c1Chart1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(630, 445);
            this.panel1.TabIndex = 85;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // AnnotEdit2
            // 
            this.AnnotEdit2.AcceptsReturn = true;
            this.AnnotEdit2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AnnotEdit2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnotEdit2.Location = new System.Drawing.Point(552, 13);
            this.AnnotEdit2.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.AnnotEdit2.Multiline = true;
            this.AnnotEdit2.Name = "AnnotEdit2";
            this.AnnotEdit2.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit2.TabIndex = 78;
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
            this.AnnotEdit.Location = new System.Drawing.Point(38, 4);
            this.AnnotEdit.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.AnnotEdit.Multiline = true;
            this.AnnotEdit.Name = "AnnotEdit";
            this.AnnotEdit.Size = new System.Drawing.Size(63, 33);
            this.AnnotEdit.TabIndex = 77;
            this.AnnotEdit.Visible = false;
            this.AnnotEdit.WordWrap = false;
            this.AnnotEdit.TextChanged += new System.EventHandler(this.AnnotEdit_TextChanged);
            this.AnnotEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnnotEdit_KeyDown);
            this.AnnotEdit.Leave += new System.EventHandler(this.AnnotEdit_Leave);
            // 
            // c1Chart2
            // 
            this.c1Chart2.BackColor = System.Drawing.SystemColors.Window;
            this.c1Chart2.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart2.Location = new System.Drawing.Point(14, 246);
            this.c1Chart2.Name = "c1Chart2";
            this.c1Chart2.PropBag = resources.GetString("c1Chart2.PropBag");
            this.c1Chart2.Size = new System.Drawing.Size(601, 190);
            this.c1Chart2.TabIndex = 31;
            this.c1Chart2.ToolTip.AutoPopDelay = 15000;
            this.c1Chart2.ToolTip.Enabled = true;
            this.c1Chart2.ToolTip.InitialDelay = 100;
            this.c1Chart2.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart2_PaintPlotArea);
            this.c1Chart2.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart2_ShowTooltip);
            this.c1Chart2.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart2_Paint);
            this.c1Chart2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c1Chart2_MouseDoubleClick);
            this.c1Chart2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart2_MouseDown);
            this.c1Chart2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart2_MouseMove);
            this.c1Chart2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart2_MouseUp);
            // 
            // labVImb
            // 
            this.labVImb.AutoSize = true;
            this.labVImb.Location = new System.Drawing.Point(11, 17);
            this.labVImb.Name = "labVImb";
            this.labVImb.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labVImb.Size = new System.Drawing.Size(14, 13);
            this.labVImb.TabIndex = 30;
            this.labVImb.Text = "V";
            this.labVImb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labVImb.Visible = false;
            // 
            // labIImb
            // 
            this.labIImb.AutoSize = true;
            this.labIImb.Location = new System.Drawing.Point(11, 33);
            this.labIImb.Name = "labIImb";
            this.labIImb.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labIImb.Size = new System.Drawing.Size(10, 13);
            this.labIImb.TabIndex = 29;
            this.labIImb.Text = "I";
            this.labIImb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labIImb.Visible = false;
            // 
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Location = new System.Drawing.Point(290, 41);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(76, 13);
            this.labDate.TabIndex = 28;
            this.labDate.Text = "StartEndDates";
            // 
            // c1Chart1
            // 
            this.c1Chart1.BackColor = System.Drawing.SystemColors.Window;
            this.c1Chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1Chart1.Location = new System.Drawing.Point(14, 57);
            this.c1Chart1.Name = "c1Chart1";
            this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            this.c1Chart1.Size = new System.Drawing.Size(601, 180);
            this.c1Chart1.TabIndex = 27;
            this.c1Chart1.ToolTip.AutoPopDelay = 15000;
            this.c1Chart1.ToolTip.Enabled = true;
            this.c1Chart1.ToolTip.InitialDelay = 100;
            this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
            this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(this.c1Chart1_ShowTooltip);
            this.c1Chart1.Paint += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_Paint);
            this.c1Chart1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDoubleClick);
            this.c1Chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseDown);
            this.c1Chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseMove);
            this.c1Chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1Chart1_MouseUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(135, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(411, 74);
            this.label1.TabIndex = 21;
            this.label1.Text = "Symmetrical Components\r\nMag/Angle";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // butZoomForward
            // 
            this.butZoomForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomForward.Location = new System.Drawing.Point(744, 371);
            this.butZoomForward.Name = "butZoomForward";
            this.butZoomForward.Size = new System.Drawing.Size(17, 23);
            this.butZoomForward.TabIndex = 82;
            this.butZoomForward.Text = ">";
            this.butZoomForward.UseVisualStyleBackColor = true;
            this.butZoomForward.Click += new System.EventHandler(this.butZoomForward_Click);
            // 
            // butZoomBack
            // 
            this.butZoomBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butZoomBack.Location = new System.Drawing.Point(652, 371);
            this.butZoomBack.Name = "butZoomBack";
            this.butZoomBack.Size = new System.Drawing.Size(17, 23);
            this.butZoomBack.TabIndex = 81;
            this.butZoomBack.Text = "<";
            this.butZoomBack.UseVisualStyleBackColor = true;
            this.butZoomBack.Click += new System.EventHandler(this.butZoomBack_Click);
            // 
            // butResetZoom
            // 
            this.butResetZoom.Location = new System.Drawing.Point(669, 371);
            this.butResetZoom.Name = "butResetZoom";
            this.butResetZoom.Size = new System.Drawing.Size(75, 23);
            this.butResetZoom.TabIndex = 80;
            this.butResetZoom.Text = "Reset Zoom";
            this.butResetZoom.UseVisualStyleBackColor = true;
            this.butResetZoom.Click += new System.EventHandler(this.butResetZoom_Click);
            // 
            // listBox1
            // 
            this.listBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 14;
            this.listBox1.Location = new System.Drawing.Point(652, 30);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(109, 158);
            this.listBox1.TabIndex = 79;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(649, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 14);
            this.label2.TabIndex = 88;
            this.label2.Text = "Date:";
            // 
            // butViewData
            // 
            this.butViewData.Location = new System.Drawing.Point(669, 400);
            this.butViewData.Name = "butViewData";
            this.butViewData.Size = new System.Drawing.Size(75, 23);
            this.butViewData.TabIndex = 89;
            this.butViewData.Text = "Export...";
            this.butViewData.UseVisualStyleBackColor = true;
            this.butViewData.Click += new System.EventHandler(this.butViewData_Click);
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
            this.butCapture.Location = new System.Drawing.Point(686, 428);
            this.butCapture.Name = "butCapture";
            this.butCapture.SavingType = CalreRen.PictureButton.SaveType.SaveToClipBoard;
            this.butCapture.Size = new System.Drawing.Size(43, 31);
            this.butCapture.Stretch = true;
            this.butCapture.TabIndex = 84;
            this.butCapture.Text = "Save To Clipboard";
            this.butCapture.Click += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_Click);
            this.butCapture.SaveTypeChanged += new System.EventHandler<CalreRen.PictureButton.PictureButtonEventArgs>(this.butCapture_SaveTypeChanged);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(667, 463);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(75, 23);
            this.butPrint.TabIndex = 90;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // SymmCompMagAngle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(776, 589);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butViewData);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.grpImbalanceChannels);
            this.Controls.Add(this.grpZoomSettings);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.butCapture);
            this.Controls.Add(this.butZoomForward);
            this.Controls.Add(this.butZoomBack);
            this.Controls.Add(this.butResetZoom);
            this.Controls.Add(this.listBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SymmCompMagAngle";
            this.Text = "SymmCompMagAngle";
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.SymmCompMagAngle_Scroll);
            this.VisibleChanged += new System.EventHandler(this.SymmCompMagAngle_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SymmCompMagAngle_Paint);
            this.Resize += new System.EventHandler(this.SymmCompMagAngle_Resize);
            this.grpImbalanceChannels.ResumeLayout(false);
            this.grpImbalanceChannels.PerformLayout();
            this.grpZoomSettings.ResumeLayout(false);
            this.grpZoomSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        //============================================
        //
        //                  Zoom Locations
        //
        //============================================
        class ZoomLoc
        {
            /// <summary>
            /// One window in the zoom history; MinValue to MaxValue stands for the full range.
            /// </summary>
            public DateTime start;
            public DateTime end;
        }

        //============================================
        //
        //                  Class SymmCompVector
        //
        //============================================
        class SymmCompVector
        {
            public float mag;
            public float angle;
        }
    }
}
