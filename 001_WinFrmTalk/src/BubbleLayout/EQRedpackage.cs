/*
 * Renders a red packet or transfer card and handles claiming or inspecting it. The card's look
 * depends on messageObject.type and on isDownload, where 1 marks the packet as handled.
 * RedpackageStatusChanged and UpdatePacketState both set that flag and redraw the same layout.
 * Clicking a red packet fetches its details, then shows the receivers list, posts an update
 * through Messenger, or opens a detail window whose StatusChanged event feeds back into
 * RedpackageStatusChanged. Transfers go to RedpaperUIUtils instead.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    public class EQRedpackage : EQBaseControl
    {
        /// <summary>
        /// Created by ContentControl and released in Dispose; the status handlers redraw it in
        /// place.
        /// </summary>
        public RedpackageLayout layout;

        public EQRedpackage(MessageObject messageObject) : base(messageObject)
        {
        } 

        public override Control ContentControl()
        {
            layout = new RedpackageLayout();
            layout.Cursor = Cursors.Hand;
            if (messageObject.type == kWCMessageType.RedPacket)
            {
                // Any type other than RedPacket is drawn as a transfer.
                layout.SetRedPackageData(messageObject.content, messageObject.fileName, messageObject.isMySend2, messageObject.isDownload == 1);
            }
            else
            {
                layout.SetTransferData(messageObject.content, messageObject.fileName, messageObject.isMySend2, messageObject.isDownload == 1);
            }
            return layout;
        }

        internal override bool AvailableBubbleFrame()
        {
            return false;
        }
        
        public override Color GetBackColor(bool isLeft)
        {
            return Color.Transparent;
        }

        internal override bool AvailableRedPoint()
        {
            // Unlike the other cards, the dot follows isDownload, so it stays until the packet is
            // handled rather than until it is read.
            return isLeftBubble && !AvailableReadDel() && messageObject.isDownload == 0 ? true : false;
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <returns></returns>
        internal override bool OnClickInterceptEvent()
        {
            // The red dot is cleared on every click, before the request and whatever its result.
            DisposeRedPoint();
            if (messageObject.type == kWCMessageType.RedPacket)
            {
               RequestPackageDetails(messageObject);
            }
            else//转账
            {
                RedpaperUIUtils.GetTranfserinfo(messageObject.objectId, messageObject);
            }
            return true;
        }
        
        /// <summary>
        /// 拆检查 领取列表
        /// </summary>
        /// <param name="packetData"></param>
        private void ShowReceiversList(RedpacketData packetData)
        {
            // Only one receivers window is kept; a new one is shown first and then given its data.
            var frm = Applicate.GetWindow<Frmreceivemony>();
            if (frm == null)
            {
                frm = new Frmreceivemony();
                frm.BringToFront();
                frm.Show();
                //属性赋值给窗口
                frm.SetDataContent(packetData);
            }
            else
            {
                // An open receivers window is raised and shows the clicked packet's data.
                frm.SetDataContent(packetData);
                Applicate.FormShow(frm);
            }
        }
        
        /// <summary>
        /// 请求红包详情
        /// </summary>
        /// <param name="message"></param>
        private void RequestPackageDetails(MessageObject message)
        {
            // The packet id comes from objectId. The group and sender checks below read
            // messageObject rather than the message argument; from OnClickInterceptEvent both
            // refer to the same object. When the request itself fails, nothing else happens.
            HttpUtils.Instance.Get().Url(
                    Applicate.URLDATA.data.apiUrl + "redPacket/getRedPacket")
                    .AddParams("id", message.objectId)
                    .Build(false)
                    .ExecuteModel<RedpacketModel>((sccess, data) =>
                     {
                         if (sccess)
                         {
                             if (data.resultCode == 1)
                             {
                                 // A one-to-one packet sent by this user only shows who received
                                 // it and is never opened here.
                                 if (messageObject.isGroup == 0 && messageObject.isMySend2)//单人红包且自己发送的
                                 {
                                     ShowReceiversList(data.data);
                                     return;
                                 }
                                 // A fileName of "3" posts the content on the red_update_command
                                 // channel instead of opening the packet.
                                 if (message.fileName == "3")  //是否是领取动画
                                 {
                                     Messenger.Default.Send(messageObject.content, "red_update_command");
                                     return;
                                 }
                                 RequestOpenRed(message);
                             }
                             else
                             {
                                 // Any resultCode other than 1 marks the packet handled in memory
                                 // and in storage, redraws it, and shows the receivers list with
                                 // the returned data.
                                 messageObject.isDownload = 1;
                                 messageObject.UpdateDownloadState(messageObject.messageId, 1);
                                 RedpackageStatusChanged(1);
                                 ShowReceiversList(data.data);
                             }
                         }

                     });
        }

        /// <summary>
        /// 请求拆开红包详情
        /// </summary>
        /// <param name="message"></param>
        internal void RequestOpenRed(MessageObject message, bool now = false)
        {
            // An existing detail window is closed and a new one is opened for this message.
            Applicate.GetWindow<FrmRedpackageDetail>()?.Close();
            // StatusChanged connects the detail window back to this card, so the window raising it
            // redraws the card as handled.
            var frm = new FrmRedpackageDetail();
            frm.StatusChanged += RedpackageStatusChanged;
            frm.SetContentData(message, now);
            frm.Show();
        }

        private void RedpackageStatusChanged(int state)
        {
            messageObject.isDownload = 1;
            // Without a layout the flag is still set, so ContentControl draws the card as handled
            // when it runs later.
            if (layout == null)
            {
                return;
            }
            if (messageObject.type == kWCMessageType.RedPacket)
            {
                layout.SetRedPackageData(messageObject.content, messageObject.fileName, messageObject.isMySend2, true);
            }
            else
            {
                layout.SetTransferData(messageObject.content, messageObject.fileName, messageObject.isMySend2, true);
            }
        }

        /// <summary>
        /// layout is used without a null check, so ContentControl must have run. For transfers,
        /// content must parse as an invariant-culture number such as "10.5"; otherwise float.Parse
        /// throws before isDownload is set.
        /// </summary>
        public void UpdatePacketState()
        {
            if (messageObject.type == kWCMessageType.RedPacket)
            {
                messageObject.isDownload = 1;
                layout.SetRedPackageData(messageObject.content, messageObject.fileName, messageObject.isMySend2, true);
            }
            else //转账
            {
                float state = float.Parse(messageObject.content, System.Globalization.CultureInfo.InvariantCulture);
                messageObject.isDownload = 1;
                layout.SetTransferData(messageObject.content, messageObject.fileName, messageObject.isMySend2, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The layout is disposed and set to null before base disposal, so a later status
            // callback finds null and only sets the flag.
            if (layout!=null)
            {
                layout.Dispose();
                layout = null;
            }
            base.Dispose(disposing);
        }
    }
}
