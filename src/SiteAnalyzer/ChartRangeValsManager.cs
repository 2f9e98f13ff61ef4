/*
 * Finds the range-value list for a chart name and axis id in a list shared with the caller, adding
 * an empty entry on the first request.
 */
using System.Collections.Generic;


namespace SiteAnalyzer {
  public class ChartRangeValsManager {
    List<UViewConfigDef.ChartRangeVals> m_rangevallist;

    public ChartRangeValsManager(List<UViewConfigDef.ChartRangeVals> rangevallist) {
      m_rangevallist = rangevallist;
    }

    public bool GetList(string cname, string aid, ref List<string> rlist) {
      for (int i = 0; i < m_rangevallist.Count; i++) {
        if (m_rangevallist[i].chartname == cname && m_rangevallist[i].axisid == aid) {
          // Returns the stored list itself, so edits by the caller change the entry; the result is
          // always true.
          rlist = m_rangevallist[i].rangevals;
          return true;
        }
      }

      UViewConfigDef.ChartRangeVals c = new UViewConfigDef.ChartRangeVals(cname, aid);
      m_rangevallist.Add(c);
      rlist = c.rangevals;
      return true;
    }
  }
}
