/*
 * Fills one fixed card-style chat bubble for many message kinds: red packets, transfers, user
 * cards, group key requests, meeting and live invitations, location sharing, company and group
 * invitations, join requests and links. Each Set...Data method writes the caption (tv_tip), the
 * main text (tv_name) and the icon, and may also set the subline and the action label tv_click.
 * The subline goes through SubText, which also realigns the name. Once an invitation is used or
 * expired, DisableClick greys out the action label. Clicks on any child label or the icon are
 * raised again as clicks of the card itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Properties;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleControl
{
    public partial class CardInfoLayout : UserControl
    {
        public CardInfoLayout()
        {
            InitializeComponent();

            // The children cover most of the card, so their Click and MouseClick are raised again
            // on the card; without this, handlers attached to the card would miss clicks that land
            // on a child.
            tv_line.MouseClick += Parent_MouseClick;
            tv_sub.MouseClick += Parent_MouseClick;
            tv_tip.MouseClick += Parent_MouseClick;
            tv_name.MouseClick += Parent_MouseClick;
            tv_click.MouseClick += Parent_MouseClick;
            iv_icon.MouseClick += Parent_MouseClick;
            iv_icon.Click += Parent_Click;
            tv_line.Click += Parent_Click;
            tv_sub.Click += Parent_Click;
            tv_tip.Click += Parent_Click;
            tv_name.Click += Parent_Click;
            tv_click.Click += Parent_Click;

            tv_click.Text = LanguageXmlUtils.GetValue("click_to_join", "点击加入");
        }
        private void Parent_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }
        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }
        private void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }
        /// <summary>
        /// The getter reports "" whenever the subline is hidden.
        /// </summary>
        public string SubText
        {
            get
            {
                if (this.tv_sub.Visible)
                {
                    return tv_sub.Text;
                }
                return "";
            }
            set
            {
                // An empty value hides the subline and centers the name vertically. A non-empty
                // value shows it, moves the name to the top, and brings tv_sub to the front,
                // because the designer's 41 px tv_name box starting at y=12 overlaps tv_sub at
                // y=35.
                if (string.IsNullOrEmpty(value))
                {
                    tv_name.TextAlign = ContentAlignment.MiddleLeft;
                    tv_sub.Visible = false;
                }
                else
                {
                    tv_name.TextAlign = ContentAlignment.TopLeft;
                    tv_sub.Visible = true;
                    tv_sub.BringToFront();
                }
                tv_sub.Text = value;
            }
        }
        /// <summary>
        /// The status subline is written only when receive is true; otherwise SubText keeps
        /// whatever it held before.
        /// </summary>
        public void SetRedPackageData(string dest, bool isMysend, bool receive)
        {
            if (receive)
                SubText = isMysend ? "已被领取" : "已领取";
            tv_tip.Text = "红包消息";
            // An empty dest falls back to the default greeting.
            tv_name.Text = UIUtils.IsNull(dest) ? "恭喜发财，大吉大利" : dest;
            tv_name.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.iv_icon.Image = Resources.homngbao;
            this.iv_icon.SizeMode = PictureBoxSizeMode.CenterImage;
            // Shrinks the name from the designer's 41 px to a single ellipsized line.
            tv_name.Height = 25;
            tv_name.AutoEllipsis = true;
            // 0.75 × 255 = 191.25, which Convert.ToInt32 rounds to 191; the labels become white at
            // that alpha and the divider becomes white at alpha 80.
            int opacity = Convert.ToInt32(0.75f * 255);
            tv_line.BackColor = Color.FromArgb(80, 255, 255, 255);
            tv_sub.ForeColor = Color.FromArgb(opacity, 255, 255, 255);
            tv_tip.ForeColor = Color.FromArgb(opacity, 255, 255, 255);
            tv_name.ForeColor = Color.FromArgb(opacity, 255, 255, 255);
        }
        /// <summary>
        /// When dest is empty or the transfer was received, the subline shows a status text chosen
        /// by direction (isMysend) and by receive; otherwise dest itself is shown.
        /// </summary>
        public void SetTransferData(float money, string dest, bool isMysend, bool receive)
        {
            if (UIUtils.IsNull(dest) | receive)
            {
                if (isMysend)
                    SubText = receive ? "已被接收" : "你发起了一笔转账";
                else
                    SubText = receive ? "已收款" : "对方发起了一笔转账";
            }
            else
            {
                SubText = dest;
            }

            tv_tip.Text = "转账消息";
            // N2 uses the current culture's grouping, so 1234.5 is shown as "￥1,234.50" under an
            // en-US culture.
            tv_name.Text = string.Format("￥{0:N2}", money);
            tv_name.Font = new Font("微软雅黑", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            int opacity = Convert.ToInt32(0.75f * 255);
            tv_line.BackColor = Color.FromArgb(100, 255, 255, 255);
            tv_sub.ForeColor = Color.FromArgb(opacity, 255, 255, 255);
            tv_tip.ForeColor = Color.FromArgb(opacity, 255, 255, 255);
            tv_name.ForeColor = Color.FromArgb(opacity, 255, 255, 255);

            this.iv_icon.Image = Resources.transfer_two_icon;
            this.iv_icon.SizeMode = PictureBoxSizeMode.CenterImage;
        }
        public void SetUserCardData(string userId, string nickName)
        {
            tv_tip.Text = "个人名片";
            tv_name.Text = nickName;
            this.iv_icon.SizeMode = PictureBoxSizeMode.CenterImage;
            AvatarLoader.Instance.DisplayAvatar(userId, nickName, this.iv_icon, 0);
        }

        /// <summary>
        /// When sended is true, the action label is shown disabled with the key-sent text.
        /// </summary>
        internal void SetChatKeyData(string userId, string fromUserName, bool sended = false)
        {
            this.iv_icon.SizeMode = PictureBoxSizeMode.CenterImage;
            AvatarLoader.Instance.DisplayAvatar(userId, fromUserName, this.iv_icon, 0);
            this.tv_tip.Text = "请求群组通信密钥";
            tv_name.Text = "发送密钥";
            if (sended) DisableClick("已发送密钥");
        }

        /// <summary>
        /// The caption is the meeting type followed by the localized "invite" text. The action
        /// label is shown, and it is disabled with the default tip when isDownload is 1.
        /// </summary>
        internal void SetMeetingData(MessageObject msg)
        {
            string meetingType = GetMeetingData(msg);
            tv_tip.Text = meetingType + LanguageXmlUtils.GetValue("invite", "邀请");
            AvatarLoader.Instance.DisplayAvatar(msg.fromUserId, msg.fromUserName, this.iv_icon, 0);
            tv_name.Text = string.Format(LanguageXmlUtils.GetValue("invites_you_to_join", "{0}邀请你加入{1}"), msg.fromUserName, meetingType);
            tv_click.Visible = true;
            if (msg.isDownload == 1) DisableClick();
        }
        /// <summary>
        /// msg.fileSize holds the meeting kind here: 1 video meeting, 2 walkie-talkie, 3 video
        /// class, 4 chat room. Any other value, including 0, falls through to audio meeting.
        /// </summary>
        internal string GetMeetingData(MessageObject msg)
        {
            string meetingType = "";
            switch (msg.fileSize)
            {
                case 1:
                    meetingType = LanguageXmlUtils.GetValue("video_meet", "视频会议");
                    break;
                case 2:
                    meetingType = LanguageXmlUtils.GetValue("tip_speank_chat", "对讲机");
                    break;
                case 3:
                    meetingType = LanguageXmlUtils.GetValue("class_meet", "视频课堂");
                    break;
                case 4:
                    meetingType = LanguageXmlUtils.GetValue("chat_room", "聊天室");
                    break;
                default:
                    meetingType = LanguageXmlUtils.GetValue("audio_meet", "语音会议");
                    break;
            }
            return meetingType;
        }
        internal void SetLiveData(MessageObject msg)
        {
            // The sender name and content are joined with no separator.
            tv_name.Text = msg.fromUserName + msg.content;
            this.tv_tip.Text = LanguageXmlUtils.GetValue("live_invitation", "直播邀请");
            this.tv_click.Visible = true;
            AvatarLoader.Instance.DisplayAvatar(msg.fromUserId, msg.fromUserName, this.iv_icon, 0);
            if (msg.isDownload == 1) DisableClick();
        }
        /// <summary>
        /// Unlike the other invitations, this one never disables the action label.
        /// </summary>
        internal void SetLocationShareData(MessageObject msg)
        {
            this.tv_tip.Text = LanguageXmlUtils.GetValue("location_sharing", "位置共享");
            tv_name.Text = string.Format(LanguageXmlUtils.GetValue("invites_share_location", "{0}邀请你位置共享"), msg.fromUserName);
            tv_click.Visible = true;
            AvatarLoader.Instance.DisplayAvatar(msg.fromUserId, msg.fromUserName, this.iv_icon, 0);
        }

        internal void SetCompanyData(MessageObject msg)
        {
            this.iv_icon.Image = Resources.ic_Company;
            tv_name.Text = msg.content;
            this.tv_tip.Text = "公司邀请";
            this.tv_click.Visible = true;
            // isDownload 1 marks the invitation as joined and -1 as expired; any other value
            // leaves the label enabled.
            if (msg.isDownload == 1)
            {
                DisableClick("已加入");
                return;
            }
            if (msg.isDownload == -1)
                DisableClick("已失效");
        }
        /// <summary>
        /// For own sends the local user is the inviter and the action label is hidden; for received
        /// ones the sender invites the local user and the label is shown.
        /// </summary>
        internal void SetRoomVerityData(MessageObject msg)
        {
            string fromName;
            string toName;

            if (msg.IsMySend())
            {
                fromName = "你";
                toName = msg.toUserName;
                tv_click.Visible = false;
            }
            else
            {
                fromName = msg.fromUserName;
                toName = "你";
                tv_click.Visible = true;
            }
            // The group avatar is drawn from objectId and fileName.
            AvatarLoader.Instance.DisplayGroupAvatar(msg.objectId, msg.fileName, this.iv_icon);
            tv_name.Text = string.Format("{0}邀请{1}加入群聊\n{2}", fromName, toName, msg.content);
            this.tv_tip.Text = "群组邀请";
            // DisableClick makes the label visible again, so an own send with isDownload 1 also
            // shows the disabled tip.
            if (msg.isDownload == 1)
                DisableClick();
        }
        /// <summary>
        /// Received requests get a confirm action; isDownload 1 then replaces it with the expired
        /// tip, shown even for own sends.
        /// </summary>
        internal void SetRoomManagerConfrimData(MessageObject msg)
        {
            if (msg.IsMySend() == false)
            {
                tv_click.Visible = true;
                tv_click.Text = "去确认";
            }
            else
                tv_click.Visible = false;
            this.iv_icon.Image = Resources.avatar_group;
            tv_name.Text = msg.content;
            tv_tip.Text = "申请加群";
            if (msg.isDownload == 1)
                DisableClick("已过期");
        }
        internal void SetLinkData(ImageTextData data)
        {
            this.iv_icon.SizeMode = PictureBoxSizeMode.CenterImage;
            tv_name.Text = data.title;
            // The image is loaded without cache. The callback clips it to the icon's size and sets
            // it as a zoomed BackgroundImage, not as Image.
            ImageLoader.Instance.Load(data.img).NoCache().Into((image, path) =>
            {
                this.iv_icon.BackgroundImageLayout = ImageLayout.Zoom;
                this.iv_icon.BackgroundImage = EQControlManager.ClipImage(image, iv_icon.Width, iv_icon.Height);
            });
            this.tv_tip.Text = "[链接]";
            // Leaves an empty, disabled action label visible, so a link card offers no join
            // action.
            DisableClick("");
        }

        internal void DisableClick()
        {
            DisableClick("邀请已失效");
        }
        /// <summary>
        /// A disabled label gets no mouse events, so clicks on tv_click stop being forwarded to the
        /// card.
        /// </summary>
        internal void DisableClick(string tip)
        {
            tv_click.Visible = true;
            tv_click.Enabled = false;
            tv_click.Text = tip;
        }
    }
}
