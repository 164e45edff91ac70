using System.Collections.Generic;

namespace WinFrmTalk.Customer.Vote
{
    /// <summary>
    /// One group poll as the client holds it, with its options and who voted for each.
    /// </summary>
    public class VoteInfo
    {
        //投票ID
        public string id;
        //标题
        public string title;
        //发起人ID
        public string userId;
        //发起人 昵称
        public string nickName;
        //群ID
        public string groupId;
        //类型 暂时是多选
        public int type;
        //公开结果 1：公开，0不公开
        public int publicResult;
        //创建时间
        public long createTime;
        //截至时间
        public long endTime;
        //总投票数
        public int totalCount;
        //是否投过票
        public int haveVote;
        //投票集合
        public List<VoteItemData> voteItemList;

        /// <summary>
        /// Only the value 1 counts as voted; any other value reads as not voted.
        /// </summary>
        internal bool IsHaveVote()
        {
            return haveVote == 1;
        }
    }
}
