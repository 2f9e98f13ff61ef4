/*
 * Keeps fixed Y axis ranges per chart, keyed by page definition name, chart index and axis index,
 * in memory and in the binary file YAxisSettings.cfg in the site folder. Get and Set read and
 * change the in-memory list; a range switched back to auto is dropped rather than stored.
 * RenamePageDef, DeletePageDef, DeleteChart and MoveChart rewrite keys as pages and charts change,
 * and neither they nor Set write the file. Load replaces the list from disk, Save rewrites the
 * whole file, and NewPageDefs prunes and then saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace SiteAnalyzer
{
    public class YAxisRangeSettings 
    {
        public const string YAXISRANGE_FNAME = "YAxisSettings.cfg";
        public const int YAXISRANGE_VER = 0;

        /// <summary>
        /// One stored range; min and max keep the same text forms as AxisRange, a number or a
        /// number followed by '%'.
        /// </summary>
        public class PageDefYAxisRange
        {
            public string pagedef;
            public int chartidx;
            public int yidx;
            public string min;
            public string max;
        }

        /// <summary>
        /// Entries stay unique per (pagedef, chartidx, yidx) when added through Set; Load adds
        /// records as read without checking for duplicates.
        /// </summary>
        private List<PageDefYAxisRange> m_RangeList = new List<PageDefYAxisRange>();

        public void RenamePageDef(string oldpagedef, string newpagedef)
        {
            for (int i = 0; i < m_RangeList.Count; i++)
            {
                if (m_RangeList[i].pagedef == oldpagedef)
                {
                    m_RangeList[i].pagedef = newpagedef;
                }
            }
        }

        public void DeletePageDef(string pagedef)
        {
            // Walks backwards so RemoveAt does not shift entries that are still to be visited.
            for (int i = m_RangeList.Count - 1; i >= 0; i--)
            {
                if (m_RangeList[i].pagedef == pagedef)
                {
                    m_RangeList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removing chart idx drops its entries and closes the gap: deleting chart 2 removes the
        /// entries for 2 and renumbers 3 to 2 and 4 to 3. The backward walk keeps RemoveAt from
        /// skipping entries.
        /// </summary>
        public void DeleteChart(string pagedef, int idx)
        {
            for (int i = m_RangeList.Count - 1; i >= 0; i--)
            {
                if (m_RangeList[i].pagedef == pagedef)
                {
                    if (m_RangeList[i].chartidx == idx)
                    {
                        m_RangeList.RemoveAt(i);
                    }
                    else if (m_RangeList[i].chartidx > idx)
                    {
                        m_RangeList[i].chartidx--;
                    }
                }
            }
        }

        /// <summary>
        /// Moves one chart and shifts the charts in between by one toward the vacated slot. Moving
        /// 1 to 3 renumbers 1 to 3, 2 to 1 and 3 to 2; moving 3 to 1 renumbers 3 to 1, 1 to 2 and 2
        /// to 3; indices outside the span keep their numbers.
        /// </summary>
        public void MoveChart(string pagedef, int oldidx, int newidx)
        {
            for (int i = 0; i < m_RangeList.Count; i++)
            {
                if (m_RangeList[i].pagedef == pagedef)
                {
                    int idx = m_RangeList[i].chartidx;
                    if (idx == oldidx)
                    {
                        m_RangeList[i].chartidx = newidx;
                    }
                    else if ((idx > oldidx && idx <= newidx) || (idx < oldidx && idx >= newidx))
                    { 
                        if (oldidx > newidx)
                        {
                            m_RangeList[i].chartidx++;
                        }
                        else
                        {
                            m_RangeList[i].chartidx--;
                        }
                    }
                }
            }
        }

        // This is called to clear out Y Axis Ranges that are left over from a previously deleted .pdef file
        public void NewPageDefs()
        {
            // Relies on the waveform chart form to report each defined page definition; the pruned
            // list is written straight away.
            for (int i = m_RangeList.Count - 1; i >= 0; i--)
            {
                // Entries for "__WaveForms" and for an empty page definition name are always kept.
                if (m_RangeList[i].pagedef != "" && m_RangeList[i].pagedef != "__WaveForms" && !MainForm.Get().WaveformsNewChartForm.PageDefDefined(m_RangeList[i].pagedef))
                {
                    m_RangeList.RemoveAt(i);
                }
            }
            Save();
        }

        // Always returns 0.  When no range is stored, ar is set to auto.
        public int Get(string pagedef, int chartidx, int yidx, ref YAxisRangeMenu.AxisRange ar)
        {
            // The first entry matching all three keys wins.
            for (int i = 0; i < m_RangeList.Count; i++)
            {
                if (m_RangeList[i].pagedef == pagedef && m_RangeList[i].chartidx == chartidx && m_RangeList[i].yidx == yidx)
                {
                    ar.auto = false;
                    ar.min = m_RangeList[i].min;
                    ar.max = m_RangeList[i].max;
                    return 0;
                }
            }
            ar.auto = true;
            ar.min = "";
            ar.max = "";
            return 0;
        }

        /// <summary>
        /// An auto range deletes the matching entry and a fixed one overwrites or adds it; auto
        /// with no entry does nothing. Only memory changes, so Save must follow for the file to
        /// keep it.
        /// </summary>
        public void Set(string pagedef, int chartidx, int yidx, YAxisRangeMenu.AxisRange ar)
        {
            for (int i = 0; i < m_RangeList.Count; i++)
            {
                if (m_RangeList[i].pagedef == pagedef && m_RangeList[i].chartidx == chartidx && m_RangeList[i].yidx == yidx)
                {
                    if (ar.auto == true)
                    {
                        m_RangeList.RemoveAt(i);
                    }
                    else
                    {
                        m_RangeList[i].min = ar.min;
                        m_RangeList[i].max = ar.max;
                    }
                    return;
                }
            }
            if (ar.auto == false)
            {
                PageDefYAxisRange r = new PageDefYAxisRange();
                r.pagedef = pagedef;
                r.chartidx = chartidx;
                r.yidx = yidx;
                r.min = ar.min;
                r.max = ar.max;
                m_RangeList.Add(r);
            }
        }

        /// <summary>
        /// Returns 0 on success, -1 when the file is absent, and -2 on a version mismatch, a bad
        /// record marker or a cancelled retry. The list is cleared first, so a failure leaves at
        /// most the records read before it.
        /// </summary>
        public int Load()
        {
            m_RangeList.Clear();
            string path;
            path = SitePanel.GetSitePath() + "\\" + YAXISRANGE_FNAME;
            if (!File.Exists(path))
            {
                return -1;
            }
            Stream file = null;
            BinaryReader br = null;
            int count = 0;
            // Open loop: an IOException sleeps 100 ms and retries, and after six failures in a row
            // the user picks Retry, which resets the count, or Cancel. A file shorter than four
            // bytes throws EndOfStreamException from ReadInt32, which is an IOException and so
            // also takes this path.
            for (; ;)
            {
                try
                {
                    file = new FileStream(path,
                                                            FileMode.Open,
                                                            FileAccess.Read,
                                                            FileShare.Read);
                    br = new BinaryReader(file);

                    int version = br.ReadInt32();
                    if (version != YAXISRANGE_VER)
                    {
                        // On a version mismatch the reader and stream are closed before
                        // returning.
                        br.Close();
                        file.Close();
                        return -2;
                    }
                }
                catch (IOException e)
                {
                    Console.WriteLine(e);
                    if (br != null)
                    {
                        br.Close();
                    }
                    if (file != null)
                    {
                        file.Close();
                    }
                    count++;
                    if (count > 5)
                    {
                        string s;
                        s = "Unable to open file: " + path + "\n\n" + e.Message;
                        if (MessageBox.Show(s, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        {
                            return -2;
                        }
                        count = 0;
                    }
                    Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    // Other failures, such as denied access, ask the user at once and retry on
                    // Retry with no pause.
                    Console.WriteLine(e);
                    if (br != null)
                    {
                        br.Close();
                    }
                    if (file != null)
                    {
                        file.Close();
                    }
                    string s;
                    s = "Unable to open file: " + path + "\n\n" + e.Message;
                    if (MessageBox.Show(s, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                    {
                        return -2;
                    }
                    continue;
                }
                break;
            }
            // Records run to the end of the file, and each must begin with the fixed marker that
            // Save writes. A record cut short throws EndOfStreamException before it is added,
            // which just ends the read.
            bool eof = false;
            while (!eof)
            {
                try
                {
                    Int16 idstart = br.ReadInt16();
                    if (idstart != 13689)
                    {
                        MessageBox.Show("The Y Axis Range Settings file is not\nvalid and may be corrupt so it could not loaded.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        br.Close();
                        file.Close();
                        return -2;
                    }
                    PageDefYAxisRange r = new PageDefYAxisRange();
                    r.pagedef = br.ReadString();
                    r.chartidx = br.ReadInt32();
                    r.yidx = br.ReadInt32();
                    r.min = br.ReadString();
                    r.max = br.ReadString();
                    m_RangeList.Add(r);
                }
                catch (EndOfStreamException)
                {
                    eof = true;
                }
            }
            br.Close();
            file.Close();
            return 0;
        }

        /// <summary>
        /// Does nothing when no site path is set. FileMode.Create truncates an existing file, and
        /// the retry rules follow Load except that denied access is reported once and gives up.
        /// </summary>
        public void Save()
        {
            Stream file = null;
            BinaryWriter bw = null;
            string datapath = SitePanel.GetSitePath();
            if (datapath == "")
            {
                return;
            }
            string path = datapath + "\\" + YAXISRANGE_FNAME;
            int count = 0;
            for (; ; )
            {
                try
                {
                    file = new FileStream(path,
                                                            FileMode.Create,
                                                            FileAccess.Write,
                                                            FileShare.Write);
                    bw = new BinaryWriter(file);
                }
                catch (IOException e)
                {
                    Console.WriteLine(e);
                    if (bw != null)
                    {
                        bw.Close();
                    }
                    if (file != null)
                    {
                        file.Close();
                    }
                    count++;
                    if (count > 5)
                    {
                        string s;
                        s = "Unable to open file: " + path + "\n\n" + e.Message;
                        if (MessageBox.Show(s, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        {
                            return;
                        }
                        count = 0;
                    }
                    Thread.Sleep(100);
                    continue;
                }
                catch (UnauthorizedAccessException e)
                {
                    Console.WriteLine(e);
                    if (bw != null)
                    {
                        bw.Close();
                    }
                    if (file != null)
                    {
                        file.Close();
                    }
                    string s = "You do not have access to file: \n" + path;
                    MessageBox.Show(s, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    if (bw != null)
                    {
                        bw.Close();
                    }
                    if (file != null)
                    {
                        file.Close();
                    }
                    string s;
                    s = "Unable to open file: " + path + "\n\n" + e.Message;
                    if (MessageBox.Show(s, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                break;
            }
            // Layout read by Load: Int32 version, then per entry the Int16 marker, pagedef as a
            // length-prefixed string, chartidx and yidx as Int32, then the min and max strings.
            bw.Write((int)YAXISRANGE_VER);
            for (int i = 0; i < m_RangeList.Count; i++)
            {
                bw.Write((Int16)13689);
                bw.Write(m_RangeList[i].pagedef);
                bw.Write(m_RangeList[i].chartidx);
                bw.Write(m_RangeList[i].yidx);
                bw.Write(m_RangeList[i].min);
                bw.Write(m_RangeList[i].max);
            }
            bw.Close();
            file.Close();
        }
    }
}
