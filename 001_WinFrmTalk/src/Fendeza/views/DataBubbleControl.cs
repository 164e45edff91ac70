/*
 * Paints the panel as a filled, outlined rectangle with separately rounded corners. The
 * constructor builds the pen, brush and corner data from field defaults, and setting Radius,
 * FrameColor or FillColor rebuilds the matching one. Each paint builds a fresh path from the
 * current size, fills it, strokes it and disposes it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;

namespace Fendeza.views
{
	public class DataBubbleControl : Panel
	{
		/// <summary>
		/// The setter rebuilds the BorderRadius that the next paint reads.
		/// </summary>
		public int Radius
		{
			get
			{
				return radius;
			}
			set
			{
				radius = value;
				border = new BorderRadius(Radius);
			}
		}

		public Color FrameColor
		{
			get
			{
				return _FrameColor;
			}
			set
			{
				_FrameColor = value;
				framePen = new Pen(_FrameColor);
			}
		}

		public Color FillColor
		{
			get
			{
				return _FillColor;
			}
			set
			{
				_FillColor = value;
				fillBrush = new SolidBrush(_FillColor);
			}
		}

		// 边框线笔
		private Pen framePen;

		private int radius = 10;

		// 边框颜色
		private Color _FrameColor = Color.Gray;

		// 内部填充颜色
		private Color _FillColor = Color.White;

		// 边角角度
		private BorderRadius border;

		// 内部填充笔刷
		private SolidBrush fillBrush;

		/// <summary>
		/// Builds everything from the defaults of gray, 10 and white, so OnPaint can draw before
		/// any property is set.
		/// </summary>
		public DataBubbleControl()
		{
			this.framePen = new Pen(FrameColor);
			this.border = new BorderRadius(Radius);
			this.fillBrush = new SolidBrush(FillColor);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.CompositingQuality = CompositingQuality.HighQuality;
			DrawChatBackgroud(g);
		}

		private void DrawChatBackgroud(Graphics g)
		{
			// The fill comes before the outline so the frame is drawn on top.
			GraphicsPath roundRecPath = CreateRoundRectanglePath(border);
			g.FillPath(fillBrush, roundRecPath);
			g.DrawPath(framePen, roundRecPath);
			roundRecPath.Dispose();
		}

		/// <summary>
		/// 获取圆角矩形路径
		/// </summary>
		/// <param name="radius">边角大小</param>
		public GraphicsPath CreateRoundRectanglePath(BorderRadius radius)
		{
			// The rectangle is one pixel smaller than the control so the right and bottom frame
			// lines stay inside the client area. Each corner value is the width and height of its
			// arc box, so it acts as a diameter: with Width 100 and TopRight 10, that arc's box
			// starts at x 89.
			GraphicsPath roundRectangle = new GraphicsPath();

			// 矩形区域
			Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);

			// 指定边角为圆角，其他直接画线
			// 左上角
			if (radius.TopLeft > 0)
			{
				roundRectangle.AddArc(rect.X, rect.Y, radius.TopLeft, radius.TopLeft, 180f, 90f);
			}
			else
			{
				// This zero-length line adds only the corner point, so the path gets a square
				// corner here.
				roundRectangle.AddLine(new Point(rect.X, rect.Y), new Point(rect.X, rect.Y));
			}

			// 右上角
			if (radius.TopRight > 0)
			{
				roundRectangle.AddArc(rect.X + rect.Width - radius.TopRight, rect.Y, radius.TopRight, radius.TopRight, 270f, 90f);
			}
			else
			{
				roundRectangle.AddLine(new Point(rect.X + rect.Width, rect.Y), new Point(rect.X + rect.Width, rect.Y));
			}

			// 右下角
			if (radius.BottomRight > 0)
			{
				roundRectangle.AddArc(rect.X + rect.Width - radius.BottomRight, rect.Y + rect.Height - radius.BottomRight, radius.BottomRight, radius.BottomRight, 0f, 90f);
			}
			else
			{
				roundRectangle.AddLine(new Point(rect.X + rect.Width, rect.Y + rect.Height), new Point(rect.X + rect.Width, rect.Y + rect.Height));
			}

			// 左下角
			if (radius.BottomLeft > 0)
			{
				roundRectangle.AddArc(rect.X, rect.Y + rect.Height - radius.BottomLeft, radius.BottomLeft, radius.BottomLeft, 90f, 90f);
			}
			else
			{
				roundRectangle.AddLine(new Point(rect.X, rect.Y + rect.Height), new Point(rect.X, rect.Y + rect.Height));
			}

			// Closing the figure joins the last corner back to the first, which draws the left
			// edge.
			roundRectangle.CloseFigure();
			return roundRectangle;
		}
	}
}
