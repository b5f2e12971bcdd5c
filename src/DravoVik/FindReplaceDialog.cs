/*
 * Searches and edits the text of a RichTextBox given at construction, with optional case and
 * whole-word matching. Find, Find Next and Replace share the start of the last match and a
 * one-shot wrap flag. Because of that state, each Find Next continues one character after the
 * previous hit and goes back to the start of the text once before reporting failure. Replace swaps
 * only a selection that already equals the search text, then searches on. Replace All rewrites a
 * copy of the whole text and assigns it back once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DravoVik
{
    /// <summary>
    /// 検索・置換ダイアログ
    /// </summary>
    public class FindReplaceDialog : Form
    {
        private RichTextBox targetTextBox;
        private TextBox txtFind;
        private TextBox txtReplace;
        private Button btnFind;
        private Button btnFindNext;
        private Button btnReplace;
        private Button btnReplaceAll;
        private CheckBox chkMatchCase;
        private CheckBox chkWholeWord;

        /// <summary>
        /// Start of the last selected or rejected hit, or -1 meaning the next search starts at the
        /// editor's caret; while it is 0 or more, caret moves in the editor are ignored.
        /// </summary>
        private int lastFoundIndex = -1;

        // 先頭からの再検索を実行済みか
        private bool searchWrapped;

        // 置換用パネル
        private Panel replacePanel;
        private Label lblFind;
        private Label lblReplace;

        public FindReplaceDialog(RichTextBox textBox)
        {
            targetTextBox = textBox;
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            // フォーム設定
            this.Text = "Find and Replace";
            this.Size = new Size(450, 220);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;

            // 検索入力
            lblFind = new Label
            {
                Text = "Find:",
                Location = new Point(10, 15),
                Size = new Size(80, 20)
            };
            this.Controls.Add(lblFind);

            txtFind = new TextBox
            {
                Location = new Point(100, 12),
                Size = new Size(240, 23)
            };

            this.Controls.Add(txtFind);

            // 置換入力
            lblReplace = new Label
            {
                Text = "Replace with:",
                Location = new Point(10, 5),
                Size = new Size(80, 20)
            };

            txtReplace = new TextBox
            {
                Location = new Point(100, 2),
                Size = new Size(240, 23)
            };

            // 置換用パネル作成
            replacePanel = new Panel
            {
                Location = new Point(0, 40),
                Size = new Size(340, 35),
            };

            replacePanel.Controls.Add(lblReplace);
            replacePanel.Controls.Add(txtReplace);

            this.Controls.Add(replacePanel);

            // オプション
            chkMatchCase = new CheckBox
            {
                Text = "Match case",
                Location = new Point(10, 80),
                Size = new Size(100, 24)
            };
            this.Controls.Add(chkMatchCase);

            chkWholeWord = new CheckBox
            {
                Text = "Whole word",
                Location = new Point(120, 80),
                Size = new Size(100, 24)
            };
            this.Controls.Add(chkWholeWord);

            // ボタン
            btnFind = new Button
            {
                Text = "Find",
                Location = new Point(350, 10),
                Size = new Size(80, 25)
            };
            btnFind.Click += BtnFind_Click;
            this.Controls.Add(btnFind);

            btnFindNext = new Button
            {
                Text = "Find Next",
                Location = new Point(350, 40),
                Size = new Size(80, 25)
            };
            btnFindNext.Click += BtnFindNext_Click;
            this.Controls.Add(btnFindNext);

            btnReplace = new Button
            {
                Text = "Replace",
                Location = new Point(350, 70),
                Size = new Size(80, 25)
            };
            btnReplace.Click += BtnReplace_Click;
            this.Controls.Add(btnReplace);

            btnReplaceAll = new Button
            {
                Text = "Replace All",
                Location = new Point(350, 100),
                Size = new Size(80, 25)
            };
            btnReplaceAll.Click += BtnReplaceAll_Click;
            this.Controls.Add(btnReplaceAll);

            // Enter キー押下時の処理
            txtFind.KeyDown += (s, e) =>
            {
                // Enter runs Find Next, and the key is consumed here so the text box does not
                // process it.
                if (e.KeyCode == Keys.Enter)
                {
                    BtnFindNext_Click(s, e);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            };
        }

        /// <summary>
        /// 置換パネルの表示/非表示を切り替える
        /// </summary>
        public void ShowReplacePanel(bool show)
        {
            // Only visibility and height change; no control moves, so the find-only layout hides
            // the replace row and its two buttons and shrinks the window by 40 pixels.
            replacePanel.Visible = show;
            btnReplace.Visible = show;
            btnReplaceAll.Visible = show;

            if (show)
            {
                this.Height = 220;
                this.Text = "Find and Replace";
            }
            else
            {
                this.Height = 180;
                this.Text = "Find";
            }
        }

        private void BtnFind_Click(object sender, EventArgs e)
        {
            // Resetting to -1 makes the search start from the caret instead of after the previous
            // hit.
            lastFoundIndex = -1;
            BtnFindNext_Click(sender, e);
        }

        private void BtnFindNext_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFind.Text))
            {
                MessageBox.Show("Please enter search text", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string searchText = txtFind.Text;
            string content = targetTextBox.Text;
            StringComparison comparison = chkMatchCase.Checked
                ? StringComparison.Ordinal
                : StringComparison.OrdinalIgnoreCase;

            // After a hit at 7 the next search starts at 8, so overlapping hits are found: "aa" in
            // "aaa" selects 0, then 1. The clamp keeps IndexOf from throwing if the text shrank
            // since the last hit.
            search:
            int startIndex = lastFoundIndex >= 0 ? lastFoundIndex + 1 : targetTextBox.SelectionStart;
            if (startIndex > content.Length) startIndex = content.Length;

            // 検索実行
            int index = content.IndexOf(searchText, startIndex, comparison);

            // 見つからなかった場合、先頭から再検索
            if (index == -1 && startIndex > 0 && !searchWrapped)
            {
                // The wrap happens once per run. The flag stays set through rejected whole-word
                // hits and clears only when a hit is selected or failure is reported, so text with
                // no acceptable hit ends in "Text not found" instead of looping. A search starting
                // at 0 has nothing to wrap to.
                searchWrapped = true;
                index = content.IndexOf(searchText, 0, comparison);
            }

            if (index != -1)
            {
                // ワードオプション確認（単語単位検索の場合）
                if (chkWholeWord.Checked)
                {
                    // Any character that is not a letter or digit counts as a boundary, as do the
                    // ends of the text. Example: "cat" in "concat cat" from caret 0 first hits 3,
                    // which follows 'n' and is rejected. The search resumes at 4 and selects 7,
                    // which has a space before it and the end of the text after it.
                    bool wordBoundaryBefore = true;
                    bool wordBoundaryAfter = true;

                    // 前の文字をチェック
                    if (index > 0 && char.IsLetterOrDigit(content[index - 1]))
                    {
                        wordBoundaryBefore = false;
                    }

                    // 後の文字をチェック
                    if (index + searchText.Length < content.Length &&
                        char.IsLetterOrDigit(content[index + searchText.Length]))
                    {
                        wordBoundaryAfter = false;
                    }

                    if (!wordBoundaryBefore || !wordBoundaryAfter)
                    {
                        lastFoundIndex = index;
                        // Setting lastFoundIndex first makes the search resume one character past
                        // the rejected hit, in a loop rather than a nested call per rejection.
                        goto search;
                    }
                }

                // テキストを選択
                targetTextBox.Select(index, searchText.Length);
                // Focus moves input to the editor so the selection is shown while this dialog
                // stays open.
                targetTextBox.ScrollToCaret();
                targetTextBox.Focus();
                lastFoundIndex = index;
                searchWrapped = false;
            }
            else
            {
                MessageBox.Show("Text not found", "Find",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Both resets give the next Find Next a fresh start at the caret and a new wrap
                // allowance.
                lastFoundIndex = -1;
                searchWrapped = false;
            }
        }

        /// <summary>
        /// A non-empty selection that differs from the search text, under the current case option,
        /// is left alone and no search follows. With nothing selected this only finds, so the first
        /// click selects a hit and the second replaces it.
        /// </summary>
        private void BtnReplace_Click(object sender, EventArgs e)
        {
            // 現在選択されているテキストが検索対象と一致するかチェック
            if (targetTextBox.SelectedText.Length > 0)
            {
                StringComparison comparison = chkMatchCase.Checked
                    ? StringComparison.Ordinal
                    : StringComparison.OrdinalIgnoreCase;

                // 選択テキストが検索対象と一致する場合のみ置換
                if (targetTextBox.SelectedText.Equals(txtFind.Text, comparison))
                {
                    // Replaces just the selected range; the following Find Next resumes after
                    // the inserted text, so a replacement that contains the search text is skipped.
                    targetTextBox.SelectedText = txtReplace.Text;
                    lastFoundIndex = targetTextBox.SelectionStart - 1;

                    // 置換後、自動的に次の出現箇所を検索
                    BtnFindNext_Click(sender, e);
                }
            }
            else
            {
                // 選択テキストがない場合は検索から始める
                BtnFindNext_Click(sender, e);
            }
        }

        private void BtnReplaceAll_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFind.Text))
            {
                MessageBox.Show("Please enter search text", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string searchText = txtFind.Text;
            string replaceText = txtReplace.Text;
            string content = targetTextBox.Text;

            StringComparison comparison = chkMatchCase.Checked
                ? StringComparison.Ordinal
                : StringComparison.OrdinalIgnoreCase;

            // 置換実行
            int count = 0;
            int index = 0;

            // After a replacement, index skips past the inserted text, so a replacement that
            // contains the search text is not matched again. For "cat" to "cats" in "cat cat", the
            // first pass gives "cats cat" with index 4. The second gives "cats cats" with index 9,
            // where IndexOf returns -1, so count ends at 2.
            while ((index = content.IndexOf(searchText, index, comparison)) != -1)
            {
                // ワードオプション確認
                if (chkWholeWord.Checked)
                {
                    bool wordBoundaryBefore = true;
                    bool wordBoundaryAfter = true;

                    // 前の文字をチェック
                    if (index > 0 && char.IsLetterOrDigit(content[index - 1]))
                    {
                        wordBoundaryBefore = false;
                    }

                    // 後の文字をチェック
                    if (index + searchText.Length < content.Length &&
                        char.IsLetterOrDigit(content[index + searchText.Length]))
                    {
                        wordBoundaryAfter = false;
                    }

                    if (!wordBoundaryBefore || !wordBoundaryAfter)
                    {
                        // Stepping one character keeps later and overlapping hits in play.
                        index++;
                        continue;
                    }
                }

                // 置換
                content = content.Remove(index, searchText.Length);
                content = content.Insert(index, replaceText);
                index += replaceText.Length;
                count++;
            }

            // 変更を反映
            if (count > 0)
            {
                // The editor is written only when something changed, so a search with no hits
                // leaves it untouched.
                targetTextBox.Text = content;
                MessageBox.Show($"Replaced {count} occurrences", "Replace",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Text not found", "Replace",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Offsets from before the rewrite no longer fit the text, so the next Find Next starts
            // from the caret.
            lastFoundIndex = -1;
        }
    }
}
