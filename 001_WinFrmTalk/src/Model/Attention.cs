namespace WinFrmTalk.Model
{
    /// <summary>
    /// The reply of friends/attention/add: type tells what the request did; 2 or 4 means the two
    /// are friends at once, any other value that the other side has to confirm first.
    /// </summary>
    public class Attention
    {
        public int type { get; set; }
    }
}
