/*
 * Edits the chat watermark text for a friend, with a live length counter, input checks and a
 * preview window. The counter and its color are refreshed on load and on each text change, using
 * the trimmed text, so the designer's single space shows as 0/15. Confirming by left click or
 * Enter checks the text, passes it to OnConfirm, sets DialogResult.OK and closes the form. The
 * preview button sets the text on the object returned by Helpers.Clone(friend) and shows it in
 * FrmChatmarkPreview.
 */
using System;
using System.Windows.Forms;
using WinFrmTalk.Properties;


namespace WinFrmTalk.View
{
    public partial class FrmWaterMarkSet : FrmBase
    {
        public string Content
        {
            get { return this.txtContent.Text.Trim(); }
        }

        public Action<string> OnConfirm { get; set; }

        public Model.Friend friend { get; set; }
        public FrmWaterMarkSet()
        {
            this.PushStack = false;
            this.InitializeComponent();
            this.Icon = System.Drawing.Icon.FromHandle(Resources.Icon.Handle);
        }

        /// <summary>
        /// A value of zero or less turns the minimum check off, and the default of -1 does so.
        /// </summary>
        public int MinNumLength { get; set; } = -1;

        /// <summary>
        /// Zero turns off the maximum check and the red counter, but the counter still prints it as
        /// the limit.
        /// </summary>
        public int MaxNumLength { get; set; } = 15;

        private void FrmInputNumber_Load(object sender, EventArgs e)
        {
            this.txtContent_TextChanged(sender, e);
        }
        /// <summary>
        /// Write-only, and it assigns only when the color actually changes.
        /// </summary>
        private System.Drawing.Color TipColor {
            set {
                if(value != this.err_tip.ForeColor) {
                    this.err_tip.ForeColor = value;
                }
            }
        }
        private void BtnConfirm_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // VerfiyInput returns true when the input is rejected, so true stops the confirm here.
            if (this.VerfiyInput())
            {
                return;
            }
            this.OnConfirm?.Invoke(this.Content);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The checks run in the order minimum, maximum, empty, and the first failure shows its
        /// tip. With the default minimum, an all-space entry passes the first two checks and fails
        /// the empty check, which also turns the counter red.
        /// </summary>
        private bool VerfiyInput()
        {
            if (this.MinNumLength > 0 && this.Content.Length < this.MinNumLength)
            {
                ShowTip(string.Format(LanguageXmlUtils.GetValue("enter_at_least_characters", "最少输入{0}位字符"), this.MinNumLength), true);
                return true;
            }
            if (this.Content.Length > this.MaxNumLength && this.MaxNumLength != 0)
            {
                ShowTip(string.Format(LanguageXmlUtils.GetValue("enter_at_most_characters", "最多输入{0}个字符"), this.MaxNumLength), true);
                return true;
            }
            if (UIUtils.IsNull(this.Content))
            {
                this.TipColor = System.Drawing.Color.Red;
                ShowTip(LanguageXmlUtils.GetValue("input_is_empty", "输入为空"), true);
                return true;
            }
            return false;
        }

        private void TxtContent_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void TxtContent_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return) {
                // Left-button args are built here because BtnConfirm_MouseClick ignores all other
                // buttons.
                this.BtnConfirm_MouseClick(this.btnConfirm, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            }
        }

        private void txtContent_TextChanged(object sender, EventArgs e)
        {
            if (this.Content.Length > this.MaxNumLength && this.MaxNumLength != 0)
            {
               TipColor = System.Drawing.Color.Red;
            }
            else
            {
                TipColor = System.Drawing.Color.Gray;
            }
            this.err_tip.Text= string.Format("{0}/{1}", this.Content.Length, this.MaxNumLength);
        }

        private void buttonEx2_Click(object sender, EventArgs e)
        {
            var f = Helpers.Clone(friend);
            f.MeShowWaterMark = this.Content;
            //展示指定窗口
            FrmChatmarkPreview model = Applicate.GetWindow<FrmChatmarkPreview>();
            // An open preview window is reused and brought forward. Otherwise a new one is shown
            // first and then given the preview data.
            if (model == null)
            {
                model = new FrmChatmarkPreview();
                model.Show();
                model.PreviewWater(f);
            }
            else
            {
                model.PreviewWater(f);
                Applicate.FormShow(model);
            }
        }
    }

}
