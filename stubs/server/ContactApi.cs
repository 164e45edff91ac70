// Replacement of the chat service's server: the caller's contacts as the start loads them: friends/list (friends with their names) and room/list (the rooms the caller is in, as DownRoomBean reads them).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ImServer
{
    public static class ContactApi
    {
        public static void Register(Server server)
        {
            server.Route("friends/list", FriendsList);
            server.Route("room/list", RoomList);
        }

        // [{userId, nickname, userType, remarkName, status}]
        private static object FriendsList(Request r)
        {
            lock (r.Store.Sync)
            {
                return r.Store.FindUser(r.UserId).Friends.Select(f => new
                {
                    userId = f.Key,
                    nickname = r.Store.FindUser(f.Key)?.nickname ?? f.Key,
                    userType = r.Store.FindUser(f.Key)?.userType ?? 1,
                    remarkName = f.Value.remarkName,
                    status = f.Value.status
                }).ToList();
            }
        }

        // [DownRoom]: the room's fields and the caller's own membership as "member".
        private static object RoomList(Request r)
        {
            lock (r.Store.Sync)
            {
                return new JArray(r.Store.RoomsOf(r.UserId).Select(room =>
                {
                    JObject json = JObject.FromObject(room);
                    json.Remove("members");
                    json["member"] = JObject.FromObject(room.FindMember(r.UserId));
                    return json;
                }));
            }
        }
    }
}
