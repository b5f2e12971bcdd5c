using Microsoft.AspNetCore.Components.WebView.WindowsForms;

namespace DravoVik.Tests
{
    public class EditorTests
    {
        [Fact]
        public void StartsWithTheWelcomeTextAndItsOutline()
        {
            using var form = new Form1(null);
            Ui.Pump(1300);

            Assert.StartsWith("# 欢迎使用 Markdown 编辑器", Ui.Get<RichTextBox>(form, "markdown_text").Text);
            var root = Assert.Single(Ui.Get<TreeView>(form, "markdown_tree").Nodes.Cast<TreeNode>());
            Assert.Equal("欢迎使用 Markdown 编辑器", root.Text);
            Assert.Equal("功能介绍", Assert.Single(root.Nodes.Cast<TreeNode>()).Text);
            Assert.Equal("开始编辑", Assert.Single(root.Nodes[0].Nodes.Cast<TreeNode>()).Text);
        }

        [Fact]
        public void PreviewFollowsTheTextASecondAfterAnEdit()
        {
            using var form = new Form1(null);
            var appState = Ui.Get<AppState>(form, "appState");
            var webView = Ui.Get<BlazorWebView>(form, "blazorWebView");

            Ui.Get<RichTextBox>(form, "markdown_text").Text = "# Fresh heading";
            Assert.DoesNotContain("Fresh heading", appState.MarkdownHtml);
            Ui.Pump(1300);

            Assert.Contains("<h1 id=\"fresh-heading\">Fresh heading</h1>", appState.MarkdownHtml);
            Assert.Contains("<div id=\"app\"><h1 id=\"fresh-heading\">Fresh heading</h1>", webView.Controls[0].Text);
        }
    }
}
