/*
 * Paints the card of a shared mini program. SetData stores the share and repaints, then loads the
 * app icon and the share picture through Load. Each image arrives later, is clipped to its drawing
 * size and stored through the keep callback, then triggers a repaint. Until the picture is there,
 * OnPaint fills its area with grey. Dispose releases both bitmaps.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.WeGame.model;

namespace WinFrmTalk.BubbleControl
{
    /// <summary>
    /// Card of a shared mini program: its icon and name, the share's title and picture, and a
    /// "mini program" footer; 259 high, so that the bubble fills the WeGameShare row
    /// (MessageListAdapter measures 260 for it) as the other cards fill theirs.
    /// Everything is drawn on the card, so a click anywhere is the card's own MouseClick.
    /// </summary>
    public class WeGameShareLayout : UserControl
    {
        private static readonly Font NameFont = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
        private static readonly Font TitleFont = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);

        /// <summary>
        /// Stays null until SetData; with a null share OnPaint draws an empty white card.
        /// </summary>
        private WeGameShare data;
        private Bitmap icon;
        private Bitmap picture;

        public WeGameShareLayout()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Size = new Size(230, 259);
        }

        public void SetData(WeGameShare share)
        {
            data = share;
            Invalidate();
            if (share == null)
            {
                return;
            }
            // Each size matches its draw rectangle: the icon is 20 by 20, and the picture is Width
            // - 20 by 144, which is 210 by 144 at the default width.
            Load(share.appIcon, 20, 20, bitmap => icon = bitmap);
            Load(share.imageUrl, Width - 20, 144, bitmap => picture = bitmap);
        }

        /// <summary>
        /// keep stores the clipped bitmap in the caller's field. An empty url returns at once, so
        /// that part stays blank or grey.
        /// </summary>
        private void Load(string url, int width, int height, System.Action<Bitmap> keep)
        {
            if (UIUtils.IsNull(url))
            {
                return;
            }
            ImageLoader.Instance.Load(url).NoCache().Into((bitmap, path) =>
            {
                // The load finishes later, so a disposed card or a failed load (null bitmap) is
                // skipped.
                if (IsDisposed || bitmap == null)
                {
                    return;
                }
                // Only the clipped copy is kept; the loaded bitmap is disposed right after it is
                // clipped.
                keep(EQControlManager.ClipImage(bitmap, width, height, true));
                bitmap.Dispose();
                Invalidate();
            });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (data == null)
            {
                return;
            }
            var g = e.Graphics;
            var gray = Color.FromArgb(153, 153, 153);
            const TextFormatFlags line = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            if (icon != null)
            {
                g.DrawImage(icon, new Rectangle(10, 8, 20, 20));
            }
            TextRenderer.DrawText(g, data.appName, NameFont, new Rectangle(36, 8, Width - 46, 20), gray, line);
            // The title may wrap onto two lines within its 40 px, then ends with an ellipsis.
            TextRenderer.DrawText(g, data.title, TitleFont, new Rectangle(10, 34, Width - 20, 40), Color.FromArgb(51, 51, 51),
                TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            // The picture runs from y 80 to 224; the divider at 232 and the footer from 236 to 254
            // fit within the card's 259 px.
            var pictureArea = new Rectangle(10, 80, Width - 20, 144);
            if (picture != null)
            {
                g.DrawImage(picture, pictureArea);
            }
            else
            {
                using (var back = new SolidBrush(Color.FromArgb(245, 245, 245)))
                {
                    g.FillRectangle(back, pictureArea);
                }
            }
            using (var pen = new Pen(Color.FromArgb(238, 238, 238)))
            {
                g.DrawLine(pen, 10, 232, Width - 10, 232);
            }
            TextRenderer.DrawText(g, LanguageXmlUtils.GetValue("mini_program", "小程序"), NameFont, new Rectangle(10, 236, Width - 20, 18), gray, line);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The icon and picture are clipped copies owned by this card, so they are released
                // with it.
                icon?.Dispose();
                picture?.Dispose();
                icon = picture = null;
            }
            base.Dispose(disposing);
        }
    }
}
