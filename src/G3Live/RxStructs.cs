/*
 * Holds plain configuration records and EPAMsg, a message made of a 16-bit command code plus an
 * optional byte payload. The payload gets its bytes in one of two ways: by marshaling a structure
 * into a new array, or by taking a byte array as it is. The receiving side reads it back with
 * GetObject<t>, which lays those bytes over a structure of type t. The constants give each command
 * its name, and the value comes from the matching G3_CMDS member.
 */
using System;
using System.Runtime.InteropServices;

namespace G3Live 
{
	/* Periphmain.c configuration structure (for 9 Vibra, 9 THD) */
	public class PeriphConfig
	{
		public UInt32 pid;
		public Int32 ptype;
		/// <summary>
		/// The list is created with the object, so callers can add notes right away without
		/// checking for null. Nothing here limits how many notes it holds.
		/// </summary>
		public System.Collections.Generic.List<String> notes = new System.Collections.Generic.List<String>();
	}

	/*Simulation cofiguration structure*/
	/*Sim file defines start point, end point and the file to simulate*/
	public class SimConfig
	{
		/// <summary>
		/// start and end are plain ints, and nothing in this class checks them. No rule is enforced
		/// here that start is less than or equal to end, or that fname is non-null.
		/// </summary>
		public int start;
		public int end;
		public string fname;
	}

	/*Sim button configuration structure*/
	/*Simulation button defines what file to use when button is in a particular state*/
	public class SimButtonConfig
	{
		/// <summary>
		/// state and newstate are free ints, and this class gives them no meaning. The class only
		/// holds them next to the label and the file name.
		/// </summary>
		public int state;
		public int newstate;
		public string label;
		public string fname;
	}

	/*  EPAComm message structure */
	/*  The EPAComm messages consist of a structure header */
	/*  and data struct (optional) */
	public class EPAMsg
	{
		// Command codes, as the device numbers them in G3_CMDS (TcpIpStandard.cs).
		public const UInt16 EPA_CLEAR_MON_SYSLOG = (UInt16)G3_CMDS.RESET_CESYSLOG;
		/// <summary>
		/// These are const, so their values are copied into every assembly that uses them at build
		/// time. If a G3_CMDS value changes, those assemblies must be rebuilt to pick it up.
		/// </summary>
		public const UInt16 EPA_CLEAR_SYSFAULTLOG = (UInt16)G3_CMDS.RESET_SYSFLOG;
		public const UInt16 EPA_CLEAR_SYSLOG = (UInt16)G3_CMDS.RESET_SYSLOG;
		public const UInt16 EPA_CLOCK_TEST_START = (UInt16)G3_CMDS.START_CLOCKTEST;
		public const UInt16 EPA_CONTINUE_SITE = (UInt16)G3_CMDS.CONTINUE_SITE;
		public const UInt16 EPA_DEBUGGEN_DSPFAULT = (UInt16)G3_CMDS.DSP_FAULTTEST;
		public const UInt16 EPA_DEBUG_DATA = (UInt16)G3_CMDS.DEBUG_DATA;
		public const UInt16 EPA_DEBUG_TEST1 = (UInt16)G3_CMDS.DEBUG_TEST1;
		public const UInt16 EPA_DEBUG_TEST2 = (UInt16)G3_CMDS.DEBUG_TEST2;
		public const UInt16 EPA_DELETE_FIELDNOTE = (UInt16)G3_CMDS.DELETE_FIELD_NOTE;
		public const UInt16 EPA_DELETE_SITE = (UInt16)G3_CMDS.DELETE_SITE;
		public const UInt16 EPA_DL_DSP = (UInt16)G3_CMDS.WRITE_DSP_PROG;
		public const UInt16 EPA_DL_FPGA = (UInt16)G3_CMDS.WRITE_FPGA_PROG;
		public const UInt16 EPA_DSP_TEST_CMD = (UInt16)G3_CMDS.DSP_COMM_TEST;
		public const UInt16 EPA_ERASE_DSP_SECTOR = (UInt16)G3_CMDS.ERASE_DSP_PROG;
		public const UInt16 EPA_FLUSH_CACHES = (UInt16)G3_CMDS.FLUSH_CACHES;
		/// <summary>
		/// The names on the left do not always match the G3_CMDS member on the right. This one maps
		/// to SETUPFIXTURE_ENABLE, and GET_FUNDDISPVALS maps to GET_PHASE_ROT. When in doubt, go by
		/// the member on the right.
		/// </summary>
		public const UInt16 EPA_GAINTEST_ENABLE = (UInt16)G3_CMDS.SETUPFIXTURE_ENABLE;
		public const UInt16 EPA_GAINTEST_GET_CURR = (UInt16)G3_CMDS.GET_GAINTEST_CURR;
		public const UInt16 EPA_GAINTEST_GET_DATA = (UInt16)G3_CMDS.GET_GAINTEST;
		public const UInt16 EPA_GET_AIRPCACHE = (UInt16)G3_CMDS.GET_AIRP_CACHE;
		public const UInt16 EPA_GET_ALARMSCONFIG = (UInt16)G3_CMDS.READ_ALARMCFG;
		public const UInt16 EPA_GET_CALIBRATION = (UInt16)G3_CMDS.READ_CAL;
		public const UInt16 EPA_GET_CHARGE_INFO = (UInt16)G3_CMDS.GET_CHARGETIME;
		public const UInt16 EPA_GET_CLOCK_TEST_STATE = (UInt16)G3_CMDS.GET_CLOCKTEST_STATE;
		public const UInt16 EPA_GET_CURRSITEID = (UInt16)G3_CMDS.GET_SITEID;
		public const UInt16 EPA_GET_DCAMPSCACHE = (UInt16)G3_CMDS.GET_DCAMPS_CACHE;
		public const UInt16 EPA_GET_DCVCACHE = (UInt16)G3_CMDS.GET_DCV_CACHE;
		public const UInt16 EPA_GET_DCVCACHE2 = (UInt16)G3_CMDS.GET_DCV_CACHE2;
		public const UInt16 EPA_GET_DCVXCACHE = (UInt16)G3_CMDS.GET_DCVX_CACHE;
		public const UInt16 EPA_GET_DCWCACHE = (UInt16)G3_CMDS.GET_DCW_CACHE;
		public const UInt16 EPA_GET_DCWSNAPSHOT = (UInt16)G3_CMDS.GET_DCWSNAPSHOT;
		public const UInt16 EPA_GET_DEBUG_VALS = (UInt16)G3_CMDS.GET_DEBUG_VALS;
		public const UInt16 EPA_GET_DISPVALS = (UInt16)G3_CMDS.GET_DISP_VALS;
		public const UInt16 EPA_GET_DUSTCACHE = (UInt16)G3_CMDS.GET_DUST_CACHE;
		public const UInt16 EPA_GET_FIELDNOTES_STATUS = (UInt16)G3_CMDS.GET_FIELD_NOTE_STATUS;
		public const UInt16 EPA_GET_FILELIST = (UInt16)G3_CMDS.GET_FILELIST;
		public const UInt16 EPA_GET_FUNDDISPVALS = (UInt16)G3_CMDS.GET_PHASE_ROT;
		public const UInt16 EPA_GET_G6DISPVALS = (UInt16)G3_CMDS.GET_G6DISPLAY;
		public const UInt16 EPA_GET_G6RAIDSTATUS = (UInt16)G3_CMDS.GET_G6RAID_STATUS;
		/// <summary>
		/// EPA_GET_GAINTEST maps to G3_CMDS.GAINTEST, while EPA_GAINTEST_GET_DATA maps to
		/// GET_GAINTEST. The two names look alike, but they are separate commands.
		/// </summary>
		public const UInt16 EPA_GET_GAINTEST = (UInt16)G3_CMDS.GAINTEST;
		public const UInt16 EPA_GET_HEADERINFO = (UInt16)G3_CMDS.GET_HEADERINFO;
		public const UInt16 EPA_GET_HIGHTEMPCACHE = (UInt16)G3_CMDS.GET_HIGHTEMP_CACHE;
		public const UInt16 EPA_GET_HWFAIL_STATUS = (UInt16)G3_CMDS.GET_HWFAIL_STATUS;
		public const UInt16 EPA_GET_INVERTCURR = (UInt16)G3_CMDS.GET_INVERTCURR;
		public const UInt16 EPA_GET_LOGFILEDATA = (UInt16)G3_CMDS.GET_EXTLOGFILE;
		public const UInt16 EPA_GET_LOGFILEDATA2 = (UInt16)G3_CMDS.GET_EXTLOGFILE2;
		public const UInt16 EPA_GET_LOGFILE_SIZE = (UInt16)G3_CMDS.GET_FILE_SIZE;
		public const UInt16 EPA_GET_LOGFILE_SIZE2 = (UInt16)G3_CMDS.GET_FILE_SIZE2;
		public const UInt16 EPA_GET_LOGSFREE = (UInt16)G3_CMDS.GET_LOGSFREE;
		public const UInt16 EPA_GET_LOGSPFULL = (UInt16)G3_CMDS.LOGS_PFULL;
		public const UInt16 EPA_GET_MACADDR = (UInt16)G3_CMDS.GET_MACADDR;
		public const UInt16 EPA_GET_NETCONFIG = (UInt16)G3_CMDS.GET_NETCONFIG;
		public const UInt16 EPA_GET_NTP_DAILYCORR = (UInt16)G3_CMDS.GET_NTPDAILYCORR;
		public const UInt16 EPA_GET_NTP_OFFSET = (UInt16)G3_CMDS.GET_NTP_OFFSET;
		public const UInt16 EPA_GET_NTP_SYNC_STATE = (UInt16)G3_CMDS.GET_NTP_SYNC_STATE;
		public const UInt16 EPA_GET_OSVER = (UInt16)G3_CMDS.GET_OS_VERSION;
		public const UInt16 EPA_GET_PERIP = (UInt16)G3_CMDS.GET_PER_IPADDR;
		public const UInt16 EPA_GET_PERIPHCONFIG = (UInt16)G3_CMDS.GET_PERIPHCONFIG;
		public const UInt16 EPA_GET_PERIPHCONFIG2 = (UInt16)G3_CMDS.GET_PERIPHCONFIG2;
		public const UInt16 EPA_GET_PERIPHNOTES = (UInt16)G3_CMDS.GET_PERIPHNOTES;
		public const UInt16 EPA_GET_PERIPHNOTES2 = (UInt16)G3_CMDS.GET_PERIPHNOTES2;
		public const UInt16 EPA_GET_POWERDISPVALS = (UInt16)G3_CMDS.GET_POWER_DISP_VALS;
		public const UInt16 EPA_GET_POWERDISPVALS2 = (UInt16)G3_CMDS.GET_POWER_DISP_VALS2;
		public const UInt16 EPA_GET_PTYPE = (UInt16)G3_CMDS.GET_PTYPE;
		public const UInt16 EPA_GET_PTYPECACHE = (UInt16)G3_CMDS.GET_PTYPE_CACHE;
		public const UInt16 EPA_GET_RACONFIG = (UInt16)G3_CMDS.GET_RA_STATUS;
		public const UInt16 EPA_GET_REVS = (UInt16)G3_CMDS.GET_REVS;
		public const UInt16 EPA_GET_SAMPLE_STATE = (UInt16)G3_CMDS.GET_SAMPLE_STATE;
		public const UInt16 EPA_GET_SITEINFO = (UInt16)G3_CMDS.GET_SITEINFO;
		public const UInt16 EPA_GET_SITEINFO2 = (UInt16)G3_CMDS.GET_SITEINFO2;
		public const UInt16 EPA_GET_SITELIST = (UInt16)G3_CMDS.GET_EXTSITELIST;
		public const UInt16 EPA_GET_SWELL_STATE = (UInt16)G3_CMDS.GET_SWELL_STATE;
		public const UInt16 EPA_GET_SYSTYPE = (UInt16)G3_CMDS.GET_SYSTYPE;
		public const UInt16 EPA_GET_TEMP_HUMCACHE = (UInt16)G3_CMDS.GET_TEMPHUM_CACHE;
		public const UInt16 EPA_GET_TESTEMAIL_STAT = (UInt16)G3_CMDS.GET_TESTEMAIL_STAT;
		public const UInt16 EPA_GET_TIME = (UInt16)G3_CMDS.GET_TIME;
		public const UInt16 EPA_GET_TIMEZONE = (UInt16)G3_CMDS.GET_TIMEZONE;
		public const UInt16 EPA_GET_WIFICONFIG = (UInt16)G3_CMDS.GET_WIFICONFIG;
		public const UInt16 EPA_MON_TEST_CMD = (UInt16)G3_CMDS.G3MON_COMM_TEST;
		public const UInt16 EPA_NTP_START = (UInt16)G3_CMDS.NTP_START;
		public const UInt16 EPA_NTP_SYNC_TEST = (UInt16)G3_CMDS.NTP_SYNC_TEST;
		public const UInt16 EPA_READ_ADS = (UInt16)G3_CMDS.READ_ADS;
		public const UInt16 EPA_READ_ADS2 = (UInt16)G3_CMDS.READ_ADS_2;
		public const UInt16 EPA_READ_AIRP = (UInt16)G3_CMDS.READ_AIRP;
		public const UInt16 EPA_READ_CALADS = (UInt16)G3_CMDS.READ_CAL_ADS;
		public const UInt16 EPA_READ_CALADS2 = (UInt16)G3_CMDS.READ_CAL_ADS2;
		public const UInt16 EPA_READ_DCV = (UInt16)G3_CMDS.READ_DCV;
		public const UInt16 EPA_READ_DUST = (UInt16)G3_CMDS.READ_DUST;
		public const UInt16 EPA_READ_FIELDNOTE = (UInt16)G3_CMDS.READ_FIELD_NOTE;
		public const UInt16 EPA_READ_HF_VALS = (UInt16)G3_CMDS.READ_HFVALS;
		public const UInt16 EPA_READ_MON_SYSLOG = (UInt16)G3_CMDS.GET_CESYSLOG;
		public const UInt16 EPA_READ_SYSCONFIG = (UInt16)G3_CMDS.READ_CONFIG;
		public const UInt16 EPA_READ_SYSFAULTLOG = (UInt16)G3_CMDS.READ_SYSFLOG;
		public const UInt16 EPA_READ_SYSLOG = (UInt16)G3_CMDS.READ_SYSLOG;
		public const UInt16 EPA_READ_TEMP_HUM = (UInt16)G3_CMDS.READ_TEMP_HUM;
		public const UInt16 EPA_REBOOT_CMD = (UInt16)G3_CMDS.REBOOT;
		public const UInt16 EPA_RECOVER_G6RAID = (UInt16)G3_CMDS.RECOVER_G6RAID;
		public const UInt16 EPA_RESET_AUTOSTART = (UInt16)G3_CMDS.RESET_AUTOSTART;
		public const UInt16 EPA_RESET_EVENTID = (UInt16)G3_CMDS.RESET_EVENTID;
		public const UInt16 EPA_RESET_MINMAX = (UInt16)G3_CMDS.RESET_MINMAX;
		public const UInt16 EPA_SEND_TESTEMAIL = (UInt16)G3_CMDS.SEND_TESTEMAIL;
		public const UInt16 EPA_SET_ALARMSCONFIG = (UInt16)G3_CMDS.WRITE_ALARMCFG;
		public const UInt16 EPA_SET_CHARGER_STATE = (UInt16)G3_CMDS.SET_CHARGESTATE;
		public const UInt16 EPA_SET_CHARGETIME = (UInt16)G3_CMDS.SET_CHARGETIME;
		public const UInt16 EPA_SET_DEBUGLOOPRATE = (UInt16)G3_CMDS.DEBUG_LOOP_RATE;
		public const UInt16 EPA_SET_DEBUG_VALS = (UInt16)G3_CMDS.SET_DEBUG_VALS;
		public const UInt16 EPA_SET_HF_TRIG = (UInt16)G3_CMDS.SET_HF_TRIG;
		public const UInt16 EPA_SET_INVERTCURR = (UInt16)G3_CMDS.SET_INVERTCURR;
		public const UInt16 EPA_SET_NETCONFIG = (UInt16)G3_CMDS.SET_NETCONFIG;
		public const UInt16 EPA_SET_PERIPHCONFIG = (UInt16)G3_CMDS.SET_PERIPHCONFIG;
		public const UInt16 EPA_SET_PERIPHCONFIG2 = (UInt16)G3_CMDS.SET_PERIPHCONFIG2;
		public const UInt16 EPA_SET_PERIPHNOTES = (UInt16)G3_CMDS.SET_PERIPHNOTES;
		public const UInt16 EPA_SET_PERIPHNOTES2 = (UInt16)G3_CMDS.SET_PERIPHNOTES2;
		public const UInt16 EPA_SET_RACONFIG = (UInt16)G3_CMDS.SET_RACONFIG;
		public const UInt16 EPA_SET_SWELL_STATE = (UInt16)G3_CMDS.SET_SWELL_STATE;
		public const UInt16 EPA_SET_TIME = (UInt16)G3_CMDS.SET_TIME;
		public const UInt16 EPA_SET_WIFICONFIG = (UInt16)G3_CMDS.SET_WIFICONFIG;
		public const UInt16 EPA_SIM_GETSTATUS = (UInt16)G3_CMDS.SIM_GETSTATUS;
		public const UInt16 EPA_SIM_GET_BUTTON_CONFIG = (UInt16)G3_CMDS.SIM_GETBUTTONCONFIG;
		public const UInt16 EPA_SIM_GET_CONFIG = (UInt16)G3_CMDS.SIM_GETCONFIG;
		public const UInt16 EPA_SIM_GET_FOLDER = (UInt16)G3_CMDS.SIM_GETFOLDER;
		public const UInt16 EPA_SIM_GET_FOLDERLIST = (UInt16)G3_CMDS.SIM_GETFOLDERLIST;
		public const UInt16 EPA_SIM_LOADWAVEFORM = (UInt16)G3_CMDS.SIM_LOADWAVEFORM;
		public const UInt16 EPA_SIM_SET_FOLDER = (UInt16)G3_CMDS.SIM_SETFOLDER;
		public const UInt16 EPA_SITE_EXISTS = (UInt16)G3_CMDS.SITE_EXISTS;
		public const UInt16 EPA_STD_CALIBRATION = (UInt16)G3_CMDS.WRITE_CAL;
		public const UInt16 EPA_STORE_DCWSNAPSHOT = (UInt16)G3_CMDS.STORE_DCWSNAPSHOT;
		public const UInt16 EPA_TAKE_SNAPSHOT = (UInt16)G3_CMDS.TAKE_SNAPSHOT;
		public const UInt16 EPA_WRITE_FIELDNOTE = (UInt16)G3_CMDS.WRITE_FIELD_NOTE;
		public const UInt16 EPA_WRITE_LOGFILE = (UInt16)G3_CMDS.WRITE_LOGFILE;
		/// <summary>
		/// The "2" variant of WRITE_LOGFILE maps to UPLOAD_FILE rather than to a WRITE_LOGFILE2
		/// member. So the numeric suffixes are not a reliable guide to the command sent.
		/// </summary>
		public const UInt16 EPA_WRITE_LOGFILE2 = (UInt16)G3_CMDS.UPLOAD_FILE;
		public const UInt16 EPA_WRITE_SNAPSHOT_FILE = (UInt16)G3_CMDS.UPLOAD_SNAPSHOT;
		public const UInt16 EPA_WRITE_SYSCONFIG = (UInt16)G3_CMDS.WRITE_CONFIG;

		/// <summary>
		/// m_cmd is the command code sent with the message. m_data is the payload, and null means
		/// no payload. m_datasz is set by every setter, but GetSz works its answer out from m_data
		/// instead.
		/// </summary>
		private UInt16 m_cmd;
		private UInt16 m_datasz;
		private Byte[] m_data;

		/// <summary>
		/// The message starts with command 0 and no payload. GetSz returns 0 for it. GetObject
		/// throws until SetData supplies bytes.
		/// </summary>
		public EPAMsg()
		{
			m_cmd = 0;
			m_datasz = 0;
			m_data = null;
		}

		/// <summary>
		/// This sets m_datasz, and then SetData(t) works it out again from the same object. So the
		/// result depends only on SetData. Sizes are kept as UInt16, so the marshaled structure
		/// must fit in 65535 bytes.
		/// </summary>
		public EPAMsg(UInt16 cmd, Object t)
		{
			m_cmd = cmd;
			if (t == null)
				m_datasz = 0;
			else
				m_datasz = (UInt16)Marshal.SizeOf(t);
			SetData(t);
		}

		/// <summary>
		/// The array is stored by reference, not copied. Any later change the caller makes to buff
		/// shows up in this message's payload.
		/// </summary>
		public EPAMsg(UInt16 cmd, byte[] buff)
		{
			m_cmd = cmd;

			if (buff == null)
				m_datasz = 0;
			else
				m_datasz = (UInt16)buff.Length;
			SetData(buff);
		}

		public UInt16 GetCmd()
		{
			return m_cmd;
		}

		public void SetCmd(UInt16 cmd)
		{
			m_cmd = cmd;
		}

		/// <summary>
		/// The size comes from the array that is really stored, so a null payload gives 0. Example:
		/// after the byte[] constructor with a 10-byte array, this returns 10.
		/// </summary>
		public UInt16 GetSz()
		{
			if (m_data == null)
				return 0;
			return (UInt16)m_data.Length;
		}

		/// <summary>
		/// This returns the internal array itself. Writing into it changes the message.
		/// </summary>
		public Byte[] GetData()
		{
			return m_data;
		}

		/// <summary>
		/// A byte[] argument picks the byte[] overload below instead, because it is the more
		/// specific match. Struct values reach this overload boxed. It returns 0 on both paths.
		/// </summary>
		public Int32 SetData(Object t)
		{
			if (t == null)
			{
				//Null data type, clear data
				m_data = null;
				m_datasz = 0;
			}
			else
			{
				m_datasz = (UInt16)Marshal.SizeOf(t);
				// The new array is exactly the marshaled size. Example: a Pack = 1 structure
				// holding a UInt32 and a UInt16 gives a 6-byte payload.
				m_data = new byte[m_datasz];
				// The array is pinned so the garbage collector cannot move it while StructureToPtr
				// writes through its raw address. false is passed for fDeleteOld because the
				// buffer is new and holds no earlier structure to free.
				GCHandle gch = GCHandle.Alloc(m_data, GCHandleType.Pinned);
				Marshal.StructureToPtr(t, gch.AddrOfPinnedObject(), false);
				// The handle must be freed once the copy is done. If it is not, the array stays
				// pinned for the life of the process.
				gch.Free();
			}
			return 0;
		}

		/// <summary>
		/// This is the raw-bytes path. It does not marshal anything, and it keeps the caller's
		/// array by reference, the same as the byte[] constructor.
		/// </summary>
		public void SetData(byte[] buff)
		{
			this.m_data = buff;
			if (buff == null)
			{
				//Null data type, clear data
				m_datasz = 0;
			}
			else
			{
				m_datasz = (UInt16)buff.Length;
			}
		}

		/// <summary>
		/// A shorter m_data (a short page, a bare index) is read as if zero-padded to the marshaled
		/// size of t. A null m_data cannot be pinned, so it throws here.
		/// </summary>
		public t GetObject<t>()
		{
			// Array.Resize makes a longer copy in data, so m_data keeps its original length.
			// Example: a 4-byte m_data read as a 12-byte t gives a 12-byte copy whose last 8 bytes
			// are zero. When m_data is longer than t, the extra bytes are ignored.
			byte[] data = m_data;
			if (data != null && data.Length < Marshal.SizeOf(typeof(t)))
				Array.Resize(ref data, Marshal.SizeOf(typeof(t)));
			GCHandle gch = GCHandle.Alloc(data, GCHandleType.Pinned);
			// PtrToStructure builds a new t from the pinned bytes, using t's marshaling layout.
			// The result does not depend on the buffer after this call, so freeing the handle next
			// is fine.
			t ts = (t)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(t));
			gch.Free();

			return ts;
		}
	}
}
