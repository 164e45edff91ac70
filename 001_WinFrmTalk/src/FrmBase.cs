using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk
{
    /// <summary>
    /// Base of the program's windows. A borderless window (FormBorderStyle None) with TitleNeed set
    /// draws its own title bar (icon, Text, close box) and is dragged by it; a window with a system
    /// border keeps the system title bar. Closing and Esc pass through InterceptClose and
    /// InterceptEsc first, and a window with PushStack set registers with HttpUtils when it loads.
    /// The shadow, radius and effect settings are kept but not drawn.
    /// </summary>
    public class FrmBase : Form
    {
        private const int TitleHeight = 40;

        private bool titleNeed = true;
        private bool subStyleMode;
        private bool showBorder = true;
        private bool showDrawIcon = true;
        private Color titleColor = Color.Black;
        private Color borderColor = Color.FromArgb(210, 210, 210);
        private Size closeBoxSize = new Size(30, 30);

        private Label tipLabel;
        private Timer tipTimer;
        private Point dragOffset;
        private bool dragging;
        private bool closeHover;

        /// <summary>
        /// Set once the window is closing for good; a close while it is set skips InterceptClose.
        /// </summary>
        public bool isClosed;

        public FrmBase()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// False keeps a sizable system border from being resized (it becomes FixedSingle on load).
        /// </summary>
        public bool CanResize { get; set; } = true;

        /// <summary>
        /// False keeps the window off HttpUtils' view stack (menus and pop-ups).
        /// </summary>
        public bool PushStack { get; set; } = true;

        public bool TitleNeed
        {
            get { return titleNeed; }
            set { titleNeed = value; Invalidate(); }
        }

        /// <summary>
        /// The secondary title style: a larger title with a line under the title bar.
        /// </summary>
        public bool SubStyleMode
        {
            get { return subStyleMode; }
            set { subStyleMode = value; Invalidate(); }
        }

        /// <summary>
        /// Draws a one-pixel BorderColor frame round a borderless window.
        /// </summary>
        public bool ShowBorder
        {
            get { return showBorder; }
            set { showBorder = value; Invalidate(); }
        }

        public bool ShowDrawIcon
        {
            get { return showDrawIcon; }
            set { showDrawIcon = value; Invalidate(); }
        }

        public Color TitleColor
        {
            get { return titleColor; }
            set { titleColor = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Size of the drawn close box; an empty size hides it.
        /// </summary>
        public Size CloseBoxSize
        {
            get { return closeBoxSize; }
            set { closeBoxSize = value; Invalidate(); }
        }

        public int Radius { get; set; }
        public Color ShadowColor { get; set; }
        public int ShadowWidth { get; set; }
        public Color EffectBack { get; set; }
        public Color InnerBorderColor { get; set; }
        public BorderStyle MdiBorderStyle { get; set; }

        private bool DrawsTitle
        {
            get { return titleNeed && FormBorderStyle == FormBorderStyle.None; }
        }

        private bool HasCloseBox
        {
            get { return DrawsTitle && ControlBox && closeBoxSize.Width > 0 && closeBoxSize.Height > 0; }
        }

        private Rectangle CloseBoxRect
        {
            get { return new Rectangle(ClientSize.Width - closeBoxSize.Width - 6, (TitleHeight - closeBoxSize.Height) / 2, closeBoxSize.Width, closeBoxSize.Height); }
        }

        /// <summary>
        /// Returns true to stop a close (the subclass then closes the window itself, after setting
        /// isClosed).
        /// </summary>
        protected virtual bool InterceptClose()
        {
            return false;
        }

        /// <summary>
        /// Returns true to keep Esc from closing the window.
        /// </summary>
        protected virtual bool InterceptEsc()
        {
            return false;
        }

        /// <summary>
        /// Sets the window's title.
        /// </summary>
        public void ChangeText(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ChangeText(text)));
                return;
            }
            Text = text;
        }

        /// <summary>
        /// Shows a short message over the window that hides itself after two seconds: in the middle
        /// when center is set, else near the bottom.
        /// </summary>
        public void ShowTip(string text, bool center = false)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowTip(text, center)));
                return;
            }
            if (tipLabel == null)
            {
                tipLabel = new Label
                {
                    AutoSize = true,
                    BackColor = Color.FromArgb(80, 80, 80),
                    ForeColor = Color.White,
                    Padding = new Padding(12, 8, 12, 8),
                    Visible = false
                };
                tipTimer = new Timer { Interval = 2000 };
                tipTimer.Tick += (s, e) =>
                {
                    tipTimer.Stop();
                    tipLabel.Visible = false;
                };
                Controls.Add(tipLabel);
            }
            tipLabel.MaximumSize = new Size(Math.Max(ClientSize.Width - 40, 80), 0);
            tipLabel.Text = text;
            int y = center ? (ClientSize.Height - tipLabel.Height) / 2 : ClientSize.Height - tipLabel.Height - 40;
            tipLabel.Location = new Point((ClientSize.Width - tipLabel.Width) / 2, Math.Max(y, 0));
            tipLabel.Visible = true;
            tipLabel.BringToFront();
            tipTimer.Stop();
            tipTimer.Start();
        }

        /// <summary>
        /// Shows a message in a small box of its own, centred over this window, so it outlives the
        /// window. It closes itself after two seconds, or, when modal, waits for a click.
        /// </summary>
        public void ShowTipBox(string text, bool modal = false)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowTipBox(text, modal)));
                return;
            }
            var box = new TipBox(text, modal, Font);
            Rectangle area = Visible && !IsDisposed ? Bounds : Screen.PrimaryScreen.WorkingArea;
            box.Location = new Point(area.X + (area.Width - box.Width) / 2, area.Y + (area.Height - box.Height) / 2);
            if (modal)
            {
                box.ShowDialog(this);
                box.Dispose();
            }
            else
            {
                box.Show();
            }
        }

        /// <summary>
        /// Asks a yes/no question in a modal box over this window; fontSize is the message's size in
        /// points. True when the user confirms.
        /// </summary>
        public bool ShowPromptBox(string text, float fontSize = 12f)
        {
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<bool>(() => ShowPromptBox(text, fontSize)));
            }
            using (var dialog = new Form())
            using (var font = new Font(Font.FontFamily, fontSize, GraphicsUnit.Point))
            {
                dialog.Text = LanguageXmlUtils.GetValue("tips", "提示");
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = IsHandleCreated && Visible ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                dialog.MinimizeBox = false;
                dialog.MaximizeBox = false;
                dialog.ShowInTaskbar = false;
                dialog.BackColor = Color.White;
                dialog.ClientSize = new Size(340, 160);
                var label = new Label
                {
                    Text = text,
                    Font = font,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Bounds = new Rectangle(10, 10, 320, 100)
                };
                var ok = new Button { Text = LanguageXmlUtils.GetValue("btn_confirm", "确定"), DialogResult = DialogResult.OK, Bounds = new Rectangle(160, 120, 80, 28) };
                var cancel = new Button { Text = LanguageXmlUtils.GetValue("btn_cancel", "取消"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(250, 120, 80, 28) };
                dialog.Controls.AddRange(new Control[] { label, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                return dialog.ShowDialog(IsHandleCreated && Visible ? this : null) == DialogResult.OK;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!CanResize && FormBorderStyle == FormBorderStyle.Sizable)
            {
                FormBorderStyle = FormBorderStyle.FixedSingle;
                MaximizeBox = false;
            }
            if (PushStack)
            {
                HttpUtils.Instance.InitHttp(this);
            }
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            bool exiting = e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown;
            if (!isClosed && !exiting && InterceptClose())
            {
                e.Cancel = true;
                return;
            }
            base.OnFormClosing(e);
            if (!e.Cancel)
            {
                isClosed = true;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            tipTimer?.Dispose();
            base.OnFormClosed(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && !InterceptEsc())
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            if (DrawsTitle)
            {
                int x = 10;
                if (showDrawIcon && ShowIcon && Icon != null)
                {
                    g.DrawIcon(Icon, new Rectangle(x, (TitleHeight - 16) / 2, 16, 16));
                    x += 22;
                }
                using (var font = new Font(Font.FontFamily, subStyleMode ? 12f : 10f))
                {
                    var textRect = new Rectangle(x, 0, Math.Max(ClientSize.Width - x - closeBoxSize.Width - 12, 0), TitleHeight);
                    TextRenderer.DrawText(g, Text, font, textRect, titleColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                }
                if (subStyleMode)
                {
                    using (var pen = new Pen(borderColor))
                    {
                        g.DrawLine(pen, 0, TitleHeight - 1, ClientSize.Width, TitleHeight - 1);
                    }
                }
                if (HasCloseBox)
                {
                    Rectangle box = CloseBoxRect;
                    if (closeHover)
                    {
                        using (var brush = new SolidBrush(Color.FromArgb(232, 17, 35)))
                        {
                            g.FillRectangle(brush, box);
                        }
                    }
                    int inset = Math.Min(box.Width, box.Height) / 3;
                    using (var pen = new Pen(closeHover ? Color.White : titleColor, 1.5f))
                    {
                        g.DrawLine(pen, box.Left + inset, box.Top + inset, box.Right - inset, box.Bottom - inset);
                        g.DrawLine(pen, box.Right - inset, box.Top + inset, box.Left + inset, box.Bottom - inset);
                    }
                }
            }
            if (showBorder && FormBorderStyle == FormBorderStyle.None)
            {
                using (var pen = new Pen(borderColor))
                {
                    g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && DrawsTitle && e.Y < TitleHeight && !(HasCloseBox && CloseBoxRect.Contains(e.Location)))
            {
                dragging = true;
                dragOffset = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                Point p = Cursor.Position;
                Location = new Point(p.X - dragOffset.X, p.Y - dragOffset.Y);
            }
            bool hover = HasCloseBox && CloseBoxRect.Contains(e.Location);
            if (hover != closeHover)
            {
                closeHover = hover;
                Invalidate(CloseBoxRect);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bool wasDragging = dragging;
            dragging = false;
            if (!wasDragging && e.Button == MouseButtons.Left && HasCloseBox && CloseBoxRect.Contains(e.Location))
            {
                Close();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (closeHover)
            {
                closeHover = false;
                Invalidate(CloseBoxRect);
            }
        }

        /// <summary>
        /// The box ShowTipBox shows: a dark label in a borderless window that does not take focus.
        /// </summary>
        private class TipBox : Form
        {
            private readonly bool modal;
            private readonly Timer timer;

            public TipBox(string text, bool modal, Font font)
            {
                this.modal = modal;
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.Manual;
                ShowInTaskbar = false;
                TopMost = true;
                BackColor = Color.FromArgb(80, 80, 80);
                var label = new Label
                {
                    AutoSize = true,
                    Text = text,
                    Font = font,
                    ForeColor = Color.White,
                    MaximumSize = new Size(360, 0),
                    Padding = new Padding(16, 12, 16, 12)
                };
                Controls.Add(label);
                ClientSize = label.PreferredSize;
                label.Click += (s, e) => Close();
                Click += (s, e) => Close();
                if (!modal)
                {
                    timer = new Timer { Interval = 2000 };
                    timer.Tick += (s, e) => Close();
                    timer.Start();
                }
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                timer?.Dispose();
                base.OnFormClosed(e);
            }

            protected override bool ShowWithoutActivation
            {
                get { return !modal; }
            }
        }
    }
}
