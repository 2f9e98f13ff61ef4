/*
 * Plots up to seven check-sum series against one shared array of x values, lets checkboxes choose
 * which series are shown, and zooms the x axis when the user drags across the plot. The caller
 * must set PtCt and CheckDataVals before FillForm, ResetChart or any checkbox change, because each
 * of these runs FillChart, which rebuilds every series through AddSumToChart. AddSumToChart plots
 * only the index range held in ZoomStartIdx and ZoomEndIdx. The mouse handlers track a drag
 * through m_ZoomActive and turn its pixel ends into that range. PaintPlotArea draws the drag
 * rectangle, and the form's Paint event lays out the controls again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SiteAnalyzer
{
    public partial class CheckData : Form
    {

        /// <summary>
        /// X values shared by every series, one per sample; the index search in c1Chart1_MouseUp
        /// gives a contiguous range only when they ascend.
        /// </summary>
        public double[] PtCt;
        /// <summary>
        /// One row per sum, row sumid-1 for chkSum{sumid}; a row is drawn only when its length
        /// equals PtCt.Length.
        /// </summary>
        public float[][] CheckDataVals;
        /// <summary>
        /// Order matches chkSum1 to chkSum7 and the CheckDataVals rows; the same text fills the
        /// checkbox, the series label and the tooltip.
        /// </summary>
        public static string[] CheckDataLabels = new string[]
        {
            "L1-L2 + L3-L1 + L2-L3",
            "L1-N - L1-G + N-G",
            "L2-N - L2-G + N-G",
            "L3-N - L3-G + N-G",
            "L1-L2 - L1-N + L2-N",
            "L2-L3 - L2-N + L3-N",
            "L3-L1 - L3-N + L1-N"
        };

        /// <summary>
        /// Indexed by sumid-1, so only the first seven colours are reached.
        /// </summary>
        private Color[] SeriesColorTable = new Color[] {Color.Red ,Color.Black ,Color.Blue , 
         Color.DarkKhaki, Color.DarkMagenta, Color.DarkOliveGreen, Color.DarkOrange, Color.DarkOrchid, 
         Color.DarkRed, Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue, Color.DarkTurquoise, Color.GreenYellow, Color.DeepPink };
        /// <summary>
        /// Indexed by position in the chart's series list, not by sum id, because unchecked sums
        /// leave no series; seven slots cover the most that can be added.
        /// </summary>
        private string[] SeriesLabel;
        private float ZoomStart;
        /// <summary>
        /// float.MaxValue marks "no zoom", which makes AddSumToChart use the whole PtCt range.
        /// </summary>
        private float ZoomEnd = float.MaxValue;
        /// <summary>
        /// Start index is inclusive and end index exclusive when AddSumToChart slices the data.
        /// </summary>
        private int ZoomStartIdx;
        private int ZoomEndIdx;
        /// <summary>
        /// True only between a left press that maps to a data coordinate and the following mouse
        /// release.
        /// </summary>
        private bool m_ZoomActive = false;
        private int m_ZoomStartX = 0;
        private int m_ZoomEndX = 0;

        private void UpdateDataView()
        {

        }
        public CheckData()
        {
           
            InitializeComponent();
            chkSum1.Text = CheckDataLabels[0];
            chkSum2.Text = CheckDataLabels[1];
            chkSum3.Text = CheckDataLabels[2];
            chkSum4.Text = CheckDataLabels[3];
            chkSum5.Text = CheckDataLabels[4];
            chkSum6.Text = CheckDataLabels[5];
            chkSum7.Text = CheckDataLabels[6];
            SeriesLabel = new string[7];
        }

        /// <summary>
        /// Example: a 779x550 client area with a 161-wide group box gives a chart of 779-161-36 =
        /// 582 by 550-74 = 476.
        /// </summary>
        private void DrawForm()
        {
           
            Rectangle r = this.DisplayRectangle;
            
            Rectangle cr = this.ClientRectangle;
            // horizontal top
            c1Chart1.Location = new Point(r.X + 12, r.Top + 62);
            // horizontal bottom
            int ch = cr.Height - 62 - 12;
            // Minimum chart size; below it the AutoScroll form scrolls instead of shrinking the
            // chart.
            int minch = 300;
            if (ch < minch)
                ch = minch;
            
            int cw = cr.Width - groupBox1.Width - 12 - 12 - 12;
            if (cw < 400)
                cw = 400;

            c1Chart1.Size = new Size(cw, ch);
            c1Chart1.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            // Centres the title over the chart's width.
            label1.Location = new Point((c1Chart1.Location.X + (c1Chart1.Width - label1.Width) / 2), label1.Location.Y);
            groupBox1.Location = new Point(c1Chart1.Location.X + c1Chart1.Width + 12, c1Chart1.Location.Y);
            butResetZoom.Location = new Point(groupBox1.Location.X, groupBox1.Location.Y + groupBox1.Height + 12);
        }
        /// <summary>
        /// sumid is 1-based, from 1 to 7.
        /// </summary>
        private void AddSumToChart(int sumid)
        {
            // A row whose length differs from PtCt is skipped silently, with no series added.
            if (PtCt.Length != CheckDataVals[sumid - 1].Length)
            {
                return;
            }
            // With no zoom active, the range is reset to cover every sample.
            if (ZoomEnd == float.MaxValue)
            {
                ZoomStartIdx = 0;
                ZoomEndIdx = PtCt.Length;
            }
            // Example: ZoomStartIdx 10 and ZoomEndIdx 25 copy 15 points, indices 10 to 24.
            int n = (ZoomEndIdx - ZoomStartIdx);
            double[] xval = new double[n];
            float[] yval = new float[n];
            int k = ZoomStartIdx;
            for (int i = 0; i < n; i++)
            {
                xval[i] = PtCt[k];
                yval[i] = CheckDataVals[sumid-1][k];
                k++;
            }

            C1.Win.C1Chart.ChartDataSeries s = new C1.Win.C1Chart.ChartDataSeries();
            C1.Win.C1Chart.ChartSymbolStyle ss = new C1.Win.C1Chart.ChartSymbolStyle();
            C1.Win.C1Chart.ChartLineStyle ls = new C1.Win.C1Chart.ChartLineStyle();
            ss.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
            s.SymbolStyle = ss;
            ls.Color = SeriesColorTable[sumid - 1];
            ls.Thickness = 2;
            s.LineStyle = ls;
            s.Label = CheckDataLabels[sumid-1];
            s.Display = C1.Win.C1Chart.SeriesDisplayEnum.Show;
            s.X.CopyDataIn(xval);
            s.Y.CopyDataIn(yval);
            s.LineStyle.MiterLimit = 0f;
            this.c1Chart1.ChartGroups[0].ChartData.SeriesList.Add(s);
            // The new series is last in the list, so Count-1 is its index, which is what the
            // tooltip uses.
            SeriesLabel[this.c1Chart1.ChartGroups[0].ChartData.SeriesList.Count - 1] = CheckDataLabels[sumid-1];
        }

        private void FillChart()
        {
            // Clearing first means each call rebuilds the whole chart from the checkbox states and
            // the current zoom.
            this.c1Chart1.ChartGroups[0].ChartData.SeriesList.RemoveAll();
            if (chkSum1.Checked == true)
            {
                AddSumToChart(1);
            }
            if (chkSum2.Checked == true)
            {
                AddSumToChart(2);
            }
            if (chkSum3.Checked == true)
            {
                AddSumToChart(3);
            }
            
            if (chkSum4.Checked == true)
            {
                AddSumToChart(4);
            }
            
            if (chkSum5.Checked == true)
            {
                AddSumToChart(5);
            }
            
            if (chkSum6.Checked == true)
            {
                AddSumToChart(6);
            }
            
            if (chkSum7.Checked == true)
            {
                AddSumToChart(7);
            }
           
            // Fits the x axis to the first and last plotted samples; ZoomEndIdx-1 is the last
            // index copied.
            if (ZoomEndIdx > 0)
            {
                c1Chart1.ChartArea.AxisX.Min = PtCt[ZoomStartIdx];
                c1Chart1.ChartArea.AxisX.Max = PtCt[ZoomEndIdx-1];
            }
        }
        /// <summary>
        /// Zoom is cleared first so that FillChart, raised by each Checked change from false to
        /// true, plots the full range.
        /// </summary>
        public void ResetChart()
        {

            ResetZoom();
            chkSum1.Checked = true;
            chkSum2.Checked = true;
            chkSum3.Checked = true;
            chkSum4.Checked = true;
            chkSum5.Checked = true;
            chkSum6.Checked = true;
            chkSum7.Checked = true;
        }
        public void NewSite()
        {
        }

        public void FillForm()
        {
            FillChart();
        }

        private void chkSum1_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void chkSum2_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void chkSum3_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void chkSum4_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void chkSum5_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void chkSum6_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void chkSum7_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void CheckData_SizeChanged(object sender, EventArgs e)
        {
        }

        private void CheckData_Load(object sender, EventArgs e)
        {
        }

        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            if (this.c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;
            // A negative width means the plot area has not been laid out yet.
            if (this.c1Chart1.ChartArea.PlotArea.Size.Width < 0)
                return;
            // The press is clamped to the plot's pixel span so the converted value stays on the
            // axis.
            int ax0 = this.c1Chart1.ChartArea.PlotArea.Location.X;
            int axmax = ax0 + this.c1Chart1.ChartArea.PlotArea.Size.Width;
            double dataX = 0, dataY = 0;
            int xpos = e.X;
            if (xpos < ax0)
                xpos = ax0;
            if (xpos > axmax)
                xpos = axmax;
            // Only the x result is used; a failed conversion leaves no drag started.
            if (!this.c1Chart1.ChartGroups[0].CoordToDataCoord(xpos, 0, ref dataX, ref dataY))
                return;
            ZoomStart = (float)dataX;
            m_ZoomActive = true;
            m_ZoomStartX = xpos;
        }

        /// <summary>
        /// Clamps the drag end to the pixel x of the first series' first and last points, then
        /// repaints so PaintPlotArea shows the rectangle.
        /// </summary>
        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_ZoomActive)
                return;
            int ax0 = 0, ax1 = 0;
            int ay0 = 0, ay1 = 0;
            this.c1Chart1.ChartGroups[0].DataIndexToCoord(0, 0, ref ax0, ref ay0);
            this.c1Chart1.ChartGroups[0].DataIndexToCoord(0, this.c1Chart1.ChartGroups[0].ChartData.SeriesList[0].Length - 1, ref ax1, ref ay1);

            if (e.X < ax0)
                m_ZoomEndX = ax0;
            else if (e.X > ax1)
                m_ZoomEndX = ax1;
            else
                m_ZoomEndX = e.X;
            this.c1Chart1.Invalidate();
        }

        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {

            if (!m_ZoomActive)
                return;
            // The drag ends here even when no zoom follows, so the next repaint drops the
            // rectangle.
            m_ZoomActive = false;
            if (this.c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;
            int ax0 = this.c1Chart1.ChartArea.PlotArea.Location.X;
            int axmax = ax0 + this.c1Chart1.ChartArea.PlotArea.Size.Width;
            double dataX = 0, dataY = 0;
            int xpos = e.X;
            if (xpos < ax0)
                xpos = ax0;
            if (xpos > axmax)
                xpos = axmax;
            if (!this.c1Chart1.ChartGroups[0].CoordToDataCoord(xpos, 0, ref dataX, ref dataY))
                return;
            ZoomEnd = (float)dataX;
            // A drag shorter than 0.5 data units counts as a click; the repaint only erases the
            // rectangle.
            if (Math.Abs(ZoomStart - ZoomEnd) < 0.5)
            {
                c1Chart1.Invalidate();
                return;
            }


            // Swapping lets a right-to-left drag zoom the same way as a left-to-right one.
            if (ZoomStart >= ZoomEnd)
            {
                float t = ZoomStart;
                ZoomStart = ZoomEnd;
                ZoomEnd = t;
            }
            // check bounds
            if (ZoomStart < (float)PtCt[0])
                ZoomStart = (float)PtCt[0];
            if (ZoomEnd > (float)PtCt[PtCt.Length - 1])
                ZoomEnd = (float)PtCt[PtCt.Length - 1];

            // update indexes
            ZoomStartIdx = 0;
            // ZoomStartIdx ends as the last sample at or below ZoomStart, and ZoomEndIdx as the
            // first at or above ZoomEnd. Example: PtCt {0,1,2,3,4}, start 1.3, end 2.6 give 1 and
            // 3, so indices 1 and 2 are plotted.
            ZoomEndIdx = int.MaxValue;
            for (int i = 0; i < PtCt.Length; i++)
            {
                if (PtCt[i] <= ZoomStart)
                    ZoomStartIdx = i;
                if (PtCt[i] >= ZoomEnd)
                {
                    ZoomEndIdx = i;
                    break;
                }
            }
            FillChart();
        }

        /// <summary>
        /// Only the values change; the caller must run FillChart, where AddSumToChart resets the
        /// indexes to the full range.
        /// </summary>
        public void ResetZoom()
        {
            ZoomStart = 0.0f;
            ZoomEnd = float.MaxValue;
        }
        private void butResetZoom_Click(object sender, EventArgs e)
        {
            ResetZoom();
            FillChart();
        }

        /// <summary>
        /// A negative point index means the pointer is on no data point, so no text is set.
        /// </summary>
        private void c1Chart1_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e)
        {
            if (e.PointIndex < 0)
                return;
            // SeriesIndex matches the slot written by AddSumToChart.
            e.TooltipText = SeriesLabel[e.SeriesIndex];
        }

        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {

            // The watermark is drawn first so the drag rectangle appears on top of it.
            if (MainForm.m_DispWatermark)
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

            if (!m_ZoomActive)
                return;
            Pen pen = new Pen(Color.DarkGray);
            pen.Width = 2;
            int x1;
            if (m_ZoomStartX < m_ZoomEndX)
                x1 = m_ZoomStartX;
            else
                x1 = m_ZoomEndX;
            // The rectangle spans the full plot height between the two drag x positions, whichever
            // is smaller.
            Rectangle rect = new Rectangle(x1, c1Chart1.ChartArea.PlotArea.Location.Y, Math.Abs(m_ZoomStartX - m_ZoomEndX),
                c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(pen, rect);
        }

        /// <summary>
        /// Layout is recomputed on every paint; the Resize, Scroll and VisibleChanged handlers
        /// invalidate the form to trigger it.
        /// </summary>
        private void CheckData_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void CheckData_Resize(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        private void CheckData_Scroll(object sender, ScrollEventArgs e)
        {
            this.Invalidate(true);
        }

        private void CheckData_VisibleChanged(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

    }
}
