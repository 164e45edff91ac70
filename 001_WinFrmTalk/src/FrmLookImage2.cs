using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// The picture viewer: shows a message's picture at full size (scaled down to fit the window).
    /// The sender's own file is shown when it is here; otherwise the picture at the message's URL
    /// (content) is downloaded once into the picture folder and shown from there.
    /// </summary>
    public class FrmLookImage2 : FrmBase
    {
        private readonly PictureBox picture;
        private readonly Label lblTip;
        private readonly ToolStripMenuItem itemCollect;
        private MessageObject message;

        public FrmLookImage2()
        {
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(30, 30, 30);
            Font = Applicate.myFont;
            ClientSize = new Size(480, 360);
            Text = LanguageXmlUtils.GetValue("picture", "图片");
            picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = BackColor };
            lblTip = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gainsboro };
            itemCollect = new ToolStripMenuItem(LanguageXmlUtils.GetValue("collect", "收藏"));
            itemCollect.Click += (s, e) => CollectUtils.CollectMessage(message);
            picture.ContextMenuStrip = new ContextMenuStrip();
            picture.ContextMenuStrip.Items.Add(itemCollect);
            Controls.Add(picture);
            Controls.Add(lblTip);
        }

        /// <summary>
        /// Id of the message whose picture is shown.
        /// </summary>
        public string MessageId { get; private set; }

        /// <summary>
        /// Shows the picture of msg (and the window). collect offers "collect" on the picture's
        /// menu: the callers pass true for an ordinary chat picture, false for a burn-after-reading
        /// one or a picture of a card.
        /// </summary>
        public void ShowImage(MessageObject msg, bool collect = false)
        {
            message = msg;
            MessageId = msg.messageId;
            itemCollect.Visible = collect && !UIUtils.IsNull(msg.messageId);
            picture.ContextMenuStrip.Enabled = itemCollect.Visible;
            SetImage(null);
            Applicate.FormShow(this);
            if (File.Exists(msg.fileName))
            {
                ShowFile(msg.fileName);
                return;
            }
            string path = LocalPath(msg);
            if (path == null)
            {
                ShowFile(null);
            }
            else if (File.Exists(path))
            {
                ShowFile(path);
            }
            else
            {
                lblTip.Text = LanguageXmlUtils.GetValue("loading", "加载中...");
                ImageDownloader.Instance.DownloadImage(msg.content, path, down =>
                {
                    // the window may have moved on to another picture or closed meanwhile
                    if (!IsDisposed && message == msg)
                    {
                        ShowFile(down);
                    }
                });
            }
        }

        /// <summary>
        /// Where the full-size picture of msg is kept here: the picture folder and the name in its
        /// URL (as the chat keeps GIFs and ChatClick.GetImagePath looks); null without a URL.
        /// </summary>
        internal static string LocalPath(MessageObject msg)
        {
            if (UIUtils.IsNull(msg.content) || "error" == msg.content)
            {
                return null;
            }
            return AppDirectory.ImageFolderPath + FileUtils.GetFileName(msg.content);
        }

        private void ShowFile(string path)
        {
            Image image = null;
            if (File.Exists(path))
            {
                // a GIF is read from a stream left open, so that it keeps moving
                image = FileUtils.IsGif(path)
                    ? Image.FromStream(new MemoryStream(File.ReadAllBytes(path)))
                    : FileUtils.FileToBitmap(path);
            }
            SetImage(image);
            if (image == null)
            {
                picture.Image = Properties.Resources.ic_image_fail;
                picture.SizeMode = PictureBoxSizeMode.CenterImage;
                lblTip.Text = LanguageXmlUtils.GetValue("image_load_failed", "图片加载失败");
                lblTip.Dock = DockStyle.Bottom;
                lblTip.Height = 40;
                lblTip.Visible = true;
                return;
            }
            FitWindow(image.Size);
        }

        private void SetImage(Image image)
        {
            Image old = picture.Image;
            picture.Image = image;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            old?.Dispose();
            lblTip.Text = "";
            lblTip.Dock = DockStyle.Fill;
            lblTip.Visible = image == null;
            if (lblTip.Visible)
            {
                lblTip.BringToFront();
            }
        }

        // The window takes the picture's size, within 80% of the screen and at least 320 x 240.
        private void FitWindow(Size size)
        {
            if (WindowState != FormWindowState.Normal)
            {
                return;
            }
            Rectangle area = Screen.FromControl(this).WorkingArea;
            int w = size.Width, h = size.Height;
            EQControlManager.ModifyWidthAndHeight(ref w, ref h, area.Width * 4 / 5, area.Height * 4 / 5);
            ClientSize = new Size(Math.Max(320, w), Math.Max(240, h));
            Location = new Point(area.X + (area.Width - Width) / 2, area.Y + (area.Height - Height) / 2);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            SetImage(null);
            base.OnFormClosed(e);
        }
    }
}
