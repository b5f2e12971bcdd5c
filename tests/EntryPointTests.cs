/*
 * Starts entry points of the assembly as a program would, on their own STA thread through
 * Ui.RunWindow or directly, and checks the window shown, the message box raised on closing and the
 * console lines written.
 */
namespace DravoVik.Tests
{
    public class EntryPointTests
    {
        [Fact]
        public void TestAppShowsHelloWorldAndTheCloseReason()
        {
            string label = "";
            // RunWindow closes the window after the check, and the single box it collects is the
            // one the app shows when that window closes.
            var boxes = Ui.RunWindow("DravoVik.TestApp", f => f.Text == "Test Window", f => label = f.Controls[0].Text);

            Assert.Equal("Hello World!", label);
            Assert.StartsWith("Debug: Test Window Closed. CloseReason: ", Assert.Single(boxes));
        }

        [Fact]
        public void ProgramSimpleShowsTheSimpleLayoutAndTracesItsSteps()
        {
            var boxes = new List<string>();
            string menu = "";
            var output = Ui.Console(() => boxes = Ui.RunWindow("DravoVik.Program_Simple", f => f is Form1_Simple,
                f => menu = string.Join(",", f.MainMenuStrip!.Items.Cast<ToolStripMenuItem>().Single().DropDownItems.Cast<ToolStripItem>().Select(i => i.Text))));

            Assert.Equal("新建,打开,保存", menu);
            Assert.StartsWith("Form Closed: Form closed with reason: ", Assert.Single(boxes));
            Assert.Contains("Form1_Simple created", output);
            Assert.Contains("Program_Simple.Main() completed", output);
        }

        [Fact]
        public void DebugConsoleTracesTheEditorRun()
        {
            // closeShowsBox is false because closing the editor shows no box, so RunWindow must
            // not wait for one.
            var output = Ui.Console(() => Ui.RunWindow("DravoVik.DebugConsole", f => f is Form1, f => { }, closeShowsBox: false));

            Assert.Contains("Creating Form1...", output);
            Assert.Contains("Running Application...", output);
            Assert.Contains("Application Exited.", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void TestAllFeaturesRunsToItsEnd()
        {
            string output = "";
            // Runs on a background STA thread, as Windows Forms code needs, so a hang fails the
            // Join after 30 s instead of blocking the test run.
            var thread = new Thread(() => output = Ui.Console(() => TestAllFeatures.Main(new string[0]))) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            Assert.True(thread.Join(TimeSpan.FromSeconds(30)), "TestAllFeatures did not end");
            Assert.Contains("✓ Markdown conversion works correctly", output);
            Assert.Contains("✓ AppState works correctly", output);
            Assert.Contains("Test completed successfully!", output);
        }
    }
}
