namespace WinFrmTalk.Model
{
    /// <summary>
    /// Friend.Status values the local queries filter on.
    /// </summary>
    public enum FriendStatus
    {
        FRIEND_STATUS_BLACK = -1,
        FRIEND_STATUS_NORMAL = 2,
        FRIEND_STATUS_LIMIT = 3,
    }

    /// <summary>
    /// Friend.Role: the signed-in user's role in a group.
    /// </summary>
    public enum GroupUserRole
    {
        Creator = 1,
        Manager = 2,
    }

    /// <summary>
    /// RoomMember.role of a group's owner and managers.
    /// </summary>
    public enum MemberRole
    {
        Master = 1,
        Manager = 2,
    }

    /// <summary>
    /// Friend.IsClearMsg: the chat's messages were cleared, here and on the server.
    /// </summary>
    public enum ClearStatus
    {
        IsServerClear = 1,
    }
}
