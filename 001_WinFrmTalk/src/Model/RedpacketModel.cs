using System.Collections.Generic;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// The whole reply of redPacket/getRedPacket: resultCode 1 means the packet can still be
    /// opened by this account; any other code means it is finished for this account (opened,
    /// all taken or expired). data comes with either code.
    /// </summary>
    public class RedpacketModel
    {
        public int resultCode { get; set; }
        public RedpacketData data { get; set; }
    }

    /// <summary>
    /// A red packet with the people who received a part of it.
    /// </summary>
    public class RedpacketData
    {
        public Redpackges packet { get; set; }
        public List<Receivers> list { get; set; }
    }
}
