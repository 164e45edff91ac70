/*
 * Renders a recalled message as a centred grey notice with a rounded frame and no avatar,
 * nickname, checkbox, read state, red point or bubble frame. While the configured edit window is
 * open, or that setting is 0, a highlighted suffix is appended, and a mouse-down on the text sends
 * the message's fileName to "red_update_command" listeners. The window is checked again on each
 * click, so clicking after it has closed sends nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Model;
using RichTextBoxLinks;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// 撤回
    /// </summary>
    public class EQWithdrawControl : EQBaseControl
    {
        internal const int MaxWidth = 310;
        public EQWithdrawControl(MessageObject messageObject) : base(messageObject)
        {
        }
        public override Control ContentControl()
        {
            // The size comes from the cached bubble values and is not measured here.
            int MyWidth = messageObject.BubbleWidth;
            int MyHeight = messageObject.BubbleHeight;
            Color back_color = Color.FromArgb(218, 218, 218);
            RichTextBoxEx textControl = BubbleUtils.CreateTextControl(back_color);
            textControl.Size = new Size(MyWidth, MyHeight);
            textControl.Location = new Point(6, 2);
            textControl.MinimumSize = new Size(0, 22);
            textControl.Font = TextFont;
            textControl.Cursor = Cursors.Hand;
            // A setting of 0 removes the time limit. Otherwise the time since timeSend must be
            // below the setting; for example, a limit of 300 with 100 elapsed still allows
            // editing.
            if (Applicate.URLDATA.data.withdrawMsgEditableTime == 0 || TimeUtils.CurrentTime() - messageObject.timeSend < Applicate.URLDATA.data.withdrawMsgEditableTime)
            {
                textControl.Text = messageObject.content + " 重新编辑";
                HighlightText(textControl, "重新编辑");
                // Adds 52 pixels for the suffix. The text, panel and button widths all derive from
                // MyWidth; for example, 200 becomes 252, with a 264-wide panel.
                MyWidth += 52;
                textControl.Width = MyWidth;
                textControl.MouseDown += RichTextBox_MouseDown;
            }
            else
            {
                textControl.Text = messageObject.content;
            }
            // Selecting everything applies centred alignment to all paragraphs; the highlight
            // colour set earlier stays.
            textControl.SelectAll();
            textControl.SelectionAlignment = HorizontalAlignment.Center;
            // The button draws the rounded frame and fill behind the text. Controls added first
            // sit in front, so the text box stays above it.
            ButtonEx button = new ButtonEx();
            button.EnterColor = Color.Empty;
            button.FillColor = back_color;
            button.FrameColor = Color.FromArgb(215, 215, 215);
            button.Location = new Point(0, 0);
            button.Name = "back_panel";
            button.Raduis = 4;
            // The 12 extra pixels cover the text box's left offset of 6 on both sides. The extra 4
            // in height cover its top offset of 2 plus 2 below.
            button.Size = new Size(MyWidth + 12, textControl.Height + 4);
            return new Panel()
            {
                BackColor = back_color,
                Size = new Size(MyWidth + 12, textControl.Height + 4),
                Controls = { textControl, button }
            };
        }
        private void RichTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (Applicate.URLDATA.data.withdrawMsgEditableTime == 0 || TimeUtils.CurrentTime() - messageObject.timeSend < Applicate.URLDATA.data.withdrawMsgEditableTime)
            {
                string message = messageObject.fileName;
                Messenger.Default.Send(message, "red_update_command");
            }
        }
        /// <summary>
        /// 高亮显示指定的文本
        /// </summary>
        /// <param name="textBox">RichTextBox 控件</param>
        /// <param name="text">要高亮显示的文本</param>
        public void HighlightText(RichTextBox textBox, string text)
        {
            // 查找文本在 RichTextBox 中的起始位置
            int start = textBox.Text.IndexOf(text);
            if (start > -1)
            {
                // 选中文本
                textBox.Select(start, text.Length);
                // 应用样式
                textBox.SelectionColor = Color.FromArgb(26, 115, 232); // 设置文本颜色
            }
        }
        /// <summary>
        /// The size is given in pixels, not points.
        /// </summary>
        internal static Font TextFont = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        /// <summary>
        /// The notice paints its own grey fill through the panel and button, so the background
        /// colour reported to the base class is transparent.
        /// </summary>
        public override Color GetBackColor(bool isLeft)
        {
            return Color.Transparent;
        }
        internal override bool AvailableCheckbox()
        {
            return false;
        }
        internal override bool AvailableAvatar()
        {
            return false;
        }
        internal override bool AvailableBubbleFrame()
        {
            return false;
        }
        internal override bool AvailableNickName()
        {
            return false;
        }
        internal override bool AvailableRead()
        {
            return false;
        }
        internal override bool AvailableReadDel()
        {
            return false;
        }
        internal override bool AvailableRedPoint()
        {
            return false;
        }
        /// <summary>
        /// Centres the notice instead of placing it on either side.
        /// </summary>
        internal override BubbleAlignment ContentAlign()
        {
            return BubbleAlignment.Center;
        }
    }
}
