/*
 * Stores members of group rooms in SQLite through SqlSugar, one table per room named "Member_"
 * plus the room id, behind a single shared instance. Most operations first call CreateMemberTab,
 * which creates the room's table on demand and remembers created names in mCreateTable. They then
 * work on that table, either by mapping RoomMember to its name or by applying AS. The current
 * account's own record is also kept per room in mCacheMember: GetRoomMemberById fills it, the
 * update methods change cached fields in place, and DeleteMemberById removes the entry. Bulk paths
 * build INSERT OR REPLACE statements through INSERT_ROOMMEMBER_SQL and run them in a transaction,
 * and DecodeMember and DecodeMemberToList turn JSON into members and can pass them to the save
 * methods.
 */
using System;
using System.Collections.Generic;
using SqlSugar;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// 房间成员数据库存储操作类
    /// </summary>
    public class RoomMemberDao
    {
        /// <summary>
        /// Prefix of every per-room table: room "r1" maps to table "Member_r1".
        /// ExistRoomMemberTable matches any table name that contains this prefix, not only names
        /// that start with it.
        /// </summary>
        private const string MEMBER_TAB_HEAD = "Member_";
        /// <summary>
        /// The single shared instance, built once by the static constructor and reached through
        /// Instance.
        /// </summary>
        private static readonly RoomMemberDao instance = null;

        /// <summary>
        /// Names of room tables known to exist, which let CreateMemberTab skip the sqlite_master
        /// lookup. CreateMemberTab and ExistRoomMemberTable add names here, and a failed creation
        /// removes its name.
        /// </summary>
        HashSet<string> mCreateTable;

        /// <summary>
        /// The current account's own member record, keyed by room id. It holds only rooms for which
        /// GetRoomMemberById found a row, and the update methods change fields only of entries
        /// already present.
        /// </summary>
        private Dictionary<string, RoomMember> mCacheMember;
        /// <summary>
        /// The constructor is private so the static instance is the only one, and both collections
        /// start empty.
        /// </summary>
        private RoomMemberDao()
        {
            mCreateTable = new HashSet<string>();
            mCacheMember = new Dictionary<string, RoomMember>();
        }

        /// <summary>
        /// Runs once before the class is first used and creates the single instance.
        /// </summary>
        static RoomMemberDao()
        {
            instance = new RoomMemberDao();
        }
        public static RoomMemberDao Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// 查询已存在的房间成员表名
        /// </summary>
        private List<string> ExistRoomMemberTable()
        {
            // Lists every table in sqlite_master whose name contains "Member_" while holding
            // handle_lock, and adds each name to mCreateTable as a side effect. Any exception
            // yields null rather than an empty list.
            System.Threading.Monitor.Enter(DBSetting.handle_lock);
            var db = DBSetting.SQLiteDBContext_Handle;
            try
            {
                List<string> list = new List<string>();
                var queryable = db.Queryable<sqlite_master>();
                // The Type must equal "table", so indexes or views with a matching name are left
                // out.
                var resultList = queryable.Where(s => SqlFunc.Contains(s.Name, MEMBER_TAB_HEAD) && SqlFunc.Equals(s.Type, "table")).ToList();
                foreach (sqlite_master item in resultList)
                {
                    list.Add(item.Name);
                    if (!mCreateTable.Contains(item.Name))
                    {
                        mCreateTable.Add(item.Name);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                System.Threading.Monitor.Exit(DBSetting.handle_lock);
            }
        }
        /// <summary>
        /// 创建房间成员表
        /// </summary>
        private bool CreateMemberTab(string roomId)
        {
            // A missing room id returns false, so every caller skips its work in that case.
            if (UIUtils.IsNull(roomId))
            {
                return false;
            }
            string TabName = MEMBER_TAB_HEAD + roomId;
            // A name already in mCreateTable is trusted without touching the database or the lock.
            if (mCreateTable.Contains(TabName))
            {
                return true;
            }
            try
            {
                System.Threading.Monitor.Enter(DBSetting.handle_lock);
                var db = DBSetting.SQLiteDBContext;
                // Looks in sqlite_master for a table with exactly this name, so tables made
                // elsewhere, such as by BatchUpdateRoomMember's raw CREATE, are found here and
                // added to the set.
                bool isHave = db.Queryable<sqlite_master>().Where(s => s.Name == TabName && s.Type == "table").Any();

                if (isHave)
                {
                    mCreateTable.Add(TabName);
                    return true;
                }
                else
                {
                    // Clearing the mapping list first leaves RoomMember mapped only to this room's
                    // table. InitTables then creates "Member_<roomId>" from the RoomMember class,
                    // using 100 as the default length for string columns.
                    db.MappingTables.Clear();
                    db.MappingTables.Add(nameof(RoomMember), TabName);
                    db.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(RoomMember));
                    mCreateTable.Add(TabName);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // On failure the name is taken out of the set so the next call tries again, and
                // false makes the caller skip its work.
                if (mCreateTable.Contains(TabName))
                {
                    mCreateTable.Remove(TabName);
                }
                LogUtils.Error(ex.Message);
                return false;
            }
            finally
            {
                System.Threading.Monitor.Exit(DBSetting.handle_lock);
            }
        }
        /// <summary>
        /// 保存或更新成员
        /// </summary>
        internal void InsertOrUpdate(RoomMember member)
        {
            // A null member, or one without a userId, is ignored.
            if (member == null || UIUtils.IsNull(member.userId))
            {
                return;
            }
            bool isMyself = string.Equals(member.userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(member.roomId))
            {
                string TabName = MEMBER_TAB_HEAD + member.roomId;
                {
                    // For the current account, an existing cache entry is replaced by this object,
                    // and nothing new is added to the cache here.
                    if (isMyself)
                    {
                        if (mCacheMember.ContainsKey(member.roomId))
                        {
                            mCacheMember[member.roomId] = member;
                        }
                    }
                    try
                    {
                        var db = DBSetting.SQLiteDBContext_Handle;
                        // Maps RoomMember to this room's table for the Saveable call below.
                        db.MappingTables.Add(nameof(RoomMember), TabName);
                        // Saveable inserts the member when no matching row exists. For an existing
                        // row, UpdateColumns limits the update to role, so the other stored fields
                        // keep their values.
                        db.Saveable<RoomMember>(member).UpdateColumns(it => new { it.role }).ExecuteReturnEntity();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
        }

        /// <summary>
        /// 保存或更新成员
        /// </summary>
        internal void InsertOrUpdate(RoomMember member, bool isDecode)
        {
            // With isDecode false this becomes the role-only save above, and with true the full
            // member is written.
            if (!isDecode)
            {
                InsertOrUpdate(member);
                return;
            }
            if (member == null || UIUtils.IsNull(member.userId))
            {
                return;
            }
            bool isMyself = string.Equals(member.userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(member.roomId))
            {
                string TabName = MEMBER_TAB_HEAD + member.roomId;
                {
                    try
                    {
                        if (isMyself)
                        {
                            if (mCacheMember.ContainsKey(member.roomId))
                            {
                                mCacheMember[member.roomId] = member;
                            }
                        }
                        var db = DBSetting.SQLiteDBContext_Handle;
                        db.MappingTables.Add(nameof(RoomMember), TabName);
                        // Without UpdateColumns, Saveable writes every mapped column, inserting or
                        // updating as the row requires.
                        db.Saveable<RoomMember>(member).ExecuteCommand();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
        }

        /// <summary>
        /// 批量插入或更新 
        /// </summary>
        public void InserOrUpdte_Range(List<RoomMember> list, string roomId)
        {
            // Each statement targets the table named from the member's own roomId, not from the
            // roomId parameter. DecodeMemberToList sets both to the same value.
            if (CreateMemberTab(roomId))
            {
                // TryEnter waits at most 10 seconds; on timeout the work goes on without the lock,
                // and Exit runs only when it was taken.
                bool locked = System.Threading.Monitor.TryEnter(DBSetting.handle_lock, 10000);
                // The using block disposes this context when the batch ends.
                using (var db = DBSetting.SQLiteDBContext)
                {
                    try
                    {
                        // The whole list is one transaction: if any statement throws, RollbackTran
                        // undoes every row written so far and the exception is not passed on.
                        db.Ado.BeginTran();
                        string sql = "";
                        foreach (RoomMember member in list)
                        {
                            sql = INSERT_ROOMMEMBER_SQL(member);
                            // Each statement is an INSERT OR REPLACE, so a member already stored
                            // under the same key is overwritten rather than duplicated.
                            db.Ado.SqlQuery<int>(sql);
                        }
                        db.Ado.CommitTran();
                    }
                    catch (System.Exception)
                    {
                        db.Ado.RollbackTran();
                    }
                    finally
                    {
                        if (locked) System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
        }
        /// <summary>
        /// 批量更新数据
        /// </summary>
        public bool BatchUpdateRoomMember(List<RoomMember> list)
        {
            // Existing table names are read once, before the list check and the lock, and this
            // snapshot serves the whole loop.
            List<string> memberTables = ExistRoomMemberTable();
            // When UIUtils.IsNull rejects the list, false is returned and no transaction is
            // started.
            if (UIUtils.IsNull(list))
            {
                return false;
            }
            string TabName = string.Empty;
            string Sql = string.Empty;
            // Uses the same bounded 10-second wait as InserOrUpdte_Range, and Exit in finally runs
            // only when the lock was taken.
            bool locked = System.Threading.Monitor.TryEnter(DBSetting.handle_lock, 10000);
            var db = DBSetting.SQLiteDBContext;
            try
            {
                db.Ado.BeginTran();
                foreach (RoomMember member in list)
                {
                    // Tables created here are not added to mCreateTable, and CreateMemberTab later
                    // finds them through sqlite_master.
                    TabName = MEMBER_TAB_HEAD + member.roomId;
                    // Tables missing from the snapshot are created inside the same transaction. IF
                    // NOT EXISTS keeps repeats harmless: if two members of a new room r9 both
                    // issue the create, the second one does nothing.
                    if (!memberTables.Contains(TabName))
                    {
                        Sql = CREATE_ROOMMEMBER_TABLE_SQL(TabName);
                        db.Ado.SqlQuery<int>(Sql);
                    }
                    Sql = INSERT_ROOMMEMBER_SQL(member);
                    db.Ado.SqlQuery<int>(Sql);
                }
                // true only when every member was written and the commit succeeded. Any exception
                // rolls back all rows and returns false.
                db.Ado.CommitTran();
                return true;
            }
            catch (System.Exception)
            {
                db.Ado.RollbackTran();
                return false;
            }
            finally
            {
                if (locked) System.Threading.Monitor.Exit(DBSetting.handle_lock);
            }
        }
        /// <summary>
        /// 修改成员角色
        /// </summary>
        internal int UpdateMemberRole(string roomId, string userId, int role)
        {
            // isMyself decides whether the current account's cached record is changed as well.
            bool isMyself = string.Equals(userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(roomId))
            {
                // The cache is changed before the database write, so it holds the new role even if
                // the write below fails.
                if (isMyself)
                {
                    if (mCacheMember.ContainsKey(roomId))
                    {
                        mCacheMember[roomId].role = role;
                    }
                }
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    try
                    {
                        var db = DBSetting.SQLiteDBContext_Handle;
                        // Updates only role on this user's rows in this room and returns how many
                        // rows changed, so 0 means no such row.
                        return db.Updateable<RoomMember>().UpdateColumns(it => new RoomMember() { role = role }).Where(m => m.userId == userId && m.roomId == roomId).AS(TabName).ExecuteCommand();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
            // 0 also comes back when the table could not be made or the update threw and was
            // logged.
            return 0;
        }
        /// <summary>
        /// 修改禁言状态
        /// </summary>
        internal void UpdateMemberTalkTime(string roomId, string userId, long talkTime)
        {
            // Follows the same pattern as UpdateMemberRole for the talkTime column, but the number
            // of changed rows is not returned.
            bool isMyself = string.Equals(userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(roomId))
            {
                if (isMyself)
                {
                    if (mCacheMember.ContainsKey(roomId))
                    {
                        mCacheMember[roomId].talkTime = talkTime;
                    }
                }
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    try
                    {
                        var db = DBSetting.SQLiteDBContext_Handle;
                        db.Updateable<RoomMember>().UpdateColumns(it => new RoomMember() { talkTime = talkTime }).Where(m => m.userId == userId && m.roomId == roomId).AS(TabName).ExecuteCommand();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
        }



        /// <summary>
        /// 修改群名片
        /// </summary>
        internal int UpdateNickname(string roomId, string userId, string nickName)
        {
            // Follows the same pattern as UpdateMemberRole for nickName and returns the number of
            // rows changed, or 0.
            bool isMyself = string.Equals(userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(roomId))
            {
                if (isMyself)
                {
                    if (mCacheMember.ContainsKey(roomId))
                    {
                        mCacheMember[roomId].nickName = nickName;
                    }
                }
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    try
                    {
                        var db = DBSetting.SQLiteDBContext_Handle;
                        return db
                            .Updateable<RoomMember>().AS(TabName).UpdateColumns(it => new RoomMember() { nickName = nickName }).Where(m => m.userId == userId && m.roomId == roomId).ExecuteCommand();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 修改备注
        /// </summary>
        internal int UpdateRemarkName(string roomId, string userId, string remarkName)
        {
            // Follows the same pattern as UpdateMemberRole for remarkName and returns the number
            // of rows changed, or 0.
            bool isMyself = string.Equals(userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(roomId))
            {
                if (isMyself)
                {
                    if (mCacheMember.ContainsKey(roomId))
                    {
                        mCacheMember[roomId].remarkName = remarkName;
                    }
                }
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    try
                    {
                        var db = DBSetting.SQLiteDBContext_Handle;
                        return db
                            .Updateable<RoomMember>().AS(TabName).UpdateColumns(it => new RoomMember() { remarkName = remarkName }).Where(m => m.userId == userId && m.roomId == roomId).ExecuteCommand();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 修改名片
        /// </summary>
        internal int UpdateCardname(string roomId, string userId, string cardName)
        {
            // Follows the same pattern as UpdateMemberRole for cardName and returns the number of
            // rows changed, or 0.
            bool isMyself = string.Equals(userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(roomId))
            {
                if (isMyself)
                {
                    if (mCacheMember.ContainsKey(roomId))
                    {
                        mCacheMember[roomId].cardName = cardName;
                    }
                }
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    try
                    {
                        var db = DBSetting.SQLiteDBContext_Handle;
                        return db
                            .Updateable<RoomMember>().AS(TabName).UpdateColumns(it => new RoomMember() { cardName = cardName }).Where(m => m.userId == userId && m.roomId == roomId).ExecuteCommand();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// 获取单个房间成员信息
        /// </summary>
        internal RoomMember GetRoomMemberById(string roomId, string userId)
        {
            bool isMyself = string.Equals(userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(roomId))
            {
                // 查询自己，有则返回
                if (isMyself)
                {
                    // A cached record is returned as the same object held in mCacheMember, so
                    // changes a caller makes to it show up in later lookups.
                    if (mCacheMember.ContainsKey(roomId))
                    {
                        return mCacheMember[roomId];
                    }
                }
                string TabName = MEMBER_TAB_HEAD + roomId;
                // First returns null when no row has this userId.
                RoomMember member = DBSetting.SQLiteDBContext.Queryable<RoomMember>().AS(TabName).First(m => m.userId == userId);
                // For the current account, a found row is cached and returned. A missing row
                // yields a placeholder with only roomId and userId set, which is not cached, so
                // the next call queries again. Other users get the row or null.
                if (isMyself)
                {
                    if (member != null)
                    {
                        if (isMyself && !mCacheMember.ContainsKey(roomId))
                        {
                            mCacheMember.Add(roomId, member);
                        }
                        return member;
                    }
                    else
                    {
                        //临时返回
                        return new RoomMember() { roomId = roomId, userId = userId };
                    }
                }
                else
                {
                    return member;
                }
            }
            // null when the room id is missing or its table cannot be made.
            return null;
        }

        internal RoomMember GetRoomMemberByNickName(string roomId, string nickname)
        {
            if (CreateMemberTab(roomId))
            {
                GetRommMemberListByHead(roomId);
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    // Returns the first row whose nickName equals nickname exactly, or null when
                    // none matches.
                    return DBSetting.SQLiteDBContext.Queryable<RoomMember>().AS(TabName).First(m => m.nickName == nickname);
                }
            }
            return null;
        }
        /// <summary>
        /// 指定房间，获取全部成员信息（不含角色4），按角色升序、加入时间降序
        /// </summary>
        internal List<RoomMember> GetRommMemberListByHead(string roomId)
        {
            if (CreateMemberTab(roomId))
            {
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    // Sorts by role ascending, then newest createTime first within a role. For
                    // example, rows (role 3, t=5), (role 1, t=2) and (role 3, t=9) come back as
                    // role 1, then role 3 t=9, then role 3 t=5.
                    return DBSetting.SQLiteDBContext.Queryable<RoomMember>().AS(TabName).Where(m => m.roomId == roomId).Where(m => m.role!= 4).OrderBy(it => it.role, OrderByType.Asc).OrderBy(it => it.createTime, OrderByType.Desc).ToList();
                }
            }
            // Returns null, not an empty list, when the table cannot be made, while an existing
            // but empty table gives an empty list.
            return null;
        }
        /// <summary>
        /// 指定房间，获取指定成员的拉黑记录
        /// </summary>
        internal List<RoomMember> GetRommMemberListByBlack(string roomId, string userid)
        {
            if (CreateMemberTab(roomId))
            {
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    // Keeps only this user's rows with Black equal to 1, so the list is empty when
                    // the user has no such row.
                    return DBSetting.SQLiteDBContext.Queryable<RoomMember>().AS(TabName).Where(m => m.roomId == roomId).Where(m => m.userId == userid).Where(m => m.Black == 1).OrderBy(it => it.role, OrderByType.Asc).OrderBy(it => it.createTime, OrderByType.Desc).ToList();
                }
            }
            return null;
        }
        /// <summary>
        /// 指定房间，获取角色大于2的成员数量
        /// </summary>
        internal int GetRommMemangentListByHead(string roomId)
        {
            if (CreateMemberTab(roomId))
            {
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    // Loads every row with role above 2 and returns the list's Count, so roles 1,
                    // 2, 3 and 4 give 2. Unlike GetRommMemberscountByHead, role 4 is counted here.
                    return DBSetting.SQLiteDBContext.Queryable<RoomMember>().AS(TabName).Where(m => m.roomId == roomId).Where(m => m.role > 2).OrderBy(it => it.role, OrderByType.Asc).OrderBy(it => it.createTime, OrderByType.Desc).ToList().Count;
                }
            }
            return 0;
        }
        /// <summary>
        /// 指定房间，获取成员数量（不含角色4）
        /// </summary>
        internal int GetRommMemberscountByHead(string roomId)
        {
            if (CreateMemberTab(roomId))
            {
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    // Counts rows whose role is not 4, and the ordering does not change the
                    // result. GetCountByRoomId, by contrast, counts every row including role 4.
                    return DBSetting.SQLiteDBContext.Queryable<RoomMember>().AS(TabName).Where(m => m.roomId == roomId).Where(m => m.role != 4).OrderBy(it => it.role, OrderByType.Asc).OrderBy(it => it.createTime, OrderByType.Desc).ToList().Count;
                }
            }
            return 0;
        }
        /// <summary>
        /// 获取群成员角色
        /// </summary>
        public int GetMemberRole(string roomId, string userId)
        {
            // Goes through GetRoomMemberById, so the current account's role may come from
            // mCacheMember, and 0 means no member was found. For the current account with no
            // stored row, the placeholder's role is returned instead of 0.
            RoomMember member = GetRoomMemberById(roomId, userId);
            if (member != null)
            {
                return member.role;
            }
            return 0;
        }
        /// <summary>
        /// 获取群成员公告已读状态
        /// </summary>
        public int GetMemberReadNotice(string roomId, string userId)
        {
            // Uses the same lookup as GetMemberRole and returns readNotice instead.
            RoomMember member = GetRoomMemberById(roomId, userId);
            if (member != null)
            {
                return member.readNotice;
            }
            return 0;
        }
        /// <summary>
        /// 指定房间，获取群成员人数
        /// </summary>
        internal int GetCountByRoomId(string roomId)
        {
            if (CreateMemberTab(roomId))
            {
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    // Counts in SQL without loading rows, and includes every row of the room
                    // whatever its role.
                    int memberCount = DBSetting.SQLiteDBContext
                       .Queryable<RoomMember>().AS(TabName).Where(m => m.roomId == roomId).Count();
                    return memberCount;
                }
            }
            return 0;
        }
        /// <summary>
        /// 全局搜索
        /// </summary>
        internal List<RoomMember> GetMemberBySearchName(string roomId, string search)
        {
            if (CreateMemberTab(roomId))
            {
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    // Contains becomes a substring match on nickName, cardName or remarkName. Role
                    // 4 is left out, and ToPageList(1, 4) returns at most the first four matches.
                    return DBSetting.SQLiteDBContext.Queryable<RoomMember>().AS(TabName).Where(m => m.roomId == roomId).Where(m => m.nickName.Contains(search) || m.cardName.Contains(search) || m.remarkName.Contains(search)).Where(m => m.role != 4).ToPageList(1, 4);
                }
            }
            return null;
        }

        internal List<Friend> RecentSearchName(List<Friend> friends, string search)
        {
            // Returns null when there are no friends, and an empty list when no group has a
            // matching member.
            if (UIUtils.IsNull(friends))
            {
                return null;
            }
            List<Friend> Resultfriends = new List<Friend>();
            foreach (Friend friend in friends)
            {
                // Only group entries that have a room id are searched, and all other entries are
                // skipped.
                if (friend.IsGroup == 1 && !UIUtils.IsNull(friend.RoomId))
                {
                    List<RoomMember> memberlist = GetMemberBySearchName(friend.RoomId, search);
                    if (!UIUtils.IsNull(memberlist))
                    {
                        // The input Friend objects are changed in place. Content gets the matched
                        // names, IsSendRecipt is set to the seekGroupMember marker, and the same
                        // object is added to the result.
                        friend.Content = HitKeyDes(memberlist, search);
                        friend.IsSendRecipt = (int)IMConst.GroupOfInformationType.seekGroupMember;
                        Resultfriends.Add(friend);
                    }
                }
            }
            return Resultfriends;
        }


        /// <summary>
        /// 拼接包含搜索关键字的名称
        /// </summary>
        /// <param name="member"></param>
        /// <param name="SearchKey"></param>
        /// <returns></returns>
        private string HitKeyDes(List<RoomMember> member, string SearchKey)
        {
            // Matching is case-insensitive under the current culture. One member can add up to
            // three names, and a name appears twice if it matches in two fields.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("包含:");
            foreach (RoomMember item in member)
            {
                if (!UIUtils.IsNull(item.nickName))
                {
                    if (item.nickName.IndexOf(SearchKey, StringComparison.CurrentCultureIgnoreCase) != -1)
                    {
                        sb.Append(item.nickName); sb.Append(",");
                    }

                }
                if (!UIUtils.IsNull(item.cardName))
                {
                    if (item.cardName.IndexOf(SearchKey, StringComparison.CurrentCultureIgnoreCase) != -1)
                    {
                        sb.Append(item.cardName); sb.Append(",");
                    }
                }
                if (!UIUtils.IsNull(item.remarkName))
                {
                    if (item.remarkName.IndexOf(SearchKey, StringComparison.CurrentCultureIgnoreCase) != -1)
                    {
                        sb.Append(item.remarkName); sb.Append(",");
                    }
                }
            }
            // The prefix "包含:" is three characters, so a longer builder holds at least one name
            // plus a trailing comma, which is removed. For example, names "abc" and "xabc" with
            // search "ab" give "包含:abc,xabc", and no match gives an empty string.
            if (sb.Length > 3)
            {
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            else
            {
                return "";
            }
        }

        internal int DeleteMemberById(string roomId, string userId)
        {
            bool isMyself = string.Equals(userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(roomId))
            {
                // The current account's cache entry for the room is dropped before its rows are
                // deleted.
                if (isMyself)
                {
                    if (mCacheMember.ContainsKey(roomId))
                    {
                        mCacheMember.Remove(roomId);
                    }
                }
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    try
                    {
                        var db = DBSetting.SQLiteDBContext_Handle;
                        // Deletes by userId alone within this room's table and returns the number
                        // of rows removed: 0 when there were none or an exception was logged.
                        return db.Deleteable<RoomMember>().Where(m => m.userId == userId).AS(TabName).ExecuteCommand();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 修改隐藏聊天开关
        /// </summary>
        internal int UpdateMemberHideTalk(string roomId, string userId, int hidetalk)
        {
            // Follows the same pattern as UpdateMemberRole for hideChatSwitch and returns the
            // number of rows changed, or 0.
            bool isMyself = string.Equals(userId, Applicate.MyAccount.userId);
            if (CreateMemberTab(roomId))
            {
                if (isMyself)
                {
                    if (mCacheMember.ContainsKey(roomId))
                    {
                        mCacheMember[roomId].hideChatSwitch = hidetalk;
                    }
                }
                string TabName = MEMBER_TAB_HEAD + roomId;
                {
                    try
                    {
                        var db = DBSetting.SQLiteDBContext_Handle;
                        return db
                            .Updateable<RoomMember>().UpdateColumns(it => new RoomMember() { hideChatSwitch = hidetalk }).Where(m => m.userId == userId && m.roomId == roomId).AS(TabName).ExecuteCommand();
                    }
                    catch (Exception ex)
                    {
                        LogUtils.Error(ex.Message);
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Decode member
        /// </summary>
        /// <param name="member">member json</param>
        /// <param name="roomId">room id</param>
        /// <param name="isSaveDb">is save to db</param>
        /// <returns></returns>
        public RoomMember DecodeMember(string member, string roomId, bool isSaveDb = false)
        {
            if (!UIUtils.IsNull(member))
            {
                // Deserializes one member, and the roomId parameter overrides any room id in the
                // JSON.
                RoomMember rm = Newtonsoft.Json.JsonConvert.DeserializeObject<RoomMember>(member);
                rm.roomId = roomId;
                // A nickname equal to the current account's nickname is stored as empty.
                if (string.Equals(rm.nickName, Applicate.MyAccount.nickname))
                {
                    rm.nickName = "";
                }
                if (isSaveDb)
                {
                    // Saving uses the single-argument InsertOrUpdate, so an existing row only has
                    // its role updated.
                    InsertOrUpdate(rm);
                }
                return rm;
            }
            // null when the JSON string is missing.
            return null;
        }
        /// <summary>
        /// Decode member
        /// </summary>
        /// <param name="members">members json</param>
        /// <param name="roomId">room id</param>
        /// <param name="isInsertDB">is save to db</param>
        /// <returns></returns>
        internal List<RoomMember> DecodeMemberToList(string members, string roomId, bool isInsertDB = false)
        {
            if (!UIUtils.IsNull(members))
            {
                List<RoomMember> list = new List<RoomMember>();
                // Every member gets the given roomId, which also makes InserOrUpdte_Range write
                // them all into that room's table. Unlike DecodeMember, nicknames are kept as
                // received.
                List<RoomMember> rms = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RoomMember>>(members);
                foreach (var rm in rms)
                {
                    rm.roomId = roomId;
                    list.Add(rm);
                }
                if (isInsertDB)
                {
                    InserOrUpdte_Range(list, roomId);
                }
                return list;
            }
            return null;
        }
        #region MyRegion

        private static string CREATE_ROOMMEMBER_TABLE_SQL(string tableName)
        {
            // Makes userId the primary key. Inside the quoted identifier each double quote is
            // doubled, so the name Member_a"b becomes "Member_a""b".
            string createSql = string.Format("CREATE TABLE IF NOT EXISTS "
                      + "\"{0}\" (userId VARCHAR PRIMARY KEY,roomId VARCHAR not null,nickName VARCHAR,remarkName VARCHAR,cardName VARCHAR,role INTEGER,talkTime INTEGER,createTime INTEGER,Black INTEGER,hiding INTEGER,readNotice INTEGER,hideChatSwitch INTEGER)",
                      tableName.Replace("\"", "\"\""));

            return createSql;
        }

        private string INSERT_ROOMMEMBER_SQL(RoomMember member)
        {
            // Builds one INSERT OR REPLACE for the member's own room table, passing strings
            // through ToDbString and writing numbers as plain values. readNotice and
            // hideChatSwitch are not in the column list, and because REPLACE removes a conflicting
            // row before inserting, their earlier values are not kept.
            string sql = string.Format("INSERT OR REPLACE INTO \"{0}\" "
                   + "(userId,roomId,nickName,remarkName,cardName,role,talkTime,createTime,Black,hiding) VALUES "
                   + "({1},{2},{3},{4},{5},{6},{7},{8},{9},{10})",
                   (MEMBER_TAB_HEAD + member.roomId).Replace("\"", "\"\""),
                   ToDbString(member.userId),
                   ToDbString(member.roomId),
                   ToDbString(member.nickName),
                   ToDbString(member.remarkName),
                   ToDbString(member.cardName),
                   member.role,
                   member.talkTime,
                   member.createTime,
                   member.Black,
                   member.hiding);
            return sql;
        }

        #endregion

        /// <summary>
        /// 字符串字段拼接字段
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="obj">String.</param>
        private object ToDbString(string obj)
        {
            // Null or empty strings become the bare SQL NULL, so an empty name is stored as NULL.
            if (string.IsNullOrEmpty(obj))
            {
                return "NULL";
            }
            // Other values are single-quoted with any inner quotes doubled, so it's becomes
            // 'it''s'.
            return string.Format("'{0}'", obj.Replace("'", "''"));
        }
        /// <summary>
        /// 保存新成员
        /// </summary>
        internal void SaveNewMember(string roomId, string toUserId, string nickname, int role)
        {
            RoomMember member = new RoomMember();
            member.nickName = nickname;
            // Role 1 is kept only when it is requested for the current account itself, and every
            // other case stores 3. For example, role 1 for another user is saved as 3.
            member.role = role == 1 && toUserId == Applicate.MyAccount.userId ? 1 : 3;
            member.roomId = roomId;
            member.userId = toUserId;
            if (!CreateMemberTab(member.roomId))
            {
                return;
            }
            string TABNAME = MEMBER_TAB_HEAD + member.roomId;
            try
            {
                // Runs as an INSERT OR REPLACE outside any transaction, and a failure is only
                // logged.
                var sql = INSERT_ROOMMEMBER_SQL(member);
                DBSetting.SQLiteDBContext.Ado.ExecuteCommand(sql);
            }
            catch (Exception ex)
            {
                LogUtils.Error(ex.Message);
            }
        }
    }
}
