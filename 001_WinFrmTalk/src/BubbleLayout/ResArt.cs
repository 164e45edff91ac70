using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// The loose art of the media bubbles under the program's "Res" folder (stickers, dice,
    /// rock-paper-scissors, poke, voice frames). The first commit does not hold this art: a file
    /// that is not there gives a blank placeholder of the size asked for.
    /// </summary>
    internal static class ResArt
    {
        /// <summary>
        /// The path of Res\folder\name beside the program, built with this system's separator.
        /// </summary>
        internal static string Path(string folder, string name)
        {
            return System.IO.Path.Combine(AppDirectory.AppCurrentDirectory, "Res", folder, name);
        }

        /// <summary>
        /// The picture at path (a GIF keeps moving), or a blank light-grey placeholder.
        /// </summary>
        internal static Bitmap Load(string path, Size placeholder)
        {
            if (File.Exists(path))
            {
                return new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
            }
            var blank = new Bitmap(placeholder.Width, placeholder.Height);
            using (Graphics g = Graphics.FromImage(blank))
            {
                g.Clear(Color.FromArgb(238, 238, 238));
            }
            return blank;
        }

        /// <summary>
        /// Frame 1..3 of the voice animation (voice_paly_left_n / voice_paly_right_n, 22 x 22):
        /// the art when it is there, else a speaker drawn with n sound waves.
        /// </summary>
        internal static Image VoiceFrame(bool left, int frame)
        {
            string path = Path("VoiceBg", string.Format("voice_paly_{0}_{1}.png", left ? "left" : "right", frame));
            if (File.Exists(path))
            {
                using (Image art = Image.FromFile(path))
                {
                    return new Bitmap(art, 22, 22);
                }
            }
            var icon = new Bitmap(22, 22);
            using (Graphics g = Graphics.FromImage(icon))
            using (var pen = new Pen(Color.FromArgb(120, 120, 120), 2))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // drawn pointing right, then mirrored for the right-hand bubble (pointing left)
                if (!left)
                {
                    g.TranslateTransform(22, 0);
                    g.ScaleTransform(-1, 1);
                }
                g.FillEllipse(Brushes.Gray, 3, 9, 4, 4);
                for (int i = 1; i <= frame; i++)
                {
                    int r = 4 * i + 1;
                    g.DrawArc(pen, 5 - r, 11 - r, 2 * r, 2 * r, -45, 90);
                }
            }
            return icon;
        }
    }
}
