using SqlSugar;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// An account that has signed in on this computer; table HistoryAccount of the system database.
    /// </summary>
    public class HistoryAccount
    {
        [SugarColumn(IsPrimaryKey = true)]
        public string UserId { get; set; }
        /// <summary>The last sign-in time.</summary>
        public long LastTime { get; set; }
    }
}
