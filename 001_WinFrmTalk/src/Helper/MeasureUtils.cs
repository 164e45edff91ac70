using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// Measures text for the controls that show it: labels through TextRenderer (as Label draws),
    /// rich text boxes wrapped as the box wraps them, with the box's margins added. Emoji codes that
    /// the rich text shows as pictures are measured as pictures.
    /// </summary>
    public static class MeasureUtils
    {
        // Width and height a RichTextBox adds around its text (borders, caret room, line spacing).
        private const int BoxPaddingWidth = 10;
        private const int BoxPaddingHeight = 6;
        // An emoji picture of the emoji RTF (25 x 25 pixels) and the room around it.
        private const int EmojiSize = 25;
        private static readonly Regex EmojiCode = new Regex(@"\[[^\[\]\r\n]{1,16}\]");
        private static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
        private static readonly object measureLock = new object();
        private static RichTextBoxLinks.RichTextBoxEx measureBox;

        /// <summary>
        /// Size of the text wrapped at maxWidth. rtf is the text's emoji RTF (empty when it has no
        /// emoji); isLabel measures as a Label draws.
        /// </summary>
        public static Size MeasureString(string text, Font font, int maxWidth, string rtf = null, bool isLabel = false)
        {
            text = text ?? "";
            if (isLabel)
            {
                Size size = TextRenderer.MeasureText(text, font, new Size(maxWidth, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                return new Size(Math.Min(size.Width, maxWidth), size.Height);
            }

            string shown = text;
            // Each emoji that the RTF shows as a picture is measured as two wide characters.
            int pictures = string.IsNullOrEmpty(rtf) ? 0 : Regex.Matches(rtf, @"\\pict").Count;
            int emojis = 0;
            if (pictures > 0)
            {
                text = EmojiCode.Replace(text, m => emojis++ < pictures ? "\u7530\u7530" : m.Value);
            }

            Lines(text, font, maxWidth, out float widest);
            int width = Math.Min((int)Math.Ceiling(widest) + BoxPaddingWidth, maxWidth);
            // as many lines as the box lays the text out in at that width (links and long runs included)
            int lines = BoxLines(shown, rtf, font, width);
            // the box gives each line the font's height; lines holding a picture are as high as it
            int height = lines * font.Height + Math.Min(lines, emojis) * Math.Max(0, EmojiSize - font.Height);
            return new Size(width, height + BoxPaddingHeight);
        }

        // The number of lines a rich text box makes of text at maxWidth less the box's margins, and
        // the widest of them. As the box does, it adds up each character's width; a line that
        // outgrows the width (with 5 pixels to spare) breaks after its last space, or, with none,
        // before the character that does not fit: a run with no space (CJK text, an address) goes
        // whole to the next line when it can't end this one.
        private static int Lines(string text, Font font, int maxWidth, out float widest)
        {
            int width = Math.Max(1, maxWidth - BoxPaddingWidth), lines = 0;
            widest = 0;
            foreach (string line in text.Replace("\r", "").Split('\n'))
            {
                lines++;
                int start = 0, wrap = 0;
                float x = 0, atWrap = 0;
                for (int pos = 0; pos < line.Length; pos++)
                {
                    float w = CharWidth(line[pos], font);
                    if ((wrap > start && wrap != pos && x + w + 5 > width) || (pos > start && x + w > width))
                    {
                        lines++;
                        widest = Math.Max(widest, wrap > start ? atWrap : x);
                        start = wrap > start ? wrap : pos;
                        pos = start - 1;
                        x = 0;
                        continue;
                    }
                    x += w;
                    if (char.IsWhiteSpace(line[pos]))
                    {
                        wrap = pos + 1;
                        atWrap = x;
                    }
                }
                widest = Math.Max(widest, x);
            }
            return lines;
        }

        // The lines of a bubble's text box (BubbleUtils.CreateTextControl), width pixels wide, that
        // shows the text (or its emoji RTF). Its window is made on the program's UI thread, where
        // the box lays its text out.
        private static int BoxLines(string text, string rtf, Font font, int width)
        {
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (main != null && main.InvokeRequired)
            {
                return (int)main.Invoke(new Func<int>(() => BoxLines(text, rtf, font, width)));
            }
            lock (measureLock)
            {
                measureBox = measureBox ?? BubbleLayout.BubbleUtils.CreateTextControl(Color.White);
                measureBox.Font = font;
                measureBox.Width = width;
                if (string.IsNullOrEmpty(rtf))
                {
                    measureBox.Text = text;
                }
                else
                {
                    measureBox.Rtf = rtf;
                }
                return measureBox.GetLineFromCharIndex(measureBox.TextLength) + 1;
            }
        }

        private static float CharWidth(char c, Font font)
        {
            lock (measureLock)
            {
                return measureGraphics.MeasureString(c.ToString(), font, int.MaxValue, StringFormat.GenericTypographic).Width;
            }
        }

        /// <summary>
        /// The text cut to what fits in maxLines lines of width pixels, ending with "..." when cut.
        /// </summary>
        public static string MeasureMaxContent(string text, Font font, int width, int maxLines)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text ?? "";
            }
            if (Lines(text, font, width, out _) <= maxLines)
            {
                return text;
            }
            // the longest prefix that still fits, found by halving
            int low = 0, high = text.Length;
            while (low < high)
            {
                int mid = (low + high + 1) / 2;
                string part = text.Substring(0, mid) + "...";
                if (Lines(part, font, width, out _) <= maxLines)
                {
                    low = mid;
                }
                else
                {
                    high = mid - 1;
                }
            }
            return text.Substring(0, low).TrimEnd() + "...";
        }
    }
}
