using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The in-app browser: links, article and share cards and locations open here. The page is the
    /// embedded browser (ChromiumWebBrowser); the bar above it shows the address and hands it to the
    /// system's browser. One window is reused: callers look it up with Applicate.GetWindow and skip
    /// OpenUrl when Url is already the address.
    /// </summary>
    public class FrmBrowser : FrmBase
    {
        private readonly TextBox txtAddress;
        private readonly Panel pageHost;
        private readonly Label lblPlace;
        private ChromiumWebBrowser browser;
        private bool titleFollowsPage;

        /// <summary>
        /// The address last opened, as the caller gave it.
        /// </summary>
        public string Url { get; private set; }

        public FrmBrowser()
        {
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(900, 640);
            MinimumSize = new Size(400, 300);
            Text = LanguageXmlUtils.GetValue("browser", "浏览器");
            Icon = Properties.Resources.Icon;

            var bar = new Panel { Dock = DockStyle.Top, Height = 44, Padding = new Padding(6, 4, 6, 4) };
            var btnSystem = new Button
            {
                Dock = DockStyle.Right,
                Width = 170,
                Text = LanguageXmlUtils.GetValue("open_in_system_browser", "在系统浏览器中打开")
            };
            btnSystem.Click += (s, e) => OpenInSystemBrowser();
            txtAddress = new TextBox { Dock = DockStyle.Fill, ReadOnly = true, TabStop = false, BackColor = Color.White };
            bar.Controls.Add(txtAddress);
            bar.Controls.Add(btnSystem);

            lblPlace = new Label
            {
                Dock = DockStyle.Top,
                Height = 56,
                Padding = new Padding(10, 4, 10, 4),
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(51, 51, 51),
                Visible = false
            };
            pageHost = new Panel { Dock = DockStyle.Fill };
            // Docked in reverse: the page fills what the place line and the bar leave.
            Controls.Add(pageHost);
            Controls.Add(lblPlace);
            Controls.Add(bar);
        }

        /// <summary>
        /// Opens url in the window and shows it. With titleFollowsPage the title becomes the page's
        /// address once it has loaded; false keeps the title the caller set.
        /// </summary>
        public void OpenUrl(string url, bool titleFollowsPage = true)
        {
            if (UIUtils.IsNull(url))
            {
                return;
            }
            Url = url;
            this.titleFollowsPage = titleFollowsPage;
            if (lblPlace.Visible)
            {
                // the window showed a map: its title no longer fits
                Text = LanguageXmlUtils.GetValue("browser", "浏览器");
                lblPlace.Visible = false;
            }
            txtAddress.Text = url;
            if (browser != null)
            {
                pageHost.Controls.Remove(browser);
                browser.CloseBrowser(true);
                browser.Dispose();
            }
            browser = new ChromiumWebBrowser(FullUrl(url)) { Dock = DockStyle.Fill };
            browser.AddressChanged += Browser_AddressChanged;
            pageHost.Controls.Add(browser);
            if (!Visible)
            {
                Show();
            }
            Applicate.FormShow(this);
        }

        /// <summary>
        /// Shows the place of a location message (objectId the address, location_x/location_y its
        /// latitude/longitude) on the map service's marker page, with the address and coordinates
        /// written above the map.
        /// </summary>
        public void OpenMap(MessageObject msg)
        {
            string address = msg.objectId ?? "";
            string lat = msg.location_x.ToString(CultureInfo.InvariantCulture);
            string lng = msg.location_y.ToString(CultureInfo.InvariantCulture);
            string url = string.Format("{0}marker?location={1},{2}&title={3}&content={3}&output=html",
                Applicate.URLDATA.data.mapApiUrl, lat, lng, Uri.EscapeDataString(address));
            OpenUrl(url, false);
            Text = LanguageXmlUtils.GetValue("map", "地图");
            lblPlace.Text = string.Format("{0}\r\n{1} {2}, {3} {4}", address,
                LanguageXmlUtils.GetValue("latitude", "纬度"), lat, LanguageXmlUtils.GetValue("longitude", "经度"), lng);
            lblPlace.Visible = true;
        }

        private void Browser_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            if (IsDisposed || sender != browser)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Browser_AddressChanged(sender, e)));
                return;
            }
            txtAddress.Text = e.Address;
            if (titleFollowsPage)
            {
                Text = e.Address;
            }
        }

        /// <summary>
        /// A link detected in text ("www.x.com") has no scheme; the browser needs one.
        /// </summary>
        private static string FullUrl(string url)
        {
            return url.Contains("://") ? url : "http://" + url;
        }

        private void OpenInSystemBrowser()
        {
            if (UIUtils.IsNull(Url))
            {
                return;
            }
            try
            {
                Process.Start(new ProcessStartInfo(FullUrl(Url)) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                LogUtils.Log("open in system browser: " + ex.Message);
                ShowTip(LanguageXmlUtils.GetValue("no_system_browser", "无法打开系统浏览器"));
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            browser?.CloseBrowser(true);
            base.OnFormClosed(e);
        }
    }
}
