using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// A section title row of a list (34 high): grey title text with a divider line under it.
    /// </summary>
    public class FriendColumnItem : UserControl
    {
        private readonly Label lblTitle;
        private bool showLine = true;

        public FriendColumnItem()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Size = new Size(250, 34);
            Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The bottom pixel row stays free for the divider line.
            Padding = new Padding(0, 0, 0, 1);
            lblTitle = new Label
            {
                AutoSize = false,
                Dock = DockStyle.Fill,
                Padding = new Padding(12, 0, 0, 0),
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(153, 153, 153),
                Font = new Font(Applicate.myFont.FontFamily, 12F, FontStyle.Regular, GraphicsUnit.Pixel)
            };
            Controls.Add(lblTitle);
        }

        /// <summary>
        /// The section title.
        /// </summary>
        public string FristText
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Leaves out the divider line under the title.
        /// </summary>
        public void HideLine()
        {
            showLine = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (showLine)
            {
                using (var pen = new Pen(Color.FromArgb(230, 230, 230)))
                {
                    e.Graphics.DrawLine(pen, 12, Height - 1, Width - 12, Height - 1);
                }
            }
        }
    }
}
