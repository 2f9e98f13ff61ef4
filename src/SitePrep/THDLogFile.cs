using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SitePrep
{
	class THDLogFile
	{
		/// <summary>
		/// Size in bytes of one binary record: a 4-byte time stamp followed by NUM_VALS (6) 4-byte
		/// floats, 4 + 6*4 = 28. A log-interval marker record has the same size.
		/// </summary>
		public const int LOG_ENTRY_SIZE = 28;
		public const int NUM_VALS = 6;
		public const int NUM_THD_CHANS = 9;

		/// <summary>
		/// Pack = 1 with a 6-element ByValArray makes Marshal.SizeOf report 28, matching
		/// LOG_ENTRY_SIZE; the record size handed to the splitter is taken from this struct.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct THDLogEntryType
		{
			public UInt32 logdate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = NUM_VALS)]
			public float[] harms;
		}

		public static int FileToASCII(String fpath, ref String fname)
		{
			return FileToASCII(fpath, fpath, ref fname);
		}

		/// <summary>
		/// Converts one binary .lgd file in srcpath to a tab-separated .log file in dstpath. The
		/// four-character extension of fname is swapped, so "THDV1.lgd" becomes "THDV1.log", and
		/// fname is rewritten to the .log name for the caller. Returns -1 when the source is
		/// absent, -2 on any other failure, and 0 on success.
		/// </summary>
		public static int FileToASCII(String srcpath, String dstpath, ref String fname)
		{
			/* Build filenames */
			String ofname = dstpath + '\\' + fname.Substring(0, fname.Length - 4) + ".log";
			String romfname = srcpath + '\\' + fname.Substring(0, fname.Length - 4) + ".lgd";
			/* fname must be the ASCII version from here on out */
			fname = fname.Substring(0, fname.Length - 4) + ".log";

			/* Check for ROM file */
			if (!File.Exists(romfname))
			{
				// A missing source file is reported as -1 and not as an error; the ToASCII loop
				// only stops on values below -1.
				return -1;
			}

			/* Open ROM file */
			Stream romfstream = null;
			BinaryReader reader = null;
			try
			{
				romfstream = File.Open(romfname, FileMode.Open, FileAccess.Read, FileShare.Read);
				reader = new BinaryReader(romfstream);
			}
			catch (System.IO.IOException e)
			{
				System.Console.WriteLine(e);
				System.Windows.Forms.MessageBox.Show("Unable to open file: " + romfname);
				return -2;
			}

			/* Read ROM header */
			FileHeader romheader = new FileHeader();
			if (romheader.ReadBinaryHeader(reader) < 0)
			{
				reader.Close();
				romfstream.Close();
				System.Windows.Forms.MessageBox.Show("Error reading file: " + romfname);
				return -2;
			}

			/* Write ASCII header to output file */
			if (romheader.WriteASCIIHeader(ofname, fname) < 0)
			{
				reader.Close();
				romfstream.Close();
				return -2;
			}

			/* Open text file for appended inserting */
			StreamWriter writer = null;
			try
			{
				// The header has already been written to this file, so the writer opens in append
				// mode to keep it.
				writer = new System.IO.StreamWriter(ofname, true);
			}
			catch (System.IO.IOException e)
			{
				reader.Close();
				romfstream.Close();
				System.Console.WriteLine(e);
				System.Windows.Forms.MessageBox.Show("Unable to open file: " + ofname);
				return -2;
			}

			/* Write column header */
			writer.Write(",,Date/Time        \tFund\tEven\tOdd\tTotal\tMax\tMax %\r\n");

			bool doneflag = false;
			while (!doneflag)
			{
				try
				{
					/* Read struct from ROM file */
					uint logdate = reader.ReadUInt32();

					// A time stamp of all ones marks a log-interval record and not a reading. Its
					// layout is a 4-byte interval followed by 20 unused bytes, keeping the record
					// at 28 bytes.
					if (logdate == UInt32.MaxValue)
					{
						/* This is a log interval indicator */
						int loginterval = reader.ReadInt32();
						/* Skip unused fields */
						reader.ReadBytes(20);

						writer.Write(",,LogInterval: " + loginterval.ToString() + "\r\n");
					}
					else
					{
						/* Convert Unix time to DateTime */
						DateTime temptime = SiteAnalyzer.Utils.Time_T2DateTime(logdate);

						/* Build output string */
						string mydate = temptime.ToString("MMM dd, yy HH:mm:ss");

						/* Write to output file */
						writer.Write(mydate);

						// Infinity, NaN and float.MaxValue count as "no reading" and become an
						// empty tab field. FileToBinary maps an empty field back to
						// float.MaxValue, so these values survive a round trip.
						float val;
						for (int i = 0; i < NUM_VALS; i++)
						{
							val = reader.ReadSingle();
							if ((Single.IsInfinity(val)) || Single.IsNaN(val) 
								|| val == System.Single.MaxValue)
								writer.Write("\t");
							else
								writer.Write(val.ToString("\t0.000"));
						}
						// The loop ends only on EndOfStreamException, so a truncated final record
						// ends the conversion without an error.
						writer.Write("\r\n");
					}
				}
				catch (EndOfStreamException)
				{
					/* Ran out of entries, done */
					doneflag = true;
				}
			}
			/* Close up files */
			reader.Close();
			romfstream.Close();
			writer.Close();

			return 0;
		}

		/// <summary>
		/// Converts the voltage and current files for channels 1 to 9 in place. A channel with no
		/// file is skipped, and the first failure stops the loop.
		/// </summary>
		public static bool ToASCII(String fpath)
		{
			/* Convert the files */
			for (int i = 1; i <= NUM_THD_CHANS; i++)
			{
				String fname = "THDV" + i.ToString() + ".lgd";
				if (FileToASCII(fpath, ref fname) < -1)
					return false;
				fname = "THDI" + i.ToString() + ".lgd";
				if (FileToASCII(fpath, ref fname) < -1)
					return false;
			}
			return true;
		}

		public static int FileToBinary(String fpath, ref String fname)
		{
			return FileToBinary(fpath, fpath, ref fname);
		}

		/// <summary>
		/// The reverse of FileToASCII: reads the .log text in srcpath and writes the .lgd binary in
		/// dstpath, overwriting any existing file. The return codes match FileToASCII.
		/// </summary>
		public static int FileToBinary(String srcpath, String dstpath, ref String fname)
		{
			/* Build filenames */
			/* srcpath is for where the headers will be retrieved */
			String ofname = srcpath + '\\' + fname.Substring(0, fname.Length - 4) + ".log";
			/* dstpath for destination of data */
			String romfname = dstpath + '\\' + fname.Substring(0, fname.Length - 4) + ".lgd";
			/* fname must be the binary version from here on out */
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";

			/* Check for text file */
			if (!File.Exists(ofname))
			{
				return -1;
			}

			/* Open text file */
			StreamReader reader = null;
			FileHeader readerheader = new FileHeader();
			// The header is read through the file name, separately from the StreamReader below, so
			// the reader starts again at the top of the file and has to skip the header lines
			// itself.
			if (readerheader.ReadASCIIHeader(ofname) < 0)
				return -2;
			try
			{
				reader = new StreamReader(ofname);
			}
			catch (System.IO.IOException e)
			{
				System.Console.WriteLine(e);
				System.Windows.Forms.MessageBox.Show("Unable to open file: " + ofname);
				return -2;
			}

			/* Open ROM file for write */
			Stream romfstream = null;
			BinaryWriter writer = null;
			try
			{
				romfstream = File.Open(romfname, FileMode.Create, FileAccess.Write, FileShare.Write);
				writer = new BinaryWriter(romfstream);
			}
			catch (System.IO.IOException e)
			{
				reader.Close();
				System.Console.WriteLine(e);
				System.Windows.Forms.MessageBox.Show("Unable to Open file: " + romfname);
				return -2;
			}
			catch (System.UnauthorizedAccessException e)
			{
				reader.Close();
				System.Console.WriteLine(e);
				System.Windows.Forms.MessageBox.Show("You do not have access to file: " + romfname);
				return -2;
			}

			/* Write binary header to ROM file */
			if (readerheader.WriteBinaryHeader(writer) < 0)
			{
				reader.Close();
				writer.Close();
				romfstream.Close();
				return -2;
			}

			/* Skim off header and column labels */
			String myline = reader.ReadLine();
			while (myline != null)
			{
				// Data lines start with the date. Header, column-label and interval lines start
				// with a comma, and blank lines are ignored.
				if ((myline != "") && (myline.Substring(0, 1) != ","))
				{
					/* Normal entry, extract the values */
					/* Date/Time */
					int startindex = 0, endindex = 0;
					endindex = myline.IndexOf('\t');
					// The date is the text before the first tab. It must parse under the current
					// culture, and a line with no tab makes Substring throw.
					UInt32 seconds = SiteAnalyzer.Utils.DateTime2Time_T(Convert.ToDateTime(myline.Substring(startindex, endindex)));
					writer.Write(seconds);

					/* Data points */
					float val = 0;
					for (int i = 1; i <= NUM_VALS; i++)
					{
						startindex = (endindex + 1);
						endindex = myline.IndexOf('\t', startindex);
						// The last value has no trailing tab, so its field runs to the end of the
						// line.
						if (endindex < 0) //last index, grab rest of string
							endindex = myline.Length;
						// An empty field turns back into the float.MaxValue "no reading" sentinel.
						if (endindex == startindex)
							val = System.Single.MaxValue;
						else
							val = Convert.ToSingle(myline.Substring(startindex, endindex - startindex));
						writer.Write(val);
					}
				}
				else if (myline.StartsWith(",,LogInterval:"))
				{
					/* Log Interval indicator */
					writer.Write(UInt32.MaxValue);
					// Writes an interval record the same size as a data record: marker (4) +
					// interval (4) + five 4-byte zeros (20) = 28.
					int loginterval = Convert.ToInt32(myline.Substring(myline.IndexOf(':') + 1));
					writer.Write(loginterval);
					for (int i = 0; i < 5; i++)
						writer.Write(0.0f);
				}
				//All other myline values considered invalid

				/* Go to next entry */
				myline = reader.ReadLine();
			}

			/* Close up files */
			reader.Close();
			writer.Close();
			romfstream.Close();
			return 0;
		}

		public static bool ToBinary(String fpath)
		{
			/* Convert the files */
			for (int i = 1; i <= NUM_THD_CHANS; i++)
			{
				String fname = "THDV" + i.ToString() + ".log";
				if (FileToBinary(fpath, ref fname) < -1)
					return false;
				fname = "THDI" + i.ToString() + ".log";
				if (FileToBinary(fpath, ref fname) < -1)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Every channel file is split into the same date window. Channels 1 to 6 map to THDV1 to
		/// THDV6 and 7 to 9 map to THDI1 to THDI3. The first negative result is returned at once,
		/// so the remaining channels are not split.
		/// </summary>
		public static Int32 SplitBinaryLogFiles(String srcpath, String destpath, System.DateTime dtstart, System.DateTime dtend)
		{
			for (int i = 1; i <= NUM_THD_CHANS; i++)
			{
				String thdtype = "V" + i.ToString();
				if (i > 6)
					thdtype = "I" + (i - 6).ToString();

				String ifname = "THD" + thdtype + ".lgd";
				int recsize = Marshal.SizeOf(typeof(THDLogEntryType));
				int result = RMSVLogFile.SplitBinaryLogFile(srcpath, destpath, ifname, recsize,
													dtstart, dtend, false, false);
				if (result < 0)
					return result;
			}
			return 0;
		}

		public static Int32 SplitLogFiles(String srcpath, String destpath, System.DateTime dtstart, System.DateTime dtend)
		{
			return SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
		}

	}
}
