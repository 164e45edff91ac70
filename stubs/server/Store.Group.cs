// Replacement of the chat service's server: the groups' state beside the rooms and members of Store.cs: when each member joined, the notices of each room and who read the newest, and each room's blacklist.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ImServer
{
    /// <summary>A group notice: its id, text, publisher and time (s).</summary>
    public class Notice
    {
        public string id;
        public string text;
        public string userId;
        public string nickname;
        public long time;
    }

    public partial class Store
    {
        /// <summary>"jid|userId" -> when the member joined (s); members of the seed have none (the room's createTime).</summary>
        public readonly Dictionary<string, long> JoinTimes = new Dictionary<string, long>();
        /// <summary>jid -> the room's notices, oldest first.</summary>
        public readonly Dictionary<string, List<Notice>> RoomNotices = new Dictionary<string, List<Notice>>();
        /// <summary>jid -> the members who read the newest notice.</summary>
        public readonly Dictionary<string, HashSet<string>> NoticeReaders = new Dictionary<string, HashSet<string>>();
        /// <summary>jid -> (userId -> when blacklisted, s): they can't join or be invited.</summary>
        public readonly Dictionary<string, Dictionary<string, long>> RoomBlacklists = new Dictionary<string, Dictionary<string, long>>();

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        public Room FindRoomById(string id) => Locked(() => Rooms.Values.FirstOrDefault(r => r.id == id));

        public long JoinTime(Room room, string userId) => Locked(() => JoinTimes.TryGetValue(room.jid + "|" + userId, out long t) ? t : room.createTime);

        public string NameOf(string userId) => FindUser(userId)?.nickname ?? userId;

        /// <summary>Adds the user as a member of role (keeping a member as it is); returns the member.</summary>
        public Member AddMember(Room room, string userId, int role, string chatKey = null)
        {
            lock (Sync)
            {
                Member member = room.FindMember(userId);
                if (member == null)
                {
                    room.members.Add(member = new Member { userId = userId, role = role, chatKeyGroup = chatKey });
                    JoinTimes[room.jid + "|" + userId] = Now;
                }
                return member;
            }
        }

        public Dictionary<string, long> BlacklistOf(Room room)
        {
            lock (Sync)
            {
                if (!RoomBlacklists.TryGetValue(room.jid, out Dictionary<string, long> black))
                {
                    RoomBlacklists[room.jid] = black = new Dictionary<string, long>();
                }
                return black;
            }
        }

        public List<Notice> NoticesOf(Room room)
        {
            lock (Sync)
            {
                if (!RoomNotices.TryGetValue(room.jid, out List<Notice> list))
                {
                    RoomNotices[room.jid] = list = new List<Notice>();
                }
                return list;
            }
        }

        /// <summary>Whether the member read the room's newest notice (true when there is none).</summary>
        public bool ReadNotice(Room room, string userId) => Locked(() =>
            !RoomNotices.TryGetValue(room.jid, out List<Notice> list) || list.Count == 0
            || NoticeReaders.TryGetValue(room.jid, out HashSet<string> readers) && readers.Contains(userId));

        public void MarkNoticeRead(Room room, string userId, bool onlyThis = false)
        {
            lock (Sync)
            {
                if (onlyThis || !NoticeReaders.TryGetValue(room.jid, out HashSet<string> readers))
                {
                    NoticeReaders[room.jid] = readers = new HashSet<string>();
                }
                readers.Add(userId);
            }
        }

        /// <summary>Takes the room, its notices and blacklist out of the store.</summary>
        public void RemoveRoom(Room room)
        {
            lock (Sync)
            {
                Rooms.Remove(room.jid);
                RoomNotices.Remove(room.jid);
                NoticeReaders.Remove(room.jid);
                RoomBlacklists.Remove(room.jid);
            }
        }
    }
}
