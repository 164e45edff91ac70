/*
 * Shows a file message and drives its transfer. When the bubble is built, it restores any upload
 * (own messages, keyed by messageId) or download (received messages, keyed by the content URL). A
 * click opens the file, starts a download or pauses a running one; group-file messages open the
 * room's file list instead. isDownloading is shared by the upload and download paths: it marks a
 * running transfer, NoIsDisposed checks it before each progress callback touches the layout, and
 * DownloadResult reads it to tell a pause from a failure.
 */
using DownxLibrary;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Help;
using WinFrmTalk.Model;
using WinFrmTalk.View;
using System.ComponentModel;

namespace WinFrmTalk.BubbleLayout
{
    public partial class EQFileControl : EQBaseControl
    {
        /// <summary>
        /// Time of the last accepted open click, from TimeUtils.CurrentIntTime; it starts at 0, so
        /// the first click is accepted.
        /// </summary>
        private long click_time;
        public EQFileControl(Model.MessageObject messageObject)
            : base(messageObject)
        {
            
        }
        public bool isDownloading { get; private set; }
        public FileInfoLayout layout;

        public override Control ContentControl()
        {
            layout = new FileInfoLayout();
            layout.Cursor = Cursors.Hand;
            layout.SetContentData(messageObject);
            RecoveryProgress(messageObject);
            return layout;
        }

        internal override bool OnClickInterceptEvent()
        {
            //拦截点击事件
            SendReadMessage(true);

            DisposeRedPoint();
            // Only File messages open or download here; every other type is treated as a
            // group-file entry and routed through the room.
            if (messageObject.type == kWCMessageType.File)
            {
                PanelFile_Click();
            }
            else
            {
                RoomFileUploadClick(Model.dao.FriendDao.Instance.GetFriendById(messageObject.ChatJid),
                     messageObject);
            }
            return true;
        }
        public static void RoomFileUploadClick(Friend room, MessageObject message)
        {
            // A missing room or RoomId shows a data error. A room that is not a group, or a
            // message whose stored copy has isUpload -1, shows the file-deleted tip.
            if (room == null || string.IsNullOrEmpty(room.RoomId))
            {
                var str = LanguageXmlUtils.GetValue("data_error", "数据错误");
                HttpUtils.Instance.ShowTip(str);
                return;
            }
            var isDel = message.GetMessageObject().isUpload == -1;
            if ((room.IsGroup != 1) || isDel)
            {
                var str = LanguageXmlUtils.GetValue("the_uploaded_file_has_been_deleted", "上传的文件已被删除");
                HttpUtils.Instance.ShowTip(str);
                return;
            }
            // An existing file-list window is reused, with false as the extra argument, instead of
            // a second one being opened.
            var frm = Applicate.GetWindow<FrmGroupFileList>();
            if (frm == null)
            {
                frm = new FrmGroupFileList();
                frm.ShowRoomFileList(room.RoomId, room);
            }
            else
            {
                frm.ShowRoomFileList(room.RoomId, room, false);
            }
        }
        private void PanelFile_Click()
        {
            MessageObject msg = messageObject;
            var msgPath = WinFrmTalk.Help.ChatClick.GetFilePath(msg);
            // A non-empty objectId is treated as the file's password. The prompt is skipped when
            // there is no password or messageId is already in Applicate.Filepwds; otherwise the
            // file opens only after the password dialog returns OK.
            if (UIUtils.IsNull(msg.objectId) || Applicate.Filepwds.Contains(msg.messageId))
            {
                this.OpenFileClick(msg, msgPath);
            }
            else
            {
                var frm = new FrmOpenPwdFile();
                frm.filepwd = msg.objectId;
                frm.messageid = msg.messageId;
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    this.OpenFileClick(msg, msgPath);
                }
            }
        }
        public void OpenFileClick(MessageObject msg, string localPath)
        {
            var time = TimeUtils.CurrentIntTime();
            // Clicks less than 3 CurrentIntTime units apart only show a wait tip and are not
            // recorded.
            if ((time - click_time) < 3)
            {
                var str = LanguageXmlUtils.GetValue("please_wait", "请稍候");
                HttpUtils.Instance.ShowTip(str);
                return;
            }
            click_time = time;
            // DownUrl returns the request for this URL. A request that already has a file path
            // keeps it, and localPath follows it; otherwise localPath is assigned as the request's
            // save path.
            var down = DownxLibrary.Downloader.Instance.DownUrl(msg.content);
            if (UIUtils.IsNull(down.FilePath))
            {
                down.SavePath(localPath);
            }
            else
            {
                localPath = down.FilePath;
            }
            var isPasued = down.IsPaused;
            // The sender's original file at fileName is opened first. A file at localPath opens
            // only when no transfer is running and the request is not paused, so a file still
            // being written by a running or paused download is not opened.
            if (File.Exists(msg.fileName))
            {
                this.OpenFile(msg.fileName);
            }
            else if (File.Exists(localPath) && !this.isDownloading && !isPasued)
            {
                this.OpenFile(localPath);
            }
            else
            {
                // Otherwise a click toggles the transfer. A running download is paused and marked
                // grey; anything else starts downloading with lime progress and callbacks that
                // write progress and speed only while NoIsDisposed holds.
                if ((this.isDownloading || down.DownState == DownState.Downloading))
                {
                    down.Pause();
                    this.isDownloading = false;
                    layout.ProgressColor = Color.DarkGray;
                    layout.SpeedText = "已暂停下载";
                }
                else
                {
                    this.isDownloading = true;
                    layout.ProgressColor = Color.Lime;
                    down.DownProgress(
                        new Action<int>((int progress) =>
                        {
                            if (this.NoIsDisposed())
                                layout.Progress = progress;
                        })).DownSpeed(
                        new Action<string>((string speed) =>
                        {
                            if (this.NoIsDisposed())
                                layout.Speed = speed;
                        })).SavePath(localPath).StartDown(
                        new Action<bool, string>((bool state, string path) =>
                        {
                            var fileName = FileUtils.GetFileName(msg.fileName);
                            this.DownloadResult(path, fileName, msg);
                        }));
                }
            }
        }
        /// <summary>
        /// True only while the layout exists, a transfer is marked running and the message is set,
        /// so callbacks that arrive after a pause or dispose leave the layout alone.
        /// </summary>
        private bool NoIsDisposed()
        {
            if (this != null && layout != null && this.isDownloading && this.messageObject != null)
            {
                return true;
            }
            return false;
        }
        private void DownloadResult(string path, string filename, MessageObject msg)
        {
            // An empty path means a failed or stopped download. isDownloading tells them apart
            // because pausing clears the flag first: a still-set flag means the file expired, and
            // a cleared one means paused.
            if (UIUtils.IsNull(path))
            {
                if (layout == null)
                {
                    this.isDownloading = false;
                    return;
                }
                if (this.isDownloading)
                {
                    if (this != null && this.messageObject != null)
                    {
                        this.isDownloading = false;
                        layout.Progress = 0;
                        layout.SpeedText = "文件已过期";//文件已失效
                    }
                }
                else
                 if (this != null && this.messageObject != null)
                {
                    this.isDownloading = false;
                    layout.ProgressColor = Color.DarkGray;
                    layout.SpeedText = "已暂停下载";

                }
                return;
            }
            this.isDownloading = false;
            this.isDownloading = false;
            // The layout is updated only while the control is undisposed and still parented, but
            // the file opens regardless.
            if (this != null && this.messageObject != null && !this.IsDisposed && this.Parent != null)
            {
                layout.Progress = 0;
                layout.SpeedText = "已下载";
            }
            this.OpenFile(path);
        }

        public void OpenFile(string filePath)
        {
            try
            {
                ChatClick.OpenFile(filePath);
            }
            catch (Exception ex)
            {
                // Any exception shows a data error; for a Win32Exception its NativeErrorCode is
                // appended, and otherwise nothing follows the text.
                var r32err = ex as Win32Exception;
                var str = LanguageXmlUtils.GetValue("data_error", "数据错误");
                HttpUtils.Instance.FindFrm(typeof(FrmMain)).ShowTip($"{str} {r32err?.NativeErrorCode}");
            }
        }
        public override System.Drawing.Color GetBackColor(bool isLeft)
        {
            return System.Drawing.Color.White;
        }
        internal override bool AvailableRedPoint()
        {
            return isLeftBubble && !AvailableReadDel() && messageObject.isRead == 0;
        }
        internal override void OnClickResendMessage()
        {
            // Empty content means the file URL was never stored, since a successful upload writes
            // it there. Resend then restarts the upload with isSend 0, reSendCount 3, a fresh send
            // time and the loading icon; messages that already have a URL use the base resend.
            if (UIUtils.IsNull(messageObject.content))
            {
                messageObject.isSend = 0;
                messageObject.reSendCount = 3;
                messageObject.timeSend = TimeUtils.CurrentTimeDouble();
                this.tv_read.Image = BubbleUtils.StateImage("msg_state_load", this.tv_read.Size);
                RestartUpLoad();
            }
            else
            {
                base.OnClickResendMessage();
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (layout != null)
            {
                layout.Dispose();
                layout = null;
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Reattaches the bubble to a running transfer. When none is found, received messages get a
        /// status text: expired when content is empty, downloaded when fileName or the computed
        /// chat path exists, and not downloaded otherwise. Own messages without an upload get no
        /// text.
        /// </summary>
        private void RecoveryProgress(MessageObject messageObject)
        {
            if (messageObject == null)
                return;
            bool isSuccess = false;
            /**
             * 恢复上传和下载
             */
            if (messageObject.IsMySend())
            {
                UploadFileBuild upload = UploadEngine.Instance.Get(messageObject.messageId);
                isSuccess = this.RecoveryUpload(upload, messageObject, false);
            }
            else
            {
                DownxLibrary.Down.Request.DownRequest download = Downloader.Instance.Get(messageObject.content);
                isSuccess = this.RecoveryDownload(download, this.messageObject);
            }

            /**
             * 恢复状态状态 
             */
            if (!isSuccess)
            {
                if (UIUtils.IsNull(messageObject.content))
                {
                    if (!messageObject.IsMySend())
                    {
                        layout.SpeedText = "文件已失效";
                    }
                }
                else
                {
                    if (!messageObject.IsMySend())
                    {
                        string state = "未下载";
                        if (File.Exists(messageObject.fileName))
                        {
                            state = "已下载";
                        }
                        else if (File.Exists(ChatClick.GetFilePath(messageObject)))
                        {
                            state = "已下载";
                        }
                        layout.SpeedText = state;
                    }
                }
            }
        }
        private bool RecoveryUpload(UploadFileBuild upload, MessageObject msg, bool isStart)
        {
            // The room is looked up only when objectId is empty; otherwise null is passed to
            // UploadFile.
            Friend room = UIUtils.IsNull(messageObject.objectId) ? msg.GetFriend() : null;
            // A cancelled upload is not resumed, yet the method still returns true for it, so
            // RecoveryProgress sets no status text.
            if (upload != null && !upload.isCancel)
            {
                this.isDownloading = true;
                if (layout != null)
                {
                    layout.ProgressColor = Color.Lime;
                }
                //只有未发送的时候才需要发送状态

                if (msg.isSend == -1)
                {
                    msg.isSend = 0;
                    this.SetDataReadSatate(msg.isSend, msg.isRead, msg.readPersons);
                }


                upload.UpProgress(new Action<int>((int progress) =>
                {
                    if (this.NoIsDisposed())
                    {
                        layout.Progress = progress;
                    }
                })).UpSpeed(new Action<string>((string speed) =>
                {
                    if (this.NoIsDisposed())
                    {
                        layout.Speed = speed;
                    }
                })).UploadFile(new Action<bool, string>((bool success, string url) =>
                {
                    if (messageObject != null)
                        this.isDownloading = false;
                    if (layout != null)
                        layout.Progress = 0;
                    // On success, the URL becomes the message content, is saved, and the message
                    // is sent. On failure, isSend goes back to -1 and is saved, and the icon is
                    // updated if the bubble is still live.
                    if (success && !string.IsNullOrEmpty(url))
                    {
                        msg.content = url;
                        msg.UpdateMessageContent();
                        ChatMessageManager.SendMessage(msg);
                    }
                    else
                    {
                        msg.isSend = -1;
                        msg.UpdateIsSend(msg.isSend, null);
                        if (this.NoIsDisposed())
                        {
                            this.SetDataReadSatate(msg.isSend, msg.isRead, msg.readPersons);
                        }
                    }
                }), room, isStart);
            }
            return upload != null;
        }

        private bool RecoveryDownload(DownxLibrary.Down.Request.DownRequest download, MessageObject msg)
        {
            if (download != null)
            {
                // Only a request that is still downloading gets new callbacks. A stopped one shows
                // grey with its saved progress and, when paused, the paused text. Any request that
                // is found returns true.
                if (download.DownState == DownState.Downloading)
                {
                    layout.ProgressColor = Color.Lime;
                    this.isDownloading = true;
                    download.DownProgress(new Action<int>((int progress) =>
                    {
                        if (this.NoIsDisposed())
                        {
                            layout.Progress = progress;
                        }
                    })).DownSpeed(new Action<string>((string speed) =>
                    {
                        if (this.NoIsDisposed())
                        {
                            layout.Speed = speed;
                        }
                    })).StartDown(new Action<bool, string>((bool state, string path) =>
                    {
                        if (this.NoIsDisposed())
                        {
                            var fileName = FileUtils.GetFileName(msg.fileName);
                            this.DownloadResult(path, fileName, messageObject);
                        }
                    }));
                }
                else
                {
                    layout.ProgressColor = Color.DarkGray;
                    layout.Progress = download.GetProgress();
                    if (download.IsPaused)
                    {
                        layout.SpeedText = "已暂停下载";
                    }
                }
                return true;
            }
            return false;
        }
        internal void PauseTask()
        {
            // Nothing happens unless a transfer is running. An upload registered for messageId is
            // cancelled; otherwise the download for the content URL is paused. The flag is cleared
            // in both cases.
            if (this.isDownloading)
            {
                UploadFileBuild upload = UploadEngine.Instance.Get(messageObject.messageId);
                if (upload != null)
                {
                    this.isDownloading = false;
                    upload.isCancel = true;
                    layout.ProgressColor = Color.DarkGray;
                    layout.SpeedText = "已取消上传";
                }
                else
                {
                    this.isDownloading = false;
                    DownxLibrary.Down.Request.DownRequest down = Downloader.Instance.Get(messageObject.content);
                    if (down != null)
                    {
                        down.Pause();
                    }
                    layout.ProgressColor = Color.DarkGray;
                    layout.SpeedText = "已暂停下载";
                }

            }
        }
        internal void RestartUpLoad()
        {
            // Requires the local file. An existing upload for messageId is reused, otherwise one
            // is created from fileName, and it is started with isStart true.
            if (!File.Exists(this.messageObject.fileName))
            {
                return;
            }
            UploadFileBuild upload = UploadEngine.Instance.Get(this.messageObject.messageId);
            if (upload == null)
            {
                upload = UploadEngine.Instance.From(this.messageObject.fileName, this.messageObject.messageId);
            }
            this.RecoveryUpload(upload, this.messageObject, true);
        }
        internal void RestartDownLoad()
        {
            // DownUrl gives the request for content, and RecoveryDownload attaches callbacks only
            // if that request is downloading.
            DownxLibrary.Down.Request.DownRequest download = Downloader.Instance.DownUrl(this.messageObject.content);
            this.RecoveryDownload(download, this.messageObject);
        }
    }
}
