/*
 * Shows one block of read-only text, sized to its measured height at a 230 px width. The row and
 * the text box turn grey together while the mouse is over either of them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Helper;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class OcrItem : UserControl
    {
        public OcrItem()
        {
            InitializeComponent();
            // The text box covers most of the row, so its own enter and leave must drive the same
            // highlight.
            this.lblText.MouseEnter += OcrItem_MouseEnter;
            this.lblText.MouseLeave += OcrItem_MouseLeave;
        }

        public string OcrContent
        {
            get { return ItemData; }
            set
            {
                this.ItemData = value;
                var sizeF = MeasureUtils.MeasureString(value, Applicate.myFont, 230, null, false);
                lblText.Height = sizeF.Height;
                // Adds 12 px for the 6 px top offset and an equal bottom margin, e.g. 40 gives 52.
                this.Height = lblText.Height + 12;
                lblText.Text = this.ItemData;
                lblText.SetReadMode();
            }
        }


        string ItemData = null;

        private void OcrItem_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(230, 229, 229);
            lblText.BackColor = Color.FromArgb(230, 229, 229);
        }

        private void OcrItem_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
            lblText.BackColor = Color.White;
        }

    }
}
