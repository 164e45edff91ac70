/*
 * Shows an unopened red packet and opens it through the redPacket/openRedPacket API, either when
 * the open area is clicked or at once if SetContentData is told to. On success it marks the
 * message as downloaded and reports status 1 through StatusChanged. It then opens a
 * FrmopenRedpaper with the packet and the current user's share, and closes itself.
 */
using System;
using System.Drawing;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WinFrmTalk.View
{
    public partial class FrmRedpackageDetail : FrmBase
    {
        /// <summary>
        /// Called with 1 after a successful open; may be left null.
        /// </summary>
        public Action<int> StatusChanged;
        private string PacketId { get; set; }
        private MessageObject MessageObject { get; set; }

        public FrmRedpackageDetail()
        {
            PushStack = false;
            InitializeComponent();
            this.Icon = Icon.FromHandle(Resources.Icon.Handle);
        }

        internal void SetContentData(MessageObject message,bool now)
        {
            this.PacketId = message.objectId;
            this.MessageObject = message;
            tvFrom.Text = String.Format(LanguageXmlUtils.GetValue("red_packet_issued", "{0}发出的红包"), message.fromUserName);
            tvDescription.Text = message.content;
            AvatarLoader.Instance.DisplayAvatar(message.fromUserId, message.fromUserName,pictureBox1, 0);
            // Centres the 22-pixel avatar and the sender label as one block, using the label's
            // width after its new text: with Width 240 and a 107-wide label, X = (240 - 107 + 22)
            // / 2 = 77, and the avatar sits at 55. The avatar moves second because its X depends
            // on the label's.
            tvFrom.Location = new Point((this.Width - tvFrom.Width + 22) / 2, pictureBox1.Location.Y);
            pictureBox1.Location = new Point(tvFrom.Location.X - 22, pictureBox1.Location.Y);

            if (now)
            {
                HttpOpenRed(PacketId);
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            HttpOpenRed(PacketId);
        }

        public void HttpOpenRed(String packageId)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "redPacket/openRedPacket")
              .AddParams("id", packageId)
                .Build().Execute((sccess, data) =>
                {
                    // On a failed request nothing runs, so the form stays open and the message
                    // stays unopened.
                    if (sccess)
                    {
                        Redpackges redpackges = JsonConvert.DeserializeObject<Redpackges>(UIUtils.DecodeString(data, "packet"));
                        double money = 0;
                        // money stays 0 when the list is empty or the current user is not found in
                        // it.
                        string ls = UIUtils.DecodeString(data, "list");
                        if (!UIUtils.IsNull(ls))
                        {
                            List<Receivers> list = JsonConvert.DeserializeObject<List<Receivers>>(ls);

                            foreach (Receivers obj1 in list)
                            {
                                if (obj1.userId == Applicate.MyAccount.userId)
                                {
                                    money = obj1.money;
                                    break;
                                }
                            }
                        }
                        MessageObject.isDownload = 1;
                        MessageObject.UpdateDownloadState(MessageObject.messageId, 1);
                        StatusChanged?.Invoke(1);

                        ShowReceiversDetail(redpackges,money);
                        isClosed = false;
                        this.Close();
                    }
                });
        }


        private void ShowReceiversDetail(Redpackges redpackges,double money)
        {
            FrmopenRedpaper detail = new FrmopenRedpaper();
            detail.SetContentData(redpackges,money);
            detail.Show();
        }


    }
}
