/*
 * Calls two public entry points directly: the code language dialog's OK and Cancel buttons, and
 * the app built by BlazorAppStartup, whose services and root components are checked.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace DravoVik.Tests
{
    public class PublicCallTests
    {
        [Fact]
        public void CodeLanguageDialogGivesTheTrimmedNameOnlyAfterOk()
        {
            using var dialog = new CodeLanguageDialog();
            dialog.Show();
            Ui.Get<ComboBox>(dialog, "cmbLanguage").Text = "  zig  ";

            Ui.Get<Button>(dialog, "btnCancel").PerformClick();
            Assert.Equal("", dialog.SelectedLanguage);
            Ui.Get<Button>(dialog, "btnOK").PerformClick();
            Assert.Equal("zig", dialog.SelectedLanguage);
        }

        [Fact]
        public void CreateAppAsyncSharesOneAppStateAndPlacesTheRootComponents()
        {
            var app = BlazorAppStartup.CreateAppAsync(new string[0]).Result;

            Assert.Same(app.Services.GetRequiredService<AppState>(), app.Services.GetRequiredService<AppState>());
            // Compared in order as type and selector pairs: BlazorApp at #app, then HeadOutlet
            // after the head.
            Assert.Equal(new[] { (typeof(BlazorApp), "#app"), (typeof(HeadOutlet), "head::after") }, app.RootComponents);
        }
    }
}
