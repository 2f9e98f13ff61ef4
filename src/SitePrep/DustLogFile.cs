/*
 * Converts dust peripheral logs between a binary .lgd form and a tab-separated .log text form, and
 * splits binary logs by date. Each binary file holds the common FileHeader and a 4-byte note-size
 * word. After those come 8-byte records, each either a time_t date with an int reading or an
 * 0xFFFFFFFF marker with a log interval. The text form has one date-and-value row per reading and
 * ",,LogInterval:" rows for markers, which FileToBinary parses back. ToASCII and ToBinary first
 * try a single Dust file, then every file whose name starts with "perdu". SplitLogFiles hands each
 * perdu*.lgd to TempHumLogFile.SplitPerLogFile with the 8-byte record size.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SiteAnalyzer;
using System.Runtime.InteropServices;

namespace SitePrep
{
    class DustLogFile
    {  //class to model the dust device log files

        public const int PERIPH_VER = 1;
        //perdu: ver 1 binary
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PerDULogEntryType
        {     //a Device log record
            /// <summary>
            /// With Pack = 1 this struct marshals to 8 bytes, the size SplitLogFiles passes as the
            /// record length; an interval record (marker plus int) is also 8 bytes.
            /// </summary>
            public uint logdate;			//time/date log value
            public int dustval;		//logger value
        };

        /// <summary>
        /// Same-folder overload; fname comes back renamed to .log.
        /// </summary>
        public static int FileToASCII(string fpath, ref string fname)
        {
            return FileToASCII(fpath, fpath, ref fname);
        }

        /// <summary>
        /// Converts one binary dust file to text, replacing the last four characters of fname with
        /// .log. Returns 0, FILE_NOTFOUND_ERROR when the source is missing, or FILE_OPEN_ERROR on
        /// open or header failures.
        /// </summary>
        public static int FileToASCII(string srcpath, string dstpath, ref string fname)
        {
            //make path to logger file
            string srcfile = srcpath;
            if (!srcfile.EndsWith("\\"))
                srcfile += "\\";
            srcfile += fname.Substring(0, fname.Length - 4) + ".lgd";

            //make path to logger file
            string destfile = dstpath;
            if (!destfile.EndsWith("\\"))
                destfile += "\\";
            destfile += fname.Substring(0, fname.Length - 4) + ".log";

            fname = fname.Substring(0, fname.Length - 4) + ".log";    //modify the file name to new 
            Stream stm = null;
            BinaryReader bread = null;

			if ( ! File.Exists(srcfile) )
				return FileHeader.FILE_NOTFOUND_ERROR;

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

            if (bread != null)
            {
                FileHeader filehead = new FileHeader();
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

                //open log file
                StreamWriter dustlog = null;

                try
                {
                    // Append mode keeps the header that WriteASCIIHeader has just written.
                    dustlog = new StreamWriter(destfile, true);  //append
                }
                catch (System.IO.IOException exc)
                {
                    bread.Close();
                    stm.Close();
                    Console.WriteLine(exc);
                    MessageBox.Show("Unable to open file: " + destfile);
                    return FileHeader.FILE_OPEN_ERROR;
                }

                //write log msgs
                bread.ReadInt32();    //read size of note (not used)

                bool done = false;
                // No note or label rows are written here; only EndOfStreamException ends the loop
                // normally.
                while (!done)
                {
                    try
                    {
                        uint logdate = bread.ReadUInt32();
                        // Interval records are 8 bytes like data records: the marker and then the
                        // interval, with nothing to skip.
                        if (logdate == 0xFFFFFFFF)
                        {
                            int loginterval = bread.ReadInt32();
                            dustlog.Write(",,LogInterval: " + loginterval.ToString() + "\r\n");
                        }
                        else
                        {
                            DateTime dt = Utils.Time_T2DateTime(logdate);
                            String str = dt.ToString("MMM dd, yy HH:mm:ss") + "\t";
                            dustlog.Write(str);

                            int dustval = bread.ReadInt32();
                            // Readings are written as whole numbers, which FileToBinary parses
                            // back with Convert.ToInt32.
                            dustlog.Write(dustval.ToString("0") + "\r\n");
                        }
                    }
                    catch (EndOfStreamException)
                    {
                        done = true;	//read the whole file
                    }
                }

                bread.Close();
                stm.Close();
                dustlog.Close();
                return 0;
            }
            return FileHeader.FILE_OPEN_ERROR;
        }

		/// <summary>
		/// Converts Dust.lgd in fpath first. The perdu files are converted only when that result is
		/// at least FILE_NOTFOUND_ERROR, and true is returned in every case.
		/// </summary>
		public static bool ToASCII(string fpath) 
		{
			string fname = "Dust.lgd";  //hack  since name will never be found
			if ( FileToASCII(fpath, ref fname) >= FileHeader.FILE_NOTFOUND_ERROR )
                PeriphToASCII(fpath);
			return true;
		}

        /// <summary>
        /// Converts every perdu*.log in the folder in place; returns false at the first failure.
        /// </summary>
        public static bool PeriphToBinary(string destpath)
        {
            string[] strs = Directory.GetFiles(destpath);
            foreach (string fullfilename in strs)
            {
                string filename = Path.GetFileName(fullfilename);
				if (filename.ToLower().StartsWith("perdu") && filename.ToLower().EndsWith("log"))
				{ //is perdu dat file?
					//convert to binary
					if (FileToBinary(destpath, ref filename) < 0)
						return false;
				}
            }
            return true;
        }

        /// <summary>
        /// Converts every perdu*.lgd in the folder in place; returns false at the first failure.
        /// </summary>
        public static bool PeriphToASCII(string destpath)
        {
            string[] strs = Directory.GetFiles(destpath);
            foreach (string fullfilename in strs)
            {
                string filename = Path.GetFileName(fullfilename);
                if (filename.ToLower().StartsWith("perdu") && filename.ToLower().EndsWith("lgd"))
                { //is perdu dat file?
                    //convert to ascii
                    if (FileToASCII(destpath, ref filename) < 0)
                        return false;
                }
            }
            return true;
        }

        public static int FileToBinary(string fpath, ref string fname)
        {
            return FileToBinary(fpath, fpath, ref fname);
        }

        /// <summary>
        /// Rebuilds the binary dust file from its text form: the header via FileHeader, a zero
        /// note-size word, then one 8-byte record per data or interval row. A row that won't parse
        /// throws out of this method.
        /// </summary>
        public static int FileToBinary(string srcpath, string dstpath, ref string fname)
        {
            //make path to logger file
            string srcfile = srcpath;
            if (!srcfile.EndsWith("\\"))
                srcfile += "\\";
            srcfile += fname.Substring(0, fname.Length - 4) + ".log";

            //make path to logger file
            string destfile = dstpath;
            if (!destfile.EndsWith("\\"))
                destfile += "\\";
            destfile += fname.Substring(0, fname.Length - 4) + ".lgd";

            fname = fname.Substring(0, fname.Length - 4) + ".lgd";    //modify the file name to new 

			if ( ! File.Exists(srcfile) )
				return FileHeader.FILE_NOTFOUND_ERROR;

            //open file get header
            StreamReader sread = null;
            FileHeader filehead = new FileHeader();
            Stream stm = null;
            BinaryWriter bwrite = null;
            String inbuffer = null;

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

            if (sread != null)
            { //read ASCII File header

                //open destination file write binary header
                try
                {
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
                // Fills the 4-byte note-size slot that FileToASCII reads and ignores.
                bwrite.Write(0);  //unused value nnote

                //write log values
                inbuffer = sread.ReadLine();
                if (inbuffer != null) inbuffer = inbuffer.Trim();

                while (inbuffer != null)
                {
                    // Comma rows other than interval rows are skipped, as are blank lines.
                    if (inbuffer != "" && inbuffer.Substring(0, 1) != ",") //found date/time
                    {
                        int offset = 0;
                        int posn = inbuffer.IndexOf('\t');

                        uint logdate = Utils.DateTime2Time_T(Convert.ToDateTime(inbuffer.Substring(offset, posn)));
                        bwrite.Write(logdate);
                        //log value
                        offset = posn + 1;
                        posn = inbuffer.IndexOf('\t', offset);
                        // Trim strips any trailing tab and the text writer puts none after the
                        // value, so IndexOf normally returns -1 here and the value runs to the end
                        // of the line; "<timestamp>\t37" yields 37.
                        if (posn < 0)   //file ended before had a chance to write last tab - KLUDGE FIXUP
                            posn = inbuffer.Length;
                        int dustval = Convert.ToInt32(inbuffer.Substring(offset, posn - offset));

                        bwrite.Write(dustval);
                    }
                    else if (inbuffer.StartsWith(",,LogInterval:"))
                    {
                        // 0xFFFFFFFF is a uint literal, so 4 bytes are written. The interval
                        // follows, making the 8-byte record that FileToASCII expects.
                        bwrite.Write(0xFFFFFFFF);
                        int interval = Convert.ToInt32(inbuffer.Substring(inbuffer.IndexOf(':') + 1));
                        bwrite.Write(interval);
                    }

                    inbuffer = sread.ReadLine();
                    if (inbuffer != null) inbuffer = inbuffer.Trim();

                }
                sread.Close();
                bwrite.Close();
                stm.Close();
                return 0;
            }
            return FileHeader.FILE_OPEN_ERROR;
        }

        //convert log files to Binary
        public static bool ToBinary(string fpath)
        {
            // Tries Dust.log first. A result below FILE_NOTFOUND_ERROR returns false without
            // touching the perdu files; otherwise the result of converting them is returned.
            string fname = "Dust.log";  //hack  since name will never be found
            bool bPerexit = true;
            if ( FileToBinary(fpath, ref fname) < FileHeader.FILE_NOTFOUND_ERROR )
                bPerexit = false;
            else
                bPerexit = PeriphToBinary(fpath);
			return bPerexit;
        }

        //Split up the file into days
        //file types processed:
        //  LogFile sections
        public static int SplitLogFiles(string srcpath, string destpath,
                                        DateTime dtstart, DateTime dtend)
        {
            // Each perdu*.lgd is split through TempHumLogFile.SplitPerLogFile with the 8-byte
            // record size. The first negative result is returned, otherwise 0.
            string[] strs = Directory.GetFiles(srcpath);
            foreach (string fullfilename in strs)
            {
                string filename = Path.GetFileName(fullfilename);
                if (filename.ToLower().StartsWith("perdu") && filename.ToLower().EndsWith("lgd"))
                { //is perdu dat file?
                    //split the files
                    int recsize = Marshal.SizeOf(typeof(DustLogFile.PerDULogEntryType));
                    int ret = TempHumLogFile.SplitPerLogFile(srcpath, destpath, filename, recsize, dtstart, dtend);

                    if (ret < 0)
                        return ret;
                }
            }
            return 0;
        }

    }
}
