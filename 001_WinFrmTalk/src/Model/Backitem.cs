/*
 * Plain data record for one entry of the list carried by GroupBlack.data, with a member's user id,
 * nickname, role, time values, sequence numbers and notification flags, and no behaviour.
 */
namespace WinFrmTalk.Model
{
    public class Backitem
    {
        public long active { get; set; }

        public int beginMsgTime { get; set; }

        public int clearMaxSeqNo { get; set; }

        /// <summary>
        /// createTime, openTopChatTime, talkTime and active are long, while loginTime and
        /// modifyTime are int, so each value assigned must fit its own type.
        /// </summary>
        public long createTime { get; set; }

        public int hideChatSwitch { get; set; }

        public int isBlack { get; set; }

        public int isOpenTopChat { get; set; }

        public int joinSeqNo { get; set; }

        public int loginTime { get; set; }

        public int modifyTime { get; set; }

        public string nickname { get; set; }

        public int offlineNoPushMsg { get; set; }

        public int onlinestate { get; set; }

        public long openTopChatTime { get; set; }

        public int operationType { get; set; }

        public string payJoinRoomScale { get; set; }

        public double payMoney { get; set; }

        public int role { get; set; }

        public int sub { get; set; }

        public long talkTime { get; set; }

        public string userId { get; set; }
    }
}
