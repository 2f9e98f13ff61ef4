/*
 * Reads a text file of point-id and note pairs and appends them to a list the caller supplies.
 * ImportPeriphNotes first skips blank or comma-led lines, then splits each later line at its first
 * ", " into an integer id and the note text. Existing entries in the list are kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace SitePrep {
    class PeriphNotesFile {
        public const string PERIPHNOTES_FNAME = "PeriphNotes.txt";
        private const int m_fver = 1;
        private const int PERIPHNOTE_LEN = 32;

        public class PeriphNote {
            public int pid;
            public string note;
        }

        /// <summary>
        /// Returns false only when the file does not exist. After an IOException it still returns
        /// true, and any notes read before the error stay in pnlist.
        /// </summary>
        public static bool ImportPeriphNotes(string fpath, ref FileHeader fh, List<PeriphNote> pnlist) {
            if (!File.Exists(fpath))
                return false;

            StreamReader sr = null;

            try {
                sr = new StreamReader(fpath);
                string line = sr.ReadLine();
                bool eof = false;
                while (line != null) {
                    // The first line that is non-empty and does not start with a comma begins the
                    // data. Header lines such as ",id,note" are skipped.
                    if (line != "" && line[0] != ',')
                        break;
                    line = sr.ReadLine();
                }
                if (line == null)
                    eof = true;
                // Each remaining line must hold a point number, a comma and space, then the note;
                // lines lacking ", " after the first data line are skipped, comma-led lines are not.
                while (!eof) {
                    PeriphNote p = new PeriphNote();
                    // For "12, pump room, east", ind is 2, so pid is 12 and the note is "pump
                    // room, east". Later commas stay in the note.
                    int ind = line.IndexOf(", ");
                    if (ind < 0) {
                        line = sr.ReadLine();
                        if (line == null)
                            eof = true;
                        continue;
                    }
                    // Non-numeric ids throw FormatException. It is not an IOException, so it
                    // escapes the catch.
                    p.pid = Convert.ToInt32(line.Substring(0, ind));
                    p.note = "";
                    if (ind > 0)
                        p.note = line.Substring(ind + 2);
                    pnlist.Add(p);
                    line = sr.ReadLine();
                    if (line == null)
                        eof = true;
                }
            } catch (IOException e) {
                Console.WriteLine(e);
                MessageBox.Show("File I/O Exception: " + e.Message);
            } finally {
                // Runs whether parsing finishes or an IOException was reported.
                if (sr != null) {
                    sr.Close();
                    sr.Dispose();
                }
            }
            return true;
        }
    }
}
