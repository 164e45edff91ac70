using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// A contact's privacy limits (opened from a friend-management row): 不让他看我 (notLetSeeHim)
    /// and 不看他 (notSeeHim). A change is saved with friends/limit; on success the contact takes it
    /// and OnSetLimit tells the row.
    /// </summary>
    public class FrmFriendsLimit : FrmBase
    {
        private readonly CheckBox chkNotLet = new CheckBox { Bounds = new Rectangle(24, 56, 260, 28) };
        private readonly CheckBox chkNotSee = new CheckBox { Bounds = new Rectangle(24, 92, 260, 28) };
        private Friend friend;
        /// <summary>
        /// True while mFriends sets the boxes, so their CheckedChanged sends no save.
        /// </summary>
        private bool binding;

        public event Action<bool, bool> OnSetLimit;

        public FrmFriendsLimit()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            ClientSize = new Size(300, 140);
            chkNotLet.Text = LanguageXmlUtils.GetValue("not_let_him_see_me", "不让他看我");
            chkNotSee.Text = LanguageXmlUtils.GetValue("not_see_him", "不看他");
            chkNotLet.CheckedChanged += (s, e) => Save();
            chkNotSee.CheckedChanged += (s, e) => Save();
            Controls.Add(chkNotLet);
            Controls.Add(chkNotSee);
        }

        public Friend mFriends
        {
            get { return friend; }
            set
            {
                friend = value;
                // value must not be null.
                Text = value.GetRemarkName();
                binding = true;
                chkNotLet.Checked = value.notLetSeeHim;
                chkNotSee.Checked = value.notSeeHim;
                binding = false;
            }
        }

        private void Save()
        {
            if (binding || friend == null)
            {
                return;
            }
            // The values and the contact are taken now, so the reply applies exactly what was
            // sent, even if the boxes or the contact change before it arrives.
            bool notLet = chkNotLet.Checked, notSee = chkNotSee.Checked;
            Friend target = friend;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "friends/limit")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("toUserId", target.UserId)
                .AddParams("notLetSeeHim", notLet ? "1" : "0")
                .AddParams("notSeeHim", notSee ? "1" : "0")
                .Build()
                .Execute((success, data) =>
                {
                    if (success)
                    {
                        target.notLetSeeHim = notLet;
                        target.notSeeHim = notSee;
                        OnSetLimit?.Invoke(notLet, notSee);
                    }
                    else if (!IsDisposed && target == friend)
                    {
                        // On failure the boxes go back to the contact's unchanged values, but only
                        // while this window still shows that contact. Going through mFriends keeps
                        // this from sending another save.
                        mFriends = target;
                    }
                });
        }
    }
}
