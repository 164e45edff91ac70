using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// Base of the ringing windows of a call (FrmMeetingDial outgoing, FrmMeetingAnswer incoming):
    /// the other side's avatar and name, a state line, the ring tone, a one-second clock and the
    /// meeting messages of the other side ("update_meeting_message", on any thread). Finish stops
    /// all of it and closes; closing the window is the same as the red button.
    /// </summary>
    public abstract class FrmMeetCall : FrmBase
    {
        /// <summary>How long a call rings before it counts as unanswered.</summary>
        protected const int RingSeconds = 60;

        private readonly AvatarViewx ivAvatar;
        private readonly Label tvName;
        private readonly Timer clock;
        private bool finished, closing;

        protected readonly Label tvState;
        protected int seconds;

        protected Friend mFriend { get; private set; }
        protected MeetType meetType { get; private set; }
        protected string meetUrl { get; private set; }
        protected bool isGroup { get; private set; }

        protected FrmMeetCall()
        {
            FormBorderStyle = FormBorderStyle.None;
            TitleNeed = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            BackColor = Color.FromArgb(46, 48, 56);
            ClientSize = new Size(300, 400);
            Icon = Icon.FromHandle(Properties.Resources.Icon.Handle);
            ivAvatar = new AvatarViewx { Bounds = new Rectangle(105, 60, 90, 90), SizeMode = PictureBoxSizeMode.StretchImage };
            tvName = NewLabel(166, 16F, Color.White);
            tvState = NewLabel(200, 13F, Color.FromArgb(190, 190, 190));
            Controls.Add(ivAvatar);
            clock = new Timer { Interval = 1000 };
            clock.Tick += (s, e) => OnSecond(++seconds);
            Load += FrmMeetCall_Load;
        }

        private Label NewLabel(int y, float size, Color color)
        {
            var label = new Label
            {
                Bounds = new Rectangle(10, y, 280, 28),
                Font = new Font("微软雅黑", size, FontStyle.Regular, GraphicsUnit.Pixel),
                ForeColor = color,
                TextAlign = ContentAlignment.MiddleCenter,
                AutoEllipsis = true
            };
            Controls.Add(label);
            return label;
        }

        protected ButtonEx AddButton(string text, int x, Color color, EventHandler click)
        {
            var button = new ButtonEx
            {
                Text = text,
                Bounds = new Rectangle(x, 320, 100, 40),
                FillColor = color,
                FrameColor = color,
                ForeColor = Color.White,
                Raduis = 20,
                Font = Applicate.myFont,
                Cursor = Cursors.Hand
            };
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        /// <summary>friend: the other side (a group invitation: the group); name: whom the window names.</summary>
        protected void SetCallData(Friend friend, MeetType type, string url, bool group, string avatarUserId, string name)
        {
            mFriend = friend;
            meetType = type;
            meetUrl = url;
            isGroup = group;
            Text = name;
            tvName.Text = name;
            AvatarLoader.Instance.DisplayAvatar(avatarUserId, name, ivAvatar);
        }

        private void FrmMeetCall_Load(object sender, EventArgs e)
        {
            Messenger.Default.Register<MessageObject>(this, "update_meeting_message", OnMeetMessage);
            // the ring tone is Ring.wav in the working directory (MeetingManager); without it the
            // call rings silently (the player would fail on its own thread)
            if (System.IO.File.Exists("Ring.wav"))
            {
                MeetingManager.Instance.PlayWiatSound();
            }
            clock.Start();
        }

        private void OnMeetMessage(MessageObject msg)
        {
            if (finished || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<MessageObject>(OnMeetMessage), msg);
                return;
            }
            HandleMeetMessage(msg);
        }

        /// <summary>A meeting message on the UI thread.</summary>
        protected abstract void HandleMeetMessage(MessageObject msg);

        /// <summary>Each second the window rings.</summary>
        protected abstract void OnSecond(int elapsed);

        /// <summary>The red button, or closing the window.</summary>
        protected abstract void HangUp();

        protected static bool IsCancel(kWCMessageType type)
        {
            return type == kWCMessageType.AudioChatCancel || type == kWCMessageType.VideoChatCancel || type == kWCMessageType.ScreenMeetCancel;
        }

        /// <summary>Stops ringing and closes; a tip (if any) is shown after.</summary>
        protected void Finish(string tip = null)
        {
            if (finished)
            {
                return;
            }
            finished = true;
            clock.Stop();
            Messenger.Default.Unregister(this);
            MeetingManager.Instance.StopWiatSound();
            isClosed = true;
            if (!closing)
            {
                Close();
            }
            if (!UIUtils.IsNull(tip))
            {
                HttpUtils.Instance.ShowTip(tip);
            }
        }

        protected override bool InterceptClose()
        {
            closing = true;
            HangUp();
            return false;
        }

        protected override bool InterceptEsc()
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                clock.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
