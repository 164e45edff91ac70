using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// A hit of the global search (RecentListSearch), 50 high: avatar, name, and under it what
    /// matched (a chat's record count, a group's matching members) in grey. A click anywhere is the
    /// row's MouseClick, with the row as sender.
    /// </summary>
    public class RecentSearchItem : UserControl
    {
        private readonly AvatarViewx picHead = new AvatarViewx { Bounds = new Rectangle(12, 7, 36, 36), SizeMode = PictureBoxSizeMode.StretchImage };
        private readonly Label lblName = new Label { Bounds = new Rectangle(58, 5, 180, 22), AutoEllipsis = true, UseMnemonic = false };
        private readonly Label lblContent = new Label { Bounds = new Rectangle(58, 27, 180, 18), AutoEllipsis = true, UseMnemonic = false, ForeColor = Color.Gray };
        private Friend friendData;

        /// <summary>The searched text, shown in the hit's colour.</summary>
        public string SearchKey { get; set; }

        public RecentSearchItem()
        {
            Size = new Size(250, 50);
            BackColor = Color.White;
            Controls.AddRange(new Control[] { picHead, lblName, lblContent });
            foreach (Control crl in Controls)
            {
                crl.MouseClick += (s, e) => OnMouseClick(e);
                crl.MouseEnter += (s, e) => BackColor = Color.FromArgb(235, 235, 235);
                crl.MouseLeave += (s, e) => BackColor = Color.White;
            }
            MouseEnter += (s, e) => BackColor = Color.FromArgb(235, 235, 235);
            MouseLeave += (s, e) => BackColor = Color.White;
        }

        public Friend FriendData
        {
            get { return friendData; }
            set
            {
                friendData = value;
                lblName.Text = value.GetRemarkName();
                bool hit = !UIUtils.IsNull(SearchKey) && lblName.Text.IndexOf(SearchKey, StringComparison.OrdinalIgnoreCase) >= 0;
                lblName.ForeColor = hit ? Color.FromArgb(26, 173, 25) : Color.Black;
                // a contact or group hit by its name has nothing under it
                bool sub = value.IsSendRecipt == (int)IMConst.GroupOfInformationType.newsHistoryGorup || value.IsSendRecipt == (int)IMConst.GroupOfInformationType.seekGroupMember;
                lblContent.Text = sub ? value.Content : "";
                lblName.Top = sub ? 5 : 14;
                AvatarLoader.Instance.DisplayAvatar(value, picHead);
            }
        }
    }
}
