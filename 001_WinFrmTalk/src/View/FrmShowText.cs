/*
 * Shows one message's text, with emoji turned into RTF, centered in a read-only box. ShowForm
 * reuses a window found by Applicate.GetWindow or creates one, and stores the row count, text and
 * message id. LoadForm must then be called to size, fill, position and show it. Recall or burn
 * notices that name that message id close the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Dictionarys;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    public partial class FrmShowText : FrmBase
    {
        private string content = "";   //显示的内容
        private decimal rowNum;          //实际想要显示的行数
        private string messageid = "";
        private  FrmShowText()
        {
            InitializeComponent();
            this.txtContent.SetReadMode();
            RegistNotiy();

        }
        private void RegistNotiy()
        {
            //撤回该信息关闭窗口
            Messenger.Default.Register<MessageObject>(this, "update_delelee_message", item =>
            {
                 Getmonitor(item);
            });
            // the recall itself is announced as "msg_recall" (ChatMessageManager); the token above is a burnt message's
            Messenger.Default.Register<MessageObject>(this, "msg_recall", Getmonitor);

        }

        /// <summary>
        /// Only a recall (or the burning) of the message this window shows closes it; others are ignored.
        /// </summary>
        private void Getmonitor(MessageObject item)
        {
            if (item.messageId == messageid)
            {
                Close();
            }
        }

        public static FrmShowText ShowForm(int height, int font_height, string messageid, string content = "")
        {
            FrmShowText frm = Applicate.GetWindow<FrmShowText>();
            if (frm == null)
            {
                frm = new FrmShowText();
            }

            // Kept as a decimal so fractional rows survive: a height of 50 with a font_height of
            // 20 gives 2.5 rows, which LoadForm multiplies by the box's own font height.
            frm.rowNum = (decimal)(height) / (decimal)(font_height);
            frm.content = content;
            frm.messageid = messageid;
            return frm;
        }

        public void LoadForm()
        {
            this.SuspendLayout();
            this.txtContent.Text = this.content.Replace("\n","\r\n").Trim();
            EQControlManager.GetStrSizeFByTxtBox(this.txtContent);
            // Convert.ToInt32 rounds a decimal half to even, so 2.5 rows of a 21-pixel font is
            // 52.5 and gives 52.
            txtContent.Height = Convert.ToInt32(this.rowNum * this.txtContent.Font.Height);
            // Centers the box in the space below a 31-pixel top band, less 8 pixels: with Height
            // 400 and a box of 52, (400-31-52-8)/2 = 154.5, the ceiling is 155, and adding 31
            // gives y 186.
            var padding = Convert.ToInt32(Math.Ceiling((this.Height - 31 - this.txtContent.Height - 8) / 2.0)) + 31;
            txtContent.Location = new Point(txtContent.Location.X, padding);

            this.txtContent.Rtf = RtfEmojiDictionary.Instance.Text2EmojiRtf(txtContent.Text, Color.White);
            this.txtContent.SelectAll();                                    
            this.txtContent.SelectionAlignment = HorizontalAlignment.Center;//居中显示
            // The caret goes to the end and then back to 0, so ScrollToCaret leaves the view at
            // the top of the text.
            this.txtContent.SelectionStart = this.txtContent.Text.Length;
            this.txtContent.Select(0, 0);
            this.txtContent.ScrollToCaret();    //滚动到当前的光标位置

            this.ResumeLayout();
            this.Show();
        }
        private void FrmShowText_FormClosed(object sender, FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(this);
        }
    }
}
