/*
 * Builds a context menu for one drive entry. SetContentData stores the entry, removes the items
 * that the entry's category and the current user's role do not allow, and returns the menu height
 * for the items that remain. Each remaining item passes the stored entry to its assigned delegate,
 * if set, and closes the menu. The first Deactivate is ignored and any later one closes the form.
 * Items are only ever removed, never re-added, so a second SetContentData call on the same
 * instance cannot restore an item that an earlier call removed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Deskpan.Pages
{
    public partial class PanFIleMenu : FrmBase
    {
        //菜单事件执行之后要隐藏掉该菜单，但是窗体隐藏会重新触发 deathActive 事件，做一个隐藏的次数记录屏蔽
        private int deactiveCount = 0;

        public PanFIleMenu()
        {
            InitializeComponent();
            LoadLanguageText();

            this.Radius = 4;  //把本页面设置为圆角
            this.ControlBox = false;
            this.PushStack = false;
            this.Deactivate += PanLayoutDetails_Deactivate;
        }


        /// <summary>
        /// 使用多语言加载默认菜单
        /// </summary>
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) { return; }
            // Unlike the other items, the open item always gets the download label here;
            // SetContentData may later switch it to the open label.
            this.btnOpen.LblName = LanguageXmlUtils.GetValue("download", "下载");
            this.btnLimit.LblName = LanguageXmlUtils.GetValue("permission_management", btnLimit.LblName);
            this.btnDetail.LblName = LanguageXmlUtils.GetValue("view_details", btnDetail.LblName);
            this.btnForward.LblName = LanguageXmlUtils.GetValue("forward_copy", btnForward.LblName);
            this.btnRename.LblName = LanguageXmlUtils.GetValue("rename", btnRename.LblName);
            this.btnOpenFolder.LblName = LanguageXmlUtils.GetValue("view_download_location", btnOpenFolder.LblName);
            this.btnDelete.LblName = LanguageXmlUtils.GetValue("delete", btnDelete.LblName);
        }


        private void PanLayoutDetails_Deactivate(object sender, EventArgs e)
        {
            // The post-increment compares the old value: the first deactivation sees 0 and is
            // ignored, and every later one sees at least 1 and closes the menu.
            if (deactiveCount++ >= 1)
            {
                this.Close();
            }
        }

        public System.Action<PanDataInfo> DeleteAction { get; set; }
        public System.Action<PanDataInfo> RenameAction { get; set; }
        public System.Action<PanDataInfo> ForwardAction { get; set; }
        public System.Action<PanDataInfo> DetailAction { get; set; }

        public System.Action<PanDataInfo> LimitAction { get; set; }
        public System.Action<PanDataInfo> OpenAction { get; set; }
        public System.Action<PanDataInfo> FolderAction { get; set; }

        private PanDataInfo itemData;
        /// <summary>
        ///  设置内容
        /// </summary>
        /// <param name="panType"></param>
        /// <param name="roomId"></param>
        /// <param name="data"></param>
        /// <returns>菜单显示的高度</returns>
        public int SetContentData(int panType, string roomId, PanDataInfo data)
        {
            itemData = data;

            // The user's member role in roomId and panType together feed IsManager, which decides
            // whether the editing items stay.
            int myRole = RoomMemberDao.Instance.GetMemberRole(roomId, Applicate.MyAccount.userId);
            //是否是管理员
            bool isManager = data.IsManager(panType, myRole);
            // 当是文件夹
            if (data.category == 3)
            {
                // Folders keep only the permission item, and only when staffType is 0; with any
                // other value every item is removed and the returned height is 0.
                VisiableItem(btnLimit, data.staffType == 0);
                VisiableItem(btnDetail, false);
                VisiableItem(btnForward, false);
                VisiableItem(btnRename, false);
                VisiableItem(btnDelete, false);
                VisiableItem(btnOpen, false);
                VisiableItem(btnOpenFolder, false);
            }
            else if (data.category == 1)
            {
                // Category 1 entries always keep open and detail. For example, a non-manager loses
                // forward, permission, rename, delete and folder, which leaves 2 items and a
                // height of 70.
                VisiableItem(btnForward, false);
                VisiableItem(btnLimit, panType == 1 && isManager);
                VisiableItem(btnRename, isManager);
                VisiableItem(btnDelete, isManager);
                VisiableItem(btnOpenFolder, false);
            }
            else
            {
                VisiableItem(btnLimit, false);
                VisiableItem(btnRename, isManager);
                VisiableItem(btnDelete, isManager);

                // Any other category is looked up as a local file by name under the download
                // folder. If the file exists, the first item becomes open; otherwise it becomes
                // download and the show-location item is removed.
                if (System.IO.File.Exists(AppDirectory.FileFolderPath + itemData.name))
                {
                    btnOpen.LblName = LanguageXmlUtils.GetValue("open", "打开");
                    btnOpen.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_open1;
                }
                else
                {
                    btnOpen.LblName = LanguageXmlUtils.GetValue("download", "下载");
                    btnOpen.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_down1;
                    VisiableItem(btnOpenFolder, false);
                }

            }
            // Each item is 35 pixels high with zero margin, so the height follows directly from
            // how many items survived the removals above.
            this.Height = this.flowLayoutPanel1.Controls.Count * 35;
            return this.Height;
        }
        /// <summary>
        /// 显示或隐藏指定组件
        /// </summary>
        /// <param name="item">菜单命令</param>
        /// <param name="visi">可见或不见</param>
        public void VisiableItem(Control item, bool visi)
        {
            // Passing true does nothing, so visibility can only shrink; removing an item that is
            // no longer in the panel has no effect.
            if (!visi)
            {
                flowLayoutPanel1.Controls.Remove(item);
            }
        }

        /// <summary>
        /// Every click handler hands the stored entry to its delegate if one is assigned, then
        /// closes the menu; itemData is null if SetContentData was never called.
        /// </summary>
        private void btnDelete_MouseClick(object sender, MouseEventArgs e)
        {
            if (DeleteAction != null) { DeleteAction(itemData); }
            this.Close();
        }

        private void btnRename_MouseClick(object sender, MouseEventArgs e)
        {
            if (RenameAction != null) { RenameAction(itemData); }
            this.Close();
        }

        private void btnForward_MouseClick(object sender, MouseEventArgs e)
        {
            if (ForwardAction != null) { ForwardAction(itemData); }
            this.Close();
        }

        private void btnDetail_MouseClick(object sender, MouseEventArgs e)
        {
            if (DetailAction != null) { DetailAction(itemData); }
            this.Close();
        }

        private void btnLimit_MouseClick(object sender, MouseEventArgs e)
        {
            if (LimitAction != null) { LimitAction(itemData); }
            this.Close();
        }

        private void btnOpenFolder_MouseClick(object sender, MouseEventArgs e)
        {
            if (FolderAction != null) { FolderAction(itemData); }
            this.Close();
        }

        private void btnOpen_MouseClick(object sender, MouseEventArgs e)
        {
            if (OpenAction != null) { OpenAction(itemData); }
            this.Close();
        }

    }
}
