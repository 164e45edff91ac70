// Replacement of the chat service's server: what the chat panel asks for: the history of a conversation before a time (tigase/chatHistory, answered like the pull by seqNos: {userId, resultList: [SeqMessage]}, newest first, without the messages the caller deleted) and the members of a group (room/member/getMemberListByPage: [RoomMember]).
using System;
using System.Linq;
using PBMessage;

namespace ImServer
{
    public static class ChatHistoryApi
    {
        public static void Register(Server server)
        {
            server.Route("tigase/chatHistory", History);
            server.Route("room/member/getMemberListByPage", Members);
        }

        // roomJid (a group) or toUserId (a single chat with the caller); the pageSize (default 20)
        // newest stored messages sent before endTime (ms; none: now). A group's go only to its members.
        private static object History(Request r)
        {
            string room = r["roomJid"];
            bool isGroup = !string.IsNullOrEmpty(room);
            string peer = isGroup ? room : r.Need("toUserId");
            long before = long.TryParse(r["endTime"], out long end) && end > 0 ? end : long.MaxValue;
            int size = int.TryParse(r["pageSize"], out int n) && n > 0 ? Math.Min(n, 200) : 20;
            if (isGroup && r.Store.FindRoom(peer)?.FindMember(r.UserId) == null)
            {
                throw new ApiError(1040101, "not a member of the room");
            }
            lock (r.Store.Sync)
            {
                r.Store.Conversations.TryGetValue(Store.ConversationKey(r.UserId, peer, isGroup), out Conversation conversation);
                var found = conversation?.Messages.Where(m => m.timeSend < before && !r.Store.IsDeleted(r.UserId, m.messageHead?.messageId)).OrderByDescending(m => m.timeSend).ThenByDescending(m => m.seqNo).Take(size).ToList();
                return new { userId = peer, resultList = (found ?? new System.Collections.Generic.List<ChatMessage>()).Select(MessageApi.ToSeqMessage).ToList() };
            }
        }

        // roomId (the room's id): its members after joinTime (s), at most pageSize (default 50),
        // with their names; only a member asks.
        private static object Members(Request r)
        {
            string roomId = r.Need("roomId");
            long joinTime = long.TryParse(r["joinTime"], out long t) ? t : 0;
            int size = int.TryParse(r["pageSize"], out int n) && n > 0 ? n : 50;
            lock (r.Store.Sync)
            {
                Room room = r.Store.Rooms.Values.FirstOrDefault(x => x.id == roomId);
                if (room?.FindMember(r.UserId) == null)
                {
                    throw new ApiError(1040101, "not a member of the room");
                }
                return room.members.Select(m => new
                {
                    userId = m.userId,
                    nickName = r.Store.FindUser(m.userId)?.nickname ?? m.userId,
                    role = m.role,
                    createTime = room.createTime
                }).Where(m => m.createTime >= joinTime).Take(size).ToList();
            }
        }
    }
}
