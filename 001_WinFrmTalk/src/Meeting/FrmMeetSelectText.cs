/*
 * Rebuilds a white pop-up from a title and a list of names, then reports the name that was
 * clicked. SetContentData clears and recreates every label and recomputes the form height, so it
 * can be called again with new data. Row_Click reads the name back from the clicked row's Tag,
 * closes the form, and only then invokes ItemChecked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// Pop-up list of device names (microphones or cameras) above a meeting toolbar button: a
    /// title row (32 px), one 36 px row per name with a tick on the one in use, and a 30 px
    /// margin. Clicking a name reports it through ItemChecked and closes; losing focus closes.
    /// </summary>
    public class FrmMeetSelectText : FrmSuspension
    {
        /// <summary>
        /// These heights add up in SetContentData: three names give 32 + 3 × 36 + 30 = 170 px.
        /// </summary>
        private const int TitleHeight = 32, ItemHeight = 36, BottomMargin = 30;

        public Action<string> ItemChecked { get; set; }

        public FrmMeetSelectText()
        {
            BackColor = Color.White;
            Size = new Size(250, TitleHeight + BottomMargin);
            IsClose = true;
            TopMost = true;
        }

        public void SetContentData(string title, List<string> items, string checkedItem)
        {
            SuspendLayout();
            Controls.Clear();
            Controls.Add(new Label
            {
                Text = title,
                ForeColor = Color.Gray,
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
                Bounds = new Rectangle(12, 0, Width - 24, TitleHeight),
                TextAlign = ContentAlignment.MiddleLeft
            });
            int y = TitleHeight;
            // A null list is treated as empty, which leaves only the title and a height of 62 px.
            foreach (string name in items ?? new List<string>())
            {
                // Rows are matched by string equality, so every row equal to checkedItem gets the
                // tick.
                bool isChecked = name == checkedItem;
                // Tag keeps the bare name, without the tick or padding prefix, for Row_Click to
                // read.
                var row = new Label
                {
                    Text = (isChecked ? "✓ " : "    ") + name,
                    Tag = name,
                    AutoEllipsis = true,
                    Cursor = Cursors.Hand,
                    ForeColor = isChecked ? Color.FromArgb(49, 201, 49) : Color.FromArgb(51, 51, 51),
                    Font = Applicate.myFont,
                    Bounds = new Rectangle(0, y, Width, ItemHeight),
                    Padding = new Padding(12, 0, 12, 0),
                    TextAlign = ContentAlignment.MiddleLeft
                };
                row.MouseEnter += (s, e) => row.BackColor = Color.FromArgb(240, 240, 240);
                row.MouseLeave += (s, e) => row.BackColor = Color.White;
                row.Click += Row_Click;
                Controls.Add(row);
                y += ItemHeight;
            }
            Height = y + BottomMargin;
            ResumeLayout();
        }

        private void Row_Click(object sender, EventArgs e)
        {
            string name = (string)((Control)sender).Tag;
            // Closesing is set before Close, and the callback runs only after the form has closed.
            Closesing = true;
            Close();
            ItemChecked?.Invoke(name);
        }
    }
}
