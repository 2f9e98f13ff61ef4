/*
 * Works on a color-region list owned by the caller: it returns one chart's regions in order, adds
 * regions with unused ids and deletes them by id, changing that list in place.
 */
using System.Collections.Generic;


namespace SiteAnalyzer {
  public class ColorRegionListManager {
    List<UViewConfigDef.ColorRegion> m_crl;
    /// <summary>
    /// Last id issued; it starts at 0, so the first id tried is 1.
    /// </summary>
    int m_CurrentRegionID;

    public ColorRegionListManager(List<UViewConfigDef.ColorRegion> crl) {
      m_crl = crl;
    }


    public bool GetList(RegionsFile.ChartID id, ref List<UViewConfigDef.ColorRegion> rlist) {
      rlist.Clear();

      // Need to return list sorted by orderidx
      int cidx = 0;
      bool foundone;

      // Each pass finds the next orderidx, and a gap ends the loop: with 0, 1 and 3, only the
      // first two regions are returned.
      do {
        foundone = false;

        for (int i = 0; i < m_crl.Count; i++) {
          if (m_crl[i].chartid == id && m_crl[i].orderidx == cidx) {
            rlist.Add(m_crl[i]);
            foundone = true;
            cidx++;
          }
        }
      } while (foundone == true);

      return true;
    }


    int GetNewRegionID() {
      int rid = m_CurrentRegionID + 1;

      while (true) {
        bool foundmatch = false;

        for (int i = 0; i < m_crl.Count; i++) {
          // Ids already present are skipped: with regions 1 and 2 stored and none issued yet, 3 is
          // returned.
          if (m_crl[i].regionid == rid) {
            foundmatch = true;
            break;
          }
        }

        if (foundmatch == false) {
          m_CurrentRegionID = rid;
          return rid;
        }

        rid++;
      }
    }


    public UViewConfigDef.ColorRegion GetNew(RegionsFile.ChartID chartid) {
      UViewConfigDef.ColorRegion r = new UViewConfigDef.ColorRegion();
      r.regionid = GetNewRegionID();
      r.chartid = chartid;
      r.name = "";

      m_crl.Add(r);
      return r;
    }


    public bool Delete(UViewConfigDef.ColorRegion cr) {
      for (int i = 0; i < m_crl.Count; i++) {
        if (m_crl[i].regionid == cr.regionid) {
          m_crl.RemoveAt(i);
          return true;
        }
      }
      return false;
    }
  }
}
