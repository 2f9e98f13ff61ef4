/*
 * Reads logged peripheral readings from ASCII and binary log files and appends them to
 * PeriphItem.logvals, with one reader per sensor family and thin ImportPer wrappers that forward
 * to them. Each reader seeds m_LogInterval from GetLogIntervalASCII or GetLogIntervalBinary, then
 * walks the timestamps while keeping an expected next time, prev_dt, that advances by
 * m_LogInterval. A reading whose time has come is appended; a jump forward in time appends a
 * single entry whose values stay float.MaxValue to mark the gap. Interval records met mid-file
 * overwrite the shared m_LogInterval, and every timestamp seen widens the form's StartDate and
 * EndDate. The binary readers also stop early once the status dialog reports a cancel.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using C1.C1Zip;
using C1.Win.C1Chart;
using ExcelLibrary.SpreadSheet;
using System.Timers;

namespace SiteAnalyzer
{
	public partial class Periphs : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parses a tab-separated log where each data line is a timestamp followed by up to three
		/// values, and lines starting with a comma are metadata. It returns false only when the
		/// file does not exist; otherwise it returns true, even after an IOException has been
		/// reported.
		/// </summary>
		public bool ImportAPASCII(string fname,PeriphItem periphitem)
		{
			if(!File.Exists(fname))
				return false;
 
			m_LogInterval=GetLogIntervalASCII(fname);
 
			StreamReader sr=null;
 
			try
			{
				sr=new StreamReader(fname);
				string sline=sr.ReadLine();
				if(sline!=null)
					sline=sline.Trim();
				// Finds the first data line, skipping blank lines and comma metadata, and seeds
				// prev_dt with its timestamp so the first pass of the main loop consumes that
				// line. A line is treated as data only if its first tab is past position 0.
				DateTime prev_dt=DateTime.MinValue;
				while(sline!=null)
				{
					sline=sline.Trim();
					if(sline!="")
					{
						if(sline[0]==',')
						{
							if(sline.StartsWith(",,LogInterval:"))
								m_LogInterval=Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
						}
						else
						{
							int pos=sline.IndexOf('\t');
							if(pos>0)
							{
								prev_dt=Convert.ToDateTime(sline.Substring(0,pos));
								break;
							}
						}
					}
					sline=sr.ReadLine();
				}
				// With no data line at all, sline is null, the loop never runs and nothing is
				// appended.
				bool foundeof=sline==null;
				bool last_missing=false;
				while(!foundeof)
				{
					// dt starts as the expected time, so a gap marker gets stamped at the slot
					// where a reading was due. The three values start as float.MaxValue, which is
					// the missing-reading sentinel.
					DateTime dt=prev_dt;
					float val=float.MaxValue;
					float val2=float.MaxValue;
					float val3=float.MaxValue;
					TimeSpan ts=new TimeSpan(0);
					int sp=0,ep1;
					//read csv line
					ep1=sline.IndexOf('\t');
					//read time
					DateTime dt2=Convert.ToDateTime(sline.Substring(sp,ep1));
					// This only ever widens StartDate and EndDate, so importing several files
					// accumulates their combined time range.
					if(dt2>EndDate)
						EndDate=dt2;
					if(dt2<StartDate)
						StartDate=dt2;
					ts=dt2.Subtract(prev_dt);
					// A line is consumed only once its time is at or before the expected time.
					// With a 60 s interval and lines at 10:00, 10:01 and 10:05, the third pass
					// finds 10:05 later than the expected 10:02, leaves the line unread and emits
					// a gap marker at 10:02 instead.
					if(ts.TotalSeconds<=0)
					{
						dt=dt2;
						//read val
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						if(ep1<0)
							ep1=sline.Length;
						// When no further tab follows, ep1 becomes the line length, so the blocks
						// for val2 and val3 are skipped and those values stay float.MaxValue.
						val=Convert.ToSingle(sline.Substring(sp,ep1-sp));
						//read val2
						if(ep1<sline.Length)
						{
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						if(ep1<0)
							ep1=sline.Length;
						val2=Convert.ToSingle(sline.Substring(sp,ep1-sp));
						}
						//read val3
						if(ep1<sline.Length)
						{
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						if(ep1<0)
							ep1=sline.Length;
						val3=Convert.ToSingle(sline.Substring(sp,ep1-sp));
						}

						last_missing=false;
						//read in the next time
						while(true)
						{
							// Advances to the next data line, applying any LogInterval metadata on
							// the way so the new interval takes effect from the next step. A null
							// line ends the scan and is turned into foundeof further down.
							sline=sr.ReadLine();
							if(sline==null)
								break;
							sline=sline.Trim();
							if(sline!="")
							{
								if(sline[0]==',')
								{
									if(sline.StartsWith(",,LogInterval:"))
										m_LogInterval=Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
								}
								else if(sline.IndexOf('\t')>0)
									break;
							}
						}
					}

					// A missing reading is appended only when the previous step was not missing,
					// so a gap of any length yields exactly one float.MaxValue marker.
					if(!last_missing||val!=float.MaxValue)
					{
						PeriphLogEntry logentry=new PeriphLogEntry();
						logentry.dt=dt;
						logentry.vals[0]=val;
						logentry.vals[1]=val2;
						logentry.vals[2]=val3;
						periphitem.logvals.Add(logentry);
					}
					// After a gap, prev_dt jumps straight to the waiting line's time so it is
					// consumed on the next pass. After a real reading, prev_dt advances by one
					// interval.
					last_missing=(val==float.MaxValue);
					if(last_missing)
					{
						prev_dt=dt2;
					}
					else
						prev_dt=prev_dt.AddSeconds(m_LogInterval);
					// If prev_dt has run more than one interval ahead of the line just handled, it
					// resynchronises to that line's time. For example, with a 60 s interval, a
					// line at 10:00:30 following an expected 10:01 leaves prev_dt at 10:02, which
					// is 90 s ahead, so prev_dt resets to 10:00:30.
					ts=prev_dt.Subtract(dt2);
					if(ts.TotalSeconds>m_LogInterval)
						prev_dt=dt2;
					// The loop ends only after the last consumed line's entry has been appended.
					if(sline==null)
						foundeof=true;
				}
			}
			catch (IOException e)
			{
				// Entries appended before the error stay in logvals.
				Console.WriteLine(e);
				MessageBox.Show("File I/O Exception: "+e.Message);
			}
			finally
			{
				if(sr!=null)
					sr.Close();
			}

			return true;
		}

		/// <summary>
		/// Forwards unchanged to the plain Dust binary reader.
		/// </summary>
		public bool ImportPerDustBinary(string fname,PeriphItem periphitem)
		{
			return ImportDustBinary(fname,periphitem);
		}

		public bool ImportPerDustASCII(string fname,PeriphItem periphitem)
		{
			return ImportDustASCII(fname,periphitem);
		}

		/// <summary>
		/// Reads a binary Dust log in which each record is a 4-byte time_t followed by a 4-byte
		/// integer reading. Two record times have special meaning: uint.MaxValue marks an interval
		/// record, and 0 marks a record that is skipped.
		/// </summary>
		public bool ImportDustBinary(string fname,PeriphItem periphitem)
		{
			if(!File.Exists(fname))
				return false;
 
			// The 8 passed here matches the 4-byte time plus the 4-byte value that make up each
			// data record.
			m_LogInterval=GetLogIntervalBinary(fname,8,false);
 
			Stream st=null;
			BinaryReader br=null;
			try
			{
				// A null stream returns false without a message box.
				st=Utils.MyFileOpen(fname,FileMode.Open,FileAccess.Read,FileShare.Read);
				if(st==null)
					return false;
				br=new BinaryReader(st);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if(br!=null)
					br.Close();
				if(st!=null)
					st.Close();
				MessageBox.Show("Unable to Open file: "+fname+"\n\n"+ e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			// A negative result from ReadBinaryHeader closes both reader and stream and aborts the
			// import.
			if(ReadBinaryHeader(br)<0)
			{
				br.Close();
				st.Close();
				MessageBox.Show("Error reading file: "+fname);
				return false;
			}

			bool foundeof=false;
			DateTime end_dt=DateTime.MinValue;
			DateTime prev_dt=DateTime.MinValue;
			uint seconds=0;
			try
			{
				// A positive channel count means a 32-byte note follows; this reader discards it.
				int nch=br.ReadInt32();
				if(nch>0)
				{
					byte[] b = new byte[32];
					b = br.ReadBytes(b.Length);
				}
				// Loops until a real timestamp is found. uint.MaxValue is followed by a new
				// interval, while a zero time is simply passed over.
				while(true)
				{
					seconds=br.ReadUInt32();
					if(seconds==uint.MaxValue)
						m_LogInterval=br.ReadInt32();
					else if(seconds!=0)
						break;
				}
				// The file's time_t is shifted by MainForm.m_TimeOffsetSecs before conversion.
				// end_dt always holds the time of the next unread record.
				end_dt=Utils.Time_T2DateTime(seconds+(uint)MainForm.m_TimeOffsetSecs);
				prev_dt=end_dt;
			}
			catch(EndOfStreamException){foundeof=true;}

			TimeSpan ts=new TimeSpan(0);
			bool last_missing=false;
			// Each pass either consumes the record at end_dt or emits a gap at prev_dt, which
			// mirrors the ASCII readers.
			while(!foundeof&&!MainForm.Get().StatusDialog.Canceled())
			{
				DateTime dt=prev_dt;
				// Missing readings are held as int.MaxValue here and turned into float.MaxValue
				// when the entry is built.
				int val=int.MaxValue;

				if(end_dt>EndDate)
					EndDate=end_dt;
				if(end_dt<StartDate)
					StartDate=end_dt;
				ts=end_dt.Subtract(prev_dt);

				if(ts.TotalSeconds<=0)
				{
					dt=end_dt;
					//read data here
					last_missing=false;
					try
					{
						// Reads the value, then looks ahead to the next record's time. Hitting end
						// of file at either read sets foundeof, and the entry for this pass is
						// still appended below.
						val=br.ReadInt32();
						while(true)
						{
							seconds=br.ReadUInt32();
							if(seconds==uint.MaxValue)
								m_LogInterval=br.ReadInt32();
							else if(seconds!=0)
								break;
						}
						end_dt=Utils.Time_T2DateTime(seconds+(uint)MainForm.m_TimeOffsetSecs);
					}
					catch(EndOfStreamException){foundeof=true;}
					catch (IOException e)
					{
						Console.WriteLine(e);
						MessageBox.Show("IO Error reading file: "+fname);
						br.Close();
						st.Close();
						return false;
					}
				}
				// Keeps the missing-value sentinel consistent with the float-based readers.
				if(!last_missing||val!=int.MaxValue)
				{
					PeriphLogEntry logentry=new PeriphLogEntry();
					logentry.dt=dt;
					if(val==int.MaxValue)
						logentry.vals[0]=float.MaxValue;
					else
						logentry.vals[0]=val;
					periphitem.logvals.Add(logentry);
				}

				last_missing=(val==int.MaxValue);
				if(last_missing)
				{
					prev_dt=end_dt;
				}
				else
					prev_dt=prev_dt.AddSeconds(m_LogInterval);
				ts=prev_dt.Subtract(end_dt);
				if(ts.TotalSeconds>m_LogInterval)
					prev_dt=end_dt;
			}
			// Normal completion and cancel both close the reader and return true.
			br.Close();
			st.Close();
			return true;
		}

		/// <summary>
		/// Parses a tab-separated log with a single value per data line, namely everything after
		/// the first tab. Comma metadata and interval handling match ImportAPASCII.
		/// </summary>
		public bool ImportDustASCII(string fname,PeriphItem periphitem)
		{
			if(!File.Exists(fname))
				return false;
 
			m_LogInterval=GetLogIntervalASCII(fname);
 
			StreamReader sr=null;
 
			try
			{
				sr=new StreamReader(fname);
				string sline=sr.ReadLine();
				if(sline!=null)
					sline=sline.Trim();
				DateTime prev_dt=DateTime.MinValue;
				while(sline!=null)
				{
					sline=sline.Trim();
					if(sline!="")
					{
						if(sline[0]==',')
						{
							if(sline.StartsWith(",,LogInterval:"))
								m_LogInterval=Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
						}
						else
						{
							int pos=sline.IndexOf('\t');
							if(pos>0)
							{
								prev_dt=Convert.ToDateTime(sline.Substring(0,pos));
								break;
							}
						}
					}
					sline=sr.ReadLine();
				}
				bool foundeof=sline==null;
				bool last_missing=false;
				while(!foundeof)
				{
					DateTime dt=prev_dt;
					float val=float.MaxValue;
					TimeSpan ts=new TimeSpan(0);
					int sp=0,ep;
					//read csv line
					ep=sline.IndexOf('\t');
					//read time
					DateTime dt2=Convert.ToDateTime(sline.Substring(sp,ep));
					if(dt2>EndDate)
						EndDate=dt2;
					if(dt2<StartDate)
						StartDate=dt2;
					ts=dt2.Subtract(prev_dt);
					if(ts.TotalSeconds<=0)
					{
						sp=ep+1;
						// Negative readings are clamped to 0, so a logged -3.5 is stored as 0.
						val=Convert.ToSingle(sline.Substring(sp,sline.Length-sp));
						if(val<0)
							val=0;
						last_missing=false;
						//read in the next time
						while(true)
						{
							sline=sr.ReadLine();
							if(sline==null)
								break;
							sline=sline.Trim();
							if(sline!="")
							{
								if(sline[0]==',')
								{
									if(sline.StartsWith(",,LogInterval:"))
										m_LogInterval=Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
								}
								else if(sline.IndexOf('\t')>0)
									break;
							}
						}
					}

					if(!last_missing||val!=float.MaxValue)
					{
						PeriphLogEntry logentry=new PeriphLogEntry();
						logentry.dt=dt;
						logentry.vals[0]=val;
						periphitem.logvals.Add(logentry);
					}
					last_missing=(val==float.MaxValue);
					if(last_missing)
					{
						prev_dt=dt2;
					}
					else
						prev_dt=prev_dt.AddSeconds(m_LogInterval);
					ts=prev_dt.Subtract(dt2);
					if(ts.TotalSeconds>m_LogInterval)
						prev_dt=dt2;
					if(sline==null)
						foundeof=true;
				}
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("File I/O Exception: "+e.Message);
			}
			finally
			{
				if(sr!=null)
					sr.Close();
			}

			return true;
		}

		/// <summary>
		/// Forwards unchanged to ImportDCVBinary.
		/// </summary>
		public bool ImportPerDCVBinary(string fname,PeriphItem periphitem)
		{
			return ImportDCVBinary(fname,periphitem);
		}

		public bool ImportPerDCVASCII(string fname,PeriphItem periphitem)
		{
			return ImportDCVASCII(fname,periphitem);
		}

		/// <summary>
		/// Reads a binary log of 16-byte records, each a 4-byte time followed by three 4-byte
		/// floats.
		/// </summary>
		public bool ImportDCVBinary(string fname,PeriphItem periphitem)
		{
			if(!File.Exists(fname))
				return false;
 
			// 16 is the 4-byte time plus the three 4-byte floats.
			m_LogInterval=GetLogIntervalBinary(fname,16,false);
 
			Stream st=null;
			BinaryReader br=null;
			try
			{
				st=Utils.MyFileOpen(fname,FileMode.Open,FileAccess.Read,FileShare.Read);
				if(st==null)
					return false;
				br=new BinaryReader(st);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if(br!=null)
					br.Close();
				if(st!=null)
					st.Close();
				MessageBox.Show("Unable to Open file: "+fname+"\n\n"+ e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(ReadBinaryHeader(br)<0)
			{
				br.Close();
				st.Close();
				MessageBox.Show("Error reading file: "+fname);
				return false;
			}

			bool foundeof=false;
			DateTime end_dt=DateTime.MinValue;
			DateTime prev_dt=DateTime.MinValue;
			uint seconds=0;
			try
			{
				int nch=br.ReadInt32();
				if(nch>0)
				{
					byte[] b = new byte[32];
					b = br.ReadBytes(b.Length);
				}
				while(true)
				{
					seconds=br.ReadUInt32();
					if(seconds==uint.MaxValue)
					{
						m_LogInterval=br.ReadInt32();
						// Interval records carry 4 bytes of interval plus 8 bytes of padding, and
						// zero-time records carry 12 skipped bytes, so every record stays 16 bytes
						// wide and the stream stays aligned.
						br.ReadBytes(8);
					}
					else if(seconds==0)
						br.ReadBytes(12);
					else break;
				}
				end_dt=Utils.Time_T2DateTime(seconds+(uint)MainForm.m_TimeOffsetSecs);
				prev_dt=end_dt;
			}
			catch(EndOfStreamException){foundeof=true;}

			TimeSpan ts=new TimeSpan(0);
			bool last_missing=false;
			while(!foundeof&&!MainForm.Get().StatusDialog.Canceled())
			{
				DateTime dt=prev_dt;
				float val=float.MaxValue;
				float val2=float.MaxValue;
				float val3=float.MaxValue;
				bool readextra=false;

				if(end_dt>EndDate)
					EndDate=end_dt;
				if(end_dt<StartDate)
					StartDate=end_dt;
				ts=end_dt.Subtract(prev_dt);

				if(ts.TotalSeconds<=0)
				{
					dt=end_dt;
					//read data here
					last_missing=false;
					try
					{
						val=br.ReadSingle();
						val2=br.ReadSingle();
						val3=br.ReadSingle();
						// readextra becomes true only after all three floats were read, so a
						// record cut short by end of file is not treated as a reading.
						readextra=true;
						while(true)
						{
							seconds=br.ReadUInt32();
							if(seconds==uint.MaxValue)
							{
								m_LogInterval=br.ReadInt32();
								br.ReadBytes(8);
							}
							else if(seconds==0)
								br.ReadBytes(12);
							else break;
						}
						end_dt=Utils.Time_T2DateTime(seconds+(uint)MainForm.m_TimeOffsetSecs);
					}
					catch(EndOfStreamException){foundeof=true;}
					catch (IOException e)
					{
						Console.WriteLine(e);
						MessageBox.Show("IO Error reading file: "+fname);
						br.Close();
						st.Close();
						return false;
					}
				}
				// A truncated record after a non-missing step is still appended, with whatever
				// floats were read and float.MaxValue for the rest.
				if(!last_missing||readextra)
				{
					PeriphLogEntry logentry=new PeriphLogEntry();
					logentry.dt=dt;
					logentry.vals[0]=val;
					logentry.vals[1]=val2;
					logentry.vals[2]=val3;
					periphitem.logvals.Add(logentry);
				}

				// Whether a step counts as missing depends on the first value alone.
				last_missing=(val==float.MaxValue);
				if(last_missing)
				{
					prev_dt=end_dt;
				}
				else
					prev_dt=prev_dt.AddSeconds(m_LogInterval);
				ts=prev_dt.Subtract(end_dt);
				if(ts.TotalSeconds>m_LogInterval)
					prev_dt=end_dt;
			}
			br.Close();
			st.Close();
			return true;
		}

		/// <summary>
		/// Uses the same line format as ImportAPASCII: a timestamp followed by up to three
		/// tab-separated values.
		/// </summary>
		public bool ImportDCVASCII(string fname,PeriphItem periphitem)
		{
			if(!File.Exists(fname))
				return false;
 
			m_LogInterval=GetLogIntervalASCII(fname);
 
			StreamReader sr=null;
 
			try
			{
				sr=new StreamReader(fname);
				string sline=sr.ReadLine();
				if(sline!=null)
					sline=sline.Trim();
				DateTime prev_dt=DateTime.MinValue;
				while(sline!=null)
				{
					sline=sline.Trim();
					if(sline!="")
					{
						if(sline[0]==',')
						{
							if(sline.StartsWith(",,LogInterval:"))
								m_LogInterval=Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
						}
						else
						{
							int pos=sline.IndexOf('\t');
							if(pos>0)
							{
								prev_dt=Convert.ToDateTime(sline.Substring(0,pos));
								break;
							}
						}
					}
					sline=sr.ReadLine();
				}
				bool foundeof=sline==null;
				bool last_missing=false;
				while(!foundeof)
				{
					DateTime dt=prev_dt;
					float val=float.MaxValue;
					float val2=float.MaxValue;
					float val3=float.MaxValue;
					TimeSpan ts=new TimeSpan(0);
					int sp=0,ep1;
					//read csv line
					ep1=sline.IndexOf('\t');
					//read time
					DateTime dt2=Convert.ToDateTime(sline.Substring(sp,ep1));
					if(dt2>EndDate)
						EndDate=dt2;
					if(dt2<StartDate)
						StartDate=dt2;
					ts=dt2.Subtract(prev_dt);
					if(ts.TotalSeconds<=0)
					{
						dt=dt2;
						//read val
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						if(ep1<0)
							ep1=sline.Length;
						val=Convert.ToSingle(sline.Substring(sp,ep1-sp));
						//read val2
						if(ep1<sline.Length)
						{
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						if(ep1<0)
							ep1=sline.Length;
						val2=Convert.ToSingle(sline.Substring(sp,ep1-sp));
						}
						//read val3
						if(ep1<sline.Length)
						{
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						if(ep1<0)
							ep1=sline.Length;
						val3=Convert.ToSingle(sline.Substring(sp,ep1-sp));
						}

						last_missing=false;
						//read in the next time
						while(true)
						{
							sline=sr.ReadLine();
							if(sline==null)
								break;
							sline=sline.Trim();
							if(sline!="")
							{
								if(sline[0]==',')
								{
									if(sline.StartsWith(",,LogInterval:"))
										m_LogInterval=Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
								}
								else if(sline.IndexOf('\t')>0)
									break;
							}
						}
					}

					if(!last_missing||val!=float.MaxValue)
					{
						PeriphLogEntry logentry=new PeriphLogEntry();
						logentry.dt=dt;
						logentry.vals[0]=val;
						logentry.vals[1]=val2;
						logentry.vals[2]=val3;
						periphitem.logvals.Add(logentry);
					}
					last_missing=(val==float.MaxValue);
					if(last_missing)
					{
						prev_dt=dt2;
					}
					else
						prev_dt=prev_dt.AddSeconds(m_LogInterval);
					ts=prev_dt.Subtract(dt2);
					if(ts.TotalSeconds>m_LogInterval)
						prev_dt=dt2;
					if(sline==null)
						foundeof=true;
				}
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("File I/O Exception: "+e.Message);
			}
			finally
			{
				if(sr!=null)
					sr.Close();
			}

			return true;
		}
		

		/// <summary>
		/// Forwards unchanged to ImportDCVXBinary.
		/// </summary>
		public bool ImportPerDCVXBinary(string fname,PeriphItem[] periphitems)
		{
			return ImportDCVXBinary(fname,periphitems);
		}

		public bool ImportPerDCVXASCII(string fname,PeriphItem[] periphitems)
		{
			return ImportDCVXASCII(fname,periphitems);
		}

		/// <summary>
		/// Reads ten channels per record into periphitem[0] through periphitem[9], so the array
		/// must hold at least ten items. Each record is 124 bytes: a 4-byte time followed by ten
		/// channels of three 4-byte floats (10 × 3 × 4 = 120).
		/// </summary>
		public bool ImportDCVXBinary(string fname,PeriphItem []periphitem)
		{
			if(!File.Exists(fname))
				return false;
 
			m_LogInterval=GetLogIntervalBinary(fname,124,false);
 
			Stream st=null;
			BinaryReader br=null;
			try
			{
				st=Utils.MyFileOpen(fname,FileMode.Open,FileAccess.Read,FileShare.Read);
				if(st==null)
					return false;
				br=new BinaryReader(st);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if(br!=null)
					br.Close();
				if(st!=null)
					st.Close();
				MessageBox.Show("Unable to Open file: "+fname+"\n\n"+ e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(ReadBinaryHeader(br)<0)
			{
				br.Close();
				st.Close();
				MessageBox.Show("Error reading file: "+fname);
				return false;
			}

			bool foundeof=false;
			DateTime end_dt=DateTime.MinValue;
			DateTime prev_dt=DateTime.MinValue;
			uint seconds=0;
			try
			{
				int nch=br.ReadInt32();
				if(nch>0)
				{
					byte[] b = new byte[32];
					// When notes are present there are ten of them, 32 bytes each, stored as the
					// channels' note text in order.
					for(int i=0;i<10;i++)
					{
						b = br.ReadBytes(b.Length);
						periphitem[i].note=Utils.ByteArrayToString(b);
					}
				}
				while(true)
				{
					seconds=br.ReadUInt32();
					if(seconds==uint.MaxValue)
					{
						m_LogInterval=br.ReadInt32();
						// An interval record uses 4 bytes for the interval and 116 for padding,
						// and a zero-time record skips 120, keeping every record at 124 bytes.
						br.ReadBytes(116);
					}
					else if(seconds==0)
						br.ReadBytes(120);
					else break;
				}
				end_dt=Utils.Time_T2DateTime(seconds+(uint)MainForm.m_TimeOffsetSecs);
				prev_dt=end_dt;
			}
			catch(EndOfStreamException){foundeof=true;}

			TimeSpan ts=new TimeSpan(0);
			bool last_missing=false;
			while(!foundeof&&!MainForm.Get().StatusDialog.Canceled())
			{
				DateTime dt=prev_dt;
				float []val=new float[10];
				float []val2=new float[10];
				float []val3=new float[10];
				for(int i=0;i<10;i++)
				{
					val[i]=float.MaxValue;
					val2[i]=float.MaxValue;
					val3[i]=float.MaxValue;
				}
				bool readextra=false;

				if(end_dt>EndDate)
					EndDate=end_dt;
				if(end_dt<StartDate)
					StartDate=end_dt;
				ts=end_dt.Subtract(prev_dt);

				if(ts.TotalSeconds<=0)
				{
					dt=end_dt;
					//read data here
					last_missing=false;
					try
					{
						// Floats are stored channel by channel: the three values of channel 0,
						// then the three of channel 1, and so on.
						for(int i=0;i<10;i++)
						{
							val[i]=br.ReadSingle();
							val2[i]=br.ReadSingle();
							val3[i]=br.ReadSingle();
						}
						readextra=true;
						while(true)
						{
							seconds=br.ReadUInt32();
							if(seconds==uint.MaxValue)
							{
								m_LogInterval=br.ReadInt32();
								br.ReadBytes(116);
							}
							else if(seconds==0)
								br.ReadBytes(120);
							else break;
						}
						end_dt=Utils.Time_T2DateTime(seconds+(uint)MainForm.m_TimeOffsetSecs);
					}
					catch(EndOfStreamException){foundeof=true;}
					catch (IOException e)
					{
						Console.WriteLine(e);
						MessageBox.Show("IO Error reading file: "+fname);
						br.Close();
						st.Close();
						return false;
					}
				}
				if(!last_missing||readextra)
				{
					// Every channel receives an entry with the same timestamp, so all ten logvals
					// lists stay the same length.
					for(int i=0;i<10;i++)
					{
						PeriphLogEntry logentry=new PeriphLogEntry();
						logentry.dt=dt;
						logentry.vals[0]=val[i];
						logentry.vals[1]=val2[i];
						logentry.vals[2]=val3[i];
						periphitem[i].logvals.Add(logentry);
					}
				}

				// Only channel 0 decides whether the step counts as missing.
				last_missing=(val[0]==float.MaxValue);
				if(last_missing)
				{
					prev_dt=end_dt;
				}
				else
					prev_dt=prev_dt.AddSeconds(m_LogInterval);
				ts=prev_dt.Subtract(end_dt);
				if(ts.TotalSeconds>m_LogInterval)
					prev_dt=end_dt;
			}
			br.Close();
			st.Close();
			return true;
		}

		/// <summary>
		/// Parses a tab-separated log where each data line is a timestamp followed by thirty
		/// fields, three per channel for ten channels. A ",,Note:" metadata line supplies
		/// comma-separated channel notes.
		/// </summary>
		public bool ImportDCVXASCII(string fname,PeriphItem[] periphitems)
		{
			if(!File.Exists(fname))
				return false;
 
			m_LogInterval=GetLogIntervalASCII(fname);
 
			StreamReader sr=null;
 
			try
			{
				sr=new StreamReader(fname);
				string sline=sr.ReadLine();
				if(sline!=null)
					sline=sline.Trim();
				DateTime prev_dt=DateTime.MinValue;
				while(sline!=null)
				{
					sline=sline.Trim();
					if(sline!="")
					{
						// This test must come before the general comma check, because note lines
						// also begin with a comma.
						if(sline.StartsWith(",,Note:"))
						{
							// 7 is the length of the ",,Note:" prefix. Up to ten comma-separated
							// notes are taken, and channels beyond the end of the line get an
							// empty note.
							int pos=7;
							for(int j=0;j<10;j++)
							{
								if(pos<sline.Length)
								{
									int ep = sline.IndexOf(',',pos);
									if(ep<0)
										ep=sline.Length;
									string note = sline.Substring(pos,ep-pos).Trim();
									periphitems[j].note=note;
									pos = ep+1;
								}
								else
									periphitems[j].note="";
							}
						}
						else
						if(sline[0]==',')
						{
							if(sline.StartsWith(",,LogInterval:"))
								m_LogInterval=Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
						}
						else
						{
							int pos=sline.IndexOf('\t');
							if(pos>0)
							{
								prev_dt=Convert.ToDateTime(sline.Substring(0,pos));
								break;
							}
						}
					}
					sline=sr.ReadLine();
				}
				bool foundeof=sline==null;
				bool last_missing=false;
				while(!foundeof)
				{
					DateTime dt=prev_dt;
					float []val=new float[10];
					float []val2=new float[10];
					float []val3=new float[10];
					for(int i=0;i<10;i++)
					{
						val[i]=float.MaxValue;
						val2[i]=float.MaxValue;
						val3[i]=float.MaxValue;
					}
					
					bool readextra=false;
					TimeSpan ts=new TimeSpan(0);
					int sp=0,ep1;

					//read csv line
					ep1=sline.IndexOf('\t');
					//read time
					DateTime dt2=Convert.ToDateTime(sline.Substring(sp,ep1));
					if(dt2>EndDate)
						EndDate=dt2;
					if(dt2<StartDate)
						StartDate=dt2;
					ts=dt2.Subtract(prev_dt);
					if(ts.TotalSeconds<=0)
					{
						dt=dt2;
						string sval="";
						for(int i=0;i<10;i++)
						{
						// chsp remembers the tab before this channel's three fields, so the catch
						// can skip them as a unit.
						int chsp=ep1;
						try
						{
						//read val
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						// If no further tab exists, ep1 is -1 and Substring throws; the catch
						// below handles that.
						sval=sline.Substring(sp,ep1-sp);
						// The literal "Miss" or "NAN" leaves the value at float.MaxValue rather
						// than parsing it.
						if(sval!="Miss"&&sval!="NAN")
							val[i]=Convert.ToSingle(sval);
						//read val2
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						sval=sline.Substring(sp,ep1-sp);
						if(sval!="Miss"&&sval!="NAN")
							val2[i]=Convert.ToSingle(sval);
						//read val3
						sp=ep1+1;
						ep1=sline.IndexOf('\t',sp);
						if(ep1<0)
							ep1=sline.Length;
						sval=sline.Substring(sp,ep1-sp);
						if(sval!="Miss"&&sval!="NAN")
							val3[i]=Convert.ToSingle(sval);
						}
						catch(Exception e)
						{
							// Starting from chsp, the catch advances three tabs. For example, if
							// the tab before channel 2 is at index 40, the next three tabs bound
							// its fields and ep1 lands on the tab before channel 3. With fewer
							// tabs left, ep1 ends at the line length.
							Console.WriteLine(e);
							// Skip past this channel's three fields so later channels stay aligned.
							ep1=chsp;
							for(int k=0;k<3&&ep1>=0&&ep1<sline.Length;k++)
								ep1=sline.IndexOf('\t',ep1+1);
							if(ep1<0)
								ep1=sline.Length;
						}
						// Any consumed line counts as a reading, even when some or all of its
						// fields failed to parse.
						readextra=true;
						}

						last_missing=false;
						//read in the next time
						while(true)
						{
							sline=sr.ReadLine();
							if(sline==null)
								break;
							sline=sline.Trim();
							if(sline!="")
							{
								if(sline[0]==',')
								{
									if(sline.StartsWith(",,LogInterval:"))
										m_LogInterval=Convert.ToInt32(sline.Substring(sline.IndexOf(':')+1));
								}
								else if(sline.IndexOf('\t')>0)
									break;
							}
						}
					}

					if(!last_missing||readextra)
					{
						for(int i=0;i<10;i++)
						{
							PeriphLogEntry logentry=new PeriphLogEntry();
							logentry.dt=dt;
							logentry.vals[0]=val[i];
							logentry.vals[1]=val2[i];
							logentry.vals[2]=val3[i];
							periphitems[i].logvals.Add(logentry);
						}
					}
					// Missing here means no line was consumed on this pass, which happens only
					// when a gap marker was emitted.
					last_missing=!readextra;
					if(last_missing)
					{
						prev_dt=dt2;
					}
					else
						prev_dt=prev_dt.AddSeconds(m_LogInterval);
					ts=prev_dt.Subtract(dt2);
					if(ts.TotalSeconds>m_LogInterval)
						prev_dt=dt2;
					if(sline==null)
						foundeof=true;
				}
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("File I/O Exception: "+e.Message);
			}
			finally
			{
				if(sr!=null)
					sr.Close();
			}

			return true;
		}

		/// <summary>
		/// Forwards unchanged to ImportHighTempBinary.
		/// </summary>
		public bool ImportPerHighTempBinary(string fname,PeriphItem periphitem)
		{
			return ImportHighTempBinary(fname,periphitem);
		}

		public bool ImportPerHighTempASCII(string fname,PeriphItem periphitem)
		{
			return ImportHighTempASCII(fname,periphitem);
		}

		/// <summary>
		/// Reads a binary log of 8-byte records, each a 4-byte time followed by one 4-byte float.
		/// Special record times follow the same rules as in the Dust binary reader.
		/// </summary>
		public bool ImportHighTempBinary(string fname,PeriphItem periphitem)
		{
			if(!File.Exists(fname))
				return false;
 
			m_LogInterval=GetLogIntervalBinary(fname,8,false);
 
			Stream st=null;
			BinaryReader br=null;
			try
			{
				st=Utils.MyFileOpen(fname,FileMode.Open,FileAccess.Read,FileShare.Read);
				if(st==null)
					return false;
				br=new BinaryReader(st);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if(br!=null)
					br.Close();
				if(st!=null)
					st.Close();
				MessageBox.Show("Unable to Open file: "+fname+"\n\n"+ e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(ReadBinaryHeader(br)<0)
			{
				br.Close();
				st.Close();
				MessageBox.Show("Error reading file: "+fname);
				return false;
			}
 
			bool foundeof=false;
			DateTime end_dt=DateTime.MinValue;
			DateTime prev_dt=DateTime.MinValue;
			uint seconds=0;
			try
			{
				int nch=br.ReadInt32();
				if(nch>0)
				{
					byte[] b = new byte[32];
					b = br.ReadBytes(b.Length);
				}
				while(true)
				{
					// A zero-time record skips its 4-byte payload, which keeps the stream aligned
					// to the 8-byte records.
					seconds=br.ReadUInt32();
					if(seconds==uint.MaxValue)
						m_LogInterval=br.ReadInt32();
					else if(seconds==0)
						br.ReadBytes(4);
					else break;
				}
				end_dt=Utils.Time_T2DateTime(seconds+(uint)MainForm.m_TimeOffsetSecs);
				prev_dt=end_dt;
			}
			catch(EndOfStreamException){foundeof=true;}

			TimeSpan ts=new TimeSpan(0);
			bool last_missing=false;
			while(!foundeof&&!MainForm.Get().StatusDialog.Canceled())
			{
				DateTime dt=prev_dt;
				float val=float.MaxValue;

				if(end_dt>EndDate)
					EndDate=end_dt;
				if(end_dt<StartDate)
					StartDate=end_dt;
				ts=end_dt.Subtract(prev_dt);

				if(ts.TotalSeconds<=0)
				{
					dt=end_dt;
					last_missing=false;
					try
					{
					// Reads the value, then looks ahead to the next record's time. End of file at
					// either read ends the loop after this pass's entry is appended.
					val=br.ReadSingle();
					while(true)
					{
						seconds=br.ReadUInt32();
						if(seconds==uint.MaxValue)
							m_LogInterval=br.ReadInt32();
						else if(seconds==0)
							br.ReadBytes(4);
						else break;
					}
					end_dt=Utils.Time_T2DateTime(seconds+(uint)MainForm.m_TimeOffsetSecs);
					}
					catch(EndOfStreamException){foundeof=true;}
					catch (IOException e)
					{
						Console.WriteLine(e);
						MessageBox.Show("IO Error reading file: "+fname);
						br.Close();
						st.Close();
						return false;
					}
				}
				// A read cut short by end of file leaves val at float.MaxValue, so the appended
				// entry marks a missing reading.
				if(!last_missing||val!=float.MaxValue)
				{
					PeriphLogEntry logentry=new PeriphLogEntry();
					logentry.dt=dt;
					logentry.vals[0]=val;
					periphitem.logvals.Add(logentry);
				}
				last_missing=(val==float.MaxValue);
				if(last_missing)
				{
					prev_dt=end_dt;
				}
				else
					prev_dt=prev_dt.AddSeconds(m_LogInterval);
				ts=prev_dt.Subtract(end_dt);
				if(ts.TotalSeconds>m_LogInterval)
					prev_dt=end_dt;
			}
			br.Close();
			st.Close();
			return true;
		}
	}
}
