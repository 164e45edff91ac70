using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// Who received a red packet: the packet (sender, greeting, how much was taken) over one row
    /// per receiver (avatar, name, time, amount).
    /// </summary>
    public class Frmreceivemony : FrmBase
    {
        private readonly AvatarViewx ivHead;
        private readonly Label tvFrom;
        private readonly Label tvGreetings;
        private readonly Label tvSummary;
        private readonly Panel listPanel;

        public Frmreceivemony()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            PushStack = false;
            BackColor = Color.White;
            Icon = Properties.Resources.Icon;
            Text = LanguageXmlUtils.GetValue("red_packet_receivers", "领取详情");
            ClientSize = new Size(320, 480);
            var header = new Panel { Bounds = new Rectangle(0, 40, 320, 130), BackColor = Color.FromArgb(217, 42, 47) };
            var gold = Color.FromArgb(237, 197, 119);
            ivHead = new AvatarViewx { Bounds = new Rectangle(140, 8, 40, 40) };
            tvFrom = new Label { Bounds = new Rectangle(10, 52, 300, 24), TextAlign = ContentAlignment.MiddleCenter, ForeColor = gold, Font = Applicate.myFont, AutoEllipsis = true };
            tvGreetings = new Label { Bounds = new Rectangle(10, 78, 300, 22), TextAlign = ContentAlignment.MiddleCenter, ForeColor = gold, Font = Applicate.myFont, AutoEllipsis = true };
            tvSummary = new Label { Bounds = new Rectangle(10, 104, 300, 20), TextAlign = ContentAlignment.MiddleCenter, ForeColor = gold, Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel) };
            header.Controls.AddRange(new Control[] { ivHead, tvFrom, tvGreetings, tvSummary });
            listPanel = new Panel { Bounds = new Rectangle(1, 170, 318, 309), AutoScroll = true, BackColor = Color.White };
            Controls.Add(header);
            Controls.Add(listPanel);
        }

        public void SetDataContent(RedpacketData data)
        {
            listPanel.Controls.Clear();
            if (data == null)
            {
                return;
            }
            if (data.packet != null)
            {
                var packet = data.packet;
                AvatarLoader.Instance.DisplayAvatar(packet.userId, packet.userName, ivHead, 0);
                tvFrom.Text = string.Format(LanguageXmlUtils.GetValue("red_packet_issued", "{0}发出的红包"), packet.userName);
                tvGreetings.Text = packet.greetings;
                tvSummary.Text = string.Format(LanguageXmlUtils.GetValue("red_packet_taken", "已领取{0}/{1}个，共{2:0.00}/{3:0.00}元"),
                    packet.receiveCount, packet.count, packet.money - packet.remainMoney, packet.money);
            }
            if (UIUtils.IsNull(data.list))
            {
                listPanel.Controls.Add(new Label
                {
                    Bounds = new Rectangle(0, 20, 300, 24),
                    TextAlign = ContentAlignment.MiddleCenter,
                    ForeColor = Color.FromArgb(153, 153, 153),
                    Text = LanguageXmlUtils.GetValue("red_packet_nobody", "还没有人领取")
                });
                return;
            }
            var small = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            for (int i = 0; i < data.list.Count; i++)
            {
                Receivers item = data.list[i];
                var row = new Panel { Bounds = new Rectangle(0, i * 56, 300, 56) };
                var head = new AvatarViewx { Bounds = new Rectangle(12, 10, 36, 36) };
                AvatarLoader.Instance.DisplayAvatar(item.userId, item.userName, head, 0);
                row.Controls.Add(head);
                row.Controls.Add(new Label { Bounds = new Rectangle(56, 8, 150, 22), Text = item.userName, Font = Applicate.myFont, AutoEllipsis = true });
                row.Controls.Add(new Label { Bounds = new Rectangle(56, 30, 150, 18), Text = TimeUtils.FromatTime((long)item.time, "MM-dd HH:mm"), Font = small, ForeColor = Color.FromArgb(153, 153, 153) });
                row.Controls.Add(new Label { Bounds = new Rectangle(206, 8, 84, 40), Text = string.Format("{0:0.00}{1}", item.money, LanguageXmlUtils.GetValue("yuan", "元")), TextAlign = ContentAlignment.MiddleRight, Font = Applicate.myFont });
                row.Controls.Add(new Label { Bounds = new Rectangle(56, 55, 244, 1), BackColor = Color.FromArgb(236, 236, 236) });
                listPanel.Controls.Add(row);
            }
        }
    }
}
