using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace WinFrmTalk
{
    /// <summary>The program itself: Main opens the sign-in window, which opens FrmMain.</summary>
    static class Program
    {
        /// <summary>
        /// True once the program is really running (set by Main); false in the designer and in
        /// tests, where controls skip their start-up work (devices, browser, requests).
        /// </summary>
        public static bool IsRuning;

        /// <summary>
        /// The message loop runs until the sign-in window closes without signing in, or FrmMain
        /// closes. The settings (Applicate.URLDATA) come from the App.config beside the program.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (s, e) => LogUtils.Error("ui: " + e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => LogUtils.Error("unhandled: " + e.ExceptionObject);
            var context = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(context);
            Applicate.SyncMainContext = context;
            IsRuning = true;
            // the embedded browser (its stand-in, stubs/lib/CefSharp) needs no set-up here
            Applicate.BrowserEnabel = true;
            LogUtils.Log("server: " + Applicate.URLDATA.data.apiUrl + ", socket: " + Applicate.URLDATA.data.socketHost + ":" + Applicate.URLDATA.data.socketPort);
            new FrmLogin().Show();
            Application.Run();
        }
    }

    //json房间共享
    public class JsonRoomShare
    {
        //房间列表
        public List<RoomShare> data { get; set; }
        /// <summary>
        /// Starting with an empty list lets callers add or enumerate rooms without a null check.
        /// </summary>
        public JsonRoomShare()
        {
            data = new List<RoomShare>();
        }
    }
    //验证用户对象，些类用于再房间的验证用户申请操作
    public class RoomVerify
    {
         //从服务器端发过申来的信息组装而成
        public string userIds{ get; set; }
        //从服务器端发过申来的信息组装而成
        public string userNames { get; set; }
        //服务器端发过申来的信息组装而成
        public int isInvite { get; set; }
        //服务器端发过申来的信息组装而成
        public string reason { get; set; }
        //邀请者ids
        public string[] InviteIds { get; set; }
        //邀请者姓名
        public string[] InviteNames { get; set; }

        //求出邀请者
        public int Count
        {
            // Reads 0 until DecodeList has filled InviteIds, so it is usable before decoding.
            get {
                //数组不存则返回0
                if (InviteIds != null)
                {
                    return InviteIds.Length;
                }
                else { 
                    return 0; 
                }
            }
        }
        /// <summary>
        /// 把字符串切分为数组
        /// </summary>
        internal void DecodeList()
        {
            // Splits only when userIds has content; both strings use the same comma rule, so entry
            // i of each array pairs up when their counts match.
            if (!UIUtils.IsNull(userIds)) {
                InviteIds = userIds.Split(',');
                InviteNames = userNames.Split(',');
            }
        }
    }
}
