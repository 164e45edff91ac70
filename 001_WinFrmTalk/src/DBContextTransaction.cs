/*
 * Runs a caller's database work on a SQLite context inside one ReadCommitted transaction, holding
 * the shared DBSetting.handle_lock so that it does not overlap other work taking that lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using SqlSugar;

namespace WinFrmTalk
{
    public class DBContextTransaction
    {
        public static List<Action<SqlSugarClient>> Actions
        {
            get
            {
                if (actions == null)
                {
                    actions = new List<Action<SqlSugarClient>>();
                }

                return actions;
            }
        }

        private static object locker = new object();
        private static object listLocker = new object();
        private static List<Action<SqlSugarClient>> actions = null;

        public static void Start()
        {
            
        }
        /// <summary>
        /// 消息接收优先数据库操作
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static bool StartTransactionSTA(Action<SqlSugarClient> action)
        {
            var result = false;
            using (var db = DBSetting.SQLiteDBContext)
            {
                // Waits up to 10 seconds for the shared lock. If the lock is not taken, the work
                // runs anyway, and Exit is called only when the lock is held, since Monitor.Exit
                // throws otherwise.
                var hasLock = Monitor.TryEnter(DBSetting.handle_lock, 10000);
                try
                {
                    db.Ado.BeginTran(IsolationLevel.ReadCommitted);
                    // A null action still begins and commits an empty transaction and returns
                    // true.
                    if (action != null)
                    {
                        action(db);
                    }

                    db.Ado.CommitTran();

                    result = true;
                }
                catch (Exception ex)
                {
                    // Any failure rolls back and rethrows, so callers get the exception instead of
                    // a false result.
                    db.Ado.RollbackTran();

                    result = false;
                    throw ex;
                }
                finally
                {
                    if (hasLock)
                    {
                        Monitor.Exit(DBSetting.handle_lock);
                    }
                }
            }

            return result;
        }

    }
}
