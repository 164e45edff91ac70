using System;
using System.Collections.Generic;
using SqlSugar;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A label (friend group) of the signed-in user, as the server sends it; kept in the table
    /// FriendLabel of the chat database (see FriendLabelDao).
    /// </summary>
    public class FriendLabel
    {
        [SugarColumn(IsPrimaryKey = true)]
        public string groupId { get; set; }
        public string groupName { get; set; }
        /// <summary>The members' user ids, "[id1,id2]".</summary>
        public string userIdList { get; set; }

        /// <summary>Chosen in a label picker.</summary>
        [SugarColumn(IsIgnore = true)]
        public bool Select { get; set; }

        /// <summary>
        /// The number of user ids in userIdList.
        /// </summary>
        public int GetFriendCount()
        {
            return (userIdList ?? "").Trim('[', ']').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        /// <summary>
        /// The stored contacts in this label.
        /// </summary>
        public List<Friend> GetFriendList()
        {
            return FriendDao.Instance.GetFriendsByLable(userIdList ?? "") ?? new List<Friend>();
        }
    }
}
