/*
 * Finds, downloads and opens the files and images attached to chat messages. ChatOpenFile works
 * out a local path with GetFilePath and, when the message carries a file password not yet entered,
 * asks for it in FrmOpenPwdFile before calling OpenFileClick. OpenFileClick opens a file that is
 * already on disk, or downloads it from msg.content, showing progress on an optional
 * FileInfoLayout and opening the file once the download succeeds. OpenFile shows program-like
 * files in their folder instead of running them, and OpenWithSystem picks the shell or xdg-open by
 * platform. GetImagePath looks for a cached image, first by name and then by a thumbnail name
 * built from the message id.
 */
using DownxLibrary;
using DownxLibrary.Down.Request;
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.Help
{
    public class ChatClick
    {

        public static void ChatOpenFile(MessageObject msg, FileInfoLayout layout = null)
        {
            string file_path = GetFilePath(msg);
            // objectId holds the file password, and a message id already listed in
            // Applicate.Filepwds skips the prompt.
            if (UIUtils.IsNull(msg.objectId) || Applicate.Filepwds.Contains(msg.messageId))
            {//未设置文件密码
                OpenFileClick(msg, file_path, layout);
            }
            else
            {//设置了密码
                FrmOpenPwdFile openPwdFile = new FrmOpenPwdFile();
                openPwdFile.filepwd = msg.objectId;
                openPwdFile.messageid = msg.messageId;
                openPwdFile.ShowDialog();
                // Only OK goes on to open the file; cancelling or closing the dialog does nothing.
                if (openPwdFile.DialogResult == DialogResult.OK)
                {
                    OpenFileClick(msg, file_path, layout);
                }
            }
        }

        public static string GetFilePath(MessageObject msg)
        {
            // A fileName that already exists locally wins; otherwise the name is taken from
            // fileName, or from content when fileName is empty.
            if (File.Exists(msg.fileName))
            {
                return msg.fileName;
            }
            else
            {
                // Empty content or the error marker gives "", which OpenFileClick treats as
                // nothing to open.
                if (UIUtils.IsNull(msg.content) || "文件错误" == msg.content)
                {
                    return "";
                }
                // where the chat's other readers (save as, copy) look for a downloaded file
                string file_name = FileUtils.GetFileName(UIUtils.IsNull(msg.fileName) ? msg.content : msg.fileName);
                return AppDirectory.FileFolderPath + file_name;
            }
        }

        private static void OpenFileClick(MessageObject msg, string file_path, FileInfoLayout layout)
        {
            if ("" == file_path)
            {
                return;
            }
            if (File.Exists(file_path))
            {
                try
                {
                    OpenFile(file_path);
                }
                catch (Exception) { }

            }
            else
            {
                // Status 1 marks the layout as downloading until DownloadResult sets it back to 0.
                if (NoIsDisposed(layout))
                {
                    layout.Status = 1;
                }
                DownRequest request = Downloader.Instance.DownUrl(msg.content);
                // A request that already has a save path keeps it, so the completion callback
                // opens the path it receives rather than file_path.
                if (UIUtils.IsNull(request.FilePath))
                {
                    request.SavePath(file_path);
                }
                if (NoIsDisposed(layout))
                {
                    layout.ProgressColor = System.Drawing.Color.Lime;
                }
                // These callbacks can run after the layout has closed, so each one checks
                // NoIsDisposed again before touching the control.
                request.DownProgress((int progress) =>
                {
                    if (NoIsDisposed(layout))
                    {
                        layout.Progress = progress; 
                    }
                }).DownSpeed((string speed) =>
                {
                    if (NoIsDisposed(layout))
                    {
                        layout.Speed = speed; 
                    }
                }).StartDown((bool state, string path) => {
                    if (NoIsDisposed(layout))
                    {
                        DownloadResult(layout, path, state);
                    }
                    // a failed download has nothing to open
                    if (state && File.Exists(path))
                    {
                        try
                        {
                            OpenFile(path);
                        }
                        catch (Exception) { }
                    }
                });
            }
        }

        /// <summary>
        /// Clears the busy state and the progress bar, then shows either a done label or an error
        /// label followed by the path.
        /// </summary>
        private static void DownloadResult(FileInfoLayout layout, string path, bool state)
        {
            layout.Status = 0;
            layout.Progress = 0;
            if (state)
            {
                layout.SpeedText = "已下载";
            }
            else
            {
                layout.SpeedText = "下载错误:" + path;
            }
        }

        /// <summary>
        /// True only when the layout exists, is still attached to a parent, is not disposing or
        /// disposed, and has a window handle.
        /// </summary>
        private static bool NoIsDisposed(FileInfoLayout layout)
        {
            if (layout == null
                || layout.Parent == null
                || layout.Disposing
                || layout.IsDisposed
                || !layout.IsHandleCreated
                )
            {
                return false;
            }
            return true;
        }

        public static void OpenFile(string filePath)
        {
            if (IsExeFile(filePath))
            {
                // a program, script or shortcut is shown in its folder, not run (Explorer only on Windows)
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // Quotes are stripped so the name stays inside the single quoted /select
                    // argument.
                    Process.Start("explorer.exe", "/select,\"" + filePath.Replace("\"", "") + "\"");
                }
                else
                {
                    OpenWithSystem(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                }
            }
            else
            {
                OpenWithSystem(filePath);
            }
        }

        /// <summary>
        /// Hands a file or folder to the system's opener: the shell on Windows, elsewhere the
        /// desktop's (xdg-open; Mono's Process.Start runs no opener for a document or folder).
        /// </summary>
        public static void OpenWithSystem(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Process.Start(path);
            }
            else
            {
                // Backslashes and quotes are escaped so the whole path reaches xdg-open as one
                // quoted argument.
                Process.Start("xdg-open", "\"" + path.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            }
        }

        public static bool IsExeFile(string item)
        {
            // The extension must end the name and is matched case-insensitively: "setup.EXE"
            // matches, but "notes.exe.txt" does not.
            return Regex.Match(item, "\\.(exe|com|scr|pif|bat|cmd|vbs|vbe|js|jse|wsf|wsh|ps1|msi|hta|cpl|reg|jar|lnk|url|sh|desktop)$", RegexOptions.IgnoreCase).Success;
        }

        public static string GetImagePath(MessageObject msg)
        {
            // With empty content or the "error" marker, only an existing fileName can be returned.
            if (UIUtils.IsNull(msg.content) || "error" == msg.content)
            {
                if (!File.Exists(msg.fileName))
                {
                    return "";
                }
            }
            if (File.Exists(msg.fileName))
            {
                return msg.fileName;
            }
            // content is preferred as the name source, with fileName used when content is empty.
            string c = UIUtils.IsNull(msg.content) ? msg.fileName : msg.content;
            string item_name = FileUtils.GetFileName(c);
            string item_ex = FileUtils.GetFileExtension(c);
            string item_path = AppDirectory.ImageFolderPath + item_name;
            if (File.Exists(item_path))
            {
                return item_path;
            }
            else
            {
                // Fallback thumbnail name: ImageFolderPath + "t_" + messageId + extension, so id
                // "42" with ".jpg" gives "t_42.jpg".
                item_path = string.Format("{0}t_{1}{2}", AppDirectory.ImageFolderPath, msg.messageId, item_ex);
                if (File.Exists(item_path))
                {
                    return item_path;
                }
            }
            // No candidate exists on disk, so "" signals that there is no local image.
            return "";
        }
    }
}
