// Stand-in for the live map of a position share (the online map service can't be had here): the
// window names the share and the contact, and the user's position is typed or confirmed in plain
// fields and sent into the chat as a location message; no map tiles.
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// A position share with a contact or group (opened by the toolbar after it sent the invitation,
    /// or by a click on a received invitation): "发送我的位置" sends the position typed here into that
    /// chat; "结束共享" closes.
    /// </summary>
    public class FrmLocateShare : FrmBase
    {
        private readonly TextBox txtLat = new TextBox(), txtLng = new TextBox(), txtAddress = new TextBox();
        private readonly Label lblShare = new Label { Bounds = new Rectangle(14, 124, 320, 20), ForeColor = Color.Gray };
        private Friend friend;

        /// <summary>The share's id (the invitation's content).</summary>
        public string ShareId { get; private set; }

        public FrmLocateShare()
        {
            Text = LanguageXmlUtils.GetValue("location_sharing", "位置共享");
            FrmSedLocation.AddPositionFields(this, txtLat, txtLng, txtAddress);
            ClientSize = new Size(340, 200);
            var send = new Button { Text = LanguageXmlUtils.GetValue("send_my_position", "发送我的位置"), Bounds = new Rectangle(130, 156, 110, 30) };
            var end = new Button { Text = LanguageXmlUtils.GetValue("end_sharing", "结束共享"), Bounds = new Rectangle(246, 156, 80, 30) };
            send.Click += (s, e) => SendPosition();
            end.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lblShare, send, end });
        }

        /// <summary>Opens the share content (its id) with friend, the chat its positions go to.</summary>
        public void OpenLocate(string content, Friend friend)
        {
            ShareId = content;
            this.friend = friend;
            lblShare.Text = string.Format(LanguageXmlUtils.GetValue("sharing_with", "与 {0} 共享位置"), friend?.GetRemarkName());
            Applicate.FormShow(this);
        }

        private void SendPosition()
        {
            if (friend == null || !FrmSedLocation.ReadPosition(this, txtLat, txtLng, out double lat, out double lng))
            {
                return;
            }
            MessageObject msg = ChatMessageManager.SendLocationMessage(friend, lng, lat, txtAddress.Text.Trim(), false, true);
            Messenger.Default.Send(msg, "update_normal_message");
            ChatMessageManager.SendMessage(msg);
            ShowTip(LanguageXmlUtils.GetValue("sent", "已发送"), true);
        }
    }
}
