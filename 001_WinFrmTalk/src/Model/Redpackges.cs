namespace WinFrmTalk.Model
{
    /// <summary>
    /// A red packet as the server keeps it. type: 1 normal, 2 random split, 3 password (the
    /// greeting is the password). Times are seconds since 1970.
    /// </summary>
    public class Redpackges
    {
        public string id { get; set; }
        public string userId { get; set; }
        public string userName { get; set; }
        public string greetings { get; set; }
        public int type { get; set; }
        public double money { get; set; }
        public int count { get; set; }
        public double remainMoney { get; set; }
        public int receiveCount { get; set; }
        public double sendTime { get; set; }
        /// <summary>The group it was sent into; empty for a one-to-one packet.</summary>
        public string roomJid { get; set; }
        public string toUserId { get; set; }

        /// <summary>
        /// The red packet message this packet was sent as (messageId and objectId are the
        /// packet id, fileName the type), as not yet opened.
        /// </summary>
        public MessageObject ToMessage()
        {
            bool toRoom = !string.IsNullOrEmpty(roomJid);
            return new MessageObject
            {
                messageId = id,
                objectId = id,
                type = kWCMessageType.RedPacket,
                content = greetings,
                fileName = type.ToString(),
                fromUserId = userId,
                fromUserName = userName,
                toUserId = toRoom ? roomJid : toUserId,
                isGroup = toRoom ? 1 : 0,
                timeSend = sendTime,
            };
        }
    }

    /// <summary>
    /// One receiver of a red packet: who, how much, when (seconds since 1970).
    /// </summary>
    public class Receivers
    {
        public string userId { get; set; }
        public string userName { get; set; }
        public double money { get; set; }
        public double time { get; set; }
    }
}
