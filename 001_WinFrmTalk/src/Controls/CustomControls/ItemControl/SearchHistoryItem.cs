using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls.ItemControl
{
    /// <summary>
    /// A row of the search history (SearchHistoryList), 30 high: the text searched and a × that
    /// forgets it. OnSelected and OnRemove are raised with the row's SearchRecent as sender.
    /// </summary>
    public class SearchHistoryItem : UserControl
    {
        private readonly Label lblContent = new Label { AutoEllipsis = true, UseMnemonic = false, TextAlign = ContentAlignment.MiddleLeft, Cursor = Cursors.Hand };
        private readonly Label lblRemove = new Label { Text = "×", TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gray, Cursor = Cursors.Hand };
        private SearchRecent itemData;

        public EventHandler OnRemove { get; set; }

        public EventHandler OnSelected { get; set; }

        public SearchHistoryItem()
        {
            Size = new Size(200, 30);
            BackColor = Color.White;
            Controls.Add(lblContent);
            Controls.Add(lblRemove);
            lblContent.Click += (s, e) => OnSelected?.Invoke(itemData, EventArgs.Empty);
            lblRemove.Click += (s, e) => OnRemove?.Invoke(itemData, EventArgs.Empty);
            lblContent.MouseEnter += (s, e) => BackColor = Color.FromArgb(240, 240, 240);
            lblContent.MouseLeave += (s, e) => BackColor = Color.White;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            lblContent.SetBounds(12, 0, Math.Max(Width - 44, 0), Height);
            lblRemove.SetBounds(Width - 30, 0, 24, Height);
        }

        public SearchRecent ItemData
        {
            get { return itemData; }
            set
            {
                itemData = value;
                lblContent.Text = value?.Content;
            }
        }
    }
}
