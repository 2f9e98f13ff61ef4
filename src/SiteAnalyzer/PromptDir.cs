/*
 * Declares two functions of a native DLL that each take an ANSI text buffer and return a 32-bit
 * result read as a DialogResult.
 */
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace SiteAnalyzer {
  public class PromptDir {
    [DllImport("PromptDir.Dll")]
    [return: MarshalAs(UnmanagedType.U4)]
    public static extern DialogResult PromptForDir(
      [MarshalAs(UnmanagedType.LPStr)] StringBuilder path
      );
    [DllImport("PromptDir.Dll")]
    [return: MarshalAs(UnmanagedType.U4)]
    public static extern DialogResult SetAppName(
      [MarshalAs(UnmanagedType.LPStr)] StringBuilder appname
      );
  }
}
