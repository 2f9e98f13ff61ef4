/*
 * Shows one recorded transient event on two charts: the high-frequency voltage record on c1Chart1
 * in microseconds, and the low-frequency voltage on c1Chart2 in milliseconds, optionally with a
 * rebuilt sine and the current trace. The event list is the shared event log table seen through a
 * DataView filtered by event type, date range and the ten channel checkboxes; the combo box bound
 * to that view supplies the selected event ID. Import creates the three data file readers,
 * FillForm binds and selects the first event, and each selection resets the zoom fields and calls
 * DrawHFChart and DrawLFChart, which open, read and close the files. Mouse drags on either chart
 * turn pixel positions into sample indices held in the m_EH* and m_EL* fields, and the same
 * drawing methods fill off-screen charts for printing. The HF display mode and the export path are
 * kept in the registry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using C1.Win.C1Chart;
using Microsoft.Win32;
using C1.C1Preview;
using CalreRen;
using System.Linq;

namespace SiteAnalyzer
{
    public partial class Transients : Form
    {
        /// <summary>
        /// Samples per AC cycle in the voltage record. The LF zoom indices count in these samples,
        /// so the default window of two cycles is 0..511.
        /// </summary>
        private const int DEFAULT_VSPC = (256); //samples per cycle default to this
        /// <summary>
        /// Samples per cycle in the current record, half the voltage rate, so a voltage index maps
        /// to a current index by multiplying by 128/256 = 0.5.
        /// </summary>
        private const int DEFAULT_CSPC = (128); //samples per cycle default to this
        /// <summary>
        /// Static and only read in this class; every cycle-based time formula in the form divides
        /// by these values.
        /// </summary>
        private static int m_VoltsSamplesPerCycle = DEFAULT_VSPC;
        private static int m_CurrSamplesPerCycle = DEFAULT_CSPC;
        /// <summary>
        /// HF zoom window. The float fields are positions on the HF time axis; the Idx fields are
        /// indices into m_hfehdat.HFData that DrawHFChart uses for the X axis limits.
        /// </summary>
        private float m_EHZoomStart = 0;
        private int m_EHZoomStartIdx = 0;
        private float m_EHZoomEnd = 0;
        private int m_EHZoomEndIdx = 0;
        /// <summary>
        /// Shift applied to HF sample times so that sample 30 sits at time 0. DrawHFChart sets it
        /// and c1Chart1_MouseUp reuses it to turn times back into indices.
        /// </summary>
        private float m_TOffset = 0;
        /// <summary>
        /// True only while a left-button drag is running on c1Chart1; the two pixel fields below
        /// bound the rubber-band rectangle drawn in c1Chart1_PaintPlotArea.
        /// </summary>
        private bool m_EHZoomActive = false;
        private int m_EHZoomStartX = 0;
        private int m_EHZoomEndX = 0;
        /// <summary>
        /// The same drag state for the LF chart, c1Chart2.
        /// </summary>
        private bool m_ELZoomActive = false;
        private int m_ELZoomStartX = 0;
        private int m_ELZoomEndX = 0;
        /// <summary>
        /// LF zoom window. The floats are in milliseconds and the indices count voltage samples at
        /// m_VoltsSamplesPerCycle.
        /// </summary>
        private float m_ELZoomStart = 0;
        private int m_ELZoomStartIdx = 0;
        private float m_ELZoomEnd = 0;
        private int m_ELZoomEndIdx = 0;
        /// <summary>
        /// Readers for the HF voltage, LF voltage and LF current files. They stay null until Import
        /// runs, and both DrawHFChart and DrawLFChart return early while they are null.
        /// </summary>
        private HFEHDataFile hfeh = null;
        private HFELDataFile hfel = null;
        private HFECDataFile hfec = null;
        /// <summary>
        /// Records last read for the selected event. m_hfehdat backs HF zoom and the HF frequency
        /// button, m_hfeldat backs the LF frequency button, and m_hfecdat.ChanNum identifies the
        /// current channel for the inversion checkbox.
        /// </summary>
        private HFDataFile.HFEHDataType m_hfehdat = new HFDataFile.HFEHDataType();
        private HFDataFile.HFELDataType m_hfeldat = new HFDataFile.HFELDataType();
        private HFDataFile.HFECDataType m_hfecdat = new HFDataFile.HFECDataType();
        /// <summary>
        /// Set by DrawHFChart when the event's HF record was read. DrawForm uses it to hide the HF
        /// chart in AUTO mode.
        /// </summary>
        private bool m_HFDataAvail = false;
        private HFMode m_HFMode = HFMode.ENABLED;
        /// <summary>
        /// Off-screen charts drawn for the printed report. RenderReport replaces them and
        /// butPrint_Click disposes them.
        /// </summary>
        private C1.Win.C1Chart.C1Chart m_PrintChart1 = new C1Chart();
        private C1.Win.C1Chart.C1Chart m_PrintChart2 = new C1Chart();
        /// <summary>
        /// Last export file chosen, read from and written back to the registry.
        /// </summary>
        private string m_DestFile = "";
        private PrintSetupReg m_PrintSetupReg = null;
        /// <summary>
        /// EVTTable is the shared event log table. EVTDataView applies this form's own RowFilter to
        /// it and is the combo box's data source.
        /// </summary>
        private DataTable EVTTable;
        private DataView EVTDataView;
        private Annotations m_c1Chart1Annot;
        private Annotations m_c1Chart2Annot;
        /// <summary>
        /// Date filter range. A start of MinValue means no range has been set yet, which makes
        /// FillForm ask the event log form for one.
        /// </summary>
        private DateTime m_dtStart = DateTime.MinValue;
        private DateTime m_dtEnd = DateTime.MaxValue;
        /// <summary>
        /// Index i holds chkChan(i+1), matching the index passed to VChan_CheckedChanged and the
        /// flags array from MainForm.GetVChans.
        /// </summary>
        private CheckBox[] m_VChanCheckBoxes = new CheckBox[10];
        /// <summary>
        /// Full timestamp of the selected event, including fractional seconds, and the AC frequency
        /// in effect at that time. m_acfreq converts LF sample indices to milliseconds and stays 0
        /// until an event is selected.
        /// </summary>
        private DateTime m_dt = new DateTime();
        private float m_acfreq = 0;
        private YAxisRangeMenu.RangeList m_HFRangeList = new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.AxisRange m_HFAxisRange = new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu m_HFYAxisRangeMenu = new YAxisRangeMenu();
        private YAxisRangeMenu.RangeList m_LFVRangeList = new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.AxisRange m_LFVAxisRange = new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu.RangeList m_LFIRangeList = new YAxisRangeMenu.RangeList();
        private YAxisRangeMenu.AxisRange m_LFIAxisRange = new YAxisRangeMenu.AxisRange();
        private YAxisRangeMenu m_LFYAxisRangeMenu = new YAxisRangeMenu();
        /// <summary>
        /// Set while UpdateDataView changes the RowFilter, so that c1Combo1_SelectedValueChanged
        /// ignores the selection churn caused by rebinding.
        /// </summary>
        private bool m_ComboInit = false;
        /// <summary>
        /// When true, the next Activated event refilters the view; UpdateDataView clears it.
        /// </summary>
        private bool m_UpdateDVRequest = false;
        /// <summary>
        /// Set while the inversion checkbox is changed from code, so its handler redraws without
        /// writing the value back to MainForm.
        /// </summary>
        private bool m_IgnoreInvCurr = false;

        /// <summary>
        /// Registry value name under MainForm.ProgKey that holds the HF mode as 0, 1 or 2.
        /// </summary>
        private const string HFMODE = "HFMode";

        public Transients()
        {
            InitializeComponent();
            // The stored mode is loaded before the combo index is set below, so the combo's
            // handler sees no change in mode and neither saves nor redraws.
            GetRegistryVals();
            label2.Text = "";
            label6.Text = "";
            label5.Text = "";

            // The DataView gets its own RowFilter, so filtering transients here leaves the table
            // itself and other views of it unfiltered.
            EVTTable = MainForm.GetDataTable("EventLogTable");
            EVTDataView = new DataView(EVTTable);

            //Print Setup
            m_PrintSetupReg = new PrintSetupReg("Transients");
            // Loads the saved print setup, including the comment and landscape flag that
            // RenderReport and butPrint_Click use.
            m_PrintSetupReg.ReadRegVals();

            // Each chart gets its own annotation helper, its own edit box and the shared context
            // menu. The unit strings match the axes: microseconds for HF, milliseconds for LF, and
            // volts for both.
            m_c1Chart1Annot = new Annotations(c1Chart1, false, AnnotEdit, contextMenuStrip1);
            m_c1Chart1Annot.SetHorizUnit("usecs");
            m_c1Chart1Annot.SetVertUnit("volts");
            m_c1Chart2Annot = new Annotations(c1Chart2, false, AnnotEdit2, contextMenuStrip1);
            m_c1Chart2Annot.SetHorizUnit("ms");
            m_c1Chart2Annot.SetVertUnit("volts");

            // The order here must match the channel strings in UpdateDataView and the indices
            // passed by the chkChan handlers.
            m_VChanCheckBoxes[0] = chkChan1;
            m_VChanCheckBoxes[1] = chkChan2;
            m_VChanCheckBoxes[2] = chkChan3;
            m_VChanCheckBoxes[3] = chkChan4;
            m_VChanCheckBoxes[4] = chkChan5;
            m_VChanCheckBoxes[5] = chkChan6;
            m_VChanCheckBoxes[6] = chkChan7;
            m_VChanCheckBoxes[7] = chkChan8;
            m_VChanCheckBoxes[8] = chkChan9;
            m_VChanCheckBoxes[9] = chkChan10;

            // Mirrors the mode into the combo using the same 0/1/2 order as the combo items
            // Enabled, Disabled and Auto.
            if (m_HFMode == HFMode.ENABLED)
            {
                cmbHFMode.SelectedIndex = 0;
            }
            else if (m_HFMode == HFMode.DISABLED)
            {
                cmbHFMode.SelectedIndex = 1;
            }
            else
            {
                cmbHFMode.SelectedIndex = 2;
            }

            m_DestFile = GetExportFPath();

            // One font object is shared by all six axes of both charts.
            Font f = new Font("Verdana", 8);
            c1Chart1.ChartArea.AxisX.Font = f;
            c1Chart1.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY.Font = f;
            c1Chart1.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart1.ChartArea.AxisY2.Font = f;
            c1Chart1.ChartArea.AxisY2.ForeColor = Color.Black;
            c1Chart2.ChartArea.AxisX.Font = f;
            c1Chart2.ChartArea.AxisX.ForeColor = Color.Black;
            c1Chart2.ChartArea.AxisY.Font = f;
            c1Chart2.ChartArea.AxisY.ForeColor = Color.Black;
            c1Chart2.ChartArea.AxisY2.Font = f;
            c1Chart2.ChartArea.AxisY2.ForeColor = Color.Black;

            // The range menu adds its items to the shared context menu and calls the parameterless
            // DrawHFChart after the user picks a range. Slot 0 is the primary Y axis.
            m_HFYAxisRangeMenu.Init("Transients", contextMenuStrip1, c1Chart1, DrawHFChart);
            m_HFRangeList.regid = "HFRangeList";
            m_HFYAxisRangeMenu.SetValues(0, m_HFAxisRange, m_HFRangeList);

            // The LF range lists are only named here; Import assigns them to slot 0 for voltage
            // and slot 1 for current on the secondary axis.
            m_LFYAxisRangeMenu.Init("Transients", contextMenuStrip1, c1Chart2, DrawLFChart);
            m_LFVRangeList.regid = "LFVRangeList";
            m_LFIRangeList.regid = "LFIRangeList";
        }

        private void GetRegistryVals()
        {
            // Registry.GetValue returns null when the key path itself is missing. Writing 0
            // creates the key, so the cast below gets a value; a missing value under an existing
            // key returns the default 0.
            if (Registry.GetValue(MainForm.ProgKey, HFMODE, 0) == null)
            {
                Registry.SetValue(MainForm.ProgKey, HFMODE, 0);
            }

            int mode = (int)Registry.GetValue(MainForm.ProgKey, HFMODE, 0);
            // 0 means ENABLED, 1 means DISABLED, and any other number means AUTO. SaveRegistryVals
            // writes back the same mapping.
            if (mode == 0)
            {
                m_HFMode = HFMode.ENABLED;
            }
            else if (mode == 1)
            {
                m_HFMode = HFMode.DISABLED;
            }
            else
            {
                m_HFMode = HFMode.AUTO;
            }
        }

        private void SaveRegistryVals()
        {
            int mode = 0;

            // The inverse of GetRegistryVals, so a mode saved here reads back unchanged.
            if (m_HFMode == HFMode.ENABLED)
            {
                mode = 0;
            }
            else if (m_HFMode == HFMode.DISABLED)
            {
                mode = 1;
            }
            else
            {
                mode = 2;
            }

            Registry.SetValue(MainForm.ProgKey, HFMODE, mode);
        }

        private void FormatComboBox()
        {
            // Column indices follow the column order of the event log table. 0 is the timestamp, 1
            // holds fractional seconds, 2 the event ID, 4 the channel, 5 Vpk, 6 duration, 7 and 8
            // the phase angle and Vrms that DrawLFChart reads, and 9 and 10 average and peak.
            c1Combo1.DropDownWidth = 463;
            c1Combo1.Splits[0].DisplayColumns[0].DataColumn.Caption = "Date\\Time";
            c1Combo1.Splits[0].DisplayColumns[0].Width = 135;
            c1Combo1.Splits[0].DisplayColumns[0].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[0].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            // This NumberFormat sends column 0's display through c1Combo1_FormatText, which
            // appends the fractional seconds.
            c1Combo1.Splits[0].DisplayColumns[0].DataColumn.NumberFormat = "FormatText Event";
            c1Combo1.Splits[0].DisplayColumns[1].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[2].Width = 50;
            c1Combo1.Splits[0].DisplayColumns[2].DataColumn.Caption = "Event ID";
            c1Combo1.Splits[0].DisplayColumns[2].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[2].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[3].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[4].Width = 50;
            c1Combo1.Splits[0].DisplayColumns[4].DataColumn.Caption = "Chan";
            c1Combo1.Splits[0].DisplayColumns[4].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[4].Style.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[5].Width = 50;
            c1Combo1.Splits[0].DisplayColumns[5].DataColumn.Caption = "Vpk";
            c1Combo1.Splits[0].DisplayColumns[5].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[6].Width = 50;
            c1Combo1.Splits[0].DisplayColumns[6].DataColumn.Caption = "Dur";
            c1Combo1.Splits[0].DisplayColumns[6].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[7].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[8].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[9].Width = 50;
            c1Combo1.Splits[0].DisplayColumns[9].DataColumn.Caption = "Avg";
            c1Combo1.Splits[0].DisplayColumns[9].DataColumn.NumberFormat = "Fixed";
            c1Combo1.Splits[0].DisplayColumns[9].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[10].Width = 50;
            c1Combo1.Splits[0].DisplayColumns[10].DataColumn.Caption = "Peak";
            c1Combo1.Splits[0].DisplayColumns[10].DataColumn.NumberFormat = "Fixed";
            c1Combo1.Splits[0].DisplayColumns[10].HeadingStyle.HorizontalAlignment = C1.Win.C1List.AlignHorzEnum.Center;
            c1Combo1.Splits[0].DisplayColumns[11].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[12].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[13].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[14].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[15].Visible = false;
            c1Combo1.Splits[0].DisplayColumns[16].Visible = false;

            // With EventID as both value and display member, SelectedValue is the event ID and
            // setting Text to an ID selects that row, which SetEventID relies on.
            c1Combo1.ValueMember = "EventID";
            c1Combo1.DisplayMember = "EventID";
        }

        private void DrawHFChart()
        {
            // Used as the range menu callback. It draws the on-screen chart and then drops the
            // stored tooltip, whose point may no longer exist.
            DrawHFChart(c1Chart1);
            m_c1Chart1Annot.ClearLastToolTip();
        }

        private void SetHFChartRanges(C1Chart ch, float datlo, float dathi)
        {
            bool disablefix = false;
            // A manual range is used only when GetRangeValues succeeds and changes minrange.
            // Otherwise disablefix falls through to the automatic range below.
            if (!m_HFAxisRange.auto)
            {
                float minrange = float.MaxValue;
                float maxrange = float.MinValue;

                if (YAxisRangeMenu.GetRangeValues(m_HFAxisRange, datlo, dathi, ref minrange, ref maxrange))
                {
                    if (minrange != float.MaxValue)
                    {
                        ch.ChartArea.AxisY.SetMinMax(minrange, maxrange);
                    }
                    else
                    {
                        disablefix = true;
                    }
                }
                else
                {
                    disablefix = true;
                }
            }

            if (m_HFAxisRange.auto || disablefix)
            {
                float minrange = 0.0f;
                float maxrange = 1.0f;

                // The automatic range first widens the data to at least -5..+5 and then adds 10%
                // of the span at each end. For data from -2 to 40 that gives -5..40, a span of 45,
                // and an axis of -9.5..44.5.
                if (datlo > -5.0f)
                {
                    datlo = -5.0f;
                }

                if (dathi < 5.0f)
                {
                    dathi = 5.0f;
                }

                if (datlo != float.MaxValue)
                {
                    float rng1 = dathi - datlo;
                    minrange = datlo - (rng1 * 0.1f);
                    maxrange = dathi + (rng1 * 0.1f);
                }

                ch.ChartArea.AxisY.SetMinMax(minrange, maxrange);
            }
        }

        /// <summary>
        /// Takes the chart as a parameter so RenderCharts can draw the same data into a print
        /// chart. Each failure sets nodata instead of returning, so the chart still gets hidden and
        /// the file is still closed.
        /// </summary>
        private void DrawHFChart(C1Chart ch)
        {
            m_HFDataAvail = false;
            bool nodata = false;

            // Before Import there is no reader; m_HFDataAvail stays false and the chart is left as
            // it was.
            if (hfeh == null)
            {
                return;
            }

            //Open the file
            if (hfeh.Open() < 0)
            {
                nodata = true;
            }

            //Check for combo box uninit
            if ((c1Combo1.SelectedValue == null))
            {
                nodata = true;
            }

            //Read HFE FILE
            int eventid = 0;
            if (!nodata)
            {
                // SelectedValue is the event ID because FormatComboBox sets ValueMember to
                // EventID.
                eventid = Convert.ToInt32(c1Combo1.SelectedValue.ToString());

                m_hfehdat = new HFDataFile.HFEHDataType();
                if (hfeh.ReadHFData(eventid, ref m_hfehdat) < 0)
                {
                    nodata = true;
                }
            }

            // m_HFDataAvail must be set before DrawForm so that AUTO mode shows or hides the HF
            // chart according to this event.
            if (!nodata)
            {
                m_HFDataAvail = true;
            }

            DrawForm();
            Invalidate();

            // BeginUpdate and EndUpdate group the axis and series changes into one redraw.
            ch.BeginUpdate();
            if (!nodata)
            {
                // The HF time axis is i times the per-sample value from GetHFSampleRate, minus 30
                // of those steps. If that value were 0.5, sample 0 would sit at -15 and sample 30
                // at 0.
                m_TOffset = 30 * MainForm.GetHFSampleRate();
                int HFDataLength = m_hfehdat.HFData.Length;
                float[] time = new float[HFDataLength];
                float[] volts = new float[HFDataLength];
                float sampletime = MainForm.GetHFSampleRate();

                // Seeded at ±10000, so the first sample replaces both bounds whenever the data
                // lies inside that range.
                float vmin = 10000;
                float vmax = -10000;
                for (int i = 0; i < HFDataLength; i++)
                {
                    time[i] = i * sampletime - m_TOffset;
                    float val = m_hfehdat.HFData[i];
                    volts[i] = val;
                    if (val > vmax)
                    {
                        vmax = val;
                    }

                    if (val < vmin)
                    {
                        vmin = val;
                    }
                }

                // The axis limits come from the zoom indices, so the record must hold at least
                // m_EHZoomEndIdx + 1 samples; the reset value is 499.
                ch.ChartArea.AxisX.Min = time[m_EHZoomStartIdx];

                ch.ChartArea.AxisX.Min = time[m_EHZoomStartIdx];
                ch.ChartArea.AxisX.Max = time[m_EHZoomEndIdx];

                // The Y range is set after the min and max are known. It is manual or automatic
                // according to m_HFAxisRange.
                SetHFChartRanges(ch, vmin, vmax);

                ch.Header.Visible = true;
                ch.Header.Style.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                ch.Header.Location = new Point(ch.Header.Location.X, 5);
                ch.Header.Text = "High Frequency - " + MainForm.GetVoltChanLabel(m_hfehdat.ChanNum);

                // Reuses the first series of group 0 rather than adding one, so repeated draws
                // replace the data. RenderCharts adds such a series to its blank chart before
                // calling here.
                ChartDataSeries s = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0];
                s.Label = "Test Label";
                s.X.CopyDataIn(time);
                s.Y.CopyDataIn(volts);

                ChartSymbolStyle symbol = new ChartSymbolStyle();
                ChartLineStyle line = new ChartLineStyle();
                symbol.Shape = SymbolShapeEnum.None;
                s.SymbolStyle = symbol;
                line.Color = Color.Blue;
                line.Thickness = 2;
                s.LineStyle = line;
                s.Display = SeriesDisplayEnum.Show;
            }
            else
            {
                // Without data the series is hidden and the header cleared, so the previous
                // event's trace does not remain.
                ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Display = SeriesDisplayEnum.Hide;
                ch.Header.Text = "";
            }

            ch.EndUpdate();
            ch.Update();

            // Close the HFE file
            hfeh.Close();
        }

        private void DrawLFChart()
        {
            // Range menu callback for the LF chart; it also drops the stored tooltip.
            DrawLFChart(c1Chart2);
            m_c1Chart2Annot.ClearLastToolTip();
        }

        /// <summary>
        /// vflag picks the voltage range and AxisY, or the current range and AxisY2. Any manual
        /// range is asked for symmetric limits -maxval..maxval.
        /// </summary>
        private void SetLFChartRange(C1Chart ch, float maxval, bool vflag)
        {
            bool disablefix = false;
            YAxisRangeMenu.AxisRange range;
            if (vflag)
            {
                range = m_LFVAxisRange;
            }
            else
            {
                range = m_LFIAxisRange;
            }

            if (!range.auto)
            {
                float minrange = float.MaxValue;
                float maxrange = float.MinValue;

                if (YAxisRangeMenu.GetRangeValues(range, -maxval, maxval, ref minrange, ref maxrange))
                {
                    if (minrange != float.MaxValue)
                    {
                        if (vflag)
                        {
                            ch.ChartArea.AxisY.SetMinMax(minrange, maxrange);
                        }
                        else
                        {
                            ch.ChartArea.AxisY2.SetMinMax(minrange, maxrange);
                        }
                    }
                    else
                    {
                        disablefix = true;
                    }
                }
                else
                {
                    disablefix = true;
                }
            }

            if (range.auto || disablefix)
            {
                // Automatic voltage range is ±1.2 times the largest magnitude; a 170 V peak gives
                // an axis of -204..204.
                if (vflag)
                {
                    float minrange = -1.0F;
                    float maxrange = 1.0F;

                    if (maxval != float.MaxValue)
                    {
                        minrange = -(maxval * 1.2f);
                        maxrange = maxval * 1.2f;
                    }

                    if (vflag)
                    {
                        ch.ChartArea.AxisY.SetMinMax(minrange, maxrange);
                    }
                    else
                    {
                        ch.ChartArea.AxisY2.SetMinMax(minrange, maxrange);
                    }
                }
                else
                {
                    // Automatic current range has a floor of ±4 when the peak is below 4 and the
                    // channel number is below 5; otherwise it is ±1.2 times the peak. A 2.5 peak
                    // on channel 2 gives ±4, and on channel 5 gives ±3. m_hfecdat must already
                    // hold this event's record.
                    float minrange = -1.0F;
                    float maxrange = 1.0F;

                    if (maxval != float.MaxValue)
                    {
                        if ((maxval < 4) && (m_hfecdat.ChanNum < 5))
                        {
                            maxval = 4;
                        }
                        else
                        {
                            maxval = maxval * 1.2f;
                        }
                        minrange = -maxval;
                        maxrange = maxval;
                    }

                    if (vflag)
                    {
                        ch.ChartArea.AxisY.SetMinMax(minrange, maxrange);
                    }
                    else
                    {
                        ch.ChartArea.AxisY2.SetMinMax(minrange, maxrange);
                    }
                }
            }
        }

        /// <summary>
        /// Voltage is read from hfel and current from hfec. Both files and their headers must open,
        /// or the method closes what it opened and returns, leaving the chart cleared.
        /// </summary>
        private void DrawLFChart(C1Chart ch)
        {
            // Hide the voltage signal until it is redrawn
            ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Display = SeriesDisplayEnum.Hide;
            // Removes the sine series (index 1) from the previous draw and clears the current
            // group, so an early return shows an empty chart rather than another event's data.
            if (ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count > 1)
            {
                ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.RemoveAt(1);
            }

            ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Clear();

            if (hfel == null)
            {
                return;
            }

            // Open the file
            if (hfel.Open() < 0)
            {
                return;
            }

            if (hfel.ReadHeader() < 0)
            {
                hfel.Close();
                return;
            }

            if (hfec.Open() < 0)
            {
                hfel.Close();
                return;
            }

            if (hfec.ReadHeader() < 0)
            {
                hfel.Close();
                hfec.Close();
                return;
            }

            if (c1Combo1.SelectedValue == null)
            {
                hfel.Close();
                hfec.Close();
                return;
            }

            ch.BeginUpdate();

            // The labels are taken from the selected combo row. labDateTime's text is parsed back
            // to a DateTime further down and in RenderReport, so it must stay in a parseable form.
            labEventID.Text = "Event ID: " + c1Combo1.SelectedValue.ToString();
            labDateTime.Text = c1Combo1.Columns[0].Text;
            labPeak.Text = "Vpk: " + c1Combo1.Columns[5].Text;
            labDur.Text = "Dur: " + c1Combo1.Columns[6].Text + " uS";

            int eventid = Convert.ToInt32(c1Combo1.SelectedValue.ToString());
            m_hfeldat = new HFDataFile.HFELDataType();
            if (hfel.ReadHFData(eventid, ref m_hfeldat) >= 0)
            {
                // The number of samples inside the LF zoom window; the default 0..511 gives 512
                // samples, two cycles at 256 per cycle.
                int HFDataLength = m_ELZoomEndIdx - m_ELZoomStartIdx + 1;
                int cycle = m_VoltsSamplesPerCycle;
                float[] timeval = new float[HFDataLength];
                float[] volts = new float[HFDataLength];
                float[] sine = new float[HFDataLength];
                // Column 7 holds a phase angle in degrees, turned here into a shift in samples: 90
                // degrees times 256/360 is a shift of 64 samples.
                float transientShifAngle = Convert.ToSingle(c1Combo1.Columns[7].Text) / 360.0f * cycle;
                float Vrms1 = Convert.ToSingle(c1Combo1.Columns[8].Text);
                float maxvolts = 0;

                // An RMS reading below 10 is set to zero, which makes the rebuilt sine flat.
                if (Vrms1 < 10)
                {
                    Vrms1 = 0;
                }

                // If the zoom window runs past the end of the record, the exception is written to
                // the console and the rest of the arrays stay at zero.
                try
                {
                    //Fill the arrays
                    for (int i = 0; i < HFDataLength; i++)
                    {
                        int idx = i + m_ELZoomStartIdx;
                        // Index to milliseconds, with the second cycle starting at 0. At 256
                        // samples per cycle and 60 Hz, index 0 maps to -16.67 ms, index 256 to 0
                        // and index 511 to about 16.6 ms.
                        float x = (idx - cycle) / (cycle * m_acfreq) * 1000;
                        float y = m_hfeldat.HFData[idx];
                        timeval[i] = x;
                        volts[i] = y;
                        if (Math.Abs(y) > maxvolts)
                        {
                            maxvolts = Math.Abs(y);
                        }

                        // Rebuilt fundamental: sin(2π(idx + shift)/cycle) times √2·Vrms. A 120 V
                        // RMS gives a peak of about 169.7. Both traces feed maxvolts so the axis
                        // fits whichever is larger.
                        y = (float)Math.Sin(((idx + transientShifAngle) / cycle) * 2.0f * Math.PI) * ((float)Math.Sqrt(2) * Vrms1);
                        sine[i] = y;
                        if (Math.Abs(y) > maxvolts)
                        {
                            maxvolts = Math.Abs(y);
                        }
                    }
                }
                catch (Exception _e)
                {
                    Console.WriteLine(_e.ToString());
                }

                // The X axis spans exactly the zoom window, which the export scan in
                // butViewData_Click relies on to find its first sample.
                ch.ChartArea.AxisX.Min = timeval[0];
                ch.ChartArea.AxisX.Min = timeval[0];
                ch.ChartArea.AxisX.Max = timeval[timeval.Length - 1];
                SetLFChartRange(ch, maxvolts, true);

                ch.Header.Visible = true;
                ch.Header.Style.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                ch.Header.Location = new Point(ch.Header.Location.X, 5);
                ch.Header.Text = "Waveform - " + MainForm.GetVoltChanLabel(m_hfeldat.ChanNum) + " Volts";

                ChartDataSeries s = ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0];
                // The chained assignment sets both the series label used in the tooltip and the Y
                // axis title.
                s.Label = ch.ChartArea.AxisY.Text = "Volts";
                s.X.CopyDataIn(timeval);
                s.Y.CopyDataIn(volts);

                ChartSymbolStyle symbol = new ChartSymbolStyle();
                ChartLineStyle line = new ChartLineStyle();
                symbol.Shape = SymbolShapeEnum.None;
                s.SymbolStyle = symbol;
                line.Color = Color.Blue;
                line.Thickness = 2;
                s.LineStyle = line;
                s.Display = SeriesDisplayEnum.Show;

                // Now draw the sin wave
                if (chkSine.Checked)
                {
                    // The sine is added as the second series in group 0. The next draw removes it,
                    // and butViewData_Click reads it as ChartData[1] when Sine is checked.
                    s = new ChartDataSeries();
                    s.Label = "Sine";
                    s.X.CopyDataIn(timeval);
                    s.Y.CopyDataIn(sine);

                    symbol = new ChartSymbolStyle();
                    line = new ChartLineStyle();
                    symbol.Shape = SymbolShapeEnum.None;
                    s.SymbolStyle = symbol;
                    line.Color = Color.Black;
                    line.Thickness = 2;
                    s.LineStyle = line;
                    s.Display = SeriesDisplayEnum.Show;
                    ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(s);
                }
            }
            else
            {
                ch.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Display = SeriesDisplayEnum.Hide;
            }

            // The voltage file is closed before the current file is read; hfec stays open from the
            // header check above.
            hfel.Close();

            // Now turn on the current
            ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.RemoveAll();

            // A fresh record, so nothing from the previous event remains when the current trace is
            // off. The selection handler only syncs chkInvCurrent when ChanNum is above 0.
            m_hfecdat = new HFDataFile.HFECDataType();
            // The secondary-axis part of the range menu is active only while the current trace is
            // shown.
            m_LFYAxisRangeMenu.SetY2Active(chkCurrent.Checked);
            if (chkCurrent.Checked)
            {
                // Draw the current
                if (hfec.ReadHFData(eventid, ref m_hfecdat) >= 0)
                {
                    int cycle = m_CurrSamplesPerCycle;
                    // Ratio of current to voltage sampling, 128/256 = 0.5. A voltage zoom of
                    // 100..300 maps to current indices 50..150.
                    float currSamplesPerVolts = ((float)m_CurrSamplesPerCycle / m_VoltsSamplesPerCycle);
                    int HFDataLength = m_hfecdat.HFData.Length;
                    float[] timevalc = new float[HFDataLength];
                    float[] voltsc = new float[HFDataLength];
                    float maxvolts = 0;
                    // Only current samples inside the zoom window count toward the axis maximum,
                    // so the Y2 range fits the visible part. The whole record is still plotted and
                    // the X axis clips it.
                    int phasestart = (int)(m_ELZoomStartIdx * currSamplesPerVolts);
                    int phaseend = (int)(m_ELZoomEndIdx * currSamplesPerVolts);

                    int currStartIdx = 0;

                    float invcurrfac = 1;

                    // The inversion flag is kept per channel in MainForm with zero-based indices,
                    // hence ChanNum - 1. It flips the plotted values, while the axis maximum uses
                    // the raw magnitudes.
                    if (MainForm.GetInvCurrent(m_hfecdat.ChanNum - 1))
                    {
                        invcurrfac = -1;
                    }

                    for (int i = 0; i < HFDataLength; i++)
                    {
                        // The same millisecond mapping at 128 samples per cycle, so current index
                        // 128 lines up with voltage index 256 at 0 ms.
                        float x = (currStartIdx - cycle) / (cycle * m_acfreq) * 1000;
                        float y = m_hfecdat.HFData[currStartIdx] * invcurrfac;
                        timevalc[i] = x;
                        voltsc[i] = y;
                        if ((currStartIdx >= phasestart) &&
                            (currStartIdx <= phaseend))
                        {
                            if (Math.Abs(m_hfecdat.HFData[currStartIdx]) > maxvolts)
                            {
                                maxvolts = Math.Abs(m_hfecdat.HFData[currStartIdx]);
                            }
                        }

                        currStartIdx = currStartIdx + 1;
                    }

                    SetLFChartRange(ch, maxvolts, false);

                    ChartDataSeries s2 = new ChartDataSeries();
                    s2.X.CopyDataIn(timevalc);
                    s2.Y.CopyDataIn(voltsc);
                    ChartSymbolStyle symbol = new ChartSymbolStyle();
                    ChartLineStyle line = new ChartLineStyle();
                    symbol.Shape = SymbolShapeEnum.None;
                    s2.SymbolStyle = symbol;
                    line.Color = Color.Red;
                    line.Thickness = 2;
                    s2.LineStyle = line;

                    string invvolts;
                    // Parses the label text set above from column 0, and checks whether channel 5
                    // was in DC mode at the event time.
                    DateTime dt = Convert.ToDateTime(labDateTime.Text);
                    invvolts = "Amps";
                    // When channel 5 was in DC mode, the trace is labelled DC Volts instead of
                    // Amps, in both the axis title and the header.
                    bool showinvolts = (m_hfecdat.ChanNum == 5) && Snapshot.GetDCStatus(m_hfecdat.ChanNum - 1, dt);
                    if (showinvolts)
                    {
                        invvolts = "DC Volts";
                    }

                    s2.Label = ch.ChartArea.AxisY2.Text = invvolts;

                    s2.Display = SeriesDisplayEnum.Show;
                    ch.ChartGroups.ChartGroupsCollection[1].ChartData.SeriesList.Add(s2);

                    if (showinvolts)
                    {
                        ch.Header.Text += ", " + invvolts;
                    }
                    else
                    {
                        ch.Header.Text += ", " + MainForm.GetCurrChanLabel(m_hfecdat.ChanNum);
                    }
                }

            }

            hfec.Close();

            ch.EndUpdate();
            ch.Update();
        }

        private void Transients_Load(object sender, EventArgs e)
        {
        }

        private void c1Combo1_SelectedValueChanged(object sender, EventArgs e)
        {
            // Set by UpdateDataView while it changes the RowFilter; each rebind would otherwise
            // redraw both charts.
            if (m_ComboInit)
            {
                return;
            }

            // With nothing selected, all event labels are blanked; both draw calls below then
            // clear their charts because SelectedValue is null.
            if (c1Combo1.SelectedValue == null)
            {
                label2.Text = "";
                label6.Text = "";
                label5.Text = "";
                labEventID.Text = "";
                labDateTime.Text = "";
                labPeak.Text = "";
                labDur.Text = "";
            }
            else
            {
                // A DBNull timestamp gives an empty string from ToString, which skips the time and
                // frequency update.
                if (c1Combo1.Columns[0].Value.ToString() != "")
                {
                    m_dt = (DateTime)c1Combo1.Columns[0].Value;
                    // Column 1 is a fraction in seconds, so 0.25 adds 250 ms. The AC frequency is
                    // then looked up for that exact moment.
                    m_dt = m_dt.AddMilliseconds((float)c1Combo1.Columns[1].Value * 1000d);
                    m_acfreq = EventLog.GetACFreq(m_dt);

                    label2.Text = m_dt.ToString("MMM dd, yy HH:mm:ss");
                }

                label6.Text = c1Combo1.Columns[9].Text;
                label5.Text = c1Combo1.Columns[10].Text;

                // Every new event starts at the default zoom: HF samples 0..499 and LF two cycles,
                // 0..511. At 60 Hz the LF start works out to (0-256)/(256·60)·1000 = -16.67 ms.
                m_EHZoomStart = 0;
                m_EHZoomStartIdx = 0;
                m_EHZoomEndIdx = 499;
                m_EHZoomEnd = m_EHZoomEndIdx * MainForm.GetHFSampleRate();

                int cycle = m_VoltsSamplesPerCycle;

                m_ELZoomStartIdx = 0;
                m_ELZoomStart = ((m_ELZoomStartIdx - cycle) / (cycle * m_acfreq)) * 1000;
                m_ELZoomEndIdx = cycle * 2 - 1;
                m_ELZoomEnd = ((m_ELZoomEndIdx - cycle) / (cycle * m_acfreq)) * 1000;
                int eventid = Convert.ToInt32(c1Combo1.SelectedValue.ToString());
                // Annotations are stored per chart and per event ID, so each event shows its own
                // notes.
                m_c1Chart1Annot.Load(AnnotationFile.ChartID.TransientHF, eventid);
                m_c1Chart2Annot.Load(AnnotationFile.ChartID.TransientLF, eventid);
            }

            DrawHFChart();
            DrawLFChart();

            // Checking the box from code would otherwise write the value back to MainForm. Its
            // handler still runs DrawLFChart, so the current trace is drawn again with the synced
            // flag.
            m_IgnoreInvCurr = true;
            if (m_hfecdat.ChanNum > 0)
            {
                chkInvCurrent.Checked = MainForm.GetInvCurrent(m_hfecdat.ChanNum - 1);
            }

            m_IgnoreInvCurr = false;

            DrawForm();
        }

        private void c1Combo1_FormatText(object sender, C1.Win.C1List.FormatTextEventArgs e)
        {
            string s;
            DateTime dt = new DateTime();
            // Column 0's cell text becomes the timestamp in "MMM dd, yy HH:mm:ss" form, followed
            // by column 1 of the same row as ".000". Seconds shown as 05 with a column 1 value of
            // 0.25 read as 05.250.
            dt = Convert.ToDateTime(e.Value);

            s = dt.ToString("MMM dd, yy HH:mm:ss");
            string exths = c1Combo1.GetItemText(e.Row, 1);

            if (exths != "")
            {
                float ths = Convert.ToSingle(exths);
                s = s + ths.ToString(".000");
            }

            e.Value = s;
        }

        private void DrawForm()
        {
            Rectangle r = DisplayRectangle;
            Rectangle clientrect = ClientRectangle;

            bool bigchart = false;
            // The HF chart is hidden when its mode is Disabled, or when the mode is Auto and this
            // event has no HF data. Otherwise both charts share the panel.
            if ((m_HFMode == HFMode.DISABLED) || ((m_HFMode == HFMode.AUTO) && (!m_HFDataAvail)))
            {
                c1Chart1.Visible = false;
            }
            else
            {
                bigchart = true;
                c1Chart1.Visible = true;
            }

            // Panel height is the client height minus the filter group and 24 pixels of gaps;
            // panel width is the client width minus the combo column and 36 pixels.
            int cp = clientrect.Height - 16 - grpFilters.Height - 8;
            int cpw = clientrect.Width - c1Combo1.Width - 36;

            int cpx = 400;
            // With a fixed chart size, the stored inch dimensions replace both values, and the
            // minimums below do not apply.
            if (!MainForm.m_ChartSizeFull)
            {
                ChartSizeDialog.InchToPixels(MainForm.m_ChartSizeDef.m_HorizSize, MainForm.m_ChartSizeDef.m_VertSize, MainForm.m_ChartSizeDef, ref cpw, ref cp);
            }

            // In full-size mode the panel is at least as tall as the right-hand column of controls
            // plus 56 pixels, and at least 400 wide.
            int mincp =
                c1Combo1.Height +
                label2.Height +
                groupBox1.Height +
                grpDisplay.Height +
                butHFResetZoom.Height +
                butViewData.Height +
                butCapture.Height +
                butPrint.Height + 56;

            if (MainForm.m_ChartSizeFull)
            {
                if (cp < mincp)
                    cp = mincp;
                if (cpw < cpx)
                    cpw = cpx;
            }

            // Chart height is what remains below the title. With both charts shown, it is halved
            // after a 6-pixel gap: a 600-pixel panel with the title at y 2 and 37 high gives 551,
            // then (551 - 6) / 2 = 272 each.
            int panelh = cp - label1.Location.Y - label1.Height - 8 - 2;
            if (bigchart)
                panelh = (panelh - 6) / 2;

            panel1.Location = new Point(r.X + 12, r.Top + 8);
            panel1.Size = new Size(cpw, cp);
            grpFilters.Location = new Point(panel1.Location.X, panel1.Location.Y + panel1.Height + 8);

            label1.Location = new Point((panel1.Width - label1.Width) / 2, label1.Location.Y);

            labPeak.Location = new Point(panel1.Width - 100, labPeak.Location.Y);
            labDur.Location = new Point(panel1.Width - 100, labDur.Location.Y);

            c1Chart1.Location = new Point(0, (label1.Location.Y + label1.Size.Height + 8));
            c1Chart1.Size = new Size(cpw - 2, panelh);
            c1Chart1.ChartArea.Location = new Point(0, c1Chart1.Header.Size.Height);
            c1Chart1.ChartArea.Size = new Size(c1Chart1.Size.Width, c1Chart1.Size.Height - c1Chart1.Header.Size.Height);

            // A lone LF chart takes the HF chart's position at the top of the panel.
            if (bigchart)
            {
                c1Chart2.Location = new Point(c1Chart1.Location.X, c1Chart1.Location.Y + c1Chart1.Height + 6);
            }
            else
            {
                c1Chart2.Location = new Point(c1Chart1.Location.X, c1Chart1.Location.Y);
            }

            c1Chart2.Size = new Size(cpw - 2, panelh);
            c1Chart2.ChartArea.Location = new Point(0, c1Chart2.Header.Size.Height);
            // The LF plot area leaves room for the legend, which is centred just below it.
            c1Chart2.ChartArea.Size = new Size(c1Chart2.Size.Width, c1Chart2.Size.Height - c1Chart2.Header.Size.Height - c1Chart2.Legend.Size.Height - 8);

            c1Chart2.Legend.Location = new Point((c1Chart2.ChartArea.Size.Width - c1Chart2.Legend.Size.Width) / 2, c1Chart2.ChartArea.Location.Y + c1Chart2.ChartArea.Size.Height);

            // The right-hand column starts 12 pixels past the wider of the panel and the filter
            // group, so the two never overlap.
            int w = panel1.Width;
            if (w < grpFilters.Width)
            {
                w = grpFilters.Width;
            }

            int cpx2 = panel1.Location.X + w + 12;
            c1Combo1.Location = new Point(cpx2, panel1.Location.Y);

            label2.Location = new Point(cpx2, c1Combo1.Location.Y + c1Combo1.Size.Height + 8);
            groupBox1.Location = new Point(cpx2, label2.Location.Y + label2.Size.Height + 8);

            // The Transient group box is hidden on every layout pass.
            groupBox2.Visible = false;

            grpDisplay.Location = new Point(groupBox1.Location.X, groupBox1.Location.Y + groupBox1.Height + 8);

            butLFResetZoom.Location = new Point(cpx2 + (groupBox1.Width - butLFResetZoom.Width) / 2, grpDisplay.Location.Y + grpDisplay.Height + 8);
            butViewData.Location = new Point(cpx2 + (groupBox1.Width - butViewData.Width) / 2, butLFResetZoom.Location.Y + butLFResetZoom.Height + 8);
            butCapture.Location = new Point(cpx2 + (groupBox1.Width - butCapture.Width) / 2, butViewData.Location.Y + butViewData.Height + 8);
            // The Print button is shown and placed only when MainForm.m_InHouse is true.
            butPrint.Visible = MainForm.m_InHouse;
            if (MainForm.m_InHouse)
            {
                butPrint.Location = new Point(butViewData.Location.X, butCapture.Location.Y + butCapture.Height + 8);
            }
        }

        private void Transients_SizeChanged(object sender, EventArgs e)
        {
        }

        private void UpdateDataView()
        {
            // The current selection is captured first, so that after refiltering the nearest event
            // to it can be selected again.
            m_UpdateDVRequest = false;
            DateTime curr_dt = DateTime.MinValue;
            int curr_eventid = -1;
            if ((EVTDataView.Count > 0) && (c1Combo1.SelectedValue != null))
            {
                curr_dt = (DateTime)c1Combo1.Columns[0].Value;
                curr_dt = curr_dt.AddMilliseconds((float)c1Combo1.Columns[1].Value * 1000d);
                curr_eventid = Convert.ToInt32(c1Combo1.SelectedValue.ToString());
            }

            // The filter always starts with the two transient types. The date range uses invariant
            // MM/dd/yyyy inside # marks, the date literal form of DataColumn expressions.
            string rf = "(EventType = 'Transient' OR EventType = 'HF Transient')";
            if (chkDateTimeFilter.Checked)
            {
                rf += " AND (TimeStamp >= #" + m_dtStart.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "# AND TimeStamp <= #" + m_dtEnd.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#)";
            }

            // Each unchecked channel adds one exclusion clause, so checking every channel leaves
            // only the type and date clauses.
            if (!chkChan1.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L1->L2'";
            }

            if (!chkChan2.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L3->L1'";
            }

            if (!chkChan3.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L1->N'";
            }

            if (!chkChan4.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L1->G'";
            }

            if (!chkChan5.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L2->L3'";
            }

            if (!chkChan6.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L2->N'";
            }

            if (!chkChan7.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L2->G'";
            }

            if (!chkChan8.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L3->N'";
            }

            if (!chkChan9.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'L3->G'";
            }

            if (!chkChan10.Checked)
            {
                if (rf != "")
                {
                    rf += " AND ";
                }

                rf += "Channel <> 'N->G'";
            }

            m_ComboInit = true;
            // Setting RowFilter rebinds the combo; m_ComboInit keeps the selection handler quiet
            // during the rebind.
            EVTDataView.RowFilter = rf;
            m_ComboInit = false;

            int new_eventid = -1;
            // Picks the first row later than the previous selection, or the same event if it
            // survived the filter. If nothing matches, the loop ends on the last row. For example,
            // with event 42 at 10:00:00.5 filtered out and rows 40 at 10:00:00 and 45 at 10:05:00,
            // event 45 is chosen.
            for (int i = 0; i < EVTDataView.Count; i++)
            {
                DateTime dt = Convert.ToDateTime(EVTDataView[i]["TimeStamp"]);
                new_eventid = Convert.ToInt32(EVTDataView[i]["EventID"]);
                if ((dt > curr_dt) || (new_eventid == curr_eventid))
                {
                    break;
                }
            }

            // An empty view leaves new_eventid at -1 and nothing is selected.
            if (new_eventid >= 0)
            {
                SetEventID(new_eventid);
            }
        }

        public void SetStartEndDateTime(DateTime dtStart, DateTime dtEnd, bool forcefilter)
        {
            // Returns early when the range is unchanged, so repeated calls with the same values do
            // not refilter.
            if ((m_dtStart == dtStart) && (m_dtEnd == dtEnd))
            {
                return;
            }

            dtZoomStart.Value = dtStart;
            dtZoomEnd.Value = dtEnd;
            m_dtStart = dtStart;
            m_dtEnd = dtEnd;

            if (forcefilter)
            {
                // Checking the box fires chkDateTimeFilter_CheckedChanged, which runs
                // UpdateDataView itself before the call below.
                chkDateTimeFilter.Checked = true;
            }

            UpdateDataView();
        }

        private void FillTransientBox()
        {
            // The filter is set before binding, and FormatComboBox runs after binding, because the
            // display columns exist only once the data source is set.
            c1Combo1.BeginInit();

            UpdateDataView();
            c1Combo1.DataSource = EVTDataView;

            FormatComboBox();
            c1Combo1.EndInit();
        }

        public void NewSite()
        {
            // Unbinds the old site's events. Setting the checkboxes fires their handlers, which
            // redraw the LF chart, and the date range is reset so FillForm fetches a new one.
            c1Combo1.DataSource = null;

            chkSine.Checked = true;
            chkCurrent.Checked = true;
            c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList[0].Display = C1.Win.C1Chart.SeriesDisplayEnum.Hide;
            m_dtStart = DateTime.MinValue;
            m_dtEnd = DateTime.MaxValue;
        }

        public void RefreshOnConfigLoad()
        {
            UpdateRangeLists();
        }

        private void UpdateRangeLists()
        {
            // The single LF menu fills both the voltage and the current list.
            m_HFYAxisRangeMenu.GetRangeList(ref m_HFRangeList);
            m_LFYAxisRangeMenu.GetRangeList(ref m_LFVRangeList);
            m_LFYAxisRangeMenu.GetRangeList(ref m_LFIRangeList);
        }

        public bool Import()
        {
            bool ret = true;
            // The readers take the site folder with a trailing backslash, which is also prefixed
            // to the file names in the warnings.
            string path = SitePanel.GetSitePath() + "\\";

            hfeh = new HFEHDataFile(path);
            hfel = new HFELDataFile(path);
            hfec = new HFECDataFile(path);

            MainForm.Get().StatusDialog.SetProgress(0);
            // A catalog failure of the HF voltage file is not reported; failures of the LF files
            // only warn, and Import still returns true.
            hfeh.Catalog();

            MainForm.Get().StatusDialog.SetProgress(33);
            if (hfel.Catalog() < 0)
            {
                MessageBox.Show("Unable to read Transient Data file: " + path + "HFEL.dat\r\n" +
                "This may also be that no Transients were recorded.\r\nCheck the Event Log to confirm.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            MainForm.Get().StatusDialog.SetProgress(66);
            if (hfec.Catalog() < 0)
            {
                MessageBox.Show("Unable to read Transient Data file: " + path + "HFEC.dat\r\n" +
                "This may also be that no Transients were recorded.\r\nCheck the Event Log to confirm.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            MainForm.Get().StatusDialog.SetProgress(100);

            UpdateRangeLists();
            // Range menu slots: HF slot 0 is the volts axis, LF slot 0 is voltage on AxisY and LF
            // slot 1 is current on AxisY2.
            m_HFYAxisRangeMenu.SetValues(0, m_HFAxisRange, m_HFRangeList);
            m_LFYAxisRangeMenu.SetY2Active(true);
            m_LFYAxisRangeMenu.SetValues(0, m_LFVAxisRange, m_LFVRangeList);
            m_LFYAxisRangeMenu.SetValues(1, m_LFIAxisRange, m_LFIRangeList);
            return ret;
        }

        public void FillForm()
        {
            // Only on first fill does it take the event log form's range. The pickers are updated
            // only when that range is neither end of DateTime.
            if (m_dtStart == DateTime.MinValue)
            {
                MainForm.Get().EventLogForm.GetStartEnd(ref m_dtStart, ref m_dtEnd);
                if ((m_dtStart != DateTime.MinValue) && (m_dtStart != DateTime.MaxValue))
                {
                    dtZoomStart.Value = m_dtStart;
                    dtZoomEnd.Value = m_dtEnd;
                }
            }

            FillTransientBox();

            // Selects the first listed event using column 2, the event ID.
            if (c1Combo1.ListCount > 0)
            {
                int eventid = Convert.ToInt32(c1Combo1.GetItemText(0, 2));
                SetEventID(eventid);
            }
        }

        public void SetEventID(int eventid)
        {
            // With the date filter on, the ID must be present in the filtered view or the user is
            // warned. Without it, the combo text is set directly.
            if (chkDateTimeFilter.Checked)
            {
                for (int i = 0; i < EVTDataView.Count; i++)
                {
                    if (Convert.ToInt32(EVTDataView[i]["EventID"]) == eventid)
                    {
                        c1Combo1.Text = eventid.ToString();
                        return;
                    }
                }

                MessageBox.Show("This event is being filtered by your date/time\r\nfilters in Transients. Adjust your filters\r\nto load this event.",
                    "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            c1Combo1.Text = eventid.ToString();
        }

        private void label2_DoubleClick(object sender, EventArgs e)
        {
            int eventid;
            // Text that is not a number sends event ID 0 to the event log form.
            try
            {
                eventid = Convert.ToInt32(c1Combo1.Text);
            }
            catch (FormatException)
            {
                eventid = 0;
            }

            MainForm.Get().EventLogForm.GoToEventID(eventid, 5);
        }

        public void ComputeShape(int evid, float phaseangle, out float shapeval, out float peakval)
        {
            // Opens and closes hfel itself, so callers get the file closed again. Shape and peak
            // are -1 when the event's record cannot be read.
            hfel.Open();

            HFDataFile.HFELDataType hfeld = new HFDataFile.HFELDataType();
            if (hfel.ReadHFData(evid, ref hfeld) >= 0)
            {
                SitePrep.EventLogFile.ComputeShape(hfeld, phaseangle, out shapeval, out peakval);
            }
            else
            {
                shapeval = -1;
                peakval = -1;
            }

            hfel.Close();
        }

        /// <summary>
        /// Copies Event.log to EventX.log, appending shape and peak values to every transient line
        /// and copying other lines unchanged. Nothing is written when Event.log does not exist.
        /// </summary>
        public void ProcessShape()
        {
            string filepath = SitePanel.GetSitePath();
            filepath += "\\Event.log";
            string newfilepath = SitePanel.GetSitePath();
            newfilepath += "\\EventX.log";

            if (!File.Exists(filepath))
            {
                return;
            }

            StreamReader s = new StreamReader(filepath);
            StreamWriter new_s = new StreamWriter(newfilepath);

            hfel.Open();

            string line = s.ReadLine();
            if (line != null)
            {
                line = line.Trim();
            }

            while (line != null)
            {
                // Empty lines and lines that start with a comma are copied as they are.
                if ((line != "") && (line.Substring(0, 1) != ","))
                {
                    // Split the line
                    int pos = 0;

                    // Fields are tab-separated: field 0 is skipped, field 1 is the event ID and
                    // field 2 the event type.
                    int end = line.IndexOf('\t', pos);

                    // Event ID
                    pos = end + 1;
                    end = line.IndexOf('\t', pos);
                    uint eventid = Convert.ToUInt32(line.Substring(pos, end - pos));

                    // Event type
                    pos = end + 1;
                    end = line.IndexOf('\t', pos);
                    if (end < 0)
                    {
                        end = line.Length;
                    }

                    string eventtype = line.Substring(pos, end - pos);
                    if ((eventtype == "HF Transient") ||
                        (eventtype == "HF Impulse")||
                        (eventtype == "Transient"))
                    {
                        // From field 3 three fields are skipped, and field 6 is read as the phase
                        // angle. pos then points at the tab after field 7, or at the line end.
                        pos = end + 1;
                        pos = line.IndexOf('\t', pos) + 1;
                        pos = line.IndexOf('\t', pos) + 1;
                        pos = line.IndexOf('\t', pos) + 1;
                        end = line.IndexOf('\t', pos);
                        float phaseangle = Convert.ToSingle(line.Substring(pos, end - pos));
                        pos = line.IndexOf('\t', end + 1);
                        if (pos < 0)
                        {
                            pos = line.Length;
                        }

                        float shapeVal;
                        float peakVal;
                        SitePrep.EventLogFile.ComputeShape(hfel, (int)eventid, phaseangle, out shapeVal, out peakVal);
                        // The line is kept up to the end of field 7, and anything after it is
                        // replaced by shape and peak, each with two decimals.
                        string newline = line.Substring(0, pos) + "\t" +
                            shapeVal.ToString("0.00") + "\t" + peakVal.ToString("0.00");

                        new_s.WriteLine(newline);
                    }
                    else
                    {
                        new_s.WriteLine(line);
                    }
                }
                else
                {
                    new_s.WriteLine(line);
                }

                line = s.ReadLine();
                if (line != null)
                {
                    line = line.Trim();
                }
            }

            s.Close();
            new_s.Close();

            hfel.Close();
        }

        private void label2_Click(object sender, EventArgs e)
        {
        }

        private string GetExportFPath()
        {
            // A missing key gives null, which becomes an empty path; a missing value under an
            // existing key gives the "" default.
            if (Registry.GetValue(MainForm.ProgKey, "TransientExportFile", "") == null)
            {
                return "";
            }
            else
            {
                return (string)Registry.GetValue(MainForm.ProgKey, "TransientExportFile", "");
            }
        }

        private void SetExportFPath(string fpath)
        {
            Registry.SetValue(MainForm.ProgKey, "TransientExportFile", fpath);
        }

        private void butViewData_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // Loops until the user cancels or picks a name not ending in .xls. Bad stored paths
            // that make GetDirectoryName throw are caught and leave the start folder empty.
            while (true)
            {
                saveFileDialog.InitialDirectory = "";
                try
                {
                    saveFileDialog.InitialDirectory = Path.GetDirectoryName(m_DestFile);
                }
                catch (Exception _e)
                {
                    Console.WriteLine(_e);
                }

                saveFileDialog.Filter = "csv|*.csv";
                saveFileDialog.FilterIndex = 0;
                saveFileDialog.CheckFileExists = false;

                string fname = Path.GetFileName(m_DestFile);
                if (!fname.ToLower().EndsWith(".xls"))
                {
                    saveFileDialog.FileName = fname;
                }
                else
                {
                    saveFileDialog.FileName = "";
                }

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                string destfile = saveFileDialog.FileName;
                if (!destfile.ToLower().EndsWith(".xls"))
                {
                    m_DestFile = destfile;
                    SetExportFPath(destfile);
                    break;
                }
                else
                {
                    MessageBox.Show("U-View no longer supports exporting to Excel xls files\r\n" +
                        "Please save the file as .csv instead", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // An existing file is deleted first. A locked or protected file stops the export with
            // a message instead of overwriting it.
            if (File.Exists(m_DestFile))
            {
                // first we need to delete all the file
                try
                {
                    File.Delete(m_DestFile);
                }
                catch (UnauthorizedAccessException _e)
                {
                    Console.WriteLine(_e);
                    MessageBox.Show("You do not have access to file: " + m_DestFile + "\r\n" +
                        "It may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (IOException _e)
                {
                    Console.WriteLine(_e);
                    MessageBox.Show("Unable to open file: " + m_DestFile + "\r\n" +
                        "It may currently be open. Please check and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // EXPORT THE DATA
            List<ExportStatusDialog.XLSListEntry>[] newlists = new List<ExportStatusDialog.XLSListEntry>[1];

            newlists[0] = new List<ExportStatusDialog.XLSListEntry>();

            List<string> hdrlist = new List<string>();
            int ncols = 0;

            // HF columns are exported only when the HF trace is shown and the mode is not
            // Disabled. The header list and ncols must grow in the same order as the values are
            // filled below.
            bool displayed_hf_chart = c1Chart1.ChartGroups[0].ChartData.SeriesList[0].Display == SeriesDisplayEnum.Show;
            bool show_hf_chart = cmbHFMode.Text != "Disabled";
            if (displayed_hf_chart && show_hf_chart)
            {
                hdrlist.Add("HF Time(uS)");
                ncols++;

                hdrlist.Add("HF Volts");
                ncols++;
            }

            hdrlist.Add("LFV Time(ms)");
            ncols++;

            hdrlist.Add("LF Volts");
            ncols++;

            if (chkSine.Checked)
            {
                hdrlist.Add("Sine");
                ncols++;
            }

            if (chkCurrent.Checked)
            {
                hdrlist.Add("LFC Time(ms)");
                ncols++;

                hdrlist.Add("LF Current");
                ncols++;
            }

            // Each series is advanced to its first sample at or past its chart's X axis minimum.
            // The current series spans the whole record while the axis starts at the zoom start.
            float xstart = (float)c1Chart1.ChartArea.AxisX.Min;
            float xend = (float)c1Chart1.ChartArea.AxisX.Max;
            int curr_idx = 0;
            if (displayed_hf_chart && show_hf_chart)
            {
                while ((float)c1Chart1.ChartGroups[0].ChartData[0].X[curr_idx] < xstart)
                {
                    curr_idx++;
                }
            }

            float xstart2 = (float)c1Chart2.ChartArea.AxisX.Min;
            float xend2 = (float)c1Chart2.ChartArea.AxisX.Max;
            int curr_idx2 = 0;
            while ((float)c1Chart2.ChartGroups[0].ChartData[0].X[curr_idx2] < xstart2)
            {
                curr_idx2++;
            }

            int curr_idx3 = 0;
            if (chkCurrent.Checked)
            {
                while ((float)c1Chart2.ChartGroups[1].ChartData[0].X[curr_idx3] < xstart2)
                {
                    curr_idx3++;
                }
            }

            // Each row takes the next sample of every series independently, so rows pair samples
            // by position, not by time. The loop ends once all three series have passed their axis
            // maximum or run out.
            bool endofhf = false;
            bool endoflfv = false;
            bool endoflfc = false;
            do
            {
                ExportStatusDialog.XLSListEntry entry = new ExportStatusDialog.XLSListEntry();
                entry.vals = new double[ncols];
                for (int j = 0; j < ncols; j++)
                {
                    // double.MaxValue marks a cell with no sample. The series that ends last still
                    // adds one row of such markers, so a 512-sample LF window yields 513 rows.
                    entry.vals[j] = double.MaxValue;
                }

                float x;
                int curr_entry = 0;
                if (displayed_hf_chart && show_hf_chart)
                {
                    if (curr_idx < c1Chart1.ChartGroups[0].ChartData[0].X.Length)
                    {
                        x = (float)c1Chart1.ChartGroups[0].ChartData[0].X[curr_idx];
                        if (x < xend)
                        {
                            entry.vals[curr_entry] = x;
                            entry.vals[curr_entry + 1] = (float)c1Chart1.ChartGroups[0].ChartData[0].Y[curr_idx];
                        }
                        else
                        {
                            endofhf = true;
                        }

                        curr_idx++;
                    }
                    else
                    {
                        endofhf = true;
                    }

                    curr_entry += 2;
                }
                else
                {
                    endofhf = true;
                }

                if (curr_idx2 < c1Chart2.ChartGroups[0].ChartData[0].X.Length)
                {
                    x = (float)c1Chart2.ChartGroups[0].ChartData[0].X[curr_idx2];
                    if (x < xend2)
                    {
                        entry.vals[curr_entry] = (float)c1Chart2.ChartGroups[0].ChartData[0].X[curr_idx2];
                        entry.vals[curr_entry + 1] = (float)c1Chart2.ChartGroups[0].ChartData[0].Y[curr_idx2];
                        if (chkSine.Checked)
                        {
                            entry.vals[curr_entry + 2] = (float)c1Chart2.ChartGroups[0].ChartData[1].Y[curr_idx2];
                        }
                    }
                    else
                    {
                        endoflfv = true;
                    }

                    curr_idx2++;
                }
                else
                {
                    endoflfv = true;
                }

                // The LF slot width is 2, or 3 with Sine, whether or not a value was written,
                // which keeps the current columns in place.
                curr_entry += 2;
                if (chkSine.Checked)
                {
                    curr_entry++;
                }

                if (chkCurrent.Checked)
                {
                    if (curr_idx3 < c1Chart2.ChartGroups[1].ChartData[0].X.Length)
                    {
                        x = (float)c1Chart2.ChartGroups[1].ChartData[0].X[curr_idx3];
                        if (x < xend2)
                        {
                            entry.vals[curr_entry] = x;
                            entry.vals[curr_entry + 1] = (float)c1Chart2.ChartGroups[1].ChartData[0].Y[curr_idx3];
                        }
                        else
                        {
                            endoflfc = true;
                        }

                        curr_idx3++;
                    }
                    else
                    {
                        endoflfc = true;
                    }

                    curr_entry += 2;
                }
                else
                {
                    endoflfc = true;
                }

                newlists[0].Add(entry);
            }
            while (!(endofhf && endoflfv && endoflfc));

            if (newlists[0].Count > 65532 && m_DestFile.ToLower().EndsWith(".xls"))
            {
                MessageBox.Show("Excel supports a maximum of 65535 rows.\r\nPlease zoom in to be compatible with Excel.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The export has no date-time column and carries the site ID.
            ExportStatusDialog expdlg = new ExportStatusDialog();
            expdlg.m_SiteID = MainForm.m_SiteID;
            expdlg.m_DateTimeCol = false;
            expdlg.ExportFile(m_DestFile, hdrlist.ToArray(), newlists);
            expdlg.ShowDialog();
        }

        private void Size_Click(object sender, EventArgs e)
        {
            // ResizeChart is passed as the redraw callback, which leaves full-size mode. The menu
            // items added on mouse down are cleared afterwards.
            ChartSizeDialog f = new ChartSizeDialog();

            f.m_ChartSizeDef = MainForm.m_ChartSizeDef;
            f.m_RedrawChartFunc = new RedrawChart(ResizeChart);
            f.ShowDialog();
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        private void FullScreen_Click(object sender, EventArgs e)
        {
            MainForm.m_ChartSizeFull = true;
            contextMenuStrip1.Items.Clear();
            DrawForm();
        }

        private void ResizeChart()
        {
            MainForm.m_ChartSizeFull = false;
            DrawForm();
        }

        private void c1Chart1_MouseDown(object sender, MouseEventArgs e)
        {
            // Annotations get the click first. When they take it, the size items are appended to
            // the shared context menu they use.
            if (m_c1Chart1Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (!MainForm.m_ChartSizeFull)
                {
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
                }

                return;
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click not taken by annotations goes to the Y-range menu; only a left
                // click reaches the zoom code.
                if (m_HFYAxisRangeMenu.MouseDown(sender, e))
                {
                    return;
                }
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (c1Chart1.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }

            int chartstart_x = c1Chart1.ChartArea.PlotArea.Location.X;
            int chartend_x = chartstart_x + c1Chart1.ChartArea.PlotArea.Size.Width;
            double dx_start = 0;
            double dy_start = 0;
            // The press position is clamped to the plot area before being converted to a time, so
            // a drag always starts on the axis.
            int x = e.X;
            if (x < chartstart_x)
            {
                x = chartstart_x;
            }

            if (x > chartend_x)
            {
                x = chartend_x;
            }

            if (c1Chart1.ChartGroups.ChartGroupsCollection[0].CoordToDataCoord(x, 0, ref dx_start, ref dy_start))
            {
                m_EHZoomStart = (float)dx_start;
                m_EHZoomActive = true;
                m_EHZoomStartX = x;
                m_EHZoomEndX = x;
            }
        }

        private void c1Chart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseMove(e))
            {
                return;
            }

            // A move without the left button held cancels the drag. Otherwise the end x is clamped
            // to the plot area and the chart is repainted to show the rectangle.
            if (m_EHZoomActive)
            {
                if (e.Button != MouseButtons.Left)
                {
                    m_EHZoomActive = false;
                    return;
                }

                int plotareastartx1 = c1Chart1.ChartArea.PlotArea.Location.X;
                int plotareaendx1 = plotareastartx1 + c1Chart1.ChartArea.PlotArea.Size.Width;

                if (e.X < plotareastartx1)
                {
                    m_EHZoomEndX = plotareastartx1;
                }
                else if (e.X > plotareaendx1)
                {
                    m_EHZoomEndX = plotareaendx1;
                }
                else
                {
                    m_EHZoomEndX = e.X;
                }

                c1Chart1.Invalidate();
                return;
            }

            // Outside a drag, the annotation helper may change the cursor, for example over a
            // label.
            Cursor genCursor = Cursor;
            if (m_c1Chart1Annot.AnnotCursor(e, ref genCursor))
            {
                Cursor = genCursor;
            }
        }

        private void c1Chart1_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_c1Chart1Annot.Annot_MouseUp(e))
            {
                return;
            }

            if (!m_EHZoomActive)
            {
                return;
            }

            // The drag ends here whatever the outcome.
            m_EHZoomActive = false;
            if (m_hfehdat.HFData == null)
            {
                return;
            }

            int chartstart_x = c1Chart1.ChartArea.PlotArea.Location.X;
            int chartend_x = chartstart_x + c1Chart1.ChartArea.PlotArea.Size.Width;

            double dx_start = 0;
            double dy_start = 0;
            int x = e.X;
            if (x < chartstart_x)
            {
                x = chartstart_x;
            }

            if (x > chartend_x)
            {
                x = chartend_x;
            }

            if (!c1Chart1.ChartGroups.ChartGroupsCollection[0].CoordToDataCoord(x, 0, ref dx_start, ref dy_start))
            {
                return;
            }

            m_EHZoomEnd = (float)dx_start;
            // A drag spanning under 10 units of the microsecond axis is taken as a click; only the
            // rectangle is removed.
            if (Math.Abs(m_EHZoomStart - m_EHZoomEnd) < 10)
            {
                c1Chart1.Invalidate();
                return;
            }

            // Right-to-left drags are swapped, then both ends are clamped to the visible axis, so
            // zoom can only narrow the current view.
            if (m_EHZoomStart >= m_EHZoomEnd)
            {
                float t = m_EHZoomStart;
                m_EHZoomStart = m_EHZoomEnd;
                m_EHZoomEnd = t;
            }

            if (m_EHZoomStart < c1Chart1.ChartArea.AxisX.Min)
            {
                m_EHZoomStart = (float)c1Chart1.ChartArea.AxisX.Min;
            }

            if (m_EHZoomEnd > c1Chart1.ChartArea.AxisX.Max)
            {
                m_EHZoomEnd = (float)c1Chart1.ChartArea.AxisX.Max;
            }

            m_EHZoomStartIdx = 0;
            m_EHZoomEndIdx = m_hfehdat.HFData.Length - 1;

            float sampletime = MainForm.GetHFSampleRate();
            // Start index is the last sample whose time is at or before the start; end index is
            // the first sample at or past the end. With a step of 0.5 and an offset of 15, a start
            // of 10 gives index 50 and an end of 40 gives index 110.
            for (int i = 0; i < m_hfehdat.HFData.Length; i++)
            {
                if ((i * sampletime - m_TOffset) <= m_EHZoomStart)
                {
                    m_EHZoomStartIdx = i;
                }

                if ((i * sampletime - m_TOffset) >= m_EHZoomEnd)
                {
                    m_EHZoomEndIdx = i;
                    break;
                }
            }

            DrawHFChart();
        }

        private void c1Chart1_PaintPlotArea(object sender, PaintEventArgs e)
        {
            if (!m_EHZoomActive)
            {
                return;
            }

            // The rectangle spans the dragged x range over the full plot height; its left edge is
            // whichever x is smaller.
            Pen p = new Pen(Color.DarkGray);
            p.Width = 2;

            int x1;
            if (m_EHZoomStartX < m_EHZoomEndX)
            {
                x1 = m_EHZoomStartX;
            }
            else
            {
                x1 = m_EHZoomEndX;
            }

            Rectangle rect = new Rectangle(x1, c1Chart1.ChartArea.PlotArea.Location.Y, Math.Abs(m_EHZoomStartX - m_EHZoomEndX), c1Chart1.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p, rect);
        }

        private void butHFResetZoom_Click(object sender, EventArgs e)
        {
            // Resets to the same 0..499 window a new selection gets.
            m_EHZoomStart = 0;
            m_EHZoomStartIdx = 0;
            m_EHZoomEndIdx = 499;
            m_EHZoomEnd = m_EHZoomEndIdx * MainForm.GetHFSampleRate();
            DrawHFChart();
        }

        private void butLFResetZoom_Click(object sender, EventArgs e)
        {
            // Resets the LF window to two cycles and also resets HF, then redraws both charts.
            m_ELZoomStart = 0;
            m_ELZoomStartIdx = 0;
            m_ELZoomEndIdx = m_VoltsSamplesPerCycle * 2 - 1;
            m_ELZoomEnd = m_ELZoomEndIdx * MainForm.GetHFSampleRate();

            m_EHZoomStart = 0;
            m_EHZoomStartIdx = 0;
            m_EHZoomEndIdx = 499;
            m_EHZoomEnd = m_EHZoomEndIdx * MainForm.GetHFSampleRate();

            DrawHFChart();
            DrawLFChart();
        }

        private void c1Chart2_MouseDown(object sender, MouseEventArgs e)
        {
            // The same handling as c1Chart1_MouseDown, for the LF chart and its range menu.
            if (m_c1Chart2Annot.Annot_MouseDown(e))
            {
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (!MainForm.m_ChartSizeFull)
                {
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
                }

                return;
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (m_LFYAxisRangeMenu.MouseDown(sender, e))
                {
                    return;
                }
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (c1Chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }

            int chartstart_x = c1Chart2.ChartArea.PlotArea.Location.X;
            int chartend_x = chartstart_x + c1Chart2.ChartArea.PlotArea.Size.Width;
            double dx_start = 0;
            double dy_start = 0;
            int x = e.X;
            if (x < chartstart_x)
            {
                x = chartstart_x;
            }

            if (x > chartend_x)
            {
                x = chartend_x;
            }

            if (c1Chart2.ChartGroups.ChartGroupsCollection[0].CoordToDataCoord(x, 0, ref dx_start, ref dy_start))
            {
                m_ELZoomStart = (float)dx_start;
                m_ELZoomActive = true;
                m_ELZoomStartX = x;
                m_ELZoomEndX = x;
            }
        }

        private void c1Chart2_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_c1Chart2Annot.Annot_MouseMove(e))
            {
                return;
            }

            if (m_ELZoomActive)
            {
                if (e.Button != MouseButtons.Left)
                {
                    m_ELZoomActive = false;
                    return;
                }

                int plotareastartx1 = c1Chart2.ChartArea.PlotArea.Location.X;
                int plotareaendx1 = plotareastartx1 + c1Chart2.ChartArea.PlotArea.Size.Width;

                if (e.X < plotareastartx1)
                {
                    m_ELZoomEndX = plotareastartx1;
                }
                else if (e.X > plotareaendx1)
                {
                    m_ELZoomEndX = plotareaendx1;
                }
                else
                {
                    m_ELZoomEndX = e.X;
                }

                c1Chart2.Invalidate();
                return;
            }

            Cursor genCursor = Cursor;
            if (m_c1Chart2Annot.AnnotCursor(e, ref genCursor))
            {
                Cursor = genCursor;
            }
        }

        private void c1Chart2_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_c1Chart2Annot.Annot_MouseUp(e))
            {
                return;
            }

            if (!m_ELZoomActive)
            {
                return;
            }

            m_ELZoomActive = false;
            if (c1Chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
            {
                return;
            }

            int chartstart_x = c1Chart2.ChartArea.PlotArea.Location.X;
            int chartend_x = chartstart_x + c1Chart2.ChartArea.PlotArea.Size.Width;
            double dx_start = 0;
            double dy_start = 0;
            int x = e.X;
            if (x < chartstart_x)
            {
                x = chartstart_x;
            }

            if (x > chartend_x)
            {
                x = chartend_x;
            }

            if (!c1Chart2.ChartGroups.ChartGroupsCollection[0].CoordToDataCoord(x, 0, ref dx_start, ref dy_start))
            {
                return;
            }

            m_ELZoomEnd = (float)dx_start;
            // Drags under 1 ms count as clicks and leave the zoom unchanged.
            if (Math.Abs(m_ELZoomStart - m_ELZoomEnd) < 1)
            {
                c1Chart2.Invalidate();
                return;
            }

            if (m_ELZoomStart >= m_ELZoomEnd)
            {
                float t = m_ELZoomStart;
                m_ELZoomStart = m_ELZoomEnd;
                m_ELZoomEnd = t;
            }

            if (m_ELZoomStart < c1Chart2.ChartArea.AxisX.Min)
            {
                m_ELZoomStart = (float)c1Chart2.ChartArea.AxisX.Min;
            }

            if (m_ELZoomEnd > c1Chart2.ChartArea.AxisX.Max)
            {
                m_ELZoomEnd = (float)c1Chart2.ChartArea.AxisX.Max;
            }

            int cycle = m_VoltsSamplesPerCycle;
            // The inverse of the millisecond formula in DrawLFChart: idx = ms·cycle·acfreq/1000 +
            // cycle, truncated. At 256 samples and 60 Hz, -8.33 ms gives 128 and 8.33 ms gives
            // 384.
            m_ELZoomStartIdx = (int)((m_ELZoomStart * (cycle * m_acfreq) / 1000) + cycle);
            m_ELZoomEndIdx = (int)((m_ELZoomEnd * (cycle * m_acfreq) / 1000) + cycle);

            DrawLFChart();
        }

        private void c1Chart2_PaintPlotArea(object sender, PaintEventArgs e)
        {
            if (!m_ELZoomActive)
            {
                return;
            }

            Pen p = new Pen(Color.DarkGray);
            p.Width = 2;

            int x1;
            if (m_ELZoomStartX < m_ELZoomEndX)
            {
                x1 = m_ELZoomStartX;
            }
            else
            {
                x1 = m_ELZoomEndX;
            }

            Rectangle rect = new Rectangle(x1, c1Chart2.ChartArea.PlotArea.Location.Y, Math.Abs(m_ELZoomStartX - m_ELZoomEndX), c1Chart2.ChartArea.PlotArea.Size.Height);
            e.Graphics.DrawRectangle(p, rect);
        }

        private void butFreqAnalysis_Click(object sender, EventArgs e)
        {
            // Sends the whole HF record, not only the zoomed part, with x built from the
            // per-sample step.
            int HFDataLength = m_hfehdat.HFData.Length;
            float[] xVals = new float[HFDataLength];
            float[] yVals = new float[HFDataLength];
            float sampleus = 1000000.0f / MainForm.GetHFSampleRate();
            float sampletime = MainForm.GetHFSampleRate();

            for (int i = 0; i < HFDataLength; i++)
            {
                xVals[i] = i * sampletime;
                yVals[i] = m_hfehdat.HFData[i];
            }

            MainForm.Get().FreqAnalysisForm.SetData(yVals, xVals, sampleus, true);
            MainForm.Get().FreqAnalysisForm.Activate();
        }

        private void butFreqVolts_Click(object sender, EventArgs e)
        {
            // Subtracts the rebuilt sine, using the same shift and √2·Vrms as DrawLFChart, from
            // each LF sample, leaving the part that differs from the fundamental.
            int HFDataLength = m_hfeldat.HFData.Length;
            int cycle = m_VoltsSamplesPerCycle;
            float transientShifAngle = Convert.ToSingle(c1Combo1.Columns[7].Text) / 360.0f * cycle;
            float Vrms1 = Convert.ToSingle(c1Combo1.Columns[8].Text);
            float[] xVals = new float[HFDataLength];
            float[] yVals = new float[HFDataLength];
            // Sample rate in samples per second: 256 × 60 Hz = 15360, so each sample is 1000/15360
            // ≈ 0.065 ms on the x axis.
            float freqsample = cycle * m_acfreq;
            float sampleus = 1000.0f / freqsample;

            for (int i = 0; i < HFDataLength; i++)
            {
                xVals[i] = i * sampleus;
                float y = (float)Math.Sin(((i + transientShifAngle) / cycle) * 2.0f * Math.PI) * ((float)Math.Sqrt(2) * Vrms1);
                yVals[i] = m_hfeldat.HFData[i] - y;
            }

            MainForm.Get().FreqAnalysisForm.SetData(yVals, xVals, freqsample, false);
            MainForm.Get().FreqAnalysisForm.Activate();
        }

        private void Transients_Paint(object sender, PaintEventArgs e)
        {
            // Layout is recalculated on every paint of the form.
            DrawForm();
        }

        private void Transients_Resize(object sender, EventArgs e)
        {
            // Invalidating children too makes the charts repaint after a resize, scroll or
            // visibility change.
            Invalidate(true);
        }

        private void Transients_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate(true);
        }

        private void Transients_VisibleChanged(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void butCapture_Click(object sender, PictureButton.PictureButtonEventArgs e)
        {
            // Renders panel1, which holds the title, event labels and both charts, into a 32-bit
            // bitmap and hands it to the button for the chosen save type.
            Rectangle clientArea = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
            Bitmap bitmap = new Bitmap(clientArea.Width, clientArea.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Utils.DrawToBitmap(panel1, bitmap, new Rectangle(0, 0, panel1.Width, panel1.Height));
            butCapture.SaveBitmap(bitmap, e.SavingType);
        }

        private void cmbHFMode_SelectedValueChanged(object sender, EventArgs e)
        {
            bool newmode = false;
            // Saves and redraws only when the mode really changes; repeated selections of the same
            // item do nothing.
            if (cmbHFMode.Text == "Enabled")
            {
                newmode = m_HFMode != HFMode.ENABLED;
                m_HFMode = HFMode.ENABLED;
            }
            else if (cmbHFMode.Text == "Disabled")
            {
                newmode = m_HFMode != HFMode.DISABLED;
                m_HFMode = HFMode.DISABLED;
            }
            else if (cmbHFMode.Text == "Auto")
            {
                newmode = m_HFMode != HFMode.AUTO;
                m_HFMode = HFMode.AUTO;
            }

            if (newmode)
            {
                SaveRegistryVals();
                DrawHFChart();
                DrawLFChart();
            }
        }

        private void chkSine_CheckedChanged(object sender, EventArgs e)
        {
            DrawLFChart();
        }

        private void chkCurrent_CheckedChanged(object sender, EventArgs e)
        {
            DrawLFChart();
        }

        public void SetCurrInv(int chan, bool state)
        {
            m_IgnoreInvCurr = true;
            // Applies a channel's inversion change made elsewhere, only if it is the channel being
            // shown. The guard stops the handler from writing it back, but the handler still
            // redraws.
            if (chan == m_hfecdat.ChanNum - 1)
            {
                chkInvCurrent.Checked = state;
            }

            m_IgnoreInvCurr = false;
        }

        private void chkInvCurrent_CheckedChanged(object sender, EventArgs e)
        {
            // A change by the user is stored in MainForm, and DrawLFChart reads it back from there
            // when applying the inversion.
            if (!m_IgnoreInvCurr)
            {
                MainForm.SetInvCurrent(m_hfecdat.ChanNum - 1, chkInvCurrent.Checked);
            }

            DrawLFChart();
        }

        private void Transients_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (MainForm.m_InHouse)
            {
                // Only in in-house mode: passes false when the form currently has an MDI parent
                // and true otherwise.
                if (MdiParent != null)
                {
                    MainForm.Get().DockForm(this, false);
                }
                else
                {
                    MainForm.Get().DockForm(this, true);
                }
            }
        }

        public HFEHDataFile GetHFEHDataFile()
        {
            // Null until Import has run.
            return hfeh;
        }

        public HFELDataFile GetHFELDataFile()
        {
            return hfel;
        }

        public HFECDataFile GetHFECDataFile()
        {
            return hfec;
        }

        public void SetPicSaveType(PictureButton.SaveType pt)
        {
            butCapture.SavingType = pt;
        }

        private void butCapture_SaveTypeChanged(object sender, PictureButton.PictureButtonEventArgs e)
        {
            // Passes the user's choice to MainForm, which can spread it through SetPicSaveType.
            MainForm.Get().SetPicSaveType(butCapture.SavingType);
        }

        /// <summary>
        /// Draws both traces into the supplied blank charts at wd by ht pixels; the HF chart is
        /// drawn only when the on-screen HF chart is visible. The draw methods write to
        /// SeriesList[0], so a fresh series is added to group 0 first.
        /// </summary>
        public void RenderCharts(C1.Win.C1Chart.C1Chart ch1, C1.Win.C1Chart.C1Chart ch2, double wd, double ht)
        {
            C1Chart newchart_hf = ch1;
            C1Chart newchart_lf = ch2;

            if (c1Chart1.Visible)
            {
                newchart_hf.Size = new Size((int)wd, (int)ht);
                newchart_hf.Margin = new Padding(2);
                newchart_hf.ChartArea.Margins.SetMargins(0, 0, 0, 0);

                newchart_hf.ChartArea.Location = new Point(5, 5);
                newchart_hf.Legend.Visible = true;
                newchart_hf.Legend.Compass = CompassEnum.North;
                newchart_hf.Legend.Orientation = LegendOrientationEnum.Horizontal;
                newchart_hf.BackColor = Color.White;
                newchart_hf.ChartArea.AxisY.Text = "Volts";
                newchart_hf.ChartArea.AxisY.GridMajor.Visible = true;
                newchart_hf.ChartArea.AxisY.GridMajor.Thickness = 1;
                newchart_hf.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
                newchart_hf.ChartArea.AxisX.GridMajor.Visible = true;
                newchart_hf.ChartArea.AxisX.GridMajor.Thickness = 1;
                newchart_hf.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
                newchart_hf.ChartArea.AxisX.Text = "Time (usecs)";
                newchart_hf.Header.Visible = true;

                ChartDataSeries newseries_hf = new ChartDataSeries();
                newchart_hf.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(newseries_hf);

                Font f = new Font("Verdana", 8);
                newchart_hf.ChartArea.AxisX.Font = f;
                newchart_hf.ChartArea.AxisX.ForeColor = Color.Black;
                newchart_hf.ChartArea.AxisY.Font = f;
                newchart_hf.ChartArea.AxisY.ForeColor = Color.Black;

                // Uses the same zoom window and data as the screen, then thins every line to 1
                // pixel for print.
                DrawHFChart(newchart_hf);

                int curgrpcount = newchart_hf.ChartGroups.Count;
                for (int j = 0; j < curgrpcount; j++)
                {
                    int seriescount = newchart_hf.ChartGroups[j].ChartData.SeriesList.Count;
                    for (int k = 0; k < seriescount; k++)
                    {
                        newchart_hf.ChartGroups[j].ChartData.SeriesList[k].LineStyle.Thickness = 1;
                    }
                }

                // Copies the on-screen annotations' labels onto the print chart.
                m_c1Chart1Annot.RefreshLabels(newchart_hf);

                Utils.MyRedraw(newchart_hf);

                // The plot area is placed after the redraw, when the header's size is known, and
                // kept 8 pixels below it.
                int chart_hf_area_loc_y = (newchart_hf.Header.Location.Y + newchart_hf.Header.Size.Height + 8);
                newchart_hf.ChartArea.Location = new Point(0, chart_hf_area_loc_y);
                newchart_hf.ChartArea.Size = new Size(newchart_hf.Size.Width - 10, newchart_hf.Size.Height - chart_hf_area_loc_y - 8);
            }

            newchart_lf.Size = new Size((int)wd, (int)ht);
            newchart_lf.Margin = new Padding(2);
            newchart_lf.ChartArea.Margins.SetMargins(0, 0, 0, 0);

            newchart_lf.ChartArea.Location = new Point(5, 5);
            newchart_lf.Legend.Visible = true;
            newchart_lf.Legend.Compass = CompassEnum.North;
            newchart_lf.Legend.Orientation = LegendOrientationEnum.Horizontal;
            newchart_lf.BackColor = Color.White;
            newchart_lf.ChartArea.AxisY.GridMajor.Visible = true;
            newchart_lf.ChartArea.AxisY.GridMajor.Thickness = 1;
            newchart_lf.ChartArea.AxisY.GridMajor.Pattern = LinePatternEnum.Solid;
            newchart_lf.ChartArea.AxisX.GridMajor.Visible = true;
            newchart_lf.ChartArea.AxisX.GridMajor.Thickness = 1;
            newchart_lf.ChartArea.AxisX.GridMajor.Pattern = LinePatternEnum.Solid;
            newchart_lf.ChartArea.AxisX.Text = "Time (ms)";
            ChartDataSeries newseries_lf = new ChartDataSeries();
            newchart_lf.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Add(newseries_lf);

            Font f2 = new Font("Verdana", 8);
            newchart_lf.ChartArea.AxisX.Font = f2;
            newchart_lf.ChartArea.AxisX.ForeColor = Color.Black;
            newchart_lf.ChartArea.AxisY.Font = f2;
            newchart_lf.ChartArea.AxisY.ForeColor = Color.Black;
            newchart_lf.ChartArea.AxisY2.Font = f2;
            newchart_lf.ChartArea.AxisY2.ForeColor = Color.Black;

            DrawLFChart(newchart_lf);

            int curgrpcount2 = newchart_lf.ChartGroups.Count;
            for (int j = 0; j < curgrpcount2; j++)
            {
                int numseries = newchart_lf.ChartGroups[j].ChartData.SeriesList.Count;
                for (int k = 0; k < numseries; k++)
                {
                    newchart_lf.ChartGroups[j].ChartData.SeriesList[k].LineStyle.Thickness = 1;
                }
            }

            m_c1Chart2Annot.RefreshLabels(newchart_lf);

            Utils.MyRedraw(newchart_lf);

            int chart_lf_area_loc_y = (newchart_lf.Header.Location.Y + newchart_lf.Header.Size.Height + 8);
            newchart_lf.ChartArea.Location = new Point(0, chart_lf_area_loc_y);
            // The LF plot area also leaves room for the legend, which is centred below it.
            newchart_lf.ChartArea.Size = new Size(newchart_lf.Size.Width - 10, newchart_lf.Size.Height - chart_lf_area_loc_y - newchart_lf.Legend.Size.Height - 8);
            newchart_lf.Legend.Location = new Point((newchart_lf.ChartArea.Size.Width - newchart_lf.Legend.Size.Width) / 2,
                newchart_lf.ChartArea.Location.Y + newchart_lf.ChartArea.Size.Height);
        }

        private void PrintChart1_Paint(object sender, PaintEventArgs e)
        {
            // Draws the annotations onto the print chart during its paint, as c1Chart1_Paint does
            // on screen.
            m_c1Chart1Annot.Annot_PaintPlotArea(m_PrintChart1, e.Graphics);
        }

        private void PrintChart2_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart2Annot.Annot_PaintPlotArea(m_PrintChart2, e.Graphics);
        }

        public int RenderReport(C1PrintDocument pd, bool blandscape)
        {
            // New print charts are made for each report with their paint hooks, and butPrint_Click
            // disposes them afterwards.
            m_PrintChart1 = new C1.Win.C1Chart.C1Chart();
            m_PrintChart1.Paint += new System.Windows.Forms.PaintEventHandler(PrintChart1_Paint);

            m_PrintChart2 = new C1.Win.C1Chart.C1Chart();
            m_PrintChart2.Paint += new System.Windows.Forms.PaintEventHandler(PrintChart2_Paint);

            pd.PageLayout.PageSettings.Landscape = blandscape;
            pd.PageLayout.PageSettings.LeftMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.RightMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.TopMargin = new Unit("0.5in");
            pd.PageLayout.PageSettings.BottomMargin = new Unit("0.5in");

            pd.StartDoc();

            // Initialize Rendering
            RenderArea rt = new RenderArea();
            // The header block holds the logo, title, site and company lines, Vpk, duration, event
            // time and print date.
            rt.Height = new Unit(1, UnitTypeEnum.Document);

            // Add the logo to the document by reading the logo bmp file stored as an embedded resource
            Stream str = GetType().Assembly.GetManifestResourceStream("SiteAnalyzer.Resources.logo.bmp");
            Image img = new Bitmap(Image.FromStream(str));
            str.Close();

            RenderImage ri = new RenderImage(img);
            ri.Height = "0.9in";
            rt.Children.Add(ri);

            // Add Title in the center of the document
            RenderText r = new RenderText("Transient", new Font("Microsoft Sans Serif", 18, FontStyle.Bold), AlignHorzEnum.Center);
            // Placed at the top, beside the logo.
            r.Y = "0";
            rt.Children.Add(r);

            Font f = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            // With no site name, an empty placeholder still gets the name rtsitelabel, because the
            // company line below is placed relative to it.
            if (MainForm.m_SiteInfo.m_Site == "")
            {
                RenderText rtsite = new RenderText("   ", f, AlignHorzEnum.Right);
                rtsite.Name = "rtsitelabel";
                rtsite.Width = "2in";
                rtsite.X = "(page.width / 2) - self.width - 0.1in";
                rtsite.Y = "prev.bottom";
                rt.Children.Add(rtsite);
            }
            else
            {
                // Site Label and Name
                RenderText rtsite = new RenderText("Site:", f, AlignHorzEnum.Right);
                rtsite.Name = "rtsitelabel";
                rtsite.Width = "2in";
                rtsite.X = "(page.width / 2) - self.width - 0.1in";
                rtsite.Y = "prev.bottom";
                rt.Children.Add(rtsite);

                RenderText rtsiteval = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_Site), f, AlignHorzEnum.Left);
                rtsiteval.Width = "2.5in";
                rtsiteval.X = "prev.right + 0.1in";
                rtsiteval.Y = "prev.top";
                rt.Children.Add(rtsiteval);
            }

            f = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            if (labPeak.Visible)
            {
                RenderText rtPeak = new RenderText(labPeak.Text, f, AlignHorzEnum.Right);
                rtPeak.Width = "3.0in";
                rtPeak.X = "page.width - self.width";
                rtPeak.Y = "prev.top";
                rt.Children.Add(rtPeak);
            }

            // Client Label and Name	
            if ((MainForm.m_SiteInfo.m_ClientCompanyName != "") && (MainForm.m_SiteInfo.m_SiteCompanyName != ""))
            {
                RenderText rtclient = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName), f, AlignHorzEnum.Right);
                rtclient.Name = "rtclient";
                rtclient.Width = "3in";
                rtclient.X = "(page.width / 2) - self.width - 0.1in";
                rtclient.Y = "rtsitelabel.bottom";
                rt.Children.Add(rtclient);

                RenderText rtclientval = new RenderText(Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName), f, AlignHorzEnum.Left);
                rtclientval.Width = "3in";
                rtclientval.X = "prev.right + 0.1in";
                rtclientval.Y = "prev.top";
                rt.Children.Add(rtclientval);
            }
            else
            {
                // Client Company Label and Name or Site Company Label and Name, if only one is available
                string tmps = "   ";
                if (MainForm.m_SiteInfo.m_ClientCompanyName != "")
                {
                    tmps = Utils.HeaderString(MainForm.m_SiteInfo.m_ClientCompanyName);
                }
                else if (MainForm.m_SiteInfo.m_SiteCompanyName != "")
                {
                    tmps = Utils.HeaderString(MainForm.m_SiteInfo.m_SiteCompanyName);
                }

                RenderText rtclient = new RenderText(tmps, f, AlignHorzEnum.Center);
                rtclient.Name = "rtclient";
                rtclient.Width = "3in";
                rtclient.X = "(page.width - self.width) / 2 - 0.1in";
                rtclient.Y = "rtsitelabel.bottom";
                rt.Children.Add(rtclient);
            }

            if (labDur.Visible)
            {
                RenderText rtDur = new RenderText(labDur.Text, f, AlignHorzEnum.Right);
                rtDur.Width = "3.0in";
                rtDur.X = "page.width - self.width";
                rtDur.Y = "prev.top";
                rt.Children.Add(rtDur);
            }

            // Requires a selected event: the label is parsed back to a DateTime and SelectedValue
            // must be non-null.
            DateTime dt = Convert.ToDateTime(labDateTime.Text);
            RenderText rttime = new RenderText("Event " + c1Combo1.SelectedValue.ToString() +
                " - " + dt.ToString("dddd, MMM dd, yyyy HH:mm:ss.fff\t"), f, AlignHorzEnum.Center);
            rttime.Y = "prev.bottom";
            rt.Children.Add(rttime);

            // Today's date in short form at the top right.
            RenderText rtpg = new RenderText(DateTime.Now.ToString("d"), f, AlignHorzEnum.Right);
            rtpg.Width = "3.0in";
            rtpg.X = "page.width - self.width";
            rtpg.Y = "0";
            rt.Children.Add(rtpg);

            RenderArea rtc = new RenderArea();
            // Footer height is 0.25 in, or 0.75 in when a comment is enabled, to fit the bordered
            // 0.4 in comment box.
            float h = 0.25f;
            if (m_PrintSetupReg.m_EnableComment)
                h += 0.5f;
            if (m_PrintSetupReg.m_EnableComment)
            {
                f = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                RenderText rtcomment1 = new RenderText("Comments:", f, AlignHorzEnum.Left);
                rtcomment1.Y = "prev.bottom";
                rtc.Children.Add(rtcomment1);

                f = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
                RenderText rtcomment = new RenderText(m_PrintSetupReg.m_RepComment, f);
                rtcomment.Width = "page.width";
                rtcomment.Height = "0.4in";
                rtcomment.Style.Padding.Left = new Unit(1.0f, UnitTypeEnum.Inch);
                rtcomment.Style.Padding.Right = new Unit(1.0f, UnitTypeEnum.Inch);
                rtcomment.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
                rtcomment.Y = "prev.bottom";
                rtc.Children.Add(rtcomment);
            }

            RenderText rtcopyright = new RenderText("Copyright © 1996 Example Metering Co.", new Font("Microsoft Sans Serif", 10, FontStyle.Regular), AlignHorzEnum.Left);
            rtcopyright.Y = "prev.bottom";
            rtc.Children.Add(rtcopyright);

            rtc.Height = "" + (h) + "in";

            float dpi = 96.0f;
            // Chart height in pixels at 96 dpi: page height minus margins, header, footer and two
            // 100-twip gaps. 100 twips is 1/14.4 in, about 6.7 pixels.
            double ht = pd.PageLayout.PageSettings.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
                        pd.PageLayout.PageSettings.TopMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
                        pd.PageLayout.PageSettings.BottomMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
                        rt.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) - rtc.Height.ConvertUnit(UnitTypeEnum.Pixel, dpi) -
                        new Unit(100, UnitTypeEnum.Twips).ConvertUnit(UnitTypeEnum.Pixel, dpi) -
                        new Unit(100, UnitTypeEnum.Twips).ConvertUnit(UnitTypeEnum.Pixel, dpi);

            bool showhf = c1Chart1.Visible;
            // With the HF chart shown, one more gap is taken and the rest split in two: from 900
            // pixels, 2 × 6.7 leaves 886.7, and 880 / 2 gives 440 per chart.
            if (showhf)
            {
                ht -= new Unit(100, UnitTypeEnum.Twips).ConvertUnit(UnitTypeEnum.Pixel, dpi);
                ht /= 2;
            }

            // Width is the page width minus margins; a letter-size portrait page is 816 - 96 = 720
            // pixels.
            double wd = pd.PageLayout.PageSettings.Width.ConvertUnit(UnitTypeEnum.Pixel, dpi) - pd.PageLayout.PageSettings.LeftMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi) - pd.PageLayout.PageSettings.RightMargin.ConvertUnit(UnitTypeEnum.Pixel, dpi);
            RenderCharts(m_PrintChart1, m_PrintChart2, wd, ht);

            // Add rendered image in the center of the document
            RenderArea ra = new RenderArea();
            ra.Name = "Charts";
            // The HF image and a 100-twip spacer are added only when the HF chart is shown,
            // matching the height split above.
            if (showhf)
            {
                RenderImage ri2 = new RenderImage();
                ri2.Width = "page.Width";
                ri2.Image = m_PrintChart1.GetImage();
                ri2.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
                ra.Children.Add(ri2);

                RenderText rt2a = new RenderText("");
                rt2a.Height = new Unit(100, UnitTypeEnum.Twips);
                ra.Children.Add(rt2a);
            }

            RenderImage ri3 = new RenderImage();
            ri3.Width = "page.Width";
            ri3.Image = m_PrintChart2.GetImage();
            ri3.Style.Borders.All = new LineDef(new Unit(1, UnitTypeEnum.Point), Color.Black);
            ra.Children.Add(ri3);

            // Blocks go down the page in order: header, charts, a 100-twip spacer, then the
            // footer.
            pd.RenderBlock(rt);
            pd.RenderBlock(ra);

            RenderText rttest = new RenderText("");
            rttest.Height = new Unit(100, UnitTypeEnum.Twips);
            pd.RenderBlock(rttest);

            pd.RenderBlock(rtc);

            pd.EndDoc();
            return 0;
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            // The setup dialog edits the shared print settings and site info. Cancel ends here
            // without printing.
            PrintSetupDialog f = new PrintSetupDialog();
            f.m_PrintSetupReg = m_PrintSetupReg;
            f.m_EnablePhaseSeq = false;
            f.m_EnableVoltAngle = false;
            f.m_SiteInfo = MainForm.m_SiteInfo;
            f.m_EnableSelect = true;
            f.SetCommentTable(SelectComment.COMMENT_TABLE_ID.Transient);
            f.ShowDialog();

            if (f.m_Canceled)
            {
                return;
            }

            MainForm.m_SiteInfo.WriteSiteInfo();
            f.Dispose();

            PrintPreview prevdlg = new PrintPreview();
            // The default PDF name carries the selected event ID.
            prevdlg.m_fpath = "HF_Impulse_" + c1Combo1.SelectedValue.ToString() + ".pdf";

            C1PrintDocument pd = prevdlg.GetPrintDocument();
            RenderReport(pd, m_PrintSetupReg.m_Landscape);
            prevdlg.ShowDialog();

            // Print settings are saved after the preview closes, then the document and both print
            // charts are disposed and a collection forced.
            m_PrintSetupReg.WriteRegVals();
            pd.Dispose();
            prevdlg.Dispose();
            m_PrintChart1.Dispose();
            m_PrintChart2.Dispose();

            GC.Collect();
        }

        private void AnnotEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // AnnotEdit belongs to c1Chart1 and AnnotEdit2 to c1Chart2, as set in the constructor.
            m_c1Chart1Annot.AnnotEdit_KeyDown(sender, e);
        }

        private void AnnotEdit_Leave(object sender, EventArgs e)
        {
            m_c1Chart1Annot.AnnotEdit_Leave(sender, e);
        }

        private void AnnotEdit_TextChanged(object sender, EventArgs e)
        {
            m_c1Chart1Annot.Annot_TextChanged(sender, e);
        }

        private void AnnotEdit2_KeyDown(object sender, KeyEventArgs e)
        {
            m_c1Chart2Annot.AnnotEdit_KeyDown(sender, e);
        }

        private void AnnotEdit2_Leave(object sender, EventArgs e)
        {
            m_c1Chart2Annot.AnnotEdit_Leave(sender, e);
        }

        private void AnnotEdit2_TextChanged(object sender, EventArgs e)
        {
            m_c1Chart2Annot.Annot_TextChanged(sender, e);
        }

        private void c1Chart1_Paint(object sender, PaintEventArgs e)
        {
            // Draws annotations over the chart on each paint.
            m_c1Chart1Annot.Annot_PaintPlotArea(c1Chart1, e.Graphics);
        }

        private void c1Chart2_Paint(object sender, PaintEventArgs e)
        {
            m_c1Chart2Annot.Annot_PaintPlotArea(c1Chart2, e.Graphics);
        }

        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            // Show tooltip when cursor is on a data point
            if (e.PointIndex >= 0)
            {
                ChartDataSeries s = c1Chart1.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                string tooltipstr = "Volts";
                tooltipstr = tooltipstr + "\r\n" + Convert.ToSingle(s.Y[e.PointIndex]).ToString("0.0");
                e.TooltipText = tooltipstr;
                int eventid = Convert.ToInt32(c1Combo1.SelectedValue);
                m_c1Chart1Annot.SetLastToolTip(e, tooltipstr, eventid, s);
            }
        }

        private void c1Chart2_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            // Show tooltip when cursor is on a data point
            if (e.PointIndex >= 0)
            {
                ChartDataSeries s = c1Chart2.ChartGroups.ChartGroupsCollection[e.GroupIndex].ChartData.SeriesList[e.SeriesIndex];
                // Uses the series label, so the text reads Volts, Sine, Amps or DC Volts as set in
                // DrawLFChart.
                string tooltipstr = s.Label + "\r\n" + Convert.ToSingle(s.Y[e.PointIndex]).ToString("0.0");
                e.TooltipText = tooltipstr;
                int eventid = Convert.ToInt32(c1Combo1.SelectedValue);
                m_c1Chart2Annot.SetLastToolTip(e, tooltipstr, eventid, s);
            }
        }

        private void chkDateTimeFilter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDataView();
        }

        private void butSetAll_Click(object sender, EventArgs e)
        {
            // Rejects a start later than the end and otherwise hands the range to
            // MainForm.ZoomSetAll.
            DateTime startdt = dtZoomStart.Value;
            DateTime enddt = dtZoomEnd.Value;
            if (startdt > enddt)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }

            MainForm.Get().ZoomSetAll(startdt, enddt);
        }

        private void butSetZoom_Click(object sender, EventArgs e)
        {
            DateTime startdt = dtZoomStart.Value;
            DateTime enddt = dtZoomEnd.Value;
            if (startdt > enddt)
            {
                MessageBox.Show("The End Date/Time must occur after the Start.", "Error");
                return;
            }

            // Applies the range only to this form; forcefilter false leaves the date filter
            // checkbox as it is.
            SetStartEndDateTime(startdt, enddt, false);
        }

        public void RefreshVChans()
        {
            bool[] vChans = MainForm.Get().GetVChans();
            // Checked raises CheckedChanged only when the value changes, so copying the flags back
            // does not loop through VChan_CheckedChanged without end.
            for (int i = 0; i < 10; i++)
            {
                m_VChanCheckBoxes[i].Checked = vChans[i];
            }
        }

        private void VChan_CheckedChanged(int chan)
        {
            // Writes through the array GetVChans returns, asks MainForm to refresh every channel
            // view, then refilters this list.
            MainForm.Get().GetVChans()[chan] = m_VChanCheckBoxes[chan].Checked;
            MainForm.Get().RefreshVChans();
            UpdateDataView();
        }

        private void chkChan1_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(0);
        }

        private void chkChan2_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(1);
        }

        private void chkChan3_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(2);
        }

        private void chkChan4_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(3);
        }

        private void chkChan5_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(4);
        }

        private void chkChan6_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(5);
        }

        private void chkChan7_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(6);
        }

        private void chkChan8_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(7);
        }

        private void chkChan9_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(8);
        }

        private void chkChan10_CheckedChanged(object sender, EventArgs e)
        {
            VChan_CheckedChanged(9);
        }

        private void Transients_Activated(object sender, EventArgs e)
        {
            // A refilter requested while the form was inactive runs on the next activation.
            if (m_UpdateDVRequest)
            {
                UpdateDataView();
            }
        }

        private void Transients_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close re-docks the form and is cancelled, so the instance and its state
            // persist; other close reasons proceed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                MainForm.Get().DockForm(this, true);
                e.Cancel = true;
            }
            return;
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click on the panel outside the charts offers only the size items.
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.Add("Chart Size", null, Size_Click);
                if (!MainForm.m_ChartSizeFull)
                {
                    contextMenuStrip1.Items.Add("Full Size", null, FullScreen_Click);
                }
            }
        }

        private void dtZoomStart_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V parses clipboard text with the current culture and ignores text that is not a
            // date; the key is marked handled either way. Ctrl+C copies the value in default
            // format.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt))
                {
                    dtZoomStart.Value = dt;
                }

                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomStart.Value.ToString());
                e.Handled = true;
            }
            return;
        }

        private void dtZoomEnd_KeyDown(object sender, KeyEventArgs e)
        {
            // The same clipboard handling as dtZoomStart_KeyDown, for the end picker.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime dt;
                if (DateTime.TryParse(Clipboard.GetText(), out dt))
                {
                    dtZoomEnd.Value = dt;
                }

                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(dtZoomEnd.Value.ToString());
                e.Handled = true;
            }
            return;
        }

        /// <summary>
        /// The registry numbers are mapped explicitly in GetRegistryVals and SaveRegistryVals, not
        /// taken from this order.
        /// </summary>
        private enum HFMode
        {
            ENABLED,
            DISABLED,
            AUTO
        }
    }
}
