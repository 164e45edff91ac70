/*
 * Picks the preview text for a chat message and sizes rich-text chat bubbles to their content.
 * ChangeContentByType maps a message to a label or its content. ContentsResized_Text runs on a
 * box's resize: GetNoneSymbolRtf strips emoji escapes from the box's RTF, bracketed emoji codes
 * are swapped for RTF from RtfEmojiDictionary, and the rewritten RTF is loaded back. Each line is
 * then measured with GetWidthByStr to get a width and a row-based height, both capped by maxWidth.
 * The row count and size are kept in the box's Tag as a ContentsResizedModel, so later resize
 * events reuse them instead of measuring again.
 */
using RichTextBoxLinks;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WinFrmTalk.Dictionarys;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    public class CalculateUtils
    {
        /// <summary>
        /// Cleared only while ContentsResized_Text loads the rewritten RTF into the box, and set
        /// again right after.
        /// </summary>
        private static bool isCan = true;
        private static bool isSave = false;//用于判断保存图片
        private static int maxWidth = 0;
        private static readonly object lock_rich = new object();
        private static MessageObject msg = null;

        #region richTextBox文字部分 自动加载大小
        /// <summary>
        /// Media types get a fixed bracketed label, a scheduled meeting's notices their bubble's
        /// words. Every other type falls back to the raw content, which may be null.
        /// </summary>
        public static string ChangeContentByType(MessageObject msg)
        {
            // a received burn-after-reading message shows nothing of itself before it is opened
            if (msg.isReadDel == 1 && !msg.isMySend2)
            {
                return "[阅后即焚]";
            }
            switch (msg.type)
            {
                case kWCMessageType.Link:
                    return "[链接]";
                case kWCMessageType.ImageText:
                case kWCMessageType.ImageTextSingle:
                case kWCMessageType.ImageTextMany:
                    return "[图文]";
                case kWCMessageType.RoomFileUpload:
                    return "[群文件]";
                case kWCMessageType.LocationShare:
                    return "[位置共享]";
                case kWCMessageType.Image:
                    return "[图片]";
                case kWCMessageType.Voice:
                    return "[语音]";
                case kWCMessageType.Video:
                    return "[视频]";
                case kWCMessageType.Location:
                    return "[位置]";
                case kWCMessageType.Card:
                    return "[名片]";
                case kWCMessageType.File:
                    return "[文件]";
                case kWCMessageType.Gif:
                    return "[动画表情]";
                case kWCMessageType.History:
                    return "[聊天记录]";
                case kWCMessageType.WeGameShare:
                    return "[小程序]";
                case kWCMessageType.RedEnvelope:
                    return "[红包]";
                case kWCMessageType.Transfer:
                    return "[转账]";
                // a scheduled meeting's notices (content: the meeting's JSON) read as their bubbles word them
                case kWCMessageType.MeetAdvance:
                    return "[" + LanguageXmlUtils.GetValue("schedule_meeting", "预约会议") + "]";
                case kWCMessageType.MeetAdvanceTip:
                    // fileSize is reused as the minutes left before the meeting: 0 gives the
                    // "start time reached" text, 5 gives "还有5分钟开始".
                    return msg.fileSize == 0 ? LanguageXmlUtils.GetValue("the_meeting_ready_start_time", "你参与的会议已到开始时间")
                        : string.Format(LanguageXmlUtils.GetValue("the_meeting_start_minutes", "你参加的会议还有{0}分钟开始"), msg.fileSize);
                case kWCMessageType.MeetAdvanceCancel:
                    return LanguageXmlUtils.GetValue("meeting_canceled", "会议已取消");
                default:
                    // Text messages and any type not listed above fall through to here.
                    return msg.content;
            }
        }


        /// <summary>
        /// Estimates the pixel width of one line of the box. Spaces are counted, then removed
        /// before measuring, and added back at 4 px each. Emoji are added back at 15 px each, and 2
        /// px of padding are added. For example, a measured 100 px with 1 emoji and 2 spaces gives
        /// 100 + 15 + 8 + 2 = 125. str_rtf is passed by ref because the \~ clean-up below rewrites
        /// the caller's copy. minRowNum is set only in the plain branch.
        /// </summary>
        public static float GetWidthByStr(int maxWidth,string item, RichTextBoxEx richTextBox,ref string str_rtf,ref int minRowNum)
        {
            if (string.IsNullOrEmpty(item))
                return 0;
            // "a b c" splits into 3 parts, so 2 spaces.
            int space_num = item.Split(' ').Length - 1;
            item = item.Replace(" ", "");
            MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(richTextBox.Rtf, @"\\u-?[0-9a-zA-Z]+\?+", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            if (matchs.Count > 0)
            {
                // emoji表情占两位
                using (RichTextBoxEx rtf = new RichTextBoxEx())
                {
                    string rtf_emoji = str_rtf;
                    foreach (Match match in matchs)
                    {
                        // 清除rtf中的utf-8编码
                        rtf_emoji = rtf_emoji.Replace(match.Value, "");
                    }

                    // The escape-free RTF is loaded into a throwaway box, and its plain text
                    // replaces item for measuring.
                    rtf.Rtf = rtf_emoji;
                    item = rtf.Text;
                }
            }
            // Integer division: 4 escape matches give 2 emoji, and 3 give 1.
            int emoji_num = matchs.Count / 2;
            matchs = System.Text.RegularExpressions.Regex.Matches(richTextBox.Rtf, @"\\~\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            if (matchs.Count > 0)
            {
                foreach (Match match in matchs)
                {
                    var reg_val = match.Value.TrimEnd();
                    // Drops the whitespace after each \~ control word in str_rtf, leaving "\~"
                    // joined to the next token.
                    str_rtf = str_rtf.Replace(match.Value, reg_val);
                }
            }
            float width = 0;
            using (Graphics g = richTextBox.CreateGraphics())
            {
                if (str_rtf.IndexOf("\\~\\u") > 0)
                {
                    str_rtf = str_rtf.Replace("\\~\\u", "\\u");
                    var rich_temp = new RichTextBox() { Rtf = str_rtf };
                    width = g.MeasureString(rich_temp.Text, richTextBox.Font).Width;
                    rich_temp.Dispose();
                }
                else
                {
                    width = g.MeasureString(item, richTextBox.Font).Width;
                    // Wrapped height at maxWidth - 10, divided by the font height and floored to a
                    // tenth. For example, 47 / 15 = 3.13 gives 3.1, which the Ceiling turns into 4
                    // rows, while 3.04 floors to 3.0 and stays 3.
                    var b_height = Math.Floor(((double)g.MeasureString(item, richTextBox.Font, maxWidth - 10).Height / (double)richTextBox.Font.Height) * 10) / 10;
                    minRowNum = (int)Math.Ceiling(b_height);
                }
            }
            width = width + (emoji_num * 15) + (space_num * 4);
            return width + 2;
        }
        /// <summary>
        /// 去除样式文本(如果有表情、或者特别字符需要设置为空，否则图片无法转译)
        /// </summary>
        /// <param name="txtRtf"></param>
        /// <returns></returns>
        public static string GetNoneSymbolRtf(string txtRtf)
        {
            using (RichTextBoxEx rtf = new RichTextBoxEx())
            {
                rtf.Rtf = txtRtf;
                // Matches a positive escape followed by a negative one, which is how a two-part
                // emoji appears in the control's RTF.
                MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(rtf.Rtf, @"\\u[0-9a-zA-Z]+\?\\u-[0-9a-zA-Z]+\?", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                // Without such a pair the input string is returned as given, not the control's
                // re-serialised RTF.
                if (matchs.Count > 0)
                {
                    // 匹配到表情
                    foreach (Match match in matchs)
                    {
                        // Each assignment makes the control re-parse, so the next Replace works on
                        // its re-serialised RTF.
                        rtf.Rtf = rtf.Rtf.Replace(match.Value, "");
                    }
                    // Only the first leftover single escape is removed here, not every one.
                    Match unmatch = System.Text.RegularExpressions.Regex.Match(rtf.Rtf, @"\\u[0-9a-zA-Z]+\?", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                    if (!string.IsNullOrEmpty(unmatch.Value))
                    {
                        rtf.Rtf = rtf.Rtf.Replace(unmatch.Value, "");
                    }
                    // [\S\s]* is greedy, so the match runs from "{\fonttbl" to the last "}}" in
                    // the RTF.
                    Match m = System.Text.RegularExpressions.Regex.Match(rtf.Rtf, @"{\\fonttbl[\S\s]*}}", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                    if (!string.IsNullOrEmpty(m.Value))
                    {
                        rtf.Rtf = rtf.Rtf.Replace(m.Value, "");
                    }

                    txtRtf = rtf.Rtf;
                }
            }
            return txtRtf;

        }
        /// <summary>
        /// 用于richTextBox的ContentsResized 事件重绘,这里主要是判断表情设置是否大于line，注：表情使用utf-8,不用img资源
        /// </summary>
        /// <param name="e"></param>
        /// <param name="richTextBox"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="maxWidth"></param>
        /// <returns></returns>
        private static string ContentsResized_Text(ContentsResizedEventArgs e,RichTextBoxEx richTextBox,ref int width,ref int height,int maxWidth)
        {
            // An empty box returns "" and leaves its size and Tag untouched.
            if (string.IsNullOrEmpty(richTextBox.Text))
                return "";
            float flag_width = 0;
            int total_row = 0;
            // A Tag from an earlier call restores its row count and size. A width of 1 or more
            // then skips the measuring pass below.
            if (richTextBox.Tag != null)
            {
                ContentsResizedModel model = (ContentsResizedModel)richTextBox.Tag;
                total_row = model.total_row;
                width = model.box_size.Width;
                height = model.box_size.Height;
            }
            int num_height = 1;
            // Only non-empty lines are kept here. Blank lines are added back after the measuring
            // pass.
            string[] numArrays = richTextBox.Text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            int[] emojiMatchCounts = new int[numArrays.Length];
            var str_rtf = richTextBox.Rtf;
            str_rtf = GetNoneSymbolRtf(str_rtf);                // 计算emoji,替换rtf
            for (int j = 0; j < (int)numArrays.Length; j++)
            {
                string item = numArrays[j];
                // Finds [name] tokens. Only names the emoji dictionary knows are counted and
                // replaced with their RTF.
                MatchCollection matchEmojis = System.Text.RegularExpressions.Regex.Matches(item, @"\[(\w*-?\w+)\]", System.Text.RegularExpressions.RegexOptions.Singleline);
                int emojiCount = matchEmojis.Count;
                foreach (Match emojiMatch in matchEmojis)
                {
                    string matchStr = emojiMatch.Groups[1].ToString();
                    if (!RtfEmojiDictionary.Instance.IsEmojiCode(matchStr))
                        emojiCount--;
                    else
                        str_rtf = str_rtf.Replace(emojiMatch.Value, RtfEmojiDictionary.Instance.GetEmojiRtfByName(matchStr));
                    // Set inside the match loop, so a line with no bracketed tokens keeps its
                    // count of 0.
                    emojiMatchCounts[j] = emojiCount;
                }
            }
            isCan = false;
            richTextBox.Rtf = str_rtf;      // 重置rtf
            isCan = true;
            // Split again because the emoji replacement changed the box's text.
            numArrays = richTextBox.Text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Runs only when no width is known yet, as on the first call or when the Tag holds a
            // width of 0.
            if (width < maxWidth && width < 1)
            {
                for (int i = 0; i < (int)numArrays.Length; i++)
                {
                    int full = 0;
                    // line emoji rtf length
                    float flag_width_temp = GetWidthByStr(maxWidth,numArrays[i],richTextBox,ref str_rtf,ref full) + emojiMatchCounts[i] * 22;
                    if (flag_width_temp > flag_width)
                        flag_width = flag_width_temp;
                    // flag_width tracks the widest line, capped at maxWidth - 5. When the current
                    // line sets the new maximum and is under the cap, 3 px of padding are added.
                    if (flag_width >= maxWidth)
                        flag_width = maxWidth;
                    if (flag_width > maxWidth - 5)
                        flag_width = maxWidth - 5;
                    else if (flag_width == flag_width_temp)
                        flag_width += 3;
                    // Rows for this line come from its width over the usable width, floored to a
                    // tenth once above 1. With maxWidth 300, a 600 px line gives 600/290 = 2.07,
                    // then 2.0, so 2 rows. A 150 px line gives 0.52, so 1 row.
                    var div_temp = (double)flag_width_temp / (double)(maxWidth - 10);
                    if (div_temp > 1)
                    {
                        div_temp = Math.Floor(div_temp * 10) / 10;
                    }
                    // 根据宽度和字间距字体，判断最小行
                    var half = (int)Math.Ceiling(div_temp);
                    total_row += half;
                    // 25 px per row, but a line with emoji is at least 32 px tall.
                    num_height += emojiMatchCounts[i] > 0 && half * 25 < 32 ? 32 : half * 25;
                }
                // Reached after the box's Rtf was already replaced, but no size or Tag is stored.
                if (flag_width < 1)
                {
                    return "";
                }
                if (flag_width < maxWidth)
                {
                    width = (int)Math.Ceiling(flag_width);
                }
                else
                {
                    width = maxWidth;
                }
            }
            if (num_height > 1)
            {
                // Counts the blank lines: "a\n\nb" splits into 3 with None and 2 without, so 1
                // extra row and 25 px.
                int flag_height = richTextBox.Text.Split(new string[] { "\n" }, StringSplitOptions.None).Length - (int)numArrays.Length;
                num_height += flag_height * 25;
                total_row += flag_height;
            }
            // On the first sizing, when the control reports less width than the content needs, the
            // computed height is used.
            if (height == 0 && e.NewRectangle.Width < width)
            {
                height = num_height;
            }
            else if (height == e.NewRectangle.Height && e.NewRectangle.Width < width)
            {
                width = e.NewRectangle.Width;
            }
            else if (width - e.NewRectangle.Width < 10)
            {
                if (e.NewRectangle.Height > height)
                {
                    height = e.NewRectangle.Height;
                    width = e.NewRectangle.Width;
                }
                else
                {
                    height = e.NewRectangle.Height;
                    width = e.NewRectangle.Width;
                }
            }
            else if ((e.NewRectangle.Height - (total_row * 25 + 1)) % 7 == 0)
            {
                if (e.NewRectangle.Height - (total_row * 25 + 1) < 20)                       
                    height = e.NewRectangle.Height;
            }
            // The height never drops below what the rows require.
            if (height < num_height)
            {
                height = num_height;
            }
            // Stored for the next resize event, which reads these values back at the top of this
            // method.
            richTextBox.Tag = new ContentsResizedModel(total_row, new Size(width, height));
            richTextBox.Size = new Size(width, height); 
            // The caller receives the RTF with emoji escapes stripped and bracket codes replaced.
            return str_rtf;

        }
        #endregion
    }
}
