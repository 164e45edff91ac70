using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ImServer;
using Newtonsoft.Json.Linq;
using WinFrmTalk.Controls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.socket;
using Xunit;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The QR sign-in against the server replacement started here, with the panel made as the
    /// sign-in window makes it, on this thread's message loop (needs a display: run under Xvfb).
    /// </summary>
    public class StartTests : IDisposable
    {
        private readonly Server server;
        private readonly int socketPort = TestPorts.Free();
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;

        public StartTests()
        {
            server = Server.Start(TestPorts.Free(), socketPort, AppDataConst.API_KEY, "users.json");
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Applicate.SyncMainContext = ui;
            Applicate.URLDATA.data.apiUrl = server.BaseUrl;
            Applicate.URLDATA.data.website = server.BaseUrl + "stub/scan";
            Applicate.URLDATA.data.mapApiUrl = server.BaseUrl + "stub/map/";
        }

        public void Dispose()
        {
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
            server.Stop();
        }

        [Fact]
        public void TheQrPanelSignsInAsTheUserWhoConfirmsTheCode()
        {
            UserInfo user = SignIn(null);
            Assert.Equal("20001", user.userId);
            Assert.Equal("张三", user.nickname);
            Assert.Null(user.authKey);
            Assert.False(string.IsNullOrEmpty(user.access_token));
            // the map stand-in answers as the service fails: the fallback position was sent
            Assert.Equal(39.91400146484375, LocationHelper.Instance.Latitude);
        }

        [Fact]
        public void ANewDeviceSignsInOnceTheSignedInClientApprovesIt()
        {
            // 20001 is signed in elsewhere, so this computer is a new device that client must approve
            string token = server.Store.NewToken("20001"), authKey = null;
            var other = new SocketCore();
            other.MessageReceived += m => authKey = m.type == (int)kWCMessageType.DeviceAuth ? m.content : authKey;
            other.Start("127.0.0.1", socketPort, "20001", token);
            try
            {
                for (var clock = Stopwatch.StartNew(); other.State != SocketConnectionState.Authenticated; Thread.Sleep(50))
                {
                    Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "the other client did not sign in");
                }
                bool approved = false;
                UserInfo user = SignIn(() =>
                {
                    if (authKey != null && !approved)
                    {
                        approved = Call("user/affirmDeviceAuth?access_token=" + token + "&authKey=" + authKey) == 1;
                    }
                });
                Assert.True(approved);
                Assert.Equal("20001", user.userId);
                Assert.False(string.IsNullOrEmpty(user.access_token));
            }
            finally
            {
                other.Stop();
            }
        }

        /// <summary>
        /// Shows a QR panel, has the stand-in phone confirm its code as 20001 and pumps the message
        /// loop until SuccessAction (at most 30 s); onTick runs on every turn.
        /// </summary>
        private UserInfo SignIn(Action onTick)
        {
            UserInfo signedIn = null;
            using (var host = new Form())
            {
                LocationHelper.Instance.Init("");
                host.Controls.Add(new USEEqCodeLogin { SuccessAction = user => signedIn = user });
                host.Show();
                bool scanned = false;
                var clock = Stopwatch.StartNew();
                for (long nextScan = 0; signedIn == null && clock.Elapsed < TimeSpan.FromSeconds(30); Thread.Sleep(50))
                {
                    Application.DoEvents();
                    // the phone confirms the newest waiting code, once the panel has one
                    if (!scanned && clock.ElapsedMilliseconds >= nextScan)
                    {
                        nextScan += 300;
                        scanned = Call("stub/scan?userId=20001") == 1;
                    }
                    onTick?.Invoke();
                }
            }
            Assert.NotNull(signedIn);
            return signedIn;
        }

        private int Call(string pathAndQuery)
        {
            return JObject.Parse(new WebClient().DownloadString(server.BaseUrl + pathAndQuery)).Value<int>("resultCode");
        }
    }
}
