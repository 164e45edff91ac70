using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// Measures text for the controls that show it: labels through TextRenderer (as Label draws),
    /// rich text boxes through GDI+ with the box's margins added. Emoji codes that the rich text
    /// shows as pictures are measured as pictures.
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

            // Each emoji that the RTF shows as a picture is measured as two wide characters.
            int pictures = string.IsNullOrEmpty(rtf) ? 0 : Regex.Matches(rtf, @"\\pict").Count;
            int emojis = 0;
            if (pictures > 0)
            {
                text = EmojiCode.Replace(text, m => emojis++ < pictures ? "\u7530\u7530" : m.Value);
            }

            SizeF measured = Measure(text, font, maxWidth);
            int width = Math.Min((int)Math.Ceiling(measured.Width) + BoxPaddingWidth, maxWidth);
            // the box gives each line the font's height; lines holding a picture are as high as it
            int lines = Lines(text, measured, font);
            int height = lines * font.Height + Math.Min(lines, emojis) * Math.Max(0, EmojiSize - font.Height);
            return new Size(width, height + BoxPaddingHeight);
        }

        // The text as GDI+ lays it out at maxWidth less the box's margins.
        private static SizeF Measure(string text, Font font, int maxWidth)
        {
            lock (measureLock)
            {
                return measureGraphics.MeasureString(text.Length == 0 ? " " : text, font, Math.Max(1, maxWidth - BoxPaddingWidth));
            }
        }

        // The number of lines of a measured text: its height over the height of its glyphs on one
        // line (fallback fonts for CJK make lines higher than the font's own).
        private static int Lines(string text, SizeF measured, Font font)
        {
            float line;
            lock (measureLock)
            {
                line = measureGraphics.MeasureString(text.Length == 0 ? " " : text.Replace('\r', ' ').Replace('\n', ' '), font).Height;
            }
            return Math.Max(1, (int)Math.Round(measured.Height / line));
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
            if (Lines(text, Measure(text, font, width), font) <= maxLines)
            {
                return text;
            }
            // the longest prefix that still fits, found by halving
            int low = 0, high = text.Length;
            while (low < high)
            {
                int mid = (low + high + 1) / 2;
                string part = text.Substring(0, mid) + "...";
                if (Lines(part, Measure(part, font, width), font) <= maxLines)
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
