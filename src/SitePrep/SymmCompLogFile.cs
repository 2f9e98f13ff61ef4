/*
 * Converts the SymmComp datalog between its binary .lgd form and a tab-separated .log text form,
 * and passes binary files to a shared splitter by date range. Both converters derive the source
 * and destination names from fname and copy the header through FileHeader. They then stream fixed
 * 28-byte records: each is either a time stamp followed by six floats, or the marker 0xFFFFFFFF
 * followed by an int interval and twenty padding bytes. FileToASCII writes each marker as a
 * ",,LogInterval: n" line, and FileToBinary turns such lines back into marker records. The return
 * codes are 0 for success, -1 for a missing source and -2 for each failure the code detects or
 * catches.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SitePrep
{
    class SymmCompLogFile
    {
        /// <summary>
        /// Bytes per record in both record kinds: 4 for the time stamp plus 6 × 4 for the floats,
        /// or 4 + 4 + 20 for an interval record.
        /// </summary>
        public const int LogEntrySize = 28;

        /// <summary>
        /// Pack = 1 with a fixed six-float array makes Marshal.SizeOf return 28, the record length
        /// that SplitBinaryLogFiles passes on.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SymmCompLogEntryType
        {
            public uint logdate;	// time_t seconds since 1/1/1970
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public float[] vals;       // min, max and average (2 sets)
        };

        /// <summary>
        /// Converts within one directory: the source and destination paths are the same.
        /// </summary>
        public static int FileToASCII(string fpath, ref string fname)
        {
            return FileToASCII(fpath, fpath, ref fname);
        }

        /// <summary>
        /// fname must end in a four-character extension, which is stripped and replaced:
        /// "SymmComp.lgd" reads srcpath\SymmComp.lgd, writes dstpath\SymmComp.log and comes back as
        /// "SymmComp.log". fname is changed even when -1 is returned.
        /// </summary>
        public static int FileToASCII(string srcpath, string dstpath, ref string fname)
        {
            string fromfile;
            string tofile;

            fromfile = srcpath;
            // A backslash is added only when it is absent, so "C:\data" and "C:\data\" give the
            // same path.
            if (!fromfile.EndsWith(@"\")) fromfile = fromfile + @"\";
            fromfile = fromfile + fname.Substring(0, fname.Length - 4) + ".lgd";
            tofile = dstpath;
            if (!tofile.EndsWith(@"\")) tofile = tofile + @"\";
            tofile = tofile + fname.Substring(0, fname.Length - 4) + ".log";
            fname = fname.Substring(0, fname.Length - 4) + ".log";
            if (!System.IO.File.Exists(fromfile)) return -1;
            System.IO.Stream stream = null;
            System.IO.BinaryReader binread = null;
            
            try
            {
                stream = System.IO.File.Open(fromfile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                binread = new System.IO.BinaryReader(stream);
            }
            catch (System.IO.IOException except)
            {
                System.Console.WriteLine(except);
                System.Windows.Forms.MessageBox.Show("Unable to open file: " + fromfile);
                return -2;
            }
            FileHeader header = new FileHeader();
            if (header.ReadBinaryHeader(binread) < 0)
            {
                binread.Close();
                stream.Close();
                MessageBox.Show("Error reading file: " + fromfile);
                return -2;
            }
            // Skips the int that FileToBinary writes as 0 right after the header; without this
            // step every record would be read four bytes off.
            binread.ReadInt32();
            if (header.WriteASCIIHeader(tofile,fname) < 0)
            {
                binread.Close();
                stream.Close();
                return -2;
            }
            System.IO.StreamWriter write=null;
            try
            {
                // Opened with append = true so the records follow the header already written to
                // tofile instead of replacing it.
                write = new System.IO.StreamWriter(tofile, true);
            }
            catch (System.IO.IOException except)
            {
                binread.Close(); //close the file being copied
                stream.Close();
                System.Console.WriteLine(except);
                System.Windows.Forms.MessageBox.Show("Unable to open file: " + tofile);
                return -2;

            }
            // The column line starts with ",," so FileToBinary drops it as a comment when
            // converting back.
            write.Write(",,Date/Time        \tVImb Min\tVImb Max\tVImb Average\tIImb Min\tIImb Max\tIImb Average\r\n");
            // loop through the entire data file writing out the ascii data
            bool done=false;
            while (!done)
            {
                try{
                uint xsecs = binread.ReadUInt32();
                // 0xFFFFFFFF marks an interval record; reading 4 + 20 more bytes keeps the reader
                // aligned on 28-byte records.
                if (xsecs == 0xFFFFFFFF)
                { // this is a datalog interval record, skip over it
                    int interval= binread.ReadInt32();
                    byte[] buffer = binread.ReadBytes(20); // skip over the rest of the record
                    write.Write(",,LogInterval: " + interval.ToString() + "\r\n");
                }
                else
                {
                    DateTime dt = SiteAnalyzer.Utils.Time_T2DateTime(xsecs);
                    // The format ends in a tab, which separates the stamp from the first value.
                    string tmstr = dt.ToString("MMM dd, yy HH:mm:ss\t");
                    write.Write(tmstr);
                    float fvalue = binread.ReadSingle(); // read and write 6 floating point values separated by tabs
                    // Each value is right-aligned in eight characters with three decimals, so 1.5
                    // becomes "   1.500"; the sixth value ends the line instead of adding a tab.
                    write.Write(string.Format("{0,8:0.000}\t", fvalue));
                    fvalue = binread.ReadSingle();
                    write.Write(string.Format("{0,8:0.000}\t", fvalue));
                    fvalue = binread.ReadSingle();
                    write.Write(string.Format("{0,8:0.000}\t", fvalue));
                    fvalue = binread.ReadSingle();
                    write.Write(string.Format("{0,8:0.000}\t", fvalue));
                    fvalue = binread.ReadSingle();
                    write.Write(string.Format("{0,8:0.000}\t", fvalue));
                    fvalue = binread.ReadSingle();
                    write.Write(string.Format("{0,8:0.000}\r\n", fvalue));
                }
                }
                catch (System.IO.EndOfStreamException)
                {
                    // Reaching end of file is the only way out of the loop. A record cut short
                    // also ends it here, and the part of that record already written stays in the
                    // output.
                    done = true;
                }
            }
            binread.Close();
            stream.Close();
            write.Close();
            return 0;
        }

        public static bool ToASCII(string fpath)
        {
            string fname = "SymmComp.lgd";
            // Only -2 counts as failure; a missing source (-1) still returns true.
            if (FileToASCII(fpath, ref fname) < -1)
                return false;
            return true;
        }
        
        public static int FileToBinary(string fpath, ref string fname)
        {
            return FileToBinary(fpath, fpath, ref fname);
        }

        /// <summary>
        /// Mirror of FileToASCII: "SymmComp.log" reads the .log file, writes the .lgd file, and
        /// fname comes back as "SymmComp.lgd".
        /// </summary>
        public static int FileToBinary(string srcpath, string dstpath, ref string fname)
        {
            string fromfile;
            string tofile;
            string tempstr;

            fromfile = srcpath;
            if (!fromfile.EndsWith(@"\")) fromfile = fromfile + @"\";
            fromfile = fromfile + fname.Substring(0, fname.Length - 4) + ".log";
            tofile = dstpath;
            if (!tofile.EndsWith(@"\")) tofile = tofile + @"\";
            tofile = tofile + fname.Substring(0, fname.Length - 4) + ".lgd";
            fname = fname.Substring(0, fname.Length - 4) + ".lgd";
            if (!System.IO.File.Exists(fromfile)) return -1;
            FileHeader header = new FileHeader();
            // The header is read by path, and the StreamReader below starts again at the top. Any
            // header lines therefore reach the loop and are dropped there only if they are blank
            // or start with a comma.
            if (header.ReadASCIIHeader(fromfile) < 0) return -2;
            System.IO.StreamReader read=null;
            try
            {
                read = new System.IO.StreamReader(fromfile);
            }
            catch (System.IO.IOException except)
            {
                System.Console.WriteLine(except);
                System.Windows.Forms.MessageBox.Show("Unable to open file: " + fromfile);
                return -2;
            }
            System.IO.Stream stream=null;
            System.IO.BinaryWriter binwrite;
            try
            {
                // FileMode.Create replaces any existing .lgd file at this path.
                stream = System.IO.File.Open(tofile, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);
                binwrite = new System.IO.BinaryWriter(stream);
            }
            catch (System.IO.IOException except)
            {
                read.Close();
                System.Console.WriteLine(except);
                System.Windows.Forms.MessageBox.Show("Unable to Open file: " + tofile);
                return -2;
            }
            catch (System.UnauthorizedAccessException except)
            {
                read.Close();
                System.Console.WriteLine(except);
                System.Windows.Forms.MessageBox.Show("You do not have access to file: " + tofile);
                return -2;
            }
            if (header.WriteBinaryHeader(binwrite) < 0)
            {
                binwrite.Close();
                stream.Close();
                read.Close();
                return -2;
            }
            // Placeholder int that FileToASCII skips after the header.
            binwrite.Write((int)0);

            tempstr = read.ReadLine();
            // Trimming lets a comma be found at position 0 despite leading spaces, and leaves no
            // trailing whitespace on the last field.
            if (tempstr != null) tempstr = tempstr.Trim();

            // main loop to read input and write to output
            while (tempstr != null)
            {
                // The blank check comes first, so Substring(0, 1) is never taken on an empty line.
                // A data line holds seven tab-separated fields: the date and six values.
                if (tempstr.Trim() != "" && tempstr.Substring(0, 1) != ",")
                { // skip blank and comment lines
                    int pos = 0;
                    int posl=tempstr.IndexOf('\t');
                    // The date is all text before the first tab; each later field runs from just
                    // past one tab to the next tab.
                    uint timeval = SiteAnalyzer.Utils.DateTime2Time_T(Convert.ToDateTime(tempstr.Substring(pos, posl)));
                    binwrite.Write(timeval);
                    pos = posl+1;
                    posl=tempstr.IndexOf('\t',pos);
                    float vmin=Convert.ToSingle(tempstr.Substring(pos, posl-pos));
                    binwrite.Write(vmin);
                    pos = posl+1; // parse out vimb max,avg and iimb min,max,avg the same way.
                    posl=tempstr.IndexOf('\t',pos);
                    float vmax=Convert.ToSingle(tempstr.Substring(pos, posl-pos));
                    binwrite.Write(vmax);
                    pos = posl+1;
                    posl=tempstr.IndexOf('\t',pos);
                    float vavg=Convert.ToSingle(tempstr.Substring(pos, posl-pos));
                    binwrite.Write(vavg);
                    pos = posl+1;
                    posl=tempstr.IndexOf('\t',pos);
                    float imin=Convert.ToSingle(tempstr.Substring(pos, posl-pos));
                    binwrite.Write(imin);
                    pos = posl+1;
                    posl=tempstr.IndexOf('\t',pos);
                    float imax=Convert.ToSingle(tempstr.Substring(pos, posl-pos));
                    binwrite.Write(imax);
                    pos = posl+1;
                    posl=tempstr.IndexOf('\t',pos);
                    // The last value may end the line without a tab, so the rest of the line is
                    // taken.
                    if (posl < 0) posl = tempstr.Length;
                    float iavg=Convert.ToSingle(tempstr.Substring(pos, posl-pos));
                    binwrite.Write(iavg);
                } 
                else if (tempstr.StartsWith(",,LogInterval:")) {
                    // this is a log interval line, it has the format",,LogIntervale: #", write out an interval record
                    // write out 0xFFFFFFFF, #inteval,0,0,0,0,0 as the log interval record
                    binwrite.Write(0xFFFFFFFF);
                    // The interval is the text after the first colon: ",,LogInterval: 15" gives
                    // 15, because Convert.ToInt32 accepts the leading space.
                    int interval = Convert.ToInt32(tempstr.Substring(tempstr.IndexOf(':')+1));
                    binwrite.Write(interval);
                    // Five zero floats (20 bytes) pad the record to 28 bytes, matching the 20
                    // bytes FileToASCII skips.
                    for (int i=0; i< 5; i++) // write out 5 0 floating point - to emulate a spill sec record
                        binwrite.Write((float) 0.0);
                    
                }
                tempstr = read.ReadLine(); // read next line
                if (tempstr != null) tempstr = tempstr.Trim();
            } // loop back and transfer the rest of the lines. Exit at eof.
            read.Close();
            binwrite.Close();
            stream.Close();
            return 0;
        }

        public static bool ToBinary(string fpath)
        {
            string fname = "SymmComp.log";
            // As in ToASCII, only -2 gives false.
            if (FileToBinary(fpath, ref fname) < -1)
                return false;
            return true;
        }

        public static int SplitBinaryLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
        {
            string fname = "SymmComp.lgd";
            // The struct size, 28, is passed as the record length.
            int recLen = Marshal.SizeOf(typeof(SymmCompLogEntryType));
            return RMSVLogFile.SplitBinaryLogFile(srcpath, destpath, fname, recLen, dtstart, dtend,true,false);
        }
        /// <summary>
        /// The same binary split is done; no text file is involved.
        /// </summary>
        public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
        {
            return SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
        }
    }
}
