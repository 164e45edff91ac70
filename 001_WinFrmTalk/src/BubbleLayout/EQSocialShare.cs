/*
 * Shows a shared social-circle post as a white card that SocialShareLayout builds from the parsed
 * InfoShareContent. A click sends a read message and shows a localized tip saying viewing is not
 * supported yet, and is always reported as handled.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;
using Newtonsoft.Json;

namespace WinFrmTalk.BubbleLayout
{
    public class EQSocialShare : EQBaseControl
    {
        /// <summary>
        /// Kept so that Dispose can release it; null until ContentControl runs.
        /// </summary>
        public SocialShareLayout layout;

        public EQSocialShare(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            var data = JsonConvert.DeserializeObject<InfoShareContent>(messageObject.content);
            layout = new SocialShareLayout();
            layout.Cursor = Cursors.Hand;
            layout.SetData(data);
            return layout;
        }
        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }
        internal override bool AvailableRedPoint()
        {
            // Red dot only on left-side bubbles for which AvailableReadDel is false.
            return this.isLeftBubble && !AvailableReadDel();
        }
        internal override bool OnClickInterceptEvent()
        {
            SendReadMessage(true);
            string str = LanguageXmlUtils.GetValue("the_social_circle_does_not_support_viewing_temporarily", "社交圈暂不支持查看");
            HttpUtils.Instance.ShowTip(str, true);
            return true;
        }
        protected override void Dispose(bool disposing)
        {
            // Disposes the layout and clears the field before base disposal runs.
            if(layout != null)
            {
                layout.Dispose();
                layout = null;
			}
            base.Dispose(disposing);
        }
    }
}
