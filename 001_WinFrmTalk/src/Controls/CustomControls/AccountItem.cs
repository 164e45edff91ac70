using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// A row of the saved-accounts list: avatar, account and when it last signed in, and "删除"
    /// that forgets it. OnRemove and OnSelected are raised with the row's HistoryAccount as sender.
    /// </summary>
    public class AccountItem : UserControl
    {
        private readonly AvatarViewx picHead = new AvatarViewx();
        private readonly Label lblName = new Label();
        private readonly Label lblTime = new Label();
        private readonly Label lblRemove = new Label();
        private HistoryAccount accountData;

        public EventHandler OnRemove { get; set; }

        public EventHandler OnSelected { get; set; }

        public AccountItem()
        {
            Size = new Size(260, 46);
            BackColor = Color.White;
            picHead.SetBounds(10, 6, 34, 34);
            picHead.SizeMode = PictureBoxSizeMode.StretchImage;
            lblName.SetBounds(52, 3, 170, 22);
            lblName.Font = new Font(Applicate.myFont.FontFamily, 10f);
            lblTime.SetBounds(52, 24, 170, 20);
            lblTime.ForeColor = Color.Gray;
            lblRemove.Text = LanguageXmlUtils.GetValue("delete", "删除");
            lblRemove.TextAlign = ContentAlignment.MiddleCenter;
            lblRemove.Cursor = Cursors.Hand;
            lblRemove.ForeColor = Color.Gray;
            lblRemove.SetBounds(Width - 46, 12, 40, 22);
            lblRemove.Click += (s, e) => OnRemove?.Invoke(accountData, EventArgs.Empty);
            Controls.AddRange(new Control[] { picHead, lblName, lblTime, lblRemove });
            foreach (Control crl in new Control[] { this, picHead, lblName, lblTime })
            {
                crl.Click += (s, e) => OnSelected?.Invoke(accountData, EventArgs.Empty);
                crl.MouseEnter += (s, e) => BackColor = Color.FromArgb(240, 240, 240);
                crl.MouseLeave += (s, e) => BackColor = Color.White;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // the list sets the row's width after making it: "删除" keeps to the right edge, the texts left of it
            lblRemove.Left = Width - 46;
            lblName.Width = lblTime.Width = lblRemove.Left - lblName.Left;
        }

        public HistoryAccount AccountData
        {
            get { return accountData; }
            set
            {
                accountData = value;
                lblName.Text = value?.UserId;
                lblTime.Text = value == null ? "" : TimeUtils.UserLastLoginTime(value.LastTime);
                AvatarLoader.Instance.DisplayAvatar(value?.UserId, value?.UserId, picHead);
            }
        }
    }
}
