/*
 * Stores message-roaming tasks per conversation in a SQLite table through SqlSugar, with an
 * in-memory dictionary keyed by chat jid in front of it. Every public operation first calls
 * CreateRoamTaskTable, which checks sqlite_master under DBSetting.handle_lock and creates the
 * table if it is absent, then sets tableExists so later calls skip the check. Inserts and queries
 * put the conversation's task into the cache, deletes remove it, and updates patch it, before or
 * alongside the database write. QueryLastTask answers from the cache for up to 60 seconds and
 * otherwise reloads the row with the highest taskId.
 */
using System;
using System.Collections.Generic;

namespace WinFrmTalk.Model.dao
{
    //消息漫游任务DAO
	class MsgRoamTaskDao
	{
        /// <summary>
        /// The single shared instance, built once by the static constructor and reached through
        /// Instance.
        /// </summary>
        private static readonly MsgRoamTaskDao instance;

		/// <summary>
		/// Maps a chat jid to its latest known task, or to null when QueryLastTask found none for
		/// that conversation.
		/// </summary>
		private Dictionary<String, MsgRoamTask> cache;

		private MsgRoamTaskDao()
		{
            cache = new Dictionary<string, MsgRoamTask>();
		}

        static MsgRoamTaskDao()
        {
            instance = new MsgRoamTaskDao();
        }

        public static MsgRoamTaskDao Instance
        {
            get
            {
                return instance;
            }
        }

		/// <summary>
		/// Set once the table is found or created, and reset on failure so the next call checks
		/// again.
		/// </summary>
		private bool tableExists = false;

		/// <summary>
		/// 创建消息漫游任务表
		/// </summary>
		/// <returns></returns>
		private bool CreateRoamTaskTable()
		{
            if (tableExists)
            {
                return true;
            }
			try
			{
				// Held while checking and creating, so two callers cannot both try to create the
				// table.
				System.Threading.Monitor.Enter(DBSetting.handle_lock);
                SqlSugar.SqlSugarClient db = DBSetting.SQLiteDBContext;

                // sqlite_master lists the database's schema objects, and a row with this name and
                // type "table" means the table already exists.
                var rowCnt = db.Queryable<sqlite_master>().Where((s)=> s.Name == "MsgRoamTask" && s.Type == "table").Any();
                if (rowCnt)
                {
                    tableExists = true;
                    return true;
                }
                // CodeFirst builds the table from the MsgRoamTask class, with string columns
                // defaulting to length 100.
                db.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(MsgRoamTask));
                tableExists = true;
				return true;
			}
			catch (System.Exception e)
			{
                // Returning false makes the calling method skip its work and return 0 or null.
                tableExists = false;
                LogUtils.Log(e.Message);
				return false;
			}
            finally
            {
                System.Threading.Monitor.Exit(DBSetting.handle_lock);
            }
		}

        /// <summary>
        /// 插入一条任务
        /// </summary>
        /// <param name="chatJid"></param>
        /// <param name="roamTask"></param>
        /// <returns></returns>
		public int CreateTask(String chatJid, MsgRoamTask roamTask)
		{
			if (CreateRoamTaskTable())
			{
				try
				{
					// The new task becomes the cached latest task. QueryLastTask returns it
					// directly only while its QueryTime is within the last 60 seconds.
					if (cache.ContainsKey(chatJid))
					{
						cache[chatJid] = roamTask;
					}
					else
					{
						cache.Add(chatJid, roamTask);
					}

                    // The result is the number of rows inserted. The method returns 0 when the
                    // table check fails or the insert throws.
                    var resultInt = DBSetting.SQLiteDBContext_Handle.Insertable(roamTask).ExecuteCommand();

					Console.WriteLine("生成离线任务");

					return resultInt;
				}
				catch (System.Exception e)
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
        /// 删除指定某个任务
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="chatJid"></param>
        /// <returns></returns>
        public int DeleteTask(long taskId, String chatJid)
        {
            if (CreateRoamTaskTable())
            {
                // Evicting the entry makes the next QueryLastTask read from the database instead
                // of returning the deleted task.
                if (cache.ContainsKey(chatJid))
                {
                    cache.Remove(chatJid);
                }
                String myUserNo = Applicate.MyAccount.userId;
                try
                {
                    // Both conditions must match, so a taskId stored under a different jid is not
                    // deleted. The userId column holds the chat jid.
                    var rowCounnt = DBSetting.SQLiteDBContext_Handle.Deleteable<MsgRoamTask>()
                        .Where(m => m.userId == chatJid)
                        .Where(m => m.taskId == taskId)
                        .ExecuteCommand();
                    return rowCounnt;
                }
                catch (System.Exception e)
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
        /// 删除与服务端公共会话下的所有会话漫游任务
        /// </summary>
        /// <param name="chatJid"></param>
        /// <returns></returns>
        public int DeleteTaskAll(String chatJid)
        {
            if (CreateRoamTaskTable())
            {
                // Clears the cached tasks of every conversation, not only chatJid, so other
                // conversations reload on their next query.
                cache.Clear();
                String myUserNo = Applicate.MyAccount.userId;
                try
                {
                    // Removes every task row for this conversation and returns how many were
                    // deleted.
                    var rowCounnt = DBSetting.SQLiteDBContext_Handle.Deleteable<MsgRoamTask>()
                        .Where(m => m.userId == chatJid).ExecuteCommand();
                    return rowCounnt;
                }
                catch (System.Exception e)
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
        /// 查询最后一条任务
        /// </summary>
        /// <param name="chatJid"></param>
        /// <returns></returns>
        public MsgRoamTask QueryLastTask(String chatJid)
		{
			if (CreateRoamTaskTable())
			{
				if (cache.ContainsKey(chatJid))
				{
                    MsgRoamTask task = cache[chatJid];
					// Example: a task with QueryTime 100000 read at 150000 gives 50000, which is
					// under 60000, so the cached task is returned. Read at 170000 it gives 70000,
					// so the database is queried. A cached null never returns early, so a
					// conversation with no tasks queries the database on every call.
					if (task != null && TimeUtils.CurrentTimeMillis() - task.QueryTime < 60 * 1000)
					{
						return task;
					}
				}
                String myUserNo = Applicate.MyAccount.userId;
                // The highest taskId is treated as the last task. The null check below handles a
                // conversation with no rows.
                var lastTask = DBSetting.SQLiteDBContext.Queryable<MsgRoamTask>()
                    .Where(it => it.userId == chatJid)
                    .OrderBy(m=> m.taskId, SqlSugar.OrderByType.Desc)
                    .First();

				if (lastTask != null)
				{
                    // Stamping the read time starts the 60-second window during which the cache
                    // answers.
                    lastTask.QueryTime = TimeUtils.CurrentTimeMillis();
				}
				// A null result is cached too, and it still forces a database read next time.
				if (cache.ContainsKey(chatJid))
				{
                    cache[chatJid] = lastTask;
				}
				else
				{
					cache.Add(chatJid, lastTask);
				}
				return lastTask;
			}
			return null;
		}

        /// <summary>
        /// 查询某个会话下的所有的离线任务
        /// </summary>
        /// <returns></returns>
        public List<MsgRoamTask> QueryAllTask(String chatJid)
		{
			if (CreateRoamTaskTable())
			{
                String myUserNo = Applicate.MyAccount.userId;
                // Results are ordered newest taskId first. The method returns null only when the
                // table check fails.
                var allTask = DBSetting.SQLiteDBContext.Queryable<MsgRoamTask>()
                    .Where(it => it.userId == chatJid)
                    .OrderBy(m => m.taskId, SqlSugar.OrderByType.Desc)
                    .ToList();
				return allTask;
			}
			return null;
		}


        /// <summary>
        /// 根据开始分页下标号删除对应的离线任务（删除任务表中开始下标号与传入的参数相同的任务）
        /// </summary>
        /// <param name="chatJid"></param>
        /// <param name="maxSeqNo"></param>
        internal void DeleteTaskByStartNo(string chatJid, long maxSeqNo)
        {
            if (CreateRoamTaskTable())
            {
                // The entry is evicted before deleting, so a later query cannot return a removed
                // task.
                if (cache.ContainsKey(chatJid))
                {
                    cache.Remove(chatJid);
                }

                try
                {
                    // Only tasks whose startSeqNo equals maxSeqNo are removed, and tasks with
                    // other start numbers remain. Errors are only logged, since the method returns
                    // nothing.
                    var rowCount = DBSetting.SQLiteDBContext_Handle.Deleteable<MsgRoamTask>()
                         .Where(m => m.userId == chatJid)
                         .Where(m => m.startSeqNo == maxSeqNo)
                         .ExecuteCommand();
                    if (rowCount > 0)
                    {
                        Console.WriteLine("一致，删掉任务id为-->" + chatJid + " 的任务");
                    }
                }
                catch (System.Exception e)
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
        /// 更新漫游任务表某个任务的结束分页下标号
        /// </summary>
        /// <param name="chatJid"></param>
        /// <param name="taskId"></param>
        /// <param name="endSeqNo"></param>
        /// <returns></returns>
        internal int UpdateMsgRoamTaskEndSeqNo(string chatJid, long taskId, long endSeqNo)
        {
            if (CreateRoamTaskTable())
            {
                // The cached copy is patched in place so a fresh entry does not keep a stale
                // endSeqNo. This is skipped when the entry is absent or null.
                if (cache.ContainsKey(chatJid)&&cache[chatJid] !=null)
                {
                    cache[chatJid].endSeqNo = endSeqNo;
                }

                try
                {
                    // UpdateColumns restricts the write to endSeqNo. The row is chosen by taskId
                    // alone, and chatJid only selects the cache entry.
                    var updateCount = DBSetting.SQLiteDBContext_Handle.Updateable<MsgRoamTask>()
                        .UpdateColumns(it => new MsgRoamTask() { endSeqNo = endSeqNo })
                        .Where(it => it.taskId == taskId)
                        .ExecuteCommand();
                    return updateCount;
                }
                catch (System.Exception e)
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
        /// 跟新漫游任务结束时间
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="chatJid"></param>
        /// <param name="end"></param>
        /// <returns></returns>
		public int UpdateTaskEndTime(long taskId, String chatJid, double end)
		{
            if (CreateRoamTaskTable())
            {
                // The cached copy gets the new endTime, so QueryLastTask's 60-second cache answer
                // matches the database.
                if (cache.ContainsKey(chatJid) && cache[chatJid] != null)
                {
                    cache[chatJid].endTime = end;
                }

                try
                {
                    // Only endTime is written to the row matching taskId. The method returns the
                    // updated row count, or 0 when the table check fails or the update throws.
                    var updateCount = DBSetting.SQLiteDBContext_Handle.Updateable<MsgRoamTask>()
                        .UpdateColumns(it => new MsgRoamTask() { endTime = end})
                        .Where(it => it.taskId == taskId)
                        .ExecuteCommand();
                    return updateCount;
                }
                catch (System.Exception e)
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

    }
}
