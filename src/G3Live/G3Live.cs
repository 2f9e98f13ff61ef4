/*
 * Fixed binary layouts for messages passed between managed and native code by the interop
 * marshaler: requests that carry a pid, responses that open with a status field followed by
 * readings, and whole configuration blocks. Most structs use sequential layout with Pack = 1, so
 * fields sit back to back in declaration order and each byte offset is the sum of the sizes before
 * it. Inline strings and arrays take a fixed width from SizeConst, and some structs keep a
 * matching constant for counts or strides. PeriphConfigStruct, MSG_PERIPHNOTETYPE, SystemTime and
 * TimeZoneInformation are embedded in larger messages, so changing one shifts every layout that
 * contains it.
 */
using System;
using System.Runtime.InteropServices;

namespace G3Live
{
    /// <summary>
    /// The layout is 44 bytes: a 4-byte ntpenable followed by 40 ANSI bytes for the server name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_NTP_START
    {
        public Int32 ntpenable;
        /// <summary>
        /// ByValTStr cuts a longer string to 39 characters and writes a terminating null, so the
        /// usable length is one less than SizeConst.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] 
        public string ntpserver;
    }

    /// <summary>
    /// Holds only the 40-byte server field, the same width and encoding as ntpserver in
    /// MSG_NTP_START and MSG_SYS_CONFIG, so a value fits all three unchanged.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_NTP_SYNC_TEST
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string ntpserver;
    }

    /// <summary>
    /// The layout is 804 bytes: a 4-byte retstat, then 100 PeriphConfigStruct entries of 8 bytes
    /// each (4 + 100 × 8).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_PERIPHCONFIG
    {
        /// <summary>
        /// Keep this equal to the SizeConst below; the attribute carries its own literal 100, so
        /// changing one does not change the other.
        /// </summary>
        public const int NUM_PERIPHS = 100;
        public Int32 retstat;
        /// <summary>
        /// When marshaling to native memory the array must hold 100 entries; a shorter array makes
        /// the marshaler throw.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public PeriphConfigStruct[] pconfig;
    }

    /// <summary>
    /// The layout is 3604 bytes: a 4-byte retstat plus 100 MSG_PERIPHNOTETYPE records of 36 bytes
    /// (4 + 100 × 36).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_PERIPHNOTES
    {
        /// <summary>
        /// Must stay equal to the SizeConst of pnotes, for the same reason as in MSG_PERIPHCONFIG.
        /// </summary>
        public const int NUM_PERIPHS = 100;
        public Int32 retstat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public MSG_PERIPHNOTETYPE[] pnotes;
    }

    /// <summary>
    /// Carries a raw pointer instead of an inline array, so its size follows process bitness: 8
    /// bytes in a 32-bit process and 12 in a 64-bit one. The pointer sits unaligned at offset 4
    /// because of Pack = 1, and the marshaler copies only the address, not what it points to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_PERIPHNOTES2
    {
        public Int32 retstat;
        public IntPtr data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_PERIPHNOTETYPE
    {
        /// <summary>
        /// 36 is the marshaled size, a 4-byte pid plus 32 ANSI bytes of note, and also the stride
        /// between records in MSG_PERIPHNOTES.
        /// </summary>
        public const int SIZE = 36;
        public uint pid;
        /// <summary>
        /// Notes longer than 31 characters are cut to leave room for the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string note;
    }

    /// <summary>
    /// The layout is 188 bytes: a 4-byte stat, eight arrays of 4 floats (8 × 16 = 128), then thd
    /// and maxthd of 7 floats each (2 × 28 = 56).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_POWER_DISPVALS
    {
        public int stat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] realpower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] fundrealpower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] apppower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] fundapppower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] reacpower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] phaseangle;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] pf;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] fundpf;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] thd;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] maxthd;
    }

    /// <summary>
    /// Same field names as MSG_POWER_DISPVALS but wider arrays, so the two are not interchangeable:
    /// 4 + seven arrays of 7 floats (196) + phaseangle of 6 (24) + thd and maxthd of 9 (72) = 296
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_POWER_DISPVALS2
    {
        public int stat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] realpower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] fundrealpower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] apppower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] fundapppower;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] reacpower;
        /// <summary>
        /// phaseangle has 6 entries here, one fewer than its neighbours, so every later offset is 4
        /// bytes lower than a 7-entry array would give.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] phaseangle;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] pf;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public float[] fundpf;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public float[] thd;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public float[] maxthd;
    }

    /// <summary>
    /// retstat is 16-bit here, unlike the Int32 status in MSG_READ_ADS2, so vals begins at offset 2
    /// and the whole block is 2 + 32 × 2 = 66 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_ADS
    {
        /// <summary>
        /// Must stay equal to the SizeConst of vals.
        /// </summary>
        public const int NUM_ADS_16 = 32;
        public UInt16 retstat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public UInt16[] vals;
    }

    /// <summary>
    /// The layout is 64 bytes: an Int32 retstat plus 15 Int32 values, byte for byte the same as
    /// MSG_READ_CAL_ADS2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_ADS2
    {
        public const int NUM_ADS_32 = 15;
        public Int32 retstat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public Int32[] vals;
    }

    /// <summary>
    /// Request holding only a 4-byte pid; MSG_READ_DCAMPS, MSG_READ_DCV, MSG_READ_DUST,
    /// MSG_READ_HIGHTEMP and MSG_READ_TEMP_HUM share this shape.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_AIRP
    {
        public UInt32 pid;
    }

    /// <summary>
    /// The layout is 8 bytes: a status, then one float reading at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_AIRP_RESP
    {
        public Int32 stat;
        public float airp;
    }

    /// <summary>
    /// The layout is 34 bytes: a 16-bit retstat, then 16 UInt16 values, half the count of
    /// MSG_READ_ADS.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_CAL_ADS
    {
        public const int NUM_ADS_16 = 16;
        public UInt16 retstat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public UInt16[] vals;
    }

    /// <summary>
    /// Same 64-byte layout as MSG_READ_ADS2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_CAL_ADS2
    {
        public const int NUM_ADS_32 = 15;
        public Int32 retstat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public Int32[] vals;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DCAMPS
    {
        public UInt32 pid;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DCAMPS_RESP
    {
        public int stat;
        public float dca;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DCV
    {
        public UInt32 pid;
    }

    /// <summary>
    /// The layout is 12 bytes, with dcval at offset 4 and batval at offset 8. Its first 8 bytes
    /// match MSG_READ_DCV_RESP, with one float added at the end.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DCV2_RESP
    {
        public Int32 stat;
        public float dcval;
        public float batval;
    }

    /// <summary>
    /// The layout is 48 bytes: a status plus 11 floats.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DCVX_RESP
    {
        public Int32 stat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public float[] dcvxals;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DCV_RESP
    {
        public Int32 stat;
        public float dcval;
    }

    /// <summary>
    /// The layout is 28 bytes in the order stat, temp, two dcvvals, two dcivals, watts, which puts
    /// watts at offset 24.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DCW_RESP
    {
        public Int32 stat;
        public float temp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] dcvvals;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] dcivals;
        public float watts;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DUST
    {
        public UInt32 pid;
    }

    /// <summary>
    /// Unlike the other reading responses, dust is an int rather than a float, so bytes 4 to 7 are
    /// read as a 32-bit integer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_DUST_RESP
    {
        public int stat;
        public int dust;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_HIGHTEMP
    {
        public UInt32 pid;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_HIGHTEMP_RESP
    {
        public Int32 stat;
        public float htemp;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_SYSLOG_RESP
    {
        public const int LOGRECORD_MSIZE = 64;
        public UInt32 idx;
        /// <summary>
        /// Only the address is marshaled, so the struct is 8 or 12 bytes depending on bitness; the
        /// bytes it points to stay in native memory and must be read from there separately.
        /// </summary>
        public IntPtr data;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_TEMP_HUM
    {
        public UInt32 pid;
    }

    /// <summary>
    /// The layout is 12 bytes: stat, then temp at offset 4 and hum at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_READ_TEMP_HUM_RESP
    {
        public int stat;
        public float temp;
        public float hum;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_RESET_MINMAX
    {
        public Int32 resetarg;
    }

    /// <summary>
    /// The layout is 6 bytes of three 16-bit fields; with Pack = 1 no padding rounds it up to 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_SET_HF_TRIG
    {
        public UInt16 chan;
        public UInt16 lotrig;
        public UInt16 hitrig;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_SET_INVERTCURR_RESP
    {
        public Int32 stat;
    }

    /// <summary>
    /// The layout is 20 bytes: an Int32 and a 16-byte ANSI name that keeps at most 15 characters.
    /// The same pair appears as remoteaccess and rauser in MSG_SYS_CONFIG.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_SET_RACONFIG
    {
        public Int32 remoteaccess;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string rauser;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_SET_SWELL_STATE
    {
        public Int32 state;
        public Int32 duration;
    };

    /// <summary>
    /// Explicit offsets pin each field: tme takes bytes 0 to 7 and tz starts at 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Unicode)]
    public struct MSG_SET_TIME
    {
        [FieldOffset(0)]
        public UInt64 tme;
        [FieldOffset(8)]
        public TimeZoneInformation tz;
        /// <summary>
        /// 180 follows from tz being 172 bytes (4 + 64 + 16 + 4 + 64 + 16 + 4), so 8 + 172 = 180
        /// and millis ends a 184-byte block; any change to TimeZoneInformation must move this
        /// offset with it.
        /// </summary>
        [FieldOffset(180)]
        public Int32 millis;
    }

    /// <summary>
    /// The layout is 36 bytes: an Int32 newstate, then a 32-byte ANSI file name, so names beyond 31
    /// characters are cut.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_SIM_LOADWAVEFORM
    {
        public Int32 newstate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string fname;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_STORE_DCWSNAPSHOT_MSG
    {
        public UInt32 dt;
        public UInt32 pid;
        /// <summary>
        /// The length works out to 2 × 128 × 3 = 768 elements, placed after the 8 bytes of dt and
        /// pid, so the array starts at offset 8 and must hold 768 entries before marshaling out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2 * 128 * 3)]
        public DCW_VALS[] dcwvals;
    }
    /// <summary>
    /// The layout is 8 bytes: status, then evid at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_STORE_DCWSNAPSHOT_RESP
    {
        public Int32 status;
        public Int32 evid;
    }

    /// <summary>
    /// Full configuration block of 668 bytes when marshaled. Field order is the byte layout, so
    /// inserting, removing or retyping any field moves every later offset; for example ver sits at
    /// 0, systemid at 4, siteid at 24, acfreq at 44 and vsamprate at 48.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_SYS_CONFIG
    {
        public Int32 ver;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string systemid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string siteid;
        public float acfreq;
        public Int32 vsamprate;
        public Int32 csamprate;
        public Int32 dustsamprate;
        public Int32 dcvsamprate;
        public Int32 thsamprate;
        public Int32 acfreqlograte;
        public Int32 rmsvlograte;
        public Int32 rmsclograte;
        public Int32 dclograte;
        public Int32 dustlograte;
        public Int32 airplograte;
        public Int32 temphumlograte;
        public Int32 snapshottime;
        public Int32 snapshotdelay;
        public float gaintestlimit;
        public Int32 renomlimit;
        public Int32 zerovoltlimit;
        public float sagstart;
        public float sagend;
        public float surgestart;
        public float surgeend;
        public Int32 hfmaxevts;
        public Int32 hfminevts;
        public Int32 hftimelimit;
        public Int32 autostart;
        public Int32 lastsamplestate;
        public Int32 weeklog;
        public float currmax;
        public Int32 hfsensmin;
        public Int32 shapesensmin;
        public Int32 timeoffset;
        public Int32 weeklylogslimit;
        public Int32 hfsensminng;
        public Int32 shapesensminng;
        public UInt32 evid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string logspath;
        public Int32 sagsurgelimit;
        public Int32 isdst;
        /// <summary>
        /// Only 10 entries here, against 100 in MSG_PERIPHCONFIG; at 8 bytes each the array takes
        /// 80 bytes and must hold 10 elements before marshaling out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public PeriphConfigStruct[] pconfig;
        public Int32 enablewireless;
        public Int32 enabletemphum;
        public Int32 tempmode;
        public Int32 enableairp;
        public Int32 enabledcv;
        public Int32 enablealarms;
        public Int32 resetonusb;
        public float gcurrthresh;
        public Int32 gcurrlimit;
        public Int32 phaseangle;
        /// <summary>
        /// Five floats (20 bytes); the array must be sized 5 before marshaling out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public float[] invertcurr;
        public Int32 enableharms;
        public Int32 harmlograte;
        public Int32 enablepower;
        public Int32 powerlograte;
        public Int32 usbdloadtype;
        public Int32 extendedcurr;
        public float currmult;
        public float rtcoffset;
        public Int32 sagsurgequiettime;
        public Int32 pfailquiettime;
        public Int32 swellmaxdur;
        public Int32 swellprebuff;
        public Int32 acfreqmode;
        public float acfreqband;
        public Int32 acfreqtime;
        public Int32 onbatterytime;
        public Int32 enablethd;
        public Int32 thdlograte;
        public Int32 enablemv;
        public float mvvmult;
        public float mvcmult;
        public Int32 enablepsnapshot;
        public Int32 psnapshottime;
        public Int32 enablesymcomp;
        public Int32 symcomplograte;
        public Int32 currtrigenable;
        public Int32 gcurrtrigenable;
        public float currtrigamps;
        public Int32 currtriglimit;
        public Int32 currrenomlimit;
        public Int32 swellend;
        public Int32 enablepa;
        public Int32 palograte;
        public Int32 netpower;
        public Int32 remotesync;
        public Int32 enableresetswell;
        public Int32 symmcompseq;
        public Int32 symmcompmode;
        public Int32 digint;
        public Int32 neutrigenable;
        public float neutrigamps;
        public Int32 neutriglimit;
        public float neumult;
        public float gndmult;
        public Int32 phasecurrtype;
        public Int32 neucurrtype;
        public Int32 gndcurrtype;
        public Int32 fpinfo;
        public Int32 fpperiphid;
        public Int32 fpperiphchan;
        public Int32 temphumlogratesecs;
        public Int32 swellpostbuff;
        public float dspclockadj;
        public Int32 ntpenable;
        /// <summary>
        /// Same 40-byte width as MSG_NTP_START.ntpserver, so a value copied between them is not
        /// shortened.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string ntpserver;
        public Int32 ntptimeout;
        public Int32 currsettle;
        public Int32 fullcyclerms;
        public Int32 snapshotspc;
        public Int32 wcspc;
        public Int32 remoteaccess;
        /// <summary>
        /// Same 16-byte width as MSG_SET_RACONFIG.rauser.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string rauser;
        public UInt32 calexpdate;
        public Int32 simulator;
        public Int32 ppvolttrigenable;
        public Int32 enabletransients;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_TAKE_SNAPSHOT
    {
        public UInt32 val;
    }

    /// <summary>
    /// The layout is 12 bytes: retstat, then evid at offset 4 and dt at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_TAKE_SNAPSHOT_RESP
    {
        public Int32 retstat;
        public UInt32 evid;
        public UInt32 dt;
    }

    /// <summary>
    /// The layout is 328 bytes: two Int32 values, two 64-byte strings, autoip at offset 136, then
    /// three more 64-byte strings (8 + 128 + 4 + 192). Each string keeps at most 63 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_WIFICONFIG
    {
        public Int32 retval;
        public Int32 mode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string network;			/// Network SSID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string key;			/// Security key
        public Int32 autoip;			/// AUTO IP FLAG
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string ipaddress;		/// IP ADDRESS
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string subnetmask;		/// SUBNET MASK
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string gateway;		/// GATEWAY
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_WRITE_CONFIG_RESP
    {
        public Int32 retstat;
    }

    /// <summary>
    /// Pack = 4 differs from the other structs but adds no padding here, since both fields are runs
    /// of single-byte characters; the block is 50 + 20 = 70 bytes, with fname at offset 50.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    public struct MSG_WRITE_LOGDATAFILE
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string siteid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string fname;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct MSG_WRITE_LOGFILE_RESP
    {
        public Int32 stat;
    }

    /// <summary>
    /// The layout is 8 bytes, matching SIZE: pid, then ptype, both 32-bit. ptype is an Int32 rather
    /// than PeriphType, so assigning an enum value needs an explicit cast; the enum's default int
    /// base has the same width.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct PeriphConfigStruct
    {
        public const int SIZE = 8;
        public UInt32 pid;
        public Int32 ptype;
    }

    /// <summary>
    /// Values run from 0 to 11 in steps of one, so LAST equals the number of entries before it.
    /// </summary>
    public enum PeriphType
    {
        NONE = (0),
        HOST = (1),
        TEMPHUM = (2),
        DUST = (3),
        AIRPRESS = (4),
        DCVOLTS = (5),
        HIGHTEMP = (6),
        DCAMPS = (7),
        DCVOLTS10 = (8),
        DCW = (9),
        DCW_TEST_FIXTURE = (10),
        LAST = (11)
    }


    /// <summary>
    /// The layout is 16 bytes: eight 16-bit fields in the Windows SYSTEMTIME order, with DayOfWeek
    /// before Day; reordering them would shift every later field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SystemTime
    {
        public short Year;
        public short Month;
        public short DayOfWeek;
        public short Day;
        public short Hour;
        public short Minute;
        public short Second;
        public short Milliseconds;
    }
    /// <summary>
    /// Has the field order and 172-byte size of the Windows TIME_ZONE_INFORMATION structure.
    /// CharSet.Unicode makes the names UTF-16, so each takes 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TimeZoneInformation
    {
        public Int32 Bias;
        /// <summary>
        /// A 32-character UTF-16 name keeps at most 31 characters plus the terminating null;
        /// DaylightName follows the same rule.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string StandardName;
        public SystemTime StandardDate;
        public Int32 StandardBias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DaylightName;
        public SystemTime DaylightDate;
        public Int32 DaylightBias;
    }
}
