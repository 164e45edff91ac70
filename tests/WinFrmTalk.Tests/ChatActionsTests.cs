/*
 * Drives the signed-in main window through what a user does with a message in a running chat
 * (recall, show a long text whole, forward, delete checked messages, reply, read-burn, history
 * search, and which menu items each kind of message offers), each test checking the window, the
 * local database and the server replacement's Store. The constructor starts the server, points the
 * app's settings at it, signs the app in as 20001 and inserts its contacts and group before the
 * main window is built; Dispose closes the windows and restores each global it changed. Peer
 * connects a SocketCore as another user, and every peer's received messages go into one shared
 * list that PeerGot waits on. The Menu and MenuItem helpers open a bubble's menu the way a
 * right-click does. Private handlers and fields are reached by reflection through the Hidden
 * flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using BaseControls;
using ImServer;
using Newtonsoft.Json;
using PBMessage;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;
using WinFrmTalk.View;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// What the user does with a message in a running chat: the main window signed in as 20001
    /// against the server replacement started here, plain SocketCore clients as 20002 and 20003,
    /// each action taken through the bubble's menu as a right-click offers it (needs a display:
    /// run under Xvfb).
    /// </summary>
    public class ChatActionsTests : IDisposable
    {
        /// <summary>
        /// Non-public instance members, for invoking private event handlers and reading the private
        /// menu field.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly Server server;
        private readonly int socketPort = TestPorts.Free();
        /// <summary>
        /// These are read as the fields initialise, before the constructor installs its own
        /// context, so Dispose can put the previous ones back.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        /// <summary>
        /// The constructor sets the withdraw time to 300 seconds; Dispose restores this value
        /// afterwards.
        /// </summary>
        private readonly int oldWithdrawTime = Applicate.URLDATA.data.withdrawMsgTime;
        private readonly FrmMain main;
        private readonly ShowMsgPanel panel;
        private readonly Dictionary<string, SocketCore> peers = new Dictionary<string, SocketCore>();
        /// <summary>
        /// Filled by every peer connected through Peer, so PeerGot can find a message whichever
        /// peer it reached.
        /// </summary>
        private readonly List<ChatMessage> peerReceived = new List<ChatMessage>();

        public ChatActionsTests()
        {
            // Runs DaoTests' static constructor first (at most once per process) before anything
            // here touches the app's data.
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            // The Store is seeded from users.json; the FindRoom("room1").id call further down
            // throws if the seed has no room1.
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Applicate.SyncMainContext = ui;
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            // With 300 seconds, a message sent now can be recalled and the 400-second-old message
            // of the recall test cannot.
            Applicate.URLDATA.data.withdrawMsgTime = 300;
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            // The token is registered in Store.Tokens for 20001, so the app's requests and its
            // socket sign in as that user.
            Applicate.Access_Token = server.Store.NewToken("20001");
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            // The group row takes the server's room id so that the app's requests about the group
            // name the room the server knows.
            new Friend { UserId = "room1", RoomId = server.Store.FindRoom("room1").id, NickName = "测试群", IsGroup = 1, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            // The socket must be authenticated before FrmMain is built, so the window starts
            // against a live connection.
            Until(ChatMessageManager.IsAuthenticated);
            main = new FrmMain();
            main.Show();
            panel = FindAll<ShowMsgPanel>(main).First();
        }

        public void Dispose()
        {
            // Pickers and history windows opened by a test are closed here, so none stay open for
            // the next test.
            foreach (Form window in Application.OpenForms.Cast<Form>().Where(f => f is FrmFriendSelect || f is FrmHistoryList).ToList())
            {
                window.Dispose();
            }
            ChatMessageManager.ApplicationExit();
            peers.Values.ToList().ForEach(p => p.Stop());
            Messenger.Default.Unregister(main);
            main.Dispose();
            // no chat is open once the window is gone (a later test counts unread messages)
            Applicate.OpenChatJid = null;
            // The server stops only after the app and the peers have disconnected, and the globals
            // are restored last, in reverse of how the constructor set them.
            server.Stop();
            Applicate.URLDATA.data.withdrawMsgTime = oldWithdrawTime;
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
        }

        [Fact]
        public void AMessageIsRecalledWithinTheWithdrawTimeAndItsTextCanBeEditedAgain()
        {
            Peer("20002");
            // the first page of the chat holds the old message
            MessageObjectDao.Instance.DeleteMessageTable("20002");
            // Sent 400 seconds ago, beyond the 300-second withdraw time, so the end of the test
            // can check that it cannot be recalled.
            var old = new MessageObject { messageId = NewId(), type = kWCMessageType.Text, content = "早就发了", timeSend = TimeUtils.CurrentTime() - 400, fromUserId = "20001", FromId = "20001", toUserId = "20002", ToId = "20002", isSend = 1, isRead = 1 };
            old.InsertData();
            MessageListPanel list = Open("20002");
            panel.OnSendText("说错了", new Dictionary<string, string>());
            MessageObject mine = list.GetLastMessage();
            // Waits until 20002's peer has received the text, then until the app marks it sent,
            // before it is recalled.
            PeerGot(mine.messageId);
            Until(() => mine.isSend == 1);

            MenuItem(list, mine.messageId, "menuItem_Recall").PerformClick();
            // The recall goes out as a Withdraw message whose content is the recalled message's
            // id.
            PeerGot(null, m => m.type == (int)kWCMessageType.Withdraw && m.content == mine.messageId);
            Until(() => list.GetItemControlById(mine.messageId) is EQWithdrawControl);
            MessageObject stored = Stored("20002", mine.messageId);
            Assert.Equal(kWCMessageType.Withdraw, stored.type);
            // The stored withdraw keeps the original text in fileName; that is the text the
            // re-edit puts back.
            Assert.Equal("说错了", stored.fileName);
            Assert.Equal(stored.content, FriendDao.Instance.GetByUserId("20002").Content);
            // "重新编辑" puts the text back into the input box
            var tip = (EQWithdrawControl)list.GetItemControlById(mine.messageId);
            // The handler is invoked directly with null arguments, as it needs neither the sender
            // nor the event data here.
            typeof(EQWithdrawControl).GetMethod("RichTextBox_MouseDown", Hidden).Invoke(tip, new object[] { null, null });
            Assert.Contains("说错了", FindAll<ChatxTextBox>(panel).First().Text);

            // past the withdraw time the menu has no recall, and the recall itself changes nothing
            ToolStripItem recall = MenuItem(list, old.messageId, "menuItem_Recall");
            Assert.False(recall.Available);
            // The click handler is called directly, bypassing the hidden menu item, to check that
            // recall itself refuses the old message.
            typeof(MessageListPanel).GetMethod("MenuItem_Recall_Click", Hidden).Invoke(list, new object[] { recall, EventArgs.Empty });
            Pump();
            Assert.IsType<EQTextControl>(list.GetItemControlById(old.messageId));
            Assert.Equal(kWCMessageType.Text, Stored("20002", old.messageId).type);
        }

        [Fact]
        public void ALongTextShownWholeClosesWhenItsSenderRecallsIt()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            // 80 copies of a 7-character sentence, 560 characters, long enough for the whole-text
            // window.
            string id = PeerSend("20002", string.Concat(Enumerable.Repeat("很长的一段话。", 80)));
            Until(() => list.GetItemIndexById(id) > -1);
            list.ScrollToMessage(id);
            Pump();

            var bubble = (EQTextControl)list.GetItemControlById(id);
            typeof(EQTextControl).GetMethod("RichTextBox_DoubleClick", Hidden).Invoke(bubble, new object[] { null, EventArgs.Empty });
            Assert.NotNull(Window<FrmShowText>());
            // The peer recalls the message: a Withdraw whose content is the id of the message
            // shown.
            PeerSend("20002", id, m => m.type = (int)kWCMessageType.Withdraw);
            Until(() => Window<FrmShowText>() == null);
        }

        [Fact]
        public void AMessageIsForwardedToAContactAndAGroupChosenInThePicker()
        {
            Peer("20002");
            Peer("20003");
            MessageListPanel list = Open("20002");
            string id = PeerSend("20002", "转发这一条");
            Until(() => list.GetItemIndexById(id) > -1);

            MenuItem(list, id, "menuItem_Relay").PerformClick();
            FrmFriendSelect picker = null;
            Until(() => (picker = Applicate.GetWindow<FrmFriendSelect>()) != null);
            // The picker's rows are found by their type name and their Friend field read by
            // reflection; only 20003 and room1 get clicked.
            foreach (Control row in FindAll<Control>(picker).Where(c => c.GetType().Name == "PickRow").ToList())
            {
                string userId = ((Friend)row.GetType().GetField("Friend").GetValue(row)).UserId;
                if (userId == "20003" || userId == "room1")
                {
                    Click(row);
                }
            }
            Click(FindAll<ButtonEx>(picker).First(b => b.Text == LanguageXmlUtils.GetValue("btn_ok", "确定")));

            // Both copies are looked for in the shared list: the one addressed to 20003, and the
            // one sent into the group (chatType 3).
            ChatMessage toWang = PeerGot(null, m => m.content == "转发这一条" && m.messageHead.to == "20003");
            ChatMessage toGroup = PeerGot(null, m => m.content == "转发这一条" && m.messageHead.chatType == 3);
            Assert.Equal("room1", toGroup.messageHead.to);
            Assert.Equal("20001", toWang.fromUserId);
            // Each forward is also stored locally as the last message of the chat it went to.
            Assert.Equal(toWang.messageHead.messageId, MessageObjectDao.Instance.GetLastMessage("20003").messageId);
            Assert.Equal(toGroup.messageHead.messageId, MessageObjectDao.Instance.GetLastMessage("room1").messageId);
        }

        [Fact]
        public void CheckedMessagesAreDeletedHereWithTheirFilesAndOnTheServer()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            string name = "wipe-" + NewId() + ".txt", local = AppDirectory.FileFolderPath + name;
            string text = PeerSend("20002", "删掉我"), keep = PeerSend("20002", "留着我");
            // A file message whose name is unique, so the local copy written next belongs to this
            // test alone.
            string file = PeerSend("20002", "http://127.0.0.1:1/files/x/" + name, m =>
            {
                m.type = (int)kWCMessageType.File;
                m.fileName = name;
                m.fileSize = 4;
            });
            Directory.CreateDirectory(AppDirectory.FileFolderPath);
            File.WriteAllText(local, "data");
            Until(() => list.GetItemIndexById(file) > -1);

            // Multi-select is started from the text's menu; only the text and the file are then
            // checked, and the message in between stays.
            MenuItem(list, text, "menuItem_MultiSelect").PerformClick();
            list.GetItemControlById(text).cb_check.Checked = true;
            list.GetItemControlById(file).cb_check.Checked = true;
            FindAll<Button>(panel).First(b => b.Visible && b.Text == LanguageXmlUtils.GetValue("delete", "删除")).PerformClick();

            Assert.Equal(-1, list.GetItemIndexById(text));
            Assert.Equal(-1, list.GetItemIndexById(file));
            Assert.True(list.GetItemIndexById(keep) > -1);
            Assert.Null(Stored("20002", text));
            Assert.Null(Stored("20002", file));
            Assert.NotNull(Stored("20002", keep));
            Assert.False(File.Exists(local));
            // The server side is awaited with Until, as the deletion reaches it after the local
            // one.
            Until(() => server.Store.IsDeleted("20001", text) && server.Store.IsDeleted("20001", file));
            Assert.False(server.Store.IsDeleted("20001", keep));
        }

        [Fact]
        public void AReplyQuotesTheMessageChosenAndTheNextTextIsPlainAgain()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            string question = PeerSend("20002", "几点开会?");
            Until(() => list.GetItemIndexById(question) > -1);

            MenuItem(list, question, "menuItem_Reply").PerformClick();
            var box = FindAll<ChatxTextBox>(panel).First();
            box.AppendText("三点");
            // The reply carries the quoted message as JSON in objectId and the new text as its
            // content.
            box.SendContent();
            MessageObject reply = list.GetLastMessage();
            Assert.Equal(kWCMessageType.Reply, reply.type);
            Assert.IsType<EQReplyControl>(list.GetItemControlById(reply.messageId));
            ChatMessage got = PeerGot(reply.messageId);
            Assert.Equal((int)kWCMessageType.Reply, got.type);
            Assert.Equal("三点", got.content);
            MessageObject quoted = JsonConvert.DeserializeObject<MessageObject>(got.objectId);
            Assert.Equal(question, quoted.messageId);
            Assert.Equal("几点开会?", quoted.content);

            // After a reply is sent the box is back to plain text, so the next message goes out as
            // Text.
            box.AppendText("别迟到");
            box.SendContent();
            Assert.Equal(kWCMessageType.Text, list.GetLastMessage().type);
        }

        [Fact]
        public void AReadBurnMessageIsGoneWhenItsCountdownEnds()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            string id = PeerSend("20002", "看完就没了", m => m.isReadDel = true);
            Until(() => list.GetItemIndexById(id) > -1);
            // the countdown left from an earlier look: one second
            LocalDataUtils.SetIntData("_ReadDelTime_" + id, 1);

            var bubble = (EQTextControl)list.GetItemControlById(id);
            // A left click on the bubble opens the read-burn message; with one second left its
            // countdown ends almost at once.
            bubble.ContentMouseClick(bubble, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // Opening it sends 20002 an IsRead message whose content is the message id.
            PeerGot(null, m => m.type == (int)kWCMessageType.IsRead && m.content == id);
            Until(() => list.GetItemIndexById(id) == -1);
            Assert.Null(Stored("20002", id));
            // The countdown entry is cleared along with the message.
            Assert.Equal(0, LocalDataUtils.GetIntData("_ReadDelTime_" + id));
            Until(() => server.Store.IsDeleted("20001", id));
        }

        [Fact]
        public void TheHistoryWindowListsTheChatAndWhatABubbleSearches()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            // A unique token, so the search below matches only the two messages sent here.
            string token = "h" + NewId().Substring(0, 8);
            string first = PeerSend("20002", token + " one");
            Until(() => list.GetItemIndexById(first) > -1);
            string second = PeerSend("20002", token + " two");
            Until(() => list.GetItemIndexById(second) > -1);

            var tools = FindAll<ChatxToolsLayout>(panel).First();
            // The history button's handler is invoked directly with a left click, which opens
            // FrmHistoryList.
            typeof(ChatxToolsLayout).GetMethod("btnRecord_MouseClick", Hidden).Invoke(tools, new object[] { tools, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            FrmHistoryList window = Applicate.GetWindow<FrmHistoryList>();
            Pump();
            // Rows ordered top to bottom; the newest message comes first, which is why second
            // precedes first.
            List<string> Rows() => FindAll<HistoryItem>(window).OrderBy(r => r.Top).Select(r => r.messageObject.messageId).ToList();
            Assert.Equal(new[] { second, first }, Rows().Take(2));

            MenuItem(list, first, "menuItem_Search").PerformClick();
            // Searching from the first message's bubble narrows the window to that one message.
            Until(() => Rows().SequenceEqual(new[] { first }));
            HistoryItem row = FindAll<HistoryItem>(window).First();
            string[] actions = { LanguageXmlUtils.GetValue("copy", "复制"), LanguageXmlUtils.GetValue("forward", "转发"), LanguageXmlUtils.GetValue("collect", "收藏") };
            Assert.Equal(actions, row.ContextMenu.MenuItems.Cast<MenuItem>().Select(i => i.Text));
            // Index 2 is the collect item, as the assertion above fixed the order; the collection
            // shows up on the server with the message text as its url.
            row.ContextMenu.MenuItems[2].PerformClick();
            Until(() => server.Store.Collections.TryGetValue("20001", out var kept) && kept.Any(c => c.msgId == first && c.url == token + " one"));
        }

        [Fact]
        public void TheMenuOffersWhatEachKindOfMessageAndItsSenderAllow()
        {
            // The key is a global the app reads; the finally block puts it back even if an
            // assertion fails.
            string oldKey = Applicate.BAIDU_API_KEY;
            try
            {
                Applicate.BAIDU_API_KEY = null;
                // All messages share one current time, so the test's own messages are still within
                // the withdraw time and offer Recall.
                double now = TimeUtils.CurrentTimeDouble();
                // Stores a message in the chat with 20003: mine ones go from 20001 to 20003,
                // others from 20003 to 20001.
                MessageObject Store(kWCMessageType type, bool mine, string content, Action<MessageObject> more = null)
                {
                    var msg = new MessageObject { messageId = NewId(), type = type, content = content, timeSend = now, isSend = 1, isRead = 1, toUserId = mine ? "20003" : "20001", ToId = mine ? "20003" : "20001" };
                    msg.fromUserId = msg.FromId = mine ? "20001" : "20003";
                    more?.Invoke(msg);
                    msg.InsertData();
                    return msg;
                }
                MessageObject own = Store(kWCMessageType.Text, true, "我的话"), theirs = Store(kWCMessageType.Text, false, "他的话");
                MessageObject burn = Store(kWCMessageType.Text, false, "阅后即焚", m => m.isReadDel = 1);
                MessageObject image = Store(kWCMessageType.Image, false, "http://127.0.0.1:1/p.png", m => m.location_x = m.location_y = 40);
                // A file with an objectId offers only delete, multi-select and reply.
                MessageObject locked = Store(kWCMessageType.File, false, "http://127.0.0.1:1/f.txt", m => { m.fileName = "f.txt"; m.objectId = "pwd"; });
                MessageObject dice = Store(kWCMessageType.Type_Dice, true, "3");
                MessageListPanel list = Open("20003");
                // Only available menu items are counted, separators left out, and the names sorted
                // so the order of the menu does not matter.
                string[] Offered(MessageObject msg) => Menu(list, msg.messageId).Items.Cast<ToolStripItem>()
                    .Where(i => i.Available && i is ToolStripMenuItem).Select(i => i.Name.Replace("menuItem_", "")).OrderBy(n => n).ToArray();

                Assert.Equal(new[] { "Collect", "Copy", "Delete", "MultiSelect", "Recall", "Relay", "Reply", "Search", "Transcribe" }, Offered(own));
                Assert.Equal(new[] { "Collect", "Copy", "Delete", "MultiSelect", "Relay", "Reply", "Search" }, Offered(theirs));
                Assert.Equal(new[] { "Delete", "MultiSelect", "Search" }, Offered(burn));
                Assert.Equal(new[] { "Collect", "Copy", "Delete", "MultiSelect", "OpenFileFolder", "Relay", "Reply", "SaveAs", "SaveCustomize", "SavePan" }, Offered(image));
                Assert.Equal(new[] { "Delete", "MultiSelect", "Reply" }, Offered(locked));
                Assert.Equal(new[] { "Delete", "MultiSelect", "Recall", "Transcribe" }, Offered(dice));
                // the cloud key turns on translating a text and reading a picture's text
                Applicate.BAIDU_API_KEY = "key";
                Assert.Contains("Translate", Offered(theirs));
                Assert.Contains("ImageOcr", Offered(image));
            }
            finally
            {
                Applicate.BAIDU_API_KEY = oldKey;
            }
        }

        /// <summary>The bubble's menu as a right-click on it sets it up.</summary>
        private static ToolStripDropDown Menu(MessageListPanel list, string messageId)
        {
            // Scrolls to the message and pumps before reading its bubble control, so the
            // right-click has a laid-out bubble to go to.
            list.ScrollToMessage(messageId);
            Pump();
            EQBaseControl bubble = list.GetItemControlById(messageId);
            bubble.ItemMouseDown(bubble, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            // The menu is the list's private cmsMsgMenu, set up for this bubble by the
            // right-click.
            return (ToolStripDropDown)typeof(MessageListPanel).GetField("cmsMsgMenu", Hidden).GetValue(list);
        }

        private static ToolStripItem MenuItem(MessageListPanel list, string messageId, string name)
        {
            return Menu(list, messageId).Items[name];
        }

        /// <summary>The stored message of the chat jid, or null.</summary>
        private static MessageObject Stored(string jid, string messageId)
        {
            var probe = new MessageObject { messageId = messageId, isGroup = 1, ToId = jid };
            // The code treats getting the probe itself back from GetMessageObject as no stored
            // row.
            MessageObject stored = probe.GetMessageObject();
            return stored == probe ? null : stored;
        }

        private static void Click(Control control)
        {
            // Raises Click through the protected OnClick, as a real click would, without moving
            // the mouse.
            typeof(Control).GetMethod("OnClick", Hidden).Invoke(control, new object[] { EventArgs.Empty });
        }

        private MessageListPanel Open(string jid)
        {
            FindAll<RecentListLayout>(main).First().OpenChat(FriendDao.Instance.GetByUserId(jid));
            // Opening the chat is finished only once the panel targets this jid; the pump then
            // lets its list fill.
            Until(() => panel.ChooseTarget?.UserId == jid);
            Pump();
            return (MessageListPanel)panel.listControl;
        }

        private void Peer(string userId)
        {
            var peer = new SocketCore();
            peer.MessageReceived += m =>
            {
                // The same lock that PeerGot reads under, as messages may arrive while the test is
                // reading.
                lock (peerReceived)
                {
                    peerReceived.Add(m);
                }
            };
            peer.Start("127.0.0.1", socketPort, userId, server.Store.NewToken(userId));
            peers[userId] = peer;
            // Waits for authentication so that a message sent right after this reaches the peer.
            Until(() => peer.State == SocketConnectionState.Authenticated);
        }

        /// <summary>The peer sends a text (or what more makes of it) to 20001; returns its messageId.</summary>
        private string PeerSend(string userId, string content, Action<ChatMessage> more = null)
        {
            var message = new ChatMessage
            {
                messageHead = new MessageHead { from = userId + "/pc", to = "20001", messageId = NewId(), chatType = 1 },
                fromUserId = userId, fromUserName = userId, toUserId = "20001",
                timeSend = TimeUtils.CurrentTimeMillis(), type = (int)kWCMessageType.Text, content = content
            };
            more?.Invoke(message);
            // Fails the test at once when the socket will not take the message.
            Assert.True(peers[userId].SendChat(message));
            return message.messageHead.messageId;
        }

        private ChatMessage PeerGot(string messageId, Func<ChatMessage, bool> match = null)
        {
            // Without a predicate, the message with this id is the one waited for.
            match = match ?? (m => m.messageHead?.messageId == messageId);
            ChatMessage found = null;
            Until(() =>
            {
                lock (peerReceived)
                {
                    // found is set inside the wait, so the message that ended the wait is the one
                    // returned.
                    return (found = peerReceived.FirstOrDefault(match)) != null;
                }
            });
            return found;
        }

        /// <summary>
        /// 32 hex digits with no hyphens, the same form as Store.NewId.
        /// </summary>
        private static string NewId() => Guid.NewGuid().ToString("N");
    }
}
