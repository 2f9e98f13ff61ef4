/*
 * Keeps every chart annotation for the current site in one in-memory list and moves it between
 * that list and the site folder. Load reads Annotations.xml when it exists. Otherwise it reads two
 * binary files: plain annotations (empty pagedef) and annotations tied to a page definition and
 * chart index. Save writes all three files, each through a temp file that is then moved over the
 * real one. A site-wide time offset is added to stored times as they are read and removed as they
 * are written, so the list always holds shifted times. The list must be filled by Load before the
 * other members touch it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SiteAnalyzer
{
    /// <summary>
    /// Callers get annotations as Annotations.AnnotationItem copies and send changes back through
    /// UpdateAnnotItem and DeleteAnnotItem; the stored AnnotationFileItem objects themselves never
    /// leave this class.
    /// </summary>
    public class AnnotationFile
    {
        /// <summary>
        /// Written as the first Int32 of each binary file. Load and LoadAnnotations2 refuse a file
        /// whose header is higher than this. ToASCII prints the header without checking it.
        /// </summary>
        private const int ANNOT_FILE_VER = 0;
        /// <summary>
        /// Starting point for GetNewAFID. Load resets it to 0 and then raises it to the highest
        /// afid found in Annotations.dat. It is not raised for items from Annotations2.dat or the
        /// XML file, so GetNewAFID also scans the list for ids already in use.
        /// </summary>
        private int m_CurrentAFID = 0;
        
        /// <summary>
        /// Each final file name is paired with a temp name. Save writes the temp file completely,
        /// deletes the final file and renames the temp over it, so a failure while writing leaves
        /// the previous final file on disk.
        /// </summary>
        const string m_fname = "Annotations.dat";
        const string m_tempfname = "AnnotationsX.dat";
        const string m_fname2 = "Annotations2.dat";
        const string m_tempfname2 = "Annotations2X.dat";
        /// <summary>
        /// When this file exists, Load uses only it and ignores both binary files. SaveXML writes
        /// it on every Save together with the binary files.
        /// </summary>
        private const string m_xmlfname = "Annotations.xml";
        const string m_tempxmlfname = "AnnotationsX.xml";
        
        /// <summary>
        /// After Load this is the same list object as m_xmlfile.annotationfileitemlist. Items added
        /// or removed here therefore show up in that list too. It is null until the first Load.
        /// </summary>
        private List<AnnotationFileItem> m_List;

        /// <summary>
        /// Holds the version and changeid last read from the XML file, or the constructor defaults.
        /// SaveXML copies both values into each file it writes.
        /// </summary>
        private AnnotationXMLFile m_xmlfile = new AnnotationXMLFile();

        /// <summary>
        /// Set only by Load, to the XML file's write time at that load. It is reset to MinValue
        /// when the XML load fails, and GetLastDT returns it.
        /// </summary>
        private DateTime m_LastDT = DateTime.MinValue;
        /// <summary>
        /// The XML write time that the current list matches. Load skips reloading while the file's
        /// write time still equals this value. NewSite clears it and SaveXML refreshes it. If the
        /// XML file does not exist, File.GetLastWriteTime returns the same fixed value on every
        /// call, so a list loaded from the binary files is also loaded only once.
        /// </summary>
        private DateTime m_FileDT = DateTime.MinValue;

        /// <summary>
        /// The binary files store these values as Int32 and XmlSerializer stores them by name.
        /// Inserting or reordering members changes how existing binary records are read, and
        /// renaming a member breaks existing XML files.
        /// </summary>
        public enum ChartID
        {
            SwellSnapshot1 = 0, SwellSnapshot2, Snapshot,
            RMSVolts, RMSCurrent, CBEMA, TransientPlot, ACFreq, Peripherals, HarmonicLogs, THD, Power, TransientHF, TransientLF,
            SnapshotHarm, PhaseAngle, SymmCompImbalance, SymmCompMagAngle1, SymmCompMagAngle2, CustomWaveForm, PeripheralsTH,
            PeripheralsDCV, PeripheralsDCI, PeripheralsDCW, PeripheralsDust, PeripheralsAirP
        };

        /// <summary>
        /// Shifts an annotation's x coordinates and its leading timestamp text by
        /// MainForm.m_TimeOffsetSecs. It moves them forward when reading and back by the same
        /// amount when writing, so a read followed by a write returns the stored values. Each value
        /// goes through Utils.DateTime2Time_T, gets the offset added, and comes back through
        /// Utils.Time_T2DateTime. For example, with an offset of 3600 a label whose stamp reads
        /// 10:00:00 is read back as 11:00:00. Only text that begins exactly with the formatted old
        /// stamp is rewritten.
        /// </summary>
        private void ApplyOffset(ChartID chartid, ref double x, ref double xpt, ref string str, bool read)
        {
            // A zero offset returns before any conversion, so values pass through unchanged and
            // never round-trip through time_t.
            int offsetsecs = MainForm.m_TimeOffsetSecs;

            if (offsetsecs == 0)
                return;

            // Negating on write undoes the shift that was added when the values were read.
            if (read == false)
                offsetsecs = -offsetsecs;

            // For the eight charts where DateTimeYAxis returns false, x and xpt are left as
            // stored. The code still computes the shifted time so it can rewrite the label text.
            bool tmok = DateTimeYAxis(chartid);
            DateTime dt = DateTime.FromOADate(x);
            dt = Utils.Time_T2DateTime((uint)((Int64)Utils.DateTime2Time_T(dt) + offsetsecs));
            if (tmok == true)
                x = dt.ToOADate();
            // On these four charts the stamp in the label is the text before the first "\r". On
            // all other charts the stamp is formatted from xpt.
            if(chartid == ChartID.CBEMA ||
               chartid == ChartID.CustomWaveForm ||
               chartid == ChartID.SwellSnapshot1 ||
               chartid == ChartID.SwellSnapshot2)
            {
                try
                {
                    // If the label has no "\r", IndexOf returns -1 and Substring throws. The catch
                    // then sets dt to MinValue, so the stamp check below normally fails and str
                    // stays unchanged.
                    dt = Convert.ToDateTime(str.Substring(0, str.IndexOf("\r")));
                }
                catch (Exception)
                {
                    dt = DateTime.MinValue;
                }
            }
            else
                dt = DateTime.FromOADate(xpt);
            // Re-formatting the old time gives the exact prefix to look for. A label that starts
            // with anything else is left alone, even when the coordinates are shifted.
            string oldstr = dt.ToString("MMM dd, yy HH:mm:ss");
            dt = Utils.Time_T2DateTime((uint)((Int64)Utils.DateTime2Time_T(dt) + offsetsecs));
            if (tmok == true)
                xpt = dt.ToOADate();
            // Only the stamp is replaced. The rest of the label, including any "\r\n" and the text
            // after it, is copied unchanged.
            if (str.StartsWith(oldstr))
            {
                string newstr = dt.ToString("MMM dd, yy HH:mm:ss") + str.Substring(oldstr.Length);
                str = newstr;
            }
        }

        /// <summary>
        /// Same shift as the ref overload, applied directly to an item's fields. Here only CBEMA
        /// takes its stamp from the label. If that parse fails, dt keeps the already-shifted x
        /// value, so the stamp comparison uses that time instead.
        /// </summary>
        private void ApplyOffset(AnnotationFileItem anfi, bool read)
        {
            int offsetsecs = MainForm.m_TimeOffsetSecs;

            if (offsetsecs == 0)
                return;

            if(read == false)
                offsetsecs = -offsetsecs;

            bool tmok = DateTimeYAxis(anfi.chartid);
            DateTime dt = DateTime.FromOADate(anfi.datx);
            dt = Utils.Time_T2DateTime((uint)((Int64)Utils.DateTime2Time_T(dt) + offsetsecs));
            if (tmok == true)
                anfi.datx = dt.ToOADate();
            // The empty catch leaves dt as the shifted datx, unlike the ref overload, which falls
            // back to MinValue.
            if (anfi.chartid == ChartID.CBEMA)
            {
                try
                {
                    dt = Convert.ToDateTime(anfi.str.Substring(0, anfi.str.IndexOf("\r")));
                }
                catch (Exception)
                { }
            }
            else
                dt = DateTime.FromOADate(anfi.datxpt);
            string oldstr = dt.ToString("MMM dd, yy HH:mm:ss");
            dt = Utils.Time_T2DateTime((uint)((Int64)Utils.DateTime2Time_T(dt) + offsetsecs));
            if (tmok == true)
                anfi.datxpt = dt.ToOADate();
            if (anfi.str.StartsWith(oldstr))
            {
                string newstr = dt.ToString("MMM dd, yy HH:mm:ss") + anfi.str.Substring(oldstr.Length);
                anfi.str = newstr;
            }
        }
        
        //called when new site is loaded
        public void NewSite()
        {
            // Clearing the timestamp forces the next Load or GetLastDT to reread the files for the
            // newly selected site, even if its XML file has the same write time.
            m_FileDT = DateTime.MinValue;
        }
        
        /// <summary>
        /// Returns false for the eight chart kinds whose x coordinate ApplyOffset must not shift,
        /// and true for every other ChartID.
        /// </summary>
        private bool DateTimeYAxis(ChartID chartid)
        {
            if (chartid == ChartID.CustomWaveForm || chartid == ChartID.SwellSnapshot1 || chartid == ChartID.SwellSnapshot2 ||
                chartid == ChartID.Snapshot || chartid == ChartID.SnapshotHarm || chartid == ChartID.CBEMA ||
                chartid == ChartID.TransientHF || chartid == ChartID.TransientLF)
                return false;
            return true;
        }

        /// <summary>
        /// Replaces the list with the site's stored annotations unless the XML file's write time is
        /// unchanged since the last load. XML takes precedence. Failing that, Annotations.dat is
        /// read with the time offset applied and Annotations2.dat is appended as stored. The result
        /// is false when the XML cannot be read, when Annotations.dat is missing or unreadable, or
        /// when LoadAnnotations2 fails. In those cases the list keeps whatever was read before the
        /// failure.
        /// </summary>
        public bool Load()
        {
            string xmlfname = SitePanel.GetSitePath() + "\\" + m_xmlfname;

            // When the file is missing this is the library's fixed missing-file value, not
            // MinValue, so the comparison still settles after the first load.
            DateTime fdt = File.GetLastWriteTime(xmlfname); //used to prevent multiple loads for the same file date

            if (DateTime.Compare(m_FileDT, fdt) == 0)
                return true;

            // Both timestamps are recorded before reading, so a binary-file load that returns
            // false is not retried until the XML write time changes or NewSite is called.
            m_LastDT = fdt;
            m_FileDT = fdt;

            // A fresh holder and list are created before every read, so items from the previous
            // site or load never carry over.
            m_xmlfile = new AnnotationXMLFile();
            m_xmlfile.annotationfileitemlist = new List<AnnotationFileItem>();
            m_List = m_xmlfile.annotationfileitemlist;
            m_CurrentAFID = 0;
            // This branch never looks at the binary files. LoadXML replaces m_List with the
            // deserialized list.
            if (File.Exists(xmlfname))
            {
                if (LoadXML() == false)
                {
                    // Clearing both timestamps makes the next Load or GetLastDT try the XML file
                    // again.
                    m_LastDT = DateTime.MinValue;
                    m_FileDT = DateTime.MinValue;
                    return false;
                }
                return true;
            }

            string fname = SitePanel.GetSitePath() + "\\" + m_fname;

            // When the plain file is missing, Annotations2.dat is not read either and the list
            // stays empty.
            if(File.Exists(fname) == false)
                return false;

            Stream st = null;
            BinaryReader sr = null;
            int retrycnt = 0;
            // Opening retries on IOException every 100 ms. After six failures in a row the user
            // chooses Retry, which starts another six attempts, or Cancel, which returns false.
            // Any other exception returns false at once.
            for(; ; )
            {
                try
                {
                    st = System.IO.File.Open(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                    sr = new BinaryReader(st);
                    int ver = sr.ReadInt32();
                    // Only a header higher than ANNOT_FILE_VER is rejected, so any value up to 0
                    // is accepted, negative ones included.
                    if (ver > ANNOT_FILE_VER)
                    {
                        System.Windows.Forms.MessageBox.Show("The Annotations for this data are a later version\nand may not compatible. You will need to update your\nversion of U-View to be able to load them.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return false;
                    }
                    break;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    if (sr != null)
                        sr.Close();
                    if (st != null)
                        st.Close();
                    // retrycnt counts failures since the last prompt. Reaching 6 shows the dialog.
                    retrycnt++;
                    if (retrycnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fname + "\r\n\r\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
                            return false;
                        retrycnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e);
                    return false;
                }
            }
            // Records are read until the reader throws EndOfStreamException. A record cut short at
            // the end of the file is dropped, because the item is added only after all ten fields
            // have been read.
            bool eof = false;
            
            while(eof == false)
            {
                try
                {
                    // The field order here must match Save exactly. BinaryReader.ReadString
                    // expects the length-prefixed strings that BinaryWriter.Write(string)
                    // produces.
                    AnnotationFileItem item = new AnnotationFileItem();
                    item.afid = sr.ReadInt32();
                    item.chartid = (ChartID)sr.ReadInt32();
                    item.type = (Annotations.AnnotType)sr.ReadInt32();
                    item.evid = sr.ReadInt32();
                    string str = sr.ReadString();
                    item.chan = sr.ReadString();
                    double x = sr.ReadDouble();
                    item.daty = sr.ReadDouble();
                    double xpt = sr.ReadDouble();
                    item.datypt = sr.ReadDouble();

                    // x, xpt and str are read into locals so ApplyOffset can shift them by ref
                    // before they are stored in the item.
                    ApplyOffset(item.chartid, ref x, ref xpt, ref str, true);

                    item.str = str;
                    item.datx = x;
                    item.datxpt = xpt;
                    // An empty pagedef and a chidx of -1 mark an item as belonging in
                    // Annotations.dat. Save uses pagedef == "" to choose the file.
                    item.pagedef = "";
                    item.chidx = -1;

                    // Tracks the highest id so GetNewAFID starts above it. Past 2,000,000,000 the
                    // counter restarts at 0, and GetNewAFID then skips ids already in the list.
                    if (item.afid > m_CurrentAFID)
                    {
                        m_CurrentAFID = item.afid;
                        if (m_CurrentAFID > 2000000000)
                            m_CurrentAFID = 0;
                    }
                    m_List.Add(item);
                }
                catch (EndOfStreamException)
                {
                    eof = true;
                }
            }
            sr.Close();
            st.Close();

            // Load's result is the result of reading Annotations2.dat. A site without that file
            // returns false even though the plain items are in the list.
            return LoadAnnotations2();
        }

        /// <summary>
        /// Reloads first when the XML file's write time differs from the loaded one, then returns
        /// the write time recorded by that load. The value is MinValue if the XML load failed.
        /// </summary>
        public DateTime GetLastDT()
        {
            string xmlfname = SitePanel.GetSitePath() + "\\" + m_xmlfname;
            DateTime fdt = File.GetLastWriteTime(xmlfname); //used to prevent multiple loads for the same file date

            if (DateTime.Compare(m_FileDT, fdt) != 0)
                Load();

            return m_LastDT;
        }

        /// <summary>
        /// Appends the page-definition annotations to m_List. The record layout is
        /// Annotations.dat's plus a pagedef string and an Int32 chidx. No time offset is applied in
        /// either direction for this file. It returns false only when the file is missing, its
        /// header is newer, or opening is cancelled or fails.
        /// </summary>
        private bool LoadAnnotations2()
        {
            string fname = SitePanel.GetSitePath() + "\\" + m_fname2;

            if (File.Exists(fname) == false)
                return false;

            Stream st = null;
            BinaryReader sr = null;
            int retrycnt = 0;
            for (; ; )
            {
                try
                {
                    st = System.IO.File.Open(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
                    sr = new BinaryReader(st);
                    int ver = sr.ReadInt32();
                    if (ver > ANNOT_FILE_VER)
                    {
                        System.Windows.Forms.MessageBox.Show("The Annotations for this data are a later version\nand may not compatible. You will need to update your\nversion of U-View to be able to load them.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return false;
                    }
                    break;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    if (sr != null)
                        sr.Close();
                    if (st != null)
                        st.Close();
                    retrycnt++;
                    if (retrycnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fname + "\r\n\r\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
                            return false;
                        retrycnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e);
                    return false;
                }
            }
            bool eof = false;

            while (eof == false)
            {
                try
                {
                    // Like the plain file, a partly written last record is discarded at
                    // EndOfStreamException.
                    AnnotationFileItem item = new AnnotationFileItem();
                    item.afid = sr.ReadInt32();
                    item.chartid = (ChartID)sr.ReadInt32();
                    item.type = (Annotations.AnnotType)sr.ReadInt32();
                    item.evid = sr.ReadInt32();
                    item.str = sr.ReadString();
                    item.chan = sr.ReadString();
                    item.datx = sr.ReadDouble();
                    item.daty = sr.ReadDouble();
                    item.datxpt = sr.ReadDouble();
                    item.datypt = sr.ReadDouble();
                    // These two extra fields are what set the Annotations2.dat layout apart from
                    // Annotations.dat.
                    item.pagedef = sr.ReadString();
                    item.chidx = sr.ReadInt32();
                    m_List.Add(item);
                }
                catch (EndOfStreamException)
                {
                    eof = true;
                }
            }
            sr.Close();
            st.Close();

            return true;
        }

        /// <summary>
        /// Writes the XML file, then Annotations.dat, then Annotations2.dat. Each file's result is
        /// independent, and the method returns true only if all three succeed. An empty site path
        /// returns false before anything is written.
        /// </summary>
        public bool Save()
        {
            if (SitePanel.GetSitePath() == "")
                return false;

            // The XML result is held until the end, so a failed XML write does not stop the binary
            // files from being written.
            bool xmlok = SaveXML();

            string fname = SitePanel.GetSitePath() + "\\" + m_tempfname;

            Stream st = null;
            BinaryWriter sw = null;
            int retrycnt = 0;
            for (; ; )
            {
                try
                {
                    // FileMode.Create truncates any temp file left by an earlier failed save.
                    st = System.IO.File.Open(fname, FileMode.Create, FileAccess.Write, FileShare.Write);
                    sw = new BinaryWriter(st);
                    break;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    if (sw != null)
                        sw.Close();
                    if (st != null)
                        st.Close();
                    retrycnt++;
                    if (retrycnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fname + "\r\n\r\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
                            return false;
                        retrycnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (UnauthorizedAccessException e)
                {
                    System.Console.WriteLine(e);
                    System.Windows.Forms.MessageBox.Show("You do not have access to file: " + fname, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    if (sw != null)
                        sw.Close();
                    if (st != null)
                        st.Close();
                    return false;
                }
            }

            // The header goes first so Load can check it before reading records.
            sw.Write(ANNOT_FILE_VER);

            bool writeError = false;
            for (int cnt = 0; cnt < m_List.Count; cnt++)
            {
                // Only items without a page definition go to this file. Items with a pagedef are
                // written by SaveAnnotations2.
                if (m_List[cnt].pagedef == "")
                {
                    try
                    {
                        string str = m_List[cnt].str;
                        double x = m_List[cnt].datx;
                        double xpt = m_List[cnt].datxpt;

                        // The offset is removed from local copies, so the items in m_List keep
                        // their shifted values.
                        ApplyOffset(m_List[cnt].chartid, ref x, ref xpt, ref str, false);
                        sw.Write(m_List[cnt].afid);
                        sw.Write((int)m_List[cnt].chartid);
                        sw.Write((int)m_List[cnt].type);
                        sw.Write(m_List[cnt].evid);
                        sw.Write(str);
                        sw.Write(m_List[cnt].chan);
                        sw.Write(x);
                        sw.Write(m_List[cnt].daty);
                        sw.Write(xpt);
                        sw.Write(m_List[cnt].datypt);
                        
                    }
                    catch (System.IO.IOException e)
                    {
                        System.Console.WriteLine(e);
                        writeError = true;
                        break;
                    }
                }
            }
            if (sw != null)
                sw.Close();
            if (st != null)
                st.Close();

            // On a write error the temp file is left and the old file kept. The result still comes
            // from SaveAnnotations2 and SaveXML.
            if (writeError == false)
            {
                try
                {
                    string dstpath = SitePanel.GetSitePath() + "\\" + m_fname;
                    File.Delete(dstpath);
                    File.Move(fname, dstpath);
                }
                catch (UnauthorizedAccessException e)
                {
                    System.Console.WriteLine(e);
                    return false;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    return false;
                }
            }
            // SaveAnnotations2 runs even when the XML write failed, and its result is combined
            // with the held XML result.
            return SaveAnnotations2() && xmlok;
        }

        /// <summary>
        /// Writes every item with a non-empty pagedef, field by field in the order LoadAnnotations2
        /// reads them, to a temp file that then replaces Annotations2.dat. Values are written as
        /// held in the list, with no offset removed. The open-retry, Retry/Cancel and access-denied
        /// handling matches Save.
        /// </summary>
        private bool SaveAnnotations2()
        {
            string fname = SitePanel.GetSitePath() + "\\" + m_tempfname2;

            Stream st = null;
            BinaryWriter sw = null;
            int retrycnt = 0;
            for (; ; )
            {
                try
                {
                    st = System.IO.File.Open(fname, FileMode.Create, FileAccess.Write, FileShare.Write);
                    sw = new BinaryWriter(st);
                    break;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    if (sw != null)
                        sw.Close();
                    if (st != null)
                        st.Close();
                    retrycnt++;
                    if (retrycnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fname + "\r\n\r\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
                            return false;
                        retrycnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (UnauthorizedAccessException e)
                {
                    System.Console.WriteLine(e);
                    System.Windows.Forms.MessageBox.Show("You do not have access to file: " + fname, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    if (sw != null)
                        sw.Close();
                    if (st != null)
                        st.Close();
                    return false;
                }
            }

            sw.Write(ANNOT_FILE_VER);

            bool writeError = false;
            for (int cnt = 0; cnt < m_List.Count; cnt++)
            {
                // This test is the complement of Save's pagedef == "" test, so every item with a
                // non-null pagedef goes to exactly one binary file.
                if (m_List[cnt].pagedef != "")
                {
                    try
                    {
                        sw.Write(m_List[cnt].afid);
                        sw.Write((int)m_List[cnt].chartid);
                        sw.Write((int)m_List[cnt].type);
                        sw.Write(m_List[cnt].evid);
                        sw.Write(m_List[cnt].str);
                        sw.Write(m_List[cnt].chan);
                        sw.Write(m_List[cnt].datx);
                        sw.Write(m_List[cnt].daty);
                        sw.Write(m_List[cnt].datxpt);
                        sw.Write(m_List[cnt].datypt);
                        sw.Write(m_List[cnt].pagedef);
                        sw.Write(m_List[cnt].chidx);
                    }
                    catch (System.IO.IOException e)
                    {
                        System.Console.WriteLine(e);
                        writeError = true;
                        break;
                    }
                }
            }
            if (sw != null)
                sw.Close();
            if (st != null)
                st.Close();

            if (writeError == false)
            {
                try
                {
                    string dstpath = SitePanel.GetSitePath() + "\\" + m_fname2;
                    File.Delete(dstpath);
                    File.Move(fname, dstpath);
                }
                catch (UnauthorizedAccessException e)
                {
                    System.Console.WriteLine(e);
                    return false;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes every item, whatever its pagedef, to Annotations.xml, with the time offset
        /// removed. The items are serialized into a temp file, and the real file is then deleted
        /// and the temp file renamed over it. Serialization failures return false after up to six
        /// IOException attempts, with no dialog. Rename failures get the Retry/Cancel dialog like
        /// the binary files.
        /// </summary>
        private bool SaveXML()
        {
            string tmpxmlfname = SitePanel.GetSitePath() + "\\" + m_tempxmlfname;
            string xmlfname = SitePanel.GetSitePath() + "\\" + m_xmlfname;

            AnnotationXMLFile xmlfile = new AnnotationXMLFile();
            // Carries the version and changeid read from the existing XML file forward, or the
            // constructor defaults if none was loaded.
            xmlfile.version = m_xmlfile.version;
            xmlfile.changeid = m_xmlfile.changeid;
            xmlfile.annotationfileitemlist = new List<AnnotationFileItem>();
            for (int i = 0; i < m_List.Count; i++)
            {
                AnnotationFileItem afi = new AnnotationFileItem(m_List[i]);
                // The copy constructor gives each written item its own fields, so removing the
                // offset by ref changes only the copy and leaves m_List shifted.
                ApplyOffset(m_List[i].chartid, ref afi.datx, ref afi.datxpt, ref afi.str, false);

                xmlfile.annotationfileitemlist.Add(afi);
            }

            int retrycnt = 0;
            System.IO.FileStream tmpfile = null;
            while (true)
            {
                try
                {
                    // FileMode.Create truncates a temp file left by an earlier failure.
                    tmpfile = new System.IO.FileStream(tmpxmlfname, System.IO.FileMode.Create);
                    m_Serializer.Serialize(tmpfile, xmlfile);
                    tmpfile.Close();
                    break;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    if (tmpfile != null)
                        tmpfile.Close();
                    retrycnt++;
                    // Unlike the other open loops, this one gives up silently after six
                    // IOExceptions and does not prompt the user.
                    if (retrycnt > 5)
                        return false;
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    // Any other exception is logged together with one level of inner exception.
                    // XmlSerializer typically wraps the underlying cause in an
                    // InvalidOperationException.
                    System.Console.WriteLine("--------- Outer Exception Data ---------");
                    WriteExceptionInfo(e);
                    e = e.InnerException; //some classes store info here
                    if (e != null)
                    {
                        System.Console.WriteLine("--------- Inner Exception Data ---------");
                        WriteExceptionInfo(e);
                        e = e.InnerException;
                    }
                    return false;
                }
            }

            retrycnt = 0;
            while(true)
            { 
                try
                {
                    // The old file is deleted first because File.Move fails when the destination
                    // already exists.
                    if (System.IO.File.Exists(xmlfname))
                        System.IO.File.Delete(xmlfname);
                    System.IO.File.Move(tmpxmlfname, xmlfname);
                    // Recording the new write time makes the next Load see the file as already
                    // loaded, so it does not reread what was just written. m_LastDT is not updated
                    // here.
                    m_FileDT = System.IO.File.GetLastWriteTime(xmlfname);
                }
                catch (UnauthorizedAccessException e)
                {
                    System.Console.WriteLine(e);
                    System.Windows.Forms.MessageBox.Show("You do not have access to file: " + xmlfname, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    retrycnt++;
                    if (retrycnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Error accessing file: " + xmlfname + "\n\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
                            return false;
                        retrycnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }
            return true;
        }

        /// <summary>
        /// Static and built once, because creating an XmlSerializer for a type is costly. Both
        /// SaveXML and LoadXML use this instance.
        /// </summary>
        private static XmlSerializer m_Serializer = new XmlSerializer(typeof(AnnotationXMLFile));

        /// <summary>
        /// Deserializes Annotations.xml into m_xmlfile and points m_List at its list, then applies
        /// the time offset to every item. A missing file returns true and leaves the list
        /// unchanged. IOExceptions use the retry and Retry/Cancel scheme, and any other exception
        /// is logged and returns false.
        /// </summary>
        private bool LoadXML()
        {
            string xmlfname = SitePanel.GetSitePath() + "\\" + m_xmlfname;

            if (System.IO.File.Exists(xmlfname) == false)
                return true;

            System.IO.FileStream tmpfile = null;
            int retrycnt = 0;
            while (true)
            {
                try
                {
                    tmpfile = new System.IO.FileStream(xmlfname, System.IO.FileMode.Open);
                    m_xmlfile = (AnnotationXMLFile)m_Serializer.Deserialize(tmpfile);
                    tmpfile.Close();
                    break;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    if (tmpfile != null)
                        tmpfile.Close();
                    retrycnt++;
                    if (retrycnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Error accessing file: " + xmlfname + "\n\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
                            return false;
                        retrycnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("--------- Outer Exception Data ---------");
                    WriteExceptionInfo(e);
                    e = e.InnerException; //some classes store info here
                    if (e != null)
                    {
                        System.Console.WriteLine("--------- Inner Exception Data ---------");
                        WriteExceptionInfo(e);
                        e = e.InnerException;
                    }
                    return false;
                }
            }

            // The empty list Load created is replaced by the deserialized one, so m_List and
            // m_xmlfile again share one list.
            m_List = m_xmlfile.annotationfileitemlist;
            for (int i = 0; i < m_List.Count; i++)
            {
                // XML parsing normalizes line breaks in text to "\n". Restoring "\r\n" lets
                // ApplyOffset find the "\r" that ends a CBEMA or custom-waveform label's stamp,
                // and matches the text as first stored.
                m_List[i].str = m_List[i].str.Replace("\n", "\r\n");
                // The list holds class instances, so passing their fields by ref shifts the stored
                // items in place.
                ApplyOffset(m_List[i].chartid, ref m_List[i].datx, ref m_List[i].datxpt, ref m_List[i].str, true);
            }
            return true;
        }

        /// <summary>
        /// Writes the exception's message, type name, source, stack trace and target site to the
        /// console, one line each.
        /// </summary>
        public static void WriteExceptionInfo(Exception ex)
        {
            System.Console.WriteLine("Message: {0}", ex.Message);
            System.Console.WriteLine("Exception Type: {0}", ex.GetType().FullName);
            System.Console.WriteLine("Source: {0}", ex.Source);
            System.Console.WriteLine("StrackTrace: {0}", ex.StackTrace);
            System.Console.WriteLine("TargetSite: {0}", ex.TargetSite);
        }

        /// <summary>
        /// Returns the lowest id above m_CurrentAFID that no listed item uses, and records it as
        /// the new m_CurrentAFID. For example, with ids 1, 2 and 5 listed and m_CurrentAFID 0, it
        /// tries 1 and 2, then returns 3. The next call starts at 4. Each candidate rescans the
        /// whole list.
        /// </summary>
        private int GetNewAFID()
        {
            int afid = m_CurrentAFID + 1;
            for (; ; )
            {
                bool found = false;
                for (int cnt = 0; cnt < m_List.Count; cnt++)
                {
                    if (m_List[cnt].afid == afid)
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    m_CurrentAFID = afid;
                    return afid;
                }
                afid++;
            }
        }

        /// <summary>
        /// Returns copies of every item for the chart, whatever its evid or page definition. The
        /// copies always carry pagedef "" and chidx -1, not the stored values. alist must not be
        /// null, because it is cleared before the scan.
        /// </summary>
        public bool GetAnnotList(ChartID id, ref List<Annotations.AnnotationItem> alist)
        {
            // Clearing first means the result holds only this chart's items, even when the caller
            // reuses a list.
            alist.Clear();
            for (int cnt = 0; cnt < m_List.Count; cnt++)
            {
                if (m_List[cnt].chartid == id)
                {
                    Annotations.AnnotationItem item = new Annotations.AnnotationItem();
                    item.afid = m_List[cnt].afid;
                    item.type = m_List[cnt].type;
                    item.evid = m_List[cnt].evid;
                    item.str = m_List[cnt].str;
                    item.chan = m_List[cnt].chan;
                    item.pagedef = "";
                    item.chidx = -1;
                    item.datx = m_List[cnt].datx;
                    item.daty = m_List[cnt].daty;
                    item.datxpt = m_List[cnt].datxpt;
                    item.datypt = m_List[cnt].datypt;
                    alist.Add(item);
                }
            }
            return true;
        }

        /// <summary>
        /// Passing "" and -1 limits the match to plain annotations that have no page definition.
        /// </summary>
        public bool GetAnnotList(ChartID id, int evid, ref List<Annotations.AnnotationItem> alist)
        {
            return GetAnnotList(id, evid, "", -1, ref alist);
        }

        /// <summary>
        /// Copies items that match all four keys exactly. Page-definition values are copied as
        /// stored. A null alist is replaced by a new list, which the ref parameter hands back to
        /// the caller.
        /// </summary>
        public bool GetAnnotList(ChartID id, int evid, string pagedef, int chidx, ref List<Annotations.AnnotationItem> alist)
        {
            if (alist == null)
                alist = new List<Annotations.AnnotationItem>();
            alist.Clear();
            for (int cnt = 0; cnt < m_List.Count; cnt++)
            {
                if (m_List[cnt].chartid == id && m_List[cnt].evid == evid &&
                    m_List[cnt].pagedef == pagedef && m_List[cnt].chidx == chidx)
                {
                    {
                        Annotations.AnnotationItem item = new Annotations.AnnotationItem();
                        item.afid = m_List[cnt].afid;
                        item.type = m_List[cnt].type;
                        item.evid = m_List[cnt].evid;
                        item.str = m_List[cnt].str;
                        item.chan = m_List[cnt].chan;
                        item.pagedef = m_List[cnt].pagedef;
                        item.chidx = m_List[cnt].chidx;
                        item.datx = m_List[cnt].datx;
                        item.daty = m_List[cnt].daty;
                        item.datxpt = m_List[cnt].datxpt;
                        item.datypt = m_List[cnt].datypt;
                        alist.Add(item);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Loads first, so changes written to the XML file since the last load are picked up before
        /// the edit. Then it overwrites the item with the same afid, or appends a new one, and
        /// saves. It returns true even when Save fails.
        /// </summary>
        public bool UpdateAnnotItem(ChartID chartid, Annotations.AnnotationItem ann)
        {
            // Load does nothing while the XML write time matches. If it does reload, items added
            // by GetNewAnnotItem and not yet saved are dropped, and the append branch below adds
            // this one back.
            Load();
            bool found = false;
            for (int cnt = 0; cnt < m_List.Count; cnt++)
            {
                // Items are matched by afid only. An existing item keeps its stored chartid, and
                // the chartid argument is used only when a new item is appended.
                if (m_List[cnt].afid == ann.afid)
                {
                    m_List[cnt].afid = ann.afid;
                    m_List[cnt].type = ann.type;
                    m_List[cnt].evid = ann.evid;
                    m_List[cnt].str = ann.str;
                    m_List[cnt].chan = ann.chan;
                    m_List[cnt].pagedef = ann.pagedef;
                    m_List[cnt].chidx = ann.chidx;
                    m_List[cnt].datx = ann.datx;
                    m_List[cnt].daty = ann.daty;
                    m_List[cnt].datxpt = ann.datxpt;
                    m_List[cnt].datypt = ann.datypt;
                    found = true;
                    break;
                }
            }
            // Appending covers an annotation whose placeholder was lost in a reload, as well as
            // one never added.
            if (found == false)
            {
                AnnotationFileItem item = new AnnotationFileItem();
                item.afid = ann.afid;
                item.chartid = chartid;
                item.type = ann.type;
                item.evid = ann.evid;
                item.str = ann.str;
                item.chan = ann.chan;
                item.pagedef = ann.pagedef;
                item.chidx = ann.chidx;
                item.datx = ann.datx;
                item.daty = ann.daty;
                item.datxpt = ann.datxpt;
                item.datypt = ann.datypt;
                m_List.Add(item);
            }
            // Save runs on every update and rewrites all three files.
            Save();
            return true;
        }

        /// <summary>
        /// Reserves a fresh afid by adding a placeholder item for the chart with an empty pagedef
        /// and chidx -1. Only afid is set on the returned AnnotationItem. The placeholder's str and
        /// chan stay null until UpdateAnnotItem fills them.
        /// </summary>
        public Annotations.AnnotationItem GetNewAnnotItem(ChartID chartid)
        {
            Annotations.AnnotationItem item = new Annotations.AnnotationItem();
            item.afid = GetNewAFID();
            AnnotationFileItem anfi = new AnnotationFileItem();
            anfi.afid = item.afid;
            anfi.chartid = chartid;
            anfi.pagedef = "";
            anfi.chidx = -1;
            // The placeholder is not saved here. The next Save writes whatever it holds at that
            // point.
            m_List.Add(anfi);
            return item;
        }

        /// <summary>
        /// Removes the first item with the matching afid and saves. It returns false without saving
        /// when no item matches.
        /// </summary>
        public bool DeleteAnnotItem(Annotations.AnnotationItem ann)
        {
            for (int cnt = 0; cnt < m_List.Count; cnt++)
            {
                if (m_List[cnt].afid == ann.afid)
                {
                    m_List.RemoveAt(cnt);
                    Save();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Renames the page definition on every matching item, then saves even when no item
        /// matched.
        /// </summary>
        public void RenamePageDef(string oldpagedef, string newpagedef)
        {
            for (int cnt = 0; cnt < m_List.Count; cnt++)
            {
                if (m_List[cnt].pagedef == oldpagedef)
                {
                    m_List[cnt].pagedef = newpagedef;
                }
            }
            Save();
        }

        /// <summary>
        /// Removes every annotation tied to the page definition, then saves.
        /// </summary>
        public void DeletePageDef(string pagedef)
        {
            // Iterating backwards keeps RemoveAt from shifting items that have not yet been
            // checked.
            for (int cnt = m_List.Count - 1; cnt >= 0; cnt--)
            {
                if (m_List[cnt].pagedef == pagedef)
                {
                    m_List.RemoveAt(cnt);
                }
            }
            Save();
        }

        /// <summary>
        /// Removes the annotations of one chart on a page definition and moves later charts down by
        /// one to close the gap. For example, deleting chart 1 of charts 0 to 3 removes the items
        /// at 1 and renumbers 2 and 3 to 1 and 2.
        /// </summary>
        public void DeletePageDefChart(string pagedef, int chidx)
        {
            for (int cnt = m_List.Count - 1; cnt >= 0; cnt--)
            {
                if (m_List[cnt].pagedef == pagedef)
                {
                    // Items of other page definitions are left untouched.
                    if (m_List[cnt].chidx == chidx)
                        m_List.RemoveAt(cnt);
                    else if (m_List[cnt].chidx > chidx)
                        m_List[cnt].chidx--;
                }
            }
            Save();
        }

        /// <summary>
        /// Keeps annotations attached to their charts when a chart moves from oldidx to newidx, by
        /// shifting the charts in between by one. Moving 1 to 3 sets 1 to 3 and turns 2 and 3 into
        /// 1 and 2. Moving 3 to 1 sets 3 to 1 and turns 1 and 2 into 2 and 3.
        /// </summary>
        public void MovePageDefChart(string pagedef, int oldidx, int newidx)
        {
            for (int cnt = 0; cnt < m_List.Count; cnt++)
            {
                if (m_List[cnt].pagedef == pagedef)
                {
                    int idx = m_List[cnt].chidx;
                    // The moved chart's own items are handled first, so the range test below only
                    // ever applies to the other charts.
                    if (idx == oldidx)
                        m_List[cnt].chidx = newidx;
                    else if (((idx > oldidx && idx <= newidx) || (idx < oldidx && idx >= newidx)))
                    {
                        if (oldidx > newidx)
                            m_List[cnt].chidx++;
                        else
                            m_List[cnt].chidx--;
                    }
                }
            }
            // Save runs even when oldidx equals newidx and nothing changed.
            Save();
        }

        //called when entering waveforms so that pagedefs not made on the currnet computer are not shown
        public void NewPageDefs()
        {
            // Loads first so the filter works on the current stored items. The removals are then
            // saved, which also deletes them from the files.
            Load();
            for (int cnt = m_List.Count - 1; cnt >= 0; cnt--)
            {
                // Only custom-waveform items are checked. Any other chart keeps its items even if
                // its pagedef is unknown.
                if (m_List[cnt].chartid == ChartID.CustomWaveForm &&
                    MainForm.Get().WaveformsNewChartForm.PageDefDefined(m_List[cnt].pagedef) == false)
                {
                    m_List.RemoveAt(cnt);
                }
            }
            Save();
        }

        /// <summary>
        /// Converts one binary annotation file, given by name, into a readable text file in
        /// dstpath. Times are written as stored, with no offset applied. fname returns the text
        /// file's name. It returns false if the source is missing, cannot be opened, or the user
        /// cancels.
        /// </summary>
        public static bool ToASCII(string srcpath, string dstpath, ref string fname)
        {
            // Annotations2.dat records carry two extra fields. Any other name is read with the
            // plain layout.
            bool bv2 = fname == m_fname2;
            // The last three characters are replaced, so "Annotations.dat" becomes
            // "Annotations.txt".
            string txtname = fname.Substring(0, fname.Length - 3) + "txt";
            string srcfname = srcpath;
            if (!srcfname.EndsWith("\\"))
                srcfname += "\\";
            srcfname += fname;
            string dstfname = dstpath;
            if (!dstfname.EndsWith("\\"))
                dstfname += "\\";
            dstfname += txtname;
            // fname is updated before the existence check, so the caller receives the text name
            // even when the method returns false.
            fname = txtname;

            Stream st = null;
            BinaryReader sr = null;

            if (File.Exists(srcfname) == false)
                return false;

            int ver = -1;
            int retrycnt = 0;
            for (; ; )
            {
                try
                {
                    st = System.IO.File.Open(srcfname, FileMode.Open, FileAccess.Read, FileShare.Read);
                    sr = new BinaryReader(st);
                    ver = sr.ReadInt32();
                    break;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    if (sr != null)
                        sr.Close();
                    if (st != null)
                        st.Close();
                    retrycnt++;
                    if (retrycnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + srcfname + "\n\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
                            return false;
                        retrycnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (UnauthorizedAccessException e)
                {
                    System.Console.WriteLine(e);
                    System.Windows.Forms.MessageBox.Show("You do not have access to file: " + srcfname, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }
            }

            StreamWriter sw = null;
            retrycnt = 0;
            for (; ; )
            {
                try
                {
                    // Setting the attributes to Normal clears a read-only flag so StreamWriter can
                    // overwrite an earlier export.
                    if (System.IO.File.Exists(dstfname))
                        System.IO.File.SetAttributes(dstfname, FileAttributes.Normal);
                    sw = new StreamWriter(dstfname, false);
                    // The header line records the source file's version value. It is not checked
                    // against ANNOT_FILE_VER here.
                    sw.WriteLine(",,Version: " + ver.ToString());
                    break;
                }
                catch (System.IO.IOException e)
                {
                    System.Console.WriteLine(e);
                    if (sw != null)
                        sw.Close();
                    retrycnt++;
                    if (retrycnt > 5)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Unable to Open file: " + dstfname + "\n\n" + e.Message, "Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            sr.Close();
                            st.Close();
                            return false;
                        }
                        retrycnt = 0;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (UnauthorizedAccessException e)
                {
                    sr.Close();
                    st.Close();
                    System.Console.WriteLine(e);
                    System.Windows.Forms.MessageBox.Show("You do not have access to file: " + dstfname, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }
            }

            bool eof = false;

            while(eof == false)
            {
                try
                {
                    int afid = sr.ReadInt32();
                    ChartID chartid = (ChartID)sr.ReadInt32();
                    Annotations.AnnotType type = (Annotations.AnnotType)sr.ReadInt32();
                    int evid = sr.ReadInt32();
                    string str = sr.ReadString();
                    string chan = sr.ReadString();
                    double datx = sr.ReadDouble();
                    double daty = sr.ReadDouble();
                    double datxpt = sr.ReadDouble();
                    double datypt = sr.ReadDouble();
                    string pagedef = "";
                    int chidx = -1;
                    if(bv2)
                    {
                        pagedef = sr.ReadString();
                        chidx = sr.ReadInt32();
                    }
                    // One line per record, with comma-separated fields. Coordinates are rounded to
                    // four decimals and enums are written by name.
                    string txt = afid.ToString() + ", " + chartid.ToString() + ", " + type.ToString() + ", " + evid.ToString() + ", " + chan + ", " + datx.ToString("0.0000") + ", " + daty.ToString("0.0000") + ", " + datxpt.ToString("0.0000") + ", " + datypt.ToString("0.0000");
                    if(bv2)
                        txt += ", " + pagedef + ", " + chidx.ToString();
                    // The label goes on its own line in double quotes, followed by a separator
                    // line, so each record takes three lines or more if the label has line breaks.
                    sw.WriteLine(txt + "\r\n\"" + str + "\"");
                    sw.WriteLine("-------------------------------------------------");
                }
                catch (EndOfStreamException)
                {
                    eof = true;
                }
            }
            sr.Close();
            st.Close();
            sw.Close();
            return true;
        }

        ////////////////////////////////////////////////////////
        // Local Classes
        ////////////////////////////////////////////////////////

        [XmlType("AnnotationFileItem")]
        public class AnnotationFileItem
        {
            /// <summary>
            /// The element names set the XML layout of each item and must match existing
            /// Annotations.xml files. afid is the key UpdateAnnotItem and DeleteAnnotItem match on.
            /// </summary>
            [XmlElement("afid")]
            public int afid;

            [XmlElement("chartid")]
            public ChartID chartid;

            [XmlElement("type")]
            public Annotations.AnnotType type;

            [XmlElement("evid")]
            public int evid;

            [XmlElement("str", DataType = "string")]
            public string str;

            [XmlElement("chan", DataType = "string")]
            public string chan;

            /// <summary>
            /// An empty string marks a plain annotation that belongs in Annotations.dat. Any other
            /// value names a page definition, and the item goes to Annotations2.dat.
            /// </summary>
            [XmlElement("pagedef", DataType = "string")]
            public string pagedef;

            /// <summary>
            /// Position of the chart within its page definition. It is -1 for plain annotations,
            /// and DeletePageDefChart and MovePageDefChart renumber it.
            /// </summary>
            [XmlElement("chidx")]
            public int chidx;

            /// <summary>
            /// For charts where DateTimeYAxis returns true, datx and datxpt hold OLE Automation
            /// dates that ApplyOffset shifts. For the other charts they are left as stored.
            /// </summary>
            [XmlElement("datx")]
            public double datx;

            [XmlElement("daty")]
            public double daty;

            [XmlElement("datxpt")]
            public double datxpt;

            [XmlElement("datypt")]
            public double datypt;

            /// <summary>
            /// XmlSerializer needs a public parameterless constructor to create items while
            /// deserializing.
            /// </summary>
            public AnnotationFileItem() { }

            /// <summary>
            /// Field-by-field copy that SaveXML uses so it can remove the time offset without
            /// touching the item in the list.
            /// </summary>
            public AnnotationFileItem(AnnotationFileItem fi)
            {
                afid = fi.afid;
                chartid = fi.chartid;
                type = fi.type;
                evid = fi.evid;
                str = fi.str;
                chan = fi.chan;
                pagedef = fi.pagedef;
                chidx = fi.chidx;
                datx = fi.datx;
                daty = fi.daty;
                datxpt = fi.datxpt;
                datypt = fi.datypt;
            }
        }

        [XmlRoot("AnnotationXMLFile")]
        public class AnnotationXMLFile
        {
            /// <summary>
            /// These defaults apply when no XML file has been loaded. When a file is read, its own
            /// version and changeid elements replace them.
            /// </summary>
            public AnnotationXMLFile()
            {
                changeid = 2;
                version = "1.0";
            }

            [XmlElement("version", DataType = "string")]
            public string version { get; set; }
            
            [XmlElement("changeid")]
            public int changeid { get; set; }

            /// <summary>
            /// Serialized as an AnnotationFileItemList element holding one AnnotationFileItem
            /// element per item. Load assigns a fresh list before reading, and m_List shares it.
            /// </summary>
            [XmlArray("AnnotationFileItemList")]
            [XmlArrayItem("AnnotationFileItem")]
            public List<AnnotationFileItem> annotationfileitemlist = new List<AnnotationFileItem>();
        }
        
    }
}
