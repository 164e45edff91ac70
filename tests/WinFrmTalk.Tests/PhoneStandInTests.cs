/*
 * Drives the signed-in main window with messages posted to the server's phone endpoint, and checks
 * how the program shows and handles each one: a burn-after-reading picture, a merged chat record
 * and a password-protected file. The second class checks jobs that rest on seeded data: room1's
 * read receipts and following the official account. Each test creates its input over HTTP, then
 * clicks the resulting bubble or control through its private handlers. It then waits for the
 * window, the local database or the server's store to reflect the change. Phone builds the query
 * string and fails the test on any reply that is not a success.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Help;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;
using WinFrmTalk.View.list;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// What only the phone sends, as the program receives it (MainWindowTests: 20001 signed in):
    /// burn-after-reading messages, a merged chat record and a password file, from the server's
    /// stand-in for the phone (stub/phone/send).
    /// </summary>
    public class PhoneStandInTests : MainWindowTests
    {
        [Fact]
        public void ABurnAfterReadingPictureGoesOnceSeenAndItsSenderIsTold()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            string path = Path.Combine(TempDir(), "burn.png");
            using (var image = new System.Drawing.Bitmap(30, 20))
            {
                image.Save(path);
            }
            JObject sent = Phone(path, "to", "20001", "kind", "image", "isReadDel", "1");
            // The picture's content is a URL. Its path, unescaped and stripped of its leading
            // slash, is the name under which the server store holds the file, so the same name can
            // later be checked for deletion.
            string picture = (string)sent["messageId"], served = Uri.UnescapeDataString(new Uri((string)sent["content"]).AbsolutePath.TrimStart('/'));
            Assert.NotNull(server.Store.FindFile(served));
            // Clicking the bubble opens the image viewer for this exact message id.
            Call(Until(() => list.GetItemControlById(picture)), "OnClickInterceptEvent");
            Assert.Equal(picture, Until(Window<FrmLookImage2>).MessageId);
            // Viewing sends the sender an IsRead message whose content is the picture's message
            // id.
            PeerGot(m => m.type == (int)kWCMessageType.IsRead && m.content == picture);
            // Once the picture has been seen, both its bubble and its file on the server go away.
            Until(() => list.GetItemControlById(picture) == null && server.Store.FindFile(served) == null);
        }

        [Fact]
        public void AMergedRecordOpensWithItsMessages()
        {
            // Two texts reach room1: one from 20003, then one from 20002, which is Phone's default
            // sender. The history record below bundles the last two messages of room1.
            Phone(null, "userId", "20003", "to", "room1", "kind", "text", "text", "第一句");
            Phone(null, "to", "room1", "kind", "text", "text", "第二句");
            MessageListPanel list = Open("20002");
            string record = (string)Phone(null, "to", "20001", "kind", "history", "chat", "room1", "count", "2")["messageId"];
            Call(Until(() => list.GetItemControlById(record)), "OnClickInterceptEvent");
            FrmHistoryRecord window = Until(Window<FrmHistoryRecord>);
            // The title is built from the room's seeded name, and the window keeps the record's
            // message id.
            Assert.Equal(("测试群的聊天记录", record), (window.TitleText, window.MsgId));
            var adapter = Field<HistotyChatAdapter>(window, "adapter");
            // Each bundled message is rendered as "name: content", oldest first, so sender names
            // come from the seed rather than from the ids.
            Assert.Equal(new[] { "王五: 第一句", "李四: 第二句" }, Enumerable.Range(0, adapter.GetItemCount()).Select(i => adapter.GetMessageObject(i)).Select(m => m.fromUserName + ": " + m.content));
        }

        [Fact]
        public void APasswordFileIsRefusedAWrongPasswordAndDownloadsWithItsOwn()
        {
            // The Guid gives a fresh file name, so a file left at the download path by an earlier
            // run cannot satisfy the existence check below.
            string path = Path.Combine(TempDir(), "report-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, "secret report");
            MessageListPanel list = Open("20002");
            string id = (string)Phone(path, "to", "20001", "kind", "file", "password", "1234")["messageId"];
            EQBaseControl bubble = Until(() => list.GetItemControlById(id));
            string refused = null;
            // The password dialog is modal, so the click below blocks. This WinForms timer ticks
            // inside the dialog's message loop and answers the dialog, first with a wrong password
            // and then with the right one.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                FrmOpenPwdFile dialog = Application.OpenForms.OfType<FrmOpenPwdFile>().FirstOrDefault(f => f.Visible && f.Modal);
                if (dialog != null)
                {
                    var box = Field<TextBox>(dialog, "txtPwd");
                    box.Text = "9999";
                    Call(dialog, "Confirm");
                    // If the dialog is still visible after the wrong password, its DialogResult is
                    // recorded and expected to be None. If it closed, "closed" is recorded and the
                    // assertion fails.
                    refused = dialog.Visible ? dialog.DialogResult.ToString() : "closed";
                    box.Text = "1234";
                    Call(dialog, "Confirm");
                    timer.Stop();
                }
            };
            timer.Start();
            // no desktop opener here: the downloaded file opens nowhere
            string paths = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", "");
            try
            {
                // This returns only once the modal dialog has closed, so refused is already set
                // when it is asserted.
                Call(bubble, "OnClickInterceptEvent");
                timer.Dispose();
                Assert.Equal("None", refused);
                string local = ChatClick.GetFilePath(bubble.messageObject);
                // The download must hold the uploaded text, and the main window's tip label must
                // begin with 数据错误. Both checks are null-safe because the label may not exist yet.
                Until(() => File.Exists(local) && File.ReadAllText(local) == "secret report" && Field<Label>(main, "tipLabel")?.Text?.StartsWith("数据错误") == true);
                File.Delete(local);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", paths);
            }
        }

        // A message the phone sends as userId (20002 unless given), with the file at upload when
        // given; returns it as the server replied.
        private JObject Phone(string upload, params string[] pairs)
        {
            // userId=20002 is prepended unless "userId" appears anywhere in pairs. Contains checks
            // values as well as keys.
            var query = new StringBuilder(pairs.Contains("userId") ? "" : "userId=20002");
            // Pairs are read two at a time, and an odd trailing element is ignored. Only the
            // values are URL-escaped.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                query.Append(query.Length > 0 ? "&" : "").Append(pairs[i]).Append('=').Append(Uri.EscapeDataString(pairs[i + 1]));
            }
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                string url = server.BaseUrl + "stub/phone/send?" + query;
                // With an upload, the file is posted through UploadFile and the reply bytes are
                // decoded as UTF-8. Without one, a plain GET is sent.
                JObject reply = JObject.Parse(upload == null ? web.DownloadString(url) : Encoding.UTF8.GetString(web.UploadFile(url, upload)));
                // resultCode 1 is the only accepted reply, and only its data object is returned.
                Assert.Equal(1, (int)reply["resultCode"]);
                return (JObject)reply["data"];
            }
        }
    }

    /// <summary>
    /// Jobs that rest on the seed (MainWindowTests: 20001 signed in): 测试群's read state and the
    /// official account.
    /// </summary>
    public class SeededJobsTests : MainWindowTests
    {
        [Fact]
        public void AGroupMessageShowsItsReadersOnceTheRoomListTellsTheRoomShowsThem()
        {
            bool loaded = false;
            using (var login = new FrmLogin())
            {
                // The login form's contact load takes room1's read setting from the server. Its
                // completion callback sets loaded, and the form is unregistered from Messenger
                // before it is disposed.
                Call(login, "LoadContacts", (Action)(() => loaded = true));
                Until(() => loaded);
                Messenger.Default.Unregister(login);
            }
            Assert.Equal(1, FriendDao.Instance.GetByUserId("room1").ShowRead);
            // the contacts load before the main window's recent list in the program
            Find<RecentListLayout>(main).LoadData();
            Peer("20002");
            MessageListPanel list = Open("room1");
            var box = Find<BaseControls.ChatxTextBox>(panel);
            box.Text = "请读一下";
            // The sent message is found as room1's last stored message with this content, and its
            // id then locates the bubble and the peer's copy.
            box.SendContent();
            MessageObject sent = Until(() => MessageObjectDao.Instance.GetLastMessage("room1") is MessageObject m && m.content == "请读一下" ? m : null);
            EQBaseControl bubble = Until(() => list.GetItemControlById(sent.messageId));
            PeerGot(m => m.messageHead.messageId == sent.messageId);
            PeerSend("20002", "room1", kWCMessageType.IsRead, sent.messageId);
            // After 20002 sends an IsRead for the message, the bubble's counter reads 已读(1).
            Until(() => Field<Label>(bubble, "tv_read").Text == "已读(1)");

            // Clicking the read state opens the readers window, which must list 李四, the name of
            // 20002.
            Call(bubble, "ReadStateMouseClick", null, Left);
            FrmReadedList readers = Until(Window<FrmReadedList>);
            Until(() => FindAll<Label>(readers).Any(l => l.Text == "李四"));
        }

        [Fact]
        public void TheOfficialAccountIsFoundByItsSearchAndFollowedAtOnce()
        {
            // The plain user search finds nothing for this keyword, so the account below can only
            // come from the official-account window's own search.
            Assert.Empty((JArray)Api("20001", "user/search", "keyword", "公众号"));
            var search = new FrmOfficialAccount { Keyword = "公众号" };
            search.Show();
            search.StartSearch();
            // Result rows are panels tagged with the Friend they show.
            Panel row = Until(() => FindAll<Panel>(search).FirstOrDefault(p => p.Tag is Friend));
            Assert.Equal(("20005", "测试公众号"), (((Friend)row.Tag).UserId, ((Friend)row.Tag).NickName));
            Raise(row, "OnClick", EventArgs.Empty);
            FrmMemberBasic card = Until(Window<FrmMemberBasic>);
            // The card is ready once its fourth button is tagged "addfriend". Its first button is
            // hidden.
            Until(() => (string)Field<Control>(card, "ImgBtn4").Tag == "addfriend");
            Assert.False(Field<Control>(card, "ImgBtn1").Visible);
            Call(card, "OnMouseClickAddFriend");
            // Following takes effect without a request: the local record gets status 2 and user
            // type 2.
            Until(() => FriendDao.Instance.GetByUserId("20005") is Friend f && f.Status == 2 && f.UserType == 2);
        }
    }
}
