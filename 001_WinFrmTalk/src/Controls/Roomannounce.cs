using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// The group notice banner of the chat: "公告" and the notice on one line, scrolling from right
    /// to left when it is wider than the band, and a close mark (CloseClick). A click elsewhere on
    /// the band is the control's Click (the strip opens the group's notices).
    /// </summary>
    public class Roomannounce : UserControl
    {
        private readonly Label lblTitle = new Label();
        private readonly Label lblText = new Label();
        private readonly Panel pnlText = new Panel();
        private readonly PictureBox btnClose = new PictureBox();
        private readonly Timer scroll = new Timer { Interval = 40 };

        public event EventHandler CloseClick;

        public string NoticeId { get; set; }

        public string Content { get; set; }

        public Roomannounce()
        {
            BackColor = Color.White;
            Size = new Size(611, 33);
            lblTitle.Text = LanguageXmlUtils.GetValue("group_notice", "公告");
            lblTitle.ForeColor = Color.FromArgb(78, 169, 233);
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            lblTitle.Dock = DockStyle.Left;
            lblTitle.Width = 48;
            btnClose.Image = Properties.Resources.notic_close;
            btnClose.SizeMode = PictureBoxSizeMode.CenterImage;
            btnClose.Dock = DockStyle.Right;
            btnClose.Width = 32;
            btnClose.Cursor = Cursors.Hand;
            btnClose.Click += (s, e) => CloseClick?.Invoke(this, e);
            lblText.AutoSize = true;
            lblText.Font = Applicate.myFont;
            lblText.Top = 8;
            pnlText.Dock = DockStyle.Fill;
            pnlText.Controls.Add(lblText);
            Controls.Add(pnlText);
            Controls.Add(lblTitle);
            Controls.Add(btnClose);
            Controls.Add(new Label { Dock = DockStyle.Bottom, Height = 1, BackColor = Color.Gainsboro });
            foreach (Control crl in new Control[] { lblTitle, lblText, pnlText })
            {
                crl.Cursor = Cursors.Hand;
                crl.Click += (s, e) => OnClick(e);
            }
            scroll.Tick += (s, e) =>
            {
                lblText.Left = lblText.Right < 0 ? pnlText.Width : lblText.Left - 2;
            };
        }

        /// <summary>Shows the notice id with its text; it scrolls when the band is too narrow for it.</summary>
        public void UpdateData(string id, string content)
        {
            NoticeId = id;
            Content = content;
            lblText.Text = content ?? "";
            lblText.Left = 0;
            if (lblText.Width > pnlText.Width && Visible)
            {
                scroll.Start();
            }
            else
            {
                scroll.Stop();
            }
        }

        public void StopScroll()
        {
            scroll.Stop();
            lblText.Left = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                scroll.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
