/*
 * Builds one chat-message row as a Panel. The row has an optional time label on top. Below it sits
 * a content panel that holds the avatar, the nickname, the content control a subclass supplies, a
 * rounded bubble frame and status markers, placed left or right by sender. InitializeComponent
 * moves a datum point inward from the outer edge, and each Draw step places its control against
 * that point and returns the advanced point. Virtual Available* predicates decide which parts
 * exist. UpdatePanelZindex restacks the parts after layout changes. ChangeContentSize resizes the
 * frame and panels, re-places the markers and reports the new height through ItemSizeChanged.
 * Callers set list_width, friend and the show flags before InitializeComponent, because layout
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model.dao;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// Subclasses supply ContentControl and may override the Available* predicates, ContentAlign,
    /// GetBackColor and the SetData* methods to change which parts are drawn and how they are
    /// filled.
    /// </summary>
    public abstract class EQBaseControl : Panel
    {
        /// <summary>
        /// 文本气泡最大宽度
        /// </summary>
        internal const int MaxWidth = 260;
        /// <summary>
        /// 内容宽度
        /// </summary>
        internal int content_width;
        /// <summary>
        /// 内容高度
        /// </summary>
        internal int content_height;
        /// <summary>
        /// 气泡消息列表宽度
        /// </summary>
        public int list_width;
        /// <summary>
        /// 时间标签是否显示
        /// </summary>
        public bool show_msg_time;
        /// <summary>
        /// 昵称标签是否显示
        /// </summary>
        public bool show_nickname;
        /// <summary>
        /// 消息对象
        /// </summary>
        public MessageObject messageObject { get; private set; }
        /// <summary>
        /// 所属会话
        /// </summary>
        public Friend friend;
        /// <summary>
        /// 复选框
        /// </summary>
        public BubbleControl.CheckBoxEx cb_check;
        /// <summary>
        /// 复选框遮罩
        /// </summary>
        public BubbleControl.AlphaPanel al_panel;
        /// <summary>
        /// 时间标签
        /// </summary>
        public System.Windows.Forms.Label tv_time;
        /// <summary>
        /// 内容容器
        /// </summary>
        public System.Windows.Forms.Panel content_panel;
        /// <summary>
        /// 读状态标签
        /// </summary>
        public System.Windows.Forms.Label tv_read;
        /// <summary>
        /// 未读红点
        /// </summary>
        public System.Windows.Forms.PictureBox iv_point;
        /// <summary>
        /// 阅后即焚图标
        /// </summary>
        public Label tv_readdel;
        /// <summary>
        /// 昵称标签
        /// </summary>
        public Label tv_nickname;
        /// <summary>
        /// 头像
        /// </summary>
        public AvatarViewx iv_head;
        /// <summary>
        /// 文本气泡框的容器
        /// </summary>
        public TextFramePanel bg_panel;
        /// <summary>
        /// 内容控件
        /// </summary>
        /// <returns></returns>
        public abstract Control ContentControl();
        /// <summary>
        /// 是否允许复选
        /// </summary>
        private bool _multi_;
        /// <summary>
        /// 是否允许复选
        /// </summary>
        public bool MultiMode
        {
            get
            {
                return _multi_;
            }
            set
            {
                // Read-then-delete messages (isReadDel == 1) never enter multi-select mode. The
                // setter stores false and returns before touching any control; AvailableCheckbox
                // never creates a checkbox for them anyway.
                if (messageObject != null && messageObject.isReadDel == 1)
                {
                    _multi_ = false;
                    return;
                }
                _multi_ = value;
                // Before InitializeComponent creates the overlay and checkbox, or when they are
                // not available, only the flag is stored. DrawCheckBox and DrawAlphaPanel later
                // read MultiMode for their initial visibility.
                if (al_panel != null && cb_check != null)
                {
                    this.SuspendLayout();
                    cb_check.Visible = value;
                    al_panel.Visible = value;
                    // 20 is the height of the time label, which pushes the overlay and checkbox
                    // down when the label is present.
                    int datum = tv_time == null ? 0 : 20;
                    if (this.Location.Y == short.MaxValue)
                    {
                        //气泡消息历史列表，初始化的item的位置属于异常状态
                        al_panel.Location = new Point(0, datum);
                        // These positions match the ones DrawAlphaPanel and DrawCheckBox use: y 0
                        // or 20 for the overlay, and y 15 or 35 for the checkbox.
                        cb_check.Location = new Point(10, datum + 15);
                    }
                    // Left bubbles shift right by 25 in multi mode. The checkbox spans x 10 to 30
                    // and the left avatar starts at x 15, so the shift moves the avatar to x 40,
                    // past the checkbox. Right bubbles stay at x 0.
                    int mark_x = isLeftBubble && _multi_ ? 25 : 0;
                    content_panel.Location = new Point(mark_x, content_panel.Location.Y);
                    if (!_multi_)
                    {
                        // Leaving multi mode clears the selection, so Checked reports false for
                        // every row afterwards.
                        cb_check.Checked = false;
                    }
                    // Restacking is required because the overlay and checkbox must be in front
                    // only while multi mode is on.
                    UpdatePanelZindex();
                    this.ResumeLayout(false);
                }
            }
        }
        /// <summary>
        /// 消息对象是否被选中
        /// </summary>
        public bool Checked
        {
            get
            {
                // Rows without a checkbox (centered or read-then-delete messages) always report
                // unchecked.
                return cb_check != null && cb_check.Checked;
            }
        }
        /// <summary>
        /// 内部点击事件
        /// </summary>
        internal event MouseEventHandler ContentMouseDown;
        /// <summary>
        /// 构造消息项
        /// </summary>
        /// <param name="messageObject"></param>
        public EQBaseControl(MessageObject messageObject)
        {
            // Only the message is stored here; no child control exists until InitializeComponent
            // runs.
            this.messageObject = messageObject;
        }
        /// <summary>
        /// Order matters. Avatar, nickname, content and frame each consume the datum returned by
        /// the previous step. The frame must follow the content because it is sized from
        /// content_width and content_height. The status markers come last because their placement
        /// reads bg_panel or the "item_content" control. For a left row the datum starts at (10,0).
        /// The avatar goes at x 15 and the datum becomes (51,5). The nickname goes at x 59 and the
        /// datum y becomes 22. The content goes at (65,26) and the frame at (55,21). The row height
        /// is the frame bottom + 6, plus 20 when there is a time label.
        /// </summary>
        public void InitializeComponent(ContextMenuStrip menuStrip)
        {
            this.SuspendLayout();
            bool isLeft = isLeftBubble;
            var local_datum = new Point(isLeft ? 10 : list_width - 10, 0);
            content_panel = new System.Windows.Forms.Panel();
            content_panel.Name = "content_panel";
            content_panel.SuspendLayout();
            #region  初始化控件
            if (AvailableTimeLabel())
            {
                DrawTimeLabel();
            }
            if (AvailableAvatar())
            {
                local_datum = DrawAvatar(local_datum, isLeft);
            }
            if (AvailableNickName())
            {
                local_datum = DrawNickName(local_datum, isLeft);
            }
            local_datum = DrawContent(local_datum, isLeft, menuStrip);
            if (AvailableBubbleFrame())
            {
                local_datum = DrawBubbleFrame(local_datum, isLeft, menuStrip);
            }
            if (AvailableRead())
            {
                DrawReadState(local_datum, isLeft);
            }
            if (AvailableRedPoint())
            {
                DrawRedPoint(local_datum, isLeft);
            }
            if (AvailableReadDel())
            {
                DrawReaddelIcon(local_datum, isLeft);
            }
            if (AvailableCheckbox())
            {
                DrawCheckBox();
                DrawAlphaPanel(local_datum);
                Controls.Add(cb_check);
                Controls.Add(al_panel);
            }
            #endregion
            Control maxheightCtrl = bg_panel == null ? content_panel.Controls["item_content"] : (Control)bg_panel;
            int content_panel_height = maxheightCtrl.Location.Y + maxheightCtrl.Height + 6;
            content_panel.Size = new Size(list_width, content_panel_height);
            content_panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            content_panel.ResumeLayout(false);
            this.Controls.Add(content_panel);
            int panel_content_x = 0;
            if (isLeft && MultiMode)
            {
                panel_content_x = 25;
            }
            if (tv_time != null)
            {
                content_panel.Location = new Point(panel_content_x, 20);
                this.Controls.Add(tv_time);
                content_panel_height += 20;
            }
            else
            {
                content_panel.Location = new Point(panel_content_x, 0);
            }
            this.Name = "message_item";
            this.Size = new Size(list_width, content_panel_height);
            this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            UpdatePanelZindex();
            this.ResumeLayout(false);
        }
        internal virtual bool AvailableCheckbox()
        {
            // Centered messages and read-then-delete messages get no checkbox or overlay, which
            // leaves the MultiMode setter nothing to toggle for them.
            return ContentAlign() != BubbleAlignment.Center && messageObject.isReadDel == 0;
        }
        internal virtual bool AvailableReadDel()
        {
            // The flame icon appears only for read-then-delete messages that are drawn as left or
            // right bubbles.
            return messageObject.isReadDel == 1 && ContentAlign() != BubbleAlignment.Center;
        }
        internal virtual bool AvailableRedPoint()
        {
            // By default no red point is created; a subclass returning true makes
            // InitializeComponent call DrawRedPoint.
            return false;
        }
        internal virtual bool AvailableRead()
        {
            // The read-state label exists only for one's own messages that are not mass messages
            // and not centered.
            if (messageObject.isMassMsg)
            {
                return false;
            }
            return messageObject.isMySend2 && ContentAlign() != BubbleAlignment.Center;
        }
        /// <summary>
        /// 可见性已读状态标签
        /// </summary>
        private bool VisiabelRead
        {
            get
            {
                // In a group the label is also hidden unless the conversation's ShowRead is 1.
                // This branch dereferences friend, so group rows need it set. In one-to-one chats
                // the label is always shown once it exists.
                return AvailableRead() && (messageObject.isGroup != 1 || friend.ShowRead == 1);
            }
        }
        internal virtual bool AvailableAvatar()
        {
            return ContentAlign() != BubbleAlignment.Center;
        }
        internal virtual bool AvailableNickName()
        {
            return show_nickname && ContentAlign() != BubbleAlignment.Center;
        }
        internal virtual bool AvailableBubbleFrame()
        {
            return ContentAlign() != BubbleAlignment.Center;
        }
        internal virtual bool AvailableTimeLabel()
        {
            return show_msg_time;
        }
        internal virtual bool IsCreatedSendRead()
        {
            return false;
        }
        internal virtual BubbleAlignment ContentAlign()
        {
            // Subclasses may return Center, which suppresses the avatar, nickname, frame, checkbox
            // and read markers and centers the content horizontally.
            return messageObject.isMySend2 ? BubbleAlignment.Right : BubbleAlignment.Left;
        }
        internal bool isLeftBubble
        {
            get
            {
                // Both Right and Center count as not left, so the coordinate helpers treat
                // centered rows with right-side arithmetic unless they check Center explicitly.
                return ContentAlign() == BubbleAlignment.Left;
            }
        }
        /// <summary>
        /// 子类项修改大小时通知父类更新绘制空间
        /// </summary>
        public SizeChangeedEvent ItemSizeChanged { get; internal set; }
        /// <summary>
        /// 绘制时间标签
        /// </summary>
        private void DrawTimeLabel()
        {
            // The label spans the full list width but is not added here. InitializeComponent adds
            // it to the row and moves content_panel down by its 20-pixel height.
            tv_time = new Label();
            tv_time.Name = "tv_time";
            tv_time.Size = new Size(list_width, 20);
            tv_time.TextAlign = ContentAlignment.MiddleCenter;
            tv_time.ForeColor = Color.FromArgb(128, 128, 128);
            tv_time.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            SetDataTimeLabel();
        }

        /// <summary>
        /// 绘制复选框
        /// </summary>
        private void DrawCheckBox()
        {
            // The checkbox y is 15 without a time label and 35 with one, the extra 20 being the
            // time label's height.
            int datum_y = tv_time == null ? 15 : 35;
            cb_check = new CheckBoxEx();
            cb_check.Name = "cb_check";
            cb_check.Text = "";
            cb_check.Size = new Size(20, 20);
            cb_check.Visible = MultiMode;
            cb_check.Location = new Point(10, datum_y);
            cb_check.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        }
        /// <summary>
        /// 绘制遮罩
        /// </summary>
        /// <param name="datumMark"></param>
        private void DrawAlphaPanel(Point datumMark)
        {
            int panel_y = tv_time == null ? 0 : 20;
            // The overlay covers from its top down to the final datum y plus the content height
            // plus 15. For example, datum y 22 and content height 40 give 77.
            int panel_height = datumMark.Y + content_height + 15;
            al_panel = new BubbleControl.AlphaPanel();
            al_panel.Name = "al_panel";
            al_panel.Size = new Size(list_width, panel_height);
            al_panel.Visible = MultiMode;
            al_panel.Location = new Point(0, panel_y);
            al_panel.MouseClick += MultiPanel_MouseClick;
            al_panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        }
        /// <summary>
        /// 绘制头像
        /// </summary>
        /// <param name="datumMark"></param>
        /// <returns></returns>
        private Point DrawAvatar(Point datumMark, bool isLeft)
        {
            // The 36-pixel avatar sits 5 pixels inside the datum: x 15 for a left row, and
            // list_width - 51 for a right row.
            int location_x = UpdateItemLocate(isLeft, datumMark.X, 36, 5);
            int location_y = 5;
            iv_head = new AvatarViewx();
            iv_head.Location = new System.Drawing.Point(location_x, location_y);
            iv_head.Name = "iv_head";
            iv_head.Size = new System.Drawing.Size(36, 36);
            iv_head.TabStop = false;
            iv_head.MouseClick += AvaterMouseClick;
            iv_head.Cursor = Cursors.Hand;
            UpdateItemAnchor(isLeft, iv_head);
            content_panel.Controls.Add(iv_head);
            //更新坐标
            datumMark.X = isLeft ? location_x + iv_head.Width : location_x;
            // Together with the X update before it, this moves the datum to the avatar's inner
            // edge and 5 pixels down, so later parts start beside the avatar.
            datumMark.Y += location_y;
            //更新数据
            string roomId = friend == null ? "" : friend.RoomId;
            // With no conversation the room id is empty. The role looked up for the sender is
            // passed on so the avatar loader can reflect it.
            int role = Dictionarys.MemberRoleDictionary.Instance.GetUserRole(messageObject.fromUserId, roomId);
            SetDataAvatar(role);
            return datumMark;
        }
        /// <summary>
        /// 绘制昵称
        /// </summary>
        /// <param name="datumMark"></param>
        /// <returns></returns>
        private Point DrawNickName(Point datumMark, bool isLeft)
        {
            // The nickname column is 150 wide and 8 pixels inside the datum. The datum X is not
            // advanced, so the content that follows is placed from the avatar edge, not from the
            // nickname.
            int location_x = UpdateItemLocate(isLeft, datumMark.X, 150, 8);
            int location_y = 3;
            tv_nickname = new Label();
            tv_nickname.AutoEllipsis = true;
            tv_nickname.Location = new System.Drawing.Point(location_x, location_y);
            tv_nickname.Name = "lab_name";
            tv_nickname.Size = new System.Drawing.Size(150, 20);
            tv_nickname.TabIndex = 1;
            tv_nickname.TabStop = false;
            tv_nickname.TextAlign = isLeft ? System.Drawing.ContentAlignment.MiddleLeft : System.Drawing.ContentAlignment.MiddleRight;
            tv_nickname.ForeColor = Color.Black;
            tv_nickname.Font = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            tv_nickname.ForeColor = Color.FromArgb(156, 156, 156);
            UpdateItemAnchor(isLeft, tv_nickname);
            content_panel.Controls.Add(tv_nickname);
            //更新坐标
            datumMark.Y = datumMark.Y + tv_nickname.Height - 3;
            //更新数据
            string name = Dictionarys.NicknameDictionary.Instance.GetUserName(messageObject.fromUserId, friend.RoomId, "");
            // The datum y grew by the label height minus 3, so the content starts just under the
            // name: 5 + 20 - 3 = 22.
            SetDataNickName(name);
            return datumMark;
        }
        /// <summary>
        /// 绘制内容
        /// </summary>
        /// <param name="datumMark"></param>
        /// <param name="isLeft"></param>
        /// <param name="menuStrip"></param>
        /// <returns></returns>
        private Point DrawContent(Point datumMark, bool isLeft, ContextMenuStrip menuStrip)
        {
            // The content control is requested once here. If it is null, nothing is added and the
            // datum is returned unchanged.
            Control content = ContentControl();
            if (content != null)
            {
                int margin = 0;
                int location_y = 0;
                // With a frame, the content sits 14 (left) or 12 (right) pixels from the datum and
                // 4 pixels lower. Against the frame's 4-pixel inset and width content + 14, a left
                // bubble gets gaps of 10 and 4 inside the frame and a right bubble gets 6 and 8.
                if (AvailableBubbleFrame())
                {
                    //有文本气泡边框
                    margin = isLeft ? 14 : 12;
                    location_y = 4;
                }
                else
                {
                    //无文本气泡边框
                    margin = 5;
                }
                // These sizes are recorded before the frame is drawn, because DrawBubbleFrame and
                // DrawAlphaPanel size themselves from them.
                content_width = content.Width;
                content_height = content.Height;
                int content_x = 0;
                if (ContentAlign() == BubbleAlignment.Center)
                {
                    location_y = 8;
                    // Centered content is placed at half the free width. For example, list_width
                    // 500 and content 200 give x 150. No context menu is attached to centered
                    // content.
                    content_x = (list_width - content_width) >> 1;
                }
                else
                {
                    content_x = UpdateItemLocate(isLeft, datumMark.X, content_width, margin);
                    content.ContextMenuStrip = menuStrip;
                }
                content.Location = new System.Drawing.Point(content_x, datumMark.Y + location_y);
                // The content takes the same color as the frame fill, so it blends into the
                // bubble.
                content.BackColor = GetBackColor(isLeft);
                content.TabStop = false;
                content.MouseClick += ContentMouseClick;
                BindContentMouseDown(content, menuStrip);
                UpdateItemAnchor(isLeft, content);
                // "item_content" is the key InitializeComponent and the UpdateLocate helpers use
                // to find the content when there is no frame.
                content.Name = "item_content";
                content_panel.Controls.Add(content);
            }
            return datumMark;
        }
        /// <summary>
        /// 气泡内容消息事件绑定。遍历控件绑定ContentMouseDown，避免控件太深出现事件无响应。
        /// </summary>
        /// <param name="content"></param>
        private void BindContentMouseDown(Control content, ContextMenuStrip menuStrip)
        {
            // Every nested control forwards its MouseDown through ItemMouseDown, so
            // ContentMouseDown fires with this row as sender whichever descendant was pressed.
            // RichTextBox children are given the menu directly.
            content.MouseDown += ItemMouseDown;
            foreach (Control c in content.Controls)
            {
                BindContentMouseDown(c, menuStrip);
                //RichTextBox控件右键菜单防止一直无效情况
                if (c is RichTextBox)
                {
                    c.ContextMenuStrip = menuStrip;
                }
            }
        }
        /// <summary>
        /// 绘制容器
        /// </summary>
        /// <param name="datumMark"></param>
        /// <param name="isLeft"></param>
        private Point DrawBubbleFrame(Point datumMark, bool isLeft, ContextMenuStrip menuStrip)
        {
            // The frame is 14 wider and 10 taller than the content, with corner radius 8.
            // Direction 0 is used for left bubbles and 1 for right bubbles.
            bg_panel = new TextFramePanel();
            bg_panel.Radius = 8;
            bg_panel.Direction = isLeft ? 0 : 1;
            bg_panel.Name = "bg_panel";
            bg_panel.Size = new System.Drawing.Size(content_width + 14, content_height + 10);
            bg_panel.BackColor = System.Drawing.Color.Transparent;
            bg_panel.ContextMenuStrip = menuStrip;
            Color alignBackColor = GetBackColor(isLeft);
            // The border is light grey when the fill is white, which is the default for left
            // bubbles, and white otherwise.
            Color borderColor = alignBackColor == System.Drawing.Color.White ? Color.FromArgb(218, 218, 218) : Color.White;
            bg_panel.ChangeFillColor(alignBackColor, borderColor);
            // The frame sits 4 pixels inside the datum and 1 pixel above it. Its far edge then
            // becomes the new datum X.
            int panel_x = UpdateItemLocate(isLeft, datumMark.X, bg_panel.Width, 4);
            bg_panel.Location = new System.Drawing.Point(panel_x, datumMark.Y - 1);
            UpdateItemAnchor(isLeft, bg_panel);
            content_panel.Controls.Add(bg_panel);
            //更新坐标
            datumMark.X = isLeft ? panel_x + bg_panel.Width : panel_x;
            return datumMark;
        }
        /// <summary>
        /// 绘制已读状态
        /// </summary>
        /// <param name="datumMark"></param>
        /// <param name="isLeft"></param>
        /// <returns></returns>
        private Point DrawReadState(Point datumMark, bool isLeft)
        {
            // The label starts at 20x20. SetDataReadSatate sizes it and calls UpdateLocateTopLeft
            // to place it beside the frame or content, so the frame must already exist.
            tv_read = new Label();
            tv_read.Name = "tv_read";
            tv_read.Size = new Size(20, 20);
            tv_read.BackColor = Color.Transparent;
            tv_read.TextAlign = isLeft ? ContentAlignment.TopLeft : ContentAlignment.TopRight;
            tv_read.ForeColor = Color.FromArgb(30, 30, 30);
            tv_read.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            tv_read.MouseClick += ReadStateMouseClick;
            tv_read.Visible = VisiabelRead;
            UpdateItemAnchor(isLeft, tv_read);
            content_panel.Controls.Add(tv_read);
            SetDataReadSatate(messageObject.isSend, messageObject.isRead, messageObject.readPersons);
            return datumMark;
        }
        /// <summary>
        /// 绘制未读红点
        /// </summary>
        /// <param name="datumMark"></param>
        /// <param name="isLeft"></param>
        /// <returns></returns>
        private Point DrawRedPoint(Point datumMark, bool isLeft)
        {
            iv_point = new PictureBox();
            iv_point.Name = "iv_point";
            iv_point.SizeMode = PictureBoxSizeMode.Zoom;
            iv_point.Size = new Size(10, 10);
            iv_point.BackColor = Color.Transparent;
            // The dot is placed beside the bubble by UpdateLocateMiddleLeft and is re-placed
            // whenever the read state or the content size changes.
            UpdateLocateMiddleLeft(iv_point);
            UpdateItemAnchor(isLeft, iv_point);
            content_panel.Controls.Add(iv_point);
            SetDataRedPoint();
            return datumMark;
        }
        /// <summary>
        /// 绘制阅后即焚图标
        /// </summary>
        /// <param name="datumMark"></param>
        /// <param name="isLeft"></param>
        /// <returns></returns>
        private Point DrawReaddelIcon(Point datumMark, bool isLeft)
        {
            // The flame label is 60 wide on left rows and 30 wide on right rows. Its image is set
            // only while ReadDelTime is 0.
            var iw = isLeft ? 60 : 30;
            tv_readdel = new Label();
            tv_readdel.Name = "iv_readdel";
            tv_readdel.Size = new Size(iw, 20);
            tv_readdel.BackColor = Color.Transparent;
            tv_readdel.TextAlign = isLeft ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleRight;
            tv_readdel.ImageAlign = isLeft ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleRight;
            UpdateItemAnchor(isLeft, tv_readdel);
            UpdateLocateMiddleLeft(tv_readdel);
            content_panel.Controls.Add(tv_readdel);
            if (messageObject.ReadDelTime==0)
            {
                SetDataReadDel();
            }
            return datumMark;
        }

        private void CreateAvateContextMenu()
        {
            var obj = messageObject;
            //仅支持群会话消息
            if (obj.isGroup == 0)
            {
                return;
            }
            //自己不生成@
            if (obj.isMySend2)
            {
                return;
            }
            string nickname = Dictionarys.NicknameDictionary.Instance.GetUserName(messageObject.fromUserId, friend.RoomId, "");
            ToolStripMenuItem menuItem = new ToolStripMenuItem();
            menuItem.Name = "tsmiAt";
            menuItem.Text = string.Format("@{0} ", nickname);
            menuItem.AccessibleName = messageObject.fromUserId;
            menuItem.Click += AvateContextMenu_MouseClick;
            ContextMenuStripEx contextMenu = new ContextMenuStripEx();
            contextMenu.AutoSize = true;
            contextMenu.Items.Add(menuItem);
            iv_head.ContextMenuStrip = contextMenu;
        }

        /// <summary>
        /// 消息点击拦截事件
        /// </summary>
        /// <returns>是否拦截事件</returns>
        internal virtual bool OnClickInterceptEvent()
        {
            // Returning true consumes a left click on the content, so ContentMouseClick does not
            // raise this row's MouseClick.
            return false;
        }
        /// <summary>
        /// 消息重发
        /// </summary>
        internal virtual void OnClickResendMessage()
        {
            // Resend puts the message back to pending (isSend 0) with reSendCount 3 and a fresh
            // send time, and shows the loading image before handing it to the message manager.
            // This is reached only through the read-state label's click, so tv_read exists.
            messageObject.isSend = 0;
            messageObject.reSendCount = 3;
            messageObject.timeSend = TimeUtils.CurrentTimeDouble();
            Image loadImg = BubbleUtils.StateImage("msg_state_load", tv_read.Size);
            tv_read.Image = loadImg;
            ChatMessageManager.SendMessage(messageObject);
        }
        internal virtual void AvaterMouseClick(object sender, MouseEventArgs e)
        {
            // A left click opens the member card; any other button builds the @ menu.
            if (e.Button == MouseButtons.Left)
            {
                if (messageObject.fromUserId == "1101")
                {
                    return;
                }
                int role = 0;
                // In a group whose AllowSendCard is 0, viewers who are not manager or master are
                // stopped when opening another member's card. The role found here is passed on to
                // ShowMemberData; otherwise it stays 0.
                if (messageObject.isGroup == 1)
                {
                    Friend grp = FriendDao.Instance.GetByUserId(friend.UserId);
                    if (grp != null && grp.AllowSendCard == 0 && !messageObject.isMySend2)
                    {
                        RoomMember myRoomMember = new RoomMember { roomId = grp.RoomId, userId = Applicate.MyAccount.userId };
                        role = myRoomMember.GetRoleByUserId();
                        if (role != (int)MemberRole.Manager && role != (int)MemberRole.Master)
                        {
                            Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("private_chat_is_not_allowed_in_the_current_group", "当前群组禁止私聊"), true);
                            return;
                        }
                    }
                }
                var view = new FrmMemberBasic();
                if (messageObject.isGroup == 1)
                {
                    view.ShowMemberData(messageObject.fromUserId, friend.UserId, role);
                }
                else
                {
                    view.BandMemberData(messageObject.fromUserId);
                }
            }
            else
            {
                CreateAvateContextMenu();
            }
        }
        internal virtual void ContentMouseClick(object sender, MouseEventArgs e)
        {
            // A left click first removes the red point. It then raises this row's MouseClick
            // unless a subclass intercepts it. Other buttons are always forwarded.
            if (e.Button == MouseButtons.Left)
            {
                DisposeRedPoint();
                if (!OnClickInterceptEvent())
                {
                    this.OnMouseClick(e);
                }
            }
            else
            {
                this.OnMouseClick(e);
            }
        }
        internal virtual void ItemMouseDown(object sender, MouseEventArgs e)
        {
            if (ContentMouseDown != null)
            {
                // The event is re-raised with this row as sender, not the child control that
                // received the press.
                ContentMouseDown(this, e);
            }
        }
        internal virtual void ReadStateMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A failed message (isSend -1) is resent on click. A sent group message opens the
                // read list only when ShowRead is 1.
                if (messageObject.isSend == -1)
                {
                    OnClickResendMessage();
                }
                else if (messageObject.isSend == 1 && messageObject.isGroup == 1 && friend.ShowRead == 1)
                {
                    OnClickOpenReadlist();
                }
            }
        }
        #region 事件 
        private void MultiPanel_MouseClick(object sender, MouseEventArgs e)
        {
            if (cb_check != null)
            {
                // In multi mode the overlay covers the content, so a click anywhere on it toggles
                // this row's checkbox.
                cb_check.Checked = !cb_check.Checked;
            }
        }
        private void AvateContextMenu_MouseClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            var nickName = item.Text;
            string account = item.AccessibleName;
            RoomMember member = new RoomMember();
            member.userId = account;
            // The menu text "@name " loses its leading @ but keeps the trailing space, so the
            // input box receives "name " with the sender id.
            member.nickName = nickName.Remove(0, 1);
            Messenger.Default.Send<RoomMember>(member, "APPEND_INPUT_AT_TEXT");
        }
        private void OnClickOpenReadlist()
        {
            // Any open read-list window is closed and a new one is shown, so only one exists at a
            // time. Data is requested after Show, starting at 0.
            var vw = Applicate.GetWindow<FrmReadedList>();
            if (vw != null)
            {
                vw.Close();
            }
            vw = new FrmReadedList();
            vw.messageObject = messageObject;
            vw.GetFriend = friend;
            vw.Show();
            vw.HttpGetData(0);
        }
        #endregion
        #region 设置数据
        public virtual void SetDataTimeLabel()
        {
            // Requires tv_time, which exists only when AvailableTimeLabel allowed DrawTimeLabel to
            // run.
            tv_time.Text = TimeUtils.ChatMessageTime(messageObject.timeSend);
        }
        public virtual void SetDataAvatar(int role)
        {
            string nickname = Dictionarys.NicknameDictionary.Instance.GetUserName(messageObject.fromUserId, friend.RoomId, "");
            string UserId = messageObject.fromUserId;
            // The avatar text falls back to the message's own fromUserName when the nickname
            // dictionary has no name for this room.
            string avatarIcon = UIUtils.IsNull(nickname) ? messageObject.fromUserName : nickname;
            AvatarLoader.Instance.DisplayAvatar(UserId, avatarIcon, iv_head, role);
        }
        public virtual void SetDataNickName(string name)
        {
            if (tv_nickname != null)
            {
                tv_nickname.Text = UIUtils.IsNull(name) ? messageObject.fromUserName : name;
            }
        }
        public virtual void SetDataRedPoint()
        {
            iv_point.Image = BubbleUtils.StateImage("msg_tip_point", iv_point.Size);
        }
        public virtual void DisposeRedPoint()
        {
            //点击释放资源
            if (iv_point != null)
            {
                //红点图标提示
                this.content_panel.Controls.Remove(iv_point);
                iv_point.Dispose();
                iv_point = null;
            }
        }
        public void SetDataReadCount(bool show, int readCount)
        {
            if (tv_read != null)
            {
                // ShowRead is changed only when it differs from the requested state. For example,
                // show = true with ShowRead 0 sets it to 1 and recomputes the label's visibility.
                if (friend.ShowRead == (show ? 0 : 1))
                {
                    friend.ShowRead = (show ? 1 : 0);
                    tv_read.Visible = VisiabelRead;
                }
            }
        }
        public virtual void SetDataReadSatate(int isSend, int isRead, int readCount)
        {
            if (tv_read == null)
            {
                return;
            }
            // A sent message shows text: "read (n)" at width 60 in groups with ShowRead 1, empty
            // text in other groups, and read or unread in one-to-one chats. Any other state shows
            // a 20x20 icon, fail for -1 and loading otherwise.
            if (isSend == 1)
            {
                tv_read.Image = null;
                tv_read.Size = new Size(40, 20);
                if (messageObject.isGroup == 1)
                {
                    if (friend.ShowRead == 1)
                    {
                        tv_read.Visible = true;
                        tv_read.Text = string.Format(LanguageXmlUtils.GetValue("people", "已读({0})"), readCount);
                        tv_read.Width = 60;
                    }
                    else
                    {
                        tv_read.Text = "";
                    }
                }
                else
                {
                    tv_read.Visible = true;
                    tv_read.Text = isRead == 1 ? LanguageXmlUtils.GetValue("read", "已读") : LanguageXmlUtils.GetValue("unread", "未读");
                    // In one-to-one chats the label is widened to 60 only when the language tag is
                    // "en"; other languages keep width 40.
                    if (Applicate.LANGUAGE_TAG == "en")
                    {
                        tv_read.Width = 60;
                    }
                }
            }
            else
            {
                tv_read.Visible = true;
                tv_read.Text = "";
                tv_read.Size = new Size(20, 20);
                if (isSend == -1)
                {
                    Image failImg = BubbleUtils.StateImage("msg_state_fail", tv_read.Size);
                    tv_read.Image = failImg;
                }
                else
                {
                    Image loadImg = BubbleUtils.StateImage("msg_state_load", tv_read.Size);
                    tv_read.Image = loadImg;
                }
            }
            // The label's size may have changed, so all three markers are re-placed against the
            // frame or content.
            UpdateLocateTopLeft(tv_read);
            UpdateLocateMiddleLeft(tv_readdel);
            UpdateLocateMiddleLeft(iv_point);
        }
        public virtual void SetDataReadDel()
        {
            // The flame image is always made at 20x20, matching the label height.
            Image img = BubbleUtils.StateImage("msg_state_fire", new Size(20, 20));
            tv_readdel.Image = img;
        }
        #endregion
        #region 颜色
        public virtual System.Drawing.Color GetBackColor(bool isLeft)
        {
            // Left bubbles are white and right bubbles use the configured bubble color. This value
            // drives the content background and the frame border choice.
            if (isLeft)
            {
                return System.Drawing.Color.White;
            }
            else
            {
                return Applicate.BubbColor;
            }
        }
        #endregion
        #region 消息操作
        internal virtual void SendReadMessage(bool isClick = true)
        {
            // A receipt is for a message received: the isRead of one's own message is the peer's.
            if (messageObject.isRead == 0 && friend != null && !messageObject.isMySend2)
            {
                ChatMessageManager.SendReadMessage(friend, messageObject, friend.Role);
            }
        }
        #endregion
        #region 更新绘制坐标
        private void UpdateLocateTopLeft(Control control)
        {
            if (control == null)
            {
                return;
            }
            int margin = 3;
            BubbleAlignment align = ContentAlign();
            Control ref_ctrl = bg_panel == null ? content_panel.Controls["item_content"] : (Control)bg_panel;
            int target_y = 0;
            // Sent messages align the marker near the reference top, at y -2, or -6 when a flame
            // icon is also present. Other states center it vertically: reference height 50 and
            // marker height 20 give y 15.
            if (messageObject.isSend == 1)
            {
                target_y = AvailableReadDel() ? -6 : -2;
            }
            else
            {
                target_y = (ref_ctrl.Height - control.Height) >> 1;
            }
            // On right rows the marker ends 3 pixels left of the reference's left edge. On left
            // rows it starts 3 pixels inside that edge. Centered rows are not moved.
            if (align == BubbleAlignment.Right)
            {
                int target_x = ref_ctrl.Location.X - control.Width - margin;
                control.Location = new Point(target_x, ref_ctrl.Location.Y + target_y);
            }
            else if (align == BubbleAlignment.Left)
            {
                int target_x = ref_ctrl.Location.X + margin;
                control.Location = new Point(target_x, ref_ctrl.Location.Y + target_y);
            }
        }
        private void UpdateLocateMiddleLeft(Control control)
        {
            if (control == null)
            {
                return;
            }
            // The gap is 3 for sent messages and 23 otherwise, which leaves room for the 20-pixel
            // status icon between the bubble and this marker.
            int margin = messageObject.isSend == 1 ? 3 : 23;
            BubbleAlignment align = ContentAlign();
            Control ref_ctrl = bg_panel == null ? content_panel.Controls["item_content"] : (Control)bg_panel;
            var target_y = (ref_ctrl.Height - control.Height) >> 1;
            // For bubbles at most 42 tall whose read label is visible, the marker drops 7 pixels
            // to clear the top-aligned read text.
            int read_plus = ref_ctrl.Height <= 42 && messageObject.isSend == 1 && VisiabelRead ? 7 : 0;
            if (align == BubbleAlignment.Right)
            {
                int target_x = ref_ctrl.Location.X - control.Width - margin;
                control.Location = new Point(target_x, ref_ctrl.Location.Y + target_y + read_plus);
            }
            else if (align == BubbleAlignment.Left)
            {
                int target_x = ref_ctrl.Location.X + ref_ctrl.Width + margin;
                control.Location = new Point(target_x, ref_ctrl.Location.Y + target_y + read_plus);
            }
        }
        private int UpdateItemLocate(bool isLeft, int datumX, int width, int margin)
        {
            // The result is always the control's left edge. For example, datum 490, width 36 and
            // margin 5 give 449 on the right and 495 on the left.
            return isLeft ? datumX + margin : datumX - width - margin;
        }
        internal void UpdateItemAnchor(bool isLeft, Control control)
        {
            if (isLeft)
            {
                control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            }
            else
            {
                // Centered content gets Anchor None so it stays centered when the row is resized;
                // right-side parts stick to the right edge.
                if (ContentAlign() == BubbleAlignment.Center)
                {
                    control.Anchor = AnchorStyles.None;
                }
                else
                {
                    control.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                }
            }
        }
        private void UpdateItemMove(bool isLeft, Control control, int move_x, int locate_y = int.MinValue)
        {
            if (control != null)
            {
                // The control moves inward by move_x: rightward on left rows and leftward on right
                // rows. int.MinValue as locate_y keeps the current Y.
                var target_x = isLeft ? control.Location.X + move_x : control.Location.X - move_x;
                var taget_point = control.Location;
                taget_point.X = target_x;
                //昵称高度可变
                if (locate_y != int.MinValue)
                {
                    taget_point.Y = locate_y;
                }
                control.Location = taget_point;
            }
        }
        private void UpdatePanelZindex()
        {
            // The frame, nickname and red point go to the back, so the content control stays drawn
            // above the frame.
            if (bg_panel != null)
            {
                bg_panel.SendToBack();
            }
            if (tv_nickname != null)
            {
                tv_nickname.SendToBack();
            }
            if (iv_point != null)
            {
                iv_point.SendToBack();
            }
            // In multi mode the overlay is raised and then the checkbox, leaving the checkbox
            // above the overlay. Otherwise content_panel is raised over the overlay.
            if (MultiMode)
            {
                if (al_panel != null)
                {
                    al_panel.BringToFront();
                }
                if (cb_check != null)
                {
                    cb_check.BringToFront();
                }
            }
            else
            {
                content_panel.BringToFront();
            }
        }
        #endregion
        internal void ChangeContentSize(int new_width, int new_height, Control content)
        {
            // Nothing changes unless the width or the height differs from the recorded size. The
            // recorded fields are updated only at the end, so the comparisons below still see the
            // old size.
            if (content_width != new_width || new_height != content_height)
            {
                #region 更新已有控件，已读标签位置
                // The panel height is the reference top + new height + 5, plus 10 with a frame.
                // For example, frame y 21 and height 60 give 96.
                int panel_height = (bg_panel == null ? content : (Control)bg_panel).Location.Y + new_height + 5;
                content_panel.SuspendLayout();
                this.SuspendLayout();
                content.Size = new Size(new_width, new_height);
                // Right-aligned content keeps its right edge. For example, going from 100 to 140
                // wide shifts x by -40. The frame gets the same shift below.
                if (content_width != new_width && ContentAlign() == BubbleAlignment.Right)
                {
                    int mark_x = content_width - new_width;
                    content.Location = new Point(content.Location.X + mark_x, content.Location.Y);
                }
                if (bg_panel != null)
                {
                    bg_panel.Size = new Size(new_width + 14, new_height + 10);
                    panel_height += 10;
                    if (content_width != new_width && ContentAlign() == BubbleAlignment.Right)
                    {
                        int mark_x = content_width - new_width;
                        bg_panel.Location = new Point(bg_panel.Location.X + mark_x, bg_panel.Location.Y);
                    }
                }
                content_panel.Height = panel_height;
                if (al_panel != null)
                {
                    // The overlay follows the new panel height so it still covers the whole bubble
                    // in multi mode.
                    al_panel.Height = panel_height;
                }
                UpdateLocateTopLeft(tv_read);
                UpdateLocateMiddleLeft(tv_readdel);
                UpdateLocateMiddleLeft(iv_point);
                content_panel.ResumeLayout(true);
                this.ResumeLayout(true);
                #endregion
                #region 消息Item更改尺寸
                if (tv_time != null)
                {
                    // The time label adds 20 pixels above the content panel.
                    this.Height = panel_height + 20;
                    tv_time.Location = new Point(0, 0);
                }
                else
                {
                    this.Height = panel_height;
                }
                this.content_height = new_height;
                this.content_width = new_width;
                if (ItemSizeChanged!=null)
                {
                    // Listeners receive the message, the new content width and the row height plus
                    // 1.
                    ItemSizeChanged(messageObject, new_width, this.Height + 1);
                }
                #endregion
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
