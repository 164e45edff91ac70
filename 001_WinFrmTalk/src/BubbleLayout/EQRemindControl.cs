using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// A tip line in the middle of the chat (recalls, group events, kinds this client does not
    /// show): the text on a small grey rounded bubble, without avatar, frame or read state.
    /// </summary>
    public class EQRemindControl : EQBaseControl
    {
        /// <summary>The font of tips; BubbleUtils measures them with it (wrapped at 380 pixels).</summary>
        public static Font TextFont = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, 134);

        public EQRemindControl(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            Size size = new Size(messageObject.BubbleWidth, messageObject.BubbleHeight);
            if (size.Width == 0 || size.Height == 0)
            {
                // not measured (a replaced text): measured as BubbleUtils does, without storing it
                size = MeasureUtils.MeasureString(messageObject.content, TextFont, 380, null, true) + new Size(10, 10);
            }
            return new BubbleControl.TipLabel
            {
                Size = size,
                Font = TextFont,
                ForeColor = Color.FromArgb(102, 102, 102),
                Text = messageObject.content
            };
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.Transparent;
        }

        internal override BubbleAlignment ContentAlign()
        {
            return BubbleAlignment.Center;
        }
    }
}
