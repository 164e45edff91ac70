/*
 * Displays one row of a friend tree, filled by SetData from a Friendinfo. An entry with a non-null
 * Friends shows an avatar and a radio check and hides the expand icon; otherwise only the expand
 * icon shows. SetData then sets the expand image and indents by NodeLevel. Mouse events on the
 * child controls are raised again on the row, so its owner and its own hover highlight react as if
 * the row itself were hit.
 */
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class NodeFriend : UserControl
    {
        private bool isSelected;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                // The image only changes while the check is shown, so rows without Friends just
                // keep the flag.
                if (ivCheck.Visible)
                {
                    ivCheck.Image = value ? WinFrmTalk.Properties.Resources.ic_radio_check : WinFrmTalk.Properties.Resources.ic_radio_normal;
                }
            }
        }

        public NodeFriend()
        {
            InitializeComponent();
        }

        public void Expend(bool isexpend)
        {
            if (isexpend)
                pic_ex.Image = global::WinFrmTalk.Properties.Resources.ex;
            else
                pic_ex.Image = global::WinFrmTalk.Properties.Resources.ec;
        }

        //调整位置
        internal void ModifyLocation(int nodeLevel)
        {
            // Indent of 10 px per level minus 5, e.g. level 1 gives 5 and level 3 gives 25;
            // ivCheck is not shifted, so it stays at the right edge.
            var temp = nodeLevel * 10-5;
            ModifyLocation(temp, lbltext);
            ModifyLocation(temp, pic_ex);
            ModifyLocation(temp, ivHead);
        }
        public Friendinfo itemData;
        /// <summary>
        /// Adds the offset to the current X, so every call moves the control further right.
        /// </summary>
        public void ModifyLocation(int locaX, Control control)
        {
            var point = control.Location;
            point.X += locaX;
            control.Location = point;
        }

        //设置数据
        public void SetData(Friendinfo itemData)
        {
            this.itemData = itemData;
            this.lbltext.Text = itemData.title;
            // An empty title is shown as "<null>" so the row never looks blank.
            if (UIUtils.IsNull(lbltext.Text))
            {
                lbltext.Text = "<null>";
            }
            if (itemData.Friends != null)
            {
                pic_ex.Visible = false;
                ivHead.Visible = true;
                ivCheck.Visible = true;
                // Puts the label 3 px right of the avatar, at 10 + 24 + 3 = 37, before the level
                // indent is added.
                lbltext.Location = new System.Drawing.Point(ivHead.Location.X + ivHead.Width + 3, lbltext.Location.Y);
                AvatarLoader.Instance.DisplayAvatar(itemData.Friends, ivHead);
                IsSelected = itemData.Selected;
            }
            else
            {
                pic_ex.Visible = true;
                ivHead.Visible = false;
                ivCheck.Visible = false;
            }
            Expend(itemData.IsExpand);
            ModifyLocation(itemData.NodeLevel);
        }

        public void Parent_MouseLeave(object sender, System.EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e); ;
        }

        /// <summary>
        /// Moving from the row onto a child fires the row's own leave, then this enter, so the
        /// highlight comes back over the children.
        /// </summary>
        public void Parent_MouseEnter(object sender, System.EventArgs e)
        {
            this.OnMouseEnter(e);
        }
        public void FriendItem_MouseLeave(object sender, System.EventArgs e)
        {
            this.BackColor = System.Drawing.Color.Transparent;
        }

        public void FriendItem_MouseEnter(object sender, System.EventArgs e)
        {
            this.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
        }

        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }


    }
}
