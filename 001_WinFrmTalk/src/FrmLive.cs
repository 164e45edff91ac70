using System;
using System.Drawing;
using System.Windows.Forms;
using MediaLibrary;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    /// <summary>
    /// A live room's window: the room's name, notice and host in usertitle, the stream's area, and the
    /// room's chat (the live's jid, joined on the socket while the window is open).
    /// Broadcasting (modes 0 and 2: the host's camera and microphone, or an OBS push) and playing a
    /// stream (modes 1 and 3) need a streaming library and a video renderer that can't be had here:
    /// the video area is a plain stand-in panel that names the stream and the devices.
    /// The host's window starts the live on the server (liveRoom/start, in the card's group when it
    /// has one) and ends it when it closes; a viewer's window counts as a viewer (liveRoom/enterInto,
    /// liveRoom/quit). "关闭直播" (the host, or an admin when usertitle.isShowCloseLive) ends the live
    /// for the room (liveRoom/stop); a live ended elsewhere closes the window ("room_live_state").
    /// Closing the window leaves the room, records Applicate.ColseLiveTime and frees the room's card.
    /// The title's avatar shows the room's card (FrmShowLiveInfo), "邀请" sends a live invitation.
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
        private bool ended;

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
            usertitle.InfoClick += (sender, e) =>
            {
                var info = new FrmShowLiveInfo { StartPosition = FormStartPosition.CenterParent };
                info.BindData(liveCard);
                info.Show(this);
            };
            usertitle.InviteClick += (sender, e) => Invite();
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
            Messenger.Default.Register<MessageObject>(this, "room_live_state", msg =>
            {
                if (msg.type != kWCMessageType.RoomLiveStart && msg.objectId == liveCard.roomId && !IsDisposed)
                {
                    ended = true;
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("live_ended", "直播已结束"));
                    Close();
                }
            });
            LiveCall(isAnchor ? "liveRoom/start" : "liveRoom/enterInto", null);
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

        /// <summary>Ends the live for the room (the server tells the group and the room's chat), then closes.</summary>
        private void CloseLive()
        {
            if (!ShowPromptBox("确定要关闭直播吗？"))
            {
                return;
            }
            LiveCall("liveRoom/stop", ok =>
            {
                ended = ok;
                if (ok)
                {
                    Close();
                }
            });
        }

        /// <summary>Sends the chats picked a live invitation (LiveShare: objectId the live room, which the bubble opens).</summary>
        private void Invite()
        {
            var select = new FrmTypeSelect { FilterTalk = true };
            select.LoadFriendsData(true, true, true, false, false);
            select.AddConfrmListener(picked =>
            {
                foreach (Friend friend in picked.Values)
                {
                    MessageObject invite = ChatMessageManager.GetMessageObject(friend);
                    invite.type = kWCMessageType.LiveShare;
                    invite.content = " 邀请你观看直播：" + liveCard.name;
                    invite.objectId = liveCard.roomId;
                    ChatMessageManager.SendMessage(invite);
                    Messenger.Default.Send(invite, "update_normal_message");
                }
                ShowTip(LanguageXmlUtils.GetValue("invitation_sent", "邀请已发送"));
            });
            select.Show(this);
        }

        // A call on this live room; done (may be null) gets whether it went through.
        private void LiveCall(string path, Action<bool> done)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + path)
                .AddParams("roomId", liveCard.roomId ?? "")
                .AddParams("liveRoomId", liveCard.liveRoomId ?? "")
                .Build()
                .Execute((ok, result) => done?.Invoke(ok));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(this);
            if (liveCard != null && !ended)
            {
                // the host's stream stops with its window
                LiveCall(isAnchor ? "liveRoom/stop" : "liveRoom/quit", null);
            }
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

        /// <summary>The room's title strip: avatar (a click: InfoClick), name, host and notice; the invite and close-live buttons on the right.</summary>
        public class LiveTitle : Panel
        {
            private readonly AvatarViewx picHead = new AvatarViewx();
            private readonly Label lblName = new Label();
            private readonly Label lblInfo = new Label();
            private readonly BaseControls.ButtonEx btnCloseLive = new BaseControls.ButtonEx();
            private readonly BaseControls.ButtonEx btnInvite = new BaseControls.ButtonEx();

            private bool showCloseLive;

            public event EventHandler CloseLiveClick;
            public event EventHandler InfoClick;
            public event EventHandler InviteClick;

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
                btnInvite.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                btnInvite.Bounds = new Rectangle(Width - 170, 14, 70, 28);
                btnInvite.Text = "邀请";
                btnInvite.ForeColor = Color.White;
                btnInvite.FillColor = btnInvite.FrameColor = Applicate.BackColor;
                btnInvite.EnterColor = Applicate.EnterColor;
                btnInvite.Font = lblInfo.Font;
                btnInvite.MouseClick += (sender, e) => InviteClick?.Invoke(this, EventArgs.Empty);
                picHead.Cursor = Cursors.Hand;
                picHead.MouseClick += (sender, e) => InfoClick?.Invoke(this, EventArgs.Empty);
                Controls.AddRange(new Control[] { btnInvite, btnCloseLive, picHead, lblName, lblInfo });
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
