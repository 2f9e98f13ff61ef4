/*
 * Persists the zoom state of waveform charts, keyed by event id, page definition name and chart
 * index, in the binary file ZoomSettings.cfg in the site folder. Each public operation calls Load
 * first, which rereads the file only when its last write time differs from the one recorded at the
 * last read or write. It then works on m_PageZoomList, and the changing operations call Save,
 * which rewrites the file and records its new time. Changes written to the file by anything else
 * are therefore picked up on the next call. Only the current zoom window of each entry is kept on
 * disk, not its zoom history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace SiteAnalyzer
{
    public class ZoomLoc
    {
        public float start;
        public float end;
    }

    public class ZoomSetting
    {
        public float zoomstart;        // When float.MinValue, no zoom is active
        public float zoomend;
        /// <summary>
        /// Load rebuilds this as the unzoomed window followed by the saved one and sets zoomidx to
        /// 1, the position of the saved window.
        /// </summary>
        public List<ZoomLoc> zoomlist;
        public int zoomidx;
        /// <summary>
        /// A fresh setting is unzoomed: zoomstart and zoomend at the float extremes and zoomlist
        /// holding one matching window at zoomidx 0.
        /// </summary>
        public ZoomSetting()
        {
            zoomstart = float.MinValue;
            zoomend = float.MaxValue;
            zoomlist = new List<ZoomLoc>();
            ZoomLoc zoomloc = new ZoomLoc();
            zoomloc.start = float.MinValue;
            zoomloc.end = float.MaxValue;
            zoomlist.Add(zoomloc);
            zoomidx = 0;
        }
    }

    // Manages which page definitions have which charts zoomed on which events (given by their IDs).
    public class ZoomSettings 
    {
        public class PageZoomSettings
        {
            public int evid;
            public string pagedefname;
            public int chartidx;
            /// <summary>
            /// Entries stay unique per (evid, pagedefname, chartidx) when added through Set.
            /// </summary>
            public ZoomSetting zoomsetting = new ZoomSetting();
        }

        public const string ZS_FNAME = "ZoomSettings.cfg";
        public const int ZS_VER = 0;
        private List<PageZoomSettings> m_PageZoomList = new List<PageZoomSettings>();
        /// <summary>
        /// Starts at MinValue so the first Load reads the file; Load and Save both refresh it.
        /// </summary>
        private DateTime m_FileDT = DateTime.MinValue;      // date/time att the time the file was last read

        // Store the given zoom setting for the given event id, page definition and chart index.
        public void Set(int evid, string pagedef, int idx, ZoomSetting zs)
        {
            Load();
            for (int i = 0; i < m_PageZoomList.Count; i++)
            {
                if (m_PageZoomList[i].evid == evid && m_PageZoomList[i].pagedefname == pagedef && m_PageZoomList[i].chartidx == idx)
                {
                    // The stored entry becomes the caller's object itself, so later changes to zs
                    // show in memory until the list is reread.
                    m_PageZoomList[i].zoomsetting = zs;
                    Save();
                    return;
                }
            }
            PageZoomSettings pgzoom = new PageZoomSettings();
            pgzoom.evid = evid;
            pgzoom.pagedefname = pagedef;
            pgzoom.chartidx = idx;
            pgzoom.zoomsetting = zs;
            m_PageZoomList.Add(pgzoom);
            Save();
        }

        public void Get(int evid, string pagedef, int idx, ref ZoomSetting zs)
        {
            Load();
            for (int i = 0; i < m_PageZoomList.Count; i++)
            {
                if (m_PageZoomList[i].evid == evid && m_PageZoomList[i].pagedefname == pagedef && m_PageZoomList[i].chartidx == idx)
                {
                    // Returns the stored object, not a copy; with no match a new unzoomed setting
                    // is returned.
                    zs = m_PageZoomList[i].zoomsetting;
                    return;
                }
            }
            zs = new ZoomSetting();
        }

        // Reset (turn off) the zoom function for the given page definition, chart index and event id.
        public void Reset(int evid, string pagedef, int idx)
        {
            Load();
            for (int i = 0; i < m_PageZoomList.Count; i++)
            {
                if (m_PageZoomList[i].evid == evid && m_PageZoomList[i].pagedefname == pagedef && m_PageZoomList[i].chartidx == idx)
                {
                    m_PageZoomList.RemoveAt(i);
                    Save();
                    return;
                }
            }
            // Reached when nothing matched; the file is still rewritten.
            Save();
        }

        public void RenamePageDef(string oldpagedef, string newpagedef)
        {
            Load();
            for (int i = 0; i < m_PageZoomList.Count; i++)
            {
                if (m_PageZoomList[i].pagedefname == oldpagedef)
                {
                    m_PageZoomList[i].pagedefname = newpagedef;
                }
            }
            Save();
        }

        public void DeletePageDef(string pagedef)
        {
            Load();
            for (int i = m_PageZoomList.Count - 1; i >= 0; i-- )
            {
                if (m_PageZoomList[i].pagedefname == pagedef)
                {
                    m_PageZoomList.RemoveAt(i);
                }
            }
            Save();
        }

        public void DeleteChart(string pagedef, int idx)
        {
            Load();
            // Same renumbering as for chart removal elsewhere: deleting chart 1 drops its entries
            // and moves 2 to 1 and 3 to 2, walking backwards so RemoveAt skips nothing.
            for (int i = m_PageZoomList.Count - 1; i >= 0; i--)
            {
                if (m_PageZoomList[i].pagedefname == pagedef)
                {
                    if (m_PageZoomList[i].chartidx == idx)
                    {
                        m_PageZoomList.RemoveAt(i);
                    }
                    else if (m_PageZoomList[i].chartidx > idx)
                    {
                        m_PageZoomList[i].chartidx--;
                    }
                }
            }
            Save();
        }

        // This is called to clear out zoom settings that are left over from a previously deleted .pdef file or user defined event
        public void NewPageDefs()
        {
            Load();
            for (int i = m_PageZoomList.Count - 1; i >= 0; i-- )
            {
                if (m_PageZoomList[i].pagedefname != "" && m_PageZoomList[i].pagedefname != "__WaveForms" && !MainForm.Get().WaveformsNewChartForm.PageDefDefined(m_PageZoomList[i].pagedefname))
                {
                    m_PageZoomList.RemoveAt(i);
                }
            }
            Save();
        }

        public void MoveChart(string pagedef, int oldidx, int newidx)
        {
            Load();
            // Moving 0 to 2 renumbers 0 to 2, 1 to 0 and 2 to 1; moving 2 to 0 renumbers 2 to 0, 0
            // to 1 and 1 to 2.
            for (int i = 0; i < m_PageZoomList.Count; i++)
            {
                if (m_PageZoomList[i].pagedefname == pagedef)
                {
                    int idx = m_PageZoomList[i].chartidx;
                    if (idx == oldidx)
                    {
                        m_PageZoomList[i].chartidx = newidx;
                    }
                    else if ((idx > oldidx && idx <= newidx) || (idx < oldidx && idx >= newidx))
                    {
                        if (oldidx > newidx)
                        {
                            m_PageZoomList[i].chartidx++;
                        }
                        else
                        {
                            m_PageZoomList[i].chartidx--;
                        }
                    }
                }
            }
            Save();
        }

        // just load the settings
        public void Update()
        {
            Load();
        }

        /// <summary>
        /// Returns 0 when the file is unchanged or read, -1 when it is absent, and -2 on a bad
        /// version, a file too short for the version, a bad marker or a cancelled retry.
        /// </summary>
        public int Load()
        {
            string path;
            path = SitePanel.GetSitePath() + "\\" + ZS_FNAME;
            DateTime fdt = File.GetLastWriteTime(path);
            // For a missing file File.GetLastWriteTime returns a fixed early date that no
            // successful Load or Save records, so each call clears the list and returns -1 until
            // the file exists.
            if (DateTime.Compare(m_FileDT, fdt) == 0)       // if file has NOT changed
            {
                return (0);     // return because the file has NOT changed since it was last read
            }

            m_PageZoomList.Clear();
            if (!File.Exists(path))
            {
                return -1;
            }
            Stream file = null;
            BinaryReader br = null;
            int count = 0;
            for (; ; )
            {
                try
                {
                    file = new FileStream(path,
                                                            FileMode.Open,
                                                            FileAccess.Read,
                                                            FileShare.Read);
                    br = new BinaryReader(file);

                    int version = br.ReadInt32();
                    if (version != ZS_VER)
                    {
                        br.Close();
                        file.Close();
                        return -2;
                    }
                }
                catch (EndOfStreamException)
                {
                    // A file too short for the version ends here with -2; this handler must stay
                    // before the IOException one, the type it derives from.
                    file.Close();
                    return -2;
                }
                catch (IOException e)
                {
                    Console.WriteLine(e);
                    // After six failed opens the user is asked; choosing Retry sets count to 100,
                    // so each later failure asks again at once instead of after six more tries.
                    count++;
                    if (count > 5)
                    {
                        if (MessageBox.Show("Unable to open file: " + path + "\r\n\r\n" + e.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        {
                            return -2;
                        }
                        count = 100;
                    }
                    Thread.Sleep(100);
                    continue;
                }
                break;
            }
            // A record cut short by the end of the file is dropped. A bad marker keeps the records
            // read before it and returns without recording the file time, so the next call reads
            // again.
            bool eof = false;
            while (!eof)
            {
                try
                {
                    Int16 idstart = br.ReadInt16();
                    if (idstart != 9320)
                    {
                        MessageBox.Show("The Waveform Capture Zoom Settigs file is not\nvalid and may be corrupt so it could not loaded.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        br.Close();
                        file.Close();
                        return -2;
                    }
                    PageZoomSettings item = new PageZoomSettings();
                    item.evid = br.ReadInt32();
                    item.pagedefname = br.ReadString();
                    item.chartidx = br.ReadInt32();
                    // Only the current window is read back; zoomlist becomes the unzoomed window
                    // plus this one, with zoomidx 1 pointing at it.
                    item.zoomsetting.zoomstart = br.ReadSingle();
                    item.zoomsetting.zoomend = br.ReadSingle();
                    ZoomLoc zl = new ZoomLoc();
                    zl.start = item.zoomsetting.zoomstart;
                    zl.end = item.zoomsetting.zoomend;
                    item.zoomsetting.zoomlist.Add(zl);
                    item.zoomsetting.zoomidx = 1;
                    m_PageZoomList.Add(item);
                }
                catch (EndOfStreamException)
                {
                    eof = true;
                }
            }
            br.Close();
            file.Close();
            m_FileDT = File.GetLastWriteTime(path);
            return 0;
        }

        /// <summary>
        /// Does nothing without a site path. Only IOException and UnauthorizedAccessException are
        /// handled here; other exceptions propagate to the caller.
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
            string path = datapath + "\\" + ZS_FNAME;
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
                    count++;
                    if (count > 5)
                    {
                        if (MessageBox.Show("Unable to Open file: " + path + "\r\n\r\n" + e.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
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
                    MessageBox.Show("You do not have access to file: " + path, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                break;
            }
            // Layout read by Load: Int32 version, then per zoomed entry the Int16 marker, evid as
            // Int32, the length-prefixed page definition name, chartidx as Int32, then zoomstart
            // and zoomend as Single.
            bw.Write((int)ZS_VER);
            for (int i = 0; i < m_PageZoomList.Count; i++)
            {
                // Unzoomed entries are not written, so they are gone after the next reread.
                if (m_PageZoomList[i].zoomsetting.zoomstart == float.MinValue)
                {
                    continue;
                }
                bw.Write((Int16)9320);
                bw.Write(m_PageZoomList[i].evid);
                bw.Write(m_PageZoomList[i].pagedefname);
                bw.Write(m_PageZoomList[i].chartidx);
                bw.Write(m_PageZoomList[i].zoomsetting.zoomstart);
                bw.Write(m_PageZoomList[i].zoomsetting.zoomend);
            }
            bw.Close();
            file.Close();
            // Recording the time just written keeps the next Load from rereading the file this
            // instance wrote.
            m_FileDT = File.GetLastWriteTime(path);
        }
    }
}
