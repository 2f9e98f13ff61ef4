using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using SiteAnalyzer;

namespace SitePrep
{
	/// <summary>
	/// The logfile class, providing functions for handling AIRPRESS.log files in binary and ASCII format.
	/// </summary>
	internal class AirPressLogFile
	{
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct PerAPLogEntryType
		{
			public uint logdate;	// utime_t
			public float minval;
			public float maxval;
			public float avgval;
		};

		/// <summary>
		/// Converts the specified binary file to an ASCII file of the same name. 
		/// </summary>
		/// <param name="fpath">The path of specified binary file.</param>
		/// <param name="fname">The name of the specified binary file.</param>
		public static int FileToASCII(string fpath, ref string fname)
		{
			return FileToASCII(fpath, fpath, ref fname);
		}

		/// <summary>
		/// Converts the specified binary file at the source path to an ASCII file of the same name at the destination path.
		/// </summary>
		/// <param name="srcpath">The path of specified binary file.</param>
		/// <param name="dstpath">The destination path of specified binary file.</param>
		/// <param name="fname">The name of the specified binary file.</param>
		public static int FileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string binpath = srcpath;
			if (!binpath.EndsWith("\\")) binpath += "\\";	
			binpath += fname.Substring(0, fname.Length - 4) + ".lgd";
		
			string ascpath = dstpath;
			if(!ascpath.EndsWith("\\")) ascpath += "\\";	
			ascpath = ascpath + fname.Substring(0, fname.Length - 4) + ".log";
			fname = fname.Substring(0, fname.Length - 4) + ".log";

			if (!File.Exists(binpath)) 
				return -1;

			Stream fsin = null;
			BinaryReader fin=null;
			try {
				fsin = File.Open(binpath, FileMode.Open, FileAccess.Read, FileShare.Read);	/* open file binpath */
				fin = new BinaryReader(fsin);					/* open binary reader */
			}
			catch (IOException ioException) {
				if(fin != null)
					fin.Close();											/* close reader       */
				if(fsin != null)
					fsin.Close();											/* close input file   */
				Console.WriteLine(ioException);
				MessageBox.Show("Unable to open file: " + binpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -2;
			}
		
			if (fin != null) {												/* Convert to ASCII    */

				FileHeader header = new FileHeader();
				if (header.ReadBinaryHeader(fin) < 0) {						/* read header */	
					fin.Close();											/* close reader       */
					fsin.Close();											/* close input file   */
					MessageBox.Show("Error reading file: " + binpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return -2;
				}

				if (header.WriteASCIIHeader(ascpath, fname) < 0) {				/* Open ascii file    */
					fin.Close();
					fsin.Close();
					return -2;
				}

                // After the header the binary file holds a length value; when it is above zero, a
                // fixed 32-byte note follows, whatever the length says.
                int numChars = fin.ReadInt32();
				string strNote = "";
                if (numChars > 0) {
                    // This array is replaced by the result of ReadBytes on the next line, which
                    // can be shorter than 32 bytes at end of file.
                    byte[] note = new byte[32];
                    note = fin.ReadBytes(note.Length);
                    strNote = Utils.ByteArrayToString(note);
                }
				StreamWriter fout = null;
				try {
					fout = new StreamWriter(ascpath, true);
				} catch(IOException ioException) {
					fin.Close();
					fsin.Close();
					Console.WriteLine(ioException);
					MessageBox.Show("Unable to open file: " + ascpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return -2;
				}
				// The note line starts with ",," so FileToBinary skips it; the binary file it
				// writes then holds a zero length and no note.
				fout.Write(",,Note: " + strNote + "\r\n");
				fout.Write(",,Date/Time        \tMin\tMax\tAvg\r\n");
				bool bEOF = false;
				while(!bEOF) {
					try {
						uint dtime = fin.ReadUInt32();
						if(dtime == UInt32.MaxValue) {	//log interval
							int loginter = fin.ReadInt32();
							fout.Write(",,LogInterval: " + loginter.ToString() + "\r\n");
							// Skips the two padding floats so the interval entry, like a reading
							// entry, takes 4 + 4 + 8 = 16 bytes.
							fin.ReadBytes(8);
						} else {
							DateTime dt = Utils.Time_T2DateTime(dtime);
							string sdt = dt.ToString("MMM dd, yy HH:mm:ss\t");
							fout.Write(sdt);
							float f1 = fin.ReadSingle();
							// Values are rounded to one decimal, so converting to text and back
							// can change the stored floats.
							fout.Write(f1.ToString("0.0") + "\t");
							float f2 = fin.ReadSingle();
							fout.Write(f2.ToString("0.0") + "\t");
							float f3 = fin.ReadSingle();
							fout.Write(f3.ToString("0.0") + "\r\n");
						}
					} catch(EndOfStreamException) {
						bEOF = true;
					}
				}

				fin.Close();											/* close reader       */
				fsin.Close();											/* close input file   */
				fout.Close();											/* close output       */
			}
			// Returns 0 when the file was opened, read and written; -1 and -2 report a missing
			// file and a failure.
			return 0;
		}

		/// <summary>
		/// Converts AIRPRESS.log binary file to an ASCII file with the same name. 
		/// </summary>
		/// <param name="fpath">The path of specified AIRPRESS.log file.</param>
		public static bool ToASCII(string fpath)
		{
			string fname = "AIRPRESS.lgd";
			bool bRet = true;
			// Peripheral files are converted only when the main AIRPRESS file converted or was
			// missing (-1).
			if (FileToASCII(fpath, ref fname) < -1)
				bRet = false;
			else
				bRet = PeriphToASCII(fpath);
			return bRet;

		}

		/// <summary>
		/// Converts the peripheral air pressure ASCII files to binary files with the same names. 
		/// </summary>
		/// <param name="destpath">The path of the peripheral air pressure files.</param>
		public static bool PeriphToBinary(string destpath)
		{
			String[] files = Directory.GetFiles(destpath);
			foreach(string path in files) {
				string fname = Path.GetFileName(path);
				// Peripheral files are found by a "perap" name prefix, case-insensitive, in the
				// same folder as AIRPRESS.
				if(fname.ToLower().StartsWith("perap")) {
					// Here any negative result, even -1, stops the loop.
					if(fname.ToLower().EndsWith("log") && FileToBinary(destpath, ref fname) < 0)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Converts the peripheral air pressure binary files to ASCII files with the same names. 
		/// </summary>
		/// <param name="destpath">The path of the peripheral air pressure files.</param>
		public static bool PeriphToASCII(string destpath)
		{
			String[] files = Directory.GetFiles(destpath);
			foreach(string path in files) {
				string fname = Path.GetFileName(path);
				if(fname.ToLower().StartsWith("perap")) {
					if(fname.ToLower().EndsWith("lgd") && FileToASCII(destpath, ref fname) < 0)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Converts the specified ASCII file to a binary file of the same name. 
		/// </summary>
		/// <param name="fpath">The path of specified ASCII file.</param>
		/// <param name="fname">The name of the specified ASCII file.</param>
		public static int FileToBinary(string fpath, ref string fname)
		{
			return FileToBinary(fpath, fpath, ref fname);
		}

		/// <summary>
		/// Converts the specified ASCII file at the source path to a binary file of the same name at the destination path. 
		/// </summary>
		/// <param name="srcpath">The path of specified ASCII file.</param>
		/// <param name="dstpath">The destination path of specified ASCII file.</param>
		/// <param name="fname">The name of the specified ASCII file.</param>
		public static int FileToBinary(string srcpath, string dstpath, ref string fname) 
		{
			string ascpath = srcpath;
			if (!ascpath.EndsWith("\\")) ascpath += "\\";	
			ascpath = ascpath + fname.Substring(0, fname.Length - 4) + ".log";
			
			string binpath = dstpath;
			if(!binpath.EndsWith("\\")) binpath += "\\";	
			binpath = binpath + fname.Substring(0, fname.Length - 4) + ".lgd";
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";

			if (!File.Exists(ascpath)) 
				return -1;

			StreamReader fin = null;									/* Open ascii file    */

			FileHeader header = new FileHeader();
			if(header.ReadASCIIHeader(ascpath) < 0)
				return -2;

			try {
				fin = new StreamReader(ascpath);									/* open file ascpath */
			}
			catch (IOException ioException) {
				Console.WriteLine(ioException);
				MessageBox.Show("Unable to Open file: " + ascpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -2;
			}
		
			if (fin != null) {

				Stream fsout = null; BinaryWriter fout = null;
				try {
					fsout = File.Open(binpath, FileMode.Create, FileAccess.Write, FileShare.Write);
					fout = new BinaryWriter(fsout);				/* open binary writer */
				} catch (IOException ioException) {
					fin.Close();											/* close reader       */
					Console.WriteLine(ioException);
					MessageBox.Show("Unable to Open file: " + binpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return -2;
				} catch(UnauthorizedAccessException ex) {
					fin.Close();											/* close reader       */
					Console.WriteLine(ex);
					MessageBox.Show("You do not have access to file: " + binpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return -2;
				}

				if(header.WriteBinaryHeader(fout) < 0) {
					fin.Close();
					fout.Close();
					fsout.Close();
					return -2;
				}

				// Writes a zero note length, so no note bytes follow and FileToASCII reads no
				// note.
				fout.Write(0);

				string record = fin.ReadLine();						/* process data       */
				if (record != null)
					record = record.Trim();
				while (record != null) {
					if (record != "" && record.Substring(0, 1) != ",") {

						int beg = 0; int end;
						// Data lines must have a tab after the date and after the first two
						// values; without them IndexOf returns -1 and the Substring calls throw.
						end = record.IndexOf('\t');

						uint dT = Utils.DateTime2Time_T(Convert.ToDateTime(record.Substring(beg, end)));
								
						fout.Write(dT);
						beg = end + 1; end = record.IndexOf('\t', beg);
						float f1 = Convert.ToSingle( record.Substring(beg, end-beg) );
						fout.Write(f1);
						beg = end + 1; end = record.IndexOf('\t', beg);
						float f2 = Convert.ToSingle( record.Substring(beg, end-beg) );
						fout.Write(f2);
						beg = end + 1; end = record.IndexOf('\t', beg);
						if(end < 0)
							end = record.Length;
						float f3 = Convert.ToSingle( record.Substring(beg, end-beg) );
						fout.Write(f3);

					} else if(record.StartsWith(",,LogInterval:")) {
						fout.Write(UInt32.MaxValue);
						int loginter = Convert.ToInt32(record.Substring(record.IndexOf(':')+1));
						fout.Write(loginter);
						fout.Write(0.0f);
						fout.Write(0.0f);
					}
					record = fin.ReadLine();
					if (record != null)
						record = record.Trim();
				}


				fin.Close();											/* close reader       */
				fout.Close();											/* close output       */
				fsout.Close();											/* close output file  */
			}
			return 0;
		}

		/// <summary>
		/// Converts AIRPRESS.log ASCII file to a binary file with the same name. 
		/// </summary>
		/// <param name="fpath">The path of specified AIRPRESS.log file.</param>
		public static bool ToBinary(string fpath)
		{
			string fname = "AIRPRESS.log";
			bool bRet = true;
			if (FileToBinary(fpath, ref fname) < -1)
				bRet = false;
			else
				bRet = PeriphToBinary(fpath);
			return bRet;
		}

		/// <summary>
		/// Splits the peripheral air pressure binary log files in the source directory into the destination directory.
		/// <list type="table">
		/// <item><term>dtstart</term><description> The start date and time for the split </description></item>
		/// <item><term>dtend</term><description>The end date and time for the split.</description></item>
		/// </list> 
		/// </summary>
		/// <param name="srcpath">The path of the source log directory.</param>
		/// <param name="destpath">The path of the destination log directory.</param>
		public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			String[] files = Directory.GetFiles(srcpath);
			foreach(string path in files) {
				string fname = Path.GetFileName(path);
				if(fname.ToLower().StartsWith("perap")) {
					if(fname.ToLower().EndsWith("lgd")) {
						int RecordSize = Marshal.SizeOf(typeof(PerAPLogEntryType));
						// Peripheral files are split with the record size of PerAPLogEntryType;
						// the first negative result is returned at once.
						int ret = TempHumLogFile.SplitPerLogFile(srcpath, destpath, fname, RecordSize, dtstart, dtend);
						if(ret < 0)
							return ret;
					}
				}
			}
			return 0;
		}
	}
}
