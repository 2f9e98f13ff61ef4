/*
 * Static helpers for chart-based forms: conversions between Unix seconds, DateTime, bytes, strings
 * and IPv4 numbers, per-model lookup tables, and the choice of tick unit and label format for
 * chart axes. The Y and X axis routines both pick a rounded 1, 2, 5 or 10 step from the plotted
 * range and the chart area size, so they must run after the axis Min, Max and visibility are set.
 * A recent-address list is kept as numbered values under one current-user registry key, and
 * AddIPAddrToList reads it through GetIPAddrList and writes it through SaveIPAddrList. The rest
 * covers file opening with retries and user prompts, message boxes raised from worker threads,
 * parsing of the ARP table, and recursive control rendering.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Security.Principal;
using System.Data;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using C1.Win.C1Chart;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Text.RegularExpressions;


namespace SiteAnalyzer {
  internal class Utils {
    public const int    GRID_THICKNESS = 1;
    public const int    LINE_THICKNESS = 2;
    public const int   PRINT_LINE_THICKNESS = 1;    // Can be less than LINE_THICKNESS because of DPI
    /// <summary>
    /// Pixel height given to each Y-axis major unit in CalcYMajorUnit, and also the character limit
    /// in HeaderString.
    /// </summary>
    const int   MAJOR_UNIT_MIN_SPACING = 35;
    /// <summary>
    /// Number of quiet IOException retries in MyFileOpen before the user is asked; each retry waits
    /// FILEIO_RETRY_WAIT.
    /// </summary>
    public const int   FILEIO_RETRY_LIMIT = 5;
    public const int   FILEIO_RETRY_WAIT = 100;       // ms
    public const int   FILEIO_RETRY_SHORTWAIT = 10;   // ms
    public const float SQRT3 = 1.73205081f;
    public const int   SYNC_OK = 0;
    public const int   SYNC_BAD = 1;                  // local copy is of another site
    public const int   FILE_MISSING = 2;

    //****************************************************************************
    public static DateTime Time_T2DateTime(uint time_t) {
      // Counts whole seconds from the Unix epoch, so 86400 gives one day past the epoch; the
      // result has DateTimeKind.Unspecified.
      DateTime d = new DateTime(1970, 1, 1);
      d = d.AddSeconds(time_t);
      return d;
    }


    //****************************************************************************
    public static UInt32 DateTime2Time_T(DateTime dt) {
      // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds with any fraction
      // truncated; a date before the epoch gives a negative long, which the cast to UInt32 wraps
      // in the default unchecked context.
      return (UInt32)((dt.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000000);
    }


    //****************************************************************************
    public static Byte[] StrToByteArray(string str) {
      // ASCII encoding writes one byte per character and replaces any character above 127 with
      // '?'.
      System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
      return encoding.GetBytes(str);
    }


    //****************************************************************************
    public static string ByteArrayToString(Byte[] bstr) {
      return ByteArrayToString(bstr, 0, bstr.Length);
    }


    //****************************************************************************
    // startidx refers to the character, not the byte.  This is an important
    // distinction for Unicode multi-byte characters.
    public static string ByteArrayToString(Byte[] bstr, int startidx, int len) {
      string s = new System.Text.ASCIIEncoding().GetString(bstr, startidx, len);
      // Treats the bytes as a NUL-terminated buffer: the bytes of "AB", a NUL, then "CD" give
      // "AB"; with no NUL, the whole decoded range is kept.
      int idx = s.IndexOf('\0');
      if (idx >= 0) {
        s = s.Substring(0, idx);
      }
      return s;
    }


    //****************************************************************************
    public static int GetVSampsPerCycle(string model) {
      // Matches the model string exactly and case-sensitively; any model not listed gets the
      // default.
      switch (model) {
        case "EPA-1000":
        case "PQube":
          return 128;
        default:
          return 256;
      }
    }


    //****************************************************************************
    public static int GetCSampsPerCycle(string model) {
      switch (model) {
        case "ZBrick":
          return 256;
        default:
          return 128;
      }
    }


    //****************************************************************************
    // Number of cycles in a snapshot.
    public static int GetSnapshotCycles(string model ) {
      switch (model) {
        case "EPA-1000":
          return 2;
        case "ZBrick":
          return 6;
        default:
          return 3;
      }
    }


    //****************************************************************************
    // In Khz
    // Depends on model hardware and sample clock.
    public static float GetHFSampleRate( string model ) {
      switch (model) {
        case "EPA-1000":
          return 1.5f;
        case "G3":
          return 1.25f;
        case "EPA-1500":
        case "Flex":
        case "Cx":
          return 0.6f;
        default:
          return 0.5f;
      }
    }


    //****************************************************************************
    public static float GetHFEnd( int chan ) {
      // Only channel 10 gets the lower bound; every other channel number gets 15.
      return (chan == 10) ? 5.0f : 15.0f;
    }


    //****************************************************************************
    public static float GetLFEnd( string model, int chan ) {
      // Same channel-10 rule as GetHFEnd, with 30 for every other channel.
      return (chan == 10) ? 5.0f : 30.0f;
    }


    //****************************************************************************
    public static float GetLFEnd(float nomrms) {
      // Below 10 the bound is fixed at 10; otherwise it is 14% of the nominal value, so 120 gives
      // 16.8.
      return (nomrms < 10.0f ? 10.0f : nomrms * 0.14f);
    }


    //****************************************************************************
    // Given a float value, produces the number to sigdigs significant digits
    public static string NumFmt(float f, int sigdigs) {
      return NumFmt(f, sigdigs, 0);
    }


    //****************************************************************************
    // mindec is the minimum count of decimal places in the result
    public static string NumFmt(float f, int sigdigs, int mindec) {
      // +1 because we are looking at the digit before the decimal point
      float pd = (float)System.Math.Log10(System.Math.Abs(f));
      // The result is a custom format string, not the formatted number. A magnitude below 1, or
      // zero with its infinite negative log, counts as no integer digits; otherwise truncating pd
      // gives the integer digit count, which is 3 for 123.4.
      if (pd < 0) {
        pd = 0;
      }
      else {
        pd += 1;
      }

      string fs = "0";

      // Decimal places are the significant digits minus the integer digits: 123.4 with 4 digits
      // gives 4 - 3 = 1, so "0.0"; 0.05 with 3 digits gives "0.000"; a count of zero or less gives
      // "0" with no point.
      int c = sigdigs - ((int)pd);
      if ((mindec > 0) && (c < mindec)) {
        c = mindec;
      }
      if (c > 0) {
        fs += ".";
        for (int i = 0; i < c; i++) {
          fs += "0";
        }
      }
      return fs;
    }


    //****************************************************************************
    // Sometimes when we change min & max, annotation redraws before grid, which looks funny.
    // This ensures proper ordering of events.
    public static void MyRedraw(C1.Win.C1Chart.C1Chart ch) {
      Image im = ch.GetImage();    // This doesn't actually get the image, but it forces the redraw
      if (im != null) {
        im.Dispose();
      }
    }


    //****************************************************************************
    public static string HeaderString(string str) {
      // Cuts the string to its first 35 characters, reusing the Y-axis spacing constant as the
      // length.
      if (str.Length > MAJOR_UNIT_MIN_SPACING) {
        return str.Substring(0, MAJOR_UNIT_MIN_SPACING);
      }
      return str;
    }


    //****************************************************************************
    public static string StripIllegalChars(string str) {
      // Removes each character the platform reports as invalid in a file name, so "a/b" becomes
      // "ab".
      char[] ca = Path.GetInvalidFileNameChars();
      for (int i = 0; i < ca.Length; i++) {
        str = str.Replace(ca[i].ToString(), "");
      }
      return str;
    }


    //****************************************************************************
    // Returns Lines in a string
    public static int CountLines(string str) {
      // Counts '\n' plus one: an empty string gives 1, a newline between two words gives 2, and a
      // trailing newline adds a line; a lone '\r' is not counted.
      int idx = 1;
      foreach (char c in str) {
        if (c == '\n') {
          idx++;
        }
      }
      return idx;
    }


    //****************************************************************************
    private static string NumFmt(float mag) {
      // Set x Axis labels
      string majorfmt = "0";
      // Turns a base-10 exponent into a format string with that many decimals: -2 gives "0.00",
      // and 0 or more gives "0".
      if (mag < 0) {
        majorfmt += ".";
        for (int i = 0; i < mag * -1; i++) {
          majorfmt += "0";
        }
      }
      return majorfmt;
    }


    //****************************************************************************
    public static void CalcYMajorUnit(C1.Win.C1Chart.C1Chart ch, C1.Win.C1Chart.Axis axis) {
      if (axis.Visible == false) {
        return;
      }

      // Try to dynamically set the Y Axis Units so that we get between 10 and 20 units
      float range = (float)(axis.Max - axis.Min);
      // A zero range would make the logarithm below infinite, so the axis is left unchanged.
      if (range == 0) {
        return;
      }

      // Height and the spacing constant are both ints, so the division truncates: a 350-pixel area
      // gives 10 units of 35 pixels.
      float unit2pix = ch.ChartArea.Size.Height / MAJOR_UNIT_MIN_SPACING;

      // Worked example: a range of 73 over 10 units gives 7.3, mag 0 and divisor 1; the mantissa
      // (int)(7.8) = 7 is lifted to 10, so the unit is 10 with format "0". A range of 0.37 gives
      // 0.037, mag -2 and mantissa 4, which is lifted to 5, so the unit is 0.05 with format
      // "0.00".
      float idealunit = (range / unit2pix);
      float mag = (float)Math.Floor(Math.Log10(idealunit));
      double divisor = Math.Pow(10.0, ((double)mag));
      // Rounds to the nearest integer, then the ladder below lifts it to the next of 2, 5 or 10; a
      // rounded 1 stays 1.
      double mantissa = (int)((idealunit / divisor) + 0.5f);
      if (mantissa > 5.0f) {
        mantissa = 10.0f;
      }
      else if (mantissa > 2.0f) {
        mantissa = 5.0f;
      }
      else if (mantissa > 1.0f) {
        mantissa = 2.0f;
      }

      double unit = mantissa * divisor;

      // In case user previously had AnnoFormat as DateTime and AnnoFormatString as something else.
      if (axis.AnnoFormat != FormatEnum.General) {
        axis.AnnoFormat = FormatEnum.Auto;    // Don't use General as there are special rules there
      }
      // The number of label decimals follows the exponent of the chosen unit, not of the data.
      mag = (float)Math.Floor(Math.Log10(unit));
      string majorfmt = "0";
      if (mag < 0) {
        majorfmt += ".";
        for (int i = 0; i < mag * -1; i++) {
          majorfmt += "0";
        }
      }

      axis.AnnoFormatString = majorfmt;
      axis.UnitMajor = unit;
    }


    //****************************************************************************
    // UnitMajor is used differently in Date Mode than in Numeric Mode.
    // In both cases, UnitMajor is used to determine tick intervals if AutoMajor is false.
    // OADate is the value that UnitMajor is set to, even in Date Mode. This is determined
    // by adding the passed OADate year, month, date, hour, minute, and second values together.
    // (ie, 1.0 + 0.5417 = 1 day 9 hours), but in OADate format (1 day = 1.0).
    public static void CalcXMajorUnit(C1.Win.C1Chart.C1Chart ch, C1.Win.C1Chart.Axis axis) {
      if (axis.Visible == false) {
        return;
      }

      // Each supported branch sets majorfmt and unit, which are written to the axis at the end;
      // FloatNumber and unsupported formats return without touching the axis.
      string majorfmt = "";
      double unit = 0;

      // If no dates are allowed, must use Numeric
      // If there are dates, we want smart dates, otherwise numbers.
      if (axis.AnnoFormat == FormatEnum.Auto) {
        // Try to dynamically set the X Axis Units so that we get between 10 and 20 units
        float range = (float)(axis.Max - axis.Min);
        if (range == 0) {
          return;
        }

        // Setup the initial values
        float mag = (float)Math.Floor(Math.Log10(range / 10));
        // This first format, based on a tenth of the range, is used only to measure how wide the
        // end labels will be.
        majorfmt = Utils.NumFmt(mag);

        // Extra room in case this gets wider as it is annotated and no more ticks fit
        int len1 = (int)(TextRenderer.MeasureText(axis.Min.ToString(majorfmt), axis.Font).Width * 1.5f);
        int len2 = (int)(TextRenderer.MeasureText(axis.Max.ToString(majorfmt), axis.Font).Width * 1.5f);
        int maxwidth = len1;
        if (len2 > len1) {
          maxwidth = len2;
        }

        // Width divided by the widest label (both ints, so the result is truncated) is how many
        // labels fit; for example, 600 pixels and 60-pixel labels give 10 slots, and the same
        // 1-2-5-10 rounding as the Y axis follows.
        float unit2pix = ch.ChartArea.Size.Width / maxwidth;
        float idealunit = range / unit2pix;
        mag = (float)Math.Floor(Math.Log10(idealunit));
        double divisor = Math.Pow(10.0, ((double)mag));
        double mantissa = (int)((idealunit / divisor) + 0.5f);
        if (mantissa > 5.0f) {
          mantissa = 10.0f;
        }
        else if (mantissa > 2.0f) {
          mantissa = 5.0f;
        }
        else if (mantissa > 1.0f) {
          mantissa = 2.0f;
        }
        unit = mantissa * divisor;

        // Number of Values fmt
        mag = (float)Math.Floor(Math.Log10(unit));
        // Label decimals come from the exponent of the final unit.
        majorfmt = Utils.NumFmt(mag);
      }
      else if (axis.AnnoFormat == FormatEnum.ShortDate) {    // Date Context
        // Determine whether current interval is more than a day or less than a day
        DateTime mindate = DateTime.FromOADate(axis.Min);
        // Axis Min and Max are OLE Automation dates: whole days, with the time of day as the
        // fraction.
        DateTime maxdate = DateTime.FromOADate(axis.Max);
        TimeSpan rangespan = maxdate.Subtract(mindate);

        // Ranges over one day step in whole days and are labeled month/day; shorter ranges step in
        // hours, minutes or seconds.
        if (rangespan.TotalDays > 1.0f) {
          majorfmt = "MM/dd";

          int maxlabels = 80;
          float unit2pix = ch.ChartArea.Size.Width / maxlabels;
          double idealunit = (rangespan.TotalDays / unit2pix);
          float mag = (float)Math.Floor(Math.Log10(idealunit));
          double divisor = Math.Pow(10.0, ((double)mag));
          double mantissa = (int)((idealunit / divisor) + 0.5f);
          if (mantissa > 5.0f) {
            mantissa = 10.0f;
          }
          else if (mantissa > 2.0f) {
            mantissa = 5.0f;
          }
          else if (mantissa > 1.0f) {
            mantissa = 2.0f;
          }
          unit = mantissa * divisor;

          // In this branch, steps never go below one day.
          if (unit < 1.0f) {
            unit = 1.0f;
          }
        }
        else {
          majorfmt = "HH:mm";
          int maxlabels = 80;    // Must be consistent with same statements above
          float unit2pix = ch.ChartArea.Size.Width / maxlabels;
          double idealunit = (rangespan.TotalHours / unit2pix);
          float mag = (float)Math.Floor(Math.Log10(idealunit));
          double divisor = Math.Pow(10.0, ((double)mag));
          // Unlike the other ladders, this mantissa is not rounded first, so 2.3 becomes 5 rather
          // than 2.
          double mantissa = idealunit / divisor;
          if (mantissa > 5.0f) {
            mantissa = 10.0f;
          }
          else if (mantissa > 2.0f) {
            mantissa = 5.0f;
          }
          else if (mantissa > 1.0f) {
            mantissa = 2.0f;
          }
          unit = mantissa * divisor;

          // Below one hour the step is picked again in minutes and snapped to 1, 2, 5, 10, 15 or
          // 30. For example, 800 pixels give 10 slots; a two-hour range then gives 0.2 h, which is
          // 12 minutes, snapped to 15, so the unit is 15/1440 of a day.
          if (unit < 1.0f) {
            idealunit = (rangespan.TotalMinutes / unit2pix);
            if (idealunit > 15.0f) {
              idealunit = 30.0f;
            }
            else if (idealunit > 10.0f) {
              idealunit = 15.0f;
            }
            else if (idealunit > 5.0f) {
              idealunit = 10.0f;
            }
            else if (idealunit > 2.0f) {
              idealunit = 5.0f;
            }
            else if (idealunit > 1.0f) {
              idealunit = 2.0f;
            }
            else if (idealunit > 0.5f) {
              idealunit = 1.0f;
            }

            // A step under half a minute leaves idealunit below 1, which switches to seconds and
            // to labels that show seconds.
            if (idealunit < 1.0f) {
              majorfmt = "HH:mm:ss";
              idealunit = (rangespan.TotalSeconds / unit2pix);
              if (idealunit > 15.0f) {
                idealunit = 30.0f;
              }
              else if (idealunit > 10.0f) {
                idealunit = 15.0f;
              }
              else if (idealunit > 5.0f) {
                idealunit = 10.0f;
              }
              else if (idealunit > 1.0f) {
                idealunit = 5.0f;
              }
              else {
                idealunit = 1.0f;
              }
              // UnitMajor is in days, so seconds are divided by 86,400 here and minutes by 1,440
              // below.
              unit = idealunit / (24.0f * 3600.0f);
            }
            else {
              unit = idealunit / (24.0f * 60.0f);
            }
          }
          else {
            majorfmt = "HH:mm";
            unit = unit / 24.0f;    // Units should be days
          }
        }
      }
      else if (axis.AnnoFormat == FormatEnum.FloatNumber) {
        // Leave unit alone
        return;
      }
      else {
        System.Console.WriteLine("OOPS - Unsupported AnnoFormat.");
        return;
      }

      axis.AutoMajor = false;
      axis.AnnoFormatString = majorfmt;
      axis.UnitMajor = unit;
    }


    //****************************************************************************
    public static void GetIPAddrList(ref List<string> ipaddrlist) {
      // Reads the values IPAddr_00, IPAddr_01 and so on in order and stops at the first missing
      // name, so a gap hides later entries; a missing key also yields null and so an empty list.
      ipaddrlist.Clear();

      string keyname = "HKEY_CURRENT_USER\\Software\\Northwind Metering\\LiveView\\IPAddrlist";

      int idx = 0;
      while (true) {
        string valname = "IPAddr_" + idx.ToString("00");
        if (Microsoft.Win32.Registry.GetValue(keyname, valname, null) == null) {
          break;
        }

        string ipaddr = (string)Microsoft.Win32.Registry.GetValue(keyname, valname, "");
        ipaddrlist.Add(ipaddr);

        idx++;

        // Caps the result: the loop ends once 51 addresses have been read.
        if (ipaddrlist.Count > 50) {
          break;
        }
      }
    }


    //****************************************************************************
    // An empty list leaves the existing registry entries alone.
    public static void SaveIPAddrList(List<string> ipaddrlist) {
      if (ipaddrlist.Count == 0) {
        return;
      }

      // Remove the old ones
      string softwarekey = "Software\\Northwind Metering\\LiveView\\IPAddrlist";
      // Deletes the old values from IPAddr_00 upward, stopping at the first missing name, before
      // the new list is written in order from IPAddr_00.
      RegistryKey ssk = Registry.CurrentUser.OpenSubKey(softwarekey, true);
      if (ssk != null) {
        int idx = 0;
        while (true) {
          string valname = "IPAddr_" + idx.ToString("00");
          string val = (string)(ssk.GetValue(valname));
          if (val == null) {
            break;
          }
          ssk.DeleteValue(valname);
          idx++;
        }
        ssk.Close();
      }
      else {
        // Creates the key when it does not exist yet; Registry.SetValue below writes through the
        // full key path.
        ssk = Registry.CurrentUser.CreateSubKey(softwarekey);
      }

      string keyname = "HKEY_CURRENT_USER\\Software\\Northwind Metering\\LiveView\\IPAddrlist";

      for (int i = 0; i < ipaddrlist.Count; i++) {
        string valname = "IPAddr_" + i.ToString("00");
        // The index format "00" keeps names two digits wide up to 99, matching the names
        // GetIPAddrList reads.
        Registry.SetValue(keyname, valname, ipaddrlist[i]);
      }
    }


    //****************************************************************************
    // Builds on existing list of IP addresses and inserts to the front.
    public static void AddIPAddrToList(string ipaddr) {
      // Read-modify-write of the stored list: the new address goes first, so it is read back as
      // IPAddr_00.
      List<string> ipaddrlist = new List<string>();
      GetIPAddrList(ref ipaddrlist);

      // Prepend to list
      ipaddrlist.Insert(0, ipaddr);

      // Remove duplicate entries
      for (int i = 1; i < ipaddrlist.Count; i++) {
        // Index 0 holds the new entry itself, so the scan starts at 1.
        if (ipaddrlist[i] == ipaddr) {
          ipaddrlist.RemoveAt(i);
        }
      }

      // The list is never empty here, so SaveIPAddrList always rewrites the stored values.
      SaveIPAddrList(ipaddrlist);
    }


    //****************************************************************************
    public static bool FileEquals(string path1, string path2) {
      // Both files are read whole into memory; a length mismatch returns false before any bytes
      // are compared.
      byte[] file1 = System.IO.File.ReadAllBytes(path1);
      byte[] file2 = System.IO.File.ReadAllBytes(path2);

      if (file1.Length == file2.Length) {
        for (int i = 0; i < file1.Length; i++) {
          if (file1[i] != file2[i])
            return false;
        }
        return true;
      }
      return false;
    }


    //****************************************************************************
    public static string LongToIP(long longIP) {
      var ip = string.Empty;

      for (var i = 0; i < 4; i++) {
        // Peels the octets off from the most significant down: for 258 (1*256 + 2), the octets
        // come out 0, 0, 1 and 2.
        var num = (int)(longIP / Math.Pow(256, (3 - i)));
        longIP -= (long)(num * Math.Pow(256, (3 - i)));

        if (i == 0)
          ip = num.ToString();
        else
          ip += "." + num.ToString();
      }

      return ip;
    }

    public static long IP2Long(string ip) {
      // Each dotted part, taken mod 256, is weighted by its position from the left, so "1.2" gives
      // 1*256^3 + 2*256^2. Null or empty input gives 0, and a part that fails to parse is logged
      // while the sum already built from the parts to its right is returned.
      var longIP = 0d;

      try {
        if (!string.IsNullOrEmpty(ip)) {
          var ips = ip.Split(new[] { '.' });
          for (var i = ips.Length - 1; i >= 0; i--) {
            longIP += int.Parse(ips[i]) % 256 * Math.Pow(256, (3 - i));
          }
        }
      }
      catch (Exception e) {
        Console.WriteLine(e);
      }

      return (long)longIP;
    }


    //****************************************************************************
    public struct MacIpPair {
      public string MacAddress;
      public string IpAddress;
    }

    public static string GetMacByIp(string ip) {
      // Compares the address text exactly as arp printed it and returns the first match's MAC
      // text, dashes included; when nothing matches, it throws.
      foreach (var p in GetMacIpPairs()) {
        if (p.IpAddress == ip)
          return p.MacAddress;
      }

      throw new Exception("Can't retrieve mac address from ip: " + ip);
    }

    public static IEnumerable<MacIpPair> GetMacIpPairs() {
      var pProcess = new System.Diagnostics.Process {
        StartInfo = {
          FileName = "arp",
          Arguments = "-a ",
          UseShellExecute = false,
          RedirectStandardOutput = true,
          CreateNoWindow = true
        }
      };

      // Because this is an iterator, arp is started only when enumeration begins, and one pair is
      // yielded for each regex match in its whole output.
      pProcess.Start();
      var strOutput = pProcess.StandardOutput.ReadToEnd();
      // Matches four groups of one to three digits with optional dots, then whitespace, then six
      // hex pairs with optional dashes; case is ignored, so upper- and lower-case MACs both match.
      var regex = @"(?<ip>([0-9]{1,3}\.?){4})\s*(?<mac>([a-f0-9]{2}-?){6})";
      foreach (Match m in Regex.Matches(strOutput, regex, RegexOptions.IgnoreCase)) {
        yield return
          new MacIpPair {
            MacAddress = m.Groups["mac"].Value,
            IpAddress = m.Groups["ip"].Value
          };
      }
    }

    //****************************************************************************
    public static T GetObject<T>(byte[] buff) {
      // Pinning keeps the array from moving while its bytes are copied into a new T laid out by
      // the marshaler; the buffer must hold at least Marshal.SizeOf(T) bytes.
      GCHandle handle = GCHandle.Alloc(buff, GCHandleType.Pinned);
      T obj = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
      // The copied T no longer needs the buffer, so the pin is released before returning.
      handle.Free();
      return (obj);
    }


    //****************************************************************************
    public static UInt32 Bytes2UInt32(Byte[] bytes) {
      // Little-endian: the bytes 0x78, 0x56, 0x34, 0x12 give 0x12345678; only the first four bytes
      // are read.
      return bytes[0] | (UInt32)bytes[1] << 8 | (UInt32)bytes[2] << 16 | (UInt32)bytes[3] << 24;
    }


    //****************************************************************************
    public static void UInt322Bytes(UInt32 val, ref Byte[] bytes) {
      // Inverse of Bytes2UInt32: writes the low byte first into the first four slots of the
      // caller's array.
      bytes[0] = (Byte)val;
      bytes[1] = (Byte)(val >> 8);
      bytes[2] = (Byte)(val >> 16);
      bytes[3] = (Byte)(val >> 24);
    }


    //****************************************************************************
    // Converts a duration string to seconds.
    // Return int.MaxValue if str is not a recognized time.
    // Time string is either an integer in seconds or formatted as hh:mm:ss
    public static int ParseTime(string str) {
      int secs = Int32.MaxValue;

      // Colon form: "01:02:03" gives 3723 and "-1:00:00" gives -3600; any parse error is logged
      // and int.MaxValue is returned.
      if (str.Contains(":")) {
        try {
          int i = 0;
          int mult = 1;
          // A leading sign is consumed here, so the hour field parses as non-negative; a negative
          // field found later counts as unrecognized.
          if (str[0] == '-') {
            mult = -1;
            i = 1;
          }
          else if (str[0] == '+') {
            i = 1;
          }

          int hh = 0;
          int mm = 0;
          int ss = 0;

          int next = str.IndexOf(":", i);
          hh = Convert.ToInt32(str.Substring(i, next - i));
          if (hh < 0) {
            return secs;
          }

          i = next + 1;
          next = str.IndexOf(":", i);

          // With only one colon, the two fields are combined as minutes and seconds, so "5:30"
          // gives 330.
          if (next < 0) {
            ss = Convert.ToInt32(str.Substring(i));
            secs = hh * 60 + ss;
            return secs;
          }

          mm = Convert.ToInt32(str.Substring(i, next - i));
          if (mm < 0) {
            return secs;
          }

          i = next + 1;
          next = str.IndexOf(":", i);
          ss = Convert.ToInt32(str.Substring(i));
          if (ss < 0) {
            return secs;
          }

          secs = mult * (hh * 60 * 60 + mm * 60 + ss);
        }
        catch (System.Exception ex) {
          System.Console.Write(ex);
        }
      }
      else {
        // An empty string means zero; a plain integer is read as seconds, so "90" gives 90.
        if (str == "") {
          secs = 0;
        }
        else {
          try {
            secs = Convert.ToInt32(str);
          }
          catch (System.Exception ex) {
            System.Console.WriteLine(ex);
          }
        }
      }
      return secs;
    }


    //****************************************************************************
    public static Stream MyFileOpen(string fpath, FileMode mode, FileAccess access, FileShare share) {
      int i = 0;
      Stream afile = null;
      // An IOException, such as a sharing violation, is retried quietly every FILEIO_RETRY_WAIT
      // ms; after the sixth straight failure the user is offered Retry or Cancel, and Retry
      // restarts the count. Any other exception prompts at once, with no wait. Cancel returns
      // null, so callers must check the result; on success the caller owns the stream.
      while (true) {
        try {
          afile = File.Open(fpath, mode, access, share);
        }
        catch (IOException ex) {
          System.Console.WriteLine(ex);
          i++;
          if (i > FILEIO_RETRY_LIMIT) {
            if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel) {
              break;
            }
            i = 0;
          }
          System.Threading.Thread.Sleep(FILEIO_RETRY_WAIT);
          continue;
        }
        catch (System.Exception ex) {
          System.Console.WriteLine(ex);
          if (MessageBox.Show("Unable to Open file: " + fpath + "\n\n" + ex.Message, "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel) {
            break;
          }
          continue;
        }
        break;
      }
      return afile;
    }


    //****************************************************************************
    public static string MACToString(byte[] mac) {
      // Reads exactly the first six bytes and writes each one as two upper-case hex digits with no
      // separators, 12 characters in all.
      return (mac[0].ToString("X2") + mac[1].ToString("X2") + mac[2].ToString("X2") + mac[3].ToString("X2") + mac[4].ToString("X2") + mac[5].ToString("X2"));
    }


    //****************************************************************************
    private delegate DialogResult MessageBoxCallback(Form f, String text, String caption, MessageBoxButtons butts, MessageBoxIcon icons);

    public static DialogResult MessageBoxShow(Form f, String text, String caption, MessageBoxButtons butts, MessageBoxIcon icons) {
      // Off the UI thread, the call re-enters itself through Control.Invoke, which blocks until
      // the box on the form's thread closes and then returns its result.
      if (f.InvokeRequired != true) {
        return MessageBox.Show(f, text, caption, butts, icons);
      }
      else {
        MessageBoxCallback cb = new MessageBoxCallback(MessageBoxShow);
        return (DialogResult)f.Invoke(cb, new object[] { f, text, caption, butts, icons });
      }
    }

    /// <summary>
    /// Control.DrawToBitmap, children included: under Mono a control draws only itself, so each
    /// visible child is drawn after it at its place, the top of the z-order last.
    /// </summary>
    public static void DrawToBitmap(Control c, Bitmap bm, Rectangle r) {
      c.DrawToBitmap(bm, r);
      // Each child's rectangle is its Left and Top added to the parent's origin in the bitmap, so
      // the offsets add up through the recursion; hidden children are skipped along with all their
      // descendants.
      for (int i = c.Controls.Count - 1; i >= 0; i--) {
        Control ch = c.Controls[i];
        if (ch.Visible)
          DrawToBitmap(ch, bm, new Rectangle(r.X + ch.Left, r.Y + ch.Top, ch.Width, ch.Height));
      }
    }
  }
}
