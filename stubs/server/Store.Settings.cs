// Replacement of the chat service's server: the settings' state: each user's profile beyond the nickname, the settings of each user's chat with a contact (do-not-disturb, pinned, the watermark the user shows the contact), and the wipe passwords of the users allowed the hidden wipe of secret chats.
using System.Collections.Generic;
using System.Linq;

namespace ImServer
{
    public class Profile
    {
        /// <summary>1 male, 0 female.</summary>
        public int sex = 1;
        /// <summary>Seconds since 1970.</summary>
        public long birthday;
        public string description = "";
    }

    /// <summary>A user's settings of the chat with one contact.</summary>
    public class ChatSettings
    {
        public int offlineNoPushMsg;
        public long openTopChatTime;
        /// <summary>Shown on the contact's side of the chat.</summary>
        public string chatWaterMark = "";
    }

    public partial class Store
    {
        public const int WaterMarkMaxLength = 15;

        private readonly Dictionary<string, Profile> profiles = new Dictionary<string, Profile>();
        private readonly Dictionary<string, ChatSettings> chatSettings = new Dictionary<string, ChatSettings>();
        /// <summary>userId -> MD5 (lower-case hex) of the password the wipe asks for; only these users may wipe.</summary>
        public readonly Dictionary<string, string> WipePasswords = new Dictionary<string, string>();

        public Profile ProfileOf(string userId)
        {
            lock (Sync)
            {
                if (!profiles.TryGetValue(userId, out Profile p))
                {
                    profiles[userId] = p = new Profile();
                }
                return p;
            }
        }

        /// <summary>userId's settings of the chat with peer (made on first use).</summary>
        public ChatSettings ChatSettingsOf(string userId, string peer)
        {
            lock (Sync)
            {
                string key = userId + "|" + peer;
                if (!chatSettings.TryGetValue(key, out ChatSettings s))
                {
                    chatSettings[key] = s = new ChatSettings();
                }
                return s;
            }
        }

        /// <summary>userId's colleagues: the other employees of the companies userId works in (as org/employee/idlist answers).</summary>
        public List<string> ColleaguesOf(string userId)
        {
            lock (Sync)
            {
                return Companies.Values.Where(c => c.IsMember(userId)).SelectMany(c => c.MemberIds()).Where(u => u != userId).Distinct().ToList();
            }
        }

        /// <summary>Drops the stored messages of a conversation (its seqNo counter goes on); returns how many.</summary>
        public int ClearConversation(string conversationKey)
        {
            lock (Sync)
            {
                if (!Conversations.TryGetValue(conversationKey, out Conversation conversation))
                {
                    return 0;
                }
                int count = conversation.Messages.Count;
                conversation.Messages.Clear();
                return count;
            }
        }
    }
}
