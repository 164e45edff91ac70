/*
 * Sends one typed text to a list of contacts or groups. SetFriendList must be called first; it
 * fills the recipients and the two labels. Send then builds one text message per recipient through
 * ChatMessageManager. It announces each message on the Messenger channel "update_normal_message".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 群发消息: one text sent to each of the chosen contacts (or groups) as a message of its own
    /// chat. The window shows whom it goes to; 发送 sends and closes.
    /// </summary>
    public class FrmMassMsg : FrmBase
    {
        private readonly Label lblTo = new Label { Bounds = new Rectangle(20, 50, 380, 20), ForeColor = Color.Gray };
        /// <summary>
        /// UseMnemonic is off so an ampersand in a name shows as written instead of being taken as
        /// an access key.
        /// </summary>
        private readonly Label lblNames = new Label { Bounds = new Rectangle(20, 72, 380, 60), AutoEllipsis = true, UseMnemonic = false };
        private readonly TextBox txtContent = new TextBox { Bounds = new Rectangle(20, 140, 380, 120), Multiline = true, ScrollBars = ScrollBars.Vertical, MaxLength = 2000 };
        private readonly ButtonEx btnSend = new ButtonEx
        {
            Bounds = new Rectangle(320, 276, 80, 30), Raduis = 3, Cursor = Cursors.Hand, ForeColor = Color.White,
            FillColor = Applicate.BackColor, FrameColor = Applicate.FrameColor, EnterColor = Applicate.EnterColor
        };
        /// <summary>
        /// Starts empty, so a Send without SetFriendList shows the success tip and closes having
        /// built no message.
        /// </summary>
        private List<Friend> friends = new List<Friend>();

        public FrmMassMsg()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(420, 322);
            Text = LanguageXmlUtils.GetValue("batch_send_msg", "群发消息");
            btnSend.Text = LanguageXmlUtils.GetValue("send", "发送");
            btnSend.Click += (s, e) => Send();
            Controls.AddRange(new Control[] { lblTo, lblNames, txtContent, btnSend });
        }

        public void SetFriendList(Dictionary<string, Friend> friends)
        {
            // Only the values are kept; the dictionary keys play no part.
            SetFriendList(friends.Values.ToList());
        }

        public void SetFriendList(List<Friend> friends)
        {
            this.friends = friends;
            // The count is taken from the list as given, so a duplicate entry is counted and gets
            // its own message.
            lblTo.Text = string.Format(LanguageXmlUtils.GetValue("mass_msg_to", "你将发消息给{0}位朋友:"), friends.Count);
            lblNames.Text = string.Join("、", friends.Select(f => f.GetRemarkName()));
        }

        private void Send()
        {
            string text = txtContent.Text.Trim();
            // The text is trimmed before the check, so text of only whitespace counts as empty.
            if (UIUtils.IsNull(text))
            {
                ShowTip(LanguageXmlUtils.GetValue("content_cannot_be_empty", "内容不能为空"), true);
                return;
            }
            foreach (Friend friend in friends)
            {
                // One message per recipient, each addressed to that recipient's own chat. For
                // example, three chosen contacts give three messages with the same text.
                MessageObject msg = ChatMessageManager.SendTextMessage(friend, text, true, true);
                Messenger.Default.Send(msg, "update_normal_message");
            }
            HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("sent_successfully", "发送成功"));
            Close();
        }
    }
}
