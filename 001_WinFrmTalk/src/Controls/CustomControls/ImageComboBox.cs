/*
 * Builds a combo-box look from an image, a text label and a down arrow over a rounded background,
 * and exposes the image, the arrow and the label text as properties. Clicks on the label and the
 * arrow are raised as this control's own Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class ImageComboBox : UserControl
    {
       public string TipText{get;set;}

        public Image HeadImg
        {
            get
            {
                return this.picImg.Image;
            }
            set
            {
                this.picImg.Image = value;
            }
        }

        public Image DownImage
        {
            get
            {
                return this.picDown.Image;
            }
            set
            {
                this.picDown.Image = value;
            }
        }

        public bool HeadVisible
        {
            get { return this.picImg.Visible; }
            set { this.picImg.Visible = value; }
        }

        public string Text
        {
            get
            {
                return this.lblContent.Text;
            }
            set
            {
                // Text that is neither empty nor equal to TipText turns dark gray (51,51,51);
                // TipText or empty text keeps the current color.
                if (!string.IsNullOrEmpty(value) && !string.Equals(this.TipText, value))
                    lblContent.ForeColor = Color.FromArgb(51, 51, 51);
                this.lblContent.Text = value;
            }
        }

        public ImageComboBox()
        {
            InitializeComponent();
        }


        private void ImageComboBox_Load(object sender, EventArgs e)
        { 
            lblContent.Click += Textbox_Click;
            picDown.Click += Textbox_Click;
            // This is checked once, at Load. With the image hidden, the label moves from x=31 to
            // x=1 and widens from 150 to 180, keeping its right edge next to the arrow at 183.
            if (!this.picImg.Visible)
            {
                lblContent.Location = new Point(1, 1);
                lblContent.Width += 30;
            }
        }


        /// <summary>
        /// 触发控件的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Textbox_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

    }
}
