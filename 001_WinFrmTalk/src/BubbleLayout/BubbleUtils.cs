/*
 * Creates the read-only rich text box that shows chat message text, draws the small state icons
 * shown beside bubbles, and works out bubble sizes for each kind of message. Each
 * CalculateWidthAndHeight_ method reads a MessageObject, writes BubbleWidth and BubbleHeight into
 * it, and returns the height the message row needs, which is often the bubble height plus a
 * 10-pixel margin. Several methods measure only while BubbleWidth or BubbleHeight is still zero,
 * so later calls reuse the stored numbers. Text is measured with MeasureUtils.MeasureString,
 * passing the emoji RTF from CheckTextExistEmojiRtf so that emoji tokens are measured as they will
 * be drawn. The image and video methods share the same fit-into-200-by-200 scaling with a 36-pixel
 * floor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using WinFrmTalk.Dictionarys;
using WinFrmTalk.Model;
using WinFrmTalk.Helper;
using Newtonsoft.Json;
using RichTextBoxLinks;

namespace WinFrmTalk.BubbleLayout
{
    public class BubbleUtils
    {
        /// <summary>
        /// Applicate.myFont (given in pixels) in points: Mono's rich text box draws a detected link
        /// at the font's size taken as points, so a font in pixels makes links larger than the text.
        /// </summary>
        internal static readonly Font TextFont = new Font(Applicate.myFont.FontFamily, Applicate.myFont.SizeInPoints, Applicate.myFont.Style);

        /// <summary>
        /// 创建一个文本控件
        /// </summary>
        /// <param name="backColor"></param>
        /// <returns></returns>
        public static RichTextBoxEx CreateTextControl(Color backColor)
        {
            RichTextBoxEx textContrl = new RichTextBoxEx();
            // Layout is suspended while the properties are set and resumed with false at the end,
            // so no layout pass runs until the control is placed.
            textContrl.SuspendLayout();
            textContrl.BackColor = backColor;
            textContrl.BorderStyle = BorderStyle.None;
            textContrl.Cursor = System.Windows.Forms.Cursors.IBeam;
            textContrl.DetectUrls = true;
            textContrl.Font = TextFont;
            textContrl.Multiline = true;
            textContrl.MinimumSize = new Size(0, 25);
            textContrl.ReadOnly = true;
            textContrl.SetReadMode();
            textContrl.ScrollBars = RichTextBoxScrollBars.None;
            textContrl.WordWrap = true;
            textContrl.ForeColor = Color.FromArgb(30, 30, 30);
            // Called before the box is returned, so the box already has its window when the caller
            // sets its text.
            WrapAtWidthWhenShown(textContrl);
            textContrl.ResumeLayout(false);
            return textContrl;
        }

        /// <summary>
        /// Mono's rich text box lays out text it is given before it has a window at its default
        /// width, and a resize wraps that layout again on other breaks (a link's line split twice).
        /// The box gets its window now, so that text set from here on is laid out at its own width
        /// as MeasureUtils measures it; a new window wraps the text it holds again at its width.
        /// </summary>
        internal static void WrapAtWidthWhenShown(RichTextBox box)
        {
            // The handler is attached before CreateControl, so it runs for the window created
            // below and again for any window the box is given later.
            box.HandleCreated += (sender, e) =>
            {
                // A one-pixel grow and shrink leaves the width unchanged but raises two resizes,
                // and these make the box wrap its text again at its own width.
                box.Width += 1;
                box.Width -= 1;
            };
            box.CreateControl();
        }

        /// <summary>
        /// 检查是否存在Emoji RTF
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string CheckTextExistEmojiRtf(string content, Color color)
        {
            // Matches a bracketed token such as "[smile]" or "[a-b]": optional word characters, an
            // optional hyphen, then at least one word character. When no token matches, the empty
            // string is returned and callers pass it on to MeasureString.
            var Check_existEmoji = Regex.Match(content, @"\[(\w*-?\w+)\]", RegexOptions.IgnoreCase);
            if (Check_existEmoji.Success)
            {
                // The whole content is converted, not just the matched token, and the given color
                // is applied to the RTF text.
                string emojiRtf = RtfEmojiDictionary.Instance.Text2EmojiRtf(content, color);
                return emojiRtf;
            }

            return "";
        }

        /// <summary>
        /// A state icon of a bubble (msg_state_load sending, msg_state_fail failed, msg_tip_point
        /// unread, msg_state_fire burn after reading) at the given size: the art in
        /// Res/bubble_image beside the program when it is there, else the icon drawn plainly.
        /// </summary>
        internal static Image StateImage(string name, Size size)
        {
            string path = Path.Combine(AppDirectory.AppCurrentDirectory, "Res", "bubble_image", name + ".png");
            if (File.Exists(path))
            {
                // The loaded file is disposed once it has been copied into a new Bitmap at the
                // requested size, so the PNG file is not held open by the returned image.
                using (Image art = Image.FromFile(path))
                {
                    return new Bitmap(art, size);
                }
            }
            // This is the fallback drawing, used only when the PNG is missing.
            var icon = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(icon))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The rectangle is inset by one pixel and shrunk by three, leaving room for
                // anti-aliased edges. For example, size 16×16 gives a circle at (1,1) that is
                // 13×13.
                var rect = new Rectangle(1, 1, size.Width - 3, size.Height - 3);
                if (name == "msg_state_load")
                {
                    using (var pen = new Pen(Color.FromArgb(160, 160, 160), 2))
                    {
                        // An arc from 0 to 270 degrees draws a grey three-quarter ring for the
                        // sending state, and the icon is returned without a fill.
                        g.DrawArc(pen, rect, 0, 270);
                    }
                    return icon;
                }
                // The burn-after-reading icon is orange; the failed and unread icons share the red
                // fill.
                Color fill = name == "msg_state_fire" ? Color.FromArgb(255, 128, 0) : Color.FromArgb(240, 65, 52);
                using (var brush = new SolidBrush(fill))
                {
                    g.FillEllipse(brush, rect);
                }
                // Only the failed icon gets a white "!", sized at 55% of the icon height in
                // pixels. The unread and burn icons stay plain filled circles.
                if (name == "msg_state_fail")
                {
                    using (var font = new Font("Arial", size.Height * 0.55f, FontStyle.Bold, GraphicsUnit.Pixel))
                    using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    {
                        g.DrawString("!", font, Brushes.White, rect, format);
                    }
                }
            }
            return icon;
        }

        #region 计算图片或文本的高度
        /// <summary>
        /// 计算消息文本高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_Text(MessageObject data)
        {
            // The text is measured only while either size is zero; after that the stored bubble
            // size is reused, and UpdateData is called once the new values are set.
            if (data.BubbleHeight == 0 || data.BubbleWidth == 0)
            {
                string content = data.content;
                string emojiText = CheckTextExistEmojiRtf(content, Color.White);
                // Text wraps at 260 pixels. The RTF from CheckTextExistEmojiRtf is passed in so
                // that emoji are measured as images, not as their bracket text.
                Size changeSize = MeasureUtils.MeasureString(content, Applicate.myFont, 260, emojiText);
                data.BubbleWidth = changeSize.Width;
                data.BubbleHeight = changeSize.Height;

                data.UpdateData();
            }

            // A translation is measured on every call and is not stored. Its height is added below
            // the bubble text.
            int translateHeight = 0;
            if (!UIUtils.IsNull(data.TranslateResult))
            {
                translateHeight = MeasureUtils.MeasureString(data.TranslateResult, Applicate.myFont, 260).Height;
            }

            // An incoming burn-after-reading message is shown collapsed until its read timer is
            // known.
            if (data.isReadDel == 1 && !data.isMySend2)
            {
                if (data.ReadDelTime == 0)
                {
                    // The timer is read from local data under "_ReadDelTime_" plus the message id,
                    // with 0 when nothing is stored. It is cached on the message, so later calls
                    // skip the lookup.
                    data.ReadDelTime = LocalDataUtils.GetIntData("_ReadDelTime_" + data.messageId, 0);
                }
                // Once the timer has started, the full text height is used; before that, the row
                // is a fixed 35 pixels.
                if (data.ReadDelTime > 0)
                    return data.BubbleHeight + 10 + translateHeight;
                return 35;
            }
            return data.BubbleHeight + 10 + translateHeight;
        }

        /// <summary>
        /// 计算图片消息高度
        /// 图片大小不超过(app聊天界面)总高度的1/4,图片最多显示8.5条消息
        /// </summary>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_Image(MessageObject data)
        {
            // A failed image or download gets a fixed 120×89 placeholder bubble.
            if ("error" == data.content || data.isDownload == -1)
            {
                data.BubbleWidth = 120;
                data.BubbleHeight = 89;
                return data.BubbleHeight;
            }

            // Burn-after-reading images take a fixed 120-pixel row, and the bubble size is left
            // unchanged.
            if (data.isReadDel == 1)
                return 120;
            // A missing dimension is replaced by 36×36, and this value is written back to the
            // message.
            if (data.location_x == 0 || data.location_y == 0)
            {
                data.location_x = 36;
                data.location_y = 36;
            }
            // Math.Max raises any dimension below 36 to 36 before scaling.
            int width = Convert.ToInt32(Math.Max(data.location_x, 36));
            int height = Convert.ToInt32(Math.Max(data.location_y, 36));
            int maxWidth = 200;
            int maxHeight = 200;
            // An image that already fits within 200×200 keeps its own size.
            if (width <= maxWidth && height <= maxHeight)
            {
                data.BubbleWidth = width;
                data.BubbleHeight = height;
                return height;
            }
            //假设height为max
            if (width > maxWidth && height <= maxHeight)
            {
                // A wide image is scaled to a width of 200. For example, 400×100 gives
                // 200/400×100, a height of 50. Convert.ToInt32 on a decimal rounds to the nearest
                // whole number, with ties going to even.
                height = Convert.ToInt32(((decimal)maxWidth / width) * height);
                width = maxWidth;
            }
            //假设width为max
            else if (width <= maxWidth && height > maxHeight)
            {
                // A tall image is scaled to a height of 200. For example, 100×400 gives a width of
                // 50.
                width = Convert.ToInt32(((decimal)maxHeight / height) * width);
                height = maxHeight;
            }
            //假设都为max,如果为width为max
            else if (width > maxWidth && height > maxHeight)
            {
                // When both sides are too large, the longer side is scaled to 200. For example,
                // 800×600 becomes 200×150, and 600×900 becomes 133×200.
                if (width >= height)
                {
                    height = Convert.ToInt32(((decimal)maxWidth / width) * height);
                    width = maxWidth;
                    if (height > maxHeight)
                    {
                        width = Convert.ToInt32(((decimal)maxHeight / height) * width);
                        height = maxHeight;
                    }
                }
                else
                {
                    width = Convert.ToInt32(((decimal)maxHeight / height) * width);
                    height = maxHeight;
                    if (width > maxWidth)
                    {
                        height = Convert.ToInt32(((decimal)maxWidth / width) * height);
                        width = maxWidth;
                    }
                }

            }
            // The 36-pixel floor is applied again after scaling, so a very thin image such as
            // 1000×50 (scaled to 200×10) becomes 200×36 and loses its aspect ratio.
            if (width < 36)
                width = 36;
            if (height < 36)
                height = 36;
            data.BubbleWidth = width;
            data.BubbleHeight = height;
            return data.BubbleHeight;
        }

        /// <summary>
        /// 计算提醒消息的高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_Remind(MessageObject data)
        {
            if (data.BubbleHeight == 0 || data.BubbleWidth == 0)
            {
                // Remind text uses the remind control's own font and wraps at 380 pixels. Ten
                // pixels of padding are added on each axis.
                Size changeSize = MeasureUtils.MeasureString(data.content, EQRemindControl.TextFont, 380, null, true);
                data.BubbleWidth = changeSize.Width + 10;
                data.BubbleHeight = changeSize.Height + 10;
                data.UpdateData();
            }
            return data.BubbleHeight;
        }


        /// <summary>
        ///计算撤回消息的高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_Withdraw(MessageObject data)
        {
            if (data.BubbleHeight == 0 || data.BubbleWidth == 0)
            {
                // This is measured like a remind message but padded by 2. The row adds 10 on every
                // call, and UpdateData is not called here.
                Size changeSize = MeasureUtils.MeasureString(data.content, EQRemindControl.TextFont, 380, null, true);
                data.BubbleWidth = changeSize.Width + 2;
                data.BubbleHeight = changeSize.Height + 2;
            }
            return data.BubbleHeight + 10;
        }

        /// <summary>
        /// 计算视频消息的
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_Video(MessageObject data)
        {
            if (data.isReadDel == 1)
                return 120;
            // The stored size is reused only when both sides are above 60, so a smaller stored
            // bubble, such as one at the 36 floor, is worked out again on each call.
            if (data.BubbleHeight > 60 && data.BubbleWidth > 60)
                return data.BubbleHeight;
            // location_x and location_y hold the video's pixel size when it is known.
            int width = Convert.ToInt32(data.location_x);
            int height = Convert.ToInt32(data.location_y);
            if (width == 0 || height == 0)
            {
                // When the size is unknown, the video file is probed. The path is taken from
                // content, or from fileName when content is empty.
                FFmpegUtils.VideoSize(UIUtils.IsNull(data.content) ? data.fileName : data.content, ref width, ref height);
                if (width == 0 || height == 0)
                {
                    // If probing gives no size, a 120×120 square is used.
                    width = 120;
                    height = 120;
                }
            }


            // This writes 36×36 back to the message only; the width and height used below are the
            // probed or fallback values.
            if (data.location_x == 0 || data.location_y == 0)
            {
                data.location_x = 36;
                data.location_y = 36;
            }
            int maxWidth = 200;
            int maxHeight = 200;
            // From here on, scaling follows the same rules and examples as the image method, but
            // each result is also passed to UpdateData.
            if (width <= maxWidth && height <= maxHeight)
            {
                data.BubbleWidth = width;
                data.BubbleHeight = height;
                data.UpdateData();
                return data.BubbleHeight;
            }
            //假设height为max
            if (width > maxWidth && height <= maxHeight)
            {
                height = Convert.ToInt32(((decimal)maxWidth / width) * height);
                width = maxWidth;
            }
            //假设width为max
            else if (width <= maxWidth && height > maxHeight)
            {
                width = Convert.ToInt32(((decimal)maxHeight / height) * width);
                height = maxHeight;
            }
            //假设都为max,如果为width为max
            else if (width > maxWidth && height > maxHeight)
            {
                if (width >= height)
                {
                    height = Convert.ToInt32(((decimal)maxWidth / width) * height);
                    width = maxWidth;
                    if (height > maxHeight)
                    {
                        // This is the same rule as the image method: a height still over 200 is
                        // scaled down to 200.
                        width = Convert.ToInt32((decimal)maxHeight / height * width);
                        height = maxHeight;
                    }
                }
                else
                {
                    width = Convert.ToInt32(((decimal)maxHeight / height) * width);
                    height = maxHeight;
                    if (width > maxWidth)
                    {
                        height = Convert.ToInt32(((decimal)maxWidth / width) * height);
                        width = maxWidth;
                    }
                }

            }
            // The 36-pixel floor is applied after scaling, as for images.
            if (width < 36)
                width = 36;
            if (height < 36)
                height = 36;
            data.BubbleWidth = width;
            data.BubbleHeight = height;
            data.UpdateData();
            return data.BubbleHeight;
        }

        /// <summary>
        ///回复消息计算回复消息高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_Reply(MessageObject data)
        {
            // The reply's own text is measured on every call; nothing is read from the stored
            // bubble size.
            string content = data.content;
            string emojiText = CheckTextExistEmojiRtf(content, Color.White);
            Size changeSize = MeasureUtils.MeasureString(content, Applicate.myFont, 260, emojiText);

            // objectId holds the quoted message as JSON. It is decrypted first when it is marked
            // as encrypted, so that the preview shows readable text.
            MessageObject _data = JsonConvert.DeserializeObject<MessageObject>(data.objectId);
            if (_data.isEncrypt == 1)//解密
                SkSSLUtils.DecryptMessage_3DES(_data);

            // The quoted line reads "name: preview", using the preview text that EQReplyControl
            // builds for that message type.
            Size nameSize = MeasureUtils.MeasureString($"{_data.fromUserName}: {EQReplyControl.ChangeContentByType(_data)}", Applicate.myFont, 260);
            // The bubble takes the wider of the quote and the reply, and stacks them with a
            // 5-pixel gap. For example, a 120×20 quote and a 200×40 reply give 200×65, and a
            // returned row of 75.
            data.BubbleWidth = nameSize.Width > changeSize.Width ? nameSize.Width : changeSize.Width;
            data.BubbleHeight = nameSize.Height + changeSize.Height + 5;
            if (data.isReadDel == 1 && !data.isMySend2)
            {
                if (data.ReadDelTime == 0)
                {
                    data.ReadDelTime = LocalDataUtils.GetIntData("_ReadDelTime_" + data.messageId, 0);
                }
                if (data.ReadDelTime > 0)
                    return data.BubbleHeight + 10;
                // An unread incoming burn-after-reading reply shows only its own text height plus
                // 30.
                return changeSize.Height + 10 + 20;
            }
            return data.BubbleHeight + 10;
        }

        /// <summary>
        /// 计算共享普通消息高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_ShareNormal(MessageObject data)
        {
            if (data.BubbleHeight == 0 || data.BubbleWidth == 0)
            {
                // content holds the shared item as JSON. Its height comes from EQShareNormal, and
                // the width is fixed at 245.
                var share = JsonConvert.DeserializeObject<ShareNormal>(data.content);
                data.BubbleHeight = EQShareNormal.MeasureHeight(share);
                data.BubbleWidth = 245;
                data.UpdateData();
            }
            return data.BubbleHeight + 10;
        }

        /// <summary>
        /// 计算共享消息高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_ImageText(MessageObject data)
        {
            if (data.BubbleHeight == 0 || data.BubbleWidth == 0)
            {
                // The image is sized first, and that sets BubbleWidth to the image width, which is
                // read before BubbleWidth is overwritten below.
                int imageHeight = CalculateWidthAndHeight_Image(data);
                int imgWidth = data.BubbleWidth;

                //计算文本高度
                string content = data.objectId;
                string emojiText = CheckTextExistEmojiRtf(content, Color.White);
                Size changeSize = MeasureUtils.MeasureString(content, Applicate.myFont, 260, emojiText);
                // The bubble is as wide as the wider of the image and the caption, and as tall as
                // both stacked.
                data.BubbleWidth = Math.Max(imgWidth, changeSize.Width);
                data.BubbleHeight = changeSize.Height + imageHeight;

                // The scaled image size is kept in location_x and location_y, replacing the source
                // dimensions.
                data.location_x = imgWidth;
                data.location_y = imageHeight;

                data.UpdateData();
                return data.BubbleHeight + 10;
            }
            return data.BubbleHeight + 10;
        }

        /// <summary>
        /// 计算单图文高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_ImageTextSingle(MessageObject data)
        {
            // content is a JSON object whose "title" entry is measured at a width of 280. A
            // further 150 pixels are added to the row on top of the title.
            Dictionary<string, object> content = JsonConvert.DeserializeObject<Dictionary<string, object>>(data.content);
            Size size = MeasureUtils.MeasureString(content["title"].ToString(), Applicate.myFont, 280, null, true);

            data.BubbleWidth = size.Width;
            data.BubbleHeight = size.Height;
            return data.BubbleHeight + 150;
        }

        /// <summary>
        /// 计算多图文高度
        /// </summary>
        /// <param name="data"></param>
        internal static int CalculateWidthAndHeight_ImageTextMany(MessageObject data)
        {
            List<ImageTextData> imageTextDatas = JsonConvert.DeserializeObject<List<ImageTextData>>(data.content);
            if (imageTextDatas != null)
            {
                data.BubbleWidth = 300;
                // The first item takes 113 pixels and each further item takes 74. For example, 3
                // items give 2×74+113 = 261.
                data.BubbleHeight = (imageTextDatas.Count - 1) * 74 + 113;
                return data.BubbleHeight;
            }
            // When the JSON gives no list, 0 is returned and the bubble size is left unchanged.
            return 0;
        }

        /// <summary>
        /// 计算历史纪录高度
        /// </summary>
        /// <param name="data"></param>
        internal static int CalculateWidthAndHeight_History(MessageObject data)
        {
            if (data.BubbleHeight == 0 || data.BubbleWidth == 0)
            {
                List<object> ObjList = JsonConvert.DeserializeObject<List<object>>(data.content);
                if (ObjList != null)
                {
                    // At most three entries are previewed. For example, 5 entries give a height of
                    // 3×20+60 = 120, and a returned row of 130.
                    int count = Math.Min(ObjList.Count, 3);
                    data.BubbleWidth = 300;
                    data.BubbleHeight = 20 * count + 60;
                    data.UpdateData();
                    return data.BubbleHeight + 10;
                }
                return 0;
            }
            return data.BubbleHeight + 10;
        }

        /// <summary>
        /// 计算每日动态高度
        /// </summary>
        /// <param name="data"></param>
        internal static int CalculateWidthAndHeight_Daily(MessageObject data)
        {
            // Daily posts use a fixed 130-pixel row, and the bubble size is not set.
            return 130;
        }

        /// <summary>
        ///计算公告消息高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_RoomNotice(MessageObject data)
        {
            string text = data.content;
            // A new 12-pixel font is created on each call.
            Font font = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            // data.other receives the text that MeasureMaxContent returns for width 220 and 5.
            // That text, not content, is what gets measured, and 88 pixels are added to the row.
            data.other = MeasureUtils.MeasureMaxContent(text, font, 220, 5);
            Size changeSize = MeasureUtils.MeasureString(data.other, font, 220, null);
            data.BubbleWidth = 220;
            data.BubbleHeight = changeSize.Height;
            return data.BubbleHeight + 88;
        }

        /// <summary>
        /// 计算服务器消息的高度
        /// </summary>
        /// <param name="data"></param>
        internal static int CalculateWidthAndHeight_VisitorsMenu(MessageObject data)
        {
            // The text measured is the menu text built by EQCompanyMenuControl from the message,
            // wrapped at 260 pixels.
            Size changeSize = MeasureUtils.MeasureString(EQCompanyMenuControl.TomenuContent(data), Applicate.myFont, 260);
            data.BubbleWidth = changeSize.Width;
            data.BubbleHeight = changeSize.Height;
            return data.BubbleHeight + 10;
        }

        /// <summary>
        ///回复消息计算回复消息高度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static int CalculateWidthAndHeight_Reply(MessageObject data, int maxWidth)
        {
            // This works like the other reply method but wraps at the caller's maxWidth and has no
            // burn-after-reading branch.
            string content = data.content;
            string emojiText = CheckTextExistEmojiRtf(content, Color.White);
            Size changeSize = MeasureUtils.MeasureString(content, Applicate.myFont, maxWidth, emojiText);
            MessageObject _data = JsonConvert.DeserializeObject<MessageObject>(data.objectId);
            if (_data.isEncrypt == 1)//解密
                SkSSLUtils.DecryptMessage_3DES(_data);

            Size nameSize = MeasureUtils.MeasureString($"{_data.fromUserName}: {EQReplyControl.ChangeContentByType(_data)}", Applicate.myFont, maxWidth);
            data.BubbleWidth = nameSize.Width > changeSize.Width ? nameSize.Width : changeSize.Width;
            data.BubbleHeight = nameSize.Height + changeSize.Height + 5;
            return data.BubbleHeight + 10;
        }
        #endregion
    }
}
