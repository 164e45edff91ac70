using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// What opening a red packet brought: the sender, the greeting, the amount this account got
    /// (0: none left for it) and how much of the packet has been taken.
    /// </summary>
    public class FrmopenRedpaper : FrmBase
    {
        private readonly AvatarViewx ivHead;
        private readonly Label tvFrom;
        private readonly Label tvGreetings;
        private readonly Label tvMoney;
        private readonly Label tvSummary;

        public FrmopenRedpaper()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            PushStack = false;
            BackColor = Color.FromArgb(217, 42, 47);
            TitleColor = Color.White;
            Icon = Properties.Resources.Icon;
            Text = LanguageXmlUtils.GetValue("red_packet_details", "红包详情");
            ClientSize = new Size(300, 400);
            var gold = Color.FromArgb(237, 197, 119);
            ivHead = new AvatarViewx { Bounds = new Rectangle(125, 56, 50, 50) };
            tvFrom = new Label { Bounds = new Rectangle(10, 116, 280, 24), TextAlign = ContentAlignment.MiddleCenter, ForeColor = gold, Font = Applicate.myFont, AutoEllipsis = true };
            tvGreetings = new Label { Bounds = new Rectangle(10, 144, 280, 24), TextAlign = ContentAlignment.MiddleCenter, ForeColor = gold, Font = Applicate.myFont, AutoEllipsis = true };
            tvMoney = new Label { Bounds = new Rectangle(10, 190, 280, 60), TextAlign = ContentAlignment.MiddleCenter, ForeColor = gold, Font = new Font("微软雅黑", 36F, FontStyle.Bold, GraphicsUnit.Pixel) };
            tvSummary = new Label { Bounds = new Rectangle(10, 330, 280, 40), TextAlign = ContentAlignment.MiddleCenter, ForeColor = gold, Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel) };
            Controls.AddRange(new Control[] { ivHead, tvFrom, tvGreetings, tvMoney, tvSummary });
        }

        public void SetContentData(Redpackges packet, double money)
        {
            AvatarLoader.Instance.DisplayAvatar(packet.userId, packet.userName, ivHead, 0);
            tvFrom.Text = string.Format(LanguageXmlUtils.GetValue("red_packet_issued", "{0}发出的红包"), packet.userName);
            tvGreetings.Text = packet.greetings;
            if (money > 0)
            {
                tvMoney.Text = string.Format("{0:0.00}{1}", money, LanguageXmlUtils.GetValue("yuan", "元"));
            }
            else
            {
                tvMoney.Font = Applicate.myFont;
                tvMoney.Text = LanguageXmlUtils.GetValue("red_packet_all_taken", "手慢了，红包派完了");
            }
            tvSummary.Text = string.Format(LanguageXmlUtils.GetValue("red_packet_taken", "已领取{0}/{1}个，共{2:0.00}/{3:0.00}元"),
                packet.receiveCount, packet.count, packet.money - packet.remainMoney, packet.money);
        }
    }
}
