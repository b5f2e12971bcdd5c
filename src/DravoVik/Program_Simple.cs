/*
 * Alternative entry point that runs Form1_Simple instead of the full editor. It traces each
 * startup step to the console and reports why the form closed, which helps to see where startup
 * stops.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace DravoVik
{
    static class Program_Simple
    {
        [STAThread]
        static void Main()
        {
            // CatchException routes UI-thread exceptions to the ThreadException handler below.
            // This mode must be set before any window is created, or the call throws.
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
            
            Console.WriteLine("Program_Simple.Main() started");
            // Reports whether the thread is a single-threaded apartment, which the STAThread
            // attribute on Main sets and Windows Forms requires.
            Console.WriteLine($"Current Thread: {Thread.CurrentThread.ManagedThreadId}, Is STA: {Thread.CurrentThread.GetApartmentState() == ApartmentState.STA}");
            
            ApplicationConfiguration.Initialize();
            Console.WriteLine("ApplicationConfiguration.Initialize() completed");
            
            try
            {
                // The using declaration disposes the form when the try block ends, which is after
                // Application.Run has returned.
                using var form = new Form1_Simple();
                Console.WriteLine("Form1_Simple created");
                
                form.FormClosed += (sender, e) =>
                {
                    Console.WriteLine($"Form closed with reason: {e.CloseReason}");
                    // FormClosed fires before the message loop ends, so this box is shown before
                    // the "completed" line is logged.
                    MessageBox.Show($"Form closed with reason: {e.CloseReason}", "Form Closed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                };
                
                Console.WriteLine("Application.Run(form) starting");
                Application.Run(form);
                Console.WriteLine("Application.Run(form) completed");
            }
            catch (Exception ex)
            {
                // Only exceptions escaping Run itself land here, for example one thrown while
                // constructing the form. Exceptions raised on the UI thread during Run go to the
                // ThreadException handler instead.
                Console.WriteLine($"Exception in Application.Run: {ex.ToString()}");
                MessageBox.Show(ex.ToString(), "Exception in Application.Run", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            Console.WriteLine("Program_Simple.Main() completed");
        }
    }
}
