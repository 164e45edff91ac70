/*
 * Hosts a local HTML page in an embedded CefSharp browser and drives a call inside it by running
 * script functions, while the page reports back through a registered script object. Status moves
 * from fromloaded when the control loads, to webloaded when the page finishes loading, to
 * meetjoined when the page reports joining, and to fromcloseed when it reports closing. JoinMeet
 * may run before or after the page loads. The room and device flags are stored, and the join
 * script runs either at once or from OnWebLoaded. Page callbacks that arrive on a background
 * thread are re-invoked on the UI thread before they change state or raise UserChange, MeetLoaded
 * or OnWebClose.
 */
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    public class MeetCoreView : UserControl
    {
        public event MeetLoadEventHandler MeetLoaded;//通话加载完成
        public event UserChangeEventHandler UserChange;
        public event MeetCloseEventHandler OnWebClose;

        [Browsable(false)]
        public MeetStatus Status { get; set; }

        [Browsable(false)]
        public Dictionary<string, string> mUserList { get; private set; }

        [Browsable(false)]
        public int StartTime { get; private set; }

        private string RoomName;
        private bool isOpenAudio;
        private bool isOpenCamera;
        ChromiumWebBrowser CWebBrowser;
        private IContainer components;
        public MeetCoreView()
        {
            InitializeComponent();
            // Browser setup is only wired to Load when Program.IsRuning is true; otherwise the
            // control stays empty.
            if (Program.IsRuning)
            {
                SelfPermission.Instance.RequestOpenVideoPermission();
                Load += UseMeet_Load;
            }
        }
        void UseMeet_Load(object sender, EventArgs e)
        {
            mUserList = new Dictionary<string, string>();
            Status = MeetStatus.fromloaded;
            // The page path is built from the process's current working directory, not from the
            // executable's folder.
            String mUrl = Environment.CurrentDirectory + "\\external_meet.html";
            CWebBrowser = new ChromiumWebBrowser(mUrl);
            // The script object is registered before the browser is added to Controls and loads
            // the page.
            RegistBrowserListener(CWebBrowser);

            CWebBrowser.MenuHandler = new MenuHandler();
            Controls.Add(CWebBrowser);
            CWebBrowser.Dock = DockStyle.Fill;
            CWebBrowser.FrameLoadEnd += OnWebLoaded;
            // The loading indicator stays until the page reports joining, where OnMeetLoaded stops
            // it.
            ShowLoadDialog();
        }

        private LodingUtils loding;

        public void JoinMeet(string roomName, bool audio, bool camera)
        {
            RoomName = roomName;
            isOpenCamera = camera;
            isOpenAudio = audio;
            // Before the page has loaded, only the values are stored, and OnWebLoaded sends them
            // later.
            if (Status == MeetStatus.webloaded)
            {
                InitMeetParameter(RoomName, audio, camera);
            }
        }

        internal void ExitMeet()
        {

            if (CWebBrowser != null)
            {
                // Asks the page to leave, then closes and disposes the browser. Nulling the field
                // makes the page callbacks and the device and size calls do nothing afterwards.
                CWebBrowser.ExecuteScriptAsync("exitMeet()");
                CWebBrowser.GetBrowser().CloseBrowser(false);
                CWebBrowser.Dispose();
                CWebBrowser = null;

            }
        }
        /// <summary>
        /// The page only offers toggles, so a script is sent only when the requested state differs.
        /// Otherwise the stored flags and the page would drift apart. Without a page (not loaded
        /// yet, or closed) only the flags change.
        /// </summary>
        public void ChangeDevice(bool audio, bool camera)
        {
            if (isOpenAudio != audio)
            {
                isOpenAudio = audio;
                CWebBrowser?.ExecuteScriptAsync("toggleAudio()");
            }
            if (isOpenCamera != camera)
            {
                isOpenCamera = camera;
                CWebBrowser?.ExecuteScriptAsync("toggleCamera()");
            }
        }
        public void SetVideoDevice(string name)
        {
            // Serializing the name as JSON turns it into a quoted, escaped script string, so
            // quotes inside a device name cannot break the call.
            string script = string.Format("setVideoDevice({0})", JsonConvert.SerializeObject(name));
            CWebBrowser?.ExecuteScriptAsync(script);

        }
        public void SetAudioDevice(String name)
        {
            string script = string.Format("setAudioDevice({0})", JsonConvert.SerializeObject(name));
            CWebBrowser?.ExecuteScriptAsync(script);
        }
        void OnWebLoaded(object sender, FrameLoadEndEventArgs e)
        {
            // FrameLoadEnd can fire once per frame, so the status check lets only the first load
            // send the join parameters and record StartTime.
            if (Status == MeetStatus.fromloaded)
            {
                if (!UIUtils.IsNull(RoomName) && Status == MeetStatus.fromloaded)
                {
                    InitMeetParameter(RoomName, isOpenAudio, isOpenCamera);
                }
                Status = MeetStatus.webloaded;
                Meet_SizeChanged();
                StartTime = TimeUtils.CurrentIntTime();
            }
        }

        void OnWebClosed(int memCount)
        {
            if (CWebBrowser == null)
                return;
            // Re-enters through Invoke so that the status change, the browser close and OnWebClose
            // all run on the UI thread.
            if (Thread.CurrentThread.IsBackground)
            {
                System.Console.WriteLine("网页挂断");
                MeetCloseEventHandler handler = OnWebClosed;
                Invoke(handler, memCount);
                return;
            }
            // Setting fromcloseed first makes the registered listeners ignore any further page
            // callbacks.
            Status = MeetStatus.fromcloseed;
            if (CWebBrowser != null)
            {
                CWebBrowser.GetBrowser().CloseBrowser(false);
                CWebBrowser = null;
            }
            OnWebClose?.Invoke(memCount);
        }

        void OnMeetLoaded()
        {
            if (CWebBrowser == null) return;
            if (Thread.CurrentThread.IsBackground)
            {
                MeetLoadEventHandler handler = OnMeetLoaded;
                Invoke(handler);
                return;
            }
            Status = MeetStatus.meetjoined;
            MeetLoaded?.Invoke();
            StopLoadDialog();
            CWebBrowser.Visible = true;
        }

        void OnUserChange(string tag, string avatarUrl, string name)
        {
            if (CWebBrowser == null) return;

            if (Thread.CurrentThread.IsBackground && CWebBrowser != null)
            {
                UserChangeEventHandler handler = OnUserChange;
                Invoke(handler, tag, avatarUrl, name);
                return;
            }
            // Joins and exits are tracked once per id, so a repeated report for the same user
            // raises no second UserChange.
            string userId = IntercaptUserId(avatarUrl, name);

            if (string.Equals("user_exit", tag))
            {
                if (mUserList.ContainsKey(userId))
                {
                    mUserList.Remove(userId);
                    UserChange?.Invoke(tag, userId, name);
                }
            }
            else if (string.Equals("user_join", tag))
            {
                if (!mUserList.ContainsKey(userId))
                {
                    mUserList.Add(userId, name);
                    UserChange?.Invoke(tag, userId, name);
                }
            }
        }

        internal bool IsLastExited()
        {
            // Returns false while mUserList is still null, that is, before Load has run.
            if (mUserList != null && mUserList.Count <= 0)
            {
                return true;
            }
            return false;
        }

        void InitMeetParameter(string roomName, bool audio, bool camera)
        {
            // Drops the first eight characters of the configured server address before sending it
            // as url.
            string mUrl = Applicate.URLDATA.data.jitsiServer.Substring(8);
            Dictionary<String, String> meeting = new Dictionary<string, string>();
            meeting.Add("url", mUrl);
            meeting.Add("roomname", roomName);
            // Both flags are sent inverted: mute is "1" when audio is off, and type is "1" when
            // the camera is off.
            if (audio)
                meeting.Add("mute", "0");
            else
                meeting.Add("mute", "1");

            if (camera)
                meeting.Add("type", "0");
            else
                meeting.Add("type", "1");
            string headUrl = ImageLoader.Instance.GetHeadUrl(Applicate.MyAccount.userId, true);
            // When Hiding is 1, the nickname is masked and an empty avatar URL is sent.
            if (Applicate.MyAccount.Hiding == 1)
            {
                meeting.Add("nickname", "*");
                meeting.Add("header", "");
            }
            else
            {
                meeting.Add("nickname", Applicate.MyAccount.nickname);
                meeting.Add("header", headUrl);
            }
            // The email value appends a fixed domain to userId, and IntercaptUserId strips that
            // same suffix to recover the id.
            meeting.Add("email", Applicate.MyAccount.userId + "@example.com");
            string json = JsonConvert.SerializeObject(meeting);
            string script = "name(" + json + ")";
            CWebBrowser.ExecuteScriptAsync(script);
        }

        void RegistBrowserListener(ChromiumWebBrowser cWebBrowser)
        {
            MeetCallEvent callEvent = new MeetCallEvent();
            callEvent.SetCloseListener(delegate (int memLength)
            {
                // Each listener ignores callbacks once the call is closed or while the control is
                // being disposed.
                if (Status != MeetStatus.fromcloseed && !IsDisposed && !Disposing)
                {
                    OnWebClosed(memLength);
                }
            });
            callEvent.SetUserChangeListener(delegate (string tag, string url, string name)
            {
                if (Status != MeetStatus.fromcloseed && !IsDisposed && !Disposing)
                {
                    OnUserChange(tag, url, name);
                }
            });

            callEvent.SetLoadListener(delegate ()
            {
                if (Status != MeetStatus.fromcloseed && !IsDisposed && !Disposing)
                {
                    OnMeetLoaded();
                }
            });
            CefSharpSettings.WcfEnabled = true;
            // Legacy binding exposes jsObj to the page as a global, so the page does not have to
            // bind it first.
            cWebBrowser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            cWebBrowser.JavascriptObjectRepository.Register("jsObj", callEvent, false);
        }

        public void Meet_SizeChanged()
        {
            if (CWebBrowser == null) return;
            Dictionary<string, string> meet = new Dictionary<string, string>();
            // For example, an 800 by 600 control sends {"width":"800px","height":"600px"}.
            meet.Add("width", this.Width.ToString() + "px");
            meet.Add("height", this.Height.ToString() + "px");
            string json = JsonConvert.SerializeObject(meet);
            string script = "changeSize(" + json + ")";
            CWebBrowser.ExecuteScriptAsync(script);
        }

        internal void ShowLoadDialog()
        {
            // Only one indicator exists at a time, so a second call while one is running does
            // nothing.
            if (loding == null)
            {
                loding = new LodingUtils();
                loding.size = new Size(30, 30);
                loding.parent = this;
                loding.BgColor = Color.Transparent;
                loding.start();
            }
        }

        internal void StopLoadDialog()
        {
            if (loding != null)
            {
                loding.stop();
                loding = null;
            }
        }
        string IntercaptUserId(string email, string name)
        {
            if (UIUtils.IsNull(email))
            {
                return name;
            }
            // An avatar URL containing 10001.jpg gives "10001". Without such digits, the domain
            // suffix is removed instead, so an email built by InitMeetParameter gives back the
            // bare userId.
            Match mUr1 = Regex.Match(email, "([0-9]+).jpg");
            if (mUr1.Success && mUr1.Groups.Count > 1)
            {
                return mUr1.Groups[1].ToString();
            }
            return email.Replace("@example.com", "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }

}
