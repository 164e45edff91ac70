using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// The walkie-talkie's speaker picture: a round picture with a green ring while SpeeakBorder
    /// is set (someone holds the floor).
    /// </summary>
    public class ImageViewxSpeak : ImageViewx
    {
        private bool speakBorder;

        public ImageViewxSpeak()
        {
            isRound = true;
        }

        public bool SpeeakBorder
        {
            get { return speakBorder; }
            set { speakBorder = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (speakBorder)
            {
                pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (var pen = new Pen(Color.FromArgb(49, 201, 49), 3))
                {
                    pe.Graphics.DrawEllipse(pen, 2, 2, Width - 5, Height - 5);
                }
            }
        }
    }
}
