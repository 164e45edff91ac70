/*
 * Paints a panel as a chat bubble: a rounded rectangle with a small triangular pointer on its left
 * or right edge. OnPaint turns on high-quality drawing and calls DrawChatBackgroud. That method
 * builds the outline with CreateRoundRectanglePath from the cached BorderRadius, fills it with
 * fillBrush and strokes it with framePen when one exists. ChangeFillColor and Radius replace those
 * cached objects, and Dispose releases the pen and brush. BorderRadius holds four corner sizes,
 * which this file only ever sets from a single value.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WinFrmTalk.BubbleControl
{
    public class TextFramePanel : Panel
    {
        private Pen framePen;
        private BorderRadius border;
        private SolidBrush fillBrush;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // With this style, Windows paints the window and its children bottom to top with
                // double buffering, which reduces flicker on top of the control styles set in the
                // constructor.
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// A value of 0 puts the pointer on the left edge; any other value puts it on the right.
        /// </summary>
        public int Direction
        {
            get;
            set;
        }

        public Color FrameColor
        {
            get;
            set;
        } = Color.Gray;

        public Color FillColor
        {
            get;
            set;
        } = Color.White;

        /// <summary>
        /// The pointer is triangle_w pixels deep and spans triangle_center ± triangle_h vertically,
        /// so with these values its tip is at y=17 and its base runs from y=13 to y=21.
        /// </summary>
        private int triangle_w = 4, triangle_h = 4, triangle_center = 17;
        private int radius = 10;
        public int Radius
        {
            get { return radius; }
            set
            {
                // The same value goes to all four corners; the setter does not call Invalidate, so
                // the new shape shows at the next repaint.
                radius = value;
                border = new BorderRadius(this.Radius);

            }
        }
        public void ChangeFillColor(Color bgColor,Color frameColor)
        {
            this.FillColor = bgColor;
            fillBrush = new SolidBrush(this.FillColor);
            this.FrameColor = frameColor;
            // Color.Empty means no outline: the pen is disposed and left null, so
            // DrawChatBackgroud only fills.
            if (frameColor != Color.Empty)
            {
                framePen = new Pen(this.FrameColor);
            }
            else
            {
                if (framePen != null)
                    framePen.Dispose();
                framePen = null;
            }
            this.Invalidate();
        }


        public TextFramePanel()
        {
            // These styles make OnPaint do all the drawing, double-buffered, and repaint the whole
            // control whenever it is resized.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            framePen = new Pen(FrameColor);
            border = new BorderRadius(Radius);
            fillBrush = new SolidBrush(this.FillColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            //使用双三次或三次插值执行高速、高品质分析。
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            //在渲染过程中为质量而优化。默认AssumeLinear	速度而优化的渲染
            g.CompositingQuality = CompositingQuality.HighQuality;


            DrawChatBackgroud(g);
        }

        private void DrawChatBackgroud(Graphics g)
        {
            GraphicsPath path = CreateRoundRectanglePath(border);
            // The fill is drawn before the outline so the stroke stays visible on top of the
            // fill's edge.
            g.FillPath(fillBrush, path);
            if (framePen != null)
                g.DrawPath(framePen, path);
            path.Dispose();
        }

        public GraphicsPath CreateRoundRectanglePath(BorderRadius radius)
        {
            GraphicsPath path = new GraphicsPath();

            // For the left pointer, the path starts at the bottom of the pointer's base, goes to
            // the tip at x=0, then runs clockwise through the four corners. GraphicsPath joins
            // consecutive segments with straight lines.
            if (this.Direction == 0)
            {
                path.AddLine(triangle_w, triangle_center + triangle_h, 0, triangle_center);
                path.AddLine(0, triangle_center, triangle_w, triangle_center - triangle_h);

                // Example: Width 100 and Height 40 give r = (4, 0, 95, 39). The rectangle starts
                // after the pointer and ends at x=99, one pixel inside the client area so the
                // stroke isn't clipped.
                Rectangle r = new Rectangle(triangle_w, 0, this.Width - (triangle_w + 1), this.Height - 1);

                if (radius.TopLeft > 0)
                {
                    path.AddArc(r.X, r.Y, radius.TopLeft, radius.TopLeft, 180, 90);
                }
                else
                {
                    // A zero-length line adds the square corner point, so the connecting edges
                    // meet at the corner.
                    path.AddLine(new Point(r.X, r.Y), new Point(r.X, r.Y));
                }

                if (radius.TopRight > 0)
                {
                    path.AddArc(r.X + r.Width - radius.TopRight, r.Y, radius.TopRight, radius.TopRight, 270, 90);
                }
                else
                {
                    path.AddLine(new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y));
                }

                if (radius.BottomRight > 0)
                {
                    path.AddArc(r.X + r.Width - radius.BottomRight, r.Y + r.Height - radius.BottomRight, radius.BottomRight, radius.BottomRight, 0, 90);
                }
                else
                {
                    path.AddLine(new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X + r.Width, r.Y + r.Height));
                }

                if (radius.BottomLeft > 0)
                {
                    path.AddArc(r.X, r.Y + r.Height - radius.BottomLeft, radius.BottomLeft, radius.BottomLeft, 90, 90);
                }
                else
                {
                    path.AddLine(new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y + r.Height));
                }
            }
            else
            {
                //右边的三角形
                Rectangle r = new Rectangle(0, 0, this.Width - (triangle_w + 1), this.Height - 1);

                // The body starts at x=0 and ends at Width-triangle_w-1, leaving room for the
                // pointer on the right.
                if (radius.TopLeft > 0)
                {
                    path.AddArc(r.X, r.Y, radius.TopLeft, radius.TopLeft, 180, 90);
                }
                else
                {
                    path.AddLine(new Point(r.X, r.Y), new Point(r.X, r.Y));
                }

                if (radius.TopRight > 0)
                {
                    path.AddArc(r.X + r.Width - radius.TopRight, r.Y, radius.TopRight, radius.TopRight, 270, 90);
                }
                else
                {
                    path.AddLine(new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y));
                }

                // The pointer is inserted between the top-right and bottom-right corners, so the
                // right edge passes through the tip. With Width 100, the base is at x=95 and the
                // tip at x=99.
                path.AddLine(this.Width - triangle_w - 1, triangle_center - triangle_h, this.Width - 1, triangle_center);
                path.AddLine(this.Width - 1, triangle_center, this.Width - triangle_w - 1, triangle_center + triangle_h);

                if (radius.BottomRight > 0)
                {
                    path.AddArc(r.X + r.Width - radius.BottomRight, r.Y + r.Height - radius.BottomRight, radius.BottomRight, radius.BottomRight, 0, 90);
                }
                else
                {
                    path.AddLine(new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X + r.Width, r.Y + r.Height));
                }

                if (radius.BottomLeft > 0)
                {
                    path.AddArc(r.X, r.Y + r.Height - radius.BottomLeft, radius.BottomLeft, radius.BottomLeft, 90, 90);
                }
                else
                {
                    path.AddLine(new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y + r.Height));
                }              
            }

            // CloseFigure joins the bottom-left corner back to the starting point, closing the
            // left edge (and the pointer, for Direction 0).
            path.CloseFigure();

            return path;
        }
  
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The cached pen and brush are released after the base disposal.
            UIUtils.DisposeGdi(framePen);
            UIUtils.DisposeGdi(fillBrush);
        }
    }
    /// <summary>
    /// Each corner value is used as the width and height of that arc's bounding square, so a value
    /// of 10 draws a curve with a 5-pixel radius.
    /// </summary>
    public struct BorderRadius
    {
        public int TopLeft
        {
            get;
            set;
        }


        public int TopRight
        {
            get;
            set;
        }


        public int BottomLeft
        {
            get;
            set;
        }


        public int BottomRight
        {
            get;
            set;
        }


        public BorderRadius(int all) : this()
        {
            this.BottomLeft = (this.BottomRight = (this.TopRight = (this.TopLeft = all)));
        }
    }
}
