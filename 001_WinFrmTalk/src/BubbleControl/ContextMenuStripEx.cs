using System.Drawing;
using CCWin.SkinControl;

namespace WinFrmTalk.BubbleControl
{
    /// <summary>
    /// A small pop-up menu of a bubble (the @ menu of a group member's avatar), in the colours of
    /// the message menu.
    /// </summary>
    public class ContextMenuStripEx : SkinContextMenuStrip
    {
        public ContextMenuStripEx()
        {
            ShowImageMargin = false;
            Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            ItemHover = Color.FromArgb(230, 230, 230);
            ItemPressed = Color.FromArgb(220, 220, 220);
        }
    }
}
