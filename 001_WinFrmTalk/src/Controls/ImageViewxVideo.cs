using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// PictureBox for a video's cover: with drawIcon (the default, as the video bubbles never set
    /// it) a round play icon is drawn in its centre over the picture.
    /// </summary>
    public class ImageViewxVideo : PictureBox
    {
        private bool icon = true;

        public bool drawIcon
        {
            get { return icon; }
            set { icon = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (!icon)
            {
                return;
            }
            // 40 px across, or smaller in a small cover
            int d = Math.Min(40, Math.Min(Width, Height) * 2 / 3);
            if (d < 8)
            {
                return;
            }
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle circle = new Rectangle((Width - d) / 2, (Height - d) / 2, d, d);
            using (Brush back = new SolidBrush(Color.FromArgb(140, 0, 0, 0)))
            using (Pen ring = new Pen(Color.White, Math.Max(1f, d / 20f)))
            {
                g.FillEllipse(back, circle);
                g.DrawEllipse(ring, circle);
            }
            float cx = circle.X + d / 2f, cy = circle.Y + d / 2f, s = d / 4f;
            PointF[] play = { new PointF(cx - s * 0.7f, cy - s), new PointF(cx - s * 0.7f, cy + s), new PointF(cx + s, cy) };
            g.FillPolygon(Brushes.White, play);
        }
    }
}
