using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BaseControls;
using ImServer;
using Newtonsoft.Json.Linq;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Deskpan;
using WinFrmTalk.Meeting;
using WinFrmTalk.View;
using Xunit;
using static WinFrmTalk.Tests.UiTest;
using Label = System.Windows.Forms.Label;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The main window's left menu as FrmMain hosts it (MainWindowTests: 20001 signed in), with the
    /// pay module on as the program's App.config has it.
    /// </summary>
    public class LeftMenuTests : MainWindowTests
    {
        static LeftMenuTests()
        {
            Applicate.URLDATA.data.enablePayModule = 1;
        }

        [Fact]
        public void TheItemsOpenTheSettingsTheMeetingsAndThePersonalStorage()
        {
            LeftLayout_List menu = OpenMenu();
            Click(menu, "lblSetting");
            FrmSet set = Until(Window<FrmSet>);
            Assert.False(menu.Visible);
            Assert.Equal(main.Location.X + (main.Width - set.Width) / 2, set.Location.X);

            foreach (var item in new[] { ("lblVideoMeeting", MeetType.video), ("lblAudioMeeting", MeetType.voice) })
            {
                MeetType? opened = null;
                // the meeting window is modal: it is read and closed from within its own loop
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        FrmCreateMeet create = Window<FrmCreateMeet>();
                        if (create != null)
                        {
                            timer.Stop();
                            opened = create.meetType;
                            create.Close();
                        }
                    };
                    timer.Start();
                    Click(OpenMenu(), item.Item1);
                }
                Assert.Equal(item.Item2, opened);
            }

            Click(OpenMenu(), "lblDeskpan");
            FrmDeskpan disk = Until(Window<FrmDeskpan>);
            Assert.Equal("20001", disk.UserId);
            Click(OpenMenu(), "lblDeskpan");
            Pump();
            Assert.Single(Application.OpenForms.OfType<FrmDeskpan>());
        }

        [Fact]
        public void TheDailySignInSignsTodayAndTheRedDotGoes()
        {
            LeftLayout_List menu = OpenMenu();
            Until(() => Field<Label>(menu, "lblSignIn").Controls.ContainsKey("redPoint"));
            Click(menu, "lblSignIn");
            FrmSignIn frm = Until(Window<FrmSignIn>);
            Until(() => frm.SignInList != null);
            Assert.Equal(0, frm.TodayIndex);
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0 }, frm.SignInList.ToArray());

            Raise(Field<ButtonEx>(frm, "btnSignIn"), "OnClick", EventArgs.Empty);
            Until(() => main.IsSignIn);
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0 }, frm.SignInList.ToArray());
            Assert.Equal(1L, (long)Api("20001", "sign/sign/query/map")[DateTime.Now.ToString("yyyy-MM-dd")]);
            menu = OpenMenu();
            Until(() => !Field<Label>(menu, "lblSignIn").Controls.ContainsKey("redPoint"));
        }

        [Fact]
        public void TheRoundOfSevenDaysFollowsTheUnbrokenRunOfSignedDays()
        {
            DateTime today = DateTime.Now.Date;
            // signed today already: the window starts signed and the menu shows no dot
            for (int i = 8; i >= 0; i--)
            {
                server.Store.SignIn("20001", today.AddDays(-i));
            }
            LeftLayout_List menu = OpenMenu();
            Until(() => main.IsSignIn);
            Click(menu, "lblSignIn");
            FrmSignIn frm = Until(Window<FrmSignIn>);
            // nine days: the first round of seven is over, the second started yesterday
            Until(() => frm.SignInList != null);
            Assert.Equal(1, frm.TodayIndex);
            Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0 }, frm.SignInList.ToArray());
            Assert.Equal(100601, (int)ApiReply("20001", "sign/sign/add")["resultCode"]);

            // a run broken before yesterday has no round
            server.Store.SignIn("20002", today.AddDays(-2));
            Assert.Empty(Api("20002", "sign/sign/query/map"));
            // yesterday keeps the run going today
            server.Store.SignIn("20002", today.AddDays(-1));
            Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0 }, Api("20002", "sign/sign/query/map").Children<JProperty>().Select(p => (int)p.Value));
        }

        private LeftLayout_List OpenMenu()
        {
            Label button = FindAll<Label>(main).Single(l => l.Text == "≡");
            Raise(button, "OnMouseClick", Left);
            LeftLayout_List menu = Find<LeftLayout_List>(main);
            Assert.True(menu.Visible);
            Pump();
            return menu;
        }

        private static void Click(LeftLayout_List menu, string label)
        {
            Raise(Field<Label>(menu, label), "OnMouseClick", Left);
        }
    }

    /// <summary>
    /// Signing out from the menu of the program itself, run as its own process on a display of its
    /// own against the server replacement on the addresses of its config, and driven by clicks
    /// (needs Xvfb and xdotool).
    /// </summary>
    public class SignOutTests : IDisposable
    {
        private readonly string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinFrmTalk.exe");
        private readonly string home = Path.Combine(Path.GetTempPath(), "signout-" + Guid.NewGuid().ToString("N"));
        private readonly Server server;
        // a display of its own, so that no window of the other tests is clicked
        private readonly Process xvfb;
        private static string display;

        public SignOutTests()
        {
            int n = 150;
            while (File.Exists("/tmp/.X" + n + "-lock"))
            {
                n++;
            }
            display = ":" + n;
            xvfb = Process.Start(new ProcessStartInfo("Xvfb", display + " -screen 0 1280x1024x24 -nolisten tcp") { UseShellExecute = false });
            Until(() => File.Exists("/tmp/.X11-unix/X" + n));
            Dictionary<string, string> config = XDocument.Load(exe + ".config").Descendants("add")
                .ToDictionary(a => (string)a.Attribute("key"), a => (string)a.Attribute("value"));
            server = Server.Start(new Uri(config["apiUrl"]).Port, int.Parse(config["socketPort"]), "winfrmtalk-local", "users.json");
        }

        public void Dispose()
        {
            Process.Start("pkill", "-f " + exe).WaitForExit();
            Thread.Sleep(500);
            server.Stop();
            // asked to end (not killed), it takes its lock file with it
            Process.Start("kill", xvfb.Id.ToString()).WaitForExit();
            xvfb.WaitForExit();
            Directory.Delete(home, true);
        }

        [Fact]
        public void SigningOutSavesTheQuitTimeClosesTheSocketAndRestartsToTheQrSignIn()
        {
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["DISPLAY"] = display;
            Process program = Process.Start(start);
            Scan("20001", "");
            Until(() => server.Socket.IsOnline("20001"));
            XClick("≡", "退出登录");
            XClick("退出登录", "确定");
            XClick("确定", null);

            Assert.True(program.WaitForExit(60000));
            Assert.False(server.Socket.IsOnline("20001"));
            string localData = File.ReadAllText(Directory.GetFiles(home, "localdata.json", SearchOption.AllDirectories).Single());
            Assert.Contains("QUIT_TIME_20001", localData);
            // the program started again shows a new QR code, which signs in once more
            Scan("20001", "&confirm=0");
        }

        private void Scan(string userId, string more)
        {
            using (var web = new WebClient())
            {
                Until(() => (int)JObject.Parse(web.DownloadString(server.BaseUrl + "stub/scan?userId=" + userId + more))["resultCode"] == 1);
            }
        }

        // Left clicks on the program's visible control (each is a window of its own) with that text
        // until one with the text next shows (next null: until the control is gone).
        private static void XClick(string text, string next)
        {
            Until(() =>
            {
                string window = XWindow(text);
                if (window != null)
                {
                    XDoTool("mousemove --window " + window + " 5 5 click 1");
                    Thread.Sleep(500);
                }
                return next != null ? XWindow(next) != null : window != null && XWindow(text) == null;
            });
        }

        // xdotool's search does not match such names, so each window's name is read.
        private static string XWindow(string text)
        {
            return XDoTool("search --onlyvisible --name .").Split('\n').FirstOrDefault(w => w != "" && XDoTool("getwindowname " + w) == text);
        }

        private static string XDoTool(string args)
        {
            var run = new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true };
            run.EnvironmentVariables["DISPLAY"] = display;
            using (Process p = Process.Start(run))
            {
                string output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return output;
            }
        }

        private static void Until(Func<bool> condition)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(40);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(200);
            }
        }
    }
}
