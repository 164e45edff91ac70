using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.View
{
    /// <summary>
    /// Asks for the password of an encrypted file message (its objectId, filepwd) before the file
    /// is opened or saved; shown with ShowDialog. The right password adds the message id to
    /// Applicate.Filepwds, so it is not asked again, and ends the dialog with OK.
    /// </summary>
    public class FrmOpenPwdFile : FrmBase
    {
        /// <summary>
        /// The file's password as the message carries it: the password itself or its MD5 digest.
        /// </summary>
        public string filepwd;
        public string messageid;

        private readonly TextBox txtPwd;

        public FrmOpenPwdFile()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(300, 170);
            Text = LanguageXmlUtils.GetValue("encrypted_file", "加密文件");
            var label = new Label
            {
                AutoSize = false,
                Bounds = new Rectangle(20, 48, 260, 24),
                ForeColor = Color.FromArgb(51, 51, 51),
                Text = LanguageXmlUtils.GetValue("please_enter_file_password", "请输入文件密码")
            };
            var frame = new Panel { Bounds = new Rectangle(20, 76, 260, 32), BackColor = Color.FromArgb(220, 220, 220), Padding = new Padding(1) };
            var inner = new Panel { Dock = DockStyle.Fill, BackColor = Color.White, Padding = new Padding(6, 6, 6, 0) };
            txtPwd = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, Font = Applicate.myFont, UseSystemPasswordChar = true };
            inner.Controls.Add(txtPwd);
            frame.Controls.Add(inner);
            var btnOk = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("btn_ok", "确定"),
                Bounds = new Rectangle(200, 126, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
            var btnCancel = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("btn_cancel", "取消"),
                Bounds = new Rectangle(110, 126, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Color.White,
                EnterColor = Color.FromArgb(242, 242, 242),
                FrameColor = Color.FromArgb(210, 210, 210),
                ForeColor = Color.FromArgb(51, 51, 51)
            };
            btnOk.Click += (s, e) => Confirm();
            btnCancel.Click += (s, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };
            txtPwd.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    Confirm();
                }
            };
            Controls.AddRange(new Control[] { label, frame, btnOk, btnCancel });
        }

        /// <summary>
        /// True when the typed text is the file's password (as it is, or as its MD5 digest).
        /// </summary>
        private bool CheckPassword(string text)
        {
            if (UIUtils.IsNull(text) || UIUtils.IsNull(filepwd))
            {
                return false;
            }
            return text == filepwd || string.Equals(SecureChatUtil.CiphertextPwd(text), filepwd, StringComparison.OrdinalIgnoreCase);
        }

        private void Confirm()
        {
            if (!CheckPassword(txtPwd.Text))
            {
                ShowTip(LanguageXmlUtils.GetValue("password_error", "密码错误"), true);
                txtPwd.SelectAll();
                return;
            }
            if (!UIUtils.IsNull(messageid))
            {
                Applicate.Filepwds.Add(messageid);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
