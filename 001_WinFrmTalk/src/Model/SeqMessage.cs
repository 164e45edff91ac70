/*
 * Converts a chat message pulled from the server by sequence number into a MessageObject for one
 * chat. The caller passes the chat's id, and ToMessageObject decides the group flag from the
 * stored contact and the direction from the signed-in user.
 */
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A chat message as the server returns it when lost sequence numbers are pulled
    /// (tigase/pullChatMessageBySeqNos, tigase/pullGroupMessageBySeqNos).
    /// </summary>
    public class SeqMessage
    {
        public string messageId { get; set; }
        /// <summary>
        /// The raw kind number, cast to kWCMessageType in ToMessageObject.
        /// </summary>
        public int type { get; set; }
        public double timeSend { get; set; }
        public string fromUserId { get; set; }
        public string fromUserName { get; set; }
        public string toUserId { get; set; }
        public string toUserName { get; set; }
        public string content { get; set; }
        public string objectId { get; set; }
        public string fileName { get; set; }
        public long fileSize { get; set; }
        public int timeLen { get; set; }
        public double location_x { get; set; }
        public double location_y { get; set; }
        public int isEncrypt { get; set; }
        public int isReadDel { get; set; }
        public double deleteTime { get; set; }
        public string signature { get; set; }
        public long seqNo { get; set; }

        /// <summary>
        /// The message as stored in the chat userId (a contact's id or a group's jid).
        /// </summary>
        public MessageObject ToMessageObject(string userId)
        {
            // With no stored contact for userId the chat counts as one-to-one (isGroup 0).
            bool isGroup = FriendDao.Instance.GetByUserId(userId)?.IsGroup == 1;
            bool mine = fromUserId == Applicate.MyAccount.userId;
            // ToId is the chat for a group or an own message, else the signed-in user; so for
            // contact A's message ChatJid resolves to A through FromId. isSend is 1 because the
            // server already holds it, and only own messages start as read. isEncrypt is carried
            // over but not stored, since MessageObject ignores that column.
            return new MessageObject
            {
                messageId = messageId,
                type = (kWCMessageType)type,
                timeSend = timeSend,
                fromUserId = fromUserId,
                fromUserName = fromUserName,
                toUserId = toUserId,
                toUserName = toUserName,
                content = content,
                objectId = objectId,
                fileName = fileName,
                fileSize = fileSize,
                timeLen = timeLen,
                location_x = location_x,
                location_y = location_y,
                isEncrypt = isEncrypt,
                isReadDel = isReadDel,
                deleteTime = deleteTime,
                signature = signature,
                seqNo = seqNo,
                isGroup = isGroup ? 1 : 0,
                FromId = fromUserId,
                ToId = isGroup || mine ? userId : Applicate.MyAccount.userId,
                isSend = 1,
                isRead = mine ? 1 : 0,
                SenderName = fromUserName
            };
        }
    }
}
