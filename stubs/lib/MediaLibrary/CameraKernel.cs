// Stand-in for MediaLibrary's camera capture (no camera here): a listed camera "plays" blank frames into the PictureBox and a photo is a blank JPEG.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace MediaLibrary
{
    public class CameraKernel
    {
        private PictureBox view;
        private Bitmap frame;

        public bool Playing { get; private set; }

        /// <summary>
        /// Starts the preview of the named camera in box; an unlisted name shows nothing.
        /// </summary>
        public void Play(string deviceName, PictureBox box)
        {
            Stop();
            if (MediaHelper.FindCamera(deviceName) == null)
            {
                return;
            }
            Bitmap old = frame;
            view = box;
            frame = new Bitmap(MediaHelper.FrameSize.FrameWidth, MediaHelper.FrameSize.FrameHeight);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.Clear(Color.Black);
            }
            box.Image = frame;
            old?.Dispose();
            Playing = true;
        }

        public void Stop()
        {
            Stop(false);
        }

        /// <summary>
        /// Stops the preview; clear also takes the last frame off the PictureBox.
        /// </summary>
        public void Stop(bool clear)
        {
            Playing = false;
            if (clear && view != null && !view.IsDisposed && view.Image == frame)
            {
                view.Image = null;
            }
        }

        /// <summary>
        /// Saves the current frame to path as a JPEG.
        /// </summary>
        public void TakePhoto(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            Bitmap shot = frame ?? new Bitmap(MediaHelper.FrameSize.FrameWidth, MediaHelper.FrameSize.FrameHeight);
            shot.Save(path, ImageFormat.Jpeg);
        }
    }
}
