namespace WinFrmTalk
{
    /// <summary>
    /// Markers of the global search's results, kept in Friend.IsSendRecipt: a chat with matching
    /// records, a group with matching members (set by RoomMemberDao.RecentSearchName).
    /// </summary>
    public static class IMConst
    {
        public enum GroupOfInformationType
        {
            newsHistoryGorup = 10,
            seekGroupMember = 20,
        }
    }
}
