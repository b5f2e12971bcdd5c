/*
 * Builds a Photino Blazor app that renders BlazorApp into the page's #app element, appends
 * HeadOutlet output to the head, and registers one shared AppState. AppState keeps the latest
 * rendered preview HTML and raises OnStateChanged after every update, so subscribers know to
 * re-read MarkdownHtml.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components.Web;
using Photino.Blazor;
using Microsoft.Win32;

namespace DravoVik
{
    public class BlazorAppStartup
    {
        public static async Task<PhotinoBlazorApp> CreateAppAsync(string[] args)
        {
            var appBuilder = PhotinoBlazorAppBuilder.CreateDefault(args);

            // 注册服务
            appBuilder.Services.AddBlazorWebView();
            // Registered as a singleton, so every component receives the same instance and sees
            // the same preview HTML.
            appBuilder.Services.AddSingleton<AppState>();

            // 注册Blazor根组件
            appBuilder.RootComponents.Add<BlazorApp>("#app");
            appBuilder.RootComponents.Add<HeadOutlet>("head::after");

            return appBuilder.Build();
        }
    }

    public class AppState
    {
        public string MarkdownHtml { get; set; } = string.Empty;

        public event Action? OnStateChanged;

        public void UpdateMarkdownHtml(string html)
        {
            // The property is set before the event fires, so handlers always read the new HTML.
            // Subscribers are called even when the value has not changed.
            MarkdownHtml = html;
            OnStateChanged?.Invoke();
        }
    }
}
