/*
 * Provides a label that can show outlined (stroked) text. With IsStroke on, assigned text is
 * stored privately, not passed to the base label. The Paint handler turns that text into a glyph
 * outline, strokes it with a 4 px white pen and fills it with ForeColor. With IsStroke off, text
 * goes to the base label and the handler draws nothing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    public class LabelEx : Label
    {
        /// <summary>
        /// Holds the text only when it was set while IsStroke was true.
        /// </summary>
        private string _text = "";
        private SolidBrush fillBrush;
        private Pen borderPen;
        protected override CreateParams CreateParams
        {
            get
            {
                // Demands unmanaged-code permission before building the window parameters.
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Demand();

                CreateParams cp = base.CreateParams;
                // Clears the 0x08 bit from the inherited class style.
                cp.ClassStyle = cp.ClassStyle & ~0x00000008;
                cp.ClassName = null; // set ClassName to NULL
                return cp;
            }
        }
        /// <summary>
        /// 启用空心字 级别：建议
        /// </summary>
        public bool IsStroke { get; set; }

        /// <summary>
        /// 边线颜色 级别：建议
        /// </summary>
        private Color BorderColor { get; set; }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            // The getter always returns base.Text. So text set while IsStroke is true is painted
            // by Lbl_Paint, but it is not returned by Text.
            set
            {
                if (IsStroke)
                {
                    _text = value;
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        public LabelEx()
        {
            IsStroke = false;
            BorderColor = Color.White;
            // The outline pen is built once from BorderColor here, at 4 px width.
            borderPen = new Pen(BorderColor, 4f);
            this.Paint += new PaintEventHandler(Lbl_Paint);

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        /// <summary>
        /// 获取字符呈现路径
        /// </summary>
        private GraphicsPath GetStringPath(string s, float dpi, RectangleF rect, Font font, StringFormat format)
        {
            GraphicsPath FormPath = new GraphicsPath();

            //因为AddString的字体大小是以emSize来指定的，使用了描述字体物理尺寸的em方框高度，而普通的字体是看字体的点值，
            //根据匹配公式1点=1/72英寸，而AddString的字体大小用的是像素，所以转换公式如下：     
            float emSize = dpi * Font.SizeInPoints / 72;

            FormPath.AddString(s, Font.FontFamily, (int)Font.Style, emSize, rect, format);
            return FormPath;
        }

        public void Lbl_Paint(object sender, PaintEventArgs e)
        {
            // A new fill brush is made on every paint, before any early return, so it follows the
            // current ForeColor.
            fillBrush = new SolidBrush(ForeColor);
            if (_text == null || _text.Length < 1) return;
            if (!IsStroke)
            {
                return;
            }

            Graphics g = e.Graphics;
            Font fnt = this.Font;
            RectangleF rect = this.ClientRectangle;
            // The vertical offset centres the measured text height within the control.
            float y = (this.Height - g.MeasureString(_text, this.Font).Height) / 2;
            float x = (this.Width - g.MeasureString(_text, this.Font).Width) / 2;
            // The horizontal start is fixed at 5 px, replacing the centred value computed above.
            x = 5;
            rect.Offset(x, y);

            StringFormat stringFormat = StringFormat.GenericTypographic;
            float dpi = g.DpiY;
            using (GraphicsPath Path = GetStringPath(_text, dpi, rect, fnt, stringFormat))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // The outline is stroked before it is filled, so the fill covers the inner half of
                // the 4 px stroke. Only about 2 px of border shows outside the glyphs.
                g.DrawPath(borderPen, Path);
                g.FillPath(fillBrush, Path);
            }

        }
    }
}
