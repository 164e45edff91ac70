using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// An attachment tile of a scheduled meeting: type icon, name, upload state and a remove
    /// mark. A local file is uploaded as soon as it is bound: isUpload stays set until it is up
    /// (ItemData.url), and a failed upload is retried by a click on its state; an attachment of a
    /// stored meeting is shown as it is.
    /// </summary>
    public class UseFileAdvance : RoundPanel
    {
        private readonly PictureBox ivType, ivRemove;
        private readonly Label tvName, tvState;
        private string localPath;
        private bool running;
        private UploadFileBuild upload;

        public event EventHandler RemoveClick;

        public bool isUpload { get; private set; }

        public Appendix ItemData { get; private set; }

        public UseFileAdvance()
        {
            Size = new Size(215, 50);
            FrameColor = Color.FromArgb(229, 229, 229);
            ivType = new PictureBox { Bounds = new Rectangle(8, 9, 32, 32), SizeMode = PictureBoxSizeMode.Zoom };
            tvName = new Label { Bounds = new Rectangle(46, 6, 144, 20), AutoEllipsis = true, Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel) };
            tvState = new Label { Bounds = new Rectangle(46, 26, 144, 18), ForeColor = Color.Gray, Font = new Font("微软雅黑", 11F, FontStyle.Regular, GraphicsUnit.Pixel) };
            ivRemove = new PictureBox { Bounds = new Rectangle(194, 4, 16, 16), SizeMode = PictureBoxSizeMode.Zoom, Image = Resources.ic_sub_close, Cursor = Cursors.Hand };
            ivRemove.Click += (s, e) =>
            {
                if (running)
                {
                    upload.isCancel = true;
                }
                RemoveClick?.Invoke(this, EventArgs.Empty);
            };
            tvState.Click += (s, e) => { if (isUpload && !running) Upload(); };
            Controls.AddRange(new Control[] { ivType, tvName, tvState, ivRemove });
        }

        /// <summary>A local file: shown and uploaded.</summary>
        public void BindItemData(string path)
        {
            localPath = path;
            ItemData = new Appendix { name = FileUtils.GetFileName(path) };
            ShowFile(path);
            Upload();
        }

        /// <summary>An attachment already on the server.</summary>
        public void BindItemData(Appendix data)
        {
            ItemData = data;
            ShowFile(data.name);
            tvState.Text = "";
        }

        private void ShowFile(string path)
        {
            tvName.Text = ItemData.name;
            FileUtils.SetImageByFileType(FileUtils.GetFileTypeByNanme(path ?? ""), ivType, path ?? "");
        }

        private void Upload()
        {
            isUpload = running = true;
            tvState.Cursor = Cursors.Default;
            tvState.Text = LanguageXmlUtils.GetValue("uploading", "上传中") + " 0%";
            upload = UploadEngine.Instance.From(localPath);
            upload.UpProgress(percent => tvState.Text = LanguageXmlUtils.GetValue("uploading", "上传中") + " " + percent + "%")
                .UploadFile((success, url) =>
                {
                    running = false;
                    if (success)
                    {
                        isUpload = false;
                        ItemData.url = url;
                        tvState.Text = LanguageXmlUtils.GetValue("upload_complete", "上传完成");
                    }
                    else
                    {
                        tvState.Text = LanguageXmlUtils.GetValue("upload_failed_click_retry", "上传失败,点击重试");
                        tvState.Cursor = Cursors.Hand;
                    }
                });
        }
    }
}
