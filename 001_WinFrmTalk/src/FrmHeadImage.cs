using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk
{
    /// <summary>
    /// A user's avatar at full size (the server's original picture), titled with the name shown
    /// for the user; when there is no original it shows the avatar as the lists do (the small
    /// picture, a built-in icon or the drawn initials). ShowImage opens the window.
    /// </summary>
    public class FrmHeadImage : FrmBase
    {
        private readonly AvatarViewx picHead;

        public FrmHeadImage()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(420, 460);
            picHead = new AvatarViewx { Bounds = new Rectangle(10, 40, 400, 410), SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
            Controls.Add(picHead);
        }

        public void ShowImage(string userId, string name)
        {
            ChangeText(name);
            picHead.Image = null;
            ImageLoader.Instance.Load(ImageLoader.Instance.GetHeadUrl(userId, false))
                .Error(url => AvatarLoader.Instance.DisplayAvatar(userId, name, picHead))
                .Into(picHead);
            if (!Visible)
            {
                Show();
            }
            Activate();
        }
    }
}
