using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// The base of a person's item (RoominfoItem): an avatar (pic_head) and a name (lab_name) on a
    /// white ground that turns grey under the pointer. A subclass hooks its children's enter and
    /// leave to Parent_MouseEnter and Parent_MouseLeave, so the hover holds over them too.
    /// </summary>
    public class FriendItem : UserControl
    {
        public AvatarViewx pic_head;
        public Label lab_name;

        public FriendItem()
        {
            pic_head = new AvatarViewx { Name = "pic_head", Bounds = new Rectangle(10, 10, 40, 40), SizeMode = PictureBoxSizeMode.Zoom, TabStop = false };
            lab_name = new Label
            {
                Name = "lab_name",
                Bounds = new Rectangle(60, 20, 120, 20),
                BackColor = Color.Transparent,
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
                UseMnemonic = false
            };
            BackColor = Color.White;
            Controls.Add(pic_head);
            Controls.Add(lab_name);
            MouseEnter += Parent_MouseEnter;
        }

        protected void Parent_MouseEnter(object sender, EventArgs e)
        {
            BackColor = ColorTranslator.FromHtml("#D8D8D9");
        }

        /// <summary>Leaving a child for the item itself keeps the hover.</summary>
        protected void Parent_MouseLeave(object sender, EventArgs e)
        {
            if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                BackColor = Color.White;
            }
        }
    }
}
