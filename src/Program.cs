/*
 * Entry point: with no arguments it starts the main window; with any argument it only deletes the
 * Profiles folder and exits.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Shleep_Logger
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Deletes the folder recursively, with every saved profile in it, and ignores any
            // error such as a missing folder.
            if (args.Length > 0)
            {
                try
                {
                    Directory.Delete(Path.Combine(Application.StartupPath, "Profiles"), true);
                }
                catch { }
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
        }
    }
}
