// Replacement of CefSharp's shared types: only the members the app calls (a browser engine can't be had; see ChromiumWebBrowser).
using System;
using System.Collections.Generic;
using CefSharp.WinForms;

namespace CefSharp
{
    public static class CefSharpSettings
    {
        public static bool WcfEnabled { get; set; }
    }

    public class BindingOptions
    {
        public static BindingOptions DefaultBinder { get; } = new BindingOptions();
    }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }

    /// <summary>
    /// The .NET objects a page may call, by the name the page sees.
    /// </summary>
    public class JavascriptObjectRepository
    {
        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        public Dictionary<string, object> Objects { get; } = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync, BindingOptions options = null)
        {
            Objects[name] = objectToBind;
        }
    }

    public interface IContextMenuHandler
    {
    }

    public interface ILifeSpanHandler
    {
    }

    public interface IBrowser
    {
        bool IsClosed { get; }

        void CloseBrowser(bool forceClose);
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading)
        {
            IsLoading = isLoading;
        }

        public bool IsLoading { get; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(string address)
        {
            Address = address;
        }

        public string Address { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }

    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this ChromiumWebBrowser browser, string script)
        {
            browser.ExecutedScripts.Add(script);
        }
    }
}
