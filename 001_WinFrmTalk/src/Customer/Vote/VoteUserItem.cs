using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Customer.Vote
{
    /// <summary>
    /// One voter in FrmVoteUserList (52 px): avatar, name and when the vote was cast; a click
    /// raises ItemClick with the voter.
    /// </summary>
    public class VoteUserItem : UserControl
    {
        private readonly AvatarViewx ivHead = new AvatarViewx { Bounds = new Rectangle(0, 8, 36, 36), SizeMode = PictureBoxSizeMode.StretchImage };
        private readonly Label tvName = new Label { Bounds = new Rectangle(46, 8, 250, 20), AutoEllipsis = true, Font = Applicate.myFont };
        private readonly Label tvTime = new Label
        {
            Bounds = new Rectangle(46, 28, 250, 18),
            Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
            ForeColor = Color.FromArgb(153, 153, 153)
        };
        private ParicUser data;

        public Action<ParicUser> ItemClick { get; set; }

        public VoteUserItem()
        {
            Size = new Size(420, 52);
            BackColor = Color.White;
            Controls.AddRange(new Control[] { ivHead, tvName, tvTime, new Label { Bounds = new Rectangle(46, 51, 400, 1), BackColor = Color.FromArgb(236, 236, 236), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top } });
            foreach (Control child in Controls)
            {
                child.Click += (s, e) => OnClick(e);
            }
            Click += (s, e) => ItemClick?.Invoke(data);
        }

        public void BindItemData(ParicUser user)
        {
            data = user;
            tvName.Text = user.nickName;
            tvTime.Text = user.createTime > 0 ? TimeUtils.FromatTime(user.createTime, "yyyy/MM/dd HH:mm") : "";
            AvatarLoader.Instance.DisplayAvatar(user.userId, user.nickName, ivHead);
        }
    }
}
