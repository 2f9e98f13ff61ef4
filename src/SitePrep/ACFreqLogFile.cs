using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using SiteAnalyzer;

namespace SitePrep
{
	/// <summary>
	/// The logfile class, providing functions for handling ACFreq.log files in binary and ASCII format.
	/// </summary>
	internal class ACFreqLogFile
	{
		/// <summary>Store a ushort value here that can be used to identify a version 1 file.</summary>
		public const short ACFREQ_MARKER	= 22136;
		/// <summary>
		/// ACFREQ_MARKER is written after the file header only when the text file has three value
		/// columns; files without it hold one float per entry.
		/// </summary>
		public const short ACFREQ_VERSION	= 1;

		/// <summary>The size of the log entries in bytes.</summary>
		public const int LOG_ENTRY_SIZE = 8;							/* log entry size */
		/// <summary>
		/// A version 1 entry is a 4-byte time stamp followed by three 4-byte floats (average, min,
		/// max), so 4 + 3 * 4 = 16 bytes; an entry without the marker is a time stamp and one
		/// float, 8 bytes.
		/// </summary>
		public const int V1_LOG_ENTRY_SIZE = 16;						/* log entry size */

		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct ACFreqLogEntryType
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
			// Source and destination folder are the same, so the .log file is written next to the
			// .lgd file.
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
			// fname is assumed to end in a 4-character extension such as ".log" or ".lgd"; a name
			// shorter than 4 characters throws here.
			binpath += fname.Substring(0, fname.Length - 4) + ".lgd";
		
			string ascpath = dstpath;
			if(!ascpath.EndsWith("\\")) ascpath += "\\";	
			ascpath = ascpath + fname.Substring(0, fname.Length - 4) + ".log";
			// fname is handed back to the caller changed to the .log name that was written.
			fname = fname.Substring(0, fname.Length - 4) + ".log";

			// Returns -1 when the binary file is missing; ToASCII treats only results below -1 as
			// failures, so a missing channel file is skipped.
			if (!File.Exists(binpath)) 
				return -1;

			Stream fsin = null;
			BinaryReader fin=null;
			int numFails = 0;
			// Retries every 100 ms; after six failed opens in a row the user chooses between
			// another six tries and giving up with -2.
			while(true) {																/* Open binary file    */
				try {
					fsin = File.Open(binpath, FileMode.Open, FileAccess.Read, FileShare.Read);	/* open file binpath */
					fin = new BinaryReader(fsin);					/* open binary reader */
					break;
				}
				catch (IOException ioException) {
					Console.WriteLine(ioException);
					if(fin != null)
						fin.Close();
					if(fsin != null)
						fsin.Close();
					numFails++;
					if(numFails > 5) {
						if (MessageBox.Show("Unable to Open file: " + binpath + "\r\n\r\n" + ioException.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)
							== System.Windows.Forms.DialogResult.Cancel)
							return -2;
						else
							numFails = 0;
					}

					System.Threading.Thread.Sleep(100);
				}
			}
		
			if (fin != null) {												/* Convert to ASCII    */

				FileHeader header = new FileHeader();
				if (header.ReadBinaryHeader(fin) < 0) {						/* read header */	
					fin.Close();											/* close reader       */
					fsin.Close();											/* close input file   */
					MessageBox.Show("Error reading file: " + binpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return -2;
				}

				// WriteASCIIHeader creates the text file, and the StreamWriter below opens it in
				// append mode so the data lines follow the header.
				if (header.WriteASCIIHeader(ascpath, fname) < 0) {				/* open ascii file    */
					fin.Close();
					fsin.Close();
					return -2;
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
				

				short markerCheck, version;
				version = 0;
				// The marker is looked for right after the binary header; if it is not there, the
				// two bytes are pushed back so they are read as the first time stamp.
				try {
					markerCheck = fin.ReadInt16();
					if(markerCheck == ACFREQ_MARKER)
						version = fin.ReadInt16();
					else
						fsin.Seek(-2, SeekOrigin.Current);
				} catch(EndOfStreamException) {
				}

				fout.Write(",,Date/Time\tMin\tMax\tAverage\r\n");
				bool bEOF = false;
				while(!bEOF) {
					try {
						uint dtime = fin.ReadUInt32();
						// A time stamp of UInt32.MaxValue marks a log-interval entry: a 4-byte
						// interval and 8 padding bytes, the same size as a version 1 entry.
						if(dtime == UInt32.MaxValue) {	//log interval
							int loginter = fin.ReadInt32();
							fout.Write(",,LogInterval: " + loginter.ToString() + "\r\n");
							fin.ReadBytes(8);
						} else {
							DateTime dt = Utils.Time_T2DateTime(dtime);
							string sdt = dt.ToString("MMM dd, yy HH:mm:ss\t");
							fout.Write(sdt);
							// Without the marker each entry has one value, written in the second
							// column.
							if(version == 0) {
								float f = fin.ReadSingle();
								fout.Write(f.ToString("0.000") + "\r\n");
							} else {
								float fmin = fin.ReadSingle();
								// NaN values become empty columns, the same way FileToBinary
								// stores missing values as NaN, so missing values survive a round
								// trip.
								if(float.IsNaN(fmin))
									fout.Write("\t");
								else
									fout.Write(fmin.ToString("0.000\t"));
								float fmax = fin.ReadSingle();
								if(float.IsNaN(fmax))
									fout.Write("\t");
								else
									fout.Write(fmax.ToString("0.000\t"));
								float favg = fin.ReadSingle();
								if(float.IsNaN(favg))
									fout.Write("\r\n");
								else
									fout.Write(favg.ToString("0.000\r\n"));
							}
						}
					} catch(EndOfStreamException) {
						// The file has no entry count; reading stops at the first short read, so a
						// partial entry at the end is dropped.
						bEOF = true;
					}

				}
				
				fin.Close();											/* close reader       */
				fsin.Close();											/* close input file   */
				fout.Close();											/* close output       */

				return 0;

			}
			return -2;			/* report error */
		}

		/// <summary>
		/// Converts the binary log files for the repeater to ASCII format.
		/// </summary>
		/// <param name="fpath">The path of specified log directory.</param>
		public static bool ToASCII(string fpath)
		{
			// Only Freq1 to Freq10 are converted; -1 for a missing file is tolerated, -2 stops the
			// loop.
			for(int ii = 1; ii <= 10; ii++) {
				string fname = "Freq" + ii.ToString() + ".lgd";
				if (FileToASCII(fpath, ref fname) < -1)
					return false;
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
		/// Returns 1 when the first data line (not empty and not starting with ',') has at least
		/// two tabs, meaning three value columns; otherwise 0, and -2 if the file cannot be opened.
		/// </summary>
		public static int GetASCIIFVer(string fpath)
		{
			int version = 0;
			StreamReader fin = null;

			try {
				fin = new StreamReader(fpath);
			} catch(IOException ioException) {
				Console.WriteLine(ioException);
				MessageBox.Show("Unable to open file: " + fpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -2;
			}

			string record = fin.ReadLine();						/* process header     */
			if (record != null)
				record = record.Trim();
			// Header and comment lines all start with ','; this skip matches the way FileToBinary
			// picks out data lines.
			while (record != null && (record == "" || record.Substring(0, 1) == ",")) {
				record = fin.ReadLine();
			}

			if(record != null) {
				int end;
				end = record.IndexOf('\t') + 1;
				if (record.IndexOf('\t', end) > 0)
					version = 1;
			}

			fin.Close();
			return version;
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
			
			// Returns 0 for a missing text file, so ToBinary goes on to the next channel.
			if (!File.Exists(ascpath)) return 0;

			// The version comes from the text layout, not from any marker, so editing the column
			// count changes the binary format.
			int ascVer = GetASCIIFVer(ascpath);
			if (ascVer < 0)
				return -2;
	
			string binpath = dstpath;
			if(!binpath.EndsWith("\\")) binpath += "\\";	
			binpath = binpath + fname.Substring(0, fname.Length - 4) + ".lgd";
			fname = fname.Substring(0, fname.Length - 4) + ".lgd";

			if (!File.Exists(ascpath)) 
				return -1;

			FileHeader header = new FileHeader();
			header.ReadASCIIHeader(ascpath);

			StreamReader fin = null;
			int numFails = 0;
			while(true) {																/* Open ascii file    */
				try {
					fin = new StreamReader(ascpath);									/* open file ascpath */
					break;
				}
				catch (IOException ioException) {
					Console.WriteLine(ioException);
					numFails++;
					if(numFails > 5) {
						if (MessageBox.Show("Unable to Open file: " + ascpath + "\r\n\r\n" + ioException.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)
							== System.Windows.Forms.DialogResult.Cancel)
							return -2;
						else
							numFails = 0;
					}

					System.Threading.Thread.Sleep(100);
				} catch(Exception e) {
					Console.WriteLine(e);
					return -2;
				}
			}
		
			if (fin != null) {
				Stream fsout = null; numFails = 0;
				BinaryWriter fout;
				while(true) {																/* Open Binary file    */
					try {
						// FileMode.Create truncates any existing binary file, which is then
						// rebuilt completely from the text file.
						fsout = File.Open(binpath, FileMode.Create, FileAccess.Write, FileShare.Write);
						fout = new BinaryWriter(fsout);				/* open binary writer */
						break;
					} catch (IOException ioException) {
						Console.WriteLine(ioException);
						numFails++;
						if(numFails > 5) {
							if (MessageBox.Show("Unable to Open file: " + ascpath + "\r\n\r\n" + ioException.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)
								== System.Windows.Forms.DialogResult.Cancel) {
								fin.Close();											/* close reader       */
								return -2;
							} else
								numFails = 0;
						}

						System.Threading.Thread.Sleep(100);
					} catch(UnauthorizedAccessException ex) {
						fin.Close();											/* close reader       */
						Console.WriteLine(ex);
						MessageBox.Show("You do not have access to file: " + binpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return -2;
					}
				}

				if(header.WriteBinaryHeader(fout) < 0) {
					fin.Close();
					fout.Close();
					fsout.Close();
					return -2;
				}

				// The marker and version follow the binary header directly, which is where
				// FileToASCII looks for them.
				if(ascVer > 0) {
					fout.Write((short)ACFREQ_MARKER);
					fout.Write(ACFREQ_VERSION);
				}


				string record = fin.ReadLine();						/* process data       */
				if (record != null)
					record = record.Trim();
				while (record != null) {
					if (record != "" && record.Substring(0, 1) != ",") {
						int beg = 0; int end;
						end = record.IndexOf('\t');
						if(end < 0)
							end = record.Length;

						// The date text runs up to the first tab, or to the end of the line when
						// there is no tab, as in a data line without a value.
						uint dT = Utils.DateTime2Time_T(Convert.ToDateTime(record.Substring(beg, end)));
								
						fout.Write(dT);

						// A version 0 line without a value column is stored as NaN.
						if(ascVer == 0) {
							float freq = float.NaN;
							if(end < record.Length) {
								beg = end + 1; end = record.IndexOf('\t', beg);
								if(end < 0)
									end = record.Length;
								freq = Convert.ToSingle(record.Substring(beg, end-beg));
							}
							fout.Write(freq);
						} else {
							float fmin, fmax, favg;
							fmin = fmax = favg = float.NaN; 
							if(end < record.Length) {
								beg = end + 1; end = record.IndexOf('\t', beg);
								// Trailing empty columns may have been trimmed, so any column may
								// end the line; an empty column is read as NaN.
								if(end < 0)
									end = record.Length;
								fmin = ToSingleOrNaN( record.Substring(beg, end-beg) );
								beg = Math.Min(end + 1, record.Length); end = record.IndexOf('\t', beg);
								if(end < 0)
									end = record.Length;
								fmax = ToSingleOrNaN( record.Substring(beg, end-beg) );
								beg = Math.Min(end + 1, record.Length); end = record.IndexOf('\t', beg);
								if(end < 0)
									end = record.Length;
								favg = ToSingleOrNaN( record.Substring(beg, end-beg) );
							}
							fout.Write(fmin);
							fout.Write(fmax);
							fout.Write(favg);
						}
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

				return 0;

			}
			return -2;			/* report error */
		}

		private static float ToSingleOrNaN(string s)
		{
			return s.Length == 0 ? float.NaN : Convert.ToSingle(s);
		}

		/// <summary>
		/// Converts the ASCII log files for the repeater to binary format.
		/// </summary>
		/// <param name="fpath">The path of specified log directory.</param>
		public static bool ToBinary(string fpath)
		{
			for(int ii = 1; ii <= 10; ii++) {
				string fname = "Freq" + ii.ToString() + ".log";
				if (FileToBinary(fpath, ref fname) < -1)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Splits the binary log files for the repeater in the repeater directory into the analyzer directory.
		/// <list type="table">
		/// <item><term>dtstart</term><description> The start date and time for the split </description></item>
		/// <item><term>dtend</term><description>The end date and time for the split.</description></item>
		/// </list> 
		/// </summary>
		/// <param name="srcpath">The path of the repeater log directory.</param>
		/// <param name="destpath">The path of the analyzer log directory.</param>
		public static int SplitBinaryLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			// Only FREQ1 to FREQ3 are split, unlike the ten channels converted; the first negative
			// result stops the loop and is returned.
			for(int ii = 1; ii <= 3; ii++) {
				string fname = "Freq" + ii.ToString() + ".lgd";
				// The record size comes from the marshalled size of ACFreqLogEntryType, so that
				// struct has to match the binary entry layout.
				int RecordSize = Marshal.SizeOf(typeof(ACFreqLogEntryType));
				int ret = RMSVLogFile.SplitBinaryLogFile(srcpath, destpath, fname, RecordSize, dtstart, dtend, true, true);
				if(ret < 0)
					return ret;
			}
			return 0;
		}
		public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			return SplitBinaryLogFiles(srcpath, destpath, dtstart, dtend);
		}
	}
}
