using System;
using System.IO;
using System.Windows.Forms;

namespace BrameNex
{
    static class Program
    {
        /// <summary>
        /// Main entry point of the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CMainForm tMainForm = tfnCreateMainForm();
            // The version check in the constructor closes the form when the user chooses to
            // get the latest version instead.
            if (!tMainForm.IsDisposed)
            {
                Application.Run(tMainForm);
            }
        }

        /// <summary>
        /// Creates the log folder that vfnWriteToLogFile appends to (relative to the working
        /// directory), then the main form.
        /// </summary>
        internal static CMainForm tfnCreateMainForm()
        {
            Directory.CreateDirectory("log");
            return new CMainForm();
        }
    }
}
