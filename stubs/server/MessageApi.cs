// Replacement of the chat service's server: the pull of stored chat messages by seqNo (tigase/pullChatMessageBySeqNos, tigase/pullGroupMessageBySeqNos), answered as SeqNoManager reads them: {userId, resultList: [SeqMessage]}.
using System;
using System.Collections.Generic;
using System.Linq;
using PBMessage;

namespace ImServer
{
    public static class MessageApi
    {
        public static void Register(Server server)
        {
            server.Route("tigase/pullChatMessageBySeqNos", r => Pull(r, r.Need("toUserId"), false));
            server.Route("tigase/pullGroupMessageBySeqNos", r => Pull(r, r.Need("roomJid"), true));
        }

        // A group's messages go only to its members; a single chat's are those between the caller and toUserId; only what the caller received.
        private static object Pull(Request r, string peer, bool isGroup)
        {
            var seqNos = new HashSet<long>((r["seqNos"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => long.TryParse(s.Trim(), out long n) ? n : -1));
            List<ChatMessage> found = isGroup && r.Store.FindRoom(peer)?.FindMember(r.UserId) == null
                ? new List<ChatMessage>()
                : r.Store.MessagesBySeqNos(Store.ConversationKey(r.UserId, peer, isGroup), seqNos, r.UserId);
            return new { userId = peer, resultList = found.Select(ToSeqMessage).ToList() };
        }

        // SeqMessage: times in seconds (the socket's timeSend is in ms), the file's length as timeLen,
        // isEncrypt as the encryption mode (0 none).
        internal static object ToSeqMessage(ChatMessage m)
        {
            return new
            {
                messageId = m.messageHead?.messageId,
                type = m.type,
                timeSend = m.timeSend / 1000.0,
                fromUserId = m.fromUserId,
                fromUserName = m.fromUserName,
                toUserId = m.toUserId,
                toUserName = m.toUserName,
                content = m.content,
                objectId = m.objectId,
                fileName = m.fileName,
                fileSize = m.fileSize,
                timeLen = (int)m.fileTime,
                location_x = m.location_x,
                location_y = m.location_y,
                isEncrypt = m.isEncrypt ? Math.Max(1, m.encryptType) : 0,
                isReadDel = m.isReadDel ? 1 : 0,
                deleteTime = m.deleteTime,
                signature = m.signature,
                seqNo = m.seqNo
            };
        }
    }
}
