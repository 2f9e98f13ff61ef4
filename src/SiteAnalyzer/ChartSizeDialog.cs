/*
 * Edits a ChartSizeDef in place and calls m_RedrawChartFunc after each accepted change so the
 * caller can redraw its chart. Orientation, charts-per-page, scaling and margin changes all go
 * through ComputeSize. It takes the page size less the margins, scales it, splits the height among
 * the charts, then writes inches, pixels and both size boxes. Typing into the size boxes only
 * range-checks and stores the inch value. m_RedrawChartFunc must be set before the form loads,
 * because Load and every accepted edit invoke it without a check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	/// <summary>
	/// Redraws the calling view's chart at the size the dialog holds.
	/// </summary>
	public delegate void RedrawChart();

	public class ChartSizeDialog : Form
	{
		private Label labTitle;
		private ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private Button butOK;
		private ComboBox cmbOrientation;
		private Label labOrientation;
		private ComboBox cmbNumCharts;
		private Label labNumCharts;
		private TextBox txtHorizSize;
		private TextBox txtVertSize;
		private Label labHoriz;
		private Label labVert;
		private Label labHorizInch;
		private Label labVertInch;
		private GroupBox grpSize;
		private Label labScaling;
		private Label labScalingIn;
		private TextBox txtTopMargin;
		private Label labTopMargin;
		private Label labTopMarginIn;
		private TextBox txtBottomMargin;
		private Label labBottomMargin;
		private Label labBottomMarginIn;
		private TextBox txtLeftMargin;
		private Label labLeftMargin;
		private Label labLeftMarginIn;
		private TextBox txtRightMargin;
		private Label labRightMargin;
		private Label labRightMarginIn;
		private GroupBox grpMargins;

		private const float HORIZ_SIZE_MIN = 3f;
		private const float HORIZ_SIZE_MAX = 20f;
		private const float VERT_SIZE_MIN = 3f;
		private const float VERT_SIZE_MAX = 20f;

		/// <summary>
		/// Public so the caller can supply its own definition before showing the dialog; every edit
		/// is written straight into it.
		/// </summary>
		public ChartSizeDef m_ChartSizeDef = new ChartSizeDef();
		public RedrawChart m_RedrawChartFunc;
		/// <summary>
		/// True only while Load fills the controls, so the orientation and charts-per-page handlers
		/// store their value without recomputing.
		/// </summary>
		private bool m_Loading;
		private ComboBox cmbScaling;

		public ChartSizeDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void ShowMore(bool more)
		{
		}

		private void ChartSizeDialog_Load(object sender, EventArgs e)
		{
			m_Loading = true;
			txtHorizSize.Text = m_ChartSizeDef.m_HorizSize.ToString("0.00");
			txtVertSize.Text = m_ChartSizeDef.m_VertSize.ToString("0.00");
			cmbOrientation.SelectedIndex = m_ChartSizeDef.m_OrientationIdx;
			// Item index is the count minus one, so 1 chart selects index 0 ("1").
			cmbNumCharts.SelectedIndex = m_ChartSizeDef.m_ChartsPerPage - 1;
			// Maps percent to item index. 100 gives 1/25 = 0.04, truncated to 0; 150 gives 51/25 =
			// 2.04, truncated to 2. Subtracting 99 keeps each result just above a whole number.
			cmbScaling.SelectedIndex = (int) ((m_ChartSizeDef.m_Scaling - 99) / 25);
			txtTopMargin.Text = m_ChartSizeDef.m_MarginTop.ToString("0.00");
			txtBottomMargin.Text = m_ChartSizeDef.m_MarginBottom.ToString("0.00");
			txtLeftMargin.Text = m_ChartSizeDef.m_MarginLeft.ToString("0.00");
			txtRightMargin.Text = m_ChartSizeDef.m_MarginRight.ToString("0.00");


			m_Loading = false;
			// A zero in either dimension makes the dialog derive both sizes from the page
			// settings; nonzero stored sizes are kept as they are.
			if (m_ChartSizeDef.m_HorizSize == 0 || m_ChartSizeDef.m_VertSize == 0)
				ComputeSize();

			// Runs even if ComputeSize has just redrawn.
			m_RedrawChartFunc();
		}


		/// <summary>
		/// Rounds at 96 pixels per inch, then removes a 4-pixel border scaled by m_Scaling. For
		/// example, 6.5 in gives 624 px, which becomes 620 at 100% and 616 at 200%.
		/// </summary>
		public static void InchToPixels(float horiz, float vert, ChartSizeDef chartdef, ref int horizpix,
			ref int vertpix)
		{
			horizpix = (int) (horiz * 96.0f + 0.5f);
			vertpix = (int) (vert * 96.0f + 0.5f);

			// subtract the normal 3D raised border for the display window
			horizpix = horizpix - (int) (4f * (chartdef.m_Scaling / 100.0f) + 0.5f);
			vertpix = vertpix - (int) (4f * (chartdef.m_Scaling / 100.0f) + 0.5f);
		}

		/// <summary>
		/// Example: portrait 8.5 x 11 with 1 in margins at 100% and 2 charts gives 6.5 x 4.5.
		/// Landscape gives 9 x 6.5 split to 3.25. With 4 portrait charts, 9 / 4 = 2.25 is raised to
		/// 3.
		/// </summary>
		private void ComputeSize()
		{
			float horiz = m_ChartSizeDef.m_PageSizeHoriz;
			float vert = m_ChartSizeDef.m_pageSizeVert;

			// Index 1 is the "Landscape" item in cmbOrientation.
			if (m_ChartSizeDef.m_OrientationIdx == 1)
			{
				float tmp = horiz;
				horiz = vert;
				vert = tmp;
			}

			// Remove the margins to determine the available area
			horiz = horiz - m_ChartSizeDef.m_MarginLeft - m_ChartSizeDef.m_MarginRight;
			vert = vert - m_ChartSizeDef.m_MarginTop - m_ChartSizeDef.m_MarginBottom;

			// Apply the scaling factor if the printed output (other than 100%)
			horiz *= m_ChartSizeDef.m_Scaling / 100.0f;
			vert *= m_ChartSizeDef.m_Scaling / 100.0f;

			// Determine the size for each chart 
			vert = vert / m_ChartSizeDef.m_ChartsPerPage;

			// Verify that the chart is at least the minimal size, 3"
			if (vert < VERT_SIZE_MIN)
			{
				vert = VERT_SIZE_MIN;
			}



			m_ChartSizeDef.m_HorizSize = horiz;
			m_ChartSizeDef.m_VertSize = vert;

			// The pixel results go by ref straight into the definition's own fields.
			InchToPixels(horiz, vert, m_ChartSizeDef, ref m_ChartSizeDef.m_HorizSizePixels,
				ref m_ChartSizeDef.m_VertSizePixels);

			txtHorizSize.Text = m_ChartSizeDef.m_HorizSize.ToString("0.00");
			txtVertSize.Text = m_ChartSizeDef.m_VertSize.ToString("0.00");
			m_RedrawChartFunc();
		}

		private void ShowInvaldHorizSize()
		{
			MessageBox.Show("Not a valid value.\nThe Horizontal Size must be between " + HORIZ_SIZE_MIN.ToString("0.00") +
			                " and " + HORIZ_SIZE_MAX.ToString("0.00"), "Invalid Horiz Size Value",
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Blank text leaves the stored value alone. Out-of-range or unparsable text shows a
		/// message, refocuses the box and stores nothing. Only the inch value is stored; the pixel
		/// fields keep their values from the last ComputeSize.
		/// </summary>
		private void txtHorizSize_Leave(object sender, EventArgs e)
		{
			if (txtHorizSize.Text.Trim() != "")
			{
				try
				{
					// Convert.ToSingle parses with the current culture.
					float horiz = Convert.ToSingle(txtHorizSize.Text);
					if (horiz < HORIZ_SIZE_MIN || horiz > HORIZ_SIZE_MAX)
					{
						ShowInvaldHorizSize();
						txtHorizSize.Focus();
						return;
					}

					m_ChartSizeDef.m_HorizSize = horiz;
					m_RedrawChartFunc();
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
					ShowInvaldHorizSize();
					txtHorizSize.Focus();
				}
			}
		}

		private void ShowInvaldVertSize()
		{
			MessageBox.Show("Not a valid value.\nThe Verticle Size must be between " + VERT_SIZE_MIN.ToString("0.00") +
			                " and " + VERT_SIZE_MAX.ToString("0.00"), "Invalid Horiz Size Value", MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Same rules as the horizontal box, using the VERT_SIZE bounds.
		/// </summary>
		private void txtVertSize_Leave(object sender, EventArgs e)
		{
			if (txtVertSize.Text.Trim() != "")
			{
				try
				{
					float vert = Convert.ToSingle(txtVertSize.Text);
					if (vert < VERT_SIZE_MIN || vert > VERT_SIZE_MAX)
					{
						ShowInvaldVertSize();
						txtVertSize.Focus();
						return;
					}
					m_ChartSizeDef.m_VertSize = vert;
					m_RedrawChartFunc();
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
					ShowInvaldVertSize();
					txtVertSize.Focus();
				}
			}
		}

		/// <summary>
		/// Parses both boxes again with no range check. A parse failure is only written to the
		/// console, and the dialog closes either way.
		/// </summary>
		private void butOK_Click(object sender, EventArgs e)
		{
			if (txtHorizSize.Text.Trim() != "" && txtVertSize.Text.Trim() != "")
			{
				try
				{
					m_ChartSizeDef.m_HorizSize = Convert.ToSingle(txtHorizSize.Text);
					m_ChartSizeDef.m_VertSize = Convert.ToSingle(txtVertSize.Text);
					m_RedrawChartFunc();
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
			}
			Close();
		}

		private void butMore_Click(object sender, EventArgs e)
		{
		}

		private void cmbOrientation_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_ChartSizeDef.m_OrientationIdx = cmbOrientation.SelectedIndex;
			if (!m_Loading)
				ComputeSize();
		}

		private void cmbNumCharts_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// The count comes from the item text, so items "1" to "4" give 1 to 4 charts per
				// page.
				m_ChartSizeDef.m_ChartsPerPage = Convert.ToInt32(cmbNumCharts.Text);
				if (!m_Loading)
					ComputeSize();
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		/// <summary>
		/// Returns 8.5 by 11 for every idx.
		/// </summary>
		private void GetPageSizeFromIdx(int idx, ref float horiz, ref float vert)
		{
			horiz = 8.5f;
			vert = 11.0f;
		}

		private void ShowInvalidMargin()
		{
			MessageBox.Show("Not a valid value.\nMargin must be between 0.1 and 3.0", "Invalid Margin Value",
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Blank text returns true with no change. Values from 0.1 to 3.0 inclusive are accepted
		/// and written through the ref into the definition's margin field. Bad input shows a
		/// message, refocuses the box and returns false.
		/// </summary>
		private bool ValidateMarginValue(TextBox txtbox, ref float marginval)
		{
			if (txtbox.Text.Trim() != "")
			{
				float val = 0f;
				try
				{
					float oldval = marginval;
					val = Convert.ToSingle(txtbox.Text);
					if (val < 0.1f || val > 3.0f)
					{
						txtbox.Focus();
						ShowInvalidMargin();
						return false;
					}
					// Leaving a box unchanged skips the recompute and redraw. A changed value is
					// reformatted, so "1.5" shows as "1.50".
					if (val != oldval)
					{
						marginval = val;
						txtbox.Text = marginval.ToString("0.00");
						ComputeSize();
					}
				}
				catch (Exception ex)
				{
					ShowInvalidMargin();
					Console.WriteLine(ex);
					txtbox.Focus();
					return false;
				}
			}
			return true;
		}

		private void txtTopMargin_Leave(object sender, EventArgs e)
		{
			ValidateMarginValue(txtTopMargin, ref m_ChartSizeDef.m_MarginTop);
		}

		private void txtBottomMargin_Leave(object sender, EventArgs e)
		{
			ValidateMarginValue(txtBottomMargin, ref m_ChartSizeDef.m_MarginBottom);
		}

		private void txtLeftMargin_Leave(object sender, EventArgs e)
		{
			ValidateMarginValue(txtLeftMargin, ref m_ChartSizeDef.m_MarginLeft);
		}

		private void txtRightMargin_Leave(object sender, EventArgs e)
		{
			ValidateMarginValue(txtRightMargin, ref m_ChartSizeDef.m_MarginRight);
		}

		/// <summary>
		/// Maps the index back to a percent, with 0 giving 100 and 4 giving 200. This handler also
		/// fires during Load. The loaded index gives back the same value for those steps, so the
		/// equality check skips a recompute there.
		/// </summary>
		private void cmbScaling_SelectedIndexChanged(object sender, EventArgs e)
		{
			float oldscaling = m_ChartSizeDef.m_Scaling;
			m_ChartSizeDef.m_Scaling = cmbScaling.SelectedIndex * 25 + 100;
			if (m_ChartSizeDef.m_Scaling != oldscaling)
			{
				ComputeSize();
			}
		}

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labTitle = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cmbOrientation = new System.Windows.Forms.ComboBox();
			this.cmbNumCharts = new System.Windows.Forms.ComboBox();
			this.txtTopMargin = new System.Windows.Forms.TextBox();
			this.txtBottomMargin = new System.Windows.Forms.TextBox();
			this.txtLeftMargin = new System.Windows.Forms.TextBox();
			this.cmbScaling = new System.Windows.Forms.ComboBox();
			this.txtRightMargin = new System.Windows.Forms.TextBox();
			this.butOK = new System.Windows.Forms.Button();
			this.labOrientation = new System.Windows.Forms.Label();
			this.labNumCharts = new System.Windows.Forms.Label();
			this.txtHorizSize = new System.Windows.Forms.TextBox();
			this.txtVertSize = new System.Windows.Forms.TextBox();
			this.labHoriz = new System.Windows.Forms.Label();
			this.labVert = new System.Windows.Forms.Label();
			this.labHorizInch = new System.Windows.Forms.Label();
			this.labVertInch = new System.Windows.Forms.Label();
			this.grpSize = new System.Windows.Forms.GroupBox();
			this.labScaling = new System.Windows.Forms.Label();
			this.labScalingIn = new System.Windows.Forms.Label();
			this.labTopMargin = new System.Windows.Forms.Label();
			this.labTopMarginIn = new System.Windows.Forms.Label();
			this.labBottomMargin = new System.Windows.Forms.Label();
			this.labBottomMarginIn = new System.Windows.Forms.Label();
			this.labLeftMargin = new System.Windows.Forms.Label();
			this.labLeftMarginIn = new System.Windows.Forms.Label();
			this.labRightMargin = new System.Windows.Forms.Label();
			this.labRightMarginIn = new System.Windows.Forms.Label();
			this.grpMargins = new System.Windows.Forms.GroupBox();
			this.grpSize.SuspendLayout();
			this.grpMargins.SuspendLayout();
			this.SuspendLayout();
			// 
			// labTitle
			// 
			this.labTitle.AutoSize = true;
			this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labTitle.Location = new System.Drawing.Point(72, 9);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(133, 29);
			this.labTitle.TabIndex = 34;
			this.labTitle.Text = "Chart Size";
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 15000;
			this.toolTip1.InitialDelay = 500;
			this.toolTip1.ReshowDelay = 100;
			this.toolTip1.UseAnimation = false;
			this.toolTip1.UseFading = false;
			// 
			// cmbOrientation
			// 
			this.cmbOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOrientation.FormattingEnabled = true;
			this.cmbOrientation.Items.AddRange(new object[] {
            "Portait",
            "Landscape"});
			this.cmbOrientation.Location = new System.Drawing.Point(147, 65);
			this.cmbOrientation.Name = "cmbOrientation";
			this.cmbOrientation.Size = new System.Drawing.Size(96, 21);
			this.cmbOrientation.TabIndex = 36;
			this.toolTip1.SetToolTip(this.cmbOrientation, "Orientation\r\nLandscape, Portrait\r\nSets the page orientation and recomputes the\r\nhor" +
        "izontal and verticle size based on the settings\r\nin the dialog.");
			this.cmbOrientation.SelectedIndexChanged += new System.EventHandler(this.cmbOrientation_SelectedIndexChanged);
			// 
			// cmbNumCharts
			// 
			this.cmbNumCharts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNumCharts.FormattingEnabled = true;
			this.cmbNumCharts.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
			this.cmbNumCharts.Location = new System.Drawing.Point(147, 113);
			this.cmbNumCharts.Name = "cmbNumCharts";
			this.cmbNumCharts.Size = new System.Drawing.Size(96, 21);
			this.cmbNumCharts.TabIndex = 38;
			this.toolTip1.SetToolTip(this.cmbNumCharts, "Charts/Page\r\n1, 2, 3, 4\r\nSets the number charts to be displayed on\r\nthe page whe" +
        "n computing the horizontal and verticle \r\nsize\r\n");
			this.cmbNumCharts.SelectedIndexChanged += new System.EventHandler(this.cmbNumCharts_SelectedIndexChanged);
			// 
			// txtTopMargin
			// 
			this.txtTopMargin.Location = new System.Drawing.Point(55, 17);
			this.txtTopMargin.Name = "txtTopMargin";
			this.txtTopMargin.Size = new System.Drawing.Size(42, 20);
			this.txtTopMargin.TabIndex = 45;
			this.toolTip1.SetToolTip(this.txtTopMargin, "Top\r\n0.2 - 3.0 in\r\nPage margin area on the top of the printed \r\npage.");
			this.txtTopMargin.Leave += new System.EventHandler(this.txtTopMargin_Leave);
			// 
			// txtBottomMargin
			// 
			this.txtBottomMargin.Location = new System.Drawing.Point(54, 44);
			this.txtBottomMargin.Name = "txtBottomMargin";
			this.txtBottomMargin.Size = new System.Drawing.Size(42, 20);
			this.txtBottomMargin.TabIndex = 48;
			this.toolTip1.SetToolTip(this.txtBottomMargin, "Bottom\r\n0.2 - 3.0 in\r\nPage margin area on the bottom of the \r\nprinted page.");
			this.txtBottomMargin.Leave += new System.EventHandler(this.txtBottomMargin_Leave);
			// 
			// txtLeftMargin
			// 
			this.txtLeftMargin.Location = new System.Drawing.Point(149, 17);
			this.txtLeftMargin.Name = "txtLeftMargin";
			this.txtLeftMargin.Size = new System.Drawing.Size(42, 20);
			this.txtLeftMargin.TabIndex = 51;
			this.toolTip1.SetToolTip(this.txtLeftMargin, "Left\r\n0.2 - 3.0 in\r\nPage margin area on the left side of the \r\nprinted page.");
			this.txtLeftMargin.Leave += new System.EventHandler(this.txtLeftMargin_Leave);
			// 
			// cmbScaling
			// 
			this.cmbScaling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbScaling.FormattingEnabled = true;
			this.cmbScaling.Items.AddRange(new object[] {
            "100",
            "125",
            "150",
            "175",
            "200"});
			this.cmbScaling.Location = new System.Drawing.Point(117, 146);
			this.cmbScaling.Name = "cmbScaling";
			this.cmbScaling.Size = new System.Drawing.Size(44, 21);
			this.cmbScaling.TabIndex = 60;
			this.toolTip1.SetToolTip(this.cmbScaling, "Scaling\r\n100%, 125%, 150%, 175%, 200%\r\nSpecifies the amount that the chart window " +
        "will be increased when printed.\r\nA value of 100 prints the chart as displayed.\r\n");
			this.cmbScaling.SelectedIndexChanged += new System.EventHandler(this.cmbScaling_SelectedIndexChanged);
			// 
			// txtRightMargin
			// 
			this.txtRightMargin.Location = new System.Drawing.Point(149, 45);
			this.txtRightMargin.Name = "txtRightMargin";
			this.txtRightMargin.Size = new System.Drawing.Size(42, 20);
			this.txtRightMargin.TabIndex = 54;
			this.toolTip1.SetToolTip(this.txtRightMargin, "Right\r\n0.2 - 3.0 in\r\nPage margin area on the right side of the \r\nprinted page.");
			this.txtRightMargin.Leave += new System.EventHandler(this.txtRightMargin_Leave);
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(91, 263);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 35;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// labOrientation
			// 
			this.labOrientation.AutoSize = true;
			this.labOrientation.Location = new System.Drawing.Point(150, 47);
			this.labOrientation.Name = "labOrientation";
			this.labOrientation.Size = new System.Drawing.Size(58, 13);
			this.labOrientation.TabIndex = 37;
			this.labOrientation.Text = "Orientation";
			// 
			// labNumCharts
			// 
			this.labNumCharts.AutoSize = true;
			this.labNumCharts.Location = new System.Drawing.Point(150, 95);
			this.labNumCharts.Name = "labNumCharts";
			this.labNumCharts.Size = new System.Drawing.Size(67, 13);
			this.labNumCharts.TabIndex = 39;
			this.labNumCharts.Text = "Charts/Page";
			// 
			// txtHorizSize
			// 
			this.txtHorizSize.Location = new System.Drawing.Point(44, 19);
			this.txtHorizSize.Name = "txtHorizSize";
			this.txtHorizSize.Size = new System.Drawing.Size(45, 20);
			this.txtHorizSize.TabIndex = 40;
			this.txtHorizSize.Text = "Horizontal Size\r\nThe horizontal size, in inches, of the chart\r\nwindow, computed at " +
    "96 dpi.";
			this.toolTip1.SetToolTip(this.txtHorizSize, "Horizontal Size\r\n3.0 - 20.0\r\nThe horizontal size, in inches computed at \r\n96 dpi, o" +
        "f the chart(s) displayed.");
			this.txtHorizSize.Leave += new System.EventHandler(this.txtHorizSize_Leave);
			// 
			// txtVertSize
			// 
			this.txtVertSize.Location = new System.Drawing.Point(44, 46);
			this.txtVertSize.Name = "txtVertSize";
			this.txtVertSize.Size = new System.Drawing.Size(45, 20);
			this.txtVertSize.TabIndex = 41;
			this.txtVertSize.Text = "Vertical Size\r\nThe vertical size, in inches, of the chart\r\nwindow, computed at 96 d" +
    "pi.";
			this.toolTip1.SetToolTip(this.txtVertSize, "Vertical Size\r\n3.0 - 20.0\r\nThe vertical size, in inches computed at \r\n96 dpi, of t" +
        "he chart(s) displayed.\r\n");
			this.txtVertSize.Leave += new System.EventHandler(this.txtVertSize_Leave);
			// 
			// labHoriz
			// 
			this.labHoriz.AutoSize = true;
			this.labHoriz.Location = new System.Drawing.Point(10, 22);
			this.labHoriz.Name = "labHoriz";
			this.labHoriz.Size = new System.Drawing.Size(31, 13);
			this.labHoriz.TabIndex = 42;
			this.labHoriz.Text = "Horiz";
			// 
			// labVert
			// 
			this.labVert.AutoSize = true;
			this.labVert.Location = new System.Drawing.Point(15, 49);
			this.labVert.Name = "labVert";
			this.labVert.Size = new System.Drawing.Size(26, 13);
			this.labVert.TabIndex = 43;
			this.labVert.Text = "Vert";
			// 
			// labHorizInch
			// 
			this.labHorizInch.AutoSize = true;
			this.labHorizInch.Location = new System.Drawing.Point(90, 23);
			this.labHorizInch.Name = "labHorizInch";
			this.labHorizInch.Size = new System.Drawing.Size(15, 13);
			this.labHorizInch.TabIndex = 44;
			this.labHorizInch.Text = "in";
			// 
			// labVertInch
			// 
			this.labVertInch.AutoSize = true;
			this.labVertInch.Location = new System.Drawing.Point(90, 50);
			this.labVertInch.Name = "labVertInch";
			this.labVertInch.Size = new System.Drawing.Size(15, 13);
			this.labVertInch.TabIndex = 45;
			this.labVertInch.Text = "in";
			// 
			// grpSize
			// 
			this.grpSize.Controls.Add(this.labVertInch);
			this.grpSize.Controls.Add(this.labHorizInch);
			this.grpSize.Controls.Add(this.labVert);
			this.grpSize.Controls.Add(this.labHoriz);
			this.grpSize.Controls.Add(this.txtVertSize);
			this.grpSize.Controls.Add(this.txtHorizSize);
			this.grpSize.Location = new System.Drawing.Point(14, 49);
			this.grpSize.Name = "grpSize";
			this.grpSize.Size = new System.Drawing.Size(116, 82);
			this.grpSize.TabIndex = 42;
			this.grpSize.TabStop = false;
			this.grpSize.Text = "Size";
			// 
			// labScaling
			// 
			this.labScaling.AutoSize = true;
			this.labScaling.Location = new System.Drawing.Point(74, 150);
			this.labScaling.Name = "labScaling";
			this.labScaling.Size = new System.Drawing.Size(42, 13);
			this.labScaling.TabIndex = 58;
			this.labScaling.Text = "Scaling";
			// 
			// labScalingIn
			// 
			this.labScalingIn.AutoSize = true;
			this.labScalingIn.Location = new System.Drawing.Point(162, 151);
			this.labScalingIn.Name = "labScalingIn";
			this.labScalingIn.Size = new System.Drawing.Size(15, 13);
			this.labScalingIn.TabIndex = 59;
			this.labScalingIn.Text = "%";
			// 
			// labTopMargin
			// 
			this.labTopMargin.AutoSize = true;
			this.labTopMargin.Location = new System.Drawing.Point(28, 20);
			this.labTopMargin.Name = "labTopMargin";
			this.labTopMargin.Size = new System.Drawing.Size(26, 13);
			this.labTopMargin.TabIndex = 46;
			this.labTopMargin.Text = "Top";
			// 
			// labTopMarginIn
			// 
			this.labTopMarginIn.AutoSize = true;
			this.labTopMarginIn.Location = new System.Drawing.Point(99, 20);
			this.labTopMarginIn.Name = "labTopMarginIn";
			this.labTopMarginIn.Size = new System.Drawing.Size(15, 13);
			this.labTopMarginIn.TabIndex = 47;
			this.labTopMarginIn.Text = "in";
			// 
			// labBottomMargin
			// 
			this.labBottomMargin.AutoSize = true;
			this.labBottomMargin.Location = new System.Drawing.Point(13, 47);
			this.labBottomMargin.Name = "labBottomMargin";
			this.labBottomMargin.Size = new System.Drawing.Size(40, 13);
			this.labBottomMargin.TabIndex = 49;
			this.labBottomMargin.Text = "Bottom";
			// 
			// labBottomMarginIn
			// 
			this.labBottomMarginIn.AutoSize = true;
			this.labBottomMarginIn.Location = new System.Drawing.Point(98, 47);
			this.labBottomMarginIn.Name = "labBottomMarginIn";
			this.labBottomMarginIn.Size = new System.Drawing.Size(15, 13);
			this.labBottomMarginIn.TabIndex = 50;
			this.labBottomMarginIn.Text = "in";
			// 
			// labLeftMargin
			// 
			this.labLeftMargin.AutoSize = true;
			this.labLeftMargin.Location = new System.Drawing.Point(123, 20);
			this.labLeftMargin.Name = "labLeftMargin";
			this.labLeftMargin.Size = new System.Drawing.Size(25, 13);
			this.labLeftMargin.TabIndex = 52;
			this.labLeftMargin.Text = "Left";
			// 
			// labLeftMarginIn
			// 
			this.labLeftMarginIn.AutoSize = true;
			this.labLeftMarginIn.Location = new System.Drawing.Point(193, 20);
			this.labLeftMarginIn.Name = "labLeftMarginIn";
			this.labLeftMarginIn.Size = new System.Drawing.Size(15, 13);
			this.labLeftMarginIn.TabIndex = 53;
			this.labLeftMarginIn.Text = "in";
			// 
			// labRightMargin
			// 
			this.labRightMargin.AutoSize = true;
			this.labRightMargin.Location = new System.Drawing.Point(117, 48);
			this.labRightMargin.Name = "labRightMargin";
			this.labRightMargin.Size = new System.Drawing.Size(32, 13);
			this.labRightMargin.TabIndex = 55;
			this.labRightMargin.Text = "Right";
			// 
			// labRightMarginIn
			// 
			this.labRightMarginIn.AutoSize = true;
			this.labRightMarginIn.Location = new System.Drawing.Point(193, 48);
			this.labRightMarginIn.Name = "labRightMarginIn";
			this.labRightMarginIn.Size = new System.Drawing.Size(15, 13);
			this.labRightMarginIn.TabIndex = 56;
			this.labRightMarginIn.Text = "in";
			// 
			// grpMargins
			// 
			this.grpMargins.Controls.Add(this.labRightMarginIn);
			this.grpMargins.Controls.Add(this.labRightMargin);
			this.grpMargins.Controls.Add(this.txtRightMargin);
			this.grpMargins.Controls.Add(this.labLeftMarginIn);
			this.grpMargins.Controls.Add(this.labLeftMargin);
			this.grpMargins.Controls.Add(this.txtLeftMargin);
			this.grpMargins.Controls.Add(this.labBottomMarginIn);
			this.grpMargins.Controls.Add(this.labBottomMargin);
			this.grpMargins.Controls.Add(this.txtBottomMargin);
			this.grpMargins.Controls.Add(this.labTopMarginIn);
			this.grpMargins.Controls.Add(this.labTopMargin);
			this.grpMargins.Controls.Add(this.txtTopMargin);
			this.grpMargins.Location = new System.Drawing.Point(18, 173);
			this.grpMargins.Name = "grpMargins";
			this.grpMargins.Size = new System.Drawing.Size(221, 75);
			this.grpMargins.TabIndex = 43;
			this.grpMargins.TabStop = false;
			this.grpMargins.Text = "Margins";
			// 
			// ChartSizeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(259, 295);
			this.ControlBox = false;
			this.Controls.Add(this.cmbScaling);
			this.Controls.Add(this.labScalingIn);
			this.Controls.Add(this.labScaling);
			this.Controls.Add(this.grpMargins);
			this.Controls.Add(this.grpSize);
			this.Controls.Add(this.labNumCharts);
			this.Controls.Add(this.cmbNumCharts);
			this.Controls.Add(this.labOrientation);
			this.Controls.Add(this.cmbOrientation);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.labTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChartSizeDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Chart Size";
			this.Load += new System.EventHandler(this.ChartSizeDialog_Load);
			this.grpSize.ResumeLayout(false);
			this.grpSize.PerformLayout();
			this.grpMargins.ResumeLayout(false);
			this.grpMargins.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
