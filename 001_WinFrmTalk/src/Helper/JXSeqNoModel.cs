/*
 * A plain settable property bag with no behavior; the lost and in-flight seqNo lists are each held
 * as one string, not as a collection.
 */
namespace WinFrmTalk.Helper
{
    public class JXSeqNoModel
    {
        /// <summary>
        /// 会话用户id
        /// </summary>
        public string UserId { get; set; }
        //对方最大seqNo
        public long MaxSeqNo { get; set; }
        //本地丢失seqNo
        public string LoseSeqNos { get; set; }
        //正在发送中的消息seqNos
        public string UpdatingNos { get; set; }
        //是否正在远程获取丢失seqNo
        public bool isGetLostSeqNo { get; set; }
        //是否是群聊
        public int isGroup { get; set; }
    }
}
