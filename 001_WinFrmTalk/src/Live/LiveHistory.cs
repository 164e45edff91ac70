/*
 * Holds one live room record as deserialized from the room-list response, with figures for
 * audience, orders, rewards and shares. An extension method turns a record into a LiveCardBean.
 * FrmMyLiveList may overwrite liveRoomId after deserialization.
 */
using BaseControls;
using System.Windows.Forms;

namespace WinFrmTalk.Live {
    /// <summary>
    /// 直播历史数据
    /// </summary>
    public class LiveHistory {
        /// <summary>
        /// 在线观看人数
        /// </summary>
        public int audienceCount { get; set; }
        /// <summary>
        /// 直播间创建时间
        /// </summary>
        public int createTime { get; set; }
        /// <summary>
        /// 开播时间
        /// </summary>
        public int startTime { get; set; }
        /// <summary>
        /// 直播结束时间
        /// </summary>
        public int endTime { get; set; }
        /// <summary>
        /// 封面地址
        /// </summary>
        public string img { get; set; }
        public string jid { get; set; }
        /// <summary>
        /// 直播间id
        /// </summary>
        public string liveRoomId { get; set; }
        /// <summary>
        /// 直播间名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 直播间公告
        /// </summary>
        public string notice { get; set; }
        public int numbers { get; set; }
        /// <summary>
        /// 订单数
        /// </summary>
        public int orderCount { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal orderMoneyCount { get; set; }
        /// <summary>
        /// 商品点击数
        /// </summary>
        public int productClickCount { get; set; }
        /// <summary>
        /// 奖励数
        /// </summary>
        public decimal rewardCount { get; set; }
        /// <summary>
        /// 创建直播间用户的id
        /// </summary>
        public string roomId { get; set; }
        /// <summary>
        /// 分享数
        /// </summary>
        public int shareCount { get; set; }
        /// <summary>
        /// 状态1直播中-1禁用2已下播
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// url, userId and nickName carry no description here; ToLiveCardBean passes them through
        /// unchanged.
        /// </summary>
        public string url { get; set; }
        public string userId { get; set; }
        public string nickName { get; set; }
    }


    /// <summary>
    /// Conversion helpers for LiveHistory, used as extension methods.
    /// </summary>
    public static class LiveHistoryUtils
    {
        /// <summary>
        /// Builds a new card from the record's identity and display fields; audienceCount,
        /// startTime, endTime, orderCount, orderMoneyCount, productClickCount, rewardCount and
        /// shareCount are not copied.
        /// </summary>
        public static WinFrmTalk.Model.LiveCardBean ToLiveCardBean(this LiveHistory live)
        {
            return new WinFrmTalk.Model.LiveCardBean() {
                createTime = live.createTime,
                jid = live.jid,
                name = live.name,
                userId = live.userId,
                nickName = live.nickName,
                notice = live.notice,
                numbers = live.numbers,
                roomId = live.roomId,
                status = live.status,
                url = live.url,
                liveRoomId = live.liveRoomId,
                img = live.img
            };
        }
    }
}
