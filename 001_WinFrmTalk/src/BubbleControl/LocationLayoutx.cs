/*
 * Draws a location message card with the map picture above the address. SetDataContent stores the
 * address and formats the coordinates, then repaints. When content is set, it asks ImageLoader for
 * the picture with caching off. The callback clips the picture to the map area and keeps it in
 * map, which OnPaint draws instead of the pin placeholder. Dispose releases the kept bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleControl
{
    /// <summary>
    /// Preview of a location message: the map picture (the message content, an address of the map
    /// service's static image) above the address (objectId). Until the picture is had (the map
    /// service may not be reachable), a pin and the coordinates (location_x latitude, location_y
    /// longitude) are drawn in its place.
    /// </summary>
    public class LocationLayoutx : Control
    {
        /// <summary>
        /// Height of the address strip under the map. The map area is Height less this, so at the
        /// default size it is 144 - 44 = 100 px high.
        /// </summary>
        private const int AddressHeight = 44;

        private static readonly Font AddressFont = new Font("微软雅黑", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
        private static readonly Font PlaceFont = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);

        private string address = "";
        private string coordinates = "";
        private Bitmap map;

        public LocationLayoutx()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.White;
            Cursor = Cursors.Hand;
            Size = new Size(218, 144);
        }

        public void SetDataContent(MessageObject msg)
        {
            address = msg.objectId ?? "";
            // InvariantCulture keeps a dot as the decimal separator in any locale, and "0.######"
            // drops trailing zeros, so 39.9 and 116.4 show as "39.9, 116.4".
            coordinates = string.Format(CultureInfo.InvariantCulture, "{0:0.######}, {1:0.######}", msg.location_x, msg.location_y);
            // Repaints before any picture is asked for, so the pin and coordinates show at once
            // and stay when content is empty.
            Invalidate();
            if (UIUtils.IsNull(msg.content))
            {
                return;
            }
            ImageLoader.Instance.Load(msg.content).NoCache().Into((bitmap, path) =>
            {
                // The picture arrives later, so the control may already be disposed by then; in
                // that case, or with no bitmap, the placeholder is left as it is.
                if (IsDisposed || bitmap == null)
                {
                    return;
                }
                // Clips to Width by Height less AddressHeight, the same size as mapArea in
                // OnPaint. Only the clipped copy is kept, so the loaded bitmap is disposed right
                // after.
                map = EQControlManager.ClipImage(bitmap, Width, Height - AddressHeight, true);
                bitmap.Dispose();
                Invalidate();
            });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var mapArea = new Rectangle(0, 0, Width, Height - AddressHeight);
            if (map != null)
            {
                g.DrawImage(map, mapArea);
            }
            else
            {
                using (var back = new SolidBrush(Color.FromArgb(232, 238, 244)))
                using (var pin = new SolidBrush(Color.FromArgb(235, 87, 69)))
                {
                    g.FillRectangle(back, mapArea);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // The pin is centred across and raised 12 px so the coordinates fit under it;
                    // at 218 by 100 its centre is (109, 38).
                    int cx = mapArea.Width / 2, cy = mapArea.Height / 2 - 12;
                    g.FillEllipse(pin, cx - 9, cy - 9, 18, 18);
                    // The triangle under the circle points down to cy + 18 to form the pin's tip,
                    // and the white dot drawn next makes its hole.
                    g.FillPolygon(pin, new[] { new Point(cx - 7, cy + 5), new Point(cx + 7, cy + 5), new Point(cx, cy + 18) });
                    g.FillEllipse(Brushes.White, cx - 3, cy - 3, 6, 6);
                }
                TextRenderer.DrawText(g, coordinates, PlaceFont, new Rectangle(0, mapArea.Height / 2 + 10, mapArea.Width, 20), Color.FromArgb(102, 102, 102),
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            // The address fills the strip from mapArea.Bottom down; EndEllipsis cuts a long
            // address to one line.
            TextRenderer.DrawText(g, address, AddressFont, new Rectangle(10, mapArea.Bottom, Width - 20, AddressHeight), Color.FromArgb(51, 51, 51),
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The clipped map belongs to this control, so it is released here along with it.
                map?.Dispose();
                map = null;
            }
            base.Dispose(disposing);
        }
    }
}
