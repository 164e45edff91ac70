/*
 * Stores the accounts that have logged in, in the HistoryAccount table of the system SQLite
 * database, through one shared instance. Every public method first calls CreateLCTable, which
 * creates the table on first use; if that fails, the method returns 0 or null without touching the
 * table.
 */
using SqlSugar;
using System;
using System.Collections.Generic;

namespace WinFrmTalk.Model.dao
{
    public class AccountDao
    {
        private static readonly AccountDao instance = new AccountDao();

        /// <summary>
        /// The empty static constructor keeps the type from being marked beforefieldinit, so the
        /// shared instance is built on first use of the type.
        /// </summary>
        static AccountDao()
        {
        }

        private AccountDao()
        {
        }

        public static AccountDao Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Set once the table is known to exist, so later calls skip the sqlite_master lookup.
        /// </summary>
        bool TableExists = false;

        /// <summary>
        /// 创建账号数据表
        /// </summary>
        /// <returns></returns>
        private bool CreateLCTable()
        {
            if (TableExists)
            {
                return true;
            }

            try
            {
                ISugarQueryable<sqlite_master> sqlite_Masters = DBSetting.SystemDBContext.Queryable<sqlite_master>()
                    .Where(s => s.Name == "HistoryAccount" && s.Type == "table");

                // No matching row in sqlite_master means the table is missing, so SqlSugar
                // code-first creates it from the HistoryAccount class, with string columns
                // defaulting to length 100.
                if (sqlite_Masters == null || sqlite_Masters.Count() <= 0)
                {
                    DBSetting.SystemDBContext.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(HistoryAccount));
                }
                TableExists = true;
                return true;
            }
            catch (Exception ex)
            {
                LogUtils.Log(ex.Message);
                return false;
            }
        }

        public int InsertData(HistoryAccount account)
        {
            if (CreateLCTable())
            {
              return DBSetting.SystemDBContext.Saveable(account).ExecuteCommand();
            }
            return 0;
        }

        public int DeleteData(string userId)
        {
            if (CreateLCTable())
            {
                return DBSetting.SystemDBContext.Deleteable<HistoryAccount>().Where(m=>m.UserId== userId).ExecuteCommand();
            }
            return 0;
        }

        //查询登录过的账号
        public List<HistoryAccount> GetHistoryAccount()
        {
            if (CreateLCTable())
            {
                return DBSetting.SystemDBContext.Queryable<HistoryAccount>().ToList();
            }
            return null;
        }

        //查询最近登录的账号
        public HistoryAccount GetLastAccount()
        {
            if (CreateLCTable())
            {
                return DBSetting.SystemDBContext.Queryable<HistoryAccount>().OrderBy(it => it.LastTime, OrderByType.Desc).First();
            }
            return null;
        }
    }
}
