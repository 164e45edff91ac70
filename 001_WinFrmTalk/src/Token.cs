namespace WinFrmTalk
{
    /// <summary>Messenger tokens named in code.</summary>
    public static class Token
    {
        /// <summary>The meeting records changed (a meeting was held, scheduled or ended): UseMeetingInfo reloads.</summary>
        public const string notify_refresh_meet_record = "notify_refresh_meet_record";
    }
}
