/*
 * Shows a message's image in a PictureBox at a given size. SetImageData stores the target size and
 * asks GetImageUrl for the remote URL, a local cache path and whether the image is a GIF. It then
 * uses the message's own file, the cached file or a download, in that order, and passes the file
 * to HanderImage. Still images are centre-cropped to the target aspect ratio through
 * CropCenterRect; GIFs are loaded whole and stretched. Any missing or failed image shows the
 * failure icon.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.BubbleControl
{
    public class ImageLayoutx : PictureBox 
    {
        /// <summary>
        /// The target size is kept in fields because HanderImage reads it later, including from the
        /// download callback.
        /// </summary>
        private int control_width;
        private int control_height;
        public void SetImageData(MessageObject messageObject, int width, int height)
        {
            control_width = width;
            control_height = height;
            var url = string.Empty;
            var path = string.Empty;
            var isGif = GetImageUrl(messageObject, ref url, ref path);
           


            // An empty URL means there is no content and no local file; isDownload -1 marks an
            // earlier failed download, so the failure icon is shown without trying again.
            if ("" == url || messageObject.isDownload == -1)
            {
                HanderImage(false,"", this);
                return;
            }
            // The message's own file takes priority over the cached copy at path.
            if (File.Exists(messageObject.fileName))
            {
                HanderImage(isGif,messageObject.fileName, this);
                return;
            }
            
            if (File.Exists(path))
            {
                HanderImage(isGif,path, this);
                return;
            }
           
            // On failure the message is marked -1 both in memory and through UpdateDownloadState,
            // so later SetImageData calls skip the download.
            ImageDownloader.Instance.DownloadImage(url, path, down =>
            {
                if (!string.IsNullOrEmpty(down) && File.Exists(down))
                {
                    HanderImage(isGif,down, this);
                }
                else
                {
                    messageObject.isDownload = -1;
                    messageObject.UpdateDownloadState(messageObject.messageId, -1);
                    HanderImage(isGif,"",  this);
                }
            }, isCompress:true);
            
        }
        private bool GetImageUrl(MessageObject msg, ref string url, ref string path)
        {
            // Empty or "error" content stops the lookup only when fileName does not exist either;
            // otherwise fileName is used in place of content.
            if (UIUtils.IsNull(msg.content) || "error" == msg.content )
            {
                if (!File.Exists(msg.fileName))
                {
                    url = "";
                    path = "";
                    return false;
                }
            }
            var content = UIUtils.IsNull(msg.content) ? msg.fileName : msg.content;
            var ext = FileUtils.GetFileExtension(content);
            if (string.Equals(".gif", ext, StringComparison.OrdinalIgnoreCase))
            {
                url = content;
                path = AppDirectory.ImageFolderPath + FileUtils.GetFileName(content);
                return true;
            }
            // Example: a non-GIF http URL for message "abc" with extension ".jpg" has "/o/"
            // swapped for "/t/" and is cached as ImageFolderPath + "t_abc.jpg".
            if (content.StartsWith("http"))
            {
                url = content.Replace("/o/", "/t/");
                path = string.Format("{0}t_{1}{2}", AppDirectory.ImageFolderPath, msg.messageId, ext);
                return false;
            }
            url =  content;
                path = AppDirectory.ImageFolderPath + FileUtils.GetFileName(content);
            return false;
            
            
        }

        void HanderImage(bool isgif,String image_path,PictureBox pic_image)
        {
            // The download callback may run after the control has been disposed, so drawing is
            // skipped in that case.
            if (pic_image == null ||pic_image.IsDisposed)
            {
                return;
            }

            if (image_path == "")
            {
                pic_image.Image = Properties.Resources.ic_image_fail;
            }
            else
            {

                if (isgif)
                {
               
                    pic_image.SizeMode = PictureBoxSizeMode.StretchImage;
                  // The file is opened with FileShare.ReadWrite so that another open handle does
                  // not block the read; Image.FromStream needs its stream to stay open while the
                  // image is in use.
                  var image =   Image.FromStream(new System.IO.FileStream(image_path, System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite));

                    pic_image.Image = image;
                }
                else
                {

                    var image = FileUtils.FileToBitmap(image_path);
            
                    // The canvas is exactly the target size, so the cropped source area fills it
                    // without distortion.
                    var canvas = new Bitmap(control_width, control_height);
                    using (var g = Graphics.FromImage(canvas))
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        var rect = CropCenterRect(image, control_width, control_height);
                        g.DrawImage(image, new RectangleF(0, 0, control_width, control_height), rect, GraphicsUnit.Pixel);
                        g.Dispose();
                    }
                    image.Dispose();
                    pic_image.Image = canvas;
         
                }

                
            }

        }

        /// <summary>
        /// Example: an 800x600 image with a 200x100 target gives h=400, so the rect is
        /// (0,100,800,400); a 100x200 target gives h=1600&gt;600, so w=300, h=600 and the rect is
        /// (250,0,300,600).
        /// </summary>
        RectangleF CropCenterRect(Image image,int width, int  height)
        {
            float s_w = image.Width, s_h = image.Height;
            float w = 0, h = 0;
            w = s_w;
            h = s_w / width * height;
            if (h > s_h)
            {
                w = s_h / h * w;
                h = s_h;
            }
            return new RectangleF((image.Width - w) / 2, (image.Height - h) / 2, w, h);
        }
        /// <summary>
        /// For still images this returns the cropped canvas, not the original file.
        /// </summary>
        internal Image GetDisplayImage()
        {
            return Image;
        }
    }
}
