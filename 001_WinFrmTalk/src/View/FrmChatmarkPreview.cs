using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 水印预览: how the chat looks to the other side with the watermark set for it: the chat's
    /// newest messages in a message list with the friend's MeShowWaterMark drawn over it, the way
    /// the open chat draws a watermark.
    /// </summary>
    public class FrmChatmarkPreview : FrmBase
    {
        private readonly MessageListPanel messageList = new MessageListPanel();

        public FrmChatmarkPreview()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(420, 520);
            Text = LanguageXmlUtils.GetValue("watermark_preview", "水印预览");
            PushStack = false;
            messageList.Bounds = new Rectangle(1, 40, 418, 479);
            messageList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(messageList);
        }

        /// <summary>Shows friend's chat with friend.MeShowWaterMark as its watermark (the window must be shown).</summary>
        public void PreviewWater(Friend friend)
        {
            ChangeText(LanguageXmlUtils.GetValue("watermark_preview", "水印预览") + " - " + friend.GetRemarkName());
            messageList.SwitchFriend(friend);
            var messages = MessageObjectDao.Instance.GetMessageRecords(friend.UserId, 0, 10) ?? new System.Collections.Generic.List<MessageObject>();
            messageList.AppendMessage(messages.Where(m => m.IsVisibleMsg()).OrderBy(m => m.timeSend).ToList());
            messageList.BackgroundMark(friend.MeShowWaterMark);
        }
    }
}
