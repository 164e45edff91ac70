using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace WinFrmTalk
{
    /// <summary>
    /// Downloads a chat picture into the local cache path its bubble chose, then calls back on the
    /// UI thread with that path (null on failure).
    /// </summary>
    public class ImageDownloader
    {
        // Longest side of a picture kept when compressing.
        private const int CompressSide = 1280;

        public static ImageDownloader Instance { get; } = new ImageDownloader();

        private ImageDownloader()
        {
        }

        /// <summary>
        /// isCompress: a picture (not a GIF) larger than 1280 pixels is stored scaled down to that.
        /// </summary>
        public void DownloadImage(string url, string path, Action<string> callback, bool isCompress = false)
        {
            HttpDownloader.DownloadFile(url, path, down =>
            {
                if (down != null && isCompress)
                {
                    Compress(down);
                }
                callback?.Invoke(down);
            });
        }

        private static void Compress(string path)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(path);
                Bitmap scaled;
                ImageFormat format;
                using (Image image = Image.FromStream(new MemoryStream(bytes)))
                {
                    format = image.RawFormat;
                    if (format.Equals(ImageFormat.Gif) || Math.Max(image.Width, image.Height) <= CompressSide)
                    {
                        return;
                    }
                    int w = image.Width, h = image.Height;
                    EQControlManager.ModifyWidthAndHeight(ref w, ref h, CompressSide, CompressSide);
                    scaled = new Bitmap(w, h);
                    using (Graphics g = Graphics.FromImage(scaled))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(image, 0, 0, w, h);
                    }
                }
                using (scaled)
                {
                    scaled.Save(path, format.Equals(ImageFormat.Png) ? ImageFormat.Png : ImageFormat.Jpeg);
                }
            }
            catch (Exception e)
            {
                // not a picture: it is kept as downloaded
                LogUtils.Log("compress " + path + ": " + e.Message);
            }
        }
    }
}
