/*
 * Converts high-temperature peripheral logs between binary and text and splits them by time range.
 * It handles every file in a folder whose name starts with "perht". A binary file holds the
 * 80-byte FileHeader, an Int32 note flag, and a 32-byte note when the flag is positive. Then come
 * 8-byte records: each is a uint time stamp with one float temperature, or a uint.MaxValue marker
 * with an Int32 log interval. ToASCII and ToBinary scan the folder through PeriphToASCII and
 * PeriphToBinary, and SplitLogFiles passes each binary file to TempHumLogFile.SplitPerLogFile.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SiteAnalyzer;
using System.Runtime.InteropServices;

namespace SitePrep
{
    internal class HighTempLogFile
    {
        public static int FileToASCII(string fpath, ref string fname)
		{
			return HighTempLogFile.FileToASCII(fpath, fpath, ref fname);
		}

		/// <summary>
		/// Returns -1 for a missing source, -2 after a message box on failure, and 0 on success;
		/// fname gets a ".log" extension through ref. A backslash is appended to each folder only
		/// when it is absent.
		/// </summary>
		public static int FileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string text = srcpath;
			if (!text.EndsWith("\\"))
			{
				text += "\\";
			}
			text = text + fname.Substring(0, fname.Length - 4) + ".lgd";
			string text2 = dstpath;
			if (!text2.EndsWith("\\"))
			{
				text2 += "\\";
			}
			text2 = text2 + fname.Substring(0, fname.Length - 4) + ".log";
			fname = fname.Substring(0, fname.Length - 4) + ".log";
			Stream stream = null;
			BinaryReader binaryReader = null;
			if (!File.Exists(text))
			{
				return -1;
			}
			try
			{
				stream = File.Open(text, FileMode.Open, FileAccess.Read, FileShare.Read);
				binaryReader = new BinaryReader(stream);
			}
			catch (IOException ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show("Unable to open file: " + text);
				return -2;
			}
			if (binaryReader != null)
			{
				FileHeader fileHeader = new FileHeader();
				if (fileHeader.ReadBinaryHeader(binaryReader) < 0)
				{
					binaryReader.Close();
					stream.Close();
					MessageBox.Show("Error reading file: " + text);
					return -2;
				}
				if (fileHeader.WriteASCIIHeader(text2, fname) < 0)
				{
					binaryReader.Close();
					stream.Close();
					return -2;
				}
				// A positive note flag means 32 note bytes follow. Zero or a negative flag means
				// the records start next, and the ",,Note:" line is written empty.
				int num = binaryReader.ReadInt32();
				string text3 = "";
				if (num > 0)
				{
					byte[] buffer = new byte[32];
					buffer = binaryReader.ReadBytes(buffer.Length);
					text3 = Utils.ByteArrayToString(buffer);
				}
				StreamWriter streamWriter = null;
				try
				{
					streamWriter = new StreamWriter(text2, true);
				}
				catch (IOException ex2)
				{
					binaryReader.Close();
					stream.Close();
					Console.WriteLine(ex2);
					MessageBox.Show("Unable to open file: " + text2);
					return -2;
				}
				// WriteASCIIHeader emits no note, so it is written here, before the column titles,
				// where ReadASCIIHeader can find it.
				streamWriter.Write(",,Note: " + text3 + "\r\n");
				streamWriter.Write(",,Date/Time        \tTemp\r\n");
				bool flag = false;
				while (!flag)
				{
					try
					{
						uint value = binaryReader.ReadUInt32();
						// Interval records are 8 bytes, the same as data records, so only the
						// Int32 follows the marker and nothing is skipped.
						if (value == 4294967295u)
						{
							int value2 = binaryReader.ReadInt32();
							streamWriter.Write(",,LogInterval: " + value2.ToString() + "\r\n");
						}
						else
						{
							DateTime dateTime = SiteAnalyzer.Utils.Time_T2DateTime(value);
							// The tab after the time is a literal in the date format, and the CR
							// LF is a literal in the number format, so each record forms one line
							// ending in a value such as "23.50".
							string text4 = dateTime.ToString("MMM dd, yy HH:mm:ss\t");
							streamWriter.Write(text4);
							float num2 = binaryReader.ReadSingle();
							// NaN and float.MaxValue are both written as 0.00.
							if (float.IsNaN(num2) || num2 == 3.40282347E+38f)
							{
								num2 = 0f;
							}
							streamWriter.Write(num2.ToString("0.00\r\n"));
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
			return -2;
		}

        public static bool ToASCII(string fpath)
        {
            return HighTempLogFile.PeriphToASCII(fpath);
        }

        /// <summary>
        /// Converts each file in destpath whose name, ignoring case, starts with "perht" and ends
        /// with the letters "log". Returns false at the first negative result, -1 included, leaving
        /// later files unconverted.
        /// </summary>
        public static bool PeriphToBinary(string destpath)
        {
            foreach (string fpath in Directory.GetFiles(destpath))
            {
                string text = Path.GetFileName(fpath);
                if (text.ToLower().StartsWith("perht") && text.ToLower().EndsWith("log"))
                {
                    if (FileToBinary(destpath, ref text) < 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same scan for names ending in "lgd", with output written into the same folder.
        /// </summary>
        public static bool PeriphToASCII(string destpath)
        {
            foreach (string fpath in Directory.GetFiles(destpath))
            {
                string text = Path.GetFileName(fpath);
                if (text.ToLower().StartsWith("perht") && text.ToLower().EndsWith("lgd"))
                {
                    if (FileToASCII(destpath, ref text) < 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static int FileToBinary(string fpath, ref string fname)
        {
            return HighTempLogFile.FileToBinary(fpath, fpath, ref fname);
        }

        /// <summary>
        /// ReadASCIIHeader parses the header on its own, and the body is then reread from the top,
        /// skipping blank and comma lines. The output is created or truncated.
        /// </summary>
        public static int FileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string text = srcpath;
			if (!text.EndsWith("\\"))
			{
				text += "\\";
			}
			text = text + fname.Substring(0, fname.Length - 4) + ".log";
			string text2 = dstpath;
			if (!text2.EndsWith("\\"))
			{
				text2 += "\\";
			}
			text2 = text2 + fname.Substring(0, fname.Length - 4) + ".lgd";
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";
			if (!File.Exists(text))
			{
				return -1;
			}
			StreamReader streamReader = null;
			FileHeader fileHeader = new FileHeader();
			Stream stream = null;
			BinaryWriter binaryWriter = null;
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
				MessageBox.Show("Unable to Open file: " + text);
				return -2;
			}
			if (streamReader != null)
			{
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
				// Writes a note flag of 0, so no note block follows and a note read into
				// m_PeriphNote does not reach the binary file.
				binaryWriter.Write(0);
				string text3 = streamReader.ReadLine();
				if (text3 != null)
				{
					text3 = text3.Trim();
				}
				while (text3 != null)
				{
					// A data line holds the time stamp up to the first tab, then one float up to
					// the next tab or the end of the line. Any further columns are ignored.
					if (text3 != "" && text3.Substring(0, 1) != ",")
					{
						int num = 0;
						int num2 = text3.IndexOf('\t');
						uint value = SiteAnalyzer.Utils.DateTime2Time_T(Convert.ToDateTime(text3.Substring(num, num2)));
						binaryWriter.Write(value);
						num = num2 + 1;
						num2 = text3.IndexOf('\t', num);
						if (num2 < 0)
						{
							num2 = text3.Length;
						}
						float value2 = Convert.ToSingle(text3.Substring(num, num2 - num));
						binaryWriter.Write(value2);
					}
					else if (text3.StartsWith(",,LogInterval:"))
					{
						// An interval line becomes the marker plus the Int32, with no padding,
						// which matches the 8-byte record size.
						binaryWriter.Write(4294967295u);
						int num3 = Convert.ToInt32(text3.Substring(text3.IndexOf(':') + 1));
						binaryWriter.Write(num3);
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
			return -2;
		}

        public static bool ToBinary(string fpath)
        {
            return HighTempLogFile.PeriphToBinary(fpath);
        }

        /// <summary>
        /// Used only for its size: 4 + 4 = 8 bytes with Pack = 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct PerHTLogEntryType
		{
			public uint logdate;
			public float tempval;
		}

        /// <summary>
        /// Splits each perht*.lgd file in srcpath (case-insensitive) through
        /// TempHumLogFile.SplitPerLogFile with 8-byte entries, returning the first negative result
        /// at once.
        /// </summary>
        public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
        {
            foreach (string fpath in Directory.GetFiles(srcpath))
            {
                string text = Path.GetFileName(fpath);
                if (text.ToLower().StartsWith("perht") && text.ToLower().EndsWith("lgd"))
                {
                    int num = Marshal.SizeOf(typeof(HighTempLogFile.PerHTLogEntryType));
                    int num2 = TempHumLogFile.SplitPerLogFile(srcpath, destpath, text, num, dtstart, dtend);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                }
            }
            return 0;
        }
	}
}
