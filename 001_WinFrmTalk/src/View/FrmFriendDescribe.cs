using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// Edits the remark name of a contact (opened from the profile card). Saving sends
    /// friends/remark; on success the contact's stored remark changes and "update_friend_remarks"
    /// tells the lists, as the contacts list's own remark edit does. An empty remark clears it.
    /// </summary>
    public class FrmFriendDescribe : FrmBase
    {
        private readonly TextBox txtRemark;
        private readonly ButtonEx btnSave;
        private Friend friend;
        /// <summary>
        /// Enter and the OK button both call Save; this flag drops a second call while a request is
        /// still open.
        /// </summary>
        private bool saving;

        public FrmFriendDescribe()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(340, 190);
            Text = LanguageXmlUtils.GetValue("set_remark", "设置备注");
            var lblRemark = new Label { AutoSize = true, Location = new Point(20, 58), ForeColor = Color.FromArgb(50, 50, 51), Text = LanguageXmlUtils.GetValue("remark_name", "备注名") };
            txtRemark = new TextBox { Bounds = new Rectangle(20, 84, 300, 28), BorderStyle = BorderStyle.FixedSingle };
            var btnCancel = new ButtonEx
            {
                Bounds = new Rectangle(176, 140, 64, 30), Raduis = 3, Cursor = Cursors.Hand, Text = LanguageXmlUtils.GetValue("btn_cancel", "取消"),
                FillColor = Color.White, FrameColor = Color.FromArgb(229, 229, 229), ForeColor = Color.FromArgb(50, 50, 51)
            };
            btnSave = new ButtonEx
            {
                Bounds = new Rectangle(256, 140, 64, 30), Raduis = 3, Cursor = Cursors.Hand, Text = LanguageXmlUtils.GetValue("btn_ok", "确定"),
                FillColor = Color.FromArgb(49, 201, 49), FrameColor = Color.FromArgb(49, 201, 49), EnterColor = Color.FromArgb(26, 173, 25), ForeColor = Color.White
            };
            btnCancel.Click += (s, e) => Close();
            btnSave.Click += (s, e) => Save();
            txtRemark.KeyPress += (s, e) =>
            {
                // 13 is Enter. Marking it handled keeps the box from handling the key itself, so
                // Enter only saves.
                if (e.KeyChar == 13)
                {
                    e.Handled = true;
                    Save();
                }
            };
            Controls.AddRange(new Control[] { lblRemark, txtRemark, btnCancel, btnSave });
        }

        public void ShowFriend(Friend friend)
        {
            this.friend = friend;
            txtRemark.Text = friend.RemarkName ?? "";
            txtRemark.SelectAll();
            txtRemark.Focus();
        }

        private void Save()
        {
            // Trimmed, so a remark of only spaces counts as empty and clears the remark.
            string remark = txtRemark.Text.Trim();
            // friend stays null until ShowFriend runs, so Save does nothing before that.
            if (friend == null || saving)
            {
                return;
            }
            // An unchanged remark closes without a request. A null stored remark compares as "".
            if (string.Equals(remark, friend.RemarkName ?? ""))
            {
                Close();
                return;
            }
            saving = true;
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "friends/remark")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("toUserId", friend.UserId)
                .AddParams("remarkName", remark)
                .Build(false)
                .Execute((success, data) =>
                {
                    // Cleared on both outcomes, so a failed save can be tried again.
                    saving = false;
                    if (!success)
                    {
                        return;
                    }
                    // The stored remark and UpdateUserId change before the lists get
                    // "update_friend_remarks".
                    Applicate.UpdateUserId = friend.UserId;
                    friend.RemarkName = remark;
                    friend.UpdateRemarkName();
                    Messenger.Default.Send(friend, "update_friend_remarks");
                    HttpUtils.Instance.PopView(this);
                    // The reply can come after the window was closed, so Close runs only while it
                    // still exists.
                    if (!IsDisposed)
                    {
                        Close();
                    }
                });
        }
    }
}
