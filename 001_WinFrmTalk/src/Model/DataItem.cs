namespace WinFrmTalk.Model
{
    /// <summary>
    /// One chat of a list, named by its jid.
    /// </summary>
    public class DataItem
    {
        public string jid { get; set; }
    }
}
