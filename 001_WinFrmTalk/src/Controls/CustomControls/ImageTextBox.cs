/*
 * A user control that pairs a small image with a text box showing greyed placeholder text while
 * empty. Load fills the box from Text or TipText, shows HeadImg and forwards clicks. Enter clears
 * the placeholder, applies the mask and darkens the text. Leave puts the unmasked placeholder back
 * when the box is blank. ErrInput turns the text red and sets Warning, and the next text change
 * undoes both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class ImageTextBox : UserControl
    {
        /// <summary>
        /// 内容
        /// </summary>
        public String TipText { get; set; }

        /// <summary>
        /// 小图片
        /// </summary>
        public Image HeadImg { get; set; }

        /// <summary>
        /// Set by ErrInput; while true, the next TextChanged restores the dark colour and clears
        /// the flag.
        /// </summary>
        public bool Warning = false;

        [System.ComponentModel.Browsable(false)]
        public int TextLength
        {
            get { return textbox.TextLength; }
        }

        public char PasswordChar { get; set; }

        public Boolean ReadOnly
        {
            get { return this.textbox.ReadOnly; }
            set { this.textbox.ReadOnly = value; }
        }

        /// <summary>
        /// The getter returns "" whenever the inner box holds TipText, so callers never read the
        /// placeholder as input.
        /// </summary>
        public String Text
        {
            get
            {
                if (textbox.Text.Equals(this.TipText))
                {
                    return "";
                }
                else
                {
                    return this.textbox.Text;
                }

            }
            set
            {
                // Only real content gets the mask and the dark colour; null, empty or the tip text
                // itself is written without changing the current colour.
                if (!string.IsNullOrEmpty(value) && !value.Equals(this.TipText))
                {
                    // A PasswordChar of '\0' means no mask, so the inner box keeps showing plain
                    // text.
                    if (PasswordChar != '\0')
                    {
                        this.textbox.PasswordChar = PasswordChar;
                    }
                    this.textbox.ForeColor = Color.FromArgb(51, 51, 51);
                }
                this.textbox.Text = value;
            }
        }

        /// <summary>
        /// 文本框选择器
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="length"></param>
        public void Select(int startIndex, int length)
        {
            this.textbox.Select(startIndex, length);
        }

        public ImageTextBox()
        {
            InitializeComponent();
        }

        private void ImageTextBox_Load(object sender, EventArgs e)
        {

            // Text reads back the inner box through the getter above, so a value set before Load
            // is written again with the mask and dark colour. Otherwise the tip is shown in the
            // designer's grey (153, 153, 153).
            if (!string.IsNullOrWhiteSpace(Text))
            {
                if (PasswordChar != '\0')
                {
                    this.textbox.PasswordChar = PasswordChar;
                }
                this.textbox.Text = Text;
                this.textbox.ForeColor = Color.FromArgb(51, 51, 51);
            }
            else if (!string.IsNullOrWhiteSpace(TipText))
            {
                textbox.Text = TipText;
            }

            // Clicks inside the inner box are raised as this control's own Click.
            textbox.Click += new System.EventHandler(this.Textbox_Click);
            picImg.Image = HeadImg;
        }

        private void Textbox_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void Textbox_Enter(object sender, EventArgs e)
        {
            if (textbox.Text.Equals(this.TipText))
            {
                this.textbox.Text = "";
            }
            if (PasswordChar != '\0')
            {
                this.textbox.PasswordChar = PasswordChar;
            }
            this.textbox.ForeColor = Color.FromArgb(51, 51, 51);
        }

        private void Textbox_Leave(object sender, EventArgs e)
        {
            // Whitespace-only input counts as blank and is replaced by the tip. The mask is
            // removed first so the tip stays readable.
            if (String.IsNullOrWhiteSpace(textbox.Text))
            {
                if (PasswordChar != '\0')
                {
                    if (textbox.PasswordChar != '\0')
                    {
                        this.textbox.PasswordChar = '\0';
                    }
                }
                this.textbox.Text = this.TipText;
                this.textbox.ForeColor = Color.FromArgb(153, 153, 153);
            }
            else
            {
                if (PasswordChar != '\0')
                {
                    if (textbox.PasswordChar != PasswordChar)
                    {
                        this.textbox.PasswordChar = PasswordChar;
                    }
                }
            }

            // Calls OnPaint directly over the whole client area after the text, mask and colour
            // updates.
            this.OnPaint(new PaintEventArgs(this.CreateGraphics(), this.ClientRectangle));
        }

        private void textbox_KeyPress(object sender, KeyPressEventArgs e)
        {

            // The same event args object is passed on, so a handler on this control that sets
            // Handled also affects the inner box.
            this.OnKeyPress(e);

        }

        private void PicImg_Paint(object sender, PaintEventArgs e)
        {
        }

        private void Textbox_TextChanged(object sender, EventArgs e)
        {
            if (this.Warning)
            {
                this.Warning = false;
                this.textbox.ForeColor = Color.FromArgb(51, 51, 51);
            }
        }

        /// <summary>
        /// Marks the input as wrong by showing it in red until the user edits it.
        /// </summary>
        public void ErrInput()
        {
            this.textbox.ForeColor = Color.Red;
            this.Warning = true;
        }
    }
}
