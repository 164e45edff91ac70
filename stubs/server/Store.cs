// Replacement of the chat service's server: the state in memory (users and friendships, rooms and members, access tokens, QR sign-in keys, approved devices, messages per conversation with their seqNo counters, offline queues, uploaded files), seeded from users.json. Every member locks Sync, which callers may also hold around several calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using PBMessage;

namespace ImServer
{
    public class User
    {
        public string userId;
        public string nickname;
        /// <summary>1 a person, 2 an official account (followed at once, found by the official-account search).</summary>
        public int userType = 1;
        /// <summary>Friends by their id.</summary>
        public readonly Dictionary<string, Friendship> Friends = new Dictionary<string, Friendship>();
        /// <summary>Device serials that may sign in without a confirmation from a signed-in client.</summary>
        public readonly HashSet<string> Serials = new HashSet<string>();
        /// <summary>DH and RSA keys, made at the first sign-in.</summary>
        internal UserKeys Keys;
    }

    public class Friendship
    {
        public string remarkName = "";
        /// <summary>2 = friends.</summary>
        public int status = 2;
    }

    /// <summary>A room as room/list sends it (DownRoom's fields); members are sent as the caller's own "member".</summary>
    public class Room
    {
        public string id;
        public string jid;
        public string name;
        public string desc = "";
        /// <summary>Creator.</summary>
        public string userId;
        public int showRead;
        public int allowUploadFile = 1;
        public int allowSpeakCourse = 1;
        public int allowConference = 1;
        public int allowInviteFriend = 1;
        public int allowOpenLive = 1;
        public int showMember = 1;
        public int isAttritionNotice = 1;
        public int allowSendCard = 1;
        public long talkTime;
        public long createTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        public int isNeedVerify;
        public int isSecretGroup;
        public int encryptType;
        public List<Member> members = new List<Member>();

        public Member FindMember(string id) => members.FirstOrDefault(m => m.userId == id);
    }

    public class Member
    {
        public string userId;
        /// <summary>1 owner, 2 manager, 3 member.</summary>
        public int role = 3;
        public int shieldMsg;
        public int offlineNoPushMsg;
        public long openTopChatTime;
        public string chatKeyGroup;
    }

    /// <summary>A QR sign-in key: waiting, scanned, confirmed by the phone (then it carries the login data).</summary>
    public class QrKey
    {
        public string Key;
        public DateTime Created = DateTime.UtcNow;
        public bool Scanned;
        public bool Confirmed;
        public string UserId;
        public string LoginKey;
        public string LoginToken;
        public string UserKey = "";
        /// <summary>Set when the sign-in waits for a signed-in client to approve the device Serial.</summary>
        public string AuthKey;
        public string Serial;
        public bool Approved;
    }

    public class Conversation
    {
        /// <summary>The last seqNo given, by receiver: a single chat numbers each side's incoming messages on their own, a group ("") all of its messages.</summary>
        public readonly Dictionary<string, long> LastSeqNos = new Dictionary<string, long>();
        public readonly List<ChatMessage> Messages = new List<ChatMessage>();
    }

    public partial class Store
    {
        public static readonly TimeSpan QrKeyLifetime = TimeSpan.FromMinutes(5);

        public readonly object Sync = new object();
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
        /// <summary>Rooms by jid.</summary>
        public readonly Dictionary<string, Room> Rooms = new Dictionary<string, Room>();
        /// <summary>access_token -> userId.</summary>
        public readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();
        public readonly List<QrKey> QrKeys = new List<QrKey>();
        /// <summary>Conversations by ConversationKey.</summary>
        public readonly Dictionary<string, Conversation> Conversations = new Dictionary<string, Conversation>();
        /// <summary>Messages kept for users with no connection, oldest first.</summary>
        public readonly Dictionary<string, List<ChatMessage>> Offline = new Dictionary<string, List<ChatMessage>>();
        /// <summary>Served paths ("files/&lt;id&gt;/&lt;name&gt;", "avatar/t/...") -> local files.</summary>
        public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
        public readonly string FileDir;

        public Store(string seedPath, string fileDir)
        {
            FileDir = fileDir;
            Directory.CreateDirectory(fileDir);
            JObject seed = JObject.Parse(File.ReadAllText(seedPath));
            foreach (JToken u in seed["users"] ?? new JArray())
            {
                var user = new User { userId = (string)u["userId"], nickname = (string)u["nickname"], userType = (int?)u["userType"] ?? 1 };
                Users[user.userId] = user;
            }
            foreach (JToken pair in seed["friends"] ?? new JArray())
            {
                string a = (string)pair[0], b = (string)pair[1];
                Users[a].Friends[b] = new Friendship();
                Users[b].Friends[a] = new Friendship();
            }
            foreach (JToken r in seed["rooms"] ?? new JArray())
            {
                Room room = r.ToObject<Room>();
                Rooms[room.jid] = room;
            }
        }

        public static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        public static string RandomBase64(int bytes)
        {
            byte[] b = new byte[bytes];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(b);
            }
            return Convert.ToBase64String(b);
        }

        public User FindUser(string userId) => Locked(() => userId != null && Users.TryGetValue(userId, out User u) ? u : null);

        public Room FindRoom(string jid) => Locked(() => jid != null && Rooms.TryGetValue(jid, out Room r) ? r : null);

        public List<Room> RoomsOf(string userId) => Locked(() => Rooms.Values.Where(r => r.FindMember(userId) != null).ToList());

        /// <summary>The user ids of a room's members (none for an unknown jid).</summary>
        public List<string> MembersOf(string jid) => Locked(() => FindRoom(jid)?.members.Select(m => m.userId).ToList() ?? new List<string>());

        /// <summary>The user of an access token, or null.</summary>
        public string UserOfToken(string token) => Locked(() => token != null && Tokens.TryGetValue(token, out string id) ? id : null);

        private T Locked<T>(Func<T> read)
        {
            lock (Sync)
            {
                return read();
            }
        }

        public string NewToken(string userId)
        {
            lock (Sync)
            {
                string token = NewId();
                Tokens[token] = userId;
                return token;
            }
        }

        public QrKey NewQrKey()
        {
            lock (Sync)
            {
                DropExpiredKeys();
                var key = new QrKey { Key = NewId() };
                QrKeys.Add(key);
                return key;
            }
        }

        /// <summary>A key that has not expired, found by its text or by its loginToken; null when there is none.</summary>
        public QrKey FindQrKey(string key = null, string loginToken = null) => Locked(() =>
        {
            DropExpiredKeys();
            return QrKeys.FirstOrDefault(k => (key != null && k.Key == key) || (loginToken != null && k.LoginToken == loginToken));
        });

        /// <summary>The newest key the phone has not confirmed yet, or null.</summary>
        public QrKey NewestWaitingKey() => Locked(() =>
        {
            DropExpiredKeys();
            return QrKeys.LastOrDefault(k => !k.Confirmed);
        });

        private void DropExpiredKeys()
        {
            QrKeys.RemoveAll(k => DateTime.UtcNow - k.Created > QrKeyLifetime);
        }

        /// <summary>A single chat's key (the unordered pair of users) or a group's (its jid).</summary>
        public static string ConversationKey(string a, string b, bool isGroup)
        {
            if (isGroup)
            {
                return "g:" + b;
            }
            return string.CompareOrdinal(a, b) < 0 ? "u:" + a + "|" + b : "u:" + b + "|" + a;
        }

        /// <summary>
        /// Stamps the message with the next seqNo of what its receiver gets in the conversation and
        /// stores it. to is the peer's id or the room's jid. A message id is taken once: one sent
        /// again (a resend) gives null and is not stored again. The socket relays what it records;
        /// a test may record a message without relaying it.
        /// </summary>
        public ChatMessage Record(ChatMessage message, string to, bool isGroup)
        {
            lock (Sync)
            {
                string key = ConversationKey(message.fromUserId, to, isGroup), id = message.messageHead?.messageId;
                if (!Conversations.TryGetValue(key, out Conversation conversation))
                {
                    Conversations[key] = conversation = new Conversation();
                }
                if (!string.IsNullOrEmpty(id) && conversation.Messages.Any(m => m.messageHead?.messageId == id))
                {
                    return null;
                }
                string receiver = isGroup ? "" : to;
                conversation.LastSeqNos.TryGetValue(receiver, out long last);
                message.seqNo = conversation.LastSeqNos[receiver] = last + 1;
                conversation.Messages.Add(message);
                return message;
            }
        }

        /// <summary>The stored messages of a conversation that have these seqNos and that userId received (not sent), in seqNo order.</summary>
        public List<ChatMessage> MessagesBySeqNos(string conversationKey, ICollection<long> seqNos, string userId)
        {
            lock (Sync)
            {
                if (!Conversations.TryGetValue(conversationKey, out Conversation conversation))
                {
                    return new List<ChatMessage>();
                }
                return conversation.Messages.Where(m => seqNos.Contains(m.seqNo) && m.fromUserId != userId).OrderBy(m => m.seqNo).ToList();
            }
        }

        public void Queue(string userId, ChatMessage message)
        {
            lock (Sync)
            {
                if (!Offline.TryGetValue(userId, out List<ChatMessage> list))
                {
                    Offline[userId] = list = new List<ChatMessage>();
                }
                list.Add(message);
            }
        }

        /// <summary>Takes the user's offline messages, oldest first.</summary>
        public List<ChatMessage> TakeQueue(string userId)
        {
            lock (Sync)
            {
                if (!Offline.TryGetValue(userId, out List<ChatMessage> list))
                {
                    return new List<ChatMessage>();
                }
                Offline.Remove(userId);
                return list;
            }
        }

        /// <summary>Keeps an uploaded file and returns the path it is served at: files/&lt;id&gt;/&lt;name&gt;.</summary>
        public string SaveFile(string name, byte[] data)
        {
            string id = NewId();
            name = Path.GetFileName(name.Replace('\\', '/'));
            if (string.IsNullOrEmpty(name))
            {
                name = "file";
            }
            string dir = Path.Combine(FileDir, id);
            Directory.CreateDirectory(dir);
            string local = Path.Combine(dir, name);
            File.WriteAllBytes(local, data);
            string served = "files/" + id + "/" + name;
            lock (Sync)
            {
                Files[served] = local;
            }
            return served;
        }

        /// <summary>The local file served at this path, or null.</summary>
        public string FindFile(string servedPath) => Locked(() => Files.TryGetValue(servedPath, out string local) && File.Exists(local) ? local : null);
    }
}
