// Stand-in for the online map service (IP location, static map images), a path of the replacement of the chat service's server: the app's map address setting points at stub/map/, where every call answers as the service answers a failed call ({"status":1,"message":...}), so the app's own fallback position applies.
using Newtonsoft.Json.Linq;

namespace ImServer
{
    public static class MapStandIn
    {
        public static void Register(Server server)
        {
            server.PublicPrefix("stub/map/", r => new RawReply(new JObject { ["status"] = 1, ["message"] = "map service not available on this machine" }));
        }
    }
}
