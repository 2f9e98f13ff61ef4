using System.Windows.Forms;

namespace SiteAnalyzer
{
    /// <summary>
    /// The view toolbar of UserControl1.
    /// </summary>
    public class MyToolStrip : ToolStrip
    {
    }
}
