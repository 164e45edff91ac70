using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CCWin.SkinControl;
using Newtonsoft.Json;
using TestListView;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Model;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The rules the chat's jobs rest on, through the first commit's message list in a group chat:
    /// the bubble and row height MessageListAdapter gives each kind of message, when a row shows
    /// the time, and when recall is offered (needs a display: run under Xvfb).
    /// </summary>
    public class ChatRulesTests : IDisposable
    {
        private const string Me = "20001", Room = "rules_room";
        private readonly SuperListView view;
        private readonly MessageListAdapter adapter;
        private readonly double t0 = TimeUtils.CurrentTimeDouble() - 10000;
        private readonly int oldWithdrawTime = Applicate.URLDATA.data.withdrawMsgTime;

        public ChatRulesTests()
        {
            // the data folder (and account) DaoTests made: the DAOs remember their tables for the run
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            Applicate.MyAccount = new UserInfo { userId = Me, nickname = "张三" };
            view = new SuperListView { Size = new Size(600, 3000) };
            adapter = new MessageListAdapter();
            adapter.BindListView(view);
            adapter.SwitchFriend(new Friend { UserId = Room, RoomId = "r" + Room, IsGroup = 1, NickName = "测试群" });
        }

        public void Dispose()
        {
            Applicate.URLDATA.data.withdrawMsgTime = oldWithdrawTime;
            view.Dispose();
            adapter.Dispose();
        }

        private static MessageObject Message(kWCMessageType type, double time, bool mine, string content = "你好 hello")
        {
            return new MessageObject
            {
                messageId = Guid.NewGuid().ToString("N"),
                type = type,
                timeSend = time,
                fromUserId = mine ? Me : "20002",
                fromUserName = mine ? "张三" : "李四",
                toUserId = Room,
                ToId = Room,
                isGroup = 1,
                isSend = 1,
                content = content
            };
        }

        // Stored and appended to the list, as the chat appends a message.
        private MessageObject Add(MessageObject msg)
        {
            msg.InsertData();
            adapter.InsertMessage(adapter.GetItemCount(), msg);
            return msg;
        }

        // The row's height, then its bubble, as the list asks for them.
        private (int Height, Control Bubble) Row(int index)
        {
            return (adapter.OnMeasureHeight(index), adapter.OnCreateControl(index));
        }

        [Fact]
        public void EachKindOfMessageGetsItsBubbleAndRowHeight()
        {
            Add(Message(kWCMessageType.labMoreMsg, t0, true, ""));
            var text = Add(Message(kWCMessageType.Text, t0 + 100, false, "see https://example.com/a/very/long/path/0123456789/abcdefghijklmnopqrstuvwxyz/0123456789/abcdefghij/END1"));
            var remind = Add(Message(kWCMessageType.Remind, t0 + 110, false, "李四 加入了群聊"));
            var vote = Message(kWCMessageType.RoomVote, t0 + 120, false, "午饭吃什么");
            vote.timeLen = 3;
            vote.fileName = "面,饭,粥,";
            Add(vote);
            var card = Message(kWCMessageType.Card, t0 + 130, false, "王五");
            card.objectId = "20003";
            Add(card);
            var unknown = Add(Message((kWCMessageType)999, t0 + 140, false, "?"));
            var work = Add(Message(kWCMessageType.ShareNormal_Work, t0 + 150, false, "{\"title\":\"周报\",\"url\":\"http://127.0.0.1/w\",\"desc\":[{\"type\":1,\"content\":\"本周工作\"}]}"));

            // a row: time label 20 (over 60 s since the row above), name 18 (others' messages in a
            // group, not tips), the bubble, and 15 of margin
            var row = Row(0);
            Assert.IsType<EQLoadingMsg>(row.Bubble);
            Assert.Equal(30 + 15, row.Height);
            row = Row(1);
            Assert.IsType<EQTextControl>(row.Bubble);
            Assert.True(text.BubbleHeight > 0 && text.BubbleWidth > 0);
            Assert.Equal(20 + 18 + text.BubbleHeight + 10 + 15, row.Height);
            // the box is as tall as it lays a long link out
            RichTextBox box = Find<RichTextBox>(row.Bubble);
            Assert.True(box.GetLineFromCharIndex(box.TextLength) >= 3);
            Assert.True(box.GetPositionFromCharIndex(box.TextLength - 1).Y + box.Font.Height <= box.Height);
            row = Row(2);
            Assert.IsType<EQRemindControl>(row.Bubble);
            Assert.True(remind.BubbleHeight > 10);
            Assert.Equal(remind.BubbleHeight + 15, row.Height);
            row = Row(3);
            Assert.IsType<EQRoomVote>(row.Bubble);
            Assert.Equal(18 + RoomVoteBubble.GetContentHeight(3) + 80 + 15, row.Height);
            row = Row(4);
            Assert.IsType<EQCardControl>(row.Bubble);
            Assert.Equal(18 + 96 + 15, row.Height);
            row = Row(5);
            Assert.IsType<EQRemindControl>(row.Bubble);
            Assert.Equal("未能识别的消息类型:999", unknown.content);
            Assert.Equal(18 + unknown.BubbleHeight + 15, row.Height);
            // a work share keeps its card: its content is still the JSON the bubble reads
            row = Row(6);
            Assert.IsType<EQShareNormal>(row.Bubble);
            Assert.StartsWith("{", work.content);
            Assert.Equal(245, work.BubbleWidth);
            Assert.Equal(18 + work.BubbleHeight + 10 + 15, row.Height);
            // a received read-burn text or reply already read keeps its full height
            var burnt = Message(kWCMessageType.Text, t0, false, "看过了");
            var burntReply = Message(kWCMessageType.Reply, t0, false, "回你");
            burntReply.objectId = JsonConvert.SerializeObject(Message(kWCMessageType.Text, t0, true, "几点?"));
            foreach (var read in new[] { burnt, burntReply })
            {
                read.FromId = "20002";
                read.isReadDel = 1;
                read.ReadDelTime = 5;
            }
            int height = BubbleUtils.CalculateWidthAndHeight_Text(burnt);
            Assert.Equal(burnt.BubbleHeight + 10, height);
            height = BubbleUtils.CalculateWidthAndHeight_Reply(burntReply);
            Assert.Equal(burntReply.BubbleHeight + 10, height);
        }

        [Fact]
        public void TheListPlacesRowsAroundTheRowAskedForAndMovesNoRowPastItsEnd()
        {
            for (int i = 0; i < 4; i++)
            {
                Add(Message(kWCMessageType.Text, t0 + i, true, "第" + i + "行"));
            }
            // all rows fit: they are shown from the first down to the last
            view.ShowRangeStart(2, -10);
            Assert.Equal(3, view.LastIndex);
            // less follows row 2 than the offset: the last row ends at the bottom, right below row 2
            view.ShowRangeEnd(2, 500);
            Assert.Equal(view.Height - view.GetItemHeight(3), view.GetItemControl(3).Top);
            Assert.Equal(view.GetItemControl(2).Top + view.GetItemHeight(2), view.GetItemControl(3).Top);
            // a move from or to one past the end is refused
            Control first = view.GetItemControl(0);
            view.MoveItem(4, 0);
            view.MoveItem(0, 4);
            Assert.Same(first, view.GetItemControl(0));
            // a row refreshed out of view leaves no old bubble behind in the list
            view.Height = view.GetItemHeight(3);
            view.ShowRangeStart(3, 0);
            adapter.UpdateMessage(0, adapter.GetMessageObject(0));
            Assert.True(first.IsDisposed);
            Assert.Null(first.Parent);
            // a page that brings nothing new leaves the list laying out again as it is resized
            adapter.InsertMessage(1, new List<MessageObject>());
            view.Width = 500;
            Assert.Equal(500, Find<XScrollBar>(view).Right);
        }

        [Fact]
        public void ARowShowsTheTimeWhenMoreThanAMinutePassedSinceTheRowAbove()
        {
            Add(Message(kWCMessageType.Text, t0, true));
            Add(Message(kWCMessageType.Text, t0 + 30, false));
            Add(Message(kWCMessageType.Text, t0 + 91, true));
            Add(Message(kWCMessageType.Text, t0 + 151, true));

            var bubbles = Enumerable.Range(0, 4).Select(i => (EQBaseControl)adapter.OnCreateControl(i)).ToList();
            Assert.Equal(new[] { true, false, true, false }, bubbles.Select(b => b.show_msg_time));
            Assert.NotNull(bubbles[2].tv_time);
            Assert.Null(bubbles[3].tv_time);
            // the label's 20 pixels are part of the row (both own messages: no name line)
            MessageObject first = adapter.GetMessageObject(2), second = adapter.GetMessageObject(3);
            Assert.Equal(first.BubbleHeight + 20, adapter.OnMeasureHeight(2) - 25);
            Assert.Equal(second.BubbleHeight, adapter.OnMeasureHeight(3) - 25);
        }

        [Fact]
        public void AScheduledMeetingsNoticesArePreviewedInWordsNotTheirJson()
        {
            const string meeting = "{\"meetId\":\"49846167\",\"title\":\"周会\",\"startTime\":1}";
            var reminder = Message(kWCMessageType.MeetAdvanceTip, t0, false, meeting);
            reminder.fileSize = 5;
            Assert.Equal("[预约会议]", EQControlManager.ChangeContentByType(Message(kWCMessageType.MeetAdvance, t0, false, meeting)));
            Assert.Equal("你参加的会议还有5分钟开始", EQControlManager.ChangeContentByType(reminder));
            Assert.Equal("会议已取消", EQControlManager.ChangeContentByType(Message(kWCMessageType.MeetAdvanceCancel, t0, false, meeting)));
        }

        [Fact]
        public void RecallIsOfferedOnlyWithinTheWithdrawTime()
        {
            SkinContextMenuStrip menu = new SkinContextMenuStrip();
            foreach (string name in new[] { "menuItem_Copy", "menuItem_Relay", "menuItem_Collect", "menuItem_Reply", "menuItem_MultiSelect",
                "menuItem_Delete", "menuItem_Translate", "menuItem_Search", "menuItem_Recall", "menuItem_Transcribe" })
            {
                menu.Items.Add(new ToolStripMenuItem(name) { Name = name });
            }
            foreach (string name in new[] { "separator_one", "separator_two", "separator_three" })
            {
                menu.Items.Add(new ToolStripSeparator { Name = name });
            }
            double now = TimeUtils.CurrentTime();
            bool Offered(MessageObject msg, bool manager)
            {
                MenuStripManager.UpdateMenuStrip(ref menu, null, msg, 0, manager, false);
                return menu.Items["menuItem_Recall"].Available;
            }

            Applicate.URLDATA.data.withdrawMsgTime = 300;
            Assert.True(Offered(Message(kWCMessageType.Text, now - 100, true), false));
            Assert.False(Offered(Message(kWCMessageType.Text, now - 400, true), false));
            // another member's message: only a manager may recall it, within the same time
            Assert.False(Offered(Message(kWCMessageType.Text, now - 100, false), false));
            Assert.True(Offered(Message(kWCMessageType.Text, now - 100, false), true));
            Assert.False(Offered(Message(kWCMessageType.Text, now - 400, false), true));
            // not delivered yet: nothing to recall
            var sending = Message(kWCMessageType.Text, now - 10, true);
            sending.isSend = 0;
            Assert.False(Offered(sending, false));
            // no limit set
            Applicate.URLDATA.data.withdrawMsgTime = 0;
            Assert.True(Offered(Message(kWCMessageType.Text, now - 400000, true), false));
        }
    }
}
