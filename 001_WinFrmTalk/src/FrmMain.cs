using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;

namespace WinFrmTalk
{
    /// <summary>
    /// 主窗口: on the left the user's avatar, name and connection state above the recent chats;
    /// on the right the chat panel (ShowMsgPanel) with the chat chosen in the list. A chat is also
    /// opened by "START_NEW_CHAT" (a Friend, from the cards and searches) and "show_single_message"
    /// (a message: its chat is opened and scrolled to it). Closing it ends the program.
    /// </summary>
    public partial class FrmMain : FrmBase
    {
        private readonly AvatarViewx picHead = new AvatarViewx();
        private readonly Label lblName = new Label();
        private readonly Label lblState = new Label();
        private readonly RecentListLayout recentList = new RecentListLayout();
        private readonly Panel pnlChat = new Panel();
        private readonly ShowMsgPanel chatPanel = new ShowMsgPanel { Dock = DockStyle.Fill, Visible = false };
        // The navigation strip: 消息 (the recent chats) and one entry for each area that adds its panel.
        private readonly FlowLayoutPanel nav = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 64, FlowDirection = FlowDirection.TopDown, BackColor = Color.FromArgb(46, 50, 56) };
        private readonly Panel leftContent = new Panel { Dock = DockStyle.Fill };

        /// <summary>Today's daily sign-in is done (the left menu's sign-in item sets and reads it).</summary>
        public bool IsSignIn { get; set; }

        public FrmMain()
        {
            Text = "WinFrmTalk";
            ClientSize = new Size(960, 640);
            MinimumSize = new Size(720, 480);
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            var left = new Panel { Dock = DockStyle.Left, Width = 280, BackColor = Color.FromArgb(245, 245, 245) };
            var header = new Panel { Dock = DockStyle.Top, Height = 64 };
            picHead.SetBounds(12, 12, 40, 40);
            picHead.SizeMode = PictureBoxSizeMode.StretchImage;
            lblName.SetBounds(62, 10, 210, 26);
            lblName.Font = new Font(Applicate.myFont.FontFamily, 11f);
            lblState.SetBounds(62, 36, 210, 20);
            lblState.ForeColor = Color.Gray;
            header.Controls.AddRange(new Control[] { picHead, lblName, lblState });
            recentList.Dock = DockStyle.Fill;
            leftContent.Controls.Add(recentList);
            // Docking lays out the last added first: the header takes the top, the list the rest.
            left.Controls.Add(leftContent);
            left.Controls.Add(header);
            AddNavItem(LanguageXmlUtils.GetValue("message", "消息"), recentList);
            pnlChat.Dock = DockStyle.Fill;
            pnlChat.Controls.Add(chatPanel);
            recentList.ChatSelected += chatPanel.SwitchFriend;
            var line = new Panel { Dock = DockStyle.Left, Width = 1, BackColor = Color.FromArgb(220, 220, 220) };
            Controls.Add(pnlChat);
            Controls.Add(line);
            Controls.Add(left);
            Controls.Add(nav);
            InitContacts();
            InitCompany();
            InitMeetings();
            InitLeftMenu();
        }

        // Each area adds its entries in its own FrmMain.<Area>.cs.
        partial void InitContacts();
        partial void InitCompany();
        partial void InitMeetings();
        partial void InitLeftMenu();

        /// <summary>
        /// Adds an entry to the navigation strip; choosing it shows panel in the left column in place
        /// of the recent chats.
        /// </summary>
        public Label AddNavItem(string text, Control panel)
        {
            var item = new Label
            {
                Text = text,
                Size = new Size(64, 48),
                Margin = Padding.Empty,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.FromArgb(200, 200, 200),
                Cursor = Cursors.Hand,
                Tag = panel
            };
            panel.Dock = DockStyle.Fill;
            if (!leftContent.Controls.Contains(panel))
            {
                panel.Visible = false;
                leftContent.Controls.Add(panel);
            }
            item.Click += (sender, e) => ShowNavPanel(panel);
            nav.Controls.Add(item);
            return item;
        }

        /// <summary>Shows one area's panel in the left column.</summary>
        public void ShowNavPanel(Control panel)
        {
            foreach (Control c in leftContent.Controls)
            {
                c.Visible = c == panel;
            }
            foreach (Control c in nav.Controls)
            {
                c.ForeColor = c.Tag == panel ? Color.White : Color.FromArgb(200, 200, 200);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lblName.Text = Applicate.MyAccount.nickname;
            AvatarLoader.Instance.DisplayAvatar(Applicate.MyAccount.userId, Applicate.MyAccount.nickname, picHead);
            ShowXmppState(ChatMessageManager.GetXmppState());
            Messenger.Default.Register<SocketConnectionState>(this, "xmpp_state", state => RunOnUi(() => ShowXmppState(state)));
            Messenger.Default.Register<string>(this, "modify_my_nickname", name => RunOnUi(() => lblName.Text = name));
            Messenger.Default.Register<Friend>(this, "START_NEW_CHAT", friend => RunOnUi(() =>
            {
                MainShow();
                ShowNavPanel(recentList);
                recentList.OpenChat(friend);
            }));
            Messenger.Default.Register<MessageObject>(this, "show_single_message", msg => RunOnUi(() =>
            {
                Friend chat = FriendDao.Instance.GetByUserId(msg.ChatJid);
                if (chat != null)
                {
                    ShowNavPanel(recentList);
                    recentList.OpenChat(chat);
                    chatPanel.ShowMessage(msg);
                }
            }));
            recentList.LoadData();
            ShowNavPanel(recentList);
        }

        /// <summary>Shows the main window again: restored, in front and active.</summary>
        public void MainShow()
        {
            Applicate.FormShow(this);
        }

        private void ShowXmppState(SocketConnectionState state)
        {
            switch (state)
            {
                case SocketConnectionState.Authenticated: lblState.Text = LanguageXmlUtils.GetValue("online", "在线"); break;
                case SocketConnectionState.Connecting:
                case SocketConnectionState.Connected:
                case SocketConnectionState.Authenticating: lblState.Text = LanguageXmlUtils.GetValue("connecting", "正在连接…"); break;
                case SocketConnectionState.LoginConflict: lblState.Text = LanguageXmlUtils.GetValue("login_conflict", "账号已在其他设备登录"); break;
                default: lblState.Text = LanguageXmlUtils.GetValue("offline", "未连接"); break;
            }
        }

        private void RunOnUi(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
        }

        /// <summary>Esc does not close the main window.</summary>
        protected override bool InterceptEsc()
        {
            return true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(this);
            base.OnFormClosed(e);
            ChatMessageManager.ApplicationExit();
            Application.ExitThread();
        }
    }
}
