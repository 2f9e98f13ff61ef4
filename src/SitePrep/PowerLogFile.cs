/*
 * Converts the PowerC1 to PowerC9 log files between binary .lgd and tab-separated .log text, and
 * cuts the binary files to a date range. After a FileHeader, each binary record is 52 bytes. A
 * record is either a 32-bit timestamp with twelve floats, laid out as min, max and average for the
 * VA, W, Var and PF columns, or a UInt32.MaxValue marker with an interval count padded to the same
 * length. In both directions float.MaxValue stands for a missing value and an empty text field.
 * The text-to-binary direction writes data rows only.
 */
namespace SitePrep
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.IO;
	using SiteAnalyzer;

	internal class PowerLogFile
	{
		/// <summary>
		/// The array must be marshalled as 12 inline floats, so Marshal.SizeOf yields 4 + 12 × 4 =
		/// 52.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct PowerLogEntryType
		{
			public uint logdate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
			public float[] harms;
		}

		public static int FileToASCII(string fpath, ref string fname)
		{
			return FileToASCII(fpath,fpath, ref fname);
		}
		/// <summary>
		/// Joins each folder and file name with a backslash, without checking for one already
		/// present, and swaps fname's last four characters for the new extension; fname returns as
		/// the .log name whatever the result. Returns -1 if the .lgd is missing, -2 on an open or
		/// header failure, and 0 otherwise.
		/// </summary>
		public static int FileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string ascfpath = dstpath + "\\" + fname.Substring(0, fname.Length - 4) + ".log";
			string binfpath = srcpath + "\\" + fname.Substring(0, fname.Length - 4) + ".lgd";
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
			// The writer below opens in append mode, so the column line and data follow the header
			// written here.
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
			string hdr = ",,Date/Time        " +
				"\tVA Min\tVA Max\tVA Avg" +
				"\tW Min\tW Max\tW Avg" +
				"\tVar Min\tVar Max\tVar Avg" +
				"\tPF Min\tPF Max\tPF Avg\r\n";
			ascwriter.Write(hdr);

			bool eof = false;
			while (eof == false)
			{
				try
				{
					uint uintDateTime = binReader.ReadUInt32();
					// An interval record is the marker, a 4-byte count and 44 skipped bytes, which
					// add up to 52, the size of a data record.
					if (uintDateTime == UInt32.MaxValue)
					{
						// read log interval
						int n = binReader.ReadInt32();
						binReader.ReadBytes(44);
						ascwriter.Write(",,LogInterval: " + n.ToString() + "\r\n");
					}
					else
					{
						DateTime logDate = Utils.Time_T2DateTime(uintDateTime);
						// The format ends in a tab so the date stands in its own column.
						string dtStr = logDate.ToString("MMM dd, yy HH:mm:ss\t");
						ascwriter.Write(dtStr);

						// read VA Min
						float f;
						f = binReader.ReadSingle();
						// Only float.MaxValue blanks a field here; the "0" format rounds the VA, W
						// and Var values to whole numbers.
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read VA Max
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read VA Avg
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read W Min
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read W Max
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read W Avg
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read var Min
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read var Max
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read var Avg
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0"));
						}
						ascwriter.Write("\t");

						// read PF Min
						f = binReader.ReadSingle();
						// The PF columns keep three decimals, unlike the whole-number columns
						// before them.
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						ascwriter.Write("\t");

						// read PF Max
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						ascwriter.Write("\t");

						// read PF Avg
						f = binReader.ReadSingle();
						if (f != float.MaxValue)
						{
							ascwriter.Write(f.ToString("0.000"));
						}
						// The last field ends the row with CRLF instead of a tab, matching the
						// column line.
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
		/// Tries PowerC1 to PowerC9; a missing file (-1) is skipped, and the first -2 returns
		/// false.
		/// </summary>
		public static bool ToASCII(string fpath)
		{
			// convert .lgd files to .log, return false on error
			for (int i = 1; i <= 9; i++)
			{
				string bfn = "PowerC" + i.ToString() + ".lgd";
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
		/// with fname coming back as the .lgd name. ReadASCIIHeader is handed the path, and the
		/// reader then starts again at the top of the file.
		/// </summary>
		public static int FileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string ascfpath = srcpath + "\\" + fname.Substring(0, fname.Length - 4) + ".log";
			string binfpath = dstpath + "\\" + fname.Substring(0, fname.Length - 4) + ".lgd";
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";
			if (!File.Exists(ascfpath))
			{
				return -1;
			}
			StreamReader reader = null;
			FileHeader fileHeader = new FileHeader();
			if (fileHeader.ReadASCIIHeader(ascfpath) < 0)
			{
				return -2;
			}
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
			BinaryWriter binWriter = null;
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
				// Every non-empty line that does not start with a comma is treated as a data row;
				// comma lines, ,,LogInterval among them, are not written to the binary file.
				if ((line != "") && (line.Substring(0, 1) != ","))
				{
					// if not a comment line
					int istart = 0;
					// Each step takes the text from istart up to the next tab, so the first eleven
					// values each need a tab after them; only the PF Avg step falls back to the
					// end of the line.
					int iend = line.IndexOf('\t');
					uint uintTime32 = Utils.DateTime2Time_T(Convert.ToDateTime(line.Substring(istart, iend)));
					binWriter.Write(uintTime32);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float Va_Min = float.MaxValue;
					// An empty field (the next tab sits right at istart) stays float.MaxValue,
					// which FileToASCII prints as an empty field again. Example: "d\t100\t\t..."
					// gives a VA Min of 100 and a VA Max of float.MaxValue.
					if (iend != istart)
					{
						Va_Min = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(Va_Min);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float Va_Max = float.MaxValue;
					if (iend != istart)
					{
						Va_Max = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(Va_Max);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float Va_Avg = float.MaxValue;
					if (iend != istart)
					{
						Va_Avg = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(Va_Avg);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float W_Min = float.MaxValue;
					if (iend != istart)
					{
						W_Min = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(W_Min);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float W_Max = float.MaxValue;
					if (iend != istart)
					{
						W_Max = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(W_Max);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float W_Avg = float.MaxValue;
					if (iend != istart)
					{
						W_Avg = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(W_Avg);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float Var_Min = float.MaxValue;
					if (iend != istart)
					{
						Var_Min = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(Var_Min);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float Var_Max = float.MaxValue;
					if (iend != istart)
					{
						Var_Max = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(Var_Max);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float Var_Avg = float.MaxValue;
					if (iend != istart)
					{
						Var_Avg = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(Var_Avg);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float PF_Min = float.MaxValue;
					if (iend != istart)
					{
						PF_Min = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(PF_Min);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					float PF_Max = float.MaxValue;
					if (iend != istart)
					{
						PF_Max = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(PF_Max);

					istart = iend + 1;
					iend = line.IndexOf('\t', istart);
					// The last field has no tab after it, so the end of the line closes it.
					if (iend < 0)
					{
						iend = line.Length;
					}
					float PF_Avg = float.MaxValue;
					if (iend != istart)
					{
						PF_Avg = Convert.ToSingle(line.Substring(istart, iend - istart));
					}
					binWriter.Write(PF_Avg);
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
		/// Same loop and error rule as ToASCII, over PowerC1 to PowerC9.
		/// </summary>
		public static bool ToBinary(string fpath)
		{
			// convert .log files to .lgd, return false on error
			for (int i = 1; i <= 9; i++)
			{
				string fname = "PowerC" + i.ToString() + ".log";
				if (FileToBinary(fpath, ref fname) < -1)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Splits PowerC1 to PowerC9 with the 52-byte record size.
		/// </summary>
		public static int SplitBinaryLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			for (int i = 1; i <= 9; i++)
			{
				string fname = "PowerC" + i.ToString() + ".lgd";
				// 52 bytes, from the marshalled 12-float array.
				int wSize = Marshal.SizeOf(typeof(PowerLogFile.PowerLogEntryType));
				int rslt =  RMSVLogFile.SplitBinaryLogFile(srcpath, destpath, fname, wSize, dtstart, dtend, false, false);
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
			return PowerLogFile.SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
		}
	}
}
