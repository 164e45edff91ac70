using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk
{
    /// <summary>
    /// 文件工具: names and types of files, icons, and the removal of the files a chat downloaded.
    /// </summary>
    public static class FileUtils
    {
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };
        private static readonly string[] VideoExtensions = { ".mp4", ".avi", ".mov", ".3gp", ".flv", ".rmvb", ".mkv", ".wmv" };

        /// <summary>The last part of a path or URL ('/' or '\' separated), without a URL query.</summary>
        public static string GetFileName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            int query = path.IndexOf('?');
            if (query >= 0 && path.Contains("://"))
            {
                path = path.Substring(0, query);
            }
            return path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }

        /// <summary>The extension with its dot, in lower case ("" when none).</summary>
        public static string GetFileExtension(string path)
        {
            string name = GetFileName(path);
            int dot = name.LastIndexOf('.');
            return dot < 0 ? "" : name.Substring(dot).ToLowerInvariant();
        }

        public static bool IsVideo(string path)
        {
            return VideoExtensions.Contains(GetFileExtension(path));
        }

        public static bool IsGif(string path)
        {
            return GetFileExtension(path) == ".gif";
        }

        /// <summary>
        /// File type code: 1 image, 2 audio, 3 video, 4 ppt, 5 excel, 6 word, 7 archive, 8 text,
        /// 10 pdf, 11 apk, 9 anything else.
        /// </summary>
        public static int GetFileTypeByNanme(string path)
        {
            string ext = GetFileExtension(path);
            if (ImageExtensions.Contains(ext)) return 1;
            if (VideoExtensions.Contains(ext)) return 3;
            switch (ext)
            {
                case ".mp3": case ".wav": case ".amr": return 2;
                case ".ppt": case ".pptx": return 4;
                case ".xls": case ".xlsx": return 5;
                case ".doc": case ".docx": return 6;
                case ".rar": case ".zip": case ".7z": return 7;
                case ".txt": return 8;
                case ".pdf": return 10;
                case ".apk": return 11;
                default: return 9;
            }
        }

        /// <summary>Shows the icon of the file type (see GetFileTypeByNanme).</summary>
        public static void SetImageByFileType(int type, PictureBox view, string path)
        {
            switch (type)
            {
                case 1: view.Image = GetFileExtension(path) == ".png" ? Resources.ic_pan_png : IsGif(path) ? Resources.ic_pan_gif : Resources.ic_pan_j; break;
                case 2: view.Image = Resources.ic_pan_y; break;
                case 3: view.Image = Resources.ic_pan_v; break;
                case 4: case 10: view.Image = Resources.ic_pan_p; break;
                case 5: view.Image = Resources.ic_pan_x; break;
                case 6: view.Image = Resources.ic_pan_w; break;
                case 7: view.Image = Resources.ic_pan_z; break;
                case 8: view.Image = Resources.ic_pan_t; break;
                default: view.Image = Resources.ic_pan_cloud; break;
            }
        }

        /// <summary>The image in the file, read without keeping the file locked; null when it can't be read.</summary>
        public static Bitmap FileToBitmap(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                using (var stream = new MemoryStream(File.ReadAllBytes(path)))
                using (var image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>The name with its extension replaced: ("a.mp4", ".jpg") → "a.jpg".</summary>
        public static string ReplaceSuffix(string name, string suffix)
        {
            return Path.ChangeExtension(name, suffix);
        }

        // Paths are built with '\' by many callers.
        private static string Native(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>Total size of the files under the folder (0 when it does not exist).</summary>
        public static long GetDirectorySize(string dir)
        {
            dir = Native(dir);
            return Directory.Exists(dir) ? new DirectoryInfo(dir).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0;
        }

        /// <summary>Wipes the copies that the message's file was downloaded to (images, files, audio, video).</summary>
        public static void WipeDelete(MessageObject msg)
        {
            if (msg == null)
            {
                return;
            }
            string name = GetFileName(msg.content);
            switch (msg.type)
            {
                case kWCMessageType.Image:
                    Wipe(AppDirectory.ImageFolderPath + name);
                    Wipe(AppDirectory.ImageFolderPath + "t_" + msg.messageId + GetFileExtension(msg.content));
                    break;
                case kWCMessageType.Video:
                    Wipe(AppDirectory.VideoFolderPath + name);
                    break;
                case kWCMessageType.Voice:
                    Wipe(AppDirectory.AudioFolderPath + name);
                    Wipe(AppDirectory.AudioFolderPath + name + ".wav");
                    break;
                case kWCMessageType.File:
                    Wipe(AppDirectory.FileFolderPath + name);
                    Wipe(AppDirectory.FileFolderPath + GetFileName(msg.fileName));
                    break;
            }
        }

        /// <summary>Wipes every file the signed-in user downloaded.</summary>
        public static void WipeDeleteAll()
        {
            foreach (string file in Directory.GetFiles(AppDirectory.DownloadsFolderPath, "*", SearchOption.AllDirectories))
            {
                Wipe(file);
            }
        }

        /// <summary>Deletes the files under the folder; files in use are left.</summary>
        public static void ClearAppCacheFile(string dir)
        {
            dir = Native(dir);
            if (!Directory.Exists(dir))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        // Overwrites the file with zeros before deleting it, so its content can't be recovered.
        private static void Wipe(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Write))
                {
                    byte[] zeros = new byte[64 * 1024];
                    for (long left = stream.Length; left > 0; left -= zeros.Length)
                    {
                        stream.Write(zeros, 0, (int)Math.Min(zeros.Length, left));
                    }
                }
                File.Delete(path);
            }
            catch (IOException e)
            {
                LogUtils.Error("wipe " + path + ": " + e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                LogUtils.Error("wipe " + path + ": " + e.Message);
            }
        }
    }
}
