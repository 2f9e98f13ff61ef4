/*
 * Reads and writes binary files of high-frequency sample records in three record layouts, each
 * made of a fixed header followed by repeated per-event, per-channel records. The base class holds
 * the header fields, the stream, its reader or writer and a per-record sample count, and each
 * subclass fixes its file name and maps the file version to a sample count through the GetSamples
 * override. Reading needs Open, then ReadHeader, before any ReadHFData, because ReadHeader fixes
 * the sample count and event-ID width. Writing needs OpenWrite, then WriteHeader, then
 * WriteHFData. Catalog opens the file itself, indexes each record's byte offset by event ID, and
 * closes it again.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using C1.C1Zip;
using System.Collections.Generic;

namespace SiteAnalyzer
{

	public class HFDataFile
	{

		/// <summary>
		/// One record with 16-bit integer samples; ReadHFData always fills it with 500 of them.
		/// </summary>
		public struct HFEHDataType
		{
			public int EventID;
			public UInt16 ChanNum;
			public Int16 [] HFData;
		}

		/// <summary>
		/// One record with float samples; the sample count comes from the file version.
		/// </summary>
		public struct HFECDataType
		{
			public int EventID;
			public UInt16 ChanNum;
			public float [] HFData;
		}

		public struct HFELDataType
		{
			public int EventID;
			public UInt16 ChanNum;
			public float [] HFData;
		}

		/// <summary>
		/// Header strings and version, filled by ReadHeader or Setup; each string occupies 20 bytes
		/// on disk.
		/// </summary>
		protected string m_EPAID;
		protected string m_SiteID;
		protected string m_EPAVersion;
		protected UInt16 m_FileVer;

		protected BinaryReader m_br;
		protected BinaryWriter m_bw;
		protected Stream m_stream;
		protected string m_fname;
		protected string m_fpath;
		/// <summary>
		/// Set by Open and cleared on failure; while false, every read method returns -1 without
		/// touching the stream.
		/// </summary>
		protected bool m_ValidData;
		/// <summary>
		/// Samples per record, derived from the header version by ReadHeader through the virtual
		/// GetSamples.
		/// </summary>
		protected int m_samples;
		/// <summary>
		/// Event ID to byte offset of the record's first byte, built by Catalog; a repeated ID
		/// keeps the later offset.
		/// </summary>
		protected Dictionary<int,int> evidx;

		public string GetEPAID ()
		{
			return m_EPAID;
		}

		public string GetSiteID ()
		{
			return m_SiteID;
		}

		public string GetEPAVersion ()
		{
			return m_EPAVersion;
		}

		public UInt16 GetFileVer ()
		{
			return m_FileVer;
		}

		/// <summary>
		/// Looks for the archive in fpath, adding a backslash if needed, and extracts its entries
		/// into that folder. Returns -1 if the archive is absent or extraction throws IOException,
		/// and 0 otherwise.
		/// </summary>
		public static int  ExtractHFDataFiles (string fpath)
		{
			string fspec = fpath;
			if (!fpath.EndsWith("\\")) fspec += "\\";
			fspec +="HFDataFiles.zip";

			if (File.Exists(fspec) == false) return -1;
			C1ZipFile zipFile= new C1ZipFile(fspec);
			try
			{
				zipFile.Entries.ExtractFolder(fpath);
			}
			catch(IOException e)
			{
				Console.WriteLine (e);
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Creates or truncates the file for writing. An IOException is retried every 100 ms, and
		/// each sixth straight failure asks Retry or Cancel, then resets the count for six more
		/// tries. Denied access asks at once with no delay. Cancel returns -1 and success returns
		/// 0.
		/// </summary>
		public int OpenWrite ()
		{
			string fspec = m_fpath;
			if (!m_fpath.EndsWith("\\")) fspec += "\\";
			fspec +=m_fname;
			int count =0;
			while(true)
			{
				try
				{
					m_stream = File.Open(fspec, FileMode.Create, FileAccess.Write, FileShare.Write);
					m_bw = new BinaryWriter(m_stream);
				}
				catch (IOException e)
				{
					Console.WriteLine (e);
					// Releases any writer or stream left from an earlier attempt before the next
					// try.
					if (m_bw != null) m_bw.Close();
					if (m_stream != null) m_stream.Close();
					count++;
					if (count > 5)
					{
						if (MessageBox.Show("Unable to Open file: "+fspec+"\n\n"+e.Message,"Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
						{
							return -1;
						}
						count=0;
					}
					Thread.Sleep(100);
					continue;

				}
				catch (UnauthorizedAccessException e)
				{
					Console.WriteLine (e);
					if (m_bw != null) m_bw.Close();
					if (m_stream != null) m_stream.Close();

					if (MessageBox.Show("You do not have access to file: "+fspec,"Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
					{
						return -1;
					}
					continue;
				}
				break;
			}
			return 0;
		}

		/// <summary>
		/// If the file is missing or zero bytes long, it first tries the archive in the same
		/// folder. Returns -1 if extraction fails or the file is still absent, -2 if the user
		/// cancels the open retries, and 0 when the reader is ready. The retry rules match
		/// OpenWrite.
		/// </summary>
		public  int Open ()
		{
			// Set up front so that only the failure paths below need to clear it.
			m_ValidData = true;
			string fspec = m_fpath;
			if (!m_fpath.EndsWith("\\")) fspec += "\\";
			fspec +=m_fname;

			FileInfo f_info = new FileInfo (fspec);
			if (f_info.Exists == false || f_info.Length == 0)
			{
				if (ExtractHFDataFiles(m_fpath) < 0)
				{
					m_ValidData = false;
					return -1;
				}
				else
				{
					if (File.Exists(fspec) == false)
					{
						m_ValidData = false;
						return -1;
					}
				}
			}
			int count = 0;
			while (true)
			{
				try
				{
					m_stream = File.Open(fspec, FileMode.Open, FileAccess.Read, FileShare.Read);
					m_br = new BinaryReader(m_stream);
				}
				catch (IOException e)
				{
					Console.WriteLine (e);
					if (m_br != null) m_br.Close();
					if (m_stream != null) m_stream.Close();
					count++;
					if (count > 5)
					{
						if (MessageBox.Show("Unable to Open file: "+fspec+"\n\n"+e.Message,"Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
						{
							m_ValidData = false;
							break;
						}
						count=0;
					}
					Thread.Sleep(100);
					continue;

				}
				catch (UnauthorizedAccessException e)
				{
					Console.WriteLine (e);
					if (m_br != null) m_br.Close();
					if (m_stream != null) m_stream.Close();

					if (MessageBox.Show("You do not have access to file: "+fspec,"Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
					{
						m_ValidData = false;
						break;
					}
					continue;
				}
				break;
			}
			if (m_ValidData == false) return -2;
			return 0;
		}

		/// <summary>
		/// Only meaningful while the stream is open.
		/// </summary>
		public bool EOF ()
		{

			return m_stream.Position >= m_stream.Length;
		}

		public int Close ()
		{
			if (m_br != null) m_br.Close();
			if (m_bw != null) m_bw.Close();
			if (m_stream != null)
			{
				m_stream.Close();
				m_stream.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// Only stores the values; nothing is written until WriteHeader.
		/// </summary>
		public int Setup (string EPAID, string SiteID, string EPAVersion)
		{
			m_EPAID = EPAID;
			m_SiteID = SiteID;
			m_EPAVersion =EPAVersion;
			return 0;
		}

		/// <summary>
		/// The header is three 20-byte strings and a UInt16 version, 62 bytes in all, so records
		/// start at offset 62.
		/// </summary>
		public int ReadHeader ()
		{
			if (m_ValidData == false) return -1;
			try
			{
				byte [] bytebuff = new byte [20];
				bytebuff = m_br.ReadBytes(20);
				m_EPAID = Utils.ByteArrayToString(bytebuff);
				bytebuff = m_br.ReadBytes(20);
				m_SiteID = Utils.ByteArrayToString(bytebuff);
				bytebuff = m_br.ReadBytes(20);
				m_EPAVersion = Utils.ByteArrayToString(bytebuff);
				m_FileVer = m_br.ReadUInt16(); 
				// Virtual call, so the subclass's version-to-count rule decides the record size
				// used by the readers and Catalog.
				m_samples = GetSamples(m_FileVer);
			}
				
			catch(IOException e)
			{
				Console.WriteLine (e);
				return -2;
			}
			return 0;
		}

		/// <summary>
		/// Each string is followed by zero bytes up to 20. A string that converts to 3 bytes gets
		/// 17 zeros, keeping the layout that ReadHeader expects.
		/// </summary>
		public int WriteHeader (string epaid, string siteid, string epaver, UInt16 filever)
		{
			
			byte [] bytebuff = new byte [20];
			bytebuff = Utils.StrToByteArray(epaid);
			m_bw.Write(bytebuff);
			for (int i=0; i< 20 - bytebuff.Length; i++)
				m_bw.Write((byte)0);


			bytebuff = Utils.StrToByteArray(siteid);
			m_bw.Write(bytebuff);
			for (int i=0; i< 20 - bytebuff.Length; i++)
				m_bw.Write((byte)0);

			bytebuff = Utils.StrToByteArray(epaver);
			m_bw.Write(bytebuff);
			for (int i=0; i< 20 - bytebuff.Length; i++)
				m_bw.Write((byte)0);

			m_bw.Write(filever);
			m_FileVer = filever;

			return 0;
		}

		/// <summary>
		/// The base class has no record layout, so it reports no samples.
		/// </summary>
		protected virtual int GetSamples (UInt16 val)
		{
			return 0;
		}

		public int GetSamples ()
		{
			return m_samples;
		}



	}

	public class HFEHDataFile: HFDataFile
	{
		public HFEHDataFile (string fpath)
		{
			m_fname = "HFEH.dat";
			m_fpath = fpath;
			m_samples = 0;
		}

		/// <summary>
		/// Record layout: event ID (UInt16 for versions 1 and 101, otherwise Int32), then a UInt16
		/// channel, then 500 Int16 samples. With Int32 IDs a record is 4+2+1000 = 1006 bytes.
		/// Running past the end throws EndOfStreamException, a kind of IOException, so the error
		/// box shows and -1 is returned.
		/// </summary>
		public int ReadHFData (ref HFDataFile.HFEHDataType hfdat)
		{
			int rval = 0;
			try
			{
				// Cleared first so that a failed read leaves no stale data from an earlier call.
				hfdat.HFData = null;
				hfdat.EventID = 0;
				if (m_ValidData == false) return -1;
				if ((m_FileVer == 1) || (m_FileVer == 101))
				{
					UInt16 ev = (UInt16)m_br.ReadUInt16();
					hfdat.EventID = (int)ev;
				}
				else
				{
					hfdat.EventID = m_br.ReadInt32();
				}
				hfdat.ChanNum = (UInt16)m_br.ReadUInt16();
				m_samples = 500;
				hfdat.HFData = new Int16[m_samples];

				for (int i=0; i < m_samples; i++)
				{
					hfdat.HFData[i] = (Int16)m_br.ReadInt16();
				}
			}
				
			catch(IOException e)
			{
				Console.WriteLine (e);
				MessageBox.Show("File I/O Error reading HF Data File.", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				rval = -1;
			}
			return rval;
		}

		/// <summary>
		/// Writes every element of HFData, however many there are; readers assume exactly 500. For
		/// versions 1 and 101 the ID is cut to 16 bits, so 70000 is stored as 4464.
		/// </summary>
		public int WriteHFData (HFDataFile.HFEHDataType hfdat)
		{
			int rval = 0;
			try
			{
				if ((m_FileVer == 1) || (m_FileVer == 101))
				{

					UInt16 id = (UInt16)hfdat.EventID;
					m_bw.Write(id);
				}
				else
				{
					m_bw.Write(hfdat.EventID);
				}
				m_bw.Write(hfdat.ChanNum);

				for (int i=0; i < hfdat.HFData.Length; i++)
				{
					m_bw.Write(hfdat.HFData[i]);
				}
			}
				
			catch(IOException e)
			{
				Console.WriteLine (e);
				MessageBox.Show("File I/O Error Writing to HF Data file.", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				rval = -1;
			}
			return rval;
		}

		/// <summary>
		/// Returns -1 for an unknown ID or a file that has not been catalogued. Otherwise it seeks
		/// to the indexed offset and returns 0 whatever the inner read reports.
		/// </summary>
		public int ReadHFData (int EventID, ref HFDataFile.HFEHDataType hfdat)
		{
			hfdat = new HFEHDataType();
			if ((m_ValidData == false) || (evidx == null)) return -1;
			if (!evidx.ContainsKey(EventID)) return -1;
			
			m_stream.Seek(evidx[EventID], SeekOrigin.Begin);
			ReadHFData (ref hfdat);
			return 0;
		}

		/// <summary>
		/// Walks the records by reading each ID, storing its offset as the position minus the ID
		/// width, skipping the channel, then jumping over the sample bytes. With Int32 IDs the
		/// first ID sits at 62, the position after reading it is 66, and 62 is stored.
		/// </summary>
		public int Catalog ()
		{
			int status = Open();
			if (status < 0) return status;
			
			evidx = new Dictionary<int, int>();
			status = ReadHeader();
			if (status < 0)
			{
				Close();
				return status;
			}
			
			bool done= false;
			// The end test counts only the sample bytes. A file of just the 62-byte header plus
			// fewer than 500 samples' worth of bytes is indexed as empty.
			if ((m_stream.Position + (m_samples*2)) >= m_stream.Length) done=true;
			
			while(!done)
			{
				if ((m_FileVer == 1) || (m_FileVer == 101))
				{
					int id = (int)m_br.ReadUInt16();
					
					evidx[id] = (int)(m_stream.Position) - 2;
				}
				else
				{
					int id = m_br.ReadInt32();

					evidx[id] = (int)(m_stream.Position) - 4;
				}
				m_br.ReadUInt16();
				if ((m_stream.Position + (m_samples*2)) >= m_stream.Length) done=true;
				else
				{
					m_stream.Seek(m_samples*2, System.IO.SeekOrigin.Current);
				}
			}
			
			Close();
			return 0;
		}

		/// <summary>
		/// Writes one integer sample per line to fpath, overwriting it. Returns -1 with no data and
		/// -2 on IOException.
		/// </summary>
		public int Export(string fpath, ref HFEHDataFile.HFEHDataType hfdat)
		{
			if (hfdat.HFData == null) return -1;
			string ch_file = "EH"+ hfdat.EventID.ToString() + "C" + hfdat.ChanNum.ToString() + ".dat";  

			StreamWriter outstream= null;

			int rval=0;
			try
			{
				outstream = new StreamWriter (fpath,false);
				for (int p=0; p<hfdat.HFData.Length; p++)
				{
					Int16 hfvalue = hfdat.HFData[p];

					outstream.WriteLine ( hfvalue.ToString("0"));
				}
			}
			catch(IOException e)
			{
				rval = -2;
				Console.WriteLine (e);
			}
			finally
			{
				if (outstream != null) outstream.Close ();
			}

			return rval;
		}

		/// <summary>
		/// The count is fixed at 500 for every version.
		/// </summary>
		protected override int GetSamples (UInt16 val)
		{

			return 500;
		}
	}

	public class HFELDataFile: HFDataFile
	{
			
		public HFELDataFile (string fpath)
		{
			m_fname = "HFEL.dat";
			m_fpath = fpath;
			m_samples = 0;
		}

		/// <summary>
		/// Reads loops*2 floats, which equals m_samples for the even counts GetSamples gives, and
		/// stores NaN as 0. Version 1 gives 512 floats, or 2048 bytes. No exception is caught here,
		/// so read errors reach the caller.
		/// </summary>
		public int ReadHFData (ref HFDataFile.HFELDataType hfdat)
			 
		{
			if (m_ValidData == false) return -1;
			int loops = m_samples/2;

			if ((m_FileVer == 1) || (m_FileVer == 101))
			{
				UInt16 ev = (UInt16)m_br.ReadUInt16();
				hfdat.EventID = (int)ev;
			}
			else
			{
				hfdat.EventID = m_br.ReadInt32();
			}
			hfdat.ChanNum = (UInt16)m_br.ReadUInt16();
			hfdat.HFData = new float[loops*2];
			for (int p=0; p<loops*2; p++)
			{
				float fval = m_br.ReadSingle();
				if (float.IsNaN(fval))
				{
					fval = 0;
				}
				hfdat.HFData [p] = fval;;

				
			}
			return 0;
		}

		/// <summary>
		/// Same ID rules as the reader; any exception from the writer propagates.
		/// </summary>
		public int WriteHFData (HFDataFile.HFELDataType hfdat)
		{

			if ((m_FileVer == 1) || (m_FileVer == 101))
			{
				UInt16 id = (UInt16)hfdat.EventID;
				m_bw.Write(id);
			}
			else
			{
				m_bw.Write(hfdat.EventID);
			}
			m_bw.Write(hfdat.ChanNum);
			
			for (int p=0; p<hfdat.HFData.Length; p++)
			{
				m_bw.Write(hfdat.HFData[p]);
				
			}
			return 0;
		}

		public int ReadHFData (int EventID, ref HFDataFile.HFELDataType hfdat)
		{
			hfdat = new HFELDataType();
			if ((m_ValidData == false) || (evidx == null)) return -1;
			if (!evidx.ContainsKey(EventID)) return -1;
			
			m_stream.Seek(evidx[EventID], SeekOrigin.Begin);
			ReadHFData (ref hfdat);
			return 0;
		}

		/// <summary>
		/// The stride over samples is loops*2*4 bytes, so version 101 skips 256 floats, 1024 bytes
		/// per record.
		/// </summary>
		public int Catalog ()
		{
			int status = Open();
			if (status < 0) return status;
			
			evidx = new Dictionary<int, int>();
			status = ReadHeader();
			if (status < 0)
			{
				Close();
				return status;
			}
			int loops = m_samples/2;
			bool done=false;
			if ((m_stream.Position + (loops*2*4)) >= m_stream.Length) done=true;
			
			while(!done)
			{
				if ((m_FileVer == 1) || (m_FileVer == 101))
				{
					int id = (int)m_br.ReadUInt16();
					
					evidx[id] = (int)(m_stream.Position) - 2;
				}
				else
				{
					int id = m_br.ReadInt32();
					
					evidx[id] = (int)(m_stream.Position) - 4;
				}
				m_br.ReadUInt16();
				if ((m_stream.Position + (loops*2*4)) >= m_stream.Length) done=true;
				else
				{
					m_stream.Seek(loops*2*4, System.IO.SeekOrigin.Current);
				}
			}
			
			Close();
			return 0;
		}


		/// <summary>
		/// Versions below 100 give 512, exactly 100 gives 128, and anything above gives 256.
		/// </summary>
		protected override int GetSamples (UInt16 ver)
		{
			if (ver < 100) return 512;
			if (ver == 100) return 128;
			return 256;
		}

		/// <summary>
		/// Writes each sample with its matching sinvals entry, tab-separated with one decimal
		/// place.
		/// </summary>
		public int Export(string fpath, ref HFELDataFile.HFELDataType hfdat, float[] sinvals)
		{

			string ch_file = "EL"+ hfdat.EventID.ToString() + "C" + hfdat.ChanNum.ToString() + ".dat";  

			StreamWriter outstream= null;
			int rval = 0;
			try
			{
				outstream = new StreamWriter (fpath,false);
				// This check runs after the output file is opened, so a short sinvals returns -1
				// and leaves the file created but empty.
				if (sinvals.Length < hfdat.HFData.Length) return -1;
				for (int p=0; p<hfdat.HFData.Length; p++)
				{
					outstream.WriteLine (hfdat.HFData[p].ToString("0.0")+"\t"+sinvals[p].ToString("0.0"));
				}
			}
			catch(IOException e)
			{
				rval = -1;
				Console.WriteLine (e);
			}
			finally
			{
				if (outstream != null) outstream.Close();
			}

			return rval;
		}

	}

	public class HFECDataFile: HFDataFile
	{

		public HFECDataFile (string fpath)
		{
			m_fname = "HFEC.dat";
			m_fpath = fpath;
		}

		public int ReadHFData (ref HFDataFile.HFECDataType hfdat)
		{
			if (m_ValidData == false) return -1;
			int loops = m_samples/2;

			if ((m_FileVer == 1) || (m_FileVer == 101))
			{
				UInt16 ev = (UInt16)m_br.ReadUInt16();
				hfdat.EventID = (int)ev;
			}
			else
			{
				hfdat.EventID = m_br.ReadInt32();
			}
			hfdat.ChanNum = (UInt16)m_br.ReadUInt16();
			hfdat.HFData = new float[loops*2];
			for (int p=0; p<loops*2; p++)
			{
				float fval = m_br.ReadSingle();
				if (float.IsNaN(fval))
				{
					fval = 0;
				}
				hfdat.HFData [p] = fval;;
			}
			return 0;
		}

		public int WriteHFData (HFDataFile.HFECDataType hfdat)
		{

			if ((m_FileVer == 1) || (m_FileVer == 101))
			{
				UInt16 id = (UInt16)hfdat.EventID;
				m_bw.Write(id);
			}
			else
			{
				m_bw.Write(hfdat.EventID);
			}
			m_bw.Write(hfdat.ChanNum);
			
			for (int p=0; p<hfdat.HFData.Length; p++)
			{
					m_bw.Write(hfdat.HFData[p]);
					
			}
			return 0;
		}

		public int ReadHFData (int EventID, ref HFDataFile.HFECDataType hfdat)
		{
			hfdat = new HFECDataType();
			if ((m_ValidData == false) || (evidx == null)) return -1;
			if (!evidx.ContainsKey(EventID)) return -1;
			
			m_stream.Seek(evidx[EventID], SeekOrigin.Begin);
			ReadHFData (ref hfdat);
			return 0;
		}

		public int Catalog ()
		{
			int status = Open();
			if (status < 0) return status;
			
			evidx = new Dictionary<int, int>();
			status = ReadHeader();
			if (status < 0)
			{
				Close();
				return status;
			}
			int loops = m_samples/2;
			bool done=false;
			if ((m_stream.Position + (loops*2*4)) >= m_stream.Length) done=true;
			
			while(!done)
			{
				if ((m_FileVer == 1) || (m_FileVer == 101))
				{
					int id = (int)m_br.ReadUInt16();
					
					evidx[id] = (int)(m_stream.Position) - 2;
				}
				else
				{
					int id = m_br.ReadInt32();
					
					evidx[id] = (int)(m_stream.Position) - 4;
				}
				m_br.ReadUInt16();
				if ((m_stream.Position + (loops*2*4)) >= m_stream.Length) done=true;
				else
				{
					m_stream.Seek(loops*2*4, System.IO.SeekOrigin.Current);
				}
			}
			
			Close();
			return 0;
		}


		/// <summary>
		/// Returns 256 for every version except exactly 100, which gives 128.
		/// </summary>
		protected override int GetSamples (UInt16 ver)
		{
			if (ver < 100) return 256;
			if (ver == 100) return 128;
			return 256;
		}

		/// <summary>
		/// Writes one float per line with one decimal place. Returns -1 if there is no data or on
		/// IOException.
		/// </summary>
		public int Export(string fpath, ref HFECDataFile.HFECDataType hfdat)
		{
			if (hfdat.HFData == null) return -1;
			string ch_file = "EC"+ hfdat.EventID.ToString() + "C" + hfdat.ChanNum.ToString() + ".dat";  

			StreamWriter outstream=null;
			int rval = 0;

			try
			{
				outstream = new StreamWriter(fpath,false);

				for (int p=0; p<hfdat.HFData.Length; p++)
				{
					outstream.WriteLine(hfdat.HFData[p].ToString("0.0"));
				}
			}
			catch(IOException e)
			{
				rval = -1;
				Console.WriteLine (e);
			}
			finally
			{
				if (outstream != null) outstream.Close();
			}

			return rval;
		}

	}
}
