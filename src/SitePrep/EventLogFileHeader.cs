/*
 * Holds the identifying header of an event log file and moves it between a fixed-size binary form
 * and a text form made of comma-prefixed lines. The binary form is four 20-byte text fields, one
 * byte and a UInt16, read or written at the stream's current position, so callers continue with
 * the records that follow from where these methods stop. ReadASCIIHeader parses the lines
 * WriteASCIIHeader writes and stops at the first line it does not recognise. The path overloads
 * open and close the file around the stream overloads.
 */
using System;
using System.IO;
using SiteAnalyzer;

namespace SitePrep
{

    class EventLogFileHeader
    {
        private string m_Filename = "";
        public string m_EPAID = "";
        public string m_SiteID = "";
        public string m_EPAVersion = "";
        /// <summary>
        /// Default model name; ReadASCIIHeader puts this same value back before parsing, so a text
        /// header without a Model line yields it.
        /// </summary>
        public string m_Model = "EPA-2000";
        public UInt16 m_FileVer = 1;
        /// <summary>
        /// Stored as one byte between Model and the file version in the binary header; the text
        /// header never writes it, and ReadASCIIHeader resets it to 0.
        /// </summary>
        private Byte m_LicRequired = 0;

        public EventLogFileHeader() { }
        public string GetModel(){ return m_Model; }

        /// <summary>
        ///Binary file header 
        /// </summary>
        public int ReadBinaryHeader(BinaryReader br){
            // Returns -1 when any 20-byte field comes back short. A stream ending within the last
            // three bytes makes ReadByte or ReadUInt16 throw EndOfStreamException, an IOException,
            // which also yields -1. Fields read before a failure keep their new values.
            try{
                Byte[] ba = new Byte[20];

                ba = br.ReadBytes(20);
                if (ba.Length < 20){ return (-1); }
                m_EPAID = Utils.ByteArrayToString(ba);
        
                ba = br.ReadBytes(20);
                if (ba.Length < 20){ return (-1); }
                m_SiteID = Utils.ByteArrayToString(ba);

                ba = br.ReadBytes(20);
                if (ba.Length < 20){ return (-1); }
                m_EPAVersion = Utils.ByteArrayToString(ba);

                ba = br.ReadBytes(20);
                if (ba.Length < 20){ return (-1); }
                m_Model = Utils.ByteArrayToString(ba);

                Byte b = br.ReadByte();
                m_LicRequired = b;

                UInt16 fver = br.ReadUInt16();
                m_FileVer = fver;

            }
            catch(IOException e){
                Console.WriteLine(e);
                return (-1);
            }
            return (0);
        }
        public int WriteBinaryHeader(BinaryWriter bw){
            // Each string is written as its converted bytes followed by zero bytes up to 20,
            // matching the fixed 20-byte reads in ReadBinaryHeader; with every field fitting, the
            // header is 4*20 + 1 + 2 = 83 bytes.
            Byte[] ba = new Byte[20];

            ba = Utils.StrToByteArray(m_EPAID);
            bw.Write(ba);
            for(int i = 0; i < (20 - ba.Length); i++){ bw.Write((Byte)0); }
        
            ba = Utils.StrToByteArray(m_SiteID);
            bw.Write(ba);
            for (int i = 0; i < (20 - ba.Length); i++) { bw.Write((Byte)0); }

            ba = Utils.StrToByteArray(m_EPAVersion);
            bw.Write(ba);
            for (int i = 0; i < (20 - ba.Length); i++) { bw.Write((Byte)0); }

            ba = Utils.StrToByteArray(m_Model);
            bw.Write(ba);
            for (int i = 0; i < (20 - ba.Length); i++) { bw.Write((Byte)0); }

            bw.Write(m_LicRequired);

            bw.Write(m_FileVer);

            return (0);
        } // endmethod: W R I T E B I N A R Y H E A D E R (1)

        /// <summary>
        ///ASCII file header (file version 1)
        /// </summary>
        public int ReadASCIIHeader(string fpath){
            // Only an IOException while opening, which includes a missing file, becomes -1; the
            // first non-header line found by the stream overload is discarded here.
            StreamReader sr = null;
            try{
                sr = new StreamReader(fpath);
            }
            catch(IOException e){
                Console.WriteLine(e);
                return (-1);
            }

            String s = "";
            int ret = ReadASCIIHeader(ref sr, ref s);
            sr.Close();
            return (ret);
        }
        public int ReadASCIIHeader(ref StreamReader sr, ref String estr){
            // Every field is reset first, so a header line that is absent leaves its default
            // rather than a value from an earlier read.
            m_EPAID = "";
            m_SiteID = "";
            m_EPAVersion = "";
            m_Model = "EPA-2000";
            m_FileVer = 1;
            m_LicRequired = 0;

            // estr is a ref parameter: when the loop ends it holds the trimmed first non-blank
            // line that is not a known header line, or null at end of file, so a caller reading on
            // from the same stream can handle that line next.
            estr = sr.ReadLine();
            if (estr != null){ estr = estr.Trim(); }
		
            int n = 0;
            while(n < 10 && estr != null){
                if (estr != ""){
                    if (estr.StartsWith(",,Filename:")) {
                        // Each Substring offset equals its prefix length, e.g. ",,Filename:" is 11
                        // characters; trimming drops the space WriteASCIIHeader puts after the
                        // colon.
                        string fspec = estr.Substring(11, estr.Length - 11);
                        fspec = fspec.Trim();
                        m_Filename = fspec;
                    }
                    else if (estr.StartsWith(",,EPA ID:")) {
                        string epastr = estr.Substring(9, estr.Length - 9);
                        epastr = epastr.Trim();
                        m_EPAID = epastr;
				
                    }
                    else if (estr.StartsWith(",,SITE ID:")) {
                        string sitestr = estr.Substring(10, estr.Length - 10);
                        sitestr = sitestr.Trim();
                        m_SiteID = sitestr;
				
                    }
                    else if (estr.StartsWith(",,Version:")) {
                        string versionstr = estr.Substring(10, estr.Length - 10);
                        versionstr = versionstr.Trim();
                        m_EPAVersion = versionstr;
				
                    }
                    else if (estr.StartsWith(",,Model:")) {
                        string modelstr = estr.Substring(8, estr.Length - 8);
                        modelstr = modelstr.Trim();
                        m_Model = modelstr;
				
                    }
                    else if (estr.StartsWith(",,DataVersion:")) {
                        // Convert.ToByte accepts the surrounding spaces, but text that is not a
                        // number or lies outside 0 to 255 throws, and nothing here catches it.
                        m_FileVer = Convert.ToByte(estr.Substring(14, estr.Length-14));
			
                    }
                    else{ break; }
                }

                estr = sr.ReadLine();
                if (estr != null){ estr = estr.Trim(); }
            } // endwhile
	
            return (0);
        } // endmethod: R E A D A S C I I H E A D E R (1)

        public int WriteASCIIHeader(string fpath, string fname){
            StreamWriter sw = null;
            try{
                // Clearing the attributes lets a read-only file be overwritten; append is false,
                // so earlier content is replaced.
                if (File.Exists(fpath)){ File.SetAttributes(fpath, FileAttributes.Normal); }
                sw = new StreamWriter(fpath, false);
            }
            catch(UnauthorizedAccessException e){
                Console.WriteLine(e);
                System.Windows.Forms.MessageBox.Show(
                    "You do not have write access to file: " + fpath, "Error", 
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                return (-1);
            }
            catch(IOException e){
                Console.WriteLine(e);
                System.Windows.Forms.MessageBox.Show(
                    "Unable to open file: " + fpath, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                return (-1);
            }

            int ret = WriteASCIIHeader(ref sw, fname);
            sw.Flush();
            sw.Close();
            return (ret);
        }
        /// <summary>
        /// Writes six lines, each a prefix ReadASCIIHeader recognises, a space and the value; fname
        /// fills the Filename line.
        /// </summary>
        public int WriteASCIIHeader(ref StreamWriter sw, string fname){
            String s = ",,Filename: " + fname;
            sw.WriteLine(s);

            s = ",,EPA ID: " + m_EPAID;
            sw.WriteLine(s);

            s = ",,SITE ID: " + m_SiteID;
            sw.WriteLine(s);

            s = ",,Version: " + m_EPAVersion;
            sw.WriteLine(s);

            s = ",,Model: " + m_Model;
            sw.WriteLine(s);

            s = ",,DataVersion: " + m_FileVer.ToString();
            sw.WriteLine(s);

            return 0;
        } // endmethod: W R I T E A S C I I H E A D E R

    } // endclass: E V E N T L O G F I L E H E A D E R

}
