/*
 * Drives the live-room windows of the signed-in main window through their own controls, then
 * checks the window state and also what the server and a peer client saw. Most tests first connect
 * the members they need as socket peers with Peer, then open the group's chat with OpenGroup and
 * reach the live windows through the chat toolbar's live button (LiveButton). Rooms are created
 * over HTTP with Create and started or stopped with Api. PeerGot waits until some peer has
 * received a matching message. The constructor resets two static values, so a live announced or a
 * window closed in one test cannot change what the next one sees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MediaLibrary;
using MediaLibrary.Utils;
using Newtonsoft.Json.Linq;
using PBMessage;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Live;
using WinFrmTalk.Model;
using WinFrmTalk.View;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// Live rooms as the program joins them (MainWindowTests: 20001 signed in, owner of 测试群 r1, with
    /// 20002 and 20003 as members); stream, camera and renderer are stand-ins.
    /// </summary>
    public class LiveTests : MainWindowTests
    {
        public LiveTests()
        {
            // The list of known lives is static, so without clearing it a live from an earlier
            // test could still be found for r1 and change what the banner and ExistRoomLive
            // report.
            LiveRoomNotice.lives.Clear();
            // a room is not opened again within 2 s of a live window closing
            Applicate.ColseLiveTime = 0;
        }

        /// <summary>
        /// Create passes an empty liveRoomId for all three rooms, yet every row in the list opened
        /// from the group reports r1.
        /// </summary>
        [Fact]
        public void MyLiveRoomsShowTheirStatusOneIsDeletedAndOneIsRestartedInTheGroup()
        {
            Peer("20002");
            string ended = Create("20001", "已下播的直播", null);
            string live = Create("20001", "直播中的直播", null);
            string other = Create("20001", "另一个已下播的直播", null);
            Api("20001", "liveRoom/start", "roomId", live);
            OpenGroup();
            FrmMyLiveList list = LiveButton<FrmMyLiveList>();
            var adapter = Field<MyLiveListAdapter>(list, "lhAdapter");
            Until(() => adapter.GetItemCount() == 3);
            Assert.All(adapter.data, l => Assert.Equal("r1", l.liveRoomId));
            // Until repeats the lambda while it returns null, so this waits for all three rows.
            // Keying by roomId keeps the checks below free of list order.
            Dictionary<string, MyLiveItem> rows = Until(() => FindAll<MyLiveItem>(list).Count() == 3 ? FindAll<MyLiveItem>(list).ToDictionary(r => r.roomId) : null);
            Assert.Equal("（已结束）", Field<Label>(rows[ended], "lblStatus").Text);
            Assert.Equal("（直播中）", Field<Label>(rows[live], "lblStatus").Text);

            // The delete handler works on selectionItem, so setting that field picks the row, and
            // the menu handler is then called directly.
            list.selectionItem = rows[live];
            Call(list, "tsmiDelete_Click", null, EventArgs.Empty);
            Until(() => adapter.GetItemCount() == 2);
            // The deletion reaches the server too: its own list for 20001 also drops to two.
            Assert.Equal(2, ((JArray)Api("20001", "liveRoom/myLiveRoomList")).Count);
            Raise(rows[other], "OnMouseClick", Left);
            FrmMyLiveRestart restart = Until(Window<FrmMyLiveRestart>);
            Raise(rows[ended], "OnMouseClick", Left); // the open window takes the room clicked last
            Assert.Equal("直播已结束", Field<Label>(restart, "lblStatus").Text);

            // restarted from the group's list: live again, in the group
            Raise(Field<Control>(restart, "btnStartLive"), "OnMouseClick", Left);
            Until(Window<FrmLive>);
            // Restarting tells the group: the RoomLiveStart message the peer receives names the
            // restarted room, not a new one.
            Assert.Equal(ended, PeerGot(m => m.type == (int)kWCMessageType.RoomLiveStart).objectId);
            JToken room = Api("20001", "liveRoom/get", "roomId", ended);
            // After the restart the server reports status 1 (the same value the freshly started
            // room has in the next test) and ties the room to the group r1.
            Assert.Equal((1, "r1"), ((int)room["status"], (string)room["liveRoomId"]));
        }

        [Fact]
        public void ALiveCreatedInTheGroupOpensItsRoomAndTellsTheGroupAndNeedsDevices()
        {
            // 20002 is connected first so that it is there to receive the group's RoomLiveStart
            // message.
            Peer("20002");
            OpenGroup();
            FrmCreateLive create = CreateForm();
            Raise(Field<Control>(create, "btnStartLive"), "OnMouseClick", Left);
            FrmLive room = Until(Window<FrmLive>);
            // The creator's own live window offers the close-live button.
            Assert.True(room.usertitle.isShowCloseLive);
            JObject made = (JObject)((JArray)Api("20001", "liveRoom/myLiveRoomList")).First();
            Assert.Equal(("r1", 1, "新直播"), ((string)made["liveRoomId"], (int)made["status"], (string)made["name"]));
            ChatMessage start = PeerGot(m => m.type == (int)kWCMessageType.RoomLiveStart);
            // The start message names the new room as its object and is addressed to the group jid
            // room1, not to r1.
            Assert.Equal(((string)made["roomId"], "room1"), (start.objectId, start.messageHead.to));

            // without a camera the code's own tip shows and no room opens
            MediaHelper.Cameras = new List<DeviceInfo>();
            FrmCreateLive again = CreateForm();
            Raise(Field<Control>(again, "btnStartLive"), "OnMouseClick", Left);
            // The tip can sit on any FrmBase window, so every open one is searched; the null check
            // skips forms that have no tipLabel field.
            Until(() => Application.OpenForms.OfType<FrmBase>().Any(f => Field<Label>(f, "tipLabel")?.Text == "缺少音视频设备"));
            // Only the window from the first start is open; the second create form stays open
            // instead of closing.
            Assert.Single(Application.OpenForms.OfType<FrmLive>());
            Assert.False(again.IsDisposed);
        }

        [Fact]
        public void AGroupsLiveShowsItsBannerOpensForAViewerAndEndsForIt()
        {
            Peer("20002");
            OpenGroup();
            // The room belongs to 20002 and is created inside the group r1, so the group's chat
            // learns of it.
            string id = Create("20002", "李四的直播", "r1");
            Api("20002", "liveRoom/start", "roomId", id);
            var banner = Find<LiveRoomNotice>(panel);
            Until(() => banner.Visible);
            // The banner text uses the host's nickname, which Create sends as nickName.
            Assert.Equal("李四 正在直播，点击观看", Find<Label>(banner).Text);

            // While the group has a live, the same toolbar button opens the room directly instead
            // of the list of one's own rooms.
            FrmLive room = LiveButton<FrmLive>();
            // the owner watching a member's live: no close button (the host is no manager)
            Assert.False(room.usertitle.isShowCloseLive);
            // The owner joining as a viewer raises the server's viewer count from 0 to 1.
            Until(() => (int)Api("20002", "liveRoom/get", "roomId", id)["numbers"] == 1);

            Api("20002", "liveRoom/stop", "roomId", id);
            Until(() => Window<FrmLive>() == null && !banner.Visible);
            Assert.Null(LiveRoomNotice.ExistRoomLive("r1"));
        }

        [Fact]
        public void AManagersLiveIsClosedByTheOwnerButNotByAMember()
        {
            Peer("20002");
            // The role is changed on the server's room and, after the chat is open, in the local
            // member table as well; the end of the test puts both back to 3.
            server.Store.Rooms["room1"].FindMember("20002").role = 2;
            OpenGroup();
            new RoomMember { roomId = "r1", userId = "20002", nickName = "李四", role = 2 }.InsertOrUpdate();
            string id = Create("20002", "管理员的直播", "r1");
            Api("20002", "liveRoom/start", "roomId", id);
            // The host's peer joins the live room's own jid, as the host's program would.
            PeerOf("20002").JoinRoom((string)Api("20002", "liveRoom/get", "roomId", id)["jid"], 0);
            // A plain member (20003) is refused by the server when stopping someone else's live.
            Assert.NotEqual(1, (int)ApiReply("20003", "liveRoom/stop", "roomId", id)["resultCode"]);

            Until(() => LiveRoomNotice.ExistRoomLive("r1") != null);
            FrmLive room = LiveButton<FrmLive>();
            Assert.True(room.usertitle.isShowCloseLive);
            Answer(() => Raise(Field<Control>(room.usertitle, "btnCloseLive"), "OnMouseClick", Left));
            Until(() => Window<FrmLive>() == null);
            // Closing the live sends RoomLiveForceStop naming the room, and the server then
            // reports status 2 for it.
            Assert.Equal(id, PeerGot(m => m.type == (int)kWCMessageType.RoomLiveForceStop).objectId);
            Assert.Equal(2, (int)Api("20001", "liveRoom/get", "roomId", id)["status"]);
            // The local member table keeps its rows for the whole run, so 20002 goes back to role
            // 3 for the tests that follow.
            server.Store.Rooms["room1"].FindMember("20002").role = 3;
            new RoomMember { roomId = "r1", userId = "20002", nickName = "李四", role = 3 }.InsertOrUpdate();
        }

        [Fact]
        public void ALiveInvitationOpensTheRoomAndItsCardAndAnEndedOneIsRefused()
        {
            Peer("20002");
            string id = Create("20002", "邀请的直播", null);
            Api("20002", "liveRoom/start", "roomId", id);
            MessageListPanel list = Open("20002");
            // The invitation is a LiveShare message whose objectId is the room id; the leading
            // space in the text is part of the message as sent.
            string invite = PeerSend("20002", "20001", kWCMessageType.LiveShare, " 邀请你观看直播：邀请的直播", id).messageHead.messageId;
            Until(() => list.GetItemIndexById(invite) > -1);
            var bubble = (EQInvateControl)list.GetItemControlById(invite);
            Answer(() => Call(bubble, "OnClickInterceptEvent"));
            FrmLive room = Until(Window<FrmLive>);
            // A click on the host's head in the title bar opens the room's card; its topic shows
            // the notice that Create sent.
            Raise(Field<Control>(room.usertitle, "picHead"), "OnMouseClick", Left);
            FrmShowLiveInfo card = Until(Window<FrmShowLiveInfo>);
            Assert.Equal(("邀请的直播", "专题"), (Field<Label>(card, "lblName").Text, Field<Label>(card, "lblNotice").Text));
            // The room window is closed before the live stops, so the second click below cannot
            // find the window open.
            room.Close();

            Api("20002", "liveRoom/stop", "roomId", id);
            Answer(() => Call(bubble, "OnClickInterceptEvent"));
            // Once the live has stopped, clicking the same bubble only relabels it as expired and
            // opens nothing.
            Until(() => Field<Label>(bubble.layout, "tv_click").Text == "邀请已失效");
            Assert.Null(Window<FrmLive>());
        }

        // The group's chat, once its members (and roles) are here.
        private void OpenGroup()
        {
            Open("room1");
            // Role 1 for the signed-in user appears only once the group's members have been stored
            // locally; several checks in the tests depend on that member data.
            Until(() => new RoomMember { roomId = "r1", userId = "20001" }.GetRoleByUserId() == 1);
        }

        // A live room of userId (in the group liveRoomId when given); returns its id.
        private string Create(string userId, string name, string liveRoomId)
        {
            // A fresh GUID gives every room its own jid; a null group becomes an empty liveRoomId.
            // Api fails the test unless resultCode is 1.
            return (string)Api(userId, "liveRoom/create", "jid", Guid.NewGuid().ToString("N"), "name", name, "notice", "专题",
                "nickName", server.Store.FindUser(userId).nickname, "liveRoomId", liveRoomId ?? "")["roomId"];
        }

        // The chat toolbar's live button of the open group; returns the window it opens.
        private T LiveButton<T>() where T : Form
        {
            // The button is searched for through all nested controls; [0] throws if the toolbar
            // has no live button.
            Raise(Find<ChatxToolsLayout>(panel).Controls.Find("btnLive", true)[0], "OnMouseClick", Left);
            return Until(Window<T>);
        }

        // "+ 创建直播" of my live rooms, with a title, a topic and an uploaded cover.
        private FrmCreateLive CreateForm()
        {
            Raise(Field<Control>(LiveButton<FrmMyLiveList>(), "btnCreate"), "OnMouseClick", Left);
            // LastOrDefault with Visible picks the form just opened, because a create form from an
            // earlier call can still be open.
            FrmCreateLive create = Until(() => Application.OpenForms.OfType<FrmCreateLive>().LastOrDefault(f => f.Visible));
            Field<TextBox>(create, "txtTitle").Text = "新直播";
            Field<TextBox>(create, "txtNotice").Text = "专题";
            string cover = Path.Combine(TempDir(), "cover.png");
            new System.Drawing.Bitmap(8, 8).Save(cover);
            string url = null;
            // On a failed upload the callback sets url to an empty string, so the wait below also
            // ends on failure instead of hanging.
            UploadEngine.Instance.From(cover).UploadFile((ok, u) => url = ok ? u : "", null, true);
            Until(() => url != null);
            // The uploaded address is written into the form's private coverUrl, as choosing a
            // cover would.
            typeof(FrmCreateLive).GetField("coverUrl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(create, url);
            return create;
        }
    }
}
