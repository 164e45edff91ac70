using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// Plays one voice clip (through VoiceMessageUtils, which animates the play label): the clip
    /// is the message's own file, else the audio cache, else it is downloaded there first. A click
    /// on the label plays the clip again, or stops it while it plays.
    /// </summary>
    public class UserVoiceplayer : UserControl
    {
        private readonly Label lab_play;
        private MessageObject message;
        private string path;

        public UserVoiceplayer()
        {
            Size = new Size(260, 50);
            BackColor = Color.White;
            lab_play = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(12, 0, 12, 0),
                ImageAlign = ContentAlignment.MiddleLeft,
                TextAlign = ContentAlignment.MiddleRight,
                Font = Applicate.myFont,
                ForeColor = Color.FromArgb(102, 102, 102),
                Cursor = Cursors.Hand
            };
            lab_play.Image = ResArt.VoiceFrame(true, 3);
            lab_play.Click += (s, e) => Play();
            Controls.Add(lab_play);
        }

        /// <summary>
        /// Shows msg's clip (content: its address, fileName: the local file, timeLen: seconds) and
        /// plays it.
        /// </summary>
        public void VidoShowList(MessageObject msg)
        {
            message = msg;
            lab_play.Text = (msg.timeLen > 0 ? msg.timeLen : 1) + "″";
            path = File.Exists(msg.fileName) ? msg.fileName : AppDirectory.AudioFolderPath + FileUtils.GetFileName(msg.content);
            if (File.Exists(path))
            {
                Play();
                return;
            }
            if (UIUtils.IsNull(msg.content))
            {
                return;
            }
            lab_play.Text = LanguageXmlUtils.GetValue("downloading", "下载中");
            HttpDownloader.DownloadFile(msg.content, path, result =>
            {
                if (IsDisposed)
                {
                    return;
                }
                lab_play.Text = (msg.timeLen > 0 ? msg.timeLen : 1) + "″";
                if (UIUtils.IsNull(result))
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("voice_download_failed", "语音下载失败"));
                    return;
                }
                path = result;
                Play();
            });
        }

        public void Stop()
        {
            if (VoiceMessageUtils.Instance.IsCurrent(lab_play))
            {
                VoiceMessageUtils.Instance.InitVoiceAnim();
            }
        }

        private void Play()
        {
            if (message != null && File.Exists(path))
            {
                VoiceMessageUtils.Instance.PlayVoice(path, message, lab_play);
            }
        }
    }
}
