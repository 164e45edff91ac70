using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Deskpan.Pages;

namespace WinFrmTalk.Deskpan.Items
{
    /// <summary>
    /// A row of the permission panel. The row of adminId "-55" is the access-mode switch: its
    /// text (e.g. "全员可访问>") opens the mode menu through SwitchMode. Any other row is a person
    /// (avatar and name) with "移除" (remove, RemoveUser) when the panel lists admins (manager),
    /// or, in the access list, when the row is a named person of this folder itself (not an admin,
    /// not inherited).
    /// </summary>
    public class PanItemLimit : UserControl
    {
        public const string ModeRowId = "-55";

        private readonly AvatarViewx avatar = new AvatarViewx();
        private readonly Label lblName = new Label();
        private readonly Label lblAction = new Label();
        private AuthorityUser user;

        public PanItemLimit()
        {
            Size = new Size(260, 48);
            BackColor = Color.White;
            Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            avatar.SetBounds(20, 9, 30, 30);
            avatar.SizeMode = PictureBoxSizeMode.StretchImage;
            lblName.SetBounds(58, 0, 136, 48);
            lblName.TextAlign = ContentAlignment.MiddleLeft;
            lblName.AutoEllipsis = true;
            lblName.ForeColor = Color.FromArgb(50, 50, 51);
            lblAction.SetBounds(196, 0, 48, 48);
            lblAction.TextAlign = ContentAlignment.MiddleRight;
            lblAction.ForeColor = Color.FromArgb(150, 151, 153);
            lblAction.Click += (s, e) =>
            {
                if (lblAction.Cursor == Cursors.Hand)
                {
                    RemoveUser?.Invoke(user);
                }
            };
            lblName.Click += (s, e) =>
            {
                if (user?.adminId == ModeRowId)
                {
                    SwitchMode?.Invoke();
                }
            };
            Controls.AddRange(new Control[] { avatar, lblName, lblAction });
        }

        public Action<AuthorityUser> RemoveUser { get; set; }

        public Action SwitchMode { get; set; }

        public void BindData(AuthorityUser data, bool manager)
        {
            user = data;
            lblName.Text = data.adminName;
            if (data.adminId == ModeRowId)
            {
                avatar.Visible = false;
                lblAction.Visible = false;
                lblName.SetBounds(20, 0, 224, 48);
                lblName.ForeColor = Color.FromArgb(49, 201, 49);
                lblName.Cursor = Cursors.Hand;
                return;
            }
            AvatarLoader.Instance.DisplayAvatar(data.adminId, data.adminName, avatar);
            bool removable = manager || (data.manageCategory == -1 && data.isInherit == 0);
            if (removable)
            {
                lblAction.Text = LanguageXmlUtils.GetValue("remove", "移除", false);
                lblAction.ForeColor = Color.FromArgb(255, 92, 92);
                lblAction.Cursor = Cursors.Hand;
            }
            else
            {
                lblAction.Text = data.manageCategory == -1 ? LanguageXmlUtils.GetValue("inherit", "继承", false)
                    : LanguageXmlUtils.GetValue("administrator", "管理员", false);
            }
        }
    }
}
