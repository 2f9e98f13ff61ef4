namespace FolderSelect
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Win32;

    /// <summary>
    /// Provides the means to display the new-look Vista folder selection dialog
    /// and push that path in to the old-style dialog.
    /// </summary>
    public class FolderSelectDialog
    {
        /// <summary>
        /// The Explorer typed-path list. The dialog fills its drop-down from this key, so it is
        /// temporarily replaced with this tool's own history.
        /// </summary>
        private static string REGPATH_WINDOWSMRU  ="HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\TypedPaths";
        private static string REGPATH_RXMRU       ="HKEY_CURRENT_USER\\Software\\Jalrono Monitoring Svc.\\FolderHistory";

        /// <summary>
        /// The same Explorer key relative to HKEY_CURRENT_USER, for the RegistryKey calls that need
        /// a subkey path and not a full path.
        /// </summary>
        private static string REGSUBKEY_WINDOWSMRU="SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\TypedPaths";

        private OpenFileDialog ofd = null;

        private List<string> m_WindowsMRU=new List<string>();
        private List<string> m_RxMRU=new List<string>();
        /// <summary>
        /// ReadMRUItems can read up to m_MRUCountMax + 1 entries (url1 to url21), because the loop
        /// condition is checked after the index is incremented.
        /// </summary>
        private int m_MRUCountMax=20;
        private string m_RxMRU_REGPATH=REGPATH_RXMRU;

        /// <summary>
        /// Default constructor
        /// </summary>
        public FolderSelectDialog()
        {
            ofd = new OpenFileDialog();
            // The filter has no real extension pattern, so the dialog lists no ordinary files.
            ofd.Filter = "Folders|\n";
            ofd.AddExtension = false;
            ofd.CheckFileExists = false;
            ofd.DereferenceLinks = true;
            ofd.Multiselect = false;
        }

        /// <summary>
        /// Registry path to use instead of the default folder history path
        /// </summary>
        public string RegPath
        {
            get
            {
                return m_RxMRU_REGPATH;
            }
            set
            {
                // A null or empty value falls back to the default history key, so the path is
                // never empty when it is later split at backslashes.
                m_RxMRU_REGPATH=((value==null)||(value.Length==0)?REGPATH_RXMRU:value);
            }
        }

        /// <summary>
        /// Gets/Sets the directory initially displayed when the dialog is shown.
        /// </summary>
        public string InitialDirectory
        {
            get
            {
                return ofd.InitialDirectory;
            }
            set
            {
                ofd.InitialDirectory = ((value==null)||(value.Length==0)?Environment.CurrentDirectory:value);
            }
        }

        /// <summary>
        /// Gets/Sets the title to show in the dialog
        /// </summary>
        public string Title
        {
            get
            {
                return ofd.Title;
            }
            set
            {
                ofd.Title=((value==null)?"Select a folder":value);
            }
        }

        /// <summary>
        /// Gets the selected folder.
        /// </summary>
        public string FileName
        {
            get
            {
                return ofd.FileName;
            }
        }

        /// <summary>
        /// Shows the folder selection dialog.
        /// </summary>
        /// <returns>true if successful.</returns>
        public bool ShowDialog()
        {
            return ShowDialog(IntPtr.Zero);
        }

        /// <summary>
        /// Values are named url1, url2, ... and reading stops at the first missing number, so a gap
        /// hides every entry after it. The value is read twice: once to test that it exists and
        /// once to fetch it.
        /// </summary>
        private void ReadMRUItems(string regstr, List<string> items)
        {
            // Make sure the list is cleared before reading
            items.Clear();

            int itemnum=0;
            do
            {
                // Get value
                string val="url"+(itemnum+1).ToString("0");
                if(Registry.GetValue(regstr, val, null)==null)
                    break;
                string str=(string)Registry.GetValue(regstr, val, "");
                // Save it
                items.Add(str);
                itemnum++;
            } while(itemnum <= m_MRUCountMax);

        }

        /// <summary>
        /// Deletes the existing url1..N values under subkey and then writes items as url1..Count
        /// under regstr. Both names must refer to the same key. When the key does not exist,
        /// nothing is deleted, and SetValue creates the key.
        /// </summary>
        private void WriteMRUItems(string regstr, string subkey, List<string> items)
        {
            // First open the key
            RegistryKey rk=Registry.CurrentUser.OpenSubKey(subkey, true);

            if(rk!=null)
            {
                // Delete the values out starting from url1 until we don't find any more
                int itemnum=0;
                while(true)
                {
                    string val="url"+(itemnum+1).ToString("0");
                    if(((string)rk.GetValue(val))==null)
                        break;
                    rk.DeleteValue(val);
                    itemnum++;
                }
                rk.Close();
            }
            // Now write out each item
            for(int cnt=0;cnt<items.Count;cnt++)
            {
                string val="url"+(cnt+1).ToString("0");
                Registry.SetValue(regstr, val, items[cnt]);
            }
        }

        /// <summary>
        /// Expects a full path such as HKEY_CURRENT_USER\A\B. The hive name is cut off at the first
        /// backslash from index 3 on, and the last segment is deleted from its parent key. Only
        /// HKEY_CURRENT_USER is opened, whatever hive the path names.
        /// </summary>
        private void DeleteSubkeyTree(string str)
        {
            // Get rid of any trailing backslash
            string tempStr=str;
            if(tempStr.EndsWith("\\"))
                tempStr=tempStr.Substring(0, tempStr.Length-1);
            // Take off the start of the registry path (i.e. up to the third backslash)
            tempStr=tempStr.Substring(tempStr.IndexOf("\\",3)+1);

            // Now open the start of the path to make sure it is there
            RegistryKey rk=Registry.CurrentUser.OpenSubKey(tempStr, true);
            if(rk!=null)
            {
                // Close it so we can delete it
                rk.Close();
                // Strype off the last piece of the strig to pass to delete
                string lastpart=tempStr.Substring(tempStr.LastIndexOf("\\")+1);
                tempStr=tempStr.Substring(0, tempStr.LastIndexOf("\\"));
                RegistryKey rk2=Registry.CurrentUser.OpenSubKey(tempStr, true);
                if(rk2!=null)
                {
                    // Delete the whole tree
                    rk2.DeleteSubKeyTree(lastpart);
                    rk2.Close();
                }
            }
        }

        /// <summary>
        /// The current Explorer list is saved in memory before being overwritten with this tool's
        /// history, so RestoreWindowsMRU can put it back after the dialog closes.
        /// </summary>
        private void LoadRxMRU()
        {
            // Get the MRU from the registry
            ReadMRUItems(REGPATH_WINDOWSMRU, m_WindowsMRU);

            // Now load from the RxMRU
            ReadMRUItems(m_RxMRU_REGPATH, m_RxMRU);

            // Write it to the Windows MRU
            WriteMRUItems(REGPATH_WINDOWSMRU, REGSUBKEY_WINDOWSMRU, m_RxMRU);
        }

        /// <summary>
        /// The Explorer list is restored first. The history key is then deleted and rewritten so
        /// that url values left over from a longer list do not remain.
        /// </summary>
        private void RestoreWindowsMRU()
        {
            // Replace it with what was saved
            WriteMRUItems(REGPATH_WINDOWSMRU, REGSUBKEY_WINDOWSMRU, m_WindowsMRU);

            // Delete everything out of the RxMRU
            DeleteSubkeyTree(m_RxMRU_REGPATH);

            // Now save it back out
            string regstr=m_RxMRU_REGPATH.Substring(m_RxMRU_REGPATH.IndexOf("\\",3)+1);
            WriteMRUItems(m_RxMRU_REGPATH, regstr, m_RxMRU);
        }

        /// <summary>
        /// Walks back through the path one segment at a time until it finds a folder that exists.
        /// The result always ends with a backslash, for example C:\a\missing\ gives C:\a\ when C:\a
        /// exists.
        /// </summary>
        private static string FindPath(string path)
        {
            string tempPath=path;
            if(!tempPath.EndsWith("\\"))
                tempPath+="\\";

            // Find the last backslash in the given path
            int lastSlashIdx=tempPath.LastIndexOf("\\");
            if(lastSlashIdx >= 0)
            {
                // While we don't find the path
                while(lastSlashIdx>0)
                {
                    // Look for the path (up to the backslash)
                    if(!Directory.Exists(tempPath.Substring(0, lastSlashIdx)))
                    {
                        // Couldn't find it, go to previous backslash
                        lastSlashIdx=tempPath.Substring(0, lastSlashIdx-1).LastIndexOf("\\");
                        tempPath=tempPath.Substring(0, lastSlashIdx+1);
                    }
                    else
                    {
                        // Found the path, get out
                        break;
                    }
                }
            }
            return tempPath;
        }

        /// <summary>
        /// Shows the folder selection dialog.
        /// </summary>
        /// <param name="hWndOwner">Handle of the control to be parent.</param>
        /// <returns>true if successful.</returns>
        public bool ShowDialog(IntPtr hWndOwner)
        {
            bool flag=false;

            // Major version 6 or later uses the Explorer-style dialog reached through internal
            // Windows Forms members. Earlier systems use the native PromptDir library. Neither
            // exists outside Windows (Mono), where the Windows Forms folder browser is used.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.SelectedPath = InitialDirectory;
                flag = (fbd.ShowDialog() == DialogResult.OK);
                if (flag)
                    ofd.FileName = fbd.SelectedPath;
            }
            else if (Environment.OSVersion.Version.Major >= 6)
            {
                // Load the Jalrono MRU for the selection dialog
                LoadRxMRU();

                // Start Vista code.
                var r = new Reflector("System.Windows.Forms");

                uint num = 0;
                Type typeIFileDialog = r.GetType("FileDialogNative.IFileDialog");
                object dialog = r.Call(ofd, "CreateVistaDialog");
                r.Call(ofd, "OnBeforeVistaDialog", dialog);

                uint options = (uint)r.CallAs(typeof(System.Windows.Forms.FileDialog), ofd, "GetOptions");
                // Turns the file dialog into a folder picker. FOS_DONTADDTORECENT keeps the
                // selection out of the shell's recent list, because this tool keeps its own
                // history.
                options |= (uint)r.GetEnum("FileDialogNative.FOS", "FOS_PICKFOLDERS");
                options |= (uint)r.GetEnum("FileDialogNative.FOS", "FOS_DONTADDTORECENT");
                r.CallAs(typeIFileDialog, dialog, "SetOptions", options);

                var pfde = r.New("FileDialog.VistaDialogEvents", ofd);
                var parameters = new object[] { pfde, num };
                r.CallAs2(typeIFileDialog, dialog, "Advise", parameters);
                // Advise returns the cookie through the array. The cookie is needed for Unadvise,
                // so it is copied back out of parameters.
                num = (uint)parameters[1];
                try
                {
                    int num2 = (int)r.CallAs(typeIFileDialog, dialog, "Show", hWndOwner);
                    // Show returns an HRESULT, and 0 (S_OK) means the user chose a folder. Cancel
                    // gives a nonzero value.
                    flag = 0 == num2;

                    // See if it succeeded. If so, add the path to the Jalrono MRU
                    if(flag)
                    {
                        // Get the selected path
                        string str=ofd.FileName;

                        // Remove it from the Jalrono MRU before adding it back at the top
                        if(m_RxMRU.Contains(str))
                            m_RxMRU.Remove(str);

                        // Now insert it
                        m_RxMRU.Insert(0,str);

                    }
                }
                finally
                {
                    r.CallAs(typeIFileDialog, dialog, "Unadvise", num);
                    // Keeps the events object alive until Unadvise has run, because native code
                    // holds a reference to it.
                    GC.KeepAlive(pfde);
                }

                // Restore it
                RestoreWindowsMRU();

            }
            else
            {
                PromptDir.SetAppName(new StringBuilder("LiveView", 50));
                // The buffer capacity of 260 is MAX_PATH. The result of this path is copied
                // into FileName.
                StringBuilder dirPath=new StringBuilder(FindPath(InitialDirectory), 260);
                flag=(PromptDir.PromptForDir(dirPath)==DialogResult.OK);
                if(flag)
                    ofd.FileName=dirPath.ToString();
            }

            // Return the result
            return flag;
        }
    }

    /// <summary>
    /// WindowWrapper class used to create a wrapper around NativeWindow so it can
    /// be passed to the OpenFileDialog ShowDialog function
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;

        /// <summary>
        /// Constructor for the WindowWrapper
        /// </summary>
        /// <param name="handle">Handle of the window to wrap</param>
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        /// <summary>
        /// Returns the wrapped Window's Handle
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }

    /// <summary>
    /// Wrapper class used to call the PromptDir library for folder selection
    /// </summary>
    public class PromptDir
    {
        [DllImport(@"PromptDir.Dll", EntryPoint = "PromptForDir")]
        public static extern DialogResult PromptForDir([MarshalAs(UnmanagedType.LPStr)] StringBuilder path);

        [DllImport(@"PromptDir.Dll", EntryPoint = "SetAppName")]
        public static extern DialogResult SetAppName([MarshalAs(UnmanagedType.LPStr)] StringBuilder appname);
    }
}
