using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace WinFrmTalk
{
    /// <summary>
    /// 服务器配置: the server addresses and switches. Each field is read from the appSetting of
    /// the same name in App.config (missing keys keep the default below).
    /// </summary>
    public class UrlConfigData
    {
        /// <summary>HTTP API address, ending with '/'; every call is apiUrl + path.</summary>
        public string apiUrl;
        /// <summary>Address the QR sign-in code points the phone at.</summary>
        public string website;
        public string downloadAvatarUrl;
        /// <summary>File upload server address (used by the uploader).</summary>
        public string uploadUrl;
        /// <summary>Map service address (IP location, static map images), ending with '/'.</summary>
        public string mapApiUrl;
        /// <summary>Meeting server (https://host/); empty = meetings are off.</summary>
        public string jitsiServer;
        /// <summary>Chat socket host and port.</summary>
        public string socketHost;
        public int socketPort;
        /// <summary>Seconds after sending within which a message can be recalled (0 = no limit).</summary>
        public int withdrawMsgTime;
        /// <summary>Seconds after a recall within which the text can be edited again (0 = no limit).</summary>
        public int withdrawMsgEditableTime;
        /// <summary>0 = the "add group" item opens the group search.</summary>
        public int isOpenRoomSearch;
        /// <summary>0 = the pay features (and the daily sign-in) are hidden.</summary>
        public int enablePayModule;
        /// <summary>0 = ordinary members may not create groups.</summary>
        public int isCommonCreateGroup = 1;
    }

    public class UrlConfig
    {
        public UrlConfigData data = new UrlConfigData();
    }

    /// <summary>
    /// 应用全局: the signed-in account, the server settings and the program-wide state and helpers.
    /// </summary>
    public static class Applicate
    {
        public static UrlConfig URLDATA = new UrlConfig();
        public static UserInfo MyAccount = new UserInfo();
        public static string Access_Token;

        /// <summary>The configured language ("zh-CN", "zh-HK", "en-US").</summary>
        public static string Language = "zh-CN";
        /// <summary>Map/cloud key; empty turns the location features off.</summary>
        public static string BAIDU_API_KEY;
        /// <summary>End-to-end (asymmetric) encryption of secret chats is enabled.</summary>
        public static bool ENABLE_ASY_ENCRYPT;

        /// <summary>The embedded browser can run here; set by the start once the browser is set up.</summary>
        public static bool BrowserEnabel;
        /// <summary>Private (hidden) chats are shown; set by the search when PrivatChatPwd is typed.</summary>
        public static bool IsopenPrive;
        /// <summary>A live room is open; set by the live windows.</summary>
        public static bool isliveopen;
        /// <summary>Time (s) the last live room closed; set by the live window on close.</summary>
        public static int ColseLiveTime;
        /// <summary>Meeting now joined ("" = none); set by FrmMeetMain.</summary>
        public static string MeetId = "";
        /// <summary>Id of the contact whose data was just changed (or "user_label"); set by the label views.</summary>
        public static string UpdateUserId;
        /// <summary>Jid of the chat now shown; set by the chat panel when it opens or leaves a chat.</summary>
        public static string OpenChatJid;
        /// <summary>A window that uses the camera or microphone (recorder, camera); it sets and clears this itself.</summary>
        public static Form RecordView;
        /// <summary>Ids of encrypted-file messages whose password has been entered.</summary>
        public static readonly HashSet<string> Filepwds = new HashSet<string>();

        public static readonly Font myFont = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
        // Theme button colours (fill, hover, frame) and the colour of one's own chat bubbles.
        public static readonly Color BackColor = Color.FromArgb(49, 201, 49);
        public static readonly Color EnterColor = Color.FromArgb(26, 173, 25);
        public static readonly Color FrameColor = Color.FromArgb(49, 201, 49);
        public static readonly Color BubbColor = Color.FromArgb(149, 236, 105);

        private static SynchronizationContext mainContext;

        static Applicate()
        {
            var settings = ConfigurationManager.AppSettings;
            foreach (var field in typeof(UrlConfigData).GetFields())
            {
                string value = settings[field.Name];
                if (!string.IsNullOrEmpty(value))
                {
                    field.SetValue(URLDATA.data, Convert.ChangeType(value, field.FieldType));
                }
            }
            Language = settings["language"] ?? Language;
            BAIDU_API_KEY = settings["baiduApiKey"];
            ENABLE_ASY_ENCRYPT = string.Equals(settings["enableAsyEncrypt"], "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>"en", "zh", ...: the language part of the configured language.</summary>
        public static string LANGUAGE_TAG => Language.Split('-')[0].ToLowerInvariant();

        /// <summary>Texts are translated: a translation file for the configured language was found.</summary>
        public static bool ENABLE_MULTI_LANGUAGE => LanguageXmlUtils.HasTranslation;

        /// <summary>Meetings are available when a meeting server is configured.</summary>
        public static bool IsMeet => !UIUtils.IsNull(URLDATA.data.jitsiServer);

        public static bool IsWin7System
        {
            get
            {
                var os = Environment.OSVersion;
                return os.Platform == PlatformID.Win32NT && os.Version.Major == 6 && os.Version.Minor == 1;
            }
        }

        /// <summary>Local-data key under which the sign-out time of this account is kept.</summary>
        public static string QUIT_TIME => "QUIT_TIME_" + MyAccount?.userId;

        /// <summary>
        /// The UI thread's context. The start sets it; otherwise the first UI-thread context seen
        /// by HttpUtils is kept. With none, Send and Post run the callback directly.
        /// </summary>
        public static SynchronizationContext SyncMainContext
        {
            get { return mainContext ?? new SynchronizationContext(); }
            set { mainContext = value; }
        }

        internal static SynchronizationContext MainContextOrNull => mainContext;

        internal static void CaptureMainContext()
        {
            if (mainContext == null && SynchronizationContext.Current is WindowsFormsSynchronizationContext)
            {
                mainContext = SynchronizationContext.Current;
            }
        }

        /// <summary>The open window of type T, or null.</summary>
        public static T GetWindow<T>() where T : Form
        {
            return GetWindows<T>().FirstOrDefault();
        }

        public static List<T> GetWindows<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Where(f => !f.IsDisposed).ToList();
        }

        /// <summary>Shows the window again: restored if minimized, brought to the front and activated.</summary>
        public static void FormShow(Form form)
        {
            if (form == null || form.IsDisposed)
            {
                return;
            }
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.BringToFront();
            form.Activate();
        }

        /// <summary>
        /// True while a meeting, a live room or a camera/microphone window is open; that view is
        /// then brought forward and a tip says to end it first. Callers start nothing that needs
        /// the devices while this is true. sender: the control asking (the tip shows on its form).
        /// </summary>
        public static bool IsOpenRecordView(object sender = null)
        {
            bool recording = RecordView != null && !RecordView.IsDisposed;
            if (!recording && UIUtils.IsNull(MeetId) && !isliveopen)
            {
                return false;
            }
            if (recording)
            {
                FormShow(RecordView);
            }
            string tip = LanguageXmlUtils.GetValue("please_end_the_current_meeting", "请先结束当前正在进行的会议");
            if ((sender as Control)?.FindForm() is FrmBase frm)
            {
                frm.ShowTip(tip, true);
            }
            else
            {
                HttpUtils.Instance.ShowTip(tip, true);
            }
            return true;
        }

        /// <summary>True when the server forbids ordinary members to create groups.</summary>
        public static bool DisabelCreateRoom()
        {
            return URLDATA.data.isCommonCreateGroup == 0;
        }

        /// <summary>Is the chat with this jid the one now shown?</summary>
        public static bool IsChatFriend(string jid)
        {
            return !UIUtils.IsNull(jid) && jid == OpenChatJid;
        }

        /// <summary>Jid of the chat now shown, or null.</summary>
        public static string ActivateChat()
        {
            return OpenChatJid;
        }

        /// <summary>MD5 (hex) of the API address: tells the scanning phone which server the code is for.</summary>
        public static string ApiHash()
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(URLDATA.data.apiUrl ?? ""));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }
    }
}
