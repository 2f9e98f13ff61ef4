/*
 * Converts RMSV logs between the binary .lgd format and tab-separated text, and copies a time
 * window of binary records into another folder. After the shared FileHeader, a binary file is a
 * run of 16-byte records. Each is either a 32-bit timestamp followed by three floats (min, max and
 * average), or a marker whose timestamp is 0xFFFFFFFF, followed by an integer log interval and
 * eight bytes of padding. FileToASCII and FileToBinary map each record to one text line and back,
 * and the ToASCII, ToBinary and SplitBinaryLogFiles wrappers repeat the work for RMSV1 through
 * RMSV10.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SiteAnalyzer;

namespace SitePrep
{
    class RMSVLogFile
    {
        /// <summary>
        /// Packing of 1 keeps the layout at exactly 16 bytes with no padding, which is the record
        /// size SplitBinaryLogFiles passes to the splitter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RMSVLogEntryType
        {
            public UInt32 logdate;
            public float minval;
            public float maxval;
            public float avgval;
        };

        /// <summary>
        /// Writes the text file into the same folder as the binary source.
        /// </summary>
        public static int FileToASCII(string fpath, ref string fname)
        {
            return FileToASCII(fpath, fpath, ref fname);
        }

        /// <summary>
        /// Follows the same naming and return codes as the setup converter. fname loses its last
        /// four characters and gains .lgd for the input and .log for the output, then is rewritten
        /// to the .log name. It returns 0 on success, -1 when the source is missing, and -2 for any
        /// open, header or write failure.
        /// </summary>
        public static int FileToASCII(string srcpath, string dstpath, ref string fname)
        {
            int retval;
            string infile = srcpath;
            if (!infile.EndsWith("\\"))
                infile += "\\";
            infile = infile + fname.Substring(0, fname.Length - 4) + ".lgd";

            string outfile = dstpath;
            if (!outfile.EndsWith("\\"))
                outfile += "\\";
            outfile = outfile + fname.Substring(0, fname.Length - 4) + ".log";
            fname = fname.Substring(0, fname.Length - 4) + ".log";

            if (!File.Exists(infile))
                return -1;

            Stream s = null;
            BinaryReader infilereader = null;
            try
            {
                s = File.Open(infile, FileMode.Open, FileAccess.Read, FileShare.Read);
                infilereader = new BinaryReader(s);
            }
            catch (IOException e)
            {
                Console.WriteLine(e);
                MessageBox.Show("Unable to open file: " + infile);
                return -2;
            }

            FileHeader fhead = new FileHeader();
            retval = fhead.ReadBinaryHeader(infilereader);
            if (retval < 0)
            {
                infilereader.Close();
                s.Close();
                MessageBox.Show("Error reading file: " + infile);
                return -2;
            }

            retval = fhead.WriteASCIIHeader(outfile, fname);
            if (retval < 0)
            {
                infilereader.Close();
                s.Close();
                return -2;
            }

            StreamWriter outfilewriter = null;
            try
            {
                outfilewriter = new StreamWriter(outfile, true);
            }
            catch (IOException e)
            {
                infilereader.Close();
                s.Close();
                Console.WriteLine(e);
                MessageBox.Show("Unable to open file: " + outfile);
                return -2;
            }

            // The column title starts with two commas, the prefix that FileToBinary uses to skip
            // non-data lines when converting back.
            outfilewriter.Write(",,Date/Time        \tMin\tMax\tAverage\r\n");

            bool done = false;
            while (!done)
            {
                try
                {
                    UInt32 dt = infilereader.ReadUInt32();
                    // A timestamp of all ones marks a log interval change rather than a reading.
                    // The interval is read as an int and the remaining eight bytes are skipped, so
                    // the reader stays aligned on 16-byte records; for example, an interval of 60
                    // writes ,,LogInterval: 60.
                    if (dt == 0xFFFFFFFF)
                    {
                        int logint;
                        logint = infilereader.ReadInt32();
                        infilereader.ReadBytes(8);
                        outfilewriter.Write(",,LogInterval: " + logint.ToString() + "\r\n");
                    }
                    else
                    {
                        DateTime logdt = Utils.Time_T2DateTime(dt);
                        // The tab is part of the format string and is copied through, separating
                        // the date from the min column.
                        string str = logdt.ToString("MMM dd, yy HH:mm:ss\t");
                        outfilewriter.Write(str);
                        // Values are written in file order (min, max, average), each with three
                        // decimals.
                        float rmsv = infilereader.ReadSingle();
                        outfilewriter.Write(rmsv.ToString("0.000") + "\t");
                        rmsv = infilereader.ReadSingle();
                        outfilewriter.Write(rmsv.ToString("0.000") + "\t");
                        rmsv = infilereader.ReadSingle();
                        outfilewriter.Write(rmsv.ToString("0.000") + "\r\n");
                    }
                }
                catch (EndOfStreamException)
                {
                    done = true;
                }
            }

            infilereader.Close();
            s.Close();

            outfilewriter.Close();

            return 0;
        }

        /// <summary>
        /// Converts RMSV1.lgd through RMSV10.lgd. Missing files are skipped, but the first other
        /// failure returns false and leaves the later files unconverted.
        /// </summary>
        public static bool ToASCII(string fpath)
        {
            int retval;
            for (int i = 1; i <= 10; i++)
            {
                string fname = "RMSV" + i.ToString() + ".lgd";
                retval = FileToASCII(fpath, ref fname);
                if (retval < -1)
                    return false;
            }

            return true;
        }

        public static int FileToBinary(string fpath, ref string fname)
        {
            return FileToBinary(fpath, fpath, ref fname);
        }

        /// <summary>
        /// Reverses FileToASCII: a .log name goes in and a .lgd file comes out, fname is rewritten
        /// to the .lgd name, and the return codes are the same. The text header is parsed from the
        /// path first, and the file is then reopened from the start for the data lines.
        /// </summary>
        public static int FileToBinary(string srcpath, string dstpath, ref string fname)
        {
            int retval;
            string infile = srcpath;
            if (!infile.EndsWith("\\"))
                infile += "\\";
            infile = infile + fname.Substring(0, fname.Length - 4) + ".log";

            string outfile = dstpath;
            if (!outfile.EndsWith("\\"))
                outfile += "\\";
            outfile = outfile + fname.Substring(0, fname.Length - 4) + ".lgd";
            fname = fname.Substring(0, fname.Length - 4) + ".lgd";

            if (!File.Exists(infile))
                return -1;

            FileHeader fhead = new FileHeader();
            // The header is read into fhead from the text file, so WriteBinaryHeader can reproduce
            // it at the start of the binary output.
            retval = fhead.ReadASCIIHeader(infile);

            if (retval < 0)
                return -2;

            StreamReader infilereader = null;
            try
            {
                infilereader = new StreamReader(infile);
            }
            catch (IOException e)
            {
                Console.WriteLine(e);
                MessageBox.Show("Unable to open file: " + infile);
                return -2;
            }

            Stream s = null;
            BinaryWriter outfilewriter;
            try
            {
                // Create replaces any existing .lgd of the same name.
                s = File.Open(outfile, FileMode.Create, FileAccess.Write, FileShare.Write);
                outfilewriter = new BinaryWriter(s);
            }
            catch (IOException e)
            {
                infilereader.Close();
                Console.WriteLine(e);
                MessageBox.Show("Unable to Open file: " + outfile);
                return -2;
            }
            catch (UnauthorizedAccessException e)
            {
                infilereader.Close();
                Console.WriteLine(e);
                MessageBox.Show("You do not have access to file: " + outfile);
                return -2;
            }

            retval = fhead.WriteBinaryHeader(outfilewriter);
            if (retval < 0)
            {
                outfilewriter.Close();
                s.Close();
                infilereader.Close();
                return -2;
            }

            string line;
            // Lines are trimmed so the last field ends exactly at the line end. Because the file
            // is reread from the beginning, header lines pass through the same filter as data.
            line = infilereader.ReadLine();
            if (line != null)
                line = line.Trim();

            while (line != null)
            {
                // Any non-empty line that does not start with a comma is parsed as a data row: the
                // date up to the first tab, then three tab-separated floats. For example, Jan 05,
                // 21 10:00:00 followed by 120.100, 121.500 and 120.800 separated by tabs writes
                // the timestamp, then 120.1, 121.5 and 120.8. Lines starting with a comma are
                // dropped unless they carry a log interval.
                if (line != "" && line.Substring(0, 1) != ",")
                {
                    int beg = 0;
                    int end = line.IndexOf('\t');
                    // Both the date ToString in FileToASCII and this parse use the current
                    // culture, so the month-name text converts back only under a compatible
                    // culture.
                    UInt32 dt = Utils.DateTime2Time_T(Convert.ToDateTime(line.Substring(beg, end)));
                    outfilewriter.Write(dt);


                    beg = end + 1;
                    end = line.IndexOf('\t', beg);
                    float val = Convert.ToSingle(line.Substring(beg, end - beg));
                    outfilewriter.Write(val);


                    beg = end + 1;
                    end = line.IndexOf('\t', beg);
                    val = Convert.ToSingle(line.Substring(beg, end - beg));
                    outfilewriter.Write(val);


                    beg = end + 1;
                    end = line.IndexOf('\t', beg);
                    // The average is the last field and has no tab after it, so when no tab is
                    // found the field runs to the end of the line.
                    if (end < 0)
                        end = line.Length;
                    val = Convert.ToSingle(line.Substring(beg, end - beg));
                    outfilewriter.Write(val);


                }
                else if (line.StartsWith(",,LogInterval:"))
                {
                    // The marker record mirrors the layout FileToASCII reads: an all-ones
                    // timestamp, the interval, then two zero floats padding it to 16 bytes.
                    outfilewriter.Write((UInt32)0xFFFFFFFF);

                    // The text after the colon, such as " 60", parses to 60 because surrounding
                    // whitespace is accepted.
                    int loginterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
                    outfilewriter.Write(loginterval);
                    outfilewriter.Write((float)0.0);
                    outfilewriter.Write((float)0.0);
                }

                line = infilereader.ReadLine();
                if (line != null)
                    line = line.Trim();
            }

            infilereader.Close();

            outfilewriter.Close();
            s.Close();

            return 0;
        }

        /// <summary>
        /// Converts RMSV1.log through RMSV10.log back to binary, skipping missing files and
        /// returning false at the first other failure.
        /// </summary>
        public static bool ToBinary(string fpath)
        {
            int retval;
            for (int i = 1; i <= 10; i++)
            {
                string fname = "RMSV" + i.ToString() + ".log";
                retval = FileToBinary(fpath, ref fname);
                if (retval < -1)
                    return false;

            }

            return true;
        }

        /// <summary>
        /// Copies the header and the in-range records of one binary log into destpath under the
        /// same name, where in range means a timestamp in [dtstart, dtend). sz is the fixed record
        /// size, and filever says a 32-bit version follows the header and is copied unchanged. reqd
        /// decides whether a missing source is an error (-2) or silently skipped (0). The other
        /// returns are -1 for open, header or read errors, and -4 or -5 when the output cannot be
        /// created.
        /// </summary>
        public static int SplitBinaryLogFile(string srcpath, string destpath, string fname, int sz,
            DateTime dtstart, DateTime dtend, bool filever, bool reqd)
        {
            string infile = srcpath;
            if (!infile.EndsWith("\\"))
                infile += "\\";
            infile += fname;

            string outfile = destpath;
            if (!outfile.EndsWith("\\"))
                outfile += "\\";
            outfile += fname;

            Stream s = null;
            BinaryReader infilereader = null;
            if (File.Exists(infile))
            {
                try
                {
                    s = File.Open(infile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    infilereader = new BinaryReader(s);
                }
                catch (IOException e)
                {
                    Console.WriteLine(e);
                    MessageBox.Show("Unable to open file: " + infile, 
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
            }
            else
            {
                if (reqd)
                {
                    MessageBox.Show("Unable to find file: " + infile, 
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -2;
                }
                else
                    return 0;
            }

            Stream s2 = null;
            BinaryWriter outfilewriter = null;
            try
            {
                // Create replaces any existing file of the same name in destpath.
                s2 = File.Open(outfile, FileMode.Create, FileAccess.Write, FileShare.Write);
                outfilewriter = new BinaryWriter(s2);
            }
            catch (IOException e)
            {
                Console.WriteLine(e);
                MessageBox.Show("Unable to open file: " + outfile, 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -4;
            }
            catch (UnauthorizedAccessException e)
            {
                Console.WriteLine(e);
                MessageBox.Show("You do not have acces to this file: " + outfile, 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -5;
            }

            FileHeader fhead = new FileHeader();
            int retval;
            retval = fhead.ReadBinaryHeader(infilereader);
            if (retval < 0)
            {
                MessageBox.Show("Error reading file: " + infile, 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            retval = fhead.WriteBinaryHeader(outfilewriter);
            if (retval < 0)
            {
                MessageBox.Show("Error writing to file: " + outfile, 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

			int filever2 = 0;
            if (filever)
            {
				filever2 = infilereader.ReadInt32();
				outfilewriter.Write(filever2);
            }

            // One buffer is reused for every record, and each kept record is written out whole, so
            // the output keeps the source's record layout.
            byte[] bytes = new byte[sz];

            bool readerror = false;
            while (infilereader.BaseStream.Position != infilereader.BaseStream.Length)
            {
                try
                {
                    infilereader.Read(bytes, 0, sz);
                    // The record's timestamp is taken from its bytes by Utils.Bytes2UInt32 and
                    // converted for the range test.
                    UInt32 mstctr = Utils.Bytes2UInt32(bytes);
                    DateTime thisentrydate = Utils.Time_T2DateTime(mstctr);

                    // The order of the tests matters. Records in range are kept, log interval
                    // markers (all-ones timestamp) are kept whatever their date, and the first
                    // record at or after dtend stops the scan, which relies on records being in
                    // time order. Records before dtstart fall through and are dropped.
                    if (thisentrydate >= dtstart && thisentrydate < dtend)
                    {
                        outfilewriter.Write(bytes);
                    }
                    else if (mstctr == 0xFFFFFFFF)
                        outfilewriter.Write(bytes);
                    else if (thisentrydate >= dtend)
                        break;
                }
                catch (EndOfStreamException)
                {
                    // do nothing
                }
                catch (IOException e)
                {
                    Console.WriteLine(e);
                    MessageBox.Show("File I/O error ", 
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    readerror = true;
                    break;
                }
            }

            outfilewriter.Close();
            s2.Close();
            infilereader.Close();
            s.Close();

            if (readerror)
                return -1;

            return 0;
        }

        /// <summary>
        /// Splits RMSV1.lgd through RMSV10.lgd with the 16-byte record size, no version field and
        /// every file required, so a missing file stops the run with -2. The first negative result
        /// is returned at once, and files already written stay in destpath.
        /// </summary>
        public static int SplitBinaryLogFiles(string srcpath, string destpath,
            DateTime dtstart, DateTime dtend)
        {
            int retval;
            for (int i = 1; i <= 10; i++)
            {
                string fname = "RMSV" + i.ToString() + ".lgd";
                int sz = Marshal.SizeOf(typeof(RMSVLogEntryType));
                retval = SplitBinaryLogFile(srcpath, destpath, fname, sz, dtstart, dtend, false, true);
                if (retval < 0)
                    return retval;
            }

            return 0;
        }

        /// <summary>
        /// Entry point for splitting; it only forwards to SplitBinaryLogFiles.
        /// </summary>
        public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
        {
            return SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
        }
    }
}
