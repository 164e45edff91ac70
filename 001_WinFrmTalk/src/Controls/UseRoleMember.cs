/*
 * Draws one room member as a row holding a name, an avatar and a right-hand icon. Clicks on the
 * icon and on the avatar are re-raised as RoleClick and HeadClick. Until BindItemData runs,
 * ItemData is null, UserId returns "" and ItemNickName returns the designer's placeholder text.
 * Hover is wired only on the three children, not on the control itself, and it tints the whole
 * row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Controls
{
    public partial class UseRoleMember : UserControl
    {
        public UseRoleMember()
        {
            InitializeComponent();

            lab_name.MouseEnter += Parent_MouseEnter;
            pic_head.MouseEnter += Parent_MouseEnter;
            picrole.MouseEnter += Parent_MouseEnter;

            lab_name.MouseLeave += Parent_MouseLeave;
            pic_head.MouseLeave += Parent_MouseLeave;
            picrole.MouseLeave += Parent_MouseLeave;
            picrole.Click += ItemRole_Click;
            pic_head.Click += ItemHead_Click;
        }

        private void ItemRole_Click(object sender, EventArgs e)
        {
            // The sender is this control rather than picrole, so a handler can read ItemData or
            // UserId straight from the sender.
            RoleClick?.Invoke(this, e);
        }

        private void ItemHead_Click(object sender, EventArgs e)
        {
            HeadClick?.Invoke(this, e);
        }

        private void Parent_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.WhiteSmoke;
        }

        private void Parent_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public RoomMember ItemData { get; private set; }

        /// <summary>
        /// 获取名称
        /// </summary>
        public string ItemNickName => lab_name.Text;

        /// <summary>
        /// 获取数据
        /// </summary>
        public string UserId => (ItemData != null) ? ItemData.userId : "";

        public event EventHandler HeadClick;
        public event EventHandler RoleClick;

        /// <summary>
        /// member must not be null, since it is dereferenced at once. When issum is true, the icon
        /// slot shows Resources.CloseZh with 6 px padding, and member.role is not used for the
        /// icon.
        /// </summary>
        internal void BindItemData(RoomMember member, bool issum)
        {
            ItemData = member;
            lab_name.Text = member.GetSetname();
            // Runs after lab_name.Text is set, so the avatar gets the name that GetSetname
            // returned.
            AvatarLoader.Instance.DisplayAvatar(member.userId, lab_name.Text, this.pic_head, member.role);
            if (issum)
            {
                picrole.Image = Resources.CloseZh;
                picrole.Padding = new Padding(6);
            }
            else SetRoleIcon(member.role);
        }

        private void SetRoleIcon(int role)
        {
            switch (role)
            {
                case 1:
                    picrole.Image = Resources.ic_group_leader; break;
                case 2:
                    picrole.Image = Resources.ic_group_manager; break;
                case 4:
                    picrole.Image = Resources.ic_group_hiden; break;
                // Any role other than 1, 2 or 4 clears the image, so a reused row rebound from a
                // role 1 member to a role 3 member keeps no old icon.
                default:
                    picrole.Image = null; break;
            }
        }
    }

}
