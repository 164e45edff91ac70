using SqlSugar;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A member of a group, as the server sends it. Each group keeps its members in its own
    /// table, Member_&lt;roomId&gt; (see RoomMemberDao), keyed by userId.
    /// </summary>
    public class RoomMember
    {
        [SugarColumn(IsPrimaryKey = true)]
        public string userId { get; set; }
        public string roomId { get; set; }
        public string nickName { get; set; }
        /// <summary>The name the signed-in user gave this member.</summary>
        public string remarkName { get; set; }
        /// <summary>The member's name card in this group.</summary>
        public string cardName { get; set; }
        /// <summary>1 creator, 2 manager, 3 member; members with role 4 are left out of the lists.</summary>
        public int role { get; set; }
        /// <summary>Muted until this time (seconds since 1970); 0 not muted.</summary>
        public long talkTime { get; set; }
        public long createTime { get; set; }
        public int Black { get; set; }
        public int hiding { get; set; }
        public int readNotice { get; set; }
        public int hideChatSwitch { get; set; }

        public bool IsHidingUser()
        {
            return hiding == 1;
        }

        /// <summary>
        /// The name shown in the group: remark, else card name, else nickname.
        /// </summary>
        public string GetRoomShowName()
        {
            return !string.IsNullOrEmpty(remarkName) ? remarkName : !string.IsNullOrEmpty(cardName) ? cardName : nickName;
        }

        public string GetSetname()
        {
            return GetRoomShowName();
        }

        /// <summary>
        /// Stores the member in its group's table (a stored one gets only its role updated).
        /// </summary>
        public void InsertOrUpdate()
        {
            RoomMemberDao.Instance.InsertOrUpdate(this);
        }

        /// <summary>
        /// This member's stored role in roomId (0 when not stored).
        /// </summary>
        public int GetRoleByUserId()
        {
            return RoomMemberDao.Instance.GetMemberRole(roomId, userId);
        }
    }
}
