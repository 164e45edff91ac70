using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using SqlSugar;

// The DAOs are internal; their tests run them as the app does.
[assembly: InternalsVisibleTo("WinFrmTalk.Tests")]

namespace WinFrmTalk
{
    /// <summary>
    /// The local SQLite databases. Each access returns a new client (callers may dispose it):
    /// the chat database lies in the signed-in user's folder (AppDirectory.AppCurrentPerson), the
    /// system and constant databases in the application's data folder (AppDirectory.RootPath).
    /// </summary>
    public static class DBSetting
    {
        /// <summary>
        /// Serializes writes to the chat database.
        /// </summary>
        public static readonly object handle_lock = new object();

        public static SqlSugarClient SQLiteDBContext => Open(AppDirectory.AppCurrentPerson, "chat.db");

        /// <summary>
        /// The chat database with handle_lock held: the getter takes the lock unless the calling
        /// thread holds it already, and the caller releases it with one Monitor.Exit.
        /// </summary>
        public static SqlSugarClient SQLiteDBContext_Handle
        {
            get
            {
                SqlSugarClient db = SQLiteDBContext;
                if (!Monitor.IsEntered(handle_lock))
                {
                    Monitor.Enter(handle_lock);
                }
                return db;
            }
        }

        /// <summary>
        /// Shared by every account: past sign-ins, recent searches, emoji settings.
        /// </summary>
        public static SqlSugarClient SystemDBContext => Open(AppDirectory.RootPath, "system.db");

        /// <summary>
        /// The application's fixed data (the emoji table).
        /// </summary>
        public static SqlSugarClient ConstantDBContext => Open(AppDirectory.RootPath, "constant.db");

        private static SqlSugarClient Open(string folder, string file)
        {
            Directory.CreateDirectory(folder);
            return new SqlSugarClient(new ConnectionConfig
            {
                ConnectionString = "Data Source=" + Path.Combine(folder, file),
                DbType = DbType.Sqlite,
                IsAutoCloseConnection = true
            });
        }
    }
}
