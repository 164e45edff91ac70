/*
 * Plays a message's video, once it is local, through a VlcPlayer that is created on the first load
 * and reused by later PlayVideo calls. PlayVideo resets the state and finds the local path; it
 * either loads the file at once or downloads it and loads it in the download callback. Loading
 * starts a 200 ms clock whose ShowPosition reads the player's time and length in milliseconds into
 * the position bar, the label and the play button's text. Moving the bar or the volume writes
 * straight back to the player. Full screen saves and restores the window bounds, and closing the
 * form stops and releases the player.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.Media
{
    /// <summary>
    /// The video window of a video message. The video plays through VlcPlayer (libVLC), drawn into
    /// the window's video panel; the bar under it has play/pause, the position (dragged to seek),
    /// the time and length, the volume, full screen (Esc leaves it) and 收藏. A video that is not
    /// here is downloaded first. Closing the window releases the player.
    /// </summary>
    public class FrmVideoPlayer : FrmBase
    {
        private readonly Panel video;
        private readonly TrackBar trackPosition;
        private readonly TrackBar trackVolume;
        private readonly ButtonEx btnPlay;
        private readonly ButtonEx btnFullScreen;
        private readonly ButtonEx btnCollect;
        private readonly Label lblInfo;
        /// <summary>
        /// Ticks only after Load starts it, so the bar stays idle while the video is downloading.
        /// </summary>
        private readonly Timer clock = new Timer { Interval = 200 };
        private VlcPlayer player;
        private MessageObject message;
        private string name;
        /// <summary>
        /// While true, TogglePlay does nothing.
        /// </summary>
        private bool downloading;
        /// <summary>
        /// Set only by a pause, so TogglePlay can tell a paused video from one that has stopped at
        /// its end.
        /// </summary>
        private bool paused;
        private bool fullScreen;
        /// <summary>
        /// The bounds saved on entering full screen and restored on leaving it.
        /// </summary>
        private Rectangle normalBounds;

        public FrmVideoPlayer()
        {
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.Black;
            Font = Applicate.myFont;
            ClientSize = new Size(640, 440);
            Text = LanguageXmlUtils.GetValue("video", "视频");
            video = new Panel { Dock = DockStyle.Fill, BackColor = Color.Black };
            var bar = new Panel { Size = new Size(640, 72), Dock = DockStyle.Bottom, BackColor = Color.White };
            // Values are in milliseconds. The maximum stays 1 until ShowPosition sets it from the
            // length. A drag to 65000 seeks to 65.0 seconds.
            trackPosition = new TrackBar { AutoSize = false, Dock = DockStyle.Top, Height = 30, TickStyle = TickStyle.None, Maximum = 1, SmallChange = 1000, LargeChange = 1000 };
            trackPosition.Scroll += (s, e) => player?.SetPlayTime(trackPosition.Value / 1000d);
            btnPlay = Button(LanguageXmlUtils.GetValue("play", "播放"), 10, 64);
            btnPlay.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            btnPlay.Click += (s, e) => TogglePlay();
            lblInfo = new Label
            {
                AutoSize = false,
                Bounds = new Rectangle(84, 34, 300, 32),
                Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(51, 51, 51),
                AutoEllipsis = true
            };
            // Range 0–100, passed to SetVolume unchanged.
            trackVolume = new TrackBar { AutoSize = false, Bounds = new Rectangle(390, 36, 100, 28), Anchor = AnchorStyles.Right | AnchorStyles.Top, TickStyle = TickStyle.None, Maximum = 100, Value = 100 };
            trackVolume.Scroll += (s, e) => player?.SetVolume(trackVolume.Value);
            btnFullScreen = Button(LanguageXmlUtils.GetValue("full_screen", "全屏"), 496, 70);
            btnFullScreen.Click += (s, e) => SetFullScreen(!fullScreen);
            btnCollect = Button(LanguageXmlUtils.GetValue("collect", "收藏"), 572, 60);
            btnCollect.Click += (s, e) => CollectUtils.CollectMessage(message);
            bar.Controls.AddRange(new Control[] { trackPosition, btnPlay, lblInfo, trackVolume, btnFullScreen, btnCollect });
            Controls.Add(video);
            Controls.Add(bar);
            clock.Tick += (s, e) => ShowPosition();
        }

        /// <summary>
        /// Every bar button sits at y 36 and is 28 high, anchored to the right. The play button is
        /// re-anchored to the left after it is made.
        /// </summary>
        private static ButtonEx Button(string text, int x, int width)
        {
            return new ButtonEx
            {
                Text = text,
                Bounds = new Rectangle(x, 36, width, 28),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
        }

        /// <summary>
        /// Plays the video of msg. collect offers to keep it in the user's collection (the chat's
        /// video bubble passes true, a card's video false).
        /// </summary>
        public void PlayVideo(MessageObject msg, bool collect)
        {
            message = msg;
            downloading = false;
            paused = false;
            // A reused window stops the previous video first.
            player?.Stop();
            // Shown only when collecting is asked for and the message has an id.
            btnCollect.Visible = collect && !UIUtils.IsNull(msg.messageId);
            // The name comes from the local file if it exists, else from the URL.
            name = FileUtils.GetFileName(File.Exists(msg.fileName) ? msg.fileName : msg.content);
            // Shows the message's own length until the player reports one, and a negative timeLen
            // counts as 0. For example, 90 becomes 90000 ms, shown as "00:00 / 01:30".
            ShowTime(0, Math.Max(0, msg.timeLen) * 1000L);
            string path = LocalPath(msg);
            // With neither a local file nor a URL, nothing loads and only the label is shown.
            if (path == null)
            {
                return;
            }
            if (File.Exists(path))
            {
                Load(path);
                return;
            }
            downloading = true;
            ShowTip(LanguageXmlUtils.GetValue("downloading", "正在下载..."), true);
            HttpDownloader.DownloadFile(msg.content, path, down =>
            {
                // A late callback for a closed window, or for a video that has since been
                // replaced, is ignored.
                if (IsDisposed || message != msg)
                {
                    return;
                }
                downloading = false;
                // A null path means the download failed.
                if (down == null)
                {
                    ShowTip(LanguageXmlUtils.GetValue("download_failed", "下载失败"), true);
                    return;
                }
                Load(down);
            });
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
            // Without a URL there is no path, and the caller shows nothing.
            return UIUtils.IsNull(msg.content) ? null : AppDirectory.VideoFolderPath + FileUtils.GetFileName(msg.content);
        }

        private void Load(string path)
        {
            // Created once; the volume slider then takes the player's volume, clamped to 0–100.
            if (player == null)
            {
                player = new VlcPlayer(Mediax.VlcPluginPath);
                trackVolume.Value = Math.Max(0, Math.Min(100, player.GetVolume()));
            }
            // Set on each load so the picture draws into the video panel.
            player.SetRenderWindow(video.Handle.ToInt32());
            player.LoadFile(path);
            clock.Start();
        }

        private void TogglePlay()
        {
            if (player == null || downloading)
            {
                return;
            }
            if (player.IsPlaying)
            {
                player.Pause();
                paused = true;
                return;
            }
            // Not playing and not paused means it has played to its end (or stopped), so it is
            // stopped and played again from the start.
            if (!paused)
            {
                // played to the end: again from the start
                player.Stop();
            }
            player.Play();
            paused = false;
        }

        private void ShowPosition()
        {
            if (player == null)
            {
                return;
            }
            // Takes the larger of the two reported lengths. If the total is 0 while Duration is
            // 12.5 s, the length is 12500 ms.
            long length = Math.Max(player.GetPlayTotalTimeMillis(), (long)(player.Duration * 1000));
            // Clamped to 0..length, and Maximum is set first (at least 1), so Value never exceeds
            // Maximum.
            long time = Math.Max(0, Math.Min(length, player.GetPlayTimeMillis()));
            trackPosition.Maximum = (int)Math.Max(1, length);
            trackPosition.Value = (int)time;
            ShowTime(time, length);
            btnPlay.Text = player.IsPlaying ? LanguageXmlUtils.GetValue("pause", "暂停") : LanguageXmlUtils.GetValue("play", "播放");
        }

        private void ShowTime(long time, long length)
        {
            // Whole seconds by integer division, and minutes do not wrap into hours: 3725000 ms
            // shows as "62:05".
            long seconds = time / 1000, total = length / 1000;
            lblInfo.Text = string.Format("{0}   {1:00}:{2:00} / {3:00}:{4:00}", name, seconds / 60, seconds % 60, total / 60, total % 60);
        }

        /// <summary>
        /// The window fills its screen (and the player is told so), or goes back to its size.
        /// </summary>
        private void SetFullScreen(bool on)
        {
            if (on)
            {
                normalBounds = Bounds;
                FormBorderStyle = FormBorderStyle.None;
                Bounds = Screen.FromControl(this).Bounds;
            }
            else
            {
                // Leaving full screen restores a sizable border and the saved bounds.
                FormBorderStyle = FormBorderStyle.Sizable;
                Bounds = normalBounds;
            }
            fullScreen = on;
            btnFullScreen.Text = on ? LanguageXmlUtils.GetValue("exit_full_screen", "退出全屏") : LanguageXmlUtils.GetValue("full_screen", "全屏");
            player?.SetFullScreen(on);
        }

        protected override bool InterceptEsc()
        {
            // Esc while in full screen only leaves full screen and reports it as handled.
            // Otherwise, false leaves Esc to the base form.
            if (fullScreen)
            {
                SetFullScreen(false);
                return true;
            }
            return false;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The clock is disposed before the player is released, and the field is cleared, so no
            // later tick uses the released player.
            clock.Dispose();
            if (player != null)
            {
                player.Stop();
                player.Release();
                player = null;
            }
            base.OnFormClosed(e);
        }
    }
}
