/*
 * Keeps the user's friend labels in a local SQLite table through SqlSugar, behind one shared
 * instance. Every read and write first calls CreateTable, which creates the table once; if that
 * fails, reads return an empty list and writes return 0 without touching the database.
 * UpdateLableByHttp fetches the server's list and puts it in place of the whole local table before
 * calling back.
 */
using System;
using System.Collections.Generic;
using SqlSugar;

namespace WinFrmTalk.Model.dao
{
    /// <summary>
    /// The user's labels, kept in the table FriendLabel of the chat database; the server holds
    /// them too (friendGroup/*), and UpdateLableByHttp reloads them from there.
    /// </summary>
    public class FriendLabelDao
    {
        public static FriendLabelDao Instance { get; } = new FriendLabelDao();

        private bool tableExists;

        private FriendLabelDao()
        {
        }

        /// <summary>
        /// Only success is remembered, so after a failure, which is logged, the next call tries to
        /// create the table again; callers use the result to decide whether the table can be
        /// touched.
        /// </summary>
        private bool CreateTable()
        {
            if (!tableExists)
            {
                try
                {
                    DBSetting.SQLiteDBContext.CodeFirst.SetStringDefaultLength(100).InitTables(typeof(FriendLabel));
                    tableExists = true;
                }
                catch (Exception e)
                {
                    LogUtils.Error(e.Message);
                }
            }
            return tableExists;
        }

        public List<FriendLabel> GetAllFriendLabel()
        {
            return CreateTable() ? DBSetting.SQLiteDBContext.Queryable<FriendLabel>().ToList() : new List<FriendLabel>();
        }

        public int AddFriendLabel(FriendLabel label)
        {
            // A null label returns 0 before the table is created; otherwise the result is the
            // count of rows written.
            return label != null && CreateTable() ? DBSetting.SQLiteDBContext.Saveable(label).ExecuteCommand() : 0;
        }

        public int DeleteLabelById(string groupId)
        {
            // Removes every row with that groupId and returns how many went; an unknown id gives
            // 0.
            return CreateTable() ? DBSetting.SQLiteDBContext.Deleteable<FriendLabel>().Where(l => l.groupId == groupId).ExecuteCommand() : 0;
        }

        public int UpdateLabelNameById(string groupId, string groupName)
        {
            // Only groupName is written; the other columns of the matched rows keep their values.
            return CreateTable() ? DBSetting.SQLiteDBContext.Updateable<FriendLabel>()
                .UpdateColumns(l => new FriendLabel { groupName = groupName }).Where(l => l.groupId == groupId).ExecuteCommand() : 0;
        }

        public int UpdateFriendIdListById(string groupId, string userIdList)
        {
            return CreateTable() ? DBSetting.SQLiteDBContext.Updateable<FriendLabel>()
                .UpdateColumns(l => new FriendLabel { userIdList = userIdList }).Where(l => l.groupId == groupId).ExecuteCommand() : 0;
        }

        /// <summary>
        /// Replaces the stored labels with the server's list (friendGroup/list), then calls onUpdated.
        /// </summary>
        public void UpdateLableByHttp(Action onUpdated)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friendGroup/list")
                .AddParams("access_token", Applicate.Access_Token)
                .NoErrorTip()
                .Build(false)
                .ExecuteJson<List<FriendLabel>>((success, labels) =>
                {
                    // A failed request or a null list leaves the local labels as they were, and
                    // onUpdated still runs below in every case.
                    if (success && labels != null && CreateTable())
                    {
                        using (SqlSugarClient db = DBSetting.SQLiteDBContext)
                        {
                            // All rows go first, so labels deleted on the server vanish locally
                            // too; then the whole list is saved.
                            db.Deleteable<FriendLabel>().ExecuteCommand();
                            db.Saveable(labels).ExecuteCommand();
                        }
                    }
                    onUpdated?.Invoke();
                });
        }
    }
}
