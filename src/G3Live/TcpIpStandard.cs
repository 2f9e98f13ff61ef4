/*
 * Declares fixed-layout value types that the interop marshaller converts to and from flat byte
 * blocks, plus an enum of numeric command codes and an enum of RAID states. The structs have no
 * methods. Their attributes fix field order, packing, and the byte length of every string and
 * array, so Marshal.SizeOf and the structure-to-pointer conversions always give the same sizes and
 * offsets. Several structs embed others by value, such as MSG_ALARM_CONFIG_RESP around
 * MSG_ALARM_CONFIG, or hold fixed arrays of small structs. No state is shared and no call order is
 * needed. With the default Ansi charset, each ByValTStr SizeConst is a byte count that includes
 * the terminating null, so a field of 20 holds at most 19 characters.
 */
namespace G3Live
{
	using System;
	using System.Runtime.InteropServices;
	using System.Timers;
	using System.Windows.Forms;
	using System.Net.Sockets;

	/// <summary>
	/// Each member has an explicit value, so reordering or inserting members leaves existing codes
	/// unchanged. Every value is even and the values fall into ranges: 1000–1196, 1200–1260, 1300,
	/// then 2000 upward to 2614. C# accepts two members with the same value without error, so a new
	/// member needs a value that is not already taken.
	/// </summary>
	public enum G3_CMDS
	{
		TEST_CONNECT = 1000,
		G3MON_COMM_TEST = 1002,
		GET_REVS = 1006,
		REBOOT = 1008,
		GET_TIME = 1010,
		SET_TIME = 1012,
		GET_TIMEZONE = 1014,
		GET_FILELIST = 1102,
		DELETE_SITE = 1106,
		SITE_EXISTS = 1108,
		SET_SITEID = 1110,
		GET_SITEID = 1112,
		GET_EXTSITELIST = 1114,
		GET_EXTLOGFILE = 1116,
		GET_CURRLOGDIR = 1118,
		GET_OS_VERSION = 1122,
		GET_FILE_SIZE = 1124,
		SETUPFIXTURE_ENABLE = 1126,
		GET_LOGSFREE = 1128,
		WRITE_LOGFILE = 1130,
		GET_HEADERINFO = 1132,
		GET_NETCONFIG = 1134,
		SET_NETCONFIG = 1136,
		GET_WIFICONFIG = 1138,
		SET_WIFICONFIG = 1140,
		SEND_TESTEMAIL = 1144,
		GET_TESTEMAIL_STAT = 1146,
		GET_LOGSFREE2 = 1152,
		GET_SITEINFO = 1154,
		GET_SITEINFO2 = 1156,
		UPLOAD_FILE = 1158,
		RESET_AUTOSTART = 1162,
		START_CLOCKTEST = 1164,
		GET_CLOCKTEST_STATE = 1166,
		NTP_SYNC_TEST = 1168,
		NTP_SYNC_CANCEL = 1170,
		GET_NTP_SYNC_STATE = 1172,
		GET_NTP_OFFSET = 1174,
		NTP_START = 1176,
		UPLOAD_SNAPSHOT = 1178,
		WRITE_FIELD_NOTE = 1180,
		READ_FIELD_NOTE = 1182,
		DELETE_FIELD_NOTE = 1184,
		GET_FIELD_NOTE_STATUS = 1186,
		SHUTDOWN_NOW = 1188,
		GET_NTPDAILYCORR = 1190,
		GET_FILE_SIZE2 = 1192,
		GET_EXTLOGFILE2 = 1194,
		GET_MACADDR = 1196,

		GET_PTYPE = 1200,
		READ_TEMP_HUM = 1202,
		READ_DUST = 1204,
		READ_AIRP = 1206,
		READ_DCV = 1208,
		GET_PERIPHNOTES = 1210,
		SET_PERIPHNOTES = 1212,
		GET_PERIPHCONFIG = 1214,
		SET_PERIPHCONFIG = 1216,
		GET_PTYPE_CACHE = 1218,
		GET_TEMPHUM_CACHE = 1220,
		GET_DUST_CACHE = 1222,
		GET_AIRP_CACHE = 1224,
		GET_DCV_CACHE = 1226,
		READ_HIGHTEMP = 1228,
		GET_HIGHTEMP_CACHE = 1230,
		GET_SAT_TYPE = 1232,
		READ_DCAMPS = 1234,
		GET_DCAMPS_CACHE = 1236,
		GET_PERIPHNOTES2 = 1238,
		SET_PERIPHNOTES2 = 1240,
		GET_PERIPHCONFIG2 = 1242,
		SET_PERIPHCONFIG2 = 1244,
		GET_DCVX_CACHE = 1246,
		GET_DCW_CACHE = 1248,
		GET_DCV_CACHE2 = 1250,
		GET_PER_IPADDR = 1252,
		GET_DCWSNAPSHOT = 1254,
		STORE_DCWSNAPSHOT = 1256,
		GET_RA_STATUS = 1258,
		SET_RACONFIG = 1260,
		GET_HWFAIL_STATUS = 1300,

		DSP_COMM_TEST = 2000,
		WRITE_FPGA_PROG = 2020,
		WRITE_DSP_PROG = 2022,
		WRITE_DSP_PROG_NEW = 2026,
		ERASE_DSP_PROG = 2028,
		G6_INIT = 2030,
		GET_ALLOC_EVENTID = 2032,
		ENABLE_SAMPLE = 2102,
		GET_SAMPLE_STATE = 2104,

		READ_ADS = 2200,
		READ_CAL = 2202,
		WRITE_CAL = 2204,
		READ_CONFIG = 2210,		
		WRITE_CONFIG = 2212,		
		READ_SYSLOG = 2214,
		RESET_SYSLOG = 2216,
		LOGS_PFULL = 2218,
		READ_SYSFLOG = 2220,
		RESET_SYSFLOG = 2222,
		GAINTEST = 2226,
		GET_GAINTEST = 2228,
		READ_CAL_ADS = 2230,
		RESET_EVENTID = 2232,
		GET_CESYSLOG = 2234,
		RESET_CESYSLOG = 2236,
		GET_DISP_VALS = 2242,
		READ_ALARMCFG = 2248,
		WRITE_ALARMCFG = 2250,
		GET_SYSTYPE = 2252,
		TAKE_SNAPSHOT = 2260,
		GET_POWER_DISP_VALS = 2262,
		RESET_MINMAX = 2264,
		GET_INVERTCURR = 2266,
		SET_INVERTCURR = 2268,
		GET_GAINTEST_CURR = 2274,
		GET_POWER_DISP_VALS2 = 2280,
		GET_PHASE_ROT = 2282,
		CONTINUE_SITE = 2284,
		SET_EVENT_ID = 2286,

		READ_HFVALS = 2300,
		SET_HF_TRIG = 2302,
		HFRESET = 2304,
		GET_SWELL_STATE = 2306,
		SET_SWELL_STATE = 2308,
		FLUSH_CACHES = 2310,
		READ_ADS_2 = 2312,
		READ_CAL_ADS2 = 2314,
		SET_DDRIFT = 2316,
		LOG_DCW_SNAPSHOT = 2318,

		GET_DEBUG_VALS = 2400,
		SET_DEBUG_VALS = 2402,
		DEBUG_DATA = 2404,
		DEBUG_LOOP_RATE = 2406,
		GET_G6DISPLAY = 2408,
		GET_G6RAID_STATUS = 2410,
		RECOVER_G6RAID = 2412,
		GET_CHARGETIME = 2414,
		SET_CHARGETIME = 2416,
		SET_CHARGESTATE = 2418,
		DEBUG_TEST1 = 2500,
		DEBUG_TEST2 = 2502,
		DEBUG_TEST3 = 2504,
		DSP_FAULTTEST = 2506,

		SIMLOAD_TEST = 2600,
		SIM_LOADWAVEFORM = 2602,
		SIM_GETSTATUS = 2604,
		SIM_GETCONFIG = 2606,
		SIM_GETFOLDERLIST = 2608,
		SIM_SETFOLDER = 2610,
		SIM_GETFOLDER = 2612,
		SIM_GETBUTTONCONFIG = 2614,
	
		/// <summary>
		/// LAST is 3000, above every other member; the highest command below it is 2614.
		/// </summary>
		LAST = 3000,
	}

	/// <summary>
	/// NO_RAID is 0, so default(G6RAID_STATES) and an uninitialised field of this type read as
	/// NO_RAID.
	/// </summary>
	public enum G6RAID_STATES
	{
		NO_RAID = 0,
		CLEAN = 1,
		DEGRADED = 2,
		RECOVERING = 3,
		RESYNCING = 4,
	}

	/// <summary>
	/// Pack = 4 adds padding here. siteid takes bytes 0–49 and fname bytes 50–69, then idx is
	/// aligned up to offset 72. This makes the size 76 rather than the 74 that Pack = 1 would give.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct MSG_GET_LOGDATAFILE 
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=50)]
		public string siteid;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
		public string fname;
		public int idx;
	}													
	/// <summary>
	/// Same string fields as MSG_GET_LOGDATAFILE, but idx is 64-bit. Pack = 4 caps its alignment at
	/// 4, so it sits at offset 72 and the struct is 80 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct MSG_GET_LOGDATAFILE2
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
		public string siteid;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string fname;
		public long idx;
	}
	/// <summary>
	/// IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one. With Pack = 1 this struct is
	/// therefore 8 or 12 bytes depending on process bitness. Only the pointer value is marshalled,
	/// not any buffer it points to.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	unsafe public struct MSG_GET_LOGFILERESP 
	{
		public int idx;
		public IntPtr data;
	}
	/// <summary>
	/// The 64-bit counterpart of MSG_GET_LOGFILERESP: idx is 8 bytes, so the size is 12 or 16
	/// depending on the width of IntPtr.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	unsafe public struct MSG_GET_LOGFILERESP2
	{
		public long idx;
		public IntPtr data;
	}
	/// <summary>
	/// Four 20-byte string fields with no padding, 80 bytes in total, each holding up to 19
	/// characters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_HEADERINFO_RESP
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string epaid;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
		public string siteid;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
		public string version;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
		public string model;
	}

	/// <summary>
	/// Two signed 64-bit counts, 16 bytes in total, at offsets 0 and 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_LOGSFREE_RESP 
	{
		public Int64 bytesfree;
		public Int64 totalbytes;
	}

	/// <summary>
	/// A single 128-byte string has byte alignment, so Pack = 4 adds no padding and the size stays
	/// 128.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct MSG_GET_OS_VER
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=128)]
		public string osver;
	}

	/// <summary>
	/// Uses the same first two fields and offsets as MSG_GET_LOGDATAFILE, but without idx, so it is
	/// 70 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct MSG_GET_LOG_FILE_SIZE
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=50)]
		public string siteid;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
		public string fname;
	}

	/// <summary>
	/// idx occupies offsets 0–1 and siteid starts directly at offset 2, giving 52 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_FILELIST 
	{	
		public UInt16 idx;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=50)]
		public string siteid;
	}

	/// <summary>
	/// The 64-bit form of MSG_FILE_SIZE. A signed 32-bit size tops out at 2,147,483,647, and this
	/// field does not.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_FILE_SIZE2
	{
		public Int64 fsize;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_FILE_SIZE
	{
		public Int32 fsize;
	}

	/// <summary>
	/// Two 32-bit values at offsets 0 and 4, then a 64-bit size at offset 8, for 16 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_SITEINFO_RESP
	{
		public uint startdate;
		public uint enddate;
		public long sitesz;
	}

	/// <summary>
	/// Same 50-byte single-string layout as MSG_EXTSITEID and MSG_CONTINUE_SITE.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_DELETE_SITE 
	{	
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=50)]
		public string siteid;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_DELETE_SITE_RESP 
	{
		public int retstat;
	}	

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_EXTSITEID 
	{	
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=50)]
		public string siteid;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_CONTINUE_SITE
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
		public string siteid;
	}

	/// <summary>
	/// 100 embedded 50-byte entries make 5000 bytes. Before marshalling into unmanaged memory, site
	/// must be allocated with 100 elements; a shorter array makes the marshaller throw. Reading
	/// back always yields an array of exactly 100.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	unsafe public struct MSG_GET_EXTSITELIST 
	{	
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=100)]
		public MSG_EXTSITEID[] site;	
	};
	
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_FILEID 
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
		public string ftxt;
	}

	/// <summary>
	/// idx sits at offset 0 and the 500 twenty-byte names start at offset 2, for 2 + 10000 = 10002
	/// bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	unsafe public struct MSG_GET_FILELIST_RESP 
	{	
		public UInt16 idx;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=500)]
		public MSG_FILEID[] fname;
	}	

	/// <summary>
	/// Four unsigned 32-bit fields, 16 bytes, in the order shown.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_TIME 
	{
		public UInt32 montime;
		public UInt32 dsptime;
		public UInt32 montimemillis;
		public UInt32 dsptimemillis;
	}	
	
	/// <summary>
	/// Holds a single unsigned 16-bit field, the same 2-byte layout as MSG_ENABLE_SAMPLE.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_SAMPLE_STATE 
	{	
		public UInt16 samplestate;
	};

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_SIMSTATUS 
	{
		public Int32 status;
		public Int32 simstate;
	};

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_ENABLE_SAMPLE
	{	
		public UInt16 samplestate;
	};

	/// <summary>
	/// Packed to 128 bytes. usbstatus is at offset 28, free and totsize at 64 and 72, usbfilestatus
	/// at 80, and the four trailing floats end at 128.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_G6_DISPVALS 
	{
		public Int32 ver;
		public Int32 monstate;
		public Int32 debug;
		public UInt32 systime;
		public Int32 powstate;
		public Int32 usbstate;
		public Int32 ntpstate;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string usbstatus;
		public Single usbprogress;
		public UInt64 free;
		public UInt64 totsize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string usbfilestatus;
		public Single usbfileprogress;
		public Single batgagevolts;
		public Single batgageamps;
		public Single batgagetempc;
	}

	/// <summary>
	/// 63 floats after stat make 4 + 252 = 256 bytes. Each min/max array has the same length as its
	/// current array: 10 for volts, 5 for curr, and 3 for the AC frequency channels.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_DISPVALS
	{
		public Int32 stat;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public Single[] volts;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public Single[] curr;
		public Single temp;
		public Single hum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public Single[] phaseangle;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public Single[] voltsangle;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public Single[] minvolts;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public Single[] maxvolts;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public Single[] mincurr;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public Single[] maxcurr;
		public Single masteracfreq;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public Single[] acfreqchans;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public Single[] minacfreq;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public Single[] maxacfreq;
	}

	/// <summary>
	/// Has the same field list and the same 85-byte layout as MSG_GET_REVS, five 17-byte strings of
	/// up to 16 characters each.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GETREVS_RESP 
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string g3monrev;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string dsprev;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string fpgarev;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string fpga2rev;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string palrev;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_REVS
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string g3monrev;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string dsprev;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string fpgarev;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string fpga2rev;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string palrev;
	}

	/// <summary>
	/// An int followed by a float, 8 bytes, the same shape as MSG_GET_NTP_OFFSET_RESP.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_NTP_DAILYCORR
	{
		public int retstat;
		public float dailycorr;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_NTP_OFFSET_RESP
	{
		public int retstat;
		public float offset;
	}

	/// <summary>
	/// retstat followed by a 32-byte string, 36 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_MACADDR
	{
		public int retstat;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string macaddr;
	}

	/// <summary>
	/// Two ints then three 64-byte strings, 200 bytes; ipaddress starts at offset 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_NETCONFIG
	{
		public int retval;
		public int autoip;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string ipaddress;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string subnetmask;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string gateway;
	}

	/// <summary>
	/// retstat followed by a 128-byte text field of up to 127 characters, 132 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_TESTEMAIL_STAT_MSG
	{
		public int retstat;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
		public string errtxt;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_CLOCK_TEST
	{
		public int duration;
		public int clockcorrect;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_CHARGER_STATUS
	{
		public int chargertime;
		public int chargerstate;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_SWELL_STATE
	{
		public int state;
		public int time;
	}

	/// <summary>
	/// Three floats, 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_LOGS_PFULL_RESP
	{
		public float dspsyslog;
		public float dspfaultlog;
		public float monsyslog;
	}

	/// <summary>
	/// Five floats, the same count as the curr array in MSG_DISPVALS.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_INVERTCURR
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public float[] invertcurr;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ChanCalType
	{
		public float gain;
		public float offset;
	}

	/// <summary>
	/// Each ChanCalType is 8 bytes, so lfcal covers offsets 0–127 and hfcal 128–207, 208 bytes in
	/// all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct HFLFChanCalType
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public ChanCalType[] lfcal;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ChanCalType[] hfcal;
	}

	/// <summary>
	/// retval followed by 512 unsigned 16-bit values, 4 + 1024 = 1028 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct HFDataValsType
	{
		public int retval;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public ushort[] hfvals;
	}

	/// <summary>
	/// The vals length equals NUM_CHANNELS × NUM_VALS, 16 × 256 = 4096. If either constant changes,
	/// SizeConst must change with it, because an attribute argument cannot use an expression here
	/// and stays at 4096. The struct is 4 + 16384 = 16388 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct GET_GAINTEST_MSG
	{
		public const int NUM_CHANNELS = 16;
		public const int NUM_VALS = 256;
		public int buffidx;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
		public float[] vals;
	}

	/// <summary>
	/// retval followed by 128 floats, 516 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct GAINTEST_CURR_MSG
	{
		public int retval;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public float[] vals;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ALARM_EMAIL_TYPE
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string str;
	}

	/// <summary>
	/// Packed to 1104 bytes. The five header fields take 20 bytes, toemailsaddr spans 20–659 as 10
	/// × 64, the ten int thresholds end at 708, the five 64-byte strings end at 1028, and
	/// emailsubject fills 1040–1103.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_ALARM_CONFIG
	{
		public int ver;
		public int starttime;
		public int endtime;
		public int quiettime;
		public uint enableflags;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public ALARM_EMAIL_TYPE[] toemailsaddr;
		public float sagthresh;
		public float surgethresh;
		public int ngtranspeak;
		public int transsplit;
		public int translow;
		public int transhigh;
		public int mintemp;
		public int maxtemp;
		public int minhum;
		public int maxhum;
		public int minairp;
		public int maxairp;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string emaildispname;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string fromemailaddr;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string emailserver;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string emailusername;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string emailpass;
		public int emailport;
		public uint useauth;
		public int logsfull;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string emailsubject;
	}

	/// <summary>
	/// Pack = 1 places alarmcfg directly after retcode at offset 4, so the response is 4 + 1104 =
	/// 1108 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_ALARM_CONFIG_RESP
	{
		public int retcode;
		public MSG_ALARM_CONFIG alarmcfg;
	}

	/// <summary>
	/// Same shape as MSG_GET_PERIPHCONFIG_RESP: an int then an IntPtr, 8 or 12 bytes by process
	/// bitness.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	unsafe public struct MSG_GET_PERIPHNOTES_RESP	
	{	
		public int retstat;
		public IntPtr data;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	unsafe public struct MSG_GET_PERIPHCONFIG_RESP	
	{	
		public int retstat;
		public IntPtr data;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_PTYPE
	{
		public uint pid;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	unsafe public struct MSG_GET_PTYPE_RESP 
	{	
		public int ptype;		
	}

	/// <summary>
	/// stat then an unsigned 32-bit address value, 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	unsafe public struct MSG_GET_PER_IPADDR_RESP
	{
		public int stat;
		public UInt32 ipaddr;
	}

	/// <summary>
	/// status, a 32-byte string, a float and an int, 44 bytes; recprg starts at offset 36.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_G6RAIDSTATUS_RESP
	{
		public Int32 status;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string faileddrive;
		public Single recprg;
		public Int32 recsecs;
	}

	/// <summary>
	/// stat then two nine-element float arrays, 4 + 36 + 36 = 76 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_FUND_DISPVALS
	{
		public Int32 stat;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public Single[] mag;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public Single[] angle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DCW_VALS 
	{		
		public float dcv;
		public float dci;
	}

	/// <summary>
	/// Two unsigned 32-bit fields, 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DCWMSG_TAKE_SNAPSHOT
	{
		public UInt32 cmd;
		public UInt32 dsz;
	}

	/// <summary>
	/// stat followed by six floats, 28 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DCWMSG_GET_DISPVALS_RESP
	{
		public Int32 stat;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public float[] vals;
	}


	/// <summary>
	/// 768 pairs of 8 bytes after stat and dt, 8 + 6144 = 6152 bytes. It differs from
	/// DCWMSG_GET_DCWSNAPSHOT_RESP only by dt at offset 4, which shifts dcwvals from offset 4 to 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_GET_DCWSNAPSHOT_RESP
	{
		public Int32 stat;
		public UInt32 dt;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 768)]
		public DCW_VALS[] dcwvals;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DCWMSG_GET_DCWSNAPSHOT_RESP
	{
		public Int32 stat;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 768)]
		public DCW_VALS[] dcwvals;
	}

	/// <summary>
	/// Three 4-byte fields then a 50-byte note of up to 49 characters, 62 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct FIELD_NOTE 
	{		
		public Int32 fieldnoteid;
		public UInt32 dt;
		public UInt32 eventid;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
		public string fieldnote;
	}

	/// <summary>
	/// Ten floats, 40 bytes; vals must have 10 elements before marshalling into unmanaged memory.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct MSG_DEBUG_VALS 
	{		
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 10 )]		
		public Single[] vals;
	}
}
