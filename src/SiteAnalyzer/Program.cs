/*
 * Starts the Windows Forms application with MainForm as its main window, after hooking handlers
 * for unhandled exceptions on the UI thread and on other threads. Each handler reports the error
 * in a message box. The UI handler then exits the application on every path, while the non-UI
 * handler exits only if showing its own message fails.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace SiteAnalyzer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(UIThreadException);
            // CatchException sends UI-thread exceptions to the ThreadException handler rather than
            // the domain handler, and the mode must be set before any window is created, which
            // means before Application.Run.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject is typed as object, so this cast throws if something other than
                // an Exception was thrown, which lands in the catch below.
                Exception ex = (Exception)e.ExceptionObject;
                System.Windows.Forms.MessageBox.Show("Unhandled Non-UI Exception:\n\n" + ex.Message);
            }
            catch (Exception exc)
            {
                try
                {
                    MessageBox.Show("Fatal exception happend in Non-UI ExceptionHandler: \n\n" + exc.Message,"",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        private static void  UIThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try 
            {
                MessageBox.Show("Unhandled exception caught.\n Application is going to close now."); 
                
            }
            catch
            {
                try
                {
                    MessageBox.Show("Fatal exception happend inside UIThreadException handler", "Fatal Windows Forms Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
                }
                finally
                {
                    Application.Exit();
                }
            }

            // Reached when the first message box succeeds, so the application closes whichever
            // path is taken.
            Application.Exit();
        }
    }
}
