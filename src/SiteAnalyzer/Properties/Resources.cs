using System.Drawing;
using System.IO;
using System.Reflection;

namespace SiteAnalyzer.Properties
{
    /// <summary>
    /// The program's shared images and the grab cursor, read from the files embedded from
    /// Resources/ (logical names SiteAnalyzer.Resources.&lt;file&gt;).
    /// </summary>
    internal class Resources
    {
        private static Stream Open(string fname)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("SiteAnalyzer.Resources." + fname);
        }

        private static Bitmap GetBitmap(string fname)
        {
            using (Stream s = Open(fname))
            using (Bitmap bmp = new Bitmap(s))
            {
                return new Bitmap(bmp);
            }
        }

        internal static Bitmap j0441489 { get { return GetBitmap("j0441489.png"); } }

        internal static Bitmap DownArrow { get { return GetBitmap("DownArrow.png"); } }

        internal static Bitmap UpArrow { get { return GetBitmap("UpArrow.png"); } }

        internal static Bitmap marker1 { get { return GetBitmap("marker1.png"); } }

        internal static Bitmap RxOnly1 { get { return GetBitmap("RxOnly1.png"); } }

        /// <summary>
        /// The hand cursor used while dragging, as the bytes of a .cur file.
        /// </summary>
        internal static byte[] grab
        {
            get
            {
                using (Stream s = Open("grab.cur"))
                using (MemoryStream ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }
    }
}
