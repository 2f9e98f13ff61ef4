/*
 * Keeps print-layout options for one report kind as public fields and moves them to and from a
 * registry subkey under MainForm.ProgKey. ReadRegVals first seeds defaults into the registry when
 * the key is absent, then loads each value into its field. WriteRegVals stores the fields back,
 * saving flags as 1 or 0. An empty subkey name turns both methods into no-ops.
 */
using Microsoft.Win32;

namespace SiteAnalyzer
{
    public class PrintSetupReg
    {
        /// <summary>
        /// These field values stay in effect until ReadRegVals is called, and the subkey name picks
        /// the registry key that both methods use.
        /// </summary>
        public PrintSetupReg(string subkeyname)
        {
            this.m_SubKeyName = subkeyname;
            m_Landscape = false;
            m_EnableComment = false;
            m_RepComment = "";
            m_RepCommentID = -1;
            m_ShowVoltAngle = false;
            m_ShowPhaseSeq = false;
        }


        public void ReadRegVals()
        {
            // With no subkey name there is no key to use, so the fields keep their current values.
            if (m_SubKeyName == "")
                return;

            string keyname = MainForm.ProgKey + @"\" + m_SubKeyName;
            int flagval;

            // Registry.GetValue returns null only when the key itself does not exist, and SetValue
            // then creates it with the default; a missing value under an existing key just returns
            // the default given here.
            if (Registry.GetValue(keyname, "Landscape", 1) == null)
                Registry.SetValue(keyname, "Landscape", 1);

            flagval = (int)Registry.GetValue(keyname, "Landscape", 1);
            
            // Any positive stored value counts as true, so 1 and 5 both give landscape, while 0 or
            // a negative value gives portrait.
            if (flagval > 0)
                this.m_Landscape = true;
            else
                this.m_Landscape = false;

            if (Registry.GetValue(keyname, "EnableComment", 0) == null)
                Registry.SetValue(keyname, "EnableComment", 0);

            flagval = (int)Registry.GetValue(keyname, "EnableComment", 0);

            if (flagval > 0)
                this.m_EnableComment = true;
            else
                this.m_EnableComment = false;

            if (Registry.GetValue(keyname, "RepComment", "") == null)
                Registry.SetValue(keyname, "RepComment", "");

            // An existing key without a RepComment value returns the empty-string default.
            m_RepComment = (string)Registry.GetValue(keyname, "RepComment", "");

            if (Registry.GetValue(keyname, "RepCommentID", -1) == null)
                Registry.SetValue(keyname, "RepComment", -1);

            // -1 is both the default passed here and the constructor's starting value.
            m_RepCommentID = (int)Registry.GetValue(keyname, "RepCommentID", -1);

            if (Registry.GetValue(keyname, "ShowVoltAngle", 0) == null)
                Registry.SetValue(keyname, "ShowVoltAngle", 0);

            flagval = (int)Registry.GetValue(keyname, "ShowVoltAngle", 0);

            if (flagval > 0)
                this.m_ShowVoltAngle = true;
            else
                this.m_ShowVoltAngle = false;

            if (Registry.GetValue(keyname, "ShowPhaseSeq", 0) == null)
                Registry.SetValue(keyname, "ShowPhaseSeq", 0);

            flagval = (int)Registry.GetValue(keyname, "ShowPhaseSeq", 0);

            if (flagval > 0)
                this.m_ShowPhaseSeq = true;
            else
                this.m_ShowPhaseSeq = false;

        }

        public void WriteRegVals()
        {
            if (m_SubKeyName == "")
                return;

            string keyname = MainForm.ProgKey + @"\" + m_SubKeyName;

            // Booleans are stored as the integers 1 or 0, so the greater-than-zero test in
            // ReadRegVals reads them back unchanged.
            int flagval = 0;
            
            if (m_Landscape == true)
                flagval = 1;
            
            // Registry.SetValue creates the key if it is missing, so writing works even before any
            // read.
            Registry.SetValue(keyname, "Landscape", flagval);

            flagval = 0;
            if(m_EnableComment == true)
                flagval = 1;

            Registry.SetValue(keyname, "EnableComment", flagval);

            Registry.SetValue(keyname, "RepComment", m_RepComment);
            Registry.SetValue(keyname, "RepCommentID", m_RepCommentID);

            flagval = 0;
            if (m_ShowVoltAngle == true)
                flagval = 1;

            Registry.SetValue(keyname, "ShowVoltAngle", flagval);

            flagval = 0;
            if (m_ShowPhaseSeq == true)
                flagval = 1;

            Registry.SetValue(keyname, "ShowPhaseSeq", flagval);
        }
        public bool m_Landscape;
        public bool m_EnableComment;
        public string m_RepComment = "";
        public int m_RepCommentID = -1;
        public bool m_ShowVoltAngle;
        public bool m_ShowPhaseSeq;
        public bool m_ShowFieldNote;
        private string m_SubKeyName = "";
    }
}
