using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// One invitee of a join request (FrmInviteToGroup): avatar and name, five to a 315 px row.
    /// Joined is true when the user is already a member of the group (its local member list), and
    /// then the tile says so.
    /// </summary>
    public class UseInviteToGroup : UserControl
    {
        private readonly AvatarViewx picHead;
        private readonly Label lblName;

        public UseInviteToGroup()
        {
            Size = new Size(63, 76);
            BackColor = Color.White;
            picHead = new AvatarViewx { Bounds = new Rectangle(8, 4, 46, 46), SizeMode = PictureBoxSizeMode.Zoom };
            lblName = new Label
            {
                AutoSize = false,
                AutoEllipsis = true,
                Bounds = new Rectangle(0, 52, 63, 24),
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
                ForeColor = Color.FromArgb(50, 50, 51)
            };
            Controls.AddRange(new Control[] { picHead, lblName });
        }

        public string UserId { get; private set; }

        /// <summary>True when the invitee is already in the group, so the request need not add them.</summary>
        public bool Joined { get; private set; }

        public void SetItemData(string userId, string name, string roomId)
        {
            UserId = userId;
            Joined = RoomMemberDao.Instance.GetRoomMemberById(roomId, userId) != null;
            AvatarLoader.Instance.DisplayAvatar(userId, name, picHead);
            lblName.Text = Joined ? LanguageXmlUtils.GetValue("joined", "已加入") : name;
            lblName.ForeColor = Joined ? Color.FromArgb(153, 153, 153) : Color.FromArgb(50, 50, 51);
        }
    }
}
