/*
 * Record of a file path with its thumbnail bitmap and that thumbnail in RTF form, filled in by
 * FileCollectUtils.AddFileCollectToBox.
 */
using System.Drawing;

namespace WinFrmTalk.Model
{
    public class FileCollect
    {
        public string FilePath { get; set; }

        public Bitmap Thumb { get; set; }

        public string ImgRtf { get; set; }
    }
}
