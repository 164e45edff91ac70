using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Controls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.Media
{
    /// <summary>
    /// The video window of a video message. No video renderer can be had here, so the window shows
    /// the video's first-frame picture (the dark stand-in ThubImageLoader makes when no frame can
    /// be taken) with a play mark, its name and length; playing opens the file, downloaded first
    /// when it is not here, with the system's own player (Process.Start), where there is one.
    /// </summary>
    public class FrmVideoPlayer : FrmBase
    {
        private readonly ImageViewxVideo cover;
        private readonly Label lblInfo;
        private readonly ButtonEx btnCollect;
        private MessageObject message;
        private bool downloading;

        public FrmVideoPlayer()
        {
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(30, 30, 30);
            Font = Applicate.myFont;
            ClientSize = new Size(480, 400);
            Text = LanguageXmlUtils.GetValue("video", "视频");
            cover = new ImageViewxVideo { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = BackColor, Cursor = Cursors.Hand };
            cover.MouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    Play();
                }
            };
            var bar = new Panel { Bounds = new Rectangle(0, 356, 480, 44), Dock = DockStyle.Bottom, BackColor = Color.White };
            lblInfo = new Label { AutoSize = false, Bounds = new Rectangle(10, 0, 370, 44), TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.FromArgb(51, 51, 51), AutoEllipsis = true };
            btnCollect = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("collect", "收藏"),
                Bounds = new Rectangle(390, 7, 80, 30),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
            btnCollect.Click += (s, e) => CollectUtils.CollectMessage(message);
            lblInfo.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            bar.Controls.Add(lblInfo);
            bar.Controls.Add(btnCollect);
            Controls.Add(cover);
            Controls.Add(bar);
        }

        /// <summary>
        /// Shows the video of msg. collect offers to keep it in the user's collection (the chat's
        /// video bubble passes true, a card's video false).
        /// </summary>
        public void PlayVideo(MessageObject msg, bool collect)
        {
            message = msg;
            downloading = false;
            btnCollect.Visible = collect && !UIUtils.IsNull(msg.messageId);
            string name = FileUtils.GetFileName(File.Exists(msg.fileName) ? msg.fileName : msg.content);
            int seconds = Math.Max(0, msg.timeLen);
            lblInfo.Text = string.Format("{0}   {1:00}:{2:00}", name, seconds / 60, seconds % 60);
            Image old = cover.Image;
            cover.Image = null;
            old?.Dispose();
            ThubImageLoader.Instance.LoadImage(msg, cover);
        }

        /// <summary>
        /// Where the video of msg is here: the sender's own file, else the video folder with the
        /// name in its URL (where ThubImageLoader keeps it).
        /// </summary>
        internal static string LocalPath(MessageObject msg)
        {
            if (File.Exists(msg.fileName))
            {
                return msg.fileName;
            }
            return UIUtils.IsNull(msg.content) ? null : AppDirectory.VideoFolderPath + FileUtils.GetFileName(msg.content);
        }

        private void Play()
        {
            MessageObject msg = message;
            string path = msg == null ? null : LocalPath(msg);
            if (path == null || downloading)
            {
                return;
            }
            if (File.Exists(path))
            {
                OpenWithSystem(path);
                return;
            }
            downloading = true;
            ShowTip(LanguageXmlUtils.GetValue("downloading", "正在下载..."), true);
            HttpDownloader.DownloadFile(msg.content, path, down =>
            {
                if (IsDisposed || message != msg)
                {
                    return;
                }
                downloading = false;
                if (down == null)
                {
                    ShowTip(LanguageXmlUtils.GetValue("download_failed", "下载失败"), true);
                    return;
                }
                OpenWithSystem(down);
            });
        }

        private void OpenWithSystem(string path)
        {
            try
            {
                Process.Start(path);
            }
            catch (Exception e)
            {
                // no player for videos on this system
                LogUtils.Log("video not opened " + path + ": " + e.Message);
                ShowTip(LanguageXmlUtils.GetValue("no_video_player", "没有可以播放视频的程序，视频在：") + path, true);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Image old = cover.Image;
            cover.Image = null;
            old?.Dispose();
            base.OnFormClosed(e);
        }
    }
}
