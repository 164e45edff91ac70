namespace WinFrmTalk.Model
{
    /// <summary>A group notice as its JSON comes with the group (TitleManagerControls.DecodeJson).</summary>
    public class GroupNotices
    {
        public string id { get; set; }
        public string roomId { get; set; }
        public string userId { get; set; }
        public string nickname { get; set; }
        public string text { get; set; }
        /// <summary>When it was published (seconds).</summary>
        public long time { get; set; }
    }
}
