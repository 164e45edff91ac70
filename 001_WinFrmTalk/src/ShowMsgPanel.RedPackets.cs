using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    /// <summary>
    /// Red packets in the chat panel: a group's title shows "红包", which lists the group's packets
    /// the user has not opened (FrmRedpacketList, one window a group); a password packet's text
    /// sent into its chat opens that packet (the list keeps the packets of the chat by their text).
    /// </summary>
    public partial class ShowMsgPanel
    {
        private readonly Label lblRedPackets = new Label();

        private void InitRedPackets()
        {
            lblRedPackets.ForeColor = Color.FromArgb(217, 42, 47);
            AddHeadButton(lblRedPackets, LanguageXmlUtils.GetValue("red_packet", "红包"), () => OpenRedpacketList());
            Messenger.Default.Register<MessageObject>(this, "update_normal_message", msg => RunOnUi(() =>
            {
                if (msg.type == kWCMessageType.Text && msg.isMySend2 && IsOpenChat(msg) && messageList.ContainsPacketComm(msg.content))
                {
                    messageList.OpenCommandRed(messageList.GetPacketMessageId(msg.content));
                }
            }));
        }

        private void ApplyRedPackets(Friend friend)
        {
            lblRedPackets.Visible = friend.IsGroup == 1;
        }

        /// <summary>The open group's unclaimed packets, or null when the chat is no group.</summary>
        internal FrmRedpacketList OpenRedpacketList()
        {
            if (ChooseTarget?.IsGroup != 1)
            {
                return null;
            }
            FrmRedpacketList frm = Applicate.GetWindow<FrmRedpacketList>();
            if (frm != null && frm.UserId == ChooseTarget.UserId)
            {
                Applicate.FormShow(frm);
                return frm;
            }
            frm?.Close();
            frm = new FrmRedpacketList();
            frm.SetFriend(ChooseTarget);
            frm.Show();
            return frm;
        }
    }
}
