/*
 * Checks the editor's file handling: opening a file given on the command line, saving as UTF-8,
 * the save-changes prompt on New, Exit and drag-and-drop, the localized error for a path that
 * cannot be opened, and the version box. Each test writes its files into a fresh folder under the
 * temp path, made in the constructor and deleted with its contents in Dispose; xUnit creates a new
 * instance per test, so tests share no files. Captions are compared with LanguageManager texts so
 * the checks hold in either language.
 */
using System.Text;

namespace DravoVik.Tests
{
    public class FileTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DravoVik.Tests." + Guid.NewGuid().ToString("N"));

        public FileTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            // Written as UTF-8 without a byte order mark, so the editor has to read the Chinese
            // text with no BOM to go by.
            File.WriteAllText(path, text, new UTF8Encoding(false));
            return path;
        }

        private static string Title(string name) => LanguageManager.GetText("Window_Title") + " - " + name;

        private static Form1 Start(string path)
        {
            var form = Ui.Editor(path);
            // Shown and pumped for 100 ms so the form's handle exists and pending messages are
            // handled before the checks.
            form.Show();
            Ui.Pump(100);
            return form;
        }

        [Fact]
        public void OpensTheFileGivenOnTheCommandLine()
        {
            using var form = Start(Write("命令.md", "# 标题\n正文"));

            Assert.Equal("# 标题\n正文", Ui.Get<RichTextBox>(form, "markdown_text").Text);
            Assert.Equal(Title("命令.md"), form.Text);
            // The status text ends with the saved mark right after opening, so a freshly loaded
            // file does not count as modified.
            Assert.EndsWith(LanguageManager.GetText("Status_Saved"), Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
        }

        [Fact]
        public void SaveWritesUtf8ToTheCurrentPathAndNewThenStartsEmpty()
        {
            string path = Write("doc.md", "old");
            using var form = Start(path);
            Ui.Get<RichTextBox>(form, "markdown_text").Text = "# 新的";

            Ui.Get<ToolStripMenuItem>(form, "saveFileToolStripMenuItem").PerformClick();

            // Encoding.UTF8.GetPreamble() is the UTF-8 byte order mark, so Save writes one even
            // though the file was read without it.
            Assert.Equal(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("# 新的")), File.ReadAllBytes(path));
            Assert.EndsWith(LanguageManager.GetText("Status_Saved"), Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
            Assert.Equal(Title("doc.md"), form.Text);

            // After the save nothing is modified, so New asks nothing and the list of answered
            // boxes stays empty.
            var boxes = Ui.Answer(() => Ui.Get<ToolStripMenuItem>(form, "NewFileToolStripMenuItem").PerformClick());

            Assert.Empty(boxes);
            Assert.Equal("", Ui.Get<RichTextBox>(form, "markdown_text").Text);
            Assert.Equal(Title(LanguageManager.GetText("Window_NewFile")), form.Text);
        }

        [Fact]
        public void TheSaveChangesPromptCancelsOrSavesFirst()
        {
            string path = Write("doc.md", "old");
            using var form = Start(path);
            var text = Ui.Get<RichTextBox>(form, "markdown_text");
            var newFile = Ui.Get<ToolStripMenuItem>(form, "NewFileToolStripMenuItem");
            text.Text = "changed";

            // Cancel on the prompt leaves the text untouched; Yes in the next call saves to the
            // open path first and then empties the editor.
            var boxes = Ui.Answer(newFile.PerformClick, DialogResult.Cancel);
            Assert.Equal(LanguageManager.GetText("Msg_Info") + ": " + LanguageManager.GetText("Msg_SaveChanges"), Assert.Single(boxes));
            Assert.Equal("changed", text.Text);

            Ui.Answer(newFile.PerformClick, DialogResult.Yes);
            Assert.Equal("changed", File.ReadAllText(path));
            Assert.Equal("", text.Text);
        }

        [Fact]
        public void DroppingAFileOpensItAfterThePrompt()
        {
            string path = Write("dropped.md", "# Dropped");
            using var form = Ui.Editor();
            Ui.Get<RichTextBox>(form, "markdown_text").Text = "changed";
            var files = new DataObject(DataFormats.FileDrop, new[] { path });
            var enter = new DragEventArgs(files, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            // This drag carries only text, to check that DragEnter offers Copy for file drops
            // alone.
            var textEnter = new DragEventArgs(new DataObject(DataFormats.Text, "x"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);

            Ui.Call(form, "Form1_DragEnter", form, enter);
            Ui.Call(form, "Form1_DragEnter", form, textEnter);
            Assert.Equal(DragDropEffects.Copy, enter.Effect);
            Assert.Equal(DragDropEffects.None, textEnter.Effect);

            // The edited text asks first; No opens without saving.
            var boxes = Ui.Answer(() => Ui.Call(form, "Form1_DragDrop", form, enter), DialogResult.No);

            Assert.Single(boxes);
            Assert.Equal("# Dropped", Ui.Get<RichTextBox>(form, "markdown_text").Text);
            Assert.Equal(Title("dropped.md"), form.Text);
        }

        [Fact]
        public void AFileThatCannotBeOpenedShowsTheLocalizedError()
        {
            using var form = Ui.Editor();

            // The test folder is passed as the file path; reading a directory as a file fails,
            // which brings up the error box.
            var boxes = Ui.Answer(() => Ui.Call(form, "OpenFile", folder));

            Assert.StartsWith(LanguageManager.GetText("Msg_Error") + ": " + LanguageManager.GetText("Msg_OpenFileFailed") + ": ", Assert.Single(boxes));
        }

        [Fact]
        public void ExitAsksAboutChangesAndStaysOnCancel()
        {
            using var form = Start(Write("doc.md", "text"));
            bool closing = false;
            // Records whether closing began; answering Cancel to the prompt must stop Exit before
            // FormClosing is raised.
            form.FormClosing += (s, e) => closing = true;
            Ui.Get<RichTextBox>(form, "markdown_text").Text = "changed";

            var boxes = Ui.Answer(Ui.Get<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick, DialogResult.Cancel);

            Assert.Single(boxes);
            Assert.False(closing);
        }

        [Fact]
        public void HelpVersionShowsTheVersionBox()
        {
            using var form = Ui.Editor();

            var boxes = Ui.Answer(Ui.Get<ToolStripMenuItem>(form, "VerV10ToolStripMenuItem").PerformClick);

            // Only the start is compared: the caption and the first words of the text, joined by
            // Ui as "caption: text".
            Assert.StartsWith("版本信息 v1.0: QuadeLia Markdown Editor v1.0", Assert.Single(boxes));
        }
    }
}
