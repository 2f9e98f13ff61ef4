/*
 * Modal prompt whose choice is read after it closes. Merge and Replace store their result and copy
 * the check box into m_Always. Cancel (or Escape) closes through its DialogResult and leaves the
 * CANCEL default and m_Always false. Enter picks Merge, since butMerge is the accept button.
 */
using System;
using System.Windows.Forms;

namespace G3Live
{
    /// <summary>
    /// Asked by SyncStatusDialog when the sync folder already holds a FieldNotes.lgd that differs
    /// from the monitor's: merge the two, replace the local one, or leave it as it is.
    /// </summary>
    public class FieldNotesExistsDialog : Form
    {
        public enum Result
        {
            CANCEL,
            MERGE,
            REPLACE
        }

        public bool m_Always = false;
        /// <summary>
        /// Stays CANCEL unless Merge or Replace is clicked, so closing by Cancel or the title bar
        /// reports CANCEL.
        /// </summary>
        private Result m_Result = Result.CANCEL;

        public FieldNotesExistsDialog()
        {
            InitializeComponent();
        }

        public Result GetResult()
        {
            return m_Result;
        }

        /// <summary>
        /// These handlers set no DialogResult, so callers read GetResult and m_Always rather than
        /// the ShowDialog return.
        /// </summary>
        private void butMerge_Click(object sender, EventArgs e)
        {
            m_Result = Result.MERGE;
            m_Always = chkAlways.Checked;
            Close();
        }

        private void butReplace_Click(object sender, EventArgs e)
        {
            m_Result = Result.REPLACE;
            m_Always = chkAlways.Checked;
            Close();
        }

        private void InitializeComponent()
        {
            this.labText = new System.Windows.Forms.Label();
            this.chkAlways = new System.Windows.Forms.CheckBox();
            this.butMerge = new System.Windows.Forms.Button();
            this.butReplace = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labText
            // 
            this.labText.Location = new System.Drawing.Point(12, 12);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(360, 48);
            this.labText.TabIndex = 0;
            this.labText.Text = "The site folder already holds field notes (FieldNotes.lgd) that differ from the monitor's.\n" +
                "Merge the monitor's notes into them, or replace them with the monitor's?";
            // 
            // chkAlways
            // 
            this.chkAlways.Location = new System.Drawing.Point(15, 66);
            this.chkAlways.Name = "chkAlways";
            this.chkAlways.Size = new System.Drawing.Size(300, 20);
            this.chkAlways.TabIndex = 1;
            this.chkAlways.Text = "Always do this, don't ask again";
            // 
            // butMerge
            // 
            this.butMerge.Location = new System.Drawing.Point(60, 98);
            this.butMerge.Name = "butMerge";
            this.butMerge.Size = new System.Drawing.Size(75, 23);
            this.butMerge.TabIndex = 2;
            this.butMerge.Text = "Merge";
            this.butMerge.UseVisualStyleBackColor = true;
            this.butMerge.Click += new System.EventHandler(this.butMerge_Click);
            // 
            // butReplace
            // 
            this.butReplace.Location = new System.Drawing.Point(155, 98);
            this.butReplace.Name = "butReplace";
            this.butReplace.Size = new System.Drawing.Size(75, 23);
            this.butReplace.TabIndex = 3;
            this.butReplace.Text = "Replace";
            this.butReplace.UseVisualStyleBackColor = true;
            this.butReplace.Click += new System.EventHandler(this.butReplace_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(250, 98);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 4;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // FieldNotesExistsDialog
            // 
            this.AcceptButton = this.butMerge;
            this.CancelButton = this.butCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 135);
            this.Controls.Add(this.labText);
            this.Controls.Add(this.chkAlways);
            this.Controls.Add(this.butMerge);
            this.Controls.Add(this.butReplace);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldNotesExistsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Field Notes Exist";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labText;
        private System.Windows.Forms.CheckBox chkAlways;
        private System.Windows.Forms.Button butMerge;
        private System.Windows.Forms.Button butReplace;
        private System.Windows.Forms.Button butCancel;
    }
}
