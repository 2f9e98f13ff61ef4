using System;
using System.IO;
using System.Windows.Forms;

namespace SitePrep
{
	/// <summary>
	/// Provides functionality for interacting with the data files
	/// </summary>
	/// 
	internal class SnapshotFile
	{
		#region Constants
		
		/// <summary>
		/// Each record in the snapshot logs begins with this marker. Readers check it to tell a
		/// versioned record from the old marker-less layout, and the repair scan searches for it to
		/// resync.
		/// </summary>
		public const short SNAPSHOT_MARKER		= 0x1234;
		/// <summary>
		/// This is the version FileToBinary stamps on its output. Any value other than 0 makes the
		/// ASCII readers treat the samples as floats rather than tenths held in Int16.
		/// </summary>
		public const short SNAPSHOT_VERSION		= 1;
		/// <summary>
		/// Every record in a zoom-settings file must start with this marker. A mismatch aborts the
		/// whole conversion.
		/// </summary>
		public const short ZS_MARKER			= 0x2468;
		/// <summary>
		/// Every record in a Y-axis-range file must start with this marker.
		/// </summary>
		public const short YAXISRANGE_MARKER	= 0x3579;
		/// <summary>
		/// Every record in a page-definition file must start with this marker.
		/// </summary>
		public const short PAGEDEF_MARKER		= 0x3456;

		#endregion

		#region PrebuffDuration Functions

		/// <summary>
		/// Reads the pre-buffer length from the end of a file (.lgd file).
		/// This is version 2and greater, so this assumes the file position is set to 
		/// the start of the SYSTEMLOGEVENT structure
		/// </summary>
		/// <param name="str"></param>
		/// <param name="br"></param>
		/// <param name="bsz"></param>
		/// <returns></returns>
		public static float ReadPreBuffDur(ref Stream str, ref BinaryReader br, long bsz)
		{
			// The position must be at the start of the record body, after the 2-byte marker and
			// 2-byte version, and bsz is the record size counted from the marker. The read
			// position is saved and restored, so the caller continues reading right after the
			// version.
			long fpos = str.Position;
			// This seek lands on the last 4 bytes of a bsz-byte record. For example, with bsz = 64
			// the seek is 56 bytes past offset 4, so the float occupies bytes 60 to 63.
			str.Seek(bsz - 4 - sizeof(int), SeekOrigin.Current);
			float dur = br.ReadSingle();
			str.Seek(fpos, SeekOrigin.Begin);
			return dur;

		}

		/// <summary>
		/// Read pre-buffer length from the end of a file (.lgd file).
		/// This is as a result of reading the whole file and not from within
		/// in Eventlog file where some of the headers have already been read.
		/// </summary>
		/// <param name="str"></param>
		/// <param name="br"></param>
		/// <returns></returns>
		public static float ReadPreBuffDur(ref Stream str, ref BinaryReader br)
		{
			// The saved position is restored after reading, so the caller's read position is
			// unchanged.
			long fpos = str.Position;
			// For a whole .lgd file the pre-buffer duration is the final float of the file.
			str.Seek(str.Length - sizeof(float), SeekOrigin.Begin);
			float dur = br.ReadSingle();
			str.Seek(fpos, SeekOrigin.Begin);
			return dur;
		}
		#endregion

		#region To ASCII Functions
		/// <summary>
		/// Converts the binary snapshot file to a form human readable form. All files are in a
		/// structure format defined in the EventLogFile.cs. This function will call the appropriate
		/// function to convert the files to there ASCII format.
		/// Each binary file will be converted to a text file with the same name (except the extension).
		/// The source and destination need not be the same.
		/// </summary>
		/// <param name="fpath">The path to the binary file</param>
		/// <param name="fname">The name of the binary file</param>
		/// <returns>True is successful, otherwise false</returns>
		public static bool FileToASCII(string fpath, ref string fname)
		{
			return SnapshotFile.FileToASCII(fpath, fpath, ref fname);
		}

		/// <summary>
		/// Converts the binary snapshot file to a form human readable form. All files are in a
		/// structure format defined in the EventLogFile.cs. This function will call the appropriate
		/// function to convert the files to there ASCII format.
		/// Each binary file will be converted to a text file with the same name (except the extension).
		/// The source and destination need not be the same.
		/// </summary>
		/// <param name="srcpath">The path to the source data dir.</param>
		/// <param name="dstpath">The path to the dest data dir.</param>
		/// <param name="fname">The name of the file</param>
		/// <returns>True is successful, otherwise false</returns>
		public static bool FileToASCII(string srcpath, string dstpath, ref string fname)
		{
			// This assumes a three-character extension. For example, "ES12.lgd" becomes
			// "ES12.dat". fname is updated so the caller learns the name that was written.
			string txtfname = fname.Substring(0, fname.Length - 3) + "dat";
			string srcfname = srcpath;
			if (!srcfname.EndsWith("\\"))
				srcfname = srcfname + "\\";
			srcfname = srcfname + fname;
			string dstfname = dstpath;
			if (!dstfname.EndsWith("\\"))
				dstfname = dstfname + "\\";
			dstfname = dstfname + txtfname;
			fname = txtfname;
			Stream iostr=null;
			BinaryReader brdr=null;


			FileHeader fh = new FileHeader();		//file header information
			if(!File.Exists(srcfname))
			{
				return false;
			}
				
			try
			{
				iostr  = File.Open(srcfname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(fh.ReadBinaryHeader(brdr) < 0)
			{
				brdr.Close();
				iostr.Close();
				MessageBox.Show("Error reading file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}


			//create out ASCII file
			if(fh.WriteASCIIHeader(dstfname, txtfname) < 0)
			{		//The file failed to write right
				brdr.Close();
				iostr.Close();
				return false;
			}


			StreamWriter textfile = null;
			try
			{
				if(File.Exists(dstfname))
				{
					// The attributes are reset so that a read-only destination left by an earlier
					// run can still be appended to.
					File.SetAttributes(dstfname, FileAttributes.Normal);
				}
				textfile = new StreamWriter(dstfname, true);
			}
			catch (IOException ioex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//read the dummy header to determine stuff
			short iplacer = 0;
			// A file without the marker uses the old layout. In that case iplacer stays 0 and the
			// two bytes are pushed back below, because they are the first sample.
			if (brdr.ReadInt16() == SNAPSHOT_MARKER)
			{	//this is the version 2 or greater
				iplacer = brdr.ReadInt16();		//read the version
				if (iplacer >= 2)
				{
					// This reads the last float of the whole file and then restores the position,
					// so the version-3 SPC read below still follows the version field.
					float prebuffdur = ReadPreBuffDur(ref iostr, ref brdr);	// READ IT
					string pbstr = ",,Pre-Buff Dur: " + prebuffdur.ToString("0.00");
					textfile.WriteLine(pbstr);
					if (iplacer >= 3)
					{
						//read spc
						short spc = brdr.ReadInt16();
						pbstr = ",,SPC: " + spc.ToString();
						textfile.WriteLine(pbstr);
					}
				}
			}
			else
				iostr.Seek(-(long)sizeof(short), SeekOrigin.Current);	//move back over this data
			//write out the headers to the ASCII file.
			textfile.WriteLine(",,L1-L2\tL3-L1\tL1-N\tL1-G\tL2-L3\tL2-N\tL2-G\tL3-N\tL3-G\tN-G\tL1\tL2\tL3\tNEU\tGND");
			// Rows are read until the stream ends. A final row cut short by end of file is
			// dropped, because the exception fires before anything is written.
			bool blleof=false;
			while(!blleof)
			{
				try
				{
					string myoutputstr="";
					for(int m=0; m<(int)15; m++)
					{
						// Version 0 stores each value as an Int16 in tenths, so 2305 prints as
						// 230.5. The value 32767 means no value and leaves the field empty.
						if (iplacer == 0)
						{
							//old style integer data
							int iVal = brdr.ReadInt16();
							if (iVal != (int)32767)
							{
								float flVal = ((float)iVal) / 10.0f;
								myoutputstr += flVal.ToString("0.0");
							}
						}
						else
						{
							//new style float data
							float flVal = brdr.ReadSingle();
							// In the float layout NaN means no value and produces an empty field.
							// This keeps the 15 tab-separated columns aligned.
							if (!Single.IsNaN(flVal))
							{
								myoutputstr += flVal.ToString("0.0");
							}
						}
						// 15 columns are written per row, with tabs between them and CRLF after
						// the 15th.
						if(m < (int)(14))
							myoutputstr += "\t";
						else
							myoutputstr += "\r\n";
					}
					textfile.Write(myoutputstr);
				}
				catch(EndOfStreamException)
				{
					blleof = true;
				}
			}
			brdr.Close();
			iostr.Close();
			textfile.Close();
			return true;
		}

		/// <summary>
		/// Converts a zoom-settings file into one text line per record. The layout is an Int32
		/// version followed by records of marker, ordinal, graph name, current waveform, zoom start
		/// and zoom end.
		/// </summary>
		public static bool ZoomSettingsToASCII(string srcpath, string dstpath, ref string fname)
		{
			string txtfname = fname.Substring(0, fname.Length - 3) + "txt";
			string srcfname = srcpath;
			if (!srcfname.EndsWith("\\"))
				srcfname = srcfname + "\\";
			srcfname = srcfname + fname;
			string dstfname = dstpath;
			if (!dstfname.EndsWith("\\"))
				dstfname = dstfname + "\\";
			dstfname = dstfname + txtfname;
			fname = txtfname;
			Stream iostr=null;
			BinaryReader brdr=null;
			if(!File.Exists(srcfname))
			{
				return false;
			}
			try
			{
				iostr = File.Open(srcfname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: " + srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: " + srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			StreamWriter textfile = null;
			try
			{
				if(File.Exists(dstfname))
				{
					File.SetAttributes(dstfname, FileAttributes.Normal);
				}
				// Unlike the sample converters, this opens with append false because there is no
				// separate header step, so any existing text is replaced.
				textfile = new StreamWriter(dstfname, false);
			}
			catch (IOException ioex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//read the dummy header to determine stuff
			int version = brdr.ReadInt32();
			textfile.WriteLine(",,Version: " + version.ToString());

			bool blleof=false;
			while(!blleof)
			{
				try
				{
					// End of file while reading a marker or any field ends the loop normally. A
					// half-written final record is therefore silently discarded.
					short marker = brdr.ReadInt16();
					// A bad marker leaves the partial text file on disk, and the method returns
					// false without closing the writer.
					if (marker != ZS_MARKER)
					{
						MessageBox.Show("The Waveform Capture Zoom Settigs file is not\nvalid and may be corrupt so it could not loaded.", "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						brdr.Close();
						iostr.Close();
						return false;
					}
					int ordinal = brdr.ReadInt32();
					string graphname = brdr.ReadString();
					int curwaveform = brdr.ReadInt32();
					float zoomstart = brdr.ReadSingle();
					float zoomend = brdr.ReadSingle();
					textfile.WriteLine(ordinal.ToString()+ ", " + graphname + ", " + curwaveform.ToString()
						+ ", " + zoomstart.ToString("0.000") + ", " + zoomend.ToString("0.000"));
				}
				catch(EndOfStreamException)
				{
					blleof = true;
				}
			}
			brdr.Close();
			iostr.Close();
			textfile.Close();
			return true;
		}

		/// <summary>
		/// Converts a Y-axis-range file. The layout is an Int32 version followed by records of
		/// marker, group name, show-bounds flag, current waveform, and the upper and lower bounds
		/// as strings.
		/// </summary>
		public static bool YAxisSettingsToASCII(string srcpath, string dstpath, ref string fname)
		{
			string txtfname = fname.Substring(0, fname.Length - 3) + "txt";
			string srcfname = srcpath;
			if (!srcfname.EndsWith("\\"))
				srcfname = srcfname + "\\";
			srcfname = srcfname + fname;
			string dstfname = dstpath;
			if (!dstfname.EndsWith("\\"))
				dstfname = dstfname + "\\";
			dstfname = dstfname + txtfname;
			fname = txtfname;
			Stream iostr=null;
			BinaryReader brdr=null;
			if(!File.Exists(srcfname))
			{
				return false;
			}
			try
			{
				iostr = File.Open(srcfname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: " + srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: " + srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			StreamWriter textfile = null;
			try
			{
				if(File.Exists(dstfname))
				{
					File.SetAttributes(dstfname, FileAttributes.Normal);
				}
				textfile = new StreamWriter(dstfname, false);
			}
			catch (IOException ioex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//read the dummy header to determine stuff
			int version = brdr.ReadInt32();
			textfile.WriteLine(",,Version: " + version.ToString());

			bool blleof=false;
			while(!blleof)
			{
				try
				{
					short marker = brdr.ReadInt16();
					if (marker != YAXISRANGE_MARKER)
					{
						MessageBox.Show("The Y Axis Range Settigs file is not\nvalid and may be corrupt so it could not loaded.", "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						brdr.Close();
						iostr.Close();
						return false;
					}
					string groupname = brdr.ReadString();
					int showbounds = brdr.ReadInt32();
					int curwaveform = brdr.ReadInt32();
					string userUpper = brdr.ReadString();
					string userLower = brdr.ReadString();
					textfile.WriteLine(groupname + ", " + showbounds.ToString() + ", " + curwaveform.ToString()
						+ ", " + userUpper + ", " + userLower);
				}
				catch(EndOfStreamException)
				{
					blleof = true;
				}
			}
			brdr.Close();
			iostr.Close();
			textfile.Close();
			return true;
		}

		/// <summary>
		/// Converts a page-definition file. Each record holds a page name, a graph delimiter and a
		/// graph count. Each graph then holds its name followed by exactly 20 Boolean flags.
		/// </summary>
		public static bool PageDefsToASCII(string srcpath, string dstpath, ref string fname)
		{
			string txtfname = fname.Substring(0, fname.Length - 3) + "txt";
			string srcfname = srcpath;
			if (!srcfname.EndsWith("\\"))
				srcfname = srcfname + "\\";
			srcfname = srcfname + fname;
			string dstfname = dstpath;
			if (!dstfname.EndsWith("\\"))
				dstfname = dstfname + "\\";
			dstfname = dstfname + txtfname;
			fname = txtfname;
			Stream iostr=null;
			BinaryReader brdr=null;
			if(!File.Exists(srcfname))
			{
				return false;
			}
			try
			{
				iostr = File.Open(srcfname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: " + srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: " + srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			StreamWriter textfile = null;
			try
			{
				if(File.Exists(dstfname))
				{
					File.SetAttributes(dstfname, FileAttributes.Normal);
				}
				textfile = new StreamWriter(dstfname, false);
			}
			catch (IOException ioex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//read the dummy header to determine stuff
			int version = brdr.ReadInt32();
			textfile.WriteLine(",,Version: " + version.ToString());

			bool blleof=false;
			while(!blleof)
			{
				try
				{
					short marker = brdr.ReadInt16();
					if (marker != PAGEDEF_MARKER)
					{
						MessageBox.Show("The Waveform Capture Zoom Settigs file is not\nvalid and may be corrupt so it could not loaded.", "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						brdr.Close();
						iostr.Close();
						return false;
					}
					string pagename = brdr.ReadString();
					string graphdelim = brdr.ReadString();
					int numgraphs = brdr.ReadInt32();
					textfile.WriteLine(pagename + ", " + graphdelim);
					// The 20 flags per graph must be read in full and in this order, 11 then 6
					// then 3. Reading fewer would misalign the next graph name.
					for(int m=0; m<numgraphs; m++)
					{
						string graphname = brdr.ReadString();
						textfile.WriteLine("\t" + graphname);
						textfile.Write("\t\tVolts: ");
						for(int i=0; i<11; i++)		//the first 11 points to be read are the Volts
						{
							textfile.Write(brdr.ReadBoolean().ToString() + ", ");
						}
						textfile.WriteLine();
						textfile.Write("\t\tCurrent: ");
						for(int i=11; i<17; i++)		//the next 6 points to be read are the Current
						{
							textfile.Write(brdr.ReadBoolean().ToString() + ", ");
						}
						textfile.WriteLine();
						textfile.Write("\t\tPower/AC: ");
						for(int i=17; i<20; i++)		//the last 3 points to be read are the multi-lines
						{
							textfile.Write(brdr.ReadBoolean().ToString() + ", ");
						}
						textfile.WriteLine();
					}
				}
				catch(EndOfStreamException)
				{
					blleof = true;
				}
			}
			brdr.Close();
			iostr.Close();
			textfile.Close();
			return true;
		}
		#endregion

		#region To Binary Functions

		/// <summary>
		/// Convert the ASCII snapshot file to the binary snapshot file. The file can be
		/// recognized by the leading ES in the file name and the .dat extension.
		/// </summary>
		/// <param name="srcpath">The path to the source text</param>
		/// <param name="dstpath">The path to the destination binary file</param>
		/// <param name="fname">The name of the file</param>
		/// <returns>True is successful, other wise false</returns>
		private static bool FileToBinary(string srcpath, string dstpath, ref string fname)
		{
			string src = srcpath;
			if(!src.EndsWith("\\"))
				src = src + "\\";
			src = src + fname;
			string dst = dstpath;
			if(!dst.EndsWith("\\"))
				dst = dst + "\\";
			// This assumes a three-character extension. For example, "ES12.dat" becomes
			// "ES12.lgd".
			dst = dst + fname.Substring(0, fname.Length-3)+"lgd";
			fname = fname.Substring(0, fname.Length-3)+"lgd";
			
			if (!File.Exists(src))
				return false;
			
			StreamReader textfile=null;		//the source
			FileHeader fh = new FileHeader();		//file header information
			Stream outstr=null;				//the output stream
			BinaryWriter bwrtr=null;			//the binary writer		

			//read in the header and determine if it has multiple volts or currents
			if(fh.ReadASCIIHeader(src) < 0)
			{
				return false;
			}

			try
			{
				textfile = new StreamReader(src);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+src, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			//open exportfile
			try
			{
				// FileMode.Create truncates any existing destination.
				outstr  = File.Open(dst, FileMode.Create, FileAccess.Write, FileShare.Write);
				bwrtr = new BinaryWriter(outstr);
			}
			catch (IOException ioex)
			{
				textfile.Close();
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+dst, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				textfile.Close();
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+dst, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			if(fh.WriteBinaryHeader(bwrtr) < 0)
			{		//There is no snapshot data in this file
				textfile.Close();
				bwrtr.Close();
				outstr.Close();
				return false;
			}
			
			//write the dummy Vaf stuff to the binary file
			short mymarker = SNAPSHOT_MARKER;
			bwrtr.Write(mymarker);
			mymarker = SNAPSHOT_VERSION;
			bwrtr.Write(mymarker);

			string readline = textfile.ReadLine();
			if(readline != null)
				readline = readline.Trim();
			while(readline != null)
			{
				if (readline != "")
				{
					// Lines starting with a comma are header or label lines, such as ",,Pre-Buff
					// Dur:" and the column titles, and they are skipped.
					if (readline.Substring(0,1) != ",")
					{
						int dataitem = 0;
						for(int m=0; m<(int)15; m++)
						{
							// Once the read offset passes the end of the line, the remaining
							// columns are written as NaN. This keeps exactly 15 floats per row,
							// which the readers rely on.
							if (dataitem > readline.Length)	//file contains less data than expected
							{
								float xval = Single.NaN;
								bwrtr.Write(xval);
							}
							else
							{
								int tabit = readline.IndexOf('\t',dataitem);
								// The last field has no trailing tab, so it runs to the end of the
								// line.
								if (tabit < 0)
									tabit = readline.Length;
								// The value is parsed with the current culture. An empty field is
								// written as NaN. Non-numeric text throws, and that exception is not
								// caught here.
								string field = readline.Substring(dataitem, tabit - dataitem);
								float xval = field.Length == 0 ? Single.NaN : Convert.ToSingle(field);
								bwrtr.Write(xval);
								dataitem = tabit+1;
							}
						}
					}
				}
				readline = textfile.ReadLine();
				if(readline != null)
					readline = readline.Trim();
			}					

			textfile.Close();
			bwrtr.Close();
			outstr.Close();
			return true;
		}
	
		/// <summary>
		/// This function will convert the binary snapshot data files into an ASCII
		/// format.
		/// </summary>
		/// <param name="fpath">The path of the files</param>
		/// <returns>True if successful, otherwise false</returns>
		public static bool ToASCII(string fpath)
		{
			DirectoryInfo mypath = new DirectoryInfo(fpath);
			// This stops at the first file that fails. Files converted before it stay converted.
			foreach(FileInfo ffile in mypath.GetFiles("ES*.lgd"))
			{
				string fname = ffile.Name;
				if(!SnapshotFile.FileToASCII(fpath, ref fname))
				{	//error converting file
					return false;
				}
			}
			return true;
		}
	
		/// <summary>
		/// Convert the ASCII snapshot files to the binary snapshot files. The files can be
		/// recognized by the leading ES in the file name and the .dat extension.
		/// </summary>
		/// <param name="fpath">The file path (dir) to convert</param>
		/// <returns>True if successful, otherwise false</returns>
		public static bool ToBinary(string fpath)
		{
			DirectoryInfo mypath = new DirectoryInfo(fpath);
			foreach(FileInfo ffile in mypath.GetFiles("ES*.dat"))
			{
				string fname = ffile.Name;
				if(!SnapshotFile.FileToBinary(fpath, fpath, ref fname))
				{	//error converting file
					return false;
				}
			}
			return true;
		}

		#endregion

		#region To ASCII for special files

		/// <summary>
		/// Converts the EL## file to a ASCII format - similar to the .dat file.
		/// </summary>
		/// <param name="srcpath">The path to the file</param>
		/// <param name="dstpath">The destination path</param>
		/// <param name="fname">The name of the file</param>
		/// <returns>True is successful, false otherwise</returns>
		public static bool MasterFileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string txtfname = fname.Substring(0, fname.Length - 3) + "txt";
			string srcfname = srcpath;
			if (!srcfname.EndsWith("\\"))
				srcfname = srcfname + "\\";
			srcfname = srcfname + fname;
			string dstfname = dstpath;
			if (!dstfname.EndsWith("\\"))
				dstfname = dstfname + "\\";
			dstfname = dstfname + txtfname;
			fname = txtfname;
			Stream iostr=null;
			BinaryReader brdr=null;

			FileHeader fh = new FileHeader();		//file header information
			if(!File.Exists(srcfname))
			{
				return false;
			}

			try
			{
				iostr  = File.Open(srcfname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(fh.ReadBinaryHeader(brdr) < 0)
			{
				brdr.Close();
				iostr.Close();
				MessageBox.Show("Error reading file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//read the rest of the binary master file header to get to the real data
			brdr.ReadInt32();


			//create out ASCII file
			if(fh.WriteASCIIHeader(dstfname, txtfname) < 0)
			{		//The file failed to write right
				brdr.Close();
				iostr.Close();
				return false;
			}

			
			StreamWriter textfile = null;
			try
			{
				textfile = new StreamWriter(dstfname, true);
			}
			catch (IOException ioex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			bool blleof=false;
			uint underscore = 0;
			uint numevents =0;
			short version = 0;
			uint hdrbytes = 0;
			while(true)
			{
				try
				{
					underscore = brdr.ReadUInt32();
					numevents = brdr.ReadUInt32();
					textfile.WriteLine(",,Event ID: " + underscore.ToString());
					textfile.WriteLine(",,Data Size: " + numevents.ToString());
					version = 0;
					hdrbytes = 0;
					if(brdr.ReadInt16() == SNAPSHOT_MARKER)
					{
						hdrbytes = 4;
						version = brdr.ReadInt16();		//read the version
						if (version >= 2)
						{
							// numevents is the record size, which ReadPreBuffDur uses to find the
							// last float of this event's record.
							float prebuffdur = ReadPreBuffDur(ref iostr, ref brdr, numevents);	// READ IT
							string pbstr = ",,Pre-Buff Dur: " + prebuffdur.ToString("0.00");
							textfile.WriteLine(pbstr);
							if (version >= 3)
							{
								//read spc
								short spc = brdr.ReadInt16();
								pbstr = ",,SPC: " + spc.ToString();
								textfile.WriteLine(pbstr);
							}
						}
					}
					else
						iostr.Seek(-(long)sizeof(short), SeekOrigin.Current);	//move back over this data
					textfile.WriteLine(",,L1-L2\tL3-L1\tL1-N\tL1-G\tL2-L3\tL2-N\tL2-G\tL3-N\tL3-G\tN-G\tL1\tL2\tL3\tNEU\tGND");
				}
				catch(EndOfStreamException)
				{
					blleof = true;
				}
				// Each row is 15 values of 4 bytes, or 60 bytes (30 bytes of Int16 in version 0),
				// and the 4 header bytes, when present, are the marker and version. For example,
				// a size of 604 gives (604 - 4) / 60 = 10 rows.
				int numinstances = (int)((numevents-hdrbytes)/(uint)(version == 0 ? 30 : 60));
				int m=0;
				while(!blleof)
				{
					try
					{
						if (m >= numinstances)
							break;
						String myoutputstr="";
						for(int i=0; i<(int)15; i++)
						{
							if (version == 0)
							{
								//this is old integer format
								short waveval = brdr.ReadInt16();
								if (waveval != (short)32767)
								{
									float flVal = ((float)waveval) / 10.0f;
									myoutputstr += flVal.ToString("0.0");
								}
							}
							else
							{
								//this is float format
								float waveval = brdr.ReadSingle();
								if (!Single.IsNaN(waveval))
								{
									myoutputstr += waveval.ToString("0.0");
								}
							}
							if(i < (int)(14))
								myoutputstr += "\t";
							else
								myoutputstr += "\r\n";
						}
						textfile.Write(myoutputstr);
						m++;
					}
					catch(EndOfStreamException)
					{
						blleof = true;
					}
				}
				if (blleof)
					break;	//don't want to read off of the end of the file because there may not
							//be any more events. Read again and you will get an end of stream exception.

				//read the end form feed and advance
				float ffd = brdr.ReadSingle();
			}
			brdr.Close();
			iostr.Close();
			textfile.Close();
			return true;
		}

		/// <summary>
		/// Converts the .dat file to a ASCII text file that is human readable
		/// </summary>
		/// <param name="srcpath">The path to the binary file</param>
		/// <param name="dstpath">The destination path</param>
		/// <param name="fname">The name of the binary file</param>
		/// <returns>True is successful, false otherwise</returns>
		public static bool DCWSnapshotFileToASCII(string srcpath, string dstpath, ref string fname)
		{
			string txtfname = fname.Substring(0, fname.Length - 3) + "txt";
			string srcfname = srcpath;
			if (!srcfname.EndsWith("\\"))
				srcfname = srcfname + "\\";
			srcfname = srcfname + fname;
			string dstfname = dstpath;
			if (!dstfname.EndsWith("\\"))
				dstfname = dstfname + "\\";
			dstfname = dstfname + txtfname;
			fname = txtfname;
			Stream iostr=null;
			BinaryReader brdr=null;

			FileHeader fh = new FileHeader();		//file header information
			if(!File.Exists(srcfname))
			{
				return false;
			}
				
			try
			{
				iostr  = File.Open(srcfname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(fh.ReadBinaryHeader(brdr) < 0)
			{
				brdr.Close();
				iostr.Close();
				MessageBox.Show("Error reading file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			brdr.ReadInt32();
	
			//create out ASCII file
			if(fh.WriteASCIIHeader(dstfname, txtfname) < 0)
			{		//The file failed to write right
				brdr.Close();
				iostr.Close();
				return false;
			}

			
			StreamWriter textfile = null;
			try
			{
				textfile = new StreamWriter(dstfname, true);
			}
			catch (IOException ioex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			bool blleof=false;
			uint underscore = 0;
			uint numevents =0;
			do
			{
				try
				{
					underscore = brdr.ReadUInt32();
					numevents = brdr.ReadUInt32();
					textfile.WriteLine(",,Event ID: " + underscore.ToString());
					textfile.WriteLine(",,Data Size: " + numevents.ToString());
					// A missing marker stops the conversion but still returns true, so the text
					// already written is kept.
					if(brdr.ReadUInt16() != SNAPSHOT_MARKER)
					{
						MessageBox.Show("Invalid DCW Snapshots file.", "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						break;
					}
					uint dt = brdr.ReadUInt32();
					textfile.WriteLine(",,Date/Time: "+ SiteAnalyzer.Utils.Time_T2DateTime(dt).ToString());
					uint periphid = brdr.ReadUInt32();
					textfile.WriteLine(",,Periph ID: "+ periphid.ToString());
					textfile.WriteLine(",,DCV\tDCI");
				}
				catch(EndOfStreamException)
				{
					blleof = true;
				}
				// The size covers 2 bytes of marker, 4 of time and 4 of peripheral ID, then 8
				// bytes per volt and amp pair. For example, 810 gives (810 - 10) / 8 = 100 rows.
				int numinstances = (int)((numevents-2-8)/8);	//count number of items per event
				int m=0;
				while(!blleof)
				{
					try
					{
						if (m >= numinstances)
							break;
						String myoutputstr="";
						float tval = brdr.ReadSingle();
						if (!Single.IsNaN(tval))
						{
							myoutputstr += tval.ToString("0.0");
						}
						myoutputstr += "\t";
						tval = brdr.ReadSingle();
						if (!Single.IsNaN(tval))
						{
							myoutputstr += tval.ToString("0.0");
						}
						myoutputstr += "\r\n";
						textfile.Write(myoutputstr);
						m++;
					}
					catch(EndOfStreamException)
					{
						blleof = true;
					}
				}
			}while(!blleof);

			brdr.Close();
			iostr.Close();
			textfile.Close();
			return true;
		}
		#endregion

		#region To Binary for special files

		/// <summary>
		/// Repairs a master file by copying its valid events to a new file
		/// whose name is the original name prefixed with X
		/// </summary>
		/// <param name="fpath">The file path (dir) to convert</param>
		/// <param name="fname">The name of the file</param>
		/// <returns>True if successful, otherwise false</returns>
		public static bool RepairMasterFile(string fpath, string fname)
		{
			string srcfull = fpath;
			if(!srcfull.EndsWith("\\"))
				srcfull = srcfull + "\\";
			string srcfname = srcfull+fname;
			string dstfname = srcfull+"X"+fname;

			Stream iostr=null;
			BinaryReader brdr=null;

			FileHeader fh = new FileHeader();		//file header information
			if(!File.Exists(srcfname))
			{
				return false;
			}
				
			try
			{
				iostr  = File.Open(srcfname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(fh.ReadBinaryHeader(brdr) < 0)
			{
				brdr.Close();
				iostr.Close();
				MessageBox.Show("Error reading file: "+srcfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//read the rest of the binary master file header to get to the real data
			int reportItems = brdr.ReadInt32();

			Stream outstr=null;				//the output stream
			BinaryWriter bwrtr=null;			//the binary writer		

			//Open exportfile
			try
			{
				outstr  = File.Open(dstfname, FileMode.Create, FileAccess.Write, FileShare.Write);
				bwrtr = new BinaryWriter(outstr);
			}
			catch (IOException ioex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				brdr.Close();
				iostr.Close();
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+dstfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}

			if(fh.WriteBinaryHeader(bwrtr) < 0)
			{		//The file failed to write right
				brdr.Close();
				iostr.Close();
				bwrtr.Close();
				outstr.Close();
				return false;
			}

			bwrtr.Write(reportItems);
			

			bool blleof=false;
			uint underscore = 0;
			uint numevents =0;
			short marker;
			short version = 0;
			while(true)
			{
				try
				{
					while(true)
					{
						underscore = brdr.ReadUInt32();
						numevents = brdr.ReadUInt32();
						marker = brdr.ReadInt16();
						// Only events whose marker is valid are copied. The ID, size, marker and
						// version are written before the samples.
						if (marker == SNAPSHOT_MARKER)
						{
							bwrtr.Write(underscore);
							bwrtr.Write(numevents);
							bwrtr.Write(marker);
							version = brdr.ReadInt16();

							bwrtr.Write(version);
							break;
						}
						else
						{	//the file is corrupt so search for the next marker
							// The scan steps through the stream 2 bytes at a time, so a marker is
							// found only at a matching alignment. If no marker exists, end of file
							// ends the repair.
							do
							{
								marker = brdr.ReadInt16();
							}while(marker != SNAPSHOT_MARKER);
							// The seek goes back 10 bytes, 4 for the ID, 4 for the size and 2 for
							// the marker, to re-read the event header from its start.
							brdr.BaseStream.Seek(-10, SeekOrigin.Current);	//put us right back to the start of the event
						}
					}
				}
				catch(EndOfStreamException)
				{
					blleof = true;
				}
				// The arithmetic is the same as for the master converter: 4 bytes for marker and
				// version, then 60 bytes per row, or 30 bytes per row for version 0.
				int numpts = (int)((numevents-4)/(uint)(version == 0 ? 30 : 60));	//count number of items per event
				int pts=0;
				while(!blleof)
				{
					try
					{	//this is drone looping through an event to write this stuff an wave at a time
						for(int i=0; i<(int)15; i++)
						{
							if (version == 0)
							{
								//read integer data
								short myval = brdr.ReadInt16();
								bwrtr.Write(myval);
							}
							else
							{
								//read float data
								float myval = brdr.ReadSingle();
								bwrtr.Write(myval);
							}
						}
						pts++;
						// The check runs after a row is written, so at least one row is copied
						// even when numpts is 0 or less.
						if (pts >= numpts)
							break;
					}
					catch(EndOfStreamException)
					{
						blleof = true;
					}
				}
				//write the form feed
				if (blleof)
					break;	//don't want to read off of the end of the file because there may not
					//be any more events. Read again and you will get an end of stream exception.
				float formfeed = brdr.ReadSingle();
				bwrtr.Write(formfeed);
			}

			brdr.Close();
			iostr.Close();
			bwrtr.Close();
			outstr.Close();
			
			return true;

		}
		#endregion

		#region Export Snapshot

		/// <summary>
		/// Export a snapshot to a file identified by fpath
		/// </summary>
		/// <param name="fpath">The file path</param>
		/// <param name="fh">The file header</param>
		/// <param name="voltvals">The volts</param>
		/// <param name="currvals">The current</param>
		/// <param name="dcamps">The flag if dc amps</param>
		/// <param name="dcvolts">The flag if dc volts</param>
		/// <returns></returns>
		public static bool ExportSnapshot(string fpath, FileHeader fh, float[][] voltvals,
			float[][] currvals, bool dcamps, bool dcvolts)
		{
			//parse off filename
			string fname = Path.GetFileName(fpath);

			// The header is written first and the samples are appended after it.
			if (fh.WriteASCIIHeader(fpath, fname) < 0)
			{		//The file failed to write right
				return false;
			}

			StreamWriter textfile = null;
			try
			{
				textfile = new StreamWriter(fpath, true);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+fpath, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+fpath, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//write out the headers to the ASCII file.
			textfile.Write(",,L1-L2\tL3-L1\tL1-N\tL1-G\tL2-L3\tL2-N\tL2-G\tL3-N\tL3-G\tN-G\tL1\tL2\tL3\t");
			// The 14th and 15th column titles depend on the DC flags. The data layout does not
			// change.
			if(dcamps)
				textfile.Write("DCA\t");
			else
				textfile.Write("NEU\t");
			if(dcvolts)
				textfile.WriteLine("DCV");
			else
				textfile.WriteLine("GND");

			for(int m=0; m < voltvals[0].Length; m++)
			{
				string myoutputstr="";
				for(int i=0; i<voltvals.Length; i++)
				{
					myoutputstr += voltvals[i][m].ToString("0.0000") + "\t";
				}
				// Rows past the current data get four tabs so that the column count still lines up
				// after the trailing tab of the volt values.
				if(m<currvals[0].Length)
				{
					for(int i=0; i<5; i++)
					{
						myoutputstr += currvals[i][m].ToString("0.0000");
						if(i<4)
							myoutputstr += "\t";
					}
				}
				else
					myoutputstr += "\t\t\t\t";
				textfile.WriteLine(myoutputstr);
			}
			textfile.Close();
			return true;
		}

		/// <summary>
		/// Export a snapshot to a file identified by fpath
		/// </summary>
		/// <param name="fpath">The file path</param>
		/// <param name="fh">The file header</param>
		/// <param name="voltvals">The volts</param>
		/// <param name="currvals">The current</param>
		/// <param name="dcamps">The flag if dc amps</param>
		/// <param name="dcvolts">The flag if dc volts</param>
		/// <returns></returns>
		public static bool ExportSnapshot2(string fpath, FileHeader fh, float[][] voltvals,
			float[][] currvals, bool dcamps, bool dcvolts)
		{
			//parse off filename
			string fname = Path.GetFileName(fpath);

			StreamWriter textfile = null;
			try
			{
				textfile = new StreamWriter(fpath, true);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to Open file: "+fpath, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have access to file: "+fpath, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			//write out the headers to the ASCII file.
			textfile.Write("L1-L2, L3-L1, L1-N, L1-G, L2-L3, L2-N, L2-G, L3-N, L3-G, N-G, L1, L2, L3, ");
			if(dcamps)
				textfile.Write("DCA, ");
			else
				textfile.Write("NEU, ");
			if(dcvolts)
				textfile.WriteLine("DCV");
			else
				textfile.WriteLine("GND");

			for(int m=0; m < voltvals[0].Length; m++)
			{
				string myoutputstr="";
				for(int i=0; i<voltvals.Length; i++)
				{
					myoutputstr += voltvals[i][m].ToString("0.0000") + ", ";
				}
				if(m<currvals[0].Length)
				{
					for(int i=0; i<5; i++)
					{
						myoutputstr += currvals[i][m].ToString("0.0000");
						if(i<4)
							myoutputstr += ", ";
					}
				}
				else
					myoutputstr += ", , , , ";
				textfile.WriteLine(myoutputstr);
			}
			textfile.Close();
			return true;
		}
		#endregion

		#region Split Log File & Split Waveform Log

		/// <summary>
		/// Copies items from Snapshots.lgd to a destination file Snapshots.lgd if
		/// the Event ID is in EventLogFile.m_SnapshotList
		/// </summary>
		/// <param name="srcpath">The source path</param>
		/// <param name="destpath">The destination path</param>
		/// <param name="dtstart">The start date time</param>
		/// <param name="dtend">The end date time</param>
		/// <returns>0 if successful, otherwise a negative error code</returns>
		public static int SplitSnapshotLog(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			string srcname = srcpath;
			if (!srcname.EndsWith("\\"))
				srcname = srcname + "\\";
			srcname = srcname + "Snapshots.lgd";
			if(!File.Exists(srcname))
			{
				// A missing source log returns 0, meaning there was nothing to copy.
				return 0;
			}
			string destname = destpath;
			if (!destname.EndsWith("\\"))
				destname = destname + "\\";
			destname = destname + "Snapshots.lgd";
			Stream iostr= null;
			BinaryReader brdr= null;
			try
			{
				//locate and Open the file for reading
				iostr = File.Open(srcname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to open file: "+srcname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}

			Stream outstr = null;
			BinaryWriter bwrtr= null;
			try
			{
				outstr = File.Open(destname, FileMode.Create, FileAccess.Write, FileShare.Write);
				bwrtr = new BinaryWriter(outstr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to open file: "+destname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -4;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have acces to this file: "+destname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -5;
			}

			FileHeader fh = new FileHeader();		//file header information
			if(fh.ReadBinaryHeader(brdr)<0)
			{
				MessageBox.Show("Error reading file: "+srcname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
			if(fh.WriteBinaryHeader(bwrtr)<0)
			{
				MessageBox.Show("Error writing to file: "+destname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
			/* Read from the source file and determine if the record needs to be copied to the destination*/

			//read the dummy header to determine stuff
			int version = brdr.ReadInt32();
			bwrtr.Write(version);

			uint underscore;
			uint numevents;
			short marker;
			short dummy;
			byte[] buff;
			bool blproblem=false;
			// The loop stops when the position reaches the length. A partial header at the end
			// leaves the position at the end, which ends the loop.
			while(brdr.BaseStream.Position != brdr.BaseStream.Length)
			{
				try
				{
					underscore = brdr.ReadUInt32();						/* read the EventID number */  
					numevents  = brdr.ReadUInt32();						/* read the size of the struct */
					marker = brdr.ReadInt16();							/* marker */
					dummy  = brdr.ReadInt16();							/* dummy */
					// The size counts from the marker, so anything under 4 bytes cannot hold the
					// marker and dummy that were already read.
					if (numevents < 4)
					{
						MessageBox.Show("Error reading file: "+srcname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						blproblem = true;
						break;
					}
					// The body is the size less the 4 bytes already read, capped at what remains.
					// For example, a 604-byte record gives a 600-byte body, but only 100 bytes are
					// copied when just 100 remain.
					long recsize = Math.Min((long)numevents - 4, iostr.Length - iostr.Position);
					if (EventLogFile.m_SnapshotList.Contains(underscore))
					{					/* if the event if of the list then add*/
						//record belongs to the new file
						bwrtr.Write(underscore);						/* write the eventID number */
						bwrtr.Write(numevents);							/* write the collection size */
						bwrtr.Write(marker);							/* write the marker */
						bwrtr.Write(dummy);								/* write the dummy */
						buff = brdr.ReadBytes((int)recsize);				/* the size to read is the whole size less 4bytes for the marker and dummy read */
						bwrtr.Write(buff);								/* do the actual write*/
					}
					else
					{
						iostr.Seek(recsize, SeekOrigin.Current);
					}
				}
				catch(EndOfStreamException)
				{	//the file is done
				}
				catch(IOException ioex)
				{
					Console.WriteLine(ioex);
					MessageBox.Show("File I/O error ", "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					blproblem = true;
					break;
				}
			}
			bwrtr.Close();
			outstr.Close();
			brdr.Close();
			iostr.Close();
			if (blproblem)
				return -1;
			return 0;
		}

		/// <summary>
		/// Copies items from SwellSnapshots.lgd and ES##.lgd to a destination file if
		/// the Event ID is in EventLogFile.m_WaveformList
		/// </summary>
		/// <param name="srcpath">The source directory</param>
		/// <param name="destpath">The destination directory</param>
		/// <param name="dtstart">The start date time</param>
		/// <param name="dtend">The end date time</param>
		/// <returns>0 : file copied or that there was not a file to copy
		///			<para>negative : error on file copying</para> </returns>
		public static int SplitWaveformLog(string srcpath, string destpath, DateTime dtstart, DateTime dtend)
		{
			string srcname = srcpath;
			if (!srcname.EndsWith("\\"))
				srcname = srcname + "\\";
			srcname = srcname + "SwellSnapshots.lgd";
			if(!File.Exists(srcname))
			{
				// Without SwellSnapshots.lgd, the ES files are not copied either.
				return 0;
			}
			string destname = destpath;
			if (!destname.EndsWith("\\"))
				destname = destname + "\\";
			destname = destname + "SwellSnapshots.lgd";
			Stream iostr= null;
			BinaryReader brdr= null;
			try
			{
				//locate and Open the file for reading
				iostr = File.Open(srcname, FileMode.Open, FileAccess.Read, FileShare.Read);
				brdr = new BinaryReader(iostr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to open file: "+srcname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}

			Stream outstr = null;
			BinaryWriter bwrtr= null;
			try
			{
				outstr = File.Open(destname, FileMode.Create, FileAccess.Write, FileShare.Write);
				bwrtr = new BinaryWriter(outstr);
			}
			catch (IOException ioex)
			{
				Console.WriteLine(ioex);
				MessageBox.Show("Unable to open file: "+destname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -4;
			}
			catch (UnauthorizedAccessException unaeex)
			{
				Console.WriteLine(unaeex);
				MessageBox.Show("You do not have acces to this file: "+destname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -5;
			}

			FileHeader fh = new FileHeader();		//file header information
			if(fh.ReadBinaryHeader(brdr)<0)
			{
				MessageBox.Show("Error reading file: "+srcname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
			if(fh.WriteBinaryHeader(bwrtr)<0)
			{
				MessageBox.Show("Error writing to file: "+destname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
			/* Read from the source file and determine if the record needs to be copied to the destination*/

			//read the dummy header to determine stuff
			int version = brdr.ReadInt32();
			bwrtr.Write(version);

			uint underscore;
			uint numevents;
			short marker;
			short dummy;
			byte[] buff;
			bool blproblem=false;
			while(brdr.BaseStream.Position != brdr.BaseStream.Length)
			{
				try
				{
					underscore = brdr.ReadUInt32();						/* read the EventID number */  
					numevents  = brdr.ReadUInt32();						/* read the size of the struct */
					marker = brdr.ReadInt16();							/* marker */
					dummy  = brdr.ReadInt16();							/* dummy */
					if (numevents < 4)
					{
						MessageBox.Show("Error reading file: "+srcname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						blproblem = true;
						break;
					}
					long recsize = Math.Min((long)numevents - 4, iostr.Length - iostr.Position);
					if (EventLogFile.m_WaveformList.Contains(underscore))
					{					/* if the event if of the list then add*/
						//record belongs to the new file
						bwrtr.Write(underscore);						/* write the eventID number */
						bwrtr.Write(numevents);							/* write the collection size */
						bwrtr.Write(marker);							/* write the marker */
						bwrtr.Write(dummy);								/* write the dummy */
						buff = brdr.ReadBytes((int)recsize);				/* the size to read is the whole size less 4bytes for the marker and dummy read */
						bwrtr.Write(buff);								/* do the actual write*/
					}
					else
					{
						iostr.Seek(recsize, SeekOrigin.Current);
					}
				}
				catch(EndOfStreamException)
				{	//the file is done
				}
				catch(IOException ioex)
				{
					Console.WriteLine(ioex);
					MessageBox.Show("File I/O error ", "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					blproblem = true;
					break;
				}
			}
			bwrtr.Close();
			outstr.Close();
			brdr.Close();
			iostr.Close();
			if (blproblem)
				return -1;
			/* Loop through the other files and extract the info (file that are prefixed with ES and an integer) */
			DirectoryInfo mypath = new DirectoryInfo(srcpath);
			FileInfo[] ff = mypath.GetFiles("ES*.lgd");//waveform data file
			foreach(FileInfo ffile in ff)
			{
				string flname = ffile.Name;
				int ilocp = flname.ToLower().IndexOf(".lgd");
				// The characters between "ES" and ".lgd" must parse as a UInt32, or Convert throws
				// here.
				uint underscore2 = Convert.ToUInt32(flname.Substring(2, ilocp-2));
				if(EventLogFile.m_WaveformList.Contains(underscore2))
				{
					//file we need to copy
					string srcfname = srcpath;
					if (!srcfname.EndsWith("\\"))
						srcfname = srcfname + "\\";
					srcfname = srcfname + flname;
					string destfname = destpath;
					if (!destfname.EndsWith("\\"))
						destfname = destfname + "\\";
					destfname = destfname + flname;
					try
					{
						File.Copy(srcfname, destfname, true);
					}
					catch(UnauthorizedAccessException unaeex)
					{
						Console.WriteLine(unaeex);
						MessageBox.Show("Unable to create file: "+destfname, "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return -1;
					}
					catch(IOException ee)
					{
						Console.WriteLine(ee);
						MessageBox.Show("IOException trying to copy "+destfname, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
						return -1;
					}
				}
			}
			return 0;
		}
		#endregion
	}
}
