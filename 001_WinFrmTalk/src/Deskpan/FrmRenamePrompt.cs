using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.Deskpan
{
    /// <summary>
    /// Name input box of the net disk: TitleText in the title bar, the name in a text box and,
    /// after it, Prefix (a file's extension: shown, not editable). ContentText sets the editable
    /// part and reads back the whole name, the edited text followed by Prefix. OK with an empty
    /// name is refused; ShowDialog returns DialogResult.OK only for OK.
    /// </summary>
    public class FrmRenamePrompt : FrmBase
    {
        private readonly TextBox txtName;
        private readonly Label lblPrefix;

        public FrmRenamePrompt()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            PushStack = false;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(360, 170);
            txtName = new TextBox { Bounds = new Rectangle(24, 64, 312, 26), MaxLength = 100 };
            lblPrefix = new Label { Bounds = new Rectangle(276, 64, 60, 26), TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.Gray, Visible = false };
            var btnOk = CreateButton(LanguageXmlUtils.GetValue("btn_ok", "确定"), 256, true);
            var btnCancel = CreateButton(LanguageXmlUtils.GetValue("btn_cancel", "取消"), 166, false);
            btnOk.Click += (s, e) => Confirm();
            btnCancel.Click += (s, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };
            Controls.AddRange(new Control[] { txtName, lblPrefix, btnOk, btnCancel });
        }

        public string TitleText
        {
            get { return Text; }
            set { Text = value; }
        }

        public string ContentText
        {
            get { return txtName.Text.Trim() + Prefix; }
            set
            {
                txtName.Text = value;
                txtName.SelectAll();
            }
        }

        public string Prefix
        {
            get { return lblPrefix.Text; }
            set
            {
                bool shown = !UIUtils.IsNull(value);
                lblPrefix.Text = value;
                lblPrefix.Visible = shown;
                txtName.Width = shown ? 248 : 312;
            }
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            txtName.Focus();
        }

        /// <summary>OK: an empty name shows a tip and keeps the box open.</summary>
        protected virtual void Confirm()
        {
            if (UIUtils.IsNull(txtName.Text.Trim()))
            {
                ShowTip(LanguageXmlUtils.GetValue("name_cannot_be_empty", "名称不能为空"), true);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private static ButtonEx CreateButton(string text, int x, bool primary)
        {
            return new ButtonEx
            {
                Text = text,
                Bounds = new Rectangle(x, 126, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = primary ? Applicate.BackColor : Color.White,
                EnterColor = primary ? Applicate.EnterColor : Color.FromArgb(242, 242, 242),
                FrameColor = primary ? Applicate.FrameColor : Color.FromArgb(210, 210, 210),
                ForeColor = primary ? Color.White : Color.FromArgb(51, 51, 51)
            };
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                Confirm();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
