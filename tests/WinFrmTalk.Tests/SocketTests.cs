using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using ImServer;
using PBMessage;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;
using Xunit;

// The app keeps its state in statics (the signed-in account, the data folder, the DAOs' table
// caches), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The chat socket against the server replacement started here: ChatMessageManager signed in as
    /// 20001 the way the start does it, and a second client (a plain SocketCore) as its contact.
    /// </summary>
    public class SocketTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        private readonly Server server;
        private readonly int socketPort;
        private readonly SynchronizationContext uiContext = Applicate.MainContextOrNull;
        private readonly BlockingCollection<MessageObject> announced = new BlockingCollection<MessageObject>();
        private readonly BlockingCollection<MessageObject> receipts = new BlockingCollection<MessageObject>();
        private readonly BlockingCollection<ChatMessage> peerReceived = new BlockingCollection<ChatMessage>();
        private SocketCore peer;

        public SocketTests()
        {
            // the DAOs remember their tables for the whole run: use the data folder (and account) DaoTests made
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            socketPort = TestPorts.Free();
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            Applicate.URLDATA.data.apiUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            Applicate.Access_Token = server.Store.NewToken("20001");
            // no UI thread here: announcements run on the pool
            Applicate.SyncMainContext = new SynchronizationContext();
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            Messenger.Default.Register<MessageObject>(this, "update_normal_message", m => announced.Add(m));
            Messenger.Default.Register<MessageObject>(this, "msg_receipt", m => receipts.Add(m));
            // no chat is open: each message counts unread
            Applicate.OpenChatJid = null;
            ChatMessageManager.Start();
            Until(ChatMessageManager.IsAuthenticated);
        }

        public void Dispose()
        {
            ChatMessageManager.ApplicationExit();
            peer?.Stop();
            server.Stop();
            Messenger.Default.Unregister(this);
            Applicate.SyncMainContext = uiContext;
        }

        [Fact]
        public void AMessageReachesTheOtherClientAndItsAnswerIsStoredAndAnnounced()
        {
            Peer("20002");
            MessageObject sent = ChatMessageManager.SendTextMessage(FriendDao.Instance.GetByUserId("20002"), "你好，李四", true, true);
            Assert.True(peerReceived.TryTake(out ChatMessage got, Wait));
            Assert.Equal(sent.messageId, got.messageHead.messageId);
            Assert.Equal("20001", got.fromUserId);
            Assert.Equal("你好，李四", got.content);
            // each side's incoming messages are numbered on their own: no gap at one's own messages
            Assert.Equal(1, got.seqNo);
            Assert.True(receipts.TryTake(out MessageObject receipt, Wait));
            Assert.Equal(sent.messageId, receipt.messageId);
            Assert.Equal(1, MessageObjectDao.Instance.GetLastMessage("20002").isSend);

            string id = PeerSend("20002", "李四", "你好，张三");
            MessageObject shown = Announced(id, Wait);
            Assert.NotNull(shown);
            Assert.Equal(1, shown.seqNo);
            MessageObject stored = MessageObjectDao.Instance.GetLastMessage("20002");
            Assert.Equal(id, stored.messageId);
            Assert.Equal("20002", stored.fromUserId);
            Assert.Equal("你好，张三", stored.content);
            Friend chat = FriendDao.Instance.GetByUserId("20002");
            Assert.Equal("你好，张三", chat.Content);
            Assert.Equal(1, chat.MsgNum);
        }

        [Fact]
        public void AGapInSeqNosIsPulledFromTheServerAndStored()
        {
            Peer("20003");
            MessageObject first = Announced(PeerSend("20003", "王五", "第一条"), Wait);
            Assert.NotNull(first);
            Assert.Equal(1, first.seqNo);

            // the server keeps one message without relaying it: 20001 will miss seqNo 2
            string lostId = Guid.NewGuid().ToString("N");
            server.Store.Record(new ChatMessage
            {
                messageHead = new MessageHead { from = "20003/pc", to = "20001", messageId = lostId, chatType = 1 },
                fromUserId = "20003", fromUserName = "王五", toUserId = "20001",
                timeSend = TimeUtils.CurrentTimeMillis(), type = (int)kWCMessageType.Text, content = "丢了的一条"
            }, "20001", false);

            // while the chat goes on, SeqNoManager's check pulls the gap (tigase/pullChatMessageBySeqNos)
            MessageObject pulled = null;
            int sent = 0;
            for (; sent < 10 && pulled == null; sent++)
            {
                PeerSend("20003", "王五", "还在聊");
                pulled = Announced(lostId, TimeSpan.FromSeconds(2));
            }
            Assert.NotNull(pulled);
            Assert.Equal(2, pulled.seqNo);
            MessageObject stored = new MessageObject { messageId = lostId, fromUserId = "20003", toUserId = "20001" }.GetMessageObject();
            Assert.Equal("丢了的一条", stored.content);
            Assert.Equal(2, stored.seqNo);
            Assert.True(string.IsNullOrEmpty(FriendDao.Instance.GetByUserId("20003").LoseSeqNos));
            // the pulled message counts unread as a live one does; the newest stays the preview
            Until(() => FriendDao.Instance.GetByUserId("20003").MsgNum == 2 + sent);
            Assert.Equal("还在聊", FriendDao.Instance.GetByUserId("20003").Content);
        }

        [Fact]
        public void ARecallAndAReadReceiptMissedArePulledAndApplied()
        {
            Peer("20003");
            MessageObject mine = ChatMessageManager.SendTextMessage(FriendDao.Instance.GetByUserId("20003"), "你看了吗", true, true);
            Assert.True(peerReceived.TryTake(out ChatMessage _, Wait));
            string firstId = PeerSend("20003", "王五", "说错了");
            Assert.NotNull(Announced(firstId, Wait));

            // the server keeps two signals of 20003 without relaying them: 20001 misses the read receipt and the recall
            string readId = Lost(kWCMessageType.IsRead, mine.messageId), recallId = Lost(kWCMessageType.Withdraw, firstId);
            MessageObject Stored(string id) => new MessageObject { messageId = id, fromUserId = "20003", toUserId = "20001" }.GetMessageObject();
            for (int i = 0; i < 10 && Stored(firstId).type != kWCMessageType.Remind; i++)
            {
                PeerSend("20003", "王五", "还在聊");
                Thread.Sleep(2000);
            }
            Assert.Equal(kWCMessageType.Remind, Stored(firstId).type);
            Assert.Equal("对方撤回了一条消息", Stored(firstId).content);
            Assert.Equal(1, Stored(mine.messageId).isRead);
            // the recall is applied, not kept as a message of its own
            Assert.Null(Stored(recallId).content);
        }

        [Fact]
        public void AReceiptThatComesLateStillMarksTheMessageSent()
        {
            Peer("20002");
            MessageObject sent;
            // the server pauses (its store is held) past the 10 seconds the client waits for the receipt
            lock (server.Store.Sync)
            {
                sent = ChatMessageManager.SendTextMessage(FriendDao.Instance.GetByUserId("20002"), "慢一点", true, true);
                Assert.True(receipts.TryTake(out MessageObject failed, Wait));
                Assert.Equal(-1, failed.isSend);
            }
            Assert.True(receipts.TryTake(out MessageObject receipt, Wait));
            Assert.Equal(sent.messageId, receipt.messageId);
            Assert.Equal(1, MessageObjectDao.Instance.GetLastMessage("20002").isSend);
        }

        /// <summary>A signal of 20003 about messageId that the server keeps without relaying it; returns its id.</summary>
        private string Lost(kWCMessageType type, string messageId)
        {
            string id = Guid.NewGuid().ToString("N");
            server.Store.Record(new ChatMessage
            {
                messageHead = new MessageHead { from = "20003/pc", to = "20001", messageId = id, chatType = 1 },
                fromUserId = "20003", fromUserName = "王五", toUserId = "20001",
                timeSend = TimeUtils.CurrentTimeMillis(), type = (int)type, content = messageId
            }, "20001", false);
            return id;
        }

        private void Peer(string userId)
        {
            peer = new SocketCore();
            peer.MessageReceived += m => peerReceived.Add(m);
            peer.Start("127.0.0.1", socketPort, userId, server.Store.NewToken(userId));
            Until(() => peer.State == SocketConnectionState.Authenticated);
        }

        /// <summary>The peer sends a text to 20001; returns its messageId.</summary>
        private string PeerSend(string userId, string name, string text)
        {
            string id = Guid.NewGuid().ToString("N");
            Assert.True(peer.SendChat(new ChatMessage
            {
                messageHead = new MessageHead { from = userId + "/pc", to = "20001", messageId = id, chatType = 1 },
                fromUserId = userId, fromUserName = name, toUserId = "20001",
                timeSend = TimeUtils.CurrentTimeMillis(), type = (int)kWCMessageType.Text, content = text
            }));
            return id;
        }

        /// <summary>The announced message messageId (others are passed over), or null when it does not come in time.</summary>
        private MessageObject Announced(string messageId, TimeSpan wait)
        {
            DateTime end = DateTime.UtcNow + wait;
            TimeSpan left;
            while ((left = end - DateTime.UtcNow) > TimeSpan.Zero && announced.TryTake(out MessageObject m, left))
            {
                if (m.messageId == messageId)
                {
                    return m;
                }
            }
            return null;
        }

        private static void Until(Func<bool> condition)
        {
            DateTime end = DateTime.UtcNow + Wait;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(50);
            }
        }
    }
}

namespace WinFrmTalk.Tests
{
    /// <summary>Free TCP ports for the servers the tests start, none handed out twice in a run.</summary>
    internal static class TestPorts
    {
        private static readonly System.Collections.Generic.HashSet<int> Given = new System.Collections.Generic.HashSet<int>();

        public static int Free()
        {
            while (true)
            {
                var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                listener.Start();
                int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                if (Given.Add(port))
                {
                    return port;
                }
            }
        }
    }
}
