/*
 * Runs group features end to end against a Server started for each test. The constructor points
 * Applicate's HTTP and socket settings at it and installs a WindowsFormsSynchronizationContext so
 * posted UI work runs on the test thread. It then signs 20001 in through ChatMessageManager and
 * opens FrmMain, whose ShowMsgPanel sends chats. Other users act through Call, over HTTP with
 * tokens from server.Store, and through SocketCore peers whose incoming messages collect in
 * peerGot. Tests poll with Until and press controls by calling Control's protected handlers
 * through reflection.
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
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PBMessage;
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
    /// Groups as the program joins them: the main window signed in as 20001 against the server
    /// replacement started here; the other users act through the server's paths (HTTP with their
    /// own tokens) and plain SocketCore clients (needs a display: run under Xvfb).
    /// </summary>
    public class GroupsTests : IDisposable
    {
        private readonly Server server;
        /// <summary>
        /// Kept in a field because Peer connects its clients to this port; HTTP is reached through
        /// server.BaseUrl.
        /// </summary>
        private readonly int socketPort = TestPorts.Free();
        /// <summary>
        /// Captured at construction so Dispose can put back the contexts this class replaces.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        private readonly FrmMain main;
        private readonly ShowMsgPanel panel;
        /// <summary>
        /// One token per user id, filled lazily by Call; 20001's entry is the program's own
        /// Access_Token.
        /// </summary>
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly List<SocketCore> peers = new List<SocketCore>();
        /// <summary>
        /// Filled from each peer's MessageReceived callback, so every read and write locks the
        /// list.
        /// </summary>
        private readonly List<ChatMessage> peerGot = new List<ChatMessage>();

        public GroupsTests()
        {
            // the data folder (and account) DaoTests made: the DAOs remember their tables for the run
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            // The first port is not kept; the second is the socket port that the program and the
            // peers use.
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            // Installed before ChatMessageManager starts, so work posted to
            // Applicate.SyncMainContext lands on this thread's queue and runs when the test pumps.
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Applicate.SyncMainContext = ui;
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            // The same token goes into tokens, so Call as 20001 uses the program's own token.
            Applicate.Access_Token = tokens["20001"] = server.Store.NewToken("20001");
            // These two friends are the pick rows FrmBuildGroups offers; the first test clicks
            // every row and expects three members.
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            // Waits for the socket login before FrmMain opens.
            Until(ChatMessageManager.IsAuthenticated);
            main = new FrmMain();
            main.Show();
            panel = FindAll<ShowMsgPanel>(main).First();
        }

        public void Dispose()
        {
            // Copied with ToList first, since disposing a form changes OpenForms while it is being
            // enumerated. main is disposed last, after Messenger drops it.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
            {
                form.Dispose();
            }
            // The program's socket and the peers close before the server stops.
            ChatMessageManager.ApplicationExit();
            peers.ForEach(p => p.Stop());
            Messenger.Default.Unregister(main);
            main.Dispose();
            server.Stop();
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
        }

        [Fact]
        public void AGroupBuiltFromTheCreateWindowReachesEveryMemberAndItsChatWorks()
        {
            // 20002 connects before the group exists, so it is online to receive the join message.
            Peer("20002");
            var build = new FrmBuildGroups();
            build.Show();
            build.Controls.OfType<TextBox>().First().Text = "建群测试";
            // PickRow is matched by type name; clicking every row picks both friends.
            foreach (Control row in FindAll<Control>(build).Where(c => c.GetType().Name == "PickRow").ToList())
            {
                Click(row);
            }
            Click(FindAll<ButtonEx>(build).Single(b => b.Text == "确定"));

            // Polls the server's rooms until this name has 3 members: the owner and the two picks.
            Room room = Until(() => Rooms().FirstOrDefault(r => r.name == "建群测试" && r.members.Count == 3));
            // Ordered by id: 20001 is the owner with role 1, and 20002 and 20003 joined with role
            // 3.
            Assert.Equal(new[] { 1, 3, 3 }, room.members.OrderBy(m => m.userId).Select(m => m.role));
            // The group is also stored locally as a Friend keyed by the room's jid, with role 1
            // for its owner.
            Friend group = Until(() => FriendDao.Instance.GetByUserId(room.jid));
            Assert.Equal(1, group.Role);
            Assert.Equal(1, RoomMemberDao.Instance.GetMemberRole(room.id, "20001"));
            Until(() => FindAll<RecentChatItem>(main).Any(r => r.Friend.UserId == room.jid));
            ChatMessage joined = PeerGot(m => m.type == (int)kWCMessageType.RoomMemberJoin && m.objectId.Contains("20002"));
            Assert.Equal("张三邀请李四、王五加入群聊", joined.content);
            // the creation's tip and the invitation's, once each
            Until(() => Tips(room.jid).Count == 2);
            Assert.Equal(new[] { "张三创建了群聊", "张三邀请李四、王五加入群聊" }, Tips(room.jid).OrderBy(t => t.timeSend).Select(t => t.content));

            // Opening the group's chat makes it the panel's target, so the text goes out addressed
            // to room.jid.
            Find<RecentListLayout>(main).OpenChat(group);
            panel.OnSendText("大家好", new Dictionary<string, string>());
            Assert.Equal(room.jid, PeerGot(m => m.content == "大家好").messageHead.to);
        }

        [Fact]
        public void AGroupsMembersJoinANewGroupWhenItsCardIsAdded()
        {
            string jid = Guid.NewGuid().ToString("N");
            // 20002 makes a room over HTTP; operationType 2 then adds the ids in the JSON text
            // array, here 20001 and 20003.
            string roomId = (string)Call("20002", "room/add", ("jid", jid), ("name", "朋友群"))["data"]["id"];
            Call("20002", "room/member/update", ("roomId", roomId), ("operationType", "2"), ("text", "[\"20001\",\"20003\"]"));
            // Waits for 20001's local row of the group before opening the build window, which
            // lists that group as a card.
            Until(() => FriendDao.Instance.GetByUserId(jid));
            var build = new FrmBuildGroups();
            build.Show();
            build.Controls.OfType<TextBox>().First().Text = "合群测试";
            USEGroupCard card = FindAll<USEGroupCard>(build).Single(c => c.Group.UserId == jid);
            // Clicking the card adds one USEGrouopsAdded chip. Its × label removes the chip and
            // clears card.Added, and a second click adds it back.
            Click(card);
            Click(FindAll<Label>(FindAll<USEGrouopsAdded>(build).Single()).Single(l => l.Text == "×"));
            Assert.False(card.Added);
            Assert.Empty(FindAll<USEGrouopsAdded>(build));
            Click(card);
            Assert.Equal(jid, FindAll<USEGrouopsAdded>(build).Single().Group.UserId);
            Click(FindAll<ButtonEx>(build).Single(b => b.Text == "确定"));

            // The new room holds the card group's members, 20001, 20002 and 20003, each once.
            Room room = Until(() => Rooms().FirstOrDefault(r => r.name == "合群测试" && r.members.Count == 3));
            Assert.Equal(new[] { "20001", "20002", "20003" }, room.members.Select(m => m.userId).OrderBy(id => id));
        }

        [Fact]
        public void AGroupAnotherUserMakesWithTheUserShowsInTheRecentList()
        {
            string jid = Guid.NewGuid().ToString("N");
            string roomId = (string)Call("20002", "room/add", ("jid", jid), ("name", "李四的群"))["data"]["id"];
            // Only 20001 is added; the group must then appear locally without any step taken by
            // 20001.
            Call("20002", "room/member/update", ("roomId", roomId), ("operationType", "2"), ("text", "[\"20001\"]"));

            Friend group = Until(() => FriendDao.Instance.GetByUserId(jid));
            Assert.Equal("李四的群", group.NickName);
            // Role 3 is stored for an added ordinary member, both on the Friend row and in
            // RoomMemberDao.
            Assert.Equal(3, group.Role);
            Until(() => FindAll<RecentChatItem>(main).Any(r => r.Friend.UserId == jid && r.Friend.Content == "李四邀请张三加入群聊"));
            Assert.Equal(3, RoomMemberDao.Instance.GetMemberRole(roomId, "20001"));
        }

        [Fact]
        public void TheSettingsPanelShowsTheMembersAndTheOwnerMakesAManager()
        {
            Peer("20002");
            Room room = MakeRoom("角色测试", "20002", "20003");
            OpenChat(room.jid);
            FrmSMPGroupSet settings = panel.OpenGroupSettings();
            var info = Find<UseGroupInfo>(settings);
            // Five tiles: add, remove, then the members with 20001 first; the other two are
            // compared sorted.
            Until(() => FindAll<UserMembersinfo>(info).Count() == 5);
            Assert.Equal(new[] { "add", "remove", "20001" }, FindAll<UserMembersinfo>(info).Take(3).Select(t => t.AccessibleName));
            Assert.Equal(new[] { "20002", "20003" }, FindAll<UserMembersinfo>(info).Skip(3).Select(t => t.AccessibleName).OrderBy(id => id));

            // The manage label switches to RoominfoItem cards whose Tag holds each member's role.
            Click(FindAll<Label>(info).Single(l => l.Text == "群管理"));
            RoominfoItem card = FindAll<RoominfoItem>(info).Single(c => c.Userid == "20002");
            Assert.Equal(3, card.Tag);
            Click(card.pic_head);
            // memberMenu is a private field; reflection reaches it so the test can click the
            // set-as-manager item.
            var menu = (ContextMenuStrip)typeof(UseGroupInfo).GetField("memberMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(info);
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "设为管理员").PerformClick();

            // 20002's peer gets a RoomMemberRole message whose objectId is 20002 and whose
            // fileSize carries the new role, 2.
            PeerGot(m => m.type == (int)kWCMessageType.RoomMemberRole && m.objectId == "20002" && m.fileSize == 2);
            // Then the local row, the card's Tag and the server's member each reach role 2.
            Until(() => RoomMemberDao.Instance.GetMemberRole(room.id, "20002") == 2);
            Until(() => FindAll<RoominfoItem>(info).Any(c => c.Userid == "20002" && (int)c.Tag == 2));
            Assert.Equal(2, room.FindMember("20002").role);
        }

        [Fact]
        public void TheOwnerRemovesAMemberFromTheSettingsAndTheMemberLeavesTheList()
        {
            Room room = MakeRoom("移出测试", "20002", "20003");
            OpenChat(room.jid);
            var info = Find<UseGroupInfo>(panel.OpenGroupSettings());
            Until(() => FindAll<UserMembersinfo>(info).Count() == 5);
            // The remove tile reacts to a left mouse click on its AvatarViewx, which lists the
            // members as UseRoleMember rows.
            Invoke(FindAll<AvatarViewx>(FindAll<UserMembersinfo>(info).Single(t => t.AccessibleName == "remove")).Single(), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            UseRoleMember row = FindAll<UseRoleMember>(info).Single(r => r.UserId == "20003");
            Confirming(() => Click(row.Controls["picrole"]));

            // The removal shows on the server, in RoomMemberDao, as a tip, and as one tile fewer
            // (5 to 4).
            Until(() => room.FindMember("20003") == null && RoomMemberDao.Instance.GetRoomMemberById(room.id, "20003") == null);
            Until(() => Tips(room.jid).Any(t => t.content == "张三将王五移出群聊"));
            Until(() => FindAll<UserMembersinfo>(info).Count() == 4);
        }

        [Fact]
        public void AJoinRequestIsApprovedAndAnInvitationCardJoinsAGroup()
        {
            Room room = MakeRoom("验证测试", "20002");
            // 20001, the owner, turns on verification, and the local group row follows with
            // IsNeedVerify 1.
            Call("20001", "room/update", ("roomId", room.id), ("isNeedVerify", "1"));
            Until(() => FriendDao.Instance.GetByUserId(room.jid).IsNeedVerify == 1);
            // From now on, an invite by a non-owner only returns verify 1 and adds nobody.
            Assert.Equal(1, (int)Call("20002", "room/member/update", ("roomId", room.id), ("operationType", "2"), ("text", "[\"20003\"]"))["data"]["verify"]);
            Assert.Null(room.FindMember("20003"));

            // The owner's request message has type RoomIsVerify. Confirming it in FrmInviteToGroup
            // adds 20003 and leaves exactly one invitation tip.
            MessageObject request = Until(() => MessageObjectDao.Instance.GetHistoryMessagesByType(room.jid, kWCMessageType.RoomIsVerify, 1)?.FirstOrDefault());
            var approve = new FrmInviteToGroup();
            approve.SetMessageData(request);
            approve.Show();
            Click(FindAll<Control>(approve).Single(c => c.Name == "btnConfirm"));
            Until(() => room.FindMember("20003") != null && Tips(room.jid).Count(t => t.content == "李四邀请王五加入群聊") == 1);

            // 20002 asks 20001, by a card, into a group 20001 is not in
            Peer("20002");
            string jid = Guid.NewGuid().ToString("N");
            string roomId = (string)Call("20002", "room/add", ("jid", jid), ("name", "卡片群"))["data"]["id"];
            string cardId = Guid.NewGuid().ToString("N");
            // The card goes over 20002's socket as a RoomVerityConfirm chat to 20001, with the
            // room's jid in objectId and its id in fileName.
            peers[0].SendChat(new ChatMessage
            {
                messageHead = new MessageHead { from = "20002/pc", to = "20001", messageId = cardId, chatType = 1 },
                fromUserId = "20002", fromUserName = "李四", toUserId = "20001", timeSend = TimeUtils.CurrentTimeMillis(),
                type = (int)kWCMessageType.RoomVerityConfirm, objectId = jid, fileName = roomId, content = "卡片群"
            });
            // The card is stored in 20001's chat with 20002 and found by its messageId.
            MessageObject card = Until(() => MessageObjectDao.Instance.GetHistoryMessagesByType("20002", kWCMessageType.RoomVerityConfirm, 1)?.FirstOrDefault(m => m.messageId == cardId));
            // used shows that FrmJoinGroup calls back the action given to SetData.
            bool used = false;
            var join = new FrmJoinGroup { InviteUserId = card.fromUserId };
            join.SetData(card, () => used = true);
            join.Show();
            Click(FindAll<Button>(join).Single());
            // The join shows in the callback, the local group row, the server's member list and a
            // tip.
            Until(() => used && FriendDao.Instance.GetByUserId(jid) != null);
            Assert.NotNull(server.Store.FindRoom(jid).FindMember("20001"));
            Until(() => Tips(jid).Any(t => t.content == "张三通过李四的邀请加入了群聊"));
        }

        [Fact]
        public void ANoticeShowsInTheBannerIsReadOnceAndListsInTheNotices()
        {
            Peer("20002");
            string jid = Guid.NewGuid().ToString("N");
            string roomId = (string)Call("20002", "room/add", ("jid", jid), ("name", "公告测试"))["data"]["id"];
            Call("20002", "room/member/update", ("roomId", roomId), ("operationType", "2"), ("text", "[\"20001\"]"));
            Until(() => FriendDao.Instance.GetByUserId(jid));
            // 20002 publishes a notice; the program stores it as a RoomNotice message in the group
            // chat.
            Call("20002", "room/notices/add", ("roomId", roomId), ("text", "周五下午开会"));
            MessageObject notice = Until(() => MessageObjectDao.Instance.GetHistoryMessagesByType(jid, kWCMessageType.RoomNotice, 1)?.FirstOrDefault());

            OpenChat(jid);
            // Opening the chat puts the notice in the banner and opens FrmReadNotice; the server
            // then sets 20001's readNotice to 1.
            Assert.Equal("周五下午开会", Find<Roomannounce>(panel).Content);
            FrmReadNotice read = Until(() => Applicate.GetWindow<FrmReadNotice>());
            Until(() => MemberOf(roomId, "20001")["readNotice"].Value<int>() == 1);
            // Clicking the window's only button sends an IsRead whose content is the notice's
            // messageId, and the stored notice becomes read.
            Click(FindAll<ButtonEx>(read).Single());
            PeerGot(m => m.type == (int)kWCMessageType.IsRead && m.content == notice.messageId);
            Until(() => MessageObjectDao.Instance.GetHistoryMessagesByType(jid, kWCMessageType.RoomNotice, 1).First().isRead == 1);

            // opened again: nothing to read; the notices list it
            Find<RecentListLayout>(main).OpenChat(FriendDao.Instance.GetByUserId("20002"));
            // After switching to 20002's chat and back, the already-read notice opens no window.
            OpenChat(jid);
            Assert.Null(Applicate.GetWindow<FrmReadNotice>());
            // Once loaded, the notices window lists the notice as a label.
            var tips = new FrmGrouptips();
            tips.SetData(FriendDao.Instance.GetByUserId(jid));
            tips.Show();
            tips.LoadData();
            Assert.Contains(FindAll<Label>(tips), l => l.Text == "周五下午开会");
        }

        [Fact]
        public void TheOwnerPublishesANoticeFromTheNoticesWindow()
        {
            Room room = MakeRoom("发布测试", "20002");
            // CurrentRole 1 is the owner's role.
            var tips = new FrmGrouptips { CurrentRole = 1 };
            tips.SetData(FriendDao.Instance.GetByUserId(room.jid));
            tips.Show();
            tips.LoadData();
            FindAll<TextBox>(tips).Single().Text = "新公告";
            Click(FindAll<ButtonEx>(tips).Single(b => b.Text == "发布"));
            Until(() => FindAll<Label>(tips).Any(l => l.Text == "新公告"));
            // The server keeps exactly this one notice for the room.
            Assert.Equal("新公告", server.Store.NoticesOf(room).Single().text);
        }

        [Fact]
        public void ABlacklistedUserLeavesTheGroupAndTheBlacklistWindowTakesThemOff()
        {
            Room room = MakeRoom("黑名单测试", "20002", "20003");
            // Blacklisting 20003 drops its local member row; while 20003 is listed, room/join
            // returns a code other than 1.
            Call("20001", "room/blacklist/add", ("roomId", room.id), ("userId", "20003"));
            Until(() => RoomMemberDao.Instance.GetRoomMemberById(room.id, "20003") == null);
            Assert.Equal(1040105, (int)Call("20003", "room/join", ("roomId", room.id))["resultCode"]);

            var black = new FrmGroupBlacklist();
            black.Show();
            // The window loads the group's blacklist, one row for 20003. Clicking its picture
            // takes 20003 off the list, after which room/join returns 1.
            black.LoadData(FriendDao.Instance.GetByUserId(room.jid));
            UserSelectItem row = Until(() => FindAll<UserSelectItem>(black).SingleOrDefault());
            Assert.Equal("20003", row.Friend.UserId);
            Invoke(row.pictureBox1, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Until(() => server.Store.BlacklistOf(room).Count == 0 && !FindAll<UserSelectItem>(black).Any());
            Assert.Equal(1, (int)Call("20003", "room/join", ("roomId", room.id))["resultCode"]);
        }

        [Fact]
        public void LeavingOrADismissedGroupTakesItOutOfTheRecentList()
        {
            string jid = Guid.NewGuid().ToString("N");
            string roomId = (string)Call("20002", "room/add", ("jid", jid), ("name", "解散测试"))["data"]["id"];
            Call("20002", "room/member/update", ("roomId", roomId), ("operationType", "2"), ("text", "[\"20001\"]"));
            Until(() => FindAll<RecentChatItem>(main).Any(r => r.Friend.UserId == jid));
            // 20002 made this room, so its room/delete dismisses it, and 20001's group row and
            // recent item go away.
            Call("20002", "room/delete", ("roomId", roomId));
            Until(() => FriendDao.Instance.GetByUserId(jid) == null && !FindAll<RecentChatItem>(main).Any(r => r.Friend.UserId == jid));

            Room room = MakeRoom("退出测试", "20002");
            // In 20001's room, room/delete by member 20002 removes only 20002 and adds a leave
            // tip.
            Call("20002", "room/delete", ("roomId", room.id));
            Until(() => RoomMemberDao.Instance.GetRoomMemberById(room.id, "20002") == null && Tips(room.jid).Any(t => t.content == "李四退出了群聊"));
        }

        [Fact]
        public void EachRoleMayDoWhatItsRoleAllows()
        {
            Room room = MakeRoom("规则测试", "20002", "20003");
            // The code returned by every refused call below.
            const int denied = 1040104;
            // an ordinary member removes nobody, sets no role, publishes no notice
            Assert.Equal(denied, Code("20002", "room/member/update", ("roomId", room.id), ("operationType", "3"), ("text", "[\"20003\"]")));
            Assert.Equal(denied, Code("20002", "room/member/update", ("roomId", room.id), ("operationType", "4"), ("userId", "20003"), ("role", "2")));
            Assert.Equal(denied, Code("20002", "room/notices/add", ("roomId", room.id), ("text", "x")));
            Assert.Equal(denied, Code("20002", "room/blacklist/list", ("roomId", room.id)));
            // the owner makes 20002 a manager: a manager removes ordinary members but not the owner
            Assert.Equal(1, Code("20001", "room/member/update", ("roomId", room.id), ("operationType", "4"), ("userId", "20002"), ("role", "2")));
            // As a manager, 20002 still may not set roles or remove the owner, but may publish a
            // notice and remove 20003.
            Assert.Equal(denied, Code("20002", "room/member/update", ("roomId", room.id), ("operationType", "4"), ("userId", "20003"), ("role", "2")));
            Assert.Equal(denied, Code("20002", "room/member/update", ("roomId", room.id), ("operationType", "3"), ("text", "[\"20001\"]")));
            Assert.Equal(1, Code("20002", "room/notices/add", ("roomId", room.id), ("text", "管理员公告")));
            Assert.Equal(1, Code("20002", "room/member/update", ("roomId", room.id), ("operationType", "3"), ("text", "[\"20003\"]")));
            Assert.Null(room.FindMember("20003"));
            // the owner can't leave (only dismiss), nor lose the owner's role
            Assert.Equal(denied, Code("20001", "room/member/update", ("roomId", room.id), ("operationType", "3"), ("text", "[\"20001\"]")));
            Assert.Equal(denied, Code("20001", "room/member/update", ("roomId", room.id), ("operationType", "4"), ("userId", "20001"), ("role", "3")));
            // a non-member reads nothing of the room
            Assert.Equal(1040101, Code("20003", "room/member/get", ("roomId", room.id), ("userId", "20001")));
            // The local database follows: 20002 is a manager and 20003 is gone.
            Until(() => RoomMemberDao.Instance.GetMemberRole(room.id, "20002") == 2 && RoomMemberDao.Instance.GetRoomMemberById(room.id, "20003") == null);
        }

        [Fact]
        public void ANoticeIsUnreadForAllButItsPublisherUntilEachReadsIt()
        {
            Room room = MakeRoom("已读测试", "20002", "20003");
            // Before any notice exists, readNotice is 1.
            Assert.Equal(1, MemberOf(room.id, "20002")["readNotice"].Value<int>());
            Call("20001", "room/notices/add", ("roomId", room.id), ("text", "第一条"));
            Assert.Equal(new[] { 1, 0, 0 }, new[] { "20001", "20002", "20003" }.Select(u => MemberOf(room.id, u)["readNotice"].Value<int>()));
            Call("20002", "room/notices/read", ("roomId", room.id));
            Assert.Equal(new[] { 1, 1, 0 }, new[] { "20001", "20002", "20003" }.Select(u => MemberOf(room.id, u)["readNotice"].Value<int>()));
            // a newer notice is unread again for all but its publisher
            Call("20001", "room/notices/add", ("roomId", room.id), ("text", "第二条"));
            Assert.Equal(new[] { 1, 0, 0 }, new[] { "20001", "20002", "20003" }.Select(u => MemberOf(room.id, u)["readNotice"].Value<int>()));
        }

        /// <summary>A group 20001 makes as the program does (GroupUtils.HttpCreateRoom) with these members, stored here.</summary>
        private Room MakeRoom(string name, params string[] members)
        {
            // Sends the request as the program does, with an empty second argument and the member
            // ids as a JSON array.
            GroupUtils.HttpCreateRoom(name, "", JsonConvert.SerializeObject(members));
            // members.Length + 1 counts the owner, 20001.
            Room room = Until(() => Rooms().FirstOrDefault(r => r.name == name && r.members.Count == members.Length + 1));
            // Then waits for the local group row and every member row, so callers can use the DAOs
            // at once.
            Until(() => FriendDao.Instance.GetByUserId(room.jid) != null && members.All(m => RoomMemberDao.Instance.GetRoomMemberById(room.id, m) != null));
            return room;
        }

        private List<Room> Rooms()
        {
            // The copy is taken under Store.Sync, so callers can read it after the lock is
            // released.
            lock (server.Store.Sync)
            {
                return server.Store.Rooms.Values.ToList();
            }
        }

        private void OpenChat(string jid)
        {
            Find<RecentListLayout>(main).OpenChat(FriendDao.Instance.GetByUserId(jid));
            // Waits until the panel targets this chat, then pumps so the chat's pending UI work
            // runs.
            Until(() => panel.ChooseTarget?.UserId == jid);
            Pump();
        }

        private static List<MessageObject> Tips(string jid)
        {
            // Remind messages are the group's tips; a null result becomes an empty list so Count
            // and Any still work.
            return MessageObjectDao.Instance.GetHistoryMessagesByType(jid, kWCMessageType.Remind) ?? new List<MessageObject>();
        }

        private JObject MemberOf(string roomId, string userId)
        {
            // Each user asks about itself, using its own token.
            return (JObject)Call(userId, "room/member/get", ("roomId", roomId), ("userId", userId))["data"];
        }

        private int Code(string userId, string path, params (string, string)[] values)
        {
            return (int)Call(userId, path, values)["resultCode"];
        }

        /// <summary>A server path called as userId.</summary>
        private JObject Call(string userId, string path, params (string Key, string Value)[] values)
        {
            // Mints and keeps a token the first time a user calls.
            if (!tokens.TryGetValue(userId, out string token))
            {
                tokens[userId] = token = server.Store.NewToken(userId);
            }
            // Appends access_token and escapes each value, but not the keys, into a GET query.
            string query = string.Join("&", values.Append(("access_token", token)).Select(v => v.Item1 + "=" + Uri.EscapeDataString(v.Item2)));
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                try
                {
                    return JObject.Parse(client.DownloadString(server.BaseUrl + path + "?" + query));
                }
                catch (WebException e) when (e.Response != null)
                {
                    // An error status whose response has a body is parsed the same way, so callers
                    // read resultCode either way.
                    return JObject.Parse(new System.IO.StreamReader(e.Response.GetResponseStream()).ReadToEnd());
                }
            }
        }

        private void Peer(string userId)
        {
            var peer = new SocketCore();
            // The callback adds under the same lock that PeerGot reads with.
            peer.MessageReceived += m =>
            {
                lock (peerGot)
                {
                    peerGot.Add(m);
                }
            };
            peer.Start("127.0.0.1", socketPort, userId, server.Store.NewToken(userId));
            peers.Add(peer);
            // Peer returns only once the server has accepted the login.
            Until(() => peer.State == SocketConnectionState.Authenticated);
        }

        private ChatMessage PeerGot(Func<ChatMessage, bool> match)
        {
            return Until(() =>
            {
                lock (peerGot)
                {
                    return peerGot.FirstOrDefault(match);
                }
            });
        }

        /// <summary>A click as the user's, on any control.</summary>
        private static void Click(Control control)
        {
            // OnClick is protected, so it is called through reflection; Pump then runs whatever
            // the handler posted.
            Invoke(control, "OnClick", EventArgs.Empty);
            Pump();
        }

        private static void Invoke(Control control, string method, EventArgs e)
        {
            // The method is looked up on Control, but MethodInfo.Invoke dispatches virtually, so a
            // subclass's override runs.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }
    }
}
