// Replacement of the chat service's server: the group polls' state (VoteApi.cs).
using System.Collections.Generic;
using System.Linq;

namespace ImServer
{
    /// <summary>A group poll. type 0 single / 1 multiple choice; publicResult 1 public / 0 hidden; endTime 0 while open, else when it was stopped (seconds).</summary>
    public class Vote
    {
        public string id;
        public string title;
        /// <summary>The creator.</summary>
        public string userId;
        public string nickName;
        /// <summary>The group's room id; RoomJid its chat.</summary>
        public string groupId;
        public string RoomJid;
        public int type;
        public int publicResult;
        public long createTime;
        public long endTime;
        public List<VoteOption> Options = new List<VoteOption>();

        public bool HasVoted(string userId) => Options.Any(o => o.Voters.Any(v => v.userId == userId));
    }

    public class VoteOption
    {
        public string Id;
        public string Name;
        /// <summary>Who chose it, as the app reads them (ParicUser).</summary>
        public List<Voter> Voters = new List<Voter>();
    }

    public class Voter
    {
        public string userId;
        public string nickName;
        public long createTime;
    }

    public partial class Store
    {
        /// <summary>The polls by id; a deleted poll is gone.</summary>
        public readonly Dictionary<string, Vote> Votes = new Dictionary<string, Vote>();
    }
}
