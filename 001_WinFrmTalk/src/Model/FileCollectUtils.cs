/*
 * Helpers for lists of FileCollect records that stand for files shown in a RichTextBox.
 * AddFileCollectToBox makes a 48-pixel thumbnail of a file and pastes it into the box through the
 * clipboard. It then stores the thumbnail's RTF form and adds the new record to the list. Around
 * the paste it saves the clipboard's text, bitmap and file-drop list and writes them back
 * afterwards. Contains looks up records by path, and the two Copy methods make new records that
 * share the original strings and Bitmap.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.IO;
namespace WinFrmTalk.Model
{
    public static class FileCollectUtils
    {
        /// <summary>
        /// List<FileCollect>是否含有某文件
        /// </summary>
        public static bool Contains(this List<FileCollect> fileCollects, string filePath)
        {
            // Paths are compared exactly and case-sensitively, and the result is true when any
            // record matches.
            var result = fileCollects.Find(fc => fc.FilePath.Equals(filePath));
            if (result != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 向文本添加某文件
        /// </summary>
        /// <param name="textBox">Text box.</param>
        /// <param name="filePath">File path.</param>
        /// <param name="fileCollects">List<FileCollect> File collects.</param>
        public static void AddFileCollectToBox(RichTextBox textBox, string filePath, List<FileCollect> fileCollects)
        {
            // The thumbnail is requested at 48 by 48 pixels.
            int WINDOw_SIZE = 48;
            //1.getthumb
            Bitmap thumb = WindowsThumbnailProvider.GetThumbnail(
                                filePath,
                                WINDOw_SIZE,
                                WINDOw_SIZE,
                                ThumbnailOptions.None);
            //2.get imgrtf
            // 复制thumb图片到剪切板
            // 有内容备份
            ClipboardData data = GetAllClipboardData();
            // Clipboard formats other than text, bitmap and file-drop list are not captured above,
            // so they are lost after this Clear.
            Clipboard.Clear();
            // copy=false leaves the image only while the application runs, and the call retries up
            // to 3 times, 200 ms apart, when the clipboard is busy.
            Clipboard.SetDataObject(thumb, false, 3, 200);
            // The thumbnail is pasted only when the box accepts bitmaps, but the record is added
            // either way.
            if (textBox.CanPaste(DataFormats.GetFormat(DataFormats.Bitmap)))
            {
                textBox.Paste();
            }
            // The RTF form is made straight from the thumbnail and kept in the record, separate
            // from what was pasted.
            string imgRtf = EQControlManager.ImageToRtf(thumb);
            //3.添加
            FileCollect fc = new FileCollect()
            {
                FilePath = filePath,
                Thumb = thumb,
                ImgRtf = imgRtf
            };
            fileCollects.Add(fc);
            // 恢复剪贴板内容
            SetAllClipboardData(data);
        }

        /// <summary>
        /// 拷贝FileCollect数组以到另外一个FileCollect数组，浅拷贝
        /// </summary>
        /// <returns>The a new instance of fileCollects.</returns>
        public static List<FileCollect> Copy(this List<FileCollect> fileCollects)
        {
            List<FileCollect> list = new List<FileCollect>();
            foreach (var item in fileCollects)
            {
                // Each element goes through Copy(FileCollect), so the lists are separate while the
                // records still share their Bitmap.
                list.Add(item.Copy());
            }
            return list;
        }

        /// <summary>
        /// 拷贝一份FileCollect的内容，并返回
        /// </summary>
        public static FileCollect Copy(this FileCollect fc)
        {
            // The strings and the Thumb reference are copied as they are, so both records point to
            // the same Bitmap and disposing it through one affects the other.
            return new FileCollect()
            {
                FilePath = fc.FilePath,
                ImgRtf = fc.ImgRtf,
                Thumb = fc.Thumb
            };
        }

        private static ClipboardData GetAllClipboardData()
        {
            // Only the formats present on the clipboard are filled in, and the rest stay unset.
            ClipboardData data = new ClipboardData();

            // 获取剪贴板中所有的数据对象
            IDataObject clipBoardData = Clipboard.GetDataObject();

            // 存在文本则get
            if (clipBoardData.GetDataPresent(DataFormats.Text))
            {
                data.Text = clipBoardData.GetData(DataFormats.Text).ToString();
            }
            //存在图片则get
            if (clipBoardData.GetDataPresent(DataFormats.Bitmap))
            {
                data.Image = (Bitmap)clipBoardData.GetData(DataFormats.Bitmap);
            }
            // The file-drop list is read straight from Clipboard rather than from the data object
            // above.
            if (Clipboard.GetFileDropList().Count > 0)
            {
                data.StringCollection = Clipboard.GetFileDropList();
            }
            return data;
        }

        /// <summary>
        /// 把整个ClipboardDta设置到粘贴板上
        /// </summary>
        private static void SetAllClipboardData(ClipboardData data)
        {
            // isSet records that the image write has already cleared the clipboard.
            bool isSet = false;
            if (!BitmapUtils.IsNull(data.Image))
            {
                Clipboard.Clear();
                isSet = true;
                // copy=true keeps the image on the clipboard after the application exits, and the
                // write is retried 3 times, 300 ms apart.
                Clipboard.SetDataObject(data.Image, true, 3, 300);
            }
            if (!string.IsNullOrEmpty(data.Text))
            {
                // Clear runs before a text write only when no image was written.
                if (!isSet)
                {
                    Clipboard.Clear();
                }
                Clipboard.SetText(data.Text);
            }
            if (data.StringCollection != null)
            {
                if (!isSet)
                {
                    Clipboard.Clear();
                }
                Clipboard.SetFileDropList(data.StringCollection);
            }
        }
    }
}
