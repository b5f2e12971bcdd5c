/*
 * Entry point of the full editor. It installs handlers that show any unhandled exception in a
 * message box and then exit. It then runs Form1, passing the first command-line argument, such as
 * the file path from the registered open command, or null when none is given.
 */
using System;
using System.Windows.Forms;

namespace DravoVik
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            
            Application.ThreadException += (sender, e) =>
            {
                MessageBox.Show(e.Exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            };
            
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                MessageBox.Show(e.ExceptionObject.ToString(), "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            };
            
            ApplicationConfiguration.Initialize();
            Application.Run(new Form1(args.Length > 0 ? args[0] : null));
        }
    }
}
