/*
 * A chat input box built on RichTextBox that turns typed text, emoji codes, pasted or dropped
 * pictures and files, and @-mentions into RTF picture groups or, where
 * RtfCreatex.PicturesUnsupported is set, into plain text marks. A picture inserted as RTF is keyed
 * in RtfEmojiDictionary by the hash of its picture group, and SendContent and GetDraftText use
 * that key to tell emoji, pasted images and files apart. SendContent passes each file path to
 * SendEvent.OnSendFile, then passes the remaining text with the recorded mentions to OnSendText,
 * and empties the box. The key, paste and send paths share atMember and attachments, and a send
 * clears both. Enter sends, Ctrl+V goes through HandlerClipboardPaste, and Shift+2 or an "@" typed
 * through an input method raises OnInputAt.
 */
using BaseControls;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WinFrmTalk;
using WinFrmTalk.Dictionarys;

namespace BaseControls
{
    public class ChatxTextBox : RichTextBox
    {
        /// <summary>
        /// Wires the key, drag-and-drop and text-change handlers; rtfCreate is built here because
        /// every insertion path relies on it.
        /// </summary>
        public ChatxTextBox()
        {
            rtfCreate = new RtfCreatex(this);
            this.KeyDown += new KeyEventHandler(ChatxTextBox_KeyDown);
            this.KeyPress += new KeyPressEventHandler(ChatxTextBox_KeyPress);
            this.AllowDrop = true;
            DragDrop += new DragEventHandler(TextBox_DragDrop);
            DragEnter += new DragEventHandler(TextBox_DragEnter);
            this.TextChanged += ChatTextChanged;
        }
        private RtfCreatex rtfCreate;


        /// <summary>
        /// Mentioned members, user id -&gt; nickname. AppendAtMember fills it, Backspace over a
        /// whole mention removes an entry, and it is handed to OnSendText and then cleared after a
        /// send or by ClearAtmember. The 4 is only the starting capacity.
        /// </summary>
        private Dictionary<string, string> atMember = new Dictionary<string, string>(4);

        /// <summary>
        /// Where pictures can't be held (RtfCreatex.PicturesUnsupported), a pasted or dropped picture
        /// or file is a text mark such as "[文件:a.txt]" in the box: mark -> local path.
        /// </summary>
        private readonly Dictionary<string, string> attachments = new Dictionary<string, string>();

        /// <summary>
        /// Set when Shift comes with Keys.ProcessKey, meaning an input method is composing;
        /// ChatTextChanged clears it and checks the character before the caret once the text
        /// arrives.
        /// </summary>
        private bool isInputAt = false;

        private delegate void BeginInvokeDelegate();

        /// <summary>
        /// Returns the content as plain text, with emoji pictures as their [name] and other
        /// pictures or marks as "[图片]" or "[文件]", and empties the box as a side effect. It returns
        /// "" before the handle exists or when the box is empty.
        /// </summary>
        public string GetDraftText()
        {
            if (!this.IsHandleCreated)
            {
                return "";
            }

            if (this.TextLength == 0) return "";
            if (RtfCreatex.PicturesUnsupported)
            {
                string draft = this.Text;
                foreach (var mark in attachments)
                {
                    // Example: mark "[文件:a.txt]" mapped to a .txt path becomes "[文件]", and
                    // "[图片:b.png]" becomes "[图片]". Attachments are cleared here as well, so the
                    // marks can no longer be sent.
                    draft = draft.Replace(mark.Key, IsImage(mark.Value) ? "[图片]" : "[文件]");
                }
                attachments.Clear();
                this.Text = "";
                return draft.TrimEnd();
            }

            // Line breaks are removed, as SendContent removes them before hashing, so the same
            // picture group yields the same dictionary key in both places.
            string rtf = Rtf.Replace("\r\n", "");
            foreach (Match item in Regex.Matches(rtf, @"{\\pict[^}]+}"))
            {
                // A group that matches this pattern is taken as an emoji, and its two captured
                // digits are the sort key used to look up the emoji name.
                Match code = Regex.Match(item.Value, @"c40e0{4}e0(\d\d)");
                if (code.Success)
                {
                    string sort = code.Groups[1].ToString();
                    string name = RtfEmojiDictionary.Instance.GetEmojiNameBySort(sort);
                    rtf = rtf.Replace(item.Value, $"[{name}]");
                }
                else
                {
                    // Other pictures are looked up by the hash of their group text. An unknown
                    // hash or an image path gives "[图片]", and a known non-image path gives "[文件]".
                    int hash_code = item.Value.GetHashCode();
                    string path = RtfEmojiDictionary.Instance.GetFilePahtByHex(hash_code);
                    if (string.IsNullOrEmpty(path) || IsImage(path))
                    {
                        rtf = rtf.Replace(item.Value, "[图片]");
                    }
                    else
                    {
                        rtf = rtf.Replace(item.Value, "[文件]");
                    }
                }
            }
            // Writing the edited RTF back makes Text read out the substituted placeholders.
            Rtf = rtf;

            var text = this.Text.TrimEnd();
            this.Text = "";
            return text;
        }

        /// <summary>
        /// Receives OnSendFile, OnSendText and OnInputAt. Every call uses ?., so while SendEvent is
        /// null nothing is passed on.
        /// </summary>
        public IChatSendEvent SendEvent { private get; set; }

        #region 逻辑处理

        /// <summary>
        /// 根据内容类型分发处理
        /// </summary>
        /// <param name="text"></param>
        public void AppendText(string text)
        {
            // RTF is built only when at least one bracketed code in the text resolves to an emoji
            // through rtfCreate. Otherwise, or without picture support, the text replaces the
            // selection as is.
            if (!RtfCreatex.PicturesUnsupported && ExistEmojiCode(text))
            {
                string rtf = rtfCreate.Build(text);
                SelectedRtf = rtf;
            }
            else
            {
                SelectedText = text;
            }
        }

        public string AppendAtMember(string userId, string nickname)
        {
            if (!atMember.ContainsKey(userId))
            {
                atMember.Add(userId, nickname);
            }
            int point = this.SelectionStart;
            if (this.TextLength > 0 && point > 0)
            {
                // Example: text "hi @" with the caret at 4; the '@' at index 3 is deleted and
                // point becomes 3, so the mention starts where the '@' was.
                string str = this.Text.Substring(point - 1, 1);
                if ("@" == str)
                {
                    this.Select(point - 1, 1);
                    this.SelectedText = "";
                    point -= 1;
                }
            }
            this.SelectionStart = point;
            string text = string.Format("@{0} ", nickname);
            string rtf = rtfCreate.GetTextRtf(text, Applicate.myFont, Color.CadetBlue, Color.White);
            if (RtfCreatex.PicturesUnsupported)
            {
                // Mono's box draws the text after inserted RTF wrongly: the mention goes in as plain text.
                SelectedText = text;
            }
            else
            {
                SelectedRtf = rtf;
            }
            // Resetting colours and font makes text typed after the mention use the box defaults
            // instead of the mention colours.
            SelectionBackColor = this.BackColor;
            SelectionColor = this.ForeColor;
            SelectionFont = this.Font;
            // Puts the caret after the mention and its space: with point 3 and nickname "Ann",
            // "@Ann " has length 5, so the caret goes to 8.
            this.SelectionStart = point + text.Length;
            return rtf;
        }

        /// <summary>
        /// 发送消息
        /// 1. 解析图片路径和文件
        /// 2. 发送文字和图片
        /// </summary>
        public void SendContent()
        {
            // Walks the picture groups in order. Emoji become [name]. Other pictures are sent as
            // files through their stored path; with no stored path, a group holding an image is
            // saved as Paste_<hash> and sent instead. Each non-emoji group is then replaced by a
            // space.
            if (RtfCreatex.PicturesUnsupported)
            {
                SendTextAndMarks();
                return;
            }
            string rtf = Rtf;
            string match = rtf;
            foreach (Match item in Regex.Matches(match, @"{\\pict[^}]+}"))
            {
                Match code = Regex.Match(item.Value, @"c40e0{4}e0(\d\d)");
                if (code.Success)
                {
                    string sort = code.Groups[1].ToString();
                    string name = RtfEmojiDictionary.Instance.GetEmojiNameBySort(sort);
                    match = match.Replace(item.Value, $"[{name}]");
                }
                else
                {
                    var rtf_code = item.Value.Replace("\r\n", "");
                    // Line breaks are removed before hashing so the key matches the one
                    // GetDraftText computes for the same group.
                    int hash_code = rtf_code.GetHashCode();
                    string path = RtfEmojiDictionary.Instance.GetFilePahtByHex(hash_code);
                    if (string.IsNullOrEmpty(path))
                    {
                        if (EQControlManager.JudgeRtfHaveImg(item.Value))
                        {
                            Image image = EQControlManager.RtfToImageSave(item.Value);
                            if (!BitmapUtils.IsNull(image))
                            {
                                path = SavePasteImage(hash_code, image);
                                SendEvent?.OnSendFile(path);
                            }
                        }
                    }
                    else
                    {
                        SendEvent?.OnSendFile(path);
                    }
                    // A space rather than nothing keeps the text on either side of a picture
                    // apart.
                    match = match.Replace(item.Value, " ");
                }
            }
            // Text is read only after Rtf is replaced, so emoji names survive as text while the
            // file pictures are gone.
            Rtf = match;

            //去掉末尾的回车
            var text = this.Text.TrimEnd();
            this.Text = "";
            // With empty text nothing is sent and the recorded mentions are kept.
            if (!UIUtils.IsNull(text))
            {
                try
                {
                    SendEvent?.OnSendText(text, atMember);
                }
                finally
                {
                    // The finally clears mentions even when OnSendText throws, so they don't carry
                    // into the next message.
                    atMember.Clear();
                }
            }
        }

        /// <summary>
        /// SendContent where the box holds no pictures: each attachment mark, in the order of the
        /// text, goes to OnSendFile and becomes a space; then the text as SendContent sends it.
        /// </summary>
        private void SendTextAndMarks()
        {
            string text = this.Text;
            // Only marks still present in the text are sent, ordered by first position:
            // "[文件:a.txt] x [图片:b.png]" sends a.txt, then b.png, and leaves " x " before trimming.
            // Marks the user deleted are dropped with the rest of attachments.
            foreach (var mark in attachments.Where(m => text.Contains(m.Key)).OrderBy(m => text.IndexOf(m.Key)).ToList())
            {
                SendEvent?.OnSendFile(mark.Value);
                text = text.Replace(mark.Key, " ");
            }
            attachments.Clear();
            this.Text = "";
            text = text.TrimEnd();
            if (!UIUtils.IsNull(text))
            {
                try
                {
                    SendEvent?.OnSendText(text, atMember);
                }
                finally
                {
                    atMember.Clear();
                }
            }
        }

        /// <summary>Puts an attachment mark at the caret (see attachments).</summary>
        private void InsertAttachmentMark(string path)
        {
            // The same file name from a different path gets a numbered mark. A second a.txt from
            // another folder becomes "[文件:a.txt(2)]" and a third "(3)", while the same path reuses
            // its mark.
            string mark = string.Format("[{0}:{1}]", IsImage(path) ? "图片" : "文件", Path.GetFileName(path));
            for (int i = 2; attachments.ContainsKey(mark) && attachments[mark] != path; i++)
            {
                mark = string.Format("[{0}:{1}({2})]", IsImage(path) ? "图片" : "文件", Path.GetFileName(path), i);
            }
            attachments[mark] = path;
            SelectedText = mark;
        }

        /// <summary>
        /// 文本匹配表情code
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool ExistEmojiCode(string text)
        {
            // Candidate codes are bracketed word runs with at most one hyphen, e.g. "[smile]" or
            // "[a-b]"; the first one rtfCreate resolves to a path decides.
            foreach (Match item in Regex.Matches(text, @"\[(\w*-?\w+)\]"))
            {
                var match = item.Groups[1].ToString();
                string path = rtfCreate.ExistEmojiCode(match);
                if (!string.IsNullOrEmpty(path))
                {
                    return true;
                }
            }
            return false;

        }

        void ChatxTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        void ChatxTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            //拦截Ctrl+V粘贴
            if (e.Control && e.KeyCode == Keys.V)
            {
                try
                {
                    // Handled stops the box's own paste. Exceptions from the custom paste are
                    // caught and ignored here.
                    e.Handled = true;
                    HandlerClipboardPaste(null, null);
                }
                catch (Exception)
                {
                }
            }
            else if (e.KeyData == Keys.Enter)
            {
                // No line break is typed after the send (Mono adds it unless the key press is suppressed).
                e.SuppressKeyPress = true;
                // KeyData equals Keys.Enter only with no modifier, so Shift+Enter or Ctrl+Enter
                // keep the box's default handling.
                SendContent();
            }

            if (e.Shift)
            {
                // @
                if (e.KeyCode == Keys.D2)
                {
                    // BeginInvoke posts OnInputAt so it runs after this key event has been
                    // processed.
                    BeginInvoke(new BeginInvokeDelegate(BeginInvokeMethod));
                }
                //输入法
                else if (e.KeyCode == Keys.ProcessKey)
                {
                    // Which character the input method produces isn't known yet, so the return
                    // keeps isInputAt set for ChatTextChanged.
                    isInputAt = true;
                    return;
                }
            }
            // Any other key clears the input-method flag.
            isInputAt = false;
            if (e.KeyCode == Keys.Back)
            {
                // Matches an "@name" token, with an optional trailing space, that ends at the
                // caret. When the name belongs to a recorded member, Backspace deletes the whole
                // mention and its member entry, not a single character.
                var match = Regex.Match(this.Text.Substring(0, this.SelectionStart), @"@([^@\s]\S*)\s?$");

                if (match.Success)
                {
                    // atname drops the '@' but may keep a trailing space, hence the Trim. Example:
                    // in "hi @Ann " with the caret at the end, the match "@Ann " is at index 3; if
                    // Ann is a recorded nickname, the five characters are removed and the caret
                    // goes to 3.
                    var atname = match.Value.Remove(0, 1);
                    bool isMember = false;
                    foreach (var entry in atMember)
                    {
                        if (entry.Value == atname.Trim())
                        {
                            // Only the first member with that nickname is removed, and the break
                            // leaves the loop right after the dictionary changes.
                            atMember.Remove(entry.Key);
                            isMember = true;
                            break;
                        }
                    }

                    if (isMember)
                    {
                        // The key press is suppressed too, or it deletes one more character.
                        e.SuppressKeyPress = true;

                        this.Select(match.Index, match.Length);
                        this.SelectedText = "";
                        this.SelectionStart = match.Index;
                    }
                }
            }
        }

        /// <summary>
        /// Drops the recorded mentions without sending anything.
        /// </summary>
        internal void ClearAtmember()
        {
            atMember.Clear();
        }
        private void BeginInvokeMethod()
        {
            SendEvent?.OnInputAt();
        }
        #endregion

        #region 处理复制粘贴

        /// <summary>
        /// 当检测到用户进行粘贴Clipboard
        /// 因既有图片,又有文本,所以必须判断一下粘贴的内容
        /// 是图片还是文本或是文件,进行相应的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandlerClipboardPaste(object sender, EventArgs e)
        {
            try
            {
                // Formats are tried in a fixed order: HTML (falling back to the bitmap when
                // HandlerPasteHtml inserts nothing), RTF, text, bitmap and then file drop. Only
                // the first format present is used, and errors are logged by message.
                IDataObject IData = Clipboard.GetDataObject();
                if (IData.GetDataPresent(DataFormats.Html))
                {
                    if (!HandlerPasteHtml(IData) && IData.GetDataPresent(DataFormats.Bitmap))
                    {
                        HandlerPasteImage(IData);
                    }
                }
                else if (IData.GetDataPresent(DataFormats.Rtf))
                {
                    HandlerPasteRtf(IData);
                }
                else if (IData.GetDataPresent(DataFormats.Text) || IData.GetDataPresent(DataFormats.UnicodeText))
                {
                    HandlerPasteText(IData);
                }
                else if (IData.GetDataPresent(DataFormats.Bitmap))
                {
                    HandlerPasteImage(IData);
                }
                else if (IData.GetDataPresent(DataFormats.FileDrop))
                {
                    HandlerPasteFile(IData);
                }
            }
            catch (Exception eee)
            {
                LogUtils.Error(eee.Message);
            }
        }

        /// <summary>
        /// Returns true when it inserted something. HTML whose SourceURL is an .xls/.xlsx file,
        /// Excel markup, or Word markup containing &lt;img&gt; is pasted as an image. Otherwise the
        /// plain text is inserted, with Unicode preferred. False lets the caller try the bitmap.
        /// </summary>
        private bool HandlerPasteHtml(IDataObject IData)
        {
            string html = Convert.ToString(IData.GetData(DataFormats.Html));
            if (!string.IsNullOrWhiteSpace(html))
            {
                int pos = html.IndexOf("SourceURL:file:");
                if (pos > -1)
                {
                    string url = html.Substring(pos);
                    int p = url.IndexOf("\r\n");
                    string ext = System.IO.Path.GetExtension(html.Substring(pos, p));
                    if (ext.Equals(".xlsx") || ext.Equals(".xls"))
                    {
                        HandlerPasteImage(IData);
                        return true;
                    }
                }
                pos = html.IndexOf("urn:schemas-microsoft-com:office:excel");//excel
                if (pos > -1)
                {
                    HandlerPasteImage(IData);
                    return true;
                }
                if (html.IndexOf("urn:schemas-microsoft-com:office:word") > -1//word
                    && html.IndexOf("<img") > -1)
                {
                    HandlerPasteImage(IData);
                    return true;
                }
                var str = string.Empty;
                if (IData.GetDataPresent(DataFormats.UnicodeText))
                {
                    str = IData.GetData(DataFormats.UnicodeText).ToString();
                }
                else if (IData.GetDataPresent(DataFormats.Text))
                {
                    str = IData.GetData(DataFormats.Text).ToString();
                }
                if (!string.IsNullOrEmpty(str))
                {
                    AppendText(str);
                    return true;
                }
            }
            return false;
        }

        private void HandlerPasteRtf(IDataObject IData)
        {
            var rtf = IData.GetData(DataFormats.Rtf).ToString();
            // Removing the empty {\*\picprop} group lets the picture pattern, which stops at the
            // first '}', take in a picture's data.
            rtf = rtf.Replace("\r\n", "").Replace(@"{\*\picprop}", "");
            MatchCollection match_emoji = Regex.Matches(rtf, @"{\\pict[^}]+}");
            // Emoji groups are swapped for this program's own emoji RTF, looked up by name. Other
            // picture groups stay as they are.
            foreach (Match item in match_emoji)
            {
                Match code = Regex.Match(item.Value, @"c40e0{4}e0(\d\d)");
                if (code.Success)
                {
                    string sort = code.Groups[1].ToString();
                    string name = RtfEmojiDictionary.Instance.GetEmojiNameBySort(sort);
                    string rtf_text = RtfEmojiDictionary.Instance.GetEmojiRtfByName(name);
                    rtf = rtf.Replace(item.Value, rtf_text);
                }
            }
            // Any picture group at all makes the whole RTF go in. Without pictures only plain text
            // is inserted, with ANSI text preferred here.
            if (match_emoji.Count > 0)
            {
                SelectedRtf = rtf;
            }
            else
            {
                var str = string.Empty;
                if (IData.GetDataPresent(DataFormats.Text))
                {
                    str = IData.GetData(DataFormats.Text).ToString();
                }
                else if (IData.GetDataPresent(DataFormats.UnicodeText))
                {
                    str = IData.GetData(DataFormats.UnicodeText).ToString();
                }
                if (!string.IsNullOrEmpty(str))
                {
                    AppendText(str);
                }
            }
        }


        /// <summary>
        /// 粘贴文本
        /// </summary>
        /// <param name="IData"></param>
        private void HandlerPasteText(IDataObject IData)
        {
            // This method is reached only when no HTML is present, so HandlerPasteHtml gets no
            // HTML, returns false, and plain text is inserted.
            if (!HandlerPasteHtml(IData))
            {
                var str = string.Empty;
                if (IData.GetDataPresent(DataFormats.Text))
                {
                    str = IData.GetData(DataFormats.Text).ToString();
                }
                else if (IData.GetDataPresent(DataFormats.UnicodeText))
                {
                    str = IData.GetData(DataFormats.UnicodeText).ToString();
                }
                if (!string.IsNullOrEmpty(str))
                {
                    AppendText(str);
                }
            }
        }

        /// <summary>
        /// 粘贴文件
        /// </summary>
        /// <param name="IData"></param>
        private void HandlerPasteFile(IDataObject IData)
        {
            // The paths come from the clipboard's file drop list, not from IData. The limit of 9
            // is checked before each one; image extensions go in as pictures and others as file
            // icons.
            if (Clipboard.GetFileDropList().Count > 0)
            {
                foreach (var file in Clipboard.GetFileDropList())
                {
                    if (IsMaxFileCount())
                    {
                        return;
                    }
                    if (IsImage(file))
                    {
                        Image image = Image.FromFile(file);
                        HandlerPasteImage(image);
                    }
                    else
                    {
                        System.IO.FileInfo info = new System.IO.FileInfo(file);
                        HandlerPasteFile(info);
                    }
                }
            }
        }

        /// <summary>
        /// 粘贴图片
        /// </summary>
        /// <param name="IData"></param>
        private void HandlerPasteImage(IDataObject IData)
        {
            if (IsMaxFileCount())
            {
                return;
            }
            // Without a bitmap, the first file-drop path is used when it exists and FileUtils
            // rates it type 1; otherwise nothing is pasted.
            Image image = (Bitmap)IData.GetData(DataFormats.Bitmap);
            if (BitmapUtils.IsNull(image))
            {
                var file_array = IData.GetData(DataFormats.FileDrop) as string[];
                var paths = file_array;
                if (file_array != null && paths.Length != 0 && !string.IsNullOrWhiteSpace(paths[0])
                    && System.IO.File.Exists(paths[0]) && FileUtils.GetFileTypeByNanme(paths[0]) == 1)
                {
                    image = Image.FromFile(paths[0]);
                }
                else
                {
                    return;
                }
            }
            HandlerPasteImage(image);
        }
        private void HandlerPasteImage(Image image)
        {
            // Without picture support, the image is saved under a random hash and inserted as a
            // mark. In both branches the passed image is disposed.
            if (RtfCreatex.PicturesUnsupported)
            {
                InsertAttachmentMark(SavePasteImage(Guid.NewGuid().GetHashCode(), image));
                image.Dispose();
                return;
            }
            int width = image.Width;
            int height = image.Height;
            // The picture shown in the box is a copy scaled by ModifyWidthAndHeight against
            // 150x150, while the full-size image is what gets saved and sent.
            EQControlManager.ModifyWidthAndHeight(ref width, ref height, 150, 150);
            Bitmap newbitmap = new Bitmap(image, width, height);
            string image_rtf = rtfCreate.GetIntactImageRtf(newbitmap, this);
            SelectedRtf = image_rtf;
            string new_rtf_code = Regex.Match(image_rtf, @"{\\pict[^}]+}").Value;
            int hash_code = new_rtf_code.GetHashCode();
            string pastePath = SavePasteImage(hash_code, image);
            // Maps the hash of the inserted picture group to the saved path; SendContent looks it
            // up to send the original file.
            RtfEmojiDictionary.Instance.SetFilePahtByHex(hash_code, pastePath);

            image.Dispose();
            newbitmap.Dispose();
        }
        private void HandlerPasteFile(System.IO.FileInfo file)
        {
            // An empty or null file shows a "data_error" tip and inserts nothing.
            if (file == null || file.Length == 0)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("data_error", "数据错误", false), true);
                return;
            }
            if (RtfCreatex.PicturesUnsupported)
            {
                InsertAttachmentMark(file.FullName);
                return;
            }

            // A 48x48 shell thumbnail stands for the file in the box.
            Bitmap newbitmap = WindowsThumbnailProvider.GetThumbnail(file.FullName,
                48, 48, ThumbnailOptions.None);
            string newrtf = rtfCreate.GetIntactImageRtf(newbitmap, this);

            // Absolute hash padded to ten digits, e.g. 1234567 becomes "0001234567".
            var file_name = Math.Abs(file.FullName.GetHashCode()).ToString("D10");

            // Ten characters at offset 419 of the thumbnail RTF are overwritten with that number,
            // so the inserted RTF carries the path's hash.
            newrtf = newrtf.Remove(419, 10);
            newrtf = newrtf.Insert(419, file_name);

            if (file_name.Length != 10)
            {
                HttpUtils.Instance.ShowPromptBox("出错了" + file.FullName, false);
                return;
            }
            SelectedRtf = newrtf;

            var matchIamge = Regex.Match(newrtf, @"{\\pict[^}]+}").Value;
            // Key is the hash of the picture group as inserted; SendContent maps it back to
            // file.FullName and sends that file.
            int hash_code = matchIamge.GetHashCode();

            RtfEmojiDictionary.Instance.SetFilePahtByHex(hash_code, file.FullName);

            newbitmap.Dispose();
        }

        public bool IsImage(string item)
        {
            // Test on the extension only, case-insensitive and anchored at the end: "A.PNG"
            // matches, "a.png.txt" doesn't.
            return Regex.Match(item, @"\.(png|jpg|gif|bmp|webp)$", RegexOptions.IgnoreCase).Success;
        }
        public bool IsVideo(string item)
        {
            return Regex.Match(item, @"\.(mp4|wmv|avi|mkv|rmvb)$", RegexOptions.IgnoreCase).Success;
        }
        /// <summary>
        /// True when 9 or more attachments are present. Without picture support it counts marks
        /// still in the text; otherwise it counts picture groups minus emoji-pattern matches.
        /// Example: 10 groups of which 2 are emoji gives 8, so one more is allowed.
        /// </summary>
        private bool IsMaxFileCount()
        {
            if (RtfCreatex.PicturesUnsupported)
            {
                return attachments.Keys.Count(mark => Text.Contains(mark)) >= 9;
            }
            MatchCollection m = Regex.Matches(Rtf, @"{\\pict[^}]+}");
            if (m != null && m.Count > 0)
            {
                MatchCollection matchemoji = Regex.Matches(Rtf, @"c40e0{4}e0(\d\d)");
                if (matchemoji != null)
                {
                    return m.Count - matchemoji.Count >= 9;
                }
                else
                    return m.Count >= 9;
            }
            return false;
        }
        /// <summary>
        /// Saves to ImageFolderPath as Paste_&lt;hash&gt;.&lt;ext&gt;, with the extension taken
        /// from the raw format. A file already at that name is kept and its path returned, so equal
        /// hashes share one file.
        /// </summary>
        private string SavePasteImage(int hash_code, Image image)
        {
            string format;
            ImageFormat otype = GetImageFormat(image, out format);
            string path = string.Format("{0}Paste_{1}.{2}", AppDirectory.ImageFolderPath, hash_code, format);
            if (!System.IO.File.Exists(path))
                image.Save(path);
            return path;
        }

        /// <summary>
        /// Maps the raw format to an extension. Any other format gets "png" and a null ImageFormat.
        /// </summary>
        private ImageFormat GetImageFormat(Image _img, out string format)
        {
            if (_img.RawFormat.Equals(ImageFormat.Jpeg))
            {
                format = "jpg";
                return ImageFormat.Jpeg;
            }
            else if (_img.RawFormat.Equals(ImageFormat.Gif))
            {
                format = "gif";
                return ImageFormat.Gif;
            }
            else if (_img.RawFormat.Equals(ImageFormat.Png))
            {
                format = "png";
                return ImageFormat.Png;
            }
            else if (_img.RawFormat.Equals(ImageFormat.Bmp))
            {
                format = "bmp";
                return ImageFormat.Bmp;
            }
            else
            {
                format = "png";
                return null;
            }
        }
        /// <summary>
        /// Looser form of the emoji pattern, without the two sort digits.
        /// </summary>
        private bool CheckIsEmojiRtf(string rtf)
        {
            return Regex.Match(rtf, @"c40e0{4}e").Success;
        }

        private string GetPasteImagePath(string image_rtf)
        {
            // Hashes the part of the RTF that EQControlManager.subRtf returns; unlike
            // SavePasteImage, the extension here is always png.
            int code = EQControlManager.subRtf(image_rtf).GetHashCode();
            string path = string.Format("{0}Paste_{1}.png", AppDirectory.ImageFolderPath, code);
            return path;
        }

        private void TextBox_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag is accepted as a copy; the drop handler ignores data without a file list.
            e.Effect = DragDropEffects.Copy;
        }

        private void TextBox_DragDrop(object sender, DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null)
            {
                // At most the first 9 dropped paths are handled, stopping early once the box holds
                // 9 attachments. Every path, images included, goes in as a file.
                for (int i = 0; i < Math.Min(files.Length, 9); i++)
                {
                    if (IsMaxFileCount())
                    {
                        break;
                    }
                    System.IO.FileInfo info = new System.IO.FileInfo(files[i]);
                    HandlerPasteFile(info);
                }
            }

        }

        private void ChatTextChanged(object sender, EventArgs e)
        {
            if (isInputAt)
            {
                isInputAt = false;
                // The flag is cleared first, then OnInputAt is raised when the character just
                // before the caret is '@' or full-width '＠'.
                var at = this.Text.Substring(this.SelectionStart - 1, 1);
                if ("@" == at || "＠" == at)
                {
                    BeginInvoke(new BeginInvokeDelegate(BeginInvokeMethod));
                }
            }
            // 针对输入切换字体渲染异常
            if (this.TextLength == 0)
            {
                // On an empty box SelectAll selects only the insertion point, so the next typed
                // text takes ForeColor.
                this.SelectAll();
                SelectionColor = this.ForeColor;
            }
        }
    }
    #endregion
}
