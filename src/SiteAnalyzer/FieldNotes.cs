/*
 * Shows a site's field notes in an editable grid and lets the user edit, delete, print and export
 * them. Reading and saving go through FieldNotesLogFile. After any change, UpdateDataTable asks it
 * to refill the static table the grid is bound to. Most handlers first call LoadFieldNotesFile and
 * refresh the table only when that call returns true. Import resets the log, sets its time offset
 * and loads the site's file; FillForm then binds and formats the grid. Double-clicking a row with
 * an event ID opens the matching snapshot form; printing builds a preview report; exporting writes
 * a txt or csv file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using C1.Win.C1FlexGrid;
using C1.C1Preview;
using SitePrep;

namespace SiteAnalyzer
{
	public class FieldNotes : Form
	{
		/// <summary>
		/// Static, so every FieldNotes instance shares one table; each constructor replaces it
		/// through CreateFieldNotesTable.
		/// </summary>
		private static DataTable FieldNotesTable = null;
		private static string m_EPAID = "";
		private static string m_SiteID = "";
		private static string m_EPAVersion = "";
		private static string m_Model = "";
		private static bool m_IgnoreSave = false;

		/// <summary>
		/// Built over FieldNotesTable in CreateFieldNotesTable, with no sort of its own;
		/// GetFieldNote searches it and RenderReport takes its row count from it.
		/// </summary>
		private static DataView FieldNotesDataView;
		public const string FIELDNOTES_FNAME = "FieldNotes.lgd";
		public const string FIELDNOTES_TEMPFNAME = "FieldNotesX.lgd";
		private const int m_fver = 1;
		private PrintSetupReg		m_PrintSetupReg;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1FlexGrid.C1FlexGrid gridFieldNotes;
		private System.Windows.Forms.Button butDelete;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.Button butExport;

		/// <summary>
		/// Path of the last export, read from the registry in the constructor and saved back
		/// whenever the user picks a new non-xls path.
		/// </summary>
		private string m_ExportFile = "";

		/// <summary>
		/// The grid must exist before the table is created, and the saved print settings under
		/// "FieldNotes" are read here so RenderReport and the print dialog can use them.
		/// </summary>
		public FieldNotes()
		{
			InitializeComponent();
			CreateFieldNotesTable();
			m_ExportFile = GetExportFPath();
			m_PrintSetupReg = new PrintSetupReg("FieldNotes");
			m_PrintSetupReg.ReadRegVals();
		}

		/// <summary>
		/// Rows are keyed by TimeStamp plus EventID, which is how edits and deletes name a note to
		/// FieldNotesLogFile. An EventID of -1 marks a note not tied to an event: AfterAddRow sets
		/// it, OwnerDrawCell hides it, and the report and export leave it blank.
		/// </summary>
		private void CreateFieldNotesTable()
		{
			FieldNotesTable = new DataTable("FieldNotesTable");
			DataColumn column;

			// TimeStamp
			column = new DataColumn();
			column.DataType = System.Type.GetType("System.DateTime");
			column.ColumnName = "TimeStamp";
			column.ReadOnly = false;
			column.Unique = false;
			FieldNotesTable.Columns.Add(column);

			// EventID
			column = new DataColumn();
			column.DataType = System.Type.GetType("System.Int32");
			column.ColumnName = "EventID";
			column.ReadOnly = false;
			column.Unique = false;
			FieldNotesTable.Columns.Add(column);


			// FieldNote
			column = new DataColumn();
			column.DataType = System.Type.GetType("System.String");
			column.ColumnName = "FieldNote";
			column.ReadOnly = false;
			column.Unique = false;
			FieldNotesTable.Columns.Add(column);


            FieldNotesDataView = new DataView(FieldNotesTable);
		}

		/// <summary>
		/// The first two columns take a fixed 220 pixels and the note column gets the rest of the
		/// scrollable width. For example, a 600-pixel-wide area leaves 380 for notes. Rows are then
		/// auto-sized so wrapped notes stay fully visible.
		/// </summary>
		private void SizeGridColumns()
		{
            this.gridFieldNotes.Cols[0].Width = 140;
            this.gridFieldNotes.Cols[1].Width = 80;
            Rectangle r = this.gridFieldNotes.ScrollableRectangle;
            this.gridFieldNotes.Cols[2].Width = r.Width - 220;

            gridFieldNotes.AutoSizeRows();

		}

		/// <summary>
		/// Only the note column is editable. Owner draw must be on for OwnerDrawCell to blank -1
		/// event IDs. Word wrap together with AutoSizeRows lets long notes span several lines.
		/// </summary>
		private void FormatGrid()
		{
			gridFieldNotes.Cols[0].Format = "MMM dd, yy HH:mm:ss";
			gridFieldNotes.Cols[0].Caption = "Date/Time";
			gridFieldNotes.Cols[0].AllowResizing = false;
			gridFieldNotes.Cols[0].AllowEditing = false;

			gridFieldNotes.Cols[1].Caption = "Event ID";
			gridFieldNotes.Cols[1].AllowEditing = false;
			gridFieldNotes.Cols[1].AllowResizing = false;
			gridFieldNotes.Cols[1].Style.BackColor = Color.LightGray;

			gridFieldNotes.Cols[2].Caption = "Field Notes";
			gridFieldNotes.Cols[2].AllowResizing = false;
			gridFieldNotes.Cols[2].AllowEditing = true;

			gridFieldNotes.Styles.Normal.WordWrap = true;

			gridFieldNotes.DrawMode = DrawModeEnum.OwnerDraw;
			gridFieldNotes.Cols[0].Sort = SortFlags.Ascending;

		}

		///////////////////////////////////////////////////////////////////////
		// This is called after the field notes table is loaded	
		public void FillForm()
		{
			// The sort is set on the default view before binding, so the grid shows notes in time
			// order from the start.
			FieldNotesTable.DefaultView.Sort = "TimeStamp ASC";
			this.gridFieldNotes.DataSource = FieldNotesTable;
			FormatGrid();
		}

		///////////////////////////////////////////////////////////////////////
		// New Site has been created
		public void NewSite()
		{
			m_IgnoreSave = true;
			// Clear removes rows but keeps the columns, so the grid rebinds to an empty table with
			// the same layout.
			FieldNotesTable.Clear();
			this.gridFieldNotes.DataSource = FieldNotesTable;
			m_IgnoreSave = false;
		}

		///////////////////////////////////////////////////////////////////////
		// Resize border
		private void DrawForm()
		{
			// Get the show rectangle.
			Rectangle r = this.DisplayRectangle;
			Rectangle cr = this.ClientRectangle;

			this.gridFieldNotes.Location = new Point(r.Left + 12, r.Top + label1.Height + 16);

			// Height is what remains after the title, the delete button and 32 pixels of margin,
			// with a 400-pixel floor. On the designer's 682x396 client area this gives
			// 396-(37+41+32)=286, which is raised to 400; the width becomes 682-24=658.
			int height = cr.Height - (label1.Height + butDelete.Height + 32);

			int minh = 400;
			if ( height < minh )
			{
				height = minh;
			}

			int width = cr.Width - 24;
			int minw = 400;
			if ( width < minw )
			{
				width = minw;
			}

			this.gridFieldNotes.Size = new Size(width, height);

			// The title and the delete button are centred on the grid, and the delete button sits
			// 8 pixels below it.
			this.label1.Location = new Point(this.gridFieldNotes.Location.X + (this.gridFieldNotes.Width - label1.Width) / 2, label1.Location.Y);
			this.butDelete.Location = new Point(this.gridFieldNotes.Location.X + (this.gridFieldNotes.Width - butDelete.Width) / 2, this.gridFieldNotes.Location.Y + this.gridFieldNotes.Height + 8);

			this.SizeGridColumns();

			// Print and Export line up right to left from the grid's right edge. Print appears
			// only when MainForm.m_InHouse is set; Export moves to its left with a 12-pixel gap,
			// or takes the right edge itself.
			int x = this.gridFieldNotes.Location.X + this.gridFieldNotes.Width;
			butPrint.Visible = MainForm.m_InHouse;
			if (MainForm.m_InHouse)
			{
				butPrint.Location = new Point(x - butPrint.Width, this.gridFieldNotes.Location.Y + this.gridFieldNotes.Height + 8);
				x = butPrint.Location.X - 12;
			}
			butExport.Location = new Point(x - butExport.Width, this.gridFieldNotes.Location.Y + this.gridFieldNotes.Height + 8);
		}

		///////////////////////////////////////////////////////////////////////
		// Delegate method used to update dt 
		private delegate void UpdateDataTableCallback(DataTable dt);
		/// <summary>
		/// The refill touches the table bound to the grid, so calls from other threads are
		/// marshalled onto the grid's UI thread with Invoke before
		/// FieldNotesLogFile.UpdateDataTable runs.
		/// </summary>
		private void UpdateDataTable(DataTable dt)
		{

			// InvokeRequired required compares the thread ID of the calling thread to the thread ID of the creating thread.  
			// If these threads are different, it returns true.  
			if ( this.gridFieldNotes.InvokeRequired )
			{
				UpdateDataTableCallback d = new UpdateDataTableCallback(UpdateDataTable);
				this.Invoke(d, new object[] { dt });
			}
			else
			{
				FieldNotesLogFile.UpdateDataTable(dt);
			}
		}


		///////////////////////////////////////////////////////////////////////
		// Load the FieldNotes file.
		// This would normally be done in main form and the info passed in
		// to each form but so far this is the only one that uses it other
		// than main form.
		private delegate bool LoadFieldNotesCallback();
		/// <summary>
		/// When called off the UI thread, this re-invokes itself there. The result of that inner
		/// call is not passed back; this path returns true.
		/// </summary>
		private bool LoadFieldNotes()
		{
			// InvokeRequired required compares the thread ID of the calling thread to the thread ID of the creating thread.  
			// If these threads are different, it returns true.  
			if ( this.gridFieldNotes.InvokeRequired )
			{
				LoadFieldNotesCallback d = new LoadFieldNotesCallback(LoadFieldNotes);
				this.Invoke(d, new object[] { });
				return true;
			}
			else
			{
				// The file is looked up in the current site's folder, whose path is joined to
				// FIELDNOTES_FNAME with a backslash.
				bool ret = FieldNotesLogFile.LoadFieldNotesFile(SitePanel.GetSitePath() + "\\" + FIELDNOTES_FNAME);
				UpdateDataTable(FieldNotesTable);
				return ret;
			}
		}


		///////////////////////////////////////////////////////////////////////
		// Called when the FieldNotes.lgd file is loaded to create the
		// grid with the history and display the information.
		public bool Import()
		{
			// The log is reset and given the main form's time offset before LoadFieldNotes runs.
			FieldNotesLogFile.Reset();
			FieldNotesLogFile.SetTimeOffsetSecs(MainForm.m_TimeOffsetSecs);
			return LoadFieldNotes();
		}


		///////////////////////////////////////////////////////////////////////
		// Edit Field Note entry
		// Note: selecting multiple cells/rows, pressing the delete key will result
		// in all the fields being set to empty.  This is perfect for clearing field
		// notes.
		private void gridFieldNotes_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Reads the edited row's key (timestamp and event ID) and its text, stores them in the
			// log, then refills the table. The int cast relies on EventID holding a number, which
			// AfterAddRow ensures for new rows.
			int row = gridFieldNotes.Row;
			int evid = (int)gridFieldNotes.Rows[row]["EventID"];
			DateTime dt = System.Convert.ToDateTime(gridFieldNotes.Rows[row]["TimeStamp"]);
			string fn = System.Convert.ToString(gridFieldNotes.Rows[row]["FieldNote"]);

			// As is this also allows deleting multiple rows
			FieldNotesLogFile.SetFieldNote(dt, evid, fn);

			// Load the field notes file and update datatable
			UpdateDataTable(FieldNotesTable);

			// Only the edited row is resized so its new text fits.
			gridFieldNotes.AutoSizeRow(e.Row);
		}

		///////////////////////////////////////////////////////////////////////
		// Delete Field Note
		private void gridFieldNotes_BeforeDeleteRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if ( gridFieldNotes.Row < 0 )
			{
				return;
			}
			
			if ( gridFieldNotes.Rows[gridFieldNotes.Row]["EventID"] == null )
			{
				return;
			}

			try
			{
				// Delete FieldNote
				int evid = (int)gridFieldNotes.Rows[gridFieldNotes.Row]["EventID"];
				FieldNotesLogFile.DeleteFieldNote(System.Convert.ToDateTime(gridFieldNotes.Rows[gridFieldNotes.Row]["TimeStamp"]), evid);
				// Load the field notes file and update datatable
				UpdateDataTable(FieldNotesTable);
				SizeGridColumns();
				e.Cancel = true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		private void gridFieldNotes_AfterSort(object sender, SortColEventArgs e)
		{
			// Row heights are recalculated after a sort so wrapped notes fit in their new
			// positions.
			gridFieldNotes.AutoSizeRows();
		}


		///////////////////////////////////////////////////////////////////////
		// ChangeEdit Event for Field Note Editing
		// Check if row is big enough to contain edit text
		// In the BeginEdit event the row cannot be expanded to fit the text.
		// Therefore check on the ChangeEdit Event
		private void gridFieldNotes_ChangeEdit(object sender, EventArgs e)
		{
			// draw text into buffer
			using (Graphics bufferGrx = this.gridFieldNotes.CreateGraphics())
			{
				// adjust bounds to match control
				StringFormat fmt = new StringFormat();

				// get cell text size
				int w = this.gridFieldNotes.Cols[this.gridFieldNotes.Col].WidthDisplay - 2;
				string s = this.gridFieldNotes.Editor.Text;
				SizeF z = bufferGrx.MeasureString(s, this.gridFieldNotes.Font, w, fmt);

				// adjust row height if required
				Row r = gridFieldNotes.Rows[gridFieldNotes.Row];
				if ( z.Height + 4 > r.HeightDisplay )
				{
					r.HeightDisplay = (int)z.Height + 4;
				}
			}
		}


		private void gridFieldNotes_RowValidated(object sender, RowColEventArgs e)
		{
		}

		///////////////////////////////////////////////////////////////////////
		// Add new field note (set timestamp and event id)
		private void gridFieldNotes_AfterAddRow(object sender, RowColEventArgs e)
		{
			// The column is DateTime, so the time string is converted on assignment. Setting
			// EventID to -1 marks the note as unattached and gives AfterEdit non-null key fields
			// to read.
			gridFieldNotes.Rows[e.Row]["TimeStamp"] = System.DateTime.Now.ToString();
			gridFieldNotes.Rows[e.Row]["EventID"] = -1;
		}

		///////////////////////////////////////////////////////////////////////
		// Delete Field Note Button
		private void butDelete_Click(object sender, EventArgs e)
		{
			if ( gridFieldNotes.Row < 0 )
			{
				return;
			}
			if ( gridFieldNotes.Rows[gridFieldNotes.Row]["EventID"] == null || gridFieldNotes.Rows[gridFieldNotes.Row]["EventID"] is DBNull )
			{
				return;
			}
			int evid = (int)gridFieldNotes.Rows[gridFieldNotes.Row]["EventID"];

			// Delete FieldNote
			FieldNotesLogFile.DeleteFieldNote(System.Convert.ToDateTime(gridFieldNotes.Rows[gridFieldNotes.Row]["TimeStamp"]), evid);
			UpdateDataTable(FieldNotesTable);
			SizeGridColumns();
		}

		private void gridFieldNotes_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
		{

			// Display empty field instead of EventID = -1
			if ( e.Col == 1 )
			{
				// Only the displayed text changes; the cell value stays -1.
				if ( e.Text == "-1" )
				{
					e.Text = "";
				}
			}

		}

		private void FieldNotes_Resize(object sender, EventArgs e)
		{
			// Passing true invalidates the child controls too, so the repaint runs DrawForm again.
			base.Invalidate(true);
		}

		private void FieldNotes_Paint(object sender, PaintEventArgs e)
		{
			DrawForm();
		}

		private void FieldNotes_Scroll(object sender, ScrollEventArgs e)
		{
			base.Invalidate(true);
		}

		private void gridFieldNotes_KeyPressEdit(object sender, KeyPressEditEventArgs e)
		{
			// Double quote wreaks havoc with the FieldNotes.lgd file
			if ( e.Col == 2 )
			{
				if ( e.KeyChar == '"' )
				{
					// Setting Handled stops the quote character from reaching the editor, but only
					// in the note column.
					e.Handled = true;
					return;
				}
			}
		}

		///////////////////////////////////////////////////////////////////////
		// Get Field Note
		public bool GetFieldNote(int evid, ref DateTime dt, ref string fieldnote)
		{
			if ( FieldNotesLogFile.LoadFieldNotesFile() )
			{
				UpdateDataTable(FieldNotesTable);
			}

			bool ok = false;
			dt = DateTime.MinValue;
			fieldnote = "";
			for ( int i = 0; i < FieldNotesTable.Rows.Count; i++ )
			{
				if ( Convert.ToInt32(FieldNotesDataView[i]["EventID"]) == evid )
				{
					dt = System.Convert.ToDateTime(FieldNotesDataView[i]["TimeStamp"]);
					fieldnote = System.Convert.ToString(FieldNotesDataView[i]["FieldNote"]);
					ok = true;
					break;
				}
			}

			return ok;
		}
		///////////////////////////////////////////////////////////////////////
		// Get Field Note
		public string GetFieldNote(int evid)
		{
			if ( FieldNotesLogFile.LoadFieldNotesFile() )
			{
				UpdateDataTable(FieldNotesTable);
			}

			DateTime dt = System.DateTime.MaxValue;
			string fieldnote = "";
			GetFieldNote(evid, ref dt, ref fieldnote);

			return fieldnote;
		}

		///////////////////////////////////////////////////////////////////////
		// Set Field Note
		public bool SetFieldNote(int evid, DateTime dt, string fieldnote)
		{
			SitePrep.FieldNotesLogFile.SetFieldNote(dt, evid, fieldnote);

			// Resize row if needed to accomodate new comment.
			UpdateDataTable(FieldNotesTable);
			gridFieldNotes.AutoSizeRows();

			return true;
		}


		///////////////////////////////////////////////////////////////////////
		// If the user double clicks a non-empty row (containing a FN) other than
		// the FieldNote description (which they can edit)
		// and it has a valid EventID (not set to -1) bring up the snapshot in
		// the appropriate form, aka:
		// SnapshotForm, DCW snapshot form, WaveformsNewChartForm or SwellSnapshotForm
		private void gridFieldNotes_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				// Skips the header, the last row (the add-new template, since AllowAddNew is on)
				// and clicks in the note column, which stay free for editing.
				if ( gridFieldNotes.Row < 0 || gridFieldNotes.Row >= gridFieldNotes.Rows.Count	- 1 || gridFieldNotes.Col == 2 ) // field note description
				{
					return;
				}
				
				int evid = (int)gridFieldNotes.Rows[gridFieldNotes.Row]["EventID"];
				// The first form that accepts the ID wins: the standard snapshot form, then the
				// DCW snapshot form, then the waveform chart when MainForm.m_WaveformLast is 2,
				// and otherwise the swell snapshot form. Only the first two also send this form
				// behind.
				if ( evid >= 0 )
				{
					if ( MainForm.Get().SnapshotForm.ValidSnapshotID(evid) )
					{
						MainForm.Get().SnapshotForm.SetSnapshotID(evid);
						this.SendToBack();
						MainForm.Get().SnapshotForm.Visible = true;
						MainForm.Get().SnapshotForm.Activate();
					}
					else if ( MainForm.Get().m_DCWSnapshotForm.ValidDCWSnapshotID(evid) )
					{
						MainForm.Get().m_DCWSnapshotForm.SetSnapshotID(evid);
						this.SendToBack();
						MainForm.Get().m_DCWSnapshotForm.Visible = true;
						MainForm.Get().m_DCWSnapshotForm.Activate();
					}
					else if ( MainForm.m_WaveformLast == 2 )
					{
						MainForm.Get().WaveformsNewChartForm.SetSnapshotID(evid);
						MainForm.Get().WaveformsNewChartForm.Visible = true;
						MainForm.Get().WaveformsNewChartForm.Activate();
					}
					else
					{
						MainForm.Get().SwellSnapshotForm.SetSnapshotID(evid);
						MainForm.Get().SwellSnapshotForm.Visible = true;
						MainForm.Get().SwellSnapshotForm.Activate();
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		/// <summary>
		/// Page header and footer are set before StartDoc so they apply to every page. The table is
		/// then rendered as one block, and the method always returns 0.
		/// </summary>
		public int RenderReport(C1PrintDocument pd, bool blandscape)
		{
			// Setup Page/Margins
			pd.PageLayout.PageSettings.Landscape = blandscape;
			pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
			pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");

			// HEADER
			RenderArea header = new RenderArea();
			header.Height = new Unit(1, (UnitTypeEnum)2);

			// Image
			// Read image from resource
			Stream str = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
			Image img = new Bitmap(Image.FromStream(str));
			str.Close();
			RenderImage ri = new RenderImage(img);
			ri.Height = "0.9in";
			header.Children.Add(ri);

			RenderText txtBlank;
			RenderText txtHeader;

			Font fontHeader = new Font("Microsoft Sans Serif", 18, FontStyle.Bold);
			Font fontHdr = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
			txtHeader = new RenderText("Field Notes", fontHeader, AlignHorzEnum.Center);
			txtHeader.Y = "0";
			header.Children.Add(txtHeader);

			RenderText txtClient;
			RenderText txt1, txt2, txt3;
			Font fontSubHdr = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);

			// The site label is named "rtsitelabel" in both branches, so the company line below
			// can always place itself at "rtsitelabel.bottom".
			if ( MainForm.m_SiteInfo.m_Site == "" )
			{
				txtBlank = new RenderText("   ", fontHdr, AlignHorzEnum.Right);
				txtBlank.Name = "rtsitelabel";
				txtBlank.Width = "2in";
				txtBlank.X = "(page.width / 2) - self.width - 0.1in";
				txtBlank.Y = "prev.bottom";
				header.Children.Add(txtBlank);
			}
			else
			{
				txt1 = new RenderText("Site:", fontHdr, AlignHorzEnum.Right);
				txt1.Name = "rtsitelabel";
				txt1.Width = "2in";
				txt1.X = "(page.width / 2) - self.width - 0.1in";
				txt1.Y = "prev.bottom";
				header.Children.Add(txt1);

				txt2 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), fontHdr, AlignHorzEnum.Left);
				txt2.Width = "2.5in";
				txt2.X = "prev.right + 0.1in";
				txt2.Y = "prev.top";
				header.Children.Add(txt2);
			}
			
			// With both company names present, the client name sits right-aligned left of centre
			// and the site company left-aligned right of it. Otherwise a single centred line shows
			// whichever name exists, or blanks.
			if ( MainForm.m_SiteInfo.m_ClientCompanyName != "" && MainForm.m_SiteInfo.m_SiteCompanyName != "" )
			{
				txtClient = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), fontSubHdr, AlignHorzEnum.Right);
				txtClient.Name = "rtclient";
				txtClient.Width = "3.0in";
				txtClient.X = "(page.width / 2) - self.width - 0.1in";
				txtClient.Y = "rtsitelabel.bottom";
				header.Children.Add(txtClient);

				txt3 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), fontSubHdr, AlignHorzEnum.Left);
				txt3.Width = "3.0in";
				txt3.X = "prev.right + 0.1in";
				txt3.Y = "prev.top";
				header.Children.Add(txt3);
			}
			else
			{
				string sl;
				sl = "   ";
				if ( MainForm.m_SiteInfo.m_ClientCompanyName != "" )
				{
					sl = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
				}
				else
				{
					if ( MainForm.m_SiteInfo.m_SiteCompanyName != "" )
					{
						sl = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
					}
				}

				RenderText txt = new RenderText(sl, fontSubHdr, AlignHorzEnum.Center);
				txt.Name = "rtclient";
				txt.Width = "3.0in";
				txt.X = "(page.width - self.width) / 2 - 0.1in";
				txt.Y = "rtsitelabel.bottom";
				header.Children.Add(txt);
			}

			// Right corner date
			Font fontDate = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
			DateTime dt = System.DateTime.Now;
			RenderText txtDateRight = new RenderText(dt.ToString("d"), fontDate, AlignHorzEnum.Right);
			txtDateRight.Width = "3.0in";
			txtDateRight.X = "page.width - self.width";
			txtDateRight.Y = "0";
			header.Children.Add(txtDateRight);

			pd.PageLayout.PageHeader = header;

			RenderArea footer = new RenderArea();

			// The bordered comment box appears above the footer text only when comments are
			// enabled in the print settings.
			if ( m_PrintSetupReg.m_EnableComment )
			{
				//
				// Comment
				//
				Font fontComm = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
				RenderText ct = new RenderText("Comments:", fontComm, AlignHorzEnum.Left);
				footer.Children.Add(ct);

				RenderText binder = new RenderText(m_PrintSetupReg.m_RepComment, fontSubHdr);
				binder.Width = "page.width";
				binder.Height = "0.4in";
				binder.Style.Padding.Left = new Unit(1, (UnitTypeEnum)3);
				binder.Style.Padding.Right = new Unit(1, (UnitTypeEnum)3);

				// Create a border around the entire cell.
				LineDef border = new LineDef(new Unit(1, (UnitTypeEnum)6), Color.Black);
				binder.Style.Borders.All = border;

				footer.Children.Add(binder);
			}


			RenderText txtFooter = new RenderText("Copyright © 1996 Example Instruments Corp.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), AlignHorzEnum.Left);
			footer.Children.Add(txtFooter);

			pd.PageLayout.PageFooter = footer;

			pd.StartDoc();

			// Table
			RenderArea tab = new RenderArea();
			tab.Name = "Table";

			RenderTable rt = new RenderTable();
			rt.Style.GridLines.All = LineDef.Default;
			rt.Style.TextAlignHorz = AlignHorzEnum.Left;
			rt.Style.Font = new Font("Microsoft Sans Serif", 10);
			rt.Style.TextColor = Color.Black;
			rt.CellStyle.Padding.Left = "1mm";
			rt.CellStyle.Padding.Right = "1mm";

			// Create table that will encompass all of our data
			for ( int i = 0; i < FieldNotesDataView.Count; i++ )
			{
				// Values are read from the grid rather than the table, so the printout follows the
				// grid's current sort. Grid row i+1 is used because grid row 0 holds the captions.
				DateTime d = System.Convert.ToDateTime(gridFieldNotes[i + 1, 0]);
				rt.Cells[i, 0].Text = d.ToString("MMM dd, yy HH:mm:ss");

				int evid = System.Convert.ToInt32(gridFieldNotes[i + 1, 1]);
				if ( evid < 0 )
				{
					rt.Cells[i, 1].Text = "";
				}
				else
				{
					rt.Cells[i, 1].Text = evid.ToString();
				}
				rt.Cells[i, 1].Style.TextAlignHorz = AlignHorzEnum.Center;

				rt.Cells[i, 2].Text = System.Convert.ToString(gridFieldNotes[i + 1, 2]);
			}

			// The caption row is inserted at index 0 after the data rows are filled, pushing them
			// down. Marking that first row group as a header repeats it on every page.
			rt.Rows.Insert(0);
			rt.RowGroups[0, 1].Header = TableHeaderEnum.All;
			rt.RowGroups[0, 1].Style.BackColor = Color.Gray;

			rt.Cells[0, 0].Text = "Date/Time";
			rt.Cells[0, 1].Text = "Event ID";
			rt.Cells[0, 1].Style.TextAlignHorz = AlignHorzEnum.Center;
			rt.Cells[0, 2].Text = "Field Note";

			rt.Cols[0].Width = "35mm";
			rt.Cols[1].Width = "25mm";

			tab.Children.Add(rt);
			pd.RenderBlock(tab);

			pd.EndDoc();

			return 0;
		}

		private void butPrint_Click(object sender, EventArgs e)
		{
			// The log is reloaded and rows resized first, so the report reflects the latest file
			// contents.
			if ( FieldNotesLogFile.LoadFieldNotesFile() )
			{
				UpdateDataTable(FieldNotesTable);
			}

			gridFieldNotes.AutoSizeRows();

			PrintSetupDialog psd = new PrintSetupDialog();
			psd.m_PrintSetupReg = m_PrintSetupReg;
			psd.m_EnablePhaseSeq = false;
			psd.m_EnableVoltAngle = false;
			psd.m_SiteInfo = MainForm.m_SiteInfo;

			psd.m_EnableSelect = true;
			psd.SetCommentTable(SelectComment.COMMENT_TABLE_ID.NONE);
			psd.ShowDialog();

			// On cancel nothing is written back: not the site info and not the print settings.
			if ( psd.m_Canceled == true )
			{
				return;
			}

			// The site info is saved after the dialog because the dialog is handed
			// MainForm.m_SiteInfo to edit.
			MainForm.m_SiteInfo.WriteSiteInfo();

			psd.Dispose();

			PrintPreview PrvDlg = new PrintPreview();
			string fpath = "FieldNotes.pdf";
			PrvDlg.m_fpath = fpath;
			C1PrintDocument pd = PrvDlg.GetPrintDocument();
			RenderReport(pd, m_PrintSetupReg.m_Landscape);
			PrvDlg.ShowDialog();

			// Print settings are saved only after the preview closes, so any changes made during
			// the preview are kept.
			m_PrintSetupReg.WriteRegVals();

			pd.Dispose();
			PrvDlg.Dispose();
			GC.Collect();
		}

		private string GetExportFPath()
		{
			// Registry.GetValue returns null when the key does not exist, and the given default ""
			// when only the value is missing; both cases end up as an empty path.
			if ( Registry.GetValue(MainForm.ProgKey, "FieldNotesExportFile", "") == null )
			{
				return "";
			}
			return (string)Registry.GetValue(MainForm.ProgKey, "FieldNotesExportFile", "");
		}

		private void SetExportFPath(string fpath)
		{
			Registry.SetValue(MainForm.ProgKey, "FieldNotesExportFile", fpath);
		}



		///////////////////////////////////////////////////////////////////////
		// Export field notes to a file
		private void ExportData()
		{
			List<ExportStatusDialog.XLSListStrEntry> entries = new List<ExportStatusDialog.XLSListStrEntry>();

			List<string> header = new List<string>();
			header.Add("Date/Time");
			header.Add("Event ID");
			header.Add("Note");

			DataView dataView = new DataView();
			dataView.Table = FieldNotesTable;
			dataView.Sort = "TimeStamp ASC";

			int cols = header.Count;

			// For each row in the grid or FlexGrid.
			for ( int i = 0; i < dataView.Count; i++ )
			{
				ExportStatusDialog.XLSListStrEntry entry = new ExportStatusDialog.XLSListStrEntry();
				entry.vals = new string[cols];
				for ( int j = 0; j < cols; j++ )
				{
					entry.vals[j] = "";
				}

				DateTime dt;
				dt = System.Convert.ToDateTime(dataView[i]["TimeStamp"]);
				entry.vals[0] = dt.ToString("MMM dd yy HH:mm:ss");

				int evid = System.Convert.ToInt32(dataView[i]["EventID"]);
				string sevid = "";
				if ( evid >= 0 )
				{
					sevid = evid.ToString();
				}
				entry.vals[1] = sevid;
				string fn = System.Convert.ToString(dataView[i]["FieldNote"]);
				entry.vals[2] = fn;

				entries.Add(entry);
			}

			// Excel version used in this version can support up to 65535 rows
			// We will check and return error
			if ( entries.Count > 65532 && m_ExportFile.ToLower().EndsWith(".xls") )
			{
				MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			ExportStatusDialog esd = new ExportStatusDialog();
			esd.m_SiteID = MainForm.m_SiteID;
			esd.m_XLSType = ExportStatusDialog.XLSListType.STRING_VALS;
			esd.m_DateTimeCol = false;

			esd.ExportFile(m_ExportFile, header.ToArray(), entries);
			esd.ShowDialog();
		}

		///////////////////////////////////////////////////////////////////////
		// Export button clicked - export field notes
		private void butExport_Click(object sender, EventArgs e)
		{
			// Reloads the log so the export includes notes changed elsewhere.
			if ( FieldNotesLogFile.LoadFieldNotesFile() )
			{
				UpdateDataTable(FieldNotesTable);
			}

			gridFieldNotes.AutoSizeRows();

			///////////////////////////
			// Get Export File Name
			SaveFileDialog dlgSaveAs = new SaveFileDialog();
			// Do not allow saving in .xls format
			while ( true )
			{
				dlgSaveAs.InitialDirectory = "";
				try
				{
					// GetDirectoryName can throw on a malformed stored path; the error is caught
					// so the dialog still opens with no initial directory.
					dlgSaveAs.InitialDirectory = Path.GetDirectoryName(m_ExportFile);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}

				dlgSaveAs.Filter = "Text|*.txt|csv|*.csv";
				dlgSaveAs.CheckFileExists = false;
				if ( m_ExportFile.ToLower().EndsWith("txt") == true )
				{
					dlgSaveAs.FilterIndex = 0;
				}
				else if ( m_ExportFile.ToLower().EndsWith("csv") == true )
				{
					dlgSaveAs.FilterIndex = 2;
				}

				string fname = Path.GetFileName(m_ExportFile);
				// A stored .xls name is not offered as the default, so the user is not steered
				// back toward a rejected format.
				if ( !fname.ToLower().EndsWith(".xls") )
				{
					dlgSaveAs.FileName = fname;
				}
				else
				{
					dlgSaveAs.FileName = "";
				}

				if ( dlgSaveAs.ShowDialog() != DialogResult.OK )
				{
					return;
				}

				string fpath = dlgSaveAs.FileName;
				if ( !fpath.ToLower().EndsWith(".xls") )
				{
					// The accepted path is kept in the field and in the registry, so the next
					// export starts from it.
					m_ExportFile = fpath;
					SetExportFPath(fpath);
					break;
				}
				else
				{
					MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\nPlease save the file as .csv or .txt instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// Delete old file
			if ( File.Exists(m_ExportFile) )
			{
				try
				{
					File.Delete(m_ExportFile);
				}
				catch (UnauthorizedAccessException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("You do not have access to file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				catch (IOException ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show("Unable to open file: " + m_ExportFile + "\r\nIt may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			/////////////////////////////////////
			ExportData();
		}

		private void gridFieldNotes_LeaveEdit(object sender, RowColEventArgs e)
		{
			// Control.Update forces any pending repaint of the grid as soon as editing ends.
			gridFieldNotes.Update();
		}

		private void FieldNotes_Activated(object sender, EventArgs e)
		{
			// Re-activating the form picks up changes made to the log while another form was in
			// front.
			if ( FieldNotesLogFile.LoadFieldNotesFile() )
			{
				UpdateDataTable(FieldNotesTable);
			}

			gridFieldNotes.AutoSizeRows();
		}

		///////////////////////////////////////////////////////////////
		// When the user selects a change in row selection
		// Update table if file changed
		private void gridFieldNotes_SelChange(object sender, EventArgs e)
		{

			// UPDATE FIELD NOTES FILE - LOAD AND UPDATE IF CHANGED
			if ( FieldNotesLogFile.LoadFieldNotesFile() == false )
			{
				// Not updated - do nothing
				return;
			}
			// Field Notes were updated - Update DataTable
			UpdateDataTable(FieldNotesTable);
			// Rows are resized only when the reload found changes; otherwise the early return
			// above leaves the grid untouched.
			gridFieldNotes.AutoSizeRows();
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Wires up the grid events that the handlers above rely on. AllowAddNew supplies the
		/// template row that AfterAddRow fills in, and AllowDelete enables the delete-key path
		/// handled in BeforeDeleteRow.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldNotes));
			this.label1 = new System.Windows.Forms.Label();
			this.gridFieldNotes = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.butDelete = new System.Windows.Forms.Button();
			this.butPrint = new System.Windows.Forms.Button();
			this.butExport = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridFieldNotes)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(246, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(191, 37);
			this.label1.TabIndex = 19;
			this.label1.Text = "Field Notes";
			// 
			// gridFieldNotes
			// 
			this.gridFieldNotes.AllowAddNew = true;
			this.gridFieldNotes.AllowDelete = true;
			this.gridFieldNotes.ColumnInfo = resources.GetString("gridFieldNotes.ColumnInfo");
			this.gridFieldNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.gridFieldNotes.Location = new System.Drawing.Point(59, 59);
			this.gridFieldNotes.Name = "gridFieldNotes";
			this.gridFieldNotes.Rows.DefaultSize = 19;
			this.gridFieldNotes.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.gridFieldNotes.Size = new System.Drawing.Size(522, 254);
			this.gridFieldNotes.StyleInfo = resources.GetString("gridFieldNotes.StyleInfo");
			this.gridFieldNotes.TabIndex = 21;
			this.gridFieldNotes.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.gridFieldNotes_AfterSort);
			this.gridFieldNotes.SelChange += new System.EventHandler(this.gridFieldNotes_SelChange);
			this.gridFieldNotes.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridFieldNotes_AfterEdit);
			this.gridFieldNotes.LeaveEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridFieldNotes_LeaveEdit);
			this.gridFieldNotes.ChangeEdit += new System.EventHandler(this.gridFieldNotes_ChangeEdit);
			this.gridFieldNotes.KeyPressEdit += new C1.Win.C1FlexGrid.KeyPressEditEventHandler(this.gridFieldNotes_KeyPressEdit);
			this.gridFieldNotes.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.gridFieldNotes_OwnerDrawCell);
			this.gridFieldNotes.AfterAddRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridFieldNotes_AfterAddRow);
			this.gridFieldNotes.BeforeDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridFieldNotes_BeforeDeleteRow);
			this.gridFieldNotes.RowValidated += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridFieldNotes_RowValidated);
			this.gridFieldNotes.DoubleClick += new System.EventHandler(this.gridFieldNotes_DoubleClick);
			// 
			// butDelete
			// 
			this.butDelete.Location = new System.Drawing.Point(242, 335);
			this.butDelete.Name = "butDelete";
			this.butDelete.Size = new System.Drawing.Size(69, 41);
			this.butDelete.TabIndex = 20;
			this.butDelete.Text = "Delete\r\nField Note";
			this.butDelete.UseVisualStyleBackColor = true;
			this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
			// 
			// butPrint
			// 
			this.butPrint.Location = new System.Drawing.Point(506, 319);
			this.butPrint.Name = "butPrint";
			this.butPrint.Size = new System.Drawing.Size(75, 23);
			this.butPrint.TabIndex = 57;
			this.butPrint.Text = "Print";
			this.butPrint.UseVisualStyleBackColor = true;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// butExport
			// 
			this.butExport.Location = new System.Drawing.Point(425, 319);
			this.butExport.Name = "butExport";
			this.butExport.Size = new System.Drawing.Size(75, 23);
			this.butExport.TabIndex = 72;
			this.butExport.Text = "Export...";
			this.butExport.UseVisualStyleBackColor = true;
			this.butExport.Click += new System.EventHandler(this.butExport_Click);
			// 
			// FieldNotes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(682, 396);
			this.Controls.Add(this.butExport);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.gridFieldNotes);
			this.Controls.Add(this.butDelete);
			this.Controls.Add(this.label1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FieldNotes";
			this.Text = "FieldNotes";
			this.Activated += new System.EventHandler(this.FieldNotes_Activated);
			this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.FieldNotes_Scroll);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FieldNotes_Paint);
			this.Resize += new System.EventHandler(this.FieldNotes_Resize);
			((System.ComponentModel.ISupportInitialize)(this.gridFieldNotes)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
