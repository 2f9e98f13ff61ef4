/*
 * Holds static lookup tables (series labels, channel order, colours) and nested data types for a
 * snapshot form, plus CMPMinMax, which shrinks a stream of (value, time) samples for plotting. A
 * caller sets CMPMinMax up with Init, feeds every sample to Add, calls Finish once to flush a
 * partial group, then reads the parallel arrays from GetVals and GetTVals. At rate 1 each sample
 * is kept as is; at higher rates each group becomes a min point and a max point.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using Row = C1.Win.C1FlexGrid.Row;
using Col = C1.Win.C1FlexGrid.Column;

namespace SiteAnalyzer
{
	public partial class SwellSnapshot : System.Windows.Forms.Form
	{
		public static string[] PowerSeriesLabels = { "L1", "L2", "L3", "L1-L2", "L2-L3", "L3-L1" };
		public static string[] FreqSeriesLabels = { "L1 Hz", "L2 Hz", "L3 Hz", "L1-L2 Hz", "L2-L3 Hz", "L3-L1 Hz" };
		public static string[] FreqDevSeriesLabels = { "L1 Hz %", "L2 Hz %", "L3 Hz %", "L1-L2 Hz %", "L2-L3 Hz %", "L3-L1 Hz %" };
		public static int[] ChanOrder = { 0, 4, 1, 2, 5, 7, 3, 6, 8, 9, 10 };
		public static int[][] FreqChans = { new int[] { 3, 6, 8 }, new int[] { 0, 4, 1 } };
		public static bool m_DCAEnable = false;
		/// <summary>
		/// The constructor takes the current index first and the voltage index second, so
		/// PowerChanType(0, 3) gives c = 0 and v = 3.
		/// </summary>
		class PowerChanType { public int v, c; public PowerChanType(int cidx, int vidx) { v = vidx;c = cidx; } }
		static PowerChanType[] PowerChan = { new PowerChanType(0, 3), new PowerChanType(1, 6), new PowerChanType(2, 8), new PowerChanType(0, 0) };

		public static Color[] SeriesColorTable = { Color.Red, Color.Black, Color.Blue, Color.DarkKhaki, Color.DarkMagenta, Color.DarkOliveGreen,
												 Color.DarkOrange, Color.DarkOrchid, Color.DarkRed, Color.DarkSalmon, Color.DarkSeaGreen, Color.DarkSlateBlue,
												 Color.DarkTurquoise, Color.SaddleBrown, Color.DeepPink, Color.DarkGoldenrod };
		public static Color[] FreqColorTable = { Color.DarkTurquoise, Color.DeepPink, Color.DarkGoldenrod };

		// SwellSnapshotUtils

		public class WaveformData
		{
			public uint evid;
			public float acfreq;
			public DateTime dt;
			public bool ishalfcyclerms;
			public float prebuff;
			public bool dcvenable;
			public bool dcaenable;
			public SitePanel.PowerSourceType powersource;
			public bool freqsync;
			public int spc;
			public float[][] VoltVals;
			public float[][] CurrVals;
			public double[] VPtCt;
			public double[] CPtCt;
			public List<float> freqspc;

			// RMS
			public float[][] RMSVVals;
			public float[] RMSVPtCt;

			public float[][] RMSCVals;
			public float[] RMSCPtCt;

			public float[] RMSVNominal;

			// Freq
			public float VFreqNominal;
			public float[][] FreqVals;
			public double[][] FreqPtCt;

			// Power

			public float[][] KVAVals;
			public float[][] KWVals;
			public float[][] KVARVals;
			public float[][] PFVals;
			public float[] TotalKVAVals;
			public float[] TotalKWVals;
			public float[] TotalKVARVals;
			public float[] TotalPFVals;
			public float[] PowerPtCt;

			public float[][] THDVVals;
			public float[] THDVPtCt;

			public float[][] THDCVals;
		}

		public class DCLoHi
		{
			public bool active;
			/// <summary>
			/// Starting lo at the largest float and hi at the smallest lets the first compared
			/// value replace both.
			/// </summary>
			public float lo = float.MaxValue;
			public float hi = float.MinValue;
		}
		public enum InfoTypeEnum
		{
			NONE = 0,
			THD,
			POWER,
			SYMM_COMP
		}
		/// <summary>
		/// Indexes of a chart definition's powchans flags (three AC frequency/power channels).
		/// </summary>
		public enum PowAnglesType { FREQ_AB = 0, FREQ_BC = 1, FREQ_CD = 2 }
		public class SnapshotsID
		{
			public uint eventid;
			public int bsz;
			public long offset;
		}
		/// <summary>
		/// Being static, this list is shared by every instance of the form.
		/// </summary>
		static List<SnapshotsID> m_SnapshotsList = new List<SnapshotsID>();

		public class CMPMinMax
		{
			public float min, tmin;
			public float max, tmax;
			public float tlast;
			int cmprate = 1;
			int cmpct;
			List<float> vals, tvals;

			public CMPMinMax() { Init(1); }

			/// <summary>
			/// A rate below 1 is clamped to 1, and fresh lists are created, so calling Init again
			/// drops all earlier output.
			/// </summary>
			public void Init(int rate)
			{
				min = float.MaxValue;
				max = float.MinValue;
				tmin = float.MaxValue;
				tmax = float.MaxValue;
				cmprate = rate;
				if (cmprate < 1) cmprate = 1;
				cmpct = 0;

				vals = new List<float>();
				tvals = new List<float>();
			}

			/// <summary>
			/// Example at rate 3: values 5, 2, 8 at times 0, 1, 2 append (2, 1) then (8, 2). The
			/// min point is always written before the max point, whatever their time order.
			/// </summary>
			public void Add(float val, float t)
			{
				tlast = t;
				// At rate 1, min and max are not tracked, so cmpct stays 0 and Finish adds
				// nothing.
				if (cmprate == 1)
				{
					vals.Add(val);
					tvals.Add(t);
					return;
				}

				if (val < min)
				{
					min = val;
					tmin = t;
				}
				if (val > max)
				{
					max = val;
					tmax = t;
				}
				cmpct++;
				if (cmpct >= cmprate)
				{
					vals.Add(min);
					tvals.Add(tmin);
					vals.Add(max);
					tvals.Add(tmax);
					min = float.MaxValue;
					max = float.MinValue;
					tmin = float.MaxValue;
					tmax = float.MaxValue;
					cmpct = 0;
				}
			}

			public void Finish()
			{
				// A group with fewer than rate samples is emitted only here, with both points
				// stamped at tlast. Without this call those samples are lost.
				if (cmpct > 0)
				{
					vals.Add(min);
					tvals.Add(tlast);
					vals.Add(max);
					tvals.Add(tlast);
					min = float.MaxValue;
					max = float.MinValue;
					tmin = float.MaxValue;
					tmax = float.MaxValue;
					cmpct = 0;
				}
			}

			/// <summary>
			/// List.ToArray returns a new array, so later calls to Add do not change an array
			/// already returned.
			/// </summary>
			public float[] GetVals() { return vals.ToArray(); }
			public float[] GetTVals() { return tvals.ToArray(); }
		}
	}
}
