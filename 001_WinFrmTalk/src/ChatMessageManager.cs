using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PBMessage;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;

namespace WinFrmTalk
{
    /// <summary>
    /// 消息管理: the signed-in user's chat over the socket (mSocketCore).
    /// Sending stores the message (isSend 0) in its chat, sets the chat's preview, sends it, and marks
    /// it sent (1) on the server's receipt, or failed (-1) when none came within 10 s.
    /// Receiving checks the seqNo, stores the message in its chat (the peer, or the group's jid),
    /// sets the chat's preview and unread count and announces it; recalls and read receipts change
    /// the stored message; a device approval opens FrmDeviceAuth.
    /// Messenger tokens, all sent on the UI thread: "update_normal_message" (a received MessageObject),
    /// "msg_receipt" (a sent MessageObject whose isSend changed), "msg_read" (a stored MessageObject
    /// whose isRead or readPersons changed), "msg_recall" (a stored MessageObject turned into a recall
    /// tip), "xmpp_state" (SocketConnectionState).
    /// </summary>
    public static partial class ChatMessageManager
    {
        private const double RECEIPT_TIMEOUT = 10;

        public static readonly SocketCore mSocketCore = new SocketCore();

        /// <summary>Sent messages waiting for the server's receipt, by messageId, with the time they fail.</summary>
        private static readonly Dictionary<string, (MessageObject Msg, double Until)> waitReceipt = new Dictionary<string, (MessageObject, double)>();
        private static Timer receiptTimer;
        /// <summary>When the socket signed in; messages sent before it were kept offline for us.</summary>
        private static double onlineSince;

        static ChatMessageManager()
        {
            mSocketCore.StateChanged += OnStateChanged;
            mSocketCore.MessageReceived += OnMessage;
            mSocketCore.ReceiptReceived += OnReceipt;
        }

        /// <summary>Connects and signs in the socket as Applicate.MyAccount with Applicate.Access_Token.</summary>
        public static void Start()
        {
            receiptTimer = receiptTimer ?? new Timer(_ => CheckReceipts(), null, 2000, 2000);
            mSocketCore.Start(Applicate.URLDATA.data.socketHost, Applicate.URLDATA.data.socketPort, Applicate.MyAccount.userId, Applicate.Access_Token);
        }

        /// <summary>Sign-out: stops the seqNo checks and closes the socket; unanswered messages become failed.</summary>
        public static void ApplicationExit()
        {
            SeqNoManager.Instance.ExitSeqCheck();
            mSocketCore.Stop();
            receiptTimer?.Dispose();
            receiptTimer = null;
            List<MessageObject> waiting;
            lock (waitReceipt)
            {
                waiting = waitReceipt.Values.Select(w => w.Msg).ToList();
                waitReceipt.Clear();
            }
            waiting.ForEach(msg => msg.UpdateIsSend(-1));
        }

        public static bool IsAuthenticated()
        {
            return mSocketCore.State == SocketConnectionState.Authenticated;
        }

        public static SocketConnectionState GetXmppState()
        {
            return mSocketCore.State;
        }

        /// <summary>A new message from the signed-in user to friend (none: the caller sets the receiver).</summary>
        public static MessageObject GetMessageObject(Friend friend)
        {
            var msg = new MessageObject
            {
                messageId = Guid.NewGuid().ToString("N"),
                timeSend = TimeUtils.CurrentTimeDouble(),
                fromUserId = Applicate.MyAccount.userId,
                fromUserName = Applicate.MyAccount.nickname,
                FromId = Applicate.MyAccount.userId
            };
            if (friend != null)
            {
                msg.toUserId = msg.ToId = friend.UserId;
                msg.toUserName = friend.NickName;
                msg.isGroup = friend.IsGroup;
            }
            return msg;
        }

        /// <summary>Stores (when new) and sends a message built by the caller; also resends a failed one.</summary>
        public static void SendMessage(MessageObject msg)
        {
            Deliver(msg, true, true);
        }

        /// <summary>isSend: send it now; isSave: keep it in the chat.</summary>
        public static MessageObject SendTextMessage(Friend friend, string text, bool isSend, bool isSave)
        {
            MessageObject msg = GetMessageObject(friend);
            msg.type = kWCMessageType.Text;
            msg.content = text;
            Deliver(msg, isSend, isSave);
            return msg;
        }

        /// <summary>A file message: content the file's address, fileName its local path.</summary>
        public static MessageObject SendFileMessage(Friend friend, string url, string fileName, long fileSize, bool isSend, bool isSave)
        {
            MessageObject msg = GetMessageObject(friend);
            msg.type = kWCMessageType.File;
            msg.content = url;
            msg.fileName = fileName;
            msg.fileSize = fileSize;
            Deliver(msg, isSend, isSave);
            return msg;
        }

        /// <summary>Sends a copy of msg's content to friend as a new message of the signed-in user.</summary>
        public static MessageObject SendForwardMessage(Friend friend, MessageObject msg)
        {
            MessageObject forward = GetMessageObject(friend);
            forward.type = msg.type;
            forward.content = msg.content;
            forward.objectId = msg.objectId;
            forward.fileName = msg.fileName;
            forward.fileSize = msg.fileSize;
            forward.timeLen = msg.timeLen;
            forward.location_x = msg.location_x;
            forward.location_y = msg.location_y;
            Deliver(forward, true, true);
            return forward;
        }

        /// <summary>Tells the chat that msg is recalled (a Withdraw carrying its messageId) and turns the stored one into the tip the chat shows.</summary>
        public static void SendRecallMessage(Friend friend, MessageObject msg)
        {
            MessageObject signal = GetMessageObject(friend ?? msg.GetLastFriend());
            signal.type = kWCMessageType.Withdraw;
            signal.content = msg.messageId;
            mSocketCore.SendChat(ToChatMessage(signal));
            bool mine = msg.fromUserId == Applicate.MyAccount.userId;
            Recall(msg.CopyMessage(), mine ? "你撤回了一条消息" : "你撤回了 " + UIUtils.QuotationName(msg.fromUserName) + "的一条消息", mine && msg.type == kWCMessageType.Text);
        }

        /// <summary>
        /// Marks a received message read and tells its sender (an IsRead carrying its messageId); in a
        /// group an invisible member (role 4) tells no one.
        /// </summary>
        public static void SendReadMessage(Friend friend, MessageObject msg, int role)
        {
            msg.isRead = 1;
            msg.UpdateData();
            friend = friend ?? msg.GetLastFriend();
            if (friend.IsGroup == 1 && role == 4)
            {
                return;
            }
            MessageObject signal = GetMessageObject(friend);
            signal.type = kWCMessageType.IsRead;
            signal.content = msg.messageId;
            mSocketCore.SendChat(ToChatMessage(signal));
        }

        private static void Deliver(MessageObject msg, bool send, bool save)
        {
            msg.isSend = send ? 0 : 1;
            if (save)
            {
                if (msg.InsertData() == 0)
                {
                    msg.UpdateIsSend(msg.isSend);
                }
                UpdateLastMessage(msg, false);
            }
            if (send)
            {
                lock (waitReceipt)
                {
                    waitReceipt[msg.messageId] = (msg, TimeUtils.CurrentTimeDouble() + RECEIPT_TIMEOUT);
                }
                mSocketCore.SendChat(ToChatMessage(msg));
            }
        }

        private static void OnReceipt(MessageReceiptStatusProBuf receipt)
        {
            MessageObject msg;
            lock (waitReceipt)
            {
                if (!waitReceipt.TryGetValue(receipt.messageId ?? "", out var wait))
                {
                    return;
                }
                waitReceipt.Remove(receipt.messageId);
                msg = wait.Msg;
            }
            msg.UpdateIsSend(1);
            Announce(msg, "msg_receipt");
            OnMeetReceipt(msg);
        }

        /// <summary>Unanswered messages: sent again while reSendCount lasts, else failed.</summary>
        private static void CheckReceipts()
        {
            double now = TimeUtils.CurrentTimeDouble();
            List<MessageObject> late;
            lock (waitReceipt)
            {
                late = waitReceipt.Values.Where(w => w.Until < now).Select(w => w.Msg).ToList();
                // a failed message waits on: its receipt, when it comes late, still marks it sent (a resend waits anew)
                late.ForEach(msg => waitReceipt[msg.messageId] = (msg, double.MaxValue));
            }
            foreach (MessageObject msg in late)
            {
                if (msg.reSendCount > 0)
                {
                    msg.reSendCount--;
                    Deliver(msg, true, false);
                    continue;
                }
                msg.UpdateIsSend(-1);
                Announce(msg, "msg_receipt");
            }
        }

        private static void OnStateChanged(SocketConnectionState state)
        {
            if (state == SocketConnectionState.Authenticated)
            {
                onlineSince = TimeUtils.CurrentTimeDouble();
                SeqNoManager.Instance.CheckThreadStart();
            }
            Announce(state, "xmpp_state");
        }

        /// <summary>A chat message from the socket (on its reading thread).</summary>
        static partial void OnFriendMessage(MessageObject msg, ref bool handled);
        static partial void OnGroupMessage(MessageObject msg, ref bool handled);
        static partial void OnMeetMessage(MessageObject msg, ref bool handled);
        static partial void OnLiveMessage(MessageObject msg, ref bool handled);
        static partial void OnCompanyMessage(MessageObject msg, ref bool handled);
        static partial void OnFileSendMessage(MessageObject msg, ref bool handled);
        /// <summary>The server's receipt of a message this user sent.</summary>
        static partial void OnMeetReceipt(MessageObject msg);

        private static void OnMessage(ChatMessage chat)
        {
            MessageObject msg = ToMessageObject(chat);
            if (msg.seqNo > 0)
            {
                SeqNoManager.Instance.UpdateTime(msg.timeSend < onlineSince);
                SeqNoManager.Instance.CheckSeqNo(msg.ChatJid, msg.seqNo);
            }
            OnReceived(msg);
        }

        /// <summary>A message received live or pulled by its seqNo (SeqNoManager): a recall or read receipt is applied, a new message stored, counted and announced.</summary>
        internal static void OnReceived(MessageObject msg)
        {
            string jid = msg.ChatJid;
            if (msg.isEncrypt > 0)
            {
                SkSSLUtils.DecryptXmppMessage(msg, msg.isGroup == 1);
                if (msg.isEncrypt > 0)
                {
                    msg.IsDecryptFail = 1;
                }
            }
            switch (msg.type)
            {
                case kWCMessageType.Withdraw:
                    MessageObject recalled = StoredMessage(jid, msg.content);
                    if (recalled != null)
                    {
                        Recall(recalled, msg.isMySend2 ? "你撤回了一条消息" : msg.isGroup == 1 ? UIUtils.QuotationName(msg.fromUserName) + " 撤回了一条消息" : "对方撤回了一条消息", false);
                    }
                    return;
                case kWCMessageType.IsRead:
                    OnRead(msg);
                    return;
                case kWCMessageType.DeviceAuth:
                    Applicate.SyncMainContext.Post(_ => new FrmDeviceAuth { message = msg }.Show(), null);
                    return;
            }
            // each area handles its own kinds in its ChatMessageManager.<Area>.cs; handled = not stored here
            bool handled = false;
            OnFriendMessage(msg, ref handled);
            OnGroupMessage(msg, ref handled);
            OnMeetMessage(msg, ref handled);
            OnLiveMessage(msg, ref handled);
            OnCompanyMessage(msg, ref handled);
            OnFileSendMessage(msg, ref handled);
            if (handled)
            {
                return;
            }
            if (msg.IsVisibleMsg() && msg.InsertData() > 0)
            {
                UpdateLastMessage(msg, !msg.isMySend2 && !Applicate.IsChatFriend(jid));
                Announce(msg, "update_normal_message");
            }
        }

        /// <summary>
        /// A read receipt (content = the read message's id), kept in the chat once: a group message
        /// counts one more reader, a single chat's message (or one read on the user's other device)
        /// becomes read.
        /// </summary>
        private static void OnRead(MessageObject signal)
        {
            MessageObject target = StoredMessage(signal.ChatJid, signal.content);
            if (target == null || signal.InsertData() == 0)
            {
                return;
            }
            if (signal.isGroup == 1 && !signal.isMySend2)
            {
                target.readPersons++;
                MessageObjectDao.Instance.UpdateBatchReadPersons(signal.ChatJid, new List<MessageReadItem> { new MessageReadItem { messageId = target.messageId, count = target.readPersons } });
            }
            else
            {
                target.isRead = 1;
                target.UpdateData();
            }
            Announce(target, "msg_read");
        }

        /// <summary>Turns a stored message into a recall tip: the Withdraw bubble that can edit the text again (editable), else a Remind line.</summary>
        private static void Recall(MessageObject msg, string tip, bool editable)
        {
            if (editable)
            {
                msg.fileName = msg.content;
                msg.timeLen = 1;
                msg.type = kWCMessageType.Withdraw;
            }
            else
            {
                msg.type = kWCMessageType.Remind;
            }
            msg.content = tip;
            msg.BubbleWidth = 0;
            msg.BubbleHeight = 0;
            msg.UpdateData();
            // the chat's preview, when it showed this message, shows the tip instead
            Friend chat = msg.GetFriend();
            if (chat != null && chat.LastMsgTime <= msg.timeSend)
            {
                UpdateLastMessage(msg, false);
            }
            Announce(msg, "msg_recall");
        }

        /// <summary>The stored message messageId of the chat jid, or null.</summary>
        private static MessageObject StoredMessage(string jid, string messageId)
        {
            if (UIUtils.IsNull(messageId))
            {
                return null;
            }
            var probe = new MessageObject { messageId = messageId, isGroup = 1, ToId = jid };
            MessageObject stored = probe.GetMessageObject();
            return stored == probe ? null : stored;
        }

        /// <summary>
        /// Sets the chat's preview to msg (unless a newer one shows) and counts it unread; a single chat with a stranger gets its
        /// contact row (Status 0, not a friend).
        /// </summary>
        private static void UpdateLastMessage(MessageObject msg, bool unread)
        {
            Friend friend = msg.GetFriend();
            if (friend == null && msg.isGroup == 0)
            {
                friend = msg.GetLastFriend();
                friend.InsertData();
            }
            if (friend == null)
            {
                return;
            }
            string jid = friend.UserId, content = EQControlManager.ChangeContentByType(msg);
            double time = msg.timeSend;
            int type = (int)msg.type, num = friend.MsgNum + (unread ? 1 : 0);
            // an older message (one pulled by its seqNo) counts, and the newer preview stays
            if (friend.LastMsgTime > time)
            {
                (content, time, type) = (friend.Content, friend.LastMsgTime, friend.LastMsgType);
            }
            lock (DBSetting.handle_lock)
            {
                using (var db = DBSetting.SQLiteDBContext)
                {
                    db.Updateable<Friend>().UpdateColumns(it => new Friend { Content = content, LastMsgTime = time, LastMsgType = type, MsgNum = num })
                        .Where(it => it.UserId == jid).ExecuteCommand();
                }
            }
        }

        private static void Announce<T>(T item, string token)
        {
            Applicate.SyncMainContext.Post(_ => Messenger.Default.Send(item, token), null);
        }

        private static ChatMessage ToChatMessage(MessageObject msg)
        {
            return new ChatMessage
            {
                messageHead = new MessageHead { from = mSocketCore.Jid, to = msg.ToId ?? msg.toUserId, messageId = msg.messageId, chatType = msg.isGroup == 1 ? 3 : 1 },
                fromUserId = msg.fromUserId,
                fromUserName = msg.fromUserName,
                toUserId = msg.toUserId ?? msg.ToId,
                toUserName = msg.toUserName,
                timeSend = (long)(msg.timeSend * 1000),
                type = (int)msg.type,
                content = msg.content,
                objectId = msg.objectId,
                fileName = msg.fileName,
                fileSize = msg.fileSize,
                fileTime = msg.timeLen,
                location_x = msg.location_x,
                location_y = msg.location_y,
                isReadDel = msg.isReadDel == 1,
                deleteTime = (long)msg.deleteTime,
                signature = msg.signature,
                other = msg.other,
                isEncrypt = msg.isEncrypt > 0,
                encryptType = msg.isEncrypt
            };
        }

        private static MessageObject ToMessageObject(ChatMessage chat)
        {
            bool group = chat.messageHead?.chatType == 3;
            return new MessageObject
            {
                messageId = chat.messageHead?.messageId,
                type = (kWCMessageType)chat.type,
                timeSend = chat.timeSend / 1000.0,
                fromUserId = chat.fromUserId,
                fromUserName = chat.fromUserName,
                toUserId = chat.toUserId,
                toUserName = chat.toUserName,
                content = chat.content,
                objectId = chat.objectId,
                fileName = chat.fileName,
                fileSize = chat.fileSize,
                timeLen = (int)chat.fileTime,
                location_x = chat.location_x,
                location_y = chat.location_y,
                isReadDel = chat.isReadDel ? 1 : 0,
                deleteTime = chat.deleteTime,
                signature = chat.signature,
                other = chat.other,
                seqNo = chat.seqNo,
                isGroup = group ? 1 : 0,
                isEncrypt = chat.isEncrypt ? Math.Max(1, chat.encryptType) : 0,
                FromId = chat.fromUserId,
                ToId = UIUtils.IsNull(chat.toUserId) ? chat.messageHead?.to : chat.toUserId,
                isSend = 1,
                SenderName = chat.fromUserName
            };
        }
    }
}
