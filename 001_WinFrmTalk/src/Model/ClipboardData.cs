using System.Collections.Specialized;
using System.Drawing;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// What the clipboard held: text, an image and a file list, each null when absent.
    /// </summary>
    public class ClipboardData
    {
        public string Text { get; set; }
        public Bitmap Image { get; set; }
        public StringCollection StringCollection { get; set; }
    }
}
