using System;
using System.Drawing;
using System.Windows.Forms;
using MediaLibrary;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// A live room's window: the room's name, notice and host in usertitle, the stream's area, and the
    /// room's chat (the live's jid, joined on the socket while the window is open).
    /// Broadcasting (modes 0 and 2: the host's camera and microphone, or an OBS push) and playing a
    /// stream (modes 1 and 3) need a streaming library and a video renderer that can't be had here:
    /// the video area is a plain stand-in panel that names the stream and the devices.
    /// Closing the window leaves the room, records Applicate.ColseLiveTime and frees the room's card;
    /// "关闭直播" (the host, or an admin when usertitle.isShowCloseLive) also ends the live for the room.
    /// </summary>
    public class FrmLive : FrmBase
    {
        /// <summary>The room's title strip; isShowCloseLive shows its close-live button.</summary>
        public readonly LiveTitle usertitle = new LiveTitle();

        private readonly Label lblVideo = new Label();
        private readonly ListBox lstChat = new ListBox();
        private readonly TextBox txtInput = new TextBox();
        private readonly BaseControls.ButtonEx btnSend = new BaseControls.ButtonEx();

        private LiveCardBean liveCard;
        private Friend liveRoom;
        private bool isAnchor;

        public FrmLive()
        {
            Text = "直播间";
            TitleNeed = false;
            BackColor = Color.White;
            ClientSize = new Size(960, 600);
            MinimumSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterScreen;
            Icon = Icon.FromHandle(Properties.Resources.Icon.Handle);

            lblVideo.Dock = DockStyle.Fill;
            lblVideo.BackColor = Color.FromArgb(30, 30, 30);
            lblVideo.ForeColor = Color.FromArgb(187, 187, 187);
            lblVideo.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblVideo.TextAlign = ContentAlignment.MiddleCenter;

            lstChat.Dock = DockStyle.Fill;
            lstChat.BorderStyle = BorderStyle.None;
            lstChat.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lstChat.HorizontalScrollbar = true;
            txtInput.Dock = DockStyle.Fill;
            txtInput.Font = lstChat.Font;
            txtInput.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    SendChat();
                }
            };
            btnSend.Dock = DockStyle.Right;
            btnSend.Width = 56;
            btnSend.Text = "发送";
            btnSend.ForeColor = Color.White;
            btnSend.FillColor = Applicate.BackColor;
            btnSend.EnterColor = Applicate.EnterColor;
            btnSend.FrameColor = Applicate.FrameColor;
            btnSend.Font = lstChat.Font;
            btnSend.MouseClick += (sender, e) => SendChat();
            var inputBar = new Panel { Dock = DockStyle.Bottom, Height = 28, Padding = new Padding(4) };
            inputBar.Controls.Add(txtInput);
            inputBar.Controls.Add(btnSend);
            var chatPanel = new Panel { Dock = DockStyle.Right, Width = 280 };
            chatPanel.Controls.Add(lstChat);
            chatPanel.Controls.Add(inputBar);

            usertitle.Dock = DockStyle.Top;
            usertitle.CloseLiveClick += (sender, e) => CloseLive();
            Controls.Add(lblVideo);
            Controls.Add(chatPanel);
            Controls.Add(usertitle);
        }

        /// <summary>
        /// Opens the room of card: url is the stream to push (mode 0, 2) or to play (1, 3); obs_push: the
        /// host pushes from OBS instead of MediaHelper's camera and microphone.
        /// </summary>
        public void LiveStart(string url, LiveCardBean card, int mode, bool obs_push)
        {
            liveCard = card;
            isAnchor = mode == 0 || mode == 2;
            Text = card.name;
            usertitle.SetRoom(card);
            if (isAnchor)
            {
                // the host may always end the own live
                usertitle.isShowCloseLive = true;
                Applicate.isliveopen = true;
                lblVideo.Text = obs_push ? "OBS 推流地址：" + url
                    : "正在直播\r\n\r\n摄像头：" + MediaHelper.video_name + "\r\n麦克风：" + MediaHelper.audio_name + "\r\n推流地址：" + url;
            }
            else
            {
                lblVideo.Text = "直播画面\r\n\r\n" + url;
            }
            if (UIUtils.IsNull(card.jid))
            {
                txtInput.Enabled = btnSend.Enabled = false;
                return;
            }
            liveRoom = card.ToFriend();
            ChatMessageManager.mSocketCore.JoinRoom(card.jid, 0);
            Messenger.Default.Register<MessageObject>(this, "update_normal_message", msg =>
            {
                if (msg.type == kWCMessageType.Text && msg.ChatJid == liveRoom.UserId)
                {
                    AddChatLine(msg);
                }
            });
        }

        private void SendChat()
        {
            string text = txtInput.Text.Trim();
            if (liveRoom == null || text.Length == 0)
            {
                return;
            }
            txtInput.Clear();
            AddChatLine(ChatMessageManager.SendTextMessage(liveRoom, text, true, true));
        }

        private void AddChatLine(MessageObject msg)
        {
            lstChat.Items.Add((msg.isMySend2 ? Applicate.MyAccount.nickname : msg.fromUserName) + "：" + msg.content);
            lstChat.TopIndex = lstChat.Items.Count - 1;
        }

        /// <summary>Ends the live for the room (RoomLiveStop from the host, RoomLiveForceStop from an admin), then closes.</summary>
        private void CloseLive()
        {
            if (!ShowPromptBox("确定要关闭直播吗？"))
            {
                return;
            }
            if (liveRoom != null)
            {
                MessageObject stop = ChatMessageManager.GetMessageObject(liveRoom);
                stop.type = isAnchor ? kWCMessageType.RoomLiveStop : kWCMessageType.RoomLiveForceStop;
                stop.content = liveCard.liveRoomId;
                stop.objectId = liveCard.roomId;
                ChatMessageManager.SendMessage(stop);
            }
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(this);
            if (liveRoom != null)
            {
                ChatMessageManager.mSocketCore.ExitRoom(liveRoom.UserId);
            }
            if (isAnchor)
            {
                Applicate.isliveopen = false;
            }
            Applicate.ColseLiveTime = TimeUtils.CurrentIntTime();
            if (liveCard != null)
            {
                liveCard.ClearLiveData();
                LiveRoomNotice.ExistRoomLive(liveCard.liveRoomId)?.ClearLiveData();
            }
            base.OnFormClosed(e);
        }

        /// <summary>The room's title strip: avatar, name, host and notice; the close-live button on the right.</summary>
        public class LiveTitle : Panel
        {
            private readonly AvatarViewx picHead = new AvatarViewx();
            private readonly Label lblName = new Label();
            private readonly Label lblInfo = new Label();
            private readonly BaseControls.ButtonEx btnCloseLive = new BaseControls.ButtonEx();

            private bool showCloseLive;

            public event EventHandler CloseLiveClick;

            public LiveTitle()
            {
                Height = 56;
                BackColor = Color.FromArgb(242, 242, 242);
                picHead.Bounds = new Rectangle(10, 8, 40, 40);
                picHead.SizeMode = PictureBoxSizeMode.Zoom;
                lblName.Bounds = new Rectangle(58, 6, 600, 24);
                lblName.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
                lblInfo.Bounds = new Rectangle(58, 32, 700, 20);
                lblInfo.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
                lblInfo.ForeColor = Color.FromArgb(138, 138, 138);
                btnCloseLive.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                btnCloseLive.Bounds = new Rectangle(Width - 90, 14, 76, 28);
                btnCloseLive.Text = "关闭直播";
                btnCloseLive.ForeColor = Color.White;
                btnCloseLive.FillColor = btnCloseLive.FrameColor = Color.FromArgb(255, 106, 106);
                btnCloseLive.EnterColor = Color.FromArgb(240, 80, 80);
                btnCloseLive.Font = lblInfo.Font;
                btnCloseLive.Visible = false;
                btnCloseLive.MouseClick += (sender, e) => CloseLiveClick?.Invoke(this, EventArgs.Empty);
                Controls.AddRange(new Control[] { picHead, lblName, lblInfo, btnCloseLive });
            }

            /// <summary>Shows the close-live button (the host, or an admin of the group watching).</summary>
            public bool isShowCloseLive
            {
                get { return showCloseLive; }
                set { btnCloseLive.Visible = showCloseLive = value; }
            }

            public void SetRoom(LiveCardBean card)
            {
                lblName.Text = card.name;
                lblInfo.Text = "主播：" + card.nickName + "    " + card.notice;
                AvatarLoader.Instance.DisplayAvatar(card.userId, card.nickName, picHead, 0);
            }
        }
    }
}
