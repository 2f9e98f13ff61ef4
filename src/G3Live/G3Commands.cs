/*
 * Wraps each monitor command in one request-and-reply exchange over a G3Client. A method builds an
 * EPAMsg from a command code and a payload, writes it, and reads the reply, usually back into the
 * same message object. It then decodes the reply with GetObject or by raw byte offsets, and turns
 * transport failures into ReturnCodes. Overloads that take a monitor id open a connection, call
 * the G3Client overload and disconnect; the other overloads expect the caller to hold a connected
 * client. Larger transfers repeat the request with the index from the previous reply until the
 * monitor answers with zero. The static m_SysConfigVer, set by GetSysConfigVer, chooses between
 * older and newer log-file commands, and m_Cancel, set by the overloads that take a callback, lets
 * the caller stop a download or sync between pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using SiteAnalyzer;
using System.Net.NetworkInformation;
using System.Threading;

namespace G3Live
{
    /// <summary>
    /// Holds no connection of its own: each method works on a G3Client that is passed in or created
    /// for the call. The only mutable state is the stored cancel callback and the static
    /// configuration version that every instance shares.
    /// </summary>
    class G3Commands
    {
        /// <summary>
        /// Called between download or sync pages with the index that the next request will carry.
        /// Returning true stops the transfer, and the method then returns CANCELED.
        /// </summary>
        public delegate bool CancelDelegateType(long prg);
        /// <summary>
        /// Every failure is negative, so callers can test for an error with a simple less-than-zero
        /// check. OK, Code_OK and SUCCESS all share the value 0, so any of the three compares equal
        /// to a successful result.
        /// </summary>
        public enum ReturnCodes
        {
            OK = 0,
            Code_OK = OK,
            SUCCESS = OK,
            CONNECT_FAILED = -1,
            READ_FAILED = -2,
            WRITE_FAILED = -3,
            FILE_OPEN_FAILED = -4,
            FILE_ACCESS_FAILED = -5,
            CANCELED = -6,
            FILE_NOT_FOUND = -7,
            FILE_IO_ERROR = -8
        }
        /// <summary>
        /// Set by the DownloadFile and SyncFile overloads that take a callback, and never cleared
        /// anywhere in this class. A later download or sync on the same instance through an
        /// overload without a callback therefore still consults the callback stored last.
        /// </summary>
        private CancelDelegateType m_Cancel;
        /// <summary>
        /// Upper bound on the file bytes carried in each upload message. The per-message header
        /// bytes are added on top of this bound, so the actual message is slightly larger than the
        /// block.
        /// </summary>
        private const int MAX_BLOCK_SIZE = 61440;
        /// <summary>
        /// Number of bytes SyncFile overlaps between the local file's tail and the remote data to
        /// prove the two line up before appending. GetNTPOffset also uses it as its attempt count.
        /// </summary>
        private const int SYNC_VERIFY_SIZE = 10;
        /// <summary>
        /// Static, so one value serves every instance. The log-file size, download and sync paths
        /// use the newer commands only when it is 52 or more. Its starting value of 51 therefore
        /// selects the older commands until GetSysConfigVer reads and stores a newer version from a
        /// monitor.
        /// </summary>
        private static int m_SysConfigVer = 51;
        /// <summary>
        /// Succeeds when a connection can be opened. It sends no command and disconnects as soon as
        /// the connection is made.
        /// </summary>
        public ReturnCodes TestConnect(string monid)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            g3c.Disconnect();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Opens a connection just for this query. On a connect failure it clears currsiteid; when
        /// the later write or read fails, currsiteid keeps whatever value the caller passed in.
        /// </summary>
        public ReturnCodes GetCurrSiteID(string monid, ref string currsiteid)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                currsiteid = "";
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = GetCurrSiteID(g3c, ref currsiteid);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// The request has no payload. The reply is read into the same message object and decoded
        /// as the extended site id record, whose siteid field becomes the result.
        /// </summary>
        public ReturnCodes GetCurrSiteID(G3Client g3c, ref string currsiteid)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_CURRSITEID, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }
            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_EXTSITEID curr = writemsg.GetObject<MSG_EXTSITEID>();
            currsiteid = curr.siteid;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// On a connect failure sitelist is left exactly as the caller passed it.
        /// </summary>
        public ReturnCodes GetSiteList(string monid, ref string[] sitelist)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = GetSiteList(g3c, ref sitelist);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Asks for the names of all sites stored on the monitor in one reply; no paging is
        /// involved.
        /// </summary>
        public ReturnCodes GetSiteList(G3Client g3c, ref string[] sitelist)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_SITELIST, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            // An empty reply leaves sitelist as the caller passed it, rather than replacing it
            // with an empty array.
            if (writemsg.GetSz() > 0)
            {
                // Each site id fills a fixed 50-byte slot. A 120-byte reply therefore gives 120 /
                // 50 = 2 names, and the 20 leftover bytes are ignored.
                int num = writemsg.GetSz() / 50;
                sitelist = new string[num];
                if (num > 0)
                {
                    byte[] data = writemsg.GetData();
                    int offs = 0;
                    for (int i = 0; i < num; i++)
                    {
                        // Decodes with the system's default code page and keeps the whole 50-byte
                        // slot, so any zero padding after the name stays inside the returned
                        // string.
                        sitelist[i] = System.Text.Encoding.Default.GetString(data, offs, 50);
                        offs += 50;
                    }
                }
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Opens its own connection for the listing and disconnects afterwards whatever the result.
        /// On a connect failure filelist is not touched.
        /// </summary>
        public ReturnCodes GetFileList(string monid, string siteid, ref List<string> filelist)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = GetFileList(g3c, siteid, ref filelist);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Pages through the monitor's file list for one site. Names are appended to the caller's
        /// list without clearing it first, so repeated calls with the same list accumulate entries.
        /// </summary>
        public ReturnCodes GetFileList(G3Client g3c, string siteid, ref List<string> filelist)
        {
            MSG_GET_FILELIST GetList;
            // Index 0 asks for the first page. Each later request carries the index returned in
            // the previous reply.
            GetList.idx = 0;
            GetList.siteid = siteid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_FILELIST, GetList);
            ReturnCodes retc = ReturnCodes.OK;

            for (; ; )
            {
                if (g3c.WriteMsg(writemsg) < 0)
                {
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }

                EPAMsg readmsg = new EPAMsg();
                if (g3c.ReadMsg(readmsg) < 0)
                {
                    retc = ReturnCodes.READ_FAILED;
                    break;
                }
                // A 2-byte reply carries no names at all and ends the listing with the current
                // result.
                if (readmsg.GetSz() == 2)
                {
                    break;
                }

                MSG_GET_FILELIST_RESP filelistmsg = readmsg.GetObject<MSG_GET_FILELIST_RESP>();
                // Names arrive as 20-byte entries after 2 other bytes, so a 102-byte reply yields
                // (102 - 2) / 20 = 5 names.
                int cnt = (readmsg.GetSz() - 2) / 20;
                for (int i = 0; i < cnt; i++)
                {
                    filelist.Add(filelistmsg.fname[i].ftxt);
                }
                // A returned index of 0 marks the last page, and its names have already been added
                // above.
                if (filelistmsg.idx == 0)
                {
                    break;
                }
                // The same request object is refilled with the new index and sent again on the
                // next pass.
                GetList.idx = filelistmsg.idx;
                writemsg.SetData(GetList);
            }
            return retc;
        }

        /// <summary>
        /// Asks for the remote size of one log file. Both the command and the reply layout follow
        /// m_SysConfigVer, so SyncFile gets the size in the same form as the data command it sends
        /// afterwards.
        /// </summary>
        public ReturnCodes GetLogFileSize(G3Client g3c, string siteid, string fname, ref long fsize)
        {
            MSG_GET_LOG_FILE_SIZE fsizemsg;
            fsizemsg.siteid = siteid;
            fsizemsg.fname = fname;
            EPAMsg writemsg;
            // Version 52 or later selects the SIZE2 command, which is answered with an
            // MSG_FILE_SIZE2 record; older versions get the original pair.
            bool newdlcmd = (m_SysConfigVer >= 52 ? true : false);
            if (newdlcmd)
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGFILE_SIZE2, fsizemsg);
            }
            else
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGFILE_SIZE, fsizemsg);
            }
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            // The reply must be decoded with the record that matches the command sent, so the same
            // flag chooses the record type here.
            if (newdlcmd)
            {
                MSG_FILE_SIZE2 fsizeresp = writemsg.GetObject<MSG_FILE_SIZE2>();
                fsize = fsizeresp.fsize;
            }
            else
            {
                MSG_FILE_SIZE fsizeresp = writemsg.GetObject<MSG_FILE_SIZE>();
                fsize = fsizeresp.fsize;
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Stores the callback in m_Cancel before downloading. The stored callback stays in force
        /// for later calls on this instance.
        /// </summary>
        public ReturnCodes DownloadFile(G3Client g3c, string siteid, string fname, string dstpath, CancelDelegateType cancelfunc)
        {
            m_Cancel = cancelfunc;
            return DownloadFile(g3c, siteid, fname, dstpath);
        }
        /// <summary>
        /// Writes the whole remote file to dstfname inside dstpath, truncating any existing file.
        /// It requests pages starting at offset 0 and follows each reply's next index until that
        /// index is 0. A negative index means the monitor could not find the file.
        /// </summary>
        public ReturnCodes DownloadFile(G3Client g3c, string siteid, string fname, string dstpath, string dstfname)
        {
            string filepath = dstpath;
            // A trailing backslash is added so the folder used for the containment check and the
            // joined path agree; C:\logs becomes C:\logs\ before the name is appended.
            if (!filepath.EndsWith("\\"))
            {
                filepath += "\\";
            }
            string folder = filepath;
            filepath += dstfname;
            // Rejects names that resolve outside the folder, such as ..\x.dat, before any file is
            // created or truncated.
            if (!IsWithinFolder(folder, filepath))
            {
                return ReturnCodes.FILE_ACCESS_FAILED;
            }
            Stream fileout = null;
            // FileMode.Create truncates an existing file, so a partly synced copy is rebuilt from
            // its first byte.
            fileout = Utils.MyFileOpen(filepath, FileMode.Create, FileAccess.Write, FileShare.Write);
            if (fileout == null)
            {
                return ReturnCodes.FILE_ACCESS_FAILED;
            }
            BinaryWriter writer = new BinaryWriter(fileout);

            MSG_GET_LOGDATAFILE GetRequest;
            MSG_GET_LOGDATAFILE2 GetRequest2;
            // Both request forms are filled so the loop can send whichever one the version flag
            // picks. The old form holds the index as an int and the new form as a long.
            GetRequest2.siteid = GetRequest.siteid = siteid;
            GetRequest2.fname = GetRequest.fname = fname;
            GetRequest2.idx = GetRequest.idx = 0;
            EPAMsg writemsg;
            // Read once per call, so a version change made during the transfer does not switch
            // commands in the middle of a file.
            bool newdlcmd = (m_SysConfigVer >= 52 ? true : false);
            if (newdlcmd)
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGFILEDATA2, GetRequest2);
            }
            else
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGFILEDATA, GetRequest);
            }
            // One reply object is reused for every page of the transfer.
            EPAMsg readmsg = new EPAMsg();
            ReturnCodes retc = ReturnCodes.OK;

            for (; ; )
            {
                if (g3c.WriteMsg(writemsg) < 0)
                {
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }

                if (g3c.ReadMsg(readmsg) < 0)
                {
                    retc = ReturnCodes.READ_FAILED;
                    break;
                }

                // Each reply's leading 8 bytes (new command) or 4 bytes (old command) are skipped
                // and the rest is appended. A 4100-byte old-style reply therefore adds 4096 bytes
                // to the file.
                byte[] data = readmsg.GetData();
                try
                {
                    if (newdlcmd)
                    {
                        writer.Write(data, 8, data.Length - 8);
                    }
                    else
                    {
                        writer.Write(data, 4, data.Length - 4);
                    }
                }
                catch (IOException e)
                {
                    Console.WriteLine(e);
                    retc = ReturnCodes.FILE_IO_ERROR;
                    break;
                }
                // The next index is read after the data is written, so the payload of every reply
                // reaches the file, including the reply that carries a 0 or negative index.
                long NewIndex = 0;
                if (newdlcmd)
                {
                    NewIndex = readmsg.GetObject<MSG_GET_LOGFILERESP2>().idx;
                }
                else
                {
                    NewIndex = readmsg.GetObject<MSG_GET_LOGFILERESP>().idx;
                }
                // A negative index ends with FILE_NOT_FOUND, 0 ends successfully, and any other
                // value is the offset to request next.
                if (NewIndex < 0)
                {
                    retc = ReturnCodes.FILE_NOT_FOUND;
                    break;
                }
                if (NewIndex == 0)
                {
                    break;
                }
                // The old request carries the index as an int, so it is narrowed here. The new
                // request keeps the full long value.
                if (newdlcmd)
                {
                    GetRequest2.idx = NewIndex;
                    writemsg.SetData(GetRequest2);
                }
                else
                {
                    GetRequest.idx = (int)NewIndex;
                    writemsg.SetData(GetRequest);
                }
                // The callback is asked only when a further page is due, never after the final
                // one. It receives the offset about to be requested, which a caller can compare
                // with the file size for progress.
                if (m_Cancel != null)
                {
                    if (m_Cancel((long)NewIndex))
                    {
                        retc = ReturnCodes.CANCELED;
                        break;
                    }
                }
            }
            // Writer and stream are closed on every exit from the loop. A failed or canceled
            // download therefore leaves the bytes received so far in the file.
            writer.Close();
            fileout.Close();
            return retc;
        }
        /// <summary>
        /// Connects, downloads fname under its own name into dstpath, and disconnects.
        /// </summary>
        public ReturnCodes DownloadFile(string monid, string siteid, string fname, string dstpath)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = DownloadFile(g3c, siteid, fname, dstpath);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Keeps the remote file name as the local name.
        /// </summary>
        public ReturnCodes DownloadFile(G3Client g3c, string siteid, string fname, string dstpath)
        {
            return DownloadFile(g3c, siteid, fname, dstpath, fname);
        }
        /// <summary>
        /// Checks whether a local copy still matches the start of the remote file. It fetches the
        /// first page into a temporary X_ file beside it, compares up to validatesz leading bytes
        /// and deletes the temporary file. The comparison result goes to validstat, while the
        /// return code reports only transport and file errors.
        /// </summary>
        public ReturnCodes ValidateSync(G3Client g3c, string siteid, string fname, string dstpath, int validatesz, ref int validstat)
        {
            // Starts as SYNC_BAD so any early failure return leaves a status that is not OK.
            validstat = (int)Utils.SYNC_BAD;
            string fpath = dstpath;
            if (!fpath.EndsWith("\\"))
            {
                fpath += "\\";
            }
            string folder = fpath;
            fpath = fpath + fname;
            // Both the local file and the temporary X_ file must resolve inside the folder before
            // anything is opened.
            if (!IsWithinFolder(folder, fpath) || !IsWithinFolder(folder, folder + "X_" + fname))
            {
                return ReturnCodes.FILE_ACCESS_FAILED;
            }
            // A missing local file is reported as a status, not as an error: validstat becomes
            // FILE_MISSING and the method returns ReturnCodes.OK.
            if (!File.Exists(fpath))
            {
                validstat = (int)Utils.FILE_MISSING;
                return ReturnCodes.OK;
            }
            Stream fsfile = null;
            fsfile = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (fsfile == null)
            {
                return ReturnCodes.FILE_ACCESS_FAILED;
            }
            BinaryReader inpfile = new BinaryReader(fsfile);
            // The temporary copy is named X_ followed by fname in the same folder and is created
            // fresh each time, replacing any earlier one.
            string freshfpath = dstpath;
            if (!freshfpath.EndsWith("\\"))
            {
                freshfpath += "\\";
            }
            freshfpath = freshfpath + "X_" + fname;
            Stream fsfreshfile = null;
            BinaryWriter freshfile;
            try
            {
                fsfreshfile = Utils.MyFileOpen(freshfpath, FileMode.Create, FileAccess.Write, FileShare.Write);
                if (fsfreshfile == null)
                {
                    return ReturnCodes.FILE_OPEN_FAILED;
                }
                freshfile = new BinaryWriter(fsfreshfile);
            }
            catch (Exception e)
            {
                fsfile.Close();
                MessageBox.Show("Unable to Open file: " + freshfpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }
            MSG_GET_LOGDATAFILE GetRequest;
            GetRequest.siteid = siteid;
            GetRequest.fname = fname;
            GetRequest.idx = 0;
            // Only the first page is fetched, always with the older command at offset 0, whatever
            // m_SysConfigVer holds. Its data therefore starts after a 4-byte prefix.
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGFILEDATA, GetRequest);
            EPAMsg readmsg = new EPAMsg();
            if (g3c.WriteMsg(writemsg) < 0)
            {
                inpfile.Close();
                freshfile.Close();
                return ReturnCodes.WRITE_FAILED;
            }
            if (g3c.ReadMsg(readmsg) < 0)
            {
                inpfile.Close();
                freshfile.Close();
                return ReturnCodes.READ_FAILED;
            }

            MSG_GET_LOGFILERESP getresp = readmsg.GetObject<MSG_GET_LOGFILERESP>();
            byte[] data = readmsg.GetData();
            // The page is written before its index is checked, and only the sign of the index
            // decides FILE_NOT_FOUND.
            freshfile.Write(data, 4, data.Length - 4);
            if (getresp.idx < 0)
            {
                inpfile.Close();
                freshfile.Close();
                return ReturnCodes.FILE_NOT_FOUND;
            }
            // The writer is closed and the file reopened for reading, so the comparison sees
            // exactly what was written.
            freshfile.Close();
            fsfreshfile.Close();
            BinaryReader freshreader;
            try
            {
                fsfreshfile = Utils.MyFileOpen(freshfpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fsfreshfile == null)
                {
                    return ReturnCodes.FILE_OPEN_FAILED;
                }
                freshreader = new BinaryReader(fsfreshfile);
            }
            catch (Exception e)
            {
                fsfile.Close();
                MessageBox.Show("Unable to Open file: " + freshfpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }

            // Compares at most validatesz bytes and never runs past the end of either file. With
            // validatesz 100, a 60-byte local file and a 4096-byte fetched page, 60 bytes are
            // compared.
            long vlen = validatesz;
            if (vlen > fsfile.Length)
            {
                vlen = fsfile.Length;
            }
            if (vlen > fsfreshfile.Length)
            {
                vlen = fsfreshfile.Length;
            }

            // Set to OK before the loop, so when either file is empty no bytes are compared and
            // the result stays SYNC_OK.
            validstat = Utils.SYNC_OK;
            for (int i = 0; i < vlen; i++)
            {
                if (inpfile.ReadByte() != freshreader.ReadByte())
                {
                    validstat = Utils.SYNC_BAD;
                    break;
                }
            }
            inpfile.Close();
            fsfile.Close();
            freshreader.Close();
            fsfreshfile.Close();
            // The temporary copy is removed only on this path, after all four readers and streams
            // are closed.
            System.IO.File.Delete(freshfpath);
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Stores the callback and syncs into a local file with the same name as the remote one.
        /// </summary>
        public ReturnCodes SyncFile(G3Client g3c, string siteid, string fname, string dstpath, CancelDelegateType cancelfunc)
        {
            m_Cancel = cancelfunc;
            return SyncFile(g3c, siteid, fname, dstpath, fname);
        }
        /// <summary>
        /// Brings a local copy up to date by appending only new data. When the local file has at
        /// least 10 bytes and is no longer than the remote one, it requests data from 10 bytes
        /// before the local end, checks those bytes against the local tail and appends the rest. A
        /// mismatch, a short or missing local file, or a smaller remote file falls back to a full
        /// DownloadFile.
        /// </summary>
        public ReturnCodes SyncFile(G3Client g3c, string siteid, string fname, string dstpath, string dstfname)
        {
            long fsize = 0; ;
            // The remote size is fetched first; a failure here returns before any local file is
            // opened or created.
            ReturnCodes retc = GetLogFileSize(g3c, siteid, fname, ref fsize);
            if (retc != ReturnCodes.OK)
            {
                return retc;
            }

            string filepath = dstpath;
            if (!filepath.EndsWith("\\"))
            {
                filepath += "\\";
            }
            string folder = filepath;
            filepath += dstfname;
            if (!IsWithinFolder(folder, filepath))
            {
                return ReturnCodes.FILE_ACCESS_FAILED;
            }
            bool forceoverwrite = false;
            // A file that does not exist yet cannot be extended, so it always takes the full
            // download path.
            if (!File.Exists(filepath))
            {
                forceoverwrite = true;
            }
            Stream fileappend = null;
            BinaryWriter writer;
            try
            {
                // OpenOrCreate with ReadWrite keeps the existing content and allows the tail to be
                // read back for the overlap check.
                fileappend = Utils.MyFileOpen(filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                if (fileappend == null)
                {
                    return ReturnCodes.FILE_ACCESS_FAILED;
                }
                writer = new BinaryWriter(fileappend);
                // Positions the stream at the end so appended data follows the existing bytes.
                fileappend.Seek(0, SeekOrigin.End);
            }
            catch (Exception e)
            {
                fileappend.Close();
                MessageBox.Show("Unable to Open file: " + filepath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }
            // With fewer than SYNC_VERIFY_SIZE bytes there is no complete tail to check the
            // overlap against.
            if (fileappend.Length < SYNC_VERIFY_SIZE)
            {
                forceoverwrite = true;
            }
            retc = ReturnCodes.OK;
            // A remote file smaller than the local one cannot be a continuation of it, so that
            // case goes to the full download set in the else branch.
            if (!forceoverwrite && (fsize >= fileappend.Length))
            {
                MSG_GET_LOGDATAFILE GetRequest;
                MSG_GET_LOGDATAFILE2 GetRequest2;
                GetRequest2.siteid = GetRequest.siteid = siteid;
                GetRequest2.fname = GetRequest.fname = fname;
                // Starts 10 bytes before the local end, so the first reply repeats the last 10
                // local bytes: a 5000-byte local file requests from offset 4990.
                GetRequest2.idx = fileappend.Length - SYNC_VERIFY_SIZE;
                GetRequest.idx = (int)(fileappend.Length - SYNC_VERIFY_SIZE);
                EPAMsg writemsg;
                bool newdlcmd = (m_SysConfigVer >= 52 ? true : false);
                if (newdlcmd)
                {
                    writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGFILEDATA2, GetRequest2);
                }
                else
                {
                    writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGFILEDATA, GetRequest);
                }
                EPAMsg readmsg = new EPAMsg();
                bool firstmsg = true;

                for (; ; )
                {
                    if (g3c.WriteMsg(writemsg) < 0)
                    {
                        retc = ReturnCodes.WRITE_FAILED;
                        break;
                    }
                    if (g3c.ReadMsg(readmsg) < 0)
                    {
                        retc = ReturnCodes.READ_FAILED;
                        break;
                    }

                    long NewIndex = 0;
                    byte[] data;
                    if (newdlcmd)
                    {
                        NewIndex = readmsg.GetObject<MSG_GET_LOGFILERESP2>().idx;
                        data = readmsg.GetData();
                    }
                    else
                    {
                        NewIndex = readmsg.GetObject<MSG_GET_LOGFILERESP>().idx;
                        data = readmsg.GetData();
                    }
                    // Payload starts after the 4-byte (old) or 8-byte (new) leading field of each
                    // reply. startidx is reset on every page because the overlap check below moves
                    // it.
                    int startidx = 4;
                    if (newdlcmd)
                    {
                        startidx = 8;
                    }
                    if (firstmsg)
                    {
                        // Reads through the same stream the writer uses. Closing this reader would
                        // also close fileappend, which the writer still needs.
                        BinaryReader inpfil = new BinaryReader(fileappend);

                        try
                        {
                            // Seeking 10 bytes back and then reading 10 bytes leaves the position
                            // at the end again, so later writes still append. The -10 offset has
                            // to stay equal to SYNC_VERIFY_SIZE.
                            fileappend.Seek(-10, SeekOrigin.End);
                            for (int i = 0; i < SYNC_VERIFY_SIZE; i++)
                            {
                                byte v = inpfil.ReadByte();
                                // Each local byte is compared with the next reply byte, and
                                // startidx advances with them. On a full match it ends 10 bytes
                                // further on, at 14 or 18, so the overlapping bytes are not
                                // written twice.
                                if (v != data[startidx])
                                {
                                    forceoverwrite = true;
                                    break;
                                }
                                startidx++;
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            retc = ReturnCodes.READ_FAILED;
                            break;
                        }
                        // The check runs only on the first page. Once it passes, later pages are
                        // appended without it.
                        if (!forceoverwrite)
                        {
                            firstmsg = false;
                        }
                    }
                    // A mismatch stops the paged append; the full download after the loop then
                    // replaces the whole file.
                    if (forceoverwrite)
                    {
                        break;
                    }
                    try
                    {
                        // Writes from startidx onward. On the first page that skips the leading
                        // field and the overlap, and on later pages only the leading field.
                        writer.Write(data, startidx, data.Length - startidx);
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine(e);
                        retc = ReturnCodes.FILE_IO_ERROR;
                        break;
                    }

                    // Same ending rules as DownloadFile: negative is FILE_NOT_FOUND and 0 is a
                    // normal end.
                    if (NewIndex < 0)
                    {
                        retc = ReturnCodes.FILE_NOT_FOUND;
                        break;
                    }
                    if (NewIndex == 0)
                    {
                        break;
                    }
                    if (newdlcmd)
                    {
                        GetRequest2.idx = NewIndex;
                        writemsg.SetData(GetRequest2);
                    }
                    else
                    {
                        GetRequest.idx = (int)NewIndex;
                        writemsg.SetData(GetRequest);
                    }
                    // As in DownloadFile, the callback sees the next offset and can stop the sync
                    // with CANCELED.
                    if (m_Cancel != null)
                    {
                        if (m_Cancel((long)NewIndex))
                        {
                            retc = ReturnCodes.CANCELED;
                            break;
                        }
                    }
                }
            }
            else
            {
                forceoverwrite = true;
            }
            // The file is closed before any full download so that DownloadFile can reopen and
            // truncate it with FileMode.Create.
            writer.Close();
            fileappend.Close();
            if (forceoverwrite)
            {
                // The full download writes to dstpath\dstfname, the same local file checked above.
                return DownloadFile(g3c, siteid, fname, dstpath, dstfname);
            }
            return retc;
        }
        /// <summary>
        /// Sends a local file to the monitor under a site id and file name, in blocks of at most
        /// MAX_BLOCK_SIZE bytes. Each block carries a 70-byte header: the 50-byte site id followed
        /// by the 20-byte file name. Blocks carry no offset, so they go strictly in file order, and
        /// the first failure stops the upload.
        /// </summary>
        public ReturnCodes UploadFile(G3Client g3c, string siteid, string srcfpath, string dstfname, bool overwrite)
        {
            Stream fileout = null;
            BinaryReader fromfile;
            try
            {
                fileout = Utils.MyFileOpen(srcfpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fileout == null)
                {
                    return ReturnCodes.FILE_OPEN_FAILED;
                }
                fromfile = new BinaryReader(fileout);
            }
            catch (Exception e)
            {
                fileout.Close();
                MessageBox.Show("Unable to Open file: " + srcfpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }
            ReturnCodes retc = ReturnCodes.OK;
            int offs = 0;
            // The file length is taken as an int, and the loop ends once offs reaches it. An empty
            // file still sends one block that holds only the header.
            int tsz = (int)fileout.Length;
            for (; ; )
            {
                // The remaining byte count is capped at the block limit, so a 150000-byte file
                // goes out as blocks of 61440, 61440 and 27120 bytes.
                int nsz = tsz - offs;
                if (nsz > MAX_BLOCK_SIZE)
                {
                    nsz = MAX_BLOCK_SIZE;
                }
                byte[] msgbuff = new byte[nsz + 70];
                int idx = 0;
                // The site id is copied one char per byte, truncated at 50 characters and
                // zero-padded. Only the low 8 bits of each char are kept.
                for (int i = 0; i < 50; i++)
                {
                    if (i < siteid.Length)
                    {
                        msgbuff[idx] = (byte)siteid[i];
                    }
                    else
                    {
                        msgbuff[idx] = 0;
                    }
                    idx++;
                }
                // The destination name gets a 20-byte zero-padded slot in the same way, so longer
                // names are cut off.
                for (int i = 0; i < 20; i++)
                {
                    if (i < dstfname.Length)
                    {
                        msgbuff[idx] = (byte)dstfname[i];
                    }
                    else
                    {
                        msgbuff[idx] = 0;
                    }
                    idx++;
                }
                // File bytes follow the header, starting at offset 70.
                fromfile.Read(msgbuff, idx, nsz);
                EPAMsg writemsg = new EPAMsg();
                writemsg.SetCmd(EPAMsg.EPA_WRITE_LOGFILE);
                writemsg.SetData(msgbuff);
                EPAMsg readmsg = new EPAMsg();
                if (g3c.WriteMsg(writemsg) < 0)
                {
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }
                if (g3c.ReadMsg(readmsg) < 0)
                {
                    retc = ReturnCodes.READ_FAILED;
                    break;
                }
                // A negative status in the reply counts as a failed write even though the
                // transport itself succeeded.
                if (readmsg.GetObject<MSG_WRITE_LOGFILE_RESP>().stat < 0)
                {
                    Console.WriteLine("G3Commands::WriteLogFile returned a bad status.");
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }
                offs += nsz;
                if (offs >= tsz)
                {
                    break;
                }
            }
            fromfile.Close();
            fileout.Close();
            return retc;
        }
        /// <summary>
        /// Sends a local file to a full destination path on the monitor. Each block has a 132-byte
        /// header: a 4-byte flag, then the path in a 128-byte zero-padded slot.
        /// </summary>
        public ReturnCodes UploadFile2(G3Client g3c, string srcfpath, string dstfpath)
        {
            Stream fileout = null;
            BinaryReader fromfile;
            try
            {
                fileout = Utils.MyFileOpen(srcfpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fileout == null)
                {
                    return ReturnCodes.FILE_OPEN_FAILED;
                }
                fromfile = new BinaryReader(fileout);
            }
            catch (Exception e)
            {
                fileout.Close();
                MessageBox.Show("Unable to Open file: " + srcfpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }
            ReturnCodes retc = ReturnCodes.OK;
            int offs = 0;
            int tsz = (int)fileout.Length;
            int isFirst = 0;
            for (; ; )
            {
                int nsz = tsz - offs;
                if (nsz > MAX_BLOCK_SIZE)
                {
                    nsz = MAX_BLOCK_SIZE;
                }
                byte[] msgbuff = new byte[nsz + 132];
                int idx = 0;
                // The flag is 0 on the first block and 1 on every later block, because isFirst is
                // set to 1 right after the first header is built.
                msgbuff[0] = (byte)isFirst;
                msgbuff[1] = 0;
                msgbuff[2] = 0;
                msgbuff[3] = 0;
                idx = 4;
                isFirst = 1;
                // Paths longer than 128 characters are cut off, and each char keeps only its low 8
                // bits.
                for (int i = 0; i < 128; i++)
                {
                    if (i < dstfpath.Length)
                    {
                        msgbuff[idx] = (byte)dstfpath[i];
                    }
                    else
                    {
                        msgbuff[idx] = 0;
                    }
                    idx++;
                }
                fromfile.Read(msgbuff, idx, nsz);
                EPAMsg writemsg = new EPAMsg();
                writemsg.SetCmd(EPAMsg.EPA_WRITE_LOGFILE2);
                writemsg.SetData(msgbuff);
                EPAMsg readmsg = new EPAMsg();
                if (g3c.WriteMsg(writemsg) < 0)
                {
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }
                if (g3c.ReadMsg(readmsg) < 0)
                {
                    retc = ReturnCodes.READ_FAILED;
                    break;
                }
                if (readmsg.GetObject<MSG_WRITE_LOGFILE_RESP>().stat < 0)
                {
                    Console.WriteLine("G3Commands::UploadFile2 returned a bad status.");
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }
                offs += nsz;
                if (offs >= tsz)
                {
                    break;
                }
            }
            fromfile.Close();
            fileout.Close();
            return retc;
        }
        /// <summary>
        /// Sends a snapshot file in blocks, each with a 24-byte header: a 4-byte flag followed by a
        /// 20-byte name.
        /// </summary>
        public ReturnCodes UploadSnapshotFile(G3Client g3c, string fpath, string fname)
        {
            Stream fileout = null;
            BinaryReader fromfile;
            try
            {
                fileout = Utils.MyFileOpen(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fileout == null)
                {
                    return ReturnCodes.FILE_OPEN_FAILED;
                }
                fromfile = new BinaryReader(fileout);
            }
            catch (Exception e)
            {
                fileout.Close();
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }
            ReturnCodes retc = ReturnCodes.OK;
            int offs = 0;
            int tsz = (int)fileout.Length;
            for (; ; )
            {
                int nsz = tsz - offs;
                // firstset is 1 only when the remaining bytes fit in this block, so it marks the
                // block that completes the file. A 100000-byte file goes out as 61440 bytes with
                // flag 0, then 38560 bytes with flag 1.
                int firstset = 1;
                if (nsz > MAX_BLOCK_SIZE)
                {
                    nsz = MAX_BLOCK_SIZE;
                    firstset = 0;
                }
                byte[] msgbuff = new byte[nsz + 24];
                int idx = 0;
                msgbuff[0] = (byte)firstset;
                msgbuff[1] = 0;;
                msgbuff[2] = 0;
                msgbuff[3] = 0;
                idx = 4;
                for (int i = 0; i < 20; i++)
                {
                    if (i < fname.Length)
                    {
                        msgbuff[idx] = (byte)fname[i];
                    }
                    else
                    {
                        msgbuff[idx] = 0;
                    }
                    idx++;
                }
                fromfile.Read(msgbuff, idx, nsz);
                EPAMsg writemsg = new EPAMsg();
                writemsg.SetCmd(EPAMsg.EPA_WRITE_SNAPSHOT_FILE);
                writemsg.SetData(msgbuff);
                EPAMsg readmsg = new EPAMsg();
                if (g3c.WriteMsg(writemsg) < 0)
                {
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }
                if (g3c.ReadMsg(readmsg) < 0)
                {
                    retc = ReturnCodes.READ_FAILED;
                    break;
                }
                if (readmsg.GetObject<MSG_WRITE_LOGFILE_RESP>().stat < 0)
                {
                    Console.WriteLine("G3Commands::UploadFile2 returned a bad status.");
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }
                offs += nsz;
                // The loop ends after the block flagged 1, rather than by comparing offs with the
                // file length.
                if (firstset != 0)
                {
                    break;
                }
            }
            fromfile.Close();
            fileout.Close();
            return retc;
        }

        /// <summary>
        /// The request message is reused to receive the sample state reply.
        /// </summary>
        public ReturnCodes GetSampleState(G3Client g3c, ref ushort sampstate)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GET_SAMPLE_STATE, null);
            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_GET_SAMPLE_STATE sampstat = readmsg.GetObject<MSG_GET_SAMPLE_STATE>();
            sampstate = sampstat.samplestate;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Opens its own connection, reads the sample state and disconnects. On a connect failure
        /// sampstate is left unchanged.
        /// </summary>
        public ReturnCodes GetSampleState(string monid, ref ushort sampstate)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = GetSampleState(g3c, ref sampstate);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Returns both the swell state and a time value, read from one reply record.
        /// </summary>
        public ReturnCodes GetSwellState(G3Client g3c, ref int swellstate, ref int secs)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GET_SWELL_STATE, null);
            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_GET_SWELL_STATE swellst = readmsg.GetObject<MSG_GET_SWELL_STATE>();
            swellstate = swellst.state;
            secs = swellst.time;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the new state and duration. The reply is decoded with the snapshot reply layout,
        /// which gives a status, an event id and a time_t that is converted to DateTime.
        /// </summary>
        public ReturnCodes SetSwellState(G3Client g3c, int swellstate, int duration, ref int retstat, ref uint evid, ref DateTime dt)
        {
            MSG_SET_SWELL_STATE swellst;
            swellst.state = swellstate;
            swellst.duration = duration;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_SWELL_STATE, swellst);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            // Each GetObject call decodes the reply again; all three calls read the same buffer.
            retstat = writemsg.GetObject<MSG_TAKE_SNAPSHOT_RESP>().retstat;
            evid = writemsg.GetObject<MSG_TAKE_SNAPSHOT_RESP>().evid;
            UInt32 ntime = writemsg.GetObject<MSG_TAKE_SNAPSHOT_RESP>().dt;
            dt = Utils.Time_T2DateTime(ntime);
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Sends the new sample state. The reply is read but not examined, so only transport
        /// failures are reported.
        /// </summary>
        public ReturnCodes SetSampleState(G3Client g3c, ushort sampstate)
        {
            MSG_ENABLE_SAMPLE samplestate;
            samplestate.samplestate = sampstate;
            EPAMsg readmsg = new EPAMsg(2102, samplestate);
            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// The reply is a single Int32 holding the system type.
        /// </summary>
        public ReturnCodes GetSysType(G3Client g3c, ref int systype)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_SYSTYPE, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            systype = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Wraps SetSampleState in a connection of its own.
        /// </summary>
        public ReturnCodes SetSampleState(string monid, ushort sampstate)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = SetSampleState(g3c, sampstate);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Codes not listed give an empty string. The three aliases of 0 all map to OK.
        /// </summary>
        public static string GetErrString(ReturnCodes retc)
        {
            switch (retc)
            {
                case ReturnCodes.OK:
                    return "OK";
                case ReturnCodes.CONNECT_FAILED:
                    return "Connect Failed";
                case ReturnCodes.WRITE_FAILED:
                    return "Write Failed";
                case ReturnCodes.READ_FAILED:
                    return "Read Failed";
                case ReturnCodes.FILE_OPEN_FAILED:
                    return "Unable to open file";
                case ReturnCodes.FILE_ACCESS_FAILED:
                    return "File access denied";
                case ReturnCodes.CANCELED:
                    return "Canceled";
                case ReturnCodes.FILE_NOT_FOUND:
                    return "File Not Found";
                case ReturnCodes.FILE_IO_ERROR:
                    return "File I/O Error";
                default:
                    break;
            }
            return "";

        }
        /// <summary>
        /// Opens a connection, reads the revisions and disconnects. On a connect failure revslist
        /// is left as passed.
        /// </summary>
        public ReturnCodes GetRevs(string monid, ref string[] revslist)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = GetRevs(g3c, ref revslist);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Always returns a new five-entry array: g3monrev, dsprev, fpgarev, fpga2rev, then palrev,
        /// in that fixed order.
        /// </summary>
        public ReturnCodes GetRevs(G3Client g3c, ref string[] revslist)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_REVS, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_GET_REVS revmsg = writemsg.GetObject<MSG_GET_REVS>();
            revslist = new string[5];
            revslist[0] = revmsg.g3monrev;
            revslist[1] = revmsg.dsprev;
            revslist[2] = revmsg.fpgarev;
            revslist[3] = revmsg.fpga2rev;
            revslist[4] = revmsg.palrev;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Connection-owning form of the text clock reader.
        /// </summary>
        public ReturnCodes GetTime(string monid, ref string[] timelist)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = GetTime(g3c, ref timelist);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Formats the monitor clock and the DSP clock as text, each built from a time_t plus a
        /// separate millisecond part.
        /// </summary>
        public ReturnCodes GetTime(G3Client g3c, ref string[] timelist)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_TIME, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            timelist = new string[2];
            MSG_GET_TIME curr = writemsg.GetObject<MSG_GET_TIME>();
            DateTime st = Utils.Time_T2DateTime(curr.montime);
            // The milliseconds are added before formatting, so a montimemillis of 250 shows up as
            // .250 in the seconds field.
            st = st.AddMilliseconds(curr.montimemillis);
            timelist[0] = st.ToString("MM/dd/yy HH:mm:ss.fff");
            st = Utils.Time_T2DateTime(curr.dsptime);
            st = st.AddMilliseconds(curr.dsptimemillis);
            timelist[1] = st.ToString("MM/dd/yy HH:mm:ss.fff");
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Returns the raw time record without any conversion, for callers that need the separate
        /// fields.
        /// </summary>
        public ReturnCodes GetTime(G3Client g3c, ref MSG_GET_TIME dts)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_TIME, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            dts = writemsg.GetObject<MSG_GET_TIME>();
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Opens a connection, sets the time and disconnects.
        /// </summary>
        public ReturnCodes SetTime(string monid, UInt64 tme, TimeZoneInformation tzi, int millis)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = SetTime(g3c, tme, tzi, millis);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Packs seconds, time zone and milliseconds into one set request. The reply is read only
        /// to confirm that the exchange completed.
        /// </summary>
        public ReturnCodes SetTime(G3Client g3c, UInt64 tme, TimeZoneInformation tzi, int millis)
        {

            MSG_SET_TIME curr;

            curr.tme = tme;
            curr.tz = tzi;
            curr.millis = millis;

            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_TIME, curr);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }


        /// <summary>
        /// Opens a connection, reads the time zone and disconnects.
        /// </summary>
        public ReturnCodes GetTimeZone(string monid, ref TimeZoneInformation tzi)
        {
            G3Client g3c = new G3Client(monid);
            if (g3c.Connect() < 0)
            {
                return ReturnCodes.CONNECT_FAILED;
            }
            ReturnCodes retc = GetTimeZone(g3c, ref tzi);
            g3c.Disconnect();
            return retc;
        }
        /// <summary>
        /// Decodes the whole reply as a TimeZoneInformation record.
        /// </summary>
        public ReturnCodes GetTimeZone(G3Client g3c, ref TimeZoneInformation tzi)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_TIMEZONE, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            tzi = writemsg.GetObject<TimeZoneInformation>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Passes mode through unchanged and returns the monitor's status, the event id and the
        /// event time converted from time_t.
        /// </summary>
        public ReturnCodes TakeSnapshot(G3Client g3c, UInt32 mode, ref int retstat, ref UInt32 evid, ref DateTime dt)
        {
            MSG_TAKE_SNAPSHOT takemsg;
            takemsg.val = mode;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_TAKE_SNAPSHOT, takemsg);

            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<MSG_TAKE_SNAPSHOT_RESP>().retstat;
            evid = writemsg.GetObject<MSG_TAKE_SNAPSHOT_RESP>().evid;
            UInt32 ntime = writemsg.GetObject<MSG_TAKE_SNAPSHOT_RESP>().dt;
            dt = Utils.Time_T2DateTime(ntime);
            return ReturnCodes.OK;
        }

        /// <summary>
        /// retstat holds the monitor's own result; ReturnCodes.OK only means the exchange
        /// completed.
        /// </summary>
        public ReturnCodes DeleteSite(G3Client g3c, string siteid, ref int retstat)
        {
            MSG_DELETE_SITE siteReq;
            siteReq.siteid = siteid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_DELETE_SITE, siteReq);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<MSG_DELETE_SITE_RESP>().retstat;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// The display-value readers share one pattern: an empty request, then the whole reply
        /// decoded as the matching record. They differ only in command and record type.
        /// </summary>
        public ReturnCodes GetDispVals(G3Client g3c, ref MSG_DISPVALS dispvals)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_DISPVALS, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            dispvals = writemsg.GetObject<MSG_DISPVALS>();
            return ReturnCodes.OK;
        }
        public ReturnCodes GetPowerDispVals(G3Client g3c, ref MSG_POWER_DISPVALS dispvals)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_POWERDISPVALS, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            dispvals = writemsg.GetObject<MSG_POWER_DISPVALS>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Uses its own command and record; it does not build on GetPowerDispVals.
        /// </summary>
        public ReturnCodes GetPowerDispVals2(G3Client g3c, ref MSG_POWER_DISPVALS2 dispvals)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_POWERDISPVALS2, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            dispvals = writemsg.GetObject<MSG_POWER_DISPVALS2>();
            return ReturnCodes.OK;
        }
        public ReturnCodes GetFundDispVals(G3Client g3c, ref MSG_FUND_DISPVALS dispvals)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_FUNDDISPVALS, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            dispvals = writemsg.GetObject<MSG_FUND_DISPVALS>();
            return ReturnCodes.OK;
        }
        public ReturnCodes GetG6DispVals(G3Client g3c, ref MSG_G6_DISPVALS dispvals)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_G6DISPVALS, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            dispvals = writemsg.GetObject<MSG_G6_DISPVALS>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// arg is sent as is. The reply is read but no status in it is checked.
        /// </summary>
        public ReturnCodes ResetMinMax(G3Client g3c, int arg)
        {
            MSG_RESET_MINMAX minmax;
            minmax.resetarg = arg;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_RESET_MINMAX, minmax);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Decodes the whole reply as the current inversion record.
        /// </summary>
        public ReturnCodes GetInvertCurr(G3Client g3c, ref MSG_INVERTCURR invmsg)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_INVERTCURR, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            invmsg = writemsg.GetObject<MSG_INVERTCURR>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the full inversion record and returns the stat field of the reply.
        /// </summary>
        public ReturnCodes SetInvertCurr(G3Client g3c, MSG_INVERTCURR invmsg, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_INVERTCURR, invmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<MSG_SET_INVERTCURR_RESP>().stat;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Reads the system configuration blob and takes its first 4 bytes as the version. On
        /// success the value is also stored in the static m_SysConfigVer, which decides the
        /// log-file commands for all later sizes, downloads and syncs on every instance.
        /// </summary>
        public ReturnCodes GetSysConfigVer(G3Client g3c, ref int ver)
        {
            byte[] buff = new byte[0];
            ReturnCodes retc = ReadSysConfig(g3c, out buff);
            if (retc == ReturnCodes.OK)
            {
                // BitConverter reads in host byte order, so a blob starting 34 00 00 00 on a
                // little-endian host gives 52 and enables the newer commands.
                ver = BitConverter.ToInt32(buff, 0);
                m_SysConfigVer = ver;
            }
            return retc;
        }
        /// <summary>
        /// buff is null on failure and holds the full reply bytes on success.
        /// </summary>
        public ReturnCodes ReadSysConfig(G3Client g3c, out byte[] buff)
        {
            buff = null;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_SYSCONFIG, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            buff = new byte[writemsg.GetSz()];
            buff = writemsg.GetData();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the caller's blob unchanged; retstat comes from the reply record.
        /// </summary>
        public ReturnCodes WriteSysConfig(G3Client g3c, byte[] buff, ref int retstat)
        {   
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_WRITE_SYSCONFIG, buff);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<MSG_WRITE_CONFIG_RESP>().retstat;

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Asks the monitor for a peripheral's type by pid; the reply is a record with a ptype
        /// field.
        /// </summary>
        public ReturnCodes ReadPType(G3Client g3c, uint pid, ref int ptype)
        {
            MSG_GET_PTYPE pidmsg = new MSG_GET_PTYPE();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_PTYPE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            ptype = writemsg.GetObject<MSG_GET_PTYPE_RESP>().ptype;
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Live read of a peripheral's temperature and humidity; stat carries the monitor's result
        /// for that read.
        /// </summary>
        public ReturnCodes ReadTempHum(G3Client g3c, uint pid, ref float temp, ref float hum, ref int stat)
        {
            MSG_READ_TEMP_HUM pidmsg = new MSG_READ_TEMP_HUM();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_TEMP_HUM, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_TEMP_HUM_RESP resp = writemsg.GetObject<MSG_READ_TEMP_HUM_RESP>();
            stat = resp.stat;
            temp = resp.temp;
            hum = resp.hum;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Live dust reading for one pid, with the monitor's status alongside.
        /// </summary>
        public ReturnCodes ReadDust(G3Client g3c, uint pid, ref int duval, ref int stat)
        {
            MSG_READ_DUST pidmsg = new MSG_READ_DUST();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_DUST, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_DUST_RESP resp = writemsg.GetObject<MSG_READ_DUST_RESP>();
            stat = resp.stat;
            duval = resp.dust;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Live air pressure reading for one pid.
        /// </summary>
        public ReturnCodes ReadAirP(G3Client g3c, uint pid, ref float airp, ref int stat)
        {
            MSG_READ_AIRP pidmsg = new MSG_READ_AIRP();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_AIRP, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_AIRP_RESP resp = writemsg.GetObject<MSG_READ_AIRP_RESP>();
            stat = resp.stat;
            airp = resp.airp;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Live DC voltage reading for one pid.
        /// </summary>
        public ReturnCodes ReadDCV(G3Client g3c, uint pid, ref float dcv, ref int stat)
        {
            MSG_READ_DCV pidmsg = new MSG_READ_DCV();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_DCV, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_DCV_RESP resp = writemsg.GetObject<MSG_READ_DCV_RESP>();
            stat = resp.stat;
            dcv = resp.dcval;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// The cache readers use separate commands from the live readers but the same request and
        /// reply records, except this one, whose reply is a bare Int32.
        /// </summary>
        public ReturnCodes GetPTypeCache(G3Client g3c, uint pid, ref int ptype)
        {
            MSG_GET_PTYPE pidmsg = new MSG_GET_PTYPE();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_PTYPECACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            ptype = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Cached counterpart of ReadTempHum, using the same records.
        /// </summary>
        public ReturnCodes GetTempHumCache(G3Client g3c, uint pid, ref float temp, ref float hum, ref int stat)
        {
            MSG_READ_TEMP_HUM pidmsg = new MSG_READ_TEMP_HUM();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_TEMP_HUMCACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_TEMP_HUM_RESP resp = writemsg.GetObject<MSG_READ_TEMP_HUM_RESP>();
            stat = resp.stat;
            temp = resp.temp;
            hum = resp.hum;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Cached counterpart of ReadDust.
        /// </summary>
        public ReturnCodes GetDustCache(G3Client g3c, uint pid, ref int duval, ref int stat)
        {
            MSG_READ_DUST pidmsg = new MSG_READ_DUST();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_DUSTCACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_DUST_RESP resp = writemsg.GetObject<MSG_READ_DUST_RESP>();
            stat = resp.stat;
            duval = resp.dust;
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Cached counterpart of ReadAirP.
        /// </summary>
        public ReturnCodes GetAirPCache(G3Client g3c, uint pid, ref float airp, ref int stat)
        {
            MSG_READ_AIRP pidmsg = new MSG_READ_AIRP();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_AIRPCACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_AIRP_RESP resp = writemsg.GetObject<MSG_READ_AIRP_RESP>();
            stat = resp.stat;
            airp = resp.airp;
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Cached counterpart of ReadDCV.
        /// </summary>
        public ReturnCodes GetDCVCache(G3Client g3c, uint pid, ref float dcv, ref int stat)
        {
            MSG_READ_DCV pidmsg = new MSG_READ_DCV();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_DCVCACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_DCV_RESP resp = writemsg.GetObject<MSG_READ_DCV_RESP>();
            stat = resp.stat;
            dcv = resp.dcval;
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Like GetDCVCache, with an extra value, batval, taken from the reply.
        /// </summary>
        public ReturnCodes GetDCVCache2(G3Client g3c, uint pid, ref float dcv, ref float batval, ref int stat)
        {
            MSG_READ_DCV pidmsg = new MSG_READ_DCV();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_DCVCACHE2, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_DCV2_RESP resp = writemsg.GetObject<MSG_READ_DCV2_RESP>();
            stat = resp.stat;
            dcv = resp.dcval;
            batval = resp.batval;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// The DCV request record only carries pid here. The reply has a status and the address as
        /// a uint.
        /// </summary>
        public ReturnCodes GetPerIPAddr(G3Client g3c, uint pid, ref uint ipaddr, ref int stat)
        {
            MSG_READ_DCV pidmsg = new MSG_READ_DCV();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_PERIP, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_GET_PER_IPADDR_RESP resp = writemsg.GetObject<MSG_GET_PER_IPADDR_RESP>();
            stat = resp.stat;
            ipaddr = resp.ipaddr;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Writes six slots of the caller's array, so it must hold at least 6: temperature, two
        /// voltages, two currents, then watts.
        /// </summary>
        public ReturnCodes GetDCWCache(G3Client g3c, uint pid, ref float[] dcwvals, ref int stat)
        {
            MSG_READ_DCV pidmsg = new MSG_READ_DCV();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_DCWCACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_DCW_RESP resp = writemsg.GetObject<MSG_READ_DCW_RESP>();
            stat = resp.stat;
            dcwvals[0] = resp.temp;
            dcwvals[1] = resp.dcvvals[0];
            dcwvals[2] = resp.dcvvals[1];
            dcwvals[3] = resp.dcivals[0];
            dcwvals[4] = resp.dcivals[1];
            dcwvals[5] = resp.watts;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Copies as many values as the caller's array holds, so the array's length sets how many
        /// reply entries are read.
        /// </summary>
        public ReturnCodes GetDCVXCache(G3Client g3c, uint pid, ref float[] dcvxvals, ref int stat)
        {
            MSG_READ_DCV pidmsg = new MSG_READ_DCV();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_DCVXCACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_DCVX_RESP resp = writemsg.GetObject<MSG_READ_DCVX_RESP>();
            stat = resp.stat;
            for (int i = 0; i < dcvxvals.Length; i++)
            {
                dcvxvals[i] = resp.dcvxals[i];
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Cached high-temperature reading for one pid.
        /// </summary>
        public ReturnCodes GetHighTempCache(G3Client g3c, uint pid, ref float htemp, ref int stat)
        {
            MSG_READ_HIGHTEMP pidmsg = new MSG_READ_HIGHTEMP();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_HIGHTEMPCACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_HIGHTEMP_RESP resp = writemsg.GetObject<MSG_READ_HIGHTEMP_RESP>();
            stat = resp.stat;
            htemp = resp.htemp;
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Cached DC current reading for one pid.
        /// </summary>
        public ReturnCodes GetDCAmpsCache(G3Client g3c, uint pid, ref float dca, ref int stat)
        {
            MSG_READ_DCAMPS pidmsg = new MSG_READ_DCAMPS();
            pidmsg.pid = pid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_DCAMPSCACHE, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_DCAMPS_RESP resp = writemsg.GetObject<MSG_READ_DCAMPS_RESP>();
            stat = resp.stat;
            dca = resp.dca;
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Sets stat to -1 and dcwsnap to null first, so they stay that way when the exchange
        /// fails. dt is set only after a reply arrives.
        /// </summary>
        public ReturnCodes GetDCWSnapshot(G3Client g3c, uint pid, ref DateTime dt, ref DCW_VALS[] dcwsnap, ref int stat)
        {
            MSG_READ_DCV pidmsg = new MSG_READ_DCV();
            pidmsg.pid = pid;
            dcwsnap = null;
            stat = -1;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_DCWSNAPSHOT, pidmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_GET_DCWSNAPSHOT_RESP resp = writemsg.GetObject<MSG_GET_DCWSNAPSHOT_RESP>();
            stat = resp.stat;
            dt = Utils.Time_T2DateTime(resp.dt);
            // A negative monitor status leaves dcwsnap null even though dt was filled.
            if (stat < 0)
            {
                dcwsnap = null;
            }
            else
            {
                dcwsnap = resp.dcwvals;
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Converts dt to time_t and sends it with pid and the values. The monitor returns a status
        /// and the event id under which it stored them.
        /// </summary>
        public ReturnCodes StoreDCWSnapshot(G3Client g3c, uint pid, DateTime dt, DCW_VALS[] dcwsnap, ref int stat, ref int evid)
        {
            MSG_STORE_DCWSNAPSHOT_MSG msg = new MSG_STORE_DCWSNAPSHOT_MSG();
            msg.dt = Utils.DateTime2Time_T(dt);
            msg.pid = pid;
            msg.dcwvals = dcwsnap;

            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_STORE_DCWSNAPSHOT, msg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_STORE_DCWSNAPSHOT_RESP resp = writemsg.GetObject<MSG_STORE_DCWSNAPSHOT_RESP>();
            stat = resp.status;
            evid = resp.evid;

            return ReturnCodes.OK;
        }


        /// <summary>
        /// Sends the reset with no payload; only transport failures are reported.
        /// </summary>
        public ReturnCodes ResetEventID(G3Client g3c)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_RESET_EVENTID, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Both counts come from the same reply record.
        /// </summary>
        public ReturnCodes GetBytesFree(G3Client g3c, ref Int64 bytesfree, ref Int64 totalbytes)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGSFREE, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            bytesfree = writemsg.GetObject<MSG_GET_LOGSFREE_RESP>().bytesfree;
            totalbytes = writemsg.GetObject<MSG_GET_LOGSFREE_RESP>().totalbytes;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Decodes the whole reply as the header information record.
        /// </summary>
        public ReturnCodes GetHeaderInfo(G3Client g3c, ref MSG_GET_HEADERINFO_RESP hdr)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_HEADERINFO, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            hdr = writemsg.GetObject<MSG_GET_HEADERINFO_RESP>();
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Decodes the whole reply as the alarm configuration record.
        /// </summary>
        public ReturnCodes GetAlarmConfig(G3Client g3c, ref MSG_ALARM_CONFIG_RESP alarmcfg)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_ALARMSCONFIG, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            alarmcfg = writemsg.GetObject<MSG_ALARM_CONFIG_RESP>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends only as many bytes of the alarm record as its ver field allows, so an older record
        /// version is sent in its shorter layout.
        /// </summary>
        public ReturnCodes WriteAlarmConfig(G3Client g3c, MSG_ALARM_CONFIG alarmcfg, ref int retstat)
        {   
            
            // Starts from the full marshalled size S. A ver below 2 drops 4 bytes and a ver below
            // 3 drops 64 more, so ver 1 sends S - 68, ver 2 sends S - 64, and ver 3 or above sends
            // S. Only trailing bytes are cut.
            int szpayload = Marshal.SizeOf(alarmcfg);
            byte[] structBytes = new byte[szpayload];
            if (alarmcfg.ver < 2)
            {
                szpayload -= 4;
            }
            if (alarmcfg.ver < 3)
            {
                szpayload -= 64;
            }
            byte[] payload = new byte[szpayload];
            // Pinning keeps the array in place while StructureToPtr writes the record into it; the
            // handle is freed as soon as the copy is done.
            GCHandle pinnedHandle = GCHandle.Alloc(structBytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(alarmcfg, pinnedHandle.AddrOfPinnedObject(), false);
            pinnedHandle.Free();
            // Copies the leading szpayload bytes into the buffer that is actually sent.
            for (int i = 0; i < szpayload; i++)
            {
                payload[i] = structBytes[i];
            }

            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_ALARMSCONFIG, payload);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            // The reply is a single int status.
            retstat = writemsg.GetObject<int>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Decodes the whole reply as the network configuration record.
        /// </summary>
        public ReturnCodes GetNetConfig(G3Client g3c, ref MSG_NETCONFIG netcfg)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_NETCONFIG, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            netcfg = writemsg.GetObject<MSG_NETCONFIG>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the whole network record; the monitor's result comes back as an Int32.
        /// </summary>
        public ReturnCodes SetNetConfig(G3Client g3c, MSG_NETCONFIG netcfg, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_NETCONFIG, netcfg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Decodes the whole reply as the WiFi configuration record.
        /// </summary>
        public ReturnCodes GetWiFiConfig(G3Client g3c, ref MSG_WIFICONFIG wificfg)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_WIFICONFIG, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            wificfg = writemsg.GetObject<MSG_WIFICONFIG>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the whole WiFi record; the monitor's result comes back as an Int32.
        /// </summary>
        public ReturnCodes SetWiFiConfig(G3Client g3c, MSG_WIFICONFIG wificfg, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_WIFICONFIG, wificfg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Uses the older peripheral configuration command.
        /// </summary>
        public ReturnCodes GetPeriphConfig(G3Client g3c, ref List<PeriphConfig> periphconfig, ref int retstat)
        {
            return GetPeriphConfig(g3c, ref periphconfig, ref retstat, false);
        }
        /// <summary>
        /// Rebuilds periphconfig from the reply. The list is cleared, the first 4 bytes give
        /// retstat, and the rest is read as 8-byte records of pid then ptype.
        /// </summary>
        public ReturnCodes GetPeriphConfig(G3Client g3c, ref List<PeriphConfig> periphconfig, ref int retstat, bool newflag)
        {
            retstat = 0;
            EPAMsg writemsg;
            if (newflag)
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_PERIPHCONFIG2, null);
            }
            else
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_PERIPHCONFIG, null);
            }
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            periphconfig.Clear();
            byte[] data = writemsg.GetData();
            int offs = 0;
            retstat = BitConverter.ToInt32(data, offs);
            offs += 4;
            // Partial records at the end are ignored: a 28-byte reply holds (28 - 4) / 8 = 3
            // records.
            int len = (data.Length - offs) / 8;
            for (int i = 0; i < len; i++)
            {
                UInt32 pid = BitConverter.ToUInt32(data, offs);
                offs += 4;
                int ptype = BitConverter.ToInt32(data, offs);
                offs += 4;
                // Records with pid 0 are skipped, so empty slots do not become list entries.
                if (pid > 0)
                {
                    PeriphConfig pc = new PeriphConfig();
                    pc.pid = pid;
                    pc.ptype = ptype;
                    // Each entry starts with an empty notes list, which GetPeriphNotes fills
                    // later.
                    pc.notes = new List<string>();
                    periphconfig.Add(pc);
                }
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends a fixed table: list entries fill the first slots and the remaining slots are zero.
        /// Entries beyond the 100th are not sent.
        /// </summary>
        public ReturnCodes SetPeriphConfig(G3Client g3c, List<PeriphConfig> periphconfig, ref int retstat)
        {
            MSG_PERIPHCONFIG periphmsg = new MSG_PERIPHCONFIG();
            periphmsg.pconfig = new PeriphConfigStruct[MSG_PERIPHCONFIG.NUM_PERIPHS];
            periphmsg.retstat = 0;
            for (int i = 0; i < 100; i++)
            {
                UInt32 pi = 0;
                int pt = 0;
                if (i < periphconfig.Count)
                {
                    pi = periphconfig[i].pid;
                    pt = periphconfig[i].ptype;
                }
                periphmsg.pconfig[i].pid = pi;
                periphmsg.pconfig[i].ptype = pt;
            }
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_PERIPHCONFIG, periphmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends only the entries in the list, each marshalled into a PeriphConfigStruct.SIZE-byte
        /// slot. The payload is Count times SIZE bytes, and an empty list sends an empty payload.
        /// </summary>
        public ReturnCodes SetPeriphConfig2(G3Client g3c, List<PeriphConfig> periphconfig, ref int retstat)
        {
            int maxup = periphconfig.Count;
            byte[] payload = new byte[maxup * PeriphConfigStruct.SIZE];
            int idx = 0;
            for (int i = 0; i < maxup; i++)
            {
                PeriphConfigStruct t1;
                t1 = new PeriphConfigStruct();
                t1.pid = periphconfig[i].pid;
                t1.ptype = periphconfig[i].ptype;
                CopyToByteArray(payload, idx, t1);
                idx += PeriphConfigStruct.SIZE;
            }

            EPAMsg msg = new EPAMsg(EPAMsg.EPA_SET_PERIPHCONFIG2, payload);
            if (g3c.WriteMsg(msg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(msg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = msg.GetObject<Int32>();

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Uses the older peripheral notes command.
        /// </summary>
        public ReturnCodes GetPeriphNotes(G3Client g3c, ref List<PeriphConfig> periphconfig, ref int retstat)
        {
            return GetPeriphNotes(g3c, ref periphconfig, ref retstat, false);
        }
        /// <summary>
        /// Attaches notes from the reply to entries already in periphconfig, so GetPeriphConfig
        /// should fill the list first. The list itself is not changed, only each entry's notes.
        /// </summary>
        public ReturnCodes GetPeriphNotes(G3Client g3c, ref List<PeriphConfig> periphconfig, ref int retstat, bool newflag)
        {
            EPAMsg writemsg;
            if (newflag)
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_PERIPHNOTES2, null);
            }
            else
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_PERIPHNOTES, null);
            }
            
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            // Old notes are cleared first so that a repeated read does not duplicate them.
            for (int i = 0; i < periphconfig.Count; i++)
            {
                periphconfig[i].notes.Clear();
            }
            byte[] data = writemsg.GetData();
            int offs = 0;
            retstat = BitConverter.ToInt32(data, offs);
            offs += 4;
            // Records are 36 bytes, a 4-byte pid and a 32-byte note, so a 76-byte reply holds (76
            // - 4) / 36 = 2 records.
            int len = (data.Length - offs) / 36;
            for (int i = 0; i < len; i++)
            {
                UInt32 pid = BitConverter.ToUInt32(data, offs);
                offs += 4;
                string note = Utils.ByteArrayToString(data, offs, 32);
                offs += 32;
                if (pid > 0)
                {
                    // A note goes to the first entry with its pid. Notes for pids not in the list
                    // are dropped, and one pid can collect several notes.
                    for (int j = 0; j < periphconfig.Count; j++)
                    {
                        if (periphconfig[j].pid == pid)
                        {
                            periphconfig[j].notes.Add(note);
                            break;
                        }
                    }
                }
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends a fixed table of NUM_PERIPHS slots with one note per peripheral. Only notes[0] of
        /// each listed entry is used, so every listed entry needs at least one note, and extra
        /// notes are not sent.
        /// </summary>
        public ReturnCodes SetPeriphNotes(G3Client g3c, List<PeriphConfig> periphconfig, ref int retstat)
        {
            MSG_PERIPHNOTES periphnotemsg = new MSG_PERIPHNOTES();
            periphnotemsg.pnotes = new MSG_PERIPHNOTETYPE[MSG_PERIPHNOTES.NUM_PERIPHS];
            for (int i = 0; i < MSG_PERIPHNOTES.NUM_PERIPHS; i++)
            {
                UInt32 pi = 0;
                string note = "";
                if (i < periphconfig.Count)
                {
                    pi = periphconfig[i].pid;
                    note = periphconfig[i].notes[0];
                }
                periphnotemsg.pnotes[i].pid = pi;
                periphnotemsg.pnotes[i].note = note;
            }
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_PERIPHNOTES, periphnotemsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Resolves both paths to absolute form and accepts filepath only if it is strictly longer
        /// than the folder and starts with it, ignoring case. With folder C:\logs\, the path
        /// C:\logs\a.dat passes, while C:\logs\..\a.dat resolves to C:\a.dat and fails.
        /// </summary>
        private static bool IsWithinFolder(string folder, string filepath)
        {
            try
            {
                string basefull = Path.GetFullPath(folder);
                string full = Path.GetFullPath(filepath);
                // The length test rejects an empty file name, which resolves to the folder itself.
                // Callers pass the folder with a trailing separator, so a sibling such as
                // C:\logs2\ does not match.
                return full.Length > basefull.Length && full.StartsWith(basefull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Marshals obj into a temporary unmanaged block and copies it into bytearr at idx; a boxed
        /// int fills 4 bytes. The array must have room for Marshal.SizeOf(obj) bytes starting at
        /// idx.
        /// </summary>
        static void CopyToByteArray(byte[] bytearr, int idx, Object obj)
        {
            int len = Marshal.SizeOf(obj);
            IntPtr ptr = Marshal.AllocHGlobal(len);
            Marshal.StructureToPtr(obj, ptr, true);
            Marshal.Copy(ptr, bytearr, idx, len);
            Marshal.FreeHGlobal(ptr);
        }
        /// <summary>
        /// Sends every note of every entry as its own record, so a peripheral with three notes
        /// produces three records with the same pid.
        /// </summary>
        public ReturnCodes SetPeriphNotes2(G3Client g3c, List<PeriphConfig> periphconfig, ref int retstat)
        {
            int numnotes = 0;
            
            for (int i = 0; i < periphconfig.Count; i++)
            {
                numnotes += periphconfig[i].notes.Count;
            }
            // The notes are counted first so the payload holds exactly numnotes records.
            byte[] payload = new byte[numnotes * MSG_PERIPHNOTETYPE.SIZE];

            int idx = 0;
            for (int i = 0; i < periphconfig.Count; i++)
            {
                for (int j = 0; j < periphconfig[i].notes.Count; j++)
                {
                    MSG_PERIPHNOTETYPE t1;
                    t1 = new MSG_PERIPHNOTETYPE();
                    t1.pid = periphconfig[i].pid;
                    t1.note = periphconfig[i].notes[j];
                    CopyToByteArray(payload, idx, t1);
                    idx += MSG_PERIPHNOTETYPE.SIZE;
                }
            }
            EPAMsg msg = new EPAMsg(EPAMsg.EPA_SET_PERIPHNOTES2, payload);
            if (g3c.WriteMsg(msg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(msg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = msg.GetObject<Int32>();

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Asks the monitor to send a test email; the reply Int32 is its status.
        /// </summary>
        public ReturnCodes SendTestEmail(G3Client g3c, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SEND_TESTEMAIL, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Decodes the whole reply as the test email status record.
        /// </summary>
        public ReturnCodes GetTestEmailStat(G3Client g3c, ref MSG_GET_TESTEMAIL_STAT_MSG statmsg)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_TESTEMAIL_STAT, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            statmsg = writemsg.GetObject<MSG_GET_TESTEMAIL_STAT_MSG>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// A ver of 36 uses the original site info command; any other value uses the second one.
        /// </summary>
        public ReturnCodes GetSiteInfo(G3Client g3c, string siteid, int ver, ref bool complete, ref MSG_GET_SITEINFO_RESP siteinfo)
        {
            MSG_EXTSITEID sitemsg;
            sitemsg.siteid = siteid;
            EPAMsg writemsg;
            if (ver == 36)
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_SITEINFO, sitemsg);
            }
            else
            {
                writemsg = new EPAMsg(EPAMsg.EPA_GET_SITEINFO2, sitemsg);
            }
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }
            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            
            complete = true;
            // For ver 37 and above, a leading Int32 of -1 marks the info as incomplete. The full
            // record is still decoded from the same reply.
            if (ver >= 37)
            {
                int completeflag = writemsg.GetObject<Int32>();
                if (completeflag == -1)
                {
                    complete = false;
                }
            }
            siteinfo = writemsg.GetObject<MSG_GET_SITEINFO_RESP>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Only a reply value of exactly 1 means the site exists.
        /// </summary>
        public ReturnCodes SiteExists(G3Client g3c, string siteid, ref bool siteexists)
        {
            MSG_EXTSITEID sitemsg;
            sitemsg.siteid = siteid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SITE_EXISTS, sitemsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }
            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }

            siteexists = (writemsg.GetObject<Int32>() == 1 ? true : false);
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Decodes the whole reply as the debug values record.
        /// </summary>
        public ReturnCodes GetDebugVals(G3Client g3c, ref MSG_DEBUG_VALS debugvals)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GET_DEBUG_VALS, null);
            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            debugvals = readmsg.GetObject<MSG_DEBUG_VALS>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the debug values; only transport failures are reported.
        /// </summary>
        public ReturnCodes SetDebugVals(G3Client g3c, MSG_DEBUG_VALS debugvals)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_SET_DEBUG_VALS, debugvals);
            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Takes the OS version string from the reply record.
        /// </summary>
        public ReturnCodes GetOSVersion(G3Client g3c, ref string osver)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_OSVER, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_GET_OS_VER resp = writemsg.GetObject<MSG_GET_OS_VER>();
            osver = resp.osver;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the reboot command and waits for its reply.
        /// </summary>
        public ReturnCodes Reboot(G3Client g3c)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_REBOOT_CMD, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }

        /// <summary>
        /// sector goes out as the payload and is replaced by the Int32 in the reply.
        /// </summary>
        public ReturnCodes EraseDSPSector(G3Client g3c, ref int sector)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_ERASE_DSP_SECTOR, sector);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            sector = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Prefixes the block with the 4-byte messidx and sends it. retstat is -1 unless both the
        /// write and the read succeed, in which case it is the reply's Int32.
        /// </summary>
        public ReturnCodes WriteDSP(G3Client g3c, int messidx, byte[] buff, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg();
            writemsg.SetCmd(EPAMsg.EPA_DL_DSP);
            byte[] xsndbuff = new byte[buff.Length + 4];
            // Marshals messidx into the first 4 bytes; the data follows from byte 4.
            CopyToByteArray(xsndbuff, 0, messidx);
            for (int i = 0; i < buff.Length; i++)
            {
                xsndbuff[i + 4] = buff[i];
            }
            writemsg.SetData(xsndbuff);

            EPAMsg readmsg = new EPAMsg();
            ReturnCodes retc = ReturnCodes.OK;
            if (g3c.WriteMsg(writemsg) < 0)
            {
                retc = ReturnCodes.WRITE_FAILED;
            }
            if (g3c.ReadMsg(readmsg) < 0)
            {
                retc = ReturnCodes.READ_FAILED;
            }
            retstat = -1;
            if (retc == ReturnCodes.OK)
            {
                retstat = readmsg.GetObject<Int32>();
            }
            return retc;
        }
        /// <summary>
        /// Works like WriteDSP with an 8-byte prefix: id in bytes 0 to 3 and idx in bytes 4 to 7.
        /// </summary>
        public ReturnCodes WriteFPGA(G3Client g3c, int id, int idx, byte[] buff, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg();
            writemsg.SetCmd(EPAMsg.EPA_DL_FPGA);
            byte[] xsndbuff = new byte[buff.Length + 8];
            CopyToByteArray(xsndbuff, 0, id);
            CopyToByteArray(xsndbuff, 4, idx);
            for (int i = 0; i < buff.Length; i++)
            {
                xsndbuff[i + 8] = buff[i];
            }
            writemsg.SetData(xsndbuff);

            EPAMsg readmsg = new EPAMsg();
            ReturnCodes retc = ReturnCodes.OK;
            if (g3c.WriteMsg(writemsg) < 0)
            {
                retc = ReturnCodes.WRITE_FAILED;
            }
            if (g3c.ReadMsg(readmsg) < 0)
            {
                retc = ReturnCodes.READ_FAILED;
            }
            retstat = -1;
            if (retc == ReturnCodes.OK)
            {
                retstat = readmsg.GetObject<Int32>();
            }
            return retc;
        }
        /// <summary>
        /// Copies NUM_ADS_16 16-bit readings out of the reply record into a new array.
        /// </summary>
        public ReturnCodes ReadADs(G3Client g3c, ref UInt16[] advals)
        {

            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_READ_ADS, null);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_ADS retvals = readmsg.GetObject<MSG_READ_ADS>();
            advals = new UInt16[MSG_READ_ADS.NUM_ADS_16];
            for (int i = 0; i < MSG_READ_ADS.NUM_ADS_16; i++)
            {
                advals[i] = retvals.vals[i];
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// 32-bit form of ReadADs, copying NUM_ADS_32 values.
        /// </summary>
        public ReturnCodes ReadADs2(G3Client g3c, ref int[] advals)
        {

            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_READ_ADS2, null);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_ADS2 retvals = readmsg.GetObject<MSG_READ_ADS2>();
            advals = new Int32[MSG_READ_ADS2.NUM_ADS_32];
            for (int i = 0; i < MSG_READ_ADS2.NUM_ADS_32; i++)
            {
                advals[i] = retvals.vals[i];
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Calibrated 16-bit readings, copied into a new array of NUM_ADS_16 values.
        /// </summary>
        public ReturnCodes ReadCalADs(G3Client g3c, ref UInt16[] advals)
        {

            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_READ_CALADS, null);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_CAL_ADS retvals = readmsg.GetObject<MSG_READ_CAL_ADS>();
            advals = new UInt16[MSG_READ_CAL_ADS.NUM_ADS_16];
            for (int i = 0; i < advals.Length; i++)
            {
                advals[i] = retvals.vals[i];
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Calibrated 32-bit readings, copied into a new array of NUM_ADS_32 values.
        /// </summary>
        public ReturnCodes ReadCalADs2(G3Client g3c, ref int[] advals)
        {

            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_READ_CALADS2, null);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_READ_CAL_ADS2 retvals = readmsg.GetObject<MSG_READ_CAL_ADS2>();
            advals = new int[MSG_READ_CAL_ADS2.NUM_ADS_32];
            for (int i = 0; i < advals.Length; i++)
            {
                advals[i] = retvals.vals[i];
            }
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Reads the whole calibration record.
        /// </summary>
        public ReturnCodes GetCal(G3Client g3c, ref HFLFChanCalType hflfcal)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GET_CALIBRATION, null);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            hflfcal = readmsg.GetObject<HFLFChanCalType>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the calibration record to the monitor; only transport failures are reported.
        /// </summary>
        public ReturnCodes SaveCal(G3Client g3c, HFLFChanCalType hflfcal)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_STD_CALIBRATION, hflfcal);

            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Sends the trigger values record; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes SetHFTrigVals(G3Client g3c, MSG_SET_HF_TRIG hftrig, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_HF_TRIG, hftrig);

            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// chan is the payload; the reply is decoded as that channel's data record.
        /// </summary>
        public ReturnCodes ReadHFVals(G3Client g3c, int chan, ref HFDataValsType hfdatavals)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_READ_HF_VALS, chan);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            hfdatavals = readmsg.GetObject<HFDataValsType>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// state is the payload and the reply Int32 is returned in retval.
        /// </summary>
        public ReturnCodes GainTestEnable(G3Client g3c, int state, ref int retval)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GAINTEST_ENABLE, state);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retval = readmsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// chan is the payload; the whole reply is decoded as the current record.
        /// </summary>
        public ReturnCodes GainTestGetCurr(G3Client g3c, int chan, ref GAINTEST_CURR_MSG gtmsg)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GAINTEST_GET_CURR, chan);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            gtmsg = readmsg.GetObject<GAINTEST_CURR_MSG>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends a zero payload; the reply Int32 goes to retstat.
        /// </summary>
        public ReturnCodes GainTest(G3Client g3c, ref int retstat)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GET_GAINTEST, 0);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = readmsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Collects gain test samples page by page into a NUM_CHANNELS by 256 array. Pages are
        /// requested by index from 0 until the monitor returns index 0, or a negative index, which
        /// sets retstat to -1.
        /// </summary>
        public ReturnCodes GetGainTest(G3Client g3c, ref float[][] data, ref int retstat)
        {
            int chan = 0;
            int idx = 0;
            retstat = 0;
            data = new float[GET_GAINTEST_MSG.NUM_CHANNELS][];
            for (int i = 0; i < GET_GAINTEST_MSG.NUM_CHANNELS; i++)
            {
                data[i] = new float[256];
            }
            int readidx = 0;
            GET_GAINTEST_MSG gtmsg = new GET_GAINTEST_MSG();
            for (; ; )
            {
                EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GAINTEST_GET_DATA, readidx);

                if (g3c.WriteMsg(readmsg) < 0)
                {
                    return ReturnCodes.WRITE_FAILED;
                }

                if (g3c.ReadMsg(readmsg) < 0)
                {
                    return ReturnCodes.READ_FAILED;
                }
                // A 4-byte reply carries only the next index and no samples.
                if (readmsg.GetSz() == 4)
                {
                    readidx = readmsg.GetObject<Int32>();
                }
                else
                {
                    gtmsg = readmsg.GetObject<GET_GAINTEST_MSG>();
                    readidx = gtmsg.buffidx;
                }
                if (readidx == 0)
                {
                    break;
                }
                else if (readidx < 0)
                {
                    retstat = -1;
                    break;
                }
                // Values follow a 4-byte field at 4 bytes each, so a 404-byte reply carries 100
                // values.
                int val = (readmsg.GetSz() - 4) / 4;
                for (int i = 0; i < val; i++)
                {
                    // Values are interleaved by channel: each fills the next channel at the
                    // current sample index, and idx advances once the last used channel is filled.
                    // Values beyond NUM_VALS samples are dropped.
                    if (idx < GET_GAINTEST_MSG.NUM_VALS)
                    {
                        data[chan][idx] = gtmsg.vals[i];

                        chan++;
                        if (chan > (GET_GAINTEST_MSG.NUM_CHANNELS - 2)) //Don't use row 15 (0xff) its bogus.
                        {
                            chan = 0;
                            idx++;
                        }
                    }
                }
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the caller's bytes and returns the reply's bytes unchanged.
        /// </summary>
        public ReturnCodes DSPCommTest(G3Client g3c, Byte[] data, ref Byte[] retdata)
        {

            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_DSP_TEST_CMD, data);
            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retdata = readmsg.GetData();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Same pass-through as DSPCommTest with the monitor test command.
        /// </summary>
        public ReturnCodes MonCommTest(G3Client g3c, Byte[] data, ref Byte[] retdata)
        {

            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_MON_TEST_CMD, data);
            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retdata = readmsg.GetData();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Writes the monitor's system log to a text file, overwriting it, one line per record.
        /// Pages are requested from index 0 until a reply returns index 0.
        /// </summary>
        public ReturnCodes ReadSysLog(G3Client g3c, string fpath)
        {
            StreamWriter tofile = null;
            try
            {
                // Open failures are told apart: IOException gives FILE_OPEN_FAILED and
                // UnauthorizedAccessException gives FILE_ACCESS_FAILED, both after showing a
                // message box.
                tofile = new StreamWriter(fpath, false);
            }
            catch (IOException e)
            {
                if (tofile != null)
                {
                    tofile.Close();
                }
                Console.WriteLine(e);
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }
            catch (UnauthorizedAccessException e)
            {
                if (tofile != null)
                {
                    tofile.Close();
                }
                Console.WriteLine(e);
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_ACCESS_FAILED;
            }
            UInt32 idx = 0;
            ReturnCodes retc = ReturnCodes.OK;
            do
            {
                EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_SYSLOG, idx);
                EPAMsg readmsg = new EPAMsg();
                if (g3c.WriteMsg(writemsg) < 0)
                {
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }

                if (g3c.ReadMsg(readmsg) < 0)
                {
                    retc = ReturnCodes.READ_FAILED;
                    break;
                }
                MSG_READ_SYSLOG_RESP logresp = readmsg.GetObject<MSG_READ_SYSLOG_RESP>();
                byte[] data = readmsg.GetData();
                // Records start after a 4-byte field; each is a 4-byte time_t followed by
                // LOGRECORD_MSIZE bytes of text.
                int offs = 4;
                int szarr = data.Length - 4;
                // Runs while offs is more than 4 bytes from the end of the reply.
                while (offs < szarr)
                {
                    UInt32 tmark = BitConverter.ToUInt32(data, offs);
                    offs += 4;
                    string logmsg = Utils.ByteArrayToString(data, offs, MSG_READ_SYSLOG_RESP.LOGRECORD_MSIZE);
                    offs += MSG_READ_SYSLOG_RESP.LOGRECORD_MSIZE;
                    DateTime dt = Utils.Time_T2DateTime(tmark);
                    tofile.WriteLine(dt.ToString("MMM dd, yy HH:mm:ss\t") + logmsg);
                }
                idx = logresp.idx;
            } while (idx != 0);
            // Closed on every exit, so a failed read leaves the lines written so far.
            tofile.Close();
            return retc;
        }
        /// <summary>
        /// Sends a zero Int32; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes ClearSysLog(G3Client g3c, ref int retstat)
        {
             EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_CLEAR_SYSLOG, (Int32)0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;

        }
        /// <summary>
        /// Same paging and record layout as ReadSysLog, applied to the fault log.
        /// </summary>
        public ReturnCodes ReadSysFaultLog(G3Client g3c, string fpath)
        {
            StreamWriter tofile = null;
            try
            {
                tofile = new StreamWriter(fpath, false);
            }
            catch (IOException e)
            {
                if (tofile != null)
                {
                    tofile.Close();
                }
                Console.WriteLine(e);
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }
            catch (UnauthorizedAccessException e)
            {
                if (tofile != null)
                {
                    tofile.Close();
                }
                Console.WriteLine(e);
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_ACCESS_FAILED;
            }
            UInt32 idx = 0;
            ReturnCodes retc = ReturnCodes.OK;
            do
            {
                EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_SYSFAULTLOG, idx);
                EPAMsg readmsg = new EPAMsg();
                if (g3c.WriteMsg(writemsg) < 0)
                {
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }
                if (g3c.ReadMsg(readmsg) < 0)
                {
                    retc = ReturnCodes.READ_FAILED;
                    break;
                }
                MSG_READ_SYSLOG_RESP logresp = readmsg.GetObject<MSG_READ_SYSLOG_RESP>();
                byte[] data = readmsg.GetData();
                int offs = 4;
                int szarr = data.Length - 4;
                while (offs < szarr)
                {
                    UInt32 tmark = BitConverter.ToUInt32(data, offs);
                    offs += 4;
                    string logmsg = Utils.ByteArrayToString(data, offs,MSG_READ_SYSLOG_RESP.LOGRECORD_MSIZE);
                    offs += MSG_READ_SYSLOG_RESP.LOGRECORD_MSIZE;
                    DateTime dt = Utils.Time_T2DateTime(tmark);
                    tofile.WriteLine(dt.ToString("MMM dd, yy HH:mm:ss\t") + logmsg);
                }
                idx = logresp.idx;

            } while (idx != 0);
            tofile.Close();
            return retc;
        }
        /// <summary>
        /// Sends a zero Int32; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes ClearSysFaultLog(G3Client g3c, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_CLEAR_SYSFAULTLOG, (Int32)0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;

        }
        /// <summary>
        /// Saves the monitor's own system log as raw bytes, taking everything after the 4-byte
        /// field of each page, with no record parsing.
        /// </summary>
        public ReturnCodes ReadMonSysLog(G3Client g3c, string fpath)
        {
            Stream tofile = null;
            BinaryWriter filewrt;
            try
            {
                tofile = Utils.MyFileOpen(fpath, FileMode.Create, FileAccess.Write, FileShare.Write);
                if (tofile == null)
                {
                    return ReturnCodes.FILE_OPEN_FAILED;
                }
                filewrt = new BinaryWriter(tofile);
            }
            catch (Exception e)
            {
                tofile.Close();
                MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ReturnCodes.FILE_OPEN_FAILED;
            }

            UInt32 idx = 0;
            ReturnCodes retc = ReturnCodes.OK;
            do
            {
                EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_MON_SYSLOG, idx);
                EPAMsg readmsg = new EPAMsg();
                if (g3c.WriteMsg(writemsg) < 0)
                {
                    retc = ReturnCodes.WRITE_FAILED;
                    break;
                }
                if (g3c.ReadMsg(readmsg) < 0)
                {
                    retc = ReturnCodes.READ_FAILED;
                    break;
                }
                MSG_READ_SYSLOG_RESP logresp = readmsg.GetObject<MSG_READ_SYSLOG_RESP>();
                byte[] data = readmsg.GetData();
                try
                {
                    filewrt.Write(data, 4, data.Length - 4);
                }
                catch (IOException e)
                {
                    Console.WriteLine(e);
                    retc = ReturnCodes.FILE_IO_ERROR;
                    break;
                }
                idx = logresp.idx;
            } while (idx != 0);
            filewrt.Close();
            tofile.Close();
            return retc;
        }
        /// <summary>
        /// Sends a zero Int32; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes ClearMonSysLog(G3Client g3c, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_CLEAR_MON_SYSLOG, (Int32)0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;

        }
        /// <summary>
        /// Sends a zero Int32 payload and decodes the whole reply as MSG_LOGS_PFULL_RESP.
        /// </summary>
        public ReturnCodes GetLogsPFull(G3Client g3c, ref MSG_LOGS_PFULL_RESP logpfull)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_LOGSPFULL, (Int32)0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            logpfull = writemsg.GetObject<MSG_LOGS_PFULL_RESP>();

            return ReturnCodes.OK;

        }

        /// <summary>
        /// Sends the reset with no payload; only transport failures are reported.
        /// </summary>
        public ReturnCodes ResetAutoStart(G3Client g3c)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_RESET_AUTOSTART, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;

        }
        /// <summary>
        /// Reads the clock test state as a single Int32.
        /// </summary>
        public ReturnCodes GetClockTestState(G3Client g3c, int duration, ref int state)
        {
            EPAMsg readmsg = new EPAMsg(EPAMsg.EPA_GET_CLOCK_TEST_STATE, null);

            if (g3c.WriteMsg(readmsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(readmsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            state = readmsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// clockcorrect is sent as 1 or 0 alongside duration.
        /// </summary>
        public ReturnCodes ClockTestStart(G3Client g3c, int duration, bool clockcorrect, ref int retstat)
        {
            MSG_CLOCK_TEST clockTestMsg = new MSG_CLOCK_TEST();
            clockTestMsg.duration = duration;
            if (clockcorrect)
            {
                clockTestMsg.clockcorrect = 1;
            }
            else
            {
                clockTestMsg.clockcorrect = 0;
            }
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_CLOCK_TEST_START, clockTestMsg);

            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Sends the server name; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes NTPSyncTest(G3Client g3c, string server, ref int retstat)
        {
            MSG_NTP_SYNC_TEST ntpSyncTestMsg = new MSG_NTP_SYNC_TEST();
            ntpSyncTestMsg.ntpserver = server;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_NTP_SYNC_TEST, ntpSyncTestMsg);

            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Reads the NTP sync state as a single Int32.
        /// </summary>
        public ReturnCodes GetNTPSyncState(G3Client g3c, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_NTP_SYNC_STATE, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the enable flag and server name in one record; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes NTPStart(G3Client g3c, int ntpenable, string server, ref int retstat)
        {

            MSG_NTP_START NTPMsg = new MSG_NTP_START();
            NTPMsg.ntpenable = ntpenable;
            NTPMsg.ntpserver = server;

            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_NTP_START, NTPMsg);

            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Asks for the offset up to SYNC_VERIFY_SIZE times until retstat is 0 or -1, repeating the
        /// request on any other status. It sleeps 750 ms after each answer that is not final,
        /// including the tenth, so a call can wait up to 7.5 s. The last reply's values are
        /// returned with ReturnCodes.OK.
        /// </summary>
        public ReturnCodes GetNTPOffset(G3Client g3c, string server, ref float offset, ref int retstat)
        {
            for (int i = 0; i < SYNC_VERIFY_SIZE; i++)
            {
                MSG_NTP_SYNC_TEST ntpSyncTestMsg = new MSG_NTP_SYNC_TEST();
                ntpSyncTestMsg.ntpserver = server;
                EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_NTP_OFFSET, ntpSyncTestMsg);

                if (g3c.WriteMsg(writemsg) < 0)
                {
                    return ReturnCodes.WRITE_FAILED;
                }

                if (g3c.ReadMsg(writemsg) < 0)
                {
                    return ReturnCodes.READ_FAILED;
                }
                MSG_GET_NTP_OFFSET_RESP resp = writemsg.GetObject<MSG_GET_NTP_OFFSET_RESP>();
                retstat = resp.retstat;
                offset = resp.offset;
                if ((retstat == -1) || (retstat == 0))
                {
                    break;
                }
                Thread.Sleep(750);
            }
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Takes status and daily correction from one reply record.
        /// </summary>
        public ReturnCodes GetNTPDailyCorr(G3Client g3c, ref float dailycorr, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_NTP_DAILYCORR, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_NTP_DAILYCORR resp = writemsg.GetObject<MSG_NTP_DAILYCORR>();
            retstat = resp.retstat;
            dailycorr = resp.dailycorr;
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Sends the flush command; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes FlushCaches(G3Client g3c, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_FLUSH_CACHES, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();

            return ReturnCodes.OK;
        }

        /// <summary>
        /// Sends the site id; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes ContinueSite(G3Client g3c, string siteid, ref int retstat)
        {
            MSG_CONTINUE_SITE contmsg;
            contmsg.siteid = siteid;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_CONTINUE_SITE, contmsg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Passes raw bytes through and returns the reply's bytes; outbuff stays null on failure.
        /// </summary>
        public ReturnCodes DebugData(G3Client g3c, byte[] inbuff, out byte[] outbuff)
        {
            outbuff = null;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_DEBUG_DATA, inbuff);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            outbuff = new byte[writemsg.GetSz()];
            outbuff = writemsg.GetData();
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Sends a zero payload and decodes the whole reply as the RAID status record.
        /// </summary>
        public ReturnCodes GetG6RaidStatus(G3Client g3c, ref MSG_G6RAIDSTATUS_RESP g6RaidStatus)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_G6RAIDSTATUS, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            g6RaidStatus = writemsg.GetObject<MSG_G6RAIDSTATUS_RESP>();

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends a zero payload; the reply Int32 goes to status.
        /// </summary>
        public ReturnCodes RecoverG6Raid(G3Client g3c, ref int status)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_RECOVER_G6RAID, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            status = writemsg.GetObject<Int32>();

            return ReturnCodes.OK;
        }


        /// <summary>
        /// Reads the field note at fnidx. The reply's first Int32 replaces fnidx, and the other
        /// fields are filled only when it is 0 or more, so a negative value leaves them as they
        /// were.
        /// </summary>
        public ReturnCodes ReadFieldNote(G3Client g3c, ref int fieldnoteid, ref DateTime dt, ref int eventid, ref string fieldnote, ref int fnidx)
        {   
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_READ_FIELDNOTE, fnidx);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            try
            {
                byte[] data = writemsg.GetData();
                // Layout: index at offset 0, note id at 4, time_t at 8, event id at 12, and text
                // from 16 to the end.
                int offs = 0;
                fnidx = BitConverter.ToInt32(data, offs);
                offs += 4;
                if (fnidx >= 0)
                {
                    fieldnoteid = BitConverter.ToInt32(data, offs);
                    offs += 4;
                    UInt32 tm = BitConverter.ToUInt32(data, offs);
                    offs += 4;
                    dt = Utils.Time_T2DateTime(tm);
                    eventid = BitConverter.ToInt32(data, offs);
                    offs += 4;
                    fieldnote = Utils.ByteArrayToString(data, offs, data.Length - offs);
                }
            }
            catch (Exception e)
            {
                // A reply too short for these fields makes BitConverter throw inside the try, and
                // the call is reported as READ_FAILED.
                Console.WriteLine(e);
                    return ReturnCodes.READ_FAILED;
            }

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Packs id, time_t, event id and NUL-terminated text into one buffer; the reply's Int32
        /// replaces fieldnoteid.
        /// </summary>
        public ReturnCodes WriteFieldNote(G3Client g3c, ref int fieldnoteid, DateTime dt, int eventid, string fieldnote)
        {
            // Sized for three 4-byte fields plus one byte per character and the terminating zero,
            // so a 5-character note needs 12 + 6 = 18 bytes.
            byte[] writebuff = new byte[sizeof(Int32) + sizeof(UInt32) + sizeof(Int32) + (fieldnote.Length+1)];
            int offs = 0;
            CopyToByteArray(writebuff, offs, fieldnoteid);
            offs += 4;
            UInt32 t = Utils.DateTime2Time_T(dt);
            CopyToByteArray(writebuff, offs, t);
            offs += 4;
            CopyToByteArray(writebuff, offs, eventid);
            offs += 4;
            byte[] bfield = Utils.StrToByteArray(fieldnote);
            for (int i = 0; i < bfield.Length; i++)
            {
                writebuff[offs] = bfield[i];
                offs++;
            }
            writebuff[offs] = 0;
            offs++;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_WRITE_FIELDNOTE, writebuff);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            fieldnoteid = writemsg.GetObject<Int32>();

            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the note id; only transport failures are reported.
        /// </summary>
        public ReturnCodes DeleteFieldNote(G3Client g3c, int fieldnoteid)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_DELETE_FIELDNOTE, fieldnoteid);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }

            return ReturnCodes.OK;
        }

        /// <summary>
        /// Reads the field notes status as a UInt32.
        /// </summary>
        public ReturnCodes GetFieldNotesStatus(G3Client g3c, ref uint fieldnotesstatus)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_FIELDNOTES_STATUS, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            fieldnotesstatus = writemsg.GetObject<UInt32>();

            return ReturnCodes.OK;
        }
        /// <summary>
        /// true is sent as 1 and false as 0.
        /// </summary>
        public ReturnCodes SetDebugLoopRate(G3Client g3c, bool state)
        {

            int stateval = 0;
            if (state)
            {
                stateval = 1;
            }
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_DEBUGLOOPRATE, stateval);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Reads the remote access state as an Int32.
        /// </summary>
        public ReturnCodes GetRAState(G3Client g3c, ref int retstate)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_RACONFIG, null);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstate = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;

        }
        /// <summary>
        /// Sends the state and user name in one record; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes SetRAConfig(G3Client g3c, int rastate, string rauser, ref int retstat)
        {
            MSG_SET_RACONFIG msg = new MSG_SET_RACONFIG();
            msg.remoteaccess = rastate;
            msg.rauser = rauser;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_RACONFIG, msg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Takes status and MAC address text from one reply record.
        /// </summary>
        public ReturnCodes GetMACAddr(G3Client g3c, ref string macaddr, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_MACADDR, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_GET_MACADDR resp = writemsg.GetObject<MSG_GET_MACADDR>();
            retstat = resp.retstat;
            macaddr = resp.macaddr;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Reads the hardware failure status as an Int32.
        /// </summary>
        public ReturnCodes GetHWFailStatus(G3Client g3c, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_HWFAIL_STATUS, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the charge time; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes SetChargerTime(G3Client g3c, int chargetime, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_CHARGETIME, chargetime);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Takes charge time and charger state from one reply record.
        /// </summary>
        public ReturnCodes GetChargerInfo(G3Client g3c, ref int chargetime, ref int chargestate)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_GET_CHARGE_INFO, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_CHARGER_STATUS resp = writemsg.GetObject<MSG_CHARGER_STATUS>();
            chargetime = resp.chargertime;
            chargestate = resp.chargerstate;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the charger state; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes SetChargerState(G3Client g3c, int chargestate, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SET_CHARGER_STATE, chargestate);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }

        /// <summary>
        /// state is the payload; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes DebugTest1(G3Client g3c, int state, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_DEBUG_TEST1, state);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// state is the payload; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes DebugTest2(G3Client g3c, int state, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_DEBUG_TEST2, state);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Sends the new state and file name in one record; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes SimLoadWaveform(G3Client g3c, int newstate, string fname, ref int retstat)
        {
            MSG_SIM_LOADWAVEFORM msg = new MSG_SIM_LOADWAVEFORM();
            msg.newstate = newstate;
            msg.fname = fname;
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SIM_LOADWAVEFORM, msg);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Takes status and simulator state from one reply record.
        /// </summary>
        public ReturnCodes SimGetStatus(G3Client g3c, ref int status, ref int simstate)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SIM_GETSTATUS, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            MSG_GET_SIMSTATUS resp = writemsg.GetObject<MSG_GET_SIMSTATUS>();
            status = resp.status;
            simstate = resp.simstate;
            return ReturnCodes.OK;
        }
        /// <summary>
        /// syshalt is the payload; the reply Int32 is the status.
        /// </summary>
        public ReturnCodes GenerateDSPFaultTest(G3Client g3c, int syshalt, ref int retstat)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_DEBUGGEN_DSPFAULT, syshalt);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }
            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            retstat = writemsg.GetObject<Int32>();
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Returns a new list on each call. After a 4-byte status come 40-byte records of start,
        /// end and a 32-byte file name, so a 124-byte reply holds 3 records.
        /// </summary>
        public ReturnCodes SimGetConfig(G3Client g3c, ref int retstat, ref List<SimConfig> simconfig)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SIM_GET_CONFIG, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            simconfig = new List<SimConfig>();
            byte[] data = writemsg.GetData();
            int offs = 0;
            retstat = BitConverter.ToInt32(data, offs);
            offs += 4;
            int len = (data.Length - offs) / 40;
            for (int i = 0; i < len; i++)
            {
                int s1 = BitConverter.ToInt32(data, offs);
                offs += 4;
                int s2 = BitConverter.ToInt32(data, offs);
                offs += 4;
                // Encoding.Default is the system code page; the trim removes the zero padding and
                // nothing else.
                string fname = System.Text.Encoding.Default.GetString(data, offs, 32).TrimEnd(new char[] { (char)0 });
                offs += 32;
                SimConfig sc = new SimConfig();
                sc.start = s1;
                sc.end = s2;
                sc.fname = fname;
                simconfig.Add(sc);
            }
            return ReturnCodes.OK;
        }
        public ReturnCodes SimGetButtonConfig(G3Client g3c, ref int retstat, ref List<SimButtonConfig> simbuttonconfig)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SIM_GET_BUTTON_CONFIG, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            if (retstat >= 0)
            {
                simbuttonconfig = new List<SimButtonConfig>();
                byte[] data = writemsg.GetData();
                int offs = 0;
                retstat = BitConverter.ToInt32(data, offs);
                offs += 4;
                // Button records are 60 bytes: state, new state, a 20-byte label and a 32-byte
                // file name, with zero padding trimmed from both text fields.
                int len = (data.Length - offs) / 60;
                for (int i = 0; i < len; i++)
                {
                    int s1 = BitConverter.ToInt32(data, offs);
                    offs += 4;
                    int s2 = BitConverter.ToInt32(data, offs);
                    offs += 4;
                    string label = System.Text.Encoding.Default.GetString(data, offs, 20).TrimEnd(new char[] { (char)0 });
                    offs += 20;
                    string fname = System.Text.Encoding.Default.GetString(data, offs, 32).TrimEnd(new char[] { (char)0 });
                    offs += 32;
                    SimButtonConfig sc = new SimButtonConfig();
                    sc.state = s1;
                    sc.newstate = s2;
                    sc.label = label;
                    sc.fname = fname;
                    simbuttonconfig.Add(sc);
                }
            }
            return ReturnCodes.OK;
        }

        /// <summary>
        /// Folder names come in 20-byte slots with zero padding trimmed; an empty reply gives an
        /// empty list.
        /// </summary>
        public ReturnCodes SimGetFolderList(G3Client g3c, ref List<string> folders)
        {

            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SIM_GET_FOLDERLIST, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            folders = new List<string>();
            if (writemsg.GetSz() > 0)
            {
                byte[] data = writemsg.GetData();
                int offs = 0;
                int len = data.Length / 20;
                if (len > 0)
                {
                    for (int i = 0; i < len; i++)
                    {
                        string folder = System.Text.Encoding.Default.GetString(data, offs, 20).TrimEnd(new char[] { (char)0 });
                        folders.Add(folder);
                        offs += 20;
                    }
                }
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Encodes the folder into a 32-byte zero-padded field, so longer names are cut off at 32
        /// bytes.
        /// </summary>
        public ReturnCodes SimSetFolder(G3Client g3c, string folder)
        {
            byte[] buff = Utils.StrToByteArray(folder);
            byte[] payload = new byte[32];
            for (int i = 0; i < payload.Length; i++)
            {
                if (i < buff.Length)
                {
                    payload[i] = buff[i];
                }
                else
                {
                    payload[i] = 0;
                }
            }
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SIM_SET_FOLDER, payload);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            return ReturnCodes.OK;
        }
        /// <summary>
        /// Reads the folder name from the first 32 bytes of the reply, trimming zero padding.
        /// </summary>
        public ReturnCodes SimGetFolder(G3Client g3c, ref string folder)
        {
            EPAMsg writemsg = new EPAMsg(EPAMsg.EPA_SIM_GET_FOLDER, 0);
            if (g3c.WriteMsg(writemsg) < 0)
            {
                return ReturnCodes.WRITE_FAILED;
            }

            if (g3c.ReadMsg(writemsg) < 0)
            {
                return ReturnCodes.READ_FAILED;
            }
            byte[] data = writemsg.GetData();
            folder = System.Text.Encoding.Default.GetString(data, 0, 32).TrimEnd(new char[] { (char)0 });
            return ReturnCodes.OK;
        }
    }
}
