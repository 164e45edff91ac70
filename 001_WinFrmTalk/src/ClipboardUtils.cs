/*
 * Puts the content of a chat message on the Windows clipboard, choosing by message type: text and
 * replies go as text, images as a bitmap or a GIF file, and files and videos as a file drop list.
 * Local files are looked up first at the message's stored path and then in the app's file, image
 * or video folder. A video found in neither place is downloaded, and it is copied only if the
 * download succeeds.
 */
using DownxLibrary;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    public class ClipboardUtils
    {
        #region 复制消息或图片
        /// <summary>
        /// 复制消息或图片
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="def_data"></param>
        public static void CopyMessage(MessageObject msg, object def_data)
        {
            // Message types without a case below leave the clipboard as it was.
            switch (msg.type)
            {
                case kWCMessageType.Text:
                case kWCMessageType.Reply:
                    {
                        // A non-empty text form of def_data wins over msg.content; the message
                        // content is copied only when def_data is null or its text is empty.
                        if (def_data != null)
                        {
                            var tmp_text = def_data.ToString();
                            if (!UIUtils.IsNull(tmp_text))
                            {
                                Clipboard.Clear();
                                Clipboard.SetText(tmp_text);
                                return;
                            }
                        }

                        // An empty content copies nothing, so the old clipboard contents stay in
                        // place.
                        if (!UIUtils.IsNull(msg.content))
                        {
                            Clipboard.Clear();
                            Clipboard.SetText(msg.content);
                        }
                    }
                    break;
                case kWCMessageType.Image:
                    {
                        CopyMessage_Image(msg, def_data);
                    }
                    break;
                case kWCMessageType.File:
                    {
                        // A message with a non-empty objectId is refused with a tip, and nothing
                        // is copied.
                        if (!UIUtils.IsNull(msg.objectId))
                        {
                            HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("encrypted_file_cannot_be_copied", "加密文件无法复制"));
                            return;
                        }

                        // Lookup order is fileName as a full path, then the bare name inside the
                        // file folder; if neither exists, the content text is copied in place of
                        // the file.
                        var filePath = msg.fileName;
                        if (!File.Exists(filePath))
                        {
                            filePath = AppDirectory.FileFolderPath + FileUtils.GetFileName(msg.fileName);
                            if (!File.Exists(filePath))
                            {
                                Clipboard.Clear();
                                Clipboard.SetText(msg.content);
                                return;
                            }
                        }
                        Clipboard.SetFileDropList(new StringCollection { filePath });
                    }
                    break;
                case kWCMessageType.Video:
                    {
                        var filePath = msg.fileName;
                        if (!File.Exists(filePath))
                        {
                            // Unlike files, the local name here is taken from content, not
                            // fileName; videos are kept in the video folder (as the player and
                            // "save as" keep them).
                            filePath = AppDirectory.VideoFolderPath + FileUtils.GetFileName(msg.content);
                            if (!File.Exists(filePath))
                            {
                                // The download ends in a callback, so this method returns at once.
                                // The clipboard is filled and the tip shown only when state
                                // reports success; a failed download copies nothing.
                                Downloader.Instance.DownUrl(msg.content).StartDown((state, path) => {

                                    if (state)
                                    {
                                        var st = new StringCollection();
                                        st.Add(path);

                                        Clipboard.Clear();
                                        Clipboard.SetFileDropList(st);
                                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("copy_succeeded", "复制成功"));
                                    }

                                });
                                return;
                            }
                        }
                        var sc = new StringCollection();
                        sc.Add(filePath);

                        Clipboard.Clear();
                        Clipboard.SetFileDropList(sc);
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("copy_succeeded", "复制成功"));
                        return;

                    }
                default: break;
            }
        }
        /// <summary>
        /// The cached copy in the image folder, named after the file name in content, is tried
        /// first, then fileName.
        /// </summary>
        private static void CopyMessage_Image(MessageObject msg, object image)
        {
            var imageName = FileUtils.GetFileName(msg.content);
            var filePath = AppDirectory.ImageFolderPath + imageName;
            if (!File.Exists(filePath))
            {
                filePath = msg.fileName;
            }

            // GIFs are copied as a file drop list, and only when the file exists; a missing GIF
            // copies nothing.
            if (FileUtils.IsGif(msg.content))
            {
                if (File.Exists(filePath))
                {
                    StringCollection st = new StringCollection();
                    st.Add(filePath);
                    Clipboard.Clear();
                    Clipboard.SetFileDropList(st);
                }
            }
            else
            {
                if (File.Exists(filePath))
                {
                    // A file on disk replaces the image the caller passed; without one, the
                    // caller's object is put on the clipboard as given.
                    image = Image.FromFile(filePath);
                }
                Clipboard.Clear();
                // copy=true keeps the data on the clipboard after the program exits; the call
                // retries 3 times, 200 ms apart, if the clipboard is busy.
                Clipboard.SetDataObject(image, true, 3, 200);
            }
        }
        #endregion
    }
}
