/*
 * Defines an XML-serializable report script and the code that saves and loads it. A script holds a
 * date range, an output path and postfix, and an ordered list of page definitions. Each page is a
 * ReportPage subclass carrying the chart options for one report page. ReportScriptFile writes a
 * script with XmlSerializer and reads it back, retrying after IO errors and asking the user
 * through message boxes whether to keep trying. Test builds a sample script, passes each enabled
 * page to the matching form's ScriptPrint, then saves the script.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;
using System.IO;


namespace SiteAnalyzer
{
    /// <summary>
    /// Only a container for the nested script and page types, which the rest of this code names as
    /// ScriptReportDefs.X.
    /// </summary>
    public class ScriptReportDefs
    {
        /// <summary>
        /// XmlRoot makes ReportScript the document's root element name.
        /// </summary>
        [XmlRoot("ReportScript")]
        [XmlInclude(typeof(ReportPage))]
        public class ReportScript
        {
            /// <summary>
            /// XmlSerializer needs this parameterless constructor to create the object before
            /// filling it. Calling Reset here means any element missing from a loaded file keeps
            /// the default set below.
            /// </summary>
            public ReportScript() { Reset(); }
            
            /// <summary>
            /// A start of DateTime.MinValue and an end of DateTime.MaxValue give an open date range
            /// until the caller narrows it. pagelist is replaced with a new empty list, so Reset
            /// drops every page.
            /// </summary>
            public void Reset()
            {
                startdate = DateTime.MinValue;
                enddate = DateTime.MaxValue;
                reportpath = "";
                logpostfix = "";
                // This replaces the list created by the field initializer, so a reference to the
                // old list taken before Reset no longer reaches the script's pages.
                pagelist = new List<ReportPage>();
            }

            /// <summary>
            /// Reset runs first and then the range is set, so reportpath, logpostfix and pagelist
            /// keep their empty defaults.
            /// </summary>
            public ReportScript(string fpath , DateTime dtstartdate , DateTime dtenddate)
            {
                Reset();

                startdate = dtstartdate;
                enddate = dtenddate;
            }

            /// <summary>
            /// Appends in call order. List.Add accepts null and duplicates as given, and the list
            /// order is the order the pages are written to XML and walked by Test.
            /// </summary>
            public void AddPage(ReportPage reportpage)
            {
                pagelist.Add(reportpage);   
            }

            /// <summary>
            /// DataType "dateTime" writes the value as an xsd:dateTime string.
            /// </summary>
            [XmlElement("startdate", DataType = "dateTime")]
            public DateTime startdate { get; set; }

            /// <summary>
            /// The element name is "endDate" with a capital D, unlike the other elements here. XML
            /// names are case sensitive, so a hand-edited file must use exactly this spelling.
            /// </summary>
            [XmlElement("endDate", DataType = "dateTime")]
            public DateTime enddate { get; set; }

            [XmlElement("reportpath" , DataType = "string")]
            public string reportpath { get; set; }

            [XmlElement("logpostfix" , DataType = "string")]
            public string logpostfix { get; set; }

            /// <summary>
            /// A public field rather than a property. XmlArray wraps the pages in a pagelist
            /// element, and each page is written as a PageObject element whose xsi:type attribute
            /// carries the page class's XmlType name.
            /// </summary>
            [XmlArray("pagelist")]
            [XmlArrayItem("PageObject")]
            public List<ReportPage> pagelist = new List<ReportPage>();
           
        }   //  ReportScript

        /// <summary>
        /// The XmlInclude list tells XmlSerializer which subclasses may appear where a ReportPage
        /// is declared. Without it, Load could not rebuild the derived pages from their xsi:type.
        /// </summary>
        [XmlType("ReportPage")]
        [XmlInclude(typeof(RMSVoltsPage))]
        [XmlInclude(typeof(RMSCurrentPage))]
        [XmlInclude(typeof(ACFreqPage))]
        [XmlInclude(typeof(THDPage))]
        [XmlInclude(typeof(PowerPage))]
        [XmlInclude(typeof(WaveformPage))]
        [XmlInclude(typeof(ITICBEMAPage))]
        public class ReportPage
        {
            public ReportPage() { Reset(); } 

            /// <summary>
            /// Only four fields are set here. enabled, szhoriz and szvert keep their CLR defaults
            /// of false and 0 unless the caller or the file sets them.
            /// </summary>
            public void Reset()
            {
                fname = "";
                // pageorient is a plain int. Test uses the values 0 and 1.
                pageorient = 0;
                displaycomment = false;
                comment = "";
            }

            [XmlElement("fname" , DataType = "string")]
            public string fname { get; set; }

            [XmlElement("pageorient")]
            public int pageorient { get; set; }
            
            [XmlElement("displaycomment")]
            public bool displaycomment { get; set; }

            [XmlElement("comment" , DataType = "string")]
            public string comment { get; set; }

            /// <summary>
            /// Test prints only pages with enabled true. Reset does not set it, so a newly built
            /// page stays disabled until the caller turns it on.
            /// </summary>
            [XmlElement("enabled")]
            public bool enabled { get; set; }

            [XmlElement("szhoriz")]
            public float szhoriz { get; set; }

            [XmlElement("szvert")]
            public float szvert { get; set; }
        }

        [XmlType("RMSVoltsPage")]
        public class RMSVoltsPage : ReportPage
        {
            /// <summary>
            /// The base constructor has already run Reset. Local_Reset then sets the defaults that
            /// belong to this subclass.
            /// </summary>
            public RMSVoltsPage()
            {
                this.Reset();
                this.Local_Reset();
            }

            /// <summary>
            /// Each subclass has its own private Local_Reset, so base Reset never touches these
            /// fields. With yaxisauto true and empty limit strings, the axis range defaults to
            /// automatic.
            /// </summary>
            private void Local_Reset()
            {
                channels = new List<int>();

                 min = false;
                 max = false;
                 avg = false;
                 multi = false;
                 yaxisauto = true;
                 yaxismin = "";
                 yaxismax = "";
            }

            /// <summary>
            /// ChannelList wraps the list, and each int is written as its own channels element.
            /// Test stores channel numbers such as 1, 5 and 12 here.
            /// </summary>
            [XmlArray("ChannelList")]
            [XmlArrayItem("channels")]
            public List<int> channels { get; set; }

            [XmlElement("min")]
            public bool min { get; set; }

            [XmlElement("max")]
            public bool max { get; set; }

            [XmlElement("avg")]
            public bool avg { get; set; }

            [XmlElement("multi")]
            public bool multi { get; set; }

            [XmlElement("yaxisauto")]
            public bool yaxisauto { get; set; }

            [XmlElement("yaxismin", DataType = "string")]
            public string yaxismin { get; set; }

            [XmlElement("yaxismax", DataType = "string")]
            public string yaxismax { get; set; }

        }


        /// <summary>
        /// Uses the same element names as RMSVoltsPage, so in the XML only the xsi:type attribute
        /// tells the two apart.
        /// </summary>
        [XmlType("RMSCurrentPage")]
        public class RMSCurrentPage : ReportPage
        {
            public RMSCurrentPage()
            {
                Reset();
                this.Local_Reset();
            }

            private void Local_Reset()
            {
                channels = new List<int>();

                min = false;
                max = false;
                avg = false;
                multi = false;
                yaxisauto = true;
                yaxismin = "";
                yaxismax = "";
            }

            [XmlArray("ChannelList")]
            [XmlArrayItem("channels")]
            public List<int> channels { get; set; }

            [XmlElement("min")]
            public bool min { get; set; }

            [XmlElement("max")]
            public bool max { get; set; }

            [XmlElement("avg")]
            public bool avg { get; set; }

            [XmlElement("multi")]
            public bool multi { get; set; }

            [XmlElement("yaxisauto")]
            public bool yaxisauto { get; set; }

            [XmlElement("yaxismin" , DataType = "string")]
            public string yaxismin { get; set; }

            [XmlElement("yaxismax", DataType = "string")]
            public string yaxismax { get; set; }
        }

        /// <summary>
        /// A frequency page has a channel list and one y axis, but no min, max, avg or multi flags.
        /// </summary>
        [XmlType("ACFreqPage")]
        public class ACFreqPage : ReportPage
        {
            public ACFreqPage()
            {
                Reset();
                Local_Reset();
            }

             private void Local_Reset()
            {
                channels = new List<int>();

                yaxisauto = true;
                yaxismin = "";
                yaxismax = "";
            }

            [XmlArray("ChannelList")]
            [XmlArrayItem("channels")]
            public List<int> channels { get; set; }

            [XmlElement("yaxisauto")]
            public bool yaxisauto { get; set; }

            [XmlElement("yaxismin", DataType = "string")]
            public string yaxismin { get; set; }

            [XmlElement("yaxismax", DataType = "string")]
            public string yaxismax { get; set; }
        }

        /// <summary>
        /// Holds two independent y-axis groups, one for volts and one for current. Each group
        /// defaults to automatic scaling with empty limits.
        /// </summary>
        [XmlType("THDPage")]
        public class THDPage : ReportPage
        {
            public THDPage()
            {
                Reset();
                Local_Reset();
            }

            private void Local_Reset()
            {
                channels = new List<int>();

                    odd = false;
                    even = false;
                    total = false;
                    max = false;
                    rmsmode = false;
                    voltyaxisauto = true;
                    voltyaxismin = "";
                    voltyaxismax = "";
                    curryaxisauto = true;
                    curryaxismin = "";
                    curryaxismax = "";
            }

            [XmlArray("ChannelList")]
            [XmlArrayItem("channels")]
            public List<int> channels { get; set; }

            [XmlElement("odd")]
            public bool odd { get; set; }

            [XmlElement("even")]
            public bool even { get; set; }

            [XmlElement("total")]
            public bool total { get; set; }

            [XmlElement("max")]
            public bool max { get; set; }

            [XmlElement("rmsmode")]
            public bool rmsmode { get; set; }
        
            [XmlElement("voltyaxisauto")]
            public bool voltyaxisauto { get; set; }

            [XmlElement("voltyaxismin", DataType = "string")]
            public string voltyaxismin { get; set; }

            [XmlElement("voltyaxismax", DataType = "string")]
            public string voltyaxismax { get; set; }

            [XmlElement("curryaxisauto")]
            public bool curryaxisauto { get; set; }

            [XmlElement("curryaxismin", DataType = "string")]
            public string curryaxismin { get; set; }

            [XmlElement("curryaxismax", DataType = "string")]
            public string curryaxismax { get; set; }
        }

        /// <summary>
        /// Has no channel list. demandint defaults to 15 and kwhrate to 0, and it has two y axes,
        /// each automatic by default.
        /// </summary>
        [XmlType("PowerPage")]
        public class PowerPage : ReportPage
        {
            public PowerPage()
            {
                Reset();
                Local_Reset();
            }

            private void Local_Reset()
            {
                powerchart = "";
                demandint = 15;
                kwhrate = 0.0f;
                y1axisauto = true;
                y1axismin = "";
                y1axismax = "";
                y2axisauto = true;
                y2axismin = "";
                y2axismax = "";
            }
            
            [XmlElement("powerchart")]
            public string powerchart { get; set; }

            [XmlElement("demandint")]
            public int demandint { get; set; }

            [XmlElement("kwhrate")]
            public float kwhrate { get; set; }

            [XmlElement("y1axisauto")]
            public bool y1axisauto { get; set; }

            [XmlElement("y1axismin", DataType = "string")]
            public string y1axismin { get; set; }

            [XmlElement("y1axismax", DataType = "string")]
            public string y1axismax { get; set; }

            [XmlElement("y2axisauto")]
            public bool y2axisauto { get; set; }

            [XmlElement("y2axismin", DataType = "string")]
            public string y2axismin { get; set; }

            [XmlElement("y2axismax", DataType = "string")]
            public string y2axismax { get; set; }
        }

        /// <summary>
        /// Has no channel list. dispfieldnote defaults to true, while the other two display flags
        /// default to false.
        /// </summary>
        [XmlType("WaveformPage")]
        public class WaveformPage : ReportPage
        {
            public WaveformPage()
            {
                Reset();
                Local_Reset();
            }
            
            private void Local_Reset()
            {
                pagedef = "";
                snapshotid = 0;
                dispvoltsangle = false;
                dispphaseseq = false;
                dispfieldnote = true;
            }

            [XmlElement("pagedef", DataType = "string")]
            public string pagedef { get; set; }

            [XmlElement("snapshotid")]
            public int snapshotid { get; set; }

            [XmlElement("dispvoltsangle")]
            public bool dispvoltsangle { get; set; }

            [XmlElement("dispphaseseq")]
            public bool dispphaseseq { get; set; }

            [XmlElement("dispfieldnote")]
            public bool dispfieldnote { get; set; }
        }

        /// <summary>
        /// By default zoomfull is true. The explicit zoom window then spans 0 to 500 on the pnom
        /// axis and 0.000001 to 100 on the duration axis.
        /// </summary>
        [XmlType("ITICBEMAPage")]
        public class ITICBEMAPage : ReportPage
        {
            public ITICBEMAPage()
            {
                Reset();
                Local_Reset();
            }

            private void Local_Reset()
            {
                channels = new List<int>();

                colorcoded = false;
                filtersubsags = false;
                charttype = "";
                zoomfull = true;
                zoompnommin = 0.0f;
                zoompnommax = 500.0f;
                zoomdurmin = 0.000001f;
                zoomdurmax = 100.0f;
            }

            [XmlArray("ChannelList")]
            [XmlArrayItem("channels")]
            public List<int> channels { get; set; }

            [XmlElement("colorcoded")]
            public bool colorcoded { get; set; }

            [XmlElement("filtersubsags")]
            public bool filtersubsags { get; set; }

            [XmlElement("charttype")]
            public string charttype { get; set; }

            [XmlElement("zoomfull")]
            public bool zoomfull { get; set; }

            [XmlElement("zoompnommin")]
            public float zoompnommin { get; set; }

            [XmlElement("zoompnommax")]
            public float zoompnommax { get; set; }

            [XmlElement("zoomdurmin")]
            public float zoomdurmin { get; set; }

            [XmlElement("zoomdurmax")]
            public float zoomdurmax { get; set; }
        }
    }       // ScriptReportDefs

    /// <summary>
    /// Static helpers that write and read script files and exercise the printing path.
    /// </summary>
    public class ReportScriptFile
    {
        /// <summary>
        /// Returns 0 once the file is written. Returns -1 if the user cancels after repeated IO
        /// failures or if any other exception occurs.
        /// </summary>
        public static int Save( string fpath , ScriptReportDefs.ReportScript reportscript)
        {
            int error_count = 0;
            
            while(true)
            {
                try
                {
                    int count = reportscript.pagelist.Count;            // DEBUG

                    // The Types array is passed as extra known types, alongside the XmlInclude
                    // attributes on ReportPage.
                    XmlSerializer xml = new XmlSerializer(typeof(ScriptReportDefs.ReportScript), Types);

                    // FileMode.Create creates the file or truncates an existing one before
                    // writing.
                    FileStream writer = new FileStream(fpath, FileMode.Create);        // Stream containing the xml file

                    xml.Serialize(writer, reportscript);

                    writer.Close();
                }
                catch(System.IO.IOException e)
                {
                    // Example of the retry count: attempts 1 to 5 fail silently with a 100 ms
                    // pause each. On the sixth failure error_count becomes 6, which exceeds 5, so
                    // the user is asked. Choosing Retry resets the count, giving six more silent
                    // attempts.
                    Console.WriteLine(e);

                    error_count++;
                    if(error_count > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
                            return -1;
                        else
                            error_count = 0;
                    }

                    // The pause keeps a held file from being retried in a tight loop.
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    // Exceptions that are not IOException are not retried. This includes
                    // UnauthorizedAccessException and the InvalidOperationException that
                    // XmlSerializer throws.
                    Console.WriteLine(e);

                    System.Windows.Forms.MessageBox.Show("Unable to save script file: " + fpath + "\nMake sure you are not editing the script file and\nhave access to the path specified.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return -1;
                }

                // Reached only when no exception was thrown, which ends the retry loop.
                break;
            }

            return 0;
        }



        /// <summary>
        /// Returns 0 on success and -1 on cancel. The ref argument is replaced at once with a
        /// default script, so after a cancel the caller gets that default rather than the object it
        /// passed in.
        /// </summary>
        public static int Load(string fpath, ref ScriptReportDefs.ReportScript reportscript)
        {
            reportscript = new ScriptReportDefs.ReportScript();
            int error_count = 0;

            while (true)
            {
                try
                {
                    // The using block closes the stream on every attempt, including ones that
                    // throw.
                    using (FileStream fs = new FileStream(fpath, FileMode.Open))
                    {
                        // No extra types are given here. Derived pages are still recognized
                        // through the XmlInclude attributes on ReportPage.
                        XmlSerializer xml = new XmlSerializer(typeof(ScriptReportDefs.ReportScript));

                        reportscript = (ScriptReportDefs.ReportScript)xml.Deserialize(fs);

                        // Writes the loaded script back out to the console as XML.
                        xml.Serialize(Console.Out, reportscript);
                    }
                }
                catch (System.IO.IOException e)
                {
                    Console.WriteLine(e);

                    // file probably in use by SiteAnalyzer, again
                    error_count++;
                    // Uses the same policy as Save: six silent tries 100 ms apart, then a
                    // Retry/Cancel prompt that restarts the count.
                    if (error_count > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
                            return -1;
                        else
                            error_count = 0;
                    }

                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    // Any other failure, such as malformed XML, prompts on every attempt with no
                    // delay and no count. Retry simply reopens the file.
                    Console.WriteLine(e);

                    // could not find a valid file to load, give warning
                    if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
                        return -1;

                    continue;
                }

                break;
            }

            return 0;
        }
        
        /// DEBUG
        public static void Test()
        {
            // Fixed start and end times give the sample script a short window.
            DateTime dtstart  = new DateTime( 2013 , 12 , 19 , 20 , 55 , 00);
            DateTime dtend = new DateTime(2013, 12, 19, 21, 10, 00);

            ScriptReportDefs.ReportScript rptscript = new ScriptReportDefs.ReportScript();
            rptscript.startdate = dtstart;
            rptscript.enddate = dtend;

            ScriptReportDefs.RMSVoltsPage page1 = new ScriptReportDefs.RMSVoltsPage();
            page1.fname = "RMS_Voltage_Logs_00.pdf";
            page1.displaycomment = false;
            page1.comment = "";
            page1.pageorient = 0;
            page1.min = true;
            page1.max = true;
            page1.avg = true;
            page1.multi = false;
            page1.yaxisauto = true;
            List<int> chlst = new List<int>();
            chlst.Add(12);
            page1.channels = chlst;
            page1.enabled = true;
            rptscript.AddPage(page1);

            page1 = new ScriptReportDefs.RMSVoltsPage();
            page1.fname = "RMS_Voltage_Logs_01.pdf";
            page1.displaycomment = true;
            page1.comment = "Phase-Phase channels";
            page1.pageorient = 1;
            page1.min = true;
            page1.max = true;
            page1.avg = true;
            page1.multi = true;
            page1.yaxisauto = true;
            chlst = new List<int>();
            chlst.Add(1);
            chlst.Add(5);
            chlst.Add(2);
            page1.channels = chlst;
            page1.enabled = true;
            rptscript.AddPage(page1);


            page1 = new ScriptReportDefs.RMSVoltsPage();
            page1.fname = "RMS_Voltage_Logs_02.pdf";
            page1.displaycomment = true;
            page1.comment = "Phase-Ground channels";
            page1.pageorient = 0;
            page1.min = true;
            page1.max = true;
            page1.avg = true;
            page1.multi = true;
            page1.yaxisauto = true;
            chlst = new List<int>();
            chlst.Add(4);
            chlst.Add(7);
            chlst.Add(9);
            page1.channels = chlst;
            page1.enabled = true;
            rptscript.AddPage(page1);

            ScriptReportDefs.ACFreqPage fpage1 = new ScriptReportDefs.ACFreqPage();
            fpage1.fname = "ACFreq_Logs_00.pdf";
            fpage1.displaycomment = true;
            fpage1.comment = "AC Freq L1 channels";
            fpage1.pageorient = 0;
            fpage1.yaxisauto = true;
            fpage1.channels = new List<int>();
            fpage1.channels.Add(1);
            fpage1.channels.Add(2);
            fpage1.channels.Add(3);
            fpage1.enabled = true;
            rptscript.AddPage(fpage1);

            // Walks the pages in list order and skips disabled ones.
            for (int file_cnt = 0; file_cnt < rptscript.pagelist.Count; file_cnt++)
            {
                if (rptscript.pagelist[file_cnt].enabled)
                {
                    // The comparison uses exact GetType equality. Only RMSVoltsPage,
                    // RMSCurrentPage and ACFreqPage are dispatched, so enabled THD, power,
                    // waveform or ITI pages are passed over here.
                    if (rptscript.pagelist[file_cnt].GetType() == typeof(ScriptReportDefs.RMSVoltsPage))
                    {
                        MainForm.Get().RMSVoltsForm.ScriptPrint(rptscript, (ScriptReportDefs.RMSVoltsPage)rptscript.pagelist[file_cnt]);
                    }
                    else if (rptscript.pagelist[file_cnt].GetType() == typeof(ScriptReportDefs.RMSCurrentPage))
                    {
                        MainForm.Get().RMSCurrForm.ScriptPrint(rptscript, (ScriptReportDefs.RMSCurrentPage)rptscript.pagelist[file_cnt]);
                    }
                    else if (rptscript.pagelist[file_cnt].GetType() == typeof(ScriptReportDefs.ACFreqPage))
                    {
                        MainForm.Get().FreqForm.ScriptPrint(rptscript, (ScriptReportDefs.ACFreqPage)rptscript.pagelist[file_cnt]);
                    }
                }
            }
            // Saves the whole script, including every page added above, after the print calls.
            Save(@"c:\Temp\ReportScript.RxScript", rptscript);
        }
        /// DEBUG

        // list of ReportPage children that would be serialized
        private static Type[] Types = {typeof(ScriptReportDefs.RMSVoltsPage) , 
                                       typeof(ScriptReportDefs.RMSCurrentPage) , 
                                       typeof(ScriptReportDefs.ACFreqPage) , 
                                       typeof(ScriptReportDefs.THDPage) ,
                                       typeof(ScriptReportDefs.PowerPage) ,
                                       typeof(ScriptReportDefs.ITICBEMAPage)
                                      };
    }       // ReportScriptFile
}       // SiteAnalyzer
