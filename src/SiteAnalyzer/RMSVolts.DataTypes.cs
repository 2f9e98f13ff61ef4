/*
 * Holds the data containers behind the RMS voltage form: timestamped minimum, average and maximum
 * series, a voltage-imbalance series, a running extreme tracker and the chart settings built from
 * a report script page. Each container's Reset replaces its lists and header with new objects
 * instead of clearing them. ChartCfg.Set calls Reset before copying page options, so any option
 * the page does not supply keeps its Reset default.
 */
using C1.Win.C1Chart;
using System;
using System.Collections.Generic;

namespace SiteAnalyzer
{
    public partial class RMSVolts : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so these three labels are shared by every RMSVolts form instance.
        /// </summary>
        private static System.Windows.Forms.Label[] m_Heading = new System.Windows.Forms.Label[3];

        public class HeaderInfo
        {
            public HeaderInfo()
            {
            }

            /// <summary>
            /// In each pair, index 0 starts at Single.MaxValue and index 1 at 0, the usual seeds
            /// for a running low and a running high.
            /// </summary>
            public Single[] minlohivals = new Single[] { Single.MaxValue, 0.0f };
            public Single[] avglohivals = new Single[] { Single.MaxValue, 0.0f };
            public Single[] maxlohivals = new Single[] { Single.MaxValue, 0.0f };
            public Single[] vimblohivals = new Single[] { Single.MaxValue, 0.0f };
        }

        private class RMSVData
        {
            public RMSVData()
            {
                Reset();
            }
            public RMSVolts.HeaderInfo headerinfo;
            public List<DateTime> dtminList;
            public List<DateTime> dtmaxList;
            public List<DateTime> dtavgList;
            public List<float> rmsminList;
            public List<float> rmsmaxList;
            public List<float> rmsavgList;
            /// <summary>
            /// Assigns new lists rather than clearing them, so any reference to an old list taken
            /// before the call still holds its old contents.
            /// </summary>
            public void Reset()
            {
                headerinfo = new RMSVolts.HeaderInfo();
                dtminList = new List<DateTime>();
                dtmaxList = new List<DateTime>();
                dtavgList = new List<DateTime>();
                rmsminList = new List<float>();
                rmsmaxList = new List<float>();
                rmsavgList = new List<float>();
            }
        }

        private class VImbData
        {
            public VImbData()
            {
                Reset();
            }
            public RMSVolts.HeaderInfo headerinfo;
            public List<DateTime> dtList;
            public List<float> vimbList;
            /// <summary>
            /// Like RMSVData.Reset, this assigns new objects, so the header and imbalance lists
            /// start empty again.
            /// </summary>
            public void Reset()
            {
                headerinfo = new RMSVolts.HeaderInfo();
                dtList = new List<DateTime>();
                vimbList = new List<float>();
            }
        }

        /// <summary>
        /// Tracks the smallest and largest values seen and when each occurred. Example: after
        /// Reset, Add(230.1, t1) then Add(228.5, t2) gives min 228.5 at t2 and max 230.1 at t1.
        /// </summary>
        public class CMPMinMax
        {
            public float min;
            public DateTime dtmin;
            public float max;
            public DateTime dtmax;

            public CMPMinMax()
            {
                Reset();
            }
            public void Reset()
            {
                min = Single.MaxValue;
                max = Single.MinValue;
                dtmin = DateTime.MaxValue;
                // Both timestamps stay at DateTime.MaxValue until a non-NaN value is added, which
                // marks the tracker as still empty.
                dtmax = DateTime.MaxValue;
            }
            /// <summary>
            /// NaN values are ignored. The comparisons are strict, so a later value equal to the
            /// current extreme keeps the earlier timestamp. Because min and max start at opposite
            /// ends of the range, the first non-NaN value sets both.
            /// </summary>
            public void Add(float val, DateTime dt)
            {
                if (!Single.IsNaN(val))
                {
                    if (val < min)
                    {
                        min = val;
                        dtmin = dt;
                    }
                    if (val > max)
                    {
                        max = val;
                        dtmax = dt;
                    }
                }
            }
        }
        private class ChartCfg
        {
            public ChartCfg()
            {
                Reset();
            }
            public ChartCfg(ScriptReportDefs.ReportScript rs, ScriptReportDefs.RMSVoltsPage rmsvpage)
            {
                Set(rs, rmsvpage);
            }
            public DateTime dtstart;
            public DateTime dtend;
            public List<int> channellist;
            public RMSVolts.HeaderInfo hdr;
            public bool compress;
            public bool multichan;
            public bool min;
            public bool max;
            public bool avg;
            public bool yaxisauto;
            public String yaxismin, yaxismax;
            public String charttitle;
            public SiteInfo siteinfo;

            /// <summary>
            /// Reset runs first so channellist starts empty and does not pile up channels from an
            /// earlier Set call.
            /// </summary>
            public void Set(ScriptReportDefs.ReportScript rs, ScriptReportDefs.RMSVoltsPage rmsvpage)
            {
                Reset();
                dtstart = rs.startdate;
                dtend = rs.enddate;
                for (int c = 0; c < rmsvpage.channels.Count; c++)
                {
                    channellist.Add(rmsvpage.channels[c]);
                }
                multichan = rmsvpage.multi;
                min = rmsvpage.min;
                max = rmsvpage.max;
                avg = rmsvpage.avg;
                yaxisauto = rmsvpage.yaxisauto;
                yaxismin = rmsvpage.yaxismin;
                yaxismax = rmsvpage.yaxismax;
                // Takes the site info held in MainForm.m_SiteInfo at the time Set is called.
                siteinfo = MainForm.m_SiteInfo;
            }
            public void Reset()
            {
                dtstart = DateTime.MinValue;
                // MinValue to MaxValue leaves the date range open at both ends.
                dtend = DateTime.MaxValue;
                channellist = new List<int>();
                compress = true;
                charttitle = "RMS Voltage";
                multichan = false;
                min = true;
                max = true;
                avg = true;
                yaxisauto = true;
                // Empty bounds go with yaxisauto being true, so the axis limits start unset.
                yaxismin = "";
                yaxismax = "";
                hdr = new RMSVolts.HeaderInfo();
                siteinfo = new SiteInfo();
            }
        }
        private class ZoomLoc
        {
            public DateTime start;
            public DateTime end;
            public ZoomLoc()
            {
            }
        }
    }
}
