/*
 * Checks language settings and the .md file association: choosing a language in SettingsDialog
 * writes its code to language.cfg under local application data and asks for a restart,
 * LoadSavedLanguage reads that file back, SetLanguage ignores codes it does not know, captions
 * come from LanguageManager, and the association button writes four keys under HKEY_CURRENT_USER.
 * These tests touch the real config file and registry, so those that change the language set it
 * back in finally and the association test deletes its keys.
 */
using System.Globalization;
using Microsoft.Win32;

namespace DravoVik.Tests
{
    public class SettingsTests
    {
        private static readonly string ConfigPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DravoVik", "language.cfg");

        /// <summary>
        /// LoadSavedLanguage is private and is called by reflection to make LanguageManager read
        /// the file again.
        /// </summary>
        private static void Reload() => Ui.CallStatic(typeof(LanguageManager), "LoadSavedLanguage");

        [Fact]
        public void ChoosingTheOtherLanguageSavesItAndAsksForARestart()
        {
            string before = LanguageManager.CurrentLanguage;
            // Picks whichever of the two languages is not current, so the choice always counts as
            // a change.
            string other = before == "zh-CN" ? "en-US" : "zh-CN";
            try
            {
                using var dialog = new SettingsDialog();
                dialog.Show();
                var languages = Ui.Get<ComboBox>(dialog, "cmbLanguage");
                // Relies on the combo box listing languages in the order of GetAvailableLanguages'
                // keys.
                languages.SelectedIndex = LanguageManager.GetAvailableLanguages().Keys.ToList().IndexOf(other);

                var boxes = Ui.Answer(Ui.Get<Button>(dialog, "btnOK").PerformClick);

                Assert.True(dialog.LanguageChanged);
                Assert.Equal(other, File.ReadAllText(ConfigPath));
                Assert.Equal(new[] { LanguageManager.GetText("Msg_Info") + ": " + LanguageManager.GetText("Settings_RestartRequired") }, boxes);
                Reload();
                Assert.Equal(other, LanguageManager.CurrentLanguage);
            }
            finally
            {
                LanguageManager.SetLanguage(before);
            }
        }

        [Fact]
        public void TheSavedChoiceIsReadBackAndAnUnknownCodeIgnored()
        {
            string before = LanguageManager.CurrentLanguage;
            // The language expected when the saved code is unknown: zh-CN for any zh UI culture,
            // en-US otherwise.
            string system = CultureInfo.CurrentUICulture.Name.StartsWith("zh") ? "zh-CN" : "en-US";
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath)!);
                // Written with a trailing newline, which loading must trim for zh-CN to be taken.
                File.WriteAllText(ConfigPath, "zh-CN\n");
                Reload();
                Assert.Equal("zh-CN", LanguageManager.CurrentLanguage);

                // An unknown code changes neither the current language nor the saved file.
                LanguageManager.SetLanguage("fr-FR");
                Assert.Equal("zh-CN", LanguageManager.CurrentLanguage);
                Assert.Equal("zh-CN\n", File.ReadAllText(ConfigPath));

                File.WriteAllText(ConfigPath, "fr-FR");
                Reload();
                Assert.Equal(system, LanguageManager.CurrentLanguage);
            }
            finally
            {
                LanguageManager.SetLanguage(before);
            }
        }

        [Fact]
        public void CaptionsComeFromTheLanguageTablesAndAMissingTextGivesItsKey()
        {
            using var form = Ui.Editor();

            Assert.Equal(LanguageManager.GetText("Menu_File"), Ui.Get<ToolStripMenuItem>(form, "FileToolStripMenuItem").Text);
            Assert.Equal(LanguageManager.GetText("Menu_About"), Ui.Get<ToolStripMenuItem>(form, "readmeToolStripMenuItem").Text);
            Assert.Equal(LanguageManager.GetText("Window_Title") + " - " + LanguageManager.GetText("Window_NewFile"), form.Text);
            // Menu_Print has no entry in the tables, so GetText returns the key itself.
            Assert.Equal("Menu_Print", LanguageManager.GetText("Menu_Print"));
        }

        [Fact]
        public void AssociatingMdFilesWritesTheFourKeysAndReportsSuccess()
        {
            // CreateSubKey opens the per-user classes key, creating it if absent, so the checks
            // and the finally block can reach what the dialog wrote.
            var classes = Registry.CurrentUser.CreateSubKey(@"Software\Classes");
            try
            {
                using var dialog = new SettingsDialog();
                dialog.Show();

                var boxes = Ui.Answer(Ui.Get<Button>(dialog, "btnSetFileAssoc").PerformClick);

                Assert.Equal(new[] { LanguageManager.GetText("Msg_Success") + ": " + LanguageManager.GetText("Msg_FileAssocSuccess") }, boxes);
                string exe = Application.ExecutablePath;
                Assert.Equal("MarkdownFile", classes.OpenSubKey(".md")!.GetValue(""));
                Assert.Equal("Markdown File", classes.OpenSubKey("MarkdownFile")!.GetValue(""));
                // DefaultIcon points at icon 0 of the running executable, and the open command
                // passes the opened file as a quoted %1.
                Assert.Equal($"\"{exe}\",0", classes.OpenSubKey(@"MarkdownFile\DefaultIcon")!.GetValue(""));
                Assert.Equal($"\"{exe}\" \"%1\"", classes.OpenSubKey(@"MarkdownFile\shell\open\command")!.GetValue(""));
            }
            finally
            {
                // With false, DeleteSubKeyTree does not throw for a missing key, so cleanup works
                // even if the dialog wrote nothing.
                classes.DeleteSubKeyTree(".md", false);
                classes.DeleteSubKeyTree("MarkdownFile", false);
            }
        }
    }
}
