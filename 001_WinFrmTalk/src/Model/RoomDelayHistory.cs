/*
 * Records, per room jid, where local history ends and renders it as a "jid,maxSeqNo,time;"
 * segment. ToBlock prefers the sequence number. For example, jid "r" with maxSeqNo 15 and time 900
 * gives "r,15,0;", maxSeqNo 0 with time 900 gives "r,0,900;", and both 0 gives an empty string.
 */
namespace WinFrmTalk.Model
{
    /// <summary>
    /// 房间历史消息记录
    /// </summary>
    public class RoomDelayHistory
    {
        public RoomDelayHistory(string userId)
        {

            this.roomJid = userId;
        }

        public string roomJid
        {
            get;
            set;
        }
        /// <summary>
        /// 最后一次的收到的离线消息时间
        /// </summary>
        public long time
        {
            get;
            set;
        }
        /// <summary>
        /// 本地的最大的消息ID
        /// </summary>
        public long maxSeqNo
        {
            get;
            set;
        }

        /// <summary>
        /// block处理器，获取历史消息时，保存历史消息的时间或seqno
        /// </summary>
        public string ToBlock()
        {
            if (UIUtils.IsNull(this.roomJid))
            {
                return string.Empty;
            }
            if (this.maxSeqNo > 0 || this.time > 0)
            {
                if (this.maxSeqNo > 0)
                {
                    // The zeroing changes the object itself, so time stays 0 until it is set
                    // again.
                    this.time = 0;// 通过maxseqno 查询 = 0
                }
                return string.Format("{0},{1},{2};", roomJid, maxSeqNo, time);
            }
            return string.Empty;
        }
    }
}
