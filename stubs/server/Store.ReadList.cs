// Replacement of the chat service's server: the readers of a group message, read off the read receipts the socket stores as it relays them (IsRead chat messages whose content is the read message's id).
using System.Collections.Generic;
using System.Linq;

namespace ImServer
{
    public partial class Store
    {
        /// <summary>The chat message type of a read receipt.</summary>
        public const int IsReadType = 200;

        /// <summary>
        /// The users who have read the message messageId of the room jid, each once (a user with two
        /// devices may send two receipts), with the time of the first receipt (ms), first reader
        /// first; the message's sender is not among them.
        /// </summary>
        public List<KeyValuePair<string, long>> ReadersOf(string jid, string messageId)
        {
            lock (Sync)
            {
                if (!Conversations.TryGetValue(ConversationKey(null, jid, true), out Conversation conversation))
                {
                    return new List<KeyValuePair<string, long>>();
                }
                string sender = conversation.Messages.FirstOrDefault(m => m.type != IsReadType && m.messageHead?.messageId == messageId)?.fromUserId;
                return conversation.Messages
                    .Where(m => m.type == IsReadType && m.content == messageId && m.fromUserId != sender)
                    .GroupBy(m => m.fromUserId)
                    .Select(g => new KeyValuePair<string, long>(g.Key, g.Min(m => m.timeSend)))
                    .OrderBy(p => p.Value)
                    .ToList();
            }
        }
    }
}
