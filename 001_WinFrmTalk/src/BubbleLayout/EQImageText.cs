/*
 * Shows an image above text in one panel. location_x and location_y are read as the image width
 * and height, and the image URL comes from content and loads asynchronously. The trimmed objectId
 * fills a text box below the image, and clicking the image opens the shared image viewer.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    public class EQImageText : EQBaseControl
    {
        public EQImageText(MessageObject messageObject)
            : base(messageObject)
        {
            
        }
        public override Control ContentControl()
        {
            var H = (int)this.messageObject.location_y;
            var W = (int)this.messageObject.location_x;
            var pic = new PictureBox();
            pic.Cursor = Cursors.Hand;
            pic.SizeMode = PictureBoxSizeMode.Zoom;
            pic.Location = new Point(0, 0);
            pic.Name = "picImg";
            pic.Size = new Size(W, H);
            pic.TabStop = false;
            pic.AccessibleName = this.messageObject.content;
            pic.MouseClick += new MouseEventHandler(this.Image_MouseClick);
            Color backColor = GetBackColor(isLeftBubble);
            var content = this.messageObject.objectId.TrimEnd();
            // RTF is used when CheckTextExistEmojiRtf returns some; otherwise plain text is shown.
            string rtf = BubbleUtils.CheckTextExistEmojiRtf(content, backColor);
            var rtb = BubbleUtils.CreateTextControl(backColor);
            // The text box takes the remaining height, so a 200-pixel bubble with a 120-pixel
            // image gives an 80-pixel text box at y 120.
            rtb.Size = new Size(messageObject.BubbleWidth, messageObject.BubbleHeight - H);
            rtb.Location = new Point(0, H);
            if (UIUtils.IsNull(rtf))
            {
                rtb.Text = content;
            }
            else
            {
                rtb.Rtf = rtf;
            }
            var panel = new Panel();
            panel.Size = new Size(messageObject.BubbleWidth, messageObject.BubbleHeight);
            panel.Controls.Add(pic);
            panel.Controls.Add(rtb);
            pic.LoadAsync(this.messageObject.content);
            return panel;
        }

        private void Image_MouseClick(object sender, MouseEventArgs e)
        {
            // An open viewer window is reused and brought forward rather than a second one being
            // created; either way it shows this message.
            var f = Applicate.GetWindow<FrmLookImage2>();
            if (f == null)
            {
                f = new FrmLookImage2();
            }
            else
            {
                Applicate.FormShow(f);
            }
            f.ShowImage(this.messageObject, false);
        }
        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.OnClickInterceptEvent();
            }
        }
        internal override bool OnClickInterceptEvent()
        {
            return true;
        }
    }
}
