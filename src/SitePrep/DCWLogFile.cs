/*
 * Converts DCW peripheral logs between a binary form (.lgd) and a tab-separated text form (.log),
 * and cuts binary logs down to a date range. Binary-to-text reads the common FileHeader and a
 * note, then fixed 88-byte records. Each record is either a timestamp with 21 float readings or an
 * 0xFFFFFFFF marker carrying a log interval. Text-to-binary reverses this by parsing lines that
 * start with a date or with ",,LogInterval:". The folder-wide wrappers pick files whose names
 * start with "perdw" and stop at the first failure. Splitting hands each perdw file to
 * TempHumLogFile with the record size taken from PerDWLogEntryType, then filters DCWSnapshots.lgd
 * record by record.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SiteAnalyzer;
using System.Runtime.InteropServices;


namespace SitePrep
{
    class DCWLogFile
    {  //class to model the DCW device log files

        /// <summary>
        /// Written as a 32-bit int right after the binary header by PeriphFileToBinary;
        /// PeriphFileToASCII reads that same slot as the note-size field, so any positive value
        /// there makes it read the 32-byte note.
        /// </summary>
        public const int PERIPH_VER = 1;
        //perdw: ver 1 binary
        //    note: 32 byte rec
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PerDWLogEntryType
        {     //a Device log record
            public uint logdate;			//time/date log value
            /// <summary>
            /// With Pack = 1 the struct marshals to 4 + 21 × 4 = 88 bytes. SplitLogFiles passes
            /// Marshal.SizeOf of it as the record size, so it has to match the 88 bytes per record
            /// that the converters read and write.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = NUM_LOG_VALS)]
            public float[] vals;		//logger values - see below
        };
        /// <summary>
        /// Count of floats in a data record, used by both converters' value loops and by the
        /// marshalled array size; the label row names the same 21 columns (7 quantities × min, max,
        /// avg).
        /// </summary>
        public const int NUM_LOG_VALS = 21;		//number of values stored in PerDWLogEntryType

        /// <summary>
        /// Converts one binary file to text. The last four characters of fname are replaced, and
        /// fname is handed back renamed to .log. Returns 0 on success, -1 if the source is missing
        /// or a read fails mid-file, and FileHeader.FILE_OPEN_ERROR for open or header failures.
        /// </summary>
        public static int PeriphFileToASCII(string srcpath, string dstpath, ref string fname)
        {
            //make source file string
            string srcfile = srcpath;
            // Paths are joined with a backslash by hand; the check keeps an existing trailing
            // separator from being doubled.
            if (!srcfile.EndsWith("\\"))
                srcfile += "\\";
            // Replaces the last four characters, so "perdw1.log" maps to the source "perdw1.lgd";
            // names shorter than four characters make Substring throw.
            srcfile += fname.Substring(0, fname.Length - 4) + ".lgd";

            //make destination file string
            string destfile = dstpath;
            if (!destfile.EndsWith("\\"))
                destfile += "\\";
            destfile += fname.Substring(0, fname.Length - 4) + ".log";

            // Updated through ref so the caller learns the name of the text file produced.
            fname = fname.Substring(0, fname.Length - 4) + ".log";    //modify the file name to new 
            Stream stm = null;
            BinaryReader bread = null;

            if (!File.Exists(srcfile))
                return -1;

            try
            {
                stm = File.Open(srcfile, FileMode.Open, FileAccess.Read, FileShare.Read);
                bread = new BinaryReader(stm);
            }
            catch (System.IO.IOException exc)
            {
                Console.WriteLine(exc);
                MessageBox.Show("Unable to open file: " + srcfile);
                return FileHeader.FILE_OPEN_ERROR;
            }

            FileHeader filehead = new FileHeader();
            // The header has to be consumed first so the reader sits on the note-size field.
            if (filehead.ReadBinaryHeader(bread) < 0)
            {
                bread.Close();
                stm.Close();
                MessageBox.Show("Error reading file: " + srcfile);
                return FileHeader.FILE_OPEN_ERROR;
            }

            //write AScii header
            if (filehead.WriteASCIIHeader(destfile, fname) < 0)
            {
                bread.Close();
                stm.Close();
                return FileHeader.FILE_OPEN_ERROR;
            }

            //write log msgs
            int nnote = bread.ReadInt32();		    //get byte size of note
            string notestr = "";
            if (nnote > 0)
            {
                byte[] notearray = new byte[32];
                notearray = bread.ReadBytes(notearray.Length);
                notestr = Utils.ByteArrayToString(notearray);
             }

            //open log file
            StreamWriter svrlog = null;

            try
            {
                // Append mode keeps the header that WriteASCIIHeader has just written to the same
                // file.
                svrlog = new StreamWriter(destfile, true);  //append
            }
            catch (System.IO.IOException exc)
            {
                bread.Close();
                stm.Close();
                Console.WriteLine(exc);
                MessageBox.Show("Unable to open file: " + destfile);
                return FileHeader.FILE_OPEN_ERROR;
            }

            //write note
            svrlog.Write(",,Note: " + notestr + "\r\n");
            //write labels
            svrlog.Write(",,Date/Time        " + "\t");
            // Seven quantities, each as min, max and avg, give the 21 columns that follow the
            // timestamp on every data row.
            svrlog.Write("VDC Min" + "\t" + "VDC Max" + "\t" + "VDC Avg" + "\t");
            svrlog.Write("VAC Min" + "\t" + "VAC Max" + "\t" + "VAC Avg" + "\t");
            svrlog.Write("VRip Min" + "\t" + "VRip Max" + "\t" + "VRip Avg" + "\t");
            svrlog.Write("IDC Min" + "\t" + "IDC Max" + "\t" + "IDC Avg" + "\t");
            svrlog.Write("IAC Min" + "\t" + "IAC Max" + "\t" + "IAC Avg" + "\t");
            svrlog.Write("IRip Min" + "\t" + "IRip Max" + "\t" + "IRip Avg" + "\t");
            svrlog.Write("Watts Min" + "\t" + "Watts Max" + "\t" + "Watts Avg" + "\r\n");

            bool done = false;
            // Reads records until the stream ends; an EndOfStreamException, including one raised
            // by a truncated final record, is the normal exit.
            while (!done)
            {
                try
                {
                    uint logdate = bread.ReadUInt32();
                    // An all-ones timestamp marks an interval record of 4 marker bytes, 4 interval
                    // bytes and 80 skipped bytes. It is therefore also 88 bytes long, which keeps
                    // later records aligned.
                    if (logdate == 0xFFFFFFFF)
                    {
                        int loginterval = bread.ReadInt32();
                        bread.ReadBytes(16 * 5);	//trash the bytes
                        svrlog.Write(",,LogInterval: " + loginterval.ToString() + "\r\n");
                    }
                    else
                    {
                        DateTime dt = Utils.Time_T2DateTime(logdate);
                        // Convert.ToDateTime in PeriphFileToBinary reads this text back, so both
                        // directions depend on the current culture's month names.
                        string str = dt.ToString("MMM dd, yy HH:mm:ss");
                        svrlog.Write(str);

                        //write log values for min avg and max
                        for (int i = 0; i < NUM_LOG_VALS; i++)
                        {
                            float logval = bread.ReadSingle();
                            // NaN and float.MaxValue are written as 0.000, so those values don't
                            // survive a round trip.
                            if (float.IsNaN(logval) || logval == float.MaxValue)
                                logval = 0.0f;
                            svrlog.Write("\t");
                            svrlog.Write(logval.ToString("0.000"));
                        }
                        svrlog.Write("\r\n");
                    }
                }
                catch (EndOfStreamException)
                {
                    done = true;	//read the whole file
                }
                catch (IOException e)
                {
                    // Any other read failure closes all three streams and returns -1, leaving the
                    // partly written text file in place.
                    Console.WriteLine(e);
                    bread.Close();
                    stm.Close();
                    svrlog.Close();
                    return -1;
                }
            }
            bread.Close();
            stm.Close();
            svrlog.Close();
            return 0;
        }

        /// <summary>
        /// Converts every perdw*.lgd in the folder in place, matching names case-insensitively.
        /// Returns false at the first file that fails, and conversions already made are kept.
        /// </summary>
        public static bool PeriphToASCII(string destpath)
        {
            string[] strs = Directory.GetFiles(destpath);
            foreach (string fullfilename in strs)
            {
                string filename = Path.GetFileName(fullfilename);
                if (filename.ToLower().StartsWith("perdw") && filename.ToLower().EndsWith("lgd"))
                { //is perdw dat file?
                    //convert to ascii
                    if (PeriphFileToASCII(destpath, ref filename) < 0)
                        return false;
                }
            }
            return true;
        }

        
        //convert log files to ASCII
        public static bool ToASCII(string fpath)
        {
            return PeriphToASCII(fpath);
        }


        /// <summary>
        /// Reverses PeriphFileToASCII by rebuilding the binary file from the text header and rows,
        /// and renames fname to .lgd. Returns FILE_NOTFOUND_ERROR, FILE_OPEN_ERROR or
        /// RETURN_SUCCESS; a row that won't parse as a date or number throws out of this method.
        /// </summary>
        public static int PeriphFileToBinary(string srcpath, string dstpath, ref string fname)
        {
            //make source file string
            string srcfile = srcpath;
            if (!srcfile.EndsWith("\\"))
                srcfile += "\\";
            srcfile += fname.Substring(0, fname.Length - 4) + ".log";

            //make destination file string
            string destfile = dstpath;
            if (!destfile.EndsWith("\\"))
                destfile += "\\";
            destfile += fname.Substring(0, fname.Length - 4) + ".lgd";

            fname = fname.Substring(0, fname.Length - 4) + ".lgd";    //modify the file name to new 

            if (!File.Exists(srcfile))
                return FileHeader.FILE_NOTFOUND_ERROR;

            //open file get header
            StreamReader sread = null;
            FileHeader filehead = new FileHeader();
            Stream stm = null;
            BinaryWriter bwrite = null;

            // The header is read from the path before the StreamReader is opened, and the loop
            // below rereads the file from its first line.
            if (filehead.ReadASCIIHeader(srcfile) < 0)
                return FileHeader.FILE_OPEN_ERROR;

            try
            {
                sread = new StreamReader(srcfile);
            }
            catch (System.IO.IOException exc)
            {
                Console.WriteLine(exc);
                MessageBox.Show("Unable to Open file: " + srcfile);
                return FileHeader.FILE_OPEN_ERROR;
            }

            //open destination file write binary header
            try
            {
                // FileMode.Create replaces any existing binary file of that name.
                stm = File.Open(destfile, FileMode.Create, FileAccess.Write, FileShare.Write);
                bwrite = new BinaryWriter(stm);
            }
            catch (System.IO.IOException exc)
            {
                sread.Close();
                Console.WriteLine(exc);
                MessageBox.Show("Unable to Open file: " + destfile);
                return FileHeader.FILE_OPEN_ERROR;
            }
            catch (System.UnauthorizedAccessException exc)
            {
                sread.Close();
                Console.WriteLine(exc);
                MessageBox.Show("You do not have access to file: " + destfile);
                return FileHeader.FILE_OPEN_ERROR;
            }

            if (filehead.WriteBinaryHeader(bwrite) < 0)
            {
                sread.Close();
                bwrite.Close();
                stm.Close();
                return FileHeader.FILE_OPEN_ERROR;
            }
            // Fills the 4-byte slot that PeriphFileToASCII treats as the note size.
            bwrite.Write(PERIPH_VER);   //write the version
            //write 32 byte note
            byte[] notearray = Utils.StrToByteArray(filehead.m_PeriphNote);
            int notelen = notearray.Length;
            // The note is cut or zero-padded to exactly 32 bytes; for example, a 10-byte note gets
            // zeros in bytes 10 to 31.
            Array.Resize(ref notearray, 32);
            if (notelen < notearray.Length)
                notearray[notelen] = 0;
            bwrite.Write(notearray);

            //write log msgs
            String inbuffer = sread.ReadLine();
            // Trim also strips trailing tabs, so the last value on a row normally has no tab after
            // it.
            if (inbuffer != null) inbuffer = inbuffer.Trim();

            while (inbuffer != null)
            {
                // Rows starting with a comma (note, labels, interval) carry no readings, and blank
                // lines are skipped.
                if (inbuffer != "" && inbuffer.Substring(0, 1) != ",") //found date/time
                {
                    int offset = 0;
                    // The timestamp runs up to the first tab; a data row with no tab makes
                    // Substring throw.
                    int posn = inbuffer.IndexOf('\t');
                    uint logdate = Utils.DateTime2Time_T(Convert.ToDateTime(inbuffer.Substring(offset, posn)));
                    bwrite.Write(logdate);
                    for (int i = 0; i < NUM_LOG_VALS; i++)
                    {
                        /* if using indexof for offset, need to add 1 each time for offset to work correctly
                         * if using posn as offset, posn is already set for good start position
                         */
                        offset = posn + 1;
                        posn = inbuffer.IndexOf('\t', offset);
                        // The 21st value has no tab after it, so IndexOf returns -1 and the value
                        // is taken up to the end of the line; in "...\t1.500" the last field read
                        // is "1.500".
                        if (posn < 0)   //file ended before had a chance to write last value - KLUDGE FIXUP
                            posn = inbuffer.Length;
                        float val = Convert.ToSingle(inbuffer.Substring(offset, posn - offset));
                        bwrite.Write(val);
                    }
                }
                else if (inbuffer.StartsWith(",,LogInterval:"))
                {
                    // 0xFFFFFFFF is a uint literal, so 4 bytes are written. The interval and 20
                    // zero floats follow, giving the same 88-byte size as a data record.
                    bwrite.Write(0xFFFFFFFF);
                    // Everything after the colon is parsed, so ",,LogInterval: 60" gives 60;
                    // Convert.ToInt32 accepts the leading space.
                    int interval = Convert.ToInt32(inbuffer.Substring(inbuffer.IndexOf(':') + 1));
                    bwrite.Write(interval);
                    for (int i = 0; i < 20; i++)
                    {
                        bwrite.Write(Convert.ToSingle(0.0));
                    }
                }
                inbuffer = sread.ReadLine();
                if (inbuffer != null) inbuffer = inbuffer.Trim();

            }



            sread.Close();
            bwrite.Close();
            stm.Close();
            return FileHeader.RETURN_SUCCESS;
        }

        //convert periph ASCII files to binary
        public static bool PeriphToBinary(string destpath)
        {
            // Converts every perdw*.log in the folder in place and returns false at the first
            // failure.
            string[] strs = Directory.GetFiles(destpath);
            foreach (string fullfilename in strs)
            {
                string filename = Path.GetFileName(fullfilename);
                if (filename.ToLower().StartsWith("perdw") && filename.ToLower().EndsWith("log"))
                { //is perdw dat file?
                    //convert to binary
                    if (PeriphFileToBinary(destpath, ref filename) < 0)
                        return false;
                }
            }
            return true;
        }

        //convert log files to Binary
        public static bool ToBinary(string fpath)
        {
            return PeriphToBinary(fpath);
        }

        /// <summary>
        /// Same-folder overload: source and destination are both fpath.
        /// </summary>
        public static int PeriphFileToASCII(string fpath, ref string fname)
        {
            return PeriphFileToASCII(fpath, fpath, ref fname);
        }

        public static int PeriphFileToBinary(string fpath, ref string fname)
        {
            return PeriphFileToBinary(fpath, fpath, ref fname);
        }


        /// <summary>
        /// Copies the records of DCWSnapshots.lgd whose timestamp falls in [dtstart, dtend) into a
        /// file of the same name under destpath, keeping the header and the revision word. Returns
        /// 0 when done or when there is no source file, -4 if the destination can't be opened, and
        /// -1 on other failures.
        /// </summary>
        public static int SplitDCWSnapshotFile(string srcpath, string destpath,
                                                DateTime dtstart, DateTime dtend)
        {
            //need to split loggers rec by rec, not date by date (so waiting for all data files)
            //since the indivdual records need to be split out

            string srcfile = srcpath;
            if (!srcfile.EndsWith("\\"))
                srcfile += "\\";
            srcfile += "DCWSnapshots.lgd";

            if (!File.Exists(srcfile))  //file doesn't exist, just ignore
                return 0;

            string destfile = destpath;
            if (!destfile.EndsWith("\\"))
                destfile += "\\";
            destfile += "DCWSnapshots.lgd";

            //open both binary files
            Stream stm = null;
            BinaryReader bread = null;

            try
            {
                stm = File.Open(srcfile, FileMode.Open, FileAccess.Read, FileShare.Read);
                bread = new BinaryReader(stm);
            }
            catch (System.IO.IOException exc)
            {
                Console.WriteLine(exc);
                MessageBox.Show("Unable to open file: " + srcfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            Stream stm1 = null;
            BinaryWriter bwrite = null;

            try
            {
                // Creates or overwrites the destination even if no record ends up in range.
                stm1 = File.Open(destfile, FileMode.Create, FileAccess.Write, FileShare.Write);
                bwrite = new BinaryWriter(stm1);
            }
            catch (System.IO.IOException exc)
            {
                Console.WriteLine(exc);
                MessageBox.Show("Unable to open file: " + destfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -4;
            }

            //read and write headers
            FileHeader filehead = new FileHeader();
            if (filehead.ReadBinaryHeader(bread) < 0)
            {
                MessageBox.Show("Error reading file: " + srcfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            if (filehead.WriteBinaryHeader(bwrite) < 0)
            {
                MessageBox.Show("Error writing to file: " + destfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            //read rev and write to new file
            int filerev = bread.ReadInt32();
            bwrite.Write(filerev);

            //parse the file try read the values
            byte[] readrec;
            bool error = false;
            while (bread.BaseStream.Position != bread.BaseStream.Length)
            {
                try
                { //method for reading entire struct
                    // Each record is ticks (4 bytes), size (4), type (2), time_t date (4) and a
                    // body. The size covers type, date and body, so the body is recsize - 6 bytes;
                    // for example, recsize 30 leaves 24 body bytes and the whole record takes 38
                    // bytes on disk.
                    uint ticks = bread.ReadUInt32();
                    uint recsize = bread.ReadUInt32();
                    Int16 rectype = bread.ReadInt16();
                    uint logdat = bread.ReadUInt32();
                    DateTime logdate = Utils.Time_T2DateTime(logdat);
                    int nbytes = (int)recsize - 2 - 4; //uint - short - uint

                    // Start is inclusive and end exclusive, so back-to-back ranges put each record
                    // into exactly one output.
                    if (logdate >= dtstart && logdate < dtend)
                    {
                        //write rec to new file
                        bwrite.Write(ticks);
                        bwrite.Write(recsize);
                        bwrite.Write(rectype);
                        bwrite.Write(logdat);
                        readrec = bread.ReadBytes(nbytes);
                        bwrite.Write(readrec);
                    }
                    else //skip rec
                    {
                        // Out-of-range bodies are passed over by seeking the underlying stream
                        // instead of reading them.
                        stm.Seek(nbytes, SeekOrigin.Current);
                    }
                }
                catch (System.IO.EndOfStreamException)
                {	/* normal to get here, however need this catch
                         * or will get out of range exc.
                         */
                    break;
                }
                catch (IOException ioe)
                { /* got here due to seek error */
                    Console.WriteLine(ioe);
                    MessageBox.Show("File I/O error ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    error = true;
                    break;
                }
            }
            // All four streams are closed before the error flag turns into -1, so partial output
            // stays on disk.
            bwrite.Close();
            stm1.Close();
            bread.Close();
            stm.Close();
            if (error)
                return -1;

            return 0;
        }
        /*
        * Split log files, then split DCWSnapshot files
        */

        public static int SplitLogFiles(string srcpath, string destpath,
                                        DateTime dtstart, DateTime dtend)
        {
            // Each perdw*.lgd in srcpath is split by TempHumLogFile.SplitPerLogFile using the
            // 88-byte record size. The first negative result is returned before DCWSnapshots.lgd
            // is touched.
            string[] strs = Directory.GetFiles(srcpath);
            foreach (string fullfilename in strs)
            {
                string filename = Path.GetFileName(fullfilename);
                if (filename.ToLower().StartsWith("perdw") && filename.ToLower().EndsWith("lgd"))
                { //is perdw dat file?
                    //split the files
                    int recsize = Marshal.SizeOf(typeof(DCWLogFile.PerDWLogEntryType));
                    int ret = TempHumLogFile.SplitPerLogFile(srcpath, destpath, filename, recsize, dtstart, dtend);

                    if (ret < 0)
                        return ret;
                }
            }
            // Once all perdw files are split, the snapshot split's result becomes the method's
            // result.
            return SplitDCWSnapshotFile(srcpath, destpath, dtstart, dtend);
        }

    }
}
