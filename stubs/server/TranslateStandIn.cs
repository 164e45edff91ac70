// Stand-in for an online translation service (which can't be had here), a path of the replacement of the chat service's server: translate (content, from, to, messageId) answers every call as an unavailable service would, so the text bubble shows no translation. The app only offers translation when a cloud key is set (baiduApiKey).
namespace ImServer
{
    public static class TranslateStandIn
    {
        public static void Register(Server server)
        {
            server.Route("translate", r =>
            {
                r.Need("content");
                throw new ApiError(1010801, "翻译服务不可用");
            });
        }
    }
}
