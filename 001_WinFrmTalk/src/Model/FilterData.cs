namespace WinFrmTalk.Model
{
    /// <summary>
    /// A filter of the recent chats: last message time between start and end (0 = no bound), and
    /// ids, a comma-joined list of chat ids (empty = all).
    /// </summary>
    public class FilterData
    {
        public long start { get; set; }
        public long end { get; set; }
        public string ids { get; set; }
    }
}
