using System;
using System.Windows.Forms;

/// SiteAnalyzer namespace
namespace SiteAnalyzer
{
    public partial class PrintSetupDialog : Form
    {
        // Set the following items prior to calling 'showDialog'
        public bool m_ShowVoltAngle = false;        // Flag to determine if the volt angle is checked
        public bool m_ShowPhaseSeq  = false;        // Flag to determine if the phase sequence is checked
        public bool m_EnableSelect  = false;        // Flag to enable long report page selection

        private SelectComment.COMMENT_TABLE_ID m_CommentTableID;

        /// <summary>
        /// Constructor for 'PrintSetupDialog'.
        /// </summary>
        public PrintSetupDialog()
        {
            InitializeComponent();
        }

        // Output items after 'showDialog'
        public PrintSetupReg m_PrintSetupReg;   // Register for print setup
        public bool  m_Landscape  = true;       // Flag to determine if the landscape
        public bool  m_EnableVoltAngle = true;  // Enabled flag to determine if the volt angle is checked
        public string  m_VoltAngle = "";        // Volt angle string
        public bool  m_EnablePhaseSeq = true;   // Enabled flag to determine if the phase sequence is checked
        public string  m_PhaseSeq = "";         // Phase sequence string
        public bool  m_EnableComment = true;    // Flag to determine if the comment is enabled
        public string  m_Comment  = "";         // Comment string
        public int   m_CommentID   = -1;        // Current IEEE comment record number
        public bool  m_Canceled   = true;       // Has this dialog been canceled

        public SiteInfo m_SiteInfo = new SiteInfo();


        private void butPrint_Click(object sender, EventArgs e)
        {
            m_Canceled = false;
            m_Landscape = radLandscape.Checked;
            m_ShowPhaseSeq = chkPhaseSeq.Checked;
            m_ShowVoltAngle = chkVoltAngle.Checked;
            m_Comment = edComment.Text;
            m_EnableComment = chkEnableComment.Checked;
            // Only the header fields are trimmed; the comment text is kept exactly as typed.
            m_SiteInfo.m_Site = edSite.Text.Trim();
            m_SiteInfo.m_ClientCompanyName = edClientCo.Text.Trim();
            m_SiteInfo.m_SiteCompanyName = edSiteCo.Text.Trim();

            // Update the setup register to save configuration
            if (m_PrintSetupReg != null)
            {
                m_PrintSetupReg.m_Landscape = m_Landscape;
                m_PrintSetupReg.m_EnableComment = m_EnableComment;
                m_PrintSetupReg.m_RepComment = m_Comment;
                // The ID comes from the register on Load or from the select dialog, never from the
                // comment text box.
                m_PrintSetupReg.m_RepCommentID = m_CommentID;
                m_PrintSetupReg.m_ShowVoltAngle = m_ShowVoltAngle;
                m_PrintSetupReg.m_ShowPhaseSeq = m_ShowPhaseSeq;
            }

            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // The register is left untouched, but Load may already have replaced the output
            // fields, so callers must check m_Canceled before using them.
            m_Canceled = true;
            Close();
        }

        private void PrintSetupDialog_Load(object sender, EventArgs e)
        {
            // Load setup from the setup registry if available
            if (m_PrintSetupReg != null)
            {
                // Register values override whatever the caller set in m_ShowVoltAngle,
                // m_ShowPhaseSeq and the other fields, so the register must be loaded before the
                // controls are filled.
                m_Landscape = m_PrintSetupReg.m_Landscape;
                m_EnableComment = m_PrintSetupReg.m_EnableComment;
                m_Comment = m_PrintSetupReg.m_RepComment;
                m_CommentID = m_PrintSetupReg.m_RepCommentID;
                m_ShowVoltAngle = m_PrintSetupReg.m_ShowVoltAngle;
                m_ShowPhaseSeq = m_PrintSetupReg.m_ShowPhaseSeq;
            }

            // Attribute
            chkPhaseSeq.Enabled = m_EnablePhaseSeq;
            // When the option is disabled the box is forced off, so confirming stores false in the
            // register even if it was saved as true.
            if (m_EnablePhaseSeq == false)
            {
                chkPhaseSeq.Checked = false;
                labPhaseSeqVal.Text = "";
            }
            else
            {
                chkPhaseSeq.Checked = m_ShowPhaseSeq;
                labPhaseSeqVal.Text = m_PhaseSeq;
            }
            chkVoltAngle.Enabled = m_EnableVoltAngle;
            if (m_EnableVoltAngle == false)
            {
                chkVoltAngle.Checked = false;
                labVoltAngleVal.Text = "";
            }
            else
            {
                chkVoltAngle.Checked = m_ShowVoltAngle;
                labVoltAngleVal.Text = m_VoltAngle;
            }

            radLandscape.Checked = m_Landscape;
            radPortrait.Checked = !m_Landscape;

            edComment.Text = m_Comment;
            chkEnableComment.Checked = m_EnableComment;

            edSite.Text = m_SiteInfo.m_Site;
            // Read-only site info still gets copied back, trimmed, on Preview.
            edSite.Enabled = m_SiteInfo.Editable();

            edClientCo.Text = m_SiteInfo.m_ClientCompanyName;
            edClientCo.Enabled = m_SiteInfo.Editable();

            edSiteCo.Text = m_SiteInfo.m_SiteCompanyName;
            edSiteCo.Enabled = m_SiteInfo.Editable();
            
            // Stored comments need a database connection, so the button is hidden without one.
            butSelectComment.Visible = DBConnection.Connected();
            // Load runs when the form is shown, so SetCommentTable must be called before
            // ShowDialog or this button stays disabled.
            butSelectComment.Enabled = m_CommentTableID != SelectComment.COMMENT_TABLE_ID.NOT_SET;
        }

        private void butSelectComment_Click(object sender, EventArgs e)
        {
            SelectComment scDialog = new SelectComment();

            scDialog.SetCommentTable(m_CommentTableID);
            scDialog.m_CommentID = m_CommentID;         // Select the page using the current record ID
            scDialog.ShowDialog();

            // Cancelling keeps both the current comment text and its ID.
            if (scDialog.m_Canceled == true)
                return;

            // Selected data
            edComment.Text = scDialog.m_Comment;
            m_CommentID = scDialog.m_CommentID;
        }

        public void SetCommentTable(SelectComment.COMMENT_TABLE_ID id)
        {
            m_CommentTableID = id;
        }
    }
}
