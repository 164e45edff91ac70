// Replacement of ScreenshotTool's capture window: only the members the app calls. Shows a shot of the screen (Graphics.CopyFromScreen) and lets the user drag a region; the region ends up in m_imgLastLayer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenshotTool
{
    public class FrmCapture : Form
    {
        /// <summary>
        /// The region the user chose; null until then.
        /// </summary>
        public Bitmap m_imgLastLayer;

        private readonly Bitmap screen;
        private readonly bool copyToClipboard;
        private Point start;
        private Rectangle selection;
        private bool dragging;

        /// <param name="captureCursor">draw the mouse cursor into the shot</param>
        /// <param name="copyToClipboard">also put the chosen region on the clipboard</param>
        public FrmCapture(bool captureCursor, bool copyToClipboard)
        {
            this.copyToClipboard = copyToClipboard;
            Rectangle bounds = SystemInformation.VirtualScreen;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
            TopMost = true;
            ShowInTaskbar = false;
            DoubleBuffered = true;
            KeyPreview = true;
            Cursor = Cursors.Cross;
            screen = new Bitmap(bounds.Width, bounds.Height);
            try
            {
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                    if (captureCursor)
                    {
                        Point p = Cursor.Position;
                        Cursors.Default.Draw(g, new Rectangle(p.X - bounds.X, p.Y - bounds.Y, 32, 32));
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("FrmCapture: " + e.Message);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(screen, 0, 0);
            using (var shade = new SolidBrush(Color.FromArgb(100, Color.Black)))
            {
                Region outside = new Region(ClientRectangle);
                outside.Exclude(selection);
                e.Graphics.FillRegion(shade, outside);
                outside.Dispose();
            }
            if (selection.Width > 0 && selection.Height > 0)
            {
                e.Graphics.DrawRectangle(Pens.DeepSkyBlue, selection.X, selection.Y, selection.Width - 1, selection.Height - 1);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                dragging = true;
                start = e.Location;
                selection = Rectangle.Empty;
            }
            else if (e.Button == MouseButtons.Right)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                selection = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
                selection.Intersect(ClientRectangle);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging || e.Button != MouseButtons.Left)
            {
                return;
            }
            dragging = false;
            if (selection.Width < 2 || selection.Height < 2)
            {
                return;
            }
            m_imgLastLayer = screen.Clone(selection, screen.PixelFormat);
            if (copyToClipboard)
            {
                Clipboard.SetImage(m_imgLastLayer);
            }
            DialogResult = DialogResult.OK;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                screen.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
