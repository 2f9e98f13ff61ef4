/*
 * Defines the object model that XmlSerializer writes to and reads from the UView configuration
 * XML. UViewConfig is the root: it holds scalar settings plus lists of PowerChart, WaveshapePage
 * (each of which owns WaveshapeChart entries), ColorRegion and ChartRangeVals. Each nested class
 * has a parameterless constructor, which XmlSerializer needs, and those constructors call Reset,
 * so an object starts with non-null lists and empty strings before any XML values are applied. The
 * Add methods append to the lists that Reset created. The XmlType, XmlElement and XmlArray names
 * fix the element names that UViewConfigFile puts on disk.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace SiteAnalyzer
{
    /// <summary>
    /// UView Config definitions
    /// </summary>
    public class UViewConfigDef
    {
        // allows to check the version of the serialized object
        private const string UVIEW_CONFIG_VER = "0";

        //Constructor
        public UViewConfigDef()
        {
        }

        #region "Power Wave Shape Chart"
        /// <summary>
        /// Holds one power chart entry: a name, a title and an ordered list of strings, such as the
        /// "L1 KVA Avg" entries built in UViewConfigFile.Test.
        /// </summary>
        [XmlType("PowerChart")]
        public class PowerChart
        {
            [XmlElement("name", DataType = "string")]
            public string name { get; set; }

            [XmlElement("title", DataType = "string")]
            public string title { get; set; }

            /// <summary>
            /// Each string is written as a powerchart element inside PowerChartList, in the order
            /// the AddChart calls were made.
            /// </summary>
            [XmlArray("PowerChartList"), XmlArrayItem("powerchart")]
            public List<string> pcharts { get; set; }
 
            public PowerChart()
            {
                // Reset runs before any XML is applied, so pcharts is never null and AddChart can
                // be called on a new object right away.
                Reset();
            }

            public void AddChart(string chart)
            {
                pcharts.Add(chart);
                return;
            }

            /// <summary>
            /// This method is private, so only the constructor can clear a chart. Assigning a new
            /// list drops any strings added before.
            /// </summary>
            private void Reset()
            {
                name = "";
                title = "";
                pcharts = new List<string>();
                return;
            }
        }
        #endregion

        #region "Waveshape Chart"
        /// <summary>
        /// Describes one chart on a waveshape page. It holds a content label, a title, a devtype
        /// flag and a devratedval value as text, plus three integer lists (vchans, cchans,
        /// powchans), each serialized in its own wrapped array.
        /// </summary>
        [XmlType("WaveshapeChart")]
        public class WaveshapeChart
        {
            [XmlElement("content", DataType = "string")]
            public string content { get; set; }

            [XmlElement("title", DataType = "string")]
            public string title { get; set; }

            [XmlElement("devtype", DataType = "string")]
            public string devtype { get; set; }

            [XmlElement("devratedval", DataType = "string")]
            public string devratedval { get; set; }

            [XmlArray("VChanList"), XmlArrayItem("vchan")]
            public List<int> vchans { get; set; }

            [XmlArray("CChanList"), XmlArrayItem("cchan")]
            public List<int> cchans { get; set; }

            [XmlArray("PowChanList"), XmlArrayItem("powchan")]
            public List<int> powchans { get; set; }


            public WaveshapeChart()
            {
                Reset();
            }

            /// <summary>
            /// Reset runs first so that every list exists. Content is set afterwards and the other
            /// fields keep their Reset defaults, for example devtype "Nominal".
            /// </summary>
            public WaveshapeChart(string wscontent)
            {
                Reset();
                content = wscontent;
            }

            /// <summary>
            /// Channel numbers are appended as given; the code does not check duplicates or ranges,
            /// and the same applies to AddCChan and AddPowChan.
            /// </summary>
            public void AddVChan(int vchan)
            {
                vchans.Add(vchan);
                return;
            }

            public void AddCChan(int cchan)
            {
                cchans.Add(cchan);
                return;
            }

            public void AddPowChan(int powchan)
            {
                powchans.Add(powchan);
                return;
            }

            /// <summary>
            /// Maps the setting to its stored text: false gives "Rated" and true gives "Nominal".
            /// GetDevTypeBool reads the text back by calling this method, so both directions stay
            /// tied to the same strings.
            /// </summary>
            public static string GetDevTypeStr(bool usenominal)
            {
                string typestr;

                if (usenominal == false)
                {
                    typestr = "Rated";
                }
                else
                {
                    typestr = "Nominal";
                }
                return typestr;
            }

            public static bool GetDevTypeBool(string devtype)
            {
                bool usenominal;

                // Only an exact, case-sensitive "Rated" yields false. Any other text, including
                // "Nominal", "rated", an empty string or null, yields true, so an unrecognised
                // devtype reads back as nominal.
                if (devtype == GetDevTypeStr(false))
                {
                    usenominal = false;
                }
                else
                {
                    usenominal = true;
                }
                return usenominal;
            }

            private void Reset()
            {
                content = "";
                title = "";
                devtype = GetDevTypeStr(true);  // default to "Nominal"
                devratedval = "";
                vchans = new List<int>();
                cchans = new List<int>();
                powchans = new List<int>();
                return;
            }
        }
        #endregion

        #region "Waveshape Page"
        /// <summary>
        /// Holds a named page of WaveshapeChart objects, serialized inside WaveshapeChartList; the
        /// order of charts on the page follows the AddChart calls.
        /// </summary>
        [XmlType("WaveshapePage")]
        public class WaveshapePage
        {
            [XmlElement("name", DataType = "string")]
            public string name { get; set; }

            [XmlElement("title", DataType = "string")]
            public string title { get; set; }

            [XmlArray("WaveshapeChartList"), XmlArrayItem("WaveshapeChart")]
            public List<WaveshapeChart> waveshapechartlist { get; set; }

            public WaveshapePage()
            {
                Reset();
            }

            /// <summary>
            /// This method is public, so a caller can clear a page in place. It assigns a new list
            /// instead of clearing the old one, so any reference still held to the previous list
            /// keeps its charts.
            /// </summary>
            public void Reset()
            {
                name = "";
                title = "";
                waveshapechartlist = new List<WaveshapeChart>();
                return;
            }

            public void AddChart(WaveshapeChart wschart)
            {
                waveshapechartlist.Add(wschart);
                return;
            }
        }
        #endregion

        #region "Color Region"
        /// <summary>
        /// Holds one region record for a chart: an id, the chart it belongs to, x and y bounds, an
        /// enable flag, an order index and a color stored as an int. The class has no XmlType
        /// attribute, so the serializer uses the class name for the type.
        /// </summary>
        public class ColorRegion
        {
            [XmlElement("regionid")]
            public int regionid { get; set; }
            /// <summary>
            /// This property has no XmlElement attribute but is public, so XmlSerializer still
            /// writes it under the element name chartid.
            /// </summary>
            public RegionsFile.ChartID chartid  { get; set; }

            [XmlElement("name", DataType = "string")]
            public string name { get; set; }

            [XmlElement("enable")]
            public bool enable { get; set; }

            [XmlElement("orderidx", DataType = "int")]
            public int orderidx { get; set; }

            [XmlElement("ymin", DataType = "float")]
            public float ymin { get; set; }

            [XmlElement("ymax", DataType = "float")]
            public float ymax { get; set; }

            [XmlElement("xmin", DataType = "float")]
            public float xmin { get; set; }

            [XmlElement("xmax", DataType = "float")]
            public float xmax { get; set; }

            [XmlElement("color", DataType = "int")]
            public int color { get; set; }


            public ColorRegion()
            {
                Reset();
            }

            // shallow copy constructor
            public ColorRegion(ColorRegion cr)
            {
                // Copies every property, including regionid and chartid, which Reset leaves alone.
                // Name is an immutable string, so sharing its reference does not link the two
                // copies.
                regionid = cr.regionid;
                chartid = cr.chartid;
                name = cr.name;
                enable = cr.enable;
                orderidx = cr.orderidx;
                ymin = cr.ymin;
                ymax = cr.ymax;
                xmin = cr.xmin;
                xmax = cr.xmax;
                color = cr.color;
                return;
            }

            /// <summary>
            /// Clears the display values but keeps regionid and chartid, so a reset region still
            /// refers to the same id and chart.
            /// </summary>
            public void Reset()
            {
                name = "";
                enable = false;
                orderidx = 0;
                ymin = 0;
                ymax = 0;
                xmin = 0;
                xmax = 0;
                color = 0;
                return;
            }
        }
        #endregion

        #region "ChartRangeVals"
        /// <summary>
        /// Holds a list of range strings for one axis (axisid) of one chart (chartname). The values
        /// stay as text and are not parsed here.
        /// </summary>
        [XmlType("ChartRangeVals")]
        public class ChartRangeVals
        {
            [XmlElement("chartname", DataType = "string")]
            public string chartname { get; set; }
            [XmlElement("axisid", DataType = "string")]
            public string axisid { get; set; }

            [XmlArray("RangeVals"), XmlArrayItem("RangeVal")]
            public List<string> rangevals { get; set; }

            public ChartRangeVals()
            {
                Reset();
            }

            /// <summary>
            /// Reset runs first so that rangevals exists, then the two names are set.
            /// </summary>
            public ChartRangeVals(string cname, string aid)
            {
                Reset();
                chartname = cname;
                axisid = aid;
            }

            public void Add(string rangeval)
            {
                rangevals.Add(rangeval);
            }

            public void Reset()
            {
                chartname = "";
                axisid = "";
                rangevals = new List<string>();
            }
        }
        #endregion

        #region "Uview Config"
        /// <summary>
        /// Root of the configuration document, written as the UViewConfig element. Numeric settings
        /// are kept as strings and are not parsed in this class, so any text, valid number or not,
        /// survives a save and load unchanged.
        /// </summary>
        [XmlRoot("UViewConfig")]
        public class UViewConfig
        {
            [XmlElement("version", DataType = "string")]
            public string ver { get; set; }            // integer value stored as string
            
            [XmlElement("PhaseCurrMult", DataType = "string")]
            public string phasecurrmult { get; set; }  // float value stored as string

            [XmlElement("NeutCurrMult", DataType = "string")]
            public string neutcurrmult { get; set; }   // float value stored as string

            [XmlElement("WaveformPageDef", DataType = "string")]
            public string wfpagedef { get; set; }      // integer value stored as string
            
            [XmlElement("SEWaveformPageDef", DataType = "string")]
            public string sewfpagedef { get; set; }    // integer value stored as string

            [XmlElement("SEWaveformPostfix", DataType = "string")]
            public string sewfpostfix { get; set; }    // free entry string

            [XmlElement("SELogsPostfix", DataType = "string")]
            public string selogspostfix { get; set; }  // free entry string

            [XmlElement("TimeOffset", DataType = "string")]
            public string timeoffset { get; set; }     // integer value stored as string

            [XmlElement("PowerSource", DataType = "string")]
            public string powersource { get; set; }     // integer value stored as string

            /// <summary>
            /// Reset does not assign this array, so on a new object it stays null until a caller or
            /// the XML supplies one.
            /// </summary>
            [XmlArray("RegionColorList"), XmlArrayItem("regioncolor")]
            public int[] regioncolorlist { get; set; }

            /// <summary>
            /// One flag per entry. After Reset the array has five entries; deserialized XML
            /// replaces it with an array of whatever length the file holds.
            /// </summary>
            [XmlArray("InvertCurrentList"), XmlArrayItem("invcurrent")]
            public bool[] invcurrent { get; set; }
            
            [XmlElement("SnapshotFieldNote", DataType = "boolean")]
            public bool snapshotfn { get; set; }  // Fieldnote viewer format enable

            [XmlElement("WaveformFieldNote", DataType = "boolean")]
            public bool waveformfn { get; set; }  // Fieldnote viewer format enable

            [XmlElement("WaveformCustomFieldNote", DataType = "boolean")]
            public bool waveformcustomfn { get; set; }  // Fieldnote viewer format enable

            [XmlElement("HarmonicsFieldNote", DataType = "boolean")]
            public bool harmonicsfn { get; set; }  // Fieldnote viewer format enable

            [XmlElement("FullCycleVRMS", DataType = "boolean")]
            public bool fullcyclevrms { get; set; }  // Full cycle vrms redreads

            [XmlElement("FreqComp", DataType = "boolean")]
            public bool freqcomp { get; set; }  // Freq Comparison
            
            // used for XML serialization
            [XmlArray("PowerChartList"), XmlArrayItem("PowerChart")]
            public List<PowerChart> powerchartlist = new List<PowerChart>();

            // used for XML serialization
            [XmlArray("WaveShapePageList"), XmlArrayItem("WaveshapePage")]
            public List<WaveshapePage> waveshapepagelist = new List<WaveshapePage>();

            // used for XML serialization
            [XmlArray("ColorRegionList"), XmlArrayItem("ColorRegion")]
            public List<ColorRegion> colorregionlist = new List<ColorRegion>();

            // used for XML serialization
            [XmlArray("ChartRangeValsList"), XmlArrayItem("ChartRangeVals")]
            public List<ChartRangeVals> chartrangevalslist = new List<ChartRangeVals>();


            public UViewConfig()
            {
                Reset();
            }

            public void Reset()
            {
                // A nested class can read the enclosing class's private constant, so every new or
                // reset config reports version "0".
                ver = UVIEW_CONFIG_VER;
                // The multipliers default to the text "1.0", not to a float.
                phasecurrmult = "1.0";
                neutcurrmult = "1.0";
                wfpagedef = "";
                sewfpagedef = "";
                sewfpostfix = "";
                selogspostfix = "";
                timeoffset = "";
                powersource = "";
                powerchartlist = new List<PowerChart>();
                waveshapepagelist = new List<WaveshapePage>();
                colorregionlist = new List<ColorRegion>();
                // New bool[5] already holds false in each slot. The loop sets the same value
                // explicitly, so after Reset there are always five false flags.
                invcurrent = new bool[5];
                for(int cnt=0; cnt<invcurrent.Length; cnt++)
                {
                    invcurrent[cnt]= false;
                }
                return;
            }

            /// <summary>
            /// Stores the caller's object itself, not a copy, so later edits to that PowerChart
            /// show up in the config; AddWaveshapePage works the same way.
            /// </summary>
            public void AddPowerChart(PowerChart powerchart)
            {
                powerchartlist.Add(powerchart);
                return;
            }

            public void AddWaveshapePage(WaveshapePage waveshapepage)
            {
                waveshapepagelist.Add(waveshapepage);
                return;
            }

            public void AddChartRangeList(ChartRangeVals crv)
            {
                return;
            }
        }
        #endregion
    }
}
