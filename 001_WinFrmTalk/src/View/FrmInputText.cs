/*
 * A reusable text-entry dialog: the caller sets Title, SubTitle, the length limits and OnConfirm,
 * then shows it. Each text change refreshes a "length/max" counter, drawn gray within the limit
 * and red beyond it. Pressing Enter or left-clicking confirm runs the same validation, and a
 * failed check leaves the dialog open with a tip. On success it pops the view, hands the trimmed
 * text to OnConfirm, sets DialogResult.OK and closes; cancel closes with DialogResult.Cancel and
 * skips validation and the callback.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq.Expressions;
using WinFrmTalk.View.Common;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 通用输入界面
    /// </summary>
    public partial class FrmInputText : FrmBase
    {
        public FrmInputText()
        {
            InitializeComponent();
            this.Icon = Icon.FromHandle(Resources.Icon.Handle);
        }

        public string Content
        {
            // Content is always trimmed, so outer spaces never count toward the limits; the
            // designer's initial " " text reads as length 0.
            get { return txtContent.Text.Trim(); }
        }

        public string Title
        {
            set { this.Text = value.Trim(); }
        }

        public string SubTitle
        {
            set { lblSubTitle.Text = value.Trim(); }
        }

        /// <summary>
        /// A MinNumLength of zero or less turns off the minimum check, and a MaxNumLength of 0
        /// turns off the maximum check; with the default 120, 121 characters fail.
        /// </summary>
        public int MinNumLength { get; set; } = -1;
        public int MaxNumLength { get; set; } = 120;
        public Action<string> OnConfirm { get; set; }

        private void FrmInputNumber_Load(object sender, EventArgs e)
        {
            // Running the text-changed handler once replaces the designer placeholder "11/21" with
            // the real counter, e.g. "0/120".
            txtContent_TextChanged(sender, e);
        }

        private void BtnConfirm_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // VerfiyInput returns true when a check fails, so this return keeps the dialog open
            // with the tip showing.
            if (VerfiyInput()) return;

            HttpUtils.Instance.PopView(this);
            OnConfirm?.Invoke(Content);
            base.DialogResult = DialogResult.OK;
            this.Close();
        }

        private bool VerfiyInput()
        {
            // Checks run in order: minimum, then maximum, then empty; with the default minimum of
            // -1, blank input passes the first two and is caught by the third.
            if (MinNumLength > 0 && Content.Length < MinNumLength)
            {
                string message = string.Format(LanguageXmlUtils.GetValue("enter_at_least_characters", "最少输入{0}位字符"), MinNumLength);
                ShowTip(message, true);
                return true;
            }
            if (Content.Length > MaxNumLength && MaxNumLength != 0)
            {
                string message = string.Format(LanguageXmlUtils.GetValue("enter_at_most_characters", "最多输入{0}个字符"), MaxNumLength);
                ShowTip(message, true);
                return true;
            }
            if (UIUtils.IsNull(Content))
            {
                TipColor = Color.Red;
                string message = LanguageXmlUtils.GetValue("input_is_empty", "输入为空");
                ShowTip(message, true);
                return true;
            }
            return false;
        }

        private void TxtContent_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void TxtContent_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                // Enter fakes a left click so the keyboard takes exactly the same validation and
                // confirm path.
                BtnConfirm_MouseClick(btnConfirm, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            }
        }

        private void txtContent_TextChanged(object sender, EventArgs e)
        {
            if (Content.Length > MaxNumLength && MaxNumLength != 0)
            {
                TipColor = Color.Red;
            }
            else
            {
                TipColor = Color.Gray;
            }
            // Counter uses the trimmed length, e.g. "  abc " shows "3/120".
            err_tip.Text = string.Format("{0}/{1}", Content.Length, MaxNumLength);
        }

        private Color TipColor
        {
            set
            {
                // ForeColor is only assigned when the color actually changes.
                if (value != err_tip.ForeColor) err_tip.ForeColor = value;
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            // Cancel skips validation and never calls OnConfirm.
            HttpUtils.Instance.PopView(this);
            base.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
