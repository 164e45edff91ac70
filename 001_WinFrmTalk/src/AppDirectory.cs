using System;
using System.Configuration;
using System.IO;

namespace WinFrmTalk
{
    /// <summary>
    /// 本地目录: the program folder and the per-user data folders. Every path ends with a
    /// directory separator and is created on first use. RootPath (the user's data folder) may be
    /// set, e.g. by a test, before use.
    /// </summary>
    public static class AppDirectory
    {
        public static string RootPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WinFrmTalk");

        /// <summary>The folder the program runs from.</summary>
        public static string AppCurrentDirectory => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

        /// <summary>The signed-in user's folder (RootPath/userId/; "common" before sign-in).</summary>
        public static string AppCurrentPerson => Folder(UIUtils.IsNull(Applicate.MyAccount?.userId) ? "common" : Applicate.MyAccount.userId);

        /// <summary>Downloaded and received files, under AppCurrentPerson/Downloads/.</summary>
        internal static string DownloadsFolderPath => Folder(AppCurrentPerson, "Downloads");
        public static string ImageFolderPath => Folder(DownloadsFolderPath, "Image");
        public static string FileFolderPath => Folder(DownloadsFolderPath, "File");
        public static string AudioFolderPath => Folder(DownloadsFolderPath, "Audio");
        public static string VideoFolderPath => Folder(DownloadsFolderPath, "Video");
        public static string GifFolderPath => Folder(DownloadsFolderPath, "Gif");

        private static string Folder(params string[] parts)
        {
            string path = Path.Combine(RootPath, Path.Combine(parts));
            Directory.CreateDirectory(path);
            return path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>应用常量: the app key shared with the server and the cloud-feature switches.</summary>
    public static class AppDataConst
    {
        /// <summary>The app's key, part of the sign-in MAC and of the group chat keys (appSetting "apiKey").</summary>
        public static readonly string API_KEY = ConfigurationManager.AppSettings["apiKey"] ?? "";

        /// <summary>Image text recognition (a cloud service) is usable: a cloud key is configured.</summary>
        public static bool EnabelBaiduImage => !UIUtils.IsNull(Applicate.BAIDU_API_KEY);

        /// <summary>Speech to text (a cloud service) is usable: a cloud key is configured.</summary>
        public static bool EnabelBaiduAudio => !UIUtils.IsNull(Applicate.BAIDU_API_KEY);
    }
}
