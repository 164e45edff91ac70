using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// A 72 px row of the meeting's participant list: avatar, name, a host mark when the member is
    /// mamager (the host's id), and the member's microphone and camera icons (on, off, or no
    /// device). Clicking an icon reports the member through MemberMute or MemberCamera.
    /// </summary>
    public class MeetingUserItem : UserControl
    {
        private readonly AvatarViewx ivAvatar;
        private readonly Label tvName, tvHost;
        private readonly PictureBox ivAudio, ivCamera;

        public string mamager;

        public Action<MeetUsers> MemberMute { get; set; }

        public Action<MeetUsers> MemberCamera { get; set; }

        public MeetUsers itemData { get; set; }

        public string UserId
        {
            get { return itemData?.userId ?? ""; }
        }

        public MeetingUserItem()
        {
            Size = new Size(286, 72);
            BackColor = Color.White;
            ivAvatar = new AvatarViewx { Bounds = new Rectangle(16, 16, 40, 40), SizeMode = PictureBoxSizeMode.StretchImage };
            tvName = new Label { Bounds = new Rectangle(66, 14, 130, 22), Font = Applicate.myFont, AutoEllipsis = true, ForeColor = Color.FromArgb(51, 51, 51) };
            tvHost = new Label
            {
                Bounds = new Rectangle(66, 38, 60, 18),
                Text = LanguageXmlUtils.GetValue("host", "主持人"),
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
                ForeColor = Color.FromArgb(51, 112, 255),
                Visible = false
            };
            ivAudio = NewIcon(206);
            ivCamera = NewIcon(240);
            ivAudio.Click += (s, e) => { if (itemData != null) MemberMute?.Invoke(itemData); };
            ivCamera.Click += (s, e) => { if (itemData != null) MemberCamera?.Invoke(itemData); };
            foreach (Control child in new Control[] { ivAvatar, tvName, tvHost })
            {
                child.MouseClick += (s, e) => OnMouseClick(new MouseEventArgs(e.Button, e.Clicks, e.X + child.Left, e.Y + child.Top, e.Delta));
            }
            Controls.AddRange(new Control[] { ivAvatar, tvName, tvHost, ivAudio, ivCamera });
        }

        private PictureBox NewIcon(int x)
        {
            return new PictureBox
            {
                Bounds = new Rectangle(x, 24, 24, 24),
                SizeMode = PictureBoxSizeMode.Zoom,
                Cursor = Cursors.Hand,
                Anchor = AnchorStyles.Top | AnchorStyles.Right
            };
        }

        /// <summary>Shows the member's name, avatar, host mark and device icons.</summary>
        public void RefreshMemberType()
        {
            if (itemData == null)
            {
                return;
            }
            tvName.Text = itemData.userName;
            tvHost.Visible = !UIUtils.IsNull(mamager) && mamager == itemData.userId;
            AvatarLoader.Instance.DisplayAvatar(itemData.userId, itemData.userName, ivAvatar);
            RefreshMemberMute();
            ivCamera.Image = itemData.disCamera ? Resources.ic_meet_camera2 : itemData.IsCamera ? Resources.ic_meet_camera1 : Resources.ic_meet_camera0;
        }

        /// <summary>Shows the member's microphone state.</summary>
        public void RefreshMemberMute()
        {
            if (itemData != null)
            {
                ivAudio.Image = itemData.disAudio ? Resources.ic_meet_voice2 : itemData.IsAudio ? Resources.ic_meet_voice1 : Resources.ic_meet_voice0;
            }
        }

        /// <summary>Hides the device icons (the list shows no device controls).</summary>
        public void HideDevice()
        {
            ivAudio.Visible = false;
            ivCamera.Visible = false;
        }

        /// <summary>Rings the avatar in red (the member who is talking).</summary>
        public void SetRedBorder(bool border)
        {
            ivAvatar.SetRedBorder(border);
        }
    }
}
