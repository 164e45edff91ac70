using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MediaLibrary.Kernel;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Shows the first frame of a video in a picture box. The frame is kept beside the other
    /// pictures as the video's name with ".jpg" (as Mediax names it); a remote video is downloaded
    /// into the video folder first. When no frame can be taken, a dark picture of the video's
    /// proportions stands for it. onSize gets the video's size (or the frame's) on the UI thread.
    /// </summary>
    public class ThubImageLoader
    {
        // Largest side of the stand-in picture.
        private const int StandInSide = 200;

        public static ThubImageLoader Instance { get; } = new ThubImageLoader();

        protected ThubImageLoader()
        {
        }

        /// <summary>
        /// The message's video: its own file when that is here, else its URL.
        /// </summary>
        public void LoadImage(MessageObject msg, PictureBox view, Action<Size> onSize = null)
        {
            LoadImage(File.Exists(msg.fileName) ? msg.fileName : msg.content, view, onSize);
        }

        public void LoadImage(string video, PictureBox view, Action<Size> onSize = null)
        {
            if (UIUtils.IsNull(video) || view == null)
            {
                return;
            }
            string name = FileUtils.GetFileName(video);
            string thumb = AppDirectory.ImageFolderPath + FileUtils.ReplaceSuffix(name, ".jpg");
            SynchronizationContext context = UiThread.Capture();
            if (File.Exists(thumb))
            {
                // shown after the caller has finished building its view, as a taken frame is
                Bitmap saved = ImageLoader.Decode(thumb);
                UiThread.Post(context, () => Show(view, saved, Size.Empty, onSize));
                return;
            }
            string local = File.Exists(video) ? video : AppDirectory.VideoFolderPath + name;
            Action<string> grab = path => ThreadPool.QueueUserWorkItem(_ =>
            {
                Size size = Size.Empty;
                bool taken = path != null && FrameKernel.GetVideoFrames(path, thumb, ref size) && File.Exists(thumb);
                Bitmap frame = taken ? ImageLoader.Decode(thumb) : null;
                UiThread.Post(context, () => Show(view, frame ?? StandIn(size, view), size, onSize));
            });
            if (File.Exists(local))
            {
                grab(local);
            }
            else
            {
                HttpDownloader.DownloadFile(video, local, grab);
            }
        }

        private static void Show(PictureBox view, Bitmap image, Size size, Action<Size> onSize)
        {
            if (view.IsDisposed)
            {
                return;
            }
            if (image != null)
            {
                view.Image = image;
                if (size.IsEmpty)
                {
                    size = image.Size;
                }
            }
            if (!size.IsEmpty)
            {
                onSize?.Invoke(size);
            }
        }

        // A dark picture with the video's proportions (the view's when they are unknown).
        private static Bitmap StandIn(Size size, PictureBox view)
        {
            int w = size.IsEmpty ? Math.Max(1, view.Width) : size.Width;
            int h = size.IsEmpty ? Math.Max(1, view.Height) : size.Height;
            EQControlManager.ModifyWidthAndHeight(ref w, ref h, StandInSide, StandInSide);
            Bitmap bitmap = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.FromArgb(40, 40, 40));
            }
            return bitmap;
        }
    }
}
