using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The text recognized in a picture: the picture on the left, the lines found on the right
    /// (selectable), and a button that copies them all.
    /// </summary>
    public class FrmImageOcr : FrmBase
    {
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
            var text = new TextBox
            {
                Bounds = new Rectangle(344, 44, 324, 360),
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = Color.White,
                Text = string.Join("\r\n", results)
            };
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
                Clipboard.SetText(UIUtils.IsNull(text.SelectedText) ? text.Text : text.SelectedText);
                ShowTip(LanguageXmlUtils.GetValue("copy_succeeded", "复制成功"), true);
            };
            Controls.AddRange(new Control[] { picture, text, btnCopy });
        }
    }
}
