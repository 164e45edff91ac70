using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using SqlSugar;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A contact, a group (IsGroup 1, UserId = the group's jid) or a device chat, with the state of
    /// its chat. Stored in the table Friend of the user's chat database, keyed by UserId.
    /// </summary>
    public class Friend
    {
        [SugarColumn(IsPrimaryKey = true)]
        public string UserId { get; set; }
        public int IsGroup { get; set; }
        /// <summary>FriendStatus values, or the server's relation code (e.g. 18 blacklisted).</summary>
        public int Status { get; set; }
        /// <summary>0 or 1 people and groups, 2 public accounts, 3 services.</summary>
        public int UserType { get; set; }
        /// <summary>The user's role in a group (GroupUserRole).</summary>
        public int Role { get; set; }
        public string NickName { get; set; }
        public string RemarkName { get; set; }
        public string AccountId { get; set; }
        public string RoomId { get; set; }
        public string Description { get; set; }
        public int Sex { get; set; }
        public int CityId { get; set; }
        public long Birthday { get; set; }
        public int IsHiding { get; set; }
        public int CreateTime { get; set; }

        // the chat: preview, unread count, pinning and settings
        public string Content { get; set; }
        /// <summary>timeSend of the last message (seconds).</summary>
        public double LastMsgTime { get; set; }
        public int LastMsgType { get; set; }
        public int MsgNum { get; set; }
        public long TopTime { get; set; }
        public int isPrivate { get; set; }
        /// <summary>1 no push, 2 shielded.</summary>
        public int Nodisturb { get; set; }
        public int RoomInMyBlack { get; set; }
        public int IsSendRecipt { get; set; }
        public int DisableRoam { get; set; }
        /// <summary>ClearStatus of the chat's messages.</summary>
        public int IsClearMsg { get; set; }
        public double ChatRecordTimeOut { get; set; }
        public string ShowWaterMark { get; set; }
        public string MeShowWaterMark { get; set; }

        // message sequence numbers, for recovering lost messages
        public long MaxSeqNo { get; set; }
        public string LoseSeqNos { get; set; }

        // encryption
        public int IsEncrypt { get; set; }
        public int IsSecretGroup { get; set; }
        public string ChatKeyGroup { get; set; }
        public string DhPublicKey { get; set; }
        public string RsaPublicKey { get; set; }

        // group settings
        public long AllBannedTalk { get; set; }
        public int ShowRead { get; set; }
        public int ShowMember { get; set; }
        public int AllowUploadFile { get; set; }
        public int AllowSpeakCourse { get; set; }
        public int AllowConference { get; set; }
        public int AllowInviteFriend { get; set; }
        public int AllowOpenLive { get; set; }
        public int AllowSendCard { get; set; }
        public int isAttritionNotice { get; set; }
        public int IsNeedVerify { get; set; }
        public int AllowmodifyCard { get; set; }

        [SugarColumn(IsIgnore = true)]
        public int IsOnLine { get; set; }
        /// <summary>A meeting of this chat is running (its kind; 0 none): set while the chat's meeting banner shows.</summary>
        [SugarColumn(IsIgnore = true)]
        public int meetingStatus { get; set; }
        /// <summary>Whether read receipts are sent in the open chat.</summary>
        [SugarColumn(IsIgnore = true)]
        public int isSendRead { get; set; }
        [SugarColumn(IsIgnore = true)]
        public bool notLetSeeHim { get; set; }
        [SugarColumn(IsIgnore = true)]
        public bool notSeeHim { get; set; }
        /// <summary>Marked for removal in a label's member list.</summary>
        [SugarColumn(IsIgnore = true)]
        public bool PreDelete { get; set; }
        /// <summary>Cache of GetFristASCIICode; 0 until computed.</summary>
        [SugarColumn(IsIgnore = true)]
        public int fristAscII { get; set; }

        public string GetRemarkName()
        {
            return string.IsNullOrEmpty(RemarkName) ? NickName : RemarkName;
        }

        public bool IsHidingUser()
        {
            return IsHiding == 1;
        }

        /// <summary>
        /// One of the user's own devices (the chats "android", "ios", "web", "mac").
        /// </summary>
        public bool IsDevice()
        {
            return UserId == "android" || UserId == "ios" || UserId == "web" || UserId == "mac";
        }

        /// <summary>
        /// The id shown for the contact: the room id of a group, else the account id, else UserId.
        /// </summary>
        public string GetFriendInfoId()
        {
            return IsGroup == 1 ? RoomId : string.IsNullOrEmpty(AccountId) ? UserId : AccountId;
        }

        /// <summary>
        /// The upper-case first letter of the shown name, or '#' when it is not a letter A-Z.
        /// </summary>
        public int GetFristASCIICode()
        {
            string name = GetRemarkName();
            char c = string.IsNullOrEmpty(name) ? '#' : char.ToUpperInvariant(name[0]);
            return c >= 'A' && c <= 'Z' ? c : '#';
        }

        public bool EqualsEncryptKey(Friend friend)
        {
            return friend != null && DhPublicKey == friend.DhPublicKey && RsaPublicKey == friend.RsaPublicKey;
        }

        /// <summary>
        /// The stored row of this UserId, or this object when none is stored.
        /// </summary>
        public Friend GetByUserId()
        {
            return FriendDao.Instance.GetByUserId(UserId) ?? this;
        }

        /// <summary>
        /// The stored row of this UserId, or null.
        /// </summary>
        public Friend GetFdByUserId()
        {
            return FriendDao.Instance.GetFriendById(UserId);
        }

        public List<Friend> GetFriendsList()
        {
            return FriendDao.Instance.GetFriends();
        }

        /// <summary>
        /// Groups in normal status; isprivate 1 leaves out the private chats. Sorted by FriendComparable.
        /// </summary>
        public List<Friend> GetGroupsList(int isprivate)
        {
            if (!FriendDao.Instance.CreateTable())
            {
                return new List<Friend>();
            }
            var list = DBSetting.SQLiteDBContext.Queryable<Friend>()
                .Where(f => f.IsGroup == 1 && f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL)
                .WhereIF(isprivate == 1, f => f.isPrivate == 0).ToList();
            list.Sort(new FriendComparable());
            return list;
        }

        /// <summary>
        /// Contacts and groups in normal status; isprivate 1 leaves out the private chats.
        /// </summary>
        public List<Friend> GetAllList(int isprivate)
        {
            if (!FriendDao.Instance.CreateTable())
            {
                return new List<Friend>();
            }
            return DBSetting.SQLiteDBContext.Queryable<Friend>()
                .Where(f => f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL && f.UserType <= 1)
                .WhereIF(isprivate == 1, f => f.isPrivate == 0).ToList();
        }

        public List<Friend> GetFriendsByIsGroup(int isGroup)
        {
            if (!FriendDao.Instance.CreateTable())
            {
                return new List<Friend>();
            }
            return DBSetting.SQLiteDBContext.Queryable<Friend>()
                .Where(f => f.IsGroup == isGroup && f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL).ToList();
        }

        /// <summary>
        /// The recent chats: rows with a message preview, pinned first, then newest.
        /// </summary>
        public List<Friend> GetRecentList()
        {
            return FriendDao.Instance.GetRecentFilterList(new FilterData());
        }

        /// <summary>
        /// Stores the whole row (insert, or replace the stored one).
        /// </summary>
        public int InsertData()
        {
            if (!FriendDao.Instance.CreateTable())
            {
                return 0;
            }
            return DBSetting.SQLiteDBContext.Saveable(this).ExecuteCommand();
        }

        /// <summary>
        /// Inserts a new contact; for a stored one only refreshes what the server tells, keeping
        /// the chat's local state (preview, unread count, sequence numbers).
        /// </summary>
        public int InsertAuto()
        {
            if (!FriendDao.Instance.CreateTable())
            {
                return 0;
            }
            return DBSetting.SQLiteDBContext.Saveable(this).UpdateColumns(it => new
            {
                it.IsGroup, it.Status, it.UserType, it.Role, it.NickName, it.RemarkName, it.AccountId, it.RoomId, it.Description, it.ShowRead
            }).ExecuteCommand();
        }

        public void UpdateRemarkName()
        {
            Update(f => new Friend { RemarkName = RemarkName });
        }

        public void UpdateNickName()
        {
            FriendDao.Instance.UpdateNickname(UserId, NickName);
        }

        public void UpdateEncryptKey(string dhPublicKey, string rsaPublicKey)
        {
            DhPublicKey = dhPublicKey;
            RsaPublicKey = rsaPublicKey;
            Update(f => new Friend { DhPublicKey = dhPublicKey, RsaPublicKey = rsaPublicKey });
        }

        private void Update(Expression<Func<Friend, Friend>> columns)
        {
            if (FriendDao.Instance.CreateTable())
            {
                string userId = UserId;
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>().UpdateColumns(columns).Where(f => f.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }
    }
}
