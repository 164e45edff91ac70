/*
 * Tests the mini-program window on the signed-in setup it inherits from MainWindowTests. Shared
 * has the server deliver a share from 20002 and returns its chat bubble, and Click opens
 * FrmWeProgram from that bubble. Page calls the bridge's methods on a pool thread while this
 * thread waits. Results are checked through the scripts the browser records, the local data store,
 * the dialogs answered and the messages peers receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BaseControls;
using Newtonsoft.Json.Linq;
using PBMessage;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View.list;
using WinFrmTalk.WeGame;
using WinFrmTalk.WeGame.model;
using Xunit;
using static WinFrmTalk.Tests.UiTest;
using Label = System.Windows.Forms.Label;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// Mini programs as the program joins them (MainWindowTests: 20001 signed in): shared by 20002
    /// through the server's stand-in for the phone, shown in the CefSharp stand-in, whose page calls
    /// the bridge (skobj) from a thread of its own and whose scripts run are recorded.
    /// </summary>
    public class MiniProgramTests : MainWindowTests
    {
        [Fact]
        public void ASharedMiniProgramOpensFromItsBubbleOnceAndAgainAfterItIsClosed()
        {
            // A fresh id per test keeps apart both the found message and the LocalDataUtils keys,
            // which start with the id.
            string gameId = "g" + Guid.NewGuid().ToString("N");
            EQGameShare bubble = Shared(gameId);
            FrmWeProgram game = Click(bubble);
            // The window opens on the appUrl from the share and keeps the game id.
            Assert.Equal(("http://127.0.0.1:1/jump", gameId), (game.mBrowser.Address, game.OpenGameId));
            Assert.IsType<MenuHandler>(game.mBrowser.MenuHandler);
            Assert.IsType<OpenPageHandler>(game.mBrowser.LifeSpanHandler);

            // A second click on the same bubble opens no new window but shows a tip; forms without
            // tipLabel are passed over by the null check.
            Call(bubble, "OnClickInterceptEvent");
            Until(() => Application.OpenForms.OfType<FrmBase>().Any(f => Field<Label>(f, "tipLabel")?.Text == "小程序已打开"));
            Assert.Same(game, Application.OpenForms.OfType<FrmWeProgram>().Single());
            // the grid: two a row; the same game from it is the window already open
            var grid = new WeGameAdapter();
            // Three items make two rows at two per row; clicking the first control of row 0, the
            // open game, brings back the same window.
            grid.BindData(new List<WeProgramInfo> { game.OpenGameInfo, new WeProgramInfo { id = "g2" }, new WeProgramInfo { id = "g3" } });
            Assert.Equal(2, grid.GetItemCount());
            Raise(((WeGameItem)grid.OnCreateControl(0)).Controls[0], "OnClick", EventArgs.Empty);
            Assert.Same(game, Application.OpenForms.OfType<FrmWeProgram>().Single());

            // Only after the window is disposed does the bubble open a new window for the same id.
            game.Close();
            Until(() => game.IsDisposed);
            FrmWeProgram again = Click(bubble);
            Assert.NotSame(game, again);
            Assert.Equal(gameId, again.OpenGameId);
        }

        [Fact]
        public void ThePageKeepsItsStorageReadsTheUserAndIsAuthorizedOnce()
        {
            string gameId = "g" + Guid.NewGuid().ToString("N");
            FrmWeProgram game = Click(Shared(gameId));
            // skobj is the bridge object registered with the browser, cast so the test can call it
            // as the page would.
            var skobj = (ShareAppInterface)game.mBrowser.JavascriptObjectRepository.Objects["skobj"];

            // Values are stored under the game id plus the key, and read back through a script
            // call that quotes the value.
            Page(() => skobj.setStorageSync("best", 42));
            Page(() => skobj.getStorage("best"));
            Until(() => Scripts(game).Contains("onGetStorage(\"42\")"));
            Assert.Equal("42", LocalDataUtils.GetStringData(gameId + "best"));
            Page(() => skobj.getUserInfo());
            Until(() => Scripts(game).Any(s => s.StartsWith("onUserInfo(") && s.Contains("张三")));

            // asked once: allowed, then granted without asking; another scope refused
            Answering<FrmWeGameAuth>("btnAllow", () => Page(() => skobj.skAuthorize(gameId, "跳一跳", "scope.userInfo")));
            Until(() => Scripts(game).Count(s => s == "onAuthorize('1')") == 1);
            Assert.True(LocalDataUtils.GetBoolData(gameId + "scope.userInfo"));
            Page(() => skobj.skAuthorize(gameId, "跳一跳", "scope.userInfo"));
            Until(() => Scripts(game).Count(s => s == "onAuthorize('1')") == 2);
            Answering<FrmWeGameAuth>("btnRefuse", () => Page(() => skobj.skAuthorize(gameId, "跳一跳", "scope.record")));
            Until(() => Scripts(game).Contains("onAuthorize()"));
            Assert.False(LocalDataUtils.GetBoolData(gameId + "scope.record"));
        }

        [Fact]
        public void ThePageSharesItselfToAFriendAndIsToldItSucceeded()
        {
            Peer("20003");
            string gameId = "g" + Guid.NewGuid().ToString("N");
            FrmWeProgram game = Click(Shared(gameId));
            var skobj = (ShareAppInterface)game.mBrowser.JavascriptObjectRepository.Objects["skobj"];

            Page(() => skobj.shareMessage(gameId, "来比一比", "", "跳一跳", ""));
            FrmFriendSelect picker = Until(() => Applicate.GetWindow<FrmFriendSelect>());
            // The picker allows three friends; the row for 20003 is found by its type name PickRow
            // and its Friend field, read by reflection.
            Assert.Equal(3, picker.max_number);
            Raise(FindAll<Control>(picker).First(c => c.GetType().Name == "PickRow" && ((Friend)c.GetType().GetField("Friend").GetValue(c)).UserId == "20003"), "OnClick", EventArgs.Empty);
            Raise(FindAll<ButtonEx>(picker).First(b => b.Text == "确定"), "OnClick", EventArgs.Empty);

            // The share's content is JSON with the game id, title, app name and app URL;
            // afterwards the page is told of success, and the last local message with 20003 is the
            // share.
            ChatMessage got = PeerGot(m => m.type == (int)kWCMessageType.WeGameShare && m.fromUserId == "20001");
            JObject share = JObject.Parse(got.content);
            Assert.Equal((gameId, "来比一比", "跳一跳", "http://127.0.0.1:1/jump"), ((string)share["gameId"], (string)share["title"], (string)share["appName"], (string)share["appUrl"]));
            Until(() => Scripts(game).Contains("onShareSuccess('转发成功')"));
            Assert.Equal(kWCMessageType.WeGameShare, MessageObjectDao.Instance.GetLastMessage("20003").type);
        }

        // A mini program shared by 20002 from the phone; its bubble in 20002's chat.
        private EQGameShare Shared(string gameId)
        {
            // The chat with 20002 is opened first so its list shows the bubble; the bubble is then
            // found by the id of the last message containing the game id.
            MessageListPanel list = Open("20002");
            Api("20002", "stub/weGame/share", "userId", "20002", "to", "20001", "gameId", gameId, "appName", "跳一跳", "appUrl", "http://127.0.0.1:1/jump");
            MessageObject msg = Until(() => MessageObjectDao.Instance.GetLastMessage("20002") is MessageObject m && m.content.Contains(gameId) ? m : null);
            return (EQGameShare)Until(() => list.GetItemControlById(msg.messageId));
        }

        private static FrmWeProgram Click(EQGameShare bubble)
        {
            Call(bubble, "OnClickInterceptEvent");
            // Returns the first visible, undisposed FrmWeProgram, which may be a window already
            // open.
            return Until(() => Application.OpenForms.OfType<FrmWeProgram>().FirstOrDefault(f => !f.IsDisposed && f.Visible));
        }

        // A call of the page's script: on the browser's own thread, the window's thread running meanwhile.
        private static void Page(Action call)
        {
            // The call runs on a pool thread so this thread can keep serving the window while
            // Until waits; Wait then rethrows, wrapped, any exception from the call.
            Task task = Task.Run(call);
            Until(() => task.IsCompleted);
            task.Wait();
        }

        private static string[] Scripts(FrmWeProgram game)
        {
            // Copied under a lock on the list, giving a snapshot while scripts may still be added.
            lock (game.mBrowser.ExecutedScripts)
            {
                return game.mBrowser.ExecutedScripts.ToArray();
            }
        }

        // Runs action, clicking the button of the modal dialog T it opens.
        private static void Answering<T>(string button, Action action) where T : Form
        {
            // This WinForms timer ticks on this thread's message loop, which keeps running while
            // the modal dialog is shown. Every 50 ms it looks for a visible modal T, clicks the
            // named button once and stops itself. It is disposed after the action returns, even if
            // the action fails.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (dialog != null)
                {
                    timer.Stop();
                    Raise(Field<Control>(dialog, button), "OnMouseClick", Left);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
        }
    }
}
