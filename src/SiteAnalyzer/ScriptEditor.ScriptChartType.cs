/*
 * Holds the ScriptEditor's static chart tables and editing state, which every ScriptEditor
 * instance shares. m_ScriptCharts links each scriptable ReportPage subclass to its display name,
 * default PDF file name and comment table id. The remaining fields hold the script being edited,
 * its grid table, the sort settings and a mode flag.
 */
using System;

using System.Data;

using C1.Win.C1FlexGrid;

namespace SiteAnalyzer
{
    public partial class ScriptEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Ten chart names. Five of them (RMS Volts, RMS Current, THD, Power, Frequency) match
        /// chartname entries in m_ScriptCharts, and the rest have no page type there.
        /// </summary>
        private static String[] m_GetZoomList = new string[]{ "RMS Volts" , "RMS Current" , "Peripherals", "Harmonics", 
                                                                      "THD" , "Power" , "Frequency" , "Symm Comp - Imbalance" , "Symm Comp - Mag/Angle" , "Phase Angle"};

        /// <summary>
        /// One row of metadata tying a page type to its display name, default file name and comment
        /// table.
        /// </summary>
        private class ScriptChartType
        {
            public System.Type t;
            public string chartname;
            public string defaultfname;
            public SelectComment.COMMENT_TABLE_ID commentid;

            public ScriptChartType(Type xt, string xchartname, string xdefaultfname, SelectComment.COMMENT_TABLE_ID xcommentid)
            {
                t = xt;
                chartname = xchartname;
                defaultfname = xdefaultfname;
                commentid = xcommentid;
            }
        }

        /// <summary>
        /// Six entries, one each for the volts, current, THD, frequency, power and ITI page types.
        /// WaveformPage has no entry.
        /// </summary>
        private static ScriptChartType[] m_ScriptCharts = new ScriptChartType[]{ 
                                                        new ScriptChartType(typeof(ScriptReportDefs.RMSVoltsPage) , "RMS Volts" , "RMS_Voltage_Logs_.pdf" , SelectComment.COMMENT_TABLE_ID.RMSVolts),
                                                        new ScriptChartType(typeof(ScriptReportDefs.RMSCurrentPage) , "RMS Current" , "RMS_Current_Logs_.pdf" , SelectComment.COMMENT_TABLE_ID.RMSCurrent),
                                                        new ScriptChartType(typeof(ScriptReportDefs.THDPage) , "THD" , "THD_Logs_.pdf" , SelectComment.COMMENT_TABLE_ID.THD),
                                                        new ScriptChartType(typeof(ScriptReportDefs.ACFreqPage) , "Frequency" , "ACFreq_Logs_.pdf" , SelectComment.COMMENT_TABLE_ID.Freq),
                                                        new ScriptChartType(typeof(ScriptReportDefs.PowerPage) , "Power" , "Power_.pdf" , SelectComment.COMMENT_TABLE_ID.Power),
                                                        new ScriptChartType(typeof(ScriptReportDefs.ITICBEMAPage) , "ITI(CBEMA)" , "ITICBEMA_.pdf" , SelectComment.COMMENT_TABLE_ID.ITICBEMA)
                                                        };

        /// <summary>
        /// Starts null, so any use must first build the table.
        /// </summary>
        private static DataTable m_ReportScriptTable = null;

        /// <summary>
        /// Begins as a default script with an open date range and no pages.
        /// </summary>
        private static ScriptReportDefs.ReportScript m_ReportScript = new ScriptReportDefs.ReportScript();

        private static int m_ScriptSortCol = 0;
        private static int m_ScriptSortOrder = 0;

        public static bool m_PNGmode = false;
    }
}
