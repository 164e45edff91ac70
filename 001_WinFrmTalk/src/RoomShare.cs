namespace WinFrmTalk
{
    /// <summary>
    /// One entry of a shared-rooms list (JsonRoomShare.data); nothing reads its fields yet.
    /// </summary>
    public class RoomShare
    {
    }
}
