using SqlSugar;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A recent search; table SearchRecent of the system database. UserId is the signed-in user's
    /// id followed by the tag of the search box, so each box keeps its own history.
    /// </summary>
    public class SearchRecent
    {
        /// <summary>The time of the search in seconds, which also orders the history.</summary>
        [SugarColumn(IsPrimaryKey = true)]
        public int SearchId { get; set; }
        public string UserId { get; set; }
        public string Content { get; set; }
    }
}
