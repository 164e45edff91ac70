using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// A money transfer entry: the amount above a title line ("from X"), on panel_file, whose
    /// background the caller sets.
    /// </summary>
    public class Useaccounts : UserControl
    {
        public Panel panel_file;
        private readonly Label lab_money;
        private readonly Label lab_title;

        public Useaccounts()
        {
            Size = new Size(200, 70);
            panel_file = new Panel { Dock = DockStyle.Fill, BackColor = Color.FromArgb(237, 161, 80), BackgroundImageLayout = ImageLayout.Stretch };
            var icon = new PictureBox { Location = new Point(10, 15), Size = new Size(40, 40), SizeMode = PictureBoxSizeMode.CenterImage, BackColor = Color.Transparent, Image = Properties.Resources.transfer_two_icon };
            lab_money = new Label
            {
                Location = new Point(58, 12),
                Size = new Size(Width - 64, 24),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                AutoEllipsis = true,
                BackColor = Color.Transparent,
                ForeColor = Color.White,
                Font = new Font("微软雅黑", 16F, FontStyle.Bold, GraphicsUnit.Pixel)
            };
            lab_title = new Label
            {
                Location = new Point(58, 38),
                Size = new Size(Width - 64, 20),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                AutoEllipsis = true,
                BackColor = Color.Transparent,
                ForeColor = Color.FromArgb(230, 255, 255, 255),
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel)
            };
            panel_file.Controls.Add(icon);
            panel_file.Controls.Add(lab_money);
            panel_file.Controls.Add(lab_title);
            Controls.Add(panel_file);
        }

        public string money
        {
            get { return lab_money.Text; }
            set { lab_money.Text = value; }
        }

        public string titletext
        {
            get { return lab_title.Text; }
            set { lab_title.Text = value; }
        }
    }
}
