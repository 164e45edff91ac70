using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleControl
{
    /// <summary>
    /// A voice message in a record list: a rounded card with a speaker sign, "voice" and the clip's
    /// length; the card grows 2 px a second of sound (up to 220 px). A click plays it (the row
    /// opens the player).
    /// </summary>
    public class VoiceLayoutx : Control
    {
        private static readonly Font TextFont = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
        private static readonly Font LenFont = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
        private string length = "";

        public VoiceLayoutx()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
            Size = new Size(160, 64);
        }

        public void SetDataContent(MessageObject msg)
        {
            int seconds = msg.timeLen > 0 ? msg.timeLen : 1;
            length = seconds + "″";
            Width = System.Math.Min(160 + seconds * 2, 220);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var path = RoundPanel.CreatePath(rect, 6))
            using (var pen = new Pen(Color.FromArgb(218, 218, 218)))
            using (var speaker = new Pen(Color.FromArgb(26, 173, 25), 2.5f))
            using (var dot = new SolidBrush(speaker.Color))
            {
                g.FillPath(Brushes.White, path);
                g.DrawPath(pen, path);
                // The speaker sign: a dot and two arcs opening to the right.
                int cx = 22, cy = Height / 2;
                g.FillEllipse(dot, cx - 3, cy - 3, 6, 6);
                g.DrawArc(speaker, cx - 9, cy - 9, 18, 18, -45, 90);
                g.DrawArc(speaker, cx - 15, cy - 15, 30, 30, -45, 90);
            }
            TextRenderer.DrawText(g, LanguageXmlUtils.GetValue("Voice", "语音"), TextFont, new Rectangle(48, 0, Width - 100, Height), Color.FromArgb(51, 51, 51),
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            TextRenderer.DrawText(g, length, LenFont, new Rectangle(Width - 60, 0, 50, Height), Color.FromArgb(153, 153, 153),
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
