/*
 * Draws one room member either as a wide row (avatar, name, join date and role icon) or, when
 * narrower than 100 px, as a tile with the avatar above the name. Data arrives in one of two ways:
 * SetData with a RoomMember, or NickName and then ImageId. With the second, RoomMember stays null,
 * so UserId returns "". The child controls forward MouseEnter, MouseLeave and MouseDown to the
 * control's own handlers. An avatar click raises both AvatorMouseClick and ImageMouseClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Controls
{
    public partial class UserMembersinfo : UserControl
    {
        public UserMembersinfo()
        {
            InitializeComponent();

            // In WinForms, moving the pointer from the control onto a child fires the control's
            // MouseLeave. Re-raising the child's MouseEnter puts the hover colour back, and
            // forwarding MouseDown lets subscribers see presses anywhere on the item.
            pichend.MouseEnter += Parent_MouseEnter;
            pichend.MouseLeave += Parent_MouseLeave;
            pichend.MouseDown += Parent_MouseDown;

            lblNickname.MouseEnter += Parent_MouseEnter;
            lblNickname.MouseLeave += Parent_MouseLeave;
            lblNickname.MouseDown += Parent_MouseDown;

            picRole.MouseEnter += Parent_MouseEnter;
            picRole.MouseLeave += Parent_MouseLeave;
            picRole.MouseDown += Parent_MouseDown;

            lblLsttalktime.MouseEnter += Parent_MouseEnter;
            lblLsttalktime.MouseLeave += Parent_MouseLeave;
            lblLsttalktime.MouseDown += Parent_MouseDown;
        }

        public event MouseEventHandler AvatorMouseClick;

        /// <summary>The avatar was clicked (the grid of USEGroupHead, which keeps the member's id in AccessibleName).</summary>
        public event EventHandler ImageMouseClick;

        public RoomMember RoomMember;

        /// <summary>The name shown (the grid's tiles set it instead of SetData).</summary>
        public string NickName
        {
            get { return lblNickname.Text; }
            set
            {
                lblNickname.SetReadMode();
                lblNickname.Text = value;
            }
        }

        /// <summary>Shows the avatar of this user id (set after NickName, which an avatar without a picture draws).</summary>
        public string ImageId
        {
            get { return imageId; }
            set
            {
                imageId = value;
                AvatarLoader.Instance.DisplayAvatar(value, NickName, pichend);
            }
        }

        private string imageId;

        /// <summary>
        /// Narrower than a row (USEGroupHead's 50 px tiles): the avatar on top and the name under
        /// it, without the join date and the role.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // For a 50 px tile, the avatar goes to x = (50 - 32) / 2 = 9, y = 2, and the name
            // fills the full 50 px width at y = 38. At 100 px or more, only the visibility
            // changes, and the bounds are left as they are.
            bool tile = Width < 100;
            lblLsttalktime.Visible = picRole.Visible = !tile;
            if (tile)
            {
                pichend.SetBounds((Width - 32) / 2, 2, 32, 32);
                lblNickname.SetBounds(0, 38, Width, 18);
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public string UserId => (RoomMember != null) ? RoomMember.userId : "";

        /// <summary>
        /// member must not be null. The avatar always gets member.nickName, even when the shown
        /// name is "*" for a hiding user or a remark name.
        /// </summary>
        public void SetData(RoomMember member)
        {
            lblNickname.SetReadMode();
            lblLsttalktime.SetReadMode();
            this.RoomMember = member;
            AvatarLoader.Instance.DisplayAvatar(member.userId, member.nickName, this.pichend, member.role);
            if (member.IsHidingUser())
            {
                lblNickname.Text = "*";
            }
            else
            {
                lblNickname.Text = UIUtils.IsNull(RoomMember.remarkName) ? RoomMember.nickName : RoomMember.remarkName;
            }
            // createTime is converted to Int64 and shown as a date in the form yyyy/MM/dd.
            lblLsttalktime.Text = TimeUtils.FromatTime(Convert.ToInt64(RoomMember.createTime), "yyyy/MM/dd");

            // Only roles 1, 2 and 4 set the tooltip and image. Any other role leaves picRole as it
            // was, which on a fresh control is the designer's empty image.
            if (member.role == 1)
            {
                toolTip1.SetToolTip(picRole, "群主");
                picRole.Image = Resources.ic_group_leader;
            }
            else if (member.role == 2)
            {
                toolTip1.SetToolTip(picRole, "管理员");
                picRole.Image = Resources.ic_group_manager;
            }
            else if (member.role == 4)
            {
                toolTip1.SetToolTip(picRole, "隐身人");
                picRole.Image = Resources.ic_group_hiden;
            }
        }

        private void Avator_MouseClick(object sender, MouseEventArgs e)
        {
            // Both events get this control as sender. ImageMouseClick receives the same
            // MouseEventArgs, passed as plain EventArgs.
            AvatorMouseClick?.Invoke(this, e);
            ImageMouseClick?.Invoke(this, e);
        }

        private void Parent_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void Parent_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void FriendItem_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = ColorTranslator.FromHtml("#D8D8D9");
            // The two RichTextBoxes have their own opaque BackColor, so they are painted to match
            // the row on hover. On leave they are set back to the designer's White.
            lblNickname.BackColor = this.BackColor;
            lblLsttalktime.BackColor = this.BackColor;
        }

        private void FriendItem_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
            lblNickname.BackColor = Color.White;
            lblLsttalktime.BackColor = Color.White;
        }
    }
}
