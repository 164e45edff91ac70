/*
 * WeProgramInfo uses short field names, but its JSON keys are gameId, appName, appIcon and appUrl.
 * Those match WeGameShare's field names, so both types use the same keys in JSON. ToGameInfo
 * converts a share back into program info.
 */
using Newtonsoft.Json;

namespace WinFrmTalk.WeGame.model
{
    public class WeProgramInfo
    {
        [JsonProperty("gameId")]
        public string id;
        [JsonProperty("appName")]
        public string name;
        [JsonProperty("appIcon")]
        public string icon;
        [JsonProperty("appUrl")]
        public string url;
    }

    public class WeGameShare
    {
        public string gameId;
        public string appName;
        public string appIcon;
        public string title;
        public string imageUrl;
        public string appUrl;
        internal WeProgramInfo ToGameInfo()
        {
            return new WeProgramInfo() { id = gameId, name= appName, icon = appIcon, url = appUrl };
        }
    }
}
