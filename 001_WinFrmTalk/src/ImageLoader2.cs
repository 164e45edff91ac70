using System;
using System.Drawing;

namespace WinFrmTalk
{
    /// <summary>Avatars handed to a callback (on the UI thread): the user's avatar, or the default one.</summary>
    public class ImageLoader2
    {
        public static ImageLoader2 Instance { get; } = new ImageLoader2();

        public void DisplayAvatar(string userId, Action<Bitmap> callback, bool isThumb)
        {
            ImageLoader.Instance.Load(ImageLoader.Instance.GetHeadUrl(userId, isThumb))
                .Error(Properties.Resources.avatar_default)
                .Into((bitmap, path) => callback(bitmap));
        }
    }
}
