using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// PictureBox that can clip its image to a circle (isRound) and draws a red unread badge with
    /// UnreadCount in its top-right corner when the count is above 0.
    /// </summary>
    public class ImageViewx : PictureBox
    {
        private bool round;
        private int unreadCount;
        private int unreadMargin;
        private int unreadSize = 20;
        private Font textFont = new Font("微软雅黑", 11.5f, FontStyle.Regular, GraphicsUnit.Pixel);

        /// <summary>
        /// Draws the image as a circle, cut from its centre square, inside the Padding.
        /// </summary>
        public bool isRound
        {
            get { return round; }
            set { round = value; Invalidate(); }
        }

        /// <summary>
        /// Font of the badge number.
        /// </summary>
        public Font MTextFont
        {
            get { return textFont; }
            set { textFont = value; Invalidate(); }
        }

        /// <summary>
        /// Number in the badge; 0 or less hides the badge, above 99 shows "99+".
        /// </summary>
        public int UnreadCount
        {
            get { return unreadCount; }
            set { unreadCount = value; Invalidate(); }
        }

        /// <summary>
        /// Distance of the badge from the top and right edges.
        /// </summary>
        public int UnreadMargin
        {
            get { return unreadMargin; }
            set { unreadMargin = value; Invalidate(); }
        }

        /// <summary>
        /// Height of the badge (its width for one or two digits).
        /// </summary>
        public int UnreadSize
        {
            get { return unreadSize; }
            set { unreadSize = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            if (round && Image != null)
            {
                Rectangle rect = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal - 1, Height - Padding.Vertical - 1);
                if (rect.Width > 0 && rect.Height > 0)
                {
                    int side = Math.Min(Image.Width, Image.Height);
                    Rectangle src = new Rectangle((Image.Width - side) / 2, (Image.Height - side) / 2, side, side);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        path.AddEllipse(rect);
                        g.SetClip(path);
                        g.DrawImage(Image, rect, src, GraphicsUnit.Pixel);
                        g.ResetClip();
                    }
                }
            }
            else
            {
                base.OnPaint(pe);
            }
            if (unreadCount > 0 && unreadSize > 0)
            {
                DrawUnread(g);
            }
        }

        private void DrawUnread(Graphics g)
        {
            string text = unreadCount > 99 ? "99+" : unreadCount.ToString();
            Size textSize = TextRenderer.MeasureText(text, textFont);
            // Wider numbers turn the circle into a pill.
            int w = Math.Max(unreadSize, textSize.Width + unreadSize / 3);
            Rectangle badge = new Rectangle(Width - w - unreadMargin, unreadMargin, w - 1, unreadSize - 1);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = RoundPanel.CreatePath(badge, unreadSize / 2))
            using (Brush brush = new SolidBrush(Color.FromArgb(250, 81, 81)))
            {
                g.FillPath(brush, path);
            }
            TextRenderer.DrawText(g, text, textFont, badge, Color.White,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }
    }
}
