// Replacement of the chat service's server: the contacts' state beside the friendships of Store.cs: friend requests waiting for their receiver, blacklists, how each friendship began, the users' labels (friend groups), privacy limits and reports.
using System.Collections.Generic;
using System.Linq;

namespace ImServer
{
    /// <summary>A label of its owner: a name and the friends in it.</summary>
    public class ContactLabel
    {
        public string groupId;
        public string groupName;
        public List<string> userIds = new List<string>();

        /// <summary>As the app reads a label: userIdList is the text "[id1,id2]".</summary>
        public object ToReply() => new { groupId, groupName, userIdList = "[" + string.Join(",", userIds) + "]" };
    }

    public partial class Store
    {
        /// <summary>Friend requests: receiver -> (requester -> fromAddType).</summary>
        public readonly Dictionary<string, Dictionary<string, int>> FriendRequests = new Dictionary<string, Dictionary<string, int>>();
        /// <summary>owner -> the users the owner blacklisted.</summary>
        public readonly Dictionary<string, HashSet<string>> Blacklists = new Dictionary<string, HashSet<string>>();
        /// <summary>"owner|friend" -> how the owner added the friend (fromAddType).</summary>
        public readonly Dictionary<string, int> FromAddTypes = new Dictionary<string, int>();
        /// <summary>owner -> labels.</summary>
        public readonly Dictionary<string, List<ContactLabel>> Labels = new Dictionary<string, List<ContactLabel>>();
        /// <summary>"owner|friend" -> (owner does not let friend see the owner's posts, owner does not see friend's).</summary>
        public readonly Dictionary<string, (bool NotLetSeeHim, bool NotSeeHim)> Limits = new Dictionary<string, (bool, bool)>();
        /// <summary>Reports: (reporter, reported, reason).</summary>
        public readonly List<(string From, string To, string Reason)> Reports = new List<(string, string, string)>();

        public bool IsBlacklisted(string owner, string other) => Locked(() => Blacklists.TryGetValue(owner, out HashSet<string> set) && set.Contains(other));

        public List<ContactLabel> LabelsOf(string owner)
        {
            lock (Sync)
            {
                if (!Labels.TryGetValue(owner, out List<ContactLabel> list))
                {
                    Labels[owner] = list = new List<ContactLabel>();
                }
                return list;
            }
        }

        /// <summary>Makes a and b friends of each other and ends any request between them; aType and bType tell how each added the other.</summary>
        public void Befriend(string a, string b, int aType, int bType)
        {
            lock (Sync)
            {
                foreach (var (x, y, type) in new[] { (a, b, aType), (b, a, bType) })
                {
                    User user = FindUser(x);
                    user.Friends.TryGetValue(y, out Friendship f);
                    user.Friends[y] = new Friendship { remarkName = f?.remarkName ?? "" };
                    FromAddTypes[x + "|" + y] = type;
                    if (FriendRequests.TryGetValue(x, out Dictionary<string, int> waiting))
                    {
                        waiting.Remove(y);
                    }
                }
            }
        }

        public List<string> FriendIdsOf(string owner) => Locked(() => FindUser(owner)?.Friends.Where(f => f.Value.status == 2).Select(f => f.Key).ToList() ?? new List<string>());
    }
}
