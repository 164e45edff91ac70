namespace WinFrmTalk
{
    /// <summary>
    /// Messenger tokens named by a constant.
    /// </summary>
    public static class MessageActions
    {
        /// <summary>A native page (e.g. an approval) changed a shared card's button: carries the new ShareBtn.</summary>
        public const string Update_Notify_Bubble = "update_notify_bubble";
    }
}
