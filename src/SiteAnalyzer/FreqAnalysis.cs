// FreqAnalysis view: the frequency spectrum of the transient waveform that the Transients view
// hands over (its two Freq. buttons). Written for the view that MainForm creates and the first
// commit lacks.
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class FreqAnalysis : Form
    {
        /// <summary>
        /// Remembers the kind of the last waveform, so the spectrum tooltip shows kHz or Hz to
        /// match the axis label.
        /// </summary>
        private bool m_HF = true;

        public FreqAnalysis()
        {
            InitializeComponent();
            // One Font object is shared by the four axes of both charts.
            Font font = new Font("Verdana", 8, FontStyle.Regular);
            c1Chart1.ChartArea.AxisX.Font = font;
            c1Chart1.ChartArea.AxisY.Font = font;
            c1Chart2.ChartArea.AxisX.Font = font;
            c1Chart2.ChartArea.AxisY.Font = font;
            c1Chart1.ChartArea.AxisY.Text = "Volts";
            c1Chart2.ChartArea.AxisY.Text = "Volts Peak";
        }

        /// <summary>
        /// Empties both charts and the info line; axis ranges and titles are left as they were.
        /// </summary>
        public void NewSite()
        {
            c1Chart1.ChartGroups[0].ChartData.SeriesList.RemoveAll();
            c1Chart2.ChartGroups[0].ChartData.SeriesList.RemoveAll();
            labInfo.Text = "";
        }

        /// <summary>
        /// Shows the waveform and its spectrum. yvals are the samples and xvals their times
        /// (microseconds for the HF waveform, milliseconds for the LF one); rate is the sampling
        /// rate in samples per second. The samples are zero-padded to a power of two for the
        /// transform, and each bin is shown as the peak amplitude of its frequency.
        /// </summary>
        public void SetData(float[] yvals, float[] xvals, float rate, bool hf)
        {
            // Set before the empty check, so a call with no samples still switches the tooltip
            // unit but leaves both charts as they were.
            m_HF = hf;
            int len = yvals.Length;
            if (len == 0)
                return;
            // n becomes the smallest power of two not below len, from 2 up to 32768. For example,
            // len 1000 gives 1024 and len 1 gives 2. For len 40000, n stops at 32768 and only the
            // first 32768 samples are copied below.
            uint n = 2;
            while (n < len && n < 32768)
                n *= 2;
            // New arrays are zero-filled, so samples past len pad the transform and the imaginary
            // input is all zero.
            float[] re = new float[n];
            float[] im = new float[n];
            Array.Copy(yvals, re, Math.Min(len, (int)n));
            float[] reout, imout;
            Harmonics.FourierTransform(n, re, im, out reout, out imout, false);

            float fscale = hf ? 1000.0f : 1.0f;     // kHz for the HF waveform, Hz for the LF one
            float[] freqs = new float[n / 2 + 1];
            float[] mags = new float[n / 2 + 1];
            for (int k = 0; k <= n / 2; k++)
            {
                // Bin k lies at k * rate / n. For example, rate 1,000,000 and n 1024 put bin 1 at
                // 976.5625 Hz, shown as about 0.977 kHz; bin n/2 is rate/2.
                freqs[k] = k * rate / n / fscale;
                // Divided by len, the real sample count, not the padded n.
                mags[k] = (float)Math.Sqrt(reout[k] * reout[k] + imout[k] * imout[k]) / len;
                // Bin 0 has no mirrored negative-frequency half and is not doubled.
                if (k > 0)
                    mags[k] *= 2.0f;
            }

            // The waveform chart gets the caller's unpadded samples.
            SetSeries(c1Chart1, xvals, yvals, Color.Blue);
            c1Chart1.ChartArea.AxisX.Text = hf ? "usecs" : "msecs";
            SetSeries(c1Chart2, freqs, mags, Color.Red);
            c1Chart2.ChartArea.AxisX.Text = hf ? "kHz" : "Hz";
            // For example, an HF call with 1000 samples at rate 1,000,000 reads "HF Transient  -
            // 1000 samples at 1000 kHz".
            labInfo.Text = (hf ? "HF Transient" : "LF Transient (fundamental removed)") + "  -  " +
                len.ToString() + " samples at " + (rate / fscale).ToString("0.###") + (hf ? " kHz" : " Hz");
            Visible = true;
            DrawForm();
        }

        /// <summary>
        /// Replaces the chart's only series and fits both axes to the data. yvals is read with
        /// xvals' length, so the two arrays must be the same length.
        /// </summary>
        private void SetSeries(C1Chart ch, float[] xvals, float[] yvals, Color color)
        {
            ch.ChartGroups[0].ChartData.SeriesList.RemoveAll();
            ChartDataSeries cseries = new ChartDataSeries();
            ChartLineStyle lnsty = new ChartLineStyle();
            ChartSymbolStyle sbsty = new ChartSymbolStyle();
            sbsty.Shape = SymbolShapeEnum.None;
            lnsty.Color = color;
            lnsty.Thickness = 1;
            lnsty.Pattern = LinePatternEnum.Solid;
            cseries.LineStyle = lnsty;
            cseries.SymbolStyle = sbsty;
            cseries.X.CopyDataIn(xvals);
            cseries.Y.CopyDataIn(yvals);
            ch.ChartGroups[0].ChartData.SeriesList.Add(cseries);
            float xmin = float.MaxValue, xmax = float.MinValue, ymin = float.MaxValue, ymax = float.MinValue;
            for (int i = 0; i < xvals.Length; i++)
            {
                xmin = Math.Min(xmin, xvals[i]);
                xmax = Math.Max(xmax, xvals[i]);
                ymin = Math.Min(ymin, yvals[i]);
                ymax = Math.Max(ymax, yvals[i]);
            }
            // An empty array or all-equal x values leave the axes, major units and redraw
            // untouched.
            if (xmin >= xmax)
                return;
            // Ten percent of the y span on each side, or 1 when flat. For example, y from 0 to 2
            // gives an axis from -0.2 to 2.2.
            float pad = (ymax > ymin) ? (ymax - ymin) * 0.1f : 1.0f;
            ch.ChartArea.AxisX.SetMinMax(xmin, xmax);
            ch.ChartArea.AxisY.SetMinMax(ymin - pad, ymax + pad);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.MyRedraw(ch);
        }

        /// <summary>
        /// Fills the client area less 12-pixel side and 8-pixel top and bottom margins, at least
        /// 400×400. It is offset by DisplayRectangle so it follows the AutoScroll position; a
        /// 624×456 client gives a 600×440 panel.
        /// </summary>
        private void DrawForm()
        {
            Rectangle rcDisplay = this.DisplayRectangle;
            Rectangle rcClient = this.ClientRectangle;
            int wd = Math.Max(rcClient.Width - 24, 400);
            int ht = Math.Max(rcClient.Height - 16, 400);
            panel1.Location = new Point(rcDisplay.X + 12, rcDisplay.Top + 8);
            panel1.Size = new Size(wd, ht);
            label1.Location = new Point((panel1.Width - label1.Width) / 2, 8);
            labInfo.Location = new Point((panel1.Width - labInfo.Width) / 2, label1.Location.Y + label1.Height + 4);
            int top = labInfo.Location.Y + labInfo.Height + 8;
            // The height under the info line, less 10, is split evenly between the two charts,
            // with a 6-pixel gap between them.
            int charth = (panel1.Height - top - 10) / 2;
            c1Chart1.Location = new Point(0, top);
            c1Chart1.Size = new Size(panel1.Width - 2, charth);
            c1Chart2.Location = new Point(0, top + charth + 6);
            c1Chart2.Size = new Size(panel1.Width - 2, charth);
        }

        /// <summary>
        /// Layout is recomputed on every paint, so the panel and charts always match the current
        /// size.
        /// </summary>
        private void FreqAnalysis_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void FreqAnalysis_Resize(object sender, EventArgs e)
        {
            // Invalidating children as well makes the form repaint, and Paint then runs DrawForm
            // again.
            Invalidate(true);
        }

        private void c1Chart2_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            // PointIndex is negative when the mouse is not over a data point; then no text is set.
            if (e.PointIndex >= 0)
            {
                ChartDataSeries s = c1Chart2.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                e.TooltipText = Convert.ToSingle(s.X[e.PointIndex]).ToString("0.###") + (m_HF ? " kHz" : " Hz") + "\r\n" +
                    Convert.ToSingle(s.Y[e.PointIndex]).ToString("0.000") + " V";
            }
        }
    }
}
