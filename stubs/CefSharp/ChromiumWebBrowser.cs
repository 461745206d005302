// Stand-in for CefSharp / CefSharp.Wpf (the Chromium browser, which can't be had or run here): a WPF control that keeps
// what the add-in hands it (resource handlers, bound objects, address), fitted to the add-in's calls as written.
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp
{
    public enum CefState
    {
        Default,
        Enabled,
        Disabled
    }

    public class BrowserSettings
    {
        public CefState FileAccessFromFileUrls { get; set; }
    }

    public class JavascriptObjectRepository
    {
        public Dictionary<string, object> BoundObjects { get; } = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync = true) => BoundObjects[name] = objectToBind;
    }
}

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control
    {
        public BrowserSettings BrowserSettings { get; set; }
        public string Address { get; set; }
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();
        public Dictionary<string, (Stream Stream, string MimeType)> ResourceHandlers { get; } = new Dictionary<string, (Stream, string)>();
        public bool IsBrowserInitialized => false;

        public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;

        public void RegisterResourceHandler(string url, Stream stream, string mimeType) => ResourceHandlers[url] = (stream, mimeType);

        public void ExecuteScriptAsync(string script)
        {
        }

        public void ShowDevTools()
        {
        }
    }
}
