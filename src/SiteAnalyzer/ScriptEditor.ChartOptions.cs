/*
 * Event handlers that copy chart options from the editor's controls into the page at index m_Idx
 * of m_ReportScript.pagelist. They are grouped by page kind: RMS volts, AC frequency, RMS current,
 * THD, power and ITIC/CBEMA. Most handlers return early while m_DisableUpdate is set, cast the
 * selected page to the type they edit, write one field from their control, and call LinkPages
 * while cmbLinkPages is checked. Handlers that change axis limits or display mode then call
 * FillPageConfig and DrawForm, so the form is rebuilt from the updated page. Checkbox groups map
 * list position i to channel i+1. The Set All buttons copy axis or zoom settings from the selected
 * page to every page of exactly the same type.
 */
namespace SiteAnalyzer
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using C1.Win.C1Chart;
    using C1.Win.C1FlexGrid;
    using static ScriptReportDefs;

    /// <summary>
    /// Report Script Editor
    /// </summary>
    public partial class ScriptEditor : Form
    {
        #region Private Functions ============================================================= Private Functions

        /// <summary>
        /// VRMS Volts Page Y-axis Checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkVRMSYAuto_CheckedChanged(object sender, EventArgs e)
        {
            // When m_DisableUpdate is set, the handler returns before reading the checkbox, so the
            // page, any linked pages and the form are all left as they are.
            if (m_DisableUpdate)
            {
                return;
            }

            // This cast sits outside any try, so if the selected page is not an RMSVoltsPage, an
            // InvalidCastException leaves the handler and nothing is stored.
            RMSVoltsPage page = (RMSVoltsPage)m_ReportScript.pagelist[m_Idx];
            page.yaxisauto = chkVRMSYAuto.Checked;

            // LinkPages is called only after the new yaxisauto is stored, so whatever it does
            // starts from the updated selected page.
            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }

            // FillPageConfig then DrawForm rebuild the form from the page, so the controls follow
            // the new auto-scale state.
            FillPageConfig();
            DrawForm();
        }

        /// <summary>
        /// VRMS Volts Page Y-axis min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edVRMSYMin_Leave(object sender, EventArgs e)
        {
            // Besides the m_DisableUpdate guard, this handler returns when m_Idx is at or past the
            // end of pagelist, so no entry beyond the list is indexed.
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                RMSVoltsPage page = (RMSVoltsPage)m_ReportScript.pagelist[m_Idx];
                // The box text is stored exactly as typed, with no parsing or trimming, so an
                // empty or non-numeric entry becomes the page's y-axis minimum string.
                page.yaxismin = this.edVRMSYMin.Text;

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                // An exception from the cast, FillPageConfig or DrawForm is only written to the
                // console; any value assigned before the failure stays on the page.
                System.Console.WriteLine(ex);
            }

            // Here linking runs after the redraw and outside the try, so LinkPages is still called
            // when the cast or the redraw threw.
            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// VRMS Volts Page Y-axis max leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edVRMSYMax_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                RMSVoltsPage page = (RMSVoltsPage)m_ReportScript.pagelist[m_Idx];
                // Same flow as the minimum handler: the maximum text is stored verbatim, the form
                // is rebuilt, and then linked pages are handled outside the try.
                page.yaxismax = this.edVRMSYMax.Text;

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Set All Y-axis for volts pages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butSetAllYVolts_Click(object sender, EventArgs e)
        {
            // The selected page is the source of the values; if another page type is selected when
            // the button is pressed, this cast throws InvalidCastException.
            RMSVoltsPage linepage = (RMSVoltsPage)m_ReportScript.pagelist[m_Idx];

            // Every page whose runtime type is exactly RMSVoltsPage takes the source's auto flag,
            // minimum and maximum, the source itself included; a subclass would fail the GetType
            // equality test. No redraw or LinkPages call follows.
            for (int i = 0; i < m_ReportScript.pagelist.Count; ++i)
            {
                if (m_ReportScript.pagelist[i].GetType() == typeof(RMSVoltsPage))
                {
                    RMSVoltsPage page = (RMSVoltsPage)m_ReportScript.pagelist[i];
                    page.yaxisauto = linepage.yaxisauto;
                    page.yaxismin = linepage.yaxismin;
                    page.yaxismax = linepage.yaxismax;
                }
            }
        }

        /// <summary>
        /// Update AC Chans
        /// </summary>
        private void UpdateACFreqChans()
        {
            // Rebuilds the whole channel list from the AC frequency checkboxes instead of adding
            // or removing one channel, so the list always matches the current check states.
            if (m_DisableUpdate)
            {
                return;
            }

            ACFreqPage page = (ACFreqPage)m_ReportScript.pagelist[m_Idx];
            // Clearing first keeps the list in box order with no duplicates; box position i maps
            // to channel i+1, so checked boxes 0 and 2 give channels {1, 3}, and no checked boxes
            // give an empty list.
            page.channels.Clear();
            for (int i = 0; i < this.m_ACFreqCheckBoxes.Count; ++i)
            {
                if (this.m_ACFreqCheckBoxes[i].Checked)
                {
                    page.channels.Add(i + 1);
                }
            }

            // LinkPages runs only after the channel list is complete; no refill or redraw follows
            // a channel change.
            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Freq checkbox CheckedChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFreq_CheckedChanged(object sender, EventArgs e)
        {
            // Any frequency channel checkbox change leads to a full rebuild of the channel list,
            // not a single-channel edit.
            if (m_DisableUpdate)
            {
                return;
            }

            UpdateACFreqChans();
        }

        /// <summary>
        /// Y-axis checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFreqYAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // Same flow as the RMS volts auto checkbox, applied to the ACFreqPage; the cast is
            // unguarded, so a different page type throws out of the handler.
            ACFreqPage page = (ACFreqPage)m_ReportScript.pagelist[m_Idx];
            page.yaxisauto = chkFreqYAuto.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }

            FillPageConfig();
            DrawForm();
        }

        /// <summary>
        /// Y-axis min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edFreqYMin_Leave(object sender, EventArgs e)
        {
            // The bounds test stops a Leave after the page list has shrunk from indexing past the
            // end.
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                ACFreqPage page = (ACFreqPage)m_ReportScript.pagelist[m_Idx];
                // The frequency minimum is kept as raw text, like the volts limits.
                page.yaxismin = this.edFreqYMin.Text;

                // Unlike the volts limit handlers, LinkPages runs inside the try and before the
                // redraw, so a failed cast skips the linking as well as the redraw.
                if (cmbLinkPages.Checked)
                {
                    LinkPages();
                }

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                // Failures are only logged; no message box is shown for a bad frequency limit.
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Y-axis max leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edFreqYMax_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                ACFreqPage page = (ACFreqPage)m_ReportScript.pagelist[m_Idx];
                // Mirror of the minimum handler for the frequency maximum, with the same order:
                // store, link, refill, redraw.
                page.yaxismax = this.edFreqYMax.Text;

                if (cmbLinkPages.Checked)
                {
                    LinkPages();
                }

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// butSetAllYFreq_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butSetAllYFreq_Click(object sender, EventArgs e)
        {
            // The source is the selected ACFreqPage; a different selected type makes this cast
            // throw before any page is changed.
            ACFreqPage linepage = (ACFreqPage)m_ReportScript.pagelist[m_Idx];

            for (int i = 0; i < m_ReportScript.pagelist.Count; ++i)
            {
                // Only pages of exactly type ACFreqPage are updated, and only their three y-axis
                // settings; each page keeps its own channel selection.
                if (m_ReportScript.pagelist[i].GetType() == typeof(ACFreqPage))
                {
                    ACFreqPage page = (ACFreqPage)m_ReportScript.pagelist[i];
                    page.yaxisauto = linepage.yaxisauto;
                    page.yaxismin = linepage.yaxismin;
                    page.yaxismax = linepage.yaxismax;
                }
            }
        }

        /// <summary>
        /// Update chan
        /// </summary>
        /// <param name="chan">Channel</param>
        private void SetRMSCChan(int chan)
        {
            // The seven single-channel radio handlers call this; the stored list is replaced so
            // the page ends up holding exactly one channel.
            if (m_DisableUpdate)
            {
                return;
            }

            RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
            // Clear then Add means any earlier selection is dropped, e.g. choosing channel 3 after
            // {1, 2} leaves {3}.
            page.channels.Clear();
            page.channels.Add(chan);

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Radio chan changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radCRMS1_CheckedChanged(object sender, EventArgs e)
        {
            // WinForms raises CheckedChanged both on the radio being cleared and on the one being
            // set; this test lets only the newly checked button act, so moving from 1 to 3 calls
            // SetRMSCChan(3) once.
            if (!radCRMS1.Checked)
            {
                return;
            }

            SetRMSCChan(1);
        }

        /// <summary>
        /// Radio chan changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radCRMS2_CheckedChanged(object sender, EventArgs e)
        {
            // As with radio 1, the cleared button returns here and only the checked one passes its
            // fixed channel number on.
            if (!radCRMS2.Checked)
            {
                return;
            }

            SetRMSCChan(2);
        }

        /// <summary>
        /// Radio chan changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radCRMS3_CheckedChanged(object sender, EventArgs e)
        {
            if (!radCRMS3.Checked)
            {
                return;
            }

            SetRMSCChan(3);
        }

        /// <summary>
        /// Radio chan changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radCRMS4_CheckedChanged(object sender, EventArgs e)
        {
            if (!radCRMS4.Checked)
            {
                return;
            }

            SetRMSCChan(4);
        }

        /// <summary>
        /// Radio chan changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radCRMS5_CheckedChanged(object sender, EventArgs e)
        {
            if (!radCRMS5.Checked)
            {
                return;
            }

            SetRMSCChan(5);
        }

        /// <summary>
        /// Radio chan changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radCRMS6_CheckedChanged(object sender, EventArgs e)
        {
            if (!radCRMS6.Checked)
            {
                return;
            }

            SetRMSCChan(6);
        }

        /// <summary>
        /// Radio chan changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radCRMS7_CheckedChanged(object sender, EventArgs e)
        {
            if (!radCRMS7.Checked)
            {
                return;
            }

            SetRMSCChan(7);
        }

        /// <summary>
        /// Update RMS current checked/unchecked chans
        /// </summary>
        private void UpdateCRMSMultiChans()
        {
            // Used for multi-channel current pages: checkbox position i maps to channel i+1, and
            // the list is rebuilt from every box, so it may end with several channels or none.
            if (m_DisableUpdate)
            {
                return;
            }

            RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
            page.channels.Clear();
            for (int i = 0; i < m_CRMSCheckBoxes.Count; ++i)
            {
                if (m_CRMSCheckBoxes[i].Checked)
                {
                    page.channels.Add(i + 1);
                }
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// RMS current channel check changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCRMS_CheckedChanged(object sender, EventArgs e)
        {
            // This handler has no guard of its own; UpdateCRMSMultiChans checks m_DisableUpdate
            // before touching the page.
            UpdateCRMSMultiChans();
        }

        /// <summary>
        /// Multi-chan changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCRMSMulti_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // An exact type test comes before the cast, so when the selected page is not exactly
            // an RMSCurrentPage the handler logs a line and returns instead of throwing.
            if (m_ReportScript.pagelist[m_Idx].GetType() != typeof(RMSCurrentPage))
            {
                System.Console.WriteLine("chkCRMSMulti_CheckedChanged() not valid type.");
                return;
            }

            RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
            page.multi = this.chkCRMSMulti.Checked;
            // Changing mode always empties the channel list; turning multi off seeds it with
            // channel 1 so single mode starts with one channel, while turning multi on leaves no
            // channel until boxes are checked.
            page.channels.Clear();
            if (!page.multi)
            {
                page.channels.Add(1);
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }

            // The form is refilled and redrawn so its controls follow the new mode and the reset
            // channel list.
            FillPageConfig();
            DrawForm();
        }

        /// <summary>
        /// Min changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCRMSMin_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // Same exact-type check as the multi handler; only the min flag is written, and no
            // refill or redraw follows.
            if (m_ReportScript.pagelist[m_Idx].GetType() != typeof(RMSCurrentPage))
            {
                System.Console.WriteLine("chkCRMSMin_CheckedChanged() not valid type.");
                return;
            }

            RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
            page.min = chkCRMSMin.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Max changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCRMSMax_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // The max flag follows the same pattern as min: type check, store, optional link.
            if (m_ReportScript.pagelist[m_Idx].GetType() != typeof(RMSCurrentPage))
            {
                System.Console.WriteLine("chkCRMSMax_CheckedChanged() not valid type.");
                return;
            }

            RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
            page.max = chkCRMSMax.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Avg changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCRMSAvg_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // The avg flag is the third of the three independent current statistics flags; any
            // combination of min, max and avg can be stored.
            if (m_ReportScript.pagelist[m_Idx].GetType() != typeof(RMSCurrentPage))
            {
                System.Console.WriteLine("chkCRMSAvg_CheckedChanged() not valid type.");
                return;
            }

            RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
            page.avg = chkCRMSAvg.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Y-axis checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCRMSYAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // This cast has no type test before it, unlike the min, max and avg handlers, so a
            // different selected page type throws out of the handler.
            RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
            page.yaxisauto = chkCRMSYAuto.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }

            FillPageConfig();
            DrawForm();
        }

        /// <summary>
        /// Y-axis min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edCRMSYMin_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
                // The current-page minimum is stored as raw text; the form is rebuilt after any
                // linking.
                page.yaxismin = this.edCRMSYMin.Text;

                if (cmbLinkPages.Checked)
                {
                    LinkPages();
                }

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Y-axis max leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edCRMSYMax_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];
                // Same handling as the minimum: raw text stored, link, refill and redraw, with
                // failures only logged.
                page.yaxismax = this.edCRMSYMax.Text;

                if (cmbLinkPages.Checked)
                {
                    LinkPages();
                }

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Set All Y-axis for current pages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butSetAllYCurrent_Click(object sender, EventArgs e)
        {
            // Copies only the y-axis auto flag and limits; the channels, multi, min, max and avg
            // settings of each current page stay as they are.
            RMSCurrentPage linepage = (RMSCurrentPage)m_ReportScript.pagelist[m_Idx];

            for (int i = 0; i < m_ReportScript.pagelist.Count; ++i)
            {
                // The exact GetType comparison restricts the copy to pages whose runtime type is
                // RMSCurrentPage.
                if (m_ReportScript.pagelist[i].GetType() == typeof(RMSCurrentPage))
                {
                    RMSCurrentPage page = (RMSCurrentPage)m_ReportScript.pagelist[i];
                    page.yaxisauto = linepage.yaxisauto;
                    page.yaxismin = linepage.yaxismin;
                    page.yaxismax = linepage.yaxismax;
                }
            }
        }

        /// <summary>
        /// Update THD checked/unchecked chans
        /// </summary>
        private void UpdateTHDChans()
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // Rebuilds the THD channel list from m_THDCheckBoxes in position order, mapping box i
            // to channel i+1; no boxes checked leaves the list empty.
            THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
            page.channels.Clear();
            for (int i = 0; i < m_THDCheckBoxes.Count; ++i)
            {
                if (m_THDCheckBoxes[i].Checked)
                {
                    page.channels.Add(i + 1);
                }
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// THD channel check changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTHD_CheckedChanged(object sender, EventArgs e)
        {
            // The guard lives in UpdateTHDChans, so this handler forwards every change to it.
            UpdateTHDChans();
        }

        /// <summary>
        /// Show Odd checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTHDOdd_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // The odd, even, total and max THD flags are each written straight from their
            // checkbox, with no refill or redraw; LinkPages is the only follow-up.
            THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
            page.odd = chkTHDOdd.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Show Even checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTHDEven_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
            // Even mirrors odd; each flag is independent, so both, either or neither can be set.
            page.even = chkTHDEven.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Show THD Total checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTHDTotal_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
            // The total flag is stored on its own and does not alter the odd or even flags.
            page.total = chkTHDTotal.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Show THD Max checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTHDMax_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
            // This THDPage max flag is separate from the RMS current page's max flag.
            page.max = chkTHDMax.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Y volt-axis checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTHDVoltYAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_DisableUpdate)
            {
                return;
            }

            // THD pages keep two independent y-axes, voltage and current, each with its own auto
            // flag and text limits; this handler sets the voltage auto flag.
            THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
            page.voltyaxisauto = this.chkTHDVoltYAuto.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }

            FillPageConfig();
            DrawForm();
        }

        /// <summary>
        /// Y volt-axis min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edTHDVoltYMin_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
                // The voltage-axis minimum is stored verbatim, then linked pages, refill and
                // redraw follow inside the try.
                page.voltyaxismin = this.edTHDVoltYMin.Text;

                if (cmbLinkPages.Checked)
                {
                    LinkPages();
                }

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Y volt-axis max leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edTHDVoltYMax_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
                // The voltage-axis maximum uses the same flow as its minimum.
                page.voltyaxismax = this.edTHDVoltYMax.Text;

                if (cmbLinkPages.Checked)
                {
                    LinkPages();
                }

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Y current-axis checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTHDCurrYAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
            // The current-axis auto flag is set separately from the voltage one, then the form is
            // rebuilt.
            page.curryaxisauto = this.chkTHDCurrYAuto.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }

            FillPageConfig();
            DrawForm();
        }

        /// <summary>
        /// Y current-axis min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edTHDCurrYMin_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
                // The current-axis minimum is kept as raw text, like the voltage limits.
                page.curryaxismin = this.edTHDCurrYMin.Text;

                if (cmbLinkPages.Checked)
                {
                    LinkPages();
                }

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Y current-axis max text changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edTHDCurrYMax_TextChanged(object sender, EventArgs e)
        {
            // Unlike the other limit handlers, this one checks only m_DisableUpdate before
            // indexing; an m_Idx past the list end throws inside the try and is only logged.
            if (m_DisableUpdate)
            {
                return;
            }

            try
            {
                THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
                // The box text is stored unparsed, so whatever the box holds when this runs
                // becomes the current-axis maximum.
                page.curryaxismax = this.edTHDCurrYMax.Text;

                if (cmbLinkPages.Checked)
                {
                    LinkPages();
                }

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// RMS Mode changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butRMS_Click(object sender, EventArgs e)
        {
            // There is no m_DisableUpdate guard here; the cast throws if the selected page is not
            // a THDPage.
            THDPage page = (THDPage)m_ReportScript.pagelist[m_Idx];
            // Each click flips rmsmode, so two clicks restore the starting state.
            page.rmsmode = !page.rmsmode;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }

            // Only DrawForm follows the toggle; FillPageConfig is not called.
            DrawForm();
        }

        /// <summary>
        /// Set All Y-axis for THD pages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butSetAllYTHD_Click(object sender, EventArgs e)
        {
            // The selected THD page supplies all six axis values that are copied below.
            THDPage linepage = (THDPage)m_ReportScript.pagelist[m_Idx];

            for (int i = 0; i < m_ReportScript.pagelist.Count; ++i)
            {
                // Both axes, voltage and current, are copied with their auto flags and limits to
                // every page of exactly type THDPage; channel and harmonic flags stay per page.
                if (m_ReportScript.pagelist[i].GetType() == typeof(THDPage))
                {
                    THDPage page = (THDPage)m_ReportScript.pagelist[i];
                    page.voltyaxisauto = linepage.voltyaxisauto;
                    page.voltyaxismin = linepage.voltyaxismin;
                    page.voltyaxismax = linepage.voltyaxismax;
                    page.curryaxisauto = linepage.curryaxisauto;
                    page.curryaxismin = linepage.curryaxismin;
                    page.curryaxismax = linepage.curryaxismax;
                }
            }
        }

        /// <summary>
        /// Power chart combo changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPowerChart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
            // The combo's displayed Text is stored rather than its index, so the page keeps the
            // chart's name.
            page.powerchart = this.cmbPowerChart.Text;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Demand interval leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edPowerDemandInt_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            // This cast and the zeroing happen before the try, so a wrong page type throws out of
            // the handler.
            PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
            // demandint is zeroed before parsing, so any rejected entry leaves 0 on the page
            // rather than the previous interval.
            page.demandint = 0;

            try
            {
                // Convert.ToInt32 throws FormatException for non-integer text such as empty or
                // "15.5", and OverflowException beyond Int32 range. For example, "15" stores 15,
                // while "75" shows the range message and leaves 0.
                int demandint = Convert.ToInt32(edPowerDemandInt.Text);
                if (demandint < 1 || demandint > 60)
                {
                    // Both ends are inclusive: 1 and 60 are accepted, while 0 and 61 are rejected.
                    MessageBox.Show("Demand Interval must be between 1 and 60 minutes.", "Error");
                }
                else
                {
                    page.demandint = demandint;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                // Every parse failure, including an empty box, shows this message, unlike the kWh
                // rate handler below.
                MessageBox.Show("Invalid Number", "Error");
            }

            // LinkPages runs in all three outcomes: accepted, out of range and unparsable.
            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// KWH Rate leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edPowerKWHRate_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
            // The rate is reset to 0 before parsing, so a bad or blank entry leaves 0 on the page.
            page.kwhrate = 0;

            try
            {
                // The trimmed text is written back to the box before parsing, so surrounding
                // spaces vanish from the control too. Convert.ToSingle uses the current culture,
                // so "0.12" parses as 0.12 where the decimal separator is a period.
                edPowerKWHRate.Text = edPowerKWHRate.Text.Trim();
                Single kwhrate = Convert.ToSingle(edPowerKWHRate.Text);
                page.kwhrate = kwhrate;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                // Blank input throws during parsing but shows no message; the rate simply stays 0,
                // so clearing the box resets it silently.
                if (edPowerKWHRate.Text.Trim() != "")
                {
                    MessageBox.Show("Invalid value", "Error");
                }
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Y1-axis checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkPowerY1Auto_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // Power pages have two independent y-axes, each with an auto flag and text limits;
            // this handler sets the first.
            PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
            page.y1axisauto = chkPowerY1Auto.Checked;

            // For power pages the refill and redraw run before LinkPages, the reverse of the
            // volts, frequency, current and THD auto checkboxes.
            FillPageConfig();
            DrawForm();

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Y1-axis min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edPowerY1Min_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
                // The Y1 minimum is stored verbatim; as with the volts limits, linking happens
                // outside the try, after the redraw.
                page.y1axismin = this.edPowerY1Min.Text;

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Y1-axis max leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edPowerY1Max_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
                // The Y1 maximum follows the same order as the minimum.
                page.y1axismax = this.edPowerY1Max.Text;

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Y2-axis checkbox changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkPowerY2Auto_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
            // The second axis auto flag is handled just like Y1: store, refill, redraw, then link.
            page.y2axisauto = chkPowerY2Auto.Checked;

            FillPageConfig();
            DrawForm();

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Y2-axis min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edPowerY2Min_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
                // The Y2 limits are stored as raw text, the same as the Y1 limits.
                page.y2axismin = this.edPowerY2Min.Text;

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Y2-axis max leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void edPowerY2Max_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate || m_Idx >= m_ReportScript.pagelist.Count)
            {
                return;
            }

            try
            {
                PowerPage page = (PowerPage)m_ReportScript.pagelist[m_Idx];
                // Linking for the Y2 maximum also runs outside the try, so it happens even after a
                // failed redraw.
                page.y2axismax = this.edPowerY2Max.Text;

                FillPageConfig();
                DrawForm();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Reload drop-down with current list of Power Charts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPowerChart_DropDown(object sender, EventArgs e)
        {
            // The items are rebuilt each time this runs, so the list shows the power charts that
            // exist at that moment.
            this.cmbPowerChart.Items.Clear();
            List<string> powercharts = new List<string>();

            // The empty list is passed by ref to GetPowerChartList on MainForm's NewPowerForm, and
            // its entries, in order, become the combo items.
            MainForm.Get().NewPowerForm.GetPowerChartList(ref powercharts);

            for (int i = 0; i < powercharts.Count; ++i)
            {
                this.cmbPowerChart.Items.Add(powercharts[i]);
            }
        }

        #region ITIC_CBEMA Page ============================================== ITIC_CBEMA Page
        /// <summary>
        /// Update CBEMA checked/unchecked chans
        /// </summary>
        private void UpdateCBEMAChans()
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // The CBEMA channel list is rebuilt from m_CBEMACheckBoxes, mapping position i to
            // channel i+1, with no duplicates and possibly no entries.
            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];
            page.channels.Clear();
            for (int i = 0; i < m_CBEMACheckBoxes.Count; ++i)
            {
                if (m_CBEMACheckBoxes[i].Checked)
                {
                    page.channels.Add(i + 1);
                }
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// CBEMA channel check changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCBEMA_CheckedChanged(object sender, EventArgs e)
        {
            // The m_DisableUpdate check is done inside UpdateCBEMAChans.
            UpdateCBEMAChans();
        }

        /// <summary>
        /// CBEMA color coded check changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCBEMA_ColorCoded_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];
            // The colour-coded flag is stored without a refill or redraw.
            page.colorcoded = chkCBEMA_ColorCoded.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// CBEMA filter sub-cycle check changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCBEMA_FilterSubCycle_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];
            // The FilterSubCycle checkbox drives the page field filtersubsags; only the stored
            // flag changes here.
            page.filtersubsags = chkCBEMA_FilterSubCycle.Checked;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// CBEMA zoom full check changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkCBEMAZoomFull_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];
            // A change to zoomfull triggers DrawForm but not FillPageConfig, and the redraw comes
            // before LinkPages.
            page.zoomfull = chkCBEMAZoomFull.Checked;

            DrawForm();

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// CBEMA Percent Min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCBEMAPercMin_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // The cast happens before the try, so a wrong page type throws out of the handler;
            // only the parse is guarded.
            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];

            try
            {
                // The trimmed text is written back to the box before parsing with the current
                // culture.
                txtCBEMAPercMin.Text = txtCBEMAPercMin.Text.Trim();
                Single percmin = Convert.ToSingle(txtCBEMAPercMin.Text);
                // Unlike the power fields, the zoom value is not reset before parsing, so invalid
                // or blank text leaves the previous zoompnommin on the page while the box shows
                // the new text.
                page.zoompnommin = percmin;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                // A blank box fails to parse silently; non-blank unparsable text shows the
                // message.
                if (txtCBEMAPercMin.Text.Trim() != "")
                {
                    MessageBox.Show("Invalid value", "Error");
                }
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// CBEMA Percent Max leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCBEMAPercMax_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];

            try
            {
                txtCBEMAPercMax.Text = txtCBEMAPercMax.Text.Trim();
                Single percmax = Convert.ToSingle(txtCBEMAPercMax.Text);
                // The percent maximum follows the same rules: the old value is kept on failure,
                // and the message appears only for non-blank text.
                page.zoompnommax = percmax;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                if (txtCBEMAPercMax.Text.Trim() != "")
                {
                    MessageBox.Show("Invalid value", "Error");
                }
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// CBEMA Duration Min leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCBEMADurMin_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];

            try
            {
                txtCBEMADurMin.Text = txtCBEMADurMin.Text.Trim();
                Single durationmin = Convert.ToSingle(txtCBEMADurMin.Text);
                // The duration minimum is parsed as a Single with the same
                // keep-previous-on-failure rule.
                page.zoomdurmin = durationmin;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                if (txtCBEMADurMin.Text.Trim() != "")
                {
                    MessageBox.Show("Invalid value", "Error");
                }
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// CBEMA Duration Max leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCBEMADurMax_Leave(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];

            try
            {
                txtCBEMADurMax.Text = txtCBEMADurMax.Text.Trim();
                Single durationmax = Convert.ToSingle(txtCBEMADurMax.Text);
                // The duration maximum mirrors the other three zoom fields; no range or
                // min-below-max check is made between them.
                page.zoomdurmax = durationmax;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                if (txtCBEMADurMax.Text.Trim() != "")
                {
                    MessageBox.Show("Invalid value", "Error");
                }
            }

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Chart type changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbCBEMAChartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];
            // The chart type is stored as the combo's text, not its index.
            page.charttype = this.cmbCBEMAChartType.Text;

            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// Get current Zoom
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butCBEMAGetZoom_Click(object sender, EventArgs e)
        {
            if (m_DisableUpdate)
            {
                return;
            }

            // This cast is unguarded, so pressing the button while another page type is selected
            // throws.
            ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];

            Single durationmin = 0;
            Single durationmax = 0;
            Single percmin = 0;
            Single percmax = 0;

            // ZoomGet fills the four values through ref parameters from MainForm's CBEMAIticForm;
            // they start at 0, so any value the call does not set is stored as 0.
            MainForm.Get().CBEMAIticForm.ZoomGet(ref durationmin, ref durationmax, ref percmin, ref percmax);

            page.zoomdurmin = durationmin;
            // The duration minimum is shown with six decimals and the other three values with one,
            // e.g. 0.0083 shows as 0.008300 and 1.26 as 1.3. The page keeps the full Single, so
            // box text and stored value can differ until a Leave handler reparses the shown text.
            txtCBEMADurMin.Text = durationmin.ToString("0.000000");
            page.zoomdurmax = durationmax;
            txtCBEMADurMax.Text = durationmax.ToString("0.0");
            page.zoompnommin = percmin;
            txtCBEMAPercMin.Text = percmin.ToString("0.0");
            page.zoompnommax = percmax;
            txtCBEMAPercMax.Text = percmax.ToString("0.0");

            // LinkPages runs only after all four zoom values are stored on the page.
            if (cmbLinkPages.Checked)
            {
                LinkPages();
            }
        }

        /// <summary>
        /// set All CBEMA pages to match this
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butSetAllCBEMA_Click(object sender, EventArgs e)
        {
            // The selected page is the source; like the other Set All buttons, this has no
            // m_DisableUpdate guard.
            ITICBEMAPage curr_page = (ITICBEMAPage)m_ReportScript.pagelist[m_Idx];

            for (int i = 0; i < m_ReportScript.pagelist.Count; ++i)
            {
                // Only pages of exactly type ITICBEMAPage receive zoomfull and the four zoom
                // limits; channels, colorcoded, filtersubsags and charttype stay per page, and no
                // redraw or link call follows.
                if (m_ReportScript.pagelist[i].GetType() == typeof(ITICBEMAPage))
                {
                    ITICBEMAPage page = (ITICBEMAPage)m_ReportScript.pagelist[i];
                    page.zoomfull = curr_page.zoomfull;
                    page.zoomdurmin = curr_page.zoomdurmin;
                    page.zoomdurmax = curr_page.zoomdurmax;
                    page.zoompnommin = curr_page.zoompnommin;
                    page.zoompnommax = curr_page.zoompnommax;
                }
            }
        }
        #endregion ITIC_CBEMA Page =========================================== ITIC_CBEMA Page

        #endregion Private Functions ========================================================== Private Functions
    }
}
