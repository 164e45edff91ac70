// Replacement of the chat service's server: the readers of a group message (room/message/readList), as FrmReadedList pages them: [{userId, nickname, timeSend}], timeSend in seconds.
using System;
using System.Linq;

namespace ImServer
{
    public static class ReadListApi
    {
        public static void Register(Server server)
        {
            server.Route("room/message/readList", ReadList);
        }

        // Page pageIndex (0 the first) of pageSize readers of messageId in the room roomJid; only
        // a member of the room sees them.
        private static object ReadList(Request r)
        {
            string jid = r.Need("roomJid"), messageId = r.Need("messageId");
            int pageIndex = int.TryParse(r["pageIndex"], out int index) ? Math.Max(0, index) : 0;
            int pageSize = int.TryParse(r["pageSize"], out int size) && size > 0 ? size : 20;
            if (r.Store.FindRoom(jid)?.FindMember(r.UserId) == null)
            {
                throw new ApiError(1040101, "not a member of the room");
            }
            return r.Store.ReadersOf(jid, messageId).Skip(pageIndex * pageSize).Take(pageSize).Select(p => new
            {
                userId = p.Key,
                nickname = r.Store.FindUser(p.Key)?.nickname ?? p.Key,
                timeSend = p.Value / 1000.0
            }).ToList();
        }
    }
}
