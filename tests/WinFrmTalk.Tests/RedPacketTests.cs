/*
 * Exercises red packets and transfers from end to end. The server's stub endpoints create them,
 * the chat shows them as EQRedpackage bubbles, and clicks on bubbles and dialogs open, claim or
 * inspect them. Results are checked in the windows, in the message's isDownload flag on both
 * bubble and database, and in the server's store. The last test calls RedPacket.Split directly and
 * calls the red packet API through Api and ApiReply. This pins down share splitting and the result
 * codes for repeat, exhausted and foreign claims. Send returns a packet's id, and Bubble waits
 * until the chat's last message carries that id as objectId before returning its bubble.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BaseControls;
using ImServer;
using Newtonsoft.Json.Linq;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;
using WinFrmTalk.View.list;
using Xunit;
using static WinFrmTalk.Tests.UiTest;
using Label = System.Windows.Forms.Label;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// Red packets and transfers as the program joins them (MainWindowTests: 20001 signed in); they
    /// come from the server's stand-in for the phone and the payment service.
    /// </summary>
    public class RedPacketTests : MainWindowTests
    {
        [Fact]
        public void AGroupPacketOpensWithItsShareAndThenShowsItsReceivers()
        {
            MessageListPanel list = Open("room1");
            // Type 1, two shares, 1.00 in total. The opener's share is asserted below as 0.50.
            string id = Send("20002", "room1", "1", "2", "1", "大吉大利");
            EQRedpackage bubble = Bubble(list, "room1", id);
            Assert.Equal("大吉大利", Field<Label>(bubble.layout, "tv_name").Text);

            // The first click on an unopened packet opens the detail dialog. Pressing open shows
            // the amount and marks the message as downloaded, both on the bubble and in the
            // database.
            Call(bubble, "OnClickInterceptEvent");
            FrmRedpackageDetail detail = Until(Window<FrmRedpackageDetail>);
            Call(detail, "btnOpen_Click", null, EventArgs.Empty);
            FrmopenRedpaper opened = Until(Window<FrmopenRedpaper>);
            Assert.Equal("0.50元", Field<Label>(opened, "tvMoney").Text);
            Assert.Equal(1, bubble.messageObject.isDownload);
            Assert.Equal(1, MessageObjectDao.Instance.GetLastMessage("room1").isDownload);
            opened.Close();

            // opened already: its receivers
            Call(bubble, "OnClickInterceptEvent");
            Frmreceivemony receivers = Until(Window<Frmreceivemony>);
            // One of two shares has been taken, 0.50 of 1.00.
            Until(() => Field<Label>(receivers, "tvSummary").Text == "已领取1/2个，共0.50/1.00元");
            Assert.Contains(FindAll<Label>(Field<Panel>(receivers, "listPanel")), l => l.Text == "张三");
        }

        [Fact]
        public void AContactsTransferShowsItsDetailsAndItsReceiptAndAPacketOfMineItsReceivers()
        {
            MessageListPanel list = Open("20002");
            // A transfer of 12.5 from 20002 to 20001 with a remark. The bubble shows the amount as
            // ￥12.5 and the remark as its subtitle.
            string id = (string)Api("20002", "stub/transfer/send", "userId", "20002", "to", "20001", "money", "12.5", "remark", "房租")["id"];
            EQRedpackage bubble = Bubble(list, "20002", id);
            Assert.Equal(("￥12.5", "房租"), (Field<Label>(bubble.layout, "tv_name").Text, Field<Label>(bubble.layout, "tv_sub").Text));

            Call(bubble, "OnClickInterceptEvent");
            // Info joins the labels of the transfer details window. The status reads 待收款 before
            // the money is received.
            Until(() => Info()?.Contains("状态：待收款") == true);
            // The money is received through the server stub rather than the UI. The second click
            // then shows 已收款 and marks the message as downloaded.
            Api("20001", "stub/transfer/receive", "userId", "20001", "id", id);
            Call(bubble, "OnClickInterceptEvent");
            Until(() => Info()?.Contains("状态：已收款") == true);
            Assert.Equal(1, bubble.messageObject.isDownload);
            Assert.Equal(1, MessageObjectDao.Instance.GetLastMessage("20002").isDownload);

            // a packet the user sent to the contact (from the phone): its receivers, not the open dialog
            string mine = Send("20001", "20002", "1", "1", "3", "给你的");
            Call(Bubble(list, "20002", mine), "OnClickInterceptEvent");
            Frmreceivemony receivers = Until(Window<Frmreceivemony>);
            // One share of 3.00, none taken. No open dialog appears for a packet the user sent.
            Until(() => Field<Label>(receivers, "tvSummary").Text == "已领取0/1个，共0.00/3.00元");
            Assert.Null(Window<FrmRedpackageDetail>());
        }

        [Fact]
        public void APasswordPacketOpensOnceItsPasswordIsSent()
        {
            Peer("20002");
            MessageListPanel list = Open("room1");
            // Type 3, three shares of 0.30 in total, with the greeting 芝麻开门. The bubble is
            // labelled 口令红包, and the opener gets 0.10.
            string id = Send("20002", "room1", "3", "3", "0.3", "芝麻开门");
            EQRedpackage bubble = Bubble(list, "room1", id);
            Assert.Equal("口令红包", Field<Label>(bubble.layout, "tv_sub").Text);

            // Clicking a password packet puts its greeting into the input box instead of opening
            // the detail dialog. Sending that text claims the packet.
            Call(bubble, "OnClickInterceptEvent");
            var box = Find<ChatxTextBox>(panel);
            Until(() => box.Text == "芝麻开门");
            Assert.Null(Window<FrmRedpackageDetail>());
            box.SendContent();
            FrmopenRedpaper opened = Until(Window<FrmopenRedpaper>);
            Assert.Equal("0.10元", Field<Label>(opened, "tvMoney").Text);
            PeerGot(m => m.content == "芝麻开门" && m.fromUserId == "20001");
            // The server records 20001 as the packet's only receiver.
            Assert.Equal("20001", server.Store.RedPackets[id].Receivers.Single().userId);
            Until(() => bubble.messageObject.isDownload == 1);
        }

        [Fact]
        public void AGroupsUnclaimedPacketsAreListedAndClaimedAtOnce()
        {
            Open("room1");
            // The first packet has two shares of 2 and the second has three shares of 5. The
            // third, of type 3, is left out of the list below, which holds only the first two in
            // the order sent.
            string first = Send("20002", "room1", "1", "2", "2", "第一个"), second = Send("20003", "room1", "2", "3", "5", "第二个");
            Send("20002", "room1", "3", "1", "1", "口令");

            Raise(Field<Label>(panel, "lblRedPackets"), "OnMouseClick", Left);
            FrmRedpacketList frm = Until(Window<FrmRedpacketList>);
            var adapter = Field<HistotyChatAdapter>(frm, "mAdapter");
            Until(() => adapter.GetItemCount() == 2);
            Assert.Equal(new[] { first, second }, Enumerable.Range(0, 2).Select(i => adapter.GetMessageObject(i).objectId));
            Assert.Equal("room1", frm.UserId);

            // The claim-all handler claims every listed packet. The wait is on the second packet,
            // after which the first must also show 20001 as a receiver.
            Call(frm, "lblNotread_Click", null, EventArgs.Empty);
            Until(() => server.Store.RedPackets[second].Received("20001"));
            Assert.True(server.Store.RedPackets[first].Received("20001"));
            Until(() => Enumerable.Range(0, 2).All(i => adapter.GetMessageObject(i).isDownload == 1));
            // Afterwards the server counts no unclaimed packets for 20001 in room1.
            Assert.Equal(0, (int)Api("20001", "redPacket/getRoomUnclaimed", "roomJid", "room1")["count"]);
        }

        [Fact]
        public void APacketSplitsItsMoneyAndIsOpenedOnceByEachMemberWhileItLasts()
        {
            // With seed 7 and 1 as the last argument, 100 splits into 34, 33 and 33, which sum to
            // 100.
            var random = new Random(7);
            Assert.Equal(new long[] { 34, 33, 33 }, RedPacket.Split(100, 3, 1, random));
            // There are 200 random cases with 2 as the last argument. Count runs from 1 to 19 and
            // total is at least count, so each share can be at least 1. Every split must have
            // count entries that sum to total, each 1 or more.
            for (int i = 0; i < 200; i++)
            {
                int count = random.Next(1, 20);
                long total = count + random.Next(0, 5000);
                List<long> shares = RedPacket.Split(total, count, 2, random);
                Assert.Equal((count, total), (shares.Count, shares.Sum()));
                Assert.All(shares, s => Assert.True(s >= 1));
            }

            // This packet has 0.02 in two shares. 20002 opens it, and a second open or get by
            // 20002 returns AlreadyReceived. 20003 can still get it and open it. 20001 then gets
            // AllTaken and 20004 gets NotYours.
            string id = Send("20001", "room1", "1", "2", "0.02", "两个");
            Api("20002", "redPacket/openRedPacket", "id", id);
            Assert.Equal(RedPacketApi.AlreadyReceived, (int)ApiReply("20002", "redPacket/openRedPacket", "id", id)["resultCode"]);
            Assert.Equal(RedPacketApi.AlreadyReceived, (int)ApiReply("20002", "redPacket/getRedPacket", "id", id)["resultCode"]);
            Assert.Equal(1, (int)ApiReply("20003", "redPacket/getRedPacket", "id", id)["resultCode"]);
            Api("20003", "redPacket/openRedPacket", "id", id);
            Assert.Equal(RedPacketApi.AllTaken, (int)ApiReply("20001", "redPacket/openRedPacket", "id", id)["resultCode"]);
            Assert.Equal(RedPacketApi.NotYours, (int)ApiReply("20004", "redPacket/getRedPacket", "id", id)["resultCode"]);
            JObject packet = (JObject)ApiReply("20001", "redPacket/getRedPacket", "id", id)["data"]["packet"];
            // With both shares taken, receiveCount is 2 and remainMoney is 0.
            Assert.Equal((2, 0.0), ((int)packet["receiveCount"], (double)packet["remainMoney"]));

            // a packet to a contact: only that contact opens it
            string single = Send("20002", "20001", "1", "1", "1", "单个");
            // The sender 20002 gets NotYours on its own packet, just as 20003 does.
            Assert.Equal(RedPacketApi.NotYours, (int)ApiReply("20002", "redPacket/openRedPacket", "id", single)["resultCode"]);
            Assert.Equal(RedPacketApi.NotYours, (int)ApiReply("20003", "redPacket/openRedPacket", "id", single)["resultCode"]);
            // The contact 20001 receives the single share of 1.0.
            Assert.Equal(1.0, (double)Api("20001", "redPacket/openRedPacket", "id", single)["list"][0]["money"]);
        }

        // A red packet from the server's stand-in; returns its id.
        private string Send(string from, string to, string type, string count, string money, string greetings)
        {
            // The stub's reply nests the new packet under "packet".
            return (string)Api(from, "stub/redPacket/send", "userId", from, "to", to, "type", type, "count", count, "money", money, "greetings", greetings)["packet"]["id"];
        }

        // The bubble of the chat's message about objectId, once it is shown.
        private static EQRedpackage Bubble(MessageListPanel list, string jid, string objectId)
        {
            // The wait is on the chat's last stored message whose objectId matches. Its messageId
            // then finds the bubble once the list has drawn it.
            MessageObject msg = Until(() => MessageObjectDao.Instance.GetLastMessage(jid) is MessageObject m && m.objectId == objectId ? m : null);
            return (EQRedpackage)Until(() => list.GetItemControlById(msg.messageId));
        }

        // The text of the transfer's details window.
        private static string Info()
        {
            // The form is looked up by name and is null until it opens, which is why callers use
            // ?. on the result.
            Form frm = Application.OpenForms["FrmTransferInfo"];
            return frm == null ? null : string.Join("\n", FindAll<Label>(frm).Select(l => l.Text));
        }
    }
}
