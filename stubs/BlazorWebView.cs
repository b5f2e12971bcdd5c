/*
 * Stand-in for BlazorWebView (Microsoft.AspNetCore.Components.WebView.WindowsForms), which on
 * Windows is a WebView2 browser that no machine here has. It creates each root component, sets its
 * [Inject] properties from Services, runs OnInitialized, and shows the HTML that the components
 * render as read-only text filling the control, again on every StateHasChanged.
 */
using System.Reflection;
using System.Windows.Forms;
using Microsoft.AspNetCore.Components;

namespace Microsoft.AspNetCore.Components.WebView.WindowsForms
{
    /// <summary>
    /// Ignores the selector and builds and renders the component at once, so Services must already
    /// be set; the library only records the root component for the page.
    /// </summary>
    public class BlazorWebView : ContainerControl
    {
        private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public BlazorWebView()
        {
            RootComponents = new RootComponentsCollection(this);
            Controls.Add(view);
        }

        public string? HostPage { get; set; }

        public string StartPath { get; set; } = "/";

        public IServiceProvider? Services { get; set; }

        public RootComponentsCollection RootComponents { get; }

        internal void Render()
        {
            view.Text = string.Concat(RootComponents.Components.Select(component => component.RenderHtml()));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var component in RootComponents.Components.OfType<IDisposable>())
                {
                    component.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }

    public class RootComponentsCollection
    {
        private readonly BlazorWebView owner;

        internal RootComponentsCollection(BlazorWebView owner) => this.owner = owner;

        internal List<ComponentBase> Components { get; } = new List<ComponentBase>();

        public void Add<TComponent>(string selector) where TComponent : IComponent
        {
            var component = (ComponentBase)Activator.CreateInstance(typeof(TComponent));
            foreach (var property in typeof(TComponent).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.IsDefined(typeof(InjectAttribute)))
                {
                    property.SetValue(component, owner.Services!.GetService(property.PropertyType));
                }
            }
            Components.Add(component);
            component.Attach(owner.Render);
            owner.Render();
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class WindowsFormsBlazorWebViewServiceCollectionExtensions
    {
        /// <summary>
        /// Registers nothing, unlike the library method, which adds the services BlazorWebView
        /// needs.
        /// </summary>
        public static IServiceCollection AddWindowsFormsBlazorWebView(this IServiceCollection services) => services;
    }
}
