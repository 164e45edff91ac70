/*
 * Builds the body of a text chat bubble and handles clicks on it. ContentControl creates a rich
 * text box sized from the cached bubble size or a fresh measurement, opens clicked links in a
 * single browser window, and for long texts opens a full-text window on double-click. A
 * burn-after-reading message from another user with no stored countdown first shows a red
 * placeholder; a click fills in the real text, sends the read receipt and starts a per-second
 * countdown that ends by sending the message to "update_delelee_message" listeners. Translations
 * wrap the original box, a divider and a second text box in a panel named "translate_panel", which
 * HideTranslate finds by that name and unwraps.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.View;
using WinFrmTalk.Model;
using RichTextBoxLinks;

namespace WinFrmTalk.BubbleLayout
{
   public class EQTextControl : EQBaseControl
    {
        /// <summary>
        /// Created by ContentControl; every later method refills it, reads its selection or moves
        /// it into and out of the translation panel, so ContentControl must run first.
        /// </summary>
        private RichTextBoxEx richTextBox;
        /// <summary>
        /// Also acts as a flag: while it is non-null, a further click neither rebuilds the content
        /// nor restarts the countdown.
        /// </summary>
        private System.Windows.Forms.Timer del_timer;
        /// <summary>
        /// Remaining seconds. Each tick decrements it and saves it under the message id.
        /// </summary>
        private int del_second;
        public EQTextControl(MessageObject messageObject) : base(messageObject)
        {
        }
        /// <summary>
        /// 非气泡，消息体
        /// </summary>
        public override Control ContentControl()
        {
            // The same background colour goes to the emoji RTF builder below, so embedded content
            // is built against the bubble colour.
            Color back_color = GetBackColor(isLeftBubble);
            richTextBox = BubbleUtils.CreateTextControl(back_color);
            string message = "";
            string rtf = "";
            // Placeholder case: the burn flag is set, the sender is not the current account, and
            // no countdown value is stored. The fixed 59x25 size is within the 25-pixel check
            // below, so the prompt gets centred.
            if (messageObject.isReadDel == 1 && !messageObject.FromId.Equals(Applicate.MyAccount.userId) && messageObject.ReadDelTime == 0)
            {
                message = "点击查看";
                richTextBox.ForeColor = Color.Red;
                richTextBox.Size = new Size(59, 25);
            }
            else
            {
                // Trailing whitespace is trimmed before measuring, so trailing newlines add no
                // blank lines to the bubble.
                message = messageObject.content.TrimEnd();
                // An empty result makes the code further down assign plain Text instead of Rtf.
                rtf = BubbleUtils.CheckTextExistEmojiRtf(message, back_color);
                // A cached size is reused when the bubble is rebuilt. The first build measures the
                // text and writes the size back to the message.
                if (messageObject.BubbleWidth > 0)
                {
                    richTextBox.Size = new Size(messageObject.BubbleWidth, messageObject.BubbleHeight);
                }
                else
                {
                    // 单行文本采用的是size，就不会有多余的空行，算出长度之后重新测量文本框大小
                    richTextBox.Size = Helper.MeasureUtils.MeasureString(message, Applicate.myFont, MaxWidth, rtf);
                    messageObject.BubbleWidth = richTextBox.Size.Width;//可能会有偏差，测量出来的就是准确值
                    messageObject.BubbleHeight = richTextBox.Size.Height;
                }
            }
            // A height of 25 or less is treated as a single line and centred; taller text keeps
            // the default alignment.
            if (richTextBox.Height <= 25)
            {
                richTextBox.SelectionAlignment = HorizontalAlignment.Center;
            }
            if (UIUtils.IsNull(rtf))
            {
                richTextBox.Text = message;
            }
            else
            {
                richTextBox.Rtf = rtf;
            }

            // If browsers are disabled only a tip is shown. Otherwise one FrmBrowser window is
            // reused: it is restored if minimized and only navigates when the URL differs, so
            // clicking the same link again just brings the window forward.
            richTextBox.LinkClicked += (sender, e) =>
            {
                if (!Applicate.BrowserEnabel)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("browser_cannot_be_loaded_on_this_system", "浏览器在此系统无法加载", false));
                    return;
                }
                FrmBrowser frm = Applicate.GetWindow<FrmBrowser>();
                if (frm == null)
                {
                    frm = new FrmBrowser();
                    frm.Text = LanguageXmlUtils.GetValue("Link", "链接", false);
                }
                else
                {
                    if (frm.WindowState == FormWindowState.Minimized)
                    {
                        frm.WindowState = FormWindowState.Normal;
                    }
                    frm.Text = "链接";
                    frm.Activate();
                }

                if (!string.Equals(frm.Url, e.LinkText))
                {
                    frm.OpenUrl(e.LinkText);
                }
            };
            //用户的光标定位离开后，清除光标处文本的选中状态，解决切换页面后，存在选中未取消问题
            richTextBox.Leave += (sender, e) =>
            {
                ((RichTextBoxEx)sender).SelectionLength = 0;
            };
            // Only texts over 500 characters get the full-text window. TextLength counts the
            // content after Text or Rtf was set above.
            if (richTextBox.TextLength > 500)
            {
                richTextBox.DoubleClick += RichTextBox_DoubleClick;
            }
            //翻译-并在气泡上显示
            if(!UIUtils.IsNull(messageObject.TranslateResult))
            {
                // A stored translation replaces the return value with the wrapper panel, which now
                // holds richTextBox as a child.
                message = messageObject.TranslateResult;
                Size size = Helper.MeasureUtils.MeasureString(message, Applicate.myFont, MaxWidth, null);
                return CreateTextControl(size, message);
            }
            return richTextBox;
        }

        /// <summary>
        /// Does nothing when the current selection is an internet URL, so double-clicking a link
        /// opens no full-text window.
        /// </summary>
        private void RichTextBox_DoubleClick(object sender, EventArgs e)
        {
            if (REUtils.isInternetURL(richTextBox.SelectedText))
            {
                return;
            }
            // The window receives the box height and the font's line height together with the id
            // and the raw, untrimmed content.
            FrmShowText frm = FrmShowText.ShowForm(richTextBox.Height, richTextBox.Font.Height, messageObject.messageId, messageObject.content);
            frm.LoadForm();
            frm.BringToFront();
        }

        /// <summary>
        /// Always returns true. Only burn-after-reading messages not sent by this account do
        /// anything here.
        /// </summary>
        internal override bool OnClickInterceptEvent()
        {
            //阅后即焚
            if (messageObject.isReadDel == 1 && !messageObject.isMySend2)
            {
                // The read receipt is sent on every such click, including clicks while the
                // countdown is already running.
                SendReadMessage(true);
                if (del_timer == null)
                {
                    // Resizes the content from the 59x25 placeholder back to the cached measured
                    // size before the real text goes in.
                    ChangeContentSize(messageObject.BubbleWidth, messageObject.BubbleHeight, richTextBox);
                    string message = messageObject.content.TrimEnd();
                    string rtf = BubbleUtils.CheckTextExistEmojiRtf(message, GetBackColor(isLeftBubble));
                    richTextBox.ForeColor = Color.FromArgb(30, 30, 30);
                    if (UIUtils.IsNull(rtf))
                    {
                        richTextBox.Text = message;
                    }
                    else
                    {
                        richTextBox.Rtf = rtf;
                    }
                    // Multi-line text is aligned to the bubble's side, unlike the centred
                    // placeholder.
                    if (richTextBox.Height > 25)
                    {
                        richTextBox.SelectAll();
                        richTextBox.SelectionAlignment = isLeftBubble ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                    }
                    // Restores the remaining seconds saved by an earlier countdown of this
                    // message, so a rebuilt bubble resumes instead of starting over.
                    messageObject.ReadDelTime = LocalDataUtils.GetIntData("_ReadDelTime_" + messageObject.messageId, 0);
                    if (messageObject.ReadDelTime == 0)
                    {
                        // Example: BubbleHeight 59 gives 59 / 29.5 = 2, rounded to 2, times 10 =
                        // 20 seconds. A height of 25 gives 0.85, rounded to 1, so 10 seconds.
                        messageObject.ReadDelTime = (int)Math.Round(messageObject.BubbleHeight / 29.5f) * 10;
                    }
                    this.tv_readdel.Image = null;
                    this.tv_readdel.Text = string.Format("{0}s", messageObject.ReadDelTime);
                    this.tv_readdel.Width = 60;
                    StartCountDown(messageObject.ReadDelTime);
                }
            }
            return true;
        }

        /// <summary>
        /// Shows the start value at once; every tick decrements before displaying. Starting at 3,
        /// the ticks show 2, 1, 0, and the fourth tick ends the countdown.
        /// </summary>
        private void StartCountDown(int second)
        {
            this.tv_readdel.Text = string.Format("{0}s", second);
            this.del_second = second;
            this.del_timer = new System.Windows.Forms.Timer();
            this.del_timer.Interval = 1000;
            this.del_timer.Enabled = true;
            this.del_timer.Start();
            this.del_timer.Tick += Del_timer_Tick;
        }

        /// <summary>
        /// If the control was disposed or its message cleared, the timer is stopped and released
        /// without sending the delete notice.
        /// </summary>
        private void Del_timer_Tick(object sender, EventArgs e)
        {
            if (this.IsDisposed || messageObject == null)
            {
                if (this.del_timer != null)
                {
                    this.del_timer.Stop();
                    this.del_timer.Dispose();
                    this.del_timer = null;
                }
                return;
            }
            if (this.del_second <= 0)
            {
                this.tv_readdel.Text = "";
                this.del_timer.Stop();
                this.del_timer.Dispose();
                this.del_timer = null;
                Messenger.Default.Send<MessageObject>(messageObject, "update_delelee_message");
            }
            else
            {
                // The decremented value is saved on every tick, so the value persisted for the
                // next build is always the one on screen.
                this.tv_readdel.Text = string.Format("{0}s", --this.del_second);
                LocalDataUtils.SetIntData("_ReadDelTime_" + messageObject.messageId, this.del_second);
            }
        }

        /// <summary>
        /// Resumes a countdown when a positive ReadDelTime is already stored; in that case
        /// ContentControl showed the real text, not the placeholder. Returns true only for messages
        /// without the burn flag.
        /// </summary>
        internal override bool IsCreatedSendRead()
        {
            if (messageObject.ReadDelTime > 0)
            {
                StartCountDown(messageObject.ReadDelTime);
            }
            return messageObject.isReadDel == 0;
        }
        protected override void Dispose(bool disposing)
        {
            // Only on Dispose(): from the finalizer the text box may be gone already.
            if (disposing && richTextBox != null)
            {
                richTextBox.FreeCache();
                richTextBox.Dispose();
                richTextBox = null;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Returns an empty string before ContentControl has run or after disposal.
        /// </summary>
        public string GetSelectText()
        {
            if (richTextBox != null)
            {
                return richTextBox.SelectedText;
            }
            return "";
        }
        /// <summary>
        /// The translation is measured against the base MaxWidth. The plain box is swapped for the
        /// wrapper panel, and the bubble is resized to the panel.
        /// </summary>
        public void ShowTranslate(string content)
        {
            Size size = Helper.MeasureUtils.MeasureString(content, Applicate.myFont, MaxWidth, null);
            var translatePanel = CreateTextControl(size, content);
            content_panel.Controls.Remove(richTextBox);
            content_panel.Controls.Add(translatePanel);
            translatePanel.BringToFront();
            ChangeContentSize(translatePanel.Width, translatePanel.Height, translatePanel);
        }
        /// <summary>
        /// Example: original 120x25 and translation 80x40 give a 120x70 panel, a divider at y 27
        /// that is 116 wide, and the translation at y 29. Side effect: richTextBox moves into the
        /// panel at (0,0), and the panel takes its old location.
        /// </summary>
        private Panel CreateTextControl(Size size, string content)
        {
            bool isLeft = isLeftBubble;
            Color back_color = GetBackColor(isLeft);
            int MyWidth = Math.Max(richTextBox.Width, size.Width);
            int OldHeight = richTextBox.Height;
            //气泡线条
            Label line = new System.Windows.Forms.Label();
            line.BackColor = Color.FromArgb(180, 220, 220, 220);
            line.Location = new Point(2, OldHeight + 2);
            line.Size = new Size(MyWidth - 4, 1);
            //翻译文本
            RichTextBoxEx textControl = BubbleUtils.CreateTextControl(back_color);
            textControl.ForeColor = Color.FromArgb(55, 55, 55);
            textControl.SetReadMode();
            textControl.Size = size;
            textControl.Location = new Point(0, OldHeight + 4);
            textControl.Text = content;
            // Sharing the context menu and mouse-down handler makes right-clicks on the
            // translation behave like clicks on the original. The wheel is forwarded to this
            // control's OnMouseWheel.
            textControl.ContextMenuStrip = richTextBox.ContextMenuStrip;
            textControl.MouseDown += ItemMouseDown;
            textControl.MouseWheel += TxtTranslate_MouseWheel;
            Panel pnl_content = new System.Windows.Forms.Panel();
            UpdateItemAnchor(isLeft, pnl_content);
            pnl_content.Name = "translate_panel";
            pnl_content.BackColor = back_color;
            pnl_content.Size = new Size(MyWidth, OldHeight + size.Height + 5);
            pnl_content.Location = richTextBox.Location;
            this.richTextBox.Location = new Point();
            pnl_content.Controls.Add(richTextBox);
            pnl_content.Controls.Add(line);
            pnl_content.Controls.Add(textControl);
            pnl_content.ContextMenuStrip = richTextBox.ContextMenuStrip;
            pnl_content.MouseDown += ItemMouseDown;
            pnl_content.MouseWheel += TxtTranslate_MouseWheel;
            return pnl_content;
        }
        private void TxtTranslate_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheel(e);
        }
        /// <summary>
        /// Does nothing when no translation panel exists. Otherwise it reverses CreateTextControl:
        /// the box gets the panel's location back and the bubble is resized to the box.
        /// </summary>
        public void HideTranslate()
        {
            var translatePanel = content_panel.Controls["translate_panel"];
            if (translatePanel != null)
            {
                translatePanel.Controls.Remove(richTextBox);
                richTextBox.Location = translatePanel.Location;
                content_panel.Controls.Remove(translatePanel);
                content_panel.Controls.Add(richTextBox);
                richTextBox.BringToFront();
                ChangeContentSize(richTextBox.Width, richTextBox.Height, richTextBox);
            }
        }
    }
}
