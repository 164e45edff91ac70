// Replacement of the chat service's server: the group polls' paths. A member creates a poll in a group (client/vote/add: title up to 30 characters, 2-12 options up to 20 each, "A,B,"), which the group gets as a RoomVote message from its creator (objectId the poll, content the title, fileName the options, fileTime their count, fileSize 1 for multiple choice); one poll as the caller sees it (client/vote/select: the voters of each option only when the results are public or the caller created it); a member votes once (client/vote/push, one option unless multiple choice, not after the poll stopped); its creator deletes it, stops it or makes its results public or hidden (client/vote/delete, stop_vote, public_setting).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PBMessage;

namespace ImServer
{
    public static class VoteApi
    {
        public const int RoomVote = 63;
        /// <summary>The answer for a poll that does not exist (or was deleted).</summary>
        public const int NoSuchVote = 1040301;

        public static void Register(Server server)
        {
            server.Route("client/vote/add", Add);
            server.Route("client/vote/select", r => Locked(r, () => Json(r, Find(r))));
            server.Route("client/vote/push", Push);
            server.Route("client/vote/delete", r => Own(r, v => r.Store.Votes.Remove(v.id)));
            server.Route("client/vote/stop_vote", r => Own(r, v => v.endTime = v.endTime > 0 ? v.endTime : DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
            server.Route("client/vote/public_setting", r => Own(r, v => v.publicResult = Flag(r.Need("publicResult"))));
        }

        private static object Add(Request r)
        {
            string title = (r["title"] ?? "").Trim();
            List<string> options = (r["voteItemList"] ?? "").Split(',').Select(o => o.Trim()).Where(o => o.Length > 0).ToList();
            if (title.Length == 0 || title.Length > 30)
            {
                throw new ApiError(1010101, "投票主题须为1到30个字符");
            }
            if (options.Count < 2 || options.Count > 12 || options.Any(o => o.Length > 20))
            {
                throw new ApiError(1010101, "投票须有2到12个选项，每项不超过20个字符");
            }
            Vote vote;
            lock (r.Store.Sync)
            {
                Room room = Group(r, r.Need("groupId"));
                vote = new Vote
                {
                    id = Store.NewId(),
                    title = title,
                    userId = r.UserId,
                    nickName = r.Store.FindUser(r.UserId)?.nickname,
                    groupId = room.id,
                    RoomJid = room.jid,
                    type = Flag(r["type"]),
                    publicResult = Flag(r["publicResult"]),
                    createTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    Options = options.Select(o => new VoteOption { Id = Store.NewId(), Name = o }).ToList()
                };
                r.Store.Votes[vote.id] = vote;
            }
            // every member, its creator too (the creator's own client shows the poll it made)
            SendAs(r.Server, vote.userId, vote.RoomJid, true, RoomVote, vote.title, vote.id, string.Join("", options.Select(o => o + ",")), m =>
            {
                m.fileTime = options.Count;
                m.fileSize = vote.type;
            });
            return Locked(r, () => Json(r, vote));
        }

        private static object Push(Request r)
        {
            return Locked(r, () =>
            {
                Vote vote = Find(r, "voteId");
                Group(r, vote.groupId);
                if (vote.endTime > 0)
                {
                    throw new ApiError(1040304, "投票已结束");
                }
                if (vote.HasVoted(r.UserId))
                {
                    throw new ApiError(1040305, "你已经投过票了");
                }
                List<string> ids = (r["voteItemIdList"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();
                List<VoteOption> chosen = vote.Options.Where(o => ids.Contains(o.Id)).ToList();
                if (chosen.Count == 0 || chosen.Count != ids.Count || (vote.type == 0 && chosen.Count > 1))
                {
                    throw new ApiError(1010101, vote.type == 0 ? "请选择一个选项" : "请选择投票选项");
                }
                var voter = new Voter { userId = r.UserId, nickName = r.Store.FindUser(r.UserId)?.nickname, createTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
                chosen.ForEach(o => o.Voters.Add(voter));
                return Json(r, vote);
            });
        }

        /// <summary>The poll as the caller sees it (the app's VoteInfo).</summary>
        private static JObject Json(Request r, Vote v)
        {
            bool voters = v.publicResult == 1 || v.userId == r.UserId;
            return new JObject
            {
                ["id"] = v.id, ["title"] = v.title, ["userId"] = v.userId, ["nickName"] = v.nickName, ["groupId"] = v.groupId,
                ["type"] = v.type, ["publicResult"] = v.publicResult, ["createTime"] = v.createTime, ["endTime"] = v.endTime,
                ["totalCount"] = v.Options.SelectMany(o => o.Voters).Select(u => u.userId).Distinct().Count(),
                ["haveVote"] = v.HasVoted(r.UserId) ? 1 : 0,
                ["voteItemList"] = new JArray(v.Options.Select(o => new JObject
                {
                    ["_id"] = o.Id,
                    ["name"] = o.Name,
                    ["haveVote"] = o.Voters.Any(u => u.userId == r.UserId) ? 1 : 0,
                    ["userList"] = JArray.FromObject(voters ? o.Voters : new List<Voter>())
                }))
            };
        }

        // A change only the poll's creator may make; the reply is empty.
        private static object Own(Request r, Action<Vote> change)
        {
            return Locked(r, () =>
            {
                Vote vote = Find(r);
                if (vote.userId != r.UserId)
                {
                    throw new ApiError(1040302, "只有发起人可以操作此投票");
                }
                change(vote);
                return null;
            });
        }

        private static Vote Find(Request r, string key = "id")
        {
            return r.Store.Votes.TryGetValue(r.Need(key), out Vote vote) ? vote : throw new ApiError(NoSuchVote, "投票已删除");
        }

        // The group with this room id, which the caller must be in.
        private static Room Group(Request r, string roomId)
        {
            return r.Store.Rooms.Values.FirstOrDefault(g => g.id == roomId && g.FindMember(r.UserId) != null) ?? throw new ApiError(1040303, "你不在此群组中");
        }

        private static int Flag(string value)
        {
            return value == "1" ? 1 : 0;
        }

        private static object Locked(Request r, Func<object> read)
        {
            lock (r.Store.Sync)
            {
                return read();
            }
        }

        /// <summary>
        /// A chat message made by the server as if from user from: into a group (every member, from's
        /// own clients too), or to a contact (and from's own clients, as a message of from's other device).
        /// </summary>
        internal static void SendAs(Server server, string from, string to, bool isGroup, int type, string content, string objectId, string fileName, Action<ChatMessage> fill = null)
        {
            var message = new ChatMessage
            {
                messageHead = new MessageHead { from = from + "/server", to = to, messageId = Store.NewId(), chatType = isGroup ? 3 : 1 },
                fromUserId = from,
                fromUserName = server.Store.FindUser(from)?.nickname,
                toUserId = to,
                toUserName = isGroup ? server.Store.FindRoom(to)?.name : server.Store.FindUser(to)?.nickname,
                timeSend = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                type = type,
                content = content,
                objectId = objectId,
                fileName = fileName
            };
            fill?.Invoke(message);
            string relayed = server.Socket.Deliver(message, to, isGroup, isGroup ? null : from);
            if (!isGroup)
            {
                server.Socket.SendToUser(from, message);
            }
            Server.Log("SERVER MESSAGE type " + type + " from " + from + " -> " + to + ": " + relayed);
        }
    }
}
