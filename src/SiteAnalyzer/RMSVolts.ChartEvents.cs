/*
 * Handles the RMS volts chart's mouse, keyboard and paint events and keeps its zoom history. A
 * left-button drag records a start time in MouseDown and tracks the far edge in MouseMove while
 * PaintPlotArea draws the outline. MouseUp turns the span into a zoom entry through ZoomSet, then
 * FillChart redraws. ZoomList and ZoomIdx act as a back/forward stack: ZoomSet writes at an index
 * and drops later entries, while the back and forward buttons only move the index. The annotation
 * helper sees each mouse event first, and zoom logic runs only when it declines. RenderChart lays
 * out a separate chart for printing with its own annotations.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    public partial class RMSVolts : Form
    {
        /// <summary>
        /// Puts the text on the hover tooltip and also hands it, with its series, to the annotation
        /// helper so Ctrl+A or a later drop can reuse it. A negative PointIndex means no point is
        /// under the mouse.
        /// </summary>
        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (e.PointIndex >= 0)
            {
                // Without this guard, SeriesList[e.SeriesIndex] below would index into an empty
                // list.
                if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
                {
                    return;
                }

                string tt = GetToolTipString(e.SeriesIndex, e.PointIndex);
                e.TooltipText = tt;
                ChartDataSeries ptr = c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[e.SeriesIndex];
                m_c1Chart1Annot.SetLastToolTip(e, tt, 0, ptr);
            }
        }

        private void c1Chart1_KeyDown(object sender, KeyEventArgs e)
        {
            // The modifier test is an exact match, so Ctrl+Shift+A or Ctrl+Alt+A does not trigger
            // the drop.
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.A))
            {
                if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
                {
                    return;
                }

                Point screenLoc = Cursor.Position;
                // CoordToDataIndex takes chart client coordinates, so the screen cursor position
                // is converted first.
                Point formLoc = c1Chart1.PointToClient(screenLoc);

                int iSeries = 0;
                int iPoint  = 0;
                int iDistance  = 0;

                // Ctrl+A drops a tooltip label at the point under the cursor. The XandYCoord focus
                // picks the nearest point by distance in both directions.
                c1Chart1.ChartGroups[0].CoordToDataIndex(formLoc.X, formLoc.Y, CoordinateFocusEnum.XandYCoord, ref iSeries, ref iPoint, ref iDistance);

                if (iPoint < 0)
                {
                    //iSeries, iPoint = -1 if not over a data point
                    return;
                }

                string tt = GetToolTipString(iSeries, iPoint);
                ChartDataSeries ptr = c1Chart1.ChartGroups[0].ChartData.SeriesList[iSeries];
                m_c1Chart1Annot.SetLastToolTip(0, iPoint, tt, 0, ptr);
                // The label is placed at the cursor position in chart coordinates, not at the data
                // point itself.
                m_c1Chart1Annot.DropTooltip(formLoc.X, formLoc.Y);
            }
        }

        private void c1Chart1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills a horizontal band across the full plot width between two Y data values. The values
        /// are swapped if given in reverse and clamped into the current Y axis range, so the band
        /// stays inside the plot. A band lying wholly above or below the axis clamps both ends to
        /// one limit and draws with zero height.
        /// </summary>
        private void DrawRegion(C1Chart ch, Graphics g, float min, float max, Color c)
        {
            if (min > max)
            {
                float t = min;
                min = max;
                max = t;
            }

            float ymin = (float)ch.ChartArea.AxisY.Min;
            float ymax = (float)ch.ChartArea.AxisY.Max;

            if (min < ymin)
            {
                min = ymin;
            }
            else if (min > ymax)
            {
                min = ymax;
            }
            if (max > ymax)
            {
                max = ymax;
            }
            else if (max < ymin)
            {
                max = ymin;
            }

            int plotX = ch.ChartArea.PlotArea.Location.X;
            int plotY = ch.ChartArea.PlotArea.Location.Y;
            int plotW = ch.ChartArea.PlotArea.Size.Width;
            int plotH = ch.ChartArea.PlotArea.Size.Height;

            float range = ymax - ymin;
            // Distances are measured down from the plot top because pixel Y grows downward. For
            // example, with an axis of 0..200, plotH 400 and a band of 100..150: ymaxDist =
            // 50/200*400 = 100 and yminDist = 100/200*400 = 200, giving a rectangle 100 px tall
            // starting 100 px below the top.
            float ymaxDist = ((ymax - max) / range) * plotH;
            float yminDist = ((ymax - min) / range) * plotH;

            Brush bc = new SolidBrush(c);
            g.FillRectangle(bc, (float)plotX, (float)(plotY+ymaxDist), (float)plotW, (float)(yminDist-ymaxDist));
        }

        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            Pen p;

            // The watermark is drawn first so the region bands and the zoom outline paint over it.
            if (MainForm.m_DispWatermark)
            {
                e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);
            }

            // Region bands are drawn only once the chart holds data.
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count > 0)
            {
                for (int i = 0; i < m_RMSVoltsRegionList.Count; i++)
                {
                    if (m_RMSVoltsRegionList[i].enable)
                    {
                        DrawRegion(c1Chart1, e.Graphics, m_RMSVoltsRegionList[i].ymin, m_RMSVoltsRegionList[i].ymax, Color.FromArgb(m_RMSVoltsRegionList[i].color));
                    }
                }
            }

            // The zoom outline exists only while a left-button drag is in progress.
            if (!m_ZoomActive)
            {
                return;
            }

            p = new Pen(Color.DarkGray);
            p.Width = 2;
            int xmin;

            // The drag may run leftward, so the smaller X becomes the left edge and the width uses
            // Math.Abs to stay non-negative.
            if (m_ZoomStartX < m_ZoomEndX)
            {
                xmin = m_ZoomStartX;
            }
            else
            {
                xmin = m_ZoomEndX;
            }

            // The outline spans the full plot height, marking only a time range.
            Rectangle outline = new Rectangle(xmin, c1Chart1.ChartArea.PlotArea.Location.Y, Math.Abs(m_ZoomStartX - m_ZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p, outline); 
        }

        /// <summary>
        /// Resizes the main window so that panel1 ends up width by height. It adds the main
        /// window's current extra size beyond panel1, plus the scrollable display area beyond the
        /// client area. Scrollbar thickness is taken off when a bar is showing.
        /// </summary>
        private void ResizeWindow(int width, int height)
        {
            int newWidth  = width  + (MainForm.Get().Width  - this.panel1.Size.Width)  + (this.DisplayRectangle.Size.Width  - this.ClientRectangle.Size.Width);
            int newHeight = height + (MainForm.Get().Height - this.panel1.Size.Height) + (this.DisplayRectangle.Size.Height - this.ClientRectangle.Size.Height);

            if (this.VerticalScroll.Visible)
            {
                newWidth -= SystemInformation.VerticalScrollBarWidth;
            }
            if (this.HorizontalScroll.Visible)
            {
                newHeight -= SystemInformation.HorizontalScrollBarHeight;
            }

            // Leaving the maximized state lets the new Size take effect.
            MainForm.Get().WindowState = FormWindowState.Normal;
            MainForm.Get().Size = new Size(newWidth, newHeight);
        }

        private void butResetZoom_Click(object sender, EventArgs e)
        {
            // Index 0 with the widest DateTime range cuts the history back to one entry, which
            // disables back, forward and reset.
            ZoomSet(0, DateTime.MinValue, DateTime.MaxValue);
            FillChart();
        }

        /// <summary>
        /// The dialog receives ResizeChart as its redraw callback, so size changes made in it apply
        /// while it is open.
        /// </summary>
        void Size_Click(Object sender, EventArgs e)
        {
            ChartSizeDialog d = new ChartSizeDialog();

            d.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            d.m_RedrawChartFunc = new RedrawChart(this.ResizeChart);
            d.ShowDialog();

            // MouseDown appends these menu items each time the annotation helper accepts a press,
            // so they are cleared after use to keep them from piling up.
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }
        void FullScreen_Click(Object sender, EventArgs e)
        {
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        /// <summary>
        /// Called back from the size dialog; a chosen size replaces full-size mode.
        /// </summary>
        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }

        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            int leftEdge, rightEdge;
            double dts, dte;

            // The annotation helper gets the press first. When it accepts, the context menu offers
            // Regions and Chart Size, plus Full Size only when not already full size.
            if ((m_c1Chart1Annot.Annot_MouseDown(e)) == true)
            {
                contextMenuStrip1.Items.Add("Regions", null, new System.EventHandler(this.Regions_Click));
                contextMenuStrip1.Items.Add("Chart Size", null, new System.EventHandler(this.Size_Click));
                if (MainForm.m_ChartSizeFull == false)
                {
                    contextMenuStrip1.Items.Add("Full Size", null, new System.EventHandler(this.FullScreen_Click));
                }
                return;
            }
            else if ((e.Button == MouseButtons.Right) && (m_YAxisRangeMenu.MouseDown(sender, e) == true))
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
                {
                    return;
                }
                if (c1Chart1.ChartArea.PlotArea.Size.Width < 0)
                {
                    return;
                }
                // The edges are widened by one pixel on each side. The press X is clamped into
                // them, so a press just outside the plot still maps to an edge time.
                leftEdge = c1Chart1.ChartArea.PlotArea.Location.X - 1;
                rightEdge = leftEdge + c1Chart1.ChartArea.PlotArea.Size.Width + 1;

                dts = 0;
                dte = 0;

                int localX = e.X;
                if (localX < leftEdge)
                {
                    localX = leftEdge;
                }
                if (localX > rightEdge)
                {
                    localX = rightEdge;
                }

                // Only the X data value is used; it is an OLE Automation date because the X axis
                // is time. The drag starts only if the conversion succeeds.
                if (c1Chart1.ChartGroups[0].CoordToDataCoord(localX, 0, ref dts, ref dte) == true)
                {
                    m_ZoomStartt = DateTime.FromOADate(dts);
                    m_ZoomActive = true;
                    // Start and end share one pixel, so the outline begins with zero width.
                    m_ZoomStartX = localX;
                    m_ZoomEndX = localX;
                }
            }
        }

        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            // While the annotation helper is handling a drag, zoom tracking and cursor changes are
            // skipped.
            if (m_c1Chart1Annot.Annot_MouseMove(e) == true)
            {
                return;
            }
            else if (m_ZoomActive == true)
            {
                // If the left button is no longer down, the drag ended without a MouseUp on the
                // chart, so it is cancelled.
                if (e.Button != MouseButtons.Left)
                {
                    m_ZoomActive = false;
                }
                else
                {
                    int leftEdge, rightEdge;

                    // Unlike MouseDown, these edges are not widened, so the outline never extends
                    // past the plot.
                    leftEdge = c1Chart1.ChartArea.PlotArea.Location.X;
                    rightEdge = leftEdge + c1Chart1.ChartArea.PlotArea.Size.Width;

                    if (e.X < leftEdge)
                    {
                        m_ZoomEndX = leftEdge;
                    }
                    else if (e.X > rightEdge)
                    {
                        m_ZoomEndX = rightEdge;
                    }
                    else
                    {
                        m_ZoomEndX = e.X;
                    }

                    // Invalidating triggers PaintPlotArea, which redraws the outline at the new
                    // end X.
                    this.c1Chart1.Invalidate();
                }
            }
            else
            {
                Cursor cc = this.Cursor;
                if (m_c1Chart1Annot.AnnotCursor(e, ref cc) == true)
                {
                    this.Cursor = cc;
                }
            }
        }

        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            int leftEdge, rightEdge;
            double dt = 0;

            if (m_c1Chart1Annot.Annot_MouseUp(e) == true)
            {
                return;
            }
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }

            if (!m_ZoomActive)
            {
               return;
            }

            // The flag is cleared before the conversion so that any early return below still ends
            // the drag.
            m_ZoomActive = false;

            leftEdge = c1Chart1.ChartArea.PlotArea.Location.X - 1;
            rightEdge = leftEdge + c1Chart1.ChartArea.PlotArea.Size.Width + 1;

            double dtend = 0;

            int localX = e.X;
            if (localX < leftEdge)
            {
                localX = leftEdge;
            }
            if (localX > rightEdge)
            {
                localX = rightEdge;
            }

            if (c1Chart1.ChartGroups[0].CoordToDataCoord(localX, 0, ref dt, ref dtend) == false)
            {
                return;
            }

            DateTime dts = m_ZoomStartt;
            DateTime dte = DateTime.FromOADate(dt);
            // Swapping makes a right-to-left drag yield the same range as a left-to-right one.
            if (dts >= dte)
            {
                DateTime dtx = dts;
                dts = dte;
                dte = dtx;
            }

            TimeSpan ts = new TimeSpan(0);

            ts = dte.Subtract(dts);
            // A drag must span more than five log intervals to zoom. With m_LogInterval at 60, the
            // span must exceed 300 seconds; shorter drags only refresh the chart.
            if (Math.Abs(ts.TotalSeconds) / m_LogInterval > 5)
            {
                // The widened edges can map slightly past the axis, so the range is clamped back
                // to the axis limits.
                if (dts < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min))
                {
                    dts = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
                }
                if (dte > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max))
                {
                    dte = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);
                }

                // ZoomSet at the next index pushes the new range and discards any forward history.
                ZoomIdx++;
                ZoomSet(ZoomIdx, dts, dte);
            }

            // Runs on every drag end, so the outline disappears even when no zoom was made.
            FillChart();
        }

        private void RMSVolts_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void RMSVolts_Resize(object sender, EventArgs e)
        {
            // Invalidate(true) repaints child controls too, and the form's Paint handler then
            // calls DrawForm.
            this.Invalidate(true);
        }

        private void RMSVolts_Scroll(object sender, ScrollEventArgs e)
        {
            this.Invalidate(true);
        }
        private void RMSVolts_Paint(object sender, PaintEventArgs e)
        {
            DrawForm();
        }

        private void RefreshZoomButtons()
        {
            // For example, with three entries at index 1, back and forward are both enabled. Reset
            // is enabled whenever more than the base entry exists.
            butZoomForward.Enabled = (ZoomIdx < ZoomList.Count - 1);
            butResetZoom.Enabled = ZoomList.Count > 1;
            butZoomBack.Enabled = (ZoomIdx > 0);
        }

        /// <summary>
        /// Writes a range at idx and makes it current. An index at or past the end appends;
        /// otherwise the entry is overwritten and every later entry is removed. For example, with
        /// [A,B,C] at index 0, a new zoom at index 1 overwrites B and removes C.
        /// </summary>
        private void ZoomSet(int idx, DateTime dtstart, DateTime dtend)
        {
            ZoomIdx = idx;
            if (ZoomIdx >= ZoomList.Count)
            {
                ZoomLoc didx = new ZoomLoc();
                didx.start = dtstart;
                didx.end = dtend;
                ZoomList.Add(didx);
            }
            else
            {
                ZoomList[ZoomIdx].start = dtstart;
                ZoomList[ZoomIdx].end = dtend;
                int count = ZoomList.Count - ZoomIdx - 1;
                if (count > 0)
                {
                    ZoomList.RemoveRange(ZoomIdx + 1, count);
                }
            }
            m_ZoomStart = dtstart;
            m_ZoomEnd = dtend;

            RefreshZoomButtons();
        }

        private void butZoomBack_Click(object sender, EventArgs e)
        {
            if (ZoomIdx == 0)
            {
                return;
            }

            ZoomIdx--;
            // "Full Range" restores the stored entry unchanged. A selected single day instead
            // reuses the entry's time of day and length on that date.
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime dt = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan tspan = new TimeSpan(24, 0, 0);
                // The unbounded entry has no usable length, so a full 24 hours is kept. Its
                // start's time of day is midnight, so it covers the whole selected day.
                if ((ZoomList[ZoomIdx].start != DateTime.MinValue) && (ZoomList[ZoomIdx].end != DateTime.MaxValue))
                {
                    tspan = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
                }
                // For example, a stored entry of 08:00–14:00 on another day becomes 08:00–14:00 on
                // the selected date.
                m_ZoomStart = dt.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(tspan);
            }

            RefreshZoomButtons();
            FillChart();
        }

        private void butZoomForward_Click(object sender, EventArgs e)
        {
            if (ZoomIdx + 1 >= ZoomList.Count)
            {
                return;
            }

            ZoomIdx++;
            // Same mapping as butZoomBack_Click, applied one step forward.
            if (Convert.ToString(listBox1.SelectedItem) == "Full Range")
            {
                m_ZoomStart = ZoomList[ZoomIdx].start;
                m_ZoomEnd = ZoomList[ZoomIdx].end;
            }
            else
            {
                DateTime dt = Convert.ToDateTime(listBox1.SelectedItem).Date;
                TimeSpan tspan = new TimeSpan(24, 0, 0);
                if ((ZoomList[ZoomIdx].start != DateTime.MinValue) && (ZoomList[ZoomIdx].end != DateTime.MaxValue))
                {
                    tspan = ZoomList[ZoomIdx].end.Subtract(ZoomList[ZoomIdx].start);
                }
                m_ZoomStart = dt.Add(ZoomList[ZoomIdx].start.TimeOfDay);
                m_ZoomEnd = m_ZoomStart.Add(tspan);
            }

            RefreshZoomButtons();
            FillChart();
        }

        void butCapture_Click(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            Bitmap bm;
            Rectangle r = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);

            // The bitmap matches panel1's size and has an alpha channel; the panel is drawn at its
            // origin.
            bm = new Bitmap(r.Width, r.Height, PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, bm, new System.Drawing.Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(bm, e.SavingType);
        }

        /// <summary>
        /// Public entry point for setting a range from outside the drag. It fills the form first if
        /// it has not been filled yet, because ZoomSet and FillChart rely on that state.
        /// </summary>
        public void ZoomAdd(DateTime dtStart, DateTime dtEnd)
        {
            if (m_FormFilled == false)
            {
                FillForm();
            }

            // A request equal to the current range is ignored, so repeated calls add no duplicate
            // history entries.
            if ((m_ZoomStart == dtStart) && (m_ZoomEnd == dtEnd))
            {
                return;
            }

            ZoomIdx++;
            this.ZoomSet(ZoomIdx, dtStart, dtEnd);
            FillChart();
        }

        private void butSetZoom_Click(object sender, EventArgs e)
        {
            DateTime dtz1 = dtZoomStart.Value;
            DateTime dtz2 = dtZoomEnd.Value;

            // Only a strictly later start is rejected, so equal start and end times pass through
            // to ZoomAdd.
            if (dtz1 > dtz2)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }
            ZoomAdd(dtz1, dtz2);
        }

        private void butSetAll_Click(object sender, EventArgs e)
        {
            DateTime dtz1 = dtZoomStart.Value;
            DateTime dtz2 = dtZoomEnd.Value;

            if (dtz1 > dtz2)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }

            // The range goes to the main form's ZoomSetAll instead of this chart's own history.
            MainForm.Get().ZoomSetAll(dtz1, dtz2);
        }
        private void labMinPeak_Click(object sender, EventArgs e)
        {

        }

        private void chkMinRMS_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox states decide which series FillChart draws, so each toggle rebuilds the
            // chart.
            FillChart();
        }

        private void chkMaxRMS_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        private void chKAvgRMS_CheckedChanged(object sender, EventArgs e)
        {
            FillChart();
        }

        /// <summary>
        /// Lets the main form push the save type in, while butCapture_SaveTypeChanged reports a
        /// change made here back out.
        /// </summary>
        public void SetPicSaveType(CalreRen.PictureButton.SaveType pt)
        {
            this.butCapture.SavingType = pt;
        }

        private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e)
        {
            MainForm.Get().SetPicSaveType(this.butCapture.SavingType);
        }
        
        /// <summary>
        /// Sets up the given chart for printing at wd by ht pixels. A single-channel configuration
        /// is filled by FillChart and, except for channels 12, 13 and 14, gets a title header with
        /// the chart area moved down to 32. Multi-channel configurations go through FillMultiChart.
        /// </summary>
        private void RenderChart(C1Chart ch1, ChartCfg chartcfg, double wd, double ht)
        {
            int pad = 0;
            int i, n, j, k, nm;

            C1Chart ch = ch1;
            ch.Size = new Size((int)wd, (int)ht);
            ch.Margin = new Padding(2);

            ch.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            ch.ChartArea.Location = new Point(5, 5);

            ch.Legend.Visible = true;
            ch.Legend.Compass = CompassEnum.South;
            ch.Legend.Orientation = LegendOrientationEnum.Auto;

            ch.BackColor = Color.White;
            ch.ChartArea.AxisY.GridMajor.Visible = true;
            ch.ChartArea.AxisY.GridMajor.Thickness = 1;
            ch.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            ch.ChartArea.AxisX.GridMajor.Visible = true;
            ch.ChartArea.AxisX.GridMajor.Thickness = 1;
            ch.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;

            ch.ChartArea.AxisX.Text = "Time";
            ch.ChartArea.AxisX.AnnotationRotation = -45;
            // Automatic X limits are turned off, so the axis keeps the limits the fill step sets.
            ch.ChartArea.AxisX.AutoMin = false;
            ch.ChartArea.AxisX.AutoMax = false;
            ch.ChartArea.AxisX.AutoOrigin = false;

            Font fs = new Font("Verdana", 8, FontStyle.Regular);

            //  Set the axis text font size within this control, not the control's own Font.Size property.
            ch.ChartArea.AxisX.Font = fs;
            ch.ChartArea.AxisX.ForeColor = Color.Black;
            ch.ChartArea.AxisY.Font = fs;
            ch.ChartArea.AxisY.ForeColor = Color.Black;

            ch.Header.Visible = false;

            //  Adjust the top of the plot area to make room for the header and legend, and the bottom of the plot area to make room for the legend.
            pad = 0;
            if (chartcfg.multichan == false)
            {
                //  Add a header (title) that indicates the volts input channel
                int chan = chartcfg.channellist[0];
                if ((chan != 12) && (chan != 13) && (chan != 14))
                {
                    ch.ChartArea.Location = new Point(5, 32);
                    ch.Header.Visible = true;
                    ch.Header.Text = MainForm.GetVoltChanLabel(chartcfg.channellist[0]);
                    ch.Header.Location = new Point(ch.Header.Location.X, 5);
                    ch.Header.Style.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
                }

                FillChart(ch, chartcfg);
            }
            else
            {
                FillMultiChart(ch, chartcfg);
            }

            //  Adjust the line widths
            n = ch.ChartGroups.Count;
            for (j = 0; j < n; j++)
            {
                nm = ch.ChartGroups[j].ChartData.SeriesList.Count;
                for (k = 0; k < nm; k++)
                {
                    ch.ChartGroups[j].ChartData.SeriesList[k].LineStyle.Thickness = 1;
                }
            }

            // The print annotations are kept in m_PrintAnnot so PrintChart1_Paint can draw them
            // later.
            m_PrintAnnot = new Annotations(ch, true, null, null);
            m_PrintAnnot.SetVertUnit("Volts");
            m_PrintAnnot.Load(AnnotationFile.ChartID.RMSVolts);
            m_PrintAnnot.RefreshLabels(ch);

            //  Make sure all the repaints are completed
            Utils.MyRedraw(ch);

            // The area is sized after the redraw so the header and legend sizes read here are
            // their real rendered sizes.
            ch.BeginUpdate();
            if (ch.Header.Visible)
            {
                pad = ch.Header.Location.Y + ch.Header.Size.Height;
            }
            // For example, chart height 600, legend 40, and a header at Y 5 and 27 tall give pad
            // 32 and an area height of 600 - 40 - 32 - 8 = 520. The legend is then placed directly
            // below the area.
            int tempHt = ch.Size.Height - ch.Legend.Size.Height - pad - 8;
            ch.ChartArea.Size = new Size(ch.Size.Width - 10, tempHt);
            ch.Legend.Location = new Point(ch.Legend.Location.X, ch.ChartArea.Location.Y + ch.ChartArea.Size.Height);

            Utils.CalcYMajorUnit(ch, ch.ChartArea.AxisY);
            Utils.CalcXMajorUnit(ch, ch.ChartArea.AxisX);
            ch.EndUpdate();
        }

        public int RenderReportDays(C1.C1Preview.C1PrintDocument pd, bool blandscape)
        {
            DateTime curtime;
            int n, i;

            // Sets every margin to half an inch and the orientation before starting the document.
            pd.PageLayout.PageSettings.Landscape = blandscape;
            pd.PageLayout.PageSettings.LeftMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.RightMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.TopMargin = new C1.C1Preview.Unit("0.5in");
            pd.PageLayout.PageSettings.BottomMargin = new C1.C1Preview.Unit("0.5in");

            //  Start a new document
            pd.StartDoc();

            curtime = StartDate;
            // The day count is whole days plus one. For example, from day 1 10:00 to day 3 12:00
            // gives TotalDays 2.08, truncated to 2, plus 1 is 3.
            n = (int)((EndDate - curtime).TotalDays) + 1;
            curtime = new DateTime(curtime.Year, curtime.Month, curtime.Day, 0, 0, 0);
            for (i = 0; i < n; i++)
            {
            }

            return 0;
        }

        private void PrintChart1_Paint(object sender, PaintEventArgs e)
        {
            m_PrintAnnot.Annot_PaintPlotArea(m_PrintChart, e.Graphics);
        }

        /// <summary>
        /// Draws the same region bands on the print chart, gated on the on-screen chart having
        /// data.
        /// </summary>
        private void PrintChart_PaintPlotArea(object sender, PaintEventArgs e)
        {
            if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count > 0)
            {
                for (int i = 0; i < m_RMSVoltsRegionList.Count; i++)
                {
                    if (m_RMSVoltsRegionList[i].enable)
                    {
                        DrawRegion(m_PrintChart, e.Graphics, m_RMSVoltsRegionList[i].ymin, m_RMSVoltsRegionList[i].ymax, Color.FromArgb(m_RMSVoltsRegionList[i].color));
                    }
                }
            }
        }
    }
}
