using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    /// <summary>
    /// What the chat does with a message picked in its list: a reply (the quoted message shows over
    /// the input box until the next text goes out as a Reply quoting it), a burnt message (gone at
    /// the end of its countdown) and a text searched from a bubble's menu (the chat's history
    /// window lists the messages that contain it).
    /// </summary>
    public partial class ShowMsgPanel
    {
        private readonly Panel pnlReply = new Panel();
        private readonly Label lblReply = new Label();
        private MessageObject replyTo;

        private void InitActions()
        {
            lblReply.Dock = DockStyle.Fill;
            lblReply.AutoEllipsis = true;
            lblReply.TextAlign = ContentAlignment.MiddleLeft;
            lblReply.ForeColor = Color.Gray;
            var close = new Label { Text = "×", Dock = DockStyle.Right, Width = 24, Cursor = Cursors.Hand, TextAlign = ContentAlignment.MiddleCenter };
            close.Click += (s, e) => CancelReply();
            pnlReply.Dock = DockStyle.Top;
            pnlReply.Height = 24;
            pnlReply.BackColor = Color.FromArgb(240, 240, 240);
            pnlReply.Visible = false;
            pnlReply.Controls.Add(lblReply);
            pnlReply.Controls.Add(close);
            // over the text in the input box's area (docked after it, so it takes the top)
            txtInput.Parent.Controls.Add(pnlReply);
            messageList.Replay += msg =>
            {
                replyTo = msg;
                lblReply.Text = LanguageXmlUtils.GetValue("reply", "回复") + " " + msg.fromUserName + ": " + EQControlManager.ChangeContentByType(msg);
                pnlReply.Visible = true;
                txtInput.Focus();
            };
            Messenger.Default.Register<MessageObject>(this, "update_delelee_message", msg => RunOnUi(() => OnBurnt(msg)));
            Messenger.Default.Register<string>(this, "RECENT_SEARCH_TEXT", text => RunOnUi(() => SearchHistory(text)));
        }

        /// <summary>The reply chosen is dropped (its ×, another chat, or once sent).</summary>
        private void CancelReply()
        {
            replyTo = null;
            pnlReply.Visible = false;
        }

        /// <summary>With a reply chosen, the text msg goes out as a Reply: the quoted message as JSON in objectId.</summary>
        private void QuoteReply(MessageObject msg)
        {
            MessageObject quoted = replyTo;
            if (quoted == null || quoted.ChatJid != msg.ToId)
            {
                return;
            }
            msg.type = kWCMessageType.Reply;
            msg.objectId = JsonConvert.SerializeObject(new
            {
                quoted.messageId, type = (int)quoted.type, quoted.content, quoted.fromUserId, quoted.fromUserName, quoted.toUserId,
                quoted.timeSend, quoted.fileName, quoted.fileSize, quoted.timeLen, quoted.location_x, quoted.location_y, quoted.objectId
            });
            CancelReply();
        }

        /// <summary>
        /// A received burn-after-reading message whose countdown ended: its bubble, its stored row,
        /// the seconds kept for it and the user's copy on the server go.
        /// </summary>
        private void OnBurnt(MessageObject msg)
        {
            if (msg == null || msg.isMySend2)
            {
                return;
            }
            // the opened bubble held the focus: it goes back to the input box (Mono leaves it nowhere)
            bool focused = messageList.ContainsFocus;
            messageList.RemoveMessage(msg.messageId);
            if (focused)
            {
                txtInput.Focus();
            }
            MessageObjectDao.Instance.DeleteMessage(msg.ChatJid, msg.messageId);
            LocalDataUtils.DeleteData("_ReadDelTime_" + msg.messageId);
            CollectUtils.RequestDeleteMessage(msg);
        }

        /// <summary>A text searched from a bubble's menu: the open chat's history window lists the messages with it.</summary>
        private void SearchHistory(string text)
        {
            if (ChooseTarget == null || UIUtils.IsNull(text))
            {
                return;
            }
            FrmHistoryList window = Applicate.GetWindow<FrmHistoryList>() ?? new FrmHistoryList();
            window.ShowFriendMsg(ChooseTarget, text.Trim());
            Applicate.FormShow(window);
        }
    }
}
