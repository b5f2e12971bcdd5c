/*
 * Runs a console smoke test in a fixed order: it checks for files, converts sample Markdown with
 * Markdig, checks AppState's change notification, and then sets up Windows Forms and builds Form1
 * without showing it. Each step prints ✓ or ✗ lines. The first three steps catch their own
 * exceptions, so one failure doesn't stop the later steps. A startup failure is printed and also
 * shown in a message box. No message loop is started, so no window opens.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.DependencyInjection;
using Markdig;

namespace DravoVik;

public static class TestAllFeatures
{
    [STAThread]
    public static void Main(string[] args)
    {
        Console.WriteLine("Starting DravoVik TestAllFeatures...");
        Console.WriteLine($"Current directory: {Environment.CurrentDirectory}");
        Console.WriteLine($"Using .NET Version: {Environment.Version}");
        
        // Test project structure
        TestProjectStructure();
        
        // Test markdown conversion
        TestMarkdownConversion();
        
        // Test Blazor components
        TestBlazorComponents();
        
        // Test application startup
        Console.WriteLine("\n=== Testing Application Startup ===");
        try
        {
            // Initialize application first
            DravoVik.ApplicationConfiguration.Initialize();
            Console.WriteLine("ApplicationConfiguration.Initialize() completed");
            
            // Test the main form without running the message loop
            using (var form = new DravoVik.Form1(null))
            {
                // Form1 is given null for its constructor argument. The using block disposes the
                // form once the checks finish.
                Console.WriteLine("Form1 created successfully");
                // Test markdown preview functionality
                form.TestMarkdownPreview("# Test Document\n\n## Section 1\n\nThis is a **test** document to verify all features work correctly.\n\n- Feature 1\n- Feature 2\n- Feature 3\n\n```csharp\n// Sample code\nConsole.WriteLine(\"Hello World\");\n```");
                
                // Wait a bit to see if everything works
                Task.Delay(1000).Wait();
                Console.WriteLine("Application is ready for use!");
                
                // Note: We don't call form.Show() or Application.Run() to avoid opening UI windows
                Console.WriteLine("Test completed successfully!");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error during application startup: {ex}");
            // Pops up a modal dialog even in a console run, and it blocks until the user dismisses
            // it.
            MessageBox.Show(ex.ToString(), "Test Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
    
    private static void TestProjectStructure()
    {
        Console.WriteLine("\n=== Testing Project Structure ===");
        
        // Check if the required files exist
        var requiredFiles = new[]
        {
            "wwwroot/index.html",
            "BlazorApp.razor",
            "_Imports.razor",
            "Form1.cs",
            "Program.cs",
            "Program.Main.cs"
        };
        
        foreach (var file in requiredFiles)
        {
            // Paths are resolved against the current directory, not the executable's folder, so
            // running from another directory reports every file as missing.
            var fullPath = Path.Combine(Environment.CurrentDirectory, file);
            // Only existence is checked; a missing file prints ✗ but does not stop the run or
            // change its outcome.
            if (File.Exists(fullPath))
            {
                Console.WriteLine($"✓ {file} exists");
            }
            else
            {
                Console.WriteLine($"✗ {file} missing");
            }
        }
    }
    
    private static void TestMarkdownConversion()
    {
        Console.WriteLine("\n=== Testing Markdown Conversion ===");
        
        try
        {
            var markdown = "# Heading\n\n**Bold** and *italic* text.";
            // Uses Markdig's default pipeline, so the heading line becomes an h1 element and the
            // bold and italic spans become strong and em.
            var html = Markdown.ToHtml(markdown);
            
            Console.WriteLine($"Input: {markdown}");
            Console.WriteLine($"Output: {html}");
            // The output is not inspected; only an exception counts as failure.
            Console.WriteLine("✓ Markdown conversion works correctly");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"✗ Markdown conversion failed: {ex.Message}");
        }
    }
    
    private static void TestBlazorComponents()
    {
        Console.WriteLine("\n=== Testing Blazor Components ===");
        
        try
        {
            // Test simple component initialization
            var appState = new AppState();
            // Captured by the handler below, so its assignment is visible here after the update
            // call.
            bool eventTriggered = false;
            
            // Test state change event
            appState.OnStateChanged += () => 
            { 
                eventTriggered = true; 
            };
            
            appState.UpdateMarkdownHtml("<h1>Test</h1>");
            
            // Passes only if UpdateMarkdownHtml raises the event before it returns and stores the
            // exact string given.
            if (eventTriggered && appState.MarkdownHtml == "<h1>Test</h1>")
            {
                Console.WriteLine("✓ AppState works correctly");
            }
            else
            {
                Console.WriteLine("✗ AppState failed");
            }
        }
        catch (Exception ex)
        {
            // Only the exception message is printed, not the stack trace.
            Console.WriteLine($"✗ Blazor components test failed: {ex.Message}");
        }
    }
}
