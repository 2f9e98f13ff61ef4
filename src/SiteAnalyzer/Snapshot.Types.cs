using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;


namespace SiteAnalyzer
{
	public partial class Snapshot : System.Windows.Forms.Form
	{
        //Amps array "Order" translator to assist with graphing Amps by Phase.
        public static int[] ChanOrder = new int[11] { 0, 4, 1, 2, 5, 7, 3, 6, 8, 9, 10 };

        /// <summary>
        /// Volts are sampled at twice the current rate per cycle, so one cycle spans 256 voltage
        /// points but only 128 current points.
        /// </summary>
        private static int m_VoltsSamplesPerCycle = 256;
        private static int m_CurrSamplesPerCycle = 128;

        /// <summary>
        /// Volts and current keep separate start/end indexes because their sample rates differ.
        /// </summary>
        private class ZoomLoc
		{
			public int vstart = 0, vend;
			public int cstart = 0, cend;
		}
  
        private class SnapshotsID    //Class of Event ID(s) and filenames for each snapshot [Snapshot "View" navigation]
        {
            public uint eventid = 0;
            public int bsz = 0;
            public long offset = 0;
        }

		public enum CurrProbeType
		{
			/// <summary>
			/// Stored values are explicit; keep them unchanged when adding probe types.
			/// </summary>
			PROBE_AEMC = 0,
			PROBE_3000AMP = 1,
			PROBE_6000AMP = 2,
            PROBE_DIGINT = 3,
            PROBE_DCVOLTS = 4,
            PROBE_DCA2000 = 5,
            PROBE_DCA4000 = 6,
		};

		/// <summary>
		/// Three DC ripple channels; each parallel array below uses the same index, so entry i of
		/// every array belongs to ripplechans[i].
		/// </summary>
		private static int[] ripplechans = new int[] { 3, 6, 8 };
		private static bool[] displayripplevolts = new bool[3];
		private static float[] rippledcvavg = new float[3];
		private static float[] rippledcvrms = new float[3];
		private static float[] rippledcvperc = new float[3];

		private static float rippledcaavg = 0;
		private static float rippledcarms = 0;
		private static float rippledcaperc = 0;
		private static bool displayrippleamps = false;
        /// <summary>
        /// MaxValue means no zoom limit is set, so the full record is shown until a zoom narrows
        /// it.
        /// </summary>
        private static float ZoomEnd = float.MaxValue;
        private static int ZoomVEndIdx = int.MaxValue;
        private static int ZoomCEndIdx = int.MaxValue;

        private static List<SnapshotsID> m_SnapshotsList = new List<SnapshotsID>();   //Create list of Event IDs in each snapshot to allow navigation
        private static List<SitePrep.DCStatus> m_DCStatusList = new List<SitePrep.DCStatus>(); //List of each channels DC Status
        /// <summary>
        /// Zero-based index into m_SnapshotsList; keep it within the list's count when stepping
        /// Next or Previous.
        /// </summary>
        public static int m_SnapshotID = 0;    //Zero referenced snapshot navigation ID "SnapshotViewID" in MainWindow for Next / Previous buttons
        public static bool m_DCAEnable = false;  //Display DC Amps or Normal Low Level Amps Format flag
        public static bool m_DCVEnable = false;  //Display DC Volt or Normal Low Level Volt Format flag

		#region Private Namespaces and Declarations
        public enum InfoTypeEnum
        {
            NONE,
            POWER,
            SYMM_COMP,
            DC
        };
		#endregion Private Namespaces and Declarations
	}
}
