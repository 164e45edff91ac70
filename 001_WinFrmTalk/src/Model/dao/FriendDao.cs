/*
 * Keeps the local SQLite Friend table, which holds contacts and group chats, in step with the app
 * through one shared instance. Every query or update first calls CreateTable, which makes sure the
 * table exists and caches that result. If that call fails, readers return an empty list, or null
 * in a few cases, and writers do nothing. Reads run on DBSetting.SQLiteDBContext without a lock.
 * Most single-column updates run on DBSetting.SQLiteDBContext_Handle while holding
 * DBSetting.handle_lock, which CreateTable also takes. Group filters combine IsGroup, Status,
 * UserType, isPrivate and Role, and recent lists are ordered by TopTime and then by LastMsgTime.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SqlSugar;
using WinFrmTalk.Model.local;

namespace WinFrmTalk.Model.dao
{
    /// <summary>
    /// Singleton data-access class: the static constructor builds the only instance and the private
    /// constructor stops other code from creating one, so the TableExists cache is shared by all
    /// callers.
    /// </summary>
    class FriendDao
    {
        /// <summary>
        /// Set once by the static constructor and handed out by Instance.
        /// </summary>
        private static readonly FriendDao instance;

        /// <summary>
        /// Becomes true after the first successful existence check or creation, so later
        /// CreateTable calls return at once without querying sqlite_master. A failed check sets it
        /// back to false, so the next call tries again.
        /// </summary>
        private bool TableExists = false;

        static FriendDao()
        {
            instance = new FriendDao();
        }

        private FriendDao()
        {
        }

        public static FriendDao Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Precondition for every other method. It returns true when the Friend table exists or has
        /// just been made, and false when the check or creation throws. The exception is logged and
        /// swallowed.
        /// </summary>
        internal bool CreateTable()
        {
            // This fast path reads the flag without taking the lock. Two threads may both pass it
            // on first use. The second then finds the table in sqlite_master and skips creation.
            if (TableExists) return true;//表示表存在,提升程序速度 

            // Takes the same lock the writers use, so the table is not created while a locked
            // update is running. The finally block always releases it, even on the early return
            // inside try.
            System.Threading.Monitor.Enter(DBSetting.handle_lock);
            var client = DBSetting.SQLiteDBContext;
            try
            {
                // Looks up the table in SQLite's schema catalogue, matching both the name "Friend"
                // and the type "table".
                var sql = client
                     .Queryable<sqlite_master>().Where(s => s.Name == "Friend" && s.Type == "table");

                // The table is created only when no catalogue row matches, so an existing table
                // and its data are left alone. New string columns get a default length of 100.
                if (sql == null || sql.Count() == 0)
                {
                    client.CodeFirst.SetStringDefaultLength(100)//设置默认文本长度为100 
                              .InitTables(typeof(Friend));
                }
                TableExists = true;
                return true;
            }
            catch (Exception e)
            {
                // Resetting the flag makes the next CreateTable call check again instead of
                // trusting a table that was never confirmed.
                LogUtils.Log(e.Message); TableExists = false; return false;
            }
            finally
            {
                System.Threading.Monitor.Exit(DBSetting.handle_lock);
            }
        }

        /// <summary>
        /// Returns the single row whose UserId matches, or null when the table cannot be ensured.
        /// It does the same lookup as GetByUserId, which passes the condition straight to Single.
        /// </summary>
        internal Friend GetFriendById(string userId)
        {
            if (CreateTable())
            {
                return DBSetting.SQLiteDBContext
                    .Queryable<Friend>().Where(f => f.UserId == userId).Single();
            }
            return null;
        }

        /// <summary>
        /// Returns contacts and groups alike: it filters only on normal status and UserType up to
        /// 1, with no IsGroup test. Both the null result and a failed table check become an empty
        /// list, so callers can iterate without checking.
        /// </summary>
        public List<Friend> GetAllFriends()
        {
            if (CreateTable())
            {
                var friends = DBSetting.SQLiteDBContext.Queryable<Friend>().Where(f => f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL
                    && f.UserType <= 1
                    ).ToList();
                if (friends != null)
                {
                    return friends;
                }
                return new List<Friend>();
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Same filter as GetAllFriends plus IsGroup == 0, so only one-to-one contacts are
        /// returned, with no ordering applied.
        /// </summary>
        public List<Friend> GetFriends()
        {
            if (CreateTable())
            {
                
                var friends = DBSetting.SQLiteDBContext.Queryable<Friend>().Where(f => f.IsGroup==0
                    && f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL
                    && f.UserType <= 1
                    )
                    .ToList();
                if (friends != null)
                {
                    return friends;
                }
                return new List<Friend>();
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Candidate list for invitations: normal-status contacts (not groups) with UserType up to
        /// 1. They are sorted first by TopTime and then by LastMsgTime, both descending, so pinned
        /// and recently active contacts come first.
        /// </summary>
        internal List<Friend> GetFriendsByInvite()
        {
            if (CreateTable())
            {
                var friends = DBSetting.SQLiteDBContext.Queryable<Friend>()
                    .Where(f => f.IsGroup == 0)
                    .Where(f => f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL)
                    .Where(f => f.Status != (int)FriendStatus.FRIEND_STATUS_LIMIT)
                    .Where(f => f.UserType <= 1)
                    .OrderBy(it => it.TopTime, OrderByType.Desc)
                    .OrderBy(it => it.LastMsgTime, OrderByType.Desc).ToList();
                if (friends != null)
                {
                    return friends;
                }
                return new List<Friend>();
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Despite the list-like name, this only reports whether a group row with this RoomId
        /// exists. It is true when Single finds a row and false when it finds none or the table
        /// check fails.
        /// </summary>
        internal bool GetFriendsByRoomId(string roomId)
        {
            if (CreateTable())
            {
                return DBSetting.SQLiteDBContext.Queryable<Friend>()
                   .Where(f => f.IsGroup == 1)
                   .Where(f => f.RoomId == roomId).Single()!=null;
            }
            return false;
        }

        /// <summary>
        /// Lists normal-status groups for the contact book. When isprivate is true, groups with
        /// isPrivate other than 0 are left out. The result is sorted with FriendComparable, and an
        /// empty list is returned when nothing matches.
        /// </summary>
        internal List<Friend> GetGroupsList(bool isprivate,int role)
        {
            if (CreateTable())
            {
                var query = DBSetting.SQLiteDBContext.Queryable<Friend>()
                    .Where(f => f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL)
                    .Where(f => f.IsGroup == 1);
                if (isprivate)
                {
                    query.Where(f => f.isPrivate == 0);//是否排除私聊 ，查已保存到通讯录的群聊
                }
                // The role argument picks one of two modes. Creator or Manager keeps only groups
                // where the user has exactly that role. Any other value, such as a plain member
                // role, keeps groups where the user is neither Creator nor Manager.
                if (role == (int)GroupUserRole.Creator || role == (int)GroupUserRole.Manager)
                {
                    query.Where(f => f.Role == role);
                }
                else
                {
                    query.Where(f => f.Role != (int)GroupUserRole.Creator && f.Role != (int)GroupUserRole.Manager);
                }
                // The sort runs in memory after the query and is skipped for an empty list. The
                // null check turns a missing result into an empty list.
                var rst = query.ToList();
                if (rst != null && rst.Count>0) rst.Sort(new FriendComparable());
                if (rst != null) return rst;
                return new List<Friend>();
            }
            return new List<Friend>();
        }

        /// <summary>
        /// userIdList is one string, for example "u1,u2,". A row matches when its UserId appears
        /// inside that string. It returns null, not an empty list, when the table cannot be
        /// ensured, so callers must check for null.
        /// </summary>
        internal List<Friend> GetFriendsByLable(string userIdList)
        {
            if (CreateTable())
            {
                return DBSetting.SQLiteDBContext.Queryable<Friend>()
                    .Where(f => f.IsGroup == 0)
                    .Where(f => f.UserType <= 1)
                    .Where(f=> userIdList.Contains(f.UserId))
                    .OrderBy(it => it.LastMsgTime, OrderByType.Desc).ToList();
            }
            return null;
        }

        /// <summary>
        /// Name search for the search box. Matching is by substring against NickName, RemarkName or
        /// AccountId. It accepts UserType up to 3, wider than the other lists, and matches IsGroup
        /// exactly to the isGroup argument. isPrivate rows are left out only when isprivate is 1,
        /// and results are sorted by TopTime and then LastMsgTime, both descending.
        /// </summary>
        public List<Friend> SearchFriends(string name, int isGroup,int isprivate)
        {
            if (CreateTable())
            {
                var friends = DBSetting.SQLiteDBContext.Queryable<Friend>()
                       .Where(f => f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL && f.UserType <= 3)
                       .Where(f => f.IsGroup == isGroup)
                       .WhereIF(isprivate==1, f => f.isPrivate == 0)//排除私聊
                       .Where(f => f.NickName.Contains(name) || f.RemarkName.Contains(name) || f.AccountId.Contains(name)|| f.RemarkName.Contains(name))
                    .OrderBy(it => it.TopTime, OrderByType.Desc)
                    .OrderBy(it => it.LastMsgTime, OrderByType.Desc)
                    .ToList();
                if (friends != null)
                {
                    return friends;
                }
                return new List<Friend>();
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Contact-only name search. Instead of requiring normal status it drops only blacklisted
        /// and limited rows, so any other status still shows up. For example, a row with NickName
        /// "Anna" matches name "nn".
        /// </summary>
        internal List<Friend> GetFriendsByName(string name)
        {
            if (CreateTable())
            {
                var friends =DBSetting.SQLiteDBContext.Queryable<Friend>()
                          .Where(f => f.IsGroup == 0)
                          .Where(f => f.UserType <=1)
                          .Where(f => f.Status != (int)FriendStatus.FRIEND_STATUS_BLACK)
                          .Where(f => f.Status != (int)FriendStatus.FRIEND_STATUS_LIMIT)
                          .Where(f => f.NickName.Contains(name) || f.RemarkName.Contains(name) || f.AccountId.Contains(name))
                    .OrderBy(it => it.TopTime, OrderByType.Desc)
                    .OrderBy(it => it.LastMsgTime, OrderByType.Desc)
                    .ToList();
                if (friends != null)
                {
                    return friends;
                }
                return new List<Friend>();
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Group form of the name search. It applies the same isprivate and role rules as
        /// GetGroupsList but leaves the rows in database order, with no FriendComparable sort.
        /// </summary>
        internal List<Friend> GetGroupsByName(string name,bool isprivate, int role)
        { 
            if (CreateTable())
            {
                var query =DBSetting.SQLiteDBContext.Queryable<Friend>()
                    .Where(f => f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL)
                    .Where(f => f.IsGroup == 1)
                    .Where(f => f.NickName.Contains(name) || f.RemarkName.Contains(name) || f.AccountId.Contains(name));
                if (isprivate)
                {
                    query.Where(f => f.isPrivate == 0);
                }
                if (role == (int)GroupUserRole.Creator || role == (int)GroupUserRole.Manager)
                {
                    query.Where(f => f.Role == role);
                }
                else
                {
                    query.Where(f => f.Role != (int)GroupUserRole.Creator && f.Role != (int)GroupUserRole.Manager);
                }
                var rst = query.ToList();
               
                if (rst != null) return rst;
                return new List<Friend>();
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Stores the all-members mute state for the row with this UserId. Like the other
        /// single-column setters below, it writes only the named column, holds handle_lock around
        /// the write, and logs any exception instead of passing it on.
        /// </summary>
        internal void UpdateAllBannedTalk(string userId, long state)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                     .UpdateColumns(it => new Friend()
                     {
                         AllBannedTalk = state
                     }).Where(it => it.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Stores the user's role in the group identified by userId. GetGroupsList and
        /// GetGroupsByName filter on this value.
        /// </summary>
        internal void UpdateUserRole(string userId, int role)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                     .UpdateColumns(it => new Friend()
                     {
                         Role = role
                     }).Where(it => it.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }
        /// <summary>
        /// Groups whose Nodisturb value is 2. A null query result becomes an empty list.
        /// </summary>
        internal List<Friend> GetInNodisturbGroups()
        {
            if (CreateTable())
            {
                var values = DBSetting.SQLiteDBContext.Queryable<Friend>().Where(f => f.IsGroup == 1).Where(f => f.Nodisturb == 2).ToList();
                if (values == null)
                {
                    return new List<Friend>();
                }
                return values;
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Groups with a positive RoomInMyBlack value. It returns an empty list rather than null
        /// when nothing is found.
        /// </summary>
        internal List<Friend> GetInBlackGroups()
        {
            if (CreateTable())
            {
                var values = DBSetting.SQLiteDBContext.Queryable<Friend>().Where(f => f.IsGroup == 1).Where(f => f.RoomInMyBlack > 0).ToList();
                if (values == null)
                {
                    return new List<Friend>();
                }
                return values;
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Replaces the stored LoseSeqNos text for one conversation; the value is written exactly
        /// as passed in.
        /// </summary>
        internal void UpdateFriendLoseSeqNos(string userId, string loseSeqNos)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                     .UpdateColumns(it => new Friend()
                     {
                         LoseSeqNos = loseSeqNos
                     }).Where(it => it.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Overwrites MaxSeqNo with seqNo whether the new value is larger or smaller than the
        /// stored one.
        /// </summary>
        internal void UpdateFriendMaxSeqNo(string userId, long seqNo)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                     .UpdateColumns(it => new Friend()
                     {
                         MaxSeqNo = seqNo
                     }).Where(it => it.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Single-row lookup by UserId. It returns null when the table check fails.
        /// </summary>
        internal Friend GetByUserId(string userId)
        {
            if (CreateTable())
            {
                return DBSetting.SQLiteDBContext.Queryable<Friend>().Single(f => f.UserId == userId);
            }
            return null;
        }

        /// <summary>
        /// Writes the last message content, time and type for many conversations in one
        /// transaction. Each friend becomes its own UPDATE string built by
        /// UPDATE_FRIEND_LASTCHAT_SQL. This method uses SQLiteDBContext and does not take
        /// handle_lock.
        /// </summary>
        internal void UpdateBatchLastContent(List<Friend> friends)
        {
            if (CreateTable())
            {
                var db = DBSetting.SQLiteDBContext;
                try
                {
                    
                    
                    // With the transaction, either every row is updated or, on an exception, none
                    // are. An empty list just begins and commits with no statements.
                    db.Ado.BeginTran();
                    foreach (Friend item in friends)
                    {
                        var sql = UPDATE_FRIEND_LASTCHAT_SQL(item);
                        db.Ado.SqlQuery<int>(sql, null);
                    }
                    db.Ado.CommitTran();
                }
                catch (Exception)
                {
                    // The rollback undoes the rows already written in this batch. The exception is
                    // neither logged nor passed on, so callers cannot tell the batch failed.
                    db.Ado.RollbackTran();
                }
            }
        }

        /// <summary>
        /// Maps the conversation ids in data to their Friend rows, keyed by UserId. Ids with no
        /// matching row are simply absent from the result.
        /// </summary>
        internal DictionaryEx<string, Friend> GetLastChatFriends(List<DataItem> data)
        {
            if (CreateTable())
            {
                // Joins each jid with a trailing comma, for example "a,b,". A row is then selected
                // when its UserId appears inside that string.
                StringBuilder sb = new StringBuilder();
                foreach (DataItem item in data)
                {
                    sb.Append(item.jid);
                    sb.Append(",");
                }
                string userids = sb.ToString();

                List<Friend> friends = DBSetting.SQLiteDBContext
                    .Queryable<Friend>()
                    .Where(f => userids.Contains(f.UserId))
                    .ToList();
                // An empty dictionary is returned when no rows match, so callers never receive
                // null here.
                DictionaryEx<String, Friend> rst = new DictionaryEx<String, Friend>();
                if (!UIUtils.IsNull(friends))
                {
                    foreach (Friend item in friends)
                    {
                        rst.Add(item.UserId, item);
                    }
                }
                return rst;
            }
            return new DictionaryEx<string, Friend>();
        }
        /// <summary>
        /// Sets only DisableRoam and leaves IsClearMsg unchanged, unlike the three-argument
        /// overload.
        /// </summary>
        internal void UpdateDisableRoam(string userId, int disable)
        {
            if (CreateTable())
            {

                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>().UpdateColumns(it => new Friend()
                    {
                        DisableRoam = disable
                    }).Where(it => it.UserId == userId).ExecuteCommand();
                }
                catch (Exception e)
                {
                    LogUtils.Error(e.Message);
                }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Updates DisableRoam and IsClearMsg together in one statement, so the two columns change
        /// at the same time.
        /// </summary>
        internal void UpdateDisableRoam(string userId, int disable, int isclear)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>().UpdateColumns(it => new Friend()
                    {
                        DisableRoam = disable,
                        IsClearMsg = isclear
                    }).Where(it => it.UserId == userId).ExecuteCommand();
                }
                catch (Exception e)
                {
                    LogUtils.Error(e.Message);
                }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Changes the stored NickName, which the name searches match on.
        /// </summary>
        internal void UpdateNickname(string userId, string nickName)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                     .UpdateColumns(f => new Friend() { NickName = nickName }).Where(f => f.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }
        /// <summary>
        /// Stores the ShowWaterMark text for this conversation. MeShowWaterMark is a separate
        /// column with its own setter.
        /// </summary>
        internal void UpdateShowWaterMark(string userId, string marker)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                     .UpdateColumns(f => new Friend() { ShowWaterMark = marker })
                     .Where(f => f.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Counterpart of UpdateShowWaterMark that writes the MeShowWaterMark column instead.
        /// </summary>
        internal void UpdateMeShowWaterMark(string userId, string marker)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                     .UpdateColumns(f => new Friend() { MeShowWaterMark = marker })
                     .Where(f => f.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Builds raw SQL text for UpdateBatchLastContent. For example, Content "hi", LastMsgTime
        /// 5, LastMsgType 1 and UserId "u1" give: UPDATE Friend SET Content = 'hi', LastMsgTime =
        /// 5, LastMsgType = 1 WHERE UserId = 'u1'. The two numbers are formatted with their default
        /// ToString.
        /// </summary>
        public string UPDATE_FRIEND_LASTCHAT_SQL(Friend friend)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("UPDATE Friend SET Content = {0}, LastMsgTime = {1}, LastMsgType = {2} WHERE UserId = {3}",
                  ToDbString(friend.Content), friend.LastMsgTime, friend.LastMsgType, ToDbString(friend.UserId));

            return sb.ToString();
        }

        /// <summary>
        /// Turns a string into a SQL literal. Null or empty becomes the bare word NULL, so empty
        /// content is stored as NULL, not ''.
        /// </summary>
        private object ToDbString(string obj)
        {
            if (string.IsNullOrEmpty(obj))
            {
                return "NULL";
            }
            // Each single quote is doubled inside the literal, so "it's" becomes 'it''s'.
            return string.Format("'{0}'", obj.Replace("'", "''"));
        }
        /// <summary>
        /// 清空所有聊天记录
        /// </summary> 
        public int ClearLastContext()
        {
            // Clears Content and resets MsgNum to 0 on every row with a non-empty UserId. It
            // returns the number of rows changed, or 0 when the update throws or the table check
            // fails.
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    // The return inside try still passes through finally, so the lock is released
                    // before the count reaches the caller.
                    return DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                        .UpdateColumns(f => new Friend() { Content = "", MsgNum = 0 })
                        .Where(f => !SqlFunc.IsNullOrEmpty(f.UserId))
                        .ExecuteCommand();
                }
                catch (Exception e)
                {
                    LogUtils.Error(e.Message);
                }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
            return 0;
        }
        /// <summary>
        /// 清空某会话的聊天记录
        /// </summary> 
        public int ClearLastContext(string userid)
        {
            // Besides clearing Content and MsgNum for one conversation, it marks the row as
            // server-cleared and sets DisableRoam to 1. It returns the affected row count,
            // normally 1, or 0 when no row matches or an error occurs.
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    return DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                        .UpdateColumns(f => new Friend() { Content = "", MsgNum = 0,  IsClearMsg= (int)ClearStatus.IsServerClear, DisableRoam = 1 })
                        .Where(f => f.UserId == userid)
                        .ExecuteCommand();
                }
                catch (Exception e)
                {
                    LogUtils.Error(e.Message);
                }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
            return 0;
        }
        /// <summary>
        /// Sets the isPrivate flag that GetGroupsList, SearchFriends, GetPrivateFriends and
        /// GetRecentFilterList filter on.
        /// </summary>
        internal void UpdateFriendPrivateChat(string userId, int isPrivate)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                     .UpdateColumns(it => new Friend()
                     {
                         isPrivate = isPrivate
                     }).Where(it => it.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Normal-status rows with isPrivate == 1, contacts and groups alike. They are ordered by
        /// TopTime and then LastMsgTime, both descending, and capped at 100 rows by ToPageList.
        /// </summary>
        public List<Friend> GetPrivateFriends()
        {
            if (CreateTable())
            {
                return DBSetting.SQLiteDBContext.Queryable<Friend>().Where(f => f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL)
                    .OrderBy(f => f.TopTime, OrderByType.Desc)
                    .Where(f => f.isPrivate == 1)
                    .OrderBy(it => it.LastMsgTime, OrderByType.Desc).ToPageList(0, 100);
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Same query as GetInNodisturbGroups, groups with Nodisturb equal to 2, but without the
        /// null-to-empty guard.
        /// </summary>
        internal List<Friend> GetShieldGroup()
        {
            if (CreateTable())
            {
                return DBSetting.SQLiteDBContext.Queryable<Friend>().Where(f => f.IsGroup == 1).Where(f => f.Nodisturb == 2).ToList();
                
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Recent-conversation list: rows with non-empty Content and normal status, narrowed by the
        /// app-wide private setting and by filter. It is sorted by TopTime and then LastMsgTime,
        /// both descending, and capped at 100 rows.
        /// </summary>
        internal List<Friend> GetRecentFilterList(FilterData filter)
        {
            if (CreateTable())
            {
               
                var query = DBSetting.SQLiteDBContext.Queryable<Friend>()
                    .Where(f => f.Content != null)
                    .Where(f => f.Content != string.Empty)
                    .Where(f => f.Status == (int)FriendStatus.FRIEND_STATUS_NORMAL);
               
                
                if (Applicate.IsopenPrive)
                {
                    query.Where(f => f.isPrivate == 0);//排除私聊
                }
                // The end bound is applied only inside the start check. With start 0 and end 500
                // there is no time filter at all. With start 100 and end 500 only times from 100
                // to 500, inclusive, are kept.
                if (filter.start > 0)
                {
                    query.Where(f => f.LastMsgTime >= filter.start);
                    if (filter.end > 0) query.Where(f => f.LastMsgTime <= filter.end);
                }

                // filter.ids is used like the comma-joined id strings above: a row is kept when
                // its UserId appears inside the string.
                if (!UIUtils.IsNull(filter.ids))
                {
                    string ids = filter.ids;
                    query.Where(f => ids.Contains(f.UserId));
                }
                return query.OrderBy(f => f.TopTime, OrderByType.Desc)
                     .OrderBy(it => it.LastMsgTime, OrderByType.Desc).ToPageList(0, 100); 
            }
            return new List<Friend>();
        }

        /// <summary>
        /// Stores the chat-record expiry value for one conversation as a double.
        /// </summary>
        internal void UpdateChatRecordTimeOut(string userId, double outtime)
        {
            if (CreateTable())
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                try
                {
                    DBSetting.SQLiteDBContext_Handle.Updateable<Friend>()
                        .UpdateColumns(it => new Friend()
                        {
                            ChatRecordTimeOut = outtime
                        }).Where(it => it.UserId == userId).ExecuteCommand();
                }
                catch (Exception e) { LogUtils.Error(e.Message); }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Clears Content and MsgNum, sets DisableRoam to 1 and marks server-cleared on every row
        /// that matches isgroup and meets any of these: IsEncrypt equal to 3, a non-null
        /// ChatKeyGroup, or IsSecretGroup equal to 1. It runs on SQLiteDBContext without
        /// handle_lock and has no catch, so exceptions reach the caller.
        /// </summary>
        internal void ClearEncryptFriendContent(int isgroup)
        {
            if (CreateTable())
            {
                int count  = DBSetting.SQLiteDBContext.Updateable<Friend>()
                        .UpdateColumns(f => new Friend() { Content = "", MsgNum = 0, DisableRoam=1, IsClearMsg = (int)ClearStatus.IsServerClear })
                        .Where(it => it.IsEncrypt == 3 || it.ChatKeyGroup!=null || it.IsSecretGroup==1)
                        .Where(it => it.IsGroup == isgroup)
                        .ExecuteCommand();
                // The affected-row count is only printed to the console; callers get nothing back.
                System.Console.WriteLine("update: "+ count);
            }
        }

        /// <summary>
        /// Uses the same encrypted-row condition as ClearEncryptFriendContent(int), so it lists the
        /// rows that method would clear. It returns null when the table cannot be ensured.
        /// </summary>
        internal List<Friend> GetEncryptFriends(int isgroup)
        {
            if (CreateTable())
            {
                return DBSetting.SQLiteDBContext.Queryable<Friend>().Where(it => it.IsEncrypt == 3 || it.ChatKeyGroup != null || it.IsSecretGroup == 1)
                    .Where(it => it.IsGroup == isgroup).ToList();
            }
            return null;
        }

        /// <summary>
        /// Same clearing as the int overload, but it picks rows whose UserId appears inside the
        /// friends string and ignores IsGroup and encryption flags. It also runs without
        /// handle_lock or a catch.
        /// </summary>
        internal void ClearEncryptFriendContent(string friends)
        {
            if (CreateTable())
            {
                int count = DBSetting.SQLiteDBContext.Updateable<Friend>()
                        .UpdateColumns(f => new Friend() { Content = "", MsgNum = 0, DisableRoam = 1, IsClearMsg = (int)ClearStatus.IsServerClear })
                        .Where(it=> friends.Contains(it.UserId))  
                        .ExecuteCommand();
                System.Console.WriteLine("update: " + count);
            }
        }
    }
}
