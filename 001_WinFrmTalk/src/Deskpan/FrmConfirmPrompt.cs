using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.Deskpan
{
    /// <summary>
    /// Confirmation box of the net disk: TitleText in the title bar, ContentText in the body and
    /// the buttons OK and Cancel. ShowDialog returns DialogResult.OK only for OK.
    /// </summary>
    public class FrmConfirmPrompt : FrmBase
    {
        private readonly Label lblContent;

        public FrmConfirmPrompt()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            PushStack = false;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(360, 190);
            lblContent = new Label
            {
                AutoSize = false,
                Bounds = new Rectangle(24, 48, 312, 84),
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(51, 51, 51),
                AutoEllipsis = true
            };
            var btnOk = CreateButton(LanguageXmlUtils.GetValue("btn_ok", "确定"), 256, true);
            var btnCancel = CreateButton(LanguageXmlUtils.GetValue("btn_cancel", "取消"), 166, false);
            btnOk.Click += (s, e) => Finish(DialogResult.OK);
            btnCancel.Click += (s, e) => Finish(DialogResult.Cancel);
            Controls.AddRange(new Control[] { lblContent, btnOk, btnCancel });
        }

        public string TitleText
        {
            get { return Text; }
            set { Text = value; }
        }

        public string ContentText
        {
            get { return lblContent.Text; }
            set { lblContent.Text = value; }
        }

        private static ButtonEx CreateButton(string text, int x, bool primary)
        {
            return new ButtonEx
            {
                Text = text,
                Bounds = new Rectangle(x, 146, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = primary ? Applicate.BackColor : Color.White,
                EnterColor = primary ? Applicate.EnterColor : Color.FromArgb(242, 242, 242),
                FrameColor = primary ? Applicate.FrameColor : Color.FromArgb(210, 210, 210),
                ForeColor = primary ? Color.White : Color.FromArgb(51, 51, 51)
            };
        }

        private void Finish(DialogResult result)
        {
            DialogResult = result;
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                Finish(DialogResult.OK);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
