/*
 * Shows an evaluation request as a card built from objectId and fromUserName and, on click, opens
 * FrmEvaluateService for the chat. isDownload is reused as an evaluated flag: once a confirm sets
 * it to 1 and persists it, later clicks only show a tip.
 */
using System;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    public class EQEvaluateControl : EQBaseControl
    {
        public CardInfoLayout layout;

        public EQEvaluateControl(Model.MessageObject messageObject)
            : base(messageObject)
        {
            
        }

        public override Control ContentControl()
        {
            layout = new CardInfoLayout();
            layout.Cursor = Cursors.Hand;
            layout.SetChatKeyData(messageObject.objectId, messageObject.fromUserName, false);
            return layout;
        }
        public override System.Drawing.Color GetBackColor(bool isLeft)
        {
            return System.Drawing.Color.White;
        }

        internal override bool AvailableRedPoint()
        {
            return isLeftBubble && !AvailableReadDel() && messageObject.isRead == 0;
        }
        /// <summary>
        /// Clicks are always consumed, whether they produce the tip, activate an existing window or
        /// open a new one.
        /// </summary>
        internal override bool OnClickInterceptEvent()
        {
            SendReadMessage(true);
            if (messageObject.isDownload == 1)
            {
                HttpUtils.Instance.FindFrm(typeof(FrmMain)).ShowTip(LanguageXmlUtils.GetValue("no_repeated_evaluation", "不能重复评价"), true);
                return true;
            }
            // An evaluation window that is already open is activated rather than a second one
            // being opened.
            var frm = Applicate.GetWindow<FrmEvaluateService>();
            if (frm != null)
            {
                frm.Activate();
                return true;
            }
            frm = new FrmEvaluateService();
            frm.BindData(messageObject.ChatJid);
            frm.Show();
            // The flag is set only when the window raises Confirm, so closing it without
            // confirming allows another evaluation.
            frm.Confirm += new Action(delegate
            {
                messageObject.isDownload = 1;
                messageObject.UpdateDownloadState(messageObject.messageId, 1);
            });
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (layout != null)
            {
                layout.Dispose();
                layout = null;
            }
            base.Dispose(disposing);
        }
    }
}
