using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace CalreRen
{
    /// <summary>
    /// A ToolStrip that supisies images and error checking for pictures to save to file or to the clipboard.
    /// </summary>
    public partial class PictureButton : ToolStrip
    {
        #region Variable Definitions
        private string _lasterror = "";
        private string _lastfilename = "";
        private SaveType _st = SaveType.SaveToClipBoard;
        private AutoSizeMode _asm = AutoSizeMode.GrowOnly;
        private string _buttontext = "";

        /// <summary>
        /// Enumeration of how to save the picture, plus an event that stores the enum value in a specific instance of PictureButton
        /// </summary>
        public enum SaveType { SaveToFile, SaveToClipBoard }
        /// <summary>
        /// A class to store which SaveType was last choosen for the class.
        /// </summary>
        public class PictureButtonEventArgs : EventArgs
        {
            /// <summary>
            /// Defaults to the clipboard, matching the control's initial target.
            /// </summary>
            private SaveType _st = SaveType.SaveToClipBoard;

            /// <summary>
            /// The constructor for the class
            /// </summary>
            /// <param name="st">Which of the possible two saving options was selected.</param>
            public PictureButtonEventArgs(SaveType st)
            {
                _st = st;
            }

            /// <summary>
            /// Gets to type of save that was submitted to the events constructor.  
            /// </summary>
            public SaveType SavingType
            {
                get { return _st; }
            }
        }
        #endregion

        /// <summary>
        /// Event to hook into, when a save option is selected.
        /// </summary>
        public event EventHandler<CalreRen.PictureButton.PictureButtonEventArgs> Click;
        /// <summary>
        /// An event that can be hooked into, when the type of saving is changed.
        /// </summary>
        public event EventHandler<CalreRen.PictureButton.PictureButtonEventArgs> SaveTypeChanged;

        /// <summary>
        /// Gets or sets the text to be used in the button
        /// </summary>
        /// <remarks>This is a wrapper for the actual Text/ButtonText fields in the
        /// buttons properties.</remarks>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return tssb1.Text;
            }
            set
            {
                tssb1.Text = value;
            }
        }

        /// <summary>
        /// Gets the last ErrorStr (if any, will be blank is not)
        /// </summary>
        [Browsable(false)]
        public string LastError
        {
            get
            {
                return _lasterror;
            }
        }

        /// <summary>
        /// Gets or sets the DisplayStyle property on the underlying for the ToolStrip
        /// </summary>
        public ToolStripItemDisplayStyle ButtonDisplayStyle
        {
            get
            {
                return tssb1.DisplayStyle;
            }
            set
            {
                tssb1.DisplayStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the stored button text.
        /// </summary>
        [Browsable(false)]
        public string ButtonText
        {
            get
            {
                return _buttontext;
            }
            // Only stored; it does not change the button's displayed text, which Text controls.
            set
            {
                _buttontext = value;
            }
        }

        /// <summary>
        /// Gets or sets the image for the button. This just sets the image for the button.
        /// </summary>
        public Image ButtonImage
        {
            get
            {
                return tssb1.Image;
            }
            set
            {
                tssb1.Image = value;
            }
        }

        /// <summary>
        /// Gets or sets the ImageScalingSize property on the button, which is to a large extent very usseless.
        /// </summary>
        public Size ButtonScalling
        {
            get
            {
                return base.ImageScalingSize;
            }
            set
            {
                base.ImageScalingSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the AutoSizeMode property on the underlying toolstrip. This seems to cause build problems.
        /// Also, just set the Size or Dock properites for the item.
        /// </summary>
        [Browsable(false)]
        public AutoSizeMode AutoSizeMode
        {
            get
            {
                return _asm;
            }
            // Only stored; it is never passed on to the underlying ToolStrip.
            set
            {
                _asm = value;
            }
        }

        /// <summary>
        /// This gets or sets the Savetype (where to save the bitmap. This also changes the submenu options now checked.
        /// </summary>
        public SaveType SavingType
        {
            get
            {
                return _st;
            }
            set
            {
                _st = value;
                if (value == SaveType.SaveToClipBoard)
                {
                    // Moves the check mark and copies the item's text onto the button;
                    // SaveTypeChanged is not raised from this setter, only from the menu clicks.
                    SetControlChecked(tsmiSaveToClipboard);
                }
                if (value == SaveType.SaveToFile)
                {
                    SetControlChecked(tsmiSaveToFile);
                }
            }
        }

        /// <summary>
        /// This gets or sets the tmpFileName of the last file saved or chosen for saving (if Save to TMPFile) is not used. 
        /// Or to set the file name to use for "Save to File".
        /// </summary>
        public string LastFileName
        {
            get
            {
                return _lastfilename;
            }
            set
            {
                _lastfilename = value;
            }
        }

        #region SupportingFunctions
        private void SetError(string msg, Exception ee)
        {
            // Format is "msg: {TypeName} message", e.g. "Save Bitmap: {IOException} The process
            // cannot access the file".
            _lasterror = msg + ": {" + ee.GetType().Name + "} " + ee.Message;
        }

        /// <summary>
        /// This method 'can' be used to reset the error message.
        /// </summary>
        /// <remarks>This method is not normally needed. Success will reset the error 
        /// automatically.</remarks>
        public void ResetError()
        {
            _lasterror = "";
        }
        #endregion

        #region FunctionalMethods
        /// <summary>
        /// This class constructor takes a button text parameter and sets an image for for the picture button.
        /// </summary>
        public PictureButton(string ButtonText) 
        {
            CommonInitialize();
            // The designer selects the clipboard item but does not go through SavingType, so text
            // set here shows until a target is picked.
            tssb1.Text = ButtonText;
            tssb1.DisplayStyle = ToolStripItemDisplayStyle.Text;
        }

        /// <summary>
        /// This class constructor takes a button text and image parameter and sets both in the picture button.
        /// </summary>
        public PictureButton(string ButtonText, Image ButtonImage)
        {
            CommonInitialize();
            tssb1.Text = ButtonText;
            tssb1.Image = ButtonImage;
            tssb1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        ///<summary>
        ///This class constructor only sets the image of the picture button (no text).
        /// </summary>
        public PictureButton(Image ButtonImage)
        {
            CommonInitialize();
            tssb1.Image = ButtonImage;
            tssb1.DisplayStyle = ToolStripItemDisplayStyle.Image;
        }
        
        /// <summary>
        /// This class constructor initializes the button, and sets 'SaveToClipboard' as the default. 
        /// </summary>
        public PictureButton()
        {
            CommonInitialize();
        }

        /// <summary>
        /// This method really just connects the button7s click even to this classes click event.
        /// </summary>
        private void CommonInitialize()
        {
            InitializeComponent();
            // Shared by every constructor; the constructors then set text, image and display style
            // over the designer defaults.
            tssb1.ButtonClick += new EventHandler(tssb1_ButtonClick);
        }

        /// <summary>
        /// This method bascially provides the heart to the class. It saved the bitmap passed to it to the clipboard, or to the file provided.
        /// </summary>
        /// <param name="bmp">The bitmap to save.</param>
        /// <param name="st">The type of saving, to clipboard or to a file. (defaults to Clipboard, and is an Enumeration Type)</param>
        /// <returns>Returns true if successful.</returns>
        public bool SaveBitmap(Bitmap bmp, SaveType st)
        {
            // Stays false when the file dialog is cancelled, so a cancel reads as a failed save
            // with LastError empty, since it was reset just above.
            bool result = false;
            try
            {
                // Cleared before any work, so after a call LastError holds only this call's
                // failure; a success leaves it blank.
                ResetError();
                if (st == SaveType.SaveToFile)
                {
                    // Seeds the dialog with the previous path so a repeat save starts at the last
                    // file chosen.
                    sfd1.FileName = _lastfilename;
                    if (sfd1.ShowDialog(this) == DialogResult.OK)
                    {
                        string _tmpFilename = sfd1.FileName;
                        // PNG is used for every extension except ".bmp", so "All Files" names such
                        // as "chart.jpg" still get PNG bytes.
                        ImageFormat fmt = ImageFormat.Png;
                        if (Path.GetExtension(_tmpFilename).Equals(".bmp", StringComparison.InvariantCultureIgnoreCase))
                        {
                            fmt = ImageFormat.Bmp;
                        }
                        bmp.Save(_tmpFilename, fmt);
                        // Success is judged only by the file being present afterwards, so an older
                        // file at the same path also counts.
                        result = File.Exists(_tmpFilename);
                        // Only updated once Save has returned without throwing, so a failed write
                        // keeps the earlier path for the next dialog.
                        _lastfilename = _tmpFilename;
                    }
                }
                if (st == SaveType.SaveToClipBoard)
                {
                    Clipboard.SetImage(bmp);
                    // Success here means the clipboard offers a bitmap format after the set;
                    // clipboard access failures land in the catch and set LastError.
                    result = (Clipboard.ContainsData(DataFormats.Bitmap));
                }
            }
            catch (Exception ee)
            {
                // Every exception is turned into LastError text and a false return; nothing is
                // rethrown to the caller.
                SetError("Save Bitmap", ee);
            }
            return (result);
        }
        #endregion

        #region InternalMethods
        private void SetControlChecked(ToolStripMenuItem inTSMI)
        {
            // The button caption follows the chosen target, which replaces any text given to a
            // constructor or to Text.
            tssb1.Text = inTSMI.Text;
            // Every item in the drop-down is cast to ToolStripMenuItem, so adding a separator or
            // other item type would throw here.
            foreach (ToolStripMenuItem tsmi in toolStripDropDownMenu1.Items)
            {
                // With CheckOnClick, clicking the checked item would uncheck it; this restores a
                // single checked item, keeping one target always selected.
                tsmi.Checked = (tsmi == inTSMI);
            }
        }

        private void SetSaveType(SaveType st)
        {
            _st = st;
            // Raised only for menu choices, after _st is updated, so handlers that read SavingType
            // see the new value.
            if (SaveTypeChanged != null)
            {
                SaveTypeChanged(this, new PictureButtonEventArgs(st));
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Fires the click event.
        /// </summary>
        private void tssb1_ButtonClick(object sender, EventArgs e)
        {
            if (Click != null)
            {
                // Passes the target selected at click time; the handler is expected to call
                // SaveBitmap with it.
                Click(this, new PictureButtonEventArgs(_st));
            }
        }

        private void tsmiSaveToFile_Click(object sender, EventArgs e)
        {
            SetControlChecked((ToolStripMenuItem)sender);
            // Always true after SetControlChecked, so choosing the already selected target still
            // raises SaveTypeChanged.
            if (tsmiSaveToFile.Checked == true)
            {
                SetSaveType(SaveType.SaveToFile);
            }
        }

        private void tsmiSaveToClipboard_Click(object sender, EventArgs e)
        {
            SetControlChecked((ToolStripMenuItem)sender);
            if (tsmiSaveToClipboard.Checked == true)
            {
                SetSaveType(SaveType.SaveToClipBoard);
            }
        }
        #endregion
    }
}
