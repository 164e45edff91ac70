using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DownxLibrary;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Help;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// A group's shared files: the group's net disk (net-disk type 11, the room id as its owner),
    /// listed through sysApp/cloudDisk/myFile/list. A double-click on a file downloads it into the
    /// file folder (progress in the status line) and opens it; on a folder it lists that folder.
    /// </summary>
    public class FrmGroupFileList : FrmBase
    {
        // the group's net disk, as the net disk and the chat's recall (type 11) name it
        private const int GroupPanType = 11;

        private readonly ListView list;
        private readonly Label lblStatus;
        private string roomId;
        private string folderId = "";
        /// <summary>
        /// Ids of the folders to go back to through ".."; "" is the group's top folder.
        /// </summary>
        private readonly Stack<string> parents = new Stack<string>();

        public FrmGroupFileList()
        {
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(600, 420);
            list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, MultiSelect = false, BorderStyle = BorderStyle.None };
            list.Columns.Add(LanguageXmlUtils.GetValue("file_name", "文件名"), 260);
            list.Columns.Add(LanguageXmlUtils.GetValue("file_size", "大小"), 90);
            list.Columns.Add(LanguageXmlUtils.GetValue("uploader", "上传者"), 110);
            list.Columns.Add(LanguageXmlUtils.GetValue("upload_time", "上传时间"), 130);
            // With no focused row nothing opens. The ".." row has no Tag, so it arrives with a
            // null item.
            list.MouseDoubleClick += (s, e) => OpenItem(list.FocusedItem?.Tag as PanDataInfo, list.FocusedItem);
            lblStatus = new Label { Dock = DockStyle.Bottom, Height = 30, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.Gray, Padding = new Padding(8, 0, 0, 0) };
            Controls.Add(list);
            Controls.Add(lblStatus);
        }

        /// <summary>
        /// Lists the shared files of group roomId (room gives the title) and shows the window;
        /// isNew false: the window is already open and is brought forward.
        /// </summary>
        public void ShowRoomFileList(string roomId, Friend room, bool isNew = true)
        {
            this.roomId = roomId;
            Text = (room?.NickName ?? "") + " - " + LanguageXmlUtils.GetValue("group_file", "群文件");
            // A new group starts at its top folder with no way back.
            parents.Clear();
            LoadFolder("");
            if (isNew)
            {
                Show();
            }
            else
            {
                Applicate.FormShow(this);
            }
        }

        private void LoadFolder(string id)
        {
            folderId = id;
            list.Items.Clear();
            lblStatus.Text = LanguageXmlUtils.GetValue("loading", "加载中...");
            // Kept so a reply can be matched against the group and folder shown when it arrives.
            string room = roomId;
            // Only the first page of up to 100 entries is asked for.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/myFile/list")
                .AddParams("isTeam", GroupPanType.ToString())
                .AddParams("fileId", id)
                .AddParams("page", "0")
                .AddParams("size", "100")
                .AddParams("pcCode", "1")
                .AddParams("affiliateId", room)
                .Build()
                .ExecuteJson<List<PanDataInfo>>((success, items) =>
                {
                    // a reply for another group or folder that came late is dropped
                    if (IsDisposed || room != roomId || id != folderId)
                    {
                        return;
                    }
                    // Cleared again because two loads of the same folder both pass the check
                    // above.
                    list.Items.Clear();
                    // ".." appears only below the top folder.
                    if (parents.Count > 0)
                    {
                        list.Items.Add(new ListViewItem(".."));
                    }
                    foreach (PanDataInfo item in items ?? new List<PanDataInfo>())
                    {
                        bool folder = IsFolder(item);
                        var row = new ListViewItem(new[]
                        {
                            item.name ?? "",
                            folder ? LanguageXmlUtils.GetValue("folder", "文件夹") : UIUtils.FromatFileSize(item.size),
                            item.creatorName ?? "",
                            item.uploadTime > 0 ? TimeUtils.FromatTime(item.uploadTime, "yyyy-MM-dd HH:mm") : ""
                        }) { Tag = item };
                        list.Items.Add(row);
                    }
                    // A failed or empty reply lists nothing. Failure reads "load failed", an empty
                    // success reads "no group files".
                    lblStatus.Text = !success ? LanguageXmlUtils.GetValue("load_failed", "加载失败")
                        : UIUtils.IsNull(items) ? LanguageXmlUtils.GetValue("no_group_file", "暂无群文件") : "";
                });
        }

        private static bool IsFolder(PanDataInfo item)
        {
            // Categories 1 and 3 are listed and opened as folders.
            return item.category == 1 || item.category == 3;
        }

        private void OpenItem(PanDataInfo item, ListViewItem row)
        {
            if (row == null)
            {
                return;
            }
            if (item == null)
            {
                // the ".." row
                LoadFolder(parents.Count > 0 ? parents.Pop() : "");
                return;
            }
            if (IsFolder(item))
            {
                // The current folder is pushed before going down, so ".." returns to it.
                parents.Push(folderId);
                LoadFolder(item.id);
                return;
            }
            // Saved by file name alone in the file folder. A file already there under that name is
            // opened without downloading.
            string path = AppDirectory.FileFolderPath + FileUtils.GetFileName(item.name);
            if (File.Exists(path))
            {
                Open(path);
                return;
            }
            if (UIUtils.IsNull(item.fullUrl))
            {
                lblStatus.Text = LanguageXmlUtils.GetValue("file_does_not_exist", "文件不存在");
                return;
            }
            var down = Downloader.Instance.DownUrl(item.fullUrl);
            // A download already running for this url is left alone, and its progress is not shown
            // here.
            if (down.DownState == DownState.Downloading)
            {
                return;
            }
            // A save path is set only if the download has none yet. The file opened later is the
            // one the downloader reports.
            if (UIUtils.IsNull(down.FilePath))
            {
                down.SavePath(path);
            }
            lblStatus.Text = item.name + " 0%";
            down.DownProgress(p =>
            {
                if (!IsDisposed)
                {
                    lblStatus.Text = item.name + " " + p + "%";
                }
            }).StartDown((ok, file) =>
            {
                if (IsDisposed)
                {
                    return;
                }
                lblStatus.Text = ok ? item.name + " " + LanguageXmlUtils.GetValue("downloaded", "已下载")
                    : LanguageXmlUtils.GetValue("download_failed", "下载失败");
                if (ok && File.Exists(file))
                {
                    Open(file);
                }
            });
        }

        private void Open(string path)
        {
            // Failures to open are logged and shown in the status line, not thrown.
            try
            {
                ChatClick.OpenFile(path);
            }
            catch (Exception e)
            {
                LogUtils.Log("file not opened " + path + ": " + e.Message);
                lblStatus.Text = LanguageXmlUtils.GetValue("data_error", "数据错误") + ": " + path;
            }
        }
    }
}
