/*
 * Converts binary setup log records into a readable text report, and extracts per-record probe
 * settings. After the shared FileHeader, each record in a .lgd file is an event id, a stored
 * timestamp and a length-prefixed payload that is marshalled into MSG_SYS_CONFIG. FileToASCII
 * prints every field in labelled sections, adding or dropping lines according to the record's ver
 * value, while GetDCStatusList keeps only the time and the neutral and ground probe codes. The
 * text output is built in two steps: FileHeader.WriteASCIIHeader writes the header to the .log
 * path, then the records are appended to that same file. ToASCII wraps the conversion for the
 * fixed name Setup.lgd.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SiteAnalyzer;
using G3Live;

namespace SitePrep
{

    /// <summary>
    /// One setup record's timestamp with its neutral and ground current-probe type codes, as
    /// collected by GetDCStatusList. The codes index the same table CurrTypeName uses, so 4 is DC
    /// Volts and 5 or 6 are the DCA entries.
    /// </summary>
    public class DCStatus
    {
        public DateTime dt;
        public int neu;
        public int gnd;
    };

    class SetupLogFile
    {
		/// <summary>
		/// Holds the configuration decoded from the most recent record in FileToASCII. Being
		/// static, it keeps the last record's values after the call returns and is shared by every
		/// call.
		/// </summary>
		private static MSG_SYS_CONFIG m_SysConfig;
		/// <summary>
		/// Display names indexed by probe type code, where the position of each entry is the code.
		/// For example, 4 is DC Volts and 5 and 6 are the DCA probes, which the trigger labels in
		/// FileToASCII test by number.
		/// </summary>
		private static string[] CurrTypes = { "200A Clamp-On", "3000A Rope", "6000A Rope", "Gen-2 Rope", "DC Volts", "DCA 2000", "DCA 4000", "10A Clamp-On", "Gen-3 Rope" };

		/// <summary>
		/// Converts in place, writing the .log output into the same folder as the .lgd source.
		/// </summary>
		public static int FileToASCII(string fpath, ref string fname)
        {
            return FileToASCII(fpath, fpath, ref fname);
        }

        /// <summary>
        /// Maps a probe code to its name. Codes outside the table, including negatives, print as
        /// the bare number; for example, 12 gives "12".
        /// </summary>
        private static string CurrTypeName(int type)
        {
            if (type >= 0 && type < CurrTypes.Length)
                return CurrTypes[type];
            return type.ToString();
        }

        /// <summary>
        /// Chooses the display unit for a rate given in seconds: whole minutes are shown as
        /// minutes, and anything else stays in seconds. For example, 120 gives 2 mins and 90 gives
        /// 90 secs, while 0 gives 0 mins because 0 divides evenly by 60.
        /// </summary>
        private static void GetSecsMins(int val, ref int retval, ref string units)
        {
            retval = val;
            units = "secs";

            if (val % 60 == 0)
            {
                retval = val / 60;
                units = "mins";
            }
        }

        public static void GetDCStatusList(string fpath, List<DCStatus> dcstatuslist)
        {
            // Clearing first means the caller gets an empty list whenever the file is missing,
            // cannot be opened or has a bad header.
            dcstatuslist.Clear();
            if (!File.Exists(fpath))
                return;

            Stream s = null;
            BinaryReader infilereader = null;
            try
            {
                // Read sharing lets other readers open the file at the same time. An open failure
                // is swallowed here and leaves the list empty without any message.
                s = File.Open(fpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                infilereader = new BinaryReader(s);
            }
            catch (IOException)
            {
                return;
            }

            FileHeader fhead = new FileHeader();
            int retval;
            // The header must be consumed before the record loop, which assumes the reader sits at
            // the first record.
            retval = fhead.ReadBinaryHeader(infilereader);
            if (retval < 0)
            {
                infilereader.Close();
                s.Close();
                MessageBox.Show("Error reading file: " + fpath);
                return;
            }

            bool done = false;
            while (!done)
            {
                try
                {
                    // Each record is a 32-bit event id, a 32-bit timestamp and a 32-bit payload
                    // length, followed by the payload. The id is read here only to advance past
                    // it.
                    UInt32 eventid = infilereader.ReadUInt32();
                    DateTime logdt = Utils.Time_T2DateTime(infilereader.ReadUInt32());

                    int bytesread = (int)infilereader.ReadUInt32();
                    // The length is cast from unsigned, so values above int.MaxValue come out
                    // negative. Either a negative value or one over 1024 ends the scan, and the
                    // records gathered so far are kept.
                    if (bytesread < 0 || bytesread > 1024)
                        break;
                    // The buffer is at least the size of MSG_SYS_CONFIG, so marshalling never
                    // reads past the array when a shorter payload is stored. Bytes past the
                    // payload stay zero, so fields absent from the record decode as 0.
                    byte[] bytes = new byte[Math.Max(bytesread, Marshal.SizeOf(typeof(MSG_SYS_CONFIG)))];
                    infilereader.Read(bytes, 0, bytesread);

                    // Pinning keeps the array at a fixed address while PtrToStructure copies it
                    // into the struct. The handle is freed right after, so the array is no longer
                    // held in place.
                    GCHandle gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                    MSG_SYS_CONFIG sysconfig = (MSG_SYS_CONFIG)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), typeof(MSG_SYS_CONFIG));
                    gcHandle.Free();

                    DCStatus dc = new DCStatus();
                    dc.dt = logdt;
                    dc.neu = sysconfig.neucurrtype;
                    dc.gnd = sysconfig.gndcurrtype;
                    dcstatuslist.Add(dc);
                }
                catch (EndOfStreamException)
                {
                    // Running out of data while reading the next record's fixed fields is the
                    // normal end of the file.
                    done = true;
                }
            }

            infilereader.Close();
            s.Close();
        }

        /// <summary>
        /// Converts srcpath plus fname (extension replaced by .lgd) into dstpath with a .log
        /// extension, and rewrites fname to the .log name for the caller. It returns 0 on success,
        /// -1 when the source does not exist, and -2 for any open, header or write failure. fname
        /// needs at least four characters, since the last four are cut off as the extension.
        /// </summary>
        public static int FileToASCII(string srcpath, string dstpath, ref string fname)
        {
            int retval;
            string infile = srcpath;
            // A backslash is appended only when absent, so a folder given with or without one
            // yields the same path. For example, fname Setup.lgd gives dir\Setup.lgd as input,
            // dir\Setup.log as output, and Setup.log back in fname.
            if (!infile.EndsWith("\\"))
                infile += "\\";
            infile = infile + fname.Substring(0, fname.Length - 4) + ".lgd";

            string outfile = dstpath;
            if (!outfile.EndsWith("\\"))
                outfile += "\\";
            outfile = outfile + fname.Substring(0, fname.Length - 4) + ".log";
            // fname is replaced only after both paths are built, because both are derived from the
            // original name; the header writer then receives the new .log name.
            fname = fname.Substring(0, fname.Length - 4) + ".log";

            // A missing source returns -1 before anything is opened or created, which ToASCII
            // treats as nothing to convert.
            if (!File.Exists(infile))
                return -1;

            Stream s = null;
            BinaryReader infilereader = null;
            try
            {
                s = File.Open(infile, FileMode.Open, FileAccess.Read, FileShare.Read);
                infilereader = new BinaryReader(s);
            }
            catch (IOException e)
            {
                Console.WriteLine(e);
                MessageBox.Show("Unable to open file: " + infile);
                return -2;
            }

            FileHeader fhead = new FileHeader();
            retval = fhead.ReadBinaryHeader(infilereader);
            if (retval < 0)
            {
                infilereader.Close();
                s.Close();
                MessageBox.Show("Error reading file: " + infile);
                return -2;
            }

            // The header step creates the text file first. The writer below opens it in append
            // mode, so the records follow the header instead of overwriting it.
            retval = fhead.WriteASCIIHeader(outfile, fname);
            if (retval < 0)
            {
                infilereader.Close();
                s.Close();
                return -2;
            }

            StreamWriter outfilewriter = null;
            try
            {
                outfilewriter = new StreamWriter(outfile, true);
            }
            catch (IOException e)
            {
                infilereader.Close();
                s.Close();
                Console.WriteLine(e);
                MessageBox.Show("Unable to open file: " + outfile);
                return -2;
            }

            bool done = false;
            while (!done)
            {
                try
                {
                    UInt32 eventid = infilereader.ReadUInt32();
                    DateTime logdt = Utils.Time_T2DateTime(infilereader.ReadUInt32());

                    int bytesread = (int)infilereader.ReadUInt32();
                    if (bytesread < 0 || bytesread > 1024)
                        break;
                    byte[] bytes = new byte[Math.Max(bytesread, Marshal.SizeOf(typeof(MSG_SYS_CONFIG)))];
                    infilereader.Read(bytes, 0, bytesread);

                    GCHandle gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                    // The decoded record goes into the shared static field, and every report line
                    // below reads from it.
                    m_SysConfig = (MSG_SYS_CONFIG)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), typeof(MSG_SYS_CONFIG));
                    gcHandle.Free();


                    outfilewriter.Write("*****************************************************\r\n");
                    outfilewriter.Write("Start Event ID: " + eventid.ToString() + "\r\n");
                    // The timestamp is printed as month name, day, two-digit year and 24-hour
                    // time.
                    outfilewriter.Write("Date/Time: " + logdt.ToString("MMM dd, yy HH:mm:ss") + "\r\n");
                    outfilewriter.Write("*****************************************************\r\n");

					// Each ver comparison below gates lines on the record's own format version, so
					// one file can hold records of different versions and each prints only the
					// fields its version carries.
					outfilewriter.Write("Version: " + m_SysConfig.ver.ToString() + "\r\n");
					outfilewriter.Write("Log Rates\r\n");
						// Rates are stored in seconds and passed through GetSecsMins. dispval and
						// units are reused for each later rate.
						int secval = m_SysConfig.rmsvlograte;
					int dispval = 0;
					string units = "";
					GetSecsMins(secval, ref dispval, ref units);
					outfilewriter.Write("  RMS V/I:     " + dispval.ToString() + " " + units + "\r\n");

					GetSecsMins(m_SysConfig.acfreqlograte, ref dispval, ref units);
					outfilewriter.Write("  AC Freq:     " + dispval.ToString() + " " + units + "\r\n");

					// Before version 42 the peripheral rate is a separate field already in
					// minutes, so it is printed directly. From 42 on, the seconds field is used
					// and scaled like the other rates.
					if (m_SysConfig.ver < 42)
						outfilewriter.Write("  Periphs:     " + m_SysConfig.temphumlograte.ToString() + " mins\r\n");
					else
					{
						GetSecsMins(m_SysConfig.temphumlogratesecs, ref dispval, ref units);
						outfilewriter.Write("  Periphs:     " + dispval.ToString() + " " + units + "\r\n");

					}

					outfilewriter.Write("  Power:       ");
					if (m_SysConfig.enablepower == 0)
						outfilewriter.Write("Disabled\r\n");
					else
					{
						GetSecsMins(m_SysConfig.powerlograte, ref dispval, ref units);
						outfilewriter.Write(dispval.ToString() + " " + units + "\r\n");

						// The negative power line appears only from version 35 on, and only when
						// power logging is enabled.
						if (m_SysConfig.ver >= 35)
						{
							outfilewriter.Write("  Neg. Power:  ");

							if (m_SysConfig.netpower == 0)
								outfilewriter.Write("Disabled\r\n");
							else
								outfilewriter.Write("Enabled\r\n");
						}
					}

					outfilewriter.Write("  THD:         ");
					if (m_SysConfig.enablethd == 0)
						outfilewriter.Write("Disabled\r\n");
					else
					{
						GetSecsMins(m_SysConfig.thdlograte, ref dispval, ref units);
						outfilewriter.Write(dispval.ToString() + " " + units + "\r\n");
					}
					outfilewriter.Write("  Harmonics:   ");
					if (m_SysConfig.enableharms == 0)
						outfilewriter.Write("Disabled\r\n");
					else
					{
						GetSecsMins(m_SysConfig.harmlograte, ref dispval, ref units);
						outfilewriter.Write(dispval.ToString() + " " + units + "\r\n");
					}
					if (m_SysConfig.ver < 41)
					{
						outfilewriter.Write("  Phase Angle: ");
						if (m_SysConfig.enablepa == 0)
							outfilewriter.Write("Disabled\r\n");
						else
						{
							GetSecsMins(m_SysConfig.palograte, ref dispval, ref units);
							outfilewriter.Write(dispval.ToString() + " " + units + "\r\n");
						}
					}

					outfilewriter.Write("  Symm Comp:   ");
					if (m_SysConfig.enablesymcomp == 0)
						outfilewriter.Write("Disabled\r\n");
					else
					{
						GetSecsMins(m_SysConfig.symcomplograte, ref dispval, ref units);
						outfilewriter.Write(dispval.ToString() + " " + units + "\r\n");

						if (m_SysConfig.ver >= 39)
						{
							outfilewriter.Write("    Channels:  ");
							if (m_SysConfig.symmcompmode == 0)
								outfilewriter.Write("P-G\r\n");
							else
								outfilewriter.Write("P-P\r\n");

							outfilewriter.Write("    Phase Seq: ");
							if (m_SysConfig.symmcompseq == 0)
								outfilewriter.Write("ABC\r\n");
							else
								outfilewriter.Write("ACB\r\n");

						}
					}


					outfilewriter.Write("Periodic Snapshot: ");
					if (m_SysConfig.enablepsnapshot == 0)
						outfilewriter.Write("Disabled\r\n");
					else
						outfilewriter.Write(m_SysConfig.psnapshottime.ToString() + "\r\n");
					// A stored samples-per-cycle of 0 prints as 256/128; any other value prints as
					// stored.
					if (m_SysConfig.ver >= 49)
					{
						outfilewriter.Write("  Samp/Cycle: ");
						if (m_SysConfig.snapshotspc == 0)
							outfilewriter.Write("256/128\r\n");
						else
							outfilewriter.Write(m_SysConfig.snapshotspc.ToString() + "\r\n");
					}

					if (m_SysConfig.ver >= 47)
					{
						outfilewriter.Write("Full-Cycle VRMS: ");
						if (m_SysConfig.fullcyclerms == 0)
							outfilewriter.Write("Disabled\r\n");
						else
							outfilewriter.Write("Enabled\r\n");
					}

					outfilewriter.Write("Transient Triggers\r\n");
                    // From version 57 on, the transient enable flag prints its numeric value when
                    // set and the word false when zero.
                    if (m_SysConfig.ver >= 57)
                    {
                        outfilewriter.Write("  Enabled: ");
                        if (m_SysConfig.enabletransients != 0)
                            outfilewriter.Write(m_SysConfig.enabletransients.ToString() + "\r\n");
                        else
                            outfilewriter.Write("false\r\n");
                    }
					outfilewriter.Write("  HF:    " + m_SysConfig.hfsensmin.ToString() + "% \t0 VRms: " + m_SysConfig.hfsensminng.ToString() + "V\r\n");
					outfilewriter.Write("  Shape: " + m_SysConfig.shapesensmin.ToString() + "% \t0 VRms: " + m_SysConfig.shapesensminng.ToString() + "V\r\n");


					outfilewriter.Write("Waveform Capture\r\n");
                    if (m_SysConfig.ver >= 57)
                    {
                        outfilewriter.Write("  Phase-Phase Only: ");
                        if (m_SysConfig.ppvolttrigenable != 0)
                            outfilewriter.Write(m_SysConfig.ppvolttrigenable.ToString() + "\r\n");
                        else
                            outfilewriter.Write("false\r\n");
                    }
					outfilewriter.Write("  Volt Triggers\r\n");
					// Sag and surge thresholds are stored as fractions and shown as percentages
					// with one decimal; for example, 0.9 becomes 90.0%.
					outfilewriter.Write("    Sag Start:   " + (m_SysConfig.sagstart * 100.0f).ToString("0.0") + "%\r\n");
					outfilewriter.Write("    Sag End:     " + (m_SysConfig.sagend * 100.0f).ToString("0.0") + "%\r\n");
					outfilewriter.Write("    Surge Start: " + (m_SysConfig.surgestart * 100.0f).ToString("0.0") + "%\r\n");
					outfilewriter.Write("    Surge End:   " + (m_SysConfig.surgeend * 100.0f).ToString("0.0") + "%\r\n");
					outfilewriter.Write("    Limit:       " + m_SysConfig.sagsurgelimit.ToString() + " events\r\n");
					outfilewriter.Write("    Renom:       " + m_SysConfig.renomlimit.ToString() + " secs\r\n");

					outfilewriter.Write("  Current Triggers\r\n");
					outfilewriter.Write("    Renom:  " + m_SysConfig.currrenomlimit.ToString() + " secs\r\n");
					if (m_SysConfig.ver >= 47)
					{
						outfilewriter.Write("    Settle:  " + m_SysConfig.currsettle.ToString() + " cycles\r\n");
					}
					outfilewriter.Write("    Phase Trigger");
					if (m_SysConfig.currtrigenable == 0)
						outfilewriter.Write(": Disabled\r\n");
					else
					{
						outfilewriter.Write("\r\n");
						outfilewriter.Write("      Change: " + m_SysConfig.currtrigamps.ToString() + " amps\r\n");
						outfilewriter.Write("      Limit:  " + m_SysConfig.currtriglimit.ToString() + " events\r\n");
					}
					if (m_SysConfig.ver >= 40)
					{
						// Neutral codes 5 and 6 are the DCA entries in CurrTypes, so for those
						// probes the neutral trigger is labelled as DC amps.
						if (m_SysConfig.neucurrtype == 5 || m_SysConfig.neucurrtype == 6)
							outfilewriter.Write("    DC Amps Trigger");
						else
							outfilewriter.Write("    Neu Current Trigger");

						if (m_SysConfig.neutrigenable == 0)
							outfilewriter.Write(": Disabled\r\n");
						else
						{
							outfilewriter.Write("\r\n");
							outfilewriter.Write("      Change: " + m_SysConfig.neutrigamps.ToString() + " amps\r\n");
							outfilewriter.Write("      Limit:  " + m_SysConfig.neutriglimit.ToString() + " events\r\n");
						}
					}

					// Ground code 4 is DC Volts in CurrTypes. With that probe, from version 40 on,
					// the ground trigger is labelled as a volts trigger and its threshold is
					// printed in volts; otherwise it is printed in amps.
					if (m_SysConfig.ver >= 40 && m_SysConfig.gndcurrtype == 4)
						outfilewriter.Write("    DC Volts Trigger");
					else
						outfilewriter.Write("    G Current Trigger");
					if (m_SysConfig.gcurrtrigenable == 0)
						outfilewriter.Write(": Disabled\r\n");
					else
					{
						outfilewriter.Write("\r\n");
						outfilewriter.Write("      Change: " + m_SysConfig.gcurrthresh.ToString());
						if (m_SysConfig.ver >= 40 && m_SysConfig.gndcurrtype == 4)
							outfilewriter.Write(" volts\r\n");
						else
							outfilewriter.Write(" amps\r\n");
						outfilewriter.Write("      Limit:  " + m_SysConfig.gcurrlimit.ToString() + " events\r\n");
					}


					outfilewriter.Write("  Buffer Parameters\r\n");
					outfilewriter.Write("    Pre Buff: " + m_SysConfig.swellprebuff.ToString() + " cycles\r\n");
					if (m_SysConfig.ver >= 44)
						outfilewriter.Write("    Post Buff: " + m_SysConfig.swellpostbuff.ToString() + " cycles\r\n");
					outfilewriter.Write("    Max:      " + m_SysConfig.swellmaxdur.ToString() + " cycles\r\n");
					outfilewriter.Write("    End:      ");
					// A swell end of exactly 1 prints Max; every other value prints Auto.
					if (m_SysConfig.swellend == 1)
						outfilewriter.Write("Max\r\n");
					else
						outfilewriter.Write("Auto\r\n");
					if (m_SysConfig.ver >= 49)
						outfilewriter.Write("    Samp/Cycle: " + m_SysConfig.wcspc.ToString() + "\r\n");

					outfilewriter.Write("AC Frequency\r\n");
					outfilewriter.Write("  AC Freq: " + m_SysConfig.acfreq.ToString("0") + "\r\n");

					outfilewriter.Write("  Mode:    ");
					if (m_SysConfig.acfreqmode == 0)
						outfilewriter.Write("Fixed\r\n");
					else if (m_SysConfig.acfreqmode == 1)
						outfilewriter.Write("Auto\r\n");
					else if (m_SysConfig.acfreqmode == 2)
						outfilewriter.Write("Auto 50/60\r\n");
					outfilewriter.Write("  Band:    " + m_SysConfig.acfreqband.ToString("0.0") + " Hz\r\n");
					GetSecsMins(m_SysConfig.acfreqtime, ref dispval, ref units);
					outfilewriter.Write("  Time:    " + dispval.ToString() + " " + units + "\r\n");

					outfilewriter.Write("Medium Voltage");
					if (m_SysConfig.enablemv == 0)
						outfilewriter.Write(": Disabled\r\n");
					else
					{
						outfilewriter.Write("\r\n");
						outfilewriter.Write("  Volt Mult: " + m_SysConfig.mvvmult.ToString("0.00") + "\r\n");
						outfilewriter.Write("  Curr Mult: " + m_SysConfig.mvcmult.ToString("0.00") + "\r\n");
					}

					// Before version 40 there are no probe codes, so the probe is inferred from
					// the current multiplier: 10 means the 3000A rope, 20 the 6000A rope, and
					// anything else a clamp-on.
					if (m_SysConfig.ver < 40)
					{
						outfilewriter.Write("Current Probes: ");
						if (m_SysConfig.currmult == 10.0f)
							outfilewriter.Write("3000A Rope\r\n");
						else if (m_SysConfig.currmult == 20.0f)
							outfilewriter.Write("6000A Rope\r\n");
						else
							outfilewriter.Write("Clamp-On\r\n");
					}
					else
					{
						outfilewriter.Write("Current Probes\r\n");
						outfilewriter.Write("  Phase: " + CurrTypeName(m_SysConfig.phasecurrtype) + "\r\n");
						outfilewriter.Write("  Neutral: " + CurrTypeName(m_SysConfig.neucurrtype) + "\r\n");
						outfilewriter.Write("  Ground: " + CurrTypeName(m_SysConfig.gndcurrtype) + "\r\n");
					}

					outfilewriter.Write("USB Download: ");
					if (m_SysConfig.usbdloadtype == 0)
						outfilewriter.Write("Zip\r\n");
					else if (m_SysConfig.usbdloadtype == 1)
						outfilewriter.Write("Copy\r\n");

					outfilewriter.Write("Shutdown Time: " + m_SysConfig.onbatterytime.ToString() + " secs\r\n");

					outfilewriter.Write("Wireless Periphs: ");
					if (m_SysConfig.enablewireless == 0)
						outfilewriter.Write("Disabled\r\n");
                    else if (m_SysConfig.enablewireless == 1)
						outfilewriter.Write("Enabled - 1\r\n");
                    else if (m_SysConfig.enablewireless == 2)
                        outfilewriter.Write("Enabled - 2\r\n");

					outfilewriter.Write("Reset on USB: ");
					if (m_SysConfig.resetonusb == 0)
						outfilewriter.Write("Disabled\r\n");
					else
						outfilewriter.Write("Enabled\r\n");
					outfilewriter.Write("Weekly Logs: ");
					if (m_SysConfig.weeklog == 0)
						outfilewriter.Write("Disabled\r\n");
					else
						outfilewriter.Write("Enabled\r\n");
					if (m_SysConfig.ver >= 41)
					{
						outfilewriter.Write("Front Panel Display: ");
						if (m_SysConfig.fpinfo == 0)
							outfilewriter.Write("None\r\n");
						else if (m_SysConfig.fpinfo == 1)
							outfilewriter.Write("Phase Angle\r\n");
						else if (m_SysConfig.fpinfo == 2)
							outfilewriter.Write("DC V/A\r\n");
						else if (m_SysConfig.fpinfo == 3)
							outfilewriter.Write("Tot KVA/KW\r\n");
						outfilewriter.Write("Display Periph ID: " + m_SysConfig.fpperiphid.ToString() + "\r\n");
					}
					if (m_SysConfig.ver >= 45)
					{
						outfilewriter.Write("NTP Sync: ");
						if (m_SysConfig.ntpenable == 0)
							outfilewriter.Write("Disabled\r\n");
						else
						{
							outfilewriter.Write("Enabled\r\n");
                            outfilewriter.Write("  Server: " + m_SysConfig.ntpserver + "\r\n");
							outfilewriter.Write("  Timeout: " + m_SysConfig.ntptimeout.ToString() + "\r\n");
						}
					}
					if (m_SysConfig.ver >= 53)
					{
						outfilewriter.Write("Remote Access: ");
						if (m_SysConfig.remoteaccess == 0)
							outfilewriter.Write("Disabled\r\n");
						else
						{
							outfilewriter.Write("Enabled\r\n");
							outfilewriter.Write("  User: " + m_SysConfig.rauser + "\r\n");
						}
					}
					if (m_SysConfig.ver >= 55)
					{
						DateTime dt2 = Utils.Time_T2DateTime(m_SysConfig.calexpdate);
						// The line break sits inside the date format string; the custom format
						// copies those characters through unchanged.
						outfilewriter.Write("Cal Exp Date: " + dt2.ToString("MMM dd, yy\r\n"));
					}
					if (m_SysConfig.ver >= 56)
						outfilewriter.Write("Simulator: " + m_SysConfig.simulator.ToString() + "\r\n");
                }
                catch (EndOfStreamException)
                {
                    done = true;
                }
            }

            infilereader.Close();
            s.Close();

            outfilewriter.Close();

            return 0;
        }

        /// <summary>
        /// Converts Setup.lgd in fpath to Setup.log in the same folder. A missing file (-1) still
        /// counts as success, and only -2 returns false.
        /// </summary>
        public static bool ToASCII(string fpath)
        {
            string fname = "Setup.lgd";
            int retval;
            retval = FileToASCII(fpath, ref fname);
            if (retval < -1)
                return false;

            return true;
        }
    }
}
