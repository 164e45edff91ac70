using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// One reason of the report window: its text (TipText) and an arrow, highlighted under the
    /// mouse; ReasonId is what the report sends. A click anywhere on the row is the row's MouseClick.
    /// </summary>
    public class UserRequestItem : UserControl
    {
        private readonly Label lblText = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, Font = Applicate.myFont };
        private readonly Label lblArrow = new Label { AutoSize = false, Text = "›", TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gray };

        public string ReasonId { get; set; }

        public string TipText
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        public UserRequestItem()
        {
            Size = new Size(480, 36);
            Controls.Add(lblText);
            Controls.Add(lblArrow);
            foreach (Control crl in Controls)
            {
                crl.MouseClick += (s, e) => OnMouseClick(e);
                crl.MouseEnter += (s, e) => OnMouseEnter(e);
                crl.MouseLeave += (s, e) => OnMouseLeave(e);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            lblText.SetBounds(20, 0, Math.Max(Width - 60, 0), Height);
            lblArrow.SetBounds(Width - 36, 0, 24, Height);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            BackColor = Color.FromArgb(240, 240, 240);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!RectangleToScreen(ClientRectangle).Contains(MousePosition))
            {
                BackColor = Color.White;
            }
        }
    }
}
