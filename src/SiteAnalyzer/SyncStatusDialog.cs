using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace SiteAnalyzer
{
    public partial class SyncStatusDialog : Form
    {
        private string m_MonitorID = null;
        private string m_SiteID = null;
        private string m_DestPath = null;
        private long m_FileProg = 0;
        private long m_FileProgMax = 0;
        /// <summary>
        /// Set by the Cancel button on the UI thread and polled by the worker between steps and
        /// inside SyncFile through CancelCallback.
        /// </summary>
        public bool m_Canceled = false;
        public bool m_Failed = false;
        public const string FIELDNOTES_FNAME = "FieldNotes.lgd";
        public const string FIELDNOTES_TEMPFNAME = "FieldNotesX.lgd";
        /// <summary>
        /// Static, so it holds the "always" choice of the last exists dialog shown by any instance.
        /// </summary>
        private static bool m_Always = false;

        public SyncStatusDialog()
        {
            InitializeComponent();

            prgProgress.Minimum = 0;
            prgProgress.Maximum = 100;
            prgProgress.Value = 0;
            butCancel.Enabled = true;
            butOK.Enabled = false;
        }

        //This is a delegate (function pointer) to the actual file download status setting call.
        //It's used when status needs to be set from a thread
        private delegate void SetDownloadStatusCallback(string str);

        public void SetDownloadStatus(string str)
        {
            if (this.edFName.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                SetDownloadStatusCallback d = new SetDownloadStatusCallback(SetDownloadStatus);
                this.Invoke(d, new object[] { str });
            }
            else
            {
                //It's on the same thread, no need for Invoke
                edFName.Text = str;
            }
        }

        //This is a delegate (function pointer) to the actual heading setting call.
        //It's used when the heading needs to be set from a thread
        private delegate void SetHeadingCallback(string str);

        public void SetHeading(string str)
        {
            if (this.labHeading.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                SetHeadingCallback d = new SetHeadingCallback(SetHeading);
                this.Invoke(d, new object[] { str });
            }
            else
            {
                //It's on the same thread, no need for Invoke
                labHeading.Text = str;
            }
        }

        //This is a delegate (function pointer) to the actual dialog close call.
        //It's used when the dialog needs to be closed from a thread
        private delegate void CloseDialogCallback();

        public void CloseDialog() 
        {
            if (this.labHeading.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                CloseDialogCallback d = new CloseDialogCallback(CloseDialog);
                this.Invoke(d, new object[] { });
            }
            else
            {
                //It's on the same thread, no need for Invoke
                this.Close();
            }
        }

        //This is a delegate (function pointer) to the actual message box call.
        //It's used when a message box needs to be shown from a thread
        private delegate DialogResult MessageBoxCallback(string text, string caption, MessageBoxButtons butts, MessageBoxIcon icons);

        /// <summary>
        /// The result comes back through Invoke, so the worker thread blocks until the user
        /// answers.
        /// </summary>
        private DialogResult MessageBoxShow(string text, string caption, MessageBoxButtons butts, MessageBoxIcon icons)
        {
            if (labHeading.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                MessageBoxCallback d = new MessageBoxCallback(MessageBoxShow);
                return (DialogResult)this.Invoke(d, new object[] { text, caption, butts, icons });
            }
            else
            {
               return MessageBox.Show(this, text, caption, butts, icons);
            }
        }


        //This is a delegate (function pointer) to the actual progress init call.
        //It's used when progress needs to be set from a thread
        private delegate void ProgressInitCallback(int min, int max);

        public void ProgressInit(int min, int max)
        {
            if (prgProgress.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                ProgressInitCallback d = new ProgressInitCallback(ProgressInit);
                this.Invoke(d, new object[] { min, max });
            }
            else
            {
                //It's on the same thread, no need for Invoke
                prgProgress.Minimum = min;
                prgProgress.Maximum = max;
                prgProgress.Value = min;
            }
        }


        //This is a delegate (function pointer) to the actual progress init call.
        //It's used when progress needs to be set from a thread
        private delegate void FileProgressInitCallback(long min, long max);

        public void FileProgressInit(long min, long max)
        {
            if (prgFileProgress.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                FileProgressInitCallback d = new FileProgressInitCallback(FileProgressInit);
                this.Invoke(d, new object[] { min, max });
            }
            else
            {
                //It's on the same thread, no need for Invoke
                m_FileProg = 0;
                m_FileProgMax = max;
                // The file bar counts thousands of bytes so a long size fits an int. For example,
                // 5,000,000 bytes gives Maximum 5000.
                prgFileProgress.Minimum = (int)(min/1000);
                prgFileProgress.Maximum = (int)(max/1000);
                prgFileProgress.Value = (int)(min/1000);
            }
        }



        //This is a delegate (function pointer) to the actual set progress
        //call. It is used when progress needs to be set from a thread
        private delegate void SetProgressCallback(int val);

        public void SetProgress(int val)
        {
            if (prgProgress.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                SetProgressCallback d = new SetProgressCallback(SetProgress);
                this.Invoke(d, new object[] { val });
            }
            else
            {
                //It's on the same thread, no need for Invoke
                prgProgress.Value = val;
                // Same step-back-then-forward redraw as the file bar, guarded so the value never
                // goes below Minimum.
                if ((val - 1) >= prgProgress.Minimum)
                    prgProgress.Value = (val - 1);
                prgProgress.Value = val;
            }
        }

        //This is a delegate (function pointer) to the actual set progress
        //call. It is used when progress needs to be set from a thread
        private delegate void SetFileProgressCallback(long val);

        public void SetFileProgress(long val)
        {
            // The 1% throttle runs before the Invoke check, so skipped calls never marshal to the
            // UI thread. For example, with a 5,000,000-byte file last shown at 1,000,000, a call
            // with 1,040,000 is dropped (0.008) and 1,050,000 gets through (0.01).
            if ((float)(val - m_FileProg)/(float)m_FileProgMax < 0.01f) return;

            if (prgFileProgress.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                SetFileProgressCallback d = new SetFileProgressCallback(SetFileProgress);
                this.Invoke(d, new object[] { val });
            }
            else
            {
                //It's on the same thread, no need for Invoke
                int v = (int)(val / 1000);
                // Clamped because a Value above Maximum throws. The last chunk can overshoot the
                // size that was read before the download.
                if (v > prgFileProgress.Maximum) v = prgFileProgress.Maximum;
                prgFileProgress.Value = v;
                m_FileProg = val;
                if (val > 0)
                {
                    prgFileProgress.Value = v; //Weird lockup otherwise...
                    // Stepping back one and then forward again makes the bar draw the new value at
                    // once instead of easing toward it. The check keeps val-1 from going below
                    // Minimum, because a Value below Minimum throws.
                    if ((v - 1) >= prgFileProgress.Minimum)
                        prgFileProgress.Value = v-1;
                    prgFileProgress.Value = v;
                }
            }
        }

        //This is a delegate (function pointer) to configure the download complete
        //state. It is used when controls need to be set from a thread.
        private delegate void SyncCompleteCallback();

        /// <summary>
        /// Only a clean finish closes the dialog by itself. Canceled and failed runs stay open with
        /// the heading set and only OK enabled.
        /// </summary>
        public void SyncComplete()
        {
            if (prgProgress.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                SyncCompleteCallback d = new SyncCompleteCallback(SyncComplete);
                this.Invoke(d, new object[] { });
            }
            else
            {
                //It's on the same thread, no need for Invoke
                if (m_Canceled == true)
                {
                    SetHeading("Sync - Canceled");
                    SetDownloadStatus("");
                }
                else if (m_Failed == true)
                {
                    SetHeading("Download - Failed");
                    SetDownloadStatus("");
                }
                else
                {
                    SetHeading("Sync - Complete");
                    SetDownloadStatus("");
                    CloseDialog();
                }
                butCancel.Enabled = false;
                butOK.Enabled = true;
            }
        }



        /// <summary>
        /// Passed to SyncFile. It drives the file bar, and it returns true once Cancel is pressed
        /// so the transfer can stop mid-file.
        /// </summary>
        private bool CancelCallback(long prg)
        {
            SetFileProgress(prg);
            return m_Canceled;
        }

        /// <summary>
        /// Any name containing "ESX" (case-sensitive) is skipped.
        /// </summary>
        private bool ValidDownloadFile(string fname)
        {
            if (fname.Contains("ESX")) return false;
            return true;
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // This only raises the flag. The worker stops at its next check, which can take a
            // while during a transfer, hence "Please wait".
            m_Canceled = true;
            edFName.Text = "Sync Canceled. Please wait...";
            butCancel.Enabled = false;
        }

        /// <summary>
        /// Runs on the worker thread started by Launch. Every control access goes through the
        /// Invoke wrappers above.
        /// </summary>
        public void SyncThread()
        {
            SetHeading("Syncing " + m_SiteID + "...");
            m_Failed = false;
            m_Canceled = false;

            G3Live.G3Client g3c = new G3Live.G3Client(m_MonitorID);
            G3Live.G3Commands g3 = new G3Live.G3Commands();
            G3Live.G3Commands.ReturnCodes ret;
            List<String> fileList;
            int fileCnt;
            bool fn;

            // Declining to create the folder ends the sync as canceled, and the dialog stays open.
            if (!Directory.Exists(m_DestPath))
            {
                string str = "The destination directory " + m_DestPath + " doesn't exist. Create?";
                if (MessageBoxShow(str, "Create Destination Directory?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    m_Canceled = true;
                    SyncComplete();
                    return;
                }
                Directory.CreateDirectory(m_DestPath);
            }

            fileList = new List<string>();

            //Get the file list from the monitor.
            for (; ; )
            {
                if (g3c.Connect() < 0)
                {
                    var ans = DialogResult.OK;
                    // Once canceled, no prompt is shown. ans stays OK and the branch below ends
                    // the sync as canceled.
                    if (!m_Canceled) ans = MessageBoxShow(MainForm.COMM_ERROR, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                    if (ans != DialogResult.Cancel)
                    {
                        if (!m_Canceled) continue;
                        else m_Canceled = true;
                    }
                    else
                    {
                        m_Canceled = true;
                    }
                    SyncComplete();
                    // This stage closes the dialog even when canceled. The later stages call only
                    // SyncComplete, which leaves a canceled dialog open with OK enabled.
                    CloseDialog();
                    return;
                }
                // Each command opens and closes its own connection, so every retry starts with a
                // fresh Connect.
                ret = g3.GetFileList(g3c, m_SiteID, ref fileList);
                g3c.Disconnect();

                if (ret == G3Live.G3Commands.ReturnCodes.SUCCESS) break;  //Loop exit here. The file list was successfully downloaded.

                DialogResult ans2 = DialogResult.OK;

                if (!m_Canceled) ans2 = MessageBoxShow(G3Live.G3Commands.GetErrString(ret), "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
 
                
                if (ans2 == DialogResult.Cancel || m_Canceled)
                {
                    m_Canceled = true;
                    SyncComplete();
                    CloseDialog();
                    return;
                }




            }

            //Download the files that were returned.
            fileCnt = fileList.Count;

            // An empty site folder ends as canceled, so nothing is created beyond the destination
            // folder.
            if (fileCnt == 0)  //No files found?
            {
                string err = "No data was found in that site folder.\nSelect a different site and try again.";
                MessageBoxShow(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                m_Canceled = true;
                SyncComplete();
                CloseDialog();
                return;
            }

            // SetProgress(i) runs for i = 0..fileCnt-1, so the bar tops out on the last file. For
            // example, 4 files give a range of 0..3, and a single file gives Min = Max = 0.
            ProgressInit(0, fileCnt - 1);

            fn = false;

            for (int i = 0; i < fileCnt; i++)
            {
                fn = false;
                // Download FieldNotes.lgd separately
                if (fileList[i].ToLower() == FIELDNOTES_FNAME.ToLower())
                {
                    fn = true;
                }
                else if (ValidDownloadFile(fileList[i]))
                {

                    long _prog = 0;
                    string destFName = "";

                    //Get the log file size. We need this to estimate
                    //the time this file will take to download.
                    for (; ; )
                    {
                        if (g3c.Connect() < 0)
                        {
                            var ans = DialogResult.OK;
                            if (!m_Canceled) ans = MessageBoxShow(MainForm.COMM_ERROR, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                            if (ans != DialogResult.Cancel) 
                            {
                                if (!m_Canceled) continue;
                                else m_Canceled = true;
                            }
                            else
                            {
                                m_Canceled = true;
                            }
                            SyncComplete();
                            return;
                        }
                        ret = g3.GetLogFileSize(g3c, m_SiteID, fileList[i], ref _prog);
                        g3c.Disconnect();

                        if (ret == G3Live.G3Commands.ReturnCodes.SUCCESS) break;

                        DialogResult ans2 = DialogResult.OK;
                        if (!m_Canceled) ans2 = MessageBoxShow(G3Live.G3Commands.GetErrString(ret), "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                        if (ans2 == DialogResult.Cancel || m_Canceled)
                        {
                            m_Canceled = true;
                            SyncComplete();
                            return;
                        }
                    }

                    // A zero size leaves the file bar with the previous file's range.
                    if (_prog > 0) FileProgressInit(0, _prog);
                    SetProgress(i);
                    SetDownloadStatus(fileList[i]);
                    destFName = m_DestPath;
                    if (!destFName.EndsWith("\\")) destFName += "\\";
                    destFName += fileList[i];

                    for (; ; )
                    {
                        if (g3c.Connect() < 0)
                        {
                            var ans = DialogResult.OK;
                            if (!m_Canceled) ans = MessageBoxShow(MainForm.COMM_ERROR, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                            if (ans != DialogResult.Cancel) 
                            {
                                if (!m_Canceled) continue;
                                else m_Canceled = true;
                            }
                            else
                            {
                                m_Canceled = true;
                            }
                            SyncComplete();
                            return;
                        }
                        ret = g3.SyncFile(g3c, m_SiteID, fileList[i], m_DestPath, CancelCallback);
                        g3c.Disconnect();

                        if (ret == G3Live.G3Commands.ReturnCodes.SUCCESS) break;
                        // After a cancel, the loop breaks with no prompt. The check below then
                        // leaves the file loop, and SyncComplete reports the cancel.
                        if (!m_Canceled) 
                        {
                            if (MessageBoxShow(G3Live.G3Commands.GetErrString(ret), "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
                            {
                                m_Canceled = true;
                                SyncComplete();
                                return;
                            }
                            continue;
                        }
                        else break;
                    }

                    if (m_Canceled) break;


                }

                // Skipped once the sync has been canceled or has failed, so the local field notes
                // are never replaced after an aborted sync.
                if ((fn) && (!m_Canceled) && (!m_Failed))
                {
                    SetDownloadStatus(FIELDNOTES_FNAME);
                    for (; ; )
                    {
                        if (g3c.Connect() < 0)
                        {
                            DialogResult ans = DialogResult.OK;
                            if (!m_Canceled) ans = MessageBoxShow(MainForm.COMM_ERROR, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                            if (ans != DialogResult.Cancel) 
                            {
                                if (!m_Canceled) continue;

                            }
                            else
                            {
                                m_Canceled = true;
                            }
                            SyncComplete();
                            return;
                        }
                        string _errTxt = "";
                        bool ok = DownloadFieldNotes(ref g3c, m_SiteID, m_DestPath, ref _errTxt);
                        g3c.Disconnect();
                        if (ok == true) break;

                        DialogResult ans2 = DialogResult.OK;
                        if (!m_Canceled) ans2 = MessageBoxShow(_errTxt, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                        if (ans2 == DialogResult.Cancel || m_Canceled)
                        {
                            m_Canceled = true;
                            SyncComplete();
                            return;
                        }
                    }
                }
            }

            // System logs are fetched only for in-house use, after all files, over one connection.
            // The second log is read only when the first succeeds, and a retry reads both again.
            if ((!m_Canceled) && (!m_Failed) && MainForm.m_InHouse)
            {
                SetDownloadStatus("System Logs");

                String syslogname = m_DestPath;
                if (!syslogname.EndsWith("\\")) syslogname += "\\";
                String moninfoname = syslogname;
                syslogname += "DSPSys.log";
                moninfoname += "MonSys.log";

                while (true)
                {
                    if (g3c.Connect() < 0)
                    {
                        var ans = DialogResult.OK;
                        if (!m_Canceled) ans = MessageBoxShow(MainForm.COMM_ERROR, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                        if (ans != DialogResult.Cancel) 
                        {
                            if (!m_Canceled) continue;
                        }
                        else
                        {
                            m_Canceled = true;
                        }
                        SyncComplete();
                        return;
                    }

                    ret = g3.ReadSysLog(g3c, syslogname);
                    if (ret == G3Live.G3Commands.ReturnCodes.SUCCESS)
                    {
                        ret = g3.ReadMonSysLog(g3c, moninfoname);
                    }

                    if (ret == G3Live.G3Commands.ReturnCodes.SUCCESS) break;

                    DialogResult ans2 = DialogResult.OK;
                    if (!m_Canceled)
                    {
                        string err = G3Live.G3Commands.GetErrString(ret);
                        ans2 = MessageBoxShow(err, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                    }
                    if (ans2 == DialogResult.Cancel || m_Canceled)
                    {
                        m_Canceled = true;
                        g3c.Disconnect();
                        SyncComplete();
                        return;
                    }
                }
            }


            SyncComplete();
        }

        /// <summary>
        /// Returns the notes of fpath1 plus every note of fpath2 that no note in the first list
        /// matches on dt, evid and fieldnote together. New notes go at the end in fpath2 order.
        /// Repeats inside fpath2 collapse to one, while repeats already in fpath1 stay.
        /// </summary>
        static bool MergeFieldNotes(string fpath1, string fpath2, string destfname)
        {
            List<SitePrep.FieldNotesLogFile.FieldNote> notes1 = new List<SitePrep.FieldNotesLogFile.FieldNote>();
            List<SitePrep.FieldNotesLogFile.FieldNote> notes2 = new List<SitePrep.FieldNotesLogFile.FieldNote>();
            SitePrep.FileHeader fh = new SitePrep.FileHeader();


            // fh goes to both imports, so the header exported is whatever state the second import
            // leaves it in.
            SitePrep.FieldNotesLogFile.ImportFieldNotes(fpath1, ref fh, notes1);
            SitePrep.FieldNotesLogFile.ImportFieldNotes(fpath2, ref fh, notes2);

            for (int i = 0; i < notes2.Count; i++)
            {
                int j = 0;
                for (j = 0; j < notes1.Count; j++)
                {
                    if ((notes1[j].dt == notes2[i].dt) &&(notes1[j].evid == notes2[i].evid) && (notes1[j].fieldnote == notes2[i].fieldnote))
                    {
                        break;
                    }
                }
                if (j == notes1.Count)
                {
                    //Need to add this note to notes1
                    notes1.Add(notes2[i]);
                }
            }
            return SitePrep.FieldNotesLogFile.ExportFieldNotes(notes1, fh, destfname);
        }

        //This is a delegate (function pointer) to the actual field notes exists dialog call.
        //It's used when the dialog needs to be shown from a thread
        private delegate G3Live.FieldNotesExistsDialog.Result FNECallback();

        /// <summary>
        /// Shows the exists dialog on the UI thread and copies its "always" choice into the static
        /// m_Always. The worker thread reads that copy after Invoke returns.
        /// </summary>
        private G3Live.FieldNotesExistsDialog.Result FNE()
        {
            if (labHeading.InvokeRequired)
            {
                //It's on a different thread, so use Invoke
                FNECallback d = new FNECallback(FNE);
                return (G3Live.FieldNotesExistsDialog.Result)this.Invoke(d, new object[] { });
            }
            else
            {
                G3Live.FieldNotesExistsDialog dlg = new G3Live.FieldNotesExistsDialog();
                dlg.ShowDialog();
                m_Always = dlg.m_Always;

                //It's on the same thread, no need for Invoke
                return dlg.GetResult();
            }
        }

        public bool DownloadFieldNotes(ref G3Live.G3Client g3c, string siteid, string destpath, ref string errtxt)
        {
            errtxt = "";

            G3Live.G3Commands g3 = new G3Live.G3Commands();

            // The download goes to the temp name first, so the local FieldNotes.lgd stays
            // untouched until it has been compared.
            G3Live.G3Commands.ReturnCodes ret = g3.DownloadFile(g3c, siteid, FIELDNOTES_FNAME, destpath, FIELDNOTES_TEMPFNAME);
            if (ret != G3Live.G3Commands.ReturnCodes.SUCCESS)
            {
                errtxt = G3Live.G3Commands.GetErrString(ret);
                return false;
            }

            //Everything is set, so copy the temp file to the final filename.
            string fullfn = destpath;
            string origfile;
            string tempfile;
            if (!fullfn.EndsWith("\\")) fullfn += "\\";
            origfile = fullfn;
            fullfn += FIELDNOTES_FNAME;
            tempfile = origfile + FIELDNOTES_TEMPFNAME;
            bool merge = false;
            // Once the user has ticked "always", MainForm.m_FNAlways skips the prompt for this and
            // later syncs, and m_FNAlwaysMerge alone decides whether to merge or replace.
            if (File.Exists(fullfn) && MainForm.m_FNAlways == false)
            {
                // Identical files skip the prompt and fall through to the merge or copy below.
                if (Utils.FileEquals(fullfn, tempfile) == false)
                {
                    G3Live.FieldNotesExistsDialog.Result res = FNE();

                    if (res == G3Live.FieldNotesExistsDialog.Result.CANCEL)
                    {
                        // Cancel in the exists dialog keeps the local file as it is. Returning
                        // true counts this as done, so the caller's retry loop does not prompt
                        // again.
                        return true;
                    }
                    MainForm.m_FNAlways = m_Always;
                    if (res == G3Live.FieldNotesExistsDialog.Result.MERGE)
                    {
                        merge = true;
                        // Only the merge choice writes m_FNAlwaysMerge. A replace choice leaves it
                        // as it was.
                        MainForm.m_FNAlwaysMerge = MainForm.m_FNAlways;
                    }
                }
            }
            if (merge || MainForm.m_FNAlwaysMerge)
            {
                MergeFieldNotes(fullfn, tempfile, fullfn);
            }
            else
            {
                File.Copy(tempfile, fullfn, true);
            }
            File.Delete(tempfile);
            return true;
        }

        /// <summary>
        /// The fields are set before the thread starts, because SyncThread reads them. The new
        /// thread is a foreground thread, so the process stays alive until SyncThread returns.
        /// </summary>
        public void Launch(string monid, string siteid, string destpath)
        {
            //Now, fire off a spin-off thread to handle the download
            m_MonitorID = monid;
            m_SiteID = siteid;
            m_DestPath = destpath;

            butCancel.Enabled = true;
            butOK.Enabled = false;

            Thread calcThread = new Thread(SyncThread);
            // Started once the dialog is shown: under Mono, a thread that calls in while the
            // dialog's handles are being created finds labHeading needing Invoke and the form not,
            // and its callbacks call themselves until the stack runs out.
            Shown += delegate { calcThread.Start(); };
        }

    }
}
