/*
 * Shows a link message as a card built from the ImageTextData JSON in content and keeps its url. A
 * click marks the message read and opens that url in the shared FrmBrowser window.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    public class EQLinkControl : EQBaseControl
    {
        public CardInfoLayout layout;
        /// <summary>
        /// Set only by ContentControl; an empty url leaves clicks doing nothing beyond the read
        /// mark.
        /// </summary>
        string url = "";
        public EQLinkControl(Model.MessageObject messageObject)
            : base(messageObject)
        {
            
        }
        public override Control ContentControl()
        {
            ImageTextData data = JsonConvert.DeserializeObject<ImageTextData>(messageObject.content);
            url = data.url;
            layout = new CardInfoLayout();
            layout.Cursor = Cursors.Hand;
            layout.SetLinkData(data);
            return layout;
        }

        internal override bool OnClickInterceptEvent()
        {
            SendReadMessage(true);
            if (!string.IsNullOrEmpty(url))
            {
                var f = Applicate.GetWindow<FrmBrowser>();
                if (f == null)
                {
                    f = new FrmBrowser();
                    f.Text = "浏览器";
                }
                else
                {
                    // An existing browser is restored from minimized and activated instead of
                    // another one being opened.
                    if (f.WindowState == FormWindowState.Minimized)
                        f.WindowState = FormWindowState.Normal;
                    f.Activate();
                }
                // Navigation is skipped when the browser already shows this url, so clicking again
                // does not reload it.
                if (!string.Equals(f.Url, url))
                {
                    f.OpenUrl(url, false);
                }
            }
            return true;
        }
        public override System.Drawing.Color GetBackColor(bool isLeft)
        {
            return System.Drawing.Color.White;
        }

        internal override bool AvailableRedPoint()
        {
            // The dot needs a left-side bubble, no read-delete and isRead 0.
            return isLeftBubble && !AvailableReadDel() && messageObject.isRead == 0;
        }
        protected override void Dispose(bool disposing)
        {
            if (layout != null)
            {
                layout.Dispose();
                layout = null;
            }
            base.Dispose(disposing);
        }
    }
}
