/*
 * Stand-in for Photino.Blazor, which opens a native web-view window and serves only .NET 8 and
 * later. The builder collects services and root components, and Build() gives an app holding the
 * service provider built from them. It opens no window.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Photino.Blazor
{
    public class PhotinoBlazorAppBuilder
    {
        public IServiceCollection Services { get; } = new ServiceCollection();

        public RootComponentList RootComponents { get; } = new RootComponentList();

        public static PhotinoBlazorAppBuilder CreateDefault(string[] args) => new PhotinoBlazorAppBuilder();

        public PhotinoBlazorApp Build() => new PhotinoBlazorApp(Services.BuildServiceProvider(), RootComponents);
    }

    public class PhotinoBlazorApp
    {
        internal PhotinoBlazorApp(IServiceProvider services, RootComponentList rootComponents)
        {
            Services = services;
            RootComponents = rootComponents;
        }

        public IServiceProvider Services { get; }

        public RootComponentList RootComponents { get; }
    }

    public class RootComponentList : List<(Type ComponentType, string Selector)>
    {
        public void Add<TComponent>(string selector) where TComponent : IComponent => Add((typeof(TComponent), selector));
    }

    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddBlazorWebView(this IServiceCollection services) => services;
    }
}
