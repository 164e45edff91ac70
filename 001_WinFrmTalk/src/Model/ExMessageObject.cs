/*
 * Carries a chat message whose content may be any object, and turns it into a MessageObject with
 * the same field values.
 */
namespace WinFrmTalk.Model
{
    /// <summary>
    /// 消息扩展
    /// </summary>
    public class ExMessageObject
    {
        public object content { get; set; }

        public string fileName { get; set; }

        public long fileSize { get; set; }

        public long timeSend { get; set; }

        public int timeLen { get; set; }

        public string fromUserId { get; set; }

        public string fromUserName { get; set; }

        public string messageId { get; set; }

        public string objectId { get; set; }

        public string toUserId { get; set; }

        public int type { get; set; }

        /// <summary>
        /// Copies every field across; content must be non-null because its ToString result becomes
        /// the text content, and the int type is cast to kWCMessageType without checking that it
        /// names a defined member.
        /// </summary>
        public MessageObject ToMsg()
        {
            return new MessageObject
            {
                fileName = fileName,
                content = content.ToString(),
                fileSize = fileSize,
                timeLen = timeLen,
                timeSend = timeSend,
                fromUserId = fromUserId,
                fromUserName = fromUserName,
                messageId = messageId,
                objectId = objectId,
                toUserId = toUserId,
                type = (kWCMessageType)type
            };
        }
    }
}
