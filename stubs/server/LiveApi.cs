// Replacement of the chat service's server: the live rooms' paths. Create a room (liveRoom/create: it is live once its host's window starts it, liveRoom/start, optionally in a group), a host's rooms (liveRoom/myLiveRoomList), delete (liveRoom/delete), the live now shown in a group (liveRoom/getLiveByRoomId), one room (liveRoom/get), end it (liveRoom/stop: the host, or an owner or manager of its group), viewers entering and leaving (liveRoom/enterInto, liveRoom/quit). A start and an end go into the group as RoomLiveStart / RoomLiveStop (objectId the live room, fileName the group's room id), and an end also to the room's own chat (RoomLiveForceStop when not ended by its host).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using PBMessage;

namespace ImServer
{
    public static class LiveApi
    {
        private const int RoomLiveStart = 250, RoomLiveStop = 251, RoomLiveForceStop = 252;

        public static void Register(Server server)
        {
            server.Route("liveRoom/create", Create);
            server.Route("liveRoom/myLiveRoomList", MyRooms);
            server.Route("liveRoom/delete", r => Change(r, live =>
            {
                Own(r, live);
                if (live.status == 1)
                {
                    End(r, live);
                }
                r.Store.LiveRooms.Remove(live);
            }));
            server.Route("liveRoom/getLiveByRoomId", r => Locked(r, () => Json(r.Store.LiveRooms.LastOrDefault(l => l.status == 1 && l.liveRoomId == r.Need("liveRoomId")))));
            server.Route("liveRoom/get", r => Locked(r, () => Json(Find(r))));
            server.Route("liveRoom/start", Start);
            server.Route("liveRoom/stop", r => Change(r, live =>
            {
                Room group = Group(r, live.liveRoomId);
                int role = group?.FindMember(r.UserId)?.role ?? 0;
                if (live.userId != r.UserId && role != 1 && role != 2)
                {
                    throw new ApiError(1040302, "only the host or a group manager may end the live");
                }
                End(r, live);
            }));
            server.Route("liveRoom/enterInto", r => Change(r, live =>
            {
                if (live.status == 1 && live.Viewers.Add(r.UserId))
                {
                    live.numbers++;
                    live.audienceCount++;
                }
            }));
            server.Route("liveRoom/quit", r => Change(r, live =>
            {
                if (live.Viewers.Remove(r.UserId))
                {
                    live.numbers--;
                }
            }));
        }

        private static object Create(Request r)
        {
            var live = new LiveRoom
            {
                roomId = Store.NewId(),
                userId = r.UserId,
                nickName = r["nickName"] ?? r.Store.FindUser(r.UserId)?.nickname,
                jid = r.Need("jid"),
                name = r.Need("name"),
                notice = r["notice"] ?? "",
                img = r["img"] ?? "",
                createTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
            };
            // a stand-in address: no streaming server runs here
            live.url = "rtmp://127.0.0.1/live/" + live.roomId;
            return Locked(r, () =>
            {
                live.liveRoomId = Group(r, r["liveRoomId"])?.id ?? "";
                r.Store.LiveRooms.Add(live);
                return Json(live);
            });
        }

        private static object MyRooms(Request r)
        {
            int page = int.TryParse(r["pageIndex"], out int i) ? i : 0, size = int.TryParse(r["pageSize"], out int s) && s > 0 ? s : 50;
            return Locked(r, () => r.Store.LiveRooms.Where(l => l.userId == r.UserId).Reverse().Skip(page * size).Take(size).Select(Json).ToList());
        }

        // The host starts (again) the live, in the group liveRoomId when given (one the host is in).
        private static object Start(Request r)
        {
            return Change(r, live =>
            {
                Own(r, live);
                if (!string.IsNullOrEmpty(r["liveRoomId"]))
                {
                    live.liveRoomId = Group(r, r["liveRoomId"])?.id ?? throw new ApiError(1040303, "not a member of that group");
                }
                live.status = 1;
                live.startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                live.endTime = 0;
                live.numbers = 0;
                live.Viewers.Clear();
                Room group = Group(r, live.liveRoomId);
                if (group != null)
                {
                    Send(r, live, group.jid, RoomLiveStart, live.userId);
                }
            });
        }

        private static void End(Request r, LiveRoom live)
        {
            live.status = 2;
            live.endTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            live.numbers = 0;
            live.Viewers.Clear();
            Room group = Group(r, live.liveRoomId);
            if (group != null)
            {
                Send(r, live, group.jid, RoomLiveStop, null);
            }
            Send(r, live, live.jid, r.UserId == live.userId ? RoomLiveStop : RoomLiveForceStop, r.UserId);
        }

        // A live signal from the caller into a group or the live's own chat (all but except).
        private static void Send(Request r, LiveRoom live, string jid, int type, string except)
        {
            var message = new ChatMessage
            {
                messageHead = new MessageHead { from = r.UserId + "/server", to = jid, messageId = Store.NewId(), chatType = 3 },
                fromUserId = r.UserId,
                fromUserName = r.Store.FindUser(r.UserId)?.nickname,
                toUserId = jid,
                timeSend = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                type = type,
                content = live.nickName,
                objectId = live.roomId,
                fileName = live.liveRoomId
            };
            Server.Log("LIVE " + live.roomId + " type " + type + " -> " + jid + ": " + r.Server.Socket.Deliver(message, jid, true, except));
        }

        // Runs change on the room roomId (under the store's lock); the reply is the room.
        private static object Change(Request r, Action<LiveRoom> change)
        {
            return Locked(r, () =>
            {
                LiveRoom live = Find(r) ?? throw new ApiError(1040301, "no such live room");
                change(live);
                return Json(live);
            });
        }

        private static LiveRoom Find(Request r)
        {
            string id = r.Need("roomId");
            return r.Store.LiveRooms.FirstOrDefault(l => l.roomId == id);
        }

        private static void Own(Request r, LiveRoom live)
        {
            if (live.userId != r.UserId)
            {
                throw new ApiError(1040302, "not the host of this live room");
            }
        }

        // The group with this room id that the caller is in, or null.
        private static Room Group(Request r, string roomId)
        {
            return string.IsNullOrEmpty(roomId) ? null : r.Store.Rooms.Values.FirstOrDefault(g => g.id == roomId && g.FindMember(r.UserId) != null);
        }

        private static JObject Json(LiveRoom live)
        {
            return live == null ? null : JObject.FromObject(live);
        }

        private static object Locked(Request r, Func<object> read)
        {
            lock (r.Store.Sync)
            {
                return read();
            }
        }
    }
}
