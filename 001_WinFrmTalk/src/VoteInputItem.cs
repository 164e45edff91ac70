using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk
{
    /// <summary>
    /// One input row of the poll form (the topic or an option): a framed text box with a grey hint
    /// while empty and, when AvailableClose is set, a "×" at the right that raises RemoveClick.
    /// Error() turns the frame red until the text changes; ForeColor is the text's colour.
    /// </summary>
    public class VoteInputItem : UserControl
    {
        private static readonly Color ErrorColor = Color.FromArgb(235, 87, 69);
        private readonly TextBox textBox;
        private readonly Label hint;
        private readonly Label close;
        private Color frameColor = Color.FromArgb(229, 229, 229);
        private bool error;
        private bool availableClose;

        public event EventHandler RemoveClick;

        public VoteInputItem()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.White;
            textBox = new TextBox { BorderStyle = BorderStyle.None, WordWrap = true, BackColor = Color.White };
            hint = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.FromArgb(185, 185, 185), BackColor = Color.White, Cursor = Cursors.IBeam };
            close = new Label { AutoSize = false, Text = "×", TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.FromArgb(153, 153, 153), Cursor = Cursors.Hand, Visible = false };
            textBox.TextChanged += (s, e) =>
            {
                hint.Visible = textBox.TextLength == 0;
                if (error)
                {
                    error = false;
                    Invalidate();
                }
            };
            hint.Click += (s, e) => textBox.Focus();
            close.Click += (s, e) => RemoveClick?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[] { hint, close, textBox });
            hint.BringToFront();
            Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        /// <summary>The text typed in the row.</summary>
        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public string HintText
        {
            get { return hint.Text; }
            set { hint.Text = value; }
        }

        /// <summary>Shows the "×" that removes the row.</summary>
        public bool AvailableClose
        {
            get { return availableClose; }
            set { availableClose = close.Visible = value; LayoutChildren(); }
        }

        public Color FrameColor
        {
            get { return frameColor; }
            set { frameColor = value; Invalidate(); }
        }

        /// <summary>Marks the row as wrongly filled (red frame) and puts the caret in it.</summary>
        public void Error()
        {
            error = true;
            Invalidate();
            textBox.Focus();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            textBox.ForeColor = ForeColor;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            textBox.Font = hint.Font = close.Font = Font;
            LayoutChildren();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutChildren();
        }

        private void LayoutChildren()
        {
            if (textBox == null)
            {
                return;
            }
            int right = availableClose ? 24 : 0, width = Math.Max(1, Width - 16 - right);
            // the hint needs some room round its line, or it is not drawn at all
            int hintHeight = Math.Min(Math.Max(1, Height - 2), Font.Height + 8);
            // a one-line row centres its line; a taller one (the topic) wraps from the top
            textBox.Multiline = Height >= hintHeight * 2;
            if (textBox.Multiline)
            {
                textBox.Bounds = new Rectangle(8, 6, width, Math.Max(1, Height - 10));
                hint.Bounds = new Rectangle(8, 2, width, hintHeight);
            }
            else
            {
                textBox.Bounds = new Rectangle(8, (Height - textBox.PreferredHeight) / 2, width, textBox.PreferredHeight);
                hint.Bounds = new Rectangle(8, (Height - hintHeight) / 2, width, hintHeight);
            }
            close.Bounds = new Rectangle(Width - right - 4, 1, right, Math.Max(1, Height - 2));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(error ? ErrorColor : frameColor))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
