/*
 * Converts the RMSC1 to RMSC6 log files between binary .lgd and tab-separated .log text, and cuts
 * the binary files to a date range. After a FileHeader, each binary record is 20 bytes. A record
 * is either a 32-bit timestamp with min, max, average and peak floats, or a UInt32.MaxValue marker
 * with an interval count and 12 padding bytes. float.MaxValue means a missing value and maps to an
 * empty text field in both directions, with ReadValueField parsing each text field. The batch
 * methods ignore a failure on RMSC6.
 */
namespace SitePrep
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.IO;
	using SiteAnalyzer;

	internal class RMSCLogFile
	{
		/// <summary>
		/// Pack = 1 gives 4 + 4 × 4 = 20 bytes, the size passed to the split.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct RMSCLogEntryType
		{
			public uint logdate;
			public float minval;
			public float maxval;
			public float avgval;
			public float peakval;
		}

		public static int FileToASCII(string fpath, ref string fname)
		{
			return FileToASCII(fpath,fpath, ref fname);
		}
		/// <summary>
		/// Adds a backslash to each folder only when one is missing, and replaces fname's last four
		/// characters, so fname returns as the .log name, e.g. "RMSC2.lgd" becomes "RMSC2.log".
		/// Returns -1 if the .lgd is absent, -2 on an open or header failure, and 0 once the stream
		/// is exhausted.
		/// </summary>
		public static int FileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string binfpath = srcpath;
			if (!binfpath.EndsWith("\\"))
			{
				binfpath += "\\";
			}
			binfpath += fname.Substring(0, fname.Length - 4) + ".lgd";
			string ascfpath = dstpath;
			if (!ascfpath.EndsWith("\\"))
			{
				ascfpath += "\\";
			}
			ascfpath += fname.Substring(0, fname.Length - 4) + ".log";
			fname = fname.Substring(0, fname.Length - 4) + ".log";
			if (!File.Exists(binfpath))
			{
				return -1;
			}
			Stream istream = null;
			BinaryReader binReader = null;
			try
			{
				istream = File.Open(binfpath, FileMode.Open, FileAccess.Read, FileShare.Read);
				binReader = new BinaryReader(istream);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + binfpath);
				return -2;
			}

			// get the log file items
			FileHeader fileHeader = new FileHeader();
			if (fileHeader.ReadBinaryHeader(binReader) < 0)
			{
				binReader.Close();
				istream.Close();
				MessageBox.Show("Error reading file: " + binfpath);
				return -2;
			}
			if (fileHeader.WriteASCIIHeader(ascfpath, fname) < 0)
			{
				binReader.Close();
				istream.Close();
				return -2;
			}
			StreamWriter ascwriter = null;
			try
			{
				// Append mode puts the column line and rows after whatever WriteASCIIHeader wrote
				// to the file.
				ascwriter = new StreamWriter(ascfpath, true);
			}
			catch (IOException e)
			{
				binReader.Close();
				istream.Close();
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + ascfpath);
				return -2;
			}
			// write header
			string hdr = ",,Date/Time        \tMin\tMax\tAverage\tPeak\r\n";

			ascwriter.Write(hdr);

			bool eof = false;
			while (eof == false)
			{
				try
				{
					uint uintDateTime = binReader.ReadUInt32();
					// An interval record is the marker, a 4-byte count and 12 skipped bytes, which
					// total 20, the same as a data record.
					if (uintDateTime == UInt32.MaxValue)
					{
						// read log interval
						int n = binReader.ReadInt32();
						binReader.ReadBytes(12);
						ascwriter.Write(",,LogInterval: " + n.ToString() + "\r\n");
					}
					else
					{
						DateTime logDate = Utils.Time_T2DateTime(uintDateTime);
						string dtStr = logDate.ToString("MMM dd, yy HH:mm:ss\t");
						ascwriter.Write(dtStr);

						// read min
						float f;
						f = binReader.ReadSingle();
						// float.MaxValue leaves the field empty but keeps its tab, so later
						// columns stay aligned.
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						ascwriter.Write("\t");

						// read max
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						ascwriter.Write("\t");

						// read average
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						ascwriter.Write("\t");

						// read peak
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						ascwriter.Write("\r\n");
					}
				}
				catch (EndOfStreamException)
				{
					eof = true;
				}
			}
			binReader.Close();
			istream.Close();
			ascwriter.Close();
			return 0;
		}

		/// <summary>
		/// Tries RMSC1 to RMSC6; a -1 (missing file) is always skipped, and a -2 returns false
		/// except for RMSC6, whose result is ignored.
		/// </summary>
		public static bool ToASCII(string fpath)
		{
			// convert .lgd files to .log, return false on error
			for (int i = 1; i <= 6; i++)
			{
				string bfn = "RMSC" + i.ToString() + ".lgd";
				if (FileToASCII(fpath, ref bfn) < -1 && i != 6)
				{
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
		/// Reverses FileToASCII: reads srcpath\name.log and writes dstpath\name.lgd, and fname
		/// returns as the .lgd name. The output file is created before the reader is opened.
		/// </summary>
		public static int FileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string binfpath = dstpath;
			if (!binfpath.EndsWith("\\"))
			{
				binfpath += "\\";
			}
			binfpath += fname.Substring(0, fname.Length - 4) + ".lgd";
			string ascfpath = srcpath;
			if (!ascfpath.EndsWith("\\"))
			{
				ascfpath += "\\";
			}
			ascfpath += fname.Substring(0, fname.Length - 4) + ".log";
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";
			if (!File.Exists(ascfpath))
			{
				return -1;
			}
			FileHeader fileHeader = new FileHeader();
			if (fileHeader.ReadASCIIHeader(ascfpath) < 0)
			{
				return -2;
			}
			Stream ostream = null;
			BinaryWriter binWriter = null;
			try
			{
				// FileMode.Create replaces any existing .lgd at this path.
				ostream = File.Open(binfpath, FileMode.Create, FileAccess.Write, FileShare.Write);
				binWriter = new BinaryWriter(ostream);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to Open file: " + binfpath);
				return -2;
			}
			catch (UnauthorizedAccessException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("You do not have access to file: " + binfpath);
				return -2;
			}

			StreamReader reader = null;
			try
			{
				reader = new StreamReader(ascfpath);
			}
			catch (IOException e)
			{
				binWriter.Close();
				ostream.Close();
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + ascfpath);
				return -2;
			}
			if (fileHeader.WriteBinaryHeader(binWriter) < 0)
			{
				reader.Close();
				binWriter.Close();
				ostream.Close();
				return -2;
			}
			string line;
			line = reader.ReadLine();
			if (line != null)
			{
				line = line.Trim();
			}
			while (line != null)
			{
				// Empty and comma-led lines are skipped, except ,,LogInterval, which is handled
				// below; a header line without a leading comma would be read as a date.
				if ((line != "") && (line.Substring(0, 1) != ","))
				{
					// if not a comment line
					int istart = 0;
					int iend = line.IndexOf('\t');
					// A tab is needed after the date for the values to be read. Once the date is
					// followed by a tab, any value may be empty or cut off by the end of the line,
					// and is then written as float.MaxValue.
					if (iend > 0)
					{
						uint uintTime32 = Utils.DateTime2Time_T(Convert.ToDateTime(line.Substring(istart, iend)));
						binWriter.Write(uintTime32);
						istart = iend + 1;
						float min = ReadValueField(line, ref istart);
						binWriter.Write(min);
						float max = ReadValueField(line, ref istart);
						binWriter.Write(max);
						float avg = ReadValueField(line, ref istart);
						binWriter.Write(avg);
						float peak = ReadValueField(line, ref istart);
						binWriter.Write(peak);
					}
					else
					{
						// With no tab at all, the whole line is the date and all four values are
						// stored as float.MaxValue.
						uint uintTime32 = Utils.DateTime2Time_T(Convert.ToDateTime(line.Substring(istart, line.Length)));
						binWriter.Write(uintTime32);
						binWriter.Write(float.MaxValue);
						binWriter.Write(float.MaxValue);
						binWriter.Write(float.MaxValue);
						binWriter.Write(float.MaxValue);
					}
				}
				else if (line.StartsWith(",,LogInterval:"))
				{
					// Rebuilds the 20-byte interval record from the marker, the count parsed after
					// the colon, and three zero floats as padding.
					binWriter.Write(UInt32.MaxValue);
					int n = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
					binWriter.Write(n);
					binWriter.Write((float)0.0);
					binWriter.Write((float)0.0);
					binWriter.Write((float)0.0);
				}
				line = reader.ReadLine();
				if (line != null)
				{
					line = line.Trim();
				}
			}
			reader.Close();
			binWriter.Close();
			ostream.Close();
			return 0;
		}

		/// <summary>
		/// Reads the field from istart to the next tab or the line end, trims it, and moves istart
		/// past the tab; an empty field gives float.MaxValue and a non-numeric one throws from
		/// Convert.ToSingle. Once the line end is passed, istart becomes Length + 1, so every later
		/// call also returns float.MaxValue. Example: "d\t1\t2" yields 1, then 2, then
		/// float.MaxValue twice.
		/// </summary>
		private static float ReadValueField(string line, ref int istart)
		{
			if (istart >= line.Length)
			{
				istart = line.Length + 1;
				return float.MaxValue;
			}
			int iend = line.IndexOf('\t', istart);
			if (iend < 0)
			{
				iend = line.Length;
			}
			string s = line.Substring(istart, iend - istart).Trim();
			istart = iend + 1;
			return s == "" ? float.MaxValue : Convert.ToSingle(s);
		}

		/// <summary>
		/// Same loop and RMSC6 exception as ToASCII.
		/// </summary>
		public static bool ToBinary(string fpath)
		{
			// convert .log files to .lgd, return false on error
			for (int i = 1; i <= 6; i++)
			{
				string fname = "RMSC" + i.ToString() + ".log";
				if (FileToBinary(fpath, ref fname) < -1 && i != 6)
				{
					return false;
				}
			}
			return true;
		}

		public static int SplitBinaryLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			for (int i = 1; i <= 6; i++)
			{
				string fname = "RMSC" + i.ToString() + ".lgd";
				int wSize = Marshal.SizeOf(typeof(RMSCLogFile.RMSCLogEntryType));
				// The last argument is true here, while the PA and Power splits pass false.
				int rslt =  RMSVLogFile.SplitBinaryLogFile(srcpath, destpath, fname, wSize, dtstart, dtend, false, true);
				if (rslt < 0)
				{
					return rslt;
				}
			}
			return 0;
		}
		/// <summary>
		/// Delegates to SplitBinaryLogFiles.
		/// </summary>
		public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			return RMSCLogFile.SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
		}
	}
}
