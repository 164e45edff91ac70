using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// PictureBox that can draw a one-pixel border of BorderColor around itself.
    /// </summary>
    public class PictureBoxEx : PictureBox
    {
        private bool showBorder;
        private Color borderColor = Color.FromArgb(220, 220, 220);

        public bool ShowBorder
        {
            get { return showBorder; }
            set { showBorder = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (showBorder)
            {
                using (Pen pen = new Pen(borderColor))
                {
                    pe.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }
}
