/*
 * Shows one 800×600 window titled "Test Window" with a centered "Hello World!" label, after the
 * shared visual-style and DPI setup, and reports the close reason in a message box once the window
 * closes.
 */
using System;
using System.Windows.Forms;

namespace DravoVik
{
    class TestApp
    {
        /// <summary>
        /// Windows Forms needs its UI thread to run in a single-threaded apartment for controls and
        /// dialogs to work.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Initialize application configuration
            ApplicationConfiguration.Initialize();
            
            // Simple test to check if the Windows Forms application works
            var form = new Form();
            form.Text = "Test Window";
            form.Size = new System.Drawing.Size(800, 600);
            
            var label = new Label();
            label.Text = "Hello World!";
            // Filling the whole client area makes the center alignment center the text in the
            // window.
            label.Dock = DockStyle.Fill;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
            form.Controls.Add(label);
            
            // Add close event
            form.FormClosed += (sender, e) => 
            {
                MessageBox.Show($"Test Window Closed. CloseReason: {e.CloseReason}", "Debug", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };
            
            // Blocks until the form closes, so the close message appears before Main returns.
            Application.Run(form);
        }
    }
}
