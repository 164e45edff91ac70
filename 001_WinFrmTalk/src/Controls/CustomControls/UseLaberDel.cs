using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// A member tile of a label (USELabelMembers): avatar and name; the tiles with ImageId "add"
    /// and "remove" show + and − instead. In delete mode a member tile carries a red × that raises
    /// DeleteClick. A click elsewhere on the tile is the tile's MouseClick.
    /// </summary>
    public class UseLaberDel : UserControl
    {
        private readonly AvatarViewx picHead = new AvatarViewx { Bounds = new Rectangle(4, 0, 44, 44), SizeMode = PictureBoxSizeMode.StretchImage, Cursor = Cursors.Hand };
        private readonly Label lblName = new Label { Bounds = new Rectangle(0, 46, 52, 18), TextAlign = ContentAlignment.MiddleCenter, AutoEllipsis = true, Font = new Font("微软雅黑", 9F, GraphicsUnit.Pixel) };
        private readonly Label lblDelete = new Label { Bounds = new Rectangle(36, 0, 16, 16), Text = "×", TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White, BackColor = Color.FromArgb(240, 60, 60), Cursor = Cursors.Hand, Visible = false };
        private string imageId;

        public event EventHandler DeleteClick;

        public UseLaberDel()
        {
            Size = new Size(52, 64);
            BackColor = Color.White;
            Controls.Add(lblDelete);
            Controls.Add(picHead);
            Controls.Add(lblName);
            lblDelete.Click += (s, e) => DeleteClick?.Invoke(this, e);
            picHead.MouseClick += (s, e) => OnMouseClick(e);
            lblName.MouseClick += (s, e) => OnMouseClick(e);
        }

        public string NickName
        {
            get { return lblName.Text; }
            set { lblName.Text = value; }
        }

        public string Remarkname { get; set; }

        /// <summary>Marked for removal (hidden until the removal is confirmed or cancelled).</summary>
        public bool PreDelete { get; set; }

        /// <summary>The user whose avatar shows, or "add"/"remove" for the two buttons.</summary>
        public string ImageId
        {
            get { return imageId; }
            set
            {
                imageId = value;
                if (IsButton)
                {
                    picHead.DrawText(value == "add" ? "+" : "−");
                }
                else
                {
                    AvatarLoader.Instance.DisplayAvatar(value, UIUtils.IsNull(Remarkname) ? NickName : Remarkname, picHead);
                }
            }
        }

        private bool IsButton => imageId == "add" || imageId == "remove";

        /// <summary>Delete mode shows the × on a member tile.</summary>
        public void ChangeMode(bool delete)
        {
            lblDelete.Visible = delete && !IsButton;
            lblDelete.BringToFront();
        }
    }
}
