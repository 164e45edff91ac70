namespace WinFrmTalk.Extension
{
    /// <summary>
    /// Settings of the chat's outside services.
    /// </summary>
    public static class ChatExtend
    {
        /// <summary>The map service's key (setting "baiduApiKey"); empty when none is set.</summary>
        public static string BaiduAPI_Key => Applicate.BAIDU_API_KEY;
    }
}
