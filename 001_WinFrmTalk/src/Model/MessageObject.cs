using System;
using System.Linq.Expressions;
using SqlSugar;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// One chat message. Each chat keeps its messages in its own table, Prefex + ChatJid; the
    /// columns are the ones MessageObjectDao.INSERT_MESSAGE_SQL writes, keyed by messageId.
    /// </summary>
    public class MessageObject
    {
        public static string Prefex = "msg_";

        [SugarColumn(IsPrimaryKey = true)]
        public string messageId { get; set; }
        public kWCMessageType type { get; set; }
        /// <summary>Seconds since 1970, with a fraction.</summary>
        public double timeSend { get; set; }
        public string fromUserId { get; set; }
        public string fromUserName { get; set; }
        public string toUserId { get; set; }
        public string toUserName { get; set; }
        public int isGroup { get; set; }
        public int isRead { get; set; }
        /// <summary>1 sent, 0 sending, -1 failed.</summary>
        public int isSend { get; set; }
        public string content { get; set; }
        public string signature { get; set; }
        public string fileName { get; set; }
        public double location_y { get; set; }
        public double location_x { get; set; }
        public int isUpload { get; set; }
        /// <summary>Download or handling state: 1 done, -1 failed or expired.</summary>
        public int isDownload { get; set; }
        public int timeLen { get; set; }
        public long fileSize { get; set; }
        public string objectId { get; set; }
        public int readPersons { get; set; }
        /// <summary>Sending side: a user id, or the id of one of the user's own other devices.</summary>
        public string FromId { get; set; }
        /// <summary>Receiving side: a user id or a group jid.</summary>
        public string ToId { get; set; }
        /// <summary>Seconds since 1970 after which the message expires; 0 or less never.</summary>
        public double deleteTime { get; set; }
        public int isReadDel { get; set; }
        public int BubbleWidth { get; set; }
        public int BubbleHeight { get; set; }
        public int IsDecryptFail { get; set; }
        public string SenderName { get; set; }
        public long seqNo { get; set; }
        public string TranslateResult { get; set; }

        [SugarColumn(IsIgnore = true)]
        public int isEncrypt { get; set; }
        /// <summary>Seconds a read-and-burn message stays shown; 0 until it is opened.</summary>
        [SugarColumn(IsIgnore = true)]
        public int ReadDelTime { get; set; }
        [SugarColumn(IsIgnore = true)]
        public int reSendCount { get; set; }
        [SugarColumn(IsIgnore = true)]
        public bool isMassMsg { get; set; }
        /// <summary>Extra mark from the sender, e.g. "device" for a message from the user's other device.</summary>
        [SugarColumn(IsIgnore = true)]
        public string other { get; set; }

        public bool ExistTranslate => !string.IsNullOrEmpty(TranslateResult);

        /// <summary>
        /// Sent from this client's side: FromId (or fromUserId when FromId is not set) is the user.
        /// A message from the user's phone carries the user's fromUserId but the device's FromId.
        /// </summary>
        public bool isMySend2 => (string.IsNullOrEmpty(FromId) ? fromUserId : FromId) == Applicate.MyAccount.userId;

        /// <summary>
        /// The chat the message belongs to: the group, else the other side.
        /// </summary>
        public string ChatJid => isGroup == 1 || isMySend2 ? (ToId ?? toUserId) : (FromId ?? fromUserId);

        public bool IsMySend()
        {
            return fromUserId == Applicate.MyAccount.userId;
        }

        /// <summary>
        /// Kinds that have a place in the chat (all below IsRead); signals are not kept as messages.
        /// </summary>
        public bool IsVisibleMsg()
        {
            return type > kWCMessageType.kWCMessageTypeNone && type < kWCMessageType.IsRead;
        }

        public MessageObject CopyMessage()
        {
            return (MessageObject)MemberwiseClone();
        }

        /// <summary>
        /// The stored copy of this message, or this object when it is not stored.
        /// </summary>
        public MessageObject GetMessageObject()
        {
            string tableName = Prefex + ChatJid, id = messageId;
            if (!MessageObjectDao.Instance.IsTableExists(tableName))
            {
                return this;
            }
            return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName).First(m => m.messageId == id) ?? this;
        }

        public Friend GetFriend()
        {
            return FriendDao.Instance.GetByUserId(ChatJid);
        }

        /// <summary>
        /// The stored contact of this chat, else one made from the message's names.
        /// </summary>
        public Friend GetLastFriend()
        {
            return GetFriend() ?? new Friend { UserId = ChatJid, NickName = isMySend2 ? toUserName : fromUserName, IsGroup = isGroup };
        }

        /// <summary>
        /// Stores the message in its chat's table; 1 when inserted, 0 when already there or failed.
        /// </summary>
        public int InsertData()
        {
            return MessageObjectDao.Instance.InsertData(this);
        }

        /// <summary>
        /// Writes every column of this message over its stored row; a read or sent mark that a
        /// receipt stored there stays, though this copy is older.
        /// </summary>
        public int UpdateData()
        {
            MessageObject stored = GetMessageObject();
            isRead = Math.Max(isRead, stored.isRead);
            if (stored.isSend == 1)
            {
                isSend = 1;
            }
            return Update(it => new MessageObject
            {
                type = type, timeSend = timeSend, fromUserId = fromUserId, fromUserName = fromUserName, toUserId = toUserId,
                toUserName = toUserName, isGroup = isGroup, isRead = isRead, isSend = isSend, content = content,
                signature = signature, fileName = fileName, location_y = location_y, location_x = location_x,
                isUpload = isUpload, isDownload = isDownload, timeLen = timeLen, fileSize = fileSize, objectId = objectId,
                readPersons = readPersons, FromId = FromId, ToId = ToId, deleteTime = deleteTime, isReadDel = isReadDel,
                BubbleWidth = BubbleWidth, BubbleHeight = BubbleHeight, IsDecryptFail = IsDecryptFail,
                SenderName = SenderName, seqNo = seqNo, TranslateResult = TranslateResult
            });
        }

        /// <summary>
        /// Sets isDownload of the message messageId in this message's chat (1 done, -1 failed).
        /// </summary>
        public int UpdateDownloadState(string messageId, int state)
        {
            if (messageId == this.messageId)
            {
                isDownload = state;
            }
            return Update(it => new MessageObject { isDownload = state }, messageId);
        }

        public int UpdateMessageContent()
        {
            return Update(it => new MessageObject { content = content });
        }

        public int UpdateContent()
        {
            return UpdateMessageContent();
        }

        /// <summary>
        /// Stores the send state; chatJid names the chat when it is not this message's ChatJid.
        /// </summary>
        public int UpdateIsSend(int isSend, string chatJid = null)
        {
            this.isSend = isSend;
            return Update(it => new MessageObject { isSend = isSend }, messageId, chatJid);
        }

        public int UpdateTranslateResult()
        {
            return Update(it => new MessageObject { TranslateResult = TranslateResult });
        }

        private int Update(Expression<Func<MessageObject, MessageObject>> columns, string id = null, string chatJid = null)
        {
            string tableName = Prefex + (chatJid ?? ChatJid);
            id = id ?? messageId;
            if (!MessageObjectDao.Instance.IsTableExists(tableName))
            {
                return 0;
            }
            using (SqlSugarClient db = DBSetting.SQLiteDBContext)
            {
                return db.Updateable<MessageObject>().UpdateColumns(columns).Where(m => m.messageId == id).AS(tableName).ExecuteCommand();
            }
        }
    }
}
