// Replacement of the chat service's server: the contacts' paths: a user's card (user/get, and a room member's through room/member/get/details), friend requests (friends/attention/add, friends/requests), blacklist, remarks and privacy limits, labels (friendGroup/*), reports, and the searches for users and rooms.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ImServer
{
    public static class ContactsApi
    {
        public static void Register(Server server)
        {
            server.Route("user/get", r => UserJson(r, string.IsNullOrEmpty(r["userId"]) ? r.UserId : r["userId"]));
            server.Route("room/member/get/details", MemberDetails);
            server.Route("friends/attention/add", AddFriend);
            server.Route("friends/requests", Requests);
            server.Route("friends/blacklist/add", Blacklist);
            server.Route("friends/remark", Remark);
            server.Route("friends/limit", Limit);
            server.Route("friendGroup/list", r => r.Store.LabelsOf(r.UserId).Select(l => l.ToReply()).ToList());
            server.Route("friendGroup/add", AddLabel);
            server.Route("friendGroup/update", r => Change(r, l => l.groupName = r.Need("groupName")));
            server.Route("friendGroup/delete", r => Change(r, l => r.Store.LabelsOf(r.UserId).Remove(l)));
            server.Route("friendGroup/updateGroupUserList", r => Change(r, l => l.userIds = Ids(r["userIdListStr"]).Where(id => r.Store.FindUser(id) != null).Distinct().ToList()));
            server.Route("friendGroup/updateFriend", LabelsOfFriend);
            server.Route("user/report", Report);
            server.Route("user/search", SearchUsers);
            server.Route("room/search", SearchRooms);
        }

        /// <summary>
        /// The user as the caller sees them: name, account, online state, and, when the two are
        /// related, "friends" {remarkName, status, blacklist (the caller blocked them), isBeenBlack,
        /// fromAddType}.
        /// </summary>
        private static JObject UserJson(Request r, string userId)
        {
            lock (r.Store.Sync)
            {
                User user = r.Store.FindUser(userId) ?? throw new ApiError(1040201, "用户不存在");
                var json = new JObject
                {
                    ["userId"] = user.userId,
                    ["nickname"] = user.nickname,
                    ["userType"] = user.userType,
                    ["account"] = user.userId,
                    ["onlinestate"] = r.Server.Socket.IsOnline(userId) ? 1 : 0
                };
                bool black = r.Store.IsBlacklisted(r.UserId, userId), beenBlack = r.Store.IsBlacklisted(userId, r.UserId);
                if (userId != r.UserId && (r.Store.FindUser(r.UserId).Friends.TryGetValue(userId, out Friendship f) | black | beenBlack))
                {
                    json["friends"] = new JObject
                    {
                        ["remarkName"] = f?.remarkName ?? "",
                        ["status"] = f?.status ?? 0,
                        ["blacklist"] = black ? 1 : 0,
                        ["isBeenBlack"] = beenBlack ? 1 : 0,
                        ["fromAddType"] = r.Store.FromAddTypes.TryGetValue(r.UserId + "|" + userId, out int type) ? type : 0
                    };
                }
                return json;
            }
        }

        // roomId (the room's id) and userId: the member's row and the user; 100409 when the user is
        // not in the room (the card then asks user/get).
        private static object MemberDetails(Request r)
        {
            string roomId = r.Need("roomId"), userId = r.Need("userId");
            Member member;
            lock (r.Store.Sync)
            {
                member = r.Store.Rooms.Values.FirstOrDefault(room => room.id == roomId)?.FindMember(userId);
            }
            if (member == null)
            {
                throw new ApiError(100409, "该成员不在群组中");
            }
            return new { member = JObject.FromObject(member), user = UserJson(r, userId) };
        }

        // toUserId, fromAddType. type 2: an official account, followed at once, or the other still
        // has the caller as a friend, so they are friends again at once; 4: the other had asked the
        // caller, so this accepts; 1: the request waits for the other (friends/requests lists it).
        private static object AddFriend(Request r)
        {
            string to = r.Need("toUserId");
            int how = int.TryParse(r["fromAddType"], out int t) ? t : 0;
            lock (r.Store.Sync)
            {
                User other = r.Store.FindUser(to);
                if (other == null || to == r.UserId)
                {
                    throw new ApiError(1040201, "用户不存在");
                }
                if (r.Store.IsBlacklisted(to, r.UserId))
                {
                    throw new ApiError(100515, "对方已将你加入黑名单");
                }
                if (r.Store.Blacklists.TryGetValue(r.UserId, out HashSet<string> mine))
                {
                    mine.Remove(to);
                }
                int type = 1;
                if (other.userType == 2 || other.Friends.TryGetValue(r.UserId, out Friendship back) && back.status == 2)
                {
                    type = 2;
                    r.Store.Befriend(r.UserId, to, how, r.Store.FromAddTypes.TryGetValue(to + "|" + r.UserId, out int old) ? old : how);
                }
                else if (r.Store.FriendRequests.TryGetValue(r.UserId, out Dictionary<string, int> asked) && asked.TryGetValue(to, out int theirs))
                {
                    type = 4;
                    r.Store.Befriend(r.UserId, to, how, theirs);
                }
                else
                {
                    if (!r.Store.FriendRequests.TryGetValue(to, out Dictionary<string, int> waiting))
                    {
                        r.Store.FriendRequests[to] = waiting = new Dictionary<string, int>();
                    }
                    waiting[r.UserId] = how;
                }
                return new { type, toUserId = to };
            }
        }

        // The requests waiting for the caller: [{userId, nickname, fromAddType}].
        private static object Requests(Request r)
        {
            lock (r.Store.Sync)
            {
                r.Store.FriendRequests.TryGetValue(r.UserId, out Dictionary<string, int> waiting);
                return (waiting ?? new Dictionary<string, int>()).Select(w => new { userId = w.Key, nickname = r.Store.FindUser(w.Key).nickname, fromAddType = w.Value }).ToList();
            }
        }

        // toUserId joins the caller's blacklist; a friendship of the caller's is kept as status -1.
        private static object Blacklist(Request r)
        {
            string to = r.Need("toUserId");
            lock (r.Store.Sync)
            {
                if (r.Store.FindUser(to) == null)
                {
                    throw new ApiError(1040201, "用户不存在");
                }
                if (!r.Store.Blacklists.TryGetValue(r.UserId, out HashSet<string> set))
                {
                    r.Store.Blacklists[r.UserId] = set = new HashSet<string>();
                }
                set.Add(to);
                if (r.Store.FindUser(r.UserId).Friends.TryGetValue(to, out Friendship f))
                {
                    f.status = -1;
                }
                return null;
            }
        }

        private static object Remark(Request r)
        {
            lock (r.Store.Sync)
            {
                if (!r.Store.FindUser(r.UserId).Friends.TryGetValue(r.Need("toUserId"), out Friendship f))
                {
                    throw new ApiError(100516, "对方不是你的好友");
                }
                f.remarkName = r["remarkName"] ?? "";
                return null;
            }
        }

        // toUserId, notLetSeeHim and notSeeHim (0 or 1).
        private static object Limit(Request r)
        {
            lock (r.Store.Sync)
            {
                r.Store.Limits[r.UserId + "|" + r.Need("toUserId")] = (r["notLetSeeHim"] == "1", r["notSeeHim"] == "1");
                return null;
            }
        }

        private static object AddLabel(Request r)
        {
            string name = r.Need("groupName");
            lock (r.Store.Sync)
            {
                List<ContactLabel> labels = r.Store.LabelsOf(r.UserId);
                if (labels.Any(l => l.groupName == name))
                {
                    throw new ApiError(100601, "标签已存在");
                }
                var label = new ContactLabel { groupId = Store.NewId(), groupName = name };
                labels.Add(label);
                return label.ToReply();
            }
        }

        // Applies change to the caller's label groupId.
        private static object Change(Request r, Action<ContactLabel> change)
        {
            lock (r.Store.Sync)
            {
                string id = r.Need("groupId");
                change(r.Store.LabelsOf(r.UserId).FirstOrDefault(l => l.groupId == id) ?? throw new ApiError(100602, "标签不存在"));
                return null;
            }
        }

        // groupIdStr "id1,id2": toUserId is in exactly these labels of the caller.
        private static object LabelsOfFriend(Request r)
        {
            string friend = r.Need("toUserId");
            var chosen = new HashSet<string>(Ids(r["groupIdStr"]));
            lock (r.Store.Sync)
            {
                foreach (ContactLabel label in r.Store.LabelsOf(r.UserId))
                {
                    label.userIds.Remove(friend);
                    if (chosen.Contains(label.groupId))
                    {
                        label.userIds.Add(friend);
                    }
                }
                return null;
            }
        }

        private static object Report(Request r)
        {
            lock (r.Store.Sync)
            {
                r.Store.Reports.Add((r.UserId, r.Need("toUserId"), r.Need("reason")));
                return null;
            }
        }

        // keyword: the users (other than the caller) whose name contains it or whose id is it, of
        // userType (1 people, the default; 2 official accounts).
        private static object SearchUsers(Request r)
        {
            string key = r.Need("keyword"), type = r["userType"] ?? "1";
            lock (r.Store.Sync)
            {
                return r.Store.Users.Values.Where(u => u.userType.ToString() == type && u.userId != r.UserId && (u.userId == key || u.nickname.Contains(key)))
                    .Select(u => new { u.userId, u.nickname, u.userType }).ToList();
            }
        }

        // keyword: the rooms whose name contains it, with their size and whether the caller is in.
        private static object SearchRooms(Request r)
        {
            string key = r.Need("keyword");
            lock (r.Store.Sync)
            {
                return r.Store.Rooms.Values.Where(room => room.name.Contains(key))
                    .Select(room => new { room.id, room.jid, room.name, room.desc, userSize = room.members.Count, isMember = room.FindMember(r.UserId) != null ? 1 : 0 }).ToList();
            }
        }

        private static IEnumerable<string> Ids(string list)
        {
            return (list ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim());
        }
    }
}
