/*
 * Builds, entirely in code, a window with a File menu, a status strip, and an outline tree beside
 * an editor stacked over a preview panel. The constructor only lays these controls out and
 * attaches no event handlers.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DravoVik
{
    public class Form1_Simple : Form
    {
        private MenuStrip menuStrip1 = null!;
        private ToolStripMenuItem fileToolStripMenuItem = null!;
        private ToolStripMenuItem newToolStripMenuItem = null!;
        private ToolStripMenuItem openToolStripMenuItem = null!;
        private ToolStripMenuItem saveToolStripMenuItem = null!;

        private StatusStrip statusStrip1 = null!;
        private ToolStripStatusLabel toolStripStatusLabel1 = null!;

        private SplitContainer splitContainer1 = null!;
        /// <summary>
        /// splitContainer2 has horizontal orientation, so the text editor sits above the empty
        /// preview panel inside splitContainer1's right pane.
        /// </summary>
        private SplitContainer splitContainer2 = null!;

        private RichTextBox markdown_text = null!;
        private Panel markdown_view = null!;
        private TreeView markdown_tree = null!;

        public Form1_Simple()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            menuStrip1 = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            newToolStripMenuItem = new ToolStripMenuItem();
            openToolStripMenuItem = new ToolStripMenuItem();
            saveToolStripMenuItem = new ToolStripMenuItem();

            statusStrip1 = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();

            splitContainer1 = new SplitContainer();
            splitContainer2 = new SplitContainer();

            markdown_text = new RichTextBox();
            markdown_view = new Panel();
            markdown_tree = new TreeView();

            menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            SuspendLayout();

            // menuStrip1
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(1000, 24);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";

            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newToolStripMenuItem, openToolStripMenuItem, saveToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(40, 20);
            fileToolStripMenuItem.Text = "文件";

            newToolStripMenuItem.Name = "newToolStripMenuItem";
            newToolStripMenuItem.Size = new Size(112, 22);
            newToolStripMenuItem.Text = "新建";

            openToolStripMenuItem.Name = "openToolStripMenuItem";
            openToolStripMenuItem.Size = new Size(112, 22);
            openToolStripMenuItem.Text = "打开";

            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.Size = new Size(112, 22);
            saveToolStripMenuItem.Text = "保存";

            // statusStrip1
            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1 });
            statusStrip1.Location = new Point(0, 532);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(1000, 22);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";

            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(39, 17);
            toolStripStatusLabel1.Text = "就绪";

            // splitContainer1
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 24);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(markdown_tree);
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new Size(1000, 508);
            splitContainer1.SplitterDistance = 200;
            splitContainer1.TabIndex = 2;

            // splitContainer2
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = Orientation.Horizontal;
            splitContainer2.Panel1.Controls.Add(markdown_text);
            splitContainer2.Panel2.Controls.Add(markdown_view);
            splitContainer2.Size = new Size(796, 508);
            splitContainer2.SplitterDistance = 254;
            splitContainer2.TabIndex = 0;

            // markdown_text
            markdown_text.AcceptsTab = true;
            markdown_text.Dock = DockStyle.Fill;
            markdown_text.Font = new Font("Consolas", 10F);
            markdown_text.Location = new Point(0, 0);
            markdown_text.Name = "markdown_text";
            markdown_text.Size = new Size(796, 254);
            markdown_text.TabIndex = 0;
            markdown_text.Text = "# 欢迎使用 Markdown 编辑器\n\n## 功能介绍\n\n- 实时预览\n- 语法高亮\n- 大纲显示\n- 文件操作\n\n### 开始编辑\n\n请开始你的 Markdown 写作之旅...";

            // markdown_view
            markdown_view.Dock = DockStyle.Fill;
            markdown_view.Location = new Point(0, 0);
            markdown_view.Name = "markdown_view";
            markdown_view.Size = new Size(796, 250);
            markdown_view.TabIndex = 0;

            // markdown_tree
            markdown_tree.Dock = DockStyle.Fill;
            markdown_tree.Location = new Point(0, 0);
            markdown_tree.Name = "markdown_tree";
            markdown_tree.Size = new Size(200, 508);
            markdown_tree.TabIndex = 0;

            // Form1_Simple
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1000, 554);
            Controls.Add(splitContainer1);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            Name = "Form1_Simple";
            Text = "QuadeLia Markdown Editor";

            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
