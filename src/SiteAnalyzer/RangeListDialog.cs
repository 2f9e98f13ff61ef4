/*
 * A fixed dialog for editing an ordered list of range entries, each stored as "min/max" text. The
 * caller hands in its list with SetRangeList, and can prefill the boxes with SetInitialMinMax. The
 * user then adds, modifies, removes and reorders entries with the buttons or by dragging. Save
 * writes the list box back into that same list object and closes; Cancel sets m_Canceled and
 * closes. Static helpers load a chart's list from the registry and copy a list into a combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;


namespace SiteAnalyzer
{
    public class RangeListDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only Cancel sets this to true; Save leaves it at its default of false, so the caller
        /// reads it after the dialog closes to tell the two apart.
        /// </summary>
        public bool m_Canceled;


        /// <summary>
        /// Holds an auto flag plus min and max kept as text, both starting as empty strings.
        /// </summary>
        public class AxisRange
        {
            public bool auto;
            public String min = "";
            public String max = "";
        }

        /// <summary>
        /// A box of SystemInformation.DragSize centred on the last mouse-down over an item.
        /// Rectangle.Empty means no drag is armed. MouseMove starts a drag only once the pointer
        /// leaves this box.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;

        /// <summary>
        /// SetRangeList replaces this with the caller's list, so Save's Clear and Add change the
        /// caller's list in place.
        /// </summary>
        private List<string> m_RangeList = new List<string>();
        /// <summary>
        /// Index of the item under the pointer at the last mouse-down, or -1 when none; MouseMove
        /// drags Items at this index.
        /// </summary>
        private int indexOfItemUnderMouseToDrag = -1;

        private System.ComponentModel.IContainer components;

        private Button butCancel;
        private Button butSave;
        private Label labTitle;
        private ListBox listRangeList;
        private TextBox edMinVal;
        private Label labMinVal;
        private TextBox edMaxVal;
        private Label labMaxVal;
        private Button butAdd;
        private Button butRemove;
        private Button butMoveUp;
        private Button butMoveDown;
        private ToolTip toolTip1;
        private Button butEdit;

        /// <summary>
        /// The % examples describe relative entries, which butAdd_Click and butEdit_Click let
        /// through without numeric checks.
        /// </summary>
        public static string m_MinToolTip = "Enter a Min value for the range.\r\n" +
            "This can be a numerical value or a relative\r\n" +
            "value of the minimum currently displayed.\r\n" +
            "For example -5% would set the range to 5%\r\n" +
            "below the currently displayed minimum reading.";
        public static string m_MaxToolTip = "Enter a Max value for the range.\r\n" +
            "This can be a numerical value or a relative\r\n" +
            "value of the maximum currently displayed.\r\n" +
            "For example +5% would set the range to 5%\r\n" +
            "above the currently displayed maximum reading.";

        public RangeListDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }




        /// <summary>
        /// Clearing first means removed entries disappear. Copying in display order keeps any
        /// reordering done with the arrows or by dragging.
        /// </summary>
        private void butSave_Click(object sender, System.EventArgs e)
        {
            m_RangeList.Clear();
            for (int i = 0; i < listRangeList.Items.Count; i++)
            {
                m_RangeList.Add(listRangeList.Items[i].ToString());
            }
            Close();
        }

        private void butCancel_Click(object sender, System.EventArgs e)
        {
            m_Canceled = true;
            Close();
        }

        /// <summary>
        /// The trimmed text is written back so the stored entry has no outer spaces. If either box
        /// is empty the handler returns silently. When neither box contains '%', both are parsed
        /// with Convert.ToSingle in the current culture and min must be strictly below max:
        /// "10"/"5" and "10"/"10" are rejected. A '%' in either box skips all numeric checks, so
        /// "-5%"/"100" is accepted. On success both boxes are cleared.
        /// </summary>
        private void butAdd_Click(object sender, EventArgs e)
        {
            edMinVal.Text=edMinVal.Text.Trim();
            edMaxVal.Text = edMaxVal.Text.Trim();
           if(edMinVal.Text=="" || edMaxVal.Text=="")
            {
                return;
            }

            if (edMinVal.Text.IndexOf('%') < 0 && edMaxVal.Text.IndexOf('%') < 0)
            {
                float val1 = 0.0f;
                float val2 = 0.0f;
                try
                {
                    val1 = Convert.ToSingle(edMinVal.Text);
                    val2 = Convert.ToSingle(edMaxVal.Text);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("Invalid Number");
                    return;
                }
                if (val1 >= val2)
                {
                    MessageBox.Show("The Min value needs to be less than the Max value.");
                    return;
                }
            }
            // The '/' separator is what listRangeList_SelectedIndexChanged splits on to refill the
            // boxes.
            string newitem = edMinVal.Text + "/" + edMaxVal.Text;
            if (listRangeList.Items.Contains(newitem))
            {
                MessageBox.Show("This range is already in the list.");
                return;
            }

            listRangeList.Items.Add(edMinVal.Text + "/" + edMaxVal.Text);
            edMinVal.Text = "";
            edMaxVal.Text = "";
        }

        /// <summary>
        /// Items.Remove works by value and removes the first matching string.
        /// </summary>
        private void butRemove_Click(object sender, EventArgs e)
        {
            if (listRangeList.SelectedItem == null)
            {
                MessageBox.Show("Please select an item in list box to remove.");
                return;
            }

            string item = listRangeList.SelectedItem.ToString();
            listRangeList.Items.Remove(item);
        }

        /// <summary>
        /// The item is removed and reinserted one slot higher, then reselected so it stays
        /// highlighted. At index 0 nothing happens.
        /// </summary>
        private void butMoveUp_Click(object sender, EventArgs e)
        {                    
            if (listRangeList.SelectedItem == null)
            {
                MessageBox.Show("Please select an item in list box to move up.");
                return;
            }

            int index = listRangeList.SelectedIndex;
            if (index > 0) 
            {
                string item = listRangeList.SelectedItem.ToString();
                listRangeList.Items.RemoveAt(index);
                listRangeList.Items.Insert(index-1, item);
                listRangeList.SelectedIndex = index - 1;
            }
        }

        /// <summary>
        /// This mirrors butMoveUp_Click. On the last item the index check fails and nothing moves.
        /// </summary>
        private void butMoveDown_Click(object sender, EventArgs e)
        {
            if (listRangeList.SelectedItem == null)
            {
                MessageBox.Show("Please select an item in list box to move down.");
                return;
            }

            int index = listRangeList.SelectedIndex;
            if (index < (listRangeList.Items.Count-1))
            {
                string item = listRangeList.SelectedItem.ToString();
                listRangeList.Items.RemoveAt(index);
                listRangeList.Items.Insert(index+1, item);
                listRangeList.SelectedIndex = index + 1;
            }
        }



        /// <summary>
        /// The reference is kept, not copied, so Save later changes this same list. Items are
        /// appended without clearing the list box, so it should be called once on a fresh dialog.
        /// </summary>
        public void SetRangeList(List<string> rangelist)
        {
            m_RangeList=rangelist;
            for(int i=0;i<m_RangeList.Count;i++)
            {
                listRangeList.Items.Add(m_RangeList[i]);
            }
        }

        /// <summary>
        /// Returns an empty string when nothing is selected, so callers don't need a null check.
        /// </summary>
        public string GetSelectedItem()
        {
            if (listRangeList.SelectedItem == null)
            {
                return "";
            }
            return listRangeList.SelectedItem.ToString();
        }

        public void SetInitialMinMax(string strmin, string strmax)
        {
            edMinVal.Text = strmin.Trim();
            edMaxVal.Text = strmax.Trim();
        }

        /// <summary>
        /// Replaces all combo items with the list in its stored order.
        /// </summary>
        public static void UpdateRangeListComboBox(ComboBox cmb,List<string> rangelist)
        {
            cmb.Items.Clear();
            for (int i = 0; i < rangelist.Count; i++)
            {
                cmb.Items.Add(rangelist[i]);
            }
        }


        /// <summary>
        /// Reads values named Range000, Range001 and onward under
        /// MainForm.ProgKey\chartname\RangeList. Reading stops at the first missing value, so with
        /// Range000 and Range002 present only Range000 is loaded. The passed list is cleared first
        /// and filled in place.
        /// </summary>
        public static void GetRangeList(string chartname, List<string> rangelist)
        {
            string rootKeyString = MainForm.ProgKey + "\\" + chartname + "\\RangeList";

            rangelist.Clear();
            int index = 0;
            while (true)
            {
                string keystr = "Range" + index.ToString("000");
                string def = "";
                // The null default makes a missing value come back as null, which ends the loop.
                // The second read below fetches the same value as a string.
                object obj2 = Registry.GetValue(rootKeyString, keystr, null);
                if (obj2 == null)
                {
                    break;
                }
                string tmpstr = (string)Registry.GetValue(rootKeyString, keystr, def);
                rangelist.Add(tmpstr);
                index++;
            }
        }

        /// <summary>
        /// Splits the selected text at its first '/', so "-5%/+5%" fills Min with "-5%" and Max
        /// with "+5%". Text without '/' leaves both boxes unchanged.
        /// </summary>
        private void listRangeList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string curtext = listRangeList.Text;
            int index = curtext.IndexOf('/');
            if (index < 0)
            {
                return;
            }
            edMinVal.Text = curtext.Substring(0, index);
            edMaxVal.Text = curtext.Substring(index+1);
        }

        /// <summary>
        /// Uses the same validation as butAdd_Click, then replaces the selected entry at its
        /// position. The duplicate check also matches the selected entry itself, so saving it
        /// unchanged is reported as already in the list. The boxes are not cleared afterwards.
        /// </summary>
        private void butEdit_Click(object sender, EventArgs e)
        {
            if (listRangeList.SelectedItem == null)
            {
                MessageBox.Show("Please select an item in list box to Edit.");
                return;
            }

            edMinVal.Text = edMinVal.Text.Trim();
            edMaxVal.Text = edMaxVal.Text.Trim();
            if (edMinVal.Text == "" || edMaxVal.Text == "")
            {
                return;
            }

            if (edMinVal.Text.IndexOf('%') < 0 && edMaxVal.Text.IndexOf('%') < 0)
            {
                float val1 = 0.0f;
                float val2 = 0.0f;
                try
                {
                    val1 = Convert.ToSingle(edMinVal.Text);
                    val2 = Convert.ToSingle(edMaxVal.Text);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show("Invalid Number");
                    return;
                }
                if (val1 >= val2)
                {
                    MessageBox.Show("The Min value needs to be less than the Max value.");
                    return;
                }
            }
            string newitem = edMinVal.Text + "/" + edMaxVal.Text;
            if (listRangeList.Items.Contains(newitem))
            {
                MessageBox.Show("This range is already in the list.");
                return;
            }

            int index = listRangeList.SelectedIndex;
            listRangeList.Items.RemoveAt(index);
            listRangeList.Items.Insert(index, edMinVal.Text + "/" + edMaxVal.Text);

        }

        /// <summary>
        /// Drop coordinates arrive in screen space and are converted to list-box space. A drop
        /// below the last item gives -1, which is treated as the last position. The dragged string
        /// is removed by value and inserted at the target. With A,B,C, dropping A onto C gives
        /// index 2, then B,C after removal, then B,C,A.
        /// </summary>
        private void listRangeList_DragDrop(object sender, DragEventArgs e)
        {
            Point point = listRangeList.PointToClient(new Point(e.X, e.Y));
            int index = listRangeList.IndexFromPoint(point);
            if (index < 0) index = listRangeList.Items.Count - 1;
            string data = e.Data.GetData(typeof(string)).ToString();
            // The mouse-down that began the drag also selected the dragged item, so a matching
            // index means it was dropped on itself.
            if (listRangeList.SelectedIndex != index) 
            {
                listRangeList.Items.Remove(data);
                listRangeList.Items.Insert(index, data);
            }
        }

        /// <summary>
        /// Move is allowed only for text data; otherwise the effect is left unchanged and the drop
        /// is refused.
        /// </summary>
        private void listRangeList_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Runs before MouseMove and arms or disarms the drag for that press.
        /// </summary>
        private void listRangeList_MouseDown(object sender, MouseEventArgs e)
        {
            indexOfItemUnderMouseToDrag = listRangeList.IndexFromPoint(e.X, e.Y);
            if (indexOfItemUnderMouseToDrag != -1)
            {
                // Remember the point where the mouse down occurred. The DragSize indicates
                // the size that the mouse can move before a drag event should be started.                
                Size DragSize = SystemInformation.DragSize;

                // Create a rectangle using the DragSize, with the mouse position being
                // at the center of the rectangle.
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (DragSize.Width / 2),e.Y - (DragSize.Height / 2)), DragSize);
            }

            else
            {
                // Reset the rectangle if the mouse is not over an item in the ListBox.
                dragBoxFromMouseDown = Rectangle.Empty;
            }

        }

        private void listRangeList_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Requiring the pointer to leave the box keeps ordinary clicks from starting a
                // drag. DoDragDrop does not return until the drop ends, and the drop itself is
                // handled in listRangeList_DragDrop.
                if ((dragBoxFromMouseDown != Rectangle.Empty) && !(dragBoxFromMouseDown.Contains(e.X, e.Y)))
                {

                    //Calling DoDragDrop below calls our DragDrop thingy above automatically.
                    listRangeList.DoDragDrop(listRangeList.Items[indexOfItemUnderMouseToDrag], DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                }
            }

        }

        /// <summary>
        /// Clears the armed drag so a later move starts no drag until a new mouse-down.
        /// </summary>
        private void listRangeList_MouseUp(object sender, MouseEventArgs e)
        {
            // Reset the drag rectangle when the mouse button is raised.
            dragBoxFromMouseDown = Rectangle.Empty;
        }







        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The tooltip was created on components, so it is disposed here only on an explicit
            // dispose, before the base Form disposes its controls.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RangeListDialog));
            this.butCancel = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.labTitle = new System.Windows.Forms.Label();
            this.listRangeList = new System.Windows.Forms.ListBox();
            this.edMinVal = new System.Windows.Forms.TextBox();
            this.labMinVal = new System.Windows.Forms.Label();
            this.edMaxVal = new System.Windows.Forms.TextBox();
            this.labMaxVal = new System.Windows.Forms.Label();
            this.butAdd = new System.Windows.Forms.Button();
            this.butRemove = new System.Windows.Forms.Button();
            this.butMoveDown = new System.Windows.Forms.Button();
            this.butMoveUp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(135, 218);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 16;
            this.butCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.butCancel, "Cancel Changes\r\nCancels changes to the Range List\r\nsince this window was opened.");
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butSave
            // 
            this.butSave.Location = new System.Drawing.Point(40, 218);
            this.butSave.Name = "butSave";
            this.butSave.Size = new System.Drawing.Size(75, 23);
            this.butSave.TabIndex = 15;
            this.butSave.Text = "Save";
            this.toolTip1.SetToolTip(this.butSave, "Save Range List\r\nSave the list of ranges displayed.");
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(48, 9);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(137, 29);
            this.labTitle.TabIndex = 17;
            this.labTitle.Text = "Range List";
            // 
            // listRangeList
            // 
            this.listRangeList.AllowDrop = true;
            this.listRangeList.FormattingEnabled = true;
            this.listRangeList.Location = new System.Drawing.Point(104, 49);
            this.listRangeList.Name = "listRangeList";
            this.listRangeList.Size = new System.Drawing.Size(97, 160);
            this.listRangeList.TabIndex = 14;
            this.toolTip1.SetToolTip(this.listRangeList, "Range List\r\nSelect items to Modify or remove.\r\nDrag and drop items to change\r\nthe" +
        "ir order.");
            this.listRangeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listRangeList_MouseUp);
            this.listRangeList.DragOver += new System.Windows.Forms.DragEventHandler(this.listRangeList_DragOver);
            this.listRangeList.SelectedIndexChanged += new System.EventHandler(this.listRangeList_SelectedIndexChanged);
            this.listRangeList.DragDrop += new System.Windows.Forms.DragEventHandler(this.listRangeList_DragDrop);
            this.listRangeList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listRangeList_MouseMove);
            this.listRangeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listRangeList_MouseDown);
            // 
            // edMinVal
            // 
            this.edMinVal.Location = new System.Drawing.Point(40, 49);
            this.edMinVal.Name = "edMinVal";
            this.edMinVal.Size = new System.Drawing.Size(47, 20);
            this.edMinVal.TabIndex = 19;
            this.toolTip1.SetToolTip(this.edMinVal, resources.GetString("edMinVal.ToolTip"));
            // 
            // labMinVal
            // 
            this.labMinVal.AutoSize = true;
            this.labMinVal.Location = new System.Drawing.Point(13, 52);
            this.labMinVal.Name = "labMinVal";
            this.labMinVal.Size = new System.Drawing.Size(27, 13);
            this.labMinVal.TabIndex = 18;
            this.labMinVal.Text = "Min:";
            // 
            // edMaxVal
            // 
            this.edMaxVal.Location = new System.Drawing.Point(40, 74);
            this.edMaxVal.Name = "edMaxVal";
            this.edMaxVal.Size = new System.Drawing.Size(47, 20);
            this.edMaxVal.TabIndex = 21;
            this.toolTip1.SetToolTip(this.edMaxVal, resources.GetString("edMaxVal.ToolTip"));
            // 
            // labMaxVal
            // 
            this.labMaxVal.AutoSize = true;
            this.labMaxVal.Location = new System.Drawing.Point(10, 77);
            this.labMaxVal.Name = "labMaxVal";
            this.labMaxVal.Size = new System.Drawing.Size(30, 13);
            this.labMaxVal.TabIndex = 20;
            this.labMaxVal.Text = "Max:";
            // 
            // butAdd
            // 
            this.butAdd.Location = new System.Drawing.Point(15, 133);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(75, 23);
            this.butAdd.TabIndex = 22;
            this.butAdd.Text = "Add";
            this.toolTip1.SetToolTip(this.butAdd, "Add entry to list\r\nThis adds the Min/Max range to the list.");
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butRemove
            // 
            this.butRemove.Location = new System.Drawing.Point(15, 163);
            this.butRemove.Name = "butRemove";
            this.butRemove.Size = new System.Drawing.Size(75, 23);
            this.butRemove.TabIndex = 23;
            this.butRemove.Text = "Remove";
            this.toolTip1.SetToolTip(this.butRemove, "Remove entry from list\r\nThis removes the currently selected\r\nrange from the list.");
            this.butRemove.UseVisualStyleBackColor = true;
            this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
            // 
            // butMoveDown
            // 
            this.butMoveDown.BackgroundImage = SiteAnalyzer.Properties.Resources.DownArrow;
            this.butMoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.butMoveDown.Location = new System.Drawing.Point(207, 125);
            this.butMoveDown.Name = "butMoveDown";
            this.butMoveDown.Size = new System.Drawing.Size(28, 23);
            this.butMoveDown.TabIndex = 25;
            this.toolTip1.SetToolTip(this.butMoveDown, "Move Down\r\nThis moves the currently selected item\r\ndown in the list.");
            this.butMoveDown.UseVisualStyleBackColor = true;
            this.butMoveDown.Click += new System.EventHandler(this.butMoveDown_Click);
            // 
            // butMoveUp
            // 
            this.butMoveUp.BackgroundImage = SiteAnalyzer.Properties.Resources.UpArrow;
            this.butMoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.butMoveUp.Location = new System.Drawing.Point(207, 96);
            this.butMoveUp.Name = "butMoveUp";
            this.butMoveUp.Size = new System.Drawing.Size(28, 23);
            this.butMoveUp.TabIndex = 24;
            this.toolTip1.SetToolTip(this.butMoveUp, "Move Up\r\nThis moves the currently selected item\r\nup in the list.");
            this.butMoveUp.UseVisualStyleBackColor = true;
            this.butMoveUp.Click += new System.EventHandler(this.butMoveUp_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseFading = false;
            // 
            // butEdit
            // 
            this.butEdit.Location = new System.Drawing.Point(15, 103);
            this.butEdit.Name = "butEdit";
            this.butEdit.Size = new System.Drawing.Size(75, 23);
            this.butEdit.TabIndex = 26;
            this.butEdit.Text = "Modify";
            this.toolTip1.SetToolTip(this.butEdit, "Modify item in list\r\nReplaces the currently selected item in the\r\nlist with the cu" +
        "rrent Min/Max values displayed.");
            this.butEdit.UseVisualStyleBackColor = true;
            this.butEdit.Click += new System.EventHandler(this.butEdit_Click);
            // 
            // RangeListDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(241, 258);
            this.ControlBox = false;
            this.Controls.Add(this.butEdit);
            this.Controls.Add(this.butMoveDown);
            this.Controls.Add(this.butMoveUp);
            this.Controls.Add(this.butRemove);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.edMaxVal);
            this.Controls.Add(this.labMaxVal);
            this.Controls.Add(this.edMinVal);
            this.Controls.Add(this.labMinVal);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.labTitle);
            this.Controls.Add(this.listRangeList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RangeListDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Range List";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
