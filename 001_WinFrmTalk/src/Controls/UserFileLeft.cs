using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// A file (or voice) entry of a record row: the icon of the file's type, its name and its size
    /// on a white card. The icon follows the name put into lab_fileName.
    /// </summary>
    public class UserFileLeft : UserControl
    {
        public Label lab_fileName;
        public Label lab_fileSize;
        private readonly PictureBox iv_icon;

        public UserFileLeft()
        {
            BackColor = Color.Transparent;
            Size = new Size(240, 60);
            var card = new FilePanelLeft { Dock = DockStyle.Fill };
            iv_icon = new PictureBox { Location = new Point(10, 10), Size = new Size(40, 40), SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Transparent };
            lab_fileName = new Label
            {
                Location = new Point(58, 10),
                Size = new Size(Width - 68, 22),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                AutoEllipsis = true,
                BackColor = Color.Transparent,
                Font = Applicate.myFont,
                ForeColor = Color.FromArgb(51, 51, 51)
            };
            lab_fileSize = new Label
            {
                Location = new Point(58, 32),
                Size = new Size(Width - 68, 18),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                BackColor = Color.Transparent,
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
                ForeColor = Color.FromArgb(153, 153, 153)
            };
            lab_fileName.TextChanged += (s, e) => FileUtils.SetImageByFileType(FileUtils.GetFileTypeByNanme(lab_fileName.Text), iv_icon, lab_fileName.Text);
            card.Controls.Add(iv_icon);
            card.Controls.Add(lab_fileName);
            card.Controls.Add(lab_fileSize);
            Controls.Add(card);
        }
    }
}
