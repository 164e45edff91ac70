/*
 * Builds a fixed 340×170 borderless dialog that is centred on its parent and kept out of the
 * taskbar. TipText reads and writes the centred label. Each button sets DialogResult before
 * closing, and OK also runs ConfirmClick once the dialog has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// The meetings' confirm dialog: TipText with OK and Cancel. OK runs ConfirmClick and closes
    /// with DialogResult.OK (so ShowDialog reports it); Cancel or the close box closes with Cancel.
    /// </summary>
    public class FrmMeetPrompt : FrmBase
    {
        private readonly Label tvTip;

        public Action ConfirmClick { get; set; }

        /// <summary>
        /// Stored only in the label, so setting it after the dialog is shown changes the text at
        /// once.
        /// </summary>
        public string TipText
        {
            get { return tvTip.Text; }
            set { tvTip.Text = value; }
        }

        public FrmMeetPrompt()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(340, 170);
            Text = LanguageXmlUtils.GetValue("tip", "提示");
            tvTip = new Label
            {
                Bounds = new Rectangle(24, 44, 292, 70),
                Font = Applicate.myFont,
                ForeColor = Color.FromArgb(51, 51, 51),
                TextAlign = ContentAlignment.MiddleCenter
            };
            // The two 72-wide buttons span 84–256, and their pair is centred on 170, half of the
            // 340 width.
            ButtonEx btnCancel = NewButton(LanguageXmlUtils.GetValue("btn_cancel", "取消"), 84, Color.White, Color.FromArgb(51, 51, 51));
            ButtonEx btnOk = NewButton(LanguageXmlUtils.GetValue("btn_ok", "确定"), 184, Color.FromArgb(49, 201, 49), Color.White);
            btnCancel.FrameColor = Color.FromArgb(220, 220, 220);
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            btnOk.Click += (s, e) =>
            {
                // The result is set before Close so ShowDialog returns OK, and ConfirmClick runs
                // after the close.
                DialogResult = DialogResult.OK;
                Close();
                ConfirmClick?.Invoke();
            };
            Controls.AddRange(new Control[] { tvTip, btnCancel, btnOk });
        }

        /// <summary>
        /// EnterColor equals the fill, so these buttons do not change colour on hover.
        /// </summary>
        private static ButtonEx NewButton(string text, int x, Color fill, Color fore)
        {
            return new ButtonEx
            {
                Text = text,
                Bounds = new Rectangle(x, 124, 72, 30),
                FillColor = fill,
                FrameColor = fill,
                EnterColor = fill,
                ForeColor = fore,
                Raduis = 3,
                Font = Applicate.myFont,
                Cursor = Cursors.Hand
            };
        }
    }
}
