/*
 * One row in the transfer list, moving a single file up to or down from the cloud disk, with a
 * progress bar, a status line and pause/delete/restore buttons. An upload goes from SetItemData
 * through StartUploadFile (file length and a Remain capacity check), HttpVerify (a server
 * pre-check), HttpUpload (the engine with a fresh messageId) and HttpConfirm, which removes the
 * row. A download goes from SetItemDownData to StartDownloadFile through Downloader. Each state
 * change repaints through UpdataButton, and StateChanged tells the owner when the set of running
 * rows may have changed. Remain must be set before an upload starts.
 */
using DownxLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk;
using WinFrmTalk.Deskpan.Domain;

namespace WinFrmTalk.Deskpan.Items
{
    public partial class PanItemTrans : UserControl
    {
        /// <summary>
        /// For an upload, this is the target folder id sent as pId. For a download, SetItemDownData
        /// stores the download URL here, and that is the key given to Downloader.DownUrl.
        /// </summary>
        public string floderId { get; private set; }
        /// <summary>
        /// For an upload, a new GUID in "N" form (32 hex digits) made on each HttpUpload and used
        /// as the UploadEngine key. For a download, the id given to SetItemDownData.
        /// </summary>
        public string messageId { get; private set; }

        /// <summary>
        /// Decides which engine pause, delete and restore talk to, and picks the
        /// "uploading"/"downloading" text and the restore icon.
        /// </summary>
        public bool isDownLoad { get; private set; } = false;
        public PanItemTrans()
        {
            InitializeComponent();
        }

        // A new row waits: a download started at once must pass StartDownloadFile's running check.
        private UploadState State = UploadState.wait;

        /// <summary>
        /// True only in the loading state, for downloads as well as uploads.
        /// </summary>
        public bool Uploading
        {
            get { return State == UploadState.loading; }
        }

        public bool Waiting
        {
            get { return State == UploadState.wait; }
        }

        public bool Pauseing
        {
            get { return State == UploadState.pause; }
        }

        /// <summary>
        /// Raised after a pause, a delete, an upload start, any error, and a finished upload or
        /// download. WaitTask and a download start do not raise it.
        /// </summary>
        public Action StateChanged { get; internal set; }
        public int PanType { get; internal set; }
        public string AffiliateId { get; internal set; }
        /// <summary>
        /// StartUploadFile checks capacity through it, and HttpConfirm refreshes it after a
        /// confirmed upload.
        /// </summary>
        public IGetRemain Remain { get; internal set; }

        private string filePath;
        /// <summary>
        /// 设置上传文件
        /// </summary>
        /// <param name="filePath"></param>
        internal void SetItemData(string filePath, string floderId, bool upload, int panType, string affiliateId)
        {
            // With upload true, the row starts at once and ends in loading or error. Otherwise it
            // just waits.
            this.filePath = filePath;
            this.floderId = floderId;
            isDownLoad = false;
            PanType = panType;
            AffiliateId = affiliateId;
            string fileName = FileUtils.GetFileName(filePath);
            tvName.Text = fileName;
            PanUtils.SetIcon(filePath, ivIcon);
            if (upload)
            {
                StartUploadFile();
                return;
            }

            this.State = UploadState.wait;
            UpdataButton();
        }

        /// <summary>
        /// 更新UI显示
        /// </summary>
        private void UpdataButton(string err = "")
        {
            // In loading, the delete button shows the pause icon and a click on it pauses. In
            // pause, the restore button appears with a down or up icon and the bar turns grey.
            // Wait, error and any other state show delete only.
            switch (this.State)
            {
                case UploadState.wait:
                    btnRestore.Visible = false;
                    btnDeletion.Image = Properties.Resources.ic_pan_trans_del;
                    break;
                case UploadState.loading:
                    deskprobar1.ForeColor = Color.FromArgb(49, 201, 49);
                    btnDeletion.Image = Properties.Resources.ic_pan_trans_pause;
                    btnRestore.Visible = false;
                    break;
                case UploadState.pause:
                    btnRestore.Visible = true;
                    btnRestore.Image = isDownLoad ? Properties.Resources.ic_pan_trans_down : Properties.Resources.ic_pan_trans_upload;
                    btnDeletion.Image = Properties.Resources.ic_pan_trans_del;
                    deskprobar1.ForeColor = Color.FromArgb(117, 117, 117);
                    break;
                default:
                    btnRestore.Visible = false;
                    btnDeletion.Image = Properties.Resources.ic_pan_trans_del;
                    break;
            }
            // The bar starts at x=46. With restore visible it is 470 wide and ends at 516, before
            // restore at x=534. Without restore it grows to 510.
            int dw = btnRestore.Visible ? 470 : 470 + 40;
            deskprobar1.Width = dw;
            tvState.Text = GetStateText(err);
        }
        /// <summary>
        /// err is appended only for error and unknown states, for example "错误" plus "容量不足" after a
        /// failed capacity check.
        /// </summary>
        public string GetStateText(string err)
        {
            switch (this.State)
            {
                case UploadState.wait:
                    return $"{LanguageXmlUtils.GetValue("waiting", "等待中")}";
                case UploadState.loading:
                    if (isDownLoad == false)
                        return $"{LanguageXmlUtils.GetValue("uploading", "上传中")}";
                    else
                        return $"{LanguageXmlUtils.GetValue("downloading", "下载中")}";
                case UploadState.pause:
                    return $"{LanguageXmlUtils.GetValue("paused", "已暂停")}";
                case UploadState.error:
                    return $"{LanguageXmlUtils.GetValue("error", "错误")}{err}";
                default:
                    return $"{LanguageXmlUtils.GetValue("error", "错误")}{err}";
            }
        }
        /// <summary>
        /// 暂停任务
        /// </summary>
        public void PauseTask()
        {
            // A row that is not loading is left alone and raises no callback. A paused upload is
            // cancelled in the engine rather than suspended, and restore starts it over with a new
            // messageId.
            if (Uploading)
            {
                this.State = UploadState.pause;
                UpdataButton();
                if (isDownLoad)
                {
                    Downloader.Instance.DownUrl(floderId).Pause();
                }
                else
                {
                    // messageId is only set for an upload once HttpUpload has run.
                    if (!UIUtils.IsNull(messageId))
                        UploadEngine.Instance.Get(messageId).isCancel = true;
                }
                this.StateChanged?.Invoke();
            }
        }

        /// <summary>
        /// Puts a paused row back in the queue; the list starts it when a running slot is free.
        /// </summary>
        internal void WaitTask()
        {
            // Unlike PauseTask, this raises no StateChanged.
            this.State = UploadState.wait;
            UpdataButton();
        }

        private void btnDeletion_MouseClick(object sender, MouseEventArgs e)
        {
            // While running, the button shows the pause icon, so a click pauses instead of
            // deleting.
            if (Uploading)
            {
                PauseTask();
                return;
            }

            // Download rows always have messageId from SetItemDownData, so their transfer is
            // cancelled here. Upload rows reach the engine only after HttpUpload has set one.
            if (!UIUtils.IsNull(messageId))
            {
                //取消下载和上传链接释放
                if (isDownLoad)
                {
                    Downloader.Instance.DownUrl(floderId).Cancel();
                }
                else
                {
                    var file = UploadEngine.Instance.Get(messageId);
                    if (file != null)
                        file.isCancel = true;
                }

            }
            this.Parent.Controls.Remove(this);
            this.StateChanged?.Invoke();
        }

        private void btnRestore_MouseClick(object sender, MouseEventArgs e)
        {
            // Restore is only visible when paused. An upload restart re-reads the file length and
            // re-checks capacity before a new transfer.
            if (isDownLoad)
                this.StartDownloadFile();
            else
                this.StartUploadFile();
        }

        /// <summary>
        /// Size in bytes: read from the file for an upload, given by the caller for a download.
        /// Used only for progress text and the capacity checks.
        /// </summary>
        long fileLength = 0;

        public void StartUploadFile()
        {
            // The stream is opened only to read the length and is closed at once.
            // FileShare.ReadWrite allows this while another process has the file open for writing.
            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                string fileSize = Convert.ToString(fs.Length);
                fileLength = fs.Length;
            }
            // If capacity is short, the row ends in error with a message, and StateChanged fires
            // so the owner can move on. No upload is made.
            if (!Remain.VerifyCapacity(fileLength))
            {
                this.State = UploadState.error;
                UpdataButton("容量不足");
                this.StateChanged?.Invoke();
                return;
            }

            this.State = UploadState.loading;
            UpdataButton();
            this.StateChanged?.Invoke();
            // StateChanged fires after the state is loading but before any network call.
            HttpVerify(fileLength);
        }

        private void HttpVerify(long fileLength)
        {
            //公司所有默认走自己的服务器
            if (PanType >= 10)
            {
                HttpUpload();
                return;
            }

            // Otherwise the server is asked whether fileSize fits for this isTeam and affiliateId.
            // Only success goes on to the upload; failure sets error with no message.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/upload/isUpload")
                .AddParams("isTeam", Convert.ToString(PanType))
                .AddParams("affiliateId", AffiliateId)
                .AddParams("fileSize", Convert.ToString(fileLength))
                .Build(false).Execute((success, dataList) =>
                {
                    if (success)
                    {
                        HttpUpload();
                        return;
                    }
                    this.State = UploadState.error;
                    UpdataButton();
                    this.StateChanged?.Invoke();
                });
        }
        private void HttpUpload()
        {
            var map = new System.Collections.Generic.Dictionary<string, string>();
            map.Add("access_token", Applicate.Access_Token);
            map.Add("isTeam", Convert.ToString(PanType));
            map.Add("affiliateId", AffiliateId);
            // pId is left out when UIUtils.IsNull reports floderId empty.
            if (!UIUtils.IsNull(floderId))
                map.Add("pId", floderId);

            // A new id for each attempt, so a restored upload never reuses the cancelled engine
            // entry.
            messageId = Guid.NewGuid().ToString("N");
            UploadEngine.Instance.From(filePath, messageId)
                  .UpProgress((progress) =>
                  {
                      //进度条长度反推大小
                      if (IsAvaliable())
                      {
                          deskprobar1.Progress = progress;
                          deskprobar1.Invalidate();
                          tvState.Text = $"{PanUtils.Fromat(Convert.ToInt64(fileLength * (progress / 100f)))}/{PanUtils.Fromat(fileLength)}";
                      }
                  })
                  .UploadDeskCloud(map, (state, msg) =>
                  {
                      if (state)//上传成果 回调服务
                      {
                          // On success, msg is the file id that the confirm call sends.
                          HttpConfirm(msg);
                      }
                      else //取消和失败
                      {
                          // A pause cancels the upload and also lands here with state false; this
                          // check keeps a paused row paused instead of turning it into an error.
                          if(this.State == UploadState.loading)
                          {
                              this.State = UploadState.error;
                              UpdataButton();
                              this.StateChanged?.Invoke();
                          }
                             
                      }
                  });
        }
        private void HttpConfirm(string fileId)
        {
            HttpUtils.Instance.Get()
                 .Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/upload/confirm")
                 .AddParams("isTeam", Convert.ToString(PanType))
                 .AddParams("affiliateId", AffiliateId)
                 .AddParams("fileId", fileId)
                 .Build(false).Execute((success, dataList) =>
                 {
                     // The row leaves the list, and capacity is refreshed, only after the server
                     // confirms.
                     if (success)
                     {
                         // The row may have been deleted while the confirm was on its way.
                         this.Parent?.Controls.Remove(this);
                         this.StateChanged?.Invoke();
                         Remain.UpdateCapacity();
                     }
                 });
        }




        /// <summary>
        /// A null Parent means the row was removed, so the progress callbacks skip their UI
        /// updates.
        /// </summary>
        private bool IsAvaliable()
        {
            if (this.Parent != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置下载文件
        /// </summary>
        /// <param name="path"></param>
        internal void SetItemDownData(string id, string url, string fileName, long size, bool nowDown = false)
        {
            // The row's Name becomes the download id.
            this.Name = id;
            fileName = FileUtils.GetFileName(fileName);

            // The URL goes into floderId, the key for every Downloader call on this row. The id
            // goes into messageId.
            floderId = url;
            messageId = id;

            isDownLoad = true;
            fileLength = size;

            // Saves into the app's file folder under the bare file name.
            filePath = AppDirectory.FileFolderPath + fileName;

            tvName.Text = fileName;
            // AccessibleName holds text pieces: the bar holds "done/total" and tvState holds the
            // speed, and tvState.Text joins them as "done/total(speed)". The literal {0} starts
            // the done part at 0.
            deskprobar1.AccessibleName = $"{0}/{PanUtils.Fromat(fileLength)}";
            tvState.AccessibleName = "0B/s";
            PanUtils.SetIcon(filePath, ivIcon);
            if (nowDown)
            {
                StartDownloadFile();
                return;
            }
            this.State = UploadState.wait;
            UpdataButton();
        }


        public void StartDownloadFile()
        {
            // Stops a second start while running; waiting and paused rows pass.
            if (Uploading)
                return;

            // No StateChanged is raised here, unlike an upload start.
            this.State = UploadState.loading;
            UpdataButton();

            Downloader.Instance.DownUrl(floderId)
                 .DownProgress((progress) =>
                 {
                     if (IsAvaliable())
                     {
                         deskprobar1.Progress = progress;
                         deskprobar1.Invalidate();
                         deskprobar1.AccessibleName = $"{PanUtils.Fromat(Convert.ToInt64(fileLength * (progress / 100f)))}/{PanUtils.Fromat(fileLength)}";
                         tvState.Text = $"{deskprobar1.AccessibleName}({tvState.AccessibleName})";
                     }
                 }).DownSpeed((speed) =>
                 {
                     if (IsAvaliable())
                     {
                         // The speed text is shown as given, with "/S" appended.
                         tvState.AccessibleName = $"{speed}/S";
                         tvState.Text = $"{deskprobar1.AccessibleName}({tvState.AccessibleName})";
                     }
                 }).SavePath(filePath)
                 .StartDown((state, path) =>
                 {
                     if (!state)
                     {
                         this.State = UploadState.error;
                         UpdataButton("下载错误");
                         // The failed row no longer runs, so the queue starts the next one.
                         this.StateChanged?.Invoke();
                         return;
                     }
                     // On success the row is removed and the owner notified before the saved file
                     // at path is opened.
                     this.Parent?.Controls.Remove(this);
                     this.StateChanged?.Invoke();
                     Help.ChatClick.OpenFile(path);
                 });
        }
    }
}
