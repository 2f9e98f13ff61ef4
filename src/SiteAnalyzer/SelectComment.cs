using System;
using System.Data;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Picks a report comment from the SQL back-end. Each chart type has its own table of
	/// comments, named after its COMMENT_TABLE_ID plus "Comments" (e.g. RMSVoltsComments), with
	/// the key column CommentID and the text column Comment. OK returns the selected row in
	/// m_CommentID and m_Comment; Cancel, or no connection, leaves m_Canceled true.
	/// </summary>
	public class SelectComment : Form
	{
		public enum COMMENT_TABLE_ID
		{
			NOT_SET = 0,
			NONE,
			ITICBEMA,
			TransientPlot,
			Transient,
			RMSVolts,
			RMSCurrent,
			Peripherals,
			Harmonics,
			THD,
			Power,
			Freq,
			SymmCompImb,
			SymmCompMagAngle,
			Snapshot,
			SwellSnapshot,
			WaveformSummary,
			NUM_COMMENT_TABLES
		}

		private System.ComponentModel.IContainer components = null;
		private DataGridView gridComments;
		private Button butOK;
		private Button butCancel;

		public int m_CommentID = -1;
		public string m_Comment = "";
		public bool m_Canceled = true;

		private COMMENT_TABLE_ID m_TableID = COMMENT_TABLE_ID.NOT_SET;
		private DBConnection m_DB = new DBConnection();

		public SelectComment()
		{
			InitializeComponent();
		}

		public void SetCommentTable(COMMENT_TABLE_ID id)
		{
			m_TableID = id;
		}

		private string TableName()
		{
			return m_TableID.ToString() + "Comments";
		}

		private void SelectComment_Load(object sender, EventArgs e)
		{
			DataSet ds = m_DB.GetDataSetFromSQL("SELECT * FROM [" + TableName() + "] ORDER BY [CommentID]", TableName());
			if (ds == null)
			{
				MessageBox.Show(this, "Unable to read the comments from the database.", "Select Comment", MessageBoxButtons.OK, MessageBoxIcon.Error);
				BeginInvoke(new MethodInvoker(Close));
				return;
			}
			gridComments.DataSource = ds.Tables[TableName()];
			gridComments.Columns["CommentID"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			gridComments.Columns["Comment"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			gridComments.Columns["Comment"].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

			// Select the row of the current record ID
			foreach (DataGridViewRow row in gridComments.Rows)
			{
				if (Convert.ToInt32(row.Cells["CommentID"].Value) == m_CommentID)
				{
					gridComments.CurrentCell = row.Cells["Comment"];
					break;
				}
			}
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			DataGridViewRow row = gridComments.CurrentRow;
			if (row == null)
			{
				MessageBox.Show(this, "Select a comment.", "Select Comment", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			m_CommentID = Convert.ToInt32(row.Cells["CommentID"].Value);
			m_Comment = Convert.ToString(row.Cells["Comment"].Value);
			m_Canceled = false;
			Close();
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			m_Canceled = true;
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
			this.gridComments = new System.Windows.Forms.DataGridView();
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridComments)).BeginInit();
			this.SuspendLayout();
			// 
			// gridComments
			// 
			this.gridComments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridComments.AllowUserToAddRows = false;
			this.gridComments.AllowUserToDeleteRows = false;
			this.gridComments.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.gridComments.Location = new System.Drawing.Point(12, 12);
			this.gridComments.MultiSelect = false;
			this.gridComments.Name = "gridComments";
			this.gridComments.ReadOnly = true;
			this.gridComments.RowHeadersVisible = false;
			this.gridComments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridComments.Size = new System.Drawing.Size(560, 300);
			this.gridComments.TabIndex = 0;
			// 
			// butOK
			// 
			this.butOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.butOK.Location = new System.Drawing.Point(204, 324);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.butCancel.Location = new System.Drawing.Point(305, 324);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// SelectComment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(584, 359);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.gridComments);
			this.MinimizeBox = false;
			this.Name = "SelectComment";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Comment";
			this.Load += new System.EventHandler(this.SelectComment_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridComments)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
