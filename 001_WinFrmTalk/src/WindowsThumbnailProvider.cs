using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace WinFrmTalk
{
    [Flags]
    public enum ThumbnailOptions
    {
        None = 0
    }

    /// <summary>
    /// The picture that stands for a file in the input box. The shell's thumbnail cache is not
    /// used (it exists only on Windows): a picture file gives itself scaled to fit, any other file
    /// a plain page icon labelled with its extension.
    /// </summary>
    public static class WindowsThumbnailProvider
    {
        public static Bitmap GetThumbnail(string fileName, int width, int height, ThumbnailOptions options)
        {
            Bitmap thumb = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(thumb))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.Clear(Color.Transparent);
                if (!DrawPicture(g, fileName, width, height))
                {
                    DrawPage(g, Path.GetExtension(fileName ?? ""), width, height);
                }
            }
            return thumb;
        }

        private static bool DrawPicture(Graphics g, string fileName, int width, int height)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return false;
            }
            try
            {
                using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
                using (Image image = Image.FromStream(stream))
                {
                    float scale = Math.Min((float)width / image.Width, (float)height / image.Height);
                    float w = image.Width * scale, h = image.Height * scale;
                    g.DrawImage(image, (width - w) / 2, (height - h) / 2, w, h);
                    return true;
                }
            }
            catch (Exception)
            {
                // not a picture GDI+ can read
                return false;
            }
        }

        // A white sheet with a folded corner, and the extension written across it.
        private static void DrawPage(Graphics g, string extension, int width, int height)
        {
            float w = width * 0.75f, h = height - 2, x = (width - w) / 2, y = 1, fold = w / 3;
            var page = new PointF[]
            {
                new PointF(x, y), new PointF(x + w - fold, y), new PointF(x + w, y + fold),
                new PointF(x + w, y + h), new PointF(x, y + h)
            };
            using (var border = new Pen(Color.FromArgb(160, 160, 160)))
            {
                g.FillPolygon(Brushes.White, page);
                g.DrawPolygon(border, page);
                g.DrawLines(border, new[] { new PointF(x + w - fold, y), new PointF(x + w - fold, y + fold), new PointF(x + w, y + fold) });
            }
            string text = extension.TrimStart('.').ToUpperInvariant();
            if (text.Length == 0)
            {
                return;
            }
            if (text.Length > 4)
            {
                text = text.Substring(0, 4);
            }
            using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, w / 4.5f), FontStyle.Bold, GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var brush = new SolidBrush(Color.FromArgb(51, 112, 255)))
            {
                g.DrawString(text, font, brush, new RectangleF(x, y + fold, w, h - fold), format);
            }
        }
    }
}
