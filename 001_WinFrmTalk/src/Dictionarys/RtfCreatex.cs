/*
 * Turns chat text into RTF for the program's rich text boxes. Build writes a header, a one-font
 * table and a two-colour table, then walks the text: plain runs go through UTF82GBK, and each
 * [name] mark is replaced with emoji picture RTF from GetEmojiImageRtf. An emoji picture comes, in
 * order, from RTF stored in RtfEmojiDictionary for the current background colour, from a 25×25 PNG
 * encoded pixel by pixel, or else stays as bracketed text. Every constructor calls ResetData,
 * which sets the font, colours and screen DPI; the font table, pixel blending and picture size
 * prefix all read this shared state. GetIntactImageRtf builds a whole document for a bitmap drawn
 * through a Windows metafile, and GetTextRtf builds one for formatted plain text.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WinFrmTalk.Dictionarys
{
    /// <summary>
    /// RTF文档编辑类
    /// </summary>
    public class RtfCreatex
    {
        /// <summary>
        /// RTF文档头部
        /// </summary>
        private const string RTF_HEADER = @"{\rtf1\ansi\ansicpg936\deff0\deflang1033\deflangfe2052";
        private const string RTF_DOCUMENT_PRE = @"\viewkind4\uc1\pard\cf1\f0\fs20 ";
        private const string RTF_DOCUMENT_PRE1 = @"\viewkind4\uc1\pard\lang2052\f0\fs18";
        private const string RTF_DOCUMENT_POST = @"\cf0\fs17}";

        /// <summary>
        /// Closes the group that RTF_HEADER opens, so it ends every document Build produces.
        /// </summary>
        private const string RTF_COLOSE_POST = @"}";

        /// <summary>
        /// Picture size units: \picw and \pich take hundredths of a millimetre (2540 per inch), and
        /// \picwgoal and \pichgoal take twips (1440 per inch); GetImagePrefix converts pixels into
        /// each through the screen DPI.
        /// </summary>
        private const Int32 HMM_PER_INCH = 2540;
        private const Int32 TWIPS_PER_INCH = 1440;

        /// <summary>
        /// 保存Windows DPI信息
        /// </summary>
        private float xDpi;//x轴的dpi  
        private float yDpi;//y轴的dpi 

        /// <summary>
        /// The setter is public but only this class reads the value; the background colour picks
        /// which stored emoji RTF to use and is also blended under semi-transparent emoji pixels.
        /// </summary>
        public Color BackColor { private get; set; }

        public Color ForeColor { private get; set; }

        public System.Drawing.Font Font { private get; set; }

        /// <summary>
        /// The rich text box here (Mono's) shows no pictures and loses them from its RTF: emoji then
        /// stay "[name]" text, text goes as \uN escapes, and the input box keeps its attachments
        /// as text marks (ChatxTextBox).
        /// </summary>
        internal static readonly bool PicturesUnsupported = Type.GetType("Mono.Runtime") != null;

        private const int MM_ISOTROPIC = 7;
        /// <summary>
        /// Mapping mode passed to GdipEmfToWmfBits; it matches the 8 in the \wmetafile8 keyword
        /// that GetImagePrefix writes.
        /// </summary>
        private const int MM_ANISOTROPIC = 8;
        /// <summary>
        /// GDI+ export that turns an enhanced metafile handle into Windows metafile bytes;
        /// GetRtfImage calls it once with a null buffer to learn the size and again to fill the
        /// buffer.
        /// </summary>
        [DllImport("gdiplus.dll", EntryPoint = "GdipEmfToWmfBits")]
        private static extern uint GdipEmfToWmfBits(IntPtr _hEmf, uint _bufferSize, byte[] _buffer, int _mappingMode, EmfToWmfBitsFlags _flags);

        /// <summary>
        /// EmfToWmfBits中的标记
        /// </summary>
        private enum EmfToWmfBitsFlags
        {
            EmfToWmfBitsFlagsDefault = 0x00000000,
            EmfToWmfBitsFlagsEmbedEmf = 0x00000001,
            EmfToWmfBitsFlagsIncludePlaceable = 0x00000002,
            EmfToWmfBitsFlagsNoXORClip = 0x00000004
        }

        #region 构造
        /// <summary>
        /// Defaults to the application font, black text on a white background.
        /// </summary>
        public RtfCreatex()
        {
            ResetData(Applicate.myFont,Color.Black,Color.White);

        }

        /// <summary>
        /// Copies the box's current font and colours; later changes to the box are not picked up.
        /// </summary>
        public RtfCreatex(RichTextBox richText)
        {
            ResetData(richText.Font, richText.ForeColor, richText.BackColor);
        }

        public RtfCreatex(Font font, Color foreColor, Color backColor)
        {
            ResetData(font,foreColor,backColor);
        }

        #endregion 

        /// <summary>
        /// 重置样式
        /// </summary>
        /// <param name="font"></param>
        /// <param name="foreColor"></param>
        /// <param name="backColor"></param>
        public void ResetData(Font font, Color foreColor, Color backColor)
        {
            #region 计算Dpi
            // Graphics for handle zero (the desktop) gives the screen DPI that GetImagePrefix
            // divides pixel sizes by; the DPI is read again on each ResetData call.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                xDpi = g.DpiX;
                yDpi = g.DpiY;
            }
            #endregion

            Font = font;
            BackColor = backColor;
            ForeColor = foreColor;
        }

        #region 构建富文本
        /// <summary>
        /// Expects text with no RTF of its own: every run between emoji marks is escaped byte by
        /// byte, so braces and backslashes become \'xx escapes rather than control words. For
        /// "hi[微笑]!" the output is header, tables, prelude, \'68\'69, the emoji picture, \'21 and
        /// the closing brace.
        /// </summary>
        public string Build(string content)
        {
            Int32 oldPos = 0;
            String adjustedStr = String.Empty;
            StringBuilder retStr = new StringBuilder();
            retStr.Append(RTF_HEADER);
            retStr.Append(GetFontTable(this.Font));//字体属性
            retStr.Append(GetColorTable(this.ForeColor, this.BackColor));//颜色属性
            retStr.Append(RTF_DOCUMENT_PRE);


            // \w matches Unicode letters, digits and underscore, so Chinese names such as [微笑]
            // match, and one hyphen is allowed inside; any bracketed word matches, known emoji or
            // not, and GetEmojiImageRtf decides what to emit.
            foreach (Match m in Regex.Matches(content, @"\[(\w*-?\w+)\]", RegexOptions.IgnoreCase))
            {
                // Text between the end of the previous match (oldPos) and the start of this one;
                // it is empty when two marks touch or the text starts with a mark.
                adjustedStr = content.Substring(oldPos, m.Index - oldPos);
                if (!string.IsNullOrEmpty(adjustedStr))
                {
                    retStr.Append(this.UTF82GBK(adjustedStr));
                }
                String imgRtf = this.GetEmojiImageRtf(m.Groups[1].ToString());
                retStr.Append(imgRtf);
                // Moves past the closing bracket, so the next slice starts after this mark.
                oldPos = m.Index + m.Length;

            }
            // Whatever follows the last mark, or the whole text when there were no marks.
            adjustedStr = content.Substring(oldPos);
            if (!string.IsNullOrEmpty(adjustedStr))
            {
                retStr.Append(this.UTF82GBK(adjustedStr));
            }

            retStr.Append(RTF_COLOSE_POST);//文档尾部
            adjustedStr = retStr.ToString();
            return adjustedStr;
        }
        #endregion

        #region 获取bitmap
        /// <summary>
        /// Scales the PNG to width×height; the loaded file is disposed before returning, and the
        /// scaled copy belongs to the caller.
        /// </summary>
        private Bitmap GetBitmap(string path, int width, int height)
        {
            // Emoji art that is not shipped is a blank picture of the emoji's size.
            if (!File.Exists(path))
            {
                return new Bitmap(width, height);
            }
            using (System.Drawing.Bitmap bitmap = new Bitmap(path))
            {
                return (Bitmap)(new Bitmap(bitmap, width, height));
            }

        }
        #endregion

        #region 判断EmojiCode是否存在
        /// <summary>
        /// Gives the expected art path only when the name is a row of the emoji table; the file
        /// itself may be absent, which GetBitmap handles with a blank picture. Names that are not
        /// emoji get an empty string.
        /// </summary>
        public string ExistEmojiCode(string emojiCode)
        {
            if (RtfEmojiDictionary.Instance.IsEmojiCode(emojiCode))
            {
                return Path.Combine(AppDirectory.AppCurrentDirectory, "Res", "Emoji", emojiCode + ".png");
            }
            return "";
        }
        #endregion 

        #region 获取表情Rtf编码
        /// <summary>
        /// 获取表情Rtf编码
        /// </summary>
        /// <param name="emojiCode"></param>
        /// <returns></returns>
        public String GetEmojiImageRtf(String emojiCode)
        {
            string emojiPath;
            // Mono cannot show pictures, so the mark is returned as text escaped through UTF82GBK.
            if (PicturesUnsupported)
            {
                return this.UTF82GBK("[" + emojiCode + "]");
            }

            #region 常规模式
            // Pixels are flattened onto the background colour (see ColorRGBtoHx16), so one RTF is
            // stored per background: Rtf for white, Rtf2 for WhiteSmoke and Rtf1 for the bubble
            // colour. An empty stored value falls through to rendering from the PNG.
            if (this.BackColor == Color.White)
            {
                string rtf = RtfEmojiDictionary.Instance.GetEmojiRtfByName(emojiCode);
                if (!string.IsNullOrEmpty(rtf))
                {
                    return rtf;
                }
            }
            #endregion

            #region 烟雾状态
            if (this.BackColor == Color.WhiteSmoke)
            {
                string rtf = RtfEmojiDictionary.Instance.GetSmokeEmojiRtf(emojiCode);
                if (!string.IsNullOrEmpty(rtf))
                {
                    return rtf;
                }
            }
            #endregion

            #region 气泡状态
            if (this.BackColor == Applicate.BubbColor)
            {
                string rtf = RtfEmojiDictionary.Instance.GetBubbEmojiRtf(emojiCode);
                if (!string.IsNullOrEmpty(rtf))
                {
                    return rtf;
                }
            }
            #endregion

            // Reached for any other background, or when no RTF is stored; unknown names get an
            // empty path and end as the bracketed text below.
            emojiPath = this.ExistEmojiCode(emojiCode);
            if (!String.IsNullOrEmpty(emojiPath))
            {
                // Emoji are drawn at 25×25 pixels, the size that GetImagePrefix turns into the
                // picture's display size.
                System.Drawing.Bitmap bitmap = this.GetBitmap(emojiPath, 25, 25);
                return this.GetSingleImageRtf(bitmap,emojiCode);

            }
            // Unknown name: the mark is kept as written, brackets included, without escaping.
            return "[" + emojiCode + "]";
            
        }
        #endregion

        #region 获取单个图片编码
        /// <summary>
        /// 获取单个图片编码
        /// </summary>
        /// <param name="_image"></param>
        /// <returns></returns>
        private String GetSingleImageRtf(Bitmap _image, string emojiCode)
        {
            // A null bitmap gives an empty string, so nothing is inserted.
            if (_image != null)
            {
                StringBuilder _rtfCode = new StringBuilder();
                _rtfCode.Append(GetImagePrefix(_image, _image.Width, _image.Height));//创建图像前缀
                // GetImagePrefix opens the {\pict group and GetEmojiRtf's output ends with its
                // closing brace, so the two calls must stay paired.
                _rtfCode.Append(GetEmojiRtf(_image, emojiCode));
                _rtfCode.Replace("\r\n", "");
                return _rtfCode.ToString();
            }
            return "";
        }
        #endregion

        #region 获取完整的图片编码
        /// <summary>
        /// Builds a complete document for one bitmap rendered through a metafile on the given
        /// control's device context; unlike the emoji path, it writes no colour table and does no
        /// blending with BackColor.
        /// </summary>
        public String GetIntactImageRtf(Bitmap _image, Control control)
        {
            if (_image != null)
            {
                StringBuilder _rtfCode = new StringBuilder();
                _rtfCode.Append(RTF_HEADER);
                _rtfCode.Append(GetFontTable(this.Font));
                _rtfCode.Append(GetImagePrefix(_image, _image.Width, _image.Height));
                // GetRtfImage returns only hex bytes; the brace appended next closes the {\pict
                // group.
                _rtfCode.Append(GetRtfImage(_image, control));
                _rtfCode.Append(RTF_COLOSE_POST);
                return _rtfCode.Replace("\r\n", "").ToString();
            }
            return "";

        }
        #endregion


        #region 单个图片rtf编码
        /// <summary>
        /// 创建图像的RTF编码
        /// </summary>
        /// <param name="_image"></param>
        /// <param name="control"></param>
        /// <returns></returns>
        private String GetRtfImage(Image _image, Control control)
        {

            // Declared outside the try so that the finally block can release whichever objects
            // were created before a failure.
            StringBuilder _rtfCode = null;
            MemoryStream _metaFileStream = null;
            Graphics _picg = null;
            Metafile _picMetaFile = null;

            try
            {
                _rtfCode = new StringBuilder();
                _metaFileStream = new MemoryStream();

                // The metafile is created against the control's device context; the HDC is needed
                // only for that, so it is released right away.
                using (Graphics pictureGrap = control.CreateGraphics())
                {
                    IntPtr picHdc = pictureGrap.GetHdc();
                    _picMetaFile = new Metafile(_metaFileStream, picHdc);
                    pictureGrap.ReleaseHdc(picHdc);
                }

                // Drawing is recorded into the metafile, and disposing this Graphics ends the
                // recording, which must happen before GetHenhmetafile reads the handle.
                using (Graphics graphics = _picg = Graphics.FromImage(_picMetaFile))
                {
                    _picg.DrawImage(_image, new Rectangle(0, 0, _image.Width, _image.Height));
                }
                IntPtr _hEmf = _picMetaFile.GetHenhmetafile();
                // The first call, with a null buffer, only returns how many bytes the converted
                // data needs.
                uint _bufferSize = GdipEmfToWmfBits(_hEmf, 0, null, MM_ANISOTROPIC, EmfToWmfBitsFlags.EmfToWmfBitsFlagsDefault);

                byte[] _buffer = new byte[_bufferSize];
                GdipEmfToWmfBits(_hEmf, _bufferSize, _buffer, MM_ANISOTROPIC, EmfToWmfBitsFlags.EmfToWmfBitsFlagsDefault);
                // Each byte becomes two lowercase hex digits, the text form of RTF picture data; a
                // 1000-byte buffer gives 2000 characters.
                for (int i = 0; i < _buffer.Length; ++i)
                {
                    _rtfCode.Append(string.Format("{0:x2}",_buffer[i])); 
                }
                return _rtfCode.ToString();

            }
            finally
            {
                // Releases the objects in reverse order of creation.
                if (_picg != null)
                    _picg.Dispose();
                if (_picMetaFile != null)
                    _picMetaFile.Dispose();
                if (_metaFileStream != null)
                    _metaFileStream.Close();
            }
        }
        #endregion



        #region 获取表情的Rtf编码

        /// <summary>
        /// 转为表的Rtf编码
        /// </summary>
        /// <param name="_image"></param>
        /// <param name="code_name"></param>
        /// <returns></returns>
        private String GetEmojiRtf(Bitmap _image, string code_name)
        {
            // Builds the picture data by hand instead of through a metafile, so each pixel can be
            // blended onto BackColor.
            StringBuilder _rtfCode = new StringBuilder();
            _rtfCode.Append("010009000003ee0300000000d80300000000050000000b0200000000050000000c0295029502d8");
            _rtfCode.Append("030000430f2000cc00000019001900000000009502950200000000280000001900000019000000");
            // {0:00} writes the sort as at least two decimal digits, so sort 7 gives ...e007...;
            // EmojiRtf2Text matches c40e0000e0 followed by two digits to recover it. An unknown
            // name gives sort 0, written as 00.
            String str = String.Format(@"01001800000000006c070000c40e0000c40e0000e0{0:00}000000000000",RtfEmojiDictionary.Instance.GetEmojiSortByName(code_name));

            _rtfCode.Append(str);
            // Rows are written bottom-up: on the first pass i is 0 and the y argument is Width-1,
            // the last row, while j walks left to right. Each pixel adds three bytes, so a
            // 25-pixel row is 75 bytes followed by one 00 byte.
            for (int i = 0; i < _image.Width; ++i)
            {
                for (int j = 0; j < _image.Height; ++j)
                {
                    Color _pixel = _image.GetPixel(j, _image.Width - 1 - i);
                    _rtfCode.Append(this.ColorRGBtoHx16(_pixel));
                }
                _rtfCode.Append("00");
            }
            // The fixed tail follows the pixels, and the brace closes the {\pict group opened by
            // GetImagePrefix.
            _rtfCode.Append("030000000000}");

            return _rtfCode.ToString();
        }


        #region 获取单一颜色的16进制
        /// <summary>
        /// 获取RebGB
        /// </summary>
        /// <param name="pixel"></param>
        /// <returns></returns>
        private string ColorRGBtoHx16(Color pixel)
        {
            // Alpha 0–255 becomes 0.0–1.0, where 255 keeps the pixel and 0 shows only the
            // background; the bytes are emitted in blue, green, red order.
            float transparent = pixel.A / 255F;
            Color rgb =ColorOverlay(this.BackColor, pixel,transparent);
            return String.Format("{0:x2}{1:x2}{2:x2}", rgb.B, rgb.G, rgb.R);
        }

        /// <summary>
        /// 颜色叠加
        /// </summary>
        /// <param name="back"></param>
        /// <param name="color"></param>
        /// <param name="transparent"></param>
        /// <returns></returns>
        public Color ColorOverlay(Color back, Color color, float transparent)
        {
            //颜色叠加计算公式
            int R = Convert.ToInt32(color.R * transparent) + Convert.ToInt32(back.R * (1 - transparent));
            int G = Convert.ToInt32(color.G * transparent) + Convert.ToInt32(back.G * (1 - transparent));
            int B = Convert.ToInt32(color.B * transparent) + Convert.ToInt32(back.B * (1 - transparent));
            // Each part is rounded on its own, so their sum can exceed 255 and is capped. Red at
            // alpha 128 over white: 255×0.502 rounds to 128 and 255×0.498 to 127, giving R 255, G
            // 0+127=127 and B 127.
            if (R > 0xff)
                R = 0xff;
            if (G > 0xff)
                G = 0xff;
            if (B > 0xff)
                B = 0xff;

            return Color.FromArgb(R, G, B);
        }
        #endregion
        #endregion

        #region 获取图片描述前缀
        /// <summary>
        /// 获取图片描述前缀
        /// </summary>
        /// <param name="_image"></param>
        /// <returns></returns>
        private string GetImagePrefix(Image _image, int width, int height)
        {
            // picw and pich take the image's own size, while picwgoal and pichgoal take the
            // requested size; both callers pass the image's own width and height, so the two pairs
            // describe the same box.
            StringBuilder _rtfCode = new StringBuilder();
            // At 96 DPI a 25-pixel emoji gives 25/96×2540 = 661.46, so \picw661, and 25/96×1440 =
            // 375, so \picwgoal375.
            int _imgWidth = (int)Math.Round((_image.Width / this.xDpi) * HMM_PER_INCH);
            int _imgHeight = (int)Math.Round((_image.Height / this.yDpi) * HMM_PER_INCH);
            int _imageWidth = (int)Math.Round((width / this.xDpi) * TWIPS_PER_INCH);
            int _imageHeight = (int)Math.Round((height / this.yDpi) * TWIPS_PER_INCH);

            // \wmetafile8 declares Windows metafile data in mapping mode 8, the MM_ANISOTROPIC
            // mode that GetRtfImage converts with.
            _rtfCode.Append(@"{\pict\wmetafile8");
            _rtfCode.Append(@"\picw");
            _rtfCode.Append(_imgWidth);
            _rtfCode.Append(@"\pich");
            _rtfCode.Append(_imgHeight);
            _rtfCode.Append(@"\picwgoal");
            _rtfCode.Append(_imageWidth);
            _rtfCode.Append(@"\pichgoal");
            _rtfCode.Append(_imageHeight);
            // The space ends the last control word, so the hex data that follows is not read as
            // part of its number.
            _rtfCode.Append(" ");
            return _rtfCode.ToString();
        }
        #endregion

        #region 获取纯文本的Rtf

        /// <summary>
        /// 得到纯文本Rtf编码
        /// </summary>
        /// <param name="_text"></param>
        /// <returns></returns>
        public String GetTextRtf(String _text, Font _font, Color _textColor, Color _backColor)
        {
            // Uses the arguments rather than the instance font and colours; the closing brace
            // written by GetDocumentArea ends the group that RTF_HEADER opens.
            StringBuilder _rtfCode = new StringBuilder();

            _rtfCode.Append(RTF_HEADER);
            _rtfCode.Append(this.GetFontTable(_font));
            _rtfCode.Append(this.GetColorTable(_textColor, _backColor));
            _rtfCode.Append(this.GetDocumentArea(_text, _font));
            return _rtfCode.ToString();
        }
        #endregion

        #region 文本转Rtf编码

        /// <summary>
        /// UTF-8->GBK-16进制格式
        ///如 中 的UFT8是E4 B8 AD {\'e4}{\'b8}{\'ad}
        ///GBK是D6 D0 {\'d6}{\'d0}
        ///例子：
        ///{楷体}的RTF格式代码为{\rtf1\ansi\ansicpg936\deff0\deflang2052\deflangfe2052
        ///{\fonttbl{\f0\fnil\fcharset134\fprq2{\*\panose 00000000000000000000}\'bf\'ac\'cc\'e5;}}
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string UTF82GBK(string key)
        {
            if (PicturesUnsupported)
            {
                // Mono's RTF reader takes neither GBK nor raw characters: \uN for all but ASCII.
                StringBuilder escaped = new StringBuilder();
                foreach (char c in key)
                {
                    if (c == '\n')
                    {
                        escaped.Append(@"\par ");
                    }
                    else if (c < 128 && c != '\r')
                    {
                        escaped.Append(string.Format(@"\'{0:x2}", (int)c));
                    }
                    else if (c != '\r')
                    {
                        escaped.Append(@"\u").Append((short)c).Append('?');
                    }
                }
                return escaped.ToString();
            }
            // Each GBK byte becomes \'xx: ASCII stays one byte and Chinese characters take two,
            // which the header's \ansicpg936 tells the reader to decode as that code page. Line
            // breaks are written as bytes too, not as \par.
            Byte[] UTF8Bytes = System.Text.Encoding.GetEncoding("GBK").GetBytes(key);
            StringBuilder strGBK = new StringBuilder();
            foreach (Byte b in UTF8Bytes)
            {
                strGBK.Append(@"\'");
                strGBK.Append(string.Format("{0:x2}",b));
            }
            return strGBK.ToString();
        }
        #endregion

        #region 组建纯文本RTF格式

        #region 1、设置字体详细信息
        /// <summary>
        /// 设置字体详细信息
        /// </summary>
        /// <param name="_font"></param>
        /// <returns></returns>
        private string GetFontTable(Font _font)
        {
            // Declares the single font f0 that the body preludes select with \f0; the font name
            // goes through UTF82GBK so that Chinese names survive.
            StringBuilder _rtfCode = new StringBuilder();
            _rtfCode.Append(@"{\fonttbl{\f0\fnil\fcharset134 ");
            _rtfCode.Append(this.UTF82GBK(_font.Name));
            _rtfCode.Append(";}}");
            return _rtfCode.ToString();
        }
        #endregion

        #region 2、设置颜色
        /// <summary>
        /// 组建颜色RGB属性代码
        /// </summary>
        /// <param name="_textColor"></param>
        /// <param name="_backColor"></param>
        /// <returns></returns>
        private string GetColorTable(Color _textColor, Color _backColor)
        {
            StringBuilder _rtfCode = new StringBuilder();
            // The empty first entry leaves index 0 as the default colour, so the text colour is
            // index 1 (\cf1) and the background is index 2 (\highlight2); \cf0 and \highlight0
            // return to the defaults.
            _rtfCode.Append(@"{\colortbl ;");
            _rtfCode.Append(String.Format("\\red{0}", _textColor.R));
            _rtfCode.Append(String.Format("\\green{0}", _textColor.G));
            _rtfCode.Append(String.Format("\\blue{0};", _textColor.B));
            _rtfCode.Append(String.Format("\\red{0}", _backColor.R));
            _rtfCode.Append(String.Format("\\green{0}", _backColor.G));
            _rtfCode.Append(String.Format("\\blue{0};", _backColor.B));
            _rtfCode.Append(@"}");
            return _rtfCode.ToString();
        }
        #endregion

        #region 3、文档区的组建
        
        /// <summary>
        /// 组建字符串文档信息部分
        /// </summary>
        /// <param name="_text"></param>
        /// <param name="_font"></param>
        /// <returns></returns>
        private string GetDocumentArea(string _text, Font _font)
        {
            StringBuilder _rtfCode = new StringBuilder();
            _rtfCode.Append(@"\viewkind4\uc1\pard");
            // Highlight 2 paints the background colour behind the text.
            _rtfCode.Append(@"\cf1\highlight2");
            //加粗
            if (_font.Bold)
                _rtfCode.Append(@"\b");
            if (_font.Italic)
                _rtfCode.Append(@"\i");
            if (_font.Strikeout)
                _rtfCode.Append(@"\strike");
            if (_font.Underline)
                _rtfCode.Append(@"\ul");
            _rtfCode.Append(@"\lang2052\f0\fs");
            // \fs counts half-points, rounded up with a margin: 9 pt gives (9+0.5)×2 = 19, plus
            // 0.5 is 19.5, ceiling 20, so \fs20; 10.5 pt gives 22.5, so \fs23.
            float _fontSize = (_font.SizeInPoints + 0.5F) * 2;
            _rtfCode.Append(Convert.ToInt32(Math.Ceiling(_fontSize + 0.5F)));

            _rtfCode.Append(this.UTF82GBK(_text));
            // Resets colour and highlight, and the brace closes the group that RTF_HEADER opened.
            _rtfCode.Append(@"\cf0\highlight0}");
            return _rtfCode.ToString();
        }

        #endregion

        #endregion

    }

  
}
