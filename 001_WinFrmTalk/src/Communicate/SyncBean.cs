namespace WinFrmTalk.Communicate
{
    /// <summary>An element of SyncBeanList; nothing in the program reads its fields.</summary>
    public class SyncBean
    {
    }
}
