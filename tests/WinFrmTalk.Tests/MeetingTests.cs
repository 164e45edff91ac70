/*
 * Drives the meeting features end to end through real forms. The constructor starts a local
 * Server, points the app's URL and socket settings at it, signs in 20001 with two friends, starts
 * ChatMessageManager and shows FrmMain. Dispose undoes this in reverse order: it closes the extra
 * forms, stops the peers, the manager and the server, and restores the thread's context and
 * background flag. Each test adds SocketCore peers through Peer, whose received messages collect
 * in peerReceived. Tests drive the UI by raising protected event methods and reading private
 * fields, then check both the peers' messages and the Conference objects in the server's store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BaseControls;
using ImServer;
using Newtonsoft.Json.Linq;
using PBMessage;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Meeting;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;
using Xunit;
using static WinFrmTalk.Tests.UiTest;
using Label = System.Windows.Forms.Label;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// Meetings as the program joins them: the main window signed in as 20001 against the server
    /// replacement started here, and plain SocketCore clients (with their own HTTP calls) as 20002
    /// and 20003. The browser and the devices are the stand-ins (needs a display: run under Xvfb).
    /// </summary>
    public class MeetingTests : IDisposable
    {
        /// <summary>
        /// The in-process server whose Store both the UI and the assertions read; Dispose stops it
        /// only after the chat manager and every peer have stopped.
        /// </summary>
        private readonly Server server;
        /// <summary>
        /// Picked in a field initializer, which runs before the constructor body, so Server.Start
        /// and the client settings both see it.
        /// </summary>
        private readonly int socketPort = TestPorts.Free();
        /// <summary>
        /// The thread's previous context and the app's previous main context, captured at
        /// construction so Dispose can put both back for later tests on the same thread.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        /// <summary>
        /// Whether the test thread was a background thread, restored in Dispose after the
        /// constructor forces it to foreground.
        /// </summary>
        private readonly bool wasBackground = Thread.CurrentThread.IsBackground;
        private readonly FrmMain main;
        /// <summary>
        /// Connected peer clients keyed by user id; PeerSend looks up the sender here, so a peer
        /// must be added through Peer before it sends.
        /// </summary>
        private readonly Dictionary<string, SocketCore> peers = new Dictionary<string, SocketCore>();
        /// <summary>
        /// Every message any peer receives; it is written and read only under a lock on itself (see
        /// Peer and Received).
        /// </summary>
        private readonly List<ChatMessage> peerReceived = new List<ChatMessage>();

        public MeetingTests()
        {
            // the DAOs remember their tables for the whole run: use the data folder (and account) DaoTests made
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            // The HTTP port is picked here and the socket port comes from the field; the client
            // settings below point at the same two ports.
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            // the meeting windows take a background thread for the socket's and marshal to the UI
            // thread: the test's thread is the UI thread here
            Thread.CurrentThread.IsBackground = false;
            // The WinForms context becomes both the thread's current context and
            // Applicate.SyncMainContext, so work posted from other threads comes back to this
            // thread's message queue.
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Applicate.SyncMainContext = ui;
            // API calls and uploads both go to the local server's base URL, and the socket
            // connects to loopback on the port picked above.
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            // The token is issued by the server's own store for 20001, so the server accepts the
            // program's HTTP calls.
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            Applicate.Access_Token = server.Store.NewToken("20001");
            // An empty MeetId means no meeting is in progress; the tests later compare it with a
            // meeting id and expect it empty again once a meeting ends.
            Applicate.MeetId = "";
            // Both peers are stored as normal-status friends so FriendDao.GetByUserId finds them
            // for invitations, calls and sharing.
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            // The main window is created only after the chat manager reports it is authenticated.
            ChatMessageManager.Start();
            Until(ChatMessageManager.IsAuthenticated);
            main = new FrmMain();
            main.Show();
        }

        public void Dispose()
        {
            // The other forms are copied into a list first, since closing a form changes
            // Application.OpenForms during the loop; each is unregistered from Messenger before it
            // closes.
            foreach (FrmBase form in Application.OpenForms.OfType<FrmBase>().Where(f => f != main).ToList())
            {
                Messenger.Default.Unregister(form);
                form.isClosed = true;
                form.Close();
            }
            // Global state the tests change is reset before the sockets stop: the meeting id, the
            // running flag and the waiting sound.
            Applicate.MeetId = "";
            Program.IsRuning = false;
            MeetingManager.Instance.StopWiatSound();
            ChatMessageManager.ApplicationExit();
            foreach (SocketCore peer in peers.Values)
            {
                peer.Stop();
            }
            // The main window goes only after the chat manager and peers have stopped; the server
            // and the thread's context follow, mirroring the constructor.
            Messenger.Default.Unregister(main);
            main.Dispose();
            server.Stop();
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
            Thread.CurrentThread.IsBackground = wasBackground;
        }

        [Fact]
        public void TheMeetingEntryPagesTheRecordsSearchesOpensAndDeletesThem()
        {
            // Records start an hour back and lie one second apart, so their times follow the
            // loop's order; 55 ended ones plus one running one give 56 for the paging checks.
            long start = TimeUtils.CurrentTimeMillis() - 3600000;
            for (int i = 1; i <= 55; i++)
            {
                Record("记录" + i, start + i * 1000, true);
            }
            // The running record starts at start + 60000, later than every ended one (start +
            // 55000 at most), so it is newest.
            Conference running = Record("进行中", start + 60000, false);
            var launcher = Find<MeetingListLayout>(main);
            main.ShowNavPanel(launcher);
            var records = Find<UseMeetingInfo>(main);
            Assert.True(records.Visible);
            var adapter = Field<MeetReocrdAdapter>(records, "mAdapter");
            // The first page holds 30 of the 56 records, and the newest, the running meeting,
            // comes first.
            Until(() => adapter.GetItemCount() == 30);
            Assert.Equal("进行中", adapter.GetData(0).title);
            // Footer invokes the list's FooterRefresh delegate; the second page brings the
            // remaining 26, so 30 + 26 = 56.
            Footer(records);
            Until(() => adapter.GetItemCount() == 56);
            // a page shorter than the 30 asked for is the last
            Footer(records);
            Pump();
            // After the short page, one more footer refresh leaves page_index at 1.
            Assert.Equal(1, Field<int>(records, "page_index"));

            // The search keeps only titles containing 记录5: that title and 记录50 to 记录55, seven in
            // all. The titles are sorted before comparing because the adapter's order is not
            // checked; clearing the search restores all 56.
            launcher.SearchText("记录5");
            Assert.Equal(new[] { "记录5", "记录50", "记录51", "记录52", "记录53", "记录54", "记录55" }, Enumerable.Range(0, adapter.GetItemCount()).Select(i => adapter.GetData(i).title).OrderBy(t => t));
            launcher.SearchText("");
            Assert.Equal(56, adapter.GetItemCount());

            // a running meeting stays; an ended one leaves the caller's records
            adapter.ItemDeletion(adapter.GetData(0));
            // Index 1 is read after the first deletion: the running meeting still holds index 0,
            // so this is the newest ended record.
            MeetInfo ended = adapter.GetData(1);
            adapter.ItemDeletion(ended);
            // The server's DeletedBy lists are checked only after the row has left the adapter,
            // that is, once FindIndexById returns -1.
            Until(() => adapter.FindIndexById(ended.meetId) == -1);
            Assert.Empty(running.DeletedBy);
            Assert.Contains("20001", server.Store.FindConference(ended.meetId).DeletedBy);

            // Clicking a record opens FrmMeetDetails; the test waits until one of that window's
            // labels shows the clicked title.
            MeetInfo shown = adapter.GetData(1);
            adapter.ItemClick(shown);
            FrmMeetDetails details = Until(Window<FrmMeetDetails>);
            Until(() => FindAll<Label>(details).Any(l => l.Text == shown.title));
        }

        [Fact]
        public void AnInstantMeetingOpensItsRoomInvitesTheChosenFriendAndEndsForEveryone()
        {
            // Start invites 20002; a voice meeting is stored with server type 2, the same code the
            // mapping test checks.
            Peer("20002");
            FrmMeetMain room = Start(MeetType.voice, "周会", FriendDao.Instance.GetByUserId("20002"));
            Conference meeting = Meeting("周会");
            Assert.Equal(2, meeting.type);
            Until(() => Applicate.MeetId == meeting.meetId);
            // The invitation reaches the peer as AudioMeetingInvite with the meeting id in
            // objectId, and the server records one call for that member.
            ChatMessage invite = PeerGot(m => m.type == (int)kWCMessageType.AudioMeetingInvite);
            Assert.Equal(meeting.meetId, invite.objectId);
            Until(() => meeting.Member("20002")?.callRecords.Count == 1);

            // 20002 joins over HTTP with silence 1; its row then appears in the room's member
            // list.
            Api("20002", "conference/add", "conferenceID", meeting.meetId, "silence", "1");
            Until(() => FindAll<MeetingUserItem>(room).Any(i => i.UserId == "20002"));
            // The long unbroken link forces the chat box to wrap it; the chat button then shows
            // its unread dot.
            PeerSend("20002", meeting.meetId, true, kWCMessageType.Text, "大家好, 资料在 https://example.com/a/very/long/path/0123456789/abcdefghijklmnopqrstuvwxyz/0123456789/END");
            MeetTextButton chat = FindAll<MeetTextButton>(room).Single(b => b.TextDest == "聊天");
            Until(() => chat.DrawDot);
            // the chat's row is as high as the lines its box wraps the message into
            Raise(chat, "OnClick", EventArgs.Empty);
            // The chat row is the RichTextBox in the chat list whose text starts with the sender's
            // nickname and the message.
            RichTextBox row = Until(() => FindAll<RichTextBox>(Find<MeetChatsListLayout>(room)).FirstOrDefault(b => b.Text.StartsWith("李四: 大家好")));
            Pump();
            // The line count is the last character's line index plus one. The range allows 3 or 4
            // lines, and the last character's position must lie inside the box's height and width.
            int lines = row.GetLineFromCharIndex(row.TextLength - 1) + 1;
            Assert.InRange(lines, 3, 4);
            System.Drawing.Point end = row.GetPositionFromCharIndex(row.TextLength - 1);
            Assert.True(end.Y + row.Font.Height <= row.Height && end.X < row.Width);

            // the host leaves: the pop-up ends it for everyone
            Raise(FindAll<MeetTextButton>(room).Single(b => b.TextDest == "离开"), "OnClick", EventArgs.Empty);
            // As host, leaving opens FrmMeetCloseTip. Its CloseClick ends the meeting: the peer
            // gets MeetClose, the room closes, the server stores an end time and MeetId is
            // cleared.
            Until(Window<FrmMeetCloseTip>).CloseClick();
            Assert.Equal(meeting.meetId, PeerGot(m => m.type == (int)kWCMessageType.MeetClose).objectId);
            Until(() => Window<FrmMeetMain>() == null);
            Assert.True(meeting.endTime > 0);
            Assert.Equal("", Applicate.MeetId);
        }

        [Fact]
        public void JoiningByIdTakesItsDigitsKeepsTheMicOfAVoiceMeetingAndEndsWithTheHost()
        {
            Peer("20002");
            // The peer creates a voice meeting (type 2) over HTTP and joins it, so it is the host.
            string id = (string)Api("20002", "conference/create", "title", "晨会", "type", "2")["meetId"];
            Api("20002", "conference/add", "conferenceID", id);
            FrmJoinMeet join;
            Program.IsRuning = true; // the devices (stand-ins) are listed on load
            try
            {
                join = new FrmJoinMeet();
            }
            finally
            {
                Program.IsRuning = false;
            }
            join.Show();
            Pump();
            // The audio button is clicked before joining; the server afterwards records silence 1
            // for 20001.
            Raise(Field<Control>(join, "BtnAudio"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            TextBox box = Find<TextBox>(join);
            // 1234 names no meeting on the server, so this click must not make 20001 a member.
            box.Text = "1234";
            Raise(join.btnInviteFrds, "OnClick", EventArgs.Empty);
            Pump();
            Assert.Null(server.Store.FindConference(id).Member("20001"));

            // With the real id, the join window closes, the room opens and the peer gets
            // MeetMemberJoin from 20001.
            box.Text = id;
            Raise(join.btnInviteFrds, "OnClick", EventArgs.Empty);
            Until(() => Window<FrmMeetMain>() != null && Window<FrmJoinMeet>() == null);
            Assert.Equal(1, server.Store.FindConference(id).Member("20001").silence);
            PeerGot(m => m.type == (int)kWCMessageType.MeetMemberJoin && m.fromUserId == "20001");

            // The peer, as host, terminates the meeting over HTTP and the room closes on this
            // side.
            Api("20002", "conference/terminate", "conferenceID", id);
            Until(() => Window<FrmMeetMain>() == null);
        }

        [Fact]
        public void TheHostMutesKicksAndHandsOverTheMeeting()
        {
            Peer("20002");
            FrmMeetMain room = Start(MeetType.video, "评审");
            Conference meeting = Meeting("评审");
            Api("20002", "conference/add", "conferenceID", meeting.meetId);
            MeetingUserItem row = Until(() => FindAll<MeetingUserItem>(room).FirstOrDefault(i => i.UserId == "20002"));

            // Mute-all sends MeetMemberListAudio with content 0.
            Raise(FindAll<ButtonEx>(room).Single(b => b.Text == "全员禁音"), "OnClick", EventArgs.Empty);
            Assert.Equal("0", PeerGot(m => m.type == (int)kWCMessageType.MeetMemberListAudio).content);
            // another's microphone is only asked to open
            row.MemberMute(row.itemData);
            Assert.Equal("20002", PeerGot(m => m.type == (int)kWCMessageType.MeetRequestAudio).toUserId);

            // A kick sends MeetMemberExit to 20002 with non-empty content, unlike the plain leave
            // at the end, whose content is empty; the server then marks the member offline.
            Menu(room, row, "踢出会议");
            Assert.Equal("20002", PeerGot(m => m.type == (int)kWCMessageType.MeetMemberExit && !string.IsNullOrEmpty(m.content)).toUserId);
            Until(() => FindAll<MeetingUserItem>(room).All(i => i.UserId != "20002"));
            Assert.False(meeting.Member("20002").Online);

            // 20002 rejoins so a row exists again for the menu; making it admin hands over the
            // host role, so the stored userId becomes 20002.
            Api("20002", "conference/add", "conferenceID", meeting.meetId);
            row = Until(() => FindAll<MeetingUserItem>(room).FirstOrDefault(i => i.UserId == "20002"));
            Menu(room, row, "设为管理员");
            Assert.Equal("20002", PeerGot(m => m.type == (int)kWCMessageType.MeetMemberRole).content);
            Assert.Equal("20002", meeting.userId);

            // no longer the host: leaving only exits
            Pump();
            // The exit from 20001 carries empty content, and endTime stays 0 because the meeting
            // was not ended.
            Raise(FindAll<MeetTextButton>(room).Single(b => b.TextDest == "离开"), "OnClick", EventArgs.Empty);
            Until(() => Window<FrmMeetMain>() == null);
            PeerGot(m => m.type == (int)kWCMessageType.MeetMemberExit && m.fromUserId == "20001" && string.IsNullOrEmpty(m.content));
            Assert.Equal(0, meeting.endTime);
        }

        [Fact]
        public void AScheduledMeetingIsAnnouncedToItsInviteesEditedAndCancelled()
        {
            Peer("20002");
            // Program.IsRuning stays true for the rest of this test, including the edit form
            // opened later; Dispose sets it back.
            Program.IsRuning = true; // the schedule form applies its default times and the edited meeting on load
            var schedule = new FrmAdvanceMeet();
            schedule.Show();
            Pump();
            UseAdvanceMeet form = Find<UseAdvanceMeet>(schedule);
            Field<TextBox>(form, "tb_title").Text = "季度计划";
            // AppenUserRange receives a one-friend dictionary, as picking 20002 would; the stored
            // meeting lists the creator 20001 first.
            Call(form, "AppenUserRange", new Dictionary<string, Friend> { ["20002"] = FriendDao.Instance.GetByUserId("20002") });
            Raise(schedule.btnInviteFrds, "OnClick", EventArgs.Empty);
            Conference meeting = Until(() => server.Store.Conferences.Values.FirstOrDefault(c => c.title == "季度计划"));
            Assert.Equal(new[] { "20001", "20002" }, meeting.userIds);
            Assert.True(meeting.startTime > TimeUtils.CurrentTimeMillis());
            // The announcement reaches the peer from MeetingApi.NoticeUser; locally the
            // MeetAdvance message is saved under the meeting id, and the notice account is stored
            // as a normal friend.
            Assert.Equal(MeetingApi.NoticeUser, PeerGot(m => m.type == (int)kWCMessageType.MeetAdvance).fromUserId);
            Until(() => MessageObjectDao.Instance.GetMeetAdvance(meeting.meetId) != null);
            Assert.Equal((int)FriendStatus.FRIEND_STATUS_NORMAL, FriendDao.Instance.GetByUserId(MeetingApi.NoticeUser).Status);

            // The details window loads the meeting by id alone; the first schedule window must be
            // gone before the edit menu opens a new one.
            var details = new FrmMeetDetails();
            details.Show();
            details.LoadMeetingDetails(new MeetInfo { meetId = meeting.meetId });
            Until(() => FindAll<Label>(details).Any(l => l.Text == "季度计划"));
            Until(() => Window<FrmAdvanceMeet>() == null);
            Field<ToolStripMenuItem>(details, "menu_item_edit").PerformClick();
            FrmAdvanceMeet edit = Until(Window<FrmAdvanceMeet>);
            TextBox title = Field<TextBox>(Find<UseAdvanceMeet>(edit), "tb_title");
            Until(() => title.Text == "季度计划");
            // Saving the edit sends another MeetAdvance whose content carries the new title, and
            // the server's stored title follows.
            title.Text = "季度计划二";
            Raise(edit.btnInviteFrds, "OnClick", EventArgs.Empty);
            PeerGot(m => m.type == (int)kWCMessageType.MeetAdvance && m.content.Contains("季度计划二"));
            Assert.Equal("季度计划二", meeting.title);
            Assert.Equal("-1", meeting.minutesFront); // no reminder, as scheduled

            // Cancelling sends MeetAdvanceCancel and removes the meeting from the server's store.
            Field<ToolStripMenuItem>(details, "menu_item_cancel").PerformClick();
            PeerGot(m => m.type == (int)kWCMessageType.MeetAdvanceCancel);
            Assert.Null(server.Store.FindConference(meeting.meetId));
        }

        [Fact]
        public void ACallRingsIsAnsweredAndEndsOnceWhileAnotherCallerHearsTheLineIsBusy()
        {
            Peer("20002");
            Peer("20003");
            // 20001 calls 20002 by video: the peer gets VideoChatAsk and the dial window opens.
            // PhoneCalling from the peer then replaces the dial window with the video window.
            ChatMessageManager.SendAskMeetMessage(FriendDao.Instance.GetByUserId("20002"), MeetType.video);
            PeerGot(m => m.type == (int)kWCMessageType.VideoChatAsk);
            Until(Window<FrmMeetingDial>);
            PeerSend("20002", "20001", false, kWCMessageType.PhoneCalling);
            Until(() => Window<FrmMeetingVideo>() != null && Window<FrmMeetingDial>() == null);

            // While the line is busy, a call from 20003 is answered with AudioMeetingSetSpeaker to
            // 20003, and no answer window opens.
            PeerSend("20003", "20001", false, kWCMessageType.AudioChatAsk);
            Assert.Equal("20003", PeerGot(m => m.type == (int)kWCMessageType.AudioMeetingSetSpeaker).toUserId);
            Assert.Null(Window<FrmMeetingAnswer>());

            // the other side hangs up; the call is not ended a second time from here
            PeerSend("20002", "20001", false, kWCMessageType.VideoChatEnd);
            Until(() => Window<FrmMeetingVideo>() == null);
            Pump();
            // No peer received a VideoChatEnd, so the hang-up was not sent back; locally, the last
            // message with 20002 is the end record.
            Assert.Empty(Received(m => m.type == (int)kWCMessageType.VideoChatEnd));
            Assert.Equal(kWCMessageType.VideoChatEnd, MessageObjectDao.Instance.GetLastMessage("20002").type);

            // With the line free, 20003's call opens the answer window. Answering sends
            // PhoneCalling to 20003, and closing the video window sends exactly one AudioChatEnd.
            PeerSend("20003", "20001", false, kWCMessageType.AudioChatAsk);
            FrmMeetingAnswer answer = Until(Window<FrmMeetingAnswer>);
            Raise(FindAll<ButtonEx>(answer).Single(b => b.Text == "接听"), "OnClick", EventArgs.Empty);
            PeerGot(m => m.type == (int)kWCMessageType.PhoneCalling && m.toUserId == "20003");
            Until(Window<FrmMeetingVideo>).Close();
            PeerGot(m => m.type == (int)kWCMessageType.AudioChatEnd);
            Pump();
            Assert.Single(Received(m => m.type == (int)kWCMessageType.AudioChatEnd));
        }

        [Fact]
        public void TheWalkieTalkieTakesAndGivesBackTheFloor()
        {
            Peer("20002");
            Start(MeetType.tell, "对讲");
            Conference meeting = Meeting("对讲");
            Assert.Equal(3, meeting.type);
            // Start returns null for this kind, so the talk window is looked up among the open
            // forms.
            FrmMeetingSpeech1 talk = Until(Window<FrmMeetingSpeech1>);
            var members = Field<Dictionary<string, SpeechInfo>>(talk, "memList");
            Until(() => members.ContainsKey("20001"));
            // The peer joins the socket room and the meeting before announcing TYPE_TALK_JOIN. The
            // window replies with TYPE_TALK_ONLINE from 20001 and adds 20002 to memList.
            peers["20002"].JoinRoom(meeting.meetId, 20);
            Api("20002", "conference/add", "conferenceID", meeting.meetId);
            PeerSend("20002", meeting.meetId, true, kWCMessageType.TYPE_TALK_JOIN);
            PeerGot(m => m.type == (int)kWCMessageType.TYPE_TALK_ONLINE && m.fromUserId == "20001");
            Until(() => members.ContainsKey("20002"));

            var button = Field<PictureBox>(talk, "btnSpeech");
            // The request's timeSend is kept to build a release 5000 ms older below.
            ChatMessage request = PeerSend("20002", meeting.meetId, true, kWCMessageType.TYPE_TALK_REQUEST);
            Until(() => !button.Enabled);
            Assert.Equal("李四正在说话", Field<Label>(talk, "tvTouchText").Text);
            // a signal older than the last one handled is dropped
            PeerSend("20002", meeting.meetId, true, kWCMessageType.TYPE_TALK_RELEASE, "", request.timeSend - 5000);
            Pump();
            Assert.False(button.Enabled);
            // A current release from the floor holder enables the button again.
            PeerSend("20002", meeting.meetId, true, kWCMessageType.TYPE_TALK_RELEASE);
            Until(() => button.Enabled);

            // Mouse down asks for the floor and mouse up gives it back; each is sent from 20001.
            Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            PeerGot(m => m.type == (int)kWCMessageType.TYPE_TALK_REQUEST && m.fromUserId == "20001");
            Raise(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            PeerGot(m => m.type == (int)kWCMessageType.TYPE_TALK_RELEASE && m.fromUserId == "20001");

            // leaving while another is in only exits
            talk.Close();
            // Closing sends TYPE_TALK_LEFT; with 20002 still in, the server marks 20001 offline
            // and endTime stays 0.
            PeerGot(m => m.type == (int)kWCMessageType.TYPE_TALK_LEFT);
            Until(() => Window<FrmMeetingSpeech1>() == null);
            Assert.False(meeting.Member("20001").Online);
            Assert.Equal(0, meeting.endTime);
        }

        [Fact]
        public void AGroupsRunningMeetingShowsABannerThatJoinsIt()
        {
            Peer("20002");
            // The group friend's RoomId r1 ties this chat to the meeting the peer creates with
            // roomId r1.
            new Friend { UserId = "room1", NickName = "测试群", RoomId = "r1", IsGroup = 1, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            string id = (string)Api("20002", "conference/create", "title", "群会", "type", "2", "roomId", "r1")["meetId"];
            Api("20002", "conference/add", "conferenceID", id);
            ShowMsgPanel panel = Find<ShowMsgPanel>(main);
            panel.SwitchFriend(FriendDao.Instance.GetByUserId("room1"));
            GroupMeetingTip banner = Find<GroupMeetingTip>(panel);
            // Opening the group's chat shows the banner once the group's meetingStatus is 1.
            Until(() => banner.Visible && panel.ChooseTarget.meetingStatus == 1);

            // The banner's label click goes through Answer, as the kick menu does; then the room
            // opens and the server marks 20001 online.
            Answer(() => Raise(Field<Label>(banner, "lblTip"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            Until(() => Window<FrmMeetMain>() != null && server.Store.FindConference(id).Member("20001")?.Online == true);

            // When the host terminates, the room closes, the banner hides and the group's last
            // message is an AudioChatEnd.
            Api("20002", "conference/terminate", "conferenceID", id);
            Until(() => Window<FrmMeetMain>() == null && !banner.Visible);
            Assert.Equal(kWCMessageType.AudioChatEnd, MessageObjectDao.Instance.GetLastMessage("room1").type);
        }

        [Fact]
        public void MeetingTypesMapBetweenTheServersCodesAndTheKinds()
        {
            // HttpTypeToMeet maps 0 and 1 to video, 2 to voice, 3 to tell, 4 to class_video and 9
            // to video.
            Assert.Equal(new[] { MeetType.video, MeetType.video, MeetType.voice, MeetType.tell, MeetType.class_video, MeetType.video },
                new[] { 0, 1, 2, 3, 4, 9 }.Select(MeetingManager.HttpTypeToMeet).ToArray());
            using (var create = new FrmCreateMeet())
            {
                // ToTypeInt maps back: voice 2, video 1, tell 3, class_video 4, and both unkown
                // and screen 1.
                Assert.Equal(new[] { 2, 1, 3, 4, 1, 1 }, new[] { MeetType.voice, MeetType.video, MeetType.tell, MeetType.class_video, MeetType.unkown, MeetType.screen }
                    .Select(t => { create.meetType = t; return create.ToTypeInt(); }).ToArray());
            }
            // With no call or meeting in progress, the busy-line check is false.
            Assert.False(MeetingManager.Instance.GetMeetBusyLined());
        }

        // the program's way in: the launcher's create window, with a title and invitees
        private FrmMeetMain Start(MeetType type, string title, params Friend[] invite)
        {
            // The type and invitees are set before Show; the title goes into the form's first
            // TextBox. The form closes itself once creation is done. A tell meeting opens
            // FrmMeetingSpeech1 rather than FrmMeetMain, so null is returned for it.
            var create = new FrmCreateMeet();
            create.SetMeetType(type);
            create.SetInviteFriend(invite.ToList());
            create.Show();
            Find<TextBox>(create).Text = title;
            Raise(create.btnInviteFrds, "OnClick", EventArgs.Empty);
            Until(() => Window<FrmCreateMeet>() == null);
            return type == MeetType.tell ? null : Until(Window<FrmMeetMain>);
        }

        private Conference Meeting(string title)
        {
            // Matches by title, so titles must be unique within a test; the first stored match is
            // returned once one exists.
            return Until(() => server.Store.Conferences.Values.FirstOrDefault(c => c.title == title));
        }

        private Conference Record(string title, long time, bool ended)
        {
            // Writes straight into the server's store, hosted by 20003 with 20001 as an answered
            // member, so the record is among 20001's records without an HTTP call. Ended records
            // last one minute (time + 60000); running ones keep endTime 0.
            Conference c = server.Store.NewConference();
            c.title = title;
            c.type = 1;
            c.userId = "20003";
            c.createTime = c.startTime = time;
            c.endTime = ended ? time + 60000 : 0;
            c.userList.Add(new ConferenceUser { userId = "20001", userName = "张三", answer = 1 });
            return c;
        }

        // the right-click menu of a member's row, its item confirmed
        private static void Menu(FrmMeetMain room, MeetingUserItem row, string item)
        {
            // The right click opens the member list's rightMenuStrip; the item with the given text
            // is clicked inside Answer.
            Raise(row, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
            var menu = Field<ContextMenuStrip>(Find<MeetMemberListLayout>(room), "rightMenuStrip");
            Answer(() => menu.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick());
        }

        private static void Footer(UseMeetingInfo records)
        {
            // FooterRefresh is a non-public delegate field of SuperListView, read by reflection
            // and invoked with no arguments.
            var list = Find<TestListView.SuperListView>(records);
            ((Delegate)typeof(TestListView.SuperListView).GetField("FooterRefresh", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list)).DynamicInvoke();
        }

        private void Peer(string userId)
        {
            var peer = new SocketCore();
            // The handler is attached before Start, so no message arriving after login is missed;
            // it locks peerReceived as Received does.
            peer.MessageReceived += m =>
            {
                lock (peerReceived)
                {
                    peerReceived.Add(m);
                }
            };
            // Each peer gets its own token from the store and is waited on until authenticated, so
            // later sends follow the login.
            peer.Start("127.0.0.1", socketPort, userId, server.Store.NewToken(userId));
            peers[userId] = peer;
            Until(() => peer.State == SocketConnectionState.Authenticated);
        }

        private ChatMessage PeerSend(string from, string to, bool isGroup, kWCMessageType type, string content = "", long timeSend = 0)
        {
            // Builds the message a peer client sends: the from address gets /pc, chatType is 3 for
            // a group and 1 otherwise, and the id is a new 32-hex-digit GUID. The time is now
            // unless timeSend is given, and objectId is the sender.
            var m = new ChatMessage
            {
                messageHead = new MessageHead { from = from + "/pc", to = to, messageId = Guid.NewGuid().ToString("N"), chatType = isGroup ? 3 : 1 },
                fromUserId = from, fromUserName = server.Store.FindUser(from).nickname, toUserId = to,
                timeSend = timeSend == 0 ? TimeUtils.CurrentTimeMillis() : timeSend, type = (int)type, content = content, objectId = from
            };
            // A failed send fails the test here rather than as a later wait on a message that
            // never comes.
            Assert.True(peers[from].SendChat(m));
            return m;
        }

        private List<ChatMessage> Received(Func<ChatMessage, bool> match)
        {
            lock (peerReceived)
            {
                // A snapshot list is returned, so callers can enumerate it while peers keep
                // adding.
                return peerReceived.Where(match).ToList();
            }
        }

        private ChatMessage PeerGot(Func<ChatMessage, bool> match)
        {
            // Returns the first matching message, waiting until one exists; nothing is removed, so
            // the same match later returns the same message.
            return Until(() => Received(match).FirstOrDefault());
        }

        // An HTTP call of a peer; returns its data.
        private JToken Api(string userId, string path, params string[] pairs)
        {
            // Each call gets a fresh token for the user. Pairs are read as name and value, a
            // trailing odd name is skipped, and only values are escaped. Example: conferenceID, X,
            // silence, 1 gives access_token=T&conferenceID=X&silence=1.
            var query = new StringBuilder("access_token=" + server.Store.NewToken(userId));
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                query.Append('&').Append(pairs[i]).Append('=').Append(Uri.EscapeDataString(pairs[i + 1]));
            }
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                // Any resultCode other than 1 fails the test; the data member is returned for
                // callers to index.
                JObject reply = JObject.Parse(web.DownloadString(server.BaseUrl + path + "?" + query));
                Assert.Equal(1, (int)reply["resultCode"]);
                return reply["data"];
            }
        }

        private static T Window<T>() where T : Form
        {
            // Disposed forms are skipped, and null means none is open, which the tests use to wait
            // for a window to close.
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => !f.IsDisposed);
        }
    }
}
