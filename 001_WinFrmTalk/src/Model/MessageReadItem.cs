namespace WinFrmTalk.Model
{
    /// <summary>
    /// How many members have read a group message.
    /// </summary>
    public class MessageReadItem
    {
        public string messageId { get; set; }
        public int count { get; set; }
    }
}
