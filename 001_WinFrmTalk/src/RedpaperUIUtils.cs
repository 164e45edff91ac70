/*
 * Fetches a money transfer's details from the server and shows them in a small window.
 * GetTranfserinfo requests transfer/get and, in its callback, marks a received transfer's message
 * before passing the data and status to ShowTransferInfo, which builds the window. Only one such
 * window is open at a time: each is named WindowName, and the previous one is closed before the
 * next is built.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Money transfer screens. A transfer's details come from the server (transfer/get, id = the
    /// message's objectId), whose data holds userId, userName, toUserId, toUserName, money,
    /// remark, status (1 waiting, 2 received, -1 returned), createTime and receiptTime (seconds).
    /// </summary>
    public static class RedpaperUIUtils
    {
        /// <summary>
        /// Both the window's Name and the lookup in Application.OpenForms use this, so a new
        /// details window replaces the old one.
        /// </summary>
        private const string WindowName = "FrmTransferInfo";

        /// <summary>
        /// Shows the details of the transfer objectId sent as msg; a transfer found received marks
        /// msg received (isDownload 1), also in the local database.
        /// </summary>
        public static void GetTranfserinfo(string objectId, MessageObject msg)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "transfer/get")
                .AddParams("id", objectId)
                .Build().Execute((success, data) =>
                {
                    // A failed request shows nothing and leaves msg as it was.
                    if (!success)
                    {
                        return;
                    }
                    int status = UIUtils.DecodeInt(data, "status");
                    // Checking isDownload first means the database is written only the first time
                    // a received transfer is seen.
                    if (status == 2 && msg.isDownload != 1)
                    {
                        msg.isDownload = 1;
                        msg.UpdateDownloadState(msg.messageId, 1);
                    }
                    ShowTransferInfo(data, status);
                });
        }

        private static void ShowTransferInfo(Dictionary<string, object> data, int status)
        {
            // Closes the details window from an earlier call, found by the Name given below.
            Application.OpenForms[WindowName]?.Close();
            // True when the user sent the transfer: the card then reads as a transfer to
            // toUserName, otherwise as one from userName.
            bool mine = UIUtils.DecodeString(data, "userId") == Applicate.MyAccount.userId;
            // The money is shown with two decimals, so 12.5 becomes ￥12.50.
            var card = new Useaccounts
            {
                Bounds = new Rectangle(20, 56, 280, 70),
                money = string.Format("￥{0:0.00}", UIUtils.DecodeDouble(data, "money")),
                titletext = mine ? string.Format(LanguageXmlUtils.GetValue("transfer_to", "转账给{0}"), UIUtils.DecodeString(data, "toUserName"))
                    : string.Format(LanguageXmlUtils.GetValue("transfer_from", "来自{0}的转账"), UIUtils.DecodeString(data, "userName"))
            };
            // Status 2 reads as received and -1 as returned; any other value reads as waiting.
            string state = status == 2 ? LanguageXmlUtils.GetValue("received", "已收款")
                : status == -1 ? LanguageXmlUtils.GetValue("transfer_returned", "已退还") : LanguageXmlUtils.GetValue("transfer_waiting", "待收款");
            string text = LanguageXmlUtils.GetValue("transfer_state", "状态：") + state + "\r\n"
                + LanguageXmlUtils.GetValue("transfer_remark", "转账说明：") + UIUtils.DecodeString(data, "remark") + "\r\n"
                + LanguageXmlUtils.GetValue("transfer_time", "转账时间：") + TimeUtils.FromatTime(UIUtils.DecodeLong(data, "createTime"), "yyyy-MM-dd HH:mm:ss");
            // Only a received transfer has a receipt time to show.
            if (status == 2)
            {
                text += "\r\n" + LanguageXmlUtils.GetValue("receipt_time", "收款时间：") + TimeUtils.FromatTime(UIUtils.DecodeLong(data, "receiptTime"), "yyyy-MM-dd HH:mm:ss");
            }
            var frm = new FrmBase
            {
                Name = WindowName,
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                BackColor = Color.White,
                Icon = Properties.Resources.Icon,
                Text = LanguageXmlUtils.GetValue("transfer_details", "转账详情"),
                ClientSize = new Size(320, 250)
            };
            frm.Controls.Add(card);
            frm.Controls.Add(new Label { Bounds = new Rectangle(20, 140, 280, 96), Text = text, Font = Applicate.myFont, ForeColor = Color.FromArgb(102, 102, 102) });
            frm.Show();
        }
    }
}
