using System.Drawing;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A measured text box: its row count and size.
    /// </summary>
    public class ContentsResizedModel
    {
        public int total_row;
        public Size box_size;

        public ContentsResizedModel(int total_row, Size box_size)
        {
            this.total_row = total_row;
            this.box_size = box_size;
        }
    }
}
