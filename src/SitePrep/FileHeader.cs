/*
 * Holds the identifying header shared by the binary and text log formats and converts it between
 * them. In binary it is four fixed 20-byte fields, in the order EPA ID, site ID, version and
 * model, read by ReadBinaryHeader and written by WriteBinaryHeader. In text it is a run of ",,Key:
 * value" lines, written by WriteASCIIHeader and parsed by ReadASCIIHeader. The log converters read
 * a header in one form into these fields, write it out in the other, and then handle the records
 * themselves.
 */
using SiteAnalyzer;
using System;
using System.IO;
using System.Windows.Forms;

namespace SitePrep
{
    public class FileHeader
	{
		/// <summary>
		/// Filled only by ReadASCIIHeader; WriteASCIIHeader writes its fname argument instead, and
		/// the binary header has no slot for it.
		/// </summary>
		public string m_Filename = "";
		public string m_EPAID = "";
		public string m_SiteID = "";
		public string m_EPAVersion = "";
		public string m_Model = "";
		/// <summary>
		/// Set only from a ",,Note:" line. ReadASCIIHeader does not reset it, and neither write
		/// method outputs it.
		/// </summary>
		public string m_PeriphNote = "";

		public const int RETURN_SUCCESS = 0;
		public const int FILE_OPEN_ERROR = -1;
		public const int FILE_NOTFOUND_ERROR = -2;

		public string GetModel()
		{
			return this.m_Model;
		}

		/// <summary>
		/// Reads four 20-byte fields in order, 80 bytes in all, leaving the reader just past the
		/// header. A short read means the stream ended inside the header and returns -1, with any
		/// fields already read left stored. An IOException is logged and also returns -1.
		/// </summary>
		public int ReadBinaryHeader(BinaryReader br)
		{
			try
			{
				byte[] array = new byte[20];
				array = br.ReadBytes(20);
				if (array.Length < 20)
				{
					int result = -1;
					return result;
				}
				this.m_EPAID = Utils.ByteArrayToString(array);
				array = br.ReadBytes(20);
				if (array.Length < 20)
				{
					int result = -1;
					return result;
				}
				this.m_SiteID = Utils.ByteArrayToString(array);
				array = br.ReadBytes(20);
				if (array.Length < 20)
				{
					int result = -1;
					return result;
				}
				this.m_EPAVersion = Utils.ByteArrayToString(array);
				array = br.ReadBytes(20);
				if (array.Length < 20)
				{
					int result = -1;
					return result;
				}
				this.m_Model = Utils.ByteArrayToString(array);
			}
			catch (IOException ex)
			{
				Console.WriteLine(ex);
				int result = -1;
				return result;
			}
			return 0;
		}

		/// <summary>
		/// Writes each field's encoded bytes, then zero bytes up to 20; for example, a 5-byte
		/// encoding gets 15 zeros. The loop adds nothing once an encoding is 20 bytes or longer, so
		/// the 80-byte layout holds only for fields of at most 20 bytes.
		/// </summary>
		public int WriteBinaryHeader(BinaryWriter bw)
		{
			byte[] array = new byte[20];
			array = Utils.StrToByteArray(this.m_EPAID);
			bw.Write(array);
			for (int i = 0; i < 20 - array.Length; i++)
			{
				bw.Write((byte)0);
			}
			array = Utils.StrToByteArray(this.m_SiteID);
			bw.Write(array);
			for (int i = 0; i < 20 - array.Length; i++)
			{
				bw.Write((byte)0);
			}
			array = Utils.StrToByteArray(this.m_EPAVersion);
			bw.Write(array);
			for (int i = 0; i < 20 - array.Length; i++)
			{
				bw.Write((byte)0);
			}
			array = Utils.StrToByteArray(this.m_Model);
			bw.Write(array);
			for (int i = 0; i < 20 - array.Length; i++)
			{
				bw.Write((byte)0);
			}
			return 0;
		}

		/// <summary>
		/// Resets the four fields first, with the model defaulting to "EPA-2000" when no ",,Model:"
		/// line appears. At most 10 lines are examined, blank ones included, and scanning stops at
		/// the first non-blank line without a known prefix, such as the column title line. Each
		/// Substring offset equals its prefix length, for example 11 for ",,Filename:", and the
		/// remainder is trimmed.
		/// </summary>
		public int ReadASCIIHeader(string fpath)
		{
			StreamReader streamReader = null;
			try
			{
				streamReader = new StreamReader(fpath);
			}
			catch (IOException ex)
			{
				Console.WriteLine(ex);
				return -1;
			}
			this.m_EPAID = "";
			this.m_SiteID = "";
			this.m_EPAVersion = "";
			this.m_Model = "EPA-2000";
			string text = streamReader.ReadLine();
			if (text != null)
			{
				text = text.Trim();
			}
			int num = 0;
			while (num < 10 && text != null)
			{
				if (!(text == ""))
				{
					if (text.StartsWith(",,Filename:"))
					{
						string text2 = text.Substring(11, text.Length - 11);
						text2 = text2.Trim();
						this.m_Filename = text2;
					}
					else if (text.StartsWith(",,EPA ID:"))
					{
						string epaID = text.Substring(9, text.Length - 9);
						epaID = epaID.Trim();
						this.m_EPAID = epaID;
					}
					else if (text.StartsWith(",,SITE ID:"))
					{
						string siteID = text.Substring(10, text.Length - 10);
						siteID = siteID.Trim();
						this.m_SiteID = siteID;
					}
					else if (text.StartsWith(",,Version:"))
					{
						string epaVersion = text.Substring(10, text.Length - 10);
						epaVersion = epaVersion.Trim();
						this.m_EPAVersion = epaVersion;
					}
					else if (text.StartsWith(",,Model:"))
					{
						string str = text.Substring(8, text.Length - 8);
						str = str.Trim();
						this.m_Model = str;
					}
					else
					{
						if (!text.StartsWith(",,Note:"))
						{
							break;
						}
						string str2 = text.Substring(7, text.Length - 7);
						str2 = str2.Trim();
						this.m_PeriphNote = str2;
					}
				}
				num++;
				text = streamReader.ReadLine();
				if (text != null)
				{
					text = text.Trim();
				}
			}
			streamReader.Close();
			return 0;
		}

		/// <summary>
		/// Creates or overwrites fpath with five header lines; callers reopen it for appending.
		/// Attributes are set to Normal first so a read-only file can be replaced. Access denied
		/// prompts Retry/Cancel every time. Other IO errors are retried silently every 100 ms, and
		/// the user is asked only on the sixth failure in a row, after which the count restarts.
		/// Cancel returns -1.
		/// </summary>
		public int WriteASCIIHeader(string fpath, string fname)
		{
			StreamWriter streamWriter = null;
			int num = 0;
			while (true)
			{
				try
				{
					if (File.Exists(fpath))
					{
						File.SetAttributes(fpath, FileAttributes.Normal);
					}
					streamWriter = new StreamWriter(fpath, false);
				}
				catch (UnauthorizedAccessException ex)
				{
					Console.WriteLine(ex);
					if (streamWriter != null)
					{
						streamWriter.Close();
					}
					if (MessageBox.Show("You do not have write access to file:\n" + fpath, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
					{
						return -1;
					}
					continue;
				}
				catch (IOException ex2)
				{
					Console.WriteLine(ex2);
					if (streamWriter != null)
					{
						streamWriter.Close();
					}
					num++;
					if (num > 5)
					{
						if (MessageBox.Show("Unable to open file:\n" + fpath + "\n\n" + ex2.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
						{
							return -1;
						}
						num = 0;
					}
					System.Threading.Thread.Sleep(100);
					continue;
				}
				break;
			}
			string value = ",,Filename: " + fname;
			streamWriter.WriteLine(value);
			value = ",,EPA ID: " + this.m_EPAID;
			streamWriter.WriteLine(value);
			value = ",,SITE ID: " + this.m_SiteID;
			streamWriter.WriteLine(value);
			value = ",,Version: " + this.m_EPAVersion;
			streamWriter.WriteLine(value);
			value = ",,Model: " + this.m_Model;
			streamWriter.WriteLine(value);
			streamWriter.Flush();
			streamWriter.Close();
			return 0;
		}
	}

}
