using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// The group's link strip at the top of the chat (TitleManagerControls stacks it with the other
    /// banners): a white 33 px band with a line under it; nothing fills it yet, so the strip hides it.
    /// </summary>
    public class RoomUrlListControls : UserControl
    {
        public RoomUrlListControls()
        {
            BackColor = Color.White;
            Size = new Size(611, 33);
            Controls.Add(new Label { Dock = DockStyle.Bottom, Height = 1, BackColor = Color.Gainsboro });
        }
    }
}
