/*
 * Reads a binary file of chart region definitions: an int version, then records in a fixed field
 * order until the stream ends. Each record holds an id, a chart, a name, an enable flag, an order
 * index, y and x bounds and a packed color. Load fills the shared m_List from the file in the site
 * folder and rejects versions newer than the supported one. ToASCII reads the same layout from any
 * folder and writes one comma-separated text line per record under a version header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SiteAnalyzer
{
	public class RegionsFile
	{
		public enum ChartID
		{
			NONE,
			Peripherals_TempHum,
			Peripherals_DCV,
			Trending_RMSVolts,
			WC_RMSDev,
			WC_RMS,
			WC_ACFreq,
			WC_ACFreqDev,
			Peripherals_DCI,
			Peripherals_DCW,
			Peripherals_Dust,
			Peripherals_AirP,
			RMSVolts,
			ACFreq,
            THD,
            WC_THD
        }

		/// <summary>
		/// Highest version Load accepts; ToASCII copies the version into its header without
		/// comparing it to this.
		/// </summary>
		private const int		REGIONS_FILE_VER = 0;
		private int				m_CurrentRegionID;

		public class RegionInfo
		{
			public int			regionid;
			public ChartID		chartid;
			public string		name;
			public bool			enable;
			public int			orderidx;
			public float		ymin, ymax;
			public float		xmin, xmax;
			public int			color;
		}

		/// <summary>
		/// Cleared before any file check, so every false return from Load leaves it empty.
		/// </summary>
		public List<RegionInfo> m_List = new List<RegionInfo> ();

		private const string	m_fname = "Regions.dat";
		private const string	m_tempfname = "RegionsX.dat";

		public bool Load ()
		{
			string				fname;
			Stream				infile = null;
			BinaryReader		inrdr = null;

			//
			// Open regions file
			//
			fname = SitePanel.GetSitePath () + "\\" + m_fname;

			m_List.Clear ();
			if (! File.Exists (fname))
			{
				return false;
			}

			try
			{
				infile = Utils.MyFileOpen (fname, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (infile == null)
				{
					return false;
				}

				inrdr = new BinaryReader (infile);

				if (inrdr.ReadInt32 () > REGIONS_FILE_VER)
				{
					MessageBox.Show ("The Region Definitions for this data are a later version\nand may not compatible. You will need to update your\nversion of U-View to be able to load them.",
						"Error",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return false;
				}
			}
			catch (IOException ex)
			{
				Console.WriteLine (ex);
				return false;
			}

			bool			eof = false;

			// The file stores no record count, so reading stops at the first EndOfStreamException;
			// a record cut off partway is dropped because Add runs only after all ten fields are
			// read.
			while (! eof)
			{
				try
				{
					RegionInfo		ri = new RegionInfo ();
					
					ri.regionid = inrdr.ReadInt32 ();
					// The cast does not validate the number, so a value outside the enum is kept
					// as that raw number.
					ri.chartid = (ChartID)inrdr.ReadInt32 ();
					// ReadString reads a length prefix first, so names can differ in length from
					// record to record.
					ri.name = inrdr.ReadString ();
					ri.enable = inrdr.ReadBoolean ();
					ri.orderidx = inrdr.ReadInt32 ();
					ri.ymin = inrdr.ReadSingle ();
					ri.ymax = inrdr.ReadSingle ();
					ri.xmin = inrdr.ReadSingle ();
					ri.xmax = inrdr.ReadSingle ();
					ri.color = inrdr.ReadInt32 ();

					m_List.Add (ri);
				}
				catch (EndOfStreamException)
				{
					eof = true;
				}
			}

			inrdr.Close ();
			infile.Close ();

			return true;
		}

		public static bool ToASCII (string srcpath, string dstpath, ref string fname)
		{
			// Swaps the last three characters for "txt", so "Regions.dat" becomes "Regions.txt";
			// this needs a name at least three characters long.
			string			ofname = fname.Substring (0, fname.Length - 3) + "txt";
			string			infullname = srcpath;
			if (! infullname.EndsWith ("\\"))
			{
				infullname += "\\";
			}
			infullname += fname;

			string			outfullname = dstpath;
			if (! outfullname.EndsWith ("\\"))
			{
				outfullname += "\\";
			}
			outfullname += ofname;

			// The caller's fname is replaced with the text file's name, which is how it learns
			// what was written.
			fname = ofname;
			Stream				infile = null;
			BinaryReader		inrdr = null;

			//
			// Read header
			//
			if (! File.Exists (infullname))
			{
				return false;
			}

			int				version = -1;
		// On failure both readers are closed and the user may retry, which jumps back here until
		// Cancel is chosen.
		OpenInput:
			try
			{
				infile = Utils.MyFileOpen (infullname, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (infile == null)
				{
					return false;
				}
				inrdr = new BinaryReader (infile);
				version = inrdr.ReadInt32 ();
			}
			catch (Exception ex)
			{
				Console.WriteLine (ex);

				if (inrdr != null)	inrdr.Close ();
				if (infile != null)	infile.Close ();
				if (MessageBox.Show ("Unable to Open file: " + fname + "\n\n" + ex.Message,
					"Error",
					MessageBoxButtons.RetryCancel,
					MessageBoxIcon.Error) == DialogResult.Cancel)
				{
					return false;
				}
				goto OpenInput;
			}


			//
			// Open output
			//
			StreamWriter		outfile = null;
			try
			{
				if (File.Exists (outfullname))
				{
					// Resets attributes such as read-only so that the StreamWriter can overwrite
					// an existing output file.
					File.SetAttributes (outfullname, FileAttributes.Normal);
				}
				outfile = new StreamWriter (outfullname, false);
				outfile.WriteLine (",,Version: " + version);
			}
			catch (IOException ex)
			{
				inrdr.Close ();
				infile.Close ();
				
				Console.WriteLine (ex);
				MessageBox.Show ("Unable to Open file: " + outfullname,
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return false;
			} 
			catch (UnauthorizedAccessException ex)
			{
				inrdr.Close ();
				infile.Close ();
				
				Console.WriteLine (ex);
				MessageBox.Show ("You do not have access to file: " + outfullname,
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return false;
			}

			bool			eof = false;

			while (! eof)
			{
				try
				{
					int			regionid;
					ChartID		chartid;
					string		name;
					bool		enable;
					int			orderidx;
					float		ymin;
					float		ymax;
					float		xmin;
					float		xmax;
					int			color;

					regionid = inrdr.ReadInt32 ();
					chartid = (ChartID)inrdr.ReadInt32 ();
					name = inrdr.ReadString ();
					enable = inrdr.ReadBoolean ();
					orderidx = inrdr.ReadInt32 ();
					ymin = inrdr.ReadSingle ();
					ymax = inrdr.ReadSingle ();
					xmin = inrdr.ReadSingle ();
					xmax = inrdr.ReadSingle ();
					color = inrdr.ReadInt32 ();
					string		line;

					// The name is written unescaped, so a comma inside it shifts later columns.
					// The color is split into bytes with the lowest first: 0x00336699 becomes
					// "153/102/51".
					line = regionid.ToString () + ", "
						 + chartid.ToString () + ", "
						 + name + ", "
						 + enable.ToString () + ", "
						 + orderidx.ToString () + ", "
						 + ymin.ToString ("0.0") + ", "
						 + ymax.ToString ("0.0") + ", "
						 + xmin.ToString ("0.0") + ", "
						 + xmax.ToString ("0.0") + ", " 
						 + ((uint)(color & 0xFF)).ToString () + "/"
						 + ((color >> 8) & 0xFF) + "/"
						 + ((color >> 16) & 0xFF);

					outfile.WriteLine (line);
				}
				catch (EndOfStreamException)
				{
					eof = true;
				}
			}

			// Each close runs only on normal end of input; any exception other than
			// EndOfStreamException leaves the loop before reaching these closes.
			inrdr.Close ();
			infile.Close ();
			outfile.Close ();

			return true;
		}
	}
}
