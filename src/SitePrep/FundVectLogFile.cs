/*
 * Converts the fundamental-vector log between binary and tab-separated text, and splits the binary
 * log by time range. The binary layout is the 80-byte FileHeader, one Int32, then fixed 52-byte
 * records. Each record is either a uint time stamp with twelve floats (magnitude and angle for
 * three voltages and three currents) or a uint.MaxValue marker with an Int32 log interval and
 * padding. FileToASCII and FileToBinary map one layout onto the other; ToASCII and ToBinary run
 * them on the fixed file name in a folder, and SplitBinaryLogFiles hands the record size to
 * RMSVLogFile.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SiteAnalyzer;

namespace SitePrep
{
    class FundVectLogFile
    {
        /// <summary>
        /// 4 bytes of time stamp plus 12 four-byte floats, equal to Marshal.SizeOf of
        /// FundVectLogEntryType with Pack = 1.
        /// </summary>
        public static int LogEntrySize = 52;

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct FundVectLogEntryType
		{
			public uint logdate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
			public float[] vals;
		}

		/// <summary>
		/// Uses the same folder for source and destination.
		/// </summary>
		public static int FileToASCII(string fpath, ref string fname)
		{
			return FundVectLogFile.FileToASCII(fpath, fpath, ref fname);
		}

		/// <summary>
		/// Adds 720 before the remainder so angles down to -720 land in [0, 360). For example, -30
		/// gives 690 % 360 = 330, and 400 gives 40. Below -720 the result stays negative, since C#
		/// % keeps the sign of the dividend.
		/// </summary>
		public static float NormalizeAngle(float val)
		{
			return (720f + val) % 360f;
		}

		/// <summary>
		/// Returns -1 when the source is missing, -2 after a message box on an open or read
		/// failure, and 0 on success. fname must end in a four-character extension; it is replaced
		/// with ".log" and handed back through ref even when the method fails. WriteASCIIHeader
		/// creates the output file, and the body is then appended through a second writer.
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
			if (!File.Exists(text))
			{
				return -1;
			}
			Stream stream = null;
			BinaryReader binaryReader = null;
			try
			{
				stream = File.Open(text, FileMode.Open, FileAccess.Read, FileShare.Read);
				binaryReader = new BinaryReader(stream);
			}
			catch (IOException ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show("Unable to open file: " + text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return -2;
			}
			FileHeader fileHeader = new FileHeader();
			if (fileHeader.ReadBinaryHeader(binaryReader) < 0)
			{
				binaryReader.Close();
				stream.Close();
				MessageBox.Show("Error reading file: " + text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return -2;
			}
			// Skips the Int32 between header and records; FileToBinary writes it as 0.
			binaryReader.ReadInt32();
			if (fileHeader.WriteASCIIHeader(text2, fname) < 0)
			{
				binaryReader.Close();
				stream.Close();
				return -2;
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
				MessageBox.Show("Unable to open file: " + text2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return -2;
			}
			streamWriter.Write(",,Date/Time        \t  VA Mag\tVA Angle\t  VB Mag\tVB Angle\t  VC Mag\tVC Angle\t  IA Mag\tIA Angle\t  IB Mag\tIB Angle\t  IC Mag\tIC Angle\r\n");
			bool flag = false;
			// Runs until a read hits end of file. A record cut short by the end leaves its partial
			// line without a line break.
			while (!flag)
			{
				try
				{
					uint value = binaryReader.ReadUInt32();
					// Marks an interval record: the Int32 interval is kept, and the remaining 44
					// bytes of the 52-byte record are skipped to stay aligned.
					if (value == 4294967295u)
					{
						int value2 = binaryReader.ReadInt32();
						binaryReader.ReadBytes(FundVectLogFile.LogEntrySize - 8);
						streamWriter.Write(",,LogInterval: " + value2.ToString() + "\r\n");
					}
					else
					{
						DateTime dateTime = SiteAnalyzer.Utils.Time_T2DateTime(value);
						string text3 = dateTime.ToString("MMM dd, yy HH:mm:ss");
						streamWriter.Write(text3);
						// Writes magnitude then angle for each of six channels, each padded to
						// width 8 with three decimals; for example, 120.5 becomes a tab followed
						// by " 120.500".
						for (int i = 0; i < 6; i++)
						{
							float value3 = binaryReader.ReadSingle();
							streamWriter.Write(string.Format("\t{0,8:0.000}", value3));
							value3 = binaryReader.ReadSingle();
							streamWriter.Write(string.Format("\t{0,8:0.000}", value3));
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
        /// A missing file (-1) counts as success; only a -2 failure gives false.
        /// </summary>
        public static bool ToASCII(string fpath)
        {
            string fname = "FundVect.lgd";
            int num = FundVectLogFile.FileToASCII(fpath, ref fname);
            bool result;
            if (num < -1)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        public static int FileToBinary(string fpath, ref string fname)
		{
			return FundVectLogFile.FileToBinary(fpath, fpath, ref fname);
		}

		/// <summary>
		/// ReadASCIIHeader opens the text file on its own, so the body is read again from the top
		/// through a new reader. The output is created or truncated. Return codes and fname
		/// handling match FileToASCII, with ".lgd" as the new extension.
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
			FileHeader fileHeader = new FileHeader();
			if (fileHeader.ReadASCIIHeader(text) < 0)
			{
				return -2;
			}
			StreamReader streamReader = null;
			try
			{
				streamReader = new StreamReader(text);
			}
			catch (IOException ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show("Unable to open file: " + text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return -2;
			}
			Stream stream = null;
			BinaryWriter binaryWriter;
			try
			{
				stream = File.Open(text2, FileMode.Create, FileAccess.Write, FileShare.Write);
				binaryWriter = new BinaryWriter(stream);
			}
			catch (IOException ex2)
			{
				streamReader.Close();
				Console.WriteLine(ex2);
				MessageBox.Show("Unable to Open file: " + text2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return -2;
			}
			catch (UnauthorizedAccessException ex3)
			{
				streamReader.Close();
				Console.WriteLine(ex3);
				MessageBox.Show("You do not have access to file: " + text2, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return -2;
			}
			// Writes the 4-byte word that FileToASCII skips after the header.
			if (fileHeader.WriteBinaryHeader(binaryWriter) < 0)
			{
				binaryWriter.Close();
				stream.Close();
				streamReader.Close();
				return -2;
			}
			binaryWriter.Write((int)0);
			string text3 = streamReader.ReadLine();
			if (text3 != null)
			{
				text3 = text3.Trim();
			}
			while (text3 != null)
			{
				// Lines starting with a comma are header lines and are skipped, except the
				// log-interval line. A data line holds the time stamp up to the first tab, then
				// twelve tab-separated floats, the last running to the end of the trimmed line.
				if (text3 != "" && text3.Substring(0, 1) != ",")
				{
					int num = 0;
					int num2 = text3.IndexOf('\t');
					uint value = SiteAnalyzer.Utils.DateTime2Time_T(Convert.ToDateTime(text3.Substring(num, num2)));
					binaryWriter.Write(value);
					for (int i = 0; i < 12; i++)
					{
						num = num2 + 1;
						num2 = text3.IndexOf('\t', num);
						if (num2 < 0)
						{
							num2 = text3.Length;
						}
						float value2 = Convert.ToSingle(text3.Substring(num, num2 - num));
						binaryWriter.Write(value2);
					}
				}
				else if (text3.StartsWith(",,LogInterval:"))
				{
					// An interval line becomes a 52-byte record: the marker, the number after the
					// first colon (",,LogInterval: 60" gives 60), then 11 zero floats, which keeps
					// FileToASCII's fixed skip aligned.
					binaryWriter.Write(4294967295u);
					int num3 = Convert.ToInt32(text3.Substring(text3.IndexOf(':') + 1));
					binaryWriter.Write(num3);
					for (int j = 0; j < 11; j++)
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

        public static bool ToBinary(string fpath)
        {
            string fname = "FundVect.log";
            int num = FileToBinary(fpath, ref fname);
            bool result;
            if (num < -1)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Passes the fixed file name and the 52-byte record size from the packed struct to
        /// RMSVLogFile.SplitBinaryLogFile and returns its result.
        /// </summary>
        public static int SplitBinaryLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			string text = "FundVect.lgd";
			int num = Marshal.SizeOf(typeof(FundVectLogFile.FundVectLogEntryType));
            return RMSVLogFile.SplitBinaryLogFile(srcpath, destpath, text, num, dtstart, dtend, true, false);
		}

		public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			return FundVectLogFile.SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
		}
	}
}
