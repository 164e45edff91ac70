using System;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Model;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// Plays one voice message at a time and animates its bubble's label (the sound waves) while it
    /// plays. A .wav clip is played through System.Media.SoundPlayer; the chat's other clip formats
    /// (amr, mp3) have no decoder here, so for them (and for a .wav the player can't open) only
    /// the animation runs, for the clip's length (timeLen). Clicking the playing clip stops it.
    /// </summary>
    public class VoiceMessageUtils
    {
        public static VoiceMessageUtils Instance { get; } = new VoiceMessageUtils();

        private readonly Timer animTimer = new Timer { Interval = 300 };
        private Label current;
        private bool currentLeft;
        private int frame;
        private DateTime endTime;
        private SoundPlayer player;
        // the six pictures of the animation, left and right, made once
        private readonly Image[] frames = new Image[6];

        private VoiceMessageUtils()
        {
            animTimer.Tick += (s, e) => NextFrame();
        }

        /// <summary>
        /// Plays the clip at path for msg, animating label; stops whatever played before. When
        /// label's clip is the one playing, it is only stopped.
        /// </summary>
        public void PlayVoice(string path, MessageObject msg, Label label)
        {
            bool again = IsCurrent(label);
            InitVoiceAnim();
            if (again || label == null || label.IsDisposed)
            {
                return;
            }
            current = label;
            // the left bubble draws its waves at its left (EQVoiceControl)
            currentLeft = label.ImageAlign == ContentAlignment.MiddleLeft;
            endTime = DateTime.Now.AddSeconds(Math.Max(1, msg.timeLen));
            if (string.Equals(Path.GetExtension(path), ".wav", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    player = new SoundPlayer(path);
                    player.Load();
                    player.Play();
                }
                catch (Exception e)
                {
                    LogUtils.Log("voice not played " + path + ": " + e.Message);
                    player?.Dispose();
                    player = null;
                }
            }
            frame = 0;
            NextFrame();
            animTimer.Start();
        }

        /// <summary>
        /// True while label's clip is the one playing.
        /// </summary>
        public bool IsCurrent(Label label)
        {
            return label != null && label == current;
        }

        /// <summary>
        /// Stops the playing clip and sets its label back to the still picture.
        /// </summary>
        public void InitVoiceAnim()
        {
            animTimer.Stop();
            if (player != null)
            {
                player.Stop();
                player.Dispose();
                player = null;
            }
            if (current != null && !current.IsDisposed)
            {
                current.Image = Frame(currentLeft, 3);
            }
            current = null;
        }

        private void NextFrame()
        {
            if (current == null || current.IsDisposed || DateTime.Now >= endTime)
            {
                InitVoiceAnim();
                return;
            }
            frame = frame % 3 + 1;
            current.Image = Frame(currentLeft, frame);
        }

        private Image Frame(bool left, int n)
        {
            int i = (left ? 0 : 3) + n - 1;
            return frames[i] ?? (frames[i] = ResArt.VoiceFrame(left, n));
        }
    }
}
