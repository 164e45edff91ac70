/*
 * A tab button with an icon, a title and a red unread badge. Clicking any of its parts selects the
 * tab and raises MouseClick on the tab itself. Hover paints a light grey fill, and a selected tab
 * keeps its WhiteSmoke fill through hover and leave. Selected stays true until code sets it false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Deskpan.Items
{
    public partial class PanTabItem : UserControl
    {
        public PanTabItem()
        {
            InitializeComponent();
            this.pictureBox1.MouseEnter += Item_MouseEnter;
            this.pictureBox1.MouseLeave += Item_MouseLeave;
            this.label4.MouseEnter += Item_MouseEnter;
            this.label4.MouseLeave += Item_MouseLeave;
            this.buttonEx1.MouseEnter += Item_MouseEnter;
            this.buttonEx1.MouseLeave += Item_MouseLeave;
            buttonEx1.MouseClick += Item_MouseClick;
            label4.MouseClick += Item_MouseClick;
            pictureBox1.MouseClick += Item_MouseClick;
            tvPoint.BackColor = System.Drawing.Color.Transparent;
            tvPoint.BackgroundImage = Properties.Resources.ic_red_point;
            tvPoint.BackgroundImageLayout = ImageLayout.Zoom;
            // Hides the badge from the start, even though its designer text is "11".
            UnCount = 0;
        }

        /// <summary>
        /// 初始页面
        /// </summary>
        /// <param name="name"></param>
        /// <param name="bit"></param>
        public void SetData(string name, Bitmap bit, bool selected = false)
        {
            this.pictureBox1.Image = bit;
            this.label4.Text = name;
            if (selected)
            {
                // The hover fill is applied first while Selected is still false, and setting
                // Selected then replaces it with WhiteSmoke.
                Item_MouseEnter(null, null);
                this.Selected = selected;
            }
        }

        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            // Selected is set before the click is raised, so click handlers already see it true.
            Selected = true;
            OnMouseClick(e);
        }

        private void Item_MouseLeave(object sender, System.EventArgs e)
        {
            // A selected tab keeps its fill; only unselected tabs react to hover and leave.
            if (!Selected)
                this.buttonEx1.FillColor = Color.White;
        }

        private void Item_MouseEnter(object sender, System.EventArgs e)
        {
            if (!Selected)
                this.buttonEx1.FillColor = Color.FromArgb(248, 248, 248);
        }


        private bool _select = false;
        public bool Selected
        {
            get { return _select; }
            set
            {
                if (value)
                {
                    buttonEx1.FillColor = Color.WhiteSmoke;
                }
                else
                {
                    buttonEx1.FillColor = Color.White;
                }
                _select = value;
            }
        }

        private int _count;
        public int UnCount
        {
            get { return _count; }
            set
            {
                _count = value;
                // Zero or less hides the badge; a positive count shows as plain digits, for
                // example 3 shows "3".
                if (value <= 0)
                {
                    tvPoint.Visible = false;
                    return;
                }
                tvPoint.Visible = true;
                tvPoint.Text = Convert.ToString(_count);

            }
        }
    }
}
