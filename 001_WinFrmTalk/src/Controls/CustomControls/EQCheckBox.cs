/*
 * Paints a colored selectable swatch on a Panel. Unchecked, it is filled solid with DrawColor;
 * checked or hovered, it shows a 4-pixel outline in that color instead. OnPaint picks the look
 * from Checked and from a hover flag that the mouse enter and leave overrides keep. Click, enter
 * and leave each force an immediate repaint. White is drawn as light gray (220,220,220)
 * throughout, and as a thin 1-pixel frame when unchecked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// 带颜色的选择框控件类.
    /// </summary>
    public class EQCheckBox : Panel
    {
        public Color DrawColor { get; set; }

        public bool Checked { get; set; }

        private SolidBrush drawBrush = null;
        private Pen drawPen = null;
        private Pen whitePen = null;
        private const int penWidth = 4;
        private bool isMouseEnter = false;

        public EQCheckBox()
        {
            // All drawing happens in OnPaint, background erasing is folded into the paint, and
            // output is double-buffered, so the frequent Refresh calls do not flicker.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// 重绘.
        /// </summary>
        /// <param name="e">PaintEventArgs.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The brush and pen are built once, on the first paint, from the DrawColor value at
            // that moment; later changes to DrawColor do not reach them.
            if (null == drawBrush)
            {
                if (DrawColor == Color.White)
                {
                    drawBrush = new SolidBrush(Color.FromArgb(220, 220, 220));
                }
                else
                {
                    drawBrush = new SolidBrush(DrawColor);
                }
            }

            if (null == drawPen)
            {
                if (DrawColor == Color.White)
                {
                    drawPen = new Pen(Color.FromArgb(220, 220, 220), penWidth);
                }
                else
                {
                    drawPen = new Pen(DrawColor, penWidth);
                }
            }

            // 选中状态，鼠标移入，画一个圈
            if (isMouseEnter)
            {
                // The rectangle is inset by half the pen width. For a 30x30 control this gives
                // (2,2,26,26), and the 4-pixel pen centered on that line covers roughly pixels 0
                // to 4 from each edge.
                Rectangle rect = new Rectangle(2, 2, Width - 2 * 2, Height - 2 * 2);
                e.Graphics.DrawRectangle(drawPen, rect);
            }
            else
            {
                if (Checked)
                {
                    Rectangle rect = new Rectangle(2, 2, Width - 2 * 2, Height - 2 * 2);
                    e.Graphics.DrawRectangle(drawPen, rect);
                }
                else
                {
                    if (DrawColor == Color.White)
                    {
                        if (null == whitePen)
                        {
                            whitePen = new Pen(Color.FromArgb(220, 220, 220), 1);
                        }
                        // Width-1 and Height-1 are used because DrawRectangle includes the far
                        // edge, so a full-size rectangle would lose its right and bottom lines.
                        Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
                        e.Graphics.DrawRectangle(whitePen, rect);
                    }
                    else
                    {
                        // Fills only the invalidated clip area, which after Refresh is the whole
                        // control.
                        e.Graphics.FillRectangle(drawBrush, e.ClipRectangle);
                    }
                }
            }
        }

        /// <summary>
        /// 点击事件.
        /// </summary>
        /// <param name="e">EventArgs.</param>
        protected override void OnClick(EventArgs e)
        {
            // base.OnClick runs the Click handlers first, so any Checked value they set is what
            // the following repaint shows; Click itself does not toggle Checked.
            base.OnClick(e);
            this.Refresh();
        }

        /// <summary>
        /// 鼠标移入.
        /// </summary>
        /// <param name="e">EventArgs.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseEnter = true;
            this.Refresh();
        }

        /// <summary>
        /// 鼠标离开.
        /// </summary>
        /// <param name="e">EventArgs.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseEnter = false;
            this.Refresh();
        }

        /// <summary>
        /// 释放资源.
        /// </summary>
        /// <param name="disposing">是否释放.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the brush and pen cached by OnPaint.
            base.Dispose(disposing);

            if (null != drawBrush)
            {
                drawBrush.Dispose();
            }

            if (null != drawPen)
            {
                drawPen.Dispose();
            }
        }
    }
}
