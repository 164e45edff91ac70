// Stand-in for CefSharp.WinForms' browser (a renderer can't be had here): a blank Panel that records the address it is given and each script run on it, and reports its blank page as loaded once it is shown.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Panel, IBrowser
    {
        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        public string Address { get; }

        /// <summary>
        /// Each script run on the page, in order.
        /// </summary>
        public List<string> ExecutedScripts { get; } = new List<string>();

        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public IContextMenuHandler MenuHandler { get; set; }

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        public bool IsClosed { get; private set; }

        private bool loaded;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public IBrowser GetBrowser()
        {
            return this;
        }

        public void CloseBrowser(bool forceClose)
        {
            IsClosed = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (loaded)
            {
                return;
            }
            loaded = true;
            // Like a browser, the load events come after the control is up, not inside its creation.
            BeginInvoke(new Action(() =>
            {
                if (IsDisposed || IsClosed)
                {
                    return;
                }
                AddressChanged?.Invoke(this, new AddressChangedEventArgs(Address));
                LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(false));
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(Address));
            }));
        }
    }
}
