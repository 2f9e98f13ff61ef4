namespace CalreRen
{
    /// <summary>
    /// Class for the Tool Strip component that saves a png image, either to a file, or to the clip board.
    /// </summary>
    public partial class PictureButton
    {
        #region vars
        /// <summary>
        /// The drop down menu that holds the saving options of the split button.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownMenu toolStripDropDownMenu1;
        /// <summary>
        /// The saving file dialog, that if found is used to save the file.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog sfd1;
        /// <summary>
        /// The single split button in the ToolStrip.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton tssb1;
        /// <summary>
        /// The Clipboard option in the ToolStripSplitButton drop down
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveToClipboard;
        /// <summary>
        /// The File option in the ToolStripSplitButton drop down
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveToFile;
        /// <summary>
        /// The designer required private component storage variable
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion vars

        #region InternalMethods
        /// <summary>
        /// Clean up any resources being used. Reports any components that have been added to this class, so they can be disposed of.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is a clean up method the designer left that initiallizes the components that actually make up the ToolStrip.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureButton));
            this.sfd1 = new System.Windows.Forms.SaveFileDialog();
            this.tssb1 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripDropDownMenu1 = new System.Windows.Forms.ToolStripDropDownMenu();
            this.tsmiSaveToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sfd1
            // 
            this.sfd1.DefaultExt = "png";
            this.sfd1.Filter = "PNG Image (*.PNG)|*.png|Bitmap Files(*.bmp)|*.bmp|All Files(*.*)|*.*";
            this.sfd1.RestoreDirectory = true;
            this.sfd1.SupportMultiDottedExtensions = true;
            this.sfd1.Title = "Save Bitmap as:";
            // 
            // tssb1
            // 
            this.tssb1.DropDown = this.toolStripDropDownMenu1;
            this.tssb1.Image = ((System.Drawing.Image)(resources.GetObject("tssb1.Image")));
            this.tssb1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssb1.Name = "tssb1";
            this.tssb1.Size = new System.Drawing.Size(134, 20);
            this.tssb1.Text = "Save To Clipboard";
            // 
            // toolStripDropDownMenu1
            // 
            this.toolStripDropDownMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSaveToClipboard,
            this.tsmiSaveToFile});
            this.toolStripDropDownMenu1.Name = "toolStripDropDownMenu1";
            this.toolStripDropDownMenu1.Size = new System.Drawing.Size(170, 48);
            // 
            // tsmiSaveToClipboard
            // 
            this.tsmiSaveToClipboard.AutoToolTip = true;
            this.tsmiSaveToClipboard.Checked = true;
            this.tsmiSaveToClipboard.CheckOnClick = true;
            this.tsmiSaveToClipboard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiSaveToClipboard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiSaveToClipboard.Name = "tsmiSaveToClipboard";
            this.tsmiSaveToClipboard.Size = new System.Drawing.Size(169, 22);
            this.tsmiSaveToClipboard.Text = "Save To Clipboard";
            this.tsmiSaveToClipboard.Click += new System.EventHandler(this.tsmiSaveToClipboard_Click);
            // 
            // tsmiSaveToFile
            // 
            this.tsmiSaveToFile.AutoToolTip = true;
            this.tsmiSaveToFile.CheckOnClick = true;
            this.tsmiSaveToFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiSaveToFile.Name = "tsmiSaveToFile";
            this.tsmiSaveToFile.Size = new System.Drawing.Size(169, 22);
            this.tsmiSaveToFile.Text = "Save To File";
            this.tsmiSaveToFile.Click += new System.EventHandler(this.tsmiSaveToFile_Click);
            // 
            // PictureButton
            // 
            this.Dock = System.Windows.Forms.DockStyle.None;
            this.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssb1});
            this.Stretch = true;
            this.toolStripDropDownMenu1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion InternalMethods
    }
}
