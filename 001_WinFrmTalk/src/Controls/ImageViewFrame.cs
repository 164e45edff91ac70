using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// An image button: Image drawn inside Padding on a FillColor ground (EnterColor while the
    /// mouse is over it, unless empty), round when IsRound, outlined with FrameColor when IsFrame.
    /// </summary>
    public class ImageViewFrame : PictureBox
    {
        private Color enterColor = Color.Empty, fillColor = Color.White, frameColor = Color.Gray;
        private bool isFrame, isRound, hover;

        public ImageViewFrame()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }

        public Color EnterColor
        {
            get { return enterColor; }
            set { enterColor = value; Invalidate(); }
        }

        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; Invalidate(); }
        }

        public Color FrameColor
        {
            get { return frameColor; }
            set { frameColor = value; Invalidate(); }
        }

        public bool IsFrame
        {
            get { return isFrame; }
            set { isFrame = value; Invalidate(); }
        }

        public bool IsRound
        {
            get { return isRound; }
            set { isRound = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var path = new GraphicsPath())
            {
                if (isRound)
                {
                    path.AddEllipse(rect);
                }
                else
                {
                    path.AddRectangle(rect);
                }
                Color ground = hover && !enterColor.IsEmpty ? enterColor : fillColor;
                using (var brush = new SolidBrush(ground))
                {
                    g.FillPath(brush, path);
                }
                if (Image != null)
                {
                    Rectangle inner = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
                    g.DrawImage(Image, inner);
                }
                if (isFrame)
                {
                    using (var pen = new Pen(frameColor))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }
    }
}
