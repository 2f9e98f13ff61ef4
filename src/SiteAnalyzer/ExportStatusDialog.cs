/*
 * Shows export progress in a small dialog while a background thread writes tabular rows to a
 * comma-separated text file. A caller sets the public format fields, then calls one of the
 * ExportFile overloads. That overload stores the path, headings and rows, enables only Cancel, and
 * starts a thread running ExportThread. ExportThread runs ExportCSVFile, which checks m_Canceled
 * as it goes, then reports Canceled or Complete and enables buttons through helpers that marshal
 * onto the UI thread. ExportExcelFile lays out the same rows as a spreadsheet through
 * ExcelLibrary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SiteAnalyzer
{
	/// <summary>
	/// Summary description for ExportStatusDialog.
	/// </summary>
	public class ExportStatusDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by the Cancel button on the UI thread and read by the export loops on the worker
		/// thread, which stop at their next check.
		/// </summary>
		public bool m_Canceled = false;
		/// <summary>
		/// When true, m_SimSettings is written as its own line straight after the heading row of
		/// the CSV output.
		/// </summary>
		public bool m_SimExport = false;
		public string m_SimSettings = "";
		public string m_SiteID = "";
		/// <summary>
		/// Decimal places for the first value of each column group in CSV output; 3 builds the
		/// format "0.000", so 12.34567 is written as 12.346.
		/// </summary>
		public int m_TimePrec = 3;
		private string m_DestFile = "";
		/// <summary>
		/// Column titles for the first row; the CSV writer reads index 0 unconditionally, so this
		/// must hold at least one entry.
		/// </summary>
		private string[] m_Headings = null;
		/// <summary>
		/// Chooses which row source the writers read; ExportFile does not set it, so the caller
		/// must match it to the overload it calls.
		/// </summary>
		public enum XLSListType { FLOAT_VALS, STRING_VALS };
		/// <summary>
		/// One row of a column group: a timestamp, where DateTime.MaxValue means no time, and
		/// numeric values, where NaN or the max value means an empty cell.
		/// </summary>
		public class XLSListEntry
		{
			public DateTime dt;
			public double[] vals;
		};
		public class XLSListStrEntry
		{
			public DateTime dt;
			public string[] vals;
		};
		/// <summary>
		/// Each list is a group of columns laid side by side; output row i takes entry i from every
		/// list, and the first list's Count sets how many CSV rows are written.
		/// </summary>
		private List<XLSListEntry>[] m_XLSList = null;
		private List<XLSListStrEntry> m_XLSListStr = new List<XLSListStrEntry>();
		public XLSListType m_XLSType = XLSListType.FLOAT_VALS;
		/// <summary>
		/// When true, each column group, or each string row, starts with a timestamp column.
		/// </summary>
		public bool m_DateTimeCol = true;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox labHeading;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butView;
		private System.Windows.Forms.Button butOK;

		public ExportStatusDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Opens the StreamWriter in append mode, so existing content in fpath is kept and new rows
		/// follow it. Returns -1 after a message box if the file cannot be opened, otherwise 0,
		/// including after a cancel.
		/// </summary>
		int ExportCSVFile(string fpath)
		{
			m_DestFile = fpath;
			StreamWriter writer = null;
			try
			{
				writer = new StreamWriter(fpath, true);
			}
			catch (System.IO.IOException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + fpath);
				return -1;
			}
			catch (System.UnauthorizedAccessException e)
			{
				Console.WriteLine(e);
				MessageBox.Show("Unable to open file: " + fpath);
				return -1;
			}
			int len = m_Headings.Length;
			writer.Write(m_Headings[0]);
			for (int i = 1; i < len; i++)
			{
				writer.Write("," + m_Headings[i]);
			}
			writer.Write("\r\n");
			if (m_SimExport)
			{
				writer.Write(m_SimSettings + "\r\n");
			}

			// Lists shorter than the first still emit their separators, so columns stay aligned;
			// with two groups of two values and the time column on, a row reads t0,a0,a1,t1,b0,b1.
			if (m_XLSType == XLSListType.FLOAT_VALS)
			{
				for (int i = 0; i < m_XLSList[0].Count; i++)
				{
					for (int j = 0; j < m_XLSList.Length; j++)
					{
						if (m_DateTimeCol)
						{
							if (j > 0)
								writer.Write(",");
							// A row past this list's end, or a MaxValue timestamp, writes nothing
							// and leaves an empty field.
							if (i < m_XLSList[j].Count && m_XLSList[j][i].dt != DateTime.MaxValue)
							{
                                string sdt = m_XLSList[j][i].dt.ToString("MM/dd/yy HH:mm:ss");
								writer.Write(sdt);
							}
						}
						// The value count comes from this list's first entry, so each list must be
						// non-empty and its entries must share that length.
						for (int k = 0; k < m_XLSList[j][0].vals.Length; k++)
						{
							if (m_DateTimeCol || k > 0)
								writer.Write(",");
							// NaN, Double.MaxValue and Single.MaxValue all leave the field empty
							// while its separator is still written.
							if (i < m_XLSList[j].Count &&
								!Double.IsNaN(m_XLSList[j][i].vals[k]) &&
								m_XLSList[j][i].vals[k] != Double.MaxValue &&
								m_XLSList[j][i].vals[k] != Single.MaxValue)
							{
								if (k == 0)
								{
									string precstr = "0.";
									for (int p = 0; p < m_TimePrec; p++)
										precstr += "0";
									writer.Write(m_XLSList[j][i].vals[k].ToString(precstr));
								}
								else
								{
									writer.Write(m_XLSList[j][i].vals[k].ToString("0.000"));
								}
							}
						}
						// Breaking here also skips the line ending, so a canceled export leaves
						// its last row partial before the file is closed.
						if (m_Canceled)
							break;
					}
					if (m_Canceled)
						break;
					writer.Write("\r\n");
				}
			}
			else if (m_XLSType == XLSListType.STRING_VALS)
			{
				// The comma before each value is written even when the timestamp was skipped, so
				// the value columns keep their places.
				for (int i = 0; i < m_XLSListStr.Count; i++)
				{
					if (m_DateTimeCol && m_XLSListStr[i].dt != DateTime.MaxValue)
					{
						string sdt = m_XLSListStr[i].dt.ToString("MM/dd/yy HH:mm:ss");
						writer.Write(sdt);
					}
					for (int j = 0; j < m_XLSListStr[i].vals.Length; j++)
					{
						if (m_DateTimeCol || j > 0)
							writer.Write(",");
						writer.Write(m_XLSListStr[i].vals[j]);
					}
					if (m_Canceled)
						break;
					writer.Write("\r\n");
				}			
			}
			writer.Close();

			return 0;
		}

		/// <summary>
		/// Builds one worksheet named "sheet" with headings in row 0 and data from row 1, then
		/// saves it to fpath. Here only NaN and Double.MaxValue become empty cells.
		/// </summary>
		int ExportExcelFile(string fpath)
		{
			this.m_DestFile = fpath;
			var workbook = new ExcelLibrary.SpreadSheet.Workbook();
			var worksheet = new ExcelLibrary.SpreadSheet.Worksheet("sheet");

			// header
			for (int col = 0; col < m_Headings.Length; col++)
				worksheet.Cells[0, col] = new ExcelLibrary.SpreadSheet.Cell(m_Headings[col]);

			// contents
			if (m_XLSType == XLSListType.FLOAT_VALS)
			{
				List<XLSListEntry>[] vals = m_XLSList;

				int rowcount = vals[0].Count;
				// At least 100 data rows are written, padded with empty cells: 30 entries still
				// fill rows 1 to 100, with rows 31 to 100 blank.
				if (rowcount < 100)
					rowcount = 100;
				for (int row = 0; row < rowcount; row++)
				{
					// col runs across all groups, so each group's timestamp and values follow the
					// previous group's columns.
					int col = 0;
					for (int j = 0; j < vals.Length; j++)
					{
						if (m_DateTimeCol)
						{
							if (row < vals[j].Count && vals[j][row].dt != DateTime.MaxValue)
                                worksheet.Cells[row + 1, col] = new ExcelLibrary.SpreadSheet.Cell(vals[j][row].dt, "mm/dd/yy hh:mm:ss");
							else
								worksheet.Cells[row + 1, col] = new ExcelLibrary.SpreadSheet.Cell("");
							col++;
						}
						var arrlen = vals[j][0].vals.Length;
						for (int i = 0; i < arrlen; ++i)
						{
							if (row < vals[j].Count)
							{
								if (Double.IsNaN(vals[j][row].vals[i]) || vals[j][row].vals[i] == Double.MaxValue)
								{
									worksheet.Cells[row + 1, col] = new ExcelLibrary.SpreadSheet.Cell("");
								}
								else
								{
									worksheet.Cells[row + 1, col] =
										new ExcelLibrary.SpreadSheet.Cell((double)vals[j][row].vals[i]);
								}
							}
							else
								worksheet.Cells[row + 1, col] = new ExcelLibrary.SpreadSheet.Cell("");
							col++;
						}
						if (m_Canceled)
							break;
					}
					if (m_Canceled)
						break;
				}
			}
			else if (m_XLSType == XLSListType.STRING_VALS)
			{
				int rowcount = m_XLSListStr.Count;
				if (rowcount < 100)
					rowcount = 100;
				// The column count comes from the first entry, so the string list must be
				// non-empty.
				int valscount = m_XLSListStr[0].vals.Length;
				for (int row = 0; row < rowcount; row++)
				{
					int col = 0;
					if (m_DateTimeCol)
					{
						if (row < m_XLSListStr.Count && m_XLSListStr[row].dt != DateTime.MaxValue)
							worksheet.Cells[row + 1, col] = new ExcelLibrary.SpreadSheet.Cell(m_XLSListStr[row].dt, "mm/dd/yy hh:mm:ss");
						else
							worksheet.Cells[row + 1, col] = new ExcelLibrary.SpreadSheet.Cell("");
						col++;
					}
					for (int i = 0; i < valscount; ++i)
					{
						if (row < m_XLSListStr.Count)
						{
							worksheet.Cells[row + 1, col] = new ExcelLibrary.SpreadSheet.Cell(m_XLSListStr[row].vals[i]);
						}
						else
							worksheet.Cells[row + 1, col] = new ExcelLibrary.SpreadSheet.Cell("");
						col++;
					}
					if (m_Canceled)
						break;
				}
			}
			// The sheet is added and saved even after a cancel, so the partial data is still
			// written.
			workbook.Worksheets.Add(worksheet);

			// save file
			workbook.Save(m_DestFile);

			return 0;
		}

		/// <summary>
		/// Releases a COM reference through Marshal.ReleaseComObject, shows any failure in a
		/// message box, and forces a garbage collection either way.
		/// </summary>
		private void releaseObject(Object obj)
		{
			try
			{
			    System.Runtime.InteropServices.Marshal.ReleaseComObject (obj);
				obj = null;
			}
			catch (Exception ex) 
			{
				obj = null; System.Windows.Forms.MessageBox.Show("Exception Occured while releasing object " + ex.ToString()); 
			}
			finally 
			{
				GC.Collect();
			}
		}




		private delegate void SetButtonStateCallback(bool cancel, bool view, bool ok);
		/// <summary>
		/// Sets the buttons in the order Cancel, View, OK. From a worker thread it re-invokes
		/// itself on the form's UI thread with the blocking Invoke, since controls may only be
		/// changed on their creating thread; labHeading only supplies the InvokeRequired check.
		/// </summary>
		private void SetButtonState(bool cancel, bool view, bool ok)
		{
			if (labHeading.InvokeRequired)
			{
				SetButtonStateCallback d = new SetButtonStateCallback(SetButtonState);
				this.Invoke(d, new object[] { cancel, view, ok });
			}
			else
			{
				butCancel.Enabled = cancel;
				butView.Enabled = view;
				butOK.Enabled = ok;
			}
		}

		private delegate void SetStatusTextCallback(string str);
		/// <summary>
		/// Updates the status line the same way, marshalling to the UI thread when needed.
		/// </summary>
		private void SetStatusText(string str)
		{
			if (labHeading.InvokeRequired)
			{
				SetStatusTextCallback d = new SetStatusTextCallback(SetStatusText);
				this.Invoke(d, new object[] { str });
			}
			else
			{
				txtStatus.Text = str;
			}
		}


		/// <summary>
		/// Runs on the background thread and writes CSV whatever the path's extension. Afterwards a
		/// cancel leaves only OK enabled, while completion also enables View to open the file.
		/// </summary>
		private void ExportThread()
		{
			ExportCSVFile(m_DestFile);

			if (m_Canceled)
			{
				SetStatusText("Canceled");
				SetButtonState(false, false, true);
			}
			else
			{
				SetStatusText("Complete");
				SetButtonState(false, true, true);
			}
			return;
		}

		/// <summary>
		/// Returns 0 at once and the export finishes later on its own thread. The button call runs
		/// on the caller's thread before the thread starts, so Cancel is live for the whole export.
		/// </summary>
		public int ExportFile(string fpath, string[] headings,
									List<XLSListEntry>[] xlslist)
		{
			SetButtonState(true, false, false);
			m_DestFile = fpath;
			m_Headings = headings;
			m_XLSList = xlslist;

			System.Threading.Thread thread = new System.Threading.Thread(
						new System.Threading.ThreadStart(ExportThread));
			thread.Start();

			return 0;
		}
		/// <summary>
		/// Same as the float overload but for string rows; m_XLSType must be STRING_VALS for these
		/// rows to be written.
		/// </summary>
		public int ExportFile(string fpath, string[] headings,
									List<XLSListStrEntry> xlslist)
		{
			SetButtonState(true, false, false);
			m_DestFile = fpath;
			m_Headings = headings;
			m_XLSListStr = xlslist;

			System.Threading.Thread thread = new System.Threading.Thread(
						new System.Threading.ThreadStart(ExportThread));
			thread.Start();

			return 0;
		}
		private void butView_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the exported file with whatever the shell associates with its extension.
				System.Diagnostics.Process.Start(m_DestFile);
			}
			catch (Exception ex)
			{
				// Only this exact message text triggers the fallback, which shows the shell's Open
				// With dialog for the file; any other failure is silently ignored.
				if (ex.Message == "No application is associated with the specified file for this operation")
				{
					System.Diagnostics.ProcessStartInfo prsif = 
						new System.Diagnostics.ProcessStartInfo(@"C:\WINDOWS\system32\rundll32.exe");
					prsif.Arguments = @" C:\WINDOWS\system32\shell32.dll, OpenAs_RunDLL " + m_DestFile;
					System.Diagnostics.Process.Start(prsif); 
				}
			}
		}

		private void butCancel_Click(object sender, System.EventArgs e)
		{
			m_Canceled = true;
		}

		private void butOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            this.labHeading = new System.Windows.Forms.TextBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.butCancel = new System.Windows.Forms.Button();
            this.butView = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labHeading
            // 
            this.labHeading.BackColor = System.Drawing.SystemColors.Control;
            this.labHeading.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.labHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labHeading.Location = new System.Drawing.Point(12, 12);
            this.labHeading.Name = "labHeading";
            this.labHeading.ReadOnly = true;
            this.labHeading.Size = new System.Drawing.Size(237, 31);
            this.labHeading.TabIndex = 1;
            this.labHeading.TabStop = false;
            this.labHeading.Text = "Exporting...";
            this.labHeading.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.SystemColors.Control;
            this.txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStatus.Location = new System.Drawing.Point(12, 49);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(237, 16);
            this.txtStatus.TabIndex = 3;
            this.txtStatus.TabStop = false;
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(12, 71);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butView
            // 
            this.butView.Location = new System.Drawing.Point(93, 71);
            this.butView.Name = "butView";
            this.butView.Size = new System.Drawing.Size(75, 23);
            this.butView.TabIndex = 5;
            this.butView.Text = "View";
            this.butView.UseVisualStyleBackColor = true;
            this.butView.Click += new System.EventHandler(this.butView_Click);
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(174, 71);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 6;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // ExportStatusDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(261, 104);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butView);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.labHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportStatusDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Status";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
