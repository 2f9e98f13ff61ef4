using System.Windows.Forms;

namespace SiteAnalyzer
{
    /// <summary>
    /// The view toolbar of SitePanel.
    /// </summary>
    public class MyToolStrip : ToolStrip
    {
    }
}
