/*
 * Lets the user pick an image as the chat background for the conversation with UserId, or remove
 * it. The choice is stored in local data under a key built from the own account id, "_ChatBg_" and
 * UserId. After a choice or a reset, UserId is sent under the "refresh_chat_bg" token. UserId must
 * be set before either button is clicked.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.View
{
    public partial class FrmSetChatBg : FrmBase
    {
        public string UserId { get; set; }
        public FrmSetChatBg()
        {
            InitializeComponent();
            this.LoadLanguageText();
            // With the title bar buttons hidden, picClose is the way to close the form.
            this.ControlBox = false;
        }
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            this.label1.Text= LanguageXmlUtils.GetValue("set_chat_background", label1.Text);
            this.lblTip.Text= LanguageXmlUtils.GetValue("chat_background", lblTip.Text);
            this.btnChoose.Text= LanguageXmlUtils.GetValue("choose_from_photos", btnChoose.Text);
            this.btnRestore.Text= LanguageXmlUtils.GetValue("restore_default", btnRestore.Text);
            // English labels are longer, so both buttons grow from 88 to 140 pixels.
            if (Applicate.LANGUAGE_TAG == "en")
            {
                this.btnChoose.Width = 140;
                this.btnRestore.Width = 140;
            }
        }

        private void picClose_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click closes the form.
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            this.Close();
        }

        private void btnChoose_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = true;
            dlg.Title = "请选择文件";
            dlg.Filter = "图像 (*.jpg;*.jpeg;*.png)|*.jpg;*.jpeg;*.png";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // With Multiselect on, FileName holds only the first selected file, and only that
                // file is passed on.
                ChooseFile(dlg.FileName);
            }
        }

        /// <summary>The picture chosen in the dialog: kept as the chat's background when its size fits.</summary>
        internal void ChooseFile(string fileName)
        {
            // If bitmap is null, nothing is stored and the form still closes.
            Bitmap bitmap = FileUtils.FileToBitmap(fileName);
            if (bitmap != null)
            {
                // As the tips say, each side counts: 600x300 is too low, 1200x700 too wide.
                if (bitmap.Width < 500 || bitmap.Height < 400)
                {
                    this.ShowTip("请选择宽高尺寸大于500*400的图片", true);
                    return;
                }
                if (bitmap.Width > 1000 || bitmap.Height > 800)
                {
                    this.ShowTip("请选择宽高尺寸小于1000*800的图片", true);
                    return;
                }

                // The key is built from both ids: own id "a" and UserId "b" give "a_ChatBg_b". The
                // file path is stored, not the image.
                LocalDataUtils.SetStringData(Applicate.MyAccount.userId + "_ChatBg_" + this.UserId, fileName);
                Messenger.Default.Send<string>(this.UserId, "refresh_chat_bg");
            }
            // Reached after a successful store or a null bitmap. A size tip returns early, so the
            // form stays open for another pick.
            this.Close();
        }

        private void btnRestore_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            // Deletes the same key that ChooseFile writes, then sends the same refresh message.
            LocalDataUtils.DeleteData(Applicate.MyAccount.userId + "_ChatBg_" + this.UserId);
            Messenger.Default.Send<string>(this.UserId, "refresh_chat_bg");
            this.Close();
        }
    }
}
