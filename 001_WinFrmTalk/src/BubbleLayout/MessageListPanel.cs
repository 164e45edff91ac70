/*
 * Shows one chat's messages in a scrolling list driven by a MessageListAdapter, and adds a
 * right-click menu of actions on a single message. Load creates the adapter, binds it to xListview
 * and passes its header refresh, footer refresh and item-created callbacks on as this control's
 * own events. Public methods find entries by index, message id or file name, and insert, update or
 * remove them. Index 0 may hold a "load more" entry (labMoreMsg), which several methods skip, keep
 * or remove. A mouse press on an item stores it in mSelectControl and rebuilds the menu, and every
 * menu handler then reads the selected message from that field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;
using TestListView;
using WinFrmTalk.Helper;
using WinFrmTalk.Meeting;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    public partial class MessageListPanel : UserControl
    {
        /// <summary>
        /// Null until the Load event runs. ClearList, the SizeChanged handler and SwitchReadCount
        /// check for null; every other member assumes Load has already run.
        /// </summary>
        private MessageListAdapter adapter;
        /// <summary>
        /// User id of the friend or group set by SwitchFriend. UpdateMessage and
        /// UpdateMessageReadState ignore messages whose ChatJid differs, and Delete and Recall use
        /// it to address storage and the friend record.
        /// </summary>
        private string mCurrentChatId;

        //缓存被右击的子元素对象控件
        private EQBaseControl mSelectControl;

        //右键菜单打开标识
        private bool ContIsMouseDown;
        /// <summary>
        /// True when the current friend has IsGroup == 1. Courseware recording then sends
        /// mCurrentChatId as the group id; otherwise it sends "0".
        /// </summary>
        private bool isGroup;
        /// <summary>
        /// timeSend of the message chosen as the start of a courseware recording. 0 means no start
        /// has been picked yet, and MenuStripManager receives this value when it builds the menu.
        /// </summary>
        private double startTransTime;
        /// <summary>
        /// timeSend of the message chosen as the end of the recording, set on the second Transcribe
        /// click.
        /// </summary>
        private double endTransTime;

        /// <summary>
        /// Menu texts are localized here, before Load. The adapter is only created in Load, so
        /// adapter-backed members need the control to be loaded first.
        /// </summary>
        public MessageListPanel()
        {
            InitializeComponent();
            Luange();
            this.Load += MessageListPanel_Load;
        }

        /// <summary>
        /// Replaces each listed menu text with the localized value for its key, falling back to the
        /// designer text. It does nothing when multi-language is off. Transcribe, Translate,
        /// AudioToText, CancelUpload and modifyMeeting are not set here; the Transcribe text is set
        /// in SwitchFriend.
        /// </summary>
        private void Luange()
        {
            if (Applicate.ENABLE_MULTI_LANGUAGE == false) return;
            
            this.menuItem_Collect.Text = LanguageXmlUtils.GetValue("collect", this.menuItem_Collect.Text);
            this.menuItem_Copy.Text = LanguageXmlUtils.GetValue("copy", this.menuItem_Copy.Text);
            this.menuItem_Delete.Text = LanguageXmlUtils.GetValue("delete", this.menuItem_Delete.Text);
            this.menuItem_Download.Text = LanguageXmlUtils.GetValue("download", this.menuItem_Download.Text);
            this.menuItem_MultiSelect.Text = LanguageXmlUtils.GetValue("multi_select", this.menuItem_MultiSelect.Text);
            this.menuItem_Recall.Text = LanguageXmlUtils.GetValue("recall", this.menuItem_Recall.Text);
            this.menuItem_Relay.Text = LanguageXmlUtils.GetValue("forward", this.menuItem_Relay.Text);
            this.menuItem_SaveAs.Text = LanguageXmlUtils.GetValue("save_as", this.menuItem_SaveAs.Text);
            this.menuItem_OpenFileFolder.Text = LanguageXmlUtils.GetValue("show_in_folder", this.menuItem_OpenFileFolder.Text);
            this.menuItem_SaveCustomize.Text = LanguageXmlUtils.GetValue("save_expression", this.menuItem_SaveCustomize.Text);
            this.menuItem_Reply.Text = LanguageXmlUtils.GetValue("reply", this.menuItem_Reply.Text);
            this.menuItem_ImageOcr.Text = LanguageXmlUtils.GetValue("test_extract", this.menuItem_ImageOcr.Text);
            this.menuItem_Search.Text = LanguageXmlUtils.GetValue("search", this.menuItem_Search.Text);
            this.menuItem_SavePan.Text = LanguageXmlUtils.GetValue("save_to_net_disk", this.menuItem_SavePan.Text);
        }

        /// <summary>
        /// The adapter is bound to the list before it receives the menu and the item mouse-down
        /// hook. Content_MouseDown must run before any menu handler, because it fills
        /// mSelectControl. HeaderRefresh is hooked on both the adapter and the list, and both
        /// forward to the same event, so listeners can receive it from either source.
        /// </summary>
        private void MessageListPanel_Load(object sender, EventArgs e)
        {
            adapter = new MessageListAdapter();
            adapter.BindListView(this.xListview);
            adapter.contextMenuStrip = this.cmsMsgMenu;
            adapter.ItemMouseDown += Content_MouseDown;
            adapter.HeaderRefresh += XListview_HeaderRefresh;
            adapter.ItemHandlerCreated += Item_Handler_Create;
            this.xListview.HeaderRefresh += XListview_HeaderRefresh;
            this.xListview.FooterRefresh += XListview_FooterRefresh;
        }

        // IMeesage 模块创建时间回调
        private void Item_Handler_Create(MessageObject msg)
        {
            // Passes each item's creation on to listeners of ItemCreated with that item's message.
            this.ItemCreated?.Invoke(msg);
        }

        /// <summary>
        /// Raised when the list (or the adapter) reports a refresh at the top. Listeners use it to
        /// page in older messages through AppendMessage(List).
        /// </summary>
        public event EventScrollHandler HeaderRefresh;
        /// <summary>
        /// Raised when the list reports a refresh at the bottom.
        /// </summary>
        public event EventScrollHandler FooterRefresh;
        /// <summary>
        /// Raised by the Reply menu item with a copy of the selected message.
        /// </summary>
        public event DelegateMessage Replay;
        /// <summary>
        /// Raised by AppendMessage with the new message when it was added without the list
        /// scrolling to it.
        /// </summary>
        public event DelegateMessage BottomTip;
        public event DelegateMessage ItemCreated;
        /// <summary>
        /// Raised with null when multi-select is switched on from the menu.
        /// </summary>
        public event DelegateMessage OpenMulti;

        private void XListview_HeaderRefresh()
        {
            this.HeaderRefresh?.Invoke();
        }

        private void XListview_FooterRefresh()
        {
            this.FooterRefresh?.Invoke();
        }

        //切换好友
        public void SwitchFriend(Friend friend)
        {
            // The id and the group flag change before the list is cleared, so that late updates
            // for the old chat fail the ChatJid check in UpdateMessage.
            mCurrentChatId = friend.UserId;
            isGroup = friend.IsGroup == 1;

            //清空列表
            ClearList();

            // Any half-chosen recording range belongs to the old chat, so it is dropped and the
            // menu item goes back to its start label.
            startTransTime = 0;
            endTransTime = 0;
            this.menuItem_Transcribe.Text = LanguageXmlUtils.GetValue("start_transcribe", "开始录制");
            // The adapter loads the new chat only after the list and the recording state are
            // reset.
            this.adapter.SwitchFriend(friend);
        }

        public void UpdateSendReadState(int state)
        {
            adapter.UpdateSendReadState(state);
        }

        //通过消息ID获取Item
        public EQBaseControl GetItemControlById(string messageId)
        {
            // An unknown id gives -1, which goes straight to adapter.GetItemControl; what comes
            // back for -1 is up to the adapter.
            var index = GetItemIndexById(messageId);
            return GetItemControlByIndex(index);
        }

        public EQBaseControl GetItemControlByIndex(int index)
        {
            return adapter.GetItemControl(index);
        }

        public EQLoadingMsg GetLoadMoreControl()
        {
            // The "load more" entry can only sit at index 0, so only that index is checked.
            MessageObject msg = adapter.GetMessageObject(0);
            if (msg != null && msg.type == kWCMessageType.labMoreMsg)
            {
                EQBaseControl item = adapter.GetItemControl(0);
                return item as EQLoadingMsg;
            }

            return null;
        }

        /// <summary>
        /// 返回消息
        /// </summary>
        /// <param name="index">找到指定消息</param>
        /// <returns>返回消息对象</returns>
        public MessageObject GetMessageDataByIndex(int index)
        {
            MessageObject tag = adapter.GetMessageObject(index);
            return tag;
        }

        //返回最后一条消息
        public MessageObject GetLastMessage()
        {
            // On an empty list this asks for index -1, and the adapter's result (possibly null) is
            // returned as it is.
            MessageObject messageTag = adapter.GetMessageObject(adapter.GetItemCount() - 1);
            if (messageTag != null)
            {
                return messageTag;
            }

            return null;
        }

        /// <summary>
        /// Skips the "load more" entry. For [more, A, B] this returns A (index 1); for [A, B] it
        /// also returns A (index 0).
        /// </summary>
        public MessageObject GetFristMessage()
        {
            if (ExistMoreMessage())
            {
                return adapter.GetMessageObject(1);
            }

            return adapter.GetMessageObject(0);
        }

        /// <summary>
        /// 根据消息ID找出Listview下标位置
        /// </summary>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public int GetItemIndexById(string messageId)
        {
            // Linear scan from the top that returns the first entry whose messageId matches, or -1
            // if none does.
            for (int i = 0; i < adapter.GetItemCount(); i++)
            {
                MessageObject messageTag = adapter.GetMessageObject(i);
                if (messageId == messageTag.messageId)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// 根据文件名找出Listview下标位置
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public int GetItemIndexByFilename(string filename)
        {
            // Same scan as GetItemIndexById, but with an exact string compare on fileName; returns
            // the first match or -1.
            for (int i = 0; i < adapter.GetItemCount(); i++)
            {
                MessageObject messageTag = adapter.GetMessageObject(i);
                if (filename == messageTag.fileName)
                    return i;
            }

            return -1;
        }

        //获取最上方可视区域的下标
        public int GetVisiableFristIndex()
        {
            // Index of the topmost item inside the visible area, as tracked by the list view.
            return this.xListview.FristIndex;
        }

        //获取最后方可视区域的下标
        public int GetVisiableLastIndex()
        {
            return this.xListview.LastIndex;
        }

        //判断是否存在加载更多
        public bool ExistMoreMessage()
        {
            // True only when index 0 holds the labMoreMsg entry.
            MessageObject messageData = adapter.GetMessageObject(0);
            if (messageData != null && messageData.type == kWCMessageType.labMoreMsg)
            {
                return true;
            }

            return false;
        }

        public void SetMessageList(List<MessageObject> messages)
        {
        }

        //添加消息
        public int AppendMessage(MessageObject message)
        {
            // Returns the new index, or -1 when rejected. For a non-empty list: a message older
            // than the first real message is refused, since older history comes in through the
            // list overload. A message with the same id as the last entry is refused as a repeat;
            // only the last entry is compared. A message older than the last is placed by time,
            // and that index is returned with no scrolling and no BottomTip.
            int count = adapter.GetItemCount();
            int index;

            if (count > 0)
            {
                var firstMsg = GetFristMessage();
                if (firstMsg != null && message.timeSend < firstMsg.timeSend)
                {
                    return -1;
                }

                var lastMsg = GetLastMessage();
                if (lastMsg != null)
                {
                    if (lastMsg.messageId == message.messageId)
                    {
                        return -1;
                    }

                    if (message.timeSend < lastMsg.timeSend)
                    {
                        return adapter.InsertMessageByTime(message);
                    }
                }
            }

            // Scroll to the new message when the view is near the bottom (Progress above 90), when
            // this account sent it, or when all items are shorter than the view. For example, a
            // reader scrolled up to Progress 50 who receives a friend's message gets BottomTip
            // instead of a jump.
            bool refresh = xListview.Progress > 90 || message.isMySend2 || xListview.GetListHeight() < xListview.Height;
            index = adapter.InsertMessage(count, message);

            // A hidden or zero-width panel cannot scroll usefully, so in that case BottomTip is
            // raised even when refresh is true.
            if (refresh && this.Visible && Width > 0)
            {
                xListview.ShowRangeEnd(index);
            }
            else
            {
                this.BottomTip?.Invoke(message);
            }

            return index;
        }

        /// <summary>
        /// Puts a page of older history at the top. An empty or null page means nothing older
        /// exists, so the "load more" entry is removed. If the list already has the entry and the
        /// page also starts with one, the page's own entry is dropped (this changes the caller's
        /// list) and the page goes in at 1, which keeps exactly one entry at 0. If the list has it
        /// and the page does not, it is removed and the page goes in at 0.
        /// </summary>
        public void AppendMessage(List<MessageObject> messagesList)
        {
            if (UIUtils.IsNull(messagesList) == false)
            {
                if (ExistMoreMessage())
                {
                    if (messagesList[0].type == kWCMessageType.labMoreMsg)
                    {
                        messagesList.RemoveAt(0);
                        adapter.InsertMessage(1, messagesList);
                        return;
                    }

                    RemoveMoreMessage();
                    adapter.InsertMessage(0, messagesList);
                    return;
                }

                adapter.InsertMessage(0, messagesList);
                return;
            }

            RemoveMoreMessage();
        }

        //更新消息状态
        public void UpdateMessage(MessageObject message)
        {
            // Ignores messages for other chats. The cached bubble width and height are cleared
            // before the update, so the old size is not reused; an unknown id gives index -1,
            // which goes to the adapter as it is.
            if (message.ChatJid == this.mCurrentChatId)
            {
                int index = GetItemIndexById(message.messageId);
                message.BubbleHeight = 0;
                message.BubbleWidth = 0;
                adapter.UpdateMessage(index, message);
            }
        }

        /// <summary>
        /// Index-based update that leaves the bubble size as set on the message, for example the
        /// fixed height set by ReplaceMessageToRemind.
        /// </summary>
        public void UpdateMessage(int index, MessageObject message)
        {
            adapter.UpdateMessage(index, message);
        }

        /// <summary>
        /// 更新消息已读状态
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="updateSend">更新已送达</param>
        internal void UpdateMessageReadState(MessageObject msg, bool updateSend)
        {
            // Changes the list's own MessageObject at the found index, not msg; msg only supplies
            // the new values. updateSend true copies isSend and signature. Otherwise, entries with
            // isReadDel 1 leave the list: one this account sent becomes a remind tip, and a
            // received one is removed. Other entries copy isRead and readPersons.
            if (msg.ChatJid == this.mCurrentChatId)
            {
                int index = GetItemIndexById(msg.messageId);

                if (index > -1)
                {
                    MessageObject data = adapter.GetMessageObject(index);
                    if (updateSend)
                    {
                        data.isSend = msg.isSend;
                        data.signature = msg.signature;
                    }
                    else
                    {
                        if (data.isReadDel == 1)
                        {
                            if (data.isMySend2)
                            {
                                ReplaceMessageToRemind(index, data, "对方查看了您的这条阅后即焚消息");
                                return;
                            }

                            adapter.RemoveData(index);
                            return;
                        }

                        data.isRead = msg.isRead;
                        data.readPersons = msg.readPersons;
                    }

                    // GetItemControl can return null, and then only the data object changes; the
                    // control reads the new state when it is created.
                    EQBaseControl control = adapter.GetItemControl(index);
                    if (control != null)
                    {
                        control.SetDataReadSatate(data.isSend, data.isRead, data.readPersons);
                    }
                }
            }
        }

        //消息替换为tips文本
        internal void ReplaceMessageToRemind(int index, MessageObject msg, string content)
        {
            // Changes msg itself into a Remind entry with the given text. The width of 0 leaves
            // the width to be worked out, while the height is fixed at 25. UpdateData runs before
            // the adapter refresh so the refresh sees the new content.
            msg.type = kWCMessageType.Remind;
            msg.content = content;
            msg.BubbleWidth = 0;
            msg.BubbleHeight = 25;
            msg.UpdateData();
            UpdateMessage(index, msg);
        }

        //更新好友或者群聊名称
        public void UpdateItemName(string userId, string nickName)
        {
            // Walks every entry, so each message from userId gets the new name; entries without a
            // control are skipped.
            for (int i = adapter.GetItemCount() - 1; i > -1; i--)
            {
                EQBaseControl tag = adapter.GetItemControl(i);
                if (tag != null && tag.messageObject.fromUserId == userId)
                {
                    adapter.GetMessageObject(i);
                    tag.SetDataNickName(nickName);
                    continue;
                }
            }
        }

        //更新好友或者群聊角色
        public void UpdateItemRole(string userId, int role)
        {
            // Only entries from userId whose control reports AvailableAvatar get the new role; the
            // others are left alone.
            for (int i = adapter.GetItemCount() - 1; i > -1; i--)
            {
                EQBaseControl tag = adapter.GetItemControl(i);
                if (tag != null && tag.messageObject.fromUserId == userId && tag.AvailableAvatar())
                {
                    tag.SetDataAvatar(role);
                }
            }
        }

        //移除某一条聊天记录
        public bool RemoveMessage(MessageObject message)
        {
            // Works by id, so a different MessageObject instance with the same messageId removes
            // the listed entry.
            return RemoveMessage(message.messageId);
        }

        public bool RemoveMessage(string messageId)
        {
            // If the removed message is the one the menu targets, the menu closes and the
            // selection clears, so no handler can run on an entry that is gone.
            MessageObject selMessage = GetSelectedMessage();
            if (selMessage != null && selMessage.messageId == messageId)
            {
                this.cmsMsgMenu.Close();
                mSelectControl = null;
            }

            return adapter.RemoveData(messageId);
        }

        public bool RemoveMessage(int index)
        {
            // Always returns true, whatever the adapter did.
            adapter.RemoveData(index);
            return true;
        }

        //移除选中状态消息
        public void RemoveChecked()
        {
            // Walks backwards, so removing index i does not shift the entries still to visit. With
            // 0..4 and 1 and 3 checked, it removes 3 and then 1; a forward walk would skip the
            // entry that slides into 1.
            for (int i = adapter.GetItemCount() - 1; i > -1; i--)
            {
                EQBaseControl itemControl = adapter.GetItemControl(i);
                if (itemControl != null && itemControl.Checked)
                {
                    adapter.RemoveData(i);
                }
            }
        }

        //移除加载更多显示块
        public void RemoveMoreMessage()
        {
            // Removes index 0 only when it is the labMoreMsg entry, so real messages are never
            // touched.
            MessageObject listItem = adapter.GetMessageObject(0);
            if (listItem != null && listItem.type == kWCMessageType.labMoreMsg)
            {
                RemoveMessage(0);
            }
        }

        /// <summary>
        /// 清理列表
        /// </summary>
        internal void ClearList()
        {
            // Safe to call before Load; SwitchFriend depends on this when it clears an empty
            // panel.
            if (adapter != null)
            {
                adapter.ClearList();
            }
        }

        public void SwitchMultiMode(bool open)
        {
            // Turns multi-select on or off through the adapter without raising OpenMulti, unlike
            // the menu item.
            adapter.MultiMode(open);
        }

        //返回选中状态聊天记录
        public List<MessageObject> GetCheckedData()
        {
            // Collects checked entries in top-to-bottom order; entries without a control are left
            // out even if their data is checked.
            List<MessageObject> list = new List<MessageObject>();
            for (int i = 0; i < adapter.GetItemCount(); i++)
            {
                EQBaseControl control = adapter.GetItemControl(i);
                if (control != null && control.Checked)
                {
                    MessageObject data = adapter.GetMessageObject(i);
                    list.Add(data);
                }
            }

            return list;
        }

        public bool ContainsPacketComm(string comm)
        {
            // Passes the lookup straight to the adapter.
            return this.adapter.ContainsPacketComm(comm);
        }

        public string GetPacketMessageId(string comm)
        {
            return this.adapter.GetPacketMessageId(comm);
        }

        public void OpenCommandRed(string messageId)
        {
            // Acts only when the entry's control is an EQRedpackage, and then opens the packet
            // with the flag set to true.
            EQBaseControl itemControl = this.GetItemControlById(messageId);

            if (itemControl != null)
            {
                if (itemControl is EQRedpackage red)
                {
                    red.RequestOpenRed(itemControl.messageObject, true);
                }
            }
        }

        public void UpdateRedReceivedState(string messageId)
        {
            // Refreshes the packet state only when the entry's control is an EQRedpackage; any
            // other id is ignored.
            EQBaseControl itemControl = this.GetItemControlById(messageId);
            if (itemControl != null)
            {
                if (itemControl is EQRedpackage red)
                {
                    red.UpdatePacketState();
                }
            }
        }

        //滚动列表到目标消息位置
        public void ScrollToMessage(string messageId = "")
        {
            // A null or empty id scrolls to the bottom. An id that is not in the list scrolls to
            // index 0 instead of failing.
            if (UIUtils.IsNull(messageId))
            {
                adapter.ScrollToBottom();
                return;
            }

            int index = GetItemIndexById(messageId);
            adapter.ScrollToIndex(index > -1 ? index : 0);
        }

        // 打标记
        internal void MarkScroll()
        {
            // Passes straight to xListview.MarkScroll; IsPastScroll below asks the list about that
            // mark.
            this.xListview.MarkScroll();
        }

        internal bool IsPastScroll()
        {
            return this.xListview.IsPastScroll();
        }

        internal void BackgroundMark(string showWaterMark)
        {
            // Draws the watermark text over the list in a fixed light grey.
            this.xListview.DrawMark(showWaterMark, Color.FromArgb(232, 232, 232));
        }

        /// <summary>
        /// 设置聊天背景图
        /// </summary>
        /// <param name="bg_path"></param>
        internal void SetBackgroundImage(string bg_path)
        {
            // A null path gives a 1x1 bitmap in the system control colour, so the list looks plain
            // instead of keeping the last picture. With FileShare.ReadWrite the file can be opened
            // while another process has it open for writing. GDI+ needs the stream to stay open
            // for as long as an image made by Image.FromStream is in use.
            if (bg_path == null)
            {
                Bitmap bmp = new Bitmap(1, 1);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.DrawLine(new Pen(SystemColors.Control), 0, 0, 1, 1);
                    g.Dispose();
                }

                this.xListview.BackgroundImage = bmp;
            }
            else
            {
                FileStream fs = new FileStream(bg_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Image img = Image.FromStream(fs);

                this.xListview.BackgroundImage = img;
                this.xListview.BackgroundImageLayout = ImageLayout.Stretch;
            }
        }

        /// <summary>
        /// 会计算出原图用于绘制的矩形坐标
        /// 依据给定的宽高比，计算出要拷贝的源图的矩形坐标（originalRect），目的是矩形不变形
        /// </summary>
        /// <param name="image"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private RectangleF CropCenterRect(Image image, int width, int height)
        {
            // Finds the largest centred part of the image that has the width:height ratio of the
            // target. For an 800x600 image and a 200x100 target, height = 800/200*100 = 400,
            // giving (0, 100, 800, 400). For a 100x200 target, height would be 1600, which is more
            // than 600, so width = 600/1600*800 = 300 and the result is (250, 0, 300, 600).
            float xWidth = image.Width;
            float xHeight = image.Height;

            float yWidth = 0;
            float yHeight = 0;

            yWidth = xWidth;
            yHeight = xWidth / width * height;
            if (yHeight > xHeight)
            {
                yWidth = xHeight / yHeight * yWidth;
                yHeight = xHeight;
            }

            float x = (image.Width - yWidth) / 2;
            float y = (image.Height - yHeight) / 2;

            return new RectangleF(x, y, yWidth, yHeight);
        }

        /// <summary>
        /// Null when no item has been pressed yet or after RemoveMessage cleared the selection.
        /// </summary>
        private MessageObject GetSelectedMessage()
        {
            if (mSelectControl != null)
                return mSelectControl.messageObject;
            return null;
        }

        #region Menu

        //显示右键菜单
        private void Content_MouseDown(object sender, MouseEventArgs e)
        {
            // Runs on the item's mouse-down, before the menu opens, so the items already fit the
            // pressed message. Mass messages hide every item. Other messages get their items
            // chosen from the message, the recording start time, group-manager rights and whether
            // this is a device chat.
            this.mSelectControl = sender as EQBaseControl;

            MessageObject msg = GetSelectedMessage();

            if (msg.isMassMsg)
                MenuStripManager.HideAllItem(ref this.cmsMsgMenu);
            else
            {
                var isDevice = adapter.IsDeviceChat();
                var isMgr = adapter.IsGroupManager();
                MenuStripManager.UpdateMenuStrip(ref this.cmsMsgMenu, this.mSelectControl, msg, startTransTime, isMgr, isDevice);
            }

            // Lets the next Opening go ahead; Opened clears the flag again.
            ContIsMouseDown = true;
        }

        /// <summary>
        /// Only a menu prepared by a mouse-down may open. Without this check a keyboard-opened menu
        /// would act on a stale mSelectControl.
        /// </summary>
        private void cmsMsgMenu_Opening(object sender, CancelEventArgs e)
        {
            //不允许使用键盘弹出右键菜单（shift + f10）
            if (!ContIsMouseDown)
                e.Cancel = true;
        }

        private void cmsMsgMenu_Opened(object sender, EventArgs e)
        {
            // The flag is cleared once the menu is up, so a later keyboard open is refused.
            this.ContIsMouseDown = false;
            // Scrolling is held while the menu is open and released in Closed, so the target item
            // stays where it was.
            adapter.DisableScoll(true);
        }

        private void cmsMsgMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            adapter.DisableScoll(false);
        }

        //复制文本
        private void MenuItem_Copy_Click(object sender, EventArgs e)
        {
            // Images copy the image as shown, text items copy the selected text, and every other
            // type copies content.
            MessageObject msg = GetSelectedMessage();

            if (msg == null)
            {
                return;
            }

            if (this.mSelectControl is EQImageControl)
            {
                EQImageControl imageControl = this.mSelectControl as EQImageControl;
                ClipboardUtils.CopyMessage(msg, imageControl.GetDisplayImage());
                return;
            }

            if (this.mSelectControl is EQTextControl)
            {
                EQTextControl textControl = this.mSelectControl as EQTextControl;
                ClipboardUtils.CopyMessage(msg, textControl.GetSelectText());
                return;
            }

            ClipboardUtils.CopyMessage(msg, msg.content);
        }

        //撤回消息
        private void MenuItem_Recall_Click(object sender, EventArgs e)
        {
            // Past the server's time limit the recall stops silently; a limit of 0 or less means
            // no limit. With a limit of 120 and a message sent 300 earlier, 300 > 120, so nothing
            // happens.
            MessageObject msg = GetSelectedMessage();

            if (msg == null)
            {
                return;
            }

            var isMgr = adapter.IsGroupManager();
            if (Applicate.URLDATA.data.withdrawMsgTime > 0 &&
                (TimeUtils.CurrentTime() - msg.timeSend > Applicate.URLDATA.data.withdrawMsgTime))
            {
                return;
            }

            // This account's own text messages become a Withdraw entry that keeps the original
            // text in fileName with timeLen 1. Every other case becomes a plain Remind tip.
            string content = "";
            bool isDraw = false;
            if (string.Equals(msg.fromUserId, Applicate.MyAccount.userId))
            {
                content = "你撤回了一条消息";
                if(msg.type == kWCMessageType.Text)
                {
                    isDraw = true;
                }
            }
            else
            {
                content = "你撤回了 " + UIUtils.QuotationName(msg.fromUserName) + "的一条消息";
            }

            // The copy takes the original's place at the same index. msg keeps its own fields,
            // which the network calls below still read.
            MessageObject newMsg = msg.CopyMessage();
            if(isDraw)
            {
                newMsg.fileName = msg.content;
                newMsg.timeLen = 1;
                newMsg.type = kWCMessageType.Withdraw;
            }
            else
            { 
                newMsg.type = kWCMessageType.Remind;
            }
            newMsg.content = content;
            newMsg.BubbleHeight = 0;
            newMsg.BubbleWidth = 0;
            int index = GetItemIndexById(msg.messageId);
            adapter.UpdateMessage(index, newMsg);

            if (msg.type == kWCMessageType.File)
            {
                //删除网盘文件
                int affiliateType = newMsg.isGroup == 1 ? 11 : 10;
                string affiliateId = newMsg.isGroup == 1 ? adapter.GetRoomId() : newMsg.ChatJid;
                // the original's name and address: the copy's content is the tip text by now
                MsgUtils.HttpRecallDeskpan(affiliateType, affiliateId, msg.fileName, msg.content, msg.messageId);
            }

            // The recall goes to the current chat's friend record with the original message, not
            // the tip copy.
            ChatMessageManager.SendRecallMessage(FriendDao.Instance.GetFriendById(mCurrentChatId), msg);
        }

        //转发消息
        private void MenuItem_Relay_Click(object sender, EventArgs e)
        {
            // MeetAdvance content is JSON. Instead of the raw message, a fresh meeting-share
            // bubble is built from the meeting id, title, room and type, and that bubble is
            // forwarded. All other types are forwarded directly with 0.
            MessageObject msg = GetSelectedMessage();
            if (msg == null)
                return;

            if (msg.type == kWCMessageType.MeetAdvance)
            {
                MeetInfoAdvance headModel = JsonConvert.DeserializeObject<MeetInfoAdvance>(msg.content);
                string meetId = headModel.meetId;
                string title = headModel.title;
                string roomId = headModel.roomId;
                MeetType type = MeetingManager.HttpTypeToMeet(headModel.type);
                ChatBaseControl chat = ChatMessageManager.SendMeetShareBubble(null, roomId, meetId, title, type);
                MsgUtils.FowardMsgToFd(chat);
                return;
            }

            MsgUtils.FowardMsgToFd(msg, 0);
        }

        //发起多选
        private void MenuItem_MultiSelect_Click(object sender, EventArgs e)
        {
            // Does nothing when multi-select is already on, so OpenMulti fires only on the change
            // to on.
            if (adapter.multi_mode == false)
            {
                adapter.MultiMode(true);
                this.OpenMulti?.Invoke(null);
            }
        }

        //开始录制
        private void MenuItem_Transcribe_Click(object sender, EventArgs e)
        {
            // Two clicks set a range. The first stores the start timeSend and returns early,
            // skipping the reset at the end. The second stores the end and shows a name prompt;
            // when it is confirmed, the ids of the messages between start and end go to CourseMade
            // along with the name.
            if (startTransTime == 0)
            {
                MessageObject msgInfo = GetSelectedMessage();
                startTransTime = msgInfo.timeSend;
                return;
            }
            else
            {
                MessageObject msgInfo = GetSelectedMessage();
                endTransTime = msgInfo.timeSend;
                // the range as it is now: the prompt is not modal, startTransTime is reset below
                double start = startTransTime, end = endTransTime;

                // The callback closes the prompt itself, and nothing happens to the recording
                // unless a name is confirmed.
                FrmMyColleagueEidt about = new FrmMyColleagueEidt();
                about.ColleagueName((data) =>
                {
                    about.Close();
                    HttpUtils.Instance.PopView(about);
                    //录屏
                    string messageIds = adapter.GetRecordMessageIds(start, end);
                    var groupID = isGroup ? mCurrentChatId : "0";
                    WinFrmTalk.Helper.TeachUlUtils.CourseMade(data, groupID, messageIds);
                });
                String name = LanguageXmlUtils.GetValue("title_record_courseware", "课件录制");
                String tip = LanguageXmlUtils.GetValue("name_courseware_name", "课件名称", true);
                about.ShowThis(name, tip, false);
            }

            // Reached only after the second click, so the next click starts a new range.
            startTransTime = 0;
        }

        //下载文件
        private void MenuItem_Download_Click(object sender, EventArgs e)
        {
            // File items with a non-empty objectId whose messageId is not yet in Filepwds need the
            // password dialog first, and go on only on OK. After that an existing local file
            // opens, and a missing one downloads again. Voice items download into the audio
            // folder, named after content's file name, only when that file is not there yet. Other
            // types do nothing.
            MessageObject msg = GetSelectedMessage();

            if (msg == null)
            {
                return;
            }

            if (this.mSelectControl is EQFileControl)
            {
                var fileControl = this.mSelectControl as EQFileControl;

                if (!UIUtils.IsNull(msg.objectId) && !Applicate.Filepwds.Contains(msg.messageId))
                {
                    FrmOpenPwdFile frmOpenPwdFile = new FrmOpenPwdFile()
                    {
                        filepwd = msg.objectId,
                        messageid = msg.messageId
                    };
                    frmOpenPwdFile.ShowDialog();
                    if (frmOpenPwdFile.DialogResult == DialogResult.OK)
                    {
                        if (File.Exists(msg.fileName))
                        {
                            fileControl.OpenFile(msg.fileName);
                        }
                        else
                        {
                            fileControl.RestartDownLoad();
                        }
                    }
                }
                else
                {
                    if (File.Exists(msg.fileName))
                    {
                        fileControl.OpenFile(msg.fileName);
                    }
                    else
                    {
                        fileControl.RestartDownLoad();
                    }
                }

                return;
            }

            if (this.mSelectControl is EQVoiceControl)
            {
                EQVoiceControl voiceControl = this.mSelectControl as EQVoiceControl;
                MessageObject body = voiceControl.messageObject;
                string currFileName = FileUtils.GetFileName(body.content);
                string convert_path = AppDirectory.AudioFolderPath + currFileName;

                if (!File.Exists(convert_path))
                {
                    voiceControl.DownloadVoice(convert_path, body.content, false);
                }

                return;
            }
        }

        //存表情
        private void MenuItem_SaveCustomize_Click(object sender, EventArgs e)
        {
            // Hands the message to CollectUtils.CollectExpression; no type check is done here.
            MessageObject msg = GetSelectedMessage();
            if (msg == null)
            {
                return;
            }

            CollectUtils.CollectExpression(msg);
        }

        //文件另存为
        private void MenuItem_SaveAs_Click(object sender, EventArgs e)
        {
            // When the item shows a red point, it is cleared and a read message is sent before
            // saving. Password-protected files not yet in Filepwds save only after the password
            // dialog returns OK.
            MessageObject msg = GetSelectedMessage();

            if (msg == null)
            {
                return;
            }

            if (this.mSelectControl.AvailableRedPoint())
            {
                this.mSelectControl.DisposeRedPoint();
                this.mSelectControl.SendReadMessage(true);
            }

            if (msg.type == kWCMessageType.File)
            {
                if (!UIUtils.IsNull(msg.objectId) && !Applicate.Filepwds.Contains(msg.messageId))
                {
                    FrmOpenPwdFile frmOpenPwdFile = new FrmOpenPwdFile()
                    {
                        filepwd = msg.objectId,
                        messageid = msg.messageId
                    };
                    frmOpenPwdFile.ShowDialog();
                    if (frmOpenPwdFile.DialogResult == DialogResult.OK)
                    {
                        SaveASFile(msg);
                    }
                }
                else
                {
                    SaveASFile(msg);
                }
            }
            else
            {
                SaveASFile(msg);
            }
        }

        //保存至本地
        private void SaveASFile(MessageObject msg)
        {
            //获取文件名
            string fileName = FileUtils.GetFileName(msg.fileName);
            // The suggested name is the file-name part of msg.fileName; images override it below
            // with the name from content.
            SaveFileDialog sfd = new SaveFileDialog()
            {
                Title = "另存为..",
                FileName = fileName,
                Filter = "所有文件|*.*"
            };

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string savePath = sfd.FileName;
                if (string.IsNullOrEmpty(savePath))
                    return;

                string currFilePath = string.Empty;
                // The local copy is looked for by type: images in the image folder under content's
                // name, videos and files in their folders under fileName's name. Any other type
                // leaves the path empty, so File.Exists fails.
                if (msg.type == kWCMessageType.Image)
                {
                    fileName = FileUtils.GetFileName(msg.content);
                    currFilePath = AppDirectory.ImageFolderPath + fileName;
                }
                else if (msg.type == kWCMessageType.Video)
                    currFilePath = AppDirectory.VideoFolderPath + fileName;
                else if (msg.type == kWCMessageType.File)
                    currFilePath = AppDirectory.FileFolderPath + fileName;

                // An existing local video or file is copied over savePath. An existing image falls
                // through to the download from content below.
                if (File.Exists(currFilePath))
                {
                    if (msg.type != kWCMessageType.Image)
                    {
                        FileInfo fi = new FileInfo(currFilePath);
                        fi.CopyTo(savePath, true);
                        return;
                    }
                }
                else
                {
                    // A file item with no local copy saves through its own control; other types
                    // fall through to the download.
                    if (this.mSelectControl is EQFileControl)
                    {
                        EQFileControl fileControl = this.mSelectControl as EQFileControl;
                        fileControl.OpenFileClick(msg, savePath);
                        return;
                    }
                }

                // Content holds the download address here, so blank text or the literal "error"
                // stops before any request.
                if (string.IsNullOrWhiteSpace(msg.content) || msg.content.Equals("error"))
                {
                    HttpUtils.Instance.ShowTip("msg.content is null or error.");
                    return;
                }

                // A tip appears only on success; a failed download gives no message.
                DownxLibrary.Downloader.Instance.DownUrl(msg.content).SavePath(savePath)
                    .StartDown((state, path) =>
                    {
                        if (state)
                        {
                            HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("save_as_succeeded:", "另存为成功:") + path);
                        }
                    });
            }
        }

        //收藏
        private void MenuItem_Collect_Click(object sender, EventArgs e)
        {
            MessageObject msg = GetSelectedMessage();

            if (msg == null)
            {
                return;
            }

            // Passes false to CollectMessage; the other collect path here, SaveCustomize, uses
            // CollectExpression.
            CollectUtils.CollectMessage(msg, false);
        }

        //回复消息
        private void MenuItem_Reply_Click(object sender, EventArgs e)
        {
            // Listeners get a copy, so editing it for the reply draft leaves the list entry
            // unchanged.
            MessageObject selMessage = GetSelectedMessage().CopyMessage();
            this.Replay?.Invoke(selMessage);
        }

        //文件打开文件夹
        private void MenuItem_OpenFileFolder_Click(object sender, EventArgs e)
        {
            bool isExist = false;
            // The path is resolved from the message type, and isExist reports whether that file is
            // on disk.
            string filePath = EQControlManager.GetFilePathByType(GetSelectedMessage(), out isExist);
            if (isExist == false)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("file_does_not_exist", "文件不存在"));
                return;
            }

            // "/select," makes Explorer open the containing folder with the file highlighted; without
            // Explorer (not Windows) the desktop's opener opens the folder.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                System.Diagnostics.Process.Start("explorer.exe", "/select," + filePath);
            else
                Help.ChatClick.OpenWithSystem(Path.GetDirectoryName(Path.GetFullPath(filePath)));
        }

        //删除消息
        private void MenuItem_Delete_Click(object sender, EventArgs e)
        {
            // Removing from the list comes first, which also closes the menu and clears the
            // selection. Then the row goes from local storage for this chat, the local files are
            // wiped and the server delete request is sent.
            MessageObject selMessage = GetSelectedMessage();

            if (selMessage == null)
            {
                return;
            }

            RemoveMessage(selMessage);
            MessageObjectDao.Instance.DeleteMessage(mCurrentChatId, selMessage.messageId);
            FileUtils.WipeDelete(selMessage);
            CollectUtils.RequestDeleteMessage(selMessage);
        }

        //查找
        private void menuItem_Search_Click(object sender, EventArgs e)
        {
            // A text item with a non-empty selection searches only the selection; otherwise the
            // whole content is searched. The text is broadcast on the RECENT_SEARCH_TEXT token.
            MessageObject selMessage = GetSelectedMessage();
            if (selMessage == null)
            {
                return;
            }

            string content = selMessage.content;
            if (this.mSelectControl is EQTextControl)
            {
                var textControl = this.mSelectControl as EQTextControl;
                string selectText = textControl.GetSelectText();
                if (!UIUtils.IsNull(selectText))
                {
                    content = selectText;
                }
            }

            Messenger.Default.Send(content, "RECENT_SEARCH_TEXT");
        }

        //取消上传
        private void menuItem_CancelUpload_Click(object sender, EventArgs e)
        {
            // For file items the menu item works as a toggle. A running download is paused; an
            // unsent file with isSend -1 and empty content uploads again; anything else downloads
            // again.
            MessageObject selMessage = GetSelectedMessage();
            if (selMessage == null)
            {
                return;
            }

            if (this.mSelectControl is EQFileControl)
            {
                EQFileControl fileControl = this.mSelectControl as EQFileControl;

                if (fileControl.isDownloading)
                {
                    fileControl.PauseTask();
                    return;
                }

                if (selMessage.isSend == -1 && UIUtils.IsNull(selMessage.content))
                {
                    fileControl.RestartUpLoad();
                }
                else
                {
                    fileControl.RestartDownLoad();
                }
            }
            else if (selMessage.type == kWCMessageType.MeetAdvance)
            {
                // Only the meeting's creator (other equals this account) may cancel, and only
                // while isDownload is 0. HttpCancelAdvanceMeet sets it to 1 on success, so a
                // second try just shows the canceled tip.
                if (selMessage.other == Applicate.MyAccount.userId)
                {
                    if (selMessage.isDownload == 0)
                        HttpCancelAdvanceMeet(selMessage);
                    else
                        (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("meeting_canceled", "会议已取消"), true);
                }
                else
                    (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("cannot_cancel_someone_else's_meeting", "不能取消别人的会议"), true);
            }
        }

        /// <summary>
        /// Lets callers point the handlers at an item without a mouse-down, for example before
        /// calling the public MenuItem_Translate_Click with a null sender.
        /// </summary>
        public void SetSelectControl(EQBaseControl control)
        {
            this.mSelectControl = control;
        }

        //语音转文字
        private void MenuItem_AudioToText_Click(object sender, EventArgs e)
        {
            // Works as a toggle: a voice message that already has a result hides it, and one
            // without a result starts recognition.
            MessageObject messageInfo = GetSelectedMessage();

            if (messageInfo == null || messageInfo.type != kWCMessageType.Voice)
            {
                return;
            }

            if (this.mSelectControl is EQVoiceControl)
            {
                EQVoiceControl voiceControl = this.mSelectControl as EQVoiceControl;
                if (messageInfo.ExistTranslate)
                {
                    voiceControl.HideRecognition();
                    return;
                }

                voiceControl.BeginRecognition();
            }
        }

        private void menuItem_ImageOcr_Click(object sender, EventArgs e)
        {
            // Without an API key nothing is sent, and the main window shows a tip.
            if (UIUtils.IsNull(Applicate.BAIDU_API_KEY))
            {
                Applicate.GetWindow<FrmMain>()?.ShowTip(LanguageXmlUtils.GetValue("please_configure_baidu_api_key", "请先配置百度API_KEY"), true);
                return;
            }

            // 流程:图片-> 百度OCR-> 提取关键字 -> 
            if (this.mSelectControl is EQImageControl)
            {
                var control = this.mSelectControl as EQImageControl;
                if (null != control)
                {
                    // Uses the picture box's Image, or its BackgroundImage when Image is null.
                    Image image = control.pic_image.Image ?? control.pic_image.BackgroundImage;

                    BaiduOcr ocr = new BaiduOcr();
                    // Called directly on the menu thread; the results are used as soon as this
                    // returns.
                    List<string> results = ocr.ImageOcr(image);
                    if(null == results || 0 == results.Count)
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("unrecognized_text", "未识别到文字"), true);
                        return;
                    }

                    // Any OCR window already open is closed and disposed first, so at most one
                    // shows at a time.
                    var frmOCR = Applicate.GetWindow<FrmImageOcr>();
                    if (null != frmOCR)
                    {
                        frmOCR.Close();
                        frmOCR.Dispose();
                    }
                    frmOCR = new FrmImageOcr(results, image);
                    frmOCR.Show();
                }
            }
        }

        //翻译文本
        public void MenuItem_Translate_Click(object sender, EventArgs e)
        {
            // Works as a toggle for text items. When a translation exists, a menu click (non-null
            // sender) clears and hides it, while a null sender leaves it alone. Otherwise a
            // request goes out only when HasTranslate says the text is not already in the current
            // language.
            MessageObject msg = GetSelectedMessage();

            if (msg == null || msg.type != kWCMessageType.Text)
            {
                return;
            }

            if (this.mSelectControl is EQTextControl textControl)
            {
                if (msg.ExistTranslate)
                {
                    if (sender != null)
                    {
                        msg.TranslateResult = "";
                        msg.UpdateTranslateResult();
                        textControl.HideTranslate();
                    }
                }
                else if (HasTranslate(msg.content))
                {
                    HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "translate")
                        .AddParams("content", msg.content)
                        .AddParams("from", "auto")
                        .AddParams("to", Language.GetNowLanguage())
                        .AddParams("messageId", msg.messageId)
                        .Build(false)
                        .Execute((success, result) =>
                        {
                            // The reply is accepted only when its messageId matches this message,
                            // so a reply for another message is not shown here.
                            if (success && msg.messageId.Equals(UIUtils.DecodeString(result, "messageId")))
                            {
                                msg.TranslateResult = UIUtils.DecodeString(result, "translation");
                                msg.UpdateTranslateResult();
                                textControl.ShowTranslate(msg.TranslateResult);
                            }
                            else
                            {
                                msg.TranslateResult = "";
                            }
                        });
                }
            }
        }

        public bool HasTranslate(string str)
        {
            // Matches any character in the common CJK ideograph range. Under zh or yue only text
            // without such characters is translated, and under en only text with them. Every other
            // language always translates. With English UI, "你好" gives true and "hello" gives
            // false.
            bool isZn = Regex.IsMatch(str, "[\u4e00-\u9fa5]");
            switch (Language.GetNowLanguage())
            {
                case "zh":
                case "yue":
                    return !isZn;
                case "en":
                    return isZn;
                default:
                    return true;
            }
        }

        #endregion

        #region 高级会议

        private void HttpCancelAdvanceMeet(MessageObject msg)
        {
            // On success isDownload is set to 1 in memory and stored, which marks the meeting as
            // canceled for the CancelUpload check.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "conference/reverse/cancel")
                .AddParams("conferenceID", msg.objectId)
                .Build(false).Execute((success, result) =>
                {
                    if (success)
                    {
                        msg.isDownload = 1;
                        msg.UpdateDownloadState(msg.messageId, 1);
                    }
                });
        }

        /// <summary>
        /// An open FrmAdvanceMeet is just brought forward and keeps its data. Only a new window
        /// receives this message's meeting JSON.
        /// </summary>
        private void menuItem_modifyMeeting_Click(object sender, EventArgs e)
        {
            MessageObject msg = GetSelectedMessage();
            if (msg.type == kWCMessageType.MeetAdvance)
            {
                var frmAdvanceMeet = Applicate.GetWindow<FrmAdvanceMeet>();
                if (null == frmAdvanceMeet)
                {
                    MeetInfoAdvance headModel = JsonConvert.DeserializeObject<MeetInfoAdvance>(msg.content);
                    frmAdvanceMeet = new FrmAdvanceMeet();
                    frmAdvanceMeet.SetModifyData(headModel);
                    frmAdvanceMeet.Show();
                }
                else
                {
                    Applicate.FormShow(frmAdvanceMeet);
                }
            }
        }

        #endregion

        #region 网盘快传

        private void MenuItem_PanSave_Click(object sender, EventArgs e)
        {
            // Only image, file and video messages with non-empty content go on to the size check;
            // other types do nothing.
            MessageObject msg = GetSelectedMessage();
            if (msg.type == kWCMessageType.Image || msg.type == kWCMessageType.File || msg.type == kWCMessageType.Video)
            {
                if (UIUtils.IsNull(msg.content))
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("data_error", "数据错误"));
                    return;
                }

                HttpVerify(msg, msg.fileSize);
            }
        }

        //快传-文件验证
        private void HttpVerify(MessageObject msg, long fileLength)
        {
            // The server first checks whether the file size fits. Success shows the saved tip and
            // then sends the forward request, using affiliate type 11 for group messages and 10
            // otherwise. Errors show through the error listener.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/upload/isUpload")
                .AddParams("isTeam", "0")
                .AddParams("affiliateId", "")
                .AddParams("fileSize", Convert.ToString(fileLength))
                .Build(false)
                .AddErrorListener((code, err) =>
                {
                    HttpUtils.Instance.ShowTip(err);
                })
                .Execute((success, dataList) =>
                {
                    if (success)
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("saving_succeeded", "保存成功"));
                        //保存至云盘
                        int affiliateType = msg.isGroup == 1 ? 11 : 10;
                        MsgUtils.HttpForwardDeskpan(affiliateType, 0, Applicate.MyAccount.userId, msg.fileName, msg.content, msg.messageId);
                    }
                });
        }

        //快传-文件上传 弃用
        private void HttpUpload(string filePath)
        {
            //直传服务器 不验证
            Dictionary<string, string> dataParams = new Dictionary<string, string>();
            dataParams.Add("access_token", Applicate.Access_Token);
            dataParams.Add("isTeam", "0");
            dataParams.Add("affiliateId", "");
            string targetCode = Guid.NewGuid().ToString("N");

            UploadEngine.Instance.From(filePath, targetCode).UploadDeskCloud(dataParams, (state, msg) =>
            {
                if (state)
                    HttpConfirm(msg);
                else
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("upload_failed", "上传失败"));
            });
        }

        //确认上传云盘
        private void HttpConfirm(string fileId)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/upload/confirm")
                 .AddParams("isTeam", "0")
                 .AddParams("affiliateId", "")
                 .AddParams("fileId", fileId)
                 .Build(false).Execute((success, dataList) =>
                 {
                     if (success)
                     {
                         HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("saving_succeeded", "保存成功"));
                     }
                     else
                     {
                         HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("save_failed", "保存失败"));
                     }
                 });
        }
        #endregion

        private void MessageListPanel_SizeChanged(object sender, EventArgs e)
        {
            // The item width is laid out again only when the adapter exists and the width is above
            // zero, which skips the zero-width sizes a minimized window reports.
            if (adapter != null && Width > 0)
            {
                adapter.UpdateListWidth();
            }
        }

        internal void ActivatedSendRead()
        {
            // Passes straight to adapter.ActivatedSendRead.
            adapter.ActivatedSendRead();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // With WS_EX_COMPOSITED the window and its children paint together through a
                // double buffer, which reduces flicker while many bubbles scroll.
                cp.ExStyle |= 0x02000000; //WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// 切换已读数显示
        /// </summary>
        /// <param name="show"></param>
        public void SwitchReadCount(bool show)
        {
            // Does nothing before Load or when the mode is unchanged. Otherwise the new mode goes
            // to every entry that has a control, with its current readPersons.
            if (adapter != null && adapter.show_readcount != show)
            {
                adapter.show_readcount = show;

                for (int i = 0; i < adapter.GetItemCount(); i++)
                {
                    EQBaseControl item = adapter.GetItemControl(i);
                    if (item != null)
                    {
                        adapter.UpdateReadCountMode(i, show, item.messageObject.readPersons);
                    }
                }
            }
        }
    }
}
