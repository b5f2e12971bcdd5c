/*
 * Provides a modal picker that returns a code-block language name, and a debug entry point that
 * runs the main editor window while echoing every failure to the console and to a message box. The
 * picker fills its editable list once when it is built. It exposes the user's trimmed entry only
 * after OK. The entry point installs its exception hooks before any window exists, then blocks in
 * the message loop until the main form closes, and finally waits for a key.
 */
using System.Drawing.Printing;
using System.Text.Json;

namespace DravoVik
{
    // コード言語選択ダイアログクラス
    public class CodeLanguageDialog : Form
    {
        private ComboBox cmbLanguage;
        private Button btnOK;
        private Button btnCancel;
        private Label lblPrompt;

        /// <summary>
        /// Stays empty unless OK is clicked or Enter is pressed, and can also be empty if the user
        /// cleared the box, so callers should check the dialog result as well.
        /// </summary>
        public string SelectedLanguage { get; private set; } = "";

        public CodeLanguageDialog()
        {
            InitializeComponents();
            LoadLanguages();
        }

        private void InitializeComponents()
        {
            this.Text = "Select Code Language";
            this.Size = new Size(350, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;

            // プロンプトラベル
            lblPrompt = new Label
            {
                Text = "Please select code language:",
                Location = new Point(10, 15),
                Size = new Size(300, 20)
            };
            this.Controls.Add(lblPrompt);

            // 言語選択コンボボックス
            cmbLanguage = new ComboBox
            {
                Location = new Point(10, 40),
                Size = new Size(310, 25),
                DropDownStyle = ComboBoxStyle.DropDown,
                AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                AutoCompleteSource = AutoCompleteSource.ListItems
            };
            this.Controls.Add(cmbLanguage);

            // OKボタン
            btnOK = new Button
            {
                Text = "OK",
                Location = new Point(150, 75),
                Size = new Size(80, 25),
                DialogResult = DialogResult.OK
            };
            // btnOK also carries DialogResult.OK, so a click closes the dialog right after this
            // handler has stored the selection.
            btnOK.Click += BtnOK_Click;
            this.Controls.Add(btnOK);

            // キャンセルボタン
            btnCancel = new Button
            {
                Text = "Cancel",
                Location = new Point(240, 75),
                Size = new Size(80, 25),
                DialogResult = DialogResult.Cancel
            };
            this.Controls.Add(btnCancel);

            // AcceptButton makes Enter click btnOK, so the Click handler runs on Enter too;
            // CancelButton maps Escape to Cancel.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void LoadLanguages()
        {
            // The first entry becomes the default below; aliases such as "c#" and "c++" are
            // separate items, so either spelling can be picked.
            string[] languages = new string[]
            {
                "csharp", "c#", "java", "python", "javascript", "typescript",
                "sql", "html", "css", "xml", "json", "yaml", "markdown",
                "bash", "powershell", "shell", "php", "ruby", "go", "rust",
                "cpp", "c++", "c", "swift", "kotlin", "scala", "r", "matlab",
                "lua", "perl", "vb", "fsharp", "dart"
            };

            foreach (string lang in languages)
            {
                cmbLanguage.Items.Add(lang);
            }

            // デフォルトでC#を選択
            cmbLanguage.SelectedIndex = 0;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Reads Text rather than SelectedItem because the DropDown style accepts names typed
            // outside the list.
            SelectedLanguage = cmbLanguage.Text.Trim();
        }
    }

    // Debug用コンソールアプリケーション
    class DebugConsole
    {
        [STAThread]
        static void Main(string[] args)
        {
            Console.WriteLine("Starting DravoVik Debug Console...");

            try
            {
                // 未処理例外にハンドラを追加
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                // SetUnhandledExceptionMode must run before any window is created or it throws.
                // CatchException routes UI-thread exceptions to this handler instead of ending the
                // process, so the message loop keeps running after the box is closed.
                Application.ThreadException += (sender, e) =>
                {
                    Console.WriteLine($"Thread Exception: {e.Exception}");
                    Console.WriteLine("Stack Trace: " + e.Exception.StackTrace);
                    MessageBox.Show(e.Exception.ToString(), "Thread Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                };

                // Covers exceptions on other threads, which ThreadException never sees; the
                // process still terminates after this handler returns.
                AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                {
                    Exception ex = (Exception)e.ExceptionObject;
                    Console.WriteLine($"Unhandled Exception: {ex}");
                    Console.WriteLine("Stack Trace: " + ex.StackTrace);
                    MessageBox.Show(ex.ToString(), "Unhandled Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                };

                Console.WriteLine("Initializing Application Configuration...");
                ApplicationConfiguration.Initialize();

                Console.WriteLine("Creating Form1...");
                Form1 mainForm = new Form1(null);

                // フォーム終了イベントのデバッグ出力
                mainForm.FormClosed += (sender, e) =>
                {
                    Console.WriteLine($"Form Closed. CloseReason: {e.CloseReason}");
                };

                Console.WriteLine("Running Application...");
                // Blocks until mainForm closes; the catch below reports anything that escapes
                // setup or the loop, and control still reaches the exit prompt.
                Application.Run(mainForm);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Main Exception: {ex}");
                Console.WriteLine("Stack Trace: " + ex.StackTrace);
                MessageBox.Show(ex.ToString(), "Main Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Console.WriteLine("Application Exited.");
            Console.WriteLine("Press any key to exit...");
            // Keeps the console open so the logged output can be read.
            Console.ReadKey();
        }
    }
}
