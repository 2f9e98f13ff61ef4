/*
 * Converts numbered PA log files between a binary .lgd form and a tab-separated .log text form,
 * and cuts the binary files to a date range. After a FileHeader, each .lgd holds 16-byte records.
 * A record is either a 32-bit timestamp with three floats, or a UInt32.MaxValue marker carrying a
 * log-interval count padded to the same size. FileToASCII and FileToBinary mirror each other. A
 * NaN or float.MaxValue value becomes an empty text field, and an empty text field becomes NaN.
 * The batch methods treat only results below -1 as errors, so a missing file (-1) is skipped.
 */
namespace SitePrep
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.IO;
	using SiteAnalyzer;

	internal class PALogFile
	{
		/// <summary>
		/// The layout is packed with no padding, so Marshal.SizeOf gives 4 + 3 × 4 = 16 bytes, the
		/// record size SplitBinaryLogFiles passes on.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct PhaseAngleLogEntryType
		{
			public uint logdate;
			public float minval;
			public float maxval;
			public float avgval;
		}
		/// <summary>
		/// Equals the struct size. The interval record read in FileToASCII is also 16 bytes: a
		/// 4-byte marker, a 4-byte count and 8 skipped bytes.
		/// </summary>
		public const int LOG_ENTRY_SIZE = 16;

		/// <summary>
		/// Converts in place, with the same folder as source and destination.
		/// </summary>
		public static int FileToASCII(string fpath, ref string fname)
		{
			return FileToASCII(fpath,fpath, ref fname);
		}
		/// <summary>
		/// Builds the .lgd input path and .log output path by swapping fname's last four characters
		/// for the extension, adding a backslash to each folder only if it lacks one; fname must be
		/// at least four characters long. On return fname holds the .log name even when the method
		/// fails, e.g. "PA3.lgd" becomes "PA3.log". Returns -1 if the .lgd is absent, -2 on an open
		/// or header failure, and 0 once the whole stream is read.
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

			FileHeader fileHeader = new FileHeader();
			if (fileHeader.ReadBinaryHeader(binReader) < 0)
			{
				binReader.Close();
				istream.Close();
				MessageBox.Show("Error reading file: " + binfpath);
				return -2;
			}
			// The header is written to the .log file first; the writer below opens in append mode,
			// so the column line and rows land after it.
			if (fileHeader.WriteASCIIHeader(ascfpath, fname) < 0)
			{
				binReader.Close();
				istream.Close();
				return -2;
			}
			StreamWriter ascwriter = null;
			try
			{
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
			string hdr = ",,Date/Time        \tMin\tMax\tAverage\r\n";

			ascwriter.Write(hdr);

			// Records are read until ReadUInt32 or ReadSingle runs out of bytes; the
			// EndOfStreamException is the only way out of this loop.
			bool eof = false;
			while (eof == false)
			{
				try
				{
					uint uintDateTime = binReader.ReadUInt32();
					// A timestamp of UInt32.MaxValue marks an interval record, whose 4-byte count
					// plus 8 padding bytes keep it at 16 bytes like a data record.
					if (uintDateTime == UInt32.MaxValue)
					{
						// read log interval
						int n = binReader.ReadInt32();
						binReader.ReadBytes(8);
						ascwriter.Write(",,LogInterval: " + n.ToString() + "\r\n");
					}
					else
					{
						DateTime logDate = Utils.Time_T2DateTime(uintDateTime);
						// The trailing tab in the format string separates the date from the Min
						// column.
						string dtStr = logDate.ToString("MMM dd, yy HH:mm:ss\t");
						ascwriter.Write(dtStr);

						// read min
						float f;
						f = binReader.ReadSingle();
						// NaN and float.MaxValue both mean no value; the field is left empty but
						// its tab is still written, so later columns stay aligned.
						if (!Single.IsNaN(f) && f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						ascwriter.Write("\t");

						// read max
						f = binReader.ReadSingle();
						if (!Single.IsNaN(f) && f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						ascwriter.Write("\t");

						// read average
						f = binReader.ReadSingle();
						if (!Single.IsNaN(f) && f != float.MaxValue)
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
		/// Tries PA1 to PA9; a -1 (file absent) is passed over, and the first -2 stops the loop
		/// with false.
		/// </summary>
		public static bool ToASCII(string fpath)
		{
			// convert .lgd files to .log, return false on error
			for (int i = 1; i <= 9; i++)
			{
				string bfn = "PA" + i.ToString() + ".lgd";
				if (FileToASCII(fpath, ref bfn) < -1)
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
		/// Reverses FileToASCII: reads srcpath\name.log and creates or overwrites dstpath\name.lgd,
		/// and fname comes back with the .lgd extension. ReadASCIIHeader is handed the path, and a
		/// separate reader then goes over the file again from the top.
		/// </summary>
		public static int FileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string ascfpath = srcpath;
			if (!ascfpath.EndsWith("\\"))
			{
				ascfpath += "\\";
			}
			ascfpath += fname.Substring(0, fname.Length - 4) + ".log";
			string binfpath = dstpath;
			if (!binfpath.EndsWith("\\"))
			{
				binfpath += "\\";
			}
			binfpath += fname.Substring(0, fname.Length - 4) + ".lgd";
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
			StreamReader reader = null;
			try
			{
				reader = new StreamReader(ascfpath);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + ascfpath);
				return -2;
			}

			Stream ostream = null;
			BinaryWriter binWriter;
			try
			{
				ostream = File.Open(binfpath, FileMode.Create, FileAccess.Write, FileShare.Write);
				binWriter = new BinaryWriter(ostream);
			}
			catch (IOException e)
			{
				reader.Close();
				Console.WriteLine(e);
				MessageBox.Show("Unable to Open file: " + binfpath);
				return -2;
			}
			catch (UnauthorizedAccessException e)
			{
				reader.Close();
				Console.WriteLine(e);
				MessageBox.Show("You do not have access to file: " + binfpath);
				return -2;
			}
			if (fileHeader.WriteBinaryHeader(binWriter) < 0)
			{
				binWriter.Close();
				ostream.Close();
				reader.Close();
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
				// Empty lines and comma-led lines are skipped, so any header line without a
				// leading comma would be parsed as a data row; the only comma line turned back
				// into binary is ,,LogInterval.
				if ((line != "") && (line.Substring(0, 1) != ","))
				{
					// if not a comment line
					int istart = 0;
					int iend = line.IndexOf('\t');
					if (iend < 0)
					{
						iend = line.Length;
					}
					// With no tab, the whole line is taken as the date, and min, max and avg stay
					// NaN.
					uint uintTime32 = Utils.DateTime2Time_T(Convert.ToDateTime(line.Substring(istart, iend)));
					binWriter.Write(uintTime32);

					float min = float.NaN;
					float max = float.NaN;
					float avg = float.NaN;
					if (iend < line.Length)
					{
						istart = iend + 1;
						iend = line.IndexOf('\t', istart);
						// Once a tab follows the date, empty or missing fields stay NaN, and every
						// other field must parse as a number. Malformed fields throw, and nothing
						// here catches that.
						if (iend < 0)
						{
							iend = line.Length;
						}
						if (iend > istart)
						{
							min = Convert.ToSingle(line.Substring(istart, iend - istart));
						}
						// Math.Min caps istart at line.Length, which is still a valid start for
						// IndexOf. Example: "d\t1.5\t\t2.0" gives min 1.5, max NaN (the next tab
						// sits at istart) and avg 2.0, while "d\t1.5" gives NaN for max and avg.
						istart = Math.Min(iend + 1, line.Length);
						iend = line.IndexOf('\t', istart);
						if (iend < 0)
						{
							iend = line.Length;
						}
						if (iend > istart)
						{
							max = Convert.ToSingle(line.Substring(istart, iend - istart));
						}
						istart = Math.Min(iend + 1, line.Length);
						iend = line.IndexOf('\t', istart);
						if (iend < 0)
						{
							iend = line.Length;
						}
						if (iend > istart)
						{
							avg = Convert.ToSingle(line.Substring(istart, iend - istart));
						}
					}
					binWriter.Write(min);
					binWriter.Write(max);
					binWriter.Write(avg);
				}
				else if (line.StartsWith(",,LogInterval:"))
				{
					// Rebuilds the 16-byte interval record from the marker, the count parsed after
					// the colon, and two zero floats as padding.
					binWriter.Write(UInt32.MaxValue);
					int n = Convert.ToInt32(line.Substring(line.IndexOf(':') + 1));
					binWriter.Write(n);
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
		/// Tries PA1 to PA10; as in ToASCII, only results below -1 stop the loop.
		/// </summary>
		public static bool ToBinary(string fpath)
		{
			// convert .log files to .lgd, return false on error
			for (int i = 1; i <= 10; i++)
			{
				string fname = "PA" + i.ToString() + ".log";
				if (FileToBinary(fpath, ref fname) < -1)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Cuts PA1 to PA9, the files the Phase Angle view reads, down to the date range, passing the
		/// record size from the struct. The first negative result from RMSVLogFile.SplitBinaryLogFile
		/// stops the run and is returned.
		/// </summary>
		public static int SplitBinaryLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			for (int i = 1; i <= 9; i++)
			{
				string fname = "PA" + i.ToString() + ".lgd";
				// Pack = 1 makes this 16 bytes.
				int wSize = Marshal.SizeOf(typeof(PALogFile.PhaseAngleLogEntryType));
				int rslt =  RMSVLogFile.SplitBinaryLogFile(srcpath, destpath, fname, wSize, dtstart, dtend, false, false);
				if (rslt < 0)
				{
					return rslt;
				}
			}
			return 0;
		}
		/// <summary>
		/// Delegates to SplitBinaryLogFiles, so only the binary files are split.
		/// </summary>
		public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			return PALogFile.SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
		}
	}
}
