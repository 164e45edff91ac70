using SqlSugar;

namespace WinFrmTalk.Model.dao
{
    /// <summary>
    /// A DH public key a contact used, as seen by the signed-in account (OwnerId); the newest one is
    /// the contact's last key. Stored in the table FriendPublicKey of the chat database.
    /// </summary>
    public class FriendPublicKey
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
        public string OwnerId { get; set; }
        public string UserId { get; set; }
        public string publicKey { get; set; }
        /// <summary>When the key was seen (seconds).</summary>
        public long CreateTime { get; set; }
    }

    public class FriendPublicKeyDao
    {
        public static FriendPublicKeyDao Instance { get; } = new FriendPublicKeyDao();

        /// <summary>The newest key of userId seen by ownerId, or null.</summary>
        public FriendPublicKey GetLastPublicKey(string ownerId, string userId)
        {
            using (SqlSugarClient db = DBSetting.SQLiteDBContext)
            {
                db.CodeFirst.InitTables(typeof(FriendPublicKey));
                return db.Queryable<FriendPublicKey>().Where(k => k.OwnerId == ownerId && k.UserId == userId)
                    .OrderBy(k => k.CreateTime, OrderByType.Desc).First();
            }
        }
    }
}
