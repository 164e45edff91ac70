/*
 * Hosts one mini-program web page in a CefSharp browser on this form and answers calls made by the
 * page's script. OpenWeGame stores the program info and builds the browser once, registering a
 * ShareAppInterface under the name "skobj". Script calls that object, which finds this form and
 * invokes the internal methods here on its thread. Replies go back to the page by running named
 * script functions such as onShareSuccess, onAuthorize, onGetStorage and onUserInfo. Local storage
 * keys are the OpenGameId followed by the page's key.
 */
using CefSharp;
using CefSharp.WinForms;
using WinFrmTalk.WeGame.model;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.WeGame
{
    public partial class FrmWeProgram : FrmBase
    {
        public string OpenGameId
        {
            get;
            private set;
        }

        public WeProgramInfo OpenGameInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the last scope granted through OnConfirmAuth. It is set only when the status is 1.
        /// </summary>
        public string AuthScope;

        public FrmWeProgram()
        {
            this.InitializeComponent();
            this.Icon = Icon.FromHandle(Properties.Resources.Icon.Handle);
            this.Load += FrmWeProgram_Load;
        }

        /// <summary>
        /// Runs on the first Show inside BrowsserSetting, after OpenWeGame has set OpenGameInfo. It
        /// copies the id before RegistBrowserListener reads OpenGameId for the script object.
        /// </summary>
        private void FrmWeProgram_Load(object sender, EventArgs e)
        {
            if (this.OpenGameInfo != null)
            {
                this.OpenGameId = this.OpenGameInfo.id;
            }
        }

        /// <summary>
        /// Stays null until the first OpenWeGame call builds it.
        /// </summary>
        public ChromiumWebBrowser mBrowser
        {
            get;
            private set;
        }

        /// <summary>
        /// The browser is created only while mBrowser is null. A second call on the same form only
        /// shows it and keeps the first page's URL.
        /// </summary>
        private void BrowsserSetting(WeProgramInfo game)
        {
            this.Show();
            // This static setting turns off cross-thread access checks for every control in the
            // process, not just this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            if (mBrowser == null)
            {
                string url = game.url;

                mBrowser = new ChromiumWebBrowser(url);

                // Registration happens before the browser is added to the panel and starts
                // loading, so skobj exists when the page script first runs.
                RegistBrowserListener(mBrowser);


                mBrowser.FrameLoadEnd += this.OnWebLoaded;
                this.mBrowser.LoadingStateChanged += this.Browser_LoadingStateChanged;

                mBrowser.AddressChanged += this.Browser_AddressChanged;

                Font fon = new Font("微软雅黑", 20.5F);

                this.mBrowser.Font = fon;
                this.mBrowser.MenuHandler = new Model.MenuHandler();

                this.mBrowser.LifeSpanHandler = new Model.OpenPageHandler();


                this.mBrowser.Dock = DockStyle.Fill;

                this.panel1.Controls.Add(mBrowser);
            }
        }

        internal void OpenWeGame(WeProgramInfo game)
        {
            this.OpenGameInfo = game;
            BrowsserSetting(game);
        }

        private void RegistBrowserListener(ChromiumWebBrowser cWebBrowser)
        {
            ShareAppInterface skObj = new ShareAppInterface();
            skObj.GameId = this.OpenGameId;
            CefSharp.CefSharpSettings.WcfEnabled = true;
            // With legacy binding the page can reach skobj directly, without first calling
            // CefSharp's bind function. Passing false to Register makes the methods synchronous
            // calls, which CefSharp carries over WCF, hence WcfEnabled.
            cWebBrowser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            cWebBrowser.JavascriptObjectRepository.Register("skobj", skObj, false, CefSharp.BindingOptions.DefaultBinder);

        }


        private void Browser_LoadingStateChanged(object sender, CefSharp.LoadingStateChangedEventArgs e)
        {

        }

        private void Browser_AddressChanged(object sender, CefSharp.AddressChangedEventArgs e)
        {

        }

        /// <summary>
        /// 网页加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWebLoaded(object sender, CefSharp.FrameLoadEndEventArgs e)
        {
        }

        /// <summary>
        /// The page's gameId, appUrl and appIcon are replaced with the open program's values. If a
        /// friend picker is already open, it is only activated and this share is dropped. Otherwise
        /// each friend that is picked is sent the serialized share, and the page is told whether
        /// anything was picked.
        /// </summary>
        public void OnShareMessage(WeGameShare data)
        {
            data.gameId = this.OpenGameInfo.id;
            data.appUrl = this.OpenGameInfo.url;
            data.appIcon = this.OpenGameInfo.icon;
            FrmFriendSelect frm = Applicate.GetWindow<FrmFriendSelect>();
            if (frm == null)
            {
                frm = new FrmFriendSelect();
            }
            else
            {
                frm.Activate();
                return;
            }


            frm.max_number = 3;
            frm.LoadFriendsData(1, "");
            frm.AddConfrmListener(dis =>
            {
                HttpUtils.Instance.PopView(frm);
                if (!UIUtils.IsNull(dis))
                {
                    // 这里转发
                    MessageObject share = new MessageObject();
                    share.type = kWCMessageType.WeGameShare;
                    string wegamedata = JsonConvert.SerializeObject(data);
                    share.content = wegamedata;
                    // Each entry's Value is the Friend to send to. The same MessageObject is
                    // passed for every friend.
                    foreach (var dis1 in dis)
                    {


                        ForwardWeProgram(dis1.Value, share);
                    }

                    WebBrowserExtensions.ExecuteScriptAsync(this.mBrowser, $"onShareSuccess(\'转发成功\')");
                }
                else
                {
                    WebBrowserExtensions.ExecuteScriptAsync(this.mBrowser, $"onShareError(\'转发失败\')");
                }
            });
        }

        /// <summary>
        /// A status of 1 calls onAuthorize('1') and remembers the scope. Any other status calls
        /// onAuthorize() with no argument, so the page receives undefined.
        /// </summary>
        internal void OnConfirmAuth(string gameId,string scope, int status)
        {
            if (status == 1)
            {
                this.AuthScope = scope;
                string confirm = string.Format("onAuthorize(\'{0}\')", status);
                WebBrowserExtensions.ExecuteScriptAsync(this.mBrowser, confirm);
            }
            else
            {
                string err = string.Format("onAuthorize()");
                WebBrowserExtensions.ExecuteScriptAsync(this.mBrowser, err);
            }
        }

        /// <summary>
        /// 获取本地数据
        /// </summary>
        /// <param name="dataKey"></param>
        internal void getStorage(string dataKey)
        {
            // The key is the id plus the page's key, so id "g1" and key "score" read "g1score". A
            // missing value becomes "", and serializing it as JSON makes it a quoted, escaped
            // script string.
            string dataValue = LocalDataUtils.GetStringData(this.OpenGameId + dataKey);
            string getData = string.Format("onGetStorage({0})", JsonConvert.SerializeObject(dataValue ?? ""));
            WebBrowserExtensions.ExecuteScriptAsync(this.mBrowser, getData);
        }

        internal void getUserInfo()
        {
            string picUrl = ImageLoader.Instance.GetHeadUrl(Applicate.MyAccount.userId, true);
            var cfg = new
            {
                nickName = Applicate.MyAccount.nickname,
                avatarUrl = picUrl,
                gender = 0
            };
            string picInfo = JsonConvert.SerializeObject(cfg);
            // The user object is serialized twice. The page gets a JSON string literal, such as
            // onUserInfo("{\"nickName\":...}"), and must parse it. Gender is always 0.
            string getData = string.Format("onUserInfo({0})", JsonConvert.SerializeObject(picInfo));
            WebBrowserExtensions.ExecuteScriptAsync(this.mBrowser, getData);
        }

        private void ForwardWeProgram(Friend friend, MessageObject share)
        {
            // When CollectUtils.EnableForward returns true, this friend is skipped and nothing is
            // sent.
            if (CollectUtils.EnableForward(friend))
            {
                return;
            }

            // 这里转发
            MessageObject model = ChatMessageManager.SendForwardMessage(friend, share);

            // Publishes the sent message under "update_normal_message" so that subscribers
            // elsewhere can show it.
            Messenger.Default.Send(model, "update_normal_message");
        }

    }
}
