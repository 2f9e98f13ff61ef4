/*
 * Loads temperature and humidity logs for the current site into one shared DataTable and charts
 * one channel for one day. Import clears the table and walks channels 1 to 10, reading a paired
 * Temp/Hum text log or, failing that, a paired binary log, then any file whose name starts with
 * "perth" as a combined peripheral log. Every importer steps a slot cursor in loginterval-minute
 * steps and adds one row per slot, so gaps become rows with empty readings, while StartDate and
 * EndDate widen to cover each record date seen. FillForm must run after Import: it lists each day
 * in that range, selects the first day and channel, and plots them; later list or combo changes
 * replot through FillTempHumChart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Data;
using C1.C1Zip;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
	/// <summary>
	/// Summary description for TempHum.
	/// </summary>
	public class TempHum : System.Windows.Forms.Form
	{
		/// <summary>
		/// Slot width in minutes; the importers advance their cursor by it and consume a record
		/// only when it lies less than this far ahead of the cursor.
		/// </summary>
		double loginterval = 5; // in minutes
		/// <summary>
		/// Import resets StartDate to DateTime.MaxValue and EndDate to MinValue, so the first
		/// record date seen sets both; FillForm treats a StartDate still at MaxValue as no data.
		/// </summary>
		DateTime   StartDate;
		DateTime   EndDate;
		/// <summary>
		/// Slot cursor shared by Import, ImportPeriphASCII and ImportBinary; each sets it to
		/// midnight of its first record's day before stepping it.
		/// </summary>
		DateTime   CurrDate;
		/// <summary>
		/// Holds one row per slot per channel for every imported source; the view is re-sorted and
		/// re-filtered for each chart.
		/// </summary>
		DataTable  TempHumTable;
		DataView   TempHumDataView;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1Chart.C1Chart c1Chart1;
		private System.Windows.Forms.ComboBox cmbChannel;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Last channel read from the combo; set by both selection handlers.
		/// </summary>
		int  SelectedChan = 1;

		/// <summary>
		/// Reader pairs for the temperature and humidity binary logs, opened and closed within
		/// ImportBinary.
		/// </summary>
		Stream m_streamT = null; 
		BinaryReader m_brT = null;
		Stream m_streamH = null; 
		BinaryReader m_brH = null;
		// EPA File Header Information
		protected string m_EPAID;
		/// <summary>
		/// Each ReadBinaryHeader call overwrites these four fields, so they hold the header of the
		/// last binary file read.
		/// </summary>
		protected string m_SiteID;
		protected string m_EPAVersion;
		protected string m_Model;

		/// <summary>
		/// The table is built once here after the designer controls exist; Import later clears only
		/// its rows.
		/// </summary>
		public TempHum()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			CreateTempHumTable();
		}

		/// <summary>
		/// Defines the schema: TimeStamp as DateTime and Channel, Temp and Hum as Int32. Temp and
		/// Hum keep the DataColumn default of allowing DBNull, which is how a slot with no reading
		/// is stored.
		/// </summary>
		private void CreateTempHumTable()
		{
			// Create Temp/Hum Data Table
    
			// Declare DataColumn and DataRow variables.
			DataColumn column;

			// Create new DataTable instance.
			TempHumTable = new DataTable("TempHumTable");
    
			// Create new DataColumn, set DataType, ColumnName and add to DataTable.    
			column = new DataColumn();
			column.DataType = System.Type.GetType("System.DateTime");
			column.ColumnName = "TimeStamp";
			column.ReadOnly = false;
			column.Unique = false;

			// Add the Column to the DataColumnCollection.
			TempHumTable.Columns.Add(column);
    
			// Create second column.
			column = new DataColumn();
			column.DataType = System.Type.GetType("System.Int32");
			column.ColumnName = "Channel";
			column.ReadOnly = false;
			column.Unique = false;
			
			// Add the Column to the DataColumnCollection.
			TempHumTable.Columns.Add(column);
    
			// Create third column.
			column = new DataColumn();
			column.DataType = System.Type.GetType("System.Int32");
			column.ColumnName = "Temp";
			column.ReadOnly = false;
			column.Unique = false;
			
			// Add the Column to the DataColumnCollection.
			TempHumTable.Columns.Add(column);
    
			// Create fourth column.
			column = new DataColumn();
			column.DataType = System.Type.GetType("System.Int32");
			column.ColumnName = "Hum";
			column.ReadOnly = false;
			column.Unique = false;
			
			// Add the Column to the DataColumnCollection.
			TempHumTable.Columns.Add(column);
    
			// Registers this same table instance with MainForm.AddDataTable before the view is
			// built on it.
			MainForm.AddDataTable(TempHumTable);


			// Create a DataView using the DataTable.
			TempHumDataView = new DataView(TempHumTable);

		}

		/// <summary>
		/// Plots one channel's rows for one calendar day, sorted by time.
		/// </summary>
		private void FillTempHumChart(int chan, DateTime chartdate)
		{
			int SIZE;

			TempHumDataView.Sort = "TimeStamp ASC";

			// The day text is the part of Date.ToString() before its first space, and the LIKE
			// pattern keeps rows whose timestamp, converted to a string, begins with that text.
			string chartday = chartdate.Date.ToString();
			chartday = chartday.Substring(0, chartday.IndexOf(' '));
			TempHumDataView.RowFilter = "Channel = " + chan.ToString() + " AND CONVERT(TimeStamp, System.String) LIKE '" + chartday + "*'";

			SIZE = TempHumDataView.Count;

			DateTime[] DateTimeArray = new DateTime[SIZE];
			int[] TempArray = new int[SIZE];
			int[] HumArray  = new int[SIZE];

			for (int i=0; i<SIZE; i++)
			{
				DateTimeArray[i] = Convert.ToDateTime(TempHumDataView[i]["TimeStamp"]);
				// A missing reading becomes Int32.MaxValue rather than being skipped, so the three
				// arrays stay index-aligned for CopyDataIn.
				if (TempHumDataView[i]["Temp"] == System.DBNull.Value)
					TempArray[i] = Int32.MaxValue;
				else
					TempArray[i] = Convert.ToInt32(TempHumDataView[i]["Temp"]);
				if (TempHumDataView[i]["Hum"] == System.DBNull.Value)
					HumArray[i] = Int32.MaxValue;
				else
					HumArray[i] = Convert.ToInt32(TempHumDataView[i]["Hum"]);
			}

			// Series 0 gets temperature and series 1 humidity, both against the same timestamps; a
			// day with no rows copies empty arrays.
			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].X.CopyDataIn(DateTimeArray);
			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Y.CopyDataIn(TempArray);
			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Display = SeriesDisplayEnum.Show;

			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[1].X.CopyDataIn(DateTimeArray);
			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[1].Y.CopyDataIn(HumArray);
			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[1].Display = SeriesDisplayEnum.Show;
		}

		/// <summary>
		/// Reads four fixed 20-byte text fields, in order, through Utils.ByteArrayToString. Returns
		/// -1 if any field comes back short or an IOException occurs, else 0; fields read before a
		/// short one stay stored. Callers close their streams and give up on -1.
		/// </summary>
		public int ReadBinaryHeader(BinaryReader br)
		{
			try
			{
				byte[] b = new byte[20];
				b = br.ReadBytes(20);
				if (b.Length < 20)
					return(-1);
				m_EPAID = Utils.ByteArrayToString(b);

				b = br.ReadBytes(20);
				if (b.Length < 20)
					return(-1);
				m_SiteID = Utils.ByteArrayToString(b);

				b = br.ReadBytes(20);
				if (b.Length < 20)
					return(-1);
				m_EPAVersion = Utils.ByteArrayToString(b);

				b = br.ReadBytes(20);
				if (b.Length < 20)
					return(-1);
				m_Model = Utils.ByteArrayToString(b);
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				return(-1);
			}
			return(0);
		}

		/// <summary>
		/// Imports a combined text log whose lines hold time, tab, temperature, tab, humidity,
		/// tagging rows with channel pid. Returns false only when the file does not exist; an
		/// IOException is shown in a message box and still returns true, and parse errors from
		/// Convert are not caught here.
		/// </summary>
		public bool ImportPeriphASCII(string fname, UInt16 pid)
		{
			if (!File.Exists(fname))
				return false;

			StreamReader line = null;
			try
			{
				line = new StreamReader(fname);
				
				string s = line.ReadLine();
				if (s != null)
					s = s.Trim();
				while (s != null && (s=="" || s.StartsWith(",")))
				{
					s = line.ReadLine();
					if (s != null)
						s = s.Trim();
				}
				// Gobble up all starting blank lines
				// data lines may begin with ",n"

				// Verify that first line is a valid data line

				if (s != null)
				{
					// The first ten characters are taken as the date, so the cursor starts at
					// midnight of the first record's day.
					CurrDate = Convert.ToDateTime(s.Substring(0, 10) + " 12:00:00 AM");
				}

				// A file with no data line never enters the loop and adds no rows.
				bool FileEOF = s == null;

				// Each pass adds one row at the cursor. With the 5-minute interval: cursor 00:00
				// and a record at 00:03 give ts of 3 minutes, so the record fills the row, stamped
				// 00:03, and the cursor moves to 00:05; a next record at 00:12 gives ts of 7, so
				// 00:05 gets an empty row and the cursor moves to 00:10, where that record is
				// consumed. A record behind the cursor gives negative ts and is consumed without
				// advancing.
				while (!FileEOF)
				{
					DataRow newrow = TempHumTable.NewRow();

					newrow["TimeStamp"] = CurrDate;
					newrow["Channel"] = pid;

					TimeSpan ts = new TimeSpan(0);

					if (s != null)
					{
						// Parse Peripheral File (Perth)
						int offset = 0;
						int offsend;
						offsend = s.IndexOf('\t');
						DateTime temptime = Convert.ToDateTime(s.Substring(offset, offsend));
						// Every parsed record widens the shared date range, including one left for
						// a later slot.
						if (temptime.Date > EndDate.Date) 
							EndDate = temptime.Date;
						if (temptime.Date < StartDate.Date) 
							StartDate = temptime.Date;
						ts = temptime.Subtract(CurrDate);

						// Synchronize the log files' timing
						if (ts.TotalMinutes < loginterval)
						{
							// Assume that if time is more than loginterval (5 minutes) ahead,
							// we should not read any more data from the peripherla file
						
							if (!s.StartsWith (","))
							{
								// Only here does the row take the record's own time and readings
								// instead of the slot time.
								newrow["TimeStamp"] = temptime;

								offset = offsend + 1;
								offsend = s.IndexOf('\t', offset);
								// Temperature sits between the first and second tabs; humidity
								// runs from the second tab to the end of the line.
								int temp = Convert.ToInt32(s.Substring(offset, offsend - offset));
								newrow["Temp"] = temp;

								offset = offsend + 1;
								offsend = s.Length;
								int hum = Convert.ToInt32(s.Substring(offset, offsend - offset));
								newrow["Hum"] = hum;
							}

							s = line.ReadLine();
							if (s != null)
								s = s.Trim();
							while (s != null && (s=="" || s.StartsWith("\t")))
							{
								s = line.ReadLine();
								if (s != null)
									s = s.Trim();
							}
						}
					}

					TempHumTable.Rows.Add(newrow);
					// The cursor stays put when the record was behind it, so the next record is
					// tried against the same slot.
					if (ts.TotalMinutes >= 0)
					{
						CurrDate = CurrDate.AddMinutes(loginterval);
					}

					// Once the file is exhausted, empty rows continue until the cursor reaches
					// midnight, padding the last day out to full slots.
					if (s == null)
					{
						if (CurrDate.TimeOfDay.ToString() == "00:00:00")
							FileEOF = true;
					}
				}
			}
			catch (IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("File I/O Exception: " + e.Message);
			}
			finally
			{
				if (line != null)
					line.Close();
			}
			return true;
		}

		/// <summary>
		/// Imports a combined binary log: after the 80-byte header come an Int32 tick, a UInt32
		/// time, then repeated records of a temperature byte, a humidity byte and the next record's
		/// UInt32 time. Times go through Utils.Time_T2DateTime, and rows follow the same slot rule
		/// as the text importer, using the local timestampday as cursor.
		/// </summary>
		public bool ImportPeriphBinary(string fname, UInt16 pid)
		{
			Stream m_stream = null;
			BinaryReader m_br = null;

			// file header
			try
			{
				// A null from Utils.MyFileOpen returns false with no message; an exception while
				// opening closes whatever was opened and shows an error box.
				m_stream = Utils.MyFileOpen(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (m_stream == null)
					return(false);
				m_br = new BinaryReader(m_stream);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if (m_br != null)
					m_br.Close();
				if (m_stream != null)
					m_stream.Close();
				System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fname + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}

			if (ReadBinaryHeader(m_br) < 0)
			{
				m_br.Close();
				m_stream.Close();
				System.Windows.Forms.MessageBox.Show("Error reading file: " + fname);
				return(false);
			}

			bool FileEOF = false;
			bool TimeEOF = false;

			DateTime timestamp = DateTime.MinValue;
			DateTime timestampday = DateTime.MinValue;
			
			try
			{
				m_br.ReadInt32();	// tick
				timestamp = Utils.Time_T2DateTime(m_br.ReadUInt32());

				timestampday = new DateTime(timestamp.Year, timestamp.Month, timestamp.Day, 0, 0, 0);
			}
			catch (EndOfStreamException)
			{
				// A file ending right after the header and tick adds no rows.
				FileEOF = true;
			}

			while (!FileEOF)
			{
				DataRow newrow = TempHumTable.NewRow();
				newrow["TimeStamp"] = timestampday;
				newrow["Channel"] = pid;

				// Fill the table here

				TimeSpan ts = new TimeSpan(0);
				if (!TimeEOF)
				{
					if (timestamp.Date > EndDate.Date) 
						EndDate = timestamp.Date;
					if (timestamp.Date < StartDate.Date) 
						StartDate = timestamp.Date;

					// Synchronize the log files' timing
					ts = timestamp.Subtract(timestampday);
					if (ts.TotalMinutes < loginterval)
					{
						// Assume that if time is more than loginterval (5 minutes) ahead,
						// we should not read any more data from the peripherla file
						byte temp=0, hum=0;
						// rectime keeps this record's time because the read below replaces
						// timestamp with the next record's.
						DateTime rectime = timestamp;

						try
						{
							temp = m_br.ReadByte();		// temp
							hum = m_br.ReadByte();		// hum
							timestamp = Utils.Time_T2DateTime(m_br.ReadUInt32());
						}
						catch (EndOfStreamException)
						{
							// At end of stream the row is still written with rectime and the bytes
							// read, which stay zero if none were; no further reads happen and only
							// padding rows follow.
							TimeEOF = true;
						}
						catch (IOException e)
						{
							Console.WriteLine(e);
							System.Windows.Forms.MessageBox.Show("IO Error reading file: " + fname);
							m_br.Close();
							m_stream.Close();
							return(false);
						}

						newrow["TimeStamp"] = rectime;
						newrow["Temp"] = temp;
						newrow["Hum"] = hum;
					}
				}

				TempHumTable.Rows.Add(newrow);
				// A record behind the slot leaves the cursor in place so the next record meets the
				// same slot.
				if (ts.TotalSeconds >= 0)
				{
					timestampday = timestampday.AddMinutes(loginterval);
				}

				if (TimeEOF)
				{
					if (timestampday.TimeOfDay.ToString() == "00:00:00")
						FileEOF = true;
				}
			}
			m_br.Close();
			m_stream.Close();
			
			return(true);
		}


		/// <summary>
		/// Imports a temperature and a humidity binary log as one channel. Each file has the
		/// 80-byte header, a UInt32 first time, then records of one value byte followed by the next
		/// UInt32 time. The streams are merged slot by slot: each pending record fills its column
		/// when it is less than loginterval ahead of the cursor. Any failure before the loop closes
		/// every reader opened so far and returns false.
		/// </summary>
		public bool ImportBinary(string fnameT, string fnameH, int chnum)
		{
			try
			{
				m_streamT = Utils.MyFileOpen(fnameT, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (m_streamT == null)
					return(false);
				m_brT = new BinaryReader(m_streamT);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				if (m_brT != null)
					m_brT.Close();
				if (m_streamT != null)
					m_streamT.Close();
				System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fnameT + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}

			try
			{
				// If the humidity file cannot be opened, the already open temperature reader and
				// stream are closed before returning.
				m_streamH = Utils.MyFileOpen(fnameH, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (m_streamH == null)
				{
					m_brT.Close();
					m_streamT.Close();
					return(false);
				}
				m_brH = new BinaryReader(m_streamH);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				m_brT.Close();
				m_streamT.Close();
				if (m_brH != null)
					m_brH.Close();
				if (m_streamH != null)
					m_streamH.Close();
				System.Windows.Forms.MessageBox.Show("Unable to Open file: " + fnameH + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}

			if (ReadBinaryHeader(m_brT) < 0)
			{
				m_brT.Close();
				m_streamT.Close();
				m_brH.Close();
				m_streamH.Close();
				System.Windows.Forms.MessageBox.Show("Error reading file: " + fnameT);
				return(false);
			}
			if (ReadBinaryHeader(m_brH) < 0)
			{
				m_brT.Close();
				m_streamT.Close();
				m_brH.Close();
				m_streamH.Close();
				System.Windows.Forms.MessageBox.Show("Error reading file: " + fnameH);
				return(false);
			}

			// Either file ending right after its header returns false with no rows added.
			DateTime tmtime;
			DateTime humtime;
			try
			{
				tmtime = Utils.Time_T2DateTime(m_brT.ReadUInt32());
				humtime = Utils.Time_T2DateTime(m_brH.ReadUInt32());
			}
			catch (EndOfStreamException)
			{
				m_brT.Close();
				m_streamT.Close();
				m_brH.Close();
				m_streamH.Close();
				return(false);
			}

			// The cursor starts at midnight of the temperature file's first day.
			CurrDate = new DateTime(tmtime.Year, tmtime.Month, tmtime.Day, 0, 0, 0); 
			
			bool FileEOF = false;
			bool TempEOF = false;
			bool HumEOF = false;
			while (!FileEOF)
			{
				DataRow newrow = TempHumTable.NewRow();
				newrow["TimeStamp"] = CurrDate;
				newrow["Channel"] = chnum;

				// Fill the table here

				TimeSpan ts = new TimeSpan(0);
				if (!TempEOF)
				{
					if (tmtime.Date > EndDate.Date) 
						EndDate = tmtime.Date;
					if (tmtime.Date < StartDate.Date) 
						StartDate = tmtime.Date;

					// Synchronize the log files' timing
					ts = tmtime.Subtract(CurrDate);
					if (ts.TotalMinutes < loginterval)
					{
						// Assume that if time is more than loginterval (5 minutes) ahead,
						// we should not read any more data from the peripherla file
						newrow["TimeStamp"] = tmtime;
						try
						{
							byte tt = m_brT.ReadByte();	// temp
							newrow["Temp"] = tt;
							tmtime = Utils.Time_T2DateTime(m_brT.ReadUInt32());
						}
						catch (EndOfStreamException)
						{
							TempEOF = true;
						}
					}
				}
				if (!HumEOF)
				{
					// ts is replaced here, so while humidity data remains the cursor advance below
					// depends on the humidity record rather than the temperature one.
					ts = humtime.Subtract(CurrDate);
					if (ts.TotalMinutes < loginterval)
					{
						// When both records are consumed, the row's timestamp ends up as the
						// humidity record's time.
						newrow["TimeStamp"] = humtime;
						try
						{
							byte hh = m_brH.ReadByte();	// Humidity
							newrow["Hum"] = hh;
							humtime = Utils.Time_T2DateTime(m_brH.ReadUInt32());
						}
						catch (EndOfStreamException)
						{
							HumEOF = true;
						}
					}
				}

				TempHumTable.Rows.Add(newrow);
				if (ts.TotalSeconds >= 0)
				{
					CurrDate = CurrDate.AddMinutes(loginterval);
				}

				// Only the end of the temperature file stops the loop, after padding to midnight;
				// humidity records left over are not read.
				if (TempEOF)
				{
					if (CurrDate.TimeOfDay.ToString() == "00:00:00")
						FileEOF = true;
				}
			}
			m_brT.Close();
			m_brH.Close();
			m_streamT.Close();
			m_streamH.Close();
			
			return(true);
		}


		/// <summary>
		/// Rebuilds all data for the current site from scratch: clears rows and the channel list,
		/// resets the date range, then imports channels 1 to 10 and the peripheral files. Always
		/// returns true; per-file problems surface as message boxes or console output inside the
		/// importers.
		/// </summary>
		public bool Import()
		{
			TempHumTable.Clear ();
			cmbChannel.Items.Clear();

			EndDate = DateTime.MinValue;
			StartDate = DateTime.MaxValue;

			string sitedir = SitePanel.GetSitePath();

			// For each channel number a Temp/Hum .Log pair is preferred; the .lgd binary pair is
			// tried only when either text file is missing.
			for (int i=1; i<=10; i++)
			{
				string fnameT = sitedir + "\\Temp" + i.ToString() + ".Log";
				string fnameH = sitedir + "\\Hum" + i.ToString() + ".Log";
				if (File.Exists(fnameT) && File.Exists(fnameH))
				{
					StreamReader lineT = null;
					StreamReader lineH = null;
					try
					{
						lineT = new StreamReader(fnameT);
						lineH = new StreamReader(fnameH);
				
						string sT = lineT.ReadLine();
						if (sT != null)
							sT = sT.Trim();
						while (sT != null && (sT=="" || sT.Substring(0,1)==","))
						{
							sT = lineT.ReadLine();
							if (sT != null)
								sT = sT.Trim();
						}
						// Gobble up all starting blank lines
						// data lines may begin with ",n"

						// Verify that first line is a valid data line

						if (sT != null)
						{
							CurrDate = Convert.ToDateTime(sT.Substring(0, 10) + " 12:00:00 AM");
						}


						string sH = lineH.ReadLine();
						if (sH != null)
							sH = sH.Trim();
						while (sH != null && (sH=="" || sH.Substring(0,1)==","))
						{
							sH = lineH.ReadLine();
							if (sH != null)
								sH = sH.Trim();
						}

						// The channel is listed as soon as both text files open, even when they
						// hold no data lines.
						if (!cmbChannel.Items.Contains(i))
							cmbChannel.Items.Add (i);

						// The loop needs a data line in both files; it ends once the temperature
						// file is exhausted and the cursor reaches midnight.
						bool FileEOF = sT == null || sH == null;
						while (!FileEOF)
						{
							DataRow newrow = TempHumTable.NewRow();

							newrow["TimeStamp"] = CurrDate;
							newrow["Channel"] = i;

							TimeSpan ts = new TimeSpan(0);

							if (sT != null && sT != "")
							{
								// Parse Temperature
								int offset = 0;
								int offsend;
								offsend = sT.IndexOf('\t');
								DateTime temptime = Convert.ToDateTime(sT.Substring(offset, offsend));
								ts = temptime.Subtract(CurrDate);
								if (temptime.Date > EndDate.Date) 
									EndDate = temptime.Date;
								if (temptime.Date < StartDate.Date) 
									StartDate = temptime.Date;

								// Synchronize the log files' timing
								if (ts.TotalMinutes < loginterval)
								{
									// Assume that if time is more than loginterval (5 minutes) ahead,
									// we should not read any more data from the temp log file
									offset = offsend + 1;
									offsend = sT.IndexOf('\t', offset);
									// The reading is everything after the first tab to the end of
									// the line.
									int temp = Convert.ToInt32(sT.Substring(offset, sT.Length - offset));
									newrow["Temp"] = temp;
									sT = lineT.ReadLine();
									if (sT != null)
										sT = sT.Trim();
									while (sT != null && (sT=="" || sT.Substring(0,1)==","))
									{
										sT = lineT.ReadLine();
										if (sT != null)
											sT = sT.Trim();
									}
								}
							}

							if (sH != null && sH != "")
							{
								// Parse Humidity
								int offset = 0;
								int offsend;
								offsend = sH.IndexOf('\t');
								// Humidity times never widen the date range. This also replaces
								// ts, so when a humidity line remains it decides whether the
								// cursor advances.
								ts = Convert.ToDateTime(sH.Substring(offset, offsend)).Subtract(CurrDate);
								if (ts.TotalMinutes < loginterval)
								{
									// Assume that if time is more than loginterval (5 minutes) ahead,
									// we should not read any more data from the humidity log file
									offset = offsend + 1;
									offsend = sH.IndexOf('\t', offset);
									int hum = Convert.ToInt32(sH.Substring(offset, sH.Length - offset));
									newrow["Hum"] = hum;
									sH = lineH.ReadLine();
									if (sH != null)
										sH = sH.Trim();
									while (sH != null && (sH=="" || sH.Substring(0,1)==","))
									{
										sH = lineH.ReadLine();
										if (sH != null)
											sH = sH.Trim();
									}
								}

							}
						
							TempHumTable.Rows.Add(newrow);
							if (ts.TotalSeconds >= 0)
							{
								CurrDate = CurrDate.AddMinutes(loginterval);
							}

							if (sT == null)
							{
								if (CurrDate.TimeOfDay.ToString() == "00:00:00")
									FileEOF = true;
							}
						}
					}
					catch (IOException e)
					{
						Console.WriteLine(e);
						MessageBox.Show("File I/O Exception: " + e.Message);
					}
					finally
					{
						if (lineT != null)
							lineT.Close();
						if (lineH != null)
							lineH.Close();
					}
				}
				else
				{
					fnameT = sitedir + "\\Temp" + i.ToString() + ".lgd";
					fnameH = sitedir + "\\Hum" + i.ToString() + ".lgd";
					if (File.Exists(fnameT) && File.Exists(fnameH))
					{
						if (ImportBinary(fnameT, fnameH, i))
						{
							if (!cmbChannel.Items.Contains(i))
								cmbChannel.Items.Add (i);
						}
					}
				}
			}

			// Peripheral files match a case-insensitive "perth" prefix; the characters between
			// that prefix and the first dot become the channel, so "Perth12.lgd" yields 12. Files
			// with other extensions are still listed but import nothing.
			foreach(string s in Directory.GetFiles(sitedir))
			{
				string fname = Path.GetFileName(s);
				if (fname.ToLower().StartsWith("perth"))
				{
					UInt16 tid = Convert.ToUInt16(fname.Substring(5, fname.IndexOf('.')-5));

					if (!cmbChannel.Items.Contains(tid))
						cmbChannel.Items.Add (tid);

					if (fname.ToLower().EndsWith("lgd"))
					{
						// Return values are ignored, so a failing peripheral file still leaves its
						// channel in the list.
						ImportPeriphBinary(s, tid);
					}
					else if (fname.ToLower().EndsWith("log"))
					{
						ImportPeriphASCII(s, tid);
					}
				}
			}
			return(true);
		}

		/// <summary>
		/// Adds every calendar day from StartDate to EndDate inclusive; items accumulate, so a
		/// second fill relies on NewSite clearing the list first.
		/// </summary>
		public void FillDateListBox()
		{
			for (DateTime date = StartDate.Date; date <= EndDate; date = date.AddDays(1))
			{
				listBox1.Items.Add(date.Date);
			}
		}

		/// <summary>
		/// Resets the chart and date list for another site; the series stay hidden until
		/// FillTempHumChart shows them again.
		/// </summary>
		public void NewSite()
		{
            c1Chart1.DataSource = null;

			listBox1.Items.Clear();

			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Display = SeriesDisplayEnum.Hide;
			c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[1].Display = SeriesDisplayEnum.Hide;
		}

		/// <summary>
		/// Does nothing when Import saw no records. Setting the selected indexes can fire the
		/// selection handlers, which plot on their own; the explicit call at the end plots the
		/// first day and first channel once both selections are in place.
		/// </summary>
		public void FillForm()
		{
			if (StartDate == DateTime.MaxValue)
				return;

			TempHumDataView.Sort = "TimeStamp ASC";

			FillDateListBox();

			if (listBox1.Items.Count > 0)
				listBox1.SelectedIndex = 0;

			cmbChannel.SelectedIndex = 0;
			int tempchan = Convert.ToInt32(cmbChannel.SelectedItem);
			DateTime tempdate = Convert.ToDateTime(listBox1.SelectedItem);
			string day = tempdate.Date.ToString();
			day = day.Substring(0, day.IndexOf(' '));
			// FillTempHumChart rebuilds this same filter before reading the view.
			TempHumDataView.RowFilter = "Channel = " + tempchan.ToString() + " AND CONVERT(TimeStamp, System.String) LIKE '" + day + "*'";

			FillTempHumChart(tempchan, tempdate);
		}

		/// <summary>
		/// Lays out the form on each resize and chart load: the chart fills the left side leaving
		/// 130 pixels for the column of controls at Right-110, and the Y axis is fixed at 0 to 100.
		/// Example: a 741 by 633 client area gives a 611 by 559 chart at (12, 62).
		/// </summary>
		private void DrawForm()
		{
			Rectangle r = this.ClientRectangle;

			this.c1Chart1.Location = new System.Drawing.Point(12, r.Top + 62);
			this.c1Chart1.Size = new System.Drawing.Size(r.Width - 130, r.Height - 62 - 12);

			this.c1Chart1.ChartArea.AxisY.Min = 0;
			this.c1Chart1.ChartArea.AxisY.Max = 100;

			label1.Location = new Point((c1Chart1.Width - label1.Width) / 2, label1.Location.Y);

			label2.Location = new System.Drawing.Point(r.Right-110, label2.Location.Y);
			listBox1.Location = new System.Drawing.Point(r.Right-110, listBox1.Location.Y);

			cmbChannel.Location = new System.Drawing.Point(r.Right-110, cmbChannel.Location.Y);
			label3.Location = new System.Drawing.Point(r.Right-110, label3.Location.Y);
		}

		private void c1Chart1_Load(object sender, System.EventArgs e)
		{
			DrawForm();
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectedChan = Convert.ToInt32(cmbChannel.SelectedItem);
			DateTime tempdate = Convert.ToDateTime(listBox1.SelectedItem);
			FillTempHumChart(SelectedChan, tempdate);
		}

		private void TempHum_SizeChanged(object sender, System.EventArgs e)
		{
			DrawForm();
		}

		/// <summary>
		/// When MainForm.m_DispWatermark is set, MainForm.Get().RxWatermark is stretched over the
		/// clip rectangle being repainted.
		/// </summary>
		private void c1Chart1_PaintPlotArea(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (MainForm.m_DispWatermark)
			{
				Rectangle r = e.ClipRectangle;
				e.Graphics.DrawImage(MainForm.Get().RxWatermark, r);
			}
		}

		/// <summary>
		/// Replots the selected day for the newly chosen channel; listBox1_SelectedIndexChanged
		/// does the same for a newly chosen day.
		/// </summary>
		private void cmbChannel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectedChan = Convert.ToInt32(cmbChannel.SelectedItem);
			DateTime tempdate = Convert.ToDateTime(listBox1.SelectedItem);
			FillTempHumChart(SelectedChan, tempdate);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TempHum));
			this.label2 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
			this.cmbChannel = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).BeginInit();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(603, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 14);
			this.label2.TabIndex = 13;
			this.label2.Text = "Date:";
			// 
			// listBox1
			// 
			this.listBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 14;
			this.listBox1.Location = new System.Drawing.Point(603, 25);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(99, 158);
			this.listBox1.TabIndex = 12;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(79, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(442, 37);
			this.label1.TabIndex = 11;
			this.label1.Text = "Temperature/Humidity Logs";
			// 
			// c1Chart1
			// 
			this.c1Chart1.BackColor = System.Drawing.Color.White;
			this.c1Chart1.Location = new System.Drawing.Point(21, 62);
			this.c1Chart1.Name = "c1Chart1";
			this.c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
			this.c1Chart1.Size = new System.Drawing.Size(560, 334);
			this.c1Chart1.TabIndex = 10;
			this.c1Chart1.ToolTip.Enabled = true;
			this.c1Chart1.ToolTip.InitialDelay = 100;
			this.c1Chart1.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1Chart1_PaintPlotArea);
			this.c1Chart1.Load += new System.EventHandler(this.c1Chart1_Load);
			// 
			// cmbChannel
			// 
			this.cmbChannel.FormattingEnabled = true;
			this.cmbChannel.Location = new System.Drawing.Point(603, 218);
			this.cmbChannel.Name = "cmbChannel";
			this.cmbChannel.Size = new System.Drawing.Size(73, 21);
			this.cmbChannel.TabIndex = 14;
			this.cmbChannel.SelectedIndexChanged += new System.EventHandler(this.cmbChannel_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(603, 202);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 13);
			this.label3.TabIndex = 15;
			this.label3.Text = "Channel:";
			// 
			// TempHum
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(741, 633);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cmbChannel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.c1Chart1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "TempHum";
			this.ShowInTaskbar = false;
			this.Text = "TempHum";
			this.SizeChanged += new System.EventHandler(this.TempHum_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.c1Chart1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
