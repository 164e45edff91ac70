using System.Collections.Generic;
using System.IO;

namespace WinFrmTalk
{
    /// <summary>
    /// Keeps a user's avatar current: ImageLoader keeps each downloaded avatar (small and large)
    /// in the image folder and in memory, so a picture the user changed would not show. CheckRefresh
    /// drops those copies, once a session for each user (or every time with force), so the next
    /// load fetches the picture from the server again.
    /// </summary>
    public class ImageRefreshLoader
    {
        private readonly HashSet<string> refreshed = new HashSet<string>();

        public static ImageRefreshLoader Instance { get; } = new ImageRefreshLoader();

        private ImageRefreshLoader()
        {
        }

        public void CheckRefresh(string userId, bool force)
        {
            lock (refreshed)
            {
                if (!refreshed.Add(userId ?? "") && !force)
                {
                    return;
                }
            }
            foreach (bool thumb in new[] { true, false })
            {
                string url = ImageLoader.Instance.GetHeadUrl(userId, thumb);
                if (UIUtils.IsNull(url))
                {
                    continue;
                }
                // a picture that is not kept reads as missing from the memory cache
                ImageLoader.Instance.ToMemory(url, null);
                try
                {
                    File.Delete(ImageLoader.CachePath(url));
                }
                catch (IOException e)
                {
                    LogUtils.Log("avatar refresh " + url + ": " + e.Message);
                }
            }
        }
    }
}
