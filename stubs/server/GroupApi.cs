// Replacement of the chat service's server: the groups' paths: create a room (room/add), invite, approve an invitation, remove and set roles (room/member/update by operationType), one member (room/member/get), join (room/join), a room by its jid (room/getRoomByJid), its settings (room/update), dismiss or leave (room/delete), notices (room/notices/add, room/notices/read) and the room's blacklist (room/blacklist/list, add, delete). Each change goes into the room as a group signal (Socket.Deliver), to every member, the one who made it too.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PBMessage;

namespace ImServer
{
    public static class GroupApi
    {
        // the app's kWCMessageType values: RoomNotice, RoomIsVerify, and the group signals
        private const int NoticeType = 60, VerifyType = 64, JoinType = 300, ExitType = 301, RoleType = 302, DismissType = 303, UpdateType = 304;

        public static void Register(Server server)
        {
            server.Route("room/add", Add);
            server.Route("room/member/update", UpdateMembers);
            server.Route("room/member/get", GetMember);
            server.Route("room/join", Join);
            server.Route("room/getRoomByJid", ByJid);
            server.Route("room/update", UpdateRoom);
            server.Route("room/delete", Delete);
            server.Route("room/notices/add", AddNotice);
            server.Route("room/notices/read", r => { r.Store.MarkNoticeRead(RoomById(r), r.UserId); return null; });
            server.Route("room/blacklist/list", BlackList);
            server.Route("room/blacklist/add", r => Black(r, true));
            server.Route("room/blacklist/delete", r => Black(r, false));
        }

        // jid, name, desc, showRead, isSecretGroup, keys ({userId: the room's key encrypted for that user}):
        // the caller owns the new room.
        private static object Add(Request r)
        {
            string jid = r.Need("jid");
            Room room;
            lock (r.Store.Sync)
            {
                if (r.Store.FindRoom(jid) != null)
                {
                    throw new ApiError(1040103, "群组已存在");
                }
                room = new Room { id = Store.NewId(), jid = jid, name = r.Need("name"), desc = r["desc"] ?? "", userId = r.UserId, showRead = Int(r["showRead"]), isSecretGroup = Int(r["isSecretGroup"]) };
                r.Store.Rooms[jid] = room;
                Keys(r).TryGetValue(r.UserId, out string key);
                r.Store.AddMember(room, r.UserId, 1, key);
            }
            Signal(r, room, JoinType, r.Store.NameOf(r.UserId) + "创建了群聊", MemberList(r, room, new[] { r.UserId }));
            return RoomJson(r, room, null);
        }

        // roomId, operationType: 1 a manager lets in the members inviteUserId invited (text), 2 the
        // caller invites text (and the members of roomIds; keys for a secret room; an ordinary
        // member of a room that needs verification asks its managers instead), 3 removes text (the
        // caller alone: leaves), 4 sets userId's role (2 manager, 3 member; the owner only).
        private static object UpdateMembers(Request r)
        {
            Room room = RoomById(r);
            Member me = MemberOf(room, r.UserId);
            List<string> ids = Ids(r["text"]);
            switch (r["operationType"])
            {
                case "1":
                    NeedRole(me, 2);
                    return Invite(r, room, ids, r["inviteUserId"] ?? r.UserId);
                case "2":
                    lock (r.Store.Sync)
                    {
                        ids.AddRange(Ids(r["roomIds"]).Select(r.Store.FindRoomById).Where(g => g?.FindMember(r.UserId) != null).SelectMany(g => g.members.Select(m => m.userId)));
                    }
                    if (me.role > 2 && room.allowInviteFriend == 0)
                    {
                        throw new ApiError(1040104, "群主已关闭邀请好友");
                    }
                    if (me.role > 2 && room.isNeedVerify == 1)
                    {
                        return AskManagers(r, room, ids);
                    }
                    return Invite(r, room, ids, r.UserId);
                case "3":
                    return Remove(r, room, me, ids, false);
                case "4":
                    NeedRole(me, 1);
                    string userId = r.Need("userId");
                    int role = Int(r.Need("role"));
                    Member target = MemberOf(room, userId);
                    if (target.role == 1 || (role != 2 && role != 3))
                    {
                        throw new ApiError(1040104, "没有权限");
                    }
                    target.role = role;
                    string name = r.Store.NameOf(userId), who = r.Store.NameOf(r.UserId);
                    Signal(r, room, RoleType, role == 2 ? who + "将" + name + "设为管理员" : who + "取消了" + name + "的管理员", userId, role);
                    return null;
                default:
                    throw new ApiError(1010101, "operationType");
            }
        }

        // Adds the users who exist and are neither members nor blacklisted; the tip goes back as msg
        // (the caller keeps it, GroupUtils.InviateRoomTip) and into the room marked so (fileSize 1).
        private static object Invite(Request r, Room room, List<string> ids, string inviter)
        {
            var keys = Keys(r);
            List<string> added;
            lock (r.Store.Sync)
            {
                Dictionary<string, long> black = r.Store.BlacklistOf(room);
                added = ids.Distinct().Where(id => r.Store.FindUser(id) != null && room.FindMember(id) == null && !black.ContainsKey(id)).ToList();
                added.ForEach(id => r.Store.AddMember(room, id, 3, keys.TryGetValue(id, out string key) ? key : null));
            }
            if (added.Count == 0)
            {
                return new { msg = "" };
            }
            string tip = r.Store.NameOf(inviter) + "邀请" + Names(r, added) + "加入群聊";
            Signal(r, room, JoinType, tip, MemberList(r, room, added), 1);
            return new { msg = tip };
        }

        // A join request to the room's managers: a RoomIsVerify message whose objectId the
        // approval window reads (RoomVerify); it goes to all members (a message that skipped some
        // would leave a gap in their seqNos) and their clients keep it only for managers.
        private static object AskManagers(Request r, Room room, List<string> ids)
        {
            ids = ids.Distinct().Where(id => r.Store.FindUser(id) != null && room.FindMember(id) == null).ToList();
            if (ids.Count == 0)
            {
                return new { msg = "" };
            }
            var verify = new JObject
            {
                ["userIds"] = string.Join(",", ids),
                ["userNames"] = string.Join(",", ids.Select(r.Store.NameOf)),
                ["isInvite"] = 0,
                ["reason"] = r["reason"] ?? ""
            };
            Signal(r, room, VerifyType, r.Store.NameOf(r.UserId) + "想邀请" + ids.Count + "位朋友加入群聊", verify.ToString(Formatting.None));
            return new { msg = "", verify = 1 };
        }

        // The owner removes anyone else, a manager the ordinary members, everyone himself (but the
        // owner, who dismisses the room instead). The removed get the signal too.
        private static object Remove(Request r, Room room, Member me, List<string> ids, bool black)
        {
            lock (r.Store.Sync)
            {
                ids = ids.Distinct().Where(id => room.FindMember(id) != null).ToList();
                foreach (string id in ids)
                {
                    bool self = id == r.UserId;
                    if (self ? me.role == 1 || ids.Count > 1 : me.role > 2 || room.FindMember(id).role <= me.role)
                    {
                        throw new ApiError(1040104, "没有权限");
                    }
                }
            }
            if (ids.Count == 0)
            {
                return null;
            }
            string who = r.Store.NameOf(r.UserId);
            string tip = ids[0] == r.UserId ? who + "退出了群聊" : who + "将" + Names(r, ids) + "移出群聊" + (black ? "并加入黑名单" : "");
            Signal(r, room, ExitType, tip, JsonConvert.SerializeObject(ids));
            lock (r.Store.Sync)
            {
                room.members.RemoveAll(m => ids.Contains(m.userId));
                ids.ForEach(id => r.Store.JoinTimes.Remove(room.jid + "|" + id));
            }
            return null;
        }

        // roomId, userId: one member, for the room's members.
        private static object GetMember(Request r)
        {
            Room room = RoomById(r);
            MemberOf(room, r.UserId);
            return MemberJson(r, room, MemberOf(room, r.Need("userId")));
        }

        // roomId (inviteUserId: who invited the caller): the caller joins, unless blacklisted.
        private static object Join(Request r)
        {
            Room room = RoomById(r);
            string inviter = r["inviteUserId"];
            lock (r.Store.Sync)
            {
                if (r.Store.BlacklistOf(room).ContainsKey(r.UserId))
                {
                    throw new ApiError(1040105, "你已被群组拉黑，不能加入");
                }
                if (room.FindMember(r.UserId) != null)
                {
                    return null;
                }
                r.Store.AddMember(room, r.UserId, 3);
            }
            string name = r.Store.NameOf(r.UserId);
            Signal(r, room, JoinType, string.IsNullOrEmpty(inviter) || inviter == r.UserId ? name + "加入了群聊" : name + "通过" + r.Store.NameOf(inviter) + "的邀请加入了群聊", MemberList(r, room, new[] { r.UserId }));
            return null;
        }

        // roomJid: the room as room/list gives it, with the caller's membership as member (none when not a member).
        private static object ByJid(Request r)
        {
            Room room = r.Store.FindRoom(r.Need("roomJid")) ?? throw new ApiError(1040106, "群组不存在");
            Member me = room.FindMember(r.UserId);
            return RoomJson(r, room, me == null ? null : MemberJson(r, room, me));
        }

        // roomId, roomName, desc, isNeedVerify (each when given): the owner or a manager changes them.
        private static object UpdateRoom(Request r)
        {
            Room room = RoomById(r);
            NeedRole(MemberOf(room, r.UserId), 2);
            var changed = new JObject();
            var tips = new List<string>();
            lock (r.Store.Sync)
            {
                if (!string.IsNullOrEmpty(r["roomName"]))
                {
                    changed["name"] = room.name = r["roomName"];
                    tips.Add("修改群名称为\"" + room.name + "\"");
                }
                if (r["desc"] != null)
                {
                    changed["desc"] = room.desc = r["desc"];
                    tips.Add("修改了群介绍");
                }
                if (r["isNeedVerify"] != null)
                {
                    changed["isNeedVerify"] = room.isNeedVerify = Int(r["isNeedVerify"]);
                    tips.Add(room.isNeedVerify == 1 ? "开启了进群验证" : "关闭了进群验证");
                }
            }
            if (tips.Count > 0)
            {
                Signal(r, room, UpdateType, r.Store.NameOf(r.UserId) + string.Join("，", tips), changed.ToString(Formatting.None));
            }
            return null;
        }

        // roomId: the owner dismisses the room, any other member leaves it.
        private static object Delete(Request r)
        {
            Room room = RoomById(r);
            Member me = MemberOf(room, r.UserId);
            if (me.role != 1)
            {
                return Remove(r, room, me, new List<string> { r.UserId }, false);
            }
            Signal(r, room, DismissType, r.Store.NameOf(r.UserId) + "解散了群聊");
            r.Store.RemoveRoom(room);
            return null;
        }

        // roomId, text: the owner or a manager publishes a notice; it goes into the room as a
        // RoomNotice message (fileName the notice's id) and only the publisher has read it.
        private static object AddNotice(Request r)
        {
            Room room = RoomById(r);
            NeedRole(MemberOf(room, r.UserId), 2);
            var notice = new Notice { id = Store.NewId(), text = r.Need("text"), userId = r.UserId, nickname = r.Store.NameOf(r.UserId), time = Store.Now };
            lock (r.Store.Sync)
            {
                r.Store.NoticesOf(room).Add(notice);
                r.Store.MarkNoticeRead(room, r.UserId, true);
            }
            Signal(r, room, NoticeType, notice.text, fileName: notice.id);
            return new { notice.id };
        }

        // roomId: the blacklisted users (GroupBlack.data), for the owner and managers.
        private static object BlackList(Request r)
        {
            Room room = RoomById(r);
            NeedRole(MemberOf(room, r.UserId), 2);
            lock (r.Store.Sync)
            {
                return r.Store.BlacklistOf(room).Select(b => new { userId = b.Key, nickname = r.Store.NameOf(b.Key), isBlack = 1, role = 3, createTime = b.Value }).ToList();
            }
        }

        // roomId, userId: the owner or a manager blacklists a user (a member is removed first; a
        // manager only ordinary members) or takes one off the blacklist.
        private static object Black(Request r, bool add)
        {
            Room room = RoomById(r);
            Member me = MemberOf(room, r.UserId);
            NeedRole(me, 2);
            string userId = r.Need("userId");
            if (!add)
            {
                lock (r.Store.Sync)
                {
                    r.Store.BlacklistOf(room).Remove(userId);
                }
                return null;
            }
            if (r.Store.FindUser(userId) == null || userId == r.UserId)
            {
                throw new ApiError(1040104, "没有权限");
            }
            if (room.FindMember(userId) != null)
            {
                Remove(r, room, me, new List<string> { userId }, true);
            }
            lock (r.Store.Sync)
            {
                r.Store.BlacklistOf(room)[userId] = Store.Now;
            }
            return null;
        }

        private static void Signal(Request r, Room room, int type, string content, string objectId = null, long value = 0, string fileName = null)
        {
            Signal(r.Server, r.UserId, room, type, content, objectId, value, fileName);
        }

        /// <summary>
        /// A message from the server into the room, to every member: sent as from
        /// userId, toUserName the room's name, fileName the room's id (or the given one).
        /// </summary>
        internal static void Signal(Server server, string userId, Room room, int type, string content, string objectId = null, long value = 0, string fileName = null)
        {
            var message = new ChatMessage
            {
                messageHead = new MessageHead { from = userId + "/server", to = room.jid, messageId = Store.NewId(), chatType = 3 },
                fromUserId = userId,
                fromUserName = server.Store.NameOf(userId),
                toUserId = room.jid,
                toUserName = room.name,
                timeSend = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                type = type,
                content = content,
                objectId = objectId,
                fileName = fileName ?? room.id,
                fileSize = value
            };
            Server.Log("GROUP " + room.jid + " type " + type + ": " + server.Socket.Deliver(message, room.jid, true, null));
        }

        // Under the store's lock: another request may change the room's lists meanwhile.
        private static JObject RoomJson(Request r, Room room, JObject member)
        {
            JObject json;
            lock (r.Store.Sync)
            {
                json = JObject.FromObject(room);
                json.Remove("members");
                json["userSize"] = room.members.Count;
            }
            if (member != null)
            {
                json["member"] = member;
            }
            return json;
        }

        // The member as RoomMember reads it, with the room's own state of it.
        private static JObject MemberJson(Request r, Room room, Member member)
        {
            JObject json = JObject.FromObject(member);
            json["roomId"] = room.id;
            json["nickName"] = r.Store.NameOf(member.userId);
            json["createTime"] = r.Store.JoinTime(room, member.userId);
            json["readNotice"] = r.Store.ReadNotice(room, member.userId) ? 1 : 0;
            return json;
        }

        private static string MemberList(Request r, Room room, IEnumerable<string> ids)
        {
            return new JArray(ids.Select(id => new JObject { ["userId"] = id, ["nickName"] = r.Store.NameOf(id), ["role"] = room.FindMember(id).role })).ToString(Formatting.None);
        }

        private static Room RoomById(Request r) => r.Store.FindRoomById(r.Need("roomId")) ?? throw new ApiError(1040106, "群组不存在");

        private static Member MemberOf(Room room, string userId) => room.FindMember(userId) ?? throw new ApiError(1040101, "不在该群组中");

        /// <summary>The member's role is at least as high as role (1 owner, 2 manager).</summary>
        private static void NeedRole(Member member, int role)
        {
            if (member.role > role)
            {
                throw new ApiError(1040104, "没有权限");
            }
        }

        private static string Names(Request r, IEnumerable<string> ids) => string.Join("、", ids.Select(r.Store.NameOf));

        /// <summary>Ids as the app sends them: a JSON list ["a","b"] or [a,b], or "a,b".</summary>
        private static List<string> Ids(string text)
        {
            return (text ?? "").Split(new[] { ',', '[', ']', '"', ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static Dictionary<string, string> Keys(Request r)
        {
            return string.IsNullOrEmpty(r["keys"]) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(r["keys"]);
        }

        private static int Int(string text) => int.TryParse(text, out int n) ? n : 0;
    }
}
