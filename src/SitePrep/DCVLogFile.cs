using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using SiteAnalyzer;

namespace SitePrep
{
	/// <summary>
	/// All members are static and share no state; each call opens and closes its own files.
	/// </summary>
	internal class DCVLogFile
	{
		// Stuctures for storing Log/Data values in the file
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct PerDCLogEntryType
		{
			/// <summary>
			/// With Pack=1 these four 4-byte fields make a 16-byte record, the size SplitLogFiles
			/// hands on for PerDC files. A logdate of 0xffffffff marks an interval record, not a
			/// time.
			/// </summary>
			public uint logdate;
			public float minval;
			public float maxval;
			public float avgval;
		}

		/// <summary>
		/// With Pack=1 this is 4 + 30*4 = 124 bytes, the record size SplitPerDXLogFile reads for
		/// PerDX files.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct PerDXLogEntryType
		{
			public uint logdate;
			/// <summary>
			/// ByValArray keeps the 30 floats inline, so Marshal.SizeOf counts them. They are ten
			/// groups of min, max, avg, matching the 1-Min..10-Avg columns PeriphDCVXFileToASCII
			/// writes.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=3*10)]
			public float[] vals;
		}

		// Constant defines - Note text is 32-bytes
		public const Int32	PERIPH_VER = 1;     //Peripheral DCV Version

		//
		// FileToASCII Convert a *.lgd file to a *.log file - Site Log file
		// fpath is the path to both *.lgd and *.log
		// fname is the binary log file name which duplicates the source *.lgd
		//
		public static int FileToASCII(string fpath, ref string fname)
		{
			// Reads and writes in the same folder.
			return (FileToASCII(fpath, fpath, ref fname));
		}

		/// <summary>
		/// Returns -1 if the .lgd file is missing, -2 if a file cannot be opened or the header
		/// cannot be read or written, and 0 on success. After the header, each record is a time
		/// word plus min, max and avg.
		/// </summary>
		public static int FileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string	srcfile = srcpath;
			// Paths are joined with a backslash. fname must end in a four-character extension such
			// as ".lgd", because its last four characters are cut off to get the base name.
			if (!srcfile.EndsWith("\\")) srcfile += "\\";
			srcfile += fname.Substring(0, fname.Length-4) + ".lgd";

			string	dstfile = dstpath;
			if (!dstfile.EndsWith("\\")) dstfile += "\\";
			dstfile += (fname.Substring(0, fname.Length-4) + ".log");

			// Hands the text file name back to the caller, e.g. "DCVC1.lgd" becomes "DCVC1.log".
			fname = fname.Substring(0, fname.Length - 4) + ".log";

			Stream		inpStream = null;
			BinaryReader inpReader = null;
			if (File.Exists(srcfile) == true)
			{
				try
				{
					inpStream = File.Open(srcfile, FileMode.Open, FileAccess.Read, FileShare.Read);
					inpReader = new BinaryReader(inpStream);
				}
				catch (IOException e)
				{
					Console.WriteLine(e);
					MessageBox.Show("Unable to open file: " + srcfile);
					return -2;
				}
			}
			else
			{
				// -1 means only that the source is absent; ToASCII treats that as no error.
				return -1;
			}

			FileHeader	fheader = new FileHeader();

			// Read header from file
			if (fheader.ReadBinaryHeader(inpReader) < 0)
			{
				inpReader.Close();
				inpStream.Close();
				MessageBox.Show("Error reading file: " + srcfile);
				return -2;
			}

			// Write header to ASCII file
			if (fheader.WriteASCIIHeader(dstfile, fname) < 0)
			{
				inpReader.Close();
				inpStream.Close();
				return -2;
			}

			//get number of records
			Int32	logrecs = inpReader.ReadInt32();

			StreamWriter outWriter = null;
			try
			{
				// Append mode keeps what WriteASCIIHeader put in dstfile, so the record lines
				// follow it.
				outWriter = new StreamWriter(dstfile, true);
			}
			catch (IOException e)
			{
				inpReader.Close();
				inpStream.Close();
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + dstfile);
				return -2;
			}

			bool	eofound = false;
			// The file has no end marker. Reading stops when a read runs past the end of the
			// stream.
			while (eofound == false)
			{
				try
				{
					UInt32 MeasureTime = inpReader.ReadUInt32();
					// An interval record carries the interval as an Int32 and is written as a
					// ",,LogInterval:" line, the form FileToBinary turns back into this record.
					if (MeasureTime == 0xffffffff)
					{
						Int32 Inerval = inpReader.ReadInt32();
						outWriter.Write(",,LogInterval: " + Inerval.ToString() + "\r\n");
						// Skips the two unused floats so the interval record stays 16 bytes, the
						// same as a reading.
						inpReader.ReadBytes(2*sizeof(Single));
					}
					else
					{
						DateTime dt = Utils.Time_T2DateTime(MeasureTime);
						// The tab is part of the format string, so the min value starts the next
						// column.
						String sDateTime = dt.ToString("MMM dd, yy HH:mm:ss\t");
						outWriter.Write(sDateTime);

						Single MinVal = inpReader.ReadSingle();
						outWriter.Write(MinVal.ToString("0.000") + "\t");
						Single MaxVal = inpReader.ReadSingle();
						outWriter.Write(MaxVal.ToString("0.000") + "\t");
						Single AvgVal = inpReader.ReadSingle();
						outWriter.Write(AvgVal.ToString("0.000") + "\r\n");
					}
				}
				catch (EndOfStreamException)
				{
					eofound = true;
				}
			}

			inpReader.Close();
			inpStream.Close();
			outWriter.Close();

			return 0;
		}

		/// <summary>
		/// Converts a PerDC peripheral file. After the header it has a version word, an optional
		/// 32-byte note, and 16-byte records of time plus three values. Return codes match
		/// FileToASCII, except that an I/O error while reading records gives -1.
		/// </summary>
		public static int PeriphFileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string	srcfile = srcpath;						//Save source path
			if (!srcfile.EndsWith("\\")) srcfile += "\\";	//Append file path slash character if needed
			srcfile += (fname.Substring(0, fname.Length-4) + ".lgd");		//BINARY log file name

			string	dstfile = dstpath;								//Save destination path
			if (!dstfile.EndsWith("\\")) dstfile += "\\";			//Append file path slash character if needed
			dstfile += (fname.Substring(0, fname.Length-4) + ".log");	//ASCII log file name

			fname = fname.Substring(0, fname.Length-4) + ".log";	//Assign generic out file name

			Stream		inpStream = null;
			BinaryReader inpReader = null;
			if (File.Exists(srcfile) == true)
			{
				try
				{
					inpStream = File.Open(srcfile, FileMode.Open, FileAccess.Read, FileShare.Read);
					inpReader = new BinaryReader(inpStream);
				}
				catch (IOException e)
				{
					Console.WriteLine(e);
					MessageBox.Show("Unable to open file: " + srcfile);
					return -2;
				}
			}
			else
			{
				return -1;
			}

			FileHeader	fheader = new FileHeader();			//Create ASCII file header object

			// Read header from file
			if (fheader.ReadBinaryHeader(inpReader) < 0)	//Read binary file header into ASCII header object
			{
				inpReader.Close();
				inpStream.Close();
				MessageBox.Show("Error reading file: " + srcfile);
				return -2;
			}

			// Write header to ASCII file
			if (fheader.WriteASCIIHeader(dstfile, fname) < 0)
			{
				inpReader.Close();
				inpStream.Close();
				return -2;
			}

			// PeriphFileToBinary writes PERIPH_VER (1) in this slot. Any positive value here is
			// taken to mean that a note block follows.
			Int32 notelen = inpReader.ReadInt32();
			string	peripheralNote = "";
			if (notelen > 0)
			{
				// The note occupies a fixed 32-byte slot whatever its text length.
				byte[] arr_byte = new byte[32];					//Byte array for reading peripheral note
				arr_byte = inpReader.ReadBytes(arr_byte.Length);
				peripheralNote = Utils.ByteArrayToString(arr_byte);
			}

			StreamWriter outWriter = null;
			try
			{
				outWriter = new StreamWriter(dstfile, true);
			}
			catch (IOException e)
			{
				inpReader.Close();
				inpStream.Close();
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + dstfile);
				return -2;
			}

			// The note and the column titles go above the records. Both start with ",,", so the
			// text-to-binary loop does not read them as records.
			outWriter.Write(",,Note: "+peripheralNote + "\r\n");
			outWriter.Write(",,Date/Time        " + "\t" + "Min" + "\t" + "Max" + "\t" + "Avg" + "\r\n");
			bool	eofound = false;
			while (eofound == false)
			{
				try
				{
					UInt32 MeasureTime = inpReader.ReadUInt32();
					if (MeasureTime == 0xffffffff)
					{
						Int32 Inerval = inpReader.ReadInt32();
						inpReader.ReadBytes(2*sizeof(Single));
						outWriter.Write(",,LogInterval: " + Inerval.ToString() + "\r\n");
					}
					else
					{
						DateTime dt = Utils.Time_T2DateTime(MeasureTime);
						String sDateTime = dt.ToString("MMM dd, yy HH:mm:ss");
						outWriter.Write(sDateTime);

						for (int t = 0; t < 3; t++)
						{
							Single meanvalue = inpReader.ReadSingle();
							outWriter.Write("\t");
							// NaN and Single.MaxValue are left as an empty field between tabs.
							// PeriphFileToBinary reads an empty field back as NaN, so a MaxValue
							// becomes NaN after a round trip.
							if (!(float.IsNaN(meanvalue)) && meanvalue != Single.MaxValue)
								outWriter.Write(meanvalue.ToString("0.000"));
						}
						outWriter.Write("\r\n");
					}
				}
				catch (EndOfStreamException)
				{
					eofound = true;
				}
				catch (IOException e)
				{
					// Closes all three files and reports -1, the same code as a missing source.
					Console.WriteLine(e);
					string str = "I/O Exception: "+e.Message;
					inpReader.Close();
					inpStream.Close();
					outWriter.Close();
					return -1;
				}
			}

			inpReader.Close();
			inpStream.Close();
			outWriter.Close();

			return 0;
		}

		/// <summary>
		/// Converts a PerDX peripheral file. It follows the PerDC path, but the note block has ten
		/// 32-byte slots and each record holds 30 values, i.e. 124 bytes.
		/// </summary>
		public static int PeriphDCVXFileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string	srcfile = srcpath;						//Save source path
			if (!srcfile.EndsWith("\\")) srcfile += "\\";	//Append file path slash character if needed
			srcfile += (fname.Substring(0, fname.Length-4) + ".lgd");		//BINARY log file name

			string	dstfile = dstpath;								//Save destination path
			if (!dstfile.EndsWith("\\")) dstfile += "\\";			//Append file path slash character if needed
			dstfile += (fname.Substring(0, fname.Length-4) + ".log");	//ASCII log file name

			fname = fname.Substring(0, fname.Length-4) + ".log";	//Assign generic out file name

			Stream		inpStream = null;
			BinaryReader inpReader = null;
			if (File.Exists(srcfile) == true)
			{
				try
				{
					inpStream = File.Open(srcfile, FileMode.Open, FileAccess.Read, FileShare.Read);
					inpReader = new BinaryReader(inpStream);
				}
				catch (IOException e)
				{
					Console.WriteLine(e);
					MessageBox.Show("Unable to open file: " + srcfile);
					return -2;
				}
			}
			else
			{
				return -1;
			}

			FileHeader	fheader = new FileHeader();			//Create ASCII file header object

			// Read header from file
			if (fheader.ReadBinaryHeader(inpReader) < 0)	//Read binary file header into ASCII header object
			{
				inpReader.Close();
				inpStream.Close();
				MessageBox.Show("Error reading file: " + srcfile);
				return -2;
			}

			// Write header to ASCII file
			if (fheader.WriteASCIIHeader(dstfile, fname) < 0)
			{
				inpReader.Close();
				inpStream.Close();
				return -2;
			}

			Int32 notelen = inpReader.ReadInt32();
			string[]	peripheralNote = new string[10];
			if (notelen > 0)
			{
				byte[] arr_byte = new byte[32];					//Byte array for reading peripheral note
				// Ten slots are read in a row, one note per group of columns.
				for(int i = 0; i < 10; ++i)
				{
					arr_byte = inpReader.ReadBytes(arr_byte.Length);
					peripheralNote[i] = Utils.ByteArrayToString(arr_byte);
				}
			}

			StreamWriter outWriter = null;
			try
			{
				outWriter = new StreamWriter(dstfile, true);
			}
			catch (IOException e)
			{
				inpReader.Close();
				inpStream.Close();
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + dstfile);
				return -2;
			}

			// The ten notes share one line, separated by ", ". PeriphFileToBinary later splits
			// that line on commas.
			outWriter.Write(",,Note: "+peripheralNote[0]);
			for (int i = 1; i < 10; ++i)
				outWriter.Write(", " + peripheralNote[i]);
			outWriter.Write("\r\n");

			outWriter.Write(",,Date/Time        ");
			// Columns are numbered 1 to 10, each with Min, Max and Avg, for 30 value columns after
			// the date.
			for (int i = 1; i <= 10; i++)
				outWriter.Write("\t" + i.ToString() + "-Min" + "\t" + i.ToString() + "-Max" + "\t" + i.ToString() + "-Avg");
			outWriter.Write("\r\n");

			bool	eofound = false;

			while (eofound == false)
			{
				try
				{
					UInt32 MeasureTime = inpReader.ReadUInt32();
					if (MeasureTime == 0xffffffff)
					{
						Int32 Inerval = inpReader.ReadInt32();
						// 4-byte interval plus 29 unused floats plus the 4-byte time word gives
						// 124 bytes, the size of a reading record.
						inpReader.ReadBytes(29*sizeof(Single));
						outWriter.Write(",,LogInterval: " + Inerval.ToString() + "\r\n");
					}
					else
					{
						DateTime dt = Utils.Time_T2DateTime(MeasureTime);
						String sDateTime = dt.ToString("MMM dd, yy HH:mm:ss");
						outWriter.Write(sDateTime);

						// Values are written in file order, so column group x holds floats 3x to
						// 3x+2.
						for (int x = 0; x < 10; x++)
							for (int t = 0; t < 3; t++)
							{
								Single meanvalue = inpReader.ReadSingle();
								outWriter.Write("\t");
								if (!(float.IsNaN(meanvalue)) && meanvalue != Single.MaxValue)
									outWriter.Write(meanvalue.ToString("0.000"));
							}
						outWriter.Write("\r\n");
					}
				}
				catch (EndOfStreamException)
				{
					eofound = true;
				}
				catch (IOException e)
				{
					Console.WriteLine(e);
					string str = "I/O Exception: "+e.Message;
					inpReader.Close();
					inpStream.Close();
					outWriter.Close();
					return -1;
				}
			}

			inpReader.Close();
			inpStream.Close();
			outWriter.Close();

			return 0;
		}

		/// <summary>
		/// Returns false only when a DCVC file exists but fails to convert, or when a peripheral
		/// conversion fails.
		/// </summary>
		public static bool ToASCII(string fpath)
		{
			int i;
			
			for (i = 1; i <= 2; i++)	//DCVC1.lgd, DCVC2.lgd binary files
			{
				string fn = "DCVC" + i.ToString() + ".lgd";
				// Only codes below -1 count as failure, so a missing DCVC1.lgd or DCVC2.lgd is
				// skipped.
				if (FileToASCII(fpath, ref fn) < -1)
					return false;
			}

			return (PeriphToASCII(fpath));
		}

		//
		// FileToBinary Convert a *.log file - Site log file to *.lgd file
		// fpath is the path to both *.lgd and *.log
		// fname is the ASCII log file name which duplicates the source *.lgd
		//
		public static int FileToBinary(string fpath, ref string fname)
		{
			return (FileToBinary(fpath, fpath, ref fname));
		}

		/// <summary>
		/// Converts every file in destpath whose lower-case name starts with "perdc" or "perdx" and
		/// ends in "lgd". It stops at the first failure, so files after it stay unconverted.
		/// </summary>
		public static bool PeriphToASCII(string destpath)
		{
			string[] Filenms = Directory.GetFiles(destpath);

			foreach (string Filenm in Filenms)
			{
				string fnm = Path.GetFileName(Filenm);

				// The prefix picks the layout: "perdc" is the three-value form and "perdx" the
				// thirty-value form.
				if (fnm.ToLower().StartsWith("perdc") && fnm.ToLower().EndsWith("lgd"))
				{
					if (PeriphFileToASCII(destpath, ref fnm) < 0)
						return false;
				}
				else if (fnm.ToLower().StartsWith("perdx") && fnm.ToLower().EndsWith("lgd"))
				{
					if (PeriphDCVXFileToASCII(destpath, ref fnm) < 0)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Both PerDC and PerDX text files go through PeriphFileToBinary, which writes the
		/// layout that matches the file name prefix.
		/// </summary>
		public static bool PeriphToBinary(string destpath)
		{
			// Only files ending in "log" are converted; the result goes next to them as .lgd.
			// Returns false at the first failed file.
			string[] Filenms = Directory.GetFiles(destpath);
			foreach (string Filenm in Filenms)
			{
				string fnm = Path.GetFileName(Filenm);
				if (fnm.ToLower().StartsWith("perdc") || fnm.ToLower().StartsWith("perdx"))
				{
					if (fnm.ToLower().EndsWith("log") == true)
					{
						if (PeriphFileToBinary(destpath, ref fnm) < 0)
							return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds a DCVC binary file from its text form. The header comes from FileHeader. Each
		/// record line becomes time, min, max and avg, and each ",,LogInterval:" line becomes an
		/// interval record. Returns -1 if the text file is missing, -2 on header or open errors,
		/// and 0 on success.
		/// </summary>
		public static int FileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string	srcfile = srcpath;
			if (!srcfile.EndsWith("\\")) srcfile += "\\";
			srcfile += fname.Substring(0, fname.Length-4) + ".log";

			string	dstfile = dstpath;
			if (!dstfile.EndsWith("\\")) dstfile += "\\";
			dstfile += (fname.Substring(0, fname.Length-4) + ".lgd");

			fname = fname.Substring(0, fname.Length - 4) + ".lgd";

			if (File.Exists(srcfile) == false)
			{
				return -1;
			}

			StreamReader inpReader = null;
			FileHeader fheader = new FileHeader();

			// The header is read from the path on its own. The StreamReader below starts again at
			// the top, and the loop passes over lines that begin with a comma.
			if (fheader.ReadASCIIHeader(srcfile) < 0)
			{
				return -2;
			}

			//This statement also determines if the file exists
			try
			{
				inpReader = new StreamReader(srcfile);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to Open file: " + srcfile);
				return -2;
			}

			Stream		outStream = null;
			BinaryWriter outWriter = null;
			try
			{
				// FileMode.Create replaces any existing .lgd of the same name.
				outStream = File.Open(dstfile, FileMode.Create, FileAccess.Write, FileShare.Write);
				outWriter = new BinaryWriter(outStream);
			}
			catch (IOException e)
			{ 
				inpReader.Close();
				Console.WriteLine(e); 
				MessageBox.Show("Unable to Open file: " + dstfile);
				return -2;
			}
			catch (UnauthorizedAccessException e)
			{ 
				inpReader.Close();
				Console.WriteLine(e); 
				MessageBox.Show("You do not have access to file: " + dstfile);
				return -2;
			}

			if (fheader.WriteBinaryHeader(outWriter) < 0)
			{
				inpReader.Close();
				outWriter.Close();
				outStream.Close();
				return -2;
			}

			// The record-count word that FileToASCII reads after the header is written as 0 here.
			outWriter.Write((int)0);

			string sline = inpReader.ReadLine();
			// Lines are trimmed, so leading spaces and trailing tabs or spaces do not change the
			// fields.
			if (sline != null) sline = sline.Trim();
			while (sline != null)
			{
				// A record line is any non-empty line not starting with a comma. Its first field
				// runs up to the first tab and must parse as a date.
				if (sline != "" && sline.Substring(0,1) != ",")
				{//Valid line
					int startpos = 0;
					int val_end = sline.IndexOf('\t');
					// Utils.DateTime2Time_T turns the parsed date back into the 32-bit time word
					// that FileToASCII read.
					UInt32 timeval = Utils.DateTime2Time_T(Convert.ToDateTime(sline.Substring(startpos, (val_end-startpos))));
					outWriter.Write(timeval);
					startpos = val_end+1;

					val_end = sline.IndexOf('\t', startpos);
					Single minval = Convert.ToSingle(sline.Substring(startpos, (val_end-startpos)));
					outWriter.Write(minval);
					startpos = val_end+1;

					val_end = sline.IndexOf('\t', startpos);
					Single maxval = Convert.ToSingle(sline.Substring(startpos, (val_end-startpos)));
					outWriter.Write(maxval);
					startpos = val_end+1;

					val_end = sline.IndexOf('\t', startpos);
					// The last value has no tab after it, so it runs to the end of the line.
					if (val_end < 0) val_end = sline.Length;
					Single avgval = Convert.ToSingle(sline.Substring(startpos, (val_end-startpos)));
					outWriter.Write(avgval);
				}
				else if (sline.StartsWith(",,LogInterval:"))
				{
					// Rebuilds the 16-byte interval record: marker, interval, and two zero floats.
					// The ':' split on ",,LogInterval: 60" leaves " 60", which Convert.ToInt32
					// reads as 60.
					outWriter.Write(0xffffffff);
					Int32 Inerval = Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
					outWriter.Write(Inerval);
					outWriter.Write((Single)0);
					outWriter.Write((Single)0);
				}
				sline = inpReader.ReadLine();
				if (sline != null) sline = sline.Trim();
			}

			inpReader.Close();
			outWriter.Close();
			outStream.Close();

			return 0;
		}

		/// <summary>
		/// Writes the peripheral layout: header, a version word, one 32-byte note (ten for PerDX),
		/// then 16-byte records (124-byte for PerDX).
		/// </summary>
		public static int PeriphFileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string	srcfile = srcpath;						//Save source path
			if (!srcfile.EndsWith("\\")) srcfile += "\\";	//Append file path slash character if needed
			srcfile += (fname.Substring(0, fname.Length-4) + ".log");		//ASCII log file name

			string	dstfile = dstpath;								//Save destination path
			if (!dstfile.EndsWith("\\")) dstfile += "\\";			//Append file path slash character if needed
			dstfile += (fname.Substring(0, fname.Length-4) + ".lgd");	//BINARY log file name

			// Once changed to .lgd, the name still has its prefix, which the PerDX test below
			// relies on.
			fname = fname.Substring(0, fname.Length-4) + ".lgd";	//Assign generic out file name

			if (File.Exists(srcfile) == false)
			{
				return -1;
			}

			StreamReader inpReader = null;					//Input file stream
			FileHeader fheader = new FileHeader();			//Create ASCII file header object
			Stream		outStream = null;					//Output file stream
			BinaryWriter outWriter = null;					//Binary file writer

			if (fheader.ReadASCIIHeader(srcfile) < 0)		//Read ASCII file header into ASCII header object
			{
				return -2;
			}

			//This statement also determines if the file exists
			try
			{
				inpReader = new StreamReader(srcfile);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to Open file: " + srcfile);
				return -2;
			}

			try
			{
				outStream = File.Open(dstfile, FileMode.Create, FileAccess.Write, FileShare.Write);
				outWriter = new BinaryWriter(outStream);
			}
			catch (IOException e)
			{ 
				inpReader.Close();
				Console.WriteLine(e); 
				MessageBox.Show("Unable to Open file: " + dstfile);
				return -2;
			}
			catch (UnauthorizedAccessException e)
			{ 
				inpReader.Close();
				Console.WriteLine(e); 
				MessageBox.Show("You do not have access to file: " + dstfile);
				return -2;
			}


			if (fheader.WriteBinaryHeader(outWriter) < 0)
			{
				inpReader.Close();
				outWriter.Close();
				outStream.Close();
				return -2;
			}

			// The version word sits where the binary-to-text readers expect the note-length word;
			// its value 1 tells them a note block follows.
			outWriter.Write((int)PERIPH_VER);

			bool isDX = fname.ToLower().StartsWith("perdx");
			// For PerDX the note line is split on commas into slots, so a comma inside one note
			// spreads it over two slots. Slots with no part are written empty, and parts past the
			// tenth are dropped.
			string[] notes = isDX ? fheader.m_PeriphNote.Split(',') : new string[] { fheader.m_PeriphNote };
			for (int n = 0; n < (isDX ? 10 : 1); n++)
			{
				// Array.Resize makes each note exactly 32 bytes. Longer text is cut off and
				// shorter text is padded with zero bytes.
				byte[] arr_byte = Utils.StrToByteArray(n < notes.Length ? notes[n].Trim() : "");
				int notlen = arr_byte.Length;
				Array.Resize(ref arr_byte, 32);
				if (notlen < 32) arr_byte[notlen] = 0;
				outWriter.Write(arr_byte);
			}

			// The loop works like FileToBinary's, but reads a variable number of values per record
			// line.
			string sline = inpReader.ReadLine();
			if (sline != null) sline = sline.Trim();
			while (sline != null)
			{
				if (sline != "" && sline.Substring(0,1) != ",")
				{//Valid line
					int startpos = 0;
					int val_end = sline.IndexOf('\t');
					UInt32 timeval = Utils.DateTime2Time_T(Convert.ToDateTime(sline.Substring(startpos, (val_end-startpos))));
					outWriter.Write(timeval);
					// Each value ends at the next tab, or at the end of the line for the last one;
					// an empty or missing field is stored as NaN.
					for (int t = 0; t < (isDX ? 30 : 3); t++)
					{
						// Math.Min keeps startpos at the line length once the fields run out.
						// Trimming can remove trailing tabs, so "t\t1.5" in a PerDC file gives
						// 1.5, then NaN, then NaN.
						startpos = Math.Min(val_end+1, sline.Length);

						val_end = sline.IndexOf('\t', startpos);
						if (val_end < 0) val_end = sline.Length;
						string sval = sline.Substring(startpos, (val_end-startpos)).Trim();
						Single meanvalue = (sval == "") ? Single.NaN : Convert.ToSingle(sval);
						outWriter.Write(meanvalue);
					}
				}
				else if (sline.StartsWith(",,LogInterval:"))
				{
					outWriter.Write(0xffffffff);
					Int32 Inerval = Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
					outWriter.Write(Inerval);
					Single dummy = 0;
					// Pads the interval record to the reading size: 2 floats for PerDC (16 bytes)
					// and 29 for PerDX (124 bytes).
					for (int d = 0; d < (isDX ? 29 : 2); d++)
						outWriter.Write(dummy);
				}
				sline = inpReader.ReadLine();
				if (sline != null) sline = sline.Trim();
			}

			inpReader.Close();
			outWriter.Close();
			outStream.Close();

			return 0;
		}

		/// <summary>
		/// Unlike FileToASCII's caller, this loop tries both DCVC files even after one fails. The
		/// peripheral files are only converted if both succeeded or were missing.
		/// </summary>
		public static bool ToBinary(string fpath)
		{
			bool retval = true;

			for (int i = 1; i <= 2; i++)	//DCVC1.log, DCVC2.log ASCII files
			{
				string fn = "DCVC" + i.ToString() + ".log";
				// -1 (missing text file) is tolerated; lower codes mark failure.
				if (FileToBinary(fpath, ref fn) < -1)
					retval = false;
			}

			if (retval == true)				//DCVX, DCVC? ASCII files send T/H groups to binary
				retval = PeriphToBinary(fpath);

			return(retval);
		}

		/// <summary>
		/// Same-folder wrapper for the PerDC text conversion.
		/// </summary>
		public static int PeriphFileToASCII(string fpath, ref string fname)
		{
			return (PeriphFileToASCII(fpath, fpath, ref fname));
		}

		/// <summary>
		/// Same-folder wrapper for the PerDX text conversion.
		/// </summary>
		public static int PeriphDCVXFileToASCII(string fpath, ref string fname)
		{
			return (PeriphDCVXFileToASCII(fpath, fpath, ref fname));
		}
	
		/// <summary>
		/// Same-folder wrapper for the text-to-binary peripheral conversion.
		/// </summary>
		public static int PeriphFileToBinary(string fpath, ref string fname)
		{
			return (PeriphFileToBinary(fpath, fpath, ref fname));
		}


		/// <summary>
		/// Replaces the note slots of a binary peripheral file. It copies the header and the
		/// version word, writes the new notes into ten 32-byte slots in place of the old ones, and
		/// copies the remaining bytes unchanged. notes needs at least ten entries, and each must
		/// encode to at most 32 bytes to keep the slot width.
		/// </summary>
		private static int SetPeriphNotesBinary(string fpath, string[] notes)
		{
			Stream		inpStream = null;
			BinaryReader inpReader = null;

			if (File.Exists(fpath) == false)		//Check if input binary file exists
			{
				return -1;							//Return code -1: input file not found
			}

			try
			{
				inpStream = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
				inpReader = new BinaryReader(inpStream);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + fpath);
				return -2;						//Return code -2: Failed to read input file
			}

			Stream		outStream = null;			//Interim output file
			// The new content goes to a side file named fpath plus "X", which replaces the
			// original only after all bytes are copied.
			string		outFile = fpath + "X";		//Interim output file name
			BinaryWriter outWriter = null;			//Write back to temporary file

			try
			{
				outStream = File.Open(outFile, FileMode.Create, FileAccess.Write, FileShare.Write);
				outWriter = new BinaryWriter(outStream);
			}
			catch (IOException e)
			{ 
				inpReader.Close();
				Console.WriteLine(e); 
				MessageBox.Show("Unable to Open file: " + outFile);
				return -3;						//Return code -3: Failed opening temporary file
			}
			catch (UnauthorizedAccessException e)
			{ 
				inpReader.Close();
				Console.WriteLine(e); 
				MessageBox.Show("You do not have access to file: " + outFile);
				return -3;						//Return code -3: Failed opening temporary file
			}

			FileHeader fheader = new FileHeader();			//Create file header object

			if (fheader.ReadBinaryHeader(inpReader) < 0)	//Read header to respective object
			{
				inpReader.Close();
				inpStream.Close();
				outWriter.Close();
				outStream.Close();
				MessageBox.Show("Error reading file: " + fpath);
				return -4;								//Return error -4: Failed reading header from input file
			}

			if (fheader.WriteBinaryHeader(outWriter) < 0)	//Write header to binary output file
			{
				inpReader.Close();
				inpStream.Close();
				outWriter.Close();
				outStream.Close();
				MessageBox.Show("Error writing file: " + outFile);
				return -5;								//Return error -5: Failed writing header to binary header file
			}

			Int32 notelen = inpReader.ReadInt32();

			outWriter.Write(notelen);						//Note length is 32 bytes
			for (int i = 0; i < 10; ++i)
			{
				byte[] arr_byte = new byte[32];				//Byte array for reading peripheral note
				arr_byte = inpReader.ReadBytes(arr_byte.Length);
				// The old slot is read only to move past it. The bytes from the matching entry in
				// notes are written instead.
				arr_byte = Utils.StrToByteArray(notes[i]);
				outWriter.Write(arr_byte);

				for (int t = 0; t < 32-arr_byte.Length; t++)
					outWriter.Write((byte)0);
			}

			// The records are copied byte by byte until the end-of-stream exception, without being
			// interpreted.
			try
			{
				while (true)
				{
					byte b = inpReader.ReadByte();
					outWriter.Write(b);
				}
			}
			catch (EndOfStreamException) {}

			inpReader.Close();
			inpStream.Close();
			outWriter.Close();
			outStream.Close();

			// Delete then Move puts the rebuilt file under the original name.
			File.Delete(fpath);
			File.Move(outFile, fpath);

			return 0;
		}

		/// <summary>
		/// Rewrites the note line of a text log. It copies up to ten leading header lines (blank,
		/// Filename, EPA ID, SITE ID, Version, Model), swaps any ",,Note:" line for the new
		/// ten-part note, and stops at the first other line. notes needs at least ten entries.
		/// </summary>
		private static int SetPeriphNotesASCII(string fpath, string[] notes)
		{
			if (File.Exists(fpath) == false)		//Check if input ASCII file exists
			{
				return -1;							//Return code -1: input file not found
			}

			string		ofile = fpath + "X";
			StreamReader inpReader = null;

			try
			{
				inpReader = new StreamReader(fpath);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to Open file: " + fpath);
				return -2;						//Return code -2: Failed to read input file
			}

			StreamWriter outWriter = null;

			try
			{
				outWriter = new StreamWriter(ofile);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to Open file: " + ofile);
				return -2;						//Return code -2: Failed to read input file
			}

			string sline = inpReader.ReadLine();
			if (sline != null) sline = sline.Trim();
			int nIndex = 0;
			bool addednote = false;
			// nIndex caps the header scan at ten lines, so a header with more lines falls through
			// to the copy loop.
			while (nIndex < 10 && sline != null)
			{
				if (sline == "" || sline.StartsWith(",,Filename:") || sline.StartsWith(",,EPA ID:") || sline.StartsWith(",,SITE ID:") || sline.StartsWith(",,Version:") || sline.StartsWith(",,Model:"))
				{
					outWriter.Write(sline + "\r\n");
				} 
				else if (sline.Substring(0, 7) == ",,Note:")
				{
					// Remembers that the note line was replaced, so no second note line is added.
					addednote = true;
					outWriter.Write(",,Note: ");
					outWriter.Write(notes[0]);
					for(int i = 1; i < 10; ++i)
						outWriter.Write(", " + notes[i]);
					outWriter.Write("\r\n");
				} else
				{
					// The first line that is neither a known header line nor a note ends the
					// header. That line is written by the copy loop below.
					break;
				}

				++nIndex;
				sline = inpReader.ReadLine();
				if (sline != null) sline = sline.Trim();
			}

			// If the header had no note line, one is inserted after the header lines and before
			// the first data line.
			if (addednote == false)
			{
				outWriter.Write(",,Note: ");
				outWriter.Write(notes[0]);
				for(int i = 1; i < 10; ++i)
					outWriter.Write(", " + notes[i]);
				outWriter.Write("\r\n");
			}

			// Copies the rest of the file. Each line is trimmed and ended with "\r\n", so tabs at
			// its ends are lost.
			while (sline != null)
			{
				outWriter.Write(sline + "\r\n");
				sline = inpReader.ReadLine();
				if (sline != null) sline = sline.Trim();
			}

			inpReader.Close();
			outWriter.Close();
			// As in the binary form, the side file with "X" appended replaces the original.
			File.Delete(fpath);
			File.Move(ofile, fpath);

			return 0;
		}

		/// <summary>
		/// Chooses by the ending of the path: "log" for the text form, "lgd" for binary, and -99
		/// for anything else.
		/// </summary>
		public static int SetPeriphNotes(string fpath, string[] notes)
		{
			if (fpath.ToLower().EndsWith("log"))
				return SetPeriphNotesASCII(fpath, notes);

			if (fpath.ToLower().EndsWith("lgd"))
				return SetPeriphNotesBinary(fpath, notes);

			return -99;
		}

		/// <summary>
		/// Copies a PerDX binary file from srcpath to destpath, keeping only interval records and
		/// readings with dtstart &lt;= time &lt; dtend. Returns -2 if the source is missing, -4 or
		/// -5 if the destination cannot be opened, -1 for other errors, and 0 on success.
		/// </summary>
		private static int SplitPerDXLogFile(string srcpath, string destpath, string fname, DateTime dtstart, DateTime dtend)
		{
			string	srcfile = srcpath;
			if (!srcfile.EndsWith("\\")) srcfile += "\\";
			srcfile += fname;

			string	dstfile = destpath;
			if (!dstfile.EndsWith("\\")) dstfile += "\\";
			dstfile += fname;

			Stream		inpStream = null;
			BinaryReader inpReader = null;
			if (File.Exists(srcfile) == true)
			{
				try
				{
					inpStream = File.Open(srcfile, FileMode.Open, FileAccess.Read, FileShare.Read);
					inpReader = new BinaryReader(inpStream);
				}
				catch (IOException e)
				{
					Console.WriteLine(e);
					MessageBox.Show("Unable to open file: " + srcfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return -1;
				}
			}
			else
			{
				MessageBox.Show("Unable to find file: " + srcfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return -2;
			}

			Stream		outStream = null;
			BinaryWriter outWriter = null;

			try
			{
				outStream = File.Open(dstfile, FileMode.Create, FileAccess.Write, FileShare.Write);
				outWriter = new BinaryWriter(outStream);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + dstfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return -4;
			}
			catch (UnauthorizedAccessException e)
			{ 
				Console.WriteLine(e); 
				MessageBox.Show("You do not have acces to this file: " + dstfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return -5;
			}

			FileHeader fheader = new FileHeader();

			// Read header from file
			if (fheader.ReadBinaryHeader(inpReader) < 0)
			{
				MessageBox.Show("Error reading file: " + srcfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return -1;
			}

			// Write header to binary file
			if (fheader.WriteBinaryHeader(outWriter) < 0)
			{
				MessageBox.Show("Error writing to file: " + dstfile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return -1;
			}

			Int32 notelen = inpReader.ReadInt32();
			outWriter.Write(notelen);					//Note length is 32 bytes
			if (notelen > 0)
			{
				// The note block is copied whole as ten 32-byte slots.
				byte[] arr_byte = new byte[10*32];
				arr_byte = inpReader.ReadBytes(arr_byte.Length);
				outWriter.Write(arr_byte);
			}
			
			PerDXLogEntryType logentry = new PerDXLogEntryType();
			// Marshal.SizeOf gives the 124-byte record, so each read takes exactly one record,
			// which GetObject turns into the struct.
			int size = Marshal.SizeOf(logentry);
			byte[] arr = new byte[size];
			bool eofile = false;

			while (inpReader.BaseStream.Position != inpReader.BaseStream.Length)
			{
				try
				{
					inpReader.Read(arr, 0, size);
					logentry = SiteAnalyzer.Utils.GetObject<PerDXLogEntryType>(arr);	//Martial byte array to structure

					DateTime recgetdate = Utils.Time_T2DateTime(logentry.logdate);
					// Readings before dtstart are dropped without stopping the loop.
					if (recgetdate >= dtstart && recgetdate < dtend)
					{
						outWriter.Write(arr);
					} 
					else if (logentry.logdate == 0xffffffff)
					{
						// The marker test comes before the end test, so an interval record is kept
						// rather than ending the copy.
						outWriter.Write(arr);
					}
					else if (recgetdate >= dtend)
					{
						// Copying stops at the first reading at or after dtend; anything later in
						// the file is not read.
						break;
					}
				}
				catch (EndOfStreamException) {}
				catch (IOException e)
				{
					Console.WriteLine(e);
					MessageBox.Show("File I/O error ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					// Records the I/O error so the method returns -1 after closing the files.
					eofile = true;						//Set end of file to indicate error
					break;
				}
			}

			outWriter.Close();
			outStream.Close();

			inpReader.Close();
			inpStream.Close();

			if (eofile == true)
				return -1;

			return 0;
		}

		/// <summary>
		/// Runs each PerDC or PerDX .lgd file in srcpath through the split for its layout. Returns
		/// the first negative result (any PerDX failure as -1) and leaves the remaining files
		/// alone.
		/// </summary>
		public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			string[] Filenms = Directory.GetFiles(srcpath);		//Get file names in source directory

			foreach (string Filenm in Filenms)
			{
				string fname = Path.GetFileName(Filenm);
				if (fname.ToLower().StartsWith("perdc") && fname.ToLower().EndsWith("lgd"))
				{
					// PerDC records are 16 bytes; TempHumLogFile.SplitPerLogFile does the split
					// using that size.
					int logrecsize = Marshal.SizeOf(typeof(PerDCLogEntryType));
					int retval = TempHumLogFile.SplitPerLogFile(srcpath, destpath, fname, logrecsize, dtstart, dtend);
					if (retval < 0)
						return retval;
				}
				else if (fname.ToLower().StartsWith("perdx") && fname.ToLower().EndsWith("lgd"))
				{
					if (SplitPerDXLogFile(srcpath, destpath, fname, dtstart, dtend) < 0)
						return -1;
				}
			}
			return 0;
		}
	}
}
