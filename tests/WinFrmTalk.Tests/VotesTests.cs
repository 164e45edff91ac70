/*
 * Drives the group-poll windows the way a user would, then checks the outcome in three places: the
 * message the second client receives, the vote records in the test server's store, and the copy
 * saved in the local message store. Private handlers and fields are reached through UiTest's
 * reflection helpers, and the message loop is pumped until each asynchronous step lands. Each test
 * first opens the chat with OpenGroup. After that, a poll is made either through the creation form
 * (NewPoll) or straight through the API (Add), and its details window is opened through its chat
 * bubble (Details).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ImServer;
using Newtonsoft.Json.Linq;
using PBMessage;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Customer.Vote;
using WinFrmTalk.Model;
using WinFrmTalk.View;
using Xunit;
using static WinFrmTalk.Tests.UiTest;
using Label = System.Windows.Forms.Label;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// Group polls as the program joins them (MainWindowTests: 20001 signed in, owner of 测试群 room1,
    /// 20002 and 20003 members).
    /// </summary>
    public class VotesTests : MainWindowTests
    {
        [Fact]
        public void APollMadeFromTheToolbarReachesTheGroupAndItsBubbleOpensItsDetails()
        {
            // 20002 is attached as a second client so that PeerGot can wait for the message the
            // group sends.
            Peer("20002");
            MessageListPanel list = OpenGroup();
            FrmCreateVote create = NewPoll("周五聚餐", "火锅", "烧烤", "日料");
            // Choosing the second mode and the second result option stores the poll as type 1 with
            // publicResult 0, as the store check below shows.
            Raise(Field<Control>(create, "rb_mode2"), "OnMouseClick", Left);
            Raise(Field<Control>(create, "rb_result2"), "OnMouseClick", Left);
            Call(create, "btnInviteFrds_Click", null, EventArgs.Empty);
            Until(() => create.IsDisposed);

            ChatMessage got = PeerGot(m => m.type == (int)kWCMessageType.RoomVote && m.content == "周五聚餐");
            // fileName carries the option names, each followed by a comma, and fileTime equals the
            // option count here.
            Assert.Equal(("火锅,烧烤,日料,", 3L, 1L, "20001"), (got.fileName, got.fileTime, got.fileSize, got.fromUserId));
            Vote vote = server.Store.Votes[got.objectId];
            Assert.Equal(("r1", 1, 0), (vote.groupId, vote.type, vote.publicResult));
            // the creator's own chat shows it too (kept as multiple choice), and its bubble opens the details
            Until(() => Stored(got.messageHead.messageId).fileSize == 1);
            FrmVoteDetails details = Details(list, got.messageHead.messageId);
            Assert.Contains(FindAll<Label>(list.GetItemControlById(got.messageHead.messageId)), l => l.Text.StartsWith("多选"));
            Assert.Equal("周五聚餐", Field<Label>(details, "tvTitle").Text);
            Assert.Equal(new[] { "火锅", "烧烤", "日料" }, Options(details).Select(o => vote.Options.Single(x => x.Id == o.ItemId).Name));
            // btnMore shows because 20001 made this poll; in the next test, where 20002 made it,
            // the button stays hidden.
            Assert.True(Field<Control>(details, "btnMore").Visible);
        }

        [Fact]
        public void AMemberVotesAndItsVoteAndItsVotersShow()
        {
            Peer("20002");
            MessageListPanel list = OpenGroup();
            // The poll is type 0 and publicResult 1, so the voters of each option are listed for
            // every member.
            string id = Add("20002", "去哪里团建", "爬山,露营,", "0", "1");
            ChatMessage got = PeerGot(m => m.objectId == id);
            FrmVoteDetails details = Details(list, got.messageHead.messageId);
            Assert.False(Field<Control>(details, "btnMore").Visible);

            // "立即投票", pick one, "确定选择"
            Call(details, "btnInviteFrds_Click", null, EventArgs.Empty);
            // Only options pressed after the first click are selectable; a selected option has
            // state 1, and it has state 2 once the server has counted the vote.
            VoteResultItem camp = Options(details)[1];
            Raise(camp, "OnMouseClick", Left);
            Assert.Equal(1, camp.state);
            Call(details, "btnInviteFrds_Click", null, EventArgs.Empty);
            // The window rebuilds its options after the vote, so the wait checks both the count
            // and the new state.
            Until(() => details.HaveVote && Options(details).Count == 2 && Options(details)[1].state == 2);
            Assert.False(Field<Control>(details, "btnConfirm").Visible);
            // Reading the poll as 20002 shows the vote from the server's side: no voters for the
            // first option and one, 张三, for the second.
            JToken seen = Api("20002", "client/vote/select", "id", id);
            Assert.Equal(new[] { 0, 1 }, seen["voteItemList"].Select(o => o["userList"].Count()));
            Assert.Equal("张三", (string)seen["voteItemList"][1]["userList"][0]["nickName"]);

            // public results: its voters
            Raise(Options(details)[1], "OnMouseClick", Left);
            // Clicking an option after voting opens the list of its voters instead of selecting it
            // again.
            FrmVoteUserList voters = Until(Window<FrmVoteUserList>);
            Until(() => FindAll<VoteUserItem>(voters).Count() == 1);
            Assert.Equal("投此选项的人(1)", Field<Label>(voters, "tvCount").Text);
        }

        [Fact]
        public void ItsCreatorStopsAndDeletesAPollAndTheBubbleShowsItDeleted()
        {
            Peer("20002");
            MessageListPanel list = OpenGroup();
            // No radio button is clicked, so the form's default mode and result settings apply.
            FrmCreateVote create = NewPoll("要不要加班", "要", "不要");
            Call(create, "btnInviteFrds_Click", null, EventArgs.Empty);
            ChatMessage got = PeerGot(m => m.type == (int)kWCMessageType.RoomVote && m.content == "要不要加班");
            string id = got.objectId;

            FrmVoteDetails details = Details(list, got.messageHead.messageId);
            // btnVotePublic_Click turns the server's publicResult to 0, and the test waits for
            // that before stopping the poll.
            Call(details, "btnVotePublic_Click", null, EventArgs.Empty);
            Until(() => server.Store.Votes[id].publicResult == 0);
            Call(details, "btnStopVote_Click", null, EventArgs.Empty);
            Until(() => details.IsDisposed);
            // After a stop, endTime is set and the server refuses any further vote with the
            // message "投票已结束".
            Assert.True((long)Api("20002", "client/vote/select", "id", id)["endTime"] > 0);
            Assert.Equal("投票已结束", (string)ApiReply("20002", "client/vote/push", "voteId", id, "voteItemIdList", server.Store.Votes[id].Options[0].Id + ",")["resultMsg"]);
            // The local copy of the message records the stop as isDownload -2; a delete later
            // turns it into -1.
            Assert.Equal(-2, Stored(got.messageHead.messageId).isDownload);

            details = Details(list, got.messageHead.messageId);
            // buttonEx1 shows only once the reopened window has loaded the stopped poll, and it
            // must be visible before the delete is called.
            Until(() => Field<Control>(details, "buttonEx1").Visible);
            Call(details, "btnDeleteVote_Click", null, EventArgs.Empty);
            Until(() => details.IsDisposed);
            Assert.False(server.Store.Votes.ContainsKey(id));
            // The bubble is looked up again on each turn, because its control may be rebuilt when
            // the message changes.
            Until(() => list.GetItemControlById(got.messageHead.messageId)?.messageObject.isDownload == -1);
            Assert.Contains(FindAll<Label>(list.GetItemControlById(got.messageHead.messageId)), l => l.Text == "投票已删除");
        }

        [Fact]
        public void ThePollsLimitsAndTheVoteStatesHold()
        {
            OpenGroup();
            // the form: a topic over 30, an option over 20, a 13th option
            FrmCreateVote create = NewPoll(new string('题', 31), "甲", "乙");
            Call(create, "btnInviteFrds_Click", null, EventArgs.Empty);
            Until(() => Field<Label>(create, "tipLabel")?.Text == "投票主题不能超过30个字符");
            Field<VoteInputItem>(create, "tvTitle").Text = "限制";
            Field<VoteInputItem>(create, "text_item2").Text = new string('项', 21);
            Call(create, "btnInviteFrds_Click", null, EventArgs.Empty);
            Until(() => Field<Label>(create, "tipLabel")?.Text == "投票选项字数在20个以内");
            // Ten clicks try to go past the limit; the list stays at 12 inputs and the limit tip
            // shows.
            for (int i = 3; i <= 12; i++)
            {
                Call(create, "AddItem_Click", null, EventArgs.Empty);
            }
            Assert.Equal(12, Field<List<VoteInputItem>>(create, "itemControl").Count);
            Assert.Equal("最多只能增加12个选项", Field<Label>(create, "tipLabel").Text);
            Pump();
            // None of the refused submits reached the server, so the store holds no poll.
            Assert.Empty(server.Store.Votes);

            // the server: 2 to 12 options; one pick of a single choice; one vote each
            Assert.NotEqual(1, (int)ApiReply("20002", "client/vote/add", "groupId", "r1", "title", "t", "type", "0", "publicResult", "1", "voteItemList", "一,")["resultCode"]);
            Assert.NotEqual(1, (int)ApiReply("20002", "client/vote/add", "groupId", "r1", "title", "t", "type", "0", "publicResult", "1",
                "voteItemList", string.Concat(Enumerable.Range(1, 13).Select(i => i + ",")))["resultCode"]);
            string id = Add("20002", "规则", "一,二,", "0", "0");
            List<string> options = server.Store.Votes[id].Options.Select(o => o.Id).ToList();
            // On this single-choice poll 20003's two picks are refused, the single pick is
            // counted, and a second vote by the same member is refused.
            Assert.NotEqual(1, (int)ApiReply("20003", "client/vote/push", "voteId", id, "voteItemIdList", options[0] + "," + options[1] + ",")["resultCode"]);
            Api("20003", "client/vote/push", "voteId", id, "voteItemIdList", options[0] + ",");
            Assert.NotEqual(1, (int)ApiReply("20003", "client/vote/push", "voteId", id, "voteItemIdList", options[1] + ",")["resultCode"]);
            // hidden results: the voters only for the creator
            Assert.Empty(Api("20003", "client/vote/select", "id", id)["voteItemList"][0]["userList"]);
            Assert.Single(Api("20002", "client/vote/select", "id", id)["voteItemList"][0]["userList"]);
            // Only the creator may delete a poll.
            Assert.NotEqual(1, (int)ApiReply("20003", "client/vote/delete", "id", id)["resultCode"]);

            // a vote refused (the poll stopped meanwhile) may be sent again
            var stored = new MessageObject { messageId = Guid.NewGuid().ToString("N"), type = kWCMessageType.RoomVote, objectId = id, content = "规则", fromUserId = "20002", FromId = "20002", toUserId = "room1", ToId = "room1", isGroup = 1, isSend = 1, timeSend = TimeUtils.CurrentTimeDouble() };
            // The message is written to the local store by hand, so the details window can be
            // bound without a bubble.
            stored.InsertData();
            var details = new FrmVoteDetails();
            details.BindData(stored, id);
            details.Show();
            Until(() => Options(details).Count == 2);
            // The poll is stopped behind the window's back, so the vote sent next is refused.
            Api("20002", "client/vote/stop_vote", "id", id);
            Call(details, "btnInviteFrds_Click", null, EventArgs.Empty);
            Raise(Options(details)[1], "OnMouseClick", Left);
            Call(details, "btnInviteFrds_Click", null, EventArgs.Empty);
            Until(() => Application.OpenForms.OfType<FrmBase>().Any(f => Field<Label>(f, "tipLabel")?.Text == "投票已结束"));
            // After the refusal the window stays in selection mode with its pick kept and the
            // confirm button enabled, so the vote can be sent again.
            Assert.True(!details.HaveVote && details.Selection && Field<Control>(details, "btnConfirm").Enabled);
            Assert.Equal(1, Options(details)[1].state);
            details.Close();

            // no answer from the server: the poll is not taken for deleted
            string apiUrl = Applicate.URLDATA.data.apiUrl;
            // Port 1 on the loopback address is expected to refuse the connection, so the load
            // fails without a reply.
            Applicate.URLDATA.data.apiUrl = "http://127.0.0.1:1/";
            details = new FrmVoteDetails();
            details.BindData(stored, id);
            details.Show();
            Until(() => Field<Label>(details, "tipLabel")?.Text?.StartsWith("网络异常") == true);
            Applicate.URLDATA.data.apiUrl = apiUrl;
            // A failed load leaves isDownload at 0 instead of marking the poll deleted (-1).
            Assert.Equal(0, Stored(stored.messageId).isDownload);
            details.Close();
        }

        private MessageListPanel OpenGroup()
        {
            // The chat is opened under the jid room1, while the member rows and the server's polls
            // use the group id r1.
            MessageListPanel list = Open("room1");
            // Waits until the local member list is stored with 20001 in role 1, so that later
            // steps do not run against an empty member table.
            Until(() => new RoomMember { roomId = "r1", userId = "20001" }.GetRoleByUserId() == 1);
            return list;
        }

        // The vote button of the group's toolbar, with a topic and options typed in.
        private FrmCreateVote NewPoll(string title, params string[] options)
        {
            // The vote button sits inside the group's toolbar, so it is found by name among that
            // toolbar's nested controls.
            Raise(Find<ChatxToolsLayout>(panel).Controls.Find("btnVote", true)[0], "OnMouseClick", Left);
            FrmCreateVote create = Until(Window<FrmCreateVote>);
            Field<VoteInputItem>(create, "tvTitle").Text = title;
            for (int i = 0; i < options.Length; i++)
            {
                // Inputs are named text_item1 and up, so the number of options passed must not
                // exceed the inputs the form has.
                Field<VoteInputItem>(create, "text_item" + (i + 1)).Text = options[i];
            }
            return create;
        }

        private string Add(string userId, string title, string options, string type, string publicResult)
        {
            // options is the comma-terminated list the server splits, for example "爬山,露营,", and
            // the reply's id is the new poll's key in server.Store.Votes.
            return (string)Api(userId, "client/vote/add", "groupId", "r1", "title", title, "voteItemList", options, "type", type, "publicResult", publicResult)["id"];
        }

        // A click on the vote's bubble; the details window once its options are shown.
        private FrmVoteDetails Details(MessageListPanel list, string messageId)
        {
            // Waits for the bubble to appear, then calls the same handler a click on it would
            // call.
            EQBaseControl bubble = Until(() => list.GetItemControlById(messageId));
            Assert.IsType<EQRoomVote>(bubble);
            Call(bubble, "OnClickInterceptEvent");
            FrmVoteDetails details = Until(Window<FrmVoteDetails>);
            // Options are filled only after the poll has been fetched, so an empty list means the
            // window is still loading.
            Until(() => Options(details).Count > 0);
            return details;
        }

        private static MessageObject Stored(string messageId)
        {
            // Reads the message back from the local store by id, chat and group flag, so fields
            // such as isDownload show what was saved.
            return new MessageObject { messageId = messageId, isGroup = 1, ToId = "room1" }.GetMessageObject();
        }

        private static List<VoteResultItem> Options(FrmVoteDetails details)
        {
            // A copy of the window's list, so the indexes used by a test do not shift if the
            // window rebuilds its options.
            return Field<List<VoteResultItem>>(details, "itemControl").ToList();
        }
    }
}
