using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 验证密码: asks for a password before a protected action; shown modal, it ends with
    /// DialogResult.OK and the typed password in InputPwd (an empty password is not accepted).
    /// </summary>
    public class FrmVerfiyPwd : FrmBase
    {
        private readonly TextBox txtPwd;

        public FrmVerfiyPwd()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(320, 180);
            Text = LanguageXmlUtils.GetValue("verify_password", "验证密码");
            PushStack = false;
            var lblTip = new Label { AutoSize = true, Location = new Point(20, 54), ForeColor = Color.FromArgb(50, 50, 51), Text = LanguageXmlUtils.GetValue("please_enter_password", "请输入密码") };
            txtPwd = new TextBox { Bounds = new Rectangle(20, 80, 280, 28), BorderStyle = BorderStyle.FixedSingle, UseSystemPasswordChar = true };
            var btnCancel = new ButtonEx
            {
                Bounds = new Rectangle(156, 132, 64, 30), Raduis = 3, Cursor = Cursors.Hand, Text = LanguageXmlUtils.GetValue("btn_cancel", "取消"),
                FillColor = Color.White, FrameColor = Color.FromArgb(229, 229, 229), ForeColor = Color.FromArgb(50, 50, 51)
            };
            var btnOk = new ButtonEx
            {
                Bounds = new Rectangle(236, 132, 64, 30), Raduis = 3, Cursor = Cursors.Hand, Text = LanguageXmlUtils.GetValue("btn_ok", "确定"),
                FillColor = Color.FromArgb(49, 201, 49), FrameColor = Color.FromArgb(49, 201, 49), EnterColor = Color.FromArgb(26, 173, 25), ForeColor = Color.White
            };
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; };
            btnOk.Click += (s, e) => Confirm();
            txtPwd.KeyPress += (s, e) =>
            {
                if (e.KeyChar == 13)
                {
                    e.Handled = true;
                    Confirm();
                }
            };
            Controls.AddRange(new Control[] { lblTip, txtPwd, btnCancel, btnOk });
        }

        /// <summary>The password typed.</summary>
        public string InputPwd
        {
            get { return txtPwd.Text; }
            set { txtPwd.Text = value; }
        }

        private void Confirm()
        {
            if (UIUtils.IsNull(txtPwd.Text))
            {
                ShowTip(LanguageXmlUtils.GetValue("please_enter_password", "请输入密码"), true);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
