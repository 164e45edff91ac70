using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;

namespace WinFrmTalk
{
    /// <summary>
    /// Shows the QR code of a user (FriendShow) or of a company (CompanyShow), with the avatar and
    /// name above it. The code holds a link on the site's address, in the form the sign-in code
    /// uses: "{website}?action=user&amp;userId=..." or "{website}?action=company&amp;companyId=...".
    /// A window whose Location was set before opens there, else in the middle of the screen.
    /// </summary>
    public class FrmQRCode : FrmBase
    {
        private readonly AvatarViewx picHead;
        private readonly Label lblName;
        private readonly Label lblId;
        private readonly PictureBox picCode;
        private readonly Label lblTip;

        public FrmQRCode()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(300, 420);
            Text = LanguageXmlUtils.GetValue("qr_code", "二维码");
            picHead = new AvatarViewx { Bounds = new Rectangle(24, 50, 48, 48), SizeMode = PictureBoxSizeMode.Zoom };
            lblName = new Label { AutoSize = false, AutoEllipsis = true, Bounds = new Rectangle(84, 50, 196, 24), ForeColor = Color.FromArgb(51, 51, 51) };
            lblId = new Label { AutoSize = false, AutoEllipsis = true, Bounds = new Rectangle(84, 74, 196, 24), ForeColor = Color.Gray };
            picCode = new PictureBox { Bounds = new Rectangle(40, 116, 220, 220), SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
            lblTip = new Label { AutoSize = false, Bounds = new Rectangle(20, 350, 260, 40), TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gray };
            Controls.AddRange(new Control[] { picHead, lblName, lblId, picCode, lblTip });
        }

        /// <summary>
        /// Shows a user's code: infoId is the id shown to people (account id), userId the one in
        /// the code.
        /// </summary>
        public void FriendShow(string infoId, string nickName, string userId)
        {
            AvatarLoader.Instance.DisplayAvatar(userId, nickName, picHead);
            lblName.Text = nickName;
            lblId.Text = UIUtils.IsNull(infoId) ? "" : "ID: " + infoId;
            lblTip.Text = LanguageXmlUtils.GetValue("scan_qr_add_friend", "扫一扫上面的二维码，加我为好友");
            ShowCode(string.Format("{0}?action=user&userId={1}", Applicate.URLDATA.data.website, userId));
        }

        /// <summary>
        /// Shows a company's code, which lets the scanner ask to join it.
        /// </summary>
        public void CompanyShow(string companyId, string companyName)
        {
            picHead.Image = Properties.Resources.avatar_group;
            lblName.Text = companyName;
            lblId.Text = "";
            lblTip.Text = LanguageXmlUtils.GetValue("scan_qr_join_company", "扫一扫上面的二维码，加入公司");
            ShowCode(string.Format("{0}?action=company&companyId={1}", Applicate.URLDATA.data.website, companyId));
        }

        private void ShowCode(string text)
        {
            var encoder = new QRCodeEncoder
            {
                QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE,
                QRCodeScale = 4,
                QRCodeVersion = 0,
                QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M,
                QRCodeBackgroundColor = Color.White,
                QRCodeForegroundColor = Color.Black
            };
            picCode.Image?.Dispose();
            picCode.Image = encoder.Encode(text, Encoding.UTF8);
            if (Location != Point.Empty)
            {
                StartPosition = FormStartPosition.Manual;
            }
            if (!Visible)
            {
                Show();
            }
            Activate();
        }
    }
}
