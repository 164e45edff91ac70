using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// A group notice (published or edited): a RoomNoticeLayout card with the notice's first lines
    /// (other, cut by BubbleUtils.CalculateWidthAndHeight_RoomNotice, BubbleHeight high); a click
    /// opens the group's notices.
    /// </summary>
    public class EQRoomNotice : EQBaseControl
    {
        public EQRoomNotice(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            if (UIUtils.IsNull(messageObject.other) || messageObject.BubbleHeight == 0)
            {
                BubbleUtils.CalculateWidthAndHeight_RoomNotice(messageObject);
            }
            var layout = new RoomNoticeLayout { Cursor = Cursors.Hand };
            // the text box follows the card's height (anchored); the card adds 78 around it
            layout.Height = messageObject.BubbleHeight + 78;
            layout.SetContent(messageObject.other, messageObject.BubbleHeight);
            return layout;
        }

        internal override bool OnClickInterceptEvent()
        {
            if (friend == null)
            {
                return true;
            }
            FrmGrouptips tips = Applicate.GetWindow<FrmGrouptips>();
            if (tips == null)
            {
                tips = new FrmGrouptips();
                tips.SetData(friend);
                tips.CurrentRole = friend.Role;
                tips.Show();
            }
            else
            {
                tips.SetData(friend);
                tips.CurrentRole = friend.Role;
                Applicate.FormShow(tips);
            }
            tips.LoadData();
            return true;
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }
    }
}
