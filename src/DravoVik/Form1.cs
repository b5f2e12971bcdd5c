/*
 * Runs the editor window. The rich text box holds the Markdown, and each edit marks the document
 * as modified, refreshes the status bar and restarts a one-second timer. When that timer fires
 * after a pause in typing, Markdig converts the text to HTML and hands it to an AppState singleton
 * shared with the Blazor web view, and the heading outline tree is rebuilt from the lines.
 * Clicking an outline node moves the caret to the line stored in that node. The file commands read
 * and write UTF-8, share isModified and currentFilePath, and pass through a save-changes check
 * that can cancel them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using Markdig;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;

namespace DravoVik
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Empty means the text has never been saved or opened, so Save falls through to Save As.
        /// </summary>
        private string currentFilePath = string.Empty;
        /// <summary>
        /// Set by every TextChanged, including programmatic ones, and cleared only after the
        /// welcome text or a successful open, save or new document.
        /// </summary>
        private bool isModified = false;
        /// <summary>
        /// A one-shot debounce timer that is restarted on each edit and stopped in its own Tick.
        /// </summary>
        private System.Windows.Forms.Timer updateTimer;
        /// <summary>
        /// Created lazily, reused while open, and recreated after the user closes and disposes it.
        /// </summary>
        private FindReplaceDialog findReplaceDialog;
        /// <summary>
        /// Static, so every form in the process shares one cached template.
        /// </summary>
        private static string? htmlTemplateCache = null;
        /// <summary>
        /// A re-entrancy guard that is true only while a preview conversion is running.
        /// </summary>
        private bool isUpdating = false;
               /// <summary>
               /// Used with SetScrollPos to put the editor's scroll position back after
               /// highlighting reselects text.
               /// </summary>
               [DllImport("user32.dll")]
        static extern int GetScrollPos(IntPtr hWnd, int nBar);

        [DllImport("user32.dll")]
        static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);
        /// <summary>
        /// Created and placed in code, filling the markdown_view panel.
        /// </summary>
        private Microsoft.AspNetCore.Components.WebView.WindowsForms.BlazorWebView blazorWebView;
        /// <summary>
        /// The same instance that the web view's service provider hands to Blazor components.
        /// </summary>
        private AppState appState;

        /// <summary>
        /// Throws nothing to the caller: all setup runs inside the try below.
        /// </summary>
        public Form1(string? fileToOpen = null)
        {
            InitializeComponent();
                        
            // 添加窗体关闭事件处理
            this.FormClosed += Form1_FormClosed;
            
            // The order matters. AppState must exist before UpdateMarkdownPreview, which returns
            // early while it is null, and the timer must exist before InitializeEditor sets text,
            // so that its TextChanged starts the timer and the outline appears a second later.
            try 
            {
                // 初始化BlazorWebView
                InitializeBlazorWebView();
                
                // 初始化定时器
                InitializeTimer();
                
                // 初始化编辑器
                InitializeEditor();
                
                ApplyLanguage();
                
                // 设置初始状态
                isUpdating = false;
                // Renders the welcome text at once instead of waiting for the timer.
                UpdateMarkdownPreview();
                
                // 如果指定了文件路径，则打开该文件
                if (!string.IsNullOrEmpty(fileToOpen) && File.Exists(fileToOpen))
                {
                    // Deferred to Load, and subscribed after the designer's Form1_Load, so it runs
                    // after that handler. The file's text replaces the welcome text.
                    this.Load += (s, e) => OpenFile(fileToOpen);
                }
            }
            catch (Exception ex)
            {
                // Reports the full exception, and the constructor returns normally with the
                // remaining setup steps skipped.
                MessageBox.Show(ex.ToString(), "Error in Constructor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        
        /// <summary>
        /// The HostPage is resolved against the executable's folder, so a start from another
        /// working directory still finds it.
        /// </summary>
        private void InitializeBlazorWebView()
        {
            // 初始化BlazorWebView
            blazorWebView = new Microsoft.AspNetCore.Components.WebView.WindowsForms.BlazorWebView
            {
                Dock = DockStyle.Fill
            };
                        
            // 确保WebView容器可见
            markdown_view.Controls.Add(blazorWebView);

            // 设置WebView的配置
            blazorWebView.HostPage = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wwwroot", "index.html");


            // 添加服务
            var services = new ServiceCollection();
            
            // 确保 AppState 被正确注册为单例
            services.AddSingleton<AppState>();
            // Adds the services BlazorWebView needs next to the AppState singleton in one
            // collection.
            services.AddWindowsFormsBlazorWebView();
            
            var serviceProvider = services.BuildServiceProvider();
            // Giving the view this provider means components that inject AppState get the same
            // instance that is resolved just below.
            blazorWebView.Services = serviceProvider;

            // 获取AppState服务
            appState = serviceProvider.GetRequiredService<AppState>();
            
            // 添加Blazor应用程序
            blazorWebView.RootComponents.Add<BlazorApp>("#app");
            
        }      
        
        /// <summary>
        /// Each TextChanged stops and restarts the timer, so Tick fires only once typing has paused
        /// for a full second, e.g. ten quick keystrokes give one render.
        /// </summary>
        private void InitializeTimer()
        {
            // 初始化更新定时器
            updateTimer = new System.Windows.Forms.Timer
            {
                Interval = 1000  // 设置为1秒，避免频繁更新
            };
            updateTimer.Tick += (s, e) =>
            {
                // Stopping first makes each Tick fire once until the next edit starts the timer
                // again.
                updateTimer.Stop(); // 先停止定时器
                // While a conversion holds isUpdating, both the preview and the outline rebuild
                // are skipped for this tick.
                if (!isUpdating)
                {
                    UpdateMarkdownPreview();
                    UpdateOutline();  // 添加大纲更新
                    ApplySyntaxHighlighting();
                }
            };
        }

        /// <summary>
        /// Setting Text raises TextChanged, which marks the text modified and starts the timer; the
        /// welcome text is not the user's, so the flag is cleared again.
        /// </summary>
        private void InitializeEditor()
        {
            // 设置初始文本
            markdown_text.Text = "# 欢迎使用 Markdown 编辑器\n\n## 功能介绍\n\n- 实时预览\n- 语法高亮\n- 大纲显示\n- 文件操作\n\n### 开始编辑\n\n请开始你的 Markdown 写作之旅...";
            isModified = false;
            UpdateStatusBar();
        }

        /// <summary>
        /// Overwrites the designer captions with LanguageManager texts. The three Help submenu
        /// entries are not looked up and keep their designer captions.
        /// </summary>
        private void ApplyLanguage()
        {
            // 设置菜单文本
            FileToolStripMenuItem.Text = LanguageManager.GetText("Menu_File");
            NewFileToolStripMenuItem.Text = LanguageManager.GetText("Menu_New");
            openFileToolStripMenuItem.Text = LanguageManager.GetText("Menu_Open");
            saveFileToolStripMenuItem.Text = LanguageManager.GetText("Menu_Save");
            saveAsToolStripMenuItem.Text = LanguageManager.GetText("Menu_SaveAs");
            settingsToolStripMenuItem.Text = LanguageManager.GetText("Menu_Settings");
            exitToolStripMenuItem.Text = LanguageManager.GetText("Menu_Exit");

            editToolStripMenuItem.Text = LanguageManager.GetText("Menu_Edit");
            findToolStripMenuItem.Text = LanguageManager.GetText("Menu_Find");
            replaceToolStripMenuItem.Text = LanguageManager.GetText("Menu_Replace");

            readmeToolStripMenuItem.Text = LanguageManager.GetText("Menu_About");
            
            // 更新窗口标题
            if (string.IsNullOrEmpty(currentFilePath))
            {
                // With no path the title uses the new-file label; otherwise it shows only the file
                // name, e.g. a path ending in notes.md gives "Title - notes.md".
                this.Text = LanguageManager.GetText("Window_Title") + " - " + LanguageManager.GetText("Window_NewFile");
            }
            else
            {
                this.Text = LanguageManager.GetText("Window_Title") + " - " + Path.GetFileName(currentFilePath);
            }
        }
                /// <summary>
                /// Also raised by programmatic changes from OpenFile, Clear and InitializeEditor,
                /// which is why the loaders reset isModified after assigning text.
                /// </summary>
                private void markdown_text_TextChanged(object sender, EventArgs e)
        {
            isModified = true;
            UpdateStatusBar();
            
            // 重启定时器而不是立即检查
            updateTimer?.Stop();
            // Stop followed by Start resets the countdown. The null-conditional calls cover a
            // TextChanged raised before InitializeTimer has run.
            updateTimer?.Start();
        }

        private void markdown_text_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// Recolors the whole text. Everything is first reset to black Consolas 10, then each
        /// pattern formats its matches in turn, so a later pattern wins where matches overlap. For
        /// example, in "- **x**" the bold rule makes "**x**" dark red, then the list rule reformats
        /// the whole line as dark magenta regular.
        /// </summary>
        private void ApplySyntaxHighlighting()
        {
            // 保存当前状态
            int cursorPos = markdown_text.SelectionStart;
            int selectedLength = markdown_text.SelectionLength;
            // The caret, selection and scroll position are saved because the SelectAll and Select
            // calls below move the caret and can scroll the box.
            int scrollPos = GetScrollPos(markdown_text.Handle, 1);

            // 暂停编辑器的重绘
            markdown_text.SuspendLayout();

            // 清除所有格式
            markdown_text.SelectAll();
            markdown_text.SelectionColor = Color.Black;
            markdown_text.SelectionFont = new Font("Consolas", 10);

            // 获取当前文本
            string text = markdown_text.Text;

            // 高亮规则
            // 标题 (# 开头的行)
            HighlightPattern(text, @"^#{1,6}\s+.+$", Color.Blue, FontStyle.Bold);
            
            // 强调 (**bold** 或 __bold__)
            HighlightPattern(text, @"\*\*.+?\*\*|__.+?__", Color.DarkRed, FontStyle.Bold);
            
            // 斜体 (*italic* 或 _italic_)
            HighlightPattern(text, @"(?<!\*)\*(?!\*).+?(?<!\*)\*(?!\*)|(?<!_)_(?!_).+?(?<!_)_(?!_)", Color.DarkSlateBlue, FontStyle.Italic);
            
            // 链接
            HighlightPattern(text, @"\[.+?\]\(.+?\)", Color.DarkCyan, FontStyle.Underline);
            
            // 代码块
            HighlightPattern(text, @"```[\s\S]*?```", Color.DarkGreen, FontStyle.Regular);
            
            // 行内代码
            HighlightPattern(text, @"`[^`]+?`", Color.DarkOliveGreen, FontStyle.Regular);
            
            // 引用
            HighlightPattern(text, @"^>\s+.+$", Color.Gray, FontStyle.Italic);
            
            // 列表
            HighlightPattern(text, @"^[\s]*[-\*\+]\s+.+$", Color.DarkMagenta, FontStyle.Regular);
            // Numbered items such as "12. text" get the same color as bullets.
            HighlightPattern(text, @"^[\s]*\d+\.\s+.+$", Color.DarkMagenta, FontStyle.Regular);
            
            // 水平线
            HighlightPattern(text, @"^---+$|^\*\*\*+$|^___+$", Color.DarkGray, FontStyle.Regular);

            // 恢复光标位置和滚动位置
            markdown_text.SelectionStart = cursorPos;
            // Restored only after all the formatting, so the user's caret and view return to where
            // they were.
            markdown_text.SelectionLength = selectedLength;
            SetScrollPos(markdown_text.Handle, 1, scrollPos, true);
            
            // 恢复编辑器的重绘
            markdown_text.ResumeLayout();
        }

        /// <summary>
        /// Match indices map directly to text box positions because the text was read from this
        /// box's own Text.
        /// </summary>
        private void HighlightPattern(string text, string pattern, Color color, FontStyle style)
        {
            // Multiline makes ^ and $ match at each line, so the heading, quote, list and rule
            // patterns work per line, while the fence pattern uses [\s\S] to span lines.
            var regex = new Regex(pattern, RegexOptions.Multiline);
            var matches = regex.Matches(text);
            
            foreach (Match match in matches)
            {
                markdown_text.Select(match.Index, match.Length);
                markdown_text.SelectionColor = color;
                // SelectionFont replaces the face and size as well as the style, so every span
                // stays Consolas 10.
                markdown_text.SelectionFont = new Font("Consolas", 10, style);
            }
        }

        private void UpdateMarkdownPreviewSafe()
        {
            if (isUpdating) return;
            UpdateMarkdownPreview();
        }
        
                // 添加公共方法来更新测试文本
        public void TestMarkdownPreview(string markdown)
        {
            // Off the UI thread, the method re-posts itself with BeginInvoke and returns at once,
            // without waiting for the update.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(TestMarkdownPreview), markdown);
                return;
            }
            
            // Besides the direct render below, this assignment raises TextChanged and so restarts
            // the timer.
            markdown_text.Text = markdown;
            UpdateMarkdownPreview();
        }
        
        /// <summary>
        /// Converts the entire text on every call and rebuilds the Markdig pipeline with the
        /// advanced extensions each time.
        /// </summary>
        private void UpdateMarkdownPreview()
        {
            if (appState == null) return; // 确保 appState 已初始化
            if (isUpdating) return;

            try
            {
                // isUpdating blocks re-entry and the Tick handler's work until finally clears it,
                // even when conversion throws.
                isUpdating = true;
                var pipeline = new MarkdownPipelineBuilder()
                    .UseAdvancedExtensions()
                    .Build();

                string html = Markdig.Markdown.ToHtml(markdown_text.Text, pipeline);
                // A failure here leaves the previously shown HTML in place, because the catch
                // below does nothing.
                appState.UpdateMarkdownHtml(html);
            }
            catch (Exception)
            {
                // 更新失败时静默处理
            }
            finally
            {
                isUpdating = false;
            }
        }
        
        private void UpdateOutlineSafe()
        {
            if (isUpdating) return;
            UpdateOutline();
        }
        
        /// <summary>
        /// Rebuilds the tree from scratch. nodeStack holds the open chain of ancestors, and
        /// currentLevel is the previous heading's level. Trace for "# A", "## B", "### C", "## D":
        /// A becomes a root with the stack [A]; B is deeper and goes under A, giving [A,B]; C goes
        /// under B, giving [A,B,C]; D is shallower, so the stack is trimmed to two entries, one
        /// more pop leaves [A], and D goes under A.
        /// </summary>
        private void UpdateOutline()
        {
            // 清空大纲
            markdown_tree.Nodes.Clear();

            // 获取Markdown文本
            string[] lines = markdown_text.Lines;
            Stack<TreeNode> nodeStack = new Stack<TreeNode>();
            int currentLevel = 0;

            // 遍历每一行，查找标题
            for (int i = 0; i < lines.Length; i++)
            {
                // Leading whitespace is ignored, so an indented "  ## x" still counts as a
                // heading.
                string line = lines[i].TrimStart();
                if (line.StartsWith("#"))
                {
                    // 计算标题级别
                    int level = 0;
                    while (level < line.Length && line[level] == '#') level++;

                    // 确保是有效的标题（# 后面要有空格）
                    if (level <= 6 && level < line.Length && line[level] == ' ')
                    {
                        TreeNode node = new TreeNode(line.Substring(level).Trim())
                        {
                            Tag = i  // 保存行号
                        };

                        // 处理节点层级关系
                        if (level == 1)
                        {
                            // 顶级标题直接添加到树的根节点
                            markdown_tree.Nodes.Add(node);
                            // A level-1 heading discards all open ancestors and starts a new
                            // chain.
                            nodeStack.Clear();
                            nodeStack.Push(node);
                        }
                        else
                        {
                            // 处理子标题
                            if (level > currentLevel)
                            {
                                // A deeper heading goes under the parent on the stack, or becomes a
                                // root node when there is none, and levels may skip: "###" right
                                // after "#" nests directly under it.
                                if (nodeStack.Count > 0)
                                {
                                    nodeStack.Peek().Nodes.Add(node);
                                    nodeStack.Push(node);
                                }
                                else
                                {
                                    markdown_tree.Nodes.Add(node);
                                    nodeStack.Push(node);
                                }
                            }
                            else if (level == currentLevel)
                            {
                                // 同级标题
                                if (nodeStack.Count > 0)
                                {
                                    // Removing the previous sibling leaves their shared parent on
                                    // top.
                                    nodeStack.Pop();  // 移除前一个同级节点
                                    if (nodeStack.Count > 0)
                                    {
                                        nodeStack.Peek().Nodes.Add(node);
                                        nodeStack.Push(node);
                                    }
                                    else
                                    {
                                        markdown_tree.Nodes.Add(node);
                                        nodeStack.Push(node);
                                    }
                                }
                            }
                            else
                            {
                                // 回退到更高级别
                                while (nodeStack.Count > 0 && nodeStack.Count > level)
                                {
                                    // Trims the stack to at most "level" entries. The pop that
                                    // follows removes the node at this heading's depth, e.g. the
                                    // stack [A,B,E] with "### F" pops E and attaches F under B.
                                    nodeStack.Pop();
                                }
                                if (nodeStack.Count > 0)
                                {
                                    nodeStack.Pop();
                                    if (nodeStack.Count > 0)
                                    {
                                        nodeStack.Peek().Nodes.Add(node);
                                        nodeStack.Push(node);
                                    }
                                    else
                                    {
                                        markdown_tree.Nodes.Add(node);
                                        nodeStack.Push(node);
                                    }
                                }
                                else
                                {
                                    // With the stack empty, the heading becomes a root node.
                                    markdown_tree.Nodes.Add(node);
                                    nodeStack.Push(node);
                                }
                            }
                        }

                        // Steers the comparison for the next heading.
                        currentLevel = level;
                    }
                }
            }

            // 显示所有节点
            markdown_tree.ExpandAll();
        }

        /// <summary>
        /// Tag holds the line index stored when the outline was last rebuilt. The position counts the
        /// text's own lines and their line breaks, not the wrapped lines on screen.
        /// </summary>
        private void markdown_tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // 获取点击的节点的行号
            if (e.Node.Tag is int lineIndex)
            {
                // 滚动到该行
                int pos = markdown_text.Lines.Take(lineIndex).Sum(line => line.Length + 1);
                if (pos >= 0)
                {
                    markdown_text.SelectionStart = pos;
                    markdown_text.SelectionLength = 0;
                    // Brings the heading into view and returns keyboard focus to the editor.
                    markdown_text.ScrollToCaret();
                    markdown_text.Focus();
                }
            }
        }

        private void UpdateStatusBar()
        {
            // Counted in the text's own lines, like the total, not in the wrapped lines on screen.
            string before = markdown_text.Text.Substring(0, markdown_text.SelectionStart);
            int line = before.Count(c => c == '\n') + 1;
            int column = before.Length - before.LastIndexOf('\n');
            int totalLines = markdown_text.Lines.Length;
            int totalChars = markdown_text.TextLength;
            string status = isModified ? 
                LanguageManager.GetText("Status_Modified") : 
                LanguageManager.GetText("Status_Saved");

            toolStripStatusLabel1.Text = $"{LanguageManager.GetText("Status_Line")}: {line}/{totalLines}  " +
                                       $"{LanguageManager.GetText("Status_Column")}: {column}  " +
                                       $"{LanguageManager.GetText("Status_Characters")}: {totalChars}  " +
                                       $"{status}";
        }
            
        /// <summary>
        /// Only a template read from disk is cached. While the file is missing, every call checks
        /// the disk again and returns the inline fallback without caching it.
        /// </summary>
        private static string LoadHtmlTemplate()
        {
            if (htmlTemplateCache != null)
                return htmlTemplateCache;
                
            // Resolved against the working directory, unlike the web view's host page.
            string templatePath = Path.Combine(Environment.CurrentDirectory, "res", "markdown-template.html");
            if (File.Exists(templatePath))
            {
                htmlTemplateCache = File.ReadAllText(templatePath);
                return htmlTemplateCache;
            }
            
            return @"<html><body><div id='markdown-content'></div></body></html>";
        }

        private string GetHtmlTemplate(string content)
        {
            return LoadHtmlTemplate();
        }

        private void newFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckSaveChanges())
            {
                // Clear raises TextChanged and sets isModified, so the flag is reset afterwards.
                markdown_text.Clear();
                currentFilePath = string.Empty;
                isModified = false;
                UpdateStatusBar();
                this.Text = LanguageManager.GetText("Window_Title") + " - " + LanguageManager.GetText("Window_NewFile");
            }
        }

        private void openFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stops if the user cancels the prompt or the requested save did not succeed.
            if (!CheckSaveChanges())
                return;

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = LanguageManager.GetText("Dialog_FileFilter");
                openFileDialog.Title = LanguageManager.GetText("Dialog_OpenFile");
                    
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    OpenFile(openFileDialog.FileName);
                }
            }
        }

        private void saveFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save for a document that has no path behaves as Save As.
            if (string.IsNullOrEmpty(currentFilePath))
            {
                saveAsToolStripMenuItem_Click(sender, e);
            }
            else
            {
                SaveFile(currentFilePath);
            }
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = LanguageManager.GetText("Dialog_SaveFilter");
                saveFileDialog.Title = LanguageManager.GetText("Dialog_SaveFile");
                // Suggests untitled.md for a new document, otherwise the current file name.
                saveFileDialog.FileName = string.IsNullOrEmpty(currentFilePath) ? "untitled.md" : Path.GetFileName(currentFilePath);
                    
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    SaveFile(saveFileDialog.FileName);
                    currentFilePath = saveFileDialog.FileName;
                }
            }
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new SettingsDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    bool needsRestart = dialog.LanguageChanged;
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckSaveChanges())
            {
                Application.Exit();
            }
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFindReplaceDialog(false);
        }

        private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFindReplaceDialog(true);
        }

        /// <summary>
        /// UseShellExecute hands the URL to the shell's default browser; without it, Process.Start
        /// on .NET treats the string as an executable and fails. Failures are shown as a localized
        /// error.
        /// </summary>
        private void gowebsite(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageManager.GetText("Msg_OpenWebFailed") + ": " + ex.Message, LanguageManager.GetText("Msg_Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// File.ReadAllText with an encoding still honors a byte order mark. Assigning Text raises
        /// TextChanged first, so isModified is cleared after it and the status bar then shows the
        /// saved state.
        /// </summary>
        private void OpenFile(string filePath)
        {
            try
            {
                string content = File.ReadAllText(filePath, Encoding.UTF8);
                markdown_text.Text = content;
                currentFilePath = filePath;
                isModified = false;
                UpdateStatusBar();
                this.Text = LanguageManager.GetText("Window_Title") + " - " + Path.GetFileName(filePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageManager.GetText("Msg_OpenFileFailed") + ": " + ex.Message, LanguageManager.GetText("Msg_Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Encoding.UTF8 makes File.WriteAllText write a byte order mark. If the write throws,
        /// isModified, the path and the title keep their previous values.
        /// </summary>
        private void SaveFile(string filePath)
        {
            try
            {
                File.WriteAllText(filePath, markdown_text.Text, Encoding.UTF8);
                isModified = false;
                currentFilePath = filePath;
                UpdateStatusBar();
                this.Text = LanguageManager.GetText("Window_Title") + " - " + Path.GetFileName(filePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageManager.GetText("Msg_SaveFileFailed") + ": " + ex.Message, LanguageManager.GetText("Msg_Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true when the caller may replace or drop the text. Yes saves through the normal
        /// Save path and returns true only if isModified was cleared, so a cancelled Save As dialog
        /// or a failed write returns false. No returns true, and Cancel or closing the box returns
        /// false.
        /// </summary>
        private bool CheckSaveChanges()
        {
            if (!isModified)
                return true;

            DialogResult result = MessageBox.Show(
                LanguageManager.GetText("Msg_SaveChanges"),
                LanguageManager.GetText("Msg_Info"),
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                saveFileToolStripMenuItem_Click(this, EventArgs.Empty);
                return !isModified;
            }
            else if (result == DialogResult.No)
            {
                return true;
            }

            return false;
        }

        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; other dragged data is not accepted.
            if (e?.Data?.GetDataPresent(DataFormats.FileDrop) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Wired to both the form and the editor. Only the first dropped path is used, and it opens
        /// only if it is an existing file and the save check allows it.
        /// </summary>
        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            if (e?.Data != null)
            {
                string[]? files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (files != null && files.Length > 0)
                {
                    string filePath = files[0];
                    if (File.Exists(filePath) && CheckSaveChanges())
                    {
                        OpenFile(filePath);
                    }
                }
            }
        }

        /// <summary>
        /// The dialog edits markdown_text directly. Show opens it modeless, so editing continues
        /// while it stays open, and BringToFront surfaces an already open instance.
        /// </summary>
        private void ShowFindReplaceDialog(bool showReplace)
        {
            if (findReplaceDialog == null || findReplaceDialog.IsDisposed)
            {
                findReplaceDialog = new FindReplaceDialog(markdown_text);
            }
            
            findReplaceDialog.ShowReplacePanel(showReplace);
            findReplaceDialog.Show();
            findReplaceDialog.BringToFront();
        }


        private void runtimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gowebsite("https://dotnet.microsoft.com/zh-cn/download/dotnet/8.0");
        }

        private void WebSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gowebsite("http://www.vendor-site.example");
        }

        private void VerV10ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Fixed text that is not looked up through LanguageManager.
            MessageBox.Show(
                "QuadeLia Markdown Editor v1.0\n\n" +
                "基于 Blazor 和 Windows Forms 构建\n" +
                "支持实时 Markdown 预览和编辑\n" +
                "\n© 2025 AiAuth的免费组件",
                "版本信息 v1.0",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

         private void webview2toolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Process.Start(new ProcessStartInfo() { FileName = "https://developer.microsoft.com/zh-cn/microsoft-edge/webview2/download-webview2-runtime", UseShellExecute = true });
        }

        /// <summary>
        /// Shows and activates the window, and reports any exception in a message box instead of
        /// letting it propagate.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try 
            {
                // 显示窗体
                this.Visible = true;
                this.Activate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error in Form1_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
