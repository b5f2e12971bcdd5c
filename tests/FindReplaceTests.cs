/*
 * Drives the find and replace dialog that the editor's menu opens, filling its boxes and clicking
 * its buttons through Ui, then reads the editor's selection and text to check search order,
 * wrap-around, overlapping hits, match-case and whole-word filtering, the not-found and
 * empty-search boxes, Enter in the search box, the replace panel layout, and Replace against
 * Replace All. Each test gets a fresh Form1 from the field initializer; the dialog is fetched from
 * the form only after Open clicks the menu item, so Dispose expects Open to have run.
 */
namespace DravoVik.Tests
{
    public class FindReplaceTests : IDisposable
    {
        private readonly Form1 form = Ui.Editor();
        private readonly RichTextBox text;
        private FindReplaceDialog dialog = null!;

        public FindReplaceTests() => text = Ui.Get<RichTextBox>(form, "markdown_text");

        public void Dispose()
        {
            dialog.Dispose();
            form.Dispose();
        }

        /// <summary>Opens the dialog from the editor's menu, as Ctrl+F or Ctrl+H does, on the given text.</summary>
        private void Open(string content, string menuItem = "findToolStripMenuItem")
        {
            text.Text = content;
            // The caret is put at the start so the first search begins at offset 0.
            text.Select(0, 0);
            Ui.Get<ToolStripMenuItem>(form, menuItem).PerformClick();
            dialog = Ui.Get<FindReplaceDialog>(form, "findReplaceDialog");
        }

        private List<string> Click(string button, string find, string replace = "")
        {
            Ui.Get<TextBox>(dialog, "txtFind").Text = find;
            Ui.Get<TextBox>(dialog, "txtReplace").Text = replace;
            // Boxes raised by the click are closed with OK and returned as "caption: text", so
            // not-found and info messages can be compared directly.
            return Ui.Answer(Ui.Get<Button>(dialog, button).PerformClick);
        }

        private void Check(string box) => Ui.Get<CheckBox>(dialog, box).Checked = true;

        [Fact]
        public void FindNextSelectsEachHitAndWrapsToTheStartOnce()
        {
            Open("cat dog cat");
            // From offset 5, ignoring case, the next "cat" is at 8; the following search finds
            // nothing further and wraps to the one at 0.
            text.Select(5, 0);

            Click("btnFindNext", "CAT");
            Assert.Equal(8, text.SelectionStart);
            Assert.Equal(3, text.SelectionLength);
            Click("btnFindNext", "CAT");
            Assert.Equal(0, text.SelectionStart);
        }

        [Fact]
        public void OverlappingHitsAreFoundInTurn()
        {
            Open("aaa");

            Click("btnFind", "aa");
            Assert.Equal(0, text.SelectionStart);
            // The next search starts one past the last hit's start, not after its end, so the "aa"
            // at 1 is found.
            Click("btnFindNext", "aa");
            Assert.Equal(1, text.SelectionStart);
        }

        [Fact]
        public void MatchCaseAndWholeWordSkipOtherHits()
        {
            Open("Cat concat cat");
            Check("chkMatchCase");
            Check("chkWholeWord");

            // "Cat" at 0 fails match case and the "cat" inside "concat" at 7 fails whole word,
            // leaving the one at 11.
            Click("btnFind", "cat");

            Assert.Equal(11, text.SelectionStart);
        }

        [Fact]
        public void AWholeWordSearchWithOnlyRejectedHitsEndsInNotFound()
        {
            Open("concat");
            Check("chkWholeWord");

            Assert.Equal(new[] { "Find: Text not found" }, Click("btnFind", "cat"));
        }

        [Fact]
        public void AWholeWordSearchGoesPastManyRejectedHits()
        {
            // "cats " is 5 characters, so after 100000 rejected hits the lone whole word starts at
            // 5 × 100000 = 500000.
            Open(string.Concat(Enumerable.Repeat("cats ", 100000)) + "cat");
            Check("chkWholeWord");

            Click("btnFind", "cat");

            Assert.Equal(500000, text.SelectionStart);
        }

        [Fact]
        public void EmptySearchTextAsksForIt()
        {
            Open("text");

            Assert.Equal(new[] { "Information: Please enter search text" }, Click("btnFindNext", ""));
        }

        [Fact]
        public void EnterInTheSearchBoxFindsNext()
        {
            Open("one two");
            var find = Ui.Get<TextBox>(dialog, "txtFind");
            find.Text = "two";

            // OnKeyDown is called by reflection to send Enter to the box without focus or a real
            // key press.
            Ui.Call(find, "OnKeyDown", new KeyEventArgs(Keys.Enter));

            Assert.Equal(4, text.SelectionStart);
        }

        [Fact]
        public void TheReplaceRowShowsInsideItsPanelWithoutCoveringFindNext()
        {
            Open("text", "replaceToolStripMenuItem");
            var panel = Ui.Get<Panel>(dialog, "replacePanel");

            Assert.True(panel.ClientRectangle.Contains(Ui.Get<TextBox>(dialog, "txtReplace").Bounds));
            Assert.False(panel.Bounds.IntersectsWith(Ui.Get<Button>(dialog, "btnFindNext").Bounds));
        }

        [Fact]
        public void ReplaceOnlyReplacesASelectionEqualToTheSearchText()
        {
            Open("cat dog cat", "replaceToolStripMenuItem");
            // The selection 4 to 7 is "dog", not the search text, so Replace leaves the text
            // alone.
            text.Select(4, 3);

            Click("btnReplace", "cat", "cow");
            Assert.Equal("cat dog cat", text.Text);

            text.Select(0, 0);
            // From an empty caret the first Replace only selects the first "cat" and the second
            // replaces it; the selection then moves to the next "cat" at 8.
            Click("btnReplace", "cat", "cow");
            Click("btnReplace", "cat", "cow");
            Assert.Equal("cow dog cat", text.Text);
            Assert.Equal(8, text.SelectionStart);
        }

        [Fact]
        public void ReplaceAllDoesNotMatchItsOwnReplacement()
        {
            Open("cat cat", "replaceToolStripMenuItem");

            // Each replacement must be skipped over, or the "cat" inside the new "cats" would be
            // found and replaced again.
            var boxes = Click("btnReplaceAll", "cat", "cats");

            Assert.Equal("cats cats", text.Text);
            Assert.Equal(new[] { "Replace: Replaced 2 occurrences" }, boxes);
        }
    }
}
