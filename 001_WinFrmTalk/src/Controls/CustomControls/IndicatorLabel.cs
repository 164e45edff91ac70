/*
 * Draws centered text and, when selected, fills a bar along the bottom edge and switches to a
 * second text brush. Each color setter writes into a brush that lives as long as the control and
 * then invalidates, so OnPaint only reads the brushes and the Selected flag. The brushes are
 * released in Dispose.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    public class IndicatorLabel : Control
    {
        private bool _select;
        /// <summary>
        /// Brush for unselected text. The ForeColor setter keeps its color in step with ForeColor.
        /// </summary>
        SolidBrush textBrush;
        SolidBrush lineBrush;
        /// <summary>
        /// Brush for text while Selected is true. SelectTextColor reads and writes its color.
        /// </summary>
        SolidBrush textBrush2;
        StringFormat format = new StringFormat();

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                textBrush.Color = value;
                Invalidate();
            }
        }
        public Color SelectTextColor
        {
            get { return textBrush2.Color; }
            set
            {
                textBrush2.Color = value;
                Invalidate();
            }
        }
        [Description("填充颜色")]
        public Color SelectedColor
        {
            get { return lineBrush.Color; }
            set
            {
                lineBrush.Color = value;
                Invalidate();
            }
        }

        [Description("是否选中")]
        public bool Selected
        {
            get { return _select; }
            set
            {
                _select = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Thickness of the bar in pixels. The setter does not invalidate, so a new value shows
        /// only on the next repaint.
        /// </summary>
        public float IndicatorHeight { get; set; } = 2.5F;
        public IndicatorLabel()
        {
            textBrush = new SolidBrush(Color.Black);
            lineBrush = new SolidBrush(Color.Gainsboro);
            textBrush2 = new SolidBrush(Color.Black);
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;
        }
        protected override void OnPaint(PaintEventArgs paint)
        {
            Graphics g = paint.Graphics;
            if (Selected)
            {
                // The bar stays inside the horizontal padding and sits just above the bottom
                // padding. For example, with Width 100, Height 45, padding 12/12/1 and the default
                // 2.5, it spans x 12 to 88 and y 41.5 to 44.
                RectangleF rect = new RectangleF(Padding.Left, Height - IndicatorHeight - Padding.Bottom, Width - Padding.Left - Padding.Right, IndicatorHeight);
                g.FillRectangle(lineBrush, rect);
            }
            if (!string.IsNullOrEmpty(Text))
            {
                // The text is centered over the whole client area and ignores Padding, so the bar
                // does not shift it.
                RectangleF rectTitle = new RectangleF(0, 0, Width - 1, Height - 1);
                if (Selected)
                {
                    g.DrawString(Text, Font, textBrush2, rectTitle, format);
                }
                else
                {
                    g.DrawString(Text, Font, textBrush, rectTitle, format);
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The brushes are disposed after the base disposal, whatever the value of the
            // disposing flag.
            UIUtils.DisposeGdi(textBrush);
            UIUtils.DisposeGdi(textBrush2);
            UIUtils.DisposeGdi(lineBrush);
        }
    }
}
