/*
 * Gives a ComboBox a flat custom look. After the base control handles message 15, it paints over
 * the whole window through a window DC. That paint covers the face with BackColor, draws a solid
 * border in borderColor and adds a themed drop-down button on the right.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace WinFrmTalk.Controls
{
    public class ComboBoxEx : ComboBox
    {
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The base handler runs first, so this drawing overlays what the standard control
            // painted.
            if (m.Msg == 15)
            {
                IntPtr hDC = APIUtils.GetWindowDC(m.HWnd);
                if (hDC.ToInt32() == 0)
                {
                    // No DC means nothing can be drawn for this message.
                    return;
                }
                Graphics g = Graphics.FromHdc(hDC);
                this.PaintComboBox(g);
                // PaintComboBox has already disposed the Graphics by this point. Only the DC is
                // released here.
                APIUtils.ReleaseDC(m.HWnd, hDC);
            }
        }

        /// <summary>
        /// Read on every custom paint, so a change shows on the next repaint.
        /// </summary>
        public Color borderColor = Color.FromArgb(160, 160, 160);

        public ComboBoxEx()
            : base()
        {
        }


        private void PaintComboBox(Graphics g)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // The drop-down button is a 17 px wide strip at the right edge, running the full
            // control height.
            int buttonWidth = 17;
            int buttonHeight = this.Height;
            int rightEdge = 17;
            int topEdge = 0;
            Rectangle dropDownRect = new Rectangle(this.ClientRectangle.Width - rightEdge, topEdge, buttonWidth, buttonHeight);
            Brush InnorBrush = new SolidBrush(this.BackColor);
            Brush fgBrush = new SolidBrush(this.ForeColor);

            // This fill covers the whole client area, including whatever text the base control
            // drew.
            g.FillRectangle(InnorBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
            if (!this.Enabled)
            {
                // Text is drawn here only while the control is disabled.
                g.DrawString(this.Text, this.Font, fgBrush, 2,this.ClientSize.Height/2, new StringFormat()
                {
                    LineAlignment = StringAlignment.Center
                });
            }
            ControlPaint.DrawBorder(g, new Rectangle(0, 0, this.Width, this.Height),borderColor, ButtonBorderStyle.Solid);
            ComboBoxRenderer.DrawDropDownButton(g, dropDownRect, this.Enabled ? ComboBoxState.Normal : ComboBoxState.Disabled);
            // The Graphics is disposed here, so callers must not use it after this call.
            g.Dispose();
            InnorBrush.Dispose();
            fgBrush.Dispose();
        }

    }
}
