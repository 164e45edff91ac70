/*
 * Stores chat messages in SQLite through SqlSugar, one table per conversation, each named
 * MessageObject.Prefex plus a user or room id. The single shared instance keeps mCreateTable, a
 * cache of table names already known to exist, so repeated calls can skip the sqlite_master
 * lookup. Read methods first call IsTableExists and return null or an empty list when the table is
 * absent. Write methods call CreatMessageTable, which creates the table on demand. Methods that
 * read DBSetting.SQLiteDBContext_Handle exit DBSetting.handle_lock in a finally block, and most
 * queries hide rows whose deleteTime has passed and sort newest first by timeSend.
 */
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WinFrmTalk.Model.dao
{
    public class MessageObjectDao
    {
        /// <summary>
        /// The one shared DAO. It is built once in the static constructor, so every caller shares
        /// the same mCreateTable cache.
        /// </summary>
        private static readonly MessageObjectDao instance;

        static MessageObjectDao()
        {
            instance = new MessageObjectDao();
        }

        /// <summary>
        /// Names of message tables known to exist in the database. CreatMessageTable and
        /// ExistRoomMemberTable add to it. DeleteMessageTable and both ClearMessageTables overloads
        /// remove from it, so the next CreatMessageTable call checks sqlite_master again.
        /// </summary>
        private HashSet<String> mCreateTable = new HashSet<string>();

        private MessageObjectDao()
        {

        }


        public static MessageObjectDao Instance
        {
            get
            {
                return instance;
            }
        }


        /// <summary>
        /// Lists every table whose name contains Prefex anywhere, since the match is a substring
        /// and not a prefix, and records each name in the cache. Any exception yields null instead
        /// of an empty list, so callers must test for null.
        /// </summary>
        public List<string> ExistRoomMemberTable()
        {
            SqlSugarClient db = DBSetting.SQLiteDBContext;
            try
            {
                List<string> tables = new List<string>();
                var list = db.Queryable<sqlite_master>().Where(s => SqlFunc.Contains(s.Name, MessageObject.Prefex) && SqlFunc.Equals(s.Type, "table")).ToList();

                foreach (var value in list)
                {
                    tables.Add(value.Name);

                    if (!mCreateTable.Contains(value.Name))
                    {
                        mCreateTable.Add(value.Name);
                    }
                }

                return tables;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true when the table exists or was just created, and false for the two refused
        /// literal names or on any error. The early returns happen before SQLiteDBContext_Handle is
        /// read, so they never reach the Monitor.Exit in finally; keep that pairing if the order
        /// changes.
        /// </summary>
        public bool CreatMessageTable(string tableName)
        {
            if ("msg_Null".Equals(tableName))
            {
                return false;
            }
            if ("msg_".Equals(tableName))
            {
                return false;
            }

            // A cache hit skips both the sqlite_master query and the handle lock.
            if (mCreateTable.Contains(tableName))
            {
                return true;
            }

            SqlSugarClient dbClient = DBSetting.SQLiteDBContext_Handle;

            // MappingTables redirects the MessageObject entity to tableName, so InitTables below
            // creates the table under that name. Clearing first drops any mapping left on the
            // shared client by an earlier call.
            dbClient.MappingTables.Clear();
            dbClient.MappingTables.Add("MessageObject", tableName);
            try
            {
                // Checks sqlite_master before creating. InitTables runs only when no table of that
                // exact name exists, with string columns defaulting to length 100.
                var creat = dbClient.Queryable<sqlite_master>().Where(s => SqlFunc.Equals(s.Name, tableName) && SqlFunc.Equals(s.Type, "table")).Count();
                if (creat < 1)
                {
                    dbClient.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(MessageObject));
                }
                // The name is cached whether the table was found or created, so later calls return
                // at the cache check.
                mCreateTable.Add(tableName);
                return true;
            }
            catch (Exception ex)

            {
                return false;
            }
            finally
            {
                // Runs on success and on failure alike, and is reached only after
                // SQLiteDBContext_Handle has been read at the top of this method.
                System.Threading.Monitor.Exit(DBSetting.handle_lock);
            }
        }

        /// <summary>
        /// Read-only existence check with the same refused names and cache shortcut as
        /// CreatMessageTable. A positive answer from sqlite_master is not added to the cache, so
        /// uncached tables are queried again on each call.
        /// </summary>
        public bool IsTableExists(string tableName)
        {
            if ("msg_Null".Equals(tableName))
            {
                return false;
            }
            if ("msg_".Equals(tableName))
            {
                return false;
            }

            if (mCreateTable.Contains(tableName))
            {
                return true;
            }

            SqlSugarClient dbClient = DBSetting.SQLiteDBContext_Handle;
            try
            {
                var creat = dbClient.Queryable<sqlite_master>().Where(s => SqlFunc.Equals(s.Name, tableName) && SqlFunc.Equals(s.Type, "table")).Count();
                if (creat > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                // Releases DBSetting.handle_lock, which this method reaches only after reading
                // SQLiteDBContext_Handle.
                System.Threading.Monitor.Exit(DBSetting.handle_lock);
            }
        }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        /// <param name="content"></param>
        /// <param name="friendUserId"></param>
        /// <returns></returns>
        public List<MessageObject> GetTextContentList(string content, string friendUserId)
        {
            // Returns at most the 10 newest Text messages in this chat that contain content and
            // have isReadDel 0, or null when the chat has no table.
            string tableName = MessageObject.Prefex + friendUserId;
            if (IsTableExists(tableName))
            {
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>()
                    .AS(tableName)
                    .Where(m => m.type == kWCMessageType.Text)
                    .Where(m => m.content.Contains(content))
                    .Where(m => m.isReadDel == 0)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToPageList(1, 10);
            }
            return null;
        }

        /// <summary>
        /// Maps each friend to the number of matching Text messages in that friend's table. Friends
        /// whose count is zero are left out. Any error rolls back the transaction and is rethrown.
        /// </summary>
        public Dictionary<Friend, int> GetTextContentDic_Ado(List<Friend> fds, string content)
        {
            Dictionary<Friend, int> result = new Dictionary<Friend, int>();

            SqlSugarClient db = DBSetting.SQLiteDBContext;
            try
            {
                //找到对应的聊天记录哪些对象
                List<Friend> findFds = new List<Friend>();

                // Narrows the friends to those whose table already exists, so the raw SQL below
                // never targets a missing table. As a side effect this also fills the table cache.
                var exTableds = ExistRoomMemberTable();
                string tableName = string.Empty;
                foreach (Friend fd in fds)
                {
                    tableName = MessageObject.Prefex + fd.UserId;
                    if (exTableds.Contains(tableName))
                    {
                        findFds.Add(fd);
                    }
                }

                // All the count queries run inside one ReadCommitted transaction on the same
                // client and are committed together at the end.
                db.Ado.BeginTran(System.Data.IsolationLevel.ReadCommitted);
                foreach (Friend fd in findFds)
                {
                    tableName = MessageObject.Prefex + fd.UserId;
                    // The table name cannot be bound as a parameter, so it is spliced in through
                    // QuoteIdentifier. The search text is bound as @content. For content "hi" the
                    // pattern becomes "%hi%", which matches any content holding "hi". The type
                    // column is compared with the text '1'.
                    string sql = string.Format("select count(messageId) from {0} where type ='1' and content like @content and isReadDel = 0 ",
                        QuoteIdentifier(tableName));
                    int resultCount = db.Ado.SqlQuery<int>(
                        sql, new SugarParameter("@content", "%" + content + "%")).Single();
                    if (resultCount > 0)
                    {
                        result.Add(fd, resultCount);
                    }
                }
                db.Ado.CommitTran();
            }
            catch (Exception ex)
            {
                db.Ado.RollbackTran();
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 获取聊天记录列表
        /// </summary>
        /// <param name="userId">对方id</param>
        /// <param name="max_time">最大时间</param>
        /// <param name="PageSize">每次读取数量</param>
        /// <returns></returns>
        internal List<MessageObject> GetMessageRecords(string userId, double max_time, int PageSize = 30)
        {
            // Pages newest-first through one chat. With max_time 0 it returns the newest PageSize
            // rows. Otherwise it returns only rows sent strictly before max_time, so the caller
            // passes the oldest timeSend it has already shown to load the next older page.
            string tableName = MessageObject.Prefex + userId;
            //有数据表才能 继续获取
            if (IsTableExists(tableName))
            {
                // The expiry filter keeps rows with deleteTime 0 or below (no expiry) or
                // deleteTime still ahead of now. With curr = 1000.5, rows with deleteTime 0 or
                // 1200 stay, and a row with deleteTime 900 is hidden. Read receipts, None-type
                // rows and room live start/stop notices are also excluded.
                double curr = TimeUtils.CurrentTimeDouble();
                if (max_time == 0)
                {
                    return DBSetting.SQLiteDBContext.Queryable<MessageObject>()
                        .AS(tableName)
                        .Where(it => it.deleteTime > curr || it.deleteTime <= 0)
                        .Where(it => it.type != kWCMessageType.IsRead)
                        .Where(it => it.type != kWCMessageType.kWCMessageTypeNone)
                        .Where(it => it.type != kWCMessageType.RoomLiveForceStop)
                        .Where(it => it.type != kWCMessageType.RoomLiveStart)
                        .Where(it => it.type != kWCMessageType.RoomLiveStop)
                        .OrderBy(it => it.timeSend, OrderByType.Desc)
                        .ToPageList(1, PageSize);
                }
                else
                {
                    return DBSetting.SQLiteDBContext.Queryable<MessageObject>()
                        .AS(tableName)
                        .Where(it => it.timeSend < max_time)
                        .Where(it => it.deleteTime > curr || it.deleteTime <= 0)
                        .Where(it => it.type != kWCMessageType.IsRead)
                        .Where(it => it.type != kWCMessageType.kWCMessageTypeNone)
                        .Where(it => it.type != kWCMessageType.RoomLiveForceStop)
                        .Where(it => it.type != kWCMessageType.RoomLiveStart)
                        .Where(it => it.type != kWCMessageType.RoomLiveStop)
                        .OrderBy(it => it.timeSend, OrderByType.Desc)
                        .ToPageList(1, PageSize);
                }
            }
            return null;
        }

        /// <summary>
        /// 批量更新某些红包为已读
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="redids"></param>
        internal void BatchUpdateIsUpload(string userId, string redids)
        {
            // Marks RedPacket rows as isUpload 1 and isRead 1. redids is one string, and a row
            // matches when its objectId occurs inside that string. The table is created first if
            // needed, and errors are ignored.
            string tableName = MessageObject.Prefex + userId;
            if (CreatMessageTable(tableName) && !UIUtils.IsNull(redids))
            {
                try
                {
                    DBSetting.SQLiteDBContext.Updateable<MessageObject>().UpdateColumns(it =>
                    new MessageObject() { isUpload = 1, isRead = 1 }).Where(m => redids.Contains(m.objectId) && m.type == kWCMessageType.RedPacket).AS(tableName).ExecuteCommand();
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// 获取发送时间晚于 cTime 且带序列号的消息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="cTime"></param>
        /// <returns></returns>
        internal MessageObject GetFristSeqMessage(string userId, double cTime)
        {
            // Among messages with seqNo above 0 sent strictly after cTime, returns the one with
            // the latest timeSend. Returns null when none match, when the table is missing or when
            // the query throws.
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                try
                {
                    return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                        .Where(it => it.seqNo > 0)
                        .Where(it => it.timeSend > cTime)
                        .OrderBy(it => it.timeSend, OrderByType.Desc)
                        .First();
                }
                catch (Exception ex)
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns up to PageSize rows sent strictly before time and whose seqNo is at least seqNo,
        /// newest first, hiding read receipts and expired rows. Here the expiry is compared against
        /// whole-second current time.
        /// </summary>
        public List<MessageObject> GetMessageRecordsBySeq(string userId, double time, long seqNo, int PageSize = 30)
        {
            string tableName = MessageObject.Prefex + userId;

            if (IsTableExists(tableName))
            {
                int curr = TimeUtils.CurrentIntTime();
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>()
                    .AS(tableName)
                    .Where(it => it.type != kWCMessageType.IsRead)
                    .Where(it => it.timeSend < time)
                    .Where(it => it.seqNo >= seqNo)
                    .Where(it => it.deleteTime > curr || it.deleteTime <= 0)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToPageList(1, PageSize);
            }
            return null;
        }

        /// <summary>
        /// 获取聊天记录
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<MessageObject> GetHistoryMessagesAll(string userId, int pagerIndex)
        {
            // Returns page pagerIndex of 20 rows for the history view, newest first. Page
            // numbering follows ToPageList, and the other calls here use 1 for the first page.
            // Besides the listed control and notice types, it keeps only rows with isReadDel 0
            // that have not expired.
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                int currt = TimeUtils.CurrentIntTime();
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>()
                    .AS(tableName)
                    .Where(it => it.type != kWCMessageType.IsRead)
                    .Where(it => it.type != kWCMessageType.Withdraw)
                    .Where(it => it.type != kWCMessageType.Remind)
                    .Where(it => it.type != kWCMessageType.AudioChatAsk)
                    .Where(it => it.type != kWCMessageType.kWCMessageTypeNone)
                    .Where(it => it.type != kWCMessageType.Visitors_Request_Assess)
                    .Where(it => it.type != kWCMessageType.Visitors_menu)
                    .Where(it => it.type != kWCMessageType.Device_SYNC_FRIEND)
                    .Where(it => it.type != kWCMessageType.Device_SYNC_GROUP)
                    .Where(it => it.type != kWCMessageType.Device_SYNC_OTHER)
                    .Where(it => it.type != kWCMessageType.RoomLiveStart)
                    .Where(it => it.type != kWCMessageType.RoomLiveStop)
                    .Where(it => it.type != kWCMessageType.RoomLiveForceStop)
                    .Where(it => it.type != kWCMessageType.RoomIsVerify)
                    .Where(it => it.type != kWCMessageType.RoomAllowOpenLive)
                    .Where(it => it.type != kWCMessageType.RoomFileDelete)
                    .Where(it => it.type != kWCMessageType.RoomNewOverDate)
                    .Where(it => it.isReadDel != 1)
                    .Where(it => it.deleteTime > currt || it.deleteTime <= 0)
                    .Where(it => it.isReadDel == 0)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToPageList(pagerIndex, 20);
            }
            return null;
        }

        /// <summary>
        /// Finds File, Voice, Image and Video messages whose deleteTime is set (above 0) and
        /// earlier than current, meaning already expired. Returns null when the chat has no table.
        /// </summary>
        internal List<MessageObject> GetTimeOutMessage(string userId, long current)
        {
            string tableName = MessageObject.Prefex + userId;
            if (this.IsTableExists(tableName))
            {
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>()
                    .AS(tableName)
                    .Where(it => it.deleteTime < current && it.deleteTime > 0)
                    .Where(it => it.type == kWCMessageType.File || it.type == kWCMessageType.Voice || it.type == kWCMessageType.Image || it.type == kWCMessageType.Video)
                    .ToList();
            }
            return null;
        }

        /// <summary>
        /// Inserts all messages into one chat's table inside a single transaction: either every
        /// insert is committed and true is returned, or the transaction is rolled back and false is
        /// returned. Null or empty input returns false before any table is created.
        /// </summary>
        internal bool InsertDataRange(List<MessageObject> datas, string userId)
        {
            if (UIUtils.IsNull(datas) || UIUtils.IsNull(userId))
            {
                return false;
            }

            string tableName = MessageObject.Prefex + userId;
            if (CreatMessageTable(tableName))
            {
                // The using block disposes the client obtained from SQLiteDBContext when the
                // method leaves it.
                using (SqlSugarClient db = DBSetting.SQLiteDBContext)
                {
                    try
                    {
                        db.Ado.BeginTran();
                        string str = string.Empty;
                        foreach (MessageObject messageObject in datas)
                        {
                            // Starts as an empty array; INSERT_MESSAGE_SQL replaces it through ref
                            // with the parameters for this message.
                            SqlSugar.SugarParameter[] para = { };
                            str = INSERT_MESSAGE_SQL(messageObject, tableName, ref para);
                            db.Ado.ExecuteCommand(str, para);
                        }

                        db.Ado.CommitTran();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        db.Ado.RollbackTran();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 根据 图片/视频 类型，获取聊条记录/HistoryMessages_Pic
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="type"></param>
        /// <param name="pagerIndex"></param>
        /// <returns></returns>
        public List<MessageObject> GetHistoryMessagesByType(string userId, kWCMessageType type, int pagerIndex)
        {
            // Returns page pagerIndex of 30 rows of the given type with isReadDel 0 that have not
            // expired, newest first.
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                int currt = TimeUtils.CurrentIntTime();
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                    .Where(it => it.type == type)
                    .Where(it => it.isReadDel == 0)
                    .Where(it => it.deleteTime > currt || it.deleteTime <= 0)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToPageList(pagerIndex, 30);
            }
            return null;
        }

        /// <summary>
        /// Same filter as the paged overload, but returns every matching row.
        /// </summary>
        public List<MessageObject> GetHistoryMessagesByType(string userId, kWCMessageType type)
        {
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                int currt = TimeUtils.CurrentIntTime();
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                    .Where(it => it.type == type)
                    .Where(it => it.isReadDel == 0)
                    .Where(it => it.deleteTime > currt || it.deleteTime <= 0)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToList();
            }
            return null;
        }

        /// <summary>
        /// kWCMessageType.Text / 消息记录
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="content"></param>
        /// <param name="pageNum"></param>
        /// <returns></returns>
        internal List<MessageObject> GetHistoryListByContent(string userId, string content, int pageNum)
        {
            // Text messages containing content, 30 per page, newest first. Unlike most readers
            // here it returns an empty list, never null, when the table is missing or the query
            // yields null.
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                int currt = TimeUtils.CurrentIntTime();
                var list = DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                    .Where(it => it.type == kWCMessageType.Text)
                    .Where(it => it.content.Contains(content))
                    .Where(it => it.isReadDel == 0)
                    .Where(it => it.deleteTime > currt || it.deleteTime <= 0)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToPageList(pageNum, 30);
                return (list == null) ? new List<MessageObject>() : list;
            }
            return new List<MessageObject>();
        }

        /// <summary>
        /// 根据 kWCMessageType.File 获取文件列表
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="type"></param>
        /// <param name="content"></param>
        /// <param name="pageNum"></param>
        /// <returns></returns>
        internal List<MessageObject> GetHistoryListByFileName(string userId, kWCMessageType type, string content, int pageNum)
        {
            // Like GetHistoryListByContent, but matches content against fileName and uses the
            // caller's type. It also never returns null.
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                int currt = TimeUtils.CurrentIntTime();
                var list = DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                   .Where(it => it.type == type)
                   .Where(it => it.fileName.Contains(content))
                   .Where(it => it.isReadDel == 0)
                   .Where(it => it.deleteTime > currt || it.deleteTime <= 0)
                   .OrderBy(it => it.timeSend, OrderByType.Desc)
                   .ToPageList(pageNum, 30);
                return (list == null) ? new List<MessageObject>() : list;
            }
            return new List<MessageObject>();
        }

        /// <summary>
        /// Returns the newest message that is not a read receipt, regardless of expiry or
        /// isReadDel.
        /// </summary>
        public MessageObject GetLastMessage(string userId)
        {
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                    .Where(it => it.type != kWCMessageType.IsRead)
                    .OrderBy(m => m.timeSend, OrderByType.Desc)
                    .First();
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetLastMessage that sorts ascending, so it returns the oldest message that is
        /// not a read receipt.
        /// </summary>
        public MessageObject GetFristMessage(string userId)
        {
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                    .Where(it => it.type != kWCMessageType.IsRead)
                    .OrderBy(m => m.timeSend, OrderByType.Asc)
                    .First();
            }
            return null;
        }

        /// <summary>
        /// 获取 导出聊天记录 /
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns> 
        internal List<MessageObject> GetExportMessageList(string userId)
        {
            // Returns every message for export, newest first, without paging and without the
            // expiry filter. It leaves out read receipts, withdrawn messages and rows with
            // isReadDel 1.
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                    .Where(it => it.type != kWCMessageType.IsRead)
                    .Where(it => it.type != kWCMessageType.Withdraw)
                    .Where(it => it.isReadDel != 1)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToList();
            return null;
        }

        /// <summary>
        /// Returns all Image, File, Voice and Video rows in the chat, newest first, including
        /// expired ones.
        /// </summary>
        internal List<MessageObject> GetResourceMessageList(string userId)
        {
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>()
                    .AS(tableName)
                    .Where(it => it.type == kWCMessageType.Image || it.type == kWCMessageType.File || it.type == kWCMessageType.Voice || it.type == kWCMessageType.Video)
                    .OrderBy(it => it.timeSend, SqlSugar.OrderByType.Desc)
                    .ToList();
            }

            return null;
        }

        /// <summary>
        /// True when the group table holds at least one read receipt sent by fromUserid.
        /// </summary>
        public bool GetReadMessageByFrom(string groupId, string fromUserid)
        {
            string tableName = MessageObject.Prefex + groupId;
            if (IsTableExists(tableName))
            {
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                       .Where(it => it.type == kWCMessageType.IsRead)
                       .Where(it => it.fromUserId == fromUserid)
                       .First() != null;
            }
            return false;
        }

        /// <summary>
        /// Deletes every row of the chat's table and returns the number removed. The table itself
        /// stays. Its name is dropped from the cache first, so a later CreatMessageTable checks
        /// sqlite_master again. Errors are logged and yield 0.
        /// </summary>
        public int DeleteMessageTable(string userId)
        {
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                if (mCreateTable.Contains(tableName))
                {
                    mCreateTable.Remove(tableName);
                }

                try
                {
                    return DBSetting.SQLiteDBContext_Handle.Deleteable<MessageObject>().AS(tableName).ExecuteCommand();
                }
                catch (Exception ex)
                {
                    LogUtils.Error(ex.Message);
                }
                finally
                {
                    // Same release pattern as in IsTableExists: it runs only after
                    // SQLiteDBContext_Handle has been read in this method.
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
            return 0;
        }
        /// <summary>
        /// Deletes rows sent strictly after time. A row sent exactly at time is kept. Returns the
        /// number deleted, or 0 on a missing table or error.
        /// </summary>
        public int DeleteMessageByTimeAfter(string userId, double time)
        {
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                try
                {
                    return DBSetting.SQLiteDBContext_Handle.Deleteable<MessageObject>().AS(tableName).Where(m => m.timeSend > time).ExecuteCommand();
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
            return 0;
        }

        /// <summary>
        /// In a room's table, deletes every message whose fromUserId equals toUserid and returns
        /// the count.
        /// </summary>
        public int DeleteMessageByUserId(string roomJid, string toUserid)
        {
            string tableName = MessageObject.Prefex + roomJid;
            if (IsTableExists(tableName))
            {
                try
                {
                    return DBSetting.SQLiteDBContext_Handle.Deleteable<MessageObject>().AS(tableName).Where(m => m.fromUserId == toUserid).ExecuteCommand();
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
            return 0;
        }

        /// <summary>
        /// Deletes rows sent strictly before time, the counterpart of DeleteMessageByTimeAfter. A
        /// row sent exactly at time is kept.
        /// </summary>
        public int DeleteMessageByTimeBefore(string userId, double time)
        {
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                try
                {
                    return DBSetting.SQLiteDBContext_Handle.Deleteable<MessageObject>().AS(tableName).Where(m => m.timeSend < time).ExecuteCommand();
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
            return 0;
        }

        /// <summary>Deletes the message messageId of the chat userId (a deleted or burnt message).</summary>
        public int DeleteMessage(string userId, string messageId)
        {
            // Returns the number of rows removed, which is 0 when no row has that messageId, when
            // the table is missing, or on a logged error.
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                try
                {
                    return DBSetting.SQLiteDBContext_Handle.Deleteable<MessageObject>().AS(tableName).Where(m => m.messageId == messageId).ExecuteCommand();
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
            return 0;
        }

        /// <summary>
        /// 组装 入库语句
        /// </summary>
        /// <param name="message"></param>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public string INSERT_MESSAGE_SQL(MessageObject message, string tabName, ref SugarParameter[] para)
        {
            // INSERT OR IGNORE makes SQLite skip, instead of fail, a row that breaks a uniqueness
            // constraint, and the command then reports 0 rows. The 31 column names and the 31
            // parameters below must stay in step, so a new column needs a matching @name on both
            // lists.
            string sql = "INSERT OR IGNORE INTO " + QuoteIdentifier(tabName) + " "
                      + "(messageId,type,timeSend,fromUserId,fromUserName,toUserId,toUserName,isGroup,isRead,isSend,content,signature,fileName,location_y,location_x,isUpload,isDownload,timeLen,fileSize,objectId,readPersons,FromId,ToId,deleteTime,isReadDel,BubbleWidth,BubbleHeight,IsDecryptFail,SenderName,seqNo,TranslateResult)"
                      + " VALUES (@messageId,@type,@timeSend,@fromUserId,@fromUserName,@toUserId,@toUserName,@isGroup,@isRead,@isSend,@content,@signature,@fileName,@location_y,@location_x,@isUpload,@isDownload,@timeLen,@fileSize,@objectId,@readPersons,@FromId,@ToId,@deleteTime,@isReadDel,@BubbleWidth,@BubbleHeight,@IsDecryptFail,@SenderName,@seqNo,@TranslateResult)";

            // Assigns a fresh array to the caller's reference. type is stored as its int value,
            // and signature is given an explicit string type.
            para = new SugarParameter[]{
                        new SugarParameter("@messageId", message.messageId),
                        new SugarParameter("@type",(int)message.type),
                        new SugarParameter("@timeSend",message.timeSend),
                        new SugarParameter("@fromUserId",message.fromUserId),
                        new SugarParameter("@fromUserName",message.fromUserName),
                        new SugarParameter("@toUserId",message.toUserId),
                        new SugarParameter("@toUserName",message.toUserName),
                        new SugarParameter("@isGroup",message.isGroup),
                        new SugarParameter("@isRead",message.isRead),
                        new SugarParameter("@isSend",message.isSend),
                        new SugarParameter("@content",message.content),
                        new SugarParameter("@signature",message.signature, typeof(string)),
                        new SugarParameter("@fileName",message.fileName),
                        new SugarParameter("@location_y",message.location_y),
                        new SugarParameter("@location_x",message.location_x),
                        new SugarParameter("@isUpload",message.isUpload),
                        new SugarParameter("@isDownload",message.isDownload),
                        new SugarParameter("@timeLen",message.timeLen),
                        new SugarParameter("@fileSize",message.fileSize),
                        new SugarParameter("@objectId",message.objectId),
                        new SugarParameter("@readPersons",message.readPersons),
                        new SugarParameter("@FromId",message.FromId),
                        new SugarParameter("@ToId",message.ToId),
                        new SugarParameter("@deleteTime",message.deleteTime),
                        new SugarParameter("@isReadDel",message.isReadDel),
                        new SugarParameter("@BubbleWidth",message.BubbleWidth),
                        new SugarParameter("@BubbleHeight",message.BubbleHeight),
                        new SugarParameter("@IsDecryptFail",message.IsDecryptFail),
                            new SugarParameter("@SenderName",message.SenderName),
                            new SugarParameter("@seqNo",message.seqNo),
                            new SugarParameter("@TranslateResult",message.TranslateResult)
            };
            return sql;
        }


        /// <summary>
        /// Wraps a name in double quotes and doubles any quote inside it, so it is read as one
        /// identifier. For example ab"c becomes "ab""c". null becomes "".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        private object ToDbString(string obj)
        {
            if (string.IsNullOrEmpty(obj))
            {
                return "NULL";
            }
            return string.Format("'{0}'", obj);
        }

        /// <summary>
        /// 插入新数据到数据库
        /// </summary>
        /// <returns>SQL</returns>
        internal int InsertData(MessageObject messageObject)
        {
            // A message with no messageId is skipped before any table is created, and 0 is
            // returned.
            if (string.IsNullOrEmpty(messageObject.messageId))
            {
                return 0;
            }

            // The table is chosen by the message's ChatJid. Returns the affected row count: 1 when
            // inserted, 0 when ignored as a duplicate, skipped, or failed with a logged error.
            string tableName = MessageObject.Prefex + messageObject.ChatJid;
            if (CreatMessageTable(tableName))
            {
                try
                {
                    SugarParameter[] para = { };
                    string sql = INSERT_MESSAGE_SQL(messageObject, tableName, ref para);

                    return DBSetting.SQLiteDBContext_Handle.Ado.ExecuteCommand(sql, para);
                }
                catch (Exception ex)
                {
                    LogUtils.Error(ex.Message);
                }
                finally
                {
                    // Releases the handle lock taken before the insert; reached only on the path
                    // that passed CreatMessageTable and read SQLiteDBContext_Handle.
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
            return 0;
        }
        internal void UpdateBatchReadPersons(string roomJid, List<MessageReadItem> messageList)
        {

            // Writes each item's count into readPersons for the row with that messageId, all
            // inside one transaction. The table is created first if needed, and an empty list does
            // nothing.
            string tableName = MessageObject.Prefex + roomJid;
            if (CreatMessageTable(tableName) && !UIUtils.IsNull(messageList))
            {
                try
                {
                    SqlSugarClient db = DBSetting.SQLiteDBContext;
                    db.Ado.BeginTran();

                    foreach (MessageReadItem message in messageList)
                    {
                        string str = UPDATE_READPERSONS_SQL(message, tableName);
                        db.Ado.SqlQuery<int>(str, (object)null);
                    }

                    db.Ado.CommitTran();
                }
                catch (Exception ex)
                {
                    LogUtils.Error(ex.Message);
                }
            }
        }

        internal int UpdateRoomFileUpload(string roomJid, string roomFileId, double timeUdp, string tip)
        {
            // Turns the RoomFileUpload row whose content is roomFileId into a Remind row showing
            // tip, with timeSend set to timeUdp. It stores roomFileId in fileName so that
            // GetRoomFileUpload_Deleted can find the row afterwards. Returns the number of rows
            // changed.
            string tablename = MessageObject.Prefex + roomJid;
            if (CreatMessageTable(tablename))
            {
                return DBSetting.SQLiteDBContext.Updateable<MessageObject>().UpdateColumns(it =>
                  new MessageObject()
                  {
                      content = tip,
                      isUpload = -1,//-1 是代表的删除
                      type = kWCMessageType.Remind,
                      timeSend = timeUdp,
                      fileName = roomFileId
                  })
              .Where(m => m.content == roomFileId && m.type == kWCMessageType.RoomFileUpload).AS(tablename).ExecuteCommand();
            }
            return 0;
        }

        internal MessageObject GetRoomFileUpload_Deleted(string roomJid, string roomFileId)
        {
            string tablename = MessageObject.Prefex + roomJid;
            if (this.CreatMessageTable(tablename))
            {
                // Finds the Remind row written by UpdateRoomFileUpload, matching roomFileId in
                // fileName.
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().Where(m => m.fileName == roomFileId && m.type == kWCMessageType.Remind).AS(tablename).Single();
            }
            return null;
        }

        internal int DeleteRoomFile(string roomJid, string roomFileId)
        {
            return 0;
        }


        internal int DeleteRoomNotice(string roomJid, string roomNoticeId, double timeUdp, string tip)
        {
            // Rewrites the RoomNotice row whose fileName is roomNoticeId into a Remind row with
            // tip and timeUdp. fileName is left untouched, so GetRoomNotice_Deleted can still find
            // the row by that id.
            string tablename = MessageObject.Prefex + roomJid;
            if (CreatMessageTable(tablename))
            {
                return DBSetting.SQLiteDBContext.Updateable<MessageObject>().UpdateColumns(it =>
                  new MessageObject()
                  {
                      content = tip,
                      type = kWCMessageType.Remind,
                      timeSend = timeUdp
                  })
              .Where(m => m.fileName == roomNoticeId && m.type == kWCMessageType.RoomNotice).AS(tablename).ExecuteCommand();
            }
            return 0;
        }
        internal MessageObject GetRoomNotice_Deleted(string roomJid, string roomNoticeId)
        {
            string tablename = MessageObject.Prefex + roomJid;
            if (this.CreatMessageTable(tablename))
            {
                // Looks up the Remind row left by DeleteRoomNotice, using the unchanged fileName.
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().Where(m => m.fileName == roomNoticeId && m.type == kWCMessageType.Remind).AS(tablename).Single();
            }
            return null;
        }

        /// <summary>
        /// 组装语句
        /// </summary>
        /// <param name="message"></param>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public string UPDATE_READPERSONS_SQL(MessageReadItem message, string tabName)
        {
            // Builds literal SQL without parameters. Single quotes in messageId are doubled, so
            // o'k becomes 'o''k', and count is inserted as written.
            return string.Format("UPDATE {0} SET readPersons={1} WHERE messageId ='{2}'",
             QuoteIdentifier(tabName), message.count, message.messageId?.Replace("'", "''"));
        }

        /// <summary>
        /// Empties the whole cache and deletes every row from each table whose name contains
        /// Prefex. The tables themselves remain.
        /// </summary>
        internal void ClearMessageTables()
        {
            // Obtains the handle-locked client and releases the lock in finally. Errors are
            // swallowed, and the cache is cleared only after the table list has been read.
            using (SqlSugarClient db = DBSetting.SQLiteDBContext_Handle)
            {
                try
                {
                    // Same substring match on Prefex as ExistRoomMemberTable.
                    List<sqlite_master> list = db.Queryable<sqlite_master>().Where(s => SqlFunc.Contains(s.Name, MessageObject.Prefex)
                                            && SqlFunc.Equals(s.Type, "table")).ToList();
                    mCreateTable.Clear();

                    if (!UIUtils.IsNull(list))
                    {
                        foreach (var value in list)
                        {
                            db.Deleteable<MessageObject>().AS(value.Name).ExecuteCommand();
                        }
                    }

                }
                catch (Exception ex)
                {

                }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        /// <summary>
        /// Selects tables whose full name occurs as a substring of userids. A string holding two
        /// full table names matches both tables, and any table whose name appears inside that text
        /// also matches. Each match is emptied of rows and removed from the cache, and errors are
        /// swallowed.
        /// </summary>
        internal void ClearMessageTables(string userids)
        {
            using (SqlSugarClient db = DBSetting.SQLiteDBContext_Handle)
            {
                try
                {
                    List<sqlite_master> list = db.Queryable<sqlite_master>().Where(s => userids.Contains(s.Name)
                                            && SqlFunc.Equals(s.Type, "table")).ToList();

                    if (!UIUtils.IsNull(list))
                    {
                        foreach (var value in list)
                        {
                            if (mCreateTable.Contains(value.Name))
                            {
                                mCreateTable.Remove(value.Name);
                            }

                            db.Deleteable<MessageObject>().AS(value.Name).ExecuteCommand();
                        }
                    }
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    System.Threading.Monitor.Exit(DBSetting.handle_lock);
                }
            }
        }

        internal List<MessageObject> GetCompanyApplyMessage()
        {
            // Reads a fixed conversation table rather than one chosen by the caller, returning its
            // 30 newest CompanyApplyJoin messages.
            string tabName = MessageObject.Prefex + "10003";
            if (this.IsTableExists(tabName))
            {
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tabName)
                    .Where(it => it.type == kWCMessageType.CompanyApplyJoin)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToPageList(1, 30);
            }
            return null;
        }

        internal int ClearCompanyApplyMessage(string fromUserid, string objectId)
        {
            // Deletes from the same fixed table the rows matching both fromUserid and objectId,
            // and returns the count.
            string tabName = MessageObject.Prefex + "10003";
            if (this.IsTableExists(tabName))
            {
                return DBSetting.SQLiteDBContext.Deleteable<MessageObject>().AS(tabName)
                    .Where(m => m.fromUserId == fromUserid && m.objectId == objectId)
                    .ExecuteCommand();
            }
            return 0;
        }

        /// <summary>
        /// Stores state in the isDownload column of the RoomVote rows whose objectId is voteId.
        /// Errors are ignored.
        /// </summary>
        internal void UpdateVoteState(string userId, string voteId, int state)
        {
            string tableName = MessageObject.Prefex + userId;
            if (CreatMessageTable(tableName))
            {
                try
                {
                    DBSetting.SQLiteDBContext.Updateable<MessageObject>().UpdateColumns(it => new MessageObject() { isDownload = state })
                        .Where(m => m.objectId == voteId && m.type == kWCMessageType.RoomVote).AS(tableName).ExecuteCommand();
                }
                catch (Exception ex)
                {
                }
            }
        }

        internal MessageObject GetMeetAdvance(string meetId)
        {
            // Reads another fixed table and returns the first MeetAdvance message whose objectId
            // is meetId, with no ordering applied.
            string tabName = MessageObject.Prefex + "1101";
            if (this.IsTableExists(tabName))
            {
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tabName)
                    .Where(it => it.type == kWCMessageType.MeetAdvance)
                    .Where(it => it.objectId == meetId)
                    .First();
            }
            return null;
        }
        /// <summary>
        /// 查询黑名单内消息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<MessageObject> GetInBlackMessage(string userId, int blackTime, double time)
        {
            // Keeps rows sent before blackTime, plus the current account's own rows at any time,
            // but only those sent before time. With blackTime 500 and time 800, another user's
            // message at 600 is hidden, one's own message at 600 is shown, and anything at 900 is
            // hidden. At most 20 rows are returned, newest first.
            string tableName = MessageObject.Prefex + userId;
            if (IsTableExists(tableName))
            {
                string myUserid = Applicate.MyAccount.userId;
                return DBSetting.SQLiteDBContext.Queryable<MessageObject>().AS(tableName)
                    .Where(it => it.timeSend < blackTime || it.fromUserId == myUserid)
                    .Where(it => it.timeSend < time)
                    .Where(it => it.type != kWCMessageType.IsRead)
                    .Where(it => it.type != kWCMessageType.kWCMessageTypeNone)
                    .Where(it => it.type != kWCMessageType.RoomLiveForceStop)
                    .Where(it => it.type != kWCMessageType.RoomLiveStart)
                    .Where(it => it.type != kWCMessageType.RoomLiveStop)
                    .OrderBy(it => it.timeSend, OrderByType.Desc)
                    .ToPageList(1, 20);
            }
            return null;
        }
    }
}
