/*
 * Draws and edits user annotations on a C1Chart plot area: free-text notes, dropped tooltips tied
 * to a series point, and two-bar rulers that show the distance between their bars. All items live
 * in m_AnnotList, are saved through MainForm's annotation file, and are reloaded whenever that
 * file reports a new timestamp, so Update runs before hit tests and painting. The host passes
 * mouse events and plot-area painting to this class. Hit tests (OnLabel, OnMarker, OnRuler) choose
 * a target, mouse-down fills the shared context menu or starts a drag, mouse-move repositions the
 * target, and mouse-up saves it. Positions are stored in data coordinates, with x values
 * multiplied by m_XScaleMult, and are converted to pixels on every paint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

using C1.C1Zip;
using C1.Win.C1Chart;


namespace SiteAnalyzer
{
        // Annotation Class
    public class Annotations
    {
        /// <summary>
        /// Kind of an item. It decides how RefreshLabels assigns a chart group, how DrawLabels and
        /// DrawRulers paint the item, and which hit test finds it. START and END get groupindex -1
        /// from RefreshLabels and have no drawing branch, so they are neither painted nor hit.
        /// </summary>
        public enum AnnotType
        {
            NORMAL,
            TOOLTIP,
            START,
            END,
            HORIZ_RULER,
            EVENT_TOOLTIP,
            VERT_RULER,
        };
        /// <summary>
        /// One stored annotation. datx/daty hold the label centre and datxpt/datypt hold the
        /// tooltip marker point. For rulers, datxpt and datypt instead hold the two bar positions:
        /// x values for HORIZ_RULER and y values for VERT_RULER. Stored x values are multiplied by
        /// m_XScaleMult. x, y and size are the pixel box from the last paint, and hit testing reads
        /// them.
        /// </summary>
        public class AnnotationItem
        {
            /// <summary>
            /// Identity of the item. Lookups go through GetIdxFromID with this value because list
            /// positions change when items are reordered, removed or reloaded.
            /// </summary>
            public int                  afid;       // afid
            public AnnotType            type;       // annot type
            public int                  evid;       // event id string     
            public string               str;        // note string     
            public string               chan;       // channel string
            public string               pagedef;    // pagedef filename
            public int                  chidx;      // chart index
            public double               datx;       // data coord     
            public double               daty;       // data coord     
            public double               datxpt;     // data coord     
            public double               datypt;     // data coord     
            public int                  markerxoffset;  // marker x offset     
            public bool                 visible = true;
            public int                  x;
            public int                  y;
            public Size                 size;
            /// <summary>
            /// Set by RefreshLabels on each paint. OnMarker and OnLabel skip items with -1, and
            /// tooltip labels and markers are not drawn for it.
            /// </summary>
            public int                  groupindex;   // chartgroup index, only used at run-time

            /// <summary>
            /// Copies every field except afid, so the target keeps its own identity in the
            /// annotation file.
            /// </summary>
            public void Copy(AnnotationItem ani)
            {
                type = ani.type;
                evid = ani.evid;
                str = ani.str;
                chan = ani.chan;
                pagedef = ani.pagedef;
                chidx = ani.chidx;
                datx = ani.datx;
                daty = ani.daty;
                datxpt = ani.datxpt;
                datypt = ani.datypt;
                markerxoffset = ani.markerxoffset;
                visible = ani.visible;
                x = ani.x;
                y = ani.y;
                size = ani.size;
                groupindex = ani.groupindex;
            }
        }

        // member vars
        bool                    m_AnnotMoveActive = false;
        /// <summary>
        /// afid of the label being dragged. Label_Click sets it, and HandleLabelMove and
        /// Annot_MouseUp read it while m_AnnotMoveActive is true.
        /// </summary>
        int                     m_AnnotMoveID = -1;
        Point                   m_AnnotMoveStart;
        double                  m_AnnotMoveDatX;
        double                  m_AnnotMoveDatY;
        /// <summary>
        /// Pixel offset from the label centre to the point where the drag began. Each move
        /// subtracts it so the label keeps its grip instead of jumping its centre to the cursor.
        /// </summary>
        int                     m_AnnotMoveOffX;
        int                     m_AnnotMoveOffY;
        /// <summary>
        /// afid of the item that the edit box, or the last context-menu action, refers to; -1 when
        /// none has been chosen.
        /// </summary>
        int                     m_AnnotEditID = -1;
        /// <summary>
        /// Full string of the item when editing began. Escape restores from it, and for rulers its
        /// first line is kept as the header when editing ends.
        /// </summary>
        string                  m_OrigAnnot = "";
        public List<AnnotationItem> m_AnnotList = null;
        Cursor                  m_OrigCursor;
        bool                    m_HandCursor = false;
        bool                    m_UseDateTime;
        /// <summary>
        /// Timestamp of the annotation file when m_AnnotList was last fetched. Update reloads only
        /// when the file reports a different value.
        /// </summary>
        DateTime                m_LastDT = DateTime.MinValue;

        // other class var ptrs, these should be set
        private C1.Win.C1Chart.C1Chart  m_Chart;
        TextBox                 AnnotEdit;

        // General vars
        Font                    m_LabelFont;
        /// <summary>
        /// Text of the most recent tooltip passed to SetLastToolTip. Empty means there is nothing
        /// to drop, and each drop clears it again.
        /// </summary>
        string                  m_LastTTStr = "";
        string                  m_LastTTChan = "";
        int                     m_LastTTEVID = -1;
        double                  m_LastTTX = 0;
        double                  m_LastTTY = 0;
        /// <summary>
        /// Chart group of the last tooltip point. The drop methods use it to convert between data
        /// and pixels, so it must be a valid group index whenever m_LastTTStr is non-empty.
        /// </summary>
        int                     m_LastTTGroupID = -1;
        /// <summary>
        /// Mouse position of the last right-click that offered New Annotation and the ruler items.
        /// Those handlers place the new item there.
        /// </summary>
        int                     m_AnnotX = 0;
        int                     m_AnnotY = 0;
        AnnotationFile.ChartID      m_ChartID;
        /// <summary>
        /// -1 makes Update fall back to the chart-only query when no page definition is set.
        /// </summary>
        int                     m_EventID = -1;
        string                  m_PageDef = "";
        int                     m_ChIdx = -1;
        ContextMenuStrip        contextMenuStrip1;

        // ruler vars
        bool                    m_RulerMode = false;
        /// <summary>
        /// Which bar of the active ruler follows the mouse: 0 moves datxpt and 1 moves datypt.
        /// </summary>
        int                     m_RulerMoveID = -1;
        bool                    m_RulerMoveActive = false;
        /// <summary>
        /// afid of the ruler being dragged, built or targeted by Delete Ruler.
        /// </summary>
        int                     m_RulerActiveID = -1;
        Pen                     m_HorizRulerPen;
        Color                   m_HorizRulerColor = Color.Red;
        Pen                     m_VertRulerPen;
        Color                   m_VertRulerColor = Color.Blue;
        float                   m_RulerWidth = 3f;
        string                  m_HorizUnit = "ms";
        string                  m_VertUnit = "ms";
        int                     m_DecPlaces = 1;
        bool                    m_DisableRuler = false;

        // other
        bool                    m_EventIDType = false;  // all annotaions have event id set
        /// <summary>
        /// Callback asked whether an event id is active. RefreshLabels hides EVENT_TOOLTIP items
        /// for which it returns false or when no callback is set.
        /// </summary>
        public delegate bool    EventActiveFunc(int eveid);
        EventActiveFunc         m_EventActive;

        // constructor
        public Annotations(C1.Win.C1Chart.C1Chart ch, bool usedatetime, TextBox annotedit, ContextMenuStrip cms)
        {
            // The chart, edit box and menu are dereferenced by nearly every handler, so they must
            // be set before any mouse or paint call. The ruler pens are built once from the fixed
            // ruler colours and width. The label font is shared by all measuring and drawing
            // methods, so measured sizes match what is drawn.
            m_Chart = ch;
            m_UseDateTime = usedatetime;
            AnnotEdit = annotedit;
            contextMenuStrip1 = cms;

            m_HorizRulerPen = new Pen(m_HorizRulerColor);
            m_HorizRulerPen.Width = m_RulerWidth;
            m_VertRulerPen = new Pen(m_VertRulerColor);
            m_VertRulerPen.Width = m_RulerWidth;

            m_LabelFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
        }

        // methods
        public void EnableRuler(bool stat)
        {
            // false hides the ruler entries in the plot menu and skips ruler labels in DrawLabels.
            // DrawRulers does not read this flag, so bars of existing rulers are still painted.
            m_DisableRuler = !stat;
        }

        public void SetEventActiveFunc(EventActiveFunc f)
        {
            // Once set, dropped tooltips become EVENT_TOOLTIP items, and their visibility follows
            // the callback instead of a matching series label.
            m_EventIDType = true;
            m_EventActive = f;
        }

        public void SetHorizUnit(string str)
        {
            m_HorizUnit = str;
        }

        public void SetVertUnit(string str)
        {
            m_VertUnit = str;
        }

        public void SetChart(C1.Win.C1Chart.C1Chart ch)
        {
            m_Chart = ch;
        }

        public void SetPageDef(string pagedef, int chidx)
        {
            m_PageDef = pagedef;
            m_ChIdx = chidx;
        }

        public void SetVerRulerDecPlaces(int ct)
        {
            m_DecPlaces = ct;
        }

        /// <summary>
        /// Factor applied to x values on their way into storage and divided out before any
        /// conversion to pixels; 1 leaves data x unchanged. With 2, a point at chart x 10 is stored
        /// as 20 and drawn back at 10.
        /// </summary>
        float m_XScaleMult = 1.0f;
        public void SetXScaleMult(float mult)
        {
            m_XScaleMult = mult;
        }

        public void Load(AnnotationFile.ChartID chartid, int evid, string pagedef, int chidx)
        {
            // Fetches the items for one page definition and chart index. Keeping all four keys
            // lets Update repeat the same query when the file changes. Ruler mode is cleared so a
            // half-built ruler does not carry over to the new list.
            MainForm.Get().m_AnnotFile.GetAnnotList(chartid, evid, pagedef, chidx, ref m_AnnotList);
            m_EventID = evid;
            m_ChartID = chartid;
            m_PageDef = pagedef;
            m_ChIdx = chidx;
            m_RulerMode = false;

            m_LastDT = MainForm.Get().m_AnnotFile.GetLastDT();
        }

        public void Load(AnnotationFile.ChartID chartid, int evid)
        {
            // Event-scoped load. m_PageDef keeps its previous value, and Update prefers the
            // page-definition query whenever that value is non-empty.
            MainForm.Get().m_AnnotFile.GetAnnotList(chartid, evid, ref m_AnnotList);
            m_EventID = evid;
            m_ChartID = chartid;
            m_RulerMode = false;
            m_LastDT = MainForm.Get().m_AnnotFile.GetLastDT();
        }

        public void Load(AnnotationFile.ChartID chartid)
        {
            // Here the list is recreated before the fetch, while the other overloads pass the
            // current list by reference.
            m_AnnotList = new List<AnnotationItem>();
            MainForm.Get().m_AnnotFile.GetAnnotList(chartid, ref m_AnnotList);
            m_EventID = -1;
            m_ChartID = chartid;
            m_LastDT = MainForm.Get().m_AnnotFile.GetLastDT();
        }

        private void Update()
        {
            Update(true);
        }
        private void Update(bool redraw)
        {
            // Reloads m_AnnotList only when the file's timestamp differs from the one last seen,
            // so calling this on every click and paint costs one comparison when nothing changed.
            // The query follows the same precedence as the Load overloads: page definition, then
            // event id, then chart only.
            DateTime gmt = MainForm.Get().m_AnnotFile.GetLastDT();
            if (DateTime.Compare(m_LastDT, gmt) != 0)
            {
                if (m_PageDef != "")
                    MainForm.Get().m_AnnotFile.GetAnnotList(m_ChartID, m_EventID, m_PageDef, m_ChIdx, ref m_AnnotList);
                else if (m_EventID >= 0)
                    MainForm.Get().m_AnnotFile.GetAnnotList(m_ChartID, m_EventID, ref m_AnnotList);
                else
                    MainForm.Get().m_AnnotFile.GetAnnotList(m_ChartID, ref m_AnnotList);

                m_LastDT = gmt;
                // The paint handler passes false because it is already drawing. Other callers
                // invalidate the chart and pump pending messages so the reloaded items appear
                // immediately.
                if (redraw)
                {
                    m_Chart.Invalidate();
                    Application.DoEvents();
                }
            }
        }

        private bool FindChannel(C1.Win.C1Chart.C1Chart ch, string chan, ref int groupidx)
        {
            // Returns the first group containing a series whose label equals chan, scanning groups
            // and series in order. groupidx is left unchanged when nothing matches.
            for (int g = 0; g < ch.ChartGroups.Count; g++)
            {
                for (int i = 0; i < ch. ChartGroups[g].ChartData.SeriesList.Count; i++)
                {
                    if (ch.ChartGroups[g].ChartData.SeriesList[i].Label == chan)
                    {
                        groupidx = g;
                        return true;
                    }
                }
            }
            return false;
        }

        public void RefreshLabels(C1.Win.C1Chart.C1Chart ch)
        {
            if (m_AnnotList == null)
                return;

            // Recomputes every item's chart group from the current chart. Example: a TOOLTIP on
            // channel "A" gets 1 while series "A" is in group 1, and gets -1 once that series is
            // gone, which hides its marker and label. Notes and both ruler kinds always use group
            // 0. EVENT_TOOLTIP uses group 0 only when the callback reports its event active.
            for (int i = 0; i < m_AnnotList.Count; i++)
            {
                m_AnnotList[i].groupindex = -1;
                if (m_AnnotList[i].type == AnnotType.TOOLTIP)
                {
                    int pos = 0;
                    if (FindChannel(ch, m_AnnotList[i].chan, ref pos))
                    {
                        m_AnnotList[i].groupindex = pos;
                    }
                }
                else if (m_AnnotList[i].type == AnnotType.NORMAL)
                {
                    m_AnnotList[i].groupindex = 0;
                }
                else if (m_AnnotList[i].type == AnnotType.HORIZ_RULER)
                {
                    m_AnnotList[i].groupindex = 0;
                }
                else if (m_AnnotList[i].type == AnnotType.VERT_RULER)
                {
                    m_AnnotList[i].groupindex = 0;
                }
                else if (m_AnnotList[i].type == AnnotType.EVENT_TOOLTIP)
                {
                    if (m_EventActive != null && m_EventActive(m_AnnotList[i].evid))
                        m_AnnotList[i].groupindex = 0;
                }
            }
        }

        public void DropTooltip(int x, int y)
        {
            DropTooltip(x, y, 1f);
        }
        /// <summary>
        /// Turns the last reported tooltip into a stored item. The marker goes at the tooltip's
        /// data point and the label at (x, y). Both zero means the label also starts at the data
        /// point. Nothing happens when no tooltip text is pending or a conversion fails.
        /// </summary>
        public void DropTooltip(int x, int y, float mult)
        {
            if (m_LastTTStr == "")
                return;

            AnnotationItem ani = MainForm.Get().m_AnnotFile.GetNewAnnotItem(m_ChartID);
            if (m_EventIDType)
                ani.type = AnnotType.EVENT_TOOLTIP;
            else
                ani.type = AnnotType.TOOLTIP;
            ani.str = m_LastTTStr;
            ani.chan = m_LastTTChan;
            ani.evid = m_LastTTEVID;
            ani.pagedef = m_PageDef;
            ani.chidx = m_ChIdx;
            ani.datxpt = m_LastTTX * m_XScaleMult;
            ani.datypt = m_LastTTY;
            Size sz = new Size();
            GetLabelSize(m_LastTTStr, out sz);
            ani.size.Height = sz.Height;
            ani.size.Width = sz.Width;

            int grpidx = m_LastTTGroupID;

            // if x and y passed in, use them for marker position, else use last tooltip pt
            if (x == 0 && y == 0)
            {
                // Converts the tooltip's data point to pixels when no label position was given; a
                // failed conversion abandons the drop.
                if (!m_Chart.ChartGroups[grpidx].DataCoordToCoord(m_LastTTX, m_LastTTY, ref x, ref y))
                    return;
            }

            int plotright = m_Chart.ChartArea.PlotArea.Location.X + m_Chart.ChartArea.PlotArea.Size.Width;
            int plottop = m_Chart.ChartArea.PlotArea.Location.Y;
            int plotbottom = plottop + m_Chart.ChartArea.PlotArea.Size.Height;
            // Keeps the label inside the plot. With a plot right edge of 500 and a label 80 wide,
            // x 460 becomes 420. y is held at least half a label height inside the top and bottom
            // edges.
            if (x + sz.Width > plotright)
                x = plotright - sz.Width;
            if (y + sz.Height / 2 > plotbottom)
                y = plotbottom - sz.Height / 2;
            else if (y - sz.Height / 2 < plottop)
                y = plottop + sz.Height / 2;

            // this will be datapt label goes
            double dx = 0, dy = 0;
            // The clamped pixel position is stored in data coordinates so the label follows zoom
            // and scrolling. DrawLabels centres labels on datx, and no half-width shift is applied
            // here, so the label is centred on x.
            if (!m_Chart.ChartGroups[grpidx].CoordToDataCoord(x, y, ref dx, ref dy))
                return;
            ani.datx = dx * m_XScaleMult;
            ani.daty = dy;

            // Clearing the text stops the same tooltip being dropped twice. RefreshLabels gives
            // the new item its group before it is saved and painted.
            m_LastTTStr = "";
            m_AnnotList.Add(ani);
            RefreshLabels(m_Chart);
            MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, ani);
            Update();
            m_Chart.Invalidate();
        }

        public void DropTooltip_Click(object sender, EventArgs e)
        {
            // Menu version of DropTooltip. It always starts from the tooltip's data point and does
            // nothing when no tooltip text is pending.
            if (m_LastTTStr != "")
            {
                AnnotationItem ani = MainForm.Get().m_AnnotFile.GetNewAnnotItem(m_ChartID);
                if (m_EventIDType)
                    ani.type = AnnotType.EVENT_TOOLTIP;
                else
                    ani.type = AnnotType.TOOLTIP;
                ani.str = m_LastTTStr;
                ani.chan = m_LastTTChan;
                ani.evid = m_LastTTEVID;
                ani.pagedef = m_PageDef;
                ani.chidx = m_ChIdx;
                ani.datxpt = m_LastTTX * m_XScaleMult;
                ani.datypt = m_LastTTY;
                Size sz = new Size();
                GetLabelSize(m_LastTTStr, out sz);
                ani.size.Height = sz.Height;
                ani.size.Width = sz.Width;

                int x = 0, y = 0;
                int grpidx = m_LastTTGroupID;
                if (!m_Chart.ChartGroups[grpidx].DataCoordToCoord(m_LastTTX, m_LastTTY, ref x, ref y))
                    return;
                int plotright = m_Chart.ChartArea.PlotArea.Location.X + m_Chart.ChartArea.PlotArea.Size.Width;
                int plottop = m_Chart.ChartArea.PlotArea.Location.Y;
                int plotbottom = plottop + m_Chart.ChartArea.PlotArea.Size.Height;
                if (x + sz.Width > plotright)
                    x = plotright - sz.Width;
                if (y + sz.Height / 2 > plotbottom)
                    y = plotbottom - sz.Height / 2;
                else if (y - sz.Height / 2 < plottop)
                    y = plottop + sz.Height / 2;
                // After clamping, the centre moves right by half the label width, so the label's
                // left edge sits at the point. With a point at x 300 and a label 80 wide, the
                // stored centre is at pixel 340.
                x += sz.Width / 2;

                // this is where datapt label goes
                double dx = 0, dy = 0;
                if (!m_Chart.ChartGroups[grpidx].CoordToDataCoord(x, y, ref dx, ref dy))
                    return;
                ani.datx = dx * m_XScaleMult;
                ani.daty = dy;

                m_LastTTStr = "";
                m_AnnotList.Add(ani);
                RefreshLabels(m_Chart);
                MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, ani);
                Update();
                m_Chart.Invalidate();
            }
        }

        private void NewAnnotation_Click(object sender, EventArgs e)
        {
            // The box's y adds m_Chart.Location.Y, and AnnotEdit_Leave subtracts the same offset
            // when it turns the box centre back into data coordinates.
            AnnotEdit.Location = new Point(m_AnnotX, m_Chart.Location.Y + m_AnnotY);
            AnnotEdit.Text = "";
            AnnotEdit.Visible = true;
            ResizeTextBox(AnnotEdit);

            AnnotEdit.Visible = true;
            AnnotEdit.Focus();
            AnnotEdit.SelectionStart = AnnotEdit.Text.Length;

            Size tsz = new Size();
            // The empty string measures to the 20-pixel minimum box, so the stored centre lies
            // half that width right of the click. An empty NORMAL item is created at once and
            // linked through m_AnnotEditID. AnnotEdit_Leave then stores the typed text, or deletes
            // the item if the box is left empty.
            GetLabelSize("", out tsz);
            int x = m_AnnotX + tsz.Width / 2;
            int y = m_AnnotY;
            double dx = 0, dy = 0;
            if (!m_Chart.ChartGroups[0].CoordToDataCoord(x, y, ref dx, ref dy))
                return;

            AnnotationItem ani = MainForm.Get().m_AnnotFile.GetNewAnnotItem(m_ChartID);
            ani.type = AnnotType.NORMAL;
            ani.str = "";
            ani.evid = m_EventID;
            ani.chan = "";
            ani.pagedef = m_PageDef;
            ani.chidx = m_ChIdx;
            ani.datx = dx;
            ani.daty = dy;

            m_AnnotEditID = ani.afid;
            m_AnnotList.Add(ani);

            RefreshLabels(m_Chart);
            MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, ani);
            Update();
            m_Chart.Invalidate();
        }

        void StartRuler(AnnotType annottype)
        {
            // create a new annotation for ruler
            AnnotationItem ani = MainForm.Get().m_AnnotFile.GetNewAnnotItem(m_ChartID);
            // Creates a ruler with both bars at the right-click point. It enters ruler mode with
            // m_RulerMoveID 1, so the following mouse moves drag the second bar through
            // HandleRulerMove until End Ruler is chosen. HORIZ_RULER bars store x values, scaled
            // like all x, and VERT_RULER bars store y values.
            ani.type = annottype;
            ani.str = "";
            ani.evid = m_EventID;
            ani.chan = "";
            ani.pagedef = m_PageDef;
            ani.chidx = m_ChIdx;
            Size reqsize = new Size();
            Size headersize = new Size();
            Size bodysize = new Size();
            // Sizes an empty ruler label so its centre can be placed half a label width right of
            // the bars.
            GetRulerLabelSize(ani.str, "", out reqsize, out headersize, out bodysize);

            // set data coordinates of annotation
            int idx = m_AnnotList.Count;
            m_RulerActiveID = ani.afid;
            m_AnnotList.Add(ani);
            double dx = 0;
            double dy = 0;
            if (!m_Chart.ChartGroups[0].CoordToDataCoord(m_AnnotX, m_AnnotY, ref dx, ref dy))
                return;
            if (annottype == AnnotType.HORIZ_RULER)
                m_AnnotList[idx].datxpt = m_AnnotList[idx].datypt = dx*m_XScaleMult;        // horiz x value stored at datxpt, xscalemult adjusts secs-datetime
            else
                m_AnnotList[idx].datxpt = m_AnnotList[idx].datypt = dy;
            if (!m_Chart.ChartGroups[0].CoordToDataCoord(m_AnnotX + reqsize.Width / 2, m_AnnotY, ref dx, ref dy))
                return;
            ani.datx = dx * m_XScaleMult;
            ani.daty = dy;

            // enter ruler mode to allow second ruler bar to be dragged
            m_RulerMode = true;
            m_RulerMoveID = 1;

            MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, ani);
            Update();
            m_Chart.Invalidate();
        }

        private void StartHorizRuler_Click(object sender, EventArgs e)
        {
            StartRuler(AnnotType.HORIZ_RULER);
        }

        private void StartVertRuler_Click(object sender, EventArgs e)
        {
            StartRuler(AnnotType.VERT_RULER);
        }

        private int GetIdxFromID(int afid)
        {
            // Linear search by afid; returns -1 when no item has that id, for example after a
            // reload or delete. Every caller checks for -1 before indexing.
            for (int i = 0; i < m_AnnotList.Count; i++)
            {
                if (m_AnnotList[i].afid == afid)
                    return i;
            }
            return -1;
        }

        // events
        public void AnnotEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape puts the original text back in the box. For rulers only the part after the
            // first line break is restored, because the header line is generated and not edited.
            // Focus then moves to the chart, away from the box.
            if (e.KeyCode == Keys.Escape)       // restore original text
            {
                int idx = GetIdxFromID(m_AnnotEditID);
                if (idx >= 0)
                {
                    if (m_AnnotList[idx].type == AnnotType.HORIZ_RULER || m_AnnotList[idx].type == AnnotType.VERT_RULER)
                    {
                        int pos = m_OrigAnnot.IndexOf("\r\n");
                        if (pos >= 0)
                            AnnotEdit.Text = m_OrigAnnot.Substring(pos+2);
                        else
                            AnnotEdit.Text = "";
                    }
                    else
                        AnnotEdit.Text = m_OrigAnnot;
                }
                m_Chart.Focus();
            }
        }
        public void AnnotEdit_Leave(object sender, EventArgs e)
        {
            // Commits the edit box to the item named by m_AnnotEditID and hides the box. An empty
            // or whitespace-only NORMAL note is deleted from the file and the list. Any other item
            // takes the text and the box size.
            AnnotEdit.Visible = false;

            int idx = GetIdxFromID(m_AnnotEditID);
            if (idx < 0)
                return;

            // if annotation is empty remove annotation
            if (AnnotEdit.Text.Trim() == "" && m_AnnotList[idx].type == AnnotType.NORMAL)
            {
                MainForm.Get().m_AnnotFile.DeleteAnnotItem(m_AnnotList[idx]);
                m_AnnotList.RemoveAt(idx);
                RefreshLabels(m_Chart);
            }
            else
            {
                if (m_AnnotList[idx].type == AnnotType.HORIZ_RULER || m_AnnotList[idx].type == AnnotType.VERT_RULER)
                {
                    // A ruler string is header line, \r\n, body. The header comes from m_OrigAnnot
                    // (its text before the first line break, or all of it) and only the body comes
                    // from the box. Example: original "12.0 ms\r\nold" with box text "new" stores
                    // "12.0 ms\r\nnew".
                    string headerstr = m_OrigAnnot;

                    int idx3 = m_OrigAnnot.IndexOf("\r\n");
                    if (idx3 >= 0)
                    {
                        headerstr = m_OrigAnnot.Remove(idx3);
                    }
                    m_AnnotList[idx].str = headerstr + "\r\n" + AnnotEdit.Text;
                    m_AnnotList[idx].size.Width = AnnotEdit.Size.Width;
                    m_AnnotList[idx].size.Height = AnnotEdit.Size.Height;
                }
                else
                {
                    m_AnnotList[idx].str = AnnotEdit.Text;
                    m_AnnotList[idx].size.Width = AnnotEdit.Size.Width;
                    m_AnnotList[idx].size.Height = AnnotEdit.Size.Height;
                }
                // need to reset datax and daty
                int x = AnnotEdit.Location.X + AnnotEdit.Size.Width / 2;
                // The label centre is recomputed from the box centre. The chart's top offset,
                // added when the box was placed, is removed so the point is in chart pixels again.
                int y = AnnotEdit.Location.Y - m_Chart.Location.Y + AnnotEdit.Size.Height / 2;
                double dx = 0, dy = 0;
                if (!m_Chart.ChartGroups[m_AnnotList[idx].groupindex].CoordToDataCoord(x, y, ref dx, ref dy))
                    return;
                m_AnnotList[idx].datx = dx * m_XScaleMult;
                m_AnnotList[idx].daty = dy;
                MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, m_AnnotList[idx]);
                Update();
            }
            m_Chart.Invalidate();
        }
        private void AnnotEdit_Click(object sender, EventArgs e)
        {
            // Opens the edit box over an existing label. The stored centre is converted to pixels,
            // and the box is placed so its centre lands there, including the chart's top offset.
            int i = GetIdxFromID(m_AnnotEditID);
            if (i < 0)
                return;
            // convert graph coords to screen coords
            double x = m_AnnotList[i].datx / m_XScaleMult;
            double y = m_AnnotList[i].daty;
            int scrx = 0, scry = 0;
            m_Chart.ChartGroups[m_AnnotList[i].groupindex].DataCoordToCoord(x, y, ref scrx, ref scry);
            // position so label is centered where it was dropped
            int scrxoffset = scrx - m_AnnotList[i].size.Width / 2;
            int scryoffset = m_Chart.Location.Y + scry - m_AnnotList[i].size.Height/2;
            AnnotEdit.Location = new Point(scrxoffset, scryoffset);

            // The full string is kept for Escape and for the ruler header. A ruler shows only its
            // body in the box, and with no line break the body is empty.
            m_OrigAnnot = m_AnnotList[i].str;
            if (m_AnnotList[i].type == AnnotType.HORIZ_RULER || m_AnnotList[i].type == AnnotType.VERT_RULER)
            {
                int idx = m_AnnotList[i].str.IndexOf("\r\n");
                string bodystr = "";
                if (idx >= 0)
                    bodystr = m_AnnotList[i].str.Substring(idx+2);
                AnnotEdit.Text = bodystr;
            }
            else
            {
                AnnotEdit.Text = m_AnnotList[i].str;
            }

            AnnotEdit.Visible = true;
            ResizeTextBox(AnnotEdit);

            AnnotEdit.Visible = true;
            AnnotEdit.Focus();
            AnnotEdit.SelectionStart = AnnotEdit.Text.Length;
            m_Chart.Invalidate();
        }

        private void AnnotDelete_Click(object sender, EventArgs e)
        {
            string msg = "";
            // Asks for confirmation showing the item's text, then removes the item from the
            // annotation file and from the list. A No answer leaves both untouched.
            int idx = GetIdxFromID(m_AnnotEditID);
            if (idx < 0)
                return;
            if (m_AnnotList[idx].type == AnnotType.TOOLTIP)
                msg = "Delete Tooltip?";
            else if (m_AnnotList[idx].type == AnnotType.NORMAL)
                msg = "Delete Annotation?";
            else if (m_AnnotList[idx].type == AnnotType.HORIZ_RULER || m_AnnotList[idx].type == AnnotType.VERT_RULER)
                msg = "Delete Ruler?";
            DialogResult res = MessageBox.Show(msg+"\n"+m_AnnotList[idx].str, msg, MessageBoxButtons.YesNo);
            if (res == DialogResult.No)
                return;

            MainForm.Get().m_AnnotFile.DeleteAnnotItem(m_AnnotList[idx]);
            m_AnnotList.RemoveAt(idx);
            RefreshLabels(m_Chart);
            m_Chart.Invalidate();
        }

        // redraws annotation if it has moved (because channel was deleted)
        private void AnnotRedraw_Click(object sender, EventArgs e)
        {
            // Places the label again beside its marker. It starts from the marker pixel plus
            // markerxoffset, clamps into the plot like a dropped tooltip, then shifts half a width
            // right so the label starts at the marker. The result is saved and the list reloaded
            // if the file changed.
            int x = 0, y = 0;
            int idx = GetIdxFromID(m_AnnotEditID);
            if (idx < 0)
                return;
            int grpidx = m_AnnotList[idx].groupindex;

            if (!m_Chart.ChartGroups[grpidx].DataCoordToCoord(m_AnnotList[idx].datxpt / m_XScaleMult,
                m_AnnotList[idx].datypt, ref x, ref y))
                return;
            x += m_AnnotList[idx].markerxoffset;
            Size sz = new Size();
            GetLabelSize(m_AnnotList[idx].str, out sz);
            int plotright = m_Chart.ChartArea.PlotArea.Location.X + m_Chart.ChartArea.PlotArea.Size.Width;
            int plottop = m_Chart.ChartArea.PlotArea.Location.Y;
            int plotbottom = plottop + m_Chart.ChartArea.PlotArea.Size.Height;
            if (x + sz.Width > plotright)
                x = plotright - sz.Width;
            if (y + sz.Height / 2 > plotbottom)
                y = plotbottom - sz.Height / 2;
            else if (y - sz.Height / 2 < plottop)
                y = plottop + sz.Height / 2;
            x += sz.Width / 2;

            // this is where datapt label goes
            double dx = 0, dy = 0;
            if (!m_Chart.ChartGroups[grpidx].CoordToDataCoord(x, y, ref dx, ref dy))
                return;
            m_AnnotList[idx].datx = dx * m_XScaleMult;
            m_AnnotList[idx].daty = dy;

            MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, m_AnnotList[idx]);
            Update();
            m_Chart.Invalidate();
        }

        private int OnMarker(int x, int y)
        {
            // Returns the afid of the topmost visible item with a chart group whose marker image
            // contains (x, y), or -1. The list is scanned from the end because later items are
            // drawn on top.
            if (m_AnnotList == null)
                return -1;

            for (int i = m_AnnotList.Count - 1; i >= 0; i--)
            {
                if (m_AnnotList[i].groupindex < 0)
                    continue;
                if (!m_AnnotList[i].visible)
                    continue;

                int markerx = 0, markery = 0;

                m_Chart.ChartGroups[m_AnnotList[i].groupindex].DataCoordToCoord(m_AnnotList[i].datxpt / m_XScaleMult,
                    m_AnnotList[i].datypt, ref markerx, ref markery);
                markerx += m_AnnotList[i].markerxoffset;
                // halfsizex and halfsizey hold the full image size. Halving them in the test gives
                // a hit box exactly the image size, centred on the marker point plus
                // markerxoffset. A 16-pixel marker at x 100 is hit from 92 to 108.
                Size sz = MainForm.Get().AnnotMarker.Size;
                int halfsizex = sz.Width;
                int halfsizey = sz.Height ;
                if (x >= markerx - halfsizex/2 && x <= markerx + halfsizex/2 &&
                    y >= markery - halfsizey/2 && y <= markery + halfsizey/2)
                        return m_AnnotList[i].afid;
            }
            return -1;
        }

        private int OnLabel(int x, int y)
        {
            // Tests against the pixel box cached by the last DrawLabels, so results reflect the
            // last paint. The scan runs from the end so the front label wins where labels overlap.
            // Edges count as hits.
            if (m_AnnotList == null)
                return -1;

            for (int i = m_AnnotList.Count - 1; i >= 0; i--)
            {
                if (m_AnnotList[i].groupindex < 0)
                    continue;
                if (!m_AnnotList[i].visible)
                    continue;

                int labelx = m_AnnotList[i].x;
                int labely = m_AnnotList[i].y;
                int labelwidth = m_AnnotList[i].size.Width;
                int labelheight = m_AnnotList[i].size.Height;

                if (x >= labelx && x <= labelx + labelwidth &&
                    y >= labely && y <= labely + labelheight)
                        return m_AnnotList[i].afid;
            }
            return -1;
        }

        // if id of ruler is hit, return annot index and id of hit, else -1
        private int OnRuler(int x, int y, out int rulerid)
        {
            // Returns the afid of the first ruler, in list order, with a bar within 2 pixels of
            // the point, or -1. rulerid is 0 for the datxpt bar and 1 for the datypt bar.
            // HORIZ_RULER bars are vertical lines, so only x is compared, and VERT_RULER bars are
            // horizontal, so only y. A bar at pixel x 200 is hit for x from 198 to 202.
            if (m_AnnotList == null)
            {
                rulerid = -1;
                return -1;
            }

            int resx = 0, resy = 0;
            int hitbarwidth = 2;

            // set ruler id here: 0=datax, 1=datay
            rulerid = -1;

            for (int i = 0; i < m_AnnotList.Count; i++)
            {
                int idx = i;
                if (m_AnnotList[idx].type == AnnotType.HORIZ_RULER)
                {
                    // The y value passed in does not matter because only resx is compared.
                    double dy = 0;
                    m_Chart.ChartGroups[0].DataCoordToCoord(m_AnnotList[idx].datxpt / m_XScaleMult, dy, ref resx, ref resy);
                    if (x >= resx - hitbarwidth && x <= resx + hitbarwidth)
                    {
                        rulerid = 0;
                        return m_AnnotList[idx].afid;
                    }
                    m_Chart.ChartGroups[0].DataCoordToCoord(m_AnnotList[idx].datypt / m_XScaleMult, dy, ref resx, ref resy);
                    if (x >= resx - hitbarwidth && x <= resx + hitbarwidth)
                    {
                        rulerid = 1;
                        return m_AnnotList[idx].afid;
                    }
                }
                if (m_AnnotList[idx].type == AnnotType.VERT_RULER)
                {
                    // The x value passed in does not matter because only resy is compared.
                    double dx = 0;
                    m_Chart.ChartGroups[0].DataCoordToCoord(dx, m_AnnotList[idx].datxpt, ref resx, ref resy);
                    if (y >= resy - hitbarwidth && y <= resy + hitbarwidth)
                    {
                        rulerid = 0;
                        return m_AnnotList[idx].afid;
                    }
                    m_Chart.ChartGroups[0].DataCoordToCoord(dx, m_AnnotList[idx].datypt, ref resx, ref resy);
                    if (y >= resy - hitbarwidth && y <= resy + hitbarwidth)
                    {
                        rulerid = 1;
                        return m_AnnotList[idx].afid;
                    }
                }
            }
            return -1;
        }

        private void SendToBack_Click(object sender, EventArgs e)
        {
            // Moving the item to index 0 means it is drawn first, under the others, and found last
            // by the backward hit scans.
            int idx = GetIdxFromID(m_AnnotEditID);
            if (idx < 0)
                return;
            AnnotationItem ani = m_AnnotList[idx];
            m_AnnotList.RemoveAt(idx);
            m_AnnotList.Insert(0, ani);
            RefreshLabels(m_Chart);
            m_Chart.Invalidate();
        }

        private void BringToFront_Click(object sender, EventArgs e)
        {
            // Moving the item to the end means it is drawn last, on top, and found first by
            // OnLabel and OnMarker.
            int idx = GetIdxFromID(m_AnnotEditID);
            if (idx < 0)
                return;
            AnnotationItem ani = m_AnnotList[idx];
            m_AnnotList.RemoveAt(idx);
            m_AnnotList.Add(ani);
            RefreshLabels(m_Chart);
            m_Chart.Invalidate();
        }

        private void DeleteRuler_Click(object sender, EventArgs e)
        {
            string msg = "Delete Ruler?";

            // Targets the ruler recorded by Ruler_Click, not m_AnnotEditID. The ruler is removed
            // from the file and the list only after a Yes answer.
            int idx = GetIdxFromID(m_RulerActiveID);
            if (idx < 0)
                return;

            msg += "\n" + m_AnnotList[idx].str;
            DialogResult res = MessageBox.Show(msg, "Delete Ruler?", MessageBoxButtons.YesNo);
            if (res == DialogResult.No)
                return;

            MainForm.Get().m_AnnotFile.DeleteAnnotItem(m_AnnotList[idx]);
            m_AnnotList.RemoveAt(idx);
            RefreshLabels(m_Chart);
            m_Chart.Invalidate();
        }

        private void EndRuler_Click(object sender, EventArgs e)
        {
            // Leaves ruler mode and saves the ruler's final bar positions and header. Until now
            // they were changed only in memory by HandleRulerMove.
            m_RulerMode = false;

            int idx = GetIdxFromID(m_RulerActiveID);
            if (idx >= 0)
            {
                MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, m_AnnotList[idx]);
                Update();
            }
            m_Chart.Invalidate();
        }

        private void Label_Click(MouseEventArgs e, int annotid)
        {
            // A left press starts a drag and keeps the offset between the press and the label
            // centre's pixel position for HandleLabelMove. A right press records the target and
            // adds label items to the context menu, which Annot_MouseDown has just cleared.
            int i = GetIdxFromID(annotid);
            if (i < 0)
                return;
            if (e.Button == MouseButtons.Left)
            {
                m_AnnotMoveActive = true;
                m_AnnotMoveStart = new Point(e.X, e.Y);
                m_AnnotMoveDatX = m_AnnotList[i].datx * m_XScaleMult;
                m_AnnotMoveDatY = m_AnnotList[i].daty;
                // cache previous position
                int x = 0, y = 0;
                m_Chart.ChartGroups[m_AnnotList[i].groupindex]
                    .DataCoordToCoord(m_AnnotList[i].datx / m_XScaleMult, m_AnnotList[i].daty, ref x, ref y);
                m_AnnotMoveID = annotid;
                m_AnnotMoveOffX = e.X - x;
                m_AnnotMoveOffY = e.Y - y;
            }
            else if (e.Button == MouseButtons.Right)
            {
                m_AnnotEditID = annotid;
                contextMenuStrip1.Items.Add("Delete", null, AnnotDelete_Click);
                contextMenuStrip1.Items.Add("Edit", null, AnnotEdit_Click);
                contextMenuStrip1.Items.Add("-", null, null);
                contextMenuStrip1.Items.Add("Bring To Front", null, BringToFront_Click);
                contextMenuStrip1.Items.Add("Send To Back", null, SendToBack_Click);
            }

        }

        private void Ruler_Click(MouseEventArgs e, int rulerid, int rulerannotid)
        {
            // A left press outside ruler mode starts dragging the bar that was hit. In ruler mode
            // the second bar already follows the mouse, so a left press does nothing here. A right
            // press offers End Ruler in ruler mode, and otherwise Delete Ruler for this ruler.
            if (e.Button == MouseButtons.Left && !m_RulerMode)
            {
                m_RulerMoveActive = true;
                m_RulerMoveID = rulerid;        // set which of the rulers to move
                m_RulerActiveID = rulerannotid;
                m_Chart.Invalidate();
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (m_RulerMode)
                    contextMenuStrip1.Items.Add("End Ruler", null, EndRuler_Click);
                else
                {
                    m_RulerActiveID = rulerannotid;
                    contextMenuStrip1.Items.Add("Delete Ruler", null, DeleteRuler_Click);
                }
            }
        }

        private void Marker_Click(MouseEventArgs e, int annotid)
        {
            // Only a right press acts on a marker, offering Delete and Redraw for its item.
            // Markers cannot be dragged.
            if (e.Button == MouseButtons.Right)
            {
                m_AnnotEditID = annotid;
                contextMenuStrip1.Items.Add("Delete", null, AnnotDelete_Click);
                contextMenuStrip1.Items.Add("Redraw", null, AnnotRedraw_Click);
            }
        }

        bool InChartArea(C1.Win.C1Chart.C1Chart ch, int x, int y)
        {
            // Plot-area bounds in chart pixels, with all four edges counted as inside.
            int left = ch.ChartArea.PlotArea.Location.X;
            int right = left + ch.ChartArea.PlotArea.Size.Width;
            int top = ch.ChartArea.PlotArea.Location.Y;
            int bottom = top + ch.ChartArea.PlotArea.Size.Height;
            if (x >= left && x <= right && y >= top && y <= bottom)
                return true;
            return false;
        }

        public bool Annot_MouseDown(MouseEventArgs e)
        {
            // Entry point for mouse-down on the chart. It returns true when an annotation took the
            // click, and otherwise returns m_RulerMode. These hit tests run before Update and are
            // repeated after it. If a reload changes any result, the items under the cursor have
            // changed, so the click is only used to repaint.
            int labelhit = OnLabel(e.X, e.Y);
            int rulerid = -1;
            int rulerhit = OnRuler(e.X, e.Y, out rulerid);
            int markerhit = OnMarker(e.X, e.Y);

            Update();

            // draw context menu
            contextMenuStrip1.Items.Clear();
            contextMenuStrip1.AutoSize = true;
            contextMenuStrip1.ShowImageMargin = false;
            contextMenuStrip1.ShowCheckMargin = false;
            Color bkclr = new Color();
            bkclr = Color.FromArgb(240, 240, 240);
            contextMenuStrip1.BackColor = bkclr;

            int labelhit2 = OnLabel(e.X, e.Y);
            int rulerhit2 = OnRuler(e.X, e.Y, out rulerid);
            int markerhit2 = OnMarker(e.X, e.Y);
            if (labelhit != labelhit2 || rulerhit != rulerhit2 || markerhit != markerhit2)
            {
                m_Chart.Invalidate();
                return true;
            }

            // Priority order is label (outside ruler mode), then ruler bar, then marker (right
            // button only), then empty plot area. rulerid comes from the second OnRuler call, made
            // after any reload.
            if (labelhit >= 0 && !m_RulerMode)
            {
                Label_Click(e, labelhit);
                return true;
            }

            if (rulerid >= 0)
            {
                Ruler_Click(e, rulerid, rulerhit);
                return true;
            }

            if (markerhit >= 0)
            {
                if (e.Button == MouseButtons.Right)
                {
                    Marker_Click(e, markerhit);
                    return true;
                }
            }

            if (e.Button == MouseButtons.Right && InChartArea(m_Chart, e.X, e.Y))
            {
                // The plot menu needs at least one series in group 0. In ruler mode it offers only
                // End Ruler. Otherwise the click position is kept for the new-note and new-ruler
                // handlers.
                if (m_Chart.ChartGroups[0].ChartData.SeriesList.Count > 0)
                {
                    if (m_RulerMode)
                        contextMenuStrip1.Items.Add("End Ruler", null, EndRuler_Click);
                    else
                    {
                        contextMenuStrip1.Items.Add("Drop Tooltip", null, DropTooltip_Click);
                        contextMenuStrip1.Items.Add("New Annotation", null, NewAnnotation_Click);

                        if (!m_DisableRuler)
                        {
                            contextMenuStrip1.Items.Add("Horiz Ruler", null, StartHorizRuler_Click);
                            contextMenuStrip1.Items.Add("Vert Ruler", null, StartVertRuler_Click);
                        }
                        m_AnnotX = e.X;
                        m_AnnotY = e.Y;
                    }
                    return true;
                }
            }

            return m_RulerMode;
        }

        void HandleLabelMove(MouseEventArgs e)
        {
            double dx = 0, dy = 0;
            // If the dragged label has gone from the list, the drag is cancelled so later moves
            // are no longer routed here.
            int idx = GetIdxFromID(m_AnnotMoveID);
            if (idx < 0)
            {
                m_AnnotMoveActive = false;
                return;
            }
            int grpidx = m_AnnotList[idx].groupindex;

            // limit movement to chart area
            int scrx = e.X - m_AnnotMoveOffX;
            // Subtracting the grab offset gives where the label centre should go.
            int scry = e.Y - m_AnnotMoveOffY;

            if (!m_Chart.ChartGroups[grpidx].CoordToDataCoord(scrx, scry, ref dx, ref dy))
                return;

            // The centre is limited so the whole label stays in the plot. With plot x 50, width
            // 400 and a label 100 wide, the centre stays between 100 and 399. The vertical limits
            // work the same way with the label height.
            int width = m_AnnotList[idx].size.Width;
            int leftedge = m_Chart.ChartArea.PlotArea.Location.X + (width / 2);
            int rightedge = leftedge + m_Chart.ChartArea.PlotArea.Size.Width - width - 1;

            int height = m_AnnotList[idx].size.Height;
            int topedge = m_Chart.ChartArea.PlotArea.Location.Y + (height / 2);
            int bottomedge = topedge + m_Chart.ChartArea.PlotArea.Size.Height - height;

            // limit label so it stays inside chart area
            int datxclip = 0;
            int datyclip = 0;
            // The position goes to data and back to pixels before clamping, so the clamp acts on
            // the point the chart will really draw.
            if (!m_Chart.ChartGroups[m_AnnotList[idx].groupindex]
                .DataCoordToCoord(dx, dy, ref datxclip, ref datyclip))
                    return;

            if (datxclip < leftedge)
                datxclip = leftedge;
            else if (datxclip > rightedge)
                datxclip = rightedge;
            if (datyclip < topedge)
                datyclip = topedge;
            else if (datyclip > bottomedge)
                datyclip = bottomedge;

            if (!m_Chart.ChartGroups[m_AnnotList[idx].groupindex].CoordToDataCoord(datxclip, datyclip, ref dx, ref dy))
                return;

            // Only the in-memory item changes here. Annot_MouseUp writes it to the file when the
            // drag ends.
            m_AnnotMoveDatX = dx;
            m_AnnotMoveDatY = dy;
            m_AnnotList[idx].datx = m_AnnotMoveDatX * m_XScaleMult;
            m_AnnotList[idx].daty = m_AnnotMoveDatY;
            m_Chart.Invalidate();
        }

        void HandleRulerMove(MouseEventArgs e)
        {
            double dx = 0, dy = 0;
            int posx = e.X;
            int posy = e.Y;
            int edgetolerance = 2;

            // If the ruler is no longer in the list, all ruler state is reset so mouse moves stop
            // being routed here.
            int idx = GetIdxFromID(m_RulerActiveID);
            if (idx < 0)
            {
                m_RulerMoveActive = false;
                m_RulerMode = false;
                m_RulerActiveID = -1;
                return;
            }
            // A HORIZ_RULER bar moves along x and is kept 2 pixels inside the plot's left edge. A
            // VERT_RULER bar moves along y and is limited to the plot's top and bottom.
            if (m_AnnotList[idx].type == AnnotType.HORIZ_RULER)
            {
                // limit movement to chart area
                int leftedge = m_Chart.ChartArea.PlotArea.Location.X + edgetolerance;
                int rightedge = leftedge + m_Chart.ChartArea.PlotArea.Size.Width - edgetolerance;
                if (posx < leftedge)
                    posx = leftedge;
                else if (posx > rightedge)
                    posx = rightedge;
            }
            else
            {
                // limit movement to chart area
                int topedge = m_Chart.ChartArea.PlotArea.Location.Y ;
                int bottomedge = topedge + m_Chart.ChartArea.PlotArea.Size.Height;
                if (posy < topedge)
                    posy = topedge;
                else if (posy > bottomedge)
                    posy = bottomedge;
            }

            if (!m_Chart.ChartGroups[0].CoordToDataCoord(posx, posy, ref dx, ref dy))
                return;

            // Only the bar chosen by m_RulerMoveID takes the new position; the other bar stays
            // where it is.
            if (m_AnnotList[idx].type == AnnotType.HORIZ_RULER)
            {
                if (m_RulerMoveID == 0)
                    m_AnnotList[idx].datxpt = dx*m_XScaleMult;
                else
                    m_AnnotList[idx].datypt = dx * m_XScaleMult;        // horiz x value stored at datxpt, xscalemult adjusts secs-datetime 
            }
            else
            {
                if (m_RulerMoveID == 0)
                    m_AnnotList[idx].datxpt = dy;
                else
                    m_AnnotList[idx].datypt = dy;
            }

            // compute new hdr string if tooltip is on, this better be on screen with tooltip
            string bodystr = m_AnnotList[idx].str;
            // The header line is rebuilt on every move and the body is kept, including its leading
            // \r\n. With no line break the body is dropped.
            int hdridx = bodystr.IndexOf("\r\n");
            if (hdridx >= 0)
                bodystr = bodystr.Substring(hdridx);
            else
                bodystr = "";
            // With date-time x values the header is the absolute span between the bars. Example:
            // bars 1 day, 2 hours, 3 minutes and 4 seconds apart give "1 day 02:03:04". Less than
            // a day gives just "02:03:04".
            if (m_UseDateTime && m_AnnotList[idx].type == AnnotType.HORIZ_RULER)
            {
                DateTime dt1 = DateTime.FromOADate(m_AnnotList[idx].datxpt/m_XScaleMult);
                DateTime dt2 = DateTime.FromOADate(m_AnnotList[idx].datypt/m_XScaleMult);
                TimeSpan ts = dt2.Subtract(dt1).Duration();
                string tsstr = "";
                if (ts.Days > 0)
                {
                    tsstr = ts.Days.ToString() + " day";
                    if (ts.Days > 1)
                        tsstr += "s";
                    tsstr += " ";
                }
                tsstr = tsstr + ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" +ts.Seconds.ToString("00");
                m_AnnotList[idx].str = tsstr + bodystr;
            }
            else
            {
                // Builds a fixed-point format from m_DecPlaces: 0 gives "0", and 2 gives "0.00".
                string displayformat = "0";
                if (m_DecPlaces > 0)
                {
                    displayformat += ".";
                    for (int j = 0; j < m_DecPlaces; j++)
                    {
                        displayformat += "0";
                    }
                }

                // The difference is taken between the stored values, so for HORIZ_RULER it
                // includes m_XScaleMult. Example with unit ms and one decimal place: bars at 500
                // and 3000 give 2500, shown as "2.50 secs", while bars at 500 and 1300 show "800.0
                // ms". With an empty horizontal unit the header is empty.
                float dif = (float)Math.Abs(m_AnnotList[idx].datxpt - m_AnnotList[idx].datypt);
                string difstr = "";
                if (m_AnnotList[idx].type == AnnotType.HORIZ_RULER)
                {
                    if (m_HorizUnit == "ms" && dif >= 1000)
                        difstr = (dif/1000f).ToString("0.00") + " secs";
                    else if (m_HorizUnit != "")
                        difstr = dif.ToString(displayformat) + " " + m_HorizUnit;
                }
                else
                {
                    difstr = dif.ToString(displayformat);
                    if (m_VertUnit != "")
                        difstr = difstr + " " + m_VertUnit;
                }
                m_AnnotList[idx].str = difstr + bodystr;
            }
            m_Chart.Invalidate();
        }

        public bool Annot_MouseMove(MouseEventArgs e)
        {
            // A label drag takes priority. In ruler mode every move is used even without a button
            // held, which is how a new ruler's second bar follows the pointer.
            if (m_AnnotMoveActive)
            {
                HandleLabelMove(e);
                return true;
            }

            if (m_RulerMoveActive || m_RulerMode)
            {
                HandleRulerMove(e);
                return true;
            }

            return false;
        }

        public bool AnnotCursor(MouseEventArgs e, ref Cursor c)
        {
            int rulerhit, rulerid;
            // Switches to the grab cursor when the pointer enters any label, marker or ruler bar,
            // and back to Cursors.Default when it leaves. m_HandCursor makes each switch happen
            // once, and true is returned only when c was changed.
            int onmarker = OnMarker(e.X, e.Y);
            int onlabel = OnLabel(e.X, e.Y);
            rulerhit = OnRuler(e.X, e.Y, out rulerid);

            if (onlabel >= 0 || rulerhit >= 0 || onmarker >= 0)
            {
                if (!m_HandCursor)
                {
                    m_OrigCursor = c;
                    c = MainForm.Get().GrabCursor;
                    m_HandCursor = true;
                    return true;
                }
            }
            else if (m_HandCursor)
            {
                c = Cursors.Default;
                m_HandCursor = false;
                return true;
            }
            return false;
        }

        public bool Annot_MouseUp(MouseEventArgs e)
        {
            // Ends a label or ruler drag and only then writes the item to the file, so the moves
            // in between stay in memory. A ruler being built in ruler mode is not ended here; that
            // waits for End Ruler.
            if (m_AnnotMoveActive)
            {
                m_AnnotMoveActive = false;
                // store move point in datacoords
                int tagidx = GetIdxFromID(m_AnnotMoveID);
                if (tagidx >= 0)
                {
                    MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, m_AnnotList[tagidx]);
                    Update();
                }
                m_Chart.Invalidate();
                return true;
            }

            if (m_RulerMoveActive)
            {
                m_RulerMoveActive = false;
                int idx = GetIdxFromID(m_RulerActiveID);
                if (idx >= 0)
                {
                    MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, m_AnnotList[idx]);
                    Update();
                }
                m_Chart.Invalidate();
                return true;
            }
            return false;
        }

        public void SetLastToolTip(ShowTooltipEventArgs e, string str, int evid, C1.Win.C1Chart.ChartDataSeries cds)
        {
            // Records the point under the current chart tooltip for a later drop. With date-time x
            // values the x is converted to an OLE Automation date, the same numeric space the
            // chart uses for its data coordinates.
            m_LastTTStr = str;
            m_LastTTChan = cds.Label;
            m_LastTTEVID = evid;
            m_LastTTGroupID = e.GroupIndex;

            // date time conversion
            if (m_UseDateTime)
            {
                DateTime ttdt = Convert.ToDateTime(cds.X[e.PointIndex]);
                m_LastTTX = ttdt.ToOADate();
            }
            else
                m_LastTTX = Convert.ToDouble(cds.X[e.PointIndex]);
            m_LastTTY = Convert.ToDouble(cds.Y[e.PointIndex]);
        }

        public void SetLastToolTip(int grpidx, int pointidx, string str, int evid, C1.Win.C1Chart.ChartDataSeries cds)
        {
            // Same as the event-args overload, with the group and point index given directly.
            m_LastTTStr = str;
            m_LastTTChan = cds.Label;
            m_LastTTEVID = evid;
            m_LastTTGroupID = grpidx;

            // date time conversion
            if (m_UseDateTime)
            {
                DateTime ttdt = Convert.ToDateTime(cds.X[pointidx]);
                m_LastTTX = ttdt.ToOADate();
            }
            else
                m_LastTTX = Convert.ToDouble(cds.X[pointidx]);
            m_LastTTY = Convert.ToDouble(cds.Y[pointidx]);
        }

        public void ClearLastToolTip()
        {
            // Clearing the text makes later drops do nothing until another tooltip is recorded.
            m_LastTTStr = "";
        }

        private int DataCoordToCoord(C1.Win.C1Chart.C1Chart chart, int grpidx, double dx, double dy, ref int x, ref int y)
        {
            // Items with groupindex -1 are drawn with group 0. The method always returns 0 and
            // does not report whether the conversion succeeded.
            if (grpidx < 0)
                grpidx = 0;
            chart.ChartGroups[grpidx].DataCoordToCoord(dx, dy, ref x, ref y);
            return 0;
        }

        private void DrawLabels(C1.Win.C1Chart.C1Chart chart, Graphics g)
        {
            // Paints note, tooltip and ruler label boxes. As it goes, it refreshes each item's
            // size and the pixel box that OnLabel tests against. Labels are centred on their
            // datx/daty point.
            Pen blackPen = new Pen(Color.Black, 1f);
            Pen redPen = new Pen(Color.Red, 1f);
            SolidBrush yellowBrush = new SolidBrush(Color.LightGoldenrodYellow);
            SolidBrush blackBrush = new SolidBrush(Color.Black);
            int x = 0;
            int y = 0;
            Size sz = new Size();
            Size headersz = new Size();
            Size bodysz = new Size();
            Font rulerheaderfont = new Font(m_LabelFont, FontStyle.Bold);

            try
            {
                for (int i = 0; i < m_AnnotList.Count; i++)
                {
                    if (!m_AnnotList[i].visible)
                        continue;

                    // don't draw the edit text over edit label
                    if (GetIdxFromID(m_AnnotEditID) == i && AnnotEdit.Visible)
                        continue;

                    // The item being edited is skipped while the edit box is shown, so the box
                    // does not sit over a stale copy of its text.
                    int grpidx = m_AnnotList[i].groupindex;
                    double x1 = m_AnnotList[i].datx / m_XScaleMult;
                    double y1 = m_AnnotList[i].daty;
                    double datxpt = m_AnnotList[i].datxpt / m_XScaleMult;

                    // hcoords
                    x = 0;
                    y = 0;
                    DataCoordToCoord(chart, grpidx, x1, y1, ref x, ref y);

                    // label
                    // notes & tooltips
                    if (m_AnnotList[i].type == AnnotType.NORMAL ||
                        ((m_AnnotList[i].type == AnnotType.TOOLTIP || m_AnnotList[i].type == AnnotType.EVENT_TOOLTIP) && grpidx >= 0))
                    {
                        // Tooltip labels are skipped when their marker x lies outside the visible
                        // x range, so labels for points scrolled off the chart disappear. Notes
                        // are always drawn.
                        if (m_AnnotList[i].type != AnnotType.NORMAL)
                        {
                            if (datxpt < chart.ChartArea.AxisX.Min || datxpt > chart.ChartArea.AxisX.Max)
                                continue;
                        }
                        
                        // Measured with the paint Graphics so the box matches the drawn text, and
                        // the result replaces the stored size.
                        GetLabelSize(g, m_AnnotList[i].str, out sz);
                        int textwidth = m_AnnotList[i].size.Width = sz.Width;
                        int textheight = m_AnnotList[i].size.Height = sz.Height;
                        x -= m_AnnotList[i].size.Width / 2;

                        // draw text box
                        g.FillRectangle(yellowBrush, x, y - textheight / 2, textwidth, textheight);
                        g.DrawRectangle(blackPen, x, y - textheight / 2, textwidth, textheight);
                        g.DrawString(m_AnnotList[i].str, m_LabelFont, blackBrush,
                            new Point(x, y - textheight / 2 + 2));
                        m_AnnotList[i].x = x;
                        m_AnnotList[i].y = y - textheight / 2;
                    }
                    else if (m_AnnotList[i].type == AnnotType.HORIZ_RULER || m_AnnotList[i].type == AnnotType.VERT_RULER)
                    {
                        if (!m_DisableRuler)
                        {
                            // The first line is drawn in bold as the header and the rest as the
                            // body. A string without a line break is all header.
                            string headerstr = m_AnnotList[i].str;
                            string bodystr = "";
                            int idx = headerstr.IndexOf("\r\n");
                            if (idx >= 0)
                            {
                                headerstr = m_AnnotList[i].str.Substring(0, idx);
                                bodystr = m_AnnotList[i].str.Substring(idx + 2);
                            }

                            GetRulerLabelSize(g, headerstr, bodystr, out sz, out headersz, out bodysz);
                            int textwidth = m_AnnotList[i].size.Width = sz.Width;
                            int textheight = m_AnnotList[i].size.Height = sz.Height;

                            x -= textwidth / 2;

                            int leftedge = chart.ChartArea.PlotArea.Location.X;
                            int rightedge = leftedge + chart.ChartArea.PlotArea.Size.Width;
                            // For HORIZ_RULER only, the label centre is kept at least half a label
                            // height inside the plot's top and bottom.
                            int topedge = chart.ChartArea.PlotArea.Location.Y + (textheight / 2);
                            int bottomedge = topedge + chart.ChartArea.PlotArea.Size.Height - textheight;

                            if (m_AnnotList[i].type == AnnotType.HORIZ_RULER)
                            {
                                if (y < topedge)
                                    y = topedge;
                                else if (y > bottomedge)
                                    y = bottomedge;
                            }
                            m_AnnotList[i].x = x;
                            m_AnnotList[i].y = y - textheight / 2;

                            // need to reset datax
                            chart.ChartGroups[0].CoordToDataCoord(x + textwidth / 2, (int)y, ref x1, ref y1);
                            m_AnnotList[i].datx = x1 * m_XScaleMult;
                            m_AnnotList[i].daty = y1;

                            Pen rulermarkerpen = null;
                            Pen rulerpen = null;
                            // HORIZ_RULER boxes get a red outline and partition line, and
                            // VERT_RULER boxes use the vertical ruler colour.
                            if (m_AnnotList[i].type == AnnotType.HORIZ_RULER)
                            {
                                rulermarkerpen = new Pen(m_VertRulerColor, 1f);
                                rulerpen = redPen;
                            }
                            else
                            {
                                rulermarkerpen = new Pen(m_VertRulerColor, 1f);
                                rulerpen = rulermarkerpen;
                            }

                            // draw text box
                            g.FillRectangle(yellowBrush, x, y - textheight / 2, textwidth, textheight);
                            g.DrawRectangle(rulerpen, x, y - textheight / 2, textwidth, textheight);
                            int ytop = 0;
                            // A line under the header separates it from the body, and the body
                            // text starts just below that line.
                            if (bodystr != "")      // draw a partition line if body string
                            {
                                ytop = y - textheight / 2 + headersz.Height + 2;
                                g.DrawLine(rulerpen, x, y - textheight / 2 + headersz.Height + 2,
                                    x + textwidth, y - textheight / 2 + headersz.Height + 2);
                            }

                            // The header is centred over a wider body. A body 100 wide and a
                            // header 60 wide put the header at x + 22.
                            int headerxpos = x;
                            if (bodysz.Width > headersz.Width)
                                headerxpos += (bodysz.Width - headersz.Width) / 2 + 2;

                            g.DrawString(headerstr, rulerheaderfont, blackBrush,
                                new Point(headerxpos, y - textheight / 2 + 2));
                            if (bodystr != "")
                                g.DrawString(bodystr, m_LabelFont, blackBrush, new Point(x, ytop + 2));
                        }
                    }
                } // for
            }
            catch (Exception e)
            {
                // Any drawing exception is written to the console and ends this pass, so later
                // labels in the list are not drawn this time.
                Console.WriteLine(e);
            }
        }

        private void DrawAnnotMarkers(C1.Win.C1Chart.C1Chart chart, Graphics g)
        {
            if (m_AnnotList == null)
                return;

            try
            {
                // For each visible tooltip with a chart group and a marker x in the visible x
                // range, draws the marker image centred on datxpt/datypt, shifted by
                // markerxoffset. A 2-pixel line then joins the marker to the label centre.
                for (int i = 0; i < m_AnnotList.Count; i++)
                {
                    if (!m_AnnotList[i].visible)
                        continue;

                    if (m_AnnotList[i].type == AnnotType.TOOLTIP ||
                        m_AnnotList[i].type == AnnotType.EVENT_TOOLTIP)
                    {
                        int grpidx = m_AnnotList[i].groupindex;
                        if (grpidx >= 0)
                        {
                            // if marker is not on the chart, don't draw it
                            double x1 = m_AnnotList[i].datxpt / m_XScaleMult;
                            if (x1 >= chart.ChartArea.AxisX.Min && x1 <= chart.ChartArea.AxisX.Max)
                            {

                                // hcoords
                                int x = 0;
                                int y = 0;
                                DataCoordToCoord(chart, grpidx,
                                    m_AnnotList[i].datxpt / m_XScaleMult, m_AnnotList[i].datypt, ref x, ref y);

                                // draw annotation position icon
                                Image annotIcon = MainForm.Get().AnnotMarker;
                                g.DrawImage(MainForm.Get().AnnotMarker,
                                    x-annotIcon.Width/2 + m_AnnotList[i].markerxoffset,
                                    y-annotIcon.Height/2);
                                
                                // draw line to associated point
                                int annotlabelx = x + m_AnnotList[i].markerxoffset;
                                int annotlabely = y;
                                int datax = 0;
                                int datay = 0;
                                Pen linePen = new Pen(Color.Black, 2f);

                                DataCoordToCoord(chart, grpidx,
                                    m_AnnotList[i].datx / m_XScaleMult, m_AnnotList[i].daty, ref datax, ref datay);
                                g.DrawLine(linePen, annotlabelx, annotlabely, datax, datay);
                            }
                        }
                    }
                } // for
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void DrawRulers(C1.Win.C1Chart.C1Chart chart, Graphics g)
        {

            // HORIZ_RULER items draw two vertical bars spanning the y axis at datxpt and datypt.
            // VERT_RULER items draw two horizontal bars spanning the x axis at their y values.
            // Each ruler also gets a double-headed arrow between its bars at the label's height.
            for (int i = 0; i < m_AnnotList.Count; i++)
            {
                int x = 0;
                int y = 0;
                int xx = 0;
                int yy = 0;

                if (m_AnnotList[i].type == AnnotType.HORIZ_RULER)
                {
                    int idx = i;
                    DataCoordToCoord(chart, 0,
                        m_AnnotList[idx].datxpt / m_XScaleMult, chart.ChartArea.AxisY.Min, ref x, ref y);
                    DataCoordToCoord(chart, 0,
                        m_AnnotList[idx].datxpt / m_XScaleMult, chart.ChartArea.AxisY.Max, ref xx, ref yy);
                    // The bar is shifted left by half the pen width, so with the 3-pixel pen its
                    // right edge lands near the data position.
                    g.DrawLine(m_HorizRulerPen, x - m_HorizRulerPen.Width / 2.0f, y, xx - m_HorizRulerPen.Width / 2.0f, yy);

                    DataCoordToCoord(chart, 0,
                        m_AnnotList[idx].datypt / m_XScaleMult, chart.ChartArea.AxisY.Min, ref x, ref y);
                    DataCoordToCoord(chart, 0,
                        m_AnnotList[idx].datypt / m_XScaleMult, chart.ChartArea.AxisY.Max, ref xx, ref yy);
                    g.DrawLine(m_HorizRulerPen, x - m_HorizRulerPen.Width / 2.0f, y, xx - m_HorizRulerPen.Width / 2.0f, yy);

                    double labeldaty = m_AnnotList[idx].daty;
                    DataCoordToCoord(chart, 0,
                        m_AnnotList[idx].datxpt / m_XScaleMult,
                        labeldaty, ref x, ref y);
                    DataCoordToCoord(chart, 0,
                        m_AnnotList[idx].datypt / m_XScaleMult,
                        labeldaty, ref xx, ref yy);
                    // compute height of arrow based on size of label that includes arrow
                    int txtheight = m_AnnotList[idx].size.Height;
                    // The arrow's y is clamped the same way as the ruler label in DrawLabels, so
                    // the arrow stays inside the label's allowed band.
                    int topedge = chart.ChartArea.PlotArea.Location.Y + (txtheight / 2);
                    int bottomedge = topedge + chart.ChartArea.PlotArea.Size.Height - txtheight;
                    int clipy = y;
                    if (clipy > bottomedge)
                        clipy = bottomedge;
                    else if (clipy < topedge)
                        clipy = topedge;

                    float arrowwidth = 2.0f;
                    float arrowheight = 3.0f;
                    Pen arrowPen = new Pen(m_HorizRulerColor);
                    arrowPen.Width = m_RulerWidth;
                    arrowPen.StartCap = System.Drawing.Drawing2D.LineCap.Custom;
                    arrowPen.CustomStartCap = new AdjustableArrowCap(arrowwidth, arrowheight);
                    arrowPen.EndCap = System.Drawing.Drawing2D.LineCap.Custom;
                    arrowPen.CustomEndCap = new AdjustableArrowCap(arrowwidth, arrowheight);

                    // The arrow runs left to right whatever the bar order, inset from the bars by
                    // one and two pen widths. With bars at 100 and 200 and width 3, it runs from
                    // 103 to 194.
                    float xleft = (float)x;
                    float xright = (float)xx;
                    if (x > xx)
                    {
                        xleft = (float)xx;
                        xright = (float)x;
                    }
                    g.DrawLine(arrowPen, xleft + m_RulerWidth, clipy, xright - m_RulerWidth*2, clipy);
                }

                if (m_AnnotList[i].type == AnnotType.VERT_RULER)
                {
                    int idx = i;
                    DataCoordToCoord(chart, 0, chart.ChartArea.AxisX.Min,
                        m_AnnotList[idx].datxpt, ref x, ref y);
                    DataCoordToCoord(chart, 0, chart.ChartArea.AxisX.Max,
                        m_AnnotList[idx].datxpt, ref xx, ref yy);
                    g.DrawLine(m_VertRulerPen, x - m_VertRulerPen.Width / 2.0f, y, xx - m_VertRulerPen.Width / 2.0f, yy);

                    DataCoordToCoord(chart, 0, chart.ChartArea.AxisX.Min,
                        m_AnnotList[idx].datypt, ref x, ref y);
                    DataCoordToCoord(chart, 0, chart.ChartArea.AxisX.Max,
                        m_AnnotList[idx].datypt, ref xx, ref yy);
                    g.DrawLine(m_VertRulerPen, x - m_VertRulerPen.Width / 2.0f, y, xx - m_VertRulerPen.Width / 2.0f, yy);

                    // For vertical rulers the arrow is drawn at the label's x position, between
                    // the two bar y values.
                    double labeldatx = m_AnnotList[idx].datx / m_XScaleMult;
                    DataCoordToCoord(chart, 0,
                        labeldatx, m_AnnotList[idx].datxpt,
                        ref x, ref y);
                    DataCoordToCoord(chart, 0,
                        labeldatx, m_AnnotList[idx].datypt,
                        ref xx, ref yy);

                    // compute height of arrow based on size of label that includes arrow
                    int txtheight = m_AnnotList[idx].size.Height;
                    int topedge = chart.ChartArea.PlotArea.Location.Y + (txtheight / 2);
                    int bottomedge = topedge + chart.ChartArea.PlotArea.Size.Height - txtheight;
                    int clipy = y;
                    if (clipy > bottomedge)
                        clipy = bottomedge;
                    else if (clipy < topedge)
                        clipy = topedge;

                    float arrowwidth = 2.0f;
                    float arrowheight = 3.0f;
                    Pen arrowPen = new Pen(m_VertRulerColor);
                    arrowPen.Width = m_RulerWidth;
                    arrowPen.StartCap = System.Drawing.Drawing2D.LineCap.Custom;
                    arrowPen.CustomStartCap = new AdjustableArrowCap(arrowwidth, arrowheight);
                    arrowPen.EndCap = System.Drawing.Drawing2D.LineCap.Custom;
                    arrowPen.CustomEndCap = new AdjustableArrowCap(arrowwidth, arrowheight);

                    // Same ordering and inset as the horizontal arrow, applied to the y endpoints.
                    float ytop = (float)y;
                    float ybottom = (float)yy;
                    if (y > yy)
                    {
                        ytop = (float)yy;
                        ybottom = (float)y;
                    }
                    g.DrawLine(arrowPen, x, ytop + m_RulerWidth, x, ybottom- m_RulerWidth*2);
                }
            } // for
        }
        // main paint event for annotations
        public void Annot_PaintPlotArea(C1.Win.C1Chart.C1Chart ch, Graphics g)
        {
            // Paint entry point, where the order matters. It reloads from the file without
            // invalidating (painting is already under way) and clips to the plot. It then
            // refreshes group indexes so tooltips of removed channels hide, and draws markers,
            // ruler bars and labels so the labels sit on top.
            if (m_AnnotList == null) 
                return;

            MainForm.Get().CheckForNewConfig();     // for cross proces locking clip comm

            Update(false);      // update changes from other procs

            // With no series in group 0, nothing is drawn.
            if (ch.ChartGroups[0].ChartData.SeriesList.Count == 0)
                return;

            // clip to plot area
            Rectangle t = new Rectangle(ch.ChartArea.PlotArea.Location.X, ch.ChartArea.PlotArea.Location.Y,
                ch.ChartArea.PlotArea.Size.Width, ch.ChartArea.PlotArea.Size.Height);
            Region r = new Region(t);
            g.Clip = r;

            // reset tooltip annotations that are associated with deleted channels
            RefreshLabels(ch);
            DrawAnnotMarkers(ch, g);

            DrawRulers(ch, g);
            DrawLabels(ch, g);
        }

        private void ResizeTextBox(TextBox tb)
        {
            // find text size
            Size reqsz;
            // Sizes the box to its text. The box is then pulled left or up so it does not pass the
            // plot's right or bottom edge, measured as chart location plus plot offset. Left and
            // top are not limited. Example: a box at x 480, 60 wide, with a right edge at 520
            // moves to x 460.
            GetTextBoxSize(tb, out reqsz);          // reqsz points to size of text

            int reqx = tb.Location.X;
            int reqy = tb.Location.Y;

            // bump text box if necessary
            tb.Height = reqsz.Height;
            tb.Width = reqsz.Width;

            int rightedge = m_Chart.Location.X + m_Chart.ChartArea.PlotArea.Location.X + m_Chart.ChartArea.PlotArea.Size.Width;
            int bottomedge = m_Chart.Location.Y + m_Chart.ChartArea.PlotArea.Location.Y + m_Chart.ChartArea.PlotArea.Size.Height;
            if (reqx + reqsz.Width > rightedge)
                reqx = rightedge - reqsz.Width;
            if (reqy + reqsz.Height > bottomedge)
                reqy = bottomedge - reqsz.Height;

            tb.Location = new Point(reqx, reqy);
        }

        private void GetTextBoxSize(TextBox tb, out Size sz)
        {
            // Measures the box text with the box's own Graphics and adds 5 pixels each way, with a
            // 20-pixel minimum. Text measuring 60 by 13 gives 65 by 20, since 18 is raised to 20.
            // A trailing \r\n adds 12 to the height.
            TextFormatFlags tff = TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl;
            int pad = 3;        // hack needed to make the annotation box include all the text
            int border = 2;
            sz = new Size();

            // find text size
            string str = tb.Text;
            sz = TextRenderer.MeasureText(tb.CreateGraphics(), str, m_LabelFont, sz, tff);

            // compute size of text box based on string and edit size
            int requiredheight = sz.Height + border + pad;
            // compute new size if text has ended in \r\n
            if (str.EndsWith("\r\n"))
                requiredheight += (12);
            if (requiredheight < 20)
                requiredheight = 20;
            int requiredwidth = sz.Width + border + pad;
            if (requiredwidth < 20)
                requiredwidth = 20;

            sz.Height = requiredheight;
            sz.Width = requiredwidth;
        }

        private void GetLabelSize(string str, out Size sz)
        {
            // Same sizing as GetTextBoxSize, without needing a control or Graphics, so it can be
            // used before any paint, as in drops and new notes.
            TextFormatFlags tff = TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl;
            int pad = 3;        // hack needed to make the annotation box include all the text
            int border = 2;
            sz = new Size();

            // find text size
            sz = TextRenderer.MeasureText(str, m_LabelFont, sz, tff);

            // compute size of text box based on string and edit size
            int requiredheight = sz.Height + border + pad;
            // compute new size if text has ended in \r\n
            if (str.EndsWith("\r\n"))
                requiredheight += (12);
            if (requiredheight < 20)
                requiredheight = 20;
            int requiredwidth = sz.Width + border + pad;
            if (requiredwidth < 20)
                requiredwidth = 20;

            sz.Height = requiredheight;
            sz.Width = requiredwidth;
        }

        private void GetLabelSize(Graphics g, string str, out Size sz)
        {
            // Height is padded like the other sizers, but width is the measured width with no
            // padding. Trailing spaces are counted, so a label ending in spaces keeps them inside
            // its box.
            int pad = 3;        // hack needed to make the annotation box include all the text
            int border = 2;
            sz = new Size();

            // find text size
            SizeF ssz = g.MeasureString(str, m_LabelFont, new PointF(0, 0), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
            sz.Width = (int)ssz.Width;
            sz.Height = (int)ssz.Height;

            // compute size of text box based on string and edit size
            int requiredheight = sz.Height + border + pad;
            // compute new size if text has ended in \r\n
            if (str.EndsWith("\r\n"))
                requiredheight += (12);
            if (requiredheight < 20)
                requiredheight = 20;
            int requiredwidth = sz.Width;
            if (requiredwidth < 20)
                requiredwidth = 20;

            sz.Height = requiredheight;
            sz.Width = requiredwidth;
        }

        private void GetRulerLabelSize(string strheader, string strbody, out Size sz, out Size szheader, out Size szbody)
        {
            // The height stacks the bold header and the body with 1 pixel between them plus 5 for
            // padding and border. The width is the wider of the two plus 2. Example: header 50 by
            // 13 and body 80 by 13 give 82 by 32.
            TextFormatFlags tff = TextFormatFlags.TextBoxControl;
            Font headerfont = new Font(m_LabelFont, FontStyle.Bold);
            szheader = new Size();
            szbody = new Size();
            szheader = TextRenderer.MeasureText(strheader, headerfont, szheader, tff);
            szbody = TextRenderer.MeasureText(strbody, m_LabelFont, szbody, tff);
            int pad = 3;        // hack needed to make the annotation box include all the text
            int border = 2;
            sz = new Size();
            sz.Height = szheader.Height + 1 + szbody.Height + border + pad;
            sz.Width = border;
            if (szheader.Width > szbody.Width)
                sz.Width += szheader.Width;
            else
                sz.Width += szbody.Width;
        }

        private void GetRulerLabelSize(Graphics g, string strheader, string strbody, out Size sz, out Size szheader, out Size szbody)
        {

            // The paint-time version of the ruler sizer. The header width gets 2 extra pixels for
            // bold text, and no border is added to the overall width.
            Font headerfont = new Font(m_LabelFont, FontStyle.Bold);
            szheader = new Size();
            szbody = new Size();
            SizeF ssz = g.MeasureString(strheader, headerfont, new PointF(0, 0), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
            szheader.Height = (int)ssz.Height;
            szheader.Width = (int)ssz.Width + 2;    // bump hdr for bold text and round

            ssz = g.MeasureString(strbody, m_LabelFont, new PointF(0, 0), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
            szbody.Height = (int)ssz.Height;
            szbody.Width = (int)ssz.Width;             // round

            int pad = 3;        // hack needed to make the annotation box include all the text
            int border = 2;

            sz = new Size();
            sz.Height = szheader.Height + 1 + szbody.Height + border + pad;
            sz.Width = 0; ;     // don't add pad and border, it is in actual width of string
            if (szheader.Width > szbody.Width)
                sz.Width += szheader.Width;
            else
                sz.Width += szbody.Width;
        }

        public void Annot_TextChanged(object sender, EventArgs e) 
        {
            // Resizes the box on every text change, so it grows and stays inside the plot as the
            // user types.
            ResizeTextBox(AnnotEdit);
        }

        public List<AnnotationItem> GetAnnotList()
        {
            // Returns the live list itself, so changes made by the caller affect what is drawn and
            // hit-tested here.
            return m_AnnotList;
        }

        // Updates annotation positions if markers are in a bar chart group
        public void ComputeMarkerOffsets(C1.Win.C1Chart.C1Chart ch, float rng, float mag)
        {
            // For bar charts only, gives each item the horizontal offset of its series' slot
            // within a bar group. rng is a width in data units and mag scales its pixel width.
            // Example: rng spanning 40 pixels with mag 1.5 gives 60, and three series give
            // 20-pixel slots. Channels 0, 1 and 2 get offsets -20, 0 and +20. Items whose chan
            // matches no series get 0.
            if (ch.ChartGroups[0].ChartType != C1.Win.C1Chart.Chart2DTypeEnum.Bar)
                return;
            int cnt = ch.ChartGroups[0].ChartData.SeriesList.Count;
            if (cnt <= 0)
                return;

            string[] chans = new string[cnt];

            for (int i = 0; i < cnt; i++)
            {
                C1.Win.C1Chart.ChartDataSeries cds = ch.ChartGroups[0].ChartData.SeriesList[i];
                chans[i] = cds.Label;
            }

            // find channel positions, compute positions at expanded size and divide annot into visible slots
            int x0 = 0;
            int y0 = 0;
            // The pixel distance between data x 0 and data x rng is the width that is split among
            // the series.
            ch.ChartGroups[0].DataCoordToCoord(0, 0, ref x0, ref y0);
            int x1 = 0;
            int y1 = 0;
            ch.ChartGroups[0].DataCoordToCoord(rng, 0, ref x1, ref y1);
            float dist = (x1-x0) * mag;                 // expanded size
            // compute zoomed dist
            float segsz = dist / cnt;

            // for each annotation, find channel index and compute pixel pos
            for (int i = 0; i < m_AnnotList.Count; i++)
            {
                int foundidx = -1;
                for (int j = 0; j < cnt; j++)
                {
                    if (m_AnnotList[i].chan == chans[j])
                    {
                        foundidx = j;
                        break;
                    }
                }

                if (foundidx >= 0)
                {
                    int annotx = 0;
                    int annoty = 0;
                    // The marker's unshifted pixel x. The offset is measured from it, so only the
                    // relative shift is stored.
                    ch.ChartGroups[0].DataCoordToCoord(m_AnnotList[i].datxpt/m_XScaleMult, 0, ref annotx, ref annoty);

                    int ox1 = annotx - (int)(dist / 2) + (int)(segsz / 2);
                    m_AnnotList[i].markerxoffset = (int)Math.Round(ox1 - annotx + (segsz * foundidx));
                }
                else
                    m_AnnotList[i].markerxoffset = 0;
            }
        }

        // sync horiz rulers
        public void SyncHorizRulers(Annotations annot)
        {
            // delete this channels rulers from db
            for (int i = m_AnnotList.Count - 1; i >= 0; i--)
            {
                // delete this channels rulers
                if (m_AnnotList[i].type == AnnotType.HORIZ_RULER)
                {
                    // Replaces this chart's horizontal rulers with copies of those in annot. Own
                    // rulers are deleted from the file and the list first, scanning backwards so
                    // RemoveAt does not skip the item after each removal.
                    MainForm.Get().m_AnnotFile.DeleteAnnotItem(m_AnnotList[i]);
                    m_AnnotList.RemoveAt(i);
                }
            }

            // add in other channels
            for (int i = 0; i < annot.m_AnnotList.Count; i++)
            {
                if (annot.m_AnnotList[i].type == AnnotType.HORIZ_RULER)
                {
                    // Each copy is a new item from the annotation file for this chart, with its
                    // own afid. Text, keys and all four positions are copied. Size, visibility and
                    // markerxoffset are not copied.
                    AnnotationItem ani = MainForm.Get().m_AnnotFile.GetNewAnnotItem(m_ChartID);
                    ani.type = annot.m_AnnotList[i].type;
                    ani.str = annot.m_AnnotList[i].str;
                    ani.evid = annot.m_AnnotList[i].evid;
                    ani.chan = annot.m_AnnotList[i].chan;
                    ani.pagedef = annot.m_AnnotList[i].pagedef;
                    ani.chidx = annot.m_AnnotList[i].chidx;
                    ani.datx = annot.m_AnnotList[i].datx;
                    ani.daty = annot.m_AnnotList[i].daty;
                    ani.datxpt = annot.m_AnnotList[i].datxpt;
                    ani.datypt = annot.m_AnnotList[i].datypt;

                    m_AnnotList.Add(ani);
                    MainForm.Get().m_AnnotFile.UpdateAnnotItem(m_ChartID, ani);
                    Update();
                }
            }
        }

    } // class Annotations
} // namespace
