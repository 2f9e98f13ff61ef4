/*
 * Converts harmonics logs, one file per channel, between binary and tab-separated text, and splits
 * them by time range. A binary file is the 80-byte FileHeader followed directly by 132-byte
 * records, with no extra word in between. Each record is either a uint time stamp with 32 floats
 * (DC, the fundamental, then harmonics 2 to 31) or a uint.MaxValue marker with an Int32 log
 * interval and padding. ToASCII and ToBinary run the per-file converters over voltage and current
 * channels 1 to 9, and SplitBinaryLogFiles hands files to RMSVLogFile one at a time.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SiteAnalyzer;

namespace SitePrep
{
    internal class HarmonicsLogFile
	{
		public const int NumHarmChans = 9;

		public const int NumHarms = 32;

		/// <summary>
		/// A 4-byte time stamp plus 32 four-byte floats, equal to Marshal.SizeOf of
		/// HarmonicsLogEntryType with Pack = 1.
		/// </summary>
		public const int LOG_ENTRY_SIZE = 132;

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct HarmonicsLogEntryType
		{
			public uint logdate;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public float[] harms;
		}

		public static int FileToASCII(string fpath, ref string fname)
		{
			return FileToASCII(fpath, fpath, ref fname);
		}

		/// <summary>
		/// Joins the folder and name with a backslash without checking how the folder ends. Returns
		/// -1 for a missing source, -2 for open, read or header-write failures, and 0 on success.
		/// fname's last four characters become ".log" and are returned through ref whether or not
		/// the conversion succeeds.
		/// </summary>
		public static int FileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string text = dstpath + @"\" + fname.Substring(0, fname.Length - 4) + ".log";
			string text2 = srcpath + @"\" + fname.Substring(0, fname.Length - 4) + ".lgd";
			fname = fname.Substring(0, fname.Length - 4) + ".log";
			if (!File.Exists(text2))
			{
				return -1;
			}
			Stream stream = null;
			BinaryReader binaryReader = null;
			try
			{
				stream = File.Open(text2, FileMode.Open, FileAccess.Read, FileShare.Read);
				binaryReader = new BinaryReader(stream);
			}
			catch (IOException ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show("Unable to open file: " + text2);
				return -2;
			}
			FileHeader fileHeader = new FileHeader();
			if (fileHeader.ReadBinaryHeader(binaryReader) < 0)
			{
				binaryReader.Close();
				stream.Close();
				MessageBox.Show("Error reading file: " + text2);
				return -2;
			}
			// WriteASCIIHeader creates the output file and writes the header, so the writer below
			// appends after it.
			if (fileHeader.WriteASCIIHeader(text, fname) < 0)
			{
				binaryReader.Close();
				stream.Close();
				return -2;
			}
			StreamWriter streamWriter = null;
			try
			{
				streamWriter = new StreamWriter(text, true);
			}
			catch (IOException ex2)
			{
				binaryReader.Close();
				stream.Close();
				Console.WriteLine(ex2);
				MessageBox.Show("Unable to open file: " + text);
				return -2;
			}
			// The titles DC, Fund, then 2 to 31 make 32 columns, one per float in a record.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(",,Date/Time        \tDC\tFund");
			for (int i = 2; i < 32; i++)
			{
				stringBuilder.Append("\t" + i.ToString());
			}
			stringBuilder.Append("\r\n");
			streamWriter.Write(stringBuilder.ToString());
			bool flag = false;
			while (!flag)
			{
				try
				{
					uint num = binaryReader.ReadUInt32();
					// An interval record: keep the Int32 and skip the other 124 bytes of the
					// 132-byte record.
					if (num == 4294967295u)
					{
						int value = binaryReader.ReadInt32();
						binaryReader.ReadBytes(124);
						streamWriter.Write(",,LogInterval: " + value.ToString() + "\r\n");
					}
					else
					{
						DateTime dateTime = SiteAnalyzer.Utils.Time_T2DateTime(num);
						string value2 = dateTime.ToString("MMM dd, yy HH:mm:ss");
						streamWriter.Write(value2);
						for (int j = 0; j < 32; j++)
						{
							float value3 = binaryReader.ReadSingle();
							// The tab is a literal in the format string, so 1.234 is written as a
							// tab followed by "1.23".
							streamWriter.Write(value3.ToString("\t0.00"));
						}
						streamWriter.Write("\r\n");
					}
				}
				catch (EndOfStreamException)
				{
					flag = true;
				}
			}
			binaryReader.Close();
			stream.Close();
			streamWriter.Close();
			return 0;
		}

        /// <summary>
        /// Converts HarmonicsV1 to V9 and HarmonicsI1 to I9 in fpath. Missing files (-1) are passed
        /// over, but the first -2 returns false and leaves the remaining files unconverted.
        /// </summary>
        public static bool ToASCII(string fpath)
        {
            for (int i = 1; i <= 9; i++)
            {
                string fname = "HarmonicsV" + i.ToString() + ".lgd";
                if (HarmonicsLogFile.FileToASCII(fpath, ref fname) < -1)
                {
                    return false;
                }
                fname = "HarmonicsI" + i.ToString() + ".lgd";
                if (HarmonicsLogFile.FileToASCII(fpath, ref fname) < -1)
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
		/// ReadASCIIHeader parses the header on its own, and the body is then reread from the top,
		/// skipping blank and comma lines. The output is created or truncated, and the records
		/// follow the header directly.
		/// </summary>
		public static int FileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string text = srcpath + @"\" + fname.Substring(0, fname.Length - 4) + ".log";
			string text2 = dstpath + @"\" + fname.Substring(0, fname.Length - 4) + ".lgd";
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";
			if (!File.Exists(text))
			{
				return -1;
			}
			StreamReader streamReader = null;
			FileHeader fileHeader = new FileHeader();
			if (fileHeader.ReadASCIIHeader(text) < 0)
			{
				return -2;
			}
			try
			{
				streamReader = new StreamReader(text);
			}
			catch (IOException ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show("Unable to open file: " + text);
				return -2;
			}
			Stream stream = null;
			BinaryWriter binaryWriter = null;
			try
			{
				stream = File.Open(text2, FileMode.Create, FileAccess.Write, FileShare.Write);
				binaryWriter = new BinaryWriter(stream);
			}
			catch (IOException ex2)
			{
				streamReader.Close();
				Console.WriteLine(ex2);
				MessageBox.Show("Unable to Open file: " + text2);
				return -2;
			}
			catch (UnauthorizedAccessException ex3)
			{
				streamReader.Close();
				Console.WriteLine(ex3);
				MessageBox.Show("You do not have access to file: " + text2);
				return -2;
			}
			if (fileHeader.WriteBinaryHeader(binaryWriter) < 0)
			{
				streamReader.Close();
				binaryWriter.Close();
				stream.Close();
				return -2;
			}
			string text3 = streamReader.ReadLine();
			if (text3 != null)
			{
				text3 = text3.Trim();
			}
			while (text3 != null)
			{
				// A data line holds the time stamp up to the first tab, then 32 floats; the last
				// field runs to the end of the trimmed line.
				if (text3 != "" && text3.Substring(0, 1) != ",")
				{
					int num = 0;
					int num2 = text3.IndexOf('\t');
					uint value = SiteAnalyzer.Utils.DateTime2Time_T(Convert.ToDateTime(text3.Substring(num, num2)));
					binaryWriter.Write(value);
					float value2 = 0f;
					for (int i = 1; i <= 32; i++)
					{
						num = num2 + 1;
						num2 = text3.IndexOf('\t', num);
						if (num2 < 0)
						{
							num2 = text3.Length;
						}
						value2 = Convert.ToSingle(text3.Substring(num, num2 - num));
						binaryWriter.Write(value2);
					}
				}
				else if (text3.StartsWith(",,LogInterval:"))
				{
					// An interval line becomes a full 132-byte record: the marker, the interval,
					// then 31 zero floats.
					binaryWriter.Write(4294967295u);
					int num3 = Convert.ToInt32(text3.Substring(text3.IndexOf(':') + 1));
					binaryWriter.Write(num3);
					for (int j = 0; j < 31; j++)
					{
						binaryWriter.Write(0f);
					}
				}
				text3 = streamReader.ReadLine();
				if (text3 != null)
				{
					text3 = text3.Trim();
				}
			}
			streamReader.Close();
			binaryWriter.Close();
			stream.Close();
			return 0;
		}

        /// <summary>
        /// Same file sequence and stopping rule as ToASCII, applied to the .log names.
        /// </summary>
        public static bool ToBinary(string fpath)
        {
            int i;

            for (i = 1; 9 >= i; ++i)
            {
                int num;
                string fname;

                fname = "HarmonicsV" + i.ToString() + ".log";
                num = HarmonicsLogFile.FileToBinary(fpath, ref fname);
                if (-1 > num)
                {
                    return false;
                }

                fname = "HarmonicsI" + i.ToString() + ".log";
                num = HarmonicsLogFile.FileToBinary(fpath, ref fname);
                if (-1 > num)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Splits nine files: i from 1 to 6 names HarmonicsV1 to V6, and i from 7 to 9 names
        /// HarmonicsI1 to I3. Returns the first negative result from RMSVLogFile.SplitBinaryLogFile
        /// at once.
        /// </summary>
        public static int SplitBinaryLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
        {
            for (int i = 1; i <= 9; i++)
            {
                string text = "V" + i.ToString();
                if (i > 6)
                {
                    text = "I" + (i - 6).ToString();
                }
                string text2 = "Harmonics" + text + ".lgd";
                int num = Marshal.SizeOf(typeof(HarmonicsLogFile.HarmonicsLogEntryType));

                int num2 = RMSVLogFile.SplitBinaryLogFile(srcpath, destpath, text2, num, dtstart, dtend, false, false);
                if (num2 < 0)
                {
                    return num2;
                }
            }
            return 0;
        }

		public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			return HarmonicsLogFile.SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
		}
	}
}
