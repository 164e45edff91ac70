using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// A member's cell in the walkie-talkie grid: avatar over name. SetSpeechBroder rings the
    /// avatar while the member holds the floor. Clicks on the parts count as clicks on the cell.
    /// </summary>
    public class SpeechUserGridItem : UserControl
    {
        private readonly AvatarViewx ivAvatar;
        private readonly Label tvName;

        public string UserId { get; private set; }

        public SpeechUserGridItem()
        {
            Size = new Size(74, 86);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
            ivAvatar = new AvatarViewx { Bounds = new Rectangle(9, 4, 56, 56), SizeMode = PictureBoxSizeMode.StretchImage };
            tvName = new Label
            {
                Bounds = new Rectangle(0, 62, 74, 20),
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
                TextAlign = ContentAlignment.MiddleCenter,
                AutoEllipsis = true
            };
            foreach (Control child in new Control[] { ivAvatar, tvName })
            {
                child.MouseClick += (s, e) => OnMouseClick(new MouseEventArgs(e.Button, e.Clicks, e.X + child.Left, e.Y + child.Top, e.Delta));
            }
            Controls.Add(ivAvatar);
            Controls.Add(tvName);
        }

        public void SetItemData(string userId, string nickName)
        {
            UserId = userId;
            tvName.Text = nickName;
            AvatarLoader.Instance.DisplayAvatar(userId, nickName, ivAvatar);
        }

        public void SetSpeechBroder(bool speaking)
        {
            ivAvatar.SetRedBorder(speaking);
        }
    }
}
