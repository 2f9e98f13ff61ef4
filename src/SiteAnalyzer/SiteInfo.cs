/*
 * Loads and saves a site's details as labelled text lines in a SiteInfo.txt file inside a site
 * folder. ReadSiteInfo records the folder in m_path, and WriteSiteInfo later writes to the same
 * folder, so reading must come first for anything to be saved. Both methods retry opening the file
 * until it opens or the user picks Cancel in a message box. Saving also updates the main form's
 * title.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SiteAnalyzer
{
  public class SiteInfo
  {
    private const string SITE_INFO_FNAME = "SiteInfo.txt";

    /// <summary>
    /// Empty until ReadSiteInfo runs; Editable and WriteSiteInfo treat empty as read-only.
    /// </summary>
    private string m_path = "";
    public string m_Site = "";
    public string m_ClientCompanyName = "";
    public string m_SiteCompanyName = "";
    public string m_ReportsPath = "";
    public string m_WordFile = "";

    public bool Editable()
    {
      // True after any ReadSiteInfo call with a non-empty path, even if no file existed there.
      return (m_path != "" ? true : false);
    }

    public void Clear()
    {
      m_path = "";
      m_Site = "";
      m_ClientCompanyName = "";
      m_SiteCompanyName = "";
    }

    public int ReadSiteInfo(string path)
    {
      m_path = path;
      string filename = m_path;
      if (!filename.EndsWith("\\"))
        filename += "\\";

      filename += SITE_INFO_FNAME;

      // m_path is already stored, so a later WriteSiteInfo can create the missing file.
      if (!File.Exists(filename))
        return -1;         // Silently leave if no file 

      StreamReader fin = null;
      int error_count = 0;
      // Each IOException adds to a counter, with a 100 ms pause before the next try. After six
      // failures in a row the user is asked: Retry resets the counter and Cancel returns -1.
      while (true)
      {
        try
        {
          fin = new StreamReader(filename);
        }
        catch (IOException ex)
        {
          Console.WriteLine(ex);
          if (fin != null)
            fin.Close();

          error_count++;
          if (error_count > 5)
          {
            if (MessageBox.Show("Unable to open file:\n" + filename + "\n\n" + ex.Message, 
                      "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
              return -1;
            else
              error_count = 0;
          }

          // Give OS and/or antivirus a chance to finish closing it before trying to open it again
          System.Threading.Thread.Sleep(100);
          continue;
        }
        catch (Exception ex)
        {
          Console.WriteLine(ex);
          if (fin != null)
            fin.Close();

          // Assume unrecoverable
          if (MessageBox.Show("Unable to open file: " + filename + "\n\n" + ex.Message,
                    "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
            return -1;
          // Other exceptions prompt at once, and Retry tries again with no pause.
          continue;
        }
        break;
      }

      string line;
      // Lines are trimmed, so leading spaces before a label don't stop a match.
      if ((line = fin.ReadLine()) != null)
        line = line.Trim();

      while (line != null)
      {
        // For "Site Co: North", the first ':' is at index 7, so Substring(9) gives "North". An
        // empty value is written as "Site: " and trimmed to "Site:" on reading. It no longer
        // matches the label, so the field keeps its earlier value. Unknown lines are ignored, and
        // a repeated label overwrites the earlier value.
        if (line.StartsWith("Site: "))
          m_Site = line.Substring(line.IndexOf(':') + 2).Trim();
        else if (line.StartsWith("Client Co: "))
          m_ClientCompanyName = line.Substring(line.IndexOf(':') + 2).Trim();
        else if (line.StartsWith("Site Co: "))
          m_SiteCompanyName = line.Substring(line.IndexOf(':') + 2).Trim();
        else if (line.StartsWith("Reports Path: "))
          m_ReportsPath = line.Substring(line.IndexOf(':') + 2).Trim();
        else if (line.StartsWith("Word File: "))
          m_WordFile = line.Substring(line.IndexOf(':') + 2).Trim();

        if ((line = fin.ReadLine()) != null)
          line = line.Trim();
      }

      fin.Close();
      fin.Dispose();
      return 0;
    }


    public int WriteSiteInfo()
    {
      // Returns 0 (success) without writing when ReadSiteInfo was never given a folder.
      if (m_path == "")
        return 0;             // Silently leave if readonly
      
      string filename = m_path;
      if (!filename.EndsWith("\\"))
        filename += "\\";

      filename += SITE_INFO_FNAME;

      StreamWriter fout = null;
      int error_count = 0;
      while (true)
      {
        try
        {
          // false truncates any existing file, so the five lines below replace its whole content.
          fout = new StreamWriter(filename, false);
        }
        catch (IOException ex)
        {
          Console.WriteLine(ex);
          if (fout != null)
            fout.Close();

          error_count++;
          if (error_count > 5)
          {
            if (MessageBox.Show("Unable to open file:\n" + filename + "\n\n" + ex.Message,
                      "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
              return -1;
            else
              error_count = 0;
          }

          // Give OS and/or antivirus a chance to finish closing it before trying to open it again
          System.Threading.Thread.Sleep(100);
          continue;
        }
        catch (Exception ex)
        {
          Console.WriteLine(ex);
          if (fout != null)
            fout.Close();

          // Assume unrecoverable
          if (MessageBox.Show("Unable to open file: " + filename + "\n\n" + ex.Message,
                    "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
            return -1;
          continue;
        }
        break;
      }

      fout.WriteLine("Site: " + m_Site);
      fout.WriteLine("Client Co: " + m_ClientCompanyName);
      fout.WriteLine("Site Co: " + m_SiteCompanyName);
      fout.WriteLine("Reports Path: " + m_ReportsPath);
      fout.WriteLine("Word File: " + m_WordFile);
      fout.Close();
      fout.Dispose();

      // Runs only after the file is closed, so a Cancel in the open loop leaves the title
      // unchanged.
      if (MainForm.m_InHouse)
      {
        if (m_Site != "")
          MainForm.Get().Text = m_Site;
        else
          MainForm.Get().Text = "U-View - " + SitePanel.SitePath;
      }
      else
        MainForm.Get().Text = "U-View - " + SitePanel.SitePath;

      return 0;
    }
  }
}
