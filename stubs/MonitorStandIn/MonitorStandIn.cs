// Stands in for the power-quality monitor device on its TCP link (port 6606), written from the
// program's client side (src/G3Live: G3Client, G3Commands, the message structs). It serves one
// folder as the monitor's one site: the site's files, its configuration and its system logs all
// come from that folder. Start: mono MonitorStandIn.exe <site folder> [port]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MonitorStandIn
{
    class Program
    {
        // Command codes the sync job sends (G3_CMDS in the program).
        const int GET_FILELIST = 1102;
        const int GET_SITEID = 1112;
        const int GET_EXTSITELIST = 1114;
        const int GET_EXTLOGFILE = 1116;
        const int GET_FILE_SIZE = 1124;
        const int GET_FILE_SIZE2 = 1192;
        const int GET_EXTLOGFILE2 = 1194;
        const int READ_CONFIG = 2210;
        const int READ_SYSLOG = 2214;
        const int GET_CESYSLOG = 2234;

        const int HEADER_SIZE = 80;         // FileHeader: EPAID, SiteID, Version, Model, char[20] each
        const int SYS_CONFIG_SIZE = 668;    // MSG_SYS_CONFIG: ver at 0, siteid[20] at 24
        const int CONFIG_VERSION = 52;      // first version with the 64-bit size/data requests
        const int SITEID_SIZE = 50;         // MSG_EXTSITEID
        const int FNAME_SIZE = 20;          // MSG_FILEID
        const int MAX_FILES = 500;          // names in one MSG_GET_FILELIST_RESP
        const int MAX_PAYLOAD = 65535;      // the frame's u16 length
        const int LOGRECORD_MSIZE = 64;     // syslog record: u32 time_t, then the message
        const int LOGRECORD_SIZE = 4 + LOGRECORD_MSIZE;
        const string DSPLOG_FNAME = "DSPSys.log";
        const string MONLOG_FNAME = "MonSys.log";

        static string m_Folder;

        static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: MonitorStandIn.exe <site folder> [port]");
                return 1;
            }
            m_Folder = Path.GetFullPath(args[0]);
            int port = (args.Length > 1 ? int.Parse(args[1]) : 6606);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.Error.WriteLine("Monitor stand-in: site " + SiteID() + " from " + m_Folder + " on 127.0.0.1:" + port);
            for (; ; )
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread t = new Thread(() => Serve(client));
                t.IsBackground = true;
                t.Start();
            }
        }

        // One connection: any number of requests, each u16 cmd, u16 len, payload (little-endian).
        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    byte[] head = new byte[4];
                    while (ReadAll(stream, head, 0, 4))
                    {
                        int cmd = BitConverter.ToUInt16(head, 0);
                        byte[] req = new byte[BitConverter.ToUInt16(head, 2)];
                        if (!ReadAll(stream, req, 0, req.Length))
                            break;
                        byte[] resp = Answer(cmd, req);
                        byte[] frame = new byte[4 + resp.Length];
                        Array.Copy(BitConverter.GetBytes((ushort)cmd), 0, frame, 0, 2);
                        Array.Copy(BitConverter.GetBytes((ushort)resp.Length), 0, frame, 2, 2);
                        Array.Copy(resp, 0, frame, 4, resp.Length);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }

        static bool ReadAll(Stream s, byte[] buff, int offs, int len)
        {
            int count = 0;
            while (count < len)
            {
                int rc = s.Read(buff, offs + count, len - count);
                if (rc <= 0)
                    return false;
                count += rc;
            }
            return true;
        }

        static byte[] Answer(int cmd, byte[] req)
        {
            switch (cmd)
            {
                case READ_CONFIG:
                    return SysConfig();
                case GET_EXTSITELIST:
                case GET_SITEID:
                    return Str(SiteID(), SITEID_SIZE);
                case GET_FILELIST:
                    return FileList(req);
                case GET_FILE_SIZE:
                case GET_FILE_SIZE2:
                    {
                        string fpath = SiteFile(req);
                        long fsize = (fpath == null ? -1 : new FileInfo(fpath).Length);
                        return (cmd == GET_FILE_SIZE ? BitConverter.GetBytes((int)fsize) : BitConverter.GetBytes(fsize));
                    }
                case GET_EXTLOGFILE:
                case GET_EXTLOGFILE2:
                    return FileData(req, cmd == GET_EXTLOGFILE2);
                case READ_SYSLOG:
                    return SysLog(req, DspLogRecords());
                case GET_CESYSLOG:
                    {
                        string fpath = Path.Combine(m_Folder, MONLOG_FNAME);
                        return SysLog(req, File.Exists(fpath) ? File.ReadAllBytes(fpath) : new byte[0]);
                    }
                default:
                    Console.Error.WriteLine("Unknown command " + cmd + " (" + req.Length + " bytes), answered -1");
                    return BitConverter.GetBytes(-1);
            }
        }

        // The site ID is the SiteID field of the site's file headers; the folder name where no
        // file has one.
        static string SiteID()
        {
            foreach (string fpath in SiteFiles())
            {
                string id = HeaderField(fpath, 1);
                if (id != "")
                    return id;
            }
            return Path.GetFileName(m_Folder);
        }

        static string HeaderField(string fpath, int field)
        {
            if (!fpath.EndsWith(".lgd", StringComparison.OrdinalIgnoreCase))
                return "";
            byte[] head = new byte[HEADER_SIZE];
            using (FileStream fs = File.OpenRead(fpath))
            {
                if (!ReadAll(fs, head, 0, HEADER_SIZE))
                    return "";
            }
            return CStr(head, field * 20, 20);
        }

        // The last configuration image logged in Setup.lgd (after its header, records of u32
        // evid, u32 time, u32 size, image), otherwise one holding only the version; with the
        // site ID at 24. The program reads only the version.
        static byte[] SysConfig()
        {
            byte[] cfg = new byte[SYS_CONFIG_SIZE];
            Array.Copy(BitConverter.GetBytes(CONFIG_VERSION), cfg, 4);
            string setup = Path.Combine(m_Folder, "Setup.lgd");
            if (File.Exists(setup))
            {
                byte[] data = File.ReadAllBytes(setup);
                int offs = HEADER_SIZE;
                while (offs + 12 <= data.Length)
                {
                    int n = BitConverter.ToInt32(data, offs + 8);
                    if (n < 4 || offs + 12 + n > data.Length)
                        break;
                    Array.Clear(cfg, 0, cfg.Length);
                    Array.Copy(data, offs + 12, cfg, 0, Math.Min(n, cfg.Length));
                    offs += 12 + n;
                }
            }
            Array.Copy(Str(SiteID(), 20), 0, cfg, 24, 20);
            return cfg;
        }

        // The site's files: those directly in the folder whose names fit a MSG_FILEID, less the
        // two system logs, which are read through READ_SYSLOG/READ_MON_SYSLOG.
        static string[] SiteFiles()
        {
            List<string> files = new List<string>();
            foreach (string fpath in Directory.GetFiles(m_Folder))
            {
                string fname = Path.GetFileName(fpath);
                if (fname.Length < FNAME_SIZE && fname != DSPLOG_FNAME && fname != MONLOG_FNAME)
                    files.Add(fpath);
            }
            files.Sort(StringComparer.Ordinal);
            return files.ToArray();
        }

        // MSG_GET_FILELIST (u16 idx, char siteid[50]) -> u16 next idx (0 = last page), names.
        static byte[] FileList(byte[] req)
        {
            string[] files = SiteFiles();
            int idx = (req.Length >= 2 ? BitConverter.ToUInt16(req, 0) : 0);
            if (req.Length < 2 + SITEID_SIZE || CStr(req, 2, SITEID_SIZE) != SiteID())
                files = new string[0];
            int n = Math.Max(0, Math.Min(MAX_FILES, files.Length - idx));
            int next = (idx + n < files.Length ? idx + n : 0);
            byte[] resp = new byte[2 + n * FNAME_SIZE];
            Array.Copy(BitConverter.GetBytes((ushort)next), resp, 2);
            for (int i = 0; i < n; i++)
                Array.Copy(Str(Path.GetFileName(files[idx + i]), FNAME_SIZE), 0, resp, 2 + i * FNAME_SIZE, FNAME_SIZE);
            return resp;
        }

        // The file a request names (siteid[50] at 0, fname[20] at 50), or null if this site has
        // no such file.
        static string SiteFile(byte[] req)
        {
            if (req.Length < SITEID_SIZE + FNAME_SIZE || CStr(req, 0, SITEID_SIZE) != SiteID())
                return null;
            string fname = CStr(req, SITEID_SIZE, FNAME_SIZE);
            foreach (string fpath in SiteFiles())
            {
                if (Path.GetFileName(fpath) == fname)
                    return fpath;
            }
            return null;
        }

        // MSG_GET_LOGDATAFILE(2): siteid, fname, idx (i32, or i64 in the "2" form) at 72 ->
        // next idx (same width; 0 = end, -1 = not found), then the file's bytes from idx.
        static byte[] FileData(byte[] req, bool form2)
        {
            int isz = (form2 ? 8 : 4);
            string fpath = SiteFile(req);
            if (fpath == null || req.Length < 72 + isz)
                return (form2 ? BitConverter.GetBytes(-1L) : BitConverter.GetBytes(-1));
            long idx = (form2 ? BitConverter.ToInt64(req, 72) : BitConverter.ToInt32(req, 72));
            using (FileStream fs = File.OpenRead(fpath))
            {
                long size = fs.Length;
                int n = (int)Math.Max(0, Math.Min(MAX_PAYLOAD - isz, size - idx));
                long next = (idx + n < size ? idx + n : 0);
                byte[] resp = new byte[isz + n];
                Array.Copy(form2 ? BitConverter.GetBytes(next) : BitConverter.GetBytes((int)next), resp, isz);
                if (n > 0)
                {
                    fs.Seek(idx, SeekOrigin.Begin);
                    ReadAll(fs, resp, isz, n);
                }
                return resp;
            }
        }

        // u32 record idx -> u32 next idx (0 = last page), then whole records from idx.
        static byte[] SysLog(byte[] req, byte[] records)
        {
            long idx = (req.Length >= 4 ? BitConverter.ToUInt32(req, 0) : 0);
            int nrec = (records.Length + LOGRECORD_SIZE - 1) / LOGRECORD_SIZE;
            int n = (int)Math.Max(0, Math.Min((MAX_PAYLOAD - 4) / LOGRECORD_SIZE, nrec - idx));
            uint next = (uint)(idx + n < nrec ? idx + n : 0);
            int offs = (int)Math.Min(records.Length, idx * LOGRECORD_SIZE);
            int len = Math.Min(records.Length - offs, n * LOGRECORD_SIZE);
            byte[] resp = new byte[4 + len];
            Array.Copy(BitConverter.GetBytes(next), resp, 4);
            Array.Copy(records, offs, resp, 4, len);
            return resp;
        }

        // DSPSys.log is the text the program writes from these records: "MMM dd, yy HH:mm:ss<tab>message".
        static byte[] DspLogRecords()
        {
            string fpath = Path.Combine(m_Folder, DSPLOG_FNAME);
            if (!File.Exists(fpath))
                return new byte[0];
            string[] lines = File.ReadAllLines(fpath);
            byte[] records = new byte[lines.Length * LOGRECORD_SIZE];
            for (int i = 0; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split(new char[] { '\t' }, 2);
                DateTime dt;
                uint tmark = 0;
                string msg = lines[i];
                if (parts.Length == 2 && DateTime.TryParseExact(parts[0], "MMM dd, yy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    tmark = (uint)(dt - new DateTime(1970, 1, 1)).TotalSeconds;
                    msg = parts[1];
                }
                Array.Copy(BitConverter.GetBytes(tmark), 0, records, i * LOGRECORD_SIZE, 4);
                Array.Copy(Str(msg, LOGRECORD_MSIZE), 0, records, i * LOGRECORD_SIZE + 4, LOGRECORD_MSIZE);
            }
            return records;
        }

        // A fixed-width, NUL-padded ANSI field, cut to size - 1 characters.
        static byte[] Str(string s, int size)
        {
            byte[] b = new byte[size];
            byte[] src = Encoding.Default.GetBytes(s);
            Array.Copy(src, b, Math.Min(src.Length, size - 1));
            return b;
        }

        static string CStr(byte[] b, int offs, int size)
        {
            string s = Encoding.Default.GetString(b, offs, Math.Min(size, b.Length - offs));
            int end = s.IndexOf('\0');
            return (end >= 0 ? s.Substring(0, end) : s);
        }
    }
}
