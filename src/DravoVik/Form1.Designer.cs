namespace DravoVik
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            markdown_tree = new TreeView();
            statusStrip1 = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            menuStrip1 = new MenuStrip();
            FileToolStripMenuItem = new ToolStripMenuItem();
            NewFileToolStripMenuItem = new ToolStripMenuItem();
            openFileToolStripMenuItem = new ToolStripMenuItem();
            saveFileToolStripMenuItem = new ToolStripMenuItem();
            saveAsToolStripMenuItem = new ToolStripMenuItem();
            settingsToolStripMenuItem = new ToolStripMenuItem();
            exitToolStripMenuItem = new ToolStripMenuItem();
            editToolStripMenuItem = new ToolStripMenuItem();
            findToolStripMenuItem = new ToolStripMenuItem();
            replaceToolStripMenuItem = new ToolStripMenuItem();
            readmeToolStripMenuItem = new ToolStripMenuItem();
            runtimeToolStripMenuItem = new ToolStripMenuItem();
            WebSiteToolStripMenuItem = new ToolStripMenuItem();
            VerV10ToolStripMenuItem = new ToolStripMenuItem();
            splitContainer1 = new SplitContainer();
            splitContainer2 = new SplitContainer();
            markdown_text = new RichTextBox();
            markdown_view = new Panel();
            splitter1 = new Splitter();
            blazorWebView1 = new Microsoft.AspNetCore.Components.WebView.WindowsForms.BlazorWebView();
            statusStrip1.SuspendLayout();
            menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            markdown_view.SuspendLayout();
            SuspendLayout();
            // 
            // markdown_tree
            // 
            markdown_tree.Dock = DockStyle.Fill;
            markdown_tree.Location = new Point(0, 0);
            markdown_tree.Name = "markdown_tree";
            markdown_tree.Size = new Size(132, 485);
            markdown_tree.TabIndex = 1;
            markdown_tree.NodeMouseClick += markdown_tree_NodeMouseClick;
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1 });
            statusStrip1.Location = new Point(0, 510);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(1000, 22);
            statusStrip1.TabIndex = 4;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(32, 17);
            toolStripStatusLabel1.Text = "就绪";
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] { FileToolStripMenuItem, editToolStripMenuItem, readmeToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(1000, 25);
            menuStrip1.TabIndex = 5;
            menuStrip1.Text = "menuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { NewFileToolStripMenuItem, openFileToolStripMenuItem, saveFileToolStripMenuItem, saveAsToolStripMenuItem, settingsToolStripMenuItem, exitToolStripMenuItem });
            FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            FileToolStripMenuItem.Size = new Size(44, 21);
            FileToolStripMenuItem.Text = "文件";
            // 
            // NewFileToolStripMenuItem
            // 
            NewFileToolStripMenuItem.Name = "NewFileToolStripMenuItem";
            NewFileToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
            NewFileToolStripMenuItem.Size = new Size(190, 22);
            NewFileToolStripMenuItem.Text = "新建文件";
            NewFileToolStripMenuItem.Click += newFileToolStripMenuItem_Click;
            // 
            // openFileToolStripMenuItem
            // 
            openFileToolStripMenuItem.Name = "openFileToolStripMenuItem";
            openFileToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            openFileToolStripMenuItem.Size = new Size(190, 22);
            openFileToolStripMenuItem.Text = "打开文件";
            openFileToolStripMenuItem.Click += openFileToolStripMenuItem_Click;
            // 
            // saveFileToolStripMenuItem
            // 
            saveFileToolStripMenuItem.Name = "saveFileToolStripMenuItem";
            saveFileToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            saveFileToolStripMenuItem.Size = new Size(190, 22);
            saveFileToolStripMenuItem.Text = "保存文件";
            saveFileToolStripMenuItem.Click += saveFileToolStripMenuItem_Click;
            // 
            // saveAsToolStripMenuItem
            // 
            saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            saveAsToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.S;
            saveAsToolStripMenuItem.Size = new Size(190, 22);
            saveAsToolStripMenuItem.Text = "另存为";
            saveAsToolStripMenuItem.Click += saveAsToolStripMenuItem_Click;
            // 
            // settingsToolStripMenuItem
            // 
            settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            settingsToolStripMenuItem.Size = new Size(190, 22);
            settingsToolStripMenuItem.Text = "设置";
            settingsToolStripMenuItem.Click += settingsToolStripMenuItem_Click;
            // 
            // exitToolStripMenuItem
            // 
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Size = new Size(190, 22);
            exitToolStripMenuItem.Text = "退出";
            exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;
            // 
            // editToolStripMenuItem
            // 
            editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { findToolStripMenuItem, replaceToolStripMenuItem });
            editToolStripMenuItem.Name = "editToolStripMenuItem";
            editToolStripMenuItem.Size = new Size(44, 21);
            editToolStripMenuItem.Text = "编辑";
            // 
            // findToolStripMenuItem
            // 
            findToolStripMenuItem.Name = "findToolStripMenuItem";
            findToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            findToolStripMenuItem.Size = new Size(146, 22);
            findToolStripMenuItem.Text = "查找";
            findToolStripMenuItem.Click += findToolStripMenuItem_Click;
            // 
            // replaceToolStripMenuItem
            // 
            replaceToolStripMenuItem.Name = "replaceToolStripMenuItem";
            replaceToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.H;
            replaceToolStripMenuItem.Size = new Size(146, 22);
            replaceToolStripMenuItem.Text = "替换";
            replaceToolStripMenuItem.Click += replaceToolStripMenuItem_Click;
            // 
            // readmeToolStripMenuItem
            // 
            readmeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { runtimeToolStripMenuItem, WebSiteToolStripMenuItem, VerV10ToolStripMenuItem });
            readmeToolStripMenuItem.Name = "readmeToolStripMenuItem";
            readmeToolStripMenuItem.Size = new Size(44, 21);
            readmeToolStripMenuItem.Text = "帮助";
            // 
            // runtimeToolStripMenuItem
            // 
            runtimeToolStripMenuItem.Name = "runtimeToolStripMenuItem";
            runtimeToolStripMenuItem.Size = new Size(180, 22);
            runtimeToolStripMenuItem.Text = "环境安装";
            runtimeToolStripMenuItem.Click += runtimeToolStripMenuItem_Click;
            // 
            // WebSiteToolStripMenuItem
            // 
            WebSiteToolStripMenuItem.Name = "WebSiteToolStripMenuItem";
            WebSiteToolStripMenuItem.Size = new Size(180, 22);
            WebSiteToolStripMenuItem.Text = "官方网站";
            WebSiteToolStripMenuItem.Click += WebSiteToolStripMenuItem_Click;
            // 
            // VerV10ToolStripMenuItem
            // 
            VerV10ToolStripMenuItem.Name = "VerV10ToolStripMenuItem";
            VerV10ToolStripMenuItem.Size = new Size(180, 22);
            VerV10ToolStripMenuItem.Text = "版本信息";
            VerV10ToolStripMenuItem.Click += VerV10ToolStripMenuItem_Click;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 25);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(markdown_tree);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new Size(1000, 485);
            splitContainer1.SplitterDistance = 132;
            splitContainer1.TabIndex = 6;
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(markdown_text);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(markdown_view);
            splitContainer2.Size = new Size(864, 485);
            splitContainer2.SplitterDistance = 432;
            splitContainer2.TabIndex = 0;
            // 
            // markdown_text
            // 
            markdown_text.AcceptsTab = true;
            markdown_text.AllowDrop = true;
            markdown_text.Dock = DockStyle.Fill;
            markdown_text.Font = new Font("Consolas", 10F);
            markdown_text.Location = new Point(0, 0);
            markdown_text.Name = "markdown_text";
            markdown_text.Size = new Size(432, 485);
            markdown_text.TabIndex = 2;
            markdown_text.Text = "";
            markdown_text.DragEnter += Form1_DragEnter;
            markdown_text.DragDrop += Form1_DragDrop;
            markdown_text.SelectionChanged += markdown_text_SelectionChanged;
            markdown_text.TextChanged += markdown_text_TextChanged;
            // 
            // markdown_view
            // 
            markdown_view.Controls.Add(splitter1);
            markdown_view.Dock = DockStyle.Fill;
            markdown_view.Location = new Point(0, 0);
            markdown_view.Name = "markdown_view";
            markdown_view.Size = new Size(428, 485);
            markdown_view.TabIndex = 3;
            // 
            // splitter1
            // 
            splitter1.Location = new Point(0, 0);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(3, 485);
            splitter1.TabIndex = 0;
            splitter1.TabStop = false;
            // 
            // blazorWebView1
            // 
            blazorWebView1.Dock = DockStyle.Fill;
            blazorWebView1.HostPage = "wwwroot/index.html";
            blazorWebView1.Location = new Point(0, 0);
            blazorWebView1.Name = "blazorWebView1";
            blazorWebView1.Size = new Size(396, 485);
            blazorWebView1.StartPath = "/";
            blazorWebView1.TabIndex = 0;
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1000, 532);
            Controls.Add(splitContainer1);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            Name = "Form1";
            this.Text = "QuadeLia Markdown Editor";
            Load += Form1_Load;
            DragDrop += Form1_DragDrop;
            DragEnter += Form1_DragEnter;
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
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
            markdown_view.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Microsoft.AspNetCore.Components.WebView.WindowsForms.BlazorWebView blazorWebView1;
        private TreeView markdown_tree;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem FileToolStripMenuItem;
        private ToolStripMenuItem NewFileToolStripMenuItem;
        private ToolStripMenuItem openFileToolStripMenuItem;
        private ToolStripMenuItem saveFileToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem findToolStripMenuItem;
        private ToolStripMenuItem replaceToolStripMenuItem;
        private ToolStripMenuItem readmeToolStripMenuItem;
        private ToolStripMenuItem runtimeToolStripMenuItem;
        private ToolStripMenuItem WebSiteToolStripMenuItem;
        private ToolStripMenuItem VerV10ToolStripMenuItem;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private RichTextBox markdown_text;
        private System.Windows.Forms.Panel markdown_view;
        private System.Windows.Forms.Splitter splitter1;
    }
}
