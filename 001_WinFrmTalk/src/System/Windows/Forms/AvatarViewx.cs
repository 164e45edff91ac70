/*
 * A PictureBox that draws its image clipped to a circle with an optional role border, and falls
 * back to a generated avatar when an asynchronous load fails. LoadAsync records a group flag or a
 * role before loading. On a load error, group avatars get a stock image and others a red square
 * showing the start of AccessibleName. OnPaint crops the image to its centred square, draws it
 * into a circle on a bitmap twice the control width, scales that onto the control, and then draws
 * the border chosen by mRole.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public class AvatarViewx : PictureBox
    {
        /// <summary>
        /// isGroup and mRole are set by separate overloads, and neither overload resets the other.
        /// </summary>
        private bool isGroup;
        /// <summary>
        /// 1 and 2 select border images in DrawBorder, 99 draws a red ring, and any other value
        /// draws no border.
        /// </summary>
        private int mRole;

        public AvatarViewx()
        {
            LoadCompleted += new AsyncCompletedEventHandler(AvatarViewx_LoadCompleted);
            InitialImage = null;
            ErrorImage = null;
        }
        /// <summary>
        /// 群聊 加载失败显示默认头像
        /// </summary>
        /// <param name="url"></param>
        /// <param name="isGroup"></param>
        internal void LoadAsync(string url, bool isGroup)
        {
            this.isGroup = isGroup;
            LoadUrl(url);
        }

        internal void LoadAsync(string url, int role)
        {
            this.mRole = role;
            LoadUrl(url);
        }

        // A load asked for while one is still running is ignored, as .NET's picture box does;
        // Mono's throws instead.
        private void LoadUrl(string url)
        {
            try
            {
                base.LoadAsync(url);
            }
            catch (NotSupportedException)
            {
            }
        }
        /// <summary>
        /// true sets role 99 and false sets 0, replacing any role given to LoadAsync; Refresh
        /// repaints at once.
        /// </summary>
        internal void SetRedBorder(bool broder)
        {
            this.mRole = broder ? 99 : 0;
            Refresh();
        }
        /// <summary>
        /// 加载失败 显示默认头像
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AvatarViewx_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Only failures are handled. A failed non-group load without AccessibleName leaves
            // Image unchanged.
            if (e.Error != null)
            {
                if (isGroup)
                {
                    this.Image = WinFrmTalk.Properties.Resources.avatar_group;
                }
                else
                {
                    //显示默认头像
                    if (!string.IsNullOrEmpty(this.AccessibleName))
                    {
                        DrawText(this.AccessibleName);
                    }
                }
            }
        }


        /// <summary>
        /// 根据文本生成头像
        /// </summary>
        /// <param name="text"></param>
        public void DrawText(string text)
        {
            // The generated image is twice the control width; OnPaint scales it down to the
            // control size.
            this.Image = CreateRoundText(text, this.Width * 2);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Without an image, nothing is painted, not even the border, and the base PictureBox
            // painting is not called.
            if (this.Image != null)
            {
                Graphics g = pe.Graphics;

                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;

                DrawEllipse(g, this.Image, this.Width * 2);

                DrawBorder(g);
            }
        }

        private void DrawBorder(Graphics graphics)
        {
            if (this.mRole == 1)
            {
                Bitmap bitmap1 = WinFrmTalk.Properties.Resources.ic_roommem_border1;
                Rectangle rec = new Rectangle(0, 0, this.Width, this.Height);
                Rectangle rec_src = new Rectangle(0, 0, bitmap1.Width, bitmap1.Height);
                graphics.DrawImage(bitmap1, rec, rec_src, GraphicsUnit.Pixel);
            }
            else if (this.mRole == 2)
            {
                Bitmap bitmap1 = WinFrmTalk.Properties.Resources.ic_roommem_border2;
                Rectangle rec = new Rectangle(0, 0, this.Width, this.Height);
                Rectangle rec_src = new Rectangle(0, 0, bitmap1.Width, bitmap1.Height);
                graphics.DrawImage(bitmap1, rec, rec_src, GraphicsUnit.Pixel);
            }
            else if (this.mRole == 99)
            {
                using (Pen pen = new Pen(Color.FromArgb(253, 55, 92)))
                {
                    pen.Width = 3;
                    // 3-pixel ring inset by 2 pixels on each side.
                    graphics.DrawEllipse(pen, 2, 2, this.Width - 4, this.Height - 4);
                }
            }
        }

        /// <summary>
        /// Renders the image into a new_size square clipped to a circle of new_size - 2, then
        /// scales it onto the control. Example: a 40-pixel control gives an 80-pixel bitmap and a
        /// 78-pixel circle.
        /// </summary>
        private void DrawEllipse(Graphics g, Image image, int new_size)
        {
            if (!BitmapUtils.IsNull(image))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;
                //生成圆方包
                Bitmap bitmap = new Bitmap(new_size, new_size);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    System.Drawing.Drawing2D.GraphicsPath pth = new System.Drawing.Drawing2D.GraphicsPath();
                    pth.AddEllipse(0, 0, new_size - 2, new_size - 2);

                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.SetClip(pth);
                    Rectangle rec_src = CropCenterSrcRect(image, new_size - 2);

                    Rectangle rec = new Rectangle(0, 0, new_size - 2, new_size - 2);

                    graphics.DrawImage(image, rec, rec_src, GraphicsUnit.Pixel);
                    graphics.Dispose();
                }

                Rectangle rec1 = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                Rectangle rec2 = new Rectangle(0, 0, this.Width, this.Height);
                g.DrawImage(bitmap, rec2, rec1, GraphicsUnit.Pixel);
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Largest centred square of the source; new_size has no effect on the result. Example:
        /// 300x200 gives (50,0,200,200) and 200x300 gives (0,50,200,200).
        /// </summary>
        private Rectangle CropCenterSrcRect(Image image, float new_size)
        {
            float w = image.Width;
            float h = image.Height;
            if (w == h)
            {
                return new Rectangle(0, 0, image.Width, image.Height);
            }
            else if (w > h)
            {
                //按高度来截取
                return new Rectangle((image.Width - image.Height) / 2, 0, image.Height, image.Height);
            }
            else
            {
                //按宽度来截取
                int y = (image.Height - image.Width) / 2;
                return new Rectangle(0, y, image.Width, image.Width);
            }

        }
        /// <summary>
        /// 生成文字头像
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private Bitmap CreateRoundText(string text, int new_size)
        {
            // The text is cut by GB2312 byte count, and the font size is a quarter of new_size,
            // e.g. 20 for an 80-pixel bitmap.
            text = LimitTextLength(text, 4);
            Bitmap bitmap = new Bitmap(new_size, new_size);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.CompositingQuality = CompositingQuality.HighQuality;

                using (Brush brush = new SolidBrush(Color.FromArgb(233, 65, 82)))
                {
                    graphics.FillRectangle(brush, 0, 0, new_size, new_size);
                }
                using (Brush textBrush = new SolidBrush(Color.White))
                {
                    var stringFormat = new StringFormat();
                    stringFormat.LineAlignment = StringAlignment.Center;    //垂直居中
                    stringFormat.Alignment = StringAlignment.Center;    //水平居中
                    Rectangle rec = new Rectangle(0, 1, new_size, new_size);
                    graphics.DrawString(text, new Font("微软雅黑", new_size / 4), textBrush, rec, stringFormat);
                }
                graphics.Dispose();
            }

            return bitmap;
        }

        /// <summary>
        /// 截取文本长度
        /// 处理的很渣，尽量减少英文的情况
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string LimitTextLength(string text, int limit)
        {
            // Returns the shortest prefix whose GB2312 byte count reaches limit, or the whole text
            // if none does. With limit 4, "张三李四" gives "张三" (2 bytes per character), "abcdef"
            // gives "abcd", "a张三" gives all three characters (5 bytes), and "ab" stays "ab"; empty
            // text gives "".
            var temp = text;
            var unicodeEncoding = Encoding.GetEncoding("GB2312");
            int getNumber = 1;
            string tempGetString = string.Empty;
            while (getNumber <= temp.Length)
            {
                tempGetString = temp.Substring(0, getNumber);//每次增加一个字符
                if (unicodeEncoding.GetByteCount(tempGetString) >= limit) //达到限制字节数就停止
                    break;
                getNumber++;
            }

            return tempGetString;
        }
    }
}
