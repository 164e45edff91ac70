/*
 * Draws Text over a gray rounded-rectangle background with a light gray outline. OnPaint gets the
 * outline from CreateRoundRectanglePath, fills and strokes it, then draws the text with the brush
 * that the ForeColor setter keeps in step. The brushes and pen are created in the constructor and
 * released in Dispose, while CalcTextSize sizes the control to a string.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// 圆角背景的提示Label
    /// </summary>
    public class TipLabel : Panel
    {
        /// <summary>
        /// Widthx and Heightx keep the last size CalcTextSize computed and applied; MaxWidth caps
        /// that width in pixels.
        /// </summary>
        public int Widthx;
        public int MaxWidth = 300;
        public int Heightx;

        Brush letterBrush;

        Pen framePen;

        SolidBrush fillBrush;
        /// <summary>
        /// The extended style is read when the window handle is created, so it takes effect for
        /// handles created after construction.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                letterBrush = new SolidBrush(value);
                Invalidate();
            }
        }

        public TipLabel()
            : base()
        {
            // UserPaint with AllPaintingInWmPaint routes all drawing through OnPaint, ResizeRedraw
            // repaints so the outline follows each new size, and SupportsTransparentBackColor
            // allows a transparent BackColor around the rounded corners.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.SupportsTransparentBackColor, true);

            letterBrush = new SolidBrush(Color.Black);
            framePen = new Pen(Color.FromArgb(210, 210, 210));
            fillBrush = new SolidBrush(Color.FromArgb(218, 218, 218));
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // With null or empty Text nothing is drawn, so only BackColor shows.
            if (!string.IsNullOrEmpty(this.Text))
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;
                SizeF size = (SizeF)Size;
                RectangleF rectangle = new RectangleF(5f, 0f, size.Width, size.Height);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;

                // Width - 1 and Height - 1 keep the right and bottom strokes inside the client
                // area, and filling before stroking leaves the outline on top.
                GraphicsPath path = CreateRoundRectanglePath(6, this.Width - 1, this.Height - 1);
                g.FillPath(fillBrush, path);
                g.DrawPath(framePen, path);
                path.Dispose();
                g.DrawString(this.Text, this.Font, letterBrush, rectangle, format);

            }
        }

        /// <summary>
        /// Text is measured with a wrap width of MaxWidth - 10 and 5 px is added to its height.
        /// With MaxWidth 300, a measured width of 120 gives Widthx 120, then 130 lies between 120
        /// and 300 so Widthx becomes 130; a width of 295 stays 295 because 305 is not below 300.
        /// </summary>
        private SizeF CalcTextSize(Graphics g, string text)
        {
            SizeF size = g.MeasureString(text, this.Font, MaxWidth - 10);
            size.Height = size.Height + 5;
            Widthx = (int)((size.Width > MaxWidth) ? MaxWidth : size.Width);
            Heightx = (int)size.Height;
            if (size.Width + 10 > Widthx && size.Width + 10 < MaxWidth)
            {
                Widthx = (int)size.Width + 10;
            }
            this.Size = new Size(Widthx, Heightx);
            return size;
        }

        /// <summary>
        /// Point size is converted to pixels for the given dpi, so a 9 pt font at 96 dpi gives an
        /// em size of 12.
        /// </summary>
        public GraphicsPath GetStringPath(string s, float dpi, RectangleF rect, Font font, StringFormat format)
        {
            GraphicsPath path = new GraphicsPath();

            // convert font size into appropriate coordinates
            float emSize = dpi * font.SizeInPoints / 72;

            path.AddString(s, font.FontFamily, (int)font.Style, emSize, rect, format);
            return path;
        }
        /// <summary>
        /// radius is the width and height of each corner arc's bounding box, so 6 gives 3 px
        /// corners. Arcs run clockwise from the top-left and CloseFigure joins them with straight
        /// edges; a radius of 0 or less turns each corner into a zero-length line, giving a plain
        /// rectangle.
        /// </summary>
        public GraphicsPath CreateRoundRectanglePath(int radius, int width, int hegiht)
        {
            GraphicsPath path = new GraphicsPath();
            Rectangle rect = new Rectangle(0, 0, width, hegiht);
            if (radius > 0)
                path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
            else
                path.AddLine(new Point(rect.X, rect.Y), new Point(rect.X, rect.Y));
            if (radius > 0)
                path.AddArc(rect.X + rect.Width - radius, rect.Y, radius, radius, 270, 90);
            else
                path.AddLine(new Point(rect.X + rect.Width, rect.Y), new Point(rect.X + rect.Width, rect.Y));
            if (radius > 0)
                path.AddArc(rect.X + rect.Width - radius, rect.Y + rect.Height - radius,
                            radius, radius, 0, 90);
            else
                path.AddLine(new Point(rect.X + rect.Width, rect.Y + rect.Height), new Point(rect.X + rect.Width, rect.Y + rect.Height));
            if (radius > 0)
                path.AddArc(rect.X, rect.Y + rect.Height - radius, radius, radius, 90, 90);
            else
                path.AddLine(new Point(rect.X, rect.Y + rect.Height), new Point(rect.X, rect.Y + rect.Height));
            path.CloseFigure();

            return path;

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            UIUtils.DisposeGdi(letterBrush);
            UIUtils.DisposeGdi(framePen);
            UIUtils.DisposeGdi(fillBrush);
        }
    }
}
