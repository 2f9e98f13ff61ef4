using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SiteAnalyzer.Tests
{
    /// <summary>
    /// Starts the program once for all UI tests: MainForm runs its own message loop on a UI thread,
    /// as Program.Main runs it, and a site made by SiteMaker is loaded through SitePanel.LoadSite.
    /// Message boxes the program shows are recorded and closed, so a test can read what it said.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public MainForm Main;
        public string SitePath;
        readonly List<string> Messages = new List<string>();
        readonly Thread m_UIThread;
        readonly HashSet<Form> m_Closed = new HashSet<Form>();

        public ProgramFixture()
        {
            SitePath = NewFolder("site");
            SiteMaker.Make(SitePath);

            ManualResetEvent shown = new ManualResetEvent(false);
            m_UIThread = new Thread(() =>
            {
                MainForm.SetCulture();
                Main = new MainForm();
                Main.Shown += (s, e) => shown.Set();
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
                closer.Tick += (s, e) => CloseMessageBoxes();
                closer.Start();
                // Mono's libgdiplus frees fonts unsafely when the finalizer thread runs beside
                // drawing: garbage is collected here, on the UI thread, while it waits.
                System.Windows.Forms.Timer collector = new System.Windows.Forms.Timer { Interval = 1000 };
                collector.Tick += (s, e) => { GC.Collect(); GC.WaitForPendingFinalizers(); };
                collector.Start();
                Application.Run(Main);
            });
            m_UIThread.SetApartmentState(ApartmentState.STA);
            m_UIThread.IsBackground = true;
            m_UIThread.Start();
            shown.WaitOne();
            LoadSite(SitePath);
        }

        public static string NewFolder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "sa-" + name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs f on the UI thread and returns its result.</summary>
        public T Ui<T>(Func<T> f)
        {
            return (T)Main.Invoke(f);
        }

        public void Ui(Action a)
        {
            Main.Invoke(a);
        }

        /// <summary>The site load of the Load Site button, once its folder is chosen: the open site's lock is released first.</summary>
        public void LoadSite(string path)
        {
            Ui(() => Main.UserControls.UnlockSite());
            Ui(() => Reach.Call(Main.UserControls, "LoadSite", path));
        }

        /// <summary>Waits for a visible form of the type (that passes ready) and runs answer on it on the UI thread.</summary>
        public void Answer(string type, Action<Form> answer, Func<Form, bool> ready = null)
        {
            for (int i = 0; i < 300; i++)
            {
                Form f = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == type && x.Visible && (ready == null || ready(x))));
                if (f != null)
                {
                    Ui(() => answer(f));
                    return;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(type);
        }

        /// <summary>Starts a UI action that shows a modal dialog, answers the dialog and waits for the action.</summary>
        public void Modal(Action start, string type, Action<Form> answer, Func<Form, bool> ready = null)
        {
            IAsyncResult r = Main.BeginInvoke(start);
            Answer(type, answer, ready);
            Main.EndInvoke(r);
        }

        public void ClearMessages()
        {
            lock (Messages)
                Messages.Clear();
        }

        /// <summary>How many message boxes holding text were shown since ClearMessages.</summary>
        public int CountMessages(string text)
        {
            lock (Messages)
                return Messages.Count(m => m.Contains(text));
        }

        /// <summary>Whether a message box holding text was shown (since ClearMessages) within ms.</summary>
        public bool WaitMessage(string text, int ms = 0)
        {
            for (int t = 0; ; t += 100, Thread.Sleep(100))
            {
                if (CountMessages(text) > 0)
                    return true;
                if (t >= ms)
                    return false;
            }
        }

        void CloseMessageBoxes()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name.Contains("MessageBox") && m_Closed.Add(f))
                {
                    // Mono's MessageBoxForm draws its text from a field; its controls are the buttons.
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    string text = fi != null ? fi.GetValue(f) + " " : "";
                    foreach (Control c in f.Controls)
                        text += c.Text + " ";
                    lock (Messages)
                        Messages.Add(f.Text + ": " + text);
                }
                // A box shown by a worker thread is closed on that thread; one still shown at the
                // next tick (its close came while it was being shown) is closed again.
                if (f.GetType().Name.Contains("MessageBox") && f.Visible)
                    f.BeginInvoke(new Action(f.Close));
            }
        }

        public void Dispose()
        {
            try { Ui(() => Main.Close()); } catch (Exception) { }
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }
}
