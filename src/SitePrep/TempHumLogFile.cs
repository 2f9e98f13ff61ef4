/*
 * Converts logger data files between a binary .lgd form and a tab-separated ASCII .log form, for
 * three file families: Temp1–Temp10, Hum1–Hum10 and "perth" files that hold a temperature and
 * humidity pair per record plus a note. Each single-file converter builds both paths by swapping
 * the four-character extension, uses FileHeader to read the header in one form and write it in the
 * other, and then streams the records across. Batch methods loop over file names or a directory
 * and stop at the first hard failure, and ToBinary and ToASCII run the three families in turn.
 * Further helpers read or rewrite a perth file's note in either form, and copy the records of a
 * given date range into a new binary file. Errors go to the console and a message box, and callers
 * get a negative code.
 */
namespace SitePrep {

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SiteAnalyzer;

/// <summary>
/// Holds only static helpers. PERIPH_VER is the only state the methods share.
/// </summary>
internal class TempHumLogFile {
	/// <summary>
	/// One record of a version-1 perth binary file: a time_t, then temperature and humidity. Pack =
	/// 1 makes Marshal.SizeOf return 12 (4 + 4 + 4). SplitLogFiles uses that as the fixed record
	/// stride, and log-interval records are written to the same 12 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
	public struct PerTHLogEntryType {
		public uint logdate;     // time_t
		public float tempval;
		public float humval;
		}

	/// <summary>
	/// Version number that SetPeriphNoteBinary writes. Readers treat any version above 0 as having
	/// a 32-byte note and float records.
	/// </summary>
	public const int PERIPH_VER = 1;

        // Conversion -- Individual file
        public static int TempFileToASCII(string fpath, ref string fname) {
                // Reads and writes in the same directory. fname comes back holding the .log name.
                return TempFileToASCII(fpath, fpath, ref fname);
                }

        /// <summary>
        /// Reads a binary Temp file (FileHeader header, Int32 version, then records of a 4-byte
        /// time_t and one data byte) and writes one line "time&lt;TAB&gt;value" per record after
        /// the ASCII header. Returns 0 on success, -1 if the source does not exist and -2 on any
        /// open or header failure.
        /// </summary>
        public static int TempFileToASCII(string srcpath, string dstpath, ref string fname) {  // Source path, destination path
                // Returns 0 if no problems
                // Differs from earlier time_t in that it does not write file to hard drive and read back in for error checking
                string fullpath = srcpath;
                if (!fullpath.EndsWith("\\"))
                        fullpath += "\\";
                // Drops the last four characters whatever they are, so "Temp3.lgd" becomes "Temp3"
                // before the new extension is added. A name shorter than four characters makes
                // Substring throw.
                fullpath += fname.Substring(0, fname.Length - 4) + ".lgd";

                string outpath = dstpath;
                if (!outpath.EndsWith("\\"))
                        outpath += "\\";
                outpath += fname.Substring(0, fname.Length - 4) + ".log";
                // Passes the output name back to the caller through the ref parameter.
                fname = fname.Substring(0, fname.Length - 4) + ".log";

                Stream inStream = null;
                BinaryReader inBinFile = null;
                // A missing source returns -1 rather than -2, so that the batch loops can skip
                // absent files but stop on real failures.
                if (File.Exists(fullpath))
                        try {
                                inStream = File.Open(fullpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                                inBinFile = new BinaryReader(inStream);
                                } catch (IOException e) {
                                        Console.WriteLine(e);
                                        MessageBox.Show("Unable to open file: " + fullpath);
                                        return (-2);
                                        }
		else
                        return (-1);
                /*** File is valid -- convert */

                FileHeader fheader = new FileHeader();
                // The binary header has to be consumed here, before the version field and records
                // can be read. On failure no output has been written yet.
                if (fheader.ReadBinaryHeader(inBinFile) < 0) {
                        inBinFile.Close();
                        inStream.Close();
                        MessageBox.Show("Error reading file: " + fullpath);
                        return (-2);
                        }

                // The header goes to outpath first. The StreamWriter below is opened in append
                // mode, so the records land after it.
                if (fheader.WriteASCIIHeader(outpath, fname) < 0) {
                	inBinFile.Close();
			inStream.Close();
                        return (-2);
                        }
                
                StreamWriter outASCII = null;
                try {
                	outASCII = new StreamWriter(outpath, true);  // Open file to append to end
                        } catch (IOException e) {
                                inBinFile.Close();
                                inStream.Close();
                        	Console.WriteLine(e);
                                MessageBox.Show("Unable to open file: " + outpath);
                                return (-2);
                        	}
                        
		DateTime logTime;
		string sLogTime;
		// TempFileToBinary writes this Int32 as 0. It is read only to step past it.
		inBinFile.ReadInt32();  /* First value is periph file version */
		bool EOF = false;
		// The first timestamp is read outside the loop. For a file with no records this read ends
		// conversion at once, and nothing follows the header.
		try {
			logTime = Utils.Time_T2DateTime(inBinFile.ReadUInt32());
			sLogTime = logTime.ToString("MMM dd, yy HH:mm:ss\t");
			outASCII.Write(sLogTime);
			} catch (EndOfStreamException) {
				EOF = true;
				}

		// Each pass writes the value that belongs to the pending timestamp and then reads the next
		// timestamp. An EndOfStreamException on that timestamp read is the normal end of the file.
		while (!EOF) {
                        /* Write data */
			Byte val = inBinFile.ReadByte();
			// Custom format: "0" prints the byte as an integer, followed by a literal CR LF. A
			// byte of 37 gives "37\r\n", which completes the line begun by the timestamp and tab.
			outASCII.Write(val.ToString("0\r\n"));  // File correct

                        /* Next date */
			try {
				logTime = Utils.Time_T2DateTime(inBinFile.ReadUInt32());
				sLogTime = logTime.ToString("MMM dd, yy HH:mm:ss\t");
				outASCII.Write(sLogTime);
                        	} catch (EndOfStreamException) {
					EOF = true;
                        		}
                	}

		inBinFile.Close();
                inStream.Close();
                outASCII.Close();
		return 0;
		}

        // Conversion -- all files
        public static bool TempToASCII(string fpath) {  // Directory where the files are placed
                string fname;
                int err;
                // Tries the fixed names Temp1.lgd to Temp10.lgd. A -1 (file absent) moves on to
                // the next name, and any lower code stops and returns false, leaving later files
                // unconverted.
                for (int z = 1; (z <= 10); ++z) {
                        fname = "Temp" + z + ".lgd";
                        err = TempFileToASCII(fpath, ref fname);
                        if (err < -1)  // == -1 if file does not exist
                                return (false);
                        }
                return (true);
                }

        // Conversion -- Individual file
        public static int TempFileToBinary(string fpath, ref string fname) {
                // Reads and writes in the same directory. fname comes back holding the .lgd name.
                return TempFileToBinary(fpath, fpath, ref fname);
                }

	/// <summary>
	/// Reverse of TempFileToASCII. It parses the ASCII header, writes the binary header and an
	/// Int32 version of 0, then turns each data line into a 4-byte time_t and one byte. The return
	/// codes are the same as TempFileToASCII's, and an existing output file is replaced through
	/// FileMode.Create.
	/// </summary>
	public static int TempFileToBinary(string srcpath, string dstpath, ref string fname) {
                // Returns 0 if no problems
                // Differs from earlier time_t in that it does not write file to hard drive and read back in for error checking
                string fullpath = srcpath;
                if (!fullpath.EndsWith("\\"))
                        fullpath += "\\";
                fullpath += fname.Substring(0, fname.Length - 4) + ".log";

                string outpath = dstpath;
                if (!outpath.EndsWith("\\"))
                        outpath += "\\";
                outpath += fname.Substring(0, fname.Length - 4) + ".lgd";
                fname = fname.Substring(0, fname.Length - 4) + ".lgd";
                
                // The existence check comes before any parsing, so a missing file costs nothing
                // and returns -1.
                if (!File.Exists(fullpath))
                        return (-1);

                StreamReader inASCII = null;
                FileHeader fheader = new FileHeader();
                Stream outStream = null;
                BinaryWriter outBinFile = null;

                // ReadASCIIHeader works from the path on its own. The StreamReader opened next
                // starts again at line one, which is why the header lines are skipped again
                // further down.
                if (fheader.ReadASCIIHeader(fullpath) < 0)
                        return (-2);
                
                try {
                        inASCII = new StreamReader(fullpath);
                        } catch (IOException e) {
                                Console.WriteLine(e);
                                MessageBox.Show("Unable to Open file: " + fullpath);
                                return (-2);
                                }

                if (inASCII != null) {
                        try {
                                outStream = File.Open(outpath,
						      FileMode.Create,
						      FileAccess.Write,
						      FileShare.Write);
                                outBinFile = new BinaryWriter(outStream);
                                } catch (IOException e) {
					inASCII.Close();
                                	Console.WriteLine(e);
                                	MessageBox.Show("Unable to Open file: " + outpath);
                                	return (-2);
                                	} catch (UnauthorizedAccessException e) {
						inASCII.Close();
						Console.WriteLine(e);
						MessageBox.Show("You do not have access to file: " + outpath);
						return (-2);
						}
				if (fheader.WriteBinaryHeader(outBinFile) < 0) {
                                        inASCII.Close();
                                        outBinFile.Close();
                                        outStream.Close();
                                        return (-2);
                                        }

                        // Writes an Int32 0, four bytes, which TempFileToASCII reads and discards.
                        outBinFile.Write(0);  /* version (0) */
                        
			// Skip intro header lines
                        string input = inASCII.ReadLine();
                        if (input != null)
                                input = input.Trim();
			// Header lines are empty or start with a comma. The first line that is neither is the
			// first data line, and it stays in input for the data loop. The empty test comes
			// first, so Substring(0, 1) only runs on a line that is not empty.
			while ((input != null) && ((input == "") || (input.Substring(0, 1) == ","))) {
			        input = inASCII.ReadLine();
			        if (input != null)
                                        input = input.Trim();
			        }

			// Rest of file is temperatures
			while (input != null) {
				// Empty lines and comma lines that turn up among the data are passed over.
				if ((input != "") && (input.Substring(0, 1) != ",")) {
					int start = 0;
					int end = input.IndexOf('\t');
					// The timestamp is the text before the first tab, so each data line must
					// contain a tab. It is parsed with Convert.ToDateTime and stored as time_t
					// through Utils.DateTime2Time_T.
					uint logTime = Utils.DateTime2Time_T(Convert.ToDateTime(input.Substring(start, end)));
					outBinFile.Write(logTime);
					start = end + 1;
					end = input.IndexOf('\t', start);
					// The value ends at the next tab, or at the end of the line if there is none.
					// In "time<TAB>37<TAB>x" the value is "37" and any extra columns are ignored.
					if (end < 0)
						end = input.Length;
					// Convert.ToByte requires an integer text from 0 to 255. "21.5" or "300"
					// throws.
					Byte val = Convert.ToByte(input.Substring(start, end - start));

					outBinFile.Write(val);
					}
				input = inASCII.ReadLine();
				if (input != null)
                                        input = input.Trim();
                        	}

			inASCII.Close();
                        outBinFile.Close();
                        outStream.Close();
			return (0);
		        }
                
		return (-2);
		}

        // Conversion -- all files
        public static bool TempToBinary(string fpath) {  // Directory where the files are placed
                string fname;
                int err;
                // Tries Temp1 to Temp10, as TempToASCII does.
                for (int z = 1; (z <= 10); ++z) {
                        fname = "Temp" + z + ".log";
                        err = TempFileToBinary(fpath, ref fname);
                        if (err < -1)  // == -1 if file does not exist
                                return (false);
                        }
                return (true);
		}

        // Conversion -- Individual file
        public static int HumFileToASCII(string fpath, ref string fname) {
                // Reads and writes in the same directory, the same as the Temp wrapper.
                return HumFileToASCII(fpath, fpath, ref fname);
                }

        /// <summary>
        /// Same layout and return codes as TempFileToASCII, applied to Hum files. Here the
        /// existence check runs before the open.
        /// </summary>
        public static int HumFileToASCII(string srcpath, string dstpath, ref string fname) {  // Source path, destination path
                // Returns 0 if no problems
                // Differs from earlier time_t in that it does not write file to hard drive and read back in for error checking
                string outpath = dstpath;
                if (!outpath.EndsWith("\\"))
                        outpath += "\\";
                outpath += fname.Substring(0, fname.Length - 4) + ".log";

                string fullpath = srcpath;
                if (!fullpath.EndsWith("\\"))
                        fullpath += "\\";
                fullpath += fname.Substring(0, fname.Length - 4) + ".lgd";
                fname = fname.Substring(0, fname.Length - 4) + ".log";
                
                // Returns -1 before any stream is opened, which the Hum batch loop treats as
                // "skip".
                if (!File.Exists(fullpath))
                        return (-1);

                Stream inStream = null;
                BinaryReader inBinFile = null;
                
                try {
                        inStream = File.Open(fullpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        inBinFile = new BinaryReader(inStream);
                        } catch (IOException e) {
                                Console.WriteLine(e);
                                MessageBox.Show("Unable to open file: " + fullpath);
                                return (-2);
                        	}

                FileHeader fheader = new FileHeader();
                if (fheader.ReadBinaryHeader(inBinFile) < 0) {
		        inBinFile.Close();
			inStream.Close();
                        MessageBox.Show("Error reading file: " + fullpath);
                        return (-2);
                        }

                if (fheader.WriteASCIIHeader(outpath, fname) < 0) {
                	inBinFile.Close();
			inStream.Close();
                        return (-2);
                        }
                
                StreamWriter outASCII = null;
                try {
                	outASCII = new StreamWriter(outpath, true);  // Open file to append to end
                        } catch (IOException e) {
                                inBinFile.Close();
                	        inStream.Close();
                        	Console.WriteLine(e);
                                MessageBox.Show("Unable to open file: " + outpath);
                                return (-2);
                        	}
                        
		
		DateTime logTime;
		string sLogTime;
                // The Int32 version is discarded, and every record is read as a time_t plus one
                // byte whatever its value.
                inBinFile.ReadInt32();  /* First value is periph file version */
		bool EOF = false;
		try {
			logTime = Utils.Time_T2DateTime(inBinFile.ReadUInt32());
			sLogTime = logTime.ToString("MMM dd, yy HH:mm:ss\t");
			outASCII.Write(sLogTime);
			} catch (EndOfStreamException) {
				EOF = true;
				}

		// Writes the value for the pending timestamp, then reads the next timestamp, until a
		// timestamp read hits the end of the stream.
		while (!EOF) {
                        /* Write data */
			Byte val = inBinFile.ReadByte();
			outASCII.Write(val.ToString("0\r\n"));  // File correct

                        /* Next date */
			try {
				logTime = Utils.Time_T2DateTime(inBinFile.ReadUInt32());
				sLogTime = logTime.ToString("MMM dd, yy HH:mm:ss\t");
				outASCII.Write(sLogTime);
                        	} catch (EndOfStreamException) {
					EOF = true;
                        		}
                	}

                inBinFile.Close();
                inStream.Close();
		outASCII.Close();
		return 0;
		}

        // Conversion -- all files
        public static bool HumToASCII(string fpath) {  // Directory where the files are placed
                string fname;
                int err;
                // Tries Hum1.lgd to Hum10.lgd. Missing files are skipped, and any other failure
                // stops the loop with false.
                for (int z = 1; (z <= 10); ++z) {
                        fname = "Hum" + z + ".lgd";
                        err = HumFileToASCII(fpath, ref fname);
                        if (err < -1)  // == -1 if file does not exist
                                return (false);
                        }
                return (true);
                }

        // Conversion -- Individual file
        public static int HumFileToBinary(string fpath, ref string fname) {
                // Reads and writes in the same directory.
                return HumFileToBinary(fpath, fpath, ref fname);
                }

	/// <summary>
	/// Same steps and return codes as TempFileToBinary, applied to Hum files. Each data line
	/// becomes a time_t and one byte.
	/// </summary>
	public static int HumFileToBinary(string srcpath, string dstpath, ref string fname) {
                // Returns 0 if no problems
                // Differs from earlier time_t in that it does not write file to hard drive and read back in for error checking
                string fullpath = srcpath;
                if (!fullpath.EndsWith("\\"))
                        fullpath += "\\";
                fullpath += fname.Substring(0, fname.Length - 4) + ".log";

                string outpath = dstpath;
                if (!outpath.EndsWith("\\"))
                        outpath += "\\";
                outpath += fname.Substring(0, fname.Length - 4) + ".lgd";
                fname = fname.Substring(0, fname.Length - 4) + ".lgd";
                
                if (!File.Exists(fullpath))
                        return (-1);

                StreamReader inASCII = null;
                FileHeader fheader = new FileHeader();
                Stream outStream = null;
                BinaryWriter outBinFile = null;

                if (fheader.ReadASCIIHeader(fullpath) < 0)
                        return (-2);
                
                try {
                        inASCII = new StreamReader(fullpath);
                        } catch (IOException e) {
                                Console.WriteLine(e);
                                MessageBox.Show("Unable to Open file: " + fullpath);
                                return (-2);
                                }

                if (inASCII != null) {
                        try {
                                outStream = File.Open(outpath,
						      FileMode.Create,
						      FileAccess.Write,
						      FileShare.Write);
                                outBinFile = new BinaryWriter(outStream);
                                } catch (IOException e) {
					inASCII.Close();
                                	Console.WriteLine(e);
                                	MessageBox.Show("Unable to Open file: " + outpath);
                                	return (-2);
                                	} catch (UnauthorizedAccessException e) {
						inASCII.Close();
						Console.WriteLine(e);
						MessageBox.Show("You do not have access to file: " + outpath);
						return (-2);
						}
				if (fheader.WriteBinaryHeader(outBinFile) < 0) {
					inASCII.Close();
                                        outBinFile.Close();
                                        outStream.Close();
                                        return (-2);
                                        }

                        // Writes the Int32 version 0 that HumFileToASCII reads and discards.
                        outBinFile.Write(0);  /* version (0) */
                        
			// Skip intro header lines
                        string input = inASCII.ReadLine();
                        if (input != null)
                                input = input.Trim();
			// Stops at the first line that is neither empty nor comma-led. That line stays in
			// input for the data loop.
			while ((input != null) && ((input == "") || (input.Substring(0, 1) == ","))) {
			        input = inASCII.ReadLine();
			        if (input != null)
                                        input = input.Trim();
			        }

			// Rest of file is humidity values
			while (input != null) {
				// Needs "time<TAB>value" with an integer value from 0 to 255, as in the Temp
				// converter.
				if ((input != "") && (input.Substring(0, 1) != ",")) {
					int start = 0;
					int end = input.IndexOf('\t');
					uint logTime = Utils.DateTime2Time_T(Convert.ToDateTime(input.Substring(start, end)));
					outBinFile.Write(logTime);
					start = end + 1;
					end = input.IndexOf('\t', start);
					if (end < 0)
						end = input.Length;
					Byte val = Convert.ToByte(input.Substring(start, end - start));

					outBinFile.Write(val);
					}
				input = inASCII.ReadLine();
				if (input != null)
                                        input = input.Trim();
                        	}

			inASCII.Close();
                        outBinFile.Close();
                        outStream.Close();
			return (0);
		        }
                
		return (-2);
		}

        // Conversion -- all files
        public static bool HumToBinary(string fpath) {  // Directory where the files are placed
                string fname;
                int err;
                // Tries Hum1 to Hum10, as HumToASCII does.
                for (int z = 1; (z <= 10); ++z) {
                        fname = "Hum" + z + ".log";
                        err = HumFileToBinary(fpath, ref fname);
                        if (err < -1)  // == -1 if file does not exist
                                return (false);
                        }
                return (true);
		}

        // Conversion -- Individual file -- PERIPH has periph note as header, so skip the ASCII header
        public static int PeriphFileToBinary(string fpath, ref string fname) {
                // Reads and writes in the same directory. The note is taken from the parsed header
                // instead of the note line.
                return PeriphFileToBinary(fpath, fpath, ref fname);
                }

	/// <summary>
	/// Builds a version-1 perth binary file: FileHeader header, Int32 1, a 32-byte note, then
	/// 12-byte records. A data record is time_t, float temperature and float humidity. A
	/// log-interval record is uint.MaxValue, Int32 interval and Int32 0. Return codes are 0, -1 for
	/// a missing source and -2 for failures.
	/// </summary>
	public static int PeriphFileToBinary(string srcpath, string dstpath, ref string fname) {
                // Returns 0 if no problems
                // Differs from earlier time_t in that it does not write file to hard drive and read back in for error checking
                string fullpath = srcpath;
                if (!fullpath.EndsWith("\\"))
                        fullpath += "\\";
                fullpath += fname.Substring(0, fname.Length - 4) + ".log";

                string outpath = dstpath;
                if (!outpath.EndsWith("\\"))
                        outpath += "\\";
                outpath += fname.Substring(0, fname.Length - 4) + ".lgd";
                fname = fname.Substring(0, fname.Length - 4) + ".lgd";
                
                if (!File.Exists(fullpath))
                        return (-1);

                StreamReader inASCII = null;
                FileHeader fheader = new FileHeader();
                Stream outStream = null;
                BinaryWriter outBinFile = null;

                // The header parse is where m_PeriphNote is filled in, before it is written below.
                if (fheader.ReadASCIIHeader(fullpath) < 0)
                        return (-2);
                
                try {
                        inASCII = new StreamReader(fullpath);
                        } catch (IOException e) {
                                Console.WriteLine(e);
                                MessageBox.Show("Unable to Open file: " + fullpath);
                                return (-2);
                                }

                if (inASCII != null) {
                        try {
                                outStream = File.Open(outpath,
						      FileMode.Create,
						      FileAccess.Write,
						      FileShare.Write);
                                outBinFile = new BinaryWriter(outStream);
                                } catch (IOException e) {
					inASCII.Close();
                                	Console.WriteLine(e);
                                	MessageBox.Show("Unable to Open file: " + outpath);
                                	return (-2);
                                	} catch (UnauthorizedAccessException e) {
						inASCII.Close();
						Console.WriteLine(e);
						MessageBox.Show("You do not have access to file: " + outpath);
						return (-2);
						}
				if (fheader.WriteBinaryHeader(outBinFile) < 0) {
					inASCII.Close();
                                        outBinFile.Close();
                                        outStream.Close();
                                        return (-2);
                                        }

                        // Int32 1. PeriphFileToASCII and GetPeriphNoteBinary expect the 32-byte
                        // note after this value whenever it is above 0.
                        outBinFile.Write(0x01);  /* Periph file version ==> 1 */
                        // The note is written as a fixed 32-byte field so that records always
                        // start at the same offset after the header.
                        byte[] note = Utils.StrToByteArray(fheader.m_PeriphNote);
			int count = note.Length;
                        // Resize pads with zero bytes up to 32; a note longer than 32 bytes is cut
                        // off. A note of 32 bytes or more gets no terminating null.
                        Array.Resize<byte>(ref note, 32);  // pad with nulls
			if (count < 32)
				note[count] = 0;

                        outBinFile.Write(note);
                        
                        /* Skip intro header lines -- actually only 5 lines; last has note; but skip note - we have it stored above */
                        string input = inASCII.ReadLine();
                        if (input != null)
                                input = input.Trim();
			// Header skipping also stops at a ",,LogInterval:" line even though it starts with a
			// comma, so the first interval line reaches the data loop and is stored.
			while ((input != null) && !input.StartsWith(",,LogInterval:") && ((input == "") || (input.Substring(0, 1) == ","))) {
			        input = inASCII.ReadLine();
			        if (input != null)
                                        input = input.Trim();
			        }

			// Rest of file is data
			while (input != null) {
				// A data line is "time<TAB>temp<TAB>hum". Empty lines and other comma lines are
				// ignored.
				if ((input != "") && (input.Substring(0, 1) != ",")) {
					int start = 0;
					int end = input.IndexOf('\t');
					uint logTime = Utils.DateTime2Time_T(Convert.ToDateTime(input.Substring(start, end)));
					outBinFile.Write(logTime);
					start = end + 1;
					end = input.IndexOf('\t', start);
					if (end < 0)
						end = input.Length;
					// Convert.ToSingle parses the text using the current culture's number format.
					float tempVal = Convert.ToSingle(input.Substring(start, end - start));
					outBinFile.Write(tempVal);
					start = end + 1;
					// Humidity runs from just after the second tab to the end of the line. For
					// "time<TAB>21.50<TAB>40.00" it is "40.00".
					end = input.Length;
					float humVal = Convert.ToSingle(input.Substring(start, end - start));

					outBinFile.Write(humVal);
					}
				else if (input.StartsWith(",,LogInterval:")) {
                                        // uint.MaxValue takes the time slot to mark an interval
                                        // record. The interval and a 0 pad fill the 8 bytes a data
                                        // record uses for its floats, which keeps every record at
                                        // 12 bytes. For ",,LogInterval: 60" the text after ':' is
                                        // " 60", which converts to 60.
                                        outBinFile.Write(uint.MaxValue);  // a log interval line
                                        int i = Convert.ToInt32(input.Substring(input.IndexOf(':') + 1));  // That first number is log interval
                                        outBinFile.Write(i);
                                        outBinFile.Write(0);  // padding occupying the value field normally
                                        }
				input = inASCII.ReadLine();
				if (input != null)
                                        input = input.Trim();
                        	}

			inASCII.Close();
                        outBinFile.Close();
                        outStream.Close();
                        
			return (0);
		        }
                
		return (-2);
		}

        // Conversion -- all files
        public static bool PeriphToASCII(string destpath) {  // Directory where the files are placed
                // Converts each file in destpath whose name, ignoring case, starts with "perth"
                // and ends with "lgd", writing the output beside it. Any negative result stops the
                // scan, including -1, which PeriphFileToASCII also returns on a read error.
                foreach (string fullpath in Directory.GetFiles(destpath)) {
                        string fname = Path.GetFileName(fullpath);
                        if (fname.ToLower().StartsWith("perth") && fname.ToLower().EndsWith("lgd")) {
                                if (PeriphFileToASCII(destpath, ref fname) < 0)
                                        return (false);
                                }
                        }
                return (true);
                }

        // Conversion -- all files
        public static bool PeriphToBinary(string destpath) {  // Directory where the files are placed
                // Converts each "perth…log" file in destpath, ignoring case. The first negative
                // result stops the scan and returns false.
                foreach (string fullpath in Directory.GetFiles(destpath)) {
                        string fname = Path.GetFileName(fullpath);
                        if (fname.ToLower().StartsWith("perth") && fname.ToLower().EndsWith("log")) {
                                if (PeriphFileToBinary(destpath, ref fname) < 0)
                                        return (false);
                                }
                        }
                return (true);
		}

        // Conversion -- Individual file
        public static int PeriphFileToASCII(string fpath, ref string fname) {
                // Reads and writes in the same directory. fname comes back holding the .log name.
                return PeriphFileToASCII(fpath, fpath, ref fname);
                }

        /// <summary>
        /// Writes the ASCII header, a ",,Note: " line, a column heading line and one line per
        /// record. It handles version 0 files (two byte values, UInt16 interval) and version 1
        /// files (two floats, Int32 interval plus a 4-byte filler). Returns 0, -1 for a missing
        /// source or a read error, and -2 for open or header failures.
        /// </summary>
        public static int PeriphFileToASCII(string srcpath, string dstpath, ref string fname) {  // Source path, destination path
                // Returns 0 if no problems
                // Differs from earlier time_t in that it does not write file to hard drive and read back in for error checking
                string fullpath = srcpath;
                if (!fullpath.EndsWith("\\"))
                        fullpath += "\\";
                fullpath += fname.Substring(0, fname.Length - 4) + ".lgd";

                string outpath = dstpath;
                if (!outpath.EndsWith("\\"))
                        outpath += "\\";
                outpath += fname.Substring(0, fname.Length - 4) + ".log";
                fname = fname.Substring(0, fname.Length - 4) + ".log";
                
                Stream inStream = null;
                BinaryReader inBinFile = null;
                if (File.Exists(fullpath))
                        try {
                                inStream = File.Open(fullpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                                inBinFile = new BinaryReader(inStream);
                                } catch (IOException e) {
                                        Console.WriteLine(e);
                                        MessageBox.Show("Unable to open file: " + fullpath);
                                        return (-2);
                                        }
		else
                        return (-1);
                /*** File is valid -- convert */

                FileHeader fheader = new FileHeader();
                if (fheader.ReadBinaryHeader(inBinFile) < 0) {
                        inBinFile.Close();
                        inStream.Close();
                        MessageBox.Show("Error reading file: " + fullpath);
                        return (-2);
                        }

                if (fheader.WriteASCIIHeader(outpath, fname) < 0) {
                	inBinFile.Close();
			inStream.Close();
                        return (-2);
                        }

                // Version 0 has no note field, so the note stays "" and records follow at once.
                int vers = inBinFile.ReadInt32();
		string note = "";
		if (vers > 0) {
			Byte[] barray = new Byte[32];
			barray = inBinFile.ReadBytes(barray.Length);
			note = Utils.ByteArrayToString(barray);
			}

                StreamWriter outASCII = null;
                try {
                	outASCII = new StreamWriter(outpath, true);  // Open file to append to end
                        } catch (IOException e) {
                                inBinFile.Close();
                                inStream.Close();
                        	Console.WriteLine(e);
                                MessageBox.Show("Unable to open file: " + outpath);
                                return (-2);
                        	}
                        
                // The note and column lines are written here, not by FileHeader.
                // GetPeriphNoteASCII and SetPeriphNoteASCII look for this ",,Note: " prefix.
                outASCII.Write(",,Note: " + note + "\r\n");
                outASCII.Write(",,Date/Time        \tTemp\tHum\r\n");

		bool EOF = false;
		while (!EOF) {
                        try {
	                        /* Write data */
				uint FirstVal = inBinFile.ReadUInt32();
				// The leading uint tells the record types apart: uint.MaxValue marks an interval
				// record, and any other value is a time_t.
				if (FirstVal == uint.MaxValue)  {
					/* Not time value -- Log Interval line */
					int logInterval = 0;
					// Version 0 stores the interval in 2 bytes. Version 1 uses an Int32 followed
					// by a 4-byte field that is read and thrown away, keeping the record at 12
					// bytes.
					if (vers == 0)
						logInterval = inBinFile.ReadUInt16();
					else {
						logInterval = inBinFile.ReadInt32();
						float dummy = inBinFile.ReadSingle();
						}
					outASCII.Write(",,LogInterval: " + logInterval + "\r\n");
					}
				else {
					DateTime logTime = Utils.Time_T2DateTime(FirstVal);
					string sLogTime = logTime.ToString("MMM dd, yy HH:mm:ss\t");
					outASCII.Write(sLogTime);

					// Version 0 values are single bytes printed as integers, for example
					// "21\t40\r\n".
					if (vers == 0) {
						Byte val = inBinFile.ReadByte();
						outASCII.Write(val.ToString("0\t"));
						val = inBinFile.ReadByte();
						outASCII.Write(val.ToString("0\r\n"));
						}
					else {
						float val = inBinFile.ReadSingle();
						// NaN and Single.MaxValue readings are printed as 0.
						if (Single.IsNaN(val) || (val == Single.MaxValue))
							val = 0;
						// "0.00" gives two decimals: 21.5 is written as "21.50" followed by a tab.
						outASCII.Write(val.ToString("0.00\t"));  // File correct
						val = inBinFile.ReadSingle();
						if (Single.IsNaN(val) || (val == Single.MaxValue))
							val = 0;
						outASCII.Write(val.ToString("0.00\r\n"));  // File correct
						}
					}
                        	} catch (EndOfStreamException) {
						// The end of the stream at any read within a record ends the loop and
						// counts as success.
						EOF = true;
                        		} catch (IOException e) {
						// An I/O error closes all three streams and returns -1, the same code as a
						// missing file.
						Console.WriteLine(e);
						inBinFile.Close();
						inStream.Close();
						outASCII.Close();
						return (-1);
						}
                	}

		inBinFile.Close();
                inStream.Close();
		outASCII.Close();
		return 0;
		}

        /// <summary>
        /// Converts the Temp, Hum and perth files in that order. Once one family returns false, the
        /// later families are not tried.
        /// </summary>
        public static bool ToBinary(string fpath) {
		          bool flag;
		          flag = TempToBinary(fpath);
		          if (flag)
				  flag = HumToBinary(fpath);
		          if (flag)
				  flag = PeriphToBinary(fpath);
		          return (flag);
		     	 }
		              
		/// <summary>
		/// Converts the Temp, Hum and perth binaries in that order, stopping at the first family
		/// that returns false.
		/// </summary>
		public static bool ToASCII(string fpath) {
		          bool flag;
		          flag = TempToASCII(fpath);
		          if (flag)
				  flag = HumToASCII(fpath);
		          if (flag)
				  flag = PeriphToASCII(fpath);
		          return (flag);
		    	  }

	/// <summary>
	/// Reads only the binary header, the version and the 32-byte note. A version 0 file gives an
	/// empty note. Returns 0, -1 for a missing file and -2 for open or header errors.
	/// </summary>
	private static int GetPeriphNoteBinary(string fpath, ref string note) {

		Stream inStream = null;
                BinaryReader inBinFile = null;

		if (File.Exists(fpath))
			try {
				inStream = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
				inBinFile = new BinaryReader(inStream);
				} catch (IOException e) {
					Console.WriteLine(e);
					MessageBox.Show("Unable to open file: " + fpath);
					return (-2);
					}
		else
			return (-1);
		/*** File is valid -- read */

                FileHeader fheader = new FileHeader();
                if (fheader.ReadBinaryHeader(inBinFile) < 0) {
                        inBinFile.Close();
                        inStream.Close();
                        MessageBox.Show("Error reading file: " + fpath);
                        return (-2);
                        }

                int vers = inBinFile.ReadInt32();
		note = "";
		if (vers > 0) {
			Byte[] barray = new Byte[32];
			barray = inBinFile.ReadBytes(barray.Length);
			note = Utils.ByteArrayToString(barray);
			}
		 
		inBinFile.Close();
         	inStream.Close();
		return 0;
		}

	/// <summary>
	/// Looks at no more than the first ten lines for ",,Note: ". If none is found, note is left ""
	/// and the method still returns 0.
	/// </summary>
	private static int GetPeriphNoteASCII(string fpath, ref string note) {
		if (!File.Exists(fpath))
			return (-1);

                StreamReader inASCII = null;
                try {
                        inASCII = new StreamReader(fpath);
                        } catch (IOException e) {
                                Console.WriteLine(e);
                                MessageBox.Show("Unable to Open file: " + fpath);
                                return (-2);
                                }
                
		/*** File is valid -- read ***/
		note = "";
                // Lines are trimmed before the prefix test, so leading spaces do not hide the note
                // line.
                for (int z = 0; (z < 10); ++z) {
                        string input = inASCII.ReadLine();
			if (input != null) {
		        	input = input.Trim();
                       		if (input.StartsWith(",,Note: ")) {
					note = input.Substring(",,Note: ".Length);
					break;
                       			}
			        }
                	}
  		
		inASCII.Close();
		return 0;
		}

	/// <summary>
	/// Rewrites a perth binary file with a new note, through a temporary copy at fpath + "X" that
	/// then replaces the original. A version 0 file is converted to the PERIPH_VER layout on the
	/// way. Returns 0, -1 for a missing file, -2 if the source cannot be opened, -3 if the copy
	/// cannot be created, -4 for a header read error and -5 for a header write error.
	/// </summary>
	private static int SetPeriphNoteBinary(string fpath, string note) {
		Stream inStream = null;
                BinaryReader inBinFile = null;
		if (File.Exists(fpath))
			try {
				inStream = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
				inBinFile = new BinaryReader(inStream);
				} catch (IOException e) {
					Console.WriteLine(e);
					MessageBox.Show("Unable to open file: " + fpath);
					return (-2);
					}
	    else
			return (-1);


                Stream outStream = null;
		string newpath = fpath + "X";
                BinaryWriter outBinFile = null;
                
                try {
                        outStream = File.Open(newpath, FileMode.Create, FileAccess.Write, FileShare.Write);
                        outBinFile = new BinaryWriter(outStream);
                        } catch (IOException e) {
                            	inBinFile.Close();
				Console.WriteLine(e);
                            	MessageBox.Show("Unable to Open file: " + newpath);
                            	return (-3);
                            	} catch (UnauthorizedAccessException e) {
                            		inBinFile.Close();
					Console.WriteLine(e);
					MessageBox.Show("You do not have access to file: " + newpath);
					return (-3);
					}
				
		FileHeader fheader = new FileHeader();
                // The header is copied unchanged, through FileHeader, from the source to the copy.
                if (fheader.ReadBinaryHeader(inBinFile) < 0) {
                        outBinFile.Close();
                        outStream.Close();
                        inBinFile.Close();
                        inStream.Close();
                        MessageBox.Show("Error reading file: " + fpath);
                        return (-4);
                        }

                if (fheader.WriteBinaryHeader(outBinFile) < 0) {
                        outBinFile.Close();
                        outStream.Close();
                        inBinFile.Close();
                        inStream.Close();
                        MessageBox.Show("Error writing file: " + newpath);
                        return (-5);
                        }

                // The old note, if any, is read only to move past it. The new note is written in
                // its place.
                int vers = inBinFile.ReadInt32();
		if (vers > 0) {
			Byte[] barray = new Byte[32];
			barray = inBinFile.ReadBytes(barray.Length);
			}
		 
                /* Write header */
                outBinFile.Write(PERIPH_VER);

                byte[] inote = new byte[32];
                // The 32-byte array is replaced by the result of StrToByteArray; the padding loop
                // then fills the note to 32 bytes. A note longer than 32 bytes is cut to its first
                // 32 bytes.
                inote = Utils.StrToByteArray(note);
                // A 20-byte note writes 20 bytes here and then 12 zero bytes in the loop. At 32
                // bytes or more the loop runs no times.
                outBinFile.Write(inote, 0, Math.Min(inote.Length, 32));
                for (int z = 0; (z < 32 - inote.Length); z++)
                        outBinFile.Write((byte)0);
                
		/* Write rest of file */
		try {
			// Ends only when a read throws EndOfStreamException, which is caught below.
			while (true) {
				if (vers == 0) {
					uint firstVal = inBinFile.ReadUInt32();
					if (firstVal == uint.MaxValue) {
						// The 2-byte interval is widened to an Int32 and written twice. The second
						// copy fills the 4-byte slot that PeriphFileToBinary fills with 0, and
						// PeriphFileToASCII reads that slot as a float and discards it.
						int logInterval = inBinFile.ReadUInt16();
						outBinFile.Write(firstVal);
						outBinFile.Write(logInterval);
						outBinFile.Write(logInterval);
						}
					else {
						// Version 0 byte readings become floats, so 21 is stored as 21.0, matching
						// the version-1 data record layout.
						float temp = inBinFile.ReadByte();
						float hum = inBinFile.ReadByte();
						outBinFile.Write(firstVal);
						outBinFile.Write(temp);
						outBinFile.Write(hum);
						}
					}
				else {
					// Version 1 records already have the target layout, so the rest of the file is
					// copied one byte at a time.
					byte c = inBinFile.ReadByte();
					outBinFile.Write(c);
					}  	
				}  // Forever -- ReadByte() throws an exception when no more to read
					
			} catch (EndOfStreamException) {
				}

		inBinFile.Close();
		inStream.Close();
		outBinFile.Close();
		outStream.Close();
		// The original is deleted only after every stream is closed. The finished copy then takes
		// its name.
		System.IO.File.Delete(fpath);
		System.IO.File.Move(newpath, fpath);
		
		return 0;
		}

	/// <summary>
	/// Rewrites an ASCII perth file through fpath + "X". Known header lines are copied, the
	/// ",,Note:" line is replaced, or a new note line is added if there is none, and the rest of
	/// the file is copied. Returns 0, -1 for a missing file and -2 if either file cannot be opened.
	/// </summary>
	private static int SetPeriphNoteASCII(string fpath, string note) {
		if (!File.Exists(fpath))
			return (-1);

		string newpath = fpath + "X";

                StreamReader inASCII = null;
                try {
                        inASCII = new StreamReader(fpath);
                        } catch (IOException e) {
                                Console.WriteLine(e);
                                MessageBox.Show("Unable to Open file: " + fpath);
                                return (-2);
                                }

                StreamWriter outASCII = null;
                try {
                        outASCII = new StreamWriter(newpath);
                        } catch (IOException e) {
                                Console.WriteLine(e);
                                MessageBox.Show("Unable to Open file: " + newpath);
                                return (-2);
                                }

		string input = inASCII.ReadLine();
		if (input != null)
			input = input.Trim();
                int z = 0;
		bool FoundNote = false;
		while ((z < 10) && (input != null)) {
                	// Checks at most the first ten lines. Empty lines and the listed tag lines are
                	// copied as they are. The first line that fits neither branch ends the header
                	// scan and stays in input.
                	if ((input == "") || input.StartsWith(",,Filename:") || input.StartsWith(",,EPA ID:") || input.StartsWith(",,SITE ID:") || input.StartsWith(",,Version:") || input.StartsWith(",,Model:")) {
				outASCII.Write(input + "\r\n");
				}
			else if (input.Substring(0, 7) == ",,Note:") {
				FoundNote = true;
			       	outASCII.Write(",,Note: " + note + "\r\n");
				}
			else
				break;
                	++z;
			input = inASCII.ReadLine();
			if (input != null)
				input = input.Trim();
                	}
		// If no note line was seen, the new note goes after the copied header lines, just before
		// the first other line.
		if (!FoundNote)
			outASCII.Write(",,Note: " + note + "\r\n");
		// write rest of file
		while (input != null) {
			outASCII.Write(input + "\r\n");
			input = inASCII.ReadLine();
			if (input != null)
				input = input.Trim();
			}

		inASCII.Close();
		outASCII.Close();
		// The copy replaces the original only once both files are closed.
		System.IO.File.Delete(fpath);
		System.IO.File.Move(newpath, fpath);
		return 0;
		}

	public static int GetPeriphNote(string fpath, ref string note) {
		// Chooses the reader by the name's ending, ignoring case. The test does not require a dot,
		// and any other ending returns -99.
		if (fpath.ToLower().EndsWith("log"))
			return GetPeriphNoteASCII(fpath, ref note);
		else if (fpath.ToLower().EndsWith("lgd"))
			return GetPeriphNoteBinary(fpath, ref note);
		else
			return -99;
		}
	public static int SetPeriphNote(string fpath, string note) {
		// Chooses the writer by the name's ending, ignoring case. Any other ending returns -99 and
		// leaves the file untouched.
		if (fpath.ToLower().EndsWith("log"))
			return SetPeriphNoteASCII(fpath, note);
		else if (fpath.ToLower().EndsWith("lgd"))
			return SetPeriphNoteBinary(fpath, note);
		else
			return -99;
		}

	/// <summary>
	/// Copies a perth binary file to destpath under the same name, keeping only the records whose
	/// time falls in [dtstart, dtend) plus every log-interval record. Records are read in fixed
	/// blocks of sz bytes. Returns 0, -1 for an open or header error or a read error, -2 for a
	/// missing source, and -4 or -5 if the output cannot be created.
	/// </summary>
	public static int SplitPerLogFile(string srcpath, string destpath, string fname, int sz, DateTime dtstart, DateTime dtend) {  /* dtend is exclusive */
		string fullpath = srcpath;
                if (!fullpath.EndsWith("\\"))
                        fullpath += "\\";
                fullpath += fname;

                string outpath = destpath;
                if (!outpath.EndsWith("\\"))
                        outpath += "\\";
                outpath += fname;
                
                Stream inStream = null;
                BinaryReader inBinFile = null;
                if (File.Exists(fullpath))
                        try {
                                inStream = File.Open(fullpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                                inBinFile = new BinaryReader(inStream);
                                } catch (IOException e) {
					Console.WriteLine(e);
                                        MessageBox.Show("Unable to open file: " + fullpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return (-1);
                                        }
                else {
                        MessageBox.Show("Unable to find file: " + fullpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return (-2);
                        }
                /*** Source file is valid */
                
                Stream outStream = null;
                BinaryWriter outBinFile = null;
                try {
                        outStream = File.Open(outpath, FileMode.Create, FileAccess.Write, FileShare.Write);
                        outBinFile = new BinaryWriter(outStream);
                        } catch (IOException e) {
					Console.WriteLine(e);
                                        MessageBox.Show("Unable to open file: " + outpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return (-4);
                                        } catch (UnauthorizedAccessException e) {
						Console.WriteLine(e);
                                        	MessageBox.Show("You do not have acces to this file: " + outpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        	return (-5);
                                        	}
                
		FileHeader fheader = new FileHeader();
                if (fheader.ReadBinaryHeader(inBinFile) < 0) {
                        MessageBox.Show("Error reading file: " + fullpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return (-1);
                        }

                if (fheader.WriteBinaryHeader(outBinFile) < 0) {
                        MessageBox.Show("Error writing to file: " + outpath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return (-1);
                        }
				
		/* Copy header */
		int vers = inBinFile.ReadInt32();
                // The version is copied as is, and for version 1 the 32-byte note follows.
                outBinFile.Write(vers);
		// For a version 0 file the output gets only the header and the version, and 0 is returned.
		if (vers > 0) {
			Byte[] barray = new Byte[32];
			barray = inBinFile.ReadBytes(barray.Length);
			outBinFile.Write(barray);
			}
		else
			return (0);  // Header old version (temperature)

		/* Copy data */
		Byte[] buf = new Byte[sz];  /* Log data -- >=1 uint var */
		bool readError = false;
		// Each pass reads one sz-byte record, until the stream position reaches the end of the
		// file.
		while (inBinFile.BaseStream.Position != inBinFile.BaseStream.Length) {
			try {
				inBinFile.Read(buf, 0, sz);
				// The first four bytes of the buffer are the record's time value, or the
				// uint.MaxValue interval marker.
				uint logtick = Utils.Bytes2UInt32(buf);
		                DateTime logDate = Utils.Time_T2DateTime(logtick);
				// The start is inclusive and the end exclusive. With dtstart at midnight and dtend
				// one day later, a record at 23:59 the same day is copied, while a record at the
				// next midnight hits the break below and ends the copy. This relies on records
				// being in time order.
				if ((logDate >= dtstart) && (logDate < dtend)) 
		                        outBinFile.Write(buf);
				else if (logtick == uint.MaxValue)
				        outBinFile.Write(buf);  // All log interval lines - write them
			        else if (logDate >= dtend)
					break;  // Done with range, and file is presorted, so break
			    	} catch (EndOfStreamException) {
					} catch (IOException e) {
						Console.WriteLine(e);
						MessageBox.Show("File I/O error ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						readError = true;
						break;
                        			}
			}
		
		outBinFile.Close();
                outStream.Close();
		inBinFile.Close();
		inStream.Close();
		
		if (readError)
                    return (-1);
                
                return (0); 
                }

        public static int SplitLogFiles(string srcpath, string destpath, DateTime dtstart, DateTime dtend) {
                // Splits every "perth…lgd" file in srcpath, ignoring case, into destpath. The
                // first negative code from SplitPerLogFile stops the scan and is passed back to
                // the caller unchanged.
                foreach (string fullpath in Directory.GetFiles(srcpath)) {
			string fname = Path.GetFileName(fullpath);
                        if (fname.ToLower().StartsWith("perth") && fname.ToLower().EndsWith("lgd")) {
                                // 12 bytes from the packed PerTHLogEntryType, which matches both
                                // the data records and the interval records.
                                int logsz = Marshal.SizeOf(typeof(PerTHLogEntryType));
                                int ret = SplitPerLogFile(srcpath, destpath, fname, logsz, dtstart, dtend);
                                if (ret < 0)
                                    	return (ret);
			    	}
                	}
                return (0);
                }
	}
}
