/*
 * Feeds a SuperListView with chat messages. It keeps the message list for the current
 * conversation, builds one bubble control per message type, and estimates each row's height before
 * any control exists. Callers bind the view with BindListView and choose a conversation with
 * SwitchFriend. They then change the data through the insert, update and remove methods, each of
 * which edits dataList and tells the view about the same index. When a built bubble reports a new
 * size, ItemSizeChanged corrects that row's height, and read receipts held back while the chat was
 * inactive are sent later by ActivatedSendRead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using TestListView;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// The message list and the bound view must always change together at the same index; each data
    /// method below pairs a dataList edit with the matching view call.
    /// </summary>
    public class MessageListAdapter : IBaseAdapter
    {
        /// <summary>
        /// Backing messages in display order: row i of the view shows dataList[i]. Position is
        /// decided by the insert index, not by timeSend, except in InsertMessageByTime.
        /// </summary>
        List<MessageObject> dataList = new List<MessageObject>();
        /// <summary>
        /// Width given to each bubble when it is created. It is copied into the control as an int,
        /// so a later UpdateListWidth only reaches bubbles created after it.
        /// </summary>
        private int list_width;
        /// <summary>
        /// 当前聊天对象
        /// </summary>
        private Friend choose_friend;
        //多选模式
        public bool multi_mode { get; private set; }
        /// <summary>
        /// 显示已读人数
        /// </summary>
        public bool show_readcount { get; set; }
        /// <summary>
        /// Handed to InitializeComponent of every bubble created after it is set; null by default.
        /// </summary>
        public ContextMenuStrip contextMenuStrip = null;

        /// <summary>
        /// Bound view, stored by BindListView; most methods below dereference it, so binding must
        /// come first.
        /// </summary>
        private SuperListView xListview;
        /// <summary>
        /// 缓存没有发送已读消息对象
        /// </summary>
        List<MessageObject> no_read_list;
        /// <summary>
        /// 加载更多消息回调
        /// </summary>
        public Action HeaderRefresh { get; internal set; }

        /// <summary>
        /// Attached to each bubble's ContentMouseDown at creation using the subscriber list of that
        /// moment, so handlers added later do not reach bubbles already built.
        /// </summary>
        public event MouseEventHandler ItemMouseDown;
        /// <summary>
        /// 消息创建后触发
        /// </summary>
        public event DelegateMessage ItemHandlerCreated;

        /// <summary>
        /// 断网生成消息一对一替换跟踪
        /// </summary>
        Dictionary<string, string> packetComm = new Dictionary<string, string>();
        /// <summary>
        /// 消息item的间隔距离
        /// </summary>
        private int Item_Margin = 5;

        /// <summary>
        /// Sets the inherited direction flag to false before any binding takes place.
        /// </summary>
        public MessageListAdapter()
        {
            direction = false;
        }
        #region 基本api

        /// <summary>
        /// Resets multi-select and reads the friend's ShowRead value, where 1 turns read counts on.
        /// dataList and no_read_list are not touched here.
        /// </summary>
        internal void SwitchFriend(Friend friend)
        {
            multi_mode = false;
            choose_friend = friend;
            show_readcount = choose_friend.ShowRead == 1;
            // Called with no argument, so the whole red-packet table is emptied rather than one
            // key.
            ClearPacketComm(); //切换聊天时清除
        }
        internal void UpdateSendReadState(int send)
        {
            // Ignored when no conversation is selected.
            if (choose_friend != null)
                choose_friend.isSendRead = send;
        }
        public string GetRoomId()
        {
            // Returns an empty string rather than null when no conversation is selected.
            if (choose_friend != null)
                return choose_friend.RoomId;
            return "";
        }
        public bool IsGroupManager()
        {
            // True only for a group (IsGroup 1) whose Role is 1; SwitchFriend must have run first,
            // since choose_friend is read directly.
            if (choose_friend.IsGroup == 1 && choose_friend.Role == 1)
                return true;
            return false;
        }
        internal void BindListView(SuperListView xListview)
        {
            // The order matters: the view is stored first, then bound through the base adapter and
            // given this adapter, and the width is read last from the stored view.
            this.xListview = xListview;
            // The base adapter's own list (its Notify and Delete calls) is this view as well.
            BindListView(xListview, 0);
            xListview.SetAdapter(this);
            UpdateListWidth();
        }
        public void UpdateListWidth()
        {
            // Subtracts 10 from the view width, so a view 600 wide gives bubbles 590; needs
            // xListview already stored.
            list_width = xListview.Width - 10;
        }
        public override int GetItemCount()
        {
            // The row count comes from dataList alone.
            return dataList.Count;
        }
        /// <summary>
        /// Builds the bubble for one row. It picks a control class by message type, sets the shared
        /// display state and hooks before InitializeComponent runs, and then sends or queues a read
        /// receipt.
        /// </summary>
        public override Control OnCreateControl(int index)
        {
            EQBaseControl control = null;
            MessageObject data = GetMessageObject(index);
            switch (data.type)
            {
                case kWCMessageType.Text://文本消息
                    control = new EQTextControl(data);
                    break;
                case kWCMessageType.Reply://回复文本
                    control = new EQReplyControl(data);
                    break;
                case kWCMessageType.Withdraw://撤回
                    control = new EQWithdrawControl(data);
                    break;
                case kWCMessageType.Image://图片消息
                    control = new EQImageControl(data);
                    break;
                case kWCMessageType.File://文件消息
                case kWCMessageType.RoomFileUpload:
                    control = new EQFileControl(data);
                    break;
                case kWCMessageType.Remind://提醒消息
                case kWCMessageType.RoomNewOverDate: //填表过期通知
                    control = new EQRemindControl(data);
                    break;
                case kWCMessageType.Video://视频消息
                    control = new EQVideoControl(data);
                    break;
                case kWCMessageType.Voice://语音消息
                    control = new EQVoiceControl(data);
                    break;
                case kWCMessageType.ImageText://一篇图文消息
                    control = new EQImageText(data);
                    break;
                case kWCMessageType.RoomVote://投票消息
                    control = new EQRoomVote(data);
                    break;
                case kWCMessageType.ImageTextSingle://单图文
                    control = new EQImageTextSingle(data);
                    break;
                case kWCMessageType.ImageTextMany://多图文
                    control = new EQImageTextMany(data);
                    break;
                case kWCMessageType.labMoreMsg://加载更多消息
                    control = new EQLoadingMsg(data);
                    ((EQLoadingMsg)control).LoadmoreMessage = HeaderRefresh;
                    break;
                case kWCMessageType.Location://位置消息
                    control = new EQLocationControl(data);
                    break;
                case kWCMessageType.Type_Dice://骰子动画
                case kWCMessageType.Type_Rps://猜拳动画
                case kWCMessageType.PokeMessage://窗口抖动
                    control = new EQEmojiAnim(data);
                    break;
                case kWCMessageType.Gif://gif消息
                    control = new EQGifControl(data);
                    break;
                case kWCMessageType.Card://名片消息
                    control = new EQCardControl(data);
                    break;
                case kWCMessageType.History://消息记录
                    control = new EQHistoryControl(data);
                    break;
                case kWCMessageType.Link://链接消息
                    control = new EQLinkControl(data);
                    break;
                case kWCMessageType.RichTextHtml://富文本消息
                    control = new EQHtmlControl(data);
                    break;
                case kWCMessageType.RedPacket://红包消息
                    control = new EQRedpackage(data);
                    //生成红包一对一跟踪
                    if (data.fileName == "3")
                    {
                        // Only red packets whose fileName is "3" are tracked. The content string
                        // is the key, and a repeated key is overwritten by the newer messageId,
                        // including when the same row is created again.
                        PutPacketComm(data.content, data.messageId);
                    }
                    break;
                case kWCMessageType.TRANSFER: //转账消息
                    control = new EQRedpackage(data);
                    break;
                case kWCMessageType.GoodsShare://商品分享消息
                    // Overwrites the message's own content before it is shown as a remind bubble,
                    // so the stored object keeps this text afterwards.
                    data.content = "请在手机端查看商品信息";
                    control = new EQRemindControl(data);
                    break;
                case kWCMessageType.ShareNormal://分享消息
                case kWCMessageType.ShareNormal_Work: //工作分享
                    control = new EQShareNormal(data);
                    break;
                case kWCMessageType.MeetingGroupShare://转发会议
                case kWCMessageType.LiveShare: //转发专播
                case kWCMessageType.RoomVerityConfirm://分享口令
                case kWCMessageType.LocationShare://位置共享
                case kWCMessageType.RoomIsVerify://开启口令
                    control = new EQInvateControl(data);
                    break;
                case kWCMessageType.CompanyInviteJoin://加入企业
                    control = new EQInvateCompany(data);
                    break;
                case kWCMessageType.TYPE_SECURE_LOST_KEY://请求聊天密钥
                    control = new EQRequestChatkey(data);
                    break;
                case kWCMessageType.RoomNotice://群公告消息
                case kWCMessageType.RoomNoticeEdit: //群公告修改
                    control = new EQRoomNotice(data);
                    break;
                case kWCMessageType.WeGameShare://转发游戏室
                    control = new EQGameShare(data);
                    break;
                case kWCMessageType.InformationShare://社交动态分享
                    control = new EQSocialShare(data);
                    break;
                case kWCMessageType.Visitors_Request_Assess:
                    control = new EQEvaluateControl(data);
                    break;
                case kWCMessageType.Visitors_menu:
                    control = new EQCompanyMenuControl(data);
                    break;
                #region 会议消息
                case kWCMessageType.AudioChatCancel:
                case kWCMessageType.AudioChatEnd:
                case kWCMessageType.VideoChatCancel:
                case kWCMessageType.VideoChatEnd:
                case kWCMessageType.AudioMeetingSetSpeaker:
                case kWCMessageType.TYPE_TALK_END:
                case kWCMessageType.ScreenMeetCancel:
                case kWCMessageType.ScreenMeetEnd:
                    control = new EQMeetingTip(data);
                    break;
                case kWCMessageType.MeetAdvance:
                case kWCMessageType.MeetAdvanceTip:
                case kWCMessageType.MeetAdvanceCancel:
                    control = new EQMeetingNotice(data);
                    break;
                #endregion
                #region 工作日报
                case kWCMessageType.WorkDaily:
                case kWCMessageType.WorkNotice:
                    control = new EQDailyControl(data);
                    break;
                #endregion
                default:
                    // Unknown types become a remind bubble whose content is replaced by a label
                    // plus the type's text. OnMeasureHeight writes the same text, so the height
                    // estimate and the drawn bubble agree.
                    data.content = "未能识别的消息类型:" + data.type;
                    control = new EQRemindControl(data);
                    break;
            }
            // These values are copied before InitializeComponent, so the control starts with the
            // current width, time label, nickname and multi-select state. The time and nickname
            // tests are the same ones that add 20 and 18 in OnMeasureHeight.
            control.list_width = list_width;
            control.show_msg_time = isHaveLabTimeSend(index, data);
            control.show_nickname = isHaveNickname(data);
            control.friend = choose_friend;
            control.MultiMode = multi_mode;
            control.ContentMouseDown += this.ItemMouseDown;
            control.InitializeComponent(contextMenuStrip);
            // Combines any handler the control already has with this adapter's, so both run when
            // the bubble resizes.
            control.ItemSizeChanged = control.ItemSizeChanged + ItemSizeChanged;
            //发送已读处理 (a receipt is only for a message received)
            if (control.IsCreatedSendRead() && !data.isMySend2)
            {
                // A receipt is sent at once only when the active chat id equals this message's
                // ChatJid; otherwise the message is queued until ActivatedSendRead runs.
                if (Applicate.ActivateChat() == data.ChatJid)
                {
                    control.SendReadMessage(false); //不用刷新item
                }
                else
                {
                    SaveNoSendReadMessage(data);
                }
            }
            // Fires after the control is fully set up and passes the message, not the control.
            ItemHandlerCreated?.Invoke(data);
            return control;
        }
        /// <summary>
        /// Estimates a row height with no control built. It adds a top band (20 for a time label,
        /// 18 for a group nickname), a body height by type, then Item_Margin and 10. For example, a
        /// group Text message from someone else, more than 60 after the previous row, with a text
        /// body of 40 gives 20 + 18 + 40 + 5 + 10 = 93.
        /// </summary>
        public override int OnMeasureHeight(int index)
        {
            MessageObject data = GetMessageObject(index);
            int temp_height_topinfo = 0;
            int temp_height = 0;
            if (isHaveLabTimeSend(index, data))
            {
                temp_height_topinfo += 20;
            }
            if (isHaveNickname(data))
            {
                temp_height_topinfo += 18;
            }
            // The cases cover the same types as OnCreateControl. A type added to one switch but
            // not the other gets a height that does not match its control.
            switch (data.type)
            {
                case kWCMessageType.Text:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_Text(data);
                    break;
                case kWCMessageType.Remind:
                case kWCMessageType.RoomNewOverDate://填表过期通知
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_Remind(data);
                    break;
                case kWCMessageType.Reply:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_Reply(data);
                    break;
                case kWCMessageType.Withdraw:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_Withdraw(data);
                    break;
                case kWCMessageType.Image:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_Image(data);
                    break;
                case kWCMessageType.File:
                case kWCMessageType.RoomFileUpload:
                    // Fixed heights like this one ignore the content; a bubble that later reports
                    // another size is corrected through ItemSizeChanged.
                    temp_height = temp_height + 96;
                    break;
                case kWCMessageType.Video:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_Video(data);
                    break;
                case kWCMessageType.Voice:
                    temp_height = temp_height + 35;
                    break;
                case kWCMessageType.ImageText:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_ImageText(data);
                    break;
                case kWCMessageType.RoomVote:
                    // The vote body height comes from data.timeLen passed to RoomVoteBubble, plus
                    // a fixed 80.
                    temp_height = temp_height + RoomVoteBubble.GetContentHeight(data.timeLen) + 80;
                    break;
                case kWCMessageType.ImageTextSingle:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_ImageTextSingle(data);
                    break;
                case kWCMessageType.ImageTextMany:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_ImageTextMany(data);
                    break;
                case kWCMessageType.labMoreMsg:
                    temp_height = temp_height + 30;
                    break;
                case kWCMessageType.Location:
                    temp_height = temp_height + 156;
                    break;
                case kWCMessageType.Type_Dice:
                case kWCMessageType.Type_Rps:
                case kWCMessageType.PokeMessage:
                    temp_height = temp_height + 60;
                    break;
                case kWCMessageType.Gif:
                    temp_height = temp_height + 120;
                    break;
                case kWCMessageType.RedPacket:
                case kWCMessageType.TRANSFER:
                    temp_height = temp_height + 85;
                    break;
                case kWCMessageType.ShareNormal:
                case kWCMessageType.ShareNormal_Work:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_ShareNormal(data);
                    break;
                case kWCMessageType.Card:
                case kWCMessageType.MeetingGroupShare://转发会议
                case kWCMessageType.LiveShare: //转发专播
                case kWCMessageType.RoomVerityConfirm:
                case kWCMessageType.LocationShare:
                case kWCMessageType.Link:
                case kWCMessageType.CompanyInviteJoin:
                case kWCMessageType.Visitors_Request_Assess: //邀请评价
                case kWCMessageType.TYPE_SECURE_LOST_KEY://请求聊天密钥
                case kWCMessageType.RoomIsVerify: //开启群口令
                    temp_height = temp_height + 96;
                    break;
                case kWCMessageType.InformationShare:
                    temp_height = temp_height + 90;
                    break;
                case kWCMessageType.History:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_History(data);
                    break;
                case kWCMessageType.RichTextHtml:
                    // RichTextHtml is measured with the single image-text calculator.
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_ImageTextSingle(data);
                    break;
                case kWCMessageType.RoomNotice:
                case kWCMessageType.RoomNoticeEdit:  //群公告修改
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_RoomNotice(data);
                    break;
                case kWCMessageType.WeGameShare://转发游戏室
                    temp_height = temp_height + 260;
                    break;
                case kWCMessageType.Visitors_menu: //访客菜单
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_VisitorsMenu(data);
                    break;
                case kWCMessageType.GoodsShare://商品分享
                    // Goods shares get a fixed 25; their replacement text is set only when the
                    // control is created.
                    temp_height = temp_height + 25;
                    break;
                #region 会议提示
                case kWCMessageType.AudioChatCancel:
                case kWCMessageType.AudioChatEnd:
                case kWCMessageType.VideoChatCancel:
                case kWCMessageType.VideoChatEnd:
                case kWCMessageType.AudioMeetingSetSpeaker:
                case kWCMessageType.TYPE_TALK_END:
                case kWCMessageType.ScreenMeetCancel:
                case kWCMessageType.ScreenMeetEnd:
                    temp_height = temp_height + 35;
                    break;
                #endregion
                #region 会议通知
                case kWCMessageType.MeetAdvance:
                case kWCMessageType.MeetAdvanceTip:
                case kWCMessageType.MeetAdvanceCancel:
                    temp_height = temp_height + 230;
                    break;
                #endregion
                #region 工作日报
                case kWCMessageType.WorkDaily:
                case kWCMessageType.WorkNotice:
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_Daily(data);
                    break;
                #endregion
                default:
                    data.content = "未能识别的消息类型:" + data.type;
                    temp_height = temp_height + BubbleUtils.CalculateWidthAndHeight_Remind(data);
                    break;
            }
            // For example, a Voice row in a one-to-one chat with no time label gives 0 + 35 + 5 +
            // 10 = 50.
            return temp_height_topinfo + temp_height + Item_Margin + 10;
        }

        private bool isHaveLabTimeSend(int index, MessageObject msg)
        {
            // Load-more rows never get a time label. Other rows get one when their timeSend is
            // more than 60 past the previous row's. Row 0 compares against 0, so it gets a label
            // whenever its timeSend exceeds 60. For example, with the previous row at 1000, a row
            // at 1061 gets a label and a row at 1060 does not.
            if (msg.type == kWCMessageType.labMoreMsg)
                return false;
            double last_time = GetLastTimeSend(index);
            if ((msg.timeSend - last_time) > 60) //消息发送间隔时间阈值
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 群聊消息是否显示对方姓名
        /// </summary>
        private bool isHaveNickname(MessageObject msg)
        {
            // Remind rows never show a name; otherwise only group messages (isGroup 1) that this
            // user did not send show one.
            if (msg.type == kWCMessageType.Remind) //撤回消息不显示名称
            {
                return false;
            }
            if (msg.isGroup == 1 && !msg.isMySend2)
            {
                return true;
            }
            return false;
        }
        private double GetLastTimeSend(int index)
        {
            // Returns 0 for row 0 or any index outside the list, because GetMessageObject gives
            // null there.
            MessageObject lastItem = GetMessageObject(index - 1);
            if (lastItem != null)
            {
                return lastItem.timeSend;
            }
            return 0;
        }
        #endregion
        #region 回调
        /// <summary>
        /// Scans every row and adjusts each one with a matching messageId. The view height grows by
        /// the new height minus the stored one, plus Item_Margin. For example, stored 105 and
        /// reported 120 give 20.
        /// </summary>
        private void ItemSizeChanged(MessageObject msg, int width, int height)
        {
            for (int i = 0; i < GetItemCount(); i++)
            {
                MessageObject data = GetMessageObject(i);
                if (msg.messageId == data.messageId)
                {
                    int old_height = xListview.GetItemHeight(i);
                    // When the reported height is exactly Item_Margin below the stored one (for
                    // example, 100 against 105), the change is 0 and nothing is refreshed.
                    int changeHeight = height - old_height + Item_Margin;
                    if (changeHeight != 0)
                        xListview.RefreshItemHeight(i, changeHeight);
                }
            }
        }
        #endregion

        #region 数据操作
        internal EQBaseControl GetItemControl(int index)
        {
            // Returns null when the view has no control at that row or the control is not an
            // EQBaseControl, so callers must check.
            Control control = xListview.GetItemControl(index);
            if (control != null && control is EQBaseControl equControl)
                return equControl;
            return null;
        }
        internal MessageObject GetMessageObject(int index)
        {
            // Out-of-range indexes, including -1, give null instead of throwing.
            if (index > -1 && dataList.Count > index)
                return dataList[index];
            return null;
        }
        internal string GetRecordMessageIds(double startTransTime, double endTransTime)
        {
            // Collects this user's own messages with timeSend inside the inclusive range. Only
            // text, voice, image, video, file and gif messages count, and only those with
            // isReadDel 0 whose signature passes UIUtils.IsNull.
            StringBuilder stringBuilder = new StringBuilder();
            foreach (MessageObject data in dataList)
            {
                if (data.timeSend >= startTransTime && data.timeSend <= endTransTime && data.IsMySend())
                {
                    if (data.type == kWCMessageType.Text || data.type == kWCMessageType.Voice || data.type == kWCMessageType.Image || data.type == kWCMessageType.Video || data.type == kWCMessageType.File || data.type == kWCMessageType.Gif)
                    {
                        if (data.isReadDel == 0 && UIUtils.IsNull(data.signature))
                        {
                            stringBuilder.Append(data.messageId);
                            stringBuilder.Append(",");
                        }
                    }
                }
            }
            // With no match, a localized tip is shown and an empty string is returned.
            if (stringBuilder.Length == 0)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("no_data_can_be_recorded", "没有可以录制的数据", false), true);
                return "";
            }
            // Drops the trailing comma: ids a and b give "a,b," and then "a,b".
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// 替换指定位置的消息并刷新
        /// </summary>
        internal void UpdateMessage(int index, MessageObject data)
        {
            // Indexes outside the list are ignored and nothing is redrawn.
            if (index > -1 && dataList.Count > index)
            {
                dataList[index] = data;
                xListview.RefreshItem(index);
            }
        }

        internal void ClearList()
        {
            xListview.ClearList();
            dataList.Clear();
        }
        public override void RemoveData(int index)
        {
            // The view row is removed first, then the data. The index must be in range, since
            // List.RemoveAt throws otherwise.
            xListview.RemoveItem(index);
            dataList.RemoveAt(index);
        }
        public bool RemoveData(string messageId)
        {
            // Removes only the first row with this messageId and reports whether one was found.
            for (int i = 0; i < GetItemCount(); i++)
            {
                MessageObject data = GetMessageObject(i);
                if (messageId == data.messageId)
                {
                    RemoveData(i);
                    return true;
                }
            }
            return false;
        }
        internal void InsertMessage(int index, List<MessageObject> messages)
        {
            // Clamps the index into 0..Count: -3 becomes 0, and 9 on a four-item list becomes 4,
            // an append. The data list grows before the view is given the start index.
            if (index < 0)
                index = 0;
            if (index > 0 && index > dataList.Count)
                index = dataList.Count;
            dataList.InsertRange(index, messages);
            xListview.InsertRange(index);
        }
        internal int InsertMessage(int index, MessageObject message)
        {
            // Same clamping as the list overload, for one message. Returns the index actually
            // used, so 9 on a four-item list returns 4.
            if (index < 0)
                index = 0;
            if (index > 0 && index > dataList.Count)
                index = dataList.Count;
            dataList.Insert(index, message);
            xListview.InsertItem(index);
            return index;
        }
        /// <summary>
        /// 将时间戳大的插入到后面，时间戳小的插入到前面
        /// </summary>
        internal int InsertMessageByTime(MessageObject message)
        {
            // Scans from the end for the last row with a strictly smaller timeSend and inserts
            // just after it. Times 10, 20, 30 and a new 25 stop at 20 and insert at 2. A new 30
            // also lands at 2, ahead of the row with the same time. If the list is empty or every
            // row is at least as new, nothing is inserted and -1 is returned.
            for (int i = dataList.Count - 1; i > -1; i--)
            {
                if (message.timeSend > dataList[i].timeSend)
                {
                    InsertMessage(i + 1, message);
                    return i + 1;
                }
            }
            return -1;
        }
        #endregion
        internal void MultiMode(bool multi_mode)
        {
            // Acts only on a real change and updates the control of each row that has one; rows
            // built later take multi_mode in OnCreateControl.
            if (this.multi_mode != multi_mode)
            {
                this.multi_mode = multi_mode;
                for (int i = 0; i < GetItemCount(); i++)
                {
                    EQBaseControl control = GetItemControl(i);
                    if (control != null)
                    {
                        control.MultiMode = multi_mode;
                    }
                }
            }
        }
        /// <summary>
        /// 是否设备交流
        /// </summary>
        internal bool IsDeviceChat()
        {
            // False when no conversation is selected.
            return choose_friend != null && choose_friend.IsDevice();
        }
        /// <summary>
        /// 动态修改已读未读
        /// </summary>
        internal void UpdateDataRead(int index, int isRead)
        {
            MessageObject data = GetMessageObject(index);
            if (data != null)
            {
                // data is the same object as dataList[index], so the control receives the new
                // isRead together with the message's isSend and readPersons.
                dataList[index].isRead = isRead;
                EQBaseControl itemControl = GetItemControl(index);
                if (itemControl != null)
                {
                    itemControl.SetDataReadSatate(data.isSend, isRead, data.readPersons);
                }
            }
        }
        /// <summary>
        /// 显示已读人数状态切换
        /// </summary>
        internal void UpdateReadCountMode(int index, bool showreadCount, int readcount)
        {
            MessageObject data = GetMessageObject(index);
            if (data != null)
            {
                // Stores the read count on the message. When the row has a control, ShowRead is
                // set to 1 or 0 on that control's friend before the state is redrawn;
                // show_readcount is not changed here.
                dataList[index].readPersons = readcount;
                EQBaseControl itemControl = GetItemControl(index);
                if (itemControl != null)
                {
                    itemControl.friend.ShowRead = showreadCount ? 1 : 0;
                    itemControl.SetDataReadSatate(data.isSend, data.isRead, readcount);
                }
            }
        }
        internal void DisableScoll(bool state)
        {
            // Passes the flag straight to the view's NoMouseMove; false turns it back off.
            xListview.NoMouseMove = state;
        }
        /// <summary>
        /// 滚动到最下面
        /// </summary>
        internal void ScrollToBottom()
        {
            // Shows the last row at the end of the view; on an empty list the index passed is -1.
            xListview.ShowRangeEnd(dataList.Count - 1, 0, true);
        }
        internal void ScrollToIndex(int index)
        {
            // Brings the given row to the start of the view.
            xListview.ShowRangeStart(index, 0, true);
        }

        #region 消息已读处理
        /// <summary>
        /// 激活发送已读
        /// </summary>
        internal void ActivatedSendRead()
        {
            // Sends a receipt, with the current friend and its Role, for each queued message still
            // unread (isRead 0); messages marked read in the meantime are skipped.
            if (!UIUtils.IsNull(no_read_list) && choose_friend != null)
            {
                foreach (MessageObject message in no_read_list)
                {
                    if (message.isRead == 0)
                    {
                        ChatMessageManager.SendReadMessage(choose_friend, message, choose_friend.Role);
                    }
                }
            }
            // The queue is emptied even when no friend is selected, so those receipts are not kept
            // for later.
            if (!UIUtils.IsNull(no_read_list))
                no_read_list.Clear();
        }
        /// <summary>
        /// 消息未激活发送未读消息
        /// </summary>
        /// <param name="data"></param>
        private void SaveNoSendReadMessage(MessageObject data)
        {
            // The list is created on first use, and entries are added without a duplicate check.
            if (no_read_list == null)
                no_read_list = new List<MessageObject>();
            no_read_list.Add(data);
        }
        #endregion

        #region 断网消息对一跟踪表相关
        /// <summary>
        /// 更新对照表
        /// </summary>
        /// <param name="comm"></param>
        /// <param name="messageId"></param>
        private void PutPacketComm(string comm, string messageId)
        {
            // A key already present is overwritten, so the newest messageId for a given content
            // wins.
            if (ContainsPacketComm(comm))
            {
                packetComm[comm] = messageId;
            }
            else
            {
                packetComm.Add(comm, messageId);
            }
        }
        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearPacketComm(string comm = "")
        {
            // The default empty string clears the whole table. Any other value removes just that
            // key, and a missing key is not an error.
            if (comm == "")
                packetComm.Clear();
            else
                packetComm.Remove(comm);
        }
        /// <summary>
        /// 是否包含
        /// </summary>
        public bool ContainsPacketComm(string comm)
        {
            // Values that UIUtils.IsNull rejects always count as absent.
            if (!UIUtils.IsNull(comm) && packetComm.ContainsKey(comm))
                return true;
            return false;
        }
        /// <summary>
        /// 获取messageID
        /// </summary>
        public string GetPacketMessageId(string comm)
        {
            // One-shot lookup: a found id is removed before it is returned, so a second call with
            // the same content returns an empty string.
            if (ContainsPacketComm(comm))
            {
                string messageId = packetComm[comm];
                ClearPacketComm(comm);
                return messageId;
            }
            return "";
        }
        #endregion
    }
}
