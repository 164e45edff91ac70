// Replacement of the chat service's server: the live rooms' state (LiveApi.cs).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ImServer
{
    /// <summary>A live room, sent with these names (the app's LiveHistory and LiveCardBean).</summary>
    public class LiveRoom
    {
        public string roomId;
        /// <summary>The host.</summary>
        public string userId;
        public string nickName;
        /// <summary>The room's own chat (a relay the viewers join).</summary>
        public string jid;
        /// <summary>The group (its room id) the live is shown in; "" for none.</summary>
        public string liveRoomId = "";
        public string name;
        public string notice;
        public string img;
        public string url;
        /// <summary>1 live, 2 ended (or not started yet), -1 disabled.</summary>
        public int status = 2;
        /// <summary>Viewers now; audienceCount counts every entry.</summary>
        public int numbers;
        public int audienceCount;
        public int shareCount;
        public int rewardCount;
        public long createTime;
        public long startTime;
        public long endTime;
        [JsonIgnore]
        public readonly HashSet<string> Viewers = new HashSet<string>();
    }

    public partial class Store
    {
        /// <summary>The live rooms, oldest first.</summary>
        public readonly List<LiveRoom> LiveRooms = new List<LiveRoom>();
    }
}
