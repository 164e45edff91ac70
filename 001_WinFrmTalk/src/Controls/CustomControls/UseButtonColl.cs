/*
 * A clickable row with an icon and a label. The designer places a picture box and a label on a
 * gray background. This code forwards the children's mouse events to the control and switches the
 * background between two grays on hover. Because clicks on the icon or text are raised again as
 * the control's own Click and MouseClick, callers only need to subscribe on the control. The three
 * public properties read and write the child controls directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class UseButtonColl : UserControl
    {
        public UseButtonColl()
        {
            InitializeComponent();

            // User painting, painting everything in WM_PAINT and optimized double buffering cut
            // flicker when the hover color changes; ResizeRedraw repaints the whole control when
            // its size changes.
            this.SetStyle(ControlStyles.UserPaint, true);
            // 调整双缓冲
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            pic.Click += new EventHandler(this.Parent_Click);
            lbl_text.Click += new EventHandler(this.Parent_Click);
            pic.MouseLeave += new EventHandler(this.Parent_MouseLeave);
            lbl_text.MouseLeave += new EventHandler(this.Parent_MouseLeave);
            // Moving onto a child raises this control's MouseLeave, which restores the idle gray;
            // forwarding the child's MouseEnter straight after puts the hover color back while the
            // pointer stays over the icon or text.
            pic.MouseEnter += new EventHandler(this.Parent_MouseEnter);
            lbl_text.MouseEnter += new EventHandler(this.Parent_MouseEnter);
            pic.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
            lbl_text.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
        }

        private void Parent_Click(object sender, System.EventArgs e)
        {
            this.OnClick(e);
        }
        private void Parent_MouseLeave(object sender, System.EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void Parent_MouseEnter(object sender, System.EventArgs e)
        {
            this.OnMouseEnter(e);
        }
        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }
        /// <summary>
        /// Setting these after construction updates the children at once; the label is AutoSize, so
        /// a longer TipText widens it.
        /// </summary>
        public Image FillImage
        {
            get
            {
                return this.pic.Image;
            }
            set
            {
                this.pic.Image = value;
            }
        }
        public string TipText
        {
            get
            {
                return this.lbl_text.Text;
            }
            set
            {
                this.lbl_text.Text = value;
            }
        }

        public Font TextFont
        {
            get
            {
                return this.lbl_text.Font;
            }
            set
            {
                this.lbl_text.Font = value;
            }
        }

        private void UseButtonColl_MouseLeave(object sender, EventArgs e)
        {
            // Same gray as the designer's initial BackColor, so leaving returns the control to its
            // default look.
            this.BackColor = Color.FromArgb(230, 229, 229);
        }

        private void UseButtonColl_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(199, 198, 198);
        }
    }
}
