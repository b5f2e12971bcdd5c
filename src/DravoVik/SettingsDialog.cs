/*
 * A modal window with two independent actions: choosing the interface language and registering .md
 * files for the current user. Captions are read from LanguageManager once at construction, so a
 * language chosen here does not relabel the open dialog. The constructor must build the controls
 * before LoadSettings fills and selects the combo box. The association button writes to the
 * registry immediately, whether the dialog is later confirmed or cancelled.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DravoVik;

namespace DravoVik
{
    public class SettingsDialog : Form
    {
        /// <summary>
        /// Holds LanguageItem objects, so the selection is compared by code while the list shows
        /// display names.
        /// </summary>
        private ComboBox cmbLanguage;
        private Button btnOK;
        private Button btnCancel;
        private Button btnSetFileAssoc;
        private Label lblLanguage;
        private Label lblFileAssoc;
        private GroupBox grpLanguage;
        private GroupBox grpFileAssoc;

        /// <summary>
        /// Becomes true only when OK is pressed with a language different from the one active at
        /// that moment. A caller can read it after ShowDialog returns.
        /// </summary>
        public bool LanguageChanged { get; private set; } = false;

        public SettingsDialog()
        {
            InitializeComponents();
            LoadSettings();
        }

        private void InitializeComponents()
        {
            // Every caption is fetched now, in whatever language is active when the dialog is
            // constructed.
            this.Text = LanguageManager.GetText("Settings_Title");
            this.Size = new Size(450, 280);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;

            // 语言设置
            grpLanguage = new GroupBox
            {
                Text = LanguageManager.GetText("Settings_Language"),
                Location = new Point(10, 10),
                Size = new Size(410, 80)
            };
            this.Controls.Add(grpLanguage);

            lblLanguage = new Label
            {
                Text = LanguageManager.GetText("Settings_Language") + ":",
                Location = new Point(10, 25),
                Size = new Size(80, 20)
            };
            grpLanguage.Controls.Add(lblLanguage);

            // The DropDownList style prevents free typing, so SelectedItem is always one of the
            // added LanguageItem entries or null.
            cmbLanguage = new ComboBox
            {
                Location = new Point(100, 22),
                Size = new Size(290, 25),
                DropDownStyle = ComboBoxStyle.DropDownList
            };
            grpLanguage.Controls.Add(cmbLanguage);

            // 文件关联设置
            grpFileAssoc = new GroupBox
            {
                Text = LanguageManager.GetText("Settings_FileAssoc"),
                Location = new Point(10, 100),
                Size = new Size(410, 90)
            };
            this.Controls.Add(grpFileAssoc);

            lblFileAssoc = new Label
            {
                Text = LanguageManager.GetText("Settings_AssocMd"),
                Location = new Point(10, 25),
                Size = new Size(380, 20)
            };
            grpFileAssoc.Controls.Add(lblFileAssoc);

            // The button reuses the Settings_AssocMd caption, which is the same text as the label
            // above it.
            btnSetFileAssoc = new Button
            {
                Text = LanguageManager.GetText("Settings_AssocMd"),
                Location = new Point(10, 50),
                Size = new Size(380, 30)
            };
            btnSetFileAssoc.Click += BtnSetFileAssoc_Click;
            grpFileAssoc.Controls.Add(btnSetFileAssoc);

            // 按钮
            btnOK = new Button
            {
                Text = LanguageManager.GetText("Settings_OK"),
                Location = new Point(250, 205),
                Size = new Size(80, 30),
                DialogResult = DialogResult.OK
            };
            // This handler runs first, and then the button's DialogResult.OK closes the dialog.
            btnOK.Click += BtnOK_Click;
            this.Controls.Add(btnOK);

            btnCancel = new Button
            {
                Text = LanguageManager.GetText("Settings_Cancel"),
                Location = new Point(340, 205),
                Size = new Size(80, 30),
                DialogResult = DialogResult.Cancel
            };
            this.Controls.Add(btnCancel);

            // Enter presses btnOK and Esc presses btnCancel. Cancelling never reaches BtnOK_Click,
            // so the language stays unchanged.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// If CurrentLanguage matches none of the listed codes, no item is selected, and
        /// BtnOK_Click then changes nothing.
        /// </summary>
        private void LoadSettings()
        {
            // 加载语言列表
            var languages = LanguageManager.GetAvailableLanguages();
            foreach (var lang in languages)
            {
                cmbLanguage.Items.Add(new LanguageItem { Code = lang.Key, Name = lang.Value });
            }

            // 设置当前语言
            string currentLanguage = LanguageManager.CurrentLanguage;
            for (int i = 0; i < cmbLanguage.Items.Count; i++)
            {
                if (cmbLanguage.Items[i] is LanguageItem item && item.Code == currentLanguage)
                {
                    cmbLanguage.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// SetLanguage saves the choice to disk immediately, while the notice tells the user it
        /// applies after a restart. The notice's own text is already in the new language, because
        /// GetText reads the updated current language.
        /// </summary>
        private void BtnOK_Click(object? sender, EventArgs e)
        {
            // 保存语言设置
            if (cmbLanguage.SelectedItem is LanguageItem selectedLang)
            {
                if (selectedLang.Code != LanguageManager.CurrentLanguage)
                {
                    LanguageManager.SetLanguage(selectedLang.Code);
                    LanguageChanged = true;
                    MessageBox.Show(
                        LanguageManager.GetText("Settings_RestartRequired"),
                        LanguageManager.GetText("Msg_Info"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// The registered command stores the current Application.ExecutablePath.
        /// UnauthorizedAccessException gets the administrator message, and any other exception
        /// shows its message after the localized failure text.
        /// </summary>
        private void BtnSetFileAssoc_Click(object? sender, EventArgs e)
        {
            try
            {
                string exePath = Application.ExecutablePath;
                SetFileAssociation(".md", "MarkdownFile", "Markdown File", exePath);
                MessageBox.Show(
                    LanguageManager.GetText("Msg_FileAssocSuccess"),
                    LanguageManager.GetText("Msg_Success"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show(
                    LanguageManager.GetText("Msg_RequireAdmin"),
                    LanguageManager.GetText("Msg_Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    LanguageManager.GetText("Msg_FileAssocFailed") + ": " + ex.Message,
                    LanguageManager.GetText("Msg_Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates or overwrites four default values under HKEY_CURRENT_USER\Software\Classes. The
        /// extension names progId, progId carries the description, DefaultIcon takes icon 0 from
        /// the executable, and the open command runs the executable with the file as a quoted %1.
        /// The shell replaces %1 with the opened file's path, and the quotes keep a path containing
        /// spaces together as one argument. Program.Main then reads that argument as args[0].
        /// </summary>
        private void SetFileAssociation(string extension, string progId, string description, string exePath)
        {
            // 注册文件扩展名
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey($@"Software\Classes\{extension}"))
            {
                key.SetValue("", progId);
            }

            // 注册程序标识
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey($@"Software\Classes\{progId}"))
            {
                key.SetValue("", description);
            }

            // 设置图标
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey($@"Software\Classes\{progId}\DefaultIcon"))
            {
                key.SetValue("", $"\"{exePath}\",0");
            }

            // 设置打开命令
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey($@"Software\Classes\{progId}\shell\open\command"))
            {
                key.SetValue("", $"\"{exePath}\" \"%1\"");
            }

            // 通知系统文件关联已更改
            SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Declares the shell32 call that SetFileAssociation makes after writing the keys, so the
        /// shell picks up the new handler without signing out.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern void SHChangeNotify(int wEventId, int uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Pairs a language code with its display name. ToString returns the name because ComboBox
        /// shows each item's ToString text.
        /// </summary>
        private class LanguageItem
        {
            public string Code { get; set; } = "";
            public string Name { get; set; } = "";
            public override string ToString() => Name;
        }
    }
}
