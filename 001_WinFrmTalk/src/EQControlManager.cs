using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Shared helpers of the chat bubbles and list rows: text fitting, picture clipping and
    /// scaling, the RTF pictures of the input box and where a message's file lies on disk.
    /// </summary>
    public static class EQControlManager
    {
        private const string Ellipsis = "...";

        /// <summary>
        /// The text shortened with "..." so that it fits width pixels in font.
        /// </summary>
        public static string StrAddEllipsis(string text, Font font, int width)
        {
            if (string.IsNullOrEmpty(text) || TextWidth(text, font) <= width)
            {
                return text ?? "";
            }
            int low = 0, high = text.Length - 1;
            while (low < high)
            {
                int mid = (low + high + 1) / 2;
                if (TextWidth(text.Substring(0, mid) + Ellipsis, font) <= width)
                {
                    low = mid;
                }
                else
                {
                    high = mid - 1;
                }
            }
            return text.Substring(0, low) + Ellipsis;
        }

        private static int TextWidth(string text, Font font)
        {
            return TextRenderer.MeasureText(text, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.SingleLine).Width;
        }

        /// <summary>
        /// "[text]".
        /// </summary>
        public static string AddBrackets(string text)
        {
            return "[" + text + "]";
        }

        /// <summary>
        /// A copy of the picture for a width x height box. fill: the picture covers the whole box and
        /// its centre is kept (the overflow is cut off); otherwise it is scaled down to fit inside
        /// the box, keeping its proportions.
        /// </summary>
        public static Bitmap ClipImage(Image image, int width, int height, bool fill = false)
        {
            if (BitmapUtils.IsNull(image) || width <= 0 || height <= 0)
            {
                return null;
            }
            RectangleF source = new RectangleF(0, 0, image.Width, image.Height);
            int w = width, h = height;
            if (fill)
            {
                // the largest centred part of the picture with the box's proportions
                float scale = Math.Min((float)image.Width / width, (float)image.Height / height);
                source = new RectangleF((image.Width - width * scale) / 2, (image.Height - height * scale) / 2, width * scale, height * scale);
            }
            else
            {
                w = image.Width;
                h = image.Height;
                ModifyWidthAndHeight(ref w, ref h, width, height);
            }
            Bitmap bitmap = new Bitmap(Math.Max(1, w), Math.Max(1, h));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawImage(image, new RectangleF(0, 0, bitmap.Width, bitmap.Height), source, GraphicsUnit.Pixel);
            }
            return bitmap;
        }

        /// <summary>
        /// Scales width and height down, keeping their proportions, until both fit the maxima.
        /// </summary>
        public static void ModifyWidthAndHeight(ref int width, ref int height, int maxWidth, int maxHeight)
        {
            if (width <= 0 || height <= 0 || (width <= maxWidth && height <= maxHeight))
            {
                return;
            }
            double scale = Math.Min((double)maxWidth / width, (double)maxHeight / height);
            width = Math.Max(1, (int)Math.Round(width * scale));
            height = Math.Max(1, (int)Math.Round(height * scale));
        }

        /// <summary>
        /// Measures a text message for a list row of maxWidth and stores the size in BubbleWidth
        /// and BubbleHeight (saved to the database too when isSave). Returns the height.
        /// </summary>
        public static int CalculateWidthAndHeight_Text(MessageObject msg, bool isSave, int maxWidth)
        {
            if (msg.BubbleHeight == 0 || msg.BubbleWidth == 0)
            {
                Size size = MeasureUtils.MeasureString(msg.content, Applicate.myFont, maxWidth);
                msg.BubbleWidth = size.Width;
                msg.BubbleHeight = size.Height;
                if (isSave)
                {
                    msg.UpdateData();
                }
            }
            return msg.BubbleHeight;
        }

        /// <summary>
        /// The preview of a quoted message: a label for media, the text otherwise.
        /// </summary>
        public static string ChangeContentByType(MessageObject msg)
        {
            return CalculateUtils.ChangeContentByType(msg);
        }

        /// <summary>
        /// A path for a rounded rectangle from (0, 0) to (width, height).
        /// </summary>
        public static GraphicsPath CreateRoundRectanglePath(int radius, int width, int height)
        {
            return Controls.RoundPanel.CreatePath(new Rectangle(0, 0, width, height), radius);
        }

        /// <summary>
        /// Size of the box's text in its font, wrapped at the box's width.
        /// </summary>
        public static SizeF GetStrSizeFByTxtBox(TextBoxBase box)
        {
            using (Graphics g = box.CreateGraphics())
            {
                return g.MeasureString(box.Text, box.Font, Math.Max(1, box.ClientSize.Width));
            }
        }

        #region RTF pictures

        // Control words that name the data format of an RTF picture.
        private static readonly Regex PictureType = new Regex(@"\\(pngblip|jpegblip|emfblip|wmetafile\d*|dibitmap\d*)(?![a-z])");

        /// <summary>
        /// The first {\pict ...} group of the RTF, without line breaks.
        /// </summary>
        public static string subRtf(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
            {
                return "";
            }
            Match match = Regex.Match(rtf.Replace("\r\n", "").Replace("\n", ""), @"{\\pict[^}]+}");
            return match.Success ? match.Value : "";
        }

        /// <summary>
        /// Whether the RTF holds a picture in a format whose data can be read back.
        /// </summary>
        public static bool JudgeRtfHaveImg(string rtf)
        {
            string pict = subRtf(rtf);
            return pict.Length > 0 && PictureType.IsMatch(pict) && ReadPictureData(pict).Length > 0;
        }

        /// <summary>
        /// The picture of an RTF {\pict ...} group as a bitmap, or null when it cannot be read.
        /// </summary>
        public static Image RtfToImageSave(string rtf)
        {
            string pict = subRtf(rtf);
            Match type = PictureType.Match(pict);
            byte[] data = ReadPictureData(pict);
            if (!type.Success || data.Length == 0)
            {
                return null;
            }
            try
            {
                string kind = type.Groups[1].Value;
                if (kind.StartsWith("wmetafile"))
                {
                    data = AddPlaceableHeader(data, PictureValue(pict, "picw"), PictureValue(pict, "pich"));
                }
                else if (kind.StartsWith("dibitmap"))
                {
                    data = AddBitmapFileHeader(data);
                }
                using (var stream = new MemoryStream(data))
                using (Image image = Image.FromStream(stream))
                {
                    int width = image.Width, height = image.Height;
                    if (image is Metafile)
                    {
                        // a metafile is drawn at the size the RTF asks for (twips, 15 per pixel)
                        width = Math.Max(1, PictureValue(pict, "picwgoal") / 15);
                        height = Math.Max(1, PictureValue(pict, "pichgoal") / 15);
                    }
                    Bitmap bitmap = new Bitmap(width, height);
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        g.DrawImage(image, 0, 0, width, height);
                    }
                    return bitmap;
                }
            }
            catch (Exception e)
            {
                LogUtils.Log("RtfToImageSave: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// A whole RTF document showing the image (as PNG data).
        /// </summary>
        public static string ImageToRtf(Image image)
        {
            if (BitmapUtils.IsNull(image))
            {
                return "";
            }
            byte[] data;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                data = stream.ToArray();
            }
            float dpiX = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96;
            float dpiY = image.VerticalResolution > 0 ? image.VerticalResolution : 96;
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi{\pict\pngblip");
            rtf.Append(@"\picw").Append((int)Math.Round(image.Width / dpiX * 2540));
            rtf.Append(@"\pich").Append((int)Math.Round(image.Height / dpiY * 2540));
            rtf.Append(@"\picwgoal").Append(image.Width * 15);
            rtf.Append(@"\pichgoal").Append(image.Height * 15).Append(' ');
            foreach (byte b in data)
            {
                rtf.Append(b.ToString("x2"));
            }
            rtf.Append("}}");
            return rtf.ToString();
        }

        // The hex data after the picture's control words and inner groups.
        private static byte[] ReadPictureData(string pict)
        {
            string body = Regex.Replace(pict, @"{\\\*[^{}]*}", "");
            body = Regex.Replace(body, @"^{\\pict", "");
            body = Regex.Replace(body, @"^(\s*\\[a-zA-Z]+-?\d*)*\s?", "");
            body = Regex.Replace(body.TrimEnd('}'), @"\s", "");
            if (body.Length < 2 || !Regex.IsMatch(body, "^[0-9a-fA-F]+$"))
            {
                return new byte[0];
            }
            byte[] data = new byte[body.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(body.Substring(i * 2, 2), 16);
            }
            return data;
        }

        private static int PictureValue(string pict, string word)
        {
            Match match = Regex.Match(pict, @"\\" + word + @"(-?\d+)");
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        // Windows metafile data in RTF lacks the placeable header GDI+ needs to read it.
        private static byte[] AddPlaceableHeader(byte[] wmf, int widthHimetric, int heightHimetric)
        {
            var header = new MemoryStream();
            var writer = new BinaryWriter(header);
            ushort right = (ushort)Math.Max(1, widthHimetric), bottom = (ushort)Math.Max(1, heightHimetric);
            writer.Write(0x9AC6CDD7u);
            writer.Write((ushort)0);
            writer.Write((short)0);
            writer.Write((short)0);
            writer.Write(right);
            writer.Write(bottom);
            writer.Write((ushort)2540);
            writer.Write(0u);
            ushort sum = 0;
            byte[] head = header.ToArray();
            for (int i = 0; i < head.Length; i += 2)
            {
                sum ^= BitConverter.ToUInt16(head, i);
            }
            writer.Write(sum);
            writer.Write(wmf);
            return header.ToArray();
        }

        // A device-independent bitmap becomes a .bmp file by putting the file header before it.
        private static byte[] AddBitmapFileHeader(byte[] dib)
        {
            int headerSize = BitConverter.ToInt32(dib, 0);
            int bitCount = BitConverter.ToInt16(dib, 14);
            int colorsUsed = dib.Length >= 36 ? BitConverter.ToInt32(dib, 32) : 0;
            int palette = (colorsUsed > 0 ? colorsUsed : (bitCount <= 8 ? 1 << bitCount : 0)) * 4;
            var file = new MemoryStream();
            var writer = new BinaryWriter(file);
            writer.Write((byte)'B');
            writer.Write((byte)'M');
            writer.Write(14 + dib.Length);
            writer.Write(0);
            writer.Write(14 + headerSize + palette);
            writer.Write(dib);
            return file.ToArray();
        }

        #endregion

        /// <summary>
        /// Where the message's file is (or would be) on this machine: its own path when that exists,
        /// else the cache folder of its type. isExist tells whether the returned file exists.
        /// </summary>
        public static string GetFilePathByType(MessageObject msg, out bool isExist)
        {
            isExist = false;
            if (msg == null)
            {
                return "";
            }
            var paths = new List<string>();
            if (!UIUtils.IsNull(msg.fileName))
            {
                paths.Add(msg.fileName);
            }
            string remoteName = UIUtils.IsNull(msg.content) ? "" : FileUtils.GetFileName(msg.content);
            string localName = UIUtils.IsNull(msg.fileName) ? remoteName : FileUtils.GetFileName(msg.fileName);
            switch (msg.type)
            {
                case kWCMessageType.Image:
                    paths.Add(AppDirectory.ImageFolderPath + remoteName);
                    paths.Add(AppDirectory.ImageFolderPath + "t_" + msg.messageId + FileUtils.GetFileExtension(remoteName));
                    break;
                case kWCMessageType.Gif:
                    paths.Add(AppDirectory.GifFolderPath + msg.content);
                    paths.Add(AppDirectory.ImageFolderPath + remoteName);
                    break;
                case kWCMessageType.Video:
                    paths.Add(AppDirectory.VideoFolderPath + remoteName);
                    break;
                case kWCMessageType.Voice:
                    paths.Add(AppDirectory.AudioFolderPath + remoteName);
                    break;
                case kWCMessageType.File:
                    // downloads of file messages go to one of 16 sub-folders picked by message id
                    int folder = Math.Abs((msg.messageId ?? "").GetHashCode()) % 16;
                    paths.Add(Path.Combine(AppDirectory.FileFolderPath + folder, localName));
                    paths.Add(AppDirectory.FileFolderPath + localName);
                    break;
            }
            paths.RemoveAll(p => UIUtils.IsNull(p) || p.EndsWith("/") || p.EndsWith("\\"));
            foreach (string path in paths)
            {
                if (File.Exists(path))
                {
                    isExist = true;
                    return path;
                }
            }
            return paths.Count > 0 ? paths[0] : "";
        }
    }
}
