/*
 * Holds one voter's ID, nickname and vote time for an option.
 */
namespace WinFrmTalk.Customer.Vote
{
    public class ParicUser
    {
        //投票人ID
        public string userId;
        //投票人昵称
        public string nickName;
        //投票时间
        public long createTime;
    }
}
