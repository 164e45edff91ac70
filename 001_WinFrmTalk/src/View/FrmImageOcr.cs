using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;
using TestListView;
using WinFrmTalk.View.list;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The text recognized in a picture: the picture on the left, the lines found on the right (a row
    /// each, ImageOcrAdapter's OcrItem, selectable), and a button that copies them all.
    /// </summary>
    public class FrmImageOcr : FrmBase
    {
        /// <summary>
        /// results are both the rows and the copied text. The image is shown as given.
        /// </summary>
        public FrmImageOcr(List<string> results, Image image)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(680, 460);
            Text = LanguageXmlUtils.GetValue("test_extract", "提取文字");
            var picture = new PictureBox
            {
                Bounds = new Rectangle(12, 44, 320, 404),
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = Color.FromArgb(245, 245, 245),
                Image = image
            };
            var lines = new XListView { Bounds = new Rectangle(344, 44, 324, 360), BackColor = Color.White };
            var adapter = new ImageOcrAdapter();
            adapter.BindData(results);
            // The rows are bound only when the form first loads.
            Load += (sender, e) => lines.SetAdapter(adapter);
            var btnCopy = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("copy", "复制"),
                Bounds = new Rectangle(588, 416, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
            btnCopy.Click += (sender, e) =>
            {
                // Lines are joined with CRLF in their recognized order.
                Clipboard.SetText(string.Join("\r\n", results));
                ShowTip(LanguageXmlUtils.GetValue("copy_succeeded", "复制成功"), true);
            };
            Controls.AddRange(new Control[] { picture, lines, btnCopy });
        }
    }
}
