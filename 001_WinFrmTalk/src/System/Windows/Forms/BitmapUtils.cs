using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Checks on images handed around by loaders, the clipboard and the screenshot tool. It sits
    /// beside AvatarViewx in System.Windows.Forms, which every caller imports.
    /// </summary>
    public static class BitmapUtils
    {
        /// <summary>
        /// True when there is no usable picture: null, disposed (GDI+ then throws on any access)
        /// or of zero size.
        /// </summary>
        public static bool IsNull(Image image)
        {
            if (image == null)
            {
                return true;
            }
            try
            {
                return image.Width <= 0 || image.Height <= 0;
            }
            catch (ArgumentException)
            {
                return true;
            }
        }
    }
}
