using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleControl
{
    /// <summary>
    /// Card of a merged chat record (and of a work daily): a title, up to three preview lines and a
    /// footer naming the kind. A record card is 60 + 20 per line high (as
    /// BubbleUtils.CalculateWidthAndHeight_History measures it); a daily card keeps three line
    /// slots (120, the Daily row height less the bubble frame). Everything is drawn on the card, so
    /// a click anywhere is the card's own MouseClick.
    /// </summary>
    public class HistoryLayout : UserControl
    {
        private const int MaxLines = 3;
        private const int LineHeight = 20;

        private static readonly Font TitleFont = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
        private static readonly Font LineFont = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);

        private readonly List<string> lines = new List<string>();
        private string footer = "";

        /// <summary>
        /// The record's title (the message's objectId).
        /// </summary>
        public string TitleText { get; private set; }

        public HistoryLayout()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Size = new Size(224, 60 + LineHeight * MaxLines);
        }

        /// <summary>
        /// Shows a merged record: each item is one message as a JSON object; the first three are
        /// previewed as "sender: content".
        /// </summary>
        public void SetDataContent(List<object> messages, string title)
        {
            TitleText = title;
            footer = LanguageXmlUtils.GetValue("chat_history", "聊天记录");
            lines.Clear();
            if (messages != null)
            {
                foreach (object item in messages)
                {
                    if (lines.Count == MaxLines)
                    {
                        break;
                    }
                    var msg = JsonConvert.DeserializeObject<MessageObject>(item.ToString());
                    lines.Add(msg.fromUserName + ": " + Preview(msg));
                }
            }
            Height = 60 + LineHeight * lines.Count;
            Invalidate();
        }

        /// <summary>
        /// Shows a work daily: its title and its first three "item: content" lines.
        /// </summary>
        public void SetDataContent_Daily(string title, List<string> items)
        {
            TitleText = title;
            footer = LanguageXmlUtils.GetValue("work_daily", "工作日志");
            lines.Clear();
            if (items != null)
            {
                lines.AddRange(items.GetRange(0, System.Math.Min(items.Count, MaxLines)));
            }
            Invalidate();
        }

        private static string Preview(MessageObject msg)
        {
            string text = EQControlManager.ChangeContentByType(msg);
            // Types without a label of their own would show their raw (JSON) content.
            if (text == msg.content && msg.type != kWCMessageType.Text && msg.type != kWCMessageType.Reply)
            {
                text = EQControlManager.AddBrackets(UIUtils.NewstypeTostring(msg.type));
            }
            return (text ?? "").Replace("\r", " ").Replace("\n", " ");
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int width = Width - 20;
            const TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            TextRenderer.DrawText(g, TitleText ?? "", TitleFont, new Rectangle(10, 6, width, 22), Color.FromArgb(51, 51, 51), flags);
            for (int i = 0; i < lines.Count; i++)
            {
                TextRenderer.DrawText(g, lines[i], LineFont, new Rectangle(10, 28 + LineHeight * i, width, LineHeight), Color.FromArgb(153, 153, 153), flags);
            }
            using (var pen = new Pen(Color.FromArgb(238, 238, 238)))
            {
                g.DrawLine(pen, 10, Height - 28, Width - 10, Height - 28);
            }
            TextRenderer.DrawText(g, footer, LineFont, new Rectangle(10, Height - 26, width, 22), Color.FromArgb(153, 153, 153), flags);
        }
    }
}
