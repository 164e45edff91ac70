using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.View
{
    /// <summary>
    /// One row of FrmDevicesChoose: a camera's or microphone's name. The row draws the name itself
    /// (no child control), so that every click, enter and leave reaches the row; its BackColor
    /// (White, WhiteSmoke on hover, Gainsboro when chosen) is set by the dialog.
    /// </summary>
    public class DeviceItem : UserControl
    {
        public DeviceItem(string deviceName)
        {
            device_name = deviceName;
            BackColor = Color.White;
            Cursor = Cursors.Hand;
            Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            Size = new Size(320, 36);
            Margin = new Padding(0, 0, 0, 2);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// The device's name, as MediaHelper lists it.
        /// </summary>
        public string device_name { get; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var rect = new Rectangle(10, 0, Width - 20, Height);
            TextRenderer.DrawText(e.Graphics, device_name, Font, rect, Color.FromArgb(51, 51, 51),
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
