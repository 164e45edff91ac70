using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// A chosen person's row: avatar, name, and at the right a remove mark (pictureBox1). Its own
    /// click (pictureBox1_Click) takes the row out of its list; a list with its own remove action
    /// (the group blacklist) puts its handler in place of that one.
    /// </summary>
    public class UserSelectItem : UserControl
    {
        private readonly AvatarViewx picHead = new AvatarViewx();
        private readonly Label lblName = new Label();
        private static readonly Font MarkFont = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
        private Friend friend;

        public PictureBox pictureBox1 = new PictureBox();

        public UserSelectItem()
        {
            Size = new Size(316, 44);
            BackColor = Color.White;
            picHead.SetBounds(16, 6, 32, 32);
            picHead.SizeMode = PictureBoxSizeMode.Zoom;
            lblName.SetBounds(58, 12, 200, 20);
            lblName.AutoEllipsis = true;
            lblName.UseMnemonic = false;
            lblName.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblName.ForeColor = Color.FromArgb(51, 51, 51);
            pictureBox1.SetBounds(276, 10, 24, 24);
            pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.Padding = new Padding(4);
            pictureBox1.Image = Properties.Resources.CloseZh;
            pictureBox1.Cursor = Cursors.Hand;
            pictureBox1.MouseClick += pictureBox1_Click;
            pictureBox1.Paint += DrawRemoveMark;
            Controls.AddRange(new Control[] { picHead, lblName, pictureBox1 });
        }

        /// <summary>The person shown; the mark's handlers read it from the row (pictureBox1's Parent).</summary>
        public Friend Friend
        {
            get { return friend; }
            set
            {
                friend = value;
                lblName.Text = value.GetRemarkName();
                AvatarLoader.Instance.DisplayAvatar(value.UserId, lblName.Text, picHead);
            }
        }

        /// <summary>Draws "×" over a remove mark (its picture may be a blank placeholder).</summary>
        internal static void DrawRemoveMark(object sender, PaintEventArgs e)
        {
            var mark = (Control)sender;
            TextRenderer.DrawText(e.Graphics, "×", MarkFont, mark.ClientRectangle, Color.Gray,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        public void pictureBox1_Click(object sender, MouseEventArgs e)
        {
            Parent?.Controls.Remove(this);
            Dispose();
        }
    }
}
