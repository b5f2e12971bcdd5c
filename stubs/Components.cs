/*
 * Stand-in for the Blazor component model (Microsoft.AspNetCore.Components, .Rendering and .Web),
 * whose packages serve no .NET Framework 4.8 build. It holds only what DravoVik and the code
 * generated from BlazorApp.razor call. RenderTreeBuilder writes the HTML of the calls it receives
 * (attribute values encoded, a MarkupString as it is), and StateHasChanged has the host render
 * the component again.
 */
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Components.Rendering;

namespace Microsoft.AspNetCore.Components
{
    public interface IComponent
    {
    }

    public abstract class ComponentBase : IComponent
    {
        private Action? renderRequested;

        protected virtual void OnInitialized()
        {
        }

        protected virtual void BuildRenderTree(RenderTreeBuilder builder)
        {
        }

        protected void StateHasChanged() => renderRequested?.Invoke();

        // Called by the hosts: remembers how to render again, then initializes the component.
        internal void Attach(Action render)
        {
            renderRequested = render;
            OnInitialized();
        }

        internal string RenderHtml()
        {
            var builder = new RenderTreeBuilder();
            BuildRenderTree(builder);
            return builder.ToString();
        }
    }

    public readonly struct MarkupString
    {
        public MarkupString(string value) => Value = value;

        public string Value { get; }

        public static explicit operator MarkupString(string value) => new MarkupString(value);
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class InjectAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RouteAttribute : Attribute
    {
        public RouteAttribute(string template)
        {
        }
    }
}

namespace Microsoft.AspNetCore.Components.Rendering
{
    public sealed class RenderTreeBuilder
    {
        private readonly StringBuilder html = new StringBuilder();
        private readonly Stack<string> openElements = new Stack<string>();
        private bool startTagOpen;

        public void OpenElement(int sequence, string elementName)
        {
            CloseStartTag();
            html.Append('<').Append(elementName);
            openElements.Push(elementName);
            startTagOpen = true;
        }

        public void AddAttribute(int sequence, string name, string? value)
        {
            html.Append(' ').Append(name).Append("=\"").Append(WebUtility.HtmlEncode(value)).Append('"');
        }

        public void AddContent(int sequence, MarkupString markupContent)
        {
            CloseStartTag();
            html.Append(markupContent.Value);
        }

        public void CloseElement()
        {
            CloseStartTag();
            html.Append("</").Append(openElements.Pop()).Append('>');
        }

        public override string ToString() => html.ToString();

        private void CloseStartTag()
        {
            if (startTagOpen)
            {
                html.Append('>');
                startTagOpen = false;
            }
        }
    }
}

namespace Microsoft.AspNetCore.Components.Web
{
    /// <summary>
    /// Renders the head content that pages add; this app adds none, so it renders nothing.
    /// </summary>
    public class HeadOutlet : ComponentBase
    {
    }
}
