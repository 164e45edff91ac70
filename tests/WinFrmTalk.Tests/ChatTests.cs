/*
 * Drives the real main window, signed in through ChatMessageManager, against an in-process Server
 * that also serves uploads and relays chat between sockets. The constructor installs a Windows
 * Forms synchronization context, points URLDATA at the server and waits until the IM connection is
 * authenticated, and only then builds FrmMain. Tests open a chat through the recent list, act
 * through the panel's own controls or through peer SocketCore clients, and wait for asynchronous
 * results with Until. Peers record what they receive into one shared list under a lock. Dispose
 * stops the IM connection and the peers before the window and server, then restores the contexts
 * it replaced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using BaseControls;
using ImServer;
using PBMessage;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Dictionarys;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;
using WinFrmTalk.View;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The chat as the program joins it: the main window signed in as 20001 against the server
    /// replacement started here, a chat opened from its recent list into ShowMsgPanel, and plain
    /// SocketCore clients as 20002 and 20003 (needs a display: run under Xvfb).
    /// </summary>
    public class ChatTests : IDisposable
    {
        private readonly Server server;
        /// <summary>
        /// Kept as a field because both the server and every peer client need the same socket port.
        /// </summary>
        private readonly int socketPort = TestPorts.Free();
        /// <summary>
        /// Captured so Dispose can put back both the thread's context and the program's main
        /// context for later tests.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        private readonly FrmMain main;
        private readonly ShowMsgPanel panel;
        private readonly Dictionary<string, SocketCore> peers = new Dictionary<string, SocketCore>();
        /// <summary>
        /// Filled by MessageReceived handlers that can run off the UI thread, so every access takes
        /// a lock on the list itself.
        /// </summary>
        private readonly List<ChatMessage> peerReceived = new List<ChatMessage>();

        public ChatTests()
        {
            // the DAOs remember their tables for the whole run: use the data folder (and account) DaoTests made
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            // The first port is not kept; the client learns the HTTP address from server.BaseUrl.
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            // The program posts UI work to Applicate.SyncMainContext, so it must be the same
            // context this thread pumps.
            Applicate.SyncMainContext = ui;
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            // A token issued by the server's own store, so the login the manager performs is
            // accepted.
            Applicate.Access_Token = server.Store.NewToken("20001");
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            // FrmMain is built only after authentication, so the window starts with a live
            // connection.
            Until(ChatMessageManager.IsAuthenticated);
            main = new FrmMain();
            main.Show();
            // The one chat panel of the window, shared by every test.
            panel = Find<ShowMsgPanel>(main);
        }

        public void Dispose()
        {
            ChatMessageManager.ApplicationExit();
            foreach (SocketCore peer in peers.Values)
            {
                peer.Stop();
            }
            // The window's Messenger registrations are removed before it is disposed.
            Messenger.Default.Unregister(main);
            main.Dispose();
            // Cleared so the next test does not start with this test's chat still counted as open.
            Applicate.OpenChatJid = null;
            server.Stop();
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
        }

        [Fact]
        public void AChatOpensWithItsNewestPageAndOlderPagesComeFromTheStoreThenTheServer()
        {
            // the server holds 45 messages of 20003; this computer kept only 21..45 and a roaming task for the gap
            const string jid = "20003";
            // The data folder is shared by the whole run, so earlier rows and roaming tasks of
            // 20003 are removed first.
            MessageObjectDao.Instance.DeleteMessageTable(jid);
            MsgRoamTaskDao.Instance.DeleteTaskAll(jid);
            double start = TimeUtils.CurrentTimeDouble() - 1000;
            // Expected paging: the first open shows the newest 20 (26..45); the first "show more"
            // reaches 40 rows from 第6条, taking 21..25 from the store and 6..20 through the roaming
            // task; the second reaches all 45 and leaves no task.
            for (int i = 1; i <= 45; i++)
            {
                // The recorded message carries the seqNo the server gave it; local rows reuse it
                // so they line up with the task's seqNo range.
                ChatMessage m = server.Store.Record(new ChatMessage
                {
                    messageHead = new MessageHead { from = "20003/pc", to = "20001", messageId = "h" + i, chatType = 1 },
                    fromUserId = jid, fromUserName = "王五", toUserId = "20001",
                    timeSend = (long)((start + i) * 1000), type = (int)kWCMessageType.Text, content = "第" + i + "条"
                }, "20001", false);
                if (i > 20)
                {
                    new MessageObject { messageId = "h" + i, type = kWCMessageType.Text, content = m.content, timeSend = start + i, fromUserId = jid, FromId = jid, toUserId = "20001", ToId = "20001", seqNo = m.seqNo, isSend = 1, isRead = 1 }.InsertData();
                }
            }
            // The gap to fetch from the server: seqNo 0 up to 21, the messages this computer never
            // stored.
            MsgRoamTaskDao.Instance.CreateTask(jid, new MsgRoamTask { taskId = TimeUtils.CurrentTimeMillis(), userId = jid, startSeqNo = 0, endSeqNo = 21 });

            MessageListPanel list = Open(jid);
            Assert.Equal(20, Rows(list).Count);
            Assert.Equal("第26条", list.GetFristMessage().content);
            Assert.True(list.ExistMoreMessage());

            ShowMore(list, 40);
            Assert.Equal("第6条", list.GetFristMessage().content);
            Assert.True(list.ExistMoreMessage());
            ShowMore(list, 45);
            Assert.Equal("第1条", list.GetFristMessage().content);
            Assert.False(list.ExistMoreMessage());
            Assert.Equal(Enumerable.Range(1, 45).Select(i => "第" + i + "条"), Rows(list).Select(m => m.content));
            Assert.Null(MsgRoamTaskDao.Instance.QueryLastTask(jid));
        }

        [Fact]
        public void TextWithAnEmojiIsShownSendingAndArrivesAsTyped()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            // The emoji chosen by its sort key; the sent text carries it as its name in brackets.
            string emoji = RtfEmojiDictionary.Instance.GetEmojiNameBySort("01");
            var box = Find<ChatxTextBox>(panel);
            box.AppendText("你好");
            Find<ChatxToolsLayout>(panel).ExpressionAction(ExpressionType.Emoji, emoji);
            box.SendContent();

            // The bubble is read right after sending, before the server acknowledges it; isSend
            // turns 1 only later.
            MessageObject shown = list.GetLastMessage();
            Assert.Equal("你好[" + emoji + "]", shown.content);
            Assert.IsType<EQTextControl>(list.GetItemControlById(shown.messageId));
            ChatMessage got = PeerGot(shown.messageId);
            Assert.Equal("你好[" + emoji + "]", got.content);
            Until(() => shown.isSend == 1);
            // The stored row must also be marked sent, not only the object in the list.
            Assert.Equal(1, MessageObjectDao.Instance.GetLastMessage("20002").isSend);
        }

        [Fact]
        public void BackspaceTakesAMentionWholeAndAnAddressByOneCharacter()
        {
            Open("20002");
            var box = Find<ChatxTextBox>(panel);
            box.AppendText("mail a@bc");
            Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Back));
            Assert.Equal("mail a@bc", box.Text); // the key press deletes the one character

            box.AppendText(" @");
            // After " @", AppendAtMember turns the text into a mention of 20003 shown as 王.
            box.AppendAtMember("20003", "王");
            var back = new KeyEventArgs(Keys.Back);
            Raise(box, "OnKeyDown", back);
            Assert.Equal("mail a@bc ", box.Text);
            // The handler removes the whole mention, "@王", itself and suppresses the key press so
            // the normal Backspace does not also delete the space.
            Assert.True(back.SuppressKeyPress);
        }

        [Fact]
        public void APictureAndAFileAreUploadedThenSentAndTheirAddressesServeThem()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            string dir = Path.Combine(Path.GetTempPath(), "chat-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string picture = Path.Combine(dir, "pic.png"), file = Path.Combine(dir, "notes.txt");
            // 40 pixels wide, so the width the sent image reports can be checked below.
            using (var bitmap = new Bitmap(40, 30))
            {
                bitmap.Save(picture);
            }
            File.WriteAllText(file, "chat file");

            panel.OnSendFile(picture);
            panel.OnSendFile(file);
            MessageObject image = Rows(list).Single(m => m.fileName == picture), sentFile = Rows(list).Single(m => m.fileName == file);
            Assert.Equal(kWCMessageType.Image, image.type);
            Assert.Equal(kWCMessageType.File, sentFile.type);

            ChatMessage gotImage = PeerGot(image.messageId), gotFile = PeerGot(sentFile.messageId);
            Assert.Equal(40, gotImage.location_x);
            // The received content is the upload's address on the server; downloading it must give
            // back the very bytes of the file.
            Assert.Equal(File.ReadAllBytes(picture), new WebClient().DownloadData(gotImage.content));
            Assert.Equal("chat file", new WebClient().DownloadString(gotFile.content));
            Until(() => image.isSend == 1 && sentFile.isSend == 1);
        }

        [Fact]
        public void AMessageOfTheOpenChatIsAppendedAndOneOfAnotherCountsUnread()
        {
            Peer("20002");
            Peer("20003");
            MessageListPanel list = Open("20002");
            // A baseline, because 20003's unread count can carry over from earlier tests in the
            // shared store.
            int unread = FriendDao.Instance.GetByUserId("20003").MsgNum;

            string live = PeerSend("20002", "在吗");
            // Incoming messages arrive on the socket's thread and reach the list later, hence the
            // wait.
            Until(() => list.GetItemIndexById(live) > -1);
            Assert.Equal("在吗", list.GetLastMessage().content);
            // A message of the open chat leaves that friend's unread count at 0.
            Assert.Equal(0, FriendDao.Instance.GetByUserId("20002").MsgNum);

            string other = PeerSend("20003", "我是王五");
            Until(() => FriendDao.Instance.GetByUserId("20003").MsgNum == unread + 1);
            Assert.Equal(-1, list.GetItemIndexById(other));
            RecentChatItem row = null;
            // Waits both for 20003's recent row to exist and for its preview to show the new text.
            Until(() => (row = FindAll<RecentChatItem>(main).FirstOrDefault(r => r.Friend.UserId == "20003")) != null && row.Friend.Content == "我是王五");
            Assert.Equal(unread + 1, row.Friend.MsgNum);
        }

        [Fact]
        public void ABubbleSeenSendsItsReceiptAndTheOtherSidesReceiptShowsRead()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");

            string received = PeerSend("20002", "请回执");
            // The client answers a shown message with an IsRead message whose content is the
            // received messageId.
            ChatMessage receipt = PeerGot(null, m => m.type == (int)kWCMessageType.IsRead && m.content == received);
            Assert.Equal("20001", receipt.fromUserId);

            panel.OnSendText("看到了吗", new Dictionary<string, string>());
            // The copy keeps the state from before any receipt, with isRead still 0.
            MessageObject mine = list.GetLastMessage(), older = mine.CopyMessage();
            PeerGot(mine.messageId);
            Until(() => mine.isSend == 1);
            Assert.Equal(0, mine.isRead);
            // The receipt for our message: an IsRead message whose content is its messageId.
            PeerSend("20002", mine.messageId, kWCMessageType.IsRead);
            Until(() => list.GetMessageDataByIndex(list.GetItemIndexById(mine.messageId)).isRead == 1);
            // a copy from before the receipts, measured now (its size is stored), leaves the marks
            older.BubbleWidth = 0;
            BubbleUtils.CalculateWidthAndHeight_Text(older);
            // Read back from the store, which must still hold both marks after the old copy was
            // measured.
            MessageObject stored = mine.GetMessageObject();
            Assert.Equal(new[] { 1, 1 }, new[] { stored.isRead, stored.isSend });
        }

        /// <summary>Opens the chat jid as a click on its recent row does; returns the panel's list.</summary>
        private MessageListPanel Open(string jid)
        {
            Find<RecentListLayout>(main).OpenChat(FriendDao.Instance.GetByUserId(jid));
            // The panel switches its target asynchronously; Pump then lets the list finish laying
            // out its rows.
            Until(() => panel.ChooseTarget?.UserId == jid);
            Pump();
            return (MessageListPanel)panel.listControl;
        }

        /// <summary>Clicks "show more" (scrolled into view first) and waits for rows in all.</summary>
        private void ShowMore(MessageListPanel list, int rows)
        {
            // The first row is scrolled to so the load-more control at the top is in view when
            // clicked.
            list.ScrollToMessage(list.GetMessageDataByIndex(0).messageId);
            Pump();
            list.GetLoadMoreControl().LoadmoreMessage();
            Until(() => Rows(list).Count == rows);
        }

        private static List<MessageObject> Rows(MessageListPanel list)
        {
            var rows = new List<MessageObject>();
            // While older messages remain, index 0 holds the load-more row, so data starts at 1;
            // the loop stops at the first null.
            for (MessageObject m; (m = list.GetMessageDataByIndex(rows.Count + (list.ExistMoreMessage() ? 1 : 0))) != null;)
            {
                rows.Add(m);
            }
            return rows;
        }

        private void Peer(string userId)
        {
            var peer = new SocketCore();
            peer.MessageReceived += m =>
            {
                lock (peerReceived)
                {
                    peerReceived.Add(m);
                }
            };
            // Each peer signs in as its own user with a token from the server's store.
            peer.Start("127.0.0.1", socketPort, userId, server.Store.NewToken(userId));
            peers[userId] = peer;
            // Messages sent before authentication would not go through, so the peer is ready only
            // once authenticated.
            Until(() => peer.State == SocketConnectionState.Authenticated);
        }

        /// <summary>The peer sends a message to 20001; returns its messageId.</summary>
        private string PeerSend(string userId, string content, kWCMessageType type = kWCMessageType.Text)
        {
            string id = Guid.NewGuid().ToString("N");
            // SendChat reports whether the message was handed over; a false result fails the test
            // at once.
            Assert.True(peers[userId].SendChat(new ChatMessage
            {
                messageHead = new MessageHead { from = userId + "/pc", to = "20001", messageId = id, chatType = 1 },
                fromUserId = userId, fromUserName = userId, toUserId = "20001",
                timeSend = TimeUtils.CurrentTimeMillis(), type = (int)type, content = content
            }));
            return id;
        }

        /// <summary>The message a peer received with this id (or matching), the UI kept running while it comes.</summary>
        private ChatMessage PeerGot(string messageId, Func<ChatMessage, bool> match = null)
        {
            // By default the match is on the message head's id; with a custom match, messageId may
            // be null.
            match = match ?? (m => m.messageHead?.messageId == messageId);
            ChatMessage found = null;
            Until(() =>
            {
                lock (peerReceived)
                {
                    // Searched under the same lock the handlers take when they add.
                    return (found = peerReceived.FirstOrDefault(match)) != null;
                }
            });
            return found;
        }
    }
}
