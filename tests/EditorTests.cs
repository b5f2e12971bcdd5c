/*
 * Drives the editor window Form1 through Ui's reflection helpers, checking the starting text and
 * its outline tree, the delayed preview held in AppState and shown by the BlazorWebView, the
 * status bar's line, column and character counts, how headings nest in the outline, caret jumps
 * from outline nodes, and the syntax colouring. Tests that depend on timed updates pump messages
 * for 1300 ms before asserting; the others call the update methods directly or read values that
 * change at once.
 */
using System.Drawing;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;

namespace DravoVik.Tests
{
    public class EditorTests
    {
        [Fact]
        public void StartsWithTheWelcomeTextAndItsOutline()
        {
            using var form = Ui.Editor();
            // Pumping messages for 1.3 s lets timer-driven work started by the constructor run
            // before the outline and text are read.
            Ui.Pump(1300);

            Assert.StartsWith("# 欢迎使用 Markdown 编辑器", Ui.Get<RichTextBox>(form, "markdown_text").Text);
            // The welcome text has one level-1 heading whose single child has a single child of
            // its own, so each level is checked with Assert.Single.
            var root = Assert.Single(Ui.Get<TreeView>(form, "markdown_tree").Nodes.Cast<TreeNode>());
            Assert.Equal("欢迎使用 Markdown 编辑器", root.Text);
            Assert.Equal("功能介绍", Assert.Single(root.Nodes.Cast<TreeNode>()).Text);
            Assert.Equal("开始编辑", Assert.Single(root.Nodes[0].Nodes.Cast<TreeNode>()).Text);
        }

        [Fact]
        public void PreviewFollowsTheTextASecondAfterAnEdit()
        {
            // Started from another folder, as a shell does with a file argument.
            string folder = Environment.CurrentDirectory;
            // Construction happens with the temp folder current; the last assert then checks that
            // the HostPage set during construction still names an existing file once the original
            // folder is back.
            Environment.CurrentDirectory = Path.GetTempPath();
            using var form = Ui.Editor();
            Environment.CurrentDirectory = folder;
            var appState = Ui.Get<AppState>(form, "appState");
            var webView = Ui.Get<BlazorWebView>(form, "blazorWebView");

            Ui.Get<RichTextBox>(form, "markdown_text").Text = "# Fresh heading";
            // Right after setting Text the preview is not yet refreshed, which shows the update
            // waits for the message pump instead of running at once.
            Assert.DoesNotContain("Fresh heading", appState.MarkdownHtml);
            Ui.Pump(1300);

            Assert.Contains("<h1 id=\"fresh-heading\">Fresh heading</h1>", appState.MarkdownHtml);
            // Controls[0] is the read-only TextBox holding the rendered HTML of the root
            // components; the heading must appear first inside the div with id app.
            Assert.Contains("<div id=\"app\"><h1 id=\"fresh-heading\">Fresh heading</h1>", webView.Controls[0].Text);
            Assert.True(File.Exists(webView.HostPage));
        }

        [Fact]
        public void StatusBarShowsLineColumnCharactersAndTheModifiedMark()
        {
            using var form = Ui.Editor();
            var text = Ui.Get<RichTextBox>(form, "markdown_text");

            text.Text = "# T\nabc\nxyz";
            text.SelectionStart = 6;
            text.SelectedText = "d";

            Assert.Equal($"{LanguageManager.GetText("Status_Line")}: 2/3  {LanguageManager.GetText("Status_Column")}: 4  " +
                $"{LanguageManager.GetText("Status_Characters")}: 12  *", Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);

            // A paragraph that wraps on screen is still one line.
            form.Show();
            text.Text = string.Concat(Enumerable.Repeat("text ", 100)) + "\nxy";
            text.SelectionStart = text.TextLength;
            Assert.StartsWith($"{LanguageManager.GetText("Status_Line")}: 2/2  {LanguageManager.GetText("Status_Column")}: 3  ",
                Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
        }

        [Fact]
        public void OutlineNestsHeadingsByLevel()
        {
            using var form = Ui.Editor();
            // "  # G" with leading spaces still counts as a level-1 heading, while "#nope", with
            // no space after the hash, is left out of the tree.
            Ui.Get<RichTextBox>(form, "markdown_text").Text = "# A\n## B\n### C\n## D\n#### E\n## F\n  # G\n### H\n### I\n#nope";

            // Called directly so the tree is rebuilt without waiting for any timer.
            Ui.Call(form, "UpdateOutline");

            // B goes deeper, D climbs back under A, E skips a level, F climbs two, G starts again.
            Assert.Equal("A(B(C) D(E) F) G(H I)", Describe(Ui.Get<TreeView>(form, "markdown_tree").Nodes));

            // Without a level-1 heading the first heading is a root.
            Ui.Get<RichTextBox>(form, "markdown_text").Text = "## A\n### B\n### C";
            Ui.Call(form, "UpdateOutline");
            Assert.Equal("A(B C)", Describe(Ui.Get<TreeView>(form, "markdown_tree").Nodes));
        }

        [Fact]
        public void ClickingAnOutlineNodeMovesTheCaretToItsLine()
        {
            using var form = Ui.Editor();
            form.Show();
            var text = Ui.Get<RichTextBox>(form, "markdown_text");
            // The paragraph wraps on screen; the caret still goes to the heading's own line.
            string paragraph = string.Concat(Enumerable.Repeat("text ", 100));
            text.Text = "# A\n\n" + paragraph + "\n## B";
            Ui.Call(form, "UpdateOutline");

            var node = Ui.Get<TreeView>(form, "markdown_tree").Nodes[0].Nodes[0];
            // The handler gets a null sender, so it has to take the clicked node B from the event
            // args.
            Ui.Call(form, "markdown_tree_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));

            // B's line starts after "# A\n\n" (5 characters), the 500-character paragraph and its
            // newline: 5 + 500 + 1 = 506.
            Assert.Equal(6 + paragraph.Length, text.SelectionStart);
        }

        [Fact]
        public void HighlightingColoursHeadingsAndListsAfterThePause()
        {
            using var form = Ui.Editor();
            var text = Ui.Get<RichTextBox>(form, "markdown_text");
            text.Text = "# Title\n\n- item";
            Ui.Pump(1300);

            // Offsets 2 to 6 are "Title"; in "# Title\n\n- item" the list item's text "item"
            // starts at 11.
            text.Select(2, 5);
            // ToArgb compares only the colour value, since a colour read back from the box need
            // not equal the named Color.Blue.
            Assert.Equal(Color.Blue.ToArgb(), text.SelectionColor.ToArgb());
            Assert.True(text.SelectionFont.Bold);
            text.Select(11, 4);
            Assert.Equal(Color.DarkMagenta.ToArgb(), text.SelectionColor.ToArgb());
            Assert.False(text.SelectionFont.Bold);
        }

        /// <summary>
        /// Writes a tree as text: a leaf is its label, a node with children is label(children),
        /// siblings are separated by spaces; A with children B and C gives "A(B C)".
        /// </summary>
        private static string Describe(TreeNodeCollection nodes) =>
            string.Join(" ", nodes.Cast<TreeNode>().Select(n => n.Nodes.Count == 0 ? n.Text : $"{n.Text}({Describe(n.Nodes)})"));
    }
}
