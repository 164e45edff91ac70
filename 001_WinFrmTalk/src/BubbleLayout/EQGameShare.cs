/*
 * Shows a WeGameShare item, deserialized from the JSON content, in a WeGameShareLayout drawn on
 * white without the bubble frame. A click marks the message read, deserializes the content again
 * and passes it to WeProgramManager.Instance.OpenWeProgram.
 */
using Newtonsoft.Json;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;
using WinFrmTalk.WeGame;
using WinFrmTalk.WeGame.model;

namespace WinFrmTalk.BubbleLayout
{
    public class EQGameShare : EQBaseControl
    {
        public WeGameShareLayout layout;
        public EQGameShare(MessageObject messageObject)
            : base(messageObject)
        {
        }
        public override Control ContentControl()
        {
            WeGameShare data = JsonConvert.DeserializeObject<WeGameShare>(messageObject.content);
            layout = new WeGameShareLayout();
            layout.Cursor = Cursors.Hand;
            layout.SetData(data);
            return layout;
        }
        public override System.Drawing.Color GetBackColor(bool isLeft)
        {
            return System.Drawing.Color.White;
        }
        internal override bool AvailableBubbleFrame()
        {
            return false;
        }
        internal override bool AvailableRedPoint()
        {
            // Unlike card bubbles, isRead is not checked, so the dot depends only on the left side
            // and read-delete.
            return isLeftBubble && !AvailableReadDel();
        }
        internal override bool OnClickInterceptEvent()
        {
            SendReadMessage(true);
            // The click does not reuse the layout's data, so content must still parse at click
            // time.
            WeGameShare data = JsonConvert.DeserializeObject<WeGameShare>(messageObject.content);
            WeProgramManager.Instance.OpenWeProgram(data);
            return true;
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
