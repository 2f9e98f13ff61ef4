/*
 * Handles zooming, value-band shading, tooltips and printing for the peripheral chart. A mouse-up
 * ends a drag zoom whose start time is held in m_ZoomStartt. It turns the release pixel into a
 * date and pushes a new zoom level through ZoomSet before redrawing with FillChart. The paint
 * handlers draw the watermark, the colour bands configured for the current PERIPH_TYPE (through
 * DrawRegion), and the drag rectangle. RenderReport builds a separate print chart sized from the
 * page, fills it for the current zoom range through RenderChart, and composes the header, chart
 * image, spacer and footer into a C1PrintDocument between StartDoc and EndDoc.
 */
namespace SiteAnalyzer {
  using System;
  using System.Drawing;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.IO;
  using C1.Win.C1Chart;
  using C1.C1Preview;
  using System.Reflection;


  public partial class Periphs : System.Windows.Forms.Form {

    /// <summary>
    /// Annotations get the event first; if they consume it, no zoom is processed.
    /// </summary>
    void c1Chart1_MouseUp(object sender, MouseEventArgs e) {
      if (GetActiveAnnotations().Annot_MouseUp(e))
        return;

      if (!m_ZoomActive)
        return;
      // m_ZoomActive is cleared before the later early returns, so a failed coordinate conversion
      // or an empty chart still ends the drag.
      m_ZoomActive = false;

      if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count == 0)
        return;

      int PlotLeft = c1Chart1.ChartArea.PlotArea.Location.X - 1;
      int PlotWidth = c1Chart1.ChartArea.PlotArea.Size.Width;
      double x, y;
      x = 0.0;
      y = 0.0;

      int mx = e.X;

      // Only the pixel X matters here; y is passed as 0 and ignored. The returned x is an OLE
      // Automation date value because the X axis holds dates, hence FromOADate below.
      bool b = c1Chart1.ChartGroups[0].CoordToDataCoord(mx, 0, ref x, ref y);
      if (!b)
        return;

      DateTime dtstart = m_ZoomStartt;
      DateTime dtend = DateTime.FromOADate(x);

      // Clamping to the axis limits means a release beyond the plot edge zooms to the visible
      // boundary instead of outside the data.
      if (dtend < DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min))
        dtend = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Min);
      else if (dtend > DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max))
        dtend = DateTime.FromOADate(c1Chart1.ChartArea.AxisX.Max);

      // The swap lets right-to-left drags work the same as left-to-right ones.
      if (dtstart >= dtend) {
        DateTime dt = dtstart;
        dtstart = dtend;
        dtend = dt;
      }

      TimeSpan ts = new TimeSpan(0);
      // ts is start minus end, which is negative after the swap, so its magnitude is taken. For
      // example, 10:00:00 to 10:00:15 gives 15 s and is ignored, so a click or tiny drag never
      // adds a zoom level.
      ts = dtstart.Subtract(dtend);
      if (Math.Abs(ts.TotalSeconds) > 20) {
        // ZoomIdx is advanced first so that the new range is stored as the next level.
        ZoomIdx += 1;
        ZoomSet(this.ZoomIdx, dtstart, dtend);
        FillChart();
      }
    }

    /// <summary>
    /// Fills a horizontal band across the full plot width between two Y data values. Both values
    /// are clamped to the Y axis range, so a band partly outside is trimmed and one fully outside
    /// collapses to zero height at the nearer edge.
    /// </summary>
    private void DrawRegion(C1Chart ch, Graphics g, float min, float max, Color c) {
      if (min > max) {
        float temp = min;
        min = max;
        max = temp;
      }

      float dmin = (float)ch.ChartArea.AxisY.Min;
      float dmax = (float)ch.ChartArea.AxisY.Max;

      if (min < dmin)
        min = dmin;
      else if (min > dmax)
        min = dmax;

      if (max > dmax)
        max = dmax;
      else if (max < dmin)
        max = dmin;

      int x, y, w, h;
      x = ch.ChartArea.PlotArea.Location.X;
      y = ch.ChartArea.PlotArea.Location.Y;
      w = ch.ChartArea.PlotArea.Size.Width;
      h = ch.ChartArea.PlotArea.Size.Height;

      // Pixel offsets are measured down from the plot top in proportion to (dmax - value) / range.
      // For an axis of 0..100, h = 200 and a band of 20..60: hy = 80, ly = 160, so a rectangle of
      // height 80 starts 80 px below the plot top.
      float range = dmax - dmin;
      float hy = ((dmax - max) / range) * h;
      float ly = ((dmax - min) / range) * h;

      Brush brush = new SolidBrush(c);
      g.FillRectangle(brush, x, y + hy, w, ly - hy);
    }

    /// <summary>
    /// The drawing order matters: watermark first, then bands, then the zoom rectangle on top.
    /// </summary>
    private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e) {
      if (MainForm.m_DispWatermark)
        e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

      if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count > 0) {

        List<UViewConfigDef.ColorRegion> list = new List<UViewConfigDef.ColorRegion>();

        // Types without a region list (such as HT and DW) keep the empty list, so no bands are
        // drawn.
        if (m_PerType == PERIPH_TYPE.TH)
          list = m_THRegionList;
        else if (m_PerType == PERIPH_TYPE.DC)
          list = m_DCVRegionList;
        else if (m_PerType == PERIPH_TYPE.DA)
          list = m_DCIRegionList;
        else if (m_PerType == PERIPH_TYPE.DU)
          list = m_DustRegionList;
        else if (m_PerType == PERIPH_TYPE.AP)
          list = m_AirPRegionList;

        if (list.Count > 0) {
          for (int i = 0; i < list.Count; ++i) {
            if (list[i].enable)
              DrawRegion(c1Chart1, e.Graphics, list[i].ymin, list[i].ymax, Color.FromArgb(list[i].color));
          }
        }
      }

      if (!m_ZoomActive)
        return;

      // The rubber-band rectangle spans the full plot height between the drag start and end X.
      // xstart takes the smaller of the two so the width stays positive.
      Pen p = new Pen(Color.DarkGray);
      p.Width = 2.0f;
      int xstart;
      if (m_ZoomStartX < m_ZoomEndX)
        xstart = m_ZoomStartX;
      else
        xstart = m_ZoomEndX;


      Rectangle plot =
              new Rectangle(xstart, c1Chart1.ChartArea.PlotArea.Location.Y,
              Math.Abs(m_ZoomStartX - m_ZoomEndX),
              c1Chart1.ChartArea.PlotArea.Size.Height);
      e.Graphics.DrawRectangle(p, plot);
    }

    /// <summary>
    /// Builds a timestamp line, then "label: value" with decimals chosen per type. AP, TH and HT
    /// use one decimal; DC, DA and DW use two; DU uses none. Any other type gets only the
    /// timestamp. It also records the series label in m_LastChanLabel as a side effect.
    /// </summary>
    private string GetToolTipString(int groupidx, int seriesidx, int pointidx) {
      ChartDataSeries ch;

      ch = c1Chart1.ChartGroups.ChartGroupsCollection[groupidx].ChartData.SeriesList[seriesidx];

      // The format gives the abbreviated month, day, two-digit year and 24-hour time to the
      // second.
      string strtt = System.Convert.ToDateTime(ch.X[pointidx]).ToString("MMM dd, yy HH:mm:ss") + "\r\n";
      m_LastChanLabel = ch.Label;
      if (m_PerType == PERIPH_TYPE.AP) {
        float f = ((float)ch.Y[pointidx]);
        strtt = strtt + ch.Label + ": " + f.ToString("0.0");
      } else if (m_PerType == PERIPH_TYPE.DC) {
        float f = ((float)ch.Y[pointidx]);
        strtt = strtt + ch.Label + ": " + f.ToString("0.00");
      } else if (m_PerType == PERIPH_TYPE.DU) {
        float f = ((float)ch.Y[pointidx]);
        strtt = strtt + ch.Label + ": " + f.ToString("0");
      } else if (m_PerType == PERIPH_TYPE.TH) {
        float f = ((float)ch.Y[pointidx]);
        strtt = strtt + ch.Label + ": " + f.ToString("0.0");
      } else if (m_PerType == PERIPH_TYPE.HT) {
        float f = ((float)ch.Y[pointidx]);
        strtt = strtt + ch.Label + ": " + f.ToString("0.0");
      } else if (m_PerType == PERIPH_TYPE.DA) {
        float f = ((float)ch.Y[pointidx]);
        strtt = strtt + ch.Label + ": " + f.ToString("0.00");
      } else if (m_PerType == PERIPH_TYPE.DW) {
        float f = ((float)ch.Y[pointidx]);
        strtt = strtt + ch.Label + ": " + f.ToString("0.00");
      }
      return (strtt);
    }

    private void c1Chart1_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e) {
      string lasttt = "";
      // A negative PointIndex means no point is under the cursor, and the tooltip is then set to
      // empty text.
      if (e.PointIndex >= 0) {
        lasttt = GetToolTipString(e.GroupIndex, e.SeriesIndex, e.PointIndex);
        ChartDataSeries ch = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
        GetActiveAnnotations().SetLastToolTip(e, lasttt, 0, ch);
      }
      e.TooltipText = lasttt;
    }

    private void c1Chart1_KeyDown(object sender, KeyEventArgs e) {
      // Ctrl+A pins a tooltip at the data point nearest the cursor, using the same text as the
      // hover tooltip.
      if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A) {
        if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
          return;

        // Cursor.Position is in screen coordinates, so it is converted to chart client coordinates
        // before the hit test.
        System.Drawing.Point formp = Cursor.Position;
        System.Drawing.Point p = c1Chart1.PointToClient(formp);

        int seriesidx = 0, pointidx = 0, distance = 0;

        // XCoord focus picks the nearest point by X alone within group 0; pointidx comes back
        // negative when nothing matches.
        c1Chart1.ChartGroups[0].CoordToDataIndex(p.X, p.Y, CoordinateFocusEnum.XCoord, ref seriesidx, ref pointidx, ref distance);

        if (pointidx < 0)
          return;

        string strtt = GetToolTipString(0, seriesidx, pointidx);
        ChartDataSeries ch = c1Chart1.ChartGroups[0].ChartData.SeriesList[seriesidx];

        GetActiveAnnotations().SetLastToolTip(0, pointidx, strtt, 0, ch);
        GetActiveAnnotations().DropTooltip(p.X, p.Y);
      }
    }

    /// <summary>
    /// A request equal to the current m_ZoomStart/m_ZoomEnd is ignored, so repeating the same range
    /// does not stack identical zoom levels.
    /// </summary>
    public void ZoomAdd(DateTime dtStart, DateTime dtEnd) {
      if ((this.m_ZoomStart == dtStart) && (this.m_ZoomEnd == dtEnd))
        return;
      ZoomIdx += 1;
      ZoomSet(ZoomIdx, dtStart, dtEnd);
      FillChart();
    }


    private void butSetZoom_Click(object sender, System.EventArgs e) {
      DateTime dt1 = this.dtZoomStart.Value;
      DateTime dt2 = this.dtZoomEnd.Value;

      // Equal start and end times pass this check; only a start after the end is rejected.
      if (dt1 > dt2) {
        System.Windows.Forms.MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
        return;
      }
      ZoomAdd(dt1, dt2);
    }

    private void butSetAll_Click(object sender, System.EventArgs e) {
      DateTime dt1 = this.dtZoomStart.Value;
      DateTime dt2 = this.dtZoomEnd.Value;

      if (dt1 > dt2) {
        System.Windows.Forms.MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
        return;
      }
      // The validated range goes to MainForm.ZoomSetAll instead of being applied only to this
      // form.
      MainForm.Get().ZoomSetAll(dt1, dt2);
    }

    public void SetPicSaveType(CalreRen.PictureButton.SaveType pt) {
      butCapture.SavingType = pt;
    }
    /// <summary>
    /// Keeps MainForm's picture save type in step when the user changes it on this button.
    /// </summary>
    private void butCapture_SaveTypeChanged(object sender, CalreRen.PictureButton.PictureButtonEventArgs e) {
      MainForm.Get().SetPicSaveType(butCapture.SavingType);
    }


    /// <summary>
    /// Prepares the given chart for printing at wd by ht pixels and fills it for the range. Series
    /// thickness is set after FillChart because the fill creates the series. The chart area is then
    /// resized so the legend fits below it.
    /// </summary>
    public void RenderChart(C1.Win.C1Chart.C1Chart ch1, DateTime dtStart, DateTime dtEnd, double wd, double ht, Periphs.HeaderInfo hdr) {
      C1.Win.C1Chart.C1Chart c1ch = ch1;

      c1ch.Size = new Size((int)wd, (int)ht);
      c1ch.Margin = new System.Windows.Forms.Padding(2);
      c1ch.ChartArea.Margins.SetMargins(0, 0, 0, 0);
      c1ch.ChartArea.Location = new Point(5, 5);

      c1ch.Legend.Visible = chkLegend.Checked;
      c1ch.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
      c1ch.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Horizontal;

      c1ch.BackColor = Color.White;
      c1ch.ChartArea.AxisY.GridMajor.Visible = true;
      c1ch.ChartArea.AxisY.GridMajor.Thickness = 1;
      c1ch.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;

      c1ch.ChartArea.AxisX.GridMajor.Visible = true;
      c1ch.ChartArea.AxisX.GridMajor.Thickness = 1;
      c1ch.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;


      c1ch.ChartArea.AxisX.Text = "Time";
      c1ch.ChartArea.AxisX.AnnotationRotation = -45;
      c1ch.ChartArea.AxisX.AutoMin = false;
      c1ch.ChartArea.AxisX.AutoMax = false;
      c1ch.ChartArea.AxisX.AutoOrigin = false;
      c1ch.Header.Visible = false;

      Font fontAxisX = new Font("Verdana", 8, FontStyle.Regular);
      c1ch.ChartArea.AxisX.Font = fontAxisX;
      c1ch.ChartArea.AxisX.ForeColor = Color.Black;
      c1ch.ChartArea.AxisY.Font = fontAxisX;
      c1ch.ChartArea.AxisY.ForeColor = Color.Black;

      FillChart(c1ch, m_PerType, dtStart, dtEnd, hdr);

      {
        int i, j;

        int n = c1ch.ChartGroups.Count;
        for (i = 0; i < n; ++i) {
          int n1 = c1ch.ChartGroups[i].ChartData.SeriesList.Count;
          for (j = 0; j < n1; ++j)
            c1ch.ChartGroups[i].ChartData.SeriesList[j].LineStyle.Thickness = 1;
        }
      }

      GetActiveAnnotations().RefreshLabels(c1ch);

      c1ch.BeginUpdate();
      // The header was hidden above, so chartYPlotStart stays 0. For example, with ht = 500 and a
      // 30 px legend, the chart area is 500 - 8 - 30 = 462 px high.
      int chartYPlotStart = 0;
      if (c1ch.Header.Visible)
        chartYPlotStart = c1ch.Header.Location.Y + c1ch.Header.Size.Height;

      int chartYPlotHeight = c1ch.Size.Height - chartYPlotStart - 8;
      if (chkLegend.Checked)
        chartYPlotHeight = chartYPlotHeight - c1ch.Legend.Size.Height;

      c1ch.ChartArea.Size = new Size(c1ch.Size.Width - 10, chartYPlotHeight);

      c1ch.Legend.Location = new Point(c1ch.Legend.Location.X, c1ch.ChartArea.Location.Y + c1ch.ChartArea.Size.Height);

      if (chkLegend.Checked)
        c1ch.Legend.Location = new Point(c1ch.Legend.Location.X, c1ch.ChartArea.Location.Y + c1ch.ChartArea.Size.Height);

      // Major units are computed only after the final size and axis range are set, inside the
      // BeginUpdate/EndUpdate batch.
      Utils.CalcYMajorUnit(c1ch, c1ch.ChartArea.AxisY);
      Utils.CalcXMajorUnit(c1ch, c1ch.ChartArea.AxisX);
      c1ch.EndUpdate();
    }


    /// <summary>
    /// Draws the annotations onto the print chart so that GetImage includes them.
    /// </summary>
    private void PrintChart_Paint(object sender, PaintEventArgs e) {
      GetActiveAnnotations().Annot_PaintPlotArea(m_PrintChart, e.Graphics);
    }

    /// <summary>
    /// Mirrors the on-screen plot painting for the print chart, without the series-count check and
    /// without the zoom rectangle.
    /// </summary>
    private void PrintChart_PaintPlotArea(object sender, PaintEventArgs e) {
      if (MainForm.m_DispWatermark)
        e.Graphics.DrawImage(MainForm.Get().RxWatermark, e.ClipRectangle);

      List<UViewConfigDef.ColorRegion> list = new List<UViewConfigDef.ColorRegion>();

      if (m_PerType == PERIPH_TYPE.TH)
        list = m_THRegionList;
      else if (m_PerType == PERIPH_TYPE.DC)
        list = m_DCVRegionList;
      else if (m_PerType == PERIPH_TYPE.DA)
        list = m_DCIRegionList;
      else if (m_PerType == PERIPH_TYPE.DU)
        list = m_DustRegionList;
      else if (m_PerType == PERIPH_TYPE.AP)
        list = m_AirPRegionList;

      if (list.Count > 0) {
        for (int i = 0; i < list.Count; ++i) {
          if (list[i].enable)
            DrawRegion(m_PrintChart, e.Graphics, list[i].ymin, list[i].ymax, Color.FromArgb(list[i].color));
        }
      }
    }

    public int RenderReport(C1.C1Preview.C1PrintDocument pd, bool blandscape) {
      pd.PageLayout.PageSettings.Landscape = blandscape;
      pd.PageLayout.PageSettings.LeftMargin = new Unit(0.5, UnitTypeEnum.Inch);
      pd.PageLayout.PageSettings.RightMargin = new Unit(0.5, UnitTypeEnum.Inch);
      pd.PageLayout.PageSettings.TopMargin = new Unit(0.5, UnitTypeEnum.Inch);
      pd.PageLayout.PageSettings.BottomMargin = new Unit(0.5, UnitTypeEnum.Inch);

      pd.StartDoc();
      RenderArea rh1 = new RenderArea();
      rh1.Height = new Unit(1, UnitTypeEnum.Inch);

      RenderArea rh2 = new RenderArea();
      float f = (float)0.25;
      if (m_PrintSetupReg.m_EnableComment)
        f = f + 0.5f;
      rh2.Height = new Unit(f.ToString() + "in");

      // All sizes are converted to points at 96 dpi. fst is the height left for the chart: page
      // height less the margins, header, footer and two 100-pixel allowances. For Letter portrait:
      // 792 - 36 - 36 - 72 - 18 - 75 - 75 = 480 pt.
      const float y = 96.0f;
      double fst = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Point, y)
        - pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Point, y)
        - pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Point, y)
        - rh1.Height.ConvertUnit(UnitTypeEnum.Point, y)
        - rh2.Height.ConvertUnit(UnitTypeEnum.Point, y)
        - new Unit(100, UnitTypeEnum.Pixel).ConvertUnit(UnitTypeEnum.Point, y)
        - new Unit(100, UnitTypeEnum.Pixel).ConvertUnit(UnitTypeEnum.Point, y);
      
      // ysz is the printable width (612 - 72 = 540 pt for Letter portrait) and is passed to
      // RenderChart as the width, with fst as the height.
      double ysz = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Point, y) -
        pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Point, y) -
        pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Point, y);

      HeaderInfo hdr = new HeaderInfo();

      // A fresh chart is created on each call, and its paint handlers are attached before
      // rendering so the captured image contains the bands and annotations.
      m_PrintChart = new C1.Win.C1Chart.C1Chart();
      m_PrintChart.Paint += new System.Windows.Forms.PaintEventHandler(PrintChart_Paint);
      m_PrintChart.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(PrintChart_PaintPlotArea);

      DateTime dtStart, dtEnd;
      dtStart = new DateTime();
      dtEnd = new DateTime();
      // The current zoom range drives both the chart data and the date range printed in the
      // header.
      GetZoomStartEnd(ref dtStart, ref dtEnd);
      RenderChart(m_PrintChart, dtStart, dtEnd, ysz, fst, hdr);

      // Display logo
      Stream mstr = this.GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
      Image im;
      // GDI+ requires the source stream to stay open for an Image created from it, so a Bitmap
      // copy is made before the stream is closed.
      using (Image src = System.Drawing.Image.FromStream(mstr))
        im = new Bitmap(src);

      mstr.Close();
      RenderImage ri = new RenderImage(im);
      ri.Height = new Unit("0.9in");
      rh1.Children.Add(ri);

      RenderText rt = new RenderText(labFormHeading.Text, new Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
      rt.Y = new Unit("0");
      rh1.Children.Add(rt);

      RenderText concat;

      Font fo = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
      // When no site is set, a blank label still carries the name rtsitelabel, because later
      // positions refer to "rtsitelabel.bottom".
      if (MainForm.m_SiteInfo.m_Site == "") {
        RenderText rsitelabel = new RenderText("   ", fo, AlignHorzEnum.Right);
        rsitelabel.Name = "rtsitelabel";
        rsitelabel.Width = new Unit("2in");
        // These Unit strings are layout expressions evaluated by C1Preview against page, self and
        // the previous sibling (prev).
        rsitelabel.X = new Unit("(page.width / 2) - self.width - 0.1in");
        rsitelabel.Y = new Unit("prev.bottom");
        rh1.Children.Add(rsitelabel); 
      } 
      else {
        RenderText rsitelabel = new RenderText("Site:", fo, AlignHorzEnum.Right);
        rsitelabel.Name = "rtsitelabel";
        rsitelabel.Width = new Unit("2in");
        rsitelabel.X = new Unit("(page.width / 2) - self.width - 0.1in");
        rsitelabel.Y = new Unit("prev.bottom");
        rh1.Children.Add(rsitelabel);
        RenderText rsite = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), fo, AlignHorzEnum.Left);
        rsite.Width = new Unit("2.5in");
        rsite.X = new Unit("prev.right + 0.1in");
        rsite.Y = new Unit("prev.top");
        rh1.Children.Add(rsite);
      }

      fo = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);

      // Each visible info line is right-aligned at the page edge on the same row (prev.top) as the
      // element added just before it.
      if (labInfoLine1.Visible) {
        RenderText rline3 = new RenderText(hdr.line1, fo, AlignHorzEnum.Right);
        rline3.Width = new Unit("3.0in");
        rline3.X = new Unit("page.width - self.width");
        rline3.Y = new Unit("prev.top");
        rh1.Children.Add(rline3);
      }

      // When both names exist, the client name sits left of centre and the site company right of
      // it. Otherwise a single centred name, or a blank placeholder, is used. Either branch names
      // it rtclient for the date line below.
      if (MainForm.m_SiteInfo.m_ClientCompanyName != "" &&  MainForm.m_SiteInfo.m_SiteCompanyName != "") {
        RenderText comp = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), fo, AlignHorzEnum.Right);
        comp.Name = "rtclient";
        comp.Width = new Unit("3in");
        comp.X = new Unit("(page.width / 2) - self.width - 0.1in");
        comp.Y = new Unit("rtsitelabel.bottom");
        rh1.Children.Add(comp);
        RenderText comp2 = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), fo, AlignHorzEnum.Left);
        comp2.Width = new Unit("3in");
        comp2.X = new Unit("prev.right + 0.1in");
        comp2.Y = new Unit("prev.top");
        rh1.Children.Add(comp2);
      } else {
        string onlyClientOrSite = "   ";
        if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
          onlyClientOrSite = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
        else if(MainForm.m_SiteInfo.m_SiteCompanyName != "")
          onlyClientOrSite = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
        RenderText comp = new RenderText(onlyClientOrSite, fo, AlignHorzEnum.Center);
        comp.Name = "rtclient";
        comp.Width = new Unit("3in");
        comp.X = new Unit("(page.width - self.width) / 2 - 0.1in");
        comp.Y = new Unit("rtsitelabel.bottom");
        rh1.Children.Add(comp);
      }
      if (labInfoLine2.Visible) {
        RenderText rline3 = new RenderText(hdr.line2, fo, AlignHorzEnum.Right);
        rline3.Width = new Unit("3.0in");
        rline3.X = new Unit("page.width - self.width");
        rline3.Y = new Unit("prev.top");
        rh1.Children.Add(rline3);
      }

      // The printed range uses minute precision and sits directly under rtclient.
      concat = new RenderText(dtStart.ToString("MMM dd, yy HH:mm") + " - " + dtEnd.ToString("MMM dd, yy HH:mm"), fo, AlignHorzEnum.Center);
      concat.Y = new Unit("rtclient.bottom");
      rh1.Children.Add(concat);

      if (labInfoLine3.Visible) {
        RenderText rline3 = new RenderText(hdr.line3, fo, AlignHorzEnum.Right);
        rline3.Width = new Unit("3.0in");
        rline3.X = new Unit("page.width - self.width");
        rline3.Y = new Unit("prev.top");
        rh1.Children.Add(rline3);
      }

      // The print date goes at the top right (Y = 0) in the current culture's short date pattern.
      concat = new RenderText(System.DateTime.Now.ToString("d"), fo, AlignHorzEnum.Right);
      concat.Width = new Unit("3.0in");
      concat.X = new Unit("page.width - self.width");
      concat.Y = new Unit("0");

      rh1.Children.Add(concat);

      // Print comments
      if (m_PrintSetupReg.m_EnableComment) {
        fo = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
        // The comment heading and a bordered 0.4 in text box fill the extra 0.5 in added to rh2.
        RenderText rtsitelabel = new RenderText("Comments:", fo, AlignHorzEnum.Left);
        rtsitelabel.Y = new Unit("prev.bottom");
        rh2.Children.Add(rtsitelabel);

        fo = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
        RenderText aa = new RenderText(m_PrintSetupReg.m_RepComment, fo);
        aa.Width = new Unit("page.width");
        aa.Height = new Unit("0.4in");
        aa.Style.Padding.Left = new Unit(1, UnitTypeEnum.Mm);
        aa.Style.Padding.Right = new Unit(1, UnitTypeEnum.Mm);
        aa.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Twip), Color.Black);
        aa.Y = new Unit("prev.bottom");
        rh2.Children.Add(aa);
      }


      fo = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
      RenderText copyright = new RenderText("Copyright © 1996 Contoso Instruments, Inc.", fo, AlignHorzEnum.Left);
      copyright.Y = new Unit("prev.bottom");
      rh2.Children.Add(copyright);

      // Now, Print Chart
      RenderArea mg = new RenderArea();
      mg.Name = "Charts";

      // The print chart's bitmap is scaled to the page width and given a one-twip border.
      RenderImage im1 = new RenderImage();
      im1.Width = new Unit("page.Width");

      im1.Image = m_PrintChart.GetImage();
      im1.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Twip), Color.Black);

      mg.Children.Add(im1);
      // Blocks are rendered in order: header, chart, 100-pixel blank spacer, then footer. The
      // spacer matches one of the 100-pixel allowances taken out of fst.
      pd.RenderBlock(rh1);
      pd.RenderBlock(mg);
      RenderText blankline = new RenderText("");
      blankline.Height = new Unit(100, UnitTypeEnum.Pixel);
      pd.RenderBlock(blankline);
      pd.RenderBlock(rh2);

      pd.EndDoc();

      // The result is 0 on every path that reaches here.
      return 0;
    }
  }
}
