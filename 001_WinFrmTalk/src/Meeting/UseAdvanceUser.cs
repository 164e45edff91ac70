using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// An invitee tile of a scheduled meeting: avatar over name, with a remove mark at the
    /// avatar's corner (RemoveClick).
    /// </summary>
    public class UseAdvanceUser : UserControl
    {
        private readonly AvatarViewx ivAvatar;
        private readonly Label tvName;

        public event EventHandler RemoveClick;

        public string UserId { get; private set; }

        public UseAdvanceUser()
        {
            Size = new Size(40, 60);
            ivAvatar = new AvatarViewx { Bounds = new Rectangle(0, 0, 40, 40), SizeMode = PictureBoxSizeMode.StretchImage };
            tvName = new Label
            {
                Bounds = new Rectangle(0, 42, 40, 18),
                Font = new Font("微软雅黑", 11F, FontStyle.Regular, GraphicsUnit.Pixel),
                TextAlign = ContentAlignment.MiddleCenter,
                AutoEllipsis = true
            };
            var ivRemove = new PictureBox { Bounds = new Rectangle(28, 0, 12, 12), SizeMode = PictureBoxSizeMode.Zoom, Image = Resources.ic_sub_close, Cursor = Cursors.Hand };
            ivRemove.Click += (s, e) => RemoveClick?.Invoke(this, EventArgs.Empty);
            Controls.Add(ivRemove);
            Controls.Add(ivAvatar);
            Controls.Add(tvName);
        }

        public void BindItemData(Friend friend)
        {
            UserId = friend.UserId;
            tvName.Text = friend.GetRemarkName();
            AvatarLoader.Instance.DisplayAvatar(friend.UserId, friend.GetRemarkName(), ivAvatar);
        }
    }
}
