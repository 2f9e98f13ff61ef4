/*
 * Keeps a single print document for the form's whole life and exports it to PDF only when asked.
 * The label shows the suggested name until a save succeeds, and then the path actually written.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using C1.C1Preview;
using C1.C1Preview.Export;

namespace SiteAnalyzer
{
	/// <summary>
	/// Last step of a chart print: the caller renders its report into GetPrintDocument() and
	/// shows this dialog. Save PDF writes the document as PDF (default name m_fpath, in the
	/// site's reports folder when one is set, else the site folder) and opens the file in the
	/// system's PDF viewer. The caller disposes the document after the dialog closes.
	/// </summary>
	public class PrintPreview : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label labFile;
		private Button butSave;
		private Button butClose;

		/// <summary>
		/// Set by the caller before the dialog is shown. After each successful export it becomes
		/// the chosen file, so a second save suggests that name.
		/// </summary>
		public string m_fpath = "";
		/// <summary>
		/// Created with the form; GetPrintDocument hands out this same instance every time, so the
		/// caller's rendering lands here.
		/// </summary>
		private C1PrintDocument m_Document = new C1PrintDocument();

		public PrintPreview()
		{
			InitializeComponent();
		}

		public C1PrintDocument GetPrintDocument()
		{
			return m_Document;
		}

		private void PrintPreview_Load(object sender, EventArgs e)
		{
			// Load runs after the caller has set m_fpath.
			labFile.Text = m_fpath;
		}

		private void butSave_Click(object sender, EventArgs e)
		{
			string dir = MainForm.GetReportsPath();
			// A null, empty or missing reports folder falls back to the site folder.
			if (dir == null || dir == "" || !Directory.Exists(dir))
				dir = SitePanel.GetSitePath();

			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "PDF files (*.pdf)|*.pdf";
			dlg.DefaultExt = "pdf";
			dlg.InitialDirectory = dir;
			// Only the name part of m_fpath is used; the folder always comes from dir.
			dlg.FileName = Path.GetFileName(m_fpath);
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;

			PdfExporter pdfExporter = new PdfExporter();
			pdfExporter.Document = m_Document;
			pdfExporter.DocumentInfo.Author = "";
			// Both off, so Export writes the file straight away with no options dialog or preview.
			pdfExporter.ShowOptions = false;
			pdfExporter.Preview = false;
			try
			{
				pdfExporter.Export(dlg.FileName);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show(this, ex.Message + "\n\nCheck to make sure the path exists or\nyou don't already have the file open and try again.", "Unable to Write File", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Returning here leaves m_fpath and the label unchanged and skips opening the
				// file.
				return;
			}
			m_fpath = dlg.FileName;
			labFile.Text = m_fpath;

			try
			{
				Process.Start(m_fpath);
			}
			catch (Exception ex)
			{
				// No PDF viewer: the file is saved all the same.
				Console.WriteLine(ex);
			}
		}

		private void butClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labFile = new System.Windows.Forms.Label();
			this.butSave = new System.Windows.Forms.Button();
			this.butClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labFile
			// 
			this.labFile.Location = new System.Drawing.Point(12, 15);
			this.labFile.Name = "labFile";
			this.labFile.Size = new System.Drawing.Size(396, 30);
			this.labFile.TabIndex = 2;
			// 
			// butSave
			// 
			this.butSave.Location = new System.Drawing.Point(120, 55);
			this.butSave.Name = "butSave";
			this.butSave.Size = new System.Drawing.Size(85, 23);
			this.butSave.TabIndex = 0;
			this.butSave.Text = "Save PDF...";
			this.butSave.UseVisualStyleBackColor = true;
			this.butSave.Click += new System.EventHandler(this.butSave_Click);
			// 
			// butClose
			// 
			this.butClose.Location = new System.Drawing.Point(215, 55);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(85, 23);
			this.butClose.TabIndex = 1;
			this.butClose.Text = "Close";
			this.butClose.UseVisualStyleBackColor = true;
			this.butClose.Click += new System.EventHandler(this.butClose_Click);
			// 
			// PrintPreview
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butClose;
			this.ClientSize = new System.Drawing.Size(420, 90);
			this.Controls.Add(this.butClose);
			this.Controls.Add(this.butSave);
			this.Controls.Add(this.labFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintPreview";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print Preview";
			this.Load += new System.EventHandler(this.PrintPreview_Load);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
