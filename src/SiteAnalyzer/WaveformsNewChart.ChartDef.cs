/*
 * Nested data holders for a waveform chart form. ChartDef describes one chart: its content, its
 * title, nominal and rated settings, and on/off flags for 11 voltage, 6 current and 3 power
 * channels. PageDef groups ChartDefs under a page name and title. ChartInfo pairs a ChartDef with
 * per-chart runtime state: y-axis ranges, zoom and move positions, and three counters. ZoomButtons
 * holds the back, reset and forward buttons.
 */
namespace SiteAnalyzer
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using C1.Win.C1Chart;

    public partial class WaveformsNewChart : Form
    {
        private class ZoomButtons
        {
            public Button back;
            public Button reset;
            public Button forward;
        }
        public class ChartDef
        {
            public string content = "";
            public string title = "";
            public bool devusenominal = true;
            public float ratedval = Single.MaxValue;
            public string ratedvalstr = "";
            public bool[] vchans = new bool[11];
            public bool[] cchans = new bool[6];
            public bool[] powchans = new bool[3];
            public ChartDef()
            {
                content = "";
                title = "";
                devusenominal = true;
                ratedval = Single.MaxValue;
                ratedvalstr = "";
                vchans = new bool[11];
                cchans = new bool[6];
                powchans = new bool[3];
            }
            /// <summary>
            /// Copies into new arrays element by element, so later edits to the copy's channel
            /// flags never reach df. The loops run to this instance's lengths (11, 6, 3), so df's
            /// arrays must be at least that long or an IndexOutOfRangeException is thrown.
            /// </summary>
            public ChartDef(ChartDef df)
            {
                content = df.content;
                title = df.title;
                devusenominal = df.devusenominal;
                ratedval = df.ratedval;
                ratedvalstr = df.ratedvalstr;
                for (int i = 0; i < vchans.Length; i++) vchans[i] = df.vchans[i];
                for (int i = 0; i < cchans.Length; i++) cchans[i] = df.cchans[i];
                for (int i = 0; i < powchans.Length; i++) powchans[i] = df.powchans[i];
            }
        }

        public class PageDef
        {
            public string name = "";
            public string title = "";
            public List<ChartDef> charts = new List<ChartDef>();
        }
        public class ChartInfo
        {
            public ChartDef chartdef;
            public YAxisRangeMenu yaxismenu = new YAxisRangeMenu();
            public Annotations annot;
            /// <summary>
            /// Holds exactly two ranges, and the constructor makes both non-null.
            /// </summary>
            public YAxisRangeMenu.AxisRange[] yaxisranges;
            public ZoomSetting zoomsetting;
            public bool zoomactive;
            public int zoomstartx;
            public int zoomendx;
            public float movestart;
            public int vct;
            public int cct;
            public int fct;
            /// <summary>
            /// Annot is left null and the counters start at zero.
            /// </summary>
            public ChartInfo()
            {
                zoomsetting = new ZoomSetting();
                zoomactive = false;
                chartdef = new ChartDef();
                yaxisranges = new YAxisRangeMenu.AxisRange[2];
                yaxisranges[0] = new YAxisRangeMenu.AxisRange();
                yaxisranges[1] = new YAxisRangeMenu.AxisRange();
            }
        }
    }
}
