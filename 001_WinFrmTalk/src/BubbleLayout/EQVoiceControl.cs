/*
 * Displays a voice message as a label whose width grows with the clip length. A click plays the
 * clip from the local file, then from the audio cache folder, and otherwise downloads it there
 * first. While a download runs, a flag makes clicks do nothing and a small loading animation sits
 * on the label. Speech recognition of a cached .wav stores the text in TranslateResult and wraps
 * the label, a divider and a text box in a panel named "translate_panel"; HideRecognition clears
 * the text and restores the bare label. Resending a message without a URL resumes or rebuilds its
 * upload.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    public class EQVoiceControl : EQBaseControl
    {
        /// <summary>
        /// Caps the label width and is also the width limit when recognized text is measured.
        /// </summary>
        internal const int MaxWidth = 180;
        /// <summary>
        /// Set by DownloadVoice and cleared by its callback; while true, clicks skip playback
        /// entirely.
        /// </summary>
        bool isDownloading = false;
        #region Public method
        public Label panel_voice;
        /// <summary>
        /// Exists only while a download is in progress; StartLoding does nothing if one is already
        /// running.
        /// </summary>
        private LodingUtils loding;
        public EQVoiceControl(MessageObject messageObject) : base(messageObject)
        {
        }

        /// <summary>
        /// 非气泡，消息体
        /// </summary>
        public override Control ContentControl()
        {
            panel_voice = new Label();
            panel_voice.MaximumSize = new Size(MaxWidth, 25);
            // Example: a 10-second clip gives 60 + 20 = 80 pixels; a 70-second clip gives 200,
            // which MaximumSize caps at 180.
            panel_voice.Size = new Size(60 + messageObject.timeLen * 2, 25);
            panel_voice.Cursor = Cursors.Hand;
            // Lengths of 0 or less display as 1.
            panel_voice.Text = (messageObject.timeLen > 0 ? messageObject.timeLen : 1) + "″";
            panel_voice.Font = Applicate.myFont;
            panel_voice.ForeColor = Color.FromArgb(156, 156, 156);
            if (isLeftBubble)
            {
                panel_voice.TextAlign = ContentAlignment.MiddleRight;
                panel_voice.ImageAlign = ContentAlignment.MiddleLeft;
                panel_voice.Image = ResArt.VoiceFrame(true, 3);
            }
            else
            {
                panel_voice.TextAlign = ContentAlignment.MiddleLeft;
                panel_voice.ImageAlign = ContentAlignment.MiddleRight;
                panel_voice.Image = ResArt.VoiceFrame(false, 3);
            }
            return panel_voice;
        }
        internal override bool AvailableRedPoint()
        {
            return isLeftBubble && !AvailableReadDel() && messageObject.isRead == 0;
        }
        /// <summary>
        /// A volume of -1 returns before any read receipt or playback. A volume under 25 only shows
        /// a tip, and playback continues.
        /// </summary>
        internal override bool OnClickInterceptEvent()
        {
            if (!isDownloading)
            {
                int volume = MP3Player.GetCurrentSpeakerVolume();
                if (volume == -1)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("no_recording_device_found", "当前系统缺少扬声器设备"));
                    return true;
                }
                else if (volume < 25)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("the_current_system_volume_is_low", "当前系统音量较低,增大音量后可以听得更清楚"));
                }
                SendReadMessage(true);
                string audioPath = messageObject.fileName;
                if (System.IO.File.Exists(audioPath))
                {
                    VoiceMessageUtils.Instance.PlayVoice(audioPath, this.messageObject, this.panel_voice);
                }
                else
                {
                    // The cache name comes from the content's file name, so the download target
                    // and later lookups resolve to the same path.
                    string audioName = FileUtils.GetFileName(messageObject.content);
                    audioPath = AppDirectory.AudioFolderPath + audioName;
                    //在语音目录中不存在
                    if (System.IO.File.Exists(audioPath))
                    {
                        VoiceMessageUtils.Instance.PlayVoice(audioPath, this.messageObject, this.panel_voice);
                    }
                    else
                    {
                        this.DownloadVoice(audioPath, messageObject.content);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Resets the animation through the shared VoiceMessageUtils instance, not just this
        /// bubble.
        /// </summary>
        public void StopPlaying()
        {
            VoiceMessageUtils.Instance.InitVoiceAnim();
        }
        protected override void Dispose(bool disposing)
        {
            if (panel_voice != null)
            {
                panel_voice.Dispose();
                panel_voice = null;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Same rule as for video: empty content means no uploaded URL yet, so the upload restarts
        /// instead of a plain resend.
        /// </summary>
        internal override void OnClickResendMessage()
        {
            if (UIUtils.IsNull(messageObject.content))
            {
                messageObject.isSend = 0;
                messageObject.reSendCount = 3;
                messageObject.timeSend = TimeUtils.CurrentTimeDouble();
                tv_read.Image = BubbleUtils.StateImage("msg_state_load", tv_read.Size);
                RestartUpLoad();
                return;
            }
            base.OnClickResendMessage();
        }
        private void RestartUpLoad()
        {
            UploadFileBuild upload = UploadEngine.Instance.Get(messageObject.messageId);
            if (upload == null)
            {
                upload = UploadEngine.Instance.From(messageObject.fileName, messageObject.messageId);
            }
            RecoveryUpload(upload, messageObject);
        }
        /// <summary>
        /// Returns true when an upload was started. On failure, isSend -1 is persisted, and the
        /// status is redrawn only while the label still exists.
        /// </summary>
        private bool RecoveryUpload(UploadFileBuild upload, MessageObject msg)
        {
            bool result = false;
            if (upload != null)
            {//如果upload不存在，则为历史消息
                upload.UploadFile((success, url) =>
                {
                    if (this.messageObject == null)
                    {
                        return;
                    }
                    if (success && !string.IsNullOrEmpty(url))
                    {
                        msg.content = url;
                        msg.UpdateMessageContent();
                        ChatMessageManager.SendMessage(msg);
                    }
                    else
                    {
                        //取消或者失败
                        msg.isSend = -1;
                        msg.UpdateIsSend(msg.isSend);
                        if (this.messageObject != null && this.panel_voice != null)
                        {
                            SetDataReadSatate(msg.isSend, msg.isRead, msg.readPersons);
                        }
                    }
                }, null, true);
                result = true;
            }
            return result;
        }
        #endregion

        #region Download and Loding
        /// <summary>
        /// Safe to call repeatedly; the field is cleared after the first stop.
        /// </summary>
        internal void StopLoading()
        {
            if (loding != null)
            {
                loding.stop();
                loding = null;
            }
        }
        /// <summary>
        /// True when the shared player's current label is this bubble's label.
        /// </summary>
        internal bool isPlaying
        {
            get
            {
                return VoiceMessageUtils.Instance.IsCurrent(this.panel_voice);
            }
        }
        internal void StartLoding(Control parent_crl, string title = "")
        {
            if (this.loding == null)
            {
                this.loding = new LodingUtils();
                this.loding.Title = title;
                this.loding.size = new Size(22, 22);
                this.loding.parent = parent_crl;
                this.loding.BgColor = Color.Transparent;
                this.loding.start();
            }
        }
        /// <summary>
        /// Empty content returns before the flag or the spinner is set. The callback stops the
        /// spinner first in every case. An empty path is logged as a failure and clears the flag
        /// without playing; otherwise the downloaded file plays and the flag is cleared.
        /// </summary>
        public void DownloadVoice(string localpath, string content, bool play = true)
        {
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            isDownloading = true;
            this.StartLoding(this.panel_voice);
            HttpDownloader.DownloadFile(content, localpath, (path) =>
            {
                StopLoading();
                if (messageObject == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(path))
                {
                    isDownloading = false;
                    LogHelper.log.Error(content + "，音频下载失败。。");
                    LogUtils.Save("=====音频下载失败，content:" + content + "======\r\n");
                    return;
                }
                VoiceMessageUtils.Instance.PlayVoice(path, this.messageObject, this.panel_voice);
                isDownloading = false;
            });
        }
        public void BeginRecognition()
        {
            string audioName = FileUtils.GetFileName(messageObject.content);
            // Recognition reads a .wav file next to the cached audio (the clip itself when it is a
            // .wav). If it is missing, only a tip is shown.
            string wavPath = AppDirectory.AudioFolderPath + audioName + (audioName.EndsWith(".wav", StringComparison.OrdinalIgnoreCase) ? "" : ".wav");
            // Example: "abc.mp3" is looked for as "abc.mp3.wav", while "abc.WAV" is used as is.
            if (System.IO.File.Exists(wavPath))
            {
                SRecognition SRec = new SRecognition(wavPath);
                // With this setting, recognition runs asynchronously and VoiceRecognition receives
                // the result through RecognizeCompleted. Otherwise BaiduRecognition returns the
                // text directly.
                if (AppDataConst.EnabelBaiduAudio)
                {
                    SRec.BeginRec();
                    SRec.RecognizeCompleted += VoiceRecognition;
                }
                else
                {
                    VoiceRecognition(SRec.BaiduRecognition());
                }
                
            }
            else
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("file_does_not_exist", "文件不存在"), true);
            }
        }
        #endregion
        /// <summary>
        /// Same layout as the text bubble's translation panel, but the label itself is widened to
        /// the panel width. Example: an 80-pixel label and 150-pixel text give a 150-wide panel
        /// whose height is 25 + text height + 5.
        /// </summary>
        private Panel CreateTextControl(Size size, string content)
        {
            Color back_color = GetBackColor(isLeftBubble);
            int MyWidth = Math.Max(panel_voice.Width, size.Width);
            int OldHeight = panel_voice.Height;
            panel_voice.Width = MyWidth;
            //气泡线条
            Label line = new Label();
            line.BackColor = Color.FromArgb(180, 220, 220, 220);
            line.Location = new Point(2, OldHeight + 2);
            line.Size = new Size(MyWidth - 4, 1);
            //翻译文本
            RichTextBoxLinks.RichTextBoxEx textControl = BubbleUtils.CreateTextControl(back_color);
            textControl.SetReadMode();
            textControl.Size = size;
            textControl.Location = new Point(0, OldHeight + 4);
            textControl.Text = content;
            textControl.ContextMenuStrip = panel_voice.ContextMenuStrip;
            textControl.MouseDown += ItemMouseDown;
            textControl.MouseWheel += TxtTranslate_MouseWheel;
            Panel pnl_content = new System.Windows.Forms.Panel();
            pnl_content.Name = "translate_panel";
            pnl_content.Location = panel_voice.Location;
            this.panel_voice.Location = new Point();
            pnl_content.BackColor = back_color;
            pnl_content.Size = new Size(MyWidth, OldHeight + size.Height + 5);
            pnl_content.ContextMenuStrip = panel_voice.ContextMenuStrip;
            pnl_content.MouseDown += ItemMouseDown;
            pnl_content.MouseWheel += TxtTranslate_MouseWheel;
            pnl_content.Controls.Add(panel_voice);
            pnl_content.Controls.Add(line);
            pnl_content.Controls.Add(textControl);
            return pnl_content;
        }

        private void TxtTranslate_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheel(e);
        }

        /// <summary>
        /// An empty result only shows a tip and stores nothing. Otherwise the work is marshalled
        /// onto the control's UI thread through Invoke, because results can come from the
        /// asynchronous recognizer. There the text is persisted before the panel is built and
        /// swapped in.
        /// </summary>
        public void VoiceRecognition(string content)
        {
            if (UIUtils.IsNull(content))
            {
                Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("content_not_recognized", "未识别到内容"), true);
                return;
            }
            this.Invoke(new Action(() => 
            {
                messageObject.TranslateResult = content;
                messageObject.UpdateTranslateResult();
                Size size = Helper.MeasureUtils.MeasureString(content, Applicate.myFont, MaxWidth, null);
                var translatePanel = CreateTextControl(size, content);
                content_panel.Controls.Remove(panel_voice);
                content_panel.Controls.Add(translatePanel);
                translatePanel.BringToFront();
                ChangeContentSize(translatePanel.Width, translatePanel.Height, translatePanel);
            }));
        }

        /// <summary>
        /// 隐藏翻译
        /// </summary>
        public void HideRecognition()
        {
            var translatePanel = content_panel.Controls["translate_panel"];
            if (translatePanel != null)
            {
                messageObject.TranslateResult = "";
                messageObject.UpdateTranslateResult();
                translatePanel.Controls.Remove(panel_voice);
                panel_voice.Location = translatePanel.Location;
                panel_voice.Width = 60 + messageObject.timeLen * 2;
                content_panel.Controls.Remove(translatePanel);
                content_panel.Controls.Add(panel_voice);
                panel_voice.BringToFront();
                ChangeContentSize(panel_voice.Width, panel_voice.Height, panel_voice);
            }
        }
    }
}
