/*
 * Draws a label with a configurable border. The normal label is painted first, then a line is
 * drawn on each side that the Border settings enable. Colour, thickness and dash style for those
 * lines come from Border.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    public class LabelBorder:Label
    {
        private EQBorder _border = new EQBorder();
        /// <summary>
        /// Border is read-only; the designer attributes make its contents show up and serialize in
        /// the designer.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Category("自定义边框")]
        [System.ComponentModel.Description("边框属性集")]
        public EQBorder Border
        {
            get { return _border; }
        }
        public LabelBorder():base()
        {
            this.Font = new Font("微软雅黑", 9);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A new pen is built on each paint from the current Border values.
            Pen pen = new Pen(Border.LineColor, Border.LineThick);
            pen.DashStyle = Border.LineDashStyle;
            // The custom dash pattern is applied only for the DashDot and DashDotDot styles. Other
            // styles use the pen's built-in pattern.
            if (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.DashDot || pen.DashStyle == System.Drawing.Drawing2D.DashStyle.DashDotDot)
            {
                pen.DashPattern = Border.LineDashPattern;
            }
            Point leftTop = new Point(0, 0);
            // Offsetting the far edges by LineThick keeps thick lines inside the control. For
            // example, width 100 and thickness 2 put the right line at x=98.
            Point leftBottom = new Point(0, this.Height - Border.LineThick);
            Point righttop = new Point(this.Width - Border.LineThick, 0);
            Point rightBottom = new Point(this.Width - Border.LineThick, this.Height - Border.LineThick);
            if (Border.IsShowBottom)
            {
                e.Graphics.DrawLine(pen, leftBottom.X, leftBottom.Y, rightBottom.X, rightBottom.Y);
            }
            if (Border.IsShowLeft)
            {
                e.Graphics.DrawLine(pen, leftTop.X, leftTop.Y, leftBottom.X, leftBottom.Y);
            }
            if (Border.IsShowTop)
            {
                e.Graphics.DrawLine(pen, leftTop.X, leftTop.Y, righttop.X, righttop.Y);
            }
            if (Border.IsShowRight)
            {
                e.Graphics.DrawLine(pen, righttop.X, righttop.Y, rightBottom.X, rightBottom.Y);
            }

        }
    }
}
