/*
 * Keeps each user's recent search entries in the SearchRecent table of the system SQLite database
 * through one shared instance. Entries are filed under the logged-in user's id with a caller's tag
 * appended, so one account can hold a separate history per tag. Each public method first makes
 * sure the table exists via CreateLCTable and returns 0 or null if that fails.
 */
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WinFrmTalk.Model.dao
{
    public class SearchRecentDao
    {
        private static readonly SearchRecentDao instance = new SearchRecentDao();

        static SearchRecentDao()
        {
        }

        private SearchRecentDao()
        {
        }

        public static SearchRecentDao Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Caches a successful table check; a failed check leaves it false, so the next call tries
        /// again.
        /// </summary>
        bool TableExists = false;

        /// <summary>
        /// 创建搜索记录数据表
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
                    .Where(s => s.Name == "SearchRecent" && s.Type == "table");

                if (sqlite_Masters == null || sqlite_Masters.Count() <= 0)
                {
                    DBSetting.SystemDBContext.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(SearchRecent));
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

        public int InsertData(SearchRecent Content)
        {
            if (CreateLCTable())
            {
                return DBSetting.SystemDBContext.Saveable<SearchRecent>(Content).ExecuteCommand();
            }
            return 0;
        }

        public int DeleteData(int SearchId, string UserId)
        {
            if (CreateLCTable())
            {
                return DBSetting.SystemDBContext.Deleteable<SearchRecent>().Where(m => m.SearchId == SearchId).ExecuteCommand();
            }
            return 0;
        }
        public int DeleteAllData(string tag)
        {
            if (CreateLCTable())
            {
                // The key is built the same way as in GetSearchRecent, e.g. user id 100 with tag
                // "a" gives "100a", so only that tag's history is cleared.
                var userId = Applicate.MyAccount.userId + tag;
                return DBSetting.SystemDBContext.Deleteable<SearchRecent>().Where(m => m.UserId == userId).ExecuteCommand();
            }
            return 0;
        }

        //查询最近的搜索记录
        public List<SearchRecent> GetSearchRecent(string tag)
        {
            if (CreateLCTable())
            {
                var userId = Applicate.MyAccount.userId + tag;
                // Sorted by SearchId descending and cut to page 1 of size 6, so at most the six
                // entries with the highest ids come back.
                return DBSetting.SystemDBContext.Queryable<SearchRecent>().Where(it => it.UserId == userId).OrderBy(it => it.SearchId, OrderByType.Desc).ToPageList(1, 6).ToList();
            }
            return null;
        }

        //按编号查询搜索记录
        public SearchRecent GetSearchRecentById(int searchId, string tag)
        {
            if (CreateLCTable())
            {
                var userId = Applicate.MyAccount.userId + tag;
                // Both the composed user key and the id must match, so an entry belonging to
                // another user or tag is not returned.
                return DBSetting.SystemDBContext.Queryable<SearchRecent>().Where(it => it.UserId == userId && it.SearchId == searchId).OrderBy(it => it.SearchId, OrderByType.Desc).Single();
            }
            return null;
        }
    }
}
