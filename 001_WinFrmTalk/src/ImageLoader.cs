using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace WinFrmTalk
{
    /// <summary>
    /// Loads a picture from a URL (or a local path): downloaded once into the image folder, then
    /// decoded and handed to a callback or shown in a picture box, on the UI thread.
    /// <code>ImageLoader.Instance.Load(url).NoCache().IsThum().Error(...).Into((bitmap, path) => ...)</code>
    /// </summary>
    public class ImageLoader
    {
        // Decoded pictures shared by loads without NoCache, newest last.
        private const int MemoryCacheSize = 50;
        private readonly Dictionary<string, Bitmap> memoryCache = new Dictionary<string, Bitmap>();
        private readonly LinkedList<string> memoryOrder = new LinkedList<string>();

        public static ImageLoader Instance { get; } = new ImageLoader();

        private ImageLoader()
        {
        }

        public ImageRequest Load(string url)
        {
            return new ImageRequest(this, url);
        }

        /// <summary>
        /// Shows the picture at url in the view.
        /// </summary>
        public void DisplayImage(string url, PictureBox view)
        {
            Load(url).Into(view);
        }

        /// <summary>
        /// The avatar URL of a user (isThumb: the small one), "" for ids that have no avatar file.
        /// </summary>
        public string GetHeadUrl(string userId, bool isThumb)
        {
            if (!long.TryParse(userId, out long id) || id <= 0)
            {
                return "";
            }
            return Applicate.URLDATA.data.downloadAvatarUrl + "avatar/" + (isThumb ? "t" : "o") + "/" + id % 10000 + "/" + userId + ".jpg";
        }

        // Where the download of url is kept: the image folder, named after the URL's hash.
        internal static string CachePath(string url)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(url));
                string name = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? uri.AbsolutePath : url;
                string ext = name.Substring(name.LastIndexOf('/') + 1);
                ext = ext.Contains(".") ? ext.Substring(ext.LastIndexOf('.')) : "";
                if (ext.Length > 5)
                {
                    ext = "";
                }
                return AppDirectory.ImageFolderPath + BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant() + ext;
            }
        }

        internal Bitmap FromMemory(string key)
        {
            lock (memoryCache)
            {
                return memoryCache.TryGetValue(key, out Bitmap bitmap) && !BitmapUtils.IsNull(bitmap) ? bitmap : null;
            }
        }

        internal void ToMemory(string key, Bitmap bitmap)
        {
            lock (memoryCache)
            {
                if (memoryCache.ContainsKey(key))
                {
                    memoryOrder.Remove(key);
                }
                memoryCache[key] = bitmap;
                memoryOrder.AddLast(key);
                if (memoryOrder.Count > MemoryCacheSize)
                {
                    memoryCache.Remove(memoryOrder.First.Value);
                    memoryOrder.RemoveFirst();
                }
            }
        }

        /// <summary>
        /// Decodes a picture file without keeping it locked (GIFs keep their frames).
        /// </summary>
        internal static Bitmap Decode(string path)
        {
            try
            {
                Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
                return image as Bitmap ?? new Bitmap(image);
            }
            catch (Exception e)
            {
                LogUtils.Log("decode " + path + ": " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// One load: its options, then Into starts it.
        /// </summary>
        public class ImageRequest
        {
            private readonly ImageLoader loader;
            private string url;
            private bool useMemory = true;
            private bool toBackground;
            private Action<string> errorAction;
            private Image errorImage;
            private Action<Bitmap> completeAction;

            internal ImageRequest(ImageLoader loader, string url)
            {
                this.loader = loader;
                this.url = url;
            }

            /// <summary>
            /// A picture of its own for this load (not shared through the memory cache), which the
            /// caller may change or dispose.
            /// </summary>
            public ImageRequest NoCache()
            {
                useMemory = false;
                return this;
            }

            /// <summary>
            /// Loads the server's thumbnail ("/t/") instead of the original ("/o/").
            /// </summary>
            public ImageRequest IsThum()
            {
                if (!UIUtils.IsNull(url))
                {
                    url = url.Replace("/o/", "/t/");
                }
                return this;
            }

            /// <summary>
            /// Called with the URL when the picture cannot be had.
            /// </summary>
            public ImageRequest Error(Action<string> action)
            {
                errorAction = action;
                return this;
            }

            /// <summary>
            /// Shown (and passed on) instead of the picture when it cannot be had.
            /// </summary>
            public ImageRequest Error(Image image)
            {
                errorImage = image;
                return this;
            }

            /// <summary>
            /// Into(view) sets the view's BackgroundImage instead of its Image.
            /// </summary>
            public ImageRequest Background()
            {
                toBackground = true;
                return this;
            }

            /// <summary>
            /// Also called with the picture (or the error picture) when the load ends.
            /// </summary>
            public ImageRequest CompteListener(Action<Bitmap> action)
            {
                completeAction = action;
                return this;
            }

            /// <summary>
            /// Starts the load; callback gets the picture and its local file. On failure it is
            /// called only when an error picture was given (with that picture and an empty path).
            /// </summary>
            public void Into(Action<Bitmap, string> callback)
            {
                Start((bitmap, path) => callback?.Invoke(bitmap, path));
            }

            /// <summary>
            /// Starts the load and shows the picture in the view (nothing if the view is gone).
            /// </summary>
            public void Into(PictureBox view)
            {
                Start((bitmap, path) =>
                {
                    if (view == null || view.IsDisposed)
                    {
                        return;
                    }
                    if (toBackground)
                    {
                        view.BackgroundImage = bitmap;
                    }
                    else
                    {
                        view.Image = bitmap;
                    }
                });
            }

            private void Start(Action<Bitmap, string> show)
            {
                if (UIUtils.IsNull(url))
                {
                    Fail(show);
                    return;
                }
                Bitmap cached = useMemory ? loader.FromMemory(url) : null;
                if (cached != null)
                {
                    Done(show, cached, File.Exists(url) ? url : CachePath(url));
                    return;
                }
                bool local = File.Exists(url);
                string path = local ? url : CachePath(url);
                if (local || File.Exists(path))
                {
                    Decoded(show, path);
                    return;
                }
                HttpDownloader.DownloadFile(url, path, down =>
                {
                    if (down == null)
                    {
                        Fail(show);
                    }
                    else
                    {
                        Decoded(show, down);
                    }
                });
            }

            private void Decoded(Action<Bitmap, string> show, string path)
            {
                Bitmap bitmap = Decode(path);
                if (bitmap == null)
                {
                    // a broken download is not kept
                    if (path != url)
                    {
                        File.Delete(path);
                    }
                    Fail(show);
                    return;
                }
                if (useMemory)
                {
                    loader.ToMemory(url, bitmap);
                }
                Done(show, bitmap, path);
            }

            private void Done(Action<Bitmap, string> show, Bitmap bitmap, string path)
            {
                completeAction?.Invoke(bitmap);
                show(bitmap, path);
            }

            private void Fail(Action<Bitmap, string> show)
            {
                errorAction?.Invoke(url);
                if (errorImage != null)
                {
                    Bitmap bitmap = errorImage as Bitmap ?? new Bitmap(errorImage);
                    completeAction?.Invoke(bitmap);
                    show(bitmap, "");
                }
            }
        }
    }
}
