using System;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1Chart;

namespace SiteAnalyzer
{
    /// <summary>
    /// Displays a window with a swell display based on a single snapshot.
    /// </summary>
    public partial class SwellSnapshot : System.Windows.Forms.Form
    {
        private void c1Chart2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                // With no series there is nothing to annotate, and the SeriesList lookup below
                // would fail.
                if(c1Chart2.ChartGroups.ChartGroupsCollection[0].ChartData.SeriesList.Count == 0)
                {
                    return;
                }

                // Key events carry no mouse position, so the cursor is read in screen coordinates
                // and mapped into the chart's client space.
                Point p = Cursor.Position;
                Point cp = c1Chart2.PointToClient(p);
                int sNum = 0;
                int vNum = 0;
                int tNum = 0;
                c1Chart2.ChartGroups[0].CoordToDataIndex(cp.X, cp.Y, CoordinateFocusEnum.XCoord, ref sNum, ref vNum, ref tNum); //find time index
                // A negative point index means no data point lies near the cursor's X position.
                if(vNum < 0)
                {
                    return; //have to be pretty close to a mark for this to work.
                }

                string newTooltip = GetToolTipString2(0, sNum, vNum);
                // sNum comes from the hit test, so the tooltip binds to the series under the
                // cursor.
                ChartDataSeries lineData = c1Chart2.ChartGroups[0].ChartData.SeriesList[sNum];
                m_c1Chart2Annot.SetLastToolTip(0, vNum, newTooltip, m_SnapshotID, lineData);
                m_c1Chart2Annot.DropTooltip(cp.X, cp.Y, m_TimeScaleMult);
            }
        }
        //On Enter, show the field note for this snapshot.
        private void txtFieldNote_Enter(object sender, System.EventArgs e)
        {
            string note = MainForm.Get().FieldNotesForm.GetFieldNote(m_SnapshotID);
            labFieldNote.Text = "Field Note: " + note;
            txtFieldNote.Text = note;
        }
        #region Dispose
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
