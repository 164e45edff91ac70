using System.Drawing;
using System.Drawing.Drawing2D;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// Border settings a LabelBorder draws: colour, thickness, dash style and which sides show.
    /// </summary>
    public class EQBorder
    {
        public Color LineColor { get; set; } = Color.FromArgb(220, 220, 220);

        public int LineThick { get; set; } = 1;

        public DashStyle LineDashStyle { get; set; } = DashStyle.Solid;

        /// <summary>
        /// Dash and gap lengths, used for the DashDot and DashDotDot styles.
        /// </summary>
        public float[] LineDashPattern { get; set; } = new float[] { 4f, 2f, 1f, 2f };

        public bool IsShowTop { get; set; } = true;

        public bool IsShowLeft { get; set; } = true;

        public bool IsShowRight { get; set; } = true;

        public bool IsShowBottom { get; set; } = true;
    }
}
