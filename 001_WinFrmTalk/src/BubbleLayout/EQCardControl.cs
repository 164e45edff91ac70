/*
 * Shows a contact-card message as a hand-cursor CardInfoLayout filled from the message's objectId
 * and content, consumes clicks by marking the message read and binding the objectId into a new
 * FrmMemberBasic, and disposes the layout together with the bubble.
 */
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;

namespace WinFrmTalk.BubbleLayout
{
    public class EQCardControl : EQBaseControl
    {
        public CardInfoLayout layout;

        public EQCardControl(Model.MessageObject messageObject)
            : base(messageObject)
        {
           
        }

        public override Control ContentControl()
        {
            layout = new CardInfoLayout();
            layout.Cursor = Cursors.Hand;
            layout.SetUserCardData(messageObject.objectId, messageObject.content);
            return layout;
        }

        internal override bool OnClickInterceptEvent()
        {
            SendReadMessage(true);
            FrmMemberBasic basic = new FrmMemberBasic();
            basic.BandMemberData(messageObject.objectId);
            return true;
        }
        public override System.Drawing.Color GetBackColor(bool isLeft)
        {
            return System.Drawing.Color.White;
        }

        internal override bool AvailableRedPoint()
        {
            // The unread dot shows only on a left-side bubble, when read-delete does not apply and
            // isRead is still 0.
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
