/*
 * Extends AvatarViewx with a small status dot. After the base avatar is painted, a 12x12 filled
 * circle in FoceColor is drawn near the bottom-right corner. Setting FoceColor triggers a repaint.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WinFrmTalk.Controls
{
    public class AvatarViewxPoint : AvatarViewx
    {
        /// <summary>
        /// 在线状态颜色
        /// </summary>
        private Color _color = Color.FromArgb(187,187,187);

        public Color FoceColor
        {
            get { return _color; }
            set
            {
                _color = value; Invalidate();
            }
        }

        public AvatarViewxPoint() : base()
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The base paints the avatar first, so the dot lands on top of it.
            base.OnPaint(pe);
            DrawPointState(pe);
        }

        /// <summary>
        /// 绘制状态
        /// </summary>
        private void DrawPointState(PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(FoceColor))
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // The circle spans Width-14 to Width-2, which leaves a 2 px margin from the right
                // and bottom edges.
                g.FillEllipse(brush, new Rectangle(this.Width - 14, this.Height - 14, 12, 12));
            }
            
        }
    }
}
