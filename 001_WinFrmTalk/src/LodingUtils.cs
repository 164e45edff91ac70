/*
 * Shows a busy indicator by docking a custom-painted control over a parent. start creates the view
 * and adds it to parent.Controls directly on the calling thread. stop detaches the view first,
 * then disposes it on the view's own thread if it was called from another one. The view's timer
 * turns the arc, and each repaint reads the owner's size and Title, so changes to them show on the
 * next frame.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFrmTalk
{
    /// <summary>
    /// Loading indicator: start() covers parent with a layer of BgColor showing a turning ring of
    /// the given size and Title under it; stop() takes the layer away. stop() may be called from any thread.
    /// </summary>
    public class LodingUtils
    {
        /// <summary>
        /// Not null while an indicator is showing. start does nothing in that case, so repeated
        /// calls never stack layers.
        /// </summary>
        private LodingView view;

        /// <summary>
        /// Control the indicator covers.
        /// </summary>
        public Control parent { get; set; }

        /// <summary>
        /// Text under the ring; empty shows none.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Size of the ring.
        /// </summary>
        public Size size { get; set; } = new Size(30, 30);

        /// <summary>
        /// Colour of the covering layer.
        /// </summary>
        public Color BgColor { get; set; } = Color.FromArgb(150, 255, 255, 255);

        public void start()
        {
            if (parent == null || parent.IsDisposed || view != null)
            {
                return;
            }
            // Dock Fill, set by the view, covers the whole parent; BringToFront puts it above
            // controls added earlier.
            view = new LodingView(this);
            parent.Controls.Add(view);
            view.BringToFront();
        }

        public void stop()
        {
            LodingView old = view;
            // Cleared before disposing, so start can run again at once and a second stop returns
            // early.
            view = null;
            if (old == null || old.IsDisposed)
            {
                return;
            }
            if (old.InvokeRequired)
            {
                // BeginInvoke posts Dispose to the view's thread and does not wait for it.
                old.BeginInvoke(new MethodInvoker(old.Dispose));
            }
            else
            {
                old.Dispose();
            }
        }

        private class LodingView : Control
        {
            private readonly LodingUtils owner;
            /// <summary>
            /// A Windows Forms timer, so Tick runs on the UI thread and may call Invalidate
            /// directly.
            /// </summary>
            private readonly Timer timer = new Timer();
            private int angle;

            public LodingView(LodingUtils owner)
            {
                this.owner = owner;
                // SupportsTransparentBackColor must be set before the next line: the default
                // BgColor has alpha 150, and a translucent BackColor is refused without this
                // style. Double buffering keeps the turning ring from flickering.
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                    | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
                BackColor = owner.BgColor;
                Font = new Font("微软雅黑", 9f);
                ForeColor = Color.FromArgb(102, 102, 102);
                Dock = DockStyle.Fill;
                timer.Interval = 80;
                timer.Tick += (s, e) =>
                {
                    // 30 degrees every 80 ms is a full turn in 12 ticks, about 0.96 s.
                    angle = (angle + 30) % 360;
                    Invalidate();
                };
                timer.Start();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Sizes below 4 px are raised to 4, so the ring stays drawable.
                int w = Math.Max(owner.size.Width, 4), h = Math.Max(owner.size.Height, 4);
                string title = owner.Title;
                Size textSize = string.IsNullOrEmpty(title) ? Size.Empty : TextRenderer.MeasureText(title, Font);
                int gap = textSize.Height > 0 ? 6 : 0;
                // Centres ring, gap and text as one block: with Height 200, h 30 and text height
                // 17, y = (200 - 30 - 6 - 17) / 2 = 73.
                int y = (Height - h - gap - textSize.Height) / 2;
                // The stroke is one eighth of the smaller side, but at least 2 px; for the 30 px
                // default it is 3.75.
                float thick = Math.Max(2f, Math.Min(w, h) / 8f);
                // Inset by half the stroke, so the pen's width stays inside the w by h box: 30
                // becomes 26.25 across, starting 1.875 px in.
                RectangleF ring = new RectangleF((Width - w) / 2 + thick / 2, y + thick / 2, w - thick, h - thick);
                using (Pen back = new Pen(Color.FromArgb(60, 150, 150, 150), thick))
                using (Pen front = new Pen(Color.FromArgb(30, 144, 255), thick))
                {
                    g.DrawEllipse(back, ring);
                    front.StartCap = LineCap.Round;
                    front.EndCap = LineCap.Round;
                    // A 90-degree arc starting at the current angle, drawn over the faint full
                    // circle.
                    g.DrawArc(front, ring, angle, 90);
                }
                if (textSize.Height > 0)
                {
                    // A full-width band just under the ring; EndEllipsis cuts a title wider than
                    // the control.
                    TextRenderer.DrawText(g, title, Font, new Rectangle(0, y + h + gap, Width, textSize.Height), ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // The timer is stopped first, so no further Tick invalidates a control that is
                    // being torn down.
                    timer.Dispose();
                    Parent?.Controls.Remove(this);
                }
                base.Dispose(disposing);
            }
        }
    }
}
