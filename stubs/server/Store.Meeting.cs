// Replacement of the chat service's server: the conferences (instant and scheduled meetings) in memory, by their numeric id: title, host, kind, times in ms, the people invited, called and joined (each with the answer, microphone and camera state, join and leave times and call log), attachments, reminders, and who removed it from their records.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ImServer
{
    /// <summary>One call made to a member (callRecords).</summary>
    public class ConferenceCall
    {
        public long callTime;
        public string callFromId;
        public string callFromName;
    }

    /// <summary>A person of a conference as find sends it (MeetUsers): answer 1 once joined, 0 only called; silence 1 = microphone on.</summary>
    public class ConferenceUser
    {
        public string userId;
        public string userName;
        public int answer;
        public int silence;
        public int camera;
        public long joinTime;
        public long exitTime;
        /// <summary>When the member joined (1) or left (0).</summary>
        public Dictionary<long, int> times = new Dictionary<long, int>();
        public List<ConferenceCall> callRecords = new List<ConferenceCall>();
        [JsonIgnore]
        public bool Online;
    }

    /// <summary>
    /// A conference as find and list send it (MeetInfoAdvance): userId the host; startTime when it
    /// starts (an instant one: when made), endTime when it ended (0 running), endTime2 the end a
    /// scheduled one expects (0 instant); type 1 video, 2 voice, 3 walkie-talkie, 4 class.
    /// </summary>
    public class Conference
    {
        public string meetId;
        public string title;
        public string userId;
        public string userName;
        public string roomId = "";
        public string detail = "";
        public long createTime;
        public long startTime;
        public long endTime;
        public long endTime2;
        public long totalTime;
        public int type;
        public string minutesFront = "-1";
        public JArray files = new JArray();
        public List<ConferenceUser> userList = new List<ConferenceUser>();
        /// <summary>The people a scheduled meeting invites (its creator first), with their names.</summary>
        public List<string> userIds = new List<string>();
        public List<string> userNameList = new List<string>();
        /// <summary>The jid of the group it was started from, else null.</summary>
        [JsonIgnore]
        public string GroupJid;
        /// <summary>When its first member joined (0: nobody yet).</summary>
        [JsonIgnore]
        public long StartedAt;
        [JsonIgnore]
        public readonly HashSet<string> DeletedBy = new HashSet<string>();
        [JsonIgnore]
        public readonly List<Timer> Reminders = new List<Timer>();

        public ConferenceUser Member(string id) => userList.FirstOrDefault(u => u.userId == id);

        [JsonIgnore]
        public List<ConferenceUser> Online => userList.Where(u => u.Online).ToList();
    }

    public partial class Store
    {
        private static readonly Random MeetIds = new Random();

        /// <summary>Conferences by meetId.</summary>
        public readonly Dictionary<string, Conference> Conferences = new Dictionary<string, Conference>();

        /// <summary>A new conference with a fresh 8-digit id (join by id takes digits only).</summary>
        public Conference NewConference()
        {
            lock (Sync)
            {
                string id;
                do
                {
                    id = MeetIds.Next(10000000, 100000000).ToString();
                }
                while (Conferences.ContainsKey(id));
                long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                var conference = new Conference { meetId = id, createTime = now, startTime = now };
                Conferences[id] = conference;
                return conference;
            }
        }

        public Conference FindConference(string meetId) => Locked(() => meetId != null && Conferences.TryGetValue(meetId, out Conference c) ? c : null);

        /// <summary>The running conference the user is in now, or null.</summary>
        public Conference ConferenceOf(string userId) => Locked(() => Conferences.Values.FirstOrDefault(c => c.endTime == 0 && c.Member(userId)?.Online == true));
    }
}
