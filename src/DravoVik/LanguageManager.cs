/*
 * Holds the interface strings for two languages in memory and decides which table GetText reads
 * from. The static constructor must build both tables before restoring the saved choice, because
 * LoadSavedLanguage accepts a stored code only if a table exists for it. Without a valid saved
 * code it falls back to the system UI culture. SetLanguage writes the choice to a per-user file,
 * so the next run's static constructor picks it up again.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DravoVik
{
    public static class LanguageManager
    {
        /// <summary>
        /// This is only the initial value. The static constructor always overwrites it, either from
        /// the saved file or from the detected culture.
        /// </summary>
        private static string currentLanguage = "zh-CN";
        /// <summary>
        /// The outer key is a language code and the inner key is a text key. Both inner tables are
        /// filled once in the static constructor and only read afterwards.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> translations;

        static LanguageManager()
        {
            translations = new Dictionary<string, Dictionary<string, string>>();
            InitializeTranslations();
            LoadSavedLanguage();
        }

        public static string CurrentLanguage => currentLanguage;

        /// <summary>
        /// An unknown code is ignored silently, so neither the current language nor the saved file
        /// changes. A known code is written to disk at once, even when it equals the current one.
        /// </summary>
        public static void SetLanguage(string languageCode)
        {
            if (translations.ContainsKey(languageCode))
            {
                currentLanguage = languageCode;
                SaveLanguagePreference();
            }
        }

        /// <summary>
        /// When the current table lacks the key, the key itself is returned. For example,
        /// GetText("Menu_Print") yields "Menu_Print", so a missing string shows as its raw key
        /// instead of throwing.
        /// </summary>
        public static string GetText(string key)
        {
            if (translations.ContainsKey(currentLanguage) && translations[currentLanguage].ContainsKey(key))
            {
                return translations[currentLanguage][key];
            }
            return key;
        }

        /// <summary>
        /// Builds a new code-to-display-name dictionary on every call. These codes must match the
        /// keys of translations, or SetLanguage will ignore a choice made from this list.
        /// </summary>
        public static Dictionary<string, string> GetAvailableLanguages()
        {
            return new Dictionary<string, string>
            {
                { "zh-CN", "简体中文" },
                { "en-US", "English" }
            };
        }

        private static void LoadSavedLanguage()
        {
            try
            {
                string configPath = GetConfigPath();
                if (File.Exists(configPath))
                {
                    // Trim drops a trailing newline or spaces that a hand-edited file may carry. A
                    // code with no matching table, such as "fr-FR", falls through to culture
                    // detection.
                    string savedLanguage = File.ReadAllText(configPath).Trim();
                    if (translations.ContainsKey(savedLanguage))
                    {
                        currentLanguage = savedLanguage;
                        // Returning here skips system detection, so a valid saved choice always
                        // wins over the operating system's culture.
                        return;
                    }
                }
            }
            catch { }

            // 如果没有保存的语言设置，尝试根据系统语言设置
            DetectSystemLanguage();
        }

        /// <summary>
        /// Any UI culture whose name starts with "zh", such as "zh-TW" or "zh-HK", maps to zh-CN.
        /// Every other culture maps to en-US, which is also the result if reading the culture
        /// throws.
        /// </summary>
        private static void DetectSystemLanguage()
        {
            try
            {
                string culture = System.Globalization.CultureInfo.CurrentUICulture.Name;
                if (culture.StartsWith("zh"))
                {
                    currentLanguage = "zh-CN";
                }
                else
                {
                    currentLanguage = "en-US";
                }
            }
            catch
            {
                currentLanguage = "en-US";
            }
        }

        /// <summary>
        /// Errors such as an unwritable profile folder are swallowed. The language then still
        /// changes for this session but is not restored on the next start.
        /// </summary>
        private static void SaveLanguagePreference()
        {
            try
            {
                string configPath = GetConfigPath();
                string? directory = Path.GetDirectoryName(configPath);
                // Creates the DravoVik folder on the first save, since File.WriteAllText throws
                // when the target directory does not exist.
                if (directory != null && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // The file holds only the bare code, for example "en-US". That is exactly what
                // LoadSavedLanguage reads back after trimming.
                File.WriteAllText(configPath, currentLanguage);
            }
            catch { }
        }

        /// <summary>
        /// Load and save both call this, so they always agree on the per-user location: the
        /// LocalApplicationData folder, then DravoVik, then language.cfg.
        /// </summary>
        private static string GetConfigPath()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "DravoVik",
                "language.cfg"
            );
        }

        /// <summary>
        /// Both tables must carry the same set of keys, because a key missing from one table makes
        /// GetText return the raw key only in that language. The filter entries use the
        /// description|pattern pairs that FileDialog.Filter expects.
        /// </summary>
        private static void InitializeTranslations()
        {
            // 简体中文
            translations["zh-CN"] = new Dictionary<string, string>
            {
                // 菜单
                { "Menu_File", "文件" },
                { "Menu_New", "新建" },
                { "Menu_Open", "打开" },
                { "Menu_Save", "保存" },
                { "Menu_SaveAs", "另存为" },
                { "Menu_Settings", "设置" },
                { "Menu_Exit", "退出" },
                { "Menu_Edit", "编辑" },
                { "Menu_Find", "查找" },
                { "Menu_Replace", "替换" },
                { "Menu_Help", "帮助" },
                { "Menu_About", "关于" },
                
                // 对话框
                { "Dialog_OpenFile", "打开 Markdown 文件" },
                { "Dialog_SaveFile", "保存 Markdown 文件" },
                { "Dialog_FileFilter", "Markdown 文件 (*.md;*.markdown)|*.md;*.markdown|文本文件 (*.txt)|*.txt|所有文件 (*.*)|*.*" },
                { "Dialog_SaveFilter", "Markdown 文件 (*.md)|*.md|所有文件 (*.*)|*.*" },
                
                // 消息
                { "Msg_Error", "错误" },
                { "Msg_Warning", "警告" },
                { "Msg_Info", "提示" },
                { "Msg_Success", "成功" },
                { "Msg_SaveChanges", "文件已修改，是否保存？" },
                { "Msg_OpenFileFailed", "打开文件失败" },
                { "Msg_SaveFileFailed", "保存文件失败" },
                { "Msg_InitWebView2Failed", "初始化WebView2失败" },
                { "Msg_OpenWebFailed", "打开网页失败" },
                { "Msg_FileAssocSuccess", "文件关联设置成功！" },
                { "Msg_FileAssocFailed", "文件关联设置失败" },
                { "Msg_RequireAdmin", "需要管理员权限才能设置文件关联" },
                
                // 状态栏
                { "Status_Line", "行" },
                { "Status_Column", "列" },
                { "Status_Characters", "字符" },
                { "Status_Saved", "已保存" },
                { "Status_Modified", "*" },
                
                // 窗口标题
                { "Window_Title", "Markdown编辑器" },
                { "Window_NewFile", "新文件" },
                
                // 设置
                { "Settings_Title", "设置" },
                { "Settings_Language", "语言" },
                { "Settings_FileAssoc", "文件关联" },
                { "Settings_AssocMd", "将 .md 文件关联到本程序" },
                { "Settings_OK", "确定" },
                { "Settings_Cancel", "取消" },
                { "Settings_RestartRequired", "语言更改将在重启程序后生效" }
            };

            // English
            translations["en-US"] = new Dictionary<string, string>
            {
                // Menu
                { "Menu_File", "File" },
                { "Menu_New", "New" },
                { "Menu_Open", "Open" },
                { "Menu_Save", "Save" },
                { "Menu_SaveAs", "Save As" },
                { "Menu_Settings", "Settings" },
                { "Menu_Exit", "Exit" },
                { "Menu_Edit", "Edit" },
                { "Menu_Find", "Find" },
                { "Menu_Replace", "Replace" },
                { "Menu_Help", "Help" },
                { "Menu_About", "About" },
                
                // Dialog
                { "Dialog_OpenFile", "Open Markdown File" },
                { "Dialog_SaveFile", "Save Markdown File" },
                { "Dialog_FileFilter", "Markdown Files (*.md;*.markdown)|*.md;*.markdown|Text Files (*.txt)|*.txt|All Files (*.*)|*.*" },
                { "Dialog_SaveFilter", "Markdown Files (*.md)|*.md|All Files (*.*)|*.*" },
                
                // Messages
                { "Msg_Error", "Error" },
                { "Msg_Warning", "Warning" },
                { "Msg_Info", "Info" },
                { "Msg_Success", "Success" },
                { "Msg_SaveChanges", "File has been modified. Do you want to save?" },
                { "Msg_OpenFileFailed", "Failed to open file" },
                { "Msg_SaveFileFailed", "Failed to save file" },
                { "Msg_InitWebView2Failed", "Failed to initialize WebView2" },
                { "Msg_OpenWebFailed", "Failed to open web page" },
                { "Msg_FileAssocSuccess", "File association set successfully!" },
                { "Msg_FileAssocFailed", "Failed to set file association" },
                { "Msg_RequireAdmin", "Administrator privileges are required to set file association" },
                
                // Status bar
                { "Status_Line", "Line" },
                { "Status_Column", "Column" },
                { "Status_Characters", "Characters" },
                { "Status_Saved", "Saved" },
                { "Status_Modified", "*" },
                
                // Window title
                { "Window_Title", "Markdown Editor" },
                { "Window_NewFile", "New File" },
                
                // Settings
                { "Settings_Title", "Settings" },
                { "Settings_Language", "Language" },
                { "Settings_FileAssoc", "File Association" },
                { "Settings_AssocMd", "Associate .md files with this program" },
                { "Settings_OK", "OK" },
                { "Settings_Cancel", "Cancel" },
                { "Settings_RestartRequired", "Language change will take effect after restart" }
            };
        }
    }
}
