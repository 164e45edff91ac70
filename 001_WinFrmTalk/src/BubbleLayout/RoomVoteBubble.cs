using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// The body of a group vote bubble: a "群投票" head, the title, up to four options and a
    /// footer (single or multiple choice, or "投票已删除"). It is GetContentHeight(options) + 70
    /// pixels high, which MessageListAdapter measures as GetContentHeight(timeLen) + 80 with the
    /// bubble frame.
    /// </summary>
    public class RoomVoteBubble : Panel
    {
        public const int BubbleWidth = 240;
        private const int OptionHeight = 24;
        private const int MaxOptions = 4;

        /// <summary>Height of the options part for a vote of optionCount options (at most four are listed).</summary>
        public static int GetContentHeight(int optionCount)
        {
            return Math.Max(0, Math.Min(optionCount, MaxOptions)) * OptionHeight;
        }

        /// <summary>
        /// options: the vote's options, count how many it has (the height follows count); single:
        /// one choice only; deleted: the vote was removed.
        /// </summary>
        public RoomVoteBubble(string title, string[] options, int count, bool single, bool deleted)
        {
            BackColor = Color.White;
            Cursor = Cursors.Hand;
            int optionsHeight = GetContentHeight(count);
            int listed = Math.Min(options.Length, optionsHeight / OptionHeight);
            Size = new Size(BubbleWidth, optionsHeight + 70);
            Font small = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            AddLabel("群投票", new Rectangle(6, 6, 228, 18), small, Color.FromArgb(150, 150, 150));
            AddLabel(title, new Rectangle(6, 24, 228, 22), new Font("微软雅黑", 14F, FontStyle.Bold, GraphicsUnit.Pixel), Color.FromArgb(50, 50, 51));
            for (int i = 0; i < listed; i++)
            {
                string mark = single ? "○ " : "□ ";
                string text = i == MaxOptions - 1 && count > MaxOptions ? "…" : mark + options[i];
                AddLabel(text, new Rectangle(12, 46 + i * OptionHeight, 222, OptionHeight), Applicate.myFont, Color.FromArgb(80, 80, 80));
            }
            Controls.Add(new Label { BackColor = Color.FromArgb(230, 232, 238), Bounds = new Rectangle(0, 46 + optionsHeight + 2, BubbleWidth, 1) });
            string footer = deleted ? "投票已删除"
                : (single ? LanguageXmlUtils.GetValue("single", "单选") : LanguageXmlUtils.GetValue("multi", "多选")) + " · " + count + "个选项";
            AddLabel(footer, new Rectangle(6, 46 + optionsHeight + 4, 228, 20), small, Color.FromArgb(102, 102, 102));
        }

        private void AddLabel(string text, Rectangle bounds, Font font, Color color)
        {
            var label = new Label { AutoSize = false, AutoEllipsis = true, Bounds = bounds, Font = font, ForeColor = color, Text = text, TextAlign = ContentAlignment.MiddleLeft };
            // a click anywhere on the card is the card's click
            label.MouseClick += (sender, e) => OnMouseClick(e);
            Controls.Add(label);
        }
    }
}
