using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// A red packet (isRedpaper) or transfer entry of a record row, drawn from MyMessage: the
    /// greeting (or amount) above the packet's kind, on a red (or orange) card.
    /// </summary>
    public class UserReadPaper : UserControl
    {
        private readonly PictureBox iv_icon;
        private readonly Label lab_name;
        private readonly Label lab_sub;
        private MessageObject message;
        private bool redpaper = true;

        public UserReadPaper()
        {
            Size = new Size(200, 67);
            iv_icon = new PictureBox { Location = new Point(10, 13), Size = new Size(40, 40), SizeMode = PictureBoxSizeMode.CenterImage, BackColor = Color.Transparent };
            lab_name = new Label
            {
                Location = new Point(58, 12),
                Size = new Size(Width - 64, 24),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                AutoEllipsis = true,
                BackColor = Color.Transparent,
                ForeColor = Color.White,
                Font = new Font("微软雅黑", 15F, FontStyle.Regular, GraphicsUnit.Pixel)
            };
            lab_sub = new Label
            {
                Location = new Point(58, 38),
                Size = new Size(Width - 64, 18),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                BackColor = Color.Transparent,
                ForeColor = Color.FromArgb(230, 255, 255, 255),
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel)
            };
            Controls.Add(iv_icon);
            Controls.Add(lab_name);
            Controls.Add(lab_sub);
            Redraw();
        }

        public bool isRedpaper
        {
            get { return redpaper; }
            set { redpaper = value; Redraw(); }
        }

        public MessageObject MyMessage
        {
            get { return message; }
            set { message = value; Redraw(); }
        }

        private void Redraw()
        {
            string content = message?.content;
            if (redpaper)
            {
                BackColor = Color.FromArgb(235, 87, 69);
                iv_icon.Image = Properties.Resources.homngbao;
                lab_name.Text = UIUtils.IsNull(content) ? LanguageXmlUtils.GetValue("red_packet_greeting", "恭喜发财，大吉大利") : content;
                switch (message?.fileName)
                {
                    case "2":
                        lab_sub.Text = LanguageXmlUtils.GetValue("random_red_packet", "随机红包");
                        break;
                    case "3":
                        lab_sub.Text = LanguageXmlUtils.GetValue("password_red_packet", "口令红包");
                        break;
                    default:
                        lab_sub.Text = LanguageXmlUtils.GetValue("normal_red_packet", "普通红包");
                        break;
                }
            }
            else
            {
                BackColor = Color.FromArgb(237, 161, 80);
                iv_icon.Image = Properties.Resources.transfer_two_icon;
                lab_name.Text = "￥" + content;
                lab_sub.Text = LanguageXmlUtils.GetValue("transfer_message", "转账消息");
            }
        }
    }
}
