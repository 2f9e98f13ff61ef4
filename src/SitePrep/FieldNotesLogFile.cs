/*
 * Keeps a shared list of field notes, each a timestamp, an event id and a text, and converts note
 * files between a binary form and a tab-separated text form. A binary note file is a FileHeader
 * header, an Int32 that readers skip, and note records up to end of stream. LoadFieldNotesFile
 * fills the static list and header and remembers the path and last write time, so an unchanged
 * file is not read again. SetFieldNote and DeleteFieldNote reload, edit the list and write it back
 * through SaveFieldNotesFile.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SiteAnalyzer;

namespace SitePrep {

    class FieldNotesLogFile {
        /// <summary>
        /// Path last given to LoadFieldNotesFile; the parameterless load, SetFieldNote and
        /// DeleteFieldNote all read and write this path.
        /// </summary>
        private static string m_FPath = "";
        private static List<FieldNote> m_FieldNoteList = new List<FieldNote>();
        private static FileHeader m_FileHeader = new FileHeader();
        /// <summary>
        /// Last write time of the file at its last load or save; LoadFieldNotesFile skips reading
        /// while the file's time still equals it, and Reset sets MinValue so the next load reads
        /// again.
        /// </summary>
        private static DateTime m_LastDT = DateTime.MinValue;
        /// <summary>
        /// Seconds added to each stored time when a record is read and subtracted when one is
        /// written, so a note written and read back with the same offset keeps its time. Example:
        /// with 3600, a stored value of 1000 reaches Utils.Time_T2DateTime as 4600.
        /// </summary>
        private static Int32 m_TimeOffsetSecs = 0;

        public const string FIELDNOTES_BINFNAME = "FieldNotes.lgd";
        public const string FIELDNOTES_ASCFNAME = "FieldNotes.log";
        const Int32 m_fver = 1;
        
        /// <summary>
        /// m_FPath is kept, so a later parameterless load reads the same file from disk again.
        /// </summary>
        public static void Reset(){ 
            m_FieldNoteList.Clear(); 
            m_FileHeader = new FileHeader();
            m_LastDT = DateTime.MinValue;
            m_TimeOffsetSecs = 0;
        }
        public static void SetTimeOffsetSecs(Int32 secs){ m_TimeOffsetSecs = secs; }

        /// <summary>
        /// evid -1 marks a note without an event: the text writer leaves the id column empty for
        /// negative ids, and FileToBinary and the DataView export turn an empty id into -1.
        /// </summary>
        public class FieldNote{
            public DateTime dt;
            public Int32 evid;
            public string fieldnote;
        } // endclass: F I E L D N O T E

        /// <summary>
        /// Record layout: UInt32 seconds, Int32 evid, Int32 text length, then that many bytes of
        /// text. fn is filled in place, so a caller that keeps each note must pass a new FieldNote
        /// every time. Reading the first UInt32 past the end throws EndOfStreamException, which
        /// every caller treats as the normal end of the notes.
        /// </summary>
        public static void ReadFieldNoteEntry(BinaryReader br, ref FieldNote fn){
            DateTime dt = Utils.Time_T2DateTime(br.ReadUInt32() + (UInt32)m_TimeOffsetSecs);
            Int32 evid = br.ReadInt32();
            Int32 textlen = br.ReadInt32();
            if (textlen < 0){
                throw new InvalidDataException("Invalid field note length: " + textlen.ToString());
            }
            Stream bs = br.BaseStream;
            // On a seekable stream a length beyond the bytes left becomes EndOfStreamException,
            // because ReadBytes would just return a short array; callers then stop as at a clean
            // end instead of keeping a cut note.
            if (bs.CanSeek && textlen > bs.Length - bs.Position){
                throw new EndOfStreamException();
            }
            Byte[] txtbuf = br.ReadBytes(textlen);
            fn.dt = dt;
            fn.evid = evid;
            fn.fieldnote = Utils.ByteArrayToString(txtbuf);
        }
        public static void WriteFieldNoteEntry(BinaryWriter bw, FieldNote fn){
            // Subtracting the offset reverses the addition in ReadFieldNoteEntry; the length
            // written is the string's character count, which ReadFieldNoteEntry reads back as the
            // number of bytes.
            bw.Write(Utils.DateTime2Time_T(fn.dt) - (UInt32)m_TimeOffsetSecs);
            bw.Write(fn.evid);
            string txtstr = fn.fieldnote;
            Int32 len = txtstr.Length;
            Byte[] txtbuf = new Byte[len];
            txtbuf = Utils.StrToByteArray(txtstr);
            bw.Write(len);
            bw.Write(txtbuf);
        }
        public static void WriteFieldNoteEntry(StreamWriter sw, FieldNote fn){
            // The month name comes from the current culture, and FileToBinary parses the time back
            // with Convert.ToDateTime, so both ends rely on the same culture settings.
            string dtstr = fn.dt.ToString("MMM dd, yy HH:mm:ss\t");
            sw.Write(dtstr);
            if (fn.evid >= 0){ sw.Write(fn.evid.ToString("0")); }
            sw.Write("\t\"" + fn.fieldnote + "\"\r\n");
        }

        public static int FileToASCII(string fpath, ref string fname){
            return FileToASCII(fpath, fpath, ref fname);
        }
        /// <summary>
        /// Converts one binary note file in srcpath to text in dstpath. The last four characters of
        /// fname are replaced, e.g. "FieldNotes.lgd" gives "FieldNotes.log", and fname is changed
        /// to that name for the caller and the header's Filename line. Returns -1 when the source
        /// is missing, -2 when a file cannot be opened, the header cannot be read or written, or
        /// the user cancels, and 0 otherwise.
        /// </summary>
        public static int FileToASCII(string srcpath, string dstpath, ref string fname){

            //////////////////////////
            // make file paths
            //////////////////////////
            String infs = srcpath;
            // A separator is added only when missing, so "dir" and "dir\" build the same path.
            if (infs.EndsWith("\\") == false) { infs += "\\"; }
            infs = infs + fname.Substring(0, fname.Length - 4) + ".lgd";

            String outfs = dstpath;
            if (outfs.EndsWith("\\") == false) { outfs += "\\"; }
            outfs = outfs + fname.Substring(0, fname.Length - 4) + ".log";
            fname = fname.Substring(0, fname.Length - 4) + ".log";

            if (File.Exists(infs) == false) { return (-1); }

            //////////////////////////////////////
            // open binary event log file
            //////////////////////////////////////
            Stream inStream = null;
            BinaryReader br = null;
            int tryCounter = 0;
            // An IOException is retried every 100 ms; after six failures in a row the user picks
            // Retry, which starts another six tries, or Cancel, which returns -2. Any other
            // exception asks the user at once.
            while (true){
                try{
                    inStream = File.Open(infs, System.IO.FileMode.Open,
                                         System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    br = new BinaryReader(inStream);
                    break;
                }
                catch (IOException e){
                    Console.WriteLine(e);
                    if (br != null){ br.Close(); }
                    if (inStream != null){ inStream.Close(); }
                    tryCounter++;
                    if (tryCounter > 5){
                        if (MessageBox.Show("Unable to open file: " + infs + "\n\n" + e.Message, "Error",
                                            MessageBoxButtons.RetryCancel,
                                            MessageBoxIcon.Error) == DialogResult.Cancel) {
                            return (-2);
                        }
                        tryCounter = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e){
                    Console.WriteLine(e);
                    if (br != null) { br.Close(); }
                    if (inStream != null) { inStream.Close(); }

                    if (MessageBox.Show("Unable to open file: " + infs + "\n\n" + e.Message, "Error",
                                        MessageBoxButtons.RetryCancel,
                                        MessageBoxIcon.Error) == DialogResult.Cancel) {
                        return (-2);
                    }
                }
            }

            // read header
            FileHeader fileHeader = new FileHeader();
            if (fileHeader.ReadBinaryHeader(br) < 0){
                br.Close();
                inStream.Close();
                MessageBox.Show("Error reading file: " + infs, "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return(-2);
            }

            // WriteASCIIHeader creates the output file with the header lines; it is reopened below
            // with append true, so the notes follow the header instead of replacing it.
            if (fileHeader.WriteASCIIHeader(outfs, fname) < 0){
                br.Close();
                inStream.Close();
                return(-2);
            }

            StreamWriter outStream = null;
            //////////////////////////////////////
            // open the output file
            //////////////////////////////////////
            tryCounter = 0;
            while (true) {
                try {
                    outStream = new StreamWriter(outfs, true);
                    break;
                }
                catch (IOException e) {
                    Console.WriteLine(e);
                    if (outStream != null) { outStream.Close(); }
                    tryCounter++;
                    if (tryCounter > 5) {
                        if (MessageBox.Show("Unable to open file: " + outfs + "\n\n" + e.Message, "Error",
                                            MessageBoxButtons.RetryCancel,
                                            MessageBoxIcon.Error) == DialogResult.Cancel) {
                            br.Close();
                            inStream.Close();
                            return (-2);
                        }
                        tryCounter = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e) {
                    Console.WriteLine(e);
                    if (outStream != null) { outStream.Close(); }
                    if (MessageBox.Show("Unable to open file: " + outfs + "\n\n" + e.Message, "Error",
                                        MessageBoxButtons.RetryCancel,
                                        MessageBoxIcon.Error) == DialogResult.Cancel) {
                        br.Close();
                        inStream.Close();
                        return (-2);
                    }
                }
            }
            //////////////////////////////////////

            ////////////////////////////////////////
            // begin copying entries
            ////////////////////////////////////////
            br.ReadInt32(); // dummy file size
            // One FieldNote is reused because each record is written out before the next read
            // overwrites it; EndOfStreamException is the normal way out of this loop.
            bool b = false;
            FieldNote fn = new FieldNote();
            while(b == false){
                try{
                    ReadFieldNoteEntry(br, ref fn);
                    WriteFieldNoteEntry(outStream, fn);
                }
                catch(EndOfStreamException){
                    b = true;
                }
            } // endwhile
            br.Close();
            inStream.Close();
            outStream.Close();

            return (0);
        }

        /// <summary>
        /// Converts FieldNotes.lgd in fpath to FieldNotes.log beside it. Only -2 gives false; a
        /// missing binary file (-1) counts as success.
        /// </summary>
        public static bool ToASCII(string fpath){
            string fname = FIELDNOTES_BINFNAME;
            if(FileToASCII(fpath, ref fname) < -1){ return (false); }
            return (true);
        }

        /////////////////////////////////////
        // converts ASCII file to binary
        /////////////////////////////////////
        public static int FileToBinary(string fpath, ref string fname){
            return FileToBinary(fpath, fpath, ref fname);
        }

        /// <summary>
        /// Reverse of FileToASCII: ReadASCIIHeader parses the text file's header lines into a new
        /// header, then the file is opened again from its start for the notes. Return codes follow
        /// FileToASCII: -1 for a missing source, -2 for failures or Cancel, 0 on success.
        /// </summary>
        public static int FileToBinary(string srcpath, string dstpath, ref string fname){
            //////////////////
            // make file paths
            //////////////////
            String infs = srcpath;
            if (infs.EndsWith("\\") == false) { infs += "\\"; }
            infs = infs + fname.Substring(0, fname.Length - 4) + ".log";

            String outfs = dstpath;
            if (outfs.EndsWith("\\") == false) { outfs += "\\"; }
            outfs = outfs + fname.Substring(0, fname.Length - 4) + ".lgd";
            fname = fname.Substring(0, fname.Length - 4) + ".lgd";

            if (File.Exists(infs) == false) { return (-1); }

            FileHeader fileHeader = new FileHeader();
            if (fileHeader.ReadASCIIHeader(infs) < 0) { return (-2); }

            //////////////////////////////////////
            // open the ASCII log file
            //////////////////////////////////////
            StreamReader sr = null;
            int tryCounter = 0;
            while (true) {
                try {
                    sr = new StreamReader(infs);
                    break;
                }
                catch (IOException e) {
                    Console.WriteLine(e);
                    if (sr != null) { sr.Close(); }
                    tryCounter++;
                    if (tryCounter > 5) {
                        if (MessageBox.Show("Unable to open file: " + infs + "\n\n" + e.Message, "Error",
                                            MessageBoxButtons.RetryCancel,
                                            MessageBoxIcon.Error) == DialogResult.Cancel) {
                            return (-2);
                        }
                        tryCounter = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e) {
                    Console.WriteLine(e);
                    if (sr != null) { sr.Close(); }
                    if (MessageBox.Show("Unable to open file: " + infs + "\n\n" + e.Message, "Error",
                                        MessageBoxButtons.RetryCancel,
                                        MessageBoxIcon.Error) == DialogResult.Cancel) {
                        return (-2);
                    }
                }
            }
            //////////////////////////////////////
            //////////////////////////////////////

            //////////////////////////////////////
            // open the binary output file
            //////////////////////////////////////
            Stream outStream = null;
            BinaryWriter bw = null;
            tryCounter = 0;
            while (true) {
                try {
                    // FileMode.Create truncates an existing output file, so each conversion
                    // replaces it whole.
                    outStream = File.Open(outfs, System.IO.FileMode.Create,
                                          System.IO.FileAccess.Write, System.IO.FileShare.Write);
                    bw = new BinaryWriter(outStream);
                    break;
                }
                catch (IOException e) {
                    Console.WriteLine(e);
                    if (bw != null) { bw.Close(); }
                    if (outStream != null) { outStream.Close(); }
                    tryCounter++;
                    if (tryCounter > 5) {
                        if (MessageBox.Show("Unable to open file:\n" + outfs + "\n\n" + e.Message, "Error",
                                            MessageBoxButtons.RetryCancel,
                                            MessageBoxIcon.Error) == DialogResult.Cancel) {
                            return (-2);
                        }
                        tryCounter = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e) {
                    Console.WriteLine(e);
                    if (bw != null) { bw.Close(); }
                    if (outStream != null) { outStream.Close(); }
                    if (MessageBox.Show("Unable to open file:\n" + outfs + "\n\n" + e.Message, "Error",
                                        MessageBoxButtons.RetryCancel,
                                        MessageBoxIcon.Error) == DialogResult.Cancel) {
                        sr.Close();
                        return (-2);
                    }
                }
            }

            ////////////////////////////////
            // write binary header 
            ////////////////////////////////
            if (fileHeader.WriteBinaryHeader(bw) < 0) { 
                bw.Close();
                outStream.Close();
                sr.Close(); 
                return (-2); 
            }
            // Fills the Int32 slot after the header that readers skip with ReadInt32 before the
            // first record; both ExportFieldNotes overloads write the same value.
            bw.Write((Int32)1);
            ////////////////////////////////

            ////////////////////////////////
            // begin write binary file
            ////////////////////////////////
            string s = sr.ReadLine();
            if (s != null) { s = s.Trim(); }

            // Header lines start with a comma and are skipped, except ",,LogInterval:". Other
            // lines are parsed as tab-separated date, optional event id and quoted note, and
            // written in the note record layout ReadFieldNoteEntry reads back.
            while (s != null){
                // The s != "" test runs first, so Substring(0, 1) never sees an empty line. Entry
                // lines need two tabs: without one IndexOf returns -1, Substring throws, and
                // nothing here catches it.
                if (s != "" && s.Substring(0, 1) != ","){
                    Int32 index = 0;
                    Int32 dindex = s.IndexOf('\t');
                    FieldNote fn = new FieldNote();
                    // The time is the text before the first tab; for a line written by
                    // FileToASCII, index 0 and dindex 19 take the 19 characters of "MMM dd, yy
                    // HH:mm:ss".
                    fn.dt = Convert.ToDateTime(s.Substring(index, dindex));

                    index = dindex + 1;
                    dindex = s.IndexOf('\t', index);
                    string evstr = s.Substring(index, dindex - index).Trim();
                    fn.evid = -1;
                    if (evstr != "") { fn.evid = Convert.ToInt32(evstr); }

                    string txt = s.Substring(dindex + 1);
                    // Only one leading and one trailing quote are removed, so quotes inside the
                    // note, even at its ends, are kept.
                    if (txt.StartsWith("\"")) { txt = txt.Substring(1); }
                    if (txt.EndsWith("\"")) { txt = txt.Substring(0, txt.Length - 1); }
                    fn.fieldnote = txt;

                    WriteFieldNoteEntry(bw, fn);
                }
                else if (s.StartsWith(",,LogInterval:")){
                    // write marker
                    bw.Write(UInt32.MaxValue);

                    // The record is UInt32.MaxValue in the time slot, the Int32 parsed from the
                    // text after the first colon, and two zero floats; Convert.ToInt32 accepts the
                    // space after the colon.
                    Int32 evid = Convert.ToInt32(s.Substring(s.IndexOf(':')+1));
                    bw.Write(evid);
                    bw.Write((float)0);
                    bw.Write((float)0);
                }

                s = sr.ReadLine();
                if (s != null){ s = s.Trim(); }
            } // endwhile
            ///////////////////////////////
            
            //////////////////////////
            // close all open i/o
            ////////////////////////// 
            sr.Close();
            bw.Close();
            outStream.Close();
            return (0);
        }

        /// <summary>
        /// fname is reset on each pass because FileToBinary rewrites it to the .lgd name; a -2
        /// returns false at once, while a missing text file (-1) counts as success.
        /// </summary>
        public static bool ToBinary(string fpath){
            for (int i = 1; i <= 10; i++) {
                string fname = FIELDNOTES_ASCFNAME;
                if (FileToBinary(fpath, ref fname) < -1) { return (false); }
            }
            return (true);
        }

        /// <summary>
        /// Writes the rows of dv, in view order, as a whole binary note file at fpath, replacing
        /// any existing file: the header from fh, the Int32 slot, then one record per row. Returns
        /// false when opening is cancelled by the user or the header write fails.
        /// </summary>
        public static bool ExportFieldNotes(DataView dv, FileHeader fh, string fpath){
            Int32 cnt = dv.Count;

            //////////////////////////////////////
            // open the output binary file
            //////////////////////////////////////
            Stream outStream = null;
            BinaryWriter bw = null;
            int tryCounter = 0;
            while (true){
                try{
                    outStream = File.Open(fpath, System.IO.FileMode.Create,
                                         System.IO.FileAccess.Write, System.IO.FileShare.Write);
                    bw = new BinaryWriter(outStream);
                    break;
                }
                catch (IOException e){
                    Console.WriteLine(e);
                    if (bw != null){ bw.Close(); }
                    if (outStream != null){ outStream.Close(); }
                    tryCounter++;
                    if (tryCounter > 5){
                        if (MessageBox.Show("Unable to open file: " + fpath + "\n\n" + e.Message, "Error",
                                            MessageBoxButtons.RetryCancel,
                                            MessageBoxIcon.Error) == DialogResult.Cancel) {
                            return (false);
                        }
                        tryCounter = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e){
                    Console.WriteLine(e);
                    if (bw != null) { bw.Close(); }
                    if (outStream != null) { outStream.Close(); }
                    if (MessageBox.Show("Unable to open file: " + fpath + "\n\n" + e.Message, "Error",
                                        MessageBoxButtons.RetryCancel,
                                        MessageBoxIcon.Error) == DialogResult.Cancel) {
                        return (false);
                    }
                }
            }

            if (fh.WriteBinaryHeader(bw) < 0){
                if (bw != null){ bw.Close(); }
                if (outStream != null){ outStream.Close(); }
                return (false);
            }
            
            bw.Write((Int32)1);
            ////////////////////////////////

            ////////////////////////////////
            // begin write binary file
            ////////////////////////////////
            FieldNote fn = new FieldNote();
            // A single FieldNote is reused since each row is written before the next overwrites
            // it; a blank TimeStamp becomes DateTime.MinValue, and the view's table needs
            // TimeStamp, EventID and FieldNote columns.
            for (int i = 0; i < cnt; i++){
                fn.dt = DateTime.MinValue;
                if (Convert.ToString(dv[i]["TimeStamp"]) != "")
                    fn.dt = Convert.ToDateTime(dv[i]["TimeStamp"]);

                fn.evid = -1;
                if (Convert.ToString(dv[i]["EventID"]).Trim() != ""){
                    fn.evid = Convert.ToInt32(dv[i]["EventID"]);
                }

                fn.fieldnote = Convert.ToString(dv[i]["FieldNote"]);
                WriteFieldNoteEntry(bw, fn);
            } // endwhile
            
            bw.Close();
            outStream.Close();
            return (true);
        }

        /// <summary>
        /// Same file layout as the DataView overload with the notes written as listed;
        /// SaveFieldNotesFile uses it to write the shared list back.
        /// </summary>
        public static bool ExportFieldNotes(List<FieldNote> fnlist, FileHeader fh, string fpath) {
            Int32 cnt = fnlist.Count;

            //////////////////////////////////////
            // open the output binary file
            //////////////////////////////////////
            Stream outStream = null;
            BinaryWriter bw = null;
            int tryCounter = 0;
            while (true) {
                try {
                    outStream = File.Open(fpath, System.IO.FileMode.Create,
                                         System.IO.FileAccess.Write, System.IO.FileShare.Write);
                    bw = new BinaryWriter(outStream);
                    break;
                }
                catch (IOException e) {
                    Console.WriteLine(e);
                    if (bw != null) { bw.Close(); }
                    if (outStream != null) { outStream.Close(); }
                    tryCounter++;
                    if (tryCounter > 5) {
                        if (MessageBox.Show("Unable to open file: " + fpath + "\n\n" + e.Message, "Error",
                                            MessageBoxButtons.RetryCancel,
                                            MessageBoxIcon.Error) == DialogResult.Cancel) {
                            return (false);
                        }
                        tryCounter = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e) {
                    Console.WriteLine(e);
                    if (bw != null) { bw.Close(); }
                    if (outStream != null) { outStream.Close(); }
                    if (MessageBox.Show("Unable to open file: " + fpath + "\n\n" + e.Message, "Error",
                                        MessageBoxButtons.RetryCancel,
                                        MessageBoxIcon.Error) == DialogResult.Cancel) {
                        return (false);
                    }
                }
            }

            if (fh.WriteBinaryHeader(bw) < 0) {
                bw.Close();
                outStream.Close();
                return (false);
            }

            bw.Write((Int32)1);
            ////////////////////////////////

            ////////////////////////////////
            // begin write binary file
            ////////////////////////////////
            for (int i = 0; i < cnt; i++) {
                WriteFieldNoteEntry(bw, fnlist[i]);
            } // endwhile

            bw.Close();
            outStream.Close();
            return (true);
        }

        public static bool LoadFieldNotesFile() {
            return LoadFieldNotesFile(m_FPath);
        }

        /// <summary>
        /// Returns false without reading when fpath is empty, the file does not exist, or its last
        /// write time equals m_LastDT, so false also means "not reloaded". The path is stored
        /// before the existence check, so a later save creates the file there.
        /// </summary>
        public static bool LoadFieldNotesFile(string fpath){
            if (fpath == ""){ return false; }
            m_FPath = fpath;
            if (System.IO.File.Exists(fpath) == false){ return false; }

            DateTime lastdt = System.IO.File.GetLastWriteTime(fpath);
            if (DateTime.Compare(lastdt, m_LastDT) == 0){ return false; }

            // The time is stored even when the import fails, so a file that failed to load is not
            // read again until it changes.
            bool b = ImportFieldNotes(fpath, ref m_FileHeader, m_FieldNoteList);
            m_LastDT = lastdt;
            return b;
        }

        /// <summary>
        /// Returns the shared header object itself; changes made through it go out with the next
        /// save.
        /// </summary>
        public static FileHeader GetFileHeader(){
            return m_FileHeader;
        }

        private static bool SaveFieldNotesFile(string fpath){
            bool b = ExportFieldNotes(m_FieldNoteList, m_FileHeader, fpath);
            // Recording the new write time makes the next LoadFieldNotesFile skip re-reading what
            // was just written.
            m_LastDT = System.IO.File.GetLastWriteTime(fpath);
            return b;
        }

        /// <summary>
        /// Fills fnlist from a binary note file and fh from its header. The list is cleared only
        /// after the header reads, so a missing file or bad header leaves it unchanged. Returns
        /// true when records run to the end of the stream; any other read error shows a message and
        /// returns false, keeping the notes read so far.
        /// </summary>
        public static bool ImportFieldNotes(string fpath, ref FileHeader fh, List<FieldNote> fnlist) {

            Stream instream = null;
            BinaryReader br = null;

            if (File.Exists(fpath) == false){ return (false); }

            int tryCounter = 0;
            while (true) {
                try {
                    instream = File.Open(fpath, System.IO.FileMode.Open,
                                        System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    br = new BinaryReader(instream);
                    break;
                }
                catch (IOException e) {
                    Console.WriteLine(e);
                    if (br != null) { br.Close(); }
                    if (instream != null) { instream.Close(); }
                    tryCounter++;
                    if (tryCounter > 5) {
                        if (MessageBox.Show("Unable to open file: " + fpath + "\n\n" + e.Message, "Error",
                                            MessageBoxButtons.RetryCancel,
                                            MessageBoxIcon.Error) == DialogResult.Cancel) {
                            return (false);
                        }
                        tryCounter = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e) {
                    Console.WriteLine(e);
                    if (br != null) { br.Close(); }
                    if (instream != null) { instream.Close(); }
                    if (MessageBox.Show("Unable to open file: " + fpath + "\n\n" + e.Message, "Error",
                                        MessageBoxButtons.RetryCancel,
                                        MessageBoxIcon.Error) == DialogResult.Cancel) {
                        return (false);
                    }
                }
            }

            // read header 
            if (fh.ReadBinaryHeader(br) < 0){
                br.Close();
                instream.Close();
                return (false);
            }

            fnlist.Clear();

            br.ReadInt32(); // dummy file size

            bool bEOF = false;
            while (bEOF == false){
                try{
                    // A new object for each record, because the list holds references and a reused
                    // object would turn every entry into the last note.
                    FieldNote fn = new FieldNote();
                    ReadFieldNoteEntry(br, ref fn);
                    fnlist.Add(fn);
                }
                catch (EndOfStreamException){
                    bEOF = true;
                }
                catch(Exception e){
                    Console.WriteLine(e);
                    MessageBox.Show("Error reading file: " + fpath + "\n\n" + e.Message, "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
            } // endwhile
            br.Close();
            instream.Close();
            return bEOF;
        }


        /// <summary>
        /// Appends rows to dt without clearing it; dt needs TimeStamp, EventID and FieldNote
        /// columns. Unlike the list overload, a missing file returns true with dt unchanged. Read
        /// errors behave as in the list overload, and rows added before the error stay.
        /// </summary>
        public static bool ImportFieldNotes(string fpath, ref FileHeader fh, DataTable dt) {

            Stream instream = null;
            BinaryReader br = null;

            if (File.Exists(fpath) == false){ return (true); }
            
            int tryCounter = 0;
            while (true){
                try{
                    instream = File.Open(fpath, System.IO.FileMode.Open,
                                        System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    br = new BinaryReader(instream);
                    break;
                }
                catch (IOException e){
                    Console.WriteLine(e);
                    if (br != null) { br.Close(); }
                    if (instream != null) { instream.Close(); }
                    tryCounter++;
                    if (tryCounter > 5){
                        if (MessageBox.Show("Unable to open file: " + fpath + "\n\n" + e.Message, "Error", 
                                            MessageBoxButtons.RetryCancel, 
                                            MessageBoxIcon.Error) == DialogResult.Cancel) {
                            return (false);
                        }
                        tryCounter = 0;
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e){
                    Console.WriteLine(e);
                    if (br != null) { br.Close(); }
                    if (instream != null) { instream.Close(); }
                    if (MessageBox.Show("Unable to open file: " + fpath + "\n\n" + e.Message, "Error",
                                        MessageBoxButtons.RetryCancel,
                                        MessageBoxIcon.Error) == DialogResult.Cancel) {
                        return (false);
                    }
                }
            }

            // read header 
            if (fh.ReadBinaryHeader(br) < 0) {
                br.Close();
                instream.Close();
                return (false);
            }

            br.ReadInt32(); // dummy file size

            bool bEOF = false;
            // One object is reused here because its values are copied into each new row.
            FieldNote fn = new FieldNote();
            while (bEOF == false){
                try{
                    ReadFieldNoteEntry(br, ref fn);
                    DataRow dr = dt.NewRow();
                    dr["TimeStamp"] = fn.dt;
                    dr["EventID"] = fn.evid;
                    dr["FieldNote"] = fn.fieldnote;
                    dt.Rows.Add(dr);
                }
                catch (EndOfStreamException){
                    bEOF = true;
                }
                catch(Exception e){
                    Console.WriteLine(e);
                    MessageBox.Show("Error reading file: " + fpath + "\n\n" + e.Message, "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
            } // endwhile
            br.Close();
            instream.Close();
            return bEOF;
        }

        /// <summary>
        /// Reloads first, so the list matches the file if it changed on disk since the last load or
        /// save.
        /// </summary>
        public static bool SetFieldNote(DateTime dt, int evid, string fnstr){
            LoadFieldNotesFile(m_FPath);
            // The stored value is a whole number of seconds, so milliseconds are dropped for the
            // time to match a note read back, e.g. 12:00:05.750 becomes 12:00:05.000.
            dt = dt.AddMilliseconds(-dt.Millisecond);
            bool bFound = false;
            // Every note with the same evid and time gets the new text; when none matches, a note
            // is added unless fnstr is empty. An empty fnstr on an existing note keeps the note
            // with empty text. Returns true whatever the save result.
            foreach(FieldNote fn in m_FieldNoteList){
                if (fn.evid == evid && fn.dt.CompareTo(dt) == 0) {
                    fn.fieldnote = fnstr;
                    bFound = true;
                }
            }
            if (bFound == false){
                if (fnstr != ""){
                    FieldNote fnnew = new FieldNote();
                    fnnew.dt = dt;
                    fnnew.evid = evid;
                    fnnew.fieldnote = fnstr;
                    m_FieldNoteList.Add(fnnew);
                }
            }
            SaveFieldNotesFile(m_FPath);
            return true;
        }

        public static bool DeleteFieldNote(DateTime dt, int evid){
            LoadFieldNotesFile(m_FPath);

            // Only the first match is removed; the break is needed because removing from the list
            // while foreach continues throws InvalidOperationException. dt is compared with its
            // milliseconds, unlike in SetFieldNote.
            foreach (FieldNote fn in m_FieldNoteList) {
                if ((fn.evid == evid) && (DateTime.Compare(fn.dt, dt) == 0)) {
                    m_FieldNoteList.Remove(fn);
                    break;
                }
            }
            SaveFieldNotesFile(m_FPath);

            return true;
        }

        /// <summary>
        /// Rebuilds dt from the in-memory list without reloading; call LoadFieldNotesFile first to
        /// pick up changes on disk.
        /// </summary>
        public static void UpdateDataTable(DataTable dt){
            dt.Rows.Clear();

            foreach (FieldNote fn in m_FieldNoteList) {
                DataRow dr = dt.NewRow();
                dr["TimeStamp"] = fn.dt;
                dr["EventID"] = fn.evid;
                dr["FieldNote"] = fn.fieldnote;
                dt.Rows.Add(dr);
            }
        }         

    } // endclass: F I E L D N O T E S L O G F I L E
}
