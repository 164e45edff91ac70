/*
 * Draws a tooltip-style label: when Text is set, it paints a light-grey rounded rectangle with a
 * slightly darker frame and writes the text left-aligned and vertically centred. The brushes, pen
 * and string format are created once in the constructor and reused on every paint. The ForeColor
 * setter is the only place the text brush is rebuilt. The rounded outline is rebuilt from the
 * current size on each paint and released right after use.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFrmTalk.BubbleControl
{
    public class TipLabel : Panel
    {
        /// <summary>
        /// Brush for the text; its colour follows ForeColor.
        /// </summary>
        private Brush letterBrush;
        private Pen framePen;
        private SolidBrush fillBrush;
        private StringFormat format;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        /// <summary>
        /// Replaces the cached text brush with one in the new colour and invalidates, so the next
        /// paint shows the change.
        /// </summary>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                letterBrush = new SolidBrush(value);
                Invalidate();
            }
        }

        public TipLabel()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            letterBrush = new SolidBrush(Color.Black);
            framePen = new Pen(Color.FromArgb(210, 210, 210));
            fillBrush = new SolidBrush(Color.FromArgb(218, 218, 218));
            format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            // With empty Text nothing is drawn here, neither the bubble nor its frame.
            if (!string.IsNullOrEmpty(Text))
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // The text box starts 5 px in from the left edge. Its width is not reduced by
                // those 5 px.
                RectangleF rect = new RectangleF(5, 0, Width, Height);
                // One pixel is taken off the width and height so the right and bottom strokes of
                // the frame stay inside the client area.
                GraphicsPath path = CreateRoundRectanglePath(6, this.Width - 1, this.Height - 1);
                g.FillPath(fillBrush, path);
                // Filling before framing keeps the frame line visible on top of the fill.
                g.DrawPath(framePen, path);
                path.Dispose();
                g.DrawString(Text, Font, letterBrush, rect, format);
            }
        }
        /// <summary>
        /// radius is used as the width and height of each corner arc's bounding box. For example,
        /// radius 6 on a 99x29 path puts 6x6 arcs at (0,0), (93,0), (93,23) and (0,23).
        /// GraphicsPath joins consecutive segments with straight lines, which form the four edges.
        /// </summary>
        public GraphicsPath CreateRoundRectanglePath(int radius, int width, int hegiht)
        {
            GraphicsPath gp = new GraphicsPath();
            Rectangle rect = new Rectangle(0, 0, width, hegiht);
            if (radius > 0)
            {
                gp.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
            }
            else
            {
                // With radius 0 or less, each corner gets a zero-length line instead of an arc, so
                // the joined outline is a plain rectangle.
                gp.AddLine(new Point(rect.X, rect.Y), new Point(rect.X, rect.Y));
            }

            if (radius > 0)
            {
                gp.AddArc(rect.X + rect.Width - radius, rect.Y, radius, radius, 270, 90);
            }
            else
            {

                gp.AddLine(new Point(rect.X + rect.Width, rect.Y), new Point(rect.X + rect.Width, rect.Y));

            }

            if (radius > 0)
            {
                gp.AddArc(rect.X + rect.Width - radius, rect.Y + rect.Height - radius, radius, radius, 0, 90);
            }
            else
            {
                gp.AddLine(new Point(rect.X + rect.Width, rect.Y + rect.Height), new Point(rect.X + rect.Width, rect.Y + rect.Height));
            }

            if (radius > 0)
            {
                gp.AddArc(rect.X, rect.Y + rect.Height - radius, radius, radius, 90, 90);
            }
            else
            {
                gp.AddLine(new Point(rect.X, rect.Y + rect.Height), new Point(rect.X, rect.Y + rect.Height));
            }
            // Closes the figure, adding the left edge from the last arc back to the first.
            gp.CloseFigure();
            return gp;
        }

        protected override void Dispose(bool disposing)
        {
            // The three cached GDI objects go to UIUtils.DisposeGdi before base disposal. The
            // StringFormat reference is only cleared.
            UIUtils.DisposeGdi(letterBrush);
            UIUtils.DisposeGdi(framePen);
            UIUtils.DisposeGdi(fillBrush);
            format = null;
            base.Dispose(disposing);
        }
    }
}
