/*
 * Converts logger data files in both directions between a binary form (.lgd) and a tab-separated
 * text form (.log). It handles two record layouts: the main logger's records of a timestamp and
 * four values, and peripheral records of a timestamp with min, max and average. Each per-file
 * converter builds its paths from a folder plus the name with its last four characters replaced.
 * It passes the shared header through FileHeader: a binary read then a text write, or a text read
 * then a binary write. It then streams records until the input ends, turning a 0xFFFFFFFF
 * timestamp into a ",,LogInterval:" line and back. Folder-level methods select files by name and
 * stop at the first failing file.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using SiteAnalyzer;

namespace SitePrep
{
	class DCALogFile
	{
		/// <summary>
		/// PeriphFileToBinary writes this int right after the binary header, and PeriphFileToASCII
		/// reads the same int back and treats a positive value as meaning a 32-byte note follows.
		/// </summary>
		public const int PERIPH_VER = 1;
			// LogFile class version for Peripheral loggers - this number is written in the header of Peripheral log data files
		
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct PerDALogEntryType
		{
			/// <summary>
			/// With Pack=1 this struct is 16 bytes: a 4-byte timestamp and three 4-byte floats.
			/// That is the size of one peripheral record and of a peripheral interval marker, and
			/// SplitLogFiles passes it on as the record size.
			/// </summary>
			public uint logdate;	// utime_t
			public float minval;
			public float maxval;
			public float avgval;
		};


		// takes a binary file (*.lgd) and converts it to an ASCII file (*.log)
		public static int FileToASCII(string fpath, ref string fname)
		{
			// Reads and writes in the same folder; fname comes back renamed to the .log name.
			return FileToASCII(fpath, fpath, ref fname);
		}
		public static int FileToASCII(string srcpath, string dstpath, ref string fname)
		{
			// The last four characters of fname are dropped and replaced, so "DCAC1.lgd" in
			// "C:\data" reads "C:\data\DCAC1.lgd", writes "C:\data\DCAC1.log" and sets fname to
			// "DCAC1.log". A missing trailing backslash on either folder is added first.
			string spath = srcpath;
			if (!spath.EndsWith("\\"))
				spath = spath + "\\";
			spath = spath + fname.Substring(0, fname.Length - 4) + ".lgd";

			string dpath = dstpath;
			if (!dpath.EndsWith("\\"))
				dpath = dpath + "\\";
			dpath = dpath + fname.Substring(0,fname.Length - 4) + ".log";

			fname = fname.Substring(0, fname.Length - 4) + ".log";

			Stream stream = null;
			BinaryReader br = null;

			// Returning -1 before anything is opened lets ToASCII tell a missing file apart from
			// the -2 failures and skip it.
			if (!File.Exists(spath)) // test open source path
			{
				return -1;
			}
			try
			{
				stream = File.Open(spath, FileMode.Open, FileAccess.Read, FileShare.Read);
				br = new BinaryReader(stream);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				// error handler here
				MessageBox.Show("Unable to open file: " + spath);
				return -2;
			}
			
			FileHeader fh = new FileHeader();

			// The header must be consumed first so the reader sits on the first record.
			if (fh.ReadBinaryHeader(br) < 0)
			{
				br.Close();
				stream.Close();
				// error handler here
				MessageBox.Show("Error reading file: " + spath);
				return -2;
			}

			// WriteASCIIHeader creates the text file, and the StreamWriter below opens it with
			// append set so the header is kept ahead of the records.
			if (fh.WriteASCIIHeader(dpath, fname) < 0)
			{
				br.Close();
				stream.Close();
				return -2;
			}

            StreamWriter outfile = null;
			try
			{
				outfile = new StreamWriter(dpath, true);
			}
			catch(IOException e)
			{
				br.Close();
				stream.Close();
				Console.WriteLine(e);
				// error handler here
				MessageBox.Show("Unable to open file: " + dpath);
				return -2;
			}
			
			bool done = false;
			while (!done)
			{
				try
				{
					// Every main-logger record is 20 bytes: a timestamp and four floats. An
					// interval marker has 0xFFFFFFFF in the timestamp slot, then an int interval,
					// then 12 unused bytes, so both kinds stay 20 bytes long.
					uint logdate = br.ReadUInt32();
					if (logdate == 0xFFFFFFFF)
					{
						int loginterval = br.ReadInt32();
						outfile.Write(",,LogInterval: " + loginterval.ToString() + "\r\n");
						// Skipping the three unused float slots keeps the next read aligned on a
						// record boundary.
						br.ReadBytes(12);
					}
					else
					{
						DateTime dt = Utils.Time_T2DateTime(logdate);
						// Month abbreviation, two-digit day and year and 24-hour time, followed by
						// a tab. Both formatting here and Convert.ToDateTime in the reverse
						// direction use the current culture.
						string tstamp = dt.ToString("MMM dd, yy HH:mm:ss\t");
						outfile.Write(tstamp);

						for (int i = 0; i < 4; ++i)
						{
							float val = br.ReadSingle();
							// Values are written with three decimals, so any finer precision is
							// lost in the text file.
							outfile.Write(val.ToString("0.000") + (i < 3 ? "\t" : "\r\n"));
						}
					}
				}
				catch(EndOfStreamException)
				{
					// End of data is found only through EndOfStreamException, so the loop has no
					// record count.
					done = true;
				}
			}

			br.Close();
			stream.Close();
			outfile.Close();

			return 0;
		}

		// this function is to convert a peripheral .lgd file to .log (ascii) file
		public static int PeriphFileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string spath = srcpath;
			if (!spath.EndsWith("\\"))
				spath = spath + "\\";
			spath = spath + fname.Substring(0, fname.Length - 4) + ".lgd";

			string dpath = dstpath;
			if (!dpath.EndsWith("\\"))
				dpath = dpath + "\\";
			dpath = dpath + fname.Substring(0,fname.Length - 4) + ".log";

			fname = fname.Substring(0, fname.Length - 4) + ".log";

			Stream stream = null;
			BinaryReader br = null;

			if (!File.Exists(spath)) // test open source path
			{
				return -1;
			}
			try
			{
				stream = File.Open(spath, FileMode.Open, FileAccess.Read, FileShare.Read);
				br = new BinaryReader(stream);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				// error handler here
				MessageBox.Show("Unable to open file: " + spath);
				return -2;
			}
			
			FileHeader fh = new FileHeader();

			if (fh.ReadBinaryHeader(br) < 0)
			{
				br.Close();
				stream.Close();
				// error handler here
				MessageBox.Show("Error reading file: " + spath);
				return -2;
			}

			if (fh.WriteASCIIHeader(dpath, fname) < 0)
			{
				br.Close();
				stream.Close();
				return -2;
			}
			
			// The int following the header decides whether a note is present. When it is zero or
			// negative, no note bytes are read and the first record follows at once.
			int notelen = br.ReadInt32();
			string periphnote = "";
			if (notelen > 0)
			{
				byte[] note = new byte[32];
				note = br.ReadBytes(note.Length);
				periphnote = Utils.ByteArrayToString(note);
			}
			
			StreamWriter outfile = null;
			try
			{
				outfile = new StreamWriter(dpath, true);
			}
			catch(IOException e)
			{
				br.Close();
				stream.Close();
				Console.WriteLine(e);
				// error handler here
				MessageBox.Show("Unable to open file: " + dpath);
				return -2;
			}

			// Both lines start with ",," so PeriphFileToBinary skips them when it reads the text
			// back.
			outfile.Write(",,Note: " + periphnote + "\r\n");
			outfile.Write(",,Date/Time        \tMin\tMax\tAvg\r\n");

			bool done = false;
			while (!done)
			{
				try
				{
					// Peripheral records are 16 bytes: a timestamp plus min, max and average. A
					// marker is 0xffffffff, an int interval and 8 unused bytes.
					uint logdate = br.ReadUInt32();
					if (logdate == 0xffffffff)
					{
						int loginterval = br.ReadInt32();
						br.ReadBytes(8);
						outfile.Write(",,LogInterval: " + loginterval.ToString() + "\r\n");
					}
					else
					{
						DateTime dt = Utils.Time_T2DateTime(logdate);
						string tstamp = dt.ToString("MMM dd, yy HH:mm:ss");
						outfile.Write(tstamp);

						for (int i = 0; i < 3; ++i)
						{
							float val = br.ReadSingle();
							// NaN and float.MaxValue both print as 0.000, so converting back to
							// binary stores 0 in their place.
							if (float.IsNaN(val) || val == float.MaxValue)
								val = 0;
							outfile.Write("\t");
							outfile.Write(val.ToString("0.000"));
						}
						outfile.Write("\r\n");
					}
				}
				catch(EndOfStreamException)
				{
					done = true;
				}
				catch (IOException ioException)
				{
					Console.WriteLine(ioException);
					br.Close();
					stream.Close();
					outfile.Close();
					return(-1);
				}
			}

			br.Close();
			stream.Close();
			outfile.Close();

			return 0;
		}

		// takes all binary log files in given path and converts them to ASCII 
		// files in the same path
		public static bool ToASCII(string fpath)
		{
			// loop content of file to ascii on tph files
			for (int i = 1; i <= 2; ++i)
			{
				// Converts DCAC1.lgd and DCAC2.lgd. A result of -1, meaning the file is missing,
				// is passed over; only -2 aborts, and then the peripheral files are not converted.
				string fname = "DCAC" + i + ".lgd";
				if (FileToASCII(fpath, ref fname) < -1)
					return(false);
			}

			return PeriphToASCII(fpath);
		}

		// takes ASCII log files (.log) and converts them to .lgd
		public static int FileToBinary(string fpath, ref string fname)
		{
			// Uses the same folder for the source and the destination.
			return FileToBinary(fpath, fpath, ref fname);
		}
		
		// loop content of file to ascii on peripheral sensor files
		public static bool PeriphToASCII(string destpath)
		{
			foreach (string fle in Directory.GetFiles(destpath))
			{
				string fname = Path.GetFileName(fle);
				// Matching is case-insensitive and only checks the prefix and the last three
				// characters, so no dot is required. The first file that fails ends the loop and
				// leaves the rest unconverted.
				if (fname.ToLower().StartsWith("perda") && fname.ToLower().EndsWith("lgd"))
				{
					if (PeriphFileToASCII(destpath, ref fname) < 0)
						return false;
				}
			}
			return true;
		}

		// loop content of file to binary on peripheral sensor files
		public static bool PeriphToBinary(string destpath)
		{
			foreach (string fle in Directory.GetFiles(destpath))
			{
				string fname = Path.GetFileName(fle);
				// Same selection rule as PeriphToASCII, but for names ending in "log".
				if (fname.ToLower().StartsWith("perda") && fname.ToLower().EndsWith("log"))
				{
					if (PeriphFileToBinary(destpath, ref fname) < 0)
					{
						return false;
					}
				}
			}
			return true;
		}

		// takes an ascii log file (.log) and converts it to a binary file (.lgd)
		public static int FileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string spath = srcpath;
			if (!spath.EndsWith("\\"))
				spath = spath + "\\";

			spath = spath + fname.Substring(0, fname.Length - 4) + ".log";

			string dpath = dstpath;
			if (!dpath.EndsWith("\\"))
				dpath = dpath + "\\";
			dpath = dpath + fname.Substring(0,fname.Length - 4) + ".lgd";
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";

			if (!File.Exists(spath)) // test open source path
			{
				return -1;
			}

			StreamReader inputfile = null;
			FileHeader fh = new FileHeader();

			Stream stream = null;
			BinaryWriter bw = null;

			// The header is parsed from the path on its own. The StreamReader below then starts
			// again at line one, so every nonblank line that does not begin with "," is parsed as
			// a record.
			if (fh.ReadASCIIHeader(spath) < 0)
				return -2;

			try
			{
				inputfile = new StreamReader(spath);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				// error handler here
				MessageBox.Show("Unable to Open file: " + spath);
				return -2;
			}

			try
			{
				// FileMode.Create replaces any existing .lgd file of that name.
				stream = File.Open(dpath, FileMode.Create, FileAccess.Write, FileShare.Write);
				bw = new BinaryWriter(stream);
			}
			catch (IOException e1)
			{
				inputfile.Close();
				Console.WriteLine(e1);
				// error handler here
				MessageBox.Show("Unable to Open file: " + dpath);
				return -2;
			}
			catch (UnauthorizedAccessException e2)
			{
				inputfile.Close();
				Console.WriteLine(e2);
				// error handler here
				MessageBox.Show("You do not have access to file: "  + dpath);
				return -2;
			}
			
			if (fh.WriteBinaryHeader(bw) < 0)
			{
				inputfile.Close();
				bw.Close();
				stream.Close();
				return -2;
			}

			string line = inputfile.ReadLine();
			if (line != null)
				line = line.Trim();
			while (line != null)
			{
				// Lines were trimmed when read, so a line whose first character is "," is a
				// comment or marker line, not data.
				if (line != "" && line.Substring(0, 1) != ",")
				{
					int pos = 0;
					int comma = line.IndexOf('\t');
					// The text before the first tab is parsed as a date and stored as a 32-bit
					// time value.
					uint logdate = Utils.DateTime2Time_T(Convert.ToDateTime(line.Substring(pos, comma)));
					bw.Write(logdate);
					pos = comma + 1;

					comma = line.IndexOf('\t', pos);
					float ovenwall = Convert.ToSingle(line.Substring(pos, comma - pos));
					bw.Write(ovenwall);
					pos = comma + 1;

					comma = line.IndexOf('\t', pos);
					float stat1 = Convert.ToSingle(line.Substring(pos, comma - pos));
					bw.Write(stat1);
					pos = comma + 1;

					comma = line.IndexOf('\t', pos);
					float stat2 = Convert.ToSingle(line.Substring(pos, comma - pos));
					bw.Write(stat2);
					pos = comma + 1;

					comma = line.IndexOf('\t', pos);
					// The last field usually has no tab after it, since trimming removes a
					// trailing one. In "t\t1\t2\t3\t4", the search from after the fourth tab finds
					// nothing, so the field runs to the end of the line.
					if (comma < 0)
						comma = line.Length;
					float ambient = Convert.ToSingle(line.Substring(pos, comma - pos));
					bw.Write(ambient);
				}
				else if (line.StartsWith(",,LogInterval:"))
				{
					// The marker, the interval and three zero floats make 20 bytes, matching the
					// 12 bytes FileToASCII skips after the interval.
					uint zero = 0xFFFFFFFF;
					bw.Write(zero);
					// Parses the text after the first colon. For ",,LogInterval: 60" that is "
					// 60", and Convert.ToInt32 accepts the leading space and gives 60.
					int loginterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
					bw.Write(loginterval);
					float zero1 = 0;
					bw.Write(zero1);
					bw.Write(zero1);
					bw.Write(zero1);
				}
				line = inputfile.ReadLine();
				if (line != null)
					line = line.Trim();
			}

			inputfile.Close();
			bw.Close();
			stream.Close();

			return 0;
		}

		// this function is to convert a peripheral .log file (ascii) to .lgd 
		public static int PeriphFileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string spath = srcpath;
			if (!spath.EndsWith("\\"))
				spath = spath + "\\";

			spath = spath + fname.Substring(0, fname.Length - 4) + ".log";

			string dpath = dstpath;
			if (!dpath.EndsWith("\\"))
				dpath = dpath + "\\";
			dpath = dpath + fname.Substring(0,fname.Length - 4) + ".lgd";
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";

			if (!File.Exists(spath)) // test open source path
			{
				return -1;
			}

			StreamReader inputfile = null;
			FileHeader fh = new FileHeader();

			Stream stream = null;
			BinaryWriter bw = null;

			if (fh.ReadASCIIHeader(spath) < 0)
				return -2;

			try
			{
				inputfile = new StreamReader(spath);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				// error handler here
				MessageBox.Show("Unable to Open file: " + spath);
				return -2;
			}

			try
			{
				stream = File.Open(dpath, FileMode.Create, FileAccess.Write, FileShare.Write);
				bw = new BinaryWriter(stream);
			}
			catch (IOException e1)
			{
				inputfile.Close();
				Console.WriteLine(e1);
				// error handler here
				MessageBox.Show("Unable to Open file: " + dpath);
				return -2;
			}
			catch (UnauthorizedAccessException e2)
			{
				inputfile.Close();
				Console.WriteLine(e2);
				// error handler here
				MessageBox.Show("You do not have access to file: " + dpath);
				return -2;
			}
			
			if (fh.WriteBinaryHeader(bw) < 0)
			{
				inputfile.Close();
				bw.Close();
				stream.Close();
				return -2;
			}

			// The version int and then a fixed 32-byte note follow the header, which is the layout
			// PeriphFileToASCII reads back.
			bw.Write(PERIPH_VER);
			byte[] periphnote = Utils.StrToByteArray(fh.m_PeriphNote);
			int byteslen = periphnote.Length;
			// Resizing pads a short note with zero bytes or cuts a long one to 32. A 10-byte note
			// leaves bytes 10 to 31 as zero, while a note of 32 bytes or more has no terminating
			// zero.
			Array.Resize(ref periphnote, 32);
			if (byteslen < 32)
				periphnote[byteslen] = 0x00; // null terminate the string
			bw.Write(periphnote);

			string line = inputfile.ReadLine();
			if (line != null)
				line = line.Trim();
			while (line != null)
			{
				if (line != "" && line.Substring(0, 1) != ",")
				{
					int pos = 0;
					int comma = line.IndexOf('\t');
					uint logdate = Utils.DateTime2Time_T(Convert.ToDateTime(line.Substring(pos, comma)));
					bw.Write(logdate);

					// Reads min, max and average in that order; the third value runs to the end of
					// the line when no tab follows it.
					for (int i = 0; i < 3; ++i)
					{
						pos = comma + 1;

						comma = line.IndexOf('\t', pos);
						if (comma < 0)
							comma = line.Length;
						float val = Convert.ToSingle(line.Substring(pos, comma - pos));
						bw.Write(val);
					}
				}
				else if (line.StartsWith(",,LogInterval:"))
				{
					// The marker, the interval and two zero floats make 16 bytes, matching the 8
					// bytes PeriphFileToASCII skips.
					uint zero = 0xFFFFFFFF;
					bw.Write(zero);
					int loginterval = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
					bw.Write(loginterval);
					float zero1 = 0;
					bw.Write(zero1);
					bw.Write(zero1);
				}
				line = inputfile.ReadLine();
				if (line != null)
					line = line.Trim();
			}

			inputfile.Close();
			bw.Close();
			stream.Close();

			return 0;
		}

		// takes all ASCII log files in given path and converts them to binary 
		// files in the same path
		public static bool ToBinary(string fpath)
		{
			// loop content of file to binary for peripheral sensor logfile
			return PeriphToBinary(fpath);
		}

		// this function is to convert a peripheral .lgd file to .log (ascii) file
		public static int PeriphFileToASCII(string fpath, ref string fname)
		{
			// Uses the same folder for the source and the destination.
			return PeriphFileToASCII(fpath, fpath, ref fname);
		}
		
		// this function is to convert a peripheral .log file (ascii) to .lgd 
		public static int PeriphFileToBinary(string fpath, ref string fname)
		{
			// Uses the same folder for the source and the destination.
			return PeriphFileToBinary(fpath, fpath, ref fname);
		}

		// takes all binary log files in given path and splits them 
		// into two separate files based on timestamp
		public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			// Only peripheral binary files are passed on. The first negative result from
			// TempHumLogFile is returned at once, and 0 means every matching file was handled.
			foreach (string fle in Directory.GetFiles(srcpath))
			{
				string fname = Path.GetFileName(fle);
				if (fname.ToLower().StartsWith("perda") && fname.ToLower().EndsWith("lgd"))
				{
					// Marshal.SizeOf honours Pack=1, giving 16, the size of one peripheral record.
					int structsize = Marshal.SizeOf(typeof(PerDALogEntryType));
					int val = TempHumLogFile.SplitPerLogFile(srcpath, destpath, fname, structsize, dtstart, dtend);
					if (val < 0)
						return(val);
				}
			}

			return(0);
		}
	}
}
