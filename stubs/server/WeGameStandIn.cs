// Stand-in for the phone app, from which a mini program is first shared (the desktop app only forwards a mini program it already has open), a path of the replacement of the chat service's server:
//   stub/weGame/share?userId=20002&to=20001|room1&gameId=g1&appName=...&appUrl=...[&appIcon=...][&title=...][&imageUrl=...]
// sends the WeGameShare chat message (content the share as JSON: gameId, appName, appIcon, title, imageUrl, appUrl) from userId and replies with it.
using Newtonsoft.Json.Linq;

namespace ImServer
{
    public static class WeGameStandIn
    {
        public const int WeGameShare = 23;

        public static void Register(Server server)
        {
            server.Public("stub/weGame/share", r =>
            {
                string from = r.Store.FindUser(r.Need("userId"))?.userId ?? throw new ApiError(1040305, "no such user");
                string to = r.Need("to");
                bool group = PhoneStandIn.IsRoom(r, from, to);
                var share = new JObject
                {
                    ["gameId"] = r.Need("gameId"),
                    ["appName"] = r.Need("appName"),
                    ["appIcon"] = r["appIcon"] ?? "",
                    ["title"] = r["title"] ?? r["appName"],
                    ["imageUrl"] = r["imageUrl"] ?? "",
                    // the mini program's own page (not this server's): the browser stand-in loads nothing
                    ["appUrl"] = r.Need("appUrl")
                };
                VoteApi.SendAs(r.Server, from, to, group, WeGameShare, share.ToString(Newtonsoft.Json.Formatting.None), null, null);
                return share;
            });
        }
    }
}
