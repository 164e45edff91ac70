// Replacement of the chat service's server: meetings (conference/*): instant ones (create, add, find, online members, host moderation: silence, all/silence, kick, transfer/compere; exit, terminate, call/out), the caller's records (list, deleteMyConference) and scheduled ones (reserve, reserve/update, reverse/cancel, as the app names it). The meeting room's member and host signals go to its members on the socket; a meeting started from a group tells the group when it starts and ends; a scheduled one is announced, reminded and cancelled in the chat of the meeting notice account 1101.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using PBMessage;

namespace ImServer
{
    public static class MeetingApi
    {
        /// <summary>The account whose chat carries the scheduled meetings' notices.</summary>
        public const string NoticeUser = "1101";

        // the app's message kinds (kWCMessageType)
        private const int AudioChatEnd = 81, VideoChatEnd = 83, TalkEnd = 87, MeetAdvance = 88, MeetAdvanceTip = 89, MeetAdvanceCancel = 90,
            AudioGroupOpen = 216, VideoGroupOpen = 217, TalkGroupOpen = 218, MemberJoin = 221, MemberExit = 222, MemberRole = 223,
            MemberAudio = 224, MemberCamera = 225, MemberListAudio = 226, RequestAudio = 227, RequestCamera = 228, MeetClose = 229;

        public static void Register(Server server)
        {
            server.Route("conference/create", Create);
            server.Route("conference/add", Add);
            server.Route("conference/find", r => { lock (r.Store.Sync) { return JObject.FromObject(Find(r)); } });
            server.Route("conference/online/member", r => { lock (r.Store.Sync) { return Page(r, Find(r).Online); } });
            server.Route("conference/silence", Silence);
            server.Route("conference/all/silence", AllSilence);
            server.Route("conference/kick", Kick);
            server.Route("conference/transfer/compere", Transfer);
            server.Route("conference/exit", Exit);
            server.Route("conference/terminate", Terminate);
            server.Route("conference/call/out", CallOut);
            server.Route("conference/list", List);
            server.Route("conference/deleteMyConference", r => { lock (r.Store.Sync) { Find(r).DeletedBy.Add(r.UserId); } return null; });
            server.Route("conference/reserve", r => Reserve(r, null));
            server.Route("conference/reserve/update", r => Reserve(r, Find(r, "id")));
            server.Route("conference/reverse/cancel", Cancel);
        }

        private static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        private static string Name(Request r, string userId) => r.Store.FindUser(userId)?.nickname ?? userId;

        private static Conference Find(Request r, string key = "conferenceID")
        {
            return r.Store.FindConference(r.Need(key)) ?? throw new ApiError(1020102, "会议不存在");
        }

        // One page (pageIndex from 0, pageSize), as JSON made under the store's lock.
        private static JArray Page<T>(Request r, List<T> items)
        {
            int index = int.TryParse(r["pageIndex"], out int i) ? i : 0, size = int.TryParse(r["pageSize"], out int s) && s > 0 ? s : 30;
            return JArray.FromObject(items.Skip(index * size).Take(size));
        }

        // The host, else ApiError.
        private static void NeedHost(Request r, Conference c)
        {
            if (c.userId != r.UserId)
            {
                throw new ApiError(1020103, "只有主持人可以操作");
            }
        }

        private static object Create(Request r)
        {
            lock (r.Store.Sync)
            {
                if (r.Store.ConferenceOf(r.UserId) != null)
                {
                    throw new ApiError(1020101, "请先结束当前正在进行的会议");
                }
                Conference c = r.Store.NewConference();
                c.title = r.Need("title");
                c.type = int.TryParse(r["type"], out int type) ? type : 1;
                c.detail = r["details"] ?? "";
                c.userId = r.UserId;
                c.userName = Name(r, r.UserId);
                c.roomId = r["roomId"] ?? "";
                c.GroupJid = c.roomId.Length == 0 ? null : r.Store.Rooms.Values.FirstOrDefault(g => g.id == c.roomId && g.FindMember(r.UserId) != null)?.jid;
                if (c.GroupJid != null)
                {
                    ToGroup(r, c, c.type == 2 ? AudioGroupOpen : c.type == 3 ? TalkGroupOpen : VideoGroupOpen, "");
                }
                return JObject.FromObject(c);
            }
        }

        // Joins the caller: answer 1, online with its microphone (silence) and camera; the room hears MeetMemberJoin (location_x camera, location_y microphone).
        private static object Add(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                if (c.endTime > 0)
                {
                    throw new ApiError(1020104, "会议已结束");
                }
                ConferenceUser user = Join(r, c, r.UserId);
                long now = Now;
                user.answer = 1;
                user.Online = true;
                user.joinTime = now;
                user.times[now] = 1;
                user.silence = r["silence"] == "1" ? 1 : 0;
                user.camera = r["camera"] == "1" ? 1 : 0;
                c.StartedAt = c.StartedAt == 0 ? now : c.StartedAt;
                ToRoom(r, c, MemberJoin, r.UserId, m =>
                {
                    m.location_x = user.camera;
                    m.location_y = user.silence;
                });
                return JObject.FromObject(c);
            }
        }

        private static ConferenceUser Join(Request r, Conference c, string userId)
        {
            ConferenceUser user = c.Member(userId);
            if (user == null)
            {
                c.userList.Add(user = new ConferenceUser { userId = userId, userName = Name(r, userId) });
            }
            return user;
        }

        // A member's microphone (silence) or camera: the member itself or the host switches it off;
        // switching on someone else's only asks them (MeetRequestAudio/Camera).
        private static object Silence(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                string to = r.Need("toUserId");
                ConferenceUser user = c.Member(to) ?? throw new ApiError(1020105, "该成员不在会议中");
                bool audio = r["silence"] != null;
                bool on = (audio ? r["silence"] : r.Need("camera")) == "1";
                if (to != r.UserId)
                {
                    NeedHost(r, c);
                    if (on)
                    {
                        ToRoom(r, c, audio ? RequestAudio : RequestCamera, r.UserId, m => m.toUserId = to);
                        return null;
                    }
                }
                if (audio)
                {
                    user.silence = on ? 1 : 0;
                }
                else
                {
                    user.camera = on ? 1 : 0;
                }
                ToRoom(r, c, audio ? MemberAudio : MemberCamera, r.UserId, m =>
                {
                    m.toUserId = to;
                    m.content = on ? "1" : "0";
                });
                return null;
            }
        }

        // allBanTalk "0" mutes everyone but the host, "1" lifts it.
        private static object AllSilence(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                NeedHost(r, c);
                string ban = r["allBanTalk"] == "0" ? "0" : "1";
                if (ban == "0")
                {
                    c.userList.Where(u => u.userId != c.userId).ToList().ForEach(u => u.silence = 0);
                }
                ToRoom(r, c, MemberListAudio, r.UserId, m => m.content = ban);
                return null;
            }
        }

        // The kicked member hears it too (content set: removed by the host).
        private static object Kick(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                NeedHost(r, c);
                ConferenceUser user = c.Member(r.Need("kickUserId"));
                if (user?.Online != true)
                {
                    throw new ApiError(1020105, "该成员不在会议中");
                }
                ToRoom(r, c, MemberExit, r.UserId, m =>
                {
                    m.toUserId = user.userId;
                    m.toUserName = user.userName;
                    m.content = "1";
                });
                Leave(user);
                return null;
            }
        }

        private static object Transfer(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                NeedHost(r, c);
                ConferenceUser user = c.Member(r.Need("newUserId"));
                if (user?.Online != true)
                {
                    throw new ApiError(1020105, "该成员不在会议中");
                }
                c.userId = user.userId;
                c.userName = user.userName;
                ToRoom(r, c, MemberRole, r.UserId, m =>
                {
                    m.toUserId = user.userId;
                    m.toUserName = user.userName;
                    m.content = user.userId;
                });
                return null;
            }
        }

        // The caller leaves; an instant meeting that nobody is left in ends.
        private static object Exit(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                ConferenceUser user = c.Member(r.UserId);
                if (user?.Online == true)
                {
                    ToRoom(r, c, MemberExit, r.UserId, m => m.content = "");
                    Leave(user);
                }
                if (c.endTime == 0 && c.endTime2 == 0 && c.Online.Count == 0)
                {
                    End(r, c);
                }
                return null;
            }
        }

        // Ends the meeting for everyone: the host, or the last one in it.
        private static object Terminate(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                if (c.userId != r.UserId && c.Online.Any(u => u.userId != r.UserId))
                {
                    NeedHost(r, c);
                }
                if (c.endTime == 0)
                {
                    ToRoom(r, c, MeetClose, r.UserId, null);
                    End(r, c);
                }
                return null;
            }
        }

        private static void Leave(ConferenceUser user)
        {
            long now = Now;
            user.Online = false;
            user.exitTime = now;
            user.times[now] = 0;
        }

        private static void End(Request r, Conference c)
        {
            long now = Now;
            c.Online.ForEach(Leave);
            c.endTime = now;
            c.totalTime = c.StartedAt == 0 ? 0 : now - c.StartedAt;
            if (c.GroupJid != null)
            {
                string kind = c.type == 2 ? "语音会议" : c.type == 3 ? "对讲机" : c.type == 4 ? "视频课堂" : "视频会议";
                ToGroup(r, c, c.type == 2 ? AudioChatEnd : c.type == 3 ? TalkEnd : VideoChatEnd, kind + "已结束");
            }
        }

        // A member is called (the app sends the invitation on the socket itself): kept in the callee's call log.
        private static object CallOut(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                ConferenceUser user = Join(r, c, r.Need("toUserId"));
                user.callRecords.Add(new ConferenceCall { callTime = Now, callFromId = r.UserId, callFromName = Name(r, r.UserId) });
                return null;
            }
        }

        // The caller's meetings (made, invited to, called or joined, not removed), newest first.
        private static object List(Request r)
        {
            lock (r.Store.Sync)
            {
                return Page(r, r.Store.Conferences.Values
                    .Where(c => !c.DeletedBy.Contains(r.UserId) && (c.userId == r.UserId || c.userIds.Contains(r.UserId) || c.Member(r.UserId) != null))
                    .OrderByDescending(c => c.createTime).ToList());
            }
        }

        // Schedules a meeting (or changes one the caller made and has not started): its invitees
        // get the notice, and reminders minutesFront minutes before it starts.
        private static object Reserve(Request r, Conference c)
        {
            long start = long.TryParse(r.Need("startTime"), out long s) ? s : 0, end = long.TryParse(r.Need("endTime2"), out long e) ? e : 0;
            if (end <= start || start < Now - 60000)
            {
                throw new ApiError(1020106, "会议时间不正确");
            }
            lock (r.Store.Sync)
            {
                if (c != null && (c.userId != r.UserId || c.StartedAt > 0))
                {
                    throw new ApiError(1020103, "不能修改此会议");
                }
                c = c ?? r.Store.NewConference();
                c.title = r.Need("title");
                c.type = int.TryParse(r["type"], out int type) ? type : 1;
                c.detail = r["detail"] ?? "";
                c.userId = r.UserId;
                c.userName = Name(r, r.UserId);
                c.startTime = start;
                c.endTime2 = end;
                c.minutesFront = r["minutesFront"] ?? "-1";
                c.files = string.IsNullOrEmpty(r["files"]) ? new JArray() : JArray.Parse(r["files"]);
                c.userIds = new[] { r.UserId }.Concat((r["userIds"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).Distinct().ToList();
                c.userNameList = c.userIds.Select(id => Name(r, id)).ToList();
                Notify(r, c, MeetAdvance, 0);
                c.Reminders.ForEach(t => t.Dispose());
                c.Reminders.Clear();
                foreach (string m in c.minutesFront.Split(','))
                {
                    long due = int.TryParse(m, out int minutes) && minutes >= 0 ? c.startTime - minutes * 60000L - Now : -1;
                    if (due >= 0)
                    {
                        Conference meeting = c;
                        c.Reminders.Add(new Timer(_ => Remind(r, meeting, minutes), null, due, Timeout.Infinite));
                    }
                }
                return JObject.FromObject(c);
            }
        }

        private static void Remind(Request r, Conference c, int minutes)
        {
            lock (r.Store.Sync)
            {
                if (r.Store.FindConference(c.meetId) == c && c.endTime == 0)
                {
                    Notify(r, c, MeetAdvanceTip, minutes);
                }
            }
        }

        // Only its maker cancels a scheduled meeting; the invitees are told and it is gone.
        private static object Cancel(Request r)
        {
            lock (r.Store.Sync)
            {
                Conference c = Find(r);
                NeedHost(r, c);
                c.Reminders.ForEach(t => t.Dispose());
                r.Store.Conferences.Remove(c.meetId);
                Notify(r, c, MeetAdvanceCancel, 0);
                return null;
            }
        }

        // A scheduled meeting's notice (content: the meeting as find sends it) to each invitee, from the notice account.
        private static void Notify(Request r, Conference c, int type, int minutes)
        {
            string content = JObject.FromObject(c).ToString(Newtonsoft.Json.Formatting.None);
            foreach (string to in c.userIds)
            {
                var m = new ChatMessage
                {
                    messageHead = new MessageHead { from = NoticeUser, to = to, messageId = Store.NewId(), chatType = 1 },
                    fromUserId = NoticeUser, fromUserName = "会议助手", toUserId = to, toUserName = Name(r, to),
                    timeSend = Now, type = type, content = content, objectId = c.meetId, other = c.userId, fileSize = minutes
                };
                r.Server.Socket.Deliver(m, to, false, NoticeUser);
            }
        }

        // A signal of the meeting room (to its jid, the meeting's id) for its members now in it; not kept.
        private static void ToRoom(Request r, Conference c, int type, string from, Action<ChatMessage> fill)
        {
            var m = new ChatMessage
            {
                messageHead = new MessageHead { from = from, to = c.meetId, messageId = Store.NewId(), chatType = 3 },
                fromUserId = from, fromUserName = Name(r, from), toUserId = c.meetId, timeSend = Now, type = type, objectId = c.meetId
            };
            fill?.Invoke(m);
            foreach (ConferenceUser user in c.Online)
            {
                r.Server.Socket.SendToUser(user.userId, m);
            }
        }

        // The group the meeting was started from hears that it started (objectId the meeting, fileName the group's room id) or ended.
        private static void ToGroup(Request r, Conference c, int type, string content)
        {
            var m = new ChatMessage
            {
                messageHead = new MessageHead { from = c.userId, to = c.GroupJid, messageId = Store.NewId(), chatType = 3 },
                fromUserId = c.userId, fromUserName = c.userName, toUserId = c.GroupJid, timeSend = Now, type = type,
                content = content, objectId = c.meetId, fileName = c.roomId
            };
            r.Server.Socket.Deliver(m, c.GroupJid, true, null);
        }
    }
}
