using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// A member of an encrypted group asking for the group's chat key: a card with the member's
    /// avatar, "请求群组通信密钥" and "发送密钥" ("已发送密钥" once isDownload is 1).
    /// </summary>
    public class EQRequestChatkey : EQBaseControl
    {
        private CardInfoLayout layout;

        public EQRequestChatkey(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            layout = new CardInfoLayout();
            layout.SetChatKeyData(messageObject.fromUserId, messageObject.fromUserName, messageObject.isDownload == 1);
            return layout;
        }

        internal override bool OnClickInterceptEvent()
        {
            SendReadMessage(true);
            return true;
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }
    }
}
