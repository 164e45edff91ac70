/*
 * Builds a reply bubble and runs burn-after-reading for received replies. ContentControl measures
 * the bubble if needed, then stacks the quote, a divider and the reply text in a panel. For an
 * unread burn reply it hides them behind a red label. A click runs OnClickInterceptEvent, which
 * sends the receipt, shows the content and starts a one-second Timer. Each tick lowers del_second,
 * shows it in tv_readdel and saves it under "_ReadDelTime_" + messageId, so a rebuilt bubble
 * resumes through IsCreatedSendRead. At zero the message is sent on "update_delelee_message".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using RichTextBoxLinks;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// A reply: the quoted message ("name: preview", its JSON in objectId) above a line, the reply
    /// text (with emoji) below, sized as BubbleUtils.CalculateWidthAndHeight_Reply measures it. A
    /// received burn-after-reading reply shows "点击查看" until clicked, then counts down.
    /// </summary>
    public class EQReplyControl : EQBaseControl
    {
        /// <summary>
        /// Built by ContentControl and reused by the click handler to show the hidden children
        /// again.
        /// </summary>
        private Panel panel;
        /// <summary>
        /// Not null only while an unread burn reply is hidden.
        /// </summary>
        private Label lblHidden;
        private Timer del_timer;
        /// <summary>
        /// Seconds left in the countdown; each tick lowers it by one.
        /// </summary>
        private int del_second;

        public EQReplyControl(MessageObject messageObject) : base(messageObject)
        {
        }

        /// <summary>The preview of a quoted message: a bracketed kind for media, else its text.</summary>
        public static string ChangeContentByType(MessageObject msg)
        {
            return CalculateUtils.ChangeContentByType(msg);
        }

        public override Control ContentControl()
        {
            // A width or height of 0 means the bubble has not been measured; the measuring call
            // stores both on messageObject.
            if (messageObject.BubbleWidth == 0 || messageObject.BubbleHeight == 0)
            {
                BubbleUtils.CalculateWidthAndHeight_Reply(messageObject);
            }
            int width = messageObject.BubbleWidth, height = messageObject.BubbleHeight;
            Color back = GetBackColor(isLeftBubble);
            string quote = QuoteText();
            // The quote is measured with the same font and MaxWidth. The reply text gets the rest
            // below it: height - quoteHeight - 5, where the 5 px gap holds the 1 px line at
            // quoteHeight + 2.
            int quoteHeight = MeasureUtils.MeasureString(quote, Applicate.myFont, MaxWidth).Height;

            RichTextBoxEx quoteBox = BubbleUtils.CreateTextControl(back);
            quoteBox.ForeColor = Color.FromArgb(120, 120, 120);
            quoteBox.Bounds = new Rectangle(0, 0, width, quoteHeight);
            quoteBox.Text = quote;
            var line = new Label { BackColor = Color.FromArgb(180, 220, 220, 220), Bounds = new Rectangle(2, quoteHeight + 2, width - 4, 1) };
            RichTextBoxEx textBox = BubbleUtils.CreateTextControl(back);
            textBox.Bounds = new Rectangle(0, quoteHeight + 5, width, height - quoteHeight - 5);
            string text = (messageObject.content ?? "").TrimEnd();
            string rtf = BubbleUtils.CheckTextExistEmojiRtf(text, back);
            // An empty result means the text has no emoji, so it is set as plain text rather than
            // RTF.
            if (UIUtils.IsNull(rtf))
            {
                textBox.Text = text;
            }
            else
            {
                textBox.Rtf = rtf;
            }

            panel = new Panel { BackColor = back, Size = new Size(width, height) };
            panel.Controls.AddRange(new Control[] { quoteBox, line, textBox });
            if (IsHidden())
            {
                // the collapsed size BubbleUtils gives a burn reply not read yet
                panel.Size = new Size(72, textBox.Height + 20);
                lblHidden = new Label { Dock = DockStyle.Fill, Text = "点击查看", ForeColor = Color.Red, TextAlign = ContentAlignment.MiddleCenter, Font = Applicate.myFont };
                // The children are hidden, not removed, so a click can show them again without
                // rebuilding.
                foreach (Control child in panel.Controls)
                {
                    child.Visible = false;
                }
                panel.Controls.Add(lblHidden);
            }
            // The children cover the panel, so each one, the hidden label included, forwards its
            // clicks to ContentMouseClick.
            foreach (Control child in panel.Controls)
            {
                child.MouseClick += ContentMouseClick;
            }
            return panel;
        }

        // "name: preview" of the quoted message, decrypted when it came encrypted.
        private string QuoteText()
        {
            // objectId holds the quoted message as JSON; an empty one leaves the quote blank.
            MessageObject quoted = UIUtils.IsNull(messageObject.objectId) ? null : JsonConvert.DeserializeObject<MessageObject>(messageObject.objectId);
            if (quoted == null)
            {
                return "";
            }
            if (quoted.isEncrypt == 1)
            {
                // Decrypts the quoted object in place so the preview shows readable text.
                SkSSLUtils.DecryptMessage_3DES(quoted);
            }
            return $"{quoted.fromUserName}: {ChangeContentByType(quoted)}";
        }

        // A received burn-after-reading reply whose countdown has not started.
        private bool IsHidden()
        {
            // A ReadDelTime of 0 means no countdown has started; once it has a value, the content
            // is shown.
            return messageObject.isReadDel == 1 && !messageObject.isMySend2 && messageObject.ReadDelTime == 0;
        }

        internal override bool OnClickInterceptEvent()
        {
            // Only a received burn reply is handled here; returning false leaves other clicks to
            // the base handling.
            if (messageObject.isReadDel != 1 || messageObject.isMySend2)
            {
                return false;
            }
            SendReadMessage(true);
            // Only the first click on a hidden reply reveals it and starts the timer; later clicks
            // only send the receipt again.
            if (del_timer == null && lblHidden != null)
            {
                panel.Controls.Remove(lblHidden);
                lblHidden.Dispose();
                lblHidden = null;
                foreach (Control child in panel.Controls)
                {
                    child.Visible = true;
                }
                // Puts the full measured size back in place of the collapsed 72 px panel.
                ChangeContentSize(messageObject.BubbleWidth, messageObject.BubbleHeight, panel);
                // a countdown left unfinished goes on from the seconds kept; else 10 s a line
                messageObject.ReadDelTime = LocalDataUtils.GetIntData("_ReadDelTime_" + messageObject.messageId, 0);
                if (messageObject.ReadDelTime == 0)
                {
                    // For example, a BubbleHeight of 59 gives 59 / 29.5 = 2 lines, so 20 s. At 25
                    // px the ratio rounds to 1, giving 10 s, and Max keeps at least 10 s.
                    messageObject.ReadDelTime = Math.Max(10, (int)Math.Round(messageObject.BubbleHeight / 29.5f) * 10);
                }
                StartCountDown(messageObject.ReadDelTime);
            }
            return true;
        }

        /// <summary>A countdown under way goes on when the bubble is made again; burn replies send no receipt until clicked.</summary>
        internal override bool IsCreatedSendRead()
        {
            // A countdown with seconds left starts again when the bubble is rebuilt.
            if (messageObject.isReadDel == 1 && messageObject.ReadDelTime > 0)
            {
                StartCountDown(messageObject.ReadDelTime);
            }
            // Returns true only for replies that are not burn-after-reading, so only those send a
            // receipt when created.
            return messageObject.isReadDel == 0;
        }

        private void StartCountDown(int second)
        {
            del_second = second;
            // tv_readdel may be null; in that case the countdown runs without any visible seconds.
            if (tv_readdel != null)
            {
                tv_readdel.Image = null;
                tv_readdel.Width = 60;
                tv_readdel.Text = string.Format("{0}s", second);
            }
            del_timer = new Timer { Interval = 1000 };
            del_timer.Tick += Del_timer_Tick;
            del_timer.Start();
        }

        private void Del_timer_Tick(object sender, EventArgs e)
        {
            // Ends once the control is disposed or del_second reaches 0. A 10 s countdown shows 9
            // down to 0 over ten ticks, and the eleventh tick stops it and sends the update.
            if (IsDisposed || del_second <= 0)
            {
                del_timer.Stop();
                del_timer.Dispose();
                del_timer = null;
                if (!IsDisposed)
                {
                    if (tv_readdel != null)
                    {
                        tv_readdel.Text = "";
                    }
                    Messenger.Default.Send<MessageObject>(messageObject, "update_delelee_message");
                }
                return;
            }
            del_second--;
            if (tv_readdel != null)
            {
                tv_readdel.Text = string.Format("{0}s", del_second);
            }
            // Saving every tick lets a rebuilt bubble go on from the seconds left instead of
            // starting over.
            LocalDataUtils.SetIntData("_ReadDelTime_" + messageObject.messageId, del_second);
        }

        protected override void Dispose(bool disposing)
        {
            // Stops the timer so it cannot tick on a disposed control.
            if (disposing && del_timer != null)
            {
                del_timer.Stop();
                del_timer.Dispose();
                del_timer = null;
            }
            base.Dispose(disposing);
        }
    }
}
