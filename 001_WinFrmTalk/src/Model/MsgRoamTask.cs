using SqlSugar;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A span of a chat's messages (sequence numbers startSeqNo to endSeqNo) still to be fetched
    /// from the server's history. Stored in the table MsgRoamTask.
    /// </summary>
    public class MsgRoamTask
    {
        /// <summary>Creation time in milliseconds, which also orders the tasks.</summary>
        [SugarColumn(IsPrimaryKey = true)]
        public long taskId { get; set; }
        /// <summary>The chat (user id or group jid).</summary>
        public string userId { get; set; }
        public long startSeqNo { get; set; }
        public long endSeqNo { get; set; }
        /// <summary>timeSend of the oldest message fetched so far.</summary>
        public double endTime { get; set; }

        /// <summary>When MsgRoamTaskDao last read it (milliseconds); for its cache only.</summary>
        [SugarColumn(IsIgnore = true)]
        public long QueryTime { get; set; }
    }
}
