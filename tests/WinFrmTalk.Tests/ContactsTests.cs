/*
 * Drives the contacts features end to end in a real main window signed in as 20001: the contacts
 * tree, friend requests and the blacklist on the profile card, labels, the recent list's filter,
 * search and "+" menu, reports, mass messages and remarks. Each test starts its own server, acts
 * on controls by invoking their protected event methods through reflection, and waits with Until
 * for the client, the server store or the SocketCore peers to show the effect. Peers share one
 * locked list of received messages. ContactsRulesTests checks the label picker, the friend tree
 * adapter and the search adapter on their own, with no server or window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using BaseControls;
using ImServer;
using Newtonsoft.Json.Linq;
using PBMessage;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Controls.CustomControls.ItemControl;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;
using WinFrmTalk.View;
using WinFrmTalk.View.Common;
using WinFrmTalk.View.list;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// Contacts as the program joins them: the main window signed in as 20001 against the server
    /// replacement started here (a fresh store each test), its contacts entry, the recent list's
    /// search box, "+" menu and filter, the profile card, and plain SocketCore clients as the
    /// other users (needs a display: run under Xvfb).
    /// </summary>
    public class ContactsTests : IDisposable
    {
        /// <summary>
        /// Started fresh per test, so friends, labels, rooms and reports begin empty on the server
        /// side.
        /// </summary>
        private readonly Server server;
        /// <summary>
        /// Used for both the server's socket and the app's settings, and by every Peer.
        /// </summary>
        private readonly int socketPort = TestPorts.Free();
        /// <summary>
        /// Captured before the constructor installs its own context, for Dispose to restore.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        private readonly FrmMain main;
        private readonly RecentListLayout recent;
        private readonly ContactsLayout contacts;
        /// <summary>
        /// Every peer started by a test, all stopped in Dispose.
        /// </summary>
        private readonly List<SocketCore> peers = new List<SocketCore>();
        /// <summary>
        /// One list for every peer, filled from socket callbacks, so it is locked on each access.
        /// </summary>
        private readonly List<ChatMessage> peerGot = new List<ChatMessage>();

        public ContactsTests()
        {
            // the DAOs remember their tables for the whole run: use the data folder (and account) DaoTests made
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            // The WinForms context on this thread doubles as the app's main context, so callbacks
            // run here when messages are pumped.
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Applicate.SyncMainContext = ui;
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            Applicate.Access_Token = server.Store.NewToken("20001");
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            // The window is built after the app's socket authenticates, so no signal sent in a
            // test is missed.
            Until(ChatMessageManager.IsAuthenticated);
            main = new FrmMain();
            main.Show();
            recent = Find<RecentListLayout>(main);
            contacts = Find<ContactsLayout>(main);
        }

        public void Dispose()
        {
            // Other forms are disposed before the app's socket stops and before main, which is
            // unregistered from Messenger first.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
            {
                form.Dispose();
            }
            ChatMessageManager.ApplicationExit();
            peers.ForEach(p => p.Stop());
            Messenger.Default.Unregister(main);
            main.Dispose();
            server.Stop();
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
        }

        [Fact]
        public void ARequestAcceptedOnTheCardMakesFriendsInBothClients()
        {
            Peer("20004");
            // 赵六's client asks: the server keeps the request and the socket tells 20001
            Assert.Equal(1, (int)Call("20004", "friends/attention/add", "toUserId=20001&fromAddType=5")["data"]["type"]);
            // A HelloFriend signal from 20004 to 20001 goes over 20004's own socket.
            peers[0].SendChat(Signal("20004", "20001", kWCMessageType.HelloFriend));
            main.ShowNavPanel(contacts);
            // The "新的朋友" row counts pending requests; Until returns the row once it exists and
            // MouseClick opens it.
            MouseClick(Until(() => Row(r => r.itemData.title == "新的朋友 (1)")));
            MouseClick(Until(() => Row(r => r.itemData.Friends?.UserId == "20004")));

            FrmMemberBasic card = Until(() => Application.OpenForms.OfType<FrmMemberBasic>().FirstOrDefault());
            // The card's add button is the visible image whose Tag is "addfriend".
            MouseClick(Until(() => FindAll<ImageViewx>(card).FirstOrDefault(b => b.Visible && "addfriend".Equals(b.Tag))));
            // Accepting sends BecomeFriend to 20004, and the server records the friendship both
            // ways.
            ChatMessage told = PeerGot(m => m.type == (int)kWCMessageType.BecomeFriend);
            Assert.Equal("20004", told.toUserId);
            Assert.Contains("20004", server.Store.FriendIdsOf("20001"));
            Assert.Contains("20001", server.Store.FriendIdsOf("20004"));
            // 20001's contacts (the request gone, the friend there) and recent list (with the tip) show it
            Until(() => Row(r => r.itemData.title == "新的朋友 (0)") != null && Row(r => r.itemData.Friends?.UserId == "20004") != null);
            main.ShowNavPanel(recent);
            Until(() => FindAll<RecentChatItem>(recent).FirstOrDefault(r => r.Friend.UserId == "20004" && r.Friend.Content.Contains("赵六")));
        }

        [Fact]
        public void BlacklistingOnTheCardTellsTheOtherAndDropsTheContact()
        {
            Peer("20004");
            // BandMemberData shows the card, which the next line finds as the only one open.
            new FrmMemberBasic().BandMemberData("20004");
            FrmMemberBasic card = Application.OpenForms.OfType<FrmMemberBasic>().Single();
            MouseClick(Until(() => FindAll<ImageViewx>(card).FirstOrDefault(b => b.Visible && "btn_blacklist".Equals(b.Tag))));

            // 20004's socket gets the BlockFriend signal from 20001.
            PeerGot(m => m.type == (int)kWCMessageType.BlockFriend && m.fromUserId == "20001");
            Assert.True(server.Store.IsBlacklisted("20001", "20004"));
            // The local friend row is marked black as well as the server's list.
            Assert.Equal((int)FriendStatus.FRIEND_STATUS_BLACK, FriendDao.Instance.GetByUserId("20004").Status);
            // the blacklisted user can't ask again
            Assert.Equal(100515, (int)Call("20004", "friends/attention/add", "toUserId=20001")["resultCode"]);
        }

        [Fact]
        public void ALabelIsCreatedForAFriendThenEditedInTheLabelPanel()
        {
            var selection = new FrmLabelSelection();
            // The picker opens for 李四 with no labels yet.
            selection.ShowFriend(FriendDao.Instance.GetByUserId("20002"));
            selection.Show();
            NoPraseTextBox box = Find<NoPraseTextBox>(selection);
            // the add icon beside the grey placeholder creates nothing
            Click(selection.image);
            box.Text = "同事";
            // Return in the box creates the label typed; the test then expects two chips with that
            // text.
            Invoke(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Until(() => FindAll<ButtonLabel>(selection).Count(b => b.Text == "同事") == 2);
            // Confirming sends the label with 李四 in it to the server.
            Click(FindAll<ButtonEx>(selection).First(b => b.Text == "确认修改"));
            var label = Until(() => server.Store.LabelsOf("20001").FirstOrDefault(l => l.userIds.Contains("20002")));
            Assert.Equal(new[] { "同事" }, server.Store.LabelsOf("20001").Select(l => l.groupName));
            // The local label stores its members as a bracketed id list, here "[20002]".
            FriendLabel local = Until(() => FriendLabelDao.Instance.GetAllFriendLabel().FirstOrDefault(l => l.groupId == label.groupId && l.userIdList == "[20002]"));

            // the label's panel: the "−" tile starts delete mode, × marks 李四, 完成 saves
            var panel = new FrmLabelsSet();
            panel.SetLabelDetails(local);
            panel.Show();
            // Tiles are named by user id, plus "add" and "remove"; the "remove" tile starts delete
            // mode.
            MouseClick(FindAll<UseLaberDel>(panel).First(t => t.AccessibleName == "remove"));
            Click(FindAll<System.Windows.Forms.Label>(FindAll<UseLaberDel>(panel).First(t => t.AccessibleName == "20002")).First(l => l.Text == "×"));
            Click(FindAll<ButtonEx>(panel).First(b => b.Text == "完成"));
            // Saving empties the label on the server and locally, where the list becomes "[]".
            Until(() => label.userIds.Count == 0 && FriendLabelDao.Instance.GetAllFriendLabel().Single(l => l.groupId == label.groupId).userIdList == "[]");

            // an invitation the server refuses (a label it doesn't hold) leaves the tiles as they were
            panel.SetLabelDetails(new FriendLabel { groupId = "label-gone", groupName = "旧标签", userIdList = "[20002]" });
            // UiTest is named because the class's own Call overload hides the statically imported
            // one.
            UiTest.Call(panel, "HttpInviteMember", new Dictionary<string, Friend> { ["20003"] = FriendDao.Instance.GetByUserId("20003") });
            // Only the real member tiles are compared, leaving out "add" and "remove".
            Until(() => FindAll<UseLaberDel>(panel).Select(t => t.AccessibleName).Where(n => n != "add" && n != "remove").SequenceEqual(new[] { "20002" }));
        }

        [Fact]
        public void TheFilterKeepsTheChatsOfTheChosenLabelInTheTimeRange()
        {
            // Both chats get today's time as their last message time.
            Chat("20002", "早上好");
            Chat("20003", "晚上好");
            // The family label holds only 王五, 20003.
            var family = new FriendLabel { groupId = "filter-family", groupName = "家人", userIdList = "[20003]" };
            FriendLabelDao.Instance.AddFriendLabel(family);
            recent.LoadData();
            // The menu is created with the recent list as its FilterAction and never shown;
            // clicking 标签筛选 opens the filter window.
            MouseClick(FindAll<RecentMenuItem>(new FrmRecentMenu { FilterAction = recent }).First(i => i.LblName == "标签筛选"));
            FrmRecentLabelFilter filter = Application.OpenForms.OfType<FrmRecentLabelFilter>().Single();

            // a label chosen in the label window turns the label filter on
            filter.CreateOrRemoveLabel(family, true);
            Assert.Equal(new[] { "20003" }, Shown());
            filter.CreateOrRemoveLabel(family, false);
            // Turning the label off brings 李四's chat back.
            Assert.Contains("20002", Shown());
            // the time range as it opens ends with today: the chats since the list was made stay
            MouseClick(Field<USEToggle>(filter, "TimeScopeCheck"));
            string[] today = Shown();
            Assert.Contains("20002", today);
            Assert.Contains("20003", today);
            // the range ends yesterday: today's chats are left out
            MouseClick(FindAll<ButtonEx>(filter).First(b => b.Text == TimeUtils.FromatTime(TimeUtils.CurrentTime(), "yyyy-MM-dd")));
            var picker = Application.OpenForms.OfType<FrmDateTimePicker>().Single();
            var yesterday = DateTime.Today.AddDays(-1);
            // Raises the calendar's date selection for yesterday as the range end.
            Invoke(Find<MonthCalendar>(picker), "OnDateSelected", new DateRangeEventArgs(yesterday, yesterday));
            Assert.Empty(Shown());
            // The label is removed at the end because the local store outlives this test.
            FriendLabelDao.Instance.DeleteLabelById(family.groupId);
        }

        [Fact]
        public void AGroupTheUserIsInvitedIntoShowsUnderGroups()
        {
            main.ShowNavPanel(contacts);
            // Expands the 群组 title, whose text starts with the group count.
            MouseClick(Until(() => Row(r => r.itemData.title.StartsWith("群组 ("))));
            // 20002 creates the room over HTTP; its id comes back in data.id.
            string roomId = (string)Call("20002", "room/add", "jid=contacts-room&name=新群")["data"]["id"];
            // 20002 adds 20001 through the member update, after which the room appears under 群组.
            Call("20002", "room/member/update", "roomId=" + roomId + "&text=20001&operationType=2");
            Until(() => Row(r => r.itemData.Friends?.UserId == "contacts-room"));
        }

        [Fact]
        public void TheSearchFindsContactsRecordsAndMembersAndOpensAHit()
        {
            // a text only this test's contact, member and record hold: the list makes only the rows it shows
            new MessageObject { messageId = "search-1", type = kWCMessageType.Text, content = "七七点见", timeSend = TimeUtils.CurrentTimeDouble(), fromUserId = "20002", FromId = "20002", toUserId = "20001", ToId = "20001", isSend = 1 }.InsertData();
            new Friend { UserId = "search-f", NickName = "七七", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            // A group contact whose member below carries the same nickname, so the search finds a
            // member hit in it.
            new Friend { UserId = "search-room", RoomId = "search-r", IsGroup = 1, NickName = "搜索群", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            RoomMemberDao.Instance.InsertOrUpdate(new RoomMember { roomId = "search-r", userId = "search-m", nickName = "七七", role = 3, createTime = 1 });
            recent.Search("七七");
            List<RecentSearchItem> hits = null;
            // each kind of hit: a contact, a member, a record
            Until(() => (hits = FindAll<RecentSearchItem>(recent).ToList()).Any(h => h.FriendData.UserId == "search-f" && h.FriendData.IsSendRecipt == 0)
                && hits.Any(h => h.FriendData.UserId == "search-room" && h.FriendData.IsSendRecipt == (int)IMConst.GroupOfInformationType.seekGroupMember)
                && hits.Any(h => h.FriendData.UserId == "20002" && h.FriendData.IsSendRecipt == (int)IMConst.GroupOfInformationType.newsHistoryGorup));

            // A record hit opens the history window, which lists the seeded message.
            MouseClick(hits.Single(h => h.FriendData.UserId == "20002" && h.FriendData.IsSendRecipt == (int)IMConst.GroupOfInformationType.newsHistoryGorup));
            UserRecentList records = Application.OpenForms.OfType<UserRecentList>().Single();
            Until(() => FindAll<HistoryItem>(records).Any(r => r.messageObject.messageId == "search-1"));

            // A contact hit opens its chat and clears the search key.
            MouseClick(hits.Single(h => h.FriendData.UserId == "search-f" && h.FriendData.IsSendRecipt == 0));
            Until(() => Find<ShowMsgPanel>(main).ChooseTarget?.UserId == "search-f");
            Assert.Equal("", recent.SearchKey);
            // the text searched heads the history
            Assert.Equal("七七", SearchRecentDao.Instance.GetSearchRecent("recent").First().Content);
        }

        [Fact]
        public void TheMenuFindsAUserAndClearsTheChatList()
        {
            Chat("20002", "清空前");
            // The menu is never shown; its items are clicked directly.
            var menu = new FrmRecentMenu();
            MouseClick(FindAll<RecentMenuItem>(menu).First(i => i.LblName == "添加好友"));
            FrmFriendQuery query = Application.OpenForms.OfType<FrmFriendQuery>().Single();
            query.Keyword = "赵";
            query.StartSearch();
            // Result panels carry their Friend in Tag; searching 赵 finds 20004.
            Until(() => FindAll<Panel>(query).Any(p => (p.Tag as Friend)?.UserId == "20004"));

            // Confirming answers the prompt that clearing the list asks for.
            Confirming(() => MouseClick(FindAll<RecentMenuItem>(menu).First(i => i.LblName == "清除聊天列表")));
            // The rows stay but every one loses its last message text.
            Until(() => FindAll<RecentChatItem>(recent).Any() && FindAll<RecentChatItem>(recent).All(r => UIUtils.IsNull(r.Friend.Content)));
        }

        [Fact]
        public void AReportGoesToTheServerWithTheChosenReason()
        {
            var form = new FrmRequestInfo { Mfriend = FriendDao.Instance.GetByUserId("20002") };
            form.Show();
            // Choosing reason 120 asks for confirmation before the report is sent.
            Confirming(() => MouseClick(FindAll<UserRequestItem>(form).First(i => i.ReasonId == "120")));
            Until(() =>
            {
                lock (server.Store.Sync)
                {
                    // The server records each report as a (from, to, reason) tuple, read under its
                    // lock.
                    return server.Store.Reports.Contains(("20001", "20002", "120"));
                }
            });
        }

        [Fact]
        public void TickedContactsGetAMassMessageAndAFriendRowsRemarkReachesTheChat()
        {
            Peer("20002");
            Peer("20003");
            MultiListPrompt bar = Find<MultiListPrompt>(contacts);
            // Ticking both friends in the bar selects them for the mass message.
            bar.UpdateData(FriendDao.Instance.GetByUserId("20002"), true);
            bar.UpdateData(FriendDao.Instance.GetByUserId("20003"), true);
            Click(FindAll<LabelNextBox>(bar).First(b => b.TitleText == "群发私信"));
            FrmMassMsg mass = Application.OpenForms.OfType<FrmMassMsg>().Single();
            Find<TextBox>(mass).Text = "大家好";
            Click(FindAll<ButtonEx>(mass).First(b => b.Text == "发送"));
            // Each ticked friend's socket receives the text as its own message.
            PeerGot(m => m.toUserId == "20002" && m.content == "大家好");
            PeerGot(m => m.toUserId == "20003" && m.content == "大家好");

            // a friend-management row saves the remark typed in it; the recent list and the open chat follow
            recent.OpenChat(FriendDao.Instance.GetByUserId("20003"));
            // A throwaway host form gives the row a real parent and handles, as it has in the
            // friend list.
            var host = new Form();
            var list = new Panel { Dock = DockStyle.Fill };
            var row = new AddressListItem { ItemData = FriendDao.Instance.GetByUserId("20003") };
            list.Controls.Add(row);
            host.Controls.Add(list);
            host.Show();
            TextBox remark = Find<TextBox>(row);
            remark.Text = "老王";
            // Enter in the remark box saves it.
            Invoke(remark, "OnKeyPress", new KeyPressEventArgs('\r'));
            Until(() => FriendDao.Instance.GetByUserId("20003").RemarkName == "老王");
            ShowMsgPanel chat = Find<ShowMsgPanel>(main);
            // The open chat's title and its target both switch to the remark.
            Until(() => Field<Label>(chat, "lblTitle").Text == "老王" && chat.ChooseTarget.RemarkName == "老王");
            Until(() => FindAll<RecentChatItem>(recent).Single(r => r.Friend.UserId == "20003").Friend.RemarkName == "老王");
            lock (server.Store.Sync)
            {
                // The remark reaches 20001's friend entry on the server too.
                Assert.Equal("老王", server.Store.FindUser("20001").Friends["20003"].remarkName);
            }
        }

        // The contact ids the recent list shows now.
        private string[] Shown()
        {
            Pump();
            return FindAll<RecentChatItem>(recent).Select(r => r.Friend.UserId).ToArray();
        }

        // A chat with a last message now.
        private static void Chat(string userId, string text)
        {
            Friend friend = FriendDao.Instance.GetByUserId(userId);
            friend.Content = text;
            // A current last time puts the chat within the filter's range and in the recent list.
            friend.LastMsgTime = TimeUtils.CurrentTimeDouble();
            friend.InsertData();
        }

        private NodeFriend Row(Func<NodeFriend, bool> match)
        {
            return FindAll<NodeFriend>(contacts).FirstOrDefault(match);
        }

        private static ChatMessage Signal(string from, string to, kWCMessageType type)
        {
            // The sender in the head carries a "/pc" suffix; each signal gets a new message id and
            // chatType 1.
            return new ChatMessage
            {
                messageHead = new MessageHead { from = from + "/pc", to = to, messageId = Guid.NewGuid().ToString("N"), chatType = 1 },
                fromUserId = from, fromUserName = from, toUserId = to, timeSend = TimeUtils.CurrentTimeMillis(), type = (int)type
            };
        }

        private JObject Call(string userId, string path, string query)
        {
            using (var client = new WebClient())
            {
                // Each call mints a new token for that user; the query is appended as given,
                // without escaping.
                return JObject.Parse(client.DownloadString(server.BaseUrl + path + "?access_token=" + server.Store.NewToken(userId) + "&" + query));
            }
        }

        private void Peer(string userId)
        {
            var peer = new SocketCore();
            peer.MessageReceived += m =>
            {
                lock (peerGot)
                {
                    peerGot.Add(m);
                }
            };
            // The peer signs in with its own token and is listed before the wait, so Dispose stops
            // it even if the sign-in times out.
            peer.Start("127.0.0.1", socketPort, userId, server.Store.NewToken(userId));
            peers.Add(peer);
            Until(() => peer.State == SocketConnectionState.Authenticated);
        }

        private ChatMessage PeerGot(Func<ChatMessage, bool> match)
        {
            // Until hands back the first matching message once one has arrived.
            return Until(() =>
            {
                lock (peerGot)
                {
                    return peerGot.FirstOrDefault(match);
                }
            });
        }

        private static void Click(Control control)
        {
            // Invokes the protected handler directly, then pumps so posted work runs.
            Invoke(control, "OnClick", EventArgs.Empty);
            Pump();
        }

        private static void MouseClick(Control control)
        {
            // A left single click at (1, 1), then a pump.
            Invoke(control, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Pump();
        }

        internal static void Invoke(Control control, string method, EventArgs e)
        {
            // The method is looked up by the exact runtime type of e, so an args subclass finds no
            // method and the call fails.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
    }

    /// <summary>The rules the contacts rest on: label selection, the friend tree's rows, the search's sections.</summary>
    public class ContactsRulesTests
    {
        public ContactsRulesTests()
        {
            // The label DAO used below needs the same setup as the other tests.
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
        }

        [Fact]
        public void TheLabelPickerSelectsTheGivenIdsExactlyAndCountsAChoiceOnce()
        {
            FriendLabelDao.Instance.AddFriendLabel(new FriendLabel { groupId = "7", groupName = "七" });
            FriendLabelDao.Instance.AddFriendLabel(new FriendLabel { groupId = "77", groupName = "七七" });
            using (var picker = new FrmRecentLabelSelect())
            {
                // Ids are comma separated, with a trailing comma here; matching is exact, so "77"
                // does not select "7".
                picker.ShowFriend("77,");
                var chips = FindAll<ButtonLabel>(picker).ToDictionary(b => b.data.groupId);
                Assert.True(chips["77"].data.Select);
                Assert.False(chips["7"].data.Select);
                Assert.Equal(1, picker.CurrtCount);
                // Selecting the same label twice counts once; unselecting takes it back off.
                picker.SelectLabel(new FriendLabel { groupId = "7" }, true);
                picker.SelectLabel(new FriendLabel { groupId = "7" }, true);
                Assert.Equal(2, picker.CurrtCount);
                picker.SelectLabel(new FriendLabel { groupId = "7" }, false);
                Assert.Equal(1, picker.CurrtCount);
            }
            FriendLabelDao.Instance.DeleteLabelById("7");
            FriendLabelDao.Instance.DeleteLabelById("77");
        }

        [Fact]
        public void TheFriendTreeFindsAContactsRowOnlyUnderAnOpenTitle()
        {
            var root = new Friendinfo { IsRoot = true, IsExpand = true };
            var shut = new Friendinfo { title = "shut", NodeLevel = 1 };
            var open = new Friendinfo { title = "open", NodeLevel = 1, IsExpand = true };
            shut.childNode.Add(new Friendinfo { Friends = new Friend { UserId = "a" } });
            open.childNode.Add(new Friendinfo { Friends = new Friend { UserId = "b" } });
            open.childNode.Add(new Friendinfo { Friends = new Friend { UserId = "c" } });
            root.childNode.Add(shut);
            root.childNode.Add(open);
            var adapter = new FriendTypeAdapter();
            adapter.BindFriendData(root);
            // The root is no row: shut, open and open's two children make 4 rows, while shut's
            // child is not listed.
            Assert.Equal(4, adapter.GetItemCount());
            Assert.Equal(3, adapter.GetIndexById("c"));
            // A contact under a closed title has no index, so the lookup returns -1.
            Assert.Equal(-1, adapter.GetIndexById("a"));
        }

        [Fact]
        public void TheSearchPutsATitleOverTheFirstHitOfEachSection()
        {
            var adapter = new RecentSearchListAdapter();
            adapter.BindFriendData(new List<Friend>
            {
                new Friend { UserId = "f1" }, new Friend { UserId = "f2" }, new Friend { UserId = "g1", IsGroup = 1 },
                new Friend { UserId = "f1", IsSendRecipt = (int)IMConst.GroupOfInformationType.newsHistoryGorup },
                new Friend { UserId = "g1", IsGroup = 1, IsSendRecipt = (int)IMConst.GroupOfInformationType.newsHistoryGorup },
                new Friend { UserId = "g1", IsGroup = 1, IsSendRecipt = (int)IMConst.GroupOfInformationType.seekGroupMember },
            });
            int[] heights = Enumerable.Range(0, adapter.GetItemCount()).Select(adapter.OnMeasureHeight).ToArray();
            // A section head is 84 high and any other hit 50; contacts f1,f2 give 84,50, the group
            // 84, records 84,50, and the member 84.
            Assert.Equal(new[] { 84, 50, 84, 84, 50, 84 }, heights);
            Assert.True(adapter.IsHeadItem(adapter.GetDatas(3)));
            Assert.False(adapter.IsHeadItem(adapter.GetDatas(4)));
        }
    }
}
